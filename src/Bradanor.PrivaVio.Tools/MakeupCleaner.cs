/*
 * Restores a layer's initial image under a soft brush. On press it copies the paint image as a
 * backup, clears the per-pixel record and stamps once; each move then stamps the mask along the
 * path from the previous center to the current one. QuickErase blends every covered pixel between
 * the backup and the layer's InitialImage by the mask alpha. A Hashtable keeps the highest alpha
 * applied to each pixel during the stroke, so weaker overlapping stamps are skipped. Setting
 * Radius or SolidRadius rebuilds the mask through Initialize.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	public class MakeupCleaner : MouseTool, IToolApplicator
	{
		#region Fields(2)

		private Int32 m_nRadius;
		private Single m_nSolidRadius;
		private Bitmap m_imgMask;
        /// <summary>
        /// Stroke record mapping a pixel's byte offset in the paint image to the highest mask alpha
        /// (0 to 1) blended there; it is cleared at each press.
        /// </summary>
        private Hashtable m_lst=new Hashtable();
        /// <summary>
        /// Copy of PaintImage taken at mouse-down; blending always starts from it, so repeated
        /// stamps in one stroke don't compound on pixels already blended.
        /// </summary>
        Bitmap m_backImage = null;

		#endregion //Fields

		#region Constructors(1)

		public MakeupCleaner()
		{
			Radius = 32;
			SolidRadius = 0.9f;
			Initialize();
			WorkArea.Instance.Cursor =HMCursors.Cleaner;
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
					// Values below 5 become 5, and the mask is then rebuilt at the new size.
					m_nRadius = (value < 5) ? 5 : value;
					UpdateRadius = m_nRadius;
					Initialize();
				}//if
			}//set
		}//prop Radius

		/// <summary>
		/// Значение непрозрачной области радиуса инструмента
		/// </summary>
		public Single SolidRadius
		{
			get { return m_nSolidRadius; }
			set
			{
				// Values outside 0 to 1 are ignored.
				if (m_nSolidRadius != value && value >= 0.0 && value <= 1)
				{
					m_nSolidRadius = value;
					Initialize();
				}//if
			}//set
		}//prop

		#endregion //Properties

		#region Methods(5)

		/// <summary>
		/// Метод затирания. Под маской кисти пиксели смешиваются между сохранённым изображением
		/// и исходным изображением слоя; для каждой точки запоминается наибольшая примененная непрозрачность
		/// </summary>
		/// <param name="bmp">Битмап, в котором производится затирание</param>
		/// <param name="iniBmp">Исходное изображение слоя</param>
		/// <param name="points">Точки пути кисти</param>
        protected unsafe void QuickErase(Bitmap bmp,Bitmap iniBmp, PointF[] points)
        {
            Int32 iMaskX = 0, iMaskY = 0;            
            Int32 p1 = 0;
            Int32 p2 = 0;
            Int32 kY = 0;
            Int32 brushPixels = 0;
            Int32 iPixelSize;
            #region Получили данные о битмапах
            BitmapData bmpData =
               bmp.LockBits(
                   new Rectangle(0, 0, bmp.Width, bmp.Height),
                   ImageLockMode.ReadWrite, bmp.PixelFormat);

            // m_backImage is set by ToolMouseDown; bmp, the backup and iniBmp are all read at the
            // same offset p1, so they are expected to share size and pixel layout.
            BitmapData bmpBackData =
                m_backImage.LockBits(
                    new Rectangle(0, 0, m_backImage.Width, m_backImage.Height),
                    ImageLockMode.ReadOnly, m_backImage.PixelFormat);

            BitmapData iniBmpData =
               iniBmp.LockBits(
                   new Rectangle(0, 0, iniBmp.Width, iniBmp.Height),
                   ImageLockMode.ReadOnly, iniBmp.PixelFormat);

            BitmapData maskData =
                m_imgMask.LockBits(new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
                    ImageLockMode.ReadWrite, m_imgMask.PixelFormat);

            #endregion
            
            byte* img = (byte*)bmpData.Scan0.ToPointer();
            byte* mask = (byte*)maskData.Scan0.ToPointer();

            byte* iimg = (byte*)iniBmpData.Scan0.ToPointer();
            byte* oimg = (byte*)bmpBackData.Scan0.ToPointer();
            
            // Bytes per pixel from the row length, 4 for 32-bit images, so byte 3 is alpha in both
            // the image and the mask.
            iPixelSize=bmpData.Stride/bmpData.Width;
            
            float alpha = 0;
            Object stored;
            foreach (PointF p in points)
            {
                iMaskX = (Int32)(p.X - m_imgMask.Width / 2);
                iMaskY = (Int32)(p.Y - m_imgMask.Height / 2);
                kY = 0;

                for (int iY = iMaskY; iY < iMaskY + m_imgMask.Height; iY++)
                {
                    brushPixels = 0;
                    for (int iX = iMaskX; iX < iMaskX + m_imgMask.Width; iX++)
                    {
                        if (iX >= 0 && iY >= 0 &&
                            iX < bmp.Width && iY < bmp.Height)
                        {

                            p1 = iPixelSize * iX + iY * bmpData.Stride;
                            p2 = iPixelSize * brushPixels + kY * maskData.Stride;

                            // Only mask pixels with non-zero alpha count; Initialize draws the
                            // mask with a transparent second color, so its alpha carries the brush
                            // falloff.
                            if (mask[p2+3] != 0)
                            {
                                alpha = (float)(mask[p2+3]/255f);
                                stored = m_lst[p1];

                                // A pixel is rewritten only when this stamp's alpha beats the one
                                // stored for it; a missing key reads as null. Each channel becomes
                                // (1 - a) * backup + a * initial, so a = 0.5 with backup 200 and
                                // initial 100 gives 150, and a later stamp with a = 1 gives 100.
                                if (stored == null || alpha > (float)stored)
                                {
                                    img[p1+3] = (Byte)Math.Min(255.0f, (1.0f - alpha) * oimg[p1+3]
                                                               + alpha * iimg[p1+3]);
                                    img[p1+2] = (Byte)Math.Min(255.0f, (1.0f - alpha) * oimg[p1+2]
                                                               + alpha * iimg[p1+2]);
                                    img[p1+1] = (Byte)Math.Min(255.0f, (1.0f - alpha) * oimg[p1+1]
                                                               + alpha * iimg[p1+1]);
                                    img[p1] = (Byte)Math.Min(255.0f, (1.0f - alpha) * oimg[p1]
                                                               + alpha * iimg[p1]);

                                    if (stored == null)
                                        m_lst.Add(p1, alpha);
                                    else
                                        m_lst[p1] = alpha;
                                }
                            }
                        }
                        brushPixels++;
                    }
                    kY++;
                }
            }

            m_imgMask.UnlockBits(maskData);
            iniBmp.UnlockBits(iniBmpData);

            bmp.UnlockBits(bmpData);

            m_backImage.UnlockBits(bmpBackData);

            
        }
		protected override void ToolMouseDown(Object sender, MouseEventArgs e)
		{
			base.ToolMouseDown(sender, e);
			WorkArea workArea = WorkArea.Instance;

            if (workArea.HasActiveLayer&&ToolStarted)
			{
                #region Код используется для удаления лишних точек из процесса "стирания"
                if (m_lst != null)
                {
                    // A new stroke starts with an empty record, so alphas from the last stroke
                    // don't block blending.
                    m_lst.Clear();
                }
                #endregion

                #region Изображение, которое будем восстанавливать
                if (m_backImage != null)
                {
                    m_backImage.Dispose();
                    m_backImage = null;
                }
                Layer act = workArea.ActiveLayer;
                // The backup is taken before SetDefaultOptions and the first Update, so it holds
                // the image as it was before this stroke.
                m_backImage = act.PaintImage.Clone() as Bitmap;
                #endregion
                
                workArea.ActiveLayer.SetDefaultOptions();
				Update();
			}//if
		}

		protected override void ToolMouseMove(Object sender, MouseEventArgs e)
		{
			base.ToolMouseMove(sender, e);
			if (WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
                Update();
                // The next segment starts where this one ended.
                m_prevPoint = m_toolCenter;
			}//if
		}

		protected void Initialize()
		{
			if (m_imgMask != null)
			{
				m_imgMask.Dispose();
			}//if
			m_imgMask = new Bitmap(Radius, Radius);
			Region mask;
			// The region is not used here and is released at once; the mask's alpha decides
			// coverage instead.
			ToolHelper.CreateImageMask(m_imgMask, Color.Black, Color.Transparent, Radius, SolidRadius, out mask);
			mask.Dispose();
		}
        /// <summary>
        /// Метод стирания для главного и остальных слоев
        /// </summary>
        public void Update()
		{
			WorkArea workArea = WorkArea.Instance;
			if (workArea.HasActiveLayer)
			{
                // Path from the previous center to the current one, with 3 as the third argument
                // whatever the radius.
                PathPoints points = new PathPoints(m_prevPoint, m_toolCenter, 3);
                Layer ac = workArea.ActiveLayer;
                // Layers without an initial image are left unchanged.
                if (ac.InitialImage != null)
                {
                    QuickErase((Bitmap)(ac.PaintImage),
                        (Bitmap)(ac.InitialImage), points.Path);
                } 

                points = null;
			}//if
		}
		#endregion //Methods

        #region IToolApplicator Members
        public void Dispose()
        {
            base.Dispose();
            if (m_backImage != null)
            {
                m_backImage.Dispose();
            }
            if (m_imgMask != null)
            {
                m_imgMask.Dispose();
            }
            if (m_lst != null)
            {
                m_lst.Clear();
            }
            // Releases the base resources, the backup, the mask and the stroke record, then forces
            // a full garbage collection.
            GC.Collect();
        }
        #endregion
    }
}
