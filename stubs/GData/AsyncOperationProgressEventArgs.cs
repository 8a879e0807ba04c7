// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
using System.ComponentModel;

namespace Google.GData.Client
{
	/// <summary>
	/// Raised once for each asynchronous call that finished its work.
	/// </summary>
	public class AsyncOperationProgressEventArgs : ProgressChangedEventArgs
	{
		public AsyncOperationProgressEventArgs(int percent, object userState)
			: base(percent, userState)
		{
		}
	}
}
