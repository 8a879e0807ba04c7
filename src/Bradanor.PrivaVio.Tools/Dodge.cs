using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Summary description for Dodge.
	/// </summary>
	public class Dodge : MouseTool, IToolApplicator, IDisposable
	{
		/// <summary>
		/// Initialize new instance of Dodge class
		/// </summary>
		public Dodge()
		{
			// Radius is set before SolidRadius because each setter rebuilds the mask from both
			// values.
			Radius			= 32;
			SolidRadius		= 0;
			m_imgGraphics	= null;

			WorkArea.Instance.Cursor = HMCursors.Brush;
			WorkArea.Instance.LockItems = true;

			Expouser = 128;
			Initialize();
		}

		/// <summary>
		/// Width and gradient of border for 
		/// drawing brush mask
		/// default = 32f
		/// </summary>
		public int		Radius
		{
			get{ return m_nRadius; }
			set
			{
				if (m_nRadius != value)
				{
					m_nRadius = value;
					GraphicsPath gr = new GraphicsPath();
					gr.AddEllipse(0, 0, value, value);
					m_circleRegion = new Region(gr);
					UpdateRadius = m_nRadius;

					Initialize();
				}
			}
		}
		
		public float	SolidRadius
		{
			get{ return m_nSolidRadius; }
			set
			{
				if (m_nSolidRadius != value)
				{
					// Values outside 0..1 are silently ignored, and the previous value is kept.
					if (value >= 0 && value <= 1)
					{
						m_nSolidRadius = value;
						Initialize();
					}
				}
			}
		}

		private int[] m_arrExp = new int[256];
		private Hashtable m_lst = new Hashtable();

        /// <summary>
        /// Обновление значений для кисти
        /// </summary>
		public void Update()	
		{
			if (!WorkArea.Instance.HasActiveLayer) return;

			// Interpolates from the previous point to the current one at 1 px spacing, so fast
			// mouse moves still leave a continuous stroke.
			PathPoints pp = new PathPoints(m_prevPoint, m_toolCenter, 1f);
			Transform((Bitmap)WorkArea.Instance.ActiveLayer.PaintImage, m_backImage, pp.Path);
			pp = null;
		}

		/// <summary>
		/// Ещё раз ставим на место меру по
		/// очистке памяти :))...
		/// </summary>
		public new void Dispose()
		{
			base.Dispose ();

			if (m_imgGraphics != null)
				m_imgGraphics.Dispose();

			if (m_backImage != null)
				m_backImage.Dispose();

			if (m_circleRegion != null)
				m_circleRegion.Dispose();

			if (m_maskRegion != null)
				m_maskRegion.Dispose();
			
			if (m_lst != null)
				m_lst.Clear();
			
			GC.Collect();
		}

        #region Events
        /// <summary>
		/// Нажатие на кнопку мыши
		/// </summary>
		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);

			if (!WorkArea.Instance.HasActiveLayer) return;
			if (!ToolStarted) return;

			Layer l = WorkArea.Instance.ActiveLayer;
			// Transform reads pixels as 32-bit words, so the paint image must be 32bpp ARGB before
			// it is locked.
			if (l.PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
				l.PaintImage = HMFilePart.ChangeBpp(l.PaintImage, PixelFormat.Format32bppArgb);
			// The back image is a snapshot taken at mouse down, and every dab reads its hue and
			// saturation from it rather than from the pixels already lightened.
			if (m_backImage != null) {
				m_backImage.Dispose();
				m_backImage = null;
			}
			m_backImage = l.PaintImage.Clone() as Bitmap;

			l.SetDefaultOptions();
			Update();
		}

		/// <summary>
		/// Перемещение мыши
		/// </summary>
		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove (sender, e);

			if (WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				Update();
				m_prevPoint = m_toolCenter;
			}
		}
		#endregion

		protected void Initialize()
		{
			if (m_imgMask != null)
				m_imgMask.Dispose();
			m_imgMask = new Bitmap(Radius, Radius);
			m_imgMask = (Bitmap)ToolHelper.CreateImageMask(m_imgMask, Color.White, Color.Transparent, Radius, 
				SolidRadius, out m_maskRegion);
		}

		#region m_nExpouser

		/// <summary>
		/// Задает или получает уровень блеска
		/// </summary>
		public byte Expouser
		{
			get
			{
				return (byte)_thresholdShift;
			}
			set
			{
				_thresholdShift = value;

				// Builds the lightening curve i^p with p in 1..1.34; for example a value of 128
				// gives p ≈ 1.167 and 200 maps to about 484, which is later clamped to 255.
				double dblShift = _thresholdShift/255d;
				double p = 1 + dblShift/3d;
				for (int i = 0; i<= 255; i++)
					m_arrExp[i] =  (int)Math.Pow(i, p);
			}
		}

		#endregion

		/// <summary>
		/// Трансформирование картинки
		/// </summary>
		protected unsafe void Transform(Bitmap bmp, Bitmap pBackBmp, PointF[] points)
		{
			if (bmp == null || pBackBmp == null)
				return;

			//memory pointers
			BitmapData	bmpData;
			BitmapData	backBmpData;
			BitmapData	maskBmpData;

			#region init variables
			//locking images 
			//destination
			bmpData		= bmp.LockBits(
							new Rectangle(0, 0, bmp.Width, bmp.Height),
							ImageLockMode.ReadWrite,
							bmp.PixelFormat);
			
			//back нам нужно только для считывания
			backBmpData = pBackBmp.LockBits(
							new Rectangle(0, 0, pBackBmp.Width, pBackBmp.Height),
							ImageLockMode.ReadOnly,
							pBackBmp.PixelFormat);
			
			maskBmpData	= m_imgMask.LockBits(
							new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
							ImageLockMode.ReadWrite,
							m_imgMask.PixelFormat);

			uint*		pBmp;
			uint*		pBackBmp_;
			uint*		pMask;

			// current z-order index for pixel in bmp
			int			curInd = 0;
			// current z-order index for pixel in mask
			int			maskInd = 0;
			#endregion


			// for each pixel
			for(int p = 0; p < points.Length; p++)
			{
				// The mask's top-left corner is offset by half the radius, so the brush is centred
				// on the path point.
				int		x = (int)points[p].X - Radius/2;
				int		y = (int)points[p].Y - Radius/2;
				
				// get cur pixels
				pBmp						= (uint*)bmpData.Scan0;
				pBackBmp_					= (uint*)backBmpData.Scan0;
				pMask						= (uint*)maskBmpData.Scan0;
				
				
				for (int i=0, ip=y; ip<y + Radius; ip++, i++)
					for(int j=0, jp=x; jp<x + Radius; jp++, j++)
					{
						//check point position
						if(jp >= 0 && ip >= 0 && jp < bmp.Width && ip < bmp.Height)
						{
							// Indexing uses the bitmap width rather than Stride; this is valid
							// only because 32bpp rows carry no padding.
							curInd =  jp + ip*bmpData.Width;
							maskInd = j + i*maskBmpData.Width;

							// Fully transparent image pixels and mask pixels that are outside the
							// brush are both skipped, so the stroke never paints into empty areas.
							if (pBmp[curInd] >> 24 != 0 &&
								pMask[maskInd] >> 24 != 0)
							{
								float opacity = (float)(pMask[maskInd] >> 24)/255;
								Color pBmpColor = Color.FromArgb((byte)(pBmp[curInd]>>16), (byte)(pBmp[curInd]>>8), (byte)pBmp[curInd]);
								Color pBackBmpColor = Color.FromArgb((byte)(pBackBmp_[curInd]>>16), (byte)(pBackBmp_[curInd]>>8), (byte)(pBackBmp_[curInd])); 
								
								// Calc lightness
								int r = Math.Min(255, m_arrExp[pBmpColor.R]);
								int g = Math.Min(255, m_arrExp[pBmpColor.G]);
								int b = Math.Min(255, m_arrExp[pBmpColor.B]);

								// Mask alpha blends the original pixel toward the lightened one,
								// so the soft edge of the brush lightens less.
								r = (int)( (1-opacity)*pBmpColor.R + r*opacity );
								g = (int)( (1-opacity)*pBmpColor.G + g*opacity );
								b = (int)( (1-opacity)*pBmpColor.B + b*opacity );

								Color hslPix = ToolHelper.RGBtoHSL((byte)r, (byte)g, (byte)b);
								pBackBmpColor = ToolHelper.RGBtoHSL(pBackBmpColor);

								// Keeps the hue and lightness from the lightened pixel but
								// restores the saturation from the snapshot, so colour does not
								// wash out as pixels brighten.
								hslPix = ToolHelper.HSLtoRGB(hslPix.R, pBackBmpColor.G, hslPix.B);

								// The alpha byte of the destination is preserved and only the RGB
								// channels are replaced.
								pBmp[curInd] = (pBmp[curInd] & 0xFF000000) | (uint)(hslPix.R<<16)|(uint)(hslPix.G<<8)|hslPix.B;
							}
						}
					}
			}

			//unlocking bitmaps
			bmp.UnlockBits(bmpData);
			pBackBmp.UnlockBits(backBmpData);
			m_imgMask.UnlockBits(maskBmpData);
		}
		
		/// <summary>
		/// Размер кисти
		/// default == 32
		/// </summary>
		private int m_nRadius;
		/// <summary>
		/// Когда солид стоит на 0, то мы
		/// имеем только пограничное размытие
		/// в отличие от компоненты Feath defaul == 1.0
		/// </summary>
		private float m_nSolidRadius;
		/// <summary>
		/// Изображение после операций
		/// </summary>
		private Graphics			m_imgGraphics;
		private Bitmap				m_backImage;
		private Region				m_circleRegion;

		#region m_nExpouser
		/// <summary>
		/// Уровень блеска кисти
		/// default == 128
		/// </summary>
		private int					_thresholdShift;
		#endregion

		/// <summary>
		/// Черно-белая маска,
		/// по которой происходит осветление
		/// </summary>
		private Bitmap				m_imgMask;
		private Region				m_maskRegion;
	}
}
