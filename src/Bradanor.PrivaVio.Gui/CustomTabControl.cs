using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Drawing2D;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Summary description for CustomTabControl.
	/// </summary>
	[Serializable]
	[Designer(typeof(CustomTabControlDesigner))]
	[ToolboxItem(true)]
	public class CustomTabControl : TransparentControl
	{
		TabPageCollection tabPages;
		int m_nBtnStep = 10;
		System.Drawing.Printing.Margins m_Margins = new System.Drawing.Printing.Margins(10, 10, 10, 10);
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ImageList m_ImageList;

		public CustomTabControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Double buffering, with all painting in WM_PAINT and user painting, keeps the
			// owner-drawn outline from flickering. ResizeRedraw repaints it on every resize.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true); 
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			tabPages = new TabPageCollection(this);
			// Matches the DefaultValue of White on ForeColor.
			this.ForeColor = Color.White;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "CustomTabControl";
			this.Size = new System.Drawing.Size(288, 304);
			this.Load += new EventHandler(CustomTabControl_Load);
		}
		#endregion

		/// <summary>
		/// This event occurs after a CustomTabPage has been added to the 
		/// CustomTabPageCollection
		/// </summary>
		[Description("Occurs after a CustomTabPage is added to the CustomTabPageCollection")]
		public event TabPageEventHandler TabPageAdded;

		/// <summary>
		/// This event occurs after a CustomTabPage has been removed from the
		/// CustomTabPageCollection
		/// </summary>
		[Description("Occurs after a CustomTabPage is removed from the CustomTabPageCollection")]
		public event TabPageEventHandler TabPageRemoved;

		[Description("Occurs after the active page has been changed")]
		public event TabPageEventHandler PageActivated;

		protected virtual void OnPageActivated(TabPageEventArgs tbe)
		{
			if( PageActivated != null)
				PageActivated(this, tbe);
		}

		int m_nSelIndex = -1;
		public int SelectedIndex
		{
			get{return m_nSelIndex;}
			set
			{
				if (m_nSelIndex != value)
				{
					m_nSelIndex = value;
					// Layout runs before PageActivated so handlers see the new page shown. Values
					// outside the page range are stored but raise no event.
					DoLayout();
					if (value >= 0 && value < TabPages.Count)
						OnPageActivated(new TabPageEventArgs(TabPages[value]));
				}
			}
		}
		TabControlBorder m_border = new TabControlBorder();
		public TabControlBorder Border
		{
			get{return m_border;}
			set
			{
				m_border = value;
				Invalidate();
			}
		}
		[DefaultValue(typeof(System.Drawing.Printing.Margins), "10, 10, 10, 10")]
		public System.Drawing.Printing.Margins Margins
		{
			get{return m_Margins;}
			set
			{
				if (m_Margins != value)
				{
					m_Margins = value;
					DoLayout();
				}
			}
		}
		[DefaultValue(10)]
		public int ButtonStep
		{
			get{return m_nBtnStep;}
			set
			{
				if (m_nBtnStep != value)
				{
					m_nBtnStep = value;
					DoLayout();
				}
			}
		}
		/// <summary>
		/// Raises the TabPageAdded event
		/// </summary>
		protected virtual void OnTabPageAdded(TabPageEventArgs tbe)
		{
			this.SuspendLayout();
			//add the page
			if(!Controls.Contains(tbe.TabPage))
			{
				Controls.Add(tbe.TabPage);
				// Anchored on all sides so the page stretches with the control between layouts; a
				// resize repaints but does not run DoLayout.
				tbe.TabPage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				tbe.TabPage.BackColor = Color.Transparent;
				SkinButton btn = new SkinButton();
				tbe.TabPage.TagButton = btn;
				btn.ClickWhenPushed = false;
				btn.ShowPushing = true;
				btn.TransparentColor = Color.FromArgb(14, 28, 1);

				// DoLayout and btn_Click map a button back to its page through Tag.
				btn.Tag = tbe.TabPage;
				btn.BackColor = Color.Transparent;
				btn.Click += new EventHandler(btn_Click);
				Controls.Add(btn);
				btn.Cursor = HMCursors.HandCursor;
			}
			
			// Setting SelectedIndex from -1 to 0 runs DoLayout and raises PageActivated for the
			// first page; later pages only need a layout.
			if(SelectedIndex < 0)				//if none is set, set it to the first page
				SelectedIndex = 0;
			else
				DoLayout();

			// Raised after the layout, so handlers see the new button already placed.
			if(TabPageAdded != null)
				TabPageAdded(this, tbe);
			this.ResumeLayout();
		}

		/// <summary>
		/// Raises the TabPageRemoved event
		/// </summary>
		protected virtual void OnTabPageRemoved(TabPageEventArgs tbe)
		{
			if(TabPageRemoved != null)
				TabPageRemoved(this, tbe);
		}
		public void DoLayout()
		{
			// TabPages is null only until the constructor creates it, so calls made before then do
			// nothing.
			if (TabPages == null)
				return;
			SuspendLayout();
			Point p = new Point(Margins.Left + 2, 6);
			// Buttons are placed left to right in the order they sit in Controls, starting at x =
			// Margins.Left + 2 and y = 6. With a 32x32 image list each button is 34x34, so with
			// ButtonStep 10 and a left margin of 10 they land at x 12, 56 and 100.
			for(int i=0; i<Controls.Count; i++)
			{
				Control ctl = Controls[i];
				if(ctl is Button)			//if this is a button, adjust its size, move it to right position
				{
					if(ImageList != null)
						ctl.Size = new Size(ImageList.ImageSize.Width + 2, ImageList.ImageSize.Height + 2);
					else
						ctl.Size = new Size(32, 32);
					ctl.Location = p;
					p.Offset(ctl.Width + ButtonStep, 0);

					CustomTabPage tbPg = ctl.Tag as CustomTabPage;
					if(tbPg.ImageIndex > -1 && ImageList != null && tbPg.ImageIndex < ImageList.Images.Count)
						((SkinButton)ctl).NormalSkin =	ImageList.Images[tbPg.ImageIndex];
				}
				else if(ctl is CustomTabPage)		//this is a tag page, adjust its bounds
				{
					ctl.SuspendLayout();
					ctl.Bounds = Rectangle.FromLTRB(Margins.Left, Margins.Top,
						this.Width - Margins.Right, this.Height - Margins.Bottom);
					ctl.ResumeLayout(false);
				}
			}

			// Every page is hidden first so at most one page shows.
			foreach(CustomTabPage tbPg in TabPages)
				tbPg.Hide();
			if(SelectedIndex > -1 && SelectedIndex < TabPages.Count)
			{
				TabPages[SelectedIndex].Show();
				TabPages[SelectedIndex].BringToFront();
			}
			else if(SelectedIndex > -1 && TabPages.Count > 0)
			{
				TabPages[0].Show();
				TabPages[0].BringToFront();
			}
			ResumeLayout(false);
			Invalidate(true);
		}
		int m_nCornerRadius = 6;
		/// <summary>
		/// gets or set the radius of the corner of roundrect tab
		/// </summary>
		[DefaultValue(6)]
		public int CornerRadius
		{
			get
			{
				return m_nCornerRadius;
			}
			set
			{
				if (m_nCornerRadius != value)
				{
					m_nCornerRadius = value;
					// Only this control is repainted, not its children.
					Invalidate(false);
				}
			}
		}

		/// <summary>
		/// Create a round rect path
		/// </summary>
		/// <param name="rect">bounds of the round</param>
		/// <param name="cornerRadius">the radius of the corner</param>
		internal static GraphicsPath CreateRoundRect(Rectangle rect, int cornerRadius)
		{
			GraphicsPath path = new GraphicsPath();
			// Traced clockwise from the top-left corner; each corner arc uses a square box of 2 *
			// cornerRadius. For (10, 10, 268, 294) with radius 6, the top-left arc sits in the
			// 12x12 box at (10, 10).
			path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
			path.AddLine(rect.X + cornerRadius, rect.Top, rect.Right - cornerRadius, rect.Top);
			path.AddArc(rect.Right - cornerRadius * 2, rect.Top, cornerRadius * 2, cornerRadius * 2, 270, 90);
			path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
			path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
			path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
			path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
			path.CloseFigure();
			return path;
		}
		
		internal static GraphicsPath CreateRoundedTab(RectangleF bound, RectangleF rect, float cornerRadius)
		{
			GraphicsPath path = new GraphicsPath();
			// bound is the selected button's rectangle and rect is the page area. The first branch
			// handles a tab flush with the left edge, the second a tab flush with the right edge,
			// and the last a tab in between. Each traces the top edge across the tab, then all
			// share the bottom half below.
			if(bound.Left == rect.Left)	//at the left start
			{
				path.AddArc(rect.Left, bound.Top, cornerRadius * 2, cornerRadius * 2, 180, 90);
				path.AddLine(rect.Left + cornerRadius, bound.Top, bound.Right - cornerRadius, bound.Top);
				path.AddArc(bound.Right - cornerRadius * 2, bound.Top, cornerRadius * 2, cornerRadius * 2, 270, 90);
				
				path.AddLine(bound.Right, bound.Top + cornerRadius, bound.Right, rect.Top - cornerRadius);
				// A quarter arc with a box of cornerRadius, swept backwards (-90), forms the
				// inward curve where the tab's side meets the top edge of the page area.
				path.AddArc(bound.Right, rect.Top - cornerRadius, cornerRadius, cornerRadius, 180, -90);
				path.AddLine(bound.Right + cornerRadius, rect.Top, rect.Right - cornerRadius, rect.Top);
				path.AddArc(rect.Right - cornerRadius * 2, rect.Top, cornerRadius * 2, cornerRadius * 2, 270, 90);
			}
			else if(bound.Right == rect.Right)	//at the end of tabItems
			{
				path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
				path.AddLine(rect.X + cornerRadius, rect.Top, bound.Left - cornerRadius, rect.Top);
				path.AddArc(bound.Left - cornerRadius, rect.Top, cornerRadius, cornerRadius, 90, -90);
				path.AddLine(bound.Left, rect.Top, bound.Left, bound.Top + cornerRadius);
				
				path.AddArc(bound.Left, bound.Top, cornerRadius * 2, cornerRadius * 2, 180, 90);
				path.AddLine(bound.Left + cornerRadius, bound.Top, bound.Right - cornerRadius, bound.Top);
				path.AddArc(bound.Right - cornerRadius * 2, bound.Top, cornerRadius * 2, cornerRadius * 2, 270, 90);
			}
			else
			{
				path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
				path.AddLine(rect.X + cornerRadius, rect.Top, bound.Left - cornerRadius, rect.Top);
				path.AddArc(bound.Left - cornerRadius, rect.Top - cornerRadius, cornerRadius, cornerRadius, 90, -90);
				path.AddLine(bound.Left, rect.Top - cornerRadius, bound.Left, bound.Top + cornerRadius);
				path.AddArc(bound.Left, bound.Top, cornerRadius * 2, cornerRadius * 2, 180, 90);
				path.AddLine(bound.Left + cornerRadius, bound.Top, bound.Right - cornerRadius, bound.Top);
				path.AddArc(bound.Right - cornerRadius * 2, bound.Top, cornerRadius * 2, cornerRadius * 2, 270, 90);
				path.AddLine(bound.Right, bound.Top+cornerRadius, bound.Right, rect.Top - cornerRadius);
				path.AddArc(bound.Right, rect.Top - cornerRadius, cornerRadius, cornerRadius, 180, -90);
				path.AddLine(bound.Right + cornerRadius, rect.Top, rect.Right - cornerRadius, rect.Top);
				path.AddArc(rect.Right - cornerRadius * 2, rect.Top, cornerRadius * 2, cornerRadius * 2, 270, 90);
			}
			// The bottom edge, shared by all three branches, ends on the left side before
			// CloseFigure joins it back to the start.
			path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
			path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
			path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
			path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
			path.CloseFigure();
			return path;
		}
		int m_nShadowWidth = 7;
		/// <summary>
		/// gets or set the shadow width
		/// </summary>
		[DefaultValue(7)]
		public int ShadowWidth
		{
			get
			{
				return m_nShadowWidth;
			}
			set
			{
				if (m_nShadowWidth != value)
				{
					m_nShadowWidth = value;
					Invalidate();
				}
			}
		}
		private void DrawShadow(Graphics g, Region rgn, GraphicsPath path, GraphicsPath exculdePath)
		{
			// The region is moved down by the shadow width and the tab outline is cut out of it,
			// so the shadow shows only where it falls beyond the selected tab.
			rgn.Translate(0, m_nShadowWidth);	//back shadow to lower 
			rgn.Exclude(exculdePath);
			SizeF size = path.GetBounds().Size;
			PathGradientBrush pb =	new PathGradientBrush(path);
			try
			{
				// Shrinks the fully dark centre of the gradient so the fade spans about
				// ShadowWidth pixels on each side. For a 268-pixel-wide area and a width of 7,
				// xScale is 1 - 14/268, about 0.948. The division is floating point because size
				// is a SizeF.
				float xScale = 1 - (2 * m_nShadowWidth) / size.Width;
				float yScale= 1 - (2 * m_nShadowWidth) / size.Height;
				pb.FocusScales = new PointF(xScale, yScale); 

				pb.CenterColor = Color.FromArgb(220, Color.Black);
				pb.SurroundColors = new Color[]{Color.Transparent};
				pb.TranslateTransform(m_nShadowWidth, m_nShadowWidth);
				g.FillRegion(pb, rgn);
			}
			finally
			{
				if (pb != null) pb.Dispose();
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// With no pages or no valid selection there is no tab to outline, so nothing is drawn.
			if (TabPages.Count == 0 || SelectedIndex < 0 || SelectedIndex >= TabPages.Count)
				return;

			Rectangle btnBnd = ((SkinButton)TabPages[SelectedIndex].TagButton).Bounds;
			// Grown by 2 pixels so the outline passes around the button instead of over it.
			btnBnd.Inflate(2, 2);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.CompositingQuality = CompositingQuality.GammaCorrected;

			Rectangle displayRect = Rectangle.FromLTRB(Margins.Left, Margins.Top,
				this.Width - Margins.Right, this.Height - Margins.Bottom);

			GraphicsPath gp = CreateRoundedTab(btnBnd, displayRect, CornerRadius);

			GraphicsPath fillPath = CreateRoundRect(displayRect, CornerRadius);
			btnBnd = Rectangle.FromLTRB(btnBnd.Left, btnBnd.Top, btnBnd.Right, displayRect.Top);
			GraphicsPath mask = CreateRoundRect(btnBnd, CornerRadius);
			Region rgn = new Region(fillPath);
			DrawShadow(e.Graphics, rgn, fillPath, gp);
			rgn.Dispose();
			rgn = new Region(gp);
			btnBnd = new Rectangle(0, 0, this.Width, Margins.Top * 3/2);
			rgn.Intersect(btnBnd);
			using(LinearGradientBrush lb = new LinearGradientBrush(this.DisplayRectangle, Border.EndColor,
					  Border.EndColor, Border.GradientMode))
				using(Pen p = new Pen(lb, 1))
					e.Graphics.DrawPath(p, gp);
			// In the designer a black outline is drawn over it so the selected tab stays visible.
			if (this.DesignMode)
				e.Graphics.DrawPath(Pens.Black, gp);
			fillPath.Dispose();
			mask.Dispose();
			gp.Dispose();
			rgn.Dispose();
		}
		/// <summary>
		/// A wrapper around collectioneditor so we can fire layout events
		/// </summary>
		internal class CustomTabPageCollectionEditor : System.ComponentModel.Design.CollectionEditor
		{
			public CustomTabPageCollectionEditor(Type type) : base(type)
			{
			}

			public override object EditValue(ITypeDescriptorContext context, IServiceProvider isp, object value)
			{
				CustomTabControl owner = (CustomTabControl)context.Instance;
				object ret = base.EditValue (context, isp, value);
				// The base editor changes the collection; DoLayout afterwards places buttons and
				// pages for the edited collection.
				owner.DoLayout();
				return ret;
			}

			protected override object CreateInstance(Type itemType) 
			{
				object item = base.CreateInstance (itemType);
				((CustomTabPage)item).Name = "tabPage"; //name the item initially
				return item;
			}
		}

	
		[Description("The CustomTabPages contained in the CustomTabControl")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[DefaultValue(null)]
		[Editor(typeof(CustomTabControl.CustomTabPageCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Behavior")]
		public TabPageCollection TabPages{get{return tabPages;}}

		//imagelist used for tabview
		[Description("...")]
		[DefaultValue(null)]
		[Category("Appearance")]
		public ImageList ImageList
		{
			get
			{
				return m_ImageList;
			}
			set
			{
				if(m_ImageList != value)
				{
					m_ImageList = value;
					// Layout reruns when the list recreates its handle, so the button images are
					// refreshed from the list.
					if(value != null)
						value.RecreateHandle += 
							new EventHandler(ImageList_RecreateHandle);
				}
			}
		}
		/// <summary>
		/// Hidden from designer serialization; pages are written as content of TabPages instead.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ControlCollection Controls
		{
			get
			{
				return base.Controls;
			}
		}
		private void btn_Click(object sender, System.EventArgs e)
		{
			CustomTabPage page = ((Control)sender).Tag as CustomTabPage;
			//try to match the page
			foreach(CustomTabPage p in TabPages)
			{
				((SkinButton)p.TagButton).Pushed = false;
				((SkinButton)p.TagButton).Cursor = HMCursors.HandCursor;
			}
			SelectedIndex = TabPages.IndexOf(page);
			((SkinButton)page.TagButton).Pushed = true;
			((SkinButton)page.TagButton).Cursor = HMCursors.DefaultCursor;
		}
		/// <summary>
		/// A collection that stores <see cref='CustomTabPage'/> objects.
		/// </summary>
		public class TabPageCollection : CollectionBase
		{
			private CustomTabControl owner;
		   
			/// <summary>
			/// Create isnstance of the collection
			/// </summary>
			/// <param name="owner">The tab control this collection belongs to</param>
			public TabPageCollection(CustomTabControl owner)
			{
				if (owner == null)
				{
					throw new ArgumentNullException("owner");
				}

				this.owner = owner;
			}

			/// <summary>
			/// Adds a page to the tab control
			/// </summary>
			/// <param name="value">The page to add</param> 
			public void Add(CustomTabPage value)
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				List.Add(value);
				owner.OnTabPageAdded(new TabPageEventArgs(value));

			}
			/// <summary>
			/// Adds a range of pages to the end of the collection
			/// </summary>
			/// <param name="tabPages">The pages to add</param>
			public void AddRange(CustomTabPage[] tabPages)
			{
				if (tabPages == null)
				{
					throw new ArgumentNullException("expandos");
				}

				for(int i=0; i<tabPages.Length; i++)
					Add(tabPages[i]);
			}

			/// <summary>
			/// Clears the collection
			/// </summary>
			public void Clear()
			{
				// Goes through Remove one page at a time, so each page raises TabPageRemoved and
				// triggers a layout.
				while (this.Count > 0)
				{
					RemoveAt(0);
				}
			}

			/// <summary>
			/// Determines whether the collection contains a specified instance of CustomTabPage
			/// </summary>
			/// <param name="CustomTabPage">The item to search for</param>
			/// <returns>true if the collection contains the item; otherwise, false</returns>
			public bool Contains(CustomTabPage CustomTabPage)
			{
				if (CustomTabPage == null)
				{
					throw new ArgumentNullException("CustomTabPage");
				}
				return (IndexOf(CustomTabPage) != -1);
			}

			/// <summary>
			/// Determines whether the collection contains the 
			/// specified control instance.
			/// </summary>
			/// <param name="control">the control instance to locate.</param>
			/// <returns>true if the control is found, otherwise false.</returns>
			public bool Contains(Control control)
			{
				// Returns false for null and for any control that is not a CustomTabPage, whereas
				// the other overload throws on null.
				if (control is CustomTabPage == false)
					return false;
				return Contains((CustomTabPage)control);
			}

			/// <summary>
			/// Returns the index of the specified instance of CustomTabPage if it exists in the collection
			/// </summary>
			/// <param name="CustomTabPage">The item to search for</param>
			/// <returns>The index of the item if found in the list; otherwise, -1</returns>
			public int IndexOf(CustomTabPage CustomTabPage)
			{
				if (CustomTabPage == null)
				{
					throw new ArgumentNullException("CustomTabPage");
				}
				for (int index = 0; index < Count; index++)
				{
					if (this[index] == CustomTabPage)
					{
						return index;
					}
				}
				return -1;
			}

			/// <summary>
			/// Removes a page from the collection
			/// </summary>
			/// <param name="value">The page to remove</param>
			public void Remove(CustomTabPage value)
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				// The button, the list entry and the page control are removed before
				// TabPageRemoved is raised, then layout runs. SelectedIndex is not changed here.
				owner.SuspendLayout();

				owner.Controls.Remove(value.TagButton as Control);
				List.Remove(value);
				owner.Controls.Remove(value);
				owner.OnTabPageRemoved(new TabPageEventArgs(value));
				owner.DoLayout();
				owner.ResumeLayout();
			}

			/// <summary>
			/// Removes a page from the collection
			/// </summary>
			/// <param name="index">The index of the item to remove</param>
			/// <exception cref="ArgumentOutOfRangeException">If the index is out of bounds</exception>
			public void RemoveAt(int index)
			{
				Remove(this[index]);
			}

			/// <summary>
			/// Moves a page to a new location in the collection.
			/// </summary>
			/// <param name="value">The page instance to move.</param>
			/// <param name="index">The new index of the page.</param>
			public void Move(CustomTabPage value, int index)
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}

				// Clamped to the range 0..Count.
				if(index < 0)
					index = 0;
				else if(index > Count)
					index = Count;

				if(!Contains(value) || IndexOf(value) == index)
					return;
				// Only the list order changes here; no layout runs and no event is raised.
				List.Remove(value);
				// After the removal Count has shrunk by one, so an index equal to the old Count
				// lands here and the page is appended. For example, MoveToBottom on the first of
				// three pages gives index 3 and Count 2, so the page goes last.
				if(index > Count)
					List.Add(value);
				else
					List.Insert(index, value);				
				return;
			}

			/// <summary>
			/// Moves the page to the top of the collection.
			/// </summary>
			/// <param name="value">The page instance to move.</param>
			public void MoveToTop(CustomTabPage value)
			{
				Move(value, 0);
			}

			/// <summary>
			/// Moves the page to the bottom of the collection.
			/// </summary>
			/// <param name="value">The page instance to move.</param>
			public void MoveToBottom(CustomTabPage value)
			{
				Move(value, this.Count);
			}

			/// <summary>
			/// Gets existing instances of CustomTabPage at a specified index
			/// </summary>
			public virtual CustomTabPage this[int index]
			{
				get{return List[index] as CustomTabPage;}
			}

		}

		private void ImageList_RecreateHandle(object sender, EventArgs e)
		{
			DoLayout();
		}

		[DefaultValue(typeof(Color), "White")]
		public override System.Drawing.Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		private void CustomTabControl_Load(object sender, EventArgs e)
		{
			// Clicking the first button on load selects it and shows its button pushed.
			if(TabPages.Count > 0)
				((SkinButton)TabPages[0].TagButton).InvokeClick();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}

	}
}
