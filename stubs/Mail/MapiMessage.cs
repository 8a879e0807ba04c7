// Stand-in for the mail client behind Simple MAPI (mapi32.dll), which Linux has not: it takes each message and
// leaves it, with copies of its attachments, in the outbox folder that the preferences name (Outbox@Location).
// The message as MAPI.H lays it out (MapiMessage).
using System;
using System.Runtime.InteropServices;

namespace SimpleMapi
{
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct MapiMessage
	{
		public int ulReserved;
		public string lpszSubject;
		public string lpszNoteText;
		public string lpszMessageType;
		public string lpszDateReceived;
		public string lpszConversationID;
		public int flFlags;
		public IntPtr lpOriginator;
		public int nRecipCount;
		public IntPtr lpRecips;
		public int nFileCount;
		public IntPtr lpFiles;
	}
}
