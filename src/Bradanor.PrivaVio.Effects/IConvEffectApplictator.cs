/*
 * Adds integer Intensity and Weight properties, both readable and settable, to the
 * IEffectApplictator contract.
 */
namespace Bradanor.PrivaVio.Effects
{
    public interface IConvEffectApplictator : IEffectApplictator
    {
        int Intensity { get; set; }
        int Weight { get; set; }
    }
}
