// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// TW_CALLBACK as twain.h lays it out: the entry the source calls to tell the application a transfer is ready
// (MSG_XFERREADY) or its dialog was closed (MSG_CLOSEDSREQ).
using System.Runtime.InteropServices;

namespace Twain
{
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public class TW_CALLBACK
	{
		public DSMCallback CallBackProc;
		public int RefCon;
		public short Message;
	}
}
