/*
 * Provides a settings panel for a zebra effect that repeats a colour palette as stripes. The panel
 * holds the palette, a cycle count on a track bar and a vertical or horizontal direction. It shows
 * a preview by running the attached Zebra object's Transform over thumbnails of work-area layers.
 * Control events push values into that Zebra object and refresh the preview, while the Apply
 * button raises EffectApply and then calls the object's Apply. Once loaded, the panel follows
 * WorkArea events so the preview refreshes after mouse-up or an active-layer change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using System.ComponentModel;

namespace Bradanor.PrivaVio.Effects
{
	/// <summary>
	/// Represents Zebra effect slider panel.
	/// </summary>
	public class ZebraSlider : Bradanor.PrivaVio.Tools.Slider, ILocalizable
	{
		/// <summary>
		/// Represents the method that will handle the ‘EffectApply’ event.
		/// </summary>
		public delegate void EffectEventHandler(object sender, EventArgs args);
		
		private IContainer components = null;
		private TransparentControl palettePanel;
		/// <summary>
		/// Mirrors the combo selection, where index 0 is Vertical and index 1 is Horizontal.
		/// </summary>
		private ZebraDirection m_direction = ZebraDirection.Vertical;
		/// <summary>
		/// Set by the constructor to seven colours; palettePanel_Paint reads Palette.Length, so it
		/// must be non-null before the first paint.
		/// </summary>
		private Color[] m_colPalette = null;
		private Color m_selColor = Color.Empty;
		private PictureBox previewBox;
		private SkinCombo directionCombo;
		private Image m_previewImage = null;
		private SkinButton applyBtn;
		/// <summary>
		/// While null, UpdatePreview clears the preview and control changes are not forwarded
		/// anywhere.
		/// </summary>
		private Zebra m_zebraObject = null;
		/// <summary>
		/// Ranges over 0..100, and each block of 10 steps adds one cycle.
		/// </summary>
		internal SkinTrackBar cycleScrollBar;
		
		/// <summary>
		/// Initializes a new instance of ZebraSlider class.
		/// </summary>
		public ZebraSlider()
		{
			// Must run first, because the property setters below use the child controls it
			// creates.
			InitializeComponent();

			// Three cycles are stored as track value 20.
			this.CyclesCount = 3;
			// The setter selects combo index 0 and calls UpdatePreview; ZebraObject is still null
			// here, so the preview is cleared.
			this.ZebraDirection = ZebraDirection.Vertical;
			
			this.Palette = new Color[] { Color.Red, Color.Orange, Color.Yellow,
										 Color.Green, Color.LightBlue, Color.Blue, Color.Violet };
		}
		
		/// <summary>
		/// Releases the unmanaged resources used by the System.Windows.Forms.UserControl and its child controls and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to releases both managed and unmanaged resources;
		/// false to releases only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ZebraSlider));
			palettePanel = new TransparentControl();
			previewBox = new PictureBox();
			directionCombo = new SkinCombo();
			applyBtn = new SkinButton();
			cycleScrollBar = new SkinTrackBar();
			((System.ComponentModel.ISupportInitialize)(this.directionCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cycleScrollBar)).BeginInit();
			this.SuspendLayout();
			// 
			// palettePanel
			// 
			this.palettePanel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.palettePanel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.palettePanel.Location = new System.Drawing.Point(8, 194);
			this.palettePanel.Name = "palettePanel";
			this.palettePanel.Size = new System.Drawing.Size(208, 12);
			this.palettePanel.TabIndex = 0;
			this.palettePanel.Click += new System.EventHandler(this.palettePanel_Click);
			this.palettePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.palettePanel_Paint);
			// 
			// previewBox
			// 
			this.previewBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.previewBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.previewBox.Location = new System.Drawing.Point(8, 5);
			this.previewBox.Name = "previewBox";
			this.previewBox.Size = new System.Drawing.Size(209, 155);
			this.previewBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.previewBox.TabIndex = 28;
			this.previewBox.TabStop = false;
			// 
			// directionCombo
			// 
			this.directionCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.directionCombo.DataSource = ((System.Data.DataTable)(null));
			this.directionCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.directionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.directionCombo.EndColor = System.Drawing.Color.Empty;
			this.directionCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("directionCombo.ExpandButtonNormal")));
			this.directionCombo.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.directionCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.directionCombo.ItemHeight = 17;
			this.directionCombo.Items.AddRange(new object[] {
																"Vertical",
																"Horizontal"});
			this.directionCombo.Location = new System.Drawing.Point(8, 163);
			this.directionCombo.Name = "directionCombo";
			this.directionCombo.Size = new System.Drawing.Size(128, 23);
			this.directionCombo.StartColor = System.Drawing.Color.Empty;
			this.directionCombo.TabIndex = 30;
			this.directionCombo.SelectionChangeCommitted += new System.EventHandler(this.directionCombo_SelectionChangeCommitted);
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(135, 161);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.Size = new System.Drawing.Size(88, 24);
			this.applyBtn.TabIndex = 31;
			this.applyBtn.Text = "Apply";
			this.toolTip.SetToolTip(this.applyBtn, "Apply this effect");
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// cycleScrollBar
			// 
			this.cycleScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.cycleScrollBar.AutoSize = false;
			this.cycleScrollBar.BackColor = System.Drawing.Color.Transparent;
			this.cycleScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cycleScrollBar.BackgroundImage")));
			this.cycleScrollBar.LargeChange = 10;
			this.cycleScrollBar.Location = new System.Drawing.Point(16, 206);
			this.cycleScrollBar.Maximum = 100;
			this.cycleScrollBar.Name = "cycleScrollBar";
			this.cycleScrollBar.Size = new System.Drawing.Size(192, 24);
			this.cycleScrollBar.TabIndex = 79;
			this.cycleScrollBar.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("cycleScrollBar.ThumbNormal")));
			this.cycleScrollBar.Value = 50;
			this.cycleScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.cycleScrollBar_PositionChanged);
			this.cycleScrollBar.ValueChanged += new System.EventHandler(this.cycleScrollBar_ValueChanged);
			// 
			// ZebraSlider
			// 
			this.Controls.Add(this.cycleScrollBar);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.directionCombo);
			this.Controls.Add(this.previewBox);
			this.Controls.Add(this.palettePanel);
			this.Name = "ZebraSlider";
			this.Size = new System.Drawing.Size(224, 232);
			this.Load += new System.EventHandler(this.ZebraSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.directionCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cycleScrollBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// ZebraObject property specifies associated <see cref="Zebra"/> object.
		/// </summary>
		public Zebra ZebraObject
		{
			get
			{
				return m_zebraObject;
			}
			set
			{
				m_zebraObject = value;
			}
		}

		/// <summary>
		/// CyclesCount property specifies number of times colors to be repeated.
		/// </summary>
		/// <value>
		/// Number of times colors to be repeated. At least 1.
		/// </value>
		[DefaultValue(1)]
		public int CyclesCount
		{
			get
			{
				// Integer division maps values 0..9 to 1, 50 to 6 and 100 to 11.
				return cycleScrollBar.Value / 10 + 1;
			}
			set
			{
				if(value <= 0)
					value = 1;
				// Non-positive counts become 1; the track value is (value - 1) * 10, capped at the
				// maximum, so 3 cycles store 20 and 20 cycles store 100 (read back as 11).
				cycleScrollBar.Value = Math.Min(cycleScrollBar.Maximum, (value - 1) * 10);

				palettePanel.Invalidate();
			}
		}
		
		/// <summary>
		/// Palette property specifies array of colors that will be used in zebra effect.
		/// </summary>
		public Color[] Palette
		{
			get
			{
				return m_colPalette;
			}
			set
			{
				// Compares references only, so reassigning the same array after changing its
				// contents does not repaint.
				if(m_colPalette != value)
				{
					m_colPalette = value;
					palettePanel.Invalidate();

					UpdatePreview();
				}
			}
		}

		/// <summary>
		/// ZebraDirection property specifies zebra effect's direction.
		/// </summary>
		[DefaultValue(ZebraDirection.Vertical)]
		public ZebraDirection ZebraDirection
		{
			get
			{
				return m_direction;
			}
			set
			{
				// Any value other than Vertical selects index 1.
				if(value == ZebraDirection.Vertical)
					directionCombo.SelectedIndex = 0;
				else
					directionCombo.SelectedIndex = 1;

				// Forwarded before the field is stored, so the Zebra object already has the new
				// direction when UpdatePreview runs.
				if(ZebraObject != null)
					ZebraObject.ZebraDirection = value;
					
				m_direction = value;
				UpdatePreview();
			}
		}

		/// <summary>
		/// PreviewImage property specifies Image's thumbnail to preview zebra effect.
		/// </summary>
		public Image PreviewImage
		{
			get
			{
				return m_previewImage;
			}
			set
			{
				// Resampled to the preview box size at assignment time.
				m_previewImage = DrawHelper.GetResampleThumb(value, previewBox.Size);
				UpdatePreview();
			}
		}
		
		/// <summary>
		/// Updates preview image.
		/// </summary>
		protected void UpdatePreview()
		{
			if(ZebraObject != null)
			{
				// Is true when there is either an active layer or captured items.
				bool hasActive = WorkArea.Instance.HasActiveLayer || WorkArea.Instance.HasCapturedItems;
				// Composites the layers when items are captured or nothing is active, drawing only
				// active layers in the first case and every layer in the second.
				if(WorkArea.Instance.HasCapturedItems || hasActive == false)
				{
					Rectangle target = WorkArea.Instance.DrawBoundaries;
					if(!target.IsEmpty)
					{
						// Takes the smaller factor for both axes so the aspect ratio is kept, e.g.
						// a 209x155 box and a 418x200 target give fx 0.5 and fy 0.775, so the else
						// branch yields 209x100 with fy set to 0.5.
						double fx = (double)previewBox.Width / target.Width;
						double fy = (double)previewBox.Height / target.Height;
						
						int width, height;
						
						if(fx > fy)
						{
							width = (int)(target.Width * fy);
							height = (int)(target.Height * fy);
							
							fx = fy;
						}
						else
						{
							width = (int)(target.Width * fx);
							height = (int)(target.Height * fx);
							
							fy = fx;
						}
						
						// Sized to the scaled drawing boundaries; the box's CenterImage mode
						// centers it.
						Image previewImage = new Bitmap(width, height);
						Graphics g = Graphics.FromImage(previewImage);
						
						foreach(Layer layer in WorkArea.Instance.Items)
						{
							if(layer.Active || hasActive == false)
							{
								RectangleF displayRect = layer.DisplayRectangle;
								// Moves each layer's rectangle into preview coordinates by
								// offsetting it from the target origin and then scaling it.
								displayRect = new Rectangle((int)((displayRect.Left - target.Left) * fx), 
															(int)((displayRect.Top - target.Top) * fy),
															(int)(displayRect.Width * fx),
															(int)(displayRect.Height * fy));
															 
								// Each layer is reduced to its scaled size before the effect runs,
								// so Transform works on a small bitmap.
								Bitmap img = (Bitmap)DrawHelper.GetResampleThumb(layer.PaintImage, Rectangle.Round(displayRect).Size);
								img = ZebraObject.Transform(img);
								
								g.DrawImage(img, displayRect.Left, displayRect.Top);
								// Disposed once drawn into the composite, which keeps its own copy
								// of the pixels.
								img.Dispose();
							}
						}
						
						g.Dispose();
						
						previewBox.Image = previewImage;
					}
				}
				else if(WorkArea.Instance.HasActiveLayer)
				{
					// With an active layer and no captured items, only that layer is previewed,
					// fitted to the whole box.
					Bitmap img = (Bitmap)DrawHelper.GetResampleThumb(WorkArea.Instance.ActiveLayer.PaintImage, previewBox.Size);
					img = ZebraObject.Transform(img);
						
					previewBox.Image = img;
				}
			}
			else
				previewBox.Image = null;
		}

		private void palettePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Divides the width into equal cycles and each cycle into one band per colour;
			// Math.Max keeps the band at least 1 pixel so j always advances, and the ternary
			// avoids dividing by zero.
			int cycleWidth = palettePanel.Width / CyclesCount;
			int gradientWidth = Math.Max(1, cycleWidth / (Palette.Length == 0 ? 1 : Palette.Length));

			// Gradient Effect Panel
			for(int j = 0; j < palettePanel.Width && Palette.Length > 0; )
			{
				for(int i = 0; i < Palette.Length; i ++)
				{
					Rectangle r = new Rectangle(j, 0, gradientWidth, palettePanel.Height);
					e.Graphics.FillRectangle(new SolidBrush(Palette[i]), r);
							
					j += gradientWidth;
				}
			}
		}

		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			OnEffectApplyed(new EventArgs());
		}

		private void directionCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Going through the property also re-selects the combo item, forwards the direction
			// and refreshes the preview.
			if(directionCombo.SelectedIndex == 0)
				this.ZebraDirection = ZebraDirection.Vertical;
			else
				this.ZebraDirection = ZebraDirection.Horizontal;
		}

		private void cycleScrollBar_PositionChanged(object sender, PosChangedEventArgs args)
		{
			if(ZebraObject != null)
			{
				// Uses the same mapping as the CyclesCount getter, but reads the position carried
				// by the event.
				ZebraObject.CyclesCount = args.Position / 10 + 1;
				UpdatePreview();
			}
		}

		private void palettePanel_Click(object sender, System.EventArgs e)
		{
			// Localized and owned by the containing form so it opens over it.
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.Localize(Localizer.Instance);
			dlg.Owner = FindForm();

			if(dlg.ShowDialog() == DialogResult.OK)
			{
				// Cancelling or returning no custom colours leaves the palette unchanged.
				if(dlg.CustomColors != null && dlg.CustomColors.Length > 0)
				{
					// The setter receives a fresh array and only queues a repaint; the copy fills
					// that same instance before the strip is painted.
					Palette = new Color[dlg.CustomColors.Length];
					dlg.CustomColors.CopyTo(Palette, 0);

					if(ZebraObject != null)
					{
						// The Zebra object shares the slider's array instance instead of receiving
						// a copy.
						ZebraObject.Palette = Palette;
						UpdatePreview();
					}
				}
			}
		}

		/// <summary>
		/// OnEffectApply method is used to raise the EffectApply event.
		/// </summary>
		/// <param name="args">An EventArgs that contains the event data.</param>
		protected virtual void OnEffectApplyed(EventArgs args)
		{
			// Subscribers are notified before the Zebra object applies the effect.
			if(this.EffectApply != null)
				EffectApply(this, args);
			
			if(ZebraObject != null)
				ZebraObject.Apply();
		}
		
		/// <summary>
		/// Occurs when EffectSlider panel's OK/Apply button clicked.
		/// </summary>
		public event EffectEventHandler EffectApply;
		
		#region ILocalizable Members

		/// <summary>
		/// Translates strings to selected language.
		/// </summary>
		/// <param name="localizer"><see cref="Localizer"/> object.</param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// Rebuilt in the order Vertical then Horizontal so the index mapping still holds,
				// falling back to English text when a localized string is empty.
				directionCombo.Items.Clear();
				
				if(localizer.GetString(XmlNodes.DIRECTION_VERTICAL) != String.Empty)
					directionCombo.Items.Add(localizer.GetString(XmlNodes.DIRECTION_VERTICAL));
				else
					directionCombo.Items.Add("Vertical");

				if(localizer.GetString(XmlNodes.DIRECTION_HORIZONTAL) != String.Empty)
					directionCombo.Items.Add(localizer.GetString(XmlNodes.DIRECTION_HORIZONTAL));
				else
					directionCombo.Items.Add("Horizontal");
					
				// Changes only the combo, not m_direction or the Zebra object.
				directionCombo.SelectedIndex = 0;
					
				toolTip.SetToolTip(cycleScrollBar, localizer.GetHint(XmlNodes.CYCLES));
				toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.APPLY_BUTTON));

				applyBtn.NormalSkin	= localizer.GetImage(XmlNodes.APPLY_BUTTON, XmlAttributes.NormalBitmap);
				applyBtn.ActiveSkin	= localizer.GetImage(XmlNodes.APPLY_BUTTON, XmlAttributes.ActiveBitmap);
				applyBtn.PressedSkin = localizer.GetImage(XmlNodes.APPLY_BUTTON, XmlAttributes.PressedBitmap);
				applyBtn.Text = localizer.GetString(XmlNodes.APPLY_BUTTON);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		private void ZebraSlider_Load(object sender, System.EventArgs e)
		{
			WorkArea workArea = WorkArea.Instance;
			if(workArea != null)
			{
				// Removing before adding means repeated Load events leave one subscription, since
				// delegates compare equal by target and method.
				workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
				
				workArea.MouseUp -= new MouseEventHandler(workArea_MouseUp);
				workArea.MouseUp += new MouseEventHandler(workArea_MouseUp);
				
				workArea.ObjectDisplayRectChanged -= new WorkArea.ObjectDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
				workArea.ObjectDisplayRectChanged += new WorkArea.ObjectDisplayRectChangedHandler(workArea_LayerDisplayRectChanged);
			}
		}

		private void workArea_LayerDisplayRectChanged(object sender, ObjectDisplayRectChangedEventArgs args)
		{
			if(this.Visible == false)
				return;
				
			// Tag becomes "Update" when the layer's size changed and is cleared when it only
			// moved.
			if(args.NewSize.Equals(args.OldSize) == false)
				Tag = "Update";
			else
				Tag = null;
		}

		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			// A hidden panel skips the rebuild; the next visible mouse-up refreshes it.
			if(this.Visible)
				UpdatePreview();
		}

		private void workArea_ActiveLayerChanged(object sender, System.EventArgs args)
		{	
			// Skipped during a multi-selection so the preview is not rebuilt for each layer added.
			if(WorkArea.Instance != null && WorkArea.Instance.MultiSelectStarted == false && this.Visible)
				UpdatePreview();
		}

		private void cycleScrollBar_ValueChanged(object sender, System.EventArgs e)
		{
			// Only repaints the strip; forwarding to the Zebra object happens in the
			// PositionChanged handler.
			palettePanel.Invalidate();
		}
	}
}
