// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// TW_STATUS as twain.h lays it out: the condition code of the last failed call.
using System.Runtime.InteropServices;

namespace Twain
{
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public class TW_STATUS
	{
		public ushort ConditionCode;
		public ushort Reserved;
	}
}
