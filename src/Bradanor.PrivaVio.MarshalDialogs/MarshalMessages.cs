// MarshalMessages: the private messages (WM_USER + 1000, + 1001) by which FromHandle gets the
// managed dialog back from its window; ExFileDialog.ParentListner passes the same two on.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum MarshalMessages : int
	{
		GETVALUE  = 0x0400 + 1000,
		GETOBJECT = 0x0400 + 1001
	}
}
