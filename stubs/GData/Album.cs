// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using Google.GData.Photos;

namespace Google.Picasa
{
	/// <summary>
	/// A new album; Title names its folder. A folder has no place for the other settings: they are only kept.
	/// </summary>
	public class Album
	{
		public readonly PicasaEntry PicasaEntry = new PicasaEntry();
		public string Summary;
		public string Location;
		public string Access;
		public bool CommentingEnabled;

		public string Title
		{
			get { return PicasaEntry.Title.Text; }
			set { PicasaEntry.Title.Text = value; }
		}
	}
}
