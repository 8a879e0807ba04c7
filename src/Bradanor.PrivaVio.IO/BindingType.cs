/*
 * Four int-backed binding kinds: General, Eyes, Lips and Lens.
 */
namespace Bradanor.PrivaVio.IO
{
	public enum BindingType : int
	{
		General = 0,
		Eyes = 1,
		Lips = 2,
		Lens = 3
	}
}
