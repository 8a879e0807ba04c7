using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Xunit;
using Page = Bradanor.PrivaVio.Core.Panels;

namespace PrivaVio.Tests.Panels
{
	public class ProjectPanelTests
	{
		private static void Click(PageHost host, string button, string file, int filterIndex)
		{
			using (new FileDialogAnswer(file, filterIndex))
				host.Press(Page.Project, button);
			host.Settle();
		}

		/// <summary>
		/// The photo from a file picked by name in the folder the dialog opens in, which asks for
		/// the face to be marked, then from the scanner stand-in (its folder holds the sample
		/// photo) in place of the first.
		/// </summary>
		[Fact]
		public void PhotoComesFromAFileAndFromTheScannerAndTheMarkerPageFollows()
		{
			using (PageHost host = new PageHost())
			{
				Click(host, "importFromFileBtn", "SampleFace.jpg", 0);
				Layer photo = host.WorkArea.BaseLayer;
				Assert.Equal(new Size(480, 600), photo.PaintImage.Size);
				Assert.True(host.WorkArea.ContoursAligned);
				Assert.Same(host.Page(Page.Marker), host.VisiblePage());

				host.Go(Page.Project);
				host.Answers.Enqueue(DialogResult.Yes);
				host.Press(Page.Project, "importFromTWAINBtn");
				Assert.Equal("Replace the photo?", host.Messages[0]);
				Assert.NotSame(photo, host.WorkArea.BaseLayer);
				Assert.Single(host.WorkArea.Layers);
				Assert.Equal(new Size(480, 600), host.WorkArea.BaseLayer.PaintImage.Size);
				Assert.False(File.Exists(Path.Combine(host.Dir, "temp.bmp")));
			}
		}

		/// <summary>
		/// Save as, export by name into the folder the dialog opens in as JPEG, PNG and Metafile
		/// (the first, second and sixth entries of the export filter), save, new (which goes on
		/// to the photo import) and open, each from its button; open with changes answered Yes
		/// saves them and opens the picked project.
		/// </summary>
		[Fact]
		public void ProjectIsSavedExportedStartedAnewAndOpenedAgain()
		{
			using (PageHost host = new PageHost())
			{
				string photo = Path.Combine(host.Dir, "Data/ImageIn/SampleFace.jpg");
				string project = Path.Combine(host.Dir, "face.hpr");
				Click(host, "importFromFileBtn", photo, 0);
				host.Go(Page.Project);
				Click(host, "saveAsBtn", project, 0);
				Assert.True(File.Exists(project));
				Assert.Equal(project, host.WorkArea.ProjectFileName);
				Assert.False(host.WorkArea.IsModified);

				Click(host, "exportToFileBtn", "flat.jpg", 1);
				Click(host, "exportToFileBtn", "flat.png", 2);
				using (Image img = Image.FromFile(Path.Combine(host.Dir, "Data/ImageOut/flat.png")))
					Assert.Equal(host.WorkArea.CreateFlatImage().Size, img.Size);
				using (Image img = Image.FromFile(Path.Combine(host.Dir, "Data/ImageOut/flat.jpg")))
					Assert.Equal(ImageFormat.Jpeg, img.RawFormat);
				// The Metafile entry (6): the picture library has no WMF or EMF encoder, so the
				// picture is written in the bitmap's own encoding under either name.
				Click(host, "exportToFileBtn", "flat.wmf", 6);
				Click(host, "exportToFileBtn", "flat.emf", 6);
				foreach (string name in new string[] { "flat.wmf", "flat.emf" })
					using (Image img = Image.FromFile(Path.Combine(host.Dir, "Data/ImageOut", name)))
						Assert.Equal(host.WorkArea.CreateFlatImage().Size, img.Size);

				host.WorkArea.BaseLayer.Move(10, 0);
				PointF moved = host.WorkArea.BaseLayer.Location;
				host.WorkArea.SetModifiedFlag(true);
				host.Press(Page.Project, "saveBtn");
				Assert.False(host.WorkArea.IsModified);

				host.Go(Page.Project);
				Click(host, "createBtn", Path.Combine(host.Dir, "Data/Scanner/SampleFace.jpg"), 0);
				Assert.Equal("", host.WorkArea.ProjectFileName);
				Assert.Single(host.WorkArea.Layers);

				host.Go(Page.Project);
				host.Answers.Enqueue(DialogResult.No);
				Click(host, "openBtn", project, 0);
				Assert.Empty(host.Answers);
				Assert.Equal(project, host.WorkArea.ProjectFileName);
				Assert.True(host.WorkArea.ContoursAligned);
				Assert.Equal(moved, host.WorkArea.BaseLayer.Location);

				// Open with changes, answered Yes: the work is saved, then the picked project opens.
				string other = Path.Combine(host.Dir, "other.hpr");
				File.Copy(project, other);
				host.WorkArea.BaseLayer.Move(10, 0);
				host.WorkArea.SetModifiedFlag(true);
				host.Answers.Enqueue(DialogResult.Yes);
				Click(host, "openBtn", other, 0);
				Assert.Empty(host.Answers);
				Assert.Equal(other, host.WorkArea.ProjectFileName);
				Assert.Equal(moved, host.WorkArea.BaseLayer.Location);
				Assert.False(host.WorkArea.IsModified);
			}
		}
	}
}
