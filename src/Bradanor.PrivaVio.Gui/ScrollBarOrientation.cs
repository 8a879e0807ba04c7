namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Direction in which a SkinScrollBar runs.
	/// </summary>
	public enum ScrollBarOrientation
	{
		Horizontal,
		Vertical
	}
}
