namespace Bradanor.PrivaVio.Core.UserProfileUIDataMembers
{
	/// <summary>
	/// Views of the main window (IActionNotify.SwitchView) that the user-profile pages ask for.
	/// </summary>
	public enum MenuActions
	{
		/// <summary>
		/// The work area with the face preview at its lower left (view 1), as the colour-type
		/// page shows it too.
		/// </summary>
		Orientation = 1
	}
}
