// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Holders of the device states Bradanor.Wh3D sets; they only keep what they are given.
using System.Collections;

namespace Microsoft.DirectX.Direct3D
{
	public struct Viewport
	{
		public int Width;
		public int Height;
	}

	public class Transforms
	{
		public Matrix Projection = Matrix.Identity;
	}

	public class RenderStateManager
	{
		public bool AlphaBlendEnable;
		public bool AlphaTestEnable;
		public Compare AlphaFunction;
		public int ReferenceAlpha;
	}

	public class TextureStateManager
	{
		public TextureOperation ColorOperation;
		public TextureOperation AlphaOperation;
	}

	public class SamplerStateManager
	{
		public int MaxAnisotropy = 1;
		public TextureFilter MagFilter;
		public TextureFilter MinFilter;
		public TextureFilter MipFilter;
	}

	public struct FilterCaps
	{
		public bool SupportsMagnifyAnisotropic;
		public bool SupportsMinifyAnisotropic;
		public bool SupportsMipMapLinear;
	}

	public struct Caps
	{
		public int MaxAnisotropy;
		public FilterCaps TextureFilterCaps;
	}

	/// <summary>Device lights by index; a light is made on first use.</summary>
	public class LightsCollection
	{
		private ArrayList lights = new ArrayList();

		public Light this[int index]
		{
			get
			{
				while (lights.Count <= index)
					lights.Add(new Light());
				return (Light)lights[index];
			}
		}
	}
}
