using System;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Tools {
    /// <summary>
    /// Utilites and helpers for editing images
    /// </summary>
    public class ToolHelper {
        private const byte HSLMAX = 255;
        private const byte RGBMAX = 255;
        private const byte UNDEFINED = 170;

        #region Alpha Adjustments
        /// <summary>
        /// Adjusts the alpha value of specified pixel
        /// </summary>
        /// <param name="pixel">Original pixel value</param>
        /// <param name="alpha">Alpha value to increase/decrease</param>
        /// <returns>the new pixel value</returns>
        public static uint SetAlpha(uint pixel, int alpha) {
            Byte _alpha = 0;
            Int32 _tmp = 0;

            _alpha  = (Byte)(pixel >> 24);
            _tmp    = _alpha - (255 - alpha);
            if (_tmp < 0) _tmp = 0;

            _alpha  = (Byte)(_tmp);
            // Only the alpha byte changes; RGB is kept.
            return (uint)((pixel & 0x00FFFFFF)|(_tmp << 24));
        }//SetAlpha

        #endregion

        #region Brightness/Contrast
        /// <summary>
        /// Adjusts the brightness and contrast values of specified pixel.
        /// </summary>
        /// <param name="pixel">Pixel value</param>
        /// <param name="nBrightness">Brightness value to increase/decrease</param>
        /// <param name="nContrast">Contrast value to increase/decrease</param>
        /// <returns>A new pixel value</returns>
        public static uint SetLight(uint pixel, int nBrightness, int nContrast) {
            Byte _r, _g, _b;
            float _fContrast = nContrast / 100.0f;

            _r  = (Byte)((pixel & 0x00FF0000) >> 16);
            _g  = (Byte)((pixel & 0x0000FF00) >>  8);
            _b  = (Byte)(pixel & 0x000000FF);

            // Clamped to 0..255 before the Byte cast so that out-of-range results saturate instead
            // of wrapping.
            _r  = (Byte)Math.Max(0, Math.Min(255, ((_r-128)*_fContrast+128)+nBrightness));
            _g  = (Byte)Math.Max(0, Math.Min(255, ((_g-128)*_fContrast+128)+nBrightness));
            _b  = (Byte)Math.Max(0, Math.Min(255, ((_b-128)*_fContrast+128)+nBrightness));

            return (pixel & 0xFF000000)|((uint)_r << 16)|((uint)_g << 8)|_b;
        }//SetLight

        #endregion

        #region RGB 

        /// <summary>
        /// Adjusts the RGB channels of specified pixel
        /// </summary>
        /// <param name="pixel">original pixel</param>
        /// <param name="r">R value to increase/decrease</param>
        /// <param name="g">G value to increase/decrease</param>
        /// <param name="b">B value to increase/decrease</param>
        /// <returns>A new pixel value</returns>
        public static uint SetRGB(uint pixel, int r, int g, int b) {
            Byte _r, _g, _b;

            _r  = (Byte)((pixel & 0x00FF0000) >> 16);
            _g  = (Byte)((pixel & 0x0000FF00) >>  8);
            _b  = (Byte)(pixel & 0x000000FF);

            // Each channel offset is clamped to 0..255, not wrapped.
            _r  = (Byte)Math.Max(0, Math.Min(255, _r+r));
            _g  = (Byte)Math.Max(0, Math.Min(255, _g+g));
            _b  = (Byte)Math.Max(0, Math.Min(255, _b+b));
            return (pixel & 0xFF000000)|((uint)_r << 16)|((uint)_g << 8)|_b;
        }//SetRGB

        #endregion

        #region HueSat
        /// <summary>
        /// Adjusts the HUE and Sat values for specified pixel
        /// </summary>
        /// <param name="pixel">Original pixel value</param>
        /// <param name="hue">HUE value to increase/decrease</param>
        /// <param name="sat">SAT value to increase/decrease</param>
        /// <returns>The new pixel value</returns>
        public static uint SetHueSat(uint pixel, int hue, int sat) {
            Byte _r, _g, _b;
            int _tmp;

            _r = (Byte)((pixel & 0x00FF0000) >> 16);
            _g = (Byte)((pixel & 0x0000FF00) >>  8);
            _b = (Byte)(pixel & 0x000000FF);

            // The HSL result comes packed as H in R, S in G and L in B.
            Color _color = RGBtoHSL( _r, _g, _b);

            // Hue is circular, so it wraps modulo 256, e.g. 250 + 10 becomes 4.
            _tmp = _color.R + hue ;
            for(;_tmp > 255; _tmp-=256);
            for(;_tmp < 0; _tmp+=256);
            _r = (Byte)_tmp;

            // Saturation is not circular and is clamped to 0..255.
            _tmp = _color.G + sat;
            if (_tmp > 255) 
                _tmp = 255;
                else 
                if (_tmp < 0) _tmp = 0;
            _g = (Byte)_tmp;

            _color = HSLtoRGB(_r, _g, _color.B);

            // The original alpha byte is kept unchanged.
            return (pixel & 0xFF000000)|((uint)_color.R << 16)|((uint)_color.G << 8)|_color.B;
        }//SetHueSat

        /// <summary>
        /// Multiplies the source color with the value color 
        /// on the contrary to simple Math operations on the color's HUE and SAT
        /// </summary>
        /// <param name="f1">First color matrix</param>
        /// <param name="f2">Value matrix (Hue and saturation)</param>
        /// <returns>A new color matrix</returns>
        public static ColorMatrix Multiply(ColorMatrix f1, ColorMatrix f2) {
            ColorMatrix _matrix = new ColorMatrix();

            Int32 _size = 5;

            Single[] _col = new Single[5];

            for(int line=0;line<5;line++) {
                for(int i=0;i<5;i++) {
                    _col[i] = f1[i, line];
                }

                for(int i=0;i<5;i++) {
                    float _sum = 0.0f;
                    for(int j=0;j<_size;j++) {
                        _sum += f2[i, j] * _col[j];
                    }
                    _matrix[i, line] = _sum;
                }
            }

            return _matrix;
        }//Multiply

        /// <summary>
        /// Converts the HSL values into RGB
        /// </summary>
        /// <param name="H">Hue value</param>
        /// <param name="S">Sat value</param>
        /// <param name="L">Lightness value</param>
        /// <returns>Color struct in the corresponding RGB values</returns>
        public static Color HSLtoRGB(Byte H, Byte S, Byte L) {
            float _h = H * 360.0f / 255.0f;
            float _s = S / 255.0f;
            float _l = L / 255.0f;

            float _m1, _m2;

            // m2 is the top of the channel range and m1 = 2L - m2 the bottom. For H 0, S 255, L
            // 128: m2 is 1.0, m1 about 0.004, and red lands on m2, giving 255.
            if (_l <= 0.5)
                _m2 = _l * (1.0f + _s);
            else 
                _m2 = _l + _s - _l * _s;

            _m1 = 2 * _l - _m2;

            Byte _r, _g, _b;

            // Zero saturation is plain grey at the lightness value, whatever the hue.
            if (_s == 0.0) {
                _r = _g = _b = (Byte)(_l * 255.0f);
            } else {
                // Red and blue sample the hue curve 120 degrees either side of green.
                _r = (Byte)(HueToRGB( _m1, _m2, (float)(_h + 120.0)) *  255.0f);
                _g = (Byte)(HueToRGB( _m1, _m2, (float)_h)  * 255.0f);
                _b = (Byte)(HueToRGB( _m1, _m2, (float)(_h - 120.0))  * 255.0f);
            }

            return Color.FromArgb(_r, _g, _b);
   
        }//HSLtoRGB

        /// <summary>
        /// Converts the HSL values into RGB
        /// </summary>
        /// <param name="lHSLColor">Color in HSL struct</param>
        /// <returns>Color in RGB struct</returns>
        public static Color HSLtoRGB(Color lHSLColor) {
            float _h = lHSLColor.R * 360.0f / 255.0f;
            float _s = lHSLColor.G / 255.0f;
            float _l = lHSLColor.B / 255.0f;

            float _m1, _m2;

            if (_l <= 0.5f)
                _m2 = _l * (1.0f + _s);
            else 
                _m2 = _l + _s - _l * _s;

            _m1 = 2 * _l - _m2;

            Byte _r, _g, _b;

            if (_s == 0.0f) {
                _r = _g = _b = (Byte)(_l * 255.0f);
            } else {
                _r = (Byte)(HueToRGB( _m1, _m2, (float)(_h + 120.0)) *  255.0f);
                _g = (Byte)(HueToRGB( _m1, _m2, (float)_h)  * 255.0f);
                _b = (Byte)(HueToRGB( _m1, _m2, (float)(_h - 120.0))  * 255.0f);
            }

            return Color.FromArgb(_r, _g, _b);
   
        }//HSLtoRGB

        /// <summary>
        /// Converts the Hue value into RGB color value
        /// </summary>
        /// <param name="n1">Help value 1 (see algorithms for RGB/HSL conversions)</param>
        /// <param name="n2">Help value 2 (see algorithms for RGB/HSL conversions)</param>
        /// <param name="hue">Hue angle</param>
        /// <returns>A new Hue/RGB value</returns>
        public static float HueToRGB(float n1, float n2, float hue) {
            if (hue > 360.0f)
                hue -= 360.0f;
            else 
                if (hue < 0.0f) hue += 360.0f;

            float _val;

            if (hue < 60.0f) 
                _val = n1 + (n2 - n1) * hue / 60.0f;
            else
                if (hue < 180.0f)
                    _val = n2;
                else
                    if (hue < 240.0f)
                        _val = n1 + (n2 - n1) * (240.0f - hue) / 60.0f;
                    else
                        _val = n1;
            return _val;
        }//HueToRGB

        /// <summary>
        /// Converts the RGB values into HSL as Color struct
        /// (NOT 100 Perfect, but works in general)
        /// </summary>
        /// <param name="R">R value</param>
        /// <param name="G">G value</param>
        /// <param name="B">B value</param>
        /// <returns>Color struct representing HSL</returns>
        static public Color RGBtoHSL1(Byte R, Byte G, Byte B) {
            Color _color = Color.FromArgb(R, G, B);

            int _L = (int)(_color.GetBrightness() * 255.0f);
            int _H = (int)(255.0f * _color.GetHue() / 360.0f);
            int _S = (int)(_color.GetSaturation()*255.0f);

            return Color.FromArgb(_H, _S, _L);
 
        }//RGBtoHSL

        /// <summary>
        /// Converts the RGB values into HSL as Color struct.
        /// (NOT 100 Perfect, but works in general)
        /// </summary>
        /// <param name="R">Red value</param>
        /// <param name="G">Green value</param>
        /// <param name="B">Blue value</param>
        /// <returns>Color struct in HSL values</returns>
        static public Color RGBtoHSL(Byte R, Byte G, Byte B) {
            Byte _H, _S, _L;
            ushort _r, _g, _b;
            Byte _nMax, _nMin;

            _nMax = Math.Max( Math.Max(R, G), B);

            _nMin = Math.Min(Math.Min(R, G), B);

            // Lightness is the mean of max and min, rounded. For pure red (255,0,0): (255*255 +
            // 255) / 510 = 128.
            _L = (Byte)(((_nMax + _nMin) * HSLMAX + RGBMAX)/(2 * RGBMAX));

            // Grey has no hue, so saturation is 0 and hue takes the placeholder UNDEFINED;
            // HSLtoRGB ignores hue when saturation is 0.
            if (_nMax == _nMin) {
                _S = 0;
                _H = UNDEFINED;
            } else {
                // Saturation uses a different denominator below and above mid lightness. For pure
                // red with L 128: (65025 + 127) / 255 = 255.
                if (_L <= (RGBMAX / 2))
                    _S = (Byte)(((_nMax - _nMin) * HSLMAX + (_nMax + _nMin) / 2) / (_nMax + _nMin));
                else
                    _S = (Byte)(((_nMax - _nMin) * HSLMAX + (2 * RGBMAX - _nMax - _nMin) / 2) / (2 * RGBMAX - _nMax - _nMin));

                // Each channel's distance from the maximum, scaled to one 42-step sector and
                // rounded. For pure red: _r 0, _g 42, _b 42.
                _r = (ushort)(((_nMax - R) * (HSLMAX/6) + (_nMax - _nMin) / 2) / (_nMax - _nMin));
                _g = (ushort)(((_nMax - G) * (HSLMAX/6) + (_nMax - _nMin) / 2) / (_nMax - _nMin));
                _b = (ushort)(((_nMax - B) * (HSLMAX/6) + (_nMax - _nMin) / 2) / (_nMax - _nMin));

                // The base hue is 0, 85 or 170 depending on which channel is largest. Negative
                // differences wrap modulo 256 in the Byte cast, e.g. 0 - 42 becomes 214.
                if (R == _nMax)
                    _H = (Byte)(_b - _g);
                else 
                    if (G == _nMax)
                        _H = (Byte)((HSLMAX/3) + _r - _b);
                    else
                        _H = (Byte)((2 * HSLMAX/3) + _g - _r);

                if (_H > HSLMAX) _H -= HSLMAX;

            }

            return Color.FromArgb(_H, _S, _L);
   
        }//RGBtoHSL

        /// <summary>
        /// Converts the RGB values into HSL as Color struct.
        /// </summary>
        /// <param name="lRGBColor">Color in RGB values</param>
        /// <returns>Color in HSL values</returns>
        static public Color RGBtoHSL(Color lRGBColor) {
            Byte R = lRGBColor.R;
            Byte G = lRGBColor.G;
            Byte B = lRGBColor.B;
            Byte _H, _S, _L;
            ushort _r, _g, _b;
            Byte _nMax, _nMin;

            _nMax = Math.Max( Math.Max(R, G), B);

            _nMin = Math.Min(Math.Min(R, G), B);

            _L = (Byte)(((_nMax + _nMin) * HSLMAX + RGBMAX)/(2 * RGBMAX));

            if (_nMax == _nMin) {
                _S = 0;
                _H = UNDEFINED;
            } else {
                if (_L <= (RGBMAX / 2))
                    _S = (Byte)(((_nMax - _nMin) * HSLMAX + (_nMax + _nMin) / 2) / (_nMax + _nMin));
                else
                    _S = (Byte)(((_nMax - _nMin) * HSLMAX + (2 * RGBMAX - _nMax - _nMin) / 2) / (2 * RGBMAX - _nMax - _nMin));

                _r = (ushort)(((_nMax - R) * (HSLMAX/6) + (_nMax - _nMin) / 2) / (_nMax - _nMin));
                _g = (ushort)(((_nMax - G) * (HSLMAX/6) + (_nMax - _nMin) / 2) / (_nMax - _nMin));
                _b = (ushort)(((_nMax - B) * (HSLMAX/6) + (_nMax - _nMin) / 2) / (_nMax - _nMin));

                if (R == _nMax)
                    _H = (Byte)(_b - _g);
                else 
                    if (G == _nMax)
                        _H = (Byte)((HSLMAX/3) + _r - _b);
                    else
                        _H = (Byte)((2 * HSLMAX/3) + _g - _r);

                if (_H > HSLMAX) _H -= HSLMAX;

            }

            return Color.FromArgb(_H, _S, _L);
   
        }//RGBtoHSL

        /// <summary>
        /// Colorizes the given pixel with the given color and values
        /// </summary>
        /// <param name="p">Pixel value</param>
        /// <param name="color">Color to colorize</param>
        /// <param name="hue">Hue to preserve (?)</param>
        /// <param name="sat">Saturation value to colorize</param>
        /// <returns>A new (colorized) pixel value</returns>
        public static uint Colorize(uint p, Color color, Byte hue, Byte sat) {
            color = RGBtoHSL(color);
            color = HSLtoRGB(hue, sat, color.B);
            p = (p & 0xFF000000) | ((uint)color.R << 16)|((uint)color.G << 8)|color.B;
            return p;
        }//Colorize

        #endregion

        /// <summary>
        /// Draws a round gradient mask into the given image
        /// </summary>
        /// <param name="imgMask">Image to draw the mask into</param>
        /// <param name="startColor">Color in the center of the mask</param>
        /// <param name="endColor">Color at the border of the mask</param>
        /// <param name="radius">Size of the mask</param>
        /// <param name="fSolidRadius">Scale of the solid center part</param>
        /// <param name="maskRegion">Region covered by the mask</param>
        /// <returns>The image with the mask, or null if no image was given</returns>
        public static Image CreateImageMask(Image imgMask, Color startColor, Color endColor, int radius, float fSolidRadius, out Region maskRegion) {
            GraphicsPath _path = new GraphicsPath();
            _path.AddEllipse(0, 0, radius, radius);
            maskRegion = new Region(_path);

            if (imgMask == null)
                return null;

            Graphics _graph = Graphics.FromImage(imgMask);

            // For radius 1 the single pixel is set directly instead of drawn as a gradient, and
            // imgMask must then be a Bitmap.
            if (radius == 1) {
                ((Bitmap)imgMask).SetPixel(0, 0, startColor);
                return imgMask;
            }

            using (PathGradientBrush _brush = new PathGradientBrush(_path)) {
                _brush.CenterColor = startColor;
                // FocusScales sets what share of the ellipse stays solid startColor before the
                // blend to endColor begins, e.g. 0.5 keeps the inner half solid.
                _brush.FocusScales = new PointF(fSolidRadius, fSolidRadius);
                _brush.SurroundColors = new Color[] { endColor };
                _graph.FillEllipse(_brush, 0, 0, radius, radius);
            }

            _graph.Dispose();

            return imgMask;
        }//CreateImageMask

        /// <summary>
        /// Returns the default palette for the given number of colors
        /// </summary>
        /// <param name="nColors">Number of colors</param>
        /// <returns>Palette of the matching indexed format</returns>
        public static ColorPalette GetColorPalette(uint nColors) {
            PixelFormat _format = PixelFormat.Format1bppIndexed;

            if (nColors > 2) _format = PixelFormat.Format4bppIndexed;
            if (nColors > 16) _format = PixelFormat.Format8bppIndexed;

            ColorPalette _palette;
            // A 1x1 bitmap of the chosen format exists only to obtain the default system palette
            // for that format.
            Bitmap _bmp = new Bitmap(1, 1, _format);

            _palette = _bmp.Palette;

            _bmp.Dispose();

            return _palette;
        }//GetColorPalette

        /// <summary>
        /// Returns the palette from given image
        /// </summary>
        /// <param name="img">Image to retrieve the palette from</param>
        /// <returns>Pallette we got from image</returns>
        public static System.Drawing.Imaging.ColorPalette GetColorPalette(Image img) {
            // A round trip through the GIF encoder reduces the image to an indexed format so that
            // it has a palette to return.
            MemoryStream _stream = new MemoryStream();

            img.Save(_stream, ImageFormat.Gif);

            _stream.Position = 0;
            Bitmap _bmp = (Bitmap)Image.FromStream(_stream);

            // Palette returns a copy, so it stays usable after the bitmap is disposed.
            ColorPalette _palette = _bmp.Palette;

            _bmp.Dispose();

            return _palette;
        }//GetColorPalette

        /// <summary>
        /// Sets the transparent support for the GIF image
        /// Uses the reference http://p2p.wrox.com/vb-how-to/31062-creating-gif-transparent-background-using-gdi.html
        /// </summary>
        /// <param name="img">Image to process</param>
        /// <param name="fileName">File to save the GIF image to</param>
        /// <returns>True is transparent support succedded</returns>
        public static bool SaveGifWithTransparentSupport(Image img, string fileName) {
            MemoryStream _stream = new MemoryStream();
            img.Save(_stream, ImageFormat.Gif);

            _stream.Position = 0;
            Color _transparent = Color.Black;
            int _nTransparent = _transparent.ToArgb();

            using (Bitmap _source = new Bitmap(_stream)) {
                using (Bitmap _destination = new Bitmap(_source.Width, _source.Height, _source.PixelFormat)) {

                    ColorPalette _sourcePalette = _source.Palette;
                    ColorPalette _destinationPalette = _destination.Palette;

                    int _transparentIndex = -1;
                    int _i;

                    // Every copied palette entry is forced opaque. If black appears more than
                    // once, the last matching index becomes the transparent one.
                    for (_i = 0;_i < _sourcePalette.Entries.Length;_i ++) {
                        Color color = _sourcePalette.Entries[_i];
                        _destinationPalette.Entries[_i] = Color.FromArgb(255, color);
                        if (color.ToArgb() == _nTransparent) {
                            _transparentIndex = _i;
                        }//if
                    }//for

                    // With no pure black in the palette, nothing is written and the method reports
                    // failure.
                    if (-1 == _transparentIndex) 
                        return false;

                    // Palette returns a copy, so the edited copy must be assigned back for the
                    // transparent entry to take effect.
                    _destinationPalette.Entries[_transparentIndex] = Color.FromArgb(0, _transparent);
                    _destination.Palette = _destinationPalette;

                    Rectangle _rect = new Rectangle(0, 0, _source.Width, _source.Height);

                    BitmapData _sourceData      = _source.LockBits(  _rect, ImageLockMode.ReadOnly, _source.PixelFormat);
                    BitmapData _destinationData = _destination.LockBits( _rect, ImageLockMode.WriteOnly, _destination.PixelFormat);


                    // Copies one byte per pixel, i.e. palette indices, which matches the 8-bit
                    // indexed format of the decoded GIF. Rows are addressed through Stride because
                    // indexed rows may be padded.
                    for (int _y = 0; _y < _source.Height; _y ++) {
                        for (int _x = 0; _x < _source.Width; _x ++) {
                            Byte _b = Marshal.ReadByte(_sourceData.Scan0, _sourceData.Stride * _y + _x);
                            Marshal.WriteByte(_destinationData.Scan0, _destinationData.Stride * _y + _x, _b);
                        }//for
                    }//for

                    _destination.UnlockBits(_destinationData);
                    _source.UnlockBits(_sourceData);

                    // Written through a managed stream, which Mono maps (MONO_IOMAP).
                    using (Stream _file = File.Create(fileName))
                        _destination.Save(_file, ImageFormat.Gif);
                    _stream.Close();

                    return true;
                }//using
            }//using
        }//SaveGifWithTransparentSupport

        /// <summary>
        /// Rotates the given path for the specified angle
        /// </summary>
        /// <param name="_path">Path to rotate</param>
        /// <param name="dAngle">Angle to rotate</param>
        /// <returns>A rotated path</returns>
        static public GraphicsPath RotatePath(GraphicsPath _path, double dAngle) {

            GraphicsPath _newpath = _path.Clone() as GraphicsPath;
            Matrix       _matrix  = new Matrix();

            RectangleF _rect = _newpath.GetBounds(_matrix);
            _rect = _newpath.GetBounds();

            _matrix.RotateAt((float)dAngle, new PointF(_rect.Left + _rect.Width / 2, _rect.Top + _rect.Height / 2));

            _newpath.Transform(_matrix);

            return _newpath;
        }//RotatePath

        /// <summary>
        /// Joins the Paths and returns it
        /// </summary>
        /// <param name="path1">Path to join</param>
        /// <param name="path2">Path to join</param>
        /// <param name="step">Step (incremental value) between 2 joins</param>
        static public GraphicsPath JoinPaths(GraphicsPath path1, GraphicsPath path2, float step) {
            GraphicsPath _path = new GraphicsPath();
            if (path2.PointCount == 0) {
                    path2 = path1.Clone() as GraphicsPath;
            }
            for(int i=0;i<path1.PointCount;i++) {
                if(i < path2.PointCount )
                    _path.AddLine(path1.PathPoints[i], path2.PathPoints[i]);
                else
                    _path.AddLine(path1.PathPoints[i], path1.PathPoints[i]);
            }//for

            return _path;
    
        }//JoinPaths

        /// <summary>
        /// Generates the linear mask bmp
        /// </summary>
        /// <param name="_path">Path bounds to generate for</param>
        /// <returns>Bitmap mask</returns>
        static public Bitmap GetMaskFromGrPath(GraphicsPath _path) {
            Matrix _matrix = new Matrix();
            GraphicsPath _path2 = (GraphicsPath)_path.Clone();
            RectangleF _rect = _path2.GetBounds();

            _matrix.Translate(-_rect.Left, -_rect.Top);
            _path2.Transform(_matrix);
 
            // The +1 makes room for points that lie exactly on the right or bottom edge of the
            // bounds.
            Bitmap _bitmap = new Bitmap((int)(_rect.Width)+1, (int)(_rect.Height)+1);
            Graphics _graph = Graphics.FromImage(_bitmap);

            for(int i=0;i<(_path2.PointCount-1);i+=2) {
                _graph.DrawLine(new Pen(Color.Black, 2), _path2.PathPoints[i], _path2.PathPoints[i+1]);
            }//for


            _path2.Dispose();
            _matrix.Dispose();
            _graph.Dispose();

            return _bitmap;
        }//GetMaskFromGrPath

        /// <summary>
        /// Returns the Bitmap mask for the specified path
        /// </summary>
        /// <param name="_path">Path to work with</param>
        /// <param name="dAngle">Angle to rotate by</param>
        /// <returns>Bitmap mask for path</returns>
        static public Bitmap GetRotateMask(GraphicsPath _path, double dAngle) {
            Matrix _matrix = new Matrix();
            GraphicsPath _path2 = (GraphicsPath)_path.Clone();
            RectangleF _rect = _path2.GetBounds(_matrix);
            _rect = _path2.GetBounds();

            _matrix.RotateAt((float)dAngle, new PointF(_rect.Left + _rect.Width / 2, _rect.Top + _rect.Height / 2));

            _path2.Transform(_matrix);
            // The bounds are measured again after rotation because rotating changes their size and
            // position.
            _rect = _path2.GetBounds();

            _matrix.Dispose();
            _matrix = new Matrix();

            _matrix.Translate(-_rect.Left, -_rect.Top);
            _path2.Transform(_matrix);


            _rect = _path2.GetBounds();
 
            Bitmap _bitmap = new Bitmap((int)(_rect.Width)+1, (int)(_rect.Height)+1);
            Graphics _graph = Graphics.FromImage(_bitmap);

            SolidBrush _brush = new SolidBrush(Color.Black);
            _graph.FillPath(_brush, _path2);

            _path2.Dispose();
            _matrix.Dispose();
            _graph.Dispose();

            return _bitmap;
        }//GetRotateMask

        #region Filters
        /// <summary>
        /// This is pre-rendering function for filters.
        /// It applies the kernel to the pixel at the given position.
        /// </summary>
        /// <param name="bmp">Bitmap to work with</param>
        /// <param name="x">Position to define filters (X coord)</param>
        /// <param name="y">Position to apply filters for (Y coord)</param>
        /// <param name="kernel">Kernel value</param>
        /// <param name="Ksize">Size of kernel</param>
        /// <param name="Kfactor">Factor of kernel</param>
        /// <param name="Koffset">Offset of kernel</param>
        public static void FilterA(Bitmap bmp, int x, int y, int[] kernel, int Ksize, int Kfactor, int Koffset) {
            // The window runs from -half up to above - 1. For Ksize 3 that is -1..1; for an even
            // Ksize 4 it is -2..1, leaning up and left.
            int     half = Ksize / 2;
            int     above = Ksize - half;

            Color   color;
            int     pixel = 0, a = 0, r = 0, g = 0, b = 0;

            for(int dx = -half; dx < above; dx++) {
                for(int dy = -half; dy < above; dy++) {
                    // Did we avoid the edges of the picture?
                    if (x + dx >= 0 && y + dy >= 0 && x + dx < bmp.Width && y + dy < bmp.Height) {
                        color = bmp.GetPixel(x + dx, y + dy);

                        pixel = kernel[dx+half + Ksize * (dy + half)];

                        r += color.R * pixel;
                        g += color.G * pixel;
                        b += color.B * pixel;
                        a += color.A * pixel;
                    }//if
                }//for dy
            }//for dx

            // A Kfactor of 0 means no division, which also keeps the code from dividing by zero.
            // Each channel is then offset and clamped to 0..255, e.g. a sum of 1530 with Kfactor 9
            // and Koffset 0 gives 170.
            if (Kfactor == 0) {
                r = (Byte)Math.Min(255, System.Math.Max(0, r + Koffset));
                g = (Byte)Math.Min(255, System.Math.Max(0, g + Koffset));
                b = (Byte)Math.Min(255, System.Math.Max(0, b + Koffset));
                a = (Byte)Math.Min(255, System.Math.Max(0, a + Koffset));
            } else {
                r = (Byte)Math.Min(255, System.Math.Max(0, r / Kfactor + Koffset));
                g = (Byte)Math.Min(255, System.Math.Max(0, g / Kfactor + Koffset));
                b = (Byte)Math.Min(255, System.Math.Max(0, b / Kfactor + Koffset));
                a = (Byte)Math.Min(255, System.Math.Max(0, a / Kfactor + Koffset));
            }
            bmp.SetPixel(x, y, Color.FromArgb(a, r, g, b));

        }//FilterA

        /// <summary>
        /// This is pre-rendering function for filters with complex modes.
        /// It applies the kernel to the pixel at the given position. Unlike FilterA
        /// it has some parameters to work with greater control over the result.
        /// </summary>
        /// <param name="bmpData">Bitmap to work with</param>
        /// <param name="backData">Background bitmap to work with</param>
        /// <param name="xmin">Minimal X coord to process filters from</param>
        /// <param name="ymin">Minimal Y coord to process filter from</param>
        /// <param name="x">Position to define filters (X coord)</param>
        /// <param name="y">Position to apply filters (Y coord)</param>
        /// <param name="kernel">Kernel value</param>
        /// <param name="Ksize">Size of kernel</param>
        /// <param name="Kfactor">Factor of kernel</param>
        /// <param name="Koffset">Offset of kernel</param>
        /// <param name="maskData">BitmapData with the mask to work with</param>
        public unsafe static void FilterM(BitmapData bmpData, BitmapData backData, int xmin, int ymin, int x, int y, int[] kernel, int Ksize, int Kfactor, int Koffset, BitmapData maskData) {
            int     half = Ksize / 2;
            int     above = Ksize - half;

            int     pixel = 0;
            int     r = 0, g = 0, b = 0, a = 0;
            byte    m;

            int     posTo = 0;
            int     a1 = 0, r1 = 0, g1 = 0, b1 = 0;

            uint*       pScan       = (uint*)(void*)bmpData.Scan0;
            uint*       pBackScan   = (uint*)(void*)backData.Scan0;
            uint*       pMask       = (uint*)(void*)maskData.Scan0;

            // The mask alpha gates the pixel: a zero alpha leaves the target pixel untouched. The
            // mask is addressed relative to (xmin, ymin) with its own width, so mask pixel (0,0)
            // lines up with image pixel (xmin, ymin).
            m = (byte)((pMask[(x-xmin) + (y-ymin)*maskData.Width]&0xFF000000)>>24);
            if ( m != 0 ) {

                for(int dx = -half; dx < above; dx++) {
                    for(int dy = -half; dy < above; dy++) {
                        // Pixels are addressed as x + y * Width, which takes four-byte rows with
                        // no padding, so Stride must equal Width times 4.
                        posTo = x + dx + (y + dy)* bmpData.Width;
                        // Did we avoid the edges of the picture?
                        if (x + dx >= 0 && y + dy >= 0 && (posTo < bmpData.Width * bmpData.Height)) {
                            a1  = (Byte)(( pBackScan[posTo] & 0xFF000000) >> 24);
                            r1  = (Byte)(( pBackScan[posTo] & 0x00FF0000) >> 16);
                            g1  = (Byte)(( pBackScan[posTo] & 0x0000FF00) >>  8);
                            b1  = (Byte)(( pBackScan[posTo] & 0x000000FF));

                            pixel = kernel[dx + half + Ksize * (dy + half)];

                            r += r1 * pixel;
                            g += g1 * pixel;
                            b += b1 * pixel;
                            a += a1 * pixel;
                        }//if
                    }//for dy
                }//for dx


                if (Kfactor == 0) {
                    r = (byte)Math.Min(255, System.Math.Max(0, r + Koffset));
                    g = (byte)Math.Min(255, System.Math.Max(0, g + Koffset));
                    b = (byte)Math.Min(255, System.Math.Max(0, b + Koffset));
                    a = (byte)Math.Min(255, System.Math.Max(0, a + Koffset));
                } else {
                    r = (byte)Math.Min(255, System.Math.Max(0, r / Kfactor + Koffset));
                    g = (byte)Math.Min(255, System.Math.Max(0, g / Kfactor + Koffset));
                    b = (byte)Math.Min(255, System.Math.Max(0, b / Kfactor + Koffset));
                    a = (byte)Math.Min(255, System.Math.Max(0, a / Kfactor + Koffset));
                }//if

                posTo = x + y * bmpData.Width;
                if ( (posTo >= 0) && ( posTo < bmpData.Width * bmpData.Height) ) {
                    pScan[posTo] = ((uint)a << 24) | ((uint)r << 16)|((uint)g << 8)|((uint)b);
                }//if
            }//if

        }//FilterM

        /// <summary>
        /// This is pre-rendering function for the filters.
        /// It applies the kernel to the pixel at the given position,
        /// reading from the same bitmap it writes to.
        /// </summary>
        /// <param name="bmpData">BitmapData to work with</param>
        /// <param name="x">Position to define filters (X coord)</param>
        /// <param name="y">Position to apply for filter (Y coord)</param>
        /// <param name="kernel">Kernel to work with</param>
        /// <param name="Ksize">Size of the kernel</param>
        /// <param name="Kfactor">Factor of the kernel</param>
        /// <param name="Koffset">Offset of the kernel</param>
        public unsafe static void FilterA1(BitmapData bmpData, int x, int y, int[] kernel, int Ksize, int Kfactor, int Koffset) {
            int     half  = Ksize / 2;
            int     above = Ksize - half;
            int     r = 0, g = 0, b = 0, a = 0;

            int     pixel = 0, a1 = 0, r1 = 0, g1 = 0, b1 = 0;

            int             posTo = 0;
            uint*           pScan = (uint*)(void*)bmpData.Scan0;

            for(int dx = -half; dx < above; dx++) {
                for(int dy = -half; dy < above; dy++) {
                    posTo = x + dx + (y + dy)* bmpData.Width;
                    // Did we avoid the edges of the picture?
                    if (x + dx >= 0 && y + dy >= 0 && (posTo < bmpData.Width * bmpData.Height)) {
                        a1 = (Byte)(( pScan[posTo] & 0xFF000000) >> 24);
                        r1 = (Byte)(( pScan[posTo] & 0x00FF0000) >> 16);
                        g1 = (Byte)(( pScan[posTo] & 0x0000FF00) >>  8);
                        b1 = (Byte)(( pScan[posTo] & 0x000000FF));

                        pixel = kernel[dx + half + Ksize * (dy + half)];

                        r += r1 * pixel;
                        g += g1 * pixel;
                        b += b1 * pixel;
                        a += a1 * pixel;
                    }//if
                }//for dy
            }//for dx

            if (Kfactor == 0) {
                r = (Byte)Math.Min(255, System.Math.Max(0, r + Koffset));
                g = (Byte)Math.Min(255, System.Math.Max(0, g + Koffset));
                b = (Byte)Math.Min(255, System.Math.Max(0, b + Koffset));
                a = (Byte)Math.Min(255, System.Math.Max(0, a + Koffset));
            } else {
                r = (Byte)Math.Min(255, System.Math.Max(0, r / Kfactor + Koffset));
                g = (Byte)Math.Min(255, System.Math.Max(0, g / Kfactor + Koffset));
                b = (Byte)Math.Min(255, System.Math.Max(0, b / Kfactor + Koffset));
                a = (Byte)Math.Min(255, System.Math.Max(0, a / Kfactor + Koffset));
            }

            posTo = x + y * bmpData.Width;

            // The centre pixel is written back unchecked, so (x, y) must lie inside the bitmap.
            pScan[posTo] = ((uint)a << 24) | ((uint)r << 16)|((uint)g << 8)|((uint)b);

        }//FilterA1

        /// <summary>
        /// This is pre-rendering function for filters.
        /// It applies the kernel to the pixel at the given position.
        /// </summary>
        /// <param name="bmpData">Bitmap to work with</param>
        /// <param name="backData">Background bitmap to work with</param>
        /// <param name="x">Position to define filters (X coord)</param>
        /// <param name="y">Position to apply filters (Y coord)</param>
        /// <param name="kernel">Kernel value</param>
        /// <param name="Ksize">Size of kernel</param>
        /// <param name="Kfactor">Factor of kernel</param>
        /// <param name="Koffset">Offset of kernel</param>
        public unsafe static void FilterA(BitmapData bmpData, BitmapData backData, int x, int y, int[] kernel, int Ksize, int Kfactor, int Koffset) {
            int     half  = Ksize / 2;
            int     above = Ksize - half;
            int     r = 0, g = 0, b = 0, a = 0;

            int     pixel = 0, a1 = 0, r1 = 0, g1 = 0, b1 = 0;

            int             posTo = 0;
            uint*           pScan       = (uint*)(void*)bmpData.Scan0;
            uint*           pBackScan   = (uint*)(void*)backData.Scan0;

            for(int dx = -half; dx < above; dx++) {
                for(int dy = -half; dy < above; dy++) {
                    posTo = x + dx + (y + dy)* bmpData.Width;
                    // Did we avoid the edges of the picture?
                    if (x + dx >= 0 && y + dy >= 0 && (posTo < backData.Width * backData.Height)) {
                        a1 = (Byte)(( pBackScan[posTo] & 0xFF000000) >> 24);
                        r1 = (Byte)(( pBackScan[posTo] & 0x00FF0000) >> 16);
                        g1 = (Byte)(( pBackScan[posTo] & 0x0000FF00) >>  8);
                        b1 = (Byte)(( pBackScan[posTo] & 0x000000FF));

                        pixel = kernel[dx + half + Ksize * (dy + half)];

                        r += r1 * pixel;
                        g += g1 * pixel;
                        b += b1 * pixel;
                        a += a1 * pixel;
                    }//if
                }//for dy
            }//for dx

            if (Kfactor == 0) {
                r = (Byte)Math.Min(255, System.Math.Max(0, r + Koffset));
                g = (Byte)Math.Min(255, System.Math.Max(0, g + Koffset));
                b = (Byte)Math.Min(255, System.Math.Max(0, b + Koffset));
                a = (Byte)Math.Min(255, System.Math.Max(0, a + Koffset));
            } else {
                r = (Byte)Math.Min(255, System.Math.Max(0, r / Kfactor + Koffset));
                g = (Byte)Math.Min(255, System.Math.Max(0, g / Kfactor + Koffset));
                b = (Byte)Math.Min(255, System.Math.Max(0, b / Kfactor + Koffset));
                a = (Byte)Math.Min(255, System.Math.Max(0, a / Kfactor + Koffset));
            }

            // Written without a range check, so (x, y) must lie inside bmpData.
            posTo = x + y * bmpData.Width;
            pScan[posTo] = ((uint)a << 24) | ((uint)r << 16)|((uint)g << 8)|((uint)b);

        }//FilterA

        #endregion
    }//ToolHelper
}//namespace
