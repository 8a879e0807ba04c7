using System.Drawing;
using System.IO;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.IO
{
	public class ProjectFileTests
	{
		/// <summary>
		/// A saved project gives its header, preview and content back; a later save over it that
		/// fails leaves it as it was.
		/// </summary>
		[Fact]
		public void SavedProjectGivesItsHeaderPreviewAndContent()
		{
			string dir = TestData.Install();
			string file = Path.Combine(dir, "face.hpr");
			WorkAreaInfo saved = new WorkAreaInfo();
			saved.PreviewImage = new Bitmap(40, 30);
			saved.UserProfile[UserParameter.Hair_type] = 3;
			saved.HairStyle = "curly";
			Assert.True(saved.SaveProject102(file));

			using (FileStream stream = File.OpenRead(file))
				Assert.Equal(VersionInfo.NewVersion, ProjectPreviewInfo.GetVersionInfo(stream, false));
			Image preview = HMImageLoader.GetProjectPreview(file);
			Assert.Equal(new Size(40, 30), preview.Size);

			WorkAreaInfo loaded = new WorkAreaInfo();
			Assert.True(loaded.LoadProject102(file));
			Assert.Equal("curly", loaded.HairStyle);
			Assert.Equal("3", loaded.UserProfile[UserParameter.Hair_type].ToString());

			// A save over it that fails (on a profile value it cannot write) leaves the project
			// saved before.
			saved.UserProfile[UserParameter.Hair_type] = null;
			Assert.False(saved.SaveProject102(file));
			WorkAreaInfo kept = new WorkAreaInfo();
			Assert.True(kept.LoadProject102(file));
			Assert.Equal("curly", kept.HairStyle);
		}

		[Fact]
		public void OtherFilesAreNoProjects()
		{
			string dir = TestData.Install();
			string file = Path.Combine(dir, "data.dat");

			using (FileStream stream = File.OpenRead(file))
			{
				Assert.Equal(VersionInfo.BadVersion, ProjectPreviewInfo.GetVersionInfo(stream, true));
				Assert.Equal(0, stream.Position);
			}
			Assert.Null(ProjectPreviewInfo.GetProjectPreview(file));
			Assert.False(new WorkAreaInfo().LoadProject102(file));
		}
	}
}
