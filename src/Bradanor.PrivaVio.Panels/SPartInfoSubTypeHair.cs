using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Hair subtypes under the names of the part library (SPartInfo.subtype[0]): the EpiSubtypes
	/// values.
	/// </summary>
	public enum SPartInfoSubTypeHair
	{
		SPI_SUBTYPE_HAIR_WOMEN = (int)EpiSubtypes.PitFemale,
		SPI_SUBTYPE_HAIR_MEN = (int)EpiSubtypes.PitMale,
		SPI_SUBTYPE_HAIR_CHILD = (int)EpiSubtypes.PitChildren
	}
}
