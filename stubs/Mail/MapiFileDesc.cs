// Stand-in for the mail client behind Simple MAPI (mapi32.dll), which Linux has not: it takes each message and
// leaves it, with copies of its attachments, in the outbox folder that the preferences name (Outbox@Location).
// One attachment as MAPI.H lays it out (MapiFileDesc); lpFiles of a MapiMessage points to an array of them.
using System;
using System.Runtime.InteropServices;

namespace SimpleMapi
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct MapiFileDesc
	{
		public int ulReserved;
		public int flFlags;
		public int nPosition;
		public string lpszPathName;
		public string lpszFileName;
		public IntPtr lpFileType;
	}
}
