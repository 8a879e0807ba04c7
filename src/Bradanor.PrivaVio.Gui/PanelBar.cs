/*
 * A collapsible bar control with a clickable header strip, meant to live inside a PanelPane.
 * OnPaintBackground fills the whole client area with a horizontal gradient. OnPaint draws only the
 * header, either from the pane's skin images or as a gradient with an arrow and a shadow. The
 * mouse handlers move m_eHeaderState between the ItemState values and repaint just the header. A
 * header click while the pane is not animating calls Expand, which sets Expanded (raising
 * StateChanged) and then asks the pane to lay out with ExpandPanel. Without a PanelPane parent,
 * m_panelPane stays null, and Expanded, Expand and Collapse leave the state unchanged.
 */
using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;	
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// PanelBarDesigner hides BackColor, Size, HeaderHeight, Location and Expanded from the
	/// properties window, so those are set from code rather than by designer edits.
	/// </summary>
	[Designer(typeof(PanelBarDesigner))]
	public class PanelBar : Control, ISupportInitialize
	{
		#region Delegates

		public delegate void StateChangedHandler(object sender, System.EventArgs args);
		
		#endregion

		#region Enums

		/// <summary>
		/// The mouse handlers set these states: Active on hover over a collapsed header, Pressed on
		/// mouse down, Pushed on mouse up, and Normal on leave. Neither paint method has a case for
		/// Pushed, so PaintHeader uses the base colors and PaintSkinHeader draws no image.
		/// </summary>
		public enum ItemState
		{
			Normal = 0,
			Active,
			Pressed,
			Pushed
		}

		#endregion Enums

		/// <summary>
		/// The owning pane, or null when the parent is not a PanelPane; painting, expanding and
		/// design-time layout all depend on it.
		/// </summary>
		private PanelPane m_panelPane;

		private	bool		m_bExpanded;

		private	Color		m_startColor;
		private	Color		m_endColor;
		private	Color		m_headerStartColor;
		private	Color		m_headerEndColor;
		/// <summary>
		/// Header area in client coordinates, used for hit-testing, for the OnPaint clip test and
		/// for InvalidateHeader; the HeaderHeight setter and OnSizeChanged rebuild it.
		/// </summary>
		private	Rectangle	m_HeaderRect;
		private	Color		m_HeaderTextStartColor;
		private	Color		m_HeaderTextEndColor;
		/// <summary>
		/// Initialize never assigns this, so it stays 0 until HeaderHeight is set; after that,
		/// OnSizeChanged rebuilds m_HeaderRect with a zero height.
		/// </summary>
		private	int			m_nHeaderHeight;

		private	ItemState	m_eHeaderState;

		private	string		m_strHeaderText;

		#region Properties

		/// <summary>
		/// The state changes only when there is a pane, the pane is not animating and the value
		/// differs; only then is StateChanged raised. Setting true during an animation leaves the
		/// value false but still repaints the whole control.
		/// </summary>
		public bool Expanded
		{
			get
			{
				return m_bExpanded;
			}
			set
			{
				if (value == true)
				{
					if (m_panelPane != null && m_bExpanded == false && !m_panelPane.IsAnimate)
					{
						m_bExpanded = value;
						this.OnStateChanged(new System.EventArgs());
					}
				}
				else
				{
					if (m_panelPane != null && !m_panelPane.IsAnimate && m_bExpanded == true)
					{
						m_bExpanded = value;
						this.OnStateChanged(new System.EventArgs());
					}
				}
				this.Invalidate();
			}
		}

		/// <summary>
		/// Each DefaultValue matches the value Initialize assigns, so the designer does not
		/// serialize unchanged colors.
		/// </summary>
		[DefaultValue(typeof(Color), "172, 224, 241")]
		public Color StartColor
		{
			get
			{
				return m_startColor;
			}
			set
			{
				if (m_startColor != value)
				{
					m_startColor = value;
					this.Invalidate();
				}
			}
		}

		[DefaultValue(typeof(Color), "172, 224, 241")]
		public Color EndColor
		{
			get
			{
				return m_endColor;
			}
			set
			{
				if (m_endColor != value)
				{
					m_endColor = value;
					this.Invalidate();
				}
			}
		}

		[DefaultValue(typeof(Color), "232, 230, 238")]
		public Color HeaderStartColor
		{
			get
			{
				return m_headerStartColor;
			}
			set
			{
				if (m_headerStartColor != value)
				{
					m_headerStartColor = value;
					this.InvalidateHeader();
				}
			}
		}

		[DefaultValue(typeof(Color), "184, 180, 204")]
		public Color HeaderEndColor
		{
			get
			{
				return m_headerEndColor;
			}
			set
			{
				if (m_headerEndColor != value)
				{
					m_headerEndColor = value;
					this.InvalidateHeader();
				}
			}
		}

		[DefaultValue("")]
		public string HeaderText
		{
			get
			{
				return m_strHeaderText;
			}
			set
			{
				if (m_strHeaderText != value)
				{
					m_strHeaderText = value;
					this.InvalidateHeader();
				}
			}
		}

		[DefaultValue(typeof(Color), "183, 175, 203")]
		public Color HeaderTextStartColor
		{
			get
			{
				return m_HeaderTextStartColor;
			}
			set
			{
				if (m_HeaderTextStartColor != value)
				{
					m_HeaderTextStartColor = value;
					InvalidateHeader();
				}
			}
		}

		[DefaultValue(typeof(Color), "211, 207, 223")]
		public Color HeaderTextEndColor
		{
			get
			{
				return m_HeaderTextEndColor;
			}
			set
			{
				if (m_HeaderTextEndColor != value)
				{
					m_HeaderTextEndColor = value;
					InvalidateHeader();
				}
			}
		}

		public int HeaderHeight
		{
			get
			{
				return m_nHeaderHeight;
			}
			set
			{
				if (m_nHeaderHeight != value)
				{
					m_nHeaderHeight = value;
					// The rectangle uses the current Width; for example, Width 200 and value 32
					// give (0,0,200,32).
					m_HeaderRect = new Rectangle(0, 0, this.Width, value);
					InvalidateHeader();
				}
			}
		}

		/// <summary>
		/// Built fresh from Width and HeaderHeight rather than from m_HeaderRect; the two agree
		/// once HeaderHeight or OnSizeChanged has rebuilt the field.
		/// </summary>
		public Rectangle HeaderRectangle
		{
			get
			{
				return new Rectangle(0, 0, Width, HeaderHeight);
			}
		}
		#endregion Properties

		#region Events

		public event StateChangedHandler StateChanged;

		#endregion Events

		public PanelBar(Control parent):base()
		{
			// The parent is assigned before Initialize, because Initialize sizes m_HeaderRect from
			// m_panelPane's width.
			this.Parent = parent;
			if (parent is PanelPane)
				m_panelPane = parent as PanelPane;
			Initialize();
			// User painting, all painting in WM_PAINT and double buffering let the background and
			// header draw in one buffered pass; UpdateStyles applies the change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		public PanelBar():
			base()
		{
			Initialize();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		/// <summary>
		/// Colors go through the property setters, which invalidate, while the header text and
		/// state are written straight to the fields. The 32-pixel header rectangle is set only when
		/// a pane is already known.
		/// </summary>
		protected void Initialize()
		{
			this.BeginInit();
			this.StartColor = Color.FromArgb(172, 224, 241);
			this.EndColor = Color.FromArgb(172, 224, 241);
			this.HeaderStartColor = Color.FromArgb(232, 230, 238);
			this.HeaderEndColor = Color.FromArgb(184, 180, 204);
			this.HeaderTextStartColor = Color.FromArgb(183, 175, 203);
			this.HeaderTextEndColor = Color.FromArgb(211, 207, 223);
			this.m_strHeaderText = String.Empty;
			this.m_eHeaderState = ItemState.Normal;
			this.Font = new Font("Microsoft Sans Serif", 18, FontStyle.Bold);
			if(m_panelPane != null)
				this.m_HeaderRect = new Rectangle(this.Location, new Size(this.m_panelPane.Width, 32));
			this.EndInit();
		}

		/// <summary>
		/// Expanded is set first, so StateChanged fires before the pane's ExpandPanel runs.
		/// </summary>
		public void Expand()
		{
			if (Parent is PanelPane)
			{
				this.Expanded = true;
				m_panelPane.ExpandPanel(this);
			}
		}

		public void Collapse()
		{
			if (Parent is PanelPane)
			{
				this.Expanded = false;
				m_panelPane.CollapsePanel(this);
			}
		}

		#region Mehthods

		protected override void OnPaint(PaintEventArgs e)
		{
			// The body is left to OnPaintBackground; invalidations that fall below the header skip
			// header drawing entirely.
			if (m_HeaderRect.IntersectsWith(e.ClipRectangle))
			{
				if (m_panelPane != null && m_panelPane.PaintFromSkins)
					PaintSkinHeader(e.Graphics);
				else
					PaintHeader(e.Graphics);
			}
		}

		/// <summary>
		/// When the client rectangle is empty, the clip rectangle is used instead. Any exception
		/// while building the gradient brush or filling is swallowed and the control is invalidated
		/// to request another paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			try
			{
				Rectangle	rRect = this.ClientRectangle;
				if (ClientRectangle.IsEmpty == true)
					rRect = pe.ClipRectangle;
				LinearGradientBrush	lgBrush = new LinearGradientBrush(rRect, StartColor, EndColor, LinearGradientMode.Horizontal);
				pe.Graphics.FillRectangle(lgBrush, rRect);
			}
			catch
			{
				Invalidate();
			}
		}

		/// <summary>
		/// The image comes from the pane's SkinGroup, chosen by header state and Expanded, and a
		/// missing image leaves the area unpainted. Text uses the pane's ForeColor by default,
		/// White when active and expanded, and a lightened ForeColor when active and collapsed or
		/// when pressed. The text is centered in the pane's font, with a top border line in
		/// HeaderEndColor.
		/// </summary>
		protected void PaintSkinHeader(Graphics g)
		{
			Rectangle	rRect = m_HeaderRect;
			Color		textColor = m_panelPane.ForeColor;
			if (m_panelPane != null)
			{
				switch (m_eHeaderState)
				{
					case ItemState.Normal:
						if (Expanded == true)
						{
							if (m_panelPane.SkinGroup.ExpandedNormalHeader != null)
								g.DrawImage(m_panelPane.SkinGroup.ExpandedNormalHeader, rRect);
						}
						else
						{
							if (m_panelPane.SkinGroup.CollapsedNormalHeader != null)
								g.DrawImage(m_panelPane.SkinGroup.CollapsedNormalHeader, rRect);
						}
						break;
					case ItemState.Active:
						if (Expanded == true)
						{
							if (m_panelPane.SkinGroup.ExpandedActiveHeader != null)
								g.DrawImage(m_panelPane.SkinGroup.ExpandedActiveHeader, rRect);
							textColor = System.Drawing.Color.White;
						}
						else
						{
							if (m_panelPane.SkinGroup.CollapsedActiveHeader != null)
								g.DrawImage(m_panelPane.SkinGroup.CollapsedActiveHeader, rRect);
							textColor = ControlPaint.LightLight(m_panelPane.ForeColor);
						}
						break;
					case ItemState.Pressed:
						if (Expanded == true)
						{
							if (m_panelPane.SkinGroup.ExpandedPressedHeader != null)
								g.DrawImage(m_panelPane.SkinGroup.ExpandedPressedHeader, rRect);
						}
						else
						{
							if (m_panelPane.SkinGroup.CollapsedPressedHeader != null)
								g.DrawImage(m_panelPane.SkinGroup.CollapsedPressedHeader, rRect);
						}
						textColor = ControlPaint.LightLight(m_panelPane.ForeColor);
						break;
				}
			}

			StringFormat	strFmt = new StringFormat();
			strFmt.Alignment = StringAlignment.Center;
			strFmt.LineAlignment = StringAlignment.Center;

			SolidBrush		brush = new SolidBrush(textColor);
			g.DrawString(HeaderText, m_panelPane.Font, brush, rRect, strFmt);
			g.DrawLine(new Pen(HeaderEndColor), m_HeaderRect.Left, m_HeaderRect.Top,
														m_HeaderRect.Right, m_HeaderRect.Top);
		}

		/// <summary>
		/// The Active state lightens slightly darkened base colors. The Pressed state builds the
		/// header gradient from the text colors. Expanded overrides both: a transparent header lets
		/// the background gradient show through, under white text. The text is left-aligned in the
		/// control's own font, followed by the arrow, a top line and the shadow.
		/// </summary>
		protected void PaintHeader(Graphics g)
		{
			Rectangle	rRect = m_HeaderRect;
			Color		hsColor = HeaderStartColor;
			Color		heColor = HeaderEndColor;
			Color		htsColor = HeaderTextStartColor;
			Color		hteColor = HeaderTextEndColor;

			switch (m_eHeaderState)
			{
				case ItemState.Active:
					hsColor = ControlPaint.LightLight(ControlPaint.Dark(hsColor, 0.01f));
					heColor = ControlPaint.LightLight(ControlPaint.Dark(heColor, 0.7f));
					htsColor = ControlPaint.LightLight(htsColor);
					hteColor = ControlPaint.LightLight(hteColor);
					break;
				case ItemState.Pressed:
					hsColor = ControlPaint.LightLight(ControlPaint.Dark(HeaderTextEndColor, 0.01f));
					heColor = ControlPaint.LightLight(HeaderTextStartColor);
					htsColor = Color.WhiteSmoke;
					hteColor = Color.White;
					break;
			}

			if (Expanded == true)
			{
				hsColor = heColor = Color.Transparent;
				htsColor = Color.WhiteSmoke;
				hteColor = Color.White;
			}

			LinearGradientBrush	lgBrush = new LinearGradientBrush(rRect, hsColor,
                                                              heColor,
                                                              LinearGradientMode.Vertical);

			g.FillRectangle(lgBrush, rRect);

			StringFormat	strFmt = new StringFormat();
			strFmt.Alignment = StringAlignment.Near;
			strFmt.LineAlignment = StringAlignment.Center;

			LinearGradientBrush	textBrush = new LinearGradientBrush(rRect, htsColor,
                                                              hteColor,
                                                              LinearGradientMode.Horizontal);

			g.DrawString(HeaderText, Font, textBrush, rRect, strFmt);

			DrawArrow(g);
			g.DrawLine(new Pen(HeaderEndColor), m_HeaderRect.Left, m_HeaderRect.Top,
														m_HeaderRect.Right, m_HeaderRect.Top);
			DrawShadow(g);
		}

		protected void InvalidateHeader()
		{
			// Passing false invalidates only this control and not its children; every
			// header-related setter and mouse state change goes through here.
			this.Invalidate(m_HeaderRect, false);
		}

		/// <summary>
		/// The header is converted to screen coordinates, moved 4 pixels up, and its top-left point
		/// is used to find the window there. Control.FromHandle gives null for non-managed windows,
		/// which fails the PanelBar test. For a 32-high header at (0,0), the rectangle ends at
		/// client y = -4 - 28 = -32 before it is handed to DrawBottomShadow.
		/// </summary>
		protected void DrawShadow(Graphics g)
		{
			Rectangle	rect = this.RectangleToScreen(this.m_HeaderRect);
			rect.Offset(0, -4);

			POINT	pt;
			pt.X = rect.X;
			pt.Y = rect.Y;

			IntPtr	iP = NativeMethods.WindowFromPoint(pt);
			
			if (iP != IntPtr.Zero)
			{
				Control	c = Control.FromHandle(iP);

				// A shadow is drawn only when the window found is a collapsed PanelBar.
				if (! (c is PanelBar) || (c is PanelBar && ((PanelBar)c).Expanded) ) return;

				rect = this.RectangleToClient(rect);
				rect.Offset(0, -m_HeaderRect.Height + 4);
				
				DrawHelper.DrawBottomShadow(g, rect);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// Points are placed relative to the right edge and the header's vertical middle. With
		/// Width 200 and HeaderHeight 32, the collapsed triangle is (170,12),(186,12),(178,20),
		/// pointing down. The expanded one is (169,20),(178,11),(186,19), pointing up.
		/// </summary>
		protected void DrawArrow(Graphics g)
		{
			// Antialiasing stays on this Graphics, so DrawShadow and the top line drawn afterwards
			// use it too.
			g.SmoothingMode = SmoothingMode.AntiAlias;

			GraphicsPath	gPath = new GraphicsPath();

			if (Expanded == true)
			{
				Point p1 = new Point(this.Width - 31, HeaderHeight / 2 + 4);
				Point p2 = new Point(this.Width - 22, HeaderHeight / 2 - 5);
				Point p3 = new Point(this.Width - 14, HeaderHeight / 2 + 3);
			
				gPath.AddLine(p1, p2);
				gPath.AddLine(p2, p3);
				gPath.AddLine(p3, p1);

				LinearGradientBrush	lgBrush = new LinearGradientBrush(gPath.GetBounds(), Color.FromArgb(100, 100, 100), Color.FromArgb(200, 200, 200), 45.0f);
				g.FillPath(lgBrush, gPath);
			}
			else
			{
				Point p1 = new Point(this.Width - 30, HeaderHeight / 2 - 4);
				Point p2 = new Point(this.Width - 14, HeaderHeight / 2 - 4);
				Point p3 = new Point(this.Width - 22, HeaderHeight / 2 + 4);
			
				gPath.AddLine(p1, p2);
				gPath.AddLine(p2, p3);
				gPath.AddLine(p3, p1);

				Region			rShadow = new Region(gPath);
				// The shadow copy sits 3 pixels right and 1 down, fading from translucent black,
				// and the white triangle is painted over it.
				rShadow.Translate(3, 1);
				LinearGradientBrush	lgBrush = new LinearGradientBrush(rShadow.GetBounds(g), Color.FromArgb(120, Color.Black), Color.FromArgb(10, Color.Black), LinearGradientMode.ForwardDiagonal);
				g.FillRegion(lgBrush, rShadow);

				g.FillPath(Brushes.White, gPath);
			}
		}
		#endregion

		#region Overloaded protected Methods

		/// <summary>
		/// The event is raised only when there are subscribers.
		/// </summary>
		public virtual void OnStateChanged(EventArgs args)
		{
			if(StateChanged != null)
				StateChanged(this, args);
		}

		protected override void OnClick(EventArgs e)
		{
			// Click event arguments carry no coordinates, so the cursor position is mapped into
			// client space for the hit test.
			Point	p = this.PointToClient(Cursor.Position);
			if (m_HeaderRect.Contains(p))
				this.OnHeaderClick(new System.EventArgs());
			base.OnClick(e);
		}

		protected void OnHeaderClick(EventArgs e)
		{
			// A header click only expands. On an already expanded bar the setter changes nothing,
			// but ExpandPanel is still called.
			if (m_panelPane != null && m_panelPane.IsAnimate == false)
				Expand();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Moving to a parent that is not a PanelPane keeps the previous pane reference.
			if (Parent is PanelPane)
				m_panelPane = Parent as PanelPane;
			base.OnParentChanged (e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			if (m_eHeaderState == ItemState.Active)
			{
				m_eHeaderState = ItemState.Normal;
				InvalidateHeader();
			}
			base.OnMouseLeave (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Point	p = this.PointToClient(Cursor.Position);
			// Pressed is entered only for a collapsed header under the cursor.
			if (m_eHeaderState != ItemState.Pressed && m_HeaderRect.Contains(p)
															&& Expanded == false)
			{
				m_eHeaderState = ItemState.Pressed;
				InvalidateHeader();
			}
			base.OnMouseDown (e);
		}
	
		protected override void OnMouseUp(MouseEventArgs e)
		{
			Point	p = this.PointToClient(Cursor.Position);
			if (m_eHeaderState != ItemState.Pushed && m_HeaderRect.Contains(p)
															&& Expanded == false)
			{
				m_eHeaderState = ItemState.Pushed;
				InvalidateHeader();
			}
			else
				m_eHeaderState = ItemState.Normal;
			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Hovering over a collapsed header shows the hand cursor and marks it Active. The
			// header is repainted only when the state actually changes, not on every move.
			if (m_HeaderRect.Contains(e.X, e.Y) && Expanded == false)
			{
				Cursor = IO.HMCursors.HandCursor;
				if (m_eHeaderState != ItemState.Active)
				{
					m_eHeaderState = ItemState.Active;
					InvalidateHeader();
				}
			}
			else
			{
				Cursor = IO.HMCursors.DefaultCursor;
				if (m_eHeaderState == ItemState.Active)
				{
					m_eHeaderState = ItemState.Normal;
					InvalidateHeader();
				}
			}
			base.OnMouseMove (e);
		}
		
		protected override void OnSizeChanged(EventArgs e)
		{
			// The header is rebuilt at the origin with the new width; resizing to 250 with height
			// 32 gives (0,0,250,32), which replaces the Location-based rectangle from Initialize.
			this.m_HeaderRect = new Rectangle(0, 0, this.Width, this.m_nHeaderHeight);
			base.OnSizeChanged (e);
		}
	
		protected override void OnMove(EventArgs e)
		{
			// At design time, moving a bar makes the pane re-run its layout, and base.OnMove and
			// the Move event are skipped.
			if (this.DesignMode == true && this.m_panelPane != null)
				this.m_panelPane.DoLayout();
			else
				base.OnMove(e);
		}
		#endregion Overloaded Methods
	}

	#region Helper class

	//Create a new designer class.
	internal class PanelBarDesigner : ParentControlDesigner
	{
		public PanelBarDesigner()
		{
		}

		/// <summary>
		/// The base runs first; the five properties are then removed, so they are absent from the
		/// designer's property grid.
		/// </summary>
		protected override void PreFilterProperties(IDictionary properties)
		{
			base.PreFilterProperties (properties);
			properties.Remove("BackColor");
			properties.Remove("Size");
			properties.Remove("HeaderHeight");
			properties.Remove("Location");
			properties.Remove("Expanded");
		}
	}
	#endregion
}
