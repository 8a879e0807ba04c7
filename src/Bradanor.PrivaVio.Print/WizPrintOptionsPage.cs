/*
 * A wizard page for print settings. The user picks a printer, adjusts page setup and chooses which
 * images to print: the flattened work-area image, every project image (work area plus snapshots),
 * or the image files in a folder. Those choices, with the recommendation, no-face and logo
 * options, are turned into DrawImages when the wizard moves on. The static Instance gives print
 * code the most recently built page, and PrintPageEventArgs handlers call PrintLogoWithText. That
 * method draws the header or footer logo and rich text, then returns the rectangle left over for
 * the page's content. Logo placement lives in static fields shared by the options dialog and the
 * drawing code.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Printing;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Print
{
	public partial class WizPrintOptionsPage : TransparentControl, ILocalizable, IWizardPage
	{
		private SkinButton browseBtn;
		private SkinCombo printersCombo;
		private FolderBrowserDialog folderBrowserDialog;
		private Localizer m_localizer = null;
		private PageSetupDialog pageSetupDialog;
		private SkinButton prnInstallBtn;
		private SkinLabel selPaperLabel;
		private SkinLabel instPrinterLabel;
		private SkinButton selAllBtn;
		private SkinLabel howPrnLabel;
		/// <summary>
		/// Thumbnails with checkboxes; in the all-images and catalog modes, the checked items
		/// decide what OnWizardNext puts into DrawImages.
		/// </summary>
		private ThumbView customListView;
		private SkinRadioButton allImagesBtn;
		private SkinButton logoOptionsBtn;
		private SkinCheckbox prnLogoChk;
		/// <summary>
		/// Its PrinterSettings.PrinterName follows the combo selection, and pageSetupDialog is
		/// bound to this same document.
		/// </summary>
		internal System.Drawing.Printing.PrintDocument printDocument;
		private SkinButton prnOptionsBtn;
		private SkinCheckbox recomCheck;
		private SkinRadioButton noFaceBtn;
		private WorkArea m_workArea;
		/// <summary>
		/// Runs the shell's Add Printer wizard through rundll32; InitializeComponent sets its
		/// arguments and ties its events to this control.
		/// </summary>
		private System.Diagnostics.Process installPrnProc;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;
		private GradientPanel gradientPanel;
		private SkinEdit catalogTextBox;
		private SkinRadioButton selCatalogBtn;
		private SkinRadioButton curImageBtn;
		/// <summary>
		/// Backing list of DrawImages; the constructor creates it, so ClearDrawImages is safe to
		/// call from any handler afterwards.
		/// </summary>
		private System.Collections.ArrayList m_images;
		/// <summary>
		/// Set by every constructor, so Instance returns the most recently created page.
		/// </summary>
		private static WizPrintOptionsPage instance = null;
		
		/// <summary>
		/// Double buffering with user painting lets OnPaintBackground draw the optional gradient
		/// without flicker. The scroll and align subscriptions are made only if WorkArea.Instance
		/// already exists when the page is built; both refresh the current-image preview.
		/// </summary>
		public WizPrintOptionsPage()
		{
			InitializeComponent();
			instance = this;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);
			UpdateStyles();
			DrawImages = new System.Collections.ArrayList();
			if(WorkArea.Instance != null)
			{
				WorkArea.Instance.ScrollEvent += new WorkArea.ScrollHandler(this.workArea_ScrollEvent);
				WorkArea.Instance.AlignScrolls += new WorkArea.AlignScrollsHandler(this.workArea_AlignScrolls);
			}
		}

		internal static WizPrintOptionsPage Instance
		{
			get{	return instance;}
		}
		
		/// <summary>
		/// Components are released first; then, if the Add Printer wizard started from this page is
		/// still running, its process is killed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null){components.Dispose();}
			base.Dispose(disposing);
			if(m_bInstallPrnStarted)
			{
				installPrnProc.Kill();
			}
			
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: "Current image" and "Print logo" start checked; the catalog edit,
		/// browse and select-all buttons start disabled until a mode enables them. Most controls
		/// route MouseDown, MouseEnter and MouseLeave to the shared hint handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizPrintOptionsPage));
			this.howPrnLabel = new SkinLabel();
			this.printersCombo = new SkinCombo();
			this.selPaperLabel = new SkinLabel();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.prnOptionsBtn = new SkinButton();
			this.installPrnProc = new System.Diagnostics.Process();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel = new GradientPanel();
			this.noFaceBtn = new SkinRadioButton();
			this.recomCheck = new SkinCheckbox();
			this.allImagesBtn = new SkinRadioButton();
			this.customListView = new ThumbView();
			this.selAllBtn = new SkinButton();
			this.browseBtn = new SkinButton();
			this.catalogTextBox = new SkinEdit();
			this.selCatalogBtn = new SkinRadioButton();
			this.curImageBtn = new SkinRadioButton();
			this.prnLogoChk = new SkinCheckbox();
			this.prnInstallBtn = new SkinButton();
			this.instPrinterLabel = new SkinLabel();
			this.logoOptionsBtn = new SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.howPrnLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.printersCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selPaperLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prnOptionsBtn)).BeginInit();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.noFaceBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.recomCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.allImagesBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.customListView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selAllBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.browseBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.selCatalogBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.curImageBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prnLogoChk)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prnInstallBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.instPrinterLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.logoOptionsBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// howPrnLabel
			// 
			this.howPrnLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.howPrnLabel.BackColor = System.Drawing.Color.Transparent;
			this.howPrnLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.howPrnLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.howPrnLabel.Location = new System.Drawing.Point(2, 3);
			this.howPrnLabel.Name = "howPrnLabel";
			this.howPrnLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.howPrnLabel.Size = new System.Drawing.Size(220, 16);
			this.howPrnLabel.TabIndex = 3;
			this.howPrnLabel.Text = "How printer need to select:";
			// 
			// printersCombo
			// 
			this.printersCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.printersCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.printersCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.printersCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.printersCombo.DropDownWidth = 100;
			this.printersCombo.EndColor = System.Drawing.Color.White;
			this.printersCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("printersCombo.ExpandButtonNormal")));
			this.printersCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.printersCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.printersCombo.ItemHeight = 17;
			this.printersCombo.Location = new System.Drawing.Point(6, 21);
			this.printersCombo.Name = "printersCombo";
			this.printersCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.printersCombo.Size = new System.Drawing.Size(212, 23);
			this.printersCombo.TabIndex = 4;
			this.printersCombo.SelectedIndexChanged += new System.EventHandler(this.printersCombo_SelectedIndexChanged);
			this.printersCombo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.printersCombo.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.printersCombo.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// selPaperLabel
			// 
			this.selPaperLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.selPaperLabel.BackColor = System.Drawing.Color.Transparent;
			this.selPaperLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selPaperLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.selPaperLabel.Location = new System.Drawing.Point(2, 59);
			this.selPaperLabel.Name = "selPaperLabel";
			this.selPaperLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.selPaperLabel.Size = new System.Drawing.Size(106, 16);
			this.selPaperLabel.TabIndex = 6;
			this.selPaperLabel.Text = "Select paper:";
			// 
			// pageSetupDialog
			// 
			this.pageSetupDialog.Document = this.printDocument;
			// 
			// prnOptionsBtn
			// 
			this.prnOptionsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.prnOptionsBtn.BackColor = System.Drawing.Color.Transparent;
			this.prnOptionsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prnOptionsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.prnOptionsBtn.ForeColor = System.Drawing.Color.White;
			this.prnOptionsBtn.Location = new System.Drawing.Point(126, 50);
			this.prnOptionsBtn.LockResize = false;
			this.prnOptionsBtn.Name = "prnOptionsBtn";
			this.prnOptionsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("prnOptionsBtn.NormalSkin")));
			this.prnOptionsBtn.Size = new System.Drawing.Size(90, 30);
			this.prnOptionsBtn.TabIndex = 11;
			this.prnOptionsBtn.Text = "Print Options";
			this.prnOptionsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.prnOptionsBtn.UseVisualStyleBackColor = false;
			this.prnOptionsBtn.Click += new System.EventHandler(this.prnOptionsBtn_Click);
			this.prnOptionsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.prnOptionsBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.prnOptionsBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// installPrnProc
			// 
			this.installPrnProc.StartInfo.Arguments = "shell32.dll,SHHelpShortcuts_RunDLL AddPrinter";
			this.installPrnProc.StartInfo.Domain = "";
			this.installPrnProc.StartInfo.FileName = "rundll32.exe";
			this.installPrnProc.StartInfo.LoadUserProfile = false;
			this.installPrnProc.StartInfo.Password = null;
			this.installPrnProc.StartInfo.StandardErrorEncoding = null;
			this.installPrnProc.StartInfo.StandardOutputEncoding = null;
			this.installPrnProc.StartInfo.UserName = "";
			this.installPrnProc.SynchronizingObject = this;
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gradientPanel.BackColor = System.Drawing.Color.Transparent;
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.noFaceBtn);
			this.gradientPanel.Controls.Add(this.recomCheck);
			this.gradientPanel.Controls.Add(this.allImagesBtn);
			this.gradientPanel.Controls.Add(this.customListView);
			this.gradientPanel.Controls.Add(this.selAllBtn);
			this.gradientPanel.Controls.Add(this.browseBtn);
			this.gradientPanel.Controls.Add(this.catalogTextBox);
			this.gradientPanel.Controls.Add(this.selCatalogBtn);
			this.gradientPanel.Controls.Add(this.curImageBtn);
			this.gradientPanel.Controls.Add(this.prnLogoChk);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 112);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.OuterShadow;
			this.gradientPanel.ShowLineBorder = false;
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(223, 424);
			this.gradientPanel.StartColor = System.Drawing.Color.Gainsboro;
			this.gradientPanel.TabIndex = 12;
			this.gradientPanel.VerticalScroll = false;
			// 
			// noFaceBtn
			// 
			this.noFaceBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.noFaceBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.noFaceBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.noFaceBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.noFaceBtn.Location = new System.Drawing.Point(4, 173);
			this.noFaceBtn.Name = "noFaceBtn";
			this.noFaceBtn.Size = new System.Drawing.Size(214, 24);
			this.noFaceBtn.TabIndex = 22;
			this.noFaceBtn.Text = "No Face";
			// 
			// recomCheck
			// 
			this.recomCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.recomCheck.BackColor = System.Drawing.Color.Transparent;
			this.recomCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.recomCheck.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.recomCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.recomCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.recomCheck.Location = new System.Drawing.Point(4, 12);
			this.recomCheck.Name = "recomCheck";
			this.recomCheck.Size = new System.Drawing.Size(214, 24);
			this.recomCheck.TabIndex = 21;
			this.recomCheck.Text = "Print recommendations";
			this.recomCheck.UseVisualStyleBackColor = false;
			// 
			// allImagesBtn
			// 
			this.allImagesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.allImagesBtn.BackColor = System.Drawing.Color.Transparent;
			this.allImagesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.allImagesBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.allImagesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.allImagesBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.allImagesBtn.Location = new System.Drawing.Point(4, 99);
			this.allImagesBtn.Name = "allImagesBtn";
			this.allImagesBtn.Size = new System.Drawing.Size(214, 24);
			this.allImagesBtn.TabIndex = 20;
			this.allImagesBtn.Text = "All images in project";
			this.allImagesBtn.UseVisualStyleBackColor = false;
			this.allImagesBtn.CheckedChanged += new System.EventHandler(this.allImages_CheckedChanged);
			this.allImagesBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.allImagesBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.allImagesBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// customListView
			// 
			this.customListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.customListView.BackColor = System.Drawing.Color.Transparent;
			this.customListView.Checkboxes = true;
			this.customListView.CornerRadius = 0;
			this.customListView.EndColor = System.Drawing.Color.Transparent;
			this.customListView.FirstVisibleRow = 0;
			this.customListView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.customListView.ItemPartialVisibility = 0.7;
			this.customListView.LoadFromDirectory = false;
			this.customListView.Location = new System.Drawing.Point(0, 203);
			this.customListView.Name = "customListView";
			this.customListView.Scrollable = false;
			this.customListView.ShowIconConteinerPicture = false;
			this.customListView.Size = new System.Drawing.Size(216, 178);
			this.customListView.StartColor = System.Drawing.Color.Transparent;
			this.customListView.TabIndex = 19;
			this.customListView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("customListView.ThumbBackImage")));
			this.customListView.ThumbsSize = Bradanor.PrivaVio.Gui.ThumbView.SizeOfThumbs.Small;
			this.customListView.ThumbTextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// selAllBtn
			// 
			this.selAllBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.selAllBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selAllBtn.Enabled = false;
			this.selAllBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selAllBtn.ForeColor = System.Drawing.Color.White;
			this.selAllBtn.Location = new System.Drawing.Point(16, 387);
			this.selAllBtn.LockResize = false;
			this.selAllBtn.Name = "selAllBtn";
			this.selAllBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selAllBtn.NormalSkin")));
			this.selAllBtn.Size = new System.Drawing.Size(192, 32);
			this.selAllBtn.TabIndex = 18;
			this.selAllBtn.Tag = "";
			this.selAllBtn.Text = "Select all";
			this.selAllBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.selAllBtn.Click += new System.EventHandler(this.selAllBtn_Click);
			this.selAllBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.selAllBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.selAllBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// browseBtn
			// 
			this.browseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.browseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.browseBtn.Enabled = false;
			this.browseBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseBtn.Location = new System.Drawing.Point(192, 147);
			this.browseBtn.LockResize = false;
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("browseBtn.NormalSkin")));
			this.browseBtn.Size = new System.Drawing.Size(24, 24);
			this.browseBtn.TabIndex = 16;
			this.browseBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.browseBtn.Click += new System.EventHandler(this.folderBtn_Click);
			this.browseBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.browseBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.browseBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// catalogTextBox
			// 
			this.catalogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.catalogTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(89)), ((System.Byte)(193)), ((System.Byte)(227)));
			this.catalogTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.catalogTextBox.Enabled = false;
			this.catalogTextBox.EndColor = System.Drawing.Color.White;
			this.catalogTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.catalogTextBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.catalogTextBox.Location = new System.Drawing.Point(8, 147);
			this.catalogTextBox.Name = "catalogTextBox";
			this.catalogTextBox.Size = new System.Drawing.Size(184, 24);
			this.catalogTextBox.StartColor = System.Drawing.Color.Black;
			this.catalogTextBox.TabIndex = 15;
			this.catalogTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.catalogTextBox.Load += new System.EventHandler(this.catalogTextBox_Load);
			this.catalogTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.catalogTextBox.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.catalogTextBox.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// selCatalogBtn
			// 
			this.selCatalogBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.selCatalogBtn.BackColor = System.Drawing.Color.Transparent;
			this.selCatalogBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selCatalogBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.selCatalogBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.selCatalogBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.selCatalogBtn.Location = new System.Drawing.Point(4, 123);
			this.selCatalogBtn.Name = "selCatalogBtn";
			this.selCatalogBtn.Size = new System.Drawing.Size(214, 24);
			this.selCatalogBtn.TabIndex = 14;
			this.selCatalogBtn.Text = "From selected catalog";
			this.selCatalogBtn.UseVisualStyleBackColor = false;
			this.selCatalogBtn.CheckedChanged += new System.EventHandler(this.selCatalogBtn_CheckedChanged);
			this.selCatalogBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.selCatalogBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.selCatalogBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// curImageBtn
			// 
			this.curImageBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.curImageBtn.BackColor = System.Drawing.Color.Transparent;
			this.curImageBtn.Checked = true;
			this.curImageBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.curImageBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.curImageBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.curImageBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.curImageBtn.Location = new System.Drawing.Point(4, 75);
			this.curImageBtn.Name = "curImageBtn";
			this.curImageBtn.Size = new System.Drawing.Size(214, 24);
			this.curImageBtn.TabIndex = 13;
			this.curImageBtn.TabStop = true;
			this.curImageBtn.Text = "Current image";
			this.curImageBtn.UseVisualStyleBackColor = false;
			this.curImageBtn.CheckedChanged += new System.EventHandler(this.curImageBtn_CheckedChanged);
			this.curImageBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.curImageBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.curImageBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// prnLogoChk
			// 
			this.prnLogoChk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.prnLogoChk.BackColor = System.Drawing.Color.Transparent;
			this.prnLogoChk.Checked = true;
			this.prnLogoChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.prnLogoChk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prnLogoChk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.prnLogoChk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.prnLogoChk.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.prnLogoChk.Location = new System.Drawing.Point(4, 36);
			this.prnLogoChk.Name = "prnLogoChk";
			this.prnLogoChk.Size = new System.Drawing.Size(214, 24);
			this.prnLogoChk.TabIndex = 16;
			this.prnLogoChk.Text = "Print logo";
			this.prnLogoChk.UseVisualStyleBackColor = false;
			this.prnLogoChk.CheckedChanged += new System.EventHandler(this.prnLogoBtn_CheckedChanged);
			// 
			// prnInstallBtn
			// 
			this.prnInstallBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.prnInstallBtn.BackColor = System.Drawing.Color.Transparent;
			this.prnInstallBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prnInstallBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.prnInstallBtn.ForeColor = System.Drawing.Color.White;
			this.prnInstallBtn.Location = new System.Drawing.Point(126, 83);
			this.prnInstallBtn.LockResize = false;
			this.prnInstallBtn.Name = "prnInstallBtn";
			this.prnInstallBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("prnInstallBtn.NormalSkin")));
			this.prnInstallBtn.Size = new System.Drawing.Size(90, 30);
			this.prnInstallBtn.TabIndex = 10;
			this.prnInstallBtn.Text = "Install";
			this.prnInstallBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.prnInstallBtn.UseVisualStyleBackColor = false;
			this.prnInstallBtn.Click += new System.EventHandler(this.prnInstallBtn_Click);
			this.prnInstallBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.prnInstallBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.prnInstallBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// instPrinterLabel
			// 
			this.instPrinterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.instPrinterLabel.BackColor = System.Drawing.Color.Transparent;
			this.instPrinterLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.instPrinterLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.instPrinterLabel.Location = new System.Drawing.Point(2, 92);
			this.instPrinterLabel.Name = "instPrinterLabel";
			this.instPrinterLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.instPrinterLabel.Size = new System.Drawing.Size(106, 16);
			this.instPrinterLabel.TabIndex = 14;
			this.instPrinterLabel.Text = "Install printer:";
			// 
			// logoOptionsBtn
			// 
			this.logoOptionsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.logoOptionsBtn.BackColor = System.Drawing.Color.Transparent;
			this.logoOptionsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.logoOptionsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.logoOptionsBtn.ForeColor = System.Drawing.Color.White;
			this.logoOptionsBtn.Location = new System.Drawing.Point(32, 65);
			this.logoOptionsBtn.LockResize = false;
			this.logoOptionsBtn.Name = "logoOptionsBtn";
			this.logoOptionsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("logoOptionsBtn.NormalSkin")));
			this.logoOptionsBtn.Size = new System.Drawing.Size(90, 30);
			this.logoOptionsBtn.TabIndex = 15;
			this.logoOptionsBtn.Text = "Logo Options";
			this.logoOptionsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.logoOptionsBtn.UseVisualStyleBackColor = false;
			this.logoOptionsBtn.Visible = false;
			this.logoOptionsBtn.Click += new System.EventHandler(this.logoOptionsBtn_Click);
			this.logoOptionsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.prnOptionsBtn_MouseDown);
			this.logoOptionsBtn.MouseEnter += new System.EventHandler(this.prnOptionsBtn_MouseEnter);
			this.logoOptionsBtn.MouseLeave += new System.EventHandler(this.prnOptionsBtn_MouseLeave);
			// 
			// WizPrintOptionsPage
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.logoOptionsBtn);
			this.Controls.Add(this.instPrinterLabel);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.printersCombo);
			this.Controls.Add(this.prnOptionsBtn);
			this.Controls.Add(this.prnInstallBtn);
			this.Controls.Add(this.selPaperLabel);
			this.Controls.Add(this.howPrnLabel);
			this.Name = "WizPrintOptionsPage";
			this.Size = new System.Drawing.Size(224, 536);
			this.Load += new System.EventHandler(this.WizPrintOptionsPage_Load);
			((System.ComponentModel.ISupportInitialize)(this.howPrnLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.printersCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selPaperLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prnOptionsBtn)).EndInit();
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.noFaceBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.recomCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.allImagesBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.customListView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selAllBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.browseBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.selCatalogBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.curImageBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prnLogoChk)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prnInstallBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.instPrinterLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.logoOptionsBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The dialog opens at the folder in the edit box. On OK the thumbnails are reloaded from
		/// the new folder and the select-all toggle is reset, so that its next click selects
		/// everything.
		/// </summary>
		private void folderBtn_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog.SelectedPath = this.catalogTextBox.Text;
			if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.catalogTextBox.Text = folderBrowserDialog.SelectedPath;
				toolTip.SetToolTip(this.catalogTextBox, catalogTextBox.Text);
				IniListViewFromCatalog();
				selAllBtn.Text = m_localizer.GetString(XmlNodes.BO_SELECTALL);
				selAllBtn.Tag = 1;
			}
		}

		/// <summary>
		/// Work-area events are hooked here rather than in the constructor because
		/// WorkArea.Instance may only exist by load time. A fresh PrinterSettings names the system
		/// default printer, and that name is preselected. For example, with printers A, B and C
		/// installed and B the default, index 1 is selected.
		/// </summary>
		private void WizPrintOptionsPage_Load(object sender, System.EventArgs e)
		{
			this.m_workArea = WorkArea.Instance;
			if(this.m_workArea != null)
			{
				m_workArea.MouseUp += new MouseEventHandler(workArea_MouseUp);
				m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			}
			printersCombo.BringToFront();
			catalogTextBox.BringToFront();
			printersCombo.Items.Clear();
		
			PrinterSettings printSettings = new PrinterSettings();
			for(int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string printerName = PrinterSettings.InstalledPrinters[i];
				printersCombo.Items.Add(printerName);
				if(printSettings.PrinterName == printerName){printersCombo.SelectedIndex = i;}
			}
			// The default catalog is Data\ImageOut under the program's current directory; it is
			// created if missing, so browsing and loading always start from an existing folder.
			string strImgDir = Preferencer.CurrentDir + "\\Data\\ImageOut";
			if(!Directory.Exists(strImgDir))
			{
				Directory.CreateDirectory(strImgDir); 
			}
			this.catalogTextBox.Text = strImgDir;
			// Margins are in hundredths of an inch, so 39 is about 9.9 mm on each side.
			this.pageSetupDialog.PageSettings.Margins = new Margins(39, 39, 39, 39);
		}

		/// <summary>
		/// Opens the page setup dialog for the printer chosen in the combo. With no selection it
		/// only warns, and the warning is skipped when no localizer has been set.
		/// </summary>
		private void prnOptionsBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(printersCombo.SelectedIndex == -1)
				{
					if(m_localizer != null)
					{
						MessageShower.ShowWarningOK(m_localizer.GetString(XmlNodes.BO_NOPRNSELECTED));
					}
					return;
				}
				if(pageSetupDialog.PrinterSettings.PrinterName != printersCombo.SelectedItem.ToString())
				{
					pageSetupDialog.PrinterSettings.PrinterName =  printersCombo.SelectedItem.ToString();
				}
				// In metric regions the margins are converted to tenths of a millimetre before the
				// dialog is shown. For example, 39 hundredths of an inch becomes 99. If the dialog
				// is cancelled they are converted back; on OK the dialog's values are kept as they
				// are.
				if(RegionInfo.CurrentRegion.IsMetric)
				{
					Margins margins = PrinterUnitConvert.Convert(pageSetupDialog.PageSettings.Margins, PrinterUnit.Display, PrinterUnit.TenthsOfAMillimeter);
					this.pageSetupDialog.PageSettings.Margins = margins;
				}

				DialogResult dlgRes = pageSetupDialog.ShowDialog();
				if(dlgRes == DialogResult.OK)
				{
					// The user may change printers inside the dialog, so the combo is moved to
					// whichever entry matches the dialog's printer name.
					for(int i = 0; i < printersCombo.Items.Count; i++)
					{
						string printerName = printersCombo.Items[i].ToString();
						if(pageSetupDialog.PrinterSettings.PrinterName == printerName)
						{
							printersCombo.SelectedIndex = i;
						}
					}
				}
				else
				{
					if(RegionInfo.CurrentRegion.IsMetric)
					{
						Margins margins = PrinterUnitConvert.Convert(pageSetupDialog.PageSettings.Margins, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.Display);
						this.pageSetupDialog.PageSettings.Margins = margins;
					}
				}
			}
			catch(Exception exc)
			{
				MessageShower.ShowInformOK(exc.Message);
			}
		}

		#region Hint management
		/// <summary>
		/// The page's buttons, combo, edit and radio buttons share these handlers: the control's
		/// tool tip text goes to the form when it implements IHintNotify and the text is not
		/// blank; a press or leaving the control hides it.
		/// </summary>
		private void prnOptionsBtn_MouseEnter(object sender, System.EventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm != null && parentForm is IHintNotify)
			{
				string hint = toolTip.GetToolTip(sender as Control);
				// GetToolTip gives an empty string for a control without a tool tip, so the Trim
				// check also skips controls that have none.
				if(hint.Trim().Length > 0)
				{
					(parentForm as IHintNotify).ShowHint(hint);
				}
			}
		}

		private void prnOptionsBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm != null && parentForm is IHintNotify)
			{
				(parentForm as IHintNotify).HideHint();
			}
		}

		private void prnOptionsBtn_MouseLeave(object sender, System.EventArgs e)
		{
			Form parentForm = FindForm();
			if(parentForm != null && parentForm is IHintNotify)
			{
				(parentForm as IHintNotify).HideHint();
			}
		}
		#endregion

		/// <summary>
		/// Radio changes raise this handler both when the button is checked and when it is
		/// unchecked. The catalog edit and browse button work only in catalog mode; select-all
		/// works in catalog or all-images mode.
		/// </summary>
		private void curImageBtn_CheckedChanged(object sender, System.EventArgs e)
		{ 
			catalogTextBox.Enabled = selCatalogBtn.Checked;
			selAllBtn.Enabled = selCatalogBtn.Checked || allImagesBtn.Checked;
			browseBtn.Enabled = selCatalogBtn.Checked;
			ClearDrawImages();
			// In current-image mode no thumbnails are listed. The flattened work-area image is
			// shown as the list's background, and a single empty-string entry in DrawImages stands
			// for that image.
			if(this.m_workArea != null && curImageBtn.Checked)
			{
				customListView.Scrollable = false;
				Image img = this.m_workArea.CreateFlatImage();
				customListView.BackgroundImage = img;
				customListView.ClearItems();
				
				if(img != null)
				{
					DrawImages.Add("");
				}
			}
			else
			{
				customListView.BackgroundImage = null;
			}
		}

		internal bool AllImages
		{
			get{ return this.allImagesBtn.Checked;}
		}

		internal bool PrintRecommendations
		{
			get{ return this.recomCheck.Checked;}
		}

		internal bool CurrentImage
		{
			get{ return curImageBtn.Checked;}
		}

		internal bool FromCatalog
		{
			get{ return selCatalogBtn.Checked;}
		}

		/// <summary>
		/// OnWizardNext refuses to continue when this is set but recommendations are not.
		/// </summary>
		internal bool NoFace
		{
			get{ return this.noFaceBtn.Checked;}
		}

		/// <summary>
		/// Checking "All images" rebuilds the thumbnails from the project. Any other change just
		/// drops the background and resets the select-all toggle.
		/// </summary>
		private void allImages_CheckedChanged(object sender, System.EventArgs e)
		{
			ClearDrawImages();
			catalogTextBox.Enabled = selCatalogBtn.Checked;
			selAllBtn.Enabled = selCatalogBtn.Checked || allImagesBtn.Checked;
			browseBtn.Enabled = selCatalogBtn.Checked;

			if(this.m_workArea != null && allImagesBtn.Checked)
			{
				customListView.Scrollable = true;
				IniListViewFromProject();
			}
			else
			{
				customListView.BackgroundImage = null;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.BO_SELECTALL);
				selAllBtn.Tag = 1;
			}

		}

		/// <summary>
		/// Color.Empty means unset; the gradient is painted only when both colours are set.
		/// </summary>
		private System.Drawing.Color m_startColor = Color.Empty;
		private System.Drawing.Color m_endColor = Color.Empty;


		/// <summary>
		/// Setting a different colour repaints the control; setting the same value does nothing.
		/// </summary>
		public System.Drawing.Color StartColor
		{
			get{return m_startColor;}
			set
			{
				if(m_startColor != value)
				{
					m_startColor = value;
					Invalidate();
				}
			}
		}

		public System.Drawing.Color EndColor
		{
			get{return m_endColor;}
			set
			{
				if(m_endColor != value)
				{
					m_endColor = value;
					Invalidate();
				}
			}
		}

		#region Gradient methods

		/// <summary>
		/// Fills the whole client size with a left-to-right gradient from StartColor to EndColor.
		/// If either colour is unset, normal background painting is used.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			if(StartColor != Color.Empty && EndColor != Color.Empty)
			{
				Rectangle rc = new Rectangle(new Point(0,0), this.Size);
				LinearGradientBrush gradient = new LinearGradientBrush(rc, StartColor, EndColor, LinearGradientMode.Horizontal);
				pe.Graphics.FillRectangle(gradient, rc);
			}
			else
				base.OnPaintBackground(pe);
		}
		#endregion

		/// <summary>
		/// Catalog mode loads thumbnails from the folder in the edit box, and only when a work area
		/// exists. Any other state resets the background and the select-all toggle.
		/// </summary>
		private void selCatalogBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.m_workArea != null && selCatalogBtn.Checked)
			{
				customListView.Scrollable = true;
				IniListViewFromCatalog();
			}
			else
			{
				customListView.BackgroundImage = null;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.BO_SELECTALL);
				selAllBtn.Tag = 1;
			}

		}

		#region Methods for fill out the images list

		/// <summary>
		/// Entries read by the print side: an empty string stands for the current flattened image,
		/// a decimal string is a thumbnail index in all-images mode, and a full file path is used
		/// in catalog mode.
		/// </summary>
		public System.Collections.ArrayList DrawImages
		{
			get{	return m_images;}
			set{	m_images = value;}
		}
		
		/// <summary>
		/// A wait dialog is shown, and DoEvents lets it paint before loading starts. Thumbnails are
		/// added in a fixed order: the flattened work area first (only if it has objects), then
		/// each snapshot item that has an image. Indices stored later in DrawImages refer to this
		/// order.
		/// </summary>
		private void IniListViewFromProject()
		{
			customListView.ClearItems();
			ClearDrawImages();
			WaitDlg infoDlg = new WaitDlg();
			infoDlg.Owner = this.FindForm();
			infoDlg.InfoText = m_localizer.GetString(XmlNodes.BO_LOADINGIMAGES);
			infoDlg.Show();
			Application.DoEvents();
			
			if(m_workArea.HasObjects)
			{
				customListView.AddItem(m_workArea.CreateFlatImage(), "", Size.Empty);
			}
			
			SnapShot ss = SnapShot.Instance;
			if(ss != null)
			{
				for(int i = 0; i < ss.Items.Count; i++)
				{
					if(ss.Items[i] is SnapShotItem)
					{
						SnapShotItem item = ss.Items[i] as SnapShotItem;
						if(item.Image != null)
						{
							customListView.AddItem(item.Image, "", Size.Empty);
						}
					}
				}
			}
			
			infoDlg.Close();
		}

		/// <summary>
		/// If the folder does not exist, the method returns before anything is cleared, so the old
		/// thumbnails stay. Each file's name is kept as the item hint; OnWizardNext joins it back
		/// onto the folder path.
		/// </summary>
		private void IniListViewFromCatalog()
		{
			string strCatalog = this.catalogTextBox.Text;
			DirectoryInfo di = new DirectoryInfo(strCatalog);
			if(!di.Exists)
			{
				return;
			}
			customListView.ClearItems();
			ClearDrawImages();

			FileInfo[] files = di.GetFiles();
			WaitDlg infoDlg = new WaitDlg();
			infoDlg.Owner = this.FindForm();
			infoDlg.InfoText = m_localizer.GetString(XmlNodes.BO_LOADINGIMAGES);
			infoDlg.Show();
			Application.DoEvents();
			foreach (FileInfo fi in files)
			{
				// Files for which the loader returns null are skipped. Every loaded image is
				// disposed right after being added.
				Image img = HMImageLoader.ImageFromFile(fi.FullName);
				try
				{
					if(img != null)
					{
						customListView.AddItem(img, "", Size.Empty, fi.Name);
					}
				}
				finally
				{
					if(img != null)
						img.Dispose();
				}
			}
			infoDlg.Close();
		}
		#endregion

		#region Properties of printer

		public System.Drawing.Printing.PrintDocument PrintDocument
		{
			get{	return this.printDocument;}
		}
		#endregion

		/// <summary>
		/// Refreshes the preview background only while the page is visible and in current-image
		/// mode. DrawImages is cleared because OnWizardNext rebuilds it anyway.
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, System.EventArgs args)
		{
			if(this.m_workArea != null && curImageBtn.Checked && Visible)
			{
				Image img = this.m_workArea.CreateFlatImage();
				this.customListView.BackgroundImage = img;
				ClearDrawImages();
			}
		}

		private void workArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			workArea_ActiveLayerChanged(sender, System.EventArgs.Empty);
		}

		private void ClearDrawImages()
		{
			DrawImages.Clear();
		}

		#region Process of Install printer
		/// <summary>
		/// Set and cleared on the worker thread around the wizard's run. It blocks a second launch
		/// and tells Dispose to kill a running wizard.
		/// </summary>
		private bool m_bInstallPrnStarted = false;
		/// <summary>
		/// The process runs on a background worker because WaitForExit would otherwise block the UI
		/// thread until the wizard closes.
		/// </summary>
		private void prnInstallBtn_Click(object sender, System.EventArgs e)
		{
			if(!m_bInstallPrnStarted)
			{
				BackgroundWorker bkworker = new BackgroundWorker();
				bkworker.DoWork += new DoWorkEventHandler(bkworker_DoWork);
				bkworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkworker_RunWorkerCompleted);
				bkworker.RunWorkerAsync();
			}
		}

		/// <summary>
		/// BackgroundWorker raises this on the thread that started it, so touching the combo is
		/// allowed here. The printer list is rebuilt with the default preselected, and the combo is
		/// disabled when no printers remain.
		/// </summary>
		private void bkworker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			printersCombo.Items.Clear();
			printersCombo.Enabled = PrinterSettings.InstalledPrinters.Count > 0;
	
			PrinterSettings printSettings = new PrinterSettings();
			for(int i = 0; i < PrinterSettings.InstalledPrinters.Count; i++)
			{
				string printerName = PrinterSettings.InstalledPrinters[i];
				printersCombo.Items.Add(printerName);
				if(printSettings.PrinterName == printerName){printersCombo.SelectedIndex = i;}
			}
			printersCombo.Invalidate();
		}

		private void bkworker_DoWork(object sender, DoWorkEventArgs e)
		{
			m_bInstallPrnStarted = true;
			installPrnProc.Start();
			installPrnProc.WaitForExit();
			m_bInstallPrnStarted = false;
		}
		#endregion

		#region Localize method
		/// <summary>
		/// Stores the localizer that other handlers use for their strings, then applies skins,
		/// texts and hints. Any exception is swallowed, so a failure midway leaves the remaining
		/// controls unlocalized.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				if(localizer == null){	return;}
				Cursor = HMCursors.DefaultCursor;
				m_localizer = localizer;
				this.browseBtn.NormalSkin = localizer.GetImage(XmlNodes.BO_BROWSEBTN);
				this.browseBtn.ActiveSkin = localizer.GetImage(XmlNodes.BO_BROWSEBTN, XmlAttributes.ActiveBitmap);
				this.browseBtn.PressedSkin = localizer.GetImage(XmlNodes.BO_BROWSEBTN, XmlAttributes.PressedBitmap);

				this.prnInstallBtn.NormalSkin = localizer.GetImage(XmlNodes.BO_PRNINSTALLBTN);
				this.prnInstallBtn.ActiveSkin = localizer.GetImage(XmlNodes.BO_PRNINSTALLBTN, XmlAttributes.ActiveBitmap);
				this.prnInstallBtn.PressedSkin = localizer.GetImage(XmlNodes.BO_PRNINSTALLBTN, XmlAttributes.PressedBitmap);
				prnInstallBtn.Text = localizer.GetString(XmlNodes.BO_PRNINSTALLBTN);

				this.prnOptionsBtn.NormalSkin = localizer.GetImage(XmlNodes.BO_PRNOPTIONSBTN);
				this.prnOptionsBtn.ActiveSkin = localizer.GetImage(XmlNodes.BO_PRNOPTIONSBTN, XmlAttributes.ActiveBitmap);
				this.prnOptionsBtn.PressedSkin = localizer.GetImage(XmlNodes.BO_PRNOPTIONSBTN, XmlAttributes.PressedBitmap);
				prnOptionsBtn.Text = localizer.GetString(XmlNodes.BO_PRNOPTIONSBTN);

				this.logoOptionsBtn.NormalSkin = localizer.GetImage(XmlNodes.BO_LOGOOPTIONSBTN);
				this.logoOptionsBtn.ActiveSkin = localizer.GetImage(XmlNodes.BO_LOGOOPTIONSBTN, XmlAttributes.ActiveBitmap);
				this.logoOptionsBtn.PressedSkin = localizer.GetImage(XmlNodes.BO_LOGOOPTIONSBTN, XmlAttributes.PressedBitmap);
				logoOptionsBtn.Text = localizer.GetString(XmlNodes.BO_LOGOOPTIONSBTN);

				this.selAllBtn.NormalSkin = localizer.GetImage(XmlNodes.BO_SELECTALL);
				this.selAllBtn.ActiveSkin = localizer.GetImage(XmlNodes.BO_SELECTALL, XmlAttributes.ActiveBitmap);
				this.selAllBtn.PressedSkin = localizer.GetImage(XmlNodes.BO_SELECTALL, XmlAttributes.PressedBitmap);

				toolTip.SetToolTip(this.browseBtn, localizer.GetHint(XmlNodes.BO_BROWSEBTN));
				toolTip.SetToolTip(this.prnInstallBtn, localizer.GetHint(XmlNodes.BO_PRNINSTALLBTN));
				toolTip.SetToolTip(this.prnOptionsBtn, localizer.GetHint(XmlNodes.BO_PRNOPTIONSBTN));
				toolTip.SetToolTip(this.logoOptionsBtn, localizer.GetHint(XmlNodes.BO_LOGOOPTIONSBTN));

				selAllBtn.Text = localizer.GetString(XmlNodes.BO_SELECTALL);
				toolTip.SetToolTip(this.selAllBtn, localizer.GetHint(XmlNodes.BO_SELECTALL));

				curImageBtn.Text = localizer.GetString(XmlNodes.BO_CURIMAGE);
				toolTip.SetToolTip(this.curImageBtn, localizer.GetHint(XmlNodes.BO_CURIMAGE));
				
				allImagesBtn.Text = localizer.GetString(XmlNodes.BO_ALLIMAGES);
				toolTip.SetToolTip(this.allImagesBtn, localizer.GetHint(XmlNodes.BO_ALLIMAGES));

				noFaceBtn.Text = localizer.GetString(XmlNodes.BO_NOTUSINGFACE);
				toolTip.SetToolTip(this.noFaceBtn, localizer.GetHint(XmlNodes.BO_NOTUSINGFACE));
				
				selCatalogBtn.Text = localizer.GetString(XmlNodes.BO_FROMSELCATALOG);
				toolTip.SetToolTip(this.selCatalogBtn, localizer.GetHint(XmlNodes.BO_FROMSELCATALOG));
				
				howPrnLabel.Text = localizer.GetString(XmlNodes.BO_SELECTPRINTER);
				selPaperLabel.Text = localizer.GetString(XmlNodes.BO_SELECTPAPER);
				instPrinterLabel.Text = localizer.GetString(XmlNodes.BO_INSTALLPRINTER);
				// The logo checkbox gets its text only when the logo-options item is configured as
				// visible; otherwise it is hidden.
				if(HMHelper.ItemIsVisible(XmlNodes.BO_LOGOOPTIONSBTN))
				{
					prnLogoChk.Text = localizer.GetString(XmlNodes.BO_PRINT_IMAGE_ID);
				}
				else
				{
					prnLogoChk.Hide();
				}
				recomCheck.Text = localizer.GetString(XmlNodes.BO_PRNRECOMS);

				customListView.Localize(localizer);
				customListView.ThumbBackImage = localizer.GetImage(XmlNodes.BO_THUMBVIEWTHUMBITEM);
				customListView.ThumbBackActiveImage = localizer.GetImage(XmlNodes.BO_THUMBVIEWTHUMBITEM, XmlAttributes.ActiveBitmap);
				customListView.ThumbBackDownImage = localizer.GetImage(XmlNodes.BO_THUMBVIEWTHUMBITEM, XmlAttributes.PressedBitmap);
			}
			catch(Exception){}
		}
		#endregion

		/// <summary>
		/// Acts only when an item is selected and the combo can take focus. An invalid printer
		/// triggers a warning and reverts to the document's current printer. If that name is not in
		/// the list, FindStringExact returns -1, which re-enters this handler with no selection and
		/// does nothing.
		/// </summary>
		private void printersCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(printersCombo.SelectedIndex != -1 && this.CanFocus)
			{
				try
				{
					PrinterSettings printSettings = new PrinterSettings();
					printSettings.PrinterName = printersCombo.SelectedItem.ToString();
					if(printSettings.IsValid)
					{
						printDocument.PrinterSettings.PrinterName = printersCombo.SelectedItem.ToString();
						toolTip.SetToolTip(printersCombo, printersCombo.SelectedItem.ToString());
					}
					else
					{
						MessageShower.ShowWarningOK(m_localizer.GetString(XmlNodes.BO_NOCANCELPRN));
						printersCombo.SelectedIndex = printersCombo.FindStringExact(printDocument.PrinterSettings.PrinterName);
					}
					
				}
				catch(Exception exc)
				{
					MessageShower.ShowInformOK(exc.Message);
				}
			}
		}

		#region Check properties about printers
		/// <summary>
		/// True at the first installed printer whose settings are valid; false when none is valid
		/// or none is installed.
		/// </summary>
		static internal bool SystemHasValidPrinters
		{
			get
			{
				foreach(string printerName in PrinterSettings.InstalledPrinters)
				{
					PrinterSettings printSettings = new PrinterSettings();
					printSettings.PrinterName = printerName;
					if(printSettings.IsValid)
					{
						return true;
					}
				}
				return false;
			}
		}
		#endregion

		#region Implementation of IWizardPage
		/// <summary>
		/// Returns -1 after a warning when no valid printer exists or when no-face is chosen
		/// without recommendations; otherwise it returns 0. With a work area present, DrawImages is
		/// rebuilt from the chosen mode.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			if(!SystemHasValidPrinters)
			{
				MessageShower.ShowWarningOK(Localizer.Instance.GetString(XmlNodes.BO_NOINSTPRINT));
				return -1;
			}
			if(this.NoFace && this.PrintRecommendations == false)
			{
				MessageShower.ShowWarningOK(Localizer.Instance.GetString(XmlNodes.BO_REQNOFACERECOM));
				return -1;
			}
			if(m_workArea != null)
			{
				ClearDrawImages();
				if(this.NoFace)
				{
					customListView.ClearItems();
				}
				// In current-image mode the background gets a copy of the flattened image
				// resampled to the list's size. The single empty-string entry is added only if a
				// flattened image was produced.
				if(curImageBtn.Checked)
				{
					Image img = m_workArea.CreateFlatImage();
					customListView.BackgroundImage = PrivaVio.Core.DrawHelper.GetResampleThumb(img, customListView.Size);
					if(img != null)
						DrawImages.Add("");
				}
				else
				{
					// For example, in all-images mode with items 0 and 2 checked, DrawImages
					// becomes "0" and "2". In catalog mode, a checked item with hint a.jpg in
					// folder D adds D\a.jpg, but only if that file exists.
					for(int i = 0; i < customListView.ThumbsCount; i++)
					{
						if(customListView.IsChecked(i))
						{
							if(this.allImagesBtn.Checked)
							{
								DrawImages.Add(i.ToString());
							}
							else
							{
								string strName = this.catalogTextBox.Text + @"\" + customListView.GetItemHint(i);
								if(File.Exists(strName))
								{
									DrawImages.Add(strName);
								}
							}
						}
					}
				}
			}
			return 0;
		}
		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}
		/// <summary>
		/// Re-runs the active mode's handler each time the page is shown, so the preview and the
		/// project thumbnails reflect the current work area and snapshots.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			if(PrinterSettings.InstalledPrinters.Count == 0)
			{
				printersCombo.Items.Clear();
				printersCombo.Enabled = false;
			}

			if(curImageBtn.Checked)
			{
				curImageBtn_CheckedChanged(this, System.EventArgs.Empty);
			}

			if(this.allImagesBtn.Checked)
			{
				customListView.BackgroundImage = null;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.BO_SELECTALL);
				selAllBtn.Tag = 1;
				allImages_CheckedChanged(this, System.EventArgs.Empty);
			}
		}
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}
		#endregion

		/// <summary>
		/// The Tag is the toggle. When it is non-null, the click selects all, nulls the Tag and
		/// relabels the button; when it is null, the click clears all and sets it back to 1.
		/// Tracing from Tag = 1: the first click checks every thumbnail, the second unchecks them.
		/// </summary>
		private void selAllBtn_Click(object sender, System.EventArgs e)
		{
			if(selAllBtn.Tag != null)
			{
				selAllBtn.Tag = null;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.BO_UNSELECTALL);
			}
			else
			{
				selAllBtn.Tag = 1;
				selAllBtn.Text = m_localizer.GetString(XmlNodes.BO_SELECTALL);
			}
			for(int i = 0; i < customListView.ThumbsCount; i++)
			{
				customListView.CheckItem(i, selAllBtn.Tag == null);
			}
		}

		private void catalogTextBox_Load(object sender, System.EventArgs e)
		{
		
		}

		private void prnLogoBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			logoOptionsBtn.Enabled = prnLogoChk.Checked;
		}

		/// <summary>
		/// Logo layout is static, so the options dialog, the position preference and the drawing
		/// code all share one setting for every page instance.
		/// </summary>
		internal static bool LogoInHeader = false;
		internal static HorizontalAlignment LogoAlignment = HorizontalAlignment.Center;
		internal static bool LogoAboveText = true;

		/// <summary>
		/// The alignment checks run centre, right, left, so if more than one were checked, the
		/// later check wins.
		/// </summary>
		private void logoOptionsBtn_Click(object sender, System.EventArgs e)
		{
			LogoOptDlg lopDlg = new LogoOptDlg();
			lopDlg.PrintDocument = this.PrintDocument;
			lopDlg.Localize(m_localizer);
			if(lopDlg.ShowDialog(this.FindForm()) == DialogResult.OK)
			{
				if(lopDlg.centerBtn.Checked){LogoAlignment = HorizontalAlignment.Center;}
				if(lopDlg.rightBtn.Checked){LogoAlignment = HorizontalAlignment.Right;}
				if(lopDlg.leftBtn.Checked){LogoAlignment = HorizontalAlignment.Left;}
				LogoInHeader = lopDlg.headerBtn.Checked;
				LogoAboveText = lopDlg.logoAboveChk.Checked;
			}
			lopDlg.Dispose();
		}

		/// <summary>
		/// Builds a 542×102 rich text box from the stored header RTF. A stored position of HEADER
		/// or FOOTER (any case) overrides LogoInHeader; any other value leaves it as it is. If
		/// drawing throws, the unchanged margin bounds are returned, so printing continues without
		/// the header.
		/// </summary>
		internal Rectangle PrintLogoWithText(PrintPageEventArgs e, bool isPreview)
		{
			RichTextBoxPrintCtrl rtb = new RichTextBoxPrintCtrl();
			rtb.Size = new Size(542, 102);
			object hdTxtObj = Preferencer.Instance.GetAttribute(XmlNodes.BO_HEADERRICHEDIT, XmlAttributes.Text);
			if(hdTxtObj != null)
			{
				rtb.Rtf = hdTxtObj.ToString();
			}
			object logoPath = Preferencer.Instance.GetAttribute(XmlNodes.LOGOPRN_LOGOPATH, XmlAttributes.Text);
			object logoPos = Preferencer.Instance.GetAttribute(XmlNodes.LOGOPRN_LOGOPOS, XmlAttributes.Text);
			
			if(logoPos != null)
			{
				string strPos = logoPos.ToString().ToUpper();
				if(strPos == "HEADER")
					LogoInHeader = true;
				else if(strPos == "FOOTER")
					LogoInHeader = false;
			}
			Image logoImage = null;
			if(logoPath != null && logoPath.ToString().Trim() != string.Empty && File.Exists(logoPath.ToString()))
			{
				logoImage = System.Drawing.Image.FromFile(logoPath.ToString());
			}
			try
			{
				Rectangle margin = PrintLogoWithText(e, rtb, logoImage, isPreview);
				rtb.Dispose();
				if(logoImage != null)
					logoImage.Dispose();
				return margin;
			}
			catch(Exception)
			{
				return e.MarginBounds;
			}
		}

		/// <summary>
		/// For a footer, curYPos is the logo's bottom edge, so the height is subtracted. Centring
		/// example: left 39, width 772 and a 200-wide image give x = 39 + 286 = 325.
		/// </summary>
		private void DrawLogo(PrintPageEventArgs e, float curYPos, Image img, bool isPreview)
		{
			if(img != null)
			{
				float x = e.MarginBounds.Left;
				float y = LogoInHeader? curYPos : curYPos - img.Height;
				if(LogoAlignment == HorizontalAlignment.Center)
				{
					x = e.MarginBounds.Left + (e.MarginBounds.Width - img.Width) / 2;
				}
				if(LogoAlignment == HorizontalAlignment.Right)
				{
					x = e.MarginBounds.Right - img.Width;
				}
				// The image is composited onto a white 32-bit RGB bitmap so transparent areas
				// print white. Then a source rectangle inset by one pixel on every side is
				// stretched to the full image size.
				Bitmap bitmap = new Bitmap(img.Width, img.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				Graphics gr = Graphics.FromImage(bitmap);
				try
				{
					gr.FillRectangle(Brushes.White, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
					gr.DrawImage(img, 0, 0, bitmap.Width, bitmap.Height);
				}
				finally
				{
					if(gr != null)
						gr.Dispose();
				}
				e.Graphics.DrawImage(bitmap, new Rectangle((int)x, (int)y, img.Width, img.Height), new Rectangle(1, 1, img.Width-2, img.Height-2), GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// Returns the margin bounds unchanged when "Print logo" is unchecked. Otherwise it shrinks
		/// the content area by the logo height plus the text height, read from rtpSize after the
		/// first Print call. Example: top 39, height 1022, logo 100 and text 60 give top 199 and
		/// height 862 for a header, or top 39 and height 862 for a footer.
		/// </summary>
		private Rectangle PrintLogoWithText(PrintPageEventArgs e, RichTextBoxPrintCtrl richTextBox, Image logoImage, bool isPreview)
		{
			if(prnLogoChk.Checked == false)
			{
				return e.MarginBounds;
			}
			// These variables declare the region to print text into.
			float topMargin = e.MarginBounds.Top;
			float bottomMargin = e.MarginBounds.Bottom;

			float curYPos = topMargin;
			object logoPath = Preferencer.Instance.GetAttribute(XmlNodes.LOGOPRN_LOGOPATH, XmlAttributes.Text);

			Rectangle textMargin = e.MarginBounds;
			RectangleF rtpSize = System.Drawing.RectangleF.Empty;
			if(richTextBox.Text.Trim() != string.Empty)
			{
				richTextBox.Print(0, richTextBox.TextLength, e, textMargin, false, out rtpSize);
			}
			Image logoImg = null;
			Size picSize = Size.Empty;
			try
			{
				if(logoPath != null && logoPath.ToString().Trim() != string.Empty && File.Exists(logoPath.ToString()))
				{
					logoImg = System.Drawing.Image.FromFile(logoPath.ToString());
					picSize.Width = logoImg.Width;
					picSize.Height = logoImg.Height;
				}
			}
			catch(Exception){}
			if(LogoInHeader)
			{
				textMargin = new Rectangle(textMargin.Left, textMargin.Top + picSize.Height + (int)rtpSize.Height,
					textMargin.Width, textMargin.Height - picSize.Height - (int)rtpSize.Height);
			}
			if(!LogoInHeader)
			{
				textMargin = new Rectangle(textMargin.Left, textMargin.Top, textMargin.Width, textMargin.Height - (int)rtpSize.Height - picSize.Height);
			}
			// Logo above text: in a header the logo sits at the top with the text under it. In a
			// footer the text starts at bottom minus text height, and the logo ends just above it.
			if(LogoAboveText)
			{
				curYPos = LogoInHeader? topMargin : bottomMargin - rtpSize.Height;

				DrawLogo(e, curYPos, logoImg, isPreview);

				if(richTextBox.Text.Trim() != string.Empty)
				{
					int nextChar = 0;
					Rectangle margin = new Rectangle(textMargin.Left, (int)curYPos + (LogoInHeader? picSize.Height : 0), textMargin.Width, (int)rtpSize.Height);
					// Each pass measures and then prints from nextChar, moving the rectangle down
					// by the measured height, until Print reports that every character has been
					// printed.
					do
					{
						RectangleF rtbSize = new RectangleF();
						richTextBox.Print(nextChar, richTextBox.TextLength, e, margin, false, out rtbSize);
						nextChar = richTextBox.Print(nextChar, richTextBox.TextLength, e, margin);
						margin.Offset(0, (int)rtbSize.Height);
					}
					while(nextChar < richTextBox.TextLength);
				}
			}
			else
			{
				// Text above logo: in a header the text is at the top and the logo below it. In a
				// footer the text starts at bottom minus logo and text height, and the logo's
				// bottom edge is the bottom margin.
				curYPos = LogoInHeader? topMargin : bottomMargin - picSize.Height - rtpSize.Height;

				if(richTextBox.Text.Trim() != string.Empty)
				{
					int nextChar = 0;
					Rectangle margin = new Rectangle(textMargin.Left, (int)curYPos, textMargin.Width, (int)rtpSize.Height);
					do
					{
						RectangleF rtbSize = new RectangleF();
						richTextBox.Print(nextChar, richTextBox.TextLength, e, margin, false, out rtbSize);
						nextChar = richTextBox.Print(nextChar, richTextBox.TextLength, e, margin);
						margin.Offset(0, (int)rtbSize.Height);
					}
					while(nextChar < richTextBox.TextLength);
				}

				DrawLogo(e, LogoInHeader? curYPos+rtpSize.Height:bottomMargin, logoImg, isPreview);
			}
			
			if(logoImg != null)
				logoImg.Dispose();
			return textMargin;
		}

		private void workArea_ScrollEvent(object sender, System.EventArgs e)
		{
			workArea_ActiveLayerChanged(sender, System.EventArgs.Empty);
		}

		private void workArea_AlignScrolls(object sender, System.EventArgs e)
		{
			workArea_ActiveLayerChanged(sender, System.EventArgs.Empty);
		}

		#region Defines
		/// <summary>
		/// Mirrors the Win32 DEVNAMES header: character offsets to the driver, device and
		/// output-port names, followed by a flags word.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)] 
		private struct DEVNAMES 
		{
			public short dnDriverOffset;
			public short dnDeviceOffset;
			public short dnOutputOffset;
			public short dnDefault;
		}

		#endregion

	}

}
