/*
 * Hosts a sharpen effect panel with no adjustable parameter: a preview box shows the effect
 * applied to the current work area image, and an Apply button both raises EffectApply and applies
 * the effect. SetWorkArea attaches a work area together with an effect object, defaulting to a new
 * Sharpen. It also subscribes to the work area's layer, mouse and display events so the preview is
 * rebuilt while the panel is visible. Tag is shared between the display-rect and mouse-up handlers
 * as a flag to recentre the preview.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Bradanor.PrivaVio.Effects {
    /// <summary>
    /// Summary description for SharpenSlider.
    /// </summary>
    public class SharpenSlider : Slider, ILocalizable {
        public delegate void EffectEventHandler(object sender, EventArgs args);

        #region Designer Stuff
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PreviewBox previewBox;
        private SkinButton applyBtn;
        private WorkArea m_workArea;
        /// <summary>
        /// Any IEffectApplictator can drive this panel; SetWorkArea supplies a Sharpen when none is
        /// given.
        /// </summary>
        private IEffectApplictator m_effectObject;
        /// <summary>
        /// Null until EffectApply gains a handler.
        /// </summary>
        private EffectEventHandler EffectApplyEvent;

        public SharpenSlider() {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SharpenSlider));
            this.previewBox = new Bradanor.PrivaVio.Gui.PreviewBox();
            this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.SuspendLayout();
            // 
            // previewBox
            // 
            this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.previewBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.previewBox.Image = null;
            this.previewBox.ImageLeftCorner = new System.Drawing.Point(0, 0);
            this.previewBox.Location = new System.Drawing.Point(8, 8);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(168, 120);
            this.previewBox.TabIndex = 0;
            this.previewBox.Text = "previewBox1";
            this.previewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseUp);
            // 
            // applyBtn
            // 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
            this.applyBtn.Location = new System.Drawing.Point(101, 129);
            this.applyBtn.LockResize = false;
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
            this.applyBtn.ShowShadow = false;
            this.applyBtn.Size = new System.Drawing.Size(76, 26);
            this.applyBtn.TabIndex = 1;
            this.applyBtn.Text = "Apply";
            this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // SharpenSlider
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.Controls.Add(this.applyBtn);
            this.Controls.Add(this.previewBox);
            this.Name = "SharpenSlider";
            this.Size = new System.Drawing.Size(184, 160);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion

        public IEffectApplictator EffectObject {
            get {
                return m_effectObject;
            }
            set {
                m_effectObject = value;
            }
        }

        public void CenterPreviewImage() {
            previewBox.CenterPreviewImage();
        }

        private void applyBtn_Click(object sender, EventArgs e) {
            if (EffectApplyEvent != null) {
                // Subscribers are notified with the button's own event args before the effect is
                // applied.
                EffectApplyEvent(this, e);
            }
            // After Apply the preview is rebuilt, so it shows the effect on top of the
            // just-changed image.
            if (EffectObject != null) EffectObject.Apply();
            UpdatePreview();
        }
        public event EffectEventHandler EffectApply {
            // Synchronized accessors lock the instance while the delegate list changes.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                EffectApplyEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                EffectApplyEvent -= value;
            }
        }


        public void SetWorkArea(WorkArea workArea, IEffectApplictator effectObject) {
            // Handlers are detached from the previous work area so it no longer drives this
            // preview.
            if (m_workArea != null) {
                m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
                m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(workArea_MouseUp);
                m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
            }
            m_workArea = workArea;
            if (workArea != null) {
                // A null effectObject means a new Sharpen bound to this work area; otherwise the
                // given object is used as is. With a null work area, EffectObject is left
                // unchanged.
                if (effectObject == null) {
                    EffectObject = new Sharpen(workArea);
                }
                else {
                    EffectObject = effectObject;
                }
                // Each handler is removed before it is added, so attaching the same work area
                // twice leaves one subscription.
                m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
                m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);

                m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(workArea_MouseUp);
                m_workArea.MouseUp += new System.Windows.Forms.MouseEventHandler(workArea_MouseUp);

                m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
                m_workArea.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);

                UpdatePreview();
            }
        }

        private void workArea_LayerDisplayRectChanged(object sender, LayerDisplayRectChangedEventArgs args) {
            if (!Visible) return;

            // Tag flags a size change for workArea_MouseUp; a move at the same size clears it.
            if (!args.NewSize.Equals(args.OldSize)) {
                Tag = "Update";
                CenterPreviewImage();
            }
            else {
                Tag = null;
            }
        }

        private void workArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (Visible) {
                UpdatePreview();

                // Recentres only while the flag from the last display-rect change is set.
                if (Tag != null) CenterPreviewImage();
            }
        }

        private void workArea_ActiveLayerChanged(object sender, EventArgs args) {
            // Nothing is rebuilt during a multi-select or while hidden.
            if (!m_workArea.MultiSelectStarted && Visible) {
                UpdatePreview();
                CenterPreviewImage();
            }
        }

        protected void UpdatePreview() {
            // Only the work area is checked; EffectObject is expected to be set, which SetWorkArea
            // does whenever it stores a non-null work area.
            if (m_workArea != null) {
                Bitmap imageToJitter = null;

                // Source order: captured layers flattened, else a clone of the active layer's
                // paint image, else the flattened work area.
                if (m_workArea.HasCapturedLayers) {
                    imageToJitter = EffectObject.Transform(m_workArea.CreateFlatImageFromSelectedLayers() as Bitmap);
                }
                else if (m_workArea.HasActiveLayer) {
                    imageToJitter = EffectObject.Transform(m_workArea.ActiveLayer.PaintImage.Clone() as Bitmap);
                }
                else {
                    imageToJitter = EffectObject.Transform(m_workArea.CreateFlatImage() as Bitmap);
                }

                previewBox.Image = imageToJitter;
            }
        }

        private void previewBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            // There is no guard here, because UpdatePreview itself does nothing without a work
            // area.
            UpdatePreview();
        }

        #region ILocalizable Members

        public void Localize(Localizer localizer) {
            try {
                if (localizer == null) return;

                toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.Apply));

                // Button skins come from the NormalBitmap, ActiveBitmap and PressedBitmap
                // attributes of the Apply node; the font and colour keep their designer values.
                applyBtn.NormalSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.NormalBitmap);
                applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.ActiveBitmap);
                applyBtn.PressedSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.PressedBitmap);
                applyBtn.Text = localizer.GetString(XmlNodes.Apply);
            }
            catch (Exception e) {
                throw e;
            }
        }


        #endregion

    }
}
