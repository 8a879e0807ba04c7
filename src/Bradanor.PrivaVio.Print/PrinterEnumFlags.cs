using System;

namespace Bradanor.PrivaVio.Print
{
	/// <summary>
	/// The printers EnumPrinters lists (PRINTER_ENUM_* of winspool).
	/// </summary>
	[Flags]
	public enum PrinterEnumFlags : uint
	{
		PRINTER_ENUM_DEFAULT = 0x00000001,
		PRINTER_ENUM_LOCAL = 0x00000002,
		PRINTER_ENUM_CONNECTIONS = 0x00000004,
		PRINTER_ENUM_FAVORITE = 0x00000004,
		PRINTER_ENUM_NAME = 0x00000008,
		PRINTER_ENUM_REMOTE = 0x00000010,
		PRINTER_ENUM_SHARED = 0x00000020,
		PRINTER_ENUM_NETWORK = 0x00000040
	}
}
