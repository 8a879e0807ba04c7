/*
 * A fixed page of four controls that the constructor lays out through InitializeComponent, with
 * placeholder label texts and an empty picture box until Localize gives the real texts and
 * picture. The wizard callbacks change nothing and return 0.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

#endregion

namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// The first print page (page 8 of the main window, the Print button's page; the start page of
	/// PrintWizard and WizPrintDlg): a title, a line on what can be printed, a picture and a line
	/// that leads on to the options page, like WizPrintFinish. It keeps no state: Next goes on.
	/// </summary>
	public class WizPrintStartPage : TransparentControl, ILocalizable, IWizardPage
	{
		private System.ComponentModel.IContainer components = null;

		private SkinLabel titleLabel;
		private SkinLabel headerLabel;
		private PictureBox pictureBox;
		private SkinLabel continueLabel;

		public WizPrintStartPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.titleLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.continueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.titleLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.continueLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.titleLabel.BackColor = System.Drawing.Color.Transparent;
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.titleLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.titleLabel.Location = new System.Drawing.Point(0, 3);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.titleLabel.Size = new System.Drawing.Size(224, 20);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Print";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.headerLabel.Location = new System.Drawing.Point(6, 28);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.headerLabel.Size = new System.Drawing.Size(212, 64);
			this.headerLabel.TabIndex = 1;
			this.headerLabel.Text = "Header";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point(32, 100);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(160, 224);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 2;
			this.pictureBox.TabStop = false;
			// 
			// continueLabel
			// 
			this.continueLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.continueLabel.BackColor = System.Drawing.Color.Transparent;
			this.continueLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.continueLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.continueLabel.Location = new System.Drawing.Point(6, 332);
			this.continueLabel.Name = "continueLabel";
			this.continueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.continueLabel.Size = new System.Drawing.Size(212, 40);
			this.continueLabel.TabIndex = 3;
			this.continueLabel.Text = "Continue";
			this.continueLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// WizPrintStartPage
			// 
			this.Controls.Add(this.continueLabel);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.titleLabel);
			this.Name = "WizPrintStartPage";
			this.Size = new System.Drawing.Size(224, 536);
			((System.ComponentModel.ISupportInitialize)(this.titleLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.continueLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

		/// <summary>
		/// A null localizer leaves the page as it is; a picture the language file does not give
		/// keeps the one shown.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			if(localizer == null)
				return;
			this.Cursor = HMCursors.DefaultCursor;

			// Each label takes its text from its own node, replacing the placeholder word set in
			// InitializeComponent.
			titleLabel.Text = localizer.GetString(XmlNodes.PrintWizardStartTitle);
			headerLabel.Text = localizer.GetString(XmlNodes.PrintWizardStartHeader);
			continueLabel.Text = localizer.GetString(XmlNodes.PrintWizardStartContinue);
			// Without this check a missing picture would blank the box; on the first call the box
			// it keeps is still empty.
			Image picture = localizer.GetImage(XmlNodes.PrintWizardStartImage);
			if(picture != null)
				pictureBox.Image = picture;
		}

		#endregion

		#region IWizardPage Members

		/// <summary>
		/// Returns 0 on every call: the page has no input to check before the sheet moves on.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Nothing to refresh on entry, since only Localize changes what the page shows.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion
	}
}
