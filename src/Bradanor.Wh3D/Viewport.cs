using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D
{
	/// <summary>
	/// Viewport - group that renders in its own viewport 
	/// </summary>
	[Serializable]
	public class Viewport : Group
	{
		public Camera Camera;
		public ColorValue Color;
			
		public override void Render()
		{
			Device device = D3DDevice.Device;
			// Colour and depth are cleared, with depth set to 1.0, the far end, before any member
			// draws.
			device.Clear(ClearFlags.Target | ClearFlags.ZBuffer,Color.ToArgb(),1.0f,0);
			// The outer camera is restored afterwards, so nodes rendered after this viewport keep
			// their own camera.
			Camera oldCam = CurCamera;
			CurCamera = Camera;
			base.Render();
			CurCamera = oldCam;
		}
	}
}
