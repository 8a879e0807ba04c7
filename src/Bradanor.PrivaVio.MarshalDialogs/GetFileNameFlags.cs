// GetFileNameFlags: the OPENFILENAME.Flags values (OFN_*) that ExFileDialog sets.
using System;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	[Flags]
	internal enum GetFileNameFlags : int
	{
		OFN_NOCHANGEDIR        = 0x00000008,
		OFN_SHOWHELP           = 0x00000010,
		OFN_ENABLEHOOK         = 0x00000020,
		OFN_NOVALIDATE         = 0x00000100,
		OFN_PATHMUSTEXIST      = 0x00000800,
		OFN_FILEMUSTEXIST      = 0x00001000,
		OFN_EXPLORER           = 0x00080000,
		OFN_NODEREFERENCELINKS = 0x00100000,
		OFN_LONGNAMES          = 0x00200000,
		OFN_ENABLESIZING       = 0x00800000,
		OFN_DONTADDTORECENT    = 0x02000000
	}
}
