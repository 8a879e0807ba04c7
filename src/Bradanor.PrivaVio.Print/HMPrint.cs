/*
 * Hosts a print wizard in a user control: three page controls share one animation panel, and their
 * child index in that panel serves as the page number. Next and Previous first let the visible
 * page react, and may veto Next, then move NextActivePage one step unless the page already moved
 * it. Each change of NextActivePage activates, shows and optionally animates that page, then
 * enables or disables the buttons. When Next becomes disabled, Finish takes Cancel's place. Both
 * buttons raise CloseWizard. Button tool-tip texts are passed to the parent form as hints.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// The values are used as child indexes in animationPanel through SetPage, which
	/// PrintWizard_Load calls only for Start, Options and Templates.
	/// </summary>
	public enum PrintWizardPages
	{
		Start = 0,
		Options,
		Templates,
		Finish
	}
	public class PrintWizard : System.Windows.Forms.UserControl, ILocalizable, IWizardSheet
	{
		#region Private fields
		private GradientPanel gradientPanel;
		private SkinButton nextBtn;
		private SkinButton prevBtn;
		private AnimationPanel animationPanel;
		private Bradanor.PrivaVio.Print.WizPrintStartPage wizPrintStartPage=null;
		private Bradanor.PrivaVio.Print.WizPrintOptionsPage wizPrintOptionsPage=null;
		private SkinButton cancelBtn;
		private SkinButton finishBtn;
		private Bradanor.PrivaVio.Print.WizPrintTemplate wizPrintTemplatePage=null;
		#endregion
		#region IWizardSheet Members

		/// <summary>
		/// Filled once in PrintWizard_Load with the panel children that implement IWizardPage, in
		/// child-index order.
		/// </summary>
		public System.Collections.ArrayList Pages
		{
			get
			{
				return m_pagesCollection;
			}
		}

		public int NextActivePage
		{
			get
			{
				return m_nNextActivePage;
			}
			set
			{
				// Setting the current value again does nothing, so the page is not reactivated or
				// re-animated.
				if ( m_nNextActivePage != value )
				{
					m_nNextActivePage = value;
					OnNextActivePageChanged ();
				}
			}
		}

		public event CloseWizardHandler  CloseWizard;

		/// <summary>
		/// The Previous and Next buttons, which OnNextActivePageChanged also sets.
		/// </summary>
		public bool AllowBack
		{
			get{ return prevBtn.Enabled; }
			set{ prevBtn.Enabled = value; }
		}

		/// <summary>
		/// OnNextActivePageChanged overwrites this after every page change, so a value set in
		/// OnPageSetActive does not last.
		/// </summary>
		public bool AllowNext
		{
			get{ return nextBtn.Enabled; }
			set{ nextBtn.Enabled = value; }
		}

		/// <summary>
		/// The page to go back to, keyed by the page returned from; a second entry for the same
		/// page replaces the first.
		/// </summary>
		public void SetReturnEntry(Bradanor.PrivaVio.Core.Panels returnTo, Bradanor.PrivaVio.Core.Panels returnFrom)
		{
			m_returnEntries[returnFrom] = returnTo;
		}

		/// <summary>
		/// Returns the same table SetReturnEntry writes to, keyed by the page returned from.
		/// </summary>
		public Hashtable EntryPoints
		{
			get{ return m_returnEntries; }
		}

		#endregion		
		#region Private data members
		/// <summary>
		/// Starts at 0, which matches the start page that PrintWizard_Load shows.
		/// </summary>
		private int m_nNextActivePage;
		private ArrayList m_pagesCollection;
		private Hashtable m_returnEntries = new Hashtable();
		private ToolTip toolTip;
		private bool m_bAnimation;

		private System.ComponentModel.IContainer components = null;

		#endregion		
		#region Construction and Destruction
		/// <summary>
		/// The pages collection is created after InitializeComponent and filled only when the
		/// control loads; animation is on by default.
		/// </summary>
		public PrintWizard()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			//Sets styles to UserPaint
			SetStyle(ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
			m_pagesCollection=new System.Collections.ArrayList();
			m_bAnimation=true;
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PrintWizard));
			this.gradientPanel = new Bradanor.PrivaVio.Gui.GradientPanel();
			this.cancelBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.finishBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.animationPanel = new Bradanor.PrivaVio.Gui.AnimationPanel();
			this.wizPrintOptionsPage = new Bradanor.PrivaVio.Print.WizPrintOptionsPage();
			this.wizPrintTemplatePage = new Bradanor.PrivaVio.Print.WizPrintTemplate();
			this.wizPrintStartPage = new Bradanor.PrivaVio.Print.WizPrintStartPage();
			this.nextBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.prevBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gradientPanel.SuspendLayout();
			this.animationPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// gradientPanel
			// 
			this.gradientPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gradientPanel.Caption = null;
			this.gradientPanel.Controls.Add(this.cancelBtn);
			this.gradientPanel.Controls.Add(this.finishBtn);
			this.gradientPanel.Controls.Add(this.animationPanel);
			this.gradientPanel.Controls.Add(this.nextBtn);
			this.gradientPanel.Controls.Add(this.prevBtn);
			this.gradientPanel.CornerRadius = 0;
			this.gradientPanel.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.gradientPanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.gradientPanel.HorizontalScroll = false;
			this.gradientPanel.InnerShadow = false;
			this.gradientPanel.Location = new System.Drawing.Point(0, 0);
			this.gradientPanel.Name = "gradientPanel";
			this.gradientPanel.ShadowAnchors = System.Windows.Forms.AnchorStyles.None;
			this.gradientPanel.ShowShadow = false;
			this.gradientPanel.Size = new System.Drawing.Size(232, 610);
			this.gradientPanel.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.gradientPanel.TabIndex = 0;
			this.gradientPanel.VerticalScroll = false;
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.cancelBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.cancelBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.cancelBtn.Location = new System.Drawing.Point(21, 583);
			this.cancelBtn.LockResize = false;
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("cancelBtn.NormalSkin")));
			this.cancelBtn.ShowShadow = false;
			this.cancelBtn.Size = new System.Drawing.Size(192, 24);
			this.cancelBtn.TabIndex = 9;
			this.cancelBtn.Text = "Cancel";
			this.cancelBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.cancelBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.cancelBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.cancelBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// finishBtn
			// 
			this.finishBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.finishBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.finishBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.finishBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.finishBtn.Location = new System.Drawing.Point(20, 583);
			this.finishBtn.LockResize = false;
			this.finishBtn.Name = "finishBtn";
			this.finishBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("finishBtn.NormalSkin")));
			this.finishBtn.ShowShadow = false;
			this.finishBtn.Size = new System.Drawing.Size(192, 24);
			this.finishBtn.TabIndex = 10;
			this.finishBtn.Text = "Finish";
			this.finishBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.finishBtn.Visible = false;
			this.finishBtn.Click += new System.EventHandler(this.finishBtn_Click);
			this.finishBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.finishBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.finishBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// animationPanel
			// 
			this.animationPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.animationPanel.Controls.Add(this.wizPrintOptionsPage);
			this.animationPanel.Controls.Add(this.wizPrintTemplatePage);
			this.animationPanel.Controls.Add(this.wizPrintStartPage);
			this.animationPanel.Location = new System.Drawing.Point(0, 8);
			this.animationPanel.Name = "animationPanel";
			this.animationPanel.Size = new System.Drawing.Size(232, 538);
			this.animationPanel.TabIndex = 8;
			// 
			// wizPrintOptionsPage
			// 
			this.wizPrintOptionsPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizPrintOptionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintOptionsPage.Location = new System.Drawing.Point(0, 0);
			this.wizPrintOptionsPage.Name = "wizPrintOptionsPage";
			this.wizPrintOptionsPage.Size = new System.Drawing.Size(232, 538);
			this.wizPrintOptionsPage.TabIndex = 11;
			// 
			// wizPrintTemplatePage
			// 
			this.wizPrintTemplatePage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizPrintTemplatePage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintTemplatePage.Location = new System.Drawing.Point(0, 0);
			this.wizPrintTemplatePage.Name = "wizPrintTemplatePage";
			this.wizPrintTemplatePage.Size = new System.Drawing.Size(232, 538);
			this.wizPrintTemplatePage.TabIndex = 13;
			// 
			// wizPrintStartPage
			// 
			this.wizPrintStartPage.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.wizPrintStartPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizPrintStartPage.Location = new System.Drawing.Point(0, 0);
			this.wizPrintStartPage.Name = "wizPrintStartPage";
			this.wizPrintStartPage.Size = new System.Drawing.Size(232, 538);
			this.wizPrintStartPage.TabIndex = 10;
			// 
			// nextBtn
			// 
			this.nextBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.nextBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.nextBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.nextBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.nextBtn.Location = new System.Drawing.Point(117, 552);
			this.nextBtn.LockResize = false;
			this.nextBtn.Name = "nextBtn";
			this.nextBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("nextBtn.NormalSkin")));
			this.nextBtn.ShowShadow = false;
			this.nextBtn.Size = new System.Drawing.Size(97, 24);
			this.nextBtn.TabIndex = 6;
			this.nextBtn.Text = "Next";
			this.nextBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
			this.nextBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.nextBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.nextBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// prevBtn
			// 
			this.prevBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.prevBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.prevBtn.Enabled = false;
			this.prevBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.prevBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.prevBtn.Location = new System.Drawing.Point(20, 552);
			this.prevBtn.LockResize = false;
			this.prevBtn.Name = "prevBtn";
			this.prevBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("prevBtn.NormalSkin")));
			this.prevBtn.ShowShadow = false;
			this.prevBtn.Size = new System.Drawing.Size(97, 24);
			this.prevBtn.TabIndex = 5;
			this.prevBtn.Text = "Previous";
			this.prevBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.prevBtn.Click += new System.EventHandler(this.prevBtn_Click);
			this.prevBtn.MouseEnter += new System.EventHandler(this.finishBtn_MouseEnter);
			this.prevBtn.MouseLeave += new System.EventHandler(this.finishBtn_MouseLeave);
			this.prevBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.finishBtn_MouseDown);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// PrintWizard
			// 
			this.Controls.Add(this.gradientPanel);
			this.Name = "PrintWizard";
			this.Size = new System.Drawing.Size(232, 610);
			this.Load += new System.EventHandler(this.PrintWizard_Load);
			this.gradientPanel.ResumeLayout(false);
			this.animationPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion		
		#region Public members
		/// <summary>
		/// Moves the page to the given child index, which is the index NextActivePage and the
		/// button checks use.
		/// </summary>
		public void SetPage(Control wizPage,PrintWizardPages pos)
		{
			animationPanel.Controls.SetChildIndex(wizPage,(int)pos);
		}
		#endregion		
		#region Private members
		private void PrintWizard_Load(object sender, System.EventArgs e)
		{
			// All pages are hidden first so that GetVisiblePage then finds only the start page.
			HideAllPages();
			wizPrintStartPage.BringToFront();
			wizPrintStartPage.Show();

			SetPage(wizPrintStartPage,PrintWizardPages.Start);
			SetPage(wizPrintOptionsPage,PrintWizardPages.Options);
			SetPage(wizPrintTemplatePage,PrintWizardPages.Templates);
			// Runs after the SetPage calls, so Pages follows the final child order.
			foreach(Control page in animationPanel.Controls)
			{
				if (page is IWizardPage)
				{
					m_pagesCollection.Add(page);									
				}
			}
			// Finish gets Cancel's bounds so the two can swap in place.
			finishBtn.Bounds=cancelBtn.Bounds;
		}

		private void HideAllPages()
		{
			foreach(Control page in animationPanel.Controls)
			{
				page.Hide();
			}
		}
		/// <summary>
		/// Returns the first visible child in index order, or null when every page is hidden.
		/// </summary>
		private Control GetVisiblePage()
		{
			foreach(Control page in animationPanel.Controls)
			{
				if (page.Visible)
				{
					return page;
				}
			}
			return null;
		}

		private void nextBtn_Click(object sender, System.EventArgs e)
		{
			int result;
			Control visiblePage=GetVisiblePage();
			if (visiblePage==null)
			{
				return;
			}
			if (visiblePage is IWizardPage)
			{
				// A result of -1 means the page refuses to advance, and nothing else happens.
				result=(visiblePage as IWizardPage).OnWizardNext(this);
				if (result==-1)
				{
					return;
				}				
			}

			int currentPage = animationPanel.Controls.IndexOf(visiblePage);
			// The wizard advances by one only if the page left NextActivePage at the current
			// index. A jump set by the page is kept. For example, on Options (index 1) this sets
			// 2, and then 2 < 3 - 1 is false, so Next is disabled.
			if (Math.Abs(NextActivePage - currentPage) == 0)
			{
				NextActivePage = currentPage+1;
			}					
			// Next is disabled on the last page, so Cancel is swapped for Finish there.
			if (!nextBtn.Enabled)
			{
				cancelBtn.Hide();
				finishBtn.Show();
			}
		}

		private void prevBtn_Click(object sender, System.EventArgs e)
		{
			Control visiblePage=GetVisiblePage();
			if (visiblePage==null)
			{
				return;
			}
			int currentPage = animationPanel.Controls.IndexOf(visiblePage);
			// The return value of OnWizardBack is not checked, so a page cannot block going back.
			if (visiblePage is IWizardPage)
			{
				(visiblePage as IWizardPage).OnWizardBack(this);				
			}
			// As with Next, this steps back one page unless the page already set another target.
			if (Math.Abs(NextActivePage - currentPage) == 0)
			{
				NextActivePage = currentPage-1;
			}
			// Going back always restores Cancel in place of Finish.
			cancelBtn.Show();
			finishBtn.Hide();
		}
		#endregion		
		#region Public properties
		[System.ComponentModel.Browsable(false)]
		public WorkArea WorkArea
		{
			set
			{
				// This version's options page takes WorkArea.Instance when it loads.
			}
		}
		#endregion		
		#region ILocalizable Members
		/// <summary>
		/// A null localizer leaves all texts and skins unchanged. The tool tips set here are the
		/// texts that finishBtn_MouseEnter later reads.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				if (localizer == null)
				{
					return;
				}
				wizPrintStartPage.Localize(localizer);
				wizPrintOptionsPage.Localize(localizer);
				wizPrintTemplatePage.Localize(localizer);
				
				prevBtn.NormalSkin = localizer.GetImage(XmlNodes.prevBtn, XmlAttributes.NormalBitmap);
				prevBtn.ActiveSkin = localizer.GetImage(XmlNodes.prevBtn, XmlAttributes.ActiveBitmap);
				prevBtn.PressedSkin = localizer.GetImage(XmlNodes.prevBtn, XmlAttributes.PressedBitmap);
				prevBtn.Text = localizer.GetString(XmlNodes.prevBtn);

				nextBtn.NormalSkin = localizer.GetImage(XmlNodes.nextBtn, XmlAttributes.NormalBitmap);
				nextBtn.ActiveSkin = localizer.GetImage(XmlNodes.nextBtn, XmlAttributes.ActiveBitmap);
				nextBtn.PressedSkin = localizer.GetImage(XmlNodes.nextBtn, XmlAttributes.PressedBitmap);
				nextBtn.Text = localizer.GetString(XmlNodes.nextBtn);

				finishBtn.NormalSkin = localizer.GetImage(XmlNodes.finishBtn, XmlAttributes.NormalBitmap);
				finishBtn.ActiveSkin = localizer.GetImage(XmlNodes.finishBtn, XmlAttributes.ActiveBitmap);
				finishBtn.PressedSkin = localizer.GetImage(XmlNodes.finishBtn, XmlAttributes.PressedBitmap);
				finishBtn.Text = localizer.GetString(XmlNodes.finishBtn);

				cancelBtn.NormalSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.NormalBitmap);
				cancelBtn.ActiveSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.ActiveBitmap);
				cancelBtn.PressedSkin = localizer.GetImage(XmlNodes.cancelBtn, XmlAttributes.PressedBitmap);
				cancelBtn.Text = localizer.GetString(XmlNodes.cancelBtn);

				toolTip.SetToolTip(prevBtn, localizer.GetHint(XmlNodes.prevBtn));
				toolTip.SetToolTip(nextBtn, localizer.GetHint(XmlNodes.nextBtn));
				toolTip.SetToolTip(finishBtn, localizer.GetHint(XmlNodes.finishBtn));
				toolTip.SetToolTip(cancelBtn, localizer.GetHint(XmlNodes.cancelBtn));
			}			
			catch(Exception ex)
			{
				throw(ex);
			}
		}
		#endregion
		#region IWizardSheet Members
		private void  OnNextActivePageChanged()
		{
			// An index out of range activates no page, but the Previous and Next states below are
			// still recomputed from it.
			if ( NextActivePage >= 0 && NextActivePage < animationPanel.Controls.Count )
			{
				IWizardPage activePage=animationPanel.Controls[NextActivePage] as IWizardPage;
				activePage.OnPageSetActive(this);
				// Returning to the first page also brings Cancel back, however it was reached.
				if (NextActivePage==0)
				{
					finishBtn.Hide();
					cancelBtn.Show();
				}
				if (AnimationSwitch)
				{
					animationPanel.ShowAndAnimate(NextActivePage);									
				}
				else
				{
					animationPanel.Show(NextActivePage);
				}
			}
			// Enable / Disable Prev and Next buttons according to active page
			prevBtn.Enabled = NextActivePage>0;
			nextBtn.Enabled = NextActivePage<animationPanel.Controls.Count-1;			
		}
		#endregion

		/// <summary>
		/// Finish and Cancel raise the same event with empty arguments, so a handler cannot tell
		/// which was pressed.
		/// </summary>
		private void finishBtn_Click(object sender, System.EventArgs e)
		{
			OnCloseWizardEvent(new EventArgs());
			
		}

		private void cancelBtn_Click(object sender, System.EventArgs e)
		{
			OnCloseWizardEvent(new EventArgs());
		}

		#region CloseWizard
		public delegate	void CloseWizardHandler(object sender,System.EventArgs e);
		protected virtual void OnCloseWizardEvent(System.EventArgs e)
		{
			if (CloseWizard != null) 
			{
				CloseWizard(this,e);
			}
		}
		#endregion
		#region Hint management
		/// <summary>
		/// Shared by all four buttons. Because the tool tip is inactive, it only stores texts, and
		/// those are shown through the form's hint area. Empty or whitespace-only texts show
		/// nothing.
		/// </summary>
		private void finishBtn_MouseEnter(object sender, System.EventArgs e)
		{
			Form parentForm=FindForm();
			if (parentForm!=null && parentForm is IHintNotify)
			{
				string hint=toolTip.GetToolTip(sender as Control);
				if (hint.Trim().Length>0)
				{
					(parentForm as IHintNotify).ShowHint(hint);
				}								
			}
		}

		/// <summary>
		/// Pressing a button hides the hint, just as leaving it does.
		/// </summary>
		private void finishBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Form parentForm=FindForm();
			if (parentForm!=null && parentForm is IHintNotify)
			{
				(parentForm as IHintNotify).HideHint();
			}
		}

		private void finishBtn_MouseLeave(object sender, System.EventArgs e)
		{
			Form parentForm=FindForm();
			if (parentForm!=null && parentForm is IHintNotify)
			{
				(parentForm as IHintNotify).HideHint();
			}
		}
		#endregion
		#region Animation properties
		/// <summary>
		/// Chooses between ShowAndAnimate and Show in OnNextActivePageChanged. It takes effect on
		/// the next page change.
		/// </summary>
		public bool AnimationSwitch
		{
			get
			{
				return m_bAnimation;
			}
			set
			{
				m_bAnimation=value;
			}
		}
		#endregion
	}
}
