namespace Bradanor.PrivaVio.Core
{
    /// <summary>
    /// Bit flags for the lParam of WM_PRINT and WM_PRINTCLIENT; combine them with OR, for example
    /// PRF_CLIENT | PRF_CHILDREN = 0x14.
    /// </summary>
    public enum WmPrintFlags : int
    {
        PRF_CHECKVISIBLE = 0x00000001, // Draw the window only if it is visible. 
        PRF_NONCLIENT = 0x00000002, //Draw the nonclient area of the window.
        PRF_CLIENT = 0x00000004, // Draw the client area of the window. 
        PRF_ERASEBKGND = 0x00000008, // Erase the background before drawing the window. 
        PRF_CHILDREN = 0x00000010, //Draw all visible child windows. 
        PRF_OWNED = 0x00000020, //Draw all owned windows.
    }
}
