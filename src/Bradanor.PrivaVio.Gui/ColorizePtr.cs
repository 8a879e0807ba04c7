using System.Drawing;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Colours bmp with color in place. ColorAnimator.ColorizeBitmap hands its work to such a
	/// function when one is given and returns the function's result.
	/// </summary>
	public delegate bool ColorizePtr(Bitmap bmp, Color color);
}
