// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the members Bradanor.Wh3D calls. No renderer: the device holds the states it is given, reports
// plain caps, draws nothing and is never lost.
using System;
using System.Collections;

namespace Microsoft.DirectX.Direct3D
{
	public class Device
	{
		public Viewport Viewport;
		public readonly Transforms Transform = new Transforms();
		public readonly RenderStateManager RenderState = new RenderStateManager();
		public readonly TextureStateManager[] TextureState = new TextureStateManager[8];
		public readonly SamplerStateManager[] SamplerState = new SamplerStateManager[16];
		public readonly LightsCollection Lights = new LightsCollection();
		private Hashtable renderStates = new Hashtable();
		private EventHandler deviceLost;
		private EventHandler deviceReset;

		public event EventHandler DeviceLost
		{
			add { deviceLost += value; }
			remove { deviceLost -= value; }
		}

		public event EventHandler DeviceReset
		{
			add { deviceReset += value; }
			remove { deviceReset -= value; }
		}

		public Device()
		{
			for (int i = 0; i < TextureState.Length; i++)
				TextureState[i] = new TextureStateManager();
			for (int i = 0; i < SamplerState.Length; i++)
				SamplerState[i] = new SamplerStateManager();
		}

		/// <summary>No anisotropic or linear-mipmap filtering, anisotropy 1.</summary>
		public Caps DeviceCaps
		{
			get
			{
				Caps caps = new Caps();
				caps.MaxAnisotropy = 1;
				return caps;
			}
		}

		public void SetRenderState(RenderStates state, int value)
		{
			renderStates[state] = value;
		}

		public bool CheckCooperativeLevel()
		{
			return true;
		}

		public void BeginScene()
		{
		}

		public void EndScene()
		{
		}

		public void Clear(ClearFlags flags, int color, float z, int stencil)
		{
		}
	}
}
