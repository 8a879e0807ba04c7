// OPENFILENAME: the Win32 OPENFILENAME structure as Win9x knows it (no FlagsEx). The strings are
// kept as native pointers; fields the code does not set are there for the native layout.
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	internal struct OPENFILENAME
	{
		public int         lStructSize;
		public IntPtr      hwndOwner;
		public IntPtr      hInstance;
		public IntPtr      lpstrFilter;
		public IntPtr      lpstrCustomFilter;
		public int         nMaxCustFilter;
		public int         nFilterIndex;
		public IntPtr      lpstrFile;
		public int         nMaxFile;
		public IntPtr      lpstrFileTitle;
		public int         nMaxFileTitle;
		public IntPtr      lpstrInitialDir;
		public IntPtr      lpstrTitle;
		public int         Flags;
		public short       nFileOffset;
		public short       nFileExtension;
		public IntPtr      lpstrDefExt;
		public IntPtr      lCustData;
		public HookProcPtr lpfnHook;
		public IntPtr      lpTemplateName;
	}
}
