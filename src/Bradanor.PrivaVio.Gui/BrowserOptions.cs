using System;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Look of the page a WebBrowserEx shows. The values are the MSHTML host flags of the same
	/// meaning (DOCHOSTUIFLAG).
	/// </summary>
	[Flags]
	public enum BrowserOptions
	{
		None			= 0x0000,
		FlatScrollBar	= 0x0080
	}
}
