// POINT: the Win32 POINT structure (ScreenToClient).
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct POINT
	{
		public int X;
		public int Y;
	}
}
