/*
 * Callbacks a wizard page receives for Next, Back, Finish and activation; each gets the sheet, and
 * the three navigation handlers return an int.
 */
namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for IWizardPage.
	/// </summary>
	public interface IWizardPage
	{
        int OnWizardNext( IWizardSheet wizSheet );
        int OnWizardBack( IWizardSheet wizSheet );
        int OnWizardFinish( IWizardSheet wizSheet );


        void OnPageSetActive( IWizardSheet wizSheet );
    }
}
