// Stand-in for Facebook's photo service (no such service can be reached here): albums are folders, uploads are copies.
using System;
using System.IO;
using Bradanor.PrivaVio.IO;

namespace Facebook
{
	/// <summary>
	/// A user's albums are the folders under Facebook@Location of the preferences (relative to
	/// Preferencer.CurrentDir unless rooted); the sign-in only checks that the preferences name it.
	/// </summary>
	public class FacebookService
	{
		private string m_root;

		public void Login()
		{
			object location = Preferencer.Instance == null ? null : Preferencer.Instance.GetAttribute(XmlNodes.Facebook, XmlAttributes.Location);
			if (location == null || location.ToString().Trim().Length == 0)
				throw new InvalidOperationException("The preferences name no album folder (Facebook@Location).");
			m_root = location.ToString().Replace('\\', Path.DirectorySeparatorChar);
			if (!Path.IsPathRooted(m_root))
				m_root = Path.Combine(Preferencer.CurrentDir, m_root);
			Directory.CreateDirectory(m_root);
		}

		public void Logout()
		{
			m_root = null;
		}

		/// <summary>
		/// The album names in name order.
		/// </summary>
		public string[] GetAlbums()
		{
			string[] albums = Directory.GetDirectories(m_root);
			for (int i = 0; i < albums.Length; i++)
				albums[i] = Path.GetFileName(albums[i]);
			Array.Sort(albums, StringComparer.Ordinal);
			return albums;
		}

		/// <summary>
		/// A folder has no place for the description: it is dropped.
		/// </summary>
		public void CreateAlbum(string name, string description)
		{
			Directory.CreateDirectory(Path.Combine(m_root, SafeName(name)));
		}

		public void UploadPhoto(string album, byte[] data, string fileName)
		{
			string folder = Path.Combine(m_root, SafeName(album));
			if (!Directory.Exists(folder))
				throw new DirectoryNotFoundException(folder);
			File.WriteAllBytes(Path.Combine(folder, SafeName(fileName) + ".jpg"), data);
		}

		private static string SafeName(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}
	}
}
