// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// TW_VERSION as twain.h lays it out.
using System.Runtime.InteropServices;

namespace Twain
{
	[StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
	public struct TW_VERSION
	{
		public ushort MajorNum;
		public ushort MinorNum;
		public ushort Language;
		public ushort Country;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
		public string Info;
	}
}
