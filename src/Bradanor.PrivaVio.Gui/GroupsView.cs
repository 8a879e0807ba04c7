/*
 * Specializes the grid list into a group panel: a gradient or transparent background with a
 * centered caption, GroupsItem children laid out by the base class, and an Items collection that
 * the designer edits through a collection editor. Items come in through AddItem or the Items
 * collection, and both paths make them child controls, which the base class tracks for layout.
 * Whether items are enabled depends on EnableItems and WorkArea.Instance.HasObjects. That rule is
 * checked when visibility changes and when the work area adds a layer after load. Clicks reach
 * listeners through OnItemClickEvent as ItemClick, carrying the item's index.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Summary description for GroupsView.
	/// </summary>
	public class GroupsView : HMListView
	{
		/// <summary>
		/// When true, GroupsItem children are enabled even while WorkArea.Instance reports no
		/// objects; see OnVisibleChanged and workArea_LayerAdded.
		/// </summary>
		private bool m_bEnableItems;
		private bool m_bVisibleScrolls;
		private ImagesCollection m_normalImageList;
		private ImagesCollection m_hoverImageList;
		private ImagesCollection m_downImageList;

		private Color m_startColor;
		private Color m_endColor;
		/// <summary>
		/// Designer-facing item list; its Add and Remove also add or remove the control in this
		/// view's Controls.
		/// </summary>
		private GroupsViewCollection m_itemList;

		[Category("Behavior"),
		Description("The Controls contained in the PanelPane"),
		Editor(typeof(GroupsViewCollectionEditor), typeof(UITypeEditor)),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		DefaultValue(null)]
		public GroupsViewCollection Items
		{
			get { return m_itemList; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ControlCollection Controls
		{
			get { return base.Controls; }
		}

		[DefaultValue(false)]
		public bool EnableItems
		{
			get{
				return m_bEnableItems;
			}
			set{
				// Outside design mode the new value is pushed straight to every GroupsItem child;
				// the WorkArea check is applied only later, on a visibility change or a layer
				// being added.
				m_bEnableItems = value;

				if (!DesignMode)
					foreach (Control c in this.Controls)
						if (c is GroupsItem)
							c.Enabled = value;
			}
		}

		[Browsable(true)]
		public override string Text
		{
			get{
				return base.Text;
			}
			set{
				// Repaint only on a real change, since the caption is drawn by OnPaintBackground
				// inside the header rectangle.
				if (base.Text != value)
				{
					base.Text = value;
					Invalidate();
				}
			}
		}

		[
		Category("Appearance"),
		Description("...")
		]
		public ImagesCollection NormalImageList
		{
			get{
				return m_normalImageList;
			}
			set{
				if (value != m_normalImageList)
				{
					m_normalImageList = value;
					// Invalidate(true) repaints the child controls as well as this one.
					Invalidate(true);
				}
			}
		}

		public Color StartColor
		{
			get
			{
				return m_startColor;
			}
			set
			{
				if (value != m_startColor)
				{
					m_startColor = value;
					Invalidate();
				}
			}
		}

		public Color EndColor
		{
			get
			{
				return m_endColor;
			}
			set
			{
				if (value != m_endColor)
				{
					m_endColor = value;
					Invalidate();
				}
			}
		}

		[
		Category("Appearance"),
		Description("...")
		]
		public ImagesCollection DownImageList
		{
			get{
				return m_downImageList;
			}
			set{
				if (value != m_downImageList)
				{
					m_downImageList = value;
					Invalidate(true);
				}
			}
		}

		[DefaultValue(false)]
		public bool VisibleScrolls
		{
			get{
				return m_bVisibleScrolls;
			}
			set{
				m_bVisibleScrolls = value;
				// Both scroll buttons are shown or hidden together; whether they are enabled is
				// decided separately by RearrangeItems.
				m_upBtn.Visible = m_downBtn.Visible = value;
			}
		}

		[
		Category("Appearance"),
		Description("...")
		]
		public ImagesCollection HoverImageList
		{
			get{
				return m_hoverImageList;
			}
			set{

				if (value != m_hoverImageList)
				{
					m_hoverImageList = value;
					Invalidate(true);
				}
			}
		}

		// The constructor and public functions
		public GroupsView()
		{
			// User painting with double buffering lets OnPaintBackground draw the gradient and
			// caption itself; a transparent BackColor is accepted and sent to
			// PaintTransparentBackground.
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer,true);
			UpdateStyles();

			ResizeRedraw = true;

			// ItemSpacing is set last, so its RearrangeItems call already sees the 30 x 40 item
			// size; the ItemSize setter by itself only repaints.
			BorderIndent = 5;
			ItemSize = new Size(30, 40);
			ItemSpacing = 5;

			NormalImageList = new ImagesCollection(this);
			HoverImageList = new ImagesCollection(this);
			DownImageList = new ImagesCollection(this);
			m_itemList = new GroupsViewCollection(this);

			// The up button is pinned to the right edge slightly above the top, and the down
			// button is stacked directly under it.
			m_upBtn.Location = new Point(Width - m_upBtn.Width, -3);
			m_downBtn.Location = new Point(Width - m_downBtn.Width, m_upBtn.Bottom);
		}

		public void ResetItems()
		{
			// Puts every GroupsItem child back into the Normal state; other children are skipped.
			foreach (Control c in this.Controls)
				if (c is GroupsItem)
					(c as GroupsItem).GroupsItemState = GroupsItem.ItemState.Normal;
		}
		public void AddItem(GroupsItem grItem)
		{
			// A null item is ignored. Controls.Add puts the item into the base class's layout list
			// through OnControlAdded before RearrangeItems places it.
			if (grItem == null)
				return;
			Controls.Add(grItem);
			Items.Add(grItem);
			RearrangeItems();
		}
		/// <summary>
		/// Builds a GroupsItem from the given image index, caption and size, then registers it the
		/// same way as the other overload.
		/// </summary>
		public void AddItem(int imageIndex, string text, Size sz)
		{
			GroupsItem grItem = new GroupsItem();
			grItem.ImageIndex = imageIndex;
			grItem.Size = sz;
			grItem.Text = text;
			Controls.Add(grItem);
			Items.Add(grItem);
			RearrangeItems();
		}

		protected void DrawArrows(PaintEventArgs pe)
		{

		}

		public event ItemClickHandler ItemClick;

		/// <summary>
		/// Raises ItemClick only when a handler is attached; the sender is this view.
		/// </summary>
		public virtual void OnItemClickEvent(ItemClickEventArgs args)
		{
			if (ItemClick != null)
				ItemClick(this, args);
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// A transparent BackColor skips the gradient entirely; the caption is drawn on top in
			// either case.
			if(BackColor == Color.Transparent)
				PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);
			else
			{
				base.OnPaintBackground(pe);
				Rectangle rc = this.ClientRectangle;
				LinearGradientBrush gradBrush = new LinearGradientBrush(rc, StartColor, EndColor, LinearGradientMode.Horizontal);
				// When CornerRadius has set a rounded Region, the gradient is clipped to that
				// shape instead of filling the whole rectangle.
				if (this.Region != null)
					pe.Graphics.FillRegion(gradBrush, Region);
				else
					pe.Graphics.FillRectangle(gradBrush, rc);
			}
			//paint caption text
			if ((this.Text).Length > 0)
			{
				// The caption is centered both ways inside the header rectangle, whose height is
				// HeaderHeight and whose width follows the control.
				using(StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					using(SolidBrush drawBrush = new SolidBrush(ForeColor))
					{
						pe.Graphics.DrawString(
							Text,
							Font,
							drawBrush,
							m_headerRect,
							format);
					}
				}
			}
		}
		protected override void OnVisibleChanged(EventArgs e)
		{
			// Items are enabled when the work area has objects or EnableItems is set, and disabled
			// otherwise.
			if (!DesignMode)
				foreach (Control c in this.Controls)
					if (c is GroupsItem)
						c.Enabled = (WorkArea.Instance.HasObjects || EnableItems);
			base.OnVisibleChanged (e);
		}
		protected override void OnLoad(EventArgs e)
		{
			// The handler is attached only if a WorkArea instance exists at load time; otherwise
			// items are refreshed only on visibility changes.
			if (WorkArea.Instance != null)
				WorkArea.Instance.LayerAdded +=new EventHandler(workArea_LayerAdded);
			base.OnLoad (e);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupsView));
			((System.ComponentModel.ISupportInitialize)(this.m_downBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_upBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// m_downBtn
			// 
			this.m_downBtn.Location = new System.Drawing.Point(168, 16);
			this.m_downBtn.Name = "m_downBtn";
			this.m_downBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("m_downBtn.NormalSkin")));
			this.m_downBtn.Size = new System.Drawing.Size(24, 12);
			this.m_downBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			// 
			// m_upBtn
			// 
			this.m_upBtn.Location = new System.Drawing.Point(168, 6);
			this.m_upBtn.Name = "m_upBtn";
			this.m_upBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("m_upBtn.NormalSkin")));
			this.m_upBtn.Size = new System.Drawing.Size(24, 12);
			this.m_upBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			// 
			// GroupsView
			// 
			this.Name = "GroupsView";
			this.Size = new System.Drawing.Size(192, 128);
			((System.ComponentModel.ISupportInitialize)(this.m_downBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_upBtn)).EndInit();
			this.ResumeLayout(false);
		}

		private void workArea_LayerAdded(object sender, EventArgs e)
		{
			// Hidden views skip the update; OnVisibleChanged applies the same rule when the view
			// is shown again.
			if (!DesignMode && Visible)
				foreach (Control c in this.Controls)
					if (c is GroupsItem)
						c.Enabled = (WorkArea.Instance.HasObjects || EnableItems);
		}
		
		// Classes
		public class GroupsViewCollection : System.Collections.CollectionBase {
		/// <summary>
		/// The view whose Controls follow this list; it is required, hence the null check in the
		/// constructor.
		/// </summary>
		private GroupsView owner;

		public GroupsViewCollection(GroupsView owner) {

			if (owner == null) {
				throw new ArgumentNullException("owner");
			}

			this.owner = owner;
		}

		public void Add(Control value) {

			if (value == null) {
				throw new ArgumentNullException("value");
			}

			// Stored in the list first, then added as a child control of the owner.
			List.Add(value);
			owner.Controls.Add(value);
		}

		public void AddRange(Control[] controls) {

			if (controls == null) {
				throw new ArgumentNullException("controls");
			}

			for (int i = 0; i < controls.Length; i++) {
				Add(controls[i]);
			}
		}

		public new void Clear() {

			// Each RemoveAt goes through Remove, so every item also leaves the owner's Controls.
			while (Count > 0) {
				RemoveAt(0);
			}
		}

		public bool Contains(Control control) {

			if (control == null) {
				throw new ArgumentNullException("control");
			}

			return IndexOf(control) != -1;
		}

		public int IndexOf(Control control) {

			if (control == null) {
				throw new ArgumentNullException("control");
			}
			
			// Comparison is by reference through the indexer, which casts to GroupsItem, so an
			// entry that is not a GroupsItem reads as null and never matches.
			for (int i = 0; i < Count; i++) {
				if (this[i] == control) {
					return i;
				}
			}

			return -1;
		}

		public void Remove(Control value) {

			if (value == null) {
				throw new ArgumentNullException("value");
			}

			List.Remove(value);
			owner.Controls.Remove(value);
		}

		public new void RemoveAt(int index) {
			Remove(this[index]);
		}

		public void Move(Control value, int index) {

			if (value == null) {
				throw new ArgumentNullException("value");
			}

			// The target is clamped to 0..Count. With Count 3, Move(x, 7) becomes 3; after the
			// removal Count is 2, so 3 > 2 and the item is appended.
			if (index < 0) {
				index = 0;
			}
			else if (index > Count) {
				index = Count;
			}

			if (!Contains(value) || IndexOf(value) == index) {
				return;
			}

			// Only this list is reordered; the owner's Controls and the m_items order used by
			// RearrangeItems stay as they are.
			List.Remove(value);

			if (index > Count) {
				List.Add(value);
			}
			else {
				List.Insert(index, value);
			}
		}

		public void MoveToTop(Control value) {
			Move(value, 0);
		}

		public void MoveToBottom(Control value) {
			Move(value, Count);
		}

		public virtual GroupsItem this[int index] {
			get {
				// Entries that are not GroupsItem come back as null.
				return List[index] as GroupsItem;
			}
		}
	}

		public delegate void ItemClickHandler(object sender, ItemClickEventArgs args);

		internal class GroupsViewCollectionEditor : System.ComponentModel.Design.CollectionEditor
		{
			public GroupsViewCollectionEditor(Type type) : base(type)
			{

			}

			/// <summary>
			/// New items from the designer get the name "groupsItem" before being added.
			/// </summary>
			protected override object CreateInstance(Type itemType)
			{
				object item = base.CreateInstance(itemType);
				((GroupsItem) item).Name = "groupsItem";
				return item;
			}

			protected override Type CreateCollectionItemType()
			{
				return typeof(Bradanor.PrivaVio.Gui.GroupsItem);
			}

			/// <summary>
			/// The collection editor adds one item at a time.
			/// </summary>
			protected override bool CanSelectMultipleInstances()
			{
				return false;
			}
		}

		public class ItemClickEventArgs : EventArgs
		{
			/// <summary>
			/// Position of the clicked item, as given by whoever calls OnItemClickEvent.
			/// </summary>
			public readonly int ItemIndex;
			public ItemClickEventArgs(int Index)
			{
				ItemIndex = Index;
			}
		}
	}
}
