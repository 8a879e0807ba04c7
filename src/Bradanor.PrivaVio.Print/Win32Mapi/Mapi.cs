#region Using directives

using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using SimpleMapi;

#endregion

namespace Bradanor.PrivaVio.Print.Win32Mapi
{
	/// <summary>
	/// Sends mail through Simple MAPI: Logon opens a session with the mail client, Attach collects
	/// files, Send hands the client one message with them and lets it ask the user for the
	/// recipients (its compose dialog), Logoff ends the session. The client's functions are those of
	/// mapi32.dll (MAPILogon, MAPISendMail, MAPILogoff); under Mono they are called on the mail client
	/// stand-in, SimpleMapi.Mapi32.
	/// </summary>
	public class Mapi
	{
		#region Constants

		private const int SUCCESS_SUCCESS = 0;
		private const int MAPI_LOGON_UI = 0x00000001;
		private const int MAPI_DIALOG = 0x00000008;

		#endregion

		#region Member variables

		private IntPtr m_session = IntPtr.Zero;
		private IntPtr m_winHandle = IntPtr.Zero;
		private ArrayList m_attachments = new ArrayList();

		#endregion

		#region Methods

		/// <summary>
		/// Opens a session; the client may ask the user to log on. hwnd is the parent of the
		/// client's dialogs (IntPtr.Zero: none).
		/// </summary>
		public bool Logon(IntPtr hwnd)
		{
			m_winHandle = hwnd;
			return Mapi32.MAPILogon(hwnd, null, null, MAPI_LOGON_UI, 0, out m_session) == SUCCESS_SUCCESS;
		}

		/// <summary>
		/// The file goes with the next Send, under its own name.
		/// </summary>
		public void Attach(string filePath)
		{
			m_attachments.Add(filePath);
		}

		/// <summary>
		/// Hands the message with the attached files to the client; the attachments are cleared
		/// afterwards. The client reads the files while it is called.
		/// </summary>
		public bool Send(string subject, string noteText)
		{
			MapiMessage message = new MapiMessage();
			message.lpszSubject = subject;
			message.lpszNoteText = noteText;
			message.nFileCount = m_attachments.Count;
			message.lpFiles = AllocFiles();
			try
			{
				return Mapi32.MAPISendMail(m_session, m_winHandle, ref message, MAPI_DIALOG, 0) == SUCCESS_SUCCESS;
			}
			finally
			{
				FreeFiles(message.lpFiles);
				m_attachments.Clear();
			}
		}

		public void Logoff()
		{
			if (m_session != IntPtr.Zero)
			{
				Mapi32.MAPILogoff(m_session, m_winHandle, 0, 0);
				m_session = IntPtr.Zero;
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The attachments as the array of MapiFileDesc that MAPISendMail reads (IntPtr.Zero for none).
		/// </summary>
		private IntPtr AllocFiles()
		{
			if (m_attachments.Count == 0)
			{
				return IntPtr.Zero;
			}
			int size = Marshal.SizeOf(typeof(MapiFileDesc));
			IntPtr files = Marshal.AllocHGlobal(size * m_attachments.Count);
			for (int i = 0; i < m_attachments.Count; i++)
			{
				string path = (string)m_attachments[i];
				MapiFileDesc file = new MapiFileDesc();
				// -1: the attachment is not placed in the text.
				file.nPosition = -1;
				file.lpszPathName = path;
				file.lpszFileName = Path.GetFileName(path);
				Marshal.StructureToPtr(file, new IntPtr(files.ToInt64() + i * size), false);
			}
			return files;
		}

		private void FreeFiles(IntPtr files)
		{
			if (files == IntPtr.Zero)
			{
				return;
			}
			int size = Marshal.SizeOf(typeof(MapiFileDesc));
			for (int i = 0; i < m_attachments.Count; i++)
			{
				Marshal.DestroyStructure(new IntPtr(files.ToInt64() + i * size), typeof(MapiFileDesc));
			}
			Marshal.FreeHGlobal(files);
		}

		#endregion
	}
}
