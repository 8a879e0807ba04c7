// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System;
using System.ComponentModel;
using Google.GData.Photos;

namespace Google.GData.Client
{
	/// <summary>
	/// The end of an asynchronous call: Feed for a feed query, Entry for an upload.
	/// </summary>
	public class AsyncOperationCompletedEventArgs : AsyncCompletedEventArgs
	{
		private object m_result;

		public AsyncOperationCompletedEventArgs(Exception error, bool cancelled, object userState, object result)
			: base(error, cancelled, userState)
		{
			m_result = result;
		}

		public PicasaFeed Feed
		{
			get { return m_result as PicasaFeed; }
		}

		public PicasaEntry Entry
		{
			get { return m_result as PicasaEntry; }
		}
	}
}
