/*
 * Shows the progress of a long operation in a borderless, rounded window: a gradient panel holds a
 * skinned progress bar and a Cancel button. A static Instance gives other code access to the
 * latest dialog. Progress and Maximum forward to the bar and pump the message loop, so the window
 * repaints while the caller works on the UI thread. Cancel only sets a flag and closes the window,
 * so the caller has to poll CancelPressed to stop its work.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using mshtml;


namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Borderless rounded progress dialog. The caller sets Maximum and Progress and polls
	/// CancelPressed.
	/// </summary>
	public class ProgressDlg : FadeForm, Bradanor.PrivaVio.IO.ILocalizable
	{
		#region controls
		private GradientPanel gradientPanel;
		private SkinButton cancelBtn;
		private SkinProgressBar progressBar;
		#endregion
		
		#region members
		/// <summary>
		/// Set only by the Cancel button and never reset after construction.
		/// </summary>
		private bool m_bCancelPressed;
		private static ProgressDlg instance;
		private System.ComponentModel.Container components;
		#endregion

		#region constructor & destructor
		public ProgressDlg()
		{
			InitializeComponent();
			
			// Instance refers to the most recently constructed dialog; Dispose sets it back to
			// null.
			instance = this;
			m_bCancelPressed = false;
		}
		
		public static ProgressDlg Instance
		{
			get{ return instance; }
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			instance = null;
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressDlg));
			this.gradientPanel = new GradientPanel();
			this.progressBar = new SkinProgressBar();
			this.cancelBtn = new SkinButton();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.progressBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.progressBar);
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.CornerRadius = 10;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(235, 230, 221);
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Render;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(256, 80);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(149, 52, 63);
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.BackColor = System.Drawing.Color.Transparent;
			this.progressBar.ForeColor = System.Drawing.SystemColors.Control;
			this.progressBar.Location = new System.Drawing.Point(8, 12);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(240, 28);
			this.progressBar.TabIndex = 4;
			this.progressBar.Value = 0;
			// 
			// cancelBtn
			// 
			this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelBtn.ForeColor = System.Drawing.Color.White;
			this.cancelBtn.Location = new System.Drawing.Point(31, 46);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.Size = new System.Drawing.Size(192, 28);
			this.cancelBtn.TabIndex = 3;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.cancelBtn.UseVisualStyleBackColor = false;
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			// 
			// ProgressDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(256, 80);
			this.ControlBox = false;
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ProgressDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Processing progress";
			this.Load += new System.EventHandler(this.ProgressDlg_Load);
			this.Resize += new System.EventHandler(this.ProgressDlg_Resize);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.progressBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region events
		private void ProgressDlg_Load(object sender, System.EventArgs e)
		{
			// Skins, text and colors from the localizer replace the designer values. A null
			// localizer leaves the designer values in place.
			Localize(Localizer.Instance);
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			// The flag is set before Close, so CancelPressed already reads true once the dialog
			// has closed.
			m_bCancelPressed = true;

			Close();
		}

		private void ProgressDlg_Resize(object sender, System.EventArgs e)
		{
			// Radius 10 matches the panel's CornerRadius. The region has a fixed size, so it is
			// rebuilt on every resize.
			IntPtr hrgn = NativeMethods.CreateRoundRectRgn(0, 0, this.Width, this.Height, 10, 10);
			this.Region = Region.FromHrgn(hrgn);
			this.Region.ReleaseHrgn(hrgn);
		}
		#endregion

		#region properties
		public int Progress
		{
			get{ return progressBar.Value; }
			set { 
				progressBar.Value = value;
				// Pumps pending messages so the bar repaints and a Cancel click is handled before
				// the setter returns.
				System.Windows.Forms.Application.DoEvents();
			}
		}
		public int Maximum
		{
			get{ return progressBar.Maximum; }
			set { 
				progressBar.Maximum = value; 
				// The message loop is pumped here for the same reason as in Progress.
				System.Windows.Forms.Application.DoEvents();
			}
		}
		public bool CancelPressed
		{
			get{ return m_bCancelPressed; }
		}
		#endregion

		#region ILocalizable Members
		public void Localize(Localizer localizer)
		{
			// No exception is caught here, so a failing lookup propagates out of the Load handler.
			if(localizer == null)
				return;

			this.cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.CANCEL_BTN);
			this.cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.CANCEL_BTN, XmlAttributes.ACTIVE_ATTR);
			this.cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.CANCEL_BTN, XmlAttributes.PRESSED_ATTR);
			this.cancelBtn.Text = localizer.GetString(XmlNodes.CANCEL_BTN);
			
			this.gradientPanel.StartColor = localizer.GetColor(XmlNodes.WIN_COLORS, XmlAttributes.PROGRESS_DLG_COLOR1);
			// The form background takes the gradient's end color, so any area the panel leaves
			// uncovered matches the bottom of the vertical gradient.
			this.BackColor = this.gradientPanel.EndColor = localizer.GetColor(XmlNodes.WIN_COLORS, XmlAttributes.PROGRESS_DLG_COLOR2);
		}
		#endregion
	}
}
