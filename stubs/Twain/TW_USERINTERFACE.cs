// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// TW_USERINTERFACE as twain.h lays it out: whether the source shows its own dialog, and over which window.
using System;
using System.Runtime.InteropServices;

namespace Twain
{
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public class TW_USERINTERFACE
	{
		public ushort ShowUI;
		public ushort ModalUI;
		public IntPtr hParent;
	}
}
