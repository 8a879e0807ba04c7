/*
 * A skinned panel where the user sets a brush size and an intensity on two track bars, with a live
 * circle preview of the result. Both bars repaint the preview through one shared ValueChanged
 * handler. Their PositionChanged events call the Slider base's OnTuningChanged. PenWidth and
 * Intensivity read and write the bar values directly, so no separate copy has to be kept in step.
 * Localize uses the chosen page mode to pick the header and text strings, and Load caps the size
 * bar at the preview's width.
 */
namespace Bradanor.PrivaVio.Tools {
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;

	using Bradanor.PrivaVio.Gui;
	using Bradanor.PrivaVio.IO;


	public class PenSlider : Slider, ILocalizable  {
		
		#region Fields

		private System.ComponentModel.Container components;
		private SkinLabel sizeLabel;
		private TransparentControl pictureBox;
		internal Bradanor.PrivaVio.Gui.SkinTrackBar intensivityScrollBar;
		internal Bradanor.PrivaVio.Gui.SkinTrackBar circleScroll;
 		private Bradanor.PrivaVio.Gui.SkinLabel intensityLabel;
		private Bradanor.PrivaVio.Gui.SkinButton colorMat;		
		private Bradanor.PrivaVio.Gui.SkinLabel TextLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel HeaderLabel;

		#endregion
		#region Nested types

		/// <summary>
		/// First and Second share their values with Erasor and SmartErasor, so Localize treats
		/// Erasor exactly like First and SmartErasor like Second.
		/// </summary>
		public enum TextPageProperty
		{
			None	= 0,
			First	= 1,
			Second	= 2,
			Erasor	= First,
			SmartErasor	= Second
		}

		#endregion
		/// <summary>
		/// This is read only in Localize, so a change takes effect at the next Localize call.
		/// </summary>
		private TextPageProperty m_textPagePropertyChoice;

		//--------------------------------------
		public PenSlider() : base() {
			InitializeComponent();
		}
		//--------------------------------------
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		//--------------------------------------
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PenSlider));
			this.sizeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.pictureBox = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.colorMat = new Bradanor.PrivaVio.Gui.SkinButton();
			this.intensivityScrollBar = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.circleScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.intensityLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.TextLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.HeaderLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
			this.colorMat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.circleScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TextLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).BeginInit();
			this.SuspendLayout();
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
			this.sizeLabel.TabIndex = 40;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Cursor = System.Windows.Forms.Cursors.Default;
			this.pictureBox.Location = new System.Drawing.Point(4, 5);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(51, 50);
			this.pictureBox.TabIndex = 41;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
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
			this.colorMat.TabIndex = 42;
			this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			// 
			// intensivityScrollBar
			// 
			this.intensivityScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intensivityScrollBar.AutoSize = false;
			this.intensivityScrollBar.BackColor = System.Drawing.Color.Transparent;
			this.intensivityScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intensivityScrollBar.BackgroundImage")));
			this.intensivityScrollBar.LargeChange = 10;
			this.intensivityScrollBar.Location = new System.Drawing.Point(12, 135);
			this.intensivityScrollBar.Maximum = 100;
			this.intensivityScrollBar.Name = "intensivityScrollBar";
			this.intensivityScrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intensivityScrollBar.Size = new System.Drawing.Size(185, 24);
			this.intensivityScrollBar.SmallChange = 3;
			this.intensivityScrollBar.TabIndex = 80;
			this.intensivityScrollBar.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intensivityScrollBar.ThumbNormal")));
			this.intensivityScrollBar.Value = 50;
			this.intensivityScrollBar.ValueChanged += new System.EventHandler(this.intensivityScrollBarb_ValueChanged);
			this.intensivityScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
			// 
			// circleScroll
			// 
			this.circleScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.circleScroll.AutoSize = false;
			this.circleScroll.BackColor = System.Drawing.Color.Transparent;
			this.circleScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("circleScroll.BackgroundImage")));
			this.circleScroll.LargeChange = 10;
			this.circleScroll.Location = new System.Drawing.Point(12, 171);
			this.circleScroll.Maximum = 100;
			this.circleScroll.Name = "circleScroll";
			this.circleScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.circleScroll.Size = new System.Drawing.Size(185, 24);
			this.circleScroll.SmallChange = 3;
			this.circleScroll.TabIndex = 81;
			this.circleScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("circleScroll.ThumbNormal")));
			this.circleScroll.Value = 50;
			this.circleScroll.ValueChanged += new System.EventHandler(this.intensivityScrollBarb_ValueChanged);
			this.circleScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.circleScroll_PositionChanged);
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intensityLabel.Location = new System.Drawing.Point(12, 122);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intensityLabel.Size = new System.Drawing.Size(185, 16);
			this.intensityLabel.TabIndex = 82;
			this.intensityLabel.Text = "Kol";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TextLabel
			// 
			this.TextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TextLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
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
			this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.HeaderLabel.Location = new System.Drawing.Point(2, 0);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.HeaderLabel.Size = new System.Drawing.Size(204, 20);
			this.HeaderLabel.TabIndex = 111;
			this.HeaderLabel.Text = "COLOR PROPERTY";
			this.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PenSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.TextLabel);
			this.Controls.Add(this.HeaderLabel);
			this.Controls.Add(this.circleScroll);
			this.Controls.Add(this.intensivityScrollBar);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.colorMat);
			this.Name = "PenSlider";
			this.Size = new System.Drawing.Size(208, 202);
			this.Load += new System.EventHandler(this.PenSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
			this.colorMat.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.circleScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TextLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).EndInit();
			this.ResumeLayout(false);

		}
		//--------------------------------------

		/// <summary>
		/// Gets or sets the width of the pen.
		/// </summary>
		/// <value>The width of the pen.</value>
		public int PenWidth {
			// The width is the size bar's value. Its designer maximum of 100 is replaced on Load
			// by the preview width, which is 51 at design size, and pictureBox_Paint reads it
			// again on every repaint.
			get { return circleScroll.Value; }
			set { circleScroll.Value = value; }
		}
		/// <summary>
		/// Gets or sets the line intensivity in percents.
		/// </summary>
		/// <value>The intensivity.</value>
		public int Intensivity {
			// pictureBox_Paint reads this on each repaint: above 95 it draws a solid fill,
			// otherwise a gradient whose full-colour core scales with the value.
			get { return intensivityScrollBar.Value; }
			set { intensivityScrollBar.Value = value; }
		}
		/// <summary>
		/// The attribute only guides the designer. The field itself starts at None because None is
		/// the enum's zero value.
		/// </summary>
		[DefaultValue(typeof(Enum), "None")]
		public TextPageProperty SetTextPageProperty
		{
			get { return m_textPagePropertyChoice; }
			set	{ m_textPagePropertyChoice = value;	}
		}
		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer) {
			// Exceptions are swallowed, so anything after a failing lookup stays unlocalized.
			try {
				// A null localizer returns before any cursor, skin or text changes, so the whole
				// control keeps its designer values.
				if (localizer == null)
					return;

				Cursor = HMCursors.DefaultCursor;
				pictureBox.Cursor = HMCursors.DefaultCursor;
				colorMat.Cursor = HMCursors.DefaultCursor;

				colorMat.NormalSkin = localizer.GetImage(XmlNodes.ColorMat);

				toolTip.SetToolTip(circleScroll, localizer.GetHint(XmlNodes.Size));
				toolTip.SetToolTip(intensivityScrollBar, localizer.GetHint(XmlNodes.Intensity));

				sizeLabel.Text = localizer.GetString(XmlNodes.Size);
				intensityLabel.Text = localizer.GetString(XmlNodes.Intensity);

				HeaderLabel.Font = localizer.GetFont(XmlNodes.Header);
				// Both labels take their colour from the Knob entry; only their fonts come from
				// different entries.
				HeaderLabel.ForeColor = localizer.GetColor(XmlNodes.Knob, XmlAttributes.fore);
               
				TextLabel.Font = localizer.GetFont(XmlNodes.Knob);
				TextLabel.ForeColor = localizer.GetColor(XmlNodes.Knob, XmlAttributes.fore);

				// With None, the header and text keep their designer values.
				if (m_textPagePropertyChoice == TextPageProperty.First) {
					HeaderLabel.Text = localizer.GetString(XmlNodes.ColorPage);
					TextLabel.Text = localizer.GetHint(XmlNodes.ColorPage);
				}
				// First and Second have distinct values, so at most one of the two branches runs.
				if (m_textPagePropertyChoice == TextPageProperty.Second) {
					HeaderLabel.Text = localizer.GetString(XmlNodes.ColorPageBody);
					TextLabel.Text = localizer.GetHint(XmlNodes.ColorPageBody);
				}
		} catch (Exception) {
			}
		}

		private void circleScroll_PositionChanging(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args) {
		    pictureBox.Invalidate();
		}

		private void intensivityScrollBar_PositionChanged(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args) {
		    // A position change on the intensity bar passes straight to the Slider base's
		    // OnTuningChanged. The size bar does the same in the next handler.
		    base.OnTuningChanged(new EventArgs());
		}

		private void circleScroll_PositionChanged(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args) {
		    OnTuningChanged(new EventArgs());
		}

		private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
		    int penWidth = PenWidth;
		    // A zero size would give an empty ellipse, so a 2-pixel dot is drawn instead.
		    if (penWidth == 0)
		        penWidth = 2;

		    // Shifting right by one halves the spare room to centre the circle, e.g. (51 - 20) >>
		    // 1 = 15. Because the size slider's maximum is set to the preview width on load, x
		    // stays at 0 or more.
		    int x = (pictureBox.Width - penWidth) >> 1;
		    int y = (pictureBox.Height - penWidth) >> 1;

		    // The path gives the gradient brush its circular shape and matches the rectangle
		    // filled below.
		    GraphicsPath path = new GraphicsPath();
		    path.AddEllipse(x, y, penWidth, penWidth);

		    System.Drawing.Brush brush = null;
		    // Above 95 the circle is filled solid and antialiased. Otherwise the colour fades from
		    // the centre to a transparent rim.
		    if (Intensivity > 95) {
		        brush = new SolidBrush(Color.FromArgb(244, 154, 193));
		        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

		    } else {
		        // FocusScales is the fraction of the radius kept at full colour, e.g. intensity 40
		        // gives 0.4.
		        brush = new PathGradientBrush(path) {
		            CenterColor = Color.FromArgb(244, 154, 193),
		            SurroundColors = new Color[] { Color.Transparent },
		            FocusScales = new PointF(Intensivity / 100f, Intensivity / 100f)
		        };
		    }
		    // The fill uses the same rectangle as the path, so the gradient centre lines up with
		    // the circle's centre.
		    e.Graphics.FillEllipse(brush, x, y, penWidth, penWidth);
		    brush.Dispose();
		}

		/// <summary>
		/// Both sliders share this handler, so either one repaints the preview.
		/// </summary>
		private void intensivityScrollBarb_ValueChanged(object sender, System.EventArgs e) {
		    pictureBox.Invalidate();
		}

		private void PenSlider_Load(object sender, System.EventArgs e) {
		    // This keeps the largest brush circle no wider than the preview.
		    circleScroll.Maximum = pictureBox.Width;
		}


	}
}	
