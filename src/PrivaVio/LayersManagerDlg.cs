/*
 * Shows the layers of a work area as a list of thumbnails, topmost layer first, and lets the user
 * select, delete and restack them. SetWorkArea has to be called before the dialog is shown,
 * because the Load handler reads the work area without checking it for null. After that, the work
 * area's layer and mouse events rebuild the list through FillWithLayers and keep its scroll
 * position. The buttons act on every layer whose Active flag is set. Button hints are not shown by
 * the tooltip itself: they are passed to the owner form through IHintNotify.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace PrivaVio
{
    /// <summary>
    /// Borderless tool window that implements ILocalizable. Its texts, skins and hints can be
    /// replaced at run time through Localize.
    /// </summary>
    public class LayersManagerDlg : Form, ILocalizable
    {
        /// <summary>
        /// Kept from the last Localize call and used to name list items in FillWithLayers. It stays
        /// null until Localize is called with a non-null localizer.
        /// </summary>
        private Localizer m_localizer;

        private SkinButton closeBtn;

        /// <summary>
        /// The work area whose Layers collection the dialog reads and reorders. It also subscribes
        /// to this work area's events.
        /// </summary>
        private WorkArea m_workArea;

        /// <summary>
        /// Holds the hint text for each button. It is switched off in InitializeComponent, so it
        /// only serves as storage that the MouseEnter handler reads.
        /// </summary>
        private ToolTip toolTip;

        private SkinButton layerDelBtn;

        private SkinButton layerFrontBtn;

        private SkinButton layerBackBtn;

        private SkinButton layerUpBtn;

        private SkinButton layerDownBtn;

        /// <summary>
        /// Thumbnail list. Row i shows the layer at index Layers.Count - 1 - i, so row 0 is the
        /// last layer in the collection.
        /// </summary>
        private ThumbView layersView;

        private SkinButton smallCloseBtn;

        private IContainer components;

        public LayersManagerDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Links dialog to work area to work with
        /// </summary>
        /// <param name="workArea">Work area to link dialog</param>
        public void SetWorkArea(WorkArea workArea)
        {
            // The field is set even when it is null. In that case nothing is subscribed and the
            // handlers that check for null do nothing.
            m_workArea = workArea;
            if (m_workArea != null)
            {
                // Removing the handlers before adding them keeps a repeated call with the same
                // work area from subscribing each handler twice, which would rebuild the list
                // twice for each event.
                m_workArea.ActiveLayerChanged -= workArea_ActiveLayerChanged;
                m_workArea.LayerAdded -= workArea_LayerAdded;
                m_workArea.MouseDown -= workArea_MouseDown;
                // Mouse up uses the same handler as mouse down, so the list is rebuilt on both
                // press and release.
                m_workArea.MouseUp -= workArea_MouseDown;
                m_workArea.ActiveLayerChanged += workArea_ActiveLayerChanged;
                m_workArea.LayerAdded += workArea_LayerAdded;
                m_workArea.MouseDown += workArea_MouseDown;
                m_workArea.MouseUp += workArea_MouseDown;
            }
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing">True if release all resources, else false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                // Detaches from the work area so that its events no longer call into a disposed
                // dialog.
                if (m_workArea != null)
                {
                    m_workArea.ActiveLayerChanged -= workArea_ActiveLayerChanged;
                    m_workArea.LayerAdded -= workArea_LayerAdded;
                    m_workArea.MouseDown -= workArea_MouseDown;
                    m_workArea.MouseUp -= workArea_MouseDown;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize dialog components
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ResourceManager componentResourceManager = new ResourceManager(typeof(LayersManagerDlg));
            layerDelBtn = new SkinButton();
            closeBtn = new SkinButton();
            layerFrontBtn = new SkinButton();
            layerBackBtn = new SkinButton();
            layerUpBtn = new SkinButton();
            layerDownBtn = new SkinButton();
            toolTip = new ToolTip(components);
            smallCloseBtn = new SkinButton();
            layersView = new ThumbView();
            ((ISupportInitialize)layersView).BeginInit();
            SuspendLayout();
            layerDelBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            layerDelBtn.Cursor = Cursors.Hand;
            layerDelBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            layerDelBtn.ForeColor = Color.FromArgb(200, 91, 178);
            layerDelBtn.Location = new Point(1, 400);
            layerDelBtn.LockResize = false;
            layerDelBtn.Name = "layerDelBtn";
            layerDelBtn.NormalSkin = (Image)componentResourceManager.GetObject("layerDelBtn.NormalSkin");
            layerDelBtn.ShowShadow = false;
            layerDelBtn.Size = new Size(89, 26);
            layerDelBtn.TabIndex = 19;
            layerDelBtn.Text = "Delete";
            toolTip.SetToolTip(layerDelBtn, "Delete layer");
            layerDelBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            layerDelBtn.Click += delBtn_Click;
            layerDelBtn.MouseEnter += closeBtn_MouseEnter;
            layerDelBtn.MouseLeave += closeBtn_MouseLeave;
            layerDelBtn.MouseDown += closeBtn_MouseDown;
            closeBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeBtn.Cursor = Cursors.Hand;
            closeBtn.DialogResult = DialogResult.Cancel;
            closeBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            closeBtn.ForeColor = Color.FromArgb(200, 91, 178);
            closeBtn.Location = new Point(116, 400);
            closeBtn.LockResize = false;
            closeBtn.Name = "closeBtn";
            closeBtn.NormalSkin = (Image)componentResourceManager.GetObject("closeBtn.NormalSkin");
            closeBtn.ShowShadow = false;
            closeBtn.Size = new Size(89, 26);
            closeBtn.TabIndex = 21;
            closeBtn.Text = "Close";
            toolTip.SetToolTip(closeBtn, "Close");
            closeBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            closeBtn.Click += closeBtn_Click;
            closeBtn.MouseEnter += closeBtn_MouseEnter;
            closeBtn.MouseLeave += closeBtn_MouseLeave;
            closeBtn.MouseDown += closeBtn_MouseDown;
            layerFrontBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            layerFrontBtn.Cursor = Cursors.Hand;
            layerFrontBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            layerFrontBtn.ForeColor = Color.FromArgb(200, 91, 178);
            layerFrontBtn.Location = new Point(0, 348);
            layerFrontBtn.LockResize = false;
            layerFrontBtn.Name = "layerFrontBtn";
            layerFrontBtn.NormalSkin = (Image)componentResourceManager.GetObject("layerFrontBtn.NormalSkin");
            layerFrontBtn.ShowShadow = false;
            layerFrontBtn.Size = new Size(97, 24);
            layerFrontBtn.TabIndex = 22;
            layerFrontBtn.Text = "Front";
            toolTip.SetToolTip(layerFrontBtn, "Bring layer to front");
            layerFrontBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            layerFrontBtn.Click += layerUpBtn_Click;
            layerFrontBtn.MouseEnter += closeBtn_MouseEnter;
            layerFrontBtn.MouseLeave += closeBtn_MouseLeave;
            layerFrontBtn.MouseDown += closeBtn_MouseDown;
            layerBackBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            layerBackBtn.Cursor = Cursors.Hand;
            layerBackBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            layerBackBtn.ForeColor = Color.FromArgb(200, 91, 178);
            layerBackBtn.Location = new Point(108, 348);
            layerBackBtn.LockResize = false;
            layerBackBtn.Name = "layerBackBtn";
            layerBackBtn.NormalSkin = (Image)componentResourceManager.GetObject("layerBackBtn.NormalSkin");
            layerBackBtn.ShowShadow = false;
            layerBackBtn.Size = new Size(97, 24);
            layerBackBtn.TabIndex = 23;
            layerBackBtn.Text = "Back";
            toolTip.SetToolTip(layerBackBtn, "Send layer to back");
            layerBackBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            layerBackBtn.Click += layerDownBtn_Click;
            layerBackBtn.MouseEnter += closeBtn_MouseEnter;
            layerBackBtn.MouseLeave += closeBtn_MouseLeave;
            layerBackBtn.MouseDown += closeBtn_MouseDown;
            layerUpBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            layerUpBtn.Cursor = Cursors.Hand;
            layerUpBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            layerUpBtn.ForeColor = Color.FromArgb(200, 91, 178);
            layerUpBtn.Location = new Point(0, 375);
            layerUpBtn.LockResize = false;
            layerUpBtn.Name = "layerUpBtn";
            layerUpBtn.NormalSkin = (Image)componentResourceManager.GetObject("layerUpBtn.NormalSkin");
            layerUpBtn.ShowShadow = false;
            layerUpBtn.Size = new Size(97, 24);
            layerUpBtn.TabIndex = 24;
            layerUpBtn.Text = "Up";
            toolTip.SetToolTip(layerUpBtn, "Bring layer up at one position");
            layerUpBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            layerUpBtn.Click += layerFrontBtn_Click;
            layerUpBtn.MouseEnter += closeBtn_MouseEnter;
            layerUpBtn.MouseLeave += closeBtn_MouseLeave;
            layerUpBtn.MouseDown += closeBtn_MouseDown;
            layerDownBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            layerDownBtn.Cursor = Cursors.Hand;
            layerDownBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            layerDownBtn.ForeColor = Color.FromArgb(200, 91, 178);
            layerDownBtn.Location = new Point(108, 375);
            layerDownBtn.LockResize = false;
            layerDownBtn.Name = "layerDownBtn";
            layerDownBtn.NormalSkin = (Image)componentResourceManager.GetObject("layerDownBtn.NormalSkin");
            layerDownBtn.ShowShadow = false;
            layerDownBtn.Size = new Size(97, 24);
            layerDownBtn.TabIndex = 25;
            layerDownBtn.Text = "Down";
            toolTip.SetToolTip(layerDownBtn, "Send layer down at one position");
            layerDownBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            layerDownBtn.Click += layerBackBtn_Click;
            layerDownBtn.MouseEnter += closeBtn_MouseEnter;
            layerDownBtn.MouseLeave += closeBtn_MouseLeave;
            layerDownBtn.MouseDown += closeBtn_MouseDown;
            toolTip.Active = false;
            smallCloseBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            smallCloseBtn.Cursor = Cursors.Hand;
            smallCloseBtn.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            smallCloseBtn.ForeColor = Color.FromArgb(200, 91, 178);
            smallCloseBtn.Location = new Point(184, 0);
            smallCloseBtn.LockResize = false;
            smallCloseBtn.Name = "smallCloseBtn";
            smallCloseBtn.NormalSkin = (Image)componentResourceManager.GetObject("smallCloseBtn.NormalSkin");
            smallCloseBtn.ShowShadow = false;
            smallCloseBtn.Size = new Size(24, 24);
            smallCloseBtn.TabIndex = 27;
            toolTip.SetToolTip(smallCloseBtn, "Close");
            smallCloseBtn.TransparentColor = Color.FromArgb(0, 0, 0, 0);
            smallCloseBtn.Click += closeBtn_Click;
            smallCloseBtn.MouseEnter += closeBtn_MouseEnter;
            smallCloseBtn.MouseLeave += closeBtn_MouseLeave;
            smallCloseBtn.MouseDown += closeBtn_MouseDown;
            layersView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            layersView.BackColor = Color.FromArgb(172, 224, 241);
            layersView.CornerRadius = 10;
            layersView.EndColor = Color.FromArgb(172, 224, 241);
            layersView.FirstVisibleRow = 0;
            layersView.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 204);
            layersView.ForeColor = Color.FromArgb(16, 134, 162);
            layersView.ImageAlign = ContentAlignment.MiddleLeft;
            layersView.LoadFromDirectory = false;
            layersView.Location = new Point(0, 24);
            layersView.Name = "layersView";
            layersView.ShowHeader = true;
            layersView.Size = new Size(208, 320);
            layersView.StartColor = Color.FromArgb(201, 235, 245);
            layersView.TabIndex = 26;
            layersView.ThumbBackImage = (Image)componentResourceManager.GetObject("layersView.ThumbBackImage");
            layersView.ThumbTextAlign = ContentAlignment.MiddleCenter;
            layersView.ThumbClick += layersView_ThumbClick;
            AutoScaleBaseSize = new Size(5, 13);
            BackColor = Color.FromArgb(172, 224, 241);
            CancelButton = closeBtn;
            ClientSize = new Size(208, 432);
            Controls.Add(smallCloseBtn);
            Controls.Add(layersView);
            Controls.Add(layerDownBtn);
            Controls.Add(layerUpBtn);
            Controls.Add(layerBackBtn);
            Controls.Add(layerFrontBtn);
            Controls.Add(closeBtn);
            Controls.Add(layerDelBtn);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LayersManagerDlg";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "Layers Manager";
            Load += LayersManagerDlg_Load;
            ((ISupportInitialize)layersView).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Localize dialog components
        /// </summary>
        /// <param name="localizer">Localization data source</param>
        public void Localize(Localizer localizer)
        {
            // Any exception is rethrown to the caller, so a missing resource can stop localization
            // partway through the buttons.
            try
            {
                // With a null localizer, the texts and images set in InitializeComponent stay as
                // they are.
                if (localizer == null) return;
                m_localizer = localizer;
                layersView.Localize(localizer);
                layersView.ThumbBackImage = localizer.GetImage(XmlNodes.thumbBackImage);
                layersView.Text = localizer.GetString(XmlNodes.layersView);
                layerUpBtn.NormalSkin = localizer.GetImage(XmlNodes.layerUpBtn);
                layerUpBtn.ActiveSkin = localizer.GetImage(XmlNodes.layerUpBtn, XmlAttributes.activeIndex);
                layerUpBtn.PressedSkin = localizer.GetImage(XmlNodes.layerUpBtn, XmlAttributes.pressedIndex);
                layerUpBtn.Text = localizer.GetString(XmlNodes.layerUpBtn);
                toolTip.SetToolTip(layerUpBtn, localizer.GetHint(XmlNodes.layerUpBtn));
                layerDownBtn.NormalSkin = localizer.GetImage(XmlNodes.layerDownBtn);
                layerDownBtn.ActiveSkin = localizer.GetImage(XmlNodes.layerDownBtn, XmlAttributes.activeIndex);
                layerDownBtn.PressedSkin = localizer.GetImage(XmlNodes.layerDownBtn, XmlAttributes.pressedIndex);
                layerDownBtn.Text = localizer.GetString(XmlNodes.layerDownBtn);
                toolTip.SetToolTip(layerDownBtn, localizer.GetHint(XmlNodes.layerDownBtn));
                layerFrontBtn.NormalSkin = localizer.GetImage(XmlNodes.layerFrontBtn);
                layerFrontBtn.ActiveSkin = localizer.GetImage(XmlNodes.layerFrontBtn, XmlAttributes.activeIndex);
                layerFrontBtn.PressedSkin = localizer.GetImage(XmlNodes.layerFrontBtn, XmlAttributes.pressedIndex);
                layerFrontBtn.Text = localizer.GetString(XmlNodes.layerFrontBtn);
                toolTip.SetToolTip(layerFrontBtn, localizer.GetHint(XmlNodes.layerFrontBtn));
                layerBackBtn.NormalSkin = localizer.GetImage(XmlNodes.layerBackBtn);
                layerBackBtn.ActiveSkin = localizer.GetImage(XmlNodes.layerBackBtn, XmlAttributes.activeIndex);
                layerBackBtn.PressedSkin = localizer.GetImage(XmlNodes.layerBackBtn, XmlAttributes.pressedIndex);
                layerBackBtn.Text = localizer.GetString(XmlNodes.layerBackBtn);
                toolTip.SetToolTip(layerBackBtn, localizer.GetHint(XmlNodes.layerBackBtn));
                layerDelBtn.NormalSkin = localizer.GetImage(XmlNodes.layerDelBtn);
                layerDelBtn.ActiveSkin = localizer.GetImage(XmlNodes.layerDelBtn, XmlAttributes.activeIndex);
                layerDelBtn.PressedSkin = localizer.GetImage(XmlNodes.layerDelBtn, XmlAttributes.pressedIndex);
                layerDelBtn.Text = localizer.GetString(XmlNodes.layerDelBtn);
                toolTip.SetToolTip(layerDelBtn, localizer.GetHint(XmlNodes.layerDelBtn));
                closeBtn.NormalSkin = localizer.GetImage(XmlNodes.closeBtn);
                closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.activeIndex);
                closeBtn.PressedSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.pressedIndex);
                closeBtn.Text = localizer.GetString(XmlNodes.closeBtn);
                toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.closeBtn));
                smallCloseBtn.NormalSkin = localizer.GetImage(XmlNodes.smallCloseBtn);
                smallCloseBtn.ActiveSkin = localizer.GetImage(XmlNodes.smallCloseBtn, XmlAttributes.activeIndex);
                smallCloseBtn.PressedSkin = localizer.GetImage(XmlNodes.smallCloseBtn, XmlAttributes.pressedIndex);
                // The small close button has no text and reuses the hint of the main close button.
                toolTip.SetToolTip(smallCloseBtn, localizer.GetHint(XmlNodes.closeBtn));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fill layers in list
        /// </summary>
        private void FillWithLayers()
        {
            try
            {
                // Without a work area the list keeps its current items.
                if (m_workArea != null)
                {
                    // The list is cleared and rebuilt in full on every call, so thumbnail states
                    // and images always come from the layers' current state.
                    layersView.ClearItems();
                    Size itemSize = layersView.ItemSize;
                    // Walks from the last layer down to the first, so the last layer in the
                    // collection becomes row 0.
                    for (int num = m_workArea.Layers.Count - 1; num >= 0; num--)
                    {
                        Layer layer = m_workArea.Layers[num];
                        // Each thumbnail is a clone of the layer's paint image, so the list owns
                        // its own copy. It is sized to a quarter of the item width and 12 px less
                        // than the item height. Its label comes from the stored localizer, which
                        // may be null.
                        layersView.AddItem(layer.PaintImage.Clone() as Image, layer.PartInfo.ToString(m_localizer), new Size(itemSize.Width / 4, itemSize.Height - 12));
                        if (layer.Active)
                        {
                            // Converts the layer index back to a row. For example, with 3 layers,
                            // index 2 is row 0 and index 0 is row 2.
                            layersView.SetItemState(m_workArea.Layers.Count - num - 1, ThumbItem.ThumbState.Pressed);
                        }
                    }
                    layersView.Enabled = (layerUpBtn.Enabled = (layerBackBtn.Enabled = (layerDelBtn.Enabled = (layerDownBtn.Enabled = (layerFrontBtn.Enabled = m_workArea.HasLayers)))));
                }
            }
            catch (Exception ex)
            {
                // Errors are written to the console and swallowed, so a failed refresh leaves the
                // list partly filled.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Occurs when layers manager loaded
        /// </summary>
        private void LayersManagerDlg_Load(object sender, EventArgs e)
        {
            FillWithLayers();
            // The list and all layer buttons are enabled only if the work area has layers. This is
            // set at load and again each time the list is refilled.
            layersView.Enabled = (layerUpBtn.Enabled = (layerBackBtn.Enabled = (layerDelBtn.Enabled = (layerDownBtn.Enabled = (layerFrontBtn.Enabled = m_workArea.HasLayers)))));
        }

        /// <summary>
        /// Occurs when user pressed mouse button
        /// </summary>
        private void workArea_MouseDown(object sender, MouseEventArgs e)
        {
            // Rebuilding is skipped while the dialog is hidden. Load refills the list the next
            // time the dialog is shown.
            if (base.Visible)
            {
                // FillWithLayers resets the list, so the scroll row is saved first and restored
                // afterwards to keep the view steady.
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                layersView.FirstVisibleRow = firstVisibleRow;
            }
        }

        /// <summary>
        /// Occurs when layer switched
        /// </summary>
        private void workArea_ActiveLayerChanged(object sender, EventArgs args)
        {
            // While a multi-select is in progress on the shared WorkArea.Instance, no rebuild
            // happens. This check uses the static instance, not m_workArea.
            if (!WorkArea.Instance.MultiSelectStarted && base.Visible)
            {
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                layersView.FirstVisibleRow = firstVisibleRow;
            }
        }

        /// <summary>
        /// Occurs when new layer added
        /// </summary>
        private void workArea_LayerAdded(object sender, EventArgs e)
        {
            if (base.Visible)
            {
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                layersView.FirstVisibleRow = firstVisibleRow;
            }
        }

        /// <summary>
        /// Wired to both the Close button and the small close button in the corner.
        /// </summary>
        private void closeBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Toggles the clicked row and then makes the layers' Active flags, the active layer and
        /// the captured layers match the new state. If Control is not held, the clicked layer ends
        /// up as the only selected layer.
        /// </summary>
        private void layersView_ThumbClick(object sender, ThumbClickEventArgs args)
        {
            ThumbItem.ThumbState itemState = layersView.GetItemState(args.ThumbIndex);
            // Disabled rows ignore clicks.
            if (itemState == ThumbItem.ThumbState.Disabled)
            {
                return;
            }
            // True when the row has just become selected, false when it has just been deselected.
            bool flag = false;
            if (itemState == ThumbItem.ThumbState.Pressed)
            {
                layersView.SetItemState(args.ThumbIndex, ThumbItem.ThumbState.Released);
            }
            else
            {
                layersView.SetItemState(args.ThumbIndex, ThumbItem.ThumbState.Pressed);
                flag = true;
            }
            // Converts the row back to a layer index. For example, with 4 layers, row 1 is index
            // 2.
            int num = m_workArea.Layers.Count - args.ThumbIndex - 1;
            if (m_workArea != null && num >= 0 && num < m_workArea.Layers.Count)
            {
                Layer layer = m_workArea.Layers[num];
                layer.Active = flag;
                if (!flag)
                {
                    m_workArea.CapturedLayers.Remove(layer);
                }
                // When a different layer was active, its Active flag is set again before
                // ActiveLayer is replaced. With Control held, that layer therefore stays selected.
                if (flag && !layer.Equals(m_workArea.ActiveLayer) && m_workArea.HasActiveLayer)
                {
                    m_workArea.ActiveLayer.Active = true;
                }
                m_workArea.ActiveLayer = flag ? layer : null;
                // CapturedLayers is rebuilt from scratch by the loop below.
                m_workArea.CapturedLayers.Clear();
                foreach (Layer layer2 in m_workArea.Layers)
                {
                    // The check compares ModifierKeys for exact equality, so Ctrl combined with
                    // Shift or Alt counts as not holding Control. Without Control, every other
                    // layer is deactivated, and only the clicked layer, if active, is captured.
                    if (!layer2.Equals(layer) && ModifierKeys != Keys.Control)
                    {
                        layer2.Active = false;
                    }
                    else if (layer2.Active)
                    {
                        // With Control held, every active layer is captured once. The Contains
                        // check prevents duplicates.
                        if (!m_workArea.CapturedLayers.Contains(layer2))
                        {
                            m_workArea.CapturedLayers.Add(layer2);
                        }
                    }
                }
                // Without Control, the row states are resynchronized from the Active flags,
                // because other layers may just have been deselected. With Control, only the
                // clicked row has changed.
                if (ModifierKeys != Keys.Control)
                {
                    for (int i = 0; i < layersView.ThumbsCount; i++)
                    {
                        Layer layer3 = m_workArea.Layers[m_workArea.Layers.Count - i - 1];
                        if (layer3.Active)
                        {
                            layersView.SetItemState(i, ThumbItem.ThumbState.Pressed);
                        }
                        else
                        {
                            layersView.SetItemState(i, ThumbItem.ThumbState.Normal);
                        }
                    }
                }
                // Repaints the work area so that the selection change shows there too.
                m_workArea.Invalidate();
            }
        }

        /// <summary>
        /// Deletes every active layer, then rebuilds the list.
        /// </summary>
        private void delBtn_Click(object sender, EventArgs e)
        {
            if (m_workArea != null)
            {
                // Active layers are collected first and removed afterwards. Removing them inside
                // the scan would shift the indices being walked.
                ArrayList arrayList = new ArrayList();
                for (int i = 0; i < m_workArea.Layers.Count; i++)
                {
                    if (m_workArea.Layers[i].Active)
                    {
                        arrayList.Add(m_workArea.Layers[i]);
                    }
                }
                for (int j = 0; j < arrayList.Count; j++)
                {
                    m_workArea.RemoveLayer(arrayList[j] as Layer);
                }
                FillWithLayers();
            }
        }

        /// <summary>
        /// Runs when layerFrontBtn is clicked. It calls BringToFront for each active layer, from
        /// the lowest index up.
        /// </summary>
        private void layerUpBtn_Click(object sender, EventArgs e)
        {
            if (m_workArea != null)
            {
                ArrayList arrayList = new ArrayList();
                int i;
                for (i = 0; i < m_workArea.Layers.Count; i++)
                {
                    if (m_workArea.Layers[i].Active)
                    {
                        arrayList.Add(m_workArea.Layers[i]);
                    }
                }
                for (i = 0; i < arrayList.Count; i++)
                {
                    m_workArea.BringToFront(arrayList[i] as Layer);
                }
                m_workArea.Invalidate();
                // The scroll row is read after the move but before FillWithLayers resets the list.
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                if (arrayList.Count > 0)
                {
                    // Row of the last layer collected, at its new index. For example, with 5
                    // layers, index 4 gives row 0. If that row is above the first visible row, the
                    // list scrolls up to it.
                    int num = m_workArea.Layers.Count - 1 - m_workArea.Layers.IndexOf(arrayList[arrayList.Count - 1] as Layer);
                    if (firstVisibleRow > num)
                    {
                        layersView.FirstVisibleRow = num;
                    }
                    else
                    {
                        layersView.FirstVisibleRow = firstVisibleRow;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when layerBackBtn is clicked. It collects active layers from the highest index down
        /// and calls SendToBack on each in that order.
        /// </summary>
        private void layerDownBtn_Click(object sender, EventArgs e)
        {
            if (m_workArea != null)
            {
                ArrayList arrayList = new ArrayList();
                int num;
                for (num = m_workArea.Layers.Count - 1; num >= 0; num--)
                {
                    if (m_workArea.Layers[num].Active)
                    {
                        arrayList.Add(m_workArea.Layers[num]);
                    }
                }
                for (num = 0; num < arrayList.Count; num++)
                {
                    m_workArea.SendToBack(arrayList[num] as Layer);
                }
                m_workArea.Invalidate();
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                if (arrayList.Count > 0)
                {
                    // One past the row of the last layer collected. If that row is below the
                    // visible window, the list scrolls so the row is at the bottom. For example,
                    // with 5 layers, index 0 gives 5, and with 3 visible rows and first row 0 the
                    // list scrolls to row 2.
                    int num2 = m_workArea.Layers.Count - m_workArea.Layers.IndexOf(arrayList[arrayList.Count - 1] as Layer);
                    if (firstVisibleRow < num2 - layersView.VisibleRows)
                    {
                        layersView.FirstVisibleRow = num2 - layersView.VisibleRows;
                    }
                    else
                    {
                        layersView.FirstVisibleRow = firstVisibleRow;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when layerUpBtn is clicked. Each active layer is moved one position with
        /// BringToFrontOnePosition.
        /// </summary>
        private void layerFrontBtn_Click(object sender, EventArgs e)
        {
            if (m_workArea != null)
            {
                ArrayList arrayList = new ArrayList();
                int i;
                for (i = 0; i < m_workArea.Layers.Count; i++)
                {
                    if (m_workArea.Layers[i].Active)
                    {
                        arrayList.Add(m_workArea.Layers[i]);
                    }
                }
                // The selection is walked from the highest index down, the opposite of the
                // collection order. Each layer is therefore moved only after the selected layers
                // above it.
                for (i = arrayList.Count - 1; i >= 0; i--)
                {
                    m_workArea.BringToFrontOnePosition(arrayList[i] as Layer);
                }
                m_workArea.Invalidate();
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                if (arrayList.Count > 0)
                {
                    // Same scroll rule as in layerUpBtn_Click, using the highest-index selected
                    // layer: scroll up if its row is above the window.
                    int num = m_workArea.Layers.Count - 1 - m_workArea.Layers.IndexOf(arrayList[arrayList.Count - 1] as Layer);
                    if (firstVisibleRow > num)
                    {
                        layersView.FirstVisibleRow = num;
                    }
                    else
                    {
                        layersView.FirstVisibleRow = firstVisibleRow;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when layerDownBtn is clicked. Each active layer is moved one position with
        /// SendToBackOnePosition, from the lowest index up.
        /// </summary>
        private void layerBackBtn_Click(object sender, EventArgs e)
        {
            if (m_workArea != null)
            {
                ArrayList arrayList = new ArrayList();
                int i;
                for (i = 0; i < m_workArea.Layers.Count; i++)
                {
                    if (m_workArea.Layers[i].Active)
                    {
                        arrayList.Add(m_workArea.Layers[i]);
                    }
                }
                for (i = 0; i < arrayList.Count; i++)
                {
                    m_workArea.SendToBackOnePosition(arrayList[i] as Layer);
                }
                m_workArea.Invalidate();
                int firstVisibleRow = layersView.FirstVisibleRow;
                FillWithLayers();
                if (arrayList.Count > 0)
                {
                    // Uses the lowest-index selected layer, which is the first one collected. The
                    // value is one past its row, and the list scrolls down if that row falls below
                    // the visible window.
                    int num = m_workArea.Layers.Count - m_workArea.Layers.IndexOf(arrayList[0] as Layer);
                    if (firstVisibleRow < num - layersView.VisibleRows)
                    {
                        layersView.FirstVisibleRow = num - layersView.VisibleRows;
                    }
                    else
                    {
                        layersView.FirstVisibleRow = firstVisibleRow;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by all the buttons. Pressing a button hides the hint shown on the owner form.
        /// </summary>
        private void closeBtn_MouseDown(object sender, MouseEventArgs e)
        {
            if (base.Owner != null)
            {
                // The owner's form must implement IHintNotify. Otherwise the cast below throws.
                Form form = base.Owner.FindForm();
                if (form != null)
                {
                    ((IHintNotify)(object)form).HideHint();
                }
            }
        }

        /// <summary>
        /// Reads the hint text that was stored in the inactive tooltip for the hovered button and
        /// shows it on the owner form.
        /// </summary>
        private void closeBtn_MouseEnter(object sender, EventArgs e)
        {
            if (base.Owner != null)
            {
                Form form = base.Owner.FindForm();
                if (form != null)
                {
                    ((IHintNotify)(object)form).ShowHint(toolTip.GetToolTip(sender as Control));
                }
            }
        }

        private void closeBtn_MouseLeave(object sender, EventArgs e)
        {
            if (base.Owner != null)
            {
                Form form = base.Owner.FindForm();
                if (form != null)
                {
                    ((IHintNotify)(object)form).HideHint();
                }
            }
        }

        /// <summary>
        /// Clips the borderless window to a rectangle with 10 px rounded corners each time its size
        /// changes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // A zero width or height is skipped, so no region is built for an empty window.
            if (base.Width != 0 && base.Height != 0)
            {
                IntPtr hrgn = NativeMethods.CreateRoundRectRgn(0, 0, base.Width, base.Height, 10, 10);
                base.Region = Region.FromHrgn(hrgn);
                base.Region.ReleaseHrgn(hrgn);
            }
            base.OnResize(e);
        }
    }
}
