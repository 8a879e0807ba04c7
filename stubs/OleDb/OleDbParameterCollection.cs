// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.
using System.Collections.Generic;

namespace System.Data.OleDb
{
	/// <summary>
	/// The parameters of a command in the order they were added, which is the order Jet binds them in.
	/// </summary>
	public class OleDbParameterCollection
	{
		private List<OleDbParameter> m_items = new List<OleDbParameter>();

		public OleDbParameter Add(OleDbParameter value)
		{
			m_items.Add(value);
			return value;
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType)
		{
			return Add(new OleDbParameter(parameterName, oleDbType));
		}

		public OleDbParameter Add(string parameterName, object value)
		{
			return Add(new OleDbParameter(parameterName, value));
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			return Add(new OleDbParameter(parameterName, value));
		}

		public void Clear()
		{
			m_items.Clear();
		}

		internal List<OleDbParameter> Items
		{
			get { return m_items; }
		}
	}
}
