/*
 * A wizard page whose buttons start, open, save and export projects and bring in a front photo
 * from a file or a scanner. Every action works on the single WorkArea passed to the constructor.
 * Buttons show one shared open dialog or one shared save dialog, then call into the WorkArea,
 * whose serialize events feed and close a ProgressDlg found among the owning form's owned forms.
 * Handlers read their strings through m_localizer, so Localize must have run first. saveAsBtn.Tag
 * reports a save-as result to code that clicks it programmatically: null when the work ended up
 * unmodified, an empty string when it was cancelled or failed.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Tools;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.MarshalDialogs;

#endregion

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// The static Instance is set by each constructor call, so the last panel built is the one it
	/// returns.
	/// </summary>
	public class ProjectPanel : TransparentControl, ILocalizable, IWizardPage
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The editing surface every handler acts on. Its serialize events are subscribed in the
		/// constructor, the rest in ProjectPanel_Load.
		/// </summary>
		private WorkArea workArea;
		private SkinButton createBtn;
		private SkinButton openBtn;
		private SkinButton saveBtn;
		private SkinButton saveAsBtn;
		private SkinButton exportToFileBtn;
		private SkinButton importFromFileBtn;
		private SkinButton importFromTWAINBtn;
		/// <summary>
		/// Shared by save-as and export. Its Tag holds the button that opened it so
		/// saveDlg_InitDone can set up the preview pane for that use.
		/// </summary>
		private ExSaveFileDialog saveDlg;
		/// <summary>
		/// Shared by opening a project and importing an image, with Tag used the same way as for
		/// saveDlg.
		/// </summary>
		private ExOpenFileDialog openDlg;

		private ToolTip toolTip;
		/// <summary>
		/// Assigned only when a Localize call gets through every lookup. Handlers dereference it
		/// without a check.
		/// </summary>
		private Localizer m_localizer;
		private SkinLabel headerLabel;
		private SkinLabel infoLabel;
		private SkinLabel prjLabel;
		private SkinLabel photoLabel;
		/// <summary>
		/// Whether the next write includes snapshots. SaveProject reloads it from the options
		/// panel, and save-as takes it from the dialog's preview pane.
		/// </summary>
		private bool m_bSaveWithSnapshots = true;
		private static ProjectPanel instance;

		public ProjectPanel(WorkArea workarea)
		{
			InitializeComponent();
			Instance = this;
			workArea = workarea;
			// These two hooks report progress to the ProgressDlg and close it around WorkArea
			// serialization.
			workArea.EndSerialize += new EventHandler(workArea_EndSerialize);
			workArea.SerializeHook += new WorkArea.SerializeHookHandler(workArea_SerializeHook);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectPanel));
			this.importFromTWAINBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.importFromFileBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.exportToFileBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.saveAsBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.saveBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.openBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.createBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.saveDlg = new ExSaveFileDialog();
			this.openDlg = new ExOpenFileDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.infoLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.prjLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.photoLabel = new Bradanor.PrivaVio.Gui.SkinLabel();

			((System.ComponentModel.ISupportInitialize)(this.importFromTWAINBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromFileBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exportToFileBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveAsBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.saveBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.openBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.createBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.prjLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.photoLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// importFromTWAINBtn
			// 
			this.importFromTWAINBtn.BackColor = System.Drawing.Color.Transparent;
			this.importFromTWAINBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importFromTWAINBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.importFromTWAINBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.importFromTWAINBtn.Location = new System.Drawing.Point(55, 300);
			this.importFromTWAINBtn.LockResize = false;
			this.importFromTWAINBtn.Name = "importFromTWAINBtn";
			this.importFromTWAINBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("importFromTWAINBtn.NormalSkin")));
			this.importFromTWAINBtn.Size = new System.Drawing.Size(64, 68);
			this.importFromTWAINBtn.TabIndex = 17;
			this.importFromTWAINBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.importFromTWAINBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.importFromTWAINBtn.UseVisualStyleBackColor = false;
			this.importFromTWAINBtn.Click += new System.EventHandler(this.importFromTWAINBtn_Click);
			// 
			// importFromFileBtn
			// 
			this.importFromFileBtn.BackColor = System.Drawing.Color.Transparent;
			this.importFromFileBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.importFromFileBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.importFromFileBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.importFromFileBtn.Location = new System.Drawing.Point(0, 300);
			this.importFromFileBtn.LockResize = false;
			this.importFromFileBtn.Name = "importFromFileBtn";
			this.importFromFileBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("importFromFileBtn.NormalSkin")));
			this.importFromFileBtn.Size = new System.Drawing.Size(64, 68);
			this.importFromFileBtn.TabIndex = 16;
			this.importFromFileBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.importFromFileBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.importFromFileBtn.UseVisualStyleBackColor = false;
			this.importFromFileBtn.Click += new System.EventHandler(this.importFromFileBtn_Click);
			// 
			// exportToFileBtn
			// 
			this.exportToFileBtn.BackColor = System.Drawing.Color.Transparent;
			this.exportToFileBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.exportToFileBtn.Enabled = false;
			this.exportToFileBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.exportToFileBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.exportToFileBtn.Location = new System.Drawing.Point(110, 300);
			this.exportToFileBtn.LockResize = false;
			this.exportToFileBtn.Name = "exportToFileBtn";
			this.exportToFileBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("exportToFileBtn.NormalSkin")));
			this.exportToFileBtn.Size = new System.Drawing.Size(64, 68);
			this.exportToFileBtn.TabIndex = 14;
			this.exportToFileBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.exportToFileBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.exportToFileBtn.UseVisualStyleBackColor = false;
			this.exportToFileBtn.Click += new System.EventHandler(this.exportToFileBtn_Click);
			// 
			// saveAsBtn
			// 
			this.saveAsBtn.BackColor = System.Drawing.Color.Transparent;
			this.saveAsBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveAsBtn.Enabled = false;
			this.saveAsBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.saveAsBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.saveAsBtn.Location = new System.Drawing.Point(174, 200);
			this.saveAsBtn.LockResize = false;
			this.saveAsBtn.Name = "saveAsBtn";
			this.saveAsBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveAsBtn.NormalSkin")));
			this.saveAsBtn.Size = new System.Drawing.Size(57, 68);
			this.saveAsBtn.TabIndex = 13;
			this.saveAsBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.saveAsBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.saveAsBtn.UseVisualStyleBackColor = false;
			this.saveAsBtn.Click += new System.EventHandler(this.saveAsBtn_Click);
			// 
			// saveBtn
			// 
			this.saveBtn.BackColor = System.Drawing.Color.Transparent;
			this.saveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveBtn.Enabled = false;
			this.saveBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.saveBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.saveBtn.Location = new System.Drawing.Point(110, 200);
			this.saveBtn.LockResize = false;
			this.saveBtn.Name = "saveBtn";
			this.saveBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("saveBtn.NormalSkin")));
			this.saveBtn.Size = new System.Drawing.Size(64, 68);
			this.saveBtn.TabIndex = 12;
			this.saveBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.saveBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.saveBtn.UseVisualStyleBackColor = false;
			this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
			// 
			// openBtn
			// 
			this.openBtn.BackColor = System.Drawing.Color.Transparent;
			this.openBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.openBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.openBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(141)), ((System.Byte)(183)));
			this.openBtn.Location = new System.Drawing.Point(55, 200);
			this.openBtn.LockResize = false;
			this.openBtn.Name = "openBtn";
			this.openBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("openBtn.NormalSkin")));
			this.openBtn.Size = new System.Drawing.Size(64, 68);
			this.openBtn.TabIndex = 11;
			this.openBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.openBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.openBtn.UseVisualStyleBackColor = false;
			this.openBtn.Click += new System.EventHandler(this.openBtn_Click);
			// 
			// createBtn
			// 
			this.createBtn.BackColor = System.Drawing.Color.Transparent;
			this.createBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.createBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.createBtn.ForeColor = System.Drawing.Color.Red;
			this.createBtn.Location = new System.Drawing.Point(3, 199);
			this.createBtn.LockResize = false;
			this.createBtn.Name = "createBtn";
			this.createBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("createBtn.NormalSkin")));
			this.createBtn.Size = new System.Drawing.Size(64, 68);
			this.createBtn.TabIndex = 10;
			this.createBtn.Text = "New";
			this.createBtn.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.createBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.createBtn.UseVisualStyleBackColor = false;
			this.createBtn.Click += new System.EventHandler(this.createBtn_Click);
			// 
			// saveDlg
			// 
			this.saveDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.saveDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
			this.saveDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			this.saveDlg.InitDone += new System.EventHandler(this.saveDlg_InitDone);
			this.saveDlg.FilterChanged += new System.EventHandler(this.saveDlg_FilterChanged);
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.openDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
			this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			this.openDlg.InitDone += new System.EventHandler(this.saveDlg_InitDone);
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.headerLabel.Size = new System.Drawing.Size(232, 24);
			this.headerLabel.TabIndex = 19;
			this.headerLabel.Text = "Wellcome";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.infoLabel.BackColor = System.Drawing.Color.Transparent;
			this.infoLabel.Location = new System.Drawing.Point(7, 33);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.infoLabel.Size = new System.Drawing.Size(219, 143);
			this.infoLabel.TabIndex = 20;
			this.infoLabel.Text = " Please select would you want to do and start your pleasure";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// prjLabel
			// 
			this.prjLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.prjLabel.BackColor = System.Drawing.Color.Transparent;
			this.prjLabel.Location = new System.Drawing.Point(0, 176);
			this.prjLabel.Name = "prjLabel";
			this.prjLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.prjLabel.Size = new System.Drawing.Size(232, 20);
			this.prjLabel.TabIndex = 30;
			this.prjLabel.Text = "Project";
			this.prjLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// photoLabel
			// 
			this.photoLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.photoLabel.BackColor = System.Drawing.Color.Transparent;
			this.photoLabel.Location = new System.Drawing.Point(0, 276);
			this.photoLabel.Name = "photoLabel";
			this.photoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.photoLabel.Size = new System.Drawing.Size(232, 20);
			this.photoLabel.TabIndex = 31;
			this.photoLabel.Text = "Foto";
			this.photoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// ProjectPanel
			// 
			this.Controls.Add(this.openBtn);
			this.Controls.Add(this.createBtn);
			this.Controls.Add(this.photoLabel);
			this.Controls.Add(this.prjLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.saveBtn);
			this.Controls.Add(this.importFromTWAINBtn);
			this.Controls.Add(this.importFromFileBtn);
			this.Controls.Add(this.exportToFileBtn);
			this.Controls.Add(this.saveAsBtn);
			this.Name = "ProjectPanel";
			this.Size = new System.Drawing.Size(232, 573);
			this.Load += new System.EventHandler(this.ProjectPanel_Load);
			this.VisibleChanged += new System.EventHandler(this.ProjectPanel_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.importFromTWAINBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.importFromFileBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exportToFileBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveAsBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.saveBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.openBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.createBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.prjLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.photoLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public void Localize(Localizer localizer)
		{
			// Any exception from a lookup is swallowed, leaving the controls set so far in place
			// and m_localizer unchanged.
			try
			{
				// Localization
				if(localizer == null)
				{
					// With no localizer the designer texts and images stay and m_localizer is not
					// set.
					return;
				}

				this.Cursor = HMCursors.DefaultCursor;

				// Writes this panel's hint into the shared localizer object itself.
				localizer.Description = localizer.GetString(XmlNodes.ProjectPanelHint);

				//-----------------------------------------------------------
				// new
				toolTip.SetToolTip(createBtn, localizer.GetHint(XmlNodes.ProjectPanelNewBtn));
				// Each button takes normal, active and pressed skins, text and tooltip from its
				// own node, and colour and font from the shared tips nodes.
				createBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelNewBtn, XmlAttributes.NormalImage);
				createBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelNewBtn, XmlAttributes.ActiveImage);
				createBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelNewBtn, XmlAttributes.PressedImage);
				createBtn.Text = localizer.GetString(XmlNodes.ProjectPanelNewBtn);
				createBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				createBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				//-----------------------------------------------------------
				// open
				toolTip.SetToolTip(openBtn, localizer.GetHint(XmlNodes.ProjectPanelOpenBtn));
				openBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelOpenBtn, XmlAttributes.NormalImage);
				openBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelOpenBtn, XmlAttributes.ActiveImage);
				openBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelOpenBtn, XmlAttributes.PressedImage);
				openBtn.Text = localizer.GetString(XmlNodes.ProjectPanelOpenBtn);
				openBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				openBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				//-----------------------------------------------------------
				// save
				toolTip.SetToolTip(saveBtn, localizer.GetHint(XmlNodes.ProjectPanelSaveBtn));
				saveBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelSaveBtn, XmlAttributes.NormalImage);
				saveBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelSaveBtn, XmlAttributes.ActiveImage);
				saveBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelSaveBtn, XmlAttributes.PressedImage);
				saveBtn.Text = localizer.GetString(XmlNodes.ProjectPanelSaveBtn);
				saveBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				saveBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				//-----------------------------------------------------------
				// saveas
				toolTip.SetToolTip(saveAsBtn, localizer.GetHint(XmlNodes.ProjectPanelSaveAsBtn));
				saveAsBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelSaveAsBtn, XmlAttributes.NormalImage);
				saveAsBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelSaveAsBtn, XmlAttributes.ActiveImage);
				saveAsBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelSaveAsBtn, XmlAttributes.PressedImage);
				saveAsBtn.Text = localizer.GetString(XmlNodes.ProjectPanelSaveAsBtn);
				saveAsBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				saveAsBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				//-----------------------------------------------------------
				// import from file
				toolTip.SetToolTip(importFromFileBtn, localizer.GetHint(XmlNodes.ProjectPanelImportFromFileBtn));
				importFromFileBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelImportFromFileBtn, XmlAttributes.NormalImage);
				importFromFileBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelImportFromFileBtn, XmlAttributes.ActiveImage);
				importFromFileBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelImportFromFileBtn, XmlAttributes.PressedImage);
				importFromFileBtn.Text = localizer.GetString(XmlNodes.ProjectPanelImportFromFileBtn);
				importFromFileBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				importFromFileBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				//------------------------------------------------------------
				// import from scanner
				toolTip.SetToolTip(importFromTWAINBtn, localizer.GetHint(XmlNodes.ProjectPanelImportFromTWAINBtn));
				importFromTWAINBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelImportFromTWAINBtn, XmlAttributes.NormalImage);
				importFromTWAINBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelImportFromTWAINBtn, XmlAttributes.ActiveImage);
				importFromTWAINBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelImportFromTWAINBtn, XmlAttributes.PressedImage);
				importFromTWAINBtn.Text = localizer.GetString(XmlNodes.ProjectPanelImportFromTWAINBtn);
				importFromTWAINBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				importFromTWAINBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				//-------------------------------------------------------------
				// export to file
				exportToFileBtn.Text = localizer.GetString(XmlNodes.ProjectPanelExportToFileBtn);
				toolTip.SetToolTip(exportToFileBtn, localizer.GetHint(XmlNodes.ProjectPanelExportToFileBtn));
				exportToFileBtn.NormalSkin = localizer.GetImage(XmlNodes.ProjectPanelExportToFileBtn, XmlAttributes.NormalImage);
				exportToFileBtn.ActiveSkin = localizer.GetImage(XmlNodes.ProjectPanelExportToFileBtn, XmlAttributes.ActiveImage);
				exportToFileBtn.PressedSkin = localizer.GetImage(XmlNodes.ProjectPanelExportToFileBtn, XmlAttributes.PressedImage);
				exportToFileBtn.Text = localizer.GetString(XmlNodes.ProjectPanelExportToFileBtn);
				exportToFileBtn.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				exportToFileBtn.Font = localizer.GetFont(XmlNodes.TipsFont);

				headerLabel.Text = localizer.GetString(XmlNodes.ProjectPanelHeaderLabel);
				headerLabel.Font = localizer.GetFont(XmlNodes.HeaderFont);
				headerLabel.ForeColor = localizer.GetTextColor(XmlNodes.HeaderFont);

				infoLabel.Text = localizer.GetString(XmlNodes.ProjectPanelInfoLabel);
				infoLabel.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				infoLabel.Font = localizer.GetFont(XmlNodes.TipsFont);

				prjLabel.Text = localizer.GetString(XmlNodes.ProjectPanelPrjLabel);
				prjLabel.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				prjLabel.Font = localizer.GetFont(XmlNodes.TipsFont);

				photoLabel.Text = localizer.GetString(XmlNodes.ProjectPanelPhotoLabel);
				photoLabel.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);
				photoLabel.Font = localizer.GetFont(XmlNodes.TipsFont);

				// Stored last, so it is kept only after every lookup above succeeded.
				m_localizer = localizer;
			}

			catch(System.Exception)
			{
			}			
		}

		/// <summary>
		/// Starts a new project, offering to save unsaved work first, then goes straight on to
		/// importing a front photo.
		/// </summary>
		private void createBtn_Click(object sender, System.EventArgs e)
		{
			workArea.m_stailingIsVisible = false;
			if(workArea.IsModified)
			{
				DialogResult res = MessageShower.ShowWarningYesNoCancel(m_localizer.GetString(XmlNodes.ProjectPanelSaveProjectBefore));
				if(res == DialogResult.Yes)
				{
					// InvokeClick runs saveAsBtn_Click. Any non-null Tag afterwards means the save
					// was cancelled or failed, so the new project is abandoned and the Tag is
					// reset for the next caller.
					saveAsBtn.InvokeClick();
					if(saveAsBtn.Tag != null)
					{
						saveAsBtn.Tag = null;
						return;
					}
				}
				else if(res == DialogResult.Cancel)
				{
					return;
				}
			}
			// Any progress dialog still open is closed before the work area is reset.
			CloseProgressDlg();
			workArea.NewProject();
			exportToFileBtn.Enabled = workArea.HasObjects;
			saveAsBtn.Enabled = workArea.HasObjects;
			saveBtn.Enabled = workArea.HasObjects;
			// A null sender leaves openDlg.Tag null, so saveDlg_InitDone leaves the preview pane
			// as it is.
			importFromFileBtn_Click(null, EventArgs.Empty);	
		}

		public static ProjectPanel Instance
		{
			get{ return instance; }
			set{ instance = value; }
		}
		
		/// <summary>
		/// Offers to save unsaved work, then lets the user pick a project under Data\Projects of
		/// the current directory and loads it. No answer on the save prompt discards the work, and
		/// Cancel stops here.
		/// </summary>
		public void OpenProject()
		{
			if(workArea.IsModified)
			{
				DialogResult res = MessageShower.ShowWarningYesNoCancel(m_localizer.GetString(XmlNodes.ProjectPanelSaveProjectBefore));
				if(res == DialogResult.Yes)
				{					
					// SaveProject closes its progress dialog when it is done, and the work area
					// stays modified unless the project was written. If no dialog is found and the
					// work is still unsaved, the save was declined, skipped or failed, so opening is
					// abandoned to keep unsaved work. When there is no owning form, the check is
					// skipped.
					SaveProject();	
					ProgressDlg pd = null;
					Form f = FindForm();
					if (f != null)
					{
						foreach (Form ownedForm in f.OwnedForms)
						{
							if (ownedForm is ProgressDlg)
							{
								pd = ownedForm as ProgressDlg;
							}
						}
						if (pd == null && workArea.IsModified)
						{
							return;
						}
					}
				}

				else if(res == DialogResult.Cancel)
				{
					return;
				}
			}
			openDlg.Title = m_localizer.GetString(XmlNodes.ProjectPanelOpenDlg);
			string strDir = Preferencer.CurrentDir;
			// Drops one trailing backslash so the joined path has a single separator: "App\"
			// becomes "App\Data\Projects".
			if(strDir.EndsWith("\\"))
				strDir = strDir.Substring(0, strDir.Length - 1);
			openDlg.InitialDirectory = strDir + "\\Data\\Projects";
			// Tagging with openBtn makes saveDlg_InitDone hide both the snapshot checkbox and the
			// size label.
			openDlg.Tag = this.openBtn;
			openDlg.Filter = m_localizer.GetString(XmlNodes.ProjectPanelProjectFileFilter);
			
			if(openDlg.ShowDialog() == DialogResult.OK)
			{
				// The view switches to the marker page before loading, and only when the owning
				// form implements IActionNotify.
				if(FindForm() is IActionNotify)
				{
					((IActionNotify)FindForm()).SwitchView((int)Core.Panels.Marker);
				}
				// A failed load shows an error, but the base layer is still made active
				// afterwards.
				if(!workArea.LoadProject(openDlg.FileName))
				{
					MessageShower.ShowError(m_localizer.GetString(XmlNodes.ProjectPanelOpenProjectFail));					
				}
				workArea.BaseLayer.Active = true;
			}
			// Cleared so a later use of the shared dialog does not inherit this setup.
			openDlg.Tag = null;
		}

		private void openBtn_Click(object sender, System.EventArgs e)
		{
			workArea.m_stailingIsVisible = false;
			workArea.IsCroping = false;
			OpenProject();			
			
			// Runs whether or not a project was opened. Unaligned contours reset the zoom to 1 and
			// recenter the items.
			if(!workArea.ContoursAligned)
			{
				workArea.Zoom = 1.0;
				workArea.CenterItems();
			}
		}

		/// <summary>
		/// Uses the last ProgressDlg among the form's owned forms, passes its cancel state back to
		/// the serializer and shows progress as a percentage. Without a form or a dialog nothing
		/// happens.
		/// </summary>
		private void workArea_SerializeHook(object sender, SerializeProgressEventArgs args)
		{
			ProgressDlg pd = null;
			Form f = FindForm();
			if (f != null)
			{
				foreach (Form ownedForm in f.OwnedForms)
				{
					if (ownedForm is ProgressDlg)
					{
						pd = ownedForm as ProgressDlg;
					}
				}
				if (pd != null)
				{
					args.Cancel = pd.CancelPressed;
					// With integer values the product is taken first: 37 of 150 gives 3700 / 150 =
					// 24.
					pd.Progress = 100 * args.CurrentProgress / args.Maximum;
				}
			}
		}

		/// <summary>
		/// Closes every visible ProgressDlg the form owns once serialization ends.
		/// </summary>
		private void workArea_EndSerialize(object sender, System.EventArgs e)
		{
			Form f = FindForm();
			if (f != null)
			{
				foreach (Form ownedForm in f.OwnedForms)
				{
					if (ownedForm is ProgressDlg)
					{
						if (ownedForm.Visible)
						{
							ownedForm.Close();
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the snapshot option and, when there are no objects, asks whether to save anyway.
		/// It then writes only while the work area's IsLoading is true; otherwise it does nothing.
		/// </summary>
		public void SaveProject()
		{
			m_bSaveWithSnapshots = OptionsPanel.Instance.SaveWithSnapshotFlag;
			if(!workArea.HasObjects)
			{
				DialogResult res = MessageShower.ShowWarningYesNo1(m_localizer.GetString(XmlNodes.ProjectPanelNoObjectsToSave));
				if(res == DialogResult.No)
				{
					return;
				}
			}

			if(workArea.IsLoading)
			{
				// As elsewhere, the view switch is skipped when the form does not implement
				// IActionNotify.
				if(FindForm() is IActionNotify)
				{
					((IActionNotify)FindForm()).SwitchView((int)Core.Panels.Marker);
				}
				SaveProc();
			}
		}		

		/// <summary>
		/// Removes itself so the closed dialog no longer refers to this panel.
		/// </summary>
		private void progressDlg_Closed(object sender, System.EventArgs e)
		{
			ProgressDlg pd = sender as ProgressDlg;
			pd.Closed -= new System.EventHandler(progressDlg_Closed);
		}

		private void saveBtn_Click(object sender, System.EventArgs e)
		{
			SaveProject();
		}

		/// <summary>
		/// Writes to the current file behind a new progress dialog, or falls back to save-as when
		/// the project has no file name yet.
		/// </summary>
		private void SaveProc()
		{
			if(workArea.ProjectFileName != string.Empty)
			{
				if(!workArea.IsLoading)
				{
					// Without IsLoading nothing is written, even when a file name exists.
					return;
				}
				// Owned by the form so the serialize hooks find it in OwnedForms, and shown
				// modeless so the save runs while it updates.
				ProgressDlg pd = new ProgressDlg();
				pd.Owner = FindForm();
				pd.Localize(m_localizer);
				pd.Closed += new System.EventHandler(progressDlg_Closed);
				pd.Show();
				workArea.SaveProject(workArea.ProjectFileName, m_bSaveWithSnapshots);
			}
			else
			{
				// Save-as sets ProjectFileName after the user picks a file and then, with no
				// dialog open, calls back here and takes the branch above.
				saveAsBtn.InvokeClick();
			}
		}

		/// <summary>
		/// Closes every ProgressDlg the form owns, visible or not, collecting them first and
		/// closing them afterwards.
		/// </summary>
		private void CloseProgressDlg()
		{
			Form f = FindForm();
			ArrayList al = new ArrayList();
			if (f != null)
			{
				foreach (Form ownedForm in f.OwnedForms)
				{
					if (ownedForm is ProgressDlg)
					{
						al.Add(ownedForm);
					}
				}
				foreach (ProgressDlg pd in al)
				{
					pd.Close();
				}
			}
		}

		/// <summary>
		/// Asks for a project file, writes it, and leaves its result in saveAsBtn.Tag. The finally
		/// block closes progress dialogs and clears the dialog Tag on every path.
		/// </summary>
		private void saveAsBtn_Click(object sender, System.EventArgs e)
		{
			try
			{
				saveDlg.Title = m_localizer.GetString(XmlNodes.ProjectPanelSaveDlg);
				string strDir = Preferencer.CurrentDir;
				if(strDir.EndsWith("\\"))
					strDir = strDir.Substring(0, strDir.Length - 1);
				saveDlg.InitialDirectory = strDir + "\\Data\\Projects";
				saveDlg.Filter = m_localizer.GetString(XmlNodes.ProjectPanelProjectFileFilter);
				if(workArea.ProjectFileName != string.Empty)
				{
					saveDlg.FileName = workArea.ProjectFileName;
				}
				else
				{
					// A project without a file name is offered the localized unnamed-project name
					// with ".hpr" appended.
					saveDlg.FileName = m_localizer.GetString(XmlNodes.UnnamedProject) + ".hpr";
				}
				// When sender is saveAsBtn, saveDlg_InitDone shows the snapshot checkbox preloaded
				// from the options.
				saveDlg.Tag = sender;
				if(saveDlg.ShowDialog() == DialogResult.OK)
				{
					workArea.ProjectFileName = saveDlg.FileName;
					// The preview pane's checkbox takes precedence over the options setting
					// whenever the dialog has a PreviewPane.
					m_bSaveWithSnapshots = saveDlg.RightControl is PreviewPane ? ((PreviewPane)saveDlg.RightControl).SaveWithSnapshots : OptionsPanel.Instance.SaveWithSnapshotFlag;

					Form f = FindForm();
					ProgressDlg pd = null;
					foreach (Form ownedForm in f.OwnedForms)
					{
						if (ownedForm is ProgressDlg)
						{
							pd = ownedForm as ProgressDlg;
						}
					}
					// With no ProgressDlg, or one not created, SaveProc opens one and writes.
					// Otherwise the write goes straight to the work area under the existing
					// dialog.
					if (pd == null || !pd.Created)
					{
						SaveProc();
					}
					else
					{
						workArea.SaveProject(workArea.ProjectFileName, m_bSaveWithSnapshots);
					}
					
					// A failed save leaves the work modified and marks a cancel, as an error does.
					saveAsBtn.Tag = workArea.IsModified ? "" : null;
				}

				else
				{
					// Dismissing the dialog counts as a cancel for callers such as
					// createBtn_Click.
					saveAsBtn.Tag = "";
				}		
			}
			catch (System.Exception ex)
			{
				saveAsBtn.Tag = "";
				MessageShower.ShowError(ex.Message);
			}
			finally
			{
				CloseProgressDlg();
				saveDlg.Tag = null;
			}
		}

		/// <summary>
		/// Writes a copy of the image in the given format, first deleting any file already at the
		/// path. Does nothing when original is null.
		/// </summary>
		public void SaveAsImage(Image original, string strFileName, ImageFormat imgFormat)
		{	
			if(original != null)
			{
				if(File.Exists(strFileName))
				{
					File.Delete(strFileName);
				}
				if(imgFormat == ImageFormat.Png)
				{
					// Written through a managed stream, which Mono maps (MONO_IOMAP); the native
					// picture library takes a path as it is.
					using(Stream stream = File.Create(strFileName))
						original.Save(stream, imgFormat);
				}
				else if(imgFormat == ImageFormat.Gif)
				{
					// GIF goes through a helper named for transparency support rather than through
					// the flattening below.
					ToolHelper.SaveGifWithTransparentSupport(original, strFileName);
				}
				else
				{
					// Other formats are drawn onto an opaque white bitmap of the same size, so
					// transparent areas come out white.
					Image pic = new Bitmap(original.Width, original.Height);
					Graphics g = Graphics.FromImage(pic);
					g.FillRectangle(Brushes.White, 0, 0, pic.Width, pic.Height);
					g.DrawImage(original, 0, 0);
					using(Stream stream = File.Create(strFileName))
					{
						try
						{
							pic.Save(stream, imgFormat);
						}
						catch(ArgumentException)
						{
							// No encoder for the format (WMF, EMF): the bitmap's own encoding, as
							// the name form of Save writes it.
							pic.Save(stream, pic.RawFormat);
						}
					}
					g.Dispose();
					pic.Dispose();
					g = null;
					pic = null;
				}
			}
		}

		/// <summary>
		/// Replaces the front photo with an image file from Data\ImageIn, which is created if
		/// missing. It stops early if the item is blocked or the user declines to replace an
		/// existing photo.
		/// </summary>
		private void importFromFileBtn_Click(object sender, System.EventArgs e)
		{
			workArea.IsCroping = false;
			if(!HMHelper.ItemIsAvailable(XmlNodes.ProjectPanelImportFromFileBtn))
			{
				MessageShower.ShowInformOK(XmlNodes.PanelIsBlockedMessage);
				return;
			}
			if(workArea.HasFrontPhoto)
			{
				DialogResult res = MessageShower.ShowInformYesNo1(XmlNodes.ProjectPanelReplaceFrontPhotoQuestion);
				if(res == DialogResult.No)
					return;
			}
			openDlg.Title = m_localizer.GetString(XmlNodes.ProjectPanelOpenImageDlg);
			openDlg.Tag = sender;
			string strDir = Preferencer.CurrentDir;
			if(strDir.EndsWith("\\"))
				strDir = strDir.Substring(0, strDir.Length - 1);
			string path = strDir + "\\Data\\ImageIn";
			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			openDlg.InitialDirectory = path;			
			openDlg.Filter = m_localizer.GetString(XmlNodes.ImageFileFilters);			
			if(openDlg.ShowDialog() == DialogResult.OK)
			{
				// Reads the required minimum size from the localizer. An image smaller in either
				// dimension is refused: with 800 by 600, a 1024 by 500 picture fails on height.
				Size size = new Size(int.Parse(m_localizer.GetAttribute(XmlNodes.MaxPictureSize, XmlAttributes.Width).ToString()), 
					int.Parse(m_localizer.GetAttribute(XmlNodes.MaxPictureSize, XmlAttributes.Height).ToString()));
				// Read through managed file access, which Mono maps (MONO_IOMAP); the native picture
				// library takes a path as it is.
				Image img = Image.FromStream(new MemoryStream(File.ReadAllBytes(openDlg.FileName)));

				if(img.Width < size.Width || img.Height < size.Height)
				{
					MessageShower.ShowInformOK(string.Format(m_localizer.GetString(XmlNodes.ProjectPanelShowSize), 
						size.Width, size.Height));
				}
				else
				{
					// A true result from DrawHelper.VerificationIdenticalColor counts as an empty
					// image and is refused.
					bool empty = DrawHelper.VerificationIdenticalColor(img.Clone() as Bitmap);
					if(!empty)
					{
						// SaveProject and SaveProc write only while IsLoading is true, so setting
						// it here lets the new photo be saved.
						workArea.IsLoading = true;
						if(FindForm() is IActionNotify)
						{
							((IActionNotify)FindForm()).SwitchView((int)Core.Panels.Marker);
						}
						// All objects and the old base layer are removed before the file becomes
						// the new layer.
						workArea.RemoveItems(typeof(IWAObject));
						workArea.RemoveBaseLayer();
						workArea.AddLayer(openDlg.FileName, false);
						exportToFileBtn.Enabled = workArea.HasObjects;
						saveAsBtn.Enabled = true;
						saveBtn.Enabled = true;
						// Old snapshots and the snapshot Tag are cleared along with the previous
						// photo.
						if(workArea != null && SnapShot.Instance != null)
						{
							SnapShot.Instance.ClearSnapshots();
							SnapShot.Instance.Tag = null;
						}
						workArea.Zoom = 1.0;
						workArea.CenterItems();
						workArea.CompressImages();
					}
					else
					{
						MessageShower.ShowInformOK(m_localizer.GetString(XmlNodes.ProjectPanelEmptyImage));
					}
				}
			}

			openDlg.Tag = null;
		}

		/// <summary>
		/// Saves a flattened image of the work area in the format chosen in the save dialog,
		/// defaulting to Data\ImageOut and the unnamed-project name.
		/// </summary>
		private void exportToFileBtn_Click(object sender, System.EventArgs e)
		{
			if(workArea.HasObjects)
			{
				saveDlg.Title = m_localizer.GetString(XmlNodes.ProjectPanelExportDlg);
				string strDir = Preferencer.CurrentDir;
				if(strDir.EndsWith("\\"))
					strDir = strDir.Substring(0, strDir.Length - 1);
				saveDlg.Tag = sender;
				string DefPath = strDir + "\\Data\\ImageOut";
				if(!Directory.Exists(DefPath))
				{
					Directory.CreateDirectory(DefPath);
				}

				saveDlg.InitialDirectory = DefPath;
				saveDlg.Filter = m_localizer.GetString(XmlNodes.ProjectPanelExportFilter);
				saveDlg.FileName = m_localizer.GetString(XmlNodes.UnnamedProject);

				if(workArea.HasObjects && saveDlg.ShowDialog() == DialogResult.OK)
				{
					Image pic = null;
					
					pic = workArea.CreateFlatImage();

					if(pic != null)
					{
						// FilterIndex counts from 1 and must follow the order of entries in the
						// localized export filter: 1 JPEG, 2 PNG, 3 GIF, 4 TIFF, 5 BMP, 6
						// metafile. Any other index writes nothing.
						switch(saveDlg.FilterIndex)
						{
							case 1:
								SaveAsImage(pic, 
									saveDlg.FileName, 
									ImageFormat.Jpeg);
								break;

							case 2:
								SaveAsImage(pic, 
									saveDlg.FileName, 
									ImageFormat.Png);
								break;

							case 3:
								SaveAsImage(pic, 
									saveDlg.FileName, 
									ImageFormat.Gif);
								break;

							case 4:
								SaveAsImage(pic, 
									saveDlg.FileName, 
									ImageFormat.Tiff);
								break;

							case 5:
								SaveAsImage(pic, 
									saveDlg.FileName, 
									ImageFormat.Bmp);
								break;

							case 6:
								// The metafile entry picks WMF for a ".wmf" extension in any case,
								// and EMF for every other name.
								if(Path.GetExtension(saveDlg.FileName.ToUpper()) == ".WMF")
								{
									SaveAsImage(pic, 
										saveDlg.FileName, 
										ImageFormat.Wmf);
								}
								else
								{
									SaveAsImage(pic, 
										saveDlg.FileName, 
										ImageFormat.Emf);
								}
								break;
						}
					}
				}

				saveDlg.Tag = null;
			}
		}		

		private void saveDlg_FilterChanged(object sender, System.EventArgs e)
		{			
		}		

		private void undoBtn_Click(object sender, System.EventArgs e)
		{
			workArea.Undo();
		}

		private void redoBtn_Click(object sender, System.EventArgs e)
		{
			workArea.Redo();
		}		

		/// <summary>
		/// Subscribes the remaining work area events. The scanner button reflects the scanners
		/// valid at load time only.
		/// </summary>
		private void ProjectPanel_Load(object sender, System.EventArgs e)
		{
			workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			workArea.ObjectActivityChanged += new WorkArea.ObjectActivityHandler(workArea_ObjectActivityChanged);
			workArea.AddUndoEvent += new EventHandler(workArea_AddUndoEvent);
			workArea.ProjectLoaded += new EventHandler(workArea_ProjectLoaded);
			workArea.LayerAdded += new EventHandler(workArea_LayerAdded);
			importFromTWAINBtn.Enabled = Bradanor.PrivaVio.Scan.Scanning.HasValidScanners;
		}

		private void workArea_AddUndoEvent(object sender, System.EventArgs args)
		{
		}

		/// <summary>
		/// Catches up on object changes that workArea_ActiveLayerChanged skipped while the panel
		/// was hidden.
		/// </summary>
		private void ProjectPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			exportToFileBtn.Enabled = workArea.HasObjects;
		}

		private void workArea_ActiveLayerChanged(object sender, System.EventArgs args)
		{
			if(this.Visible)
			{
				exportToFileBtn.Enabled = workArea.HasObjects;
			}
		}

		/// <summary>
		/// Scans a photo into a fixed temp.bmp in the current directory and loads it as the new
		/// base layer. The file is deleted before the scan and again afterwards.
		/// </summary>
		private void importFromTWAINBtn_Click(object sender, System.EventArgs e)
		{
			workArea.m_stailingIsVisible = false;
			if(!HMHelper.ItemIsAvailable(XmlNodes.ProjectPanelImportFromTWAINBtn))
			{
				MessageShower.ShowInformOK(XmlNodes.PanelIsBlockedMessage);
				return;
			}
			if(workArea.HasFrontPhoto)
			{
				DialogResult res = MessageShower.ShowInformYesNo1(XmlNodes.ProjectPanelReplaceFrontPhotoQuestion);
				if(res == DialogResult.No)
					return;
			}

			if(!Bradanor.PrivaVio.Scan.Scanning.CanScan)
			{
				MessageShower.ShowError(XmlNodes.ProjectPanelScannerMissedMessage);
			}
			else
			{
				string strDir = Preferencer.CurrentDir;
				if(strDir.EndsWith("\\"))
					strDir = strDir.Substring(0, strDir.Length - 1);

				ScanResult res;
				string strScanFile = strDir + "\\temp.bmp";
				try
				{
					if(File.Exists(strScanFile))
					{
						File.Delete(strScanFile);
					}
				}
				catch(Exception)
				{
				}
				try
				{
					// Any exception from the scan is treated as Failure, and the handler then ends
					// without a message.
					res = Bradanor.PrivaVio.Scan.Scanning.Scan(workArea, strScanFile);
				}
				catch(Exception)
				{
					res = ScanResult.Failure;
				}

				if(res == ScanResult.Success)
				{
					try
					{
						try
						{
							Stream s = new FileStream(strScanFile, FileMode.Open);
							Image img = Image.FromStream(s);
							workArea.RemoveBaseLayer();
							workArea.AddLayer(img);
							if(workArea != null && SnapShot.Instance != null)
							{
								SnapShot.Instance.ClearSnapshots();
							}
							exportToFileBtn.Enabled = workArea.HasObjects;
							saveAsBtn.Enabled = true;
							saveBtn.Enabled = true;
							// As with a file import, IsLoading is set so the scanned photo can be
							// saved.
							workArea.IsLoading = true;
							workArea.CenterItems();
							((IActionNotify)FindForm()).SwitchView((int)Core.Panels.Marker);
						}

						catch(Exception)
						{
						}
					}

					finally
					{
						try
						{
							if(File.Exists(strScanFile))
							{
								File.Delete(strScanFile);
							}
						}

						catch(Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// After a load or an added layer, both save buttons are enabled, while export still
		/// depends on HasObjects.
		/// </summary>
		private void workArea_ProjectLoaded(object sender, System.EventArgs e)
		{
			exportToFileBtn.Enabled = workArea.HasObjects;
			saveAsBtn.Enabled = true;
			saveBtn.Enabled = true;
		}		

		private void workArea_LayerAdded(object sender, System.EventArgs e)
		{
			exportToFileBtn.Enabled = workArea.HasObjects;
			saveAsBtn.Enabled = true;
			saveBtn.Enabled = true;
		}

		/// <summary>
		/// Sets up the preview pane from the dialog's Tag. Open hides both extras; import and
		/// export show only the size label; save-as shows the snapshot checkbox preloaded from the
		/// options. A null Tag or no PreviewPane changes nothing.
		/// </summary>
		private void saveDlg_InitDone(object sender, System.EventArgs e)
		{
			ExFileDialog dlg = sender as ExFileDialog;
			if(dlg.Tag != null)
			{
				PreviewPane pane = dlg.RightControl as PreviewPane;
				if(pane == null)
				{
					return;
				}
				if((dlg.Tag).Equals(openBtn))
				{
					pane.ShowSnapshotCheckbox(false);
					pane.ShowSizeLabel(false);
				}
				if((dlg.Tag).Equals(importFromFileBtn) || (dlg.Tag).Equals(exportToFileBtn))
				{
					pane.ShowSnapshotCheckbox(false);
					pane.ShowSizeLabel(true);
				}
				if((dlg.Tag).Equals(saveAsBtn))
				{
					pane.ShowSnapshotCheckbox(true);
					pane.ShowSizeLabel(false);
					pane.SaveWithSnapshots = OptionsPanel.Instance.SaveWithSnapshotFlag;
				}
			}
		}

		/// <summary>
		/// Handles selection in both shared dialogs. It shows a thumbnail resampled to the pane's
		/// size and a label such as "1024 x 768", and clears the picture if the file cannot be
		/// loaded.
		/// </summary>
		private void openDlg_SelectionChanged(object sender, System.EventArgs e)
		{
			ExFileDialog dlg = sender as ExFileDialog;
			PreviewPane pane = dlg.RightControl as PreviewPane;
			if(dlg.FileName.Trim() != string.Empty && pane != null)
			{
				try
				{
					using(Image original = HMImageLoader.ImageFromFile(dlg.FileName))
					{
						Image thumb = DrawHelper.GetResampleThumb(original, (pane).Size);
						pane.pictureBox.Image = thumb;
						pane.SizeInfo = string.Format("{0} x {1}", original.Width, original.Height);
					}
				}
				catch(Exception)
				{
					pane.pictureBox.Image = null;
				}
				
			}
		}

		/// <summary>
		/// Mirrors the enabled state of the save button, which the import, load and new-project
		/// paths keep up to date.
		/// </summary>
		public bool CanSaveProject
		{
			get{ return saveBtn.Enabled; }
		}

		private void workArea_ObjectActivityChanged(object sender, WAObjectEventArgs e)
		{
		}

		/// <summary>
		/// Uses WorkArea.Instance rather than the field. It returns -1 to stay on this page when
		/// there is no photo. Otherwise it returns 0 and picks the next page: the marker page for
		/// unaligned contours, turning the crop box on first unless cropping is already active;
		/// then the user-name page without a profile; otherwise groups.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			WorkArea workarea = WorkArea.Instance;
			if(!workarea.HasObjects)
			{
				MessageShower.ShowWarningOK(XmlNodes.ProjectPanelNoFrontPhotoMessage);
				return -1;
			}
			if(!workarea.ContoursAligned)
			{
				if(!workarea.IsCroping)
				{
					workarea.SelectedCropBox(true);
					wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.Marker);
				}
				else
				{
					wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.Marker);
				}
			}
			else if (!workarea.HasUserProfile)
			{
				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.UPUSerName);
			}
			else
			{
				wizSheet.NextActivePage = Convert.ToInt32(Core.Panels.Groups);
			}
			
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Hides the crop box and repaints at once through DoEvents before unlocking the items. It
		/// then selects the project toolbar entry and view when the sheet implements IActionNotify.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			WorkArea workarea = WorkArea.Instance;
			workarea.m_cpopBoxIsVisible = false;
			workarea.Invalidate();
			Application.DoEvents();
			workarea.LockItems = false;
			if(wizSheet is IActionNotify)
			{
				((IActionNotify)wizSheet).DoToolbarClick((int)Core.Panels.Project);
				((IActionNotify)wizSheet).SwitchView((int)Core.Panels.Project);
			}
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}
	}
}
