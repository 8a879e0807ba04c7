using System;
using System.Reflection;
using System.Windows.Forms;

namespace PrivaVio.Tests.Panels
{
	/// <summary>
	/// Answers the next file dialog that shows (Mono's FileDialog behind ExOpenFileDialog and
	/// ExSaveFileDialog) as a user does: picks the file type, types the file name and presses the
	/// Open/Save button, again on each tick while it stays open; with no file name it presses
	/// Cancel. It answers a second after the dialog shows, as a user does: Mono's dialog
	/// deadlocks when it is closed while its thread still makes the thumbnails of the files.
	/// </summary>
	public class FileDialogAnswer : IDisposable
	{
		private Timer m_timer = new Timer();
		private string m_fileName;
		private int m_filterIndex;
		private int m_ticksShown;

		public FileDialogAnswer(string fileName, int filterIndex)
		{
			m_fileName = fileName;
			m_filterIndex = filterIndex;
			m_timer.Interval = 100;
			m_timer.Tick += new EventHandler(timer_Tick);
			m_timer.Start();
		}

		private static object Field(object o, string name)
		{
			return typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms)
			{
				FieldInfo owner = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
				FileDialog dialog = owner == null ? null : owner.GetValue(form) as FileDialog;
				if (dialog == null || !form.Visible)
					continue;
				if (++m_ticksShown < 10)
					return;
				if (m_fileName == null)
				{
					((Button)Field(dialog, "cancelButton")).PerformClick();
					return;
				}
				if (m_filterIndex > 0)
					((ComboBox)Field(dialog, "fileTypeComboBox")).SelectedIndex = m_filterIndex - 1;
				((ComboBox)Field(dialog, "fileNameComboBox")).Text = m_fileName;
				((Button)Field(dialog, "openSaveButton")).PerformClick();
				return;
			}
		}

		public void Dispose()
		{
			m_timer.Dispose();
		}
	}
}
