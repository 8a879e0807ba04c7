/*
 * Routable matrix driven by the mouse. While live it listens to Clock.Root, so each tick marks it
 * out of date and the next Get runs Update. A left drag turns heading and pitch. A right drag
 * moves along Z, and both buttons together pan in X and Y, scaled by MovementSpeed.
 */
using System;
using Microsoft.DirectX;

namespace Bradanor.Wh3D {

	[Serializable]
	public class OrbitController : RoutableValue {

		override protected void  MadeLive() {
 			base.MadeLive();
			StartListen(Clock.Root);
		}

		override protected void MadeNotLive() {
			StopListen(Clock.Root);
 			base.MadeNotLive();
		}

		public Vector3 Position;
		public Vector3 Center;
		public float Heading;
		public float Pitch;
		public float MovementSpeed;

		protected override void Update() {
			base.Update();
			
			Matrix tX = Matrix.RotationX(Pitch);
			Matrix tY = Matrix.RotationY(Heading);
			// t is built before this update's mouse changes, so rotation changes show in the
			// matrix only from the next update.
			Matrix t = tX*tY;

			if (UI.Mouse.Left || UI.Mouse.Right) {
				if (UI.Mouse.Left && !UI.Mouse.Right) {
					Heading = Heading + (UI.Mouse.Pos.X-UI.MousePrev.Pos.X);
					Pitch = Pitch - (UI.Mouse.Pos.Y-UI.MousePrev.Pos.Y);
					// Pitch stays within ±0.499π, just short of straight up or down.
					Pitch = Math.Max(Math.Min(Pitch,(float)Math.PI*(.5f-.001f)),(float)-Math.PI*(.5f-.001f));
				} else if (!UI.Mouse.Left && UI.Mouse.Right) {
					Position.Z += (UI.Mouse.Pos.Y-UI.MousePrev.Pos.Y)*MovementSpeed;
				} else {
					Vector2 diff = (UI.Mouse.Pos - UI.MousePrev.Pos)*MovementSpeed;
					Position.X -= diff.X;
					Position.Y -= diff.Y;
				}
			}

			// Row-vector order: translate by Position, rotate by pitch and then heading, then
			// translate to Center.
			val = Matrix.Translation(Position) * t * Matrix.Translation(Center);
		}
	}
}
