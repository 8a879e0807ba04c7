using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D
{
	/// <summary>
	/// Node that represents the camera
	/// </summary>
	[Serializable]
	public class Camera : Node
	{
		/// <summary>
		/// PerspectiveFovLH treats this as a vertical angle in radians.
		/// </summary>
		public float FOV;
		public float NearPlane;
		public float FarPlane;

		/// <summary>
		/// Create a perspective projection matrix from Camera parameters
		/// </summary>
		/// <returns>Projection matrix</returns>
		public Matrix ProjectionMatrix {get {
				Device device = D3DDevice.Device;
				// The aspect ratio is taken from whichever device viewport is active when the
				// matrix is read; 800x600 gives 1.333. A height of zero produces an unusable
				// ratio.
				float aspect = (float)device.Viewport.Width / device.Viewport.Height;
				//create perspective projection
				return Matrix.PerspectiveFovLH(FOV,aspect,NearPlane,FarPlane);
		}}

		/// <summary>
		/// All fields stay zero here, so the projection is degenerate until FOV and the planes are
		/// set.
		/// </summary>
		public Camera() {}
		public Camera(float fov, float nearPlane, float farPlane)
		{
			FOV=fov;
			NearPlane = nearPlane;
			FarPlane = farPlane;
		}
	}
}
