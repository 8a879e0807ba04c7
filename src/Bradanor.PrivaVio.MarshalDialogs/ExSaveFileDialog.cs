// ExSaveFileDialog: the program's save file dialog. Under Mono, where comdlg32 and its hook do
// not exist, it shows the framework's SaveFileDialog.
using System;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Save file dialog. The side panels of Layout are not built, so RightControl stays null,
	/// and InitDone, SelectionChanged, FolderChanged and FilterChanged are not raised.
	/// </summary>
	public class ExSaveFileDialog : ExFileDialog
	{
		#region OVERRIDES

		/// <summary>
		/// A file to save need not exist yet, so CheckFileExists starts false here, as in the
		/// framework's SaveFileDialog; no caller sets it.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			CheckFileExists = false;
		}

		protected override bool RunDialog(IntPtr hwndOwner)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				return RunFileDialog(dlg, hwndOwner);
			}
		}

		#endregion
	}
}
