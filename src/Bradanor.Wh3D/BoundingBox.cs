/*
 * Axis-aligned box that grows one point at a time through Contribute and reports how far a point
 * lies from it. Starting from MaxMin, the first point sets both corners.
 */
using Microsoft.DirectX;

namespace Bradanor.Wh3D {

	public struct BoundingBox {

		public Vector3 Lower;
		public Vector3 Upper;

		/// <summary>
		/// Starts with Lower at the largest and Upper at the smallest values, so the first Contribute sets both.
		/// </summary>
		public static BoundingBox MaxMin = new BoundingBox(
			new Vector3(float.MaxValue, float.MaxValue, float.MaxValue),
			new Vector3(float.MinValue, float.MinValue, float.MinValue));

		public BoundingBox(Vector3 lower, Vector3 upper) {
			Lower = lower;
			Upper = upper;
		}

		public void Contribute(Vector3 pt) {
			if (Lower.X > pt.X)
				Lower.X = pt.X;
			if (Lower.Y > pt.Y)
				Lower.Y = pt.Y;
			if (Lower.Z > pt.Z)
				Lower.Z = pt.Z;

			if (Upper.X < pt.X)
				Upper.X = pt.X;
			if (Upper.Y < pt.Y)
				Upper.Y = pt.Y;
			if (Upper.Z < pt.Z)
				Upper.Z = pt.Z;
		}

		/// <summary>
		/// Each axis takes the signed gap to the nearer face, or 0 when the point lies between the
		/// faces on that axis. The distance is the length of the resulting vector, so any point
		/// inside the box gives 0. Example: box (0,0,0)-(1,1,1) and point (3,1.5,0.5) give the
		/// vector (2,0.5,0), so the distance is about 2.06.
		/// </summary>
		public float ShortestDistance(Vector3 pt) {
			Vector3 vect;

			if (pt.X < Lower.X)
				vect.X = pt.X-Lower.X;
			else if (pt.X > Upper.X)
				vect.X = pt.X-Upper.X;
			else vect.X = 0;
			
			if (pt.Y < Lower.Y)
				vect.Y = pt.Y-Lower.Y;
			else if (pt.Y > Upper.Y)
				vect.Y = pt.Y-Upper.Y;
			else vect.Y = 0;

			if (pt.Z < Lower.Z)
				vect.Z = pt.Z-Lower.Z;
			else if (pt.Z > Upper.Z)
				vect.Z = pt.Z-Upper.Z;
			else vect.Z = 0;

			return vect.Length();
		}
	}
}
