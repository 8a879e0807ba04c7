using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Part types as the assistant's catalogue names them, as numbers (SPartInfo's type): the
	/// EpiTypes values.
	/// </summary>
	public sealed class XmlPartType
	{
		public const int HAIR = (int)EpiTypes.PitHair;

		private XmlPartType()
		{
		}
	}
}
