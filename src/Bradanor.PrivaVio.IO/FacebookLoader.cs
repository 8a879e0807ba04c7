using System;
using System.Collections;

namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Facebook albums for FacebookDlg: a single session is shared by all callers of this class.
	/// </summary>
	public class FacebookLoader
	{
		private static Facebook.FacebookService facebookService = null;

		/// <summary>
		/// The album names in the order GetAlbumsNames returned them, which
		/// LoadImageToExistAlbum indexes.
		/// </summary>
		private static ArrayList albums = new ArrayList();

		public static bool Connect()
		{
			try
			{
				facebookService = new Facebook.FacebookService();
				facebookService.Login();
				return true;
			}
			catch
			{
				facebookService = null;
				return false;
			}
		}

		public static void Disconnect()
		{
			if (facebookService != null)
				facebookService.Logout();
			facebookService = null;
			albums.Clear();
		}

		public static ArrayList GetAlbumsNames()
		{
			albums = new ArrayList(facebookService.GetAlbums());
			return albums;
		}

		public static void CreateAlbum(string name, string description)
		{
			facebookService.CreateAlbum(name, description);
		}

		public static bool LoadImageToNewAlbum(string albumName, byte[] jpeg, string fileName)
		{
			try
			{
				facebookService.UploadPhoto(albumName, jpeg, fileName);
				return true;
			}
			catch
			{
				return false;
			}
		}

		public static bool LoadImageToExistAlbum(int albumIndex, byte[] jpeg, string fileName)
		{
			try
			{
				return LoadImageToNewAlbum((string)albums[albumIndex], jpeg, fileName);
			}
			catch
			{
				return false;
			}
		}
	}
}
