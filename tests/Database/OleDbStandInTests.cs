extern alias app;
using System;
using System.Data;
using System.Linq;
using OleDbCommand = app::System.Data.OleDb.OleDbCommand;
using OleDbConnection = app::System.Data.OleDb.OleDbConnection;
using OleDbDataAdapter = app::System.Data.OleDb.OleDbDataAdapter;
using OleDbDataReader = app::System.Data.OleDb.OleDbDataReader;
using OleDbParameter = app::System.Data.OleDb.OleDbParameter;
using OleDbType = app::System.Data.OleDb.OleDbType;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.Database
{
	/// <summary>
	/// The System.Data.OleDb names are the program's own stand-in (alias app), not System.Data's.
	/// The Jet forms that the program's SQL relies on, each run through the OleDb stand-in with a
	/// statement of the program, on the shipped sample data.
	/// </summary>
	public class OleDbStandInTests
	{
		/// <summary>
		/// Installs the sample data before opening, so the tables the queries name are in place;
		/// the caller disposes the returned connection.
		/// </summary>
		private static OleDbConnection Open()
		{
			TestData.Install();
			OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString);
			conn.Open();
			return conn;
		}

		[Fact]
		public void PartCategoriesAreReadByPositionalParameter()
		{
			// HMFilePart's helpers read the part categories themselves, so this test installs the
			// data but opens no connection of its own.
			TestData.Install();

			Assert.Equal(5, HMFilePart.PriorityFromPart(SPartInfo.FromType((int)EpiTypes.PitGlasses)));
			Assert.True(HMFilePart.ShadowFromPart(SPartInfo.FromType((int)EpiTypes.PitBeard)));
			Assert.Equal("Data\\Parts\\Beards", HMFilePart.PathFromPart(SPartInfo.FromType((int)EpiTypes.PitBeard)));
			// Beards map to a subfolder of Data\Parts, while necklaces map to Data\Parts itself.
			Assert.Equal("Data\\Parts", HMFilePart.PathFromPart(SPartInfo.FromType((int)EpiTypes.PitNecklace)));
		}

		[Fact]
		public void NamedParametersBindByPositionAndARepeatedNameIsOne()
		{
			using (OleDbConnection conn = Open())
			{
				// The SQL says @part_d but the first parameter is named @part_id; binding goes by
				// position, so 70000 still fills part_id.
				OleDbCommand insert = new OleDbCommand("INSERT INTO parts(part_id, part_item_id, part_file_name) VALUES (@part_d, @part_item_id, @part_file_name)", conn);
				insert.Parameters.Add("@part_id", OleDbType.Integer).Value = 70000;
				insert.Parameters.Add("@part_item_id", OleDbType.Integer).Value = 1;
				insert.Parameters.Add("@part_file_name", OleDbType.VarWChar).Value = "MyHair";
				Assert.Equal(1, insert.ExecuteNonQuery());

				// @part_id appears twice in the SQL with three parameters added; both places take
				// the first value, 70000, so the WHERE finds the inserted row.
				OleDbCommand update = new OleDbCommand("UPDATE parts SET part_id = @part_id, part_item_id = @part_item_id, part_file_name = @part_file_name WHERE part_id = @part_id", conn);
				update.Parameters.Add("@part_id", OleDbType.Integer).Value = 70000;
				update.Parameters.Add("@part_item_id", OleDbType.Integer).Value = 3;
				update.Parameters.Add("@part_file_name", OleDbType.VarWChar).Value = "MyBeard";
				Assert.Equal(1, update.ExecuteNonQuery());

				// Joining on the updated part_item_id 3 gives the item name "Beard", which shows
				// the UPDATE changed that column.
				OleDbCommand select = new OleDbCommand("SELECT part_items.part_item_name, parts.part_file_name FROM part_items INNER JOIN parts ON part_items.part_item_id = parts.part_item_id WHERE parts.part_id = ?", conn);
				select.Parameters.Add("@id", OleDbType.Integer).Value = 70000;
				using (OleDbDataReader reader = select.ExecuteReader())
				{
					Assert.True(reader.Read());
					Assert.Equal("Beard", reader["part_item_name"]);
					Assert.Equal("MyBeard", reader["part_file_name"]);
				}
				// 70000 is now the largest part_id, so MAX(part_id)+1 gives 70001.
				Assert.Equal(70001, (int)new OleDbCommand("SELECT MAX(part_id)+1 FROM parts", conn).ExecuteScalar());
			}
		}

		[Fact]
		public void DemoRowsAndNestedJoinsAsTheCatalogueQueriesThem()
		{
			using (OleDbConnection conn = Open())
			{
				// The Jet form with parenthesised nested INNER JOINs; with the filter,
				// parameter-value and demo conditions together, only LongWavy remains.
				string sql = "SELECT DISTINCT filter_part_items.filter_id, parts.part_item_id, part_items.part_item_name, parts.part_file_name, parts.part_id, parts.demo"
					+ " FROM (part_items INNER JOIN filter_part_items ON part_items.part_item_id = filter_part_items.part_item_id)"
					+ " INNER JOIN (parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id) ON part_items.part_item_id = parts.part_item_id"
					+ " WHERE filter_part_items.filter_id = 1 AND parts_info.user_parameter_value_id = 251 AND parts.demo = ? ORDER BY parts.part_id, parts.part_item_id";
				OleDbCommand cmd = new OleDbCommand(sql, conn);
				cmd.Parameters.Add("@demo", OleDbType.Boolean).Value = true;
				using (OleDbDataReader reader = cmd.ExecuteReader())
				{
					Assert.True(reader.Read());
					Assert.Equal("LongWavy", reader["part_file_name"]);
					Assert.Equal(1, (int)reader["part_item_id"]);
					Assert.Equal(true, reader["demo"]);
					Assert.False(reader.Read());
				}

				// Without the filter and parameter-value conditions, the literal demo=true matches
				// two distinct file names for item 1.
				OleDbCommand literal = new OleDbCommand("SELECT DISTINCT parts.part_file_name FROM part_items INNER JOIN parts ON part_items.part_item_id = parts.part_item_id WHERE parts.part_item_id IN (1) AND parts.demo=true", conn);
				DataTable demo = new DataTable();
				new OleDbDataAdapter(literal).Fill(demo);
				Assert.Equal(2, demo.Rows.Count);
			}
		}

		[Fact]
		public void UndeclaredNamesAreParametersAsJetTakesThem()
		{
			using (OleDbConnection conn = Open())
			{
				OleDbCommand cmd = new OleDbCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				// name and makeup are not columns, so they are taken as parameters and filled in
				// the order they were added: "Hair colours", then "Copper".
				cmd.CommandText = "SELECT makeup_colors.makeup_color_id FROM makeup_patterns INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id WHERE (((makeup_patterns.makeup_pattern)=name) AND ((makeup_colors.makeup_color)=makeup));";
				cmd.Parameters.Add(new OleDbParameter("name", "Hair colours"));
				cmd.Parameters.Add(new OleDbParameter("makeup", "Copper"));
				DataTable dt = new DataTable();
				new OleDbDataAdapter(cmd).Fill(dt);

				Assert.Equal(13, (int)Assert.Single(dt.Rows.Cast<DataRow>())["makeup_color_id"]);
			}
		}

		[Fact]
		public void AdapterFillsAndUpdatesAsThePanelsUseIt()
		{
			using (OleDbConnection conn = Open())
			{
				OleDbDataAdapter adapter = new OleDbDataAdapter("SELECT * FROM user_parameter_values WHERE user_parameter_id = ?", conn);
				adapter.SelectCommand.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = 14;
				DataTable values = new DataTable();
				adapter.Fill(values);
				Assert.Equal(2, values.Rows.Count);
				// Fill must type the id column as int, which the casts in the other tests depend
				// on.
				Assert.Equal(typeof(int), values.Columns["user_parameter_value_id"].DataType);
				Assert.True(HMHelper.IsColor(values.Select("value_name = 'Blond'")[0]["value"]));

				OleDbDataAdapter colors = new OleDbDataAdapter("SELECT * FROM custom_colors", conn);
				// @red, @part_id and @color_id are filled by position from the row's red, part_id
				// and makeup_color_id columns through SourceColumn.
				colors.UpdateCommand = new OleDbCommand("Update custom_colors set red=@red where part_id=@part_id and makeup_color_id=@color_id", conn);
				colors.UpdateCommand.Parameters.Add(new OleDbParameter("red", OleDbType.Integer)).SourceColumn = "red";
				colors.UpdateCommand.Parameters.Add(new OleDbParameter("part_id", OleDbType.Integer)).SourceColumn = "part_id";
				colors.UpdateCommand.Parameters.Add(new OleDbParameter("color_id", OleDbType.Integer)).SourceColumn = "makeup_color_id";
				DataTable tuning = new DataTable();
				colors.Fill(tuning);
				// Select compares the quoted '1' and '13' with the columns' own types; only this
				// row is modified, so Update writes a single row.
				tuning.Select("part_id='1' and makeup_color_id='13'")[0]["red"] = 55;
				colors.Update(tuning);

				// In the sample data the row for part 1 and colour 13 has id 1, so it reads back
				// the new red value.
				Assert.Equal(55, (int)new OleDbCommand("SELECT red FROM custom_colors WHERE id = 1", conn).ExecuteScalar());
			}
		}
	}
}
