namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// The print pages among the main window's pages (IWizardSheet.Pages, in the order
	/// PrivaVioWnd.IniPanels adds them, which Core.Panels follows).
	/// </summary>
	public enum WizPages
	{
		PrintOptions = (int)Bradanor.PrivaVio.Core.Panels.PrnOptions
	}
}
