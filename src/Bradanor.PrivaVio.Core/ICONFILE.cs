using System.Runtime.InteropServices;

namespace Bradanor.PrivaVio.Core{
    // The icon file header holds the number of entries, followed by the ICONENTRYs.
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    internal struct ICONFILE
    {
        /// <summary>
        /// Pack=2 keeps the first entry straight after the three 2-byte header fields, at offset 6.
        /// </summary>
        public short reserved;		// 2
        public short resourceType;	// 2
        public short iconCount;		// 2
        /// <summary>
        /// Holds only the first entry; any further entries follow it in the raw data.
        /// </summary>
        public ICONENTRY entries;
    }
}
