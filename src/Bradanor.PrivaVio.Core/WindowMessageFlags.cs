/*
 * Mixes window message ids, list-view messages and WM_PRINT flag values copied from WmPrintFlags,
 * so a WM_PRINT message and its lParam flags can both be taken from this enum.
 */
namespace Bradanor.PrivaVio.Core{
    public enum WindowMessageFlags : int
    {
		WM_PRINT = 0x0317,
		WM_PRINTCLIENT = 0x0318,
		LVM_GETITEMSPACING = 0x1033,
		LVM_SCROLL = 0x1014,
		WM_HSCROLL = 0x0114,
		WM_VSCROLL = 0x0115,
		WM_NCCALCSIZE = 0x0083,
		WM_MOUSEWHEEL = 0x020A,
		WM_WINDOWPOSCHANGING = 0x0046,
		WM_SIZE = 0x0005,
		WM_PAINT = 0x0F,
		WM_ERASEBKGND = 0x14,
		WM_DRAWITEM = 0x2B,
		WM_CTLCOLORSCROLLBAR = 0x0137,
		/// <summary>
		/// The unchecked cast turns 0xFFFFF001 into the negative int -4095.
		/// </summary>
		WM_CUSTOMDRAWSCROLLBAR = unchecked((int)0xFFFFF001),
		PRF_CHECKVISIBLE = (int)WmPrintFlags.PRF_CHECKVISIBLE,
		PRF_CLIENT = (int)WmPrintFlags.PRF_CLIENT,
		PRF_CHILDREN = (int)WmPrintFlags.PRF_CHILDREN,
    }
}
