/*
 * Event data that carries one integer position, fixed at construction, to handlers.
 */
using System;

namespace Bradanor.PrivaVio.Gui
{
	public class PosChangedEventArgs : EventArgs
	{
		public readonly int Position;

		public PosChangedEventArgs(int pos)
		{
			Position = pos;
		}
	}
}
