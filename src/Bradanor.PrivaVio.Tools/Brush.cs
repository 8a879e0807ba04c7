/*
 * Paints the current color onto the active layer along the mouse path by blending a soft square
 * mask over a snapshot of the layer taken at mouse-down. Mouse down clones the layer's paint image
 * into m_backImage, clears the per-pixel table and paints a first dab. Each later move calls
 * Update, which expands the segment from the previous point to the tool center into points and
 * hands them to Paint. Paint blends each dab against the snapshot, not the live pixels, and m_lst
 * keeps each pixel's strongest coverage, so overlapping dabs in one stroke do not build up.
 * Changing radius, solid radius or color rebuilds the mask through Initialize.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Tools
{
    public class Brush : MouseTool, IToolApplicator, IDisposable
    {
        Color m_curColor;
        /// <summary>
        /// Radius-by-Radius mask built by ToolHelper.CreateImageMask, running from the current
        /// color to the same color at zero alpha. Paint reads both its color bytes and its alpha
        /// byte.
        /// </summary>
        Bitmap m_rgbBrush;
                
        int m_nRadius;
        float m_nSolidRadius;

        /// <summary>
        /// Copy of the layer image taken at mouse-down. Paint blends against these pixels, so
        /// repainting a pixel within a stroke starts from its pre-stroke value.
        /// </summary>
        Bitmap m_backImage;

        /// <summary>
        /// Maps a byte offset in the work image to the strongest mask alpha (0..1) already applied
        /// there during the current stroke. It is cleared on every mouse-down.
        /// </summary>
        Hashtable m_lst = new Hashtable();

        #region Properties
        public int Radius
        {
            get { return m_nRadius; }
            set
            {
                if (m_nRadius != value)
                {
                    // Zero or negative values are stored as 1, which keeps the mask bitmap at
                    // least 1x1.
                    m_nRadius = value <= 0 ? 1 : value;
                    UpdateRadius = m_nRadius; //event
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
                if (m_nSolidRadius != value && value >= 0.0f && value <= 1.0)
                {
                    m_nSolidRadius = value;
                    Initialize();
                }
            }
        }
        
        public byte PenTransparency
        {
            get { return CurrentColor.A; }
            set
            {
                if (CurrentColor.A != value)
                {
                    // Only the alpha changes, and the CurrentColor setter then rebuilds the mask
                    // with it.
                    CurrentColor = Color.FromArgb(value, CurrentColor);                    
                }
            }
        }

        public Color CurrentColor
        {
            get { return m_curColor; }
            set
            {             
                if (m_curColor != value)
                {
                    m_curColor = value;
                    Initialize();
                }
            }
        }

        #endregion
        #region Constructor / Destructor
        public Brush()
        {
            // Radius runs Initialize before any color is set, and assigning Gray below rebuilds
            // the mask again. SolidRadius 0 equals the field's default, so that line triggers no
            // rebuild.
            Radius = 32;
            SolidRadius = 0;
            WorkArea.Instance.Cursor = HMCursors.Brush;
            WorkArea.Instance.LockItems = true;
            this.CurrentColor = Color.Gray;
        }        
        #endregion
        #region MouseTool
        public void Update()
        {                        
            WorkArea wa = WorkArea.Instance;
            if (wa.HasActiveLayer)
            {
                // Expands the segment from the last handled point to the current center into
                // points, and Paint stamps one dab at each of them.
                PathPoints  p = new PathPoints(m_prevPoint, m_toolCenter, 3.0f);
                Paint((Bitmap)wa.ActiveLayer.PaintImage, p.Path);
                p = null;
            }
        }

        public void Dispose()
        {
            base.Dispose();
            if (m_rgbBrush != null)
                m_rgbBrush.Dispose();
            
            if (m_backImage != null)
                m_backImage.Dispose();
            if (m_lst != null)
                m_lst.Clear();
    
            GC.Collect();
        }
        #region MouseEvents

        protected override void ToolMouseDown(object sender, MouseEventArgs e)
        {
            base.ToolMouseDown(sender, e);

            WorkArea wa = WorkArea.Instance;
            if ((wa.HasActiveLayer) && (this.ToolStarted))
            {
                Layer l = wa.ActiveLayer;

                // Clear the back image
                if (m_backImage != null)
                {
                    m_backImage.Dispose();
                    m_backImage = null;
                }
                
                // The snapshot must be taken before the first Paint, because Paint returns without
                // drawing while m_backImage is null.
                m_backImage = l.PaintImage.Clone() as Bitmap;
     
                // Clear the lst
                if (m_lst != null)
                    m_lst.Clear();

                // Paints a first dab at the press point, so a click without movement still leaves
                // a mark.
                this.Update();
            }
        }

        protected override void ToolMouseMove(object sender, MouseEventArgs e)
        {
            base.ToolMouseMove(sender, e);
            
            if ((WorkArea.Instance.HasActiveLayer) && (this.ToolStarted))
            {
                this.Update();
                // Moves the segment start to the current center so the next move continues from
                // here.
                m_prevPoint = m_toolCenter;
            }
        }
        #endregion
        #endregion      
        #region Methods
        protected void Initialize()
        {
            if (m_rgbBrush != null)
                m_rgbBrush.Dispose();
            // The side length is Radius, so a dab spans Radius pixels across, centered on each
            // point.
            m_rgbBrush = new Bitmap(Radius, Radius);
            Region r;
            ToolHelper.CreateImageMask(m_rgbBrush, this.CurrentColor, Color.FromArgb(0, this.CurrentColor), Radius, SolidRadius, out r);
        }

        protected unsafe void Paint(Bitmap bmp, PointF[] points)
        {
            // Nothing is drawn before the first mouse-down has produced a snapshot.
            if (m_backImage == null || m_backImage.PixelFormat == PixelFormat.Undefined)
                return;
            
            BitmapData workBmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                                    ImageLockMode.ReadWrite, bmp.PixelFormat);
            BitmapData backBmpData = m_backImage.LockBits(new Rectangle(0, 0, m_backImage.Width, m_backImage.Height),
                                                    ImageLockMode.ReadOnly, m_backImage.PixelFormat);            
            BitmapData imgMaskData = m_rgbBrush.LockBits(new Rectangle(0, 0, m_rgbBrush.Width, m_rgbBrush.Height),
                                        ImageLockMode.ReadOnly, m_rgbBrush.PixelFormat);
            byte* pWorkData = (byte*)(void*)workBmpData.Scan0;
            byte* pBackData = (byte*)(void*)backBmpData.Scan0;
            byte* pMaskData = (byte*)(void*)imgMaskData.Scan0;

            // Bytes per pixel, taken from the mask's stride divided by its width; for example, a
            // 32-wide 32bpp mask has stride 128, which gives 4. The same step is used for the work
            // and snapshot images, so they must share that layout.
            int bytes = imgMaskData.Stride / imgMaskData.Width;
            int nMaskIndex = 0, nColorIndex = 0;
            float fTransparency = 0;

            foreach (PointF p1 in points)
            {
                // Centers the dab on the point. For a point at (100,50) and a 32-pixel mask, it
                // covers x 84..115 and y 34..65.
                int nXfromWork = (int)p1.X - imgMaskData.Width / 2; //point on the work image to be process (upper left corner)
                int nYfromWork = (int)p1.Y - imgMaskData.Height / 2;
                int nXtoWork = nXfromWork + imgMaskData.Width;
                int nYtoWork = nYfromWork + imgMaskData.Height;

                for (int yWork = nYfromWork; yWork < nYtoWork; yWork++)
                    for (int xWork = nXfromWork; xWork < nXtoWork; xWork++)
                        if (xWork >= 0 && yWork >= 0 && xWork < workBmpData.Width && yWork < workBmpData.Height)
                        {
                            // Offset of the matching mask pixel, measured from the dab's
                            // upper-left corner.
                            nMaskIndex = imgMaskData.Stride * (yWork - nYfromWork) + (xWork - nXfromWork) * bytes;
                            fTransparency = pMaskData[nMaskIndex + 3] / 255.0f; // get alpha value from Mask image [0.0f - 255.0f]
                            if (fTransparency != 0) 
                            {                             
                                // One offset indexes both the work image and the snapshot, which
                                // relies on both having the same stride.
                                nColorIndex = workBmpData.Stride * yWork + xWork * bytes;

                                object oTransparency = m_lst[nColorIndex];

                                // A pixel is rewritten only on its first hit or when a later dab
                                // covers it more strongly, so coverage in one stroke never exceeds
                                // the strongest single dab.
                                if (oTransparency == null || fTransparency > (float)oTransparency)
                                {
                                    // Linear blend from the snapshot toward the mask color. For
                                    // example, alpha 0.5, snapshot byte 200 and mask byte 100 give
                                    // 150. Only the three color bytes are written, and the work
                                    // pixel's own alpha byte is left as it was.
                                    pWorkData[nColorIndex] = (byte)Math.Min(255.0f, (1.0f - fTransparency)
                                        * pBackData[nColorIndex] + fTransparency * pMaskData[nMaskIndex]);

                                    pWorkData[nColorIndex + 1] = (byte)Math.Min(255.0f, (1.0f - fTransparency) 
                                        * pBackData[nColorIndex + 1] + fTransparency * pMaskData[nMaskIndex + 1]);

                                    pWorkData[nColorIndex + 2] = (byte)Math.Min(255.0f, (1.0f - fTransparency) 
                                        * pBackData[nColorIndex + 2] + fTransparency * pMaskData[nMaskIndex + 2]);

                                    if (oTransparency == null)
                                        m_lst.Add(nColorIndex, fTransparency);
                                    else
                                        m_lst[nColorIndex] = fTransparency;
                                }
                               
                            }
                        }
            }

            // Every bitmap locked above is unlocked here, so an exception between the lock and
            // unlock calls would leave them locked.
            m_rgbBrush.UnlockBits(imgMaskData);
            m_backImage.UnlockBits(backBmpData);
            bmp.UnlockBits(workBmpData);
        }
        #endregion 
    }
}
