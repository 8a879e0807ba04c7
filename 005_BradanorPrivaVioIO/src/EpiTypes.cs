namespace Bradanor.PrivaVio.IO
{
	public enum EpiSubtypes : int
	{
		PitUndefined = 0,
		PitFemale = 1,
		PitMale = 2,
		PitChildren = 3
	}

	public enum EpiTypes : int
	{
		PitUndefined = 0,
		PitHair = 1,
		PitAccess = 2,
		PitBeard = 3,
		PitEarRing = 4,
		PitGlasses = 5,
		PitEyebrow = 6,
		PitHat = 7,
		PitEyelash = 9,
		PitLips = 10,
		PitEeyeshade = 11,
		PitLens = 12,
		PitRouge = 13,
		PitNecklace = 14,
		PitStyle = 99
	}
}
