/*
 * Tests bitmap filters, the shadow and thumbnail helpers and a rounded region against known
 * pixels. Most cases start from Square, a 20 by 20 picture with a square of another colour, so
 * flat areas and edges sit at fixed spots.
 */
using System.Drawing;
using Bradanor.PrivaVio.Core;
using Xunit;

namespace PrivaVio.Tests.Core
{
	public class DrawingRuleTests
	{
		private static Bitmap Square(Color back, Color front)
		{
			Bitmap bmp = new Bitmap(20, 20);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(back);
				// The front square covers pixels 5 to 14 on both axes, so (10,10) is deep inside,
				// (5,10) is on its left edge and (1,1) is background.
				g.FillRectangle(new SolidBrush(front), 5, 5, 10, 10);
			}
			return bmp;
		}

		[Fact]
		public void FiltersKeepFlatAreasAndWorkOnEdges()
		{
			Bitmap blur = Square(Color.White, Color.Black);
			Assert.True(BitmapFilter.GaussianBlur(blur, 4));
			Assert.Equal(Color.White.ToArgb(), blur.GetPixel(1, 1).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), blur.GetPixel(10, 10).ToArgb());
			// Pixel (5,10) has both colours near it, so after blurring its red lies strictly
			// between black and white.
			Assert.InRange(blur.GetPixel(5, 10).R, 1, 254);
			// The Blur effect as made, with no intensity set, blurs once.
			Bitmap effect = new Bradanor.PrivaVio.Effects.Blur(null).Transform(Square(Color.White, Color.Black));
			Assert.InRange(effect.GetPixel(5, 10).R, 1, 254);

			Bitmap sharp = Square(Color.Gray, Color.Gray);
			Assert.True(BitmapFilter.Sharpen(sharp, 13));
			Assert.Equal(Color.Gray.ToArgb(), sharp.GetPixel(10, 10).ToArgb());

			Bitmap min = Square(Color.White, Color.Black);
			Assert.True(BitmapFilter.MinFilter(min, 3));
			// With size 3 the black grows by one pixel: (4,10) turns black and (3,10) stays white.
			Assert.Equal(Color.Black.ToArgb(), min.GetPixel(4, 10).ToArgb());
			Assert.Equal(Color.White.ToArgb(), min.GetPixel(3, 10).ToArgb());
		}

		[Fact]
		public void ShadowIsBlackWithScaledAlpha()
		{
			Bitmap shadow = DrawHelper.GetShadowImage(Square(Color.Transparent, Color.Red), 100);
			Assert.Equal(Color.FromArgb(100, 0, 0, 0), shadow.GetPixel(10, 10));
			Assert.Equal(0, shadow.GetPixel(1, 1).A);
		}

		[Fact]
		public void ResampledThumbKeepsProportionsPlainThumbStretches()
		{
			Bitmap wide = new Bitmap(200, 100);
			// Scaling 200 by 100 to fit 50 by 50 uses a factor of 0.25, giving 50 by 25.
			Assert.Equal(new Size(50, 25), DrawHelper.GetResampleThumb(wide, new Size(50, 50)).Size);
			Assert.Equal(new Size(50, 50), DrawHelper.GetThumb(wide, new Size(50, 50)).Size);
		}

		[Fact]
		public void RoundRegionLeavesTheCornersOutUnderMono()
		{
			Region rgn = Region.FromHrgn(NativeMethods.CreateRoundRectRgn(0, 0, 100, 50, 20, 20));
			Assert.True(rgn.IsVisible(50, 25));
			Assert.True(rgn.IsVisible(50, 1));
			// The corner ellipses are 20 by 20, so (1,1) falls in a cut corner while (50,1) on the
			// top edge stays inside.
			Assert.False(rgn.IsVisible(1, 1));
		}
	}
}
