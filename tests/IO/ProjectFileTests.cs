using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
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

			// Content that names a type no project holds is refused before any of it is made.
			using (MemoryStream other = new MemoryStream())
			{
				new BinaryFormatter().Serialize(other, new System.Text.StringBuilder("text"));
				other.Position = 0;
				Assert.Throws<SerializationException>(() => WorkAreaInfo.Deserialize(other));
			}
		}

		/// <summary>
		/// An image of an old project file that has no alpha block is read; an image is given
		/// back in another format.
		/// </summary>
		[Fact]
		public void ImageBlocksAreReadAndConverted()
		{
			string dir = TestData.Install();
			byte[] png = HMFilePart.ConvertImageToByteArray(new Bitmap(8, 6));
			string file = Path.Combine(dir, "old.img");
			using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
			{
				writer.Write(png.Length);
				writer.Write(png);
				writer.Write(0);
			}
			Image image;
			using (FileStream stream = File.OpenRead(file))
				Assert.True(new LayerInfo().OldPrjFileLoadImage(stream, out image));
			Assert.Equal(new Size(8, 6), image.Size);

			Assert.Equal(ImageFormat.Jpeg, HMFilePart.ChangeImageFormat(png, ImageFormat.Jpeg).RawFormat);
		}
	}
}
