namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// A point with double precision coordinates.
	/// </summary>
	public struct FloatPoint
	{
		/// <summary>
		/// Both coordinates default to 0 when the struct is created without values.
		/// </summary>
		public double X;
		public double Y;
	}
}
