// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// A transaction on the whole SQLite connection. Commands run inside it whether or not their
	/// Transaction property names it.
	/// </summary>
	public class OleDbTransaction
	{
		private SqliteTransaction m_transaction;

		internal OleDbTransaction(SqliteTransaction transaction)
		{
			m_transaction = transaction;
		}

		public void Commit()
		{
			m_transaction.Commit();
		}

		public void Rollback()
		{
			m_transaction.Rollback();
		}
	}
}
