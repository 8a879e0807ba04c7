/*
 * Reports the processor architecture by calling the Windows GetSystemInfo function and mapping its
 * architecture code to ProcessorArchitecture values.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.IO
{
	public class Processor
	{
	   public const UInt16 PROCESSOR_ARCHITECTURE_INTEL   =  0;
        // Intel.
	   public const UInt16 PROCESSOR_ARCHITECTURE_IA64    =  6;
	   // Intel Itanium 64.
	   public const UInt16 PROCESSOR_ARCHITECTURE_AMD64   =  9;
	   // x64 (AMD or Intel).
	   public const UInt16 PROCESSOR_ARCHITECTURE_UNKNOWN = 0xffff;
	// Any other unknown architecture.

	   [DllImport("kernel32.dll")]
	   static internal extern void GetSystemInfo(ref SYSTEM_INFO lpSystemInfo);

	   /// <summary>
	   /// Only the AMD64 and Intel codes get their own values; IA64 and every other code map to
	   /// Unknown.
	   /// </summary>
	   private static ProcessorArchitecture Convert(UInt16 wProcessorArchitecture)
	   {
		  switch (wProcessorArchitecture)
		  {
			 case Processor.PROCESSOR_ARCHITECTURE_AMD64:
				return ProcessorArchitecture.X64;
			 case Processor.PROCESSOR_ARCHITECTURE_INTEL:
				return ProcessorArchitecture.X86;
			 case Processor.PROCESSOR_ARCHITECTURE_UNKNOWN:
			 default:
				return ProcessorArchitecture.Unknown;
		  }
	   }

	   public static ProcessorArchitecture Architecture
	   {
		  get {
			 SYSTEM_INFO SysInfo = new SYSTEM_INFO();
			 // Queried on every read rather than cached; the result is the architecture as seen by
			 // the calling process, so a 32-bit process on 64-bit Windows gets the Intel code.
			 GetSystemInfo(ref SysInfo);

			 return Convert(SysInfo.wProcessorArchitecture);
		  }
	   }
	}
}
