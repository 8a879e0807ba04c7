// TypeMessage: the answer that a marshal dialog writes for MarshalMessages.GETVALUE.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum TypeMessage : int
	{
		Yes = 1
	}
}
