// DlgType: the kind of marshal dialog that MarshalMessages.GETOBJECT reports.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum DlgType : int
	{
		Open,
		Save,
		Unknow
	}
}
