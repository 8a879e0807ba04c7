// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System;
using System.Collections;
using System.IO;
using System.Threading;
using Google.GData.Client;

namespace Google.GData.Photos
{
	/// <summary>
	/// A user's feed lists the album folders, an album's feed its files. Async calls run on the thread
	/// pool and raise their events through the caller's SynchronizationContext (the UI thread).
	/// </summary>
	public class PicasaService : Service
	{
		private Hashtable m_pending = new Hashtable();

		public event EventHandler<AsyncOperationCompletedEventArgs> AsyncOperationCompleted;
		public event EventHandler<AsyncOperationProgressEventArgs> AsyncOperationProgress;

		/// <summary>
		/// The application name is ignored in this stub, while the GData client keeps it and sends
		/// it to the service with its requests.
		/// </summary>
		public PicasaService(string applicationName)
		{
		}

		public PicasaFeed Query(AlbumQuery query)
		{
			return ReadFeed(query.Uri.LocalPath, true, DateTime.MinValue);
		}

		public PicasaEntry Insert(PicasaFeed feed, PicasaEntry entry)
		{
			string folder = Path.Combine(new Uri(feed.Post).LocalPath, PicasaQuery.SafeName(entry.Title.Text));
			Directory.CreateDirectory(folder);
			PicasaEntry album = NewEntry(folder, true);
			feed.Entries.Add(album);
			return album;
		}

		public void QueryFeedAync(Uri uri, DateTime since, object userData)
		{
			Start(new FolderTransfer(this, userData, uri.LocalPath, null, since));
		}

		public void InsertAsync(Uri uri, PicasaEntry entry, object userData)
		{
			Start(new FolderTransfer(this, userData, uri.LocalPath, entry.MediaSource, DateTime.MinValue));
		}

		/// <summary>
		/// A call not finished yet stops and completes with Cancelled; a finished one is left as it is.
		/// </summary>
		public void CancelAsync(object userData)
		{
			lock (m_pending)
			{
				FolderTransfer transfer = (FolderTransfer)m_pending[userData];
				if (transfer != null)
					transfer.Cancelled = true;
			}
		}

		internal static PicasaFeed ReadFeed(string folder, bool albums, DateTime since)
		{
			PicasaFeed feed = new PicasaFeed();
			feed.Post = PicasaQuery.FolderUri(folder);
			if (Directory.Exists(folder))
			{
				string[] paths = albums ? Directory.GetDirectories(folder) : Directory.GetFiles(folder);
				Array.Sort(paths, StringComparer.Ordinal);
				foreach (string path in paths)
				{
					if (albums || File.GetLastWriteTime(path) >= since)
						feed.Entries.Add(NewEntry(path, albums));
				}
			}
			return feed;
		}

		internal static PicasaEntry NewEntry(string path, bool album)
		{
			PicasaEntry entry = album ? new PicasaEntry() : new PhotoEntry();
			entry.Title.Text = Path.GetFileName(path);
			if (album)
				entry.FeedUri = PicasaQuery.FolderUri(path);
			return entry;
		}

		private void Start(FolderTransfer transfer)
		{
			lock (m_pending)
				m_pending[transfer.Operation.UserSuppliedState] = transfer;
			ThreadPool.QueueUserWorkItem(new WaitCallback(transfer.Run));
		}

		internal void Finish(FolderTransfer transfer, object result, Exception error)
		{
			object userData = transfer.Operation.UserSuppliedState;
			bool cancelled;
			lock (m_pending)
			{
				if (m_pending[userData] == transfer)
					m_pending.Remove(userData);
				cancelled = result == null && transfer.Cancelled;
			}
			// Progress is reported only once, at 100, after the work is done and only when there
			// is a result; the GData client reports progress while the data is being transferred.
			if (result != null)
				transfer.Operation.Post(new SendOrPostCallback(RaiseProgress), userData);
			transfer.Operation.PostOperationCompleted(new SendOrPostCallback(RaiseCompleted),
				new AsyncOperationCompletedEventArgs(error, cancelled, userData, result));
		}

		private void RaiseProgress(object userData)
		{
			EventHandler<AsyncOperationProgressEventArgs> handler = AsyncOperationProgress;
			if (handler != null)
				handler(this, new AsyncOperationProgressEventArgs(100, userData));
		}

		private void RaiseCompleted(object args)
		{
			EventHandler<AsyncOperationCompletedEventArgs> handler = AsyncOperationCompleted;
			if (handler != null)
				handler(this, (AsyncOperationCompletedEventArgs)args);
		}
	}
}
