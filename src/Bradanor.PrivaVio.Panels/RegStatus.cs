namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// What an activation panel's Register returns (as an int); ActEmailPanel returns the same
	/// numbers for the same cases.
	/// </summary>
	public enum RegStatus
	{
		/// <summary>
		/// The code was taken.
		/// </summary>
		Success = 0,
		/// <summary>
		/// No code was entered.
		/// </summary>
		Input = 7,
		/// <summary>
		/// The code was refused.
		/// </summary>
		Wrong = 8,
		/// <summary>
		/// The check failed.
		/// </summary>
		Error = 9
	}
}
