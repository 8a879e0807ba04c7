/*
 * Progress report handed to WorkAreaInfo's SerializeHook handlers; a handler that sets Cancel
 * makes CheckDSerialHookProgress stop the snapshot loop.
 */
namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Zusammenfassung für SerializeProgressEventArgs.
	/// </summary>
	public class SerializeProgressEventArgs
	{
		public readonly int CurrentProgress;
		public readonly int Maximum;
		private bool m_bCancel;
		public SerializeProgressEventArgs(int maximum, int current)
		{
			this.CurrentProgress =current;
			this.Maximum = maximum;
			this.Cancel = false;
		}
		
		public bool Cancel
		{
			get{return m_bCancel;}
			set{m_bCancel= value;}
		}
	}
}
