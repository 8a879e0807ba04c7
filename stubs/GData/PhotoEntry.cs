// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
namespace Google.GData.Photos
{
	/// <summary>
	/// A photo: a file in an album folder.
	/// </summary>
	public class PhotoEntry : PicasaEntry
	{
	}
}
