/*
 * Provides a jitter effect panel with a degree track bar, a preview box and an Apply button, all
 * tied to a work area. SetWorkArea creates the Jitter object for that work area and subscribes to
 * its layer, mouse-up and display-rect events. Each of those events can rebuild the preview
 * through UpdatePreview. UpdatePreview copies the slider degree into the Jitter object, transforms
 * the captured items, the active layer or a flattened image, and shows the result. Tag carries a
 * flag from the display-rect handler to the mouse-up handler, telling it to recenter the preview.
 * Apply raises EffectApply and then lets the Jitter object apply itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Effects
{
	public class JitterSlider :	Slider, ILocalizable
	{
		#region Components definition
        private PreviewBox previewBox;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion

        #region Class Members
        /// <summary>
        /// Effect engine that SetWorkArea creates for the current work area; while it is null,
        /// preview updates and the Jitter apply step are skipped.
        /// </summary>
        private Jitter m_jitter;
        internal SkinTrackBar degreeScroll;
		private SkinButton applyBtn;
		/// <summary>
		/// Work area whose events drive this control; it is replaced and resubscribed only through
		/// SetWorkArea.
		/// </summary>
		private WorkArea m_workArea;
		private SkinLabel degreeLabel;
		#endregion

        #region Constructors and Destructor

        public JitterSlider()
        {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();            

            m_workArea = null;
		    // Default hint for the track bar; Localize replaces it with a localized one.
		    this.toolTip.SetToolTip(this.degreeScroll ,"Degree");

		}

		/// <summary>
		/// Clean up any resources being used.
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
		#endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JitterSlider));
            this.previewBox = new Gui.PreviewBox();
            this.applyBtn = new Gui.SkinButton();
            this.degreeLabel = new Gui.SkinLabel();
            this.degreeScroll = new Gui.SkinTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeScroll)).BeginInit();
            this.SuspendLayout();
            // 
            // previewBox
            // 
            this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.previewBox.BackColor = System.Drawing.Color.Transparent;
            this.previewBox.Image = null;
            this.previewBox.ImageLeftCorner = new System.Drawing.Point(0, 0);
            this.previewBox.Location = new System.Drawing.Point(8, 8);
            this.previewBox.Name = "previewBox";
            this.previewBox.Size = new System.Drawing.Size(192, 153);
            this.previewBox.TabIndex = 1;
            this.previewBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseDown);
            this.previewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseUp);
            // 
            // applyBtn
            // 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyBtn.BackColor = System.Drawing.Color.Transparent;
            this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.applyBtn.ForeColor = System.Drawing.Color.White;
            this.applyBtn.Location = new System.Drawing.Point(110, 206);
            this.applyBtn.LockResize = false;
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
            this.applyBtn.Size = new System.Drawing.Size(90, 30);
            this.applyBtn.TabIndex = 2;
            this.applyBtn.Text = "Apply";
            this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.applyBtn.UseVisualStyleBackColor = false;
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // degreeLabel
            // 
            this.degreeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.degreeLabel.BackColor = System.Drawing.Color.Transparent;
            this.degreeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.degreeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.degreeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.degreeLabel.Location = new System.Drawing.Point(8, 163);
            this.degreeLabel.Name = "degreeLabel";
            this.degreeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.degreeLabel.Size = new System.Drawing.Size(192, 16);
            this.degreeLabel.TabIndex = 35;
            this.degreeLabel.Text = "Degree";
            this.degreeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // degreeScroll
            // 
            this.degreeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.degreeScroll.AutoSize = false;
            this.degreeScroll.BackColor = System.Drawing.Color.Transparent;
            this.degreeScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("degreeScroll.BackgroundImage")));
            this.degreeScroll.LargeChange = 10;
            this.degreeScroll.Location = new System.Drawing.Point(8, 177);
            this.degreeScroll.Maximum = 100;
            this.degreeScroll.Name = "degreeScroll";
            this.degreeScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.degreeScroll.Size = new System.Drawing.Size(193, 24);
            this.degreeScroll.TabIndex = 79;
            this.degreeScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("degreeScroll.ThumbNormal")));
            this.degreeScroll.Value = 50;
            this.degreeScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.degreeScroll_PositionChanged);
            // 
            // JitterSlider
            // 
            this.Controls.Add(this.degreeScroll);
            this.Controls.Add(this.degreeLabel);
            this.Controls.Add(this.applyBtn);
            this.Controls.Add(this.previewBox);
            this.Name = "JitterSlider";
            this.Size = new System.Drawing.Size(208, 239);
            ((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.degreeScroll)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        #region Properites
        /// <summary>
		/// gets and sets jitter degree
		/// </summary>
		public short Degree
		{
			// The track bar runs from 0 to 100, and the degree is a third of it using integer
			// division, so a value of 50 reads as 16.
			get	{	return (short)(degreeScroll.Value/3);	}
			// Setting multiplies by 3 and caps at the track bar's maximum, so 20 stores 60, while
			// 40 gives 120, is capped to 100 and reads back as 33.
			set {	degreeScroll.Value = Math.Min((value * 3), degreeScroll.Maximum);	}
		}

		/// <summary>
		/// Gets and sets underlyingJitter object
		/// </summary>
		[Browsable(false)]
		public Jitter JitterObject
		{
			get	{	return m_jitter;	}
			set {	m_jitter = value;	}
		}
        #endregion
        #region Events
        private void degreeScroll_PositionChanged(object sender, PosChangedEventArgs args)
        {
            // Moving the slider before a work area is set does nothing.
            if (JitterObject != null)
            {
                UpdatePreview();
            }
        }
        /// <summary>
		/// centers the image inside the preview box
		/// </summary>
        public void CenterPreviewImage()
        {
            previewBox.CenterPreviewImage();
        }
        #endregion

        #region General Properties
		/// <summary>
		/// updates preview image
		/// </summary>
		protected void UpdatePreview()
		{
			if (JitterObject == null)
            {
                return;
            }
            // The Jitter object gets its degree here on every preview, so slider moves reach it
            // only through this call.
            JitterObject.Degree = Degree;
            Bitmap previewImage = null;
            // Source order: captured items take priority, then the active layer, and only
            // otherwise the whole flattened image.
            if (m_workArea.HasCapturedItems)
            {
                previewImage = JitterObject.Transform( m_workArea.CreateFlatImageFromSelectedItems() as Bitmap);
            }    
            else if (m_workArea.HasActiveLayer)
            {
                // The active layer's image is cloned, so the transform receives a copy rather than
                // the layer's own bitmap.
                previewImage = JitterObject.Transform(
                    m_workArea.ActiveLayer.PaintImage.Clone() as Bitmap);
            }
			else
			{
                previewImage = JitterObject.Transform( m_workArea.CreateFlatImage() as Bitmap);
			}
            this.previewBox.Image = previewImage;
		}

		/// <summary>
		/// sets underlying image to the workarea passed
		/// </summary>
		/// <param name="workArea"></param>
		public void SetWorkArea(WorkArea workArea)
		{			
			// Handlers are removed from the previous work area first, so it no longer drives this
			// control's preview.
			if (m_workArea != null)
			{
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new MouseEventHandler(workArea_MouseUp);
				m_workArea.ObjectDisplayRectChanged -= new WorkArea.ObjectDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
			}
			m_workArea = workArea;
            if (workArea != null)
            {
                this.JitterObject = new Jitter(workArea);
                // Each handler is removed before it is added, so passing the same work area twice
                // leaves one subscription rather than two.
                m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
                m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
                this.m_workArea.MouseUp -= new MouseEventHandler(workArea_MouseUp);
                this.m_workArea.MouseUp += new MouseEventHandler(this.workArea_MouseUp);
                m_workArea.ObjectDisplayRectChanged -= new WorkArea.ObjectDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
                m_workArea.ObjectDisplayRectChanged += new WorkArea.ObjectDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
                // Refreshes the preview right away for the new work area.
                this.UpdatePreview();
            }
            else
            {
                // With no work area the Jitter object is dropped, so preview updates and the
                // Jitter apply step become no-ops.
                this.JitterObject = null;
            }
		}
        #endregion

        #region Events
        /// <summary>
        /// When the displayed object's size changes, sets Tag to "Update" and recenters; an
        /// unchanged size clears the mark. While hidden, the control ignores the event and keeps
        /// its previous mark.
        /// </summary>
        private void workArea_LayerDisplayRectChanged(object sender, ObjectDisplayRectChangedEventArgs args)
        {
            if (!this.Visible)
                return;
            if (!args.NewSize.Equals(args.OldSize))
            {
                this.Tag = "Update";
                this.CenterPreviewImage();
                return;
            }
            this.Tag = null;
        }

        private void workArea_MouseUp(object sender, MouseEventArgs e)
        {
            if (!this.Visible)
                return;
            // Rebuilds the preview after each mouse-up on the work area, and also recenters it
            // when the last display-rect change was a resize.
            this.UpdatePreview();
            if (this.Tag != null)
            {
                this.CenterPreviewImage();
            }
        }

        private void workArea_ActiveLayerChanged(object sender, EventArgs args)
        {
            // Skipped while a multi-selection is in progress or while the control is hidden.
            if (!m_workArea.MultiSelectStarted && this.Visible)
            {
                this.UpdatePreview();
                CenterPreviewImage();
            }
        }
		#region Control's Events
		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			// Listeners of EffectApply run before the Jitter object applies the effect.
			if (EffectApply != null)
			{
				EffectApply(this, new EventArgs());
			}
            if (JitterObject != null)
            {
                this.JitterObject.Apply();
            }
		}

		private void previewBox_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void previewBox_MouseUp(object sender, MouseEventArgs e)
		{
            // Clicking in the preview rebuilds it once a work area is set.
            if (m_workArea != null)
            {
                UpdatePreview();
            }
		}

		#endregion

		#region Control's Delegates
		/// <summary>
		/// delegate for effect apply event
		/// </summary>
		public delegate void EffectEventHandler(object sender, EventArgs args);

		/// <summary>
		/// effect apply event
		/// </summary>
		public event EffectEventHandler EffectApply;
		#endregion
        #endregion

        #region ILocalizable Members
        /// <summary>
		/// localize this control including all child controls
		/// </summary>
		/// <param name="localizer">Localizer to get strings from</param>		
		public void Localize(Localizer localizer)
		{
			try
			{
				// Without a localizer, the designer's default texts, hints and skins stay in
				// place.
				if (localizer == null)
				{
					return;
				}			

				this.toolTip.SetToolTip(this.degreeScroll ,
					localizer.GetHint(XmlNodes.JitterSlider_Degree));

				this.toolTip.SetToolTip(this.applyBtn , 
					localizer.GetHint(XmlNodes.JitterSlider_ApplyBtn));

				degreeLabel.Text = localizer.GetString(XmlNodes.JitterSlider_Degree);

                // All three button skin states come from the localizer, replacing the normal skin
                // loaded from resources.
                this.applyBtn.NormalSkin = localizer.GetImage(XmlNodes.JitterSlider_ApplyBtn, XmlAttributes.NormalBitmap);
                this.applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.JitterSlider_ApplyBtn, XmlAttributes.ActiveBitmap);
                this.applyBtn.PressedSkin = localizer.GetImage(XmlNodes.JitterSlider_ApplyBtn, XmlAttributes.PressedBitmap);
				this.applyBtn.Text = localizer.GetString(XmlNodes.JitterSlider_ApplyBtn);
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		#endregion
    }
}
