/*
 * Erases by lowering the alpha of the active layer's paint image under a square brush mask,
 * stamped at each point of a path from the previous tool center to the current one. Changing
 * Radius or SolidRadius calls Initialize, which rebuilds the mask bitmap and its region. Update
 * builds the path and passes it to QuickErase, which keeps the smaller of the image alpha and the
 * mask value, so alpha only ever goes down. Pressing the mouse turns the layer's UsedShadow off
 * and releasing turns it back on, and after each move the current center becomes the start of the
 * next segment.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
#endregion //Using Directives

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Класс стиралки, наследуемый от класса MouseTool и реализующий интерфейс IToolApplicator.
	/// Открытый метод Update вызывает метод QuickErase для точек пути
	/// от предыдущей до текущей позиции мыши.
	/// </summary>
	public class Cleaner : MouseTool, IToolApplicator
	{
		#region Fields(2)

		/// <summary>
		/// Side length in pixels of the square brush mask; the Radius setter keeps it at 5 or more.
		/// </summary>
		private Int32 m_nRadius;
		/// <summary>
		/// Fraction from 0 to 1 that Initialize passes to ToolHelper.CreateImageMask together with
		/// the radius.
		/// </summary>
		private Single m_nSolidRadius;
		/// <summary>
		/// Brush mask built by Initialize; the erase methods read its pixels as the target alpha
		/// for the image pixels under the stamp.
		/// </summary>
		private Bitmap m_imgMask;
		/// <summary>
		/// Region returned by CreateImageMask; a mask pixel, tested in mask coordinates, takes part
		/// only if this region contains it.
		/// </summary>
		private Region m_maskRegion;

		#endregion //Fields

		#region Constructors(1)

		public Cleaner()
		{
			// Each setter rebuilds the mask when its value changes, and Initialize runs once more
			// after both, so the mask matches radius 32 and fraction 0.9 before the first stroke.
			Radius = 32;
			SolidRadius =  0.9f;
			Initialize();
			WorkArea.Instance.Cursor = HMCursors.Scissor;
			WorkArea.Instance.LockItems = true;
		}

		#endregion //Constructors

		#region Properties(2)		
		
		/// <summary>
		/// Радиус инструмента
		/// </summary>
		public Int32 Radius
		{
			get { return m_nRadius; }
			set
			{
				if (m_nRadius != value)
				{
					// Values below 5 become 5, so setting 3 stores 5; the change test compares the
					// raw value, so setting 3 again while 5 is stored still rebuilds the mask.
					m_nRadius = (value < 5) ? 5 : value;
					// Passes the clamped radius to the base tool before the mask is rebuilt at the
					// new size.
					UpdateRadius = m_nRadius;
					Initialize();
				}//if
			}//set
		}

		/// <summary>
		/// Значение непрозрачной области радиуса инструмента
		/// </summary>
		public Single SolidRadius
		{
			get { return m_nSolidRadius; }
			set
			{
				// Values outside 0 to 1, such as 1.5 or -0.1, are ignored and the old fraction
				// stays.
				if (m_nSolidRadius != value && value >= 0.0 && value <= 1)
				{
					m_nSolidRadius = value;
					Initialize();
				}//if
			}
		}//prop

		#endregion //Properties

		#region Methods(7)

		/// <summary>
		/// Метод стирания. Обходится вся площадь маски и проверяется, переходит ли
		/// маска в область отката. Сравниваются альфа-каналы слоев и записывается меньший значение
		/// </summary>
		/// <param name="bmp">Битмап, в котором производится стирание</param>
		/// <param name="points">Точки пути кисти</param>
		/// <returns>Изображение, над которым выполнено стирание </returns>
        protected unsafe Bitmap QuickErase(Bitmap bmp, PointF[] points)
        {
            Int32 iMaskX = 0, iMaskY = 0;
            
            Int32 kY = 0;
            Int32 p1 = 0;
            Int32 p2 = 0;

            Int32 brushPixels = 0;
            Int32 iPixelSize;
            #region Получили данные о битмапах

            // Both bitmaps stay locked until every point is stamped; writes go straight into bmp's
            // buffer, so the caller's bitmap is changed in place and also returned.
            BitmapData bmpData =
               bmp.LockBits(
                   new Rectangle(0, 0, bmp.Width, bmp.Height),
                   ImageLockMode.ReadWrite, bmp.PixelFormat);

            BitmapData maskData =
                m_imgMask.LockBits(new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
                    ImageLockMode.ReadWrite, m_imgMask.PixelFormat);
            #endregion
            
            byte* img = (byte*)bmpData.Scan0.ToPointer();
            byte* mask = (byte*)maskData.Scan0.ToPointer();
            
            // Bytes per pixel, taken from the row length: a 32-bit image 400 pixels wide has a
            // stride of 1600, giving 4. The mask is indexed with the same size, and Bitmap(int,
            // int) creates it as 32-bit ARGB.
            iPixelSize=bmpData.Stride/bmpData.Width;
            foreach (PointF p in points)
            {
                // Top-left corner that centers the mask on the point, truncated toward zero: a
                // 32-pixel mask at (100.7, 50.2) starts at (84, 34).
                iMaskX = (Int32)(p.X - m_imgMask.Width / 2);
                iMaskY = (Int32)(p.Y - m_imgMask.Height / 2);
                kY = 0;

                // iSY and iSX walk image coordinates, while kY and brushPixels walk the same cell
                // in mask coordinates; each pair advances together at the end of its loop.
                for (int iSY = iMaskY; iSY < iMaskY + m_imgMask.Height; )
                {
                    brushPixels = 0;
                    for (int iSX = iMaskX; iSX < iMaskX + m_imgMask.Width; )
                    {
                        // Mask cells outside the image are skipped, so a stamp near an edge only
                        // touches the overlap.
                        if (iSX >= 0 && iSY >= 0 &&
                            iSX < bmp.Width && iSY < bmp.Height)
                        {
                            if (m_maskRegion.IsVisible(brushPixels, kY))
                            {
                                p1 = iPixelSize * iSX + iSY * bmpData.Stride;
                                p2 = iPixelSize * brushPixels + kY * maskData.Stride;
                                
                                // Byte 3 of a pixel is alpha, and byte 0 of the mask pixel is the
                                // target. Alpha 200 under mask 80 becomes 80, while alpha 50 stays
                                // 50, so stamping the same point again changes nothing.
                                byte alpha = img[p1 + 3];
                                byte iMask = mask[p2];
                                if (iMask < alpha)
                                {
                                    img[p1 + 3] = iMask;
                                }
                            }
                        }
                        iSX++;
                        brushPixels++;
                    }
                    iSY++;
                    kY++;
                }
            }
            m_imgMask.UnlockBits(maskData);
            
            bmp.UnlockBits(bmpData);
            

            return bmp;
        }

        /// <summary>
        /// Applies the same minimum rule for a single stamp, but works on whole 32-bit pixels:
        /// alpha is the top byte, and the mask pixel's lowest byte replaces it.
        /// </summary>
        protected unsafe Bitmap QuickErase(Bitmap bmp, Point eraseCenter)
        {
            //Calculating top left point
            Int32 startX = eraseCenter.X - m_imgMask.Width / 2;
            Int32 startY = eraseCenter.Y - m_imgMask.Height / 2;
            uint  orininalMask = 0;
            byte iMask=0,alpha = 0;
            Int32 p1 = 0;
            Int32 p2 = 0;

            BitmapData data1 =
                bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), 
                ImageLockMode.ReadWrite, bmp.PixelFormat);
            BitmapData mask =
                m_imgMask.LockBits(new Rectangle(0, 0, m_imgMask.Width,m_imgMask.Height),
                                   ImageLockMode.ReadWrite, m_imgMask.PixelFormat);
            uint* img = (uint*)data1.Scan0.ToPointer();
            uint* pixelMask = (uint*)mask.Scan0.ToPointer();

            int y2 = 0;
            for (int y1 = startY; y1 < startY + m_imgMask.Height; y1++)
            {
                int x2 = 0;
                for (int x1 = startX; x1 < startX + m_imgMask.Width; x1++)
                {
                    if (x1 >= 0 && y1 >= 0 && x1 < bmp.Width && y1 < bmp.Height 
                        && m_maskRegion.IsVisible(x2, y2))                        
                    {
                        // The pixel index uses the width as the row length, which matches the
                        // buffer only when rows have no padding, as is the case at 32 bits per
                        // pixel.
                        p1 = x1 + y1 * data1.Width;
                        p2 = x2 + y2 * mask.Width;

                        alpha = (byte)(img[p1]>>24);

                        iMask = (byte)pixelMask[p2];
                        if (iMask < alpha)
                        {
                            orininalMask = iMask;
                            // 16777215 is 0x00FFFFFF, which keeps the color bytes and puts the
                            // mask value in the top byte: 0xC8FF0000 with mask 0x50 becomes
                            // 0x50FF0000.
                            img[p1] = (img[p1] & 16777215) | (orininalMask << 24);
                        }
                    }
                    x2++;
                }
                y2++;
            }

            bmp.UnlockBits(data1);
            m_imgMask.UnlockBits(mask);

            return bmp; 
        }
        /// <summary>
        /// Метод стирания для прозрачного выделения
        /// </summary>
        protected Bitmap Erase(Bitmap bmp)
        {
            // Applies the same minimum rule for one stamp centered on m_toolCenter, but through
            // GetPixel and SetPixel, taking the mask's red channel as the target alpha.
            Int32 startX = m_toolCenter.X - m_imgMask.Width / 2;
            Int32 startY = m_toolCenter.Y - m_imgMask.Height / 2;
            Color maskColor = Color.Empty, imageColor = Color.Empty;
            Int32 y1 = 0;
            for (Int32 y = startY; y < startY + m_imgMask.Height; y++)
            {
                Int32 x1 = 0;
                for (Int32 x = startX; x < startX + m_imgMask.Width; x++)
                {
                    if (x >= 0 && y >= 0 && x < bmp.Width && y < bmp.Height && m_maskRegion.IsVisible(x1, y1))
                    {
                        maskColor = m_imgMask.GetPixel(x1, y1);
                        imageColor = bmp.GetPixel(x, y);
                        if (maskColor.R < imageColor.A)
                        {
                            imageColor = Color.FromArgb(maskColor.R, imageColor.R, imageColor.G, imageColor.B);
                            bmp.SetPixel(x, y, imageColor);
                        }
                    }
                    x1++;
                }
                y1++;
            }
            return bmp;
        }

		protected override void ToolMouseDown(Object sender, MouseEventArgs e)
		{
            WorkArea workArea=WorkArea.Instance;
            // Runs before the tool-started check, whenever an active layer exists.
            if (workArea.HasActiveLayer)
                workArea.ActiveLayer.UsedShadow = false;
			if (workArea.HasActiveLayer && ToolStarted)
			{
                //Здесь не надо бекапить, т.к. стирание просто визуальный процесс
                workArea.ActiveLayer.SetDefaultOptions();
				Update();
			}//if
            base.ToolMouseDown(sender, e);
		}

		protected override void ToolMouseMove(Object sender, MouseEventArgs e)
		{
			base.ToolMouseMove(sender, e);
			if (WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
                Update();
				// The end of this segment becomes the start of the next, so consecutive moves join
				// into one continuous stroke.
				m_prevPoint = m_toolCenter;
			}//if
		}
        protected override void ToolMouseUp(Object sender, MouseEventArgs e)
        {
            base.ToolMouseUp(sender, e);
            // Restores the flag that ToolMouseDown cleared.
            if (WorkArea.Instance.HasActiveLayer)
                WorkArea.Instance.ActiveLayer.UsedShadow = true;
        }
		protected void Initialize()
		{
			// The previous mask bitmap is disposed before a new Radius by Radius bitmap is
			// allocated; CreateImageMask draws it with black and white and returns the matching
			// region through the out parameter.
			if (m_imgMask != null)
			{
				m_imgMask.Dispose();
			}//if
			m_imgMask = new Bitmap(Radius, Radius);
			ToolHelper.CreateImageMask(m_imgMask, Color.Black, Color.White, Radius, SolidRadius,out m_maskRegion);
		}
		/// <summary>
		/// Метод стирания для главного и остальных слоев
		/// </summary>
		public void Update()
		{
			WorkArea workArea = WorkArea.Instance;
			if (workArea.HasActiveLayer)
			{
                // The path runs from the previous center to the current one; the third argument is
                // Radius/7 in integer arithmetic, which is 4 for the default radius of 32.
                PathPoints points = new PathPoints(m_prevPoint, m_toolCenter, Radius/7);
                Layer ac = workArea.ActiveLayer;
                // The main layer is never erased; only the other layers change.
                if (!ac.IsMainLayer)
                {
                    QuickErase((Bitmap)(ac.PaintImage), points.Path);
                    // Keeps the layer's duplicate paint image in step with the erased result;
                    // ColorizerHair returns a clone of this duplicate when it has no mask or image
                    // to work with.
                    ac.GetDuplicatePaintImage = ac.PaintImage.Clone() as Image;
                }

                points = null;
			}//if
		}
        #region IToolApplicator Members
        /// <summary>
        /// Releases the base tool's resources first, then the mask bitmap and the region this tool
        /// owns.
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
            if (m_imgMask != null)
            {
                m_imgMask.Dispose();
            }
            if (m_maskRegion != null)
            {
                m_maskRegion.Dispose();
            }
        }
		#endregion //Methods
		#endregion
    }
}
