using Bradanor.PrivaVio;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
namespace Bradanor.PrivaVio.Tools
{
	public partial class FilterDlg : Bradanor.PrivaVio.Gui.FadeForm, ILocalizable
	{
		private Bradanor.PrivaVio.Gui.GradientPanel gradientPanel;
		private Bradanor.PrivaVio.Gui.SkinButton cancelBtn;
		private Bradanor.PrivaVio.Gui.SkinLabel captionLabel;
		private Bradanor.PrivaVio.Gui.SkinButton closeBtn;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo6;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo5;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo3;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo4;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo2;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo1;
		private Bradanor.PrivaVio.Gui.CheckComboBox combo7;
		private Bradanor.PrivaVio.Gui.SkinCheckbox colorTypeCheck;
		private Bradanor.PrivaVio.Gui.CheckComboBox colorTypeCombo;
		private Bradanor.PrivaVio.Gui.SkinCheckbox paramsCheck;

		private System.ComponentModel.Container components = null;

		#region Desing code
		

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		 private void InitializeComponent() 
		{ 
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDlg));
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.paramsCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.colorTypeCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.colorTypeCombo = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.combo7 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.combo1 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.captionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.combo6 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.combo5 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.combo3 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.combo4 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.combo2 = new Bradanor.PrivaVio.Gui.CheckComboBox();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.paramsCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeCheck)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.combo2)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.paramsCheck);
			this.gradientPanel.Controls.Add(this.colorTypeCheck);
			this.gradientPanel.Controls.Add(this.colorTypeCombo);
			this.gradientPanel.Controls.Add(this.combo7);
			this.gradientPanel.Controls.Add(this.combo1);
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.captionLabel);
			this.gradientPanel.Controls.Add(this.closeBtn);
			this.gradientPanel.Controls.Add(this.combo6);
			this.gradientPanel.Controls.Add(this.combo5);
			this.gradientPanel.Controls.Add(this.combo3);
			this.gradientPanel.Controls.Add(this.combo4);
			this.gradientPanel.Controls.Add(this.combo2);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(230)))), ((int)(((byte)(221)))));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.BottomRight;
			this.gradientPanel.ShowLineBorder = false;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(208, 392);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(149)))), ((int)(((byte)(52)))), ((int)(((byte)(63)))));
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// paramsCheck
			// 
			this.paramsCheck.BackColor = System.Drawing.Color.Transparent;
			this.paramsCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.paramsCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.paramsCheck.Location = new System.Drawing.Point(16, 32);
			this.paramsCheck.Name = "paramsCheck";
			this.paramsCheck.Size = new System.Drawing.Size(176, 24);
			this.paramsCheck.TabIndex = 1;
			this.paramsCheck.Text = "Filter by parameters:";
			this.paramsCheck.UseVisualStyleBackColor = false;
			// 
			// colorTypeCheck
			// 
			this.colorTypeCheck.BackColor = System.Drawing.Color.Transparent;
			this.colorTypeCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorTypeCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.colorTypeCheck.Location = new System.Drawing.Point(16, 296);
			this.colorTypeCheck.Name = "colorTypeCheck";
			this.colorTypeCheck.Size = new System.Drawing.Size(176, 24);
			this.colorTypeCheck.TabIndex = 9;
			this.colorTypeCheck.Text = "Filter by color type";
			this.colorTypeCheck.UseVisualStyleBackColor = false;
			this.colorTypeCheck.CheckedChanged += new System.EventHandler(this.colorTypeCheck_CheckedChanged);
			// 
			// colorTypeCombo
			// 
			this.colorTypeCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.colorTypeCombo.BitwiseValue64 = 0;
			this.colorTypeCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.colorTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorTypeCombo.Enabled = false;
			this.colorTypeCombo.EndColor = System.Drawing.Color.White;
			this.colorTypeCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorTypeCombo.ExpandButtonNormal")));
			this.colorTypeCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.colorTypeCombo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.colorTypeCombo.ItemHeight = 17;
			this.colorTypeCombo.Location = new System.Drawing.Point(16, 320);
			this.colorTypeCombo.Name = "colorTypeCombo";
			this.colorTypeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorTypeCombo.Size = new System.Drawing.Size(182, 23);
			this.colorTypeCombo.TabIndex = 10;
			this.colorTypeCombo.DropUp += new System.EventHandler(this.colorTypeCombo_DropUp);
			// 
			// combo7
			// 
			this.combo7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo7.BitwiseValue64 = 0;
			this.combo7.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo7.EndColor = System.Drawing.Color.White;
			this.combo7.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo7.ExpandButtonNormal")));
			this.combo7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo7.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo7.ItemHeight = 17;
			this.combo7.Location = new System.Drawing.Point(16, 256);
			this.combo7.Name = "combo7";
			this.combo7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo7.Size = new System.Drawing.Size(182, 23);
			this.combo7.TabIndex = 8;
			this.combo7.Visible = false;
			this.combo7.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// combo1
			// 
			this.combo1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo1.BitwiseValue64 = 0;
			this.combo1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo1.EndColor = System.Drawing.Color.White;
			this.combo1.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo1.ExpandButtonNormal")));
			this.combo1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo1.ItemHeight = 17;
			this.combo1.Location = new System.Drawing.Point(16, 64);
			this.combo1.Name = "combo1";
			this.combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo1.Size = new System.Drawing.Size(182, 23);
			this.combo1.TabIndex = 2;
			this.combo1.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.White;
			this.cancelBtn.Location = new System.Drawing.Point(8, 360);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.Size = new System.Drawing.Size(192, 28);
			this.cancelBtn.TabIndex = 9;
			this.cancelBtn.Text = "Close";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.cancelBtn.UseVisualStyleBackColor = false;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// captionLabel
			// 
			this.captionLabel.BackColor = System.Drawing.Color.Transparent;
			this.captionLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.captionLabel.ForeColor = System.Drawing.Color.White;
			this.captionLabel.Location = new System.Drawing.Point(12, 7);
			this.captionLabel.Name = "captionLabel";
			this.captionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.captionLabel.Size = new System.Drawing.Size(164, 16);
			this.captionLabel.TabIndex = 20;
			this.captionLabel.Text = "Filter styles";
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.closeBtn.Location = new System.Drawing.Point(176, 3);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 19;
			this.closeBtn.TabStop = false;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
			this.closeBtn.UseVisualStyleBackColor = false;
			this.closeBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// combo6
			// 
			this.combo6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo6.BitwiseValue64 = 0;
			this.combo6.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo6.EndColor = System.Drawing.Color.White;
			this.combo6.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo6.ExpandButtonNormal")));
			this.combo6.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo6.ItemHeight = 17;
			this.combo6.Location = new System.Drawing.Point(16, 224);
			this.combo6.Name = "combo6";
			this.combo6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo6.Size = new System.Drawing.Size(182, 23);
			this.combo6.TabIndex = 7;
			this.combo6.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// combo5
			// 
			this.combo5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo5.BitwiseValue64 = 0;
			this.combo5.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo5.EndColor = System.Drawing.Color.White;
			this.combo5.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo5.ExpandButtonNormal")));
			this.combo5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo5.ItemHeight = 17;
			this.combo5.Location = new System.Drawing.Point(16, 192);
			this.combo5.Name = "combo5";
			this.combo5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo5.Size = new System.Drawing.Size(182, 23);
			this.combo5.TabIndex = 6;
			this.combo5.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// combo3
			// 
			this.combo3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo3.BitwiseValue64 = 0;
			this.combo3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo3.EndColor = System.Drawing.Color.White;
			this.combo3.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo3.ExpandButtonNormal")));
			this.combo3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo3.ItemHeight = 17;
			this.combo3.Location = new System.Drawing.Point(16, 128);
			this.combo3.Name = "combo3";
			this.combo3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo3.Size = new System.Drawing.Size(182, 23);
			this.combo3.TabIndex = 4;
			this.combo3.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// combo4
			// 
			this.combo4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo4.BitwiseValue64 = 0;
			this.combo4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo4.EndColor = System.Drawing.Color.White;
			this.combo4.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo4.ExpandButtonNormal")));
			this.combo4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo4.ItemHeight = 17;
			this.combo4.Location = new System.Drawing.Point(16, 160);
			this.combo4.Name = "combo4";
			this.combo4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo4.Size = new System.Drawing.Size(182, 23);
			this.combo4.TabIndex = 5;
			this.combo4.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// combo2
			// 
			this.combo2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.combo2.BitwiseValue64 = 0;
			this.combo2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.combo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.combo2.EndColor = System.Drawing.Color.White;
			this.combo2.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("combo2.ExpandButtonNormal")));
			this.combo2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.combo2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.combo2.ItemHeight = 17;
			this.combo2.Location = new System.Drawing.Point(16, 96);
			this.combo2.Name = "combo2";
			this.combo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.combo2.Size = new System.Drawing.Size(182, 23);
			this.combo2.TabIndex = 3;
			this.combo2.DropUp += new System.EventHandler(this.combo_DropUp);
			// 
			// FilterDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(208, 392);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FilterDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FilterDlg";
			this.Load += new System.EventHandler(this.StylesFilterDlg_Load);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.paramsCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeCheck)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.captionLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.combo2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
