/*
 * Lists the printers the Windows spooler reports, as an array of managed PRINTER_INFO_2 records.
 * EnumPrinters calls the spooler twice: first with no buffer to learn how many bytes are needed,
 * then with an unmanaged buffer of that size. It then walks the buffer field by field, copying
 * each string into managed memory before the buffer is freed.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// Summary description for NativePrint.
	/// </summary>
	public class NativePrint
	{
		public NativePrint()
		{
		}
		public static PRINTER_INFO_2[] EnumPrinters(PrinterEnumFlags Flags)
		{
			uint cbNeeded = 0;
			uint cReturned = 0;
			// This call passes a zero-size buffer, so the spooler only fills cbNeeded. Its return
			// value is ignored.
			Winspool.EnumPrinters(Flags, null, 2, IntPtr.Zero, 0, ref cbNeeded, ref cReturned);

			// The buffer holds the fixed-size records, and their string pointers lead into the
			// same allocation. It must therefore stay allocated until every string has been read.
			IntPtr pAddr = Marshal.AllocHGlobal((int) cbNeeded);
			try
			{
				// If this call fails, control drops through the finally block and an empty array
				// is returned, not null.
				if (Winspool.EnumPrinters(Flags, null, 2, pAddr, cbNeeded, ref cbNeeded, ref cReturned))
				{
					// The records lie back to back from the start of the buffer. For example, 3
					// printers on 64-bit span 3 × 136 = 408 bytes, so offset ends at pAddr + 408.
					PRINTER_INFO_2[] printerInfo2 = new PRINTER_INFO_2[cReturned];
					long offset = pAddr.ToInt64();
					// Fields are read in declaration order: 13 pointers of IntPtr.Size bytes each, then
					// 8 DWORDs of 4 bytes each, or 84 bytes per record on 32-bit and 136 on 64-bit.
					for(int i = 0; i < cReturned; i++)
					{
						// PtrToStringAuto copies the text into a managed string, so these fields
						// stay valid after FreeHGlobal.
						printerInfo2[i].pServerName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pPrinterName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pShareName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pPortName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pDriverName = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pComment = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pLocation = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						// pDevMode and pSecurityDescriptor are kept as raw IntPtr values rather
						// than read as strings.
						printerInfo2[i].pDevMode = Marshal.ReadIntPtr((IntPtr) offset);
						offset += IntPtr.Size;
						printerInfo2[i].pSepFile = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pPrintProcessor = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pDatatype = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pParameters = Marshal.PtrToStringAuto(Marshal.ReadIntPtr((IntPtr) offset));
						offset += IntPtr.Size;
						printerInfo2[i].pSecurityDescriptor = Marshal.ReadIntPtr((IntPtr) offset);
						offset += IntPtr.Size;
						printerInfo2[i].Attributes = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].Priority = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].DefaultPriority = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].StartTime = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].UntilTime = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].Status = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].cJobs = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
						printerInfo2[i].AveragePPM = (uint) Marshal.ReadInt32((IntPtr) offset);
						offset += 4;
					}
					return printerInfo2;
				}
			}
			finally
			{
				// Runs on success, on failure and on an exception from any read, so the buffer is
				// freed once per call.
				Marshal.FreeHGlobal(pAddr);
			}
			return new PRINTER_INFO_2[0];
		}

	}
}
