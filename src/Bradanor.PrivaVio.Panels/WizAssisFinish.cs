/*
 * Serves as the last wizard page: it shows a localized image and draws the page's Text centered in
 * the band above that image. Going back reads the sex page's IsPredefined flag to choose which
 * earlier page the sheet returns to. Next, Finish and activation do no work.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for WizAssisFinish.
	/// </summary>
	public class WizAssisFinish : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private System.Windows.Forms.PictureBox pictureBox;
		private System.ComponentModel.Container components = null;

		public WizAssisFinish()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The Paint handler draws the text itself, so these styles give flicker-free painting;
			// UpdateStyles applies them.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			UpdateStyles();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.pictureBox.Location = new System.Drawing.Point(16, 104);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(168, 224);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// WizAssisFinish
			// 
			this.BackColor = Color.FromArgb(172,224,241);
			this.Controls.Add(this.pictureBox);
			this.Name = "WizAssisFinish";
			this.Size = new System.Drawing.Size(200, 352);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.WizAssisFinish_Paint);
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

				// A null localizer returns early and leaves the image and text unchanged.
				pictureBox.Image = localizer.GetImage(XmlNodes.HMBUTTON);
				Text = localizer.GetString(XmlNodes.ST_INFORMATION);
			}
			catch(Exception exc)
			{
				throw exc;
			}
		}
		#endregion

		#region Layout

		private void WizAssisFinish_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The band runs the full width, from the top down to the picture box's top edge. With
			// the designer layout that is 200 by 104.
			Rectangle rect = new Rectangle(0, 0, Width, pictureBox.Top);
			
			StringFormat stringFormat = new StringFormat();
			stringFormat.Alignment = StringAlignment.Center;

			// Only horizontal centering is set, so the text starts at the top of the band and
			// wraps within its width.
			e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), rect, stringFormat);
		}

		#endregion

		#region IWizardPage

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			// Back skips intermediate pages: PredefinedPage if the sex page reports IsPredefined,
			// otherwise GlassesPage.
			WizAssisSex page = wizSheet.Pages[(int)AssistantPages.SexPage] as WizAssisSex;

			// Set next page
			if(page.IsPredefined == true)
				wizSheet.NextActivePage= (int)AssistantPages.PredefinedPage;
			else
				wizSheet.NextActivePage = (int)AssistantPages.GlassesPage;

			return 0;
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}

		[System.ComponentModel.Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// The text is painted by this control's own Paint handler, so every change has to
				// force a repaint.
				Invalidate();
			}
		}
		#endregion
	}
}
