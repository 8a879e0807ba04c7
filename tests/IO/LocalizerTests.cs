/*
 * Checks that Preferencer gives the install folder and the language file, and that Localizer reads
 * its language file, which is not stored as plain XML, writes changes back in the same form, and
 * names part types from it.
 */
using System.IO;
using Bradanor.PrivaVio.IO;
using Xunit;

namespace PrivaVio.Tests.IO
{
	public class LocalizerTests
	{
		[Fact]
		public void PreferencesGiveCurrentDirAndTheLanguageFile()
		{
			string dir = TestData.Install();

			Assert.Equal(dir, Preferencer.CurrentDir);
			Assert.Equal(TestData.LanguageFile, Preferencer.Instance.GetAttribute(XmlNodes.DefaultUILanguage, XmlAttributes.Content));
		}

		[Fact]
		public void LanguageFileIsReadFromItsXorFormAndWrittenBack()
		{
			string dir = TestData.Install();
			Localizer localizer = Localizer.Instance;

			// The text keeps its {0} and line break for the caller to fill and show.
			Assert.Equal("Parts location at given path {0} not found!\nPress 'Yes' to point location.", localizer.GetString(XmlNodes.PartsLocationNotFound));
			Assert.Equal(7, localizer.GetID(XmlNodes.Hair_type));
			// A node without a number gives -1.
			Assert.Equal(-1, localizer.GetID(XmlNodes.Beard));

			Assert.True(localizer.DisableNode(XmlNodes.ConfirmOverwrite));
			Assert.True(localizer.SaveToFile());

			byte[] bytes = File.ReadAllBytes(Path.Combine(dir, "Data/Languages/English.lng"));
			// The saved file does not begin as XML text would.
			Assert.NotEqual((byte)'<', bytes[0]);
			// A fresh Localizer rereads the saved file, so the disabled node shows as Unavailable.
			Localizer reread = new Localizer(TestData.LanguageFile, 42);
			Assert.Equal("Unavailable", reread.GetAttribute(XmlNodes.ConfirmOverwrite, XmlAttributes.Value));
			Assert.Equal("Female hair", reread.GetString(XmlNodes.HairFemale));
		}

		[Fact]
		public void PartInfoIsNamedFromTheLanguageFile()
		{
			TestData.Install();

			SPartInfo hair = SPartInfo.FromType((int)EpiTypes.PitHair);
			// The subtype set after FromType picks the caption, here female hair rather than hair.
			hair.subtype[0] = (int)EpiSubtypes.PitFemale;

			Assert.Equal("Female hair", hair.ToString(Localizer.Instance));
			Assert.Equal("Beard", SPartInfo.FromType((int)EpiTypes.PitBeard).ToString(Localizer.Instance));
			Assert.Equal("Undefined", SPartInfo.FromType(0).ToString(Localizer.Instance));
		}
	}
}
