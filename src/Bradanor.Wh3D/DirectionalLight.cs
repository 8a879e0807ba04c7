/*
 * Sets up a Direct3D directional light after the base colors. Its direction is the third row of
 * the light's transform to camera space, which is the local Z axis.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D {
	[Serializable]
	public class DirectionalLight : Light {

		override protected void SetDeviceStates(Microsoft.DirectX.Direct3D.Light res) {
			base.SetDeviceStates(res);
			res.Type = LightType.Directional;

			Matrix loc = XFormToCamera;

			res.XDirection = loc.M31;
			res.YDirection = loc.M32;
			res.ZDirection = loc.M33;
		}
	}
}
