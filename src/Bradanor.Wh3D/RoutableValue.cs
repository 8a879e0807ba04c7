namespace Bradanor {

	namespace Wh3D {

		/**
		 * Describes a routable value element -- a single piece of data
		 * that may affect the end result of the Worlds program.
		 *
		 * All routable values are active objects and may change themselves
		 * over time.  If they change, they propagate that change to their
		 * dependent objects.
		 *
		 * All routable values have dependent values (always at least one)
		 * and they may have a list of currently 'listening' client values
		 * that need to be told when this value changes.
		 */

		[System.Serializable]
		abstract
		public class RoutableValue : Object {
			protected object val;
		
			virtual protected void Update() {
				// Making the value live first lets subclasses link their sources before the value
				// is computed.
				IsLive = true;
				UpToDate = true;
			}

			/**
			 * Forces an up-to-date evaluation.
			 * Retrieves the internal data value.
			 */
			public object Get() {
				if (!UpToDate)
					Update();
				return val;
			}

			protected override void MadeNotLive() {
				// A value that is not live keeps no sources, so it must be recomputed when it
				// becomes live again.
				UpToDate = false;
				base.MadeNotLive();
			}
			

			public RoutableValue() {}
			public RoutableValue(object _val) {
				val = _val;
			}
		}		
	}
}
