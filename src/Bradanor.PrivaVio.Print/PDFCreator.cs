/*
 * Renders the print templates' pages into a PDF through the SX_PDF_LIB_NET document collection and
 * saves the result to a file. The constructor opens the library. Each CreateDocument call removes
 * the previous document, adds a new one, fills it through GenerateDocumentContent and saves it.
 * GenerateDocumentContent drives the print handlers by hand in a PrintDocument's order:
 * WizPrintTemplatesPreview's begin-print and one PrintPage call per page until HasMorePages is
 * false, then WizPrintTemplate's end-print. Each page gets a Graphics from the PDF printer instead
 * of a real printer.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Printing;

using SX_PDF_LIB_NET;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Print
{
	internal class PDFCreator
	{	
		// Authorization key for the PDF library
		private static byte[] m_bAuthKey = 
			{ 
				0 
			};
		/// <summary>
		/// Document collection from the library. It stays null if OpenLibrary throws in the
		/// constructor.
		/// </summary>
		private IDocuments m_Docs;
		/// <summary>
		/// The document built by the latest CreateDocument call. It is null until the first call.
		/// </summary>
		private IDocument m_Doc;
		private ProgressProvider m_Prog = new ProgressProvider();
		private PasswordProvider m_Pass = new PasswordProvider();

		public PDFCreator()
		{
			try
			{
				// Any exception from opening the library is swallowed here, leaving m_Docs null.
				m_Docs = IPDFLibrary.OpenLibrary(m_bAuthKey);
			}
			catch (Exception)
			{
			}
		}

		public bool CreateDocument( string fileName )
		{
			try
			{
				// The previous document is removed before its replacement is added.
				if( m_Doc != null )
				{
					m_Docs.Remove(m_Docs.IndexOf(m_Doc));
				}

				ulong DocIndex = m_Docs.Add();
				m_Doc = m_Docs.GetItem(DocIndex);

				// If content generation returns false or anything throws, no file is written and
				// the method returns false.
				if(GenerateDocumentContent())
				{
					if (File.Exists(fileName))
					{
						File.Delete(fileName);
					}
					using(FileStream Out = new FileStream(fileName, FileMode.Create))
					{
						m_Doc.Save(Out, null, null);
						Out.Flush();
						Out.Close();
						return true;
					}
				}
			}
			catch (Exception)
			{
			}

			return false;			
		}

		/// <summary>
		/// Works like the overload above but writes to output.pdf under Preferencer.CurrentDir and
		/// hands back the open FileStream, which the caller must close. Exceptions are not caught
		/// here. Stream.Null is returned when no content was generated.
		/// </summary>
		public Stream CreateDocument()
		{
			if( m_Doc != null)
			{
				m_Docs.Remove(m_Docs.IndexOf(m_Doc));
			}
			ulong DocIndex = m_Docs.Add();
			m_Doc = m_Docs.GetItem(DocIndex);
			if(GenerateDocumentContent())
			{
				String strPath = Bradanor.PrivaVio.IO.Preferencer.CurrentDir+"\\output.pdf";
				if(File.Exists(strPath))
				{
					File.Delete(strPath);
				}
				FileStream Out = new FileStream(strPath, FileMode.Create);
				m_Doc.Save(Out, null, null);
				Out.Flush();
				return Out;
			}
			return System.IO.Stream.Null;
		}

		private bool GenerateDocumentContent()
		{		
			try
			{
				PrintDocument doc = WizPrintTemplatesPreview.PrintDocument;
				// Without a current document or a preview PrintDocument, the method returns false
				// and draws nothing.
				if(m_Doc!=null && doc!=null)
				{
					PageSettings settings = doc.DefaultPageSettings;
					IPDFPrinter printer = m_Doc.PDFPrinter;
					printer.StartDoc();

					bool hasMorePages;

					// Landscape swaps the paper's sides. For example, Letter (850 × 1100
					// hundredths of an inch) in landscape with 100 on every margin gives a
					// printable area of (100, 100, 900, 650).
					Rectangle margins =	new Rectangle(
						settings.Margins.Left,
						settings.Margins.Top,
						(settings.Landscape ? settings.PaperSize.Height : settings.PaperSize.Width) - settings.Margins.Left - settings.Margins.Right,
						(settings.Landscape ? settings.PaperSize.Width : settings.PaperSize.Height) - settings.Margins.Top - settings.Margins.Bottom);

					// The whole sheet with the same side swap, e.g. 1100 × 650... rather 1100 ×
					// 850 for landscape Letter.
					Rectangle pageBounds = new Rectangle(0, 0, (settings.Landscape ? settings.PaperSize.Height : settings.PaperSize.Width),
						(settings.Landscape ? settings.PaperSize.Width : settings.PaperSize.Height));

					// Mono's PrinterSettings makes no measurement graphics (NotImplementedException). There a
					// graphics over a bitmap of the page at 100 dpi, one pixel to 1/100 inch, shows the
					// library the page instead.
					Bitmap measurementPage = null;
					Graphics dummy;
					try
					{
						dummy = settings.PrinterSettings.CreateMeasurementGraphics();
					}
					catch (NotImplementedException)
					{
						measurementPage = new Bitmap(pageBounds.Width, pageBounds.Height);
						measurementPage.SetResolution(100, 100);
						dummy = Graphics.FromImage(measurementPage);
					}

					// The handlers are called directly in the order a PrintDocument would raise
					// them: begin-print once, then pages, then end-print.
					WizPrintTemplatesPreview.document_BeginPrint(WizPrintTemplatesPreview.Instance , new PrintEventArgs());

					do
					{
						using (Graphics gfx = printer.StartPage(dummy))
						{
							PrintPageEventArgs pea = new PrintPageEventArgs(gfx, margins, pageBounds, settings);
							WizPrintTemplatesPreview.document_PrintPage(WizPrintTemplatesPreview.Instance , pea);
							// The loop always emits at least one page and stops once the handler
							// leaves HasMorePages false.
							hasMorePages = pea.HasMorePages;
						}
						// EndPage runs after the page's Graphics has been disposed by the using
						// block.
						printer.EndPage(null);
					} while (hasMorePages);

					WizPrintTemplate.document_EndPrint(WizPrintTemplate.Instance , new PrintEventArgs());

					printer.EndDoc();
					// dummy is disposed only after EndDoc, since every page was started from it.
					dummy.Dispose();
					if (measurementPage != null)
					{
						measurementPage.Dispose();
					}
					return true;
				}

			}
			catch (Exception)
			{
			}
			return false;
		}
	}
}
