// CommonDlgMessages: the messages sent to an explorer-style file dialog (CDM_FIRST = WM_USER + 100).
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum CommonDlgMessages : uint
	{
		CDM_GETSPEC        = 0x0400 + 100,
		CDM_GETFOLDERPATH  = 0x0400 + 102,
		CDM_SETCONTROLTEXT = 0x0400 + 104
	}
}
