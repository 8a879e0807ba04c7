// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A connection to the SQLite file that the connection string's Data Source names (the Provider
	/// is not read). As with Jet, a file that does not exist is an error, not a new empty database.
	/// </summary>
	public class OleDbConnection : IDisposable
	{
		private string m_connectionString;
		private SqliteConnection m_sqlite;

		public OleDbConnection(string connectionString)
		{
			m_connectionString = connectionString;
		}

		public ConnectionState State
		{
			get { return m_sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		public void Open()
		{
			if (m_sqlite != null)
				throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = m_connectionString;
			object source;
			if (!builder.TryGetValue("Data Source", out source) || source.ToString().Length == 0)
				throw new ArgumentException("The connection string names no Data Source.");
			// The program joins paths with backslashes; MONO_IOMAP maps them for .NET, but SQLite opens
			// the file itself.
			string file = source.ToString().Replace('\\', '/');
			if (!File.Exists(file))
				throw new FileNotFoundException("Could not find file '" + source + "'.", file);
			SqliteConnection sqlite = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
			sqlite.Open();
			m_sqlite = sqlite;
		}

		public void Close()
		{
			if (m_sqlite != null)
			{
				m_sqlite.Dispose();
				m_sqlite = null;
			}
		}

		public void Dispose()
		{
			Close();
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(Sqlite.BeginTransaction());
		}

		/// <summary>
		/// The open SQLite connection.
		/// </summary>
		internal SqliteConnection Sqlite
		{
			get
			{
				if (m_sqlite == null)
					throw new InvalidOperationException("The connection is not open.");
				return m_sqlite;
			}
		}
	}
}
