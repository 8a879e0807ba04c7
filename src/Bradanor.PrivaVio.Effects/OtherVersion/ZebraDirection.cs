/*
 * Orientation choice for the zebra effect: either Vertical or Horizontal.
 */
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Effects
{
    public enum ZebraDirection
    {
        Vertical,
        Horizontal,
    }
}
