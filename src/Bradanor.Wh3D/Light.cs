using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D {
	[Serializable]
	abstract
	public class Light : Node,D3DDevice.INotify {
		static ArrayList liveLights = new ArrayList();
		InputPin ambient = new InputPin(Vector3.Empty);
		InputPin diffuse = new InputPin(new Vector3(1.0f,1.0f,1.0f));
		InputPin specular = new InputPin(new Vector3(1.0f,1.0f,1.0f));

		public InputPin Ambient {
			get { return ambient; }
		}
		public InputPin Diffuse {
			get { return diffuse; }
		}
		public InputPin Specular {
			get { return specular; }
		}

		/**
		 * Not atomic, need to know who is calling, no locking
		 */
		void FlipNoUnlock() {
			// The flag toggles, so calls must alternate on and off; two calls for the same reason
			// cancel each other.
			currentlyActive = !currentlyActive;
			if (currentlyActive) {
				Node.activeLights.Add(this,null);
				// Committing only when switched on keeps the device light current before it is
				// enabled.
				Commit();
			} else {
				Node.activeLights.Remove(this);
			}
			D3DDevice.Device.Lights[devID].Enabled = currentlyActive;
		}
		internal object context;

		ColorValue ConvColor(InputPin cv) {
			Vector3 v = (Vector3) cv.Val;
			// Ambient and diffuse are halved; specular is not. This is presumably paired with the
			// Modulate2X texture stage.
			return new ColorValue(0.5f*v.X,0.5f*v.Y,0.5f*v.Z);
		}
		ColorValue ConvColor2(InputPin cv) {
			Vector3 v = (Vector3) cv.Val;
			return new ColorValue(v.X,v.Y,v.Z);
		}
		virtual protected void SetDeviceStates(Microsoft.DirectX.Direct3D.Light res) {
			res.AmbientColor = ConvColor(Ambient);
			res.DiffuseColor = ConvColor(Diffuse);
			res.SpecularColor = ConvColor2(Specular);
		}
		int devID;
		bool currentlyActive;
		object camera;
		int renderGen;
		/**
		 * Only makes observable changes when the object is active.
		 * Updates the dependencies and makes the light active if it is up to date with the current camera
		 */
		public void Commit() {
			IsLive=true;

			int rg = Engine.RenderGeneration;
			object c = CurCamera;
			// The device light is rewritten at most once per camera and render generation.
			if (c != camera || rg != renderGen) {
				camera = c;
				renderGen = rg;

				Microsoft.DirectX.Direct3D.Light res = D3DDevice.Device.Lights[devID];
				SetDeviceStates(res);
				res.Update();
			}
		}
		/**
		 * Depend on the lights not in superposition
		 * to be turned off.
		 * They should all be turned off when in lights superposition
		 */
		public void Flip() {
			IsLive =true;
			FlipNoUnlock();
		}

		protected override void MadeLive() {
			base.MadeLive();
			D3DDevice.AttachNotify(this);
		}
		protected override void MadeNotLive() {
			D3DDevice.DetachNotify(this);
			base.MadeNotLive();
		}
		public void Init() {
			// dx is not ready for us
					
		}
		public void Delete() {
			// no extra resources to return to dx
		}
		public void Validate() {
			// dx is ready for us, 
			int free;
			// Reuses the first empty slot so that device light indices stay compact.
			for (free=0;free<liveLights.Count;free++)
				if (liveLights[free]==null)
					break;
			if (free==liveLights.Count)
				liveLights.Add(this);
			else
				liveLights[free]=this;

			devID = free;

			Trace.Assert(!currentlyActive);

			// Set one generation behind so the next Commit always writes the device light.
			renderGen = Engine.RenderGeneration-1;
		}
		public void Invalidate() {
			if (currentlyActive) {
				// A light that is on when the device is lost is switched off and recorded in the
				// current lighting context's superposition.
				FlipNoUnlock();
				Node.FlipInSuperposition(this);
			}
			// Frees the slot for the next Validate to reuse.
			liveLights[devID] = null;
		}
	}

}
