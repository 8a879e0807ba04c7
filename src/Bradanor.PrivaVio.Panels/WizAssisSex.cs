/*
 * Provides the assistant page where the user picks male or female and whether to use predefined
 * settings. Localize fills in the two images and all captions from a Localizer. IsMale and
 * IsPredefined expose the two choices to callers. OnWizardNext turns them into the next page on
 * the wizard sheet, and the other wizard callbacks do nothing and return 0.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
	#region WizAssisSex
	public class WizAssisSex : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private System.Windows.Forms.Label footerLabel;
		private System.Windows.Forms.RadioButton femaleBtn;
		private System.Windows.Forms.PictureBox malePictureBox;
		private System.Windows.Forms.PictureBox femalePictureBox;
		private System.Windows.Forms.RadioButton maleBtn;
		private Bradanor.PrivaVio.Gui.GradientPanel sexPanel;
		private System.Windows.Forms.CheckBox predCheckBox;
		private System.ComponentModel.Container components = null;

		#region Constructor/Destructor

		public WizAssisSex()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Double buffering, with all painting done in WM_PAINT, reduces flicker when the page
			// repaints. UpdateStyles applies the changed style bits right away.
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
			this.footerLabel = new System.Windows.Forms.Label();
			this.malePictureBox = new System.Windows.Forms.PictureBox();
			this.femalePictureBox = new System.Windows.Forms.PictureBox();
			this.maleBtn = new System.Windows.Forms.RadioButton();
			this.femaleBtn = new System.Windows.Forms.RadioButton();
			this.sexPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.predCheckBox = new System.Windows.Forms.CheckBox();
			this.sexPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// footerLabel
			// 
			this.footerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.footerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.footerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.footerLabel.Location = new System.Drawing.Point(0, 0);
			this.footerLabel.Name = "footerLabel";
			this.footerLabel.Size = new System.Drawing.Size(216, 23);
			this.footerLabel.TabIndex = 5;
			this.footerLabel.Text = "Select sex";
			this.footerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// malePictureBox
			// 
			this.malePictureBox.Location = new System.Drawing.Point(24, 32);
			this.malePictureBox.Name = "malePictureBox";
			this.malePictureBox.Size = new System.Drawing.Size(56, 72);
			this.malePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.malePictureBox.TabIndex = 6;
			this.malePictureBox.TabStop = false;
			// 
			// femalePictureBox
			// 
			this.femalePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.femalePictureBox.Location = new System.Drawing.Point(128, 32);
			this.femalePictureBox.Name = "femalePictureBox";
			this.femalePictureBox.Size = new System.Drawing.Size(56, 72);
			this.femalePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.femalePictureBox.TabIndex = 7;
			this.femalePictureBox.TabStop = false;
			// 
			// maleBtn
			// 
			this.maleBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.maleBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.maleBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.maleBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.maleBtn.Location = new System.Drawing.Point(24, 112);
			this.maleBtn.Name = "maleBtn";
			this.maleBtn.Size = new System.Drawing.Size(88, 16);
			this.maleBtn.TabIndex = 8;
			this.maleBtn.Text = "Male";
			// 
			// femaleBtn
			// 
			this.femaleBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.femaleBtn.Checked = true;
			this.femaleBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.femaleBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.femaleBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.femaleBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.femaleBtn.Location = new System.Drawing.Point(128, 112);
			this.femaleBtn.Name = "femaleBtn";
			this.femaleBtn.Size = new System.Drawing.Size(74, 16);
			this.femaleBtn.TabIndex = 9;
			this.femaleBtn.TabStop = true;
			this.femaleBtn.Text = "Female";
			// 
			// sexPanel
			// 
			this.sexPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sexPanel.Caption = null;
			this.sexPanel.Controls.Add(this.predCheckBox);
			this.sexPanel.Controls.Add(this.malePictureBox);
			this.sexPanel.Controls.Add(this.femalePictureBox);
			this.sexPanel.Controls.Add(this.maleBtn);
			this.sexPanel.Controls.Add(this.femaleBtn);
			this.sexPanel.CornerRadius = 10;
			this.sexPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.sexPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.sexPanel.HorizontalScroll = false;
			this.sexPanel.InnerShadow = false;
			this.sexPanel.Location = new System.Drawing.Point(4, 24);
			this.sexPanel.Name = "sexPanel";
			this.sexPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.sexPanel.ShadowStyle = Bradanor.PrivaVio.Gui.ShadowStyle.Soft;
			this.sexPanel.ShowShadow = true;
			this.sexPanel.Size = new System.Drawing.Size(208, 192);
			this.sexPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.sexPanel.TabIndex = 11;
			this.sexPanel.VerticalScroll = false;
			// 
			// predCheckBox
			// 
			this.predCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.predCheckBox.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			this.predCheckBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.predCheckBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.predCheckBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.predCheckBox.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.predCheckBox.Location = new System.Drawing.Point(16, 152);
			this.predCheckBox.Name = "predCheckBox";
			this.predCheckBox.Size = new System.Drawing.Size(184, 24);
			this.predCheckBox.TabIndex = 11;
			this.predCheckBox.Text = "Use predefined settings";
			// 
			// WizAssisSex
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.sexPanel);
			this.Controls.Add(this.footerLabel);
			this.Name = "WizAssisSex";
			this.Size = new System.Drawing.Size(216, 488);
			this.sexPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable
		/// <summary>
		/// A null localizer returns early, which leaves the designer captions and empty picture
		/// boxes in place.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				if (localizer == null)
					return;
				malePictureBox.Image = localizer.GetImage(XmlNodes.WizSexMaleImage);
				femalePictureBox.Image = localizer.GetImage(XmlNodes.WizSexFemaleImage);
				footerLabel.Text = localizer.GetString(XmlNodes.WizSexFooterLabel);				
				maleBtn.Text = localizer.GetString(XmlNodes.WizSexMaleRadioButton);
				femaleBtn.Text = localizer.GetString(XmlNodes.WizSexFemaleRadioButton);
				predCheckBox.Text = localizer.GetString(XmlNodes.WizSexPredCheck);					
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		#endregion

		#region Properties

		public bool IsMale
		{
			get
			{
				// Both radio buttons sit in sexPanel, so checking one clears the other. femaleBtn
				// starts checked, so this stays false until the user picks Male.
				return maleBtn.Checked;				
			}
		}

		/// <summary>
		/// Reads the checkbox directly, so the value holds for either sex.
		/// </summary>
		public bool IsPredefined
		{
			get
			{
				return predCheckBox.Checked;
			}
		}
		#endregion

		#region IWizardPage
		/// <summary>
		/// Female with predefined goes to PredefinedPage, and female without it goes to
		/// FemaleHairPage. Male with predefined goes to PredefinedPage.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			if (femaleBtn.Checked)
			{
				if (predCheckBox.Checked)
					wizSheet.NextActivePage = (int)AssistantPages.PredefinedPage;
				else
					wizSheet.NextActivePage = (int)AssistantPages.FemaleHairPage;
			}
			else // Male
			{
				// Male without predefined settings leaves NextActivePage as it was before this
				// call.
				if (predCheckBox.Checked)
					wizSheet.NextActivePage = (int)AssistantPages.PredefinedPage;
			}

			// Returns 0 in every branch, so the choice reaches the sheet only through
			// NextActivePage.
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
	}
	#endregion
}
