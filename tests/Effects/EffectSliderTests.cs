using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Effects;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using PrivaVio.Tests.Makeups;
using PrivaVio.Tests.Panels;
using Xunit;
using Page = Bradanor.PrivaVio.Core.Panels;

namespace PrivaVio.Tests.Effects
{
	public class EffectSliderTests
	{
		/// <summary>
		/// The effects page as ToolsPanel builds it (its five panels side by side, localized), the
		/// sample photo, and the effect's button as ToolsPanel handles it: the panel shown and
		/// given the work area with its effect. The user presses Apply, or picks the first
		/// background of the list. The photo layer changes, and undo brings it back.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		[InlineData(3)]
		[InlineData(4)]
		public void EffectChangesTheActiveLayerAndUndoBringsItBack(int index)
		{
			string dir = TestData.Install();
			using (Form form = new Form())
			{
				WorkArea wa = new WorkArea();
				BlurSlider blur = new BlurSlider();
				SharpenSlider sharpen = new SharpenSlider();
				SharpenSlider gray = new SharpenSlider();
				JitterSlider jitter = new JitterSlider();
				FoneChangeSlider fone = new FoneChangeSlider();
				Control[] sliders = new Control[] { blur, sharpen, gray, jitter, fone };
				foreach (Control slider in sliders)
				{
					form.Controls.Add(slider);
					((ILocalizable)slider).Localize(Localizer.Instance);
				}
				form.Show();
				wa.AddLayer(Path.Combine(dir, "Data/ImageIn/SampleFace.jpg"), false);
				Bitmap before = (Bitmap)wa.ActiveLayer.PaintImage.Clone();

				foreach (Control slider in sliders)
					slider.Hide();
				sliders[index].Show();
				if (index == 0)
					blur.SetWorkArea(wa);
				else if (index == 1)
					sharpen.SetWorkArea(wa, new Sharpen(wa));
				else if (index == 2)
					gray.SetWorkArea(wa, new GrayScaler(wa));
				else if (index == 3)
					jitter.SetWorkArea(wa);
				if (index < 4)
				{
					wa.RemoveItems(typeof(Outline));
					((Button)sliders[index].Controls["applyBtn"]).PerformClick();
				}
				else
				{
					fone.InvokeFoneChnaged();
					MakeupSliderTests.Commit((ComboBox)fone.Controls["foneCombo"]);
				}

				Assert.NotEqual(0, Changed(before, wa.ActiveLayer.PaintImage));
				wa.Undo();
				Assert.Equal(0, Changed(before, wa.ActiveLayer.PaintImage));
			}
		}

		/// <summary>
		/// Hair on the photo, the photo deleted (Delete key, Yes) and the background change panel
		/// shown for the hair alone; a photo brought in then takes the first background.
		/// </summary>
		[Fact]
		public void BackgroundChangesAPhotoBroughtInAfterThePanelShowedNoFace()
		{
			using (PageHost host = new PageHost())
			{
				string photo = Path.Combine(host.Dir, "Data/ImageIn/SampleFace.jpg");
				using (new FileDialogAnswer(photo, 0))
					host.Press(Page.Project, "importFromFileBtn");
				host.Settle();
				host.WorkArea.AddLayer(Path.Combine(host.Dir, "Data/Parts/HairsFemale/LongWavy.hmp"), true);
				host.WorkArea.ActiveLayer = host.WorkArea.BaseLayer;
				host.Answers.Enqueue(DialogResult.Yes);
				host.WorkArea.DeleteKey();
				host.Go(Page.Tools);
				Control tools = host.Page(Page.Tools);
				((CustomTabPage)tools.Controls.Find("funPage", true)[0]).PageButton.InvokeClick();
				SkinButton fone = (SkinButton)tools.Controls.Find("funFoneBtn", true)[0];
				fone.InvokeClick();

				host.Go(Page.Project);
				using (new FileDialogAnswer(photo, 0))
					host.Press(Page.Project, "importFromFileBtn");
				host.Settle();
				Bitmap before = (Bitmap)host.WorkArea.BaseLayer.PaintImage.Clone();
				host.Go(Page.Tools);
				fone.InvokeClick();
				MakeupSliderTests.Commit((ComboBox)tools.Controls.Find("foneCombo", true)[0]);
				Assert.NotEqual(0, Changed(before, host.WorkArea.BaseLayer.PaintImage));
			}
		}

		private static int Changed(Bitmap before, Image after)
		{
			Bitmap bmp = (Bitmap)after;
			int changed = 0;
			for (int y = 0; y < bmp.Height; y++)
			{
				for (int x = 0; x < bmp.Width; x++)
				{
					if (bmp.GetPixel(x, y) != before.GetPixel(x, y))
						changed++;
				}
			}
			return changed;
		}
	}
}
