using System;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// How GradientPanel draws its shadow. There are three looks; the other names are the ones the
	/// callers were written with, each pointing at the look of the same meaning.
	/// </summary>
	public enum ShadowStyle
	{
		/// <summary>
		/// A soft band that fades out, along the edges named by ShadowAnchors (all four when
		/// ShadowAnchors is None).
		/// </summary>
		Render = 0,
		/// <summary>
		/// A plain band of one shade along the same edges as Render. (ShadowStyle)1 is this look.
		/// </summary>
		Flat = 1,
		/// <summary>
		/// A soft drop shadow along the right and bottom edges only, whatever ShadowAnchors says.
		/// </summary>
		BottomRight = 2,

		#region Names of the callers
		Default = Render,
		Soft = Render,
		SmoothShadow = Render,
		Wide = Render,
		Surrounded = Render,
		External = Render,
		Outer = Render,
		OuterShadow = Render,
		Style1 = Render,
		RightBottom = BottomRight,
		ForwardDiagonal = BottomRight,
		Emboss = BottomRight,
		ThreeD = BottomRight
		#endregion
	}
}
