using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Print
{
	partial class WizPrintDlg
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent ()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizPrintDlg));
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.finishBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.nextBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.prevBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.animationPanel = new Bradanor.PrivaVio.Gui.AnimationPanel();
			this.wizStartPage = new WizPrintStartPage();
			this.wizOptions = new WizPrintOptionsPage();
			this.gradientPanel.SuspendLayout();
			this.animationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.finishBtn);
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.nextBtn);
			this.gradientPanel.Controls.Add(this.prevBtn);
			this.gradientPanel.Controls.Add(this.animationPanel);
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(546, 399);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.gradientPanel.TabIndex = 1;
			// 
			// finishBtn
			// 
			this.finishBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.finishBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.finishBtn.Location = new System.Drawing.Point(205, 363);
			this.finishBtn.LockResize = false;
			this.finishBtn.Name = "finishBtn";
			this.finishBtn.ShowShadow = false;
			this.finishBtn.TabIndex = 4;
			this.finishBtn.Text = "Finish";
			this.finishBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.finishBtn.Visible = false;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point(464, 363);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			// 
			// nextBtn
			// 
			this.nextBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.Location = new System.Drawing.Point(368, 363);
			this.nextBtn.LockResize = false;
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.ShowShadow = false;
			this.nextBtn.TabIndex = 2;
			this.nextBtn.Text = "Next";
			this.nextBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			// 
			// prevBtn
			// 
			this.prevBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.prevBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prevBtn.Enabled = false;
			this.prevBtn.Location = new System.Drawing.Point(288, 363);
			this.prevBtn.LockResize = false;
			this.prevBtn.Name = "prevBtn";
			this.prevBtn.ShowShadow = false;
			this.prevBtn.TabIndex = 1;
			this.prevBtn.Text = "Previous";
			this.prevBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.prevBtn.Click += new System.EventHandler(this.prevBtn_Click);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.animationPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(224)))), ((int)(((byte)(241)))));
			this.animationPanel.Controls.Add(this.wizStartPage);
			this.animationPanel.Controls.Add(this.wizOptions);
			this.animationPanel.Location = new System.Drawing.Point(0, 0);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(546, 352);
			this.animationPanel.TabIndex = 0;
			// 
			// wizStartPage
			// 
			this.wizStartPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizStartPage.Location = new System.Drawing.Point(0, 0);
			this.wizStartPage.Name = "wizStartPage";
			this.wizStartPage.Size = new System.Drawing.Size(546, 352);
			this.wizStartPage.TabIndex = 2;
			// 
			// wizOptions
			// 
			this.wizOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizOptions.Location = new System.Drawing.Point(0, 0);
			this.wizOptions.Name = "wizOptions";
			this.wizOptions.Size = new System.Drawing.Size(546, 352);
			this.wizOptions.TabIndex = 1;
			// 
			// WizPrintDlg
			// 
			this.AcceptButton = this.finishBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelBtn;
			this.ClientSize = new System.Drawing.Size(546, 399);
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizPrintDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print wizard";
			this.gradientPanel.ResumeLayout(false);
			this.animationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private GradientPanel gradientPanel;
		private SkinButton finishBtn;
		private SkinButton cancelBtn;
		private SkinButton nextBtn;
		private SkinButton prevBtn;
		private AnimationPanel animationPanel;
		private WizPrintOptionsPage wizOptions;
		private WizPrintStartPage wizStartPage;
	}
}
