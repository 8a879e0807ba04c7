/*
 * Sets up a Direct3D point light at the translation row of its transform to camera space. Range is
 * effectively unlimited, and attenuation comes from the three Attenuation components. The default
 * (1,0,0) is constant only.
 */
using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D {
	[Serializable]
	public class PointLight : Light {

		InputPin attenuation = new InputPin(new Vector3(1,0,0));
		public InputPin Attenuation {
			get { return attenuation; }
		}

		protected override void SetDeviceStates(Microsoft.DirectX.Direct3D.Light res) {			
			base.SetDeviceStates(res);
			res.Type = LightType.Point;
						
			// A light that shares the camera's transform node sits at the camera origin.
			if (IsIdentityXForm(this,CurCamera)) {
				
				res.Position = Vector3.Empty;

			} else {
				Matrix loc = XFormToCamera;

				res.XPosition = loc.M41;
				res.YPosition = loc.M42;
				res.ZPosition = loc.M43;
			}
			// The square root of float.MaxValue is about 1.8e19.
			res.Range = (float) Math.Sqrt(float.MaxValue);
			Vector3 attn = (Vector3) Attenuation.Val;
			res.Attenuation0 = attn.X;
			res.Attenuation1 = attn.Y;
			res.Attenuation2 = attn.Z;
		}
	}
}
