/*
 * Sequential layout matching Win32 NCCALCSIZE_PARAMS, sent with WM_NCCALCSIZE: three rectangles
 * and a pointer to a WINDOWPOS.
 */
using System;
using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core{
    [StructLayout(LayoutKind.Sequential)]
    public struct NCCALCSIZE_PARAMS
    {
        public RECT rgrc0;
        public RECT rgrc1;
        public RECT rgrc2;
        public IntPtr lppos;
    }
}
