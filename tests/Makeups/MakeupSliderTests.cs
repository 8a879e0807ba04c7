using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Makeups;
using Xunit;

namespace PrivaVio.Tests.Makeups
{
	public class MakeupSliderTests
	{
		/// <summary>
		/// The make-up page as GroupsPanel builds it (the sliders made after the work area, side by
		/// side, localized), then the sample photo, on which the work area places its contours,
		/// and the slider shown as the region pickers show it. The user picks a form (where the
		/// slider has form buttons), the first palette (where it has palettes) and the first colour
		/// of the list. The photo changes only within the contours the make-up follows (their
		/// bounds and a 12 pixel margin), and the make-up stays on the photo layer, editable.
		/// </summary>
		[Theory]
		[InlineData(0, Makeup.ElementType.SkinMakeup, "Face")]
		[InlineData(1, Makeup.ElementType.LeftRouge, "Face")]
		[InlineData(2, Makeup.ElementType.Lips, "Lips")]
		[InlineData(3, Makeup.ElementType.LipsOutline, "Lips")]
		[InlineData(4, Makeup.ElementType.LeftEyebrow, "LeftEyelid", "RightEyelid")]
		[InlineData(5, Makeup.ElementType.LeftEyeshade, "LeftEyelid", "RightEyelid")]
		[InlineData(6, Makeup.ElementType.LeftEyeline, "LeftEye", "RightEye")]
		[InlineData(7, Makeup.ElementType.LeftEyelash, "LeftEye", "RightEye")]
		public void MakeupColoursItsRegionOnlyAndIsKeptOnThePhoto(int index, Makeup.ElementType element, params string[] contours)
		{
			string dir = TestData.Install();
			HMHelper.DataLocationInReg = dir;
			using (Form form = new Form())
			{
				WorkArea wa = new WorkArea();
				Control[] sliders = new Control[] { new SkinRenderSlider(), new RougeSlider(), new LipsSlider(), new LipsOutlineSlider(),
					new EyebrowSlider(), new EyeshadeSlider(), new EyelinesSlider(), new EyelashesSlider() };
				foreach (Control slider in sliders)
				{
					form.Controls.Add(slider);
					((ILocalizable)slider).Localize(Localizer.Instance);
				}
				form.Show();
				wa.AddLayer(Path.Combine(dir, "Data/ImageIn/SampleFace.jpg"), false);
				Bitmap before = (Bitmap)wa.CreateFlatImage();

				Control shown = sliders[index];
				foreach (Control slider in sliders)
					slider.Hide();
				shown.Show();
				if (shown.Controls["form1Btn"] != null)
					((Button)shown.Controls["form1Btn"]).PerformClick();
				if (shown.Controls["paletteCombo"] != null)
					Commit((ComboBox)shown.Controls["paletteCombo"]);
				Commit((ComboBox)shown.Controls["colorCombo"]);

				Assert.True(wa.BaseLayer.Makeups.ContainsForEdit(element));
				Bitmap after = (Bitmap)wa.CreateFlatImage();
				RectangleF region = Bound(wa, contours[0]);
				foreach (string name in contours)
					region = RectangleF.Union(region, Bound(wa, name));
				region.Inflate(12, 12);
				region.Offset(-wa.BaseLayer.Left, -wa.BaseLayer.Top);
				int inside = 0, outside = 0;
				for (int y = 0; y < after.Height; y++)
				{
					for (int x = 0; x < after.Width; x++)
					{
						if (after.GetPixel(x, y) != before.GetPixel(x, y))
						{
							if (region.Contains(x, y))
								inside++;
							else
								outside++;
						}
					}
				}
				Assert.True(inside > 0);
				Assert.Equal(0, outside);
			}
		}

		private static RectangleF Bound(WorkArea wa, string contour)
		{
			return DrawHelper.GetPointsBound((PointF[])wa.WorkAreaInfo.Contours[contour], 0.5f);
		}

		/// <summary>
		/// Picks the first entry of a list as the user does, which commits the selection.
		/// </summary>
		internal static void Commit(ComboBox combo)
		{
			combo.SelectedIndex = 0;
			typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
		}
	}
}
