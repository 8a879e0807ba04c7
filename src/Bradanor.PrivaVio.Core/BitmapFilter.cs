using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Filters that change a bitmap in place: blur, sharpen, random jitter and a minimum filter.
	/// Each returns false when the bitmap could not be processed.
	/// </summary>
	public class BitmapFilter
	{
		#region Filters
		/// <summary>
		/// A 3x3 Gaussian blur of all four channels; the centre pixel counts weight times, its
		/// side neighbours twice and its corners once.
		/// </summary>
		public static bool GaussianBlur(Bitmap bmp, int weight)
		{
			int[] kernel = new int[] { 1, 2, 1, 2, weight, 2, 1, 2, 1 };
			return Convolute(bmp, kernel, weight + 12, true);
		}

		/// <summary>
		/// A 3x3 sharpen of the colour channels: the centre counts weight times and each side
		/// neighbour is taken off twice.
		/// </summary>
		public static bool Sharpen(Bitmap bmp, int weight)
		{
			int[] kernel = new int[] { 0, -2, 0, -2, weight, -2, 0, -2, 0 };
			return Convolute(bmp, kernel, weight - 8, false);
		}

		/// <summary>
		/// Moves every pixel to a random place at most degree pixels away in each direction.
		/// </summary>
		public static bool RandomJitter(Bitmap bmp, int degree)
		{
			if (bmp == null)
				return false;
			int[] src = ReadPixels(bmp);
			int[] dst = new int[src.Length];
			int w = bmp.Width;
			int h = bmp.Height;
			Random rnd = new Random();
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					int sx = Clamp(x + rnd.Next(-degree, degree + 1), w);
					int sy = Clamp(y + rnd.Next(-degree, degree + 1), h);
					dst[y * w + x] = src[sy * w + sx];
				}
			}
			WritePixels(bmp, dst);
			return true;
		}

		/// <summary>
		/// Gives each colour channel of each pixel the smallest value found in the size x size
		/// square around it (alpha is kept).
		/// </summary>
		public static bool MinFilter(Bitmap bmp, int size)
		{
			if (bmp == null || size < 1)
				return false;
			int[] src = ReadPixels(bmp);
			int[] dst = new int[src.Length];
			int w = bmp.Width;
			int h = bmp.Height;
			int half = size / 2;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					int r = 255, g = 255, b = 255;
					for (int j = y - half; j <= y + half; j++)
					{
						for (int i = x - half; i <= x + half; i++)
						{
							int p = src[Clamp(j, h) * w + Clamp(i, w)];
							r = Math.Min(r, (p >> 16) & 0xFF);
							g = Math.Min(g, (p >> 8) & 0xFF);
							b = Math.Min(b, p & 0xFF);
						}
					}
					dst[y * w + x] = (src[y * w + x] & unchecked((int)0xFF000000)) | (r << 16) | (g << 8) | b;
				}
			}
			WritePixels(bmp, dst);
			return true;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Applies a 3x3 kernel (row by row) divided by factor; edge pixels repeat the border.
		/// Alpha is filtered too when withAlpha is set, kept otherwise.
		/// </summary>
		private static bool Convolute(Bitmap bmp, int[] kernel, int factor, bool withAlpha)
		{
			if (bmp == null || factor == 0)
				return false;
			int[] src = ReadPixels(bmp);
			int[] dst = new int[src.Length];
			int w = bmp.Width;
			int h = bmp.Height;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					int a = 0, r = 0, g = 0, b = 0;
					for (int k = 0; k < 9; k++)
					{
						int p = src[Clamp(y + k / 3 - 1, h) * w + Clamp(x + k % 3 - 1, w)];
						a += ((p >> 24) & 0xFF) * kernel[k];
						r += ((p >> 16) & 0xFF) * kernel[k];
						g += ((p >> 8) & 0xFF) * kernel[k];
						b += (p & 0xFF) * kernel[k];
					}
					int alpha = withAlpha ? Limit(a / factor) : (src[y * w + x] >> 24) & 0xFF;
					dst[y * w + x] = (alpha << 24) | (Limit(r / factor) << 16) | (Limit(g / factor) << 8) | Limit(b / factor);
				}
			}
			WritePixels(bmp, dst);
			return true;
		}

		private static int Clamp(int v, int count)
		{
			return v < 0 ? 0 : (v >= count ? count - 1 : v);
		}

		private static int Limit(int v)
		{
			return v < 0 ? 0 : (v > 255 ? 255 : v);
		}

		/// <summary>
		/// The pixels as 32 bit ARGB values, row after row.
		/// </summary>
		private static int[] ReadPixels(Bitmap bmp)
		{
			int[] pixels = new int[bmp.Width * bmp.Height];
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			try
			{
				for (int y = 0; y < bmp.Height; y++)
					System.Runtime.InteropServices.Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), pixels, y * bmp.Width, bmp.Width);
			}
			finally
			{
				bmp.UnlockBits(data);
			}
			return pixels;
		}

		private static void WritePixels(Bitmap bmp, int[] pixels)
		{
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			try
			{
				for (int y = 0; y < bmp.Height; y++)
					System.Runtime.InteropServices.Marshal.Copy(pixels, y * bmp.Width, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), bmp.Width);
			}
			finally
			{
				bmp.UnlockBits(data);
			}
		}
		#endregion
	}
}
