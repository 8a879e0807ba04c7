/*
 * Shows the layers of a work area as a thumbnail list, topmost first, in a borderless skinned
 * dialog where the user selects, deletes and restacks them. SetWorkArea subscribes to the work
 * area's layer and mouse events, and each event that arrives while the dialog is visible rebuilds
 * the list through FillWithItems and keeps the scroll row. The button handlers collect the active
 * layers, ask the work area to move or remove them, repaint it, refill the list and adjust the
 * scroll row. Localize swaps in skins, texts, hints and the background colour that the Paint
 * handler uses. SetWorkArea has to be called before the form loads, because the Load handler reads
 * the work area.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Resources;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;

namespace PrivaVio
{
	public class ItemsManagerDlg : FadeForm, ILocalizable
	{
		/// <summary>
		/// Kept so FillWithItems can pass it to PartInfo.ToString when it builds each thumb's text;
		/// it stays null until Localize runs.
		/// </summary>
		private Bradanor.PrivaVio.IO.Localizer m_localizer = null;
		private Bradanor.PrivaVio.Gui.SkinButton closeBtn;
		/// <summary>
		/// The two ends of the background gradient drawn in ItemsManagerDlg_Paint; they stay
		/// Color.Empty until Localize sets them.
		/// </summary>
		private Color color1 = Color.Empty;
		private Color color2 = Color.Empty;
		/// <summary>
		/// The source of every layer shown and the target of every move, delete and selection
		/// change; it is set only through SetWorkArea.
		/// </summary>
		private Bradanor.PrivaVio.Core.WorkArea m_workArea = null;
		private System.Windows.Forms.ToolTip toolTip;
		private Bradanor.PrivaVio.Gui.SkinButton layerDelBtn;
		private Bradanor.PrivaVio.Gui.SkinButton layerFrontBtn;
		private Bradanor.PrivaVio.Gui.SkinButton layerBackBtn;
		private Bradanor.PrivaVio.Gui.SkinButton layerUpBtn;
		private Bradanor.PrivaVio.Gui.SkinButton layerDownBtn;
		private Bradanor.PrivaVio.Gui.ThumbView layersView;
		private Bradanor.PrivaVio.Gui.SkinButton smallCloseBtn;
		private IContainer components;

		public ItemsManagerDlg()
		{
			InitializeComponent();
			return;
		}

		/// <summary>
		/// Each handler is removed before it is added, so calling this again with the same work
		/// area does not subscribe twice.
		/// </summary>
		public void SetWorkArea(Bradanor.PrivaVio.Core.WorkArea workArea)
		{
			// The field is assigned before the null check, so passing null clears it and
			// subscribes nothing.
			m_workArea = workArea;

			if (m_workArea != null)
			{
				m_workArea.ActiveLayerChanged -= new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.LayerAdded -= new EventHandler(workArea_LayerAdded);
				m_workArea.LayerRemoved -= new EventHandler(workArea_LayerRemoved);
				m_workArea.MouseDown -= new MouseEventHandler(workArea_MouseDown);
				m_workArea.MouseUp -= new MouseEventHandler(workArea_MouseDown);

				m_workArea.ActiveLayerChanged += new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				m_workArea.LayerAdded += new EventHandler(workArea_LayerAdded);
				// MouseDown and MouseUp both go to workArea_MouseDown, so the list is rebuilt on
				// press and again on release.
				m_workArea.MouseDown += new MouseEventHandler(workArea_MouseDown);
				m_workArea.MouseUp += new MouseEventHandler(workArea_MouseDown);
				m_workArea.LayerRemoved += new EventHandler(workArea_LayerRemoved);
			}

			return;
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}

				// The handlers are removed so that the work area's events no longer call into this
				// form once it is disposed.
				if (m_workArea != null)
				{
					m_workArea.ActiveLayerChanged -= new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
					m_workArea.LayerAdded -= new EventHandler(workArea_LayerAdded);
					m_workArea.MouseDown -= new MouseEventHandler(workArea_MouseDown);
					m_workArea.MouseUp -= new MouseEventHandler(workArea_MouseDown);
				}
			}

			base.Dispose( disposing );
			return;
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The Click wiring does not follow the handler names: Front runs layerUpBtn_Click, Back
		/// runs layerDownBtn_Click, Up runs layerFrontBtn_Click and Down runs layerBackBtn_Click.
		/// Both close buttons run closeBtn_Click, and closeBtn is also the CancelButton, so Esc
		/// closes the dialog. The form has no border, which is why OnResize clips it to a rounded
		/// region and the dialog has its own small close button.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ItemsManagerDlg));
			this.layerDelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.layerFrontBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.layerBackBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.layerUpBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.layerDownBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.smallCloseBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.layersView = new Bradanor.PrivaVio.Gui.ThumbView();
			((System.ComponentModel.ISupportInitialize)(this.layerDelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerFrontBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerBackBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerUpBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layerDownBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layersView)).BeginInit();
			this.SuspendLayout();
			// 
			// layerDelBtn
			// 
			this.layerDelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.layerDelBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerDelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerDelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerDelBtn.ForeColor = System.Drawing.Color.White;
			this.layerDelBtn.Location = new System.Drawing.Point(1, 400);
			this.layerDelBtn.LockResize = false;
			this.layerDelBtn.Name = "layerDelBtn";
			this.layerDelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerDelBtn.NormalSkin")));
			this.layerDelBtn.Size = new System.Drawing.Size(88, 24);
			this.layerDelBtn.TabIndex = 19;
			this.layerDelBtn.Text = "Delete";
			this.toolTip.SetToolTip(this.layerDelBtn, "Delete layer");
			this.layerDelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.layerDelBtn.Click += new System.EventHandler(this.delBtn_Click);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.closeBtn.ForeColor = System.Drawing.Color.White;
			this.closeBtn.Location = new System.Drawing.Point(112, 400);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.Size = new System.Drawing.Size(88, 24);
			this.closeBtn.TabIndex = 21;
			this.closeBtn.Text = "Close";
			this.toolTip.SetToolTip(this.closeBtn, "Close");
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// layerFrontBtn
			// 
			this.layerFrontBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.layerFrontBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerFrontBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerFrontBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerFrontBtn.ForeColor = System.Drawing.Color.White;
			this.layerFrontBtn.Location = new System.Drawing.Point(0, 348);
			this.layerFrontBtn.LockResize = false;
			this.layerFrontBtn.Name = "layerFrontBtn";
			this.layerFrontBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerFrontBtn.NormalSkin")));
			this.layerFrontBtn.Size = new System.Drawing.Size(88, 24);
			this.layerFrontBtn.TabIndex = 22;
			this.layerFrontBtn.Text = "Front";
			this.toolTip.SetToolTip(this.layerFrontBtn, "Bring layer to front");
			this.layerFrontBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.layerFrontBtn.Click += new System.EventHandler(this.layerUpBtn_Click);
			// 
			// layerBackBtn
			// 
			this.layerBackBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.layerBackBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerBackBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerBackBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerBackBtn.ForeColor = System.Drawing.Color.White;
			this.layerBackBtn.Location = new System.Drawing.Point(112, 348);
			this.layerBackBtn.LockResize = false;
			this.layerBackBtn.Name = "layerBackBtn";
			this.layerBackBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerBackBtn.NormalSkin")));
			this.layerBackBtn.Size = new System.Drawing.Size(88, 24);
			this.layerBackBtn.TabIndex = 23;
			this.layerBackBtn.Text = "Back";
			this.toolTip.SetToolTip(this.layerBackBtn, "Send layer to back");
			this.layerBackBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.layerBackBtn.Click += new System.EventHandler(this.layerDownBtn_Click);
			// 
			// layerUpBtn
			// 
			this.layerUpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.layerUpBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerUpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerUpBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerUpBtn.ForeColor = System.Drawing.Color.White;
			this.layerUpBtn.Location = new System.Drawing.Point(0, 375);
			this.layerUpBtn.LockResize = false;
			this.layerUpBtn.Name = "layerUpBtn";
			this.layerUpBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerUpBtn.NormalSkin")));
			this.layerUpBtn.Size = new System.Drawing.Size(88, 24);
			this.layerUpBtn.TabIndex = 24;
			this.layerUpBtn.Text = "Up";
			this.toolTip.SetToolTip(this.layerUpBtn, "Bring layer up at one position");
			this.layerUpBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.layerUpBtn.Click += new System.EventHandler(this.layerFrontBtn_Click);
			// 
			// layerDownBtn
			// 
			this.layerDownBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.layerDownBtn.BackColor = System.Drawing.Color.Transparent;
			this.layerDownBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layerDownBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layerDownBtn.ForeColor = System.Drawing.Color.White;
			this.layerDownBtn.Location = new System.Drawing.Point(112, 375);
			this.layerDownBtn.LockResize = false;
			this.layerDownBtn.Name = "layerDownBtn";
			this.layerDownBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layerDownBtn.NormalSkin")));
			this.layerDownBtn.Size = new System.Drawing.Size(88, 24);
			this.layerDownBtn.TabIndex = 25;
			this.layerDownBtn.Text = "Down";
			this.toolTip.SetToolTip(this.layerDownBtn, "Send layer down at one position");
			this.layerDownBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.layerDownBtn.Click += new System.EventHandler(this.layerBackBtn_Click);
			// 
			// smallCloseBtn
			// 
			this.smallCloseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.smallCloseBtn.BackColor = System.Drawing.Color.Transparent;
			this.smallCloseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.smallCloseBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.smallCloseBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.smallCloseBtn.Location = new System.Drawing.Point(184, 0);
			this.smallCloseBtn.LockResize = false;
			this.smallCloseBtn.Name = "smallCloseBtn";
			this.smallCloseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("smallCloseBtn.NormalSkin")));
			this.smallCloseBtn.Size = new System.Drawing.Size(24, 24);
			this.smallCloseBtn.TabIndex = 27;
			this.toolTip.SetToolTip(this.smallCloseBtn, "Close");
			this.smallCloseBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.smallCloseBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// layersView
			// 
			this.layersView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.layersView.BackColor = System.Drawing.Color.Transparent;
			this.layersView.CornerRadius = 0;
			this.layersView.EndColor = System.Drawing.Color.Transparent;
			this.layersView.FirstVisibleRow = 0;
			this.layersView.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layersView.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.layersView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.layersView.LoadFromDirectory = false;
			this.layersView.Location = new System.Drawing.Point(0, 24);
			this.layersView.Name = "layersView";
			this.layersView.ShowHeader = true;
			this.layersView.Size = new System.Drawing.Size(206, 320);
			this.layersView.StartColor = System.Drawing.Color.Transparent;
			this.layersView.TabIndex = 26;
			this.layersView.ThumbBackImage = ((System.Drawing.Image)(resources.GetObject("layersView.ThumbBackImage")));
			this.layersView.ThumbTextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.layersView.ThumbClick += new Bradanor.PrivaVio.Gui.ThumbView.ThumbClickHandler(this.layersView_ThumbClick);
			// 
			// ItemsManagerDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.closeBtn;
			this.ClientSize = new System.Drawing.Size(208, 432);
			this.Controls.Add(this.smallCloseBtn);
			this.Controls.Add(this.layersView);
			this.Controls.Add(this.layerDownBtn);
			this.Controls.Add(this.layerUpBtn);
			this.Controls.Add(this.layerBackBtn);
			this.Controls.Add(this.layerFrontBtn);
			this.Controls.Add(this.closeBtn);
			this.Controls.Add(this.layerDelBtn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ItemsManagerDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Items Manager";
			this.Load += new System.EventHandler(this.ItemsManagerDlg_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ItemsManagerDlg_Paint);
			((System.ComponentModel.ISupportInitialize)(this.layerDelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerFrontBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerBackBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerUpBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layerDownBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smallCloseBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layersView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region ILocalizable Members

		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
		{
			try
			{
				// A null localizer leaves the designer skins and texts in place.
				if (localizer == null)
				{
					return;
				}
				m_localizer = localizer;
				// The view is localized before its three background images are replaced below.
				layersView.Localize(localizer);
				// Both gradient colours are set to the same value, so the background is painted as
				// a solid colour.
				color1 = color2 = localizer.GetColor(XmlNodes.MainFormFileFinalControls, XmlAttributes.BackColor);

				layersView.ThumbBackImage = localizer.GetImage(XmlNodes.ItemsManagerDlgBackField);
				layersView.ThumbBackActiveImage = localizer.GetImage(XmlNodes.ItemsManagerDlgBackField, XmlAttributes.ActiveRegion);
				layersView.ThumbBackDownImage = localizer.GetImage(XmlNodes.ItemsManagerDlgBackField, XmlAttributes.DownRegion);
				layersView.Text = localizer.GetString(XmlNodes.ItemsManagerDlgMainLabel);
				// Each button takes three images from its own node: the plain image, the
				// ActiveRegion variant and the DownRegion variant. They become its normal, active
				// and pressed skins.
				layerUpBtn.NormalSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerUpButton);
				layerUpBtn.ActiveSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerUpButton, XmlAttributes.ActiveRegion);
				layerUpBtn.PressedSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerUpButton, XmlAttributes.DownRegion);
				layerUpBtn.Text = localizer.GetString(XmlNodes.ItemsManagerDlgLayerUpButton);
				toolTip.SetToolTip(layerUpBtn, localizer.GetHint(XmlNodes.ItemsManagerDlgLayerUpButton));
				layerDownBtn.NormalSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerDownButton);
				layerDownBtn.ActiveSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerDownButton, XmlAttributes.ActiveRegion);
				layerDownBtn.PressedSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerDownButton, XmlAttributes.DownRegion);
				layerDownBtn.Text = localizer.GetString(XmlNodes.ItemsManagerDlgLayerDownButton);
				toolTip.SetToolTip(layerDownBtn, localizer.GetHint(XmlNodes.ItemsManagerDlgLayerDownButton));
				layerFrontBtn.NormalSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerFrontButton);
				layerFrontBtn.ActiveSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerFrontButton, XmlAttributes.ActiveRegion);
				layerFrontBtn.PressedSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerFrontButton, XmlAttributes.DownRegion);
				layerFrontBtn.Text = localizer.GetString(XmlNodes.ItemsManagerDlgLayerFrontButton);
				toolTip.SetToolTip(layerFrontBtn, localizer.GetHint(XmlNodes.ItemsManagerDlgLayerFrontButton));
				layerBackBtn.NormalSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerBackButton);
				layerBackBtn.ActiveSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerBackButton, XmlAttributes.ActiveRegion);
				layerBackBtn.PressedSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerBackButton, XmlAttributes.DownRegion);
				layerBackBtn.Text = localizer.GetString(XmlNodes.ItemsManagerDlgLayerBackButton);
				toolTip.SetToolTip(layerBackBtn, localizer.GetHint(XmlNodes.ItemsManagerDlgLayerBackButton));
				layerDelBtn.NormalSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerDeleteButton);
				layerDelBtn.ActiveSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerDeleteButton, XmlAttributes.ActiveRegion);
				layerDelBtn.PressedSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgLayerDeleteButton, XmlAttributes.DownRegion);
				layerDelBtn.Text = localizer.GetString(XmlNodes.ItemsManagerDlgLayerDeleteButton);
				toolTip.SetToolTip(layerDelBtn, localizer.GetHint(XmlNodes.ItemsManagerDlgLayerDeleteButton));
				closeBtn.NormalSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgCloseButton);
				closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgCloseButton, XmlAttributes.ActiveRegion);
				closeBtn.PressedSkin = localizer.GetImage(XmlNodes.ItemsManagerDlgCloseButton, XmlAttributes.DownRegion);
				// closeBtn gets no tooltip here, so it keeps the hint set in InitializeComponent.
				closeBtn.Text = localizer.GetString(XmlNodes.ItemsManagerDlgCloseButton);
				// The small close button uses the skin of the About dialog's close button but
				// takes its hint from this dialog's close button.
				smallCloseBtn.NormalSkin = localizer.GetImage(XmlNodes.AboutDlgCloseButton);
				smallCloseBtn.ActiveSkin = localizer.GetImage(XmlNodes.AboutDlgCloseButton, XmlAttributes.ActiveRegion);
				smallCloseBtn.PressedSkin = localizer.GetImage(XmlNodes.AboutDlgCloseButton, XmlAttributes.DownRegion);
				toolTip.SetToolTip(smallCloseBtn, localizer.GetHint(XmlNodes.ItemsManagerDlgCloseButton));
			}
			catch (Exception e)
			{
				throw e;
			}

			return;
		}

		#endregion
		
		#region PrivateMethods

		/// <summary>
		/// Rebuilds the thumbnail list from the work area, topmost item first. Thumb i corresponds
		/// to Items[Count - 1 - i]; with 5 items, thumb 0 is item 4 and thumb 4 is item 0. Any
		/// exception is swallowed, so the list can be left partly filled.
		/// </summary>
		private void FillWithItems()
		{
			try
			{
				if (m_workArea != null)
				{
					// The list is cleared here, so callers that care about the scroll position
					// save FirstVisibleRow before the call and restore it afterwards.
					layersView.ClearItems();
					Size itemSize = layersView.ItemSize;
					for (int i = m_workArea.Items.Count - 1; i >= 0; i--)
					{
						// Items that are not Layer objects get no thumb.
						if (m_workArea.Items[i] is Layer)
						{
							Layer layer = m_workArea.Items[i] as Layer;
							// The thumbnail is a quarter of the item width and 12 pixels shorter
							// than the item; a 200x60 item gives a 50x48 image. The image is
							// cloned so the view holds its own copy, not the layer's paint image.
							layersView.AddItem(layer.PaintImage.Clone() as Image, string.Empty, new Size(itemSize.Width / 4, itemSize.Height - 12), layer.PartInfo.ToString(m_localizer));
							if (layer.Active)
							{
								// The thumb index is computed back from the item index with the
								// same top-first mapping.
								layersView.SetItemState(m_workArea.Items.Count - i - 1, ThumbItem.ThumbState.Pressed);
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}

			return;
		}

		#endregion

		#region Events

		/// <summary>
		/// m_workArea must be set through SetWorkArea before the form loads. The view and the layer
		/// buttons are enabled only while the work area has objects.
		/// </summary>
		private void ItemsManagerDlg_Load(object sender, EventArgs e)
		{
			FillWithItems();
			// One chained assignment sets all six flags from HasObjects; the two close buttons are
			// never disabled, so the dialog can still be closed when the work area is empty.
			layersView.Enabled = layerUpBtn.Enabled = layerBackBtn.Enabled = layerDelBtn.Enabled =
				layerDownBtn.Enabled = layerFrontBtn.Enabled = m_workArea.HasObjects;
			return;
		}
		
		/// <summary>
		/// This handler serves both the MouseDown and MouseUp events. While the dialog is hidden,
		/// no rebuild is done, and the Load handler refills the list when the form loads.
		/// </summary>
		private void workArea_MouseDown(object sender, MouseEventArgs e)
		{
			if (this.Visible)
			{
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				layersView.FirstVisibleRow = firstRow;
			}

			return;
		}

		/// <summary>
		/// Refreshes are skipped while a multi-select is in progress, so the list is not rebuilt
		/// for every layer added to the selection.
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// The multi-select flag is read from the static WorkArea.Instance, not from m_workArea
			// or the sender.
			if (!WorkArea.Instance.MultiSelectStarted && this.Visible)
			{
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				layersView.FirstVisibleRow = firstRow;
			}

			return;	
		}

		private void workArea_LayerAdded(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				layersView.FirstVisibleRow = firstRow;
			}

			return;
		}

		/// <summary>
		/// Same save, refill and restore of the scroll row as the other work area handlers.
		/// </summary>
		private void workArea_LayerRemoved(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				layersView.FirstVisibleRow = firstRow;
			}

			return;
		}

		/// <summary>
		/// Both the large and the small close button end up here.
		/// </summary>
		private void closeBtn_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Toggles one thumb between Pressed and Active and mirrors that in the layer's Active
		/// flag. With Ctrl held, other selected layers stay selected. Without it, every other layer
		/// is deactivated and all thumb states are resynchronised. Disabled thumbs ignore clicks.
		/// </summary>
		private void layersView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			// The state is read before any change; it decides whether this click selects or
			// deselects the layer.
			ThumbItem.ThumbState state = layersView.GetItemState(args.ThumbIndex);
            if (state == ThumbItem.ThumbState.Disabled)
                return;

			bool activeState = false;
			if (state == ThumbItem.ThumbState.Pressed)
			{
				layersView.SetItemState(args.ThumbIndex, ThumbItem.ThumbState.Active);
				activeState = false;
			}
			else
			{
				layersView.SetItemState(args.ThumbIndex, ThumbItem.ThumbState.Pressed);
				activeState = true;
			}

			// The thumb index is mapped back to the item index, reversing the top-first order used
			// by FillWithItems.
			int index = m_workArea.Items.Count - args.ThumbIndex - 1;
			// The bounds check keeps a thumb index that no longer matches the item list from
			// reaching Items.
			if (m_workArea != null && index >= 0 && index < m_workArea.Items.Count && m_workArea.Items[index] is Layer)
			{
				Layer layer = m_workArea.Items[index] as Layer;
				layer.Active = activeState;
				if (!activeState)
				{
					m_workArea.CapturedItems.Remove(layer);
				}
				// The captured list is emptied on every click, whether the layer was selected or
				// deselected.
				m_workArea.CapturedItems.Clear();
				foreach (Layer itLayer in m_workArea.Layers)
				{
					if (!itLayer.Equals(layer))
					{
						// ModifierKeys is read when the click is handled, and it equals
						// Keys.Control only when Ctrl is held alone; with Ctrl plus Shift, the
						// click acts as a plain click and deactivates the other layers.
						if (Control.ModifierKeys != Keys.Control)
						{
							itLayer.Active = false;
						}
					}
				}
				// Only a plain click changes the other thumbs. A Ctrl click leaves them as they
				// are, so the thumb toggled above is the only one that changes.
				if (Control.ModifierKeys != Keys.Control)
				{
					for (int i = 0; i < layersView.ThumbsCount; i++)
					{
						// Thumb i is matched to Items[Count - 1 - i], the same top-first order
						// FillWithItems uses; thumbs of inactive layers go back to Normal.
						IWAObject obj = m_workArea.Items[m_workArea.Items.Count - i - 1];
						if (obj is Layer)
						{
							Layer itLayer = obj as Layer;
							if (itLayer.Active)
							{
								layersView.SetItemState(i, ThumbItem.ThumbState.Pressed);
							}
							else
							{
								layersView.SetItemState(i, ThumbItem.ThumbState.Normal);
							}
						}
					}
				}
				// The work area is invalidated so that its own drawing shows the new selection.
				m_workArea.Invalidate();
			}

			return;
		}

		/// <summary>
		/// Deletes every active layer, not only the thumb that was last clicked.
		/// </summary>
		private void delBtn_Click(object sender, EventArgs e)
		{
			if (m_workArea != null)
			{
				// Active layers are collected first and removed afterwards, because RemoveLayer
				// changes Items while it would otherwise be enumerated.
				ArrayList delItems = new ArrayList();
				for (int i = 0; i < m_workArea.Items.Count; i++)
				{
					IWAObject item = m_workArea.Items[i];
					if (item is Layer && item.Active)
					{
						delItems.Add(item);
					}
				}
				for (int i = 0; i < delItems.Count; i++)
				{
					m_workArea.RemoveLayer(delItems[i] as Layer);
				}
				// Unlike the other refresh points, this refill is not wrapped in a save and
				// restore of FirstVisibleRow.
				FillWithItems();
			}

			return;
		}

		/// <summary>
		/// Selected layers are gathered bottom to top and each is brought to the front in that
		/// order, so they end up on top with their relative order kept.
		/// </summary>
		private void layerUpBtn_Click(object sender, EventArgs e)
		{
			// This handler is wired to the Front button and calls BringToFront for each active
			// layer.
			if (m_workArea != null)
			{
				ArrayList items = new ArrayList();
				for (int i = 0; i < m_workArea.Items.Count; i++)
				{
					IWAObject obj = m_workArea.Items[i];
					if (obj is Layer && obj.Active)
					{
						items.Add(obj);
					}
				}
				for (int i = 0; i < items.Count; i++)
				{
					// Because the list runs bottom to top, the layer that was highest among the
					// selected ones is moved last and ends topmost.
					m_workArea.BringToFront(items[i] as Layer);
				}
				m_workArea.Invalidate();
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				if (items.Count > 0)
				{
					// This finds the thumb row of the last moved layer; with 10 items and IndexOf
					// 9, the row is 0. The view scrolls up only when that row lies above the first
					// visible row.
					int index = m_workArea.Items.Count - 1 - m_workArea.Items.IndexOf(items[items.Count - 1] as Layer);
					if (firstRow > index)
					{
						layersView.FirstVisibleRow = index;
					}
					else
					{
						layersView.FirstVisibleRow = firstRow;
					}
				}
			}

			return;
		}

		/// <summary>
		/// Selected layers are gathered top to bottom and each is sent to the back in that order,
		/// so they end up at the bottom with their relative order kept.
		/// </summary>
		private void layerDownBtn_Click(object sender, EventArgs e)
		{
			// This handler is wired to the Back button and calls SendToBack for each active layer.
			if (m_workArea != null)
			{
				ArrayList items = new ArrayList();
				for (int i = m_workArea.Items.Count - 1; i >= 0; i--)
				{
					IWAObject obj = m_workArea.Items[i];
					if (obj is Layer && obj.Active)
					{
						items.Add(m_workArea.Items[i]);
					}
				}
				for (int i = 0; i < items.Count; i++)
				{
					// The list runs top to bottom, so the layer that was lowest among the selected
					// ones is moved last and ends at the bottom.
					m_workArea.SendToBack(items[i] as Layer);
				}
				m_workArea.Invalidate();
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				if (items.Count > 0)
				{
					// Count - IndexOf is one past the thumb row of the last moved layer. If that
					// row lies below the visible window, the view scrolls so the window ends
					// there; with 20 items, IndexOf 0 and 8 visible rows, FirstVisibleRow becomes
					// 12.
					int index = m_workArea.Items.Count - m_workArea.Items.IndexOf(items[items.Count - 1] as Layer);
					if (firstRow < index - layersView.VisibleRows)
					{
						layersView.FirstVisibleRow = (index - layersView.VisibleRows);
					}
					else
					{
						layersView.FirstVisibleRow = firstRow;
					}
				}
			}

			return;
		}

		/// <summary>
		/// Moves each selected layer one position up, starting from the topmost selected layer.
		/// </summary>
		private void layerFrontBtn_Click(object sender, EventArgs e)
		{
			// This handler is wired to the Up button.
			if (m_workArea != null)
			{
				ArrayList items = new ArrayList();
				for (int i = 0; i < m_workArea.Items.Count; i++)
				{
					IWAObject obj = m_workArea.Items[i];
					if (obj is Layer && obj.Active)
					{
						items.Add(m_workArea.Items[i]);
					}
				}
				// The layers are moved from the last collected, the highest, down to the first.
				for (int i = items.Count - 1; i >= 0; i--)
				{
					m_workArea.BringToFrontOnePosition(items[i] as Layer);
				}
				m_workArea.Invalidate();
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				if (items.Count > 0)
				{
					// items[items.Count - 1] is the highest selected layer. With 10 items and that
					// layer at IndexOf 7, its row is 2; if FirstVisibleRow was 5, the view scrolls
					// up to row 2, and otherwise the old row is kept.
					int index = m_workArea.Items.Count - 1 - m_workArea.Items.IndexOf(items[items.Count - 1] as Layer);
					if (firstRow > index)
					{
						layersView.FirstVisibleRow = index;
					}
					else
					{
						layersView.FirstVisibleRow = firstRow;
					}
				}
			}

			return;
		}

		/// <summary>
		/// Moves each selected layer one position down, starting from the bottommost selected
		/// layer. The scroll target follows that bottommost layer, items[0].
		/// </summary>
		private void layerBackBtn_Click(object sender, EventArgs e)
		{
			// This handler is wired to the Down button.
			if (m_workArea != null)
			{
				ArrayList items = new ArrayList();
				for (int i = 0; i < m_workArea.Items.Count; i++)
				{
					IWAObject obj = m_workArea.Items[i];
					if (obj is Layer && obj.Active)
					{
						items.Add(m_workArea.Items[i]);
					}
				}
				// The layers are moved from the first collected, the lowest, upward.
				for (int i = 0; i < items.Count; i++)
				{
					m_workArea.SendToBackOnePosition(items[i] as Layer);
				}
				m_workArea.Invalidate();
				int firstRow = layersView.FirstVisibleRow;
				FillWithItems();
				if (items.Count > 0)
				{
					// With 20 items, items[0] at IndexOf 3 and 8 visible rows, index is 17 and the
					// layer's row is 16. If firstRow was 6, which is below 17 - 8 = 9, the view
					// starts at row 9 and rows 9 to 16 are shown, so that layer's row is the last
					// one visible.
					int index = m_workArea.Items.Count - m_workArea.Items.IndexOf(items[0] as Layer);
					if (firstRow < index - layersView.VisibleRows)
					{
						layersView.FirstVisibleRow = (index - layersView.VisibleRows);
					}
					else
					{
						layersView.FirstVisibleRow = firstRow;
					}
				}
			}

			return;
		}

		protected override void OnResize(EventArgs e)
		{
			// A region cannot be built for a zero-sized window, which can happen while the form is
			// minimised. The 10, 10 values give the corners an ellipse 10 pixels wide and 10 high.
			if (Width != 0 && Height != 0)
			{
				// The radius values 10, 10 match the rounded corners described in the existing
				// comment.
				IntPtr region = NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, 10, 10);
				this.Region = Region.FromHrgn(region);
				// The region handle from CreateRoundRectRgn is released once the Region has been
				// built from it.
				this.Region.ReleaseHrgn(region);
			}

			base.OnResize (e);
		}

		private void ItemsManagerDlg_Paint(object sender, PaintEventArgs pe)
		{
			// The gradient runs top to bottom over DisplayRectangle. After Localize both ends are
			// the same colour, and before it both are Color.Empty.
			using (LinearGradientBrush brush = 
					   new LinearGradientBrush(DisplayRectangle, 
					   color1, 
					   color2, 
					   LinearGradientMode.Vertical))
			{
				pe.Graphics.FillRectangle(brush, DisplayRectangle);
			}

			return;
		}

		#endregion
	}
}
