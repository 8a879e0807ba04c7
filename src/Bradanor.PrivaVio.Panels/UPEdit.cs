/*
 * A skinned wizard page with four navigation buttons and one link button. Each navigation button
 * points the hosting wizard sheet at a contour, face-type, colour-type or print page and registers
 * this page as that page's return point. The link button opens a URL read from the localizer.
 * Localize replaces the designer's texts, images and tooltips with localized ones. On activation,
 * and when the work area reports a loaded project, the page reloads the shared UPInfo data, and it
 * steers navigation only through the sheet's NextActivePage.
 */
namespace Bradanor.PrivaVio.Panels
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Resources;

	using Bradanor.PrivaVio;
	using Bradanor.PrivaVio.Core;
	using Bradanor.PrivaVio.Tools;
	using Bradanor.PrivaVio.Gui;
	using Bradanor.PrivaVio.IO;

	/// <summary>
	/// Wizard page that links back to the contour, face and colour editing pages, onward to
	/// printing, and out to a configured recommendations page.
	/// </summary>
	public class UPEdit : Bradanor.PrivaVio.Gui.TransparentControl, ILocalizable, IWizardPage
	{
		#region Members
		/// <summary>
		/// The skinned buttons are wired to their Click handlers in InitializeComponent and
		/// reskinned by Localize.
		/// </summary>
		private Bradanor.PrivaVio.Gui.SkinButton faceBtn;
		private Bradanor.PrivaVio.Gui.SkinButton colorBtn;
		private Bradanor.PrivaVio.Gui.SkinButton printBtn;
		/// <summary>
		/// The tooltip is created inside the components container, so disposing the container
		/// releases it.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		private Bradanor.PrivaVio.Gui.SkinButton contourBtn;
		private Bradanor.PrivaVio.Gui.SkinLabel headerLabel;
		private Bradanor.PrivaVio.Gui.SkinButton addRecomBtn;
		/// <summary>
		/// One Process component is reused for every click, and each click overwrites its
		/// StartInfo.FileName before starting it.
		/// </summary>
		private System.Diagnostics.Process urlProcess;
		private Bradanor.PrivaVio.Gui.SkinLabel infoLabel;
		/// <summary>
		/// This container owns non-control components such as the tooltip, and Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		public UPEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Double-buffered user painting keeps the skinned, transparent controls from
			// flickering on redraw.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// UpdateStyles makes the style flags just set take effect on the control.
			this.UpdateStyles();

			// Subscribes only if the work area already exists. A page created before it never
			// reloads UPInfo when a project loads.
			if(WorkArea.Instance != null)
				WorkArea.Instance.ProjectLoaded += new EventHandler(this.workArea_ProjectLoaded);
		}
		#endregion	

		#region Methods

		#region public
        /// <summary>
        /// Implement ILocalizable method
        /// </summary>
        /// <param name="localizer">Localizer</param>
		public void Localize(Localizer localizer)
		{
			// Reset mouse cursor
			this.Cursor = HMCursors.DefaultCursor;

			// Initialize buttons

			this.contourBtn.Text = localizer.GetString(XmlNodes.ContourEditBtn);

			// Each button takes its normal, hover and pressed images from the localizer, replacing
			// the designer images.
			this.contourBtn.NormalSkin  = localizer.GetImage(XmlNodes.ContourEditBtn);
			this.contourBtn.ActiveSkin  = localizer.GetImage(XmlNodes.ContourEditBtn, XmlAttributes.ActiveBtn);
			this.contourBtn.PressedSkin = localizer.GetImage(XmlNodes.ContourEditBtn, XmlAttributes.PressedBtn);

			// The hint is read from the same node as the text and skins, so everything about a
			// button stays keyed to one localizer node.
			this.toolTip.SetToolTip(this.contourBtn, localizer.GetHint(XmlNodes.ContourEditBtn));

			this.faceBtn.Text = localizer.GetString(XmlNodes.FaceEditBtn);

			this.faceBtn.NormalSkin  = localizer.GetImage(XmlNodes.FaceEditBtn);
			this.faceBtn.ActiveSkin  = localizer.GetImage(XmlNodes.FaceEditBtn, XmlAttributes.ActiveBtn);
			this.faceBtn.PressedSkin = localizer.GetImage(XmlNodes.FaceEditBtn, XmlAttributes.PressedBtn);

			this.toolTip.SetToolTip(this.faceBtn, localizer.GetHint(XmlNodes.FaceEditBtn));

			this.colorBtn.Text = localizer.GetString(XmlNodes.ColorEditBtn);

			this.colorBtn.NormalSkin  = localizer.GetImage(XmlNodes.ColorEditBtn);
			this.colorBtn.ActiveSkin  = localizer.GetImage(XmlNodes.ColorEditBtn, XmlAttributes.ActiveBtn);
			this.colorBtn.PressedSkin = localizer.GetImage(XmlNodes.ColorEditBtn, XmlAttributes.PressedBtn);

			this.toolTip.SetToolTip(this.colorBtn, localizer.GetHint(XmlNodes.ColorEditBtn));

			this.printBtn.Text = localizer.GetString(XmlNodes.ToPrintBtn);

			this.printBtn.NormalSkin  = localizer.GetImage(XmlNodes.ToPrintBtn);
			this.printBtn.ActiveSkin  = localizer.GetImage(XmlNodes.ToPrintBtn, XmlAttributes.ActiveBtn);
			this.printBtn.PressedSkin = localizer.GetImage(XmlNodes.ToPrintBtn, XmlAttributes.PressedBtn);

			this.toolTip.SetToolTip(this.printBtn, localizer.GetHint(XmlNodes.ToPrintBtn));

			this.addRecomBtn.Text = localizer.GetString(XmlNodes.AdditionalRecomBtn);

			this.addRecomBtn.NormalSkin  = localizer.GetImage(XmlNodes.AdditionalRecomBtn);
			this.addRecomBtn.ActiveSkin  = localizer.GetImage(XmlNodes.AdditionalRecomBtn, XmlAttributes.ActiveBtn);
			this.addRecomBtn.PressedSkin = localizer.GetImage(XmlNodes.AdditionalRecomBtn, XmlAttributes.PressedBtn);

			this.toolTip.SetToolTip(this.addRecomBtn, localizer.GetHint(XmlNodes.AdditionalRecomBtn));

			// Only the info text is localized; its font and colour stay as set in the designer.
			this.infoLabel.Text = localizer.GetString(XmlNodes.UPEditInfo);
			
			// The header takes its text from its own node but its font and colour from the shared
			// PanelHeader node.
			this.headerLabel.Text = localizer.GetString(XmlNodes.UPAdvancedHeader);
			this.headerLabel.Font = localizer.GetFont(XmlNodes.PanelHeader);
			this.headerLabel.ForeColor = localizer.GetTextColor(XmlNodes.PanelHeader);
		}
		#endregion

		#region Implements IWizardPage

		/// <summary>
		/// Leaves the next page to the sheet's default.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// With no work area, NextActivePage is left as it was and the sheet decides the target on
		/// its own.
		/// </summary>
		public int OnWizardBack(IWizardSheet wizSheet)
		{
			WorkArea workArea = WorkArea.Instance;
			
			if (workArea == null)
				return 0;

			// Order matters: unaligned contours send the user back to contour alignment before the
			// profile is considered, and only with both done does Back reach personal
			// characteristics.
			if (workArea.ContoursAligned == false)
				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.Marker);
			else
			if (workArea.HasUserProfile == false)
				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.UPUSerName);
			else
				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.UPUSerName);

			// Only NextActivePage decides the target; the return value is always 0.
			return 0;
		}

		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			WorkArea workArea = WorkArea.Instance;

			// Without a work area, the page activates without touching the toolbar or reloading
			// UPInfo.
			if (workArea == null)
				return;

			// Toolbar and view switching happen only for sheets that also implement IActionNotify.
			// Other sheets still get the data reload.
			if (wizSheet is IActionNotify)
			{
				((IActionNotify)wizSheet).DoToolbarClick(1);
				((IActionNotify)wizSheet).SwitchView(2);
			}

			// Reloads UPInfo on every activation, so data edited on other pages shows up here.
			UPInfo.Instance.LoadData();
		}

		/// <summary>
		/// Finishing needs nothing from this page; it returns 0 without changing the sheet.
		/// </summary>
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}
		#endregion
		#endregion

		#region Event Handlers

		#region contourBtn_Click
		/// <summary>
		/// Sets the contour page as the next page, then records this page as its return entry.
		/// </summary>
		private void contourBtn_Click(object sender, System.EventArgs e)
		{
			// FindForm gives null while the page is not placed on a form; the is test is then
			// false, so the click does nothing.
			Form form = this.FindForm();
			if (form is IWizardSheet)
			{
				IWizardSheet wizSheet = form as IWizardSheet;

				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.Marker);
				// Registers this page as the return point for the contour page, so the user can
				// come back here after editing. Nothing happens if the hosting form is not a
				// wizard sheet.
				wizSheet.SetReturnEntry(Core.Panels.UPEdit, Core.Panels.Marker);
			}
		}
		#endregion

		#region faceBtn_Click
		/// <summary>
		/// Uses the same pattern as contourBtn_Click, aimed at the face-type page, with this page
		/// kept as the return point.
		/// </summary>
		private void faceBtn_Click(object sender, System.EventArgs e)
		{
			Form form = this.FindForm();
			// When the host is not a wizard sheet, the click has no effect.
			if (form is IWizardSheet)
			{
				IWizardSheet wizSheet = form as IWizardSheet;

				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.UPFaceType);
				wizSheet.SetReturnEntry(Core.Panels.UPEdit, Core.Panels.UPFaceType);
			}
		}
		#endregion

		#region colorBtn_Click
		/// <summary>
		/// Uses the same pattern, aimed at the colour-type page.
		/// </summary>
		private void colorBtn_Click(object sender, System.EventArgs e)
		{
			Form form = this.FindForm();
			if (form is IWizardSheet)
			{
				IWizardSheet wizSheet = form as IWizardSheet;

				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.UPColorType);
				wizSheet.SetReturnEntry(Core.Panels.UPEdit, Core.Panels.UPColorType);
			}
		}
		#endregion

		#region printBtn_Click
		/// <summary>
		/// Uses the same pattern, aimed at the first print page, so the user can come back here
		/// from printing.
		/// </summary>
		private void printBtn_Click(object sender, System.EventArgs e)
		{
			Form form = this.FindForm();
			if (form is IWizardSheet)
			{
				IWizardSheet wizSheet = form as IWizardSheet;

				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.PrnStart);
				wizSheet.SetReturnEntry(Core.Panels.UPEdit, Core.Panels.PrnStart);
			}
		}
		#endregion

		#region workArea_ProjectLoaded
		/// <summary>
		/// Runs when WorkArea raises ProjectLoaded, using the subscription made in the constructor.
		/// Unlike OnPageSetActive, it reloads even while this page is not shown.
		/// </summary>
		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			// Reloads UPInfo only once ColorTypeDefiner exists.
			if (ColorTypeDefiner.Instance != null)
				UPInfo.Instance.LoadData();
		}
		
		#endregion

		#region addRecomBtn_Click
		private void addRecomBtn_Click(object sender, EventArgs e)
		{
			// Without a localizer there is no URL to read, so the click is ignored.
			if (Localizer.Instance == null)
				return;

			// GetAttribute returns an object, and its ToString form is used as the file name given
			// to the shell.
			Object urlObj = Localizer.Instance.GetAttribute(XmlNodes.AdditionalRecomURL, XmlAttributes.URL); 
			if (urlObj != null)
			{
				// Process.Start on the .NET Framework uses the shell by default, so the configured
				// URL opens in the default handler. A missing localizer or URL attribute makes the
				// click do nothing.
				urlProcess.StartInfo.FileName = urlObj.ToString();
				// If the shell cannot open the name, the exception from Process.Start is not
				// caught here.
				urlProcess.Start();
			}

		}
		#endregion

		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the container. Finalization skips it, because
			// managed objects may already be gone.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			// The base class then disposes the control itself, and with it the child controls
			// added in InitializeComponent.
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UPEdit));
            this.faceBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.colorBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.printBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.contourBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.addRecomBtn = new Bradanor.PrivaVio.Gui.SkinButton();
            this.urlProcess = new System.Diagnostics.Process();
            this.infoLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            ((System.ComponentModel.ISupportInitialize)(this.faceBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contourBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addRecomBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // faceBtn
            // 
            this.faceBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.faceBtn.BackColor = System.Drawing.Color.Transparent;
            this.faceBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.faceBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.faceBtn.ForeColor = System.Drawing.Color.White;
            this.faceBtn.Location = new System.Drawing.Point(16, 208);
            this.faceBtn.LockResize = false;
            this.faceBtn.Name = "faceBtn";
            this.faceBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("faceBtn.NormalSkin")));
            this.faceBtn.Size = new System.Drawing.Size(192, 28);
            this.faceBtn.TabIndex = 2;
            this.faceBtn.Text = "Edit face preferences";
            this.faceBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.faceBtn.Click += new System.EventHandler(this.faceBtn_Click);
            // 
            // colorBtn
            // 
            this.colorBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.colorBtn.BackColor = System.Drawing.Color.Transparent;
            this.colorBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.colorBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.colorBtn.ForeColor = System.Drawing.Color.White;
            this.colorBtn.Location = new System.Drawing.Point(16, 264);
            this.colorBtn.LockResize = false;
            this.colorBtn.Name = "colorBtn";
            this.colorBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorBtn.NormalSkin")));
            this.colorBtn.Size = new System.Drawing.Size(192, 28);
            this.colorBtn.TabIndex = 3;
            this.colorBtn.Text = "Edit color preferences";
            this.colorBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.colorBtn.Click += new System.EventHandler(this.colorBtn_Click);
            // 
            // printBtn
            // 
            this.printBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.printBtn.BackColor = System.Drawing.Color.Transparent;
            this.printBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.printBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.printBtn.ForeColor = System.Drawing.Color.White;
            this.printBtn.Location = new System.Drawing.Point(16, 320);
            this.printBtn.LockResize = false;
            this.printBtn.Name = "printBtn";
            this.printBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("printBtn.NormalSkin")));
            this.printBtn.Size = new System.Drawing.Size(192, 28);
            this.printBtn.TabIndex = 4;
            this.printBtn.Text = "Go to print assistant";
            this.printBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.printBtn.Click += new System.EventHandler(this.printBtn_Click);
            // 
            // contourBtn
            // 
            this.contourBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.contourBtn.BackColor = System.Drawing.Color.Transparent;
            this.contourBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.contourBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contourBtn.ForeColor = System.Drawing.Color.White;
            this.contourBtn.Location = new System.Drawing.Point(16, 152);
            this.contourBtn.LockResize = false;
            this.contourBtn.Name = "contourBtn";
            this.contourBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("contourBtn.NormalSkin")));
            this.contourBtn.Size = new System.Drawing.Size(192, 28);
            this.contourBtn.TabIndex = 1;
            this.contourBtn.Text = "Edit contours";
            this.contourBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.contourBtn.Click += new System.EventHandler(this.contourBtn_Click);
            // 
            // headerLabel
            // 
            this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.headerLabel.BackColor = System.Drawing.Color.Transparent;
            this.headerLabel.Location = new System.Drawing.Point(0, 0);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new System.Drawing.Size(224, 24);
            this.headerLabel.TabIndex = 5;
            this.headerLabel.Text = "Hairstyle id:";
            this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // addRecomBtn
            // 
            this.addRecomBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.addRecomBtn.BackColor = System.Drawing.Color.Transparent;
            this.addRecomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.addRecomBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.addRecomBtn.ForeColor = System.Drawing.Color.White;
            this.addRecomBtn.Location = new System.Drawing.Point(16, 376);
            this.addRecomBtn.LockResize = false;
            this.addRecomBtn.Name = "addRecomBtn";
            this.addRecomBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("addRecomBtn.NormalSkin")));
            this.addRecomBtn.Size = new System.Drawing.Size(192, 28);
            this.addRecomBtn.TabIndex = 6;
            this.addRecomBtn.Text = "Additional recommendations";
            this.addRecomBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.addRecomBtn.Click += new System.EventHandler(this.addRecomBtn_Click);
            // 
            // urlProcess
            // 
            this.urlProcess.SynchronizingObject = this;
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.infoLabel.BackColor = System.Drawing.Color.Transparent;
            this.infoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Location = new System.Drawing.Point(0, 24);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(224, 120);
            this.infoLabel.TabIndex = 74;
            this.infoLabel.Text = "Info";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // UPEdit
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.addRecomBtn);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.contourBtn);
            this.Controls.Add(this.printBtn);
            this.Controls.Add(this.colorBtn);
            this.Controls.Add(this.faceBtn);
            this.Name = "UPEdit";
            this.Size = new System.Drawing.Size(224, 536);
            ((System.ComponentModel.ISupportInitialize)(this.faceBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contourBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addRecomBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
