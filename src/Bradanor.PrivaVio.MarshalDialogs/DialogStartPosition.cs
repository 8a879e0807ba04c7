// DialogStartPosition: where a marshal dialog is placed when it first appears.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	public enum DialogStartPosition
	{
		/// <summary>
		/// Set by PartDlg's designer code; no branch of HookProc handles it.
		/// </summary>
		Default,
		CenterScreen,
		CenterParent,
		Manual
	}
}
