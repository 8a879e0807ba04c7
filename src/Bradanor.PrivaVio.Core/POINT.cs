using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// A point in whole pixels, laid out as the Win32 POINT structure.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct POINT
	{
		public int X;
		public int Y;

		public POINT(int x, int y)
		{
			X = x;
			Y = y;
		}
	}
}
