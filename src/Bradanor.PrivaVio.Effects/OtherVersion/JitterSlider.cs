/*
 * Hosts a jitter effect panel: a skinned scroll bar picks the degree, a preview box shows the
 * effect applied to the current work area image, and an Apply button raises EffectApply.
 * SetWorkArea attaches the panel to a work area and creates a Jitter for it. It also subscribes to
 * the work area's layer, mouse and display events, and each of these refreshes the preview through
 * UpdatePreview while the panel is visible. The Tag property is shared between the display-rect
 * and mouse-up handlers as a flag that the preview needs recentring. Localize replaces the
 * designer skins, texts and fonts.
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
	/// Summary description for JitterSlider.
	/// </summary>
	public class JitterSlider : Slider, ILocalizable {
		private SkinScrollBar degreeScroll;
		private PreviewBox previewBox;
		private Jitter m_jitter;
		private SkinButton applyBtn;
		private Label degreeLabel;
		private WorkArea m_workArea;

		public delegate void EffectEventHandler(object sender, EventArgs args);
		/// <summary>
		/// Backing delegate for EffectApply; it is null until a handler is added, which is why
		/// applyBtn_Click checks it.
		/// </summary>
		private EffectEventHandler EffectApplyEvent;

		#region Designer Stuff
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public JitterSlider() {
			InitializeComponent();

			// There is no work area until SetWorkArea is called, so UpdatePreview returns early
			// until then.
			m_workArea = null;

			// Placeholder tooltip; Localize overwrites it with the localized hint.
			toolTip.SetToolTip(degreeScroll, "Degree");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JitterSlider));
            this.degreeScroll = new Bradanor.PrivaVio.Gui.SkinScrollBar();
            this.previewBox = new Bradanor.PrivaVio.Gui.PreviewBox();
            this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.degreeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // degreeScroll
            // 
            this.degreeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.degreeScroll.EndBackColor = System.Drawing.Color.White;
            this.degreeScroll.Location = new System.Drawing.Point(8, 160);
            this.degreeScroll.Name = "degreeScroll";
            this.degreeScroll.Position = 0;
            this.degreeScroll.Size = new System.Drawing.Size(120, 17);
            this.degreeScroll.SkinGroup = new Bradanor.PrivaVio.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
            this.degreeScroll.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
            this.degreeScroll.TabIndex = 0;
            this.degreeScroll.PositionChanged += new Bradanor.PrivaVio.Gui.SkinScrollBar.PositionChangedHandler(this.degreeScroll_PositionChanged);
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
            this.previewBox.Size = new System.Drawing.Size(200, 133);
            this.previewBox.TabIndex = 1;
            this.previewBox.Text = "previewBox1";
            this.previewBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseUp);
            this.previewBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.previewBox_MouseDown);
            // 
            // applyBtn
            // 
            this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyBtn.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
            this.applyBtn.Location = new System.Drawing.Point(136, 154);
            this.applyBtn.LockResize = false;
            this.applyBtn.Name = "applyBtn";
            this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
            this.applyBtn.ShowShadow = false;
            this.applyBtn.Size = new System.Drawing.Size(76, 26);
            this.applyBtn.TabIndex = 2;
            this.applyBtn.Text = "Apply";
            this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
            // 
            // degreeLabel
            // 
            this.degreeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.degreeLabel.BackColor = System.Drawing.Color.Transparent;
            this.degreeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.degreeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
            this.degreeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.degreeLabel.Location = new System.Drawing.Point(16, 144);
            this.degreeLabel.Name = "degreeLabel";
            this.degreeLabel.Size = new System.Drawing.Size(112, 16);
            this.degreeLabel.TabIndex = 35;
            this.degreeLabel.Text = "Degree";
            this.degreeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // JitterSlider
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.Controls.Add(this.degreeLabel);
            this.Controls.Add(this.applyBtn);
            this.Controls.Add(this.previewBox);
            this.Controls.Add(this.degreeScroll);
            this.Name = "JitterSlider";
            this.Size = new System.Drawing.Size(216, 184);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		/// <summary>
		/// Degree is the scroll position divided by three using integer division, and the setter
		/// multiplies back, so only multiples of three round-trip: position 10 reads as degree 3,
		/// and setting degree 3 moves the position to 9.
		/// </summary>
		public short Degree {
			get {
				return (short)(degreeScroll.Position / 3);
			}
			set {
				degreeScroll.Position = (value * 3);
			}
		}

		[Browsable(false)]
		public Jitter JitterObject {
			get {
				return m_jitter;
			}
			set {
				m_jitter = value;
			}
		}

		private void degreeScroll_PositionChanged(object sender, Bradanor.PrivaVio.Gui.SkinScrollBar.PosChangedEventArgs args) {
			// Before SetWorkArea there is no Jitter, so moving the scroll bar then only changes
			// the position.
			if(JitterObject != null) {
				UpdatePreview();
			}
		}

		public void CenterPreviewImage() {
			previewBox.CenterPreviewImage();
		}

        protected void UpdatePreview() {
            if (JitterObject == null || m_workArea == null) {
                return;
            }

            // The current scroll value is pushed into the Jitter on every refresh, so the preview
            // follows the slider.
            JitterObject.Degree = Degree;

            Bitmap imageToJitter = null;

            // Source order: a flattened image of the captured layers if any, otherwise a clone of
            // the active layer's paint image rather than the layer's own bitmap, otherwise the
            // flattened whole work area.
            if (m_workArea.HasCapturedLayers) {
                imageToJitter = JitterObject.Transform(m_workArea.CreateFlatImageFromSelectedLayers() as Bitmap);
            }
            else if (m_workArea.HasActiveLayer) {
                imageToJitter = JitterObject.Transform(m_workArea.ActiveLayer.PaintImage.Clone() as Bitmap);
            }
            else {
                imageToJitter = JitterObject.Transform(m_workArea.CreateFlatImage() as Bitmap);
            }

            previewBox.Image = imageToJitter;
        }

		/// <summary>
		/// Handlers are removed from the old work area before being added, so calling this again
		/// with the same work area does not subscribe twice, and a null work area leaves none.
		/// </summary>
		public void SetWorkArea(WorkArea workArea) {
			if(m_workArea != null) {
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.MouseUp -= new System.Windows.Forms.MouseEventHandler(workArea_MouseUp);
				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
			}
			m_workArea = workArea;
			if(workArea != null) {
				// A fresh Jitter is built for every non-null work area, replacing any object set
				// through JitterObject; passing null keeps the old Jitter.
				JitterObject = new Jitter(workArea);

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
			// Hidden panels ignore layout changes, and Tag keeps its previous value.
			if(!Visible) return;
			
			// Tag is a flag for workArea_MouseUp: it is set when the displayed size changed, so
			// the next mouse-up recentres the preview, and it is cleared when only the position
			// moved.
			if(!args.NewSize.Equals(args.OldSize)) {
				Tag = "Update";
				CenterPreviewImage();
			}else {
				Tag = null;
			}
		}
		
		void workArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(Visible) {
				UpdatePreview();
				
				// Recentres only if the last display-rect change altered the size; the flag stays
				// set until a same-size change clears it.
				if(Tag != null) CenterPreviewImage();
			}
		}

		private void workArea_ActiveLayerChanged(object sender, EventArgs args) {
			// The refresh is skipped during a multi-select or while hidden; otherwise the preview
			// is rebuilt for the new layer and recentred.
			if(!m_workArea.MultiSelectStarted && Visible) {
                UpdatePreview();
				CenterPreviewImage();
			}
		}

		private void applyBtn_Click(object sender, EventArgs e) {
			// Only raises EffectApply; this handler does not run the Jitter on the work area
			// itself.
			if(EffectApplyEvent != null) EffectApplyEvent(this, new EventArgs());
		}

		private void previewBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
		
		}

		private void previewBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			if(m_workArea != null)
				UpdatePreview();
		}

		/// <summary>
		/// Synchronized accessors lock the instance while the delegate is combined or removed.
		/// </summary>
		public event EffectEventHandler EffectApply {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { EffectApplyEvent += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { EffectApplyEvent -= value; }
		}

		#region ILocalizable Members

		public void Localize(Localizer localizer) {
			try {
				if(localizer == null) return;

				// A new skin group is filled from three localizer nodes (left channel, right
				// channel and thumb), each with normal, active and pressed images, and is then
				// assigned in one step.
				SkinScrollBar.ScrollbarSkinGroups ssg = new SkinScrollBar.ScrollbarSkinGroups();
				
				ssg.LeftNormalSkin = localizer.GetImage(XmlNodes.LeftNormalScrollbarChannelSkin, XmlAttributes.Skin);
				ssg.LeftActiveSkin = localizer.GetImage(XmlNodes.LeftNormalScrollbarChannelSkin, XmlAttributes.ActiveSkin);
				ssg.LeftPressedSkin = localizer.GetImage(XmlNodes.LeftNormalScrollbarChannelSkin, XmlAttributes.PressedSkin);

				ssg.RightNormalSkin = localizer.GetImage(XmlNodes.RightNormalScrollbarChannelSkin, XmlAttributes.Skin);
				ssg.RightActiveSkin = localizer.GetImage(XmlNodes.RightNormalScrollbarChannelSkin, XmlAttributes.ActiveSkin);
				ssg.RightPressedSkin = localizer.GetImage(XmlNodes.RightNormalScrollbarChannelSkin, XmlAttributes.PressedSkin);

				ssg.ThumbNormalSkin = localizer.GetImage(XmlNodes.NormalScrollbarThumbSkin, XmlAttributes.Skin);
				ssg.ThumbActiveSkin = localizer.GetImage(XmlNodes.NormalScrollbarThumbSkin, XmlAttributes.ActiveSkin);
				ssg.ThumbPressedSkin = localizer.GetImage(XmlNodes.NormalScrollbarThumbSkin, XmlAttributes.PressedSkin);

				degreeScroll.SkinGroup = ssg;
				toolTip.SetToolTip(degreeScroll, localizer.GetHint(XmlNodes.Degree));

				toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.Apply));

				degreeLabel.Text = localizer.GetString(XmlNodes.Degree);
				degreeLabel.Font = localizer.GetFont(XmlNodes.Degree);
				degreeLabel.ForeColor = localizer.GetTextColor(XmlNodes.Degree);

				applyBtn.NormalSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.Skin);
				applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.ActiveSkin);
				applyBtn.PressedSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.PressedSkin);
				applyBtn.Text = localizer.GetString(XmlNodes.Apply);
				applyBtn.ForeColor = localizer.GetTextColor(XmlNodes.Apply);
				applyBtn.Font = localizer.GetFont(XmlNodes.Apply);

			}catch(Exception e) {
				throw e;
			}
		}


		#endregion
	}
}
