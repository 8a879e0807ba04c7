/*
 * Provides color tools for recoloring bitmaps and converting between color spaces. One group
 * builds 5x5 GDI+ ColorMatrix transforms: each helper makes one step matrix and combines it with
 * the matrix it is given through Multiply. Those calls chain into a single matrix, which
 * FastColorizeBitmap hands to ImageAttributes for one DrawImage pass. A second group converts
 * between RGB, HSL and YUV, and stores the result components in the R, G and B slots of a Color
 * instead of a separate type. ColorizeBitmap uses the HSL pair directly on locked pixel memory,
 * giving each pixel the target color's hue and saturation while scaling its own lightness.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Bradanor.PrivaVio.Core
{
    public class ColorHelper
    {
		/// <summary>
		/// Per-channel luminance weights used by Saturate; they sum to 1.0, so a grey pixel keeps
		/// its value at any saturation.
		/// </summary>
		private const float RLUM = 0.3086f;
		private const float GLUM = 0.6094f;
		private const float BLUM = 0.0820f;

        public const byte HSLMAX = 255; //H,L, and S vary over 0-HSLMAX
        public const byte RGBMAX = 255; //R,G, and B vary over 0-RGBMAX
        //RGBMAX, HSLMAX must each fit in a byte.

        //hue used for undefined colors (when S=0 ==> H is undefined)

        private const byte UNDEFINED = 170;

		/// <summary>
		/// Swaps each semicolon for the current thread culture's list separator, e.g. "255;0;0"
		/// becomes "255,0,0" where that separator is a comma; a null string throws from Replace.
		/// </summary>
		public static string RegionalColor(string color)
		{
			string ls = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
			color = color.Replace(";", ls);
			return color;
		}

		/// <summary>
		/// Rotates the RGB part of mx0 by rot degrees about a tilted axis. c and d are the sine and
		/// cosine of 45 degrees, and e and f (e*e + f*f = 1) are the sine and cosine of a second
		/// tilt. The middle RotateY turns by rot, and the last two calls repeat the tilts with
		/// negated sines, which are their inverses, so the result is tilt inverse times turn times
		/// tilt times mx0. Rows 3 and 4 of mx0 pass through unchanged.
		/// </summary>
		public static ColorMatrix SimpleHueRotateY(ColorMatrix mx0, float rot) {
			float A = (float)Math.Sqrt(2);
			float c = 1.0f / A;
			float d = 1.0f /  A;
			mx0 = RotateX(mx0, c, d);

			A = (float)Math.Sqrt(3);
			float e = -1.0f /  A;
			float f = (float) Math.Sqrt(2) /  A;
			mx0 = RotateZ(mx0, e, f);
			
			float s = (float) Math.Sin(rot * Math.PI / 180);
			float r = (float) Math.Cos(rot * Math.PI / 180);
			mx0 = RotateY(mx0, s, r);

			mx0 = RotateZ(mx0, -e, f);
			mx0 = RotateX(mx0, -c, d);
			return mx0;
		}
		/// <summary>
		/// Same conjugated rotation as SimpleHueRotateY, but the 45-degree tilt is about Y and the
		/// turn by rot is about X.
		/// </summary>
		public static ColorMatrix SimpleHueRotateX(ColorMatrix mx0, float rot) {
			float A = (float)Math.Sqrt(2);
			float s; 
			float r;
			float c = 1.0f / A;
			float d = 1.0f /  A;
			mx0 = RotateY(mx0, c, d);

			A = (float)Math.Sqrt(3);
			float e = -1.0f /  A;
			float f = (float) Math.Sqrt(2) /  A;
			mx0 = RotateZ(mx0, e, f);

			s = (float) Math.Sin(rot * Math.PI / 180);
			r = (float) Math.Cos(rot * Math.PI / 180);
			mx0 = RotateX(mx0, s, r);
			mx0 = RotateZ(mx0, -e, f);
			mx0 = RotateY(mx0, -c, d);
			return mx0;
		}
		/// <summary>
		/// Variant with the 45-degree tilt about Y, the second tilt about X and the turn by rot
		/// about Z; the FastColorizeBitmap overload with an explicit hue uses this one.
		/// </summary>
		public static ColorMatrix SimpleHueRotateZ(ColorMatrix mx0, float rot) {
			float A = (float)Math.Sqrt(2);
			float s;
			float r;
			float c = 1.0f / A;
			float d = 1.0f /  A;
			mx0 = RotateY(mx0, c, d);

			A = (float)Math.Sqrt(3);
			float e = -1.0f /  A;
			float f = (float) Math.Sqrt(2) /  A;
			mx0 = RotateX(mx0, e, f);

			s = (float) Math.Sin(rot * Math.PI / 180);
			r = (float) Math.Cos(rot * Math.PI / 180);
			mx0 = RotateZ(mx0, s, r);
			mx0 = RotateX(mx0, -e, f);
			mx0 = RotateY(mx0, -c, d);
			return mx0;
		}
		/// <summary>
		/// Rotation in the green-blue plane by the angle whose sine is rs and cosine rc; red, alpha
		/// and the offset row are untouched. Only a matching pair (rs*rs + rc*rc = 1) gives a pure
		/// rotation, otherwise the step also scales.
		/// </summary>
		public static ColorMatrix RotateX(ColorMatrix mx0, float rs, float rc) {
			ColorMatrix mx1;
			mx1 = new ColorMatrix(
				 new float[][]{new float[]{1, 0, 0, 0, 0},
								new float[]{0, rc, rs, 0, 0},
								new float[]{0, -rs, rc, 0, 0},
								new float[]{0, 0, 0, 1, 0},
								new float[]{0, 0, 0, 0, 1}});
			
			return Multiply(mx0, mx1);
		}
		
		/// <summary>
		/// Same for the red-blue plane, with the sine signs placed opposite to RotateX and RotateZ.
		/// </summary>
		public static ColorMatrix RotateY(ColorMatrix mx0, float rs, float rc) {
			ColorMatrix mx1;
			mx1 = new ColorMatrix(
				new float[][]{new float[]{rc, 0, -rs, 0, 0},
					new float[]{0, 1, 0, 0, 0},
					new float[]{rs, 0, rc, 0, 0},
					new float[]{0, 0, 0, 1, 0},
					new float[]{0, 0, 0, 0, 1}});
			
			return Multiply(mx0, mx1);
		}
		
		/// <summary>
		/// Same for the red-green plane.
		/// </summary>
		public static ColorMatrix RotateZ(ColorMatrix mx0, float rs, float rc) {
			ColorMatrix mx1;
			mx1 = new ColorMatrix(
				new float[][]{new float[]{rc, rs, 0, 0, 0},
					new float[]{-rs, rc, 0, 0, 0},
					new float[]{0, 0, 1, 0, 0},
					new float[]{0, 0, 0, 1, 0},
					new float[]{0, 0, 0, 0, 1}});
			
			return Multiply(mx0, mx1);
		}

		
		/// <summary>
		/// Adds brightness to R, G and B through the translation row on the 0-1 scale GDI+ uses, so
		/// 0.1 raises a 255-scale channel by about 25. Because Multiply puts the new matrix on the
		/// left, this step acts on a pixel before the steps already in mx0.
		/// </summary>
		public static ColorMatrix SetBrightness(ColorMatrix mx0, float brightness) {
			ColorMatrix mx1;
			mx1 = new ColorMatrix(
									new float[][]{new float[]{1, 0, 0, 0, 0},
										new float[]{0, 1, 0, 0, 0},
										new float[]{0, 0, 1, 0, 0},
										new float[]{0, 0, 0, 1, 0},
										new float[]{brightness, brightness, brightness, 0, 1}});
			
			return Multiply(mx0, mx1);
		}

		/// <summary>
		/// Blends each channel between the pixel's weighted grey and its own value. With sat = 1
		/// the matrix is identity, and with sat = 0 every output channel equals 0.3086R + 0.6094G +
		/// 0.0820B. With sat = 0.5 the red-to-red entry a is 0.5*0.3086 + 0.5 = 0.6543. Values
		/// above 1 push colors away from grey.
		/// </summary>
		public static ColorMatrix Saturate(ColorMatrix mx0, float sat) {
			float a = (1.0f - sat) * RLUM + sat;
			float b = (1.0f - sat) * RLUM;
			float c = (1.0f - sat) * RLUM;
			float d = (1.0f - sat) * GLUM;
			float e = (1.0f - sat) * GLUM + sat;
			float f = (1.0f - sat) * GLUM;
			float g = (1.0f - sat) * BLUM;
			float h = (1.0f - sat) * BLUM;
			float i = (1.0f - sat) * BLUM + sat;

			ColorMatrix mx1;
			mx1 = new ColorMatrix(
									new float[][]{new float[]{a, b, c, 0, 0},
										new float[]{d, e, f, 0, 0},
										new float[]{g, h, i, 0, 0},
										new float[]{0, 0, 0, 1, 0},
										new float[]{0, 0, 0, 0, 1}});
			return Multiply(mx0, mx1);
		}

		// Multiply two matrices.
		public static ColorMatrix Multiply(ColorMatrix f1, ColorMatrix f2) {
			// Computes result = f2 times f1: entry [x, y] sums f2[x, z] * f1[z, y]. GDI+ applies a
			// ColorMatrix to a row vector, so a pixel passes through f2 first and f1 second. Every
			// helper passes its new step as f2, and every entry of the identity start value is
			// overwritten.
			ColorMatrix result = new ColorMatrix();

			int size = 5;
			float[] column = new float[5];
			for (int y=0; y < 5; y++) {
				// Get the current column.
				for (int x=0; x < 5; x++) {
					column[x] = f1[x, y];
				}

				// Perform the multiplication on each element in the column.
				for (int x=0; x < 5; x++) {
					float sum = 0;
					for (int z=0; z < size; z++) {
						sum += f2[x, z] * column[z];
					}
					result[x, y] = sum;
				}
			}
			return result;
		}
		/// <summary>
		/// The offsets sit in the alpha input row, not the last row, so each is multiplied by the
		/// pixel's alpha before being added. An opaque pixel gets the full roffset, and aoffset
		/// replaces the alpha scale, making output alpha equal alpha * aoffset.
		/// </summary>
		public static ColorMatrix OffsetARGB(ColorMatrix mx0, float aoffset, float roffset, float goffset, float boffset) {
			ColorMatrix mx1;
			mx1 = new ColorMatrix(
									new float[][]{new float[]{1, 0, 0, 0, 0},
										new float[]{0, 1, 0, 0, 0},
										new float[]{0, 0, 1, 0, 0},
										new float[]{roffset, goffset, boffset, aoffset, 0},
										new float[]{0, 0, 0, 0, 1}});
			
			return Multiply(mx0, mx1);
		}
		/// <summary>
		/// Scales R, G and B by contrast and adds 0.001 to each, so for contrast 1.2 a channel at
		/// 0.5 becomes 0.601. Scaling is around zero, not mid-grey, so values above 1 also
		/// brighten.
		/// </summary>
		public static ColorMatrix SetContrast(ColorMatrix mx0, float contrast) {
			ColorMatrix mx1;
			mx1 = new ColorMatrix(
									new float[][]{new float[]{contrast, 0, 0, 0, 0},
										new float[]{0, contrast, 0, 0, 0},
										new float[]{0, 0, contrast, 0, 0},
										new float[]{0, 0, 0, 1, 0},
										new float[]{0.001f, 0.001f, 0.001f, 0f, 1}});
			
			return Multiply(mx0, mx1);
		}

		/// <summary>
		/// Returns a new bitmap that the caller owns; orig is only read. The copy is drawn over
		/// again through a matrix that sets the saturation of color and rotates hue by hue degrees
		/// about Z.
		/// </summary>
		public static Bitmap FastColorizeBitmap(Bitmap orig, Color color, float br, float con, float hue) {

			Bitmap bmp = new Bitmap(orig);
			Graphics g = Graphics.FromImage(bmp);
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			ImageAttributes imageAttributes = new ImageAttributes();
			// Pixels whose R, G and B all lie between 200 and 255 are treated as transparent
			// during the draw, so those areas keep the copy's original pixels.
			imageAttributes.SetColorKey(Color.FromArgb(200, 200, 200), Color.White, ColorAdjustType.Bitmap);

			ColorMatrix mxInc = new ColorMatrix();

			// Starting matrix: identity plus 0.001 added to every channel, alpha included.
			mxInc = new ColorMatrix(new float[][]{new float[]{1, 0, 0, 0, 0},
			new float[]{0, 1, 0, 0, 0},
			new float[]{0, 0, 1, 0, 0},
			new float[]{0, 0, 0, 1, 0},
			new float[]{0.001f, 0.001f, 0.001f, 0.001f, 1}});

			mxInc = Saturate(mxInc, color.GetSaturation());
			// The rotation is added after the saturation step, so in pixel order the rotation acts
			// first and the saturation after it.
			mxInc = SimpleHueRotateZ(mxInc, hue);

			imageAttributes.SetColorMatrix(mxInc, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			// The destination rectangle matches the source size, so nothing is scaled, and drawn
			// pixels are composited over the copy instead of replacing it.
			g.DrawImage(orig, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttributes);

			g.Dispose();

			return bmp;
		}

		/// <summary>
		/// Like the overload with an explicit hue, but the rotation angle is color.GetHue() (0-360
		/// degrees) and the turn is about Y.
		/// </summary>
		public static Bitmap FastColorizeBitmap(Bitmap orig, Color color, float br, float con) {
			Bitmap bmp = new Bitmap(orig);
			Graphics g = Graphics.FromImage(bmp);

			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorKey(Color.FromArgb(200, 200, 200), Color.White, ColorAdjustType.Bitmap);

			ColorMatrix mxInc = new ColorMatrix();

			mxInc = new ColorMatrix(new float[][]{new float[]{1, 0, 0, 0, 0},
			new float[]{0, 1, 0, 0, 0},
			new float[]{0, 0, 1, 0, 0},
			new float[]{0, 0, 0, 1, 0},
			new float[]{0.001f, 0.001f, 0.001f, 0.001f, 1}});

			mxInc = Saturate(mxInc, color.GetSaturation());
			mxInc = SimpleHueRotateY(mxInc, color.GetHue());
			// Forces the blue-to-blue coefficient back to 1, overwriting whatever value the
			// saturation and rotation produced.
			mxInc.Matrix22 = 1.0f;

			imageAttributes.SetColorMatrix(mxInc, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
			g.DrawImage(orig, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imageAttributes);

			g.Dispose();

			return bmp;
		}

		/// <summary>
		/// Recolors bmp in place and returns the same instance, or null if any exception is thrown.
		/// Each visible pixel that is not near white takes the hue and saturation of color and
		/// keeps its alpha. Its new lightness is its own HSL lightness times color.GetBrightness().
		/// </summary>
		public unsafe static Bitmap ColorizeBitmap(Bitmap bmp, Color color) {
			uint* uintCurRow;

			try {
				// Locked as 32bpp ARGB, each pixel reads as one uint with alpha in the top byte,
				// then red, green and blue.
				BitmapData bmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

				//for 32bpp pixformat, 4 bytes/pixel
				byte tagR = 0;
				byte tagG = 0;
				byte tagB = 0;

				// cInc holds color as packed HSL: R is hue, G saturation, B lightness, each 0-255.
				Color cInc = RGBtoHSL(color);
				Color inColor = Color.Empty;
				

				// GetBrightness returns 0-1, so with br = 0.5 a pixel of lightness 200 is written
				// at 100.
				float br = color.GetBrightness();

				int pixelCount = bmp.Width * bmp.Height;

				// The loop treats the locked rows as one run of Width * Height uints starting at
				// Scan0.
				uintCurRow = (uint*)bmData.Scan0;

				for (int uintRow = 0; (uintRow < pixelCount); uintRow++) {
					if (((uintCurRow[uintRow] >> 24) != 0))
					{
						tagR = (byte)(uintCurRow[uintRow] >> 16);
						tagG = (byte)(uintCurRow[uintRow] >> 8);
						tagB = (byte)(uintCurRow[uintRow]);
						// Pixels with all three channels at 240 or more stay unchanged, as do
						// fully transparent pixels in the check above.
						if (!(tagR >= 240 && tagG >= 240 && tagB >= 240))
						{
							inColor = RGBtoHSL(tagR, tagG, tagB);
							inColor = HSLtoRGB(cInc.R, cInc.G, (byte)(br * inColor.B));

							// The mask keeps the original alpha byte, and the new R, G and B are
							// packed beneath it.
							uintCurRow[uintRow] = (uintCurRow[uintRow] & 0xFF000000) +
								((uint)(inColor.R) << 16) +
								((uint)(inColor.G) << 8) +
								inColor.B;
						}
					}
				}

				bmp.UnlockBits(bmData);
				return bmp;
			}
			catch (Exception lException) {
				return null;
			}
		}
		
		/// <summary>
		/// Converts RGB to HSL in integer arithmetic on a 0-255 scale and returns an opaque Color
		/// with R = hue, G = saturation, B = lightness. Each division adds half its divisor first,
		/// so it rounds to nearest. Pure red (255, 0, 0) gives lightness 128, saturation 255 and
		/// hue 0.
		/// </summary>
		public static Color RGBtoHSL(byte R, byte G, byte B)
		{
			byte hue, luminance, saturation;

			//get r, g, b maxima, minimum

			byte RGBMax = Math.Max(Math.Max(R, G), B);
			// Lightness below is the rounded mean of max and min: max 200, min 100 gives (300*255
			// + 255) / 510 = 150.
			byte RGBMin = Math.Min(Math.Min(R, G), B);

			//luminance is grey
			luminance = (byte)(((RGBMax + RGBMin) * HSLMAX + RGBMAX) / (2 * RGBMAX));

			// Grey input gets saturation 0 and the UNDEFINED hue; HSLtoRGB ignores hue when
			// saturation is 0.
			if (RGBMax == RGBMin)    //no color, only grey
			{
				saturation = 0;
				hue = UNDEFINED;
			}
			else
			{

				//if >50% grey, saturation is full scale
				if (luminance <= (HSLMAX / 2))
				{
					// Saturation is the max-min spread over max+min in the dark half, or over
					// 510-max-min in the light half, scaled to 255.
					saturation =
					  (byte)(((RGBMax - RGBMin) * HSLMAX + (RGBMax + RGBMin) / 2) /
					  (RGBMax + RGBMin));
				}
				else
				{
					// For max 200, min 100 (lightness 150): (25500 + 105) / 210 = 121.
					saturation =
					  (byte)(((RGBMax - RGBMin) * HSLMAX + (2 * RGBMAX - RGBMax - RGBMin) / 2) /
					  (2 * RGBMAX - RGBMax - RGBMin));
				}

				ushort Rdelta;
				ushort Gdelta;
				ushort Bdelta;

				// Each delta is how far a channel sits below the max, scaled to one sixth of the
				// hue range (255 / 6 = 42 in integer math).
				Rdelta =
				  (ushort)(((RGBMax - R) * (HSLMAX / 6) + (RGBMax - RGBMin) / 2) /
				  (RGBMax - RGBMin));
				Gdelta =
				  (ushort)(((RGBMax - G) * (HSLMAX / 6) + (RGBMax - RGBMin) / 2) /
				  (RGBMax - RGBMin));
				Bdelta =
				  (ushort)(((RGBMax - B) * (HSLMAX / 6) + (RGBMax - RGBMin) / 2) /
				  (RGBMax - RGBMin));

				// Hue starts at 0, 85 or 170 for a red, green or blue maximum and shifts by a
				// delta difference. A negative result wraps modulo 256 in the byte cast, so
				// red-max colors leaning toward blue land near the top of the range.
				if (R == RGBMax)
				{
					hue = (byte)(Bdelta - Gdelta);
				}
				else if (G == RGBMax)
				{
					hue = (byte)((HSLMAX / 3) + Rdelta - Bdelta);
				}
				else // B == cMax
				{
					hue = (byte)(((2 * HSLMAX) / 3 + Gdelta - Rdelta));
				}

				if (hue > HSLMAX)
				{
					hue -= HSLMAX;
				}
			}
			Color c = Color.FromArgb(hue, saturation, luminance);

			return c;
		}


		/// <summary>
		/// Same conversion as the byte overload, reading R, G and B from the Color and ignoring its
		/// alpha.
		/// </summary>
		public static Color RGBtoHSL(Color lRGBColor)
		{
			//get the Red Green Blue (RGB) values from the Color structure

			byte R = lRGBColor.R;
			byte G = lRGBColor.G;
			byte B = lRGBColor.B;

			byte hue, luminance, saturation;

			//get r, g, b maxima, minimum

			byte RGBMax = Math.Max(Math.Max(R, G), B);
			byte RGBMin = Math.Min(Math.Min(R, G), B);

			//luminance is grey
			luminance = (byte)(((RGBMax + RGBMin) * HSLMAX + RGBMAX) / (2 * RGBMAX));

			if (RGBMax == RGBMin)    //no color, only grey
			{
				saturation = 0;
				hue = UNDEFINED;
			}
			else
			{

				//if >50% grey, saturation is full scale
				if (luminance <= (HSLMAX / 2))
				{
					saturation =
					  (byte)(((RGBMax - RGBMin) * HSLMAX + (RGBMax + RGBMin) / 2) /
					  (RGBMax + RGBMin));
				}
				else
				{
					saturation =
					  (byte)(((RGBMax - RGBMin) * HSLMAX + (2 * RGBMAX - RGBMax - RGBMin) / 2) /
					  (2 * RGBMAX - RGBMax - RGBMin));
				}

				ushort Rdelta;
				ushort Gdelta;
				ushort Bdelta;

				Rdelta =
				  (ushort)(((RGBMax - R) * (HSLMAX / 6) + (RGBMax - RGBMin) / 2) /
				  (RGBMax - RGBMin));
				Gdelta =
				  (ushort)(((RGBMax - G) * (HSLMAX / 6) + (RGBMax - RGBMin) / 2) /
				  (RGBMax - RGBMin));
				Bdelta =
				  (ushort)(((RGBMax - B) * (HSLMAX / 6) + (RGBMax - RGBMin) / 2) /
				  (RGBMax - RGBMin));

				if (R == RGBMax)
				{
					hue = (byte)(Bdelta - Gdelta);
				}
				else if (G == RGBMax)
				{
					hue = (byte)((HSLMAX / 3) + Rdelta - Bdelta);
				}
				else // B == cMax
				{
					hue = (byte)(((2 * HSLMAX) / 3 + Gdelta - Rdelta));
				}

				if (hue > HSLMAX)
				{
					hue -= HSLMAX;
				}
			}
			Color c = Color.FromArgb(hue, saturation, luminance);

			return c;
		}


		/// <summary>
		/// Inverse of RGBtoHSL: takes hue, saturation and lightness in R, G, B, scales hue to
		/// degrees and the others to 0-1, and returns an opaque RGB Color. Channels are truncated,
		/// not rounded, when cast to byte.
		/// </summary>
		public static Color HSLtoRGB(byte R, byte G, byte B)
		{
			float H = R * 360f / 255f;
			float S = G / 255f;
			float L = B / 255f;

			float fM2;
			float fM1;

			// fM2 and fM1 are the upper and lower channel levels; their mean is L, and their
			// spread grows with S.
			if (L <= 0.5)
			{
				fM2 = L * (1 + S);
			}
			else
			{
				fM2 = L + S - L * S;
			}

			fM1 = 2 * L - fM2;

			byte Red, Green, Blue;

			if (S == 0)
			{
				Blue = Green = Red = (byte)(L * 255);
			}
			else
			{
				// Red samples the hue curve 120 degrees ahead and blue 120 behind. For H = 0, S =
				// 1, red reads the flat top (fM2 = 1, so 255), while green and blue read fM1,
				// which is near 0.
				Red = (byte)(HueToRGB(fM1, fM2, H + 120) * 255);
				Green = (byte)(HueToRGB(fM1, fM2, H) * 255);
				Blue = (byte)(HueToRGB(fM1, fM2, H - 120) * 255);
			}
			Color c = Color.FromArgb(Red, Green, Blue);
			
			return c;
		}


		/// <summary>
		/// Piecewise-linear hue curve: from n1 it ramps to n2 over 0-60 degrees, stays at n2 up to
		/// 180, and ramps back to n1 by 240. A single wrap brings the plus or minus 120 offsets
		/// from HSLtoRGB back into 0-360. Hue exactly 360 falls through to n1, matching hue 0.
		/// </summary>
		public static float HueToRGB(float n1, float n2, float hue)
		{
			if (hue > 360)
			{
				hue -= 360;
			}
			else if (hue < 0)
			{
				hue += 360;
			}

			if (hue < 60)
			{
				return n1 + (n2 - n1) * hue / 60;
			}
			else if (hue < 180)
			{
				return n2;
			}
			else if (hue < 240)
			{
				return n1 + (n2 - n1) * (240 - hue) / 60;
			}

			return n1;
		}


		/// <summary>
		/// Same as the byte overload, reading hue, saturation and lightness from the Color's R, G
		/// and B.
		/// </summary>
		public static Color HSLtoRGB(Color lHSLColor)
		{
			//Range should be:
			//  H: 0-255 (Hue)
			//	S: 0-255 (Saturation)
			//	L: 0-255 (Luminance)

			byte R = lHSLColor.R;
			byte G = lHSLColor.G;
			byte B = lHSLColor.B;

			float H = R * 360f / 255f;
			float S = G / 255f;
			float L = B / 255f;

			float fM2;
			float fM1;

			if (L <= 0.5)
			{
				fM2 = L * (1 + S);
			}
			else
			{
				fM2 = L + S - L * S;
			}

			fM1 = 2 * L - fM2;

			byte Red, Green, Blue;

			if (S == 0)
			{
				Blue = Green = Red = (byte)(L * 255);
			}
			else
			{
				Red = (byte)(HueToRGB(fM1, fM2, H + 120) * 255);
				Green = (byte)(HueToRGB(fM1, fM2, H) * 255);
				Blue = (byte)(HueToRGB(fM1, fM2, H - 120) * 255);
			}
			Color c = Color.FromArgb(Red, Green, Blue);
			
			return c;
		}

		/// <summary>
		/// Unpacks Y, U, V from R, G, B with U and V centered on 128, and approximately inverts
		/// RGBtoYUV(Color): 1.403 is about 1/0.713 and 1.770 about 1/0.565. A mid grey (128, 128,
		/// 128) gives 128 on all channels.
		/// </summary>
		public static Color YUVtoRGB(Color lYUVColor)
		{
			float Y = lYUVColor.R;
			float U = lYUVColor.G - 128;
			float V = lYUVColor.B - 128;

			//convert to RGB
			float R = Y + 1.403f * V;
			float G = Y - 0.344f * U - 0.714f * V;
			float B = Y + 1.770f * U;
				
			//clip to RGB range
			R = Math.Min(255f, Math.Max(0.0f, R));
			G = Math.Min(255f, Math.Max(0.0f, G));
			B = Math.Min(255f, Math.Max(0.0f, B));

			return Color.FromArgb((byte)R, (byte)G, (byte)B);
		}

		/// <summary>
		/// Exact inverse of the out-parameter RGBtoYUV before clamping: from Y = 0.3R + 0.6G +
		/// 0.1B, U = B - Y and V = R - Y, solving gives G = Y - U/6 - V/2. Inputs are clamped first
		/// and each output is clamped to 0-255.
		/// </summary>
		public static Color YUVtoRGB(float Y, float U, float V)
		{
			//convert to RGB
			Y = Math.Max(0, Math.Min(Y, 255));
			U = Math.Max(-255, Math.Min(U, 255));
			V = Math.Max(-255, Math.Min(V, 255));

			float R = Math.Min(255, Math.Max(Y + V, 0));
			float G = Math.Min(255, Math.Max(Y - 0.166667f * U - .5f * V, 0));
			float B = Math.Min(255, Math.Max(Y + U, 0));

			return Color.FromArgb((byte)R, (byte)G, (byte)B);
		}

		/// <summary>
		/// Uses the 0.299/0.587/0.114 luma weights, scales the color differences and offsets them
		/// by 128 to fit a byte. Y, U and V are then clamped to 0-255 and packed into R, G, B.
		/// </summary>
		public static Color RGBtoYUV(Color lRGBColor)
		{
			float Y, U, V;
			float R = lRGBColor.R;
			float G = lRGBColor.G;
			float B = lRGBColor.B;

			Y = 0.299f * R + 0.587f * G + 0.114f * B;
			U = (B - Y) * 0.565f + 128f;
			V = (R - Y) * 0.713f + 128f;
			
			Y = Math.Min(255, Math.Max(0, Y));
			U = Math.Min(255, Math.Max(0, U));
			V = Math.Min(255, Math.Max(0, V));
			
			return Color.FromArgb((byte)Y, (byte)U, (byte)V);
		}

		/// <summary>
		/// Unscaled variant with rounded weights; U and V keep their sign and are not clamped. For
		/// 0-255 input, U stays within about plus or minus 230 and V within about plus or minus
		/// 179.
		/// </summary>
		public static void RGBtoYUV(Color c, out float Y, out float U, out float V)
		{
			float R = c.R;
			float G = c.G;
			float B = c.B;

			Y = + .3f * R + .6f * G + .1f * B;
			U = B - Y;
			V = R - Y;
		}
    }
}
