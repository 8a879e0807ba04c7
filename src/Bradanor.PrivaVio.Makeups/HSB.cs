namespace Bradanor.PrivaVio.Makeups
{
	/// <summary>
	/// A colour as hue (degrees, 0..360), saturation and brightness (both 0..1).
	/// </summary>
	public struct HSB
	{
		/// <summary>
		/// All three components are zero, so Empty equals an HSB built from (0, 0, 0).
		/// </summary>
		public static readonly HSB Empty = new HSB();

		private double m_hue;
		private double m_saturation;
		private double m_brightness;

		/// <summary>
		/// Stores the values as given, with no range check.
		/// </summary>
		public HSB(double hue, double saturation, double brightness)
		{
			m_hue = hue;
			m_saturation = saturation;
			m_brightness = brightness;
		}

		public double Hue
		{
			get { return m_hue; }
		}

		public double Saturation
		{
			get { return m_saturation; }
		}

		public double Brightness
		{
			get { return m_brightness; }
		}
	}
}
