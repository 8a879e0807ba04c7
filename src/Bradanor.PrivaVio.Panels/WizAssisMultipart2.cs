/*
 * Lets the user narrow a multipart style by type and size and shows matching part files as
 * thumbnails. Clicking a thumbnail adds that file as a layer. CurrentPart is set first. Localize
 * then picks the footer text and the type and size lists for that part, and fills both combos.
 * Page activation and each committed combo choice run OnFilterChanged. It builds Filter from
 * CurrentPart and the two selected indexes, queries the parts_info table for matching file names,
 * and hands the sorted rows to FillThumbView. FillThumbView turns each row into a .hmp path in the
 * part's catalog folder.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// The Multipart styles selection panel of the wizard (1 element from 33)
	/// </summary>
	public class WizAssisMultipart2 : UserControl, ILocalizable, IWizardPage
	{
		private GradientPanel typePanel;
		private SkinCombo sizeCombo;
		private Label sizeLabel;
		private SkinCombo typeCombo;
		private Label typeLabel;
		private Label footerLabel;
		/// <summary>
		/// Backing field for CurrentPart. Localize, Filter and FillThumbView all read it, so it
		/// decides the lists, the query and the folder searched.
		/// </summary>
		private EpiTypes m_eCurPart;
		/// <summary>
		/// Grid of part thumbnails. It is refilled by FillThumbView, and its ThumbClick event is
		/// wired to thumbView_ThumbClick.
		/// </summary>
		private ThumbView thumbView;
		
        /// <summary>
        /// Designer variable
        /// </summary>
        private System.ComponentModel.Container components = null;

        public WizAssisMultipart2()
        {
            InitializeComponent();

            // Double buffering cuts flicker while the thumbnails and gradients repaint.
            SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            UpdateStyles();
        }

        /// <summary>
        /// Component disposing manager
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisMultipart2));
            this.typePanel = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.sizeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.typeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.typeLabel = new System.Windows.Forms.Label();
            this.footerLabel = new System.Windows.Forms.Label();
            this.thumbView = new Bradanor.PrivaVio.Gui.ThumbView();
            this.typePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
            this.SuspendLayout();
            // 
            // typePanel
            // 
            this.typePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.typePanel.Caption = null;
            this.typePanel.Controls.Add(this.sizeCombo);
            this.typePanel.Controls.Add(this.sizeLabel);
            this.typePanel.Controls.Add(this.typeCombo);
            this.typePanel.Controls.Add(this.typeLabel);
            this.typePanel.CornerRadius = 10;
            this.typePanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.typePanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.typePanel.HorizontalScroll = false;
            this.typePanel.InnerShadow = false;
            this.typePanel.Location = new System.Drawing.Point(8, 24);
            this.typePanel.Name = "typePanel";
            this.typePanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.typePanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.ThreeD;
            this.typePanel.ShowShadow = true;
            this.typePanel.Size = new System.Drawing.Size(208, 112);
            this.typePanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.typePanel.TabIndex = 12;
            this.typePanel.VerticalScroll = false;
            // 
            // sizeCombo
            // 
            this.sizeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sizeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.sizeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sizeCombo.DropDownWidth = 240;
            this.sizeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("sizeCombo.ExpandButtonNormal")));
            this.sizeCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.sizeCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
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
            this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
            this.sizeLabel.Location = new System.Drawing.Point(12, 56);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(184, 15);
            this.sizeLabel.TabIndex = 21;
            this.sizeLabel.Text = "Select size";
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // typeCombo
            // 
            this.typeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.typeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.typeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeCombo.DropDownWidth = 240;
            this.typeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("typeCombo.ExpandButtonNormal")));
            this.typeCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.typeCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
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
            this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.typeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.typeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
            this.typeLabel.Location = new System.Drawing.Point(8, 8);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(192, 15);
            this.typeLabel.TabIndex = 10;
            this.typeLabel.Text = "Select type";
            this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // footerLabel
            // 
            this.footerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.footerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.footerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
            this.footerLabel.Location = new System.Drawing.Point(-8, 0);
            this.footerLabel.Name = "footerLabel";
            this.footerLabel.Size = new System.Drawing.Size(240, 23);
            this.footerLabel.TabIndex = 11;
            this.footerLabel.Text = "Select multipart type ";
            this.footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // thumbView
            // 
            this.thumbView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.thumbView.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.thumbView.CornerRadius = 10;
            this.thumbView.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.thumbView.FirstVisibleRow = 0;
            this.thumbView.Location = new System.Drawing.Point(1, 144);
            this.thumbView.Name = "thumbView";
            this.thumbView.Size = new System.Drawing.Size(222, 376);
            this.thumbView.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(235)), ((System.Byte)(245)));
            this.thumbView.TabIndex = 22;
            this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
            this.thumbView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
            // 
            // WizAssisMultipart2
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.Controls.Add(this.thumbView);
            this.Controls.Add(this.typePanel);
            this.Controls.Add(this.footerLabel);
            this.Name = "WizAssisMultipart2";
            this.Size = new System.Drawing.Size(224, 520);
            this.typePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		
        /// <summary>
        /// Localize proc
        /// </summary>
        public void Localize(Localizer localizer)
        {
            // A null localizer leaves labels, footer and combos as they are, so the combos stay
            // empty until a later call passes one.
            if (localizer == null)
            {
                return;
            }

            // --------------------------------------------------
            HMListView.SkinGroups skin = new HMListView.SkinGroups();

            skin.NormalImage = localizer.GetImage(XmlNodes.UI_WIZof33_C_Up1, XmlAttributes.FromSkin);
			skin.ActiveImage = localizer.GetImage(XmlNodes.UI_WIZof33_C_Up1, XmlAttributes.ActiveFromSkin);
			skin.PressedImage = localizer.GetImage(XmlNodes.UI_WIZof33_C_Up1, XmlAttributes.PressedFromSkin);

            skin.NormalImage = localizer.GetImage(XmlNodes.UI_WIZof33_C_Down1, XmlAttributes.FromSkin);
			skin.ActiveImage = localizer.GetImage(XmlNodes.UI_WIZof33_C_Down1, XmlAttributes.ActiveFromSkin);
			skin.PressedImage = localizer.GetImage(XmlNodes.UI_WIZof33_C_Down1, XmlAttributes.PressedFromSkin);

            skin = null;

            // --------------------------------------------------
            thumbView.Localize(localizer);

            // Replaces the designer's default label texts with localized ones.
            sizeLabel.Text = localizer.GetString(XmlNodes.UI_WIZof33_Assistent_Size);
            typeLabel.Text = localizer.GetString(XmlNodes.UI_WIZof33_Assistent_Type);

            //------------------------------------------------------------

            Image skinButtonN = localizer.GetImage(XmlNodes.UI_HMButton);
            // One set of normal, active and pressed button images is loaded once and given to both
            // combos.
            Image skinButtonA = localizer.GetImage(XmlNodes.UI_HMButton, XmlAttributes.ActiveFromSkin);
            Image skinButtonP = localizer.GetImage(XmlNodes.UI_HMButton, XmlAttributes.PressedFromSkin);

            typeCombo.ExpandButtonNormal = skinButtonN;
            typeCombo.ExpandButtonActive = skinButtonA;
            typeCombo.ExpandButtonPressed = skinButtonP;

            sizeCombo.ExpandButtonNormal = skinButtonN;
            sizeCombo.ExpandButtonActive = skinButtonA;
            sizeCombo.ExpandButtonPressed = skinButtonP;

            // Eyebrow and unknown parts keep the current footer and use the hair lists. Moustache
            // and eyelash also use the hair lists, and pubic hair uses the beard sizes.
            XmlNodes iniNodeType = XmlNodes.WizMultipartTypes_Hair;
            XmlNodes iniNodeSize = XmlNodes.WizMultipartSizes_Hair;
            // CurrentPart must be set before Localize runs, because the lists and footer are
            // chosen from it.
            switch (CurrentPart)
            {
                case EpiTypes.PitBeard:
                    footerLabel.Text = localizer.GetString(XmlNodes.UI_WizMultipart_BeardFooter);
                    iniNodeType = XmlNodes.WizMultipartTypes_Beard;
                    iniNodeSize = XmlNodes.WizMultipartSizes_Beard;
                    break;
                case EpiTypes.PitHair:
                    footerLabel.Text = localizer.GetString(XmlNodes.UI_WIZof33_Assistent_Multipart_Footer);
                    iniNodeType = XmlNodes.WizMultipartTypes_Hair;
                    iniNodeSize = XmlNodes.WizMultipartSizes_Hair;
                    break;
                case EpiTypes.Moustache:
                    footerLabel.Text = localizer.GetString(XmlNodes.UI_WIZof33_Assistent_Multipart_Footer_Moustache);
                    iniNodeType = XmlNodes.WizMultipartTypes_Hair;
                    iniNodeSize = XmlNodes.WizMultipartSizes_Hair;
                    break;
                case EpiTypes.PitEyelash:
                    footerLabel.Text = localizer.GetString(XmlNodes.UI_WIZof33_Assistent_Multipart_Footer_Eyelash);
                    iniNodeType = XmlNodes.WizMultipartTypes_Hair;
                    iniNodeSize = XmlNodes.WizMultipartSizes_Hair;
                    break;
                case EpiTypes.PitEyebrow:
                    break;
                case EpiTypes.PubicHair:
                    footerLabel.Text = localizer.GetString(XmlNodes.UI_WizMultipart_PubicFooter);
                    iniNodeType = XmlNodes.WizMultipartTypes_Pubic;
                    iniNodeSize = XmlNodes.WizMultipartSizes_Beard;
                    break;
                default:
                    break;
            }

            // IniCombo only appends items, so old entries are cleared first to avoid duplicates
            // when Localize runs again.
            typeCombo.Items.Clear();
            sizeCombo.Items.Clear();

            // The type list is filled before the size list. IniCombo resets each combo to index 0,
            // so a fresh Localize drops any earlier type or size choice.
            IniCombo(iniNodeType, typeCombo);
            IniCombo(iniNodeSize, sizeCombo);
        }

        /// <summary>
        /// Always returns 0 without reading the sheet or the combos, so the chosen type and size
        /// are never checked here.
        /// </summary>
        public int OnWizardNext(IWizardSheet wizSheet)
        {
            return 0;
        }

        public int OnWizardBack(IWizardSheet wizSheet)
        {
            return 0;
        }

        /// <summary>
        /// Each activation reruns the database lookup with the current selections, so a CurrentPart
        /// changed while the page was hidden shows up here.
        /// </summary>
        public void OnPageSetActive(IWizardSheet wizSheet)
        {
            OnFilterChanged();
        }

        public int OnWizardFinish(IWizardSheet wizSheet)
        {
            // Like the other navigation handlers, it returns 0 and does nothing else.
            return 0;
        }

        /// <summary>
        /// Appends the Name attribute of each sequential entry under node, in order, so a combo
        /// index equals the entry's position in the preferences list. Returns true once the combo
        /// is filled and set to index 0.
        /// </summary>
        private bool IniCombo(XmlNodes node, SkinCombo combo)
        {
            // In the designer the combo is left empty and false is returned.
            if (DesignMode == true)
            {
                return false;
            }

            // Names come from WorkArea.Instance.Localizer, not from the localizer passed to
            // Localize.
            object[] name_array = WorkArea.Instance.Localizer.GetSequentialAttributes(node, XmlAttributes.Name);
            foreach (object name in name_array)
            {
                combo.Items.Add(name);
            }
            // Defaults to "any". The list from preferences must have at least one entry, since
            // setting index 0 on an empty combo throws.
            combo.SelectedIndex = 0;

            return true;
        }

        /// <summary>
        /// Current part building filter
        /// </summary>
        protected string Filter
        {
            get
            {
                string filter = string.Empty;

                // Index 0 of each combo means "any" and adds no condition. Any other index is used
                // directly as type_id or size_id, so the order of names in the preferences lists
                // must match the ids in the database. Example: part_id 2, type index 3, size index
                // 0 gives " part_id=2 AND type_id = 3".
                filter = " part_id=" + ((int)CurrentPart).ToString("d");

                // An index of -1, meaning nothing is selected, fails this test too and adds no
                // condition, just like "any".
                if (typeCombo.SelectedIndex > 0)
                {
                    filter += " AND type_id = " + typeCombo.SelectedIndex.ToString();
                }

                if (sizeCombo.SelectedIndex > 0)
                {
                    filter += " AND size_id = " + sizeCombo.SelectedIndex.ToString();
                }

                return filter;
            }
        }

		/// <summary>
		/// Get or set CurrentPart
		/// </summary>
		[DefaultValue(EpiTypes.PitUndefined)]
		public EpiTypes CurrentPart
		{
			get
			{
				return m_eCurPart;
			}
			
			set
			{
				// Only stores the value. The combos and thumbnails refresh on the next Localize or
				// page activation.
				if(m_eCurPart != value)
				{
					m_eCurPart = value;
				}
			}
		}
        
        /// <summary>
        /// Filter changed proc
        /// </summary>
        private void OnFilterChanged()
        {
            // The dialog is owned by the form hosting this page so it stays above it. FindForm
            // returns null when the page is not on a form.
            WaitDlg waitDlg = new WaitDlg();
            waitDlg.Owner = FindForm();
            waitDlg.InfoText = WorkArea.Instance.Localizer.GetString(XmlNodes.UI_StartInfo_WaitMessage);
            waitDlg.Show();
            // Lets the wait dialog paint before the query blocks the UI thread.
            System.Windows.Forms.Application.DoEvents();

            try
            {
                // The folder of the running executable is the base for both the preferences file
                // and the database path.
                string NameAppPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                // GetDirectoryName keeps the trailing backslash only for a drive root, such as
                // "C:\". It is trimmed because every path below is appended with a leading
                // backslash.
                if (NameAppPath.EndsWith("\\"))
                {
                    NameAppPath = NameAppPath.Substring(0, NameAppPath.Length - 1);
                }

                // A separate Localizer is opened on Data\preferences.dat only to read the database
                // location setting.
                Bradanor.PrivaVio.IO.Localizer localizer = new Bradanor.PrivaVio.IO.Localizer(NameAppPath + "\\Data\\preferences.dat");

                string path;
                // Default location, used when preferences hold no iniPartsInfo value.
                path = @"\Data\PartsInfo\parts_info.mdb";

                object obj = localizer.GetAttribute(Bradanor.PrivaVio.IO.XmlNodes.iniPartsInfo, Bradanor.PrivaVio.IO.XmlAttributes.Value);
                if (obj != null)
                {
                    // The configured value is always taken as relative to the application folder.
                    path = "\\" + obj.ToString();
                }

                string TmpPath1 = NameAppPath + path;

                // The Jet 4.0 OLE DB provider opens an Access .mdb file. Example: an executable in
                // C:\App with no setting gives C:\App\Data\PartsInfo\parts_info.mdb, and a setting
                // of "db\p.mdb" gives C:\App\db\p.mdb.
                System.Data.OleDb.OleDbConnection l_Access = new System.Data.OleDb.OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + TmpPath1);

                // Filter begins with a space and always holds at least the part_id condition, so
                // the WHERE clause is never empty.
                string l_sQuery = "SELECT file_name FROM parts_info WHERE " + Filter + " ORDER BY file_name";

                using (System.Data.OleDb.OleDbDataAdapter l_DBAdapter = new System.Data.OleDb.OleDbDataAdapter(l_sQuery, l_Access))
                {
                    // The table receives only the file_name column, already sorted by the query.
                    System.Data.DataTable l_DBTable = new System.Data.DataTable("PartsInfo");
                    // Fill opens the closed connection itself and closes it again afterwards.
                    l_DBAdapter.Fill(l_DBTable);

                    // The thumbnails are rebuilt before the connection objects are released. An
                    // exception here goes to the catch below, which skips the Close and Dispose
                    // calls.
                    FillThumbView(l_DBTable.DefaultView);

                    l_Access.Close();
                    l_Access.Dispose();
                    l_DBTable.Dispose();
                }
            }
            catch (System.Exception l_Ex)
            {
                // Any failure, such as a missing database file, an unavailable provider, a query
                // error or a folder that cannot be created, is only reported. Execution then
                // continues to close the wait dialog.
                MessageShower.ShowError(l_Ex.Message);
            }

            // Placed after the catch so the dialog closes whether the lookup succeeds or fails.
            waitDlg.Close();
        }

        /// <summary>
        /// Clears the view, works out the catalog folder for CurrentPart, and queues a thumbnail
        /// for each row whose file exists there. Rows without a file on disk are skipped silently.
        /// Example: a catalog of D:\Parts\Beard and a file_name of b01 give D:\Parts\Beard\b01.hmp,
        /// with the tooltip "&lt;part name&gt;: b01".
        /// </summary>
        protected void FillThumbView(System.Data.DataView view)
        {
            thumbView.ClearItems();

            // Only the type field is set on this part info. CatalogFromPart derives the folder
            // from it, and ToString gives the part name for the tooltips.
            Bradanor.PrivaVio.IO.SPartInfo info = new SPartInfo(0);
            info.type = (int)CurrentPart;

            string root_catalog = Bradanor.PrivaVio.IO.HMFilePart.CatalogFromPart(info);
            // With no catalog for the part, the view stays cleared and shows no thumbnails.
            if (root_catalog == string.Empty)
            {
                return;
            }

            if (System.IO.Directory.Exists(root_catalog) == false)
            {
                // A missing catalog folder is created. It then holds no files, so every
                // File.Exists check below fails and the view stays empty.
                System.IO.Directory.CreateDirectory(root_catalog);
            }

            // The {0} placeholder is later filled with the file name without its extension.
            string tooltipBase = info.ToString(WorkArea.Instance.Localizer) + ": {0}";
            string path;

            // Batches the additions so the view refreshes once at EndInit.
            thumbView.BeginInit();

            foreach (System.Data.DataRowView row in view)
            {
                path = root_catalog + "\\" + row["file_name"].ToString() + ".hmp";
                if (System.IO.File.Exists(path))
                {
                    // Thumbnails are queued, not loaded at once. The second argument is passed as
                    // an empty string for every item.
                    thumbView.AddImageInQueue(path, string.Empty, string.Format(tooltipBase, System.IO.Path.GetFileNameWithoutExtension(path)));
                }
            }

            thumbView.EndInit();
        }

        private void thumbView_ThumbClick(object sender, Bradanor.PrivaVio.Gui.ThumbClickEventArgs args)
        {
            // The clicked thumbnail's .hmp path is handed to the shared work area to add as a new
            // layer, with true as the second argument.
            WorkArea.Instance.AddLayer(args.Path, true);
        }

        private void typeCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Both combos share this handler. The lookup runs only while the page is shown;
            // OnPageSetActive repeats it when the page becomes active.
            if (Visible == true)
            {
                // Runs the full wait-dialog and database cycle on every committed choice, even
                // when the same entry is chosen again.
                OnFilterChanged();
            }
        }
    }
}
