using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Panels;
using PrivaVio.Tests.Gui;
using Xunit;
using Page = Bradanor.PrivaVio.Core.Panels;

namespace PrivaVio.Tests.Panels
{
	public class GroupsPanelTests
	{
		/// <summary>
		/// The groups page as PrivaVioWnd.IniPanels makes it (its one-argument constructor, page
		/// 6, localized, hidden), the sample photo on the work area and the data folder where the
		/// user once pointed the program (HMHelper.DataLocationInReg); then the page shown as the
		/// toolbar's Groups button shows it, which opens the hair tab on the female hairs.
		/// </summary>
		private static GroupsPanel Open(PageHost host)
		{
			HMHelper.DataLocationInReg = host.Dir;
			GroupsPanel panel = new GroupsPanel(host.WorkArea);
			host.Animation.Controls.Remove(host.Page(Page.Groups));
			host.Animation.Controls.Add(panel);
			host.Animation.Controls.SetChildIndex(panel, (int)Page.Groups);
			host.Pages[(int)Page.Groups] = panel;
			panel.Dock = DockStyle.Fill;
			panel.Visible = false;
			panel.Localize(Localizer.Instance);
			host.WorkArea.AddLayer(Path.Combine(host.Dir, "Data/ImageIn/SampleFace.jpg"), false);
			host.Go(Page.Groups);
			return panel;
		}

		private static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		private static void Tab(GroupsPanel panel, string page)
		{
			Find<CustomTabPage>(panel, page).PageButton.InvokeClick();
		}

		private static string Thumbs(ThumbView view)
		{
			string names = "";
			for (int i = 0; i < view.ThumbsCount; i++)
				names += view.GetItemHint(i) + ";";
			return names;
		}

		/// <summary>
		/// The user clicks the thumbnail at index.
		/// </summary>
		private static void ClickThumb(ThumbView view, int index)
		{
			UserInput.Click(view.Controls[0].Controls[index], new Point(20, 20), false);
		}

		/// <summary>
		/// On the make-up tab the user points at a region of a region picture and clicks; the
		/// named slider.
		/// </summary>
		private static Control ClickRegion(GroupsPanel panel, string picture, Point at, string slider)
		{
			ZoneSelector zone = Find<ZoneSelector>(panel, picture);
			UserInput.Send(zone, 0x200, 0, at);
			UserInput.Click(zone, at, false);
			return Find<Control>(panel, slider);
		}

		private static int Changed(Bitmap before, Bitmap after)
		{
			return Changed(before, after, new Rectangle(Point.Empty, before.Size));
		}

		private static int Changed(Bitmap before, Bitmap after, Rectangle within)
		{
			int changed = 0;
			// Every second pixel of the even rows and columns, whatever the rectangle.
			for (int y = within.Top + (within.Top & 1); y < within.Bottom; y += 2)
				for (int x = within.Left + (within.Left & 1); x < within.Right; x += 2)
					if (before.GetPixel(x, y) != after.GetPixel(x, y))
						changed++;
			return changed;
		}

		/// <summary>
		/// The user picks an entry of a list, which commits the choice.
		/// </summary>
		private static void Choose(ComboBox combo, object item)
		{
			combo.SelectedIndex = combo.Items.IndexOf(item);
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Where the centre of a contour of the part itself lands on the work area.
		/// </summary>
		private static PointF Lands(Layer part, string contour)
		{
			RectangleF c = DrawHelper.GetPointsBound((PointF[])part.PartInfo.Contours[contour], 0.35f);
			RectangleF r = part.DisplayRectangle;
			return new PointF(r.Left + (c.Left + c.Width / 2) * r.Width / part.BaseImage.Width, r.Top + (c.Top + c.Height / 2) * r.Height / part.BaseImage.Height);
		}

		private static PointF Centre(WorkArea wa, string contour)
		{
			RectangleF c = DrawHelper.GetPointsBound((PointF[])wa.WorkAreaInfo.Contours[contour], 0.35f);
			return new PointF(c.Left + c.Width / 2, c.Top + c.Height / 2);
		}

		/// <summary>
		/// A code that the activation dialog stored does not count without the licence library:
		/// the page lists the demo rows only.
		/// </summary>
		[Fact]
		public void CatalogueListsTheTrialRowsOfHairBeardsAndAccessories()
		{
			using (PageHost host = new PageHost())
			{
				Application.UserAppDataRegistry.SetValue("ActCode", "12345");
				GroupsPanel panel = Open(host);
				Application.UserAppDataRegistry.DeleteValue("ActCode");
				Assert.Equal("Hair: LongWavy;", Thumbs(panel.thumbView));
				Find<SkinButton>(panel, "maleHairBtn").InvokeClick();
				Assert.Equal("Hair: ShortCrop;Beard: FullBeard;", Thumbs(panel.thumbView));

				Tab(panel, "accessoriesPage");
				Assert.Equal("Glasses: RoundGlasses;", Thumbs(panel.accessView));
				Find<SkinButton>(panel, "hatsBtn").InvokeClick();
				Assert.Equal("Hat: Cap;", Thumbs(panel.accessView));
			}
		}

		/// <summary>
		/// After a male profile the groups page opens the hair tab on the male hairs.
		/// </summary>
		[Fact]
		public void HairTabFollowsTheProfilesGender()
		{
			using (PageHost host = new PageHost())
			{
				UserInput.Click(host.Find<Control>(Page.UPUSerName, "maleBtn"), new Point(5, 5), false);
				GroupsPanel panel = Open(host);
				Assert.Equal("Hair: ShortCrop;Beard: FullBeard;", Thumbs(panel.thumbView));
			}
		}

		/// <summary>
		/// A part is fitted by its own contours: its eye line and the centre of its lips land on
		/// the photo's.
		/// </summary>
		[Fact]
		public void ThumbnailClickPutsThePartOnTheFace()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				Tab(panel, "accessoriesPage");
				ClickThumb(panel.accessView, 0);

				Layer glasses = host.WorkArea.ActiveLayer;
				Assert.Equal(2, host.WorkArea.Layers.Count);
				Assert.Equal("RoundGlasses.hmp", glasses.LayerInfo.FileName);
				Assert.Equal((int)EpiTypes.PitGlasses, glasses.PartInfo.type);
				float eyes = (Centre(host.WorkArea, "LeftEye").Y + Centre(host.WorkArea, "RightEye").Y) / 2;
				Assert.Equal(eyes, (Lands(glasses, "LeftEye").Y + Lands(glasses, "RightEye").Y) / 2, 0);
				Assert.Equal(Centre(host.WorkArea, "Lips").X, Lands(glasses, "Lips").X, 0);
			}
		}

		/// <summary>
		/// The user picks the hair colour palette, then a colour: the hair layer takes it and
		/// its pixels change; Clear hair color takes it off again.
		/// </summary>
		[Fact]
		public void PaletteColourColoursTheHairLayer()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				ClickThumb(panel.thumbView, 0);
				Layer hair = host.WorkArea.ActiveLayer;
				Bitmap before = new Bitmap(hair.PaintImage);

				SkinCombo palettes = Find<SkinCombo>(panel, "hairPaletteCombo");
				palettes.SelectedIndex = palettes.Items.IndexOf("Hair colours");
				SkinCombo colours = Find<SkinCombo>(panel, "hairColorCombo");
				Assert.Equal(new object[] { "Copper", "Ash blond", "Plum" }, new object[] { colours.Items[0], colours.Items[1], colours.Items[2] });
				Choose(colours, "Ash blond");
				Assert.Equal(Color.FromArgb(200, 180, 140), hair.ColorizedColor);
				Assert.True(Changed(before, (Bitmap)hair.PaintImage) > 0);

				Find<SkinButton>(panel, "removeHairColorBtn").InvokeClick();
				Assert.Equal(Color.Empty, hair.ColorizedColor);
			}
		}

		/// <summary>
		/// Tune colors on a palette colour: the hue moved, Save color confirms and redraws the
		/// colour's swatch in the list in the tuned colour (the copper swatch turns green).
		/// </summary>
		[Fact]
		public void SaveColorConfirmsAndRedrawsTheSwatch()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				ClickThumb(panel.thumbView, 0);
				SkinCombo palettes = Find<SkinCombo>(panel, "hairPaletteCombo");
				palettes.SelectedIndex = palettes.Items.IndexOf("Hair colours");
				SkinCombo colours = Find<SkinCombo>(panel, "hairColorCombo");
				Choose(colours, "Copper");
				Color before = ((Bitmap)colours.ImageList.Images[0]).GetPixel(4, 12);

				Find<SkinButton>(panel, "colorTuneBtn").InvokeClick();
				Form dlg = host.OwnedForms[host.OwnedForms.Length - 1];
				SkinTrackBar hue = Find<SkinTrackBar>(dlg, "hueScroll");
				hue.Value = 80;
				typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(hue, new object[] { EventArgs.Empty });
				Find<SkinButton>(dlg, "SaveAsColorBtn").InvokeClick();

				Assert.Equal("The tuned colour is saved.", host.Messages[host.Messages.Count - 1]);
				Color after = ((Bitmap)colours.ImageList.Images[0]).GetPixel(4, 12);
				Assert.True(before.R > before.G, before.ToString());
				Assert.True(after.G > after.R, after.ToString());
				dlg.Close();
			}
		}

		/// <summary>
		/// On the make-up tab the user points at a region of a region picture (as the language
		/// file draws them) and clicks: that region's slider is shown.
		/// </summary>
		[Fact]
		public void MakeupRegionClickShowsItsSlider()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				Tab(panel, "makeupPage");
				object[,] regions = {
					{ "regionsBtn1", 32, 25, "eyebrowSlider" }, { "regionsBtn1", 32, 48, "eyeshadeSlider" },
					{ "regionsBtn1", 32, 62, "eyelinesSlider" }, { "regionsBtn1", 32, 82, "eyelashesSlider" },
					{ "regionsBtn2", 7, 64, "lipsOutlineSlider" }, { "regionsBtn2", 32, 66, "lipsSlider" },
					{ "regionsBtn3", 32, 40, "skinRenderSlider" }, { "regionsBtn3", 20, 72, "rougeSlider" } };
				for (int i = 0; i < regions.GetLength(0); i++)
				{
					Point at = new Point((int)regions[i, 1], (int)regions[i, 2]);
					Assert.True(ClickRegion(panel, (string)regions[i, 0], at, (string)regions[i, 3]).Visible, (string)regions[i, 3]);
				}
			}
		}

		/// <summary>
		/// The lashes region's slider, a form and a colour: the sample eyelash parts are drawn at
		/// both eyes (around each eye's contour, nowhere else), Apply keeps them, a second colour
		/// recolours them and Remove (No: all of it) takes them off.
		/// </summary>
		[Fact]
		public void LashesAreDrawnAtBothEyesRecolouredAndRemoved()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				Tab(panel, "makeupPage");
				Control lashes = ClickRegion(panel, "regionsBtn1", new Point(32, 82), "eyelashesSlider");
				Bitmap before = (Bitmap)host.WorkArea.CreateFlatImage();
				Find<SkinButton>(lashes, "form2Btn").InvokeClick();
				Choose(Find<ComboBox>(lashes, "colorCombo"), "Black");
				Find<SkinButton>(lashes, "applyBtn").InvokeClick();
				Bitmap black = (Bitmap)host.WorkArea.CreateFlatImage();
				Rectangle left = Around(host.WorkArea, "LeftEye"), right = Around(host.WorkArea, "RightEye");
				Assert.True(Changed(before, black, left) > 20);
				Assert.True(Changed(before, black, right) > 20);
				Assert.Equal(Changed(before, black), Changed(before, black, left) + Changed(before, black, right));

				Choose(Find<ComboBox>(lashes, "colorCombo"), "Brown");
				Bitmap brown = (Bitmap)host.WorkArea.CreateFlatImage();
				Assert.True(Changed(black, brown, left) > 20);
				Assert.True(Changed(black, brown, right) > 20);

				host.Answers.Enqueue(DialogResult.No);
				Find<SkinButton>(lashes, "removeBtn").InvokeClick();
				Assert.Equal(0, Changed(before, (Bitmap)host.WorkArea.CreateFlatImage()));
			}
		}

		/// <summary>
		/// An eye's contour bounds on the flat image, with room for lashes: half its height to
		/// the sides, its height above and below.
		/// </summary>
		private static Rectangle Around(WorkArea wa, string eye)
		{
			RectangleF r = DrawHelper.GetPointsBound((PointF[])wa.WorkAreaInfo.Contours[eye], 0.35f);
			r.Inflate(r.Height / 2, r.Height);
			r.Offset(-wa.BaseLayer.Left, -wa.BaseLayer.Top);
			return Rectangle.Round(r);
		}

		/// <summary>
		/// In trial (the licence library is missing here) the make-up panels list only the colours
		/// marked demo: the blush palette offers Peach and Rose, not Coral.
		/// </summary>
		[Fact]
		public void TrialMakeupListsOfferTheDemoColoursOnly()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				Tab(panel, "makeupPage");
				Control rouge = ClickRegion(panel, "regionsBtn3", new Point(20, 72), "rougeSlider");
				ComboBox palettes = Find<ComboBox>(rouge, "paletteCombo");
				Choose(palettes, palettes.Items[0]);
				ComboBox colours = Find<ComboBox>(rouge, "colorCombo");
				string names = "";
				foreach (object item in colours.Items)
					names += colours.GetItemText(item) + ";";
				Assert.Equal("Peach;Rose;", names);
			}
		}

		/// <summary>
		/// The sample hair fitted, then glasses: the tools page's make-up and hair colour tabs
		/// make the hair the active layer, and its multi-colour hair takes a palette colour: the
		/// hair's pixels change.
		/// </summary>
		[Fact]
		public void MultiColourHairColoursTheSampleHair()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				ClickThumb(panel.thumbView, 0);
				Layer hair = host.WorkArea.ActiveLayer;
				Bitmap before = new Bitmap(hair.PaintImage);
				Tab(panel, "accessoriesPage");
				ClickThumb(panel.accessView, 0);

				host.Go(Page.Tools);
				Control tools = host.Page(Page.Tools);
				foreach (string page in new string[] { "paintPage", "hairColorPage" })
				{
					Find<CustomTabPage>(tools, page).PageButton.InvokeClick();
					Assert.Same(hair, host.WorkArea.ActiveLayer);
					Assert.Single(host.WorkArea.ActiveObjects);
				}
				Find<SkinButton>(tools, "colorizeHairBtn").InvokeClick();
				Find<SkinCombo>(tools, "colorizerPaletteCombo").SelectedIndex = 0;
				Choose(Find<SkinCombo>(tools, "colorizerColorCombo"), "Copper");
				Assert.True(Changed(before, (Bitmap)hair.PaintImage) > 0);
			}
		}

		/// <summary>
		/// Apply filter opens the filter dialog: a face form narrows the female hairs; the name
		/// search finds a male hair group's part by its name.
		/// </summary>
		[Fact]
		public void FilterAndNameSearchNarrowTheThumbnails()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				Find<SkinButton>(panel, "applyFilterHairBtn").InvokeClick();
				PartFilterDlg dlg = (PartFilterDlg)host.OwnedForms[host.OwnedForms.Length - 1];
				SkinCombo faceForm = null;
				foreach (Control c in Find<Control>(dlg, "comboContainer").Controls)
					if (1.Equals(c.Tag))
						faceForm = (SkinCombo)c;
				Choose(faceForm, "Round");
				Assert.Equal("", Thumbs(panel.thumbView));
				Choose(faceForm, "Oval");
				Assert.Equal("LongWavy;", Thumbs(panel.thumbView));
				dlg.Close();

				Find<SkinButton>(panel, "maleHairBtn").InvokeClick();
				Find<SkinButton>(panel, "applyFilterHairBtn").InvokeClick();
				dlg = (PartFilterDlg)host.OwnedForms[host.OwnedForms.Length - 1];
				Find<CheckBox>(dlg, "skinCheckbox1").Checked = true;
				Find<Control>(dlg, "value_name").Text = "Beard";
				DateTime end = DateTime.Now.AddSeconds(5);
				while (Thumbs(panel.thumbView) != "Beard: FullBeard;" && DateTime.Now < end)
					Application.DoEvents();
				Assert.Equal("Beard: FullBeard;", Thumbs(panel.thumbView));
			}
		}

		/// <summary>
		/// The hairstyles tab lists the styles of a category; a click puts the ready-made style
		/// (its parts and their colour shifts) on the photo.
		/// </summary>
		[Fact]
		public void ReadyMadeStyleIsPutOnThePhoto()
		{
			using (PageHost host = new PageHost())
			{
				GroupsPanel panel = Open(host);
				Tab(panel, "hairStylePage");
				Assert.EndsWith(": LongWaves;", Thumbs(panel.stylesView));
				Assert.Equal(1, panel.stylesView.ThumbsCount);
				ClickThumb(panel.stylesView, 0);

				Layer hair = host.WorkArea.Layers[host.WorkArea.Layers.Count - 1];
				Assert.Equal("LongWavy.hmp", hair.LayerInfo.FileName);
				Assert.Equal(20, hair.LayerInfo.ShiftRed);
			}
		}
	}
}
