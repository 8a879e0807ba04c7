namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Zusammenfassung für IRelocate.
	/// </summary>
	public interface IRelocate
	{
		/// <summary>
		/// Hands the implementer a mouse position event to relocate by.
		/// </summary>
		void Relocate(MousePositionEventArg e);
	}
}
