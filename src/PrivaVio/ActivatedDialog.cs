/*
 * Shows a fixed-size dialog where the user sees a ten-digit hardware code and types an activation
 * code to register. The uint constructor pads the code into edittext, builds a Localizer from the
 * preferred language and calls Localize to set texts, skins, icon and background colour. Register
 * converts the entry to a number and passes it to the native LicenseTest function. A nonzero
 * result stores the code under "ActCode" in the per-user application registry key and closes with
 * OK. The paint and TextChanged handlers keep the hardware-code box pinned to edittext.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace PrivaVio
{
	/// <summary>
	/// Summary description for ActivatedDialog.
	/// </summary>
	public class ActivatedDialog : Form, ILocalizable
	{
		private SkinButton getCodeBtn;
		private SkinButton regBtn;
		private SkinButton escBtn;
		private SkinLabel titleLabel;
		private SkinLabel hdCodeLabel;
		private SkinLabel actCodeLabel;
        private SkinEdit ActCodeEdit;

        Localizer localizer;
		/// <summary>
		/// Gradient ends for the background paint; they stay Color.Empty until Localize reads the
		/// theme colour.
		/// </summary>
		private Color color1 = Color.Empty;
		private Color color2 = Color.Empty;

		private System.Windows.Forms.ToolTip toolTip;
		private SkinEdit HDCodeEdit;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the padded hardware code; it is set once in the uint constructor and copied into
		/// HDCodeEdit by both the paint and TextChanged handlers.
		/// </summary>
		private string edittext = string.Empty; 

		/// <summary>
		/// This constructor sets no localizer and leaves edittext empty; the button handlers and
		/// Localize use the localizer, which only the uint constructor prepares.
		/// </summary>
		public ActivatedDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Takes the hardware code as a number and shows it as text.
		/// </summary>
		public ActivatedDialog(uint text)
		{
			edittext=text.ToString();
			// Pads to 10 digits, the length of the largest uint, so the code has a fixed width:
			// 12345 becomes "0000012345".
			while(edittext.Length<10)
			{
				edittext="0"+edittext;
			}

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The dialog reports Cancel unless registration succeeds.
			this.DialogResult = DialogResult.Cancel;

			// Localize this dialog in the default language
			object Locale_PreferenceDlg =  Preferencer.Instance.GetAttribute(XmlNodes.Generic, XmlAttributes.Name);		
			// The unchecked cast truncates the enum value to its low byte instead of throwing in a
			// checked context, e.g. 300 would become 44.
			this.localizer = new Localizer(Locale_PreferenceDlg.ToString(), unchecked((byte) XmlNodes.ActivatedDialog));
			this.Localize(localizer);

			// update view
			this.Invalidate();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Native entry points; regBtn_Click treats any nonzero return from LicenseTest as an
		/// accepted code.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("HMCode.dll",CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		static extern UInt32 MAKE_HARDWAREID();
		[System.Runtime.InteropServices.DllImport("HMCode.dll",CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		static extern UInt32 LicenseTest(UInt32 dwCode);

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActivatedDialog));
			this.titleLabel = new SkinLabel();
			this.hdCodeLabel = new SkinLabel();
			this.actCodeLabel = new SkinLabel();
			this.HDCodeEdit = new SkinEdit();
			this.ActCodeEdit = new SkinEdit();
			this.getCodeBtn = new SkinButton();
			this.regBtn = new SkinButton();
			this.escBtn = new SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.titleLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hdCodeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.actCodeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.getCodeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.regBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.escBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top)));
			this.titleLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.titleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.titleLabel.Location = new System.Drawing.Point(8, 0);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(224, 48);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Your personal HM Data";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// hdCodeLabel
			// 
			this.hdCodeLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.hdCodeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.hdCodeLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.hdCodeLabel.Location = new System.Drawing.Point(8, 48);
			this.hdCodeLabel.Name = "hdCodeLabel";
			this.hdCodeLabel.Size = new System.Drawing.Size(216, 23);
			this.hdCodeLabel.TabIndex = 1;
			this.hdCodeLabel.Text = "Hardware Code";
			// 
			// actCodeLabel
			// 
			this.actCodeLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.actCodeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.actCodeLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.actCodeLabel.Location = new System.Drawing.Point(8, 112);
			this.actCodeLabel.Name = "actCodeLabel";
			this.actCodeLabel.Size = new System.Drawing.Size(208, 16);
			this.actCodeLabel.TabIndex = 2;
			this.actCodeLabel.Text = "Enter your activation code";
			// 
			// HDCodeEdit
			// 
			this.HDCodeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Top)));
			this.HDCodeEdit.BackColor = System.Drawing.SystemColors.Control;
			this.HDCodeEdit.EndColor = System.Drawing.Color.White;
			this.HDCodeEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.HDCodeEdit.Location = new System.Drawing.Point(8, 80);
			this.HDCodeEdit.Name = "HDCodeEdit";
			this.HDCodeEdit.Size = new System.Drawing.Size(216, 24);
			this.HDCodeEdit.StartColor = System.Drawing.Color.White;
			this.HDCodeEdit.TabIndex = 8;
			this.HDCodeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.HDCodeEdit.TextChanged += new System.EventHandler(this.HDCodeEdit_TextChanged);
			// 
			// ActCodeEdit
			// 
			this.ActCodeEdit.EndColor = System.Drawing.Color.White;
			this.ActCodeEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.ActCodeEdit.Location = new System.Drawing.Point(8, 136);
			this.ActCodeEdit.Name = "ActCodeEdit";
			this.ActCodeEdit.Size = new System.Drawing.Size(216, 24);
			this.ActCodeEdit.StartColor = System.Drawing.Color.White;
			this.ActCodeEdit.TabIndex = 4;
			this.ActCodeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// getCodeBtn
			// 
			this.getCodeBtn.BackColor = System.Drawing.Color.Transparent;
			this.getCodeBtn.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.getCodeBtn.Location = new System.Drawing.Point(24, 176);
			this.getCodeBtn.Name = "getCodeBtn";
			this.getCodeBtn.Size = new System.Drawing.Size(176, 23);
			this.getCodeBtn.TabIndex = 5;
			this.getCodeBtn.Text = "Get activation code";
			this.getCodeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.getCodeBtn.Click += new System.EventHandler(this.getCodeBtn_Click);
			// 
			// regBtn
			// 
			this.regBtn.BackColor = System.Drawing.Color.Transparent;
			this.regBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World, ((System.Byte)(204)));
			this.regBtn.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.regBtn.Location = new System.Drawing.Point(24, 208);
			this.regBtn.Name = "regBtn";
			this.regBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("regBtn.NormalSkin")));
			this.regBtn.Size = new System.Drawing.Size(88, 24);
			this.regBtn.TabIndex = 6;
			this.regBtn.Text = "Register";
			this.regBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.regBtn.Click += new System.EventHandler(this.regBtn_Click);
			// 
			// escBtn
			// 
			this.escBtn.BackColor = System.Drawing.Color.Transparent;
			this.escBtn.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.escBtn.Location = new System.Drawing.Point(128, 208);
			this.escBtn.Name = "escBtn";
			this.escBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("escBtn.NormalSkin")));
			this.escBtn.Size = new System.Drawing.Size(88, 24);
			this.escBtn.TabIndex = 7;
			this.escBtn.Text = "Cancel";
			this.escBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.escBtn.Click += new System.EventHandler(this.escBtn_Click);
			// 
			// ActivatedDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(232, 245);
			this.Controls.Add(this.escBtn);
			this.Controls.Add(this.regBtn);
			this.Controls.Add(this.getCodeBtn);
			this.Controls.Add(this.ActCodeEdit);
			this.Controls.Add(this.HDCodeEdit);
			this.Controls.Add(this.actCodeLabel);
			this.Controls.Add(this.hdCodeLabel);
			this.Controls.Add(this.titleLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ActivatedDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enter activation code";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ActivatedDialog_Paint);
			((System.ComponentModel.ISupportInitialize)(this.titleLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hdCodeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.actCodeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.getCodeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.regBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.escBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lookup, path building and start all share one catch, so any failure gives the same
		/// localized file-error message.
		/// </summary>
		private void getCodeBtn_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process process = new System.Diagnostics.Process();

				string strFilePath = localizer.GetAttribute((XmlNodes) Unions.BtnRegister, XmlAttributes.FilePath).ToString();			
				// The path comes from the Register button's FilePath attribute, relative to the
				// Data folder. Process.Start opens it with its associated program.
				process.StartInfo = new System.Diagnostics.ProcessStartInfo(Preferencer.CurrentDir+"\\Data\\"+strFilePath);
                
                process.Start();
			}
			catch(Exception)
			{
				// A missing file or missing association ends up here.
				string s = localizer.GetString((XmlNodes) Unions.FileErrorDlg);
				MessageDlg.Show(localizer, this, s, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

		}

		/// <summary>
		/// Both message texts are read before the code is tested, so a failing lookup skips the
		/// license check entirely.
		/// </summary>
		private void regBtn_Click(object sender, EventArgs e)
		{       
			// This fallback is shown if reading the localized error text itself throws.
			string strCode = "Error";
			try
			{
				string result = localizer.GetString((XmlNodes) Unions.ResultDlg);
				strCode = localizer.GetString((XmlNodes) Unions.ErrorDlg);
				// An empty, non-numeric or over-4294967295 entry throws here and falls to the
				// catch, which shows the error text.
				uint dwCode=Convert.ToUInt32(this.ActCodeEdit.Text.ToString());
				// A zero result shows the error text and leaves the dialog open, so the user can
				// correct the entry and try again.
				uint activated=LicenseTest(dwCode);
				if(activated!=0) 
				{
					// UserAppDataRegistry is the per-user key WinForms derives from the
					// application's company, product and version.
					Microsoft.Win32.RegistryKey regkey=Application.UserAppDataRegistry;
					// A uint is not an Int32, so SetValue stores it as a string value, not a
					// DWORD.
					regkey.SetValue("ActCode",dwCode);
					// Set before the message box, so the result is OK even though the dialog
					// closes only after the box is dismissed.
					this.DialogResult = DialogResult.OK;
					MessageDlg.Show(localizer, this, result, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					this.Close();
				}
				else
				{
					MessageDlg.Show(localizer, this, strCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				

			}
			catch (Exception)
			{
                MessageDlg.Show(localizer, this, strCode, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Cancel is set explicitly so the caller sees Cancel even on a dialog built with the
		/// parameterless constructor.
		/// </summary>
		private void escBtn_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Every text, image and colour comes from the localizer; on failure the remaining controls
		/// keep their designer values.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try{
				// set dialog icon
				try	{
					// The inner try lets a missing or broken icon fail without stopping the rest
					// of localization.
					System.Drawing.Icon icon = localizer.GetIcon(XmlNodes.MainMenu);
					if (icon != null) {
						System.Drawing.Icon oldicon = this.Icon;
						this.Icon = icon;
					}
				}
				catch(Exception) {}

				// Both ends of the gradient get the same colour, so the background is filled with
				// one flat colour.
				color1 = color2 = localizer.GetColor(XmlNodes.Global, XmlAttributes.TransparentColor);

				this.Text = localizer.GetString((XmlNodes) Unions.DialogCaption);	

				titleLabel.Text = localizer.GetString((XmlNodes) Unions.TitleLabel);
				hdCodeLabel.Text = localizer.GetString((XmlNodes) Unions.HDLabel);
				actCodeLabel.Text = localizer.GetString((XmlNodes) Unions.ActLabel);
				
				regBtn.NormalSkin = localizer.GetImage((XmlNodes) Unions.BtnRegister, XmlAttributes.NormalSkin);
				regBtn.ActiveSkin = localizer.GetImage((XmlNodes) Unions.BtnRegister, XmlAttributes.ActiveSkin);
				regBtn.PressedSkin = localizer.GetImage((XmlNodes) Unions.BtnRegister, XmlAttributes.PressedSkin);
				regBtn.Text =  localizer.GetString((XmlNodes) Unions.BtnRegister);
	
				escBtn.NormalSkin = localizer.GetImage((XmlNodes) Unions.BtnCancel, XmlAttributes.NormalSkin);
				escBtn.ActiveSkin = localizer.GetImage((XmlNodes) Unions.BtnCancel, XmlAttributes.ActiveSkin);
				escBtn.PressedSkin = localizer.GetImage((XmlNodes) Unions.BtnCancel, XmlAttributes.PressedSkin);
				escBtn.Text =  localizer.GetString((XmlNodes) Unions.BtnCancel);
				
				getCodeBtn.NormalSkin = localizer.GetImage((XmlNodes) Unions.BtnGetCode, XmlAttributes.NormalSkin);
				getCodeBtn.ActiveSkin = localizer.GetImage((XmlNodes) Unions.BtnGetCode, XmlAttributes.ActiveSkin);
				getCodeBtn.PressedSkin = localizer.GetImage((XmlNodes) Unions.BtnGetCode, XmlAttributes.PressedSkin);
				getCodeBtn.Text =  localizer.GetString((XmlNodes) Unions.BtnGetCode);
												
				// This runs last, so if any earlier lookup throws, the catch below silently skips
				// it along with the remaining texts and skins.
				this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
				// UserPaint with AllPaintingInWmPaint and DoubleBuffer makes the form draw its own
				// background through a buffer in one pass, and UpdateStyles applies the new
				// styles.
				this.UpdateStyles();
									
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// The brush covers DisplayRectangle with a vertical gradient from color1 to color2 and is
		/// disposed after the fill.
		/// </summary>
		private void ActivatedDialog_Paint(object sender, PaintEventArgs e)
		{
			// paint background
			using(System.Drawing.Drawing2D.LinearGradientBrush brush = 
				new System.Drawing.Drawing2D.LinearGradientBrush(this.DisplayRectangle, 
				color1, color2, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, this.DisplayRectangle);
			}
			// The hardware code is written back on every paint.
			HDCodeEdit.Text=edittext;
			HDCodeEdit.Refresh();


		}

		private void HDCodeEdit_TextChanged(object sender, System.EventArgs e)
		{
			// The box is redrawn before its text is reset to edittext, so a typed change is
			// overwritten at once.
			HDCodeEdit.Refresh();
			// Any edit is replaced with edittext, so the hardware code cannot be changed by the
			// user.
			HDCodeEdit.Text=edittext;
           
		}
	}
}
