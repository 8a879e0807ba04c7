// Stand-in for the SX PDF library (SX_PDF_LIB_NET), which no registry serves: the work is handed to PDFsharp.
// PDFCreator (008) creates one but never hands it over; nothing reports progress here.
namespace SX_PDF_LIB_NET
{
	public class ProgressProvider
	{
		public ProgressProvider()
		{
		}
	}
}
