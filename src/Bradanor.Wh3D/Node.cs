/*
 * Scene-graph node that caches transforms to the current camera. A live node records its transform
 * node, which is itself when Transform has a value and otherwise its parent's. It also records the
 * parent's transform node as the next link toward the root. Setting CurCamera walks the camera's
 * chain upward and stamps each link with camera-relative matrices. XFormToCamera fills in other
 * nodes lazily, once per render generation and camera. Nested lighting contexts decide which
 * Direct3D lights are switched on. Each context keeps a set of lights flipped while it was
 * current, and active lights are committed once per camera and generation.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using System.Collections.Specialized;

namespace Bradanor.Wh3D {
	/**
	 * A node is transformable, and possibly renderable.
	 * A node without a transform of its own uses the transform node
	 * of its parent; a node with a transform is its own transform node.
	 */

	[Serializable]
	public class Node : Object {

		//////////////////////////////////////////////////////////////////////
		private Node transformNode;	// NOT DEFAULT IF TRANSFORMABLE
		/// <summary>
		/// The parent's transform node is null at the top of the chain.
		/// </summary>
		private Node parentTransformNode; 

		/// <summary>
		/// Created only for nodes with their own transform. toWorldDep listens to Transform and to
		/// the parent transform node's toWorldDep, so a change higher up marks it out of date.
		/// fromWorldDep listens to toWorldDep.
		/// </summary>
		private PrivateDep toWorldDep;
		private PrivateDep fromWorldDep;

		public static Camera CurCamera {
			get { return curCamera; }
			set {
				if (value != curCamera) {
					// stack starts at identity and is multiplied by each transform on the way up.
					// Each link therefore gets the product of the links below it as
					// xformFromCamera, and the inverse of that as xformToCamera. Example: the
					// camera's own transform node gets identity, and its parent link gets that
					// node's transform.
					Matrix stack = Matrix.Identity;
					for (Node n = GetTransformNode(value); n != null; n = n.parentTransformNode) {
						
						// cache all
						n.IsLive = true;

						n.xformToCameraCamera = n.xformFromCameraCamera = value;
						n.xformToCameraGen = n.xformFromCameraGen = Engine.RenderGeneration;

						n.xformFromCamera = stack;
						// Invert writes the determinant of the source. Storing its reciprocal
						// gives the determinant of the inverse.
						n.xformToCamera = Matrix.Invert(ref n.xformToCameraDet,stack);
						n.xformToCameraDet = 1f/n.xformToCameraDet;

						stack = stack * (Matrix) n.Transform.Val;
					}
					
					// After the loop, stack holds the whole chain, so its inverse maps root space
					// to camera space. With a null camera the loop is skipped and both matrices
					// are identity.
					rootXFormFromCamera = stack;
					rootXFormToCamera = Matrix.Invert(ref rootXFormToCameraDet,stack);
					rootXFormToCameraDet = 1f/rootXFormToCameraDet;
											
					if (value!=null)
						D3DDevice.Device.Transform.Projection = value.ProjectionMatrix;
					else
						D3DDevice.Device.Transform.Projection = Matrix.Identity;
					
					curCamera = value;
				}
			}
		}

		//////////////////////////////////////////////////////////////////////
		// Graph Management
		Group parent;

		public Group Parent {
			get {
				return parent;
			}
			set {
				if (parent!=value) {
					// Dropping liveness first unhooks the dependencies from the old chain. The
					// next IsLive=true rebuilds them against the new parent.
					IsLive = false;	// ensure change is noticed in time
					parent = value;
				}
			}
		}

		//////////////////////////////////////////////////////////////////////
		// Activation Support

		protected override void MadeLive() {
			// The parent is made live first so that its transform node is known before this node
			// copies or links to it.
			base.MadeLive();

			Node nt;
			if (Parent != null) {
				Parent.IsLive = true;
				
				nt = GetTransformNode(Parent);
							
				// Example: a root without a transform has a null transform node. Its child with a
				// transform is its own transform node, and that child's parentTransformNode is
				// null.
				if (Transform.Val == null)
					transformNode = nt;
				else
					transformNode = this;					

				parentTransformNode = nt;
			} else {
				nt = null;
				if (Transform.Val == null)
					transformNode = null;
				else
					transformNode = this;					

				parentTransformNode = null;
			}

			if (Transform.Val != null) {
				// Stamping the previous generation makes the first XFormToCamera call in the
				// current generation recompute.
				xformToCameraGen = xformFromCameraGen = Engine.RenderGeneration-1;
				
				// In the case that we are a TN node,
				// Everything in our sub-tree is off, nothing in our sub-tree has changed yet,
				// we have depended on everything just like its parent did

				toWorldDep = new PrivateDep();
				toWorldDep.StartListen(Transform);

				if (nt!=null) {
					toWorldDep.StartListen(nt.toWorldDep);
				}

				fromWorldDep = new PrivateDep();
				fromWorldDep.StartListen(toWorldDep);

				toWorldDep.UpToDate = false;
				fromWorldDep.UpToDate = false;
			}

		}
		/// <summary>
		/// Reverses MadeLive, using parentTransformNode to unhook before clearing it. Only nodes
		/// with their own transform have dependencies to remove.
		/// </summary>
		protected override void MadeNotLive() {
			if (toWorldDep != null) {
				fromWorldDep.StopListen(toWorldDep);
				fromWorldDep = null;

				if (parentTransformNode!=null) {
					toWorldDep.StopListen(parentTransformNode.toWorldDep);
				}
				toWorldDep.StopListen(Transform);
				toWorldDep = null;
			}
			transformNode = null;
			parentTransformNode = null;
			base.MadeNotLive();
		}

		//////////////////////////////////////////////////////////////////////
		// Action Interface

		virtual public void Action(TimeSpan deltaTime) {}

		virtual public void Render() {}

		//////////////////////////////////////////////////////////////////////
		// Transformable Support

		private Matrix xformToCamera;
		private int xformToCameraGen;
		private Node xformToCameraCamera;
		private float xformToCameraDet;

		private Matrix xformFromCamera;
		private int xformFromCameraGen;
		private Node xformFromCameraCamera;

		private static Matrix rootXFormToCamera = Matrix.Identity;
		private static float rootXFormToCameraDet = 1;
		private static Matrix rootXFormFromCamera = Matrix.Identity;
		private static float rootXFormFromCameraDet = 1;

		private InputPin transform = new InputPin();
		public InputPin Transform {
			get { return transform; }
		}

		private static Camera curCamera;

		/// <summary>
		/// Reading through here makes the node live, so its transformNode has been computed. Null
		/// gives null.
		/// </summary>
		public static Node GetTransformNode(Node n) {
			if (n==null)
				return null;
			n.IsLive = true;
			return n.transformNode;
		}

		/// <summary>
		/// Two nodes share a coordinate frame exactly when they resolve to the same transform node.
		/// </summary>
		public static bool IsIdentityXForm(Node from,Node to) {
			return GetTransformNode(from)==GetTransformNode(to);
		}

		/// <summary>
		/// Recomputes at most once per render generation and camera. The result is the node's own
		/// transform times the parent transform node's camera transform, applied recursively up the
		/// chain. With no parent link, the root-to-camera matrix is appended only when the camera
		/// has a transform node.
		/// </summary>
		void updateXFormToCamera_TN() {
			IsLive = true;

			int rg = Engine.RenderGeneration;
			Node camera = GetTransformNode(CurCamera);
			if (xformToCameraGen != rg || xformToCameraCamera != camera) {
				xformToCameraCamera = camera;
				xformToCameraGen = rg;

				xformToCamera = (Matrix) Transform.Val;

				if (parentTransformNode!=null)
					xformToCamera *= parentTransformNode.XFormToCamera;
				else if (parentTransformNode != camera)
					xformToCamera *= rootXFormToCamera;
			}
		}

		public static Matrix XFormFromRootToCamera {
			get { return rootXFormToCamera; }
		}

		/// <summary>
		/// Checked in order: the camera's transform node maps to identity, and a node with no
		/// transform anywhere above it uses root-to-camera. A node sharing an ancestor's transform
		/// node defers to that ancestor. Only a node that is its own transform node computes.
		/// </summary>
		public Matrix XFormToCamera {
			get {
				if (this==GetTransformNode(CurCamera))
					return Matrix.Identity;

				Node tn = GetTransformNode(this);
				if (tn == null)
					return rootXFormToCamera;
				if (tn != this)
					return tn.XFormToCamera;

				updateXFormToCamera_TN();
				return xformToCamera;
			}
		}

		//////////////////////////////////////////////////////////////////////
		// Renderable Support

		protected static IDictionary activeLights = new HybridDictionary();
		/// <summary>
		/// ieLights holds the lights this node flips when its lighting context is pushed.
		/// ieLightsSuperposition holds lights flipped through FlipInSuperposition while this node
		/// was the current context.
		/// </summary>
		private IDictionary ieLights;

		private IDictionary ieLightsSuperposition;

		/// <summary>
		/// Toggles membership, so a light flipped twice drops out and the set keeps only lights
		/// flipped an odd number of times. The call does nothing when there is no current context.
		/// </summary>
		protected static void FlipInSuperposition(Light l) {
			if (curLightingContext != null) {
				IDictionary ls = curLightingContext.ieLightsSuperposition;
				if (ls != null && ls.Contains(l)) {
					ls.Remove(l);
				} else {
					if (ls == null) {
						ls = new HybridDictionary();
						curLightingContext.ieLightsSuperposition = ls;
					}
					ls.Add(l,null);
				}
			}
		}

		//////////////////////////////////////////////////////////////////////
		// Lighting Context Management
		Node lightingContext;	// DEFAULT=null, refers to the node whose context this is
		Node oldLightingContext;

		int isLightingContextSet;
		static Node curLightingContext = null;
		static Node lightingContextDelayed = null;

		/// <summary>
		/// These record the camera and generation of the last commit of active lights.
		/// </summary>
		static object lightsCamera;
		static int lightsRenderGen;

		/// <summary>
		/// Pushes nest through a counter, and only the outermost one flips this node's lights. It
		/// asserts that no context is current.
		/// </summary>
		public void PushLightingContext_Immediate() {
			if (isLightingContextSet++ == 0) {
				Trace.Assert(lightingContextDelayed == null);
				Trace.Assert(curLightingContext == null);

				if (ieLights != null) {
					foreach (Light l in ieLights.Keys)
						l.Flip();
				}
				
				lightingContext = null;
			}
		}

		/// <summary>
		/// The outermost pop flips the current context's superposition lights back and clears that
		/// context. It then flips this node's own lights again, undoing the push.
		/// </summary>
		public void PopLightingContext_Immediate() {
			isLightingContextSet--;
			Trace.Assert(isLightingContextSet >= 0);

			if (isLightingContextSet==0) {
				Trace.Assert(lightingContextDelayed == null);
				if (curLightingContext != null) {
					if (curLightingContext.ieLightsSuperposition != null) {
						foreach (Light l in curLightingContext.ieLightsSuperposition.Keys) {
							l.Flip();
						}
					}
					curLightingContext = null;
				}
								
				if (ieLights != null) {
					foreach (Light l in ieLights.Keys)
						l.Flip();
				}				
			}
		}

		public void PushLightingContext_Delayed() {}
		
		public void PopLightingContext_Delayed() {}

		private IEnumerable getLights(IDictionary ldict) {
			if (ldict==null)
				return null;
			return ldict.Keys;
		}

		/// <summary>
		/// Moves from the current context's flipped set to this node's context's set with the
		/// fewest flips. Lights in both sets are tagged through context and left alone. Lights only
		/// in the old set are flipped back, and lights only in the new set are flipped. Example:
		/// old {A,B} and new {B,C} flip A and C only. Active lights are then committed if the
		/// camera or generation changed.
		/// </summary>
		public void ApplyLightingContext() {
			IsLive = true;

			if (curLightingContext != lightingContext) {
				if (lightingContext != null) {
					if (curLightingContext != null) {
						IEnumerable l0 = getLights(lightingContext.ieLightsSuperposition);
						IEnumerable l1 = getLights(curLightingContext.ieLightsSuperposition);
						
						if (l0 != null) {
							foreach (Light l in l0)
								l.context = lightingContext;
						}
						if (l1 != null) {
							foreach (Light l in l1) {
								if (l.context == lightingContext)
									l.context = null;
								else
									l.Flip();
							}
						}
						if (l0 != null) {
							foreach (Light l in l0) {
								if (l.context == lightingContext) {
									l.Flip();
									l.context = null;
								}
							}
						}
					} else {
						if (lightingContext.ieLightsSuperposition != null) {
							foreach (Light l in lightingContext.ieLightsSuperposition.Keys)
								l.Flip();
						}	
					}
				} else {
					// This branch is reached only when the two contexts differ, so
					// curLightingContext is non-null here.
					if (curLightingContext.ieLightsSuperposition != null) {
						foreach (Light l in curLightingContext.ieLightsSuperposition.Keys)
								l.Flip();
					}
				}

				curLightingContext = lightingContext;
			}
		
			int rg = Engine.RenderGeneration;
			if (lightsCamera!=CurCamera || lightsRenderGen!=rg) {
				lightsCamera = CurCamera;
				lightsRenderGen = rg;
				
				foreach (Light l in activeLights.Keys)
					l.Commit();
			}
		}

		/// <summary>
		/// Add throws on a duplicate light. RemoveLight expects AddLight to have created the set
		/// already.
		/// </summary>
		public void AddLight(Light l) {
			if (ieLights==null)
				ieLights = new HybridDictionary();
			ieLights.Add(l,null);
		}
		public void RemoveLight(Light l) {
			ieLights.Remove(l);
		}
		
		//////////////////////////////////////////////////////////////////////
		// Support structures
		[Serializable]
		private class PrivateDep : DependentObject {
			/// <summary>
			/// Exposes DependentObject's protected members so that Node can wire up its two
			/// internal dependency objects.
			/// </summary>
			new public bool UpToDate {
				get { return base.UpToDate; }
				set { base.UpToDate = value; }
			}

			new public void StartListen(DependentObject src) { base.StartListen(src); }
			new public void StopListen(DependentObject src) { base.StopListen(src); }
		}

		//////////////////////////////////////////////////////////////////////
		// Common constructors / destructors
		public Node() {}
	}
}
