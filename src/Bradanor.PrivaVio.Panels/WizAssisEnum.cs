/*
 * Declares the enumerations that name the application's top-level panels and the assistant
 * wizard's pages.
 */
namespace Bradanor.PrivaVio.Panels
{	
	#region Panels
	public enum Panels
	{
		Project,
		Groups,
		Tools,
		Print,
		Options,
		Assistant
	}
	#endregion

	#region AssistantPages
	/// <summary>
	/// Declaration order fixes each page's int value. WizAssisSex casts these values to int and
	/// hands them to the wizard sheet, so reordering members changes which page it selects.
	/// </summary>
	public enum AssistantPages
	{

		StartPage,
		PicturePage,
		EyesLipsPage,
		SexPage,
		MaleHairPage,
		MaleBeardPage,
		FemaleHairPage,
		FemaleEarringsPage,
		FemaleBrowPage,
		FemaleEyelashPage,
		FemaleEyeshadePage,
		FemaleAccessoriesPage,
		FemaleHatsPage,
		FemaleLensPage,
		FemaleLipsPage,
		FemaleNecklacesPage,
		FemaleRougePage,
		GlassesPage,
		PredefinedPage,
		FinishPage
	}
	#endregion
}
