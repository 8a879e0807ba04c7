/*
 * Keeps a colouring brush's settings in two track bars and a colour field, and shows them as a
 * painted disc. Radius reads the size slider directly, and Fade reads the fade slider as a
 * fraction of its maximum. Both maxima are reset to the preview width when the panel loads. Moving
 * a slider repaints the preview, while a settled slider position, a colour change or a dropper
 * click raises TuningChanged for listeners. The colour comes from a picker dialog opened from the
 * preview or the colour button, and Localize swaps in texts, images, fonts and hints from a
 * Localizer.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Tools {
	/// <summary>
	/// This settings panel sets the radius, fade and colour of the colouring brush and shows them
	/// in a live preview.
	/// </summary>
	public class ColorizerSlider : Slider, ILocalizable {
		private IContainer components;
		private SkinTrackBar sizeScroll;
		protected SkinLabel sizeLabel;
		private SkinButton colorMat;
		/// <summary>
		/// Sits inside colorMat. Its Paint handler draws the brush preview, and clicking it opens
		/// the colour picker, the same as the color button does.
		/// </summary>
		private TransparentControl pictureBox;
		protected SkinLabel fadeLabel;
		private SkinTrackBar fadeScroll;
		private SkinLabel TextLabel;
		private SkinLabel HeaderLabel;
		private SkinButton dropper;
		private SkinButton color;
		/// <summary>
		/// Radius is the raw size-slider value. Its range is 1..100 from the designer, then
		/// 1..preview width after Load, for example 1..47.
		/// </summary>
		public int Radius {
			get { return sizeScroll.Value; }
			set {
				sizeScroll.Value = value;
			}
		}
		/// <summary>
		/// Fade never reaches 0, because the slider Minimum is 1. The designer value of 25 out of
		/// 100 reads as 0.25. After Load with a width of 47, the same value of 25 reads as about
		/// 0.53.
		/// </summary>
		public float Fade {
			get { return (float)fadeScroll.Value/fadeScroll.Maximum; }
			set {
				try {
					// Fade is stored as a track-bar step, value * Maximum. With a Maximum of 100,
					// a Fade of 0.25 becomes 25. A value the conversion or the track bar rejects
					// sets the track bar to its minimum instead of throwing.
					fadeScroll.Value = Convert.ToInt32(value*fadeScroll.Maximum);
				}catch {
					fadeScroll.Value = fadeScroll.Minimum;
				}
			}
		}

		/// <summary>
		/// Starts as Color.Empty, and the constructor replaces it with gray.
		/// </summary>
		Color m_selColor = Color.Empty;
		public Color SelectedColor {
			get { return m_selColor; }
			set {
				m_selColor = value;
				// Every colour change raises TuningChanged and repaints the preview, including the
				// one made by the constructor.
				this.OnTuningChanged(new EventArgs());
				pictureBox.Invalidate();
			}
		}

		public ColorizerSlider() : base() {
			// InitializeComponent must run first, because the SelectedColor setter invalidates
			// pictureBox, which does not exist until this call.
			InitializeComponent();
			this.SelectedColor = Color.Gray;
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorizerSlider));
			this.sizeScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.sizeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorMat = new Bradanor.PrivaVio.Gui.SkinButton();
			this.pictureBox = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.fadeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.fadeScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.TextLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.HeaderLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.dropper = new Bradanor.PrivaVio.Gui.SkinButton();
			this.color = new Bradanor.PrivaVio.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.sizeScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.colorMat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fadeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fadeScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TextLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dropper)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.color)).BeginInit();
			this.SuspendLayout();
			// 
			// sizeScroll
			// 
			this.sizeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sizeScroll.AutoSize = false;
			this.sizeScroll.BackColor = System.Drawing.Color.Transparent;
			this.sizeScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sizeScroll.BackgroundImage")));
			this.sizeScroll.Location = new System.Drawing.Point(12, 171);
			this.sizeScroll.Maximum = 100;
			this.sizeScroll.Minimum = 1;
			this.sizeScroll.Name = "sizeScroll";
			this.sizeScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.sizeScroll.Size = new System.Drawing.Size(185, 24);
			this.sizeScroll.TabIndex = 28;
			this.sizeScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("sizeScroll.ThumbNormal")));
			this.sizeScroll.Value = 10;
			this.sizeScroll.ValueChanged += new System.EventHandler(this.sizeScroll_ValueChanged);
			this.sizeScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.sizeScroll_PositionChanged);
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.sizeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.sizeLabel.Location = new System.Drawing.Point(12, 157);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.sizeLabel.Size = new System.Drawing.Size(185, 16);
			this.sizeLabel.TabIndex = 39;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// colorMat
			// 
			this.colorMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.colorMat.Controls.Add(this.pictureBox);
			this.colorMat.ForeColor = System.Drawing.SystemColors.ControlText;
			this.colorMat.Location = new System.Drawing.Point(75, 62);
			this.colorMat.LockResize = false;
			this.colorMat.Name = "colorMat";
			this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
			this.colorMat.Size = new System.Drawing.Size(58, 58);
			this.colorMat.TabIndex = 85;
			this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox.Location = new System.Drawing.Point(6, 5);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(47, 50);
			this.pictureBox.TabIndex = 43;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			this.pictureBox.Click += new System.EventHandler(this.colorBtn_Click);
			// 
			// fadeLabel
			// 
			this.fadeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fadeLabel.BackColor = System.Drawing.Color.Transparent;
			this.fadeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.fadeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fadeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.fadeLabel.Location = new System.Drawing.Point(12, 122);
			this.fadeLabel.Name = "fadeLabel";
			this.fadeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fadeLabel.Size = new System.Drawing.Size(185, 16);
			this.fadeLabel.TabIndex = 87;
			this.fadeLabel.Text = "Fade";
			this.fadeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// fadeScroll
			// 
			this.fadeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.fadeScroll.AutoSize = false;
			this.fadeScroll.BackColor = System.Drawing.Color.Transparent;
			this.fadeScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fadeScroll.BackgroundImage")));
			this.fadeScroll.Location = new System.Drawing.Point(12, 135);
			this.fadeScroll.Maximum = 100;
			this.fadeScroll.Minimum = 1;
			this.fadeScroll.Name = "fadeScroll";
			this.fadeScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fadeScroll.Size = new System.Drawing.Size(185, 24);
			this.fadeScroll.TabIndex = 86;
			this.fadeScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("fadeScroll.ThumbNormal")));
			this.fadeScroll.Value = 25;
			this.fadeScroll.ValueChanged += new System.EventHandler(this.sizeScroll_ValueChanged);
			this.fadeScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.sizeScroll_PositionChanged);
			// 
			// TextLabel
			// 
			this.TextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TextLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.TextLabel.Location = new System.Drawing.Point(1, 20);
			this.TextLabel.Name = "TextLabel";
			this.TextLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.TextLabel.Size = new System.Drawing.Size(207, 32);
			this.TextLabel.TabIndex = 112;
			this.TextLabel.Text = "Colour your hair in yuor favourite colours.";
			this.TextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.HeaderLabel.Location = new System.Drawing.Point(2, 0);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.HeaderLabel.Size = new System.Drawing.Size(204, 20);
			this.HeaderLabel.TabIndex = 111;
			this.HeaderLabel.Text = "COLOR PROPERTY";
			this.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dropper
			// 
			this.dropper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.dropper.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dropper.Location = new System.Drawing.Point(13, 201);
			this.dropper.Name = "dropper";
			this.dropper.Size = new System.Drawing.Size(90, 30);
			this.dropper.TabIndex = 113;
			this.dropper.Text = "Dropper";
			this.dropper.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.dropper.UseVisualStyleBackColor = true;
			this.dropper.Click += new System.EventHandler(this.hColorEyeDropBtn_Click);
			// 
			// color
			// 
			this.color.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
			this.color.ForeColor = System.Drawing.SystemColors.ControlText;
			this.color.Location = new System.Drawing.Point(105, 201);
			this.color.Name = "color";
			this.color.Size = new System.Drawing.Size(90, 30);
			this.color.TabIndex = 114;
			this.color.Text = "Color";
			this.color.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.color.UseVisualStyleBackColor = true;
			this.color.Click += new System.EventHandler(this.colorBtn_Click);
			// 
			// ColorizerSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.color);
			this.Controls.Add(this.dropper);
			this.Controls.Add(this.TextLabel);
			this.Controls.Add(this.HeaderLabel);
			this.Controls.Add(this.fadeLabel);
			this.Controls.Add(this.fadeScroll);
			this.Controls.Add(this.colorMat);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.sizeScroll);
			this.Name = "ColorizerSlider";
			this.Size = new System.Drawing.Size(208, 242);
			this.Load += new System.EventHandler(this.ColorizerSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.sizeScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.colorMat.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fadeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fadeScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TextLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dropper)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.color)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region GUI
		/// <summary>
		/// Wired to the Click of both the color button and the preview box.
		/// </summary>
		private void colorBtn_Click(object sender, EventArgs e) {

			ColorPickerDlg dlg = new ColorPickerDlg();

			dlg.Localize(Localizer.Instance);

			// Seeding the dialog with the current colour makes it open at that colour.
			dlg.SelectedColor = this.SelectedColor;

			// The dialog is owned by the hosting form so that it stays modal to it. Cancelling
			// leaves the colour unchanged.
			if(dlg.ShowDialog(this.FindForm()) == DialogResult.OK) {

				this.SelectedColor = dlg.SelectedColor;
				pictureBox.Invalidate();
				this.OnTuningChanged(new EventArgs());
			}
		}
		#endregion

		#region ILocalizable Members
		/// <summary>
		/// This method localizes the control. It translates
		/// the strings, bitmaps, fonts and colors.
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer) {

			// Sanity check
			try {
				// A null localizer leaves the designer texts and images in place.
				if(localizer == null) {
					return;
				}

				// An exception at any step below ends localization there, and the steps already
				// done stay applied. The hand cursor goes on both the frame and the preview inside
				// it.
				colorMat.Cursor = pictureBox.Cursor = HMCursors.HandCursor;
				colorMat.NormalSkin = localizer.GetImage(XmlNodes.COLOR);
				toolTip.SetToolTip( colorMat, localizer.GetHint(XmlNodes.COLOR));

				toolTip.SetToolTip(this.sizeScroll, localizer.GetHint(XmlNodes.SIZE));
				toolTip.SetToolTip(this.pictureBox, localizer.GetHint(XmlNodes.COLOR_BOX));
				toolTip.SetToolTip(this.fadeScroll, localizer.GetHint(XmlNodes.FADE));

				sizeLabel.Text = localizer.GetString(XmlNodes.SIZE);
				fadeLabel.Text = localizer.GetString(XmlNodes.FADE);

				HeaderLabel.Text = localizer.GetString(XmlNodes.COLOR_PROPERTY);
				HeaderLabel.Font = localizer.GetFont(XmlNodes.MID_HDR_TXT);
				HeaderLabel.ForeColor = localizer.GetColor(XmlNodes.HDR_TXT, XmlAttributes.colorNormal);

				// The descriptive label takes the hint of the header key as its text.
				TextLabel.Text = localizer.GetHint(XmlNodes.COLOR_PROPERTY);
				TextLabel.Font = localizer.GetFont(XmlNodes.HDR_TXT);
				TextLabel.ForeColor = localizer.GetColor(XmlNodes.HDR_TXT, XmlAttributes.colorNormal);

				dropper.NormalSkin = localizer.GetImage(XmlNodes.DROPPER);
				dropper.ActiveSkin = localizer.GetImage(XmlNodes.DROPPER, XmlAttributes.Active);
				dropper.PressedSkin = localizer.GetImage(XmlNodes.DROPPER, XmlAttributes.Checked);
				dropper.Text = localizer.GetString(XmlNodes.DROPPER);
				toolTip.SetToolTip(dropper, localizer.GetHint(XmlNodes.DROPPER));

				color.NormalSkin = localizer.GetImage(XmlNodes.COLOR_BTN);
				color.ActiveSkin = localizer.GetImage(XmlNodes.COLOR_BTN, XmlAttributes.Active);
				color.PressedSkin = localizer.GetImage(XmlNodes.COLOR_BTN, XmlAttributes.Checked);
				color.Text = localizer.GetString(XmlNodes.COLOR_BTN);
				toolTip.SetToolTip(color, localizer.GetHint(XmlNodes.COLOR_BTN));

			}catch(Exception) {
				// Gracefully fail localization.
			}
		}
		#endregion

		private void pictureBox_Paint(object sender, PaintEventArgs e) {

			int rad = Radius;
			// This keeps the ellipse from having zero size if Radius reads 0.
			if(rad == 0) rad=2;
			// This centres a rad-sized circle in the preview box. Example: a width of 47 and a
			// radius of 10 give (47-10)>>1 = 18.
			int x = (pictureBox.Width - rad) >> 1;
			// The same centring applies vertically. A height of 50 and a radius of 10 give
			// (50-10)>>1 = 20.
			int y = (pictureBox.Height - rad) >> 1;

			GraphicsPath path = new GraphicsPath();
			// The ellipse is rad pixels wide and high. The gradient brush below is built on this
			// same path, so its fade spans exactly the filled disc.
			path.AddEllipse(x,y,rad,rad);

			System.Drawing.Brush b = null;
			// Above 0.95 the preview is painted as a solid disc. Below that, a path gradient runs
			// from SelectedColor at the centre to transparent at the edge, and FocusScales widens
			// the solid core as Fade grows.
			if(Fade > 0.95f) {
				b = new SolidBrush(SelectedColor);
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			}
			else {
				PathGradientBrush pgb = new PathGradientBrush(path);
				pgb.CenterColor = SelectedColor;
				pgb.SurroundColors = new Color[]{
					Color.Transparent
				};
				// FocusScales takes Fade directly, which here lies between the slider's smallest
				// fraction and 0.95. A Fade of 0.5 keeps a solid core at half the disc's size.
				pgb.FocusScales = new PointF(Fade, Fade);
				b = pgb;
			}

			e.Graphics.FillEllipse(b,x,y, rad, rad);
			// The brush is disposed on every paint because the preview is repainted on each slider
			// or colour change.
			b.Dispose();
		}
		
		private void intensityScroll_PositionChanging(object sender, PosChangedEventArgs args) {

			// Invalidate the color box
			pictureBox.Invalidate();
		}

		private void intensityScroll_PositionChanged(object sender, PosChangedEventArgs args) {
			this.OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// Wired to PositionChanged of both the size and the fade sliders, so either one settling
		/// raises TuningChanged.
		/// </summary>
		private void sizeScroll_PositionChanged(object sender, PosChangedEventArgs args) {
			this.OnTuningChanged(new EventArgs());
		}

		/// <summary>
		/// Both sliders share this handler. The preview repaints while a slider moves, while
		/// TuningChanged is raised only once a position is set.
		/// </summary>
		private void sizeScroll_ValueChanged(object sender, EventArgs e) {
			pictureBox.Invalidate();
		}

		private void ColorizerSlider_Load(object sender, EventArgs e) {
		
			// Both maxima are set to the preview's width, so the largest brush just fits the
			// preview and Fade reaches 1.0 at that width. Example: a width of 47 gives a size
			// range of 1..47, and a fade value of 47 means Fade 1.0.
			sizeScroll.Maximum = pictureBox.Width;
			fadeScroll.Maximum = pictureBox.Width;
		}



		#region Dropper

		/// <summary>
		/// Wired to the dropper button's Click.
		/// </summary>
		private void hColorEyeDropBtn_Click(object sender, EventArgs e) {
			
			DropperEvent args = new DropperEvent();
			// The dropper request goes to listeners through TuningChanged as a DropperEvent with
			// State set to true, instead of a plain EventArgs.
			args.State = true;

			this.OnTuningChanged(args);
		}
		#endregion
	}
}
