// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the values Bradanor.Wh3D names, with Direct3D 9's numbers.
using System;

namespace Microsoft.DirectX.Direct3D
{
	public enum LightType
	{
		Point = 1,
		Directional = 3
	}

	public enum RenderStates
	{
		SourceBlend = 19,
		DestinationBlend = 20
	}

	public enum Compare
	{
		GreaterEqual = 7
	}

	public enum TextureOperation
	{
		Disable = 1,
		Modulate = 4,
		Modulate2X = 5
	}

	public enum TextureFilter
	{
		Linear = 2,
		Anisotropic = 3
	}

	[Flags]
	public enum ClearFlags
	{
		Target = 1,
		ZBuffer = 2
	}
}
