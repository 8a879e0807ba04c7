/*
 * Grid-based lookup of values by 3D key. ContribBounds widens the min/max corners and must run
 * only while no grid exists. FindNearest maps a key to a single cell. It returns the value of the
 * closest key stored there, and only if that key is almost exactly equal.
 */
using System.Diagnostics;
using System.Collections;
using Microsoft.DirectX;

namespace Bradanor.Wh3D {
	public class Hash3D {

		const int hash3_subs = 48;

		Vector3 hash3_mi;
		Vector3 hash3_ma;
		ArrayList[,,] hash3;
			
		private Vector3 hash3_step;
		private Vector3 hash3_istep;
	
		public void ContribBounds(Vector3 key) {
			Trace.Assert(hash3 == null);
			hash3_mi.Minimize(key);
			hash3_ma.Maximize(key);
		}

		struct Pair {
			public Vector3 key;
			public object val;

			public Pair(Vector3 k, object v) {
				key=k;
				val=v;
			}
		}

		public object FindNearest(Vector3 key) {
			// The cell index is the offset from the minimum times the inverse step, truncated.
			// Indices past the last cell are clamped. Example: istep.X=2 and delt.X=3.7 give iX=7.
			Vector3 delt = key - hash3_mi;
			int iX = (int) (delt.X * hash3_istep.X);
			int iY = (int) (delt.Y * hash3_istep.Y);
			int iZ = (int) (delt.Z * hash3_istep.Z);
			if (iX > hash3.GetLength(0)-1)
				iX = hash3.GetLength(0)-1;
			if (iY > hash3.GetLength(1)-1)
				iY = hash3.GetLength(1)-1;
			if (iZ > hash3.GetLength(2)-1)
				iZ = hash3.GetLength(2)-1;
		
			ArrayList ibucket = hash3[iX,iY,iZ];
		
			if (ibucket == null)
				return null;
			
			object ans = null;
			float best = float.MaxValue;
			
			foreach (Pair p in ibucket) {
				Vector3 off = (p.key - key);
				float d = off.LengthSq();
				
				if (d < best) {
					best = d;
					ans = p.val;
				}
			}

			// best is a squared distance, so the cutoff 0.001 corresponds to a distance of about
			// 0.0316.
			if (best > 0.001)
				return null;

			return ans;
		}
	}
}
