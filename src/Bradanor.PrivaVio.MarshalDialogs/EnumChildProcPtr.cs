// EnumChildProcPtr: the callback of EnumChildWindows.
using System;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal delegate bool EnumChildProcPtr(IntPtr hwnd, IntPtr lParam);
}
