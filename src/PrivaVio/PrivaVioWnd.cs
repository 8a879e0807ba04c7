/*
 * Runs the main window of a layer-based photo editor. Main checks data.dat and preferences.dat and
 * takes a file lock so only one copy runs, then starts the form. Load builds the wizard pages into
 * animationPanel, applies localized skins and opens any file named on the command line. Toolbar
 * clicks and the Next and Back buttons pick a page by its index through NextActivePage, while
 * SwitchView picks which of the work area, profile info, browser or print preview fills the
 * centre. Work-area events keep the tool buttons, scroll bars, undo and redo, and the snapshot
 * strip in step. The clipboard, drag and drop, and the keyboard shortcuts in PreFilterMessage act
 * on the selected layers, and the Localizer and Preferencer singletons must exist before the form
 * is built.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.MarshalDialogs;
using Bradanor.PrivaVio.Panels;
using Bradanor.PrivaVio.Print;
using Bradanor.PrivaVio.Tools;

namespace PrivaVio
{
	/// <summary>
	/// Borderless main form that hosts the wizard pages (IWizardSheet) and, once Load registers it,
	/// sees keyboard messages for the whole application (IMessageFilter) before they reach any
	/// control.
	/// </summary>
	public class PrivaVioWnd : FadeForm, IActionNotify, IMessageFilter, IWizardSheet
	{
		/// <summary>
		/// Raw window message codes compared with Message.Msg in PreFilterMessage; key-down is
		/// checked only for SkinCombo, and the shortcuts themselves run on key-up.
		/// </summary>
		const int WM_KEYDOWN = 0x0100;
		const int WM_KEYUP = 0x0101;

		/// <summary>
		/// Designer container; the tool tip is created with it, so Dispose releases the tool tip
		/// through this container.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Top toolbar. The order of its Buttons must match the node range
		/// NormalProjectSkin..NormalOutputSkin used in Localize, and its button indexes are also
		/// used by the CloseWizard handlers and DoToolbarClick.
		/// </summary>
		private XPToolBar			hmToolBar;
		private ToolBarButton		projectBtn;
		private ToolBarButton		groupsBtn;
		private ToolBarButton		toolsBtn;
		private ToolBarButton		printBtn;
		private ToolBarButton		helpBtn;
		private ToolBarButton		liveUpdateBtn;
		private ToolBarButton		exitBtn;

		/// <summary>
		/// Wizard pages are created in IniPanels during Load, not in InitializeComponent, so these
		/// fields stay null until Load has run and any handler reading their Visible depends on
		/// that.
		/// </summary>
		private ProjectPanel		projectPage;
		private UPUserName			upUserNamePage;
		private UPFaceType			upFaceTypePage;
		private UPColorType			upColorTypePage;
		private UPEdit				upEditPage;
		private GroupsPanel			groupsPage;
		private ToolsPanel			toolsPage;

		/// <summary>
		/// Print wizard pages; they sit after the tools page in animationPanel, so their indexes
		/// follow IniPanels' Add order.
		/// </summary>
		private WizPrintStartPage		prnStartPage;
		private WizPrintOptionsPage		prnOptionsPage;
		private WizPrintTemplate		prnTemplatePage;
		private OptionsPanel			optionsPage;
		private MarkFacePage            markFacePage;

		/// <summary>
		/// Skinned buttons whose images, hover and pressed skins are all replaced in Localize.
		/// </summary>
		private SkinButton			layersBtn;
		private SkinButton			minimizeBtn;
		private SkinButton			closeBtn;

		/// <summary>
		/// Strip of saved WorkAreaInfo states. Its items are moved into workArea.WorkAreaInfo only
		/// while a project is being serialized and are taken back out after a load.
		/// </summary>
		private SnapShot		snapShot;
		
		private MenuItem		bringToFrontItem;
		private MenuItem		sendToBackItem;

		private MenuItem		separator1;
		private MenuItem		cut;
		private MenuItem		copy;
		private MenuItem		paste;
		private MenuItem		delete;
		private MenuItem		separator2;
		private MenuItem		addToSnapShot;
		/// <summary>
		/// Layer context menu. The work-area mouse handlers attach it and detach it from workArea,
		/// and Popup enables its items from the current selection and clipboard.
		/// </summary>
		private ContextMenu		workAreaMenu;
		private ContextMenu		workAreaCurvesMenu;
		private Point			ptMarkAsPhoto = Point.Empty;
		/// <summary>
		/// Both scroll bars use a position from 0 to 100 with 50 as centred; a non-null Tag on a
		/// bar marks a position change that came from code.
		/// </summary>
		private SkinScrollBar   hScrollBar;
		private SkinScrollBar   vScrollBar;
		private ToolTip			toolTip;
		/// <summary>
		/// Reused Process object; an empty StartInfo.FileName means it has never been started from
		/// this window.
		/// </summary>
		private System.Diagnostics.Process helpProcess;
		
		private MenuItem waddToSnapShot;
		private GradientPanel toolBarMat;
		private Bradanor.PrivaVio.Gui.SkinButton snapShotBtn;
		private Bradanor.PrivaVio.Gui.SkinButton rotateBtn;
		private Bradanor.PrivaVio.Gui.SkinButton moveBtn;
		private Bradanor.PrivaVio.Gui.SkinButton centerBtn;
		private Bradanor.PrivaVio.Gui.SkinButton zoomBtn;
		private MenuItem bringToUpItem;
		private MenuItem sendToDownItem;
		private ExOpenFileDialog openDlg;
		/// <summary>
		/// Second reusable Process for the update program, started without the shell and
		/// synchronized to this form like helpProcess.
		/// </summary>
		private System.Diagnostics.Process liveUpdateProcess;
		private ToolBarButton userProfileBtn;

		/// <summary>
		/// Central editing surface. Most other controls on the form follow its state through the
		/// events wired in InitializeComponent.
		/// </summary>
		private WorkArea workArea;
		/// <summary>
		/// Container whose four children (browser, work area, profile info, print preview) all fill
		/// it; SwitchView shows one of them and resizes the container.
		/// </summary>
		private TransparentControl viewSwitch;
		private SkinButton undoBtn;
		private SkinButton redoBtn;

		/// <summary>
		/// Same object as Localizer.Instance once the constructor has run; it supplies every
		/// string, image, colour, font and hint used in Localize.
		/// </summary>
		private Localizer localizer;
		/// <summary>
		/// Snapshot of animationPanel's page order taken in IniPanels and returned by the Pages
		/// property.
		/// </summary>
		private ArrayList m_pagesCollection;
		private UPInfo upInfo;
		private WizPrintTemplatesPreview wizPrintTemplatesPreview;
		private WebBrowserEx webBrowserEx;
		private GradientPanel gradientPanel;
		private SkinButton nextBtn;
		private SkinButton backBtn;
		private AnimationPanel animationPanel;
		private GradientPanel shadowPanel;

		#region PrivaVio Studio main

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Mono scales each form when it loads by its font's width against AutoScaleBaseSize
			// (5, 13), about 1.28 across here, while the pages the main window makes in its Load
			// stay unscaled: the forms keep the layout their designer code gives them.
			Environment.SetEnvironmentVariable("MONO_MWF_SCALING", "disable");
			// Any start-up failure ends the program without showing a message.
			try
			{
				// Folder of the running executable; data.dat must sit in it.
				string cdir = Path.GetDirectoryName(Application.ExecutablePath);
				// A trailing backslash is removed so the paths built below join with exactly one
				// separator.
				if ( cdir.EndsWith("\\") )
					cdir = cdir.Substring(0, cdir.Length - 1);

				// data.dat is read with the same Localizer class used for UI strings; a null
				// application name throws, and the catch below then ends start-up silently.
				Localizer dfile = new Localizer(cdir + "\\data.dat");
				object appName = dfile.GetAttribute(XmlNodes.OutputFileName, XmlAttributes.Name);
				if ( appName == null )
					throw new FileNotFoundException("Error!!! data.dat not found!");

				// The application-name folder under the machine-wide application data folder holds
				// Data\preferences.dat and, through Preferencer.CurrentDir, the lock file and log.
				string cpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

				// preferences.dat must exist under the common application data folder, in the
				// application-name folder read from data.dat. Constructing the Preferencer here
				// prepares Preferencer.CurrentDir and Preferencer.Instance for later use.
				if ( !File.Exists(cpath + "\\" + appName.ToString() + "\\Data\\" + "preferences.dat") )
					throw new FileNotFoundException("File preferences.dat not found. Can't start the program!");
				else
					new Preferencer(cpath + "\\" + appName.ToString() + "\\Data\\preferences.dat");

				// IsSingleStarted returns false when another copy using the same data folder
				// is already running.
				if ( IsSingleStarted() )
					Application.Run(new PrivaVioWnd());
				else
				{
					// Shown before any main window exists, so the warning has no owner form.
					MessageShower.ShowWarningOK("You can start only one copy of the program!");
					Application.Exit();
				}
			}
			catch(Exception )
			{
				// Reached for any exception from Main's start-up, including a missing data.dat or
				// preferences.dat; no message is shown.
				Application.Exit();
			}
		}

		private static bool TryLoadAssembly(string ass, Version ver)
		{
			string fqa = ass + ", Version=" + ver.ToString() + ", Culture=neutral, PublicKeyToken=31bf3856ad364e35";
			try
			{
				// The loaded assembly counts only if its version matches exactly. Load errors are
				// shown and then reported as false.
				Assembly assembly = Assembly.LoadWithPartialName(fqa);
				if ( assembly != null )
				{
					AssemblyName name = assembly.GetName();
					if ( name.Version.CompareTo(ver) == 0 )
						return true;
				}
			}
			catch(Exception e)
			{
				// The caption comes from Localizer.Instance, so this path needs the localizer set
				// up before it runs.
				MessageBox.Show(e.Message, Localizer.Instance.GetString(XmlNodes.Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return false;
		}

		/// <summary>
		/// Return table for the wizard: key is the page being left, value is the page to return to.
		/// SetReturnEntry fills it and EntryPoints exposes the same instance.
		/// </summary>
		private Hashtable m_returnEntries = new Hashtable();

		/// <summary>
		/// Static so the stream, and the byte-range lock taken on it, last for the whole life of
		/// the process and are released when the process ends.
		/// </summary>
		private static FileStream singleInstanceLock;

		/// <summary>
		/// Returns true when this process now holds the lock on the first byte of
		/// Data\PrivaVio.lock under Preferencer.CurrentDir, and false when another process already
		/// holds it.
		/// </summary>
		private static bool IsSingleStarted()
		{
			try
			{
				// CurrentDir is available here because Main constructed the Preferencer before
				// calling this method.
				string cdir = Preferencer.CurrentDir;
				if ( cdir.EndsWith("\\") )
					cdir = cdir.Substring(0, cdir.Length - 1);

				// The lock is held while the program runs and goes with its process. Under Mono a
				// named Mutex or FileShare.None holds within one process only.
				singleInstanceLock = new FileStream(cdir + "\\Data\\PrivaVio.lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			}
			catch
			{
				// If the lock file cannot even be opened, start-up is allowed rather than refused.
				return true;
			}
			try
			{
				// Locking one byte at offset 0 throws when another process holds that range, and
				// the catch turns that into false.
				singleInstanceLock.Lock(0, 1);
				return true;
			}
			catch
			{
				return false;
			}
		}


		#endregion

		/// <summary>
		/// Runs after Main has created the Preferencer. Any failure while loading the localizer,
		/// cursors or designer layout shows the message and asks the application to exit.
		/// </summary>
		public PrivaVioWnd()
		{
			try
			{
				// hm.log lives directly under CurrentDir; the check runs before the trailing
				// separator is trimmed.
				string cdir = Preferencer.CurrentDir;
				// Clears the previous run's log before anything else can write to it.
				if ( File.Exists(cdir + "\\hm.log") )
					File.Delete(cdir + "\\hm.log");

				if ( cdir.EndsWith("\\") )
					cdir = cdir.Substring(0, cdir.Length - 1);
			
				// The default UI language node names the localization file that the main localizer
				// loads.
				object localeFile = Preferencer.Instance.GetAttribute(XmlNodes.DefaultUILanguage, XmlAttributes.Content);
				// The localizer must be created before InitializeComponent and the cursors,
				// because both read from Localizer.Instance.
				localizer = new Localizer(localeFile.ToString(), 42);
				Localizer.Instance = localizer;
				// Each change to localizer.Description reaches the splash dialog through this
				// handler while Load is still running.
				localizer.DescriptionChanged += new Localizer.DescriptionChangedHandler(localizer_DescriptionChanged);

				// Cursors are localized before InitializeComponent, so controls that read
				// HMCursors get the localized set.
				HMCursors hcs = new HMCursors();
				hcs.Localize(Localizer.Instance);

				InitializeComponent();
				// Created after InitializeComponent and filled by IniPanels in Load; Pages returns
				// this list.
				m_pagesCollection = new ArrayList();
			}
			catch(Exception ex)
			{
				// Application.Exit only posts an exit; the form still finishes construction.
				MessageShower.ShowError(ex.Message);
				Application.Exit();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the pages, processes and dialogs
			// created later are not added to it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout for a 1036x600 client area. Load later resizes the form to the screen's
		/// working area, and Localize replaces most texts, images, colours and fonts set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrivaVioWnd));
			this.hmToolBar = new Bradanor.PrivaVio.Gui.XPToolBar();
			this.projectBtn = new System.Windows.Forms.ToolBarButton();
			this.userProfileBtn = new System.Windows.Forms.ToolBarButton();
			this.groupsBtn = new System.Windows.Forms.ToolBarButton();
			this.toolsBtn = new System.Windows.Forms.ToolBarButton();
			this.printBtn = new System.Windows.Forms.ToolBarButton();
			this.helpBtn = new System.Windows.Forms.ToolBarButton();
			this.liveUpdateBtn = new System.Windows.Forms.ToolBarButton();
			this.exitBtn = new System.Windows.Forms.ToolBarButton();
			this.minimizeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.closeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.workAreaMenu = new System.Windows.Forms.ContextMenu();
			this.bringToFrontItem = new System.Windows.Forms.MenuItem();
			this.sendToBackItem = new System.Windows.Forms.MenuItem();
			this.bringToUpItem = new System.Windows.Forms.MenuItem();
			this.sendToDownItem = new System.Windows.Forms.MenuItem();
			this.separator1 = new System.Windows.Forms.MenuItem();
			this.cut = new System.Windows.Forms.MenuItem();
			this.copy = new System.Windows.Forms.MenuItem();
			this.paste = new System.Windows.Forms.MenuItem();
			this.delete = new System.Windows.Forms.MenuItem();
			this.separator2 = new System.Windows.Forms.MenuItem();
			this.addToSnapShot = new System.Windows.Forms.MenuItem();
			this.layersBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.snapShot = new Bradanor.PrivaVio.Gui.SnapShot();
			this.toolBarMat = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.redoBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.undoBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.rotateBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.zoomBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.centerBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.moveBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.snapShotBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.workAreaCurvesMenu = new System.Windows.Forms.ContextMenu();
			this.waddToSnapShot = new System.Windows.Forms.MenuItem();
			this.hScrollBar = new Bradanor.PrivaVio.Gui.SkinScrollBar();
			this.vScrollBar = new Bradanor.PrivaVio.Gui.SkinScrollBar();
			this.helpProcess = new System.Diagnostics.Process();
			this.openDlg = new Bradanor.PrivaVio.MarshalDialogs.ExOpenFileDialog();
			this.liveUpdateProcess = new System.Diagnostics.Process();
			this.viewSwitch = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.webBrowserEx = new Bradanor.PrivaVio.Gui.WebBrowserEx();
			this.workArea = new Bradanor.PrivaVio.Core.WorkArea();
			this.upInfo = new Bradanor.PrivaVio.Panels.UPInfo();
			this.wizPrintTemplatesPreview = new Bradanor.PrivaVio.Print.WizPrintTemplatesPreview();
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.nextBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.backBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.animationPanel = new Bradanor.PrivaVio.Gui.AnimationPanel();
			this.shadowPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.hmToolBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.minimizeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layersBtn)).BeginInit();
			this.toolBarMat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.redoBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.undoBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rotateBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zoomBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.centerBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.moveBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.snapShotBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hScrollBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vScrollBar)).BeginInit();
			this.viewSwitch.SuspendLayout();
			this.gradientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nextBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// hmToolBar
			// 
			this.hmToolBar.ButtonCornerRadius = 0;
			this.hmToolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						 this.projectBtn,
																						 this.userProfileBtn,
																						 this.groupsBtn,
																						 this.toolsBtn,
																						 this.printBtn,
																						 this.helpBtn,
																						 this.liveUpdateBtn,
																						 this.exitBtn});
			this.hmToolBar.ButtonSize = new System.Drawing.Size(61, 60);
			this.hmToolBar.ButtonsOffset = 25;
			this.hmToolBar.ButtonSpacing = 30;
			this.hmToolBar.Controls.Add(this.minimizeBtn);
			this.hmToolBar.Controls.Add(this.closeBtn);
			this.hmToolBar.DropDownArrows = true;
			this.hmToolBar.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(242)), ((System.Byte)(176)), ((System.Byte)(176)));
			this.hmToolBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.hmToolBar.ForeColor = System.Drawing.Color.Black;
			this.hmToolBar.Location = new System.Drawing.Point(0, 0);
			this.hmToolBar.LogoImage = ((System.Drawing.Image)(resources.GetObject("hmToolBar.LogoImage")));
			this.hmToolBar.Name = "hmToolBar";
			this.hmToolBar.NormalImages.AddRange(new System.Drawing.Image[] {
																				((System.Drawing.Image)(resources.GetObject("resource"))),
																				((System.Drawing.Image)(resources.GetObject("resource1"))),
																				((System.Drawing.Image)(resources.GetObject("resource2"))),
																				((System.Drawing.Image)(resources.GetObject("resource3"))),
																				((System.Drawing.Image)(resources.GetObject("resource4"))),
																				((System.Drawing.Image)(resources.GetObject("resource5"))),
																				((System.Drawing.Image)(resources.GetObject("resource6"))),
																				((System.Drawing.Image)(resources.GetObject("resource7")))});
			this.hmToolBar.ShowToolTips = true;
			this.hmToolBar.Size = new System.Drawing.Size(1036, 66);
			this.hmToolBar.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.hmToolBar.TabIndex = 11;
			this.hmToolBar.WrapableWidth = 50;
			this.hmToolBar.Wrappable = false;
			this.hmToolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.hmToolBar_ButtonClick);
			this.hmToolBar.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// projectBtn
			// 
			this.projectBtn.ImageIndex = 0;
			this.projectBtn.Text = "Project";
			this.projectBtn.ToolTipText = "Project";
			// 
			// userProfileBtn
			// 
			this.userProfileBtn.ImageIndex = 1;
			this.userProfileBtn.Text = "Profile";
			// 
			// groupsBtn
			// 
			this.groupsBtn.ImageIndex = 2;
			this.groupsBtn.Text = "Groups";
			this.groupsBtn.ToolTipText = "Groups";
			// 
			// toolsBtn
			// 
			this.toolsBtn.ImageIndex = 3;
			this.toolsBtn.Text = "Tools";
			this.toolsBtn.ToolTipText = "Tools";
			// 
			// printBtn
			// 
			this.printBtn.ImageIndex = 5;
			this.printBtn.Text = "Print";
			this.printBtn.ToolTipText = "Print";
			// 
			// helpBtn
			// 
			this.helpBtn.ImageIndex = 7;
			this.helpBtn.Text = "Help";
			this.helpBtn.ToolTipText = "Help";
			// 
			// liveUpdateBtn
			// 
			this.liveUpdateBtn.ImageIndex = 8;
			this.liveUpdateBtn.Text = "Update";
			// 
			// exitBtn
			// 
			this.exitBtn.ImageIndex = 9;
			this.exitBtn.Text = "Exit";
			this.exitBtn.ToolTipText = "Exit";
			// 
			// minimizeBtn
			// 
			this.minimizeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.minimizeBtn.BackColor = System.Drawing.Color.Transparent;
			this.minimizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.minimizeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.minimizeBtn.Location = new System.Drawing.Point(985, 4);
			this.minimizeBtn.LockResize = false;
			this.minimizeBtn.Name = "minimizeBtn";
			this.minimizeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("minimizeBtn.NormalSkin")));
			this.minimizeBtn.Size = new System.Drawing.Size(24, 24);
			this.minimizeBtn.TabIndex = 52;
			this.minimizeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.minimizeBtn.Click += new System.EventHandler(this.minimizeBtn_Click);
			this.minimizeBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.minimizeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.minimizeBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// closeBtn
			// 
			this.closeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.closeBtn.BackColor = System.Drawing.Color.Transparent;
			this.closeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.closeBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.closeBtn.Location = new System.Drawing.Point(1009, 4);
			this.closeBtn.LockResize = false;
			this.closeBtn.Name = "closeBtn";
			this.closeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("closeBtn.NormalSkin")));
			this.closeBtn.Size = new System.Drawing.Size(24, 24);
			this.closeBtn.TabIndex = 53;
			this.closeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.closeBtn.Click += new System.EventHandler(this.closeBtn_Click);
			this.closeBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.closeBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.closeBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// workAreaMenu
			// 
			this.workAreaMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.bringToFrontItem,
																						 this.sendToBackItem,
																						 this.bringToUpItem,
																						 this.sendToDownItem,
																						 this.separator1,
																						 this.cut,
																						 this.copy,
																						 this.paste,
																						 this.delete,
																						 this.separator2,
																						 this.addToSnapShot});
			this.workAreaMenu.Popup += new System.EventHandler(this.workAreaMenu_Popup);
			// 
			// bringToFrontItem
			// 
			this.bringToFrontItem.Index = 0;
			this.bringToFrontItem.Text = "Bring to front";
			this.bringToFrontItem.Click += new System.EventHandler(this.bringToFrontItem_Click);
			// 
			// sendToBackItem
			// 
			this.sendToBackItem.Index = 1;
			this.sendToBackItem.Text = "Send to back";
			this.sendToBackItem.Click += new System.EventHandler(this.sendToBackItem_Click);
			// 
			// bringToUpItem
			// 
			this.bringToUpItem.Index = 2;
			this.bringToUpItem.Text = "Bring to up";
			this.bringToUpItem.Click += new System.EventHandler(this.bringToUpItem_Click);
			// 
			// sendToDownItem
			// 
			this.sendToDownItem.Index = 3;
			this.sendToDownItem.Text = "Send to down";
			this.sendToDownItem.Click += new System.EventHandler(this.sendToDownItem_Click);
			// 
			// separator1
			// 
			this.separator1.Index = 4;
			this.separator1.Text = "-";
			// 
			// cut
			// 
			this.cut.Index = 5;
			this.cut.Text = "Cut";
			this.cut.Click += new System.EventHandler(this.cut_Click);
			// 
			// copy
			// 
			this.copy.Index = 6;
			this.copy.Text = "Copy";
			this.copy.Click += new System.EventHandler(this.copy_Click);
			// 
			// paste
			// 
			this.paste.Index = 7;
			this.paste.Text = "Paste";
			this.paste.Click += new System.EventHandler(this.paste_Click);
			// 
			// delete
			// 
			this.delete.Index = 8;
			this.delete.Text = "Delete";
			this.delete.Click += new System.EventHandler(this.delete_Click);
			// 
			// separator2
			// 
			this.separator2.Index = 9;
			this.separator2.Text = "-";
			// 
			// addToSnapShot
			// 
			this.addToSnapShot.Index = 10;
			this.addToSnapShot.Text = "Add to Snapshot";
			this.addToSnapShot.Click += new System.EventHandler(this.addToSnapShot_Click);
			// 
			// layersBtn
			// 
			this.layersBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.layersBtn.BackColor = System.Drawing.Color.Transparent;
			this.layersBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.layersBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.layersBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.layersBtn.Location = new System.Drawing.Point(632, 2);
			this.layersBtn.LockResize = false;
			this.layersBtn.Name = "layersBtn";
			this.layersBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("layersBtn.NormalSkin")));
			this.layersBtn.Size = new System.Drawing.Size(32, 32);
			this.layersBtn.TabIndex = 50;
			this.layersBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.layersBtn.Click += new System.EventHandler(this.layersBtn_Click);
			this.layersBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.layersBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.layersBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// snapShot
			// 
			this.snapShot.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.snapShot.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.snapShot.EndColor = System.Drawing.SystemColors.Control;
			this.snapShot.ItemSize = new System.Drawing.Size(60, 70);
			this.snapShot.ItemSpacing = 8;
			this.snapShot.Location = new System.Drawing.Point(956, 66);
			this.snapShot.Name = "snapShot";
			this.snapShot.SeparatorSkin = ((System.Drawing.Image)(resources.GetObject("snapShot.SeparatorSkin")));
			this.snapShot.Size = new System.Drawing.Size(80, 534);
			this.snapShot.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(149)), ((System.Byte)(52)), ((System.Byte)(63)));
			this.snapShot.TabIndex = 54;
			this.snapShot.SnapShotClick += new Bradanor.PrivaVio.Gui.SnapShot.SnapShotClickHandler(this.snapShot_SnapShotClick);
			this.snapShot.ShowBigImage += new Bradanor.PrivaVio.Gui.SnapShot.ShowBigImageHandler(this.snapShot_ShowBigImage);
			this.snapShot.SnapShotDeleted += new Bradanor.PrivaVio.Gui.SnapShot.SnapShotDeletedHandler(this.snapShot_SnapShotDeleted);
			this.snapShot.HideBigImage += new Bradanor.PrivaVio.Gui.SnapShot.HideBigImageHandler(this.snapShot_HideBigImage);
			// 
			// toolBarMat
			// 
			this.toolBarMat.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.toolBarMat.Caption = null;
			this.toolBarMat.Controls.Add(this.redoBtn);
			this.toolBarMat.Controls.Add(this.undoBtn);
			this.toolBarMat.Controls.Add(this.rotateBtn);
			this.toolBarMat.Controls.Add(this.zoomBtn);
			this.toolBarMat.Controls.Add(this.centerBtn);
			this.toolBarMat.Controls.Add(this.moveBtn);
			this.toolBarMat.Controls.Add(this.snapShotBtn);
			this.toolBarMat.Controls.Add(this.layersBtn);
			this.toolBarMat.CornerRadius = 1;
			this.toolBarMat.EndColor = System.Drawing.SystemColors.Control;
			this.toolBarMat.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.toolBarMat.HorizontalScroll = false;
			this.toolBarMat.InnerShadow = true;
			this.toolBarMat.Location = new System.Drawing.Point(232, 66);
			this.toolBarMat.Name = "toolBarMat";
			this.toolBarMat.ShadowAnchors = System.Windows.Forms.AnchorStyles.Left;
			this.toolBarMat.ShowShadow = true;
			this.toolBarMat.Size = new System.Drawing.Size(725, 39);
			this.toolBarMat.StartColor = System.Drawing.SystemColors.Control;
			this.toolBarMat.TabIndex = 56;
			this.toolBarMat.VerticalScroll = false;
			// 
			// redoBtn
			// 
			this.redoBtn.BackColor = System.Drawing.Color.Transparent;
			this.redoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.redoBtn.Enabled = false;
			this.redoBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.redoBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.redoBtn.Location = new System.Drawing.Point(48, 4);
			this.redoBtn.Name = "redoBtn";
			this.redoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("redoBtn.NormalSkin")));
			this.redoBtn.Size = new System.Drawing.Size(32, 32);
			this.redoBtn.TabIndex = 57;
			this.redoBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.redoBtn.Click += new System.EventHandler(this.redoBtn_Click);
			// 
			// undoBtn
			// 
			this.undoBtn.BackColor = System.Drawing.Color.Transparent;
			this.undoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.undoBtn.Enabled = false;
			this.undoBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.undoBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.undoBtn.Location = new System.Drawing.Point(16, 4);
			this.undoBtn.Name = "undoBtn";
			this.undoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("undoBtn.NormalSkin")));
			this.undoBtn.Size = new System.Drawing.Size(32, 32);
			this.undoBtn.TabIndex = 56;
			this.undoBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.undoBtn.Click += new System.EventHandler(this.undoBtn_Click);
			// 
			// rotateBtn
			// 
			this.rotateBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.rotateBtn.BackColor = System.Drawing.Color.Transparent;
			this.rotateBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.rotateBtn.Enabled = false;
			this.rotateBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.rotateBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.rotateBtn.Location = new System.Drawing.Point(504, 2);
			this.rotateBtn.LockResize = false;
			this.rotateBtn.Name = "rotateBtn";
			this.rotateBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("rotateBtn.NormalSkin")));
			this.rotateBtn.ShowPushing = true;
			this.rotateBtn.Size = new System.Drawing.Size(32, 32);
			this.rotateBtn.TabIndex = 52;
			this.toolTip.SetToolTip(this.rotateBtn, "Rotate layers");
			this.rotateBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
			this.rotateBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.rotateBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.rotateBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// zoomBtn
			// 
			this.zoomBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.zoomBtn.BackColor = System.Drawing.Color.Transparent;
			this.zoomBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.zoomBtn.Enabled = false;
			this.zoomBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.zoomBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.zoomBtn.Location = new System.Drawing.Point(568, 2);
			this.zoomBtn.LockResize = false;
			this.zoomBtn.Name = "zoomBtn";
			this.zoomBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("zoomBtn.NormalSkin")));
			this.zoomBtn.ShowPushing = true;
			this.zoomBtn.Size = new System.Drawing.Size(32, 32);
			this.zoomBtn.TabIndex = 55;
			this.toolTip.SetToolTip(this.zoomBtn, "Zoom");
			this.zoomBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.zoomBtn.Click += new System.EventHandler(this.zoomBtn_Click);
			this.zoomBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.zoomBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.zoomBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// centerBtn
			// 
			this.centerBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.centerBtn.BackColor = System.Drawing.Color.Transparent;
			this.centerBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.centerBtn.Enabled = false;
			this.centerBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.centerBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.centerBtn.Location = new System.Drawing.Point(536, 2);
			this.centerBtn.LockResize = false;
			this.centerBtn.Name = "centerBtn";
			this.centerBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("centerBtn.NormalSkin")));
			this.centerBtn.Size = new System.Drawing.Size(32, 32);
			this.centerBtn.TabIndex = 54;
			this.toolTip.SetToolTip(this.centerBtn, "Center layers");
			this.centerBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.centerBtn.Click += new System.EventHandler(this.centerBtn_Click);
			this.centerBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.centerBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.centerBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// moveBtn
			// 
			this.moveBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.moveBtn.BackColor = System.Drawing.Color.Transparent;
			this.moveBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.moveBtn.Enabled = false;
			this.moveBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.moveBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.moveBtn.Location = new System.Drawing.Point(472, 2);
			this.moveBtn.LockResize = false;
			this.moveBtn.Name = "moveBtn";
			this.moveBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("moveBtn.NormalSkin")));
			this.moveBtn.Pushed = true;
			this.moveBtn.ShowPushing = true;
			this.moveBtn.Size = new System.Drawing.Size(32, 32);
			this.moveBtn.TabIndex = 53;
			this.toolTip.SetToolTip(this.moveBtn, "Hand tool");
			this.moveBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.moveBtn.Click += new System.EventHandler(this.moveBtn_Click);
			this.moveBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.moveBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.moveBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// snapShotBtn
			// 
			this.snapShotBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.snapShotBtn.BackColor = System.Drawing.Color.Transparent;
			this.snapShotBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.snapShotBtn.Enabled = false;
			this.snapShotBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.snapShotBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.snapShotBtn.Location = new System.Drawing.Point(664, 2);
			this.snapShotBtn.LockResize = false;
			this.snapShotBtn.Name = "snapShotBtn";
			this.snapShotBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("snapShotBtn.NormalSkin")));
			this.snapShotBtn.Size = new System.Drawing.Size(32, 32);
			this.snapShotBtn.TabIndex = 51;
			this.toolTip.SetToolTip(this.snapShotBtn, "Add snapshot");
			this.snapShotBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.snapShotBtn.Click += new System.EventHandler(this.snapShotBtn_Click);
			this.snapShotBtn.MouseEnter += new System.EventHandler(this.startAssistantBtn_MouseEnter);
			this.snapShotBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startAssistantBtn_MouseDown);
			this.snapShotBtn.MouseLeave += new System.EventHandler(this.startAssistantBtn_MouseLeave);
			// 
			// workAreaCurvesMenu
			// 
			this.workAreaCurvesMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.waddToSnapShot});
			this.workAreaCurvesMenu.Popup += new System.EventHandler(this.workAreaCurvesMenu_Popup);
			// 
			// waddToSnapShot
			// 
			this.waddToSnapShot.Index = 0;
			this.waddToSnapShot.Text = "Add to Snapshot";
			this.waddToSnapShot.Click += new System.EventHandler(this.addToSnapShot_Click);
			// 
			// hScrollBar
			// 
			this.hScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Left);
			this.hScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hScrollBar.BackgroundImage")));
			this.hScrollBar.Enabled = false;
			this.hScrollBar.EndBackColor = System.Drawing.Color.Transparent;
			this.hScrollBar.Location = new System.Drawing.Point(232, 584);
			this.hScrollBar.Name = "hScrollBar";
			this.hScrollBar.Position = 50;
			this.hScrollBar.ShowShadow = true;
			this.hScrollBar.Size = new System.Drawing.Size(712, 17);
			this.hScrollBar.SkinGroup = new Bradanor.PrivaVio.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(((System.Drawing.Bitmap)(resources.GetObject("resource8"))))), null, null, ((System.Drawing.Image)(((System.Drawing.Bitmap)(resources.GetObject("resource9"))))), null, null, ((System.Drawing.Image)(((System.Drawing.Bitmap)(resources.GetObject("resource10"))))), null, null);
			this.hScrollBar.StartBackColor = System.Drawing.Color.Transparent;
			this.hScrollBar.TabIndex = 59;
			this.hScrollBar.PositionChanging += new Bradanor.PrivaVio.Gui.SkinScrollBar.PositionChangingHandler(this.hScrollBar_PositionChanging);
			// 
			// vScrollBar
			// 
			this.vScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.vScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vScrollBar.BackgroundImage")));
			this.vScrollBar.CornerRadius = 3;
			this.vScrollBar.Enabled = false;
			this.vScrollBar.EndBackColor = System.Drawing.Color.White;
			this.vScrollBar.Location = new System.Drawing.Point(940, 104);
			this.vScrollBar.Name = "vScrollBar";
			this.vScrollBar.Orientation = Bradanor.PrivaVio.Gui.ScrollBarOrientation.Vertical;
			this.vScrollBar.Position = 50;
			this.vScrollBar.Size = new System.Drawing.Size(17, 480);
			this.vScrollBar.SkinGroup = new Bradanor.PrivaVio.Gui.SkinScrollBar.ScrollbarSkinGroups(((System.Drawing.Image)(((System.Drawing.Bitmap)(resources.GetObject("resource11"))))), null, null, ((System.Drawing.Image)(((System.Drawing.Bitmap)(resources.GetObject("resource12"))))), null, null, ((System.Drawing.Image)(((System.Drawing.Bitmap)(resources.GetObject("resource13"))))), null, null);
			this.vScrollBar.StartBackColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.vScrollBar.TabIndex = 60;
			this.vScrollBar.PositionChanging += new Bradanor.PrivaVio.Gui.SkinScrollBar.PositionChangingHandler(this.vScrollBar_PositionChanging);
			// 
			// helpProcess
			// 
			this.helpProcess.SynchronizingObject = this;
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "&Open", "", "", "", "No default extention");
			this.openDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("File Name", "File Type", "", "Comment:");
			this.openDlg.InitDone += new System.EventHandler(this.openDlg_InitDone);
			this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			// 
			// liveUpdateProcess
			// 
			this.liveUpdateProcess.StartInfo.UseShellExecute = false;
			this.liveUpdateProcess.SynchronizingObject = this;
			// 
			// viewSwitch
			// 
			this.viewSwitch.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.viewSwitch.BackColor = System.Drawing.Color.Transparent;
			this.viewSwitch.Controls.Add(this.webBrowserEx);
			this.viewSwitch.Controls.Add(this.workArea);
			this.viewSwitch.Controls.Add(this.upInfo);
			this.viewSwitch.Controls.Add(this.wizPrintTemplatesPreview);
			this.viewSwitch.Location = new System.Drawing.Point(232, 104);
			this.viewSwitch.Name = "viewSwitch";
			this.viewSwitch.Size = new System.Drawing.Size(708, 480);
			this.viewSwitch.TabIndex = 61;
			// 
			// webBrowserEx
			// 
			this.webBrowserEx.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowserEx.EnableHtmlDocumentEventHandling = false;
			this.webBrowserEx.Location = new System.Drawing.Point(0, 0);
			this.webBrowserEx.Name = "webBrowserEx";
			this.webBrowserEx.Options = Bradanor.PrivaVio.Gui.BrowserOptions.FlatScrollBar;
			this.webBrowserEx.Size = new System.Drawing.Size(708, 480);
			this.webBrowserEx.TabIndex = 63;
			this.webBrowserEx.XPThemed = false;
			this.webBrowserEx.DocumentComplete += new System.EventHandler(this.webBrowserEx_DocumentComplete);
			// 
			// workArea
			// 
			this.workArea.AllowDrop = true;
			this.workArea.BackColor = System.Drawing.Color.White;
			this.workArea.ContextMenu = this.workAreaMenu;
			this.workArea.Cursor = System.Windows.Forms.Cursors.Default;
			this.workArea.Dock = System.Windows.Forms.DockStyle.Fill;
			this.workArea.Location = new System.Drawing.Point(0, 0);
			this.workArea.Name = "workArea";
			this.workArea.Size = new System.Drawing.Size(708, 480);
			this.workArea.TabIndex = 47;
			this.workArea.Zoom = 1;
			this.workArea.VisibleChanged += new System.EventHandler(this.workArea_VisibleChanged);
			this.workArea.BeginSerialize += new System.EventHandler(this.workArea_BeginSerialize);
			this.workArea.AddToSnapShotClick += new Bradanor.PrivaVio.Core.WorkArea.AddToSnapShotHandler(this.workArea_AddToSnapShotClick);
			this.workArea.ActiveLayerChanged += new Bradanor.PrivaVio.Core.WorkArea.ActiveLayerChangedHandler(this.workArea_ActiveLayerChanged);
			this.workArea.FaceParsingEnd += new System.EventHandler(this.workArea_FaceParsingEnd);
			this.workArea.AddUndoEvent += new System.EventHandler(this.workArea_AddUndoEvent);
			this.workArea.MarkFace += new System.EventHandler(this.workArea_MarkFace);
			this.workArea.LayerRemoved += new System.EventHandler(this.workArea_LayerRemoved);
			this.workArea.EndSerialize += new System.EventHandler(this.workArea_EndSerialize);
			this.workArea.DragEnter += new System.Windows.Forms.DragEventHandler(this.workArea_DragEnter);
			this.workArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseDown);
			this.workArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.workArea_MouseUp);
			this.workArea.DragDrop += new System.Windows.Forms.DragEventHandler(this.workArea_DragDrop);
			this.workArea.NewProjectCreated += new System.EventHandler(this.workArea_NewProjectCreated);
			this.workArea.ProjectLoaded += new System.EventHandler(this.workArea_ProjectLoaded);
			this.workArea.FaceParsing += new System.EventHandler(this.workArea_FaceParsing);
			this.workArea.ScrollEvent += new Bradanor.PrivaVio.Core.WorkArea.ScrollHandler(this.workArea_AlignScrolls);
			this.workArea.BaseLayerReplaced += new System.EventHandler(this.workArea_BaseLayerReplaced);
			this.workArea.AlignScrolls += new Bradanor.PrivaVio.Core.WorkArea.AlignScrollsHandler(this.workArea_AlignScrolls);
			this.workArea.LayerAdded += new System.EventHandler(this.workArea_LayerAdded);
			// 
			// upInfo
			// 
			this.upInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.upInfo.Location = new System.Drawing.Point(0, 0);
			this.upInfo.Name = "upInfo";
			this.upInfo.Size = new System.Drawing.Size(708, 480);
			this.upInfo.TabIndex = 48;
			this.upInfo.Visible = false;
			// 
			// wizPrintTemplatesPreview
			// 
			this.wizPrintTemplatesPreview.BackColor = System.Drawing.SystemColors.Control;
			this.wizPrintTemplatesPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintTemplatesPreview.Location = new System.Drawing.Point(0, 0);
			this.wizPrintTemplatesPreview.Name = "wizPrintTemplatesPreview";
			this.wizPrintTemplatesPreview.Size = new System.Drawing.Size(708, 480);
			this.wizPrintTemplatesPreview.TabIndex = 63;
			this.wizPrintTemplatesPreview.Visible = false;
			// 
			// gradientPanel
			// 
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.nextBtn);
			this.gradientPanel.Controls.Add(this.backBtn);
			this.gradientPanel.Controls.Add(this.animationPanel);
			this.gradientPanel.Controls.Add(this.shadowPanel);
			this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 66);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(232, 534);
			this.gradientPanel.TabIndex = 63;
			this.gradientPanel.VerticalScroll = false;
			// 
			// nextBtn
			// 
			this.nextBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.nextBtn.BackColor = System.Drawing.Color.Transparent;
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.ForeColor = System.Drawing.Color.White;
			this.nextBtn.Location = new System.Drawing.Point(128, 505);
			this.nextBtn.LockResize = false;
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("nextBtn.NormalSkin")));
			this.nextBtn.Size = new System.Drawing.Size(88, 24);
			this.nextBtn.TabIndex = 58;
			this.nextBtn.Text = "Next";
			this.nextBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			// 
			// backBtn
			// 
			this.backBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.backBtn.BackColor = System.Drawing.Color.Transparent;
			this.backBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.backBtn.Enabled = false;
			this.backBtn.ForeColor = System.Drawing.Color.White;
			this.backBtn.Location = new System.Drawing.Point(16, 506);
			this.backBtn.LockResize = false;
			this.backBtn.Name = "backBtn";
			this.backBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("backBtn.NormalSkin")));
			this.backBtn.Size = new System.Drawing.Size(88, 24);
			this.backBtn.TabIndex = 57;
			this.backBtn.Text = "Back";
			this.backBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.backBtn.Click += new System.EventHandler(this.backBtn_Click);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.animationPanel.BackColor = System.Drawing.Color.Transparent;
			this.animationPanel.Location = new System.Drawing.Point(0, 7);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(232, 497);
			this.animationPanel.TabIndex = 38;
			this.animationPanel.PanelActivated += new System.Windows.Forms.ControlEventHandler(this.animationPanel_PanelActivated);
			// 
			// shadowPanel
			// 
			this.shadowPanel.BackColor = System.Drawing.Color.Transparent;
			this.shadowPanel.Caption = null;
			this.shadowPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.shadowPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.shadowPanel.HorizontalScroll = false;
			this.shadowPanel.InnerShadow = false;
			this.shadowPanel.Location = new System.Drawing.Point(0, 0);
			this.shadowPanel.Name = "shadowPanel";
			this.shadowPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.shadowPanel.ShowShadow = true;
			this.shadowPanel.Size = new System.Drawing.Size(232, 8);
			this.shadowPanel.TabIndex = 63;
			this.shadowPanel.VerticalScroll = false;
			// 
			// PrivaVioWnd
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(1036, 600);
			this.Controls.Add(this.gradientPanel);
			this.Controls.Add(this.hmToolBar);
			this.Controls.Add(this.hScrollBar);
			this.Controls.Add(this.vScrollBar);
			this.Controls.Add(this.viewSwitch);
			this.Controls.Add(this.toolBarMat);
			this.Controls.Add(this.snapShot);
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "PrivaVioWnd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "PrivaVio";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.PrivaVioWnd_Closing);
			this.SizeChanged += new System.EventHandler(this.PrivaVioWnd_SizeChanged);
			this.Load += new System.EventHandler(this.PrivaVioWnd_Load);
			this.Closed += new System.EventHandler(this.PrivaVioWnd_Closed);
			this.AnimationComplete += new System.EventHandler(this.PrivaVioWnd_AnimationComplete);
			this.Activated += new System.EventHandler(this.PrivaVioWnd_Activated);
			this.hmToolBar.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.minimizeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.closeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layersBtn)).EndInit();
			this.toolBarMat.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.redoBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.undoBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotateBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zoomBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.centerBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.moveBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.snapShotBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hScrollBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vScrollBar)).EndInit();
			this.viewSwitch.ResumeLayout(false);
			this.gradientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nextBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Unsubscribes from the closed assistant screen and restores the skinned work-area
		/// background that the screen had replaced.
		/// </summary>
		private void assDlg_Closed(object sender, EventArgs e)
		{
			AssisScreen ssDlg = sender as AssisScreen;
			ssDlg.Closed -= new EventHandler(assDlg_Closed);
			workArea.BackgroundImage = Localizer.Instance.GetImage(XmlNodes.WorkingArea, XmlAttributes.NormalSkin);	
		}

		/// <summary>
		/// Recursively writes the names of leaf controls to the console; a control that has
		/// children prints only its descendants, not itself.
		/// </summary>
		private void WriteControlName(Control c)
		{
			if ( c.Controls.Count == 0 )
			{
				Console.WriteLine(c.Name);
				return;
			}
			foreach(Control child in c.Controls)
				WriteControlName(child);
		}

		/// <summary>
		/// Builds the rest of the UI once the form is loading: pages, localization, screen-sized
		/// bounds, message filters and any command-line file.
		/// </summary>
		private void PrivaVioWnd_Load(object sender, EventArgs e)
		{
			// Uses the working area of the primary screen, which excludes the taskbar.
			Rectangle rc = Screen.PrimaryScreen.WorkingArea;
			// Working areas narrower than 1024 pixels are refused and the window closes.
			if ( rc.Width < 1024 )
			{
				MessageShower.ShowWarningOK(localizer.GetString(XmlNodes.Resolution1024));
				// Closing from inside Load still raises Closing, where an unmodified project
				// closes without a prompt.
				Close();
			}
			else
			{
				// The splash dialog stays open while panels and skins load. Its description
				// follows localizer.Description through localizer_DescriptionChanged.
				ScreenDlg sdlg = new ScreenDlg();
				sdlg.Owner = this;
				sdlg.Localize(localizer);
				sdlg.Show();

				localizer.Description = localizer.GetString(XmlNodes.IniApplication);

				// IniPanels must run before Localize, because Localize localizes animationPanel's
				// children and reads optionsPage through the pages it creates.
				IniPanels();
				Localize();
	
				// The form covers the whole working area from the screen origin, so client and
				// screen coordinates coincide; owned dialogs rely on that when positioned from
				// workArea.Parent.
				Location = Point.Empty;
				rc = Screen.PrimaryScreen.WorkingArea;
				Size = rc.Size;

				// The splash dialog is closed only after pages and skins are in place.
				sdlg.Close();
				sdlg.Dispose();

				workArea.Focus();
				// This form filters keys before the work area does. The work-area filter is added
				// later, after command-line loading.
				Application.AddMessageFilter(this);
				workArea.BackgroundImage = Localizer.Instance.GetImage(XmlNodes.WorkingArea, XmlAttributes.NormalSkin);
				// Index 0 of GetCommandLineArgs is the program itself, so the first user argument
				// is at index 1.
				string[] ss = System.Environment.GetCommandLineArgs();

				try				
				{
					// A command-line argument is opened as a layer when it is a part file and as a
					// project otherwise. Failures only show a warning.
					if ( ss.Length > 1 )
					if ( File.Exists(ss[1]) )
					{
						// Pumps pending messages so the window can paint before a possibly long
						// load starts.
						Application.DoEvents();
						if ( HMFilePart.IsHMPFile(ss[1]) )
							workArea.AddLayer(ss[1], true);
						else
							if (!workArea.LoadProject(ss[1]) )
							MessageShower.ShowWarningOK(XmlNodes.LoadActionError);
					}
				}
				catch
				{
					MessageShower.ShowWarningOK(XmlNodes.LoadActionError);
				}
				// Keeps the zoom, rotate and hand buttons pushed in step with the active tool from
				// here on.
				ToolsManager.Instance.ToolChanged += new ToolsManager.ToolChangedHandler(toolsManager_ToolChanged);
				Application.AddMessageFilter(workArea);
				// Profile, groups and tools stay disabled until face contours are aligned.
				userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
				
				// If a profile, groups, tools or marker page is visible, the side panel goes back
				// to page 0.
				if( groupsPage.Visible || toolsPage.Visible ||	upColorTypePage.Visible ||
					upEditPage.Visible || upUserNamePage.Visible ||	upFaceTypePage.Visible ||
					markFacePage.Visible)
					DoProject();
				// Repaints the toolbar so the new Enabled states of its buttons are drawn.
				hmToolBar.Invalidate();
			}
		}

		// from toolbar
		private void hmToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Help, update and exit leave the current pushed button and the work-area background
			// untouched. Every other button first records which button was pushed and then clears
			// all pushed states.
			ToolBarButton checkedTb = null;
			if ( !e.Button.Equals(helpBtn) && !e.Button.Equals(exitBtn) && !e.Button.Equals(liveUpdateBtn) )
			{
				// If several buttons were pushed, the last one in button order is remembered.
				for(int i = 0; i < hmToolBar.Buttons.Count; i++)
					if ( hmToolBar.Buttons[i].Pushed )
						checkedTb = hmToolBar.Buttons[i];

				hmToolBar.ResetAllChecking();
				// Clearing the splash screen lets the background image set next show in the work
				// area.
				workArea.SplashScreen = null;
				workArea.BackgroundImage = Localizer.Instance.GetImage(XmlNodes.WorkingArea, XmlAttributes.NormalSkin);
			}
			// Every toolbar click resets the active tool to the default hand tool.
			ToolsManager.Instance.CurrentTool = Bradanor.PrivaVio.Tools.Tool.DEFAULT;
			// SwitchView(1) shows the work area and moves the face dialog to the bottom-left of
			// the view for each page-based button.
			if ( projectBtn.Visible && e.Button.Equals(projectBtn) )
			{
				// The Panels enum value is used directly as an index into animationPanel.Controls,
				// so the enum must agree with the Add order in IniPanels.
				NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.Project);
				e.Button.Pushed = true;
				SwitchView(1);
			}
			else if ( groupsBtn.Visible && e.Button.Equals(groupsBtn) )
			{
				NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.Groups);
				e.Button.Pushed = true;
				SwitchView(1);
			}
			else if ( toolsBtn.Visible && e.Button.Equals(toolsBtn) )
			{
				NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.Tools);
				e.Button.Pushed = true;
				SwitchView(1);
			}
			else if ( userProfileBtn.Visible && e.Button.Equals(userProfileBtn) )
			{
				// The profile button stays pushed only when a profile page was chosen. Otherwise
				// the previously pushed button is restored.
				e.Button.Pushed = DoUserProfile();
				// Restoring the earlier button also restores view 1; the earlier page itself is
				// not reselected, since NextActivePage was not changed.
				if( (checkedTb != null) && !e.Button.Pushed)
				{
					checkedTb.Pushed = true;
					SwitchView(1);
				}
			}
			else if ( printBtn.Visible && e.Button.Equals(printBtn) )
			{
				// DoPrint sets the page and the Back state before the button is shown pushed.
				DoPrint();
				e.Button.Pushed = true;
				SwitchView(1);
			}
			else if ( helpBtn.Visible && e.Button.Equals(helpBtn ) )
				ShowHelp();
			else if ( liveUpdateBtn.Visible && e.Button.Equals(liveUpdateBtn ) )
				DoLiveUpdate();
			else if ( exitBtn.Visible && e.Button.Equals(exitBtn ) )
				this.Close();
		}

		/// <summary>
		/// Shows page 0 directly on animationPanel instead of through NextActivePage, so the stored
		/// next-page value and the Back and Next buttons are left unchanged; GradientSwitchFlag
		/// picks the animated switch.
		/// </summary>
		private void DoProject()
		{
			if ( optionsPage.GradientSwitchFlag )
				animationPanel.ShowAndAnimate(0);
			else 
				animationPanel.Show(0);
		}

		/// <summary>
		/// Same as DoProject for page 6, the groups page in IniPanels' order.
		/// </summary>
		private void DoGroups()
		{
			if ( optionsPage.GradientSwitchFlag )
				animationPanel.ShowAndAnimate(6);
			else 
				animationPanel.Show(6);
		}

		/// <summary>
		/// Goes through NextActivePage, so the switch, button states and outline removal all happen
		/// in OnNextActivePageChanged.
		/// </summary>
		private void DoMarker()
		{
			NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.Marker);
		}
		
		/// <summary>
		/// Same as DoProject for page 7, the tools page in IniPanels' order.
		/// </summary>
		private void DoTools()
		{
			if ( optionsPage.GradientSwitchFlag )
				animationPanel.ShowAndAnimate(7);
			else 
				animationPanel.Show(7);
		}

		/// <summary>
		/// With nothing loaded, offers to open a photo from Data\ImageIn under CurrentDir, creating
		/// that folder if needed; with objects but no front photo, only warns.
		/// </summary>
		private void Do3DModule()
		{
			if( !workArea.HasObjects )
			{
				DialogResult mr = MessageShower.ShowWarningYesNo1(localizer.GetString(XmlNodes.OpenPhotoQuestion));
				
				if ( mr == DialogResult.Yes )
				{
					openDlg.Title = localizer.GetString(XmlNodes.OpenPhoto);
					string cdir = Preferencer.CurrentDir;
					if( cdir.EndsWith("\\") )
						cdir = cdir.Substring(0, cdir.Length - 1);
					string s1 = cdir + "\\Data\\ImageIn";
					if ( !Directory.Exists(s1) )
						Directory.CreateDirectory(s1);

					openDlg.InitialDirectory = s1;
					openDlg.Filter = localizer.GetString(XmlNodes.FilterWindows);
					
					if (openDlg.ShowDialog() == DialogResult.OK)
					{
						workArea.AddLayer(openDlg.FileName, false);
					}
				}
			}
			else if( !workArea.HasFrontPhoto )
			{
				MessageShower.ShowWarningOK(localizer.GetString(XmlNodes.OpenPhotoNotDefined));
			}
		}	

		/// <summary>
		/// Returns false only when the work area has no objects; otherwise it picks one of three
		/// profile pages from the contour and profile state and returns true.
		/// </summary>
		private bool DoUserProfile()
		{
			if( !workArea.HasObjects )
			{
				MessageShower.ShowWarningOK(XmlNodes.UserProfileWithoutPhoto);
				return false;
			}

			// Without aligned contours the profile starts at the user-name page. With contours but
			// no profile it starts at the profile page. Otherwise the screen page is shown.
			if ( !workArea.ContoursAligned )
				NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.UPUSerName);
			else if ( !workArea.HasUserProfile )
				NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.UPFaceType);
			else NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.UPEdit);
			return true;
		}

		/// <summary>
		/// Sets the print start page as the next page; the caller then pushes the button and
		/// switches to view 1.
		/// </summary>
		private void DoPrint()
		{
			NextActivePage = Convert.ToInt32(Bradanor.PrivaVio.Core.Panels.PrnStart);
			// Back is allowed from printing only when contours are aligned.
			AllowBack = workArea.ContoursAligned;
		}

		/// <summary>
		/// Prompts only when the project is modified; the dialog result decides whether e.Cancel
		/// stops the close.
		/// </summary>
		private void PrivaVioWnd_Closing(object sender, CancelEventArgs e)
		{
			if( workArea.IsModified ) 
			{
				DialogResult mr = MessageShower.ShowWarningYesNoCancel(localizer.GetString(XmlNodes.UnsaveProjectConfirmmation));
				switch(mr) 
				{
					// Yes saves and closes, No closes without saving, and Cancel keeps the window
					// open; a save that was cancelled or failed keeps it open too. Nothing is asked
					// when the project is unmodified.
					case DialogResult.Yes:
						projectPage.SaveProject();
						e.Cancel = workArea.IsModified;
						break;
					case DialogResult.No:
						e.Cancel = false;
						break;
					case DialogResult.Cancel:
						e.Cancel = true;
						break;
				}
			}
		}

		/// <summary>
		/// Hides every page in one layout pass; NextActivePage and the Back and Next buttons are
		/// left unchanged.
		/// </summary>
		public void HideAllPanels() 
		{
			animationPanel.SuspendLayout();
			foreach(Control c in animationPanel.Controls)
				c.Visible = false;
			animationPanel.ResumeLayout();
		}

		/// <summary>
		/// Creates all wizard pages, adds them to animationPanel in a fixed order and leaves only
		/// the project page visible.
		/// </summary>
		private void IniPanels()
		{
			// The project, groups, tools and options pages are bound to the same workArea instance
			// that the form uses.
			projectPage = new ProjectPanel(workArea);
			upUserNamePage = new UPUserName();
			upFaceTypePage = new UPFaceType();

			upColorTypePage = new UPColorType();
			upEditPage = new UPEdit();
			groupsPage = new GroupsPanel(workArea);
			toolsPage = new ToolsPanel(workArea);
			
			prnStartPage = new WizPrintStartPage();
			prnOptionsPage = new WizPrintOptionsPage();
			prnTemplatePage = new WizPrintTemplate();

			optionsPage = new OptionsPanel(workArea);
			markFacePage = new MarkFacePage();

			// The order of these Add calls fixes each page's index in animationPanel.Controls.
			// NextActivePage, DoProject (0), DoMarker (1), DoGroups (6) and DoTools (7) all rely
			// on these indexes. Reordering the calls changes which page they show.
			animationPanel.Controls.Add(this.projectPage);
			animationPanel.Controls.Add(this.markFacePage);
			animationPanel.Controls.Add(this.upUserNamePage);
			animationPanel.Controls.Add(this.upFaceTypePage);
			animationPanel.Controls.Add(this.upColorTypePage);
			animationPanel.Controls.Add(this.upEditPage);
			animationPanel.Controls.Add(this.groupsPage);
			animationPanel.Controls.Add(this.toolsPage);
			animationPanel.Controls.Add(this.prnStartPage);
			animationPanel.Controls.Add(this.prnOptionsPage);
			animationPanel.Controls.Add(this.prnTemplatePage);

			// Pages holds a copy of the page order at start-up. Later changes to
			// animationPanel.Controls are not reflected in it.
			for ( int i = 0; i < animationPanel.Controls.Count; i++)
				m_pagesCollection.Add(animationPanel.Controls[i]);

			// Every page fills the panel and shows its gradient through a transparent background.
			foreach (Control control in animationPanel.Controls)
			{
				control.BackColor = Color.Transparent;
				control.Dock = DockStyle.Fill;
				control.Visible = false;
			}
			// Only the project page starts visible. GetVisiblePage returns the first visible page,
			// so exactly one page should be visible at a time.
			projectPage.Visible = true;
		}

		/// <summary>
		/// Returns to a toolbar view after the print wizard closes by simulating a click. For
		/// PrevShowedPanel 3, button 3 of hmToolBar is clicked through hmToolBar_ButtonClick.
		/// </summary>
		private void printPanel_CloseWizard(object sender, EventArgs e)
		{
			int index = 0;
			// The index of the previously shown panel is reused as a toolbar button index. When no
			// earlier panel exists, the first button is used, and indexes at or past the button
			// count do nothing.
			if ( animationPanel.PrevShowedPanel != -1 )
				index = animationPanel.PrevShowedPanel;
			if ( index < hmToolBar.Buttons.Count )
			{
				ToolBarButtonClickEventArgs args = new ToolBarButtonClickEventArgs(hmToolBar.Buttons[index]);
				hmToolBar_ButtonClick(hmToolBar, args);
			}
		}

		/// <summary>
		/// Simulates a click on the first toolbar button, whatever page was shown before.
		/// </summary>
		private void assisPanel_CloseWizard(object sender, EventArgs e)
		{
			int index = 0;
			// Always returns to the first toolbar button.
			if ( index < hmToolBar.Buttons.Count )
			{
				ToolBarButtonClickEventArgs args = new ToolBarButtonClickEventArgs(hmToolBar.Buttons[index]);
				hmToolBar_ButtonClick(hmToolBar, args);
			}
		}

		/// <summary>
		/// Reapplies every localized text, image, colour and font. A failure in any step shows one
		/// error and skips the steps after it, except the icon, whose failure is ignored.
		/// </summary>
		public void Localize()
		{
			try
			{
				try
				{
					Icon ic = localizer.GetIcon(XmlNodes.ApplicationIcon);
					if ( ic != null )
						this.Icon = ic;
				}
				catch(System.Exception )
				{}
				// The work area and then every page implementing ILocalizable are localized before
				// the toolbar is rebuilt.
				workArea.Localize(localizer);

				
				foreach(Control child in animationPanel.Controls)
					if ( child is ILocalizable )
						((ILocalizable)child).Localize(localizer);
				{
					object o = localizer.GetAttribute(XmlNodes.Name, XmlAttributes.Size);
				}
				hmToolBar.NormalImages.Clear();
				{
					ArrayList hiddenButtons = new ArrayList();
					// Toolbar buttons are matched to localization nodes by their offset from
					// NormalProjectSkin. The nodes from NormalProjectSkin to NormalOutputSkin must
					// be contiguous and follow the order of hmToolBar.Buttons. Button 0 takes
					// image 0, button 1 takes image 1, and so on.
					for(XmlNodes node = XmlNodes.NormalProjectSkin; node <= XmlNodes.NormalOutputSkin; node++)
					{
						// For example, the node two after NormalProjectSkin gives index 2, the
						// third toolbar button, which takes image 2 in each image list.
						int index = node - XmlNodes.NormalProjectSkin;
						hmToolBar.Buttons[index].ImageIndex = index;
						hmToolBar.NormalImages.Add(localizer.GetImage(node, XmlAttributes.NormalBitmap));
						hmToolBar.ActiveImages.Add(localizer.GetImage(node, XmlAttributes.ActiveBitmap));
						hmToolBar.DownImages.Add(localizer.GetImage(node, XmlAttributes.PressedBitmap));
						Image img = localizer.GetImage(node, XmlAttributes.SelectedBitmap);
						// SelectedImages only grows for nodes that define a background image. Its
						// indexes can therefore differ from the button indexes.
						if ( img != null)
							hmToolBar.SelectedImages.Add(img);
						if ( index < hmToolBar.Buttons.Count )
						{
							hmToolBar.Buttons[index].ToolTipText = localizer.GetHint(node);
							hmToolBar.Buttons[index].Text = localizer.GetString(node);
						}
						// Buttons for nodes marked hidden are collected here and removed after the
						// loop.
						if ( !HMHelper.ItemIsVisible(node) )
							hiddenButtons.Add(hmToolBar.Buttons[index]);
					}
					// Hidden buttons are removed only after the loop. Removing them inside the
					// loop would shift hmToolBar.Buttons and misalign the index computed from the
					// node.
					while ( hiddenButtons.Count > 0 )
					{
						ToolBarButton hidden = hiddenButtons[0] as ToolBarButton;
						hiddenButtons.RemoveAt(0);
						hmToolBar.Buttons.Remove(hidden);
						// A removed button is also marked invisible. hmToolBar_ButtonClick checks
						// Visible before acting on any button.
						hidden.Visible = false;
					}
					// The side panel and the snapshot strip both take their gradient from
					// SkinLocalizationInfo.
					gradientPanel.StartColor = localizer.GetColor(XmlNodes.SkinLocalizationInfo, XmlAttributes.StartColor);
					gradientPanel.EndColor = localizer.GetColor(XmlNodes.SkinLocalizationInfo, XmlAttributes.EndColor);

					hmToolBar.ForeColor = localizer.GetColor(XmlNodes.ToolBar, XmlAttributes.TextColor);
					hmToolBar.Font = localizer.GetFont(XmlNodes.ToolBar);
					hmToolBar.StartColor = localizer.GetColor(XmlNodes.ToolBar, XmlAttributes.StartColor);
					hmToolBar.EndColor = localizer.GetColor(XmlNodes.ToolBar, XmlAttributes.EndColor);
					// The form's BackColor and the tool mat's start colour share the ViewSwitch
					// start colour.
					BackColor = toolBarMat.StartColor = localizer.GetColor(XmlNodes.ViewSwitch, XmlAttributes.StartColor);
					toolBarMat.EndColor = localizer.GetColor(XmlNodes.ViewSwitch, XmlAttributes.EndColor);

					backBtn.NormalSkin = localizer.GetImage(XmlNodes.BackBtn);
					backBtn.ActiveSkin = localizer.GetImage(XmlNodes.BackBtn, XmlAttributes.ActiveSkin);
					backBtn.PressedSkin = localizer.GetImage(XmlNodes.BackBtn, XmlAttributes.PressedPushedHoveredSkin);
					backBtn.DisabledSkin = localizer.GetImage(XmlNodes.BackBtn, XmlAttributes.DisabledSkin);
					backBtn.Text = localizer.GetString(XmlNodes.BackBtn);
					toolTip.SetToolTip(backBtn, localizer.GetHint(XmlNodes.BackBtn));

					nextBtn.NormalSkin = localizer.GetImage(XmlNodes.NextBtn);
					nextBtn.ActiveSkin = localizer.GetImage(XmlNodes.NextBtn, XmlAttributes.ActiveSkin);
					nextBtn.PressedSkin = localizer.GetImage(XmlNodes.NextBtn, XmlAttributes.PressedPushedHoveredSkin);
					nextBtn.DisabledSkin = localizer.GetImage(XmlNodes.NextBtn, XmlAttributes.DisabledSkin);
					nextBtn.Text = localizer.GetString(XmlNodes.NextBtn);
					toolTip.SetToolTip(nextBtn, localizer.GetHint(XmlNodes.NextBtn));

					// A missing width or height attribute keeps that dimension of the current
					// button size; width 70 with no height gives 70x60 from the designer's 61x60.
					object buttonSizeWidth = localizer.GetAttribute(XmlNodes.ToolBar, XmlAttributes.Width);
					object buttonSizeHeight = localizer.GetAttribute(XmlNodes.ToolBar, XmlAttributes.Height);
					Size sz = new Size(	buttonSizeWidth == null ? hmToolBar.ButtonSize.Width : Convert.ToInt32(buttonSizeWidth),
						buttonSizeHeight == null ? hmToolBar.ButtonSize.Height : Convert.ToInt32(buttonSizeHeight) 
						);
					hmToolBar.ButtonSize = sz;

					hmToolBar.LogoImage = localizer.GetImage(XmlNodes.LogoImage);

					shadowPanel.Cursor = toolBarMat.Cursor = HMCursors.DefaultCursor;

					// The window buttons show only their skins, so their text is cleared.
					minimizeBtn.Text = String.Empty;
					minimizeBtn.NormalSkin = localizer.GetImage(XmlNodes.MinimizeButton, XmlAttributes.NormalSkin);
					minimizeBtn.ActiveSkin = localizer.GetImage(XmlNodes.MinimizeButton, XmlAttributes.ActiveSkin);
					minimizeBtn.PressedSkin = localizer.GetImage(XmlNodes.MinimizeButton, XmlAttributes.PressedPushedHoveredSkin);					

					closeBtn.Text = String.Empty;
					closeBtn.NormalSkin = localizer.GetImage(XmlNodes.CloseButton, XmlAttributes.NormalSkin);
					closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.CloseButton, XmlAttributes.ActiveSkin);
					closeBtn.PressedSkin = localizer.GetImage(XmlNodes.CloseButton, XmlAttributes.PressedPushedHoveredSkin);								

					layersBtn.NormalSkin = localizer.GetImage(XmlNodes.LayersListButton, XmlAttributes.NormalSkin);
					layersBtn.ActiveSkin = localizer.GetImage(XmlNodes.LayersListButton, XmlAttributes.ActiveSkin);
					layersBtn.PressedSkin = localizer.GetImage(XmlNodes.LayersListButton, XmlAttributes.PressedPushedHoveredSkin);					
					layersBtn.DisabledSkin = localizer.GetImage(XmlNodes.LayersListButton, XmlAttributes.DisabledSkin);

					snapShotBtn.NormalSkin = localizer.GetImage(XmlNodes.SnapShotButton);
					snapShotBtn.ActiveSkin = localizer.GetImage(XmlNodes.SnapShotButton, XmlAttributes.ActiveSkin);
					snapShotBtn.PressedSkin = localizer.GetImage(XmlNodes.SnapShotButton, XmlAttributes.PressedPushedHoveredSkin);					
					snapShotBtn.DisabledSkin = localizer.GetImage(XmlNodes.SnapShotButton, XmlAttributes.DisabledSkin);

					snapShot.Cursor = HMCursors.DefaultCursor;

					moveBtn.NormalSkin = localizer.GetImage(XmlNodes.MoveButton);
					moveBtn.ActiveSkin = localizer.GetImage(XmlNodes.MoveButton, XmlAttributes.ActiveSkin);
					moveBtn.PressedSkin = localizer.GetImage(XmlNodes.MoveButton, XmlAttributes.PressedPushedHoveredSkin);					
					moveBtn.DisabledSkin = localizer.GetImage(XmlNodes.MoveButton, XmlAttributes.DisabledSkin);
					
					centerBtn.NormalSkin = localizer.GetImage(XmlNodes.CenterButton);
					centerBtn.ActiveSkin = localizer.GetImage(XmlNodes.CenterButton, XmlAttributes.ActiveSkin);
					centerBtn.PressedSkin = localizer.GetImage(XmlNodes.CenterButton, XmlAttributes.PressedPushedHoveredSkin);					
					centerBtn.DisabledSkin = localizer.GetImage(XmlNodes.CenterButton, XmlAttributes.DisabledSkin);
					
					zoomBtn.NormalSkin = localizer.GetImage(XmlNodes.ZoomButton);
					zoomBtn.ActiveSkin = localizer.GetImage(XmlNodes.ZoomButton, XmlAttributes.ActiveSkin);
					zoomBtn.PressedSkin = localizer.GetImage(XmlNodes.ZoomButton, XmlAttributes.PressedPushedHoveredSkin);					
					zoomBtn.DisabledSkin = localizer.GetImage(XmlNodes.ZoomButton, XmlAttributes.DisabledSkin);

					rotateBtn.NormalSkin = localizer.GetImage(XmlNodes.RotateButton);
					rotateBtn.ActiveSkin = localizer.GetImage(XmlNodes.RotateButton, XmlAttributes.ActiveSkin);
					rotateBtn.PressedSkin = localizer.GetImage(XmlNodes.RotateButton, XmlAttributes.PressedPushedHoveredSkin);					
					rotateBtn.DisabledSkin = localizer.GetImage(XmlNodes.RotateButton, XmlAttributes.DisabledSkin);

					undoBtn.NormalSkin = localizer.GetImage(XmlNodes.Undo);
					undoBtn.ActiveSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.ActiveSkin);
					undoBtn.PressedSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.PressedPushedHoveredSkin);					
					undoBtn.DisabledSkin = localizer.GetImage(XmlNodes.Undo, XmlAttributes.DisabledSkin);

					redoBtn.NormalSkin = localizer.GetImage(XmlNodes.Redo);
					redoBtn.ActiveSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.ActiveSkin);
					redoBtn.PressedSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.PressedPushedHoveredSkin);					
					redoBtn.DisabledSkin = localizer.GetImage(XmlNodes.Redo, XmlAttributes.DisabledSkin);

					// The snapshot strip's own scroll buttons are skinned from the list nodes
					// here.
					snapShot.upBtn.NormalSkin = localizer.GetImage(XmlNodes.ListUpSkin, XmlAttributes.NormalSkin);
					snapShot.upBtn.ActiveSkin = localizer.GetImage(XmlNodes.ListUpSkin, XmlAttributes.ActiveSkin);
					snapShot.upBtn.PressedSkin = localizer.GetImage(XmlNodes.ListUpSkin, XmlAttributes.PressedPushedHoveredSkin);					
					snapShot.downBtn.NormalSkin = localizer.GetImage(XmlNodes.ListDownSkin, XmlAttributes.NormalSkin);
					snapShot.downBtn.ActiveSkin = localizer.GetImage(XmlNodes.ListDownSkin, XmlAttributes.ActiveSkin);
					snapShot.downBtn.PressedSkin = localizer.GetImage(XmlNodes.ListDownSkin, XmlAttributes.PressedPushedHoveredSkin);					
					snapShot.SeparatorSkin = localizer.GetImage(XmlNodes.SnapShotSeparator, XmlAttributes.NormalSkin);
					snapShot.StartColor = localizer.GetColor(XmlNodes.SkinLocalizationInfo, XmlAttributes.StartColor);
					snapShot.EndColor = localizer.GetColor(XmlNodes.SkinLocalizationInfo, XmlAttributes.EndColor);
					
					undoBtn.Text = localizer.GetString(XmlNodes.Undo);
					undoBtn.ForeColor = localizer.GetTextColor(XmlNodes.Undo);
					undoBtn.Font = localizer.GetFont(XmlNodes.Undo);
					
					redoBtn.Text = localizer.GetString(XmlNodes.Redo);
					redoBtn.ForeColor = localizer.GetTextColor(XmlNodes.Redo);
					redoBtn.Font = localizer.GetFont(XmlNodes.Redo);

					toolTip.SetToolTip(undoBtn, localizer.GetHint(XmlNodes.Undo));
					toolTip.SetToolTip(redoBtn, localizer.GetHint(XmlNodes.Redo));

					bringToFrontItem.Text = localizer.GetString(XmlNodes.MenuBringToFront);
					sendToBackItem.Text = localizer.GetString(XmlNodes.MenuSendToBack);
					bringToUpItem.Text = localizer.GetString(XmlNodes.MenuBringToUp);
					sendToDownItem.Text = localizer.GetString(XmlNodes.MenuSendToDown);

					cut.Text = localizer.GetString(XmlNodes.MenuCut);
					copy.Text = localizer.GetString(XmlNodes.MenuCopy);
					paste.Text = localizer.GetString(XmlNodes.MenuPaste);
					delete.Text = localizer.GetString(XmlNodes.MenuDelete);
					// Both "add to snapshot" items, in the layer menu and the curves menu, share
					// one localized text.
					waddToSnapShot.Text = addToSnapShot.Text = localizer.GetString(XmlNodes.MenuAddToSnapShot);

					// The window title comes from the same Name node used as the message box
					// caption in TryLoadAssembly.
					Text = localizer.GetString(XmlNodes.Name);
					// View 0 shows the work area and refreshes the enabled state of the layer tool
					// buttons for the current content.
					SwitchView(0);
					toolTip.SetToolTip(minimizeBtn, localizer.GetHint(XmlNodes.MinimizeButton));
					toolTip.SetToolTip(closeBtn, localizer.GetHint(XmlNodes.CloseButton));
					toolTip.SetToolTip(layersBtn, localizer.GetHint(XmlNodes.LayersListButton));
					toolTip.SetToolTip(snapShotBtn, localizer.GetHint(XmlNodes.SnapShotButton));
					toolTip.SetToolTip(zoomBtn, localizer.GetHint(XmlNodes.ZoomButton));
					toolTip.SetToolTip(centerBtn, localizer.GetHint(XmlNodes.CenterButton));
					toolTip.SetToolTip(rotateBtn, localizer.GetHint(XmlNodes.RotateButton));
					toolTip.SetToolTip(moveBtn, localizer.GetHint(XmlNodes.MoveButton));

					// Places redo directly to the right of undo, because localized skins can
					// change undo's width.
					redoBtn.Location = new Point(undoBtn.Left + undoBtn.Width, undoBtn.Top);
				}
			}
			catch(Exception e)
			{
				MessageShower.ShowError(e.Message);
			}
		}

		/// <summary>
		/// Close raises Closing, so the unsaved-changes prompt still applies to this button.
		/// </summary>
		private void closeBtn_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void minimizeBtn_Click(object sender, EventArgs e)
		{
			WindowState = FormWindowState.Minimized;
		}

		/// <summary>
		/// Asks for confirmation before replacing the current work area with the clicked snapshot;
		/// a null WorkAreaInfo does nothing.
		/// </summary>
		private void snapShot_SnapShotClick(object sender, SnapShotEventArgs args)
		{
			DialogResult res = MessageShower.ShowConfirmYesNo1(localizer.GetString(XmlNodes.SnapshotReplaceConfirmation));
			if (res == DialogResult.Yes)
				if ( args.WorkAreaInfo != null )
				{
					// Keeps the current project's file name, so loading a snapshot does not change
					// where the project is saved.
					args.WorkAreaInfo.m_strFileName = workArea.WorkAreaInfo.m_strFileName;
					workArea.LoadFromWorkAreaInfo(args.WorkAreaInfo, false);
				}
		}

		/// <summary>
		/// Handles the work area's own add-to-snapshot request.
		/// </summary>
		private void workArea_AddToSnapShotClick(object sender, EventArgs args)
		{
			// Refreshes WorkAreaInfo so the snapshot captures the current state rather than a
			// stale one.
			workArea.UpdateWorkAreaInfo();
			snapShot.AddSnapshot(workArea.WorkAreaInfo, true);
		}
				
		/// <summary>
		/// Moves only the single active layer, unlike the one-step items below, which move every
		/// selected layer.
		/// </summary>
		private void bringToFrontItem_Click(object sender, EventArgs e)
		{
			if( workArea.HasActiveLayer )
				workArea.BringToFront(workArea.ActiveLayer);
		}

		private void sendToBackItem_Click(object sender, EventArgs e)
		{
			if( workArea.HasActiveLayer )
				workArea.SendToBack(workArea.ActiveLayer);
		}

		private void bringToUpItem_Click(object sender, EventArgs e)
		{
			// Collects every layer that is both a Layer and active, in the order of
			// workArea.Items.
			ArrayList layers = new ArrayList();
			for(int i = 0; i < workArea.Items.Count; i++)
			{
				IWAObject item = workArea.Items[i];
				if ( (item is Layer) && item.Active )
					layers.Add(workArea.Items[i]);
			}
			// Selected layers are taken from the end of the list when moving up, and from the
			// start in sendToDownItem_Click. Each layer then moves one place without leapfrogging
			// a neighbouring selected layer.
			for(int i = layers.Count - 1; i >= 0; i--)
				workArea.BringToFrontOnePosition( layers[i] as Layer );

			workArea.Invalidate();
		}

		/// <summary>
		/// Moves every selected layer one place down, walking the list from the start.
		/// </summary>
		private void sendToDownItem_Click(object sender, EventArgs e)
		{
			ArrayList layers = new ArrayList();
			for(int i = 0; i < workArea.Items.Count; i++)
			{
				IWAObject item = workArea.Items[i];
				if ( (item is Layer) && item.Active )
					layers.Add(item);
			}
			for(int i = 0; i < layers.Count; i++)
				workArea.SendToBackOnePosition( layers[i] as Layer );

			workArea.Invalidate();
		}
		
		/// <summary>
		/// Puts clones of the selected layers' LayerInfo on the clipboard as an ArrayList under the
		/// custom format, then removes those layers.
		/// </summary>
		private void cut_Click(object sender, EventArgs e)
		{
			if ( workArea.HasActiveLayer )
			{
				ArrayList layerInfos = new ArrayList();
				foreach(IWAObject obj in workArea.Items)
				{
					if ( (obj is Layer) && obj.Active)
						layerInfos.Add( (obj as Layer).LayerInfo.Clone() );
				}
				// Copy, cut, paste and the menu check must all use the same "layerInfoFormat"
				// name, or pasted layer data will not be recognized.
				DataFormats.Format curFormat = DataFormats.GetFormat("layerInfoFormat");
				DataObject dtObj = new DataObject(curFormat.Name, layerInfos);
				// Called without the copy flag, so the clipboard entry is not kept after the
				// program exits.
				Clipboard.SetDataObject(dtObj);
				
				ArrayList aitems = new ArrayList();
				foreach(IWAObject obj in workArea.Items)
				{
					if ( (obj is Layer) && obj.Active)
						aitems.Add(obj);
				}
				// The layers are collected first and removed afterwards, because RemoveLayer
				// changes workArea.Items while it is being enumerated.
				while( aitems.Count > 0 )
				{
					Layer layer = aitems[0] as Layer;
					workArea.RemoveLayer(layer);
					aitems.Remove(layer);
				}
			}
		}

		/// <summary>
		/// Same clipboard format and contents as cut_Click, without removing the layers.
		/// </summary>
		private void copy_Click(object sender, EventArgs e)
		{
			if ( workArea.HasActiveLayer )
			{
				ArrayList layerInfos = new ArrayList();
				foreach(IWAObject obj in workArea.Items)
				{
					if ( (obj is Layer) && obj.Active)
						layerInfos.Add( (obj as Layer).LayerInfo.Clone() );
				}
				DataFormats.Format curFormat = DataFormats.GetFormat("layerInfoFormat");
				DataObject dtObj = new DataObject(curFormat.Name, layerInfos);
				Clipboard.SetDataObject(dtObj);				
			}
		}

		/// <summary>
		/// Pastes either a bitmap as a new layer centred on the mouse or the layer list stored by
		/// copy or cut; bitmap data wins when both are present.
		/// </summary>
		private void paste_Click(object sender, EventArgs e)
		{
			try
			{
				IDataObject buff = Clipboard.GetDataObject();
				// test for image
				if ( buff.GetDataPresent(DataFormats.Bitmap) )
				{
					// Bitmap layers from outside need both the external-layer and the import
					// features available.
					if ( !HMHelper.ItemIsAvailable(XmlNodes.AddExternalLayersItem) || !HMHelper.ItemIsAvailable(XmlNodes.ImportLayersItem))
					{
						MessageShower.ShowInformOK(XmlNodes.ExternalLayersNotAvailable);
						return;
					}
					Image bitmap = (Image)buff.GetData(DataFormats.Bitmap);
					if ( bitmap != null )
					{
						Layer layer = new Layer(workArea);
						// The base image gets a copy of the clipboard bitmap and the paint image
						// gets the bitmap itself, so the two images are separate objects.
						layer.BaseImage = bitmap.Clone() as Image;
						layer.PaintImage = bitmap;
						Point p = workArea.PointToClient(Control.MousePosition);
						// Centers the new layer on the mouse pointer. For a 200x100 bitmap with
						// the pointer at (300,300), the rectangle is (200,250,200,100) in client
						// coordinates, then converted by FromScreen.
						layer.DisplayRectangle = workArea.FromScreen(new Rectangle(p.X - bitmap.Width / 2, p.Y - bitmap.Height /2,  bitmap.Width, bitmap.Height));
						workArea.AddLayer(layer);
					}
				}
				else
				{
					// Any data not stored under the custom format gives null here and nothing is
					// added.
					DataFormats.Format curFormat = DataFormats.GetFormat("layerInfoFormat");
					ArrayList layerInfos = (ArrayList)buff.GetData(curFormat.Name);
					if ( layerInfos != null )
					{
						foreach(LayerInfo info in layerInfos)
						{
							Layer layer = Layer.FromLayerInfo(workArea, info);
							workArea.AddLayer(layer);
						}
					}
				}
			}
			catch(System.Exception )
			{
			}
			finally
			{
				// Outline items are removed whether or not the paste succeeded. Any exception is
				// swallowed, so a failed paste shows nothing to the user.
				workArea.RemoveItems(typeof(Outline));
			}
		}

		/// <summary>
		/// Builds the list from workArea.ActiveObjects rather than Items and keeps only active
		/// layers.
		/// </summary>
		private void delete_Click(object sender, EventArgs e)
		{
			ArrayList aitems = new ArrayList();
			foreach(IWAObject obj in workArea.ActiveObjects)
			{
				if ( obj.Active && (obj is Layer) )
					aitems.Add(obj);
			}
			while( aitems.Count > 0 )
			{
				Layer layer = aitems[0] as Layer;
				// The second argument differs from the one RemoveLayer gets in cut_Click.
				workArea.RemoveLayer(layer, true);
				aitems.Remove(layer);
			}
		}

		/// <summary>
		/// Adds a snapshot only when the work area has layers.
		/// </summary>
		private void addToSnapShot_Click(object sender, EventArgs e)
		{
			if ( workArea.HasLayers )
			{
				workArea.UpdateWorkAreaInfo(true);
				snapShot.AddSnapshot(workArea.WorkAreaInfo, true);
			}
		}
		
		/// <summary>
		/// Enables the layer menu items from the layer under the pointer, the selection and the
		/// clipboard contents each time the menu opens.
		/// </summary>
		private void workAreaMenu_Popup(object sender, EventArgs e)
		{
			Point mp = workArea.PointToClient(Cursor.Position);
			Layer al = workArea.LayerFromPoint(mp);
			// Layer ordering items are enabled only when a layer lies under the pointer. Every
			// item is re-enabled first; the lines below then narrow the clipboard and snapshot
			// items.
			if ( al == null )
				bringToFrontItem.Enabled = sendToBackItem.Enabled = bringToUpItem.Enabled = sendToDownItem.Enabled = false;
			else
				foreach(MenuItem mi in this.workAreaMenu.MenuItems)
					mi.Enabled = true;
			
			// These lines run after the re-enable loop, so they decide the final state of the
			// snapshot, delete, copy and cut items.
			addToSnapShot.Enabled = workArea.HasLayers;
			delete.Enabled = copy.Enabled = cut.Enabled = workArea.HasActiveLayer;
			IDataObject buff = Clipboard.GetDataObject();
			DataFormats.Format curFormat = DataFormats.GetFormat("layerInfoFormat");
			// Paste is enabled when the clipboard holds a bitmap or layer data. A null data object
			// leaves it disabled.
			paste.Enabled = buff != null && (buff.GetDataPresent(DataFormats.Bitmap) || buff.GetDataPresent(curFormat.Name));
		}

		/// <summary>
		/// The hover handlers send the control's tool tip text to ShowHint and hide it on press or
		/// leave.
		/// </summary>
		private void startAssistantBtn_MouseDown(object sender, MouseEventArgs e)
		{
			HideHint();
		}

		private void startAssistantBtn_MouseEnter(object sender, EventArgs e)
		{
			ShowHint(toolTip.GetToolTip(sender as Control));
		}

		private void startAssistantBtn_MouseLeave(object sender, EventArgs e)
		{
			HideHint();
		}

		/// <summary>
		/// Opens the layer manager, bound to the work area and placed at the bottom-right of the
		/// view.
		/// </summary>
		private void layersBtn_Click(object sender, EventArgs e)
		{
			// Only one layer manager window is allowed. A second click while one is open does
			// nothing.
			foreach( Form f in this.OwnedForms )
				if ( f is ItemsManagerDlg )
					return;
			ItemsManagerDlg ilDlg = new ItemsManagerDlg();
			ilDlg.Owner = this;
			ilDlg.SetWorkArea(workArea);
			// Aligns the dialog's bottom-right with viewSwitch's. For the designer bounds
			// (232,104,708,480) and a 200x150 dialog, the location is (740,434).
			ilDlg.Location = new Point(workArea.Parent.Right - ilDlg.Width, workArea.Parent.Bottom - ilDlg.Height);
			ilDlg.Localize(Localizer.Instance);
			ilDlg.Closed += new EventHandler(layManDlg_Closed);
			ilDlg.Show();
		}

		/// <summary>
		/// A new project starts with an empty snapshot strip, centred scroll bars and profile
		/// features disabled until contours are aligned.
		/// </summary>
		private void workArea_NewProjectCreated(object sender, EventArgs e)
		{
			snapShot.ClearSnapshots();
			vScrollBar.Position = 50;
			hScrollBar.Position = 50;
			userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
			if( groupsPage.Visible || toolsPage.Visible ||	upColorTypePage.Visible ||
				upEditPage.Visible || upUserNamePage.Visible ||	upFaceTypePage.Visible ||
				markFacePage.Visible)
				DoProject();
			hmToolBar.Invalidate();
			// snapShot.Tag is null after a new project and "Foto added" after a loaded one.
			snapShot.Tag = null;
		}

		/// <summary>
		/// Moves the snapshots stored in the loaded project into the strip, pumping messages
		/// between items so the UI stays responsive.
		/// </summary>
		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			snapShot.ClearSnapshots();
			Application.DoEvents();
			// Snapshots stored in the loaded project move into the snapshot strip and are then
			// cleared from WorkAreaInfo. workArea_BeginSerialize copies them back just before
			// saving.
			ArrayList shots = workArea.WorkAreaInfo.GetSnapShots();
			foreach(WorkAreaInfo waInfo in shots)
			{
				snapShot.AddSnapshot(waInfo, true);
				Application.DoEvents();
			}
			workArea.WorkAreaInfo.ClearSnapShots();
			snapShot.Tag = "Foto added";
			// Centres the loaded items in the view after the snapshots are restored.
			workArea.CenterItems();
		}

		/// <summary>
		/// With an empty strip, WorkAreaInfo is left untouched before serialization.
		/// </summary>
		private void workArea_BeginSerialize(object sender, EventArgs e)
		{
			// Snapshots are copied into WorkAreaInfo only for the duration of serialization.
			// workArea_EndSerialize clears them again, so they are never held in two places.
			if( workArea.WorkAreaInfo != null && snapShot.Items.Count > 0 )
			{
				workArea.WorkAreaInfo.ClearSnapShots();
				workArea.WorkAreaInfo.LoadSnapShots(snapShot.GetSnapshots());
			}
		}

		/// <summary>
		/// Runs after every serialization, so the snapshot list in WorkAreaInfo is empty outside
		/// saving.
		/// </summary>
		private void workArea_EndSerialize(object sender, EventArgs e)
		{
			workArea.WorkAreaInfo.ClearSnapShots();
		}

		/// <summary>
		/// Reuses an owned BigImageDlg if one exists (the last one found), otherwise creates one,
		/// then shows the thumbnail next to the snapshot item.
		/// </summary>
		private void snapShot_ShowBigImage(object sender, ShowBigImageEventArgs sbiea)
		{
			Bradanor.PrivaVio.Gui.BigImageDlg bigImgDlg = null;
			foreach(Form f in this.OwnedForms)
			{
				if ( f is Bradanor.PrivaVio.Gui.BigImageDlg )
					bigImgDlg = f as Bradanor.PrivaVio.Gui.BigImageDlg;
			}
			if ( bigImgDlg == null )
			{
				bigImgDlg = new Bradanor.PrivaVio.Gui.BigImageDlg();
				bigImgDlg.Owner = this;
			}
			
			// Previews are scaled into 256x256 before the dialog takes the image's size.
			bigImgDlg.BigImage = Bradanor.PrivaVio.Core.DrawHelper.GetResampleThumb(sbiea.BigImage, 256, 256);
			// The dialog takes the thumbnail's size, so a non-square image gives a non-square
			// dialog.
			bigImgDlg.Size = bigImgDlg.BigImage.Size;
			
			// Places the preview to the left of the snapshot item and centres it vertically on the
			// item, then clamps the bottom edge to the screen. For a 256-high preview beside a
			// 70-high item at y 500, y = 500 - 93 = 407.
			int x = sbiea.BindedRectangle.Location.X - bigImgDlg.Width;
			int y = sbiea.BindedRectangle.Location.Y - (bigImgDlg.Height - sbiea.BindedRectangle.Height) / 2;
			if ( y + bigImgDlg.Height > Screen.PrimaryScreen.WorkingArea.Height )
				y = Screen.PrimaryScreen.WorkingArea.Height - bigImgDlg.Height;
			// Only the bottom edge is clamped; x and the top edge can fall outside the screen.
			bigImgDlg.SetDesktopLocation(x, y);
			
			bigImgDlg.Show();
		}

		/// <summary>
		/// Closes every shown preview by finding the owned BigImageDlg.
		/// </summary>
		private void snapShot_HideBigImage(object sender, EventArgs e)
		{
			Bradanor.PrivaVio.Gui.BigImageDlg bigImgDlg = null;
			foreach(Form f in this.OwnedForms)
			{
				if ( f is Bradanor.PrivaVio.Gui.BigImageDlg )
					bigImgDlg = f as Bradanor.PrivaVio.Gui.BigImageDlg;
			}
			if ( bigImgDlg != null )
			{
				// The dialog is detached from this form before closing, so later OwnedForms
				// searches no longer find it.
				RemoveOwnedForm(bigImgDlg);
				bigImgDlg.Close();
			}
		}

		private void frontViewItem_Click(object sender, EventArgs e)
		{
		}

		private void sideViewItem_Click(object sender, EventArgs e)
		{
		}

		private void markAsFotoItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// The curves menu's only item is enabled when the work area has any objects.
		/// </summary>
		private void workAreaCurvesMenu_Popup(object sender, EventArgs e)
		{
			waddToSnapShot.Enabled = workArea.HasObjects;
		}

		/// <summary>
		/// Reattaches the layer context menu to the work area.
		/// </summary>
		private void SetWorkAreaMenus()
		{
			workArea.ContextMenu = workAreaMenu;
		}

		/// <summary>
		/// Closes the first owned wait dialog, if any, and restores the layer menu after a render
		/// mode change.
		/// </summary>
		private void workArea_RenderModeChanged(object sender, EventArgs e)
		{
			foreach(Form f in this.OwnedForms)
				if ( f is WaitDlg )
				{
					this.RemoveOwnedForm(f);
					f.Close();
					break;
				}
			SetWorkAreaMenus();
		}

		/// <summary>
		/// A left click, or any click while items are locked, leaves the work area without a
		/// context menu until MouseUp.
		/// </summary>
		private void workArea_MouseDown(object sender, MouseEventArgs e)
		{
			// The context menu is attached only for right clicks on unlocked items. The MouseUp
			// handler reattaches it for the next click.
			if ( e.Button == MouseButtons.Right && !workArea.LockItems )
			{
				SetWorkAreaMenus();
			}
			else
				workArea.ContextMenu = null;
		}

		/// <summary>
		/// Restores the menu after every release, so the next right click starts with it attached.
		/// </summary>
		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			SetWorkAreaMenus();
		}
		
		private void workArea_AlignScrolls(object sender, EventArgs e)
		{
			// The offset of the view from the centre: with XOffsetWCenter 754 and a client width
			// of 708, xOffset is 754 - 354 = 400.
			int xOffset = workArea.XOffsetWCenter - workArea.ClientRectangle.Width / 2;
			int yOffset = workArea.YOffsetWCenter - workArea.ClientRectangle.Height / 2;

			// A non-null Tag tells the PositionChanging handlers to ignore this position change.
			// Without it, moving the bars to follow the work area would scroll the work area
			// again. Both Tags must be cleared afterwards, or the user could no longer scroll.
			vScrollBar.Tag = "Zoom";
			hScrollBar.Tag = "Zoom";

			// Maps the work-area offset onto the 0..100 scroll range, with 50 as centred and ±2000
			// pixels as the ends. For example, xOffset 400 gives (1 - 0.2) * 50 = 40, and xOffset
			// -2000 gives 100. The PositionChanging handlers apply the inverse mapping.
			hScrollBar.Position = Convert.ToInt32((1 - xOffset / 2000.0f) * 50);
			// The positions are not clamped here; offsets beyond ±2000 compute values outside
			// 0..100, for example 3000 gives -25.
			vScrollBar.Position = Convert.ToInt32((1 - yOffset / 2000.0f) * 50);

			vScrollBar.Tag = null;
			hScrollBar.Tag = null;
		}

		/// <summary>
		/// Sets an absolute position from the wheel delta instead of adding to the current one, so
		/// every 120 notch gives 47 and the bar's PositionChanging handler then scrolls the work
		/// area.
		/// </summary>
		private void workArea_MouseWheel(object sender, MouseEventArgs e)
		{
			// Uses the same 2000-pixel scale as the scroll mapping. A wheel delta of 120 gives (1
			// - 0.06) * 50 = 47.
			vScrollBar.Position = Convert.ToInt32((1 - e.Delta / 2000.0f) * 50);
		}

		private void hScrollBar_PositionChanging(object sender, PosChangedEventArgs args)
		{
			if( hScrollBar.Tag == null )
			{
				// This is the inverse of the mapping in workArea_AlignScrolls. For example,
				// position 40 gives (1 - 0.8) * 2000 = 400 and position 50 gives 0. It only runs
				// while Tag is null, so positions set from code do not feed back into the work
				// area.
				int offs = Convert.ToInt32((1 - args.Position / 50.0f) * 2000);
				// false selects the horizontal axis and true the vertical one, matching the two
				// bars' handlers.
				workArea.Scroll(false, offs);
				
			}
		}

		private void vScrollBar_PositionChanging(object sender, PosChangedEventArgs args)
		{
			if( vScrollBar.Tag == null )
			{
				// Same mapping as the horizontal bar, applied to the vertical axis.
				int offs = Convert.ToInt32((1 - args.Position / 50.0f) * 2000);
				workArea.Scroll(true, offs);
			}
		}

		private void workArea_BeginRenderModeChange(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Shows one central view: 0 and 1 the work area (1 also positions the face dialog), 2
		/// profile info, 3 the browser, 4 the print template preview; other values only refresh the
		/// buttons.
		/// </summary>
		public void SwitchView(int viewId)
		{
			viewSwitch.SuspendLayout();
			// Makes sure a UPFaceDlg instance exists before view 1 positions it. Views 0 and 2 to
			// 4 only hide it.
			if ( Bradanor.PrivaVio.Panels.UPFaceDlg.Instance == null )
			{
				Bradanor.PrivaVio.Panels.UPFaceDlg dlg = new Bradanor.PrivaVio.Panels.UPFaceDlg();
				dlg.Owner = this;
			}
			switch(viewId)
			{
				case 0:
					// Views 0 and 1 keep the work area between the scroll bars. Views 2 to 4 widen
					// it to the snapshot strip and the bottom of the horizontal bar, because those
					// views have no scroll bars.
					viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, vScrollBar.Top, vScrollBar.Left, hScrollBar.Top);
					workArea.Show();
					workArea.BringToFront();
					upInfo.Hide();
					wizPrintTemplatesPreview.Hide();
					webBrowserEx.Hide();
					if ( Bradanor.PrivaVio.Panels.UPFaceDlg.Instance != null )
						Bradanor.PrivaVio.Panels.UPFaceDlg.Instance.Hide();
					break;
				case 1:
					viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, vScrollBar.Top, vScrollBar.Left, hScrollBar.Top);
					workArea.Show();
					workArea.BringToFront();
					upInfo.Hide();
					wizPrintTemplatesPreview.Hide();
					webBrowserEx.Hide();
					// Puts the face dialog at the bottom-left of the view: with Parent.Left 232,
					// Parent.Bottom 584 and a 200-high dialog, it goes to (232,384).
					Bradanor.PrivaVio.Panels.UPFaceDlg.Instance.Location = new Point(workArea.Parent.Left, workArea.Parent.Bottom - Bradanor.PrivaVio.Panels.UPFaceDlg.Instance.Height);
					break;
				case 2:
					workArea.Hide();
					wizPrintTemplatesPreview.Hide();
					webBrowserEx.Hide();
					viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, vScrollBar.Top, snapShot.Left, hScrollBar.Bottom);
					upInfo.Show();
					upInfo.BringToFront();
					if ( Bradanor.PrivaVio.Panels.UPFaceDlg.Instance != null )
						Bradanor.PrivaVio.Panels.UPFaceDlg.Instance.Hide();
					break;
				case 3:
					workArea.Hide();
					wizPrintTemplatesPreview.Hide();
					upInfo.Hide();
					viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, vScrollBar.Top, snapShot.Left, hScrollBar.Bottom);
					webBrowserEx.Show();
					webBrowserEx.BringToFront();
					// The browser is shown before ShowPage navigates, so its document events fire
					// on a visible control.
					ShowPage();
					if ( Bradanor.PrivaVio.Panels.UPFaceDlg.Instance != null )
						Bradanor.PrivaVio.Panels.UPFaceDlg.Instance.Hide();
					break;
				case 4:
					workArea.Hide();
					upInfo.Hide();
					webBrowserEx.Hide();
					viewSwitch.Bounds = Rectangle.FromLTRB(viewSwitch.Left, vScrollBar.Top, snapShot.Left, hScrollBar.Bottom);
					wizPrintTemplatesPreview.Show();
					wizPrintTemplatesPreview.BringToFront();
					if ( Bradanor.PrivaVio.Panels.UPFaceDlg.Instance != null )
						Bradanor.PrivaVio.Panels.UPFaceDlg.Instance.Hide();
					break;
				default:
					break;
			}
			// The layer tool buttons and scroll bars are enabled only when the work area is shown
			// and has content.
			rotateBtn.Enabled = centerBtn.Enabled = moveBtn.Enabled = snapShotBtn.Enabled = zoomBtn.Enabled = layersBtn.Enabled = rotateBtn.Enabled = centerBtn.Enabled = vScrollBar.Enabled = hScrollBar.Enabled = workArea.HasObjects && workArea.Visible;
			// Undo and redo follow the work area's history whichever view is shown.
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
			// Resumes layout with an immediate pass so the new bounds apply at once.
			viewSwitch.ResumeLayout(true);
		}

		/// <summary>
		/// Returns true only when a remote address from the Url list was navigated; every fallback
		/// or failure returns false.
		/// </summary>
		private bool ShowPage()
		{
			System.Xml.XmlNodeList nl;
			if ( Preferencer.Instance != null  )
			{
				// Reads the first "Links" element in the preferences; its Value attribute switches
				// random remote pages on or off.
				nl = Preferencer.Instance.GetElementsByTagName("Links");
				System.Xml.XmlAttribute xa = null;
				try
				{
					if ( nl.Count == 0 )
					{
						LoadHTML();
						return false;
					}
					else
					{
						System.Xml.XmlNode node = nl[0];
						if ( node.Attributes != null )
							xa = node.Attributes["Value"];
						// Only a Value of "ENABLE" allows random remote pages; the comparison
						// ignores case and surrounding spaces. Any other value loads the fallback
						// page.
						if ( xa.Value.Trim().ToUpper() == "ENABLE" )
						{
							nl = Preferencer.Instance.GetElementsByTagName("Url");
							if ( nl.Count > 0 )
							{
								// Seeds from the current tick count cast to int, so each call can
								// pick a different address.
								System.Random rnd1 = new Random((int)DateTime.Now.Ticks);
								// Next(nl.Count + 1) returns 0..Count inclusive. Values below
								// Count pick one of the configured addresses; the value Count
								// selects the fallback page from LoadHTML. With three Url entries,
								// 3 means fallback.
								int url = rnd1.Next(nl.Count + 1);
								if ( url >= 0 )
								{
									if ( url < nl.Count )
									{
										node = nl[url];
										// A configured address is navigated only when its
										// connection check passes; if it fails, nothing is loaded
										// on this call.
										if ( HMHelper.InternetConnectionIsExist(node.Attributes["Value"].Value) )
										{
											// The "Loaded" Tag tells webBrowserEx_DocumentComplete
											// not to append the local HTML file over the navigated
											// page.
											webBrowserEx.Tag = "Loaded";
											webBrowserEx.Navigate(node.Attributes["Value"].Value);
											webBrowserEx.Update();
											// A remote page was started, so the fallback is
											// skipped.
											return true;
										}
									}
									if ( url == nl.Count ) 
										LoadHTML();
								}
							}
						}
						else 
							LoadHTML();
					}
				}
				catch(Exception )
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Navigates to the unhandled-web-page address when its connection check passes, else to
		/// the local page file under CurrentDir.
		/// </summary>
		private void LoadHTML()
		{
			object unhandled = Preferencer.Instance.GetAttribute(XmlNodes.UnhandledWebPage, XmlAttributes.Value);
			// The unhandled-web-page address is used only when the connection check for it passes.
			// Otherwise the local page under CurrentDir is shown, if that file exists.
			if ( HMHelper.InternetConnectionIsExist(unhandled.ToString()) )
			{
				unhandled = Preferencer.Instance.GetAttribute(XmlNodes.UnhandledWebPage, XmlAttributes.Value);
				// This branch leaves webBrowserEx.Tag as it was, so on completion
				// webBrowserEx_DocumentComplete may append the local file to the page.
				if ( unhandled != null )
					webBrowserEx.Navigate(unhandled.ToString());
			}
			else
			{
				unhandled = Preferencer.Instance.GetAttribute(XmlNodes.LocalWebPage, XmlAttributes.Value);
				if( unhandled != null && File.Exists(Preferencer.CurrentDir + "\\" + unhandled) )
				{
					webBrowserEx.Navigate(Preferencer.CurrentDir + "\\" + unhandled);
					webBrowserEx.Tag = "Loaded";
				}
			}
		}

		/// <summary>
		/// Appends the local HTML file to the loaded document at most once, using webBrowserEx.Tag
		/// as the done flag.
		/// </summary>
		private void webBrowserEx_DocumentComplete(object sender, EventArgs e)
		{
			object localWeb = Preferencer.Instance.GetAttribute(XmlNodes.LocalWebPage, XmlAttributes.Value);
			// The local file is appended only when no load has yet set Tag to "Loaded". After the
			// first successful append, later document completions leave the page alone.
			if ( webBrowserEx.Tag == null &&  localWeb != null && File.Exists(Preferencer.CurrentDir + "\\" + localWeb) )
			{
				try
				{
					using ( StreamReader sr = new StreamReader(Preferencer.CurrentDir + "\\" + localWeb) )
					{
						System.Text.StringBuilder sb = new System.Text.StringBuilder();
						string tmp = string.Empty;
						// ReadLine drops line breaks, so the file's lines are joined into one
						// string before being appended.
						while ( (tmp = sr.ReadLine()) != null )
							sb.Append(tmp);
						webBrowserEx.AppendHTML(sb.ToString());
						webBrowserEx.Tag = "Loaded";
					}
				}
				catch(System.Exception)
				{
				}
			}
		}

		/// <summary>
		/// btn indexes the current Buttons collection, which Localize may have shortened by
		/// removing hidden buttons.
		/// </summary>
		public void SetButtonPush(int btn)
		{
			hmToolBar.Buttons[btn].Pushed = true;
		}

		/// <summary>
		/// For the profile button, only its pushed state changes and no page is shown; any other
		/// button goes through the full click handler.
		/// </summary>
		public void DoToolbarClick(int btn)
		{
			if ( hmToolBar.Buttons[btn].Equals(userProfileBtn) )
			{
				hmToolBar.ResetAllChecking();
				userProfileBtn.Pushed = true;
			}
			else
				hmToolBar_ButtonClick(hmToolBar, new ToolBarButtonClickEventArgs(hmToolBar.Buttons[btn]));
		}

		/// <summary>
		/// Shows a message box owned by this form for a localized node; the string overload below
		/// does the same for literal text.
		/// </summary>
		public DialogResult ShowMessage(XmlNodes node, MessageBoxButtons btns, MessageBoxIcon icons)
		{
			// Any wait dialog is closed first so that it does not sit over the message box.
			foreach(Form f in this.OwnedForms)
				if ( f is WaitDlg )
					f.Close();
			return Bradanor.PrivaVio.Gui.MessageDlg.Show(this, node, btns, icons);
		}

		public DialogResult ShowMessage(string msg, MessageBoxButtons btns, MessageBoxIcon icons)
		{
			foreach(Form f in this.OwnedForms)
				if ( f is WaitDlg )
					f.Close();
			return Bradanor.PrivaVio.Gui.MessageDlg.Show(this, msg, btns, icons);
		}
		
		public void ShowHint(string hint)
		{
		}

		public void HideHint()
		{
		}

		/// <summary>
		/// Runs for every message before dispatch once Load has registered the form. Ctrl+C, V, A,
		/// O and S, Shift+Z, Ctrl and Shift+Insert, Delete and F1 are handled on key-up.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			// Returning true consumes the message so no control receives it. Ctrl key-downs are
			// swallowed only for SkinCombo, which stops combos from reacting to those keys.
			if ( m.Msg == WM_KEYDOWN )
			{
				Control c = Control.FromHandle(m.HWnd);
				if ( (c is SkinCombo) )
					if ( ModifierKeys == Keys.Control )
						return true;
			}
			// Shortcuts act on key-up. The comparisons against ModifierKeys require exactly one
			// modifier, so Ctrl+Shift+Z runs neither undo nor redo.
			if ( m.Msg == WM_KEYUP )
			{
				System.Windows.Forms.Control c; 
				// WParam carries the virtual key code, which matches the Keys values used in the
				// cases.
				switch ( m.WParam.ToInt32() )
				{
					case (int)Keys.C:
						if ( ModifierKeys == Keys.Control )
							copy.PerformClick();
						break;

					case (int)Keys.V:
						if ( ModifierKeys == Keys.Control )
							paste.PerformClick();
						break;
					
					case (int)Keys.Delete:
						c = Control.FromHandle(m.HWnd);
						// Delete is ignored while a text box or print-text control has focus, so
						// typing there does not delete layers. The key-up is consumed either way.
						if ( !(c is TextBox) && !(c is RichTextBoxPrintCtrl) )
							delete.PerformClick();
						// Delete's key-up returns true in both branches, unlike the Ctrl
						// shortcuts, which let the message through.
						return true;

					case (int)Keys.A:
						if ( ModifierKeys == Keys.Control )
							workArea.SelectAllItems();
						break;

					case (int)Keys.Z:
						// Shift+Z redoes and Ctrl+Z undoes; the two checks are exclusive.
						if ( ModifierKeys == Keys.Shift )
							workArea.Redo();
						else if ( ModifierKeys == Keys.Control )
							workArea.Undo();
						break;

					case (int)Keys.O:
						if ( ModifierKeys == Keys.Control )
							projectPage.OpenProject();
						break;

					case (int)Keys.S:
						if ( ModifierKeys == Keys.Control && projectPage.CanSaveProject)
							projectPage.SaveProject();
						break;
					// Ctrl+Insert copies like Ctrl+C; Shift+Insert pastes layers unless a text box
					// has focus, where it is left to the text box.
					case (int)Keys.Insert:
						if ( ModifierKeys == Keys.Control )
							copy.PerformClick();
						else if ( ModifierKeys == Keys.Shift && !(Control.FromHandle(m.HWnd) is TextBoxBase) )
							paste.PerformClick();
						break;
					case (int)Keys.F1:
						// F1 is consumed so that no focused control also handles it.
						ShowHelp();
						return true;
				}
				
			}
			return false;
		}

		/// <summary>
		/// Copies the localizer's description into the first owned ScreenDlg, which is the splash
		/// dialog during Load.
		/// </summary>
		private void localizer_DescriptionChanged(object sender, EventArgs e)
		{
			foreach(Form f in this.OwnedForms)
				if ( f is ScreenDlg )
				{
					(f as ScreenDlg).Description = localizer.Description;
					break;
				}
			// Pumps messages so the splash dialog repaints while loading blocks the UI thread.
			Application.DoEvents();
		}

		/// <summary>
		/// Loads dropped .HPR files as projects and other files as layers, then adds a dropped
		/// bitmap as a layer centred on the drop point.
		/// </summary>
		private void workArea_DragDrop(object sender, DragEventArgs e)
		{
			if( e.Data.GetDataPresent(DataFormats.FileDrop) )
			{
				String[] strings = (String[])e.Data.GetData(DataFormats.FileDrop);
				try
				{
					foreach(string str in strings)
					{
						// Files with the .HPR extension, in any case, load as projects; every
						// other dropped file is added as a layer. The first failure shows an error
						// and skips the remaining files.
						if( Path.GetExtension(str).ToUpper() == ".HPR" ) 
							workArea.LoadProject(str);
						else
							workArea.AddLayer(str, true);
						Application.DoEvents();
					}
				}
				catch(System.Exception exc)
				{
					MessageShower.ShowError(exc.Message);
					return;
				}
			}
			// A drop carrying both file names and a bitmap passes through both branches, because
			// the file branch returns only on an error.
			if (e.Data.GetDataPresent(DataFormats.Bitmap) )
			{
				// A dropped bitmap is allowed under the same availability checks as pasting one.
				if ( !HMHelper.ItemIsAvailable(XmlNodes.AddExternalLayersItem) || !HMHelper.ItemIsAvailable(XmlNodes.ImportLayersItem))
				{
					MessageShower.ShowInformOK(XmlNodes.ExternalLayersNotAvailable);
					return;
				}
				try
				{
					Image bitmap = (Image)e.Data.GetData(DataFormats.Bitmap);
					if ( bitmap != null )
					{
						Layer layer = new Layer(workArea);
						// Unlike paste_Click, only BaseImage is set for a dropped bitmap.
						layer.BaseImage = bitmap.Clone() as Image;
						// The drop point arrives in screen coordinates and is converted to client
						// coordinates before the layer is centred on it.
						Point p = workArea.PointToClient(new Point(e.X, e.Y));
						layer.DisplayRectangle = workArea.FromScreen(new Rectangle(p.X - bitmap.Width / 2, p.Y - bitmap.Height /2,  bitmap.Width, bitmap.Height));
						workArea.AddLayer(layer);
					}
				}
				catch(System.Exception exc)
				{
					MessageShower.ShowError(exc.Message);
				}
			}
		}

		/// <summary>
		/// Shows the copy cursor for bitmaps and files and the no-drop cursor for everything else.
		/// </summary>
		private void workArea_DragEnter(object sender, DragEventArgs e)
		{
			// Only bitmaps and files are accepted. The drop handler relies on this.
			if ( e.Data.GetDataPresent(DataFormats.Bitmap) || e.Data.GetDataPresent(DataFormats.FileDrop) )
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
				e.Effect = DragDropEffects.None;

		}

		/// <summary>
		/// Starts or brings forward the update program named in the preferences; any exception is
		/// swallowed without a message.
		/// </summary>
		private void DoLiveUpdate()
		{
			try
			{
				object obj = Preferencer.Instance.GetAttribute(XmlNodes.LiveUpdateItem, XmlAttributes.Value);
				if ( obj != null )
				{
					string strValue = obj.ToString();
					string[] listValue = strValue.Split(' ');
					if ( listValue.Length == 0 )
						return;
					string curDir = Path.GetDirectoryName(Application.ExecutablePath);
					if ( curDir.EndsWith("\\") )
						curDir = curDir.Substring(0, curDir.Length - 1);
					
					// The first space-separated word of the setting is the program, resolved
					// against the executable folder unless it is rooted. The remaining words
					// become quoted arguments under CurrentDir. For example, "upd.exe a.xml" runs
					// upd.exe with "<CurrentDir>\a.xml" as its argument. Paths containing spaces
					// are split apart by this scheme.
					string url = Path.IsPathRooted(listValue[0]) ? listValue[0] : curDir + "\\" + listValue[0];

					if ( File.Exists(url) )
					{
						// Only one update process is started at a time. If one is already running
						// and has a window, that window is brought forward instead.
						if ( liveUpdateProcess.StartInfo.FileName == string.Empty || liveUpdateProcess.HasExited )
						{
							liveUpdateProcess.StartInfo.FileName = url;
							liveUpdateProcess.StartInfo.Arguments = string.Empty;
							for(int i = 1; i < listValue.Length; i++)
								liveUpdateProcess.StartInfo.Arguments += "\"" + Preferencer.CurrentDir + "\\" + listValue[i] + "\" ";
							liveUpdateProcess.Start();
						}
						else if ( !liveUpdateProcess.HasExited && liveUpdateProcess.MainWindowHandle != IntPtr.Zero )
						{
							Bradanor.PrivaVio.Core.NativeMethods.ShowWindow (liveUpdateProcess.MainWindowHandle, 9);
							Bradanor.PrivaVio.Core.NativeMethods.BringWindowToTop (liveUpdateProcess.MainWindowHandle);
						}
					}
					else
					{
						string msg = string.Format(localizer.GetString(XmlNodes.LiveUpdateFileError), url);
						Bradanor.PrivaVio.Core.MessageShower.ShowWarningOK(msg);
					}
				}
			}
			catch (System.Exception)
			{}
		}

		/// <summary>
		/// Starts or brings forward the help program named by the HelpScreenItem preference; any
		/// exception is swallowed.
		/// </summary>
		private void ShowHelp()
		{
			try
			{
				object obj = Preferencer.Instance.GetAttribute(XmlNodes.HelpScreenItem, XmlAttributes.Value);
				if ( obj != null )
				{
					string strValue = obj.ToString();
					string[] listValue = strValue.Split(' ');
					if ( listValue.Length == 0 )
						return;
					string curDir = Path.GetDirectoryName(Application.ExecutablePath);
					if ( curDir.EndsWith("\\") )
						curDir = curDir.Substring(0, curDir.Length - 1);
					
					// Parses the help setting the same way as DoLiveUpdate: the program first,
					// then quoted arguments under CurrentDir.
					string url = Path.IsPathRooted(listValue[0]) ? listValue[0] : curDir + "\\" + listValue[0];

					if ( File.Exists(url) )
					{
						// Only one help process runs at a time; an open help window is brought
						// forward instead of starting another.
						if ( helpProcess.StartInfo.FileName == string.Empty || helpProcess.HasExited )
						{
							helpProcess.StartInfo.FileName = url;
							helpProcess.StartInfo.Arguments = string.Empty;
							for(int i = 1; i < listValue.Length; i++)
								helpProcess.StartInfo.Arguments += "\"" + Preferencer.CurrentDir + "\\" + listValue[i] + "\" ";
							helpProcess.Start();
						}
						else if ( !helpProcess.HasExited && helpProcess.MainWindowHandle != IntPtr.Zero )
						{
							Bradanor.PrivaVio.Core.NativeMethods.ShowWindow (helpProcess.MainWindowHandle, 9);
							Bradanor.PrivaVio.Core.NativeMethods.BringWindowToTop (helpProcess.MainWindowHandle);
						}
					}
					else
					{
						string msg = string.Format(localizer.GetString(XmlNodes.HelpScreenFileError), url);
						Bradanor.PrivaVio.Core.MessageShower.ShowWarningOK(msg);
					}
				}
			}
			catch (System.Exception)
			{}
		}

		/// <summary>
		/// Deleting a snapshot marks the project modified, so closing will prompt to save.
		/// </summary>
		private void snapShot_SnapShotDeleted(object sender, SnapShotItemEventArgs args)
		{
			workArea.SetModifiedFlag(true);
		}

		/// <summary>
		/// Removes temp.html from CurrentDir and asks any running help or update program to close.
		/// </summary>
		private void PrivaVioWnd_Closed(object sender, EventArgs e)
		{
			string cdir = Preferencer.CurrentDir;
			if( cdir.EndsWith("\\") )
				cdir = cdir.Substring(0, cdir.Length - 1);
			if ( File.Exists(cdir + "\\temp.html") )
				File.Delete(cdir + "\\temp.html");
			
			// Only processes that were started and are still running are asked to close.
			// CloseMainWindow sends a close request and does not wait for the process to exit.
			if ( liveUpdateProcess.StartInfo.FileName != string.Empty && !liveUpdateProcess.HasExited )
			{
				liveUpdateProcess.CloseMainWindow();
			}

			if ( helpProcess.StartInfo.FileName != string.Empty && !helpProcess.HasExited )
			{
				helpProcess.CloseMainWindow();
			}
			// Forces a collection as the window closes, releasing the images and pages it held.
			GC.Collect();
		}

		private void PrivaVioWnd_SizeChanged(object sender, EventArgs e)
		{
			// Any size other than minimized is forced back to the full working area of the primary
			// screen, so the borderless window cannot be resized or maximized differently.
			if ( this.WindowState != FormWindowState.Minimized )
				this.Size = Screen.PrimaryScreen.WorkingArea.Size;
		}

		/// <summary>
		/// Follows the menu item's Enabled, which is only refreshed when the menu pops up;
		/// addToSnapShot_Click still checks HasLayers itself.
		/// </summary>
		private void snapShotBtn_Click(object sender, EventArgs e)
		{
			if( addToSnapShot.Enabled )
				addToSnapShot.PerformClick();
		}

		/// <summary>
		/// Refreshes the tool buttons, scroll bars, undo and redo, and the profile buttons after a
		/// layer is added; LayerRemoved does the same.
		/// </summary>
		private void workArea_LayerAdded(object sender, EventArgs e)
		{
			if ( ToolsManager.Instance.CurrentTool != Bradanor.PrivaVio.Tools.Tool.DEFAULT )
				if ( workArea.Cursor == HMCursors.DefaultCursor )
				{
					// Switching to the default tool and back re-applies the current tool to the
					// work area. This happens when the default cursor is showing while another
					// tool is active.
					Bradanor.PrivaVio.Tools.Tool oldTool = ToolsManager.Instance.CurrentTool;
					ToolsManager.Instance.CurrentTool = Bradanor.PrivaVio.Tools.Tool.DEFAULT;
					ToolsManager.Instance.CurrentTool = oldTool;
				}

			rotateBtn.Enabled = centerBtn.Enabled = moveBtn.Enabled = snapShotBtn.Enabled = zoomBtn.Enabled = layersBtn.Enabled = rotateBtn.Enabled = centerBtn.Enabled = vScrollBar.Enabled = hScrollBar.Enabled = workArea.HasObjects && workArea.Visible;
			// With no objects left, both bars return to the centre position 50.
			if ( !workArea.HasObjects )
			{
				vScrollBar.Position = 50;
				hScrollBar.Position = 50;
			}
			moveBtn.Pushed = ToolsManager.Instance.CurrentTool == Bradanor.PrivaVio.Tools.Tool.DEFAULT;
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
			userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
			hmToolBar.Invalidate();
		}

		/// <summary>
		/// Toggles between zoom and the default tool; toolsManager_ToolChanged then updates the
		/// pushed buttons.
		/// </summary>
		private void zoomBtn_Click(object sender, EventArgs e)
		{
			ToolsManager.Instance.CurrentTool = ToolsManager.Instance.CurrentTool == Bradanor.PrivaVio.Tools.Tool.ZOOM ? Bradanor.PrivaVio.Tools.Tool.DEFAULT : Bradanor.PrivaVio.Tools.Tool.ZOOM;
		}

		/// <summary>
		/// Centres every item in the view in one step.
		/// </summary>
		private void centerBtn_Click(object sender, EventArgs e)
		{
			workArea.CenterItems();
		}

		/// <summary>
		/// Selecting the default tool unpushes zoom and rotate through toolsManager_ToolChanged.
		/// </summary>
		private void moveBtn_Click(object sender, EventArgs e)
		{
			ToolsManager.Instance.CurrentTool = Bradanor.PrivaVio.Tools.Tool.DEFAULT;
		}

		/// <summary>
		/// Toggles rotate; choosing it opens the rotate dialog through toolsManager_ToolChanged.
		/// </summary>
		private void rotateBtn_Click(object sender, EventArgs e)
		{
			ToolsManager.Instance.CurrentTool = ToolsManager.Instance.CurrentTool == Bradanor.PrivaVio.Tools.Tool.ROTATE ? Bradanor.PrivaVio.Tools.Tool.DEFAULT : Bradanor.PrivaVio.Tools.Tool.ROTATE;
		}

		/// <summary>
		/// Unsubscribes from the closed rotate dialog and brings the main window forward.
		/// </summary>
		private void rotateDlg_Closed(object sender, System.EventArgs e)
		{
			(sender as Bradanor.PrivaVio.Tools.RotateDlg).Closed -= new System.EventHandler(rotateDlg_Closed);
			Activate();
			BringToFront();
		}


		/// <summary>
		/// Pushes exactly one of zoom, rotate and hand to match the new tool and opens the rotate
		/// dialog when rotate is chosen.
		/// </summary>
		private void toolsManager_ToolChanged(object sender, ToolChangedEventArgs args)
		{
			zoomBtn.Pushed = args.Tool == Bradanor.PrivaVio.Tools.Tool.ZOOM;
			rotateBtn.Pushed = args.Tool == Bradanor.PrivaVio.Tools.Tool.ROTATE;
			moveBtn.Pushed = args.Tool == Bradanor.PrivaVio.Tools.Tool.DEFAULT;
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
			if ( rotateBtn.Pushed )
			{
				// Only one rotate dialog is shown; an existing one is brought to the front instead
				// of creating a new one.
				foreach(Form form in OwnedForms)
					if ( form is Bradanor.PrivaVio.Tools.RotateDlg )
					{
						form.BringToFront();
						return;
					}
				Bradanor.PrivaVio.Tools.RotateDlg dlg = new Bradanor.PrivaVio.Tools.RotateDlg();
				dlg.Owner = this;
				dlg.Closed += new System.EventHandler(rotateDlg_Closed);
				// Placed at the bottom-right of the view, the same corner as the layer manager.
				dlg.Location = new Point(workArea.Parent.Right - dlg.Width, workArea.Parent.Bottom - dlg.Height);
				dlg.Localize(Localizer.Instance);
				dlg.Show();
			}
			
		}

		/// <summary>
		/// Unsubscribes from the closed layer manager and brings the main window forward.
		/// </summary>
		private void layManDlg_Closed(object sender, System.EventArgs e)
		{
			ItemsManagerDlg ilDlg = sender as ItemsManagerDlg;
			ilDlg.Closed -= new System.EventHandler(layManDlg_Closed);
			Activate();
			BringToFront();
		}
		
		/// <summary>
		/// Shows a thumbnail of the selected file in the open dialog's preview pane; an image that
		/// fails to load clears the preview.
		/// </summary>
		private void openDlg_SelectionChanged(object sender, EventArgs e)
		{
			PreviewPane pp = openDlg.RightControl as PreviewPane;
			if( openDlg.FileName.Trim() != "" && pp != null )
			{
				try
				{
					// The thumbnail is resampled to the pane's size.
					Image img = DrawHelper.GetResampleThumb(HMImageLoader.ImageFromFile(openDlg.FileName), pp.Size);
					pp.pictureBox.Image = img;
				}
				catch(Exception )
				{
					pp.pictureBox.Image = null;
				}
			}
		}

		/// <summary>
		/// Hides the snapshot checkbox and size label of the preview pane when the open dialog
		/// starts.
		/// </summary>
		private void openDlg_InitDone(object sender, EventArgs e)
		{
			ExFileDialog dialog = sender as ExFileDialog;
			PreviewPane pp = dialog.RightControl as PreviewPane;
			if( pp == null )
				return;
			pp.ShowSnapshotCheckbox(false);
			pp.ShowSizeLabel(false);
		}

		/// <summary>
		/// Shows a wait dialog while faces are parsed; workArea_FaceParsingEnd closes it.
		/// </summary>
		private void workArea_FaceParsing(object sender, EventArgs e)
		{
			// The dialog is owned by this form so that workArea_FaceParsingEnd can find it in
			// OwnedForms.
			WaitDlg  dlg = new WaitDlg();
			dlg.Owner = this;
			dlg.InfoText = Localizer.Instance.GetString(XmlNodes.FaceParsingWait);
			dlg.Show();
			Application.DoEvents();
			userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
			hmToolBar.Invalidate();
		}

		/// <summary>
		/// Closes the last owned WaitDlg found and refreshes the profile, groups and tools buttons
		/// from the new contour state.
		/// </summary>
		private void workArea_FaceParsingEnd(object sender, EventArgs e)
		{
			Form dlg = null;
			foreach(Form f in this.OwnedForms)
				if ( f is WaitDlg )
					dlg = f;
			if( dlg != null )
				dlg.Close();
			userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
			hmToolBar.Invalidate();
		}

		/// <summary>
		/// The work area's mark-face request opens the marker page through NextActivePage.
		/// </summary>
		private void workArea_MarkFace(object sender, EventArgs e)
		{
			DoMarker();
		}

		/// <summary>
		/// Same return logic as printPanel_CloseWizard: the previously shown panel index selects
		/// the toolbar button to click.
		/// </summary>
		private void markerPanel_CloseWizard(object sender, EventArgs e)
		{
			int index = 0;
			if ( animationPanel.PrevShowedPanel != -1 )
				index = animationPanel.PrevShowedPanel;
			if ( index < hmToolBar.Buttons.Count )
			{
				ToolBarButtonClickEventArgs args = new ToolBarButtonClickEventArgs(hmToolBar.Buttons[index]);
				hmToolBar_ButtonClick(hmToolBar, args);
			}
		}

		/// <summary>
		/// Undo and redo follow the history each time the work area records an undo step or changes
		/// its active layer.
		/// </summary>
		private void workArea_AddUndoEvent(object sender, EventArgs args)
		{
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}

		private void workArea_ActiveLayerChanged(object sender, EventArgs args)
		{
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
		}

		/// <summary>
		/// The toolbar undo and redo buttons call the same methods as the Ctrl+Z and Shift+Z
		/// shortcuts.
		/// </summary>
		private void undoBtn_Click(object sender, EventArgs e)
		{
			workArea.Undo();
		}

		private void redoBtn_Click(object sender, EventArgs e)
		{
			workArea.Redo();
		}

		#region IWizardSheet implementation
		/// <summary>
		/// Shows the page at NextActivePage, animated when the options page asks for it, then sets
		/// Back and Next and removes outline items.
		/// </summary>
		private void OnNextActivePageChanged()
		{
			// Out-of-range indexes are ignored without any message. The stored value still
			// changes, so a later assignment of a valid index will trigger the switch.
			if ( NextActivePage < 0 || NextActivePage >= animationPanel.Controls.Count )
				return;
			if( OptionsPanel.Instance.GradientSwitchFlag )
				animationPanel.ShowAndAnimate(NextActivePage);
			else 
				animationPanel.Show(NextActivePage);
			
			// With 11 pages, index 0 disables Back and index 10 disables Next.
			backBtn.Enabled = NextActivePage > 0;
			nextBtn.Enabled = NextActivePage < animationPanel.Controls.Count - 1;
			workArea.RemoveItems(typeof(Outline));
		}

		/// <summary>
		/// Returns the first visible page in animationPanel's order, or null when all are hidden.
		/// </summary>
		private Control GetVisiblePage()
		{
			foreach(Control c in animationPanel.Controls)
				if ( c.Visible )
					return c;
			return null;
		}

		/// <summary>
		/// Lets the visible page handle Next, then either steps to the following page or keeps the
		/// page's own choice.
		/// </summary>
		private void nextBtn_Click(object sender, EventArgs e)
		{
			if( DesignMode )
				return;

			// Uses the static WorkArea.Instance to restore the skinned background if it has been
			// cleared.
			WorkArea wa = WorkArea.Instance;
			Form mainForm = this.FindForm();
			if ( mainForm != null && wa.BackgroundImage == null )
			{
				wa.SplashScreen = null;
				wa.BackgroundImage = Localizer.Instance.GetImage(XmlNodes.WorkingArea, XmlAttributes.NormalSkin);
			}
			Control cx = GetVisiblePage();
			if ( cx == null )
				return;
			if ( cx is IWizardPage )
			{
				IWizardPage ia = cx as IWizardPage;
				// A return value of -1 from the page vetoes leaving it.
				int temp = ia.OnWizardNext(this);
				if ( temp == -1 )
					return;
			}
			// For example, with page 2 visible and its OnWizardNext leaving NextActivePage at 2,
			// the setter moves to page 3.
			int index = animationPanel.Controls.IndexOf(cx);
			// When the page's OnWizardNext left NextActivePage on the current index, the wizard
			// advances one page; the setter does the switching and the button states. If the page
			// already chose a different target, that choice stands and only the buttons are
			// refreshed.
			if ( Math.Abs(NextActivePage - index) == 0 )
			{
				NextActivePage = index + 1;
				return;
			}
			backBtn.Enabled = NextActivePage > 0;
			nextBtn.Enabled = NextActivePage < animationPanel.Controls.Count - 1;
		}

		/// <summary>
		/// Lets the visible page handle Back, then either steps to the previous page or keeps the
		/// page's own choice.
		/// </summary>
		private void backBtn_Click(object sender, EventArgs e)
		{
			Control cx = GetVisiblePage();
			if ( cx == null )
				return;
			int index = animationPanel.Controls.IndexOf(cx);
			if ( cx is IWizardPage )
			{
				IWizardPage ia = cx as IWizardPage;
				int temp = ia.OnWizardBack(this);
				if ( temp == -1 )
					return;
			}
			// Mirrors nextBtn_Click: the wizard steps back one page only when the page itself did
			// not redirect.
			if ( Math.Abs(NextActivePage - index ) == 0 )
			{
				NextActivePage = index - 1;
				return;
			}
			backBtn.Enabled = NextActivePage > 0;
			// After a step back there is always a following page, so Next is enabled.
			nextBtn.Enabled = true;
		}

		#endregion
		/// <summary>
		/// Reads and writes the Back button's Enabled state directly, without switching pages.
		/// </summary>
		public bool AllowBack
		{
			get
			{
				return backBtn.Enabled;
			}
			set
			{
				backBtn.Enabled = value;
			}
		}

		/// <summary>
		/// Reads and writes the Next button's Enabled state directly.
		/// </summary>
		public bool AllowNext
		{
			get{ return nextBtn.Enabled; }
			set{ nextBtn.Enabled = value; }
		}

		/// <summary>
		/// Index into animationPanel.Controls for the page to show; pages and the toolbar set it to
		/// move the wizard.
		/// </summary>
		public int NextActivePage
		{
			
			set
			{
				// Assigning the current value is a no-op. Page switching only happens when the
				// index really changes, so re-requesting the visible page does not animate it
				// again.
				if ( m_nNextActivePage != value )
				{
					m_nNextActivePage = value;
					OnNextActivePageChanged();
				}
			}
			get
			{
				return m_nNextActivePage;
			}
		}

		/// <summary>
		/// The list filled in IniPanels; callers get this same instance.
		/// </summary>
		public ArrayList Pages
		{
			get
			{
				return m_pagesCollection;
			}
		}

		/// <summary>
		/// Records where the wizard returns after leaving the page returnFrom.
		/// </summary>
		public void SetReturnEntry(Bradanor.PrivaVio.Core.Panels returnTo, Bradanor.PrivaVio.Core.Panels returnFrom)
		{
			// Keyed by the page being returned from. A second call for the same page replaces its
			// target.
			if ( m_returnEntries.Contains(returnFrom) )
				m_returnEntries[returnFrom] = returnTo;
			else
				m_returnEntries.Add(returnFrom, returnTo);
		}
		
		/// <summary>
		/// Returns the live table, so changes made through it affect later returns.
		/// </summary>
		public System.Collections.Hashtable EntryPoints
		{
			get
			{
				return m_returnEntries;
			}
		}
		/// <summary>
		/// Starts at 0, so a first assignment of 0 does nothing; the project page is visible from
		/// IniPanels instead.
		/// </summary>
		private int m_nNextActivePage;

		/// <summary>
		/// A replaced base layer can change the contour state, so the profile, groups and tools
		/// buttons are re-evaluated.
		/// </summary>
		private void workArea_BaseLayerReplaced(object sender, EventArgs e)
		{
			userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
			hmToolBar.Invalidate();
		}

		/// <summary>
		/// Chooses the first central view once the form has finished fading in.
		/// </summary>
		private void PrivaVioWnd_AnimationComplete(object sender, EventArgs e)
		{
			// The fade-in ends after PrivaVioWnd_Load: a project or part opened from the command
			// line stays in view; an empty work area gives way to the start page.
			SwitchView(workArea.HasObjects ? 0 : 3);
			if ( Visible )
				webBrowserEx.Invalidate(true);
		}

		/// <summary>
		/// Repaints the whole form and its children each time the window is activated.
		/// </summary>
		private void PrivaVioWnd_Activated(object sender, EventArgs e)
		{
			Invalidate(true);
		}

		/// <summary>
		/// Tells each wizard page when animationPanel makes it the active panel, passing this form
		/// as the sheet.
		/// </summary>
		private void animationPanel_PanelActivated(object sender, System.Windows.Forms.ControlEventArgs e)
		{
			if ( e.Control is IWizardPage )
			{
				(e.Control as IWizardPage).OnPageSetActive(this);
			}
		}

		/// <summary>
		/// Mirrors workArea_LayerAdded, so the tool cursor, buttons and scroll bars follow the work
		/// area after a removal.
		/// </summary>
		private void workArea_LayerRemoved(object sender, EventArgs e)
		{
			if ( ToolsManager.Instance.CurrentTool != Bradanor.PrivaVio.Tools.Tool.DEFAULT )
				if ( workArea.Cursor == HMCursors.DefaultCursor )
				{
					Bradanor.PrivaVio.Tools.Tool oldTool = ToolsManager.Instance.CurrentTool;
					ToolsManager.Instance.CurrentTool = Bradanor.PrivaVio.Tools.Tool.DEFAULT;
					ToolsManager.Instance.CurrentTool = oldTool;
				}

			rotateBtn.Enabled = centerBtn.Enabled = moveBtn.Enabled = snapShotBtn.Enabled = zoomBtn.Enabled = layersBtn.Enabled = rotateBtn.Enabled = centerBtn.Enabled = vScrollBar.Enabled = hScrollBar.Enabled = workArea.HasObjects && workArea.Visible;
			if ( !workArea.HasObjects )
			{
				vScrollBar.Position = 50;
				hScrollBar.Position = 50;
			}
			moveBtn.Pushed = ToolsManager.Instance.CurrentTool == Bradanor.PrivaVio.Tools.Tool.DEFAULT;
			undoBtn.Enabled = workArea.CanUndo;
			redoBtn.Enabled = workArea.CanRedo;
			userProfileBtn.Enabled =  groupsBtn.Enabled =  toolsBtn.Enabled = workArea.ContoursAligned;
			hmToolBar.Invalidate();
		}

		/// <summary>
		/// The scroll bars follow the work area's visibility, so only views 0 and 1 show them.
		/// </summary>
		private void workArea_VisibleChanged(object sender, EventArgs e)
		{
			// Guarded because VisibleChanged can still fire while the form's controls are being
			// disposed.
			if( !vScrollBar.IsDisposed )
				vScrollBar.Visible = workArea.Visible;
			if( !hScrollBar.IsDisposed )
				hScrollBar.Visible = workArea.Visible;
		}
	}
}
