/*
 * Runs a borderless dialog for a printed logo block: an image file placed in the page header or
 * footer, aligned left, center or right, with rich text above or below it. Localize fills the
 * skins, labels and font combos and loads saved RTF into the editor. Load then restores placement,
 * alignment and the logo path from Preferencer, and the OK click writes them back. The preview
 * renders a private PrintDocument whose PrintPage calls PrintLogoWithText; that method is
 * internal, so other printing code can draw the same block and get back the body rectangle left
 * over. The editor and the toolbar combos feed each other: a selection change updates the combos,
 * and a committed combo change reformats the selection and redraws the preview.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Bradanor.PrivaVio.Panels;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Print {
	public partial class LogoOptDlg: FadeForm, ILocalizable {
		/// <summary>
		/// Outer panel that fills the form; it and the title label forward mouse events to the drag
		/// handlers.
		/// </summary>
		private GradientPanel				gradientPanel;
		private SkinButton					cancelBtn;
		private SkinButton					okBtn;
		private System.Windows.Forms.ToolTip	toolTip;
		private SkinButton					closeBtn;
		internal SkinRadioButton			footerBtn;
		internal SkinRadioButton			headerBtn;
		private SkinLabel					headerlabel;
		/// <summary>
		/// Inner panel holding the text toolbar and the rich text box.
		/// </summary>
		private GradientPanel				gradientPanel1;
		internal SkinRadioButton			centerBtn;
		internal SkinRadioButton			leftBtn;
		private SkinLabel					selAlignmentLabel;
		internal SkinRadioButton			rightBtn;
		/// <summary>
		/// Shows the page that PrintLogoWithText builds, at zoom 0.2.
		/// </summary>
		private HMPrintPreviewControl		printPreview;
		/// <summary>
		/// Holds the text printed with the logo; OK saves its RTF.
		/// </summary>
		internal RichTextBoxPrintCtrl		richTextBox;
		private SkinCombo					fontFamilyCombo;
		private SkinCombo					sizeCombo;
		/// <summary>
		/// Its items are CheckBoxes for Regular, Bold, Italic, Underline and Strikeout, in that
		/// order, added by Localize.
		/// </summary>
		private CheckComboBox				fontStyleCombo;
		/// <summary>
		/// Screen cursor position at the last drag step; Point.Empty while no drag is active.
		/// </summary>
		private System.Drawing.Point		m_prevPoint = Point.Empty;
		/// <summary>
		/// Created on the first color click and reused afterwards.
		/// </summary>
		private ColorPickerDlg				colorDialog;
		private SkinButton					colorBtn;
		/// <summary>
		/// Its items are CheckBoxes for Left, Center and Right, added by Localize.
		/// </summary>
		private CheckComboBox				textAlign;
		/// <summary>
		/// SynchronizingObject is the rich text box, so Elapsed is raised on that control's thread.
		/// </summary>
		private System.Timers.Timer			timer;
		internal SkinCheckbox				logoAboveChk;
		private SkinButton					browseBtn;
		/// <summary>
		/// File dialog with a PreviewPane on its right, opened by the browse button.
		/// </summary>
		private ExOpenFileDialog			openDlg;
		/// <summary>
		/// Holds the logo image path that PrintLogoWithText and OK read.
		/// </summary>
		private SkinEdit					logoTextBox;
		private SkinLabel					selPlaceLabel;
		private SkinGroupBox				placementBox;
		private SkinGroupBox				alignmentBox;
		private System.ComponentModel.IContainer	components;

		/// <summary>
		/// InitializeComponent adds no combo items. Until Localize runs, the font and alignment
		/// combos stay empty and UpdateFontInRich returns false.
		/// </summary>
		public LogoOptDlg() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The container holds the tool tip.
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( LogoOptDlg ) );
			this.gradientPanel = new GradientPanel();
			this.gradientPanel1 = new GradientPanel();
			this.textAlign = new CheckComboBox();
			this.colorBtn = new SkinButton();
			this.fontStyleCombo = new CheckComboBox();
			this.sizeCombo = new SkinCombo();
			this.fontFamilyCombo = new SkinCombo();
			this.richTextBox = new RichTextBoxPrintCtrl();
			this.alignmentBox = new SkinGroupBox();
			this.rightBtn = new SkinRadioButton();
			this.centerBtn = new SkinRadioButton();
			this.leftBtn = new SkinRadioButton();
			this.selAlignmentLabel = new SkinLabel();
			this.placementBox = new SkinGroupBox();
			this.footerBtn = new SkinRadioButton();
			this.headerBtn = new SkinRadioButton();
			this.selPlaceLabel = new SkinLabel();
			this.logoAboveChk = new SkinCheckbox();
			this.logoTextBox = new SkinEdit();
			this.browseBtn = new SkinButton();
			this.closeBtn = new SkinButton();
			this.headerlabel = new SkinLabel();
			this.cancelBtn = new SkinButton();
			this.okBtn = new SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip( this.components );
			this.timer = new System.Timers.Timer();
			this.openDlg = new ExOpenFileDialog();
			this.printPreview = new HMPrintPreviewControl();
			this.gradientPanel.SuspendLayout();
			this.gradientPanel1.SuspendLayout();
			( ( ISupportInitialize )( this.textAlign ) ).BeginInit();
			( ( ISupportInitialize )( this.colorBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.fontStyleCombo ) ).BeginInit();
			( ( ISupportInitialize )( this.sizeCombo ) ).BeginInit();
			( ( ISupportInitialize )( this.fontFamilyCombo ) ).BeginInit();
			( ( ISupportInitialize )( this.alignmentBox ) ).BeginInit();
			this.alignmentBox.SuspendLayout();
			( ( ISupportInitialize )( this.rightBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.centerBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.leftBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.selAlignmentLabel ) ).BeginInit();
			( ( ISupportInitialize )( this.placementBox ) ).BeginInit();
			this.placementBox.SuspendLayout();
			( ( ISupportInitialize )( this.footerBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.headerBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.selPlaceLabel ) ).BeginInit();
			( ( ISupportInitialize )( this.logoAboveChk ) ).BeginInit();
			( ( ISupportInitialize )( this.browseBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.closeBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.headerlabel ) ).BeginInit();
			( ( ISupportInitialize )( this.cancelBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.okBtn ) ).BeginInit();
			( ( ISupportInitialize )( this.timer ) ).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.BackColor = System.Drawing.SystemColors.Control;
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add( this.gradientPanel1 );
			this.gradientPanel.Controls.Add( this.alignmentBox );
			this.gradientPanel.Controls.Add( this.placementBox );
			this.gradientPanel.Controls.Add( this.logoTextBox );
			this.gradientPanel.Controls.Add( this.browseBtn );
			this.gradientPanel.Controls.Add( this.closeBtn );
			this.gradientPanel.Controls.Add( this.printPreview );
			this.gradientPanel.Controls.Add( this.headerlabel );
			this.gradientPanel.Controls.Add( this.cancelBtn );
			this.gradientPanel.Controls.Add( this.okBtn );
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 235 ) ), ( (System.Byte)( 230 ) ), ( (System.Byte)( 221 ) ) );
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point( 0, 0 );
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = ( Bradanor.PrivaVio.Gui.ShadowStyle )( 1 );
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size( 576, 479 );
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 149 ) ), ( (System.Byte)( 52 ) ), ( (System.Byte)( 63 ) ) );
			this.gradientPanel.TabIndex = 13;
			this.gradientPanel.VerticalScroll = false;
			this.gradientPanel.MouseMove += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseMove );
			this.gradientPanel.MouseDown += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseDown );
			this.gradientPanel.MouseUp += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseUp );
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.gradientPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.gradientPanel1.Caption = "";
			this.gradientPanel1.Controls.Add( this.textAlign );
			this.gradientPanel1.Controls.Add( this.colorBtn );
			this.gradientPanel1.Controls.Add( this.fontStyleCombo );
			this.gradientPanel1.Controls.Add( this.sizeCombo );
			this.gradientPanel1.Controls.Add( this.fontFamilyCombo );
			this.gradientPanel1.Controls.Add( this.richTextBox );
			this.gradientPanel1.CornerRadius = 10;
			this.gradientPanel1.EndColor = System.Drawing.SystemColors.ButtonFace;
			this.gradientPanel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel1.HorizontalScroll = false;
			this.gradientPanel1.InnerShadow = false;
			this.gradientPanel1.Location = new System.Drawing.Point( 8, 280 );
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel1.ShadowStyle = ( Bradanor.PrivaVio.Gui.ShadowStyle )( 1 );
			this.gradientPanel1.ShowShadow = true;
			this.gradientPanel1.Size = new System.Drawing.Size( 560, 156 );
			this.gradientPanel1.StartColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 149 ) ), ( (System.Byte)( 52 ) ), ( (System.Byte)( 63 ) ) );
			this.gradientPanel1.TabIndex = 158;
			this.gradientPanel1.VerticalScroll = false;
			// 
			// textAlign
			// 
			this.textAlign.BitwiseValue64 = ( (System.Int64)( 0 ) );
			this.textAlign.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.textAlign.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.textAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.textAlign.DropDownWidth = 50;
			this.textAlign.ExpandButtonNormal = ( (System.Drawing.Image)( resources.GetObject( "textAlign.ExpandButtonNormal" ) ) );
			this.textAlign.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
			this.textAlign.ForeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 16 ) ), ( (System.Byte)( 134 ) ), ( (System.Byte)( 162 ) ) );
			this.textAlign.ItemHeight = 17;
			this.textAlign.Location = new System.Drawing.Point( 337, 6 );
			this.textAlign.Name = "textAlign";
			this.textAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.textAlign.Size = new System.Drawing.Size( 120, 23 );
			this.textAlign.TabIndex = 154;
			this.textAlign.SelectionChangeCommitted += new System.EventHandler( this.fontFamilyCombo_SelectionChangeCommitted );
			this.textAlign.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler( this.textAlign_ItemCheckChanged );
			this.textAlign.DropUp += new System.EventHandler( this.fontFamilyCombo_SelectionChangeCommitted );
			// 
			// colorBtn
			// 
			this.colorBtn.BackColor = System.Drawing.Color.Transparent;
			this.colorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.colorBtn.ForeColor = System.Drawing.Color.White;
			this.colorBtn.Location = new System.Drawing.Point( 461, 5 );
			this.colorBtn.LockResize = false;
			this.colorBtn.Name = "colorBtn";
			this.colorBtn.NormalSkin = ( (System.Drawing.Image)( resources.GetObject( "colorBtn.NormalSkin" ) ) );
			this.colorBtn.Size = new System.Drawing.Size( 90, 30 );
			this.colorBtn.TabIndex = 153;
			this.colorBtn.Text = "Color";
			this.colorBtn.TransparentColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 0 ) ), ( (System.Byte)( 0 ) ), ( (System.Byte)( 64 ) ) );
			this.colorBtn.UseVisualStyleBackColor = false;
			this.colorBtn.Click += new System.EventHandler( this.colorBtn_Click );
			this.colorBtn.MouseLeave += new System.EventHandler( this.okBtn_MouseLeave );
			this.colorBtn.MouseDown += new System.Windows.Forms.MouseEventHandler( this.okBtn_MouseDown );
			this.colorBtn.MouseEnter += new System.EventHandler( this.okBtn_MouseEnter );
			// 
			// fontStyleCombo
			// 
			this.fontStyleCombo.BitwiseValue64 = ( (System.Int64)( 0 ) );
			this.fontStyleCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fontStyleCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.fontStyleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontStyleCombo.DropDownWidth = 50;
			this.fontStyleCombo.ExpandButtonNormal = ( (System.Drawing.Image)( resources.GetObject( "fontStyleCombo.ExpandButtonNormal" ) ) );
			this.fontStyleCombo.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
			this.fontStyleCombo.ForeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 16 ) ), ( (System.Byte)( 134 ) ), ( (System.Byte)( 162 ) ) );
			this.fontStyleCombo.ItemHeight = 17;
			this.fontStyleCombo.Location = new System.Drawing.Point( 224, 6 );
			this.fontStyleCombo.Name = "fontStyleCombo";
			this.fontStyleCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fontStyleCombo.Size = new System.Drawing.Size( 112, 23 );
			this.fontStyleCombo.TabIndex = 15;
			this.fontStyleCombo.SelectionChangeCommitted += new System.EventHandler( this.fontFamilyCombo_SelectionChangeCommitted );
			this.fontStyleCombo.ItemCheckChanged += new System.Windows.Forms.ControlEventHandler( this.fontStyleCombo_ItemCheckChanged );
			this.fontStyleCombo.DropUp += new System.EventHandler( this.fontFamilyCombo_SelectionChangeCommitted );
			// 
			// sizeCombo
			// 
			this.sizeCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.sizeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.sizeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.sizeCombo.DropDownWidth = 5;
			this.sizeCombo.ExpandButtonNormal = ( (System.Drawing.Image)( resources.GetObject( "sizeCombo.ExpandButtonNormal" ) ) );
			this.sizeCombo.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
			this.sizeCombo.ForeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 16 ) ), ( (System.Byte)( 134 ) ), ( (System.Byte)( 162 ) ) );
			this.sizeCombo.ItemHeight = 17;
			this.sizeCombo.Location = new System.Drawing.Point( 160, 6 );
			this.sizeCombo.Name = "sizeCombo";
			this.sizeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.sizeCombo.Size = new System.Drawing.Size( 64, 23 );
			this.sizeCombo.TabIndex = 14;
			this.sizeCombo.SelectionChangeCommitted += new System.EventHandler( this.fontFamilyCombo_SelectionChangeCommitted );
			this.sizeCombo.SelectedIndexChanged += new System.EventHandler( this.fontFamilyCombo_SelectedIndexChanged );
			// 
			// fontFamilyCombo
			// 
			this.fontFamilyCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.fontFamilyCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.fontFamilyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.fontFamilyCombo.DropDownWidth = 240;
			this.fontFamilyCombo.ExpandButtonNormal = ( (System.Drawing.Image)( resources.GetObject( "fontFamilyCombo.ExpandButtonNormal" ) ) );
			this.fontFamilyCombo.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 0 ) ) );
			this.fontFamilyCombo.ForeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 16 ) ), ( (System.Byte)( 134 ) ), ( (System.Byte)( 162 ) ) );
			this.fontFamilyCombo.ItemHeight = 17;
			this.fontFamilyCombo.Location = new System.Drawing.Point( 8, 6 );
			this.fontFamilyCombo.Name = "fontFamilyCombo";
			this.fontFamilyCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fontFamilyCombo.Size = new System.Drawing.Size( 152, 23 );
			this.fontFamilyCombo.TabIndex = 13;
			this.fontFamilyCombo.DrawItem += new System.Windows.Forms.DrawItemEventHandler( this.fontFamilyCombo_DrawItem );
			this.fontFamilyCombo.SelectionChangeCommitted += new System.EventHandler( this.fontFamilyCombo_SelectionChangeCommitted );
			this.fontFamilyCombo.SelectedIndexChanged += new System.EventHandler( this.fontFamilyCombo_SelectedIndexChanged );
			// 
			// richTextBox
			// 
			this.richTextBox.AcceptsTab = true;
			this.richTextBox.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.richTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox.HideSelection = false;
			this.richTextBox.Location = new System.Drawing.Point( 8, 40 );
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.ShowSelectionMargin = true;
			this.richTextBox.Size = new System.Drawing.Size( 542, 106 );
			this.richTextBox.TabIndex = 0;
			this.richTextBox.Text = "";
			this.richTextBox.SelectionChanged += new System.EventHandler( this.richTextBox_SelectionChanged );
			this.richTextBox.TextChanged += new System.EventHandler( this.richTextBox_TextChanged );
			// 
			// alignmentBox
			// 
			this.alignmentBox.BackColor = System.Drawing.Color.Transparent;
			this.alignmentBox.BorderColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 140 ) ), ( (System.Byte)( 75 ) ), ( (System.Byte)( 81 ) ) );
			this.alignmentBox.Controls.Add( this.rightBtn );
			this.alignmentBox.Controls.Add( this.centerBtn );
			this.alignmentBox.Controls.Add( this.leftBtn );
			this.alignmentBox.Controls.Add( this.selAlignmentLabel );
			this.alignmentBox.Location = new System.Drawing.Point( 8, 176 );
			this.alignmentBox.Name = "alignmentBox";
			this.alignmentBox.Size = new System.Drawing.Size( 176, 96 );
			this.alignmentBox.TabIndex = 165;
			// 
			// rightBtn
			// 
			this.rightBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.rightBtn.BackColor = System.Drawing.Color.Transparent;
			this.rightBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rightBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rightBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.rightBtn.ForeColor = System.Drawing.Color.White;
			this.rightBtn.Location = new System.Drawing.Point( 4, 66 );
			this.rightBtn.Name = "rightBtn";
			this.rightBtn.Size = new System.Drawing.Size( 194, 24 );
			this.rightBtn.TabIndex = 155;
			this.rightBtn.Text = "Right";
			this.rightBtn.UseVisualStyleBackColor = false;
			this.rightBtn.CheckedChanged += new System.EventHandler( this.headerBtn_CheckedChanged );
			// 
			// centerBtn
			// 
			this.centerBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.centerBtn.BackColor = System.Drawing.Color.Transparent;
			this.centerBtn.Checked = true;
			this.centerBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.centerBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.centerBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.centerBtn.ForeColor = System.Drawing.Color.White;
			this.centerBtn.Location = new System.Drawing.Point( 4, 44 );
			this.centerBtn.Name = "centerBtn";
			this.centerBtn.Size = new System.Drawing.Size( 194, 24 );
			this.centerBtn.TabIndex = 15;
			this.centerBtn.TabStop = true;
			this.centerBtn.Text = "Center";
			this.centerBtn.UseVisualStyleBackColor = false;
			this.centerBtn.CheckedChanged += new System.EventHandler( this.headerBtn_CheckedChanged );
			// 
			// leftBtn
			// 
			this.leftBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.leftBtn.BackColor = System.Drawing.Color.Transparent;
			this.leftBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.leftBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.leftBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.leftBtn.ForeColor = System.Drawing.Color.White;
			this.leftBtn.Location = new System.Drawing.Point( 4, 20 );
			this.leftBtn.Name = "leftBtn";
			this.leftBtn.Size = new System.Drawing.Size( 194, 24 );
			this.leftBtn.TabIndex = 14;
			this.leftBtn.Text = "Left";
			this.leftBtn.UseVisualStyleBackColor = false;
			this.leftBtn.CheckedChanged += new System.EventHandler( this.headerBtn_CheckedChanged );
			// 
			// selAlignmentLabel
			// 
			this.selAlignmentLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.selAlignmentLabel.BackColor = System.Drawing.Color.Transparent;
			this.selAlignmentLabel.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.selAlignmentLabel.ForeColor = System.Drawing.Color.White;
			this.selAlignmentLabel.Location = new System.Drawing.Point( 4, 4 );
			this.selAlignmentLabel.Name = "selAlignmentLabel";
			this.selAlignmentLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.selAlignmentLabel.Size = new System.Drawing.Size( 194, 16 );
			this.selAlignmentLabel.TabIndex = 7;
			this.selAlignmentLabel.Text = "Select alignment: ";
			// 
			// placementBox
			// 
			this.placementBox.BackColor = System.Drawing.Color.Transparent;
			this.placementBox.BorderColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 140 ) ), ( (System.Byte)( 75 ) ), ( (System.Byte)( 81 ) ) );
			this.placementBox.Controls.Add( this.footerBtn );
			this.placementBox.Controls.Add( this.headerBtn );
			this.placementBox.Controls.Add( this.selPlaceLabel );
			this.placementBox.Controls.Add( this.logoAboveChk );
			this.placementBox.Location = new System.Drawing.Point( 8, 72 );
			this.placementBox.Name = "placementBox";
			this.placementBox.Size = new System.Drawing.Size( 176, 96 );
			this.placementBox.TabIndex = 164;
			// 
			// footerBtn
			// 
			this.footerBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.footerBtn.BackColor = System.Drawing.Color.Transparent;
			this.footerBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.footerBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.footerBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.footerBtn.ForeColor = System.Drawing.Color.White;
			this.footerBtn.Location = new System.Drawing.Point( 4, 44 );
			this.footerBtn.Name = "footerBtn";
			this.footerBtn.Size = new System.Drawing.Size( 152, 24 );
			this.footerBtn.TabIndex = 15;
			this.footerBtn.Text = "Footer";
			this.footerBtn.UseVisualStyleBackColor = false;
			this.footerBtn.CheckedChanged += new System.EventHandler( this.headerBtn_CheckedChanged );
			// 
			// headerBtn
			// 
			this.headerBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.headerBtn.BackColor = System.Drawing.Color.Transparent;
			this.headerBtn.Checked = true;
			this.headerBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.headerBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.headerBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.headerBtn.ForeColor = System.Drawing.Color.White;
			this.headerBtn.Location = new System.Drawing.Point( 4, 20 );
			this.headerBtn.Name = "headerBtn";
			this.headerBtn.Size = new System.Drawing.Size( 152, 24 );
			this.headerBtn.TabIndex = 14;
			this.headerBtn.TabStop = true;
			this.headerBtn.Text = "Header";
			this.headerBtn.UseVisualStyleBackColor = false;
			this.headerBtn.CheckedChanged += new System.EventHandler( this.headerBtn_CheckedChanged );
			// 
			// selPlaceLabel
			// 
			this.selPlaceLabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.selPlaceLabel.BackColor = System.Drawing.Color.Transparent;
			this.selPlaceLabel.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.selPlaceLabel.ForeColor = System.Drawing.Color.White;
			this.selPlaceLabel.Location = new System.Drawing.Point( 4, 4 );
			this.selPlaceLabel.Name = "selPlaceLabel";
			this.selPlaceLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.selPlaceLabel.Size = new System.Drawing.Size( 152, 16 );
			this.selPlaceLabel.TabIndex = 7;
			this.selPlaceLabel.Text = "Select logo placement: ";
			// 
			// logoAboveChk
			// 
			this.logoAboveChk.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.logoAboveChk.BackColor = System.Drawing.Color.Transparent;
			this.logoAboveChk.Checked = true;
			this.logoAboveChk.CheckState = System.Windows.Forms.CheckState.Checked;
			this.logoAboveChk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.logoAboveChk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.logoAboveChk.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.logoAboveChk.ForeColor = System.Drawing.Color.White;
			this.logoAboveChk.Location = new System.Drawing.Point( 4, 66 );
			this.logoAboveChk.Name = "logoAboveChk";
			this.logoAboveChk.Size = new System.Drawing.Size( 152, 24 );
			this.logoAboveChk.TabIndex = 17;
			this.logoAboveChk.Text = "Logo above text";
			this.logoAboveChk.UseVisualStyleBackColor = false;
			this.logoAboveChk.CheckedChanged += new System.EventHandler( this.headerBtn_CheckedChanged );
			// 
			// logoTextBox
			// 
			this.logoTextBox.BackColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 89 ) ), ( (System.Byte)( 193 ) ), ( (System.Byte)( 227 ) ) );
			this.logoTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.logoTextBox.EndColor = System.Drawing.Color.White;
			this.logoTextBox.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.logoTextBox.ForeColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 16 ) ), ( (System.Byte)( 134 ) ), ( (System.Byte)( 162 ) ) );
			this.logoTextBox.Location = new System.Drawing.Point( 8, 40 );
			this.logoTextBox.Name = "logoTextBox";
			this.logoTextBox.Size = new System.Drawing.Size( 152, 24 );
			this.logoTextBox.StartColor = System.Drawing.Color.Black;
			this.logoTextBox.TabIndex = 163;
			this.logoTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// browseBtn
			// 
			this.browseBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.browseBtn.BackColor = System.Drawing.Color.Transparent;
			this.browseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.browseBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.browseBtn.Location = new System.Drawing.Point( 160, 40 );
			this.browseBtn.LockResize = false;
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.NormalSkin = ( (System.Drawing.Image)( resources.GetObject( "browseBtn.NormalSkin" ) ) );
			this.browseBtn.Size = new System.Drawing.Size( 24, 24 );
			this.browseBtn.TabIndex = 162;
			this.browseBtn.TransparentColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 0 ) ), ( (System.Byte)( 0 ) ), ( (System.Byte)( 64 ) ) );
			this.browseBtn.UseVisualStyleBackColor = false;
			this.browseBtn.Click += new System.EventHandler( this.browseBtn_Click );
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Ignore;
			this.closeBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.closeBtn.Location = new System.Drawing.Point( 546, 6 );
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ( (System.Drawing.Image)( resources.GetObject( "closeBtn.NormalSkin" ) ) );
			this.closeBtn.Size = new System.Drawing.Size( 24, 24 );
			this.closeBtn.TabIndex = 152;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 0 ) ), ( (System.Byte)( 0 ) ), ( (System.Byte)( 64 ) ) );
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.MouseLeave += new System.EventHandler( this.okBtn_MouseLeave );
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler( this.okBtn_MouseDown );
			this.closeBtn.MouseEnter += new System.EventHandler( this.okBtn_MouseEnter );
			// 
			// headerlabel
			// 
			this.headerlabel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.headerlabel.BackColor = System.Drawing.Color.Transparent;
			this.headerlabel.Font = new System.Drawing.Font( "Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.headerlabel.ForeColor = System.Drawing.Color.White;
			this.headerlabel.Location = new System.Drawing.Point( 8, 8 );
			this.headerlabel.Name = "headerlabel";
			this.headerlabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.headerlabel.Size = new System.Drawing.Size( 528, 16 );
			this.headerlabel.TabIndex = 156;
			this.headerlabel.Text = "Logo options";
			this.headerlabel.MouseMove += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseMove );
			this.headerlabel.MouseDown += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseDown );
			this.headerlabel.MouseUp += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseUp );
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( System.Windows.Forms.AnchorStyles.Bottom ) );
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.cancelBtn.ForeColor = System.Drawing.Color.White;
			this.cancelBtn.Location = new System.Drawing.Point( 288, 442 );
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ( (System.Drawing.Image)( resources.GetObject( "cancelBtn.NormalSkin" ) ) );
			this.cancelBtn.Size = new System.Drawing.Size( 90, 30 );
			this.cancelBtn.TabIndex = 12;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 0 ) ), ( (System.Byte)( 0 ) ), ( (System.Byte)( 64 ) ) );
			this.cancelBtn.UseVisualStyleBackColor = false;
			this.cancelBtn.MouseLeave += new System.EventHandler( this.okBtn_MouseLeave );
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler( this.okBtn_MouseDown );
			this.cancelBtn.MouseEnter += new System.EventHandler( this.okBtn_MouseEnter );
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( System.Windows.Forms.AnchorStyles.Bottom ) );
			this.okBtn.BackColor = System.Drawing.Color.Transparent;
			this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okBtn.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.okBtn.ForeColor = System.Drawing.Color.White;
			this.okBtn.Location = new System.Drawing.Point( 184, 442 );
			this.okBtn.LockResize = false;
			this.okBtn.Name = "okBtn";
			this.okBtn.NormalSkin = ( (System.Drawing.Image)( resources.GetObject( "okBtn.NormalSkin" ) ) );
			this.okBtn.Size = new System.Drawing.Size( 90, 30 );
			this.okBtn.TabIndex = 11;
			this.okBtn.Text = "OK";
			this.okBtn.TransparentColor = System.Drawing.Color.FromArgb( ( (System.Byte)( 0 ) ), ( (System.Byte)( 0 ) ), ( (System.Byte)( 64 ) ) );
			this.okBtn.UseVisualStyleBackColor = false;
			this.okBtn.Click += new System.EventHandler( this.okBtn_Click );
			this.okBtn.MouseLeave += new System.EventHandler( this.okBtn_MouseLeave );
			this.okBtn.MouseDown += new System.Windows.Forms.MouseEventHandler( this.okBtn_MouseDown );
			this.okBtn.MouseEnter += new System.EventHandler( this.okBtn_MouseEnter );
			// 
			// timer
			// 
			this.timer.Interval = 2000;
			this.timer.SynchronizingObject = this.richTextBox;
			this.timer.Elapsed += new System.Timers.ElapsedEventHandler( this.timer_Elapsed );
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new FileDlgControlsCaptions( "", "", "", "", "", "", "" );
			this.openDlg.Layout = new DialogLayout( "", "Bradanor.PrivaVio.Gui.PreviewPane", "", "" );
			this.openDlg.SelectionChanged += new System.EventHandler( this.openDlg_SelectionChanged );
			this.openDlg.InitDone += new System.EventHandler( this.openDlg_InitDone );
			this.openDlg.FileOk += new System.ComponentModel.CancelEventHandler( this.openDlg_FileOk );
			// 
			// printPreview
			// 
			this.printPreview.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.printPreview.AutoZoom = false;
			this.printPreview.BackColor = System.Drawing.Color.Transparent;
			this.printPreview.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (System.Byte)( 204 ) ) );
			this.printPreview.Location = new System.Drawing.Point( 192, 8 );
			this.printPreview.Name = "printPreview";
			this.printPreview.Size = new System.Drawing.Size( 384, 272 );
			this.printPreview.TabIndex = 159;
			this.printPreview.UseAntiAlias = true;
			this.printPreview.Zoom = 0.2;
			this.printPreview.MouseMove += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseMove );
			this.printPreview.MouseDown += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseDown );
			this.printPreview.MouseUp += new System.Windows.Forms.MouseEventHandler( this.gradientPanel_MouseUp );
			// 
			// LogoOptDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 576, 479 );
			this.ControlBox = false;
			this.Controls.Add( this.gradientPanel );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LogoOptDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Logo options";
			this.Load += new System.EventHandler( this.LogoOptDlg_Load );
			this.SizeChanged += new System.EventHandler( this.LogoOptDlg_SizeChanged );
			this.Activated += new System.EventHandler( this.LogoOptDlg_Activated );
			this.gradientPanel.ResumeLayout( false );
			this.gradientPanel1.ResumeLayout( false );
			( ( ISupportInitialize )( this.textAlign ) ).EndInit();
			( ( ISupportInitialize )( this.colorBtn ) ).EndInit();
			( ( ISupportInitialize )( this.fontStyleCombo ) ).EndInit();
			( ( ISupportInitialize )( this.sizeCombo ) ).EndInit();
			( ( ISupportInitialize )( this.fontFamilyCombo ) ).EndInit();
			( ( ISupportInitialize )( this.alignmentBox ) ).EndInit();
			this.alignmentBox.ResumeLayout( false );
			( ( ISupportInitialize )( this.rightBtn ) ).EndInit();
			( ( ISupportInitialize )( this.centerBtn ) ).EndInit();
			( ( ISupportInitialize )( this.leftBtn ) ).EndInit();
			( ( ISupportInitialize )( this.selAlignmentLabel ) ).EndInit();
			( ( ISupportInitialize )( this.placementBox ) ).EndInit();
			this.placementBox.ResumeLayout( false );
			( ( ISupportInitialize )( this.footerBtn ) ).EndInit();
			( ( ISupportInitialize )( this.headerBtn ) ).EndInit();
			( ( ISupportInitialize )( this.selPlaceLabel ) ).EndInit();
			( ( ISupportInitialize )( this.logoAboveChk ) ).EndInit();
			( ( ISupportInitialize )( this.browseBtn ) ).EndInit();
			( ( ISupportInitialize )( this.closeBtn ) ).EndInit();
			( ( ISupportInitialize )( this.headerlabel ) ).EndInit();
			( ( ISupportInitialize )( this.cancelBtn ) ).EndInit();
			( ( ISupportInitialize )( this.okBtn ) ).EndInit();
			( ( ISupportInitialize )( this.timer ) ).EndInit();
			this.ResumeLayout( false );
		}
		#endregion

		#region ILocalizable Members

		/// <summary>
		/// Each call appends to the font, size, style and alignment combos rather than replacing
		/// their items.
		/// </summary>
		public void Localize( Bradanor.PrivaVio.IO.Localizer localizer ) {
			if(localizer == null)
				return;

			// The chained assignment gives both panels the same ribbon colors.
			this.gradientPanel.EndColor = gradientPanel1.EndColor = localizer.GetColor( XmlNodes.MenuAndToolItemColors, XmlAttributes.RibbonBottomColor );
			this.gradientPanel.StartColor = gradientPanel1.StartColor = localizer.GetColor( XmlNodes.MenuAndToolItemColors, XmlAttributes.RibbonTopColor );

			// Each skinned button takes its normal, active and pressed images and a hint from the
			// same localizer node.
			okBtn.NormalSkin = localizer.GetImage( XmlNodes.Ok );
			okBtn.ActiveSkin = localizer.GetImage( XmlNodes.Ok, XmlAttributes.ActiveBitmap );
			okBtn.PressedSkin = localizer.GetImage( XmlNodes.Ok, XmlAttributes.PressedBitmap );
			okBtn.Text = localizer.GetString( XmlNodes.Ok );
			toolTip.SetToolTip( okBtn, localizer.GetHint( XmlNodes.Ok ) );

			browseBtn.NormalSkin = localizer.GetImage( XmlNodes.Browse );
			browseBtn.ActiveSkin = localizer.GetImage( XmlNodes.Browse, XmlAttributes.ActiveBitmap );
			browseBtn.PressedSkin = localizer.GetImage( XmlNodes.Browse, XmlAttributes.PressedBitmap );
			toolTip.SetToolTip( browseBtn, localizer.GetHint( XmlNodes.Browse ) );

			cancelBtn.NormalSkin = localizer.GetImage( XmlNodes.Cancel );
			cancelBtn.ActiveSkin = localizer.GetImage( XmlNodes.Cancel, XmlAttributes.ActiveBitmap );
			cancelBtn.PressedSkin = localizer.GetImage( XmlNodes.Cancel, XmlAttributes.PressedBitmap );
			cancelBtn.Text = localizer.GetString( XmlNodes.Cancel );
			toolTip.SetToolTip( cancelBtn, localizer.GetHint( XmlNodes.Cancel ) );


			colorBtn.NormalSkin = localizer.GetImage( XmlNodes.TextColor );
			colorBtn.ActiveSkin = localizer.GetImage( XmlNodes.TextColor, XmlAttributes.ActiveBitmap );
			colorBtn.PressedSkin = localizer.GetImage( XmlNodes.TextColor, XmlAttributes.PressedBitmap );
			colorBtn.Text = localizer.GetString( XmlNodes.TextColor );
			toolTip.SetToolTip( colorBtn, localizer.GetHint( XmlNodes.TextColor ) );

			closeBtn.NormalSkin = localizer.GetImage( XmlNodes.Close );
			closeBtn.ActiveSkin = localizer.GetImage( XmlNodes.Close, XmlAttributes.ActiveBitmap );
			closeBtn.PressedSkin = localizer.GetImage( XmlNodes.Close, XmlAttributes.PressedBitmap );
			toolTip.SetToolTip( closeBtn, localizer.GetHint( XmlNodes.Close ) );

			leftBtn.Text = localizer.GetString( XmlNodes.AlignLeft );
			centerBtn.Text = localizer.GetString( XmlNodes.AlignCenter );
			rightBtn.Text = localizer.GetString( XmlNodes.AlignRight );

			headerBtn.Text = localizer.GetString( XmlNodes.AlignTop );
			footerBtn.Text = localizer.GetString( XmlNodes.AlignBottom );

			headerlabel.Text = localizer.GetString( XmlNodes.LogoOptions );
			headerlabel.Font = localizer.GetFont( XmlNodes.MenuContainer );
			headerlabel.ForeColor = localizer.GetTextColor( XmlNodes.MenuContainer );
			logoAboveChk.Text = localizer.GetString( XmlNodes.LogoAbove );

			selAlignmentLabel.Text = localizer.GetString( XmlNodes.SelectAlignment );
			selPlaceLabel.Text = localizer.GetString( XmlNodes.SelectlogoPlacement );

			// Every installed family goes in by name; fontFamilyCombo_DrawItem draws each one with
			// a sample.
			foreach(FontFamily fam in FontFamily.Families) {
				fontFamilyCombo.Items.Add( fam.Name );
			}
			// FindString matches a prefix. When no family matches, no family is selected, and
			// UpdateFontInRich does nothing until the user picks one.
			int pos = fontFamilyCombo.FindString( FontFamily.GenericSansSerif.Name );
			if(pos != -1) {
				fontFamilyCombo.SelectedIndex = pos;
			}
			for(int i = 1; i <= 72; i++) {
				sizeCombo.Items.Add( i );
			}
			// Items run from 1 to 72, so index 7 is 8 pt.
			sizeCombo.SelectedIndex = 7;
			// Depends on FontRegular through FontStrikeout being in order. The item indexes 0 to 4
			// read elsewhere stand for Regular, Bold, Italic, Underline and Strikeout.
			for(XmlNodes nd = XmlNodes.FontRegular; nd <= XmlNodes.FontStrikeout; nd++) {
				System.Windows.Forms.CheckBox ck = new System.Windows.Forms.CheckBox();
				// The text comes from Localizer.Instance, not from the localizer parameter.
				ck.Text = Bradanor.PrivaVio.IO.Localizer.Instance.GetString( nd );
				ck.Checked = nd == XmlNodes.FontRegular;
				fontStyleCombo.Items.Add( ck );
			}

			// The order Left, Center, Right sets the indexes 0, 1 and 2 that the alignment code
			// reads.
			foreach(XmlNodes nd in new XmlNodes[] { XmlNodes.AlignLeft, XmlNodes.AlignCenter, XmlNodes.AlignRight }) {
				System.Windows.Forms.CheckBox ck = new System.Windows.Forms.CheckBox();
				ck.Text = Bradanor.PrivaVio.IO.Localizer.Instance.GetString( nd );
				ck.Checked = nd == XmlNodes.AlignLeft;
				textAlign.Items.Add( ck );
			}

			// Starting with the first item selected gives each check combo a visible entry.
			if(textAlign.Items.Count > 0)
				textAlign.SelectedIndex = 0;

			if(fontStyleCombo.Items.Count > 0)
				fontStyleCombo.SelectedIndex = 0;

			//update sample text here.
			object text = Preferencer.Instance.GetAttribute( XmlNodes.InsertPrintText, XmlAttributes.SampleText );
			// Saved RTF that can't be parsed falls back to an empty box.
			try {
				// With nothing saved, the editor keeps the designer's empty text.
				if(text != null)
					richTextBox.Rtf = text.ToString();
			}
			catch(Exception) {
				richTextBox.Rtf = string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// A drag moves the whole borderless dialog. m_prevPoint being Empty means no drag is
		/// active.
		/// </summary>
		private void gradientPanel_MouseDown( object sender, MouseEventArgs e ) {
			// Records where the drag starts; MouseMove measures from this point.
			this.Cursor = Bradanor.PrivaVio.IO.HMCursors.SizeAllCursor;
			m_prevPoint = System.Windows.Forms.Cursor.Position;
		}

		private void gradientPanel_MouseUp( object sender, MouseEventArgs e ) {
			this.Cursor = Bradanor.PrivaVio.IO.HMCursors.DefaultCursor;
			m_prevPoint = Point.Empty;
		}

		/// <summary>
		/// Moves the window by the change in screen cursor position since the last move.
		/// </summary>
		private void gradientPanel_MouseMove( object sender, MouseEventArgs e ) {
			// For example, a cursor moving from (100, 100) to (110, 95) moves the window by (10,
			// -5). The new position is stored after the move, so each step adds only its own
			// change.
			if(m_prevPoint != Point.Empty) {
				Point pt = System.Windows.Forms.Cursor.Position;
				int deltaX = pt.X - m_prevPoint.X;
				int deltaY = pt.Y - m_prevPoint.Y;
				pt = this.DesktopLocation;
				pt.Offset( deltaX, deltaY );
				this.DesktopLocation = pt;
				m_prevPoint = System.Windows.Forms.Cursor.Position;
			}
		}

		/// <summary>
		/// The 10 by 10 corner rounding matches the panels' CornerRadius of 10.
		/// </summary>
		private void LogoOptDlg_SizeChanged( object sender, EventArgs e ) {
			// Skips building the rounded region at zero size, for example while minimized.
			if(this.Width != 0 && this.Height != 0)
				this.Region = Bradanor.PrivaVio.Core.NativeMethods.CreateRoundRectRgn(
					this.ClientRectangle, 10, 10 );
		}

		//set/reflect logo alignment...
		public bool LogoInHeader {
			// Reads only the header button, so false means that button is not checked.
			get {
				return headerBtn.Checked;
			}
		}

		/// <summary>
		/// The getter tests Right, then Center, and otherwise returns Left. The setter leaves the
		/// buttons unchanged for any other value.
		/// </summary>
		public System.Windows.Forms.HorizontalAlignment LogoAlignment {
			get {
				if(rightBtn.Checked)
					return HorizontalAlignment.Right;
				else if(centerBtn.Checked)
					return HorizontalAlignment.Center;
				else
					return HorizontalAlignment.Left;
			}
			set {
				switch(value) {
					case HorizontalAlignment.Left:
						leftBtn.Checked = true;
						break;
					case HorizontalAlignment.Center:
						centerBtn.Checked = true;
						break;
					case HorizontalAlignment.Right:
						rightBtn.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// The preview gets its own PrintDocument carrying the caller's page and printer settings,
		/// so this dialog's print handlers never attach to the caller's document. The previous copy
		/// is disposed.
		/// </summary>
		public System.Drawing.Printing.PrintDocument PrintDocument {
			// Returns the preview's own copy, not the document that was passed in.
			get {
				return printPreview.Document;
			}
			set {
				if(printPreview.Document != null)
					printPreview.Document.Dispose();

				if(value != null) {
					printPreview.Document = new PrintDocument();
					printPreview.Document.OriginAtMargins = value.OriginAtMargins;
					printPreview.Document.DefaultPageSettings = value.DefaultPageSettings;
					printPreview.Document.PrinterSettings = value.PrinterSettings;
					// The copy's page settings also get the caller's printer, so page size and
					// printer come from the same settings.
					printPreview.Document.DefaultPageSettings.PrinterSettings = value.PrinterSettings;
					printPreview.Document.PrintPage += new PrintPageEventHandler( this.printDoc_PrintPage );
					printPreview.Document.BeginPrint += new PrintEventHandler( this.printDoc_BeginPrint );
					// EndPrint uses the same handler as BeginPrint and sets a
					// StandardPrintController again.
					printPreview.Document.EndPrint += new PrintEventHandler( this.printDoc_BeginPrint );
				}
				else
					printPreview.Document = null;
				// Forces a collection once the old document has been released.
				GC.Collect();
			}
		}

		#region Form event handling
		/// <summary>
		/// Mirrors the selection's formatting into the toolbar combos.
		/// </summary>
		private void richTextBox_SelectionChanged( object sender, System.EventArgs e ) {
			//set Alignment
			foreach(System.Windows.Forms.CheckBox ck in textAlign.Items)
				ck.Checked = false;

			// Right maps to index 2 and Center to index 1. Each index is checked against the item
			// count, so an empty combo is skipped.
			switch(richTextBox.SelectionAlignment) {
				case HorizontalAlignment.Left:
					if(textAlign.Items.Count > 0)
						( ( System.Windows.Forms.CheckBox )textAlign.Items[0] ).Checked = true;
					break;
				case HorizontalAlignment.Right:
					if(textAlign.Items.Count > 2)
						( ( System.Windows.Forms.CheckBox )textAlign.Items[2] ).Checked = true;
					break;
				case HorizontalAlignment.Center:
					if(textAlign.Items.Count > 1)
						( ( System.Windows.Forms.CheckBox )textAlign.Items[1] ).Checked = true;
					break;
			}
			// Redraws the combo so the new checks show.
			textAlign.Refresh();

			// SelectionFont is null when the selection spans several fonts, so every font control
			// is cleared instead of showing one font.
			if(richTextBox.SelectionFont == null) {
				fontFamilyCombo.SelectedIndex = -1;
				sizeCombo.SelectedIndex = -1;
				foreach(System.Windows.Forms.CheckBox ck in fontStyleCombo.Items)
					ck.Checked = false;
			}
			else {
				Font ft = richTextBox.SelectionFont;
				// FindStringExact needs the exact family name; an unknown family keeps the
				// previous selection.
				int pos = fontFamilyCombo.FindStringExact( ft.FontFamily.Name );
				if(pos != -1)
					fontFamilyCombo.SelectedIndex = pos;
				// A size missing from the list, for example one above 72, is added as a whole
				// number. Mixed sizes leave the size combo empty.
				pos = sizeCombo.FindStringExact( Convert.ToInt32( ft.SizeInPoints ).ToString() );
				if(pos == -1)
					sizeCombo.SelectedIndex = sizeCombo.Items.Add( ( int )ft.SizeInPoints );
				else if(!richTextBox.IsSimilarSize())
					sizeCombo.SelectedIndex = -1;
				else
					sizeCombo.SelectedIndex = pos;

				// Mixed styles clear every style check, Regular included.
				if(!richTextBox.IsSimilarStyle()) {
					foreach(System.Windows.Forms.CheckBox ck in fontStyleCombo.Items)
						ck.Checked = false;
				}
				else {
					// Regular shows only when the font is neither bold nor italic.
					if(fontStyleCombo.Items.Count > 0)
						( ( System.Windows.Forms.CheckBox )fontStyleCombo.Items[0] ).Checked = !(ft.Bold || ft.Italic);
					if(fontStyleCombo.Items.Count > 1)
						( ( System.Windows.Forms.CheckBox )fontStyleCombo.Items[1] ).Checked = ft.Bold;
					if(fontStyleCombo.Items.Count > 2)
						( ( System.Windows.Forms.CheckBox )fontStyleCombo.Items[2] ).Checked = ft.Italic;
					if(fontStyleCombo.Items.Count > 3)
						( ( System.Windows.Forms.CheckBox )fontStyleCombo.Items[3] ).Checked = ft.Underline;
					if(fontStyleCombo.Items.Count > 4)
						( ( System.Windows.Forms.CheckBox )fontStyleCombo.Items[4] ).Checked = ft.Strikeout;
				}
			}
			fontStyleCombo.Refresh();
		}

		/// <summary>
		/// Draws one list entry for the owner-drawn family combo. new FontFamily throws if the name
		/// does not resolve to an installed family.
		/// </summary>
		private void DrawFontText( System.Drawing.Graphics g, RectangleF bounds, Color foreColor, int index ) {
			string fontName = fontFamilyCombo.Items[index].ToString();
			using(FontFamily fnt = new FontFamily( fontName )) {
				// Draws the family name followed by a sample in the first style the family
				// supports, trying Regular, Bold, Italic and Underline in turn.
				for(FontStyle fStyle = FontStyle.Regular; fStyle < FontStyle.Strikeout; fStyle++) {
					if(!fnt.IsStyleAvailable( fStyle ))
						Console.WriteLine( "{0}  - {1}", fnt.Name, fStyle.ToString() );
					else {
						using(Font ft = new Font( fnt, 9.5f, fStyle )) {
							using(SolidBrush brush = new SolidBrush( this.ForeColor )) {
								StringFormat stringFormat = new StringFormat();
								stringFormat.LineAlignment = StringAlignment.Center;
								// The family name is drawn in the combo's own font; the bounds
								// then move right by its measured width, so the sample follows it.
								g.DrawString( fnt.Name + " - ", fontFamilyCombo.Font, brush, bounds, stringFormat );
								bounds.Offset( g.MeasureString( fnt.Name + " - ", fontFamilyCombo.Font ).Width, 0 );
								g.DrawString( "ABCabc", ft, brush, bounds, stringFormat );
							}
							// Only one sample is drawn per entry.
							break;	//Exit loop after first drawing.
						}
					}
				}
			}
		}

		/// <summary>
		/// Index is negative when there is no item to draw.
		/// </summary>
		private void fontFamilyCombo_DrawItem( object sender, System.Windows.Forms.DrawItemEventArgs e ) {
			if(e.Index < 0)
				return;
			DrawFontText( e.Graphics, e.Bounds, e.ForeColor, e.Index );
		}

		/// <summary>
		/// Returns null for an empty list, a node without attributes, or any exception.
		/// </summary>
		private System.Xml.XmlAttribute GetAttributeFromNode( System.Xml.XmlNodeList elemList, string attribute ) {
			// Looks up the attribute by name on the first node only; the indexer gives null when
			// that name is absent.
			try {
				if(elemList.Count > 0) {
					System.Xml.XmlNode nd = elemList[0];
					if(nd.Attributes != null)
						return nd.Attributes[attribute];
				}
			}
			catch(Exception) {
			}
			return null;
		}

		#endregion

		/// <summary>
		/// Does nothing; the font is applied from SelectionChangeCommitted.
		/// </summary>
		private void fontFamilyCombo_SelectedIndexChanged( object sender, System.EventArgs e ) {
		}

		#region UI Event Handling
		/// <summary>
		/// Builds a font from the three combos, applies it and the checked alignment to the current
		/// selection, and redraws the preview when refreshPrev is true. It returns true only when
		/// something was applied.
		/// </summary>
		private bool UpdateFontInRich( bool refreshPrev ) {
			// Returns false and changes nothing while either combo has no selection, such as when
			// the selection mixes fonts.
			if(fontFamilyCombo.SelectedIndex == -1 || sizeCombo.SelectedIndex == -1)
				return false;
			FontFamily ft = new FontFamily( fontFamilyCombo.SelectedItem.ToString() );
			// Font's constructor throws when the family lacks the style, so the base style falls
			// back from Regular to Italic to Bold. The checked extras are added only when the
			// family supports them.
			FontStyle nStyle = ft.IsStyleAvailable( FontStyle.Regular ) ? FontStyle.Regular :
				( ft.IsStyleAvailable( FontStyle.Italic ) ? FontStyle.Italic : FontStyle.Bold );
			// For example, a family with Regular and with Bold checked gives Regular or Bold, that
			// is Bold. A family with only an italic face and nothing checked gives Italic.
			if(fontStyleCombo.Items.Count > 1 && (
				( System.Windows.Forms.CheckBox )fontStyleCombo.Items[1] ).Checked && ft.IsStyleAvailable( FontStyle.Bold ))
				nStyle |= FontStyle.Bold;
			if(fontStyleCombo.Items.Count > 2 && (
				( System.Windows.Forms.CheckBox )fontStyleCombo.Items[2] ).Checked && ft.IsStyleAvailable( FontStyle.Italic ))
				nStyle |= FontStyle.Italic;
			if(fontStyleCombo.Items.Count > 3 && (
				( System.Windows.Forms.CheckBox )fontStyleCombo.Items[3] ).Checked && ft.IsStyleAvailable( FontStyle.Underline ))
				nStyle |= FontStyle.Underline;
			if(fontStyleCombo.Items.Count > 4 && (
				( System.Windows.Forms.CheckBox )fontStyleCombo.Items[4] ).Checked && ft.IsStyleAvailable( FontStyle.Strikeout ))
				nStyle |= FontStyle.Strikeout;
			// The size item is a boxed int, which Convert.ToSingle turns into points.
			richTextBox.SelectionFont = new System.Drawing.Font( ft, Convert.ToSingle( sizeCombo.SelectedItem ), nStyle );

			// Item indexes 0, 1 and 2 stand for Left, Center and Right, the order Localize adds
			// them in.
			for(int i = 0; i < textAlign.Items.Count; i++) {
				// Every checked item is applied in turn, so if more than one is checked the
				// highest index wins.
				if(( ( System.Windows.Forms.CheckBox )textAlign.Items[i] ).Checked) {
					switch(i) {
						case 0:
							richTextBox.SelectionAlignment = HorizontalAlignment.Left;
							break;
						case 1:
							richTextBox.SelectionAlignment = HorizontalAlignment.Center;
							break;
						case 2:
							richTextBox.SelectionAlignment = HorizontalAlignment.Right;
							break;
					}
				}
			}
			if(refreshPrev)
				InvalidatePreview();
			return true;
		}

		/// <summary>
		/// Item 0 is Regular. Checking it clears the other styles, and checking any other style
		/// clears Regular. If no style is left checked, Regular is checked again.
		/// </summary>
		private void fontStyleCombo_ItemCheckChanged( object sender, System.Windows.Forms.ControlEventArgs e ) {
			// Only fontStyleCombo raises this event, so the cast succeeds.
			CheckComboBox hlp = sender as CheckComboBox;
			if(hlp.Items.IndexOf( e.Control ) == 0) {
				if(( ( System.Windows.Forms.CheckBox )e.Control ).Checked) {
					for(int i = 1; i < hlp.Items.Count - 2; i++)
						( ( System.Windows.Forms.CheckBox )hlp.Items[i] ).Checked = false;
				}
			}
			else
				( ( System.Windows.Forms.CheckBox )hlp.Items[0] ).Checked = false;

			bool bAnyChecked = false;
			for(int i = 1; i < hlp.Items.Count - 2; i++)
				bAnyChecked |= ( ( System.Windows.Forms.CheckBox )hlp.Items[i] ).Checked;
			if(!bAnyChecked)
				( ( System.Windows.Forms.CheckBox )hlp.Items[0] ).Checked = true;
			// false: the preview is refreshed only when the change is committed.
			UpdateFontInRich( false );
		}

		/// <summary>
		/// Opens the picker on the selection's color and recolors the selection only when the user
		/// confirms.
		/// </summary>
		private void colorBtn_Click( object sender, System.EventArgs e ) {
			if(colorDialog == null) {
				colorDialog = new ColorPickerDlg();
				colorDialog.Localize( Bradanor.PrivaVio.IO.Localizer.Instance );
			}
			colorDialog.SelectedColor = richTextBox.SelectionColor;
			if(DialogResult.OK == colorDialog.ShowDialog()) {
				richTextBox.SelectionColor = colorDialog.SelectedColor;
				InvalidatePreview();
			}
			// Gives focus back to the editor whether the picker was confirmed or cancelled.
			richTextBox.Focus();
		}

		/// <summary>
		/// StandardPrintController prints without the status dialog that the default controller
		/// shows.
		/// </summary>
		private void printDoc_BeginPrint( object sender, System.Drawing.Printing.PrintEventArgs e ) {
			// The sender is the preview's copy created in the PrintDocument setter.
			PrintDocument doc = sender as PrintDocument;
			doc.PrintController = new StandardPrintController();
		}

		/// <summary>
		/// The preview renders its page through this handler.
		/// </summary>
		private void printDoc_PrintPage( object sender, System.Drawing.Printing.PrintPageEventArgs e ) {
			PrintLogoWithText( e );
		}

		/// <summary>
		/// Uses the image's pixel size directly as page units. For example, with a left margin of
		/// 100, a margin width of 650 and an image 250 wide, centering puts it at 100 + 200 = 300.
		/// </summary>
		private void DrawLogo( PrintPageEventArgs e, float curYPos, Image img ) {
			if(img != null) {
				// In the header the image hangs down from curYPos. In the footer it is drawn
				// upward, so its bottom edge lands on curYPos.
				float imgHrzPos = e.MarginBounds.Left, imgVrtPos = headerBtn.Checked ? curYPos : curYPos - img.Height;
				if(centerBtn.Checked)
					imgHrzPos = e.MarginBounds.Left + ( e.MarginBounds.Width - img.Width ) / 2;
				if(rightBtn.Checked)
					imgHrzPos = e.MarginBounds.Right - img.Width;
				e.Graphics.DrawImage( img, new Rectangle( ( int )imgHrzPos, ( int )imgVrtPos, img.Width, img.Height ),
					new Rectangle( Point.Empty, img.Size ), GraphicsUnit.Pixel );
			}
		}

		private Size DrawLogo( PrintPageEventArgs e, float curYPos, object logoFile ) {
			Size imgSz = Size.Empty;
			if(logoFile != null && logoFile.ToString().Trim() != string.Empty) {
				using(Image img = Bitmap.FromFile( logoFile.ToString() )) {
					// Converts pixels to hundredths of an inch, the default page unit. For
					// example, 300 px at 150 dpi gives 200.
					imgSz.Width = Convert.ToInt32( 100f * img.Width / img.HorizontalResolution );
					imgSz.Height = Convert.ToInt32( 100f * img.Height / img.VerticalResolution );
					float imgHrzPos = e.MarginBounds.Left, imgVrtPos = headerBtn.Checked ? curYPos : curYPos - imgSz.Height;
					if(centerBtn.Checked)
						imgHrzPos = e.MarginBounds.Left + ( e.MarginBounds.Width - imgSz.Width ) / 2;
					if(rightBtn.Checked)
						imgHrzPos = e.MarginBounds.Right - imgSz.Width;
					e.Graphics.DrawImage( img, imgHrzPos, imgVrtPos, new Rectangle( Point.Empty, img.Size ), GraphicsUnit.Pixel );
				}
			}
			return imgSz;
		}

		//return area left for the page body, in Page Unit.
		internal Rectangle PrintLogoWithText( PrintPageEventArgs e ) {
			// Measures the text first, then works out the body area, then draws the logo and text
			// in the order logoAboveChk sets. Positions are taken from the margins in page units.
			float topMargin = e.MarginBounds.Top,
				botMargin = e.MarginBounds.Bottom;

			float curYPos = topMargin;
			// The text box holds the logo image path.
			object path = logoTextBox.Text;

			Rectangle workRect = e.MarginBounds;
			RectangleF stringSize = RectangleF.Empty;
			// This pass fills stringSize without placing the text yet. Its height is the room kept
			// for the text when workRect is cut down below.
			if(richTextBox.Text.Trim() != string.Empty) {
				//If rechtextbox.text is empty, print will hang and
				//need to explicitly kill process by TaskManager.
				richTextBox.Print( 0, richTextBox.TextLength, e, workRect,
					false, out stringSize );
			}
			Image img = null;
			Size imgSz = Size.Empty;
			// An unreadable or missing image leaves img null and imgSz empty, so no room is kept
			// for it and DrawLogo draws nothing.
			try {
				if(path != null && path.ToString().Trim() != string.Empty) {
					img = Image.FromFile( path.ToString() );
					// Pixel size is used as page units, the same as in DrawLogo(Image).
					imgSz.Width = img.Width;
					imgSz.Height = img.Height;
				}
			}
			catch(Exception) {
			}

			// With the logo in the header, the body area starts below both the image and the text.
			// For example, a top margin of 100, an image 50 high and text 30 high give a body top
			// of 180, and the body is 80 shorter.
			if(headerBtn.Checked) {
				workRect = new Rectangle( workRect.Left, workRect.Top + imgSz.Height + ( int )stringSize.Height,
					workRect.Width, workRect.Height - imgSz.Height - ( int )stringSize.Height );
			}
			// With the logo in the footer, the body keeps its top and loses the image and text
			// height at the bottom.
			if(footerBtn.Checked) {
				workRect = new Rectangle( workRect.Left, workRect.Top,
					workRect.Width, workRect.Height - ( int )stringSize.Height - imgSz.Height );
			}

			// Logo above text. In the header the logo starts at the top margin and the text starts
			// one image height lower. In the footer curYPos is the top of the text block, and
			// DrawLogo draws upward from it, so the logo sits right on top of the text.
			if(logoAboveChk.Checked) {
				curYPos = headerBtn.Checked ? topMargin : botMargin - stringSize.Height;
				DrawLogo( e, curYPos, img );

				if(richTextBox.Text.Trim() != string.Empty) {
					int charPos = 0;
					// The first rectangle is as tall as the measured text.
					Rectangle rect = new Rectangle( workRect.Left,
						( int )curYPos + ( headerBtn.Checked ? imgSz.Height : 0 ), workRect.Width, ( int )stringSize.Height );
					// Each pass measures from charPos, draws as much as fits in rect, then moves
					// rect down by the measured height. The loop ends once Print reports every
					// character placed.
					do {
						RectangleF mes;
						richTextBox.Print( charPos, richTextBox.TextLength, e, rect, false, out mes );
						charPos = richTextBox.Print( charPos, richTextBox.TextLength, e, rect );
						rect.Offset( 0, ( int )mes.Height );
					} while(charPos < richTextBox.TextLength);
				}
			}
			else {
				// Logo below text. In the footer the text starts at the image height plus the text
				// height above the bottom margin. The logo is then drawn upward from botMargin, so
				// its bottom edge sits on the margin. In the header the logo starts right after
				// the text.
				curYPos = headerBtn.Checked ? topMargin : botMargin - imgSz.Height - stringSize.Height;
				// Blank text skips the print loop, so only the logo is drawn.
				if(richTextBox.Text.Trim() != string.Empty) {
					int charPos = 0;
					// Starts at curYPos, which the condition above sets for header or footer.
					Rectangle rect = new Rectangle( workRect.Left, ( int )curYPos, workRect.Width, ( int )stringSize.Height );
					do {
						RectangleF mes;
						richTextBox.Print( charPos, richTextBox.TextLength, e, rect, false, out mes );
						charPos = richTextBox.Print( charPos, richTextBox.TextLength, e, rect );
						rect.Offset( 0, ( int )mes.Height );
					} while(charPos < richTextBox.TextLength);
				}
				// For example, with a top margin of 100 and text 30 high, a header logo starts at
				// 130. A footer logo always ends at the bottom margin.
				DrawLogo( e, footerBtn.Checked ? botMargin : curYPos + stringSize.Height, img );
			}
			// Frames the body area that is left, so it shows in the preview.
			e.Graphics.DrawRectangle( Pens.Black, workRect );
			// Image.FromFile keeps the file open until the image is disposed.
			if(img != null)
				img.Dispose();
			// The caller lays out the page body inside this rectangle.
			return workRect;
		}

		private void printDocument_QueryPageSettings( object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e ) {

		}

		/// <summary>
		/// The check combos also send this when the drop-down closes. Without an actual change,
		/// nothing is reapplied.
		/// </summary>
		private void fontFamilyCombo_SelectionChangeCommitted( object sender, System.EventArgs e ) {
			// The check combos raise this both on commit and on DropUp.
			if((sender.Equals( fontStyleCombo ) && !fontStyleCombo.IsChanged) ||
				(sender.Equals( textAlign ) && !textAlign.IsChanged))
				return;
			// true redraws the preview; focus then goes back to the editor so the reformatted
			// selection stays visible.
			UpdateFontInRich( true );
			richTextBox.Focus();
		}

		/// <summary>
		/// Makes the alignment items act like radio buttons: checking one clears the rest, and
		/// unchecking the only checked item checks it again, so one always stays on.
		/// </summary>
		private void textAlign_ItemCheckChanged( object sender, System.Windows.Forms.ControlEventArgs e ) {
			CheckComboBox hlp = sender as CheckComboBox;
			System.Windows.Forms.CheckBox ck = e.Control as System.Windows.Forms.CheckBox;
			if(ck.Checked) {
				foreach(System.Windows.Forms.CheckBox ck1 in hlp.Items) {
					if(!ck1.Equals( ck ))
						ck1.Checked = false;
				}
			}
			else {
				bool bAnyChecked = false;
				for(int i = 0; i < hlp.Items.Count; i++)
					bAnyChecked |= ( ( System.Windows.Forms.CheckBox )hlp.Items[i] ).Checked;
				if(!bAnyChecked)
					ck.Checked = true;
			}
			// The alignment reaches the editor at once; the preview is redrawn later through
			// SelectionChangeCommitted.
			for(int i = 0; i < textAlign.Items.Count; i++) {
				if(( ( System.Windows.Forms.CheckBox )textAlign.Items[i] ).Checked) {
					switch(i) {
						case 0:
							richTextBox.SelectionAlignment = HorizontalAlignment.Left;
							break;
						case 1:
							richTextBox.SelectionAlignment = HorizontalAlignment.Center;
							break;
						case 2:
							richTextBox.SelectionAlignment = HorizontalAlignment.Right;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Preferences are reloaded before editing so that other saved settings are current.
		/// Attributes that are absent are skipped without notice.
		/// </summary>
		private void okBtn_Click( object sender, System.EventArgs e ) {
			//save it
			Preferencer.Instance.Load();
			// The saved RTF keeps all formatting of the editor text.
			XmlAttribute attr = Preferencer.Instance.GetAttributeFromNode( XmlNodes.InsertPrintText, XmlAttributes.SampleText );
			if(attr != null)
				attr.Value = richTextBox.Rtf;
			attr = Preferencer.Instance.GetAttributeFromNode( XmlNodes.SelectlogoPlacement, XmlAttributes.DefaultValue );
			if(attr != null) {
				// These strings match the upper-case comparison in LogoOptDlg_Load.
				attr.Value = headerBtn.Checked ? "Header" : "Footer";
			}
			attr = Preferencer.Instance.GetAttributeFromNode( XmlNodes.SelectAlignment, XmlAttributes.DefaultValue );
			if(attr != null) {
				// Each button is tested in turn, so if more than one is checked, Center wins over
				// Right and Right over Left.
				if(leftBtn.Checked)
					attr.Value = "Left";
				if(rightBtn.Checked)
					attr.Value = "Right";
				if(centerBtn.Checked)
					attr.Value = "Center";
			}
			attr = Preferencer.Instance.GetAttributeFromNode( XmlNodes.LogoAbove, XmlAttributes.DefaultValue );
			if(attr != null) {
				attr.Value = logoAboveChk.Checked ? "Enable" : "Disable";
			}
			attr = Preferencer.Instance.GetAttributeFromNode( XmlNodes.HeaderPath, XmlAttributes.DefaultValue );
			if(attr != null) {
				attr.Value = logoTextBox.Text;
			}
			// All edits are written in one save. The button's DialogResult of OK closes the dialog
			// after this handler.
			Preferencer.Instance.Save();
		}

		/// <summary>
		/// The four buttons share these handlers: the button's tool tip text goes to the form
		/// that owns the dialog when it implements IHintNotify and the text is not blank; a press
		/// or leaving the button hides it.
		/// </summary>
		private void okBtn_MouseEnter( object sender, System.EventArgs e ) {
			// GetToolTip returns an empty string for a control with no tip, so those buttons show
			// no hint.
			if(this.Owner is IHintNotify) {
				string hint = toolTip.GetToolTip( sender as Control );
				if(hint.Trim().Length > 0)
					(this.Owner as IHintNotify).ShowHint( hint );
			}
		}

		private void okBtn_MouseDown( object sender, System.Windows.Forms.MouseEventArgs e ) {
			if(this.Owner is IHintNotify)
				(this.Owner as IHintNotify).HideHint();
		}

		private void okBtn_MouseLeave( object sender, System.EventArgs e ) {
			if(this.Owner is IHintNotify)
				(this.Owner as IHintNotify).HideHint();
		}

		private void richTextBox_TextChanged( object sender, System.EventArgs e ) {

		}
		#endregion

		/// <summary>
		/// Without a document there is nothing to render, for example before the PrintDocument
		/// setter runs.
		/// </summary>
		private void InvalidatePreview() {
			if(printPreview.Document != null)
				printPreview.InvalidatePreview();
		}

		/// <summary>
		/// Saved values are compared without regard to case. Unknown values keep the designer
		/// defaults: Center, Header and logo above.
		/// </summary>
		private void LogoOptDlg_Load( object sender, System.EventArgs e ) {
			// A value missing from the preferences leaves the matching control as the designer set
			// it.
			object alignment = Preferencer.Instance.GetAttribute( XmlNodes.SelectAlignment, XmlAttributes.DefaultValue );
			if(alignment != null) {
				switch(alignment.ToString().ToUpper()) {
					case "CENTER":
						centerBtn.Checked = true;
						break;
					case "LEFT":
						leftBtn.Checked = true;
						break;
					case "RIGHT":
						rightBtn.Checked = true;
						break;
				}
			}
			object place = Preferencer.Instance.GetAttribute( XmlNodes.SelectlogoPlacement, XmlAttributes.DefaultValue );
			if(place != null) {
				switch(place.ToString().ToUpper()) {
					case "HEADER":
						headerBtn.Checked = true;
						break;
					case "FOOTER":
						footerBtn.Checked = true;
						break;
				}
			}
			object bLogoAbove = Preferencer.Instance.GetAttribute( XmlNodes.LogoAbove, XmlAttributes.DefaultValue );
			if(bLogoAbove != null) {
				// Any value other than ENABLE, in any case, unchecks the box.
				logoAboveChk.Checked = bLogoAbove.ToString().ToUpper() == "ENABLE";
			}
			// The saved logo path is used only when it is well formed and the file exists.
			object logoPath = Preferencer.Instance.GetAttribute( XmlNodes.HeaderPath, XmlAttributes.DefaultValue );
			// A path that fails either test leaves the text box empty, so no logo is drawn.
			if(logoPath != null &&
				Bradanor.PrivaVio.IO.HMHelper.IsValidDirPath( logoPath.ToString() ) &&
				File.Exists( logoPath.ToString() )) {
				logoTextBox.Text = logoPath.ToString();
				toolTip.SetToolTip( logoTextBox, logoTextBox.Text );
			}
		}

		/// <summary>
		/// The Visible check keeps Load, which sets these buttons, from redrawing the preview
		/// before the dialog shows.
		/// </summary>
		private void headerBtn_CheckedChanged( object sender, System.EventArgs e ) {
			if(this.Visible)
				InvalidatePreview();
		}

		private void timer_Elapsed( object sender, System.Timers.ElapsedEventArgs e ) {


		}

		/// <summary>
		/// Repaints the form and every child control when the dialog is activated.
		/// </summary>
		private void LogoOptDlg_Activated( object sender, System.EventArgs e ) {
			Invalidate( true );
		}

		/// <summary>
		/// Shows a thumbnail and pixel size of the highlighted file. An image that can't be read
		/// clears the thumbnail.
		/// </summary>
		private void openDlg_SelectionChanged( object sender, EventArgs e ) {
			// A selection with no file name, or a dialog without a PreviewPane, leaves the pane as
			// it is.
			Bradanor.PrivaVio.Gui.PreviewPane preview = openDlg.RightControl as Bradanor.PrivaVio.Gui.PreviewPane;
			if(openDlg.FileName.Trim() != "" && preview != null) {
				try {
					using(Image img = HMImageLoader.ImageFromFile( openDlg.FileName )) {
						Image thumb = DrawHelper.GetResampleThumb( img, preview.Size );
						// For example, a 640 by 480 image shows "640 x 480".
						preview.SizeInfo = string.Format( "{0} x {1}", img.Width, img.Height );
						preview.pictureBox.Image = thumb;
					}
				}
				catch(Exception) {
					preview.pictureBox.Image = null;
				}
			}
		}

		/// <summary>
		/// Rejects images wider in pixels than the dialog, and any file that can't be read as an
		/// image, keeping the file dialog open.
		/// </summary>
		private void openDlg_FileOk( object sender, System.ComponentModel.CancelEventArgs e ) {
			try {
				using(Image img = Image.FromFile( openDlg.FileName )) {
					// The image's pixel width is compared with the dialog's width, 576 in the
					// designer, so an 800 pixel wide image is refused.
					if(this.Size.Width < img.Width) {
						Bradanor.PrivaVio.Core.MessageShower.ShowInformOK( XmlNodes.LogoWarn );
						e.Cancel = true;
					}
				}
			}
			catch(Exception ex) {
				Bradanor.PrivaVio.Core.MessageShower.ShowWarningOK( ex.Message );
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Hides the snapshot check box and shows the size label that openDlg_SelectionChanged
		/// fills.
		/// </summary>
		private void openDlg_InitDone( object sender, System.EventArgs e ) {
			ExFileDialog dlg = sender as ExFileDialog;
			Bradanor.PrivaVio.Gui.PreviewPane preview = dlg.RightControl as Bradanor.PrivaVio.Gui.PreviewPane;
			if(preview == null)
				return;
			preview.ShowSnapshotCheckbox( false );
			preview.ShowSizeLabel( true );
		}

		private void browseBtn_Click( object sender, System.EventArgs e ) {
			try {
				// The current path is preselected in the file dialog.
				openDlg.FileName = logoTextBox.Text;
				openDlg.Title = Bradanor.PrivaVio.IO.Localizer.Instance.GetString( XmlNodes.BrowseImage );
				// The directory is taken from the current path only when that path is well formed.
				if(Bradanor.PrivaVio.IO.HMHelper.IsValidDirPath( logoTextBox.Text ))
					openDlg.InitialDirectory = Path.GetDirectoryName( logoTextBox.Text );

				// The filter string comes from the localizer.
				openDlg.Filter = Bradanor.PrivaVio.IO.Localizer.Instance.GetString( XmlNodes.ImagesFilter );
				if(DialogResult.OK == openDlg.ShowDialog()) {
					logoTextBox.Text = openDlg.FileName;
					toolTip.SetToolTip( logoTextBox, logoTextBox.Text );
					// A newly chosen file is shown in its tool tip and drawn in the preview
					// straight away.
					InvalidatePreview();
				}
			}
			catch(Exception ex) {
				// Any failure while setting up or showing the file dialog is reported to the user
				// as an error.
				Bradanor.PrivaVio.Core.MessageShower.ShowError( ex.Message );
			}
		}


	}
}
