/*
 * Tests the extended open and save dialogs by showing each one modally while a timer presses its
 * Open/Save button. The timer finds the framework dialog among the open forms through the form's
 * private owner field, so the button press happens inside ShowDialog's message loop.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Bradanor.PrivaVio.MarshalDialogs;
using Xunit;

namespace PrivaVio.Tests.MarshalDialogs
{
	public class ExFileDialogTests
	{
		/// <summary>
		/// Presses the Open/Save button of the framework dialog that is showing, as a user would.
		/// </summary>
		private static Timer PressOkLater()
		{
			// The Windows Forms timer ticks on the UI thread, so it still runs while ShowDialog
			// blocks.
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += delegate(object sender, EventArgs e)
			{
				foreach (Form form in Application.OpenForms)
				{
					FieldInfo owner = form.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic);
					if (owner != null && owner.GetValue(form) is FileDialog)
					{
						object dialog = owner.GetValue(form);
						((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		[Fact]
		public void OpenDialogHandsBackTheChosenFileAfterFileOk()
		{
			string dir = TestData.Install();
			File.WriteAllText(Path.Combine(dir, "face.png"), "x");
			ExOpenFileDialog dialog = new ExOpenFileDialog();
			dialog.Title = "Import photo";
			dialog.Filter = "Pictures|*.png|All files|*.*";
			dialog.InitialDirectory = dir;
			dialog.FileName = "face.png";
			int fileOk = 0;
			string nameInFileOk = null;
			dialog.FileOk += delegate(object sender, CancelEventArgs e)
			{
				fileOk++;
				nameInFileOk = ((ExFileDialog)sender).FileName;
				// The first press is cancelled, so the dialog stays open and the next tick presses
				// again; the second press is accepted, which is why fileOk ends at 2.
				e.Cancel = fileOk == 1;
			};

			// Disposing the timer after ShowDialog returns stops any further presses.
			using (Timer timer = PressOkLater())
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());

			Assert.Equal(2, fileOk);
			Assert.Equal(Path.Combine(dir, "face.png"), nameInFileOk);
			Assert.Equal(Path.Combine(dir, "face.png"), dialog.FileName);
		}

		[Fact]
		public void SaveDialogAcceptsANewFile()
		{
			string dir = TestData.Install();
			ExSaveFileDialog dialog = new ExSaveFileDialog();
			dialog.Filter = "Projects|*.hpr";
			dialog.InitialDirectory = dir;
			dialog.FileName = "new.hpr";

			using (Timer timer = PressOkLater())
				Assert.Equal(DialogResult.OK, dialog.ShowDialog());

			Assert.Equal(Path.Combine(dir, "new.hpr"), dialog.FileName);
		}
	}
}
