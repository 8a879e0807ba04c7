using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Part subtypes as the assistant's catalogue names them, as numbers (SPartInfo.subtype): the
	/// EpiSubtypes values.
	/// </summary>
	public sealed class XmlSubType
	{
		public const int MALE = (int)EpiSubtypes.PitMale;

		private XmlSubType()
		{
		}
	}
}
