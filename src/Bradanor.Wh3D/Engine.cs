using System;
namespace Bradanor {

	namespace Wh3D {

		/** 
		 * Runs the engine: advances the clock and the root node's actions,
		 * and renders the root node once per render generation.
		 */
		public class Engine {
			public static Node Root {
				get { return root; }
				set {
					if (value!=root) {
						// Changing the root also restarts the action loop below.
						rootNotActed = true;
						root = value;
					}
				}
			}

			public static void TickTime(TimeSpan deltaTime) {
				// The tick must be positive.
				System.Diagnostics.Trace.Assert(deltaTime>TimeSpan.Zero);
				Clock.Root.Tick(deltaTime);
				
				rootNotActed = true;
				// If Action replaces the root, the loop runs again so the new root acts in this
				// same tick.
				while (root != null && rootNotActed) {
					Node r = root;
					rootNotActed = false;
					r.Action(deltaTime);
				}
			}

			static int renderGeneration = 0;
			public static int RenderGeneration {
				get { return renderGeneration; }
			}

			public static void Render() {
				// Raising the generation makes every per-generation cache stale for this frame.
				++renderGeneration;

				if (root != null)
					root.Render();

				// Ends any scene that rendering began.
				D3DDevice.InScene = false;
			}

			static bool rootNotActed;
			static Node root;
		}
	}
}
