/*
 * Uploads the current design, and with usedAll checked every snapshot too, through FacebookLoader
 * into either a new album named in the dialog or an existing album picked from the combo. Shown
 * connects and fills the combo, and FormClosed disconnects. Load validates the choice, flattens
 * all images into JPEG byte arrays keyed by random names, shows a ProgressDlg and starts a
 * BackgroundWorker that uploads them one by one. The worker reports counts to
 * ProgressDlg.Instance, and its completion disposes that dialog, reports any failure and closes
 * this one. The two checkbox handlers keep at most one mode checked and switch which inputs are
 * enabled.
 */
using System;
using System.IO;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// FacebookDlg. 
	/// </summary>
	public class FacebookDlg : Bradanor.PrivaVio.Gui.FadeForm, Bradanor.PrivaVio.IO.ILocalizable
	{
		#region UI instance variables
		private Bradanor.PrivaVio.Gui.GradientPanel mat;
        private Bradanor.PrivaVio.Gui.SkinButton okBtn;
        private Bradanor.PrivaVio.Gui.SkinLabel facebookLabel;
        private Bradanor.PrivaVio.Gui.SkinButton cancelBtn;
		private Bradanor.PrivaVio.Gui.SkinButton closeBtn;
		private System.ComponentModel.IContainer components;
		#endregion
        private Bradanor.PrivaVio.Gui.SkinEdit name;
        private System.Windows.Forms.ToolTip toolTip;
        private Bradanor.PrivaVio.Gui.SkinLabel descriptionLabel;
        private Bradanor.PrivaVio.Gui.SkinLabel nameLabel;
        private Bradanor.PrivaVio.Gui.SkinCheckbox newAlbum;
        private Bradanor.PrivaVio.Gui.SkinCheckbox existAlbum;
        private Bradanor.PrivaVio.Gui.SkinRadioButton usedActive;
        private Bradanor.PrivaVio.Gui.SkinRadioButton usedAll;
        private Bradanor.PrivaVio.Gui.SkinCombo albumsCombo;
        private Bradanor.PrivaVio.Gui.SkinEdit description;
        /// <summary>
        /// Random file name mapped to JPEG bytes. GenerationImages rebuilds it on each Load click
        /// on the UI thread, and worker_DoWork then reads it from the worker thread.
        /// </summary>
        private Hashtable images;
        /// <summary>
        /// A new worker is created on each Load click. DoWork reads this field to report progress.
        /// </summary>
        private BackgroundWorker worker;
        /// <summary>
        /// Set to true by the worker whenever an upload returns false. RunWorkerCompleted checks it
        /// together with e.Error.
        /// </summary>
        private bool error;
        private PictureBox pictureBox;
        /// <summary>
        /// Combo index of the last album the user committed. The value -1 means none, and
        /// okBtn_Click refuses the existing-album mode while it is -1.
        /// </summary>
        private int selectedAlbum = -1;

		/// <summary>
		/// The three styles make the form paint only in WM_PAINT and into an off-screen buffer,
		/// which cuts flicker on the skinned, rounded window. UpdateStyles applies them to the live
		/// window.
		/// </summary>
		public FacebookDlg()
		{
			InitializeComponent();
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            UpdateStyles();
		}

		/// <summary>
		/// components owns the toolTip. The panel and the controls on it are released by the base
		/// Dispose through the Controls collection.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FacebookDlg));
            this.mat = new Bradanor.PrivaVio.Gui.GradientPanel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.albumsCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.description = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.descriptionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.nameLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.name = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.okBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.usedActive = new Bradanor.PrivaVio.Gui.SkinRadioButton();
            this.usedAll = new Bradanor.PrivaVio.Gui.SkinRadioButton();
            this.existAlbum = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.newAlbum = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.facebookLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.albumsCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usedActive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usedAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.existAlbum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newAlbum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.facebookLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // mat
            // 
            this.mat.BackColor = System.Drawing.SystemColors.Control;
            this.mat.Caption = null;
            this.mat.Controls.Add(this.pictureBox);
            this.mat.Controls.Add(this.albumsCombo);
            this.mat.Controls.Add(this.description);
            this.mat.Controls.Add(this.descriptionLabel);
            this.mat.Controls.Add(this.usedAll);
            this.mat.Controls.Add(this.nameLabel);
            this.mat.Controls.Add(this.usedActive);
            this.mat.Controls.Add(this.name);
            this.mat.Controls.Add(this.existAlbum);
            this.mat.Controls.Add(this.newAlbum);
            this.mat.Controls.Add(this.closeBtn);
            this.mat.Controls.Add(this.cancelBtn);
            this.mat.Controls.Add(this.okBtn);
            this.mat.Controls.Add(this.facebookLabel);
            this.mat.CornerRadius = 10;
            this.mat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mat.EndColor = System.Drawing.Color.FromArgb(251, 239, 240);
            this.mat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.mat.HorizontalScroll = false;
            this.mat.InnerShadow = false;
            this.mat.Location = new System.Drawing.Point(0, 0);
            this.mat.Name = "mat";
            this.mat.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.mat.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.BottomRight;
            this.mat.ShowLineBorder = false;
            this.mat.ShowShadow = true;
            this.mat.Size = new System.Drawing.Size(289, 296);
            this.mat.StartColor = System.Drawing.Color.FromArgb(255, 192, 201);
            this.mat.TabIndex = 0;
            this.mat.VerticalScroll = false;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(12, 81);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(267, 8);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 4;
            this.pictureBox.TabStop = false;
            // 
            // albumsCombo
            // 
            this.albumsCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.albumsCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.albumsCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.albumsCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.albumsCombo.DropDownWidth = 100;
            this.albumsCombo.Enabled = false;
            this.albumsCombo.EndColor = System.Drawing.Color.FromArgb(211, 181, 179);
            this.albumsCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("albumsCombo.ExpandButtonNormal")));
            this.albumsCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.albumsCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.albumsCombo.ItemHeight = 17;
            this.albumsCombo.Location = new System.Drawing.Point(12, 235);
            this.albumsCombo.Name = "albumsCombo";
            this.albumsCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.albumsCombo.Size = new System.Drawing.Size(267, 23);
            this.albumsCombo.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(69)))), ((int)(((byte)(68)))));
            this.albumsCombo.TabIndex = 39;
            this.albumsCombo.SelectionChangeCommitted += new System.EventHandler(this.albumsCombo_SelectionChangeCommitted);
            // 
            // description
            // 
            this.description.EndColor = System.Drawing.Color.White;
            this.description.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.description.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.description.Location = new System.Drawing.Point(11, 179);
            this.description.Name = "description";
            this.description.PasswordChar = '\0';
            this.description.Size = new System.Drawing.Size(268, 24);
            this.description.StartColor = System.Drawing.Color.Empty;
            this.description.TabIndex = 169;
            this.description.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.descriptionLabel.ForeColor = System.Drawing.Color.Black;
            this.descriptionLabel.Location = new System.Drawing.Point(12, 161);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.descriptionLabel.Size = new System.Drawing.Size(265, 15);
            this.descriptionLabel.TabIndex = 168;
            this.descriptionLabel.Text = "Description";
            this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nameLabel
            // 
            this.nameLabel.BackColor = System.Drawing.Color.Transparent;
            this.nameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.nameLabel.ForeColor = System.Drawing.Color.Black;
            this.nameLabel.Location = new System.Drawing.Point(12, 116);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nameLabel.Size = new System.Drawing.Size(267, 15);
            this.nameLabel.TabIndex = 162;
            this.nameLabel.Text = "Album name";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // name
            // 
            this.name.EndColor = System.Drawing.Color.White;
            this.name.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.name.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.name.Location = new System.Drawing.Point(11, 134);
            this.name.Name = "name";
            this.name.PasswordChar = '\0';
            this.name.Size = new System.Drawing.Size(268, 24);
            this.name.StartColor = System.Drawing.Color.Empty;
            this.name.TabIndex = 5;
            this.name.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // okBtn
            // 
            this.okBtn.BackColor = System.Drawing.Color.Transparent;
            this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.okBtn.Enabled = false;
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.okBtn.ForeColor = System.Drawing.Color.White;
            this.okBtn.Location = new System.Drawing.Point(48, 262);
            this.okBtn.LockResize = false;
            this.okBtn.Name = "okBtn";
            this.okBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("okBtn.NormalSkin")));
            this.okBtn.Size = new System.Drawing.Size(90, 30);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "Load";
            this.okBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cancelBtn.ForeColor = System.Drawing.Color.White;
            this.cancelBtn.Location = new System.Drawing.Point(152, 262);
            this.cancelBtn.LockResize = false;
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
            this.cancelBtn.Size = new System.Drawing.Size(90, 30);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // usedActive
            // 
            this.usedActive.BackColor = System.Drawing.Color.Transparent;
            this.usedActive.Checked = true;
            this.usedActive.Location = new System.Drawing.Point(12, 35);
            this.usedActive.Name = "usedActive";
            this.usedActive.Size = new System.Drawing.Size(267, 20);
            this.usedActive.TabIndex = 7;
            this.usedActive.TabStop = true;
            this.usedActive.Text = "Used active image";
            this.usedActive.UseVisualStyleBackColor = false;
            // 
            // usedAll
            // 
            this.usedAll.BackColor = System.Drawing.Color.Transparent;
            this.usedAll.Location = new System.Drawing.Point(12, 58);
            this.usedAll.Name = "usedAll";
            this.usedAll.Size = new System.Drawing.Size(267, 20);
            this.usedAll.TabIndex = 8;
            this.usedAll.Text = "Used all image";
            this.usedAll.UseVisualStyleBackColor = false;
            // 
            // existAlbum
            // 
            this.existAlbum.BackColor = System.Drawing.Color.Transparent;
            this.existAlbum.Location = new System.Drawing.Point(12, 209);
            this.existAlbum.Name = "existAlbum";
            this.existAlbum.Size = new System.Drawing.Size(265, 20);
            this.existAlbum.TabIndex = 6;
            this.existAlbum.Text = "Used exist album";
            this.existAlbum.UseVisualStyleBackColor = false;
            this.existAlbum.CheckedChanged += new System.EventHandler(this.existAlbum_CheckedChanged);
            // 
            // newAlbum
            // 
            this.newAlbum.BackColor = System.Drawing.Color.Transparent;
            this.newAlbum.Checked = true;
            this.newAlbum.CheckState = System.Windows.Forms.CheckState.Checked;
            this.newAlbum.Location = new System.Drawing.Point(12, 93);
            this.newAlbum.Name = "newAlbum";
            this.newAlbum.Size = new System.Drawing.Size(267, 20);
            this.newAlbum.TabIndex = 5;
            this.newAlbum.Text = "Create new album";
            this.newAlbum.UseVisualStyleBackColor = false;
            this.newAlbum.CheckedChanged += new System.EventHandler(this.newAlbum_CheckedChanged);
            // 
            // closeBtn
            // 
            this.closeBtn.BackColor = System.Drawing.Color.Transparent;
            this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeBtn.Location = new System.Drawing.Point(260, 6);
            this.closeBtn.LockResize = false;
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
            this.closeBtn.Size = new System.Drawing.Size(24, 24);
            this.closeBtn.TabIndex = 151;
            this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // facebookLabel
            // 
            this.facebookLabel.BackColor = System.Drawing.Color.Transparent;
            this.facebookLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.facebookLabel.ForeColor = System.Drawing.Color.White;
            this.facebookLabel.Location = new System.Drawing.Point(8, 5);
            this.facebookLabel.Name = "facebookLabel";
            this.facebookLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.facebookLabel.Size = new System.Drawing.Size(253, 23);
            this.facebookLabel.TabIndex = 131;
            this.facebookLabel.Text = "Basic colors:";
            this.facebookLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FacebookDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(289, 296);
            this.ControlBox = false;
            this.Controls.Add(this.mat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FacebookDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ColorPickerDlg";
            this.SizeChanged += new System.EventHandler(this.FacebookDlg_SizeChanged);
            this.Shown += new System.EventHandler(this.FacebookDlg_Shown);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FacebookDlg_FormClosed);
            this.mat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.albumsCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.descriptionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usedActive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usedAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.existAlbum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newAlbum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.facebookLabel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// closeBtn is wired here as well. Close raises FormClosed, so either button ends the
		/// FacebookLoader connection.
		/// </summary>
		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// Region Settings
		private void FacebookDlg_SizeChanged(object sender, System.EventArgs e)
		{
			// The width and height are checked so no region is built from an empty rectangle, for
			// example while minimized. The 10,10 matches the panel CornerRadius.
			if( Width!=0 && Height!=0 )
                Region = NativeMethods.CreateRoundRectRgn(ClientRectangle, 10, 10);
		}

		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
		{
			try
			{
				// Without a localizer the designer defaults stay. Any error while loading
				// resources is swallowed, so some controls may keep their default text.
				if (localizer == null)
					return;

				okBtn.NormalSkin = localizer.GetImage(XmlNodes.IDA_OKBTN);
				okBtn.ActiveSkin = localizer.GetImage(XmlNodes.IDA_OKBTN, XmlAttributes.IDA_ACTIVE);
				okBtn.PressedSkin = localizer.GetImage(XmlNodes.IDA_OKBTN, XmlAttributes.IDA_PRESSED);
				okBtn.DisabledSkin = localizer.GetImage(XmlNodes.IDA_OKBTN, XmlAttributes.IDA_DISABLED);
				okBtn.Text = localizer.GetString(XmlNodes.IDA_OKBTN);
				toolTip.SetToolTip(okBtn, localizer.GetHint(XmlNodes.IDA_OKBTN));

				cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.IDA_CANCELBTN);
				cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.IDA_CANCELBTN, XmlAttributes.IDA_ACTIVE);
				cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.IDA_CANCELBTN, XmlAttributes.IDA_PRESSED);
				cancelBtn.DisabledSkin = localizer.GetImage(XmlNodes.IDA_CANCELBTN, XmlAttributes.IDA_DISABLED);
				cancelBtn.Text = localizer.GetString(XmlNodes.IDA_CANCELBTN);
				toolTip.SetToolTip(cancelBtn, localizer.GetHint(XmlNodes.IDA_CANCELBTN));

                newAlbum.Text = localizer.GetString(XmlNodes.IDA_NEWALBUM);
                existAlbum.Text = localizer.GetString(XmlNodes.IDA_EXISTALBUM);
                usedActive.Text = localizer.GetString(XmlNodes.IDA_USEDACTIVE);
                usedAll.Text = localizer.GetString(XmlNodes.IDA_USEDALL);
                facebookLabel.Text = localizer.GetString(XmlNodes.IDA_SAVETOFB);
                // The caption takes its color and font from the basic palette caption entries. The
                // name and description labels borrow the face stat and face count entries.
                facebookLabel.ForeColor = localizer.GetTextColor(XmlNodes.IDA_BASICPALCAPTION);
                facebookLabel.Font = localizer.GetFont(XmlNodes.IDA_BASICPALCAPTION);

                nameLabel.Text = localizer.GetString(XmlNodes.IDA_NAMELABEL);
                nameLabel.ForeColor = localizer.GetColor(XmlNodes.IDA_FACESTAT, XmlAttributes.IDA_STATCOLOR);
                nameLabel.Font = localizer.GetFont(XmlNodes.IDA_FACECOUNTLABEL);

                descriptionLabel.Text = localizer.GetString(XmlNodes.IDA_DESCRIPTIONLABEL);
                descriptionLabel.ForeColor = localizer.GetColor(XmlNodes.IDA_FACESTAT, XmlAttributes.IDA_STATCOLOR);
                descriptionLabel.Font = localizer.GetFont(XmlNodes.IDA_FACECOUNTLABEL);
            }
			catch {}
		}

        private void newAlbum_CheckedChanged(object sender, EventArgs e)
        {
            // The handler is detached while the other box is cleared, so the two handlers don't
            // set each other off. Together they keep at most one of the boxes checked.
            existAlbum.CheckedChanged -= new EventHandler(existAlbum_CheckedChanged);
            existAlbum.Checked = false;
            existAlbum.CheckedChanged += new EventHandler(existAlbum_CheckedChanged);

            // Unchecking newAlbum by hand also runs this, so it enables the name fields even then.
            name.Enabled = description.Enabled = true;
            // In new-album mode the combo is disabled, but selectedAlbum keeps the last committed
            // index.
            albumsCombo.Enabled = false;
        }

        /// <summary>
        /// Runs on unchecking as well as checking, so unchecking existAlbum still disables the name
        /// fields and enables the combo. With both boxes clear, okBtn_Click rejects the click with
        /// IDS_NOSELECT.
        /// </summary>
        private void existAlbum_CheckedChanged(object sender, EventArgs e)
        {
            newAlbum.CheckedChanged -= new EventHandler(newAlbum_CheckedChanged);
            newAlbum.Checked = false;
            newAlbum.CheckedChanged += new EventHandler(newAlbum_CheckedChanged);

            name.Enabled = description.Enabled = false;
            albumsCombo.Enabled = true;
        }

        private void FacebookDlg_Shown(object sender, EventArgs e)
        {
            // The connection is tried only once the form is visible, so a failure can show its
            // message over the dialog before it closes. Load stays disabled until albums have been
            // fetched.
            if (!FacebookLoader.Connect())
            {
                MessageShower.ShowInformOK(XmlNodes.IDS_NOFBACCESS);
                Close();
            }
            else
            {
                // The names are added in the order returned. That order is what makes the combo
                // index usable later as the album index.
                ArrayList albums = FacebookLoader.GetAlbumsNames();
                if (albums.Count > 0)
                {
                    albumsCombo.Items.AddRange(albums.ToArray());
                }
                else
                {
                    // With no albums there is nothing to pick, so only a new album can be chosen.
                    existAlbum.Enabled = false;
                }

                okBtn.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on every close, including after a failed Connect in Shown.
        /// </summary>
        private void FacebookDlg_FormClosed(object sender, FormClosedEventArgs e)
        {
            FacebookLoader.Disconnect();
        }       

        private void okBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The two checks below run before any work. A new album needs a name, and an
                // existing album needs a committed combo selection.
                int type = 0; //1 - new, 2 - exist
                if (newAlbum.Checked && name.Text.Length == 0)
                {
                    MessageShower.ShowInformOK(XmlNodes.IDS_NONAME);
                    return;
                }
                if (!newAlbum.Checked && (!existAlbum.Checked || selectedAlbum == -1))
                {
                    MessageShower.ShowInformOK(XmlNodes.IDS_NOSELECT);
                    return;
                }

                // Every image is encoded before the progress dialog appears. If encoding throws,
                // nothing is uploaded, the catch below reports it and this dialog stays open.
                GenerationImages();
                ProgressDlg dlg = new ProgressDlg();
                dlg.Progress = 0;
                // The maximum is the number of images. For example, the active design plus 3
                // snapshots gives 4, and the worker reports 1 through 4.
                dlg.Maximum = images.Count;
                dlg.Progress = 0;
                // FindForm on a form returns the form itself, so this dialog owns the progress
                // window.
                dlg.Owner = FindForm();
                dlg.Show();
                // Lets the progress dialog paint before the worker is started.
                Application.DoEvents();

                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                // Validation above guarantees that either newAlbum is checked or existAlbum is
                // checked with a committed album, so type 2 always has an album index.
                if (newAlbum.Checked)
                    type = 1;
                else
                    type = 2;
                // The mode is passed as an argument so the worker branches on it and doesn't read
                // the checkboxes from its thread.
                worker.RunWorkerAsync(type);
            }
            catch
            {
                MessageShower.ShowInformOK(XmlNodes.IDS_FACEBOOKERROR);
            }
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends, whether it finished, broke on cancel or
        /// failed. The dialog closes in every case, and the error message comes first if any upload
        /// failed.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            GC.Collect();
            Thread.Sleep(1000);
            // ProgressDlg.Instance is a static reference to the open progress window. Disposing it
            // removes the window before the message and the Close below.
            if (ProgressDlg.Instance != null)
            {
                ProgressDlg.Instance.Dispose();
            }
            if (error || e.Error != null)
            {
                MessageShower.ShowInformOK(XmlNodes.IDS_FACEBOOKERROR);
            }

            Close();
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so the
        /// progress control can be set directly.
        /// </summary>
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressDlg.Instance != null)
                ProgressDlg.Instance.Progress = e.ProgressPercentage;
        }

        /// <summary>
        /// Runs on a worker thread yet reads name.Text, description.Text and the Hashtable built on
        /// the UI thread. The album, name and images must not change until RunWorkerCompleted.
        /// Progress is a count of uploaded images, not a percentage, to match the dialog Maximum of
        /// images.Count.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (worker.CancellationPending)
                e.Cancel = true;

            if (!e.Cancel)
            {
                int progress = 0;
                // 1 means a new album and 2 an existing one, as set in okBtn_Click. Any other
                // value leaves the switch without uploading anything.
                int type = (int)e.Argument;
                switch (type)
                {
                    case 1:
                        // The album is created once, before any image is sent. The uploads then
                        // refer to it by the same name.Text.
                        FacebookLoader.CreateAlbum(name.Text, description.Text);
                        foreach (string s in images.Keys)
                        {
                            // The progress dialog is shown before the worker starts, so Instance
                            // is expected to be set here. Cancel stops before the next image;
                            // images already sent stay in the album.
                            if (ProgressDlg.Instance.CancelPressed)
                                break;

                            // The new album is addressed by its name, so two albums with the same
                            // name can't be told apart here. A failed image sets error and the
                            // loop goes on with the rest.
                            if (FacebookLoader.LoadImageToNewAlbum(name.Text, (byte[])images[s], s))
                            {
                                // Only successful uploads advance the count, so failures leave the
                                // bar short of its maximum. For example, 4 images with one failure
                                // end at 3 of 4, and error is set.
                                progress++;
                                worker.ReportProgress(progress);
                            }
                            else
                            {
                                error = true;
                            }
                        }
                        break;

                    case 2:
                        // Same loop as the new-album case, except that each image goes to the
                        // album at selectedAlbum.
                        foreach (string s in images.Keys)
                        {
                            if (ProgressDlg.Instance.CancelPressed)
                                break;

                            // selectedAlbum is the combo index, which relies on the combo items
                            // keeping the order returned by GetAlbumsNames.
                            if (FacebookLoader.LoadImageToExistAlbum(selectedAlbum, (byte[])images[s], s))
                            {
                                progress++;
                                worker.ReportProgress(progress);
                            }
                            else
                            {
                                error = true;
                            }
                        }
                        break;
                }
            }
        }

        private byte[] ConvertImageToByteMass(Image image)
        {
            byte[] mass;
            try
            {
                // Encodes as JPEG into memory. The byte array remains valid after the stream is
                // disposed, because ToArray copies it.
                using (MemoryStream code = new MemoryStream())
                {
                    image.Save(code, System.Drawing.Imaging.ImageFormat.Jpeg);
                    mass = code.ToArray();
                }
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace and passes the failure on to
                // okBtn_Click's catch.
                throw;
            }

            return mass;
        }

        /// <summary>
        /// Path.GetRandomFileName returns a random name of 8.3 form without creating a file, unlike
        /// GetTempFileName.
        /// </summary>
        private string GetUniqueName()
        {
            return Path.GetRandomFileName();
        }

        /// <summary>
        /// Always holds the active design first. With usedAll checked, each snapshot is rebuilt
        /// into a WorkArea and flattened as well. A Hashtable has no order, so upload order can
        /// differ from the order images were added.
        /// </summary>
        private void GenerationImages()
        {
            //Add active image
            images = new Hashtable();
            // Random file names act as keys and as picture names. A repeated key would make Add
            // throw, and okBtn_Click's catch would report it as an upload error.
            images.Add(GetUniqueName(), ConvertImageToByteMass(WorkArea.Instance.CreateFlatImage().Clone() as Image));

            // With usedActive checked, only the single active image is uploaded.
            if (usedAll.Checked)
            {
                //Add from snapshot
                if (SnapShot.Instance != null)
                {
                    WorkAreaInfo info;
                    WorkArea snapShotItem;

                    foreach (SnapShotItem item in SnapShot.Instance.Items)
                    {
                        // Each stored snapshot is turned back into a WorkAreaInfo before it can be
                        // loaded and flattened.
                        info = item.Deserialize();
                        // A new WorkArea for each snapshot, so loading it leaves the live
                        // WorkArea.Instance as it was.
                        snapShotItem = new WorkArea(true);
                        snapShotItem.LoadFromWorkAreaInfo(info, false);
                        images.Add(GetUniqueName(), ConvertImageToByteMass(snapShotItem.CreateFlatImage().Clone() as Image));
                    }
                }
            }   
        }

        private void albumsCombo_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for a user choice, so selectedAlbum stays -1
            // until the user picks an album.
            selectedAlbum = albumsCombo.SelectedIndex;
        }
    }
}
