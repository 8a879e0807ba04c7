// OpenDialogFlagsEx: the OPENFILENAME_NT.FlagsEx values.
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum OpenDialogFlagsEx : int
	{
		OFN_EX_NOPLACESBAR = 0x00000001
	}
}
