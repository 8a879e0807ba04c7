/*
 * Provides the eyelash makeup panel: the user pushes one of six form buttons and picks a colour
 * from a palette combo box or a picker dialog. Each change of form or colour ends in Update, which
 * raises left and right eyelash makeups and re-renders every eyelash makeup on the work area's
 * base layer. For each makeup, DrawEyelash queries the parts database, loads and levels a matching
 * part file (LoadEyelash, LayerToLevel), fits it to the photo's eye and recolours it
 * (ColorizeImage). Work-area events copy the stored LeftEyelash makeup back into the controls
 * through RestoreSelections, so m_selColor and the pushed form button mirror the base layer.
 */
using System;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Makeups
{

	/// <summary>
	/// Summary description for EyelashesSlider.
	/// </summary>
	public class EyelashesSlider : Bradanor.PrivaVio.Makeups.MakeupSlider, ILocalizable, IMakeupUpdater
	{
		protected Bradanor.PrivaVio.Gui.SkinLabel colorLabel;
		private Bradanor.PrivaVio.Gui.SkinCombo colorCombo;
		private System.Windows.Forms.ImageList colourList;
		private System.ComponentModel.IContainer components;
		private Bradanor.PrivaVio.Gui.ColorAnimator colorAnimator;
		private Bradanor.PrivaVio.Gui.SkinButton removeBtn;
		private Bradanor.PrivaVio.Gui.SkinCheckbox showContBtn;
		private Bradanor.PrivaVio.Gui.SkinButton form1Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form2Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form3Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form4Btn;
		/// <summary>
		/// Set to the most recently constructed slider and read through Instance.
		/// </summary>
		private static EyelashesSlider instance;

		internal static EyelashesSlider Instance { get { return instance; } }

		/// <summary>
		/// Both Empty and Transparent mean that no colour is chosen, and Update and DrawEyelash
		/// return early on either.
		/// </summary>
		private Color m_selColor = Color.Empty;

		/// <summary>
		/// Holds the six form buttons in order, filled by Localize, so a button's index here is its
		/// form number. Until Localize runs the list is empty, so Form reads -1 and its setter
		/// accepts only negative values.
		/// </summary>
		private ArrayList m_formButtons = new ArrayList();
		private Bradanor.PrivaVio.Gui.SkinButton applyBtn;
		private Bradanor.PrivaVio.Gui.SkinButton form5Btn;
		private Bradanor.PrivaVio.Gui.SkinButton form6Btn;
		private Bradanor.PrivaVio.Gui.SkinCheckbox filterCheck;

		/// <summary>
		/// Builds the controls, records this slider as the shared instance, marks both eye contours
		/// as related, and hooks work-area events.
		/// </summary>
		public EyelashesSlider()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			instance = this;
			string[] rc = { "LeftEye", "RightEye" };
			base.SetRelatedContours(rc);

			// Events are hooked only when a work area already exists at construction time; a
			// slider built earlier never receives them.
			if (WorkArea.Instance != null)
			{
				WorkArea.Instance.BaseLayerReplaced += new System.EventHandler(this.workArea_ProjectLoaded);
				WorkArea.Instance.ObjectRemoved += new Bradanor.PrivaVio.Core.WorkArea.ObjectRemovedHandler(this.workArea_ObjectRemoved);
				WorkArea.Instance.HarStyleLoading += new System.EventHandler(this.workArea_HarStyleLoading);
				WorkArea.Instance.UndoRedo += new System.EventHandler(this.workArea_UndoRedo);
				WorkArea.Instance.MouseUp += new MouseEventHandler(workArea_MouseUp);
			}
		}

		/// <summary>
		/// Designer-generated layout. It wires the combo, animator, apply, remove, contour and
		/// filter handlers, routes all six form buttons to the one handler formBtn_Click, and hooks
		/// this control's VisibleChanged and TuningChanged.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EyelashesSlider));
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.form1Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form2Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form3Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form4Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form5Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.form6Btn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form1Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form2Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form3Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form4Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form5Btn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.form6Btn)).BeginInit();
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
			this.colorLabel.Location = new System.Drawing.Point(8, 192);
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
			this.colorCombo.Location = new System.Drawing.Point(8, 208);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorCombo.Size = new System.Drawing.Size(192, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 71;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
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
			this.colorAnimator.Location = new System.Drawing.Point(12, 6);
			this.colorAnimator.Name = "colorAnimator";
			this.colorAnimator.SelectedColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Size = new System.Drawing.Size(184, 56);
			this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.colorAnimator.TabIndex = 70;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.removeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.removeBtn.Location = new System.Drawing.Point(112, 288);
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
			this.showContBtn.Location = new System.Drawing.Point(8, 264);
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
			this.applyBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.applyBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.applyBtn.Location = new System.Drawing.Point(16, 288);
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.Size = new System.Drawing.Size(64, 24);
			this.applyBtn.TabIndex = 87;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// form5Btn
			// 
			this.form5Btn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.form5Btn.BackColor = System.Drawing.Color.Transparent;
			this.form5Btn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.form5Btn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.form5Btn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.form5Btn.Location = new System.Drawing.Point(72, 128);
			this.form5Btn.LockResize = false;
			this.form5Btn.Name = "form5Btn";
			this.form5Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form5Btn.NormalSkin")));
			this.form5Btn.Size = new System.Drawing.Size(64, 64);
			this.form5Btn.TabIndex = 88;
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
			this.form6Btn.Location = new System.Drawing.Point(136, 128);
			this.form6Btn.LockResize = false;
			this.form6Btn.Name = "form6Btn";
			this.form6Btn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("form6Btn.NormalSkin")));
			this.form6Btn.Size = new System.Drawing.Size(64, 64);
			this.form6Btn.TabIndex = 89;
			this.form6Btn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.form6Btn.UsedPushingState = true;
			this.form6Btn.UseVisualStyleBackColor = false;
			this.form6Btn.Click += new System.EventHandler(this.formBtn_Click);
			// 
			// filterCheck
			// 
			this.filterCheck.BackColor = System.Drawing.Color.Transparent;
			this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.filterCheck.Location = new System.Drawing.Point(8, 240);
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.Size = new System.Drawing.Size(192, 24);
			this.filterCheck.TabIndex = 98;
			this.filterCheck.Text = "Filter colors by color type";
			this.filterCheck.UseVisualStyleBackColor = false;
			this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
			// 
			// EyelashesSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.colorAnimator);
			this.Controls.Add(this.filterCheck);
			this.Controls.Add(this.form6Btn);
			this.Controls.Add(this.form5Btn);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.form4Btn);
			this.Controls.Add(this.form3Btn);
			this.Controls.Add(this.form2Btn);
			this.Controls.Add(this.form1Btn);
			this.Controls.Add(this.showContBtn);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(this.colorLabel);
			this.EndColor = System.Drawing.Color.Transparent;
			this.Name = "EyelashesSlider";
			this.Size = new System.Drawing.Size(208, 320);
			this.StartColor = System.Drawing.Color.Transparent;
			this.VisibleChanged += new System.EventHandler(this.EyelashesSlider_VisibleChanged);
			this.TuningChanged += new System.EventHandler(this.EyelashesSlider_TuningChanged);
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form1Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form2Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form3Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form4Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form5Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.form6Btn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
			this.ResumeLayout(false);
		}

		#region ILocalizable Members

		/// <summary>
		/// Sets captions, button skins and tooltips from the localizer. It also fills
		/// m_formButtons, so Form, SetEnables and formBtn_Click only work with buttons once this
		/// has run.
		/// </summary>
		public void Localize(Localizer localizer)
		{
   		    this.colorLabel.Text = localizer.GetString(XmlNodes.ColorText);
            this.colorAnimator.Cursor = HMCursors.HandCursor;
			this.applyBtn.NormalSkin = localizer.GetImage(XmlNodes.ApplyButton);
			this.applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.ApplyButton, XmlAttributes.ActiveBitmap);
			this.applyBtn.PressedSkin = localizer.GetImage(XmlNodes.ApplyButton, XmlAttributes.PressedBitmap);
			this.removeBtn.NormalSkin = localizer.GetImage(XmlNodes.RemoveBtn);
			this.removeBtn.ActiveSkin = localizer.GetImage(XmlNodes.RemoveBtn, XmlAttributes.ActiveBitmap);
			this.removeBtn.PressedSkin = localizer.GetImage(XmlNodes.RemoveBtn, XmlAttributes.PressedBitmap);

			// Tooltips
			this.applyBtn.Text = localizer.GetString(XmlNodes.ApplyButton);
			this.removeBtn.Text = localizer.GetString(XmlNodes.RemoveBtn);
			this.showContBtn.Text = localizer.GetString(XmlNodes.ShowContourBtn);
			filterCheck.Text = localizer.GetString(XmlNodes.ColorTypeFilterCheck);
			this.toolTip.SetToolTip(this.applyBtn, localizer.GetHint(XmlNodes.ApplyButton));
			this.toolTip.SetToolTip(this.removeBtn, localizer.GetHint(XmlNodes.RemoveBtn));
			this.toolTip.SetToolTip(this.showContBtn, localizer.GetHint(XmlNodes.ShowContourBtn));

			// Animator
			this.colorAnimator.BaseImage = localizer.GetImage(XmlNodes.ColorBox);
			this.colorAnimator.BackgroundImage = localizer.GetImage(XmlNodes.ColorAnimatorBackground);
			this.toolTip.SetToolTip(this.colorAnimator, localizer.GetHint(XmlNodes.ColorAnimatorBackground));

			// Form buttons
			m_formButtons.Add(this.form1Btn);
			m_formButtons.Add(this.form2Btn);
			m_formButtons.Add(this.form3Btn);
			m_formButtons.Add(this.form4Btn);
			m_formButtons.Add(this.form5Btn);
			m_formButtons.Add(this.form6Btn);
			// Buttons are filled in node order, so EyelashForm1..6 must stay consecutive in the
			// enum.
			for (XmlNodes node = XmlNodes.EyelashForm1; node <= XmlNodes.EyelashForm6; node++)
			{
				// Turns the node into a list index. Example: EyelashForm3 gives 2, which is
				// form3Btn.
				int i = node - XmlNodes.EyelashForm1;
				// Guards the index when the list holds fewer buttons than form nodes.
				if (i < m_formButtons.Count)
				{
					SkinButton btn = m_formButtons[i] as SkinButton;
					btn.NormalSkin = localizer.GetImage(node);
					btn.ActiveSkin = localizer.GetImage(node, XmlAttributes.ActiveBitmap);
					btn.PressedSkin = localizer.GetImage(node, XmlAttributes.PressedBitmap);
					btn.SelectedSkin = localizer.GetImage(node, XmlAttributes.SelectedBitmap);
					toolTip.SetToolTip(btn, localizer.GetHint(node));
				}
			}
		}

		#endregion

        /// <summary>
        /// Current eyelash colour. The setter acts only on a real change: it updates the swatch and
        /// raises TuningChanged, which rebuilds the eyelashes with an undo entry while the slider
        /// is visible.
        /// </summary>
        public Color SelectedColor
        {
            get { return m_selColor; }
            set
            {
                if (m_selColor != value)
                {
                    m_selColor = value;
                    this.colorAnimator.SelectedColor = value;
                    OnTuningChanged(EventArgs.Empty);
                }
            }
        }

		/// <summary>
		/// Index of the pushed form button, or -1. The setter clears all buttons and pushes only
		/// value; a value out of range is ignored.
		/// </summary>
		public int Form
		{
			// Returns the first pushed button's index, so if several were pushed the lowest wins.
			get
			{
				for (int i = 0; i < m_formButtons.Count; i++)
				{
					SkinButton btn = m_formButtons[i] as SkinButton;
					if (btn.Pushed) return i;
				}
				return -1;
			}
			// Setting Form raises no event and rebuilds nothing, so callers that need a rebuild
			// start it themselves.
			set
			{
				if (value < m_formButtons.Count)
				{
					foreach (SkinButton btn in m_formButtons)
					{
						btn.Pushed = false;
                        btn.Cursor = HMCursors.HandCursor;
					}
					if (value >= 0)
					{
						((SkinButton)m_formButtons[value]).Pushed = true;
                        ((SkinButton)m_formButtons[value]).Cursor = HMCursors.DefaultCursor;
					}
				}
			}
		}

		// Event handlers
		private void EyelashesSlider_VisibleChanged(object sender, EventArgs e)
		{
			// Enable states are refreshed each time the panel is shown.
			if (Visible)
			{
				SetEnables();
			}
			// Unchecking on hide goes through showContBtn_CheckedChanged, which hides the eye
			// contours again.
			if (showContBtn.Checked && !Visible)
			{
				showContBtn.Checked = false;
			}
		}

		/// <summary>
		/// Derives every control's enabled state from the base layer and the current selections.
		/// </summary>
		protected override void SetEnables()
		{
			if (DesignMode) return;

			WorkArea wa = WorkArea.Instance;
			// Remove needs a front photo and a left eyelash on the base layer; only the left type
			// is tested for both buttons.
			removeBtn.Enabled = (wa.HasFrontPhoto &&
				wa.BaseLayer.HasTypeMakeup(Makeup.ElementType.LeftEyelash));
			// Apply also needs the left eyelash to be held for editing.
			applyBtn.Enabled = removeBtn.Enabled && wa.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyelash);
			// Colours can be picked only after a form is chosen, unless filtering is on, and only
			// when the list has items.
			colorCombo.Enabled = (filterCheck.Checked || this.Form != -1) && colorCombo.Items.Count > 0;
			// Reset the ComboBox if Form or Color were reset
			if (!colorCombo.Enabled || this.SelectedColor.Equals(Color.Transparent))
			{
				// Clearing the index removes the visible palette choice without touching
				// SelectedColor.
				colorCombo.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Shared rebuild path for colour changes (via the event) and form clicks (called
		/// directly).
		/// </summary>
		private void EyelashesSlider_TuningChanged(object sender, EventArgs e)
		{
			// A hidden slider does not rebuild on tuning changes.
			if (!Visible) return;

			// Always records an undo entry before rebuilding.
			Update(true, true);

			// Set changes
			SetEnables();
		}
		
		/// <summary>
		/// Fits one catalogue eyelash image to an eye and stores the result in _mup. Returns
		/// without change when the makeup has no colour or no form. wa_lrc and wa_rrc are eye
		/// bounds in base-image pixels, and sx and sy scale layer coordinates into that space.
		/// </summary>
		private void DrawEyelash(Makeup _mup, RectangleF wa_lrc, RectangleF wa_rrc, float sx, float sy, bool left)
		{
			// The colour comes from the makeup's stored Win32 value, not from the slider.
			Color clr = ColorTranslator.FromWin32(_mup["Color"]);
			if (clr.Equals(Color.Transparent) || clr.Equals(Color.Empty)) return;
			// Form -1 is the makeup's "no form" value.
			if (_mup["Form"] == -1) return;
			// Form is zero-based and the nodes are one-based, so form 0 maps to EyelashForm1.
			XmlNodes formNode = (XmlNodes)Enum.Parse(typeof(XmlNodes),
				"EyelashForm" + (_mup["Form"] + 1).ToString());

			// Parameters
			object[] pars = Localizer.Instance.GetSequentialAttributes(formNode,
				XmlNodes.eyelashesUserParameterCollection, XmlAttributes.user_parameter_value_id);

            // Selects the file name and ids of eyelash parts; the WHERE, IN and HAVING clauses are
            // appended below.
            string strWhereClause = "SELECT parts.part_file_name, parts_info.part_id, parts.part_item_id";
            strWhereClause += " FROM parts INNER JOIN parts_info ON parts.part_id = parts_info.part_id";
			// Part item 9 is also the type passed to SPartInfo.FromType below, so the query and
			// the catalogue folder refer to the same kind of part.
			strWhereClause += string.Format(" WHERE parts.part_item_id = {0}", (int)EpiTypes.PitEyelash);
			// With no user parameters for this form, every eyelash part matches and no filter or
			// grouping is added.
			if (pars.Length > 0)
			{
				strWhereClause += " AND parts_info.user_parameter_value_id In (";
				// OleDb placeholders are positional, so one "?" is written per parameter, and the
				// values are bound in the same order further down.
				for (int p = 0; p < pars.Length; ++p)
				{
					strWhereClause += "?,";
				}
				// Trims the trailing comma. Example: three parameters give "In (?,?,?)".
				strWhereClause = strWhereClause.Substring(0, strWhereClause.Length - 1) + ")";
				strWhereClause += " GROUP BY parts.part_file_name, parts.part_item_id, parts_info.part_id";
				// With the GROUP BY, a part is kept only if it matches every parameter value, not
				// just any one of them.
				strWhereClause += string.Format(" HAVING Count(*)={0}", pars.Length);
			}

			WorkArea wa = WorkArea.Instance;
			// The connection is opened before the photo and contour checks.
			OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString);
			conn.Open();

			// Folder that holds the part files named by the query.
			string dir = HMFilePart.CatalogFromPart(SPartInfo.FromType((int)EpiTypes.PitEyelash));
			if (wa.HasFrontPhoto)
			{
				WorkAreaInfo wai = wa.WorkAreaInfo;
                // Both eye contours are needed; without them nothing is queried or drawn.
                if (wai.Contours != null && wai.Contours.Contains("LeftEye") && wai.Contours.Contains("RightEye"))
				{
					// Calculate distance between eyes
					PointF left_prc_e = new PointF(
						wa_lrc.Left + wa_lrc.Width / 2,
						wa_lrc.Top + wa_lrc.Height / 2);
					// Both centres are in base-image pixels because wa_lrc and wa_rrc are.
					PointF right_prc_e = new PointF(
						wa_rrc.Left + wa_rrc.Width / 2,
						wa_rrc.Top + wa_rrc.Height / 2);

					// Search part-layer :)
					try
					{
                        using (OleDbCommand cmmd = new OleDbCommand(strWhereClause, conn))
                        {
                            for (int p = 0; p < pars.Length; ++p)
                            {
                                int id;
                                // Numeric strings are sent as integers so that they compare
                                // against a numeric id column.
                                object value = int.TryParse(Convert.ToString(pars[p]), out id) ? (object)id : pars[p];
                                cmmd.Parameters.AddWithValue("?", value);
                            }
                            // Rows are tried in the order the reader returns them, and the first
                            // row that fits the requested eye wins.
                            OleDbDataReader rdr = cmmd.ExecuteReader();
                            while (rdr.Read())
                            {
                                // Path is the catalogue folder, a backslash, the stored file name
                                // and ".hmp"; rows whose file is missing are skipped.
                                string fileName = dir + @"\" + rdr["part_file_name"].ToString() + ".hmp";
                                if (File.Exists(fileName))
                                {
                                    Layer layer = LoadEyelash(fileName);
                                    using (layer)
                                    {
                                        // Moves the part's bounds into the same space as the eye
                                        // bounds: made relative to the base layer's origin, then
                                        // scaled by sx and sy.
                                        RectangleF db = layer.DisplayRectangle;
                                        db.Offset(-wa.BaseLayer.Left, -wa.BaseLayer.Top);
                                        db = RectangleF.FromLTRB(db.Left * sx, db.Top * sy, db.Right * sx, db.Bottom * sy);

                                        // Search eyelashes distance between eyes
                                        PointF center_e = new PointF(db.Left + db.Width / 2, db.Top + db.Height / 2);
                                        // Distances from this part's centre to each eye centre
                                        // decide which eye the image belongs to.
                                        double dist_1_e = Math.Sqrt((left_prc_e.X - center_e.X) * (left_prc_e.X - center_e.X) + (left_prc_e.Y - center_e.Y) * (left_prc_e.Y - center_e.Y));
                                        // Distance from the part's centre to the right eye centre.
                                        double dist_2_e = Math.Sqrt((right_prc_e.X - center_e.X) * (right_prc_e.X - center_e.X) + (right_prc_e.Y - center_e.Y) * (right_prc_e.Y - center_e.Y));

                                        // Set type and position of eyelash
                                        Makeup.ElementType elementType = Makeup.ElementType.LeftEyelash;
                                        // Scale factors from the part's eye bounds to the photo's
                                        // eye bounds, set by whichever branch is taken.
                                        float snX = 0, snY = 0;
                                        // A part is used only when it lies nearer the requested
                                        // eye; otherwise the next row is tried.
                                        if (dist_1_e > dist_2_e && !left)
                                        {
                                            // Scale maps the part's own eye bounds onto the
                                            // photo's eye bounds. The image is then centred on the
                                            // photo eye centre. Example: photo eye 60 wide, part
                                            // eye 30 wide gives snX 2.
                                            RectangleF prc = DrawHelper.GetPointsBound((PointF[])layer.PartInfo.Contours["RightEye"], 0.35f);
                                            snX = wa_rrc.Width / prc.Width;
                                            snY = wa_rrc.Height / prc.Height;
                                            db = layer.DisplayRectangle;
                                            // Worked example: a 200 by 100 display with its eye
                                            // centre at 80,40 becomes -80,-40 to 120,60, then with
                                            // snX and snY of 2 it becomes -160,-80 to 240,120
                                            // before moving to the photo eye centre.
                                            db.Offset(-db.Left, -db.Top);
                                            db.Offset(-(prc.Left + prc.Width / 2), -(prc.Top + prc.Height / 2));
                                            db = RectangleF.FromLTRB(db.Left * snX, db.Top * snY, db.Right * snX, db.Bottom * snY);
                                            db.Offset(right_prc_e);
                                            elementType = Makeup.ElementType.RightEyelash;
                                        }
                                        else if (left && dist_1_e < dist_2_e)
                                        {
                                            // Mirror of the right-eye branch, using the left
                                            // contour and the left eye bounds.
                                            RectangleF prc = DrawHelper.GetPointsBound((PointF[])layer.PartInfo.Contours["LeftEye"], 0.35f);
                                            snX = wa_lrc.Width / prc.Width;
                                            snY = wa_lrc.Height / prc.Height;
                                            db = layer.DisplayRectangle;
                                            db.Offset(-db.Left, -db.Top);
                                            db.Offset(-(prc.Left + prc.Width / 2), -(prc.Top + prc.Height / 2));
                                            db = RectangleF.FromLTRB(db.Left * snX, db.Top * snY, db.Right * snX, db.Bottom * snY);
                                            db.Offset(left_prc_e);
                                            elementType = Makeup.ElementType.LeftEyelash;
                                        }
                                        else
                                        {
                                            continue;
                                        }

                                        // The output size comes from the fitted rectangle, so a
                                        // zero-sized eye bound gives an empty or invalid bitmap.
                                        Bitmap bmp = new Bitmap((int)Math.Round(db.Width), (int)Math.Round(db.Height), PixelFormat.Format32bppArgb);
                                        Graphics gr = Graphics.FromImage(bmp);
                                        using (gr)
                                        {
                                            // The slider's current colour decides whether
                                            // recolouring runs, while the colour applied is clr,
                                            // the makeup's own stored colour.
                                            Color col = SelectedColor;
                                            if (!col.IsEmpty)
                                            {
                                                if (!SelectedColor.Equals(Color.Transparent))
                                                {
                                                    // Recolours the loaded layer image itself before it
                                                    // is drawn into bmp.
                                                    ColorizeImage(layer.PaintImage as Bitmap, clr);
                                                }
                                            }
                                            // Stretches the whole part image into the fitted
                                            // bitmap.
                                            gr.DrawImage(layer.PaintImage, new Rectangle(Point.Empty, bmp.Size), 0, 0,
                                                layer.PaintImage.Width, layer.PaintImage.Height, GraphicsUnit.Pixel);
                                        }

                                        // The makeup takes the type, image and position; the
                                        // loaded layer is released when the using block ends.
                                        _mup.Element = elementType;
                                        _mup.PaintImage = bmp;
                                        _mup.DisplayRectangle = db;
                                        // Only the first matching part is used.
                                        break;
                                    }
                                }
                            }
                            // Closes the reader once a part is used or all rows are read.
                            rdr.Close();
                        }
					}
					catch (Exception ex) { MessageShower.ShowError(ex.Message); }
					finally { if (conn != null) conn.Close(); }
				}
			}
		}

		/// <summary>
		/// Builds left and right eyelash makeups for the current form and colour, then re-renders
		/// every existing eyelash on the base layer. Does nothing without a form or a real colour.
		/// </summary>
		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			// Guards: it needs a form, a localizer and work area, and a real colour; otherwise
			// nothing is raised or rebuilt.
			if (DesignMode) return;
			if (Form == -1) return;
			if (Localizer.Instance == null || WorkArea.Instance == null) return;
			if (SelectedColor.Equals(Color.Transparent) || SelectedColor.Equals(Color.Empty)) return;
			WorkArea wa = WorkArea.Instance;

			// Add related makeups
			Makeup mup = new Makeup(Makeup.ElementType.LeftEyelash, null, RectangleF.Empty);
			// Form and colour are stored as integers on the makeup; DrawEyelash reads them back
			// from these keys.
			mup["Form"] = Form;
			mup["Color"] = ColorTranslator.ToWin32(SelectedColor);
			// Both sides are raised before the rebuild, so the loops below find them in the base
			// layer.
			OnMakeupReady(mup);
			mup = new Makeup(Makeup.ElementType.RightEyelash, null, RectangleF.Empty);
			mup["Form"] = Form;
			mup["Color"] = ColorTranslator.ToWin32(SelectedColor);
			OnMakeupReady(mup);

			// Looks up the eyelash catalogue folder; the result is not used here.
			HMFilePart.CatalogFromPart(SPartInfo.FromType((int)EpiTypes.PitEyelash));
			if (wa.HasFrontPhoto)				
			{
				WorkAreaInfo wai = wa.WorkAreaInfo;
                if (wai.Contours != null && wai.Contours.Contains("LeftEye") && wai.Contours.Contains("RightEye"))
				{
					// Scaling factor
					float ssx = wa.BaseLayer.BaseImage.Width / wa.BaseLayer.Width;
					float ssy = wa.BaseLayer.BaseImage.Height / wa.BaseLayer.Height;
					
					// Move to base layer
					PointF[] left_rgn_e = (PointF[])((Array)wai.Contours["LeftEye"]).Clone();
					PointF[] right_rgn_e = (PointF[])((Array)wai.Contours["RightEye"]).Clone();
					using (Matrix m = new Matrix())
					{
						// Translate first, then scale, so screen points become base-image pixels.
						// Example: layer at 100,50 with scale 2 maps 110,60 to 20,20.
						m.Translate(-wa.BaseLayer.Left, -wa.BaseLayer.Top);
						m.Scale(ssx, ssy, MatrixOrder.Append);
						m.TransformPoints(left_rgn_e);
						m.TransformPoints(right_rgn_e);
					}

					// Eye bounds
					RectangleF left_prc_e = DrawHelper.GetPointsBound(left_rgn_e, 0.35f);
					RectangleF right_prc_e = DrawHelper.GetPointsBound(right_rgn_e, 0.35f);

					// Undo is recorded after the new makeups are raised but before any image is
					// rebuilt.
					if (addUndo)
					{
						wa.BaseLayer.AddUndo();
					}

					// Rebuild left eyelashes
					MakeupCollection mups = wa.BaseLayer.Makeups.GetRange(Makeup.ElementType.LeftEyelash);
					// Each existing left eyelash makeup is redrawn for the left eye.
					for (int i = 0; i < mups.Count; i++)
					{
						Makeup _mup = mups.GetByIndex(i) as Makeup;
						// Releases the previous image; DrawEyelash replaces PaintImage when it
						// succeeds.
						_mup.Dispose();
						DrawEyelash(_mup, left_prc_e, right_prc_e, ssx, ssy, true);
					}
					
					// Rebuild right eyelashes
					mups = wa.BaseLayer.Makeups.GetRange(Makeup.ElementType.RightEyelash);
					// Each right eyelash makeup is redrawn for the right eye.
					for (int i = 0; i < mups.Count; i++)
					{
						Makeup _mup = mups.GetByIndex(i) as Makeup;
						_mup.Dispose();
						DrawEyelash(_mup, left_prc_e, right_prc_e, ssx, ssy, false);
					}

					// Repaints the work area with the new images.
					wa.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Recolours every non-transparent pixel in place to the hue of selColor. Each pixel keeps
		/// its own saturation and brightness offset from the image average, so shading survives.
		/// Example: average brightness 0.4, pixel 0.5, selected 0.7 gives 0.8. Alpha is never
		/// changed, and pixels with zero alpha are skipped in both passes.
		/// </summary>
		private unsafe void ColorizeImage(Bitmap bmp, Color selColor)
		{
			// Locks in the bitmap's own format; the byte offsets used below fit 32bpp ARGB.
			BitmapData bData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
			byte* scan0 = (byte*)(void*)bData.Scan0;
			// Bytes per pixel taken from the stride, so rows with padding inflate it; with 32bpp
			// ARGB and no padding this is 4, and offsets +2, +1, +0 and +3 are red, green, blue
			// and alpha.
			int cb = bData.Stride / bData.Width;
			int offset = 0;

			// Count of visible pixels, used to average.
			int summ = 0;
			HSB bHSB = HSB.Empty;
			HSB selHSB = ColorSpaceHelper.RGBtoHSB(selColor);
			
			// bss accumulates brightness and bsb accumulates saturation over visible pixels.
			double bss = 0;
			double bsb = 0;

			for (int y = 0; y < bData.Height; y++)
			{
				for (int x = 0; x < bData.Width; x++)
				{
					offset = bData.Stride * y + x * cb;
					// First pass: alpha byte nonzero means the pixel counts toward the averages.
					if (scan0[offset + 3] != 0)
					{
						summ++;
						bHSB = ColorSpaceHelper.RGBtoHSB(scan0[offset + 2], scan0[offset + 1], scan0[offset]);
						bss += bHSB.Brightness;
						bsb += bHSB.Saturation;
					}
				}
			}
			// An image with no visible pixels leaves both averages at zero; the second pass then
			// touches nothing anyway.
			if (summ > 0)
			{
				bss /= summ;
				bsb /= summ;
			}

			for (int y = 0; y < bData.Height; y++)
			{
				for (int x = 0; x < bData.Width; x++)
				{
					offset = bData.Stride * y + x * cb;

					// Second pass: recolours only the same visible pixels.
					if (scan0[offset + 3] != 0)
					{
						bHSB = ColorSpaceHelper.RGBtoHSB(scan0[offset + 2], scan0[offset + 1], scan0[offset]);
                        // Sums can leave the 0..1 range; any clamping depends on HSBtoColor.
                        Color newColor = ColorSpaceHelper.HSBtoColor(selHSB.Hue, selHSB.Saturation + bHSB.Saturation - bsb, selHSB.Brightness + bHSB.Brightness - bss);

                        // Only the colour bytes are written back; the alpha byte stays as it was.
                        scan0[offset + 2] = newColor.R;
						scan0[offset + 1] = newColor.G;
						scan0[offset] = newColor.B;
					}
				}
			}

			// Unlocking writes the edited buffer back to the bitmap.
			bmp.UnlockBits(bData);
		}

		/// <summary>
		/// Loads a part layer and levels it, then scales its contour points by layer size over
		/// display size so they match the layer's own pixels.
		/// </summary>
		private Layer LoadEyelash(string strFileName)
		{
			// The display rectangle is read before levelling, so the scale below compares the
			// layer with its size as loaded.
			Layer layer = new Layer();
			layer.Load(strFileName);
			RectangleF db = layer.DisplayRectangle;
			LayerToLevel(layer);

			// Example: layer width 300 and display width 150 give x_scl 2, so a contour point at x
			// 40 moves to x 80.
			float x_scl = (float)layer.Width / db.Width;
			float y_scl = (float)layer.Height / db.Height;
			using (Matrix m = new Matrix())
			{
				m.Scale(x_scl, y_scl);
				foreach (DictionaryEntry de in layer.PartInfo.Contours)
				{
					if (de.Value is Array)
					{
						// Points are transformed in place, so the layer's own contour arrays
						// change; entries that are not arrays are left alone.
						m.TransformPoints((PointF[])de.Value);
					}
				}
			}
			return layer;
		}

		/// <summary>
		/// Aligns a part layer with the photo's contours. level_type 1 uses the eye centres, and
		/// level_type 2 uses the lips. Returns true only when a levelling step reports success or
		/// the part carries contours.
		/// </summary>
		private bool LayerToLevel(Layer layer)
		{
			// A null layer is never levelled.
			if (layer != null)
			{
				bool leveled = false;
				SPartInfo spi = layer.LayerInfo.PartInfo;
				WorkArea wa = WorkArea.Instance;
				if (spi.Contours != null && spi.Contours.Count > 0)
				{
					// Parts with contours are levelled by Level2 only when the photo has a Face
					// contour and is a front photo, yet still count as levelled.
					if (wa.WorkAreaInfo.Contours.Contains("Face") && wa.HasFrontPhoto)
					{
						layer.Level2(wa.WorkAreaInfo.Contours);
					}
					leveled = true;
				}
				else if (wa.WorkAreaInfo.Contours != null && wa.WorkAreaInfo.Contours.Count > 0)
				{
					// Take into account scale progect coordinates into base coordinates
					float ssx = (float)layer.PaintImage.Width / layer.BaseImage.Width;
					float ssy = (float)layer.PaintImage.Height / layer.BaseImage.Height;
					if (wa.WorkAreaInfo.Contours.Contains("LeftEye") && wa.WorkAreaInfo.Contours.Contains("RightEye") &&
					    (int)BindingType.Eyes == layer.LayerInfo.PartInfo.level_type)
					{
						// Copies are scaled so the work area's contours stay unchanged.
						PointF[] left_rgn_e = (PointF[])((Array)wa.WorkAreaInfo.Contours["LeftEye"]).Clone();
						PointF[] right_rgn_e = (PointF[])((Array)wa.WorkAreaInfo.Contours["RightEye"]).Clone();
						using (Matrix m = new Matrix())
						{
							m.Scale(ssx, ssy);
							m.TransformPoints(left_rgn_e);
							m.TransformPoints(right_rgn_e);
						}
						RectangleF left_prc_e = DrawHelper.GetPointsBound(left_rgn_e, 0.35f);
						RectangleF right_prc_e = DrawHelper.GetPointsBound(right_rgn_e, 0.35f);
						// Horizontal centres of both eyes and their average top edge anchor the
						// level.
						leveled = layer.Level((int)BindingType.Eyes, left_prc_e.Left + left_prc_e.Width / 2, right_prc_e.Left + right_prc_e.Width / 2, (left_prc_e.Top + right_prc_e.Top) / 2);
					}
					else if (wa.WorkAreaInfo.Contours.Contains("Lips") &&
						(int)BindingType.Lips == layer.LayerInfo.PartInfo.level_type)
					{
						PointF[] rgn_l = (PointF[])((Array)wa.WorkAreaInfo.Contours["Lips"]).Clone();
						using (Matrix m = new Matrix())
						{
							m.Scale(ssx, ssy);
							m.TransformPoints(rgn_l);
						}
						RectangleF lipsBounds = DrawHelper.GetPointsBound(rgn_l, 0.35f);
						// Lips use their left and right edges and vertical middle. Example: bounds
						// 100 to 160 wide, top 200, height 20 give Level(Lips, 100, 160, 210).
						leveled = layer.Level((int)BindingType.Lips, lipsBounds.Left, lipsBounds.Right, lipsBounds.Top + lipsBounds.Height / 2);
					}
				}
				return leveled;
			}
			return false;
		}

		/// <summary>
		/// Maps the chosen palette name to its colour through the combo's data table and sets
		/// SelectedColor, which starts a rebuild.
		/// </summary>
		private void colorCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				if (colorCombo.SelectedItem != null)
				{
					System.Data.DataTable dataTable = colorCombo.DataSource;


					if (dataTable == null)
						return;

					// Tag is set before the lookup, even if no matching row is found.
					Tag = 1;

					// Quotes are doubled so that colour names containing an apostrophe do not
					// break the filter expression.
					System.Data.DataRow[] row = dataTable.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'");

					if (row.Length > 0)
					{
						ColorConverter colorConv = new ColorConverter();
						// Converts the stored colour value into a string that ColorConverter
						// accepts.
						string itemColor = ColorHelper.RegionalColor(row[0]["makeup_color_value"].ToString());
						SelectedColor = (Color)colorConv.ConvertFrom(itemColor);
					}
				}
			}
			catch (Exception)
			{
                // On any failure only the swatch is cleared; SelectedColor keeps its value.
                colorAnimator.SelectedColor = Color.Transparent;
            }
		}

		private void removeBtn_Click(object sender, EventArgs e)
		{
			if (DesignMode) return;
			// Removes both eyelash types; the controls are reset only when removal reports
			// success.
			bool apply = OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[] {
				Makeup.ElementType.LeftEyelash,
				Makeup.ElementType.RightEyelash }), true);
			if (apply)
			{
				// Form is cleared before the colour, so the tuning change raised by the colour
				// finds no form and Update builds nothing.
				colorCombo.SelectedIndex = -1;
				this.Form = -1;
				this.SelectedColor = Color.Transparent;
				SetEnables();
			}
			// Repaints whether or not anything was removed.
			WorkArea.Instance.Invalidate();
		}

		private void applyBtn_Click(object sender, EventArgs e)
		{
			ArrayList rc = new ArrayList();
			rc.Add(Makeup.ElementType.LeftEyelash);
			rc.Add(Makeup.ElementType.RightEyelash);
			// Applies both eyelash types, then refreshes the buttons, whose state depends on the
			// makeups being edited.
			ApplyMakeup(rc);
			SetEnables();
		}

		private void showContBtn_CheckedChanged(object sender, EventArgs e)
		{
			// Shows or hides both eye contours together.
			if (this.showContBtn.Checked)
			{
				string[] relContours = { "LeftEye", "RightEye" };
				base.OnShowContours(relContours);
			}
			else
			{
				string[] relContours = { "LeftEye", "RightEye" };
				base.OnHideContours(relContours);
			}
		}


		private void workArea_ObjectRemoved(object sender, WAObjectEventArgs e)
		{
			// Keeps the checkbox in step when an outline is removed from the work area by other
			// means.
			if (e.WorkAreaObject is Outline && showContBtn.Checked)
			{
				showContBtn.Checked = false;
			}
		}

		private void formBtn_Click(object sender, EventArgs e)
		{
			// The sender's index in m_formButtons becomes the form. Repaint runs before the slow
			// rebuild.
			Form = m_formButtons.IndexOf(sender);
			Application.DoEvents();
			// Called directly because setting Form raises no tuning event.
			EyelashesSlider_TuningChanged(sender, e);
		}

		private void workArea_HarStyleLoading(object sender, EventArgs e)
		{
			// Copies the stored left eyelash colour and form into the controls, or clears them
			// when there is none.
			WorkArea wa = WorkArea.Instance;
			if (wa == null || !wa.HasFrontPhoto) return;
			MakeupCollection mups = wa.BaseLayer.Makeups;
			if (mups.ContainsForEdit(Makeup.ElementType.LeftEyelash))
			{
				Makeup mup = mups[Makeup.ElementType.LeftEyelash] as Makeup;
				SelectedColor = ColorTranslator.FromWin32(mup["Color"]);
				// Set back
				if (!SelectIndexForColor(this.colorCombo, SelectedColor))
				{
                    this.colorCombo.SelectedIndex = -1;
				}
				// Form is set after the colour, so the tuning event raised by the colour change
				// still sees the old form.
				Form = mup["Form"];
			}
			else
			{
				SelectedColor = Color.Transparent;
				Form = -1;
			}
		}

		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
            if (DesignMode) return;
            // Form is cleared before the colour, so the tuning change this raises finds no form
            // and builds nothing.
            Form = -1;
            SelectedColor = Color.Transparent;
			// Reloads the palette for the left eyelash type, filtered when filterCheck is checked,
			// before the selections are restored against it.
			LoadColorsForPalette(null, this.colorCombo, this.colorAnimator.BaseImage, Makeup.ElementType.LeftEyelash, null, filterCheck.Checked);
			RestoreSelections();
		}

		/// <summary>
		/// Copies the base layer's left eyelash colour and form into the controls without
		/// rebuilding, or clears them, and then refreshes enable states.
		/// </summary>
		private void RestoreSelections()
		{
			WorkArea wa = WorkArea.Instance;
			if (wa != null && wa.HasFrontPhoto && wa.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyelash))
			{
				MakeupCollection mups = wa.BaseLayer.Makeups;
				Makeup mup = mups[Makeup.ElementType.LeftEyelash] as Makeup;
				// Writes the field directly so that restoring does not raise TuningChanged and
				// start a rebuild with an undo entry.
				Color col = ColorTranslator.FromWin32(Convert.ToInt32(mup["Color"]));
				m_selColor = col;
				this.colorAnimator.SelectedColor = col;
				if (!SelectIndexForColor(this.colorCombo, col))
				{
					this.colorCombo.SelectedIndex = -1;
				}
				// The Form setter raises no event, so this does not rebuild either.
				this.Form = mup["Form"];
			}
			else
			{
				// If the colour changes here, TuningChanged runs but Update stops at its colour
				// check, so nothing is built.
				this.SelectedColor = Color.Transparent;
				Form = -1;
			}
			SetEnables();
		}

		private void workArea_UndoRedo(object sender, EventArgs e)
		{
			// Undo or redo can change the stored makeups, so the controls are re-read from them.
			RestoreSelections();
		}

		private void filterCheck_CheckedChanged(object sender, System.EventArgs e)
		{
            // Refills the palette with the new filter setting, then reselects the stored colour in
            // the new list.
            LoadColorsForPalette(null, this.colorCombo, this.colorAnimator.BaseImage, Makeup.ElementType.LeftEyelash, null, filterCheck.Checked);
			RestoreSelections();
			SetEnables();
            colorCombo.Invalidate();
		}

		private void colorAnimator_Click(object sender, System.EventArgs e)
		{
			// The dialog opens with the current colour and uses the localizer's texts.
			ColorPickerDlg colorDlg = new ColorPickerDlg();
            colorDlg.SelectedColor = SelectedColor;
            
			colorDlg.Localize(Localizer.Instance);

			if (DialogResult.OK == colorDlg.ShowDialog(this.FindForm()))
			{
				// The picked colour may not be a palette entry, so the palette selection is
				// cleared.
				colorCombo.SelectedIndex = -1;
				this.SelectedColor = colorDlg.SelectedColor;
                // Called directly so the rebuild also runs when the colour is unchanged (the
                // setter raises nothing then) or the slider is hidden.
                Update(true, true);
			}
		}

        private void workArea_MouseUp(object sender, MouseEventArgs e)
        {
            // Each mouse-up on the work area re-reads the selections from the base layer.
            RestoreSelections();
        }

	}
}
