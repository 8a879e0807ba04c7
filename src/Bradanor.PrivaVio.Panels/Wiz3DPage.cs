/*
 * A static wizard page that shows a bold header label, a symbol picture, and the control's Text
 * drawn in the gap between them. Its wizard callbacks return 0 and act on nothing. Localize only
 * checks for null and localizes no strings. Setting Text invalidates the control so that OnPaint
 * draws the new text. The SetStyle flags route all drawing through a double-buffered user paint.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for Wiz3DPage.
	/// </summary>
	public class Wiz3DPage : System.Windows.Forms.UserControl, IWizardPage, ILocalizable
	{
		#region Members
		private System.Windows.Forms.PictureBox symbolPictureBox;
		private System.Windows.Forms.Label      headerLabel;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region WizardPage Construction
		public Wiz3DPage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set flicker preventing init code
			this.SetStyle(  ControlStyles.AllPaintingInWmPaint
				| ControlStyles.UserPaint
				| ControlStyles.DoubleBuffer
				, true);
			this.UpdateStyles();

		}

		#endregion

		#region Public Methods (IWizardPage)
		//----  IWizardPage Implementation ----------------------------
		public int OnWizardNext(IWizardSheet wizSheet) { return 0; }
		/// <summary>
		/// Back and Finish, like Next, return 0 without touching the sheet, and OnPageSetActive
		/// does nothing.
		/// </summary>
		public int OnWizardBack(IWizardSheet wizSheet) { return 0; }
		public int OnWizardFinish(IWizardSheet wizSheet) { return 0; }
		public void OnPageSetActive(IWizardSheet wizSheet) { return; }
		//--------------------------------------------------------------
		#endregion

		#region Private Methods (Form Generated)
		private void InitializeComponent()
		{
            this.headerLabel = new System.Windows.Forms.Label();
            this.symbolPictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
            this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
            this.headerLabel.Location = new System.Drawing.Point(0, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(176, 23);
            this.headerLabel.TabIndex = 5;
            this.headerLabel.Text = "Header";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // symbolPictureBox
            // 
            this.symbolPictureBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.symbolPictureBox.Location = new System.Drawing.Point(56, 96);
            this.symbolPictureBox.Name = "symbolPictureBox";
            this.symbolPictureBox.Size = new System.Drawing.Size(80, 80);
            this.symbolPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.symbolPictureBox.TabIndex = 7;
            this.symbolPictureBox.TabStop = false;
            // 
            // Wiz3DPage
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
            this.Controls.Add(this.symbolPictureBox);
            this.Controls.Add(this.headerLabel);
            this.Name = "Wiz3DPage";
            this.Size = new System.Drawing.Size(176, 184);
            this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Dispose of the components of the control</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
			{ this.components.Dispose(); }

			base.Dispose(disposing);
		}
		#endregion
		
		#region Public Properties
		public string Header
		{
			// Header reads and writes the label's text directly; no repaint is needed because the
			// label draws itself.
			get  {  return this.headerLabel.Text;  }
			set  {  this.headerLabel.Text = value; }
		}
		// Define the image to display on the page.
		public Image SymbolImage
		{
			// The picture box auto-sizes to the image but keeps its location at (56, 96), so the
			// text band above it keeps the same height.
			get {	return this.symbolPictureBox.Image;		}
			set	{	this.symbolPictureBox.Image = value;	}
		}

		/// <summary>
		/// Localize the strings for the 3 page.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			// On a non-null localizer nothing happens either; the try block only returns early on
			// null.
			try
			{
				// protect against NULL
				if(localizer == null)
					return;
			}
			catch(Exception e)
			{throw e;}
		}
		#endregion

		#region Events
		/// <summary>
		/// Text is centred both ways in a band that starts at the header's left, spans the
		/// control's width, and runs from the header's bottom to the picture's top. With the
		/// designer layout that band is y 23 to 96, 73 pixels high.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);

			// Dynamically layout text to fit in page
			Rectangle layoutRect = new Rectangle(
				this.headerLabel.Left,  this.headerLabel.Bottom, 
				this.Width,             this.symbolPictureBox.Top - this.headerLabel.Bottom);

			StringFormat format   = new StringFormat();
			format.Alignment      = StringAlignment.Center;
			format.LineAlignment  = StringAlignment.Center;

			e.Graphics.DrawString(this.Text, this.Font, new SolidBrush(this.ForeColor), layoutRect, format);
		}


		/// <summary>
		/// Browsable(true) shows Text in the designer's property grid, and the setter invalidates
		/// so the painted text follows the new value.
		/// </summary>
		[Browsable(true)] public override string Text
		{
			get { return base.Text;	}
			set	{ base.Text = value; Invalidate(); }
		}
		#endregion
	}
}
