/*
 * A wizard page control lets the user narrow one kind of part by a subtype chosen in a combo box,
 * then shows thumbnails of the matching part files. Localize fills the combo and footer text
 * according to CurrentPart. Activating the page or committing a combo choice while the page is
 * visible calls OnFilterChanged, which queries the parts database with Filter and passes the file
 * names to FillThumbView. Clicking a thumbnail adds that file as a layer in WorkArea. CurrentPart
 * should be set before Localize and before the page activates, because the combo source, footer
 * text, query and wizard navigation all read it.
 */
namespace Bradanor.PrivaVio.Panels {
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Text;
	using System.Data;
	using Bradanor.PrivaVio.IO;
	using Bradanor.PrivaVio.Gui;
	using Bradanor.PrivaVio.Core;
	using System.Data.OleDb;

	public class WizAssisMultipart1 : UserControl, ILocalizable, IWizardPage
	{
		private Label footerLabel;
		private Localizer m_localizer;
		/// <summary>
		/// The part type read by Localize, Filter, FillThumbView and the wizard navigation
		/// handlers.
		/// </summary>
		private EpiTypes m_eCurPart;
		private Label typeLabel;

		private Container components = null;
		private SkinCombo combo;
		private GradientPanel panel;
		private ThumbView thumbView;

		public WizAssisMultipart1() {
			InitializeComponent();

			// Double buffering with all painting in WM_PAINT reduces flicker when the control
			// redraws.
			this.SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			this.UpdateStyles();

			// With PitUndefined, Localize leaves the footer text unchanged and fills the combo
			// from colorssimple.
			CurrentPart = EpiTypes.PitUndefined;
		}

		protected override void Dispose( bool disposing ) {
			if( disposing )
			{
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisMultipart1));
			this.panel = new GradientPanel();
			this.combo = new SkinCombo();
			this.typeLabel = new System.Windows.Forms.Label();
			this.footerLabel = new System.Windows.Forms.Label();
			this.thumbView = new Bradanor.PrivaVio.Gui.ThumbView();
			this.panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.Caption = null;
			this.panel.Controls.Add(this.combo);
			this.panel.Controls.Add(this.typeLabel);
			this.panel.CornerRadius = 10;
			this.panel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.panel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.panel.HorizontalScroll = false;
			this.panel.InnerShadow = false;
			this.panel.Location = new System.Drawing.Point(8, 24);
			this.panel.Name = "panel";
			this.panel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.panel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Flat;
			this.panel.ShowShadow = true;
			this.panel.Size = new System.Drawing.Size(208, 72);
			this.panel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.panel.TabIndex = 16;
			this.panel.TabStop = true;
			this.panel.VerticalScroll = false;
			// 
			// combo
			// 
			this.combo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.combo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.combo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo.DropDownWidth = 240;
			this.combo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo.ExpandButtonNormal")));
			this.combo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.combo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
			this.combo.IntegralHeight = false;
			this.combo.ItemHeight = 26;
			this.combo.Location = new System.Drawing.Point(8, 24);
			this.combo.Name = "combo";
			this.combo.Size = new System.Drawing.Size(192, 32);
			this.combo.TabIndex = 13;
			this.combo.SelectionChangeCommitted += new System.EventHandler(this.combo_SelectionChangeCommitted);
			// 
			// typeLabel
			// 
			this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.typeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.typeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
			this.typeLabel.Location = new System.Drawing.Point(8, 8);
			this.typeLabel.Name = "typeLabel";
			this.typeLabel.Size = new System.Drawing.Size(192, 15);
			this.typeLabel.TabIndex = 10;
			this.typeLabel.Text = "Select type";
			this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// footerLabel
			// 
			this.footerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.footerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.footerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
			this.footerLabel.Location = new System.Drawing.Point(0, 0);
			this.footerLabel.Name = "footerLabel";
			this.footerLabel.Size = new System.Drawing.Size(224, 23);
			this.footerLabel.TabIndex = 18;
			this.footerLabel.Text = "Select type ";
			this.footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// thumbView
			// 
			this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.thumbView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.thumbView.CornerRadius = 10;
			this.thumbView.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.thumbView.FirstVisibleRow = 0;
			this.thumbView.Location = new System.Drawing.Point(1, 104);
			this.thumbView.Name = "thumbView";
			this.thumbView.Size = new System.Drawing.Size(222, 400);
			this.thumbView.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(235)))), ((int)(((byte)(245)))));
			this.thumbView.TabIndex = 21;
			this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
			this.thumbView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
			// 
			// WizAssisMultipart1
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.Controls.Add(this.thumbView);
			this.Controls.Add(this.footerLabel);
			this.Controls.Add(this.panel);
			this.Name = "WizAssisMultipart1";
			this.Size = new System.Drawing.Size(224, 504);
			this.panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
			this.ResumeLayout(false);
		}

		#region ILocalizable interface

		public void Localize(Localizer localizer) {
			try {
				// A null localizer returns early and leaves the labels, images and combo
				// unchanged.
				if (localizer == null)
					return;
				m_localizer = localizer;

				// skins
				HMListView.SkinGroups skins = new HMListView.SkinGroups();
				skins.NormalImage=localizer.GetImage(XmlNodes.next_page, XmlAttributes.normalimage);
				skins.ActiveImage=localizer.GetImage(XmlNodes.next_page, XmlAttributes.activeimage);
				skins.PressedImage=localizer.GetImage(XmlNodes.next_page, XmlAttributes.pressedimage);
				skins.NormalImage=localizer.GetImage(XmlNodes.prev_page, XmlAttributes.normalimage);
				skins.ActiveImage=localizer.GetImage(XmlNodes.prev_page, XmlAttributes.activeimage);
				skins.PressedImage=localizer.GetImage(XmlNodes.prev_page, XmlAttributes.pressedimage);
				skins = null;

				thumbView.Localize(localizer);

				typeLabel.Text = localizer.GetString(XmlNodes.selecttype);

				combo.ExpandButtonNormal=localizer.GetImage(XmlNodes.expand);
				combo.ExpandButtonActive=localizer.GetImage(XmlNodes.expand, XmlAttributes.activeimage);
				combo.ExpandButtonPressed=localizer.GetImage(XmlNodes.expand, XmlAttributes.pressedimage);

				// Hair, hat, eyebrow, glasses and undefined parts keep colorssimple. Beard,
				// Moustache and wig switch to their own value lists.
				XmlNodes nodes = XmlNodes.colorssimple;
				switch (CurrentPart) {
				case EpiTypes.PitBeard:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttpmustache);
					nodes = XmlNodes.sizessimple;
					break;
				case EpiTypes.Moustache:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttpbeard);
					nodes = XmlNodes.typessimple;
					break;
				case EpiTypes.PitHair:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttp);
					break;
				case EpiTypes.PitHat:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttptop);
					break;
				case EpiTypes.wig:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttpwig);
					nodes = XmlNodes.lengthssimple;
					break;
				case EpiTypes.PitEyebrow:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttpeyebrow);
					break;
				case EpiTypes.PitGlasses:
					footerLabel.Text = localizer.GetString(XmlNodes.selecttpcorset);
					break;
				}

				// The combo is cleared first so that repeated Localize calls do not add the values
				// twice.
				combo.Items.Clear();
				IniCombo(nodes, combo);
			}
			catch(Exception ex) {
				throw ex;			
			}
		}

		#endregion

		#region IWizardPage interface

		public int OnWizardNext(IWizardSheet wizSheet) {
         // Glasses goes to the finish page and beard goes to the glasses page. Any other part
         // leaves NextActivePage as the sheet already set it.
         switch (CurrentPart) {
            case EpiTypes.PitGlasses:
                wizSheet.NextActivePage = (int)AssistantPages.FinishPage;
                break;
            case EpiTypes.PitBeard:
                wizSheet.NextActivePage = (int)AssistantPages.GlassesPage;
                break;
         }
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet) {
			// Going back from glasses jumps to the male beard page only if the sex page reports
			// male.
			if (CurrentPart == EpiTypes.PitGlasses) {
				WizAssisSex page = wizSheet.Pages[(int)AssistantPages.SexPage] as WizAssisSex;
				if (page.IsMale) {
					wizSheet.NextActivePage = (int)AssistantPages.MaleBeardPage;
				}
			}
			return 0;
		}

		public int OnWizardFinish(IWizardSheet wizSheet) {
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet) {
			// The thumbnails are reloaded on every activation, so they follow the current combo
			// choice.
			OnFilterChanged();
		}
		#endregion

		private void typeBtn_CheckedChanged(object sender, EventArgs e) {
		}

		private void OnFilterChanged() {
			// DoEvents lets the wait dialog paint before the blocking query runs. The dialog is
			// closed after the try/catch even when an error occurs.
			WaitDlg dlg = new WaitDlg();
			dlg.Owner = this.FindForm();
			dlg.InfoText = WorkArea.Instance.Localizer.GetString(XmlNodes.wait_write);
			dlg.Show();
			Application.DoEvents();
			try {
				string strPath = Path.GetDirectoryName(Application.ExecutablePath);
				// Removing a trailing backslash keeps a single separator when the relative paths
				// below are appended.
				if (strPath.EndsWith("\\")) {
					strPath = strPath.Substring(0, strPath.Length - 1);
				}

				Localizer loc = new Localizer(strPath + "\\Data\\preferences.dat");
				
				string strPartsFile = "\\Data\\PartsInfo\\parts_info.mdb";
				// A partsfile attribute overrides the default path. For example, "Data\x.mdb"
				// becomes strPath + "\Data\x.mdb".
				object objParsFile = loc.GetAttribute(XmlNodes.Path, XmlAttributes.partsfile);
				if (objParsFile != null) {
					strPartsFile = "\\" + objParsFile.ToString();
				}
				string partsInfoFileName = strPath + strPartsFile;
				OleDbConnection myConnection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + partsInfoFileName);
				// With Filter " part_id=3 AND type_id=2", the query becomes "SELECT file_name FROM
				// parts_info WHERE  part_id=3 AND type_id=2 ORDER BY file_name".
				string strQuery = ("SELECT file_name FROM parts_info WHERE " + Filter) +" ORDER BY file_name";
				using (OleDbDataAdapter da = new OleDbDataAdapter(strQuery, myConnection)) {
					DataTable dt = new DataTable("PartsInfo");
					da.Fill(dt);
					FillThumbView(dt.DefaultView);
					myConnection.Close();
					myConnection.Dispose();
					dt.Dispose();
				}
			}
			catch(Exception ex) {
				// If the failure happens before FillThumbView runs, the thumb view keeps its
				// previous items.
				MessageShower.ShowError(ex.Message);        
			}
			dlg.Close();
		}
      
		protected void FillThumbView(DataView view) {
			thumbView.ClearItems();
			// The part info is built only to find the catalog folder for the current type.
			SPartInfo pi = new SPartInfo(0);
			pi.type = (int)CurrentPart;
			string catalog = HMFilePart.CatalogFromPart(pi);
			// An empty catalog leaves the view cleared and empty.
			if (catalog == string.Empty)
				return;
			if (!Directory.Exists(catalog))
				Directory.CreateDirectory(catalog);
			// The label becomes the localized part name followed by ": " and the file name without
			// its extension.
			string infoStr = pi.ToString(WorkArea.Instance.Localizer) + ": {0}";
			thumbView.BeginInit();
			string file;
			foreach (DataRowView row in view) {
				// Each row becomes catalog\name.hmp. Rows whose file does not exist on disk are
				// skipped.
				file = catalog + "\\" + row["file_name"].ToString() + ".hmp";
				if (File.Exists(file))
					thumbView.AddImageInQueue(file, string.Empty, string.Format(infoStr, Path.GetFileNameWithoutExtension(file)));
			}
			thumbView.EndInit();
		}

		private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args) {
			WorkArea.Instance.AddLayer(args.Path, true);
		}

		protected string Filter {
			get {
				string filter=string.Empty;
				// The "d" format writes the enum's numeric value.
				filter = @" part_id=" + CurrentPart.ToString("d");
				// Index 0 adds no subfilter. For the listed parts, any higher index is used as the
				// size_id or type_id value, so the combo order must match the database ids. For
				// example, PitBeard at index 2 adds " AND size_id=2".
				if (combo.SelectedIndex > 0) {
					switch (CurrentPart) {
					case EpiTypes.PitBeard:
						filter += " AND size_id=";
						break;
					case EpiTypes.Moustache:
					case EpiTypes.PitHair:
					case EpiTypes.PitHat:
					case EpiTypes.PitGlasses:
					case EpiTypes.wig:
					case EpiTypes.PitEyebrow:
						filter += " AND type_id=";
						break;
					}
					filter += combo.SelectedIndex.ToString();
				}
				return filter;
			}
		}

		[DefaultValue(EpiTypes.PitUndefined)]
		public EpiTypes CurrentPart {
			get {
				return m_eCurPart;
			}
			set {
				// The setter only stores the value. The UI refreshes only on the next Localize
				// call or page activation.
				if (m_eCurPart != value) {
					m_eCurPart = value;
				}
			}
		}

		private bool IniCombo(XmlNodes node, SkinCombo combo) {
			// In design mode the method returns false and leaves the combo untouched.
			if (DesignMode)
				return false;
			object []objs = WorkArea.Instance.Localizer.GetSequentialAttributes(node, XmlAttributes.value);
			foreach (object obj in objs) {
				combo.Items.Add(obj);
			}
			// Selecting the first entry makes Filter start with no subfilter.
			combo.SelectedIndex = 0;
			return true;
		}

		private void combo_SelectionChangeCommitted(object sender, EventArgs e) {
		    // A hidden page does not run the query.
		    if (Visible) 
				OnFilterChanged();
		}
	}
}
