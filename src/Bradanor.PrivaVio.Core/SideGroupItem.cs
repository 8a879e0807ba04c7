/*
 * Explicit values 0 to 5 for the items of the side group, with Undefined last.
 */
namespace Bradanor.PrivaVio.Core{
    public enum SideGroupItem : int
    {
        Had = 0x00,
        Ear = 0x01,
        NoseSide = 0x02,
        Nostril = 0x03,
        Eye = 0x04,
        Undefined = 0x05,
    }
}
