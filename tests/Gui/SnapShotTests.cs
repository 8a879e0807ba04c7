using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.Gui
{
	public class SnapShotTests
	{
		/// <summary>
		/// The strip as PrivaVioWnd's designer makes it; a work area with a photo.
		/// </summary>
		private static SnapShot Strip(string dir, int height, out WorkArea wa)
		{
			string photo = Path.Combine(dir, "photo.png");
			new Bitmap(100, 80).Save(photo);
			wa = new WorkArea();
			wa.AddLayer(photo, false);
			SnapShot snapShot = new SnapShot();
			snapShot.ItemSize = new Size(60, 70);
			snapShot.ItemSpacing = 8;
			snapShot.Size = new Size(80, height);
			return snapShot;
		}

		/// <summary>
		/// Shots added as PrivaVioWnd adds them; a click restores one, its menu's Delete removes it.
		/// </summary>
		[Fact]
		public void ShotsAreAddedRestoredAndDeleted()
		{
			string dir = TestData.Install();
			WorkArea wa;
			SnapShot snapShot = Strip(dir, 534, out wa);
			snapShot.SnapShotClick += delegate(object sender, SnapShotEventArgs args) { wa.LoadFromWorkAreaInfo(args.WorkAreaInfo, false); };
			int deleted = -1;
			snapShot.SnapShotDeleted += delegate(object sender, SnapShotItemEventArgs args) { deleted = args.Index; };
			Form form = new Form();
			form.Controls.Add(snapShot);
			form.Show();

			PointF start = wa.BaseLayer.Location;
			// addToSnapShot_Click, then workArea_AddToSnapShotClick
			wa.UpdateWorkAreaInfo(true);
			snapShot.AddSnapshot(wa.WorkAreaInfo, true);
			wa.BaseLayer.Move(20, 10);
			wa.UpdateWorkAreaInfo();
			snapShot.AddSnapshot(wa.WorkAreaInfo, true);
			Control first = snapShot.Items[0];
			UserInput.Click(first, new Point(10, 10), false);
			Assert.Equal(start, wa.BaseLayer.Location);

			// The right click opens the item's menu; the click queued here picks its Delete.
			first.BeginInvoke(new MethodInvoker(delegate { UserInput.Click(form, form.PointToClient(first.PointToScreen(new Point(20, 20))), false); }));
			UserInput.Click(first, new Point(10, 10), true);
			Assert.Equal(0, deleted);
			Assert.Single(Directory.GetFiles(dir, "*.snp"));
			wa.LoadFromWorkAreaInfo((WorkAreaInfo)snapShot.GetSnapshots()[0], false);
			Assert.Equal(new PointF(start.X + 20, start.Y + 10), wa.BaseLayer.Location);
			form.Dispose();
		}

		/// <summary>
		/// The strip of a main window on a 1024-pixel high screen shows the tenth shot added.
		/// </summary>
		[Fact]
		public void NewestShotIsInSightOnATallStrip()
		{
			WorkArea wa;
			SnapShot snapShot = Strip(TestData.Install(), 958, out wa);
			wa.UpdateWorkAreaInfo(true);
			for (int i = 0; i < 10; i++)
				snapShot.AddSnapshot(wa.WorkAreaInfo, true);
			Assert.InRange(snapShot.Items[9].Bottom, snapShot.upBtn.Bottom, snapShot.downBtn.Top);
			snapShot.Dispose();
		}
	}
}
