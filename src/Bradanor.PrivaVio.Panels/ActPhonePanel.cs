/*
 * A phone-activation panel that shows the hardware code and contact numbers, takes an activation
 * code, and turns that code into a registration status. Each time the panel becomes visible, it
 * refreshes the hardware-code box from the shared RegForm.hardwarecode value, so that value must
 * be set before the panel is shown. Register maps the outcome to RegStatus values. Localize
 * replaces the designer's default texts and fonts with the ones a Localizer supplies.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for ActPhonePanel.
	/// </summary>
	public class ActPhonePanel : RegForm, ILocalizable
	{
		private SkinEdit actCodeEdit;
		private SkinLabel step1Label;
		private SkinLabel actCodeLabel;
        private SkinLabel hdCodeLabel;
        private SkinLabel numbersLabel;
        private SkinLabel numbersValueLabel;
        private SkinLabel enterCodeLabel;
        private SkinEdit hdCodeEdit;
		private System.ComponentModel.Container components = null;

		public ActPhonePanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose call, not on the
			// finalizer path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Komponenten-Designer-generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.actCodeEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.step1Label = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.actCodeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.hdCodeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.numbersLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.numbersValueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.enterCodeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.hdCodeEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.step1Label)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actCodeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hdCodeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numbersLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numbersValueLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterCodeLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // actCodeEdit
            // 
            this.actCodeEdit.EndColor = System.Drawing.Color.Empty;
            this.actCodeEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.actCodeEdit.Location = new System.Drawing.Point(240, 176);
            this.actCodeEdit.Name = "actCodeEdit";
            this.actCodeEdit.Size = new System.Drawing.Size(128, 20);
            this.actCodeEdit.StartColor = System.Drawing.Color.Empty;
            this.actCodeEdit.TabIndex = 1;
            this.actCodeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.actCodeEdit.Load += new System.EventHandler(this.actCodeEdit_Load);
            // 
            // step1Label
            // 
            this.step1Label.Location = new System.Drawing.Point(0, 0);
            this.step1Label.Name = "step1Label";
            this.step1Label.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.step1Label.Size = new System.Drawing.Size(440, 56);
            this.step1Label.TabIndex = 21;
            this.step1Label.Text = "To activate your version of PrivaVio by phone please contact us by phone and re" +
                "port the hardwarecode below and serial number of the product, that is written on " +
                "your CD-box";
            this.step1Label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // actCodeLabel
            // 
            this.actCodeLabel.Location = new System.Drawing.Point(56, 176);
            this.actCodeLabel.Name = "actCodeLabel";
            this.actCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.actCodeLabel.Size = new System.Drawing.Size(100, 19);
            this.actCodeLabel.TabIndex = 9;
            this.actCodeLabel.Text = "Activation code";
            this.actCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.actCodeLabel.Click += new System.EventHandler(this.actCodeLabel_Click);
            // 
            // hdCodeLabel
            // 
            this.hdCodeLabel.Location = new System.Drawing.Point(56, 104);
            this.hdCodeLabel.Name = "hdCodeLabel";
            this.hdCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hdCodeLabel.Size = new System.Drawing.Size(160, 20);
            this.hdCodeLabel.TabIndex = 11;
            this.hdCodeLabel.Text = "Hardware code";
            this.hdCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numbersLabel
            // 
            this.numbersLabel.Location = new System.Drawing.Point(56, 72);
            this.numbersLabel.Name = "numbersLabel";
            this.numbersLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numbersLabel.Size = new System.Drawing.Size(160, 19);
            this.numbersLabel.TabIndex = 13;
            this.numbersLabel.Text = "Contact numbers:";
            this.numbersLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numbersValueLabel
            // 
            this.numbersValueLabel.Location = new System.Drawing.Point(248, 64);
            this.numbersValueLabel.Name = "numbersValueLabel";
            this.numbersValueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.numbersValueLabel.Size = new System.Drawing.Size(152, 36);
            this.numbersValueLabel.TabIndex = 14;
            this.numbersValueLabel.Text = "80500000001 80500000002";
            this.numbersValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // enterCodeLabel
            // 
            this.enterCodeLabel.Location = new System.Drawing.Point(0, 136);
            this.enterCodeLabel.Name = "enterCodeLabel";
            this.enterCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.enterCodeLabel.Size = new System.Drawing.Size(440, 36);
            this.enterCodeLabel.TabIndex = 15;
            this.enterCodeLabel.Text = "If you already have an actitvation code, please enter it in the field below";
            this.enterCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hdCodeEdit
            // 
            this.hdCodeEdit.EndColor = System.Drawing.Color.Empty;
            this.hdCodeEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.hdCodeEdit.Location = new System.Drawing.Point(240, 104);
            this.hdCodeEdit.Name = "hdCodeEdit";
            this.hdCodeEdit.Size = new System.Drawing.Size(128, 20);
            this.hdCodeEdit.StartColor = System.Drawing.Color.Empty;
            this.hdCodeEdit.TabIndex = 0;
            this.hdCodeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ActPhonePanel
            // 
            this.Controls.Add(this.hdCodeEdit);
            this.Controls.Add(this.enterCodeLabel);
            this.Controls.Add(this.numbersValueLabel);
            this.Controls.Add(this.numbersLabel);
            this.Controls.Add(this.hdCodeLabel);
            this.Controls.Add(this.actCodeLabel);
            this.Controls.Add(this.step1Label);
            this.Controls.Add(this.actCodeEdit);
            this.Name = "ActPhonePanel";
            this.Size = new System.Drawing.Size(440, 256);
            this.Load += new System.EventHandler(this.ActPhonePanel_Load);
            this.VisibleChanged += new System.EventHandler(this.ActPhonePanel_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.step1Label)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actCodeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hdCodeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numbersLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numbersValueLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterCodeLabel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		private void actCodeEdit_Load(object sender, System.EventArgs e)
		{
		
		}

		private void hdLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		private void actCodeLabel_Click(object sender, System.EventArgs e)
		{
		
		}

		[DllImport("HMCode.dll", CharSet=CharSet.Auto)] 
		private static extern uint MAKE_HARDWAREID();
		[DllImport("HMCode.dll", CharSet=CharSet.Auto)] 
        static extern uint LicenseTest(uint dwCode);

        private void ActPhonePanel_Load(object sender, System.EventArgs e) {

		}

		private void ActPhonePanel_VisibleChanged(object sender, System.EventArgs e) {
			// Reading the value on each show, rather than once at load, picks up a hardware code
			// that was set after construction. Hiding the panel leaves the box unchanged.
			if (this.Visible)
			{
				this.hdCodeEdit.Text = RegForm.hardwarecode;
			}
		}
		public override int Register()
		{
			// An empty field returns Input without calling the helper, so the caller can ask for
			// input instead of reporting a wrong code.
			if (this.actCodeEdit.Text == String.Empty)
				return (int)RegStatus.Input;

			// Any exception from the helper becomes Error. This keeps it separate from Wrong,
			// which means the helper returned false.
			try
			{
				return HMHelper.Register(this.actCodeEdit.Text.ToString()) ? (int)RegStatus.Success : (int)RegStatus.Wrong;
			}
			catch
			{
				return (int)RegStatus.Error;
			}
		}

		public void Localize(Localizer localizer)
		{
            this.step1Label.Text = localizer.GetString(XmlNodes.ActPhonePanelStep1);
            this.step1Label.Font = localizer.GetFont(XmlNodes.ActPhonePanelStep1);

            this.numbersLabel.Text = localizer.GetString(XmlNodes.ActPhonePanelNumbers);
            this.numbersLabel.Font = localizer.GetFont(XmlNodes.ActPhonePanelNumbers);

            this.numbersValueLabel.Text = localizer.GetString(XmlNodes.ActPhonePanelNumbersValue);
            this.numbersValueLabel.Font = localizer.GetFont(XmlNodes.ActPhonePanelNumbersValue);

            this.hdCodeLabel.Text = localizer.GetString(XmlNodes.ActPhonePanelHDCode);
            this.hdCodeLabel.Font = localizer.GetFont(XmlNodes.ActPhonePanelHDCode);

            // The hardware-code box gets only a font here, because its text comes from the
            // visibility handler.
            this.hdCodeEdit.Font = localizer.GetFont(XmlNodes.ActPhonePanelHDCodeEdit);

            this.enterCodeLabel.Text = localizer.GetString(XmlNodes.ActPhonePanelEnterCode);
            this.enterCodeLabel.Font = localizer.GetFont(XmlNodes.ActPhonePanelEnterCode);

            this.actCodeLabel.Text = localizer.GetString(XmlNodes.ActPhonePanelActCode);
            this.actCodeLabel.Font = localizer.GetFont(XmlNodes.ActPhonePanelActCode);
        }
    }
}
