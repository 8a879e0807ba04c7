/*
 * Checks HMHelper's answers against the language file that TestData installs: the availability and
 * visibility switches of nodes, the folders and database under the data folder, the checks of
 * typed values, and registration without the licence library.
 */
using System.IO;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.IO
{
	public class HMHelperTests
	{
		[Fact]
		public void SwitchesFollowTheLanguageFile()
		{
			TestData.Install();

			Assert.True(HMHelper.ItemIsAvailable(XmlNodes.ProjectPanelImportFromFileBtn));
			Assert.False(HMHelper.ItemIsAvailable(XmlNodes.NONE));
			Assert.True(HMHelper.ItemIsAvailable(XmlNodes.Beard));
			Assert.True(HMHelper.ItemIsVisible(XmlNodes.ConfirmOverwrite));

			// The change is seen on the very next call, so HMHelper reads the switch from
			// Localizer.Instance each time.
			Localizer.Instance.DisableNode(XmlNodes.ProjectPanelImportFromFileBtn);
			Assert.False(HMHelper.ItemIsAvailable(XmlNodes.ProjectPanelImportFromFileBtn));
			Localizer.Instance.EnableNode(XmlNodes.ProjectPanelImportFromFileBtn);
			Assert.True(HMHelper.ItemIsAvailable(XmlNodes.ProjectPanelImportFromFileBtn));
		}

		[Fact]
		public void HiddenNodeIsNotVisible()
		{
			string dir = TestData.Install();
			string plain = File.ReadAllText(Path.Combine(TestData.RepositoryRoot, "data/Data/Languages/English.xml"));
			// The copy differs only in a hidden Visibility on JAES, so every other node stays
			// visible.
			File.WriteAllText(Path.Combine(dir, "Data/Languages/Hidden.xml"), plain.Replace("<JAES ", "<JAES Visibility=\"hidden\" "));
			// HMHelper reads through Localizer.Instance, so the copy must be installed there.
			Localizer.Instance = new Localizer("Data\\Languages\\Hidden.xml", 0);

			Assert.False(HMHelper.ItemIsVisible(XmlNodes.JAES));
			Assert.True(HMHelper.ItemIsVisible(XmlNodes.ConfirmOverwrite));
		}

		[Fact]
		public void FoldersAndDatabaseLieInTheDataFolder()
		{
			string dir = TestData.Install();

			Assert.Equal(dir + "\\Data\\Styles", HMHelper.StylesPath);
			Assert.Equal(dir + "\\Data\\UserProfile\\Faces", HMHelper.FacesPath);
			Assert.Equal(dir + "\\Data\\Backgrounds", HMHelper.BackgroundsPath);
			Assert.EndsWith("Data Source=" + dir + "\\Data\\Database\\privavio.db", HMHelper.ConnectionString);
			Assert.False(HMHelper.isServer());
		}

		[Fact]
		public void ValueChecks()
		{
			Assert.True(HMHelper.IsInt(" 42"));
			Assert.False(HMHelper.IsInt("4.2"));
			Assert.False(HMHelper.IsInt(null));
			// A colour needs three ;-separated parts, each 0 to 255; spaces around them are
			// allowed.
			Assert.True(HMHelper.IsColor("255;0; 128"));
			Assert.False(HMHelper.IsColor("256;0;0"));
			Assert.False(HMHelper.IsColor("1;2"));
			Assert.False(HMHelper.IsColor(System.DBNull.Value));
			Assert.True(HMHelper.IsValidDirPath("/tmp/logo.png"));
			Assert.False(HMHelper.IsValidDirPath(" "));
		}

		[Fact]
		public void RegisterRefusesWithoutTheLicenceLibrary()
		{
			Assert.False(HMHelper.Register("1234567890"));
			Assert.False(HMHelper.Register("not a code"));
		}
	}
}
