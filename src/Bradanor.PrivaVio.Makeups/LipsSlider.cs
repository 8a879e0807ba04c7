/*
 * Provides a lipstick panel that recolors the lips area of the photo and passes the result on as a
 * Lips makeup. A change of color, shine or intensity raises TuningChanged, and its handler calls
 * Update. Update maps the "Lips" contour into base-image pixels, crops the composed image around
 * it and runs ColorizeLips2. That method finds the lower lip with GetBottomLip, measures its hue,
 * saturation and lightness with GetValues into static fields read by TransformPixel and the
 * filters, shifts every lip pixel toward the chosen color, and collects bright lower-lip pixels as
 * shine points for LightPixels4. The makeup stores shine, color, palette and intensity, and the
 * work-area handlers read these back to restore the controls after undo, redo, loading or
 * mouse-up.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Makeups
{
  /// <summary>
  /// Lipstick tuning panel. The constructor stores the most recent instance in a static field, and
  /// the colorize statistics are static, so all instances share them.
  /// </summary>
  public class LipsSlider : MakeupSlider, ILocalizable, IMakeupUpdater
  {
    #region fields

    protected Bradanor.PrivaVio.Gui.SkinLabel glitterLabel;
    private System.ComponentModel.IContainer components;
    private Bradanor.PrivaVio.Gui.SkinCombo colorCombo;
    protected Bradanor.PrivaVio.Gui.SkinLabel paletteLabel;
    private Bradanor.PrivaVio.Gui.SkinCombo paletteCombo;
    protected Bradanor.PrivaVio.Gui.SkinLabel colorLabel;
    private System.Windows.Forms.ImageList colourList;
    private Bradanor.PrivaVio.Gui.ColorAnimator colorAnimator;
    private Bradanor.PrivaVio.Gui.SkinButton removeBtn;
    private Bradanor.PrivaVio.Gui.SkinButton applyBtn;
    private Bradanor.PrivaVio.Gui.SkinCheckbox showContBtn;
    /// <summary>
    /// Shine track bar, range 0 to 200 with default 10. It scales both the shine threshold and the
    /// highlight strength.
    /// </summary>
    private Bradanor.PrivaVio.Gui.SkinTrackBar glitterScroll;
    private Bradanor.PrivaVio.Gui.SkinCheckbox filterCheck;
    private Bradanor.PrivaVio.Gui.SkinLabel intensivityLabel;
    /// <summary>
    /// Intensity track bar, range 25 to 255 with default 125. Its value becomes the alpha byte of
    /// every lip pixel in the preview.
    /// </summary>
    private Bradanor.PrivaVio.Gui.SkinTrackBar intensityScroll;

    /// <summary>
    /// Recolored crop from the latest Update. It is replaced on every call and handed to the new
    /// Makeup.
    /// </summary>
    private System.Drawing.Bitmap mBmpPreview;
    /// <summary>
    /// Backing field of SelectedColor. RestoreSelections writes it directly so that restoring does
    /// not raise TuningChanged and trigger a re-render.
    /// </summary>
    private System.Drawing.Color m_selColor = System.Drawing.Color.FromArgb(210, 128, 128);

    #region members used by colorize routine
    /// <summary>
    /// Lower-lip statistics written through GetValues out parameters at the start of each colorize
    /// call. Hue values at or below 128 are stored plus 255, so hues near both ends of the byte
    /// scale lie next to each other. For example, hues 250 and 5 become 250 and 260, with a mean of
    /// 255.
    /// </summary>
    private static int maxHue;
    private static int minHue;
    private static int meanHue;
    private static int devHue;
    private static int maxSat;
    private static int minSat;
    private static int meanSat;
    private static int devSat;
    private static int maxBr;
    private static int minBr;
    private static int meanBr;
    private static int devBr;
    /// <summary>
    /// Lightness cut-off recomputed on each colorize call. Lower-lip pixels brighter than it become
    /// shine candidates.
    /// </summary>
    private static int threshold = 0;
    /// <summary>
    /// Original lightness of each pixel in the lips bounding box, indexed by x minus left and y
    /// minus top. Cells that were never sampled hold -1. SmartFilterImageRGB reads it together with
    /// meanBr and devBr.
    /// </summary>
    private static int[,] lightsArr = new int[0,0];
    
    #endregion

    /// <summary>
    /// Last constructed panel, returned by the Instance property.
    /// </summary>
    private static LipsSlider instance = null;
    #endregion

    #region constructor

    /// <summary>
    /// Builds the controls, registers itself as the shared instance and links the panel to the
    /// "Lips" contour, which is the same key Update reads from WorkAreaInfo.Contours.
    /// </summary>
    public LipsSlider()
    {
      InitializeComponent();
      instance = this;
      SetRelatedContours(new String[] { "Lips"});

      // Work-area events are wired only if a WorkArea exists at construction time. A panel built
      // before that never receives project, undo or mouse-up notifications.
      if (WorkArea.Instance != null)
      {
        WorkArea.Instance.BaseLayerReplaced += new EventHandler(workArea_ProjectLoaded);
        WorkArea.Instance.ObjectRemoved += new WorkArea.ObjectRemovedHandler(workArea_ObjectRemoved);
        WorkArea.Instance.HarStyleLoading += new EventHandler(workArea_HarStyleLoading);
        WorkArea.Instance.UndoRedo += new EventHandler(workArea_UndoRedo);
        WorkArea.Instance.MouseUp += new MouseEventHandler(workArea_MouseUp);
      }
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// Designer layout. Note the track-bar ranges (shine 0 to 200, intensity 25 to 255) and the
    /// event wiring: tuning and visibility changes reach LipsSlider_TuningChanged and
    /// LipsSlider_VisibleChanged.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LipsSlider));
      this.glitterLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
      this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
      this.colourList = new System.Windows.Forms.ImageList(this.components);
      this.paletteCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
      this.paletteLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
      this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
      this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
      this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
      this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
      this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
      this.glitterScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
      this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
      this.intensityScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
      this.intensivityLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
      ((System.ComponentModel.ISupportInitialize)(this.glitterLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.paletteCombo)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.paletteLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.glitterScroll)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.filterCheck)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.intensityScroll)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.intensivityLabel)).BeginInit();
      this.SuspendLayout();
      // 
      // glitterLabel
      // 
      this.glitterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.glitterLabel.BackColor = System.Drawing.Color.Transparent;
      this.glitterLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.glitterLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
      this.glitterLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.glitterLabel.Location = new System.Drawing.Point(8, 144);
      this.glitterLabel.Name = "glitterLabel";
      this.glitterLabel.Size = new System.Drawing.Size(192, 16);
      this.glitterLabel.TabIndex = 45;
      this.glitterLabel.Text = "Shine";
      this.glitterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // colorCombo
      // 
      this.colorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.colorCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.colorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.colorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.colorCombo.DropDownWidth = 100;
      this.colorCombo.EndColor = System.Drawing.Color.White;
      this.colorCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorCombo.ExpandButtonNormal")));
      this.colorCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.colorCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
      this.colorCombo.ImageList = this.colourList;
      this.colorCombo.ItemHeight = 17;
      this.colorCombo.Location = new System.Drawing.Point(8, 120);
      this.colorCombo.Name = "colorCombo";
      this.colorCombo.Size = new System.Drawing.Size(192, 23);
      this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
      this.colorCombo.TabIndex = 48;
      this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
      // 
      // colourList
      // 
      this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
      this.colourList.ImageSize = new System.Drawing.Size(32, 24);
      this.colourList.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // paletteCombo
      // 
      this.paletteCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.paletteCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.paletteCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
      this.paletteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.paletteCombo.DropDownWidth = 100;
      this.paletteCombo.EndColor = System.Drawing.Color.White;
      this.paletteCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("paletteCombo.ExpandButtonNormal")));
      this.paletteCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.paletteCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
      this.paletteCombo.ItemHeight = 17;
      this.paletteCombo.Location = new System.Drawing.Point(8, 80);
      this.paletteCombo.Name = "paletteCombo";
      this.paletteCombo.Size = new System.Drawing.Size(192, 23);
      this.paletteCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
      this.paletteCombo.TabIndex = 49;
      this.paletteCombo.SelectionChangeCommitted += new System.EventHandler(this.paletteCombo_SelectionChangeCommitted);
      this.paletteCombo.SelectedIndexChanged += new System.EventHandler(this.paletteCombo_SelectedIndexChanged);
      // 
      // paletteLabel
      // 
      this.paletteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.paletteLabel.BackColor = System.Drawing.Color.Transparent;
      this.paletteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.paletteLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
      this.paletteLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.paletteLabel.Location = new System.Drawing.Point(8, 64);
      this.paletteLabel.Name = "paletteLabel";
      this.paletteLabel.Size = new System.Drawing.Size(192, 16);
      this.paletteLabel.TabIndex = 50;
      this.paletteLabel.Text = "Palette";
      this.paletteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // colorLabel
      // 
      this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.colorLabel.BackColor = System.Drawing.Color.Transparent;
      this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
      this.colorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.colorLabel.Location = new System.Drawing.Point(8, 104);
      this.colorLabel.Name = "colorLabel";
      this.colorLabel.Size = new System.Drawing.Size(192, 16);
      this.colorLabel.TabIndex = 51;
      this.colorLabel.Text = "Color";
      this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // colorAnimator
      // 
      this.colorAnimator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.colorAnimator.BackColor = System.Drawing.Color.Transparent;
      this.colorAnimator.Cursor = System.Windows.Forms.Cursors.Hand;
      this.colorAnimator.Location = new System.Drawing.Point(11, 0);
      this.colorAnimator.Name = "colorAnimator";
      this.colorAnimator.SelectedColor = System.Drawing.SystemColors.ActiveCaption;
      this.colorAnimator.Size = new System.Drawing.Size(184, 64);
      this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.colorAnimator.TabIndex = 54;
      this.colorAnimator.TabStop = false;
      this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
      // 
      // removeBtn
      // 
      this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.removeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
      this.removeBtn.Location = new System.Drawing.Point(112, 288);
      this.removeBtn.Name = "removeBtn";
      this.removeBtn.Size = new System.Drawing.Size(80, 24);
      this.removeBtn.TabIndex = 55;
      this.removeBtn.Text = "Remove";
      this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
      this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
      // 
      // applyBtn
      // 
      this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
      this.applyBtn.Location = new System.Drawing.Point(16, 288);
      this.applyBtn.Name = "applyBtn";
      this.applyBtn.Size = new System.Drawing.Size(80, 24);
      this.applyBtn.TabIndex = 56;
      this.applyBtn.Text = "Apply";
      this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
      this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
      // 
      // showContBtn
      // 
      this.showContBtn.BackColor = System.Drawing.Color.Transparent;
      this.showContBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.showContBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.showContBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.showContBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
      this.showContBtn.Location = new System.Drawing.Point(8, 264);
      this.showContBtn.Name = "showContBtn";
      this.showContBtn.Size = new System.Drawing.Size(192, 24);
      this.showContBtn.TabIndex = 84;
      this.showContBtn.Text = "Show contour";
      this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
      // 
      // glitterScroll
      // 
      this.glitterScroll.AutoSize = false;
      this.glitterScroll.BackColor = System.Drawing.Color.Transparent;
      this.glitterScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("glitterScroll.BackgroundImage")));
      this.glitterScroll.Location = new System.Drawing.Point(8, 160);
      this.glitterScroll.Maximum = 200;
      this.glitterScroll.Name = "glitterScroll";
      this.glitterScroll.Size = new System.Drawing.Size(192, 24);
      this.glitterScroll.TabIndex = 95;
      this.glitterScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("glitterScroll.ThumbNormal")));
      this.glitterScroll.Value = 10;
      this.glitterScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.glitterScroll_PositionChanged);
      // 
      // filterCheck
      // 
      this.filterCheck.BackColor = System.Drawing.Color.Transparent;
      this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
      this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
      this.filterCheck.Location = new System.Drawing.Point(8, 240);
      this.filterCheck.Name = "filterCheck";
      this.filterCheck.Size = new System.Drawing.Size(192, 24);
      this.filterCheck.TabIndex = 96;
      this.filterCheck.Text = "Filter colors by color type";
      this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
      // 
      // intensityScroll
      // 
      this.intensityScroll.AutoSize = false;
      this.intensityScroll.BackColor = System.Drawing.Color.Transparent;
      this.intensityScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intensityScroll.BackgroundImage")));
      this.intensityScroll.Location = new System.Drawing.Point(8, 200);
      this.intensityScroll.Maximum = 255;
      this.intensityScroll.Minimum = 25;
      this.intensityScroll.Name = "intensityScroll";
      this.intensityScroll.Size = new System.Drawing.Size(192, 24);
      this.intensityScroll.TabIndex = 97;
      this.intensityScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intensityScroll.ThumbNormal")));
      this.intensityScroll.Value = 125;
      this.intensityScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScroll_PositionChanged);
      // 
      // intensivityLabel
      // 
      this.intensivityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
      this.intensivityLabel.BackColor = System.Drawing.Color.Transparent;
      this.intensivityLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.intensivityLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
      this.intensivityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.intensivityLabel.Location = new System.Drawing.Point(8, 184);
      this.intensivityLabel.Name = "intensivityLabel";
      this.intensivityLabel.Size = new System.Drawing.Size(192, 16);
      this.intensivityLabel.TabIndex = 98;
      this.intensivityLabel.Text = "Intensivity";
      this.intensivityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // LipsSlider
      // 
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.intensivityLabel);
      this.Controls.Add(this.intensityScroll);
      this.Controls.Add(this.filterCheck);
      this.Controls.Add(this.glitterScroll);
      this.Controls.Add(this.showContBtn);
      this.Controls.Add(this.applyBtn);
      this.Controls.Add(this.removeBtn);
      this.Controls.Add(this.colorAnimator);
      this.Controls.Add(this.colorLabel);
      this.Controls.Add(this.paletteLabel);
      this.Controls.Add(this.paletteCombo);
      this.Controls.Add(this.colorCombo);
      this.Controls.Add(this.glitterLabel);
      this.Name = "LipsSlider";
      this.Size = new System.Drawing.Size(208, 328);
      this.TuningChanged += new System.EventHandler(this.LipsSlider_TuningChanged);
      this.VisibleChanged += new System.EventHandler(this.LipsSlider_VisibleChanged);
      ((System.ComponentModel.ISupportInitialize)(this.glitterLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.paletteCombo)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.paletteLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.glitterScroll)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.intensityScroll)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.intensivityLabel)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    #region methods

    /// <summary>
    /// Unchecking the box raises CheckedChanged, which hides the lips contour, so hiding the panel
    /// also removes the contour from the work area.
    /// </summary>
    private void LipsSlider_VisibleChanged(object sender, EventArgs e)
    {
      if (showContBtn.Checked && !this.Visible)
        showContBtn.Checked = false;
    }

    #region localization handling
    /// <summary>
    /// Localize all texts displayed on buttons and labels
    /// </summary>
    /// <param name="localizer">XML localizer to get texts from</param>
    public void Localize(Localizer localizer)
    {
      // Without a localizer the designer texts and images stay in place.
      if (localizer == null)
        return;
      colorAnimator.Cursor = HMCursors.HandCursor;
      glitterLabel.Text = localizer.GetString(XmlNodes.LipsShineDialog);
      intensivityLabel.Text = localizer.GetString(XmlNodes.LipsIntensivityDialog);

      // BaseImage is later passed to LoadColorsForPalette, so it must be set before palettes load
      // colors.
      colorAnimator.BaseImage = localizer.GetImage(XmlNodes.SkinAdd);
      colorAnimator.BackgroundImage = localizer.GetImage(XmlNodes.FeaturesStock);
      toolTip.SetToolTip(colorAnimator, localizer.GetHint(XmlNodes.FeaturesStock));
      // Each skinned button gets separate normal, active and pressed images from the same node,
      // with the attribute choosing the variant.
      applyBtn.NormalSkin = localizer.GetImage(XmlNodes.MakeupApply);
      applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.MakeupApply, XmlAttributes.ActiveBitmap);
      applyBtn.PressedSkin = localizer.GetImage(XmlNodes.MakeupApply, XmlAttributes.PressedBitmap);
      removeBtn.NormalSkin = localizer.GetImage(XmlNodes.MakeupRemove);
      removeBtn.ActiveSkin = localizer.GetImage(XmlNodes.MakeupRemove, XmlAttributes.ActiveBitmap);
      removeBtn.PressedSkin = localizer.GetImage(XmlNodes.MakeupRemove, XmlAttributes.PressedBitmap);

      applyBtn.Text = localizer.GetString(XmlNodes.MakeupApply);
      removeBtn.Text = localizer.GetString(XmlNodes.MakeupRemove);
      showContBtn.Text = localizer.GetString(XmlNodes.MakeupShowContour);
      filterCheck.Text = localizer.GetString(XmlNodes.MakeupFilter);
      paletteLabel.Text = localizer.GetString(XmlNodes.MakeupUsePalette);
      colorLabel.Text = localizer.GetString(XmlNodes.MakeupSelectColor);
      toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.MakeupApply));
      toolTip.SetToolTip(removeBtn, localizer.GetHint(XmlNodes.MakeupRemove));
      toolTip.SetToolTip(showContBtn, localizer.GetHint(XmlNodes.MakeupShowContour));
      toolTip.SetToolTip(glitterScroll, localizer.GetHint(XmlNodes.LipsShineDialog));
    }
    #endregion

    #endregion

    #region properties
    /// <summary>
    /// Shine value stored in the makeup. The setter clamps to the track range, so a stored 250
    /// becomes 200 and a negative value becomes 0.
    /// </summary>
    public int Shine
    {
      get { return glitterScroll.Value; }
      set
      {
        if (value > glitterScroll.Maximum)
          glitterScroll.Value = glitterScroll.Maximum;
        else if (value < glitterScroll.Minimum)
          glitterScroll.Value = glitterScroll.Minimum;
        else
          glitterScroll.Value = value;
      }
    }

    /// <summary>
    /// Intensity as a byte. The setter clamps to 25 through 255, so a value of 10 becomes 25. The
    /// getter's cast cannot overflow because the maximum is 255.
    /// </summary>
    public byte Intensivity
    {
      get { return (byte)intensityScroll.Value; }
      set
      {
        if (value > intensityScroll.Maximum)
          intensityScroll.Value = intensityScroll.Maximum;
        else if (value < intensityScroll.Minimum)
          intensityScroll.Value = intensityScroll.Minimum;
        else
          intensityScroll.Value = value;
      }
    }

    /// <summary>
    /// Palette combo index. -1 clears the selection, and any other out-of-range value is ignored
    /// without change.
    /// </summary>
    public int Palette
    {
      get
      {
        return paletteCombo.SelectedIndex;
      }
      set
      {
        if (value < paletteCombo.Items.Count && value >= -1)
          paletteCombo.SelectedIndex = value;
      }
    }

    /// <summary>
    /// Chosen lipstick color.
    /// </summary>
    public Color SelectedColor
    {
      get
      {
        return m_selColor;
      }
      set
      {
        // Acts only on a real change. System.Drawing color equality also compares known-color
        // identity, so Color.Red and the same ARGB built by FromArgb count as different.
        if (m_selColor != value)
        {
          m_selColor = value;
          colorAnimator.SelectedColor = value;
          // Raising TuningChanged re-renders the lips through LipsSlider_TuningChanged when the
          // panel is visible and a photo is loaded.
          OnTuningChanged(EventArgs.Empty);
          SetEnables();
        }
      }
    }
    #endregion

    #region interface allow accesse to LipsSlider methods
    ///	<summary>
    ///	Make instance of the slider (singleton)
    ///	</summary>	
    internal static LipsSlider Instance
    {
      // Most recently constructed panel, or null before any exists.
      get { return instance; }
    }
    #endregion

    #region lipstick colourize routines
    /// <summary>
    /// finds the lower lip in the image (only meaningful if there are lips visible)
    /// </summary>
    /// <param name="bmp">picture to search</param>
    /// <param name="rc">rectangle to search for the point of maximal brightness difference</param>
    /// <param name="rgn">region to search region witch is visible</param>
    /// <returns>the bounded region around the bottom lip</returns>
    private unsafe Region GetBottomLip(Bitmap bmp, Rectangle rc, Region rgn)
    {
      // Scans each column of rc from the bottom up. For each lips pixel it takes that pixel's
      // brightness minus the brightness of the pixel directly above, and keeps the row with the
      // largest difference. The mean of these per-column rows becomes the top edge of the returned
      // region, which is the part of rgn below that row.
      BitmapData pBmp =
        bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
        ImageLockMode.ReadWrite, bmp.PixelFormat);
      Point pt = Point.Empty;
      // Bytes per pixel, derived from the row stride. For example, 24bpp at width 101 has stride
      // 304, and 304 / 101 gives 3. At 32bpp the result is 4.
      int pixSize = pBmp.Stride / pBmp.Width;
      Point ptMaxDiff = Point.Empty;//record the point of maximal bright diff
      Color tmp = Color.Empty;
      Color tmp2 = Color.Empty;
      float maxDiff = float.MinValue;
      float diff = 0;
      int yFound = 0;//y coordination of maxDiff
      int location = 0;
      ArrayList lips = new ArrayList();//x screen cordinates of maxdiff at every (x,y_h) iteration
      byte* p = (byte*)pBmp.Scan0;
      for (int x = rc.Left; x < rc.Right; x++)
      {
        for (int y = rc.Bottom - 1; y >= rc.Top; y--)
        {
          if (rgn.IsVisible(x, y))
          {
            if (ptMaxDiff.IsEmpty) ptMaxDiff = new Point(x, y);
            location = pBmp.Stride * y + x * pixSize;
            // Pixel bytes are stored blue, green, red, so offsets 2, 1 and 0 give R, G and B.
            tmp = Color.FromArgb(p[location + 2], p[location + 1], p[location]);
            // Moving back one stride reads the pixel one row up in the same column.
            location -= pBmp.Stride;
            tmp2 = Color.FromArgb(p[location + 2], p[location + 1], p[location]);
            diff = tmp.GetBrightness() - tmp2.GetBrightness();//find the point of max diff
            if (diff > maxDiff)
            {
              maxDiff = diff;
              yFound = y;
            }

          }
        }
        // One point is recorded per column that had any lips pixel. The maximum is then reset so
        // the next column starts fresh.
        if (!ptMaxDiff.IsEmpty)
        {
          lips.Add(new Point(x, yFound));//collect all the points around the lower lip(include parasitic ones) 
          ptMaxDiff = Point.Empty;
          maxDiff = float.MinValue;
        }
      }
      //set threshold for spectate ordinary points from greasy points
      yFound = 0;

      //calculate the threshold
      for (int i = 0; i < lips.Count; i++)
        yFound += ((Point)lips[i]).Y;

      // Averaging the edge rows gives the cut line. For edges found at y 40, 44 and 42, the
      // lower-lip region starts at y 42.
      yFound /= lips.Count;

      //set upper bound for lower lip
      Region gprgnRes = new Region(Rectangle.FromLTRB(rc.Left, yFound, rc.Right, rc.Bottom));

      // Clipping to rgn keeps only lips pixels below the cut line, not the whole rectangle.
      gprgnRes.Intersect(rgn);
      bmp.UnlockBits(pBmp);
      return gprgnRes;
    }

    private unsafe bool ColorizeLips(Bitmap bmp, PointF[] lips)
    {
      // Returns false without touching the bitmap when there is no image or its pixel format is
      // DontCare.
      if (bmp == null || bmp.PixelFormat == PixelFormat.DontCare)
        return false;
      int hsl_B, hsl_G, hsl_R;
      
      // The clone is an unchanged source, so recolored pixels written into bmp never feed back
      // into later reads.
      Bitmap backBmp = bmp.Clone() as Bitmap;
      Rectangle bound = Rectangle.Empty;

      Region rgn;

      using (GraphicsPath gp = new GraphicsPath())
      {
        // Closed curve through the contour with tension 0.35. Its bounds set the scan box and its
        // region marks lips pixels.
        gp.AddClosedCurve(lips, 0.35f);//form tight contour around lips
        bound = Rectangle.Truncate(gp.GetBounds());
        rgn = new Region(gp);
      }

      Region bottomLip = GetBottomLip(bmp, bound, rgn);//find region in lower lip
      // The statistics must be filled before the pixel loop, because TransformPixel reads the
      // static means that this call writes.
      GetValues(bmp, bottomLip, out minHue, out maxHue, out meanHue, out devHue, out minSat, out maxSat, out meanSat, out devSat, out minBr, out maxBr, out meanBr, out devBr, out hsl_R, out hsl_G, out hsl_B);

      rgn.Intersect(new Rectangle(Point.Empty, bmp.Size));
      Color plHsl, pixelHsl, hsl;
      pixelHsl = plHsl = Color.Empty;
      hsl = ToolHelper.RGBtoHSL(this.SelectedColor);
      // Shine threshold. With devBr 10, shine 10, minBr 100, meanBr 150 and maxBr 200, the range
      // is 10 × 0.1 × (1 + 0.333 + 0.2) = 1.53, giving threshold 198. At shine 200 the range is
      // 30.7, giving threshold 169. Higher shine therefore admits more pixels.
      float thresholdRange = devBr * (glitterScroll.Value / 100f);
      thresholdRange *= 1 + ((float)(maxBr - minBr) / (maxBr + minBr)) + Math.Max((float)(meanBr - minBr) / (meanBr + minBr), (float)(maxBr - meanBr) / (maxBr + meanBr));
      threshold = maxBr - (int)Math.Round(thresholdRange);
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      BitmapData pBack = backBmp.LockBits(new Rectangle(0, 0,
        backBmp.Width, backBmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
      // Despite its name, this holds bytes per pixel.
      int stride = pData.Stride / pData.Width;
      // Shine points keyed by position, ordered by PointComparer row by row. Each value is the
      // recolored pixel.
      SortedList lightsInside = new SortedList(new PointComparer());
      lightsArr = new int[bound.Width + 1, bound.Height + 1];
      int left = Math.Max(0, bound.Left);
      int top = Math.Max(0, bound.Top);
      int location = 0;
      int borderWidth = 1;

      byte* p = (byte*)pData.Scan0;
      byte* pBackground = (byte*)pBack.Scan0;

      // Both loops include bound.Right and bound.Bottom, which is why lightsArr is sized width + 1
      // by height + 1.
      for (int y = top; y <= bound.Bottom; y++)
      {
        for (int x = left; x <= bound.Right; x++)
        {
          // Marked before any skip, so pixels outside the region stay -1 in lightsArr.
          lightsArr[x - left, y - top] = -1;
          if (x < 0 || y < 0) continue;
          if (x >= bmp.Width || y >= bmp.Height || !rgn.IsVisible(x, y)) continue;
          // Outline pixels are blended by AntialiasBorder instead of being recolored directly.
          if (DrawHelper.IsOutlinePoint(rgn, x, y))
          {
            AntialiasBorder(p, pBackground, rgn, hsl, x, y, borderWidth, pData);
            continue;
          }

          location = x * stride + y * pData.Stride;
          pixelHsl = ToolHelper.RGBtoHSL(pBackground[location + 2], pBackground[location + 1], pBackground[location]);
          lightsArr[x - left, y - top] = pixelHsl.B;
          plHsl = TransformPixel(pixelHsl, hsl);
          // Pixels darker than the threshold are always written recolored.
          if (pixelHsl.B < threshold)
          {
            p[location + 2] = plHsl.R;
            p[location + 1] = plHsl.G;
            p[location] = plHsl.B;
            continue;
          }

          // GetNearPointLenght returns double.MaxValue for an empty list, and distinct integer
          // points are at least 1 apart, so every bright lower-lip pixel is collected here. Its
          // original color is left in bmp.
          if (bottomLip.IsVisible(x, y) && GetNearPointLenght(new Point(x, y), lightsInside) >= 1)
          {
            lightsInside.Add(new Point(x, y), plHsl);
            continue;
          }

          // Bright pixels outside the lower lip are recolored like the dark ones.
          p[location + 2] = plHsl.R;
          p[location + 1] = plHsl.G;
          p[location] = plHsl.B;

        }
      }

      // bmp must be unlocked before LightPixels3 locks it again.
      backBmp.UnlockBits(pBack);
      backBmp.Dispose();
      bmp.UnlockBits(pData);
      LightPixels3(bmp, rgn, bottomLip, bound, hsl, lightsInside);

      rgn.Dispose();
      bottomLip.Dispose();
      return true;
    }

    /// <summary>
    /// just colorizes lips
    /// </summary>
    /// <param name="bmp">picture to colorize lip contour on</param>
    /// <param name="lips">region of interesting lips(also delemiters of lower and upped ones)</param>
    /// <returns></returns>
    private unsafe bool ColorizeLips2(Bitmap bmp, PointF[] lips)
    {
      // Same guard as ColorizeLips: no image or a DontCare format returns false with the bitmap
      // unchanged.
      if (bmp == null || bmp.PixelFormat == PixelFormat.DontCare)
        return false;
      int hsl_B, hsl_G, hsl_R;
      Color plHsl, pixelHsl, hsl;
      Bitmap backBmp = bmp.Clone() as Bitmap;
      // The path is not wrapped in using because LightPixels4 still needs it after the pixel loop.
      // It is disposed at the end.
      GraphicsPath gp = new GraphicsPath();
      gp.AddClosedCurve(lips, 0.35f);
      Rectangle bound = Rectangle.Truncate(gp.GetBounds());

      Region rgn = new Region(gp);


      Region bottomLip = GetBottomLip(bmp, bound, rgn);//find region in lower lip
      // Fills the static lower-lip statistics that TransformPixel and the threshold below depend
      // on.
      GetValues(bmp, bottomLip, out minHue, out maxHue, out meanHue, out devHue, out minSat, out maxSat, out meanSat, out devSat, out minBr, out maxBr, out meanBr, out devBr, out hsl_R, out hsl_G, out hsl_B);

      // Clipping to the bitmap keeps the IsVisible checks inside the pixel buffer.
      rgn.Intersect(new Rectangle(Point.Empty, bmp.Size));

      pixelHsl = plHsl = Color.Empty;
      hsl = ToolHelper.RGBtoHSL(this.SelectedColor);
      // Same shine threshold formula as ColorizeLips. The glitter value lowers the cut-off as it
      // grows.
      float thresholdRange = devBr * (glitterScroll.Value / 100f);
      thresholdRange *= 1 + ((float)(maxBr - minBr) / (maxBr + minBr)) + Math.Max((float)(meanBr - minBr) / (meanBr + minBr), (float)(maxBr - meanBr) / (maxBr + meanBr));
      threshold = maxBr - (int)Math.Round(thresholdRange);
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      BitmapData pBack = backBmp.LockBits(new Rectangle(0, 0,
        backBmp.Width, backBmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
      int stride = pData.Stride / pData.Width;
      SortedList lightsInside = new SortedList(new PointComparer());
      lightsArr = new int[bound.Width + 1, bound.Height + 1];
      int left = Math.Max(0, bound.Left);
      int top = Math.Max(0, bound.Top);
      int location = 0;
      int borderWidth = 1;
      byte* p = (byte*)pData.Scan0;
      byte* pBackground = (byte*)pBack.Scan0;
      // Scans the lips bounding box, including its right and bottom edges, starting from row and
      // column 0 when the box extends past the image.
      for (int y = top; y <= bound.Bottom; y++)
      {
        for (int x = left; x <= bound.Right; x++)
        {
          lightsArr[x - left, y - top] = -1;
          if (x < 0 || y < 0) continue;
          if (x >= bmp.Width || y >= bmp.Height || !rgn.IsVisible(x, y)) continue;

          // Border pixels are blended with their surroundings and are not considered as shine
          // points.
          if (DrawHelper.IsOutlinePoint(rgn, x, y))
          {
            AntialiasBorder(p, pBackground, rgn, hsl, x, y, borderWidth, pData);
            continue;
          }

          location = x * stride + y * pData.Stride;
          pixelHsl = ToolHelper.RGBtoHSL(pBackground[location + 2], pBackground[location + 1], pBackground[location]);
          lightsArr[x - left, y - top] = pixelHsl.B;
          plHsl = TransformPixel(pixelHsl, hsl);

          // Unlike ColorizeLips, every interior pixel is recolored here. Shine is added later by
          // LightPixels4.
          p[location + 2] = plHsl.R;
          p[location + 1] = plHsl.G;
          p[location] = plHsl.B;

          //if pixel is shiny
          if (pixelHsl.B > threshold && bottomLip.IsVisible(x, y) && GetNearPointLenght(new Point(x, y), lightsInside) > 1)
          {
            lightsInside.Add(new Point(x, y), plHsl);
          }

        }
      }

      backBmp.UnlockBits(pBack);
      backBmp.Dispose();
      bmp.UnlockBits(pData);
      // bmp is unlocked first because LightPixels4 locks it again.
      LightPixels4(bmp, gp, bottomLip, bound, hsl, lightsInside);

      rgn.Dispose();
      bottomLip.Dispose();
      gp.Dispose();
      return true;
    }


    ///	<summary>
    ///	Light all lips and lipcontur points, find 'light source', darkning points.
    /// brighten regions are bounded by gp
    ///	</summary>
    ///	<param name="bmp"></param>
    ///	<param name="gp"></param>
    ///	<param name="rc"></param>
    ///	<param name="hsl"></param>
    ///	<param name="lights"></param>
    private unsafe void LightPixels4(Bitmap bmp, GraphicsPath gp, Region rgnBottomLip,
    Rectangle rc, Color hsl, SortedList lights)
    {
      // Transparent 32bpp layer that receives a radial gradient. Its alpha byte later measures how
      // much each pixel is brightened.
      Bitmap backLayer = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppArgb);//mask for glitter
      Region region = new Region(gp);
      PathGradientBrush pgb = new PathGradientBrush(gp);
      // The gradient peaks at the centroid of the shine points and fades to transparent at the
      // path edge.
      pgb.CenterPoint = FindLightSource(lights);
      pgb.SurroundColors = new Color[] { Color.Transparent };
      // Peak alpha is Intensivity × shine / 200. With intensity 125, shine 10 gives 6 and shine
      // 200 gives 125.
      pgb.CenterColor = Color.FromArgb(this.Intensivity* glitterScroll.Value / glitterScroll.Maximum, Color.Red);//add glitter intensivity

      using (Graphics g = Graphics.FromImage(backLayer))//fill backLayer with gradient brush
      {
        g.FillPath(pgb, gp);
      }
      GraphicsPath gpWide = gp.Clone() as GraphicsPath;
      // A widened copy of the path, 5 pixels thick, adds a band around the contour so the outline
      // is lit and made opaque too.
      DrawHelper.Widen(gpWide, new Pen(Color.White, 5.0f));
      pgb.Dispose();
      BitmapData pLips = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      BitmapData pGlitter = backLayer.LockBits(new Rectangle(0, 0, backLayer.Width,
        backLayer.Height), ImageLockMode.ReadWrite, backLayer.PixelFormat);
      rc = Rectangle.Truncate(DrawHelper.GetRegionBound(region));
      int rgn_location = 0;
      int stride = pLips.Stride / pLips.Width;
      Color pix = Color.Empty;
      Color glitter = Color.Empty;
      byte lightness = 0;
      byte* p = (byte*)pLips.Scan0;
      byte* pg = (byte*)pGlitter.Scan0;
      // Every pixel of the bitmap is visited, and the alpha byte at offset 3 is written, so the
      // bitmap must be 4 bytes per pixel, as Update's Format32bppArgb crop is.
      for (int y = 0; y < pLips.Height; y++)
      {
        for (int x = 0; x < pLips.Width; x++)
        {
          rgn_location = x * stride + pLips.Stride * y;
          if (region.IsVisible(x, y) || gpWide.IsVisible(x, y))
          {
            pix = ToolHelper.RGBtoHSL(p[rgn_location + 2], p[rgn_location + 1], p[rgn_location]);
            // With no shine points the pixel keeps its lightness, but it still gets the intensity
            // alpha.
            if (lights.Count == 0)//light only outline
            {
              lightness = pix.B;//do not light
            }
            else//light as well outline as glitter
              lightness = (byte)Math.Min(pix.B + (pg[rgn_location+3]>>1), 254);//mask glitter intensivity (byte range divided by two is enough to have giltter affects lightness)

            glitter = ToolHelper.HSLtoRGB(pix.R, pix.G, lightness);
            p[rgn_location] = glitter.B;
            p[rgn_location + 1] = glitter.G;
            p[rgn_location + 2] = glitter.R;
            // Lips and band pixels take the intensity as their alpha. All other pixels become
            // fully transparent, so only the lips show in the makeup.
            p[rgn_location + 3] = this.Intensivity;
          }
          else
          {
            p[rgn_location + 3] = 0;
          }
        }
      }
        bmp.UnlockBits(pLips);
        backLayer.UnlockBits(pGlitter);

        backLayer.Dispose();
        gpWide.Dispose();
    }

    /// <summary>
    /// Smallest Euclidean distance from pt to any key in lst, or double.MaxValue when lst is empty.
    /// Each call walks the whole list, so collecting n shine points costs on the order of n
    /// squared.
    /// </summary>
    private double GetNearPointLenght(Point pt, SortedList lst)
    {
      IDictionaryEnumerator dictEnumerator = lst.GetEnumerator();
      double distance = 0;
      double minn = double.MaxValue;
      Point pointInside = Point.Empty;

      while (dictEnumerator.MoveNext())
      {
        pointInside = (Point)dictEnumerator.Key;
        distance = Math.Sqrt((pointInside.X - pt.X) * (pointInside.X - pt.X) + (pointInside.Y - pt.Y) * (pointInside.Y - pt.Y));
        if (minn > distance)
          minn = distance;
      }

      return minn;
    }

    /// <summary>
    /// Kernel-weighted sum of lightness over a (2·borderWidth+1) square around (x, y). Pixels are
    /// addressed as 3 bytes each, the kernel is indexed [column][row], and no bounds are checked,
    /// so the window must lie inside the bitmap.
    /// </summary>
    private unsafe int GetSumLights(byte* p, int x, int y, int borderWidth, int[][] kernel, int stride)
    {
      Color hsl;
      int sum = 0;
      int location = 0;
      for (int ly = y - borderWidth; ly <= y + borderWidth; ly++)
      {
        for (int lx = x - borderWidth; lx <= x + borderWidth; lx++)
        {
          location = lx * 3 + ly * stride;
          hsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
          sum += hsl.B * kernel[lx - (x - borderWidth)][ly - (y - borderWidth)];
        }
      }
      return sum;
    }

    ///	<summary>
    ///	Light all lips and lipcontur points, find 'light source', darkning points
    ///	</summary>
    ///	<param name="bmp"></param>
    ///	<param name="rgn"></param>
    ///	<param name="rc"></param>
    ///	<param name="hsl"></param>
    ///	<param name="lights"></param>
    private unsafe void LightPixels3(Bitmap bmp, Region rgn, Region rgnBottomLip,
       Rectangle rc, Color hsl, SortedList lights)
    {
      // Nothing happens without shine points or when the chosen lightness is already 255, which
      // leaves no headroom.
      if (lights.Count == 0) return;
      int maxValue = 255;
      int hue = hsl.B;
      int check = maxValue - hue;
      if (check == 0)
        return;
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      Point light = FindLightSource(lights);
      int location = 0;
      // The loop bounds come from the region's own bound rather than the rc passed in.
      rc = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));

      int x = light.X;
      int y = light.Y;
      float length = 0;
      int tmpX = 0;
      int tmpY = 0;
      Color returnHsl = Color.Empty;
      Color rgb = Color.Empty;
      double lightness = 0;
      double divider = 0;
      Point pt = Point.Empty;
      byte* p = (byte*)pData.Scan0;
      // Logarithm base for the fall-off, log2 of the chosen lightness. For lightness 128 it is 7.
      double fak = Math.Log(hsl.B, 2);
      for (y = rc.Top; y < rc.Bottom; y++)
      {
        for (x = rc.Left; x < rc.Right; x++)
        {
          if (rgn.IsVisible(x, y))
          {
            pt = new Point(x, y);
            tmpX = light.X - x;
            tmpY = light.Y - y;
            length = (float)Math.Sqrt(tmpX * tmpX + tmpY * tmpY);

            // Pixels are addressed as 3 bytes each here.
            location = x * 3 + pData.Stride * y;
            if (lights.ContainsKey(pt))
            {
              // Shine points start from their stored recolored value, and other pixels start from
              // the current bitmap.
              returnHsl = ToolHelper.RGBtoHSL((Color)lights[pt]);
            }
            else
            {
              returnHsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
            }
            // Distance is floored at 2 so the logarithm below is positive and the divider is
            // finite.
            if (length < 2)
              length = 2;
            //set divider
            divider = length / Math.Log(length, lights.Contains(pt) ? fak / 4 : fak);
            lightness = check / divider;
            lightness = returnHsl.B + (int)Math.Round(lightness);
            // Any result outside 0 to 254 is replaced by 254.
            if (lightness < 0 || lightness > 254)
              lightness = 254;
            rgb = ToolHelper.HSLtoRGB(returnHsl.R, returnHsl.G, (byte)lightness);
            p[location] = rgb.B;
            p[location + 1] = rgb.G;
            p[location + 2] = rgb.R;


          }
        }
      }
      bmp.UnlockBits(pData);

      //bitmap containing all the points to be smoothen
      ArrayList rslts = new ArrayList();
      //working on each point from lights
      int upLight = int.MaxValue;
      int lowLight = int.MinValue;
      // For each shine point, finds the topmost and bottommost shine rows in its column and stores
      // their byte offsets once each.
      for (int i = 0; i < lights.Count; i++)
      {
        pt = (Point)lights.GetKey(i);
        upLight = int.MaxValue;
        lowLight = int.MinValue;
        for (y = rc.Top; y < rc.Bottom; y++)
        {
          if (lights.Contains(new Point(pt.X, y)))
          {
            if (upLight > y) upLight = y;
            if (y > lowLight) lowLight = y;
          }
        }
        if (!rslts.Contains(pt.X * 3 + pData.Stride * upLight))
          rslts.Add(pt.X * 3 + pData.Stride * upLight);
        if (!rslts.Contains(pt.X * 3 + pData.Stride * lowLight))
          rslts.Add(pt.X * 3 + pData.Stride * lowLight);
      }
    }

    /// <summary>
    /// Edge enhancement over a 24bpp view. For each byte, it takes the largest absolute difference
    /// across the two diagonals, the vertical and the horizontal neighbours of the same channel in
    /// the untouched copy. That value replaces the byte when it beats both nThreshold and the
    /// current value. For example, with threshold 30, a vertical difference of 50 raises a byte of
    /// 40 to 50.
    /// </summary>
    internal static unsafe bool EdgeEnhance(Bitmap b, Region rgn, byte nThreshold)
    {
      Bitmap backBmp = (Bitmap)b.Clone();
      BitmapData bData = b.LockBits(new Rectangle(0, 0, b.Width, b.Height),
        ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
      BitmapData bBack = backBmp.LockBits(new Rectangle(0, 0, b.Width, b.Height),
          ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
      int nOff = bData.Stride;
      IntPtr Scan0 = bData.Scan0;
      IntPtr SrcScan0 = bBack.Scan0;

      byte* p = (byte*)(void*)Scan0;
      byte* pSrc = (byte*)(void*)SrcScan0;
      int nPixel;
      // Padding bytes at the end of each row, skipped together with the last pixel when moving to
      // the next row.
      int nStride = nOff - b.Width * 3;
      int nPixelMax = b.Width * 3 - 3;
      int nPixelMx = 0;
      int nPixelMy = 0;

      // The first row is skipped, and each row skips its first pixel, so every neighbour read
      // stays inside the image.
      p += nOff;
      pSrc += nOff;
      for (int y = 1; y < b.Height - 1; ++y)
      {
        p += 3;
        pSrc += 3;
        // The loop counts bytes, and ±3 reaches the same channel in the adjacent pixel. This
        // covers pixels 1 through width − 2.
        for (int x = 3; x < nPixelMax; ++x)
        {
          nPixel = Math.Abs(*(pSrc - nOff + 3) - *(pSrc + nOff - 3));
          nPixelMy = Math.Abs(*(pSrc + nOff + 3) - *(pSrc - nOff - 3));
          if (nPixelMy > nPixel)
            nPixel = nPixelMy;
          nPixelMx = Math.Abs(*(pSrc - nOff) - pSrc[nOff]);
          if (nPixelMx > nPixel)
            nPixel = nPixelMx;
          nPixelMx = Math.Abs(*(pSrc + 3) - *(pSrc - 3));
          if (nPixelMx > nPixel)
            nPixel = nPixelMx;

          if (nPixel > nThreshold && nPixel > *p)
          {
            *p = (byte)Math.Max(*p, nPixel);
          }
          ++p;
          ++pSrc;
        }
        p += nStride + 3;
        pSrc += nStride + 3;
      }
      b.UnlockBits(bData);
      backBmp.UnlockBits(bBack);
      backBmp.Dispose();
      return true;
    }


    ///	<summary>
    ///	Smart filter on RGB basis
    ///	</summary>
    ///	<param name="bmp"></param>
    ///	<param name="rgn">free-access region</param>
    ///	<param name="lst">contains indexes in the 1-D array of the pixels potentialy needed to be blured</param>
    ///	<param name="kernel"></param>
    ///	<param name="factor"></param>
    internal static unsafe void SmartFilterImageRGB(Bitmap bmp, Region rgn,
    ArrayList lst, int[][] kernel, int factor)
    {
      // Blurs the 3 by 3 neighbourhood of each listed byte offset, reading from an untouched copy.
      // A neighbour is changed only when it is inside rgn, not on the one-pixel outline border,
      // inside the bitmap, and its stored lightness in lightsArr is at least meanBr − devBr. It
      // therefore relies on the arrays and statistics of the last colorize call.
      Bitmap backBmp = bmp.Clone() as Bitmap;
      BitmapData bData = backBmp.LockBits(new Rectangle(0, 0, backBmp.Width, backBmp.Height),
        ImageLockMode.ReadWrite, backBmp.PixelFormat);
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      Rectangle rc = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));
      int x = 0;
      int y = 0;
      int r = 0;
      int g = 0;
      int b = 0;
      int rt = 0;
      Color pix, hsl;
      pix = hsl = Color.Empty;
      int curWeight = 0;
      int stride = pData.Stride / pData.Width;
      int factorOld = factor;
      byte* p = (byte*)pData.Scan0;
      byte* pBack = (byte*)bData.Scan0;
      //iterate the list of points to be filtered
      for (int i = 0; i < lst.Count; i++)
      {
        rt = Convert.ToInt32(lst[i]);
        // Decodes an offset back to a pixel position assuming 3 bytes per pixel: row = offset /
        // stride, column = remainder / 3.
        y = rt / pData.Stride;
        x = rt % pData.Stride / 3;
        if (rgn.IsVisible(x, y))
        {
          for (int lY = y - 1; lY <= y + 1; lY++)
          {
            for (int lX = x - 1; lX <= x + 1; lX++)
            {
              //if this is a visible pixel and not glitter 
              if (rgn.IsVisible(lX, lY) && !IsPointInOutlineBorder(rgn, lX, lY, 1) && lY >= 0 && lX >= 0 && lY < pData.Height && lX < pData.Width
                && lightsArr[lX - rc.Left, lY - rc.Top] >= meanBr - devBr)
              {
                b = g = r = 0;
                factor = factorOld;
                for (int lly = lY - 1; lly <= lY + 1; lly++)
                {
                  for (int llx = lX - 1; llx <= lX + 1; llx++)
                  {
                    // Taps outside the bitmap are dropped from the divisor, so edge pixels still
                    // average correctly.
                    curWeight = kernel[llx - lX + 1][lly - lY + 1];
                    if (llx < 0 || lly < 0 || llx >= pData.Width || lly >= pData.Height)
                    {
                      factor -= curWeight;
                      continue;
                    }
                    rt = llx * stride + pData.Stride * lly;
                    if (lst.Contains(rt))//give more influence to the points what stored in list
                    {
                      // Listed pixels count triple. A weight-1 tap in the list makes the 13-weight
                      // kernel divide by 15.
                      curWeight *= 3;
                      factor += curWeight - kernel[llx - lX + 1][lly - lY + 1];
                    }
                    b += pBack[rt + 2] * curWeight;
                    g += pBack[rt + 1] * curWeight;
                    r += pBack[rt] * curWeight;
                  }
                }
                // Clamping to 0 to 255 keeps the byte cast from wrapping.
                b = Math.Max(0, Math.Min(b / factor, 255));
                g = Math.Max(0, Math.Min(g / factor, 255));
                r = Math.Max(0, Math.Min(r / factor, 255));
                rt = lX * stride + pData.Stride * lY;
                p[rt + 2] = (byte)b;
                p[rt + 1] = (byte)g;
                p[rt] = (byte)r;
              }

            }
          }

        }
      }
      backBmp.UnlockBits(bData);
      bmp.UnlockBits(pData);
      backBmp.Dispose();
    }

    private unsafe void LightPixels2(Bitmap bmp, Region rgn, Region rgnBottomLip,
      Rectangle rc, Color hsl, SortedList lights)
    {
      // Brightens every region pixel by distance from the shine centroid, then smooths the shine
      // points and their neighbours. It does nothing without shine points.
      if (lights.Count == 0) return;
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      Point light = FindLightSource(lights);
      int location = 0;
      int x = light.X;
      int y = light.Y;
      rc = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));
      float length = 0;
      int tmpX = 0;
      int tmpY = 0;
      Color returnHsl = Color.Empty;
      Color rgb = Color.Empty;
      double lightness = 0;
      Point pt = Point.Empty;
      double divider = 0;
      // Smoothing kernel with weights summing to 13, matching factor.
      int[][] kernel = new int[][] { new int[] { 1, 2, 1 }, new int[] { 2, 1, 2 }, new int[] { 1, 2, 1 } };
      int factor = 13;
      byte* p = (byte*)pData.Scan0;
      int check = 255 - hsl.B;

      for (y = rc.Top; y < rc.Bottom; y++)
      {
        for (x = rc.Left; x < rc.Right; x++)
        {
          if (rgn.IsVisible(x, y))
          {
            pt = new Point(x, y);
            tmpX = light.X - x;
            tmpY = light.Y - y;
            length = (float)Math.Sqrt(tmpX * tmpX + tmpY * tmpY);

            location = x * 3 + pData.Stride * y;
            if (lights.ContainsKey(pt))
            {
              returnHsl = ToolHelper.RGBtoHSL((Color)lights[pt]);
            }
            else
            {
              returnHsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
            }
            // The light source pixel itself goes to 254.
            if (length == 0) lightness = 254;
            else
            {
              // Fall-off with log base 1.5. At distance 10 the divider is 1.76, so with chosen
              // lightness 128 the gain is 72. At distance 1 the log is 0, the divider is infinite
              // and the gain is 0.
              divider = length / Math.Log(length, 1.5);
              lightness = check / divider;
              lightness = returnHsl.B + (int)lightness;
            }
            if (lightness < 0 || lightness > 254)
              lightness = 254;
            // A pixel is never made darker than its original lightness.
            if (lightness < returnHsl.B)
              lightness = returnHsl.B;
            rgb = ToolHelper.HSLtoRGB(returnHsl.R, returnHsl.G, (byte)lightness);
            p[location] = rgb.B;
            p[location + 1] = rgb.G;
            p[location + 2] = rgb.R;
          }
        }
      }
      bmp.UnlockBits(pData);

      //bitmap containing all the points to be smoothen
      ArrayList rslts = new ArrayList();
      //working on each point from lights
      for (int i = 0; i < lights.Count; i++)
      {
        pt = (Point)lights.GetKey(i);
        // First pass: smooth around the shine points themselves.
        if (rgn.IsVisible(pt))
          rslts.Add(pt.X * 3 + pData.Stride * pt.Y);
      }

      //smoothen all points round light source in lips
      SmartFilterImageLights(bmp, rgn, rslts, kernel, factor);

      //bitmap containing all the points to be smoothen
      rslts.Clear();
      //working on each point from lights
      for (int i = 0; i < lights.Count; i++)
      {
        // Second pass: collect the eight neighbours of each shine point once each, excluding
        // outline-border pixels, and smooth around those.
        pt = (Point)lights.GetKey(i);//point to filter around
        //save all points around pt
        for (y = pt.Y - 1; y <= pt.Y + 1; y++)
        {
          for (x = pt.X - 1; x <= pt.X + 1; x++)
          {

            if (pt.X != x || pt.Y != y)
            {
              location = x * 3 + pData.Stride * y;
              if (rgn.IsVisible(x, y) && !rslts.Contains(location) && !IsPointInOutlineBorder(rgn, x, y, 1))
                rslts.Add(location);
            }
          }
        }
      }

      //smoothing all the points around maded glitter
      SmartFilterImageLights(bmp, rgn, rslts, kernel, factor);
    }




    #region filtering
    ///	<summary>
    ///	32bpp filter
    ///	</summary>
    ///	<param name="bmp"></param>
    ///	<param name="rgn"></param>
    ///	<param name="kernel"></param>
    ///	<param name="factor"></param>
    internal static unsafe void FilterImageRGB(Bitmap bmp, Region rgn, int[][] kernel, int factor)
    {
      // Plain 3 by 3 convolution of the region interior from an untouched copy, addressing 3 bytes
      // per pixel. The byte cast keeps only the low 8 bits, so factor should be at least the
      // kernel's sum.
      Bitmap backBmp = bmp.Clone() as Bitmap;
      BitmapData bData = backBmp.LockBits(new Rectangle(0, 0, backBmp.Width, backBmp.Height),
        ImageLockMode.ReadWrite, backBmp.PixelFormat);
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      Rectangle rc = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));
      int x = 0;
      int y = 0;
      int r = 0;
      int g = 0;
      int b = 0;
      int rt = 0;
      Color pix, hsl;
      pix = hsl = Color.Empty;

      byte* p = (byte*)pData.Scan0;
      byte* pBack = (byte*)bData.Scan0;
      for (y = rc.Top; y < rc.Bottom; y++)
      {
        for (x = rc.Left; x < rc.Right; x++)
        {
          if (rgn.IsVisible(x, y) && !IsPointInOutlineBorder(rgn, x, y, 1))
          {
            r = g = b = 0;
            for (int ny = y - 1; ny <= y + 1; ny++)
            {
              for (int nx = x - 1; nx <= x + 1; nx++)
              {
                rt = nx * 3 + pData.Stride * ny;
                b += (pBack[rt + 2] * kernel[nx - x + 1][ny - y + 1]);
                g += (pBack[rt + 1] * kernel[nx - x + 1][ny - y + 1]);
                r += (pBack[rt] * kernel[nx - x + 1][ny - y + 1]);
              }
            }
            b /= factor;
            g /= factor;
            r /= factor;
            rt = x * 3 + pData.Stride * y;
            p[rt + 2] = (byte)b;
            p[rt + 1] = (byte)g;
            p[rt] = (byte)r;
          }
        }
      }
      backBmp.UnlockBits(bData);
      bmp.UnlockBits(pData);
      backBmp.Dispose();

    }

    /// <summary>
    /// Like FilterImageRGB, but only lightness is averaged. Each pixel keeps its own hue and
    /// saturation and takes the kernel-weighted mean lightness of its 3 by 3 window.
    /// </summary>
    internal static unsafe void FilterImageLights(Bitmap bmp, Region rgn, int[][] kernel, int factor)
    {
      Bitmap backBmp = bmp.Clone() as Bitmap;
      BitmapData bData = backBmp.LockBits(new Rectangle(0, 0, backBmp.Width, backBmp.Height),
        ImageLockMode.ReadWrite, backBmp.PixelFormat);
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      Rectangle rc = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));
      int x = 0;
      int y = 0;
      int l = 0;
      int loc = 0;
      Color pix, hsl;
      pix = hsl = Color.Empty;

      byte* p = (byte*)pData.Scan0;
      byte* pBack = (byte*)bData.Scan0;
      for (y = rc.Top; y < rc.Bottom; y++)
      {
        for (x = rc.Left; x < rc.Right; x++)
        {
          if (rgn.IsVisible(x, y) && !IsPointInOutlineBorder(rgn, x, y, 1))
          {
            l = 0;
            for (int ny = y - 1; ny <= y + 1; ny++)
            {
              for (int nx = x - 1; nx <= x + 1; nx++)
              {
                loc = nx * 3 + pData.Stride * ny;
                hsl = ToolHelper.RGBtoHSL(pBack[loc + 2], pBack[loc + 1], pBack[loc]);
                l += hsl.B * kernel[nx - x + 1][ny - y + 1];
              }
            }
            l /= factor;
            loc = x * 3 + pData.Stride * y;
            hsl = ToolHelper.RGBtoHSL(pBack[loc + 2], pBack[loc + 1], pBack[loc]);
            pix = ToolHelper.HSLtoRGB(hsl.R, hsl.G, (byte)l);
            p[loc + 2] = pix.R;
            p[loc + 1] = pix.G;
            p[loc] = pix.B;
          }
        }
      }
      backBmp.UnlockBits(bData);
      bmp.UnlockBits(pData);
      backBmp.Dispose();
    }

    ///	<summary>
    ///	Smart filter, processing only the points in the list
    ///	</summary>
    ///	<param name="bmp"></param>
    ///	<param name="rgn"></param>
    ///	<param name="lst"></param>
    ///	<param name="kernel"></param>
    ///	<param name="factor"></param>
    internal static unsafe void SmartFilterImageLights(Bitmap bmp, Region rgn, ArrayList lst,
        int[][] kernel, int factor)
    {

      // Smooths lightness only around listed offsets. Neighbours that are themselves in the list
      // are left unchanged, and listed pixels weigh triple in the averages of the others. Each
      // Contains call is a linear scan of the list.
      Bitmap backBmp = bmp.Clone() as Bitmap;
      BitmapData bData = backBmp.LockBits(new Rectangle(0, 0, backBmp.Width, backBmp.Height),
        ImageLockMode.ReadWrite, backBmp.PixelFormat);
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      int x = 0;
      int y = 0;
      int l = 0;
      int loc = 0;
      Color pix, hsl;
      pix = hsl = Color.Empty;
      int tmp = 0;
      int factorSum = factor;

      byte* p = (byte*)pData.Scan0;
      byte* pBack = (byte*)bData.Scan0;
      for (int m = 0; m < lst.Count; m++)
      {
        loc = Convert.ToInt32(lst[m]);
        y = loc / pData.Stride;
        x = loc % pData.Stride / 3;
        if (rgn.IsVisible(x, y))
        {
          for (int my = y - 1; my <= y + 1; my++)
          {
            for (int mx = x - 1; mx <= x + 1; mx++)
            {
              if (rgn.IsVisible(mx, my))
              {
                loc = mx * 3 + pData.Stride * my;
                // loc is reused for the neighbour offset, and the list membership test decides
                // whether this pixel is written.
                if (!lst.Contains(loc))
                {
                  l = 0;
                  factorSum = factor;
                  for (int ny = my - 1; ny <= my + 1; ny++)
                  {
                    for (int nx = mx - 1; nx <= mx + 1; nx++)
                    {
                      loc = nx * 3 + pData.Stride * ny;
                      hsl = ToolHelper.RGBtoHSL(pBack[loc + 2], pBack[loc + 1], pBack[loc]);
                      tmp = kernel[nx - mx + 1][ny - my + 1];
                      if (lst.Contains(loc))//give more influence to the points what stored in list
                      {
                        tmp *= 3;
                        factorSum += (tmp - kernel[nx - mx + 1][ny - my + 1]);
                      }
                      l += hsl.B * tmp;
                    }
                  }
                  // The divisor grows by 2 for each listed tap of weight 1 and by 4 for each of
                  // weight 2, keeping the mean in range.
                  l /= factorSum;
                  loc = mx * 3 + pData.Stride * my;
                  hsl = ToolHelper.RGBtoHSL(pBack[loc + 2], pBack[loc + 1], pBack[loc]);
                  pix = ToolHelper.HSLtoRGB(hsl.R, hsl.G, (byte)l);
                  p[loc + 2] = pix.R;
                  p[loc + 1] = pix.G;
                  p[loc] = pix.B;
                }
              }
            }
          }
        }
      }
      backBmp.UnlockBits(bData);
      bmp.UnlockBits(pData);
      backBmp.Dispose();
    }
    #endregion
    #region light source

    ///	<summary>
    ///	
    ///	</summary>
    ///	<param name="lights">bright points to calculate light source from</param>
    ///	<returns></returns>
    internal Point FindLightSource(SortedList lights)
    {
      // Empty input gives Point.Empty.
      if (lights.Count == 0) return Point.Empty;

      // At zero shine the source is placed at int.MaxValue in both axes, far from any pixel.
      if (glitterScroll.Value == 0) return new Point(int.MaxValue, int.MaxValue);
      IDictionaryEnumerator idictEnumerator = lights.GetEnumerator();
      Point returnPoint = Point.Empty;

      while (idictEnumerator.MoveNext())
      {
        Point location = (Point)idictEnumerator.Key;
        returnPoint.X += location.X;
        returnPoint.Y += location.Y;
      }
      // Integer centroid of the shine points. Points (10, 20) and (14, 22) give (12, 21).
      returnPoint.X /= lights.Count;
      returnPoint.Y /= lights.Count;
      return returnPoint;
    }

    ///	<summary>
    ///	
    ///	</summary>
    ///	<param name="rgn"></param>
    ///	<param name="frc">rectangle in the center of the lips</param>
    ///	<param name="lights"></param>
    ///	<param name="R">parameter were used for counting the light source maximal heat</param>
    ///	<param name="Cx">center point x</param>
    ///	<param name="Cy">center point y</param>
    ///	<returns>
    ///	the maximal hit in the matrix
    ///	</returns>
    internal int FindLightSource(Region rgn, Rectangle frc, SortedList lights,
       int R, out int Cx, out int Cy)
    {
      // Builds a heat matrix padded by R on every side. Around each shine point inside frc and
      // rgn, it stamps a circle of radius R with the midpoint algorithm, adding the point's
      // lightness. It then returns the hottest cell in the right half of the unpadded area, with
      // Cx and Cy as that cell minus R.
      int width = 0;
      int height = 0;
      int y = 0;
      int x = 0;
      int[,] hotMatrix = new int[frc.Height + 2 * R, frc.Width + 2 * R];
      Point pt = Point.Empty;
      for (y = frc.Top; y < frc.Bottom; y++)
      {
        for (x = frc.Left; x < frc.Right; x++)
        {
          pt = new Point(x, y);
          if (rgn.IsVisible(x, y) && lights.ContainsKey(pt))
          {
            Color hsl = ToolHelper.RGBtoHSL((Color)lights[pt]);
            width = 0;
            height = R;
            // Midpoint circle decision value. For R = 2 it starts at −1 and plots offsets (0, 2)
            // and (1, 2) with their eight-fold reflections before width passes height.
            int decrision = 3 - 2 * R;
            int hueLight = hsl.B;
            while (width <= height)
            {
              // Each statement plots one octant reflection. The padding of R keeps every index
              // inside the matrix.
              hotMatrix[R + y + height - frc.Top, R + x + width - frc.Left] += hueLight;
              hotMatrix[R + y + width - frc.Top, R + x + height - frc.Left] += hueLight;
              hotMatrix[R + y - width - frc.Top, R + x + height - frc.Left] += hueLight;
              hotMatrix[R + y - height - frc.Top, R + x + width - frc.Left] += hueLight;
              hotMatrix[R + y - height - frc.Top, R + x - width - frc.Left] += hueLight;
              hotMatrix[R + y - width - frc.Top, R + x - height - frc.Left] += hueLight;
              hotMatrix[R + y + width - frc.Top, R + x - height - frc.Left] += hueLight;
              hotMatrix[R + y + height - frc.Top, R + x - width - frc.Left] += hueLight;

              if (decrision < 0)
              {
                decrision += (4 * width + 6);
              }
              else
              {
                decrision += (4 * (width - height) + 10);
                height--;
              }
              width++;
            }
          }
        }
      }

      //find maxheat pointis
      int maxHeat = hotMatrix[frc.Height - 1, frc.Width - 1];
      height = 0;
      for (; height < frc.Height; height++)
      {
        width = frc.Width / 2;
        for (; width < frc.Width; width++)
        {
          //return value is maximal and for the equal values minimal by x and y
          if (hotMatrix[height, width] > maxHeat)
          {
            maxHeat = hotMatrix[height, width];
            //both for convenient mouse point convertation
            y = height;
            x = width;

          }
        }
      }
      // If no cell beats the starting value, x and y still hold frc.Right and frc.Bottom from the
      // earlier loops.
      Cx = x - R;
      Cy = y - R;
      return maxHeat;
    }

    /// <summary>
    /// Writes each shine point as white and records its eight neighbours once in pointsHash. Each
    /// neighbour gets a colour built from the shine colour's hue and saturation and the current
    /// lum. Afterwards it smooths lightness around each recorded neighbour in place, using the
    /// stored colours where present. Pixels are addressed as 3 bytes each, and no bounds are
    /// checked.
    /// </summary>
    private unsafe void LightPixels(byte* p, byte* pBack, Color hsl,
     SortedList lights, int stride)
    {
      int location = 0;
      int borderWidth = 1;
      int lum = 0;
      int divider = 13;
      Color pix = Color.Empty;
      Color returnHsl = Color.Empty;
      Point pt = Point.Empty;
      int[][] kernel;
      Hashtable pointsHash = new Hashtable();
      kernel = new int[][] { new int[] { 1, 2, 1 }, new int[] { 2, 1, 2 }, new int[] { 1, 2, 1 } };
      IDictionaryEnumerator ide = lights.GetEnumerator();
      //finding neighbour points around light sourses
      while (ide.MoveNext())
      {
        pt = (Point)ide.Key;
        pix = (Color)ide.Value;
        location = pt.X * 3 + stride * pt.Y;
        p[location + 2] = 255;
        p[location + 1] = 255;
        p[location] = 255;
        for (int lY = pt.Y - borderWidth; lY <= pt.Y + borderWidth; lY++)
        {
          for (int lX = pt.X - borderWidth; lX <= pt.X + borderWidth; lX++)
          {
            if (lX == pt.X && lY == pt.Y) continue;
            location = lX * 3 + lY * stride;
            lum /= divider;
            if (!pointsHash.Contains(location))
            {
              returnHsl = ToolHelper.RGBtoHSL(pix);
              pix = ToolHelper.HSLtoRGB(returnHsl.R, returnHsl.G, (byte)lum);
              pointsHash.Add(location, pix);
            }
          }
        }
      }

      //light neighbour around
      kernel = new int[][] { new int[] { 1, 2, 1 }, new int[] { 2, 1, 2 }, new int[] { 1, 2, 1 } };
      divider = 13;
      ide = pointsHash.GetEnumerator();
      while (ide.MoveNext())
      {
        location = (int)ide.Key;
        pix = (Color)ide.Value;
        int yLoc = location / stride;
        int xLoc = location % stride / 3;

        for (int lY = yLoc - borderWidth; lY <= yLoc + borderWidth; lY++)
        {
          for (int lX = xLoc - borderWidth; lX <= xLoc + borderWidth; lX++)
          {
            // Each pixel in the window gets the 13-weighted mean lightness of its own 3 by 3
            // neighbourhood. Writes go straight to p, so later windows read values already
            // changed.
            lum = 0;
            for (int llY = lY - borderWidth; llY <= lY + borderWidth; llY++)
            {
              for (int llX = lX - borderWidth; llX <= lX + borderWidth; llX++)
              {
                location = llX * 3 + stride * llY;
                if (pointsHash.ContainsKey(location))
                  returnHsl = ToolHelper.RGBtoHSL((Color)pointsHash[location]);
                else returnHsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
                lum += returnHsl.B * kernel[llX - (lX - borderWidth)][llY - (lY - borderWidth)];
              }
            }
            lum /= divider;
            location = lX * 3 + stride * lY;
            if (pointsHash.ContainsKey(location))
              returnHsl = ToolHelper.RGBtoHSL((Color)pointsHash[location]);
            else returnHsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
            pix = ToolHelper.HSLtoRGB(returnHsl.R, returnHsl.G, (byte)lum);
            p[location + 2] = pix.R;
            p[location + 1] = pix.G;
            p[location] = pix.B;
          }
        }
      }
    }

    #endregion

    #region colorize
    /// <summary>
    /// Blends the (2·borderWidth+1) square around an outline pixel. Each target pixel becomes the
    /// plain average of its own window, where taps inside rgn contribute their recolored value and
    /// taps outside contribute the original. The blend therefore also reaches pixels just outside
    /// the region.
    /// </summary>
    private static unsafe void AntialiasBorder(byte* p, byte* pBack, Region rgn,
       Color hsl, int x, int y, int borderWidth, BitmapData bData)
    {
      int r = 0, g = 0, b = 0;
      int location = 0;
      Color backHsl = Color.Empty;
      Color pix = Color.Empty;
      int divider = 0;
      int stride = bData.Stride / bData.Width;
      for (int lY = y - borderWidth; lY <= y + borderWidth; lY++)
      {
        for (int lX = x - borderWidth; lX <= x + borderWidth; lX++)
        {
          // Positions outside the bitmap are skipped, both as targets and as taps. At an image
          // corner with borderWidth 1, only 4 of 9 taps are counted.
          if (lY < 0 || lX < 0 || lX >= bData.Width || lY >= bData.Height) continue;
          for (int llY = lY - borderWidth; llY <= lY + borderWidth; llY++)
          {
            for (int llX = lX - borderWidth; llX <= lX + borderWidth; llX++)
            {
              if (llY < 0 || llX < 0 || llX >= bData.Width || llY >= bData.Height) continue;
              location = llX * stride + llY * bData.Stride;
              divider++;//count pixels taken into the average
              if (rgn.IsVisible(llX, llY))
              {
                backHsl = ToolHelper.RGBtoHSL(pBack[location + 2], pBack[location + 1], pBack[location]);
                pix = TransformPixel(backHsl, hsl);
                r += pix.R;
                g += pix.G;
                b += pix.B;
              }
              else
              {
                r += pBack[location + 2];
                g += pBack[location + 1];
                b += pBack[location];
              }
            }
          }
          location = lX * stride + lY * bData.Stride;//location of current pixel
          p[location + 2] = (byte)(r / divider);
          p[location + 1] = (byte)(g / divider);
          p[location] = (byte)(b / divider);
          // The sums and counter are reset for the next target pixel.
          r = g = b = divider = 0;
        }
      }
    }

    /// <summary>
    /// True only for an outline point with some outside pixel in its window at Chebyshev distance
    /// of at least borderWidth. With borderWidth 1, any outside neighbour qualifies.
    /// </summary>
    private static bool IsPointInOutlineBorder(Region rgn, float x, float y, int borderWidth)
    {
      double dist = 0;
      double maxDist = 0;
      if (DrawHelper.IsOutlinePoint(rgn, x, y))
      {
        maxDist = 0;
        for (float loy = y - borderWidth; loy <= y + borderWidth; loy++)
        {
          for (float lox = x - borderWidth; lox <= x + borderWidth; lox++)
          {
            if (!rgn.IsVisible(lox, loy))
            {
              dist = Math.Max(Math.Abs(x - lox), Math.Abs(y - loy));
              if (dist > maxDist)
                maxDist = dist;
            }
          }
        }
        if (maxDist >= borderWidth)
          return true;
      }
      else
      {
        return false;
      }
      return false;
    }

    /// <summary>
    /// Moves a pixel's HSL by the difference between the chosen color and the lower-lip means, so
    /// the lip texture survives recoloring. For example, with means (240, 100, 90), target (200,
    /// 150, 130) and pixel (10, 120, 100), the hue −30 wraps through the byte cast to 226,
    /// saturation becomes 170 and lightness 140.
    /// </summary>
    private static Color TransformPixel(Color pHsl, Color hsl)
    {
      int rHue;
      // The means use the shifted hue scale. Above 255, most lower-lip hues were at or below 128,
      // and a second formula is used.
      if (meanHue <= 255)
        rHue = pHsl.R - meanHue + hsl.R;
      else
        rHue = meanHue - pHsl.R - 255 + hsl.R;
      int rSat = pHsl.G - meanSat + hsl.G;
      int rBr = pHsl.B - meanBr + hsl.B;
      // Saturation above 255 is reflected (300 becomes 210), and saturation below 0 has 255 added
      // (−20 becomes 235).
      if (rSat > 255)
        rSat = 510 - rSat;
      if (rSat < 0)
        rSat += 255;
      // Lightness is clamped to the 0 to 255 range.
      if (rBr > 255)
        rBr = 255;
      if (rBr < 0)
        rBr = 0;
      return ToolHelper.HSLtoRGB((byte)rHue, (byte)rSat, (byte)rBr);
    }

    ///	<summary>
    ///	First hue is examined: calculate mean, dev, max, min values for hue, sat and lum
    ///	</summary>
    ///	<param name="bmp"></param>
    ///	<param name="rgn"></param>
    ///	<param name="minHue">Min hue</param>
    ///	<param name="maxHue">Max hue</param>
    ///	<param name="meanHue">Mean hue</param>
    ///	<param name="devHue">Hue dispersion (mean deviation)</param>
    ///	<param name="minSat"></param>
    ///	<param name="maxSat"></param>
    ///	<param name="meanSat"></param>
    ///	<param name="devSat"></param>
    ///	<param name="minBr"></param>
    ///	<param name="maxBr"></param>
    ///	<param name="meanBr"></param>
    ///	<param name="devBr"></param>
    ///	<param name="meanRed"></param>
    ///	<param name="meanGreen"></param>
    ///	<param name="meanBlue"></param>
    ///	<returns></returns>
    private unsafe bool GetValues(Bitmap bmp, Region rgn, out int minHue,
    out int maxHue, out int meanHue,
    out int devHue, out int minSat, out int maxSat, out int meanSat,
    out int devSat, out int minBr, out int maxBr, out int meanBr, out int devBr,
    out int meanRed, out int meanGreen, out int meanBlue)
    {
      // Outputs are set first, so every out parameter has a value even when the method returns
      // false.
      maxHue = meanHue = 0;
      minHue = Int32.MaxValue;
      minSat = Int32.MaxValue;
      maxSat = 0;
      meanSat = 0;
      devSat = 0;
      minBr = Int32.MaxValue;
      maxBr = 0;
      meanBr = 0;
      devBr = 0;
      meanRed = meanGreen = meanBlue = 0;
      devHue = 0;
      if (bmp == null || bmp.PixelFormat == PixelFormat.DontCare)
        return false;
      Rectangle rc = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));
      int light = 0;
      BitmapData pData = bmp.LockBits(new Rectangle(0, 0, bmp.Width,
              bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
      int location = 0;
      int num = 0;
      int stride = pData.Stride / pData.Width;
      byte* p = (byte*)pData.Scan0;
      Color hsl;
      // The variable named x walks rows and y walks columns, which is why IsVisible takes (y, x)
      // and the offset multiplies x by the stride.
      for (int x = rc.Top; x < rc.Bottom; x++)
      {
        for (int y = rc.Left; y < rc.Right; y++)
        {
          if (rgn.IsVisible(y, x))
          {
            num++;
            location = y * stride + x * pData.Stride;
            {
              meanRed += p[location + 2];
              meanGreen += p[location + 1];
              meanBlue += p[location];
            }
            hsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
            // Hue above 128 is kept as is, and hue at or below 128 is moved up by 255, so min, max
            // and mean work on one continuous range.
            if (hsl.R > 128)
            {
              if (hsl.R > maxHue)
                maxHue = hsl.R;
              if (hsl.R < minHue)
                minHue = hsl.R;
              light = hsl.R;
            }
            else
            {
              light = hsl.R + 255;
              if (light > maxHue)
                maxHue = light;
              if (light < minHue)
                minHue = light;
            }
            meanHue += light;
            if (hsl.G > maxSat)
              maxSat = hsl.G;
            if (hsl.G < minSat)
              minSat = hsl.G;
            meanSat += hsl.G;
            if (hsl.B > maxBr)
              maxBr = hsl.B;
            if (hsl.B < minBr)
              minBr = hsl.B;
            meanBr += hsl.B;
          }
        }
      }
      // Integer means over the num region pixels.
      meanHue /= num;
      meanSat /= num;
      meanBr /= num;

      meanRed /= num;
      meanGreen /= num;
      meanBlue /= num;
      // The second pass sums absolute distances from the means, so each dev value is the mean
      // absolute deviation and not a standard deviation.
      for (int x = rc.Top; x < rc.Bottom; x++)
      {
        for (int y = rc.Left; y < rc.Right; y++)
        {
          if (rgn.IsVisible(y, x))
          {
            location = y * stride + x * pData.Stride;
            hsl = ToolHelper.RGBtoHSL(p[location + 2], p[location + 1], p[location]);
            // Uses the same 128 split as the first pass, so each deviation is measured on the
            // shifted scale.
            if (hsl.R > 128)
              devHue += Math.Abs(meanHue - hsl.R);
            else
              devHue += Math.Abs(meanHue - hsl.R - 255);
            devSat += Math.Abs(meanSat - hsl.G);
            devBr += Math.Abs(meanBr - hsl.B);
          }
        }
      }
      devHue /= num;
      devSat /= num;
      devBr /= num;
      if (Int32.MaxValue == minHue) minHue = 0;
      bmp.UnlockBits(pData);
      return true;
    }

    #endregion

    #endregion

    #region event handling

    /// <summary>
    /// Marks Tag as 1 and re-renders through TuningChanged.
    /// </summary>
    private void glitterScroll_PositionChanged(object sender, PosChangedEventArgs args)
    {
      this.Tag = 1;
      OnTuningChanged(EventArgs.Empty);
    }

    /// <summary>
    /// Re-renders only when a work area with a photo exists, the panel is visible and not in design
    /// mode. Each render records an undo step.
    /// </summary>
    private void LipsSlider_TuningChanged(object sender, System.EventArgs e)
    {
      WorkArea wArea = WorkArea.Instance;
      if (wArea == null) return;
      if (!wArea.HasFrontPhoto || !Visible || DesignMode) return;
      Update(true, true);
      SetEnables();
      wArea.Invalidate();
    }
    #endregion

    #region IMakeupUpdater Members

    public void Update(bool addUndo, bool updateRelatedMakeups)
    {
      // An empty or transparent color means no lipstick, so nothing is rendered.
      if (DesignMode || (SelectedColor.IsEmpty || SelectedColor.Equals(Color.Transparent)))
        return;
      WorkArea wArea = WorkArea.Instance;
      //if not opened image - exit
      if (!wArea.HasFrontPhoto) return;

      if (SelectedColor.Equals(Color.Transparent)) return;
      PointF pfOffset = wArea.BaseLayer.Location;

      WorkAreaInfo wai = wArea.WorkAreaInfo;
      // Without a "Lips" contour there is nothing to color.
      if (wai.Contours == null || !wai.Contours.Contains("Lips"))
        return;

      // Ratio of base-image pixels to display units, used to carry contour points into image
      // space.
      float scaleX = wArea.BaseLayer.BaseImage.Width / wArea.BaseLayer.DisplayRectangle.Width;
      float scaleY = wArea.BaseLayer.BaseImage.Height / wArea.BaseLayer.DisplayRectangle.Height;

      // The clone keeps the stored contour unchanged by the transforms below.
      PointF[] lips = (PointF[])((PointF[])wai.Contours["Lips"]).Clone();

      // Translate first, then scale: point = (p − offset) × scale. With offset (100, 50) and scale
      // 2, contour point (150, 80) becomes (100, 60).
      using (Matrix m0 = new Matrix())
      {
        m0.Translate(-pfOffset.X, -pfOffset.Y);
        m0.Scale(scaleX, scaleY, MatrixOrder.Append);
        m0.TransformPoints(lips);
      }

      RectangleF rcLips = RectangleF.Empty;

      using (GraphicsPath gp = new GraphicsPath())
      {

        gp.AddClosedCurve(lips, 0.35f);
        rcLips = gp.GetBounds();
        Region rgnLips = new Region(gp);
      }

      // The 5-pixel margin leaves room for the widened outline band drawn in LightPixels4.
      rcLips.Inflate(5, 5);
      ArrayList lst = new ArrayList();
      lst.Add(Makeup.ElementType.Undefined);
      using (Bitmap b = EnumMakeup(wArea.BaseLayer, lst))
      {
        // The crop is 32bpp ARGB, which is the 4-byte layout LightPixels4 writes alpha into.
        mBmpPreview = b.Clone(rcLips, PixelFormat.Format32bppArgb);
      }

      using (Matrix m = new Matrix())
      {
        // Shifts the contour into crop coordinates, so (rcLips.Left, rcLips.Top) becomes (0, 0).
        m.Translate(-rcLips.Left, -rcLips.Top);
        m.TransformPoints(lips);
      }
      ColorizeLips2(mBmpPreview, lips);

      // Undo is recorded before the new makeup is handed on.
      if (addUndo)
        wArea.BaseLayer.AddUndo();
      Makeup mu = new Makeup(Makeup.ElementType.Lips, mBmpPreview, rcLips);
      // These keys are read back by RestoreSelections and workArea_HarStyleLoading. The color is
      // stored as a Win32 value, so alpha is dropped.
      mu["Shine"] = Shine;
      mu["Color"] = ColorTranslator.ToWin32(SelectedColor);
      mu["Palette"] = Palette;
      mu["Intensity"] = Intensivity;
      OnMakeupReady(mu);
      // An existing lips outline is rebuilt without undo and without further cascading.
      if (updateRelatedMakeups && wArea.BaseLayer.HasMakeup)
      {
        MakeupCollection mc = wArea.BaseLayer.Makeups;
        if (mc.Contains(Makeup.ElementType.LipsOutline))
          LipsOutlineSlider.Instance.Update(false, false);
      }
    }

    #endregion

    private void colorCombo_SelectionChangeCommitted(object sender, EventArgs e)
    {
      try
      {
        if (colorCombo.SelectedItem != null)
        {
          DataTable dt = colorCombo.DataSource;
          if (dt == null) return;
          // A new color picked at zero shine starts at 20 percent of the maximum, which is 40.
          if (glitterScroll.Value == 0)
            glitterScroll.Value = glitterScroll.Maximum * 2 / 10;
          Tag = 1;
          // Single quotes are doubled so the name stays one string literal in the DataTable.Select
          // filter.
          DataRow[] drArr = dt.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'");
          if (drArr.Length > 0)
          {
            ColorConverter cv = new ColorConverter();
            string regionalColor = ColorHelper.RegionalColor(drArr[0]["makeup_color_value"].ToString());
            // The hex or name string goes through ColorHelper.RegionalColor before ColorConverter.
            // Setting the color triggers a re-render.
            SelectedColor = (Color)cv.ConvertFrom(regionalColor);
          }

        }
      }
      catch (System.Exception)
      {
        // Any failure in the lookup or conversion only blanks the preview swatch. SelectedColor
        // keeps its value.
        colorAnimator.SelectedColor = Color.Transparent;
      }
    }

    private void removeBtn_Click(object sender, EventArgs e)
    {
      if (DesignMode) return;
      // Removes the Lips makeup. The outline is refreshed either way, and controls reset only when
      // removal succeeded.
      bool result = OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[] { Makeup.ElementType.Lips }), true);
      WorkArea wArea = WorkArea.Instance;
      if (wArea.HasFrontPhoto && wArea.BaseLayer.HasMakeup)
      {
        MakeupCollection mc = wArea.BaseLayer.Makeups;
        if (mc.Contains(Makeup.ElementType.LipsOutline))
          LipsOutlineSlider.Instance.Update(false, false);
      }
      if (result)
      {
        glitterScroll.Value = 0;
        colorCombo.SelectedIndex = -1;
        paletteCombo.SelectedIndex = -1;
        // Transparent makes Update return early, so the reset does not draw new lipstick.
        SelectedColor = Color.Transparent;
        SetEnables();
      }
      wArea.Invalidate();
    }

    private void applyBtn_Click(object sender, EventArgs e)
    {
      ArrayList mak2Remove = new ArrayList();
      mak2Remove.Add(Makeup.ElementType.Lips);

      // The list names the makeup types ApplyMakeup handles, here only Lips.
      ApplyMakeup(mak2Remove);
      SetEnables();
    }

    protected override void SetEnables()
    {
      base.SetEnables();
      if (DesignMode) return;
      // Shine and intensity are editable only while a real color is chosen.
      glitterScroll.Enabled = !SelectedColor.Equals(Color.Transparent) && !SelectedColor.IsEmpty;
      intensityScroll.Enabled = !SelectedColor.Equals(Color.Transparent) && !SelectedColor.IsEmpty;
      WorkArea wArea = WorkArea.Instance;
      removeBtn.Enabled = wArea.HasFrontPhoto && wArea.BaseLayer.HasTypeMakeup(Makeup.ElementType.Lips);
      // Apply needs a color, an existing Lips makeup and that makeup to be editable.
      applyBtn.Enabled = glitterScroll.Enabled && removeBtn.Enabled && wArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.Lips);
      // Colors are offered only once a palette is picked or the filter supplies them, and only if
      // the list has items.
      colorCombo.Enabled = (paletteCombo.SelectedIndex != -1 || filterCheck.Checked) && colorCombo.Items.Count > 0;
      paletteCombo.Enabled = !filterCheck.Checked;
      // In filter mode the palette is disabled and cleared, and a transparent color clears the
      // color choice.
      if (!paletteCombo.Enabled) paletteCombo.SelectedIndex = -1;
      if (!colorCombo.Enabled || SelectedColor.Equals(Color.Transparent)) colorCombo.SelectedIndex = -1;
    }

    private void showContBtn_CheckedChanged(object sender, EventArgs e)
    {
      // Showing and hiding use the same "Lips" contour key as Update.
      if (showContBtn.Checked)
        base.OnShowContours(new String[] { "Lips" });
      else
        base.OnHideContours(new String[] { "Lips" });
    }

    void workArea_ObjectRemoved(object sender, WAObjectEventArgs e)
    {
      // Removing any outline object unchecks the box, which also hides the lips contour.
      if ((e.WorkAreaObject is Outline) &&
        (showContBtn.Checked))
        showContBtn.Checked = false;
    }
    /// <summary>
    /// Loads the stored Lips settings into the controls. Setting SelectedColor here raises
    /// TuningChanged when the color changes, unlike RestoreSelections.
    /// </summary>
    void workArea_HarStyleLoading(object sender, EventArgs e)
    {
      WorkArea wArea = WorkArea.Instance;
      if ((wArea == null) || (!wArea.HasFrontPhoto)) return;
      MakeupCollection mc = wArea.BaseLayer.Makeups;
      if (mc.ContainsForEdit(Makeup.ElementType.Lips))
      {
        Makeup mu = mc[Makeup.ElementType.Lips] as Makeup;
        SelectedColor = ColorTranslator.FromWin32(Convert.ToInt32(mu["Color"]));
        if (!SelectIndexForPattern(paletteCombo, colorCombo, SelectedColor))
          paletteCombo.SelectedIndex = -1;
        else
          colorCombo.Enabled = true;
        if (!SelectIndexForColor(colorCombo, SelectedColor))
          colorCombo.SelectedIndex = -1;
        if (!SelectedColor.IsEmpty)
        {
          glitterScroll.Enabled = true;
          intensityScroll.Enabled = true;
        }
        Shine = Convert.ToInt32(mu["Shine"]);
        byte b = Convert.ToByte(mu["Intensity"]);

        // A stored intensity below 25 is read as full intensity 255. For example, 0 becomes 255.
        Intensivity = b < intensityScroll.Minimum ? (byte)intensityScroll.Maximum : b;
      }
      else
      {
        // Without an editable Lips makeup, the controls return to the no-lipstick state.
        SelectedColor = Color.Transparent;
        Shine = 0;
      }
    }

    private void paletteCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Reloads the color list for the chosen palette, honouring filter mode.
      LoadColorsForPalette(paletteCombo, colorCombo, colorAnimator.BaseImage,
         Makeup.ElementType.Lips, null, filterCheck.Checked);
    }

    private void workArea_ProjectLoaded(object sender, System.EventArgs e)
    {
      if (DesignMode) return;
      // New base layer: the selections are cleared, the palettes are loaded once, all colors are
      // loaded with no palette, and any stored lipstick is restored.
      Palette = -1;
      SelectedColor = Color.Transparent;
      Shine = 0;
      if (paletteCombo.Items.Count == 0) LoadPatterns(paletteCombo, Makeup.ElementType.Lips);
      LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage,
        Makeup.ElementType.Lips, null, filterCheck.Checked);
      RestoreSelections();
    }

    /// <summary>
    /// Syncs the controls with the stored Lips makeup. The color goes straight into m_selColor and
    /// the swatch, so no TuningChanged fires and nothing is re-rendered.
    /// </summary>
    void RestoreSelections()
    {
      WorkArea wArea = WorkArea.Instance;
      if ((wArea != null) &&
        (wArea.HasFrontPhoto) &&
        (wArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.Lips)))
      {
        MakeupCollection mc = wArea.BaseLayer.Makeups;
        Makeup mu = mc[Makeup.ElementType.Lips] as Makeup;
        Color col = ColorTranslator.FromWin32(Convert.ToInt32(mu["Color"]));
        m_selColor = col;
        colorAnimator.SelectedColor = col;
        if (!SelectIndexForPattern(paletteCombo, colorCombo, col))
          paletteCombo.SelectedIndex = -1;
        if (!SelectIndexForColor(colorCombo, col))
          colorCombo.SelectedIndex = -1;
        Shine = Convert.ToInt32(mu["Shine"]);
        byte b = Convert.ToByte(mu["Intensity"]);
        // As in workArea_HarStyleLoading, a stored intensity below the track minimum becomes 255.
        Intensivity = b < intensityScroll.Minimum ? (byte)intensityScroll.Maximum : b;
      }
      else
      {
        // The no-lipstick state: transparent color, no palette, zero shine.
        SelectedColor = Color.Transparent;
        Palette = -1;
        Shine = 0;
      }
      SetEnables();
    }

    void workArea_UndoRedo(object sender, EventArgs e)
    {
      // Undo and redo can swap the stored makeup, so the controls are re-read from it.
      RestoreSelections();
    }
    void workArea_MouseUp(object sender, MouseEventArgs e)
    {
      // Mouse-up in the work area can change the stored makeup, so the controls are re-read here
      // too.
      RestoreSelections();
    }
    /// <summary>
    /// Orders points by row, then column. This gives SortedList keys a top-to-bottom, left-to-right
    /// order, which LightPixels3 follows when it walks keys by index.
    /// </summary>
    internal class PointComparer : IComparer
    {
      public int Compare(object x, object y)
      {
        Point pt1 = (Point)x;
        Point pt2 = (Point)y;
        //first compare y-coordinates
        if (pt1.Y < pt2.Y) return (-1);
        if (pt1.Y > pt2.Y) return 1;
        /*now y-coordinate are equal*/
        /*in case if x-coordinate and y-coordinate are equal as well(points are equal), we return 0*/
        if (pt1.X == pt2.X && pt1.Y == pt2.Y) return 0;
        /*in case x-coordinate of first point less, then x-coordinate of the second - return -1*/
        if (pt1.X < pt2.X) return -1;
        if (pt1.X > pt2.X) return 1;
        return -1;
      }
    }

    private void filterCheck_CheckedChanged(object sender, EventArgs e)
    {
      // Filter mode loads colors through the palette combo, while normal mode loads all colors and
      // then restores the stored selection.
      if (filterCheck.Checked)
        LoadColorsForPalette(paletteCombo, colorCombo, colorAnimator.BaseImage,
           Makeup.ElementType.Lips, null, filterCheck.Checked);
      else
      {
        LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage,
         Makeup.ElementType.Lips, null, filterCheck.Checked);
        RestoreSelections();
      }
      SetEnables();
      // Both combos are repainted after their item lists or enabled state change.
      paletteCombo.Invalidate();
      colorCombo.Invalidate();
    }

    /// <summary>
    /// Committing a palette only refreshes which controls are enabled.
    /// </summary>
    private void paletteCombo_SelectionChangeCommitted(object sender, EventArgs e)
    {
      SetEnables();
    }

    private void colorAnimator_Click(object sender, EventArgs e)
    {
      //open color picker dialog
      ColorPickerDlg dlg = new ColorPickerDlg();
      // The dialog opens on the current color and uses the shared localizer.
      dlg.SelectedColor = SelectedColor;
      dlg.Localize(Localizer.Instance);
      if (DialogResult.OK == dlg.ShowDialog(FindForm()))
      {
        colorCombo.SelectedIndex = -1;
        // The setter already re-renders when the color differs. The explicit Update also renders
        // when the picked color equals the current one.
        SelectedColor = dlg.SelectedColor;
        Update(true, true);
      }
    }

    /// <summary>
    /// Same as the shine handler: Tag is set to 1 and TuningChanged re-renders with the new
    /// intensity.
    /// </summary>
    private void intensivityScroll_PositionChanged(object sender, PosChangedEventArgs args)
    {
      this.Tag = 1;
      OnTuningChanged(EventArgs.Empty);
    }
  }
}
