/*
 * Each member takes its number from an EpiTypes member, so a part type converts between the two
 * enums by a plain cast through int, and the numbers follow EpiTypes whenever this code is
 * compiled.
 */
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Part types under the names of the part library (SPartInfo.type): the EpiTypes values.
	/// </summary>
	public enum SPartInfoType
	{
		SPI_TYPE_HAIR = (int)EpiTypes.PitHair,
		SPI_TYPE_ACCESS = (int)EpiTypes.PitAccess,
		SPI_TYPE_BEARD = (int)EpiTypes.PitBeard,
		SPI_TYPE_EARRINGS = (int)EpiTypes.PitEarRing,
		SPI_TYPE_GLASSES = (int)EpiTypes.PitGlasses,
		SPI_TYPE_EYEBROW = (int)EpiTypes.PitEyebrow,
		SPI_TYPE_HAT = (int)EpiTypes.PitHat,
		SPI_TYPE_EYELASH = (int)EpiTypes.PitEyelash,
		SPI_TYPE_LIPS = (int)EpiTypes.PitLips,
		SPI_TYPE_EYESHADE = (int)EpiTypes.PitEeyeshade,
		SPI_TYPE_LENS = (int)EpiTypes.PitLens,
		SPI_TYPE_ROUGE = (int)EpiTypes.PitRouge,
		SPI_TYPE_NECKLACE = (int)EpiTypes.PitNecklace,
		SPI_TYPE_STYLE = (int)EpiTypes.PitStyle
	}
}
