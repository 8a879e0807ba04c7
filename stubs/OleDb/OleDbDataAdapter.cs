// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.
using System.Collections.Generic;

namespace System.Data.OleDb
{
	/// <summary>
	/// Fills a DataTable from the select command and writes changed rows back through the insert and
	/// update commands, as DbDataAdapter does: a closed connection is opened for the call and closed
	/// again, a second column of the same name is named name1, and Update puts each row's
	/// SourceColumn values in the parameters.
	/// </summary>
	public class OleDbDataAdapter : IDisposable
	{
		private OleDbCommand m_selectCommand;
		private OleDbCommand m_insertCommand;
		private OleDbCommand m_updateCommand;

		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			m_selectCommand = selectCommand;
		}

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
			: this(new OleDbCommand(selectCommandText, selectConnection))
		{
		}

		#region Properties
		public OleDbCommand SelectCommand
		{
			get { return m_selectCommand; }
			set { m_selectCommand = value; }
		}

		public OleDbCommand InsertCommand
		{
			get { return m_insertCommand; }
			set { m_insertCommand = value; }
		}

		public OleDbCommand UpdateCommand
		{
			get { return m_updateCommand; }
			set { m_updateCommand = value; }
		}
		#endregion

		/// <summary>
		/// Adds the rows of the query to the table (and the columns it lacks), unchanged; rows with
		/// the key of an existing row replace it. Returns the number of rows read.
		/// </summary>
		public int Fill(DataTable dataTable)
		{
			OleDbConnection connection = m_selectCommand.Connection;
			bool wasClosed = OpenIfClosed(connection);
			OleDbDataReader reader = null;
			try
			{
				reader = m_selectCommand.ExecuteReader();
				int[] columns = new int[reader.FieldCount];
				List<string> names = new List<string>();
				for (int i = 0; i < columns.Length; i++)
				{
					string name = reader.GetName(i);
					string unique = name;
					for (int n = 1; names.Contains(unique.ToLowerInvariant()); n++)
						unique = name + n;
					names.Add(unique.ToLowerInvariant());
					if (!dataTable.Columns.Contains(unique))
						dataTable.Columns.Add(unique, reader.GetFieldType(i));
					columns[i] = dataTable.Columns.IndexOf(unique);
				}
				int count = 0;
				dataTable.BeginLoadData();
				while (reader.Read())
				{
					object[] values = new object[dataTable.Columns.Count];
					for (int i = 0; i < columns.Length; i++)
						values[columns[i]] = reader.GetValue(i);
					dataTable.LoadDataRow(values, true);
					count++;
				}
				dataTable.EndLoadData();
				return count;
			}
			finally
			{
				if (reader != null)
					reader.Close();
				if (wasClosed)
					connection.Close();
			}
		}

		/// <summary>
		/// Runs InsertCommand for each added row and UpdateCommand for each modified row, then accepts
		/// the row. A command that changes no row is a concurrency violation.
		/// </summary>
		public int Update(DataTable dataTable)
		{
			int count = 0;
			DataRow[] rows = new DataRow[dataTable.Rows.Count];
			dataTable.Rows.CopyTo(rows, 0);
			foreach (DataRow row in rows)
			{
				if (row.RowState != DataRowState.Added && row.RowState != DataRowState.Modified && row.RowState != DataRowState.Deleted)
					continue;
				OleDbCommand command = row.RowState == DataRowState.Added ? m_insertCommand : row.RowState == DataRowState.Modified ? m_updateCommand : null;
				if (command == null)
					throw new InvalidOperationException("Update requires a valid command when passed a DataRow collection with " + row.RowState.ToString().ToLower() + " rows.");
				foreach (OleDbParameter parameter in command.Parameters.Items)
				{
					if (parameter.SourceColumn.Length > 0)
						parameter.Value = row[parameter.SourceColumn];
				}
				bool wasClosed = OpenIfClosed(command.Connection);
				try
				{
					if (command.ExecuteNonQuery() == 0)
						throw new DBConcurrencyException("Concurrency violation: the command affected 0 of the expected 1 records.", null, new DataRow[] { row });
				}
				finally
				{
					if (wasClosed)
						command.Connection.Close();
				}
				row.AcceptChanges();
				count++;
			}
			return count;
		}

		public void Dispose()
		{
		}

		private static bool OpenIfClosed(OleDbConnection connection)
		{
			if (connection == null || connection.State == ConnectionState.Open)
				return false;
			connection.Open();
			return true;
		}
	}
}
