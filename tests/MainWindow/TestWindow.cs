using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Panels;
using Bradanor.PrivaVio.Tools;
using PrivaVio.Tests.Gui;
using PrivaVio.Tests.Panels;

namespace PrivaVio.Tests.MainWindow
{
	/// <summary>
	/// The main window as Main creates it, over a fresh copy of the data folder (the parts found
	/// through HMHelper.DataLocationInReg), shown until its fade has ended. Its own message boxes
	/// (MessageDlg) get the answers queued in Answers (the first button when none is queued),
	/// pressed on their buttons as a user does.
	/// </summary>
	public class TestWindow : IDisposable
	{
		public readonly string Dir;
		public readonly global::PrivaVio.PrivaVioWnd Window;
		public readonly Queue Answers = new Queue();
		public readonly ArrayList Messages = new ArrayList();
		private Timer m_timer = new Timer();
		private Exception m_error;

		public TestWindow()
		{
			Dir = TestData.Install();
			HMHelper.DataLocationInReg = Dir;
			Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(thread_Exception);
			Window = new global::PrivaVio.PrivaVioWnd();
			// The pointer rests off the toolbar (see Toolbar).
			Cursor.Position = new Point(5, Screen.PrimaryScreen.Bounds.Height - 5);
			Window.Show();
			Settle();
			m_timer.Interval = 100;
			m_timer.Tick += new EventHandler(timer_Tick);
			m_timer.Start();
		}

		/// <summary>
		/// An exception out of the window's message handling, which Mono would end the program
		/// with, fails the test when the window is let go.
		/// </summary>
		private void thread_Exception(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			if (m_error == null)
				m_error = e.Exception;
		}

		public T Get<T>(string field)
		{
			return (T)typeof(global::PrivaVio.PrivaVioWnd).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Window);
		}

		public WorkArea WorkArea
		{
			get { return Get<WorkArea>("workArea"); }
		}

		public string Sample(string file)
		{
			return Path.Combine(Dir, "Data/" + file);
		}

		/// <summary>
		/// The user brings in the sample photo from the project page; the face is marked on it.
		/// </summary>
		public void LoadPhoto()
		{
			using (new FileDialogAnswer(Sample("ImageIn/SampleFace.jpg"), 0))
				((Button)Get<ProjectPanel>("projectPage").Controls.Find("importFromFileBtn", true)[0]).PerformClick();
			Settle();
		}

		/// <summary>
		/// A point of the toolbar on the button, as the toolbar places its buttons.
		/// </summary>
		public Point ToolbarPoint(string button)
		{
			XPToolBar bar = Get<XPToolBar>("hmToolBar");
			MethodInfo hit = typeof(XPToolBar).GetMethod("ButtonIndexFromPoint", BindingFlags.Instance | BindingFlags.NonPublic);
			int index = bar.Buttons.IndexOf(Get<ToolBarButton>(button));
			Point at = new Point(0, bar.Height / 2);
			while ((int)hit.Invoke(bar, new object[] { at }) != index)
				at.X++;
			at.X += 10;
			return at;
		}

		/// <summary>
		/// The user points at a toolbar button and clicks it (the screen's pointer stays where the
		/// set-up parked it, off the toolbar, so that no tip comes).
		/// </summary>
		public void Toolbar(string button)
		{
			XPToolBar bar = Get<XPToolBar>("hmToolBar");
			Point at = ToolbarPoint(button);
			UserInput.Send(bar, 0x200, 0, at);
			UserInput.Send(bar, 0x201, 1, at);
			UserInput.Send(bar, 0x202, 0, at);
			Settle();
		}

		public void Press(string button)
		{
			Get<Button>(button).PerformClick();
			Settle();
		}

		public void Menu(string item)
		{
			Get<MenuItem>(item).PerformClick();
			Settle();
		}

		/// <summary>
		/// A key released with the modifier held, as the message loop hands it to the window's
		/// message filter.
		/// </summary>
		public bool Key(Keys key, Keys modifier)
		{
			Modifiers(modifier);
			try
			{
				Message m = Message.Create(WorkArea.Handle, 0x0101, (IntPtr)(int)key, IntPtr.Zero);
				return Window.PreFilterMessage(ref m);
			}
			finally
			{
				Modifiers(Keys.None);
			}
		}

		/// <summary>
		/// Mono keeps the state of the modifier keys in its X11 keyboard's key table, set here as
		/// a key press of the modifier sets it.
		/// </summary>
		private static void Modifiers(Keys keys)
		{
			Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			object keyboard = xplat.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			byte[] table = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
			table[(int)Keys.ControlKey] = (byte)((keys & Keys.Control) != 0 ? 0x80 : 0);
			table[(int)Keys.ShiftKey] = (byte)((keys & Keys.Shift) != 0 ? 0x80 : 0);
		}

		public Control VisiblePage()
		{
			foreach (Control c in Get<AnimationPanel>("animationPanel").Controls)
				if (c.Visible)
					return c;
			return null;
		}

		public T Owned<T>() where T : Form
		{
			foreach (Form f in Window.OwnedForms)
				if (f is T)
					return (T)f;
			return null;
		}

		/// <summary>
		/// Runs the message loop until a page switch has activated its page.
		/// </summary>
		public void Settle()
		{
			AnimationPanel panel = Get<AnimationPanel>("animationPanel");
			DateTime end = DateTime.Now.AddSeconds(10);
			do
				Application.DoEvents();
			while (!Window.IsDisposed && (panel.IsAnimate || Window.Opacity < 1) && DateTime.Now < end);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!(form is MessageDlg) || !form.Visible)
					continue;
				Messages.Add(((Control)typeof(MessageDlg).GetField("infoLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Text);
				ArrayList buttons = Buttons(form);
				DialogResult answer = Answers.Count > 0 ? (DialogResult)Answers.Dequeue() : ((Button)buttons[0]).DialogResult;
				foreach (Button b in buttons)
					if (b.DialogResult == answer)
					{
						b.PerformClick();
						return;
					}
			}
		}

		private static ArrayList Buttons(Control parent)
		{
			ArrayList buttons = new ArrayList();
			foreach (Control c in parent.Controls)
				if (c is Button)
					buttons.Add(c);
				else
					buttons.AddRange(Buttons(c));
			return buttons;
		}

		public void Dispose()
		{
			TestData.KeepFonts();
			m_timer.Dispose();
			Application.RemoveMessageFilter(Window);
			Application.RemoveMessageFilter(WorkArea);
			ToolsManager.Instance.ToolChanged -= (ToolsManager.ToolChangedHandler)Delegate.CreateDelegate(typeof(ToolsManager.ToolChangedHandler), Window, "toolsManager_ToolChanged");
			if (UPFaceDlg.Instance != null)
				UPFaceDlg.Instance.Dispose();
			if (!Window.IsDisposed)
			{
				WorkArea.SetModifiedFlag(false);
				Window.Close();
				Window.Dispose();
			}
			Application.ThreadException -= new System.Threading.ThreadExceptionEventHandler(thread_Exception);
			if (m_error != null)
				throw new InvalidOperationException("The window's message handling threw.", m_error);
		}
	}
}
