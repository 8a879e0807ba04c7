using System.Drawing;

namespace Bradanor.PrivaVio.Effects
{
	/// <summary>
	/// An effect that also exposes intensity and weight settings.
	/// </summary>
	public interface IConvEffectApplictator : IEffectApplictator
	{
		int Intensity
		{
			get;set;
		}

		int Weight
		{
			get;set;
		}

	}

	public interface IEffectApplictator
	{
		/// <summary>
		/// Returns the transformed bitmap; the preview code uses the returned object, not the one
		/// passed in.
		/// </summary>
		Bitmap Transform(Bitmap b);

		// no jazz here, just apply current option values
		bool Apply();
	}
}
