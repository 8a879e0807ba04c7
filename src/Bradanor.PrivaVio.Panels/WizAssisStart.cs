/*
 * Shows the assistant's opening page: a header label, a picture, and the control's Text, which
 * OnPaint draws in the band below the header. Localize sets all three from a Localizer. Setting
 * Text invalidates the control, so the drawn text follows any change. Every wizard callback does
 * nothing and returns 0.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Panels
{
	#region WizAssisStart
	public class WizAssisStart : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.Windows.Forms.Label headerLabel;
		private System.ComponentModel.Container components = null;
		#region Constructor/Destructor

		public WizAssisStart()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
			UpdateStyles();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.headerLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.Location = new System.Drawing.Point(0, 256);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(224, 176);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 7;
			this.pictureBox.TabStop = false;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(224, 69);
			this.headerLabel.TabIndex = 0;
			this.headerLabel.Text = "Click on Welcome to Wizard for Wizard to start.";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizAssisStart
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.headerLabel);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.Name = "WizAssisStart";
			this.Size = new System.Drawing.Size(224, 544);
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable
		public void Localize(Localizer localizer)
		{			
			try
			{
				if (localizer == null)
					return;

				pictureBox.Image = localizer.GetImage(XmlNodes.WizStartPbImage);					
				headerLabel.Text = localizer.GetString(XmlNodes.WizStartHeaderLabel);
				// This assignment goes through the Text override below, which invalidates the
				// control so OnPaint draws the new string.
				Text = localizer.GetString(XmlNodes.WizStartText);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region IWizardPage
		public int OnWizardNext(IWizardSheet wizSheet)
		{	
			return 0;
		}
	
		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}
	
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}
	
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}
		
		#endregion

		#region Methods
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			// A null Text skips drawing entirely.
			if (Text != null)
			{
				// With the designer layout, headerLabel.Bottom is 69, pictureBox.Top is 256 and
				// headerLabel.Top is 0. The rectangle therefore starts at y=69 with height 256 and
				// spans the whole control width.
				Rectangle r = new Rectangle(0, headerLabel.Bottom, Width, pictureBox.Top - headerLabel.Top);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				// Uses the control's own Font and ForeColor, so the text is centered horizontally
				// and wraps within the rectangle's width.
				e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), r, format);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// UserControl hides Text from the designer by default, and this attribute makes it visible
		/// there again.
		/// </summary>
		[BrowsableAttribute(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// The text has no child control to show it and is only painted in OnPaint, so a
				// repaint must be requested after every change.
				Invalidate();
			}
		}
		#endregion
	}
	#endregion
}
