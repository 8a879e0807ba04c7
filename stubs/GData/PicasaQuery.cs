// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System;
using System.IO;
using Bradanor.PrivaVio.IO;

namespace Google.GData.Photos
{
	/// <summary>
	/// Maps users to folders: the album root is Picasa@Location of the preferences (relative to
	/// Preferencer.CurrentDir unless rooted), a user is the sub-folder named after the user.
	/// </summary>
	public class PicasaQuery
	{
		private Uri m_uri;

		public Uri Uri
		{
			get { return m_uri; }
			set { m_uri = value; }
		}

		public static string CreatePicasaUri(string user)
		{
			object location = Preferencer.Instance == null ? null : Preferencer.Instance.GetAttribute(XmlNodes.Picasa, XmlAttributes.Location);
			if (location == null || location.ToString().Trim().Length == 0)
				throw new InvalidOperationException("The preferences name no album folder (Picasa@Location).");
			string root = location.ToString();
			if (!Path.IsPathRooted(root))
				root = Path.Combine(Preferencer.CurrentDir, root);
			return FolderUri(Path.Combine(root.Replace('\\', Path.DirectorySeparatorChar), SafeName(user)));
		}

		internal static string FolderUri(string folder)
		{
			return new Uri(Path.GetFullPath(folder)).AbsoluteUri;
		}

		internal static string SafeName(string name)
		{
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}
	}
}
