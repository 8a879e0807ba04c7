/*
 * Provides a skinned control for setting up and applying a blur to the image in a WorkArea: a
 * preview box, intensity and weight track bars and an Apply button. SetWorkArea binds the control
 * to a work area, creates a Blur for it and subscribes to its layer, mouse and display-rect
 * events. Moving a slider pushes the mapped value into the Blur and re-renders the preview from
 * the selected items, the active layer or the flattened picture. Apply raises EffectApply first,
 * then has the Blur change the image, then refreshes the preview. Until SetWorkArea receives a
 * non-null work area, no preview is drawn and Apply changes nothing.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Effects
{
	public class BlurSlider : Slider, ILocalizable
	{
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Null until SetWorkArea gets its first non-null work area, so every handler that uses it
		/// checks for null first.
		/// </summary>
		private Blur m_blurObject = null;
		private Bradanor.PrivaVio.Gui.PreviewBox previewBox;
		private Bradanor.PrivaVio.Gui.SkinLabel intensityLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel weightLabel;
		private Bradanor.PrivaVio.Gui.SkinButton applyBtn;
		/// <summary>
		/// Both track bars run from 0 to 100 and are read only through the Intensity and Weight
		/// properties, which scale them down.
		/// </summary>
		internal Bradanor.PrivaVio.Gui.SkinTrackBar intensityScroll;
		internal Bradanor.PrivaVio.Gui.SkinTrackBar weightScroll;
		
		
        // Declare instance fields
        // ***********************
        /// <summary>
        ///  Used to hold a pointer to an wroked data.
        ///  Used to tell the base type where to start the first line and how much data make one line.
        /// </summary>
        private WorkArea m_workArea = null;

		
		
		public BlurSlider()
		{
			// Both sliders start at 50, so a Blur created before any change gets intensity 3 (50 /
			// 15) and weight 6 (50 / 8).
			this.InitializeComponent();
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds and lays out the child controls, loads the button and track bar skins from the
		/// embedded resources, and wires the click, mouse-up and position-changed handlers.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlurSlider));
			this.previewBox = new Bradanor.PrivaVio.Gui.PreviewBox();
			this.intensityLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.weightLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.intensityScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.weightScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.weightLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.weightScroll)).BeginInit();
			this.SuspendLayout();
			// 
			// previewBox
			// 
			this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
									| System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.previewBox.BackColor = System.Drawing.Color.Transparent;
			this.previewBox.Image = null;
			this.previewBox.ImageLeftCorner = new System.Drawing.Point(0, 0);
			this.previewBox.Location = new System.Drawing.Point(9, 8);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(190, 117);
			this.previewBox.TabIndex = 32;
			this.previewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseUp);
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
			this.intensityLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.intensityLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(125)))), ((int)(((byte)(158)))));
			this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new System.Drawing.Point(16, 127);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intensityLabel.Size = new System.Drawing.Size(184, 16);
			this.intensityLabel.TabIndex = 34;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// weightLabel
			// 
			this.weightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.weightLabel.BackColor = System.Drawing.Color.Transparent;
			this.weightLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.weightLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(125)))), ((int)(((byte)(158)))));
			this.weightLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.weightLabel.Location = new System.Drawing.Point(8, 163);
			this.weightLabel.Name = "weightLabel";
			this.weightLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.weightLabel.Size = new System.Drawing.Size(192, 16);
			this.weightLabel.TabIndex = 35;
			this.weightLabel.Text = "Weight";
			this.weightLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(110, 206);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.Size = new System.Drawing.Size(90, 30);
			this.applyBtn.TabIndex = 36;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.applyBtn.UseVisualStyleBackColor = false;
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// intensityScroll
			// 
			this.intensityScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.intensityScroll.AutoSize = false;
			this.intensityScroll.BackColor = System.Drawing.Color.Transparent;
			this.intensityScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intensityScroll.BackgroundImage")));
			this.intensityScroll.LargeChange = 10;
			this.intensityScroll.Location = new System.Drawing.Point(8, 141);
			this.intensityScroll.Maximum = 100;
			this.intensityScroll.Name = "intensityScroll";
			this.intensityScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intensityScroll.Size = new System.Drawing.Size(192, 24);
			this.intensityScroll.TabIndex = 81;
			this.intensityScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intensityScroll.ThumbNormal")));
			this.intensityScroll.Value = 50;
			this.intensityScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensityScroll_PositionChanged);
			// 
			// weightScroll
			// 
			this.weightScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.weightScroll.AutoSize = false;
			this.weightScroll.BackColor = System.Drawing.Color.Transparent;
			this.weightScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("weightScroll.BackgroundImage")));
			this.weightScroll.LargeChange = 10;
			this.weightScroll.Location = new System.Drawing.Point(8, 177);
			this.weightScroll.Maximum = 100;
			this.weightScroll.Name = "weightScroll";
			this.weightScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.weightScroll.Size = new System.Drawing.Size(192, 24);
			this.weightScroll.TabIndex = 82;
			this.weightScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("weightScroll.ThumbNormal")));
			this.weightScroll.Value = 50;
			this.weightScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.weightScroll_PositionChanged);
			// 
			// BlurSlider
			// 
			this.Controls.Add(this.weightScroll);
			this.Controls.Add(this.intensityScroll);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.weightLabel);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.previewBox);
			this.Name = "BlurSlider";
			this.Size = new System.Drawing.Size(208, 239);
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.weightLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.weightScroll)).EndInit();
			this.ResumeLayout(false);
		}

		void weightScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			// Without a Blur there is nothing to configure, so a slider moved before a work area
			// is set only changes its own position.
			if (this.BlurObject != null)
			{
				this.BlurObject.Weight = this.Weight - 7;
				UpdatePreview();
			}
		}
		
		/// <summary>
		/// Re-applies both current slider values to the Blur before rendering, so the preview
		/// always matches the slider positions, whichever handler calls it.
		/// </summary>
		protected void UpdatePreview()
		{
			// SetWorkArea creates BlurObject whenever it stores a non-null work area, so
			// BlurObject is set here.
			if (m_workArea != null)
			{
				this.BlurObject.Intensity = this.Intensity;
				this.BlurObject.Weight = this.Weight;
				
				Bitmap previewImage = null;
				// Preview source by priority: selected items, then the active layer, then the
				// whole flattened picture.
				if (m_workArea.HasCapturedItems)
				{
					// With several items selected, only the flattened image of those items is
					// blurred, not the whole picture.
					previewImage = this.BlurObject.Transform(m_workArea.CreateFlatImageFromSelectedItems() as Bitmap);
				}
				else if (m_workArea.HasActiveLayer)
				{
					// Transform gets a clone, never the layer's own PaintImage bitmap.
					previewImage = this.BlurObject.Transform(m_workArea.ActiveLayer.PaintImage.Clone() as Bitmap);
				}
				else
				{
					previewImage = this.BlurObject.Transform(m_workArea.CreateFlatImage() as Bitmap);
				}
				
				// The preview box shows the blurred copy; the work area's own image is unchanged
				// until Apply.
				this.previewBox.Image = previewImage;
			}
		}
		
		public void CenterPreviewImage()
		{
			this.previewBox.CenterPreviewImage();
		}
		
		/// <summary>
		/// Detaches from the previous work area first, so its events no longer drive this control.
		/// Passing null leaves the control detached with its previous Blur and draws no preview.
		/// </summary>
		public void SetWorkArea(WorkArea workArea)
		{
			if (m_workArea != null)
			{
				m_workArea.ActiveLayerChanged -= new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
				m_workArea.ObjectDisplayRectChanged -= new Bradanor.PrivaVio.Core.WorkArea.ObjectDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
			}
			m_workArea = workArea;
			if (workArea != null)
			{
				// Going through the BlurObject setter gives the new Blur the current slider
				// values.
				this.BlurObject = new Blur(workArea);
				// Removing before adding keeps one subscription when the same work area is set
				// again.
				m_workArea.ActiveLayerChanged -= new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
				m_workArea.ActiveLayerChanged += new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
				m_workArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
				m_workArea.ObjectDisplayRectChanged -= new Bradanor.PrivaVio.Core.WorkArea.ObjectDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
				m_workArea.ObjectDisplayRectChanged += new Bradanor.PrivaVio.Core.WorkArea.ObjectDisplayRectChangedHandler(this.workArea_LayerDisplayRectChanged);
				
				// Draws the preview at once so it shows the new work area without waiting for an
				// event.
				this.UpdatePreview();
			}
		}
		
	    private void workArea_LayerDisplayRectChanged(object sender, ObjectDisplayRectChangedEventArgs args)
	    {
			// A hidden control skips this, so the pending re-centre flag in Tag is not changed.
			if (!this.Visible)
			{
				return;
			}
            
	    	// Tag is a flag that a size change is pending; workArea_MouseUp re-centres the preview
	    	// once the mouse is released.
	    	if (!args.NewSize.Equals(args.OldSize))
            {
            	this.Tag = "Update";
            	CenterPreviewImage();
            }
            else
            {
				this.Tag = null;
            }
	    }

	    /// <summary>
	    /// Captures the mouse up event, updates the preview and checks if it is needed to
	    /// to make the image visable again in the preview box.
	    /// </summary>
	    /// <param name="sender"></param>
	    /// <param name="e"></param>
	    private void workArea_MouseUp(object sender, MouseEventArgs e)
	    {
			// Hidden controls do no preview work on every mouse release in the work area.
			if (!this.Visible)
			{
				return;
			}
            
            UpdatePreview();
            
            // Re-centre only when the last display rect change altered the size.
            if (this.Tag != null)
            {
            	CenterPreviewImage();
            }
	    }
	    
		
	    /// <summary>
	    /// Captures the changed active layer event, updates the preview and
	    /// makes the image visable again in the preview box.
	    /// </summary>
	    /// <param name="sender"></param>
	    /// <param name="args"></param>
	    private void workArea_ActiveLayerChanged(object sender, EventArgs args)
	    {
			// Changes during a multi-selection are ignored until it ends.
			if (m_workArea.MultiSelectStarted)
			{
				return;
			}
			
			if (!this.Visible)
			{
				return;
			}
            
            UpdatePreview();
            // A different layer can have a different size, so the preview is re-centred as well as
            // redrawn.
            CenterPreviewImage();
	    }
		
		
		/// <summary>
		/// Setting a non-null Blur copies the current Intensity and Weight into it; setting null
		/// only clears the field.
		/// </summary>
		public Blur BlurObject
		{
			get { return m_blurObject; }
			set
			{
				// A new blur object starts from the current slider positions.
				m_blurObject = value;
				if (m_blurObject != null)
				{
					m_blurObject.Intensity = this.Intensity;
					m_blurObject.Weight = this.Weight;
				}
			}
		}

		public int Intensity
		{
			// Maps the 0..100 slider to 0..6 by integer division, e.g. 50 / 15 = 3; the setter
			// clamps, so 7 gives 105, stored as 100, read back as 6.
			get	{ return this.intensityScroll.Value / 15; }
			set	{ this.intensityScroll.Value = Math.Min(this.intensityScroll.Maximum, (value * 15)); }
		}

		public int Weight
		{
			// Maps 0..100 to 0..12, e.g. 50 / 8 = 6; values above 12 are clamped to the slider
			// maximum.
			get	{ return this.weightScroll.Value / 8; }
			set	{ this.weightScroll.Value = Math.Min(this.weightScroll.Maximum, (value * 8)); }
		}

		void applyBtn_Click(object sender, System.EventArgs e)
		{
			// Subscribers are notified before the blur is applied, then the preview is rebuilt
			// from the changed image.
			if (this.EffectApply != null)
			{
				this.EffectApply(this, e);
			}
			
			// Apply does nothing to the image when no work area has been set, but EffectApply
			// subscribers have already been notified.
			if (this.BlurObject != null)
			{
				this.BlurObject.Apply();
			}
			
			UpdatePreview();
		}

		void intensityScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			if (this.BlurObject != null)
			{
				this.BlurObject.Intensity = this.Intensity;
				UpdatePreview();
			}
		}

		void previewBox_MouseUp(object sender, MouseEventArgs e)
		{
			// Releasing the mouse over the preview re-renders it from the current work area state.
			if (m_workArea != null)
			{
				UpdatePreview();
			}
		}
		
		/// <summary>
		/// Signature used by the EffectApply event; args is the click's EventArgs.
		/// </summary>
		public delegate void EffectEventHandler(object sender, EventArgs args);
		
		/// <summary>
		/// Fired when the effect is applied.
		/// </summary>
		public event EffectEventHandler EffectApply;
		
		/// <summary>
		/// Localizes the control
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer)
		{
			// Any failure stops localization part-way; entries already set stay set and the rest
			// keep their defaults.
			try
			{
				// A null localizer leaves the default texts and skins.
				if (localizer == null)
				{
					return;
				}
				
				// Hints and label texts come from the same nodes, read as a hint for the tooltip
				// and as a string for the label.
				this.toolTip.SetToolTip(this.intensityScroll, localizer.GetHint(XmlNodes.IntensityTextBox));
				this.toolTip.SetToolTip(this.weightScroll, localizer.GetHint(XmlNodes.WeightTextBox));
				this.toolTip.SetToolTip(this.applyBtn, localizer.GetHint(XmlNodes.EffectApplyBtn));
				
				this.intensityLabel.Text = localizer.GetString(XmlNodes.IntensityTextBox);
				this.weightLabel.Text = localizer.GetString(XmlNodes.WeightTextBox);
				
				// Each of the button's three states (normal, active, pressed) gets its own skin
				// image from the Apply button's node.
				this.applyBtn.NormalSkin = localizer.GetImage(XmlNodes.EffectApplyBtn, XmlAttributes.NormalBitmap);
				this.applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.EffectApplyBtn, XmlAttributes.ActiveBitmap);
				this.applyBtn.PressedSkin = localizer.GetImage(XmlNodes.EffectApplyBtn, XmlAttributes.PressedBitmap);
				this.applyBtn.Text = localizer.GetString(XmlNodes.EffectApplyBtn);
			}
			catch (Exception)
			{
			}
		}
	}
}
