/*
 * Shows a vertical, paged strip of snapshot thumbnails between an up and a down button, over a
 * gradient background with a skinned border. Thumbnails enter through Items or AddSnapshot, and
 * each add or remove in the nested collection also adds or removes the child control. It then
 * calls back into the owner, which sizes the item, attaches the Delete context menu and runs
 * DoLayout. DoLayout places items from m_startItem downward until one would touch the down button,
 * and parks every other item below the visible area. The buttons, the mouse wheel and
 * AddSnapshot's scroll option move m_startItem, preview events from items are re-raised as this
 * control's own events, and deleting through the menu raises SnapShotDeleted with the item's
 * former index.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Design = System.ComponentModel.Design;

#endregion

namespace Bradanor.PrivaVio.Gui
{
    public class SnapShot : UserControl
    {
        private Color m_startColor;
        private Color m_endColor;
        private Image m_sepSkin;
        private int m_itemSpacing;
        private Size m_itemSize;
        private SnapShotCollection m_itemList;
        public SkinButton upBtn;
        public SkinButton downBtn;
        /// <summary>
        /// Index in Items of the first item DoLayout shows; the scroll buttons change it by one and
        /// ClearSnapshots resets it to 0.
        /// </summary>
        private int m_startItem;
        private Container components = null;
        private ContextMenu snapshotMenu;
        private MenuItem deleteSnapshot;
        /// <summary>
        /// Assigned in every constructor, so Instance returns the SnapShot built most recently, or
        /// null before any is built.
        /// </summary>
        private static SnapShot instance;

        public SnapShot()
        {
            instance = this;
            // The collection needs this control as owner; upBtn and downBtn, added by
            // InitializeComponent, go straight into Controls and never into Items, so loops over
            // Items see only snapshots.
            m_itemList = new SnapShotCollection(this);
            InitializeComponent();

            ResizeRedraw = true;
            // Goes through the setter, which lays out at once; with no items yet this only centres
            // and places the buttons.
            ItemSpacing = 10;
            m_startItem = 0;

            // Double buffering with all painting done in WM_PAINT keeps the gradient and border
            // from flickering when the strip scrolls or resizes.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        Image corner = null;
        Image m_line = null;

        /// <summary>
        /// Until this runs both images are null and OnPaint draws no border.
        /// </summary>
        public void Localize(IO.Localizer l)
        {
            corner = l.GetImage(IO.XmlNodes.SnapShotsCornerImg);
            m_line = l.GetImage(IO.XmlNodes.SnapShotsLine);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_line != null && corner != null)
            {
                // RotateFlip changes the image in place, so each turn is undone by its complement
                // (90 then 270, 180 then 180) and the next paint finds the image unrotated.
                m_line.RotateFlip(RotateFlipType.Rotate90FlipNone);
                // Drawn 50 pixels taller than the control; the part below the client area is
                // clipped.
                e.Graphics.DrawImage(m_line, Width - 3, 0, 3, Height + 50);
                m_line.RotateFlip(RotateFlipType.Rotate270FlipNone);

                m_line.RotateFlip(RotateFlipType.Rotate180FlipNone);
                e.Graphics.DrawImage(m_line, 0, Height - 3, Width, 3);
                m_line.RotateFlip(RotateFlipType.Rotate180FlipNone);

                corner.RotateFlip(RotateFlipType.Rotate90FlipNone);
                // The corner fills the 5 by 5 square at the bottom right where the two 3-pixel
                // lines meet.
                e.Graphics.DrawImage(corner, (Width - 5), (Height - 5), 5, 5);
                corner.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }
            base.OnPaint(e);
        }

        #region Collection

        /// <summary>
        /// SnapShotCollection is a collection of controls, to use with SnapShot control
        /// </summary> 
        public class SnapShotCollection : CollectionBase
        {
            #region Internal Initialization
            /// <summary>
            /// The SnapShot whose Controls mirror this list and whose layout hooks run on every add
            /// and remove.
            /// </summary>
            private SnapShot owner;

            public SnapShotCollection(SnapShot owner)
            {
                if (owner == null)
                    throw new ArgumentNullException("owner");
                this.owner = owner;
            }

            /// <summary>
            /// Inserts an item to the collection.
            /// </summary> 
            public void Add(Control value)
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // The order matters: the control must be in the list and be a child before
                // OnItemAdded sizes it and DoLayout, which walks Items, places it.
                List.Add(value);

                owner.Controls.Add(value);

                // raise the add event
                owner.OnItemAdded(new ControlEventArgs(value));
            }

            /// <summary>
            /// Used internally to add the controls contained in the SnapShot
            /// </summary>
            public void AddRange(Control[] controls)
            {
                if (controls == null)
                    throw new ArgumentNullException("controls");

                // Each element goes through Add, so a null in the array throws after the earlier
                // elements are already added.
                for (int i = 0; i < controls.Length; i++)
                    this.Add(controls[i]);
            }

            public void Clear()
            {
                // Removing from the front until empty sends each item through Remove, so each also
                // leaves Controls and triggers a relayout; the controls are not disposed.
                while (Count > 0)
                    RemoveAt(0);
            }
            public bool Contains(Control control)
            {
                if (control == null)
                    throw new ArgumentNullException("control");
                return (IndexOf(control) != -1);
            }
            public int IndexOf(Control control)
            {
                if (control == null)
                    throw new ArgumentNullException("control");
                for (int i = 0; i < Count; i++)
                {
                    // Compares by reference, since Control defines no equality operator.
                    if (this[i] == control)
                        return i;
                }
                return -1;
            }

            /// <summary>
            /// Removes the specified control
            /// </summary>
            public void Remove(Control value)
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                // CollectionBase's list throws ArgumentException when value is absent, so in that
                // case the control stays in Controls and no event follows.
                List.Remove(value);

                owner.Controls.Remove(value);

                // raise the remove event
                owner.OnItemRemoved(new ControlEventArgs(value));
            }

            public void RemoveAt(int index)
            {
                // The indexer runs first, so an out-of-range index throws before anything is
                // removed.
                Remove(this[index]);
            }

            /// <summary>
            /// Reorders the list only; Controls and on-screen positions stay as they are until
            /// something calls DoLayout.
            /// </summary>
            public void Move(Control value, int index)
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                // Clamps the target to 0..Count; for example index 9 with 4 items becomes 4, the
                // end.
                if (index < 0)
                    index = 0;
                else if (index > Count)
                    index = Count;
                if (!Contains(value))
                    return;
                if (IndexOf(value) == index)
                    return;

                // After this removal Count is one less, so a target equal to the old Count exceeds
                // it and the item is appended: with 4 items, MoveToBottom on the item at 1 removes
                // it (Count 3), sees 4 > 3 and adds it as the fourth.
                List.Remove(value);

                if (index > Count)
                {
                    List.Add(value);
                }
                else
                {
                    List.Insert(index, value);
                }
            }

            public void MoveToTop(Control value)
            {
                Move(value, 0);
            }

            public void MoveToBottom(Control value)
            {
                Move(value, Count);
            }


            #endregion Internal implementation

            /// <summary>
            /// Get the item at the specified index.
            /// </summary>
            public virtual Control this[int index] 
            { 
                get
                {
                    // Elements that are not controls read as null; Add accepts only controls.
                    return List[index] as Control;
                } 
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Content visibility makes the designer write the items themselves through this
        /// collection, edited with SnapShotCollectionEditor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(SnapShotCollectionEditor), typeof(UITypeEditor))]
        [Category("Behavior"), Description("The Controls contained in the SnapShot")]
        [DefaultValue(null)]
        public SnapShotCollection Items
        {
            get { return m_itemList; }
        }


        /// <summary>
        /// Hidden means the designer does not serialize Controls, so items are written only through
        /// Items, which puts them into Controls on Add.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Control.ControlCollection Controls
        {
            get
            {
                return base.Controls;
            }
        }

        public static SnapShot Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The attribute only informs the designer; m_itemSize starts as an empty size until this
        /// setter runs.
        /// </summary>
        [DefaultValue("60;70")]
        public Size ItemSize
        {
            get
            {
                return m_itemSize;
            }
            set
            {
                if (m_itemSize != value)
                {
                    m_itemSize = value;
                    // Resizes every present item, while later items get the size in OnItemAdded;
                    // the cast throws for any item that is not a SnapShotItem.
                    foreach (SnapShotItem item in this.Items)
                        item.Size = new Size(value.Width, value.Height);
                    DoLayout();
                    Invalidate();
                }
            }
        }

        [DefaultValue(10)]
        public int ItemSpacing
        {
            get { return m_itemSpacing; }
            set
            {
                if (m_itemSpacing != value)
                {
                    m_itemSpacing = value;
                    // The vertical step between items is the item height plus three spacings, so a
                    // change moves every item.
                    DoLayout();
                    Invalidate();
                }
            }
        }

        [DefaultValue(null)]
        public Image SeparatorSkin
        {
            get { return m_sepSkin; }
            set
            {
                if (m_sepSkin != value)
                {
                    m_sepSkin = value;
                    this.Invalidate();
                }
            }
        }

        public Color StartColor
        {
            get { return m_startColor; }
            set
            {
                // StartColor and EndColor feed the gradient in OnPaintBackground, so a change
                // needs only a repaint.
                if (value != m_startColor)
                {
                    m_startColor = value;
                    Invalidate();
                }
            }
        }

        public Color EndColor
        {
            get { return m_endColor; }
            set
            {
                if (value != m_endColor)
                {
                    m_endColor = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Intialization

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SnapShot));
            this.upBtn = new SkinButton();
            this.downBtn = new SkinButton();
            this.snapshotMenu = new System.Windows.Forms.ContextMenu();
            this.deleteSnapshot = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.upBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.downBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // upBtn
            // 
            this.upBtn.BackColor = System.Drawing.Color.Transparent;
            this.upBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.upBtn.Enabled = false;
            this.upBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.upBtn.Location = new System.Drawing.Point(35, 4);
            this.upBtn.LockResize = false;
            this.upBtn.Name = "upBtn";
            this.upBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("upBtn.NormalSkin")));
            this.upBtn.Size = new System.Drawing.Size(28, 28);
            this.upBtn.TabIndex = 0;
            this.upBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.upBtn.UseVisualStyleBackColor = false;
            this.upBtn.Click += new System.EventHandler(this.upBtn_Click);
            // 
            // downBtn
            // 
            this.downBtn.BackColor = System.Drawing.Color.Transparent;
            this.downBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.downBtn.Enabled = false;
            this.downBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.downBtn.Location = new System.Drawing.Point(35, 368);
            this.downBtn.LockResize = false;
            this.downBtn.Name = "downBtn";
            this.downBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("downBtn.NormalSkin")));
            this.downBtn.Size = new System.Drawing.Size(28, 28);
            this.downBtn.TabIndex = 1;
            this.downBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.downBtn.UseVisualStyleBackColor = false;
            this.downBtn.Click += new System.EventHandler(this.downBtn_Click);
            // 
            // snapshotMenu
            // 
            this.snapshotMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.deleteSnapshot});
            this.snapshotMenu.Popup += new System.EventHandler(this.snapshotMenu_Popup);
            // 
            // deleteSnapshot
            // 
            this.deleteSnapshot.Index = 0;
            this.deleteSnapshot.Text = "Delete";
            this.deleteSnapshot.Click += new System.EventHandler(this.deleteSnapshot_Click);
            // 
            // SnapShot
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
            this.Controls.Add(this.downBtn);
            this.Controls.Add(this.upBtn);
            this.Name = "SnapShot";
            this.Size = new System.Drawing.Size(104, 457);
            ((System.ComponentModel.ISupportInitialize)(this.upBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.downBtn)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        public void ClearSnapshots()
        {
            // Each item is removed, which relays out, and then disposed; the start index is reset
            // only after the list is empty.
            while (Items.Count > 0)
            {
                SnapShotItem head = Items[0] as SnapShotItem;
                Items.Remove(head);
                head.Dispose();
                head = null;
            }
            m_startItem = 0;
        }

        public void AddSnapshot(Image img)
        {
            // Items added this way get no preview handlers, so they raise no ShowBigImage or
            // HideBigImage through this control.
            SnapShotItem item = new SnapShotItem();
            item.Image = img;
            Items.Add(item);
        }

        public void AddSnapshot(IO.WorkAreaInfo wrkAreaInfo, bool scrollToLast)
        {
            SnapShotItem item = new SnapShotItem(wrkAreaInfo);
            // Forwarding each item's preview events lets one subscriber on this control handle
            // every thumbnail.
            item.ShowBigImage += new SnapShotItem.ShowBigImageHandler(SnapshotItem_ShowBigImage);
            item.HideBigImage += new SnapShotItem.HideBigImageHandler(SnapshotItem_HideBigImage);
            Items.Add(item);

            if (scrollToLast)
            {
                // Page size in whole items, as DoLayout places them.
                int nItemsVisible = VisibleItems;
                // Moves the page so that the new last item ends it: with 5 visible and 7 items
                // from start 0, 0 + 5 <= 7 gives start 2, showing items 2 to 6; with 3 items, 0 +
                // 5 > 3 keeps start 0.
                if ((m_startItem + nItemsVisible) <= Items.Count)
                    m_startItem = Items.Count - nItemsVisible;
                else
                    m_startItem = 0;

                if (m_startItem > 0)
                {
                    DoLayout();
                    this.Invalidate();
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            // Fills the client area from StartColor at the top to EndColor at the bottom, then
            // draws a 2-pixel line down the left edge; base is not called, so no other background
            // is painted.
            LinearGradientBrush br = new LinearGradientBrush(ClientRectangle, StartColor, EndColor, LinearGradientMode.Vertical);

            pe.Graphics.FillRectangle(br, ClientRectangle);

            pe.Graphics.DrawLine(new Pen(Color.FromArgb(157, 67, 67), 2),0,0,0,Height);
        }

        protected void DrawItemsShadow(PaintEventArgs pe)
        {
            Rectangle rc;
            SolidBrush shadow;

            // Each shadow is the item's bounds moved 2 right and 3 down, filled with black at
            // alpha 15 of 255.
            foreach (SnapShotItem item in Items)
            {
                rc = item.Bounds;
                rc.Offset(2, 3);
                shadow = new SolidBrush(Color.FromArgb(15, Color.Black));
                pe.Graphics.FillRectangle(shadow, rc);
            }
        }

        /// <summary>
        /// Items that fit between the buttons as DoLayout places them: the first half a spacing
        /// below the up button (and twice the separator's height), each next one an item height
        /// and three spacings lower, none reaching the down button. For the down button top at
        /// 500, the up button bottom at 32, spacing 8 and item height 70: (500 - 32 - 4 - 70) /
        /// (70 + 24) + 1 = 5 items.
        /// </summary>
        private int VisibleItems
        {
            get
            {
                int room = downBtn.Top - upBtn.Bottom - ItemSpacing / 2 - (m_sepSkin == null ? 0 : 2 * m_sepSkin.Height) - ItemSize.Height;
                return room < 0 ? 0 : room / (ItemSize.Height + 3 * ItemSpacing) + 1;
            }
        }

        protected void DoLayout()
        {
            // Up is enabled only when the page starts after the first item.
            upBtn.Enabled = m_startItem > 0 && Items.Count > 0;
            if (Items.Count > 0)
            {
                // Layout this control (paged..)
                int nItemsVisible = VisibleItems;

                // Down is enabled only when some item lies past the page.
                downBtn.Enabled = (Items.Count > m_startItem + nItemsVisible);
            }

            int x = (Width - upBtn.Width) / 2;
            upBtn.Location = new Point(x, upBtn.Location.Y);


            x = (Width - downBtn.Width) / 2;
            // The down button follows the bottom edge, 6 pixels above it, which is why
            // OnSizeChanged relays out.
            downBtn.Location = new Point(x, ClientRectangle.Bottom - downBtn.Height - 6);

            // Top of the first shown item: with the up button bottom at 32, spacing 8 and no
            // separator this is 32 + 4 = 36, and for height 70 the next items follow at 130, 224
            // and so on.
            int y = upBtn.Bottom + ItemSpacing / 2 + (m_sepSkin == null ? 0 : (2 * m_sepSkin.Height));
            x = (Width - ItemSize.Width) / 2;

            bool bHit = false;
            SnapShotItem item;

            for (int i = 0; i < Items.Count; i++)
            {
                item = Items[i] as SnapShotItem; ;

                // Items before the start index, and every item from the first that reaches the
                // down button, are parked below the control, out of view.
                if (!bHit && i >= m_startItem)
                {
                    item.Location = new Point(x, y);
                    // Check if the item overlaps the down button
                    Region r = new Region(item.Bounds);

                    // Region.IsVisible is true when any part of the button's rectangle lies inside
                    // the item's bounds, so the first item touching the down button ends the page.
                    if (r.IsVisible(downBtn.Bounds))
                    {
                        bHit = true;
                        item.Location = new Point(item.Top, Height + ItemSize.Height + 20);
                    }
                    else
                        y += item.Height + 3 * ItemSpacing;
                }
                else
                    item.Location = new Point(item.Top, Height + ItemSize.Height + 200);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Button positions and the page both depend on Height.
            DoLayout();
        }

        public ArrayList GetSnapshots()
        {
            ArrayList arr = new ArrayList();
            // Collects each item's WorkAreaInfo in list order, which is also the order shown.
            foreach (SnapShotItem item in m_itemList)
                arr.Add(item.WorkAreaInfo);

            return arr;
        }

        #region HideBigImage

        public delegate void HideBigImageHandler(object sender, EventArgs e);

        private HideBigImageHandler hideBigImageHandler;

        /// <summary>
        /// Plain add and remove over the private delegate; OnHideBigImage invokes it only when a
        /// handler is attached.
        /// </summary>
        public event HideBigImageHandler HideBigImage
        {
            add
            {
                hideBigImageHandler += value;
            }
            remove
            {
                hideBigImageHandler -= value;
            }
        }

        protected virtual void OnHideBigImage(EventArgs e)
        {
            if (hideBigImageHandler != null)
                hideBigImageHandler(this, e);
        }
        #endregion

        #region ShowBigImage

        public delegate void ShowBigImageHandler(object sender, ShowBigImageEventArgs sbiea);

        private ShowBigImageHandler showBigImageHandler;

        public event ShowBigImageHandler ShowBigImage
        {
            add
            {
                showBigImageHandler += value;
            }
            remove
            {
                showBigImageHandler -= value;
            }
        }

        protected virtual void OnShowBigImage(ShowBigImageEventArgs sbiea)
        {
            if (showBigImageHandler != null)
                showBigImageHandler(this, sbiea);
        }
        #endregion

        #region SnapShotClick

        public delegate void SnapShotClickHandler(object sender, SnapShotEventArgs args);

        private SnapShotClickHandler snapShotClickHandler;

        public event SnapShotClickHandler SnapShotClick
        {
            add
            {
                snapShotClickHandler += value;
            }
            remove
            {
                snapShotClickHandler -= value;
            }
        }

        /// <summary>
        /// Public, unlike the other raisers, so code outside the control can raise the click.
        /// </summary>
        public virtual void OnSnapShotClickEvent(SnapShotEventArgs args)
        {
            if (snapShotClickHandler != null)
                snapShotClickHandler(this, args);
        }
        #endregion

        #region SnapShotDeleted


        public delegate void SnapShotDeletedHandler(object sender, SnapShotItemEventArgs args);

        private SnapShotDeletedHandler snapShotDeletedHandler;

        public event SnapShotDeletedHandler SnapShotDeleted
        {
            add
            {
                snapShotDeletedHandler += value;
            }
            remove
            {
                snapShotDeletedHandler -= value;
            }
        }

        protected virtual void OnSnapShotDeletedEvent(SnapShotItemEventArgs args)
        {
            if (snapShotDeletedHandler != null)
                snapShotDeletedHandler(this, args);
        }
        #endregion

        #region EventHandlers

        private void SnapshotItem_ShowBigImage(object sender, ShowBigImageEventArgs sbiea)
        {
            OnShowBigImage(sbiea);
        }

        private void SnapshotItem_HideBigImage(object sender, EventArgs e)
        {
            OnHideBigImage(e);
        }

        protected void OnItemRemoved(ControlEventArgs args)
        {
            DoLayout();
            this.Invalidate();
        }

        protected void OnItemAdded(ControlEventArgs args)
        {
            // Every new item takes the current ItemSize and the shared Delete menu.
            args.Control.Size = ItemSize;
            args.Control.ContextMenu = snapshotMenu;

            DoLayout();
            Invalidate();
        }

        private void upBtn_Click(object sender, EventArgs e)
        {
            // Scrolls up one item only when the page does not already start at the first.
            if (Items.Count > 0 && m_startItem > 0)
            {
                m_startItem--;
                DoLayout();
                this.Invalidate();
            }
        }

        private void downBtn_Click(object sender, EventArgs e)
        {
            int nItemsVisible = VisibleItems;

            // Scrolls down one item only while some item lies past the page.
            if (Items.Count > m_startItem + nItemsVisible)
            {
                m_startItem++;
                DoLayout();
                this.Invalidate();
            }
        }

        private void deleteSnapshot_Click(object sender, EventArgs e)
        {
            // SourceControl is the item the menu opened on, since OnItemAdded gives every item
            // this menu; the index is read before removal, so SnapShotDeleted reports the position
            // the item held.
            int index = Items.IndexOf(snapshotMenu.SourceControl);
            Items.Remove(snapshotMenu.SourceControl);
            // Disposed only after it has left the list and Controls.
            snapshotMenu.SourceControl.Dispose();
            DoLayout();
            this.Invalidate();
            OnSnapShotDeletedEvent(new SnapShotItemEventArgs(index));
        }
        #endregion

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // One step per wheel event whatever the delta's size: positive scrolls up, zero or
            // negative down, within the click handlers' own limits.
            if (e.Delta > 0)
                upBtn.InvokeClick();
            else
                downBtn.InvokeClick();
        }

        #region ContextMenu

        protected override void OnLoad(EventArgs e)
        {
            // In the designer the text stays as InitializeComponent set it, since the localizer is
            // read only at run time.
            if (!DesignMode)
                deleteSnapshot.Text = IO.Localizer.Instance.GetString(IO.XmlNodes.SnapShotsDeleteEntry);

            base.OnLoad(e);
        }

        private void snapshotMenu_Popup(object sender, EventArgs e)
        {
            Cursor.Current = IO.HMCursors.DefaultCursor;
            // The menu takes the pointer from the item; Mono tells the item no mouse leave, so the
            // preview is hidden here and does not stay over the menu.
            OnHideBigImage(EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// Lets the designer's collection dialog create SnapShotItem instances for Items.
        /// </summary>
        internal class SnapShotCollectionEditor : Design.CollectionEditor
        {
            public SnapShotCollectionEditor(Type type)
                : base(type)
            {
            }

            protected override object CreateInstance(Type itemType)
            {
                // The cast relies on CreateCollectionItemType returning SnapShotItem; each new
                // item is given the same name.
                object obj = base.CreateInstance(itemType);
                ((SnapShotItem)obj).Name = "snapShotItem";
                return obj;
            }

            protected override Type CreateCollectionItemType()
            {
                return typeof(SnapShotItem);
            }

            protected override bool CanSelectMultipleInstances()
            {
                // The dialog offers one item type only.
                return false;
            }
        }
    }
}
