/*
 * Hosts a print wizard beneath a thin gradient strip, gives the wizard the work area, and passes
 * the wizard's close request on as this control's own CloseWizard event. The wizard's close
 * handler is attached in Load, so nothing is passed on before the control has loaded. Whenever the
 * panel is hidden the wizard is sent back to its start page. On every visibility change the wizard
 * also takes its animation flag from the options panel singleton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Bradanor.PrivaVio.Print;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// This User Control is the switch hub for the other PrintWizardPage objects.
	/// </summary>
	public class PrintPanel : System.Windows.Forms.UserControl, ILocalizable
	{
		private Bradanor.PrivaVio.Gui.GradientPanel gradientPanel;
		private Bradanor.PrivaVio.Print.PrintWizard  printWizard;
		public delegate void CloseWizardHandler(object sender, EventArgs e);
		public event CloseWizardHandler CloseWizard;

		private WorkArea workArea;
		private System.ComponentModel.IContainer components = null;
		
		#region PrintPanels Construction
		//Initialize the Wizard
		public PrintPanel(WorkArea workArea)
		{
            this.InitializeComponent();
            // The wizard is created inside InitializeComponent, so the work area can only be
            // handed to it after that call; setting it earlier would dereference a null field.
            this.workArea             = workArea;
            this.printWizard.WorkArea = workArea;

			// Set flicker preventing init code
			this.SetStyle(  ControlStyles.AllPaintingInWmPaint
				| ControlStyles.UserPaint
				| ControlStyles.DoubleBuffer
				, true);
			// UpdateStyles makes the style bits set above take effect on the existing control.
			this.UpdateStyles();
		}
		
		protected override void Dispose(bool disposing)
		{
			if(disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.printWizard = new Bradanor.PrivaVio.Print.PrintWizard();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = true;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(216, 8);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// printWizard
			// 
			this.printWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.printWizard.Location = new System.Drawing.Point(0, 8);
			this.printWizard.Name = "printWizard";
			this.printWizard.NextActivePage = (int)Bradanor.PrivaVio.Print.PrintWizardPages.Start;
			this.printWizard.Size = new System.Drawing.Size(216, 496);
			this.printWizard.TabIndex = 1;
			
			//
			// PrintPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.printWizard);
			this.Controls.Add(this.gradientPanel);
			this.Name = "PrintPanel";
			this.Size = new System.Drawing.Size(216, 504);
			this.VisibleChanged += new System.EventHandler(this.PrintPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.PrintPanel_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Localize the strings not already done in other user controls.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				// protect against null
				if(localizer == null)
					return;

				// The panel's description is set on the localizer before the wizard localizes its
				// own pages.
				localizer.Description = localizer.GetString(XmlNodes.LPanelPrint);
				printWizard.Localize(localizer);
			}
			catch(Exception e)
			{throw e;}
		}
		/// <summary>
		/// The null check skips raising the event when no one has subscribed, which would otherwise
		/// throw a NullReferenceException.
		/// </summary>
		protected virtual void OnCloseWizardEvent(EventArgs e)
		{
			if(CloseWizard != null) CloseWizard(this, e);
		}
		#endregion

		#region UserControl Code
		private void PrintPanel_Load(object sender, System.EventArgs e)
		{
			// The relay to CloseWizard only exists once this subscription is made, and it is made
			// here on Load rather than in the constructor.
			this.printWizard.CloseWizard += new Bradanor.PrivaVio.Print.PrintWizard.CloseWizardHandler(this.printWizard_CloseWizard);
		}

		private void printWizard_CloseWizard(object sender, EventArgs e)
		{
			OnCloseWizardEvent(e);		
		}

		private void PrintPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			if(!this.Visible)
			{
				// The reset happens only on hide, so the wizard opens on its start page the next
				// time the panel is shown.
				this.printWizard.NextActivePage = (int)PrintWizardPages.Start;
			}
			// This runs on both show and hide, so the flag is re-read from the options panel each
			// time visibility flips.
			this.printWizard.AnimationSwitch = OptionsPanel.Instance.GradientSwitchFlag;
		}
		
		
		#endregion

	}

}
