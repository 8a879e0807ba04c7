// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// DSMENTRYPROC as twain.h declares it: the shape of the application's callback.
using System;

namespace Twain
{
	public delegate ushort DSMCallback(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, IntPtr data);
}
