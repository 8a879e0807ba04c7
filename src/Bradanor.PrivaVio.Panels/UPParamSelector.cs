/*
 * Builds one labeled combo box per user parameter of a profile page from database rows, and keeps
 * the user's choices in the work area's user profile hashtable. LoadCombosAndCreateLayout queries
 * the parameters and their values for a page id and stacks each label and combo through
 * InsertComboInContainer. It tags each combo with its parameter id and wires its commit event to a
 * handler that writes the converted value into WorkArea.Instance.UserProfile under that tag.
 * OnLoad collects the combos present at that time, and when the work area finishes face parsing,
 * SetSelIndex pushes the profile values back into them. The first panel constructed also copies
 * localized integer ids from the preferences XML into static UserParameter fields.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Panels;

namespace Bradanor.PrivaVio.Panels {
	public class UPParamSelector : TransparentControl {

		protected TransparentControl container;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by every constructor; it is only read to tell whether the static localization has
		/// already run.
		/// </summary>
		private static UPParamSelector instance;


		public UPParamSelector () {
			InitializeComponent();
			// Only the first panel constructed localizes, because the UserParameter fields it
			// writes are static and shared.
			if (instance == null) {
				LocalizeUserParameters();
			}
			this.Cursor = HMCursors.DefaultCursor;
			instance = this;

			this.SetStyle( ControlStyles.UserPaint 
						| ControlStyles.AllPaintingInWmPaint 
						| ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();

			// subscribe for re-initialization events
			if (WorkArea.Instance != null) {
				// After face parsing ends, the stored profile values are pushed back into the
				// combos.
				WorkArea.Instance.FaceParsingEnd += new EventHandler(workArea_FaceParsingEnd);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.container = new TransparentControl();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// container
			// 
			this.container.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.container.BackColor = System.Drawing.Color.Transparent;
			this.container.Location = new System.Drawing.Point(8, 8);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(216, 464);
			this.container.TabIndex = 2;
			this.Controls.Add(this.container);
			// 
			// UPParamSelector
			// 
			this.Name = "UPParamSelector";
			this.Size = new System.Drawing.Size(232, 480);
			this.ResumeLayout(false);
		}
		#endregion

		private void LocalizeUserParameters() {
			if (Preferencer.Instance == null) return;

			// FieldInfo.SetValue ignores the target object for static fields, so this instance
			// only fills that argument.
			object up = Activator.CreateInstance (typeof(UserParameter));
			System.Reflection.FieldInfo[] fis = (typeof(UserParameter)).GetFields();
			int i;
			for (i = 0; i < fis.Length; i++) {
				if (fis[i].IsStatic) {
					// Looks up preference elements named like each static field and uses only the
					// first match.
					XmlNodeList nl = Preferencer.Instance.GetElementsByTagName(fis[i].Name);
					if (nl.Count == 0) continue;

					// Each attribute named by XmlAttributes.localized whose value parses as an int
					// overwrites the field. Other values leave the field unchanged.
					foreach (XmlAttribute attr in nl[0].Attributes) {
						if (attr.Name == XmlAttributes.localized.ToString() 
							&& HMHelper.IsInt(attr.Value)) {
							fis[i].SetValue(up, Convert.ToInt32(attr.Value));
						}
					}
				}
			}
		}



		/// <summary>
		/// Maps the profile value stored under the control's Tag through PartFilterDlg.
		/// Multi-choice combos receive a 64-bit mask and single-choice combos a selected index. Any
		/// exception is swallowed.
		/// </summary>
		protected void SetSelIndex(Control ctrl) {
			try {
				WorkArea wa = WorkArea.Instance;
				if (wa == null || wa.UserProfile == null) return;

				Hashtable up = wa.UserProfile;
				if (ctrl is CheckComboBox) {
					CheckComboBox combo = ctrl as CheckComboBox;
					combo.BitwiseValue64 = PartFilterDlg.UPVID2Selindex (combo, up[combo.Tag]);
				} else if (ctrl is SkinCombo) {
					SkinCombo combo = ctrl as SkinCombo;
					combo.SelectedIndex = PartFilterDlg.UPVID2Selindex (combo, up[combo.Tag]);
				}
			} catch (Exception) {}
		}


		/// <summary>
		/// Shared by SelectionChangeCommitted on single-choice combos and DropUp on multi-choice
		/// ones.
		/// </summary>
		private void combo_SelectionChangeCommitted(object sender, EventArgs e) {
			// sender is this combo
			SkinCombo combo = sender as SkinCombo;
			// Only tagged combos, which carry a parameter id, are stored in the profile.
			if (combo.Tag == null) return;

			WorkArea wa = WorkArea.Instance;
			if (wa == null || wa.UserProfile == null) return;

			Hashtable up = wa.UserProfile;
			object t = combo.Tag;
			// Inserts the key on the first choice and replaces the value afterwards.
			if (up.Contains(t)) {
				up[t] = PartFilterDlg.Selindex2UPVID (combo);
			} else {
				up.Add (t, PartFilterDlg.Selindex2UPVID (combo));
			}
			if (combo != null) {
				// A multi-choice combo shows its combined Text as the tooltip, and a single-choice
				// one shows its selected item.
				if (combo is CheckComboBox) {
					toolTip.SetToolTip (combo, combo.Text);
				} else if (combo.SelectedItem != null) {
					toolTip.SetToolTip (combo, combo.SelectedItem.ToString());
				}
			}
			// Marks the work area as modified so the changed profile is noticed.
			wa.SetModifiedFlag (true);
		}



		// creates and initializes one combo for each 'Parameter' (grouped DataRow) in the DataTable
		protected void LoadCombosAndCreateLayout (object page_id) {
			string sql;
			DataTable dataTable;
			OleDbConnection myConnection;

			// Ordering by parameter id and then value id keeps each parameter's rows adjacent,
			// which the loop below needs to start one combo per run of equal ids.
			sql  = "SELECT user_parameters.user_parameter_id, user_parameters.user_parameter, user_parameters.user_profile_page_id, user_parameters.multi_choice," ;
			sql += " user_parameter_values.user_parameter_value_id, user_parameter_values.value_name, user_parameter_values.value";
			sql += " FROM user_parameters INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id";
			sql += " GROUP BY user_parameters.user_parameter_id, user_parameters.user_parameter, user_parameters.user_profile_page_id, user_parameters.multi_choice, user_parameter_values.user_parameter_value_id, user_parameter_values.value_name, user_parameter_values.user_parameter_value_id, user_parameter_values.value, user_parameters.user_profile_page_id";
			sql += " HAVING user_parameters.user_profile_page_id = ?";
			sql += " ORDER BY user_parameters.user_parameter_id, user_parameter_values.user_parameter_value_id";
			// Removes labels and combos from an earlier page before rebuilding.
			container.Controls.Clear();
			myConnection = new OleDbConnection (HMHelper.ConnectionString);
			try {
				myConnection.Open();
				using (OleDbDataAdapter dataAdapter = new OleDbDataAdapter (sql, myConnection)) {
					OleDbCommand myCmd = dataAdapter.SelectCommand;
					// OleDb binds parameters by position to the ? placeholder, so the name given
					// here is not matched against the SQL.
					myCmd.Parameters.Add("@user_parameters.user_profile_page_id", OleDbType.Integer).Value = page_id;
					dataTable = new DataTable();
					dataAdapter.Fill (dataTable);

					if (dataTable.Rows.Count > 0) {
						ComboBox combo;

						// The first row opens the first combo. At i = 0 the ids match, so the loop
						// only adds that row's item. Example: rows with parameter ids 3, 3, 5 give
						// a combo for 3 with two items and then a new combo for 5 at row 2.
						object param_id = dataTable.Rows[0]["user_parameter_id"]; // the first Parameter
						bool multi_choice = Convert.ToBoolean(dataTable.Rows[0]["multi_choice"]);
						if (multi_choice) {
							combo = InsertComboInContainer (typeof(CheckComboBox), dataTable.Rows[0]["user_parameter"].ToString());
						} else {
							combo = InsertComboInContainer (typeof(SkinCombo), dataTable.Rows[0]["user_parameter"].ToString());
						}
						if (multi_choice) {
							(combo as CheckComboBox).DropUp += combo_SelectionChangeCommitted; // earlier events do not deliver a new .Text
						} else {
							combo.SelectionChangeCommitted += new EventHandler(combo_SelectionChangeCommitted);
						}
						combo.Tag = param_id;
						(combo as SkinCombo).DataSource = dataTable;

						// for each Row ...
						for (int i = 0; i < dataTable.Rows.Count; i ++) {
							// Read on every row, but it only picks a combo type at a parameter
							// boundary. It also picks each row's item kind.
							multi_choice = Convert.ToBoolean(dataTable.Rows[i]["multi_choice"]);
							if (Convert.ToInt32(dataTable.Rows[i]["user_parameter_id"]) != Convert.ToInt32(param_id)) {	// ... that contains a new Parameter
								// new Params combo
								if (multi_choice) {
									combo = InsertComboInContainer (typeof(CheckComboBox), dataTable.Rows[i]["user_parameter"].ToString());
								} else {
									combo = InsertComboInContainer (typeof(SkinCombo), dataTable.Rows[i]["user_parameter"].ToString());
								}
								param_id = dataTable.Rows[i]["user_parameter_id"];
								(combo as SkinCombo).DataSource = dataTable;
								combo.Tag = param_id;
								if (multi_choice) {
									(combo as CheckComboBox).DropUp += combo_SelectionChangeCommitted; // earlier events do not deliver a new .Text
								} else {
									combo.SelectionChangeCommitted += new EventHandler(combo_SelectionChangeCommitted);
								}
							}
							if (multi_choice) {
								// Multi-choice items are CheckBox objects rather than plain names.
								CheckBox cb = new CheckBox();
								cb.Text = dataTable.Rows[i]["value_name"].ToString();
								combo.Items.Add (cb); // as we need a reference (would expect to add ValueMember later
							} else {
								combo.Items.Add ((dataTable.Rows[i]["value_name"]));
							}
						}
					}
				}
			} catch (Exception) {
			} finally {
				// Any query or build error is swallowed. The connection still closes, and whatever
				// combos were already built stay in place.
				myConnection.Close();
			}
		}

		private ComboBox InsertComboInContainer (Type comboType, string name) {
			// Finds the lowest bottom edge in the container so the new pair goes below everything
			// already placed.
			int maxBottom = 0;
			int i;
			for (i = 0; i < container.Controls.Count; i ++) {
				if (container.Controls[i].Bottom > maxBottom) maxBottom = container.Controls[i].Bottom;
			}
			SkinLabel lbl = new SkinLabel();
			lbl.BeginInit();
			lbl.Text = name;
			lbl.Size = new Size(container.Width, lbl.Height);
			lbl.Anchor |= AnchorStyles.Right;
			lbl.TextAlign = ContentAlignment.BottomLeft;
			if (container.Controls.Count > 0) {
				// The label goes 4 pixels below that edge, for example at y 54 when the bottom is
				// 50. The first label keeps its default location.
				lbl.Location = new Point(0, maxBottom + 4);
			}
			lbl.EndInit();
			container.Controls.Add (lbl);

			ComboBox combo = (ComboBox)(Activator.CreateInstance (comboType));
			if (combo is ISupportInitialize) ((ISupportInitialize)combo).BeginInit();
			combo.DrawMode = DrawMode.OwnerDrawVariable;
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			combo.ItemHeight = 17;
			combo.Size = new Size (container.Width, combo.Height);
			combo.Anchor |= AnchorStyles.Right;
			// Always true here because the label was just added, so the combo always sits directly
			// under its label.
			if (container.Controls.Count > 0) {
				combo.Location = new Point(0, lbl.Bottom);
			}
			if (combo is ISupportInitialize) ((ISupportInitialize)combo).EndInit();
			container.Controls.Add (combo);
			return combo;
		}


		protected override void OnLoad (EventArgs e) {
			base.OnLoad (e);
			// Only combos already in the container when the control loads are collected for later
			// refreshes.
			for (int i = 0; i < container.Controls.Count; i++) {
				if (container.Controls[i] is ComboBox) {
					combos.Add (container.Controls[i]);
				}
			}
		}


		// sets the combo's SelectedIndex based on the value of the instance-s UserProfile
		private System.Collections.ArrayList combos = new System.Collections.ArrayList();
		/// <summary>
		/// Refreshes every collected combo from the current user profile.
		/// </summary>
		protected void SetComboValues() {
			foreach (Control ctrl in combos) {
				SetSelIndex (ctrl);
			}
		}

		private void workArea_FaceParsingEnd(object sender, EventArgs e) {
			SetComboValues();
		}
	}
}
