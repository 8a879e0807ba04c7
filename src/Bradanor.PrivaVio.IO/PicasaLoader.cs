/*
 * Wraps the Google GData Photos client in static state, so one user's albums can be listed, picked
 * by index and added to. Connect sets the token and supplies the user name that GetAlbumsNames
 * queries. GetAlbumsNames caches the resulting feed, and both GetSelectedAlbum and CreateAlbum
 * work on that cached feed, so they depend on it having run first.
 */
using System;
using System.Collections;

namespace Bradanor.PrivaVio.IO
{
	public class PicasaLoader
	{
		public static Google.GData.Photos.PicasaService picasaService = new Google.GData.Photos.PicasaService("BeautyStudio6");
		
		private static string googleAuthToken	= null;
		private static string user				= null;
		private static Google.GData.Photos.PicasaFeed picasaFeed = null;

		public static Google.GData.Photos.PicasaEntry newEntry	= null;

		public static bool Connect(string token, string name)
		{
			try
			{
				googleAuthToken = token;
				user			= name;

				picasaService.SetAuthenticationToken(token);

				return true;
			}
			catch
			{
				return false;
			}
		}

		public static ArrayList GetAlbumsNames()
		{
			ArrayList ret = new ArrayList();
			Google.GData.Photos.AlbumQuery query = new Google.GData.Photos.AlbumQuery();

			query.Uri = new Uri(Google.GData.Photos.PicasaQuery.CreatePicasaUri(user));

			picasaFeed = picasaService.Query(query);

			if( picasaFeed	!=null							&&
				picasaFeed.Entries.Count > 0	)
			{
				foreach(Google.GData.Photos.PicasaEntry entry in picasaFeed.Entries)
				{
					ret.Add(entry.Title.Text);
				}
				return ret;
			}
			return ret;
		}

		public static Google.GData.Photos.PicasaEntry GetSelectedAlbum(int index)
		{
			try
			{
				// Any error, including an index out of range or no cached feed, gives null.
				return picasaFeed.Entries[index];
			}
			catch
			{
				return null;
			}
		}
		// http://code.google.com/apis/picasaweb/docs/1.0/developers_guide_dotnet.html#AddANewAlbum
		public static void CreateAlbum(string name, string description)
		{
			Google.Picasa.Album myAlbum = new Google.Picasa.Album();

			myAlbum.Title			= name;
			myAlbum.Summary			= description;
			myAlbum.Location        = String.Empty;
			myAlbum.Access			= "public";
			myAlbum.CommentingEnabled=true;
			// The created album entry is kept in the static newEntry for callers to read.
			newEntry				=picasaService.Insert(picasaFeed, myAlbum.PicasaEntry);
		}
	}
}
