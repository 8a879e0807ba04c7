using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// The spooler function that NativePrint calls (winspool.drv; Windows only).
	/// </summary>
	public class Winspool
	{
		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool EnumPrinters(PrinterEnumFlags Flags, string Name, uint Level, IntPtr pPrinterEnum, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);
	}
}
