/*
 * Names two orientations with implicit values: Vertical is 0 and Horizontal is 1.
 */
namespace Bradanor.PrivaVio.Effects
{
    public enum ZebraDirection
    {
        Vertical, Horizontal
    }
}
