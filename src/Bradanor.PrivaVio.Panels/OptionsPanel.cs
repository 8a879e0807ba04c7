/*
 * Implements a settings panel whose checkboxes, spin edits and logo path box are kept in step with
 * an XML preferences file in the Data folder beside the executable, and exposes their current
 * values through read-only properties and a static instance. Localize applies colours, captions,
 * fonts and button skins from a Localizer. It also fills an animation panel with one hidden
 * picture box per frame file that exists, and a timer then cycles through those boxes. Load reads
 * the preferences on first show and hooks the form's Closed event to save them; VisibleChanged
 * reloads them on later shows, and saves them and stops the timer when the panel is hidden. The
 * browse button opens a custom file dialog: its preview pane shows a thumbnail, and its FileOk
 * handler rejects images wider than the panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Panels
{
    /// <summary>
    /// Localizable transparent control. Localize must run before the browse button is used, because
    /// browseBtn_Click and openDlg_FileOk read m_localizer for the dialog title, filter and
    /// messages.
    /// </summary>
    public class OptionsPanel : Gui.TransparentControl, ILocalizable
	{
        #region [ ========== Vars declaration(members)   ========== ]

        /// <summary> Required designer variable. </summary>
        private IContainer components;
        /// <summary>
        /// Stays null until Localize receives a non-null localizer.
        /// </summary>
        private Bradanor.PrivaVio.IO.Localizer m_localizer = null;
        private GradientPanel undoRedoPanel;
        private WorkArea workArea;
        private Timer animationTimer;
        private ToolTip toolTip;
        private ExOpenFileDialog openDlg;
        private GradientPanel gradientPanel2;
        private GradientPanel gradientPanel1;
        private SkinCheckbox addLogoToInterface;
        private SkinEdit logoTextBox;
        private SkinButton browseBtn;
        private GradientPanel gradientPanel;
        private AnimationPanel animationPanel;
        private SkinLabel numOfFramesLabel;
        private SkinSpinEdit numOfFrames;
        private SkinCheckbox gradientSwitch;
        private SkinCheckbox runWizardAtStart;
        private SkinCheckbox saveWithSnapshots;
        private SkinLabel hintLabel;
        /// <summary>
        /// The designer gives this control a range of 200 to 9900 in steps of 100, with 4000 as the
        /// initial value; LoadPreferences may replace that value.
        /// </summary>
        private SkinSpinEdit intervalSpinEdit;
        /// <summary> Instance created in constructor. Used for accessing UI elements from other places. </summary>
        private static OptionsPanel instance = null;
        #endregion

        #region [ ========== Constructor & others  ========== ]

        public OptionsPanel(WorkArea workArea):base()
        {
			// Assigned before InitializeComponent, so the static Instance refers to the most
			// recently constructed panel, even while its children are still being built.
			instance = this;
			InitializeComponent();
			this.workArea = workArea;

			// Double buffering with all painting done in WM_PAINT avoids flicker on a transparent
			// control; UpdateStyles makes the new styles take effect at once.
			SetStyle(ControlStyles.UserPaint
				|ControlStyles.AllPaintingInWmPaint
				|ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

        /// <summary> Clean up any resources being used. </summary>
        protected override void Dispose( bool disposing )
		{
			// The timer and tooltip were created with this container, so disposing it disposes
			// them as well.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
        #endregion

        #region [ ========== Component Designer generated code========== ]
        /// <summary> Required method for Designer support - do not modify </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsPanel));
            this.openDlg = new Bradanor.PrivaVio.MarshalDialogs.ExOpenFileDialog();
            this.undoRedoPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.animationTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gradientPanel2 = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.intervalSpinEdit = new Bradanor.PrivaVio.Gui.SkinSpinEdit();
            this.gradientPanel1 = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.addLogoToInterface = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.logoTextBox = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.browseBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.animationPanel = new Bradanor.PrivaVio.Gui.AnimationPanel();
            this.numOfFramesLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.numOfFrames = new Bradanor.PrivaVio.Gui.SkinSpinEdit();
            this.gradientSwitch = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.runWizardAtStart = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.saveWithSnapshots = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.hintLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.gradientPanel2.SuspendLayout();
            this.gradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.addLogoToInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.browseBtn)).BeginInit();
            this.gradientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOfFramesLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradientSwitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.runWizardAtStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveWithSnapshots)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hintLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // openDlg
            // 
            this.openDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
            this.openDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
            this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
            this.openDlg.InitDone += new System.EventHandler(this.openDlg_InitDone);
            this.openDlg.FileOk += new System.ComponentModel.CancelEventHandler(this.openDlg_FileOk);
            // 
            // undoRedoPanel
            // 
            this.undoRedoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.undoRedoPanel.Caption = null;
            this.undoRedoPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.undoRedoPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.undoRedoPanel.HorizontalScroll = false;
            this.undoRedoPanel.InnerShadow = false;
            this.undoRedoPanel.Location = new System.Drawing.Point(0, 0);
            this.undoRedoPanel.Name = "undoRedoPanel";
            this.undoRedoPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.undoRedoPanel.ShowShadow = true;
            this.undoRedoPanel.Size = new System.Drawing.Size(232, 8);
            this.undoRedoPanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.undoRedoPanel.TabIndex = 53;
            this.undoRedoPanel.VerticalScroll = false;
            // 
            // animationTimer
            // 
            this.animationTimer.Enabled = true;
            this.animationTimer.Interval = 3000;
            this.animationTimer.Tick += new System.EventHandler(this.animationTimer_Tick);
            // 
            // gradientPanel2
            // 
            this.gradientPanel2.Caption = null;
            this.gradientPanel2.Controls.Add(this.intervalSpinEdit);
            this.gradientPanel2.Controls.Add(this.gradientPanel1);
            this.gradientPanel2.Controls.Add(this.gradientPanel);
            this.gradientPanel2.Controls.Add(this.runWizardAtStart);
            this.gradientPanel2.Controls.Add(this.saveWithSnapshots);
            this.gradientPanel2.Controls.Add(this.hintLabel);
            this.gradientPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPanel2.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.gradientPanel2.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.gradientPanel2.HorizontalScroll = false;
            this.gradientPanel2.InnerShadow = false;
            this.gradientPanel2.Location = new System.Drawing.Point(0, 0);
            this.gradientPanel2.Name = "gradientPanel2";
            this.gradientPanel2.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.gradientPanel2.ShowShadow = true;
            this.gradientPanel2.Size = new System.Drawing.Size(232, 552);
            this.gradientPanel2.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.gradientPanel2.TabIndex = 64;
            this.gradientPanel2.VerticalScroll = false;
            // 
            // intervalSpinEdit
            // 
            this.intervalSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.intervalSpinEdit.BackColor = System.Drawing.Color.Transparent;
            this.intervalSpinEdit.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.intervalSpinEdit.Location = new System.Drawing.Point(157, 80);
            this.intervalSpinEdit.MaxValue = 9900;
            this.intervalSpinEdit.MinValue = 200;
            this.intervalSpinEdit.Name = "intervalSpinEdit";
            this.intervalSpinEdit.Size = new System.Drawing.Size(67, 32);
            this.intervalSpinEdit.Step = 100;
            this.intervalSpinEdit.TabIndex = 64;
            this.intervalSpinEdit.Value = 4000;
            // 
            // gradientPanel1
            // 
            this.gradientPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gradientPanel1.Caption = null;
            this.gradientPanel1.Controls.Add(this.addLogoToInterface);
            this.gradientPanel1.Controls.Add(this.browseBtn);
            this.gradientPanel1.CornerRadius = 10;
            this.gradientPanel1.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.gradientPanel1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.gradientPanel1.HorizontalScroll = false;
            this.gradientPanel1.InnerShadow = false;
            this.gradientPanel1.Location = new System.Drawing.Point(4, 120);
            this.gradientPanel1.Name = "gradientPanel1";
            this.gradientPanel1.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.gradientPanel1.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Surrounded;
            this.gradientPanel1.ShowShadow = true;
            this.gradientPanel1.Size = new System.Drawing.Size(228, 80);
            this.gradientPanel1.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.gradientPanel1.TabIndex = 69;
            this.gradientPanel1.VerticalScroll = false;
            // 
            // addLogoToInterface
            // 
            this.addLogoToInterface.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.addLogoToInterface.BackColor = System.Drawing.Color.Transparent;
            this.addLogoToInterface.Checked = true;
            this.addLogoToInterface.CheckState = System.Windows.Forms.CheckState.Checked;
            this.addLogoToInterface.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addLogoToInterface.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.addLogoToInterface.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.addLogoToInterface.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(183)))));
            this.addLogoToInterface.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.addLogoToInterface.Location = new System.Drawing.Point(8, 8);
            this.addLogoToInterface.Name = "addLogoToInterface";
            this.addLogoToInterface.Size = new System.Drawing.Size(212, 24);
            this.addLogoToInterface.TabIndex = 62;
            this.addLogoToInterface.Text = "Add logo to interface";
            this.addLogoToInterface.UseVisualStyleBackColor = false;
            // 
            // logoTextBox
            // 
            this.logoTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logoTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(193)))), ((int)(((byte)(227)))));
            this.logoTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.logoTextBox.EndColor = System.Drawing.Color.Empty;
            this.logoTextBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.logoTextBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.logoTextBox.Location = new System.Drawing.Point(15, 158);
            this.logoTextBox.Name = "logoTextBox";
            this.logoTextBox.Size = new System.Drawing.Size(175, 32);
            this.logoTextBox.StartColor = System.Drawing.Color.Empty;
            this.logoTextBox.TabIndex = 60;
            this.logoTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.logoTextBox.MouseLeave += new System.EventHandler(this.logoTextBox_MouseLeave);
            this.logoTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoTextBox_MouseDown);
            this.logoTextBox.MouseEnter += new System.EventHandler(this.logoTextBox_MouseEnter);
            // 
            // browseBtn
            // 
            this.browseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.browseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.browseBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.browseBtn.Location = new System.Drawing.Point(184, 38);
            this.browseBtn.LockResize = false;
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("browseBtn.NormalSkin")));
            this.browseBtn.Size = new System.Drawing.Size(40, 32);
            this.browseBtn.TabIndex = 61;
            this.browseBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.browseBtn.MouseLeave += new System.EventHandler(this.logoTextBox_MouseLeave);
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            this.browseBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.logoTextBox_MouseDown);
            this.browseBtn.MouseEnter += new System.EventHandler(this.logoTextBox_MouseEnter);
            // 
            // gradientPanel
            // 
            this.gradientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gradientPanel.Caption = null;
            this.gradientPanel.Controls.Add(this.animationPanel);
            this.gradientPanel.Controls.Add(this.numOfFramesLabel);
            this.gradientPanel.Controls.Add(this.numOfFrames);
            this.gradientPanel.Controls.Add(this.gradientSwitch);
            this.gradientPanel.CornerRadius = 10;
            this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
            this.gradientPanel.HorizontalScroll = false;
            this.gradientPanel.InnerShadow = false;
            this.gradientPanel.Location = new System.Drawing.Point(4, 216);
            this.gradientPanel.Name = "gradientPanel";
            this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Surrounded;
            this.gradientPanel.ShowShadow = true;
            this.gradientPanel.Size = new System.Drawing.Size(228, 240);
            this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.gradientPanel.TabIndex = 68;
            this.gradientPanel.VerticalScroll = false;
            // 
            // animationPanel
            // 
            this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.animationPanel.BackColor = System.Drawing.Color.Transparent;
            this.animationPanel.Location = new System.Drawing.Point(8, 80);
            this.animationPanel.Name = "animationPanel";
            this.animationPanel.Size = new System.Drawing.Size(212, 152);
            this.animationPanel.TabIndex = 64;
            // 
            // numOfFramesLabel
            // 
            this.numOfFramesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numOfFramesLabel.BackColor = System.Drawing.Color.Transparent;
            this.numOfFramesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.numOfFramesLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(183)))));
            this.numOfFramesLabel.Location = new System.Drawing.Point(8, 48);
            this.numOfFramesLabel.Name = "numOfFramesLabel";
            this.numOfFramesLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numOfFramesLabel.Size = new System.Drawing.Size(144, 24);
            this.numOfFramesLabel.TabIndex = 62;
            this.numOfFramesLabel.Text = "Number of frames:";
            // 
            // numOfFrames
            // 
            this.numOfFrames.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numOfFrames.BackColor = System.Drawing.Color.Transparent;
            this.numOfFrames.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.numOfFrames.Location = new System.Drawing.Point(153, 40);
            this.numOfFrames.MaxValue = 100;
            this.numOfFrames.MinValue = 0;
            this.numOfFrames.Name = "numOfFrames";
            this.numOfFrames.Size = new System.Drawing.Size(72, 32);
            this.numOfFrames.TabIndex = 63;
            this.numOfFrames.Value = 23;
            this.numOfFrames.ValueChanged += new Bradanor.PrivaVio.Gui.SkinSpinEdit.ValueChangedHandler(this.numOfFrames_ValueChanged);
            // 
            // gradientSwitch
            // 
            this.gradientSwitch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gradientSwitch.BackColor = System.Drawing.Color.Transparent;
            this.gradientSwitch.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.gradientSwitch.Checked = true;
            this.gradientSwitch.CheckState = System.Windows.Forms.CheckState.Checked;
            this.gradientSwitch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gradientSwitch.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.gradientSwitch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.gradientSwitch.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(183)))));
            this.gradientSwitch.Location = new System.Drawing.Point(8, 8);
            this.gradientSwitch.Name = "gradientSwitch";
            this.gradientSwitch.Size = new System.Drawing.Size(213, 32);
            this.gradientSwitch.TabIndex = 60;
            this.gradientSwitch.Text = "Gradient switch between control views";
            this.gradientSwitch.UseVisualStyleBackColor = false;
            this.gradientSwitch.CheckedChanged += new System.EventHandler(this.gradientSwitch_CheckedChanged);
            // 
            // runWizardAtStart
            // 
            this.runWizardAtStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.runWizardAtStart.BackColor = System.Drawing.Color.Transparent;
            this.runWizardAtStart.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.runWizardAtStart.Checked = true;
            this.runWizardAtStart.CheckState = System.Windows.Forms.CheckState.Checked;
            this.runWizardAtStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.runWizardAtStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.runWizardAtStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.runWizardAtStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(183)))));
            this.runWizardAtStart.Location = new System.Drawing.Point(4, 16);
            this.runWizardAtStart.Name = "runWizardAtStart";
            this.runWizardAtStart.Size = new System.Drawing.Size(220, 32);
            this.runWizardAtStart.TabIndex = 67;
            this.runWizardAtStart.Text = "Always run wizard when program started ";
            this.runWizardAtStart.UseVisualStyleBackColor = false;
            // 
            // saveWithSnapshots
            // 
            this.saveWithSnapshots.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.saveWithSnapshots.BackColor = System.Drawing.Color.Transparent;
            this.saveWithSnapshots.Checked = true;
            this.saveWithSnapshots.CheckState = System.Windows.Forms.CheckState.Checked;
            this.saveWithSnapshots.Cursor = System.Windows.Forms.Cursors.Hand;
            this.saveWithSnapshots.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.saveWithSnapshots.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.saveWithSnapshots.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(183)))));
            this.saveWithSnapshots.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.saveWithSnapshots.Location = new System.Drawing.Point(4, 48);
            this.saveWithSnapshots.Name = "saveWithSnapshots";
            this.saveWithSnapshots.Size = new System.Drawing.Size(224, 24);
            this.saveWithSnapshots.TabIndex = 66;
            this.saveWithSnapshots.Text = "Save project with snapshots";
            this.saveWithSnapshots.UseVisualStyleBackColor = false;
            // 
            // hintLabel
            // 
            this.hintLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hintLabel.BackColor = System.Drawing.Color.Transparent;
            this.hintLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.hintLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(141)))), ((int)(((byte)(183)))));
            this.hintLabel.Location = new System.Drawing.Point(4, 88);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hintLabel.Size = new System.Drawing.Size(148, 23);
            this.hintLabel.TabIndex = 65;
            this.hintLabel.Text = "Hint interval(ms):";
            // 
            // OptionsPanel
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.Controls.Add(this.undoRedoPanel);
            this.Controls.Add(this.logoTextBox);
            this.Controls.Add(this.gradientPanel2);
            this.Name = "OptionsPanel";
            this.Size = new System.Drawing.Size(232, 552);
            this.Load += new System.EventHandler(this.OptionsPanel_Load);
            this.VisibleChanged += new System.EventHandler(this.OptionsPanel_VisibleChanged);
            this.gradientPanel2.ResumeLayout(false);
            this.gradientPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.addLogoToInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.browseBtn)).EndInit();
            this.gradientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numOfFramesLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gradientSwitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.runWizardAtStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saveWithSnapshots)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hintLabel)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        #region [ ========== ILocalizable interface's realization ========== ]
        /// <summary> Performs localization of current control components. </summary>
        /// <param name="localizer"> Localizer instance containing information about resources. </param>
        /// <remarks>
        /// Current control and it's childs load information about captions, hints, images
        /// and colors from resources information. For example controls can load localized captions
        /// or images. 
        /// </remarks>
        public void Localize(Localizer localizer)
        {
            try
            {
                // A null localizer returns without changes, leaving the designer captions in place
                // and m_localizer as it was.
                if (localizer == null)
                {
                    return;
                }

                this.Cursor = HMCursors.DefaultCursor;

                m_localizer = localizer;

                // The chained assignment gives all four gradient panels the same start colour, so
                // the sections blend into one background.
                gradientPanel.StartColor = gradientPanel1.StartColor = undoRedoPanel.StartColor = gradientPanel2.StartColor =
                    localizer.GetColor(XmlNodes.FrmMainLeftPanel, XmlAttributes.LeftColorStart);
                gradientPanel.EndColor = gradientPanel1.EndColor = undoRedoPanel.EndColor = gradientPanel2.EndColor =
                    localizer.GetColor(XmlNodes.FrmMainLeftPanel, XmlAttributes.LeftColorEnd);

                hintLabel.Text = localizer.GetString(XmlNodes.OptionsHintInterval);
                hintLabel.ForeColor = localizer.GetTextColor(XmlNodes.OptionsHintInterval);
                hintLabel.Font = localizer.GetFont(XmlNodes.OptionsHintInterval);

                saveWithSnapshots.Text = localizer.GetString(XmlNodes.OptionsSaveWithSnaphosts);
                saveWithSnapshots.ForeColor = localizer.GetTextColor(XmlNodes.OptionsSaveWithSnaphosts);
                saveWithSnapshots.Font = localizer.GetFont(XmlNodes.OptionsSaveWithSnaphosts);

                runWizardAtStart.Text = localizer.GetString(XmlNodes.OptionsRunWizardOnStart);
                runWizardAtStart.ForeColor = localizer.GetTextColor(XmlNodes.OptionsRunWizardOnStart);
                runWizardAtStart.Font = localizer.GetFont(XmlNodes.OptionsRunWizardOnStart);

                gradientSwitch.Text = localizer.GetString(XmlNodes.OptionsGradientView);
                gradientSwitch.ForeColor = localizer.GetTextColor(XmlNodes.OptionsGradientView);
                gradientSwitch.Font = localizer.GetFont(XmlNodes.OptionsGradientView);

                numOfFramesLabel.Text = localizer.GetString(XmlNodes.OptionsNumberFrame);
                numOfFramesLabel.ForeColor = localizer.GetTextColor(XmlNodes.OptionsNumberFrame);
                numOfFramesLabel.Font = localizer.GetFont(XmlNodes.OptionsNumberFrame);

                addLogoToInterface.Text = localizer.GetString(XmlNodes.OptionsAddLogoToInterface);
                addLogoToInterface.ForeColor = localizer.GetTextColor(XmlNodes.OptionsAddLogoToInterface);
                addLogoToInterface.Font = localizer.GetFont(XmlNodes.OptionsAddLogoToInterface);

                browseBtn.NormalSkin = localizer.GetImage(XmlNodes.OptionsBrowseIcon);
                browseBtn.ActiveSkin = localizer.GetImage(XmlNodes.OptionsBrowseIcon, XmlAttributes.ImageHover);
                browseBtn.PressedSkin = localizer.GetImage(XmlNodes.OptionsBrowseIcon, XmlAttributes.ImagePressed);

                toolTip.SetToolTip(browseBtn, localizer.GetHint(XmlNodes.OptionsBrowseIcon));

                // Both spin edits share one set of up and down skins, so they always look the
                // same.
                intervalSpinEdit.upBtn.NormalSkin = numOfFrames.upBtn.NormalSkin = localizer.GetImage(XmlNodes.OptionsUpBtn);
                intervalSpinEdit.upBtn.ActiveSkin = numOfFrames.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.OptionsUpBtn, XmlAttributes.ImageHover);
                intervalSpinEdit.upBtn.PressedSkin = numOfFrames.upBtn.PressedSkin = localizer.GetImage(XmlNodes.OptionsUpBtn, XmlAttributes.ImagePressed);

                intervalSpinEdit.downBtn.NormalSkin = numOfFrames.downBtn.NormalSkin = localizer.GetImage(XmlNodes.OptionsDownBtn);
                intervalSpinEdit.downBtn.ActiveSkin = numOfFrames.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.OptionsDownBtn, XmlAttributes.ImageHover);
                intervalSpinEdit.downBtn.PressedSkin = numOfFrames.downBtn.PressedSkin = localizer.GetImage(XmlNodes.OptionsDownBtn, XmlAttributes.ImagePressed);

                #region Loading animated icons
                // These are frame file names, each appended directly to animationDir below.
                object[] animationFileNames = localizer.GetSequentialAttributes(XmlNodes.OptionsFrameList, XmlAttributes.FrameFileName);

                // Trimming a trailing backslash makes the join below add exactly one separator;
                // for example, "dir\" becomes "dir" and then "dir\" plus the attribute.
                string parentDirectory = Preferencer.CurrentDir;
                if (parentDirectory.EndsWith("\\"))
                {
                    parentDirectory = parentDirectory.Substring(0, parentDirectory.Length - 1);
                }
                // No separator is added between animationDir and each file name, so the attribute
                // value or the names themselves must supply it.
                string animationDir = parentDirectory + "\\" +
                        localizer.GetAttribute(XmlNodes.LOCALIZATION_LIST_NODE,
                        XmlAttributes.LOCALIZATION_WELCOME_SCREEN_ANIMATION_DIR);
                foreach (object obj in animationFileNames)
                {
                    // Missing files are skipped without notice, so the panel can hold fewer frames
                    // than the list names.
                    if (File.Exists(animationDir + obj.ToString()))
                    {
                        PictureBox pBox = new PictureBox();
                        pBox.Image = HMImageLoader.ImageFromFile(animationDir + obj.ToString());
                        animationPanel.Controls.Add(pBox);
                        // Every frame box is added hidden; only the first is made visible after
                        // the loop.
                        pBox.Visible = false;

                        pBox.SizeMode = PictureBoxSizeMode.CenterImage;
                        pBox.Dock = DockStyle.Fill;
                    }
                }

                // With at least one frame, the first is shown and animationTimer_Tick advances
                // from whichever frame is visible. With none, nothing is shown and the tick does
                // nothing.
                if (animationPanel.Controls.Count > 0)
                {
                    animationPanel.Controls[0].Visible = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure is passed on to the caller; Localize does not handle it itself.
                throw ex;
            }
        }
        #endregion
        #region [ ========== Other methods and functions ========== ]
        /// <summary>
        /// Looks only at the first element in the list. Returns null when the list is empty, when
        /// the node has no attributes, when the attribute is absent, or when anything throws.
        /// </summary>
        private XmlAttribute GetAttributeFromNode(XmlNodeList elemList, string attribute)
        {
            try
            {
                if (elemList.Count > 0)
                {
                    XmlNode node = elemList[0];
                    if (node.Attributes != null)
                    {
                        return node.Attributes[attribute];
                    }
                }
            }
            catch
            { }
            return null;
        }

        /// <summary>
        /// Reads each setting from the VALUE attribute of the first element named after its
        /// XmlNodes member. A missing element or attribute leaves the control unchanged. A missing
        /// or malformed file is not caught here, so the exception reaches the Load or
        /// VisibleChanged handler.
        /// </summary>
        private void LoadPreferences()
        {
            XmlDataDocument xmldoc = new XmlDataDocument();
            // With no resolver, the document cannot pull in external resources such as DTDs while
            // loading.
            xmldoc.XmlResolver = null;
            string subfolder = Path.GetDirectoryName(Application.ExecutablePath);
            if (subfolder.EndsWith("\\"))
            {
                subfolder = subfolder.Substring(0, subfolder.Length - 1);
            }
            xmldoc.Load(subfolder + "\\Data\\preferences.dat");

            XmlNodeList elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsSaveWithSnaphosts.ToString());
            XmlAttribute attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
            if (attr != null)
            {
                // The comparison ignores case, so "ENABLE" checks the box, while "Disable" or any
                // other text unchecks it.
                saveWithSnapshots.Checked = string.Compare(attr.Value, "Enable", true) == 0;
            }

            elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsRunWizardOnStart.ToString());
            attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
            if (attr != null)
            {
                runWizardAtStart.Checked = string.Compare(attr.Value, "Enable", true) == 0;
            }

            elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsGradientView.ToString());
            attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
            if (attr != null)
            {
                gradientSwitch.Checked = string.Compare(attr.Value, "Enable", true) == 0;
            }

            elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsAddLogoToInterface.ToString());
            attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
            if (attr != null)
            {
                addLogoToInterface.Checked = string.Compare(attr.Value, "Enable", true) == 0;
            }

            elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsLogoFile.ToString());
            attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
            // The saved logo path is accepted only if it has a directory part and the file still
            // exists; otherwise the text box and its tooltip keep their previous contents.
            if (attr != null && IsValidDirPath(attr.Value) && File.Exists(attr.Value))
            {
                logoTextBox.Text = attr.Value;
                toolTip.SetToolTip(logoTextBox, logoTextBox.Text);
            }

            // A non-numeric value makes Convert.ToInt32 throw, and the spin edit falls back to
            // 5000; a missing attribute leaves the current value.
            try
            {
                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsHintInterval.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    intervalSpinEdit.Value = Convert.ToInt32(attr.Value);
                }
            }
            catch
            {
                intervalSpinEdit.Value = 5000;
            }
            try
            {
                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsNumberFrame.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    numOfFrames.Value = Convert.ToInt32(attr.Value);
                }
            }
            catch
            {
                // Same fallback pattern: an unparsable frame count becomes 23, the designer
                // default.
                numOfFrames.Value = 23;
            }

        }
        /// <summary>
        /// Reloads the file and overwrites only the attributes that already exist, then saves.
        /// Settings absent from the file are never created, so they stay unsaved. Errors are shown
        /// in a message box instead of being thrown.
        /// </summary>
        private void SavePreferences()
        {
            try
            {
                XmlDataDocument xmldoc = new XmlDataDocument();
                xmldoc.XmlResolver = null;
                string subfolder = Path.GetDirectoryName(Application.ExecutablePath);
                if (subfolder.EndsWith("\\"))
                {
                    subfolder = subfolder.Substring(0, subfolder.Length - 1);
                }
                xmldoc.Load(subfolder + "\\Data\\preferences.dat");

                XmlNodeList elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsSaveWithSnaphosts.ToString());
                XmlAttribute attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    // Booleans are written as "Enable" or "Disable", the pair that LoadPreferences
                    // compares against.
                    attr.Value = saveWithSnapshots.Checked ? "Enable" : "Disable";
                }

                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsRunWizardOnStart.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    attr.Value = runWizardAtStart.Checked ? "Enable" : "Disable";
                }
                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsGradientView.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    attr.Value = gradientSwitch.Checked ? "Enable" : "Disable";
                }

                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsHintInterval.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    attr.Value = intervalSpinEdit.Value.ToString();
                }

                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsNumberFrame.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    attr.Value = numOfFrames.Value.ToString();
                }

                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsAddLogoToInterface.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    attr.Value = addLogoToInterface.Checked ? "Enable" : "Disable";
                }

                elemList = xmldoc.GetElementsByTagName(XmlNodes.OptionsLogoFile.ToString());
                attr = GetAttributeFromNode(elemList, XmlAttributes.VALUE.ToString());
                if (attr != null)
                {
                    // The text is written as it is, even when blank or pointing at a missing file;
                    // LoadPreferences filters it on the next read.
                    attr.Value = logoTextBox.Text;
                }

                xmldoc.Save(subfolder + "\\Data\\preferences.dat");
            }
            catch (Exception ex)
            {
                MessageShower.ShowError(ex.Message);
            }
        }
        private void OptionsPanel_VisibleChanged(object sender, EventArgs e)
        {
            // For 2nd and further times we can reload settings when this panel appears (tab "Options")
            bool alreadyShownAtLeastOnce = (this.Parent is AnimationPanel) &&
                !((AnimationPanel)this.Parent).IsAnimate;

            // The DesignMode check keeps the designer from touching the preferences file. The
            // first appearance is excluded because OptionsPanel_Load already loads the settings
            // then.
            if (Visible && alreadyShownAtLeastOnce && (!DesignMode)) // second, third,...appearences
            {
                LoadPreferences(); // Will reload settings when panel "Options" appears
            }
            if (!Visible && (!DesignMode))
            {
                // Hiding the panel saves the settings and stops the frame timer. The timer comes
                // back only through gradientSwitch_CheckedChanged or numOfFrames_ValueChanged.
                SavePreferences();
                animationTimer.Enabled = false;
            }
        }

        private void OptionsPanel_Load(object sender, EventArgs e)
        {
            LoadPreferences(); // Will load settings at the first appearence of this panel
            // FindForm must return a form here. Subscribing to Closed saves the settings when the
            // form closes even if the panel was never hidden.
            FindForm().Closed += new EventHandler(OptionsPanel_Closed);
        }

        private void OptionsPanel_Closed(object sender, EventArgs e)
        {
            SavePreferences();
        }

        private void gradientSwitch_CheckedChanged(object sender, EventArgs e)
        {
            // The frame-count spin edit and the preview timer follow the checkbox together, so
            // unchecking it freezes the preview on its current frame.
            numOfFrames.Enabled = gradientSwitch.Checked;
            animationTimer.Enabled = gradientSwitch.Checked;
        }

        private void numOfFrames_ValueChanged(object sender, EventArgs args)
        {
            // The count is set on the AnimationPanel type rather than on this panel's
            // animationPanel instance. The timer is re-enabled only if the gradient switch is on.
            AnimationPanel.NumOfFrames = numOfFrames.Value;
            animationTimer.Enabled = gradientSwitch.Checked;
        }

        /// <summary>
        /// Finds the first visible frame and animates to the next one, wrapping around. For
        /// example, with 3 frames and frame 2 visible, 2 + 1 = 3 is not less than 3, so frame 0 is
        /// shown. If no frame is visible, nothing happens.
        /// </summary>
        private void animationTimer_Tick(object sender, EventArgs e)
        {
            Control current = null;
            foreach (Control c in animationPanel.Controls)
            {
                if (c.Visible)
                {
                    current = c;
                    break;
                }
            }
            if (current != null)
            {
                int index = animationPanel.Controls.IndexOf(current);
                if (index + 1 < animationPanel.Controls.Count)
                {
                    animationPanel.ShowAndAnimate(index + 1);
                }
                else
                {
                    if (animationPanel.Controls.Count > 0)
                    {
                        animationPanel.ShowAndAnimate(0);
                    }
                }
            }
        }

        /// <summary>
        /// True when the path is not blank and has a non-empty directory part. For example,
        /// "logo.png" gives "" and returns false, while "pics\logo.png" gives "pics" and returns
        /// true. Exceptions from GetDirectoryName yield false.
        /// </summary>
        private bool IsValidDirPath(string path)
        {
            try
            {
                return path != null && path.Trim() != string.Empty
                    && Path.GetDirectoryName(path) != string.Empty;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Seeds the dialog with the current path, and sets the starting folder only when that path
        /// has a directory part. On OK, the chosen name becomes both the text and the tooltip, and
        /// that tooltip later feeds the hover hint. Errors are shown rather than thrown.
        /// </summary>
        private void browseBtn_Click(object sender, EventArgs e)
        {
            try
            {
                openDlg.FileName = logoTextBox.Text;
                openDlg.Title = m_localizer.GetString(XmlNodes.MessageOpenLogoFile);
                if (IsValidDirPath(logoTextBox.Text))
                {
                    openDlg.InitialDirectory = Path.GetDirectoryName(logoTextBox.Text);
                }
                openDlg.Filter = m_localizer.GetString(XmlNodes.MessageOpenLogoFilter);
                if (openDlg.ShowDialog() == DialogResult.OK)
                {
                    logoTextBox.Text = openDlg.FileName;
                    toolTip.SetToolTip(logoTextBox, logoTextBox.Text);
                }
            }
            catch (Exception ex)
            {
                MessageShower.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Shared with browseBtn, so pressing either control hides the form's hint.
        /// </summary>
        private void logoTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            Form form = FindForm();
            if (form != null && form is Core.IActionNotify)
            {
                ((Core.IActionNotify)form).HideHint();
            }
        }

        private void logoTextBox_MouseEnter(object sender, EventArgs e)
        {
            Form form = FindForm();
            if (form != null && form is Core.IActionNotify)
            {
                // GetToolTip returns an empty string when no tip is set, so controls without a
                // tooltip show no hint.
                string text = toolTip.GetToolTip(sender as Control);
                if (text.Trim().Length != 0)
                {
                    ((Core.IActionNotify)form).ShowHint(text);
                }
            }
        }

        private void logoTextBox_MouseLeave(object sender, EventArgs e)
        {
            Form form = FindForm();
            if (form != null && form is Core.IActionNotify)
            {
                ((Core.IActionNotify)form).HideHint();
            }
        }

        /// <summary>
        /// Loads the selected file, resamples it to the preview pane's size, and shows its pixel
        /// size, such as "640 x 480". The full image is disposed by the using block, while the
        /// thumbnail stays in the picture box. An unreadable file clears the preview.
        /// </summary>
        private void openDlg_SelectionChanged(object sender, EventArgs e)
        {
            PreviewPane pPane = openDlg.RightControl as PreviewPane;
            if (openDlg.FileName.Trim() != "" && pPane != null)
            {
                try
                {
                    using (Image img = HMImageLoader.ImageFromFile(openDlg.FileName))
                    {
                        Image thumb = DrawHelper.GetResampleThumb(img, pPane.Size);
                        pPane.SizeInfo = String.Format("{0} x {1}", img.Width, img.Height);
                        pPane.pictureBox.Image = thumb;
                    }
                }
                catch (Exception)
                {
                    pPane.pictureBox.Image = null;
                }
            }
        }

        /// <summary>
        /// Cancelling keeps the dialog open. An image wider than this panel, which the designer
        /// sets to 232 pixels, is refused; for example, a 300-pixel-wide logo is rejected. A file
        /// that cannot be read as an image is also refused, with a warning.
        /// </summary>
        private void openDlg_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                using (Image pic = Image.FromFile(openDlg.FileName))
                {
                    if (this.Size.Width < pic.Width)
                    {
                        MessageShower.ShowInformOK(m_localizer.GetString(XmlNodes.MessageBigLogoImage));
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageShower.ShowWarningOK(ex.Message);
                e.Cancel = true;
            }
        }

        private void openDlg_InitDone(object sender, EventArgs e)
        {
            MarshalDialogs.ExFileDialog fileDlg = sender as MarshalDialogs.ExFileDialog;
            PreviewPane pPane = fileDlg.RightControl as PreviewPane;
            if (pPane == null)
            {
                return;
            }
            // The logo dialog has no use for the snapshot option, so it hides that checkbox and
            // shows only the size label that SelectionChanged fills.
            pPane.ShowSnapshotCheckbox(false);
            pPane.ShowSizeLabel(true);
        }
        #endregion
        #region [ ========== Public member(s): props and methods ========== ]

        public int  HintInterval
        {
            // This property and those below read the live control values, which can differ from
            // the file until SavePreferences runs.
            get { return intervalSpinEdit.Value; }
        }

        public bool SaveWithSnapshotFlag
        {
            get { return saveWithSnapshots.Checked; }
        }

        public bool AddLogoToInterface
        {
            get { return addLogoToInterface.Checked; }
        }

        public string LogoFile
        {
            get { return logoTextBox.Text; }
        }

        public bool RunWizardAtStartFlag
        {
            get { return runWizardAtStart.Checked; }
        }

        public bool GradientSwitchFlag
        {
            get { return gradientSwitch.Checked; }
        }

        public int NumberOfFrames
        {
            get { return numOfFrames.Value; }
        }
        #endregion
        /// <summary> Instance created in constructor. Used for accessing UI elements from other places. </summary>
        public static OptionsPanel Instance
        {
            // Returns the last panel assigned by the constructor or by the setter, and null before
            // any panel is built.
            get { return OptionsPanel.instance; }
            set { OptionsPanel.instance = value; }
        }
    }
}
