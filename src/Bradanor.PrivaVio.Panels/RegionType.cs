namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// The regions of the groups page's three make-up zone buttons, numbered as each button
	/// numbers its regions (ZoneSelector.RegionIndex): in the order GroupsPanel loads them. The eye
	/// zone has FIRST_ZONE, FIRST_ZONE1, FIRST_ZONE_0 and FIRST_ZONE_1; the lips zone
	/// SECOND_ZONE_1 and SECOND_ZONE_2; the face zone THIRD_ZONE_1 and THIRD_ZONE_2.
	/// </summary>
	public enum RegionType
	{
		Eyebrow = 0,
		Eye = 1,
		Eyeline = 2,
		EyeLash = 3,
		Lips = 0,
		LipsEdge = 1,
		Skin = 0,
		Rouge = 1
	}
}
