using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrivaVio.Tests.Gui
{
	/// <summary>
	/// Mouse and keys given to a control's window procedure as the message loop gives them.
	/// </summary>
	public static class UserInput
	{
		public static void Send(Control c, int msg, int wParam, Point at)
		{
			Message m = Message.Create(c.Handle, msg, (IntPtr)wParam, (IntPtr)((at.Y << 16) | at.X));
			c.WindowTarget.OnMessage(ref m);
		}

		public static void Click(Control c, Point at, bool right)
		{
			Cursor.Position = c.PointToScreen(at);
			Send(c, right ? 0x204 : 0x201, right ? 2 : 1, at);
			Send(c, right ? 0x205 : 0x202, 0, at);
		}

		/// <summary>
		/// Digits typed key by key: the character, then the key's release.
		/// </summary>
		public static void Type(Control box, string digits)
		{
			foreach (char ch in digits)
			{
				Send(box, 0x0102, ch, Point.Empty);
				Send(box, 0x0101, ch, Point.Empty);
			}
		}
	}
}
