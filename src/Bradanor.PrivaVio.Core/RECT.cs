/*
 * Win32 RECT in sequential layout; right and bottom are edges, so the width is right minus left.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core{
    [Serializable()]
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
