/*
 * Holds the single Direct3D device as static state and keeps registered INotify listeners in step
 * with it. Replacing Device deletes listeners' resources on the old device and initializes them on
 * the new one, moving the lost and reset event hooks across. IsValid follows those events. When it
 * turns true, it reapplies render, texture and sampler state before calling Validate on listeners.
 * InScene wraps BeginScene and EndScene.
 */
using System;
using System.Collections;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

using System.Collections.Specialized;

namespace Bradanor.Wh3D {

	public class D3DDevice {

		static Microsoft.DirectX.Direct3D.Device device;

		//////////////////////////////////////////////////
		// Notifications
		public interface INotify {
			void Init();
			void Delete();
			void Validate();
			void Invalidate();
		}

		/// <summary>
		/// Brings a late listener up to the current state in the same order the Device setter uses:
		/// Init, then Validate. HybridDictionary.Add throws if the same listener is attached twice.
		/// </summary>
		public static void AttachNotify(INotify n) {
			if (device != null)
				n.Init();
			if (isValid)
				n.Validate();
			notifySet.Add(n,null);
		}

		/// <summary>
		/// Undoes AttachNotify in reverse order: Invalidate comes before Delete.
		/// </summary>
		public static void DetachNotify(INotify n) {
			if (isValid)
				n.Invalidate();
			if (device != null)
				n.Delete();
			notifySet.Remove(n);
		}

		static IDictionary notifySet = new HybridDictionary();
		

		//////////////////////////////////////////////////
		// Global Device State
		
		public static Microsoft.DirectX.Direct3D.Device Device {
			get { return device; }
			set {
				// Invalidating first lets listeners let go of device state while the old device is
				// still assigned. Only after that are their resources deleted and the events
				// unhooked.
				if (value != device) {					
					IsValid = false;

					if (device != null) {
						foreach (INotify n in notifySet.Keys)
							n.Delete();

						device.DeviceLost -= new EventHandler(OnLost);
						device.DeviceReset -= new EventHandler(OnReset);
					}

					device = value;

					if (value != null) {
						value.DeviceLost += new EventHandler(OnLost);
						value.DeviceReset += new EventHandler(OnReset);

						foreach (INotify n in notifySet.Keys)
							n.Init();

						// Validity starts from whether the new device can render now. If it
						// cannot, OnReset turns it on later.
						IsValid = value.CheckCooperativeLevel();
					}
				}
			}
		}

		public static int TotalPrimitives;
		public static int TotalVertices;
		
		static void OnLost(object sender, EventArgs e) {
			IsValid = false;
		}
		static void OnReset(object sender, EventArgs e) {
			IsValid = true;
		}
		
		static bool isValid = false;
		/// <summary>
		/// Acts only on a change. Device state set here is reapplied on every transition to valid,
		/// such as after a reset, and before any listener's Validate runs.
		/// </summary>
		static bool IsValid {
			get { return isValid; }
			set {
				if (value!=isValid) {
					isValid = value;
					if (value) {

						device.RenderState.AlphaBlendEnable = false;
						device.SetRenderState(RenderStates.SourceBlend,5);
						device.SetRenderState(RenderStates.DestinationBlend,6);

						// Will be handled only in pixels with partial coverage, but
						// it gets all the edge pixels of anything even if only a sliver
						device.RenderState.AlphaTestEnable = true;
						device.RenderState.AlphaFunction = Compare.GreaterEqual;
						// With GreaterEqual and reference 96, pixels whose alpha is below 96 are
						// discarded.
						device.RenderState.ReferenceAlpha = 96;

						device.TextureState[0].ColorOperation = TextureOperation.Modulate2X;
						device.TextureState[0].AlphaOperation = TextureOperation.Modulate;
						device.SamplerState[0].MaxAnisotropy = device.DeviceCaps.MaxAnisotropy;
						
						device.TextureState[1].ColorOperation = TextureOperation.Disable;

						// Magnify and minify filters fall back to linear when anisotropic
						// filtering is not supported. The mip filter is set only when linear
						// mipmapping is supported.
						if (device.DeviceCaps.TextureFilterCaps.SupportsMagnifyAnisotropic)
							device.SamplerState[0].MagFilter = TextureFilter.Anisotropic;
						else
							device.SamplerState[0].MagFilter = TextureFilter.Linear;

						if (device.DeviceCaps.TextureFilterCaps.SupportsMinifyAnisotropic)
							device.SamplerState[0].MinFilter = TextureFilter.Anisotropic;
						else
							device.SamplerState[0].MinFilter = TextureFilter.Linear;

						if (device.DeviceCaps.TextureFilterCaps.SupportsMipMapLinear)
							device.SamplerState[0].MipFilter = TextureFilter.Linear;

						foreach (INotify n in notifySet.Keys)
							n.Validate();
					} else {
						foreach (INotify n in notifySet.Keys)
							n.Invalidate();
					}
				}
			}
		}

		static bool inScene = false;
		/// <summary>
		/// BeginScene or EndScene runs only when the value changes, so repeated sets do nothing.
		/// Device must be non-null when the value changes.
		/// </summary>
		public static bool InScene {
			get { return inScene; }
			set {
				if (value != inScene) {
					if (value)
						Device.BeginScene();
					else
						Device.EndScene();
					inScene = value;
				}
			}
		}
	}
}
