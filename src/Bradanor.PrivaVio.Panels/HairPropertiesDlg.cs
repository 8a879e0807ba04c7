/*
 * Edits the stored metadata of the part whose file belongs to the active work-area layer, writing
 * each change to an OLE DB database as soon as the user makes it. On load the form finds the part
 * id from the layer's file name. It fills the part-type combo from part_items and the gender combo
 * from the values of a parameter id taken from the localizer, then selects the stored type and
 * gender. Choosing a type rewrites parts.part_item_id and reloads the user parameters. Choosing a
 * parameter lists its values as check boxes, and closing that list rewrites the checked values in
 * parts_info. The fields m_SelectId, type and gender carry row data between these handlers, while
 * the mouse handlers and PreFilterMessage let the borderless window be dragged.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	#region Description
	/// <summary>
	/// DialogBox for setting the part information
	/// </summary>
	#endregion
	public class HairPropertiesDlg : System.Windows.Forms.Form, IRelocate 
	{
		/// <summary>
		/// Windows message number for a mouse move, matched in PreFilterMessage to move the dialog
		/// during a drag.
		/// </summary>
		const int WM_MOUSEMOVE = 0x200;
		
		private Gui.SkinLabel usrParamLabel;
		/// <summary>
		/// Its DataSource holds the user_parameters rows for the current part type, and
		/// paramValuesCombo_DropUp looks up user_parameter_id there by the selected name.
		/// </summary>
		internal Gui.SkinCombo usrParamCombo;
		/// <summary>
		/// Disabled and digits-only, it holds the part id as text, and every insert, update and
		/// delete in this class binds that text as part_id.
		/// </summary>
		internal Gui.SkinEdit templIdEdit;
		private Gui.SkinLabel idLabel;
		private Gui.SkinLabel catLabel;
		private Gui.SkinLabel typeLabel;
		internal Gui.SkinCombo partCombo;
		internal Gui.SkinCombo genderCombo;
		private Bradanor.PrivaVio.Gui.GradientPanel gradientPanel;
		private Bradanor.PrivaVio.Gui.SkinLabel captionLabel;
		/// <summary>
		/// Holds one CheckBox per value of the selected user parameter, and its items are rebuilt
		/// whenever the parameter changes.
		/// </summary>
		internal Bradanor.PrivaVio.Gui.CheckComboBox paramValuesCombo;
		private Gui.SkinButton smallCloseBtn;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Gender rows of parts_info for this part; null or empty means no row is stored yet, so
		/// the next gender choice inserts one instead of updating.
		/// </summary>
		private System.Data.DataTable gender;
		/// <summary>
		/// The parts row for m_SelectId, loaded once on the first type change and reused to supply
		/// file name, demo flag and comment to every later UPDATE.
		/// </summary>
		private System.Data.DataTable type;
		/// <summary>
		/// Part id matched from the active layer's file name in PartDlg_Load; it is 0 when no part
		/// matches.
		/// </summary>
		int m_SelectId;
		/// <summary>
		/// Last cursor position in screen coordinates during a drag; Point.Empty means no drag is
		/// in progress.
		/// </summary>
		private System.Drawing.Point m_prevPoint = System.Drawing.Point.Empty;
		
		#region Description
		/// <summary>
		/// Standard Constructor
		/// </summary>
		#endregion
		public HairPropertiesDlg()
		{
			InitializeComponent();
		}
	
		#region Description
		/// <summary>
		/// Clean up resources and free memory
		/// </summary>
		#endregion
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Description
		/// <summary>
		/// Windows Forms Designer requires this method
		/// </summary>
		#endregion
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HairPropertiesDlg));
			this.usrParamLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.usrParamCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.templIdEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.idLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.genderCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.catLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.typeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.partCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.smallCloseBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.paramValuesCombo = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.captionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.usrParamLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.usrParamCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.idLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.genderCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.catLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.typeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.partCombo)).BeginInit();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paramValuesCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// usrParamLabel
			// 
			this.usrParamLabel.BackColor = System.Drawing.Color.Transparent;
			this.usrParamLabel.ForeColor = System.Drawing.Color.White;
			this.usrParamLabel.Location = new System.Drawing.Point(8, 158);
			this.usrParamLabel.Name = "usrParamLabel";
			this.usrParamLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.usrParamLabel.Size = new System.Drawing.Size(96, 23);
			this.usrParamLabel.TabIndex = 26;
			this.usrParamLabel.Text = "User parameter:";
			this.usrParamLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.usrParamLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.usrParamLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.usrParamLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// usrParamCombo
			// 
			this.usrParamCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.usrParamCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.usrParamCombo.EndColor = System.Drawing.Color.White;
			this.usrParamCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.usrParamCombo.Location = new System.Drawing.Point(104, 159);
			this.usrParamCombo.Name = "usrParamCombo";
			this.usrParamCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.usrParamCombo.Size = new System.Drawing.Size(152, 21);
			this.usrParamCombo.TabIndex = 25;
			this.usrParamCombo.SelectionChangeCommitted += new System.EventHandler(this.usrParamCombo_SelectionChangeCommitted);
			// 
			// templIdEdit
			// 
			this.templIdEdit.Enabled = false;
			this.templIdEdit.EndColor = System.Drawing.Color.White;
			this.templIdEdit.ForeColor = System.Drawing.Color.Black;
			this.templIdEdit.Location = new System.Drawing.Point(104, 83);
			this.templIdEdit.Name = "templIdEdit";
			this.templIdEdit.OnlyDigits = true;
			this.templIdEdit.PasswordChar = '\0';
			this.templIdEdit.Size = new System.Drawing.Size(152, 22);
			this.templIdEdit.StartColor = System.Drawing.Color.Black;
			this.templIdEdit.TabIndex = 15;
			this.templIdEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// idLabel
			// 
			this.idLabel.BackColor = System.Drawing.Color.Transparent;
			this.idLabel.ForeColor = System.Drawing.Color.White;
			this.idLabel.Location = new System.Drawing.Point(8, 83);
			this.idLabel.Name = "idLabel";
			this.idLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.idLabel.Size = new System.Drawing.Size(96, 23);
			this.idLabel.TabIndex = 16;
			this.idLabel.Text = "Part id:";
			this.idLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.idLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.idLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.idLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// genderCombo
			// 
			this.genderCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.genderCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.genderCombo.EndColor = System.Drawing.Color.White;
			this.genderCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.genderCombo.Location = new System.Drawing.Point(104, 121);
			this.genderCombo.Name = "genderCombo";
			this.genderCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.genderCombo.Size = new System.Drawing.Size(152, 21);
			this.genderCombo.TabIndex = 28;
			this.genderCombo.SelectionChangeCommitted += new System.EventHandler(this.genderCombo_SelectionChangeCommitted);
			// 
			// catLabel
			// 
			this.catLabel.BackColor = System.Drawing.Color.Transparent;
			this.catLabel.ForeColor = System.Drawing.Color.White;
			this.catLabel.Location = new System.Drawing.Point(8, 123);
			this.catLabel.Name = "catLabel";
			this.catLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.catLabel.Size = new System.Drawing.Size(96, 23);
			this.catLabel.TabIndex = 29;
			this.catLabel.Text = "Gender:";
			this.catLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.catLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.catLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.catLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// typeLabel
			// 
			this.typeLabel.BackColor = System.Drawing.Color.Transparent;
			this.typeLabel.ForeColor = System.Drawing.Color.White;
			this.typeLabel.Location = new System.Drawing.Point(8, 43);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.typeLabel.Size = new System.Drawing.Size(96, 23);
			this.typeLabel.TabIndex = 30;
			this.typeLabel.Text = "Part type:";
			this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.typeLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.typeLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.typeLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// partCombo
			// 
			this.partCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.partCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.partCombo.EndColor = System.Drawing.Color.White;
			this.partCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.partCombo.Location = new System.Drawing.Point(104, 43);
			this.partCombo.Name = "partCombo";
			this.partCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.partCombo.Size = new System.Drawing.Size(152, 21);
			this.partCombo.TabIndex = 31;
			this.partCombo.SelectedIndexChanged += new System.EventHandler(this.partCombo_SelectedIndexChanged);
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.smallCloseBtn);
			this.gradientPanel.Controls.Add(this.paramValuesCombo);
			this.gradientPanel.Controls.Add(this.captionLabel);
			this.gradientPanel.Controls.Add(this.usrParamCombo);
			this.gradientPanel.Controls.Add(this.templIdEdit);
			this.gradientPanel.Controls.Add(this.idLabel);
			this.gradientPanel.Controls.Add(this.genderCombo);
			this.gradientPanel.Controls.Add(this.catLabel);
			this.gradientPanel.Controls.Add(this.typeLabel);
			this.gradientPanel.Controls.Add(this.partCombo);
			this.gradientPanel.Controls.Add(this.usrParamLabel);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Emboss;
			this.gradientPanel.ShowLineBorder = false;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(264, 227);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.gradientPanel.TabIndex = 33;
			this.gradientPanel.VerticalScroll = false;
			this.gradientPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.gradientPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.gradientPanel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// smallCloseBtn
			// 
			this.smallCloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.smallCloseBtn.BackColor = System.Drawing.Color.Transparent;
			this.smallCloseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.smallCloseBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.smallCloseBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.smallCloseBtn.Location = new System.Drawing.Point(235, 3);
			this.smallCloseBtn.LockResize = false;
			this.smallCloseBtn.Name = "smallCloseBtn";
			this.smallCloseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("smallCloseBtn.NormalSkin")));
			this.smallCloseBtn.Size = new System.Drawing.Size(24, 24);
			this.smallCloseBtn.TabIndex = 36;
			this.smallCloseBtn.TabStop = false;
			this.smallCloseBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.smallCloseBtn.UseVisualStyleBackColor = false;
			this.smallCloseBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// paramValuesCombo
			// 
			this.paramValuesCombo.BitwiseValue64 = ((System.Int64)(0));
			this.paramValuesCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.paramValuesCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.paramValuesCombo.EndColor = System.Drawing.Color.White;
			this.paramValuesCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("paramValuesCombo.ExpandButtonNormal")));
			this.paramValuesCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.paramValuesCombo.Location = new System.Drawing.Point(8, 194);
			this.paramValuesCombo.Name = "paramValuesCombo";
			this.paramValuesCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.paramValuesCombo.Size = new System.Drawing.Size(248, 21);
			this.paramValuesCombo.TabIndex = 35;
			this.paramValuesCombo.DropUp += new System.EventHandler(this.paramValuesCombo_DropUp);
			// 
			// captionLabel
			// 
			this.captionLabel.BackColor = System.Drawing.Color.Transparent;
			this.captionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.captionLabel.ForeColor = System.Drawing.Color.White;
			this.captionLabel.Location = new System.Drawing.Point(7, 8);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.captionLabel.Size = new System.Drawing.Size(164, 16);
			this.captionLabel.TabIndex = 20;
			this.captionLabel.Text = "Save as part";
			this.captionLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			this.captionLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.captionLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			// 
			// HairPropertiesDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 227);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HairPropertiesDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save part info";
			this.Load += new System.EventHandler(this.PartDlg_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mat_MouseUp);
			this.SizeChanged += new System.EventHandler(this.PartDlg_SizeChanged);
			this.Activated += new System.EventHandler(this.PartDlg_Activated);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mat_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mat_MouseMove);
			((System.ComponentModel.ISupportInitialize)(this.usrParamLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.usrParamCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.idLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.genderCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.catLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.typeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.partCombo)).EndInit();
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paramValuesCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
			this.ResumeLayout(false);

		}

		#region Description
		/// <summary>
		/// Child's event for loading the user parameters of the chosen part type
		/// and storing that type for the current part
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">EventArgs class with data</param>
		#endregion
		private void partCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Looks up the selected name in the combo's own table to get part_item_id, and returns
			// early while there is no table, no selection or no matching row.
			System.Data.DataTable dataItemTable = partCombo.DataSource;
			if (dataItemTable == null || partCombo.SelectedItem == null) return;
			System.Data.DataRow[] rows = dataItemTable.Select("part_item_name = '" + partCombo.SelectedItem + "'");
			if (rows.Length == 0) return;

			OleDbConnection Connection = null;
			try
			{
				// The connection stays closed for the Fill calls, because DataAdapter.Fill opens
				// and closes a closed connection itself; it is opened explicitly only before the
				// UPDATE.
				Connection = new OleDbConnection(HMHelper.ConnectionString);

				// Collects each user parameter linked to the part item through filters:
				// filter_part_items ties filters to the item and filter_parameters ties those
				// filters to parameters, and DISTINCT drops repeats when several filters share a
				// parameter.
				String sqlUserParameters = "SELECT DISTINCT user_parameters.*";
				sqlUserParameters += " FROM user_parameters INNER JOIN ((filters INNER JOIN filter_parameters ON filters.filter_id = filter_parameters.filter_id) INNER JOIN filter_part_items ON filters.filter_id = filter_part_items.filter_id) ON user_parameters.user_parameter_id = filter_parameters.user_parameter_id";
				sqlUserParameters += " WHERE filter_part_items.part_item_id = ?";
				System.Data.DataTable dataGenderTable = new System.Data.DataTable();
				using (System.Data.OleDb.OleDbDataAdapter DataAdapter = new System.Data.OleDb.OleDbDataAdapter(sqlUserParameters, Connection))
				{
					// OLE DB binds the ? placeholder by position, so the parameter name is only a
					// label.
					DataAdapter.SelectCommand.Parameters.Add("@filter_part_items.part_item_id", System.Data.OleDb.OleDbType.Integer).Value = rows[0]["part_item_id"];
					DataAdapter.Fill(dataGenderTable);
				}			
				// Both lists are emptied so nothing from the previous type remains.
				usrParamCombo.Items.Clear();
				paramValuesCombo.Items.Clear();
				for (int i = 0; i < dataGenderTable.Rows.Count; i++)
				{
					usrParamCombo.Items.Add(dataGenderTable.Rows[i]["user_parameter"]);
				}
				usrParamCombo.DataSource = dataGenderTable;
				// The first parameter is selected and its handler called directly, since setting
				// SelectedIndex in code does not raise SelectionChangeCommitted.
				if (usrParamCombo.Items.Count > 0)
				{
					usrParamCombo.SelectedIndex = 0;
					usrParamCombo_SelectionChangeCommitted(this, EventArgs.Empty);
				}
				// Opened here because ExecuteNonQuery, unlike Fill, requires an open connection.
				Connection.Open();
				// Loaded only on the first call, so later type changes write back the file name,
				// demo flag and comment read at that time.
				if (type == null)
				{
					type = new System.Data.DataTable();
					String SelectString2 = "SELECT parts.part_id, parts.part_item_id, parts.part_file_name, parts.demo, parts.comment FROM parts WHERE parts.part_id=" + m_SelectId + ";";

					using (OleDbDataAdapter DataAdapter = new OleDbDataAdapter(SelectString2, Connection))
					{
						DataAdapter.Fill(type);
					}
				}
				templIdEdit.Text = m_SelectId.ToString();
				using (System.Data.OleDb.OleDbCommand sqlCommand = new System.Data.OleDb.OleDbCommand(String.Empty, Connection))
				{
					// Rewrites the whole parts row of this part, changing part_item_id to the
					// selected type and keeping the other columns from the cached type row.
					sqlCommand.CommandText = "UPDATE parts SET part_id = @part_id, part_item_id = @part_item_id, part_file_name = @part_file_name, demo = @demo, comment = @comment WHERE part_id = @part_id";
					sqlCommand.Parameters.Add("@part_id", System.Data.OleDb.OleDbType.Integer).Value = templIdEdit.Text;
					sqlCommand.Parameters.Add("@part_item_id", System.Data.OleDb.OleDbType.Integer).Value = PartItemId;
					// If no parts row matched m_SelectId, Rows[0] throws, the catch below discards
					// the exception and no update is written.
					sqlCommand.Parameters.Add("@part_file_name", System.Data.OleDb.OleDbType.VarWChar).Value = type.Rows[0]["part_file_name"];
					sqlCommand.Parameters.Add("@demo", System.Data.OleDb.OleDbType.Boolean).Value = type.Rows[0]["demo"];
					sqlCommand.Parameters.Add("@comment", System.Data.OleDb.OleDbType.VarWChar).Value = type.Rows[0]["comment"];
					sqlCommand.ExecuteNonQuery();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Closing in finally releases the connection whether or not a step threw.
				if (Connection != null) Connection.Close(); 
			}
		}
		
		#region Description
		/// <summary>
		/// Child's form load event for initiate all data, configurate all frame components to
		/// current state of single part
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">EventArgs class with data</param>
		#endregion
		private void PartDlg_Load(object sender, System.EventArgs e)
		{
			// When a localizer exists, the button skins, captions and panel colours come from it
			// instead of the designer defaults.
			if (Localizer.Instance != null)
			{
				Localizer Localizer = Localizer.Instance;
				smallCloseBtn.NormalSkin = Localizer.GetImage(XmlNodes.smallButtons);
				smallCloseBtn.ActiveSkin = Localizer.GetImage(XmlNodes.smallButtons, XmlAttributes.ActiveSkin);
				smallCloseBtn.PressedSkin = Localizer.GetImage(XmlNodes.smallButtons, XmlAttributes.PressedSkin);
				captionLabel.Text = Localizer.GetString(XmlNodes.SavePartAsPartCaption);
				typeLabel.Text = Localizer.GetString(XmlNodes.Type);
				catLabel.Text = Localizer.GetString(XmlNodes.CategoryInformation);
				usrParamLabel.Text = Localizer.GetString(XmlNodes.UserParameter);
				gradientPanel.StartColor = Localizer.GetColor(XmlNodes.gradientPanel, XmlAttributes.startcolor);
				gradientPanel.EndColor = Localizer.GetColor(XmlNodes.gradientPanel, XmlAttributes.endcolor);
			}
			try
			{
				using (OleDbConnection Connection = new OleDbConnection(HMHelper.ConnectionString))
				{
					Connection.Open();
					using (System.Data.OleDb.OleDbCommand sqlCommand = new System.Data.OleDb.OleDbCommand(String.Empty, Connection))
					{
						String partItem = String.Empty;
						String genderItem = String.Empty;
						using (System.Data.OleDb.OleDbCommand sqlCommand1 = new System.Data.OleDb.OleDbCommand(String.Empty, Connection))
						{
							// This attribute value is bound below as the user_parameter_id of the
							// gender query and also selects the values listed in genderCombo.
							object partNodeAttribute = Localizer.Instance.GetAttribute(XmlNodes.partParameters, XmlAttributes.id);
							// The part is identified by the layer's file name without folder or
							// extension; for example "hair12.png" is matched as "hair12" against
							// parts.part_file_name.
							String path = Path.GetFileNameWithoutExtension(WorkArea.Instance.ActiveLayer.LayerInfo.FileName);
							sqlCommand1.CommandText = "SELECT part_id FROM parts WHERE part_file_name = ?";
							sqlCommand1.Parameters.Add("@part_file_name", OleDbType.VarWChar).Value = path;
							// ExecuteScalar returns null when no part matches, and Convert.ToInt32
							// turns that into 0.
							m_SelectId = Convert.ToInt32(sqlCommand1.ExecuteScalar());
							sqlCommand1.Parameters.Clear();

							sqlCommand1.CommandText = "SELECT part_items.part_item_name, parts.part_id FROM part_items INNER JOIN parts ON part_items.part_item_id = parts.part_item_id WHERE parts.part_id=" + m_SelectId + ";";
							// ExecuteScalar returns the first column of the first row, so partItem
							// is this part's type name; if no row exists, ToString throws and the
							// rest of the load is skipped by the catch.
							partItem = sqlCommand1.ExecuteScalar().ToString();
							
							// The adapter wraps sqlCommand1 itself, so the text and parameter set
							// below are what Fill runs; the parameters were cleared earlier so the
							// single ? receives the attribute value.
							using (System.Data.OleDb.OleDbDataAdapter DataAdapter = new System.Data.OleDb.OleDbDataAdapter(sqlCommand1))
							{
								gender = new System.Data.DataTable();
								sqlCommand1.CommandText = "SELECT * FROM parts INNER JOIN (user_parameter_values INNER JOIN parts_info ON user_parameter_values.user_parameter_value_id = parts_info.user_parameter_value_id) ON parts.part_id = parts_info.part_id WHERE user_parameter_values.user_parameter_id=? AND parts.part_id=" + m_SelectId + ";";
								sqlCommand1.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = partNodeAttribute;
								DataAdapter.Fill(gender);
								// genderItem stays empty when the part has no value for this
								// parameter, which leaves genderCombo unselected and makes the
								// first gender choice insert a row.
								if (gender != null && gender.Rows.Count > 0)
								{
									genderItem = gender.Rows[0]["value_name"].ToString();
								}
							}
						}
						using (System.Data.OleDb.OleDbDataAdapter DataAdapter = new System.Data.OleDb.OleDbDataAdapter(sqlCommand))
						{
							sqlCommand.CommandText = "SELECT * FROM part_items";
							System.Data.DataTable dataItemTable = new System.Data.DataTable();
							DataAdapter.Fill(dataItemTable);
							// Items are added in row order before DataSource is set to the same
							// table, so item index i matches row i; PartItemId and GenderId rely
							// on this to read ids by SelectedIndex.
							for (int i = 0; i < dataItemTable.Rows.Count; i++)
							{
								partCombo.Items.Add(dataItemTable.Rows[i]["part_item_name"]);
							}
							partCombo.DataSource = dataItemTable;
							// Selecting the stored type and calling the handler directly fills the
							// parameter lists and templIdEdit for this part, and also writes the
							// parts row back with its current type.
							partCombo.SelectedItem = partItem;
							partCombo_SelectedIndexChanged(this, EventArgs.Empty);
							object obj = Localizer.Instance.GetAttribute(XmlNodes.partParameters, XmlAttributes.id);
							if (obj != null)
							{
								sqlCommand.CommandText = "SELECT * FROM user_parameter_values WHERE user_parameter_id = ?";
								sqlCommand.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = obj.ToString();
								System.Data.DataTable dataGenderTable = new System.Data.DataTable();
								DataAdapter.Fill(dataGenderTable);
								for (int i = 0; i < dataGenderTable.Rows.Count; i++)
								{
									genderCombo.Items.Add(dataGenderTable.Rows[i]["value_name"]);
								}
								genderCombo.DataSource = dataGenderTable;
								// The stored gender is selected only when one was found.
								if (genderItem.Length > 0) genderCombo.SelectedItem = genderItem;
							}
						}
					}
					Connection.Close();
				}
			}
			catch (Exception)
			{
			}
		}
		
		#region Description
		/// <summary>
		/// Get part item id from combo box
		/// </summary>
		/// <value>part id value</value>
		#endregion
		private object PartItemId
		{
			// Reads part_item_id from the table row at the selected index, relying on items and
			// rows sharing order; for example, the third item reads row 2, and with no selection
			// it returns 0.
			get
			{
				if (partCombo.SelectedItem != null)
				{
					System.Data.DataTable dataTable = partCombo.DataSource;
					return dataTable.Rows[partCombo.SelectedIndex]["part_item_id"];
				}
				return 0;
			}
		}

		#region Description
		/// <summary>
		/// Get gender id from combo box
		/// </summary>
		/// <value>part gender value</value>
		#endregion
		private object GenderId
		{
			// Reads user_parameter_value_id from the row at the selected index in the same way,
			// returning 0 with no selection.
			get
			{
				if (genderCombo.SelectedItem != null)
				{
					System.Data.DataTable dataTable = genderCombo.DataSource;
					return dataTable.Rows[genderCombo.SelectedIndex]["user_parameter_value_id"];
				}
				return 0;
			}
		}

		#region Description
		/// <summary>
		/// Setting user parameters for current part
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">EventArgs class with data</param>
		#endregion
		private void paramValuesCombo_DropUp(object sender, System.EventArgs e)
		{
			try
			{
				// Runs when the check list closes, and does nothing unless a parameter is selected
				// and the list reports a change.
				if (usrParamCombo.SelectedItem == null || !paramValuesCombo.IsChanged) return;
				
				System.Data.DataTable dataTable = usrParamCombo.DataSource;
				// The row found by parameter name supplies the user_parameter_id for the delete
				// and for the value lookups.
				System.Data.DataRow[] rows = dataTable.Select(String.Format("user_parameter = '{0}'", usrParamCombo.SelectedItem));
				
				using (OleDbConnection Connection = new OleDbConnection(HMHelper.ConnectionString))
				{
					Connection.Open();
					using (System.Data.OleDb.OleDbCommand sqlCommand = new System.Data.OleDb.OleDbCommand(String.Empty, Connection))
					{
						if (rows.Length > 0)
						{
							sqlCommand.Parameters.Clear();
							// Every stored value of this user parameter is removed first, so only
							// the boxes still checked remain afterwards. This delete and the
							// inserts below are committed together in one transaction.
							sqlCommand.Transaction = Connection.BeginTransaction();
							sqlCommand.CommandText = "DELETE FROM parts_info WHERE part_id = ? AND user_parameter_value_id IN (SELECT user_parameter_value_id FROM user_parameter_values WHERE user_parameter_id = ?)";
							sqlCommand.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
							sqlCommand.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = rows[0]["user_parameter_id"];
							sqlCommand.ExecuteNonQuery();
							
							sqlCommand.Parameters.Clear();
							// New part_info_id values start one past the current maximum, or at 0
							// on an empty table.
							sqlCommand.CommandText = "SELECT MAX(part_info_id)+1 FROM parts_info";
							object maxid = sqlCommand.ExecuteScalar();
							if (maxid == DBNull.Value) maxid = 0;
							try
							{
								// For part ids of 70000 and above, or when the id text is not a
								// number, numbering starts no lower than 300000; for example,
								// max+1 = 1200 with part 70500 gives 300000, while part 500 keeps
								// 1200.
								if (Convert.ToInt32(templIdEdit.Text) >= 70000) maxid = Math.Max((int)maxid, 300000);
							}
							catch (Exception)
							{
								maxid = Math.Max((int)maxid, 300000);
							}
							
							// Each checked box inserts one row with consecutive ids from maxid, so
							// two checked boxes starting at 300000 get 300000 and 300001.
							for (int i = 0; i < paramValuesCombo.Items.Count; i++)
							{
								System.Windows.Forms.CheckBox cb = paramValuesCombo.Items[i] as System.Windows.Forms.CheckBox;
								if (cb.Checked)
								{
									sqlCommand.Parameters.Clear();
									// The boxes carry only the value name, so the value id is
									// looked up by name within this parameter.
									sqlCommand.CommandText = "SELECT user_parameter_value_id FROM user_parameter_values WHERE value_name = ? AND user_parameter_id = ?";
									sqlCommand.Parameters.Add("@value_name", OleDbType.VarWChar).Value = cb.Text;
									sqlCommand.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = rows[0]["user_parameter_id"];
									object userParameterValueId = sqlCommand.ExecuteScalar();
									sqlCommand.Parameters.Clear();
									sqlCommand.CommandText = "INSERT INTO parts_info(part_info_id, part_id, user_parameter_value_id)";
									sqlCommand.CommandText += " VALUES(@part_info_id, @part_id, @user_parameter_value_id)";
									sqlCommand.Parameters.Add("@part_info_id", OleDbType.Integer).Value = maxid;
									sqlCommand.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
									sqlCommand.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = userParameterValueId;
									sqlCommand.ExecuteNonQuery();
									maxid = (int)maxid + 1;
								}
							}
							// If any step throws before this point, the commit is never reached
							// and the outer catch discards the exception.
							sqlCommand.Transaction.Commit();
							sqlCommand.Transaction = null;
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		#region Description
		/// <summary>
		/// Child in frame event for close dialog box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">EventArgs class with data</param>
		#endregion
		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			// The designer also sets this button's DialogResult to Cancel.
			Close();
		}

		#region Description
		/// <summary>
		/// Set gender type from combo box
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">EventArgs class with data</param>
		#endregion
		private void genderCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				if (genderCombo.SelectedItem == null) return;

				System.Data.DataTable dataTable = genderCombo.DataSource;
				// Confirms that the selected name exists in the table; GenderId below reads the id
				// by index instead.
				System.Data.DataRow[] rows = dataTable.Select(String.Format("value_name = '{0}'", genderCombo.SelectedItem));
				
				using (OleDbConnection Connection = new OleDbConnection(HMHelper.ConnectionString))
				{
					Connection.Open();
					using (System.Data.OleDb.OleDbCommand sqlCommand = new System.Data.OleDb.OleDbCommand(String.Empty, Connection))
					{
						if (rows.Length > 0)
						{
							// With no stored gender row, a new parts_info row is inserted using
							// the same id numbering as paramValuesCombo_DropUp.
							if (gender == null || gender.Rows.Count == 0)
							{
								sqlCommand.CommandText = "SELECT MAX(part_info_id)+1 FROM parts_info";
								object maxid = sqlCommand.ExecuteScalar();
								if (maxid == DBNull.Value) maxid = 0;
								try
								{
									if (Convert.ToInt32(templIdEdit.Text) >= 70000) maxid = Math.Max((int)maxid, 300000);
								}
								catch (Exception)
								{
									maxid = Math.Max((int)maxid, 300000);
								}
								object userParameterValueId = GenderId;
								sqlCommand.Parameters.Clear();
								sqlCommand.CommandText = "INSERT INTO parts_info(part_info_id, part_id, user_parameter_value_id)";
								sqlCommand.CommandText += " VALUES(@part_info_id, @part_id, @user_parameter_value_id)";
								sqlCommand.Parameters.Add("@part_info_id", OleDbType.Integer).Value = maxid;
								sqlCommand.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
								sqlCommand.Parameters.Add("@user_parameter_value_id", OleDbType.Integer).Value = userParameterValueId;
								sqlCommand.ExecuteNonQuery();
								// gender is reloaded with just the new part_info_id, so the next
								// change takes the update branch for this same row.
								gender = new System.Data.DataTable();
								sqlCommand.Parameters.Clear();
								sqlCommand.CommandText = "SELECT part_info_id FROM parts_info WHERE part_info_id = ?";
								sqlCommand.Parameters.Add("@part_info_id", OleDbType.Integer).Value = maxid;
								using (OleDbDataAdapter DataAdapter = new OleDbDataAdapter(sqlCommand))
								{
									DataAdapter.Fill(gender);
								}
							}
							else
							{
								// With a stored row, the row is updated in place to point at the
								// newly chosen value id.
								sqlCommand.CommandText = "UPDATE parts_info SET part_info_id = @part_info_id, part_id = @part_id, user_parameter_value_id = @user_parameter_value_id WHERE part_info_id = @part_info_id";
								String path = Path.GetFileNameWithoutExtension(WorkArea.Instance.ActiveLayer.LayerInfo.FileName);

								sqlCommand.Parameters.Add("@part_info_id", OleDbType.Integer).Value = gender.Rows[0]["part_info_id"];
								sqlCommand.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
								sqlCommand.Parameters.Add("@user_parameter_value_id", OleDbType.VarWChar).Value = GenderId;
								sqlCommand.ExecuteNonQuery();
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}

		#region Description
		/// <summary>
		/// Set user parameter from combo
		/// </summary>
		/// <param name="sender">sender object</param>
		/// <param name="e">EventArgs class with data</param>
		#endregion
		private void usrParamCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				// Rebuilds the check list with one unchecked box per value of the selected
				// parameter, then ticks the values stored in parts_info for the part in
				// templIdEdit.
				if (usrParamCombo.SelectedItem == null) return;

				paramValuesCombo.Items.Clear();
				// Repaints the list right after emptying it.
				paramValuesCombo.Invalidate();
				
				using (OleDbConnection Connection = new OleDbConnection(HMHelper.ConnectionString))
				{
					Connection.Open();
					using (System.Data.OleDb.OleDbCommand sqlCommand = new System.Data.OleDb.OleDbCommand(String.Empty, Connection))
					{
						sqlCommand.Parameters.Clear();
						sqlCommand.CommandText = "SELECT user_parameter_values.value_name";
						sqlCommand.CommandText += " FROM user_parameters INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id";
						sqlCommand.CommandText += " WHERE user_parameters.user_parameter = ?";
						sqlCommand.Parameters.Add("@user_parameters.user_parameter", OleDbType.VarWChar).Value = usrParamCombo.SelectedItem;
						using (System.Data.OleDb.OleDbDataReader reader = sqlCommand.ExecuteReader())
						{
							while (reader.Read())
							{
								System.Windows.Forms.CheckBox cb = new System.Windows.Forms.CheckBox();
								cb.Text = reader["value_name"].ToString();
								paramValuesCombo.Items.Add(cb);
							}
							reader.Close();
						}
						
						StringBuilder sql = new StringBuilder();
						sql.Append("SELECT user_parameter_values.value_name, user_parameters.user_parameter");
						sql.Append(" FROM (user_parameters INNER JOIN user_parameter_values ON user_parameters.user_parameter_id = user_parameter_values.user_parameter_id) ");
						sql.Append("INNER JOIN parts_info ON user_parameter_values.user_parameter_value_id = parts_info.user_parameter_value_id");
						sql.Append(" WHERE user_parameters.user_parameter = ? AND parts_info.part_id = ?");
						sqlCommand.Parameters.Clear();
						sqlCommand.CommandText = sql.ToString();
						sqlCommand.Parameters.Add("@user_parameter", OleDbType.VarWChar).Value = usrParamCombo.SelectedItem.ToString();
						sqlCommand.Parameters.Add("@part_id", OleDbType.Integer).Value = templIdEdit.Text;
						using (System.Data.OleDb.OleDbDataReader reader = sqlCommand.ExecuteReader())
						{
							while (reader.Read())
							{
								for (int i = 0; i < paramValuesCombo.Items.Count; i++)
								{
									System.Windows.Forms.CheckBox cb = paramValuesCombo.Items[i] as System.Windows.Forms.CheckBox;
									// Boxes are matched by value name, and the break stops at the
									// first box with that name.
									if (cb.Text == reader["value_name"].ToString())
									{
										cb.Checked = true;
										break;
									}
								}
							}
							reader.Close();
						}
					}
					Connection.Close();
				}
			}
			catch(Exception)
			{
			}
		}

		private void PartDlg_Activated(object sender, System.EventArgs e)
		{
			// Passing true repaints the child controls as well as the form.
			this.Invalidate(true);
		}

		#region Move dialog routines
		#region Description
		/// <summary>
		/// Mouse button down event
		/// </summary>
		/// <param name="sender">Event source object</param>
		/// <param name="e">Mouse event arguments</param>
		#endregion
		private void mat_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Every label and the panel share these handlers, so pressing on any of them starts a
			// drag; a press exactly at screen point (0,0) equals Point.Empty and starts none.
			this.Cursor = HMCursors.SizeAllCursor;
			m_prevPoint = System.Windows.Forms.Cursor.Position;
		}
		
		#region Description
		/// <summary>
		/// Mouse button up event
		/// </summary>
		/// <param name="sender">Event source object</param>
		/// <param name="e">Mouse event arguments</param>
		#endregion
		private void mat_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Cursor = HMCursors.DefaultCursor;
			// Resetting to Empty ends the drag, so later moves leave the window in place.
			m_prevPoint = System.Drawing.Point.Empty;
		}
		
		#region Description
		/// <summary>
		/// Mouse move event
		/// </summary>
		/// <param name="sender">Event source object</param>
		/// <param name="e">Mouse event arguments</param>
		#endregion
		private void mat_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moves the window by the cursor offset since the last event and stores the new
			// position, so each event adds only the new movement; for example, moving from
			// (100,100) to (105,98) shifts the window 5 right and 2 up.
			if (!m_prevPoint.IsEmpty)
			{
				System.Drawing.Point currentPoint = System.Windows.Forms.Cursor.Position;
				int deltax = currentPoint.X - m_prevPoint.X;
				int deltay = currentPoint.Y - m_prevPoint.Y;
				System.Drawing.Point dlgLocation = this.DesktopLocation;
				dlgLocation.Offset(deltax, deltay);
				this.DesktopLocation = dlgLocation;
				m_prevPoint = System.Windows.Forms.Cursor.Position;
			}
		}
		#endregion

		#region Description
		/// <summary>
		/// Prefilter messages. Moves the dialog while it is being dragged.
		/// </summary>
		/// <param name="m">Мessage</param>
		/// <returns>Boolean "Message handled"</returns>
		#endregion
		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			// Applies the same drag step to raw mouse-move messages, returning true to mark the
			// message as handled while a drag is active and false otherwise.
			switch (m.Msg)
			{
				case WM_MOUSEMOVE:
					if (!m_prevPoint.IsEmpty)
					{
						System.Drawing.Point currentPoint = System.Windows.Forms.Cursor.Position;
						int deltax = currentPoint.X - m_prevPoint.X;
						int deltay = currentPoint.Y - m_prevPoint.Y;
						System.Drawing.Point dlgLocation = this.Location;
						dlgLocation.Offset(deltax, deltay);
						this.Location = dlgLocation;
						m_prevPoint = currentPoint;
						return true;
					}
					break;
			}
			return false;
		}
		#region Description
		/// <summary>
		/// Form size changed event
		/// </summary>
		/// <param name="sender">Event source object</param>
		/// <param name="e">System event argument</param>
		#endregion
		private void PartDlg_SizeChanged(object sender, EventArgs e)
		{
			// The region is rebuilt from the new client rectangle with 7-pixel corners on each
			// size change and is skipped while either dimension is zero.
			if (this.Width != 0 && this.Height != 0)
				this.Region = NativeMethods.CreateRoundRectRgn(this.ClientRectangle, 7, 7);
		}

		#region Description
		/// <summary>
		/// Relocate dialog on specified coordinate
		/// </summary>
		/// <param name="e">mouse event arguments</param>
		#endregion
		public void Relocate(MousePositionEventArg e)
		{
			// Places the window relative to the work area's parent: for example, position (10,0)
			// with parent Left 50, Bottom 600 and height 227 gives location (62,373), putting the
			// bottom edge at 600.
			this.Location = new System.Drawing.Point (
					e.SetGetPosition.X + (WorkArea.Instance).Parent.Left + 2,
					e.SetGetPosition.Y + (WorkArea.Instance).Parent.Bottom - this.Height);
		}
	}
}
