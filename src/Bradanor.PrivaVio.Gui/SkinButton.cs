/*
 * Draws a button from images, one per state, chosen by a small state machine instead of the
 * standard look. Mouse events move m_state between Normal, Active, Pressed and Pushed.
 * UsedPushingState decides whether a press latches the button as Pushed until the Pushed property
 * clears it, and every change invalidates the button. OnPaint picks the image for the state,
 * paints a copy of it centered, and then adds text, an optional red pushed border and a shadow.
 * NormalSkin also fixes the button's size and, through Initialize, its window region. With
 * CleanResourceOnDispose the button disposes the skin images it holds, and EndInit applies a
 * localized font, color and cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
namespace Bradanor.PrivaVio.Gui
{
	public class SkinButton : Button , ISupportInitialize
	{
        
		#region HMButtonState definition
		/// <summary>
		/// Normal is idle, Active is hovered or just released, Pressed is held down and Pushed is
		/// latched. OnPaint uses the same images for Pushed and Pressed.
		/// </summary>
		public enum HMButtonState
		{
			Normal = 0,
			Active,
			Pushed,
			Pressed,
			Disabled
		}
		#endregion

		#region Members
		private Image m_selSkin;
		private Image m_normalSkin;
		private Image m_disabledSkin;
		private Image m_activeSkin;
		private Image m_pressedSkin;
		
        private HMButtonState m_state;
		private Boolean m_bShowShadow;
		private Color m_transpColor;
		private Int32 m_offset;

		private Boolean m_bShowPush;
		private Boolean m_bHaloOnPress;
        private Boolean m_3dText;

    
        /// <summary>
        /// When true, NormalSkin's size overrides any size set on the button (see Initialize and
        /// OnResize).
        /// </summary>
        private Boolean  m_bLockResize = true;
        
        /// <summary>
        /// When true, Dispose disposes all five skin images, so images shared with other controls
        /// need this set to false.
        /// </summary>
        private Boolean  m_bCleanResourceOnDispose = true;

        /// <summary>
        /// Selects latching mode: a left press sets Pushed, and neither releasing the mouse nor
        /// leaving the button clears it.
        /// </summary>
        private Boolean m_bUsedPushing;

        /// <summary>
        /// When false, a pushed button with ShowPushing ignores further left presses entirely, base
        /// handler included.
        /// </summary>
        private Boolean m_bClickWhenPushed = true;

        private Boolean m_bPaintDisabled = true;
		#endregion

        #region Property
        [DefaultValue(true)]
        [Browsable(true) ]
        public Boolean PaintDisabled
        {
            get { return m_bPaintDisabled; }
            set { m_bPaintDisabled = value; }
        }

        /// <summary>
        /// Need show halo when this button has pressed. 
        /// </summary>
        [DefaultValue(false)]
        [Browsable(true)]
        public Boolean HaloOnPress
        {
            get { return m_bHaloOnPress; }
            set { m_bHaloOnPress = value; }
        }
        

        [DefaultValue(true)]
        public Boolean ClickWhenPushed
        {
            get { return m_bClickWhenPushed; }
            set { m_bClickWhenPushed = value; }
        }

        /// <summary>
        /// This button will display 3D text if this is true.
        /// </summary>
        [DefaultValue(false)]
        public bool Used3dText 
        {
            get { return m_3dText; }
            set { m_3dText = value; }
        }

        [DefaultValue(false)]
        public Boolean UsedPushingState
        {
            get { return this.m_bUsedPushing; }
            set { m_bUsedPushing = value; }
        }

        [DefaultValue(false)]
        public Boolean ShowPushing
        {
            get { return m_bShowPush; }
            set
            {
                m_bShowPush = value;
                this.Invalidate();
            }
        }
        
        /// <summary>
        /// Need show shadow color border.
        /// </summary>
		[DefaultValue(false)]
		public Boolean ShowShadow
		{
			get{ return m_bShowShadow; }
			set
			{
				if (m_bShowShadow != value)
				{
					m_bShowShadow = value;
					this.Invalidate();
				}
			}
		}

        /// <summary>
        /// Color will be blend to background color if current point system is Transparent .
        /// </summary>
		public Color TransparentColor
		{
			get { return m_transpColor; }
			set 
			{
				// Alpha 0 is stored as fully transparent black; any other color is stored fully
				// opaque, so FromArgb(128, 255, 0, 255) becomes opaque (255, 0, 255). Initialize
				// then rebuilds the region with the new key color.
				if (m_transpColor != value)
				{
					if (value.A == 0)
					{
						m_transpColor = Color.FromArgb(0, 0, 0, 0);
					}
					else
					{
						m_transpColor = Color.FromArgb(value.R, value.G, value.B);
					}
					Initialize();
					this.Invalidate();
				}
			}
		}

        [DefaultValue(true)]
        public Boolean LockResize
        {
            get { return m_bLockResize; }
            set { m_bLockResize = value; }
        }
        
        [DefaultValue(true)]
        public Boolean CleanResourceOnDispose
        {
            get { return this.m_bCleanResourceOnDispose; }
            set { m_bCleanResourceOnDispose = value; }
        }

        /// <summary>
        /// Normal skin
        /// </summary>
        [DefaultValue(null)]
		public Image NormalSkin
		{
			get{ return m_normalSkin; }
			set
			{
				// Null is ignored, so the normal skin can be replaced but not cleared; the
				// constructor's assignment of null therefore changes nothing.
				if ( m_normalSkin != value && value != null )
				{
					m_normalSkin = value;
					Initialize();
					this.Invalidate();
				}
			}
		}

        /// <summary>
        /// Button's state. If this state is Pushed it will return TRUE otherwise FALSE.
        /// </summary>
        [DefaultValue(false)]
        public Boolean Pushed
        {
            get
            {
                if (m_state == HMButtonState.Pushed )
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Clearing goes straight to Normal, even while the mouse is over the button.
                if (Pushed != value)
                {
                    if (value)
                    {
                        this.m_state = HMButtonState.Pushed;
                    }
                    else
                    {
                        this.m_state = HMButtonState.Normal;
                    }
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(0)]
        public Int32 TextOffset
        {
            get { return m_offset; }
            set 
            { 
                if (m_offset != value)
                {
                    m_offset = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(null)]
		public Image ActiveSkin
		{
			get{ return m_activeSkin;}
			set
			{
				if ( m_activeSkin != value )
				{
					m_activeSkin = value;
					this.Invalidate();
				}
			}
		}

        [DefaultValue(null)]
		public Image SelectedSkin
		{
			get{ return m_selSkin; }
			set
			{
				// As with NormalSkin, null is ignored here.
				if ( m_selSkin != value && value != null )
				{
					m_selSkin = value;
					this.Invalidate();
				}
			}
		}

        [DefaultValue(null)] 
		public Image PressedSkin
		{
			get{ return m_pressedSkin; }
			set
			{
				if ( m_pressedSkin != value )
				{
					m_pressedSkin = value;
					this.Invalidate();
				}
			}
		}

        [DefaultValue(null)]
		public Image DisabledSkin
		{
			get{ return m_disabledSkin; }
			set
			{
				if ( m_disabledSkin != value )
				{
					m_disabledSkin = value;
					this.Invalidate();
				}
			}
		}

        [DefaultValue(typeof(Color), "Transparent")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }
        #endregion

		#region consturctor, dispose and initialization
		public SkinButton()
		{
			this.ResizeRedraw = true;

			// when app load, normal skin is transparent color.
			this.TransparentColor = Color.White;
			this.NormalSkin = null;
	
			m_activeSkin = null;
			m_pressedSkin = null;
			this.m_state = HMButtonState.Normal;

			this.ShowPushing = false;
            this.HaloOnPress = false;
			// With UserPaint, AllPaintingInWmPaint and DoubleBuffer, all drawing goes through
			// OnPaint into an off-screen buffer.
			this.SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.Selectable |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
		
			this.UpdateStyles();
		}

		/// <summary>
		/// Reapplies NormalSkin's effects. With LockResize on, the button takes the skin's size.
		/// Unless BackColor is Transparent, DrawHelper.BitmapToRegion builds its window region from
		/// the skin, with TransparentColor as the key. The cast requires NormalSkin to be a Bitmap;
		/// any other Image type throws InvalidCastException.
		/// </summary>
		protected void Initialize()
		{
			if (this.NormalSkin != null)
			{
				if (this.LockResize == true)
				{
					this.Size = this.NormalSkin.Size;
				}
                // this control has trans color behind it if transpColor is not empty.
                if (!this.BackColor.Equals(Color.Transparent))
                {
                    this.Region = DrawHelper.BitmapToRegion((Bitmap)this.NormalSkin, this.TransparentColor);
                }
			}
		}



        /// <summary>
        ///  Called when this control is clicked.
        /// </summary>
		public void InvokeClick()
		{
			// Raises Click without any mouse input, so m_state and the painted look stay as they
			// are.
			OnClick(EventArgs.Empty);
		}
		#endregion

        #region -- event --
		#region Control's mouse events
        protected override void OnMouseEnter(EventArgs eventargs)
        {
            // Home and Register button don't use pushing state.
            if (UsedPushingState == false)
            {
                // Both branches leave a Pushed button as it is and show any other state as Active;
                // this one also skips the repaint when the button is already Active.
                if (m_state != HMButtonState.Pushed && m_state != HMButtonState.Active)
                {
                    m_state = HMButtonState.Active;
                    Invalidate();
                }
            }
            else
            {
                if (m_state != HMButtonState.Pushed)
                {
                    m_state = HMButtonState.Active;
                    Invalidate();
                }
            }

            // Base handlers here and in the other mouse overrides run only while the button is not
            // disposed.
            if (this.IsDisposed == false)
            {
                base.OnMouseEnter(eventargs);
            }
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            // Home and Register button don't use pushing state.
            if (UsedPushingState == false)
            {
                // Without latching, leaving resets every state to Normal, including a Pushed state
                // set through the property; with latching, only a non-Pushed state is reset.
                if (m_state != HMButtonState.Normal)
                {
                    m_state = HMButtonState.Normal;
                    this.Invalidate();
                }
            }
            else
            {
                if (m_state != HMButtonState.Pushed)
                {
                    m_state = HMButtonState.Normal;
                    this.Invalidate();
                }
            }
            if (this.IsDisposed == false)
            {
                base.OnMouseLeave(eventargs);
            }
        }

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// Only the left button counts; presses of other buttons never reach the base handler
			// either.
			if (mevent.Button != MouseButtons.Left)
			{
				return;
			}

			if (this.ShowPushing && this.Pushed && this.ClickWhenPushed == false)
			{
				return;
			}

            if (this.UsedPushingState == false)
            {
                if (m_state != HMButtonState.Pressed)
                {
                    m_state = HMButtonState.Pressed;
                    this.Invalidate();
                }
                if (!this.IsDisposed)
                {
                    base.OnMouseDown(mevent);
                }
            }
            else
            {
                // In latching mode the base handler runs only on the press that latches; pressing
                // an already pushed button changes nothing.
                if (m_state != HMButtonState.Pushed)
                {
                    m_state = HMButtonState.Pushed;
                    this.Invalidate();
                    if (!this.IsDisposed)
                    {
                        base.OnMouseDown(mevent);
                    }
                }
            }
		}

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            if (mevent.Button != MouseButtons.Left)
            {
                return;
            }

            // Without latching, a release returns to the hover look; in latching mode the state
            // stays Pushed.
            if (this.UsedPushingState == false)
            {
                if (m_state != HMButtonState.Active)
                {
                    m_state = HMButtonState.Active;
                    this.Invalidate();
                }
            }
            if (!this.IsDisposed)
            {
                base.OnMouseUp(mevent);
            }
        }
        #endregion control's mouse events

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
        }

        /// <summary>
        /// Imitates transparency by letting the parent paint itself into this button's Graphics.
        /// The clip rectangle is moved into parent coordinates and the origin is shifted by
        /// -Location, so the parent's pixels behind the button land at (0, 0). Restoring the saved
        /// state removes that shift before the button draws. Without a parent, the area is filled
        /// with the system control color.
        /// </summary>
        protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
        {
            if (Parent != null)
            {
                clipRect.Offset(Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                GraphicsState state = g.Save();
                try
                {
                    g.TranslateTransform(-1 * Location.X, -1 * Location.Y);

                    InvokePaintBackground(Parent, e);
                    InvokePaint(Parent, e);
                }
                finally
                {
                    g.Restore(state);
                    Point pos = Location;
                    clipRect.Offset(-1 * pos.X, -1 * Location.Y);
                }
            }
            else
            {
                g.FillRectangle(SystemBrushes.Control, clipRect);
            }
        }

		/// <summary>
		/// showSkin is always a fresh Bitmap copy of the image for the current state; when no image
		/// fits, the standard button paint is used instead. Text, the pushed border and the shadow
		/// are drawn only when a skin was drawn.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Bitmap showSkin = null;
			Color fgColor = this.ForeColor;

            
			if (this.BackColor == Color.Transparent)
			{
				PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);
			}

			// A disabled button with PaintDisabled uses DisabledSkin, or else a greyed copy of
			// NormalSkin. With PaintDisabled false, a disabled button is painted by state like an
			// enabled one.
			if (this.Enabled == false && this.PaintDisabled == true)
			{
				if (this.DisabledSkin != null)
				{
					showSkin = new Bitmap(this.DisabledSkin);
					showSkin.MakeTransparent(this.TransparentColor);
				}
				// Must draw a disabled skin, user can set some skin.
				else if (this.NormalSkin != null)
				{
					showSkin = new Bitmap(this.NormalSkin);
					showSkin.MakeTransparent(this.TransparentColor);
					
					using (Graphics g = Graphics.FromImage(showSkin))
					{
						// The greyed image is drawn over the same bitmap it was copied into.
						ControlPaint.DrawImageDisabled(g, 
							showSkin, 0, 0, 
							// show skin will not displayed.
							Color.Transparent);
					}
				}
				
			}
			else
			{
				switch(m_state)
				{
					case HMButtonState.Normal:
						if (Pushed == true && this.ShowPushing == true && this.Enabled == true && this.SelectedSkin != null)
						{
							showSkin = new Bitmap(this.SelectedSkin);
						}
						else if (NormalSkin != null)
						{
							showSkin = new Bitmap(this.NormalSkin);
							showSkin.MakeTransparent(this.TransparentColor);
						}
						
						break;
					// Active falls back from SelectedSkin to ActiveSkin to NormalSkin and lightens
					// the text color unless ForeColor is Transparent. Only the NormalSkin copy
					// gets TransparentColor made see-through.
					case HMButtonState.Active:
						if (Pushed == true && this.ShowPushing == true && this.Enabled == true && this.SelectedSkin != null)
						{
							showSkin = new Bitmap(SelectedSkin);
						}
						else if (ActiveSkin != null)
						{
							showSkin = new Bitmap(this.ActiveSkin);
						}
						else if (this.NormalSkin != null)
						{
							showSkin = new Bitmap(this.NormalSkin);
							showSkin.MakeTransparent(TransparentColor);
						}
                        else
                        {
                            // using system skin;
                            base.OnPaint(pe);
                        }
                        if (ForeColor != Color.Transparent)
                        {
                            fgColor = ControlPaint.Light(this.ForeColor);
                        }
						break;
					// Pushed and Pressed share PressedSkin, with NormalSkin as fallback, and tint
					// the text with ControlPaint.Light at 0.9.
					case HMButtonState.Pushed:
					case HMButtonState.Pressed:
						if (PressedSkin != null)
						{
							showSkin = new Bitmap(PressedSkin);
						}
						else if (NormalSkin != null)
						{
							showSkin = new Bitmap(NormalSkin);
							showSkin.MakeTransparent(TransparentColor);
						}
                        else
                        {
                            base.OnPaint(pe);
                        }
                        if (ForeColor != Color.Transparent)
                        {
                            fgColor = ControlPaint.Light(this.ForeColor, 0.9f);
                        }
						break;
					default:
						break;
				}
			}

			if (showSkin != null)
			{
				// set up GDI resoution as pixel, otherwise will scale all windows.
                pe.Graphics.PageUnit = GraphicsUnit.Pixel;
                
				ImageAttributes iAttr = new ImageAttributes();
				
				if (Pushed && this.ShowPushing)
				{
					iAttr.SetGamma(0.8f);
				}
				// maybe parent's width is small than image.
				int x = (this.Width - showSkin.Width) >> 1;
				// x centers the skin horizontally and is negative when the skin is wider: Width 40
				// with a 60-pixel skin gives x = -10, cutting 10 pixels off each side. The image
				// is drawn at its own pixel size, without scaling.
				pe.Graphics.DrawImage(showSkin,
					new Rectangle(x, 
					0, 
					showSkin.Width, 
					showSkin.Height), 
					0, 0, 
					showSkin.Width, 
					showSkin.Height, 
					GraphicsUnit.Pixel, 
					iAttr);
					
				// showSkin is a copy, so disposing it here leaves the skin properties intact;
				// MakeTransparent above also changed only the copy.
				showSkin.Dispose();
				// Without a SelectedSkin, a pushed state is marked by a red rectangle inset by a
				// tenth of the width on every side. Width 80 and Height 30 give borderDist 8 and
				// the rectangle (8, 8, 64, 14).
				if (Pushed && this.ShowPushing && Enabled  && this.SelectedSkin == null)
				{
					int borderDist = this.Width / 10;
					Rectangle borderRect = new Rectangle(this.ClientRectangle.X + borderDist,
                        this.ClientRectangle.Y + borderDist,
						this.ClientRectangle.Width - borderDist * 2,
						this.ClientRectangle.Height - borderDist * 2);
                    pe.Graphics.DrawRectangle(Pens.Red, borderRect);

				}
				
				if (this.Text != string.Empty)
				{
					StringFormat sf = new StringFormat();
						sf.LineAlignment = StringAlignment.Center;
					// Only these four TextAlign values are mapped; every other value is drawn
					// centered both ways, top alignments included.
					switch (this.TextAlign)
					{
						case ContentAlignment.MiddleLeft:
							sf.Alignment = StringAlignment.Near;
							break;
						case ContentAlignment.MiddleCenter:
							sf.Alignment = StringAlignment.Center;
							break;
						case ContentAlignment.MiddleRight:
							sf.Alignment = StringAlignment.Far;
							break;
						case ContentAlignment.BottomCenter:
							sf.Alignment = StringAlignment.Center;
							sf.LineAlignment = StringAlignment.Far;
							break;
						default:
							sf.Alignment = StringAlignment.Center;
							break;
					}

                    Rectangle rect = this.ClientRectangle;
					// A nonzero TextOffset moves the text box right by that many pixels while
					// keeping the full client width.
					if (TextOffset != 0)
					{
						rect = new Rectangle(TextOffset, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
					}

					// Pressed with HaloOnPress draws halo text in ForeColor, not in the tinted
					// fgColor.
					if (HaloOnPress == true && m_state == HMButtonState.Pressed)
					{
						DrawHelper.DrawHaloText(pe.Graphics, this.Text, this.Font, this.ForeColor, rect, sf);
					}
                    else if (Enabled == true)
                    {
                        if (Used3dText == true)
                        {
                            // 绘制阴影.
                            rect.Offset(2, 2);
                            pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.FromArgb(100, 0, 0, 0)), rect, sf);
                            rect.Offset(-2, -2);
                        }
                        pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(fgColor), rect, sf);
                        
                    }
                    else
                    {
                        // Disabled text is covered by a translucent light gray layer; with 3D
                        // text, the shadow and the normal text are drawn beneath it first.
                        if (Used3dText == true)
                        {
                            // 绘制阴影.
                            rect.Offset(2, 2);
                            pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.FromArgb(100, 0, 0, 0)), rect, sf);
                            rect.Offset(-2, -2);

                            pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(fgColor), rect, sf);
                        }
                        pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(Color.FromArgb(200, 192, 192, 192)), rect, sf);
                    }
				}
				
				if (ShowShadow)
				{
					// The shadow strip is 4 pixels high at the top edge (y = 0).
					Rectangle shadowRect = new Rectangle(0, 0, this.Width, 4);
					DrawHelper.DrawBottomShadow(pe.Graphics, shadowRect, false);
				}
			}
			else
			{
				base.OnPaint(pe);
			}
			
		}

		protected override void OnResize(EventArgs e)
		{
			// With a NormalSkin and LockResize on, any new size snaps back to the skin's size. The
			// Size assignment may raise a resize again, which then finds the size unchanged.
			if (NormalSkin != null && LockResize == true)
			{
				this.Size = this.NormalSkin.Size;
			}
			if (!IsDisposed)
			{
				base.OnResize(e);
			}
		}    

		protected override void OnVisibleChanged(EventArgs e)
		{
            // Showing or hiding clears the hover and press looks so a button does not reappear as
            // Active; in latching mode a Pushed state survives.
            if (UsedPushingState == false)
            {
                // should to be Normal, some button sometimes setted to be Active status.
                m_state = HMButtonState.Normal;
            }
            else
            {
                if (m_state != HMButtonState.Pushed)
                {
                    m_state = HMButtonState.Normal;
                }
            }
            
			base.OnVisibleChanged(e);
		}

		protected override void Dispose(Boolean disposing)
		{
            // When disposing is false the images are left alone, since other managed objects must
            // not be touched on that path.
            if (disposing && this.CleanResourceOnDispose  == true)
			{
				if (m_normalSkin != null)
				{
					m_normalSkin.Dispose();
					m_normalSkin = null;
				}
				if (m_activeSkin != null)
				{
					m_activeSkin.Dispose();
					m_activeSkin = null;
				}
				if (m_pressedSkin != null)
				{
					m_pressedSkin.Dispose();
					m_pressedSkin = null;
				}
				if (m_disabledSkin != null)
				{
					m_disabledSkin.Dispose();
					m_disabledSkin = null;
				}
				if (m_selSkin != null)
				{
					m_selSkin.Dispose();
					m_selSkin = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region ISupportInitialize Members

		public void BeginInit()
		{
		}

		/// <summary>
		/// Runs after designer initialization. With a Localizer instance, buttons that have text
		/// take the font and text color stored under ToolBarButton_FGColor, and every button gets
		/// the hand cursor. Without a Localizer nothing changes.
		/// </summary>
		public void EndInit()
		{
            if (Localizer.Instance != null)
            {
                if (this.Text != String.Empty && this.Text != null)
                {
                    this.Font = Localizer.Instance.GetFont(XmlNodes.ToolBarButton_FGColor);
                    ForeColor = Localizer.Instance.GetTextColor(XmlNodes.ToolBarButton_FGColor);
                }
                this.Cursor = HMCursors.HandCursor;
            }
		}
		#endregion
	}
}
