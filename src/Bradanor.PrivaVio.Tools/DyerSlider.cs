/*
 * Shows a recolored preview of an image: a thumbnail of PreviewImage is passed through the
 * attached Dyer with SelectedColor and displayed in previewBox. Setting PreviewImage or
 * SelectedColor, or calling UpdatePreview, redraws the preview. Clicking the color swatch opens a
 * color picker, and its OK result becomes SelectedColor. Each redraw overwrites the Dyer's
 * CurrentColor, so a Dyer shared with other code sees this slider's color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
namespace Bradanor.PrivaVio.Tools
{
    public class DyerSlider : Slider, ILocalizable
    {
        public DyerSlider()
        {
            InitializeComponent();
            PreviewImage = null;
            // Starts at mid-gray, the same value as the swatch's designer BackColor of Gray.
            SelectedColor = Color.FromArgb(128, 128, 128);
        }
        [Browsable(false)]
        public Dyer DyerObject
        {
            get { return m_dyer; }
            // Assigning a Dyer does not redraw, so call UpdatePreview afterwards to show its
            // effect.
            set { m_dyer = value; }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The stored thumbnail is disposed together with the control.
                if (PreviewImage != null)
                {
                    PreviewImage.Dispose();
                    PreviewImage = null;
                }

            }
            base.Dispose(disposing);
        }

        public Image PreviewImage
        {
            get { return m_PreviewImage; }
            set
            {
                // The getter returns this thumbnail, resampled to previewBox's size (185x120 in
                // the designer), not the image that was passed in.
                m_PreviewImage = DrawHelper.GetResampleThumb(value, previewBox.Size);
                UpdatePreview();
            }
        }

        public Color SelectedColor
        {
            get { return m_selColor; }
            set
            {
                m_selColor = value;
                pictureBox.BackColor = value;
                UpdatePreview();
            }
        }

        public void UpdatePreview()
        {
            if (PreviewImage != null && DyerObject != null)
            {
                // Transform gets a clone, so the stored thumbnail stays intact for later redraws
                // with other colors.
                Bitmap tempImage = PreviewImage.Clone() as Bitmap;
                // The color is set right before Transform so that each redraw uses the current
                // SelectedColor.
                DyerObject.CurrentColor = SelectedColor;
                previewBox.Image = DyerObject.Transform(tempImage);
            }
            else
                previewBox.Image = null;
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox previewBox;
        private Image m_PreviewImage;
        private Dyer m_dyer;
        private Color m_selColor = Color.Empty;
        private Bradanor.PrivaVio.Gui.SkinButton colorMat;
        private PictureBox pictureBox;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DyerSlider));
            this.previewBox = new System.Windows.Forms.PictureBox();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.colorMat = new Bradanor.PrivaVio.Gui.SkinButton();
            this.SuspendLayout();
            // 
            // previewBox
            // 
            this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewBox.Location = new System.Drawing.Point(8, 8);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(185, 120);
            this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.previewBox.TabIndex = 27;
            this.previewBox.TabStop = false;
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.BackColor = System.Drawing.Color.Gray;
            this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox.Location = new System.Drawing.Point(144, 152);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(33, 32);
            this.pictureBox.TabIndex = 49;
            this.pictureBox.TabStop = false;
            this.pictureBox.Click += new System.EventHandler(this.gradientPanel_Click);
            // 
            // colorMat
            // 
            this.colorMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.colorMat.ForeColor = System.Drawing.Color.Transparent;
            this.colorMat.Location = new System.Drawing.Point(128, 136);
            this.colorMat.LockResize = false;
            this.colorMat.Name = "colorMat";
            this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
            this.colorMat.ShowShadow = false;
            this.colorMat.Size = new System.Drawing.Size(64, 64);
            this.colorMat.TabIndex = 48;
            this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(255, 255, 255);
            // 
            // DyerSlider
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.colorMat);
            this.Controls.Add(this.previewBox);
            this.Name = "DyerSlider";
            this.Size = new System.Drawing.Size(200, 208);
            this.Load += new System.EventHandler(this.DyerSlider_Load);
            this.ResumeLayout(false);
        }

        private void gradientPanel_Click(object sender, EventArgs e)
        {
            ColorPickerDlg dlg = new ColorPickerDlg();
            dlg.Localize(Localizer.Instance);
            dlg.Owner = FindForm();
            dlg.SelectedColor = SelectedColor;
            // Cancelling the dialog leaves SelectedColor and the preview unchanged.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                SelectedColor = dlg.SelectedColor;
        }

        private void DyerSlider_Load(object sender, EventArgs e)
        {
        
        }

        #region ILocalizable Members

        public void Localize(Localizer localizer)
        {
            try
            {
                // A null localizer leaves the cursor and tooltip as they are.
                if (localizer == null)
                    return;
                pictureBox.Cursor = HMCursors.HandCursor;
                this.toolTip.SetToolTip(pictureBox, localizer.GetHint(XmlNodes.mixColorHint));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
