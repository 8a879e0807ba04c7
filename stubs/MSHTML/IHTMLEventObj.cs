// Stand-in for the MSHTML interop assembly (Microsoft.mshtml, Internet Explorer's document object
// model), which does not exist under Mono. Only the names the program uses.
namespace mshtml
{
	/// <summary>
	/// The event object of an HTML document event. The Gui's WebBrowserEx event data only carries it;
	/// no member of it is read.
	/// </summary>
	public interface IHTMLEventObj
	{
	}
}
