/*
 * Builds a borderless form whose only content is a gradient panel filling it, holding a label that
 * InfoText reads and writes. When the form loads, the WaitDialog entry of the language file can
 * replace the designer's colours and font, provided a localizer exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Modeless "please wait" box without buttons, shown around long work. The owner shows it,
	/// pumps messages once so it paints, does the work and closes it. It does not fade in, since
	/// nothing would run the fade while the owner is busy.
	/// </summary>
	public class WaitDlg : Form
	{
		#region controls
		private GradientPanel gradientPanel;
		private SkinLabel infoLabel;
		#endregion

		private System.ComponentModel.Container components = null;

		public WaitDlg()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.gradientPanel = new GradientPanel();
			this.infoLabel = new SkinLabel();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.infoLabel);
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
			// infoLabel
			// 
			this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.infoLabel.BackColor = System.Drawing.Color.Transparent;
			this.infoLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.infoLabel.ForeColor = System.Drawing.Color.White;
			this.infoLabel.Location = new System.Drawing.Point(12, 12);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.infoLabel.Size = new System.Drawing.Size(232, 56);
			this.infoLabel.TabIndex = 0;
			this.infoLabel.Text = "Please wait...";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WaitDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(235, 230, 221);
			this.ClientSize = new System.Drawing.Size(256, 80);
			this.ControlBox = false;
			this.Controls.Add(this.gradientPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "WaitDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Please wait";
			this.Load += new System.EventHandler(this.WaitDlg_Load);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region properties
		/// <summary>
		/// The message shown in the box.
		/// </summary>
		public string InfoText
		{
			// No copy of the text is kept; the label itself holds it.
			get { return infoLabel.Text; }
			set { infoLabel.Text = value; }
		}
		#endregion

		#region events
		/// <summary>
		/// Takes the colours and font of the WaitDialog entry of the language file; a colour the
		/// file does not give keeps the designer's.
		/// </summary>
		private void WaitDlg_Load(object sender, System.EventArgs e)
		{
			Localizer localizer = Localizer.Instance;
			// Without a localizer the designer's colours and font stay.
			if (localizer == null)
			{
				return;
			}
			Color color = localizer.GetColor(XmlNodes.WaitDialog, XmlAttributes.StartColor);
			// An empty colour means the file gives none, so the designer's colour is kept.
			if (!color.IsEmpty)
			{
				gradientPanel.StartColor = color;
			}
			color = localizer.GetColor(XmlNodes.WaitDialog, XmlAttributes.EndColor);
			if (!color.IsEmpty)
			{
				// The form colour follows the panel's end colour, as in the designer values.
				BackColor = gradientPanel.EndColor = color;
			}
			color = localizer.GetTextColor(XmlNodes.WaitDialog);
			if (!color.IsEmpty)
			{
				infoLabel.ForeColor = color;
			}
			// Unlike the colours, the font is always replaced by whatever GetFont returns.
			infoLabel.Font = localizer.GetFont(XmlNodes.WaitDialog);
		}
		#endregion
	}
}
