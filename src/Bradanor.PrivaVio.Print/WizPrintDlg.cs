/*
 * Switches the print wizard between its start page and its options page. It brings one page to the
 * front of animationPanel and enables or disables the Previous and Next buttons to match.
 */
using System;
using System.Resources;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Panels;

namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// Summary description for WizPrintDlg.
	/// </summary>
	public partial class WizPrintDlg : FadeForm
	{
		public WizPrintDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		private void nextBtn_Click(object sender, EventArgs e)
		{
			// BringToFront moves a control to index 0, so Controls[0] is the page currently shown.
			if(this.animationPanel.Controls[0].Equals(this.wizStartPage))
			{
				this.wizOptions.BringToFront();
				this.prevBtn.Enabled = true;
				this.nextBtn.Enabled = false;
			}
		}

		private void prevBtn_Click(object sender, EventArgs e)
		{
			// After this branch brings wizStartPage forward, the second test also matches. The
			// buttons therefore end with Previous disabled and Next enabled.
			if(this.animationPanel.Controls[0].Equals(this.wizOptions))
			{
				this.wizStartPage.BringToFront();
				this.prevBtn.Enabled = true;
				this.nextBtn.Enabled = false;
			}
			if(this.animationPanel.Controls[0].Equals(this.wizStartPage))
			{
				this.wizStartPage.BringToFront();
				this.prevBtn.Enabled = false;
				this.nextBtn.Enabled = true;
			}

		}

	}
}
