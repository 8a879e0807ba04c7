/*
 * Recolors the selected area of a layer. The layer's mask image picks pixels by which of its color
 * channels is strong, and up to three colors are painted into separate overlay bitmaps that are
 * then drawn over a copy of the paint image. Setting Data copies the colors, their alpha offsets
 * and the count, then calls Update. Update passes the mask, a clone of PaintImage and the
 * duplicate paint image to ColorizeHairMethod, and stores the result as the new PaintImage. Update
 * reads actLayer directly, so SetLayer has to supply a layer before Data is set.
 */
using Bradanor.PrivaVio;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Bradanor.PrivaVio.Tools
{
	public class ColorizerHair : MouseTool, IToolApplicator, IDisposable
	{
		/// <summary>
		/// Signed offsets, one per color, that SmartTransparency adds to an overlay's alpha; a
		/// negative offset is subtracted instead.
		/// </summary>
		private Int32 alphaValue1 = 0, alphaValue2 = 0, alphaValue3 = 0;
        /// <summary>
        /// The second color is applied when this is above 0 and the third when it is above 1; it
        /// stays -1 until Data is first set.
        /// </summary>
        private Int32 count = -1;
        /// <summary>
        /// Color.Empty turns off that color's pass in ColorizeHairMethod.
        /// </summary>
        private Color color1 = Color.Empty, color2 = Color.Empty, color3 = Color.Empty;
		/// <summary>
		/// Overlays from the last colorize; each call replaces them, and Dispose releases them.
		/// </summary>
		private Bitmap mask1 = null, mask2 = null, mask3 = null;
		private Layer actLayer = null;

		public ColorizerHair()
		{
			Initialize();
		}

		public EventArgs Data
		{
			set
			{
                // The cast throws InvalidCastException for any other EventArgs type; the layer is
                // recolored as soon as the values are copied.
                OnValueChangeEvent data = (OnValueChangeEvent)value;

                color1 = data.color1.GetColor;
                alphaValue1 = data.color1.GetAlpha;
                color2 = data.color2.GetColor;
                alphaValue2 = data.color2.GetAlpha;
                color3 = data.color3.GetColor;
                alphaValue3 = data.color3.GetAlpha;
                count = data.GetCount;

				Update();
			}
		}

		public Layer SetLayer
		{
			set
			{
				actLayer = value;
			}
		}

		protected void Initialize()
		{

			mask1 = null;
            mask2 = null;
            mask3 = null;
        }

		private unsafe Image ColorizeHairMethod(Bitmap sourseMask, Bitmap sourseImage, Bitmap bak)
		{
			// The clone of bak is returned only when the mask or the image is null; every other
			// path returns sourseImage.
			Image res = bak.Clone() as Image;
			if (sourseMask != null && sourseImage != null)
			{
				if (sourseMask.Size == sourseImage.Size)
				{
					// The three output bitmaps replace the fields after the earlier ones are
					// disposed.
					Dispose();
					// Bitmap(int, int) is 32-bit ARGB and starts fully transparent, so overlay
					// pixels that match no test add nothing when drawn.
					mask1 = new Bitmap(sourseMask.Width, sourseMask.Height);
					mask2 = new Bitmap(sourseMask.Width, sourseMask.Height);
					mask3 = new Bitmap(sourseMask.Width, sourseMask.Height);

					try
					{
						Rectangle imageBounds = new Rectangle(0, 0, sourseMask.Width, sourseMask.Height);
						BitmapData maskData = sourseMask.LockBits(imageBounds, ImageLockMode.ReadOnly,
							sourseMask.PixelFormat);
						BitmapData imageData = sourseImage.LockBits(imageBounds, ImageLockMode.ReadOnly,
							sourseImage.PixelFormat);
						BitmapData colorMask = mask1.LockBits(imageBounds, ImageLockMode.WriteOnly,
							mask1.PixelFormat);
						BitmapData colorMask2 = mask2.LockBits(imageBounds, ImageLockMode.WriteOnly,
							mask2.PixelFormat);
						BitmapData colorMask3 = mask3.LockBits(imageBounds, ImageLockMode.WriteOnly,
							mask3.PixelFormat);

						// Offsets x*4 through x*4+3 read blue, green, red and alpha, so both
						// source bitmaps are treated as 32-bit BGRA.
						Byte* ptrFirstPixel = (Byte*)maskData.Scan0.ToPointer();
						Byte* ptrFirstImagePixel = (Byte*)imageData.Scan0.ToPointer();
						Byte* ptrFirstColorPixel = (Byte*)colorMask.Scan0.ToPointer();
						Byte* ptrFirstColorPixel2 = (Byte*)colorMask2.Scan0.ToPointer();
						Byte* ptrFirstColorPixel3 = (Byte*)colorMask3.Scan0.ToPointer();

						Byte* currentLinePtr,
							currentLinePtr1,
							currentColPtr2, currentColPtr3, currentColPtr;//бежит по Y
						for (int y = 0; y < maskData.Height; y++)
						{
							currentLinePtr = ptrFirstPixel + y * maskData.Stride;
							currentLinePtr1 = ptrFirstImagePixel + y * imageData.Stride;
							currentColPtr2 = ptrFirstColorPixel + y * colorMask.Stride;
							currentColPtr3 = ptrFirstColorPixel2 + y * colorMask2.Stride;
							currentColPtr = ptrFirstColorPixel3 + y * colorMask3.Stride;

							for (int x = 0; x < maskData.Width; x++)
							{
								// First color: red at least 30, blue and green at most 140, inside
								// the selection (mask alpha above 0) and over image alpha of at
								// least 30. A mask pixel with R 200, G 90, B 60, A 255 over image
								// alpha 255 qualifies and gets color1 with the mask's alpha.
								if (color1 != Color.Empty &&
									currentLinePtr[x * 4 + 2] >= 30 &&  //R
									currentLinePtr[x * 4] <= 140 &&  //B
									currentLinePtr[x * 4 + 1] <= 140 &&   //G
									currentLinePtr[x * 4 + 3] > 0 && //A маска выделения != 0
									currentLinePtr1[x * 4 + 3] >= 30) // M


								{
									currentColPtr2[(Int32)((Double)x * 4)] = color1.B;
									currentColPtr2[(Int32)((Double)x * 4 + 1)] = color1.G;
									currentColPtr2[(Int32)((Double)x * 4 + 2)] = color1.R;
									currentColPtr2[(Int32)((Double)x * 4 + 3)] = currentLinePtr[(Int32)((Double)x * 4 + 3)];
								}

								// Same test with green as the strong channel, applied only when
								// count is above 0.
								if (count > 0 && color2 != Color.Empty &&
									currentLinePtr[x * 4 + 1] >= 30 &&  //G
									currentLinePtr[x * 4] <= 140 &&  // B
									currentLinePtr[x * 4 + 2] <= 140 &&   // R
									currentLinePtr[x * 4 + 3] > 0 && // Alpha М>0
									currentLinePtr1[x * 4 + 3] >= 30)
								{
									currentColPtr3[(Int32)((Double)x * 4)] = color2.B;
									currentColPtr3[(Int32)((Double)x * 4 + 1)] = color2.G;
									currentColPtr3[(Int32)((Double)x * 4 + 2)] = color2.R;
									currentColPtr3[(Int32)((Double)x * 4 + 3)] = currentLinePtr[(Int32)((Double)x * 4 + 3)];
								}
								// Blue is the strong channel here and count must be above 1; a
								// pixel can match two tests when both strong channels fall between
								// 30 and 140.
								if (count > 1 && color3 != Color.Empty &&
                               currentLinePtr[x * 4] >= 30 &&  //B
                               currentLinePtr[x * 4 + 1] <= 140 &&  // G
                               currentLinePtr[x * 4 + 2] <= 140 &&   // R
                               currentLinePtr[x * 4 + 3] > 0 && // Alpha М>0
                               currentLinePtr1[x * 4 + 3] >= 30)
								{
									currentColPtr[(Int32)((Double)x * 4)] = color3.B;
									currentColPtr[(Int32)((Double)x * 4 + 1)] = color3.G;
									currentColPtr[(Int32)((Double)x * 4 + 2)] = color3.R;
									currentColPtr[(Int32)((Double)x * 4 + 3)] = currentLinePtr[(Int32)((Double)x * 4 + 3)];
								}
							}
						}
						mask1.UnlockBits(colorMask);

						mask2.UnlockBits(colorMask2);

						mask3.UnlockBits(colorMask3);
						sourseImage.UnlockBits(imageData);
						sourseMask.UnlockBits(maskData);
						// Keeps the raw overlays so they can be disposed once SmartTransparency
						// returns adjusted clones.
						Bitmap fresh1 = mask1, fresh2 = mask2, fresh3 = mask3;
						mask1 = SmartTransparency(mask1.Clone() as Bitmap, imageBounds, alphaValue1);
						// With count 1 or less, mask3 is not adjusted and keeps its raw bitmap,
						// which is why fresh3 is disposed only when it was replaced.
						if (count > 1)
						{
							mask2 = SmartTransparency(mask2.Clone() as Bitmap, imageBounds, alphaValue2);
							mask3 = SmartTransparency(mask3.Clone() as Bitmap, imageBounds, alphaValue3);
						}
						else
							mask2 = SmartTransparency(mask2.Clone() as Bitmap, imageBounds, alphaValue2);
						fresh1.Dispose();
						fresh2.Dispose();
						if (fresh3 != mask3)
							fresh3.Dispose();


						// Overlays are drawn onto sourseImage, which Update passes as a clone of
						// PaintImage, so the layer changes only through the returned image.
						Graphics graph = Graphics.FromImage(sourseImage);
						graph.SmoothingMode = SmoothingMode.HighQuality;
						graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
						graph.CompositingQuality = CompositingQuality.HighQuality;
						graph.DrawImage(mask1, 0, 0, sourseImage.Width, sourseImage.Height);
						if (count > 1)
						{
							graph.DrawImage(mask2, 0, 0, sourseImage.Width, sourseImage.Height);
							graph.DrawImage(mask3, 0, 0, sourseImage.Width, sourseImage.Height);
						}
						else
							graph.DrawImage(mask2, 0, 0, sourseImage.Width, sourseImage.Height);
					}
					catch
					{
						// On any failure the layer mask is set back to the mask passed in, and
						// sourseImage is returned as it stands.
						WorkArea.Instance.ActiveLayer.MaskImage = sourseMask;
					}
				}
				else
				{
					// When the sizes differ, the active layer's mask is cleared, a warning is
					// shown and the image is returned unchanged.
					WorkArea.Instance.ActiveLayer.MaskImage = null;
					MessageShower.ShowWarningOK(XmlNodes.Settings_Mask_DimensionsError);
				}
				return sourseImage;
			}
			return res;

		}

		/// <summary>
		/// Метод наложения полупрозрачной маски
		/// </summary> 
		private unsafe Bitmap SmartTransparency(Bitmap mask, Rectangle rect, Int32 alphaValue)
		{
			// Works in place on the bitmap it is given, which ColorizeHairMethod passes as a
			// clone, and returns that same bitmap.
			BitmapData maskData = mask.LockBits(rect, ImageLockMode.WriteOnly, mask.PixelFormat);
			Byte* ptrFirstMaskPixel = (Byte*)maskData.Scan0.ToPointer();

			Byte* currentLinePtr;
			for (int y = 0; y < maskData.Height; y++)
			{
				currentLinePtr = ptrFirstMaskPixel + y * maskData.Stride;

				for (int x = 0; x < maskData.Width; x++)
				{
					// Fully transparent pixels are skipped. A non-negative offset raises alpha,
					// capped at 255, only where alpha is already 15 or more; a negative offset
					// lowers it, floored at 0. Alpha 200 with +80 gives 255, 10 with +80 stays 10,
					// and 50 with -80 gives 0.
					if (currentLinePtr[(Int32)((Double)x * 4 + 3)] > 0)
					{
						if (alphaValue >= 0)
						{
							if (currentLinePtr[(Int32)((Double)x * 4 + 3)] >= 15)
							{
								if (currentLinePtr[(Int32)((Double)x * 4 + 3)] + alphaValue <= 255)
									currentLinePtr[(Int32)((Double)x * 4 + 3)] = (Byte)(currentLinePtr[(Int32)((Double)x * 4 + 3)] + alphaValue);
								else
									currentLinePtr[(Int32)((Double)x * 4 + 3)] = 255;

							}
						}
						else
						{
							if (currentLinePtr[(Int32)((Double)x * 4 + 3)] - Math.Abs(alphaValue) >= 0)
								currentLinePtr[(Int32)((Double)x * 4 + 3)] = (Byte)(currentLinePtr[(Int32)((Double)x * 4 + 3)] - Math.Abs(alphaValue));
							else
								currentLinePtr[(Int32)((Double)x * 4 + 3)] = 0;
						}
					}
				}
			}
			mask.UnlockBits(maskData);
			return mask;
		}

		public void Update()
		{

            // Nothing happens unless the layer has both a mask and a base image; the duplicate
            // paint image serves as the fallback bak.
            if (actLayer.MaskImage != null && actLayer.BaseImage != null)
                actLayer.PaintImage = ColorizeHairMethod(actLayer.MaskImage as Bitmap,
                    actLayer.PaintImage.Clone() as Bitmap, actLayer.GetDuplicatePaintImage as Bitmap);
		}

		/// <summary>
		/// The fields still point at the disposed bitmaps afterwards; ColorizeHairMethod calls this
		/// just before assigning new ones.
		/// </summary>
		public void Dispose()
		{
			if (mask1 != null)
				mask1.Dispose();
			if (mask2 != null)
				mask2.Dispose();
			if (mask3 != null)
				mask3.Dispose();
		}
	}
}
