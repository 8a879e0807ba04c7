// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
namespace Google.GData.Client
{
	/// <summary>
	/// The title of an entry: an album folder's or a photo file's name.
	/// </summary>
	public class EntryTitle
	{
		public string Text;
	}
}
