/*
 * Provides a skinned rotation panel with three settings. The upper group picks a direction, the
 * lower group picks a fixed 90, 180 or 270 angle or a free angle from the spin edit, and a
 * checkbox picks all layers. When a choice becomes checked while the panel is visible, the base
 * tuning notification is raised, and callers then read LeftDirection, AllItems and Angle. Hiding
 * the panel resets the angle choice to free at zero, and the close button raises CloseBtnPush.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	public class RotatorSlider : Slider, ILocalizable
	{
		private GradientPanel gradientDown;
		private SkinSpinEdit degreeSpin;
		private SkinRadioButton btn90;
		private SkinRadioButton btn180;
		private SkinRadioButton btn270;
		private GradientPanel gradientUp;
		private SkinRadioButton leftBtn;
		private SkinRadioButton rightBtn;
		private SkinRadioButton freeBtn;
		private SkinCheckbox allCheckBox;
		private GradientPanel gradientPanel;
		private SkinButton closeBtn;

		private System.ComponentModel.IContainer components;

		public RotatorSlider() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RotatorSlider));
			this.gradientDown = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.freeBtn = new Bradanor.PrivaVio.Gui.SkinRadioButton();
			this.btn270 = new Bradanor.PrivaVio.Gui.SkinRadioButton();
			this.btn180 = new Bradanor.PrivaVio.Gui.SkinRadioButton();
			this.btn90 = new Bradanor.PrivaVio.Gui.SkinRadioButton();
			this.degreeSpin = new Bradanor.PrivaVio.Gui.SkinSpinEdit();
			this.gradientUp = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.leftBtn = new Bradanor.PrivaVio.Gui.SkinRadioButton();
			this.rightBtn = new Bradanor.PrivaVio.Gui.SkinRadioButton();
			this.allCheckBox = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.gradientDown.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.freeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btn270)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btn180)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btn90)).BeginInit();
			this.gradientUp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.leftBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rightBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.allCheckBox)).BeginInit();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientDown
			// 
			this.gradientDown.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gradientDown.BackColor = System.Drawing.Color.Transparent;
			this.gradientDown.Caption = null;
			this.gradientDown.Controls.Add(this.freeBtn);
			this.gradientDown.Controls.Add(this.btn270);
			this.gradientDown.Controls.Add(this.btn180);
			this.gradientDown.Controls.Add(this.btn90);
			this.gradientDown.Controls.Add(this.degreeSpin);
			this.gradientDown.CornerRadius = 10;
			this.gradientDown.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientDown.HorizontalScroll = false;
			this.gradientDown.InnerShadow = false;
			this.gradientDown.Location = new System.Drawing.Point(8, 71);
			this.gradientDown.Name = "gradientDown";
			this.gradientDown.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
			this.gradientDown.ShowShadow = false;
			this.gradientDown.Size = new System.Drawing.Size(184, 80);
			this.gradientDown.TabIndex = 42;
			this.gradientDown.VerticalScroll = false;
			// 
			// freeBtn
			// 
			this.freeBtn.BackColor = System.Drawing.Color.Transparent;
			this.freeBtn.Checked = true;
			this.freeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.freeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.freeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.freeBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.freeBtn.Location = new System.Drawing.Point(8, 48);
			this.freeBtn.Name = "freeBtn";
			this.freeBtn.Size = new System.Drawing.Size(67, 24);
			this.freeBtn.TabIndex = 47;
			this.freeBtn.TabStop = true;
			this.freeBtn.Text = "Free";
			this.freeBtn.UseVisualStyleBackColor = false;
			this.freeBtn.CheckedChanged += new System.EventHandler(this.freeBtn_CheckedChanged);
			// 
			// btn270
			// 
			this.btn270.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn270.BackColor = System.Drawing.Color.Transparent;
			this.btn270.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn270.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn270.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btn270.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.btn270.Location = new System.Drawing.Point(120, 8);
			this.btn270.Name = "btn270";
			this.btn270.Size = new System.Drawing.Size(56, 24);
			this.btn270.TabIndex = 46;
			this.btn270.Text = "270";
			this.btn270.UseVisualStyleBackColor = false;
			this.btn270.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// btn180
			// 
			this.btn180.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn180.BackColor = System.Drawing.Color.Transparent;
			this.btn180.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn180.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn180.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btn180.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.btn180.Location = new System.Drawing.Point(64, 8);
			this.btn180.Name = "btn180";
			this.btn180.Size = new System.Drawing.Size(56, 24);
			this.btn180.TabIndex = 45;
			this.btn180.Text = "180";
			this.btn180.UseVisualStyleBackColor = false;
			this.btn180.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// btn90
			// 
			this.btn90.BackColor = System.Drawing.Color.Transparent;
			this.btn90.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btn90.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn90.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.btn90.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.btn90.Location = new System.Drawing.Point(8, 8);
			this.btn90.Name = "btn90";
			this.btn90.Size = new System.Drawing.Size(48, 24);
			this.btn90.TabIndex = 44;
			this.btn90.Text = "90";
			this.btn90.UseVisualStyleBackColor = false;
			this.btn90.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// degreeSpin
			// 
			this.degreeSpin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right)));
			this.degreeSpin.BackColor = System.Drawing.Color.Transparent;
			this.degreeSpin.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.degreeSpin.Location = new System.Drawing.Point(104, 40);
			this.degreeSpin.MaxValue = 10000;
			this.degreeSpin.MinValue = -10000;
			this.degreeSpin.Name = "degreeSpin";
			this.degreeSpin.Size = new System.Drawing.Size(72, 24);
			this.degreeSpin.TabIndex = 43;
			this.degreeSpin.Value = 0;
			this.degreeSpin.ValueChanged += new Bradanor.PrivaVio.Gui.SkinSpinEdit.ValueChangedHandler(this.freeBtn_CheckedChanged);
			// 
			// gradientUp
			// 
			this.gradientUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.gradientUp.BackColor = System.Drawing.Color.Transparent;
			this.gradientUp.Caption = null;
			this.gradientUp.Controls.Add(this.leftBtn);
			this.gradientUp.Controls.Add(this.rightBtn);
			this.gradientUp.CornerRadius = 10;
			this.gradientUp.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientUp.HorizontalScroll = false;
			this.gradientUp.InnerShadow = false;
			this.gradientUp.Location = new System.Drawing.Point(8, 6);
			this.gradientUp.Name = "gradientUp";
			this.gradientUp.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
			this.gradientUp.ShowShadow = false;
			this.gradientUp.Size = new System.Drawing.Size(184, 64);
			this.gradientUp.TabIndex = 43;
			this.gradientUp.VerticalScroll = false;
			// 
			// leftBtn
			// 
			this.leftBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.leftBtn.BackColor = System.Drawing.Color.Transparent;
			this.leftBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.leftBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.leftBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.leftBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.leftBtn.Location = new System.Drawing.Point(8, 32);
			this.leftBtn.Name = "leftBtn";
			this.leftBtn.Size = new System.Drawing.Size(112, 24);
			this.leftBtn.TabIndex = 45;
			this.leftBtn.Text = "Left";
			this.leftBtn.UseVisualStyleBackColor = false;
			this.leftBtn.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// rightBtn
			// 
			this.rightBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.rightBtn.BackColor = System.Drawing.Color.Transparent;
			this.rightBtn.Checked = true;
			this.rightBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rightBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.rightBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.rightBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.rightBtn.Location = new System.Drawing.Point(8, 8);
			this.rightBtn.Name = "rightBtn";
			this.rightBtn.Size = new System.Drawing.Size(112, 24);
			this.rightBtn.TabIndex = 44;
			this.rightBtn.TabStop = true;
			this.rightBtn.Text = "Right";
			this.rightBtn.UseVisualStyleBackColor = false;
			this.rightBtn.CheckedChanged += new System.EventHandler(this.rightBtn_CheckedChanged);
			// 
			// allCheckBox
			// 
			this.allCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.allCheckBox.BackColor = System.Drawing.Color.Transparent;
			this.allCheckBox.Checked = true;
			this.allCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.allCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.allCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.allCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.allCheckBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.allCheckBox.Location = new System.Drawing.Point(8, 160);
			this.allCheckBox.Name = "allCheckBox";
			this.allCheckBox.Size = new System.Drawing.Size(176, 24);
			this.allCheckBox.TabIndex = 44;
			this.allCheckBox.Text = "All layers";
			this.allCheckBox.UseVisualStyleBackColor = false;
			// 
			// gradientPanel
			// 
			this.gradientPanel.BackColor = System.Drawing.Color.White;
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.allCheckBox);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.Controls.Add(this.gradientUp);
			this.gradientPanel.Controls.Add(this.gradientDown);
			this.gradientPanel.CornerRadius = 12;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = true;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.External;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(200, 226);
			this.gradientPanel.StartColor = System.Drawing.Color.Yellow;
			this.gradientPanel.TabIndex = 49;
			this.gradientPanel.VerticalScroll = false;
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.closeBtn.ForeColor = System.Drawing.Color.White;
			this.closeBtn.Location = new System.Drawing.Point(4, 184);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.ShowPushing = true;
			this.closeBtn.Size = new System.Drawing.Size(192, 28);
			this.closeBtn.TabIndex = 50;
			this.closeBtn.Text = "Close";
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			// 
			// RotatorSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.gradientPanel);
			this.Name = "RotatorSlider";
			this.Size = new System.Drawing.Size(200, 226);
			this.VisibleChanged += new System.EventHandler(this.RotatorSlider_VisibleChanged);
			this.gradientDown.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.freeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn270)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn180)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btn90)).EndInit();
			this.gradientUp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.leftBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rightBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.allCheckBox)).EndInit();
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			this.ResumeLayout(false);
		}

		#region ILocalizable Members

		/// <summary>
		/// Returns without change on a null localizer; otherwise replaces the designer skins,
		/// captions, gradient colors and close-button tooltip with values from the localizer.
		/// </summary>
		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
		{
			if(localizer == null)
				return;

			degreeSpin.upBtn.NormalSkin = localizer.GetImage(XmlNodes.UpSpinBtn);
			degreeSpin.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.UpSpinBtn, XmlAttributes.ActiveSkin);
			degreeSpin.upBtn.PressedSkin = localizer.GetImage(XmlNodes.UpSpinBtn, XmlAttributes.PressedSkin);

			degreeSpin.downBtn.NormalSkin = localizer.GetImage(XmlNodes.DownSpinBtn);
			degreeSpin.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.DownSpinBtn, XmlAttributes.ActiveSkin);
			degreeSpin.downBtn.PressedSkin = localizer.GetImage(XmlNodes.DownSpinBtn, XmlAttributes.PressedSkin);

			rightBtn.Text = localizer.GetString(XmlNodes.TuningRightBtn);
			leftBtn.Text = localizer.GetString(XmlNodes.TuningLeftBtn);
			freeBtn.Text = localizer.GetString(XmlNodes.TuningFreeBtn);
			allCheckBox.Text = localizer.GetString(XmlNodes.TuningAllItemsBtn);

			gradientPanel.StartColor = localizer.GetColor(XmlNodes.RotatorSliderNode, XmlAttributes.BackColorStart);
			gradientPanel.EndColor = localizer.GetColor(XmlNodes.RotatorSliderNode, XmlAttributes.BackColorEnd);

			closeBtn.NormalSkin = localizer.GetImage(XmlNodes.CloseToolBtn);
			closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.CloseToolBtn, XmlAttributes.ActiveSkin);
			closeBtn.PressedSkin = localizer.GetImage(XmlNodes.CloseToolBtn, XmlAttributes.PressedSkin);
			closeBtn.Text = localizer.GetString(XmlNodes.CloseToolBtn);
			toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.CloseToolBtn));
		}

		#endregion

		#region RotatorSlider

		private void rightBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			// Shared by the direction and fixed-angle buttons. Unchecking a radio button also
			// raises CheckedChanged, so only the newly checked button notifies, which gives one
			// notification per switch.
			if(Visible && ((RadioButton)sender).Checked)
				OnTuningChanged(new System.EventArgs());
		}

		/// <summary>
		/// Also handles the spin edit's ValueChanged, so editing the degrees notifies while free
		/// mode is on; the spin edit is enabled only in free mode.
		/// </summary>
		private void freeBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			degreeSpin.Enabled = freeBtn.Checked;

			if(Visible && freeBtn.Checked)
				OnTuningChanged(new System.EventArgs());
		}

		private void RotatorSlider_VisibleChanged(object sender, System.EventArgs e)
		{
			// The reset runs only while hidden, so the Visible checks in the handlers keep these
			// changes silent; direction and the layers checkbox keep their values.
			if(!Visible)
			{
				btn90.Checked = false;
				btn180.Checked = false;
				btn270.Checked = false;
				freeBtn.Checked = true;
				degreeSpin.Value = 0;
			}
		}

		private event System.EventHandler CloseBtnEvent;
		public event System.EventHandler CloseBtnPush
		{
			add { CloseBtnEvent += value; }
			remove { CloseBtnEvent -= value; }
		}

		public void OnCloseBtnPush()
		{
			// The sender is passed as null.
			if (CloseBtnEvent != null)
				CloseBtnEvent(null, new System.EventArgs());
		}

		private void closeBtn_Click(object sender, System.EventArgs e)
		{
			OnCloseBtnPush();
		}

		#endregion

		#region Свойства

		public bool LeftDirection
		{
			get { return leftBtn.Checked; }
		}

		public bool AllItems
		{
			get { return allCheckBox.Checked; }
		}

		public float Angle
		{
			get
			{
				// Fixed buttons take priority over the spin edit: with 180 checked the result is
				// 180; in free mode a spin value of 45 gives 45, anywhere from -10000 to 10000.
				if (btn90.Checked)
					return 90f;
				else if(btn180.Checked)
					return 180f;
				else if (btn270.Checked)
					return 270f;
				else
					return Convert.ToSingle(degreeSpin.Value);
			}
		}

		#endregion

	}
}
