using System;

namespace Bradanor.PrivaVio.Core
{
    /*
    typedef struct tagSCROLLBARINFO
    {
	DWORD cbSize;
	RECT  rcScrollBar;
	int   dxyLineButton;
	int   xyThumbTop;
	int   xyThumbBottom;
	int   reserved;
	DWORD rgstate[CCHILDREN_SCROLLBAR+1];
	} SCROLLBARINFO,*PSCROLLBARINFO,*LPSCROLLBARINFO;
    SCROLLBARINFO

    5.0 and later.

    The SCROLLBARINFO structure contains scroll bar information.
    */
    public struct SCROLLBARINFO
    {
        /// <summary> 
        /// The size, in bytes, of this structure.
        /// </summary>
        public Int32 cbSize;
        /// <summary>
        /// Specifies the coordinates of the client area of the scroll bar using screen coordinates.
        /// </summary>
        public RECT rcScrollBar;
        /// <summary>
        /// Value describing the thickness of the scroll bar's arrow button, in pixels.
        /// </summary>
        public Int32 dxyLineButton;
        /// <summary>
        /// Value describing the current position of the top or left edge of the scroll bar's thumb, in pixels.
        /// </summary>
        public Int32 xyThumbTop;
        /// <summary>
        /// Value describing the current position of the bottom or right edge of the scroll bar's thumb, in pixels.
        /// </summary>
        public Int32 xyThumbBottom;
        /// <summary>
        /// This member is reserved for internal use.
        /// </summary>
        public Int32 reserved;
        /// <summary>
        /// An array of mouse-cursor position codes.
        /// The array contains information about the mouse cursor's position relative to the scroll bar.
        /// </summary> 
        public Int32 rgstate1;

        /// <summary>
        /// rgstate1 to rgstate6 stand in for the native fixed-size rgstate array; keep all six so
        /// the struct size matches what cbSize reports.
        /// </summary>
        public Int32 rgstate2;
        public Int32 rgstate3;
        public Int32 rgstate4;
        public Int32 rgstate5;
        public Int32 rgstate6;
    }
}
