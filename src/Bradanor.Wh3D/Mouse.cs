using System.Windows.Forms;
using Microsoft.DirectX;

namespace Bradanor.Wh3D
{
	/// <summary>
	/// Mouse position and button state.
	/// </summary>
	public struct Mouse
	{
		/// <summary>
		/// This is a struct, so copying Mouse into MousePrev takes a separate snapshot of the
		/// state.
		/// </summary>
		public Vector2 Pos;
		public bool Left;
		public bool Right;
		public bool Middle;
	}
}
