/*
 * Shows a borderless, rounded login dialog that collects a username and password and checks them
 * against a Google Data service or, when no service was given, against TwitterLoader.UserValid.
 * The OK button stays disabled until both fields hold text, and each field's TextChanged handler
 * re-evaluates this. A successful check sets DialogResult to OK, while a failed check shows a
 * message and leaves the dialog open for another try. Afterwards callers read User and, on the
 * service path, AuthenticationToken. Localized skins, texts and fonts are applied on Shown, not in
 * the constructors.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Google.GData.Client;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// A dialog to connect to a specific Google account.
	/// </summary>
	public class ClientLoginDlg : FadeForm, ILocalizable
    {
        #region Variables
        
        /// <summary>
		/// Contains all controls.
		/// </summary>        
		private GradientPanel mat;

        /// <summary>
		/// The OK button.
		/// </summary>        
		private SkinButton okBtn;

        /// <summary>
		/// The cancel button.
		/// </summary>        
		private SkinButton cancelBtn;

        /// <summary>
		/// The tooltip.
		/// </summary>        
		private System.Windows.Forms.ToolTip toolTip;
        
        /// <summary>
		/// Displays a caption.
		/// </summary>        
		private SkinLabel loginLabel;
        
        /// <summary>
		/// Displays a label.
		/// </summary>        
		private SkinLabel passwordLabel;
        
        /// <summary>
		/// Displays a label.
		/// </summary>        
		private SkinLabel userNameLabel;
        
        /// <summary>
		/// Enter the username here.
		/// </summary>        
		internal SkinEdit userName;

        /// <summary>
		/// Enter the password here.
		/// </summary>        
		internal SkinEdit password;

        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
        #endregion Variables

        #region Member

        /// <summary>
		/// The service to use.
		/// </summary>        
        private Service service;

        /// <summary>
		/// The authentication token.
		/// </summary>        
        private string authToken;

        #endregion Member
        
        #region Constructor

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="serviceToUse">We work with this specific api</param>
        /// <param name="username">Preset the username</param>
        public ClientLoginDlg(Service serviceToUse, string username) : base()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.            
            InitializeComponent();

            // Double-buffered user painting keeps the gradient panel and the rounded region from
            // flickering; UpdateStyles pushes the changed style bits to the already created
            // window.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
            this.UpdateStyles();

            // A non-null service selects the Google branch of okBtn_Click.
            service = serviceToUse;
            // Setting the text fires userName_TextChanged, but OK stays disabled because the
            // password is still empty.
            userName.Text = username;
        }

        /// <summary>
        /// Creates a new instance of this class.
        /// </summary>
        /// <param name="username">Preset the username</param>
        public ClientLoginDlg(string username) : base()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();

            // Same paint styles as the other constructor.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,true);
            this.UpdateStyles();

            // service stays null here, so okBtn_Click always takes the Twitter branch.
            userName.Text = username;
        }
        #endregion Constructor

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components such as the tooltip are released on an explicit dispose; the
            // finalizer path goes straight to the base class.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientLoginDlg));
            this.mat = new GradientPanel();
            this.password = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.userName = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.passwordLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.userNameLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.okBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.loginLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.passwordLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // mat
            // 
            this.mat.BackColor = System.Drawing.SystemColors.Control;
            this.mat.Caption = null;
            this.mat.Controls.Add(this.password);
            this.mat.Controls.Add(this.userName);
            this.mat.Controls.Add(this.passwordLabel);
            this.mat.Controls.Add(this.userNameLabel);
            this.mat.Controls.Add(this.cancelBtn);
            this.mat.Controls.Add(this.okBtn);
            this.mat.Controls.Add(this.loginLabel);
            this.mat.CornerRadius = 10;
            this.mat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mat.EndColor = System.Drawing.Color.FromArgb(((byte)(251)), ((byte)(239)), ((byte)(240)));
            this.mat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.mat.HorizontalScroll = false;
            this.mat.InnerShadow = false;
            this.mat.Location = new System.Drawing.Point(0, 0);
            this.mat.Name = "mat";
            this.mat.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
            this.mat.ShadowStyle = ShadowStyle.BottomRight;
            this.mat.ShowLineBorder = false;
            this.mat.ShowShadow = true;
            this.mat.Size = new System.Drawing.Size(211, 163);
            this.mat.StartColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(199)), ((byte)(201)));
            this.mat.TabIndex = 0;
            this.mat.VerticalScroll = false;
            // 
            // password
            // 
            this.password.EndColor = System.Drawing.Color.White;
            this.password.ForeColor = System.Drawing.Color.Black;
            this.password.Location = new System.Drawing.Point(15, 98);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.password.Size = new System.Drawing.Size(178, 22);
            this.password.StartColor = System.Drawing.Color.Black;
            this.password.TabIndex = 17;
            this.password.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.password.TextChanged += new System.EventHandler(this.password_TextChanged);
            // 
            // userName
            // 
            this.userName.EndColor = System.Drawing.Color.White;
            this.userName.ForeColor = System.Drawing.Color.Black;
            this.userName.Location = new System.Drawing.Point(15, 51);
            this.userName.Name = "userName";
            this.userName.PasswordChar = '\0';
            this.userName.Size = new System.Drawing.Size(178, 22);
            this.userName.StartColor = System.Drawing.Color.Black;
            this.userName.TabIndex = 16;
            this.userName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.userName.TextChanged += new System.EventHandler(this.userName_TextChanged);
            // 
            // passwordLabel
            // 
            this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
            this.passwordLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.passwordLabel.ForeColor = System.Drawing.Color.Black;
            this.passwordLabel.Location = new System.Drawing.Point(12, 78);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.passwordLabel.Size = new System.Drawing.Size(184, 15);
            this.passwordLabel.TabIndex = 168;
            this.passwordLabel.Text = "Password";
            this.passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // userNameLabel
            // 
            this.userNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.userNameLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.userNameLabel.ForeColor = System.Drawing.Color.Black;
            this.userNameLabel.Location = new System.Drawing.Point(12, 33);
            this.userNameLabel.Name = "userNameLabel";
            this.userNameLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.userNameLabel.Size = new System.Drawing.Size(181, 15);
            this.userNameLabel.TabIndex = 162;
            this.userNameLabel.Text = "Username";
            this.userNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cancelBtn.ForeColor = System.Drawing.Color.White;
            this.cancelBtn.Location = new System.Drawing.Point(112, 126);
            this.cancelBtn.LockResize = false;
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
            this.cancelBtn.Size = new System.Drawing.Size(90, 30);
            this.cancelBtn.TabIndex = 10;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(64)));
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.BackColor = System.Drawing.Color.Transparent;
            this.okBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.okBtn.Enabled = false;
            this.okBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.okBtn.ForeColor = System.Drawing.Color.White;
            this.okBtn.Location = new System.Drawing.Point(8, 126);
            this.okBtn.LockResize = false;
            this.okBtn.Name = "okBtn";
            this.okBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("okBtn.NormalSkin")));
            this.okBtn.Size = new System.Drawing.Size(90, 30);
            this.okBtn.TabIndex = 1;
            this.okBtn.Text = "Ok";
            this.okBtn.TransparentColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(0)), ((byte)(64)));
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // loginLabel
            // 
            this.loginLabel.BackColor = System.Drawing.Color.Transparent;
            this.loginLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.loginLabel.ForeColor = System.Drawing.Color.White;
            this.loginLabel.Location = new System.Drawing.Point(8, 5);
            this.loginLabel.Name = "loginLabel";
            this.loginLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.loginLabel.Size = new System.Drawing.Size(194, 23);
            this.loginLabel.TabIndex = 131;
            this.loginLabel.Text = "Log in";
            this.loginLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ClientLoginDlg
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(211, 163);
            this.ControlBox = false;
            this.Controls.Add(this.mat);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ClientLoginDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ColorPickerDlg";
            this.SizeChanged += new System.EventHandler(this.PicasaDlg_SizeChanged);
            this.Shown += new System.EventHandler(this.ClientLoginDlg_Shown);
            this.mat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.passwordLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userNameLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cancelBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.loginLabel)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion Windows Form Designer Code
        /// <summary>
        /// If the user wants to cancel this method is called.
        /// </summary>
        /// <param name="sender">The cancel button</param>
        /// <param name="e">Additional event data</param>
		private void cancelBtn_Click(object sender, System.EventArgs e)
        {
            // Clears any token from an earlier successful try, so a caller reading
            // AuthenticationToken after a cancel gets an empty string.
            authToken = string.Empty;
			// cancelBtn also has DialogResult.Cancel and is the form's CancelButton, so the caller
			// sees Cancel, and Esc ends up here too.
			this.Close();
        }

        /// <summary>
        /// Called when the size of this dialog has changed.
        /// </summary>
        /// <param name="sender">The sender of this event</param>
        /// <param name="e">Additional event data</param>
        private void PicasaDlg_SizeChanged(object sender, System.EventArgs e)
        {
            // Skips rebuilding the region while the form has no width or height.
            if(this.Width != 0 && this.Height != 0)
            {
                // The borderless form is clipped to a rounded rectangle whose 10, 10 corners match
                // mat.CornerRadius of 10, and it is rebuilt on every resize because a region has a
                // fixed size.
                Region = NativeMethods.CreateRoundRectRgn(this.ClientRectangle,10,10);
            }
        }

        #region ILocalization Members

        /// <summary>
        /// Called to update all visual resources
        /// </summary>
        /// <param name="localizer">A pointer to the Localizer class that keeps track of the resources.</param>
        public void Localize(Localizer localizer)
        {            
            // Any exception from the localizer is swallowed, so values assigned before the failure
            // are kept and the rest keep their designer defaults.
            try
            {
                // Without a localizer the designer texts, skins and fonts stay.
                if(localizer == null)
                    return;

                // Each button takes its four skin states, text and tooltip from a single node, so
                // all of its looks stay consistent.
                this.okBtn.NormalSkin = localizer.GetImage(XmlNodes.OkBtnNode);
                this.okBtn.ActiveSkin = localizer.GetImage(XmlNodes.OkBtnNode, XmlAttributes.ActiveSkin);
                this.okBtn.PressedSkin = localizer.GetImage(XmlNodes.OkBtnNode, XmlAttributes.PressedSkin);
                this.okBtn.DisabledSkin = localizer.GetImage(XmlNodes.OkBtnNode, XmlAttributes.DisabledSkin);
                this.okBtn.Text = localizer.GetString(XmlNodes.OkBtnNode);
                this.toolTip.SetToolTip(this.okBtn, localizer.GetHint(XmlNodes.OkBtnNode));

                this.cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.CancelBtnNode);
                this.cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.CancelBtnNode, XmlAttributes.ActiveSkin);
                this.cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.CancelBtnNode,XmlAttributes.PressedSkin);
                this.cancelBtn.DisabledSkin = localizer.GetImage(XmlNodes.CancelBtnNode,XmlAttributes.DisabledSkin);
                this.cancelBtn.Text = localizer.GetString(XmlNodes.CancelBtnNode);
                this.toolTip.SetToolTip(this.cancelBtn,localizer.GetHint(XmlNodes.CancelBtnNode));

                // The caption takes its text from LoginDlg but its color and font from
                // LoginDlgLabel1.
                loginLabel.Text=localizer.GetString(XmlNodes.LoginDlg);
				loginLabel.ForeColor= localizer.GetTextColor(XmlNodes.LoginDlgLabel1);
				loginLabel.Font = localizer.GetFont(XmlNodes.LoginDlgLabel1);

				userNameLabel.Text=localizer.GetString(XmlNodes.LoginDlgUserName);
				// Both field labels share the comment text color and the LoginDlgLabel2 font, so
				// they always look alike.
				userNameLabel.ForeColor= localizer.GetColor(XmlNodes.nodeCommentTextColor, XmlAttributes.valueCommentTextColor);
				userNameLabel.Font = localizer.GetFont(XmlNodes.LoginDlgLabel2);

				passwordLabel.Text=localizer.GetString(XmlNodes.LoginDlgPassWord);
				passwordLabel.ForeColor= localizer.GetColor(XmlNodes.nodeCommentTextColor, XmlAttributes.valueCommentTextColor);
				passwordLabel.Font = localizer.GetFont(XmlNodes.LoginDlgLabel2);

			}
			catch
			{
			}
        }
        #endregion ILocalization Members

        #region Exposed Member

        /// <summary>
        /// Returns an authentication token if available, otherwise an empty string.
        /// </summary>
        public string AuthenticationToken
        {
            get
            {
                // Holds null until a cancel or the Google branch of okBtn_Click assigns it; the
                // Twitter branch never sets it.
                return authToken;
            }
        }
        /// <summary>
        /// Returns the entered username.
        /// </summary>
        public string User
        {
            get
            {
                // Read straight from the edit, so it returns whatever is typed, even after a
                // failed or cancelled login.
                return userName.Text;
            }
        }

		#endregion Exposed Member
		#region event handlers

        /// <summary>
        /// Test it.
        /// </summary>
        /// <param name="sender">Okay button</param>
        /// <param name="e">Additional event arguments</param>
		private void okBtn_Click(object sender, System.EventArgs e)
		{
            if(service != null)
            {
                try
                {
                    // Credentials must be set on the service before the token request uses them.
                    service.setUserCredentials(userName.Text, password.Text);
                    authToken = service.QueryClientLoginToken();
                    // A null or empty token counts as a failed login, the same as an exception.
                    if(!String.IsNullOrEmpty(authToken))
                    {
                        // When shown with ShowDialog, assigning DialogResult closes the dialog and
                        // returns OK to the caller.
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageShower.ShowInformOK(XmlNodes.LoginFailed);
                    }
                }
                catch
                {
                    // Network or authentication errors are caught and reported with the same
                    // message as an empty token, and the dialog stays open.
                    MessageShower.ShowInformOK(XmlNodes.LoginFailed);
                }
            }
            else
            {
                try
                {
                    // Without a service, the entered pair is checked by TwitterLoader.UserValid
                    // instead.
                    if(TwitterLoader.UserValid(userName.Text, password.Text))
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageShower.ShowInformOK(XmlNodes.TwitterWrongPasswordString);
                    }
                }
                catch
                {
                    // Exceptions from the check are shown as a wrong password, not passed on.
                    MessageShower.ShowInformOK(XmlNodes.TwitterWrongPasswordString);
                }
            }
		}

        /// <summary>
        /// Eg. enable okbtn.
        /// </summary>
        /// <param name="sender">Username edit</param>
        /// <param name="e">Additional event arguments</param>
        private void userName_TextChanged(object sender, System.EventArgs e)
        {
            // OK is enabled only when both fields are non-empty; for example, "a" with an empty
            // password keeps it disabled.
            if((userName.Text.Length > 0) && (password.Text.Length > 0))
            {
                okBtn.Enabled = true;
            }
            else
            {
                okBtn.Enabled = false;
            }
        }

        /// <summary>
        /// Eg. enable okbtn.
        /// </summary>
        /// <param name="sender">Password edit</param>
        /// <param name="e">Additional event arguments</param>
        private void password_TextChanged(object sender, System.EventArgs e)
        {
            // Mirrors the username handler so editing either field re-evaluates the same rule.
            if((userName.Text.Length > 0) && (password.Text.Length > 0))
            {
                okBtn.Enabled = true;
            }
            else
            {
                okBtn.Enabled = false;
            }
        }
		#endregion event handlers

        private void ClientLoginDlg_Shown(object sender, EventArgs e)
        {
            // Localizing on Shown reads Localizer.Instance at display time, and Invalidate
            // repaints with the newly assigned skins.
            Localize(Localizer.Instance);
            Invalidate();
        }
    }
}
