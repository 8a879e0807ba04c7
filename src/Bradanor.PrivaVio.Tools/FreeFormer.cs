using System;
using System.Drawing;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Free-form tool: dragging pushes the picture under the brush along with the mouse, most at
	/// the centre and fading to nothing at the rim, so a shape can be bent by hand.
	/// </summary>
	public class FreeFormer : StrokeTool
	{
		#region Fields

		/// <summary>
		/// Radius of the pushed area
		/// </summary>
		private int m_nRadius = 32;

		#endregion

		#region Constructor

		public FreeFormer()
		{
			UpdateRadius = m_nRadius;
			WorkArea.Instance.Cursor = HMCursors.FreeFormer;
			WorkArea.Instance.LockItems = true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Each pixel within the radius of the new mouse point takes the pixel that lies back along
		/// the move, by the move times (1 - distance / radius) squared.
		/// </summary>
		protected void Transform(Bitmap bmp, Point from, Point to)
		{
			int dx = to.X - from.X;
			int dy = to.Y - from.Y;
			if (dx == 0 && dy == 0)
				return;

			// Only this part of the picture is read, so it is copied once before writing
			Rectangle area = Rectangle.FromLTRB(
				Math.Min(from.X, to.X) - m_nRadius, Math.Min(from.Y, to.Y) - m_nRadius,
				Math.Max(from.X, to.X) + m_nRadius + 1, Math.Max(from.Y, to.Y) + m_nRadius + 1);
			area.Intersect(new Rectangle(0, 0, bmp.Width, bmp.Height));
			if (area.IsEmpty)
				return;
			Bitmap back = bmp.Clone(area, bmp.PixelFormat);

			for (int y = Math.Max(to.Y - m_nRadius, area.Top); y < Math.Min(to.Y + m_nRadius + 1, area.Bottom); y++)
				for (int x = Math.Max(to.X - m_nRadius, area.Left); x < Math.Min(to.X + m_nRadius + 1, area.Right); x++)
				{
					double dist = Math.Sqrt((x - to.X) * (x - to.X) + (y - to.Y) * (y - to.Y));
					if (dist < m_nRadius)
					{
						double weight = (1 - dist / m_nRadius) * (1 - dist / m_nRadius);
						int srcX = Math.Min(Math.Max((int)Math.Round(x - dx * weight), area.Left), area.Right - 1);
						int srcY = Math.Min(Math.Max((int)Math.Round(y - dy * weight), area.Top), area.Bottom - 1);
						bmp.SetPixel(x, y, back.GetPixel(srcX - area.Left, srcY - area.Top));
					}
				}

			back.Dispose();
		}

		protected override void Stroke(Layer layer)
		{
			Transform((Bitmap)layer.PaintImage, m_prevPoint, m_toolCenter);
		}

		#endregion
	}
}
