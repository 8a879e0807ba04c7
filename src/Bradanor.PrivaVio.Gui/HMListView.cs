/*
 * Lays out child GroupsItem controls in a grid of fixed-size cells below a header strip and
 * scrolls by whole rows with two skinned buttons at the top right. Children are tracked in m_items
 * as they are added or removed. RearrangeItems takes columns from the width and rows from the item
 * count, then positions each item and parks rows outside the visible window beyond the edges. The
 * up and down buttons feed OnScrollEvent, which changes FirstVisibleRow and so re-runs the layout,
 * while RearrangeItems decides which button is enabled. A rounded corner region is rebuilt on
 * resize, and SkinGroups with its converter lets the designer set and serialize the button images.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	public class HMListView : TransparentControl
	{
		private System.ComponentModel.Container components;
		/// <summary>
		/// Left margin of every row in pixels; also subtracted from Width when counting columns.
		/// </summary>
		protected int m_nBorderIndent;
		protected int m_nItemsSpacing;
		protected int m_nCornerRadius;
		protected Size m_szItemSize;
		/// <summary>
		/// Rows needed for all items at the current column count, recomputed by RearrangeItems.
		/// </summary>
		protected int m_nRows;
		protected int m_nCols;
		/// <summary>
		/// Header strip at the top: its height is HeaderHeight and items start below it; its width
		/// is reset to Width on each resize.
		/// </summary>
		protected Rectangle m_headerRect;
		/// <summary>
		/// Index of the first grid row shown; rows above it are moved off the top by
		/// RearrangeItems.
		/// </summary>
		protected int m_firstVisibleRow;
		protected SkinGroups m_upSkinGroup;
		protected SkinGroups m_downSkinGroup;
		public SkinButton m_downBtn;
		public SkinButton m_upBtn;
		/// <summary>
		/// GroupsItem children in the order they were added, kept by OnControlAdded and
		/// OnControlRemoved; this order decides each item's cell.
		/// </summary>
		protected ArrayList m_items;

		[Browsable(true), DefaultValue(null)]
		public SkinGroups DownButtonSkinGroup
		{
			get
			{
				return m_downSkinGroup;
			}
			set
			{
				// The three images are assigned to the button at once, so later edits to the same
				// SkinGroups object reach the button only when the property is set again; value
				// must not be null.
				m_downSkinGroup = value;
				m_downBtn.NormalSkin	= value.NormalImage;
				m_downBtn.ActiveSkin	= value.ActiveImage;
				m_downBtn.PressedSkin	= value.PressedImage;
			}
		}

		[Browsable(true), DefaultValue(null)]
		public SkinGroups UpButtonSkinGroup
		{
			get
			{
				return m_upSkinGroup;
			}
			set
			{
				m_upSkinGroup = value;
				m_upBtn.NormalSkin	= value.NormalImage;
				m_upBtn.ActiveSkin	= value.ActiveImage;
				m_upBtn.PressedSkin	= value.PressedImage;
			}
		}
		public int BorderIndent
		{
			get
			{
				return m_nBorderIndent;
			}
			set
			{
				if ( m_nBorderIndent != value)
				{
					m_nBorderIndent = value;
					RearrangeItems();
					Invalidate();
				}
			}
		}
		public int ItemSpacing
		{
			get
			{
				return m_nItemsSpacing;
			}
			set
			{
				if (m_nItemsSpacing != value)
				{
					m_nItemsSpacing = value;
					RearrangeItems();
					Invalidate(true);
				}
			}
		}

		[DefaultValue(0)]
		public int CornerRadius
		{
			get { return m_nCornerRadius; }
			set
			{
				if (m_nCornerRadius != value)
				{
					// Zero or a negative value drops the rounded Region and stores 0; a positive
					// radius is only stored, and the rounded Region is built from it on the next
					// OnSizeChanged.
					if (value == 0 || value < 0)
					{
						Region		= null;
						m_nCornerRadius	= 0;
					}
					else
						m_nCornerRadius = value;
				}
			}
		}
		public int HeaderHeight
		{
			get
			{
				return m_headerRect.Height;
			}
			set
			{
				if (m_headerRect.Height != value)
				{
					// The header height moves the whole grid up or down, hence the re-layout.
					m_headerRect.Height = value;
					RearrangeItems();
					Invalidate(true);
				}
			}
		}
		public int FirstVisibleRow
		{
			get
			{
				return m_firstVisibleRow;
			}
			set
			{

				// The value must leave room for a full page of whole rows: with 5 rows and 2 whole
				// visible rows, only 0 to 3 are accepted.
				if (m_firstVisibleRow != value && value >= 0 && value <= m_nRows && value + WholeVisibleRows <= m_nRows)
				{
					m_firstVisibleRow = value;
					RearrangeItems();
				}
			}

		}

		protected int WholeVisibleRows
		{
			get{
				// With no item size there are no whole rows. Otherwise rows fit below the header:
				// height 128, header 0, item height 40 and spacing 5 give 128 / 45 = 2.84, so 2.
				if (ItemSize.IsEmpty) return 0;
				return (int)Math.Floor((float)(Height - m_headerRect.Height) / (ItemSpacing + ItemSize.Height));
			}
		}
		protected int VisibleRows
		{
			get{
				// A partly shown last row counts too, so the same numbers give 3.
				return (int)Math.Ceiling((float)(Height - m_headerRect.Height) / (ItemSpacing + ItemSize.Height));
			}
		}
		protected int Columns
		{
			get{
				return m_nCols;
			}
		}

		public Size ItemSize
		{
			get
			{
				return m_szItemSize;
			}
			set
			{
				// Only repaints; items move on the next RearrangeItems, for example after a resize
				// or a spacing change.
				if ( value != m_szItemSize )
				{
					m_szItemSize = value;
					Invalidate();
				}
			}
		}



		public class SkinGroupsConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Advertising InstanceDescriptor lets the designer write a SkinGroups value as a
			/// constructor call.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
			if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
			}

			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
			{
			// The three images appear in the property grid in a fixed Normal, Active, Pressed
			// order.
			return TypeDescriptor.GetProperties(typeof(SkinGroups),attributes).Sort(new string[] {"NormalImage","ActiveImage","PressedImage"});
			}

			public override object ConvertTo(ITypeDescriptorContext context,
				System.Globalization.CultureInfo culture,
				object value, Type destinationType)
			{
				// The collapsed grid entry shows a fixed hint; for code generation the value
				// becomes a call to the three-image constructor.
				if((destinationType == typeof(string)) && value is SkinGroups)
				{
				return "Expand for values";
			}
			else if (destinationType.Equals(typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)))
			{
					// Get the constructor.
					System.Type t = typeof(SkinGroups);

					System.Reflection.ConstructorInfo constructor =
						t.GetConstructor(new Type[] {
														typeof(Image),
														typeof(Image),
														typeof(Image)});


					// Create the Constructor for compiling the xxx.designer.cs file
					SkinGroups paneSG = (SkinGroups) value;
					if (constructor != null)
					{
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, new object[] {paneSG.NormalImage, paneSG.ActiveImage, paneSG.PressedImage});
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}


		//Define a class for SkinGroups
		[Serializable, TypeConverterAttribute(typeof(SkinGroupsConverter))]
		public class SkinGroups
		{
			private Image m_normalImage;
			private Image m_activeImage;
			private Image m_pressedImage;

			public SkinGroups()
			{
			}

			public SkinGroups(Image normalImage, Image activeImage, Image pressedImage)
			{
				m_normalImage = normalImage;
				m_activeImage = activeImage;
				m_pressedImage = pressedImage;
			}


			[DefaultValue(null)]
			public Image NormalImage
			{
				get { return m_normalImage; }
				set	{ m_normalImage = value; }
			}

			[DefaultValue(null)]
			public Image ActiveImage
			{
				get { return m_activeImage; }
				set	{ m_activeImage = value; }
			}

			[DefaultValue(null)]
			public Image PressedImage
			{
				get { return m_pressedImage; }
				set	{ m_pressedImage = value; }
			}

		}

		public enum Scroller{None, Vertical, Horizontal, Up, Down};

		public delegate void ScrollEventHandler(object sender, ScrollsEventArgs args);

		public class ScrollsEventArgs : EventArgs
		{
			public readonly Scroller Scroller;
			public readonly int Position;

			public ScrollsEventArgs(Scroller scroller, int position)
			{
				Scroller = scroller;
				Position = position;
			}
		}

		// The main Constructor
		public HMListView()
		{
			// InitializeComponent must run first, because it creates the two buttons that the skin
			// setters and the rest of this constructor use.
			InitializeComponent();
			// Empty skin groups hold null images, so these assignments clear the buttons' skin
			// images.
			DownButtonSkinGroup	= new SkinGroups();
			UpButtonSkinGroup	= new SkinGroups();

			m_items = new ArrayList();
			// Setting Size runs OnSizeChanged, which sizes the header; its RearrangeItems returns
			// early because ItemSize is still empty.
			Size = new Size(200, 129);
			CornerRadius = 0;

			m_upBtn.Tag = "SkinButton";
			m_downBtn.Tag = "SkinButton";

			Controls.Add(m_downBtn);
			Controls.Add(m_upBtn);

			m_upBtn.Size	= new Size(20, 20);		
			m_downBtn.Size	= new Size(20, 15);

			// Anchoring top and right keeps both buttons in the top-right corner as the control is
			// resized.
			m_downBtn.Anchor = m_upBtn.Anchor =(AnchorStyles.Right | AnchorStyles.Top);

			m_upBtn.TransparentColor = Color.FromArgb(255, 0, 255);
			m_downBtn.TransparentColor = Color.FromArgb(255, 0, 255);

			// Button clicks become Scroller.Up and Scroller.Down events, each moving
			// FirstVisibleRow by one row.
			m_upBtn.Click +=new EventHandler(OnUpClick);
			m_downBtn.Click+=new EventHandler(OnDownClick);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HMListView));
			this.m_downBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.m_upBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.m_downBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_upBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// m_downBtn
			// 
			this.m_downBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_downBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_downBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_downBtn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.m_downBtn.ForeColor = System.Drawing.Color.White;
			this.m_downBtn.Location = new System.Drawing.Point(120, 18);
			this.m_downBtn.Name = "m_downBtn";
			this.m_downBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("m_downBtn.NormalSkin")));
			this.m_downBtn.Size = new System.Drawing.Size(24, 12);
			this.m_downBtn.TabIndex = 23;
			this.m_downBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.m_downBtn.Visible = false;
			// 
			// m_upBtn
			// 
			this.m_upBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_upBtn.BackColor = System.Drawing.Color.Transparent;
			this.m_upBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_upBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.m_upBtn.Location = new System.Drawing.Point(120, 6);
			this.m_upBtn.Name = "m_upBtn";
			this.m_upBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("m_upBtn.NormalSkin")));
			this.m_upBtn.Size = new System.Drawing.Size(24, 12);
			this.m_upBtn.TabIndex = 0;
			this.m_upBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.m_upBtn.Visible = false;
			// 
			// HMListView
			// 
			this.Controls.Add(this.m_upBtn);
			this.Controls.Add(this.m_downBtn);
			this.Name = "HMListView";
			((System.ComponentModel.ISupportInitialize)(this.m_downBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_upBtn)).EndInit();
			this.ResumeLayout(false);

		}


		public virtual void ClearItems()
		{
			// Controls.Remove already drops c from m_items through OnControlRemoved, so the following
			// m_items.Remove finds nothing.
			FirstVisibleRow = 0;
			while (m_items.Count != 0)
			{
				// Each item leaves the children and is disposed; the loop ends once m_items is
				// empty.
				Control c = m_items[0] as Control;
				Controls.Remove(c);
				m_items.Remove(c);
				c.Dispose();
				c = null;
			}
			FirstVisibleRow = 0;
			Invalidate();
		}

		protected void RearrangeItems()
		{
			if (ItemSize.IsEmpty)
				return;
			// Only columns that fit completely are counted. Width 200, indent 5 and item width 30
			// plus spacing 5 give 195 / 35 = 5.57, which becomes 5 columns.
			m_nCols = (int)Math.Floor( (double)(Width - m_nBorderIndent) / (ItemSize.Width + ItemSpacing));
			// If not even one column fits, layout stops and items keep their old positions.
			if (m_nCols > 0)
			{
				// Ceiling counts a partly filled last row: 12 items in 5 columns give 3 rows.
				m_nRows = (int)Math.Ceiling( (float)m_items.Count / m_nCols );
			}
			else return;
			Point pt = new Point(BorderIndent, m_headerRect.Height);
			// The loop runs one row past m_nRows, but it always leaves through the return below
			// once the item index reaches the item count, which also updates the scroll buttons.
			for (int i = 0; i <= m_nRows; i++)
			{
				for (int j = 0; j < m_nCols; j++)
				{
					if (i * m_nCols + j >= m_items.Count)
					{
						if (m_items.Count > 0)
						{
							Control cnt = m_items[m_items.Count - 1] as Control;
							// Down is enabled only while the last item's bottom edge lies below
							// the control's height.
							m_downBtn.Enabled = (cnt != null && cnt.Bottom > Height);
						}
						else
						{
							m_downBtn.Enabled = false;
						}
						m_upBtn.Enabled = (FirstVisibleRow > 0 && m_items.Count > 0);
						return;
					}
					Control c = m_items[i * m_nCols + j] as Control;
					// Rows before FirstVisibleRow are parked above the top edge and rows past the
					// last whole visible row go to y = Bottom + 1. With FirstVisibleRow 1 and 2
					// whole rows, row 0 is hidden, rows 1 and 2 are placed, and row 3 is parked
					// below.
					if (i < FirstVisibleRow)
						c.Location = new Point(c.Location.X, -c.Height -10);
					else
						if (i >= FirstVisibleRow + WholeVisibleRows)
						c.Location = new Point(c.Location.X, Bottom + 1);
					else
					{
						c.Location = pt;
						pt.Offset(ItemSpacing + ItemSize.Width, 0);

					}
				}
				// pt moves down only from the first visible row on, so that row lands right under
				// the header.
				if (i >= FirstVisibleRow)
				{
					pt.Offset(0, ItemSize.Height + ItemSpacing);
					pt.X = BorderIndent;
				}
			}			
		}

		protected void DrawCaption(PaintEventArgs pe, Point origin, int offset)
		{
			// Each character becomes its own path at origin, and origin then moves right by
			// offset, giving fixed spacing regardless of glyph width: offset 10 from x = 4 puts
			// characters at 4, 14 and 24.
			GraphicsPath pathCaption = new GraphicsPath();
			StringFormat format = StringFormat.GenericDefault;
			for (int j = 0; j < this.Text.Length; j++)
			{
				int style = (int)Font.Style;
				pathCaption.AddString(new string(Text[j], 1), Font.FontFamily,  style, Font.Size, origin, format);
				origin.Offset(offset * 1,0);
			}

			pe.Graphics.CompositingQuality = CompositingQuality.HighQuality;
			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			pe.Graphics.FillPath(new SolidBrush(ForeColor), pathCaption);
		
		}

		

		protected virtual void OnScrollEvent(ScrollsEventArgs args)
		{
			// Only Up and Down move the row, and the setter ignores a step out of range, so
			// clicking past either end changes nothing; Scroll is still raised and the view
			// repainted.
			switch (args.Scroller)
			{
				case Scroller.Up:
					FirstVisibleRow--;
					break;
				case Scroller.Down:
					FirstVisibleRow ++;
					break;
			}
			if (Scroll != null)
				Scroll(this, args);
			Invalidate(true);
		}

		public event ScrollEventHandler Scroll;

		protected override void OnMouseMove ( MouseEventArgs e )
		{
			base.OnMouseMove(e);
		}

		protected void OnDownClick(object sender, EventArgs e)
		{
			ScrollsEventArgs evArgs = new ScrollsEventArgs(Scroller.Down, 0);
			OnScrollEvent(evArgs);
		}

		protected void OnUpClick(object sender, EventArgs e)
		{
			ScrollsEventArgs evArgs = new ScrollsEventArgs(Scroller.Up, 0);
			OnScrollEvent(evArgs);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// The rounded region is rebuilt on every resize so it matches the new size; zero width
			// or height is skipped.
			if (CornerRadius > 0 && Width != 0 && Height != 0)
			{
				IntPtr hrgn = NativeMethods.CreateRoundRectRgn(0,0, Width, Height, CornerRadius, CornerRadius);
				Region = Region.FromHrgn(hrgn);
				Region.ReleaseHrgn(hrgn);
			}

			// The header spans the new width and keeps its height.
			m_headerRect = new Rectangle(0,0, Width, m_headerRect.Height);
			RearrangeItems();
			base.OnSizeChanged (e);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Only GroupsItem children enter the layout list; other children are left out of the
			// grid.
			if ( e.Control is GroupsItem )
			{
				m_items.Add(e.Control);
				e.Control.CausesValidation	= true;
			}
			base.OnControlAdded (e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			if ( e.Control is GroupsItem )
			{
				// A removed item drops out of the grid on the next RearrangeItems.
				m_items.Remove(e.Control);
			}
			base.OnControlRemoved (e);
		}
	}
}
