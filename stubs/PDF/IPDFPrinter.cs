// Stand-in for the SX PDF library (SX_PDF_LIB_NET), which no registry serves: the work is handed to PDFsharp.
// Only the members PDFCreator (008) calls. A page is drawn on a bitmap and put on the PDF page as a JPEG image.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace SX_PDF_LIB_NET
{
	/// <summary>
	/// Prints into its document. StartPage hands out a Graphics like a printer's, in 1/100 inch (the
	/// units of PrintPageEventArgs), over a white bitmap of the page at Resolution dots per inch; the
	/// page has the size of the measurement graphics (its visible area over its resolution). EndPage
	/// puts that bitmap on a new PDF page of the same size.
	/// </summary>
	public class IPDFPrinter
	{
		private const int Resolution = 150;
		private const long JpegQuality = 90;

		private PdfDocument m_document;
		private Bitmap m_page;
		private SizeF m_pageInches;

		internal IPDFPrinter(PdfDocument document)
		{
			m_document = document;
		}

		public void StartDoc()
		{
			// The pages go straight into the document: nothing to prepare.
		}

		public Graphics StartPage(Graphics measurementGraphics)
		{
			RectangleF area = measurementGraphics.VisibleClipBounds;
			m_pageInches = new SizeF(area.Width / measurementGraphics.DpiX, area.Height / measurementGraphics.DpiY);
			m_page = new Bitmap((int)Math.Round(m_pageInches.Width * Resolution), (int)Math.Round(m_pageInches.Height * Resolution));
			// At 100 dpi one unit is 1/100 inch for fonts and images as well; the transform maps
			// it onto the bitmap's real resolution.
			m_page.SetResolution(100, 100);
			Graphics graphics = Graphics.FromImage(m_page);
			graphics.Clear(Color.White);
			graphics.ScaleTransform(Resolution / 100f, Resolution / 100f);
			return graphics;
		}

		/// <summary>
		/// Called after the page's Graphics is disposed. Nothing reports progress here.
		/// </summary>
		public void EndPage(ProgressProvider progress)
		{
			using (MemoryStream jpeg = new MemoryStream())
			{
				m_page.SetResolution(Resolution, Resolution);
				EncoderParameters parameters = new EncoderParameters(1);
				parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, JpegQuality);
				m_page.Save(jpeg, JpegEncoder(), parameters);
				m_page.Dispose();
				m_page = null;
				jpeg.Position = 0;

				PdfPage page = m_document.AddPage();
				page.Width = XUnit.FromInch(m_pageInches.Width);
				page.Height = XUnit.FromInch(m_pageInches.Height);
				using (XImage image = XImage.FromStream(jpeg))
				{
					using (XGraphics gfx = XGraphics.FromPdfPage(page))
					{
						gfx.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
					}
				}
			}
		}

		public void EndDoc()
		{
			// Every page is in the document already: IDocument.Save writes it.
		}

		private static ImageCodecInfo JpegEncoder()
		{
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == ImageFormat.Jpeg.Guid)
					return codec;
			}
			return null;
		}
	}
}
