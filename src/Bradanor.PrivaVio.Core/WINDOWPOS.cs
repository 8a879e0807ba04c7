/*
 * Window position record matching Win32 WINDOWPOS: the window and insert-after handles, position x
 * and y, size cx and cy, and the SWP flags.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto, Pack=1)]
    [ComVisible(false)]
    public struct WINDOWPOS 
    {
        public IntPtr hwnd;
        public IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public uint flags;
    }
}
