// Stand-in for the mail client behind Simple MAPI (mapi32.dll), which Linux has not: it takes each message and
// leaves it, with copies of its attachments, in the outbox folder that the preferences name (Outbox@Location).
// Only the functions the program's Mapi wrapper (Print) calls, with mapi32's arguments and return codes.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using Bradanor.PrivaVio.IO;

namespace SimpleMapi
{
	/// <summary>
	/// MAPILogon, MAPISendMail and MAPILogoff. The client has no window: a message that would open
	/// its compose dialog (MAPI_DIALOG) is left unsent in the outbox, where the user addresses it.
	/// Each message is NAME.eml (headers, a blank line, the text) with its attachments in the folder
	/// NAME beside it; NAME is message-1, message-2, ... (the first free one).
	/// </summary>
	public sealed class Mapi32
	{
		private const int SUCCESS_SUCCESS = 0;

		private static long m_lastSession;

		private Mapi32()
		{
		}

		public static int MAPILogon(IntPtr uiParam, string profileName, string password, int flags, int reserved, out IntPtr session)
		{
			m_lastSession++;
			session = new IntPtr(m_lastSession);
			return SUCCESS_SUCCESS;
		}

		public static int MAPISendMail(IntPtr session, IntPtr uiParam, ref MapiMessage message, int flags, int reserved)
		{
			string outbox = OutboxFolder();
			Directory.CreateDirectory(outbox);
			string name;
			int n = 1;
			do
			{
				name = "message-" + n;
				n++;
			}
			while (File.Exists(Path.Combine(outbox, name + ".eml")) || Directory.Exists(Path.Combine(outbox, name)));

			StringBuilder text = new StringBuilder();
			text.Append("X-Unsent: 1\r\n");
			text.Append("Date: " + DateTime.UtcNow.ToString("r") + "\r\n");
			text.Append("Subject: " + message.lpszSubject + "\r\n");
			if (message.nFileCount > 0)
			{
				string folder = Path.Combine(outbox, name);
				Directory.CreateDirectory(folder);
				int size = Marshal.SizeOf(typeof(MapiFileDesc));
				for (int i = 0; i < message.nFileCount; i++)
				{
					MapiFileDesc file = (MapiFileDesc)Marshal.PtrToStructure(new IntPtr(message.lpFiles.ToInt64() + i * size), typeof(MapiFileDesc));
					string fileName = file.lpszFileName != null ? file.lpszFileName : Path.GetFileName(file.lpszPathName);
					File.Copy(file.lpszPathName, Path.Combine(folder, fileName));
					text.Append("X-Attachment: " + name + "/" + fileName + "\r\n");
				}
			}
			text.Append("MIME-Version: 1.0\r\n");
			text.Append("Content-Type: text/plain; charset=utf-8\r\n");
			text.Append("\r\n");
			text.Append(message.lpszNoteText);
			File.WriteAllText(Path.Combine(outbox, name + ".eml"), text.ToString(), new UTF8Encoding(false));
			return SUCCESS_SUCCESS;
		}

		public static int MAPILogoff(IntPtr session, IntPtr uiParam, int flags, int reserved)
		{
			return SUCCESS_SUCCESS;
		}

		/// <summary>
		/// Outbox@Location of the preferences, relative to Preferencer.CurrentDir unless rooted.
		/// </summary>
		private static string OutboxFolder()
		{
			XmlNodeList nodes = Preferencer.Instance == null ? null : Preferencer.Instance.GetElementsByTagName("Outbox");
			XmlAttribute location = nodes == null || nodes.Count == 0 ? null : nodes[0].Attributes["Location"];
			if (location == null || location.Value.Trim().Length == 0)
				throw new InvalidOperationException("The preferences name no outbox folder (Outbox@Location).");
			string folder = location.Value.Replace('\\', Path.DirectorySeparatorChar);
			if (!Path.IsPathRooted(folder))
				folder = Path.Combine(Preferencer.CurrentDir, folder);
			return folder;
		}
	}
}
