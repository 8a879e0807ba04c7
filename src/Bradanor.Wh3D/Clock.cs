/*
 * Accumulates simulated time and signals every listener when it advances.
 */
using System;

namespace Bradanor.Wh3D {

	public class Clock : DependentObject {
		public static Clock Root {
			get { return root; }
		}

		static Clock root = new Clock();
		
		TimeSpan time;

		public TimeSpan Time {
			get { return time; }
		}

		public void Tick(TimeSpan deltaTime) {
			time += deltaTime;
			// Setting false marks every listener out of date. Setting true straight after lets the
			// next Tick's false count as a change again.
			UpToDate = false;
			UpToDate = true;
		}
	}
}
