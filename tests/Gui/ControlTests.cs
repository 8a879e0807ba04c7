/*
 * Tests of custom Windows Forms controls, driven as a user or the printing code drives them:
 * checking and pressing in ThumbView, SkinButton painting over its parent, the events of
 * SkinTrackBar, and RichTextBoxPrintCtrl measuring and printing text in parts. Input goes through
 * UserInput, which hands window messages straight to a control. Ink counts dark pixels, so printed
 * output is checked without comparing images.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Gui;
using Xunit;

namespace PrivaVio.Tests.Gui
{
	public class ControlTests
	{
		/// <summary>
		/// The print page's checked list with the layer list's click handler: a click unchecks
		/// an item and presses it, the next one releases it.
		/// </summary>
		[Fact]
		public void ThumbViewItemsAreCheckedPressedAndHinted()
		{
			TestData.Install();
			ThumbView view = new ThumbView();
			view.Checkboxes = true;
			view.LoadFromDirectory = false;
			view.Size = new Size(216, 178);
			Form form = new Form();
			form.Controls.Add(view);
			form.Show();
			string clicks = "";
			// Each click flips the item between Pressed and Released and appends its index and
			// path, so two clicks on "b" give "1b1b".
			view.ThumbClick += delegate(object sender, ThumbClickEventArgs args)
			{
				clicks += args.ThumbIndex + args.Path;
				bool pressed = view.GetItemState(args.ThumbIndex) == ThumbItem.ThumbState.Pressed;
				view.SetItemState(args.ThumbIndex, pressed ? ThumbItem.ThumbState.Released : ThumbItem.ThumbState.Pressed);
			};
			Bitmap img = new Bitmap(120, 90);
			foreach (string name in new string[] { "a", "b", "c" })
				view.AddItem(img, name, Size.Empty, name + ".png");
			for (int i = 0; i < view.ThumbsCount; i++)
				view.CheckItem(i, true);

			// The second thumb, which is "b" at index 1; the click below unchecks only that item.
			ThumbItem item = (ThumbItem)view.Controls[0].Controls[1];
			// The thumb shows a scaled-down copy at most 48 wide, not the 120x90 source bitmap.
			Assert.True(item.Visible && item.Image != img && item.Image.Width <= 48);
			UserInput.Click(item, new Point(20, 20), false);
			Assert.True(view.IsChecked(0) && !view.IsChecked(1) && view.IsChecked(2));
			Assert.Equal(ThumbItem.ThumbState.Pressed, view.GetItemState(1));
			// The state read through the view (Pressed, set by the handler) and the item's own
			// State (Pushed) are checked separately.
			Assert.Equal(ThumbItem.ThumbState.Pushed, item.State);
			UserInput.Click(item, new Point(20, 20), false);
			Assert.Equal(ThumbItem.ThumbState.Released, view.GetItemState(1));
			Assert.Equal("1b1b", clicks);
			Assert.Equal("c.png", view.GetItemHint(2));
			form.Dispose();
		}

		/// <summary>
		/// A skinned button with a transparent back colour over a panel that draws a picture: the
		/// button shows the picture, not only the panel's back colour.
		/// </summary>
		[Fact]
		public void TransparentSkinButtonShowsWhatItsParentDraws()
		{
			Panel panel = new Panel();
			panel.BackColor = Color.Blue;
			panel.Size = new Size(100, 100);
			panel.Paint += delegate(object sender, PaintEventArgs e) { e.Graphics.FillRectangle(Brushes.Red, 0, 0, 100, 100); };
			SkinButton button = new SkinButton();
			button.BackColor = Color.Transparent;
			button.NormalSkin = new Bitmap(30, 30);
			button.Bounds = new Rectangle(20, 20, 30, 30);
			panel.Controls.Add(button);
			Bitmap shown = new Bitmap(30, 30);
			using (Graphics g = Graphics.FromImage(shown))
				typeof(SkinButton).GetMethod("OnPaint", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.Invoke(button, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 30, 30)) });
			Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(15, 15).ToArgb());
		}

		[Fact]
		public void SkinTrackBarReportsTheUsersMovesNotTheCodes()
		{
			SkinTrackBar bar = new SkinTrackBar();
			bar.ThumbNormal = new Bitmap(11, 20);
			bar.Maximum = 100;
			bar.Value = 50;
			string moves = "";
			bar.PositionChanged += delegate(object sender, PosChangedEventArgs args) { moves += args.Position + "/" + bar.Value + " "; };
			Form form = new Form();
			form.Controls.Add(bar);
			form.Show();
			// 0x0100 is a key-down message. Right moves 50 to 51, and PageUp then gives 46, a step
			// of 5 down; setting Value to 30 from code raises no event.
			UserInput.Send(bar, 0x0100, (int)Keys.Right, Point.Empty);
			UserInput.Send(bar, 0x0100, (int)Keys.PageUp, Point.Empty);
			bar.Value = 30;
			Assert.Equal("51/51 46/46 ", moves);
			form.Dispose();
		}

		/// <summary>
		/// Counts the pixels in r whose red part is below 128, which on the white page is the ink.
		/// </summary>
		private static int Ink(Bitmap page, Rectangle r)
		{
			int n = 0;
			for (int x = r.Left; x < r.Right; x++)
				for (int y = r.Top; y < r.Bottom; y++)
					n += page.GetPixel(x, y).R < 128 ? 1 : 0;
			return n;
		}

		/// <summary>
		/// The print page's header as WizPrintOptionsPage measures and prints it; half the height
		/// takes the whole lines that fit.
		/// </summary>
		[Fact]
		public void RichTextBoxPrintCtrlFitsTheTextAndTellsWhereTheRestBegins()
		{
			RichTextBoxPrintCtrl rtb = new RichTextBoxPrintCtrl();
			rtb.Rtf = @"{\rtf1 Studio\par\b Main Street\b0\par\qc Open daily\par Call us\par}";
			int length = rtb.TextLength;
			Bitmap page = new Bitmap(400, 160);
			Graphics g = Graphics.FromImage(page);
			g.Clear(Color.White);
			PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(20, 20, 360, 120), new Rectangle(0, 0, 400, 160), null);
			RectangleF all;
			// With false, Print only measures: it returns the index where unprinted text begins
			// (here the whole length) and draws nothing, as the zero ink shows.
			Assert.Equal(length, rtb.Print(0, length, e, e.MarginBounds, false, out all));
			Assert.Equal(0, Ink(page, e.PageBounds));
			Rectangle lines = new Rectangle(20, 20, 360, (int)all.Height);
			Assert.Equal(length, rtb.Print(0, length, e, lines));
			// All the ink lies inside the rectangle that is exactly as tall as the measured text.
			Assert.True(Ink(page, lines) > 0 && Ink(page, lines) == Ink(page, e.PageBounds));
			// Half the height plus 5 holds only whole lines; for a measured height of 60 the
			// rectangle is 35 high, and the first two lines take 30, so the rest begins at "Open".
			lines.Height = lines.Height / 2 + 5;
			RectangleF half;
			int rest = rtb.Print(0, length, e, lines, false, out half);
			Assert.Equal(rtb.Text.IndexOf("Open"), rest);
			Assert.Equal((int)all.Height / 2, half.Height);
			Assert.Equal(length, rtb.Print(rest, length, e, lines));
		}
	}
}
