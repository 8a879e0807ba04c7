// Stand-in for the Google GData .NET client (its web service is gone): albums are folders, uploads are copies.
namespace Google.GData.Client
{
	/// <summary>
	/// The sign-in part of a service. There is no account server: any non-empty user name signs in,
	/// its token is the user name, and a token handed back is only kept.
	/// </summary>
	public class Service
	{
		private string m_user;
		protected string m_token;

		public void setUserCredentials(string user, string password)
		{
			m_user = user;
		}

		public string QueryClientLoginToken()
		{
			return m_user;
		}

		public void SetAuthenticationToken(string token)
		{
			m_token = token;
		}
	}
}
