// WndState: the SetWindowPos flags (SWP_*) that ExCommonDialog.CenterDialog uses.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum WndState : uint
	{
		NOSIZE    = 0x0001,
		NONZORDER = 0x0004
	}
}
