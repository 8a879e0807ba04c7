// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System;
using System.ComponentModel;
using System.IO;
using Google.GData.Client;

namespace Google.GData.Photos
{
	/// <summary>
	/// One asynchronous call of PicasaService: reads an album folder's feed, or copies a photo into it.
	/// </summary>
	internal class FolderTransfer
	{
		private static object s_nameLock = new object();
		private PicasaService m_service;
		private string m_folder;
		private MediaFileSource m_media;
		private DateTime m_since;
		internal readonly AsyncOperation Operation;
		internal volatile bool Cancelled;

		public FolderTransfer(PicasaService service, object userData, string folder, MediaFileSource media, DateTime since)
		{
			m_service = service;
			Operation = AsyncOperationManager.CreateOperation(userData);
			m_folder = folder;
			m_media = media;
			m_since = since;
		}

		public void Run(object unused)
		{
			object result = null;
			Exception error = null;
			try
			{
				if (!Directory.Exists(m_folder))
					throw new DirectoryNotFoundException(m_folder);
				if (!Cancelled)
					result = m_media == null ? (object)PicasaService.ReadFeed(m_folder, false, m_since) : Store();
			}
			catch (Exception e)
			{
				error = e;
			}
			m_service.Finish(this, result, error);
		}

		/// <summary>
		/// The file takes the photo's name, plus the extension of its MIME type (image/jpeg: .jpg) and a number when taken.
		/// </summary>
		private PicasaEntry Store()
		{
			string name = PicasaQuery.SafeName(m_media.Name);
			string ext = "." + Path.GetFileName(m_media.ContentType).Replace("jpeg", "jpg");
			if (string.Compare(Path.GetExtension(name), ext, true) != 0)
				name += ext;
			FileStream output;
			lock (s_nameLock)
			{
				string path = Path.Combine(m_folder, name);
				for (int n = 2; File.Exists(path); n++)
					path = Path.Combine(m_folder, Path.GetFileNameWithoutExtension(name) + " (" + n + ")" + Path.GetExtension(name));
				output = new FileStream(path, FileMode.CreateNew);
			}
			bool done = false;
			try
			{
				byte[] buffer = new byte[65536];
				int read;
				while (!Cancelled && (read = m_media.Data.Read(buffer, 0, buffer.Length)) > 0)
					output.Write(buffer, 0, read);
				done = !Cancelled;
			}
			finally
			{
				output.Close();
				if (!done)
					File.Delete(output.Name);
			}
			return done ? PicasaService.NewEntry(output.Name, false) : null;
		}
	}
}
