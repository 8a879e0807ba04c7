/*
 * Tests that drive a WorkArea through its public members: a photo and a part added as layers, undo
 * and redo of a move, z-order changes, a project saved and loaded again, layers flattened into one
 * bitmap, the face contour template that comes with a new photo, and the mapping between zoom and
 * screen. The helpers Photo and EyePart write their input files into the directory that
 * TestData.Install returns. Centre reduces a contour to the middle of its bounds, so the eye-bound
 * test can compare where the part sits with where the contours are. Each test builds its own
 * WorkArea, so the tests share no state.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.Core
{
	public class WorkAreaTests
	{
		/// <summary>
		/// A one-colour photo file.
		/// </summary>
		private static string Photo(string dir, int width, int height, Color color)
		{
			// The colour's name is part of the file name, so photos of different colours in one
			// test get their own files, while a second photo of the same colour would overwrite
			// the first.
			string file = Path.Combine(dir, "photo" + color.Name + ".png");
			using (Bitmap bmp = new Bitmap(width, height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(color);
				// The file is saved inside the using blocks, before the bitmap is disposed; PNG
				// keeps the exact colour, which the tests compare by ToArgb.
				bmp.Save(file, ImageFormat.Png);
			}
			return file;
		}

		/// <summary>
		/// A 40x20 blue glasses part bound to the eyes (eye centres at x 10 and 30, line y 10),
		/// saved by the program's own Layer.SaveAsPart from a work area without contours.
		/// </summary>
		private static string EyePart(string dir)
		{
			Layer layer = new Layer(new WorkArea(true));
			Bitmap bmp = new Bitmap(40, 20);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(Color.Blue);
			layer.BaseImage = bmp;
			layer.PaintImage = bmp.Clone() as Image;
			// At scale 1 the display rectangle matches the 40x20 bitmap, so the binding points
			// below are in part pixels, with the eye centres 20 apart.
			layer.DisplayRectangle = new RectangleF(0, 0, 40, 20);
			SPartInfo info = new SPartInfo((int)EpiTypes.PitGlasses);
			info.level_type = (int)BindingType.Eyes;
			info.level_x1 = 10;
			info.level_x2 = 30;
			info.level_y = 10;
			layer.PartInfo = info;
			string file = Path.Combine(dir, "glasses.hmp");
			Assert.True(layer.SaveAsPart(file));
			return file;
		}

		/// <summary>
		/// Middle of the bounds that GetPointsBound gives for the points; for example, bounds of
		/// (8, 4, 10, 6) give (13, 7).
		/// </summary>
		private static PointF Centre(PointF[] pts)
		{
			RectangleF r = DrawHelper.GetPointsBound(pts, 0.35f);
			return new PointF(r.Left + r.Width / 2, r.Top + r.Height / 2);
		}

		[Fact]
		public void PhotoAndPartBecomeLayersAndThePartSitsOnTheEyes()
		{
			string dir = TestData.Install();
			WorkArea wa = new WorkArea();
			// The photo added with false becomes BaseLayer, and the part added with true becomes
			// ActiveLayer.
			wa.AddLayer(Photo(dir, 200, 160, Color.Red), false);
			wa.AddLayer(EyePart(dir), true);

			Layer part = wa.ActiveLayer;
			Assert.Same(wa.BaseLayer, wa.Layers[0]);
			Assert.Same(part, wa.Layers[1]);
			Assert.Equal(2, wa.Layers.Count);
			// Items holds more than the layers (the contour outlines too), and the part must come
			// after the base layer in it.
			Assert.True(wa.Items.IndexOf(part) > wa.Items.IndexOf(wa.BaseLayer));
			Assert.Equal((int)BindingType.Eyes, part.PartInfo.level_type);

			PointF left = Centre((PointF[])wa.WorkAreaInfo.Contours["LeftEye"]);
			PointF right = Centre((PointF[])wa.WorkAreaInfo.Contours["RightEye"]);
			// The part's eye centres are 30 - 10 = 20 apart, so the photo's eye distance divided
			// by 20 is the part's scale; for eye centres at x 80 and 120 the scale is 2, and the
			// part is expected at left 80 - 10 * 2 = 60 with width 40 * 2 = 80.
			float scale = (right.X - left.X) / 20;
			Assert.Equal(left.X - 10 * scale, part.DisplayRectangle.Left, 2);
			Assert.Equal(40 * scale, part.DisplayRectangle.Width, 2);
			Assert.True(wa.CheckLayerAsFavourite("Glasses"));
		}

		/// <summary>
		/// A part saved anew from another image moves that image among the replaced templates,
		/// also over an older image of the same name there.
		/// </summary>
		[Fact]
		public void PartSavedFromAnotherImageMovesItAmongTheReplacedTemplates()
		{
			string dir = TestData.Install();
			// The data location is pointed at the test directory, so the "Replaced Templates"
			// folder is expected under it.
			HMHelper.DataLocationInReg = dir;
			Directory.CreateDirectory(Path.Combine(dir, "Data/My Parts"));
			WorkArea wa = new WorkArea();
			wa.AddLayer(Photo(dir, 200, 160, Color.Red), false);
			wa.AddLayer(EyePart(dir), true);
			string image = Photo(dir, 40, 20, Color.Green);
			string kept = Path.Combine(Path.Combine(dir, "Replaced Templates"), Path.GetFileName(image));
			Directory.CreateDirectory(Path.GetDirectoryName(kept));
			// The text file is not a valid image, so the Bitmap opened below can only load once
			// the green image has replaced it.
			File.WriteAllText(kept, "older");

			Assert.True(wa.ActiveLayer.SaveAsPart(Path.Combine(dir, "green.hmp"), image));
			Assert.False(File.Exists(image));
			using (Bitmap moved = new Bitmap(kept))
				Assert.Equal(Color.Green.ToArgb(), moved.GetPixel(0, 0).ToArgb());
		}

		[Fact]
		public void MovedLayerComesBackOnUndoAndGoesAgainOnRedo()
		{
			string dir = TestData.Install();
			WorkArea wa = new WorkArea();
			wa.AddLayer(Photo(dir, 100, 80, Color.Red), false);
			Layer photo = wa.BaseLayer;
			PointF start = photo.Location;
			Assert.False(wa.CanUndo);

			// AddUndo is called before the move, and Undo is expected to bring back the location
			// as it was at that call.
			wa.AddUndo();
			photo.Move(15, -5);
			Assert.True(wa.CanUndo);

			wa.Undo();
			Assert.Equal(start, photo.Location);
			Assert.True(wa.CanRedo);
			wa.Redo();
			Assert.Equal(new PointF(start.X + 15, start.Y - 5), photo.Location);

			// With no active layer, CanUndo is expected to be false even though the undo step
			// recorded above remains.
			wa.ActiveLayer = null;
			Assert.False(wa.CanUndo);
		}

		[Fact]
		public void ZOrderMovesKeepTheOthersInTheirOrder()
		{
			string dir = TestData.Install();
			WorkArea wa = new WorkArea();
			wa.AddLayer(Photo(dir, 100, 80, Color.Red), false);
			wa.AddLayer(Photo(dir, 10, 10, Color.Blue), true);
			wa.AddLayer(Photo(dir, 10, 10, Color.Green), true);
			// With the outlines removed, the three layers are left as the work area's items for
			// the z-order moves.
			wa.RemoveItems(typeof(Outline));
			Layer photo = wa.Layers[0], blue = wa.Layers[1], green = wa.Layers[2];

			// Index 0 is the back. The trace runs [photo, blue, green], then photo to the front
			// [blue, green, photo], then one back [blue, photo, green], then green to the back
			// [green, blue, photo], then green one forward [blue, green, photo].
			wa.BringToFront(photo);
			Assert.Equal(new Layer[] { blue, green, photo }, Order(wa));
			wa.SendToBackOnePosition(photo);
			Assert.Equal(new Layer[] { blue, photo, green }, Order(wa));
			wa.SendToBack(green);
			Assert.Equal(new Layer[] { green, blue, photo }, Order(wa));
			wa.BringToFrontOnePosition(green);
			Assert.Equal(new Layer[] { blue, green, photo }, Order(wa));
			wa.Layers.Move(photo, 0);
			Assert.Equal(new Layer[] { photo, blue, green }, Order(wa));
			Assert.Same(photo, wa.BaseLayer);
		}

		/// <summary>
		/// Expects at least three layers; with fewer, the indexer fails.
		/// </summary>
		private static Layer[] Order(WorkArea wa)
		{
			return new Layer[] { wa.Layers[0], wa.Layers[1], wa.Layers[2] };
		}

		[Fact]
		public void SavedProjectComesBackWithLayersSnapshotContoursAndProfile()
		{
			string dir = TestData.Install();
			string file = Path.Combine(dir, "face.hpr");
			WorkArea wa = new WorkArea();
			wa.AddLayer(Photo(dir, 200, 160, Color.Red), false);
			wa.AddLayer(EyePart(dir), true);
			wa.ActiveLayer.Shadow = true;
			wa.UserProfile[UserParameter.Color_type] = 2;
			wa.UpdateWorkAreaInfo(true);
			// The snapshot is a clone of the info just refreshed, so the saved project holds one
			// snapshot with both layers, which the checks after loading expect.
			wa.WorkAreaInfo.AddSnapShot((WorkAreaInfo)wa.WorkAreaInfo.Clone(false));
			// The face contour and the part's rectangle are taken before saving, so they can be
			// compared with the loaded project.
			PointF[] face = (PointF[])wa.WorkAreaInfo.Contours["Face"];
			RectangleF part = wa.ActiveLayer.DisplayRectangle;
			Assert.True(wa.SaveProject(file, true));
			Assert.False(wa.IsModified);

			WorkArea loaded = new WorkArea();
			bool projectLoaded = false;
			// The handler is attached before LoadProject, because the event is expected to be
			// raised during the load.
			loaded.ProjectLoaded += delegate { projectLoaded = true; };
			Assert.True(loaded.LoadProject(file));
			Assert.True(projectLoaded);
			// After loading, Items holds just the two layers, unlike after AddLayer, which adds
			// the outlines too.
			Assert.Equal(2, loaded.Items.Count);
			Assert.Equal(new Size(200, 160), loaded.BaseLayer.PaintImage.Size);
			Layer glasses = loaded.Layers[1];
			Assert.Equal(part, glasses.DisplayRectangle);
			Assert.Equal((int)BindingType.Eyes, glasses.PartInfo.level_type);
			Assert.Equal(30, glasses.PartInfo.level_x2);
			Assert.True(glasses.Shadow);
			Assert.Equal(face, (PointF[])loaded.WorkAreaInfo.Contours["Face"]);
			Assert.True(loaded.ContoursAligned);
			Assert.True(loaded.HasUserProfile);
			// The profile value was set as the integer 2 and comes back as the string "2".
			Assert.Equal("2", loaded.UserProfile[UserParameter.Color_type]);
			ArrayList shots = loaded.WorkAreaInfo.GetSnapShots();
			Assert.Single(shots);
			Assert.Equal(2, ((WorkAreaInfo)shots[0]).LayInfos.Count);
			Assert.Equal(file, loaded.ProjectFileName);
			Assert.False(loaded.IsModified);
		}

		/// <summary>
		/// A dropped picture (24-bit, as a JPEG one is) coloured blue comes back from the saved
		/// project with its own red picture as the base image.
		/// </summary>
		[Fact]
		public void ColouredPictureKeepsItsBaseImageInTheProject()
		{
			string dir = TestData.Install();
			string file = Path.Combine(dir, "face.hpr");
			Bitmap bmp = new Bitmap(40, 30, PixelFormat.Format24bppRgb);
			using (Graphics g = Graphics.FromImage(bmp))
				g.Clear(Color.Red);
			WorkArea wa = new WorkArea();
			Layer picture = new Layer(wa);
			picture.BaseImage = bmp;
			picture.DisplayRectangle = new RectangleF(0, 0, 40, 30);
			wa.AddLayer(picture);
			// The colour is set after the layer is added; the test expects the saved base image to
			// stay red, and the ranges below allow a small difference from pure red.
			picture.ColorizedColor = Color.Blue;
			Assert.True(wa.SaveProject(file, false));

			WorkArea loaded = new WorkArea();
			Assert.True(loaded.LoadProject(file));
			Color baseColor = ((Bitmap)loaded.Layers[0].BaseImage).GetPixel(5, 5);
			Assert.InRange(baseColor.R, 240, 255);
			Assert.InRange(baseColor.B, 0, 20);
		}

		[Fact]
		public void FlatImageHoldsTheLayersInTheirOrder()
		{
			string dir = TestData.Install();
			WorkArea wa = new WorkArea();
			wa.AddLayer(Photo(dir, 40, 30, Color.Red), false);
			wa.AddLayer(Photo(dir, 10, 10, Color.Blue), true);
			wa.ActiveLayer.Location = new PointF(5, 0);

			// The flat image takes the base photo's 40x30 size; the blue layer added last is
			// active, and flattening only the selected items gives its own 10x10 size.
			Bitmap flat = (Bitmap)wa.CreateFlatImage();
			Assert.Equal(new Size(40, 30), flat.Size);
			Assert.Equal(Color.Red.ToArgb(), flat.GetPixel(5, 5).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), flat.GetPixel(30, 20).ToArgb());

			Bitmap selected = (Bitmap)wa.CreateFlatImageFromSelectedItems();
			Assert.Equal(new Size(10, 10), selected.Size);
			Assert.Equal(Color.Blue.ToArgb(), selected.GetPixel(5, 5).ToArgb());
		}

		[Fact]
		public void NewPhotoGetsTheContourTemplateForTheUserToCorrect()
		{
			string dir = TestData.Install();
			WorkArea wa = new WorkArea();
			string events = "";
			wa.FaceParsing += delegate { events += "parse "; };
			// The string records the order of the events and the value of ContoursAligned at the
			// moment parsing ends.
			wa.FaceParsingEnd += delegate { events += "end " + wa.ContoursAligned + " "; };
			wa.MarkFace += delegate { events += "mark"; };
			Assert.False(wa.ContoursAligned);

			wa.AddLayer(Photo(dir, 200, 160, Color.Red), false);
			Assert.Equal("parse end True mark", events);
			RectangleF photo = wa.BaseLayer.DisplayRectangle;
			Hashtable contours = wa.WorkAreaInfo.Contours;
			foreach (string name in new string[] { "Face", "Lips", "LeftEye", "RightEye", "LeftEyelid", "RightEyelid" })
				Assert.True(photo.Contains(DrawHelper.GetPointsBound((PointF[])contours[name], 0.5f)), name);
			Assert.True(Centre((PointF[])contours["LeftEye"]).X < Centre((PointF[])contours["RightEye"]).X);
			// Screen Y grows downwards, so the eyes must have a smaller Y than the lips.
			Assert.True(Centre((PointF[])contours["RightEye"]).Y < Centre((PointF[])contours["Lips"]).Y);
			// Six outline items beyond the layers, one for each contour checked above.
			Assert.Equal(6, wa.Items.Count - wa.Layers.Count);

			Outline lips = null;
			foreach (IWAObject obj in wa.Items)
				if (obj is Outline && ((Outline)obj).Name == "Lips")
					lips = (Outline)obj;
			float top = lips.DisplayRectangle.Y;
			// Moving the Lips outline is expected to shift the points in the same Contours table
			// taken above; a top of 50 becomes 54.
			lips.Move(0, 4);
			Assert.Equal(top + 4, DrawHelper.GetPointsBound((PointF[])contours["Lips"], 0.35f).Y, 3);

			wa.NewProject();
			Assert.False(wa.ContoursAligned);
			Assert.False(wa.HasObjects);
		}

		[Fact]
		public void CentredItemsSitInTheMiddleAndScreenPointsFollowTheZoom()
		{
			string dir = TestData.Install();
			WorkArea wa = new WorkArea();
			wa.Size = new Size(400, 300);
			wa.AddLayer(Photo(dir, 100, 80, Color.Red), false);
			wa.BaseLayer.Location = new PointF(300, 100);
			// At zoom 2 the 100x80 photo covers 200x160 screen pixels, and CenterItems replaces
			// the location set before it: (400 - 200) / 2 = 100 and (300 - 160) / 2 = 70.
			wa.Zoom = 2;
			wa.CenterItems();

			Assert.Equal(new RectangleF(100, 70, 200, 160), wa.ToScreen(wa.BaseLayer.DisplayRectangle));
			Assert.Equal(new PointF(350, 140), wa.FromScreen(wa.ToScreen(new PointF(350, 140))));
			// (110, 80) lies inside the photo's screen rectangle starting at x 100, and (90, 80)
			// lies left of it.
			Assert.Same(wa.BaseLayer, wa.LayerFromPoint(new Point(110, 80)));
			Assert.Null(wa.LayerFromPoint(new Point(90, 80)));
		}
	}
}
