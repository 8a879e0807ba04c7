/*
 * Signs the user in to the Picasa web albums service, then uploads the current design as JPEG,
 * optionally with every saved snapshot, to a new or an existing album. The Shown handler runs the
 * login dialog, connects PicasaLoader, fills the album combo and enables Load. okBtn_Click checks
 * the input, renders the images into the images table, shows a progress window, subscribes OnDone
 * and OnProgress on PicasaLoader's service and starts a feed query, creating the album first when
 * asked. OnDone turns a finished query into one InsertAsync per image. The states list tracks
 * pending calls, so OnDone ignores foreign events, FormClosed cancels leftovers and the upload
 * that empties it closes the dialog.
 */
namespace Bradanor
{
    namespace PrivaVio
    {
        namespace Tools
        {
            using System;
            using System.Text;
            using System.Data;
            using System.Drawing;
            using System.ComponentModel;
            using System.IO;
            using System.Collections;
            using System.Windows.Forms;
            using System.Drawing.Imaging;
            using System.Collections.Generic;
            using Bradanor.PrivaVio;
            using Bradanor.PrivaVio.Core;
            using Bradanor.PrivaVio.Gui;
            using Google.GData.Photos;
            using Google.GData.Client;

            /// <summary>
            /// Borderless skinned dialog; implementing ILocalizable lets Localize replace the
            /// designer texts, skins, colours and fonts.
            /// </summary>
            public class PicasaDlg : Bradanor.PrivaVio.Gui.FadeForm, Bradanor.PrivaVio.IO.ILocalizable
            {
                private Bradanor.PrivaVio.Gui.GradientPanel mat;
                private Bradanor.PrivaVio.Gui.SkinButton okBtn;
                private Bradanor.PrivaVio.Gui.SkinLabel facebookLabel;
                private Bradanor.PrivaVio.Gui.SkinButton cancelBtn;
                private Bradanor.PrivaVio.Gui.SkinButton closeBtn;
                private Bradanor.PrivaVio.Gui.SkinEdit name;
                private ToolTip toolTip;
                private SkinLabel descriptionLabel;
                private SkinLabel nameLabel;
                private IContainer components;
                private SkinCheckbox newAlbum;
                private SkinCheckbox existAlbum;
                private SkinRadioButton usedActive;
                private SkinRadioButton usedAll;
                private SkinCombo albumsCombo;
                private SkinEdit description;
                /// <summary>
                /// Maps each random file name to its JPEG bytes; rebuilt by GenerationImages on
                /// every valid Load click and read by OnDone when a query finishes.
                /// </summary>
                private Hashtable images;
                /// <summary>
                /// Feed of the album returned by the last finished query; its Post URI is where
                /// every image is inserted.
                /// </summary>
                private PicasaFeed photoFeed;
                /// <summary>
                /// Count of progress events in the current run, shown as the progress bar value;
                /// reset to 0 on each Load click.
                /// </summary>
                private int persent;
                /// <summary>
                /// Assigned from PicasaLoader.picasaService in okBtn_Click, after Connect has
                /// authenticated it in the Shown handler.
                /// </summary>
                private PicasaService picasaService;
                /// <summary>
                /// Combo index of the committed album choice; -1 means the user has not picked one,
                /// which okBtn_Click rejects.
                /// </summary>
                private int selectedAlbum = -1;
                private PictureBox pictureBox;
                /// <summary>
                /// Pending async operations started by this dialog; each state is added before its
                /// call starts and removed in OnDone.
                /// </summary>
                private List<UserState> states = new List<UserState>();

                public PicasaDlg()
                {
                    InitializeComponent();

                    // Full user painting with double buffering reduces flicker on the borderless,
                    // gradient-skinned dialog.
                    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
                    UpdateStyles();
                }

                protected override void Dispose(bool disposing)
                {
                    // components owns the tooltip, so disposing it also releases the tooltip.
                    if (disposing && components != null)
                        components.Dispose();

                    base.Dispose(disposing);
                }

                /// <summary>
                /// Designer layout: every control sits in the mat gradient panel that fills the
                /// form. Starting state is usedActive and newAlbum checked, albumsCombo disabled
                /// and Load disabled until the Shown handler finishes sign-in. Both closeBtn and
                /// cancelBtn are wired to cancelBtn_Click.
                /// </summary>
                private void InitializeComponent()
                {
                    this.components = new System.ComponentModel.Container();
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PicasaDlg));
                    this.mat = new Bradanor.PrivaVio.Gui.GradientPanel();
                    this.pictureBox = new System.Windows.Forms.PictureBox();
                    this.albumsCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
                    this.description = new Bradanor.PrivaVio.Gui.SkinEdit();
                    this.descriptionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
                    this.usedAll = new Bradanor.PrivaVio.Gui.SkinRadioButton();
                    this.nameLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
                    this.usedActive = new Bradanor.PrivaVio.Gui.SkinRadioButton();
                    this.name = new Bradanor.PrivaVio.Gui.SkinEdit();
                    this.existAlbum = new Bradanor.PrivaVio.Gui.SkinCheckbox();
                    this.newAlbum = new Bradanor.PrivaVio.Gui.SkinCheckbox();
                    this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
                    this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
                    this.okBtn = new Bradanor.PrivaVio.Gui.SkinButton();
                    this.facebookLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
                    this.toolTip = new System.Windows.Forms.ToolTip(this.components);
                    this.mat.SuspendLayout();
                    ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.albumsCombo)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.descriptionLabel)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.usedAll)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.usedActive)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.existAlbum)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.newAlbum)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
                    ((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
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
                    this.mat.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(239)))), ((int)(((byte)(240)))));
                    this.mat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
                    this.mat.HorizontalScroll = false;
                    this.mat.InnerShadow = false;
                    this.mat.Location = new System.Drawing.Point(0, 0);
                    this.mat.Name = "mat";
                    this.mat.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
                    this.mat.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Default;
                    this.mat.ShowLineBorder = false;
                    this.mat.ShowShadow = true;
                    this.mat.Size = new System.Drawing.Size(289, 296);
                    this.mat.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(199)))), ((int)(((byte)(201)))));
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
                    this.pictureBox.TabIndex = 3;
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
                    this.albumsCombo.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(181)))), ((int)(((byte)(179)))));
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
                    this.descriptionLabel.Size = new System.Drawing.Size(267, 15);
                    this.descriptionLabel.TabIndex = 168;
                    this.descriptionLabel.Text = "Description";
                    this.descriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
                    // existAlbum
                    // 
                    this.existAlbum.BackColor = System.Drawing.Color.Transparent;
                    this.existAlbum.Location = new System.Drawing.Point(12, 209);
                    this.existAlbum.Name = "existAlbum";
                    this.existAlbum.Size = new System.Drawing.Size(267, 20);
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
                    // PicasaDlg
                    // 
                    this.AcceptButton = this.okBtn;
                    this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
                    this.CancelButton = this.cancelBtn;
                    this.ClientSize = new System.Drawing.Size(289, 296);
                    this.ControlBox = false;
                    this.Controls.Add(this.mat);
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    this.Name = "PicasaDlg";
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
                    ((System.ComponentModel.ISupportInitialize)(this.usedAll)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.nameLabel)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.usedActive)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.existAlbum)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.newAlbum)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
                    ((System.ComponentModel.ISupportInitialize)(this.facebookLabel)).EndInit();
                    this.ResumeLayout(false);

                }

                void cancelBtn_Click(object sender, EventArgs e)
                {
                    // Closing raises FormClosed, which cancels any query or upload still listed in
                    // states.
                    Close();
                }

                void FacebookDlg_SizeChanged(object sender, EventArgs e)
                {
                    // Skips a zero-size region, which happens while the form is minimised or still
                    // being created. The 10-pixel rounding matches the panel's CornerRadius.
                    if (Width != 0 && Height != 0)
                        Region = NativeMethods.CreateRoundRectRgn(ClientRectangle, 10, 10);
                }

                /// <summary>
                /// One try covers every assignment, so after one lookup throws, all later ones are
                /// skipped too and those controls also keep their designer values. A null localizer
                /// leaves the whole dialog unchanged.
                /// </summary>
                public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
                {
                    // Localisation errors are swallowed, so any resource that fails to load keeps
                    // its designer default.
                    try
                    {
                        if (localizer == null)
                            return;

                        // The Load button gets its normal, active, pressed and disabled skins,
                        // text and tooltip from the MarshalUpload_Btn entry.
                        okBtn.NormalSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalUpload_Btn);
                        okBtn.ActiveSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalUpload_Btn, Bradanor.PrivaVio.IO.XmlAttributes.ActiveSkin);
                        okBtn.PressedSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalUpload_Btn, Bradanor.PrivaVio.IO.XmlAttributes.PressedSkin);
                        okBtn.DisabledSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalUpload_Btn, Bradanor.PrivaVio.IO.XmlAttributes.DisabledSkin);
                        okBtn.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.MarshalUpload_Btn);
                        toolTip.SetToolTip(okBtn, localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.MarshalUpload_Btn));

                        // The Cancel button is filled the same way from MarshalCancel_Btn;
                        // closeBtn is not localised.
                        cancelBtn.NormalSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalCancel_Btn);
                        cancelBtn.ActiveSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalCancel_Btn, Bradanor.PrivaVio.IO.XmlAttributes.ActiveSkin);
                        cancelBtn.PressedSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalCancel_Btn, Bradanor.PrivaVio.IO.XmlAttributes.PressedSkin);
                        cancelBtn.DisabledSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.MarshalCancel_Btn, Bradanor.PrivaVio.IO.XmlAttributes.DisabledSkin);
                        cancelBtn.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.MarshalCancel_Btn);
                        toolTip.SetToolTip(cancelBtn, localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.MarshalCancel_Btn));

                        newAlbum.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.PicasaCreateAlbum_RadioBtn);
                        existAlbum.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.PicasaExistAlbum_RadioBtn);
                        usedActive.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.PicasaActiveImage_RadioBtn);
                        usedAll.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.PicasaSnapShot_RadioBtn);
                        facebookLabel.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.Picasa_Caption);
                        // The caption takes its colour and font from the shared Dialog_Caption
                        // entry, while its text comes from Picasa_Caption.
                        facebookLabel.ForeColor = localizer.GetTextColor(Bradanor.PrivaVio.IO.XmlNodes.Dialog_Caption);
                        facebookLabel.Font = localizer.GetFont(Bradanor.PrivaVio.IO.XmlNodes.Dialog_Caption);
                        nameLabel.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.PicasaAlbumName_Label);
                        // Both field labels use the ProductGroup_Name colour and the FP_Quantity
                        // font.
                        nameLabel.ForeColor = localizer.GetColor(Bradanor.PrivaVio.IO.XmlNodes.ProductGroup_Name, Bradanor.PrivaVio.IO.XmlAttributes.Color);
                        nameLabel.Font = localizer.GetFont(Bradanor.PrivaVio.IO.XmlNodes.FP_Quantity);
                        descriptionLabel.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.PicasaAlbumDescription_Label);
                        descriptionLabel.ForeColor = localizer.GetColor(Bradanor.PrivaVio.IO.XmlNodes.ProductGroup_Name, Bradanor.PrivaVio.IO.XmlAttributes.Color);
                        descriptionLabel.Font = localizer.GetFont(Bradanor.PrivaVio.IO.XmlNodes.FP_Quantity);
                    }
                    catch { }
                }

                /// <summary>
                /// Runs on both check and uncheck. Unchecking newAlbum by hand still enables the
                /// text fields and leaves neither mode checked, and okBtn_Click then answers with
                /// the select-album message.
                /// </summary>
                void newAlbum_CheckedChanged(object sender, EventArgs e)
                {
                    // The handler is detached while the other box is unchecked, so this change
                    // does not trigger existAlbum_CheckedChanged and bounce back. Together the two
                    // handlers keep at most one album mode checked.
                    existAlbum.CheckedChanged -= existAlbum_CheckedChanged;
                    existAlbum.Checked = false;
                    existAlbum.CheckedChanged += existAlbum_CheckedChanged;

                    // A new album takes its name and description from the two edits; the combo is
                    // only used for an existing album.
                    name.Enabled = description.Enabled = true;
                    albumsCombo.Enabled = false;
                }

                void existAlbum_CheckedChanged(object sender, EventArgs e)
                {
                    // Mirror of newAlbum_CheckedChanged: the handler is detached so unchecking
                    // newAlbum does not re-enter this method.
                    newAlbum.CheckedChanged -= newAlbum_CheckedChanged;
                    newAlbum.Checked = false;
                    newAlbum.CheckedChanged += newAlbum_CheckedChanged;

                    // For an existing album, only the combo matters, so the name and description
                    // edits are locked.
                    name.Enabled = description.Enabled = false;
                    albumsCombo.Enabled = true;
                }

                void FacebookDlg_Shown(object sender, EventArgs e)
                {
                    // This instance only serves the login dialog; the uploads later use the
                    // service held by PicasaLoader after Connect.
                    PicasaService service = new PicasaService("BeautyStudio6");
                    ClientLoginDlg loginDlg = new ClientLoginDlg(service, "your email here");
                    // Cancelling the login closes this dialog straight away, so Load never becomes
                    // enabled.
                    if (loginDlg.ShowDialog() == DialogResult.OK)
                    {
                        // The token and user come from the login dialog. If Connect fails, the
                        // dialog closes before any album is listed or Load is enabled.
                        if (!Bradanor.PrivaVio.IO.PicasaLoader.Connect(loginDlg.AuthenticationToken, loginDlg.User))
                        {
                            Bradanor.PrivaVio.Core.MessageShower.ShowInformOK(Bradanor.PrivaVio.IO.XmlNodes.PicasaConnectError_Msg);
                            this.Close();

                            return;
                        }
                        // Combo indexes follow the order of this list. selectedAlbum stores the
                        // combo index, which is later passed to GetSelectedAlbum.
                        ArrayList names = Bradanor.PrivaVio.IO.PicasaLoader.GetAlbumsNames();
                        // With no albums on the account, the existing-album option is disabled, so
                        // only a new album can be chosen.
                        if (names.Count > 0)
                            albumsCombo.Items.AddRange(names.ToArray());
                        else
                            existAlbum.Enabled = false;

                        // Load stays disabled until sign-in succeeds and the album names are
                        // loaded.
                        okBtn.Enabled = true;
                    }
                    else
                        Close();
                }

                void FacebookDlg_FormClosed(object sender, FormClosedEventArgs e)
                {
                    // Closing the dialog cancels every query or upload still tracked in states.
                    // OnDone removes finished operations, so only pending ones remain here.
                    foreach (UserState state in states)
                        picasaService.CancelAsync(state);
                }

                /// <summary>
                /// Any exception while generating images, creating the album or starting the query
                /// is caught and reported with the PicasaOther_Msg message.
                /// </summary>
                void okBtn_Click(object sender, EventArgs e)
                {
                    try
                    {
                        // A new album needs a non-empty name. An existing album needs a committed
                        // selection, because selectedAlbum stays -1 until the user picks an entry.
                        if (newAlbum.Checked && name.Text.Length == 0)
                            MessageShower.ShowInformOK(Bradanor.PrivaVio.IO.XmlNodes.PicasaInsertAlbumName_Msg);
                        else if (!newAlbum.Checked && (!existAlbum.Checked || selectedAlbum == -1))
                            MessageShower.ShowInformOK(Bradanor.PrivaVio.IO.XmlNodes.PicasaSelectAlbum_Msg);
                        else
                        {
                            persent = 0;

                            // Images are rendered first because the progress maximum below is
                            // derived from their count.
                            GenerationImages();

                            ProgressDlg progress = new ProgressDlg();
                            progress.Progress = 0;
                            // There is one step per image plus one extra. For example, the current
                            // design plus three snapshots gives four images, so Maximum is 5.
                            // OnProgress advances the bar by one per progress event.
                            progress.Maximum = images.Count + 1;
                            progress.Show(FindForm());
                            // Lets the progress window paint before image generation and the album
                            // requests keep the UI thread busy.
                            Application.DoEvents();

                            // The service instance that PicasaLoader authenticated in Connect is
                            // reused, so uploads run under the signed-in user's token.
                            picasaService = Bradanor.PrivaVio.IO.PicasaLoader.picasaService;
                            // Handlers are attached on every click. Both handlers use persent and
                            // the states list, which persent = 0 resets for each run.
                            picasaService.AsyncOperationCompleted += OnDone;
                            picasaService.AsyncOperationProgress += OnProgress;
                            if (newAlbum.Checked)
                            {
                                // CreateAlbum stores the created album in PicasaLoader.newEntry,
                                // whose feed URI and title are then queried like an existing
                                // album.
                                Bradanor.PrivaVio.IO.PicasaLoader.CreateAlbum(name.Text, description.Text);
                                StartQuery(picasaService, Bradanor.PrivaVio.IO.PicasaLoader.newEntry.FeedUri, Bradanor.PrivaVio.IO.PicasaLoader.newEntry.Title.Text);
                            }
                            else
                            {
                                // The combo index is passed straight to PicasaLoader, relying on
                                // the combo items being in GetAlbumsNames order.
                                PicasaEntry entry = Bradanor.PrivaVio.IO.PicasaLoader.GetSelectedAlbum(selectedAlbum);
                                if (entry == null)
                                    new ApplicationException();

                                StartQuery(picasaService, entry.FeedUri, entry.Title.Text);
                            }
                        }
                    }
                    catch
                    {
                        Bradanor.PrivaVio.Core.MessageShower.ShowInformOK(Bradanor.PrivaVio.IO.XmlNodes.PicasaOther_Msg);
                    }
                }

                /// <summary>
                /// Only starts the feed query; the uploads begin when OnDone receives that query's
                /// completion.
                /// </summary>
                public void StartQuery(PicasaService ps, string uri, string albumTitle)
                {
                    // The state is added to states before the query starts, so OnDone accepts its
                    // completion. filename carries the album title for the query.
                    UserState state = new UserState();
                    states.Add(state);
                    state.opType = UserState.OperationType.query;
                    state.filename = albumTitle;
                    // DateTime.MinValue places no modified-since limit on the query, so the full
                    // album feed is returned.
                    ps.QueryFeedAync(new Uri(uri), DateTime.MinValue, state);
                }

                /// <summary>
                /// The image is re-encoded as JPEG in memory, and the returned bytes are
                /// independent of the stream.
                /// </summary>
                private byte[] ConvertImageToByteMass(Image image)
                {
                    byte[] result;
                    using (MemoryStream ms = new MemoryStream())
                    {
                        image.Save(ms, ImageFormat.Jpeg);
                        result = ms.ToArray();
                    }

                    return result;
                }

                private string GetUniqueName()
                {
                    // GetRandomFileName gives a random name with a random extension, not .jpg; the
                    // JPEG type reaches the service separately through the MediaFileSource MIME
                    // type.
                    return System.IO.Path.GetRandomFileName();
                }

                /// <summary>
                /// Replaces the whole table on each call, so a second Load click uploads only the
                /// newly rendered set.
                /// </summary>
                private void GenerationImages()
                {
                    images = new Hashtable();
                    // The current design is always the first image. Keys are random file names, so
                    // two images never collide on Hashtable.Add.
                    images.Add(GetUniqueName(), ConvertImageToByteMass(WorkArea.Instance.CreateFlatImage().Clone() as Image));

                    // Snapshots are added only when "all images" is chosen and a snapshot set
                    // exists. Otherwise only the current design is uploaded.
                    if (usedAll.Checked && SnapShot.Instance != null)
                    {
                        // For example, three snapshots with usedAll checked give four entries: the
                        // current design plus three.
                        foreach (SnapShotItem item in SnapShot.Instance.Items)
                        {
                            Bradanor.PrivaVio.IO.WorkAreaInfo info = item.Deserialize();
                            // Each snapshot is rebuilt in a separate WorkArea from its serialized
                            // info, then flattened, so the live design is left untouched.
                            WorkArea are = new WorkArea(true);
                            are.LoadFromWorkAreaInfo(info, false);
                            images.Add(GetUniqueName(), ConvertImageToByteMass(are.CreateFlatImage().Clone() as Image));
                        }
                    }
                }

                void albumsCombo_SelectionChangeCommitted(object sender, EventArgs e)
                {
                    // SelectionChangeCommitted fires only on user choice, so programmatic changes
                    // to the combo leave selectedAlbum unchanged.
                    selectedAlbum = albumsCombo.SelectedIndex;
                }

                #region IO

                private void OnProgress(object sender, AsyncOperationProgressEventArgs e)
                {
                    // Counts progress events, not bytes. The value is shown only while the
                    // progress window exists.
                    ++persent;
                    // Instance is the static handle on the progress window opened in okBtn_Click;
                    // once it is gone, events only advance the counter.
                    if (ProgressDlg.Instance != null)
                        ProgressDlg.Instance.Progress = persent;
                }

                /// <summary>
                /// Handles both query and upload completions. An error or cancellation only removes
                /// the state, with no message and no close.
                /// </summary>
                private void OnDone(object sender, AsyncOperationCompletedEventArgs e)
                {
                    UserState state = e.UserState as UserState;
                    // Completion events are raised for every async call on the shared service, so
                    // any state this dialog did not register is ignored. Checking membership
                    // before removal also stops one operation from being handled twice.
                    if (!states.Contains(state))
                        return;

                    states.Remove(state);

                    if (e.Error == null && !e.Cancelled)
                    {
                        // A finished query returns the target album's feed. Each generated image
                        // is then posted to that feed's Post URI as a separate async upload, so
                        // the number of uploads equals images.Count.
                        if (state.opType == UserState.OperationType.query || state.opType == UserState.OperationType.queryForBackup)
                        {
                            if (e.Feed != null)
                            {
                                photoFeed = e.Feed;

                                // The query's own state was removed above, so after this loop
                                // states holds exactly one entry per upload; four images leave
                                // four pending states.
                                foreach (string imageName in images.Keys)
                                {
                                    PicasaEntry photoEntry = new PhotoEntry();
                                    UserState state2 = new UserState();
                                    state2.opType = UserState.OperationType.upload;
                                    // The upload state is registered before InsertAsync starts, so
                                    // OnDone can recognise its completion and FormClosed can
                                    // cancel it.
                                    states.Add(state2);
                                    // Each upload reads from its own MemoryStream over the JPEG
                                    // bytes. The random key from GetUniqueName becomes the file
                                    // name the service receives.
                                    photoEntry.MediaSource = new MediaFileSource(new MemoryStream(images[imageName] as Byte[]), imageName, "image/jpeg");
                                    picasaService.InsertAsync(new Uri(photoFeed.Post), photoEntry, state2);
                                }
                            }
                        }
                        // An upload completion that returns an entry closes the dialog once no
                        // tracked operation remains.
                        if (state.opType == UserState.OperationType.upload && e.Entry != null && states.Count == 0)
                        {
                            GC.Collect();
                            System.Threading.Thread.Sleep(1000);

                            // The progress window is disposed before Close, and FormClosed then
                            // finds states empty, so it has nothing to cancel.
                            if (ProgressDlg.Instance != null)
                                ProgressDlg.Instance.Dispose();

                            Close();
                        }
                    }
                }

                #endregion
            }
        }
    }
}
