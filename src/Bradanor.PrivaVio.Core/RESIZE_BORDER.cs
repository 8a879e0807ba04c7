using System.Windows.Forms;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Define the border of resizable window
	/// </summary>
	enum RESIZE_BORDER
	{
		/// <summary>
		/// No border
		/// </summary>
		RB_NONE,
		/// <summary>
		/// Border on all of the four borders
		/// </summary>
		RB_MOVE,
		/// <summary>
		/// Border on the top
		/// </summary>
		RB_TOP,
		/// <summary>
		/// Border on the right
		/// </summary>
		RB_RIGHT,
		/// <summary>
		/// border on the bottom
		/// </summary>
		RB_BOTTOM,
		/// <summary>
		/// Border on the left
		/// </summary>
		RB_LEFT,
		/// <summary>
		/// Border on both the left and the top
		/// </summary>
		RB_TOPLEFT,
		/// <summary>
		/// Border on both the right and the top
		/// </summary>
		RB_TOPRIGHT,
		/// <summary>
		/// Border on both the left and the bottom
		/// </summary>
		RB_BOTTOMLEFT,
		/// <summary>
		/// Border on both the right and the bottom
		/// </summary>
		RB_BOTTOMRIGHT,
	} 
}
