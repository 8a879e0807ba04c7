/*
 * Tints the opaque pixels of the active layer along the mouse path toward CurrentColor, taking
 * lightness from a snapshot of the layer taken at mouse-down. Mouse down converts the layer to
 * 32bpp ARGB, clears the per-pixel table, snapshots the image and runs a first Update. Each move
 * calls Update, which converts CurrentColor to HSL once and passes the path points to Transform.
 * Transform blends the tinted color into the live pixel by the mask's alpha. As in the brush,
 * m_lst keeps the strongest alpha already applied to each pixel in the stroke, so overlapping dabs
 * do not stack.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Windows.Forms;
using System.Collections;

namespace Bradanor.PrivaVio.Tools
{
    public class Colorizer : MouseTool, IToolApplicator, IDisposable
    {
        int m_nRadius;
        /// <summary>
        /// Region produced by CreateImageMask in Initialize. Dispose releases it.
        /// </summary>
        Region m_circleRegion;

        Color m_curColor;

        /// <summary>
        /// Kept in 0..1 and passed to CreateImageMask in the argument position where the other
        /// tools pass their solid radius.
        /// </summary>
        float m_fFade;

        Bitmap m_backImage;                
        Bitmap m_imgMask;
        /// <summary>
        /// Maps a pixel index (x + y * width) to the strongest mask alpha applied during the
        /// current stroke.
        /// </summary>
        Hashtable m_lst = new Hashtable();
        #region Constructor / Destructor
        public Colorizer()
        {
            WorkArea.Instance.Cursor = HMCursors.Colorizer;
            // Radius runs Initialize while Fade is still 0, and the Fade assignment below rebuilds
            // the mask with 0.5.
            this.Radius = 32;
            this.Fade = 0.5f;
            this.CurrentColor = Color.Blue;
        }
        #endregion
        
        #region Properties
        public float Fade
        {
            get { return m_fFade; }
            set
            {
                // An out-of-range value resets Fade to 0.5 instead of being ignored, and the mask
                // is rebuilt even when the value is unchanged.
                if (value >= 0f && value <= 1f)
                    m_fFade = value;
                else
                    m_fFade = 0.5f;
                // set the  Fade value to the ImageMask
                Initialize();
            }
        }

        public Color CurrentColor
        {
            get { return this.m_curColor; }
            // The mask is not rebuilt here, because Update converts the color on every call.
            set { this.m_curColor = value; }
        }

        public int Radius
        {
            get { return m_nRadius; }
            set
            {
                if (this.m_nRadius != value)
                {
                    int nOldValue = m_nRadius;
                    // Values below 1 become 1.
                    value = Math.Max(value, 1);
                    try
                    {
                        m_nRadius = value;
                        Initialize();

                    }
                    catch (Exception e)
                    {
                        // If building the mask throws, the previous radius is restored, and the
                        // event below still fires with that restored value.
                        m_nRadius = nOldValue;
                    }

                    UpdateRadius = m_nRadius; //event
                }
            }
        }
        #endregion        
        #region MouseEvents
        protected override void ToolMouseDown(object sender, MouseEventArgs e)
        {
            base.ToolMouseDown(sender, e);

            WorkArea wa = WorkArea.Instance;
            if ((wa.HasActiveLayer) && (this.ToolStarted))
            {
                Layer l = wa.ActiveLayer;

                // Change to a tool compatible image format.
                if (l.PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
                    l.PaintImage = HMFilePart.ChangeBpp(l.PaintImage, PixelFormat.Format32bppArgb);

                // Get the back image
                if (m_backImage != null)
                {
                    m_backImage.Dispose();
                    m_backImage = null;
                }

                // Clear the lst
                if (m_lst != null)
                    m_lst.Clear();

                m_backImage = l.PaintImage.Clone() as Bitmap;

                // Set default options
                l.SetDefaultOptions();
                this.Update();
            }
        }

        protected override void ToolMouseMove(object sender, MouseEventArgs e)
        {
            base.ToolMouseMove(sender, e);
            
            if ((WorkArea.Instance.HasActiveLayer) && (this.ToolStarted))
            {
                this.Update();
                m_prevPoint = m_toolCenter;
            }
        }
        #endregion        
        #region Methods
        protected unsafe Bitmap Transform(Bitmap bmp, Bitmap pBackBmp, PointF[] points, Color hsl)
        {
            // Returns null and changes nothing without a layer image, a snapshot or a mask.
            if (bmp == null || pBackBmp == null || m_imgMask == null)
                return null;
            
            BitmapData workBmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                        ImageLockMode.ReadWrite, bmp.PixelFormat);
            // The snapshot is locked using the work bitmap's pixel format, so it is read in the
            // same layout as the work image.
            BitmapData backBmpData = pBackBmp.LockBits(new Rectangle(0, 0, pBackBmp.Width, pBackBmp.Height),
                                        ImageLockMode.ReadOnly, bmp.PixelFormat);
            BitmapData imgMaskData = m_imgMask.LockBits(new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
                              ImageLockMode.ReadOnly, m_imgMask.PixelFormat);

            int nWorkIndex = 0;
            int nMaskIndex = 0;
            // Bytes per pixel of the mask, used only for mask offsets; the work and snapshot
            // images are indexed in whole pixels.
            int bytes = imgMaskData.Stride / imgMaskData.Width;
            uint* pWork = (uint*)(void*)workBmpData.Scan0;
            uint* pBack = (uint*)(void*)backBmpData.Scan0;
            byte* pMask = (byte*)(void*)imgMaskData.Scan0;
            Color tmpHSL = Color.Empty;

            float fTransparency = 0;
            float red = 0, green = 0, blue = 0;
            foreach (PointF p in points)
            {
                // Radius / 2 is integer division before the subtraction. For example, X 100.7 with
                // Radius 33 gives 100.7 - 16 = 84.7, truncated to 84.
                int left = (int)(p.X - Radius / 2);
                int top = (int)(p.Y - Radius / 2);

                for (int r = 0, y = top; y < top + Radius; y++, r++)
                    for (int c = 0, x = left; x < left + Radius; x++, c++)
                        if (x >= 0 && y >= 0 && x < bmp.Width && y < bmp.Height)
                        {
                            // pixel index
                            nWorkIndex = (x + y * workBmpData.Width);
                            // The mask offset uses the mask's stride, so it stays correct even if
                            // mask rows are padded.
                            nMaskIndex = c * bytes + r * imgMaskData.Stride;
                            // Mask alpha as a fraction from 0 to 1, read from byte 3 of the mask
                            // pixel.
                            fTransparency = pMask[nMaskIndex + 3] / 255.0f;

                            // Changes only pixels that are not fully transparent in the layer and
                            // that the mask covers.
                            if ((pWork[nWorkIndex] >> 24 != 0) && (fTransparency) != 0)
                            {
                                object lstTmpTransparency = m_lst[nWorkIndex];

                                // A pixel is changed only on its first hit or when a stronger part
                                // of a later dab reaches it.
                                if (lstTmpTransparency == null || fTransparency > (float)lstTmpTransparency)
                                {
                                    /// Computation
                                    /// 1. get back image RGB
                                    tmpHSL = ToolHelper.RGBtoHSL((byte)(pBack[nWorkIndex] >> 16),
                                                                                   (byte)(pBack[nWorkIndex] >> 8),
                                                                                   (byte)(pBack[nWorkIndex]));
                                    // Snapshot pixels whose lightness (the B field) is above 250
                                    // are left untouched, along with their entry in m_lst.
                                    if (tmpHSL.B <= 250)
                                    {
                                        /// 2. mix it with Maks image
                                        Color _tmpHSL = ColorHelper.HSLtoRGB(hsl.R, hsl.G, tmpHSL.B);
                                        // Shifts each channel by the current color's lightness
                                        // minus 128. A lightness of 128 adds nothing, and 200 adds
                                        // 72.
                                        red = _tmpHSL.R + hsl.B - 128;
                                        green = _tmpHSL.G + hsl.B - 128;
                                        blue = _tmpHSL.B + hsl.B - 128;

                                        // Blends from the live pixel toward the tint. For example,
                                        // alpha 0.25, live byte 100 and tint 180 give 0.75*100 +
                                        // 0.25*180 = 120, and each result is clamped to 0..255.
                                        red = Math.Max(0.0f, Math.Min((1.0f - fTransparency) * (byte)(pWork[nWorkIndex] >> 16) + red * fTransparency, 255.0f));
                                        green = Math.Max(0.0f, Math.Min((1.0f - fTransparency) * (byte)(pWork[nWorkIndex] >> 8) + green * fTransparency, 255.0f));
                                        blue = Math.Max(0.0f, Math.Min((1.0f - fTransparency) * (byte)(pWork[nWorkIndex]) + blue * fTransparency, 255.0f));

                                        // The alpha byte is kept, and only the RGB bytes are
                                        // replaced.
                                        pWork[nWorkIndex] = (pWork[nWorkIndex] & 0xFF000000)
                                                                    | (uint)red << 16
                                                                    | (uint)green << 8
                                                                    | (uint)blue;
                                        if (lstTmpTransparency == null)
                                            m_lst.Add(nWorkIndex, fTransparency);
                                        else
                                            m_lst[nWorkIndex] = fTransparency;
                                    }
                                }
                            }
                        }
            }
            bmp.UnlockBits(workBmpData);
            pBackBmp.UnlockBits(backBmpData);
            m_imgMask.UnlockBits(imgMaskData);
            return bmp;
        }

        protected void Initialize()
        {
            if (m_imgMask != null)
                m_imgMask.Dispose();
            

            m_imgMask = new Bitmap(Radius, Radius);
          
            // The mask runs from black to transparent, so its alpha drives the blend strength in
            // Transform.
            m_imgMask = (ToolHelper.CreateImageMask(m_imgMask, Color.Black,
                                                      Color.Transparent, Radius, Fade, out m_circleRegion) as Bitmap);
        }

        public void Update()
        {
            WorkArea wa = WorkArea.Instance;
            if (wa.HasActiveLayer)
            {
                Layer l = wa.ActiveLayer;
                // Converts CurrentColor to HSL once per update instead of once per pixel.
                Color c = ToolHelper.RGBtoHSL(CurrentColor);
                // Path points are generated two apart between the previous point and the tool
                // center.
                PathPoints p = new PathPoints(m_prevPoint, m_toolCenter, 2);
                Transform((Bitmap)l.PaintImage, m_backImage, p.Path, c);
                p = null;
            }
        }

        public void Dispose()
        {
            base.Dispose();
            // Disposes the region without a null check, so it relies on Initialize having set it.
            m_circleRegion.Dispose();

            if (m_backImage != null)
                m_backImage.Dispose();
            if (m_lst != null)
                m_lst.Clear();
            
            GC.Collect();
        }
        #endregion                
    }
}
