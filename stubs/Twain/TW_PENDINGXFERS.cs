// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// TW_PENDINGXFERS as twain.h lays it out: the transfers the source still has.
using System.Runtime.InteropServices;

namespace Twain
{
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public class TW_PENDINGXFERS
	{
		public ushort Count;
		public int EOJ;
	}
}
