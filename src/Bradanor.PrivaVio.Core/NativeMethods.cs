using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// The window functions the controls call, done with Windows Forms itself (no user32 or
	/// gdi32 is loaded, so they work under Mono too). A window handle is taken as the handle of
	/// one of this program's controls; for any other handle they do nothing and report failure.
	/// </summary>
	public sealed class NativeMethods
	{
		#region Constants
		public const int TTM_ADDTOOL = (int)ToolTipFlags.TTM_ADDTOOL;
		public const int TTM_SETTIPBKCOLOR = (int)ToolTipFlags.TTM_SETTIPBKCOLOR;
		public const int TTM_SETTIPTEXTCOLOR = (int)ToolTipFlags.TTM_SETTIPTEXTCOLOR;
		public const int TTM_TRACKACTIVATE = (int)ToolTipFlags.TTM_TRACKACTIVATE;
		public const int TTM_TRACKPOSITION = (int)ToolTipFlags.TTM_TRACKPOSITION;
		public const int TTM_SETMAXTIPWIDTH = (int)ToolTipFlags.TTM_SETMAXTIPWIDTH;
		public const int TTF_TRACK = (int)ToolTipFlags.TTF_TRACK;
		public const int SWP_NOSIZE = (int)ToolTipFlags.SWP_NOSIZE;
		public const int SWP_NOACTIVATE = (int)ToolTipFlags.SWP_NOACTIVATE;

		private const int SW_HIDE = 0;
		private const int SW_RESTORE = 9;
		private const int SWP_NOMOVE = 0x0002;
		#endregion

		private NativeMethods()
		{
		}

		#region Regions
		/// <summary>
		/// A rounded rectangle region (left, top, right, bottom and the width and height of the
		/// corner ellipse), as a handle that Region.FromHrgn takes.
		/// </summary>
		public static IntPtr CreateRoundRectRgn(int left, int top, int right, int bottom, int width, int height)
		{
			using (Region rgn = CreateRoundRectRgn(Rectangle.FromLTRB(left, top, right, bottom), width, height))
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				return rgn.GetHrgn(g);
			}
		}

		/// <summary>
		/// A rounded rectangle region; width and height are those of the corner ellipse.
		/// </summary>
		public static Region CreateRoundRectRgn(Rectangle rect, int width, int height)
		{
			using (GraphicsPath path = new GraphicsPath())
			{
				int w = Math.Min(width, rect.Width);
				int h = Math.Min(height, rect.Height);
				if (w <= 0 || h <= 0)
					path.AddRectangle(rect);
				else
				{
					path.AddArc(rect.Left, rect.Top, w, h, 180, 90);
					path.AddArc(rect.Right - w, rect.Top, w, h, 270, 90);
					path.AddArc(rect.Right - w, rect.Bottom - h, w, h, 0, 90);
					path.AddArc(rect.Left, rect.Bottom - h, w, h, 90, 90);
					path.CloseFigure();
				}
				return new Region(path);
			}
		}
		#endregion

		#region Messages
		/// <summary>
		/// Hands the message to the control's own window procedure and returns its result.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			return Dispatch(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam)).ToInt32();
		}

		/// <summary>
		/// As the int form, with the structure passed by pointer; changes made to it are copied
		/// back.
		/// </summary>
		public static int SendMessage(IntPtr hWnd, int msg, int wParam, ref TOOLINFO lParam)
		{
			IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(lParam));
			try
			{
				Marshal.StructureToPtr(lParam, ptr, false);
				int result = Dispatch(hWnd, msg, new IntPtr(wParam), ptr).ToInt32();
				lParam = (TOOLINFO)Marshal.PtrToStructure(ptr, typeof(TOOLINFO));
				Marshal.DestroyStructure(ptr, typeof(TOOLINFO));
				return result;
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
		}

		/// <summary>
		/// WM_PRINT draws the control (with its children) into the device context in wParam;
		/// with PRF_CHECKVISIBLE a hidden control draws nothing. Other messages go to the
		/// control's window procedure.
		/// </summary>
		public static IntPtr SendMessage(IntPtr hWnd, WindowMessageFlags msg, IntPtr wParam, IntPtr lParam)
		{
			if (msg != WindowMessageFlags.WM_PRINT)
				return Dispatch(hWnd, (int)msg, wParam, lParam);
			Control c = ControlOf(hWnd);
			if (c == null || c.Width <= 0 || c.Height <= 0)
				return IntPtr.Zero;
			if ((lParam.ToInt32() & (int)WindowMessageFlags.PRF_CHECKVISIBLE) != 0 && !c.Visible)
				return IntPtr.Zero;
			using (Bitmap bmp = new Bitmap(c.Width, c.Height))
			{
				c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
				using (Graphics g = Graphics.FromHdc(wParam))
				{
					g.DrawImageUnscaled(bmp, 0, 0);
				}
			}
			return new IntPtr(1);
		}

		private static IntPtr Dispatch(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return IntPtr.Zero;
			Message m = Message.Create(hWnd, msg, wParam, lParam);
			c.WindowTarget.OnMessage(ref m);
			return m.Result;
		}
		#endregion

		#region Windows
		/// <summary>
		/// SW_HIDE hides the window, SW_RESTORE brings a minimised or maximised form back to its
		/// normal size and shows it, any other command shows it. Returns whether it was visible.
		/// </summary>
		public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return false;
			bool wasVisible = c.Visible;
			if (nCmdShow == SW_HIDE)
				c.Hide();
			else
			{
				if (nCmdShow == SW_RESTORE && c is Form)
					((Form)c).WindowState = FormWindowState.Normal;
				c.Show();
			}
			return wasVisible;
		}

		public static bool BringWindowToTop(IntPtr hWnd)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return false;
			c.BringToFront();
			if (c is Form)
				((Form)c).Activate();
			return true;
		}

		/// <summary>
		/// The control of a window handle; null for a window that is no control (under Mono
		/// Control.FromHandle throws for a plain NativeWindow, such as a tooltip window).
		/// </summary>
		private static Control ControlOf(IntPtr hWnd)
		{
			try
			{
				return Control.FromHandle(hWnd);
			}
			catch (InvalidCastException)
			{
				return null;
			}
		}

		/// <summary>
		/// Moves and sizes the control (SWP_NOMOVE and SWP_NOSIZE keep either as it is); the
		/// insert-after handle is not used.
		/// </summary>
		public static bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return false;
			if ((uFlags & SWP_NOMOVE) == 0)
				c.Location = new Point(x, y);
			if ((uFlags & SWP_NOSIZE) == 0)
				c.Size = new Size(cx, cy);
			return true;
		}

		/// <summary>
		/// The control's bounds in screen coordinates.
		/// </summary>
		public static bool GetWindowRect(IntPtr hWnd, ref RECT lpRect)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return false;
			Rectangle r = c.Parent == null ? c.Bounds : c.Parent.RectangleToScreen(c.Bounds);
			lpRect = ToRECT(r);
			return true;
		}

		/// <summary>
		/// A point of the control's client area in screen coordinates.
		/// </summary>
		public static bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return false;
			Point p = c.PointToScreen(DrawHelper.POINTToPoint(lpPoint));
			lpPoint = new POINT(p.X, p.Y);
			return true;
		}

		/// <summary>
		/// The combo box's window and the window of its drop-down list, which Mono's ComboBox
		/// keeps as a control of its own (its field listbox_ctrl) while the list is made; zero
		/// for the list otherwise.
		/// </summary>
		public static bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo pcbi)
		{
			ComboBox combo = ControlOf(hwndCombo) as ComboBox;
			if (combo == null)
				return false;
			FieldInfo field = typeof(ComboBox).GetField("listbox_ctrl", BindingFlags.Instance | BindingFlags.NonPublic);
			Control list = field == null ? null : field.GetValue(combo) as Control;
			pcbi.hwndCombo = hwndCombo;
			pcbi.hwndList = list != null && list.IsHandleCreated ? list.Handle : IntPtr.Zero;
			return true;
		}

		/// <summary>
		/// The control's client area, from (0, 0).
		/// </summary>
		public static bool GetClientRect(IntPtr hWnd, ref RECT lpRect)
		{
			Control c = ControlOf(hWnd);
			if (c == null)
				return false;
			lpRect = ToRECT(c.ClientRectangle);
			return true;
		}

		/// <summary>
		/// For OBJID_VSCROLL, the control's vertical scroll bar in screen coordinates; an empty
		/// rectangle while the control shows none. Mono's drop-down list keeps its scroll bar as
		/// a control of its own (its field vscrollbar_ctrl).
		/// </summary>
		public static bool GetScrollBarInfo(IntPtr hWnd, uint idObject, ref SCROLLBARINFO psbi)
		{
			Control c = ControlOf(hWnd);
			if (c == null || idObject != unchecked((uint)OBJECT_IDENTIFIER.OBJID_VSCROLL))
				return false;
			FieldInfo field = c.GetType().GetField("vscrollbar_ctrl", BindingFlags.Instance | BindingFlags.NonPublic);
			Control bar = field == null ? null : field.GetValue(c) as Control;
			psbi.cbSize = Marshal.SizeOf(psbi);
			psbi.rcScrollBar = bar != null && bar.Visible ? ToRECT(c.RectangleToScreen(bar.Bounds)) : new RECT();
			return true;
		}

		/// <summary>
		/// The innermost control at a screen point, or zero.
		/// </summary>
		public static IntPtr WindowFromPoint(POINT pt)
		{
			Control c = DrawHelper.ControlFromPoint(DrawHelper.POINTToPoint(pt));
			return c == null ? IntPtr.Zero : c.Handle;
		}

		/// <summary>
		/// An icon handle from a native image list. Windows Forms keeps no native image list
		/// here (ImageList.Handle names none), so there is no icon: zero.
		/// </summary>
		public static IntPtr ImageList_GetIcon(IntPtr himl, int i, int flags)
		{
			return IntPtr.Zero;
		}

		private static RECT ToRECT(Rectangle r)
		{
			RECT rect = new RECT();
			rect.left = r.Left;
			rect.top = r.Top;
			rect.right = r.Right;
			rect.bottom = r.Bottom;
			return rect;
		}
		#endregion
	}
}
