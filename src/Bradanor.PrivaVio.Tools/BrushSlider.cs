/*
 * A brush settings panel with three sliders and a preview. The sliders set intensity (0–100),
 * brush size and transparency, and the preview inside the colour button draws a circle from them
 * in the selected colour. Changing a slider's value only repaints the preview. The host is told
 * through OnTuningChanged on the base Slider when a slider's PositionChanged fires, when a colour
 * is assigned, or when the eyedropper button is pressed. After that it reads SelectedColor,
 * PenTransparency, PenWidth and Intensivity. Localize replaces the panel's texts, images, fonts
 * and tooltips from a Localizer.
 */
namespace Bradanor.PrivaVio.Tools
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Bradanor.PrivaVio.IO;
	using Bradanor.PrivaVio.Gui;
	using Bradanor.PrivaVio.Core;

	public class BrushSlider : Slider, ILocalizable
	{
		protected SkinLabel	intensityLabel;
		protected SkinLabel	transparencyLabel;

		private SkinButton	colorMat;
		private TransparentControl	pictureBox;

		private System.ComponentModel.IContainer components;
		internal SkinTrackBar	intensivityScrollBar;
		internal SkinTrackBar	transparencyScroll;
		private SkinButton hColorEyeDropBtn;
		protected SkinLabel	sizeLabel;
		internal SkinTrackBar	circleScroll;
		private SkinLabel TextLabel;
		private SkinLabel HeaderLabel;

		/// <summary>
		/// Backing field for SelectedColor. The constructor replaces its initial Color.Empty with
		/// gray.
		/// </summary>
		private Color m_selColor  = Color.Empty;

		public BrushSlider()
		{
			InitializeComponent();

			// Assigning through the property, rather than the field, also repaints the preview and
			// raises the tuning event.
			SelectedColor = Color.Gray;

			OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, never from the finalizer
		/// path. The base class is always called.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}



		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(BrushSlider));
			this.intensityLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.transparencyLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorMat = new Bradanor.PrivaVio.Gui.SkinButton();
			this.pictureBox = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.intensivityScrollBar = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.transparencyScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.hColorEyeDropBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.sizeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.circleScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.TextLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.HeaderLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.colorMat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hColorEyeDropBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.circleScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TextLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).BeginInit();
			this.SuspendLayout();

			// intensityLabel
			this.intensityLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.intensityLabel.BackColor = Color.Transparent;
			this.intensityLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.intensityLabel.ForeColor = SystemColors.ControlText;
			this.intensityLabel.ImageAlign = ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new Point(12, 122);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.RightToLeft = RightToLeft.No;
			this.intensityLabel.Size = new Size(185, 16);
			this.intensityLabel.TabIndex = 36;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = ContentAlignment.MiddleCenter;

			// transparencyLabel
			this.transparencyLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.transparencyLabel.BackColor = Color.Transparent;
			this.transparencyLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.transparencyLabel.ForeColor = SystemColors.ControlText;
			this.transparencyLabel.ImageAlign = ContentAlignment.MiddleLeft;
			this.transparencyLabel.Location = new Point(12, 193);
			this.transparencyLabel.Name = "transparencyLabel";
			this.transparencyLabel.RightToLeft = RightToLeft.No;
			this.transparencyLabel.Size = new Size(185, 16);
			this.transparencyLabel.TabIndex = 38;
			this.transparencyLabel.Text = "Transparency";
			this.transparencyLabel.TextAlign = ContentAlignment.MiddleCenter;

			// colorMat
			this.colorMat.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.colorMat.Controls.Add(this.pictureBox);
			this.colorMat.ForeColor = SystemColors.ControlText;
			this.colorMat.Location = new Point(110, 62);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.Size = new Size(58, 58);
			this.colorMat.TabIndex = 40;
			this.colorMat.TransparentColor = Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));

			// pictureBox
			this.pictureBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pictureBox.BackColor = Color.Transparent;
			this.pictureBox.Cursor = Cursors.Hand;
			this.pictureBox.Location = new Point(5, 5);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(48, 48);
			this.pictureBox.TabIndex = 43;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new PaintEventHandler(this.pictureBox_Paint);
			this.pictureBox.Click += new EventHandler(this.colorBtn_Click);

			// intensivityScrollBar
			this.intensivityScrollBar.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.intensivityScrollBar.AutoSize = false;
			this.intensivityScrollBar.BackColor = Color.Transparent;
			this.intensivityScrollBar.BackgroundImage = ((Image)(resources.GetObject("intensivityScrollBar.BackgroundImage")));
			this.intensivityScrollBar.LargeChange = 10;
			this.intensivityScrollBar.Location = new Point(12, 135);
			this.intensivityScrollBar.Maximum = 100;
			this.intensivityScrollBar.Name = "intensivityScrollBar";
			this.intensivityScrollBar.RightToLeft = RightToLeft.No;
			this.intensivityScrollBar.Size = new Size(185, 24);
			this.intensivityScrollBar.TabIndex = 78;
			this.intensivityScrollBar.ThumbNormal = ((Image)(resources.GetObject("intensivityScrollBar.ThumbNormal")));
			this.intensivityScrollBar.Value = 50;
			this.intensivityScrollBar.ValueChanged += new EventHandler(this.intensivityScrollBarb_ValueChanged);
			this.intensivityScrollBar.PositionChanged += new PositionChangedHandler(this.intensivityScrollBar_PositionChanged);

			// transparencyScroll
			this.transparencyScroll.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.transparencyScroll.AutoSize = false;
			this.transparencyScroll.BackColor = Color.Transparent;
			this.transparencyScroll.BackgroundImage = ((Image)(resources.GetObject("transparencyScroll.BackgroundImage")));
			this.transparencyScroll.LargeChange = 10;
			this.transparencyScroll.Location = new Point(12, 206);
			this.transparencyScroll.Maximum = 100;
			this.transparencyScroll.Name = "transparencyScroll";
			this.transparencyScroll.RightToLeft = RightToLeft.No;
			this.transparencyScroll.Size = new Size(185, 24);
			this.transparencyScroll.TabIndex = 80;
			this.transparencyScroll.ThumbNormal = ((Image)(resources.GetObject("transparencyScroll.ThumbNormal")));
			this.transparencyScroll.Value = 50;
			this.transparencyScroll.ValueChanged += new EventHandler(this.intensivityScrollBarb_ValueChanged);
			this.transparencyScroll.PositionChanged += new PositionChangedHandler(this.transparencyScroll_PositionChanged);

			// hColorEyeDropBtn
			this.hColorEyeDropBtn.Cursor = Cursors.Hand;
			this.hColorEyeDropBtn.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(204)));
			this.hColorEyeDropBtn.ForeColor = Color.White;
			this.hColorEyeDropBtn.Location = new Point(40, 59);
			this.hColorEyeDropBtn.LockResize = false;
			this.hColorEyeDropBtn.Name = "hColorEyeDropBtn";
			this.hColorEyeDropBtn.NormalSkin = ((Image)(resources.GetObject("hColorEyeDropBtn.NormalSkin")));
			this.hColorEyeDropBtn.ShowPushing = true;
			this.hColorEyeDropBtn.Size = new Size(64, 64);
			this.hColorEyeDropBtn.TabIndex = 89;
			this.hColorEyeDropBtn.TransparentColor = Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.hColorEyeDropBtn.Click += new EventHandler(this.hColorEyeDropBtn_Click);

			// sizeLabel
			this.sizeLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.sizeLabel.BackColor = Color.Transparent;
			this.sizeLabel.Font = new Font("Microsoft Sans Serif", 8.25F);
			this.sizeLabel.ForeColor = SystemColors.ControlText;
			this.sizeLabel.Location = new Point(12, 157);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.RightToLeft = RightToLeft.No;
			this.sizeLabel.Size = new Size(185, 16);
			this.sizeLabel.TabIndex = 39;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = ContentAlignment.MiddleCenter;

			// circleScroll
			this.circleScroll.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.circleScroll.AutoSize = false;
			this.circleScroll.BackColor = Color.Transparent;
			this.circleScroll.BackgroundImage = ((Image)(resources.GetObject("circleScroll.BackgroundImage")));
			this.circleScroll.LargeChange = 10;
			this.circleScroll.Location = new Point(12, 171);
			this.circleScroll.Maximum = 100;
			this.circleScroll.Name = "circleScroll";
			this.circleScroll.RightToLeft = RightToLeft.No;
			this.circleScroll.Size = new Size(185, 24);
			this.circleScroll.TabIndex = 79;
			this.circleScroll.ThumbNormal = ((Image)(resources.GetObject("circleScroll.ThumbNormal")));
			this.circleScroll.Value = 50;
			this.circleScroll.ValueChanged += new EventHandler(this.intensivityScrollBarb_ValueChanged);
			this.circleScroll.PositionChanged += new PositionChangedHandler(this.circleScroll_PositionChanged);

			// TextLabel
			this.TextLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.TextLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
			this.TextLabel.Location = new Point(1, 20);
			this.TextLabel.Name = "TextLabel";
			this.TextLabel.RightToLeft = RightToLeft.No;
			this.TextLabel.Size = new Size(207, 32);
			this.TextLabel.TabIndex = 114;
			this.TextLabel.Text = "Colour your hair in yuor favourite colours.";
			this.TextLabel.TextAlign = ContentAlignment.MiddleCenter;

			// HeaderLabel
			this.HeaderLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			this.HeaderLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(204)));
			this.HeaderLabel.Location = new Point(2, 0);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.RightToLeft = RightToLeft.No;
			this.HeaderLabel.Size = new Size(204, 20);
			this.HeaderLabel.TabIndex = 113;
			this.HeaderLabel.Text = "COLOR PROPERTY";
			this.HeaderLabel.TextAlign = ContentAlignment.MiddleCenter;

			// BrushSlider
			this.BackColor = SystemColors.Control;
			this.Controls.Add(this.TextLabel);
			this.Controls.Add(this.HeaderLabel);
			this.Controls.Add(this.hColorEyeDropBtn);
			this.Controls.Add(this.transparencyScroll);
			this.Controls.Add(this.circleScroll);
			this.Controls.Add(this.intensivityScrollBar);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.transparencyLabel);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.intensityLabel);
			this.Name = "BrushSlider";
			this.Size = new Size(208, 237);
			this.Load += new EventHandler(this.BrushSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.colorMat.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hColorEyeDropBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.circleScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TextLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region private event handlers
		private void intensivityScrollBar_PositionChanging(object sender, PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}
        private void circleScroll_PositionChanging(object sender, PosChangedEventArgs args)
        {
			pictureBox.Invalidate();
        }
		#endregion
		#region public ILocalizable implementation
		/// <summary>
		/// A null localizer returns before anything is touched, so all designer defaults stay in
		/// place.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			// Any failure is swallowed, so the remaining texts and images keep their earlier
			// values.
			try
			{
				if (localizer == null)
					return;
				pictureBox.Cursor = HMCursors.HandCursor;

				colorMat.NormalSkin = localizer.GetImage(XmlNodes.ImageSelectColory);
				toolTip.SetToolTip(colorMat, localizer.GetHint(XmlNodes.ImageSelectColory));

				toolTip.SetToolTip(transparencyScroll, localizer.GetHint(XmlNodes.SliderTransparency));
				toolTip.SetToolTip(intensivityScrollBar, localizer.GetHint(XmlNodes.CheckboxIntensity));
				toolTip.SetToolTip(circleScroll, localizer.GetHint(XmlNodes.SliderBrushDimensions));

				toolTip.SetToolTip(pictureBox, localizer.GetHint(XmlNodes.PictureBoxFreehandSelectionTip));

				transparencyLabel.Text = localizer.GetString(XmlNodes.SliderTransparency);
				intensityLabel.Text = localizer.GetString(XmlNodes.CheckboxIntensity);

				sizeLabel.Text = localizer.GetString(XmlNodes.SliderBrushDimensions);

				hColorEyeDropBtn.NormalSkin = localizer.GetImage(XmlNodes.ImageLeft);
				hColorEyeDropBtn.ActiveSkin = localizer.GetImage(XmlNodes.ImageLeft, XmlAttributes.Active);
				hColorEyeDropBtn.PressedSkin = localizer.GetImage(XmlNodes.ImageLeft, XmlAttributes.Pressed);
				hColorEyeDropBtn.SelectedSkin = localizer.GetImage(XmlNodes.ImageLeft, XmlAttributes.Selected);

				toolTip.SetToolTip(hColorEyeDropBtn, localizer.GetHint(XmlNodes.ImageLeft));

				// The header takes the Script node's string, and the text label below takes the
				// same node's hint.
				HeaderLabel.Text = localizer.GetString( XmlNodes.Script );
				HeaderLabel.Font = localizer.GetFont( XmlNodes.Font );
				HeaderLabel.ForeColor = localizer.GetColor( XmlNodes.Label, XmlAttributes.Normal );

				TextLabel.Text = localizer.GetHint( XmlNodes.Script );
				TextLabel.Font = localizer.GetFont( XmlNodes.Label );
				TextLabel.ForeColor = localizer.GetColor( XmlNodes.Label, XmlAttributes.Normal );

			}
			catch (Exception)
			{
			}
		}
		#endregion

		/// <summary>
		/// The colour's own alpha is not used for drawing, because the preview rebuilds the colour
		/// with PenTransparency as its alpha.
		/// </summary>
		public Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				m_selColor = value;

				pictureBox.Invalidate();
				// Every assignment is reported to the host, even if the colour has not changed.
				OnTuningChanged(new EventArgs());
			}
		}

		/// <summary>
		/// DefaultValue only informs the designer and property grid. The slider starts at 50, so
		/// the getter first returns 128.
		/// </summary>
		[DefaultValue (125)]
		public int PenTransparency
		{
			get
			{
				// Slider is inverted into an alpha value: 0 gives 255 (opaque), 100 gives 0, and
				// 50 gives 127.5, which Convert.ToInt32 rounds to even, so 128.
				return Convert.ToInt32(255 * (1 - (float)transparencyScroll.Value / 100));
			}
			set
			{
				// Inverse of the getter. Alpha 128 gives 49.8, which rounds to slider value 50.
				transparencyScroll.Value = Convert.ToInt32(100 * (1 - (float)value / 255));
			}
		}

		/// <summary>
		/// Pixel diameter of the brush, read straight from the size slider. Load caps that slider
		/// at the preview width of 48.
		/// </summary>
		public int PenWidth
		{
			get
			{
				int penWidth = circleScroll.Value;
				// A zero slider value still yields width 1, so the brush never has zero size.
				return penWidth == 0 ? 1 : penWidth;
			}
			set
			{
				circleScroll.Value = value;
			}
		}

		/// <summary>
		/// Ranges 0–100, per the slider's Maximum. The preview treats anything above 95 as a
		/// hard-edged brush.
		/// </summary>
		public int Intensivity
		{
			get
			{
				return this.intensivityScrollBar.Value;
			}
			set
			{
				this.intensivityScrollBar.Value = value;
			}
		}
		#region private event handlers

	/// <summary>
	/// Wired to the preview's Click, not the button's. The dialog is owned by the containing form,
	/// localized with the shared Localizer, and opened on the current colour.
	/// </summary>
	private void colorBtn_Click(object sender, EventArgs e)
	{
		ColorPickerDlg	colorPickerDlg = new ColorPickerDlg();

		colorPickerDlg.Owner = FindForm();
		colorPickerDlg.Localize(Localizer.Instance);

		colorPickerDlg.SelectedColor = SelectedColor;

		// A cancelled dialog leaves the colour unchanged.
		if (colorPickerDlg.ShowDialog()== DialogResult.OK)
			SelectedColor = colorPickerDlg.SelectedColor;
	}

		#endregion

		/// <summary>
		/// PositionChanged is the only slider event that notifies the host, so value changes alone
		/// do not reach it.
		/// </summary>
		private void intensivityScrollBar_PositionChanged(object sender, PosChangedEventArgs args)
		{
			OnTuningChanged(new EventArgs());
		}

		private void circleScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			OnTuningChanged(new EventArgs());
		}

		private void transparencyScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			OnTuningChanged(new EventArgs());
		}

		private void transparencyScroll_PositionChanging(object sender, PosChangedEventArgs args)
		{
			pictureBox.Invalidate();
		}

		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int width = PenWidth;
			if (width == 0)
				width = 2;

			// Centres the circle in the preview. With width 20 on a 48-pixel box, x = (48 - 20) >>
			// 1 = 14.
			int x = (pictureBox.Width - width)>>1;
			int y = (pictureBox.Height - width)>>1;

			// The path is the same rectangle that FillEllipse uses, so the gradient lines up
			// exactly with the drawn circle.
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(
					x,y,
					width,width);

			System.Drawing.Brush brush = null;
			// Above 95 the circle is drawn solid and anti-aliased. Below that, it fades from the
			// colour at the centre to transparent at the edge.
			if(this.Intensivity > 95)
			{
				// RGB comes from SelectedColor and alpha from the transparency slider. Slider 0
				// draws fully opaque.
				brush = new SolidBrush(Color.FromArgb(PenTransparency, SelectedColor));
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			}
			else
			{
				PathGradientBrush pathGradientBrush = new PathGradientBrush(path);
				pathGradientBrush.CenterColor = Color.FromArgb(PenTransparency, SelectedColor);
				// A single surround colour is applied to every point on the path, so the whole rim
				// fades to transparent.
				pathGradientBrush.SurroundColors = new Color[] {Color.Transparent};
				float fs = (float)this.Intensivity/100;
				// Intensity sets the size of the solid core. At 50, the inner half of the circle
				// keeps the full centre colour.
				pathGradientBrush.FocusScales = new PointF(fs, fs);
				brush = pathGradientBrush;
			}
			e.Graphics.FillEllipse (brush, x,y, width,width);

			// The brush is disposed here after drawing, on both branches.
			brush.Dispose();
		}

		/// <summary>
		/// All three sliders share this handler. A value change only redraws the preview; the host
		/// is told through PositionChanged.
		/// </summary>
		private void intensivityScrollBarb_ValueChanged(object sender, EventArgs e)
		{
			pictureBox.Invalidate();			
		}

		private void BrushSlider_Load(object sender, EventArgs e)
		{
			// Caps the size slider at the preview width so the preview circle fits inside the
			// preview.
			circleScroll.Maximum = pictureBox.Width;
		}

		/// <summary>
		/// Wired to the eyedropper button's Click.
		/// </summary>
		private void hColorEyeDropBtn_Click(object sender, System.EventArgs e)
		{
			DropperEvent devent = new DropperEvent();
			devent.State = true;

			// The eyedropper picks nothing here. It sends the host a DropperEvent with State set,
			// through the same tuning event.
			OnTuningChanged(devent);
		}
	}
}
