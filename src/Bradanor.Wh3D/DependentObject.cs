using System;
using System.Collections;

namespace Bradanor {

	namespace Wh3D {

		/**
		 * Describes the behavior of all objects that can change over time.
		 * Each object has a flag describing whether it's value is up to
		 * date or not.  If it is not up to date, whenever a global query
		 * for its value is made, then it will be made up to date.
		 *
		 * An object becomes out of date because something changes in it
		 * or in something it is derived from.  The objects it is derived
		 * from are said to be its source objects, and when they change,
		 * the change is propagated by setting the derived object to be
		 * out of date.
		 *
		 * All derived objects record what source they are derived from,
		 * and they keepa a list of who used them as sources.  Thus, when
		 * a source changes, the change gets propagated to all objects
		 * that might be affected by it.
		 *
		 * Basically a lot of time is saved by only computing
		 * a value when it is needed.
		 *
		 * The values possible are determined by the fields of the class.
		 * Some are atomic (a primitive value) while others are pointers
		 * to more DependentValues.  In this later case, there is an additional
		 * condition that these pointers are never changed throughout the
		 * lifetime of the value.
		 */

		[Serializable]
		public class DependentObject {

			//////////////////////////////////////////////////
			// Object functions

			/**
			 * Set the flag that determines whether the value is up
			 * to date or not.  If it changes, then propagate the change
			 * by telling all those listening to this value that it have changed.
			 */
			protected bool UpToDate {
				get { return upToDate; }
				set {
					// Only a real change propagates, which stops recursion when a listener is
					// reached twice or the graph has a cycle.
					if (value!=upToDate) {
						upToDate = value;
						// Only going out of date spreads; becoming up to date stays local, so each
						// listener refreshes on its own query.
						if (!value) {
							foreach (DependentObject d in listeners.Keys)
								d.UpToDate = false;							
						}
					}
				}
			}

			/**
			 * Makes the object listen to another.
			 * When that other's state changes, either by isLive switching from
			 * false to true, or by UpToDate switching from true to false, this
			 * DependentValue will also be up dated.
			 */
			protected void StartListen(DependentObject src) {
				// Add throws on a duplicate key, so listening twice to the same source is an
				// error.
				src.listeners.Add(this,null);
			}

			/**
			 * Makes the object stop listening to another
			 */
			protected void StopListen(DependentObject src) {
				src.listeners.Remove(this);
			}

			/// <summary>
			/// Used as a set: keys are the listeners and the values are always null.
			/// </summary>
			IDictionary listeners = new System.Collections.Specialized.HybridDictionary();
			/// <summary>
			/// Starts out of date, so the first query always computes.
			/// </summary>
			bool upToDate = false;
		}
	}
}
