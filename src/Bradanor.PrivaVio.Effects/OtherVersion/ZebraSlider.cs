/*
 * A settings panel for a zebra effect: a scroll bar sets the cycle count, a combo sets the
 * direction, and a clickable strip opens a colour picker to set the palette, while a picture box
 * previews the effect. Direction and picked colours are pushed into the Zebra held in ZebraObject,
 * and cycle count reaches it through the scroll bar's PositionChanged handler. UpdatePreview then
 * rebuilds the preview by running Zebra.Transform over thumbnails of layers taken from
 * WorkArea.Instance. On Load the control subscribes to work-area events so the preview follows
 * selection and mouse-up changes. The Apply button itself only raises EffectApply for the caller
 * to act on.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Effects
{
	public class ZebraSlider : Slider, ILocalizable
    {
        #region Members
        private System.Windows.Forms.Panel palettePanel;
		private System.ComponentModel.IContainer components = null;
        private System.Drawing.Image m_previewImage = null;
		private SkinScrollBar cycleScrollBar;
		private PictureBox previewBox;
		
		public delegate void EffectEventHandler(object sender, EventArgs args);

		private ZebraDirection m_direction;
		private Color[] m_colPalette;
		private Color m_selColor = Color.Empty;
		private SkinCombo directionCombo;
		private SkinButton applyBtn;
		private Zebra m_zebraObject;
        #endregion // Members

        #region Constructors
        /// <summary>
        /// Sets default settings: 3 cycles, vertical direction and a seven-colour palette.
        /// </summary>
        public ZebraSlider()
		{
			InitializeComponent();
			// 3 cycles becomes scroll position (3 - 1) * 10 = 20.
			CyclesCount = 3;
			ZebraDirection = ZebraDirection.Vertical;
			// ZebraObject is still null here, so the UpdatePreview calls made by these setters
			// only clear the preview box.
			Palette = new Color[7];
			Palette[0] = Color.Red;
			Palette[1] = Color.Orange;
			Palette[2] = Color.Yellow;
			Palette[3] = Color.Green;
			Palette[4] = Color.LightBlue;
			Palette[5] = Color.Blue;
			Palette[6] = Color.Violet;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion // Constructors

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZebraSlider));
			this.palettePanel = new System.Windows.Forms.Panel();
			this.cycleScrollBar = new Bradanor.PrivaVio.Gui.SkinScrollBar();
			this.previewBox = new System.Windows.Forms.PictureBox();
			this.directionCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.SuspendLayout();
			// 
			// palettePanel
			// 
			this.palettePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.palettePanel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.palettePanel.Location = new System.Drawing.Point(8, 170);
			this.palettePanel.Name = "palettePanel";
			this.palettePanel.Size = new System.Drawing.Size(184, 12);
			this.palettePanel.TabIndex = 0;
			this.palettePanel.Click += new System.EventHandler(this.palettePanel_Click);
			this.palettePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.palettePanel_Paint);
			// 
			// cycleScrollBar
			// 
			this.cycleScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cycleScrollBar.EndBackColor = System.Drawing.Color.White;
			this.cycleScrollBar.Location = new System.Drawing.Point(8, 184);
			this.cycleScrollBar.Name = "cycleScrollBar";
			this.cycleScrollBar.Position = 30;
			this.cycleScrollBar.Size = new System.Drawing.Size(184, 17);
			this.cycleScrollBar.SkinGroup = new Bradanor.PrivaVio.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(resources.GetObject("resource"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource1"))), null, null, ((System.Drawing.Image)(resources.GetObject("resource2"))), null, null);
			this.cycleScrollBar.StartBackColor = System.Drawing.Color.FromArgb(104, 198, 229);
			this.cycleScrollBar.Step = 10;
			this.cycleScrollBar.TabIndex = 1;
			this.cycleScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.SkinScrollBar.PositionChangedHandler(this.cycleScrollBar_PositionChanged);
			this.cycleScrollBar.PositionChanging += new Bradanor.PrivaVio.Gui.SkinScrollBar.PositionChangingHandler(this.cyclesCountScroll_PositionChanging);
			// 
			// previewBox
			// 
			this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewBox.Location = new System.Drawing.Point(8, 5);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(185, 131);
			this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.previewBox.TabIndex = 28;
			this.previewBox.TabStop = false;
			// 
			// directionCombo
			// 
			this.directionCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.directionCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.directionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.directionCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("directionCombo.ExpandButtonNormal")));
			this.directionCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.directionCombo.IntegralHeight = false;
			this.directionCombo.ItemHeight = 26;
			this.directionCombo.Items.AddRange(new object[] {
																"Vertical",
																"Horizontal"});
			this.directionCombo.Location = new System.Drawing.Point(8, 136);
			this.directionCombo.Name = "directionCombo";
			this.directionCombo.Size = new System.Drawing.Size(112, 32);
			this.directionCombo.TabIndex = 30;
			this.directionCombo.SelectionChangeCommitted += new System.EventHandler(this.directionCombo_SelectionChangeCommitted);
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.applyBtn.Location = new System.Drawing.Point(121, 140);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.ShowShadow = false;
			this.applyBtn.Size = new System.Drawing.Size(76, 26);
			this.applyBtn.TabIndex = 31;
			this.applyBtn.Text = "Apply";
			this.toolTip.SetToolTip(this.applyBtn, "Apply this effect");
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// ZebraSlider
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.directionCombo);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.cycleScrollBar);
			this.Controls.Add(this.palettePanel);
			this.Name = "ZebraSlider";
			this.Size = new System.Drawing.Size(200, 208);
			this.Load += new System.EventHandler(this.ZebraSlider_Load);
			this.ResumeLayout(false);

		}
		#endregion

        #region Public Properties
        /// <summary>
        /// The effect the slider edits; while null, UpdatePreview clears the preview and the
        /// handlers push no settings. Assigning it neither pushes the current settings nor
        /// refreshes the preview.
        /// </summary>
        public Zebra ZebraObject
        {
            get { return m_zebraObject; }
            set { m_zebraObject = value; }
        }

        /// <summary>
        /// Stored as scroll bar position in steps of 10: count n is position (n - 1) * 10, and the
        /// getter's integer division reads positions 20 to 29 all as 3 cycles. Zero or negative
        /// values are clamped to 1.
        /// </summary>
        [DefaultValue(1)]
		public int CyclesCount 
		{
			get { return cycleScrollBar.Position / 10 + 1; }
			set
			{
				if (value <= 0) value = 1;
				cycleScrollBar.Position = (value - 1) * 10;
				// Repaint the strip so its number of repeated colour runs matches the new count.
				palettePanel.Invalidate();
			}
		}

		/// <summary>
		/// Changes are detected by reference, so editing the existing array in place neither
		/// repaints nor refreshes the preview. This setter does not hand the palette to
		/// ZebraObject; palettePanel_Click does that.
		/// </summary>
		public Color[] Palette
		{
			get { return m_colPalette; }
			set
			{
				if (m_colPalette != value)
				{
					m_colPalette = value;
					palettePanel.Invalidate();
					UpdatePreview();
				}
			}
		}

        /// <summary>
        /// Keeps the combo, the bound Zebra and the stored field in step, then refreshes the
        /// preview; any value other than Vertical selects combo index 1.
        /// </summary>
        [DefaultValue(ZebraDirection.Vertical)]
		public ZebraDirection ZebraDirection
		{
			get { return m_direction; }
			set 
			{
				// Setting SelectedIndex from code does not raise SelectionChangeCommitted, so this
				// does not re-enter the setter.
				if (value == ZebraDirection.Vertical) directionCombo.SelectedIndex = 0;
				else directionCombo.SelectedIndex = 1;
				if (ZebraObject != null) ZebraObject.ZebraDirection = value;
				m_direction = value;
				UpdatePreview();
			}
			
		}

        /// <summary>
        /// The setter stores a thumbnail resampled to the preview box size, not the image passed
        /// in.
        /// </summary>
        public Image PreviewImage
        {
            get { return m_previewImage; }
            set
            {
                m_previewImage = DrawHelper.GetResampleThumb(value, previewBox.Size);
                UpdatePreview();
            }
        }

        /// <summary>
        /// Three outcomes: with captured layers or nothing selected, composes a scaled picture of
        /// the work area's draw boundaries; with only an active layer, shows that layer alone; with
        /// no ZebraObject, clears the box. An empty draw boundary leaves the current preview
        /// unchanged.
        /// </summary>
        protected void UpdatePreview()
        {
            if (ZebraObject != null)
            {
                bool selected = WorkArea.Instance.HasActiveLayer || WorkArea.Instance.HasCapturedLayers;

                // Captured layers take precedence over a single active layer.
                if (WorkArea.Instance.HasCapturedLayers || !selected)
                {
                    Rectangle displayRect = WorkArea.Instance.DrawBoundaries;
                    if (!displayRect.IsEmpty)
                    {
                        // The smaller ratio is used on both axes so the whole boundary fits.
                        // Example: a 185x131 box and a 370x131 boundary give 0.5 and 1.0, so 0.5
                        // wins and the composite is 185x65.
                        double widthScale = (double) previewBox.Width / displayRect.Width;
                        double heightScale = (double) previewBox.Height / displayRect.Height;
                        int imageWidth;
                        int imageHeight;
                        if (widthScale > heightScale)
                        {
                            widthScale = heightScale;
                            imageWidth = (int) (displayRect.Width * heightScale);
                            imageHeight = (int) (displayRect.Height * heightScale);
                        }
                        else
                        {
                            heightScale = widthScale;
                            imageWidth = (int) (displayRect.Width * widthScale);
                            imageHeight = (int) (displayRect.Height * widthScale);
                        }

                        // compose the image
                        Image img = new Bitmap(imageWidth, imageHeight);
                        Graphics g = Graphics.FromImage(img);

                        foreach (Layer layer in WorkArea.Instance.Layers)
                        {
                            // With a selection, only focused or selected layers are drawn; with
                            // none, every layer is.
                            if (layer.Focused || layer.Selected || !selected)
                            {
                                RectangleF rectImagePos = layer.DisplayRectangle;
                                // Shift the layer into the boundary's coordinates, then scale it
                                // by the common factor.
                                rectImagePos = new Rectangle((int) ((rectImagePos.Left - displayRect.Left) * widthScale),
                                    (int) ((rectImagePos.Top - displayRect.Top) * heightScale),
                                    (int) (rectImagePos.Width * widthScale),
                                    (int) (rectImagePos.Height * heightScale));
                                // Each layer is resampled to its scaled size before Transform, so
                                // the effect runs on a small bitmap.
                                Bitmap image = (Bitmap)DrawHelper.GetResampleThumb(layer.PaintImage,
                                    Size.Round(rectImagePos.Size));
                                image = ZebraObject.Transform(image);
                                g.DrawImage(image, rectImagePos.Left, rectImagePos.Top);
                                // The transformed bitmap is disposed once drawn onto the
                                // composite.
                                image.Dispose();
                            }
                        }
                        g.Dispose();
                        previewBox.Image = img;
                        return;
                    }
                }
                else if (WorkArea.Instance.HasActiveLayer)
                {
                    // Reached only when nothing is captured and an active layer exists; the
                    // thumbnail is sized to the whole box without the boundary scaling above.
                    Bitmap image = (Bitmap)DrawHelper.GetResampleThumb
                        (WorkArea.Instance.ActiveLayer.PaintImage, previewBox.Size);
                    image = ZebraObject.Transform(image);
                    previewBox.Image = image;
                    return;
                }
            }
            else
            {
                previewBox.Image = null;
            }
        }
        #endregion // Public Properties

        #region Event Handlers

        #region Gui Event Handlers
        /// <summary>
        /// Splits the width into CyclesCount cycles and each cycle into one band per colour.
        /// Example: width 184, 3 cycles and 7 colours give cycles of 61 and bands of 8 pixels,
        /// repeated until x reaches 184. The inner loop always finishes a whole palette, so the
        /// last run can extend past the panel edge and is clipped.
        /// </summary>
        private void palettePanel_Paint(object sender, PaintEventArgs e)
		{
			if (Palette == null || Palette.Length == 0) return;
			int cycleWidth = palettePanel.Width/CyclesCount;
            int colorWidth = cycleWidth/(Palette.Length == 0 ? 1 : Palette.Length);
            // Clamped to 1 so x always advances and the loop ends even when a cycle has fewer
            // pixels than colours.
            if (colorWidth < 1) colorWidth = 1;
            int x = 0;
			while (x < palettePanel.Width)
			{
				int i = 0;
                while (i < Palette.Length)
                {
                    Rectangle rect = new Rectangle(x, 0, colorWidth, palettePanel.Height);
                    e.Graphics.FillRectangle(new SolidBrush(Palette[i]), rect);
                    i++;
                    x += colorWidth;
                }
            }
		}

		/// <summary>
		/// Repaints the strip while the position is changing; ZebraObject is updated only in the
		/// PositionChanged handler.
		/// </summary>
		private void cyclesCountScroll_PositionChanging(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			palettePanel.Invalidate();
		}

		/// <summary>
		/// Only raises EffectApply; applying the effect is left to subscribers.
		/// </summary>
		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			OnEffectApplyed(new EventArgs());
		}

		private void directionCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// Maps combo index back through the ZebraDirection setter, which also updates
			// ZebraObject and the preview.
			if (directionCombo.SelectedIndex == 0)
				ZebraDirection = ZebraDirection.Vertical;
			else ZebraDirection = ZebraDirection.Horizontal;
		}


		/// <summary>
		/// Same position-to-count mapping as CyclesCount: position 20 gives 20 / 10 + 1 = 3 cycles.
		/// </summary>
		private void cycleScrollBar_PositionChanged(object sender, SkinScrollBar.PosChangedEventArgs args)
		{
			if (ZebraObject != null)
			{
				ZebraObject.CyclesCount = args.Position/10 + 1;
				UpdatePreview();
			}
		}

		/// <summary>
		/// On OK with at least one custom colour, replaces the palette with a copy of those
		/// colours; a null or empty CustomColors leaves it unchanged.
		/// </summary>
		private void palettePanel_Click(object sender, EventArgs e)
		{
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.Localize(Bradanor.PrivaVio.Core.WorkArea.Instance.Localizer);
			dlg.Owner = FindForm();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				if (dlg.CustomColors != null && dlg.CustomColors.Length > 0)
				{
					// A new array makes the setter's reference check pass, but the setter repaints
					// and previews before CopyTo fills it, so the UpdatePreview below is the one
					// that shows the chosen colours.
					Palette = new Color[dlg.CustomColors.Length];
					dlg.CustomColors.CopyTo(Palette, 0);
					if (ZebraObject != null)
					{
						// The Zebra receives the same array the slider holds.
						ZebraObject.Palette = Palette;
						UpdatePreview();
					}
				}
			}
		}
		#endregion // Gui Event Handlers

        #region Effect Application
		protected virtual void OnEffectApplyed(EventArgs args)
		{
			// Raises EffectApply with this slider as sender; nothing happens with no subscribers.
			if (EffectApply != null) EffectApply(this, args);
		}

		public event EffectEventHandler EffectApply;
        #endregion // Effect Application

        #endregion // Event Handlers

		/// <summary>
		/// Reloads scroll bar, combo and Apply button skins, texts and hints from the localizer.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				// cycle Scrollbar
                SkinScrollBar.ScrollbarSkinGroups skins = new SkinScrollBar.ScrollbarSkinGroups();
                skins.LeftNormalSkin = localizer.GetImage(XmlNodes.paintCycleScroll, XmlAttributes.normal);
                skins.LeftActiveSkin = localizer.GetImage(XmlNodes.paintCycleScroll, XmlAttributes.active);
                skins.LeftPressedSkin = localizer.GetImage(XmlNodes.paintCycleScroll, XmlAttributes.pressed);
                skins.RightNormalSkin = localizer.GetImage(XmlNodes.paintCycleScrollRight, XmlAttributes.normal);
                skins.RightActiveSkin = localizer.GetImage(XmlNodes.paintCycleScrollRight, XmlAttributes.active);
                skins.RightPressedSkin = localizer.GetImage(XmlNodes.paintCycleScrollRight, XmlAttributes.pressed);
                skins.ThumbNormalSkin = localizer.GetImage(XmlNodes.paintCycleScrollThumb, XmlAttributes.normal);
                skins.ThumbActiveSkin = localizer.GetImage(XmlNodes.paintCycleScrollThumb, XmlAttributes.active);
                skins.ThumbPressedSkin = localizer.GetImage(XmlNodes.paintCycleScrollThumb, XmlAttributes.pressed);
               
				// zebra direction panel
				directionCombo.Items.Clear();
				// An empty localized string falls back to an English label, so the combo keeps two
				// items and indexes 0 and 1 still mean Vertical and Horizontal.
				if(localizer.GetString(XmlNodes.paintZebraVertical) != string.Empty) 
					directionCombo.Items.Add(localizer.GetString(XmlNodes.paintZebraVertical));
				else directionCombo.Items.Add("Vertical"); 
				if(localizer.GetString(XmlNodes.paintZebraHorizontal) != string.Empty) 
					directionCombo.Items.Add(localizer.GetString(XmlNodes.paintZebraHorizontal));
				else directionCombo.Items.Add("Horizontal");
				// Set directly, not through the ZebraDirection setter, so m_direction and
				// ZebraObject keep their current values.
				directionCombo.SelectedIndex = 0;
				directionCombo.ExpandButtonNormal = localizer.GetImage(XmlNodes.effectExpand);
				directionCombo.ExpandButtonActive = localizer.GetImage(XmlNodes.effectExpand, XmlAttributes.active);
				directionCombo.ExpandButtonPressed = localizer.GetImage(XmlNodes.effectExpand, XmlAttributes.pressed);

				// The new skin group is assigned only after all nine images are loaded.
				cycleScrollBar.SkinGroup = skins;
				toolTip.SetToolTip(cycleScrollBar, localizer.GetHint(XmlNodes.paintZebraCycles));
				
                // apply button
				toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.paintZebraApply));
                applyBtn.NormalSkin = localizer.GetImage(XmlNodes.paintZebraApply, XmlAttributes.normal);
                applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.paintZebraApply, XmlAttributes.active);
                applyBtn.PressedSkin = localizer.GetImage(XmlNodes.paintZebraApply, XmlAttributes.pressed);
				applyBtn.Text = localizer.GetString(XmlNodes.paintZebraApply);
				applyBtn.Font = localizer.GetFont(XmlNodes.paintZebraApply);
				applyBtn.ForeColor =  localizer.GetTextColor(XmlNodes.paintZebraApply);
			}
			catch(Exception e)
			{
				throw e;
			}
		}

        #region Overridden Methods
        /// <summary>
        /// Each handler is removed before it is added, so repeated Load events leave a single
        /// subscription per work-area event.
        /// </summary>
        private void ZebraSlider_Load(object sender, EventArgs e)
        {
			WorkArea workArea = WorkArea.Instance;
			if (workArea != null)
			{
				// remove event just in case it's already added
				workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				// add event for when the user changes the selection
				workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);

				// remove event just in case
				workArea.MouseUp -= new MouseEventHandler(workArea_MouseUp);
				// add event to handle the mouse up in the work area, otherwise preview sometimes 
				// isn't updated
				workArea.MouseUp += new MouseEventHandler(workArea_MouseUp);

				// remove event
				workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
				// check when the display rectangle changes
				workArea.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
			}
		}

		/// <summary>
		/// Only records a flag in Tag, "Update" when the layer size changed and null otherwise; it
		/// does not redraw the preview.
		/// </summary>
		private void workArea_LayerDisplayRectChanged(object sender, LayerDisplayRectChangedEventArgs args)
		{
			if (!Visible) return;
			
			if (!args.NewSize.Equals(args.OldSize))
			{
				// indicate we need to update the image
				Tag = "Update";
				return;
			}

			Tag = null;
		}

		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			if (!Visible) return;

			UpdatePreview();
		}

		/// <summary>
		/// Skips the refresh while a multi-select is in progress or the slider is hidden.
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			if (WorkArea.Instance != null && !WorkArea.Instance.MultiSelectStarted && Visible)
			{
				UpdatePreview();
			}
		}
        #endregion // Overridden Methods
    }
}
