/*
 * A panel where the user enters an activation code and sees how to request one by email, along
 * with a hardware code. Each time the panel becomes visible, it copies the inherited hardwarecode
 * value into its read-out box. Localize replaces the designer's default texts and fonts. Register,
 * called through the RegForm base, passes the typed code to HMHelper.Register and turns the
 * outcome into a numeric status.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary for ActEmailPanel.
	/// </summary>
	public class ActEmailPanel : RegForm, ILocalizable
	{
		[DllImport("HMCode.dll", CharSet=CharSet.Auto, CallingConvention = CallingConvention.StdCall) ]
		private static extern uint LicenseTest(uint dwCode);	

		private SkinLabel hdCodeLabel;
		private SkinLabel actCodeLabel;
		private SkinEdit actCodeEdit;
		private SkinLabel instructionsLabel;
		private SkinLabel contactLabel;
		private SkinLabel contactValueLabel;
		private SkinLabel enterCodeLabel;
		private SkinLabel sendEmailRequest;
		private SkinEdit hdCodeEdit;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ActEmailPanel()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is released only on a managed dispose; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.hdCodeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.actCodeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.actCodeEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            this.instructionsLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.contactLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.contactValueLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.enterCodeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.sendEmailRequest = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.hdCodeEdit = new Bradanor.PrivaVio.Gui.SkinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.hdCodeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actCodeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionsLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactValueLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterCodeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendEmailRequest)).BeginInit();
            this.SuspendLayout();
            // 
            // hdCodeLabel
            // 
            this.hdCodeLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hdCodeLabel.Location = new System.Drawing.Point(64, 232);
            this.hdCodeLabel.Name = "hdCodeLabel";
            this.hdCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.hdCodeLabel.Size = new System.Drawing.Size(152, 20);
            this.hdCodeLabel.TabIndex = 18;
            this.hdCodeLabel.Text = "Hardware code";
            this.hdCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // actCodeLabel
            // 
            this.actCodeLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.actCodeLabel.Location = new System.Drawing.Point(56, 44);
            this.actCodeLabel.Name = "actCodeLabel";
            this.actCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.actCodeLabel.Size = new System.Drawing.Size(168, 19);
            this.actCodeLabel.TabIndex = 3;
            this.actCodeLabel.Text = "Activation Code";
            this.actCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // actCodeEdit
            // 
            this.actCodeEdit.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.actCodeEdit.EndColor = System.Drawing.Color.Empty;
            this.actCodeEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.actCodeEdit.Location = new System.Drawing.Point(240, 44);
            this.actCodeEdit.Name = "actCodeEdit";
            this.actCodeEdit.Size = new System.Drawing.Size(152, 20);
            this.actCodeEdit.StartColor = System.Drawing.Color.Empty;
            this.actCodeEdit.TabIndex = 1;
            this.actCodeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // instructionsLabel
            // 
            this.instructionsLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.instructionsLabel.Location = new System.Drawing.Point(8, 148);
            this.instructionsLabel.Name = "instructionsLabel";
            this.instructionsLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.instructionsLabel.Size = new System.Drawing.Size(432, 40);
            this.instructionsLabel.TabIndex = 20;
            this.instructionsLabel.Text = "To activate your copy of PrivaVio by email please contact us and report your pe" +
                "rsonal hardwarecode,that is written below, and serial code, that can be found on" +
                " your CD-box";
            this.instructionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.instructionsLabel.Click += new System.EventHandler(this.instructionsLabel_Click);
            // 
            // contactLabel
            // 
            this.contactLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.contactLabel.Location = new System.Drawing.Point(64, 200);
            this.contactLabel.Name = "contactLabel";
            this.contactLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.contactLabel.Size = new System.Drawing.Size(152, 19);
            this.contactLabel.TabIndex = 21;
            this.contactLabel.Text = "Contact e-mail:";
            this.contactLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contactValueLabel
            // 
            this.contactValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.contactValueLabel.Location = new System.Drawing.Point(256, 200);
            this.contactValueLabel.Name = "contactValueLabel";
            this.contactValueLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.contactValueLabel.Size = new System.Drawing.Size(176, 19);
            this.contactValueLabel.TabIndex = 22;
            this.contactValueLabel.Text = "activation@vendor.example";
            this.contactValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // enterCodeLabel
            // 
            this.enterCodeLabel.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.enterCodeLabel.Location = new System.Drawing.Point(8, 4);
            this.enterCodeLabel.Name = "enterCodeLabel";
            this.enterCodeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.enterCodeLabel.Size = new System.Drawing.Size(432, 36);
            this.enterCodeLabel.TabIndex = 24;
            this.enterCodeLabel.Text = "If youalready have an activation code please enter it in the field below";
            this.enterCodeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sendEmailRequest
            // 
            this.sendEmailRequest.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.sendEmailRequest.Location = new System.Drawing.Point(8, 76);
            this.sendEmailRequest.Name = "sendEmailRequest";
            this.sendEmailRequest.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sendEmailRequest.Size = new System.Drawing.Size(424, 24);
            this.sendEmailRequest.TabIndex = 25;
            this.sendEmailRequest.Text = "To send an email request to get activation code please click GetActivationCode bu" +
                "tton";
            this.sendEmailRequest.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // hdCodeEdit
            // 
            this.hdCodeEdit.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.hdCodeEdit.EndColor = System.Drawing.Color.Empty;
            this.hdCodeEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.hdCodeEdit.Location = new System.Drawing.Point(248, 232);
            this.hdCodeEdit.Name = "hdCodeEdit";
            this.hdCodeEdit.Size = new System.Drawing.Size(128, 20);
            this.hdCodeEdit.StartColor = System.Drawing.Color.Empty;
            this.hdCodeEdit.TabIndex = 2;
            this.hdCodeEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ActEmailPanel
            // 
            this.Controls.Add(this.hdCodeEdit);
            this.Controls.Add(this.sendEmailRequest);
            this.Controls.Add(this.enterCodeLabel);
            this.Controls.Add(this.contactValueLabel);
            this.Controls.Add(this.contactLabel);
            this.Controls.Add(this.instructionsLabel);
            this.Controls.Add(this.actCodeEdit);
            this.Controls.Add(this.actCodeLabel);
            this.Controls.Add(this.hdCodeLabel);
            this.Name = "ActEmailPanel";
            this.Size = new System.Drawing.Size(448, 264);
            this.Load += new System.EventHandler(this.ActEmailPanel_Load);
            this.VisibleChanged += new System.EventHandler(this.ActEmailPanel_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ActEmailPanel_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.hdCodeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actCodeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionsLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactValueLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.enterCodeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sendEmailRequest)).EndInit();
            this.ResumeLayout(false);
        }
		#endregion

		private void companyLabel_Click(object sender, System.EventArgs e)
		{
		}

		private void companyEdit_Load(object sender, System.EventArgs e)
		{

		}

		private void nameEdit_Load(object sender, System.EventArgs e)
		{

		}

		private void ActEmailPanel_Load(object sender, System.EventArgs e)
		{			
		}

		private void sendEmailBtn_Click(object sender, System.EventArgs e)
		{				
		}

		private void ActEmailPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// This refreshes on every show rather than once at load, so the box matches whatever
			// hardwarecode holds at that moment.
			if (Visible)
				hdCodeEdit.Text = hardwarecode;
		}

		/// <summary>
		/// Status codes: 7 when the activation box is empty, 0 when HMHelper.Register accepts the
		/// code, 8 when it rejects it, and 9 when the call throws. Because the empty check runs
		/// first, an empty string never reaches HMHelper.
		/// </summary>
		public override int Register()
		{
			if (actCodeEdit.Text == String.Empty)
				return 7;
			try
			{
				return ((HMHelper.Register(actCodeEdit.Text.ToString()) == true) ? 0 : 8);
			}
			catch
			{
				return 9; 
			}
		}

		public void Localize(Localizer localizer)
		{
			this.instructionsLabel.Text = localizer.GetString(XmlNodes.Req1);
			this.instructionsLabel.Font = localizer.GetFont(XmlNodes.Req1);
			this.contactLabel.Text = localizer.GetString(XmlNodes.Req2);
			this.contactLabel.Font = localizer.GetFont(XmlNodes.Req2);
			this.contactValueLabel.Text = localizer.GetString(XmlNodes.Req3);
			this.contactValueLabel.Font = localizer.GetFont(XmlNodes.Req3);
			this.hdCodeLabel.Text = localizer.GetString(XmlNodes.Req4);
			this.hdCodeLabel.Font = localizer.GetFont(XmlNodes.Req4);
			// The hardware code box gets only a font here, because its text is filled from
			// hardwarecode when the panel is shown.
			this.hdCodeEdit.Font = localizer.GetFont(XmlNodes.Req5);
			this.enterCodeLabel.Text = localizer.GetString(XmlNodes.Req6);
			this.enterCodeLabel.Font = localizer.GetFont(XmlNodes.Req6);
			this.actCodeLabel.Text = localizer.GetString(XmlNodes.Req7);
			this.actCodeLabel.Font = localizer.GetFont(XmlNodes.Req7);
			this.sendEmailRequest.Text = localizer.GetString(XmlNodes.Req8);
			this.sendEmailRequest.Font = localizer.GetFont(XmlNodes.Req8);
		}

		private void instructionsLabel_Click(object sender, System.EventArgs e)
		{

		}

		private void ActEmailPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// This runs on every repaint, so the panel takes keyboard focus each time it is
			// painted.
			Focus();
		}
	}
}
