// WM: the window messages that ExCommonDialog.HookProc handles or sends.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum WM : int
	{
		SIZE         = 0x0005,
		SHOWWINDOW   = 0x0018,
		SETICON      = 0x0080,
		NCDESTROY    = 0x0082,
		INITDIALOG   = 0x0110,
		COMMAND      = 0x0111,
		EXITSIZEMOVE = 0x0232
	}
}
