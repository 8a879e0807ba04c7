/*
 * Keeps one set of colour adjustments (RGB shifts, brightness, contrast, hue, saturation and
 * transparency) and copies them onto the selected or focused layers. The fields are loaded from
 * the active layer's LayerInfo whenever the work area reports a new active layer. Each property
 * setter that gets a new value stores it, records which transform changed and calls Update, which
 * writes all eight values to those layers and repaints. Transform applies the same settings to the
 * pixels of a bitmap. Dispose must be called to remove the ActiveLayerChanged subscription made in
 * the constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Colour adjustment tool for the selected layers.
	/// </summary>
	public class Colourer : IToolApplicator, IDisposable
	{
		private const float RLUM = 0.3086f;
		private const float GLUM = 0.6094f;
		private const float BLUM = 0.082f;

		#region Members

		/// <summary>
		/// Set by the property setters to the kind of the most recent change.
		/// </summary>
		internal enum TransformType { None, Brightness, Contrast, RGB, Hue, Saturation, Transparency };

		private WorkArea			m_workArea				= null;
		private TransformType		m_eValidTransform		= TransformType.None;

		private int					m_nShiftR = 0;
		private int					m_nShiftG = 0;
		private int					m_nShiftB = 0;
		private int					m_nBrightness = 0;
		private int					m_nContrast = 0;
		private int					m_nShiftHue = 0;
		private int					m_nShiftSat = 0;
		private int					m_nShiftAlpha = 0;

		private ToolsManager		m_toolsOwner = null;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public Colourer(ToolsManager toolsManager)
		{
			// Initialize members
			m_workArea = WorkArea.Instance;

			// Delegate for layer activation
			WorkArea.Instance.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(ColourerActiveLayerChanged);

			// The owner is stored before ActiveLayerChanged runs so that the first load can
			// already notify it.
			m_toolsOwner = toolsManager;

			// Take care of setting the values for the current active layer (if any)
			ActiveLayerChanged();
		}

		#region IDisposable

		/// <summary>
		/// Detach from the work area
		/// </summary>
		public void Dispose()
		{
			if (m_workArea != null)
			{
				m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(ColourerActiveLayerChanged);
			}
		}

		#endregion

		#endregion

		#region Public Methods and Properties

		#region IToolApplicator implementation

		/// <summary>
		/// Apply the current colour settings to the selected layers
		/// </summary>
		public void Update()
		{
			// Runs once per Update, before any layer is touched, even when no layer ends up
			// selected.
			m_workArea.AddUndo();
			foreach (Layer layer in m_workArea.Layers)
			{
				// Layers without an original image are skipped.
				if (layer.OriginalImage != null)
				{
					// Both selected and focused layers receive the same full set of eight values,
					// whichever single property changed.
					if (layer.Selected || layer.Focused)
					{
						LayerInfo info = layer.LayerInfo;

						info.m_nShiftR = ShiftRed;
						info.m_nShiftG = ShiftGreen;
						info.m_nShiftB = ShiftBlue;
						info.m_nBrightness = Brightness;
						info.m_nContrast = Contrast;
						info.m_nShiftAlpha = ShiftAlpha;
						info.m_nShiftHue = ShiftHue;
						info.m_nShiftSat = ShiftSat;

						// The edited info is assigned back through the property so that the layer
						// stores the new values.
						layer.LayerInfo = info;
						layer.ResetCapture();
					}
				}
			}
			m_workArea.Invalidate();
		}

		#endregion

		/// <summary>
		/// All eight setters follow one pattern: an equal value does nothing, so repeating a value
		/// adds no undo step. Each different value adds one undo step through Update.
		/// </summary>
		public int ShiftRed
		{
			get { return m_nShiftR; }
			set
			{
				if (m_nShiftR != value)
				{
					m_nShiftR = value;
					this.m_eValidTransform = TransformType.RGB;
					Update();
				}
			}
		}

		public int ShiftGreen
		{
			get { return m_nShiftG; }
			set
			{
				if (m_nShiftG != value)
				{
					m_nShiftG = value;
					this.m_eValidTransform = TransformType.RGB;
					Update();
				}
			}
		}
		
		public int ShiftBlue
		{
			get { return m_nShiftB; }
			set
			{
				if (m_nShiftB != value)
				{
					m_nShiftB = value;
					this.m_eValidTransform = TransformType.RGB;
					Update();
				}
			}
		}
		
		public int ShiftHue
		{
			get { return m_nShiftHue; }
			set
			{
				if (m_nShiftHue != value)
				{
					m_nShiftHue = value;
					this.m_eValidTransform = TransformType.Hue;
					Update();
				}
			}
		}

		
		public int ShiftSat
		{
			get { return m_nShiftSat; }
			set
			{
				if (m_nShiftSat != value)
				{
					m_nShiftSat = value;
					this.m_eValidTransform = TransformType.Saturation;
					Update();
				}
			}
		}
		
		public int ShiftAlpha
		{
			get { return m_nShiftAlpha; }
			set
			{
				if (m_nShiftAlpha != value)
				{
					m_nShiftAlpha = value;
					this.m_eValidTransform = TransformType.Transparency;
					Update();
				}
			}
		}
		
		public int Contrast
		{
			get { return m_nContrast; }
			set
			{
				if (m_nContrast != value)
				{
					m_nContrast = value;
					this.m_eValidTransform = TransformType.Contrast;
					Update();
				}
			}
		}
		
		public int Brightness
		{
			get { return m_nBrightness; }
			set
			{
				if (m_nBrightness != value)
				{
					m_nBrightness = value;
					this.m_eValidTransform = TransformType.Brightness;
					Update();
				}
			}
		}
		
		#endregion

		#region Event Handlers

		/// <summary>
		/// Handle active layer change events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		void ColourerActiveLayerChanged(object sender, EventArgs args)
		{
			// Take care of setting the values for the current active layer (if any)
			ActiveLayerChanged();
		}

		#endregion

		#region Internal functions

		/// <summary>
		/// Load the colour settings of the active layer
		/// </summary>
		protected void ActiveLayerChanged()
		{
			// Without an active layer the fields keep their current values and the owner is not
			// notified.
			if ( (m_workArea != null) && m_workArea.HasActiveLayer )
			{
				LayerInfo info = m_workArea.ActiveLayer.LayerInfo;

				// The fields are written directly rather than through the setters, so loading a
				// layer's values neither calls Update nor adds an undo step.
				m_nShiftR = info.m_nShiftR;
				m_nShiftG = info.m_nShiftG;
				m_nShiftB = info.m_nShiftB;
				m_nBrightness = info.m_nBrightness;
				m_nContrast = info.m_nContrast;
				m_nShiftHue = info.m_nShiftHue;
				m_nShiftAlpha = info.m_nShiftAlpha;
				m_nShiftSat = info.m_nShiftSat;

				if (m_toolsOwner != null)
				{
					this.m_toolsOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.Color, this));
				}
			}
		}

		/// <summary>
		/// Colour transform
		/// </summary>
		protected unsafe Bitmap Transform(Bitmap bmp, int red, int green, int blue, int brightness, int contrast, int alpha, int hue, int sat)
		{
			// Clamp brightness
			if (brightness < -255) brightness = -255;
			if (brightness > 255) brightness = 255;

			// After this clamp, alpha 255 keeps each pixel's opacity and alpha 0 makes every pixel
			// fully transparent.
			if (alpha < 0) alpha = 0;
			if (alpha > 255) alpha = 255;

			// Try to do it the slow way...
			try
			{
				// Convert to 32 bit ARGB, if need be
				if (bmp.PixelFormat != PixelFormat.Format32bppArgb)
					bmp = (Bitmap)HMFilePart.ChangeBpp(bmp, PixelFormat.Format32bppArgb);

				// 100 maps to a factor of 1.0, which leaves contrast unchanged; 0 gives 0.0, which
				// sets every channel to 128 plus brightness.
				float fContrast = (float)contrast/100.0f;

				// When no conversion was needed, the caller's bitmap is edited in place and
				// returned; otherwise the converted bitmap is edited and returned.
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

				int h = 0;
				byte r, g, b, a;
				a = r = g = b = (byte)0;
				
				Color colHSL = Color.Empty;

				uint* pPixel = (uint*)data.Scan0;
				// The locked buffer is read as Height*Width consecutive 32-bit pixels, with alpha
				// in bits 24 to 31, red in 16 to 23, green in 8 to 15 and blue in 0 to 7.
				for (int i = 0; i < bmp.Height * bmp.Width; i++)
				{
					a = (byte)((pPixel[i] & 0xFF000000) >> 24);
					// Fully transparent pixels are left exactly as they are.
					if (a != 0)
					{
						r = (byte)((pPixel[i] & 0x00FF0000) >> 16);
						g = (byte)((pPixel[i] & 0x0000FF00) >> 8);
						b = (byte)((pPixel[i] & 0x000000FF));

						r = (byte)Math.Max(0, Math.Min(255, r + red));
						g = (byte)Math.Max(0, Math.Min(255, g + green));
						b = (byte)Math.Max(0, Math.Min(255, b + blue));

						// For example, with r=200, red=+80 (clamped to 255), contrast 50 (factor
						// 0.5) and brightness 0: (255-128)*0.5+128 = 191.5, which the byte cast
						// truncates to 191.
						r = (byte)Math.Max(0, Math.Min(255, ((r - 128) * fContrast + 128 + brightness)));
						g = (byte)Math.Max(0, Math.Min(255, ((g - 128) * fContrast + 128 + brightness)));
						b = (byte)Math.Max(0, Math.Min(255, ((b - 128) * fContrast + 128 + brightness)));

						//  Convert to HSL to test some color
						colHSL = ToolHelper.RGBtoHSL(r, g, b);

						//  Hue
						h = colHSL.R + hue;

						while (h > 255) h = h-256;
						while (h < 0)	h = h+256;

						// Hue wraps around instead of clamping, so 250 shifted by +10 gives 4.
						// Lightness in colHSL.B passes through unchanged.
						r = (byte)h;

						//	Saturation
						h = colHSL.G + sat;

						// Saturation clamps, so 250 shifted by +10 stays at 255.
						if (h > 255)		h = 255;
						else if (h < 0)		h = 0;

						g = (byte)h;

						//	Convert back to RGB
						colHSL = ToolHelper.HSLtoRGB(r, g, colHSL.B);

						// Hack to make the layer transparent
						h = a - (255-alpha);
						// The transparency setting subtracts from the pixel's own alpha. With
						// alpha 100, a pixel with a=255 gets 100 and a pixel with a=50 gets 0.
						if (h<0)
							h=0;

						// Copy the pixel back to the destination bitmap
						pPixel[ i ] = (((uint)h) << 24) + ((uint)colHSL.R << 16) + ((uint)colHSL.G << 8) + ((uint)colHSL.B);
					}
				}

				bmp.UnlockBits(data);

				return bmp;
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				// On any failure the message goes to the console and null is returned, so callers
				// must be ready for a null bitmap.
				return null;
			}
		}
		
		#endregion

	}
}
