using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D
{
	/// <summary>
	/// Shared user input state.
	/// </summary>
	public class UI
	{
		/// <summary>
		/// These hold the current and previous mouse state, and comparing them shows what changed
		/// between updates.
		/// </summary>
		public static Mouse Mouse;
		public static Mouse MousePrev;
	}
}
