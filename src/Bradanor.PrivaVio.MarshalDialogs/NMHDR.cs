// NMHDR: the header of a WM_NOTIFY message (OfNotify.hdr).
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// code is a UINT in Win32. Only its low 16 bits are read (the CDN_* values of NativeMethods);
	/// the padding after it keeps the native size.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct NMHDR
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public ushort code;
		public ushort codeHigh;
	}
}
