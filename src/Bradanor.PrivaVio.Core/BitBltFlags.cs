/*
 * Raster-operation code for BitBlt; SRCCOPY copies source pixels straight to the destination.
 */
namespace Bradanor.PrivaVio.Core{
    public enum BitBltFlags : int
    {
        SRCCOPY = 0x00CC0020, /* dest = source                   */
    }
}
