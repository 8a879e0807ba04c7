namespace Bradanor.PrivaVio.IO
{
	public enum SerializationFlags : int
	{
		Snapshot = 0,
		WorkArea = 1,
		Layer = 2,
		OnlyPreview = 3
	}
}
