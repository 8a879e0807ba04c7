// IconType: the WM_SETICON icon kinds (ICON_SMALL).
namespace Bradanor.PrivaVio.MarshalDialogs
{
	internal enum IconType : uint
	{
		IconSmall = 0
	}
}
