/*
 * Shows the wizard's closing page: a picture, with the control's Text drawn centred in the band
 * above it. Localize fills both the picture and the text. The four wizard-page callbacks return 0
 * and keep no state.
 */
using System;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.ComponentModel;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Panels;
using System.Windows.Forms;


namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// Summary description for WizPrintFinish.
	/// </summary>
	public partial class WizPrintFinish : System.Windows.Forms.UserControl, IWizardPage, ILocalizable
	{
		private System.Windows.Forms.PictureBox pictureBox;

		public WizPrintFinish()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Double-buffered owner painting lets the Paint handler redraw the text without
			// flicker.
			this.SetStyle(ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
		}

		private void WizPrintFinish_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The text band spans the full width and ends at the picture box's top, for example 0
			// to 76 pixels in the designer layout.
			Rectangle rct = new Rectangle(0, 0, this.Width, pictureBox.Top);
			StringFormat fmt = new StringFormat();
			fmt.Alignment = System.Drawing.StringAlignment.Center;
			e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), rct, fmt);
		}

		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				// Invalidate forces a repaint, because the text is drawn by the Paint handler
				// rather than by a child control.
				this.Invalidate();
			}
		}

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		public void Localize(Bradanor.PrivaVio.IO.Localizer localizer)
		{
			try
			{
				// A null localizer leaves both the image and the text unchanged.
				if(localizer == null) return;
				this.pictureBox.Image = localizer.GetImage(XmlNodes.WizPrintFinishBmp);
				this.Text = localizer.GetString(XmlNodes.WizPrintFinish);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	}
}
