// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// The rows of a query, read from SQLite in one go when the command runs: a reader that Jet keeps
	/// open does not stop other connections from writing, but an open SQLite statement locks the
	/// file. Jet's Long is 32 bits and callers unbox it as int, so a 64-bit integer that SQLite gives
	/// (COUNT, MAX(x)+1, INTEGER columns) comes back as Int32 when it fits. Yes/No columns (declared
	/// BOOLEAN or BIT) come back as bool, NULL as DBNull.
	/// </summary>
	public class OleDbDataReader : IDisposable
	{
		private string[] m_names;
		private Type[] m_types;
		private List<object[]> m_rows = new List<object[]>();
		private int m_row = -1;
		private bool m_closed;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			m_names = new string[reader.FieldCount];
			m_types = new Type[reader.FieldCount];
			for (int i = 0; i < m_names.Length; i++)
			{
				m_names[i] = reader.GetName(i);
				m_types[i] = reader.GetFieldType(i) == typeof(long) ? typeof(int) : reader.GetFieldType(i);
			}
			while (reader.Read())
			{
				object[] values = new object[m_names.Length];
				for (int i = 0; i < values.Length; i++)
				{
					object value = reader.GetValue(i);
					if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
						value = (int)(long)value;
					values[i] = value == null ? DBNull.Value : value;
				}
				m_rows.Add(values);
			}
		}

		public object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public bool Read()
		{
			if (m_closed)
				throw new InvalidOperationException("Invalid attempt to call Read when reader is closed.");
			m_row = Math.Min(m_row + 1, m_rows.Count);
			return m_row < m_rows.Count;
		}

		public int GetInt32(int ordinal)
		{
			return (int)GetValue(ordinal);
		}

		public string GetString(int ordinal)
		{
			return (string)GetValue(ordinal);
		}

		public void Close()
		{
			m_closed = true;
		}

		public void Dispose()
		{
			Close();
		}

		internal int FieldCount
		{
			get { return m_names.Length; }
		}

		internal string GetName(int ordinal)
		{
			return m_names[ordinal];
		}

		internal Type GetFieldType(int ordinal)
		{
			return m_types[ordinal];
		}

		internal object GetValue(int ordinal)
		{
			if (m_closed || m_row < 0 || m_row >= m_rows.Count)
				throw new InvalidOperationException("No data exists for the row/column.");
			return m_rows[m_row][ordinal];
		}

		private int GetOrdinal(string name)
		{
			for (int i = 0; i < m_names.Length; i++)
			{
				if (string.Compare(m_names[i], name, StringComparison.OrdinalIgnoreCase) == 0)
					return i;
			}
			throw new IndexOutOfRangeException(name);
		}
	}
}
