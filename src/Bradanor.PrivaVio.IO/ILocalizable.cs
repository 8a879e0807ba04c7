/*
 * Contract for types that localize themselves through a given Localizer.
 */
namespace Bradanor.PrivaVio.IO
{
	public interface ILocalizable
	{
		void Localize(Localizer localizer);
	}
}
