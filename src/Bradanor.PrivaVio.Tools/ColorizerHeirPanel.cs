/*
 * Runs a hair-colouring panel where the user picks up to three shades. Each shade lives in a slot
 * holding a colour, its palette name, its colour name and a transparency value, and the panel
 * calls OnTuningChanged after changes. Palettes and their colours are read from the makeup
 * database over OleDb. Choosing a palette fills the colour combo, and committing a colour writes
 * it into the active slot and re-tints that slot's button skins. ActiveTabControl is the state
 * most handlers share: only the three slot clicks set it, and the colour combo, trackbar, free
 * colour picker and dropper all write into the slot it names. LoadPanel restores the slots from a
 * layer's GetSetHairColorizeProperty, UnloadPanel resets them, and the dropper tool feeds sampled
 * colours into the active slot until dropping ends.
 */
namespace Bradanor.PrivaVio.Tools
{
	#region using

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.Data;
	using System.Data.OleDb;
	using System.ComponentModel;

	using Bradanor.PrivaVio;
	using Bradanor.PrivaVio.IO;
	using Bradanor.PrivaVio.Gui;
	using Bradanor.PrivaVio.Core;
	using Bradanor.PrivaVio.Makeups;

	#endregion using

	/// <summary>
	/// Three parallel groups of fields, one per slot, hold the state. Slot index 0, 1 or 2 in
	/// ActiveTabControl maps to the fields ending in 1, 2 or 3, and change notifications pass
	/// through the overridden OnTuningChanged.
	/// </summary>
	public class ColorizerHeirPanel: Slider, ILocalizable
	{
		#region consts

		/// <summary>
		/// Default transparency for every slot, -145, inside the trackbar range of -200 to -17.
		/// </summary>
		public const int TRANSPARENT_DEFAULT = -145;//(-100 - 45)
		/// <summary>
		/// Together these bounds give 184 trackbar positions, from -200 to -17 inclusive, and
		/// TRANSPARENT_DEFAULT lies between them.
		/// </summary>
		public const int TRANSPARENT_MIN = -200;
		public const int TRANSPARENT_MAX = -17;

		#endregion
		#region Controls

		protected SkinLabel scrollLabel;
		private SkinTrackBar transparent;
		protected SkinLabel transparentLabel;
		private SkinCombo colorizerPaletteCombo;
		protected SkinLabel palleteLabelcombo;
		protected SkinLabel colorLabelcombo;
		private SkinCombo colorizerColorCombo;
		private SkinButton clearBtn;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Assigned as the colour combo's ImageList with 32x24 images; the palette handler derives
		/// its swatch size from this size.
		/// </summary>
		private ImageList colorList;
		private SkinButton Select1color;
		private SkinButton Select2color;
		private SkinButton Select3color;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Color.Empty marks a slot as unset. The slot clicks, the free colour picker,
		/// SetActiveColor and the auto-fill all test against it, and an empty slot shows the plain,
		/// untinted button skins.
		/// </summary>
		private Color selectColor1 = Color.Empty;
		/// <summary>
		/// Names are the combo item texts, kept so a slot click can reselect the same palette and
		/// colour; they stay String.Empty until a colour is committed, copied from another slot or
		/// loaded from a layer.
		/// </summary>
		private String Name1Color = String.Empty;
		private String Name1Pallete = String.Empty;
		private Color selectColor2 = Color.Empty;
		private String Name2Color = String.Empty;
		private String Name2Pallete = String.Empty;
		private Color selectColor3 = Color.Empty;
		private String Name3Color = String.Empty;
		private String Name3Pallete = String.Empty;
		/// <summary>
		/// Per-slot trackbar positions, written by transparent_ValueChanged and pushed back into
		/// the trackbar when a slot is clicked; each returns to TRANSPARENT_DEFAULT on reset.
		/// </summary>
		private int positionAlpha1 = TRANSPARENT_DEFAULT;
		private int positionAlpha2 = TRANSPARENT_DEFAULT;
		private int positionAlpha3 = TRANSPARENT_DEFAULT;
		/// <summary>
		/// Layer that was active when the dropper tool was chosen; null when no layer is waiting to
		/// be restored.
		/// </summary>
		private Layer m_LayerForRestoredAfterDropper = null;

		#endregion Controls

		/// <summary>
		/// Replaced by the localizer's ColorizerPanel image in Localize; the constructor's 50x50
		/// bitmap only holds the field until then.
		/// </summary>
		Bitmap img;
		/// <summary>
		/// Index of the active slot, 0 to 2, starting at 0 by field default; only the three slot
		/// click handlers change it.
		/// </summary>
		int ActiveTabControl;
		/// <summary>
		/// Set by LoadPanel; the hide handler resets the panel only while this is true and clears
		/// it afterwards.
		/// </summary>
		private  bool panelIsBeenLoad = false;
		private SkinCombo amount;
		private SkinCheckbox all;
		private SkinButton dropper;
		private SkinButton color;
		private ToolsManager toolsManager;
		private SkinLabel HeaderLabel;
		private SkinLabel TextLabel;
		/// <summary>
		/// Set through SetDropperEnable and cleared when dropping ends; while true, hiding the
		/// panel keeps the chosen shades.
		/// </summary>
		private bool dropperEnable;
		//-----
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColorizerHeirPanel));
            this.scrollLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.transparent = new Bradanor.PrivaVio.Gui.SkinTrackBar();
            this.transparentLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.colorizerPaletteCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.palleteLabelcombo = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.colorLabelcombo = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.colorizerColorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.colorList = new System.Windows.Forms.ImageList(this.components);
            this.clearBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.Select1color = new Bradanor.PrivaVio.Gui.SkinButton();
            this.Select2color = new Bradanor.PrivaVio.Gui.SkinButton();
            this.Select3color = new Bradanor.PrivaVio.Gui.SkinButton();
            this.amount = new Bradanor.PrivaVio.Gui.SkinCombo();
            this.all = new Bradanor.PrivaVio.Gui.SkinCheckbox();
            this.dropper = new Bradanor.PrivaVio.Gui.SkinButton();
            this.color = new Bradanor.PrivaVio.Gui.SkinButton();
            this.toolsManager = new Bradanor.PrivaVio.Tools.ToolsManager(this.components);
            this.HeaderLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.TextLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            ((System.ComponentModel.ISupportInitialize)(this.scrollLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transparent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transparentLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorizerPaletteCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.palleteLabelcombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorLabelcombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorizerColorCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clearBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select1color)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select2color)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select3color)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.amount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.all)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropper)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // scrollLabel
            // 
            this.scrollLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.scrollLabel.BackColor = System.Drawing.Color.Transparent;
            this.scrollLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.scrollLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.scrollLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.scrollLabel.Location = new System.Drawing.Point(6, 59);
            this.scrollLabel.Name = "scrollLabel";
            this.scrollLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.scrollLabel.Size = new System.Drawing.Size(199, 16);
            this.scrollLabel.TabIndex = 90;
            this.scrollLabel.Text = "Adjust amount";
            this.scrollLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "MaskHair (*.msk)|*.msk";
            // 
            // transparent
            // 
            this.transparent.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.transparent.AutoSize = false;
            this.transparent.BackColor = System.Drawing.Color.Transparent;
            this.transparent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transparent.BackgroundImage")));
            this.transparent.Location = new System.Drawing.Point(13, 267);
            this.transparent.Maximum = 254;
            this.transparent.Minimum = -254;
            this.transparent.Name = "transparent";
            this.transparent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.transparent.Size = new System.Drawing.Size(185, 24);
            this.transparent.TabIndex = 94;
            this.transparent.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("transparent.ThumbNormal")));
            this.transparent.ValueChanged += new System.EventHandler(this.transparent_ValueChanged);
            // 
            // transparentLabel
            // 
            this.transparentLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.transparentLabel.BackColor = System.Drawing.Color.Transparent;
            this.transparentLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.transparentLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.transparentLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel.Location = new System.Drawing.Point(6, 252);
            this.transparentLabel.Name = "transparentLabel";
            this.transparentLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.transparentLabel.Size = new System.Drawing.Size(199, 16);
            this.transparentLabel.TabIndex = 95;
            this.transparentLabel.Text = "Transparen value";
            this.transparentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colorizerPaletteCombo
            // 
            this.colorizerPaletteCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorizerPaletteCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.colorizerPaletteCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorizerPaletteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorizerPaletteCombo.DropDownWidth = 100;
            this.colorizerPaletteCombo.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(181)))), ((int)(((byte)(179)))));
            this.colorizerPaletteCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorizerPaletteCombo.ExpandButtonNormal")));
            this.colorizerPaletteCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorizerPaletteCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.colorizerPaletteCombo.ItemHeight = 17;
            this.colorizerPaletteCombo.Location = new System.Drawing.Point(13, 188);
            this.colorizerPaletteCombo.Name = "colorizerPaletteCombo";
            this.colorizerPaletteCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.colorizerPaletteCombo.Size = new System.Drawing.Size(185, 23);
            this.colorizerPaletteCombo.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(69)))), ((int)(((byte)(68)))));
            this.colorizerPaletteCombo.TabIndex = 96;
            this.colorizerPaletteCombo.SelectedIndexChanged += new System.EventHandler(this.colorizerPaletteCombo_SelectedIndexChanged);
            // 
            // palleteLabelcombo
            // 
            this.palleteLabelcombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.palleteLabelcombo.BackColor = System.Drawing.Color.Transparent;
            this.palleteLabelcombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.palleteLabelcombo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.palleteLabelcombo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.palleteLabelcombo.Location = new System.Drawing.Point(6, 173);
            this.palleteLabelcombo.Name = "palleteLabelcombo";
            this.palleteLabelcombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.palleteLabelcombo.Size = new System.Drawing.Size(199, 16);
            this.palleteLabelcombo.TabIndex = 97;
            this.palleteLabelcombo.Text = "Pallete";
            this.palleteLabelcombo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colorLabelcombo
            // 
            this.colorLabelcombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorLabelcombo.BackColor = System.Drawing.Color.Transparent;
            this.colorLabelcombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.colorLabelcombo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colorLabelcombo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.colorLabelcombo.Location = new System.Drawing.Point(6, 211);
            this.colorLabelcombo.Name = "colorLabelcombo";
            this.colorLabelcombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.colorLabelcombo.Size = new System.Drawing.Size(199, 16);
            this.colorLabelcombo.TabIndex = 99;
            this.colorLabelcombo.Text = "Color";
            this.colorLabelcombo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colorizerColorCombo
            // 
            this.colorizerColorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorizerColorCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.colorizerColorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorizerColorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorizerColorCombo.DropDownWidth = 100;
            this.colorizerColorCombo.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(181)))), ((int)(((byte)(179)))));
            this.colorizerColorCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorizerColorCombo.ExpandButtonNormal")));
            this.colorizerColorCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.colorizerColorCombo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.colorizerColorCombo.ImageList = this.colorList;
            this.colorizerColorCombo.ItemHeight = 17;
            this.colorizerColorCombo.Location = new System.Drawing.Point(13, 227);
            this.colorizerColorCombo.Name = "colorizerColorCombo";
            this.colorizerColorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.colorizerColorCombo.Size = new System.Drawing.Size(185, 23);
            this.colorizerColorCombo.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(69)))), ((int)(((byte)(68)))));
            this.colorizerColorCombo.TabIndex = 98;
            this.colorizerColorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorizerColorCombo_SelectionChangeCommitted);
            // 
            // colorList
            // 
            this.colorList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.colorList.ImageSize = new System.Drawing.Size(32, 24);
            this.colorList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.clearBtn.Enabled = false;
            this.clearBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.clearBtn.Location = new System.Drawing.Point(13, 361);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(185, 30);
            this.clearBtn.TabIndex = 100;
            this.clearBtn.Text = "Remove";
            this.clearBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.clearBtn.UseVisualStyleBackColor = true;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // Select1color
            // 
            this.Select1color.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Select1color.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select1color.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Select1color.ForeColor = System.Drawing.Color.White;
            this.Select1color.Location = new System.Drawing.Point(9, 107);
            this.Select1color.LockResize = false;
            this.Select1color.Name = "Select1color";
            this.Select1color.NormalSkin = ((System.Drawing.Image)(resources.GetObject("Select1color.NormalSkin")));
            this.Select1color.Size = new System.Drawing.Size(64, 64);
            this.Select1color.TabIndex = 102;
            this.Select1color.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Select1color.UsedPushingState = true;
            this.Select1color.Click += new System.EventHandler(this.Select1color_Click);
            // 
            // Select2color
            // 
            this.Select2color.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Select2color.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select2color.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Select2color.ForeColor = System.Drawing.Color.White;
            this.Select2color.Location = new System.Drawing.Point(73, 107);
            this.Select2color.LockResize = false;
            this.Select2color.Name = "Select2color";
            this.Select2color.NormalSkin = ((System.Drawing.Image)(resources.GetObject("Select2color.NormalSkin")));
            this.Select2color.Size = new System.Drawing.Size(64, 64);
            this.Select2color.TabIndex = 103;
            this.Select2color.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Select2color.UsedPushingState = true;
            this.Select2color.Click += new System.EventHandler(this.Select2color_Click);
            // 
            // Select3color
            // 
            this.Select3color.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Select3color.Cursor = System.Windows.Forms.Cursors.Hand;
            this.Select3color.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Select3color.ForeColor = System.Drawing.Color.White;
            this.Select3color.Location = new System.Drawing.Point(138, 107);
            this.Select3color.LockResize = false;
            this.Select3color.Name = "Select3color";
            this.Select3color.NormalSkin = ((System.Drawing.Image)(resources.GetObject("Select3color.NormalSkin")));
            this.Select3color.Size = new System.Drawing.Size(64, 64);
            this.Select3color.TabIndex = 104;
            this.Select3color.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.Select3color.UsedPushingState = true;
            this.Select3color.Click += new System.EventHandler(this.Select3color_Click);
            // 
            // amount
            // 
            this.amount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.amount.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.amount.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.amount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.amount.DropDownWidth = 100;
            this.amount.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(181)))), ((int)(((byte)(179)))));
            this.amount.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("amount.ExpandButtonNormal")));
            this.amount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.amount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.amount.ItemHeight = 17;
            this.amount.Location = new System.Drawing.Point(13, 78);
            this.amount.Name = "amount";
            this.amount.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.amount.Size = new System.Drawing.Size(185, 23);
            this.amount.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(97)))), ((int)(((byte)(69)))), ((int)(((byte)(68)))));
            this.amount.TabIndex = 105;
            this.amount.SelectedIndexChanged += new System.EventHandler(this.amount_SelectedIndexChanged);
            // 
            // all
            // 
            this.all.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.all.Location = new System.Drawing.Point(13, 292);
            this.all.Name = "all";
            this.all.Size = new System.Drawing.Size(167, 24);
            this.all.TabIndex = 106;
            this.all.Text = "All scroll";
            this.all.UseVisualStyleBackColor = true;
            // 
            // dropper
            // 
            this.dropper.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dropper.Enabled = false;
            this.dropper.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropper.Location = new System.Drawing.Point(13, 325);
            this.dropper.Name = "dropper";
            this.dropper.Size = new System.Drawing.Size(90, 30);
            this.dropper.TabIndex = 107;
            this.dropper.Text = "Dropper";
            this.dropper.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dropper.UseVisualStyleBackColor = true;
            this.dropper.Click += new System.EventHandler(this.dropper_Click);
            // 
            // color
            // 
            this.color.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.color.Enabled = false;
            this.color.ForeColor = System.Drawing.SystemColors.ControlText;
            this.color.Location = new System.Drawing.Point(108, 325);
            this.color.Name = "color";
            this.color.Size = new System.Drawing.Size(90, 30);
            this.color.TabIndex = 108;
            this.color.Text = "Color";
            this.color.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.color.UseVisualStyleBackColor = true;
            this.color.Click += new System.EventHandler(this.selectColor_Click);
            // 
            // toolsManager
            // 
            this.toolsManager.SelectedColor = System.Drawing.Color.White;
            this.toolsManager.ToolChanged += new Bradanor.PrivaVio.Tools.ToolsManager.ToolChangedHandler(this.toolsManager_ToolChanged);
            this.toolsManager.ToolPropertyChanged += new Bradanor.PrivaVio.Tools.ToolsManager.ToolPropertyChangedHandler(this.toolsManager_ToolPropertyChanged);
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HeaderLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.HeaderLabel.Location = new System.Drawing.Point(2, 0);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.HeaderLabel.Size = new System.Drawing.Size(204, 20);
            this.HeaderLabel.TabIndex = 109;
            this.HeaderLabel.Text = "COLOR PROPERTY";
            this.HeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TextLabel
            // 
            this.TextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.TextLabel.Location = new System.Drawing.Point(1, 20);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.TextLabel.Size = new System.Drawing.Size(207, 32);
            this.TextLabel.TabIndex = 110;
            this.TextLabel.Text = "Colour your hair in yuor favourite colours.";
            this.TextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ColorizerHeirPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.HeaderLabel);
            this.Controls.Add(this.TextLabel);
            this.Controls.Add(this.scrollLabel);
            this.Controls.Add(this.amount);
            this.Controls.Add(this.Select1color);
            this.Controls.Add(this.Select2color);
            this.Controls.Add(this.Select3color);
            this.Controls.Add(this.palleteLabelcombo);
            this.Controls.Add(this.colorizerPaletteCombo);
            this.Controls.Add(this.colorLabelcombo);
            this.Controls.Add(this.colorizerColorCombo);
            this.Controls.Add(this.transparentLabel);
            this.Controls.Add(this.transparent);
            this.Controls.Add(this.all);
            this.Controls.Add(this.dropper);
            this.Controls.Add(this.color);
            this.Controls.Add(this.clearBtn);
            this.Name = "ColorizerHeirPanel";
            this.Size = new System.Drawing.Size(208, 398);
            this.VisibleChanged += new System.EventHandler(this.ColorizerHeirPanel_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.scrollLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transparent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transparentLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorizerPaletteCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.palleteLabelcombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorLabelcombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorizerColorCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clearBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select1color)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select2color)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Select3color)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.amount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.all)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropper)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HeaderLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextLabel)).EndInit();
            this.ResumeLayout(false);
        }
	
		/// <summary>
		/// Disposing the components container also disposes colorList, which was created with it.
		/// The base call then disposes the panel and its child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Constructor

		/// <summary>
		/// Order matters: InitializeComponent must create the trackbar and palette combo before the
		/// range is narrowed and LoadPatterns fills the palette list. Double buffering with user
		/// painting lets the skinned controls repaint without flicker.
		/// </summary>
		public ColorizerHeirPanel()
		{
			InitializeComponent();
			this.SetStyle(ControlStyles.AllPaintingInWmPaint 
						| ControlStyles.UserPaint
						| ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();

			img = new Bitmap(50, 50);
            // The designer range of -254 to 254 is narrowed here to
            // TRANSPARENT_MIN..TRANSPARENT_MAX, -200 to -17; stored transparencies are assumed to
            // fall in this range.
            transparent.Maximum = TRANSPARENT_MAX;
			transparent.Minimum = TRANSPARENT_MIN;
            // If the database cannot be read, the palette combo starts empty, because LoadPatterns
            // returns false instead of throwing.
            LoadPatterns();			
		}

        #endregion

		/// <summary>
		/// Every change in this panel arrives here as an OnValueChangeEvent carrying the panel
		/// itself; the override only forwards it to the base.
		/// </summary>
		protected override void OnTuningChanged(EventArgs args)
		{
			base.OnTuningChanged( args );
		}

		#region ILocalizable Members

		/// <summary>
		/// Replaces designer text, button skins, tooltips and fonts with values from the given
		/// localizer. All three slot buttons get the same plain ColorizePanel skins. Any colour
		/// tint is drawn later by ColorizeSamplePictureButton, so calling Localize again removes
		/// the tints until a slot is re-tinted.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			img = (Bitmap)localizer.GetImage(XmlNodes.ColorizerPanel);
			clearBtn.NormalSkin = localizer.GetImage(XmlNodes.ColorizerCleaBtn);
			clearBtn.ActiveSkin = localizer.GetImage(XmlNodes.ColorizerCleaBtn, XmlAttributes.ActiveImage);
			clearBtn.PressedSkin = localizer.GetImage(XmlNodes.ColorizerCleaBtn, XmlAttributes.PressedImage);
			clearBtn.Text = localizer.GetString(XmlNodes.ColorizerCleaBtn);
			toolTip.SetToolTip(clearBtn, localizer.GetHint(XmlNodes.ColorizerCleaBtn));

			scrollLabel.Text = localizer.GetString(XmlNodes.ColorizerAmSel );
			transparentLabel.Text = localizer.GetString(XmlNodes.ColorizerTransparentGrp);
			palleteLabelcombo.Text = localizer.GetString(XmlNodes.ColorizerColorPaletteGrp);
			colorLabelcombo.Text = localizer.GetString(XmlNodes.ColorizerColorGrp);
			this.openFileDialog1.Title = localizer.GetString(XmlNodes.ColorizerTitleFileOpen);
			// The localized filter replaces the mask-file filter set in the designer.
			this.openFileDialog1.Filter = localizer.GetString(XmlNodes.ColorizerFilterFileOpen);


			Select1color.NormalSkin = localizer.GetImage(XmlNodes.ColorizePanel);
			Select1color.ActiveSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
			Select1color.PressedSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
			Select1color.SelectedSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
			toolTip.SetToolTip(Select1color, localizer.GetHint(XmlNodes.ColorizerSel1Btn));

			Select2color.NormalSkin = localizer.GetImage(XmlNodes.ColorizePanel);
			Select2color.ActiveSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
			Select2color.PressedSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
			Select2color.SelectedSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
			toolTip.SetToolTip(Select2color, localizer.GetHint(XmlNodes.ColorizerSel2Btn));
			
			Select3color.NormalSkin = localizer.GetImage(XmlNodes.ColorizePanel);
			Select3color.ActiveSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
			Select3color.PressedSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
			Select3color.SelectedSkin = localizer.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
			toolTip.SetToolTip(Select3color, localizer.GetHint(XmlNodes.ColorizerSel3Btn));

			color.NormalSkin = localizer.GetImage(XmlNodes.ColorizerSwitchButton);
			color.ActiveSkin = localizer.GetImage(XmlNodes.ColorizerSwitchButton, XmlAttributes.ActiveImage);
			color.PressedSkin = localizer.GetImage(XmlNodes.ColorizerSwitchButton, XmlAttributes.PressedImage);
			color.Text = localizer.GetString(XmlNodes.ColorizerSwitchButton);
			toolTip.SetToolTip(color, localizer.GetHint(XmlNodes.ColorizerSwitchButton));

			dropper.NormalSkin = localizer.GetImage(XmlNodes.ColorizeDropperButton); 
			dropper.ActiveSkin = localizer.GetImage(XmlNodes.ColorizeDropperButton, XmlAttributes.ActiveImage);
			dropper.PressedSkin = localizer.GetImage(XmlNodes.ColorizeDropperButton, XmlAttributes.PressedImage);
			dropper.Text = localizer.GetString(XmlNodes.ColorizeDropperButton);
			toolTip.SetToolTip(dropper, localizer.GetHint(XmlNodes.ColorizeDropperButton));
			all.Text=localizer.GetString(XmlNodes.AllScroll ); 
			// The header and the body text share the panels' title colour but take their fonts
			// from different nodes.
			HeaderLabel.Text = localizer.GetString(XmlNodes.ColorizersPanel);
			HeaderLabel.Font = localizer.GetFont(XmlNodes.Text);
			HeaderLabel.ForeColor = localizer.GetColor(XmlNodes.Panels, XmlAttributes.TitleColor);

			TextLabel.Text = localizer.GetHint(XmlNodes.ColorizersPanel);
			TextLabel.Font = localizer.GetFont(XmlNodes.Panels);
			TextLabel.ForeColor = localizer.GetColor(XmlNodes.Panels, XmlAttributes.TitleColor);
		}

		#endregion

		#region get/set

		/// <summary>
		/// Getters 1, 2 and 3 read slots 0, 1 and 2; Color.Empty means the slot has no shade.
		/// </summary>
		public Color GetColor1
		{
			get{return selectColor1;}
		}

		public Color GetColor2
		{
			get{return selectColor2;}
		}

		public Color GetColor3
		{
			get{return selectColor3;}
		}

		/// <summary>
		/// Positions that came from the trackbar lie inside TRANSPARENT_MIN..TRANSPARENT_MAX;
		/// values loaded by LoadPanel are copied exactly as the layer stored them.
		/// </summary>
		public int GetAlpha1
		{
			get{return positionAlpha1;}
		}

		public int GetAlpha2
		{
			get{return positionAlpha2;}
		}

		public int GetAlpha3
		{
			get{return positionAlpha3;}
		}

		/// <summary>
		/// Palette and colour names as shown in the combos; String.Empty for a slot never filled.
		/// </summary>
		public string GetPalleteName1
		{
			get{return Name1Pallete;}
		}
		public string GetPalleteName2
		{
			get{return Name2Pallete;}
		}
		public string GetPalleteName3
		{
			get{return Name3Pallete;}
		}
		public string GetColorName1
		{
			get{return Name1Color;}
		}
		public string GetColorName2
		{
			get{return Name2Color;}
		}
		public string GetColorName3
		{
			get{return Name3Color;}
		}
		/// <summary>
		/// Write-only entry used by the dropper. The value goes to the slot that ActiveTabControl
		/// names, that slot's skins are re-tinted and one change event is raised.
		/// </summary>
		public Color SetActiveColor
		{
			set
			{
				// A dropped colour only replaces a slot that already has a colour; an empty active
				// slot ignores it and no change event is raised.
				if (ActiveTabControl == 0 && selectColor1 != Color.Empty)
				{
					selectColor1 = value;
					ColorizeSamplePictureButton(ActiveTabControl, selectColor1);
					OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
					OnTuningChanged(myOnValueChangeEvent);
				}
				if (ActiveTabControl == 1 && selectColor2 != Color.Empty)
				{
					selectColor2 = value;
					ColorizeSamplePictureButton(ActiveTabControl, selectColor2);
					OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
					OnTuningChanged(myOnValueChangeEvent);
				}
				if (ActiveTabControl == 2 && selectColor3 != Color.Empty)
				{
					selectColor3 = value;
					ColorizeSamplePictureButton(ActiveTabControl, selectColor3);
					OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
					OnTuningChanged(myOnValueChangeEvent);
				}
			}
		}
		/// <summary>
		/// Only a setter exists; the hide handler reads the flag.
		/// </summary>
		public bool SetDropperEnable
		{
			set{dropperEnable = value;}
		}

		#endregion

#region Localize resources
		/// <summary>
		/// Tints the localizer's button mask with maskColor, draws it and then the border onto
		/// image at the border's width and height, and returns a copy. The mask image is cloned
		/// before ColorizeImage locks its bits.
		/// </summary>
		private Image SplitImage(Image image, Color maskColor, Image border)
		{
			Image retVal;
			// The mask is tinted with the shade, then the border is drawn over it, so the border
			// stays visible on top of the colour.
			Image mask = ColorizeImage(Localizer.Instance.GetImage(XmlNodes.ColorizeButtonMask).Clone() as Bitmap, maskColor);
			using (Graphics gra = Graphics.FromImage(image))
			{
				gra.DrawImage(mask, 0, 0, border.Width, border.Height);
				gra.DrawImage(border, 0, 0, border.Width, border.Height);
				// The caller's image is drawn onto directly, so the button skin changes even
				// though callers ignore the returned clone.
				retVal = image.Clone() as Image;
				gra.Dispose();
			}
			return retVal;
		}
        /// <summary>
        /// numberBtn 0, 1 and 2 select Select1color, Select2color and Select3color; any other value
        /// changes nothing. Color.Empty restores the four plain skins. Any other colour tints each
        /// skin, using the matching normal, active, pressed or selected border.
        /// </summary>
        private void ColorizeSamplePictureButton(int numberBtn, Color c)
        {
            Localizer inst = Localizer.Instance;
            if (numberBtn == 0)
            {
                // Each skin is reloaded from the localizer before tinting so the new tint is drawn
                // on the plain image and not over an earlier colour.
                if (c != Color.Empty)
                {
                    Select1color.NormalSkin = inst.GetImage(XmlNodes.ColorizePanel);
                    Select1color.ActiveSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
                    Select1color.PressedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
                    Select1color.SelectedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
                    SplitImage(Select1color.NormalSkin, c, inst.GetImage(XmlNodes.ColorizeButtonNormal));
                    SplitImage(Select1color.ActiveSkin, c, inst.GetImage(XmlNodes.ColorizeButtonActive));
                    SplitImage(Select1color.PressedSkin, c, inst.GetImage(XmlNodes.ColorizeButtonPressed));
                    SplitImage(Select1color.SelectedSkin, c, inst.GetImage(XmlNodes.ColorizeButtonSelected));
                }
                else
                {
                    Select1color.NormalSkin = inst.GetImage(XmlNodes.ColorizePanel);
                    Select1color.ActiveSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
                    Select1color.PressedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
                    Select1color.SelectedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
                }
            }
            if (numberBtn == 1)
            {
                if (c != Color.Empty)
                {
                    Select2color.NormalSkin = inst.GetImage(XmlNodes.ColorizePanel);
                    Select2color.ActiveSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
                    Select2color.PressedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
                    Select2color.SelectedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
                    SplitImage(Select2color.NormalSkin, c, inst.GetImage(XmlNodes.ColorizeButtonNormal));
                    SplitImage(Select2color.ActiveSkin, c, inst.GetImage(XmlNodes.ColorizeButtonActive));
                    SplitImage(Select2color.PressedSkin, c, inst.GetImage(XmlNodes.ColorizeButtonPressed));
                    SplitImage(Select2color.SelectedSkin, c, inst.GetImage(XmlNodes.ColorizeButtonSelected));
                }
                else
                {
                    Select2color.NormalSkin = inst.GetImage(XmlNodes.ColorizePanel);
                    Select2color.ActiveSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
                    Select2color.PressedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
                    Select2color.SelectedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
                }
            }
            if (numberBtn == 2)
            {
                if (c != Color.Empty)
                {
                    Select3color.NormalSkin = inst.GetImage(XmlNodes.ColorizePanel);
                    Select3color.ActiveSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
                    Select3color.PressedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
                    Select3color.SelectedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
					SplitImage(Select3color.NormalSkin, c, inst.GetImage(XmlNodes.ColorizeButtonNormal));
					SplitImage(Select3color.ActiveSkin, c, inst.GetImage(XmlNodes.ColorizeButtonActive));
					SplitImage(Select3color.PressedSkin, c, inst.GetImage(XmlNodes.ColorizeButtonPressed));
					SplitImage(Select3color.SelectedSkin, c, inst.GetImage(XmlNodes.ColorizeButtonSelected));
                }
                else
                {
                    Select3color.NormalSkin = inst.GetImage(XmlNodes.ColorizePanel);
                    Select3color.ActiveSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.ActiveBitmap);
                    Select3color.PressedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.PressedBitmap);
					Select3color.SelectedSkin = inst.GetImage(XmlNodes.ColorizePanel, XmlAttributes.SelectedBitmap);
                }
            }
        }
		/// <summary>
		/// true enables and false disables every non-label child directly. This overrides the
		/// per-slot enabled states set by the slot clicks and the amount handler, and those states
		/// are only recomputed the next time those handlers run.
		/// </summary>
		public void BlockPanel(bool value)
		{
			foreach (Control ctrl in Controls)
			{
				// Labels always stay enabled so their text is readable even when the panel is
				// blocked.
				if (ctrl is SkinLabel)
				{
					ctrl.Enabled = true;
				}
				else
				{
					ctrl.Enabled = value;
				}
			}
		}
		#endregion
#region Панели выбора цветов
		/// <summary>
		/// On OK the active slot takes the picked colour, its button is re-tinted and a change
		/// event is raised; Cancel leaves every slot as it was.
		/// </summary>
		private void selectColor_Click(object sender, EventArgs e)
		{
		    // The free colour picker opens only once shade 1 is set, whichever slot is active.
		    if (selectColor1 != Color.Empty)
		    {
		        ColorPickerDlg myColorPickerDlg = new ColorPickerDlg();
		        myColorPickerDlg.Localize(Localizer.Instance);
		        myColorPickerDlg.Owner = this.FindForm();

		        if (ActiveTabControl == 0)
		        {
		            myColorPickerDlg.SelectedColor = selectColor1;
		        }

		        if (ActiveTabControl == 1)
		        {
		            myColorPickerDlg.SelectedColor = selectColor2;
		        }

		        if (ActiveTabControl == 2)
		        {
		            myColorPickerDlg.SelectedColor = selectColor3;
		        }

		        if (DialogResult.OK == myColorPickerDlg.ShowDialog())
		        {
		            switch (ActiveTabControl)
		            {
		                case 0:
		                    selectColor1 = myColorPickerDlg.SelectedColor;
		                    ColorizeSamplePictureButton(ActiveTabControl, selectColor1);
		                    break;
		                case 1:
		                    selectColor2 = myColorPickerDlg.SelectedColor;
		                    ColorizeSamplePictureButton(ActiveTabControl, selectColor2);
		                    break;
		                case 2:
		                    selectColor3 = myColorPickerDlg.SelectedColor;
		                    ColorizeSamplePictureButton(ActiveTabControl, selectColor3);
		                    break;
		            }

		            OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
		            OnTuningChanged(myOnValueChangeEvent);

		            Invalidate();
		        }
		    }
		}
		#region ==================  Заполняем палитры  ==================

		//заполняем перечень палитр
		
		private bool LoadPatterns()
		{
			
			// Fills the palette combo with every pattern of the colorizer item, ordered by
			// makeup_pattern_id. The rows stay as the combo's DataSource so the palette handler
			// can look up the id for a chosen name.
			SkinCombo cbo = this.colorizerPaletteCombo;
			OleDbConnection dbcon = null;
			try
			{
				// A new connection is opened on each call and closed in finally, also when the
				// query fails.
				dbcon = new OleDbConnection(HMHelper.ConnectionString);
				dbcon.Open();
				//get patterns paletten image
				string query ="SELECT makeup_pattern_id, makeup_pattern, makeup_item_id" ;
						// The ? is an OleDb positional placeholder, so the parameter's name is
						// ignored and only its position counts.
						query += " FROM makeup_patterns WHERE makeup_item_id = ? " ;
						query +=" ORDER BY makeup_pattern_id";
			   DataTable dtC = new DataTable("makeup_patterns");
				using (OleDbCommand dbcmd = new OleDbCommand(query, dbcon))
				{
					OleDbParameter p = new OleDbParameter("@makeup_item_id", Makeup.ToDB(Makeup.ElementType.Colorizer));
					dbcmd.Parameters.Add(p);
					using (OleDbDataAdapter da = new OleDbDataAdapter(dbcmd))
					{
						da.Fill(dtC);
					}
					// The old DataTable bound to the combo is disposed before the new one is
					// bound.
					if (cbo.DataSource != null)
					{
						cbo.DataSource.Dispose();
					}
					// The visible items are the makeup_pattern values copied from the rows;
					// DataSource keeps the table itself for the id lookup.
					cbo.DataSource = dtC;
					cbo.Items.Clear();
					for(int i = 0; i < dtC.Rows.Count; i++)
					{
						cbo.Items.Add(dtC.Rows[i]["makeup_pattern"]);
					}
				}
				// On a database failure the exception is swallowed and false is returned, leaving
				// the palette combo as it was.
				return true;
			}
			catch(Exception)
			{
			}
			finally
			{
				if (null != dbcon && dbcon.State == System.Data.ConnectionState.Open)
				{
					dbcon.Close();
				}
			}
			return false;
		}
		/// <summary> 
		/// Для выбранной палитры смотрим имеющиеся цвета, флаг colorizerColorCombo.Enabled = true;
		/// </summary>
		private void colorizerPaletteCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Swatch images are drawn at one and a half times the image list size, so the 32x24
			// list gives 48x36 swatches.
			Size sz = new Size(3 * colorList.ImageSize.Width / 2, 3 * colorList.ImageSize.Height / 2);
			// An early return leaves the colour combo holding the previous palette's colours, for
			// instance when the selection is cleared.
			DataTable dtC = colorizerPaletteCombo.DataSource;
			if (null == dtC ||  null == colorizerPaletteCombo.SelectedItem) { return; }
			// The palette name goes into a DataTable filter expression, so single quotes are
			// doubled to keep a name like O'Hara from ending the string literal early.
			DataRow[] rows = dtC.Select(string.Format("makeup_pattern = '{0}'", colorizerPaletteCombo.SelectedItem.ToString().Replace("'", "''")));
			if (rows.Length == 0)
			{
				return;
			}
			Image baseImage = Localizer.Instance.GetImage(XmlNodes.ColorizerPanel);
			// Example: picking a palette whose row has makeup_pattern_id 7 asks LoadColorValues
			// for 48x36 swatches of pattern 7.
			LoadColorValues(baseImage, sz, Convert.ToInt32(rows[0]["makeup_pattern_id"]));
			// This point is reached only with a selected item, so the colour combo ends up
			// enabled.
			colorizerColorCombo.Enabled = !(colorizerPaletteCombo.SelectedIndex == -1);
		}
		//заполняем каждую палитру цветами
		protected bool LoadColorValues(Image baseImage, Size sz, int makeup_pattern_id)
		{
			// The returned bool reports success; the palette handler ignores it.
			SkinCombo cbo = this.colorizerColorCombo;
			DataTable dtC = new DataTable();
			OleDbConnection dbcon = null;
			try
			{
				dbcon = new OleDbConnection(HMHelper.ConnectionString);
				dbcon.Open();
				string query = string.Empty;
				// All hair colours across every palette are loaded; the list is narrowed to the
				// palette later when the combo is filled.
				query = "SELECT makeup_colors.*" +
					" FROM (makeup_items INNER JOIN makeup_patterns ON makeup_items.makeup_item_id = makeup_patterns.makeup_item_id)" +
					" INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id = makeup_colors.makeup_pattern_id" +
					" WHERE makeup_items.makeup_item_id = ?";
				using (OleDbCommand dbcmd = new OleDbCommand(query, dbcon))
				{
					OleDbParameter p = null;
					p = new OleDbParameter("@makeup_item_id", Makeup.ToDB(Makeup.ElementType.Colorizer));
					dbcmd.Parameters.Add(p);
					using (OleDbDataAdapter da = new OleDbDataAdapter(dbcmd))
					{
						da.Fill(dtC);
					}
					if (cbo.DataSource != null)
					{
						cbo.DataSource.Dispose();
					}
					// The full table is kept as DataSource because GetSelectedColor later looks up
					// the committed name's colour value in it.
					cbo.DataSource = dtC;
					ColorizePtr pClrz = null;
					MakeupSlider.FillComboWithColorizedValues(cbo, dtC, makeup_pattern_id, baseImage, sz, pClrz);
				}
				return true;
			}
			catch(Exception)
			{
			}
			finally
			{
				if (null != dbcon && dbcon.State == System.Data.ConnectionState.Open)
				{
					dbcon.Close();
				}
			}
			return false;
		}
		#endregion

		#region =============  Выбор цвета из палитры  =============

		/// <summary>
		/// Returns Color.Empty when no colour is selected, the combo has no table, no row matches
		/// the name, or the stored value cannot be converted. Its caller stores that result
		/// directly, so such a slot then counts as unset.
		/// </summary>
		Color GetSelectedColor()
		{
			try
			{
				if(colorizerColorCombo.SelectedItem != null)
				{
                    DataTable dtC = colorizerColorCombo.DataSource;
                    if (dtC == null) { return Color.Empty; }
					// Tag is set as a side effect whenever a colour item is selected and the combo
					// has a DataTable source.
					Tag = 1;
					// Single quotes in the colour name are doubled for the same reason as in the
					// palette filter; only the first matching row is used.
					DataRow[] rows = dtC.Select("makeup_color = '" + colorizerColorCombo.SelectedItem.ToString().Replace("'", "''") + "'");
					if (rows.Length > 0)
					{
						ColorConverter colConv = new ColorConverter();
						// The stored colour value passes through ColorHelper.RegionalColor before
						// ColorConverter parses it; a conversion failure is caught below and
						// yields Color.Empty.
						string colorString = ColorHelper.RegionalColor(rows[0]["makeup_color_value"].ToString());
						return (Color)colConv.ConvertFrom(colorString);
					}
					return Color.Empty;
				}
			}
			catch(Exception)
			{
			}
			return Color.Empty;
		}

		/// <summary>
		/// ComboBox raises SelectionChangeCommitted only for a user's choice. So when the slot
		/// clicks at the end set the colour combo's SelectedItem again, this handler is not
		/// re-entered.
		/// </summary>
		private void colorizerColorCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (ActiveTabControl == 0)
			{
				// The colour, both names and the tint are stored before the slot click, so the
				// click reselects the new items and auto-fills later slots from them.
				selectColor1 = GetSelectedColor();
				Name1Color = colorizerColorCombo.SelectedItem.ToString();
				Name1Pallete = colorizerPaletteCombo.SelectedItem.ToString();
				ColorizeSamplePictureButton(ActiveTabControl, selectColor1);
				clearBtn.Enabled = true;
				this.color.Enabled = true;
				this.dropper.Enabled = true;
				// Only slot 1 turns on the clear, colour and dropper buttons; later slots depend
				// on slot 1 having been chosen first.
				Select1color_Click(this, new EventArgs());
            }
			if (ActiveTabControl == 1)
			{
				selectColor2 = GetSelectedColor();
				Name2Color = colorizerColorCombo.SelectedItem.ToString();
				Name2Pallete = colorizerPaletteCombo.SelectedItem.ToString();
				ColorizeSamplePictureButton(ActiveTabControl, selectColor2);
				Select2color_Click(this, new EventArgs());
			}
			if (ActiveTabControl == 2)
			{
				selectColor3 = GetSelectedColor();
				Name3Color = colorizerColorCombo.SelectedItem.ToString();
				Name3Pallete = colorizerPaletteCombo.SelectedItem.ToString();
				ColorizeSamplePictureButton(ActiveTabControl, selectColor3);
				Select3color_Click(this, new EventArgs());
			}
			// One change event follows whichever slot was written, raised after the click has
			// moved the trackbar to that slot's position.
			OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
			OnTuningChanged(myOnValueChangeEvent);
		}

		/// <summary> 
		/// Для button Select1color.
		/// </summary>
		private void Select1color_Click(object sender, EventArgs e)
		{
			// Slot 1 is always selectable, and clicking it re-enables the amount combo.
			this.amount.Enabled = true;
			this.Select1color.Enabled=true;
			ActiveTabControl = 0;
			Select2color.Pushed =false;
			Select3color.Pushed =false;
			if (selectColor1 != Color.Empty)
			{
				// The palette is set before the colour: selecting the palette lets its
				// SelectedIndexChanged handler rebuild the colour list that the next line picks
				// from.
				colorizerPaletteCombo.SelectedItem = Name1Pallete;
				colorizerColorCombo.SelectedItem = Name1Color;
				ColorizeSamplePictureButton(ActiveTabControl, selectColor1);
				colorizerPaletteCombo.Enabled = true;
				colorizerColorCombo.Enabled = true;
				// ActiveTabControl is already 0 here, so any ValueChanged raised by moving the
				// trackbar writes into slot 1 and not into the slot that was active before.
				transparent.Value = positionAlpha1;
				transparent.Enabled = true;
			}
			else
			{
				colorizerPaletteCombo.Enabled = true;
				colorizerColorCombo.Enabled = false;
				// With slot 1 empty, the trackbar shows its stored position but stays disabled
				// until a colour is chosen.
				transparent.Value = positionAlpha1;
				transparent.Enabled = false;
			}
			//auto fill-in color 2
			if (GetCountColors > 0 && selectColor1 != Color.Empty && selectColor2 == Color.Empty)
			{
				// Example: with amount index 2 (three shades), red in slot 1 and slots 2 and 3
				// empty, both later slots become red and their buttons are tinted; no change event
				// is raised here.
				selectColor2 = selectColor1;
				Name2Pallete = Name1Pallete;
				Name2Color = Name1Color;
				ColorizeSamplePictureButton( 1, selectColor2);
			}
			//auto fill-in color 3
			if (GetCountColors > 1 && selectColor1 != Color.Empty && selectColor3 == Color.Empty)
			{
				selectColor3 = selectColor1;
				Name3Pallete = Name2Pallete;
				Name3Color = Name2Color;
				ColorizeSamplePictureButton( 2, selectColor3);
			}
		}

		/// <summary> 
		/// Для button Select2color.
		/// </summary>
		private void Select2color_Click(object sender, EventArgs e)
		{
			// The active slot is set first, so the trackbar moves below write into slot 2.
			ActiveTabControl = 1;
			Select1color.Pushed =false;
			Select3color.Pushed =false;
			// A filled slot 2 gets back its palette, colour and trackbar position, with the
			// palette first so the colour list matches.
			if (selectColor2 != Color.Empty)
			{
				colorizerPaletteCombo.SelectedItem = Name2Pallete;
				colorizerColorCombo.SelectedItem = Name2Color;
				ColorizeSamplePictureButton(ActiveTabControl, selectColor2);
				colorizerColorCombo.Enabled = true;
				transparent.Value = positionAlpha2;
				transparent.Enabled = true;
			}
			else
			{
				if (selectColor1 != Color.Empty)
				{
					colorizerPaletteCombo.Enabled = true;
					colorizerColorCombo.Enabled = true;
					transparent.Value = positionAlpha2;
					transparent.Enabled = true;
					// Slot 2 is seeded from slot 1 and the handler calls itself once; the second
					// pass sees a non-empty colour and takes the first branch, so the recursion
					// stops there.
					selectColor2 = selectColor1;
					Name2Pallete = Name1Pallete;
					Name2Color = Name1Color;
					Select2color_Click(this, new EventArgs());
				}
				else
				{
					// With slots 1 and 2 both empty there is nothing to edit, so both combos are
					// disabled; the trackbar is left as it was.
					colorizerPaletteCombo.Enabled = false;
					colorizerColorCombo.Enabled = false;
				}
			}
		}

		/// <summary> 
		/// Для button Select3color.
		/// </summary>
		private void Select3color_Click(object sender, EventArgs e)
		{
			// The active slot is set first, so the trackbar moves below write into slot 3.
			ActiveTabControl = 2;
			Select1color.Pushed =false;
			Select2color.Pushed =false;
			if (selectColor3 != Color.Empty)
			{
				colorizerPaletteCombo.SelectedItem = Name3Pallete;
				colorizerColorCombo.SelectedItem = Name3Color;
				ColorizeSamplePictureButton(ActiveTabControl, selectColor3);
				colorizerColorCombo.Enabled = true;
				transparent.Value = positionAlpha3;
				transparent.Enabled = true;
			}
			else
			{
				if (selectColor2 != Color.Empty)
				{
					colorizerPaletteCombo.Enabled = true;
					colorizerColorCombo.Enabled = true;
					transparent.Enabled = true;
					// Same pattern for slot 3, seeded from slot 2; the recursive call takes the
					// non-empty branch and ends.
					selectColor3 = selectColor2;
					Name3Pallete = Name2Pallete;
					Name3Color = Name2Color;
					transparent.Value = positionAlpha3;
					Select3color_Click(this, new EventArgs());
				}
				else
				{
					// With slot 2 empty, slot 3 cannot be seeded, so both combos are disabled and
					// the trackbar is left as it was.
					colorizerPaletteCombo.Enabled = false;
					colorizerColorCombo.Enabled = false;
				}
			}
		}
		#endregion

		#endregion

		#region =============  Button clear  =============
		/// <summary> 
		/// Для button clearBtn.
		/// </summary>
		private void clearBtn_Click(object sender, EventArgs e)
		{
			// Passing false makes UnloadPanel ask the user before clearing.
			UnloadPanel(false);
		}

		#endregion

		#region ColorList
		//========= сколько цветов занести на слой =========
		public int GetCountColors
		{
			// The selected index doubles as a count: index 0 means one shade, 1 means two, 2 means
			// three, and -1 when the combo has no items.
			get{return amount.SelectedIndex ;}
		}
		#endregion

		#region transparent
		/// <summary>
		/// With the all box checked, one trackbar move sets the transparency of all three slots.
		/// </summary>
		private void transparent_ValueChanged(object sender, EventArgs e)
		{
			// Only the active slot's field changes unless all is checked. Because ActiveTabControl
			// is always 0 to 2, each move stores a value and raises exactly one change event.
			if (ActiveTabControl == 0)
			{
				positionAlpha1 = transparent.Value;
				if(all.Checked)
				{
					positionAlpha2 = transparent.Value;
					positionAlpha3 =transparent.Value;
				}
			}

			if (ActiveTabControl == 1)
			{
				// Example: with slot 2 active and all checked, moving the trackbar to -100 sets
				// positionAlpha1, positionAlpha2 and positionAlpha3 to -100.
				positionAlpha2 = transparent.Value;
				if(all.Checked)
				{
					positionAlpha1 = transparent.Value;
					positionAlpha3 =transparent.Value;
				}
			}

			if (ActiveTabControl == 2)
			{
				positionAlpha3 = transparent.Value;
				if(all.Checked)
				{
					positionAlpha1 = transparent.Value;
					positionAlpha2 = transparent.Value;;
				}
			}

			OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
			OnTuningChanged(myOnValueChangeEvent);
		}

		#endregion

		#region ColorizerUnload
		/// <summary>
		/// Restores the panel from lyr's hair-colourize property, or resets it to one empty shade.
		/// Either way panelIsBeenLoad is set, so a later hide resets the panel.
		/// </summary>
		public void LoadPanel(Layer lyr)
		{
			// A layer without colours falls through to a reset panel with one shade and slot 1
			// active.
			if (lyr != null && lyr.GetSetHairColorizeProperty.Colors.Count > 0)
			{
				panelIsBeenLoad = true;
				// The amount items are rebuilt on every load because the hide handler clears them.
				this.amount.Items.Clear();
				this.amount.Items.Add(Localizer.Instance.GetString(XmlNodes.ColorizerSel1Btn));
				this.amount.Items.Add(Localizer.Instance.GetString(XmlNodes.ColorizerSel2Btn));
				this.amount.Items.Add(Localizer.Instance.GetString(XmlNodes.ColorizerSel3Btn));
				// Each case fills slots up to the stored count, then clicks the slot buttons in
				// ascending order so each later click can rely on the earlier slots being filled;
				// the last click leaves that slot active. The lists Colors, ColorName, PalleteName
				// and Transparents must each hold at least CountOfColors entries.
				switch (lyr.GetSetHairColorizeProperty.CountOfColors)
				{
						case 1:
						selectColor1 = (Color)lyr.GetSetHairColorizeProperty.Colors[0];
						Name1Color =	(string)lyr.GetSetHairColorizeProperty.ColorName[0];
						Name1Pallete = (string)lyr.GetSetHairColorizeProperty.PalleteName[0];
						positionAlpha1 = (int)lyr.GetSetHairColorizeProperty.Transparents[0];
						// Setting SelectedIndex raises amount_SelectedIndexChanged, which clears
						// slots beyond the count and fires a change event before the slot click.
						this.amount.SelectedIndex= 0;
						Select1color_Click(this, new EventArgs()) ;
							break;

						case 2:
						selectColor1 = (Color)lyr.GetSetHairColorizeProperty.Colors[0];
						Name1Color =	(string)lyr.GetSetHairColorizeProperty.ColorName[0];
						Name1Pallete = (string)lyr.GetSetHairColorizeProperty.PalleteName[0];
						positionAlpha1 = (int)lyr.GetSetHairColorizeProperty.Transparents[0];
						selectColor2 = (Color)lyr.GetSetHairColorizeProperty.Colors[1];
						Name2Color =	(string)lyr.GetSetHairColorizeProperty.ColorName[1];
						Name2Pallete = (string)lyr.GetSetHairColorizeProperty.PalleteName[1];
						positionAlpha2 = (int)lyr.GetSetHairColorizeProperty.Transparents[1];
						// In amount_SelectedIndexChanged, index 1 empties only slot 3, so the slot
						// 2 values set just above survive.
						this.amount.SelectedIndex = 1;
						Select2color.Enabled=true;
						Select1color_Click(this, new EventArgs()) ;
						Select2color_Click(this, new EventArgs()) ;
							break;
				
						case 3:
						selectColor1 = (Color)lyr.GetSetHairColorizeProperty.Colors[0];
						Name1Color =	(string)lyr.GetSetHairColorizeProperty.ColorName[0];
						Name1Pallete = (string)lyr.GetSetHairColorizeProperty.PalleteName[0];
						positionAlpha1 = (int)lyr.GetSetHairColorizeProperty.Transparents[0];
						selectColor2 = (Color)lyr.GetSetHairColorizeProperty.Colors[1];
						Name2Color =	(string)lyr.GetSetHairColorizeProperty.ColorName[1];
						Name2Pallete = (string)lyr.GetSetHairColorizeProperty.PalleteName[1];
						positionAlpha2 = (int)lyr.GetSetHairColorizeProperty.Transparents[1];
						selectColor3 = (Color)lyr.GetSetHairColorizeProperty.Colors[2];
						Name3Color =	(string)lyr.GetSetHairColorizeProperty.ColorName[2];
						Name3Pallete = (string)lyr.GetSetHairColorizeProperty.PalleteName[2];
						positionAlpha3 = (int)lyr.GetSetHairColorizeProperty.Transparents[2];
						// Index 2 empties no slot, so all three loaded shades survive; clicking
						// slots 1, 2 and 3 in turn leaves slot 3 active.
						this.amount.SelectedIndex = 2;
						Select3color.Enabled=true;
						Select2color.Enabled=true;
						Select1color_Click(this, new EventArgs()) ;
						Select2color_Click(this, new EventArgs()) ;
						Select3color_Click(this, new EventArgs()) ;
							break;
				}
				return;
			}
			// The fallback disables slots 2 and 3 and makes slot 1 active, then starts the amount
			// combo at one shade.
			Select2color.Enabled=false;
			Select3color.Enabled=false;
			Select1color_Click(this, new EventArgs());
			panelIsBeenLoad = true;
			this.amount.Items.Clear();
			this.amount.Items.Add(Localizer.Instance.GetString(XmlNodes.ColorizerSel1Btn));
			this.amount.Items.Add(Localizer.Instance.GetString(XmlNodes.ColorizerSel2Btn));
			this.amount.Items.Add(Localizer.Instance.GetString(XmlNodes.ColorizerSel3Btn));
			this.amount.SelectedIndex= 0;
		}
		/// <summary>
		/// When allClear is true no question is asked and the No branch runs without raising a
		/// change event; the hide handler uses this to reset quietly.
		/// </summary>
		public void UnloadPanel(bool allClear)
		{
			// The user's answer picks the path: Yes clears from the active slot onward, No resets
			// every slot, and Cancel changes nothing.
			DialogResult res;
			if (!allClear)
			{
				res = MessageShower.ShowWarningYesNoCancel(XmlNodes.AskClearColorizer);
			}
			else
			{
				res = DialogResult.No;
			}
			switch (res)
			{
                // At most one of the three tests below can match. Each branch ends by clicking
                // slot 1 or slot 2, which leaves ActiveTabControl at or below the slot already
                // tested, so every later test fails.
                case DialogResult.Yes:
					// Yes clears only the active slot and those after it: from slot 1 everything
					// is reset, from slot 2 slots 2 and 3, from slot 3 only slot 3.
					if (ActiveTabControl == 0)
					{
						this.amount.SelectedIndex = 0;
						Select1color.Pushed=true;
						Select2color.Pushed =false;
						Select2color.Enabled=false;
						Select3color.Pushed =false;
						Select3color.Enabled=false;
						clearBtn.Enabled = false;
						color.Enabled = false;
						dropper.Enabled = false;
						selectColor1 = Color.Empty;
						Name1Color = String.Empty;
						Name1Pallete = String.Empty ;
						selectColor2 = Color.Empty;
						Name2Color = String.Empty;
						Name2Pallete = String.Empty ;
						selectColor3 = Color.Empty;
						Name3Color = String.Empty;
						Name3Pallete = String.Empty ;
						positionAlpha1 = TRANSPARENT_DEFAULT;
						positionAlpha2 = TRANSPARENT_DEFAULT;
						positionAlpha3 = TRANSPARENT_DEFAULT;
						// The palette list is reloaded and the colour list emptied so no earlier
						// selection stays shown.
						LoadPatterns();
						colorizerPaletteCombo.Invalidate();
						colorizerColorCombo.Items.Clear();
						colorizerColorCombo.Invalidate();
						ColorizeSamplePictureButton(0, Color.Empty);
						ColorizeSamplePictureButton(1, Color.Empty);
						ColorizeSamplePictureButton(2, Color.Empty);
						// The trackbar is set after the slot values are reset; its ValueChanged
						// handler writes the value back into the active slot.
						transparent.Value = TRANSPARENT_DEFAULT;
						Select1color_Click(this, new EventArgs());
						OnValueChangeEvent myOnValueChangeEventYes = new OnValueChangeEvent(this);
						// clearImage marks this change as a clearing one; it is set only in
						// UnloadPanel.
						myOnValueChangeEventYes.clearImage = true;
						OnTuningChanged(myOnValueChangeEventYes);
					}
					if (ActiveTabControl == 1)
					{
						this.amount.SelectedIndex = 0;
						Select2color.Pushed = false;
						Select2color.Enabled=false;
						Select1color.Pushed=true;
						selectColor2 = Color.Empty;
						Name2Color = String.Empty;
						Name2Pallete = String.Empty ;
						selectColor3 = Color.Empty;
						Name3Color = String.Empty;
						Name3Pallete = String.Empty ;
						positionAlpha2 = TRANSPARENT_DEFAULT;
						positionAlpha3 = TRANSPARENT_DEFAULT;
						// The trackbar returns to slot 1's position, since slot 1 is the only slot
						// left.
						transparent.Value = positionAlpha1;
						ColorizeSamplePictureButton(1, Color.Empty);
						ColorizeSamplePictureButton(2, Color.Empty);
						Select1color_Click(this, new EventArgs());
						OnValueChangeEvent myOnValueChangeEventYes = new OnValueChangeEvent(this);
						myOnValueChangeEventYes.clearImage = true;
						OnTuningChanged(myOnValueChangeEventYes);
					}
					if (ActiveTabControl == 2)
					{
						// Dropping the third shade leaves two, so the count combo steps back to
						// index 1.
						this.amount.SelectedIndex = 1;
						Select3color.Pushed =false;
						Select3color.Enabled=false;
						Select2color.Pushed = true;
						selectColor3 = Color.Empty;
						Name3Color = String.Empty;
						Name3Pallete = String.Empty ;
						positionAlpha3 = TRANSPARENT_DEFAULT;
						transparent.Value = positionAlpha2;
						ColorizeSamplePictureButton(2, Color.Empty);
						Select2color_Click(this, new EventArgs());
						OnValueChangeEvent myOnValueChangeEventYes = new OnValueChangeEvent(this);
						myOnValueChangeEventYes.clearImage = true;
						OnTuningChanged(myOnValueChangeEventYes);
					}
					break;

				// Does the same full reset as Yes from slot 1, including reloading the palettes.
				// Only when the user answered, that is without allClear, does it click slot 1 and
				// raise a clearing change event.
				case DialogResult.No:
					this.amount.SelectedIndex = 0;
					Select1color.Pushed = true;
					Select2color.Pushed =false;
					Select2color.Enabled=false;
					Select3color.Pushed =false;
					Select3color.Enabled=false;
					clearBtn.Enabled = false;
					color.Enabled = false;
					dropper.Enabled = false;
					selectColor1 = Color.Empty;
					Name1Color = String.Empty;
					Name1Pallete = String.Empty ;
					selectColor2 = Color.Empty;
					Name2Color = String.Empty;
					Name2Pallete = String.Empty ;
					selectColor3 = Color.Empty;
					Name3Color = String.Empty;
					Name3Pallete = String.Empty ;
					positionAlpha1 = TRANSPARENT_DEFAULT;
					positionAlpha2 = TRANSPARENT_DEFAULT;
					positionAlpha3 = TRANSPARENT_DEFAULT;
					LoadPatterns();
					colorizerPaletteCombo.Invalidate();
					colorizerColorCombo.Items.Clear();
					colorizerColorCombo.Invalidate();
					ColorizeSamplePictureButton(0, Color.Empty);
					ColorizeSamplePictureButton(1, Color.Empty);
					ColorizeSamplePictureButton(2, Color.Empty);
					transparent.Value = TRANSPARENT_DEFAULT;
				 if (!allClear)
					{
					Select1color_Click(this, new EventArgs());
					OnValueChangeEvent myOnValueChangeEventNo = new OnValueChangeEvent(this);
					myOnValueChangeEventNo.clearImage = true;
					OnTuningChanged(myOnValueChangeEventNo);
					}
					break;

				case DialogResult.Cancel:
					clearBtn.Focus();
					break;
			}
			// Every path, including the quiet reset, ends with focus on the clear button.
			clearBtn.Focus();
		}
		#endregion

		#region Visible true/false
		/// <summary>
		/// Runs on both show and hide; only a hide after a load resets the panel.
		/// </summary>
		private void ColorizerHeirPanel_VisibleChanged(object sender, EventArgs e)
		{
			// While the dropper is sampling the panel may be hidden, and skipping the reset then
			// keeps the chosen shades.
			if (Visible == false && panelIsBeenLoad == true && !dropperEnable )
			{
				UnloadPanel(true);
				// Clearing the flag and the amount items makes the next LoadPanel rebuild them,
				// and a second hide does nothing.
				panelIsBeenLoad = false;
				amount.Items.Clear();
			}
		}
		#endregion
		/// <summary>
		/// Returns a new bitmap the size of img in which each visible pixel takes color's RGB and
		/// keeps its own alpha. On any exception it returns an untinted copy of img instead.
		/// </summary>
		unsafe Image ColorizeImage(Bitmap img, Color color)
		{
			Bitmap img2 = new Bitmap(img.Size.Width, img.Size.Height);
			try
			{
				Rectangle rect = new Rectangle(0, 0, img.Width, img.Height);
				// Both bitmaps are locked over the same rectangle, which fits img2 because img2
				// was created with img's size.
				BitmapData bmData = img.LockBits(rect, ImageLockMode.ReadOnly , img.PixelFormat);
				BitmapData bmData2 = img2.LockBits(rect, ImageLockMode.WriteOnly, img2.PixelFormat);
				int stride = bmData.Stride;
				int Height = img.Height;									// ReadOnly property
				System.IntPtr Scan0 = bmData.Scan0;
				System.IntPtr Scan2 = bmData2.Scan0;
				for (int y = 0; y < bmData.Height; y++)
				{
					byte* p = (byte*)(void*)Scan0 + y * bmData.Stride;
					byte* p2 = (byte*)(void*)Scan2 + y * bmData2.Stride;
					for (int x = 0; x < bmData.Width; x++)
					{
						// Only pixels with non-zero alpha are tinted, keeping the source alpha;
						// transparent pixels stay empty in the new bitmap. The 4-byte step assumes
						// a 32-bit pixel format in both bitmaps.
						if (p[x * 4 + 3] > 0)
						{
							// Bytes run in B, G, R, A order. Example: a source pixel with alpha
							// 128 tinted with R 200, G 30, B 40 is written as 40, 30, 200, 128.
							p2[x * 4] = color.B;
							p2[x * 4 + 1] = color.G;
							p2[x * 4 + 2] = color.R;
							p2[x * 4 + 3] = p[x * 4 + 3];
						}
					}
				}
				img.UnlockBits(bmData);
				img2.UnlockBits(bmData2);

				return img2.Clone() as Image;
			}
			catch
			{
				return img.Clone() as Image;
			}
		}
		#region amount
		/// <summary>
		/// Runs for user choices and whenever other code sets SelectedIndex to a new value; every
		/// case ends with one change event.
		/// </summary>
		private void amount_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch(amount.SelectedIndex)
			{
				// Lowering the count empties the slots beyond it, so values read through GetColor2
				// and GetColor3 reflect the count.
				case 0:
					Select2color.Enabled = false;
					Select3color.Enabled = false;
					this.selectColor2 = Color.Empty;
					selectColor3 = Color.Empty;
					ColorizeSamplePictureButton(1, Color.Empty);
					ColorizeSamplePictureButton(2, Color.Empty);
					Select1color_Click(this, new EventArgs());
					break;

				// Slot 3 is emptied and slot 2 becomes active, seeding itself from slot 1 if it
				// was empty.
				case 1:
					Select2color.Enabled=true;
					Select3color.Enabled=false;
					selectColor3 = Color.Empty;
					ColorizeSamplePictureButton(2, Color.Empty);
					Select2color_Click(this, new EventArgs());
					break;

				// Slot 2 is clicked before slot 3, so an empty slot 3 can seed from a filled slot
				// 2; slot 3 is left active.
				case 2:
					Select2color.Enabled = true;
					Select3color.Enabled=true;
					Select2color_Click(this, new EventArgs());
					Select3color_Click(this, new EventArgs());
					break;
			}
			OnValueChangeEvent myOnValueChangeEvent = new OnValueChangeEvent(this);
			OnTuningChanged(myOnValueChangeEvent);
		}
		#endregion

		#region Dropper
		/// <summary>
		/// Choosing the dropper here is what makes the ToolChanged handler below save the active
		/// layer and show the hot spots.
		/// </summary>
		private void dropper_Click(object sender, EventArgs e)
		{
			toolsManager.CurrentTool = Tool.Dropper;
		}
		/// <summary>
		/// Runs for every tool change: undo and redo are re-enabled and, while the panel is
		/// visible, outlines are removed from the work area.
		/// </summary>
		private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args)
		{
			WorkArea.Instance.UndoRedoEnabled = true;

			if (this.Visible)
			{
				WorkArea.Instance.RemoveItems(typeof (Outline));
			}

			// The active layer is remembered so it can be restored when dropping ends.
			if (Tool.Dropper == args.Tool) // если выбран дроппер, то запоминаем выделенный слой и отображаем "соты"
			{
				WorkArea.Instance.IsEnableHotSpots = true;
				m_LayerForRestoredAfterDropper = WorkArea.Instance.ActiveLayer;
				WorkArea.Instance.Invalidate();
			}
		}

		/// <summary>
		/// Only dropper events matter here. The sampled colour is copied to the tools manager's
		/// SelectedColor even when the panel is hidden.
		/// </summary>
		private void toolsManager_ToolPropertyChanged(object sender, ToolChangedEventArgs args)
		{
			if (Tool.Dropper != args.Tool)
			{
				return;
			}
			if (args.ToolObject is Dropper)
			{
				Dropper dropper = args.ToolObject as Dropper;
				toolsManager.SelectedColor = dropper.Color;
				if(this.Visible)
				{//если панель видима
					if (dropper.DropperStarted)
					{//если дроппер начинает работу 
						// While dropping is under way, each sampled colour replaces the active
						// slot's colour and re-tints its button.
						this.SetActiveColor = dropper.Color;
					}
					else
					{//окончание работы дроппера
						// The saved layer is restored once and then cleared, so a later end of
						// dropping does not switch layers again.
						if (null != m_LayerForRestoredAfterDropper)
						{
							WorkArea.Instance.SetActivLayerFromObj(m_LayerForRestoredAfterDropper);				
							m_LayerForRestoredAfterDropper = null;
						}
						
						// After dropping ends the tool returns to hair colouring and the hot spots
						// are hidden again.
						toolsManager.CurrentTool = Tool.ColorizerHair;
						this.SetDropperEnable = false; 
						WorkArea.Instance.IsEnableHotSpots = false;
					}
				}
				else
				{//если панель не видима
					// A hidden panel neither takes the colour nor restores the layer or the tool.
					return;
				}
			}
		}
		#endregion
	}
}
