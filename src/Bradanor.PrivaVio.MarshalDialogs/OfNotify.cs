// OfNotify: the Win32 OFNOTIFY structure that a file dialog's WM_NOTIFY points to.
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct OfNotify
	{
		public NMHDR  hdr;
		public IntPtr ipOfn;
		public IntPtr ipFile;
	}
}
