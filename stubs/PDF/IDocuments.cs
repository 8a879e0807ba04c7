// Stand-in for the SX PDF library (SX_PDF_LIB_NET), which no registry serves: the work is handed to PDFsharp.
// Only the members PDFCreator (008) calls.
using System.Collections;

namespace SX_PDF_LIB_NET
{
	/// <summary>
	/// The documents open in the library, by index.
	/// </summary>
	public class IDocuments
	{
		private ArrayList m_documents = new ArrayList();

		internal IDocuments()
		{
		}

		public ulong Add()
		{
			return (ulong)m_documents.Add(new IDocument());
		}

		public IDocument GetItem(ulong index)
		{
			return (IDocument)m_documents[(int)index];
		}

		public ulong IndexOf(IDocument document)
		{
			return (ulong)m_documents.IndexOf(document);
		}

		public void Remove(ulong index)
		{
			m_documents.RemoveAt((int)index);
		}
	}
}
