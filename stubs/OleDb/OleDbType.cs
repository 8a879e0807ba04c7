// Stand-in for System.Data.OleDb (Mono's is not implemented; no Jet engine here): the SQL goes to SQLite
// through Mono.Data.Sqlite. Only the types the program names, with OLE DB's numbers.
namespace System.Data.OleDb
{
	public enum OleDbType
	{
		/// <summary>No type given: the value is bound as it is.</summary>
		Empty = 0,
		Integer = 3,
		Boolean = 11,
		WChar = 130,
		VarChar = 200,
		VarWChar = 202
	}
}
