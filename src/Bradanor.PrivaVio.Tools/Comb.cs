using System;
using System.Drawing;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Hair comb: its teeth, side by side across the stroke, drag the colour (and the alpha) they
	/// start on along the stroke, half of it into each pixel they pass, which draws strands.
	/// </summary>
	public class Comb : StrokeTool
	{
		#region Fields

		/// <summary>
		/// Width of the comb across the stroke
		/// </summary>
		private int m_nWidth = 32;

		/// <summary>
		/// Distance between two teeth
		/// </summary>
		private int m_nTeethStep = 4;

		#endregion

		#region Constructor

		public Comb()
		{
			UpdateRadius = m_nWidth;
			WorkArea.Instance.Cursor = HMCursors.Comb;
			WorkArea.Instance.LockItems = true;
		}

		#endregion

		#region Methods

		protected void Transform(Bitmap bmp, Point from, Point to)
		{
			double length = Math.Sqrt((to.X - from.X) * (to.X - from.X) + (to.Y - from.Y) * (to.Y - from.Y));
			if (length < 1)
				return;

			// Unit vector along the stroke, and the one across it on which the teeth sit
			double ux = (to.X - from.X) / length;
			double uy = (to.Y - from.Y) / length;
			double nx = -uy;
			double ny = ux;

			for (int t = -m_nWidth / 2; t <= m_nWidth / 2; t += m_nTeethStep)
			{
				Color carried = Color.Empty;
				for (int k = 0; k <= (int)length; k++)
				{
					int x = (int)Math.Round(from.X + ux * k + nx * t);
					int y = (int)Math.Round(from.Y + uy * k + ny * t);
					if (x < 0 || y < 0 || x >= bmp.Width || y >= bmp.Height)
						continue;

					Color cur = bmp.GetPixel(x, y);
					if (carried.IsEmpty)
					{
						carried = cur;
						continue;
					}
					carried = Color.FromArgb((carried.A + cur.A) / 2, (carried.R + cur.R) / 2,
						(carried.G + cur.G) / 2, (carried.B + cur.B) / 2);
					bmp.SetPixel(x, y, carried);
				}
			}
		}

		protected override void Stroke(Layer layer)
		{
			Transform((Bitmap)layer.PaintImage, m_prevPoint, m_toolCenter);
		}

		#endregion
	}
}
