// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	/// <summary>
	/// An SQL statement. The text goes to SQLite as it is written, except for Jet's parameter markers,
	/// which Jet binds by position: each ? and each @name outside string literals becomes a numbered
	/// SQLite marker (?1, ?2, ...) in order, a repeated @name being one parameter. A name that SQLite
	/// reports as "no such column" (Jet takes an undeclared name as a parameter) is made a marker
	/// too, and the statement is tried again.
	/// </summary>
	public class OleDbCommand : IDisposable
	{
		private string m_commandText;
		private OleDbConnection m_connection;
		private OleDbTransaction m_transaction;
		private CommandType m_commandType = CommandType.Text;
		private OleDbParameterCollection m_parameters = new OleDbParameterCollection();

		public OleDbCommand() : this(string.Empty, null)
		{
		}

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			m_commandText = commandText;
			m_connection = connection;
		}

		#region Properties
		public string CommandText
		{
			get { return m_commandText; }
			set { m_commandText = value; }
		}

		public OleDbConnection Connection
		{
			get { return m_connection; }
			set { m_connection = value; }
		}

		/// <summary>
		/// Kept only: SQLite's transaction covers the whole connection.
		/// </summary>
		public OleDbTransaction Transaction
		{
			get { return m_transaction; }
			set { m_transaction = value; }
		}

		/// <summary>
		/// Kept only: the program runs text commands.
		/// </summary>
		public CommandType CommandType
		{
			get { return m_commandType; }
			set { m_commandType = value; }
		}

		public OleDbParameterCollection Parameters
		{
			get { return m_parameters; }
		}
		#endregion

		#region Execution
		public OleDbDataReader ExecuteReader()
		{
			List<string> guessed = new List<string>();
			while (true)
			{
				SqliteCommand command = CreateSqliteCommand(guessed);
				try
				{
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						return new OleDbDataReader(reader);
					}
				}
				catch (SqliteException e)
				{
					if (!GuessParameter(e, guessed))
						throw;
				}
				finally
				{
					command.Dispose();
				}
			}
		}

		public int ExecuteNonQuery()
		{
			List<string> guessed = new List<string>();
			while (true)
			{
				SqliteCommand command = CreateSqliteCommand(guessed);
				try
				{
					return command.ExecuteNonQuery();
				}
				catch (SqliteException e)
				{
					if (!GuessParameter(e, guessed))
						throw;
				}
				finally
				{
					command.Dispose();
				}
			}
		}

		/// <summary>
		/// The first column of the first row; null when there is no row.
		/// </summary>
		public object ExecuteScalar()
		{
			OleDbDataReader reader = ExecuteReader();
			try
			{
				return reader.Read() ? reader.GetValue(0) : null;
			}
			finally
			{
				reader.Close();
			}
		}

		public void Dispose()
		{
		}
		#endregion

		#region SQL
		private SqliteCommand CreateSqliteCommand(List<string> guessed)
		{
			if (m_connection == null)
				throw new InvalidOperationException("The command has no connection.");
			int markers;
			string sql = Translate(m_commandText, guessed, out markers);
			List<OleDbParameter> parameters = m_parameters.Items;
			if (parameters.Count < markers)
				throw new InvalidOperationException("No value given for one or more required parameters.");
			SqliteCommand command = new SqliteCommand(sql, m_connection.Sqlite);
			for (int i = 0; i < markers; i++)
				command.Parameters.Add(new SqliteParameter((i + 1).ToString(), parameters[i].SqliteValue()));
			return command;
		}

		/// <summary>
		/// Turns the markers outside string literals and [names] into ?1, ?2, ...: each ? is a new
		/// parameter; each @name, and each guessed name standing alone (not next to a dot), is one
		/// parameter however often it is written (names compared without case, as Jet does).
		/// </summary>
		private static string Translate(string text, List<string> guessed, out int markers)
		{
			StringBuilder sql = new StringBuilder();
			List<string> names = new List<string>();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				int start = i;
				if (c == '\'' || c == '"' || c == '[')
				{
					int end = text.IndexOf(c == '[' ? ']' : c, i + 1);
					i = end < 0 ? text.Length : end + 1;
					sql.Append(text, start, i - start);
				}
				else if (c == '?')
				{
					names.Add(null);
					sql.Append('?').Append(names.Count);
					i++;
				}
				else if (c == '@' || c == '_' || char.IsLetter(c))
				{
					i++;
					while (i < text.Length && (text[i] == '_' || char.IsLetterOrDigit(text[i])))
						i++;
					string word = text.Substring(start, i - start);
					bool alone = (start == 0 || text[start - 1] != '.') && (i == text.Length || text[i] != '.');
					if (c == '@' || (alone && guessed.Contains(word)))
					{
						string name = word.ToLowerInvariant();
						int index = names.IndexOf(name);
						if (index < 0)
						{
							names.Add(name);
							index = names.Count - 1;
						}
						sql.Append('?').Append(index + 1);
					}
					else
					{
						sql.Append(word);
					}
				}
				else
				{
					sql.Append(c);
					i++;
				}
			}
			markers = names.Count;
			return sql.ToString();
		}

		/// <summary>
		/// Adds the unqualified name of a "no such column" error to the guessed parameters; false if
		/// the error is another one, or the name was guessed before.
		/// </summary>
		private static bool GuessParameter(SqliteException e, List<string> guessed)
		{
			Match match = Regex.Match(e.Message, @"no such column: (\w+)(?![\w.])");
			if (!match.Success || guessed.Contains(match.Groups[1].Value))
				return false;
			guessed.Add(match.Groups[1].Value);
			return true;
		}
		#endregion
	}
}
