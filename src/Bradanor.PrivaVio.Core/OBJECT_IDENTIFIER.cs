namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Object ids of the parts of a window (Win32 OBJID_*), as GetScrollBarInfo takes them.
	/// </summary>
	public enum OBJECT_IDENTIFIER : int
	{
		OBJID_VSCROLL = unchecked((int)0xFFFFFFFB),
	}
}
