/*
 * Recolors the whole active layer when the work area is clicked. The constructor subscribes
 * DyerMouseDown to WorkArea.MouseDown; the handler resets the layer's options and calls Update,
 * which runs Transform on the paint image and invalidates the screen area of the items. Transform
 * converts each visible pixel with ToolHelper.RGBtoHSL, takes the R and G fields from
 * CurrentColor's converted value and the B field from the pixel's own, converts back with
 * HSLtoRGB, and shifts every channel by CurrentColor's brightness. Dispose removes the handler.
 */
using System;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Tools
{
    public class Dyer : IToolApplicator
    {
        /// <summary>
        /// Stays null when no WorkArea instance existed at construction; Update and Dispose then do
        /// nothing.
        /// </summary>
        WorkArea m_workArea;
        Color m_curColor;

        public Color CurrentColor
        {
            get { return m_curColor; }
            set { m_curColor = value; }
        }
        #region IToolApplicator Members
        /// <summary>
        /// Очистка памяти
        /// </summary>
        public void Dispose()
        {
            // A new delegate for the same method and target compares equal to the one added in the
            // constructor, so this removes it.
            if (m_workArea != null)
                m_workArea.MouseDown -= new MouseEventHandler(DyerMouseDown);
        }//meth Dispose
        /// <summary>
        /// Обоновляет состояние
        /// </summary>
        public void Update()
        {
            if (m_workArea != null && m_workArea.HasActiveLayer)
            {
                Transform((Bitmap)m_workArea.ActiveLayer.PaintImage);
                // Item bounds are converted to screen coordinates and rounded to whole pixels
                // before invalidating.
                RectangleF screenRect = m_workArea.ToScreen(m_workArea.ItemsBound(true));
                m_workArea.Invalidate(Rectangle.Round(screenRect));
            }//if
        }//meth Update
        #endregion
        public Dyer()
        {
            CurrentColor = Color.Red;
            if (WorkArea.Instance != null)
            {
                m_workArea = WorkArea.Instance;
                m_workArea.MouseDown += new MouseEventHandler(DyerMouseDown);
                m_workArea.Cursor = HMCursors.Fill;
                m_workArea.LockItems = true;
            }//if
        }//meth .ctor

        /// <summary>
        /// Хендлер нажатия кнопки мыши для ведра
        /// </summary>
        private void DyerMouseDown(object sender, MouseEventArgs e)
        {
            if (m_workArea.HasActiveLayer)
            {
                //We don't have to save about dyer
                m_workArea.ActiveLayer.SetDefaultOptions();
                Update();
            }//if
        }//meth

        public unsafe Bitmap Transform(Bitmap bmp)
        {
            try
            {
                BitmapData bitmapData = bmp.LockBits(
                    new Rectangle(0, 0, bmp.Width, bmp.Height),
                    ImageLockMode.ReadWrite, bmp.PixelFormat);

                Color HSLCurColor = Color.Empty;
                byte red = 0, green = 0, blue = 0;
                Color RGBtoHSLPixel = Color.Empty;
                // CurrentColor's brightness scaled to 0 to 255; each channel later moves by
                // brightnessDelta - 128. Red has brightness 0.5, so 127.5 rounds to 128 and gives
                // no shift, while white gives +127.
                byte brightnessDelta = Convert.ToByte(255 * CurrentColor.GetBrightness());
                uint* pixel = (uint*)bitmapData.Scan0;

                HSLCurColor = ToolHelper.RGBtoHSL(CurrentColor);
                // Treats width times height 32-bit pixels as one run, which matches the buffer
                // only when rows have no padding, as is the case at 32 bits per pixel.
                for (int i = 0; i < bmp.Width * bmp.Height; i++)
                {
                    // Fully transparent pixels and near-white ones (all three channels 250 or
                    // above) keep their color, and alpha is never changed.
                    if (pixel[i] >> 24 != 0)
                    {
                        red = (byte)(pixel[i] >> 16);
                        green = (byte)(pixel[i] >> 8);
                        blue = (byte)pixel[i];

                        if ((red >= 250 && green >= 250 && blue >= 250) == false)
                        {
                            RGBtoHSLPixel = ToolHelper.RGBtoHSL(red, green, blue);
                            RGBtoHSLPixel =
                                ToolHelper.HSLtoRGB(HSLCurColor.R, HSLCurColor.G, RGBtoHSLPixel.B);
                            red = (Byte)Math.Max(0, Math.Min(255, RGBtoHSLPixel.R + brightnessDelta - 128));
                            green = (Byte)Math.Max(0, Math.Min(255, RGBtoHSLPixel.G + brightnessDelta - 128));
                            blue = (Byte)Math.Max(0, Math.Min(255, RGBtoHSLPixel.B + brightnessDelta - 128));

                            pixel[i] =
                                (pixel[i] & 0xFF000000)
                                | ((uint)red << 16)
                                | ((uint)green << 8)
                                | blue;
                        }
                    }//if
                }//for
                bmp.UnlockBits(bitmapData);
                return bmp;
            }
            catch (Exception)
            {
                // Any exception yields null instead of the bitmap; Update ignores the return
                // value.
                return null;
            }
        }//meth
    }//class Dyer
}//namespace Bradanor.PrivaVio.Tools
