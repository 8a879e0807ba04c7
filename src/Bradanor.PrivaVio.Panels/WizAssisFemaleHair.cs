/*
 * A wizard page that lists women's hairstyle files for the filters the user picks in five combos
 * and adds a clicked thumbnail to the work area as a layer. Localize fills the combos from the
 * localized lists. Showing the page, or committing a combo change while it is visible, runs
 * OnFilterChnaged. That method finds the parts database through preferences.dat and queries it
 * with the SQL built by Filter. FillThumbView then keeps the rows whose style bits match and whose
 * .hmp file exists, and queues them into thumbView. Clicking a thumbnail sends its full path to
 * WorkArea.Instance.AddLayer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using System.IO;

using System.Data;
using System.Data.OleDb;

namespace Bradanor.PrivaVio.Panels
{
    /// <summary>
    /// Wizard page that filters women's hairstyles and adds the clicked one as a layer.
    /// </summary>
    public class WizAssisFemaleHair : UserControl, ILocalizable, IWizardPage
    {
        private GradientPanel typePanel;
        private Label typeLabel;
        private SkinCombo typeCombo;
        private SkinCombo styleCombo;
        private Label colorLabel;
        private Label fringeLabel;
        private SkinCombo sizeCombo;
        private SkinCombo colorCombo;
        private Label styleLabel;
        private Label sizeLabel;
        private SkinCombo optionCombo;
        private ThumbView thumbView;
        private Label headerLabel;
        private System.ComponentModel.Container components = null;

        public WizAssisFemaleHair()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // This sets the double buffer in order to avoid the flickerling while
                // painting the control's surface.
            SetStyle(ControlStyles.AllPaintingInWmPaint |
            ControlStyles.DoubleBuffer, true);
            // UpdateStyles applies the style bits set just above, so double buffering takes effect
            // for this control.
            UpdateStyles();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true. Base cleanup runs after that in
            // either case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizAssisFemaleHair));
            this.typePanel = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.typeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.styleCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.colorLabel = new System.Windows.Forms.Label();
            this.fringeLabel = new System.Windows.Forms.Label();
            this.sizeCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.styleLabel = new System.Windows.Forms.Label();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.optionCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.typeLabel = new System.Windows.Forms.Label();
            this.headerLabel = new System.Windows.Forms.Label();
            this.thumbView = new Bradanor.PrivaVio.Gui.ThumbView();
            this.typePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).BeginInit();
            this.SuspendLayout();
            // 
            // typePanel
            // 
            this.typePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.typePanel.Caption = null;
            this.typePanel.Controls.Add(this.typeCombo);
            this.typePanel.Controls.Add(this.styleCombo);
            this.typePanel.Controls.Add(this.colorLabel);
            this.typePanel.Controls.Add(this.fringeLabel);
            this.typePanel.Controls.Add(this.sizeCombo);
            this.typePanel.Controls.Add(this.colorCombo);
            this.typePanel.Controls.Add(this.styleLabel);
            this.typePanel.Controls.Add(this.sizeLabel);
            this.typePanel.Controls.Add(this.optionCombo);
            this.typePanel.Controls.Add(this.typeLabel);
            this.typePanel.CornerRadius = 10;
            this.typePanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.typePanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.typePanel.HorizontalScroll = false;
            this.typePanel.InnerShadow = false;
            this.typePanel.Location = new System.Drawing.Point(4, 24);
            this.typePanel.Name = "typePanel";
            this.typePanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.typePanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.ForwardDiagonal;
            this.typePanel.ShowShadow = true;
            this.typePanel.Size = new System.Drawing.Size(216, 248);
            this.typePanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.typePanel.TabIndex = 11;
            this.typePanel.VerticalScroll = false;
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
            this.typeCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.typeCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.typeCombo.IntegralHeight = false;
            this.typeCombo.ItemHeight = 26;
            this.typeCombo.Location = new System.Drawing.Point(8, 19);
            this.typeCombo.Name = "typeCombo";
            this.typeCombo.Size = new System.Drawing.Size(200, 32);
            this.typeCombo.TabIndex = 11;
            this.typeCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
            // 
            // styleCombo
            // 
            this.styleCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.styleCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.styleCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.styleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.styleCombo.DropDownWidth = 240;
            this.styleCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("styleCombo.ExpandButtonNormal")));
            this.styleCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.styleCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.styleCombo.IntegralHeight = false;
            this.styleCombo.ItemHeight = 26;
            this.styleCombo.Location = new System.Drawing.Point(8, 67);
            this.styleCombo.Name = "styleCombo";
            this.styleCombo.Size = new System.Drawing.Size(200, 32);
            this.styleCombo.TabIndex = 21;
            this.styleCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
            // 
            // colorLabel
            // 
            this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.colorLabel.Location = new System.Drawing.Point(8, 147);
            this.colorLabel.Name = "colorLabel";
            this.colorLabel.Size = new System.Drawing.Size(200, 15);
            this.colorLabel.TabIndex = 19;
            this.colorLabel.Text = "Select hair color";
            this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // fringeLabel
            // 
            this.fringeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fringeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.fringeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.fringeLabel.Location = new System.Drawing.Point(8, 195);
            this.fringeLabel.Name = "fringeLabel";
            this.fringeLabel.Size = new System.Drawing.Size(200, 15);
            this.fringeLabel.TabIndex = 16;
            this.fringeLabel.Text = "Select hair options";
            this.fringeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.sizeCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sizeCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.sizeCombo.IntegralHeight = false;
            this.sizeCombo.ItemHeight = 26;
            this.sizeCombo.Location = new System.Drawing.Point(8, 115);
            this.sizeCombo.Name = "sizeCombo";
            this.sizeCombo.Size = new System.Drawing.Size(200, 32);
            this.sizeCombo.TabIndex = 20;
            this.sizeCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
            // 
            // colorCombo
            // 
            this.colorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.colorCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.colorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorCombo.DropDownWidth = 240;
            this.colorCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorCombo.ExpandButtonNormal")));
            this.colorCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.colorCombo.IntegralHeight = false;
            this.colorCombo.ItemHeight = 26;
            this.colorCombo.Location = new System.Drawing.Point(8, 163);
            this.colorCombo.Name = "colorCombo";
            this.colorCombo.Size = new System.Drawing.Size(200, 32);
            this.colorCombo.TabIndex = 22;
            this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
            // 
            // styleLabel
            // 
            this.styleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.styleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.styleLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.styleLabel.Location = new System.Drawing.Point(8, 51);
            this.styleLabel.Name = "styleLabel";
            this.styleLabel.Size = new System.Drawing.Size(200, 15);
            this.styleLabel.TabIndex = 17;
            this.styleLabel.Text = "Select hair style";
            this.styleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sizeLabel
            // 
            this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.sizeLabel.Location = new System.Drawing.Point(8, 99);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(200, 15);
            this.sizeLabel.TabIndex = 18;
            this.sizeLabel.Text = "Select hair size";
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // optionCombo
            // 
            this.optionCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.optionCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.optionCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.optionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.optionCombo.DropDownWidth = 240;
            this.optionCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("optionCombo.ExpandButtonNormal")));
            this.optionCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.optionCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.optionCombo.IntegralHeight = false;
            this.optionCombo.ItemHeight = 26;
            this.optionCombo.Location = new System.Drawing.Point(8, 211);
            this.optionCombo.Name = "optionCombo";
            this.optionCombo.Size = new System.Drawing.Size(200, 32);
            this.optionCombo.TabIndex = 23;
            this.optionCombo.SelectionChangeCommitted += new System.EventHandler(this.optionCombo_SelectionChangeCommitted);
            // 
            // typeLabel
            // 
            this.typeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.typeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.typeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.typeLabel.Location = new System.Drawing.Point(8, 4);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(200, 15);
            this.typeLabel.TabIndex = 10;
            this.typeLabel.Text = "Select hair type";
            this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.headerLabel.Location = new System.Drawing.Point(0, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(224, 23);
            this.headerLabel.TabIndex = 20;
            this.headerLabel.Text = "Select hair prefences";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.thumbView.Location = new System.Drawing.Point(1, 280);
            this.thumbView.Name = "thumbView";
            this.thumbView.Size = new System.Drawing.Size(222, 272);
            this.thumbView.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(235)))), ((int)(((byte)(245)))));
            this.thumbView.TabIndex = 19;
            this.thumbView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("thumbView.ThumbBackImage")));
            this.thumbView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.thumbView_ThumbClick);
            // 
            // WizAssisFemaleHair
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.Controls.Add(this.thumbView);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.typePanel);
            this.Name = "WizAssisFemaleHair";
            this.Size = new System.Drawing.Size(224, 552);
            this.typePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.thumbView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #region ILocalizable Members

        public void Localize(Localizer localizer)
        {
            try
            {
                // With a null localizer, the designer texts and images stay in place and the
                // combos stay empty.
                if (localizer == null)
                    return;

                HMListView.SkinGroups skinGroups = new HMListView.SkinGroups();
                skinGroups.NormalImage = localizer.GetImage(XmlNodes.BottoneOverride, XmlAttributes.normale);
                skinGroups.ActiveImage = localizer.GetImage(XmlNodes.BottoneOverride, XmlAttributes.attivo);
                skinGroups.PressedImage = localizer.GetImage(XmlNodes.BottoneOverride, XmlAttributes.premuto);
                skinGroups.NormalImage = localizer.GetImage(XmlNodes.BottoneDefaults, XmlAttributes.normale);
                skinGroups.ActiveImage = localizer.GetImage(XmlNodes.BottoneDefaults, XmlAttributes.attivo);
                skinGroups.PressedImage = localizer.GetImage(XmlNodes.BottoneDefaults, XmlAttributes.premuto);
                skinGroups = null;
                // The thumbnail view is localized with the same localizer as the labels below.
                thumbView.Localize(localizer);

                // Panel Hair
                headerLabel.Text = localizer.GetString(XmlNodes.SelezionePreferenze);
                typeLabel.Text = localizer.GetString(XmlNodes.SelezioneTipologia);
                styleLabel.Text = localizer.GetString(XmlNodes.SelezioneTipoTaglio);
                sizeLabel.Text = localizer.GetString(XmlNodes.SelezioneTipoLunghezza);
                colorLabel.Text = localizer.GetString(XmlNodes.SelezioneTipoColore);
                fringeLabel.Text = localizer.GetString(XmlNodes.SelezioneTipoQuota);

                // One set of three expand-button images is loaded here and shared by all five
                // combos.
                Image expandNormal = localizer.GetImage(XmlNodes.Attivazione);
                Image expandActive = localizer.GetImage(XmlNodes.Attivazione, XmlAttributes.attivo);
                Image expandPressed = localizer.GetImage(XmlNodes.Attivazione, XmlAttributes.premuto);

                typeCombo.ExpandButtonNormal = expandNormal;
                typeCombo.ExpandButtonActive = expandActive;
                typeCombo.ExpandButtonPressed = expandPressed;

                styleCombo.ExpandButtonNormal = expandNormal;
                styleCombo.ExpandButtonActive = expandActive;
                styleCombo.ExpandButtonPressed = expandPressed;

                optionCombo.ExpandButtonNormal = expandNormal;
                optionCombo.ExpandButtonActive = expandActive;
                optionCombo.ExpandButtonPressed = expandPressed;

                colorCombo.ExpandButtonNormal = expandNormal;
                colorCombo.ExpandButtonActive = expandActive;
                colorCombo.ExpandButtonPressed = expandPressed;

                sizeCombo.ExpandButtonNormal = expandNormal;
                sizeCombo.ExpandButtonActive = expandActive;
                sizeCombo.ExpandButtonPressed = expandPressed;

                // The combos are appended to, not cleared, before their lists are added.
                IniCombo(XmlNodes.TipologiaCapelli, typeCombo);
                IniCombo(XmlNodes.TonalitaCapelli, colorCombo);
                IniCombo(XmlNodes.Quote, optionCombo);
                IniCombo(XmlNodes.TipoTaglioCapelli, styleCombo);
                IniCombo(XmlNodes.Lunghezze, sizeCombo);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// The items come from WorkArea.Instance.Localizer, not from the localizer passed to
        /// Localize. Each item's position in the list becomes the id that Filter sends to the
        /// database.
        /// </summary>
        private bool IniCombo(XmlNodes node, SkinCombo combo)
        {
            object[] values = WorkArea.Instance.Localizer.GetSequentialAttributes(node, XmlAttributes.testo);
            foreach (object value in values)
                combo.Items.Add(value);
            // Setting SelectedIndex from code does not raise SelectionChangeCommitted, so filling
            // the combos runs no query. An empty attribute list makes this line throw.
            combo.SelectedIndex = 0;
            return true;
        }

        #endregion

        #region IWizardPage Members

        public int OnWizardNext(IWizardSheet wizSheet)
        {
            return 0;
        }

        public int OnWizardBack(IWizardSheet wizSheet)
        {
            // Going back jumps straight to the sex selection page rather than to whatever page
            // comes before this one.
            wizSheet.NextActivePage = (int)AssistantPages.SexPage;
            return 0;
        }

        public int OnWizardFinish(IWizardSheet wizSheet)
        {
            return 0;
        }

        public void OnPageSetActive(IWizardSheet wizSheet)
        {
            // The query runs again each time the page becomes active, so combo values changed
            // while the page was hidden are applied here.
            OnFilterChnaged();
        }

        #endregion

        #region Privates Members

        private void OnFilterChnaged()
        {
            // The wait dialog is owned by the page's form, so it stays in front of it during the
            // query.
            WaitDlg wDlg = new WaitDlg();
            wDlg.Owner = this.FindForm();
            wDlg.InfoText = WorkArea.Instance.Localizer.GetString(XmlNodes.SplashProduct);
            wDlg.Show();

            // Lets the wait dialog paint before the query blocks the UI thread.
            Application.DoEvents();

            try
            {
                // Otteniamo il path dell'applicazione
                string appPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                // Strips a trailing backslash because every relative path below starts with one.
                if (appPath.EndsWith(@"\"))
                    appPath = appPath.Substring(0, appPath.Length - 1);

                // This is a separate Localizer that reads preferences.dat beside the executable.
                // It is distinct from WorkArea's localizer.
                Localizer localizer = new Localizer(appPath + "\\Data\\preferences.dat");

                string relativePath = @"\Data\PartsInfo\parts_info.mdb";
                object tmp = localizer.GetAttribute(XmlNodes.InformationFile, XmlAttributes.path);
                // The path from preferences.dat replaces the default database location when
                // present.
                if (tmp != null)
                    relativePath = @"\" + tmp.ToString();

                // For example, with the default relative path the result is the executable folder
                // followed by \Data\PartsInfo\parts_info.mdb.
                string path = appPath + relativePath;
                // The Jet OLE DB provider opens the .mdb file at the path built above.
                OleDbConnection conn = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0; Data Source="
                    + path);

                // part_id=1 and subtype_id=1 must stay in step with the SPartInfo built in
                // FillThumbView. Otherwise the listed files would be looked up in the wrong
                // catalog folder.
                string selectSQL = "SELECT file_name, style_id FROM parts_info WHERE part_id=1 AND subtype_id=1 " + Filter
                    + " ORDER BY file_name";

                // Filter only adds combo indexes turned into integers, so the SQL text holds
                // numbers and fixed column names.
                using (OleDbDataAdapter da = new OleDbDataAdapter(selectSQL, conn))
                {
                    DataTable tablePartsInfo = new DataTable("PartsInfo");
                    // Fill opens the connection itself and closes it again.
                    da.Fill(tablePartsInfo);

                    // The default view keeps the file_name order set by the ORDER BY clause, so
                    // thumbnails are queued alphabetically.
                    FillThumbView(tablePartsInfo.DefaultView);

                    conn.Close();
                    conn.Dispose();
                    tablePartsInfo.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Errors are only reported, so execution always reaches the line that closes the
                // wait dialog.
                MessageShower.ShowError(ex.Message);
            }

            wDlg.Close();
        }

        protected void FillThumbView(DataView view)
        {
            // The part is hair with the female subtype. CatalogFromPart turns that pair into the
            // local folder that holds the .hmp files.
            SPartInfo partInfo = new SPartInfo((int)EpiTypes.PitHair);  // Capelli
            partInfo.subtype[0] = (int)EpiSubtypes.PitFemale;    // Da Donna

            // path contenente le parti
            string path = HMFilePart.CatalogFromPart(partInfo);
            // If the local catalog folder is missing, the CD-ROM folder is tried. If that is
            // missing too, the method returns and the thumbnails already shown are left as they
            // are.
            if (!Directory.Exists(path))
                if (!HMFilePart.ExistInCDROM(@"\Data\Parts\HairsFemale", out path))
                    return;

            // Style is not part of the SQL filter. style_id holds a set of bits, so it is tested
            // here in code and not with an equality condition.
            int val = 0;
            if (styleCombo.SelectedIndex > 0)
            {
                int index = styleCombo.SelectedIndex;
                // The style filter is a bit mask: combo index 1 tests bit 1, index 2 tests bit 2,
                // index 3 tests bit 4. A row with style_id 5 therefore matches index 1 and index 3
                // but not index 2. Index 0 leaves val at 0, so every row is kept.
                val = Convert.ToInt32(Math.Pow(2, index - 1));
            }

            // The {0} placeholder is filled with each file name without its extension.
            string caption = partInfo.ToString(WorkArea.Instance.Localizer) + ": {0}";
            // BeginInit and EndInit bracket the whole batch of queued images.
            thumbView.BeginInit();
            // A row is kept either when no style is chosen or when every bit in val is also set in
            // its style_id.
            foreach (DataRowView rowView in view)
                if (val == 0
                    || ((Convert.ToInt32(rowView["style_id"]) & val) == val)
                    )
                {
                    // For example, a file_name of h01 gives the catalog folder plus \h01.hmp. The
                    // caption's {0} then becomes h01.
                    string file = path + @"\" + rowView["file_name"].ToString() + ".hmp";
                    // Rows whose .hmp file is not on disk are skipped rather than shown as broken
                    // thumbnails.
                    if (!File.Exists(file))
                        continue;
                    // FileInfo supplies the absolute path. That path is what ThumbClick later
                    // hands back in args.Path.
                    FileInfo fi = new FileInfo(file);
                    thumbView.AddImageInQueue(fi.FullName, string.Empty, string.Format(caption, Path.GetFileNameWithoutExtension(file)));
                }
            thumbView.EndInit();
        }

        /// <summary>
        /// Each combo's selected index is used directly as the database id, so item order in the
        /// localized lists must match the ids in parts_info. Index 0 means "any" and adds no
        /// condition. With all combos at 0 the result is empty, and the query keeps only its fixed
        /// WHERE terms.
        /// </summary>
        protected string Filter
        {
            // Example: type 2, size 0, option 1 and color 3 give " AND type_id = 2 AND option_id =
            // 1 AND color_id = 3". Each clause starts with AND because it is appended after the
            // fixed part_id and subtype_id terms.
            get
            {
                string filter = string.Empty;
                // A combo that is still empty has SelectedIndex -1, which fails the > 0 test. It
                // therefore adds no condition, just like index 0.
                if (typeCombo.SelectedIndex > 0)
                {
                    filter = " AND type_id = " + typeCombo.SelectedIndex.ToString();
                }
                if (sizeCombo.SelectedIndex > 0)
                {
                    filter += " AND size_id = " + sizeCombo.SelectedIndex.ToString();
                }
                if (optionCombo.SelectedIndex > 0)
                {
                    filter += " AND option_id = " + optionCombo.SelectedIndex.ToString();
                }
                if (colorCombo.SelectedIndex > 0)
                {
                    filter += " AND color_id = " + colorCombo.SelectedIndex.ToString();
                }

                return filter;
            }
        }

        #endregion

        #region Actions

        /// <summary>
        /// args.Path is the full .hmp path queued in FillThumbView. When no WorkArea instance
        /// exists, the click does nothing.
        /// </summary>
        private void thumbView_ThumbClick(object sender, Bradanor.PrivaVio.Gui.ThumbClickEventArgs args)
        {
            if (WorkArea.Instance != null)
            {
                WorkArea.Instance.AddLayer(args.Path, true);
            }

        }

        /// <summary>
        /// All five combos share this handler. The Visible check skips the database query while the
        /// page is hidden; OnPageSetActive refreshes it when the page is shown.
        /// </summary>
        private void optionCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (Visible)
                OnFilterChnaged();
        }

        #endregion
    }
}
