/*
 * A borderless, skinned tool window whose eight sliders tune the LayerInfo of the layers that are
 * active in the WorkArea singleton. Moving any slider runs redScroll_PositionChanged. It records
 * an undo step, writes all eight slider values into each active Layer, updates the Layer and
 * raises TuneChanged. In the other direction, WorkArea events bring layer values back to the
 * sliders through AlignScrollBars, and the form's Tag marks the dialog's own writes so they are
 * not echoed back. Colour picking, the standard-colour check box and the save button only raise
 * ColorChanged, StandartColorNeeded and SaveBtnClicked, so the owner does that work. Localize
 * applies texts, skins and hints, and shrinks the form for any hidden bottom controls.
 */
namespace Bradanor.PrivaVio.Tools
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Bradanor.PrivaVio.Core;
	using Bradanor.PrivaVio.IO;
	using Bradanor.PrivaVio.Gui;

	/// <summary>
	/// Implements ILocalizable through Localize and IRelocate through Relocate; the owner is
	/// expected to call both, since nothing here does.
	/// </summary>
	public class ColourerDlg : FadeForm, ILocalizable, IRelocate
	{
		/// <summary>
		/// InitializeComponent gives every trackbar a Maximum of 100, and all the value mappings
		/// below assume a 0..100 slider scale.
		/// </summary>
		private Bradanor.PrivaVio.Gui.GradientPanel gradientPanel;
		private Bradanor.PrivaVio.Gui.SkinLabel greenLabel;
		private Bradanor.PrivaVio.Gui.SkinTrackBar greenScroll;
		private Bradanor.PrivaVio.Gui.SkinTrackBar transparencyScroll;
		private Bradanor.PrivaVio.Gui.SkinLabel transparencyLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel contrastLabel;
		private Bradanor.PrivaVio.Gui.SkinTrackBar contrastScroll;
		private Bradanor.PrivaVio.Gui.SkinLabel brightnessLabel;
		private Bradanor.PrivaVio.Gui.SkinTrackBar brightnessScroll;
		private Bradanor.PrivaVio.Gui.SkinLabel hueLabel;
		private Bradanor.PrivaVio.Gui.SkinTrackBar hueScroll;
		private Bradanor.PrivaVio.Gui.SkinTrackBar saturationScroll;
		private Bradanor.PrivaVio.Gui.SkinLabel saturationLabel;
		private Bradanor.PrivaVio.Gui.SkinTrackBar blueScroll;
		private Bradanor.PrivaVio.Gui.SkinLabel blueLabel;
		private Bradanor.PrivaVio.Gui.SkinTrackBar redScroll;
		private Bradanor.PrivaVio.Gui.SkinLabel redLabel;

		private Bradanor.PrivaVio.Gui.SkinButton defineColorBtn;
		private Bradanor.PrivaVio.Gui.SkinButton closeBtn;
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ToolsManager toolsManager;
		private Bradanor.PrivaVio.Gui.SkinButton cancelBtn;
		private Bradanor.PrivaVio.Gui.SkinButton SaveAsColorBtn;
		/// <summary>
		/// Backing field for TuneChanged, raised from redScroll_PositionChanged once per tuned
		/// Layer.
		/// </summary>
		private event EventHandler tuneChanged;

		public event EventHandler TuneChanged
		{ 
			add { tuneChanged += value; }
			remove { tuneChanged -= value; }
		}

		/// <summary>
		/// The WorkArea singleton, cached once in the constructor; its three events are subscribed
		/// here and removed in ColourerDlg_Closed.
		/// </summary>
		private WorkArea workArea;
		private SkinCheckbox ClearColorCheck;
		private bool m_Update = true;

		/// <summary>
		/// InitializeComponent must run before the WorkArea handlers are hooked, because those
		/// handlers read the controls it creates.
		/// </summary>
		public ColourerDlg()
		{
			InitializeComponent();

			this.workArea = WorkArea.Instance;
			this.toolsManager = ToolsManager.Instance;			

			workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			workArea.LayerInfoChanged += new WorkArea.LayerInfoChangedHandler(workArea_LayerInfoChanged);
			workArea.ColorComboChanged+=new EventHandler(workArea_ColorComboChanged);
		}

		/// <summary>
		/// The UpdateColor flag is stored even when there is no active layer; the check box and
		/// sliders are synced only when one exists.
		/// </summary>
		private void workArea_ColorComboChanged(object sender, EventArgs e)
		{
			// The event args are cast directly to UpdateColor, so raising ColorComboChanged with
			// any other EventArgs type throws here.
			m_Update = ((UpdateColor)e).Update;
			if(workArea.ActiveLayer != null)
			{
				LayerInfo layerInfo = workArea.ActiveLayer.LayerInfo;
				// The handler is unhooked while Checked is set, so that syncing the box to the
				// layer state does not run ClearColorCheck_CheckedChanged, which would push a
				// colour or rewrite the sliders.
				this.ClearColorCheck.CheckedChanged-=new EventHandler(ClearColorCheck_CheckedChanged);
				ClearColorCheck.Checked = (workArea.ActiveLayer.ColorizedColor != Color.Empty);
				this.ClearColorCheck.CheckedChanged+=new EventHandler(ClearColorCheck_CheckedChanged);
				AlignScrollBars(layerInfo.Brightness,layerInfo.Contrast,layerInfo.ShiftRed,
					layerInfo.ShiftGreen,layerInfo.ShiftBlue,layerInfo.Saturation,layerInfo.Hue,
					layerInfo.Alpha);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColourerDlg));
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.greenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.greenScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.transparencyScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.transparencyLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.contrastLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.contrastScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.brightnessLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.brightnessScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.hueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.hueScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.saturationScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.saturationLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.blueScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.blueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.redScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.redLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.defineColorBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.SaveAsColorBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.ClearColorCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.greenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.greenScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hueScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.blueScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.blueLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.redScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.redLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.defineColorBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.SaveAsColorBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ClearColorCheck)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.BackColor = System.Drawing.Color.Black;
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.greenLabel);
			this.gradientPanel.Controls.Add(this.greenScroll);
			this.gradientPanel.Controls.Add(this.transparencyScroll);
			this.gradientPanel.Controls.Add(this.transparencyLabel);
			this.gradientPanel.Controls.Add(this.contrastLabel);
			this.gradientPanel.Controls.Add(this.contrastScroll);
			this.gradientPanel.Controls.Add(this.brightnessLabel);
			this.gradientPanel.Controls.Add(this.brightnessScroll);
			this.gradientPanel.Controls.Add(this.hueLabel);
			this.gradientPanel.Controls.Add(this.hueScroll);
			this.gradientPanel.Controls.Add(this.saturationScroll);
			this.gradientPanel.Controls.Add(this.saturationLabel);
			this.gradientPanel.Controls.Add(this.blueScroll);
			this.gradientPanel.Controls.Add(this.blueLabel);
			this.gradientPanel.Controls.Add(this.redScroll);
			this.gradientPanel.Controls.Add(this.redLabel);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.Controls.Add(this.defineColorBtn);
			this.gradientPanel.Controls.Add(this.SaveAsColorBtn);
			this.gradientPanel.Controls.Add(this.ClearColorCheck);
			this.gradientPanel.CornerRadius = 12;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(234, 228, 219);
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = true;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Style1;
			this.gradientPanel.ShowLineBorder = false;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(210, 457);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(174, 104, 109);
			this.gradientPanel.TabIndex = 2;
			this.gradientPanel.VerticalScroll = false;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.cancelBtn.ForeColor = System.Drawing.Color.White;
			this.cancelBtn.Location = new System.Drawing.Point(9, 425);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowPushing = true;
			this.cancelBtn.Size = new System.Drawing.Size(192, 28);
			this.cancelBtn.TabIndex = 51;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.cancelBtn.UseVisualStyleBackColor = false;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// greenLabel
			// 
			this.greenLabel.BackColor = System.Drawing.Color.Transparent;
			this.greenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.greenLabel.ForeColor = System.Drawing.Color.White;
			this.greenLabel.Location = new System.Drawing.Point(55, 55);
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.greenLabel.Size = new System.Drawing.Size(100, 14);
			this.greenLabel.TabIndex = 50;
			this.greenLabel.Text = "Green";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// greenScroll
			// 
			this.greenScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.greenScroll.AutoSize = false;
			this.greenScroll.BackColor = System.Drawing.Color.Transparent;
			this.greenScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("greenScroll.BackgroundImage")));
			this.greenScroll.Location = new System.Drawing.Point(9, 68);
			this.greenScroll.Maximum = 100;
			this.greenScroll.Name = "greenScroll";
			this.greenScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.greenScroll.Size = new System.Drawing.Size(192, 24);
			this.greenScroll.TabIndex = 49;
			this.greenScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("greenScroll.ThumbNormal")));
			this.greenScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// transparencyScroll
			// 
			this.transparencyScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.transparencyScroll.AutoSize = false;
			this.transparencyScroll.BackColor = System.Drawing.Color.Transparent;
			this.transparencyScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("transparencyScroll.BackgroundImage")));
			this.transparencyScroll.Location = new System.Drawing.Point(9, 306);
			this.transparencyScroll.Maximum = 100;
			this.transparencyScroll.Name = "transparencyScroll";
			this.transparencyScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.transparencyScroll.Size = new System.Drawing.Size(192, 24);
			this.transparencyScroll.TabIndex = 48;
			this.transparencyScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("transparencyScroll.ThumbNormal")));
			this.transparencyScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// transparencyLabel
			// 
			this.transparencyLabel.BackColor = System.Drawing.Color.Transparent;
			this.transparencyLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.transparencyLabel.ForeColor = System.Drawing.Color.White;
			this.transparencyLabel.Location = new System.Drawing.Point(55, 292);
			this.transparencyLabel.Name = "transparencyLabel";
			this.transparencyLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.transparencyLabel.Size = new System.Drawing.Size(100, 14);
			this.transparencyLabel.TabIndex = 47;
			this.transparencyLabel.Text = "Transparency";
			this.transparencyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// contrastLabel
			// 
			this.contrastLabel.BackColor = System.Drawing.Color.Transparent;
			this.contrastLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.contrastLabel.ForeColor = System.Drawing.Color.White;
			this.contrastLabel.Location = new System.Drawing.Point(55, 252);
			this.contrastLabel.Name = "contrastLabel";
			this.contrastLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.contrastLabel.Size = new System.Drawing.Size(100, 14);
			this.contrastLabel.TabIndex = 46;
			this.contrastLabel.Text = "Contrast";
			this.contrastLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// contrastScroll
			// 
			this.contrastScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.contrastScroll.AutoSize = false;
			this.contrastScroll.BackColor = System.Drawing.Color.Transparent;
			this.contrastScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("contrastScroll.BackgroundImage")));
			this.contrastScroll.Location = new System.Drawing.Point(9, 266);
			this.contrastScroll.Maximum = 100;
			this.contrastScroll.Name = "contrastScroll";
			this.contrastScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.contrastScroll.Size = new System.Drawing.Size(192, 24);
			this.contrastScroll.TabIndex = 45;
			this.contrastScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("contrastScroll.ThumbNormal")));
			this.contrastScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// brightnessLabel
			// 
			this.brightnessLabel.BackColor = System.Drawing.Color.Transparent;
			this.brightnessLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.brightnessLabel.ForeColor = System.Drawing.Color.White;
			this.brightnessLabel.Location = new System.Drawing.Point(55, 211);
			this.brightnessLabel.Name = "brightnessLabel";
			this.brightnessLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.brightnessLabel.Size = new System.Drawing.Size(100, 14);
			this.brightnessLabel.TabIndex = 44;
			this.brightnessLabel.Text = "Brightness";
			this.brightnessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// brightnessScroll
			// 
			this.brightnessScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.brightnessScroll.AutoSize = false;
			this.brightnessScroll.BackColor = System.Drawing.Color.Transparent;
			this.brightnessScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("brightnessScroll.BackgroundImage")));
			this.brightnessScroll.Location = new System.Drawing.Point(9, 226);
			this.brightnessScroll.Maximum = 100;
			this.brightnessScroll.Name = "brightnessScroll";
			this.brightnessScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.brightnessScroll.Size = new System.Drawing.Size(192, 24);
			this.brightnessScroll.TabIndex = 43;
			this.brightnessScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("brightnessScroll.ThumbNormal")));
			this.brightnessScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// hueLabel
			// 
			this.hueLabel.BackColor = System.Drawing.Color.Transparent;
			this.hueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.hueLabel.ForeColor = System.Drawing.Color.White;
			this.hueLabel.Location = new System.Drawing.Point(55, 171);
			this.hueLabel.Name = "hueLabel";
			this.hueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.hueLabel.Size = new System.Drawing.Size(100, 14);
			this.hueLabel.TabIndex = 42;
			this.hueLabel.Text = "Hue";
			this.hueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// hueScroll
			// 
			this.hueScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.hueScroll.AutoSize = false;
			this.hueScroll.BackColor = System.Drawing.Color.Transparent;
			this.hueScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hueScroll.BackgroundImage")));
			this.hueScroll.Location = new System.Drawing.Point(9, 186);
			this.hueScroll.Maximum = 100;
			this.hueScroll.Name = "hueScroll";
			this.hueScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.hueScroll.Size = new System.Drawing.Size(192, 24);
			this.hueScroll.TabIndex = 41;
			this.hueScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("hueScroll.ThumbNormal")));
			this.hueScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// saturationScroll
			// 
			this.saturationScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.saturationScroll.AutoSize = false;
			this.saturationScroll.BackColor = System.Drawing.Color.Transparent;
			this.saturationScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saturationScroll.BackgroundImage")));
			this.saturationScroll.Location = new System.Drawing.Point(9, 146);
			this.saturationScroll.Maximum = 100;
			this.saturationScroll.Name = "saturationScroll";
			this.saturationScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.saturationScroll.Size = new System.Drawing.Size(192, 24);
			this.saturationScroll.TabIndex = 39;
			this.saturationScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("saturationScroll.ThumbNormal")));
			this.saturationScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// saturationLabel
			// 
			this.saturationLabel.BackColor = System.Drawing.Color.Transparent;
			this.saturationLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.saturationLabel.ForeColor = System.Drawing.Color.White;
			this.saturationLabel.Location = new System.Drawing.Point(55, 131);
			this.saturationLabel.Name = "saturationLabel";
			this.saturationLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.saturationLabel.Size = new System.Drawing.Size(100, 14);
			this.saturationLabel.TabIndex = 40;
			this.saturationLabel.Text = "Saturation";
			this.saturationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// blueScroll
			// 
			this.blueScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.blueScroll.AutoSize = false;
			this.blueScroll.BackColor = System.Drawing.Color.Transparent;
			this.blueScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("blueScroll.BackgroundImage")));
			this.blueScroll.Location = new System.Drawing.Point(9, 106);
			this.blueScroll.Maximum = 100;
			this.blueScroll.Name = "blueScroll";
			this.blueScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.blueScroll.Size = new System.Drawing.Size(192, 24);
			this.blueScroll.TabIndex = 37;
			this.blueScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("blueScroll.ThumbNormal")));
			this.blueScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// blueLabel
			// 
			this.blueLabel.BackColor = System.Drawing.Color.Transparent;
			this.blueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.blueLabel.ForeColor = System.Drawing.Color.White;
			this.blueLabel.Location = new System.Drawing.Point(55, 93);
			this.blueLabel.Name = "blueLabel";
			this.blueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.blueLabel.Size = new System.Drawing.Size(100, 14);
			this.blueLabel.TabIndex = 38;
			this.blueLabel.Text = "Blue";
			this.blueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// redScroll
			// 
			this.redScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.redScroll.AutoSize = false;
			this.redScroll.BackColor = System.Drawing.Color.Transparent;
			this.redScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("redScroll.BackgroundImage")));
			this.redScroll.Location = new System.Drawing.Point(9, 31);
			this.redScroll.Maximum = 100;
			this.redScroll.Name = "redScroll";
			this.redScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.redScroll.Size = new System.Drawing.Size(192, 24);
			this.redScroll.TabIndex = 35;
			this.redScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("redScroll.ThumbNormal")));
			this.redScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.redScroll_PositionChanged);
			// 
			// redLabel
			// 
			this.redLabel.BackColor = System.Drawing.Color.Transparent;
			this.redLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.redLabel.ForeColor = System.Drawing.Color.White;
			this.redLabel.Location = new System.Drawing.Point(45, 18);
			this.redLabel.Name = "redLabel";
			this.redLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.redLabel.Size = new System.Drawing.Size(120, 14);
			this.redLabel.TabIndex = 36;
			this.redLabel.Text = "Red";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// closeBtn
			// 
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.closeBtn.Location = new System.Drawing.Point(180, 5);
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.ShowPushing = true;
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 24;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// defineColorBtn
			// 
			this.defineColorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.defineColorBtn.BackColor = System.Drawing.Color.Transparent;
			this.defineColorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.defineColorBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.defineColorBtn.ForeColor = System.Drawing.Color.White;
			this.defineColorBtn.Location = new System.Drawing.Point(9, 395);
			this.defineColorBtn.Name = "defineColorBtn";
			this.defineColorBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("defineColorBtn.NormalSkin")));
			this.defineColorBtn.ShowPushing = true;
			this.defineColorBtn.Size = new System.Drawing.Size(192, 28);
			this.defineColorBtn.TabIndex = 23;
			this.defineColorBtn.Text = "Select color";
			this.defineColorBtn.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.defineColorBtn.UseVisualStyleBackColor = false;
			this.defineColorBtn.Click += new System.EventHandler(this.defineColorBtn_Click);
			// 
			// SaveAsColorBtn
			// 
			this.SaveAsColorBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.SaveAsColorBtn.BackColor = System.Drawing.Color.Transparent;
			this.SaveAsColorBtn.ForeColor = System.Drawing.Color.White;
			this.SaveAsColorBtn.Location = new System.Drawing.Point(9, 364);
			this.SaveAsColorBtn.Name = "SaveAsColorBtn";
			this.SaveAsColorBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("SaveAsColorBtn.NormalSkin")));
			this.SaveAsColorBtn.Size = new System.Drawing.Size(192, 28);
			this.SaveAsColorBtn.TabIndex = 3;
			this.SaveAsColorBtn.Text = "Save color";
			this.SaveAsColorBtn.TransparentColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.SaveAsColorBtn.UseVisualStyleBackColor = false;
			this.SaveAsColorBtn.Click += new System.EventHandler(this.SaveAsColorBtn_Click);
			// 
			// ClearColorCheck
			// 
			this.ClearColorCheck.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ClearColorCheck.BackColor = System.Drawing.Color.Transparent;
			this.ClearColorCheck.Location = new System.Drawing.Point(13, 338);
			this.ClearColorCheck.Name = "ClearColorCheck";
			this.ClearColorCheck.Size = new System.Drawing.Size(188, 20);
			this.ClearColorCheck.TabIndex = 4;
			this.ClearColorCheck.Text = "Use standart color ";
			this.ClearColorCheck.UseVisualStyleBackColor = false;
			this.ClearColorCheck.CheckedChanged += new System.EventHandler(this.ClearColorCheck_CheckedChanged);
			// 
			// ColourerDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(235, 230, 221);
			this.ClientSize = new System.Drawing.Size(210, 457);
			this.ControlBox = false;
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "ColourerDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ColourerDlg";
			this.Load += new System.EventHandler(this.ColourerDlg_Load);
			this.SizeChanged += new System.EventHandler(this.ColourerDlg_SizeChanged);
			this.Closed += new System.EventHandler(this.ColourerDlg_Closed);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.greenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.greenScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.transparencyLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contrastScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.brightnessScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hueScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saturationLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.blueScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.blueLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.redScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.redLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.defineColorBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.SaveAsColorBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ClearColorCheck)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

   		/// <summary>
   		/// Each call that hides a bottom control subtracts 27 pixels from the current height again,
   		/// so calling this twice shrinks the form twice.
   		/// </summary>
   		public void Localize(Localizer localizer)
		{
			// Any exception inside this block is swallowed. Because of that, one missing resource
			// leaves the later labels, skins and hints at their designer defaults.
			try
			{
                // With no localizer, every text, skin, hint and visibility stays as the designer
                // set it, and the height is not changed.
                if(localizer == null)
					return;
				// labels
				redLabel.Text = localizer.GetString(XmlNodes.RedLabel);
				greenLabel.Text = localizer.GetString(XmlNodes.GreenLabel);
				blueLabel.Text = localizer.GetString(XmlNodes.BlueLabel);
				saturationLabel.Text = localizer.GetString(XmlNodes.SaturationLabel);
				hueLabel.Text = localizer.GetString(XmlNodes.HueLabel);
				brightnessLabel.Text = localizer.GetString(XmlNodes.BrightnessLabel);
				contrastLabel.Text = localizer.GetString(XmlNodes.ContrastLabel);
				transparencyLabel.Text = localizer.GetString(XmlNodes.TransparencyLabel);

                // The panel gradient colours come from the dialog's own node, not from a button
                // node.
                gradientPanel.StartColor = localizer.GetColor(XmlNodes.ColourerDialog, XmlAttributes.StartColor);
				gradientPanel.EndColor = localizer.GetColor(XmlNodes.ColourerDialog, XmlAttributes.EndColor);

				defineColorBtn.NormalSkin = localizer.GetImage(XmlNodes.DefineColorButton, XmlAttributes.NormalSkin);
                defineColorBtn.ActiveSkin = localizer.GetImage(XmlNodes.DefineColorButton, XmlAttributes.ActiveSkin);
                defineColorBtn.PressedSkin = localizer.GetImage(XmlNodes.DefineColorButton, XmlAttributes.PressedSkin);
				defineColorBtn.Text = localizer.GetString(XmlNodes.DefineColorButton);
		
				cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.CancelButton, XmlAttributes.NormalSkin);
				cancelBtn.ActiveSkin  = localizer.GetImage(XmlNodes.CancelButton, XmlAttributes.ActiveSkin);
				cancelBtn.PressedSkin  = localizer.GetImage(XmlNodes.CancelButton, XmlAttributes.PressedSkin);
				cancelBtn.Text = localizer.GetString(XmlNodes.CancelButton);
                
                ClearColorCheck.Text = localizer.GetString(XmlNodes.ClearColorBtn);
				// The check box's visibility comes from the HMHelper switch, not from a Visible
				// attribute as the save button's does.
				ClearColorCheck.Visible = HMHelper.ItemIsVisible(XmlNodes.ClearColorBtn);
				// Each hidden bottom control shrinks the form by 27 pixels. With both the check
				// box and the save button hidden, the height drops by 54. (Visible reads false
				// for every control until the dialog is shown, so the switches are read again.)
				if(!HMHelper.ItemIsVisible(XmlNodes.ClearColorBtn))
				{
					this.Size = new Size(this.Width,this.Height-27);
				}

				closeBtn.NormalSkin = localizer.GetImage(XmlNodes.CloseButton, XmlAttributes.NormalSkin);
				closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.CloseButton, XmlAttributes.ActiveSkin);
				closeBtn.PressedSkin = localizer.GetImage(XmlNodes.CloseButton, XmlAttributes.PressedSkin);

				SaveAsColorBtn.NormalSkin = localizer.GetImage(XmlNodes.SaveColorButton, XmlAttributes.NormalSkin);
				SaveAsColorBtn.ActiveSkin = localizer.GetImage(XmlNodes.SaveColorButton, XmlAttributes.ActiveSkin);
				SaveAsColorBtn.PressedSkin = localizer.GetImage(XmlNodes.SaveColorButton, XmlAttributes.PressedSkin);
                SaveAsColorBtn.Text = localizer.GetString(XmlNodes.SaveColorButton);
				// Only the attribute text "VISIBLE" shows the button, and the check ignores case.
				// Any other value hides it.
				string vis = localizer.GetAttribute(XmlNodes.SaveColorButton,XmlAttributes.Visible).ToString().ToUpper();
				SaveAsColorBtn.Visible = vis == "VISIBLE";
				if(vis != "VISIBLE")
				{
					this.Size = new Size(this.Width,this.Height-27);
				}

				// Hints

				toolTip.SetToolTip(defineColorBtn, localizer.GetHint(XmlNodes.DefineColorButton));
				toolTip.SetToolTip(cancelBtn, localizer.GetHint(XmlNodes.CancelButton));
                toolTip.SetToolTip(SaveAsColorBtn, localizer.GetHint(XmlNodes.SaveColorButton));
				toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.CloseButton));

				// The sliders have no nodes of their own, so each one reuses the hint of its
				// label's node.
				toolTip.SetToolTip(redScroll, localizer.GetHint(XmlNodes.RedLabel));
				toolTip.SetToolTip(greenScroll, localizer.GetHint(XmlNodes.GreenLabel));
				toolTip.SetToolTip(blueScroll, localizer.GetHint(XmlNodes.BlueLabel));
				toolTip.SetToolTip(saturationScroll, localizer.GetHint(XmlNodes.SaturationLabel));
				toolTip.SetToolTip(hueScroll, localizer.GetHint(XmlNodes.HueLabel));
				toolTip.SetToolTip(brightnessScroll, localizer.GetHint(XmlNodes.BrightnessLabel));
				toolTip.SetToolTip(contrastScroll, localizer.GetHint(XmlNodes.ContrastLabel));
				toolTip.SetToolTip(transparencyScroll, localizer.GetHint(XmlNodes.TransparencyLabel));
			}
			catch(Exception)
			{
			}
		}

		#endregion

		/// <summary>
		/// Reports the save button's Control.Visible, which Localize sets from the Visible
		/// attribute.
		/// </summary>
		public bool IsSaveBtnVisible
		{
			get {return SaveAsColorBtn.Visible;}
		}

		/// <summary>
		/// Pushes the current slider positions into every active layer exactly as a slider move
		/// would, with an undo step and TuneChanged; the position 0 in the args is never read.
		/// </summary>
		public void UpdateValues()
		{
			redScroll_PositionChanged(this, new PosChangedEventArgs(0));
		}

		/// <summary>
		/// Only moves the sliders and writes nothing to any layer. A shift of 127 gives 255*100/256
		/// = 99, so no shift value reaches slider 100.
		/// </summary>
		private void AlignScrollBars(int brightness, int contrast, int red, int green, int blue, int saturation, int hue, int alpha)
		{
			// Maps a layer shift of -128..127 onto the 0..100 slider scale; the trackbars are all
			// set to Maximum 100. Example: a shift of 0 gives 128*100/256 = 50, the centre, and
			// -128 gives 0.
			redScroll.Value = (red + 128) * 100 / 256;
			greenScroll.Value = (green + 128) * 100 / 256;
			blueScroll.Value = (blue + 128) * 100 / 256;
			brightnessScroll.Value = (brightness + 128) * 100 / 256;
			// Contrast is scaled from 0..300 without an offset: 150 gives 50 and 300 gives 100.
			contrastScroll.Value = contrast * 100 / 300;
			saturationScroll.Value = (saturation + 128) * 100 / 256;
			hueScroll.Value = (hue + 128) * 100 / 256;
			// Alpha is inverted onto transparency: alpha 255 gives 0, alpha 0 gives 100, and alpha
			// 128 gives 127*100/255 = 49.
			transparencyScroll.Value = (255 - alpha) * 100 / 255;
		}

		private void ColourerDlg_Closed(object sender, EventArgs e)
		{
			// These unsubscribe from the WorkArea singleton's events so that it does not keep
			// calling into a closed dialog.
			workArea.ColorComboChanged-=new EventHandler(workArea_ColorComboChanged);
			workArea.LayerInfoChanged-=new WorkArea.LayerInfoChangedHandler(workArea_LayerInfoChanged);
			workArea.ActiveLayerChanged-=new
				WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
		}

		/// <summary>
		/// This handler is shared by all eight sliders and is also called directly with position 0.
		/// It rewrites every tuned field of every active Layer from the current slider positions,
		/// not just the field whose slider moved. The event args are ignored.
		/// </summary>
		private void redScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			// With no objects in the work area, no undo step is recorded and nothing is written.
			if(!workArea.HasObjects)
				return;
			// One undo step is recorded per slider change, before any layer is touched.
			workArea.AddUndo();

			// A non-null Tag marks that this dialog is writing LayerInfo itself.
			// workArea_LayerInfoChanged checks it and then skips re-aligning the sliders from
			// values that are only half written. It must be cleared after the loop.
			this.Tag = "1";

			// Active objects that are not a Layer are skipped, and TuneChanged is not raised for
			// them.
			IWAObject[] objs = workArea.ActiveObjects;
            foreach(IWAObject obj in objs)
			{
				if(obj is Layer)
				{
					Layer layer = obj as Layer;
					LayerInfo layerInfo = layer.LayerInfo;
					
					// This is the inverse of the mapping in AlignScrollBars, but integer division
					// makes the round trip lossy. Example: a stored shift of 1 aligns to 50, and
					// 50 writes back as 0. So simply aligning the sliders and firing this handler
					// can nudge stored values.
					layerInfo.ShiftRed = (redScroll.Value * 256 / 100) - 128;
					layerInfo.ShiftGreen = (greenScroll.Value * 256 / 100) - 128;
					layerInfo.ShiftBlue = (blueScroll.Value * 256 / 100) - 128;
					layerInfo.Brightness = (brightnessScroll.Value * 256 / 100) - 128;
					// Contrast runs 0..300 rather than being centred, so a slider at 50 gives 150.
					// Keep this in step with the contrast*100/300 mapping in AlignScrollBars.
					layerInfo.Contrast = contrastScroll.Value * 300 / 100;
					// Transparency is inverted alpha, so slider 0 gives alpha 255 (opaque) and
					// slider 100 gives alpha 0.
					layerInfo.Alpha = 255 - (transparencyScroll.Value * 255 / 100);
					layerInfo.Hue = (hueScroll.Value * 256 / 100) - 128;
					layerInfo.Saturation = (saturationScroll.Value * 256 / 100) - 128;
					// Update is called only after all eight fields are written, so the layer sees
					// the full set of values at once.
					layer.Update();

				#region Tuned

				// This fires once per Layer in the active objects, so a listener may be notified
				// several times for one slider move.
				if(tuneChanged!= null)
						tuneChanged(this,EventArgs.Empty);

				#endregion

				}
			}
			this.Tag = null;
			// This runs after the loop and assumes an active layer exists whenever HasObjects is
			// true.
			workArea.ActiveLayer.UsedShadow = true;
		}

		/// <summary>
		/// Backing field for ColorChanged. It is raised after the picker returns OK, when the check
		/// box is cleared, and by ClearColorBtn_Click.
		/// </summary>
		private event EventHandler colorChanged;

		public event EventHandler ColorChanged
		{
			add { colorChanged += value; }
			remove { colorChanged -= value; }
		}
		/// <summary>
		/// Color.Empty means no colour is selected; workArea_ActiveLayerChanged ticks the check box
		/// only for a non-empty value.
		/// </summary>
		private Color m_selColor = Color.Empty;
		public Color SelectedColor
		{
			get {return m_selColor;}
			set {m_selColor = value;}
		}

		/// <summary>
		/// Nothing happens without both a front photo and an active layer; SelectedColor changes
		/// live through dlg_SelectedColorChanged even if the picker is later cancelled.
		/// </summary>
		private void defineColorBtn_Click(object sender, EventArgs e)
		{
			if(!workArea.HasFrontPhoto || !workArea.HasActiveLayer)
				return;
			
            ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.Localize(Localizer.Instance);
			// The picker is owned by this dialog's owner rather than by this dialog.
			dlg.Owner = this.Owner;
			// The picker opens modally and is seeded with the last selected colour. ColorChanged
			// is raised only when the picker returns OK.
			dlg.SelectedColor = this.SelectedColor;
            dlg.SelectedColorChanged += new ColorPickerDlg.SelectedColorChangedHandler(dlg_SelectedColorChanged);
			if(DialogResult.OK == dlg.ShowDialog())
			{
				SelectedColor = dlg.SelectedColor;
				if(colorChanged!=null)
					colorChanged(this,EventArgs.Empty);
			}
		}

        /// <summary>
        /// This runs live while the picker is open. It stores the colour and re-writes the RGB
        /// shifts from the current sliders, but does not update the layer image.
        /// </summary>
        private void dlg_SelectedColorChanged(object sender, Color color)
        {
            // The colour is stored first, so it is kept even when the front-photo check below
            // returns early.
            SelectedColor = color;                      

            if (!workArea.HasFrontPhoto)
                return;

            if (workArea != null && workArea.HasActiveLayer)
            {
                workArea.ActiveLayer.LayerInfo.ShiftRed = (redScroll.Value * 256 / 100) - 128;
                workArea.ActiveLayer.LayerInfo.ShiftGreen = (greenScroll.Value * 256 / 100) - 128;
                workArea.ActiveLayer.LayerInfo.ShiftBlue = (blueScroll.Value * 256 / 100) - 128;         
            }            
        }

		/// <summary>
		/// Closing raises Closed, which unhooks the WorkArea handlers.
		/// </summary>
		private void closeBtn_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Does nothing while the dialog is hidden; ColourerDlg_Load calls it for the first sync.
		/// </summary>
		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			if(Visible)
			{
				bool flag = workArea.HasActiveLayer;
				// Only trackbars placed directly on gradientPanel are enabled or disabled, which
				// covers all eight sliders.
				foreach (Control control in gradientPanel.Controls)
				{
					if(control is SkinTrackBar)
					{
						control.Enabled = flag;
					}
				}
				// Buttons and trackbars are enabled or disabled together according to whether
				// there is an active layer.
				SaveAsColorBtn.Enabled = defineColorBtn.Enabled = flag;
				if(flag)
				{
					LayerInfo layerInfo = workArea.ActiveLayer.LayerInfo;
					SaveAsColorBtn.Enabled = defineColorBtn.Enabled = flag;
					AlignScrollBars(layerInfo.Brightness, layerInfo.Contrast, layerInfo.ShiftRed, layerInfo.ShiftGreen, layerInfo.ShiftBlue, layerInfo.Saturation, layerInfo.Hue, layerInfo.Alpha);
					// This snapshots the slider positions for RestoreSettings. Contrast is not
					// captured, so ContrastBuf is never filled here.
					SaveSettings();
					ClearColorCheck.CheckedChanged-=new EventHandler(ClearColorCheck_CheckedChanged);
					// Here the box follows SelectedColor, whereas workArea_ColorComboChanged uses
					// the layer's ColorizedColor.
					ClearColorCheck.Checked = (SelectedColor != Color.Empty);						
					ClearColorCheck.CheckedChanged+=new EventHandler(ClearColorCheck_CheckedChanged);
				}
			}
		}

		/// <summary>
		/// Localize's height changes also end up here, so the rounded region is rebuilt for the
		/// final size.
		/// </summary>
		private void ColourerDlg_SizeChanged(object sender, EventArgs e)
		{
			// A zero width or height is skipped so that no rounded region is built for an empty
			// client area.
			if(this.Width != 0 && this.Height != 0)
			{
				this.Region = NativeMethods.CreateRoundRectRgn(this.ClientRectangle, 7, 7);
			}
		}

		private void ColourerDlg_Load(object sender, EventArgs e)
		{
			workArea_ActiveLayerChanged(sender, e);
		}

		/// <summary>
		/// Any LayerInfo change while the dialog is shown moves the sliders to the active layer's
		/// values, unless Tag is set.
		/// </summary>
		private void workArea_LayerInfoChanged(object sender, LayerEventArgs args)
		{
			// The Tag check skips updates caused by this dialog's own writes in
			// redScroll_PositionChanged.
			if(Visible && workArea.HasActiveLayer && this.Tag==null)
			{
				LayerInfo layerInfo = workArea.ActiveLayer.LayerInfo;
				AlignScrollBars(layerInfo.Brightness, layerInfo.Contrast, layerInfo.ShiftRed, layerInfo.ShiftGreen, layerInfo.ShiftBlue, layerInfo.Saturation, layerInfo.Hue, layerInfo.Alpha);
			}
		}

        /// <summary>
        /// With no active layer this returns without closing; otherwise the layer goes back to its
        /// default options and the dialog closes.
        /// </summary>
        private void cancelBtn_Click(object sender, EventArgs e)
		{
            if (!workArea.HasActiveLayer)
                return;

            Layer activeLayer = workArea.ActiveLayer;
            activeLayer.SetDefaultOptions(); 
            // The paint image is reset to a copy of the base image, so later edits do not alter
            // BaseImage.
            activeLayer.PaintImage = activeLayer.BaseImage.Clone() as Image;
			this.Close();
		}

		private event EventHandler saveBtnClicked;

		public event EventHandler SaveBtnClicked
		{
			add { saveBtnClicked += value; }
			remove { saveBtnClicked -= value; }
		}

		/// <summary>
		/// Raised only from SaveAsColorBtn_Click; what gets saved is left entirely to subscribers.
		/// </summary>
		public virtual void OnSaveBtnClicked(EventArgs e)
		{
			if(saveBtnClicked!=null)
				saveBtnClicked(this,e);
		}

		private void SaveAsColorBtn_Click(object sender, EventArgs e)
		{
			OnSaveBtnClicked(EventArgs.Empty);
		}

		#region IRelocate Members

		/// <summary>
		/// Example: Parent.Left 100, X 10, Parent.Bottom 600, Y -20 and Height 457 give a location
		/// of (112, 123).
		/// </summary>
		public void Relocate(MousePositionEventArg e)
		{
			// The position given is relative to the work area's parent. The dialog's bottom edge
			// is aligned with that parent's bottom, offset by the given Y.
			this.Location = new Point(
				e.SetGetPosition.X+WorkArea.Instance.Parent.Left+2,
				e.SetGetPosition.Y + WorkArea.Instance.Parent.Bottom - this.Height);
		}

		#endregion

		/// <summary>
		/// Clears the selection and notifies listeners, but leaves the sliders and layers
		/// untouched.
		/// </summary>
		private void ClearColorBtn_Click(object sender, EventArgs e)
		{
			SelectedColor = Color.Empty;
			if(colorChanged!=null)
				colorChanged(this,EventArgs.Empty);
		}

		/// <summary>
		/// These buffers hold slider positions on the 0..100 scale, not LayerInfo values.
		/// </summary>
		private int RedBuf;
		private int GreenBuf;
		private int BlueBuf;
        private int HueBuf;
		private int BrightnessBuf;
		private int AlphaBuf;
        private int SaturationBuf;
        private int ContrastBuf;

		/// <summary>
		/// Called from workArea_ActiveLayerChanged right after the sliders are aligned to the new
		/// active layer.
		/// </summary>
		private void SaveSettings()
		{
			RedBuf = redScroll.Value;
			BlueBuf = blueScroll.Value;
			GreenBuf = greenScroll.Value;
			HueBuf = hueScroll.Value;
			SaturationBuf = saturationScroll.Value;
			AlphaBuf = transparencyScroll.Value;
			BrightnessBuf = brightnessScroll.Value;
		}

		/// <summary>
		/// The restored positions are re-applied through the shared slider handler, so this also
		/// records an undo step; the contrast slider is left where it is.
		/// </summary>
		private void RestoreSettings()
		{
			redScroll.Value = RedBuf;
			blueScroll.Value = BlueBuf;
			greenScroll.Value = GreenBuf;
			hueScroll.Value = HueBuf;
			saturationScroll.Value = SaturationBuf;
			transparencyScroll.Value = AlphaBuf;
			brightnessScroll.Value = BrightnessBuf;
			redScroll_PositionChanged(this, new PosChangedEventArgs(0));
		}

        /// <summary>
        /// A public delegate field rather than an event; it is invoked when the check box becomes
        /// checked so that a subscriber can supply the standard colour.
        /// </summary>
        public EventHandler StandartColorNeeded;

		/// <summary>
		/// Checking the box asks the owner for the standard colour. Unchecking it drives the RGB
		/// sliders from the active layer's colourised colour.
		/// </summary>
		private void ClearColorCheck_CheckedChanged(object sender, EventArgs e)
		{
			if(ClearColorCheck.Checked)
			{
				if(StandartColorNeeded!=null)
                    StandartColorNeeded(this, EventArgs.Empty);
				if(workArea.ActiveLayer != null)
					workArea.ActiveLayer.UsedShadow = true;
				return;
			}
			if(workArea.ActiveLayer == null)
				return;
			// The colourised colour's channels, 0..255, become shifts of -128..127. The slider
			// lines below then map those shifts to 0..100 the same way AlignScrollBars does.
			// Example: R = 200 gives a shift of 72 and a slider value of 78.
			int redShift = workArea.ActiveLayer.ColorizedColor.R - 128;
			int g = workArea.ActiveLayer.ColorizedColor.G;
			int greenShift = g - 128;
			int blueShift = workArea.ActiveLayer.ColorizedColor.B - 128;

			// The selection is cleared and listeners are told before the sliders move and the
			// layer is re-tuned.
			SelectedColor = Color.Empty;
			if(colorChanged!=null)
				colorChanged(this,EventArgs.Empty);

            // Through the handler below, the round trip is lossy: R = 200 gives slider 78, which
            // writes back as 78*256/100 - 128 = 71, not 72.
            redScroll.Value = (redShift + 128) * 100 / 256;			
			greenScroll.Value = (greenShift + 128) * 100 / 256;
			blueScroll.Value = (blueShift + 128) * 100 / 256;
			// The shared handler rewrites all eight fields, so hue, saturation and the others are
			// also re-applied from their current slider positions.
			redScroll_PositionChanged(this, new PosChangedEventArgs(0));
			workArea.ActiveLayer.UsedShadow = true;			
		}
	}
}
