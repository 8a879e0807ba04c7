/*
 * Collects registration details and a serial number in a skinned panel, then registers either
 * online or by composing a prefilled e-mail. Register checks the name, surname and e-mail fields,
 * then a serial of at least ten characters, posts the data through MyCertificatePolicy and, if
 * that returns 0, stores a license built by the native library from this machine's hardware ID.
 * The button handler runs the same checks, opens a mailto link with the escaped fields, and then
 * raises EmailSent. Localize fills the honorific list and the label texts and fonts, and decides
 * whether the company and reserved rows are shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Panels
{
    public class ActInternet : RegForm, ILocalizable
    {
        private SkinLabel fillLabel;

        private SkinLabel honorLabel;
        private SkinCombo honorCombo;
        private SkinLabel nameLabel;
        private SkinEdit nameEdit;
        private SkinLabel surnameLabel;
        private SkinEdit surnameEdit;
        private SkinLabel emailLabel;
        private SkinEdit emailEdit;
        private SkinEdit companyEdit;
        private SkinLabel companyLabel;
        private SkinLabel reservedLabel;
        private SkinEdit reservedEdit;

        private SkinLabel serialLabel;
        private SkinEdit serialEdit;

        private SkinButton sendRequestBtn;

        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Backing delegate for the EmailSent event, which is declared with explicit add and remove
		/// accessors further down; null until the first handler subscribes.
		/// </summary>
		private EmailSentHandler EmailSentEvent = null;
		public delegate void EmailSentHandler(object sender, EventArgs args);

		/// <summary>
		/// Native entry points in HMCode.dll; only MAKE_HARDWAREID and MakeLICENSE are called here,
		/// both in Register.
		/// </summary>
		[DllImport("HMCode.dll",CharSet=CharSet.Auto)]
		private static extern UInt32 MAKE_HARDWAREID();
		[DllImport("HMCode.dll",CharSet=CharSet.Auto)]
		private static extern UInt32 LicenseTest( UInt32 dwCode );
		[DllImport("HMCode.dll",CharSet=CharSet.Auto)]
		private static extern UInt32 MakeLICENSE( UInt32 LicenseCount, UInt32 dwHardWareID );

        public ActInternet()
        {
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();

            base.Dispose( disposing );
        }

        /// <summary>
        /// The designer creates the e-mail button hidden, so the e-mail route is offered only after
        /// a caller passes true here.
        /// </summary>
        public void SetVisibility( bool visible )
        {
            sendRequestBtn.Visible = visible;
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActInternet));
			this.fillLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.honorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.honorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.nameLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.nameEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.surnameLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.surnameEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.emailLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.emailEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.companyEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.companyLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.reservedLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.reservedEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.serialLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.serialEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
			this.sendRequestBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.fillLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.honorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.honorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.surnameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emailLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.companyLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.reservedLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.serialLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sendRequestBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// fillLabel
			// 
			this.fillLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.fillLabel.Location = new System.Drawing.Point(4, 4);
			this.fillLabel.Name = "fillLabel";
			this.fillLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fillLabel.Size = new System.Drawing.Size(440, 36);
			this.fillLabel.TabIndex = 10;
			this.fillLabel.Text = "To register your copy fill the fields below";
			this.fillLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// honorLabel
			// 
			this.honorLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.honorLabel.Location = new System.Drawing.Point(44, 68);
			this.honorLabel.Name = "honorLabel";
			this.honorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.honorLabel.Size = new System.Drawing.Size(152, 20);
			this.honorLabel.TabIndex = 12;
			this.honorLabel.Text = "Honorific";
			this.honorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// honorCombo
			// 
			this.honorCombo.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.honorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.honorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.honorCombo.EndColor = System.Drawing.Color.White;
			this.honorCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.honorCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.honorCombo.Location = new System.Drawing.Point(244, 68);
			this.honorCombo.Name = "honorCombo";
			this.honorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.honorCombo.Size = new System.Drawing.Size(166, 22);
			this.honorCombo.TabIndex = 1;
			// 
			// nameLabel
			// 
			this.nameLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.nameLabel.Location = new System.Drawing.Point(44, 92);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.nameLabel.Size = new System.Drawing.Size(152, 20);
			this.nameLabel.TabIndex = 13;
			this.nameLabel.Text = "Name";
			this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nameEdit
			// 
			this.nameEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.nameEdit.EndColor = System.Drawing.Color.White;
			this.nameEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.nameEdit.Location = new System.Drawing.Point(244, 92);
			this.nameEdit.Name = "nameEdit";
			this.nameEdit.Size = new System.Drawing.Size(168, 23);
			this.nameEdit.StartColor = System.Drawing.Color.Black;
			this.nameEdit.TabIndex = 2;
			this.nameEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// surnameLabel
			// 
			this.surnameLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.surnameLabel.Location = new System.Drawing.Point(44, 116);
			this.surnameLabel.Name = "surnameLabel";
			this.surnameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.surnameLabel.Size = new System.Drawing.Size(152, 20);
			this.surnameLabel.TabIndex = 15;
			this.surnameLabel.Text = "Surname";
			this.surnameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// surnameEdit
			// 
			this.surnameEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.surnameEdit.EndColor = System.Drawing.Color.White;
			this.surnameEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.surnameEdit.Location = new System.Drawing.Point(244, 116);
			this.surnameEdit.Name = "surnameEdit";
			this.surnameEdit.Size = new System.Drawing.Size(168, 22);
			this.surnameEdit.StartColor = System.Drawing.Color.Black;
			this.surnameEdit.TabIndex = 3;
			this.surnameEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// emailLabel
			// 
			this.emailLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.emailLabel.Location = new System.Drawing.Point(44, 140);
			this.emailLabel.Name = "emailLabel";
			this.emailLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.emailLabel.Size = new System.Drawing.Size(152, 20);
			this.emailLabel.TabIndex = 17;
			this.emailLabel.Text = "E-mail";
			this.emailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// emailEdit
			// 
			this.emailEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.emailEdit.EndColor = System.Drawing.Color.White;
			this.emailEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.emailEdit.Location = new System.Drawing.Point(244, 140);
			this.emailEdit.Name = "emailEdit";
			this.emailEdit.Size = new System.Drawing.Size(168, 22);
			this.emailEdit.StartColor = System.Drawing.Color.Black;
			this.emailEdit.TabIndex = 4;
			this.emailEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// companyEdit
			// 
			this.companyEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.companyEdit.EndColor = System.Drawing.Color.White;
			this.companyEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.companyEdit.Location = new System.Drawing.Point(244, 164);
			this.companyEdit.Name = "companyEdit";
			this.companyEdit.Size = new System.Drawing.Size(168, 22);
			this.companyEdit.StartColor = System.Drawing.Color.Black;
			this.companyEdit.TabIndex = 5;
			this.companyEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// companyLabel
			// 
			this.companyLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.companyLabel.Location = new System.Drawing.Point(44, 164);
			this.companyLabel.Name = "companyLabel";
			this.companyLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.companyLabel.Size = new System.Drawing.Size(152, 20);
			this.companyLabel.TabIndex = 18;
			this.companyLabel.Text = "Company";
			this.companyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// reservedLabel
			// 
			this.reservedLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.reservedLabel.Location = new System.Drawing.Point(44, 188);
			this.reservedLabel.Name = "reservedLabel";
			this.reservedLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.reservedLabel.Size = new System.Drawing.Size(152, 20);
			this.reservedLabel.TabIndex = 19;
			this.reservedLabel.Text = "Reserved";
			this.reservedLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// reservedEdit
			// 
			this.reservedEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.reservedEdit.EndColor = System.Drawing.Color.White;
			this.reservedEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.reservedEdit.Location = new System.Drawing.Point(244, 188);
			this.reservedEdit.Name = "reservedEdit";
			this.reservedEdit.Size = new System.Drawing.Size(168, 22);
			this.reservedEdit.StartColor = System.Drawing.Color.Black;
			this.reservedEdit.TabIndex = 6;
			this.reservedEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// serialLabel
			// 
			this.serialLabel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.serialLabel.Location = new System.Drawing.Point(44, 44);
			this.serialLabel.Name = "serialLabel";
			this.serialLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.serialLabel.Size = new System.Drawing.Size(152, 19);
			this.serialLabel.TabIndex = 20;
			this.serialLabel.Text = "Serial number";
			this.serialLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// serialEdit
			// 
			this.serialEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.serialEdit.EndColor = System.Drawing.Color.White;
			this.serialEdit.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.serialEdit.Location = new System.Drawing.Point(244, 44);
			this.serialEdit.Name = "serialEdit";
			this.serialEdit.Size = new System.Drawing.Size(168, 23);
			this.serialEdit.StartColor = System.Drawing.Color.Black;
			this.serialEdit.TabIndex = 0;
			this.serialEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			// 
			// sendRequestBtn
			// 
			this.sendRequestBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.sendRequestBtn.BackColor = System.Drawing.Color.Transparent;
			this.sendRequestBtn.ForeColor = System.Drawing.Color.White;
			this.sendRequestBtn.Location = new System.Drawing.Point(132, 224);
			this.sendRequestBtn.Name = "sendRequestBtn";
			this.sendRequestBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("sendRequestBtn.NormalSkin")));
			this.sendRequestBtn.SelectedSkin = ((System.Drawing.Image)(resources.GetObject("sendRequestBtn.SelectedSkin")));
			this.sendRequestBtn.Size = new System.Drawing.Size(192, 28);
			this.sendRequestBtn.TabIndex = 7;
			this.sendRequestBtn.Text = "Sent e-mail request";
			this.sendRequestBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.sendRequestBtn.UseVisualStyleBackColor = false;
			this.sendRequestBtn.Visible = false;
			this.sendRequestBtn.Click += new System.EventHandler(this.sendRequestBtn_Click);
			// 
			// ActInternet
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.sendRequestBtn);
			this.Controls.Add(this.serialEdit);
			this.Controls.Add(this.serialLabel);
			this.Controls.Add(this.reservedEdit);
			this.Controls.Add(this.reservedLabel);
			this.Controls.Add(this.companyLabel);
			this.Controls.Add(this.companyEdit);
			this.Controls.Add(this.emailEdit);
			this.Controls.Add(this.emailLabel);
			this.Controls.Add(this.surnameEdit);
			this.Controls.Add(this.surnameLabel);
			this.Controls.Add(this.nameEdit);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.honorCombo);
			this.Controls.Add(this.honorLabel);
			this.Controls.Add(this.fillLabel);
			this.Name = "ActInternet";
			this.Size = new System.Drawing.Size(448, 256);
			((System.ComponentModel.ISupportInitialize)(this.fillLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.honorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.honorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.surnameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emailLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.companyLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.reservedLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.serialLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sendRequestBtn)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

		public event EmailSentHandler EmailSent
		{
			add {EmailSentEvent += value;}
			remove {EmailSentEvent -= value;}
		}

        /// <summary>
        /// Returns 0 on success, 11 or 12 for the two failed field checks, the nonzero result of
        /// the POST unchanged, or 10 if anything in the try block throws.
        /// </summary>
        public override int Register()
        {
            // Checks run in order, so with Name "Ann" and an empty Surname the result is 11 and
            // the serial is never checked.
            if( nameEdit.Text == string.Empty || surnameEdit.Text == string.Empty || emailEdit.Text == string.Empty )            
                return 11;

            // A serial such as "ABC123" has six characters, which is under ten, so it yields 12
            // before any network call.
            if( serialEdit.Text == string.Empty || serialEdit.Text.Length < 10 )
                return 12;

            try
            {
                MyCertificatePolicy  Register = new MyCertificatePolicy( serialEdit.Text, hardwarecode, nameEdit.Text, surnameEdit.Text, 
                    companyEdit.Text, reservedEdit.Text, honorCombo.Text, emailEdit.Text );

                int result = Register.SendPOST_HTTP();
                if( result == 0 )
                {
					// The local license is built and stored only after the server reports 0, so a
					// failed POST leaves nothing registered on this machine.
					UInt32 HardWareID = MAKE_HARDWAREID();
                    // The license count is fixed at 1, and the native UInt32 result is stored as
                    // its decimal string.
                    HMHelper.Register( MakeLICENSE(1,HardWareID).ToString() );
                    return 0;
                }
                else
                    return result;
            }
            catch
            {
                // Any exception from the POST, the native calls or storing the license is reduced
                // to the single code 10.
                return 10;
            }
        }

		/// <summary>
		/// Handle 'E-mail request' button click
		/// </summary>
        private void sendRequestBtn_Click(object sender, EventArgs e)
        {
            // Runs the same checks as Register, but shows a localized message instead of returning
            // a code.
            if( nameEdit.Text == string.Empty || surnameEdit.Text == string.Empty || emailEdit.Text == string.Empty )
            {
                MessageDlg.Show( this, XmlNodes.msgFieldsEmpty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                return;
            }

            if( serialEdit.Text == string.Empty || serialEdit.Text.Length < 10 )
            {
                MessageDlg.Show( this, XmlNodes.msgWrongProductCode, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
                return;
            }

            StringBuilder emailSender = new StringBuilder();
            string email = Localizer.Instance.GetString( XmlNodes.emailAdd );

            // Every user-entered field is percent-escaped so that spaces, ampersands and line
            // breaks in the input do not cut off or split the mailto body; %0A places each field
            // on its own line.
            emailSender.AppendFormat( "mailto:{0};?subject=" + Localizer.Instance.GetString( XmlNodes.emailSbj ) + "%20&body=%0AHonorific = {1}%0AName = {2}%0ASurname = {3}%0Aemail = {4}%0ACompany = {5}%0AReserved = {6}%0ASerial = {7}%0AHardwareCode = {8}",
                email, Uri.EscapeDataString( honorCombo.Text ), Uri.EscapeDataString( nameEdit.Text ), Uri.EscapeDataString( surnameEdit.Text ),
                Uri.EscapeDataString( emailEdit.Text ), Uri.EscapeDataString( companyEdit.Text ), Uri.EscapeDataString( reservedEdit.Text ),
                Uri.EscapeDataString( serialEdit.Text ), hardwarecode );

            // Starting a mailto URI hands it to the system's default mail client, which only opens
            // a draft, so the confirmation below appears whether or not the mail is actually sent.
            Process.Start( emailSender.ToString() );

            MessageDlg.Show( this, XmlNodes.regRequestSent, MessageBoxButtons.OK, MessageBoxIcon.Exclamation );

            // Subscribers are told only after the confirmation dialog has closed.
            OnEmailSent( new EventArgs() );
        }

        /// <summary>
        /// Localize panel
        /// </summary>
        public void Localize( Localizer localizer )
        {
			// localize combobox
			object[] honorArray = localizer.GetSequentialAttributes( XmlNodes.honorInternet, XmlAttributes.honor );

            try
            {
				// The designer list is cleared only when the localizer supplies honorifics, so an
				// empty result keeps the existing items.
				if( honorArray.Length > 0 )	
					honorCombo.Items.Clear();
					
				foreach( object o in honorArray )
					honorCombo.Items.Add( o.ToString() );

				// Index 0 needs at least one item; with none, the exception ends the try block and
				// the label updates below are skipped silently.
				honorCombo.SelectedIndex = 0;


                fillLabel.Text = localizer.GetString( XmlNodes.fillFields );
                fillLabel.Font = localizer.GetFont( XmlNodes.fillFields );

                nameLabel.Text = localizer.GetString( XmlNodes.name );
                nameLabel.Font = localizer.GetFont( XmlNodes.name );

                surnameLabel.Text = localizer.GetString( XmlNodes.surcuame );
                surnameLabel.Font = localizer.GetFont( XmlNodes.surcuame );

                honorLabel.Text = localizer.GetString( XmlNodes.honor );
                honorLabel.Font = localizer.GetFont( XmlNodes.honor );

                serialLabel.Text = localizer.GetString( XmlNodes.serial );
                serialLabel.Font = localizer.GetFont( XmlNodes.serial );

                companyLabel.Text = localizer.GetString( XmlNodes.company );
                companyLabel.Font = localizer.GetFont( XmlNodes.company );
                // The row is shown only when the attribute text is exactly "Visible"; any other
                // value hides both the label and the edit box.
                companyLabel.Visible = companyEdit.Visible = localizer.GetAttribute( XmlNodes.company, XmlAttributes.visible ).ToString() == "Visible" ? true : false;

                emailLabel.Text = localizer.GetString( XmlNodes.email );
                emailLabel.Font = localizer.GetFont( XmlNodes.email );

                reservedLabel.Text = localizer.GetString( XmlNodes.reserved );
                reservedLabel.Font = localizer.GetFont( XmlNodes.reserved );
                reservedLabel.Visible = reservedEdit.Visible = localizer.GetAttribute( XmlNodes.reserved, XmlAttributes.visible ).ToString() == "Visible" ? true : false;

                sendRequestBtn.Text = localizer.GetString( XmlNodes.sendRequest );
                sendRequestBtn.NormalSkin = localizer.GetImage( XmlNodes.sendRequest, XmlAttributes.img_bkg_reg );
                sendRequestBtn.ActiveSkin = localizer.GetImage( XmlNodes.sendRequest, XmlAttributes.img_bkg_reg_highlight );
                sendRequestBtn.PressedSkin = localizer.GetImage( XmlNodes.sendRequest, XmlAttributes.img_bkg_reg_pressed ); 
            }
            catch
            {}
        }

		/// <summary>
		/// Invokes the handlers in subscription order with this panel as sender; it does nothing
		/// when no handler is attached.
		/// </summary>
		internal virtual void OnEmailSent( EventArgs args )
		{
			if(EmailSentEvent != null)
				EmailSentEvent( this, args );
		}
    }
}
