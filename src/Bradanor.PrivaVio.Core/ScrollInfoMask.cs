/*
 * Mask bits for SCROLLINFO.fMask; SIF_ALL combines range, page, position and track position but
 * leaves out SIF_DISABLENOSCROLL.
 */
namespace Bradanor.PrivaVio.Core{
    public enum ScrollInfoMask : int
    {
        SIF_RANGE = 0x0001,
        SIF_PAGE = 0x0002,
        SIF_POS = 0x0004,
        SIF_DISABLENOSCROLL = 0x0008,
        SIF_TRACKPOS = 0x0010,
        SIF_ALL = (SIF_RANGE | SIF_PAGE | SIF_POS | SIF_TRACKPOS),
    }
}
