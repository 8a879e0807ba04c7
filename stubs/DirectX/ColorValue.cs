// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the members Bradanor.Wh3D calls; ToArgb computes for real.
using System;

namespace Microsoft.DirectX.Direct3D
{
	[Serializable]
	public struct ColorValue
	{
		private float r;
		private float g;
		private float b;
		private float a;

		public ColorValue(float red, float green, float blue)
		{
			r = red;
			g = green;
			b = blue;
			a = 1.0f;
		}

		/// <summary>0xAARRGGBB, each channel clamped to 0..1 and rounded as D3DX does; alpha is 1.</summary>
		public int ToArgb()
		{
			return (Channel(a) << 24) | (Channel(r) << 16) | (Channel(g) << 8) | Channel(b);
		}

		private static int Channel(float c)
		{
			if (c >= 1.0f)
				return 0xff;
			if (c <= 0.0f)
				return 0;
			return (int)(c * 255.0f + 0.5f);
		}
	}
}
