// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System.Collections.Generic;

namespace Google.GData.Photos
{
	/// <summary>
	/// The entries of a folder; Post is the folder's file URI, where new entries go.
	/// </summary>
	public class PicasaFeed
	{
		public readonly List<PicasaEntry> Entries = new List<PicasaEntry>();
		public string Post;
	}
}
