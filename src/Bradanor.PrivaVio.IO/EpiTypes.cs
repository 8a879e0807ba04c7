namespace Bradanor.PrivaVio.IO
{
	public enum EpiSubtypes : int
	{
		PitUndefined = 0,
		PitFemale = 1,
		PitMale = 2,
		PitChildren = 3
	}

	/// <summary>
	/// Values are explicit, 8 is unused, and PitStyle sits apart at 99, so code must not assume the
	/// values run contiguously.
	/// </summary>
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
		PitStyle = 99,
		// Part types of another version's PartInfoDlg that this list has no member for.
		coil = 15, pager = 16, jewelry = 17, phone = 18, headphone = 19, Mask = 20, Licences = 21, Padding = 22, wig = 23, Devices = 24,
		// Part types of the assistant's multi-part pages (WizAssisMultipart1/2) that this list has no member for.
		Moustache = 25, PubicHair = 26
	}
}
