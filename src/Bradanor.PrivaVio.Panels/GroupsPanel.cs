/*
 * A Windows Forms panel that ties a shared work area to hair, make-up, accessory and style
 * thumbnail tabs, with colour combos and make-up sliders. The public constructor first decides the
 * trial state from a stored activation code, then builds the controls and passes that state to the
 * make-up sliders. It then subscribes to the work area's layer, undo, project and hair-style
 * events so the panel can follow changes made elsewhere. Every constructor stores itself in the
 * static Instance field, so other code reaches the panel through that field.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Panels
{
	public partial class GroupsPanel : TransparentControl, ILocalizable, IWizardPage
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		private Color m_startColor, m_endColor;
		private System.Windows.Forms.ImageList normalImageList;
		private System.Windows.Forms.ImageList downImageList;
		private Bradanor.PrivaVio.Core.WorkArea workArea;
		private System.Windows.Forms.ImageList activeImageList;
		/// <summary>
		/// Starts empty and is created together with the panel.
		/// </summary>
		private Hashtable filtersShowed = new Hashtable();
		public bool sdaf;
		private CustomTabControl tabCtrl;
		public ThumbView thumbView;
		public ThumbView stylesView;
		public ThumbView accessView;
		private Bradanor.PrivaVio.Gui.GroupsView stylesCategoryView;
		private System.Windows.Forms.ToolTip toolTips;
		private Bradanor.PrivaVio.Gui.CustomTabPage hairPage;
		private Bradanor.PrivaVio.Gui.CustomTabPage makeupPage;
		private Bradanor.PrivaVio.Gui.CustomTabPage accessoriesPage;
		private Bradanor.PrivaVio.Gui.CustomTabPage hairStylePage;
		private Bradanor.PrivaVio.Gui.SkinLabel hairsLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel makeupLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel accessLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel stylesLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel hairsLabelHeader;
		private Bradanor.PrivaVio.Gui.SkinLabel makeupLabelHeader;
		private Bradanor.PrivaVio.Gui.SkinLabel accessLabelHeader;
		private Bradanor.PrivaVio.Gui.SkinLabel stylesLabelHeader;
		/// <summary>
		/// Hides a base member of the same name. Each constructor overwrites it, so it refers to
		/// the panel built most recently.
		/// </summary>
		public new static GroupsPanel Instance;
		private ArrayList m_buttonList = new ArrayList();
		/// <summary>
		/// Separate flags for the hair, accessory and style thumbnail views, held per view rather
		/// than as one shared flag.
		/// </summary>
		private bool m_hairTumbNeedsReload;
		private bool m_accesTumbNeedsReload;
		private bool m_styleTumbNeedsReload;
		private GroupType m_eCurrentGroup;
		private int m_eCurrentCategory;
		private Bradanor.PrivaVio.Gui.SkinCombo hairPaletteCombo;
		private Bradanor.PrivaVio.Gui.SkinCombo hairColorCombo;
		private Bradanor.PrivaVio.Gui.SkinLabel hairPaletteLabel;
		private Bradanor.PrivaVio.Gui.SkinLabel hairColorLabel;
		private System.Windows.Forms.ImageList colorList;
		private TransparentControl makeupContainer;
		private Bradanor.PrivaVio.Makeups.EyelashesSlider eyelashesSlider;
		private Bradanor.PrivaVio.Makeups.EyelinesSlider eyelinesSlider;
		private ExOpenFileDialog openDlg;
		private ZoneSelector regionsBtn3;
		private ZoneSelector regionsBtn2;
		private ZoneSelector regionsBtn1;
		private Bradanor.PrivaVio.Makeups.SkinRenderSlider skinRenderSlider;
		private Bradanor.PrivaVio.Makeups.LipsSlider lipsSlider;
		private Bradanor.PrivaVio.Makeups.EyeshadeSlider eyeshadeSlider;
		private Bradanor.PrivaVio.Makeups.EyebrowSlider eyebrowSlider;
		private Bradanor.PrivaVio.Makeups.RougeSlider rougeSlider;
		private Bradanor.PrivaVio.Makeups.LipsOutlineSlider lipsOutlineSlider;
		/// <summary>
		/// Starts at -1 and is kept in step with thumbView through SetGetNowFilterValue.
		/// </summary>
		public int m_NowFilterValue = -1;
		private string m_ValueForStyleFilterName = string.Empty;
		private SkinButton femaleHairBtn;
		private SkinButton childHairBtn;
		private SkinButton maleHairBtn;
		private SkinButton saveAsStyleBtn;
		private SkinButton removeHairColorBtn;
		private SkinButton saveAsPartBtn;
		private SkinButton accessoriesBtn;
		private SkinButton applyFilterHairBtn;
		private SkinButton saveAsPartBtn2;
		private SkinButton lensBtn;
		private SkinButton applyFilterStylesBtn;
		private SkinButton colorTuneBtn;
		private SkinButton hatsBtn;
		private SkinButton glassesBtn;
		private SkinButton eyeBrowBtn;
		private SkinButton eyeShadeBtn;
		private SkinButton eyeLineBtn;
		private SkinButton eyeLashBtn;
		private SkinButton lipsOutlineBtn;
		private SkinButton accesFilterBtn;
		private SkinButton lipsBtn;
		private SkinButton skinBtn;
		private SkinButton rougeBtn;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Colour-type filter values for the hair and style views, both starting at 0.
		/// </summary>
		private long filterHairsColorType = 0;
		private long filterStylesColorType = 0;
		/// <summary>
		/// False unless the constructor with the isTrial argument sets it, so the designer
		/// constructor always leaves it false.
		/// </summary>
		private bool isTrialVersion = false; 

		#endregion Fields

		#region Constructors
		/// <summary>
		/// Native test from HMCode.dll. IsActivated treats a non-zero result as a valid code.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("HMCode.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
		static extern UInt32 LicenseTest(UInt32 dwCode);

		/// <summary>
		/// The main window's constructor: the panel lists only the demo rows unless the activation
		/// code that the activation dialog stores (ActCode) passes the licence library's test.
		/// </summary>
		public GroupsPanel(WorkArea workArea) : this(workArea, !IsActivated())
		{
		}

		/// <summary>
		/// No stored code, or no licence library to test it (DllNotFoundException), is not activated.
		/// </summary>
		private static bool IsActivated()
		{
			// With no ActCode value, the method returns false at once, before the library is
			// called.
			try
			{
				object actCode = Application.UserAppDataRegistry.GetValue("ActCode");
				// The stored value is converted to an unsigned 32-bit code. Only a non-zero result
				// from LicenseTest counts as activated.
				return actCode != null && LicenseTest(Convert.ToUInt32(actCode)) != 0;
			}
			catch (DllNotFoundException)
			{
				// If HMCode.dll is missing, the panel starts in trial mode and construction goes
				// on.
				return false;
			}
		}

		/// <summary>
		/// InitializeComponent must run first, because the later steps use controls it creates.
		/// MakeupSlider.isTrialVersion is static and shared, so the panel built last decides the
		/// trial state for every slider.
		/// </summary>
		public GroupsPanel(WorkArea workArea, bool isTrial)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			isTrialVersion = isTrial;
			// The make-up panels' colour lists follow the same trial state.
			Bradanor.PrivaVio.Makeups.MakeupSlider.isTrialVersion = isTrial;
			ResizeRedraw = true;

			this.workArea = workArea;
			m_eCurrentGroup = GroupType.Unknown;

			// Subscribes to gender changes on the shared UPUserName instance.
			UPUserName.Instance.GenderChanged += new EventHandler(Instance_GenderChanged);

			this.workArea.LayerAdded += new EventHandler(workArea_LayerAdded);
			// Layer removal and work-area visibility changes reuse the LayerAdded handler, so all
			// three events run one refresh path.
			this.workArea.LayerRemoved += new EventHandler(workArea_LayerAdded);
			((Control)this.workArea).VisibleChanged += new EventHandler(workArea_LayerAdded);
			this.workArea.HarStyleLoading += new System.EventHandler(workArea_HarStyleLoading);
			this.workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(workArea_ActiveLayerChanged);
			this.workArea.UndoRedo += new EventHandler(workArea_UndoRedo);
			this.workArea.NewProjectCreated += new EventHandler(workArea_NewProjectCreated);
			this.workArea.ProjectLoaded += new EventHandler(workArea_ProjectLoaded);
			// Instance is set only after all subscriptions are in place.
			Instance = this;
		}

		/// <summary>
		/// Designer constructor. It leaves workArea null and subscribes to no events, so the panel
		/// gets no work-area updates.
		/// </summary>
		public GroupsPanel()
		{
			InitializeComponent();
			ResizeRedraw = true;
			m_eCurrentGroup = GroupType.Unknown;
			Instance = this;
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Recomputed on every read through HMHelper and not cached.
		/// </summary>
		public bool ShowEmptyColors
		{
			get
			{
				return HMHelper.ItemIsAvailable(XmlNodes.JAES);
			}
		}


		/// <summary>
		/// The setter repaints only when the colour actually changes, so setting the same value
		/// twice causes no redraw. EndColor works the same way.
		/// </summary>
		public Color StartColor
		{
			get { return m_startColor; }
			set
			{
				if(value != m_startColor)
				{
					m_startColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The setter also copies the value into thumbView, so thumbView must already exist, which
		/// InitializeComponent provides.
		/// </summary>
		public int SetGetNowFilterValue
		{
			get { return m_NowFilterValue; }
			set
			{
				m_NowFilterValue = value;
				thumbView.SetGroupPanelNowFilter = m_NowFilterValue;
			}
		}

		public Color EndColor
		{
			get { return m_endColor; }
			set
			{
				if(value != m_endColor)
				{
					m_endColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Read-only here and GroupType.Unknown right after construction.
		/// </summary>
		public GroupType CurrentGroup
		{
			get { return m_eCurrentGroup; }
		}

		public int CurrentCategory
		{
			get { return m_eCurrentCategory; }
			set { m_eCurrentCategory = value; }
		}


		#endregion Properties
	
		#region Methods

		/// <summary>
		/// The components container is disposed only when disposing is true. The base Dispose runs
		/// in both cases.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Methods
	}
}
