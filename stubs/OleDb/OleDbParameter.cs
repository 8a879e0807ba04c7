// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.

namespace System.Data.OleDb
{
	/// <summary>
	/// A value bound by position, as Jet binds it: the name is not used. The value is turned into what
	/// the OleDbType asks for when the command runs (Jet converts "12" for an Integer parameter);
	/// Yes/No values are stored as 1 and 0.
	/// </summary>
	public class OleDbParameter
	{
		private OleDbType m_type;
		private object m_value;
		private string m_sourceColumn = string.Empty;

		public OleDbParameter(string name, OleDbType dataType)
		{
			m_type = dataType;
		}

		public OleDbParameter(string name, object value)
		{
			m_value = value;
		}

		public object Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		/// <summary>
		/// The DataTable column whose value OleDbDataAdapter.Update puts in this parameter.
		/// </summary>
		public string SourceColumn
		{
			get { return m_sourceColumn; }
			set { m_sourceColumn = value == null ? string.Empty : value; }
		}

		/// <summary>
		/// The value to hand to SQLite.
		/// </summary>
		internal object SqliteValue()
		{
			if (m_value == null || m_value is DBNull)
				return DBNull.Value;
			switch (m_type)
			{
				case OleDbType.Boolean:
					return Convert.ToBoolean(m_value) ? 1 : 0;
				case OleDbType.Integer:
					return Convert.ToInt32(m_value);
				case OleDbType.WChar:
				case OleDbType.VarChar:
				case OleDbType.VarWChar:
					return Convert.ToString(m_value);
			}
			if (m_value is bool)
				return (bool)m_value ? 1 : 0;
			if (m_value is Enum)
				return Convert.ToInt32(m_value);
			return m_value;
		}
	}
}
