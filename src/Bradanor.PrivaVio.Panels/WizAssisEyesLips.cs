/*
 * A wizard page on which the user binds eye and lip positions in the shared work area. Each button
 * makes sure the WorkAreaBinder tool is active in the ToolsManager singleton, then sets the part
 * to be bound. The WorkArea singleton's LipsPositionChanged and EyesPositionChanged flags decide
 * the text of the two status labels. Those labels are refreshed when the page becomes visible and
 * when BindContextChanged fires. Hiding the page, going Back, Finish, or a confirmed Next returns
 * the tool to ParamEditor. Hints go to the hosting form, which receives them as IHintNotify.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Panels 
{
	/// <summary>
	/// Wizard page for defining eyes and lips positions.
	/// </summary>
	public class WizAssisEyesLips : System.Windows.Forms.UserControl, ILocalizable, IWizardPage
	{
		private Bradanor.PrivaVio.Gui.SkinButton selEyesBtn;
		private Bradanor.PrivaVio.Gui.SkinButton selLipsBtn;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label eyesLabel;
		private System.Windows.Forms.Label lipsLabel;
		private System.Windows.Forms.Label headerLabel;
		/// <summary>
		/// Owns the ToolTip, so disposing this container in Dispose releases it too.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		// Constructor
		public WizAssisEyesLips()
		{
			// Must run first, because Localize and every handler below use the controls created
			// here.
			InitializeComponent();

			// Double buffering keeps the skinned buttons from flickering on repaint.
			SetStyle( ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );
			UpdateStyles();		
		}

		#region Dispose and Localization
		
		/// Clean up any resources being used
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisEyesLips));
			this.selEyesBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.selLipsBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.headerLabel = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.eyesLabel = new System.Windows.Forms.Label();
			this.lipsLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// selEyesBtn
			// 
			this.selEyesBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.selEyesBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selEyesBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selEyesBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.selEyesBtn.Location = new System.Drawing.Point(27, 80);
			this.selEyesBtn.LockResize = false;
			this.selEyesBtn.Name = "selEyesBtn";
			this.selEyesBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selEyesBtn.NormalSkin")));
			this.selEyesBtn.ShowShadow = false;
			this.selEyesBtn.Size = new System.Drawing.Size(192, 24);
			this.selEyesBtn.TabIndex = 3;
			this.selEyesBtn.Text = "Select eyes position";
			this.selEyesBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.selEyesBtn.Click += new System.EventHandler(this.selEyesBtn_Click);
			this.selEyesBtn.MouseEnter += new System.EventHandler(this.selEyesBtn_MouseEnter);
			this.selEyesBtn.MouseLeave += new System.EventHandler(this.selEyesBtn_MouseLeave);
			this.selEyesBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selEyesBtn_MouseDown);
			// 
			// selLipsBtn
			// 
			this.selLipsBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.selLipsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selLipsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.selLipsBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.selLipsBtn.Location = new System.Drawing.Point(27, 137);
			this.selLipsBtn.LockResize = false;
			this.selLipsBtn.Name = "selLipsBtn";
			this.selLipsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selLipsBtn.NormalSkin")));
			this.selLipsBtn.ShowShadow = false;
			this.selLipsBtn.Size = new System.Drawing.Size(192, 24);
			this.selLipsBtn.TabIndex = 2;
			this.selLipsBtn.Text = "Select lips position";
			this.selLipsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.selLipsBtn.Click += new System.EventHandler(this.selLipsBtn_Click);
			this.selLipsBtn.MouseEnter += new System.EventHandler(this.selEyesBtn_MouseEnter);
			this.selLipsBtn.MouseLeave += new System.EventHandler(this.selEyesBtn_MouseLeave);
			this.selLipsBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selEyesBtn_MouseDown);
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(240, 69);
			this.headerLabel.TabIndex = 4;
			this.headerLabel.Text = "Eyes and lips position";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// eyesLabel
			// 
			this.eyesLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.eyesLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.eyesLabel.Location = new System.Drawing.Point(8, 192);
			this.eyesLabel.Name = "eyesLabel";
			this.eyesLabel.Size = new System.Drawing.Size(224, 23);
			this.eyesLabel.TabIndex = 5;
			this.eyesLabel.Text = "Eyes position is not defined yet.";
			this.eyesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lipsLabel
			// 
			this.lipsLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lipsLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.lipsLabel.Location = new System.Drawing.Point(8, 224);
			this.lipsLabel.Name = "lipsLabel";
			this.lipsLabel.Size = new System.Drawing.Size(224, 23);
			this.lipsLabel.TabIndex = 0;
			this.lipsLabel.Text = "Lips position is not defined yet.";
			this.lipsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// WizAssisEyesLips
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.lipsLabel);
			this.Controls.Add(this.eyesLabel);
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.selEyesBtn);
			this.Controls.Add(this.selLipsBtn);
			this.Name = "WizAssisEyesLips";
			this.Size = new System.Drawing.Size(240, 272);
			this.VisibleChanged += new System.EventHandler(this.WizAssisEyesLips_VisibleChanged);
			this.Load += new System.EventHandler(this.WizAssisEyesLips_Load);
			this.ResumeLayout(false);

		}
		#endregion

        #region ILocalizable Members

		public void Localize( Localizer localizer )
		{
            try
            {
                // With no localizer, the designer texts and skins stay as they are.
                if( null == localizer )
					return;

				// SelEyesBtn
				selEyesBtn.NormalSkin = localizer.GetImage( XmlNodes.SelectEyePos );
				// The designer sets only NormalSkin, so the active and pressed skins exist only
				// after Localize runs with a localizer.
				selEyesBtn.ActiveSkin = localizer.GetImage( XmlNodes.SelectEyePos, XmlAttributes.Active );
				selEyesBtn.PressedSkin = localizer.GetImage( XmlNodes.SelectEyePos, XmlAttributes.Pressed );
				selEyesBtn.Text = localizer.GetString( XmlNodes.SelectEyePos );
				// The hint text is stored per button on the ToolTip, and the MouseEnter handler
				// reads it back using the sender.
				toolTip.SetToolTip( selEyesBtn, localizer.GetHint( XmlNodes.SelectEyePos ) );

				// SelLipsBtn
				selLipsBtn.NormalSkin = localizer.GetImage( XmlNodes.SelectLipsPos );
				selLipsBtn.ActiveSkin = localizer.GetImage( XmlNodes.SelectLipsPos, XmlAttributes.Active );
				selLipsBtn.PressedSkin = localizer.GetImage( XmlNodes.SelectLipsPos, XmlAttributes.Pressed );
				selLipsBtn.Text = localizer.GetString( XmlNodes.SelectLipsPos );
				toolTip.SetToolTip( selLipsBtn, localizer.GetHint( XmlNodes.SelectLipsPos ) );

				// headerLabel
				headerLabel.Text = localizer.GetString( XmlNodes.EyesAndLipsPosHeader );

            }
            catch( Exception ex )
            {
				throw ex;
            }
		}

        #endregion

        private void selLipsBtn_Click(object sender, System.EventArgs e)
		{
			// Without layers there is nothing to bind, so the button does nothing.
			if(!WorkArea.Instance.HasLayers)
				return;

			// CurrentTool is assigned only when another tool is active, so an already active
			// binder is left as it is.
			if(ToolsManager.Instance.CurrentTool != Tool.WorkAreaBinder)
					ToolsManager.Instance.CurrentTool = Tool.WorkAreaBinder;

			// The cast relies on ToolObject being a WorkAreaBinder after the switch above; if it
			// is not, wab is null and the next line throws.
			WorkAreaBinder wab = ToolsManager.Instance.ToolObject as WorkAreaBinder;
			// The eyes handler below follows the same steps and differs only in setting
			// BindLevel.Eyes here.
			wab.CurrentBindLevel = BindLevel.Lips;
		}

		/// <summary>
		/// Same sequence as selLipsBtn_Click, including the silent return when the work area has no
		/// layers.
		/// </summary>
		private void selEyesBtn_Click(object sender, System.EventArgs e)
		{
			
			if(!WorkArea.Instance.HasLayers)
				return;

			if(ToolsManager.Instance.CurrentTool != Tool.WorkAreaBinder)
					ToolsManager.Instance.CurrentTool = Tool.WorkAreaBinder;

      
			WorkAreaBinder wab = ToolsManager.Instance.ToolObject as WorkAreaBinder;
			wab.CurrentBindLevel = BindLevel.Eyes;
		}

        public int OnWizardNext(IWizardSheet wizSheet)
        {
			// A confirmation appears if either the lips or the eyes position is still unchanged;
			// declining returns -1 without switching tools, and only the path that returns 0
			// restores the parameter editor.
			if( !WorkArea.Instance.LipsPositionChanged || !WorkArea.Instance.EyesPositionChanged )
			{
                // Only an explicit No cancels; any other dialog result falls through and proceeds.
                // For example, with lips changed but eyes unchanged, the dialog is shown, and Yes
                // leads to the return of 0.
                DialogResult res = MessageShower.ShowConfirmYesNo1( WorkArea.Instance.Localizer.GetString( XmlNodes.FacepartExist ) );

				if( res == DialogResult.No )
					return -1;
			}

			ToolsManager.Instance.CurrentTool = Tool.ParamEditor;
            return 0;
        }

        /// <summary>
        /// Going back never asks for confirmation, whatever the state of the position flags.
        /// </summary>
        public int OnWizardBack(IWizardSheet wizSheet)
        {
			ToolsManager.Instance.CurrentTool = Tool.ParamEditor;
            return 0;
        }

        /// <summary>
        /// Like Back, Finish always succeeds and leaves the binder tool.
        /// </summary>
        public int OnWizardFinish(IWizardSheet wizSheet)
        {
			ToolsManager.Instance.CurrentTool = Tool.ParamEditor;
            return 0;
        }

		/// <summary>
		/// Nothing happens on activation; the labels are refreshed by the VisibleChanged handler
		/// instead.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}


		private void WizAssisEyesLips_VisibleChanged(object sender, System.EventArgs e)
		{
			// Labels are refreshed only when the page sits in an AnimationPanel that is not
			// animating; in any other parent they keep their previous text.
			bool fRunMode = ( Parent is AnimationPanel ) // панель с предпросмотром
				&& !((AnimationPanel)Parent).IsAnimate;

			// Example: the page is shown in a non-animating AnimationPanel with lips changed and
			// eyes unchanged. lipsLabel gets LipsPosChangedText and eyesLabel gets
			// EyesPosNotChangedText.
			if( Visible )
			{
				if( fRunMode )
				{
					if(WorkArea.Instance.LipsPositionChanged)
						lipsLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.LipsPosChangedText);
					else
						lipsLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.LipsPosNotChangedText);

					if(WorkArea.Instance.EyesPositionChanged)
						eyesLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.EyesPosChangedText);
					else
						eyesLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.EyesPosNotChangedText);
				}
			}

			// Hiding the page always restores the parameter editor, whatever the parent, so the
			// binder tool never stays active after leaving this step.
			if(!Visible)
			{
				ToolsManager.Instance.CurrentTool = Tool.ParamEditor;
			}
		}

		/// <summary>
		/// Отобразить hint-ы для кнопок
		/// </summary>
		private void selEyesBtn_MouseDown(object sender, MouseEventArgs e)
		{
			// FindForm returns null while the page is not on a form; then no hint call is made.
			// Otherwise the form must implement IHintNotify for the cast.
			Form formParent = FindForm();
			if( null != formParent )
				((IHintNotify)formParent).HideHint();
		}

		private void selEyesBtn_MouseEnter( object sender, EventArgs e )
		{
			Form formParent = FindForm();
			// Both buttons share this handler, so the hint text is taken from whichever control
			// raised the event; the ToolTip itself is inactive and serves only as storage.
			if( null != formParent )
				((IHintNotify)formParent).ShowHint(toolTip.GetToolTip(sender as Control));
		}

		/// <summary>
		/// Both leaving and pressing a button hide the hint, so a hint shown on enter does not
		/// linger after a click.
		/// </summary>
		private void selEyesBtn_MouseLeave( object sender, EventArgs e )
		{
			Form formParent = FindForm();
			if( null != formParent )
				((IHintNotify)formParent).HideHint();
		}

		/// <summary>
		/// The subscription is made when the control loads, not in the constructor, so
		/// WorkArea.Instance is first used here.
		/// </summary>
		private void WizAssisEyesLips_Load(object sender, System.EventArgs e)
		{
			// While the page is visible, this handler keeps both status labels in step with each
			// bind change.
			WorkArea.Instance.BindContextChanged += new EventHandler( workArea_BindContextChanged );
		}
		/// <summary>
		/// Изменен текущий контекст привязки
		/// </summary>
		private void workArea_BindContextChanged( object sender, EventArgs e )
		{
			// обновить вид для правой панели
			if( Visible )
			{
				// The same label choice as in the VisibleChanged handler, but without the
				// AnimationPanel check, so it updates in any parent while the page is visible.
				if(WorkArea.Instance.LipsPositionChanged)
					lipsLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.LipsPosChangedText);
				else
					lipsLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.LipsPosNotChangedText);
				if(WorkArea.Instance.EyesPositionChanged)
					eyesLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.EyesPosChangedText);
				else
					eyesLabel.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.EyesPosNotChangedText);
			}
		}
	}
}
