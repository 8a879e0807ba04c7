using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// The callback delegate type for the the function <see cref="EnumThreadWindows"/>
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate bool EnumProcPtr(IntPtr hwnd, IntPtr lParam);
}
