namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Handles the CustomTabControl events about one of its pages (added, removed, activated).
	/// </summary>
	public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);
}
