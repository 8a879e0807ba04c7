/*
 * A Windows Forms side panel with three tab pages (hair colour, makeup and fun) whose buttons pick
 * the current tool on a ToolsManager and whose sliders tune that tool's object. A button click
 * toggles toolsManager.CurrentTool. toolsManager_ToolChanged then copies the matching slider's
 * values into the new tool object and shows that slider. Later slider TuningChanged handlers push
 * edits into the live tool object, but only while their own tool is current. Colour picking runs
 * through DropperOld and toolsManager_ToolPropertyChanged, which share m_dropTool and
 * m_LayerForRestoredAfterDropper; hair colouring shares m_actLayer and m_HandleOfColorizerHair
 * between its button and its slider handler.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using System.IO;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Effects;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels 
{
	/// <summary>
	/// The panel is ILocalizable, so Localize can restyle it and remove hidden pages. As an
	/// IWizardPage, it adjusts its buttons when its wizard page becomes active.
	/// </summary>
	public class ToolsPanel : TransparentControl, ILocalizable, IWizardPage
	{
		/// <summary>
		/// The canvas given to the constructor. Almost every handler reads its active layer, items
		/// or objects, and the panel subscribes to its events on Load.
		/// </summary>
		private Bradanor.PrivaVio.Core.WorkArea		workArea;	
		/// <summary>
		/// Holds the current tool and its tool object. It is created with the components container,
		/// so it is disposed together with the tooltip.
		/// </summary>
		private Bradanor.PrivaVio.Tools.ToolsManager	toolsManager;
		private SkinLabel label2;
		private SkinLabel label1;
		private System.Windows.Forms.ToolTip toolTip;
		private CustomTabControl tabCtrl;
		private CustomTabPage hairColorPage;
		private CustomTabPage funPage;
		private SkinLabel hairColorLabel;
		private SkinButton makeupEraserBtn;
		private SkinButton makeupBrushBtn;
		private SkinButton makeupDiffuseBtn;
		private SkinLabel makeupLabel;
		private SkinButton funGrayBtn;
		private SkinLabel funLabel;
		private SkinButton funBlurBtn;
		private SkinButton funSparkBtn;
		private SkinButton funJittBtn;
		private SkinButton funSharpBtn;
		private TransparentControl paintSliderPanel;
		private BrushSlider sliderBrush;
		private SimplePenSlider sliderDiffuse;
		private SharpenSlider sliderGray;
		private JitterSlider sliderJitter;
		private ShineSlider sliderSparkle;
		private BlurSlider sliderBlur;
		private SharpenSlider sliderSharpen;
		private TransparentControl funSliderPanel;
		private CustomTabPage paintPage;
		private SkinButton hcolorBtn;
		private PenSlider sliderSmartErase;
		private SkinButton scissorsBtn;
		private SkinButton funFoneBtn;
		private FoneChangeSlider sliderChangeFone;
		private SkinButton colorizeHairBtn;

		#region Local Variables
		/// <summary>
		/// The painting tool that was current when DropperOld switched to the dropper. It is
		/// assigned only in DropperOld and only from a tool that IsPaintingTool accepts; Nope means
		/// the dropper was not started from a painting tool.
		/// </summary>
		private Bradanor.PrivaVio.Tools.Tool		m_dropTool = Bradanor.PrivaVio.Tools.Tool.Nope;
		private System.ComponentModel.IContainer components;
		private TransparentControl colorSliderPanel;
		private ColorizerSlider colorizerSlider;
		private DodgeSlider dodgeSlider;
		private ScissorSlider sliderScissor;
		private PenSlider sliderErase;
		private ColorizerHeirPanel colorizerHairSlider;
		/// <summary>
		/// Set when the dropper becomes the current tool and cleared once that layer has been made
		/// active again after sampling.
		/// </summary>
		private Layer m_LayerForRestoredAfterDropper = null;
		/// <summary>
		/// The hair layer being coloured. It is set in colorizeHairBtn_Click only when that layer
		/// has a mask image, and colorizerHairSlider_TuningChanged reads it.
		/// </summary>
		private Layer m_actLayer = null;
		private SkinLabel hairColorLabelHeader;
		/// <summary>
		/// The hair colourizer tool object, saved so colorizerHairSlider_TuningChanged can still
		/// reach it while ToolObject is the dropper.
		/// </summary>
		private IToolApplicator m_HandleOfColorizerHair = null;
		private SkinLabel makeupLabelHeader;
		private SkinLabel funLabelHeader;

		#endregion

		#region Constructors and Control's overrides
		/// <summary>
		/// InitializeComponent must run first, because the pages and sliders it creates are used by
		/// every later call. Work area events are subscribed only in ToolsPanel_Load.
		/// </summary>
		public ToolsPanel(Bradanor.PrivaVio.Core.WorkArea workarea)
		{
			InitializeComponent();

			// assign panel props
			this.workArea = workarea;

			// Double buffering together with painting only in WM_PAINT keeps the transparent panel
			// from flickering. UpdateStyles applies the new styles at once.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
			this.UpdateStyles();
		}
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				// components owns the tooltip and the tools manager, so disposing it releases
				// both.
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the three pages, each with a header label, a description label, skin buttons and
		/// one slider panel. Within a panel all sliders are docked Fill on top of one another, so
		/// only the slider that is shown and brought to front can be seen. Some buttons call
		/// handlers with different names: scissorsBtn runs eraserBtn_Click (Cleaner), funSparkBtn
		/// runs sparkelBtn_Click (Shiner), funFoneBtn runs zebraBtn_Click and funBlurBtn runs
		/// blurBtn_Click. dodgeSlider and sliderScissor are set up and wired here, but this method
		/// adds neither to a panel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolsPanel));
			this.label2 = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.label1 = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabCtrl = new Bradanor.PrivaVio.Gui.CustomTabControl();
			this.hairColorPage = new Bradanor.PrivaVio.Gui.CustomTabPage();
			this.hairColorLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorizeHairBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.colorSliderPanel = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.colorizerSlider = new Bradanor.PrivaVio.Tools.ColorizerSlider();
			this.sliderErase = new Bradanor.PrivaVio.Tools.PenSlider();
			this.colorizerHairSlider = new Bradanor.PrivaVio.Tools.ColorizerHeirPanel();
			this.hcolorBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.hairColorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.scissorsBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.paintPage = new Bradanor.PrivaVio.Gui.CustomTabPage();
			this.makeupLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.paintSliderPanel = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.sliderBrush = new Bradanor.PrivaVio.Tools.BrushSlider();
			this.sliderSmartErase = new Bradanor.PrivaVio.Tools.PenSlider();
			this.sliderDiffuse = new Bradanor.PrivaVio.Tools.SimplePenSlider();
			this.makeupDiffuseBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.makeupEraserBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.makeupBrushBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.makeupLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.funPage = new Bradanor.PrivaVio.Gui.CustomTabPage();
			this.funLabelHeader = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.funSliderPanel = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.sliderChangeFone = new Bradanor.PrivaVio.Effects.FoneChangeSlider();
			this.sliderSharpen = new Bradanor.PrivaVio.Effects.SharpenSlider();
			this.sliderGray = new Bradanor.PrivaVio.Effects.SharpenSlider();
			this.sliderBlur = new Bradanor.PrivaVio.Effects.BlurSlider();
			this.sliderSparkle = new Bradanor.PrivaVio.Tools.ShineSlider();
			this.sliderJitter = new Bradanor.PrivaVio.Effects.JitterSlider();
			this.funFoneBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.funSharpBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.funBlurBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.funSparkBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.funJittBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.funGrayBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.funLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.dodgeSlider = new Bradanor.PrivaVio.Tools.DodgeSlider();
			this.sliderScissor = new Bradanor.PrivaVio.Tools.ScissorSlider();
			this.toolsManager = new Bradanor.PrivaVio.Tools.ToolsManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).BeginInit();
			this.tabCtrl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hairColorPage)).BeginInit();
			this.hairColorPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hairColorLabelHeader)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorizeHairBtn)).BeginInit();
			this.colorSliderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.hcolorBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hairColorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scissorsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paintPage)).BeginInit();
			this.paintPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.makeupLabelHeader)).BeginInit();
			this.paintSliderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.makeupDiffuseBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.makeupEraserBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.makeupBrushBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.makeupLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funPage)).BeginInit();
			this.funPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.funLabelHeader)).BeginInit();
			this.funSliderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.funFoneBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funSharpBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funBlurBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funSparkBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funJittBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funGrayBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.funLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(1)), true);
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.label2.Location = new System.Drawing.Point(47, 264);
			this.label2.Name = "label2";
			this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label2.Size = new System.Drawing.Size(100, 14);
			this.label2.TabIndex = 31;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(1)), true);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.label1.Location = new System.Drawing.Point(48, 227);
			this.label1.Name = "label1";
			this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label1.Size = new System.Drawing.Size(100, 14);
			this.label1.TabIndex = 29;
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tabCtrl
			// 
			this.tabCtrl.Border = new Bradanor.PrivaVio.Gui.TabControlBorder(System.Drawing.Color.FromArgb(((System.Byte)(246)), ((System.Byte)(237)), ((System.Byte)(220))), System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(53)), ((System.Byte)(63))), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabCtrl.Location = new System.Drawing.Point(0, 0);
			this.tabCtrl.Margins = new System.Drawing.Printing.Margins(4, 6, 53, 6);
			this.tabCtrl.Name = "tabCtrl";
			this.tabCtrl.Size = new System.Drawing.Size(224, 632);
			this.tabCtrl.TabIndex = 54;
			this.tabCtrl.TabPages.AddRange(new CustomTabPage[] {
																   this.hairColorPage,
																   this.paintPage,
																   this.funPage});
			this.tabCtrl.PageActivated += new Bradanor.PrivaVio.Gui.TabPageEventHandler(this.tabCtrl_PageActivated);
			// 
			// hairColorPage
			// 
			this.hairColorPage.Controls.Add(this.hairColorLabelHeader);
			this.hairColorPage.Controls.Add(this.colorizeHairBtn);
			this.hairColorPage.Controls.Add(this.colorSliderPanel);
			this.hairColorPage.Controls.Add(this.hcolorBtn);
			this.hairColorPage.Controls.Add(this.hairColorLabel);
			this.hairColorPage.Controls.Add(this.scissorsBtn);
			this.hairColorPage.Name = "hairColorPage";
			this.hairColorPage.TabIndex = 0;
			// 
			// hairColorLabelHeader
			// 
			this.hairColorLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hairColorLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.hairColorLabelHeader.Location = new System.Drawing.Point(2, 0);
			this.hairColorLabelHeader.Name = "hairColorLabelHeader";
			this.hairColorLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.hairColorLabelHeader.Size = new System.Drawing.Size(210, 32);
			this.hairColorLabelHeader.TabIndex = 44;
			this.hairColorLabelHeader.Text = "COLOR PROPERTY";
			this.hairColorLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// colorizeHairBtn
			// 
			this.colorizeHairBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorizeHairBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorizeHairBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorizeHairBtn.ForeColor = System.Drawing.Color.White;
			this.colorizeHairBtn.Location = new System.Drawing.Point(72, 64);
			this.colorizeHairBtn.LockResize = false;
			this.colorizeHairBtn.Name = "colorizeHairBtn";
			this.colorizeHairBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorizeHairBtn.NormalSkin")));
			this.colorizeHairBtn.Size = new System.Drawing.Size(64, 64);
			this.colorizeHairBtn.TabIndex = 43;
			this.colorizeHairBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.colorizeHairBtn.UsedPushingState = true;
			this.colorizeHairBtn.Click += new System.EventHandler(this.colorizeHairBtn_Click);
			// 
			// colorSliderPanel
			// 
			this.colorSliderPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.colorSliderPanel.BackColor = System.Drawing.Color.Transparent;
			this.colorSliderPanel.Controls.Add(this.colorizerSlider);
			this.colorSliderPanel.Controls.Add(this.sliderErase);
			this.colorSliderPanel.Controls.Add(this.colorizerHairSlider);
			this.colorSliderPanel.Location = new System.Drawing.Point(-4, 130);
			this.colorSliderPanel.Name = "colorSliderPanel";
			this.colorSliderPanel.Size = new System.Drawing.Size(207, 482);
			this.colorSliderPanel.TabIndex = 42;
			// 
			// colorizerSlider
			// 
			this.colorizerSlider.BackColor = System.Drawing.Color.Transparent;
			this.colorizerSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colorizerSlider.EndColor = System.Drawing.Color.Empty;
			this.colorizerSlider.Fade = 1F;
			this.colorizerSlider.Location = new System.Drawing.Point(0, 0);
			this.colorizerSlider.Name = "colorizerSlider";
			this.colorizerSlider.Radius = 25;
			this.colorizerSlider.SelectedColor = System.Drawing.Color.Gray;
			this.colorizerSlider.Size = new System.Drawing.Size(207, 482);
			this.colorizerSlider.StartColor = System.Drawing.Color.Empty;
			this.colorizerSlider.TabIndex = 43;
			this.colorizerSlider.TuningChanged += new System.EventHandler(this.colorizerSlider_TuningChanged);
			// 
			// sliderErase
			// 
			this.sliderErase.BackColor = System.Drawing.Color.Transparent;
			this.sliderErase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderErase.EndColor = System.Drawing.Color.Empty;
			this.sliderErase.Intensivity = 25;
			this.sliderErase.Location = new System.Drawing.Point(0, 0);
			this.sliderErase.Name = "sliderErase";
			this.sliderErase.PenWidth = 25;
			this.sliderErase.SetTextPageProperty = Bradanor.PrivaVio.Tools.PenSlider.TextPageProperty.Erasor;
			this.sliderErase.Size = new System.Drawing.Size(207, 482);
			this.sliderErase.StartColor = System.Drawing.Color.Empty;
			this.sliderErase.TabIndex = 46;
			this.sliderErase.TuningChanged += new System.EventHandler(this.sliderErase_TuningChanged);
			// 
			// colorizerHairSlider
			// 
			this.colorizerHairSlider.BackColor = System.Drawing.Color.Transparent;
			this.colorizerHairSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colorizerHairSlider.EndColor = System.Drawing.Color.Empty;
			this.colorizerHairSlider.Location = new System.Drawing.Point(0, 0);
			this.colorizerHairSlider.Name = "colorizerHairSlider";
			this.colorizerHairSlider.Size = new System.Drawing.Size(207, 482);
			this.colorizerHairSlider.StartColor = System.Drawing.Color.Empty;
			this.colorizerHairSlider.TabIndex = 45;
			this.colorizerHairSlider.TuningChanged += new System.EventHandler(this.colorizerHairSlider_TuningChanged);
			// 
			// hcolorBtn
			// 
			this.hcolorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hcolorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.hcolorBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.hcolorBtn.ForeColor = System.Drawing.Color.White;
			this.hcolorBtn.Location = new System.Drawing.Point(8, 64);
			this.hcolorBtn.LockResize = false;
			this.hcolorBtn.Name = "hcolorBtn";
			this.hcolorBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("hcolorBtn.NormalSkin")));
			this.hcolorBtn.Size = new System.Drawing.Size(64, 64);
			this.hcolorBtn.TabIndex = 38;
			this.hcolorBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.hcolorBtn.UsedPushingState = true;
			this.hcolorBtn.Click += new System.EventHandler(this.hcolorBtn_Click);
			// 
			// hairColorLabel
			// 
			this.hairColorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.hairColorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.hairColorLabel.Location = new System.Drawing.Point(1, 31);
			this.hairColorLabel.Name = "hairColorLabel";
			this.hairColorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.hairColorLabel.Size = new System.Drawing.Size(210, 32);
			this.hairColorLabel.TabIndex = 36;
			this.hairColorLabel.Text = "Colour your hair in yuor favourite colours.";
			this.hairColorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// scissorsBtn
			// 
			this.scissorsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.scissorsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.scissorsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.scissorsBtn.ForeColor = System.Drawing.Color.White;
			this.scissorsBtn.Location = new System.Drawing.Point(136, 64);
			this.scissorsBtn.LockResize = false;
			this.scissorsBtn.Name = "scissorsBtn";
			this.scissorsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("scissorsBtn.NormalSkin")));
			this.scissorsBtn.Size = new System.Drawing.Size(64, 64);
			this.scissorsBtn.TabIndex = 40;
			this.scissorsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.scissorsBtn.UsedPushingState = true;
			this.scissorsBtn.Click += new System.EventHandler(this.eraserBtn_Click);
			// 
			// paintPage
			// 
			this.paintPage.Controls.Add(this.makeupLabelHeader);
			this.paintPage.Controls.Add(this.paintSliderPanel);
			this.paintPage.Controls.Add(this.makeupDiffuseBtn);
			this.paintPage.Controls.Add(this.makeupEraserBtn);
			this.paintPage.Controls.Add(this.makeupBrushBtn);
			this.paintPage.Controls.Add(this.makeupLabel);
			this.paintPage.Name = "paintPage";
			this.paintPage.TabIndex = 0;
			// 
			// makeupLabelHeader
			// 
			this.makeupLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.makeupLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.makeupLabelHeader.Location = new System.Drawing.Point(2, 0);
			this.makeupLabelHeader.Name = "makeupLabelHeader";
			this.makeupLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.makeupLabelHeader.Size = new System.Drawing.Size(210, 32);
			this.makeupLabelHeader.TabIndex = 45;
			this.makeupLabelHeader.Text = "STYLE";
			this.makeupLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// paintSliderPanel
			// 
			this.paintSliderPanel.Controls.Add(this.sliderBrush);
			this.paintSliderPanel.Controls.Add(this.sliderSmartErase);
			this.paintSliderPanel.Controls.Add(this.sliderDiffuse);
			this.paintSliderPanel.Location = new System.Drawing.Point(4, 130);
			this.paintSliderPanel.Name = "paintSliderPanel";
			this.paintSliderPanel.Size = new System.Drawing.Size(207, 482);
			this.paintSliderPanel.TabIndex = 43;
			// 
			// sliderBrush
			// 
			this.sliderBrush.BackColor = System.Drawing.Color.Transparent;
			this.sliderBrush.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderBrush.EndColor = System.Drawing.Color.Empty;
			this.sliderBrush.Intensivity = 50;
			this.sliderBrush.Location = new System.Drawing.Point(0, 0);
			this.sliderBrush.Name = "sliderBrush";
			this.sliderBrush.PenTransparency = 128;
			this.sliderBrush.PenWidth = 48;
			this.sliderBrush.SelectedColor = System.Drawing.Color.Gray;
			this.sliderBrush.Size = new System.Drawing.Size(207, 482);
			this.sliderBrush.StartColor = System.Drawing.Color.Empty;
			this.sliderBrush.TabIndex = 44;
			this.sliderBrush.TuningChanged += new System.EventHandler(this.sliderBrush_TuningChanged);
			// 
			// sliderSmartErase
			// 
			this.sliderSmartErase.BackColor = System.Drawing.Color.Transparent;
			this.sliderSmartErase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderSmartErase.EndColor = System.Drawing.Color.Empty;
			this.sliderSmartErase.Intensivity = 25;
			this.sliderSmartErase.Location = new System.Drawing.Point(0, 0);
			this.sliderSmartErase.Name = "sliderSmartErase";
			this.sliderSmartErase.PenWidth = 25;
			this.sliderSmartErase.SetTextPageProperty = Bradanor.PrivaVio.Tools.PenSlider.TextPageProperty.SmartErasor;
			this.sliderSmartErase.Size = new System.Drawing.Size(207, 482);
			this.sliderSmartErase.StartColor = System.Drawing.Color.Empty;
			this.sliderSmartErase.TabIndex = 45;
			this.sliderSmartErase.TuningChanged += new System.EventHandler(this.sliderSmartErase_TuningChanged);
			// 
			// sliderDiffuse
			// 
			this.sliderDiffuse.BackColor = System.Drawing.Color.Transparent;
			this.sliderDiffuse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderDiffuse.EndColor = System.Drawing.Color.Empty;
			this.sliderDiffuse.Location = new System.Drawing.Point(0, 0);
			this.sliderDiffuse.Name = "sliderDiffuse";
			this.sliderDiffuse.PenWidth = 48;
			this.sliderDiffuse.Size = new System.Drawing.Size(207, 482);
			this.sliderDiffuse.StartColor = System.Drawing.Color.Empty;
			this.sliderDiffuse.TabIndex = 46;
			this.sliderDiffuse.TuningChanged += new System.EventHandler(this.sliderDiffuse_TuningChanged);
			// 
			// makeupDiffuseBtn
			// 
			this.makeupDiffuseBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.makeupDiffuseBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.makeupDiffuseBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.makeupDiffuseBtn.ForeColor = System.Drawing.Color.White;
			this.makeupDiffuseBtn.Location = new System.Drawing.Point(136, 64);
			this.makeupDiffuseBtn.LockResize = false;
			this.makeupDiffuseBtn.Name = "makeupDiffuseBtn";
			this.makeupDiffuseBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("makeupDiffuseBtn.NormalSkin")));
			this.makeupDiffuseBtn.Size = new System.Drawing.Size(64, 64);
			this.makeupDiffuseBtn.TabIndex = 42;
			this.makeupDiffuseBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.makeupDiffuseBtn.UsedPushingState = true;
			this.makeupDiffuseBtn.Click += new System.EventHandler(this.diffuseBtn_Click);
			// 
			// makeupEraserBtn
			// 
			this.makeupEraserBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.makeupEraserBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.makeupEraserBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.makeupEraserBtn.ForeColor = System.Drawing.Color.White;
			this.makeupEraserBtn.Location = new System.Drawing.Point(72, 64);
			this.makeupEraserBtn.LockResize = false;
			this.makeupEraserBtn.Name = "makeupEraserBtn";
			this.makeupEraserBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("makeupEraserBtn.NormalSkin")));
			this.makeupEraserBtn.Size = new System.Drawing.Size(64, 64);
			this.makeupEraserBtn.TabIndex = 39;
			this.makeupEraserBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.makeupEraserBtn.UsedPushingState = true;
			this.makeupEraserBtn.Click += new System.EventHandler(this.makeupEraserBtn_Click);
			// 
			// makeupBrushBtn
			// 
			this.makeupBrushBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.makeupBrushBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.makeupBrushBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.makeupBrushBtn.ForeColor = System.Drawing.Color.White;
			this.makeupBrushBtn.Location = new System.Drawing.Point(8, 64);
			this.makeupBrushBtn.LockResize = false;
			this.makeupBrushBtn.Name = "makeupBrushBtn";
			this.makeupBrushBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("makeupBrushBtn.NormalSkin")));
			this.makeupBrushBtn.Size = new System.Drawing.Size(64, 64);
			this.makeupBrushBtn.TabIndex = 38;
			this.makeupBrushBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.makeupBrushBtn.UsedPushingState = true;
			this.makeupBrushBtn.Click += new System.EventHandler(this.brushBtn_Click);
			// 
			// makeupLabel
			// 
			this.makeupLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.makeupLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.makeupLabel.Location = new System.Drawing.Point(1, 31);
			this.makeupLabel.Name = "makeupLabel";
			this.makeupLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.makeupLabel.Size = new System.Drawing.Size(210, 32);
			this.makeupLabel.TabIndex = 36;
			this.makeupLabel.Text = "Make up your face in your favourite styles.";
			this.makeupLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// funPage
			// 
			this.funPage.Controls.Add(this.funLabelHeader);
			this.funPage.Controls.Add(this.funSliderPanel);
			this.funPage.Controls.Add(this.funFoneBtn);
			this.funPage.Controls.Add(this.funSharpBtn);
			this.funPage.Controls.Add(this.funBlurBtn);
			this.funPage.Controls.Add(this.funSparkBtn);
			this.funPage.Controls.Add(this.funJittBtn);
			this.funPage.Controls.Add(this.funGrayBtn);
			this.funPage.Controls.Add(this.funLabel);
			this.funPage.Name = "funPage";
			this.funPage.TabIndex = 0;
			// 
			// funLabelHeader
			// 
			this.funLabelHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funLabelHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funLabelHeader.Location = new System.Drawing.Point(2, 0);
			this.funLabelHeader.Name = "funLabelHeader";
			this.funLabelHeader.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.funLabelHeader.Size = new System.Drawing.Size(210, 32);
			this.funLabelHeader.TabIndex = 49;
			this.funLabelHeader.Text = "FUN";
			this.funLabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// funSliderPanel
			// 
			this.funSliderPanel.Controls.Add(this.sliderChangeFone);
			this.funSliderPanel.Controls.Add(this.sliderSharpen);
			this.funSliderPanel.Controls.Add(this.sliderGray);
			this.funSliderPanel.Controls.Add(this.sliderBlur);
			this.funSliderPanel.Controls.Add(this.sliderSparkle);
			this.funSliderPanel.Controls.Add(this.sliderJitter);
			this.funSliderPanel.Location = new System.Drawing.Point(8, 225);
			this.funSliderPanel.Name = "funSliderPanel";
			this.funSliderPanel.Size = new System.Drawing.Size(205, 339);
			this.funSliderPanel.TabIndex = 52;
			// 
			// sliderChangeFone
			// 
			this.sliderChangeFone.BackColor = System.Drawing.Color.Transparent;
			this.sliderChangeFone.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderChangeFone.EndColor = System.Drawing.Color.Empty;
			this.sliderChangeFone.Location = new System.Drawing.Point(0, 0);
			this.sliderChangeFone.Name = "sliderChangeFone";
			this.sliderChangeFone.Size = new System.Drawing.Size(205, 339);
			this.sliderChangeFone.StartColor = System.Drawing.Color.Empty;
			this.sliderChangeFone.TabIndex = 53;
			// 
			// sliderSharpen
			// 
			this.sliderSharpen.BackColor = System.Drawing.Color.Transparent;
			this.sliderSharpen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderSharpen.EffectObject = null;
			this.sliderSharpen.EndColor = System.Drawing.Color.Empty;
			this.sliderSharpen.Location = new System.Drawing.Point(0, 0);
			this.sliderSharpen.Name = "sliderSharpen";
			this.sliderSharpen.Size = new System.Drawing.Size(205, 339);
			this.sliderSharpen.StartColor = System.Drawing.Color.Empty;
			this.sliderSharpen.TabIndex = 57;
			// 
			// sliderGray
			// 
			this.sliderGray.BackColor = System.Drawing.Color.Transparent;
			this.sliderGray.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderGray.EffectObject = null;
			this.sliderGray.EndColor = System.Drawing.Color.Empty;
			this.sliderGray.Location = new System.Drawing.Point(0, 0);
			this.sliderGray.Name = "sliderGray";
			this.sliderGray.Size = new System.Drawing.Size(205, 339);
			this.sliderGray.StartColor = System.Drawing.Color.Empty;
			this.sliderGray.TabIndex = 53;
			// 
			// sliderBlur
			// 
			this.sliderBlur.BackColor = System.Drawing.Color.Transparent;
			this.sliderBlur.BlurObject = null;
			this.sliderBlur.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderBlur.EndColor = System.Drawing.Color.Empty;
			this.sliderBlur.Intensity = 0;
			this.sliderBlur.Location = new System.Drawing.Point(0, 0);
			this.sliderBlur.Name = "sliderBlur";
			this.sliderBlur.Size = new System.Drawing.Size(205, 339);
			this.sliderBlur.StartColor = System.Drawing.Color.Empty;
			this.sliderBlur.TabIndex = 56;
			this.sliderBlur.Weight = 6;
			// 
			// sliderSparkle
			// 
			this.sliderSparkle.BackColor = System.Drawing.Color.Transparent;
			this.sliderSparkle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderSparkle.EndColor = System.Drawing.Color.Empty;
			this.sliderSparkle.Intension = 2;
			this.sliderSparkle.Lenght = 10;
			this.sliderSparkle.Location = new System.Drawing.Point(0, 0);
			this.sliderSparkle.Name = "sliderSparkle";
			this.sliderSparkle.SelectedColor = System.Drawing.Color.White;
			this.sliderSparkle.Size = new System.Drawing.Size(205, 339);
			this.sliderSparkle.StartColor = System.Drawing.Color.Empty;
			this.sliderSparkle.TabIndex = 55;
			this.sliderSparkle.TuningChanged += new System.EventHandler(this.sliderSparkle_TuningChanged);
			// 
			// sliderJitter
			// 
			this.sliderJitter.BackColor = System.Drawing.Color.Transparent;
			this.sliderJitter.Degree = ((short)(0));
			this.sliderJitter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderJitter.EndColor = System.Drawing.Color.Empty;
			this.sliderJitter.JitterObject = null;
			this.sliderJitter.Location = new System.Drawing.Point(0, 0);
			this.sliderJitter.Name = "sliderJitter";
			this.sliderJitter.Size = new System.Drawing.Size(205, 339);
			this.sliderJitter.StartColor = System.Drawing.Color.Empty;
			this.sliderJitter.TabIndex = 54;
			// 
			// funFoneBtn
			// 
			this.funFoneBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funFoneBtn.ClickWhenPushed = false;
			this.funFoneBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.funFoneBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funFoneBtn.ForeColor = System.Drawing.Color.White;
			this.funFoneBtn.Location = new System.Drawing.Point(136, 128);
			this.funFoneBtn.LockResize = false;
			this.funFoneBtn.Name = "funFoneBtn";
			this.funFoneBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("funFoneBtn.NormalSkin")));
			this.funFoneBtn.Size = new System.Drawing.Size(64, 64);
			this.funFoneBtn.TabIndex = 51;
			this.funFoneBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.funFoneBtn.UsedPushingState = true;
			this.funFoneBtn.Click += new System.EventHandler(this.zebraBtn_Click);
			// 
			// funSharpBtn
			// 
			this.funSharpBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funSharpBtn.ClickWhenPushed = false;
			this.funSharpBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.funSharpBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funSharpBtn.ForeColor = System.Drawing.Color.White;
			this.funSharpBtn.Location = new System.Drawing.Point(72, 128);
			this.funSharpBtn.LockResize = false;
			this.funSharpBtn.Name = "funSharpBtn";
			this.funSharpBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("funSharpBtn.NormalSkin")));
			this.funSharpBtn.Size = new System.Drawing.Size(64, 64);
			this.funSharpBtn.TabIndex = 50;
			this.funSharpBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.funSharpBtn.UsedPushingState = true;
			this.funSharpBtn.Click += new System.EventHandler(this.sharpBtn_Click);
			// 
			// funBlurBtn
			// 
			this.funBlurBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funBlurBtn.ClickWhenPushed = false;
			this.funBlurBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.funBlurBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funBlurBtn.ForeColor = System.Drawing.Color.White;
			this.funBlurBtn.Location = new System.Drawing.Point(8, 128);
			this.funBlurBtn.LockResize = false;
			this.funBlurBtn.Name = "funBlurBtn";
			this.funBlurBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("funBlurBtn.NormalSkin")));
			this.funBlurBtn.Size = new System.Drawing.Size(64, 64);
			this.funBlurBtn.TabIndex = 49;
			this.funBlurBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.funBlurBtn.UsedPushingState = true;
			this.funBlurBtn.Click += new System.EventHandler(this.blurBtn_Click);
			// 
			// funSparkBtn
			// 
			this.funSparkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funSparkBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.funSparkBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funSparkBtn.ForeColor = System.Drawing.Color.White;
			this.funSparkBtn.Location = new System.Drawing.Point(136, 64);
			this.funSparkBtn.LockResize = false;
			this.funSparkBtn.Name = "funSparkBtn";
			this.funSparkBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("funSparkBtn.NormalSkin")));
			this.funSparkBtn.Size = new System.Drawing.Size(64, 64);
			this.funSparkBtn.TabIndex = 47;
			this.funSparkBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.funSparkBtn.UsedPushingState = true;
			this.funSparkBtn.Click += new System.EventHandler(this.sparkelBtn_Click);
			// 
			// funJittBtn
			// 
			this.funJittBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funJittBtn.ClickWhenPushed = false;
			this.funJittBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.funJittBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funJittBtn.ForeColor = System.Drawing.Color.White;
			this.funJittBtn.Location = new System.Drawing.Point(72, 64);
			this.funJittBtn.LockResize = false;
			this.funJittBtn.Name = "funJittBtn";
			this.funJittBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("funJittBtn.NormalSkin")));
			this.funJittBtn.Size = new System.Drawing.Size(64, 64);
			this.funJittBtn.TabIndex = 46;
			this.funJittBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.funJittBtn.UsedPushingState = true;
			this.funJittBtn.Click += new System.EventHandler(this.jitterBtn_Click);
			// 
			// funGrayBtn
			// 
			this.funGrayBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funGrayBtn.ClickWhenPushed = false;
			this.funGrayBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.funGrayBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funGrayBtn.ForeColor = System.Drawing.Color.White;
			this.funGrayBtn.Location = new System.Drawing.Point(8, 64);
			this.funGrayBtn.LockResize = false;
			this.funGrayBtn.Name = "funGrayBtn";
			this.funGrayBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("funGrayBtn.NormalSkin")));
			this.funGrayBtn.Size = new System.Drawing.Size(64, 64);
			this.funGrayBtn.TabIndex = 45;
			this.funGrayBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.funGrayBtn.UsedPushingState = true;
			this.funGrayBtn.Click += new System.EventHandler(this.grayScaleBtn_Click);
			// 
			// funLabel
			// 
			this.funLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.funLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.funLabel.Location = new System.Drawing.Point(1, 31);
			this.funLabel.Name = "funLabel";
			this.funLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.funLabel.Size = new System.Drawing.Size(210, 32);
			this.funLabel.TabIndex = 43;
			this.funLabel.Text = "Make a fun with your picture.";
			this.funLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dodgeSlider
			// 
			this.dodgeSlider.BackColor = System.Drawing.Color.Transparent;
			this.dodgeSlider.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dodgeSlider.EndColor = System.Drawing.Color.Empty;
			this.dodgeSlider.Expouser = 10;
			this.dodgeSlider.Intensivity = 50;
			this.dodgeSlider.Location = new System.Drawing.Point(0, 0);
			this.dodgeSlider.Name = "dodgeSlider";
			this.dodgeSlider.PenWidth = 48;
			this.dodgeSlider.Size = new System.Drawing.Size(212, 482);
			this.dodgeSlider.StartColor = System.Drawing.Color.Empty;
			this.dodgeSlider.TabIndex = 43;
			this.dodgeSlider.TuningChanged += new System.EventHandler(this.dodgeSlider_TuningChanged);
			// 
			// sliderScissor
			// 
			this.sliderScissor.BackColor = System.Drawing.Color.Transparent;
			this.sliderScissor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sliderScissor.EndColor = System.Drawing.Color.Empty;
			this.sliderScissor.Intension = 10;
			this.sliderScissor.Length = 70;
			this.sliderScissor.Location = new System.Drawing.Point(0, 0);
			this.sliderScissor.Name = "sliderScissor";
			this.sliderScissor.Size = new System.Drawing.Size(212, 482);
			this.sliderScissor.StartColor = System.Drawing.Color.Empty;
			this.sliderScissor.TabIndex = 37;
			this.sliderScissor.Thickness = 4;
			this.sliderScissor.TuningChanged += new System.EventHandler(this.sliderScissor_TuningChanged);
			// 
			// toolsManager
			// 
			this.toolsManager.SelectedColor = System.Drawing.Color.White;
			this.toolsManager.ToolChanged += new Bradanor.PrivaVio.Tools.ToolsManager.ToolChangedHandler(this.toolsManager_ToolChanged);
			this.toolsManager.ToolPropertyChanged += new Bradanor.PrivaVio.Tools.ToolsManager.ToolPropertyChangedHandler(this.toolsManager_ToolPropertyChanged);
			// 
			// ToolsPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.tabCtrl);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(49)), ((System.Byte)(179)), ((System.Byte)(221)));
			this.Name = "ToolsPanel";
			this.Size = new System.Drawing.Size(224, 632);
			this.Load += new System.EventHandler(this.ToolsPanel_Load);
			this.VisibleChanged += new System.EventHandler(this.ToolsPanel_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label1)).EndInit();
			this.tabCtrl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.hairColorPage)).EndInit();
			this.hairColorPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.hairColorLabelHeader)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorizeHairBtn)).EndInit();
			this.colorSliderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.hcolorBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hairColorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scissorsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paintPage)).EndInit();
			this.paintPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.makeupLabelHeader)).EndInit();
			this.paintSliderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.makeupDiffuseBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.makeupEraserBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.makeupBrushBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.makeupLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funPage)).EndInit();
			this.funPage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.funLabelHeader)).EndInit();
			this.funSliderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.funFoneBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funSharpBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funBlurBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funSparkBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funJittBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funGrayBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.funLabel)).EndInit();
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// On load
		/// apply notificators
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ToolsPanel_Load(object sender, EventArgs e)
		{
			// These subscriptions are made on Load rather than in the constructor, because Parent
			// is only known once the panel has been placed.
			workArea.ActiveLayerChanged += new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			workArea.MouseUp += new MouseEventHandler(workArea_MouseUp);		

			// Panel activation events are received only when the direct parent is an
			// AnimationPanel. Under any other parent, ToolsPanel_PanelActivated and
			// ToolsPanel_PanelDeactivated never run.
			if( this.Parent is AnimationPanel )
			{
				((AnimationPanel)this.Parent).PanelActivated += new ControlEventHandler(ToolsPanel_PanelActivated);			
				((AnimationPanel)this.Parent).PanelDeactivated += new ControlEventHandler(ToolsPanel_PanelDeactivated);			
			}

			// At start, every slider on the three pages is hidden and every button is un-pushed,
			// so no tool appears selected.
			HideAllSliders(this.colorSliderPanel);
			HideAllSliders(this.paintSliderPanel);
			HideAllSliders(this.funSliderPanel);

			// Each page's Tag holds the button that represents that page; PageActivated reads it
			// back. Button clicks replace it with the pushed button, or with null when their tool
			// is switched off.
			this.hairColorPage.Tag = this.hcolorBtn;
			this.paintPage.Tag = this.makeupBrushBtn;
			this.funPage.Tag = this.funGrayBtn;
		}

		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
		}
		#endregion

		#region KeyEvent handlers
		/// <summary>
		/// The hair tools work only on a layer that is not the base layer. With no active layer, or
		/// the base layer active, all three buttons are disabled.
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			// scissors button enable / disable
			if( workArea.ActiveLayer == null )
				this.scissorsBtn.Enabled = false;
			else
				if( workArea.ActiveLayer == workArea.BaseLayer )
					this.scissorsBtn.Enabled = false;
				else
					this.scissorsBtn.Enabled = true;
			this.hcolorBtn.Enabled = this.colorizeHairBtn.Enabled = scissorsBtn.Enabled;

			// The handler requires an OnDeleteActiveLayer argument; any other EventArgs type
			// throws on this cast. When a layer was deleted, the dropper is dropped, its sliders
			// are hidden, and the base layer becomes active.
			if( ((OnDeleteActiveLayer)args).Reason == true )
			{
				// Switching to Nope reaches the default case of toolsManager_ToolChanged, which
				// hides the sliders on all three pages.
				if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Dropper )
					toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;

				HideAllSliders(paintSliderPanel);
				HideAllSliders(colorSliderPanel);
				workArea.SetActivLayerFromObj(workArea.BaseLayer);	
			}
		}

		/// <summary>
		/// For example, an attribute of "Visible" or "visible" gives true, and "hidden" gives
		/// false.
		/// </summary>
		private bool IsHairFormTabVisible()
		{
			Localizer localizer = Localizer.Instance;
			object obj = localizer.GetAttribute(XmlNodes.HairFormTab,XmlAttributes.Visible);
			// The comparison ignores case. A missing attribute counts as not visible.
			return (obj != null && obj.ToString().ToUpper() == "VISIBLE") ? true : false;
		}

		/// <summary>
		/// The same test as IsHairFormTabVisible, applied to the hair colour tab node.
		/// </summary>
		private bool IsHairColorTabVisible()
		{
			Localizer localizer = Localizer.Instance;
			object obj = localizer.GetAttribute(XmlNodes.HairColorTab,XmlAttributes.Visible);
			return (obj != null && obj.ToString().ToUpper() == "VISIBLE") ? true : false;
		}
		#endregion

		#region ILocalizable Members
		/// <summary>
		/// Removing a page here is one-way: a later call with other settings does not add it back.
		/// The hair colour buttons get skins and tooltips only when their page stays. The labels,
		/// makeup and fun buttons, sliders and page buttons are restyled on every call that reaches
		/// them.
		/// </summary>
		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
		{
			try
			{
				// If localizer is null, nothing is changed. Any exception later on is swallowed,
				// so the steps after a failing resource are skipped.
				if(localizer == null)
					return;

				this.Cursor = HMCursors.DefaultCursor;
				
				// The panel's own string is stored on the shared localizer as its Description, so
				// it replaces whatever was there before this call.
				localizer.Description = localizer.GetString(XmlNodes.ToolsPanel);

				if(HMHelper.ItemIsVisible(XmlNodes.HairColorTab))
				{
					#region Hair color tab
					// Each button takes four skins (normal, active, pressed and selected) and a
					// tooltip, all from one node.
					this.hcolorBtn.NormalSkin = localizer.GetImage( XmlNodes.Colorize );
					this.hcolorBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Colorize, XmlAttributes.ActiveSkin);
					this.hcolorBtn.PressedSkin = localizer.GetImage( XmlNodes.Colorize, XmlAttributes.PressedSkin);
					this.hcolorBtn.SelectedSkin = localizer.GetImage( XmlNodes.Colorize, XmlAttributes.SelectedSkin);
					toolTip.SetToolTip( this.hcolorBtn, localizer.GetHint(XmlNodes.Colorize) );	

					this.colorizeHairBtn.NormalSkin = localizer.GetImage( XmlNodes.HairPaint );
					this.colorizeHairBtn.ActiveSkin = localizer.GetImage ( XmlNodes.HairPaint, XmlAttributes.ActiveSkin);
					this.colorizeHairBtn.PressedSkin = localizer.GetImage( XmlNodes.HairPaint, XmlAttributes.PressedSkin);
					this.colorizeHairBtn.SelectedSkin = localizer.GetImage( XmlNodes.HairPaint, XmlAttributes.SelectedSkin);
					toolTip.SetToolTip( this.colorizeHairBtn, localizer.GetHint(XmlNodes.HairPaint) );

					this.scissorsBtn.NormalSkin = localizer.GetImage( XmlNodes.NailCutter );
					this.scissorsBtn.ActiveSkin = localizer.GetImage ( XmlNodes.NailCutter, XmlAttributes.ActiveSkin);
					this.scissorsBtn.PressedSkin = localizer.GetImage( XmlNodes.NailCutter, XmlAttributes.PressedSkin);
					this.scissorsBtn.SelectedSkin = localizer.GetImage( XmlNodes.NailCutter, XmlAttributes.SelectedSkin);
					toolTip.SetToolTip( this.scissorsBtn, localizer.GetHint(XmlNodes.NailCutter) );

					#endregion
				}
				else
				{
					// Hidden tabs are removed from the control rather than just disabled. DoLayout
					// at the end then arranges only the tabs that are left.
					this.tabCtrl.TabPages.Remove(this.hairColorPage);
				}
				
				#region Localize
				// Common localize
				if( !HMHelper.ItemIsVisible(XmlNodes.MakeupTab) )
				{
					this.tabCtrl.TabPages.Remove(this.paintPage);
				}

				if( !HMHelper.ItemIsVisible(XmlNodes.FunTab) )
				{
					this.tabCtrl.TabPages.Remove(this.funPage);
				}

				this.hairColorLabel.Text =  localizer.GetString(XmlNodes.HairColorTab);
				this.hairColorLabel.Font = localizer.GetFont( XmlNodes.DefFont );
				this.hairColorLabel.ForeColor = localizer.GetColor( XmlNodes.DefFont, XmlAttributes.Foreground);
				this.hairColorLabelHeader.Text = localizer.GetString(XmlNodes.ColorProperty);
				this.hairColorLabelHeader.Font = localizer.GetFont( XmlNodes.DefSmallFont );
				this.hairColorLabelHeader.ForeColor = localizer.GetColor( XmlNodes.DefFont, XmlAttributes.Foreground);

				this.makeupLabel.Text =  localizer.GetString(XmlNodes.MakeupTab);
				this.makeupLabel.Font = localizer.GetFont( XmlNodes.DefFont );
				this.makeupLabel.ForeColor = localizer.GetColor( XmlNodes.DefFont, XmlAttributes.Foreground);
				this.makeupLabelHeader.Text = localizer.GetString(XmlNodes.Style);;
				this.makeupLabelHeader.Font = localizer.GetFont( XmlNodes.DefSmallFont );;
				this.makeupLabelHeader.ForeColor = localizer.GetColor( XmlNodes.DefFont, XmlAttributes.Foreground);
			
				this.funLabel.Text =  localizer.GetString(XmlNodes.FunTab);
				this.funLabel.Font = localizer.GetFont( XmlNodes.DefFont );
				this.funLabel.ForeColor = localizer.GetColor( XmlNodes.DefFont, XmlAttributes.Foreground);
				this.funLabelHeader.Text = localizer.GetString(XmlNodes.Fun);
				this.funLabelHeader.Font = localizer.GetFont( XmlNodes.DefSmallFont );
				this.funLabelHeader.ForeColor = localizer.GetColor( XmlNodes.DefFont, XmlAttributes.Foreground);

				#region Makeup tab
				this.makeupBrushBtn.NormalSkin = localizer.GetImage( XmlNodes.Paint );
				this.makeupBrushBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Paint, XmlAttributes.ActiveSkin);
				this.makeupBrushBtn.PressedSkin = localizer.GetImage( XmlNodes.Paint, XmlAttributes.PressedSkin);
				this.makeupBrushBtn.SelectedSkin = localizer.GetImage( XmlNodes.Paint, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.makeupBrushBtn, localizer.GetHint(XmlNodes.Paint) );
			
				this.makeupEraserBtn.NormalSkin = localizer.GetImage( XmlNodes.Eraser );
				this.makeupEraserBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Eraser, XmlAttributes.ActiveSkin);
				this.makeupEraserBtn.PressedSkin = localizer.GetImage( XmlNodes.Eraser, XmlAttributes.PressedSkin);
				this.makeupEraserBtn.SelectedSkin = localizer.GetImage( XmlNodes.Eraser, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.makeupEraserBtn, localizer.GetHint(XmlNodes.Eraser) );

				this.makeupDiffuseBtn.NormalSkin = localizer.GetImage( XmlNodes.Diffuse );
				this.makeupDiffuseBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Diffuse, XmlAttributes.ActiveSkin);
				this.makeupDiffuseBtn.PressedSkin = localizer.GetImage( XmlNodes.Diffuse, XmlAttributes.PressedSkin);
				this.makeupDiffuseBtn.SelectedSkin = localizer.GetImage( XmlNodes.Diffuse, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.makeupDiffuseBtn, localizer.GetHint(XmlNodes.Diffuse) );				
				#endregion
				#region Fun tab
				// On the fun page, the node names do not follow the button names: funBlurBtn reads
				// Sparkel, funSharpBtn reads Bibero, funGrayBtn reads Grayscale, funSparkBtn reads
				// Smartblur, funJittBtn reads Sharpness and funFoneBtn reads Zebra.
				this.funBlurBtn.NormalSkin = localizer.GetImage( XmlNodes.Sparkel );
				this.funBlurBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Sparkel, XmlAttributes.ActiveSkin);
				this.funBlurBtn.PressedSkin = localizer.GetImage( XmlNodes.Sparkel, XmlAttributes.PressedSkin);
				this.funBlurBtn.SelectedSkin = localizer.GetImage( XmlNodes.Sparkel, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.funBlurBtn, localizer.GetHint(XmlNodes.Sparkel) );

				this.funSharpBtn.NormalSkin = localizer.GetImage( XmlNodes.Bibero );
				this.funSharpBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Bibero, XmlAttributes.ActiveSkin);
				this.funSharpBtn.PressedSkin = localizer.GetImage( XmlNodes.Bibero, XmlAttributes.PressedSkin);
				this.funSharpBtn.SelectedSkin = localizer.GetImage( XmlNodes.Bibero, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.funSharpBtn, localizer.GetHint(XmlNodes.Bibero) );
				
				this.funGrayBtn.NormalSkin = localizer.GetImage( XmlNodes.Grayscale );
				this.funGrayBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Grayscale, XmlAttributes.ActiveSkin);
				this.funGrayBtn.PressedSkin = localizer.GetImage( XmlNodes.Grayscale, XmlAttributes.PressedSkin);
				this.funGrayBtn.SelectedSkin = localizer.GetImage( XmlNodes.Grayscale, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.funGrayBtn, localizer.GetHint(XmlNodes.Grayscale) );

				this.funSparkBtn.NormalSkin = localizer.GetImage( XmlNodes.Smartblur );
				this.funSparkBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Smartblur, XmlAttributes.ActiveSkin);
				this.funSparkBtn.PressedSkin = localizer.GetImage( XmlNodes.Smartblur, XmlAttributes.PressedSkin);
				this.funSparkBtn.SelectedSkin = localizer.GetImage( XmlNodes.Smartblur, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.funSparkBtn, localizer.GetHint(XmlNodes.Smartblur) );
				
				this.funJittBtn.NormalSkin = localizer.GetImage( XmlNodes.Sharpness );
				this.funJittBtn.ActiveSkin = localizer.GetImage ( XmlNodes.Sharpness, XmlAttributes.ActiveSkin);
				this.funJittBtn.PressedSkin = localizer.GetImage( XmlNodes.Sharpness, XmlAttributes.PressedSkin);
				this.funJittBtn.SelectedSkin = localizer.GetImage( XmlNodes.Sharpness, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.funJittBtn, localizer.GetHint(XmlNodes.Sharpness) );

				this.funFoneBtn.NormalSkin = localizer.GetImage( XmlNodes.Zebra );
				this.funFoneBtn.ActiveSkin = localizer.GetImage( XmlNodes.Zebra, XmlAttributes.ActiveSkin);
				this.funFoneBtn.PressedSkin = localizer.GetImage( XmlNodes.Zebra, XmlAttributes.PressedSkin);
				this.funFoneBtn.SelectedSkin = localizer.GetImage( XmlNodes.Zebra, XmlAttributes.SelectedSkin);
				toolTip.SetToolTip( this.funFoneBtn, localizer.GetHint(XmlNodes.Zebra) );
				#endregion
				#region Localize sliders
				// sliders
				for(int i=0; i<this.colorSliderPanel.Controls.Count; ++i)
					if(this.colorSliderPanel.Controls[i] is ILocalizable)
						((ILocalizable)colorSliderPanel.Controls[i]).Localize(localizer);

				// Only children that implement ILocalizable are localized; any other control in a
				// slider panel is passed over.
				for(int i=0; i<this.paintSliderPanel.Controls.Count; ++i)
					if(this.paintSliderPanel.Controls[i] is ILocalizable)
						((ILocalizable)paintSliderPanel.Controls[i]).Localize(localizer);

				for(int i=0; i<this.funSliderPanel.Controls.Count; ++i)
					if(this.funSliderPanel.Controls[i] is ILocalizable)
						((ILocalizable)funSliderPanel.Controls[i]).Localize(localizer);
				#endregion
				#region PageButtons

				// A page's button is restyled only if that page has a PageButton.
				if(this.hairColorPage.PageButton != null)
				{
					this.hairColorPage.PageButton.NormalSkin = localizer.GetImage ( XmlNodes.HairColorTab );
					this.hairColorPage.PageButton.ActiveSkin = localizer.GetImage ( XmlNodes.HairColorTab, XmlAttributes.ActiveSkin);
					this.hairColorPage.PageButton.PressedSkin = localizer.GetImage ( XmlNodes.HairColorTab, XmlAttributes.PressedSkin);
					this.hairColorPage.PageButton.SelectedSkin = localizer.GetImage ( XmlNodes.HairColorTab, XmlAttributes.SelectedSkin);
					toolTip.SetToolTip( this.hairColorPage.PageButton, localizer.GetHint ( XmlNodes.HairColorTab ) );	
				}

				if(this.paintPage.PageButton != null)
				{
					this.paintPage.PageButton.NormalSkin = localizer.GetImage ( XmlNodes.MakeupTab );
					this.paintPage.PageButton.ActiveSkin = localizer.GetImage ( XmlNodes.MakeupTab, XmlAttributes.ActiveSkin);
					this.paintPage.PageButton.PressedSkin = localizer.GetImage ( XmlNodes.MakeupTab, XmlAttributes.PressedSkin);
					this.paintPage.PageButton.SelectedSkin = localizer.GetImage ( XmlNodes.MakeupTab, XmlAttributes.SelectedSkin);
					toolTip.SetToolTip( this.paintPage.PageButton, localizer.GetHint ( XmlNodes.MakeupTab ) );	
				}

				if(this.funPage.PageButton != null)
				{
					this.funPage.PageButton.NormalSkin = localizer.GetImage ( XmlNodes.FunTab );
					this.funPage.PageButton.ActiveSkin = localizer.GetImage ( XmlNodes.FunTab, XmlAttributes.ActiveSkin);
					this.funPage.PageButton.PressedSkin = localizer.GetImage ( XmlNodes.FunTab, XmlAttributes.PressedSkin);
					this.funPage.PageButton.SelectedSkin = localizer.GetImage ( XmlNodes.FunTab, XmlAttributes.SelectedSkin);
					toolTip.SetToolTip( this.funPage.PageButton, localizer.GetHint ( XmlNodes.FunTab ) );
				}
				#endregion
				#endregion
				// Layout runs last, after any page removals, so the tab buttons are arranged for
				// the pages that remain.
				this.tabCtrl.DoLayout();
			}
			catch(System.Exception)
			{
			}
		}
		#endregion

		#region Tool Actions / DropperNew method
		private void HideAllSliders(Control sliderPanel)
		{
			try
			{
				// This un-pushes every skin button on the page that holds the panel and resets its
				// cursor, then hides every slider on the panel. Any exception, such as a panel
				// with no parent yet, is swallowed.
				foreach( Control c in sliderPanel.Parent.Controls )
					if (c is SkinButton )
					{
						((SkinButton)c).Pushed = false;
						c.Cursor = HMCursors.HandCursor;
					}

				// The sliders are hidden, not removed, so each one keeps its values for the next
				// time its tool is chosen.
				foreach( Control control in sliderPanel.Controls )
					control.Hide();
			}
			catch{}
		}

		/// <summary>
		/// Most cases follow one order. First HideAllSliders clears the page, which also un-pushes
		/// all of its buttons. Next the slider values are copied into args.ToolObject, the slider
		/// is shown and brought to front, and last the tool's button is pushed again. Pushing
		/// before HideAllSliders would be undone by it.
		/// </summary>
		private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args)
		{
			// Undo/redo and hot spots are switched back on for every tool change. The painting
			// cases below then turn hot spots off again for their own tool.
			workArea.UndoRedoEnabled = true;
			workArea.IsEnableHotSpots = true;

			// Outlines are removed only while this panel is shown.
			if( this.Visible == true )
				workArea.RemoveItems(typeof(Outline));
			
			switch( args.Tool )
			{
				case Bradanor.PrivaVio.Tools.Tool.Dodge:
					HideAllSliders(this.colorSliderPanel);
					Dodge dodge = args.ToolObject as Dodge;
					// Each case expects args.ToolObject to be the tool type it names. The as cast
					// gives null for any other type, and the next assignment would then throw.
					dodge.Radius = dodgeSlider.PenWidth;
					// The slider's percentage becomes a 0–1 fraction. For example, an Intensivity
					// of 50 gives a SolidRadius of 0.5.
					dodge.SolidRadius = dodgeSlider.Intensivity / 100f;
					dodge.Expouser = (byte)dodgeSlider.Expouser;
				
					dodgeSlider.SymbolImageScaling = 0.8f;
					this.dodgeSlider.BringToFront();
					this.dodgeSlider.Show();		
				break;
				case Bradanor.PrivaVio.Tools.Tool.Dropper:
					// This remembers the layer that was active when the dropper started. The
					// dropper may change the active layer while sampling, and this layer is made
					// active again when the dropper is released.
					m_LayerForRestoredAfterDropper = this.workArea.ActiveLayer;
					// No sliders are hidden here, so the slider in use stays on screen while
					// sampling. toolsManager_ToolPropertyChanged depends on this when it tests
					// colorizerSlider.Visible.
					workArea.Invalidate();
				break;
				case Bradanor.PrivaVio.Tools.Tool.Colorizer:
					HideAllSliders(this.colorSliderPanel);
					Colorizer colorizer = args.ToolObject as Colorizer;
					colorizer.Fade = this.colorizerSlider.Fade;
					colorizer.Radius = this.colorizerSlider.Radius;
					colorizer.CurrentColor = this.colorizerSlider.SelectedColor;

					this.colorizerSlider.Show();
					this.colorizerSlider.BringToFront();
					this.hcolorBtn.Pushed = true;
					workArea.IsEnableHotSpots = false;
					workArea.Invalidate();
				break;
				
				// No slider values are copied into the hair colourizer here. colorizeHairBtn_Click
				// and colorizerHairSlider_TuningChanged feed it instead.
				case Bradanor.PrivaVio.Tools.Tool.ColorizeHair:
					HideAllSliders(this.colorSliderPanel);
					this.colorizerHairSlider.BringToFront();
					this.colorizerHairSlider.Show();

					this.colorizeHairBtn.Pushed = true;
					workArea.IsEnableHotSpots = false;
					workArea.Invalidate();
					break;
				
				// The makeup eraser uses sliderSmartErase. For example, Intensivity 25 and
				// PenWidth 25 give a SolidRadius of 0.25 and a Radius of 25.
				case Bradanor.PrivaVio.Tools.Tool.MakeupCleaner:
					HideAllSliders(this.paintSliderPanel);
					MakeupCleaner smartErasor = args.ToolObject as MakeupCleaner;
					smartErasor.SolidRadius = this.sliderSmartErase.Intensivity / 100f;
					smartErasor.Radius = this.sliderSmartErase.PenWidth;
					
					this.sliderSmartErase.BringToFront();
					this.sliderSmartErase.Show();
					this.workArea.IsEnableHotSpots = false;

					this.makeupEraserBtn.Pushed = true;
				break;
				
				// The Cleaner case pushes scissorsBtn, because that button's click runs
				// eraserBtn_Click, which toggles Cleaner.
				case Bradanor.PrivaVio.Tools.Tool.Cleaner:
					HideAllSliders(this.colorSliderPanel);
					Cleaner cleaner = args.ToolObject as Cleaner;
					cleaner.SolidRadius = this.sliderErase.Intensivity / 100f;
					cleaner.Radius = this.sliderErase.PenWidth;

					this.sliderErase.Show();
					this.sliderErase.BringToFront();
					
					this.scissorsBtn.Pushed = true;
					workArea.IsEnableHotSpots = false;
					workArea.Invalidate();
			break;
				
				case Bradanor.PrivaVio.Tools.Tool.Diffuser:
					HideAllSliders(this.paintSliderPanel);
					Diffuser diffuser = args.ToolObject as Diffuser;
					diffuser.Radius = this.sliderDiffuse.PenWidth;

					this.sliderDiffuse.Show();
					this.sliderDiffuse.BringToFront();
					this.workArea.IsEnableHotSpots = false;

					this.makeupDiffuseBtn.Pushed = true;
				break;
				
				// Unlike the painting cases, Scissor pushes no button and leaves hot spots
				// enabled.
				case Bradanor.PrivaVio.Tools.Tool.Scissor:
					HideAllSliders(this.colorSliderPanel);
					Scissor scissor = args.ToolObject as Scissor;
					scissor.Length = sliderScissor.Length;
					// The slider value is inverted before it reaches the tool. For example, a
					// slider value of 10 gives an Intension of 7. sliderScissor_TuningChanged uses
					// the same formula, and the two must stay in step.
					scissor.Intension = 17 - sliderScissor.Intension;
					scissor.Thickness = sliderScissor.Thickness;

					sliderScissor.SymbolImageScaling = 0.8f;
					this.sliderScissor.Show();
					this.sliderScissor.BringToFront();
				break;

				case Bradanor.PrivaVio.Tools.Tool.Brush:
					HideAllSliders(this.paintSliderPanel);
					Bradanor.PrivaVio.Tools.Brush brush = args.ToolObject as Bradanor.PrivaVio.Tools.Brush;
					brush.Radius = sliderBrush.PenWidth;
					// With the slider's initial Intensivity of 50, the brush gets a SolidRadius of
					// 0.5.
					brush.SolidRadius = this.sliderBrush.Intensivity / 100f;
					brush.CurrentColor = this.sliderBrush.SelectedColor;
					brush.PenTransparency = (byte)this.sliderBrush.PenTransparency;

					this.sliderBrush.Show();
					this.sliderBrush.BringToFront();
					this.workArea.IsEnableHotSpots = false;
					sliderBrush.Tag = null;
					this.makeupBrushBtn.Pushed = true;
				break;

				// The slider's Lenght value becomes the shiner's Size.
				case Bradanor.PrivaVio.Tools.Tool.Shiner:
					HideAllSliders(this.funSliderPanel);
					Shiner shiner = args.ToolObject as Shiner;
					shiner.Size = this.sliderSparkle.Lenght;
					shiner.Intension = this.sliderSparkle.Intension;
					shiner.SelectedColor = this.sliderSparkle.SelectedColor;

					this.sliderSparkle.Show();
					this.sliderSparkle.BringToFront();
					this.funSparkBtn.Pushed = true;
				break;
				
				// Free and Comb leave the sliders exactly as they were.
				case Bradanor.PrivaVio.Tools.Tool.Free:
				case Bradanor.PrivaVio.Tools.Tool.Comb:
					break;

				// Any other tool, including Nope, hides the sliders on all three pages.
				default:
					HideAllSliders(this.paintSliderPanel);
					HideAllSliders(this.colorSliderPanel);
					HideAllSliders(this.funSliderPanel);
				break;
			}
		}

		/// <summary>
		/// Only dropper property changes are handled; property changes from every other tool are
		/// ignored here.
		/// </summary>
		private void toolsManager_ToolPropertyChanged(object sender, ToolChangedEventArgs args)
		{
			switch( args.Tool )
			{
				case Bradanor.PrivaVio.Tools.Tool.Dropper:
					if(args.ToolObject is Dropper)
					{
						Dropper dropper = args.ToolObject as Dropper;
						
						// The sampled colour also becomes the manager's SelectedColor, whichever
						// slider receives it below.
						toolsManager.SelectedColor = dropper.Color;
						
						// If no painting tool started the dropper, a dropper event only switches
						// the tool off.
						if(m_dropTool != Tool.Nope)
						{
							// While sampling is in progress, the picked colour is copied live into
							// the visible slider. Once sampling stops, the saved layer is made
							// active again and the tool that started the dropper is restored.
							if(colorizerSlider.Visible == true)
							{
								// While sampling, the colour goes straight into the slider. When
								// sampling ends, the switch back to Colorizer reaches the
								// Colorizer case of toolsManager_ToolChanged. That case copies
								// colorizerSlider.SelectedColor, which now holds the picked
								// colour, into the new Colorizer.
								if(dropper.DropperStarted == true)
								{
									colorizerSlider.SelectedColor = dropper.Color;
								}
								else
								{
									if(m_LayerForRestoredAfterDropper != null)
									{
										workArea.SetActivLayerFromObj(m_LayerForRestoredAfterDropper);
										m_LayerForRestoredAfterDropper = null;
									}
									toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Colorizer;
								}
							}
							else
							{
								// This branch depends on whether makeupBrushBtn is visible, not on
								// which tool started the dropper. Switching back to Brush likewise
								// copies sliderBrush's picked colour into the new brush.
								if(this.makeupBrushBtn.Visible == true)
								{
									if(dropper.DropperStarted == true)						
										sliderBrush.SelectedColor = dropper.Color;
									else
									{
										if(m_LayerForRestoredAfterDropper != null)
										{										
											workArea.SetActivLayerFromObj(m_LayerForRestoredAfterDropper);
											m_LayerForRestoredAfterDropper = null;
										}
										toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Brush;
									}
								}
								else
								{
									// With neither colour slider nor brush shown, the dropper just
									// hands control back to the remembered tool when sampling
									// stops.
									if(dropper.DropperStarted == false)
									{
										if(m_dropTool != Bradanor.PrivaVio.Tools.Tool.Nope)
										{
											toolsManager.CurrentTool = m_dropTool;
										}
									}
								}
							}
						}
						else
						{
							toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
						}
					}
					break;
			}
		}

		/// <summary>
		/// An active layer is required. The undo point is recorded even when brandColorer.Success
		/// is false, and in that case the image is left unchanged. The brand colorer is read from
		/// toolsManager.ToolObject right after the tool is assigned.
		/// </summary>
		private void thumbView_ThumbClick(object sender, ThumbClickEventArgs args)
		{
			if( workArea.HasActiveLayer == false )
				return;

			toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.BrandColorer;
			// The undo point is recorded before BrandColorer changes the image, so the change can
			// be undone.
			workArea.AddUndo();

			BrandColorer brandColorer = toolsManager.ToolObject as BrandColorer;
			if( brandColorer.Success )
			{
				if( workArea.ActiveLayer.IsDefaultOptions == false )
				{
					// A layer with changed options first has its current look baked into BaseImage
					// and its options reset. The brand colour is then applied to what the user
					// currently sees. The clone keeps BaseImage and PaintImage from sharing one
					// bitmap.
					workArea.ActiveLayer.BaseImage = (Image)workArea.ActiveLayer.PaintImage.Clone();
					workArea.ActiveLayer.SetDefaultOptions();
				}
				// The thumb's index chooses the colouring, which is applied to the layer's
				// BaseImage.
				brandColorer.ColorizeByIndex(workArea.ActiveLayer.BaseImage, args.ThumbIndex);
			}
		}
		#endregion
		#region Tools Panel methods
		private void ToolsPanel_VisibleChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// No effect unless the work area has objects. In the Cleaner case the values come from
		/// sliderSmartErase, not from sliderErase, which is what sliderErase_TuningChanged and the
		/// Cleaner case of toolsManager_ToolChanged use.
		/// </summary>
		private void penSlider_TuningChanged(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false )
				return;

			switch( toolsManager.CurrentTool )
			{
				case Bradanor.PrivaVio.Tools.Tool.Cleaner:
					Cleaner erasor = toolsManager.ToolObject as Cleaner;
					erasor.Radius = sliderSmartErase.PenWidth;
					erasor.SolidRadius = this.sliderSmartErase.Intensivity / 100f;
				break;

				case Bradanor.PrivaVio.Tools.Tool.Free:
					break;
			}			
		}

		/// <summary>
		/// ToolsPanel_PanelDeactivated calls this, so the selected page's Tag holds the button that
		/// was pushed when the panel was left.
		/// </summary>
		private void SaveButtonPushing(Control pb)
		{
			// The first pushed skin button on the page is remembered in the page's Tag. If no
			// button is pushed, the Tag is left unchanged.
			foreach( Control c in pb.Controls )
				if( c is SkinButton && ((SkinButton)c).Pushed == true )
				{
					pb.Tag = c;
					break;
				}
		}

		/// <summary>
		/// Six tools count as painting tools. Dodge, Shiner, MakeupCleaner and Scissor are not
		/// among them, so DropperOld does not start the dropper from those tools.
		/// </summary>
		private bool IsPaintingTool(Bradanor.PrivaVio.Tools.Tool tool)
		{
			if( tool == Bradanor.PrivaVio.Tools.Tool.Cleaner ||
				tool == Bradanor.PrivaVio.Tools.Tool.Brush ||
				tool == Bradanor.PrivaVio.Tools.Tool.Palette ||
				tool == Bradanor.PrivaVio.Tools.Tool.Colorizer ||
				tool == Bradanor.PrivaVio.Tools.Tool.Diffuser ||
				tool == Bradanor.PrivaVio.Tools.Tool.ColorizeHair  )
				return true;
			return false;
		}
		#endregion

		#region Show Hint
		/// <summary>
		/// A hint must not be null, because Trim is called on it.
		/// </summary>
		private void ShowHint(string hint)
		{
			Form form = this.FindForm();
			// A hint is passed on only to a form that implements IActionNotify, and only if it
			// contains non-blank text.
			if( form != null )
				if( form is IActionNotify )
					if( hint.Trim().Length != 0 )
						((IActionNotify)form).ShowHint(hint);
		}

		/// <summary>
		/// ToolTip.GetToolTip returns an empty string for a control with no tooltip, and ShowHint's
		/// blank check then drops it.
		/// </summary>
		private void undoBtn_MouseEnter(object sender, System.EventArgs e)
		{
			// For a PanelBar, the hint is shown only while the cursor is over its header
			// rectangle.
			if( sender is PanelBar)
			{
				PanelBar panel = sender as PanelBar;
				Point p = panel.PointToClient( Cursor.Position );
				if( panel.HeaderRectangle.Contains( p ) )
					ShowHint( toolTip.GetToolTip( 
						sender as Control ));
			}
			else
				ShowHint( toolTip.GetToolTip( 
					sender as Control ));
		}
		#endregion

		#region zoomBtn_Click/rotateBtn_Click/bintToPointBtn_Click
		/// <summary>
		/// These three toggle handlers return to Nope when their tool is already current. Unlike
		/// the page button handlers, they leave the page Tag alone.
		/// </summary>
		private void rotateBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Rotate ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Rotate;
		}

		private void zoomBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Zoom ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Zoom;
		}

		private void bintToPointBtn_Click(object sender, System.EventArgs e)
		{
			// This toggles Tool.Diffuse, which is a different tool from the Tool.Diffuser that
			// makeupDiffuseBtn selects.
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Diffuse ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Diffuse;
		}
		#endregion

		#region Hair Color Page Methods

		/// <summary>
		/// Идет запуск дроппера
		/// Переводим тул на дропер, зао прошлого тула
		/// </summary>
		public void DropperOld()
		{
			// Only painting tools can start the dropper. The tool in use is remembered so it can
			// be restored when the dropper is released.
			if(IsPaintingTool(toolsManager.CurrentTool) == true)
			{					
				// Picking from the hair colourizer also switches the hair slider into dropper
				// mode.
				if( toolsManager.CurrentTool ==  Bradanor.PrivaVio.Tools.Tool.ColorizeHair)
					colorizerHairSlider.SetDropperEnable = true;

				// The tool is remembered before the switch. Once the manager reports the change,
				// the Dropper case of toolsManager_ToolChanged records the active layer, and
				// toolsManager_ToolPropertyChanged later returns to this remembered tool.
				m_dropTool = toolsManager.CurrentTool;
				toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Dropper;
			}
			else
			{
				// m_dropTool is only ever set from a painting tool. So this second call finds a
				// painting tool and takes the first branch, unless the manager refuses the tool.
				if(m_dropTool != Bradanor.PrivaVio.Tools.Tool.Nope)
				{
					toolsManager.CurrentTool = m_dropTool;
					DropperOld();
				}
				else
				{
					// With no remembered tool, the current tool is not a painting tool and
					// therefore not Brush. The programmatic click runs brushBtn_Click, which
					// switches to Brush and stores the button in the makeup page's Tag.
					makeupBrushBtn.InvokeClick();
				}
			}
		}
		#endregion

		#region penBtn_Click and eraserBtn_Click
		private void brushBtn_Click(object sender, System.EventArgs e)
		{
			// This is a toggle: clicking the button of the active tool switches to Nope. The page
			// Tag remembers the button while its tool is on and is cleared when the tool is
			// switched off.
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Brush ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Brush;

			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		/// <summary>
		/// This handler runs for scissorsBtn and toggles Cleaner.
		/// </summary>
		private void eraserBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Cleaner ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Cleaner;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		/// <summary>
		/// A toggle between MakeupCleaner and Nope. The toolsManager_ToolChanged case for
		/// MakeupCleaner shows sliderSmartErase and pushes this button.
		/// </summary>
		private void makeupEraserBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.MakeupCleaner ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.MakeupCleaner;
			 
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		private void diffuseBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Diffuser ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Diffuser;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		/// <summary>
		/// Toggles Colorizer like hcolorBtn_Click, but leaves the page Tag as it was.
		/// </summary>
		private void colorizeBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Colorizer ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Colorizer;
		}
		private void paletteBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Palette ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Palette;
		}
		#endregion
		
		#region combBtn_Click / freeBtn_Click / scissorBtn_Click / sparkelBtn_Click
		private void freeBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Free ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Free;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		private void combBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Comb ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Comb;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		/// <summary>
		/// Despite its name, this toggles MakeupCleaner, the same tool as makeupEraserBtn_Click,
		/// not Tool.Scissor.
		/// </summary>
		private void scissorBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.MakeupCleaner ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.MakeupCleaner;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		/// <summary>
		/// This handler runs for funSparkBtn, so the fun page's spark button toggles Shiner.
		/// </summary>
		private void sparkelBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Shiner ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Shiner;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}
		#endregion

		#region Fun Form Button Clicks	
		/// <summary>
		/// Compared with blurBtn_Click, this sets the button's cursor, and it neither stores the
		/// Tag nor removes outlines.
		/// </summary>
		private void funBlurBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false)
				return;

			HideAllSliders(this.funSliderPanel);
			if( funBlurBtn.Pushed == true)
			{
				funBlurBtn.Pushed = false;
				return;
			}
			
			this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
			funBlurBtn.Pushed = true;
			funBlurBtn.Cursor = HMCursors.DefaultCursor;

			if( workArea.HasObjects )
				sliderBlur.SetWorkArea(workArea);
			sliderBlur.Show();
			sliderBlur.BringToFront();
			sliderBlur.CenterPreviewImage();
		}

		/// <summary>
		/// No effect unless the work area has objects. HideAllSliders first un-pushes every fun
		/// page button, so only this one stays pushed. The tool is set to Nope before the slider is
		/// shown, because the default case of toolsManager_ToolChanged hides all sliders; showing
		/// first would be undone.
		/// </summary>
		private void grayScaleBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false)
				return;

			HideAllSliders(this.funSliderPanel);
			if( funGrayBtn.Pushed == true)
			{
				funGrayBtn.Pushed = false;
				return;
			}
			
			this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
			funGrayBtn.Pushed = true;
			((Control)sender).Parent.Tag = sender; 
		
			if( workArea.HasObjects )
				sliderGray.SetWorkArea(workArea, new GrayScaler(workArea));
			sliderGray.Show();
			sliderGray.BringToFront();
			sliderGray.CenterPreviewImage();
			workArea.RemoveItems(typeof(Outline));
		}

		/// <summary>
		/// Follows the grayscale pattern, with sliderBlur given only the work area.
		/// </summary>
		private void blurBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false)
				return;

			HideAllSliders(this.funSliderPanel);
			if( funBlurBtn.Pushed == true)
			{
				funBlurBtn.Pushed = false;
				return;
			}
			
			this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
			funBlurBtn.Pushed = true;
			((Control)sender).Parent.Tag = sender; 
		
			if( workArea.HasObjects )
				sliderBlur.SetWorkArea(workArea);
			sliderBlur.Show();
			sliderBlur.BringToFront();
			sliderBlur.CenterPreviewImage();
			workArea.RemoveItems(typeof(Outline));
		}

		/// <summary>
		/// Follows the grayscale pattern, giving sliderSharpen a new Sharpen effect bound to the
		/// work area.
		/// </summary>
		private void sharpBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false)
				return;

			HideAllSliders(this.funSliderPanel);
			if( funSharpBtn.Pushed == true)
			{
				funSharpBtn.Pushed = false;
				return;
			}
			
			this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
			funSharpBtn.Pushed = true;
			funSharpBtn.Cursor = HMCursors.DefaultCursor;		
			((Control)sender).Parent.Tag = sender; 
		
			if( workArea.HasObjects )
				sliderSharpen.SetWorkArea(workArea, new Sharpen(workArea));
			sliderSharpen.Show();
			sliderSharpen.BringToFront();
			sliderSharpen.CenterPreviewImage();
			workArea.RemoveItems(typeof(Outline));
		}

		/// <summary>
		/// Unlike the other fun effects, this slider is not given the work area and outlines are
		/// not removed. The background change is triggered through the slider instead.
		/// </summary>
		private void zebraBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false)
				return;

			HideAllSliders(this.funSliderPanel);
			if( funFoneBtn.Pushed == true)
			{
				funFoneBtn.Pushed = false;
				return;
			}
			
			this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
			((Control)sender).Parent.Tag = sender; 
			sliderChangeFone.Show();
			sliderChangeFone.BringToFront();
			funFoneBtn.Pushed = true;
			funFoneBtn.Cursor = HMCursors.DefaultCursor;
			// Applies the slider's current background setting as soon as the page opens.
			sliderChangeFone.InvokeFoneChnaged();
		}

		/// <summary>
		/// Follows the grayscale pattern, with sliderJitter given only the work area.
		/// </summary>
		private void jitterBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false)
				return;

			HideAllSliders(this.funSliderPanel);
			if( funJittBtn.Pushed == true)
			{
				funJittBtn.Pushed = false;
				return;
			}
			
			this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
			funJittBtn.Pushed = true;
			funJittBtn.Cursor = HMCursors.DefaultCursor;
			((Control)sender).Parent.Tag = sender; 

			if( workArea.HasObjects )
				sliderJitter.SetWorkArea(workArea);
			sliderJitter.Show();
			sliderJitter.BringToFront();
			sliderJitter.CenterPreviewImage();
			workArea.RemoveItems(typeof(Outline));
		}
		#endregion
		
		#region advancedBtn_Click and resetBtn_Click
		private void advancedBtn_Click(object sender, System.EventArgs e)
		{
			Form mainForm = this.FindForm();
			if( mainForm != null )
			{
				// At most one ColourerDlg is kept per owner form; a second click brings the
				// existing one to the front.
				foreach( Form f in mainForm.OwnedForms )
					if( f is ColourerDlg )
					{
						f.BringToFront();
						return;
					}
				ColourerDlg dlg = new ColourerDlg();
				dlg.Owner = mainForm;
				// The dialog is placed 2 px in from the work area parent's left edge, with its
				// bottom on the parent's bottom edge. For example, Left 10, Bottom 600 and a
				// dialog height of 200 give (12, 400).
				dlg.Location = new Point(workArea.Parent.Left + 2, workArea.Parent.Bottom - dlg.Height);
				// The dialog is localized before Show, so its text is already localized when it
				// appears.
				dlg.Localize(Localizer.Instance);
				dlg.Show();
			}
		}

		private void resetBtn_Click(object sender, System.EventArgs e)
		{
			if( workArea.HasObjects == false )
				return;

			// ActiveObjects is read once, before the loop, and each active Layer in it returns to
			// its original state.
			IWAObject[] objects = workArea.ActiveObjects;
			// Only active Layer objects are reset; other active objects are left alone.
			foreach( IWAObject wao in objects )
				if( wao is Layer && wao.Active == true )
				{
					((Layer)wao).ResetToOriginal();
				}
		}
		#endregion

		#region Sliders TuningChanged handlers		
		/// <summary>
		/// Each TuningChanged handler updates the live tool only while its own tool is current.
		/// Otherwise the slider just keeps its values until toolsManager_ToolChanged copies them in
		/// when the tool is chosen.
		/// </summary>
		private void sliderDiffuse_TuningChanged(object sender, System.EventArgs e)
		{
			if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Diffuser )
			{
				Diffuser diffuser = toolsManager.ToolObject as Diffuser;
				diffuser.Radius = sliderDiffuse.PenWidth;
			}
		}		

		private void sliderErase_TuningChanged(object sender, System.EventArgs e)
		{
			if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Cleaner )
			{
				Cleaner erasor = toolsManager.ToolObject as Cleaner;
				// For example, PenWidth 25 and Intensivity 25 give a Radius of 25 and a
				// SolidRadius of 0.25.
				erasor.Radius = sliderErase.PenWidth;
				erasor.SolidRadius = this.sliderErase.Intensivity / 100f;
			}
		}
		private void sliderBrush_TuningChanged(object sender, System.EventArgs e)
		{	
			// A DropperEvent with State true starts colour picking. A DropperEvent with State
			// false changes nothing, because the else-if branch below is skipped.
			if(e is DropperEvent)
			{
				if(((DropperEvent)e).State == true)
				{
					DropperOld();
					return;
				}
			}
			else if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Brush )
			{
				// The four brush values are copied in the same way as in the Brush case of
				// toolsManager_ToolChanged, so both places must change together.
				Bradanor.PrivaVio.Tools.Brush brush = toolsManager.ToolObject as Bradanor.PrivaVio.Tools.Brush;
				brush.Radius = sliderBrush.PenWidth;
				brush.SolidRadius = this.sliderBrush.Intensivity / 100f;
				brush.CurrentColor = this.sliderBrush.SelectedColor;
				brush.PenTransparency = (byte)this.sliderBrush.PenTransparency;
			}
		}

		private void sliderComb_TuningChanged(object sender, System.EventArgs e)
		{
		}

		private void sliderScissor_TuningChanged(object sender, System.EventArgs e)
		{
			if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Scissor )
			{
				Scissor scissor = toolsManager.ToolObject as Scissor;
				scissor.Length = sliderScissor.Length;
				// At the extremes, a slider value of 17 gives an Intension of 0, and 0 gives 17.
				scissor.Thickness = sliderScissor.Thickness;
				// Same inversion as when the tool is chosen: Intension = 17 minus the slider
				// value.
				scissor.Intension = 17 - sliderScissor.Intension;				
			}
		} 

		private void sliderSparkle_TuningChanged(object sender, System.EventArgs e)
		{
			if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Shiner )
			{
				Shiner shiner = toolsManager.ToolObject as Shiner;
				// The same three values as in the Shiner case of toolsManager_ToolChanged: Lenght
				// becomes Size, and Intension and colour are copied as they are.
				shiner.Size = this.sliderSparkle.Lenght;
				shiner.Intension = this.sliderSparkle.Intension;
				shiner.SelectedColor = this.sliderSparkle.SelectedColor;
			}
		}

		#endregion

		#region IWizardPage Members
		/// <summary>
		/// Next, Back and Finish do no work here, and each returns 0.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// This uses WorkArea.Instance, not the workArea field. It only disables buttons: with no
		/// active layer, scissorsBtn and hcolorBtn are turned off, colorizeHairBtn is left as it
		/// is, and nothing is turned back on here. workArea_ActiveLayerChanged does that.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			WorkArea wa = WorkArea.Instance;
			if(wizSheet is IActionNotify)
			{
				((IActionNotify)wizSheet).DoToolbarClick(3);
				((IActionNotify)wizSheet).SwitchView(0);
			}
			
			if( wa.ActiveLayer == null )
			{
				this.scissorsBtn.Enabled = false;
				this.hcolorBtn.Enabled = this.scissorsBtn.Enabled;
			}
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}
		#endregion

		/// <summary>
		/// Outlines are cleared for every page. The makeup and hair colour pages then apply the
		/// same selection: hair layers become active, and if there are none, layers with an
		/// undefined part become active instead. Items that are not layers are always made
		/// inactive. For example, with an undefined base layer and one hair layer, only the hair
		/// layer ends up active.
		/// </summary>
		private void tabCtrl_PageActivated(object sender, TabPageEventArgs e)
		{
			workArea.RemoveItems(typeof(Outline));

			if (e.TabPage.Equals(paintPage))
			{
				bool active = false;
				foreach (IWAObject d in workArea.Items)
				{
					d.Active = (d as Layer) != null ? ((Layer)d).PartInfo.IsHair() : false;
					// The flag turns true once any hair layer is active, which skips the fallback
					// pass.
					active	 = active || d.Active;
				}
				if(!active)
					foreach (IWAObject d in workArea.Items)
					{
						d.Active = (d as Layer) != null ? ((Layer)d).PartInfo.IsUndefined() : false;
					}

			}
			if (e.TabPage.Equals(hairColorPage))
			{
				bool active = false;
				foreach (IWAObject d in workArea.Items)
				{
					d.Active = (d as Layer) != null ? ((Layer)d).PartInfo.IsHair() : false;
					active	 = active || d.Active;
				}
				if(!active)
					foreach (IWAObject d in workArea.Items)
					{
						d.Active = (d as Layer) != null ? ((Layer)d).PartInfo.IsUndefined() : false;
					}

			}
		}

		/// <summary>
		/// For example, Intensivity 50 gives a SolidRadius of 0.5, and Expouser is cast to byte
		/// before it reaches the tool.
		/// </summary>
		private void dodgeSlider_TuningChanged(object sender, System.EventArgs e)
		{
			if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Dodge )
			{
				Dodge dodge = toolsManager.ToolObject as Dodge;
				dodge.Radius = dodgeSlider.PenWidth;
				dodge.SolidRadius = dodgeSlider.Intensivity / 100f;
				dodge.Expouser = (byte)dodgeSlider.Expouser;
			}
		}

		/// <summary>
		/// A toggle between Colorizer and Nope; the page Tag keeps the button only while Colorizer
		/// stays on.
		/// </summary>
		private void hcolorBtn_Click(object sender, System.EventArgs e)
		{
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Colorizer ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.Colorizer;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
		}

		private void colorizerSlider_TuningChanged(object sender, System.EventArgs e)
		{
			// Same dropper handling as the brush slider: State true starts picking, and State
			// false is ignored.
			if(e is DropperEvent)
			{
				if(((DropperEvent)e).State == true)
				{
					DropperOld();
					return;
				}
			}
			else if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Colorizer )
			{
				Colorizer colorizer = toolsManager.ToolObject as Colorizer;		
				colorizer.Fade = colorizerSlider.Fade;
				colorizer.CurrentColor = colorizerSlider.SelectedColor;
				colorizer.Radius = colorizerSlider.Radius;
			}
		}

		private void sliderSmartErase_TuningChanged(object sender, System.EventArgs e)
		{
			if( toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.MakeupCleaner )
			{
				MakeupCleaner erasor = toolsManager.ToolObject as MakeupCleaner;
				erasor.Radius = sliderSmartErase.PenWidth;
				erasor.SolidRadius = this.sliderSmartErase.Intensivity / 100f;
			}
		}

		private void ToolsPanel_PanelDeactivated(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			// Both panel events react only when this panel is the one affected and a tab is
			// selected. SelectedIndex is -1 when no tab is selected.
			if (this.tabCtrl.SelectedIndex == -1 || !this.Equals(e.Control))
				return;
			CustomTabPage page = this.tabCtrl.TabPages[this.tabCtrl.SelectedIndex];
			// Records the pushed button of the selected page in that page's Tag.
			SaveButtonPushing( page );
		}

		private void ToolsPanel_PanelActivated(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			if (this.tabCtrl.SelectedIndex == -1 || !this.Equals(e.Control))
				return;
			CustomTabPage page = this.tabCtrl.TabPages[this.tabCtrl.SelectedIndex];
			// Running the page activation again makes the layer selection match the selected page
			// when the panel returns.
			this.tabCtrl_PageActivated( this.tabCtrl, new TabPageEventArgs( page ) );

			// When the panel becomes active while hidden, the current tool is dropped and every
			// open ColourerDlg owned by the form is closed.
			if( this.Visible == false )
			{
				this.toolsManager.CurrentTool = Bradanor.PrivaVio.Tools.Tool.Nope;
				
				Form form = this.FindForm();
				if( form != null )
					foreach( Form f in form.OwnedForms )
						if( f is ColourerDlg )
						{
							f.Close();
						}
			}
		}
		/// <summary>
		/// Колоризация хотра
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void colorizeHairBtn_Click(object sender, System.EventArgs e)
		{
			// The active layer's undo point is recorded on every click, even when the click turns
			// the tool off. With a mask, the panel is loaded for that layer. Without a mask, a
			// parts table lookup picks which message to show. In every other case the panel is
			// loaded empty.
			toolsManager.CurrentTool = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.ColorizeHair ? 
				Bradanor.PrivaVio.Tools.Tool.Nope : Bradanor.PrivaVio.Tools.Tool.ColorizeHair;
			
			((Control)sender).Parent.Tag = toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Nope ? null : sender; 
			if( workArea.ActiveLayer != null )
				workArea.ActiveLayer.AddUndo();
			if( workArea.HasLayers && workArea.HasActiveLayer && workArea.ActiveLayer.IsHair)
			{
				// This copy of the hair layer's paint image is the clean source that every later
				// colour change is rebuilt from. Clone keeps it separate from the image the
				// colourizer paints into.
				workArea.ActiveLayer.GetDuplicatePaintImage = (Image) workArea.ActiveLayer.PaintImage.Clone();
			}
			if(	workArea.ActiveLayer != null && 
				workArea.ActiveLayer.IsHair == true && 
				toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.ColorizeHair)
			{
				if(workArea.ActiveLayer.MaskImage != null)
				{
					// m_actLayer is not cleared when the tool is turned off, so
					// colorizerHairSlider_TuningChanged also checks the current tool before using
					// it.
					m_actLayer = workArea.ActiveLayer;

					colorizerHairSlider.BlockPanel(true);
					if( m_actLayer.GetSetHairColorizeProperty != null)
					{					
						// A layer that already has saved colour settings reloads them into the
						// panel; otherwise the panel starts empty.
						colorizerHairSlider.LoadPanel(m_actLayer);
					}
					else
					{
						colorizerHairSlider.LoadPanel(null);
					}

					// The tool object is kept here so colour changes can still reach it after the
					// current tool has switched to the dropper.
					m_HandleOfColorizerHair = toolsManager.ToolObject;
				}
				else
				{
					colorizerHairSlider.BlockPanel(false);
					bool isClosed = false;
					OleDbConnection conn = null;
					// The parts table is searched by the layer's file name without folder or
					// extension. For example, a layer file named "bob.png" is looked up as "bob".
					string file_name = System.IO.Path.GetFileNameWithoutExtension(workArea.ActiveLayer.LayerInfo.FileName);
					try
					{
						// The connection string comes from HMHelper, so this query uses whatever
						// database it names.
						conn = new OleDbConnection(HMHelper.ConnectionString);
						conn.Open();

						string strSQL = string.Empty;
						strSQL = "SELECT parts.part_id, parts.part_file_name " +
							"FROM parts " +
							"WHERE (((parts.part_file_name)= ?));" ;

						DataTable dt = new DataTable();
						using( OleDbCommand comm = new OleDbCommand(strSQL, conn) )
						{
							// OleDb binds parameters by position to the "?" marker, so only the
							// order of Add calls matters here, not the name given.
							comm.Parameters.AddWithValue("@part_file_name", file_name);
							using( OleDbDataAdapter adapter = new OleDbDataAdapter( comm ) )
							{
								adapter.Fill(dt);
							}
						}
						for( int i = 0; i < dt.Rows.Count; ++i )
						{
							// A part_id that does not parse as an int throws here. The catch below
							// then ends the handler without showing any message.
							int partId = int.Parse(dt.Rows[i]["part_id"].ToString());
							// One row with part_id of 70000 or more is enough to show the
							// hairColorAll message. When there are no rows, or all ids are lower,
							// the hairColorOther message is shown instead.
							if( partId>=70000 )
							{
								isClosed = true;
								MessageShower.ShowInformOK(Localizer.Instance.GetString(XmlNodes.hairColorAll));
								break;
							}
						}
						if( isClosed == false )
						{
							MessageShower.ShowInformOK(Localizer.Instance.GetString(XmlNodes.hairColorOther));
						}
					}
					catch (System.Exception)
					{
						// Returning from the catch still runs the finally block, so an open
						// connection is closed on failure as well.
						return;
					}
					finally
					{
						// The connection is closed only if Open succeeded; a failed Open leaves
						// nothing to close.
						if (conn != null && conn.State == ConnectionState.Open)
							conn.Close();
					}
				}
			}
			else
			{
				// Reached when the tool was just turned off, or when the active layer is missing
				// or is not hair.
				colorizerHairSlider.LoadPanel(null);
			}
		}
		

		private void colorizerHairSlider_TuningChanged(object sender, System.EventArgs e)
		{
			// The handler requires an OnValueChangeEvent; any other EventArgs type throws on this
			// cast.
			OnValueChangeEvent valChangeEvent = (OnValueChangeEvent)e;
			if( m_actLayer != null && toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.ColorizeHair)
			{
				if(valChangeEvent.clearImage == true)
				{
					// Clearing restores the untouched copy and also drops the layer's saved colour
					// settings, so reopening the tool on this layer loads an empty panel.
					m_actLayer.PaintImage = (Image)m_actLayer.GetDuplicatePaintImage.Clone();
					m_actLayer.GetSetHairColorizeProperty = null;
				}
				if(m_actLayer != null)
				{
					// ToolObject is read as a ColorizerHair, which this branch expects because
					// ColorizeHair is the current tool.
					ColorizerHair colorizerHair = toolsManager.ToolObject as ColorizerHair;
					// Every change starts again from the copy taken when the tool was switched on,
					// so repeated slider moves do not stack colour on colour. Without this reset
					// each tweak would be painted over the previous result.
					m_actLayer.PaintImage = (Image)m_actLayer.GetDuplicatePaintImage.Clone();
					// The layer and the data are handed over only after the reset, so the
					// colourizer sees the clean copy, not the last result.
					colorizerHair.SetLayer = m_actLayer;
					// When the first colour is Color.Empty, the layer keeps whatever colour
					// settings it already had.
					if(valChangeEvent.color1.GetColor != Color.Empty)
					{
						HairColorizeProperty localHairColorizeProperty = new HairColorizeProperty();
						// The property is cleared first and then filled. All three colour slots
						// are inserted whatever the count, so the count says how many of them are
						// in use.
						localHairColorizeProperty.Clear();
						// The stored count is one more than the event's count. For example, a
						// GetCount of 2 is stored as 3.
						localHairColorizeProperty.CountOfColors = valChangeEvent.GetCount + 1;
						localHairColorizeProperty.InsertColors(valChangeEvent.color1.GetColor, valChangeEvent.color2.GetColor, valChangeEvent.color3.GetColor);
						localHairColorizeProperty.InsertTransparents(valChangeEvent.color1.GetAlpha, valChangeEvent.color2.GetAlpha, valChangeEvent.color3.GetAlpha);
						localHairColorizeProperty.InsertPalleteNames(valChangeEvent.color1.GetPalleteName, valChangeEvent.color2.GetPalleteName, valChangeEvent.color3.GetPalleteName);
						localHairColorizeProperty.InsertColorNames(valChangeEvent.color1.GetColorName, valChangeEvent.color2.GetColorName, valChangeEvent.color3.GetColorName);
						m_actLayer.GetSetHairColorizeProperty = localHairColorizeProperty;					
					}
					// The event becomes the colourizer's data whether or not a colour property was
					// stored.
					colorizerHair.Data = valChangeEvent; 
				}
				// The work area is redrawn so the recoloured layer appears at once.
				workArea.Invalidate();
			}
			else
			{
				if(m_actLayer != null && toolsManager.CurrentTool == Bradanor.PrivaVio.Tools.Tool.Dropper)
				{
					// While the dropper is the current tool, ToolObject is the dropper, so the
					// hair colourizer kept when the tool was switched on is used instead.
					ColorizerHair colorizerHair = m_HandleOfColorizerHair as ColorizerHair;
					// In the dropper path, the image is reset from the clean copy and the data is
					// passed in the same way. No colour property is stored and the work area is
					// not invalidated here.
					m_actLayer.PaintImage = (Image)m_actLayer.GetDuplicatePaintImage.Clone();
					colorizerHair.SetLayer = m_actLayer;
					colorizerHair.Data = valChangeEvent;
				}
			}
		}
	}
}
