// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// TW_IDENTITY as twain.h lays it out: who calls (the application) or who is called (a data source).
using System.Runtime.InteropServices;

namespace Twain
{
	[StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
	public class TW_IDENTITY
	{
		public int Id;
		public TW_VERSION Version;
		public ushort ProtocolMajor;
		public ushort ProtocolMinor;
		public int SupportedGroups;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
		public string Manufacturer;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
		public string ProductFamily;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
		public string ProductName;
	}
}
