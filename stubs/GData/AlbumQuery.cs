// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
namespace Google.GData.Photos
{
	/// <summary>
	/// A query for a user's albums; its Uri comes from PicasaQuery.CreatePicasaUri.
	/// </summary>
	public class AlbumQuery : PicasaQuery
	{
	}
}
