/*
 * Recolors the opaque pixels of the active layer along the mouse path. Each pixel takes its hue
 * from CurrentColor and its saturation from a mouse-down snapshot, while its lightness comes from
 * a brightened, mask-weighted version of the current pixel. Mouse down rebuilds the mask, converts
 * the layer to 32bpp ARGB, snapshots it and runs a first Update. Each move then calls Update,
 * which runs Transform over points between the previous and current positions and invalidates the
 * layer's display rectangle. Transform reads pixels as packed 32-bit values, which is why the
 * format conversion at mouse-down is required.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Tools
{
    public class Colorer : MouseTool, IToolApplicator, IDisposable
    {
        Color m_curColor;
        
        int m_nRadius;
        float m_nSolidRadius;

        Graphics m_imgGraphics;
        Bitmap m_backImage;     
        /// <summary>
        /// Ellipse inscribed in the Radius-by-Radius square. Transform tests each dab pixel against
        /// it, so only pixels inside the circle are changed.
        /// </summary>
        Region m_circleRegion;
        /// <summary>
        /// Brightening strength, set to 128 in the constructor. Transform turns it into the
        /// exponent 1 + (128/255)/30, about 1.0167.
        /// </summary>
        int _thresholdShift;
        /// <summary>
        /// Mask from ToolHelper.CreateImageMask running from black to white. Transform uses one of
        /// its channels only to weight the brightening step.
        /// </summary>
        Bitmap m_imgMask;
        Region m_maskRegion;
        #region Properties
        public int Radius
        {
            get { return m_nRadius; } 
            set
            {
                if (this.m_nRadius != value)
                {
                    m_nRadius = value;
                    GraphicsPath p = new GraphicsPath();
                    // The ellipse sits at the origin because Transform tests coordinates relative
                    // to each dab's upper-left corner.
                    p.AddEllipse(0, 0, value, value);
                    m_circleRegion = new Region(p);

                    UpdateRadius = m_nRadius;
                    Initialize();
                }
            }
        }

        public float SolidRadius
        {
            get { return m_nSolidRadius; }
            set
            {
                // Values outside 0..1 are ignored and the previous value stays.
                if (this.m_nSolidRadius != value && value >= 0.0f && value <= 1.0)
                {
                    m_nSolidRadius = value;
                    Initialize(); // reload the Mask image
                }
            }
        }

        public Color CurrentColor
        {
            get { return m_curColor; }
            set
            {
                if (this.m_curColor != value)
                {
                    // No rebuild is needed, because Transform converts CurrentColor to HSL on
                    // every point.
                    m_curColor = value;
                }
            }
        }
        #endregion
        #region Constructor / Destructor
        public Colorer()
        {
            // The Radius setter already runs Initialize, and the constructor runs it again at its
            // end after the other fields are set.
            Radius = 32;
            this.SolidRadius = 0.0f;
            m_imgGraphics = null;

            WorkArea.Instance.Cursor = HMCursors.Brush;
            WorkArea.Instance.LockItems = true;            

            this.CurrentColor = Color.Gray;
            _thresholdShift=128;

            this.Initialize();
        }
        #endregion
        #region MouseTool
        public void Update()
        {
            if (WorkArea.Instance.HasActiveLayer)
            {
                // The spacing uses integer division, so Radius 32 spaces points 5 apart, and a
                // radius below 6 passes 0.
                PathPoints p = new PathPoints(m_prevPoint, m_toolCenter, Radius / 6);
                Transform((Bitmap)WorkArea.Instance.ActiveLayer.PaintImage, m_backImage, p.Path);
                p = null;
                // Invalidates the whole layer rectangle after each update, not only the dab area.
                WorkArea.Instance.Invalidate(Rectangle.Round(WorkArea.Instance.ActiveLayer.DisplayRectangle), false);
            }
        }        

        public void Dispose()
        {
            base.Dispose();
            if (m_imgGraphics != null)
                m_imgGraphics.Dispose();
            if (m_backImage != null)
                m_backImage.Dispose();
        }

        #region MouseEvents
        protected override void ToolMouseDown(object sender, MouseEventArgs e)
        {
            base.ToolMouseDown(sender, e);
       
            WorkArea wa = WorkArea.Instance;
            if ((wa.HasActiveLayer) && (this.ToolStarted))
            {
                // The mask is rebuilt at the start of every stroke.
                this.Initialize();

                // Change to a tool compatible image format.
                if (WorkArea.Instance.ActiveLayer.PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
                    WorkArea.Instance.ActiveLayer.PaintImage = HMFilePart.ChangeBpp(WorkArea.Instance.ActiveLayer.PaintImage, PixelFormat.Format32bppArgb);
              
                // Get the back image
                if (m_backImage != null)
                {
                    m_backImage.Dispose();
                    m_backImage = null;
                }
                m_backImage = WorkArea.Instance.ActiveLayer.PaintImage.Clone() as Bitmap;
    
                // Set default options
                wa.ActiveLayer.SetDefaultOptions();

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

        protected override void ToolMouseUp(object sender, MouseEventArgs e)
        {
            base.ToolMouseUp(sender, e);
        }
        #endregion
        #endregion        
        #region Methods
 
        protected void Initialize()
        {
            if (m_imgMask != null)
                m_imgMask.Dispose();

            m_imgMask = new Bitmap(Radius, Radius);
            // The bitmap returned by CreateImageMask replaces the newly created one, and the out
            // parameter refreshes m_maskRegion.
            m_imgMask = (ToolHelper.CreateImageMask(m_imgMask,Color.Black ,Color.White,Radius,SolidRadius, out m_maskRegion) as Bitmap);
        }

        protected unsafe Bitmap Transform(Bitmap bmp, Bitmap pBackBmp, PointF[] points)
        {
            // Returns null and changes nothing when there is no layer image or no snapshot yet.
            if (bmp == null || pBackBmp == null)
                return null;
            BitmapData workBmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                        ImageLockMode.ReadWrite, bmp.PixelFormat);
            BitmapData backBmpData = pBackBmp.LockBits(new Rectangle(0, 0, pBackBmp.Width, pBackBmp.Height),
                                        ImageLockMode.ReadOnly, pBackBmp.PixelFormat);
            BitmapData imgMaskData = m_imgMask.LockBits(new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
                              ImageLockMode.ReadWrite, m_imgMask.PixelFormat);

            Color hsl = Color.Empty;
            foreach (PointF p in points)
            {

                // Upper-left corner of the dab, so the dab centers on the path point.
                int left = (int)p.X - Radius / 2;
                int top = (int)p.Y - Radius / 2;

                int index = 0;
                int index2 = 0;
                uint* pWork = (uint*)(void*)workBmpData.Scan0;
                uint* pBack=(uint*)(void*)backBmpData.Scan0;

                uint* pMask = (uint*)(void*)imgMaskData.Scan0;

                // The HSL result is carried in a Color whose R, G and B fields hold hue,
                // saturation and lightness, as the steps below use them.
                hsl = ToolHelper.RGBtoHSL(CurrentColor);

                for (int r = 0,y = top; y < top + Radius; y++,r++)
                    for (int c = 0,x = left; x < left + Radius; x++,c++)
                    {
                       
                        if (x >= 0 && y >= 0 && x < bmp.Width && y < bmp.Height
                                && m_circleRegion.IsVisible(x-left,y-top))
                        {
                            // pixel index
                            index = (x + y * workBmpData.Width);
                            // The work index counts whole pixels (x + y * width), which matches
                            // the layout only while each row is exactly width * 4 bytes.
                            index2 = (c + r * imgMaskData.Width);

                            // Pixels with zero alpha are skipped entirely.
                            if (pWork[index] >> 24 != 0)
                                //it's not transparent pixel
                            {
                                /// Computation
                                /// 1. get work and back image RGB
                                Color work = Color.FromArgb((byte)(pWork[index] >> 16), (byte)(pWork[index] >> 8), (byte)(pWork[index]));
                                Color back = Color.FromArgb((byte)(pBack[index] >> 16), (byte)(pBack[index] >> 8), (byte)(pBack[index]));
                                // Takes bits 8 to 15 of the mask pixel, the green byte in 32bpp
                                // ARGB, as the mask weight.
                                byte maskValue = (byte)(pMask[index2] >> 8);

                                /// 2. brighten it by the threshold shift
                                double shift = _thresholdShift / 255.0;
                                // Raising each channel to the exponent brightens it. For example,
                                // 200 raised to about 1.0167 gives about 218, and results above
                                // 255 are clamped below.
                                double exponent = 1.0 + shift / 30.0;
                                int r1 = (int)Math.Pow(work.R, exponent);
                                int g1 = (int)Math.Pow(work.G, exponent);
                                int b1 = (int)Math.Pow(work.B, exponent);
                                r1 = r1 > 255 ? 255 : r1;
                                g1 = g1 > 255 ? 255 : g1;
                                b1 = b1 > 255 ? 255 : b1;

                                /// 3. mix it with Mask image
                                float fMask = maskValue / 255.0f;
                                // A mask value of 255 keeps the original channel and 0 keeps the
                                // brightened one, with values in between mixed linearly.
                                r1 = (int)((1.0f - fMask) * r1 + work.R * fMask);
                                g1 = (int)((1.0f - fMask) * g1 + work.G * fMask);
                                b1 = (int)((1.0f - fMask) * b1 + work.B * fMask);

                                /// 4. take hue of the current color, saturation of the back image
                                Color result = ToolHelper.RGBtoHSL((byte)r1, (byte)g1, (byte)b1);
                                back = ToolHelper.RGBtoHSL(back);
                                // Combines the current color's hue, the snapshot's saturation and
                                // the lightness of the mixed pixel.
                                result = ToolHelper.HSLtoRGB(hsl.R, back.G, result.B);

                                // The pixel's alpha byte is preserved, and only the RGB bytes are
                                // replaced.
                                pWork[index] = (pWork[index] & 0xFF000000) | (uint)result.R << 16 | (uint)result.G << 8 | result.B;
                            }
                        }
                    }
            }

            // Unlocks in any order; the returned bitmap is the one passed in, changed in place.
            bmp.UnlockBits(workBmpData);
            pBackBmp.UnlockBits(backBmpData);
            m_imgMask.UnlockBits(imgMaskData);
            return bmp;
        }        
        
        #endregion                
    }
}
