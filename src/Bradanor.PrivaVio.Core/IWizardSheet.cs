/*
 * State a page can reach on its wizard sheet: entry points, the page list, the next page index,
 * Next/Back enable flags and Panels-based return entries.
 */
using System.Collections;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for IWizardSheet.
	/// </summary>
	public interface IWizardSheet
	{
        void            SetReturnEntry( Panels returnTo, Panels returnFrom );

        Hashtable       EntryPoints{get;}

        int             NextActivePage{get;set;}

        ArrayList       Pages{get;}

        bool            AllowNext{get;set;}
        bool            AllowBack{get;set;}
	}
}
