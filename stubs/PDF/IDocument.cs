// Stand-in for the SX PDF library (SX_PDF_LIB_NET), which no registry serves: the work is handed to PDFsharp.
// Only the members PDFCreator (008) calls.
using System.IO;
using PdfSharp.Pdf;

namespace SX_PDF_LIB_NET
{
	/// <summary>
	/// One PDF document: its printer adds the pages, Save writes the file.
	/// </summary>
	public class IDocument
	{
		private PdfDocument m_document = new PdfDocument();
		private IPDFPrinter m_printer;

		internal IDocument()
		{
			m_printer = new IPDFPrinter(m_document);
		}

		public IPDFPrinter PDFPrinter
		{
			get { return m_printer; }
		}

		/// <summary>
		/// Writes the document to the stream and leaves the stream open. Progress and password
		/// providers may be null; neither is used here.
		/// </summary>
		public void Save(Stream output, ProgressProvider progress, PasswordProvider password)
		{
			m_document.Save(output, false);
		}
	}
}
