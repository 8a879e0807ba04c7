// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the members Bradanor.Wh3D calls; the maths computes for real.
using System;

namespace Microsoft.DirectX
{
	[Serializable]
	public struct Vector2
	{
		public float X;
		public float Y;

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			Vector2 r;
			r.X = a.X - b.X;
			r.Y = a.Y - b.Y;
			return r;
		}

		public static Vector2 operator *(Vector2 v, float s)
		{
			Vector2 r;
			r.X = v.X * s;
			r.Y = v.Y * s;
			return r;
		}
	}
}
