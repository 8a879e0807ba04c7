using System;

namespace Bradanor.PrivaVio.Core{
    // A resource icon header is a RESDIR that contains ICONDIRENTRYs instead of RESDIRENTRYs.
    internal struct ICONENTRY
    {
        /// <summary>
        /// One byte per size field, so dimensions can only range from 0 to 255.
        /// </summary>
        public Byte width;				// Width of the image in pixels
        public Byte height;				// Height of the image in pixels
        public Byte numColors;				// 2, 8 or 16	
        public Byte reserved;
        /// <summary>
        /// Fields mirror the Win32 icon directory entry layout, so the field order must not change.
        /// </summary>
        public short numPlanes;
        public short bitsPerPixel;
        public int dataSize;			// The size of this icon in bytes
        public int dataOffset; // The offset of the icon containing the bitmap and mask for the icon.
    }
}
