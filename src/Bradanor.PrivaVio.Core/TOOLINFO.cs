/*
 * Describes a tooltip tool for the common-control tooltip messages; lpszText is marshalled as an
 * LPTStr string pointer and lParam as an unsigned 32-bit value.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core{
    public struct TOOLINFO
    {
        public int cbSize;
        public int uFlags;
        public IntPtr hwnd;
        public IntPtr uId;
        public RECT rect;
        public IntPtr hinst;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpszText;
        public uint lParam;
    }
}
