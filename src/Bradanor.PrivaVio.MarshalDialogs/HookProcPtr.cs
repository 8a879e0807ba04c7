// HookProcPtr: the hook procedure of OPENFILENAME (lpfnHook).
using System;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal delegate IntPtr HookProcPtr(IntPtr hWnd, int msg, IntPtr wparam, IntPtr lparam);
}
