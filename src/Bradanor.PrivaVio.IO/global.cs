using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Sequential layout matches the native SYSTEM_INFO field order. Do not reorder fields or
	/// change their sizes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SYSTEM_INFO 
	{
		public  ushort wProcessorArchitecture;
		public  ushort wReserved;
		public  uint dwPageSize;
		public  IntPtr lpMinimumApplicationAddress;
		public  IntPtr lpMaximumApplicationAddress;
		/// <summary>
		/// UIntPtr keeps this field pointer-sized, 4 bytes in 32-bit and 8 in 64-bit processes.
		/// </summary>
		public  UIntPtr dwActiveProcessorMask;
		public  uint dwNumberOfProcessors;
		public  uint dwProcessorType;
		public  uint dwAllocationGranularity;
		public  ushort wProcessorLevel;
		public  ushort wProcessorRevision;
	}
	
	/// <summary>
	/// Enumerates the computer procesor architectures.
	/// </summary>
	public enum ProcessorArchitecture
	{
		/// <summary>
		/// Processor is x86 architecture (32 bit)
		/// </summary>
		X86 = 0,
		/// <summary>
		/// Processor is x64 architecture. (64 bit)
		/// </summary>
		X64 = 1,
		/// <summary>
		/// Processor architecture cannot be determined
		/// </summary>
		Unknown=2
	}
	
}
