// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using Google.GData.Client;

namespace Google.GData.Photos
{
	/// <summary>
	/// An album (FeedUri is its folder's file URI) or a photo (MediaSource is the data to upload).
	/// </summary>
	public class PicasaEntry
	{
		public readonly EntryTitle Title = new EntryTitle();
		public string FeedUri;
		public MediaFileSource MediaSource;
	}
}
