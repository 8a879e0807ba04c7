/*
 * Collects tooltip-related Win32 constants in one enum: tooltip window styles, TTF tool flags, TTM
 * messages, a common-controls class mask and SetWindowPos flags.
 */
using System;

namespace Bradanor.PrivaVio.Core{
    public enum ToolTipFlags : int
    {
        TTS_ALWAYSTIP = 0x01,
        TTS_NOPREFIX = 0x02,
        TTS_BALLOON = 0x40, // Version 5.80
        WS_POPUP = unchecked((int)0x80000000), // Balloon tooltips require WS_POPUP style.

        TTF_SUBCLASS = 0x0010,
        TTF_TRANSPARENT = 0x0100,
        TTF_CENTERTIP = 0x0002,
        TTF_LEFTTIP = 0x0002,
        TTF_ABSOLUTE = 0x0080,

        /// <summary>
        /// TTM values are WM_USER (0x0400) plus an offset; for example, 0x0400 + 50 = 0x0432.
        /// </summary>
        TTM_ADDTOOL = (0x0400 + 50),

        TTM_SETTIPBKCOLOR = (0x0400 + 19),
        TTM_SETTIPTEXTCOLOR = (0x0400 + 20),
        TTM_WINDOWFROMPOINT = (0x0400 + 16),

        /// <summary>
        /// Class mask passed to InitCommonControlsEx.
        /// </summary>
        ICC_WIN95_CLASSES = 0x000000FF,

        SWP_NOSIZE = 0x0001,
        /// <summary>
        /// SWP_NOMOVE keeps the current window position when OR-ed in.
        /// </summary>
        SWP_NOMOVE = 0x0002,
        SWP_NOACTIVATE = 0x0010,

        /// <summary>
        /// TTF_TRACK together with TTM_TRACKACTIVATE and TTM_TRACKPOSITION lets the tooltip be
        /// shown and positioned by hand rather than following the mouse.
        /// </summary>
        TTF_TRACK = 0x0020,
        TTM_TRACKACTIVATE = (0x0400 + 17),
        TTM_TRACKPOSITION = (0x0400 + 18),
        TTM_SETMAXTIPWIDTH = (0x0400 + 24),
    }
}
