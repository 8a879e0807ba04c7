/*
 * Hosts wizard pages inside an animation panel and steps through them with Back, Next and Close
 * buttons. Each page is a child control of that panel, and its position in the panel's control
 * collection is its page number. Setting NextActivePage (animated) or calling SetActivePage (not
 * animated) tells the page it is active, shows it, and recomputes the button states and the Close
 * caption. Back and Next first ask the visible page. A page that returns -1 from OnWizardNext
 * cancels the move. Close hides the control and raises CloseWizard.
 */
namespace Bradanor.PrivaVio.Panels;

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

public class Wiz3DSheet : UserControl, ILocalizable, IWizardSheet
{
	#region Designer Code

	private GradientPanel wizardPanel;
	private GradientPanel gradientPanel;
	private AnimationPanel wizAnimationPanel;
	private SkinButton closeBtn;
	private SkinButton nextBtn;
	private SkinButton backBtn;

	/// <summary>
	/// Index of the page to show in wizAnimationPanel.Controls; it starts at 0 and RemoveAllPages
	/// resets it to 0.
	/// </summary>
	private int m_nNextActivePage;
	private ArrayList m_arrPages;

	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private Container components = null;

	public Wiz3DSheet()
	{
		InitializeComponent();
		m_nNextActivePage = 0;
		m_arrPages = [];
		// Double buffering with user painting draws each frame off screen, which keeps the
		// gradient panels from flickering.
		SetStyle(ControlStyles.DoubleBuffer |
			ControlStyles.AllPaintingInWmPaint |
			ControlStyles.UserPaint, true);
		UpdateStyles();
	}

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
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
		ResourceManager resources = new ResourceManager(typeof(Wiz3DSheet));
		wizardPanel = new GradientPanel();
		gradientPanel = new GradientPanel();
		wizAnimationPanel = new AnimationPanel();
		closeBtn = new SkinButton();
		nextBtn = new SkinButton();
		backBtn = new SkinButton();
		wizardPanel.SuspendLayout();
		gradientPanel.SuspendLayout();
		SuspendLayout();
		// 
		// wizardPanel
		// 
		wizardPanel.Caption = null;
		wizardPanel.Controls.Add(gradientPanel);
		wizardPanel.Controls.Add(closeBtn);
		wizardPanel.Controls.Add(nextBtn);
		wizardPanel.Controls.Add(backBtn);
		wizardPanel.CornerRadius = 10;
		wizardPanel.Dock = DockStyle.Fill;
		wizardPanel.EndColor = Color.FromArgb((int)(((byte)(172))), (int)(((byte)(224))), (int)(((byte)(241))));
		wizardPanel.GradientMode = LinearGradientMode.Horizontal;
		wizardPanel.HorizontalScroll = false;
		wizardPanel.InnerShadow = false;
		wizardPanel.Location = new Point(0, 0);
		wizardPanel.Name = "wizardPanel";
		wizardPanel.ShadowAnchors = AnchorStyles.None;
		wizardPanel.ShadowStyle = ShadowStyle.Wide;
		wizardPanel.ShowShadow = true;
		wizardPanel.Size = new Size(208, 256);
		wizardPanel.StartColor = Color.FromArgb((int)(((byte)(172))), (int)(((byte)(224))), (int)(((byte)(241))));
		wizardPanel.TabIndex = 8;
		wizardPanel.VerticalScroll = false;
		// 
		// gradientPanel
		// 
		gradientPanel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		gradientPanel.Caption = null;
		gradientPanel.Controls.Add(wizAnimationPanel);
		gradientPanel.CornerRadius = 10;
		gradientPanel.EndColor = Color.FromArgb((int)(((byte)(172))), (int)(((byte)(224))), (int)(((byte)(241))));
		gradientPanel.GradientMode = LinearGradientMode.Horizontal;
		gradientPanel.HorizontalScroll = false;
		gradientPanel.InnerShadow = false;
		gradientPanel.Location = new Point(8, 8);
		gradientPanel.Name = "gradientPanel";
		gradientPanel.ShadowAnchors = AnchorStyles.None;
		gradientPanel.ShadowStyle = ShadowStyle.Wide;
		gradientPanel.ShowShadow = true;
		gradientPanel.Size = new Size(193, 175);
		gradientPanel.StartColor = Color.FromArgb((int)(((byte)(172))), (int)(((byte)(224))), (int)(((byte)(241))));
		gradientPanel.TabIndex = 7;
		gradientPanel.VerticalScroll = false;
		// 
		// wizAnimationPanel
		// 
		wizAnimationPanel.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
		wizAnimationPanel.BackColor = Color.FromArgb((int)(((byte)(172))), (int)(((byte)(224))), (int)(((byte)(241))));
		wizAnimationPanel.Location = new Point(4, 4);
		wizAnimationPanel.Name = "wizAnimationPanel";
		wizAnimationPanel.Size = new Size(185, 167);
		wizAnimationPanel.TabIndex = 8;
		// 
		// closeBtn
		// 
		closeBtn.Anchor = AnchorStyles.Bottom;
		closeBtn.Cursor = Cursors.Hand;
		closeBtn.Font = new Font("Tahoma", 8F, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
		closeBtn.ForeColor = Color.FromArgb((int)(((byte)(200))), (int)(((byte)(91))), (int)(((byte)(178))));
		closeBtn.Location = new Point(8, 223);
		closeBtn.LockResize = false;
		closeBtn.Name = "closeBtn";
		closeBtn.NormalSkin = (Image)resources.GetObject("closeBtn.NormalSkin");
		closeBtn.ShowShadow = false;
		closeBtn.Size = new Size(192, 24);
		closeBtn.TabIndex = 6;
		closeBtn.Text = "Close";
		closeBtn.TransparentColor = Color.FromArgb((int)(((byte)(0))), (int)(((byte)(0))), (int)(((byte)(0))), (int)(((byte)(0))));
		closeBtn.Click += closeBtn_Click;
		// 
		// nextBtn
		// 
		nextBtn.Anchor = AnchorStyles.Bottom;
		nextBtn.Cursor = Cursors.Hand;
		nextBtn.Font = new Font("Tahoma", 8F, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
		nextBtn.ForeColor = Color.FromArgb((int)(((byte)(200))), (int)(((byte)(91))), (int)(((byte)(178))));
		nextBtn.Location = new Point(103, 191);
		nextBtn.LockResize = false;
		nextBtn.Name = "nextBtn";
		nextBtn.NormalSkin = (Image)resources.GetObject("nextBtn.NormalSkin");
		nextBtn.ShowShadow = false;
		nextBtn.Size = new Size(97, 24);
		nextBtn.TabIndex = 5;
		nextBtn.Text = "Next";
		nextBtn.TransparentColor = Color.FromArgb((int)(((byte)(0))), (int)(((byte)(0))), (int)(((byte)(0))), (int)(((byte)(0))));
		nextBtn.Click += nextBtn_Click;
		// 
		// backBtn
		// 
		backBtn.Anchor = AnchorStyles.Bottom;
		backBtn.Cursor = Cursors.Hand;
		backBtn.Enabled = false;
		backBtn.Font = new Font("Tahoma", 8F, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
		backBtn.ForeColor = Color.FromArgb((int)(((byte)(200))), (int)(((byte)(91))), (int)(((byte)(178))));
		backBtn.Location = new Point(6, 191);
		backBtn.LockResize = false;
		backBtn.Name = "backBtn";
		backBtn.NormalSkin = (Image)resources.GetObject("backBtn.NormalSkin");
		backBtn.ShowShadow = false;
		backBtn.Size = new Size(97, 24);
		backBtn.TabIndex = 4;
		backBtn.Text = "Back";
		backBtn.TextAlign = ContentAlignment.BottomRight;
		backBtn.TransparentColor = Color.FromArgb((int)(((byte)(0))), (int)(((byte)(0))), (int)(((byte)(0))), (int)(((byte)(0))));
		backBtn.Click += backBtn_Click;
		// 
		// Wiz3DSheet
		// 
		Controls.Add(wizardPanel);
		Name = "Wiz3DSheet";
		Size = new Size(208, 256);
		VisibleChanged += Wiz3DSheet_VisibleChanged;
		Load += Wiz3DSheet_Load;
		wizardPanel.ResumeLayout(false);
		gradientPanel.ResumeLayout(false);
		ResumeLayout(false);
	}
	#endregion
	#endregion Designer Code

	#region ILocalizable Members

	public void Localize(Localizer localizer)
	{
		try
		{
			// With a null localizer the buttons keep their designer skins and captions.
			if (localizer == null)
			{
				return;
			}

			// Each button takes three skin images (normal, active, pressed) and its caption from
			// the localizer, keyed by that button's node.
			backBtn.NormalSkin = localizer.GetImage(XmlNodes.backBtn, XmlAttributes.normal);
			backBtn.ActiveSkin = localizer.GetImage(XmlNodes.backBtn, XmlAttributes.active);
			backBtn.PressedSkin = localizer.GetImage(XmlNodes.backBtn, XmlAttributes.pressed);
			backBtn.Text = localizer.GetString(XmlNodes.backBtn);

			nextBtn.NormalSkin = localizer.GetImage(XmlNodes.nextBtn, XmlAttributes.normal);
			nextBtn.ActiveSkin = localizer.GetImage(XmlNodes.nextBtn, XmlAttributes.active);
			nextBtn.PressedSkin = localizer.GetImage(XmlNodes.nextBtn, XmlAttributes.pressed);
			nextBtn.Text = localizer.GetString(XmlNodes.nextBtn);

			closeBtn.NormalSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.normal);
			closeBtn.ActiveSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.active);
			closeBtn.PressedSkin = localizer.GetImage(XmlNodes.closeBtn, XmlAttributes.pressed);
			closeBtn.Text = localizer.GetString(XmlNodes.closeBtn);
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}
	#endregion

	#region IWizardSheet Members

	[Browsable(false)]
	public int NextActivePage
	{
		get
		{
			return m_nNextActivePage;
		}
		set
		{
			// Only a real change activates a page; assigning the current index again does not
			// re-run OnPageSetActive.
			if (m_nNextActivePage != value)
			{
				m_nNextActivePage = value;
				OnNextActivePageChanged(true);
			}
		}
	}
	[Browsable(false)]
	public ArrayList Pages
	{
		get
		{
			return m_arrPages;
		}
	}
	public bool AllowNext { get { return nextBtn.Enabled; } set { nextBtn.Enabled = value; } }
	public bool AllowBack { get { return backBtn.Enabled; } set { backBtn.Enabled = value; } }
	public Hashtable EntryPoints { get { return m_returnEntries; } }
	/// <summary>
	/// Keyed by the panel being left, so a second call for the same returnFrom replaces the earlier
	/// target.
	/// </summary>
	public void SetReturnEntry(Core.Panels returnTo, Core.Panels returnFrom) { m_returnEntries[returnFrom] = returnTo; }
	private Hashtable m_returnEntries = new Hashtable();
	#endregion

	private void OnNextActivePageChanged(bool animate)
	{
		// An index out of range skips showing any page, but the button states below are still
		// recomputed.
		if (NextActivePage >= 0 && NextActivePage < wizAnimationPanel.Controls.Count)
		{
			IWizardPage page = wizAnimationPanel.Controls[NextActivePage] as IWizardPage;
			page.OnPageSetActive(this);
			// The page is animated in only when the caller asks for it and the options flag allows
			// it.
			if (animate && OptionsPanel.Instance.GradientSwitchFlag)
			{
				wizAnimationPanel.ShowAndAnimate(NextActivePage);
			}
			else
			{
				wizAnimationPanel.Show(NextActivePage);
			}
		}
		// Example: with 3 pages and index 2, Back is enabled, Next is disabled (2 < 2 is false),
		// and Close shows the finish text.
		backBtn.Enabled = NextActivePage > 0;
		nextBtn.Enabled = NextActivePage < wizAnimationPanel.Controls.Count - 1;
		if (nextBtn.Enabled)
			closeBtn.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.closeBtn);
		else
			closeBtn.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.finishBtn);
	}

	public Control GetVisiblePage()
	{
		// Returns the first visible child in collection order, or null when none is visible, such
		// as right after Load hides them all.
		foreach (Control ctrl in wizAnimationPanel.Controls)
		{
			if (ctrl.Visible)
			{
				return ctrl;
			}
		}
		return null;
	}

	private void backBtn_Click(object sender, EventArgs e)
	{
		Control currentPage = GetVisiblePage();
		if (currentPage == null)
		{
			return;
		}

		int currentPageIndex = wizAnimationPanel.Controls.IndexOf(currentPage);
		if (currentPage is IWizardPage)
		{
			((IWizardPage)currentPage).OnWizardBack(this);
		}

		// OnWizardBack may change NextActivePage itself. Stepping back only happens if the index
		// is still within one of the visible page, so a farther jump set by the page stands.
		// Example: visible page 2 with index 2 becomes 1.
		if (Math.Abs(NextActivePage - currentPageIndex) <= 1)
		{
			NextActivePage = currentPageIndex - 1;
		}
	}
	private void nextBtn_Click(object sender, EventArgs e)
	{
		Control currentPage = GetVisiblePage();
		if (currentPage == null)
		{
			return;
		}

		int Result;
		if (currentPage is IWizardPage)
		{
			Result = ((IWizardPage)currentPage).OnWizardNext(this);

			if (Result == -1)
				return;
		}

		int currentPageIndex = wizAnimationPanel.Controls.IndexOf(currentPage);
		// Advances only when OnWizardNext left the index equal to the visible page, so a page that
		// chose another index keeps that choice. Example: visible page 1 with index 1 becomes 2.
		if (Math.Abs(NextActivePage - currentPageIndex) == 0)
		{
			NextActivePage = currentPageIndex + 1;
		}
	}
	private void Wiz3DSheet_Load(object sender, EventArgs e)
	{
		// Every page starts hidden; VisibleChanged or the active-page setters decide which one
		// appears.
		HideAllPages();
	}
	private void HideAllPages()
	{
		foreach (Control ctrl in wizAnimationPanel.Controls)
		{
			ctrl.Hide();
		}
	}
	private void closeBtn_Click(object sender, EventArgs e)
	{
		Hide();
		OnCloseWizardEvent(EventArgs.Empty);
	}
	/// <summary>
	/// The page must also be a Control. Moving it to the last child index gives pages numbers in
	/// the order they are added.
	/// </summary>
	public void AddPage(IWizardPage page)
	{
		// Wizard page is derived from Control
		Control ctrl = page as Control;

		// Hide wizard page
		ctrl.Hide();

		// Add wizard page to animation panel
		wizAnimationPanel.Controls.Add(ctrl);

		// Set the wizard page index to bottom
		wizAnimationPanel.Controls.SetChildIndex(ctrl, wizAnimationPanel.Controls.Count - 1);

		nextBtn.Enabled = true;
		backBtn.Enabled = false;
	}
	public void RemoveAllPages()
	{
		// Removes and disposes children from index 0 until none remain. The index is then reset
		// directly, so no page is activated.
		while (wizAnimationPanel.Controls.Count > 0)
		{
			// Get control
			Control ctrl = wizAnimationPanel.Controls[0];

			// Remove control from animation panel container
			wizAnimationPanel.Controls.Remove(ctrl);

			// Dispose control
			ctrl.Dispose();

			// Set as null
			ctrl = null;
		}

		// Default active page
		m_nNextActivePage = 0;

		// Disable buttons
		backBtn.Enabled = false;
		nextBtn.Enabled = false;
	}
	public void SetActivePage(int num)
	{
		// Same as the NextActivePage setter, but the page switch is not animated.
		if (m_nNextActivePage != num)
		{
			m_nNextActivePage = num;
			OnNextActivePageChanged(false);
		}
	}
	public void Close()
	{
		// Routing through the button's click gives the same result as a user click: the control
		// hides and CloseWizard is raised.
		closeBtn.InvokeClick();
	}
	private void Wiz3DSheet_VisibleChanged(object sender, EventArgs e)
	{
		// Showing the page here does not call OnPageSetActive. The bound check avoids an index
		// past the last page.
		if (!DesignMode && Visible && NextActivePage < wizAnimationPanel.Controls.Count)
		{
			wizAnimationPanel.Controls[NextActivePage].Show();
		}

		if (!DesignMode && Visible)
		{
			// Uses the same close-or-finish rule as OnNextActivePageChanged.
			if (NextActivePage < wizAnimationPanel.Controls.Count - 1)
				closeBtn.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.closeBtn);
			else
				closeBtn.Text = WorkArea.Instance.Localizer.GetString(XmlNodes.finishBtn);

		}
	}
	public delegate void CloseWizardHandler(object sender, EventArgs e);
	public event CloseWizardHandler CloseWizard;
	protected virtual void OnCloseWizardEvent(EventArgs e)
	{
		// The event is raised only when a handler is attached.
		if (CloseWizard != null)
		{
			CloseWizard(this, e);
		}
	}
}
