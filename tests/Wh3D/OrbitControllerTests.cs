/*
 * Checks OrbitController against the static UI mouse state: a left drag turns the camera, and a
 * right drag moves it along Z.
 */
using Bradanor.Wh3D;
using Microsoft.DirectX;
using Xunit;

namespace PrivaVio.Tests.Wh3D
{
	public class OrbitControllerTests
	{
		[Fact]
		public void LeftDragTurnsTheCameraRightDragMovesItCloser()
		{
			OrbitController orbit = new OrbitController();
			orbit.Position = new Vector3(0, 0, -10);
			orbit.MovementSpeed = 1;
			UI.MousePrev = new Mouse();
			UI.Mouse = new Mouse();
			UI.Mouse.Left = true;
			UI.Mouse.Pos.X = 0.5f;
			UI.Mouse.Pos.Y = 10;

			orbit.Get();

			Assert.Equal(0.5f, orbit.Heading);
			// With a mouse Y of 10, pitch is expected just above minus pi over two (about
			// -1.5708), not 10.
			Assert.True(orbit.Pitch < -1.5f && orbit.Pitch > -1.571f);

			OrbitController zoom = new OrbitController();
			zoom.Position = new Vector3(0, 0, -10);
			zoom.MovementSpeed = 1;
			UI.Mouse.Left = false;
			// UI.Mouse keeps its Pos from the first part, so a Y of 10 at speed 1 should carry Z
			// from -10 to 0.
			UI.Mouse.Right = true;
			Matrix view = (Matrix)zoom.Get();

			Assert.Equal(0f, zoom.Position.Z);
			Assert.Equal(0f, view.M43, 3);
		}
	}
}
