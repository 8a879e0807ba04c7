// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the members Bradanor.Wh3D calls; the maths computes for real (row vectors, translation in M41..M43).
using System;

namespace Microsoft.DirectX
{
	[Serializable]
	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix Identity
		{
			get
			{
				Matrix m = new Matrix();
				m.M11 = m.M22 = m.M33 = m.M44 = 1.0f;
				return m;
			}
		}

		public static Matrix Translation(Vector3 v)
		{
			Matrix m = Identity;
			m.M41 = v.X;
			m.M42 = v.Y;
			m.M43 = v.Z;
			return m;
		}

		public static Matrix RotationX(float angle)
		{
			Matrix m = Identity;
			m.M22 = m.M33 = (float)Math.Cos(angle);
			m.M23 = (float)Math.Sin(angle);
			m.M32 = -m.M23;
			return m;
		}

		public static Matrix RotationY(float angle)
		{
			Matrix m = Identity;
			m.M11 = m.M33 = (float)Math.Cos(angle);
			m.M31 = (float)Math.Sin(angle);
			m.M13 = -m.M31;
			return m;
		}

		/// <summary>Left-handed perspective (D3DXMatrixPerspectiveFovLH); fovY is the vertical angle in radians.</summary>
		public static Matrix PerspectiveFovLH(float fovY, float aspect, float zn, float zf)
		{
			Matrix m = new Matrix();
			m.M22 = (float)(1.0 / Math.Tan(fovY / 2.0));
			m.M11 = m.M22 / aspect;
			m.M33 = zf / (zf - zn);
			m.M34 = 1.0f;
			m.M43 = -zn * zf / (zf - zn);
			return m;
		}

		/// <summary>Inverse by cofactors; determinant receives the determinant of m. A singular m gives all zeros.</summary>
		public static Matrix Invert(ref float determinant, Matrix m)
		{
			float s0 = m.M11 * m.M22 - m.M12 * m.M21;
			float s1 = m.M11 * m.M23 - m.M13 * m.M21;
			float s2 = m.M11 * m.M24 - m.M14 * m.M21;
			float s3 = m.M12 * m.M23 - m.M13 * m.M22;
			float s4 = m.M12 * m.M24 - m.M14 * m.M22;
			float s5 = m.M13 * m.M24 - m.M14 * m.M23;
			float c0 = m.M31 * m.M42 - m.M32 * m.M41;
			float c1 = m.M31 * m.M43 - m.M33 * m.M41;
			float c2 = m.M31 * m.M44 - m.M34 * m.M41;
			float c3 = m.M32 * m.M43 - m.M33 * m.M42;
			float c4 = m.M32 * m.M44 - m.M34 * m.M42;
			float c5 = m.M33 * m.M44 - m.M34 * m.M43;
			determinant = s0 * c5 - s1 * c4 + s2 * c3 + s3 * c2 - s4 * c1 + s5 * c0;
			Matrix r = new Matrix();
			if (determinant == 0.0f)
				return r;
			float d = 1.0f / determinant;
			r.M11 = (m.M22 * c5 - m.M23 * c4 + m.M24 * c3) * d;
			r.M12 = (-m.M12 * c5 + m.M13 * c4 - m.M14 * c3) * d;
			r.M13 = (m.M42 * s5 - m.M43 * s4 + m.M44 * s3) * d;
			r.M14 = (-m.M32 * s5 + m.M33 * s4 - m.M34 * s3) * d;
			r.M21 = (-m.M21 * c5 + m.M23 * c2 - m.M24 * c1) * d;
			r.M22 = (m.M11 * c5 - m.M13 * c2 + m.M14 * c1) * d;
			r.M23 = (-m.M41 * s5 + m.M43 * s2 - m.M44 * s1) * d;
			r.M24 = (m.M31 * s5 - m.M33 * s2 + m.M34 * s1) * d;
			r.M31 = (m.M21 * c4 - m.M22 * c2 + m.M24 * c0) * d;
			r.M32 = (-m.M11 * c4 + m.M12 * c2 - m.M14 * c0) * d;
			r.M33 = (m.M41 * s4 - m.M42 * s2 + m.M44 * s0) * d;
			r.M34 = (-m.M31 * s4 + m.M32 * s2 - m.M34 * s0) * d;
			r.M41 = (-m.M21 * c3 + m.M22 * c1 - m.M23 * c0) * d;
			r.M42 = (m.M11 * c3 - m.M12 * c1 + m.M13 * c0) * d;
			r.M43 = (-m.M41 * s3 + m.M42 * s1 - m.M43 * s0) * d;
			r.M44 = (m.M31 * s3 - m.M32 * s1 + m.M33 * s0) * d;
			return r;
		}

		/// <summary>a * b: a's transform first, then b's.</summary>
		public static Matrix operator *(Matrix a, Matrix b)
		{
			Matrix r;
			Row(a.M11, a.M12, a.M13, a.M14, b, out r.M11, out r.M12, out r.M13, out r.M14);
			Row(a.M21, a.M22, a.M23, a.M24, b, out r.M21, out r.M22, out r.M23, out r.M24);
			Row(a.M31, a.M32, a.M33, a.M34, b, out r.M31, out r.M32, out r.M33, out r.M34);
			Row(a.M41, a.M42, a.M43, a.M44, b, out r.M41, out r.M42, out r.M43, out r.M44);
			return r;
		}

		private static void Row(float x, float y, float z, float w, Matrix b, out float r1, out float r2, out float r3, out float r4)
		{
			r1 = x * b.M11 + y * b.M21 + z * b.M31 + w * b.M41;
			r2 = x * b.M12 + y * b.M22 + z * b.M32 + w * b.M42;
			r3 = x * b.M13 + y * b.M23 + z * b.M33 + w * b.M43;
			r4 = x * b.M14 + y * b.M24 + z * b.M34 + w * b.M44;
		}
	}
}
