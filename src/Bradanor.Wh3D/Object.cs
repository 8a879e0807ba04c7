namespace Bradanor {
	
	namespace Wh3D {		

		/**
		 * Provides component activation support
		 */

		[System.Serializable]
		public class Object : DependentObject, System.IDisposable {
			bool isLive;

			virtual protected void MadeLive() {}
			virtual protected void MadeNotLive() {}
			
			public bool IsLive {
				get { return isLive; }
				set {
					if (isLive != value) {
						isLive = value;
						if (value)
							MadeLive();
						else
							MadeNotLive();
					}
				}
			}

			void System.IDisposable.Dispose() {
				// Only a live object needs deactivating, so repeated Dispose calls do nothing.
				if (IsLive) {
					System.GC.SuppressFinalize(this);
					IsLive = false;
				}
			}

			~Object() {
				// No simple Dispose method, this is complicated by component hierarchy
				// must dispose from the top down.  Considering deactivation silly,
				// complicated, and error prone; most dependent objects are deterministic,
				// and must simply be surrounded a using(){} declaration.
				IsLive = false;
			}
		}
	}
}
