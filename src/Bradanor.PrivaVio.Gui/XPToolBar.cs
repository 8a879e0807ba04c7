/*
 * Draws a custom-painted toolbar on top of the WinForms ToolBar, shifting every button right by
 * the logo width, ButtonsOffset and ButtonSpacing per index. The same shift is used by hit
 * testing, painting and resize-time hiding, so these must stay in step. Mouse handlers track a
 * hovered index and a pressed index, both -1 when unset, and OnPaint turns them into a per-button
 * state that picks which image collection to draw from. Clicks are raised from OnMouseUp when a
 * logo or positive offset is set, and reach listeners only if the mouse is still over the same
 * button. Hints go to an IActionNotify form, and an optional native tracking tooltip shows near
 * the cursor.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
namespace Bradanor.PrivaVio.Gui
{
	public class XPToolBar : ToolBar
	{
		/// <summary>
		/// Four image collections indexed by each button's ImageIndex; NormalImages is the fallback
		/// whenever a state's collection is null or too short.
		/// </summary>
		ImagesCollection m_normalImages;
		ImagesCollection m_activeImages;
		ImagesCollection m_downImages;
		ImagesCollection m_selImages;
		/// <summary>
		/// Edge and corner images set by Localize; the frame is painted only when both are
		/// non-null.
		/// </summary>
		Image m_corner = null;
		Image m_line = null;

		/// <summary>
		/// Index of the enabled button under the mouse, or -1; compared against in OnButtonClick,
		/// so it must still be set when a click is raised.
		/// </summary>
		int m_nCurrentActiveBtn;
		/// <summary>
		/// Index of the button where the left mouse button went down, or -1; cleared on mouse up.
		/// </summary>
		int m_nCurrentPressedBtn;

        /// <summary>
        /// Painting state chosen in OnPaint: Active when hovered, Pressed while held down, Pushed
        /// when the button's Pushed flag is set.
        /// </summary>
        public enum HMButtonState
        {
            Normal,
            Active,
            Pushed,
            Pressed
        }
        
        public XPToolBar()
		{
			m_normalImages = new ImagesCollection( this );
			m_activeImages = new ImagesCollection( this );
			m_downImages = new ImagesCollection( this );
			m_selImages = new ImagesCollection( this );
			m_nCurrentActiveBtn = -1;
			m_nCurrentPressedBtn = -1;
			ResizeRedraw = true;
			LogoImage = null;
			ButtonsOffset = 0;
			StartColor = Color.FromArgb( 246, 233, 243 );
			EndColor = Color.FromArgb( 245, 208, 233 );
			// UserPaint with double buffering puts all drawing in OnPaintBackground and OnPaint
			// instead of the native toolbar's drawing.
			SetStyle( ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			UpdateStyles();
			// The tooltip window starts without a handle; ShowFloatToolTip creates one per tip,
			// and OnMouseLeave destroys it.
			toolTip = new NativeWindow();
			// Floating tips are drawn only while ShowToolTips is true, so they stay off until a
			// caller turns it on.
			ShowToolTips = false;
		}
		/// <summary>
		/// Loads the frame images that OnPaint draws around the toolbar; until this runs, no frame
		/// is drawn.
		/// </summary>
		public void Localize( Localizer l )
		{
			m_corner = l.GetImage( XmlNodes.EBTN_ROUND );
			m_line = l.GetImage( XmlNodes.EBTN_LINE );
		}
		[DefaultValue( (string)null )]
		[
			Editor(typeof(ImagesCollectionEditor), typeof(UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ImagesCollection SelectedImages
		{
			get { return m_selImages; }
			set { m_selImages = value; }
		}
	
		[DefaultValue( (string)null )]
		[
			Editor(typeof(ImagesCollectionEditor), typeof(UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public ImagesCollection NormalImages
		{
			get { return m_normalImages; }
			set { m_normalImages = value; }
		}
		private Image m_imgBackGround = null;
		[DefaultValue((string)null)]
		public Image BackGroundImage
		{
			get { return m_imgBackGround; }
			set
			{
				m_imgBackGround = value;
			}
		}
		[Browsable( true )]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set
			{
				base.ForeColor = value;
				Invalidate();
			}
		}
		private Color m_gradienStart;
		public Color StartColor
		{
			get { return m_gradienStart; }
			set
			{
				if ( m_gradienStart != value )
				{
					m_gradienStart = value;
					Invalidate();
				}
			}
		}
		private Color m_gradientEnd;
		public Color EndColor
		{
			get { return m_gradientEnd; }
			set
			{
				if ( m_gradientEnd != value )
				{
					m_gradientEnd = value;
					Invalidate();
				}
			}
		}
		private Image m_logoImage;
		public Image LogoImage
		{
			get { return m_logoImage; }
			set
			{
				if ( m_logoImage != value )
				{
					m_logoImage = value;
					Invalidate();
				}
			}
		}
		private int m_nButtonsOffs;
		public int ButtonsOffset
		{
			get { return m_nButtonsOffs; }
			set
			{
				if ( m_nButtonsOffs != value )
				{
					m_nButtonsOffs = value;
					Invalidate();
				}
			}
		}
		int m_endWrapWidth;
		public int WrapableWidth
		{
			get { return m_endWrapWidth; }
			set
			{
				if ( m_endWrapWidth != value )
				{
					m_endWrapWidth = value;
					Invalidate();
				}
			}
		}
		int m_nButtonRadius;
		public int ButtonCornerRadius
		{
			get { return m_nButtonRadius; }
			set
			{
				if ( m_nButtonRadius != value )
				{
					m_nButtonRadius = value;
					Invalidate();
				}
			}
		}
		int m_nButtonSpacing;
		public int ButtonSpacing
		{
			get { return m_nButtonSpacing; }
			set
			{
				if ( m_nButtonSpacing != value )
				{
					m_nButtonSpacing = value;
					Invalidate();
				}
			}
		}
		[DefaultValue((string)null)]
			[
			Editor(typeof(ImagesCollectionEditor), typeof(UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
			]
		public ImagesCollection ActiveImages
		{
			get { return m_activeImages; }
			set { m_activeImages = value; }
		}
		[DefaultValue((string)null)]
			[
			Editor(typeof(ImagesCollectionEditor), typeof(UITypeEditor)),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
			]
		public ImagesCollection DownImages
		{
			get { return m_downImages; }
			set { m_downImages = value; }
		}
		/// <summary>
		/// True until the mouse first hovers over a button with tip text; while true, moving
		/// between buttons does not pop a floating tip. OnMouseLeave sets it back to true.
		/// </summary>
		bool m_bfirstHint = true;
		
		private void ShowFloatToolTip( int x, int y, string info )
		{
			// A blank tip text shows nothing and leaves any existing tip in place.
			if ( info.Trim().Length == 0 )
				return;
			CreateParams cp = new CreateParams();
			cp.ClassName = "tooltips_class32";
			cp.Style = unchecked((int)0x80000003 );
			cp.Parent = this.Handle;
			cp.Caption = string.Empty;
			TOOLINFO ti = new TOOLINFO();
			// Only one tip window exists at a time: any earlier one is deactivated and destroyed
			// before a new one is created.
			if ( toolTip.Handle != IntPtr.Zero )
			{
				NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_SETMAXTIPWIDTH, 0, 300 );
				NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_TRACKACTIVATE, 0, ref ti ); 
				DestroyToolTip();
				toolTip.AssignHandle( IntPtr.Zero );
			}
			toolTip.CreateHandle( cp );
			IntPtr ptest = new IntPtr(-1);
			// Places the tip at screen coordinates x, y, topmost, without resizing or activating
			// it.
			NativeMethods.SetWindowPos( toolTip.Handle, ptest, x, y, 25, 25, NativeMethods.SWP_NOSIZE | NativeMethods.SWP_NOACTIVATE );
			
			ti.cbSize = Marshal.SizeOf( ti );
			ti.uFlags = NativeMethods.TTF_TRACK;
			ti.hwnd = this.Handle;
			ti.lpszText = info;
			int bg = ColorTranslator.ToWin32( Color.LightYellow );
			int crt = ColorTranslator.ToWin32( Color.Black );

			NativeMethods.GetClientRect( Handle, ref ti.rect );
			// The tool rectangle is zeroed after reading the client rect, so the tip is placed
			// only by the tracking position.
			ti.rect.right = ti.rect.top = ti.rect.left = ti.rect.bottom = 0;
			// Packs x into the low 16 bits and y into the high 16 bits; for x 100 and y 50 this is
			// 100 + 50 * 65536 = 3276900.
			int pos = ( x | ( y << 16 ) );  
			NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_ADDTOOL, 0, ref ti );
			NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_SETTIPBKCOLOR, bg, ref ti );
			NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_SETTIPTEXTCOLOR, crt, ref ti );
			NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_TRACKPOSITION, 0, pos );
			NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_SETMAXTIPWIDTH, 0, 300 );
			// Activating tracking last makes the tip appear only after its colours, position and
			// width are set.
			NativeMethods.SendMessage( toolTip.Handle, NativeMethods.TTM_TRACKACTIVATE, 1, ref ti );
		}
		/// <summary>
		/// Paint Background for run-in style buttons
		/// </summary>
		public void PaintButtonBackgroundA( PaintEventArgs pe, HMButtonState btnState )
		{
			// In the Normal state both colours stay Empty and nothing is filled, though the brush
			// is still created and disposed.
			Color sc = Color.Empty;
			Color ec = Color.Empty;
			switch( btnState )
			{
				case HMButtonState.Active:
					sc = Color.White;
					ec = Color.FromArgb( 227, 197, 147 );
					break;
				// Pushed and Pressed share the same colours here.
				case HMButtonState.Pushed:
					ec = Color.White;
					sc = Color.FromArgb( 227, 197, 147 );
					break;
				case HMButtonState.Pressed:
					ec = Color.White;
					sc = Color.FromArgb( 227, 197, 147 );
					break;
				case HMButtonState.Normal:
					break;
			}
			LinearGradientBrush brush = new LinearGradientBrush( pe.ClipRectangle, sc, ec, LinearGradientMode.ForwardDiagonal );
			
			if ( btnState != HMButtonState.Normal )
			{
				Pen p = new Pen( Color.FromArgb( 0, 0, 170 ), 1 );
				// A nonzero radius fills a native round-rect region with no border; a zero radius
				// fills the rectangle and outlines it with the blue pen.
				if ( ButtonCornerRadius != 0 )
				{
					Rectangle r9 = pe.ClipRectangle;
					IntPtr roundRectRgn = NativeMethods.CreateRoundRectRgn( r9.Left, pe.ClipRectangle.Top, pe.ClipRectangle.Right, pe.ClipRectangle.Bottom, ButtonCornerRadius, ButtonCornerRadius );
					Region currentRegion = Region.FromHrgn( roundRectRgn );
					currentRegion.ReleaseHrgn( roundRectRgn );

					if ( currentRegion != null )
					{
						pe.Graphics.FillRegion( brush, currentRegion );
						currentRegion.Dispose();
					}
				}
				else
				{
					pe.Graphics.FillRectangle( brush, pe.ClipRectangle );
					pe.Graphics.DrawRectangle( p, pe.ClipRectangle );
				}
				p.Dispose();
			}
			brush.Dispose();
		}
		/// <summary>
		/// Draws the same states as PaintButtonBackgroundA, but with a vertical gradient and a
		/// rounded path that is both filled and outlined.
		/// </summary>
		public void PaintButtonBackground( PaintEventArgs pe, HMButtonState btnState )
		{
			Color sc = Color.Empty;
			Color ec = Color.Empty;
			switch( btnState )
			{
				case HMButtonState.Active:
					sc = Color.White;
					ec = Color.FromArgb( 255, 212, 151 );
					break;
				case HMButtonState.Pushed:
					sc = Color.FromArgb( 255,209,140 );
					ec = Color.FromArgb( 254,156,79 );
					break;
				case HMButtonState.Pressed:
					sc = Color.FromArgb( 254, 148, 81 );
					ec = Color.FromArgb( 255, 210, 141 );
					break;
				case HMButtonState.Normal:
					break;
			}
			LinearGradientBrush brush = new LinearGradientBrush( pe.ClipRectangle, sc, ec, LinearGradientMode.Vertical );
			if ( btnState != HMButtonState.Normal )
			{
				Pen p = new Pen( Color.FromArgb( 0, 0, 170) , 1 );
				
				if ( ButtonCornerRadius != 0 )
				{
					// The path is flattened into line segments before it is turned into the region
					// that is filled.
					GraphicsPath path = CreateRoundRect( pe.ClipRectangle, ButtonCornerRadius);
					path.Flatten();
					Region currentRegion = new Region(path);
					if ( currentRegion != null )
					{
						pe.Graphics.FillRegion( brush, currentRegion );
						pe.Graphics.DrawPath( p, path  );
					}
				}
				else
				{
					pe.Graphics.FillRectangle( brush, pe.ClipRectangle );
					pe.Graphics.DrawRectangle( p, pe.ClipRectangle );
					
				}
			}
		}

		/// <summary>
		/// Hit tests with the same shift that OnPaint applies. For a 32-pixel logo, ButtonsOffset 4
		/// and ButtonSpacing 6, button 2 moves right by 32 + 4 + 12 = 48. It returns the first
		/// enabled button containing the point, or -1.
		/// </summary>
		protected int ButtonIndexFromPoint( Point pt )
		{
			int xAdd = ( LogoImage != null ? LogoImage.Width : 0 ) + ButtonsOffset ;
			for ( int i = 0; i < Buttons.Count; i++ )
			{
				Rectangle r = Buttons[i].Rectangle;
				r.Offset( ButtonSpacing * i + xAdd, 0 );
				if ( r.Contains( pt ) && Buttons[i].Enabled )
					return i;
			}
			return -1;
		}
		protected void DrawLogo( Graphics g )
		{
			try
			{
				ImageAttributes attribs = new ImageAttributes();
				// Draws the logo at x 0, centred vertically: a control 40 high with a 24-high logo
				// puts it at y 8.
				Point x = new Point( 0, ( Height - m_logoImage.Height ) / 2);
				Rectangle cornerRect = new Rectangle( x,m_logoImage.Size );
				g.DrawImage( m_logoImage, cornerRect, 0, 0, m_logoImage.Width, m_logoImage.Height, GraphicsUnit.Pixel, attribs );
			}
			catch( Exception e )
			{
				// Drawing errors are shown to the user rather than propagated out of OnPaint.
				MessageShower.ShowError( e.Message );
			}
		}

		/// <summary>
		/// Clears the Pushed flag on every button except the one currently held down.
		/// </summary>
		public void ResetAllChecking()
		{
			foreach( ToolBarButton btn in this.Buttons )
			{
				if ( Buttons.IndexOf( btn ) != m_nCurrentPressedBtn )
					btn.Pushed = false;
			}
		}
		/// <summary>
		/// Builds a closed outline from the top edge clockwise. Each corner arc sits in a square of
		/// side 2 * radius and sweeps 90 degrees, starting at 270 (top right), 0 (bottom right), 90
		/// (bottom left) and 180 (top left).
		/// </summary>
		protected GraphicsPath CreateRoundRect( Rectangle rect,int radius )
        {
                GraphicsPath path = new GraphicsPath();
				path.AddLine( rect.Left + radius, rect.Top, rect.Right - radius * 2 , rect.Top );
				path.AddArc( rect.Right -radius * 2, rect.Top, radius * 2, radius * 2, 270F, 90F );
				path.AddLine( rect.Right ,rect.Top + radius, rect.Right, rect.Bottom - radius * 2 );
				path.AddArc( rect.Right -radius * 2, rect.Bottom -radius * 2, radius * 2, radius * 2, 0, 90F );

				path.AddLine( rect.Right -radius * 2, rect.Bottom, rect.Left + radius * 2, rect.Bottom );
				path.AddArc( rect.Left ,rect.Bottom -radius * 2, radius * 2,radius * 2, 90F, 90F );
				path.AddArc( rect.Left, rect.Top, radius * 2,radius * 2, 180F, 90F );
				return path;
		}
		/// <summary>
		/// Hovering over a button with tip text shows the floating tip, if enabled, and the form
		/// hint. It also ends the first-hint wait, so later moves between buttons show tips at
		/// once.
		/// </summary>
		protected override void OnMouseHover( EventArgs e )
		{
			base.OnMouseHover( e );
			Point formPoint = this.PointToClient( Cursor.Position );
			int btnIndex = ButtonIndexFromPoint( formPoint );
			if ( btnIndex != -1 && Buttons[btnIndex].ToolTipText.Length > 0 )
			{
				if ( ShowToolTips == true )
					ShowFloatToolTip( Cursor.Position.X, Cursor.Position.Y + 24, Buttons[btnIndex].ToolTipText );
				Form pForm = FindForm();
				if ( pForm != null && pForm is IActionNotify )
				{
					string str = Buttons[btnIndex].ToolTipText;
					if ( str.Trim().Length > 0 )
						( ( IActionNotify )pForm ).ShowHint( str );
				}
				m_bfirstHint = false;
			}
		}
		protected override void WndProc(ref Message m)
		{
			// Swallows this message entirely, so the base class never sees it.
			if ( m.Msg == 78 )//0x4E 
				return;
			if ( m.Msg == 131 )//	WM_NCCALCSIZE 
			{
				// With WParam zero, lParam is a RECT whose second int at byte offset 4 is top.
				// Lowering it by 2 extends the client area 2 pixels into the top non-client edge.
				if ( m.WParam == IntPtr.Zero )//lParam points to a RECT. 
				{
					int top = Marshal.ReadInt32( m.LParam, 4 );
					Marshal.WriteInt32( m.LParam, 4, top - 2 );
				}
				else
				{
					// With WParam 1, the same 2-pixel change is made to the first rectangle of
					// NCCALCSIZE_PARAMS, which is then written back.
					if ( m.WParam == new IntPtr( 1 ) )//lParam points to an NCCALCSIZE_PARAMS. 
					{
						NCCALCSIZE_PARAMS pSizeParams = (NCCALCSIZE_PARAMS)Marshal.PtrToStructure( m.LParam, typeof( NCCALCSIZE_PARAMS ) );
						pSizeParams.rgrc0.top -= 2;
						Marshal.StructureToPtr( pSizeParams, m.LParam, false );
					}
				}
			}
			base.WndProc( ref m );
		}

		protected override void OnPaintBackground( PaintEventArgs pe )
		{
			Brush myBrush;
			Rectangle r = new Rectangle( new Point( 0, 0 ), this.Size ); 
			// A background image is tiled with flipping and takes priority over the
			// StartColor-to-EndColor vertical gradient.
			if ( BackGroundImage != null )
				myBrush = new TextureBrush( BackGroundImage, WrapMode.TileFlipXY );
			else
			{
				LinearGradientBrush _myBrush = new LinearGradientBrush( r, StartColor, EndColor, LinearGradientMode.Vertical );
				myBrush = _myBrush;
			}
			pe.Graphics.FillRectangle( myBrush, r );
			// A 2-pixel line along y = Height marks the bottom edge.
			pe.Graphics.DrawLine( new Pen( Color.FromArgb( 157, 67, 67 ), 2 ), 0, Height, Width, Height );
			myBrush.Dispose();
		}
		Icon GetIcon( ImageList imgLst, int index )
		{
			// Returns null when no icon handle comes back for the index.
			IntPtr icon = NativeMethods.ImageList_GetIcon( imgLst.Handle, index, 0x20 );
			if ( icon != IntPtr.Zero )
				return Icon.FromHandle( icon );
			return null;
		}
		/// <summary>
		/// Returns false without drawing when the collection or the image at the index is null;
		/// otherwise draws at the image's own size.
		/// </summary>
		private bool DrawIcon( Graphics g, ImagesCollection imgLst, int index, int x, int y )
		{
			if ( imgLst == null )
				return false;
			Image img = imgLst[index];
			if ( img == null )
				return false;
			g.DrawImage( img, new Rectangle( x, y, img.Width, img.Height ) );
			return true;
		}

		protected override void OnPaint( PaintEventArgs pe )
		{
			try
			{
				if ( LogoImage != null )
					DrawLogo( pe.Graphics );
				// Hidden buttons are skipped, but their index still adds ButtonSpacing to the
				// shift of later buttons, so positions match ButtonIndexFromPoint.
				for ( int i = 0; i < Buttons.Count; i++ )
				{
					ToolBarButton btn = Buttons[i];
					if ( btn.Visible )
					{
						Rectangle r = btn.Rectangle;
						r.Offset( ButtonsOffset + ButtonSpacing * i, 0 );
						if ( LogoImage != null )
							r.Offset( LogoImage.Width, 0 );
						{
							// The later checks override the earlier ones: a pushed button is
							// always Pushed; otherwise Pressed beats Active. A hovered and held,
							// unpushed button ends Pressed.
							HMButtonState state = HMButtonState.Normal;
							if ( i == m_nCurrentActiveBtn  )
								state = HMButtonState.Active;
							if ( i == m_nCurrentPressedBtn )
								state = HMButtonState.Pressed;
							if ( btn.Pushed )
								state = HMButtonState.Pushed;
							if ( !btn.Pushed && i == m_nCurrentActiveBtn )
								state = HMButtonState.Active;
							if ( !btn.Pushed && i == m_nCurrentPressedBtn )
								state = HMButtonState.Pressed;
							// Buttons with no image index or no NormalImages are not drawn at all,
							// text included.
							if ( NormalImages != null && btn.ImageIndex != -1 )
							{
								// Centres the image horizontally: a 40-wide button with a 24-wide
								// image gives r.X + (16 >> 1) = r.X + 8. An index beyond
								// NormalImages leaves it at r.X.
								int offset = r.X + ( btn.ImageIndex < NormalImages.Count ? ( r.Width - NormalImages[btn.ImageIndex].Width ) >> 1 : 0);
								int yOffset = r.Y;
								StringFormat _format = new StringFormat();
								// Text is centred horizontally and aligned to the bottom of the
								// button rectangle.
								_format.LineAlignment = StringAlignment.Far;
								_format.Alignment = StringAlignment.Center;
								if ( btn.Enabled )
								{
									switch( state )
									{
										case HMButtonState.Active:
											if ( ActiveImages != null && btn.ImageIndex < ActiveImages.Count )
												DrawIcon( pe.Graphics, ActiveImages, btn.ImageIndex, offset, yOffset );
											else
												DrawIcon( pe.Graphics, NormalImages, btn.ImageIndex, offset, yOffset );
											break;
										case HMButtonState.Pressed:
											if ( DownImages != null && btn.ImageIndex < DownImages.Count )
												DrawIcon( pe.Graphics, DownImages, btn.ImageIndex, offset, yOffset );
											else
												DrawIcon( pe.Graphics, NormalImages, btn.ImageIndex, offset, yOffset );
											break;
										case HMButtonState.Pushed:
										default:
											// The selected image is used only when the button is
											// actually pushed, so any other fall-through state
											// draws the normal image.
											if ( btn.Pushed && SelectedImages != null && btn.ImageIndex < SelectedImages.Count )
												DrawIcon( pe.Graphics, SelectedImages, btn.ImageIndex, offset, yOffset );
											else
												DrawIcon( pe.Graphics, NormalImages, btn.ImageIndex, offset, yOffset );
											break;
									}
									pe.Graphics.DrawString( btn.Text, Font, new SolidBrush( ForeColor ), r, _format );
								}
								else
								{
									// Disabled buttons need a normal image at their index. The
									// text is drawn twice, the second pass in translucent grey
									// over the first.
									if ( btn.ImageIndex < NormalImages.Count )
									{
										Image image = NormalImages[btn.ImageIndex];
										ControlPaint.DrawImageDisabled( pe.Graphics, image, offset, yOffset, Color.Transparent );
										pe.Graphics.DrawString( btn.Text, Font, new SolidBrush( ForeColor ), r, _format );
										pe.Graphics.DrawString( btn.Text, Font, new SolidBrush( Color.FromArgb( 200, 192, 192, 192 ) ), r, _format );
									}
								}
							}
						}
					}
				}
			}
			catch( Exception ex )
			{
				// Paint errors go to the console so the frame below is still drawn.
				System.Console.WriteLine( ex.Message );
			}
			if ( m_line != null && m_corner != null )
			{
				// RotateFlip changes the shared images in place, so every rotation is undone
				// before the method ends. Net turns: 90 + 270 = 360 for the right edge, 270 + 90 =
				// 360 for the left edge, and 270 + 90 for the corner.
				pe.Graphics.DrawImage( m_line, 0, 0, Width + 50,3 );
				m_line.RotateFlip( RotateFlipType.Rotate90FlipNone );
				pe.Graphics.DrawImage( m_line, Width - 3, 0, 3, Height );
				m_line.RotateFlip( RotateFlipType.Rotate270FlipNone );
				m_line.RotateFlip( RotateFlipType.Rotate270FlipNone );
				pe.Graphics.DrawImage( m_line, 0, 0, 3, Height );
				m_line.RotateFlip( RotateFlipType.Rotate90FlipNone );
				
				pe.Graphics.DrawImage( m_corner, Width - 5, 0, 5, 5 );
				m_corner.RotateFlip( RotateFlipType.Rotate270FlipNone );
				pe.Graphics.DrawImage( m_corner, 0, 0, 5, 5 );
				m_corner.RotateFlip( RotateFlipType.Rotate90FlipNone );
			}
		}
		/// <summary>
		/// Called after the hovered index changes. It shows the floating tip for the new button,
		/// only once the first hover has happened, and passes non-blank tip text to an
		/// IActionNotify form.
		/// </summary>
		protected void OnCurrentActiveButtonChanged()
		{
			Point formPoint = this.PointToClient( Cursor.Position );
			int btnIndex = ButtonIndexFromPoint( formPoint );
			if ( btnIndex != -1 )
			{
				
				int xAdd = ( LogoImage != null ? LogoImage.Width : 0 ) + ButtonsOffset ;
				
				Rectangle r = Buttons[btnIndex].Rectangle;
				r.Offset( ButtonSpacing * btnIndex + xAdd, 0 );
				if ( ShowToolTips && !m_bfirstHint )
					ShowFloatToolTip( Cursor.Position.X, Cursor.Position.Y + 24, Buttons[btnIndex].ToolTipText );
				Form pForm = FindForm();
				if ( pForm != null && pForm is IActionNotify )
				{
					string str = Buttons[btnIndex].ToolTipText;
					if ( str.Trim().Length > 0 )
						( ( IActionNotify )pForm ).ShowHint( str );
				}
			}
		}
		protected override void OnMouseMove( MouseEventArgs e )
		{
			Point pt = new Point( e.X, e.Y );
				int btnIndex = ButtonIndexFromPoint( pt );	
			
			// Repaints and notifies only when the hovered index actually changes, not on every
			// move.
			if ( m_nCurrentActiveBtn != btnIndex )
			{
				Invalidate();
				m_nCurrentActiveBtn = btnIndex;
				OnCurrentActiveButtonChanged();
			}
			// The hand cursor is shown only over an enabled button that is not pushed.
			if ( btnIndex == -1 || ( btnIndex != -1 && Buttons[btnIndex].Pushed ) )
				this.Cursor = HMCursors.DefaultCursor;
			else
				this.Cursor = HMCursors.HandCursor;
			base.OnMouseMove( e );
		}
		
		protected override void OnMouseUp( MouseEventArgs e )
		{
			// A click is raised here only when a logo is set or the offset is positive, and never
			// for a pushed button. It runs before the hovered index is cleared, because
			// OnButtonClick compares against it.
			if ( LogoImage != null || ButtonsOffset > 0 )
			{
				if ( m_nCurrentPressedBtn != -1 )
				{
					ToolBarButton btn = Buttons[m_nCurrentPressedBtn];
					if ( !btn.Pushed )
					{
						ToolBarButtonClickEventArgs arg = new ToolBarButtonClickEventArgs( btn );
						OnButtonClick( arg );
					}
				}
			}
			m_nCurrentActiveBtn = -1;
			m_nCurrentPressedBtn = -1;
			Invalidate();
			base.OnMouseUp( e );
		}
		protected override void OnMouseDown( MouseEventArgs e )
		{
			// Only the left button records a press; a press over a button hides the form hint.
			if ( e.Button == MouseButtons.Left )
			{
				Point pt = new Point( e.X, e.Y );
				m_nCurrentPressedBtn = ButtonIndexFromPoint( pt );
				if ( m_nCurrentPressedBtn != -1 )
				{
					Form pForm = FindForm();
					if ( pForm != null && pForm is IActionNotify )
						( ( IActionNotify )pForm ).HideHint();
				}
				Invalidate();
			}
			base.OnMouseDown( e );
		}
		NativeWindow toolTip;
		/// <summary>
		/// Destroys the tip's window. Mono's X11 driver takes every window it destroys for a
		/// control's and throws InvalidCastException for this one, which it never shows (the tip
		/// messages reach no window there): it is then left as it is.
		/// </summary>
		private void DestroyToolTip()
		{
			try { toolTip.DestroyHandle(); } catch (InvalidCastException) { }
		}
		/// <summary>
		/// Leaving clears the hover, destroys any floating tip and restores the first-hint wait.
		/// </summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			m_nCurrentActiveBtn = -1;
			Invalidate();
			if ( toolTip != null && toolTip.Handle != IntPtr.Zero )
			{
				DestroyToolTip();
				toolTip.AssignHandle( IntPtr.Zero );
			}
			m_bfirstHint = true;
			base.OnMouseLeave (e);
		}
		
		/// <summary>
		/// The click reaches listeners only if the clicked button is still the hovered one.
		/// Releasing over a different button raises nothing, and the hover is cleared first.
		/// </summary>
		protected override void OnButtonClick( ToolBarButtonClickEventArgs e )
		{
			int j = Buttons.IndexOf( e.Button );
			if ( j == m_nCurrentActiveBtn )
			{
				m_nCurrentActiveBtn = -1;
				base.OnButtonClick( e );
			}
		}

		/// <summary>
		/// Hides every button whose shifted rectangle overlaps the strip WrapableWidth wide at the
		/// right edge. With Width 500 and WrapableWidth 60, anything reaching past x 440 is hidden.
		/// </summary>
		protected override void OnResize( EventArgs e )
		{
			base.OnResize( e );
			if ( Buttons != null )
			{
				Rectangle rect = new Rectangle( Width - WrapableWidth, 0, WrapableWidth, Height );;
				for( int i = 0; i < Buttons.Count; i++ )
				{
					ToolBarButton btn = Buttons[i];
					Rectangle rBtn = btn.Rectangle;
					rBtn.Offset( ButtonsOffset + ButtonSpacing * i, 0 );
					if ( LogoImage != null )
						rBtn.Offset( LogoImage.Width, 0 );
					btn.Visible = !rect.IntersectsWith( rBtn );
				}

			}
		}
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			if ( disposing )
			{
				// Each image collection is disposed only when non-null, since the setters accept
				// null.
				if ( NormalImages != null )
					NormalImages.Dispose();
				if ( ActiveImages != null )
					ActiveImages.Dispose();
				if ( SelectedImages != null )
					SelectedImages.Dispose();
				if ( DownImages != null )
					DownImages.Dispose();
			}
		}
	}
}
