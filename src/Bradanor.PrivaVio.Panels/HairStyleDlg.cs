#region Using directives

using System;
using System.Collections;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;

#endregion

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// "Save as style" of the groups page: keeps the parts and make-up on the photo as a
	/// ready-made hairstyle in the database (hairstyles, with the HairStyle XML that
	/// WorkArea.LoadHairStyle puts on again), under a style category and a gender
	/// (hairstyles_info), with the colour types it suits (hairstyle_color_type_choices) and a
	/// preview picture in the user's style folder, where the groups page lists it.
	/// </summary>
	public class HairStyleDlg : Form
	{
		#region Members
		private SkinLabel idLabel;
		private TextBox idBox;
		private SkinLabel nameLabel;
		private TextBox nameBox;
		private SkinLabel categoryLabel;
		private ComboBox categoryCombo;
		private RadioButton femaleBtn;
		private RadioButton maleBtn;
		private SkinLabel colorTypeLabel;
		private CheckedListBox colorTypeList;
		private SkinLabel previewLabel;
		private PictureBox previewBox;
		private SkinLabel infoLabel;
		private Button saveBtn;
		private Button closeBtn;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Parallel to categoryCombo.Items: the id at index i belongs to the item at index i. Both
		/// are filled in the same loop and never reordered.
		/// </summary>
		private ArrayList m_categoryIds = new ArrayList();
		/// <summary>
		/// Parallel to colorTypeList.Items in the same way; Save looks up CheckedIndices here.
		/// </summary>
		private ArrayList m_colorTypeIds = new ArrayList();
		#endregion

		public HairStyleDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
				if(previewBox.Image != null)
					previewBox.Image.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.idLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.idBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.nameBox = new System.Windows.Forms.TextBox();
			this.categoryLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.categoryCombo = new System.Windows.Forms.ComboBox();
			this.femaleBtn = new System.Windows.Forms.RadioButton();
			this.maleBtn = new System.Windows.Forms.RadioButton();
			this.colorTypeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorTypeList = new System.Windows.Forms.CheckedListBox();
			this.previewLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.previewBox = new System.Windows.Forms.PictureBox();
			this.infoLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.saveBtn = new System.Windows.Forms.Button();
			this.closeBtn = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.idLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.categoryLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.previewLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.previewBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// idLabel
			// 
			this.idLabel.Location = new System.Drawing.Point(8, 12);
			this.idLabel.Name = "idLabel";
			this.idLabel.Size = new System.Drawing.Size(100, 20);
			this.idLabel.TabIndex = 0;
			this.idLabel.Text = "Style id:";
			// 
			// idBox
			// 
			this.idBox.Location = new System.Drawing.Point(112, 10);
			this.idBox.Name = "idBox";
			this.idBox.ReadOnly = true;
			this.idBox.Size = new System.Drawing.Size(200, 20);
			this.idBox.TabIndex = 1;
			this.idBox.TabStop = false;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(8, 40);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(100, 20);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.Text = "Name:";
			// 
			// nameBox
			// 
			this.nameBox.Location = new System.Drawing.Point(112, 38);
			this.nameBox.Name = "nameBox";
			this.nameBox.Size = new System.Drawing.Size(200, 20);
			this.nameBox.TabIndex = 3;
			// 
			// categoryLabel
			// 
			this.categoryLabel.Location = new System.Drawing.Point(8, 68);
			this.categoryLabel.Name = "categoryLabel";
			this.categoryLabel.Size = new System.Drawing.Size(100, 20);
			this.categoryLabel.TabIndex = 4;
			this.categoryLabel.Text = "Category:";
			// 
			// categoryCombo
			// 
			this.categoryCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.categoryCombo.Location = new System.Drawing.Point(112, 66);
			this.categoryCombo.Name = "categoryCombo";
			this.categoryCombo.Size = new System.Drawing.Size(200, 21);
			this.categoryCombo.TabIndex = 5;
			// 
			// femaleBtn
			// 
			this.femaleBtn.Checked = true;
			this.femaleBtn.Location = new System.Drawing.Point(112, 94);
			this.femaleBtn.Name = "femaleBtn";
			this.femaleBtn.Size = new System.Drawing.Size(90, 20);
			this.femaleBtn.TabIndex = 6;
			this.femaleBtn.TabStop = true;
			this.femaleBtn.Text = "Female";
			// 
			// maleBtn
			// 
			this.maleBtn.Location = new System.Drawing.Point(208, 94);
			this.maleBtn.Name = "maleBtn";
			this.maleBtn.Size = new System.Drawing.Size(90, 20);
			this.maleBtn.TabIndex = 7;
			this.maleBtn.Text = "Male";
			// 
			// colorTypeLabel
			// 
			this.colorTypeLabel.Location = new System.Drawing.Point(8, 122);
			this.colorTypeLabel.Name = "colorTypeLabel";
			this.colorTypeLabel.Size = new System.Drawing.Size(100, 20);
			this.colorTypeLabel.TabIndex = 8;
			this.colorTypeLabel.Text = "Colour types:";
			// 
			// colorTypeList
			// 
			this.colorTypeList.CheckOnClick = true;
			this.colorTypeList.Location = new System.Drawing.Point(112, 120);
			this.colorTypeList.Name = "colorTypeList";
			this.colorTypeList.Size = new System.Drawing.Size(200, 64);
			this.colorTypeList.TabIndex = 9;
			// 
			// previewLabel
			// 
			this.previewLabel.Location = new System.Drawing.Point(8, 192);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(100, 20);
			this.previewLabel.TabIndex = 10;
			this.previewLabel.Text = "Preview:";
			// 
			// previewBox
			// 
			this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewBox.Location = new System.Drawing.Point(112, 190);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(120, 150);
			this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.previewBox.TabIndex = 11;
			this.previewBox.TabStop = false;
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(8, 346);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(304, 32);
			this.infoLabel.TabIndex = 12;
			this.infoLabel.Text = "Info";
			// 
			// saveBtn
			// 
			this.saveBtn.Location = new System.Drawing.Point(152, 384);
			this.saveBtn.Name = "saveBtn";
			this.saveBtn.Size = new System.Drawing.Size(75, 24);
			this.saveBtn.TabIndex = 13;
			this.saveBtn.Text = "Save";
			this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Location = new System.Drawing.Point(237, 384);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.Size = new System.Drawing.Size(75, 24);
			this.closeBtn.TabIndex = 14;
			this.closeBtn.Text = "Close";
			// 
			// HairStyleDlg
			// 
			this.AcceptButton = this.saveBtn;
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(320, 416);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.saveBtn);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.previewLabel);
			this.Controls.Add(this.colorTypeList);
			this.Controls.Add(this.colorTypeLabel);
			this.Controls.Add(this.maleBtn);
			this.Controls.Add(this.femaleBtn);
			this.Controls.Add(this.categoryCombo);
			this.Controls.Add(this.categoryLabel);
			this.Controls.Add(this.nameBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.idBox);
			this.Controls.Add(this.idLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HairStyleDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save as style";
			this.Load += new System.EventHandler(this.HairStyleDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.idLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.categoryLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.previewLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.previewBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event handlers

		/// <summary>
		/// Captions from the language file; the style categories (values of the user parameter
		/// Hair_subtype), the colour types and a proposed id from the database; the gender of the
		/// profile; the preview of the photo as it is.
		/// </summary>
		private void HairStyleDlg_Load(object sender, EventArgs e)
		{
			Localizer localizer = Localizer.Instance;
			Text = localizer.GetString(XmlNodes.SaveStyleDialog);
			idLabel.Text = localizer.GetString(XmlNodes.StyleIdLabel);
			nameLabel.Text = localizer.GetString(XmlNodes.StyleNameLabel);
			categoryLabel.Text = localizer.GetString(XmlNodes.StyleCategory);
			femaleBtn.Text = localizer.GetString(XmlNodes.LocalizationKeyUPUNameFemale);
			maleBtn.Text = localizer.GetString(XmlNodes.LocalizationKeyUPUNameMale);
			colorTypeLabel.Text = localizer.GetString(XmlNodes.StyleColorTypeLabel);
			previewLabel.Text = localizer.GetString(XmlNodes.StylePreviewLabel);
			infoLabel.Text = localizer.GetString(XmlNodes.StyleInfoText);
			saveBtn.Text = localizer.GetString(XmlNodes.SaveBtn);
			closeBtn.Text = localizer.GetString(XmlNodes.SaveStyleCloseButton);

			using(OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
			{
				connection.Open();
				using(OleDbCommand cmd = new OleDbCommand("SELECT user_parameter_value_id, value_name FROM user_parameter_values WHERE user_parameter_id = ? ORDER BY user_parameter_value_id", connection))
				{
					cmd.Parameters.Add("@user_parameter_id", OleDbType.Integer).Value = UserParameter.Hair_subtype;
					OleDbDataReader reader = cmd.ExecuteReader();
					while(reader.Read())
					{
						m_categoryIds.Add(reader["user_parameter_value_id"]);
						categoryCombo.Items.Add(reader["value_name"].ToString());
					}
					reader.Close();
				}
				using(OleDbCommand cmd = new OleDbCommand("SELECT color_type_id, color_type FROM color_types ORDER BY color_type_id", connection))
				{
					OleDbDataReader reader = cmd.ExecuteReader();
					while(reader.Read())
					{
						m_colorTypeIds.Add(reader["color_type_id"]);
						colorTypeList.Items.Add(reader["color_type"].ToString());
					}
					reader.Close();
				}
				using(OleDbCommand cmd = new OleDbCommand("SELECT MAX(hairstyle_id) FROM hairstyles", connection))
				{
					object maxId = cmd.ExecuteScalar();
					// The proposed id is the highest one plus one, e.g. 41 gives 42. An empty
					// table yields DBNull, so the first id is 1. The box is read-only, so Save can
					// parse it back.
					idBox.Text = (maxId == null || maxId == DBNull.Value ? 1 : Convert.ToInt32(maxId) + 1).ToString();
				}
			}
			// With no categories the selection stays at -1, and Save then only shows the warning.
			if(categoryCombo.Items.Count > 0)
				categoryCombo.SelectedIndex = 0;

			WorkArea workArea = WorkArea.Instance;
			object gender = workArea.UserProfile[localizer.GetID(XmlNodes.Parameter_GenderIgnore)];
			// Any value but the male id, including a missing one, leaves Female checked.
			maleBtn.Checked = Convert.ToString(gender) == localizer.GetID(XmlNodes.LocalizationKeyUPUNameMale).ToString();
			// The flat image is released here; the thumbnail stays in previewBox and is disposed
			// in Dispose.
			using(Image flat = workArea.CreateFlatImage())
			{
				if(flat != null)
					previewBox.Image = DrawHelper.GetResampleThumb(flat, previewBox.ClientSize);
			}
		}

		/// <summary>
		/// Saves the style under its name; a style of that name is replaced if the user agrees.
		/// </summary>
		private void saveBtn_Click(object sender, EventArgs e)
		{
			string name = nameBox.Text.Trim();
			// Trim makes a name of only spaces count as empty.
			if(name.Length == 0 || categoryCombo.SelectedIndex < 0)
			{
				MessageShower.ShowWarningOK(XmlNodes.FillAllFieldsWarning);
				return;
			}
			WorkArea workArea = WorkArea.Instance;
			Localizer localizer = Localizer.Instance;
			int styleId = Convert.ToInt32(idBox.Text);
			string preview = PreviewFileName(name);

			using(OleDbConnection connection = new OleDbConnection(HMHelper.ConnectionString))
			{
				connection.Open();
				object existing;
				using(OleDbCommand cmd = new OleDbCommand("SELECT hairstyle_id FROM hairstyles WHERE hairstyle_name = ?", connection))
				{
					cmd.Parameters.Add("@hairstyle_name", OleDbType.VarWChar).Value = name;
					existing = cmd.ExecuteScalar();
				}
				// A style of the same name keeps its old id. Its rows in all three tables are
				// removed first, so the inserts below do not add to the old category, gender and
				// colour rows. Any answer but Yes leaves the database and the dialog as they were.
				if(existing != null && existing != DBNull.Value)
				{
					if(MessageShower.ShowWarningYesNo1(XmlNodes.DuplicateStylePromt) != DialogResult.Yes)
						return;
					styleId = Convert.ToInt32(existing);
					Execute(connection, "DELETE FROM hairstyles WHERE hairstyle_id = ?", styleId);
					Execute(connection, "DELETE FROM hairstyles_info WHERE hairstyle_id = ?", styleId);
					Execute(connection, "DELETE FROM hairstyle_color_type_choices WHERE hairstyle_id = ?", styleId);
				}

				Execute(connection, "INSERT INTO hairstyles (hairstyle_id, hairstyle_name, hairstyle_preview, hairstyle_xml) VALUES (?, ?, ?, ?)",
					styleId, name, preview, StyleXml(workArea));
				// hairstyles_info gets two rows per style: the chosen category and a gender value.
				Execute(connection, "INSERT INTO hairstyles_info (hairstyle_id, user_parameter_value_id) VALUES (?, ?)",
					styleId, m_categoryIds[categoryCombo.SelectedIndex]);
				Execute(connection, "INSERT INTO hairstyles_info (hairstyle_id, user_parameter_value_id) VALUES (?, ?)",
					styleId, localizer.GetID(maleBtn.Checked ? XmlNodes.X1_MaleStyle : XmlNodes.X1_FemaleStyle));
				// The indices follow list order and so match m_colorTypeIds. With none checked,
				// the style gets no colour-type rows.
				foreach(int index in colorTypeList.CheckedIndices)
					Execute(connection, "INSERT INTO hairstyle_color_type_choices (hairstyle_id, color_type_id) VALUES (?, ?)",
						styleId, m_colorTypeIds[index]);
			}

			// The preview is written only after the rows are in. FileMode.Create overwrites a
			// preview with the same file name, as when a style is replaced.
			string folder = HMFilePart.CatalogForUserStyle;
			Directory.CreateDirectory(folder);
			using(Image flat = workArea.CreateFlatImage())
			using(Image thumb = DrawHelper.GetResampleThumb(flat, previewBox.ClientSize))
			using(FileStream stream = new FileStream(Path.Combine(folder, preview), FileMode.Create))
			{
				thumb.Save(stream, ImageFormat.Png);
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		#endregion

		#region Helpers

		/// <summary>
		/// Runs a statement whose markers take the values in order.
		/// </summary>
		private static void Execute(OleDbConnection connection, string sql, params object[] values)
		{
			using(OleDbCommand cmd = new OleDbCommand(sql, connection))
			{
				// OleDb binds parameters by position, not by name, so every one can be called
				// "@value". The values must come in the order of the ? markers.
				foreach(object value in values)
					cmd.Parameters.Add("@value", value);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The preview's file: the style's name (which the groups page shows as its hint) as a .png,
		/// with the characters a file name cannot hold replaced.
		/// </summary>
		private static string PreviewFileName(string name)
		{
			// Example: "Short/Curly" becomes "Short_Curly.png".
			foreach(char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name + ".png";
		}

		/// <summary>
		/// The parts on the photo (not the photo itself) and the photo's make-up as the HairStyle
		/// XML, without declaration or namespaces.
		/// </summary>
		private static string StyleXml(WorkArea workArea)
		{
			ArrayList layers = new ArrayList();
			foreach(Layer layer in workArea.Layers)
			{
				// The base layer is the photo itself, so only its make-up is kept, through Makeups
				// below.
				if(layer != workArea.BaseLayer)
					layers.Add(layer.LayerInfo);
			}
			HairStyle style = new HairStyle(layers, workArea.BaseLayer.LayerInfo.Makeups);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
			// An empty prefix mapped to an empty namespace keeps the serializer from adding the
			// xsi and xsd declarations.
			namespaces.Add(string.Empty, string.Empty);
			StringWriter text = new StringWriter();
			// The writer is disposed before the text is read, so everything it buffered reaches
			// the StringWriter.
			using(XmlWriter writer = XmlWriter.Create(text, settings))
			{
				new XmlSerializer(typeof(HairStyle)).Serialize(writer, style, namespaces);
			}
			return text.ToString();
		}

		#endregion
	}
}
