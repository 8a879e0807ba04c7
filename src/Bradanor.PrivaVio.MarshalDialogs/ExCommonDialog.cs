/*
 * An abstract CommonDialog base that places user controls around the standard dialog, sets its
 * title, icon and start position, and can recover the managed dialog object from a window handle.
 * On WM_INITDIALOG, HookProc builds the controls from Layout, grows the window by their sizes, and
 * shifts the existing child windows right and down. It then reparents the new controls into the
 * dialog, raises InitDialog and positions the window; WM_SIZE and WM_EXITSIZEMOVE re-lay out the
 * panels. A static stack shared by all instances tracks shown dialogs: WM_SHOWWINDOW pushes,
 * WM_NCDESTROY pops through OnClose, and ActiveDialog resolves the top entry. FromHandle uses two
 * private messages, GETVALUE and GETOBJECT, to get back the instance.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Summary description for ExCommonDialog.
	/// </summary>
	public abstract class ExCommonDialog : CommonDialog
	{
		private const int STC32 = 1119;

		object m_tag = null;
		DialogStartPosition m_eStartPos = DialogStartPosition.CenterScreen;
		DialogLayout m_dlgLayot;

		Hashtable m_captions = new Hashtable();

		/// <summary>
		/// Shared by every instance; holds boxed IntPtr window handles, and the top entry is the
		/// most recently shown dialog that is still open.
		/// </summary>
		static Stack m_dlgStack = new Stack();
		/// <summary>
		/// Static, so each new instance resets it to 0 and GetLastDlgError reports the last value
		/// set by any instance.
		/// </summary>
		static internal int m_nDlgErrorCode;

		Icon m_icon = null;
		/// <summary>
		/// Set by BuildTemplate and cleared in OnClose, so the layout controls are built at most
		/// once per showing.
		/// </summary>
		bool m_bCreated = false;

		/// <summary>
		/// Created by BuildTemplate from the Layout names; null means no panel on that side, which
		/// is what the Has*Layout properties test.
		/// </summary>
		Control m_leftCtrl   = null;
		internal Control m_rightCtrl  = null;
		Control m_topCtrl    = null;
		Control m_bottomCtrl = null;
		string  m_strTitle = string.Empty;
		bool    m_bShowHelp = false;

		/// <summary>
		/// Window handle used by Handle and by most HookProc steps; OnClose resets it to zero.
		/// </summary>
		internal IntPtr m_dlgHandle = IntPtr.Zero;
		Point   m_ptLocation = Point.Empty;

		internal ExCommonDialog()
		{
			m_dlgLayot = new DialogLayout();
			m_nDlgErrorCode = 0;
		}

		#region Properties

		/// <summary>
		/// Gets or sets the object that contains data about the dialog box.
		/// </summary>
		[Description("Gets or sets the object that contains data about the dialog box.")]
		[DefaultValue(null)]
		public object Tag
		{
			get{ return m_tag; }
			set{ m_tag = value; }
		}

		/// <summary>
		/// Indicates the icon for dialog box.
		/// </summary>
		[Description("Indicates the icon for dialog box.")]
		[DefaultValue(null)]
		public Icon Icon
		{
			get{ return m_icon; }
			set{ m_icon = value; }
		}
		
		/// <summary>
		/// Gets the dialog box handle.
		/// </summary>
		[Browsable(false)]
		[Description("Gets the dialog box handle.")]
		public IntPtr Handle
		{
			get { return m_dlgHandle; }
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the Help button is displayed in the dialog.
		/// </summary>
		[Description("Gets or sets a value indicating whether the Help button is displayed in the dialog.")]
		[DefaultValue(false)]
		public bool ShowHelp
		{
			get{ return m_bShowHelp; }
			set{ m_bShowHelp = value; }
		}

		/// <summary>
		/// Gets or sets the dialog box title.
		/// </summary>
		[Description("Gets or sets the dialog box title.")]
		[DefaultValue("")]
		public string Title
		{
			get{ return m_strTitle; }
			set{ m_strTitle = value; }
		}

		/// <summary>
		/// Determines the position of a dialog when it first appear.
		/// </summary>
		[Description("Determines the position of a dialog when it first appear.")]
		[DefaultValue(DialogStartPosition.CenterScreen)]
		public DialogStartPosition StartPosition
		{
			get { return m_eStartPos; }
			set { m_eStartPos = value; }
		}
		
		internal bool HasLeftLayout
		{
			get { return m_leftCtrl != null; }
		}

		internal bool HasRightLayout
		{
			get { return m_rightCtrl != null; }
		}

		internal bool HasTopLayout
		{
			get { return m_topCtrl != null; }
		}

		internal bool HasBottomLayout
		{
			get { return m_bottomCtrl != null; }
		}

		/// <summary>
		/// Specifies dialog location.
		/// </summary>
		[Category("Appearance")]
		[Description("Specifies dialog location.")]
		[DefaultValue(typeof(Point), "0,0")]
		public Point Position
		{
			get{ return m_ptLocation; }
			set
			{
				m_ptLocation = value;
				// When the window already exists it moves at once and keeps its current width and
				// height; otherwise the point is only used at WM_INITDIALOG when StartPosition is
				// Manual.
				if( Handle != IntPtr.Zero)
				{
					RECT r = new RECT();
					NativeMethods.GetWindowRect(Handle, ref r);
					NativeMethods.MoveWindow(Handle, value.X, value.Y, r.right-r.left, r.bottom-r.top, true);
				}	
			}
		}

		/// <summary>
		/// Defines dialog layout.
		/// </summary>
		[Category("Appearance")]
		[Description("Defines dialog layout.")]
		public DialogLayout Layout
		{
			get { return m_dlgLayot; }
			set { m_dlgLayot = value; }
		}

		/// <summary>
		/// Gets the currently active dialog.
		/// </summary>
		public static ExCommonDialog ActiveDialog
		{
			get 
			{	
				// FromHandle asks the top window for its object; the result is null when the stack
				// is empty or that window does not answer as one of these dialogs.
				return (m_dlgStack != null && m_dlgStack.Count > 0) ? FromHandle((IntPtr)m_dlgStack.Peek()) : null; 
			}
		}	

		/// <summary>
		/// Left layout user control.
		/// </summary>
		[Description("Left layout user control.")]
		[Browsable(false)]
		public Control LeftControl
		{
			get { return m_leftCtrl; }
		}

		/// <summary>
		/// Right layout user control.
		/// </summary>
		[Description("Right layout user control.")]
		[Browsable(false)]
		public Control RightControl
		{
			get { return m_rightCtrl; }
		}

		/// <summary>
		/// Top layout user control.
		/// </summary>
		[Description("Top layout user control.")]
		[Browsable(false)]
		public Control TopControl
		{
			get { return m_topCtrl; }
		}

		/// <summary>
		/// Bottom layout user control.
		/// </summary>
		[Description("Bottom layout user control.")]
		[Browsable(false)]
		public Control BottomControl
		{
			get { return m_bottomCtrl; }
		}
	
		#endregion

		#region Methods

		/// <summary>
		/// Calose a currently active dialog.
		/// </summary>
		/// <remarks>
		/// If you have <see cref="System.IO.FileDialog"/> iinstance as parameter just call <see cref="Bradanor.PrivaVio.MarshalDialogs.ExCommonDialog.CloseDialog"/>, othwrwise if you have HWND pointer only pos IDCANCEL window message (WM_COMMAND, IDCANCEL, 0).
		/// </remarks>
		/// <returns><b>true</b> if method succeeds, otherwise false.</returns>
		public virtual bool CloseDialog()
		{
			// Posts WM_COMMAND with IDCANCEL (2) and returns at once; the dialog closes later on its own
			// message loop.
			if( Handle != IntPtr.Zero && NativeMethods.IsWindow(Handle) )
			{
				// Returns before the dialog closes; it closes later on its own message loop.
				NativeMethods.PostMessage(Handle, (int)WM.COMMAND, new IntPtr(2), Handle);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets last dialog error code.
		/// </summary>
		/// <remarks>
		/// Returns values placed in CDERR_XXX and FNERR_XXX values.
		/// </remarks>
		public static int GetLastDlgError() 
		{
			return m_nDlgErrorCode;
		}

		#endregion

		#region Protected/Internal Methods

		internal void CenterDialog(IntPtr hParent, IntPtr hWnd)
		{
			RECT rcp = new RECT();
			RECT rcw = new RECT();

			NativeMethods.GetWindowRect(hParent, ref rcp);
			NativeMethods.GetWindowRect(hWnd, ref rcw);

			// Integer division; for example, a parent spanning 0 to 1920 and a 600-wide dialog
			// give x = 0 + (1920 - 600) / 2 = 660.
			int x = rcp.left + ((rcp.right - rcp.left) - (rcw.right - rcw.left))/2;
			int y = rcp.top + ((rcp.bottom - rcp.top) - (rcw.bottom - rcw.top))/2;
			// NOSIZE makes the zero width and height ignored, so only the position changes.
			NativeMethods.SetWindowPos(hWnd, IntPtr.Zero, x, y, 0, 0, (uint)WndState.NONZORDER|(uint)WndState.NOSIZE);
		}

		/// <summary>
		/// Left and right panels span the client height minus any bottom panel, the top panel fits
		/// between them, and the bottom panel spans the full width. Example: in an 800x600 client
		/// area with left 150 wide, right 100 wide, top 60 high and bottom 80 high, left is 150x520
		/// at (0,0), right is 100x520 at (700,0), top is 550x60 at (150,0) and bottom is 800x80 at
		/// (0,520).
		/// </summary>
		internal void FindAndResizePanels(IntPtr hWnd)
		{
			RECT rc = new RECT();	
			NativeMethods.GetClientRect( hWnd, ref rc );

			if( HasLeftLayout )
			{
				int nHeight = (rc.bottom-rc.top)- (HasBottomLayout?m_bottomCtrl.Height:0);
				NativeMethods.MoveWindow(m_leftCtrl.Handle, 0, 0, m_leftCtrl.Width, nHeight, true);
			}

			if( HasRightLayout )
			{
				int nLeft   = (rc.right-rc.left)-m_rightCtrl.Width;
				int nHeight = (rc.bottom-rc.top)- (HasBottomLayout?m_bottomCtrl.Height:0);
				NativeMethods.MoveWindow(m_rightCtrl.Handle, nLeft, 0, m_rightCtrl.Width, nHeight, true);
			}

			if( HasTopLayout )
			{
				int nLeft  = HasLeftLayout?m_leftCtrl.Width:0;
				int nWidth = (rc.right-rc.left) - (HasRightLayout?m_rightCtrl.Width:0) - nLeft;
				NativeMethods.MoveWindow(m_topCtrl.Handle, nLeft, 0, nWidth, m_topCtrl.Height, true);
			}

			if( HasBottomLayout )
			{
				int nTop  = (rc.bottom-rc.top) - m_bottomCtrl.Height;
				NativeMethods.MoveWindow(m_bottomCtrl.Handle, 0, nTop, (rc.right-rc.left), m_bottomCtrl.Height, true);
			}
		}

		internal object CreateLayout(string typeName)
		{
			try
			{
				// Searches every loaded assembly in order, and the first one that knows the name
				// wins. The name must be in the form Assembly.GetType accepts.
				Assembly[] assem = AppDomain.CurrentDomain.GetAssemblies();
				Type cls = null;
				for (int i=0;i<assem.Length;i++)
				{
					cls = assem[i].GetType(typeName);
					if (cls != null)
					{
						break;
					}
				}
				if (cls==null) 
				{
					return null;
				}
				return Activator.CreateInstance(cls);
			}
			catch(Exception e)
			{
				// Any failure, such as a type without a public parameterless constructor, is
				// written to the console and yields null.
				Console.WriteLine(e.Message);
				return null;
			}
		}

		internal bool BuildTemplate()
		{
			// Returns false and changes nothing when there is no Layout or the controls were
			// already built for this showing.
			if( m_dlgLayot == null || m_bCreated )
			{
				return false;
			}

			if( HasLeftLayout )
			{
				// Controls from an earlier showing are disposed before new ones are created.
				m_leftCtrl.Dispose();
				m_leftCtrl = null;
			}

			if( HasRightLayout )
			{
				m_rightCtrl.Dispose();
				m_rightCtrl = null;
			}

			if( HasTopLayout )
			{
				m_topCtrl.Dispose();
				m_topCtrl = null;
			}

			if( HasBottomLayout )
			{
				m_bottomCtrl.Dispose();
				m_bottomCtrl = null;
			}

			object o1 = null, o2 = null, o3 = null, o4 = null;

			if( m_dlgLayot.LeftLayoutClassName.Trim() != string.Empty )
			{
				o1 = this.CreateLayout( m_dlgLayot.LeftLayoutClassName );
			}

			if( m_dlgLayot.RightLayoutClassName.Trim() != string.Empty )
			{
				o2 = this.CreateLayout( m_dlgLayot.RightLayoutClassName );
			}

			if( m_dlgLayot.TopLayoutClassName.Trim() != string.Empty )
			{
				o3 = this.CreateLayout( m_dlgLayot.TopLayoutClassName );
			}

			if( m_dlgLayot.BottomLayoutClassName.Trim() != string.Empty )
			{
				o4 = this.CreateLayout( m_dlgLayot.BottomLayoutClassName );
			}

			// An object that was created but is not a UserControl is ignored, leaving that side
			// empty.
			if( o1 != null && o1 is UserControl )
			{
				m_leftCtrl = o1 as Control;
			}

			if( o2 != null && o2 is UserControl )
			{
				m_rightCtrl = o2 as Control;
			}

			if( o3 != null && o3 is UserControl )
			{
				m_topCtrl = o3 as Control;
			}

			if( o4 != null && o4 is UserControl )
			{
				m_bottomCtrl = o4 as Control;
			}

			m_bCreated = true;

			return true;
		}

		/// <summary>
		/// EnumChildWindows callback; returning true keeps the enumeration going. It runs before
		/// SetParent during WM_INITDIALOG, so the new panels are not yet children and are not
		/// shifted.
		/// </summary>
		bool EnumChildProc( IntPtr hwndChild, IntPtr lParam )
		{			
			if( !HasLeftLayout && !HasTopLayout )
			{
				return true;
			}

			IntPtr hParent = lParam;           
			// EnumChildWindows also visits grandchildren, so only direct children of the dialog
			// (passed as lParam) are moved.
			if( lParam != NativeMethods.GetParent(hwndChild) )
			{
				return true;
			}
            
			RECT r1 = new RECT();
			NativeMethods.GetWindowRect(hwndChild, ref r1);
  
			POINT pt = new POINT();
			pt.X = r1.left;
			pt.Y = r1.top;
			// MoveWindow on a child takes parent-client coordinates; for example, a child at
			// client (10,20) with a 150-wide left panel and a 60-high top panel moves to (160,80),
			// keeping its size.
			NativeMethods.ScreenToClient(hParent, ref pt);    

			int nLeft = 0;
			int nTop  = 0;

			if( HasLeftLayout ){ nLeft = m_leftCtrl.Width; }
			if( HasTopLayout )	{ nTop  = m_topCtrl.Height; }

			NativeMethods.MoveWindow(hwndChild, pt.X+nLeft, pt.Y+nTop, (r1.right-r1.left), (r1.bottom-r1.top), true);

			return true;
		}

		internal void StretchDialog(IntPtr hWnd)
		{
			RECT rcDlg = new RECT();
			NativeMethods.GetWindowRect(hWnd, ref rcDlg);

			// Keeps the top-left corner and adds the panel sizes; for example, a 500x400 window
			// with left 150, right 100 and top 60 becomes 750x460.
			int w = rcDlg.right  - rcDlg.left + (HasLeftLayout?m_leftCtrl.Width:0)   + (HasRightLayout?m_rightCtrl.Width:0);
			int h = rcDlg.bottom - rcDlg.top  + (HasTopLayout?m_topCtrl.Height:0)    + (HasBottomLayout?m_bottomCtrl.Height:0);
 
			NativeMethods.MoveWindow(hWnd, rcDlg.left, rcDlg.top, w, h, true);
		}

		internal void SetParent(IntPtr hParent)
		{
			if( HasLeftLayout )
			{
				// Reading Control.Handle creates the control's native window if it does not yet
				// exist.
				NativeMethods.SetParent(m_leftCtrl.Handle, hParent);
			}

			if( HasRightLayout )
			{
				NativeMethods.SetParent(m_rightCtrl.Handle, hParent);
			}
			
			if( HasTopLayout )
			{
				NativeMethods.SetParent(m_topCtrl.Handle, hParent);
			}
			
			if( HasBottomLayout )
			{
				NativeMethods.SetParent(m_bottomCtrl.Handle, hParent);
			}
		}

		internal void AlignControls(IntPtr hWnd)
		{
			// The delegate is only needed while EnumChildWindows runs, because that call is
			// synchronous.
			NativeMethods.EnumChildWindows(hWnd, new EnumChildProcPtr(this.EnumChildProc), hWnd);		
		}

		int DoDialogType()
		{
			// Compares exact types, so a subclass of either dialog reports Unknow.
			if( this.GetType() == typeof( ExOpenFileDialog ) )
			{
				return (int)DlgType.Open;
			}
			else if( this.GetType() == typeof( ExSaveFileDialog ) )
			{
				return (int)DlgType.Save;
			}
			return (int)DlgType.Unknow;
		}

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		protected override IntPtr HookProc(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam)
		{
			switch( msg )
			{
				case (int)WM.INITDIALOG:
				{					
					// Order matters: the panels must exist before the window is stretched,
					// children must be shifted before the panels become children, and all
					// placement runs before InitDialog. A false return here means the controls
					// already exist and are reused.
					this.BuildTemplate();

					//Change the size of the dialog
					this.StretchDialog(this.Handle);
					
					//Align the controls of the dialog
					this.AlignControls(this.Handle);

					//Change the parent of the templates (from the IFileDialog to the dialog box)
					this.SetParent(this.Handle);

					//Set captions
					this.SetCaptions(new Hashtable());
					
					//set title 
					if( this.Title != null && this.Title.Trim() != string.Empty )
					{
						// A null or blank Title leaves the system's default caption.
						NativeMethods.SetWindowText(this.Handle, this.Title);
					}

					//set icon 
					if( this.Icon != null )
					{
						// Only the small icon is set.
						NativeMethods.SendMessage(this.Handle, (uint)WM.SETICON, (uint)IconType.IconSmall, this.Icon.Handle);
					}
					
					// Handlers run before positioning, so a Position set here still applies under
					// Manual.
					OnInitDialog(EventArgs.Empty);				

					IntPtr hParent = IntPtr.Zero;
					// CenterScreen centers over the desktop, CenterParent centers over the window
					// GetParent returns, and Manual moves to Position keeping the size and skips
					// centering.
					switch( this.StartPosition )
					{
						case DialogStartPosition.CenterScreen:
							hParent = NativeMethods.GetDesktopWindow();
							break;
						
						case DialogStartPosition.CenterParent:
							hParent = NativeMethods.GetParent(this.Handle);
							break;

						case DialogStartPosition.Manual:
						{
							RECT rcDlg = new RECT(); 
							NativeMethods.GetWindowRect(this.Handle, ref rcDlg);
							NativeMethods.MoveWindow(this.Handle, this.Position.X, this.Position.Y, rcDlg.right-rcDlg.left, rcDlg.bottom-rcDlg.top, true);
							break;
						}
					}

					if( this.StartPosition != DialogStartPosition.Manual)
					{
						this.CenterDialog(hParent, this.Handle);
					}

					break;
				}

				case (int)WM.SIZE:
				case (int)WM.EXITSIZEMOVE:
				{
					// Keeps the panels matched to the client area while resizing and after it
					// ends.
					FindAndResizePanels(Handle);					
					break;
				}
				
				case (int)WM.NCDESTROY:
				{
					// WM_NCDESTROY is the last message the window gets, so this is where the stack
					// entry is popped and the handle cleared.
					OnClose(EventArgs.Empty);
					break;
				}

				case (int)WM.SHOWWINDOW:
				{
					// Pushed only once per window, since OnClose pops only once.
					if( !m_dlgStack.Contains(hWnd) )
					{
						m_dlgStack.Push(hWnd);
					}
					OnShow(EventArgs.Empty);
                    // Forces an immediate paint of any pending update region.
                    NativeMethods.UpdateWindow(this.Handle);
                    break;
				}

				case (int)MarshalMessages.GETVALUE:
				{
					// Writes into the caller's buffer at wparam; FromHandle treats Yes as proof
					// that the window is hooked by one of these dialogs.
					Marshal.WriteInt32(wparam, (int)TypeMessage.Yes);
					break;
				}

				case (int)MarshalMessages.GETOBJECT:
				{
					Marshal.WriteInt32(wparam, DoDialogType());
					// Each GETOBJECT allocates a new normal GCHandle whose address is written to
					// lparam; the receiver must free it, as FromHandle does.
					GCHandle h = GCHandle.Alloc(this);
					Marshal.WriteIntPtr(lparam, (IntPtr)h);
					break;
				}
			}
			// Every message, handled or not, still goes to the base hook.
			return base.HookProc(hWnd, msg, wparam, lparam);
		}

		/// <summary>
		/// Occurs before a dialog box is displayed.
		/// </summary>
		[Description("Occurs before a dialog box is displayed.")]
		public event EventHandler InitDialog;

		/// <summary>
		/// Raises the InitDialog event.
		/// </summary>
		protected virtual void OnInitDialog(EventArgs e) 
		{
			if( InitDialog != null )
			{
				InitDialog(this, e);
			}
		}

		/// <summary>
		/// Occurs when the dialog box is displayed.
		/// </summary>
		[Description("Occurs when the dialog box is displayed.")]
		public event EventHandler Show;

		/// <summary>
		/// Raises the Show event.
		/// </summary>
		protected virtual void OnShow(EventArgs e) 
		{
			if( Show != null )
			{
				Show(this, e);
			}
		}
	
		/// <summary>
		/// Occurs when the dialog box closes.
		/// </summary>
		[Description("Occurs when the dialog box closes.")]
		public event EventHandler Close;

		/// <summary>
		/// Raises the CLose event.
		/// </summary>
		protected virtual void OnClose(EventArgs e) 
		{
			// State is reset before Close is raised, so handlers see a zero Handle. Pop removes
			// whatever is on top, which is this dialog's entry when dialogs close in the reverse
			// of the order they were shown.
			m_bCreated = false;
			m_dlgHandle = IntPtr.Zero;
			m_dlgStack.Pop();
			if( Close != null )
			{
				Close(this, e);
			}
		}

		/// <summary>
		/// Keys are control IDs converted with Convert.ToInt32, and values are the text to set.
		/// Entries with a null key or a null or blank value are skipped. Returns false when there
		/// is no dialog handle.
		/// </summary>
		protected virtual bool SetCaptions(Hashtable captions)
		{
			if( m_dlgHandle == IntPtr.Zero )
			{
				return false;
			}

			foreach ( DictionaryEntry entry in captions )
			{
				if( entry.Key == null || entry.Value == null || entry.Value.ToString().Trim() == string.Empty)
				{
					continue;
				}
				int controlID = Convert.ToInt32(entry.Key);
				NativeMethods.SetDlgItemText(m_dlgHandle, controlID, entry.Value.ToString());
			}
			return true;
		}
		
		#endregion

		public static ExCommonDialog FromHandle(IntPtr handle)
		{
			// Two pointer-sized unmanaged buffers, one for the type reply and one for the
			// GCHandle, are always freed in finally.
			IntPtr pDialogType = Marshal.AllocHGlobal(IntPtr.Size);
			IntPtr pPtr        = Marshal.AllocHGlobal(IntPtr.Size);
			try
			{
				// The buffer is zeroed first, so for a window that ignores this message the value
				// read next is zero.
				Marshal.WriteInt32(pDialogType, 0);
				NativeMethods.SendMessage( handle, (uint)MarshalMessages.GETVALUE, pDialogType, IntPtr.Zero );
				int nDlgType = Marshal.ReadInt32(pDialogType);
				ExCommonDialog dlg = null;
				// A zero handle, or a window that does not write Yes into the buffer, yields null.
				if( handle != IntPtr.Zero && nDlgType == (int)TypeMessage.Yes )
				{	
					NativeMethods.SendMessage( handle, (uint)MarshalMessages.GETOBJECT, pDialogType, pPtr );
					nDlgType = Marshal.ReadInt32(pDialogType);
					IntPtr ptr = Marshal.ReadIntPtr(pPtr);
					// Target gives the instance; Free releases only the handle allocated for this
					// reply, not the dialog object.
					GCHandle h = (GCHandle)ptr;
					dlg = (ExCommonDialog)h.Target;
					h.Free();
				}
				return dlg;
			}
			catch
			{
				// Any failure during the exchange yields null.
				return null;
			}
			finally
			{
				Marshal.FreeHGlobal(pDialogType);
                Marshal.FreeHGlobal(pPtr);
			}
		}
	}
}
