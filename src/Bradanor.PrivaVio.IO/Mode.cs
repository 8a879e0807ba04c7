/*
 * Three int-backed modes: Local (0), Network (1), RegisteredNetwork (2).
 */
namespace Bradanor.PrivaVio.IO
{
	public enum Mode : int
	{
		Local = 0,
		Network = 1,
		RegisteredNetwork = 2
	}
}
