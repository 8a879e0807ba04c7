// ExOpenFileDialog: the program's open file dialog. Under Mono, where comdlg32 and its hook do
// not exist, it shows the framework's OpenFileDialog.
using System;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Open file dialog. The side panels of Layout are not built, so RightControl stays null,
	/// and InitDone, SelectionChanged, FolderChanged and FilterChanged are not raised.
	/// </summary>
	public class ExOpenFileDialog : ExFileDialog
	{
		#region OVERRIDES

		protected override bool RunDialog(IntPtr hwndOwner)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				return RunFileDialog(dlg, hwndOwner);
			}
		}

		#endregion
	}
}
