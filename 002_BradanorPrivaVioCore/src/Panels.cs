namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Enumerator of views/panels
	/// </summary>
	public enum Panels
	{
        /// <summary>
        /// Values are explicit and in order; keep them fixed, since code may store or compare them
        /// as ints.
        /// </summary>
        Project = 0,
        Change = 1,
        Marker = 2,
        UPUSerName = 3,
        UPFaceType = 4,
        UPColorType = 5,
        UPEdit = 6,
        Groups = 7,
        Tools = 8,
        PrnStart = 9,
        PrnOptions = 10,
        PrnTemplate = 11,
	}
}
