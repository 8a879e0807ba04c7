extern alias app;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Panels;
using Xunit;
using OleDbCommand = app::System.Data.OleDb.OleDbCommand;
using OleDbConnection = app::System.Data.OleDb.OleDbConnection;
using OleDbType = app::System.Data.OleDb.OleDbType;

namespace PrivaVio.Tests.Panels
{
	public class PartDlgTests
	{
		/// <summary>
		/// The groups page's Save as part button opens the dialog over the active layer (owned by
		/// the main window); the user picks the part type and the gender, closes it, says Yes to
		/// saving and names the file. The part is then in the catalogue: its row in the parts
		/// table, its file in the catalogue folder of its type, and it loads as a part again.
		/// </summary>
		[Fact]
		public void ActiveLayerIsSavedAsAPartOfTheCatalogue()
		{
			using (PageHost host = new PageHost())
			{
				host.WorkArea.AddLayer(Path.Combine(host.Dir, "Data/ImageIn/SampleFace.jpg"), false);
				host.WorkArea.AddLayer(Path.Combine(host.Dir, "Data/Parts/Glasses/RoundGlasses.hmp"), true);
				PartDlg dlg = new PartDlg();
				dlg.Owner = host;
				dlg.Show();
				ComboBox type = (ComboBox)dlg.Controls.Find("partCombo", true)[0];
				type.SelectedIndex = type.FindStringExact("Glasses");
				Assert.Equal("70000", dlg.Controls.Find("templIdEdit", true)[0].Text);
				ComboBox gender = (ComboBox)dlg.Controls.Find("genderCombo", true)[0];
				gender.SelectedIndex = gender.FindStringExact("Female");
				typeof(PartDlg).GetMethod("genderCombo_SelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(dlg, new object[] { gender, EventArgs.Empty });

				SPartInfo glasses = new SPartInfo((int)EpiTypes.PitGlasses);
				string catalogue = HMFilePart.CatalogFromPart(glasses, false, true, false);
				host.Answers.Enqueue(DialogResult.Yes);
				host.Answers.Enqueue(DialogResult.Yes);
				using (new FileDialogAnswer(Path.Combine(catalogue, "MyGlasses.hmp"), 0))
					((Button)dlg.Controls.Find("closeBtn", true)[0]).PerformClick();
				Assert.True(dlg.IsDisposed);
				Assert.Equal(new object[] { "A part with this id exists. Replace it?", "Save the part?" }, host.Messages.ToArray());

				using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
				{
					conn.Open();
					OleDbCommand cmd = new OleDbCommand("SELECT parts.part_file_name FROM parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id" +
						" WHERE parts.part_id >= 70000 AND parts.part_item_id = ? AND parts_info.user_parameter_value_id = ?", conn);
					cmd.Parameters.Add("@part_item_id", OleDbType.Integer).Value = (int)EpiTypes.PitGlasses;
					cmd.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = 251;
					Assert.Equal("MyGlasses", cmd.ExecuteScalar());
				}
				host.WorkArea.AddLayer(Path.Combine(catalogue, "MyGlasses.hmp"), true);
				Assert.Equal((int)EpiTypes.PitGlasses, host.WorkArea.ActiveLayer.PartInfo.type);
				Assert.Equal(3, host.WorkArea.Layers.Count);
			}
		}
	}
}
