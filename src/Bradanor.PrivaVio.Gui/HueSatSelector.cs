using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Hue/saturation picker drawn over a colour spectrum.
	/// </summary>
	public class HueSatSelector : TransparentControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		Color m_selColor = Color.Empty;
		Point m_selPoint = Point.Empty;
		int m_nHue, m_nSat;
		Bitmap m_colSpectrum;

		public event EventHandler PickerChanged;
		
		/// <summary>
		/// Hue and Saturation go through their setters, so the constructor can already raise
		/// PickerChanged and place the marker.
		/// </summary>
		public HueSatSelector()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			m_selPoint = new Point(0, 0);
			m_selColor = Color.Empty;
			// RGBtoHSL hands back hue in R and saturation in G; the other channels are not used
			// here.
			Color c = ColorHelper.RGBtoHSL(m_selColor);
			Hue = c.R;
			Saturation = c.G;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				if (m_colSpectrum != null)
				{
					m_colSpectrum.Dispose();
					m_colSpectrum = null;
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
			// 
			// HueSatSelector
			// 
			this.Name = "HueSatSelector";
			this.Size = new System.Drawing.Size(176, 176);
			this.Load += new System.EventHandler(this.HueSatSelector_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.HueSatSelector_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HueSatSelector_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HueSatSelector_MouseDown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.HueSatSelector_Paint);

		}
		#endregion
		public Color SelectedColor
		{
			get
			{
				// Rebuilt from hue and saturation at a fixed lightness of 128, so this can differ
				// from a colour assigned through the setter.
				m_selColor = ColorHelper.HSLtoRGB((byte)m_nHue, (byte)m_nSat, 128);
				return m_selColor;
			}
			set
			{
				if (m_selColor != value)
				{
					m_selColor = value;
					Color c = ColorHelper.RGBtoHSL(value);
					// The event fires only when hue or saturation actually moves, not on every
					// colour change.
					if (m_nHue != c.R || m_nSat != c.G)
					{
						m_nHue = c.R;
						m_nSat = c.G;
						OnPickerChanged(new EventArgs());
					}
				}
			}
		}

		public int Hue
		{
			get
			{
				return m_nHue;
			}
			set
			{
				if (m_nHue != value)
				{
					m_nHue = value;
					OnPickerChanged(new EventArgs());
				}
			}
		}

		public int Saturation
		{
			get
			{
				return m_nSat;
			}
			set
			{
				if (m_nSat != value)
				{
					m_nSat = value;
					OnPickerChanged(new EventArgs());
				}
			}
		}

        /// <summary>
        /// Called when [picker changed].
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected virtual void OnPickerChanged(EventArgs e)
        {
			// Hue 0..255 maps left to right and saturation runs bottom to top, matching the
			// spectrum. With Width 176 and Hue 128, x = 88.35, rounded to 88. Hue 255 gives 176,
			// clamped to 175.
			int x = Convert.ToInt32((float)Width * Hue / 255f);
			int y = Convert.ToInt32((1 - Saturation / 255f) * Height);

			// Clamp so the marker stays inside the control.
			if (x < 0) { x = 0; }
			if (y < 0) { y = 0; }
			if (x >= this.Width) { x = Width - 1; }
			if (y >= this.Height) { y = Height - 1; }
			m_selPoint = new Point(x, y);
			this.Invalidate();
			if (PickerChanged != null)
			{
                PickerChanged(this, e);
			}
		}

        /// <summary>
        /// Handles the MouseDown event of the HueSatSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void HueSatSelector_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			int nX = e.X;
			int nY = e.Y;
			// While Capture is set, the mouse can report points outside the control, including
			// negative ones.
			if (e.X < 0){ nX = 0; }
			if (e.Y < 0){ nY = 0; }
			if (e.X >= this.Width){ nX = Width - 1; }
			if (e.Y >= this.Height){ nY = Height - 1; }
			this.Capture = true;
			// Fields are set directly so one press raises a single event, not one per property. At
			// nX = 175 of 176, hue is 253.55, rounded to 254.
			m_nHue = Convert.ToInt32( (float)255 * nX / this.Width );
			m_nSat = Convert.ToInt32( 255 - (float)255 * nY / this.Height );
			OnPickerChanged(new System.EventArgs());
		}

        /// <summary>
        /// Handles the MouseUp event of the HueSatSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void HueSatSelector_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			this.Capture = false;
		}

        /// <summary>
        /// Handles the MouseMove event of the HueSatSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void HueSatSelector_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			if (this.Capture)
			{
				// Same mapping as MouseDown; dragging only counts after a press inside the
				// control.
				int nX = e.X;
				int nY = e.Y;
				if (e.X < 0){ nX = 0; }
				if (e.Y < 0){ nY = 0; }
				if (e.X >= this.Width){ nX = Width - 1; }
				if (e.Y >= this.Height){ nY = Height - 1; }
				m_nHue = Convert.ToInt32( (float)255 * nX / this.Width );
				m_nSat = Convert.ToInt32( 255 - (float)255 * nY / this.Height );
				OnPickerChanged(new System.EventArgs());
			}
		}

        /// <summary>
        /// Handles the Paint event of the HueSatSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"/> instance containing the event data.</param>
        private void HueSatSelector_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
			if (m_colSpectrum != null)
			{
				e.Graphics.DrawImage(m_colSpectrum, 0, 0);
			}
			// 6x6 ring centred on the selected point.
			e.Graphics.DrawEllipse(Pens.White, m_selPoint.X - 3, m_selPoint.Y - 3, 6, 6);
		}

        /// <summary>
        /// Handles the Load event of the HueSatSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void HueSatSelector_Load(object sender, System.EventArgs e)
        {
			// Sized to the control when it loads. Paint draws it at that size.
			m_colSpectrum = new Bitmap(this.Width, this.Height);
			Graphics gX = Graphics.FromImage(m_colSpectrum);
			// Hue step per pixel column, e.g. 255 / 176 = 1.449.
			float fW = 255f / this.Width;
			float fHStart = 0;
			for (int x = 0; x < Width; x++)
			{
				// Top of each column is full saturation at lightness 128, fading to gray at the
				// bottom. This matches the y mapping in OnPickerChanged.
				Color c = ColorHelper.HSLtoRGB((byte)fHStart, 255, 128);
				RectangleF r = new RectangleF(x, 0, fW, this.Height);
				using (LinearGradientBrush lgb = new LinearGradientBrush(r, c, Color.Gray, LinearGradientMode.Vertical))
				{
					gX.FillRectangle(lgb, r);
				}
				fHStart += fW;
			}
			gX.Dispose();
		}
	}
}
