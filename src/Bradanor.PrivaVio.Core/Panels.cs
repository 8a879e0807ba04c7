/*
 * Identifiers for views and panels with explicit values 0 to 11, not in declaration order: Change
 * is 11 although it is listed second.
 */
namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Enumerator of views/panels
	/// </summary>
	public enum Panels
	{
        Project = 0,
        Change = 11,
        Marker = 1,
        UPUSerName = 2,
        UPFaceType = 3,
        UPColorType = 4,
        UPEdit = 5,
        Groups = 6,
        Tools = 7,
        PrnStart = 8,
        PrnOptions = 9,
        PrnTemplate = 10,
	}
}
