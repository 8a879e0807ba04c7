// Stand-in for Managed DirectX (Microsoft.DirectX / Direct3D), which does not exist under Mono.
// Only the members Bradanor.Wh3D calls; a device light holds its values and Update draws nothing.
namespace Microsoft.DirectX.Direct3D
{
	public class Light
	{
		public LightType Type;
		public Vector3 Position;
		public float XDirection;
		public float YDirection;
		public float ZDirection;
		public float Range;
		public float Attenuation0;
		public float Attenuation1;
		public float Attenuation2;
		public ColorValue AmbientColor;
		public ColorValue DiffuseColor;
		public ColorValue SpecularColor;
		public bool Enabled;

		public float XPosition
		{
			get { return Position.X; }
			set { Position.X = value; }
		}

		public float YPosition
		{
			get { return Position.Y; }
			set { Position.Y = value; }
		}

		public float ZPosition
		{
			get { return Position.Z; }
			set { Position.Z = value; }
		}

		public void Update()
		{
		}
	}
}
