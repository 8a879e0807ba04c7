/*
 * Selects what WorkAreaInfo writes; Snapshot adds the preview and drops snapshots.
 */
namespace Bradanor.PrivaVio.IO
{
	public enum SerializationFlags : int
	{
		Snapshot = 0,
		WorkArea = 1,
		Layer = 2,
		OnlyPreview = 3,
		SaveBaseImage = 0x04,
		SaveAll = 0xFC,
		None = 0
	}
}
