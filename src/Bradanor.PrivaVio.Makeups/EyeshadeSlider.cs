#if VS2003
	#define NOT_SUPPORT_SmoothingMode
#endif //VS2003

using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;


namespace Bradanor.PrivaVio.Makeups
{
	/// <summary>
	/// Summary description for EyeshadeSlider.
	/// </summary>
	public class EyeshadeSlider 
		: MakeupSlider, Bradanor.PrivaVio.IO.ILocalizable, IMakeupUpdater
	{
		#region Designer
		protected Bradanor.PrivaVio.Gui.SkinLabel intenLabel;
		private Bradanor.PrivaVio.Gui.ColorAnimator colorAnimator;
		protected Bradanor.PrivaVio.Gui.SkinLabel colorLabel;
		protected Bradanor.PrivaVio.Gui.SkinLabel paletteLabel;
		private Bradanor.PrivaVio.Gui.SkinCombo paletteCombo;
		private Bradanor.PrivaVio.Gui.SkinCombo colorCombo;
		private System.Windows.Forms.ImageList colourList;
		private System.ComponentModel.IContainer components;
		private Bradanor.PrivaVio.Gui.SkinButton removeBtn;
		private Bradanor.PrivaVio.Gui.SkinButton applyBtn;
		private Bradanor.PrivaVio.Gui.SkinCheckbox showContBtn;
		private Bradanor.PrivaVio.Gui.SkinButton form4Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form3Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form2Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form1Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form5Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form6Btn;

		private static EyeshadeSlider instance;
		#endregion

		private Bradanor.PrivaVio.Gui.SkinTrackBar intenScroll;
		private Bradanor.PrivaVio.Gui.SkinCheckbox filterCheck;
		private Color m_selColor = Color.Empty;
		private ArrayList m_formButtons = new ArrayList();

		public EyeshadeSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			instance = this;

			this.SetRelatedContours("LeftEye", "RightEye", "LeftEyelid", "RightEyelid");

			if (WorkArea.Instance != null)
			{
				WorkArea.Instance.BaseLayerReplaced += new EventHandler(workArea_ProjectLoaded);
				WorkArea.Instance.ObjectRemoved 
					+= new Bradanor.PrivaVio.Core.WorkArea.ObjectRemovedHandler(workArea_ObjectRemoved);

				WorkArea.Instance.HarStyleLoading 
					+= new EventHandler(workArea_HarStyleLoading);
				WorkArea.Instance.UndoRedo 
					+= new EventHandler(workArea_UndoRedo);
				WorkArea.Instance.MouseUp 
					+= new MouseEventHandler(workArea_MouseUp);
			}

			
		}

		void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			this.RestoreSelections();
		}

		internal static EyeshadeSlider Instance
		{
			get { return EyeshadeSlider.instance; }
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EyeshadeSlider));
			this.intenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.paletteLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.paletteCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.form4Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form3Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form2Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form1Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form5Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form6Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.intenScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form4Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form3Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form2Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form1Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form5Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form6Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).BeginInit();
			this.SuspendLayout();
			// 
			// intenLabel
			// 
			this.intenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intenLabel.BackColor = System.Drawing.Color.Transparent;
			this.intenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.intenLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intenLabel.Location = new System.Drawing.Point(8, 262);
			this.intenLabel.Name = "intenLabel";
			this.intenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenLabel.Size = new System.Drawing.Size(192, 16);
			this.intenLabel.TabIndex = 57;
			this.intenLabel.Text = "Intensity";
			this.intenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// colorAnimator
			// 
			this.colorAnimator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorAnimator.BackColor = System.Drawing.Color.Transparent;
			this.colorAnimator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colorAnimator.BackgroundImage")));
			this.colorAnimator.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorAnimator.Location = new System.Drawing.Point(12, 1);
			this.colorAnimator.Name = "colorAnimator";
			this.colorAnimator.SelectedColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Size = new System.Drawing.Size(184, 58);
			this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.colorAnimator.TabIndex = 63;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// colorLabel
			// 
			this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.colorLabel.Location = new System.Drawing.Point(8, 222);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorLabel.Size = new System.Drawing.Size(192, 16);
			this.colorLabel.TabIndex = 62;
			this.colorLabel.Text = "Color";
			this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// paletteLabel
			// 
			this.paletteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.paletteLabel.BackColor = System.Drawing.Color.Transparent;
			this.paletteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.paletteLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.paletteLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.paletteLabel.Location = new System.Drawing.Point(8, 184);
			this.paletteLabel.Name = "paletteLabel";
			this.paletteLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.paletteLabel.Size = new System.Drawing.Size(192, 16);
			this.paletteLabel.TabIndex = 61;
			this.paletteLabel.Text = "Palette";
			this.paletteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
			this.paletteCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.paletteCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.paletteCombo.ItemHeight = 17;
			this.paletteCombo.Location = new System.Drawing.Point(8, 200);
			this.paletteCombo.Name = "paletteCombo";
			this.paletteCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.paletteCombo.Size = new System.Drawing.Size(192, 23);
			this.paletteCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.paletteCombo.TabIndex = 60;
			this.paletteCombo.SelectionChangeCommitted += new System.EventHandler(this.paletteCombo_SelectionChangeCommitted);
			this.paletteCombo.SelectedIndexChanged += new System.EventHandler(this.paletteCombo_SelectedIndexChanged);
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
			this.colorCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colorCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.colorCombo.ImageList = this.colourList;
			this.colorCombo.ItemHeight = 17;
			this.colorCombo.Location = new System.Drawing.Point(8, 238);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorCombo.Size = new System.Drawing.Size(192, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 59;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
			// 
			// colourList
			// 
			this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.colourList.ImageSize = new System.Drawing.Size(32, 24);
			this.colourList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.removeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.removeBtn.Location = new System.Drawing.Point(112, 352);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Size = new System.Drawing.Size(64, 24);
			this.removeBtn.TabIndex = 66;
			this.removeBtn.Text = "Remove";
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// applyBtn
			// 
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.applyBtn.Location = new System.Drawing.Point(16, 352);
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.Size = new System.Drawing.Size(64, 24);
			this.applyBtn.TabIndex = 67;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// showContBtn
			// 
			this.showContBtn.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.showContBtn.BackColor = System.Drawing.Color.Transparent;
			this.showContBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.showContBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.showContBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.showContBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.showContBtn.Location = new System.Drawing.Point(13, 328);
			this.showContBtn.Name = "showContBtn";
			this.showContBtn.Size = new System.Drawing.Size(192, 24);
			this.showContBtn.TabIndex = 68;
			this.showContBtn.Text = "Show contour";
			this.showContBtn.UseVisualStyleBackColor = false;
			this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
			// 
			// form4Btn
			// 
			this.form4Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form4Btn.BackColor = System.Drawing.Color.Transparent;
			this.form4Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form4Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form4Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form4Btn.Location = new System.Drawing.Point(8, 122);
			this.form4Btn.LockResize = false;
			this.form4Btn.Name = "form4Btn";
			this.form4Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form4Btn.NormalSkin")));
			this.form4Btn.Size = new System.Drawing.Size(64, 64);
			this.form4Btn.TabIndex = 90;
			this.form4Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form4Btn.UsedPushingState = true;
			this.form4Btn.UseVisualStyleBackColor = false;
			this.form4Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form3Btn
			// 
			this.form3Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form3Btn.BackColor = System.Drawing.Color.Transparent;
			this.form3Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form3Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form3Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form3Btn.Location = new System.Drawing.Point(136, 58);
			this.form3Btn.LockResize = false;
			this.form3Btn.Name = "form3Btn";
			this.form3Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form3Btn.NormalSkin")));
			this.form3Btn.Size = new System.Drawing.Size(64, 64);
			this.form3Btn.TabIndex = 89;
			this.form3Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form3Btn.UsedPushingState = true;
			this.form3Btn.UseVisualStyleBackColor = false;
			this.form3Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form2Btn
			// 
			this.form2Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form2Btn.BackColor = System.Drawing.Color.Transparent;
			this.form2Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form2Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form2Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form2Btn.Location = new System.Drawing.Point(72, 58);
			this.form2Btn.LockResize = false;
			this.form2Btn.Name = "form2Btn";
			this.form2Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form2Btn.NormalSkin")));
			this.form2Btn.Size = new System.Drawing.Size(64, 64);
			this.form2Btn.TabIndex = 88;
			this.form2Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form2Btn.UsedPushingState = true;
			this.form2Btn.UseVisualStyleBackColor = false;
			this.form2Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form1Btn
			// 
			this.form1Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form1Btn.BackColor = System.Drawing.Color.Transparent;
			this.form1Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form1Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form1Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form1Btn.Location = new System.Drawing.Point(8, 58);
			this.form1Btn.LockResize = false;
			this.form1Btn.Name = "form1Btn";
			this.form1Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form1Btn.NormalSkin")));
			this.form1Btn.Size = new System.Drawing.Size(64, 64);
			this.form1Btn.TabIndex = 87;
			this.form1Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form1Btn.UsedPushingState = true;
			this.form1Btn.UseVisualStyleBackColor = false;
			this.form1Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form5Btn
			// 
			this.form5Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form5Btn.BackColor = System.Drawing.Color.Transparent;
			this.form5Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form5Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form5Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form5Btn.Location = new System.Drawing.Point(72, 122);
			this.form5Btn.LockResize = false;
			this.form5Btn.Name = "form5Btn";
			this.form5Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form5Btn.NormalSkin")));
			this.form5Btn.Size = new System.Drawing.Size(64, 64);
			this.form5Btn.TabIndex = 91;
			this.form5Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form5Btn.UsedPushingState = true;
			this.form5Btn.UseVisualStyleBackColor = false;
			this.form5Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form6Btn
			// 
			this.form6Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form6Btn.BackColor = System.Drawing.Color.Transparent;
			this.form6Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form6Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form6Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form6Btn.Location = new System.Drawing.Point(136, 122);
			this.form6Btn.LockResize = false;
			this.form6Btn.Name = "form6Btn";
			this.form6Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form6Btn.NormalSkin")));
			this.form6Btn.Size = new System.Drawing.Size(64, 64);
			this.form6Btn.TabIndex = 92;
			this.form6Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form6Btn.UsedPushingState = true;
			this.form6Btn.UseVisualStyleBackColor = false;
			this.form6Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// intenScroll
			// 
			this.intenScroll.AutoSize = false;
			this.intenScroll.BackColor = System.Drawing.Color.Transparent;
			this.intenScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intenScroll.BackgroundImage")));
			this.intenScroll.LargeChange = 10;
			this.intenScroll.Location = new System.Drawing.Point(8, 276);
			this.intenScroll.Maximum = 255;
			this.intenScroll.Minimum = 20;
			this.intenScroll.Name = "intenScroll";
			this.intenScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenScroll.Size = new System.Drawing.Size(192, 24);
			this.intenScroll.SmallChange = 3;
			this.intenScroll.TabIndex = 93;
			this.intenScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intenScroll.ThumbNormal")));
			this.intenScroll.Value = 50;
			this.intenScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(intenScroll_PositionChanged);
			// 
			// filterCheck
			// 
			this.filterCheck.BackColor = System.Drawing.Color.Transparent;
			this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.filterCheck.Location = new System.Drawing.Point(13, 304);
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.Size = new System.Drawing.Size(192, 24);
			this.filterCheck.TabIndex = 99;
			this.filterCheck.Text = "Filter colors by color type";
			this.filterCheck.UseVisualStyleBackColor = false;
			this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
			// 
			// EyeshadeSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.filterCheck);
			this.Controls.Add(this.intenScroll);
			this.Controls.Add(this.form6Btn);
			this.Controls.Add(this.form5Btn);
			this.Controls.Add(this.form4Btn);
			this.Controls.Add(this.form3Btn);
			this.Controls.Add(this.form2Btn);
			this.Controls.Add(this.form1Btn);
			this.Controls.Add(this.showContBtn);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.paletteLabel);
			this.Controls.Add(this.paletteCombo);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(this.intenLabel);
			this.Controls.Add(this.colorAnimator);
			this.Name = "EyeshadeSlider";
			this.Size = new System.Drawing.Size(208, 384);
			this.VisibleChanged += new System.EventHandler(this.EyeshadeSlider_VisibleChanged);
			this.TuningChanged += new System.EventHandler(this.EyeshadeSlider_TuningChanged);
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form4Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form3Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form2Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form1Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form5Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form6Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public int Intensity
		{
			get
			{
				return intenScroll.Value;
			}
			set
			{
				if (value > intenScroll.Maximum)
				{
					intenScroll.Value = intenScroll.Maximum;
				}
				else if (value < intenScroll.Minimum)
				{
					intenScroll.Value = intenScroll.Minimum;
				}
				else
				{
					intenScroll.Value = value;
				}
			}
		}

		public int Palette
		{
			get
			{
				return paletteCombo.SelectedIndex;
			}
			set
			{
				if (value < paletteCombo.Items.Count && value >= -1)
				{
					paletteCombo.SelectedIndex = value;
				}
			}
		}

		public Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				if (m_selColor != value)
				{
					m_selColor = value;
					if (intenScroll.Value == intenScroll.Minimum && !value.Equals(Color.Transparent) && !value.IsEmpty)
					{
						intenScroll.Value = intenScroll.Maximum * 3 / 10;
					}
					this.colorAnimator.SelectedColor = value;
					OnTuningChanged(EventArgs.Empty);

					this.SetEnables();
				}
			}
		}

		public int Form
		{
			get
			{
				for (int i = 0; i < m_formButtons.Count; i++)
				{
					SkinButton btn = (SkinButton)m_formButtons[i];
					if (btn.Pushed)
					{
						return i;
					}
				}
				return -1;
			}
			set
			{
				if (value < m_formButtons.Count)
				{
					foreach (SkinButton btn in m_formButtons)
					{
						btn.Pushed = false;
						btn.Cursor = IO.HMCursors.HandCursor;
					}
					
					if (value >= 0)
					{
						((SkinButton)m_formButtons[value]).Pushed = true;
						((SkinButton)m_formButtons[value]).Cursor = IO.HMCursors.DefaultCursor;
					}
				}
			}
		}

		#region ILocalizable Members
		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
		{
			this.intenScroll.Text 
				= localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowIntensityScrollBar);

			this.colorAnimator.Cursor = IO.HMCursors.HandCursor;

			this.showContBtn.Text 
				= localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowShowContourButton);

			this.applyBtn.Text
				= localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowApplyButton);
			this.removeBtn.Text
				= localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowRemoveButton);

			this.filterCheck.Text 
				= localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowColorFilter);

			this.applyBtn.NormalSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowApplyButton);
			this.applyBtn.ActiveSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowApplyButton, IO.XmlAttributes.ActiveBitmap);
			this.applyBtn.PressedSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowApplyButton, IO.XmlAttributes.PressedBitmap);

			this.removeBtn.NormalSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowRemoveButton);
			this.removeBtn.ActiveSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowRemoveButton, IO.XmlAttributes.ActiveBitmap);
			this.removeBtn.PressedSkin = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowRemoveButton, IO.XmlAttributes.PressedBitmap);

			this.toolTip.SetToolTip(this.applyBtn, localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowApplyButton));
			this.toolTip.SetToolTip(this.removeBtn, localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowRemoveButton));

			this.toolTip.SetToolTip(this.showContBtn, localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowShowContourButton));
			this.toolTip.SetToolTip(this.intenScroll, localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowIntensityScrollBar));

			this.colorLabel.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowColorLabel);
			this.intenLabel.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowIntensityScrollBar);
			this.paletteLabel.Text = localizer.GetString(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowPaletteLabel);

			this.colorAnimator.BaseImage = localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowColorAnimator);
			this.colorAnimator.BackgroundImage 
				= localizer.GetImage(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowColorAnimatorBackground);
			this.toolTip.SetToolTip(this.colorAnimator, 
				localizer.GetHint(Bradanor.PrivaVio.IO.XmlNodes.EyeshadowColorAnimatorBackground));
			
			m_formButtons.Add(this.form1Btn);
			m_formButtons.Add(this.form2Btn);
			m_formButtons.Add(this.form3Btn);
			m_formButtons.Add(this.form4Btn);
			m_formButtons.Add(this.form5Btn);
			m_formButtons.Add(this.form6Btn);
			for (XmlNodes node = XmlNodes.EyeshadowForm1; node <= XmlNodes.EyeshadowForm6; node++)
			{
				int i = (int)node - (int)XmlNodes.EyeshadowForm1;
				if (i < m_formButtons.Count)
				{
					SkinButton btn = m_formButtons[i] as SkinButton;
					btn.NormalSkin = localizer.GetImage(node);
					btn.ActiveSkin = localizer.GetImage(node, IO.XmlAttributes.ActiveBitmap);
					btn.PressedSkin = localizer.GetImage(node, IO.XmlAttributes.PressedBitmap);
					btn.SelectedSkin = localizer.GetImage(node, IO.XmlAttributes.SelectedBitmap);

					this.toolTip.SetToolTip(btn, localizer.GetHint(node));
				}
			}
		}
		#endregion

		internal static GraphicsPath GetEyelashes(Bitmap _bmp, PointF[] eye, PointF[] eyeLid)
		{
			GraphicsPath gpEye = new GraphicsPath();
			GraphicsPath gpLid = new GraphicsPath();

			gpEye.AddClosedCurve(eye, 0.35f);

			gpLid.AddClosedCurve(eyeLid, 0.35f);

			RectangleF rceLid = gpLid.GetBounds();

		    using (Matrix m = new Matrix())
			{
				m.Translate(-gpEye.GetBounds().Left, -gpEye.GetBounds().Top);
				m.Scale(1, 1.3f, MatrixOrder.Append);
				m.Translate(gpEye.GetBounds().Left, gpEye.GetBounds().Top, MatrixOrder.Append);

				gpEye.Transform(m);
			}

			Region rgnEyelash = new Region(gpLid);
			rgnEyelash.Union(gpEye);

			Hashtable hashAngles = new Hashtable();
			int prev, next;
			for (int i = 0; i < eyeLid.Length; i++)
			{
				next = (i + 1) % eyeLid.Length;
				if (i == 0)
					prev = eyeLid.Length - 1;
				else
					prev = i - 1;

				PointF prevPoint = eyeLid[prev];
				PointF thisPoint = eyeLid[i];
				PointF nextPoint = eyeLid[next];

				double eaPrev = Math.Sqrt((prevPoint.X - thisPoint.X) * (prevPoint.X - thisPoint.X) 
					+ (prevPoint.Y - thisPoint.Y) * (prevPoint.Y - thisPoint.Y));
				double eaNext = Math.Sqrt((thisPoint.X - nextPoint.X) * (thisPoint.X - nextPoint.X)
					+ (thisPoint.Y - nextPoint.Y) * (thisPoint.Y - nextPoint.Y));

				double angle = ((thisPoint.X - prevPoint.X) * (nextPoint.X - thisPoint.X) 
					+ (thisPoint.Y - prevPoint.Y) * (nextPoint.Y - thisPoint.Y)) / (eaPrev * eaNext);
				angle = Math.Acos(angle);

				hashAngles.Add(i, angle);
			}

			double maxAngle = double.MinValue;
			float middle = rceLid.Top + rceLid.Height / 2;
			int idx1 = 0, idx2 = 0;
			for (int i = 0; i < hashAngles.Count; i++)
			{
				if (((double)hashAngles[i]) > maxAngle 
					&& eyeLid[i].Y > middle)
				{
					idx1 = i;
					maxAngle = (double)hashAngles[i];
				}
			}

			maxAngle = double.MinValue;
			for (int i = 0; i < eyeLid.Length; i++)
			{
				double tmp =(double)hashAngles[i];
				if (tmp > maxAngle 
					&& eyeLid[i].Y > middle
					&& idx1 != i)
				{
					idx2 = i;
					maxAngle = (double)hashAngles[i];
				}
			}

			int max = Math.Max(idx1, idx2);
			int min = Math.Min(idx1, idx2);

			PointF[] leftPath = new PointF[max - min + 1];

			for (int i = min; i <= max; i++)
			{
				leftPath[i - min] = eyeLid[i];
			}

			GraphicsPath eyelash = new GraphicsPath();
			eyelash.AddCurve(leftPath, 0.35f);
			DrawHelper.Widen(eyelash, new Pen(Color.Wheat, gpLid.GetBounds().Height / 4));

			gpEye.Dispose();
			gpLid.Dispose();


			return eyelash;
		}

		private void EyeshadeSlider_TuningChanged(object sender, System.EventArgs e)
		{
			WorkArea workArea = WorkArea.Instance;

			if (workArea != null)
			{
				if (!workArea.HasFrontPhoto)
					return;
				if (!this.Visible)
					return;
				if (this.DesignMode)
					return;

				this.Update(true, true);
				this.SetEnables();
				workArea.Invalidate();
			}
		}

		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			if (this.DesignMode)
				return;

			Color selColor = this.SelectedColor;
			if (selColor.Equals(Color.Transparent) || SelectedColor.Equals(Color.Empty) || Form == -1)
				return;

			WorkArea workArea = WorkArea.Instance;

			if (workArea.HasFrontPhoto)
			{
				WorkAreaInfo info = workArea.WorkAreaInfo;

				if (info.Contours != null
					&& info.Contours.Contains("LeftEye")
					&& info.Contours.Contains("RightEye")
					&& info.Contours.Contains("LeftEyelid")
					&& info.Contours.Contains("RightEyelid"))
				{
					float scX = workArea.BaseLayer.BaseImage.Width / workArea.BaseLayer.DisplayRectangle.Width;
					float scY = workArea.BaseLayer.BaseImage.Height / workArea.BaseLayer.DisplayRectangle.Height;

					PointF[] leftEye = (PointF[]) ((Array)info.Contours["LeftEye"]).Clone();
					PointF[] rightEye = (PointF[]) ((Array)info.Contours["RightEye"]).Clone();
					PointF[] leftEyelid = (PointF[]) ((Array)info.Contours["LeftEyelid"]).Clone();
					PointF[] rightEyelid = (PointF[]) ((Array)info.Contours["RightEyelid"]).Clone();

					using (Matrix m = new Matrix())
					{
						m.Translate(-workArea.BaseLayer.Left, -(workArea.BaseLayer.Top));

						m.Scale(scX, scY, MatrixOrder.Append);

						m.TransformPoints(leftEye);
						m.TransformPoints(rightEye);
						m.TransformPoints(leftEyelid);
						m.TransformPoints(rightEyelid);
					}

					int intensity = intenScroll.Value;
					if (intensity > 0)
					{
						if (addUndo)
						{
							workArea.BaseLayer.AddUndo();
						}

						ArrayList protectedTypes = new ArrayList();
						protectedTypes.Add(Makeup.ElementType.Lips);
						protectedTypes.Add(Makeup.ElementType.LeftEyebrow);
						protectedTypes.Add(Makeup.ElementType.RightEyebrow);
						protectedTypes.Add(Makeup.ElementType.LeftRouge);
						protectedTypes.Add(Makeup.ElementType.RightRouge);
						Bitmap baseBmp = this.EnumMakeup(workArea.BaseLayer, protectedTypes);

						try
						{
							MakeupCollection allEyes = workArea.BaseLayer.Makeups.GetRange(Makeup.ElementType.LeftEyeshade);

							using (Graphics gBase = Graphics.FromImage(baseBmp))
							{
								for (int i = 0; i < allEyes.Count; i++)
								{
									Makeup mup = allEyes.GetByIndex(i) as Makeup;
									if (!mup.IsEditable)
									{
										mup.Dispose();
										DrawEyeshade(baseBmp, mup, leftEye, leftEyelid);
										gBase.DrawImageUnscaled(mup.PaintImage, Rectangle.Round(mup.DisplayRectangle));
									}
								}
								
								allEyes = workArea.BaseLayer.Makeups.GetRange(Makeup.ElementType.RightEyeshade);
								for (int i = 0; i < allEyes.Count; i++)
								{
									Makeup mup = allEyes.GetByIndex(i) as Makeup;
									if (!mup.IsEditable)
									{
										mup.Dispose();
										DrawEyeshade(baseBmp, mup, rightEye, rightEyelid);
										gBase.DrawImageUnscaled(mup.PaintImage, Rectangle.Round(mup.DisplayRectangle));
									}
								}
							}

							if (!addUndo && !workArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyeshade))
								return;

							Makeup editable = new Makeup(Makeup.ElementType.LeftEyeshade, null, RectangleF.Empty);
								editable["Color"] = ColorTranslator.ToWin32(this.SelectedColor);
								editable["Intensity"] = this.Intensity;
								editable["Palette"] = this.Palette;
								editable["Form"] = this.Form;
							DrawEyeshade(baseBmp, editable, leftEye, leftEyelid);

							this.OnMakeupReady(editable);

							editable = new Makeup(Makeup.ElementType.RightEyeshade, null, RectangleF.Empty);
								editable["Color"] = ColorTranslator.ToWin32(this.SelectedColor);
								editable["Intensity"] = this.Intensity;
								editable["Palette"] = this.Palette;
								editable["Form"] = this.Form;
							DrawEyeshade(baseBmp, editable, rightEye, rightEyelid);

							this.OnMakeupReady(editable);
						}
						finally
						{
							baseBmp.Dispose();
						}
					}
					else
						this.OnRemoveMakeup(new ArrayList(new Makeup.ElementType[]{Makeup.ElementType.LeftEyeshade, Makeup.ElementType.RightEyeshade}));

					if (updateRelatedMakeups && workArea.HasFrontPhoto && workArea.BaseLayer.HasMakeup)
					{
						MakeupCollection makeups = workArea.BaseLayer.Makeups;

						if (makeups.Contains(Makeup.ElementType.LeftEyebrow) || makeups.Contains(Makeup.ElementType.RightEyebrow))
						{
							EyebrowSlider.Instance.Update(false, false);
						}
						if (makeups.Contains(Makeup.ElementType.LeftEyeline) || makeups.Contains(Makeup.ElementType.RightEyeline))
						{
							EyelinesSlider.Instance.Update(false, false);
						}
					}
				}
			}
		}

		private Brush GetGradientFalloff(Makeup mup, PointF[] eye, PointF[] eyeLid)
		{
			Brush brush = null;

			GraphicsPath gpPath = new GraphicsPath();

			GraphicsPath gpEye = new GraphicsPath();

			gpEye.AddClosedCurve(eye, 0.5f);
			gpPath.AddClosedCurve(eyeLid, 0.7f);

			RectangleF rcpLids = gpPath.GetBounds();
			RectangleF rcpEye = gpEye.GetBounds();
		    Color selColor = ColorTranslator.FromWin32(mup["Color"]);
            float maxAlpha = 0;
            Color tmp = ColorHelper.RGBtoHSL(selColor);
            if (selColor.G > 200 && tmp.G > 240 && tmp.B > 220)
            {
                float brt = Math.Max(selColor.GetBrightness(), selColor.GetSaturation());
                maxAlpha = 255 * (1.75f - brt);
            }
            else
            {
                float brt = Math.Max(selColor.GetBrightness(), selColor.GetSaturation());
                maxAlpha = 255 * (1.45f - brt);
            }
            maxAlpha = 2 * Math.Min(maxAlpha, 255) / 3;

			int intensity = (int)maxAlpha * mup["Intensity"] / intenScroll.Maximum;
			Color bordColor = Color.FromArgb(intensity, selColor);
			bool leftEye = mup.Element == Makeup.ElementType.LeftEyeshade;

			GraphicsPath path2ndEyeshadow = null;
			if (mup["Form"] < 3)
			{
				using (Matrix tmpWrap = new Matrix())
				{
					gpPath.Flatten(tmpWrap, 0.2f);
				}

				PointF bendLeftTop = GetBendPoint(gpPath.PathPoints, new RectangleF(rcpLids.Left, rcpLids.Top + rcpLids.Height / 2, rcpLids.Width / 2, rcpLids.Height / 2));
				PointF bendRightTop = GetBendPoint(gpPath.PathPoints, new RectangleF(rcpLids.Left + rcpLids.Width / 2, rcpLids.Top + rcpLids.Height / 2, rcpLids.Width / 2, rcpLids.Height / 2));

				path2ndEyeshadow = (GraphicsPath)gpPath.Clone();
				float bottom = (float)Math.Max(rcpEye.Bottom, (bendLeftTop.Y + bendRightTop.Y + rcpEye.Height) / 2);
				PointF[] points = new PointF[]{bendLeftTop, new PointF(rcpEye.Left + rcpEye.Width / 2, bottom), bendRightTop};
				GraphicsPath gpedge = new GraphicsPath();
				gpedge.AddCurve(points, 0.7f);
				path2ndEyeshadow.AddPath(gpedge, true);

				PointF[] outline = DrawHelper.GetOutline(path2ndEyeshadow);

				path2ndEyeshadow.Reset();
				path2ndEyeshadow.AddPolygon(outline);
				gpedge.Dispose();
			}

			switch (mup["Form"])
			{
				case 0:
				{
					PathGradientBrush pgb = new PathGradientBrush(path2ndEyeshadow);
					pgb.CenterColor = bordColor;
					pgb.SurroundColors = new Color[]{Color.Transparent};

					RectangleF rcPath = path2ndEyeshadow.GetBounds();
					pgb.TranslateTransform(-rcPath.Left, -rcPath.Top, MatrixOrder.Append);
					Blend b = new Blend();
					b.Factors = new float[]{0, 0.8f, 0.9f, 1, 1, 0.2f};
					b.Positions = new float[]{0, 0.15f, 0.17f, 0.2f, 0.9f, 1};

					pgb.Blend = b;

					brush = pgb;
					break;
				}
				case 1:
				{
					PathGradientBrush pgb = new PathGradientBrush(path2ndEyeshadow);
					pgb.CenterPoint = leftEye
						? new PointF(rcpEye.Right - rcpEye.Width / 5, rcpEye.Y)
						: new PointF(rcpEye.X + rcpEye.Width / 5, rcpEye.Y);
					pgb.CenterColor = bordColor;
					pgb.FocusScales = new PointF(0.2f, 0.5f);

					pgb.SurroundColors = new Color[]{Color.Transparent};

					pgb.TranslateTransform(-rcpLids.Left, -rcpLids.Top);

					brush = pgb;
					break;
				}
				default:
				{
					PathGradientBrush pgb = new PathGradientBrush(path2ndEyeshadow);
					pgb.CenterPoint = leftEye 
						? new PointF((rcpEye.Left + rcpLids.Left) / 2, rcpLids.Top + rcpLids.Height / 3) 
						: new PointF((rcpLids.Right + rcpEye.Right) / 2, rcpLids.Top + rcpLids.Height / 3);
					pgb.CenterColor = bordColor;
					pgb.FocusScales = new PointF(0.3f, 0.7f);

					pgb.SurroundColors = new Color[]{Color.Transparent};

					pgb.TranslateTransform(-path2ndEyeshadow.GetBounds().Left, -path2ndEyeshadow.GetBounds().Top, MatrixOrder.Append);

					path2ndEyeshadow.Dispose();
					brush = pgb;
					break;
				}
				case 3:
				{
					using (GraphicsPath tmpWrap = (GraphicsPath)gpPath.Clone())
					{
						using (Matrix m = new Matrix())
						{
							tmpWrap.Flatten(m, 0.2f);
						}
						rcpLids = tmpWrap.GetBounds();
						using (Region rgn = new Region(tmpWrap))
						{
							if (leftEye)
							{
					            using (GraphicsPath gp = new GraphicsPath())
					            {
									gp.AddEllipse(new RectangleF(rcpLids.Left - rcpLids.Width / 4, rcpLids.Top - rcpLids.Height / 2, rcpLids.Width, rcpLids.Height * 2));
									rgn.Intersect(gp);
								}
							}
							else
							{
					            using (GraphicsPath gp = new GraphicsPath())
					            {
									gp.AddEllipse(new RectangleF(rcpLids.Right - 3 * rcpLids.Width / 4, rcpLids.Top - rcpLids.Height / 2, rcpLids.Width, rcpLids.Height * 2));
									rgn.Intersect(gp);
								}
							}

							
							PointF[] outline = DrawHelper.GetOutline(rgn);
							//temporily optimize the obviously too many points
							ArrayList al = new ArrayList();
							for (int i = 0; i < outline.Length; i += 10)
							{
								al.Add(outline[i]);
							}
							outline = (PointF[])al.ToArray(typeof(PointF));

							tmpWrap.Reset();
							tmpWrap.AddClosedCurve(outline, 0.8f);
						}

						PathGradientBrush pgb = new PathGradientBrush(tmpWrap);
						pgb.CenterPoint = leftEye ? rcpLids.Location : new PointF(rcpLids.Right , rcpLids.Top);
						pgb.FocusScales = new PointF(0.6f, 0.1f);
						Blend b = new Blend();
						b.Factors = new float[]{0, 0.3f, 0.5f, 0.7f, 0.95f, 1f};
						b.Positions = new float[]{0, 0.35f, 0.5f, 0.6f, 0.7f, 1};

						pgb.Blend = b;

						pgb.CenterColor = bordColor;
						pgb.SurroundColors = new Color[]{Color.Transparent};

						pgb.TranslateTransform(-rcpLids.Left, -rcpLids.Top);
						tmpWrap.Dispose();

						brush = pgb;
					}
				
					break;
				}
				case 4:
				{
					Region upper, lower;
					RectangleF rcUpper;
					GetEyelids(eye, mup, out upper, out lower, out rcUpper);
					SmoothEyelidRgn(ref upper, (float)(Math.Sqrt(rcUpper.Width) * 2)/3);
					upper.Union(gpEye);

					PointF[] outline = DrawHelper.GetOutline(upper);

					path2ndEyeshadow = new GraphicsPath();
					path2ndEyeshadow.AddPolygon(outline);

					PathGradientBrush pgb = new PathGradientBrush(path2ndEyeshadow);

					pgb.CenterColor = bordColor;
					pgb.SurroundColors = new Color[]{Color.Transparent};
					rcUpper = path2ndEyeshadow.GetBounds();
					pgb.FocusScales = new PointF(0.8f, 0.7f);
					pgb.TranslateTransform(-rcUpper.Left, -rcUpper.Top);

					brush = pgb;

					upper.Dispose();
					lower.Dispose();
					gpEye.Dispose();
					break;
				}
				case 5:
				{
					float overFlow = 6;

					using (Matrix tmpWrap = new Matrix())
					{
						gpPath.Flatten(tmpWrap, 0.15f);
					}

					PointF bendLeftTop = GetBendPoint(gpPath.PathPoints, new RectangleF(rcpLids.Left, rcpLids.Top + rcpLids.Height / 2, rcpLids.Width / 2, rcpLids.Height / 2));
					PointF bendRightTop = GetBendPoint(gpPath.PathPoints, new RectangleF(rcpLids.Left + rcpLids.Width / 2, rcpLids.Top + rcpLids.Height / 2, rcpLids.Width / 2, rcpLids.Height / 2));

					PointF[] outline = new PointF[]{bendLeftTop, new PointF(rcpEye.Left + rcpEye.Width / 2, rcpEye.Bottom + overFlow), bendRightTop};

					path2ndEyeshadow = (GraphicsPath)gpPath.Clone();
					path2ndEyeshadow.FillMode = FillMode.Winding;
					path2ndEyeshadow.AddClosedCurve(outline, 0.6f);

					PointF[] outPoly = DrawHelper.GetOutline(path2ndEyeshadow);

					path2ndEyeshadow.Reset();
					path2ndEyeshadow.AddPolygon(outPoly);
					
					PathGradientBrush pgb = new PathGradientBrush(path2ndEyeshadow);
					pgb.CenterColor = bordColor;
					pgb.FocusScales = new PointF(0.8f, 0.2f);
					pgb.SurroundColors = new Color[]{Color.FromArgb((byte)Math.Sqrt(intensity), bordColor)};
					pgb.SurroundColors = new Color[]{Color.Transparent};
					pgb.CenterPoint = new PointF(leftEye ? path2ndEyeshadow.GetBounds().Right - path2ndEyeshadow.GetBounds().Width / 2 : path2ndEyeshadow.GetBounds().Left + path2ndEyeshadow.GetBounds().Width / 2, path2ndEyeshadow.GetBounds().Bottom - path2ndEyeshadow.GetBounds().Height / 4);

					pgb.TranslateTransform(-rcpLids.Left, -rcpLids.Top);

					brush = pgb;

					path2ndEyeshadow.Dispose();
					break;
				}
			}

			gpPath.Dispose();
			gpEye.Dispose();
	
			return brush;
		}

		private static bool PointIsBetween(PointF p0, PointF p1, PointF p2)
		{
			float area = p0.X * p1.Y - p0.X * p2.Y - p1.X * p0.Y + p1.X * p2.Y + p2.X * p0.Y - p2.X * p1.Y;
			return area == 0;
		}

		/// <summary>
		/// calculate the intersection regions of eye and eyelid
		/// </summary>
        private static void GetEyelids(PointF[] eye, Makeup mup, out Region rgn1, out Region rgn2, out RectangleF rce)
        {
			rgn2 = rgn1 = null;
			GraphicsPath gp = new GraphicsPath();

			gp.AddClosedCurve(eye, 0.35f);

			RectangleF rcEye = gp.GetBounds();
			float width = rcEye.Width / 3;

			DrawHelper.Widen(gp, new Pen(Color.White, width));
			rce = gp.GetBounds();

			Region rgnE = null;

			PointF pointleft = PointF.Empty;
			PointF pointright = PointF.Empty;
			using (Matrix m = new Matrix())
			{
				rgnE = new Region(gp);
				GraphicsPath gpRaw = new GraphicsPath();
				gpRaw.AddClosedCurve(eye, 0.35f);
				rgnE.Exclude(gpRaw);

				pointleft = GetBendPoint(gpRaw.PathPoints, new RectangleF(gpRaw.GetBounds().X, gpRaw.GetBounds().Y, gpRaw.GetBounds().Width / 2, gpRaw.GetBounds().Height));
				pointright = GetBendPoint(gpRaw.PathPoints, new RectangleF(gpRaw.GetBounds().X + gpRaw.GetBounds().Width / 2, gpRaw.GetBounds().Y, gpRaw.GetBounds().Width / 2, gpRaw.GetBounds().Height));
				gpRaw.Reset();
				
				rgn1 = rgnE.Clone();
				rgn2 = rgnE.Clone();

				gpRaw.Reset();
				PointF[] pointsPath = new PointF[]{new PointF(rce.Left, rce.Top), new PointF(rce.Right, rce.Top), 
							new PointF(rce.Right, pointright.Y), new PointF(rce.Left, pointleft.Y)};
				gpRaw.AddPolygon(pointsPath);

				rgn1.Intersect(gpRaw);

				gpRaw.Reset();
				pointsPath = new PointF[]{new PointF(gp.GetBounds().Left, pointleft.Y), new PointF(gp.GetBounds().Right, pointright.Y),
										 new PointF(gp.GetBounds().Right, gp.GetBounds().Bottom), 
										 new PointF(gp.GetBounds().Left, gp.GetBounds().Bottom)};

				gpRaw.AddPolygon(pointsPath);

				rgn2.Intersect(gpRaw);
				gpRaw.Dispose();
			}

			rgnE.Dispose();
			gp.Dispose();
        }

		internal static void DebugRegion(Region rgn, string name)
		{
			RectangleF rc = DrawHelper.GetRegionBound(rgn);
			using (Bitmap bmp = new Bitmap((int)rc.Width, (int)rc.Height))
			{
				using (Graphics gfx = Graphics.FromImage(bmp))
				{
					gfx.TranslateTransform(-rc.Left, -rc.Top);
					gfx.FillRegion(Brushes.Red, rgn);
				}
				bmp.Save(name);
			}
		}

		internal static void DebugPath(GraphicsPath gp, string name)
		{
			RectangleF rc = gp.GetBounds();
			using (Bitmap bmp = new Bitmap((int)rc.Width, (int)rc.Height))
			{
				using (Graphics gfx = Graphics.FromImage(bmp))
				{
					gfx.TranslateTransform(-rc.Left, -rc.Top);
					gfx.SmoothingMode = SmoothingMode.AntiAlias;
					gfx.DrawPath(Pens.Black, gp);
					gfx.FillPath(Brushes.Red, gp);
					PointF[] pts = gp.PathPoints;
					for (int i = 0; i < pts.Length; i++)
					{
						gfx.FillEllipse(Brushes.Blue, pts[i].X - 0.5f, pts[i].Y - 0.5f, 1, 1);
					}
				}
				bmp.Save(name);
			}
		}

		internal static void DebugPoints(PointF[] pts, string name)
		{
			using (GraphicsPath gp = new GraphicsPath())
			{
				gp.AddClosedCurve(pts, 0.5f);
				gp.Flatten();
				RectangleF rc = gp.GetBounds();
				PointF leftTop = rc.Location;

				rc.Inflate(3, 3);
				using (Bitmap bmp = new Bitmap((int)rc.Width, (int)rc.Height))
				{
					using (Graphics gfx = Graphics.FromImage(bmp))
					{
						gfx.TranslateTransform(3-leftTop.X, 3-leftTop.Y);
						GraphicsState old = gfx.Save();
						gfx.SmoothingMode = SmoothingMode.AntiAlias;
						gfx.CompositingQuality = CompositingQuality.GammaCorrected;
						gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
						gfx.FillPath(Brushes.Lime, gp);
						gfx.DrawPath(Pens.Red, gp);
						gfx.Restore(old);
						for (int i = 0; i < pts.Length; i++)
						{
							gfx.FillRectangle(Brushes.Blue, pts[i].X - 0.5f, pts[i].Y - 0.5f, 1, 1);
						}
					}

					bmp.Save(name);
				}
			}
		}

        private static void SmoothEyelidRgn(ref Region rgn1, float radius)
        {
	        GraphicsPath gp = new GraphicsPath();
			RectangleF rc = DrawHelper.GetRegionBound(rgn1);
			Region result = new Region();
			result.MakeEmpty();
			using (Graphics gfx = instance.CreateGraphics())
			{
				for (float x = rc.Left + radius; x <= rc.Right - radius; x++)
				{
					Region col = rgn1.Clone();
					col.Intersect(RectangleF.FromLTRB(x, rc.Top, x + 1, rc.Bottom));

					RectangleF rcLine = DrawHelper.GetRegionBound(col);
					if (!rcLine.IsEmpty)
					{
						if (rcLine.Height >= radius)
						{
							gp.AddEllipse(rcLine.Left - radius, rcLine.Top + rcLine.Height / 4 - radius, 2 * radius, 2 * radius);
							if (result.IsEmpty(gfx))
								result.Complement(gp);
							else
								result.Union(gp);
							
							gp.Reset();
						}
					}
				}
				
			}
			gp.Dispose();
			rgn1.Dispose();
			rgn1 = result;
        }
        
        private static PointF GetBendPoint(PointF[] eye, RectangleF rc)
		{
			double angle = double.MinValue;
			PointF bend = PointF.Empty;

			int prev, next, i = 0;
			for (i = 0; i < eye.Length; i++)
			{
				if (rc.Contains(eye[i]))
				{
					next = (i + 1) % eye.Length;
					if (i == 0)
						prev = eye.Length - 1;
					else
						prev = i - 1;

					PointF prevPoint = eye[prev];
					PointF thisPoint = eye[i];
					PointF nextPoint = eye[next];

					double eaPrev = Math.Sqrt((prevPoint.X - thisPoint.X) * (prevPoint.X - thisPoint.X) 
						+ (prevPoint.Y - thisPoint.Y) * (prevPoint.Y - thisPoint.Y));
					double eaNext = Math.Sqrt((thisPoint.X - nextPoint.X) * (thisPoint.X - nextPoint.X)
						+ (thisPoint.Y - nextPoint.Y) * (thisPoint.Y - nextPoint.Y));

					double tmp = ((thisPoint.X - prevPoint.X) * (nextPoint.X - thisPoint.X) 
						+ (thisPoint.Y - prevPoint.Y) * (nextPoint.Y - thisPoint.Y)) / (eaPrev * eaNext);
					tmp = Math.Acos(tmp);
					
					if (tmp > angle || double.NaN.Equals(tmp))
					{
						angle = tmp;
						bend = eye[i];
					}
				}
			}

			return bend;
		}

		private PointF GetBendPoint(PointF[] points, PointF pt)
		{
			double max = double.MaxValue;
			double length = 0;
			int idx = 0;
			for (int i = 0; i < points.Length; i++)
			{
				length = Math.Sqrt((points[i].X - pt.X) * (points[i].X - pt.X) + (points[i].Y - pt.Y) * (points[i].Y - pt.Y));
				if (length < max)
				{
					max = length;
					idx = i;
				}
			}

			return points[idx];
		}

		private void DrawEyeshade(Bitmap baseBmp, Makeup mup, PointF[] eye, PointF[] eyeLid)
		{
			bool leftEye = (Makeup.ElementType.LeftEyeshade == mup.Element);

			using (GraphicsPath gp = new GraphicsPath())
			{
				switch (mup["Form"])
				{
					case 3:
					{
						gp.AddClosedCurve(eyeLid, 0.4f);
						break;
					}
					default:
					{
						float overFlow = mup["Form"] == 5 ? 5 : 1;

						using (GraphicsPath gpRaw = new GraphicsPath())
						{
							gpRaw.AddClosedCurve(eyeLid, 0.7f);

							GraphicsPath gpEye = new GraphicsPath();
							gpEye.AddClosedCurve(eye, 0.5f);
							RectangleF rcEye = gpEye.GetBounds();
							RectangleF rcpLids = gpRaw.GetBounds();

							using (Matrix tmpWrap = new Matrix())
							{
								gpRaw.Flatten(tmpWrap, 0.15f);
							}
							
							PointF bendLeftTop = GetBendPoint(gpRaw.PathPoints, new RectangleF(rcpLids.Left, rcpLids.Top + rcpLids.Height / 2, rcpLids.Width / 2, rcpLids.Height));
							PointF bendRightTop = GetBendPoint(gpRaw.PathPoints, new RectangleF(rcpLids.Left + rcpLids.Width / 2, rcpLids.Top + rcpLids.Height / 2, rcpLids.Width / 2, rcpLids.Height / 2));

							gp.FillMode = FillMode.Winding;
							gp.AddPath(gpRaw, false);

							PointF[] points = null;
							if (mup["Form"] == 5)
							{
								float overFlow1 = overFlow;
								points = new PointF[]{leftEye ? new PointF(bendLeftTop.X - overFlow1, bendLeftTop.Y) : bendLeftTop, new PointF(rcEye.Left + rcEye.Width / 2, rcEye.Bottom + overFlow1), 
													  bendRightTop};
							}
							else
							{
								float bottom = (float)Math.Max(rcEye.Top, (bendLeftTop.Y + bendRightTop.Y - rcEye.Height) / 2);
								points = new PointF[]{bendLeftTop, new PointF(rcEye.Left + rcEye.Width / 2, bottom), 
													  bendRightTop, new PointF(rcEye.Left + rcEye.Width / 2, bottom + 5)};
							}

							using (GraphicsPath gpTmp = new GraphicsPath())
							{
								gpTmp.AddCurve(points, 0.7f);
								gp.AddPath(gpTmp, true);
							}

							PointF[] outline = DrawHelper.GetOutline(gp);

							gp.Reset();
							gp.AddPolygon(outline);
							using (Region rgn = new Region(gp))
							{
								rgn.Exclude(gpEye);
								gp.Reset();
								gp.AddRectangles(rgn.GetRegionScans(new Matrix()));
							}
						}
						break;
					}
					case 4:
					{
						Region upper, lower;
						RectangleF rcEyelids;
						GetEyelids(eye, mup, out upper, out lower, out rcEyelids);
						SmoothEyelidRgn(ref upper, (float)(Math.Sqrt(rcEyelids.Width) * 2)/3);

						GraphicsPath gpEye = new GraphicsPath();
						gpEye.AddClosedCurve(eye, 0.35f);
						PointF[] outline = DrawHelper.GetOutline(upper);

						gp.AddPolygon(outline);
						upper.Dispose();
						lower.Dispose();
						gpEye.Dispose();
						break;
					}
				}

				RectangleF rc = gp.GetBounds();
				if (rc.IsEmpty)
					return;

				using (Matrix m = new Matrix())
				{
					m.Translate(-rc.Left, -rc.Top);
					gp.Transform(m);
				}

				Bitmap alphaMask = new Bitmap(Convert.ToInt32(Math.Round(rc.Width))
					, Convert.ToInt32(Math.Round(rc.Height)), PixelFormat.Format32bppArgb);
				using (Graphics g = Graphics.FromImage(alphaMask))
				{
					Brush falloffBrush = GetGradientFalloff(mup, eye, eyeLid);
					if(falloffBrush != null)
					{
#if NOT_SUPPORT_SmoothingMode
#else //NOT_SUPPORT_SmoothingMode
						g.SmoothingMode = SmoothingMode.HighQuality;
#endif //NOT_SUPPORT_SmoothingMode
						g.CompositingQuality = CompositingQuality.HighQuality;
						g.FillPath(falloffBrush, gp);
						falloffBrush.Dispose();
					}
				}

				Bitmap tmpBmp = baseBmp.Clone(Rectangle.Round(rc), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

				Colorize(tmpBmp,
					alphaMask,
					gp,
					System.Drawing.ColorTranslator.FromWin32(mup["Color"]));
				alphaMask.Dispose();
				mup.PaintImage = tmpBmp;
				mup.DisplayRectangle = Rectangle.Round(rc);
			}
		}

		#region Eyeshadow Colorize
		internal static bool ColorizeColorAnimator(Bitmap bmp, Color selColor)
		{
			using (Bitmap mask = new Bitmap(bmp))
			{
				using (Graphics gfx = Graphics.FromImage(mask))
				{
					gfx.FillRectangle(Brushes.White, gfx.VisibleClipBounds);
				}

				using (System.Drawing.Drawing2D.GraphicsPath gp 
					= new System.Drawing.Drawing2D.GraphicsPath())
				{
					gp.AddRectangle(new Rectangle(0, 0, bmp.Width, bmp.Height));
					Colorize(bmp, mask, gp, selColor);
					return true;
				}
			}
		}

		internal static void Colorize(Bitmap bmp, Bitmap mask, GraphicsPath gp, Color selColor)
		{
			Region rgn = new Region(gp);
					
			int meanHue, meanSat, meanBr, devBr;
			GetValues(bmp, 
				rgn,
				out meanHue, out meanSat, out meanBr, out devBr);

			BitmapData bmpData = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), 
				ImageLockMode.ReadWrite, bmp.PixelFormat);

			BitmapData alphaMaskPixels = mask.LockBits(new Rectangle(Point.Empty, mask.Size)
				, ImageLockMode.ReadWrite, mask.PixelFormat);

			int stride = alphaMaskPixels.Stride;

			int pixel = 0;
			int pos = 0, bpp = bmpData.Stride / bmpData.Width;
			float red = 0, green = 0, blue = 0, factor, highlightFactor = 0;
			Color finalColor = Color.Empty;
			Color eyeHsl = Color.Empty, selHsl = Tools.ToolHelper.RGBtoHSL(selColor);
			HSB highlightHsb = ColorSpaceHelper.RGBtoHSB(selColor);

			highlightFactor = Convert.ToInt32((255 * highlightHsb.Brightness) - 128);

			unsafe
			{
				byte* bmpPtr = (byte*)bmpData.Scan0;
				byte* alphaPtr = (byte*)alphaMaskPixels.Scan0;
				for (int y = 0; y < bmpData.Height; y++)
				{
					for (int x = 0; x < bmpData.Width; x++)
					{
						pos = bpp * x + bmpData.Stride * y;
						pixel = alphaPtr[3 + pos];
						if (0 == pixel)
						{
							bmpPtr[pos + 3] = 0;
							continue;
						}
						
						if (!rgn.IsVisible(x, y)
							&& pixel > 64)
							pixel = 64;
						factor = ((float)pixel) / 255;

						eyeHsl = ColorHelper.RGBtoHSL(bmpPtr[pos + 2], bmpPtr[pos + 1], bmpPtr[pos]);
						if (selColor.G > 200 && selHsl.G > 240 && selHsl.B > 220) // Pastel
						{
							finalColor = TransformPixel(eyeHsl, selHsl, meanHue, meanSat, meanBr, devBr);
							red = Math.Max(0, Math.Min((1 - factor) * bmpPtr[pos + 2] + finalColor.R * factor, 255));
							green = Math.Max(0, Math.Min((1 - factor) * bmpPtr[pos + 1] +  finalColor.G * factor, 255));
							blue = Math.Max(0, Math.Min((1 - factor) * bmpPtr[pos] + finalColor.B * factor, 255));

							bmpPtr[pos + 2] = (byte)red;
							bmpPtr[pos + 1] = (byte)green;
							bmpPtr[pos] = (byte)blue;
						}
						else
						{
							finalColor = ColorHelper.HSLtoRGB(selHsl.R, selHsl.G, eyeHsl.B);
							
							red = finalColor.R + selHsl.B - 128;
							green = finalColor.G + selHsl.B - 128;
							blue = finalColor.B + selHsl.B - 128;

							//final alpha manipulation
							red = Math.Max(0, Math.Min((1 - factor) * bmpPtr[pos + 2] + red * factor, 255));
							green = Math.Max(0, Math.Min((1 - factor) * bmpPtr[pos + 1] +  green * factor, 255));
							blue = Math.Max(0, Math.Min((1 - factor) * bmpPtr[pos] + blue * factor, 255));
	
							bmpPtr[pos + 2] = (byte)red;
							bmpPtr[pos + 1] = (byte)green;
							bmpPtr[pos] = (byte)blue;
						}
					}
				}
			}

			bmp.UnlockBits(bmpData);
			mask.UnlockBits(alphaMaskPixels);

			int[][] kernel = new int[][]{
											new int[]{2, 1, 2},
											new int[]{1, 1, 1},
											new int[]{2, 1, 2}
										};
			EyeshadeSlider.SmartFilterImageARGB(bmp, rgn, kernel, 13);
			rgn.Dispose();
		}

		private static bool GetValues(Bitmap bmp, Region rgn, out int meanHue, out int meanSat, out int meanBr, out int devBr)
		{
			meanHue = meanSat = meanBr = devBr = 0;
			if (bmp == null || bmp.PixelFormat == 0)
				return false;

			Rectangle bounds = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));

			int hue1 = 0, hue2 = 0, count1 = 0, count2 = 0, pixel = 0;

			BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
			
			int pos = 0;
			int bpp = bmpData.Stride / bmpData.Width;
			Color hsl = Color.Empty;
			unsafe
			{
				byte* bmpPtr = (byte*)bmpData.Scan0;
				for (int y = bounds.Top; y < bounds.Bottom; y++)
				{
					for (int x = bounds.Left; x < bounds.Right; x++)
					{
						if (!rgn.IsVisible(x, y))
							continue;
						pos = bpp * x + y * bmpData.Stride;
						hsl = Tools.ToolHelper.RGBtoHSL(bmpPtr[pos + 2], bmpPtr[pos + 1], bmpPtr[pos]);
						
						if (hsl.R < 128)
						{
							hue1 += hsl.R;
							count1++;
						}
						else
						{
							hue2 += hsl.R;
							count2++;
						}
						meanSat = meanSat + hsl.G;
						meanBr = meanBr + hsl.B;
					}
				}
			}

			if (count1 != 0)
				hue1 /= count1;	
			if (count2 != 0)
				hue2 /= count2;

			if (hue1 == 0 && hue2 == 0)
				meanHue = 0;
			else if (hue1 != 0 && hue2 != 0)
			{
				if (count2 > count1)
					meanHue = hue2;
				else
					meanHue = hue1;
			}
			else if (hue1 != 0 && hue2 == 0)
				meanHue = hue1;
			else if (hue1 == 0 && hue2 != 0)
				meanHue = hue2;

			meanSat = meanSat / (count1 + count2);
			meanBr = meanBr / (count1 + count2);

			bmp.UnlockBits(bmpData);
			return true;
		}

		private static Color TransformPixel(Color pHsl, Color hsl, int meanHue, int meanSat, int meanBr, int devBr)
		{
			int hue = meanHue - (pHsl.R - hsl.R);
			if (hue < 0)	
				hue += 255;

			int sat = Math.Min(255, Math.Max(20, (pHsl.G - meanSat) + hsl.G));

			int br = Math.Min(255, Math.Max(0, pHsl.B - meanBr + hsl.B));

			return Tools.ToolHelper.HSLtoRGB((byte)hue, (byte)sat, (byte)br);
		}

		internal static void SmartFilterImageARGB(Bitmap bmp, Region rgn, int[][] kernel, int factor)
		{
			Bitmap tempBmp = bmp.Clone() as Bitmap;

			BitmapData tmpData = tempBmp.LockBits(new Rectangle(0, 0, tempBmp.Width, tempBmp.Height), ImageLockMode.ReadWrite, tempBmp.PixelFormat);
			BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

			Rectangle bounds = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));
			
			int mpRed = 0, mpGreen = 0, mpBlue = 0, mpAlpha = 0;
			int margin = factor, pos, x = 0, y = 0;

			GraphicsPath gp = new GraphicsPath();	
			using (Matrix m = new Matrix())
			{
				gp.AddRectangles(rgn.GetRegionScans(m));
				DrawHelper.Widen(gp, new Pen(Color.White, 4));
				rgn.Xor(gp);
				gp.Reset();
				gp.AddRectangles(rgn.GetRegionScans(m));
			}
			Region rgnMargin = new Region(gp);

			unsafe
			{
				byte* bmpPtr = (byte*)bmpData.Scan0;
				byte* destTemp = (byte*)tmpData.Scan0;

				for (y = 0; y < bmp.Height; y++)
				{
					for (x = 0; x < bmp.Width; x++)
					{
						if (rgn.IsVisible(x, y))
						{
							for (int i1 = y - 1; i1 <= y + 1; i1++)
							{
								for (int j1 = x - 1; j1 <= x + 1; j1++)
								{
									if (i1 < 0 || j1 < 0 || i1 >= bmp.Height || j1 >= bmp.Width || !rgnMargin.IsVisible(j1, i1))
										continue;

									mpAlpha = mpBlue = mpGreen = mpRed = 0;
									margin = factor;

									for (int i2 = i1 - 1; i2 <= i1 + 1; i2++)
									{
										for (int j2 = j1 - 1; j2 <= j1 + 1; j2++)
										{
											int co = kernel[j2 - j1 + 1][i2 - i1 + 1];
											if(j2 < 0 || i2 < 0 || j2 >= bmp.Width || i2 >= bmp.Height)
											{
												margin -= co;
												continue;
											}
											pos = 4 * j2 + bmpData.Stride * i2;

											mpAlpha += destTemp[pos + 3] * co;
											mpBlue += destTemp[pos + 2] * co;
											mpGreen += destTemp[pos + 1] * co;
											mpRed += destTemp[pos] * co;
										}
									}

									mpBlue /= margin; 
									mpGreen /= margin; 
									mpRed /= margin; 
									mpAlpha /= margin; 

									mpBlue = Math.Min(255, Math.Max(0, mpBlue));
									mpGreen = Math.Min(255, Math.Max(0, mpGreen));
									mpRed = Math.Min(255, Math.Max(0, mpRed));
									mpAlpha = Math.Min(255, Math.Max(0, mpAlpha));

									pos = 4 * j1 + bmpData.Stride * i1;
									bmpPtr[pos + 3] = (byte)mpAlpha;
									bmpPtr[pos + 2] = (byte)mpBlue;
									bmpPtr[pos + 1] = (byte)mpGreen;
									bmpPtr[pos] = (byte)mpRed;
								}
							}
						}
					}
				}
				tempBmp.UnlockBits(tmpData);
				bmp.UnlockBits(bmpData);
				rgnMargin.Dispose();
				gp.Dispose();
				tempBmp.Dispose();
			}
		}
		#endregion

		private void EyeshadeSlider_VisibleChanged(object sender, System.EventArgs e)
		{
			if (this.Visible)
				this.SetEnables();

			if (this.showContBtn.Checked && !this.Visible)
				this.showContBtn.Checked = false;
		}

		#region other event handlers
		private void intenScroll_PositionChanged(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args)
		{
			EyeshadeSlider_TuningChanged(sender, EventArgs.Empty);
		}

		private void colorCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				if (colorCombo.SelectedItem != null)
				{
					DataTable dt = colorCombo.DataSource;
					if (dt == null)
						return;

					this.Tag = 1;
					DataRow[] foundRows = dt.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'");

					if (foundRows.Length > 0)
					{
						ColorConverter cc = new ColorConverter();
						string langColor = Bradanor.PrivaVio.Core.ColorHelper.RegionalColor(foundRows[0]["makeup_color_value"].ToString());
						this.SelectedColor = (Color)cc.ConvertFrom(langColor);
					}
				}
			}
			catch(Exception)
			{
				//Reset drop down, when removing color
				this.colorAnimator.SelectedColor = Color.Transparent;
			}
		}

		private void removeBtn_Click(object sender, System.EventArgs e)
		{
			if (this.DesignMode)
				return;

			bool ret = this.OnRemoveMakeup(new ArrayList(new Makeup.ElementType[]{Makeup.ElementType.LeftEyeshade, Makeup.ElementType.RightEyeshade}), true);
			if (ret)
			{
				intenScroll.Value = intenScroll.Minimum;
				colorCombo.SelectedIndex = -1;
				this.Form = -1;
				paletteCombo.SelectedIndex = -1;
				SelectedColor = Color.Transparent;
				this.SetEnables();
			}

			WorkArea.Instance.Invalidate();
		}

		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			this.ApplyMakeup(new ArrayList(new Makeup.ElementType[]{Makeup.ElementType.LeftEyeshade, Makeup.ElementType.RightEyeshade}));
			SetEnables();
		}

        protected override void SetEnables()
        {
			if (this.DesignMode)
				return;

			WorkArea workArea = WorkArea.Instance;
			this.intenScroll.Enabled = SelectedColor.Equals(Color.Transparent) ? false 
				: !SelectedColor.Equals(Color.Empty) && !(this.Form == -1);

			removeBtn.Enabled = workArea.HasFrontPhoto && workArea.BaseLayer.HasTypeMakeup(Makeup.ElementType.LeftEyeshade);
			this.applyBtn.Enabled = this.intenScroll.Enabled && this.removeBtn.Enabled && workArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyeshade);
			colorCombo.Enabled = (filterCheck.Checked || paletteCombo.SelectedIndex != -1) && colorCombo.Items.Count > 0;
			paletteCombo.Enabled = !filterCheck.Checked && !Form.Equals(-1);

			if (!paletteCombo.Enabled)
				paletteCombo.SelectedIndex = -1;

			if (!colorCombo.Enabled || SelectedColor.Equals(Color.Transparent))
				colorCombo.SelectedIndex = -1;
        }

		private void showContBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (showContBtn.Checked)
			{
				this.OnShowContours("LeftEye", "RightEye", "LeftEyelid", "RightEyelid");
			}
			else
			{
				this.OnHideContours("LeftEye", "RightEye", "LeftEyelid", "RightEyelid");
			}
		}

		private void workArea_ObjectRemoved(object sender, Bradanor.PrivaVio.Core.WAObjectEventArgs e)
		{
			if (e.WorkAreaObject is Outline && showContBtn.Checked)
				showContBtn.Checked = false;
		}

		private void formBtn_Click(object sender, System.EventArgs e)
		{
			this.Form = this.m_formButtons.IndexOf(sender);
			this.EyeshadeSlider_TuningChanged(sender, e);
		}

		private void workArea_HarStyleLoading(object sender, EventArgs e)
		{
			WorkArea workArea = WorkArea.Instance;

			if (workArea == null || !workArea.HasFrontPhoto)
				return;

			MakeupCollection mups = workArea.BaseLayer.Makeups;
			if(mups.ContainsForEdit(Makeup.ElementType.LeftEyeshade))
			{
                Makeup eyeshadow = mups[Makeup.ElementType.LeftEyeshade] as Makeup;

				this.SelectedColor = ColorTranslator.FromWin32(Convert.ToInt32(eyeshadow["Color"]));

				if (!MakeupSlider.SelectIndexForPattern(paletteCombo, colorCombo, this.SelectedColor))
					paletteCombo.SelectedIndex = -1;
				if (!MakeupSlider.SelectIndexForColor(colorCombo, this.SelectedColor))
					colorCombo.SelectedIndex = -1;

				this.Intensity = eyeshadow["Intensity"];
				this.Form = eyeshadow["Form"];
			}
			else
			{
				this.SelectedColor = Color.Transparent;
				this.Intensity = 0;
				this.Form = -1;
				this.Palette = -1;
			}	
		}

		private void paletteCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.LoadColorsForPalette(this.paletteCombo, this.colorCombo, this.colorAnimator.BaseImage, Makeup.ElementType.LeftEyeshade, null, filterCheck.Checked);
		}

		private void workArea_ProjectLoaded(object sender, System.EventArgs e)
		{
			if (this.DesignMode)
				return;

			this.Form = -1;
			this.Intensity = 0;
			this.Palette = -1;
			this.SelectedColor = Color.Transparent;
			if (this.paletteCombo.Items.Count == 0)
				this.LoadPatterns(this.paletteCombo, Makeup.ElementType.LeftEyeshade);
			this.LoadColorsForPalette(null, this.colorCombo, this.colorAnimator.BaseImage, Makeup.ElementType.LeftEyeshade, null, this.filterCheck.Checked);
			this.RestoreSelections();
		}

		private void RestoreSelections()
		{
			WorkArea workArea = WorkArea.Instance;

			if (workArea != null && workArea.HasFrontPhoto
				&& workArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyeshade))
			{
				MakeupCollection allEyeshadow = workArea.BaseLayer.Makeups;
				Makeup eyeshadow = allEyeshadow[Makeup.ElementType.LeftEyeshade] as Makeup;

				Color clr = ColorTranslator.FromWin32(Convert.ToInt32(eyeshadow["Color"]));
				m_selColor = clr;
				this.colorAnimator.SelectedColor = clr;
				if (!MakeupSlider.SelectIndexForPattern(paletteCombo, colorCombo, clr))
					paletteCombo.SelectedIndex = -1;
				if (!MakeupSlider.SelectIndexForColor(colorCombo, clr))
					colorCombo.SelectedIndex = -1;

				this.Intensity = Convert.ToInt32(eyeshadow["Intensity"]);
				this.Form = Convert.ToInt32(eyeshadow["Form"]);
			}
			else
			{
				this.SelectedColor = Color.Transparent;
				this.Palette = -1;
				this.Intensity = 0;
				this.Form = -1;
			}

			this.SetEnables();
		}

		private void workArea_UndoRedo(object sender, System.EventArgs e)
		{
			this.RestoreSelections();
		}

		private void filterCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if (filterCheck.Checked)
			{
				this.LoadColorsForPalette(paletteCombo, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LeftEyeshade, null, filterCheck.Checked);
				
			}
			else
			{
				this.LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LeftEyeshade, null, filterCheck.Checked);
				this.RestoreSelections();
			}
						
			this.SetEnables();

			paletteCombo.Invalidate();
			colorCombo.Invalidate();
		}

		private void paletteCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			this.SetEnables();
		}

		private void colorAnimator_Click(object sender, System.EventArgs e)
		{
			ColorPickerDlg picker = new ColorPickerDlg();
			picker.SelectedColor = this.SelectedColor;
			picker.Localize(IO.Localizer.Instance);

			if (DialogResult.OK == picker.ShowDialog(this.FindForm()))
			{
				this.colorCombo.SelectedIndex = -1;
				this.SelectedColor = picker.SelectedColor;
				this.Update(true, true);
			}
		}

		#endregion
	}
}
