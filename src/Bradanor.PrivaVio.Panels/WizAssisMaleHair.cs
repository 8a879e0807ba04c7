/*
 * Lets the user narrow male hair parts by type and size and pick one from a thumbnail grid.
 * Localize fills the labels, the combo button images and both combos' item lists. Activating the
 * page, or a committed combo change while visible, runs OnFilterChnaged. It reads the database
 * path from preferences.dat and queries the matching file names. FillThumbView then queues those
 * .hmp files that exist in the hair catalog, or on the CD. Clicking a thumbnail adds that file as
 * a layer to the shared WorkArea.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for WizAssisMaleHair.
	/// </summary>
	public class WizAssisMaleHair : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private Gui.GradientPanel typePanel;
		private System.Windows.Forms.Label typeLabel;
		private Gui.SkinCombo typeCombo;
		private Gui.SkinCombo sizeCombo;
		private System.Windows.Forms.Label sizeLabel;
		private Gui.ThumbView thumbView;
		private System.Windows.Forms.Label headerLabel;
		private System.ComponentModel.Container components = null;

		public WizAssisMaleHair()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			UpdateStyles();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisMaleHair));
			this.headerLabel = new System.Windows.Forms.Label();
			this.typePanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.sizeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.typeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.typeLabel = new System.Windows.Forms.Label();
			this.thumbView = new Bradanor.PrivaVio.Gui.ThumbView();
			this.typePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			this.SuspendLayout();
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(16, 134, 162);
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(224, 23);
			this.headerLabel.TabIndex = 6;
			this.headerLabel.Text = "Select hair preferences";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// typePanel
			// 
			this.typePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typePanel.Caption = null;
			this.typePanel.Controls.Add(this.sizeCombo);
			this.typePanel.Controls.Add(this.sizeLabel);
			this.typePanel.Controls.Add(this.typeCombo);
			this.typePanel.Controls.Add(this.typeLabel);
			this.typePanel.CornerRadius = 10;
			this.typePanel.EndColor = System.Drawing.Color.FromArgb(172, 224, 241);
			this.typePanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.typePanel.HorizontalScroll = false;
			this.typePanel.InnerShadow = false;
			this.typePanel.Location = new System.Drawing.Point(8, 24);
			this.typePanel.Name = "typePanel";
			this.typePanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.typePanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.BottomRight;
			this.typePanel.ShowShadow = true;
			this.typePanel.Size = new System.Drawing.Size(208, 112);
			this.typePanel.StartColor = System.Drawing.Color.FromArgb(172, 224, 241);
			this.typePanel.TabIndex = 10;
			this.typePanel.VerticalScroll = false;
			// 
			// sizeCombo
			// 
			this.sizeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sizeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.sizeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sizeCombo.DropDownWidth = 240;
			this.sizeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("sizeCombo.ExpandButtonNormal")));
			this.sizeCombo.Font = new System.Drawing.Font("Tahoma", 10.0F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.sizeCombo.ForeColor = System.Drawing.Color.FromArgb(16, 134, 162);
			this.sizeCombo.IntegralHeight = false;
			this.sizeCombo.ItemHeight = 26;
			this.sizeCombo.Location = new System.Drawing.Point(8, 72);
			this.sizeCombo.Name = "sizeCombo";
			this.sizeCombo.Size = new System.Drawing.Size(192, 32);
			this.sizeCombo.TabIndex = 22;
			this.sizeCombo.SelectionChangeCommitted += new System.EventHandler(this.typeCombo_SelectionChangeCommitted);
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(16, 134, 162);
			this.sizeLabel.Location = new System.Drawing.Point(12, 56);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(184, 15);
			this.sizeLabel.TabIndex = 21;
			this.sizeLabel.Text = "Select hair size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// typeCombo
			// 
			this.typeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.typeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.typeCombo.DropDownWidth = 240;
			this.typeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("typeCombo.ExpandButtonNormal")));
			this.typeCombo.Font = new System.Drawing.Font("Tahoma", 10.0F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.typeCombo.ForeColor = System.Drawing.Color.FromArgb(16, 134, 162);
			this.typeCombo.IntegralHeight = false;
			this.typeCombo.ItemHeight = 26;
			this.typeCombo.Location = new System.Drawing.Point(8, 24);
			this.typeCombo.Name = "typeCombo";
			this.typeCombo.Size = new System.Drawing.Size(192, 32);
			this.typeCombo.TabIndex = 12;
			this.typeCombo.SelectionChangeCommitted += new System.EventHandler(this.typeCombo_SelectionChangeCommitted);
			// 
			// typeLabel
			// 
			this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.typeLabel.ForeColor = System.Drawing.Color.FromArgb(16, 134, 162);
			this.typeLabel.Location = new System.Drawing.Point(8, 8);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(192, 15);
			this.typeLabel.TabIndex = 10;
			this.typeLabel.Text = "Select hair type";
			this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// thumbView
			// 
			this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.thumbView.BackColor = System.Drawing.Color.FromArgb(172, 224, 241);
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = System.Drawing.Color.FromArgb(172, 224, 241);
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.Location = new System.Drawing.Point(1, 144);
			this.thumbView.Name = "thumbView";
			this.thumbView.Size = new System.Drawing.Size(222, 392);
			this.thumbView.StartColor = System.Drawing.Color.FromArgb(201, 235, 245);
			this.thumbView.TabIndex = 20;
			this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
			this.thumbView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// WizAssisMaleHair
			// 
			this.BackColor = System.Drawing.Color.FromArgb(172, 224, 241);
			this.Controls.Add(this.thumbView);
			this.Controls.Add(this.typePanel);
			this.Controls.Add(this.headerLabel);
			this.Name = "WizAssisMaleHair";
			this.Size = new System.Drawing.Size(224, 536);
			this.typePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable
		public void Localize(Localizer localizer)
		{
			try
			{
				if (localizer == null)
					return;

				HMListView.SkinGroups skinGrp = new HMListView.SkinGroups();
				skinGrp.NormalImage  = localizer.GetImage(XmlNodes.ST_RADIO, XmlAttributes.ST_NORMAL);
				skinGrp.ActiveImage  = localizer.GetImage(XmlNodes.ST_RADIO, XmlAttributes.ST_ACTIVE);
				skinGrp.PressedImage = localizer.GetImage(XmlNodes.ST_RADIO, XmlAttributes.ST_PRESSED);
				skinGrp.NormalImage  = localizer.GetImage(XmlNodes.ST_CHECK, XmlAttributes.ST_NORMAL);
				skinGrp.ActiveImage  = localizer.GetImage(XmlNodes.ST_CHECK, XmlAttributes.ST_ACTIVE);
				skinGrp.PressedImage = localizer.GetImage(XmlNodes.ST_CHECK, XmlAttributes.ST_PRESSED);
				
				skinGrp = null;

				// The thumbnail view localizes itself from the same localizer.
				thumbView.Localize(localizer);

				headerLabel.Text = localizer.GetString(XmlNodes.HMSELECT);
				sizeLabel.Text   = localizer.GetString(XmlNodes.ST_SELECT_SIZE);
				typeLabel.Text   = localizer.GetString(XmlNodes.ST_SELECT_TYPE);

				// Both combos share the same three pull-down button images.
				Image combo	= localizer.GetImage(XmlNodes.HMPULLDOWN);
				Image image	= localizer.GetImage(XmlNodes.HMPULLDOWN, XmlAttributes.ST_ACTIVE);
				Image image1 = localizer.GetImage(XmlNodes.HMPULLDOWN, XmlAttributes.ST_PRESSED);
				
				typeCombo.ExpandButtonNormal	= combo;
				typeCombo.ExpandButtonActive	= image;
				typeCombo.ExpandButtonPressed = image1;

				sizeCombo.ExpandButtonNormal	= combo;
				sizeCombo.ExpandButtonActive	= image;
				sizeCombo.ExpandButtonPressed = image1;

				// Init type and size combos
				IniCombo(XmlNodes.HAIR_TYPE, typeCombo);
				// The item order here matters: Filter uses a combo's selected index directly as
				// the database id.
				IniCombo(XmlNodes.HAIR_SIZE, sizeCombo);

				
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		#endregion

		#region IWizardPage

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			// Each activation reruns the query, so the thumbnails reflect the current combo
			// selections.
			OnFilterChnaged();
		}

		#endregion

		#region Helper functions

		private bool IniCombo(XmlNodes node, SkinCombo combo)
		{
			// Items are appended without clearing, and the first one is then selected.
			object[] arr = WorkArea.Instance.Localizer.GetSequentialAttributes(node, XmlAttributes.NAME);
			foreach(object o in arr)
				combo.Items.Add(o);

			// Set first row
			combo.SelectedIndex = 0;

			return true;
		}

		private void OnFilterChnaged()
		{
			WaitDlg dlg = new WaitDlg();

			dlg.Owner = FindForm();
			dlg.InfoText = WorkArea.Instance.Localizer.GetString(XmlNodes.INF_WAIT_FOR_THUMBNAILS);
			dlg.Show();
			// DoEvents lets the wait dialog paint before the query blocks the UI thread.
			Application.DoEvents();

			try
			{
				string appPath = Path.GetDirectoryName(Application.ExecutablePath);
				// A trailing backslash is trimmed so the "\\Data\\..." suffixes below do not
				// produce a doubled separator.
				if (appPath.EndsWith("\\"))
					appPath = appPath.Substring(0, appPath.Length - 1);

				// Open preferences file
				Localizer localizer = new Localizer(appPath + "\\Data\\preferences.dat");

				string str = "\\Data\\PartsInfo\\parts_info.mdb";
				// If preferences.dat names a file, it replaces the default relative path, and a
				// separator is prefixed.
				object attr = localizer.GetAttribute(XmlNodes.PARTS_INFO, XmlAttributes.FILE);
				if (attr != null)
					str = "\\" + attr.ToString();

				string path = appPath + str;

				// Load from database
				//	Open DB and Query the records
				System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + path);
				// Fixed conditions select the male hair rows; Filter appends optional conditions.
				// ORDER BY makes thumbnails queue in file-name order.
				string sql = "SELECT file_name FROM parts_info WHERE part_id=1 AND subtype_id=2 " + Filter + " ORDER BY file_name";
				using (System.Data.OleDb.OleDbDataAdapter adapter = new System.Data.OleDb.OleDbDataAdapter(sql, conn))
				{
					DataTable table = new DataTable("PartsInfo");
					// Fill opens the closed connection for the query and closes it again
					// afterwards.
					adapter.Fill(table);
					FillThumbView(table.DefaultView);

					conn.Close();
					conn.Dispose();
					table.Dispose();
				}
			}
			catch(Exception exc)
			{
				// Failures are shown to the user rather than rethrown, and the dialog is closed
				// after the catch either way.
				MessageShower.ShowError(exc.Message);
			}

			dlg.Close();
		}

		protected void FillThumbView(DataView view)
		{
			// Get path for thumbnails to load
			SPartInfo info = new SPartInfo(XmlPartType.HAIR);
			info.subtype[0] = XmlSubType.MALE;
			string catalog = HMFilePart.CatalogFromPart(info);
			// If neither the local catalog nor the CD copy exists, the method returns and the
			// thumbnail view is left untouched.
			if (Directory.Exists(catalog) == false)
			{
				// May b, the content is on CD
				if (!HMFilePart.ExistInCDROM(@"\Data\Parts\HairsMale", out catalog))
					return;
			}

			// Fill thumbView with names of files
			thumbView.BeginInit();
			foreach(DataRowView row in view)
			{
				// Rows whose .hmp file is missing are skipped silently. Each thumbnail is labeled
				// with the bare file name.
				string path = catalog + "\\" + row["file_name"].ToString() + ".hmp";
				if (File.Exists(path))
					thumbView.AddImageInQueue(path, string.Empty, Path.GetFileNameWithoutExtension(path));
			}
			thumbView.EndInit();
		}

		protected string Filter
		{
			get
			{
				string filter = string.Empty;
				
				// Index 0 adds no condition. An index N above 0 becomes an id. Example: type index
				// 2 and size index 0 yield " AND type_id=2".
				if(typeCombo.SelectedIndex > 0)
				{
					filter += " AND type_id=" + typeCombo.SelectedIndex.ToString();
				}

				if(sizeCombo.SelectedIndex > 0)
				{
					filter += " AND size_id=" + sizeCombo.SelectedIndex.ToString();
				}

				return filter;
			}
		}

		#endregion

		private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			// Load hair
			if (WorkArea.Instance != null)
				WorkArea.Instance.AddLayer(args.Path, true);
		}

		private void typeCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// The check prevents a query while the page is hidden.
			if (Visible)
				OnFilterChnaged();
		}
	}
}
