/*
 * Effect contract where Apply returns a bool and Transform takes a Bitmap and returns a Bitmap.
 */
using System.Drawing;

namespace Bradanor.PrivaVio.Effects
{
    public interface IEffectApplictator
    {
        bool Apply();
        Bitmap Transform(Bitmap b);
    }
}
