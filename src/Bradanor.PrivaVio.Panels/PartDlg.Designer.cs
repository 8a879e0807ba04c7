using System;
using System.Windows.Forms;
using System.Drawing;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Panels
{
    public partial class PartDlg
    {
        private SkinButton closeBtn;
        private SkinLabel usrParamLabel;
        internal SkinCombo usrParamCombo;
        internal SkinEdit templIdEdit;
        private SkinLabel idLabel;
        internal CheckComboBox paramValuesCombo;
        private SkinLabel catLabel;
        private SkinLabel typeLabel;
        internal SkinCombo partCombo;
        internal SkinCombo genderCombo;
        private ExSaveFileDialog saveDlg;
        private SkinButton smallCloseBtn;
        private GradientPanel gradientPanel;
        private SkinLabel captionLabel;
        private SkinLabel infoText;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PartDlg));
            this.closeBtn = new SkinButton();
            this.usrParamLabel = new SkinLabel();
            this.usrParamCombo = new SkinCombo();
            this.templIdEdit = new SkinEdit();
            this.idLabel = new SkinLabel();
            this.paramValuesCombo = new CheckComboBox();
            this.genderCombo = new SkinCombo();
            this.catLabel = new SkinLabel();
            this.typeLabel = new SkinLabel();
            this.partCombo = new SkinCombo();
            this.saveDlg = new ExSaveFileDialog();
            this.smallCloseBtn = new SkinButton();
            this.gradientPanel = new GradientPanel();
            this.infoText = new SkinLabel();
            this.captionLabel = new SkinLabel();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usrParamLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usrParamCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.idLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paramValuesCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.genderCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.catLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.partCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).BeginInit();
            this.gradientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.infoText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // closeBtn
            // 
            this.closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.closeBtn.BackColor = Color.Transparent;
            this.closeBtn.Cursor = Cursors.Hand;
            this.closeBtn.ForeColor = Color.White;
            this.closeBtn.Location = new Point(36, 307);
            this.closeBtn.LockResize = false;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.NormalSkin = (Image)resources.GetObject("closeBtn.NormalSkin");
            this.closeBtn.Size = new Size(192, 28);
            this.closeBtn.TabIndex = 7;
            this.closeBtn.Text = "Close";
            this.closeBtn.TransparentColor = Color.FromArgb(0, 0, 64);
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // usrParamLabel
            // 
            this.usrParamLabel.BackColor = Color.Transparent;
            this.usrParamLabel.ForeColor = Color.White;
            this.usrParamLabel.Location = new Point(8, 240);
            this.usrParamLabel.Name = "usrParamLabel";
            this.usrParamLabel.RightToLeft = RightToLeft.No;
            this.usrParamLabel.Size = new Size(96, 23);
            this.usrParamLabel.TabIndex = 26;
            this.usrParamLabel.Text = "User parameter:";
            this.usrParamLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.usrParamLabel.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.usrParamLabel.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.usrParamLabel.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // usrParamCombo
            // 
            this.usrParamCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.usrParamCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.usrParamCombo.Enabled = false;
            this.usrParamCombo.EndColor = Color.White;
            this.usrParamCombo.ExpandButtonNormal = (Image)resources.GetObject("usrParamCombo.ExpandButtonNormal");
            this.usrParamCombo.ForeColor = Color.FromArgb(16, 134, 162);
            this.usrParamCombo.Location = new Point(104, 240);
            this.usrParamCombo.Name = "usrParamCombo";
            this.usrParamCombo.RightToLeft = RightToLeft.No;
            this.usrParamCombo.Size = new Size(152, 21);
            this.usrParamCombo.TabIndex = 25;
            this.usrParamCombo.SelectionChangeCommitted += new EventHandler(this.usrParamCombo_SelectionChangeCommitted);
            // 
            // templIdEdit
            // 
            this.templIdEdit.EndColor = Color.White;
            this.templIdEdit.ForeColor = Color.Black;
            this.templIdEdit.Location = new Point(104, 144);
            this.templIdEdit.Name = "templIdEdit";
            this.templIdEdit.OnlyDigits = true;
            this.templIdEdit.PasswordChar = '\0';
            this.templIdEdit.Size = new Size(152, 22);
            this.templIdEdit.StartColor = Color.Black;
            this.templIdEdit.TabIndex = 15;
            this.templIdEdit.TextAlign = HorizontalAlignment.Left;
            this.templIdEdit.TextChanged += new EventHandler(this.templIdEdit_TextChanged);
            this.templIdEdit.Validating += new System.ComponentModel.CancelEventHandler(this.templIdEdit_Validating);
            // 
            // idLabel
            // 
            this.idLabel.BackColor = Color.Transparent;
            this.idLabel.ForeColor = Color.White;
            this.idLabel.Location = new Point(8, 144);
            this.idLabel.Name = "idLabel";
            this.idLabel.RightToLeft = RightToLeft.No;
            this.idLabel.Size = new Size(96, 23);
            this.idLabel.TabIndex = 16;
            this.idLabel.Text = "Part id:";
            this.idLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.idLabel.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.idLabel.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.idLabel.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // paramValuesCombo
            // 
            this.paramValuesCombo.BitwiseValue64 = 0L;
            this.paramValuesCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.paramValuesCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.paramValuesCombo.Enabled = false;
            this.paramValuesCombo.EndColor = Color.White;
            this.paramValuesCombo.ExpandButtonNormal = (Image)resources.GetObject("paramValuesCombo.ExpandButtonNormal");
            this.paramValuesCombo.ForeColor = Color.FromArgb(16, 134, 162);
            this.paramValuesCombo.Location = new Point(8, 280);
            this.paramValuesCombo.Name = "paramValuesCombo";
            this.paramValuesCombo.RightToLeft = RightToLeft.No;
            this.paramValuesCombo.Size = new Size(248, 21);
            this.paramValuesCombo.TabIndex = 27;
            this.paramValuesCombo.SelectedIndexChanged += new EventHandler(this.paramValuesCombo_SelectedIndexChanged);
            this.paramValuesCombo.DropUp += new EventHandler(this.paramValuesCombo_DropUp);
            // 
            // genderCombo
            // 
            this.genderCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.genderCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.genderCombo.Enabled = false;
            this.genderCombo.EndColor = Color.White;
            this.genderCombo.ExpandButtonNormal = (Image)resources.GetObject("genderCombo.ExpandButtonNormal");
            this.genderCombo.ForeColor = Color.FromArgb(16, 134, 162);
            this.genderCombo.Location = new Point(104, 184);
            this.genderCombo.Name = "genderCombo";
            this.genderCombo.RightToLeft = RightToLeft.No;
            this.genderCombo.Size = new Size(152, 21);
            this.genderCombo.TabIndex = 28;
            this.genderCombo.SelectionChangeCommitted += new EventHandler(this.genderCombo_SelectionChangeCommitted);
            // 
            // catLabel
            // 
            this.catLabel.BackColor = Color.Transparent;
            this.catLabel.ForeColor = Color.White;
            this.catLabel.Location = new Point(8, 184);
            this.catLabel.Name = "catLabel";
            this.catLabel.RightToLeft = RightToLeft.No;
            this.catLabel.Size = new Size(96, 23);
            this.catLabel.TabIndex = 29;
            this.catLabel.Text = "Gender:";
            this.catLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.catLabel.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.catLabel.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.catLabel.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // typeLabel
            // 
            this.typeLabel.BackColor = Color.Transparent;
            this.typeLabel.ForeColor = Color.White;
            this.typeLabel.Location = new Point(8, 104);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.RightToLeft = RightToLeft.No;
            this.typeLabel.Size = new Size(96, 23);
            this.typeLabel.TabIndex = 30;
            this.typeLabel.Text = "Part type:";
            this.typeLabel.TextAlign = ContentAlignment.MiddleLeft;
            this.typeLabel.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.typeLabel.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.typeLabel.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // partCombo
            // 
            this.partCombo.DrawMode = DrawMode.OwnerDrawVariable;
            this.partCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.partCombo.EndColor = Color.White;
            this.partCombo.ExpandButtonNormal = (Image)resources.GetObject("partCombo.ExpandButtonNormal");
            this.partCombo.ForeColor = Color.FromArgb(16, 134, 162);
            this.partCombo.Location = new Point(104, 104);
            this.partCombo.Name = "partCombo";
            this.partCombo.RightToLeft = RightToLeft.No;
            this.partCombo.Size = new Size(152, 21);
            this.partCombo.TabIndex = 31;
            this.partCombo.SelectedIndexChanged += new EventHandler(this.partCombo_SelectedIndexChanged);
            // 
            // saveDlg
            // 
            this.saveDlg.ControlsCaptions = new FileDlgControlsCaptions("", "", "", "", "", "", "");
            this.saveDlg.Layout = new DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
            this.saveDlg.StartPosition = DialogStartPosition.Default;
            this.saveDlg.SelectionChanged += new EventHandler(this.saveDlg_SelectionChanged);
            // 
            // smallCloseBtn
            // 
            this.smallCloseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.smallCloseBtn.BackColor = Color.Transparent;
            this.smallCloseBtn.Cursor = Cursors.Hand;
            this.smallCloseBtn.DialogResult = DialogResult.Cancel;
            this.smallCloseBtn.ForeColor = SystemColors.ControlText;
            this.smallCloseBtn.Location = new Point(240, 0);
            this.smallCloseBtn.LockResize = false;
            this.smallCloseBtn.Name = "smallCloseBtn";
            this.smallCloseBtn.NormalSkin = (Image)resources.GetObject("smallCloseBtn.NormalSkin");
            this.smallCloseBtn.Size = new Size(24, 24);
            this.smallCloseBtn.TabIndex = 32;
            this.smallCloseBtn.TabStop = false;
            this.smallCloseBtn.TransparentColor = Color.FromArgb(0, 0, 64);
            this.smallCloseBtn.UseVisualStyleBackColor = false;
            this.smallCloseBtn.Click += new EventHandler(this.closeBtn_Click);
            // 
            // gradientPanel
            // 
            this.gradientPanel.Caption = null;
            this.gradientPanel.Controls.Add(this.infoText);
            this.gradientPanel.Controls.Add(this.captionLabel);
            this.gradientPanel.Controls.Add(this.usrParamCombo);
            this.gradientPanel.Controls.Add(this.templIdEdit);
            this.gradientPanel.Controls.Add(this.idLabel);
            this.gradientPanel.Controls.Add(this.paramValuesCombo);
            this.gradientPanel.Controls.Add(this.genderCombo);
            this.gradientPanel.Controls.Add(this.catLabel);
            this.gradientPanel.Controls.Add(this.typeLabel);
            this.gradientPanel.Controls.Add(this.partCombo);
            this.gradientPanel.Controls.Add(this.closeBtn);
            this.gradientPanel.Controls.Add(this.usrParamLabel);
            this.gradientPanel.Controls.Add(this.smallCloseBtn);
            this.gradientPanel.CornerRadius = 10;
            this.gradientPanel.Dock = DockStyle.Fill;
            this.gradientPanel.EndColor = Color.FromArgb(149, 52, 63);
            this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.gradientPanel.HorizontalScroll = false;
            this.gradientPanel.InnerShadow = false;
            this.gradientPanel.Location = new Point(0, 0);
            this.gradientPanel.Name = "gradientPanel";
            this.gradientPanel.ShadowAnchors = AnchorStyles.Top | AnchorStyles.Left;
            this.gradientPanel.ShadowStyle = ShadowStyle.Outer;
            this.gradientPanel.ShowLineBorder = false;
            this.gradientPanel.ShowShadow = true;
            this.gradientPanel.Size = new Size(264, 344);
            this.gradientPanel.StartColor = Color.FromArgb(149, 52, 63);
            this.gradientPanel.TabIndex = 33;
            this.gradientPanel.VerticalScroll = false;
            this.gradientPanel.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.gradientPanel.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.gradientPanel.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // infoText
            // 
            this.infoText.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.infoText.BackColor = Color.Transparent;
            this.infoText.ForeColor = Color.White;
            this.infoText.Location = new Point(3, 30);
            this.infoText.Name = "infoText";
            this.infoText.RightToLeft = RightToLeft.No;
            this.infoText.Size = new Size(256, 64);
            this.infoText.TabIndex = 33;
            this.infoText.Text = "Hairstyle id:";
            this.infoText.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.infoText.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.infoText.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // captionLabel
            // 
            this.captionLabel.BackColor = Color.Transparent;
            this.captionLabel.Font = new Font("Tahoma", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.captionLabel.ForeColor = Color.White;
            this.captionLabel.Location = new Point(7, 8);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.RightToLeft = RightToLeft.No;
            this.captionLabel.Size = new Size(164, 16);
            this.captionLabel.TabIndex = 20;
            this.captionLabel.Text = "Save as part";
            this.captionLabel.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            this.captionLabel.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.captionLabel.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            // 
            // PartDlg
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(264, 344);
            this.Controls.Add(this.gradientPanel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PartDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Save part info";
            this.Load += new EventHandler(this.PartDlg_Load);
            this.MouseUp += new MouseEventHandler(this.mat_MouseUp);
            this.Paint += new PaintEventHandler(this.PartDlg_Paint);
            this.SizeChanged += new EventHandler(this.PartDlg_SizeChanged);
            this.Closed += new EventHandler(this.PartDlg_Closed);
            this.Activated += new EventHandler(this.PartDlg_Activated);
            this.MouseDown += new MouseEventHandler(this.mat_MouseDown);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PartDlg_Closing);
            this.MouseMove += new MouseEventHandler(this.mat_MouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usrParamLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usrParamCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.idLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paramValuesCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.genderCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.catLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.partCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).EndInit();
            this.gradientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.infoText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
