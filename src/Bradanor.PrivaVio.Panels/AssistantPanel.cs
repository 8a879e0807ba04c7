/*
 * Runs a step-by-step assistant inside a user control, with twenty page controls stacked in
 * animationPanel and Back, Next, Cancel and Finish buttons below them. On Load the pages are
 * hidden and reordered so that each page's child index equals its AssistantPages value, and
 * NextActivePage then serves as the index of the page to show. Next and Back consult the visible
 * page through its IWizardPage callbacks and move NextActivePage by one unless the page chose
 * another index; the setter then shows and activates that page. Cancel and Finish share one exit
 * path that gives the visible page its finish callback and raises CloseWizard, while hiding the
 * panel resets it to the start page. Button texts, skins and hint texts come from a Localizer, and
 * hints reach the host form through IHintNotify.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for AssistantPanel.
	/// </summary>
	public class AssistantPanel : System.Windows.Forms.UserControl, ILocalizable, IWizardSheet
	{
		/// <exclude/>
		public delegate void CloseWizardHandler(object sender, EventArgs e);

		/// <summary>
		/// Owns the tooltip created in InitializeComponent, so Dispose releases it through this
		/// container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		// WizardPages

		private AnimationPanel	animationPanel;
		private WizAssisStart		wizAssisStart;
		private GradientPanel		gradientPanel;

		private WizAssisPicture	wizAssisPicture;

		private WizAssisEyesLips	wizAssisEyesLips;

		private WizAssisSex wizAssisSex;
		private WizAssisMaleHair				wizAssisMaleHair;
		private WizAssisMultipart1				wizAssisMaleBeard;
		private WizAssisFemaleHair			wizAssisFemaleHair;
		private WizAssisMultipart2				wizAssisEarRing;
		private WizAssisMultipart1			wizAssisEyeBrow;
		private WorkArea workArea;

		private WizAssisMultipart1			wizAssisEyeShade;
		private WizAssisMultipart1			wizAssisHats;
		private WizAssisMultipart1			wizAssisLens;
		private WizAssisMultipart1			wizAssisLips;
		private WizAssisMultipart2			wizAssisNecklaces;
		private WizAssisMultipart2			wizAssisRouge;
		private WizAssisMultipart1		wizAssisGlasses;
		/// <summary>
		/// Index into animationPanel.Controls of the page to show; it starts at 0 and is changed
		/// through the NextActivePage setter.
		/// </summary>
		private int m_nNextActivePage;
		private WizAssisPredefined		wizAssisPredefined;
		private WizAssisFinish			wizAssisFinish;
		private SkinButton				backBtn;
		private SkinButton				nextBtn;
		private SkinButton				cancelBtn;
		private SkinButton				finishBtn;


		private System.Windows.Forms.ToolTip toolTip;
		private WizAssisMultipart2 wizAssisEyelash;
		private WizAssisMultipart2 wizAssisAccessor;

		/// <summary>
		/// Filled by Load with the pages that implement IWizardPage, taken in child-index order,
		/// and exposed as Pages.
		/// </summary>
		private System.Collections.ArrayList m_pagesCollection;

		/** @property 
		 * */
		public int NextActivePage
		{
			get { return m_nNextActivePage; }
			set 
			{
				// Assigning the current value again raises no change, so the page is not shown or
				// activated a second time.
				if(m_nNextActivePage != value) 
				{
					m_nNextActivePage = value;
					// The page switch runs inside the setter, so every changed assignment switches
					// pages at once, whether it comes from a button handler, a page callback or
					// the visibility reset.
					OnNextActivePageChanged();
				}
			}
		}

		/// <exclude/>
		public event CloseWizardHandler	CloseWizard;

		/** @property */
		/// <exclude/>
		public System.Collections.ArrayList Pages { get { return m_pagesCollection; } }

		/// <summary>
		/// Next and Back clicks recompute both flags after each step, so a value set by a page
		/// lasts only until the next click handler reassigns it.
		/// </summary>
		public bool AllowNext { get { return nextBtn.Enabled; } set { nextBtn.Enabled = value; } }
		public bool AllowBack { get { return backBtn.Enabled; } set { backBtn.Enabled = value; } }
		/// <summary>
		/// Returns the live table itself, so callers see the entries added by SetReturnEntry and
		/// can change them.
		/// </summary>
		public Hashtable EntryPoints { get { return m_returnEntries; } }
		/// <summary>
		/// The table maps returnFrom to returnTo, and a second call with the same returnFrom
		/// replaces the earlier target.
		/// </summary>
		public void SetReturnEntry(Core.Panels returnTo, Core.Panels returnFrom) { m_returnEntries[returnFrom] = returnTo; }
		private Hashtable m_returnEntries = new Hashtable();

		/// <exclude/>
		public AssistantPanel(WorkArea workArea)
		{
			InitializeComponent();
			// The work area is kept for the Next, Cancel and Finish handlers, which clear its
			// splash screen and set its background.
			this.workArea = workArea;

			// Double-buffered user painting avoids flicker while pages change.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			// UpdateStyles applies the styles just set to the already created control.
			UpdateStyles();

			// The page list stays empty until Load runs.
			m_pagesCollection = new ArrayList();
		}

		#region Disposing

		/// <exclude/>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// Only the designer container is disposed here; the buttons and pages are
					// child controls and are disposed by the base class.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AssistantPanel));
			this.backBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.nextBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.animationPanel = new Bradanor.PrivaVio.Gui.AnimationPanel();
			this.wizAssisFinish = new Bradanor.PrivaVio.Panels.WizAssisFinish();
			this.wizAssisPredefined = new Bradanor.PrivaVio.Panels.WizAssisPredefined();
			this.wizAssisGlasses = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisRouge = new Bradanor.PrivaVio.Panels.WizAssisMultipart2();
			this.wizAssisNecklaces = new Bradanor.PrivaVio.Panels.WizAssisMultipart2();
			this.wizAssisLips = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisLens = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisHats = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisAccessor = new Bradanor.PrivaVio.Panels.WizAssisMultipart2();
			this.wizAssisEyeShade = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisEyeBrow = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisSex = new Bradanor.PrivaVio.Panels.WizAssisSex();
			this.wizAssisEyesLips = new Bradanor.PrivaVio.Panels.WizAssisEyesLips();
			this.wizAssisStart = new Bradanor.PrivaVio.Panels.WizAssisStart();
			this.wizAssisPicture = new Bradanor.PrivaVio.Panels.WizAssisPicture();
			this.wizAssisFemaleHair = new Bradanor.PrivaVio.Panels.WizAssisFemaleHair();
			this.wizAssisEarRing = new Bradanor.PrivaVio.Panels.WizAssisMultipart2();
			this.wizAssisMaleBeard = new Bradanor.PrivaVio.Panels.WizAssisMultipart1();
			this.wizAssisMaleHair = new Bradanor.PrivaVio.Panels.WizAssisMaleHair();
			this.wizAssisEyelash = new Bradanor.PrivaVio.Panels.WizAssisMultipart2();
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.finishBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.animationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// backBtn
			// 
			this.backBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.backBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.backBtn.Enabled = false;
			this.backBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.backBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.backBtn.Location = new System.Drawing.Point(8, 494);
			this.backBtn.LockResize = false;
			this.backBtn.Name = "backBtn";
			this.backBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("backBtn.NormalSkin")));
			this.backBtn.ShowShadow = false;
			this.backBtn.Size = new System.Drawing.Size(97, 24);
			this.backBtn.TabIndex = 0;
			this.backBtn.Text = "Back";
			this.backBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
			this.backBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.backBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.backBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// nextBtn
			// 
			this.nextBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.nextBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.nextBtn.Location = new System.Drawing.Point(103, 494);
			this.nextBtn.LockResize = false;
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("nextBtn.NormalSkin")));
			this.nextBtn.ShowShadow = false;
			this.nextBtn.Size = new System.Drawing.Size(97, 24);
			this.nextBtn.TabIndex = 1;
			this.nextBtn.Text = "Next";
			this.nextBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			this.nextBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.nextBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.nextBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.cancelBtn.Location = new System.Drawing.Point(8, 524);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(192, 24);
			this.cancelBtn.TabIndex = 2;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.cancelBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.cancelBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.animationPanel.Controls.Add(this.wizAssisFinish);
			this.animationPanel.Controls.Add(this.wizAssisPredefined);
			this.animationPanel.Controls.Add(this.wizAssisGlasses);
			this.animationPanel.Controls.Add(this.wizAssisRouge);
			this.animationPanel.Controls.Add(this.wizAssisNecklaces);
			this.animationPanel.Controls.Add(this.wizAssisLips);
			this.animationPanel.Controls.Add(this.wizAssisLens);
			this.animationPanel.Controls.Add(this.wizAssisHats);
			this.animationPanel.Controls.Add(this.wizAssisAccessor);
			this.animationPanel.Controls.Add(this.wizAssisEyeShade);
			this.animationPanel.Controls.Add(this.wizAssisEyeBrow);
			this.animationPanel.Controls.Add(this.wizAssisSex);
			this.animationPanel.Controls.Add(this.wizAssisEyesLips);
			this.animationPanel.Controls.Add(this.wizAssisStart);
			this.animationPanel.Controls.Add(this.wizAssisPicture);
			this.animationPanel.Controls.Add(this.wizAssisFemaleHair);
			this.animationPanel.Controls.Add(this.wizAssisEarRing);
			this.animationPanel.Controls.Add(this.wizAssisMaleBeard);
			this.animationPanel.Controls.Add(this.wizAssisMaleHair);
			this.animationPanel.Controls.Add(this.wizAssisEyelash);
			this.animationPanel.Location = new System.Drawing.Point(0, 9);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(208, 480);
			this.animationPanel.TabIndex = 3;
			// 
			// wizAssisFinish
			// 
			this.wizAssisFinish.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisFinish.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisFinish.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.wizAssisFinish.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.wizAssisFinish.Location = new System.Drawing.Point(0, 0);
			this.wizAssisFinish.Name = "wizAssisFinish";
			this.wizAssisFinish.Size = new System.Drawing.Size(208, 480);
			this.wizAssisFinish.TabIndex = 4;
			// 
			// wizAssisPredefined
			// 
			this.wizAssisPredefined.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisPredefined.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisPredefined.Location = new System.Drawing.Point(0, 0);
			this.wizAssisPredefined.Name = "wizAssisPredefined";
			this.wizAssisPredefined.Size = new System.Drawing.Size(208, 480);
			this.wizAssisPredefined.TabIndex = 18;
			// 
			// wizAssisGlasses
			// 
			this.wizAssisGlasses.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisGlasses.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitGlasses;
			this.wizAssisGlasses.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisGlasses.Location = new System.Drawing.Point(0, 0);
			this.wizAssisGlasses.Name = "wizAssisGlasses";
			this.wizAssisGlasses.Size = new System.Drawing.Size(208, 480);
			this.wizAssisGlasses.TabIndex = 17;
			// 
			// wizAssisRouge
			// 
			this.wizAssisRouge.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisRouge.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitRouge;
			this.wizAssisRouge.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisRouge.Location = new System.Drawing.Point(0, 0);
			this.wizAssisRouge.Name = "wizAssisRouge";
			this.wizAssisRouge.Size = new System.Drawing.Size(208, 480);
			this.wizAssisRouge.TabIndex = 16;
			// 
			// wizAssisNecklaces
			// 
			this.wizAssisNecklaces.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisNecklaces.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitNecklace;
			this.wizAssisNecklaces.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisNecklaces.Location = new System.Drawing.Point(0, 0);
			this.wizAssisNecklaces.Name = "wizAssisNecklaces";
			this.wizAssisNecklaces.Size = new System.Drawing.Size(208, 480);
			this.wizAssisNecklaces.TabIndex = 15;
			// 
			// wizAssisLips
			// 
			this.wizAssisLips.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisLips.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitLips;
			this.wizAssisLips.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisLips.Location = new System.Drawing.Point(0, 0);
			this.wizAssisLips.Name = "wizAssisLips";
			this.wizAssisLips.Size = new System.Drawing.Size(208, 480);
			this.wizAssisLips.TabIndex = 14;
			// 
			// wizAssisLens
			// 
			this.wizAssisLens.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisLens.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitLens;
			this.wizAssisLens.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisLens.Location = new System.Drawing.Point(0, 0);
			this.wizAssisLens.Name = "wizAssisLens";
			this.wizAssisLens.Size = new System.Drawing.Size(208, 480);
			this.wizAssisLens.TabIndex = 13;
			// 
			// wizAssisHats
			// 
			this.wizAssisHats.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisHats.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitHat;
			this.wizAssisHats.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisHats.Location = new System.Drawing.Point(0, 0);
			this.wizAssisHats.Name = "wizAssisHats";
			this.wizAssisHats.Size = new System.Drawing.Size(208, 480);
			this.wizAssisHats.TabIndex = 12;
			// 
			// wizAssisAccessor
			// 
			this.wizAssisAccessor.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisAccessor.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitAccess;
			this.wizAssisAccessor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisAccessor.Location = new System.Drawing.Point(0, 0);
			this.wizAssisAccessor.Name = "wizAssisAccessor";
			this.wizAssisAccessor.Size = new System.Drawing.Size(208, 480);
			this.wizAssisAccessor.TabIndex = 11;
			// 
			// wizAssisEyeShade
			// 
			this.wizAssisEyeShade.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisEyeShade.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitEeyeshade;
			this.wizAssisEyeShade.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisEyeShade.Location = new System.Drawing.Point(0, 0);
			this.wizAssisEyeShade.Name = "wizAssisEyeShade";
			this.wizAssisEyeShade.Size = new System.Drawing.Size(208, 480);
			this.wizAssisEyeShade.TabIndex = 10;
			// 
			// wizAssisEyeBrow
			// 
			this.wizAssisEyeBrow.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisEyeBrow.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitEyebrow;
			this.wizAssisEyeBrow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisEyeBrow.Location = new System.Drawing.Point(0, 0);
			this.wizAssisEyeBrow.Name = "wizAssisEyeBrow";
			this.wizAssisEyeBrow.Size = new System.Drawing.Size(208, 480);
			this.wizAssisEyeBrow.TabIndex = 8;
			// 
			// wizAssisSex
			// 
			this.wizAssisSex.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisSex.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisSex.Location = new System.Drawing.Point(0, 0);
			this.wizAssisSex.Name = "wizAssisSex";
			this.wizAssisSex.Size = new System.Drawing.Size(208, 480);
			this.wizAssisSex.TabIndex = 3;
			// 
			// wizAssisEyesLips
			// 
			this.wizAssisEyesLips.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisEyesLips.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisEyesLips.Location = new System.Drawing.Point(0, 0);
			this.wizAssisEyesLips.Name = "wizAssisEyesLips";
			this.wizAssisEyesLips.Size = new System.Drawing.Size(208, 480);
			this.wizAssisEyesLips.TabIndex = 2;
			// 
			// wizAssisStart
			// 
			this.wizAssisStart.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisStart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.wizAssisStart.Location = new System.Drawing.Point(0, 0);
			this.wizAssisStart.Name = "wizAssisStart";
			this.wizAssisStart.Size = new System.Drawing.Size(208, 480);
			this.wizAssisStart.TabIndex = 0;
			// 
			// wizAssisPicture
			// 
			this.wizAssisPicture.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisPicture.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisPicture.Location = new System.Drawing.Point(0, 0);
			this.wizAssisPicture.Name = "wizAssisPicture";
			this.wizAssisPicture.Size = new System.Drawing.Size(208, 480);
			this.wizAssisPicture.TabIndex = 1;
			// 
			// wizAssisFemaleHair
			// 
			this.wizAssisFemaleHair.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisFemaleHair.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisFemaleHair.Location = new System.Drawing.Point(0, 0);
			this.wizAssisFemaleHair.Name = "wizAssisFemaleHair";
			this.wizAssisFemaleHair.Size = new System.Drawing.Size(208, 480);
			this.wizAssisFemaleHair.TabIndex = 7;
			// 
			// wizAssisEarRing
			// 
			this.wizAssisEarRing.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisEarRing.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitEarRing;
			this.wizAssisEarRing.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisEarRing.Location = new System.Drawing.Point(0, 0);
			this.wizAssisEarRing.Name = "wizAssisEarRing";
			this.wizAssisEarRing.Size = new System.Drawing.Size(208, 480);
			this.wizAssisEarRing.TabIndex = 6;
			// 
			// wizAssisMaleBeard
			// 
			this.wizAssisMaleBeard.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisMaleBeard.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitBeard;
			this.wizAssisMaleBeard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisMaleBeard.Location = new System.Drawing.Point(0, 0);
			this.wizAssisMaleBeard.Name = "wizAssisMaleBeard";
			this.wizAssisMaleBeard.Size = new System.Drawing.Size(208, 480);
			this.wizAssisMaleBeard.TabIndex = 5;
			// 
			// wizAssisMaleHair
			// 
			this.wizAssisMaleHair.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisMaleHair.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisMaleHair.Location = new System.Drawing.Point(0, 0);
			this.wizAssisMaleHair.Name = "wizAssisMaleHair";
			this.wizAssisMaleHair.Size = new System.Drawing.Size(208, 480);
			this.wizAssisMaleHair.TabIndex = 4;
			// 
			// wizAssisEyelash
			// 
			this.wizAssisEyelash.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizAssisEyelash.CurrentPart = Bradanor.PrivaVio.IO.EpiTypes.PitEyelash;
			this.wizAssisEyelash.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizAssisEyelash.Location = new System.Drawing.Point(0, 0);
			this.wizAssisEyelash.Name = "wizAssisEyelash";
			this.wizAssisEyelash.Size = new System.Drawing.Size(208, 480);
			this.wizAssisEyelash.TabIndex = 20;
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.gradientPanel.Caption = null;
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = true;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = true;
			this.gradientPanel.Size = new System.Drawing.Size(208, 8);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.gradientPanel.TabIndex = 4;
			this.gradientPanel.VerticalScroll = false;
			// 
			// finishBtn
			// 
			this.finishBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.finishBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.finishBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.finishBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.finishBtn.Location = new System.Drawing.Point(8, 496);
			this.finishBtn.LockResize = false;
			this.finishBtn.Name = "finishBtn";
			this.finishBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("finishBtn.NormalSkin")));
			this.finishBtn.ShowShadow = false;
			this.finishBtn.Size = new System.Drawing.Size(192, 24);
			this.finishBtn.TabIndex = 5;
			this.finishBtn.Text = "Finish";
			this.finishBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.finishBtn.Visible = false;
			this.finishBtn.Click += new System.EventHandler(this.finishBtn_Click);
			this.finishBtn.MouseEnter += new System.EventHandler(this.nextBtn_MouseEnter);
			this.finishBtn.MouseLeave += new System.EventHandler(this.nextBtn_MouseLeave);
			this.finishBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nextBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// AssistantPanel
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.finishBtn);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.animationPanel);
			this.Controls.Add(this.cancelBtn);
			this.Controls.Add(this.nextBtn);
			this.Controls.Add(this.backBtn);
			this.Name = "AssistantPanel";
			this.Size = new System.Drawing.Size(208, 552);
			this.VisibleChanged += new System.EventHandler(this.AssistantPanel_VisibleChanged);
			this.Load += new System.EventHandler(this.AssistantPanel_Load);
			this.animationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Localization support

		/// <exclude/>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves all texts and skins unchanged.
				if(localizer == null)
					return;

				localizer.Description	= localizer.GetString(XmlNodes.AssistantPanel);
				
				// for each page in panel, do: ->
				foreach(ILocalizable page in this.animationPanel.Controls)
				{
					// The loop casts every child of animationPanel to ILocalizable, so a child
					// without that interface makes the cast throw.
					page.Localize(localizer);
				}

				// Each button takes its normal, active and pressed skins and its text from the
				// same node, differing only in the attribute.
				backBtn.NormalSkin	= localizer.GetImage(XmlNodes.AssistantPanel_BackButton);
				backBtn.ActiveSkin	= localizer.GetImage(XmlNodes.AssistantPanel_BackButton, XmlAttributes.Active);
				backBtn.PressedSkin	= localizer.GetImage(XmlNodes.AssistantPanel_BackButton, XmlAttributes.Pressed);
				backBtn.Text		= localizer.GetString(XmlNodes.AssistantPanel_BackButton);

				nextBtn.NormalSkin	= localizer.GetImage(XmlNodes.AssistantPanel_NextButton);
				nextBtn.ActiveSkin	= localizer.GetImage(XmlNodes.AssistantPanel_NextButton, XmlAttributes.Active);
				nextBtn.PressedSkin	= localizer.GetImage(XmlNodes.AssistantPanel_NextButton, XmlAttributes.Pressed);
				nextBtn.Text		= localizer.GetString(XmlNodes.AssistantPanel_NextButton);

				cancelBtn.NormalSkin= localizer.GetImage(XmlNodes.AssistantPanel_CancelButton);
				cancelBtn.ActiveSkin= localizer.GetImage(XmlNodes.AssistantPanel_CancelButton, XmlAttributes.Active);
				cancelBtn.PressedSkin= localizer.GetImage(XmlNodes.AssistantPanel_CancelButton, XmlAttributes.Pressed);
				cancelBtn.Text		= localizer.GetString(XmlNodes.AssistantPanel_CancelButton);

				finishBtn.NormalSkin= localizer.GetImage(XmlNodes.AssistantPanel_FinishButton);
				finishBtn.ActiveSkin= localizer.GetImage(XmlNodes.AssistantPanel_FinishButton, XmlAttributes.Active);
				finishBtn.PressedSkin= localizer.GetImage(XmlNodes.AssistantPanel_FinishButton, XmlAttributes.Pressed);
				finishBtn.Text		= localizer.GetString(XmlNodes.AssistantPanel_FinishButton);

				// The tooltip texts also feed the hint shown on mouse enter, even though the
				// tooltip itself is inactive.
				toolTip.SetToolTip(this.backBtn, localizer.GetString(XmlNodes.AssistantPanel_BackButton));
				toolTip.SetToolTip(this.nextBtn, localizer.GetString(XmlNodes.AssistantPanel_NextButton));
				toolTip.SetToolTip(this.cancelBtn, localizer.GetString(XmlNodes.AssistantPanel_CancelButton));
				toolTip.SetToolTip(this.finishBtn, localizer.GetString(XmlNodes.AssistantPanel_FinishButton));
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		#endregion

		#region Control handlers

		/// <summary>
		/// Load calls this first so that GetVisiblePage later finds only the page that was shown
		/// explicitly.
		/// </summary>
		private void HideAllPages()
		{
			// for each page in panel, do: ->
			foreach(Control page in this.animationPanel.Controls)
			{
				page.Hide();
			}
		}

		/// <exclude/>
		public void SetPage(Control wizPage, AssistantPages pos)
		{
			// Each page's child index becomes its AssistantPages value, and NextActivePage is used
			// as an index into these controls. Load places pages in ascending order; each move
			// shifts only controls at or after the target index, so earlier placements stay where
			// they were.
			animationPanel.Controls.SetChildIndex(wizPage, (int)pos);
		}

		/// <summary>
		/// Navigation depends on the child order set here, so this must run before any Next or Back
		/// click.
		/// </summary>
		private void AssistantPanel_Load(object sender, System.EventArgs e)
		{
			//	AnimationPanel.Pages
			HideAllPages();
			SetPage(wizAssisStart, AssistantPages.StartPage);
			SetPage(wizAssisPicture, AssistantPages.PicturePage);
			SetPage(wizAssisEyesLips, AssistantPages.EyesLipsPage);
			SetPage(wizAssisSex, AssistantPages.SexPage);
			SetPage(wizAssisMaleHair, AssistantPages.MaleHairPage);
			SetPage(wizAssisMaleBeard, AssistantPages.MaleBeardPage);
			SetPage(wizAssisFemaleHair, AssistantPages.FemaleHairPage);
			SetPage(wizAssisEarRing, AssistantPages.FemaleEarringsPage);
			SetPage(wizAssisEyeBrow, AssistantPages.FemaleBrowPage);
			SetPage(wizAssisEyelash, AssistantPages.FemaleEyelashPage);
			SetPage(wizAssisEyeShade, AssistantPages.FemaleEyeshadePage);
			SetPage(wizAssisAccessor, AssistantPages.FemaleAccessoriesPage);
			SetPage(wizAssisHats, AssistantPages.FemaleHatsPage);
			SetPage(wizAssisLens, AssistantPages.FemaleLensPage);
			SetPage(wizAssisLips, AssistantPages.FemaleLipsPage);
			SetPage(wizAssisNecklaces, AssistantPages.FemaleNecklacesPage);
			SetPage(wizAssisRouge, AssistantPages.FemaleRougePage);
			SetPage(wizAssisGlasses, AssistantPages.GlassesPage);
			SetPage(wizAssisPredefined, AssistantPages.PredefinedPage);
			SetPage(wizAssisFinish, AssistantPages.FinishPage);
			// In WinForms BringToFront also moves the control to child index 0, so the order set
			// above holds only if StartPage is the first index.
			wizAssisStart.BringToFront();
			wizAssisStart.Show();
			
			// for each page in panel, do: ->
			foreach(Control page in this.animationPanel.Controls)
			{
				// Pages keeps child-index order, so its entries line up with AssistantPages values
				// only when every page implements IWizardPage.
				if(page is IWizardPage) 
					m_pagesCollection.Add(page);
			}

			// Finish takes Cancel's bounds so that swapping their visibility keeps the layout
			// unchanged.
			finishBtn.Bounds = cancelBtn.Bounds;
		}

		/// <summary>
		/// This returns the first visible child in z-order, or null if none is visible. It relies
		/// on only one page being shown at a time.
		/// </summary>
		private Control GetVisiblePage()
		{
			// for each page in panel, do: ->
			foreach(Control page in this.animationPanel.Controls)
				if(page.Visible)
					return page;

			return null;
		}

		#endregion

		#region NextActivePage Members

		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			Form parent = this.FindForm();

			if(parent != null)
			{
				// This runs only when the panel is hosted in a form: it clears the splash screen
				// and sets the assistant background.
				this.workArea.SplashScreen = null;
				this.workArea.BackgroundImage = Bradanor.PrivaVio.IO.Localizer.Instance.GetImage(XmlNodes.WorkArea_AssistantBackgnd, XmlAttributes.Default);
			}
				

			// With no visible page, the click does nothing beyond the background change above.
			Control cur = GetVisiblePage();
			if(cur == null)
				return;

			if(cur is IWizardPage) 
			{
				// A result of -1 keeps the wizard on the current page.
				int result = ((IWizardPage)cur).OnWizardNext(this);
				if(result == -1)
					return;
			}
				
			// After Load, this index equals the visible page's AssistantPages value.
			int curIndex = animationPanel.Controls.IndexOf(cur);
			// The step advances only when NextActivePage still equals the current index. If
			// OnWizardNext already pointed it at another page, that choice is kept.
			if(Math.Abs(this.NextActivePage - curIndex) == 0)
				this.NextActivePage = curIndex + 1;

			// Back becomes available after every completed Next step, even when OnWizardNext chose
			// index 0.
			this.backBtn.Enabled = true;
			// With 20 pages, reaching index 19 disables Next, and Finish replaces Cancel in the
			// same spot.
			this.nextBtn.Enabled = NextActivePage < (animationPanel.Controls).Count - 1;

			if(!this.nextBtn.Enabled)
			{
				this.cancelBtn.Hide();
				this.finishBtn.Show();
			}
		}

		private void backBtn_Click(object sender, System.EventArgs e)
		{	
			Control cur = GetVisiblePage();
			if(cur == null)
				return;

			// The index is taken before the callback, so the check below can detect whether
			// OnWizardBack moved NextActivePage. Unlike Next, the callback's return value is
			// ignored and cannot cancel the step.
			int curIndex = animationPanel.Controls.IndexOf(cur);

			if(cur is IWizardPage) 
				((IWizardPage)cur).OnWizardBack(this);

			// As with Next, this only steps back when the page has not already chosen a different
			// target.
			if(Math.Abs(this.NextActivePage - curIndex) == 0)
				this.NextActivePage = curIndex - 1;

			// Stepping back from index 1 leaves NextActivePage at 0 and disables Back, while any
			// later index keeps Back enabled.
			this.backBtn.Enabled= NextActivePage > 0;
			// Going back re-enables Next and restores Cancel in place of Finish, whatever the new
			// index is.
			this.nextBtn.Enabled = true;
			this.cancelBtn.Show();
			this.finishBtn.Hide();
		}

		private void OnNextActivePageChanged()
		{
			// Values outside the page range are stored but show nothing. For example, -1 from Back
			// on the first page does nothing here.
			if(NextActivePage >= 0 && NextActivePage < animationPanel.Controls.Count) 
			{
				// The page at this index is expected to implement IWizardPage, because the
				// activation call below uses the result of this cast.
				IWizardPage pg = animationPanel.Controls[NextActivePage] as IWizardPage;

				//	Choose gradent transition
				if (OptionsPanel.Instance.GradientSwitchFlag)
				{
					// This branch is chosen when the options panel's gradient flag is set;
					// otherwise the page at the same index is shown without animation.
					animationPanel.ShowAndAnimate(NextActivePage);
				}
				else
				{
					animationPanel.Show(NextActivePage);
				}

				pg.OnPageSetActive(this);
			}
		}

		private void AssistantPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			// Only hiding resets the wizard; showing the panel again finds the state that the
			// reset left.
			if(!this.Visible) 
			{
				this.backBtn.Enabled = false;
				this.nextBtn.Enabled = true;
				// Hiding resets the wizard so it reopens at the first step with only Next and
				// Cancel available.
				this.NextActivePage = (int)AssistantPages.StartPage; 
				
				this.finishBtn.Hide();
				this.cancelBtn.Show();
			}
		}
		#endregion

		#region Wizard exit handling

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			Form parent = this.FindForm();

			if(parent != null)
			{
				this.workArea.SplashScreen = null;
				this.workArea.BackgroundImage = Bradanor.PrivaVio.IO.Localizer.Instance.GetImage(XmlNodes.WorkArea_AssistantBackgnd, XmlAttributes.Default);
			}
			
			// Cancel and Finish run identical code, so both end in the same close path.
			OnCloseWizardEvent(new EventArgs());
		}

		private void finishBtn_Click(object sender, System.EventArgs e)
		{
			Form parent = this.FindForm();

			if(parent != null)
			{
				this.workArea.SplashScreen = null;
				this.workArea.BackgroundImage = Bradanor.PrivaVio.IO.Localizer.Instance.GetImage(XmlNodes.WorkArea_AssistantBackgnd, XmlAttributes.Default);
			}

			OnCloseWizardEvent(new EventArgs());			
		}

		/// <exclude/>
		protected virtual void OnCloseWizardEvent(EventArgs e)
		{
			// Both Cancel and Finish give the visible page its finish callback before listeners
			// are told.
			Control cur = GetVisiblePage();
			// With no visible page, only the event is raised.
			if(cur is IWizardPage) 
				((IWizardPage)cur).OnWizardFinish(this);

			// The null check skips raising the event when nothing has subscribed.
			if(CloseWizard != null)
				CloseWizard(this, e);
		}

		#endregion

		private void nextBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// These three mouse handlers are attached to all four buttons in InitializeComponent,
			// so sender tells which button is involved; pressing any button hides the hint.
			IHintNotify form = (IHintNotify)this.FindForm();
			form.HideHint();
		}
		private void nextBtn_MouseEnter(object sender, System.EventArgs e)
		{
			IHintNotify form = (IHintNotify)this.FindForm();
			// The host form is expected to implement IHintNotify, and the hint text comes from the
			// sender's tooltip.
			form.ShowHint(this.toolTip.GetToolTip(sender as Control));
		}

		private void nextBtn_MouseLeave(object sender, System.EventArgs e)
		{
			// Leaving any of the four buttons also hides the hint.
			IHintNotify form = (IHintNotify)this.FindForm();
			form.HideHint();
		}
	}
}
