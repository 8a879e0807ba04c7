/*
 * Provides the eyeliner panel of the makeup tools. The user picks a colour from a palette combo or
 * a colour dialog, one of four shapes, an intensity that becomes the line's alpha, and a
 * thickness. Each change raises TuningChanged, which re-renders left and right eyeline makeups on
 * the work area's base layer while the panel is visible. Update maps the stored LeftEye and
 * RightEye contours into image coordinates and redraws the eyelines already applied. It then
 * builds a new editable pair through Colorize2, GetEyeline and SmartFilterImageARGB and hands each
 * on with OnMakeupReady. Work-area events for project load, undo or redo, mouse-up and style
 * loading copy the stored LeftEyeline values back into the controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.Gui;
using Drawing2D = System.Drawing.Drawing2D;
using ElementType = Bradanor.PrivaVio.IO.Makeup.ElementType;

namespace Bradanor.PrivaVio.Makeups
{
	/// <summary>
	/// Only the colour is held in a field, m_selColor; thickness, intensity and form are read
	/// straight from the controls, so the controls are the state written into each new makeup.
	/// </summary>
	public class EyelinesSlider : Bradanor.PrivaVio.Makeups.MakeupSlider, ILocalizable, IMakeupUpdater
	{
		#region  Constructors/Destructor

		public EyelinesSlider() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The panel constructed last becomes Instance, and other code reaches the panel
			// through that property.
			instance			= this;

			SetRelatedContours(new string[] {"LeftEye", "RightEye"});

			// Without a work area no handlers are attached, so the panel does not resynchronise on
			// load, undo, redo or mouse-up.
			if (WorkArea.Instance != null)
			{
				// BaseLayerReplaced is routed to workArea_ProjectLoaded, which resets the controls
				// and reloads the palette.
				WorkArea.Instance.BaseLayerReplaced	+= workArea_ProjectLoaded;
				WorkArea.Instance.ObjectRemoved		+= workArea_ObjectRemoved;
				WorkArea.Instance.HarStyleLoading	+= 
								new EventHandler(workArea_HarStyleLoading);
				WorkArea.Instance.UndoRedo			+= 
											new EventHandler(workArea_UndoRedo);
				WorkArea.Instance.MouseUp			+=
								new MouseEventHandler(workArea_MouseUp);
			}
		}

		#endregion

		#region Instance

		private static EyelinesSlider			instance;
		internal static EyelinesSlider	Instance
		{
			get {	return instance;	}
		}

		#endregion

		#region  Designer code
		protected  Bradanor.PrivaVio.Gui.SkinLabel	colorLabel;
		private Bradanor.PrivaVio.Gui.SkinCombo colorCombo;
		private System.Windows.Forms.ImageList colourList;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EyelinesSlider));
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.thickLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.intensityLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.form1Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form2Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form3Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form4Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.intenScrollBar = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.thickScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thickLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form1Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form2Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form3Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form4Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScrollBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thickScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).BeginInit();
			this.SuspendLayout();
			// 
			// colorLabel
			// 
			this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.colorLabel.Location = new System.Drawing.Point(8, 184);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorLabel.Size = new System.Drawing.Size(192, 16);
			this.colorLabel.TabIndex = 72;
			this.colorLabel.Text = "Color";
			this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
			this.colorCombo.Location = new System.Drawing.Point(8, 200);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorCombo.Size = new System.Drawing.Size(192, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 71;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
			this.colorCombo.SelectedIndexChanged += new System.EventHandler(this.colorCombo_SelectedIndexChanged);
			// 
			// colourList
			// 
			this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.colourList.ImageSize = new System.Drawing.Size(32, 24);
			this.colourList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// colorAnimator
			// 
			this.colorAnimator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorAnimator.BackColor = System.Drawing.Color.Transparent;
			this.colorAnimator.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("colorAnimator.BackgroundImage")));
			this.colorAnimator.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorAnimator.Location = new System.Drawing.Point(12, 0);
			this.colorAnimator.Name = "colorAnimator";
			this.colorAnimator.SelectedColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Size = new System.Drawing.Size(184, 64);
			this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.colorAnimator.TabIndex = 70;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// thickLabel
			// 
			this.thickLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.thickLabel.BackColor = System.Drawing.Color.Transparent;
			this.thickLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.thickLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.thickLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.thickLabel.Location = new System.Drawing.Point(8, 258);
			this.thickLabel.Name = "thickLabel";
			this.thickLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.thickLabel.Size = new System.Drawing.Size(192, 16);
			this.thickLabel.TabIndex = 75;
			this.thickLabel.Text = "Thickness";
			this.thickLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// intensityLabel
			// 
			this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
			this.intensityLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intensityLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intensityLabel.Location = new System.Drawing.Point(8, 222);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intensityLabel.Size = new System.Drawing.Size(192, 16);
			this.intensityLabel.TabIndex = 79;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.removeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.removeBtn.Location = new System.Drawing.Point(112, 352);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Size = new System.Drawing.Size(64, 24);
			this.removeBtn.TabIndex = 80;
			this.removeBtn.Text = "Remove";
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// showContBtn
			// 
			this.showContBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.showContBtn.BackColor = System.Drawing.Color.Transparent;
			this.showContBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.showContBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.showContBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.showContBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.showContBtn.Location = new System.Drawing.Point(12, 328);
			this.showContBtn.Name = "showContBtn";
			this.showContBtn.Size = new System.Drawing.Size(192, 24);
			this.showContBtn.TabIndex = 82;
			this.showContBtn.Text = "Show contour";
			this.showContBtn.UseVisualStyleBackColor = false;
			this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
			// 
			// form1Btn
			// 
			this.form1Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form1Btn.BackColor = System.Drawing.Color.Transparent;
			this.form1Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form1Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form1Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form1Btn.Location = new System.Drawing.Point(8, 64);
			this.form1Btn.LockResize = false;
			this.form1Btn.Name = "form1Btn";
			this.form1Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form1Btn.NormalSkin")));
			this.form1Btn.Size = new System.Drawing.Size(64, 64);
			this.form1Btn.TabIndex = 83;
			this.form1Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form1Btn.UsedPushingState = true;
			this.form1Btn.UseVisualStyleBackColor = false;
			this.form1Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form2Btn
			// 
			this.form2Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form2Btn.BackColor = System.Drawing.Color.Transparent;
			this.form2Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form2Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form2Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form2Btn.Location = new System.Drawing.Point(72, 64);
			this.form2Btn.LockResize = false;
			this.form2Btn.Name = "form2Btn";
			this.form2Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form2Btn.NormalSkin")));
			this.form2Btn.Size = new System.Drawing.Size(64, 64);
			this.form2Btn.TabIndex = 84;
			this.form2Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form2Btn.UsedPushingState = true;
			this.form2Btn.UseVisualStyleBackColor = false;
			this.form2Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form3Btn
			// 
			this.form3Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form3Btn.BackColor = System.Drawing.Color.Transparent;
			this.form3Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form3Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form3Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form3Btn.Location = new System.Drawing.Point(136, 64);
			this.form3Btn.LockResize = false;
			this.form3Btn.Name = "form3Btn";
			this.form3Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form3Btn.NormalSkin")));
			this.form3Btn.Size = new System.Drawing.Size(64, 64);
			this.form3Btn.TabIndex = 85;
			this.form3Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form3Btn.UsedPushingState = true;
			this.form3Btn.UseVisualStyleBackColor = false;
			this.form3Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// form4Btn
			// 
			this.form4Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.form4Btn.BackColor = System.Drawing.Color.Transparent;
			this.form4Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form4Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form4Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form4Btn.Location = new System.Drawing.Point(8, 128);
			this.form4Btn.LockResize = false;
			this.form4Btn.Name = "form4Btn";
			this.form4Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form4Btn.NormalSkin")));
			this.form4Btn.Size = new System.Drawing.Size(64, 64);
			this.form4Btn.TabIndex = 86;
			this.form4Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form4Btn.UsedPushingState = true;
			this.form4Btn.UseVisualStyleBackColor = false;
			this.form4Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// applyBtn
			// 
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.applyBtn.Location = new System.Drawing.Point(16, 352);
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.Size = new System.Drawing.Size(64, 24);
			this.applyBtn.TabIndex = 87;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// intenScrollBar
			// 
			this.intenScrollBar.AutoSize = false;
			this.intenScrollBar.BackColor = System.Drawing.Color.Transparent;
			this.intenScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intenScrollBar.BackgroundImage")));
			this.intenScrollBar.Location = new System.Drawing.Point(8, 236);
			this.intenScrollBar.Maximum = 255;
			this.intenScrollBar.Minimum = 128;
			this.intenScrollBar.Name = "intenScrollBar";
			this.intenScrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenScrollBar.Size = new System.Drawing.Size(192, 24);
			this.intenScrollBar.TabIndex = 94;
			this.intenScrollBar.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intenScrollBar.ThumbNormal")));
			this.intenScrollBar.Value = 240;
			this.intenScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.thickScroll_PositionChanged);
			// 
			// thickScroll
			// 
			this.thickScroll.AutoSize = false;
			this.thickScroll.BackColor = System.Drawing.Color.Transparent;
			this.thickScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("thickScroll.BackgroundImage")));
			this.thickScroll.LargeChange = 2;
			this.thickScroll.Location = new System.Drawing.Point(8, 273);
			this.thickScroll.Maximum = 8;
			this.thickScroll.Minimum = 1;
			this.thickScroll.Name = "thickScroll";
			this.thickScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.thickScroll.Size = new System.Drawing.Size(192, 24);
			this.thickScroll.TabIndex = 95;
			this.thickScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("thickScroll.ThumbNormal")));
			this.thickScroll.Value = 3;
			this.thickScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.thickScroll_PositionChanged);
			// 
			// filterCheck
			// 
			this.filterCheck.BackColor = System.Drawing.Color.Transparent;
			this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.filterCheck.Location = new System.Drawing.Point(12, 304);
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.Size = new System.Drawing.Size(192, 24);
			this.filterCheck.TabIndex = 98;
			this.filterCheck.Text = "Filter colors by color type";
			this.filterCheck.UseVisualStyleBackColor = false;
			this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
			// 
			// EyelinesSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.filterCheck);
			this.Controls.Add(this.thickScroll);
			this.Controls.Add(this.intenScrollBar);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.form4Btn);
			this.Controls.Add(this.form3Btn);
			this.Controls.Add(this.form2Btn);
			this.Controls.Add(this.form1Btn);
			this.Controls.Add(this.showContBtn);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.thickLabel);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.colorAnimator);
			this.EndColor = System.Drawing.Color.Transparent;
			this.Name = "EyelinesSlider";
			this.Size = new System.Drawing.Size(208, 384);
			this.StartColor = System.Drawing.Color.Transparent;
			this.VisibleChanged += new System.EventHandler(this.EyelinesSlider_VisibleChanged);
			this.TuningChanged += new System.EventHandler(this.EyelinesSlider_TuningChanged);
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thickLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form1Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form2Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form3Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form4Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScrollBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thickScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region  ILocalizable Members

		public  void Localize(Localizer localizer)
		{
			colorLabel.Text				= localizer.GetString(XmlNodes.lblColor);
			thickLabel.Text				= localizer.GetString(
																XmlNodes.lblThick);
			colorAnimator.Cursor		= HMCursors.HandCursor;
			intensityLabel.Text			= localizer.GetString(
																XmlNodes.lblAlpha);
			applyBtn.NormalSkin			= localizer.GetImage(
												XmlNodes.applyBtn);
			applyBtn.ActiveSkin			= localizer.GetImage(
												XmlNodes.applyBtn,
												XmlAttributes.ActiveBitmap);
			applyBtn.PressedSkin		= localizer.GetImage(
												XmlNodes.applyBtn,
												XmlAttributes.PressedBitmap);
			removeBtn.NormalSkin		= localizer.GetImage(
															XmlNodes.removeBtn);
			removeBtn.ActiveSkin		= localizer.GetImage(
															XmlNodes.removeBtn,
															XmlAttributes.ActiveBitmap);
			removeBtn.PressedSkin		= localizer.GetImage(
															XmlNodes.removeBtn,
															XmlAttributes.PressedBitmap);
			applyBtn.Text				= localizer.GetString(XmlNodes.applyBtn);
			removeBtn.Text				= localizer.GetString(
																XmlNodes.removeBtn);
			showContBtn.Text			= localizer.GetString(
																XmlNodes.wmcMakeUpContour);
			filterCheck.Text			= localizer.GetString(
																XmlNodes.UF_lblColorFilter);
			toolTip.SetToolTip(applyBtn,	localizer.GetHint(XmlNodes.applyBtn));
			toolTip.SetToolTip(removeBtn,	localizer.GetHint(XmlNodes.removeBtn));
			toolTip.SetToolTip(showContBtn,	localizer.GetHint(
														XmlNodes.wmcMakeUpContour));

			colorAnimator.BaseImage		= localizer.GetImage(
															XmlNodes.ColorList);
			colorAnimator.BackgroundImage = localizer.GetImage(
															XmlNodes.wdgtCircle);
			toolTip.SetToolTip(colorAnimator,	localizer.GetHint(
															XmlNodes.wdgtCircle));

			// Order matters: a button's list index is the Form value stored in makeups and
			// switched on in GetEyeline, so form1Btn is form 0. Until these lines run, Form reads
			// -1.
			m_formButtons.Add(form1Btn);
			m_formButtons.Add(form2Btn);
			m_formButtons.Add(form3Btn);
			m_formButtons.Add(form4Btn);

			// Maps the XmlNodes values from wmlThinEyeliner to wmlThickEyeliner onto buttons by
			// offset. For example, wmlThinEyeliner + 2 skins form3Btn, and any node past the
			// fourth is skipped by the Count check.
			for(int n = (int)XmlNodes.wmlThinEyeliner; n <= 
							(int)XmlNodes.wmlThickEyeliner; n ++)
			{
				int bs_index = n - (int)XmlNodes.wmlThinEyeliner;
				if(bs_index < m_formButtons.Count)
				{
					SkinButton b = 
						m_formButtons[bs_index] as SkinButton;

					b.NormalSkin					= 
						localizer.GetImage((XmlNodes)n);
					b.ActiveSkin					= 
						localizer.GetImage((XmlNodes)n, 
											XmlAttributes.ActiveBitmap);
					b.PressedSkin					= 
						localizer.GetImage((XmlNodes)n, 
											XmlAttributes.PressedBitmap);
					b.SelectedSkin					= 
						localizer.GetImage((XmlNodes)n, 
											XmlAttributes.SelectedBitmap);
					toolTip.SetToolTip(b,			
										localizer.GetHint((XmlNodes)n));
				}
			}
		}
		#endregion

		#region  Support methods

		/// <summary>
		/// Makes the controls follow the stored LeftEyeline makeup again after each mouse-up on the
		/// work area.
		/// </summary>
		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			RestoreSelections();
		}

		public Color SelectedColor
		{
			get	{	return m_selColor;	}
			set
			{
				if(m_selColor != value)
				{
					// When intensity sits at its minimum and a real colour arrives, intensity is
					// lifted by 30% of the range: 128 + (255 - 128) * 3 / 10 = 128 + 38 = 166 with
					// integer division.
					if(intenScrollBar.Value == intenScrollBar.Minimum && !value.Equals(Color.Transparent) && !value.IsEmpty)
						intenScrollBar.Value = intenScrollBar.Minimum + 
							(intenScrollBar.Maximum - intenScrollBar.Minimum) 
							* 3 / 10;
					m_selColor	= value;
					colorAnimator.SelectedColor	= value;

					// TuningChanged fires for any new value, Transparent and Empty included;
					// Update then returns early for those two.
					OnTuningChanged(EventArgs.Empty);
					SetEnables();
				}
			}
		}
		/// <summary>
		/// Reads the index of the first pushed form button, or -1. The setter ignores values at or
		/// above the button count, and any negative value clears every button, so Form = -1
		/// deselects.
		/// </summary>
		public int Form
		{
			get 
			{	
				for( int k = 0; k < m_formButtons.Count; k++)
				{
					SkinButton b = 
						m_formButtons[k] as SkinButton;
					if(b.Pushed)
					{
						return k;
					}
				}
				return -1; 
			}
			set 
			{
				if(value < m_formButtons.Count)
				{
					foreach(SkinButton b in m_formButtons)
					{
						b.Pushed	= false;
						b.Cursor	= HMCursors.HandCursor;
					}
					// The pushed button gets the default cursor, and the others keep the hand
					// cursor.
					if(value >= 0)
					{
						((SkinButton)m_formButtons[value]).Pushed	= true;
						((SkinButton)m_formButtons[value]).Cursor	= 
														HMCursors.DefaultCursor;
					}
				}
			}
		}

		/// <summary>
		/// Hiding the panel unchecks Show contour, whose handler then hides both eye contours.
		/// </summary>
		private void EyelinesSlider_VisibleChanged(object sender, EventArgs e)
		{
			if(showContBtn.Checked && !Visible) showContBtn.Checked = false;
			if(Visible)
			{
				SetEnables();
			}
		}

		/// <summary>
		/// Order matters here: applyBtn reads the trackbars' Enabled from the first assignment,
		/// before the last statement replaces it with the combo selection state.
		/// </summary>
		protected override void SetEnables()
		{
			if( DesignMode )
				return;
			intenScrollBar.Enabled	= thickScroll.Enabled	= 
				!SelectedColor.Equals(Color.Transparent) && !(Form == -1);
			WorkArea work			= WorkArea.Instance;
			// Remove needs a front photo with any LeftEyeline makeup on the layer. Apply also
			// needs an editable LeftEyeline; the left eyeline stands for both sides throughout
			// this class.
			removeBtn.Enabled		= work.HasFrontPhoto && 
							work.BaseLayer.HasTypeMakeup(ElementType.LeftEyeline);
			applyBtn.Enabled		= intenScrollBar.Enabled && 
									  removeBtn.Enabled	&& 
									  work.BaseLayer.Makeups.ContainsForEdit(
														ElementType.LeftEyeline);
			// The palette is usable when filtering is on or a form is chosen, and only if it has
			// items. Clearing SelectedIndex keeps a transparent colour from showing a palette
			// entry.
			colorCombo.Enabled		= (filterCheck.Checked || Form != -1) && 
										colorCombo.Items.Count > 0;
			if(!colorCombo.Enabled || 
					SelectedColor.Equals(Color.Transparent))
				colorCombo.SelectedIndex	= -1;

			// In the final state the trackbars follow only whether a palette entry is selected. A
			// colour from the dialog clears the index, so it leaves the trackbars disabled.
			intenScrollBar.Enabled	= thickScroll.Enabled		= 
				colorCombo.SelectedIndex != -1;
		}

		/// <summary>
		/// Each tuning change while visible renders with an undo step and refreshes related
		/// makeups, then updates the enables and repaints.
		/// </summary>
		private void EyelinesSlider_TuningChanged(object sender, EventArgs e)
		{
			if(!Visible)
				return;
			Update(true, true);
			SetEnables();
			WorkArea work			= WorkArea.Instance;
			work.Invalidate();
		}

		/// <summary>
		/// addUndo records an undo step and allows a new editable pair. With addUndo false and no
		/// editable LeftEyeline, only applied eyelines are redrawn, and the method returns before
		/// touching other sliders or invalidating.
		/// </summary>
		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			if( DesignMode ||
				SelectedColor.Equals(Color.Transparent) || 
				SelectedColor.IsEmpty || Intensity == 0)
				return;
			WorkArea work = WorkArea.Instance;

			if(work.HasFrontPhoto && 
				!SelectedColor.Equals(Color.Transparent) && 
										!SelectedColor.IsEmpty)
			{
				WorkAreaInfo wai= work.WorkAreaInfo;

				// Both eye contours must exist; otherwise nothing is drawn and no undo step is
				// added.
				if(wai.Contours == null || 
							 !wai.Contours.Contains("LeftEye") || 
								!wai.Contours.Contains("RightEye"))
					return;

				// Together with the matrix below, these ratios treat contour points as work-area
				// coordinates and convert them into pixels of the base image.
				float		dwRatioX, dwRatioY;
				dwRatioX        = 
					( work.BaseLayer.BaseImage.Width  / 
							work.BaseLayer.DisplayRectangle.Width );
				dwRatioY        = 
					( work.BaseLayer.BaseImage.Height / 
							work.BaseLayer.DisplayRectangle.Height );

				// The contours are cloned so that the in-place TransformPoints call leaves the
				// stored ones untouched.
				PointF[]	leftEye = (PointF[])
								((Array)wai.Contours["LeftEye"]).Clone();
				PointF[]	rightEye = (PointF[])
								((Array)wai.Contours["RightEye"]).Clone();

				// The matrix translates, then scales (Append). With Left = 100 and ratio 2, a
				// point at x = 150 becomes image x = (150 - 100) * 2 = 100.
				using(System.Drawing.Drawing2D.Matrix matrix = 
											new System.Drawing.Drawing2D.Matrix())
				{
					matrix.Translate( -work.BaseLayer.Left, 
						-work.BaseLayer.Top );
					matrix.Scale( dwRatioX, dwRatioY, 
						System.Drawing.Drawing2D.MatrixOrder.Append );
					matrix.TransformPoints( leftEye );
					matrix.TransformPoints( rightEye );
				}

				if(addUndo) work.BaseLayer.AddUndo();

				// EnumMakeup composes skin makeup, eyeshade and rouge from the base layer into
				// bmp, and the eyelines are drawn on top of that bitmap.
				ArrayList types = new ArrayList();
				types.Add(ElementType.SkinMakeup);
				types.Add(ElementType.LeftEyeshade);
				types.Add(ElementType.RightEyeshade);
				types.Add(ElementType.LeftRouge);
				types.Add(ElementType.RightRouge);

				using(System.Drawing.Bitmap bmp = EnumMakeup(work.BaseLayer, 
															 types))
				{
					MakeupCollection makas = work.BaseLayer.Makeups.GetRange(
							ElementType.LeftEyeline);

					using(Graphics g = Graphics.FromImage(bmp))
					{
						// A non-editable eyeline has already been applied. Each one is disposed,
						// re-rendered by Colorize2 from its own stored Color, Thickness, Intensity
						// and Form, and drawn into bmp at its display rectangle.
						for(int n = 0; n < makas.Count; n++)
						{
							Makeup ma = makas.GetByIndex(n) as Makeup;
							if( !ma.IsEditable )
							{
								ma.Dispose();
								Colorize2(
									(Bitmap)work.BaseLayer.BaseImage,
									bmp,
									leftEye, ma);
								g.DrawImageUnscaled(
									ma.PaintImage,
									Rectangle.Round(ma.DisplayRectangle));
							}
						}
						// The same pass runs for applied right eyelines, using the right-eye
						// contour.
						makas = 
						work.BaseLayer.Makeups.GetRange(
									ElementType.RightEyeline);
						for(int n = 0; n < makas.Count; n++)
						{
							Makeup ma = 
							makas.GetByIndex(n) as Makeup;
							if( !ma.IsEditable )
							{
								ma.Dispose();
								Colorize2(
									(Bitmap)work.BaseLayer.BaseImage,
									bmp,
									rightEye, ma);
								g.DrawImageUnscaled(
									ma.PaintImage,
									Rectangle.Round(ma.DisplayRectangle));
							}
						}
					}

					if(!addUndo && !work.BaseLayer.Makeups.ContainsForEdit(
														ElementType.LeftEyeline))
						return;

					// The new pair stores the colour as a Win32 int along with the control values.
					// GetEyeline reads these same keys back, so the key names must match.
					Makeup makeup = new Makeup(
											ElementType.LeftEyeline,
											null, RectangleF.Empty);
					makeup["Color"]			= 
									ColorTranslator.ToWin32(SelectedColor);
					makeup["Thickness"]		= Thickness;
					makeup["Intensity"]		= Intensity;
					makeup["Form"]			= Form;
					
					Colorize2(
							  (Bitmap)work.BaseLayer.BaseImage, 
							  bmp, 
							  leftEye, makeup);
					OnMakeupReady(makeup);

					makeup = new Makeup(
											ElementType.RightEyeline,
											null, RectangleF.Empty);
					makeup["Color"]			= 
								ColorTranslator.ToWin32(SelectedColor);
					makeup["Thickness"]		= Thickness;
					makeup["Intensity"]		= Intensity;
					makeup["Form"]			= Form;
					
					Colorize2(
							  (Bitmap)work.BaseLayer.BaseImage, 
							  bmp, 
							  rightEye, makeup);
					OnMakeupReady(makeup);
				}//using(bmp)

				// The eyeshade and rouge sliders re-render, with both flags false, whenever the
				// layer's makeups include their types.
				if(updateRelatedMakeups && 
								work.HasFrontPhoto && 
									  work.BaseLayer.HasMakeup)
				{
					MakeupCollection makas = 
							work.BaseLayer.LayerInfo.Makeups;
					if(makas.Contains(ElementType.LeftEyeshade) || 
					   makas.Contains(ElementType.RightEyeshade))
						EyeshadeSlider.Instance.Update(false, false);
					if(makas.Contains(ElementType.LeftRouge) || 
					   makas.Contains(ElementType.RightRouge))
						RougeSlider.Instance.Update(false, false);
				}
				work.Invalidate();
			}
		}

		/// <summary>
		/// Computes the mean and the population standard deviation of the first byte of each pixel
		/// inside rgn, in two passes; pixel size is taken as Stride / Width. Bytes 10 and 30 give
		/// mean 20 and deviation 10. An empty region makes count 0 and both results NaN.
		/// </summary>
		unsafe void GetValues(BitmapData bData, 
							  Region rgn, 
							  out float  mean, 
							  out float  dev)
		{
			int       Offset      = 0;
			int       PixelSize   = bData.Stride / bData.Width;
			int		  count = 0;

			dev = mean = 0.0f;
		    
			Byte*  pPixel = (Byte*) bData.Scan0;

			for(int j = 0; j < bData.Height; j++)
			{
				for (int i = 0; i < bData.Width; i++)
				{
					if(rgn.IsVisible(i, j))
					{
						count ++;
						Offset = bData.Stride * j + i * PixelSize;
						mean = mean + pPixel[Offset];
					}
				}
			}
			mean /= count;
			
			for(int j = 0; j < bData.Height; j++)
			{
				for (int i = 0; i < bData.Width; i++)
				{
					if(rgn.IsVisible(i, j))
					{
						Offset = bData.Stride * j + i * PixelSize;
						dev += (mean - pPixel[Offset]) * 
										(mean - pPixel[Offset]);
					}
				}
			}
			dev = (float)Math.Sqrt(dev / count);
		}

		/// <summary>
		/// Among the contour points inside rc, returns the one where the closed contour turns most
		/// sharply, or PointF.Empty if none lies inside. The turn is the acos of the normalised dot
		/// product of the incoming and outgoing edges, with indices wrapping at both ends. A
		/// straight run gives 0 and a right-angle corner gives π/2. Repeated points give NaN, which
		/// never beats max.
		/// </summary>
		private PointF GetBendPoint(PointF[] eye, RectangleF rc)
		{
			double max = double.MinValue;
			PointF pfBend = PointF.Empty;
			int next_ind	= 0;
			int prev_ind	= 0;

			int e = 0;
			for(; e < eye.Length; e++)
			{
				if(rc.Contains(eye[e]))
				{
					next_ind	= (e + 1) % eye.Length;
					prev_ind	= e == 0 ? eye.Length - 1 : e - 1;
					double len1 = Math.Sqrt(
						(eye[prev_ind].X - eye[e].X) * 
						(eye[prev_ind].X - eye[e].X) + 
						(eye[prev_ind].Y - eye[e].Y) * 
						(eye[prev_ind].Y - eye[e].Y));
					double len2 = Math.Sqrt(
						(eye[e].X - eye[next_ind].X) * 
						(eye[e].X - eye[next_ind].X) + 
						(eye[e].Y - eye[next_ind].Y) * 
						(eye[e].Y - eye[next_ind].Y));
					double a = Math.Acos(((eye[e].X - eye[prev_ind].X) * 
						(eye[next_ind].X - eye[e].X) + 
						(eye[e].Y - eye[prev_ind].Y) * 
						(eye[next_ind].Y - eye[e].Y)) /
						(len1 * len2));
					if( a > max )
					{
						max		= a;
						pfBend	= eye[e];
					}
				}
			}
			return pfBend;
		}


		/// <summary>
		/// Renders mup into its own bitmap and sets its PaintImage and DisplayRectangle. If the
		/// bounds reach left of or above the origin, the bitmap is discarded and mup keeps its
		/// previous image.
		/// </summary>
		private void Colorize2(Bitmap baseBmp, Bitmap paintBmp, 
							   PointF[] eye, Makeup mup)
		{
			RectangleF rce;
			Region	   rgn;

			Bitmap bmpNew = GetEyeline(eye, mup, 
							out rce, out rgn);
			if( rce.Left < 0 || rce.Top < 0 )
			{
				bmpNew.Dispose();
				return;
			}

			if(rgn != null)
			{
				// Softens only the outline pixels, with weight 2 for the side neighbours and 1 for
				// the centre and the corners.
				int[][] kernel = new int[3][];
				kernel[0]=new int[]{1, 2, 1};
				kernel[1]=new int[]{2, 1, 2};
				kernel[2]=new int[]{1, 2, 1};
				// set the factor to the sum of the kernel above
				int factor = 13;
				
				SmartFilterImageARGB(
						bmpNew,
						rgn, 
						kernel, 
						factor);
				rgn.Dispose();
			}

			mup.PaintImage		
				= bmpNew;
			mup.DisplayRectangle	
				= Rectangle.Round(rce);
		}

		/// <summary>
		/// Builds a band roughly Thickness * 2 wide around the eye curve: the widened outline minus
		/// the eye's interior. It splits the band along the line joining the bend points of the
		/// left and right halves, with rgn1 above that line and rgn2 below. rce receives the
		/// widened bounds.
		/// </summary>
		private void GetEyelids(PointF[] eye, Makeup mup,
								out Region rgn1, out Region rgn2, out RectangleF rce)
		{
			rgn2 = rgn1 = null;

			using(GraphicsPath gp = new GraphicsPath())
			{
				// Tension 0.35 matches the other AddClosedCurve calls on the contour, so every
				// shape follows the same curve.
				gp.AddClosedCurve(eye, 0.35f);
				float thick		= 
					mup["Thickness"] * 2;
				
				DrawHelper.Widen(gp, new Pen(Color.White, 
					thick) );
				rce = gp.GetBounds();

				Region rgn		= null;
				PointF pf1		= PointF.Empty;
				PointF pf2		= PointF.Empty;

				using(Drawing2D.Matrix matrix = new Drawing2D.Matrix())
				{
					try
					{
						rgn		= new Region(gp);
						using(GraphicsPath path = new GraphicsPath())
						{
							path.AddClosedCurve(eye, 0.35f);
							rgn.Exclude(path);
							PointF[] pos = path.PathPoints;
							pf1		= GetBendPoint(pos, 
								new RectangleF(path.GetBounds().X, 
								path.GetBounds().Y, 
								path.GetBounds().Width / 2,
								path.GetBounds().Height));

							pos		= path.PathPoints;
							pf2		= GetBendPoint(pos, 
								new RectangleF(
								path.GetBounds().X + 
								path.GetBounds().Width / 2, 
								path.GetBounds().Y, 
								path.GetBounds().Width / 2,
								path.GetBounds().Height));
							path.Reset();
							path.AddRectangles(rgn.GetRegionScans(
											new Drawing2D.Matrix()));
							rgn1	= rgn.Clone();
							rgn2	= rgn.Clone();
							path.Reset();
							// This polygon runs from the top edge of the bounds down to the corner
							// line pf1–pf2.
							PointF[] pts	= 
								new PointF[]{
												new PointF(rce.Left, rce.Top), 
												new PointF(rce.Right, rce.Top), 
												new PointF(rce.Right, pf2.Y),
												new PointF(rce.Left, pf1.Y)};
							path.AddPolygon(pts);
							rgn1.Intersect(path);
							path.Reset();
							pts		= 
								new PointF[]{
												new PointF(rce.Left, pf1.Y), 
												new PointF(rce.Right, pf2.Y), 
												new PointF(rce.Right, rce.Bottom),
												new PointF(rce.Left, rce.Bottom)};
							path.AddPolygon(pts);
							rgn2.Intersect(path);
						}//using(path)
					}
					finally
					{
						matrix.Dispose();
					}
				}//using(matrix)
				rgn.Dispose();
			}//using(gp)
		}

		/// <summary>
		/// Builds the shape gpCr for mup's Form, fills it into a new bitmap sized to rce and
		/// returns the shape's outline region in rgn. The fill colour is the stored RGB with alpha
		/// = Intensity, so intensity 240 draws a mostly opaque line. For a Form outside 0..3, no
		/// case runs: rce keeps GetEyelids' bounds and a blank bitmap is returned with rgn null.
		/// </summary>
		private Bitmap GetEyeline(PointF[] eye, Makeup mup, out RectangleF rce, out Region rgn)
		{
			Color clr			= 
					Color.FromArgb(
									mup["Intensity"],
									ColorTranslator.FromWin32(mup["Color"])
								);


			GraphicsPath gp = new GraphicsPath();

			rce				= RectangleF.Empty;
			rgn				= null;
			// bLR marks the left eyeline; it decides which corner form 1's wing extends from and
			// whether gradients are flipped.
			bool bLR		= 
				mup.Element == ElementType.LeftEyeline;

			Region rgnOut	= null;
			Region rgnDown  = null;
			GetEyelids(eye, mup, out rgnOut, out rgnDown, out rce);

			gp.AddClosedCurve(eye, 0.35f);

			PointF pfLeftMost	= PointF.Empty;
			PointF pfRightMost	= PointF.Empty;

			GraphicsPath gpCr		= new GraphicsPath();
			ArrayList	 cr_shape	= null;
			System.Drawing.Brush brush				= null;

			float thick				= mup["Thickness"];

			// Forms 0 and 2 are a band along the side above the corner line, form 1 adds a wing
			// beyond one corner, and form 3 is a band along the side below the corner line.
			switch(mup["Form"])
			{
				case 0:
				case 2:
					using(Drawing2D.Matrix matrix = new Drawing2D.Matrix())
					{
						try
						{
							// Flattening turns the curve into line segments (tolerance 0.15), so
							// its PathPoints can be searched for the corners.
							gp.Flatten(matrix, 0.15f);
						}
						finally
						{
							matrix.Dispose();
						}
					}
					rce				= gp.GetBounds();
					// The sharpest bends in the left and right halves of the eye's bounds serve as
					// the two corners.
					pfLeftMost		= GetBendPoint(gp.PathPoints,
								new RectangleF(rce.X, rce.Y, 
								rce.Width / 2, rce.Height));
					pfRightMost		= GetBendPoint(gp.PathPoints,
								new RectangleF(
								rce.X + rce.Width / 2, rce.Y, 
								rce.Width / 2, rce.Height));
					cr_shape = new ArrayList();
					foreach(PointF pf in eye)
					{
						PointF pf0	= new PointF(pfRightMost.X - pfLeftMost.X,
							pfRightMost.Y - pfLeftMost.Y);
						PointF pf1	= new PointF(pf.X - pfLeftMost.X,
							pf.Y - pfLeftMost.Y);
						// This is the cross product of the corner-to-corner and corner-to-point
						// vectors; with y pointing down, f < 0 puts the point above the corner
						// line. For corners (0,0) and (10,0) and point (5,-2), f = 10 * (-2) - 5 *
						// 0 = -20.
						float f = pf0.X * pf1.Y - pf1.X * pf0.Y;
						if(f < 0)
						{
							// The upper edge is raised by sqrt(thick / 2): thickness 8 gives 2 px
							// and thickness 2 gives 1 px, and the band is twice that high.
							cr_shape.Add(new PointF(pf.X,
								pf.Y - (float)Math.Sqrt(thick / 2)));
						}
					}
					// Sorting by X makes the upper edge run left to right. The lower edge is
					// inserted point by point at index 0, so it ends up ahead of the upper edge in
					// reverse contour order, closing the loop.
					cr_shape.Sort(new PointComparer());
					foreach(PointF pf in eye)
					{
						PointF pf0	= new PointF(pfRightMost.X - pfLeftMost.X,
							pfRightMost.Y - pfLeftMost.Y);
						PointF pf1	= new PointF(pf.X - pfLeftMost.X,
							pf.Y - pfLeftMost.Y);
						float f = pf0.X * pf1.Y - pf1.X * pf0.Y;
						if(f < 0)
						{
							cr_shape.Insert(0, new PointF(pf.X,
								pf.Y + (float)Math.Sqrt(thick / 2)));
						}
					}
					gpCr.AddClosedCurve((PointF[])(cr_shape.ToArray(typeof(PointF))),
													0.4f);
					rce = gpCr.GetBounds();
					if(mup["Form"] == 0)
					{
						// Only form 0 pads rce by 5 px in this branch; form 2's bitmap is exactly
						// the shape's bounds.
						rce.Inflate(5, 5);
						brush = new SolidBrush(clr);
					}
					else
					{
						Color clr1 = Color.Transparent;
						Color clr2 = clr;
						// Form 2 fades horizontally: the first 40% of the width stays transparent,
						// colour reaches 80% at 60% of the width and full strength from 80%.
						Drawing2D.LinearGradientBrush lgb1 =
							new Drawing2D.LinearGradientBrush(gpCr.GetBounds(),
							clr1,
							clr2,
							0,
							false);
						brush = lgb1;
						Drawing2D.Blend blnd = new Drawing2D.Blend();
						blnd.Factors = new float[]{0, 0, 0, 0.8f, 1, 1};
						blnd.Positions = new float[] {0, 0.2f, 0.4f, 0.6f, 0.8f, 1f};
						lgb1.Blend = blnd;
						// The brush is rotated 180° about the bounds' top-left corner. With the
						// gradient brush's default tiling, this runs the ramp the other way, so
						// the left eyeline is opaque at its left end.
						if(bLR)
						{
							lgb1.TranslateTransform(-gpCr.GetBounds().Left, 
								-gpCr.GetBounds().Top);
							lgb1.RotateTransform(180f, 
								Drawing2D.MatrixOrder.Append);
							lgb1.TranslateTransform(gpCr.GetBounds().Left, 
								gpCr.GetBounds().Top, 
								Drawing2D.MatrixOrder.Append);
						}
					}
					break;
				case 1:
					using(Drawing2D.Matrix matrix = new Drawing2D.Matrix())
					{
						try
						{
							gp.Flatten(matrix, 0.15f);
						}
						finally
						{
							matrix.Dispose();
						}
					}
					rce				= gp.GetBounds();
					pfLeftMost		= GetBendPoint(gp.PathPoints,
						new RectangleF(rce.X, rce.Y, 
						rce.Width / 2, rce.Height));
					pfRightMost		= GetBendPoint(gp.PathPoints,
						new RectangleF(
						rce.X + rce.Width / 2, rce.Y, 
						rce.Width / 2, rce.Height));
					cr_shape = new ArrayList();
					foreach(PointF pf in eye)
					{
						PointF pf0	= new PointF(pfRightMost.X - pfLeftMost.X,
							pfRightMost.Y - pfLeftMost.Y);
						PointF pf1	= new PointF(pf.X - pfLeftMost.X,
							pf.Y - pfLeftMost.Y);
						float f = pf0.X * pf1.Y - pf1.X * pf0.Y;
						if(f < 0)
						{
							cr_shape.Add(new PointF(pf.X,
								pf.Y - (float)Math.Sqrt(thick / 2)));
						}
					}
					cr_shape.Sort(new PointComparer());
					// These are the wing points for form 1, with t = thick. Two sit width/8 beyond
					// the corner, max(1, sqrt t) above and below it, and the tip sits width/4 out,
					// raised by max(1, 1.5 * sqrt t). With t = 4 and an eye 40 wide, that is 5 and
					// 10 px across, 2 px and 3 px up.
					if(bLR)
					{
						// Each Insert(0, ...) pushes the earlier points right, so the list starts
						// with the lower wing point, then the tip, then the upper wing point, then
						// the sorted upper edge.
						cr_shape.Insert(0, new PointF(
							pfLeftMost.X - rce.Width / 8, 
							pfLeftMost.Y - (float)Math.Max(1, Math.Sqrt(thick))));
						cr_shape.Insert(0, new PointF(
							pfLeftMost.X - rce.Width / 4, 
							pfLeftMost.Y - (float)Math.Max(1, 
												1.5 * Math.Sqrt(thick))));
						cr_shape.Insert(0, new PointF(
							pfLeftMost.X - rce.Width / 8, 
							pfLeftMost.Y + (float)Math.Max(1, Math.Sqrt(thick))));
					}
					else
					{
						// The right eyeline appends the same three points after the sorted upper
						// edge, beyond the right corner.
						cr_shape.Add(new PointF(
							pfRightMost.X + rce.Width / 8, 
							pfRightMost.Y - (float)Math.Max(1, Math.Sqrt(thick))));
						cr_shape.Add(new PointF(
							pfRightMost.X + rce.Width / 4, 
							pfRightMost.Y - (float)Math.Max(1, 
								1.5 * Math.Sqrt(thick))));
						cr_shape.Add(new PointF(
							pfRightMost.X + rce.Width / 8, 
							pfRightMost.Y + (float)Math.Max(1, Math.Sqrt(thick))));
					}//first and last points

					foreach(PointF pf in eye)
					{
						PointF pf0	= new PointF(pfRightMost.X - pfLeftMost.X,
							pfRightMost.Y - pfLeftMost.Y);
						PointF pf1	= new PointF(pf.X - pfLeftMost.X,
							pf.Y - pfLeftMost.Y);
						float f = pf0.X * pf1.Y - pf1.X * pf0.Y;
						if(f < 0)
						{
							cr_shape.Insert(0, new PointF(pf.X,
								pf.Y + (float)Math.Sqrt(thick / 2)));
						}
					}
					gpCr.AddClosedCurve((PointF[])(cr_shape.ToArray(typeof(PointF))),
						0.4f);
					rce = gpCr.GetBounds();
					rce.Inflate(5, 5);
					{
						Color clr1 = Color.Transparent;
						Color clr2 = clr;
						Drawing2D.LinearGradientBrush lgb1 =
							new Drawing2D.LinearGradientBrush(gpCr.GetBounds(),
							clr1,
							clr2,
							0,
							false);
						brush = lgb1;
						Drawing2D.Blend blnd = new Drawing2D.Blend();
						// Form 1's ramp is steeper: colour reaches 80% by 10% of the width.
						blnd.Factors = new float[]{0, 0.8f, 0.85f, 0.9f, 1, 1};
						blnd.Positions = new float[] {0, 0.1f, 0.2f, 0.6f, 0.8f, 1f};
						lgb1.Blend = blnd;
						if(bLR)
						{
							lgb1.TranslateTransform(-gpCr.GetBounds().Left, 
								-gpCr.GetBounds().Top);
							lgb1.RotateTransform(180f, 
								Drawing2D.MatrixOrder.Append);
							lgb1.TranslateTransform(gpCr.GetBounds().Left, 
								gpCr.GetBounds().Top, 
								Drawing2D.MatrixOrder.Append);
						}
						brush = lgb1;
					}
					break;
				case 3:
					using(Drawing2D.Matrix matrix = new Drawing2D.Matrix())
					{
						try
						{
							gp.Flatten(matrix, 0.15f);
						}
						finally
						{
							matrix.Dispose();
						}
					}
					rce				= gp.GetBounds();
					pfLeftMost		= GetBendPoint(gp.PathPoints,
						new RectangleF(rce.X, rce.Y, 
						rce.Width / 2, rce.Height));
					pfRightMost		= GetBendPoint(gp.PathPoints,
						new RectangleF(
						rce.X + rce.Width / 2, rce.Y, 
						rce.Width / 2, rce.Height));
					cr_shape = new ArrayList();
					// Form 3 works on the flattened points and keeps those with f > 0, below the
					// corner line.
					PointF[] pts = gp.PathPoints;
					PointF pfPT	= new PointF(pfRightMost.X - pfLeftMost.X,
						pfRightMost.Y - pfLeftMost.Y);
					for(int n = 0; n < pts.Length; n++)
					{
						PointF pf1	= new PointF(pts[n].X - pfLeftMost.X,
							pts[n].Y - pfLeftMost.Y);
						float f = pfPT.X * pf1.Y - pf1.X * pfPT.Y;
						if(f > 0)
						{
							cr_shape.Add(new PointF(pts[n].X,
								pts[n].Y - (float)Math.Sqrt(thick / 2)));
						}
					}
					cr_shape.Sort(new PointComparer());
					for(int n = 0; n < pts.Length; n++)
					{
						PointF pf1	= new PointF(pts[n].X - pfLeftMost.X,
							pts[n].Y - pfLeftMost.Y);
						float f = pfPT.X * pf1.Y - pf1.X * pfPT.Y;
						// len is the squared distance to the left corner, so points within sqrt(2)
						// px of it are left out of the lower edge. That edge is appended in path
						// order after the X-sorted upper one.
						float len	= pf1.X * pf1.X + pf1.Y * pf1.Y;
						if(f > 0 && len > 2)
						{
							cr_shape.Add(new PointF(pts[n].X,
								pts[n].Y + (float)Math.Sqrt(thick / 2)));
						}
					}
					gpCr.AddClosedCurve((PointF[])
						(cr_shape.ToArray(typeof(PointF))),
						0.4f);
					rce = gpCr.GetBounds();
					rce.Inflate(5, 5);
					brush = new SolidBrush(clr);
					break;
			}



			// new Bitmap(w, h) creates a 32bpp ARGB bitmap, and SmartFilterImageARGB's
			// 4-bytes-per-pixel offsets rely on that format.
			Bitmap	 bmpNew		= new Bitmap(
									 (int)Math.Round(rce.Width),
									 (int)Math.Round(rce.Height)
								 );

			// An empty shape returns the transparent bitmap with rgn still null, so Colorize2
			// skips the filter.
			if(gpCr.GetBounds().IsEmpty)
				return bmpNew;

			using(Graphics g = Graphics.FromImage(bmpNew))
			{
				// Shifts drawing so that rce's top-left corner lands on pixel (0,0) of the bitmap.
				g.TranslateTransform(-rce.Left, -rce.Top);
				g.SmoothingMode		= 
					Drawing2D.SmoothingMode.HighQuality;
				g.PixelOffsetMode	= 
					Drawing2D.PixelOffsetMode.HighQuality;
				g.CompositingQuality= 
					Drawing2D.CompositingQuality.HighQuality;

				g.FillPath(brush, gpCr);
			}

			// Builds the outline region: the shape widened by a 2 px pen, reduced by
			// DrawHelper.GetOutline to a polygon, then rebuilt as a region from that polygon.
			using( GraphicsPath path = gpCr.Clone() as GraphicsPath )
			{
				DrawHelper.Widen(path, new Pen(Color.Red, 2) );
				rgn		= new Region(path);
				PointF[] pts	= DrawHelper.GetOutline(rgn);
				path.Reset();
				path.AddPolygon(pts);
				rgn.Dispose();
				rgn = new Region(path);
			}

			if(gp != null) gp.Dispose();

			if(rgnOut != null) rgnOut.Dispose();
			if(rgnDown != null) rgnDown.Dispose();

			if(brush != null) brush.Dispose();

			gpCr.Dispose();
			return bmpNew;
		}
		

		/// <summary>
		/// Orders PointF values by X only; equal X values and non-PointF arguments compare as
		/// equal. ArrayList.Sort is not stable, so such points may come out in either order.
		/// </summary>
		class PointComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				if(x is PointF && y is PointF)
				{
					PointF pf0 = (PointF)x;
					PointF pf1 = (PointF)y;
					if(pf0.X > pf1.X)
						return 1;
					if(pf0.X < pf1.X)
						return -1;
					return 0;
				}
				return 0;
			}

			#endregion
		}

		/// <summary>
		/// Applies weighted 3x3 smoothing to B, G and R at outline pixels and leaves alpha
		/// unchanged. Reads come from a clone, so each result uses the original neighbours. A pixel
		/// reached from several centres is therefore written with the same value each time.
		/// </summary>
		internal static unsafe void SmartFilterImageARGB(Bitmap bmp, Region rgn,
			int[][] kernel, int factor) 
		{
			// kernel is the convolution matrix, and factor is what to
			// divide the sum of all multiplications by.
			
			Bitmap bmpCopy	= 
				bmp.Clone() as Bitmap;

			RectangleF rcBounds			= 
				DrawHelper.GetRegionBound(rgn);
			rcBounds							= Rectangle.Truncate(rcBounds);

			int x				= 0;
			int y				= 0;
			int tmp				= 0;

			int rT		= 0;
			int gT		= 0;
			int bT		= 0;

			int kernelValue		= 0;
			int tempfactor      = factor;

			BitmapData bmpCopyData		= bmpCopy.LockBits(
											new Rectangle(0, 0, 
												bmpCopy.Width, bmpCopy.Height), 
											ImageLockMode.ReadWrite, 
											bmpCopy.PixelFormat);
			BitmapData bmpData  		= bmp.LockBits(
											new Rectangle(0, 0, 
												bmp.Width, bmp.Height), 
											ImageLockMode.ReadWrite, 
											bmp.PixelFormat);
					

			byte* bmpPtr = (byte*) bmpData.Scan0;
			byte* bmpCopyPtr = (byte*) bmpCopyData.Scan0;

// This filter will go from top, left to bottom, right scanning pixels
// That means, if it's scanning 25, 49, it will in essense go like this:
// 24, 48
// 25, 48
// 26, 48
// 24, 49
// 25, 49
// 26, 49
			for (y=0; y<bmp.Height; y++)
			{
				for(x=0;x<bmp.Width;x++) 
				{
					// Only pixels that DrawHelper.IsOutlinePoint reports for rgn serve as centres,
					// and only neighbours that also pass that test are rewritten.
					if( !DrawHelper.IsOutlinePoint(rgn, x, y) )
						continue;

					for(int y1 = y-1; y1 < y+2; y1++)
					{
						for(int x1 = x-1; x1 < x+2; x1++)
						{
							if( y1<0 || x1<0 || y1>= bmpData.Height || 
								x1>=bmpData.Width)
								continue;

							if( !DrawHelper.IsOutlinePoint(rgn, x1, y1) )
								continue;

							rT=0;
							gT=0;
							bT=0;

							tempfactor = factor;
							for(int j = y1-1; j < y1+2; j++)
							{
								for(int i=x1-1;i<x1+2;i++) 
								{
									// kernel is indexed [column][row]; the kernel is symmetric, so
									// the index order does not change the result.
									kernelValue = kernel[i-x1+1][j-y1+1];

									// Example: at pixel (0,0), the five cells with i or j equal to
									// -1 weigh 1+2+1+2+1 = 7. The four in-range weights are
									// therefore divided by 13 - 7 = 6, which is exactly their sum.
									if(i<0 || j<0 || i >= bmpData.Width || 
													   j >= bmpData.Height) 
									{
										// if the kernel was to read a pixel that is not in the
										// valid range, it is just subtracted from the factor!
										tempfactor -= kernelValue;
										// then go back
										continue;
									}

									// Assumes 4 bytes per pixel in B, G, R, A order.
									tmp = i*4+bmpCopyData.Stride*j;
									bT += bmpCopyPtr[tmp] * kernelValue; 
									gT += bmpCopyPtr[tmp+1] * kernelValue;
									rT += bmpCopyPtr[tmp+2] * kernelValue;  
								}
							}

							rT = rT / tempfactor;
							gT = gT / tempfactor;
							bT = bT / tempfactor;

							{
								// The weights are all positive and each average divides by their
								// sum, so the clamps only guard the byte range.
								rT = Math.Min(255, Math.Max(0,rT));
								gT = Math.Min(255, Math.Max(0,gT));
								bT = Math.Min(255, Math.Max(0,bT));
							}

							tmp = x1*4+bmpData.Stride*y1;

							bmpPtr[tmp+2]=(byte)rT;
							bmpPtr[tmp+1]=(byte)gT;
							bmpPtr[tmp]=(byte)bT; 
						}
					}


				}
			}
			bmpCopy.UnlockBits(bmpCopyData);
			bmp.UnlockBits(bmpData);

			bmpCopy.Dispose();
		}

		#endregion

		#region  Properties


		protected  Bradanor.PrivaVio.Gui.SkinLabel	intensityLabel;
		/// <summary>
		/// Clamps to the trackbar's range of 1..8, storing the nearer limit for values outside it;
		/// Thickness = 0 stores 1.
		/// </summary>
		public int Thickness
		{
			get	
			{	return thickScroll.Value;	}
			set
			{
				if(value > thickScroll.Maximum)
				{
					thickScroll.Value		= thickScroll.Maximum;
					return;
				}

				if(value < thickScroll.Minimum)
				{
					thickScroll.Value		= thickScroll.Minimum;
					return;
				}
				
				thickScroll.Value		= value;
			}
		}

		private Bradanor.PrivaVio.Gui.SkinButton removeBtn;
		private Bradanor.PrivaVio.Gui.SkinButton applyBtn;

		/// <summary>
		/// Clamps to the trackbar's range of 128..255, and GetEyeline uses the value as the line's
		/// alpha. Intensity = 0, as set in the reset paths, stores 128.
		/// </summary>
		public int Intensity
		{
			get	
			{	return intenScrollBar.Value;	}
			set
			{
				if(value > intenScrollBar.Maximum)
				{
					intenScrollBar.Value		= intenScrollBar.Maximum;
					return;
				}

				if(value < intenScrollBar.Minimum)
				{
					intenScrollBar.Value		= intenScrollBar.Minimum;
					return;
				}
				
				intenScrollBar.Value		= value;
			}
		}

		private Bradanor.PrivaVio.Gui.SkinCheckbox showContBtn;
		#endregion

		#region  Operation methods

		/// <summary>
		/// Recolours paintBmp in HSL: hue and saturation come from SelectedColor and lightness from
		/// the pixel. The result is shifted by SelectedColor's lightness minus 128, then blended in
		/// by the mask's alpha. The mask is read at paintBmp's offsets, so both bitmaps need the
		/// same size and layout.
		/// </summary>
		private unsafe void ColorizePixels(
			Bitmap paintBmp, Bitmap mask, 
			ArrayList list,
			Region rgn)
		{
			BitmapData bData = paintBmp.LockBits(
				new Rectangle(Point.Empty, paintBmp.Size),
				ImageLockMode.ReadWrite, paintBmp.PixelFormat);
			BitmapData bMask = mask.LockBits(
				new Rectangle(Point.Empty, mask.Size),
				ImageLockMode.ReadOnly, mask.PixelFormat);		

			IEnumerator pbs = list.GetEnumerator();

			Byte* pPixel	= (Byte*)bData.Scan0;
			Byte* pmask		= (Byte*)bMask.Scan0;
			int Offset		= 0;
			int PixelSize	= bData.Stride / bData.Width;
			Color sourceColor, destColor = Color.Empty;
			// The returned Color carries hue, saturation and lightness in its R, G and B fields,
			// which is how the code below reads it.
			Color color		= Tools.ToolHelper.RGBtoHSL(SelectedColor);

			float mask_value = 0f;

			float R = 0f;
			float G = 0f;
			float B = 0f;

			for(int y = 0; y < bData.Height; y++)
			{
				for (int x = 0; x < bData.Width; x++)
				{
					Offset = bData.Stride * y + x * PixelSize;
					mask_value	= pmask[Offset+3];

					// Pixels outside rgn become fully transparent, whatever the mask holds.
					if(!rgn.IsVisible(x, y))
					{
						pPixel[Offset+3]	= 0; 
						continue;
					}

					if(mask_value == 0)
						continue;
					// list holds the byte offsets of the pixels to recolour, boxed as ints, and is
					// searched linearly for every pixel.
					if(!list.Contains(Offset))
						continue;
					
					sourceColor = ColorHelper.RGBtoHSL(pPixel[Offset+2], 
						pPixel[Offset+1], 
						pPixel[Offset]); 
					destColor = ColorHelper.HSLtoRGB(
						color.R,
						color.G,
						sourceColor.B);

					// For example, a target lightness of 160 raises each channel by 32 before
					// clamping to 0..255.
					R = Math.Max(0, 
						Math.Min(destColor.R + color.B - 128, 255));
					G = Math.Max(0, 
						Math.Min(destColor.G + color.B - 128, 255));
					B = Math.Max(0, 
						Math.Min(destColor.B + color.B - 128, 255));

					// Mask alpha 255 takes the new colour fully; 128 mixes it roughly half and
					// half with the old pixel.
					mask_value	/= 255;
					R	= (1 - mask_value) * pPixel[Offset+2] + R * mask_value; 
					G	= (1 - mask_value) * pPixel[Offset+1] + 
													G * mask_value;
					B	= (1 - mask_value) * pPixel[Offset] + 
													B * mask_value;

					pPixel[Offset + 2] = (byte)R; 
					pPixel[Offset + 1] = (byte)G;
					pPixel[Offset + 0] = (byte)B;
				}
			}

			paintBmp.UnlockBits(bData);
			mask.UnlockBits(bMask);
		}
		#endregion

		#region  Event handlers

		/// <summary>
		/// Committing a palette entry adjusts the intensity first and then sets the colour, whose
		/// setter triggers the re-render.
		/// </summary>
		private void colorCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				if(this.colorCombo.SelectedItem != null)
				{
					DataTable data		= colorCombo.DataSource;
					if(data == null)
						return;

					if(intenScrollBar.Value == 0)
					{
						intenScrollBar.Value	= 
						intenScrollBar.Maximum * 8 / 10;
					}
					Tag					= 1;	//it should not reset scrollbars

					// A minimum intensity is lifted by a third of the range: 128 + 127 / 3 = 170.
					// SelectedColor's own 30% lift then no longer applies.
					int DX = (intenScrollBar.Maximum - 
						intenScrollBar.Minimum);
					if(Intensity == intenScrollBar.Minimum)
					{
						Intensity		= 
							intenScrollBar.Minimum + DX / 3;
					}

					// The items are the chosen palette's colours only, while the table holds every
					// colour of the element: GetColorFromCombo finds the row by the item's name.
					SelectedColor		= GetColorFromCombo(colorCombo);
				}
				SetEnables();
			}
			catch(Exception)
			{
				// A failure shows a transparent colour in the animator only; m_selColor keeps its
				// previous value.
				colorAnimator.SelectedColor		= 
					Color.Transparent;
			}
		}

		/// <summary>
		/// Handles both trackbars, so moving either one raises TuningChanged and re-renders.
		/// </summary>
		private void thickScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			Tag = 1;	//it should not reset scrollbars
			OnTuningChanged(EventArgs.Empty);
		}

		private void removeBtn_Click(object sender, EventArgs e)
		{
			if( DesignMode )
				return;
			// Removes both eyelines in one call; bDone decides whether the controls are reset
			// below.
			bool bDone = OnRemoveMakeup(ArrayList.Adapter(
				new ElementType[]{ElementType.LeftEyeline,
									 ElementType.RightEyeline}), 
										true);

			WorkArea work = WorkArea.Instance;
			// The eyeshade slider re-renders when eyeshade makeup remains on the layer.
			if(work.HasFrontPhoto && work.BaseLayer.HasMakeup)
			{
				MakeupCollection makas = 
						work.BaseLayer.Makeups;
				if(makas.Contains(ElementType.LeftEyeshade) || 
						makas.Contains(ElementType.RightEyeshade))
				{
					EyeshadeSlider.Instance.Update(false, false);
				}
			}


			if(bDone)
			{
				// Thickness and Intensity clamp to 1 and 128. The transparent colour makes Update
				// return early, so this reset draws nothing.
				Thickness					= 0;
				Intensity					= 0;
				Form						= -1;
				colorCombo.SelectedIndex	= -1;
				SelectedColor				= Color.Transparent;
				SetEnables();
			}
			work.Invalidate();
		}
		private void applyBtn_Click(object sender, EventArgs e)
		{
			ArrayList elementTypes = new ArrayList();
			elementTypes.Add(ElementType.LeftEyeline);
			elementTypes.Add(ElementType.RightEyeline);

			// Both types are passed, so both eyes are applied together.
			ApplyMakeup(elementTypes);
			SetEnables();
		}

		private void showContBtn_CheckedChanged(object sender, EventArgs e)
		{
			if(showContBtn.Checked)
			{
				OnShowContours(new string[] {"LeftEye", "RightEye"});
			}
			else
			{
				OnHideContours(new string[] {"LeftEye", "RightEye"});
			}
		}
		/// <summary>
		/// Removing an outline object from the work area unchecks Show contour, keeping the
		/// checkbox in step.
		/// </summary>
		private void workArea_ObjectRemoved(object sender, WAObjectEventArgs e)
		{
			if(e.WorkAreaObject is Outline && showContBtn.Checked)
			{
				showContBtn.Checked = false;
			}
		}

		private  Bradanor.PrivaVio.Gui.SkinButton	form1Btn;
		private  Bradanor.PrivaVio.Gui.SkinButton	form2Btn;
		private  Bradanor.PrivaVio.Gui.SkinButton	form3Btn;
		private  Bradanor.PrivaVio.Gui.SkinButton	form4Btn;
		/// <summary>
		/// Starts as Empty; the SelectedColor setter reacts only when the new value differs from
		/// this one.
		/// </summary>
		private System.Drawing.Color m_selColor		= Color.Empty;
		/// <summary>
		/// Filled by Localize; a button's index in this list is its Form value.
		/// </summary>
		private ArrayList m_formButtons				= new ArrayList();
		private void formBtn_Click(object sender, EventArgs e)
		{
			// IndexOf gives the button's form number. DoEvents lets pending messages, such as the
			// button's repaint, run before rendering. The tuning handler is called directly, since
			// setting Form raises no event.
			Form = m_formButtons.IndexOf(sender);

			Application.DoEvents();

			EyelinesSlider_TuningChanged(sender, e);
		}

		/// <summary>
		/// Copies the editable LeftEyeline's values into the controls through the property setters,
		/// so setting SelectedColor raises TuningChanged. Without an editable LeftEyeline, the
		/// controls are reset instead.
		/// </summary>
		private void workArea_HarStyleLoading(object sender, EventArgs e)
		{
			WorkArea work = WorkArea.Instance;
			if(work == null || ! work.HasFrontPhoto)
				return;

			MakeupCollection makeups	= work.BaseLayer.Makeups;
			if( makeups.ContainsForEdit(ElementType.LeftEyeline) )
			{
				Makeup makeup		= 
					makeups[ElementType.LeftEyeline] as Makeup;
				SelectedColor		= 
					ColorTranslator.FromWin32(
					Convert.ToInt32(makeup["Color"])
					);
				// A colour that is not in the palette leaves the combo without a selection.
				if( !MakeupSlider.SelectIndexForColor(
					colorCombo, SelectedColor) )
				{
					colorCombo.SelectedIndex	= -1;
				}
				Intensity			= 
					Convert.ToInt32(makeup["Intensity"]);
				Thickness			= 
					Convert.ToInt32(makeup["Thickness"]);
				Form				= 
					Convert.ToInt32(makeup["Form"]);
			}
			else
			{
				SelectedColor		= Color.Transparent;
				Intensity			= 0;
				Thickness			= 0;
				Form				= -1;
			}
		}

		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			if( DesignMode )
				return;

			// Resets the controls, reloads the palette for LeftEyeline with the current filter
			// state, then restores the controls from the new layer.
			this.Form				= -1;
			Intensity				= 0;
			this.Thickness			= 0;
			this.SelectedColor		= Color.Transparent;

			LoadColorsForPalette(null, 
				this.colorCombo, 
				this.colorAnimator.BaseImage,
				ElementType.LeftEyeline, 
				null, 
				filterCheck.Checked );

			RestoreSelections();
		}

		/// <summary>
		/// Loads the editable LeftEyeline's values into the controls, or resets them when there is
		/// none. Writing m_selColor directly skips the setter, so this branch raises no
		/// TuningChanged and applies no intensity lift. The reset branch does go through the
		/// setter.
		/// </summary>
		private void RestoreSelections()
		{
			WorkArea work = WorkArea.Instance;
			if(work != null && work.HasFrontPhoto && 
				work.BaseLayer.Makeups.ContainsForEdit(ElementType.LeftEyeline))
			{
				MakeupCollection makeups	= work.BaseLayer.Makeups;
					Makeup makeup		= 
						makeups[ElementType.LeftEyeline] as Makeup;
				Color clr		= 
					ColorTranslator.FromWin32(
						Convert.ToInt32(makeup["Color"])
					);
				m_selColor = clr;
				colorAnimator.SelectedColor	= clr;
				if( !MakeupSlider.SelectIndexForColor(
					colorCombo, clr ) )
				{
					colorCombo.SelectedIndex	= -1;
				}
				Intensity			= 
					makeup["Intensity"];
				Thickness			= 
					makeup["Thickness"];
				Form				= 
					makeup["Form"];
			}
			else
			{
				SelectedColor		= Color.Transparent;
				Intensity			= 0;
				Thickness			= 0;
				Form				= -1;
			}
			SetEnables();
		}

		private void workArea_UndoRedo(object sender, EventArgs e)
		{
			RestoreSelections();
		}

		/// <summary>
		/// Reloads the palette with or without type filtering, then reselects the stored colour and
		/// refreshes the enables.
		/// </summary>
		private void filterCheck_CheckedChanged(object sender, EventArgs e)
		{
			LoadColorsForPalette(null, 
				this.colorCombo, 
				this.colorAnimator.BaseImage,
				ElementType.LeftEyeline, 
				null, 
				filterCheck.Checked );

			RestoreSelections();
			SetEnables();
			colorCombo.Invalidate();
		}

		/// <summary>
		/// A colour from the dialog is not a palette entry, so the combo selection is cleared
		/// before the colour is applied with an undo step.
		/// </summary>
		private void colorAnimator_Click(object sender, EventArgs e)
		{
			ColorPickerDlg clp = new ColorPickerDlg();
			clp.SelectedColor = SelectedColor;
			clp.Localize(Localizer.Instance);
			if(DialogResult.OK == clp.ShowDialog(FindForm()))
			{
				colorCombo.SelectedIndex		= -1;
				SelectedColor					= clp.SelectedColor;
				Update(true, true);
			}
		}

		#endregion

		private Bradanor.PrivaVio.Gui.ColorAnimator colorAnimator;
		protected Bradanor.PrivaVio.Gui.SkinLabel thickLabel;
		private void colorCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private Bradanor.PrivaVio.Gui.SkinTrackBar intenScrollBar;
		private Bradanor.PrivaVio.Gui.SkinTrackBar thickScroll;
		private Bradanor.PrivaVio.Gui.SkinCheckbox filterCheck;
	}
}
