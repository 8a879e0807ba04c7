namespace Bradanor {
	
	namespace Wh3D {		
	
		/**
		 * Users of values might directly reference a value, and
		 * listen to it for changes, while they are listening, they
		 * are a dependent.  These users are usually pieces of code,
		 * but it is possible to have a values referencing other values.
		 *
		 * When a user is referencing a value, the value is a source
		 * of that refrence.  It is this reference relationship that
		 * causes the Source-Dependent relationship of values.
		 *
		 * Every source can refrence only one other value at a time,
		 * but when the reference is changed, all change dependentcies
		 * are also changed so that the old reference is natural for
		 * the last state of the program and the new reference is
		 * natural for the next state.
		 */

		[System.Serializable]
		public class InputPin : DependentObject {
			RoutableValue routable;
			object val;

			/**
			 * Adjust the value the source refers to overriding any value refered to
			 * from the database.
			 */
			public object Val {
				// Setting a local value drops any routed source.
				set {
					if (routable != null) {
						StopListen(routable);
						routable = null;
					}
					val = value;
					UpToDate = false;
				}
				get {
					// Reading the value marks the pin up to date, so later changes to its source
					// will propagate again.
					UpToDate = true;
					if (routable!=null)
						return routable.Get();
					return val;
				}
			}

			/**
			 * Change the value being refered to, overriding any
			 * locally reference value
			 */
			public RoutableValue Ref {
				get { return routable; }
				set {
					if (routable != null) {
						StopListen(routable);
					}
					// The local value is cleared, so the reference takes over from it.
					val = null;
					routable = value;
					if (routable != null) {
						StartListen(routable);
					}
					UpToDate = false;
				}
			}

			public InputPin() {}
			public InputPin(RoutableValue initialVal) {
				Ref = initialVal;
			}
			public InputPin(object initialVal) {
				Val = initialVal;
			}
		}
	}
}
