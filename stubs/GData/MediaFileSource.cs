// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System.IO;

namespace Google.GData.Client
{
	/// <summary>
	/// The data of a photo to upload, its file name and its MIME type.
	/// </summary>
	public class MediaFileSource
	{
		public readonly Stream Data;
		public readonly string Name;
		public readonly string ContentType;

		public MediaFileSource(Stream data, string name, string contentType)
		{
			Data = data;
			Name = name;
			ContentType = contentType;
		}
	}
}
