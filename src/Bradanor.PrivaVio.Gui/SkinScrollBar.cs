/*
 * A skinnable scroll bar control that draws itself from nine images: normal, hover and pressed
 * states for the two end buttons and the thumb. The images are held in a nested skin group, and a
 * nested type converter lets the designer show and serialize that group. Mouse handlers record in
 * two fields which part is hovered and which is held, then repaint and change Position. Holding an
 * end button starts a timer that repeats the step. Position raises PositionChanging on each
 * accepted change, and PositionChanged on mouse-up or when the cursor is over an end button.
 * EndInit loads the images for the orientation current at that moment, so Orientation must be set
 * before EndInit runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Resources;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	public class SkinScrollBar : Control, ISupportInitialize
	{
		/// <summary>
		/// Names a part of the bar. The same enum is used for the hovered part and for the held
		/// part, and None means no part.
		/// </summary>
		public enum ScrollButton
		{
			None = 0,
			LeftButton,
			RightButton,
			Thumb
		}

		
		#region		=== Public class
		/// <summary>
		/// Holds three images (normal, active, pressed) for each of the three parts. A null image
		/// means that state is simply not drawn. The paint methods draw the normal image first and
		/// lay the active and pressed images over it.
		/// </summary>
		[Serializable]
		[TypeConverter(typeof(SkinScrollBar.ScrollBarSkinGroupsConverter))]
		public class ScrollbarSkinGroups: IDisposable
		{
			#region		===+	private vars	
			private Image		m_normalLeft = null,	m_activeLeft = null,
								m_pressedLeft = null,	m_normalRight = null,
								m_activeRight = null,	m_pressedRight = null,
								m_normalThumb = null,	m_activeThumb = null,
								m_pressedThumb = null;
			#endregion

			#region		===+	Constructors
			public ScrollbarSkinGroups()
			{
			}

			/// <summary>
			/// The parameter order matches the array the converter passes in its
			/// InstanceDescriptor: all left images, then all right images, then all thumb images,
			/// each in normal, active, pressed order.
			/// </summary>
			public ScrollbarSkinGroups(	Image normalLeft,	Image activeLeft,	Image pressedLeft,
										Image normalRight,	Image activeRight,	Image pressedRight,
										Image normalThumb,	Image activeThumb,	Image pressedThumb)
			{
				m_normalLeft = normalLeft;			m_activeLeft = activeLeft;			m_pressedLeft = pressedLeft;
				m_normalRight = normalRight;		m_activeRight = activeRight;		m_pressedRight = pressedRight;
				m_normalThumb = normalThumb;		m_activeThumb = activeThumb;		m_pressedThumb = pressedThumb;
			}
			#endregion

			#region		===+	Properties
			[DefaultValue(null)]
			public Image LeftActiveSkin
			{
				get{return m_activeLeft;}
				set{m_activeLeft = value;}
			}
			
			[DefaultValue(null)]
			public Image LeftPressedSkin
			{
				get{return m_pressedLeft;}
				set{m_pressedLeft = value;}
			}
			
			[DefaultValue(null)]
			public Image LeftNormalSkin
			{
				get{return m_normalLeft;}
				set{m_normalLeft = value;}
			}
			
			[DefaultValue(null)]
			public Image RightNormalSkin
			{
				get{return m_normalRight;}
				set{m_normalRight = value;}
			}
			
			[DefaultValue(null)]
			public Image RightActiveSkin
			{
				get{return m_activeRight;}
				set{m_activeRight = value;}
			}
			
			[DefaultValue(null)]
			public Image RightPressedSkin
			{
				get{return m_pressedRight;}
				set{m_pressedRight = value;}
			}
			
			[DefaultValue(null)]
			public Image ThumbNormalSkin
			{
				get{return m_normalThumb;}
				set{m_normalThumb = value;}
			}
			
			[DefaultValue(null)]
			public Image ThumbActiveSkin
			{
				get{return m_activeThumb;}
				set{m_activeThumb = value;}
			}
			
			[DefaultValue(null)]
			public Image ThumbPressedSkin
			{
				get{return m_pressedThumb;}
				set{m_pressedThumb = value;}
			}
			#endregion

			#region		===+	Should Serialize Methods
			/// <summary>
			/// The designer finds ShouldSerialize methods by name. Each one returns true only while
			/// its image is set, so null images are left out of generated code.
			/// </summary>
			public virtual bool ShouldSerializeLeftActiveSkin()
			{
				return LeftActiveSkin != null;
			}
			
			public virtual void ResetTestLeftActiveSkin()
			{
				LeftActiveSkin = null;
			}
			
			public virtual bool ShouldSerializeRightActiveSkin()
			{
				return RightActiveSkin != null;
			}
			
			public virtual void ResetTestRightActiveSkin()
			{
				RightActiveSkin = null;
			}
			
			public virtual bool ShouldSerializeThumbActiveSkin()
			{
				return ThumbActiveSkin != null;
			}
			
			public virtual void ResetTestThumbActiveSkin()
			{
				ThumbActiveSkin = null;
			}
			
			public virtual bool ShouldSerializeLeftNormalSkin()
			{
				return LeftNormalSkin != null;
			}
			
			public virtual void ResetTestLeftNormalSkin()
			{
				LeftNormalSkin = null;
			}
			
			public virtual bool ShouldSerializeRightNormalSkin()
			{
				return RightNormalSkin != null;
			}
			
			public virtual void ResetTestRightNormalSkin()
			{
				RightNormalSkin = null;
			}
			
			public virtual bool ShouldSerializeThumbNormalSkin()
			{
				return ThumbNormalSkin != null;
			}
			
			public virtual void ResetTestThumbNormalSkin()
			{
				ThumbNormalSkin = null;
			}
			
			public virtual bool ShouldSerializeLeftPressedSkin()
			{
				return LeftPressedSkin != null;
			}
			
			public virtual void ResetTestLeftPressedSkin()
			{
				LeftPressedSkin = null;
			}
			
			public virtual bool ShouldSerializeRightPressedSkin()
			{
				return RightPressedSkin != null;
			}
			
			public virtual void ResetTestRightPressedSkin()
			{
				RightPressedSkin = null;
			}
			
			public virtual bool ShouldSerializeThumbPressedSkin()
			{
				return ThumbPressedSkin != null;
			}
			
			public virtual void ResetTestThumbPressedSkin()
			{
				ThumbPressedSkin = null;
			}
			#endregion

			#region		===+	IDisposable Members
			/// <summary>
			/// Disposes every image that is not null. The fields keep their references afterwards,
			/// so a disposed group must not be painted again.
			/// </summary>
			public void Dispose()
			{
					if(m_normalLeft != null)m_normalLeft.Dispose();    
					if(m_activeLeft != null)m_activeLeft.Dispose();    
					if(m_pressedLeft != null)m_pressedLeft.Dispose();    
					if(m_normalRight != null)m_normalRight.Dispose();    
					if(m_activeRight != null)m_activeRight.Dispose();    
					if(m_pressedRight != null)m_pressedRight.Dispose();    
					if(m_normalThumb != null)m_normalThumb.Dispose();    
					if(m_activeThumb != null)m_activeThumb.Dispose();    
					if(m_pressedThumb != null)m_pressedThumb.Dispose();    
			}
			#endregion
		} 

		/// <summary>
		/// Shows the skin group as an expandable node in the property grid. It also turns a group
		/// into a constructor call for designer code generation.
		/// </summary>
		public class ScrollBarSkinGroupsConverter : ExpandableObjectConverter 
		{
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
				PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(SkinScrollBar.ScrollbarSkinGroups), attributes);
				// Sorting by this name list orders the grid rows by part and then by state,
				// instead of alphabetically.
				return pdc.Sort(new string[]{"LeftNormalSkin", "LeftActiveSkin", "LeftPressedSkin",     
											 "RightNormalSkin", "RightActiveSkin", "RightPressedSkin",    
											 "ThumbNormalSkin", "ThumbActiveSkin", "ThumbPressedSkin"});
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,  Type destinationType)
			{
				if (destinationType == typeof(string) && value is SkinScrollBar.ScrollbarSkinGroups)    
				{           
					return "Expand for values"; 
				}           

				// The designer serializer asks for an InstanceDescriptor. Answering with the
				// nine-image constructor and the current images makes the generated code rebuild
				// the group in one call.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is ScrollbarSkinGroups)    
				{           
					ConstructorInfo ci = typeof(SkinScrollBar.ScrollbarSkinGroups).GetConstructor(new Type[]{     
																	typeof(System.Drawing.Image), typeof(System.Drawing.Image),typeof(System.Drawing.Image),       
																	typeof(System.Drawing.Image), typeof(System.Drawing.Image),typeof(System.Drawing.Image),
																	typeof(System.Drawing.Image), typeof(System.Drawing.Image),typeof(System.Drawing.Image)});
                      
					// If the constructor lookup fails, control falls through to the base
					// converter.
					if (ci != null)      
					{         
						ScrollbarSkinGroups ctl = (ScrollbarSkinGroups) value;               
						return new InstanceDescriptor(ci,new object[]{ctl.LeftNormalSkin, ctl.LeftActiveSkin,ctl.LeftPressedSkin,ctl.RightNormalSkin,ctl.RightActiveSkin,
									ctl.RightPressedSkin,ctl.ThumbNormalSkin,ctl.ThumbActiveSkin,ctl.ThumbPressedSkin});      
					}
				}		
				return base.ConvertTo(context, culture, value, destinationType); 
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Claiming InstanceDescriptor support is what makes the serializer call ConvertTo
				// for that destination type.
				if (destinationType ==typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) return true;
				return base.CanConvertTo(context, destinationType);
			}
		}
		#endregion
		#region		===+	private vars
		/// <summary>
		/// The constructor assigns both colours through their properties, so the initializer here
		/// is overwritten at once.
		/// </summary>
		private Color						m_backEndColor,		m_backStartColor			= Color.Empty;
		private ScrollBarOrientation		m_eOrientation;
		/// <summary>
		/// True from a left mouse-down on the thumb until the next left mouse-up. While true,
		/// OnMouseMove drags the thumb even when the pointer is off it.
		/// </summary>
		private bool						m_bThumbCaptured;
		private int							m_nPosition,			m_nMaximum,				m_nStep;
		/// <summary>
		/// m_eActiveButton is the hovered part and m_ePressedButton is the held part. The paint
		/// methods draw each one as an overlay on the normal images.
		/// </summary>
		private ScrollButton				m_eActiveButton,		m_ePressedButton;
		/// <summary>
		/// Repeats m_nTrackStep while an end button is held. OnMouseDown sets the first interval to
		/// 500 ms and the first tick shortens it to 100 ms.
		/// </summary>
		private Timer						trackTimer;
		/// <summary>
		/// m_nTrackStep is signed: minus Step for the left button and plus Step for the right.
		/// m_nPrevPosition is the Position at mouse-down, which OnMouseUp compares against to
		/// decide whether to raise PositionChanged.
		/// </summary>
		private int							m_nTrackStep,			m_nPrevPosition;
		private int							m_nCornerRadius;
		private ScrollbarSkinGroups			m_skinGroup;
		/// <summary>
		/// Track images loaded in EndInit. The paint methods stretch them to 4 pixels thick between
		/// the two end buttons.
		/// </summary>
		private Image						BackImageHor,			BackImageVert;
		private bool						m_bShowShadow	;
		#endregion
		#region		===+	Properties
		/// <summary>
		/// A positive value rebuilds Region as a rounded rectangle over the client area, but only
		/// when both sides are nonzero. Zero or a negative value leaves the current Region in
		/// place. OnSizeChanged repeats the same step for new sizes.
		/// </summary>
		[DefaultValue(1)]
		public int CornerRadius
		{
			get{return m_nCornerRadius;}
			set
			{
				if (m_nCornerRadius != value)
				{
					m_nCornerRadius = value;
					if (value > 0 && value != 0 && Width != 0 && Height != 0)
						Region = NativeMethods.CreateRoundRectRgn( ClientRectangle, value,value);
				}
			}
		}


		/// <summary>
		/// Sized from LeftNormalSkin, with 6 pixels taken off the width when horizontal. With no
		/// skin it is a 20-pixel strip, full height, at the left edge. Hit tests and the placement
		/// of the track image both rely on it.
		/// </summary>
		protected Rectangle LeftButtonRect
		{
			get
			{
				if (m_skinGroup.LeftNormalSkin != null)
				{
					if(Orientation == ScrollBarOrientation.Horizontal)
						return new Rectangle(0,0, m_skinGroup.LeftNormalSkin.Width-6, m_skinGroup.LeftNormalSkin.Height);
					else
					{
						return new Rectangle(0,0, m_skinGroup.LeftNormalSkin.Width, m_skinGroup.LeftNormalSkin.Height);
					}
				}
				return new Rectangle(0,0,20, Height);
			}
		}

		/// <summary>
		/// When horizontal, the left edge is Width minus the image width plus 7. For example, Width
		/// 200 and a 20-pixel image give x = 187. When vertical, the top edge is Height minus the
		/// image width. With no skin it is the last 20 pixels.
		/// </summary>
		protected Rectangle RightButtonRect
		{
			get
			{
				if (m_skinGroup.RightNormalSkin != null)
				{
					if(Orientation == ScrollBarOrientation.Horizontal)
					return new Rectangle(Width - m_skinGroup.RightNormalSkin.Width+7, 0, m_skinGroup.RightNormalSkin.Width, m_skinGroup.RightNormalSkin.Height);
					else
					{
						Rectangle rect = new Rectangle(0,Height - m_skinGroup.RightNormalSkin.Width, 
													m_skinGroup.RightNormalSkin.Width, m_skinGroup.RightNormalSkin.Height);					
						return rect;
					}
				}
				return new Rectangle(Width-20, 0, 20, Height);
			}
		}

		/// <summary>
		/// Returns Rectangle.Empty, which contains no point, unless all three normal skins are set,
		/// so thumb hit tests and dragging are inert until then. The travel is the bar length minus
		/// both button images and the thumb. The offset is the left image length plus travel times
		/// Position over Maximum, using integer math. Example: Width 200, images 20, 20 and 16 give
		/// a travel of 144. Position 50 of 100 then gives X = 20 + 72 = 92, centred across the bar.
		/// </summary>
		protected Rectangle ThumbRect
		{
			get
			{
				Rectangle thumbRect = Rectangle.Empty;
				if (m_skinGroup.LeftNormalSkin != null && m_skinGroup.RightNormalSkin != null && m_skinGroup.ThumbNormalSkin != null)
				{
					if(Orientation == ScrollBarOrientation.Horizontal)
					{
						int fieldWidth = Width - m_skinGroup.LeftNormalSkin.Width - m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
						int XLoc = m_skinGroup.LeftNormalSkin.Width + fieldWidth * Position / Maximum;
						thumbRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width, m_skinGroup.ThumbNormalSkin.Height);
						int YLoc = (Height - m_skinGroup.ThumbNormalSkin.Height) >> 1;
						thumbRect.Offset(XLoc, YLoc);
					}
					else
					{
						int fieldWidth = Height - m_skinGroup.LeftNormalSkin.Height - m_skinGroup.RightNormalSkin.Height - m_skinGroup.ThumbNormalSkin.Height;
						int YLoc = m_skinGroup.LeftNormalSkin.Height + System.Convert.ToInt32(fieldWidth*Position/Maximum);
						thumbRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width, m_skinGroup.ThumbNormalSkin.Height);
						int XLoc = (Width - m_skinGroup.ThumbNormalSkin.Width) >> 1;
						thumbRect.Offset(XLoc, YLoc);
					}
				}
				return thumbRect;
			}
		}

		/// <summary>
		/// Zero is stored as 1. A negative value is kept, and it reverses which way each end button
		/// moves.
		/// </summary>
		[DefaultValue(1)]
		public int Step
		{
			get{return m_nStep;}
			set
			{
				if ( value != m_nStep )
				{
					m_nStep = value == 0 ? 1 : value;
				}
			}
		}

		/// <summary>
		/// Changes are ignored when the value equals the current one or the control is disposed.
		/// Clamping to the range 0 to Maximum happens after that equality check, so the next test
		/// catches the case where a clamped value equals the current end. For example, with
		/// Position 0, setting -3 clamps to 0 and returns without raising an event.
		/// </summary>
		public int Position
		{
			get{return m_nPosition;}
			set
			{
				if (m_nPosition != value && !IsDisposed)
				{
					if (value > Maximum)
						value = Maximum;
					if (value < 0)
						value = 0;
					if ((value == 0 && m_nPosition == 0) || (value==Maximum && m_nPosition == Maximum))
						return;

					m_nPosition = value;
					// PositionChanging fires for every accepted change. PositionChanged fires here
					// only while the cursor is over an end button. During a thumb drag or track
					// click it waits for OnMouseUp.
					OnPositionChangingEvent(new PosChangedEventArgs(value));
					Point p =  PointToClient(Cursor.Position); 
					if(this.LeftButtonRect.Contains(p)||RightButtonRect.Contains(p))
						OnPositionChangedEvent(new PosChangedEventArgs(value));
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Zero is stored as -1, so ThumbRect never divides by zero. With -1, every Position clamps
		/// to 0. If the current Position exceeds the requested maximum, Position is reassigned and
		/// clamped, which raises PositionChanging. For example, Position 80 with Maximum set to 50
		/// becomes 50. Otherwise the control only repaints.
		/// </summary>
		[DefaultValue(100)]
		public int Maximum
		{
			get{return m_nMaximum;}
			set
			{
				if (m_nMaximum != value)
				{
					int posMax = value;
					if (value == 0)
						value = -1;
					m_nMaximum= value;
					if (Position > posMax)
					{
						Position = value;
					}
					else
						Invalidate();
				}
			}
		}

		[DefaultValue(false)]
		public bool ShowShadow
		{
			get{return m_bShowShadow;}
			set
			{
				m_bShowShadow = value;
				Invalidate();
			}
		}

		/// <summary>
		/// A change swaps Width and Height, so a 200×17 bar becomes 17×200. The skin images are not
		/// reloaded here.
		/// </summary>
		[DefaultValue(ScrollBarOrientation.Horizontal)]
		public ScrollBarOrientation Orientation
		{
			get{return m_eOrientation;}
			set
			{
				if (m_eOrientation != value)
				{
					m_eOrientation = value;
					Size = new Size(Height, Width);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The setter replaces the reference without disposing the previous group and without
		/// repainting.
		/// </summary>
		[DefaultValue(null)]
		[Browsable(true)]
		[TypeConverter(typeof(SkinScrollBar.ScrollBarSkinGroupsConverter))]
		public ScrollbarSkinGroups SkinGroup
		{
			get{return m_skinGroup;}
			set{m_skinGroup = value;}
		}

		/// <summary>
		/// The DefaultValue strings match the colours the constructor assigns, so the designer
		/// leaves those values out of generated code when they are unchanged.
		/// </summary>
		[DefaultValue(typeof(Color), "104; 198; 229")]
		public Color StartBackColor
		{
			get{return m_backStartColor;}
			set
			{
				if (m_backStartColor != value)
				{
					m_backStartColor = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(typeof(Color), "255; 255; 255")]
		public Color EndBackColor
		{
			get{return m_backEndColor;}
			set
			{
				if (m_backEndColor != value)
				{
					m_backEndColor = value;
					Invalidate();
				}
			}
		}
		#endregion
		
		#region		===+	Constructors
		/// <summary>
		/// Several settings go through their properties and so trigger invalidation, while
		/// CornerRadius is written to its field, so no rounded Region exists until the first size
		/// change. The styles give buffered owner drawing, and SupportsTransparentBackColor lets
		/// OnPaint assign Color.Transparent.
		/// </summary>
		public SkinScrollBar()
		{
			Step = 1;
			ResizeRedraw = true;
			m_bThumbCaptured = false;
			this.ShowShadow = false;
			this.Orientation = ScrollBarOrientation.Horizontal;
			m_eActiveButton = ScrollButton.None;
			m_skinGroup = new ScrollbarSkinGroups();
			trackTimer = new Timer();
			trackTimer.Tick += new EventHandler(trackTimer_Tick);
			trackTimer.Interval = 500;
			m_nTrackStep = 3;
			m_nPrevPosition = 0;
			StartBackColor = Color.FromArgb(104, 198, 229);
			EndBackColor = Color.White;
			Maximum = 100;
			m_nCornerRadius = 1;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |  ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();	
		}
		#endregion
		#region		===+	Protected Methods
		/// <summary>
		/// When vertical, it asks DrawHelper for the control at a point built from Left, Width and
		/// Top, maps a 4-pixel strip under that control into client coordinates, and draws only if
		/// the strip meets the clip area. When horizontal, it uses a 4-pixel strip along the left
		/// edge.
		/// </summary>
		protected void DrawShadows(PaintEventArgs pe)
		{
			Rectangle shaRect = Rectangle.Empty;
			if (Orientation == ScrollBarOrientation.Vertical)
			{
				Point p = new Point(( Left + Width)>>1,Top);
				Control ctl = DrawHelper.ControlFromPoint(p);
				if (ctl == null)
					return;
				shaRect = this.RectangleToClient(new Rectangle(ctl.Left,ctl.Bottom,ctl.Width, 4));
				if ( ! shaRect.IntersectsWith(pe.ClipRectangle))
				{
					return;
				}
				DrawHelper.DrawShadow(pe.Graphics, shaRect,true);
			}else
			{
				shaRect = new Rectangle(0, 0, 4,Height);
				if ( ! pe.ClipRectangle.IntersectsWith(shaRect))
				{
					return;
				}
				DrawHelper.DrawShadow(pe.Graphics, shaRect,false);
			}
		}
		#endregion
		#region		===-
		#region		===+	Events
		public event PositionChangedHandler PositionChanged;
		public virtual void OnPositionChangedEvent( PosChangedEventArgs args ) 
		{     
			if ( PositionChanged != null ) 
			{        
				PositionChanged( this, args );     
			}   
		}

		public event PositionChangingHandler PositionChanging;
		public delegate void PositionChangingHandler( object sender, PosChangedEventArgs args );
		public virtual void OnPositionChangingEvent( PosChangedEventArgs args ) 
		{     
			if ( PositionChanging != null ) 
			{        
				PositionChanging( this, args );     
			}   
		}
		#endregion

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground (pe);
		}

		/// <summary>
		/// Draws the image at its natural size at the given offset along the bar, centred across
		/// it. Example: a horizontal bar 17 high with an image 13 high draws at y = 2.
		/// </summary>
		protected void PaintImage(Graphics g, Image img, int offset)
		{
			Rectangle imgRect = new Rectangle(0, 0, img.Width, img.Height);
			Rectangle rect = imgRect;
			if (Orientation == ScrollBarOrientation.Horizontal)
			{
				rect.Offset(offset, (Height - img.Height) >> 1);
			}
			else
			{
				rect.Offset((Width - img.Width) >> 1, offset);
			}
			g.DrawImage(img, rect, imgRect, GraphicsUnit.Pixel);
		}

		/// <summary>
		/// Layers are drawn in a fixed order: track image, normal end buttons, normal thumb, hover
		/// overlay, pressed overlay. Later layers cover earlier ones, so a pressed image hides the
		/// hover image of the same part.
		/// </summary>
		protected void DrawVertical(PaintEventArgs e)
		{
			Point backLoc;
			if (BackImageVert != null)
			{
				backLoc = new Point((Width - BackImageVert.Width) / 2, 0);
				// The track starts below the top button, using that button's width as its length,
				// and ends at the bottom button's top edge. It is stretched to 4 pixels wide.
				e.Graphics.DrawImage(BackImageVert, backLoc.X, LeftButtonRect.Width, 4, RightButtonRect.Top - LeftButtonRect.Width);
			}


			if (m_skinGroup.LeftNormalSkin != null)
			{
				PaintImage(e.Graphics, m_skinGroup.LeftNormalSkin, 0);
			}

			if (m_skinGroup.RightNormalSkin != null)
			{
				// Subtracting 1 leaves a 1-pixel gap below the bottom button.
				PaintImage(e.Graphics, m_skinGroup.RightNormalSkin, Height - m_skinGroup.RightNormalSkin.Height - 1);
			}


			if (m_skinGroup.ThumbNormalSkin != null)
			{
				Rectangle imgRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width, m_skinGroup.ThumbNormalSkin.Height);
				e.Graphics.DrawImage(m_skinGroup.ThumbNormalSkin, ThumbRect, imgRect, GraphicsUnit.Pixel);
			}

			switch (m_eActiveButton)
			{
				case ScrollButton.LeftButton:
					if (m_skinGroup.LeftActiveSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.LeftActiveSkin, 0);
					}
					break;

				case ScrollButton.RightButton:
					if (m_skinGroup.RightActiveSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.RightActiveSkin, Height - m_skinGroup.RightActiveSkin.Height - 1);
					}
					break;

				case ScrollButton.Thumb:
					if (m_skinGroup.ThumbActiveSkin != null)
					{
						Rectangle rt = new Rectangle(0, 0, m_skinGroup.ThumbActiveSkin.Width, m_skinGroup.ThumbActiveSkin.Height);
						e.Graphics.DrawImage(m_skinGroup.ThumbActiveSkin, ThumbRect, rt, GraphicsUnit.Pixel);
					}
					break;
			}

			switch (m_ePressedButton)
			{
				case ScrollButton.LeftButton:
					if (m_skinGroup.LeftPressedSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.LeftPressedSkin, 0);
					}
					break;

				case ScrollButton.RightButton:
					if (m_skinGroup.RightPressedSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.RightPressedSkin, Height - m_skinGroup.RightPressedSkin.Height - 1);
					}
					break;

				case ScrollButton.Thumb:
					if (m_skinGroup.ThumbPressedSkin != null)
					{
						Rectangle rt = new Rectangle(0, 0, m_skinGroup.ThumbPressedSkin.Width, m_skinGroup.ThumbPressedSkin.Height);
						e.Graphics.DrawImage(m_skinGroup.ThumbPressedSkin, ThumbRect, rt, GraphicsUnit.Pixel);
					}
					break;
			}
		}

		/// <summary>
		/// Mirrors DrawVertical along the X axis, using the same layer order and the same 1-pixel
		/// gap at the far end.
		/// </summary>
		protected void DrawHorizontal(PaintEventArgs e)
		{
			Point backLoc;
			if (BackImageHor != null)
			{
				backLoc = new Point(0,(Height - BackImageHor.Height) / 2);
				e.Graphics.DrawImage(BackImageHor,LeftButtonRect.Width, backLoc.Y,
									RightButtonRect.Left-LeftButtonRect.Width, 4);
			}

			if (m_skinGroup.LeftNormalSkin != null)
			{
				PaintImage(e.Graphics, m_skinGroup.LeftNormalSkin, 0);
			}

			if (m_skinGroup.RightNormalSkin != null)
			{
				PaintImage(e.Graphics, m_skinGroup.RightNormalSkin, Width - m_skinGroup.RightNormalSkin.Width - 1);
			}


			if (m_skinGroup.ThumbNormalSkin != null)
			{
				Rectangle imgRect = new Rectangle(0, 0, m_skinGroup.ThumbNormalSkin.Width, m_skinGroup.ThumbNormalSkin.Height);
				e.Graphics.DrawImage(m_skinGroup.ThumbNormalSkin, ThumbRect, imgRect, GraphicsUnit.Pixel);
			}

			switch (m_eActiveButton)
			{
				case ScrollButton.LeftButton:
					if (m_skinGroup.LeftActiveSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.LeftActiveSkin, 0);
					}
					break;

				case ScrollButton.RightButton:
					if (m_skinGroup.RightActiveSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.RightActiveSkin, Width - m_skinGroup.RightActiveSkin.Width - 1);
					}
					break;

				case ScrollButton.Thumb:
					if (m_skinGroup.ThumbActiveSkin != null)
					{
						Rectangle rt = new Rectangle(0, 0, m_skinGroup.ThumbActiveSkin.Width, m_skinGroup.ThumbActiveSkin.Height);
						e.Graphics.DrawImage(m_skinGroup.ThumbActiveSkin, ThumbRect, rt, GraphicsUnit.Pixel);
					}
					break;
			}

			switch (m_ePressedButton)
			{
				case ScrollButton.LeftButton:
					if (m_skinGroup.LeftPressedSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.LeftPressedSkin, 0);
					}
					break;

				case ScrollButton.RightButton:
					if (m_skinGroup.RightPressedSkin != null)
					{
						PaintImage(e.Graphics, m_skinGroup.RightPressedSkin, Width - m_skinGroup.RightPressedSkin.Width - 1);
					}
					break;

				case ScrollButton.Thumb:
					if (m_skinGroup.ThumbPressedSkin != null)
					{
						Rectangle rt = new Rectangle(0, 0, m_skinGroup.ThumbPressedSkin.Width, m_skinGroup.ThumbPressedSkin.Height);
						e.Graphics.DrawImage(m_skinGroup.ThumbPressedSkin, ThumbRect, rt, GraphicsUnit.Pixel);
					}
					break;
			}
		}
		#endregion
		#region		===+	Event Handlers
		protected override void OnPaint(PaintEventArgs e)
		{
			// Transparent is accepted only because the constructor enabled
			// SupportsTransparentBackColor. WinForms rejects it without that style.
			this.BackColor = Color.Transparent;
			BackColor = Color.Transparent;
			if(Orientation == ScrollBarOrientation.Horizontal)
			{
				DrawHorizontal(e);
			}else
			{
				DrawVertical(e);
			}
		}

		/// <summary>
		/// The thumb is tested first. A captured thumb stays active even after the pointer leaves
		/// it. The cursor and repaint change only when the hovered part changes, so plain movement
		/// over one part does not repaint.
		/// </summary>
		protected override void OnMouseMove( MouseEventArgs e )
		{
			base.OnMouseMove (e);
			Rectangle rect = ThumbRect;
			if (rect.Contains(e.X, e.Y) || m_bThumbCaptured)
			{
				if (m_eActiveButton != ScrollButton.Thumb)
				{
					m_eActiveButton = ScrollButton.Thumb;
					this.Cursor = HMCursors.HandCursor;
					Invalidate();
				}
				if (m_bThumbCaptured)
				{
					// The drag adds the pointer's distance from the thumb centre, scaled by
					// Maximum over travel. Example: a travel of 144, Maximum 100 and a pointer 36
					// pixels right of centre give Position += 25. The skins are not null here,
					// because capture starts only on a non-empty ThumbRect.
					if (Orientation == ScrollBarOrientation.Horizontal)
					{
						int fieldWidth = Width - m_skinGroup.LeftNormalSkin.Width - m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
						int thumbloc = e.X - ThumbRect.Left - m_skinGroup.ThumbNormalSkin.Width/2;
						Position +=  Maximum * thumbloc / fieldWidth;
					}else
					{
						int fieldWidth = Height - m_skinGroup.LeftNormalSkin.Width - m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
						int thumbloc = e.Y - ThumbRect.Top - m_skinGroup.ThumbNormalSkin.Width/2;
						Position +=  Maximum * thumbloc / fieldWidth;
					}
				}
				return;
			}	

			rect = LeftButtonRect;
			if (rect.Contains(e.X, e.Y))
			{
				if (m_eActiveButton != ScrollButton.LeftButton)
				{
					m_eActiveButton = ScrollButton.LeftButton;
					this.Cursor = HMCursors.HandCursor;
					Invalidate();
				}
				return;
			}

			rect = RightButtonRect;
			if (rect.Contains(e.X, e.Y))
			{
				if (m_eActiveButton != ScrollButton.RightButton)
				{
					m_eActiveButton = ScrollButton.RightButton;
					this.Cursor = HMCursors.HandCursor;
					Invalidate();
				}
				return;
			}

			if (m_eActiveButton != ScrollButton.None)
			{
				m_eActiveButton = ScrollButton.None;	
				this.Cursor = HMCursors.DefaultCursor;
				Invalidate();
			}
		}

		/// <summary>
		/// Clears both the hover and pressed states, so no overlay remains after the pointer
		/// leaves.
		/// </summary>
		protected override void OnMouseLeave( EventArgs e )
		{
			m_eActiveButton = ScrollButton.None;
			m_ePressedButton = ScrollButton.None;
			Cursor = HMCursors.DefaultCursor;
			Invalidate();
			base.OnMouseLeave (e);
		}


		/// <summary>
		/// On left release, whichever part is under the pointer returns to its hover look. The drag
		/// and mouse capture end and the repeat timer stops. PositionChanged fires once if Position
		/// differs from its value at mouse-down.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e )
		{
			if (e.Button == MouseButtons.Left)
			{
				Rectangle rect = LeftButtonRect;
				if (rect.Contains(e.X, e.Y))
				{
					m_ePressedButton = ScrollButton.None;
					m_eActiveButton = ScrollButton.LeftButton;
					Invalidate();
				}

				rect = RightButtonRect;
				if (rect.Contains(e.X, e.Y))
				{
					m_ePressedButton = ScrollButton.None;
					m_eActiveButton = ScrollButton.RightButton;
					Invalidate();
				}


				if (ThumbRect.Contains(e.X, e.Y))
				{
					m_ePressedButton = ScrollButton.None;
					m_eActiveButton = ScrollButton.Thumb;
					Invalidate();
				}
				m_bThumbCaptured = false;
				Capture = false;
				trackTimer.Stop();
				if (Position != m_nPrevPosition)
				{
					OnPositionChangedEvent(new PosChangedEventArgs(Position));
					m_nPrevPosition = Position;
				}

			}
			base.OnMouseUp (e);
		}


		/// <summary>
		/// The position is recorded before any change so OnMouseUp can tell whether anything moved.
		/// An end button steps once immediately and then arms the 500 ms timer. Capture keeps mouse
		/// messages coming when a drag leaves the control.
		/// </summary>
		protected override void OnMouseDown( MouseEventArgs e )
		{
			base.OnMouseDown (e);
			if (e.Button == MouseButtons.Left)
			{
				m_nPrevPosition = Position;
				Rectangle rect = LeftButtonRect;
				if (rect.Contains(e.X, e.Y))
				{
					m_ePressedButton = ScrollButton.LeftButton;
					m_nTrackStep = -Step;
					Position += m_nTrackStep;
					trackTimer.Interval = 500;
					trackTimer.Start();
				}

				rect = RightButtonRect;
				if (rect.Contains(e.X, e.Y))
				{
					m_ePressedButton = ScrollButton.RightButton;
					m_nTrackStep = Step;
					Position += m_nTrackStep;
					trackTimer.Interval = 500;
					trackTimer.Start();
				}

				if (ThumbRect.Contains(e.X, e.Y))
				{
					m_ePressedButton = ScrollButton.Thumb;
					m_bThumbCaptured = true;
					Invalidate();
				}
				Capture = true;
			}
		}

		/// <summary>
		/// A click on the track jumps the thumb centre toward the pointer, using the same scaling
		/// as dragging. It is skipped on the thumb, on a hovered end button, or without all three
		/// normal skins. The cursor position is read because EventArgs carries no coordinates.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			base.OnClick (e);
			Point pt = PointToClient(Cursor.Position);
			Rectangle rect = ThumbRect;
			if (!rect.Contains(pt.X, pt.Y)
				&& m_eActiveButton != ScrollButton.RightButton && m_eActiveButton != ScrollButton.LeftButton
				&& m_skinGroup.LeftNormalSkin != null && m_skinGroup.RightNormalSkin != null && m_skinGroup.ThumbNormalSkin != null)
			{
				if (Orientation == ScrollBarOrientation.Horizontal)
				{
					int fieldWidth = Width - m_skinGroup.LeftNormalSkin.Width - m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
					int thumbloc = pt.X - ThumbRect.Left - m_skinGroup.ThumbNormalSkin.Width/2;
					Position +=  Maximum * thumbloc / fieldWidth;
				}else
				{
					int fieldWidth = Height - m_skinGroup.LeftNormalSkin.Width - m_skinGroup.RightNormalSkin.Width - m_skinGroup.ThumbNormalSkin.Width;
					int thumbloc = pt.Y - ThumbRect.Top - m_skinGroup.ThumbNormalSkin.Width/2;
					Position +=  Maximum * thumbloc / fieldWidth;
				}				
			}
		}

		/// <summary>
		/// The first tick fires 500 ms after the press. Shortening the interval makes each later
		/// tick repeat every 100 ms.
		/// </summary>
		private void trackTimer_Tick( object sender, EventArgs e )
		{
			Position += m_nTrackStep;
			trackTimer.Interval = 100;
		}

		/// <summary>
		/// The rounded Region is tied to the old ClientRectangle, so it is rebuilt on each resize
		/// with a nonzero size.
		/// </summary>
		protected override void OnSizeChanged( EventArgs e )
		{
			if (CornerRadius > 0 && CornerRadius != 0 && Width != 0 && Height != 0)
				Region = NativeMethods.CreateRoundRectRgn( ClientRectangle, CornerRadius,CornerRadius);
			base.OnSizeChanged (e);
		}


		#endregion

		#region		===+	ISupportInitialize Members
		public void BeginInit()
		{
		}

		/// <summary>
		/// Runs after the designer has set properties, so the Orientation chosen in designer code
		/// decides which image set is loaded. With no Localizer instance, the existing group is
		/// kept: from the constructor it is empty and nothing is drawn.
		/// </summary>
		public void EndInit()
		{
			if(Localizer.Instance!=null)
			{
				Localizer ly = Localizer.Instance;
				BackImageHor = ly.GetImage(XmlNodes.scroll_back_horizontal);
				BackImageVert = ly.GetImage(XmlNodes.scroll_back_vertical);
				// A new group replaces SkinGroup. The previous group is not disposed here.
				ScrollbarSkinGroups sd = new ScrollbarSkinGroups();
				Cursor = HMCursors.DefaultCursor;
				if(Orientation == ScrollBarOrientation.Horizontal)
				{
					sd.LeftNormalSkin = ly.GetImage(XmlNodes.scroll_left);
					sd.LeftActiveSkin = ly.GetImage(XmlNodes.scroll_left, XmlAttributes.active);
					sd.LeftPressedSkin = ly.GetImage(XmlNodes.scroll_left, XmlAttributes.pressed);
					sd.RightNormalSkin = ly.GetImage(XmlNodes.scroll_right);
					sd.RightActiveSkin = ly.GetImage(XmlNodes.scroll_right, XmlAttributes.active);
					sd.RightPressedSkin = ly.GetImage(XmlNodes.scroll_right, XmlAttributes.pressed);
					sd.ThumbNormalSkin =  ly.GetImage(XmlNodes.scroll_thumb);
					sd.ThumbActiveSkin = ly.GetImage(XmlNodes.scroll_thumb, XmlAttributes.active);
					sd.ThumbPressedSkin = ly.GetImage(XmlNodes.scroll_thumb, XmlAttributes.pressed);
				}
				else
				{
					sd.LeftNormalSkin = ly.GetImage(XmlNodes.scroll_vector_left);
					sd.LeftActiveSkin = ly.GetImage(XmlNodes.scroll_vector_left, XmlAttributes.active);
					sd.LeftPressedSkin = ly.GetImage(XmlNodes.scroll_vector_left, XmlAttributes.pressed);
					sd.RightNormalSkin = ly.GetImage(XmlNodes.scroll_vector_right);
					sd.RightActiveSkin = ly.GetImage(XmlNodes.scroll_vector_right, XmlAttributes.active);
					sd.RightPressedSkin = ly.GetImage(XmlNodes.scroll_vector_right, XmlAttributes.pressed);
					sd.ThumbNormalSkin =  ly.GetImage(XmlNodes.scroll_vector_thumb);
					sd.ThumbActiveSkin = ly.GetImage(XmlNodes.scroll_vector_thumb, XmlAttributes.active);
					sd.ThumbPressedSkin = ly.GetImage(XmlNodes.scroll_vector_thumb, XmlAttributes.pressed);
				}
				SkinGroup = sd;
			}
		}
		#endregion

		#region		===+	Disopse
		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);
			if(!disposing && SkinGroup!=null){
				SkinGroup.Dispose();
			}
		}
		#endregion
	}
}
