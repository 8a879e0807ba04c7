using System;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Handler of SkinScrollBar.PositionChanged and SkinTrackBar.PositionChanged. args.Position is
	/// the new position; handlers may also read the sender's own value.
	/// </summary>
	public delegate void PositionChangedHandler(object sender, PosChangedEventArgs args);
}
