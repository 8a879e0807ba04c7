// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the members Bradanor.Wh3D calls; the maths computes for real.
using System;

namespace Microsoft.DirectX
{
	[Serializable]
	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Vector3 Empty
		{
			get { return new Vector3(); }
		}

		public float LengthSq()
		{
			return X * X + Y * Y + Z * Z;
		}

		public float Length()
		{
			return (float)Math.Sqrt(LengthSq());
		}

		public void Minimize(Vector3 v)
		{
			X = Math.Min(X, v.X);
			Y = Math.Min(Y, v.Y);
			Z = Math.Min(Z, v.Z);
		}

		public void Maximize(Vector3 v)
		{
			X = Math.Max(X, v.X);
			Y = Math.Max(Y, v.Y);
			Z = Math.Max(Z, v.Z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}
	}
}
