using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.Gui
{
	public class DialogTests
	{
		/// <summary>
		/// Types into a box of the colour picker; gives back R, G, B, H, S and L.
		/// </summary>
		private static string Enter(Form dlg, string edit, string value)
		{
			Control box = dlg.Controls.Find(edit + "Edit", true)[0];
			((SkinEdit)box).SelectAll();
			UserInput.Type(box.Controls[0], value);
			string shown = "";
			foreach (string name in new string[] { "red", "green", "blue", "hue", "sat", "lum" })
				shown += dlg.Controls.Find(name + "Edit", true)[0].Text + " ";
			return shown;
		}

		[Fact]
		public void ColorPickerTurnsTypedRgbIntoHslAndTypedHslIntoRgb()
		{
			TestData.Install();
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.Localize(Localizer.Instance);
			dlg.Show();
			Enter(dlg, "red", "200");
			Enter(dlg, "green", "100");
			Assert.Equal("200 100 50 14 153 125 ", Enter(dlg, "blue", "50"));
			Assert.Equal(Color.FromArgb(200, 100, 50), dlg.SelectedColor);
			Assert.Equal("233 188 166 14 153 200 ", Enter(dlg, "lum", "200"));
			Assert.Equal("200 99 49 14 153 125 ", Enter(dlg, "lum", "125"));
			// A hue and saturation then picked with the mouse keep the luminance typed.
			Enter(dlg, "lum", "200");
			UserInput.Click(dlg.Controls.Find("hueSatSelector", true)[0], new Point(40, 30), false);
			Assert.InRange(dlg.SelectedColor.GetBrightness() * 255, 196, 204);
			dlg.Dispose();
		}

		/// <summary>
		/// A question as PrivaVioWnd.ShowMessage asks it; the right-hand button, No, is clicked.
		/// </summary>
		[Fact]
		public void MessageDlgAnswersWithThePressedButton()
		{
			TestData.Install();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				timer.Stop();
				Form dlg = Application.OpenForms[Application.OpenForms.Count - 1];
				Control right = dlg.Controls[0];
				foreach (Control c in right.Controls)
					if (c is Button && c.Anchor == AnchorStyles.Bottom && c.Left > right.Left)
						right = c;
				UserInput.Click(right, new Point(5, 5), false);
				dlg.Close();
			};
			timer.Start();
			Assert.Equal(DialogResult.No, MessageDlg.Show(null, "Replace the picture?", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
		}
	}
}
