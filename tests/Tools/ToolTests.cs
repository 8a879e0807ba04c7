/*
 * Checks each drawing tool by setting it up from a new slider's values, as the tools panel does,
 * then driving the work area's non-public mouse handlers by reflection and reading back pixels of
 * the layer's picture. xUnit builds a new instance for each test. The constructor therefore gives
 * every test a fresh staged data folder and a 400 x 300 work area whose active base layer is a 200
 * x 160 picture, red on the left half and blue on the right. At turns picture pixels into screen
 * points, Drag and Mouse send the press, moves and release, and Pixel reads the result.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Tools;
using Xunit;

namespace PrivaVio.Tests.Tools
{
	/// <summary>
	/// Each tool set up from its slider as ToolsPanel does it, then used with the mouse on a work
	/// area holding a photo (left half red, right half blue) with its contours.
	/// </summary>
	public class ToolTests
	{
		private string m_dir;
		private WorkArea m_wa;
		private ToolsManager m_manager;

		public ToolTests()
		{
			m_dir = TestData.Install();
			m_wa = new WorkArea();
			m_wa.Size = new Size(400, 300);
			m_wa.AddLayer(Picture("photo", 200, 160, Color.Red, Color.Blue), false);
			// Tools work on the active layer, so the photo starts active; the no-active-layer test
			// clears this with a click beside the photo.
			m_wa.ActiveLayer = m_wa.BaseLayer;
			m_manager = new ToolsManager(new Container());
		}

		/// <summary>
		/// Writes a PNG into the staged folder. The right half starts at width / 2 and is width -
		/// width / 2 wide, so an odd width still fills every column: for width 201, red covers 0 to
		/// 99 and the right colour is 101 wide from 100. Passing one colour twice gives a plain
		/// picture.
		/// </summary>
		private string Picture(string name, int width, int height, Color left, Color right)
		{
			string file = Path.Combine(m_dir, name + ".png");
			using (Bitmap bmp = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(left);
				g.FillRectangle(new SolidBrush(right), width / 2, 0, width - width / 2, height);
				bmp.Save(file, ImageFormat.Png);
			}
			return file;
		}

		/// <summary>
		/// The screen point over pixel (x, y) of the layer's picture.
		/// </summary>
		private Point At(Layer layer, int x, int y)
		{
			RectangleF r = m_wa.ToScreen(layer.DisplayRectangle);
			Image img = layer.PaintImage;
			// Aims at the pixel's centre (x + 0.5) scaled from picture to screen size. With the
			// layer shown at X 100 and 400 wide for a 200-wide picture, pixel 30 maps to 100 +
			// 30.5 * 2 = 161. A negative x or y lands beside the picture.
			return Point.Round(new PointF(r.X + (x + 0.5f) * r.Width / img.Width, r.Y + (y + 0.5f) * r.Height / img.Height));
		}

		/// <summary>
		/// Presses the left button at the first point, moves through the others and lets go.
		/// </summary>
		private void Drag(params Point[] points)
		{
			// A single point gives a press and release in the same place, which is a click.
			Mouse("Down", points[0]);
			for (int i = 1; i < points.Length; i++)
				Mouse("Move", points[i]);
			Mouse("Up", points[points.Length - 1]);
		}

		private void Mouse(string what, Point pt)
		{
			// Invoke runs the handler at once on the test thread, so no window needs to be shown
			// or messages pumped.
			typeof(WorkArea).GetMethod("OnMouse" + what, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(m_wa, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
		}

		private Color Pixel(Layer layer, int x, int y)
		{
			return ((Bitmap)layer.PaintImage).GetPixel(x, y);
		}

		/// <summary>
		/// A brush stroke along y 80 from x 30 to 60, in the slider's size, intensity and transparency.
		/// </summary>
		private void PaintGreen()
		{
			BrushSlider slider = new BrushSlider();
			slider.SelectedColor = Color.Lime;
			m_manager.CurrentTool = Tool.Brush;
			Bradanor.PrivaVio.Tools.Brush brush = (Bradanor.PrivaVio.Tools.Brush)m_manager.ToolObject;
			brush.Radius = slider.PenWidth;
			// The slider's Intensivity is a percentage, so 50 would become a SolidRadius of 0.5.
			brush.SolidRadius = slider.Intensivity / 100f;
			brush.CurrentColor = slider.SelectedColor;
			brush.PenTransparency = (byte)slider.PenTransparency;
			// The stroke runs along row 80 from x 30 to 60, inside the red half, which ends at x
			// 99.
			Drag(At(m_wa.BaseLayer, 30, 80), At(m_wa.BaseLayer, 45, 80), At(m_wa.BaseLayer, 60, 80));
		}

		[Fact]
		public void BrushPaintsItsColourAlongTheStrokeOnly()
		{
			PaintGreen();
			Color painted = Pixel(m_wa.BaseLayer, 45, 80);
			// The limits accept a blend of lime over red rather than an exact colour; the pixels
			// away from the stroke must stay exact.
			Assert.True(painted.G > 100 && painted.R < 200, painted.ToString());
			Assert.Equal(Color.Red.ToArgb(), Pixel(m_wa.BaseLayer, 45, 20).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), Pixel(m_wa.BaseLayer, 150, 80).ToArgb());
		}

		[Fact]
		public void EraserClearsThePartUnderTheStroke()
		{
			m_wa.AddLayer(Picture("part", 60, 60, Color.Lime, Color.Lime), true);
			Layer part = m_wa.ActiveLayer;
			PenSlider slider = new PenSlider();
			slider.PenWidth = 20;
			m_manager.CurrentTool = Tool.Cleaner;
			Cleaner cleaner = (Cleaner)m_manager.ToolObject;
			cleaner.SolidRadius = slider.Intensivity / 100f;
			cleaner.Radius = slider.PenWidth;
			Drag(At(part, 10, 30), At(part, 30, 30), At(part, 50, 30));

			Assert.InRange(Pixel(part, 30, 30).A, 0, 64);
			// Row 5 is 25 rows from the stroke line, beyond the pen width of 20 whether it is
			// taken as a width or a radius, so it stays opaque.
			Assert.Equal(255, Pixel(part, 30, 5).A);
		}

		/// <summary>
		/// A click beside the photo leaves no layer active; the eraser then pressed on the photo
		/// erases nothing.
		/// </summary>
		[Fact]
		public void EraserWithNoLayerActiveLeavesThePhoto()
		{
			Drag(At(m_wa.BaseLayer, -20, -20));
			Assert.False(m_wa.HasActiveLayer);
			m_manager.CurrentTool = Tool.Cleaner;
			Drag(At(m_wa.BaseLayer, 30, 80), At(m_wa.BaseLayer, 50, 80));

			Assert.Equal(255, Pixel(m_wa.BaseLayer, 40, 80).A);
		}

		[Fact]
		public void MakeupEraserBringsTheFaceBackUnderItsStroke()
		{
			PaintGreen();
			PenSlider slider = new PenSlider();
			slider.PenWidth = 10;
			m_manager.CurrentTool = Tool.MakeupCleaner;
			MakeupCleaner smartErasor = (MakeupCleaner)m_manager.ToolObject;
			smartErasor.SolidRadius = slider.Intensivity / 100f;
			smartErasor.Radius = slider.PenWidth;
			// The vertical stroke at x 55 crosses the green line. At x 38, 17 pixels away, the
			// paint must survive.
			Drag(At(m_wa.BaseLayer, 55, 70), At(m_wa.BaseLayer, 55, 90));

			Color restored = Pixel(m_wa.BaseLayer, 55, 80);
			Assert.True(restored.R > 200 && restored.G < 60, restored.ToString());
			Assert.True(Pixel(m_wa.BaseLayer, 38, 80).G > 100);
		}

		[Fact]
		public void ColorizerTintsTheStrokeKeepingItsLightness()
		{
			ColorizerSlider slider = new ColorizerSlider();
			slider.SelectedColor = Color.Lime;
			m_manager.CurrentTool = Tool.Colorizer;
			Colorizer colorizer = (Colorizer)m_manager.ToolObject;
			colorizer.Fade = slider.Fade;
			colorizer.Radius = slider.Radius;
			colorizer.CurrentColor = slider.SelectedColor;
			// Tints down the blue half at x 150; x 190, 40 pixels away, must keep its blue
			// exactly.
			Drag(At(m_wa.BaseLayer, 150, 40), At(m_wa.BaseLayer, 150, 120));

			Color tinted = Pixel(m_wa.BaseLayer, 150, 80);
			Assert.True(tinted.G > 200 && tinted.B < 60, tinted.ToString());
			Assert.Equal(Color.Blue.ToArgb(), Pixel(m_wa.BaseLayer, 190, 80).ToArgb());
		}

		[Fact]
		public void HairColorizerColoursTheFirstShadeOfTheMask()
		{
			Layer hair = m_wa.BaseLayer;
			hair.MaskImage = Image.FromFile(Picture("mask", 200, 160, Color.Transparent, Color.Red));
			m_manager.CurrentTool = Tool.ColorizeHair;
			hair.GetDuplicatePaintImage = (Image)hair.PaintImage.Clone();

			HairColorizeProperty shades = new HairColorizeProperty();
			shades.InsertColors(Color.Yellow, Color.Empty, Color.Empty);
			shades.InsertTransparents(0, 0, 0);
			shades.InsertPalleteNames("", "", "");
			shades.InsertColorNames("", "", "");
			ColorizerHair colorizerHair = (ColorizerHair)m_manager.ToolObject;
			colorizerHair.SetLayer = hair;
			// No mouse input is sent: the asserts show the colouring happens on this assignment.
			// Only the mask's red right half turns to the single yellow shade, and the transparent
			// left half keeps its red.
			colorizerHair.Data = new OnValueChangeEvent(shades);

			Assert.Equal(Color.Red.ToArgb(), Pixel(hair, 50, 80).ToArgb());
			Assert.Equal(Color.Yellow.ToArgb(), Pixel(hair, 150, 80).ToArgb());
		}

		[Fact]
		public void SparkleScattersLightDotsAlongTheStroke()
		{
			ShineSlider slider = new ShineSlider();
			slider.SelectedColor = Color.White;
			m_manager.CurrentTool = Tool.Shiner;
			Shiner shiner = (Shiner)m_manager.ToolObject;
			shiner.Size = slider.Lenght;
			shiner.Intension = slider.Intension;
			shiner.SelectedColor = slider.SelectedColor;
			Drag(At(m_wa.BaseLayer, 120, 80), At(m_wa.BaseLayer, 150, 80), At(m_wa.BaseLayer, 180, 80));

			int lit = 0;
			// The blue half has no red, so any pixel in x 100 to 199 with R above 0 is a dot. Each
			// dot must lie within 12 rows of the stroke row 80.
			for (int y = 0; y < 160; y++)
				for (int x = 100; x < 200; x++)
					if (Pixel(m_wa.BaseLayer, x, y).R > 0)
					{
						Assert.InRange(y, 80 - 12, 80 + 12);
						lit++;
					}
			Assert.True(lit > 0);
		}

		[Fact]
		public void DropperPicksTheColourUnderTheMouseUntilReleased()
		{
			List<string> picks = new List<string>();
			m_manager.ToolPropertyChanged += delegate(object sender, ToolChangedEventArgs args)
			{
				Dropper dropper = (Dropper)args.ToolObject;
				picks.Add(dropper.DropperStarted + " " + dropper.Color.Name);
			};
			m_manager.CurrentTool = Tool.Dropper;
			Drag(At(m_wa.BaseLayer, 150, 80), At(m_wa.BaseLayer, 50, 80));

			// Pressing on blue gives ff0000ff, the move onto red gives ffff0000, and the release
			// reports DropperStarted False with the last colour.
			Assert.Equal(new string[] { "True ff0000ff", "True ffff0000", "False ffff0000" }, picks.ToArray());
		}

		[Fact]
		public void RotateDialogTurnsTheActiveLayerAQuarter()
		{
			RotateDlg dlg = new RotateDlg();
			// Checking the radio turns the layer at once, without any confirm button. The 200 x
			// 160 picture becomes 160 x 200, with the red left half now in the top rows.
			dlg.Show();
			((RadioButton)dlg.Controls.Find("btn90", true)[0]).Checked = true;

			Layer photo = m_wa.BaseLayer;
			Assert.Equal(Tool.Rotator, m_manager.CurrentTool);
			Assert.Equal(new Size(160, 200), photo.PaintImage.Size);
			Assert.Equal(Color.Red.ToArgb(), Pixel(photo, 80, 30).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), Pixel(photo, 80, 170).ToArgb());
			dlg.Close();
		}

		[Fact]
		public void CropKeepsThePartOfThePhotoInTheCropBox()
		{
			Layer photo = m_wa.BaseLayer;
			m_wa.SelectedCropBox(true);
			// Mouse is called rather than Drag so the crop box starts one pixel left of the
			// picture. Croping is then applied by hand with the box from GetCropSize.
			Mouse("Down", At(photo, -1, 80));
			Mouse("Move", At(photo, 99, 80));
			Mouse("Up", At(photo, 99, 80));

			photo.PaintImage = new Crop().Croping(photo.PaintImage, m_wa.GetCropSize());
			Assert.Equal(new Size(100, 160), photo.PaintImage.Size);
			Assert.Equal(Color.Blue.ToArgb(), Pixel(photo, 2, 2).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), Pixel(photo, 97, 157).ToArgb());
		}
	}
}
