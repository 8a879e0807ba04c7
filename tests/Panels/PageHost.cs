using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Panels;
using Bradanor.PrivaVio.Print;

namespace PrivaVio.Tests.Panels
{
	/// <summary>
	/// The main window's part in the pages' jobs (PrivaVioWnd is not in the build yet): the work
	/// area, the profile screen (UPInfo, view 2), the print preview (view 4) and the pages in an
	/// AnimationPanel in the order of PrivaVioWnd.IniPanels, switched and activated as its
	/// NextActivePage, Next and Back do.
	/// Its message boxes give the answers queued in Answers (OK when none is queued).
	/// </summary>
	public class PageHost : Form, IWizardSheet, IActionNotify
	{
		public readonly string Dir;
		public readonly WorkArea WorkArea;
		public readonly UPInfo Info;
		public readonly WizPrintTemplatesPreview Preview;
		public readonly AnimationPanel Animation;
		public readonly Queue Answers = new Queue();
		public readonly ArrayList Messages = new ArrayList();
		public int View = -1;
		private ArrayList m_pages = new ArrayList();
		private Hashtable m_entries = new Hashtable();
		private int m_next;

		public PageHost()
		{
			Dir = TestData.Install();
			Size = new Size(1100, 800);
			WorkArea = new WorkArea();
			WorkArea.SetBounds(240, 0, 600, 600);
			Info = new UPInfo();
			Info.SetBounds(240, 0, 600, 600);
			Info.Visible = false;
			Preview = new WizPrintTemplatesPreview();
			Preview.SetBounds(240, 0, 600, 600);
			Preview.Visible = false;
			Animation = new AnimationPanel();
			Animation.SetBounds(0, 0, 232, 700);
			Animation.PanelActivated += delegate(object sender, ControlEventArgs e)
			{
				if (e.Control is IWizardPage)
					((IWizardPage)e.Control).OnPageSetActive(this);
			};
			Controls.Add(WorkArea);
			Controls.Add(Info);
			Controls.Add(Preview);
			Controls.Add(Animation);
			// DoMarker; the options page is made for its flags and put on no page.
			WorkArea.MarkFace += delegate { NextActivePage = 1; };
			new OptionsPanel(WorkArea);
			// A plain control stands at the groups page (a test puts one in).
			Control[] pages = new Control[] { new ProjectPanel(WorkArea), new MarkFacePage(), new UPUserName(),
				new UPFaceType(), new UPColorType(), new UPEdit(), new Control(), new ToolsPanel(WorkArea),
				new WizPrintStartPage(), new WizPrintOptionsPage(), new WizPrintTemplate() };
			foreach (Control page in pages)
			{
				Animation.Controls.Add(page);
				m_pages.Add(page);
				page.Dock = DockStyle.Fill;
				page.Visible = false;
				if (page is ILocalizable)
					((ILocalizable)page).Localize(Localizer.Instance);
			}
			pages[0].Visible = true;
			Show();
		}

		public Control Page(Bradanor.PrivaVio.Core.Panels page)
		{
			return (Control)m_pages[(int)page];
		}

		/// <summary>
		/// A control of a page by its designer name.
		/// </summary>
		public T Find<T>(Bradanor.PrivaVio.Core.Panels page, string name) where T : Control
		{
			return (T)Page(page).Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Clicks a button of a page as the user does (a disabled or hidden button does nothing).
		/// </summary>
		public void Press(Bradanor.PrivaVio.Core.Panels page, string button)
		{
			Find<Button>(page, button).PerformClick();
		}

		/// <summary>
		/// Calls a page's handler that a control event calls (a choice committed in a combo).
		/// </summary>
		public void Raise(Bradanor.PrivaVio.Core.Panels page, string handler, object sender)
		{
			MethodInfo method = null;
			for (Type t = Page(page).GetType(); method == null; t = t.BaseType)
				method = t.GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
			method.Invoke(Page(page), new object[] { sender, EventArgs.Empty });
		}

		/// <summary>
		/// Shows a page as NextActivePage does and lets its fade end, which activates it.
		/// </summary>
		public void Go(Bradanor.PrivaVio.Core.Panels page)
		{
			NextActivePage = (int)page;
			Settle();
		}

		/// <summary>
		/// PrivaVioWnd.nextBtn_Click.
		/// </summary>
		public void Next()
		{
			Control page = VisiblePage();
			int index = Animation.Controls.IndexOf(page);
			if (((IWizardPage)page).OnWizardNext(this) != -1)
				NextActivePage = NextActivePage == index ? index + 1 : NextActivePage;
			Settle();
		}

		/// <summary>
		/// PrivaVioWnd.backBtn_Click.
		/// </summary>
		public void Back()
		{
			Control page = VisiblePage();
			int index = Animation.Controls.IndexOf(page);
			if (((IWizardPage)page).OnWizardBack(this) != -1)
				NextActivePage = NextActivePage == index ? index - 1 : NextActivePage;
			Settle();
		}

		public Control VisiblePage()
		{
			foreach (Control c in Animation.Controls)
				if (c.Visible)
					return c;
			return null;
		}

		/// <summary>
		/// Runs the message loop until the page switch has activated its page.
		/// </summary>
		public void Settle()
		{
			DateTime end = DateTime.Now.AddSeconds(10);
			while (Animation.IsAnimate && DateTime.Now < end)
				Application.DoEvents();
			Application.DoEvents();
		}

		protected override void Dispose(bool disposing)
		{
			TestData.KeepFonts();
			if (disposing && UPFaceDlg.Instance != null)
				UPFaceDlg.Instance.Dispose();
			base.Dispose(disposing);
		}

		#region IWizardSheet
		public void SetReturnEntry(Bradanor.PrivaVio.Core.Panels returnTo, Bradanor.PrivaVio.Core.Panels returnFrom)
		{
			m_entries[returnFrom] = returnTo;
		}

		public Hashtable EntryPoints
		{
			get { return m_entries; }
		}

		public int NextActivePage
		{
			get { return m_next; }
			set
			{
				if (m_next == value)
					return;
				m_next = value;
				if (value >= 0 && value < Animation.Controls.Count)
				{
					Animation.Show(value);
					WorkArea.RemoveItems(typeof(Outline));
				}
			}
		}

		public ArrayList Pages
		{
			get { return m_pages; }
		}

		public bool AllowNext
		{
			get { return true; }
			set { }
		}

		public bool AllowBack
		{
			get { return true; }
			set { }
		}
		#endregion

		#region IActionNotify
		public DialogResult ShowMessage(XmlNodes node, MessageBoxButtons btns, MessageBoxIcon icons)
		{
			return ShowMessage(Localizer.Instance.GetString(node), btns, icons);
		}

		public DialogResult ShowMessage(string msg, MessageBoxButtons btns, MessageBoxIcon icons)
		{
			Messages.Add(msg);
			return Answers.Count > 0 ? (DialogResult)Answers.Dequeue() : DialogResult.OK;
		}

		/// <summary>
		/// PrivaVioWnd.SwitchView: view 2 is the profile screen, view 4 the print preview, the
		/// others the work area; the face preview window is made on the first switch.
		/// </summary>
		public void SwitchView(int viewId)
		{
			View = viewId;
			if (UPFaceDlg.Instance == null)
				new UPFaceDlg().Owner = this;
			WorkArea.Visible = viewId != 2 && viewId != 4;
			Info.Visible = viewId == 2;
			Preview.Visible = viewId == 4;
		}

		public void DoToolbarClick(int btn)
		{
		}

		public void SetButtonPush(int btn)
		{
		}

		public void ShowHint(string hint)
		{
		}

		public void HideHint()
		{
		}
		#endregion
	}
}
