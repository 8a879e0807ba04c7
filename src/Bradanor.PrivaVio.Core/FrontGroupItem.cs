/*
 * Explicit zero-based values 0 to 7 for the items of the front group, with Undefined last.
 */
namespace Bradanor.PrivaVio.Core{
    public enum FrontGroupItem : int
    {
        LeftEye = 0x00,
        RightEye = 0x01,
        Mouth = 0x02,
        Had = 0x03,
        Nose = 0x04,
        LeftEar = 0x05,
        RightEar = 0x06,        
        Undefined = 0x07,
    }
}
