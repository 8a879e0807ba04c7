using System;
using System.Drawing;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Blending brush: under the round brush each pixel takes the average of its 5x5
	/// neighbourhood in the snapshot taken at mouse down, so make-up edges melt into the skin.
	/// </summary>
	public class Diffuser : StrokeTool, IToolApplicator, IDisposable
	{
		#region Fields

		/// <summary>
		/// Box kernel: every neighbour weighs 1, the sum (25) is the divisor
		/// </summary>
		private static readonly int[] m_kernel = new int[]
		{
			1, 1, 1, 1, 1,
			1, 1, 1, 1, 1,
			1, 1, 1, 1, 1,
			1, 1, 1, 1, 1,
			1, 1, 1, 1, 1
		};

		private int m_nRadius;
		private Bitmap m_imgMask;
		private Bitmap m_backImage;

		#endregion

		#region Constructor

		public Diffuser()
		{
			Radius = 32;
			WorkArea.Instance.Cursor = HMCursors.Diffuse;
			WorkArea.Instance.LockItems = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Diameter of the brush
		/// </summary>
		public int Radius
		{
			get { return m_nRadius; }
			set
			{
				if (m_nRadius != value)
				{
					m_nRadius = (value < 5) ? 5 : value;
					UpdateRadius = m_nRadius;
					Initialize();
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Every dab of the stroke blurs this snapshot, so the blur does not build up
		/// </summary>
		protected override void StrokeStarted(Layer layer)
		{
			if (m_backImage != null)
				m_backImage.Dispose();
			m_backImage = layer.PaintImage.Clone() as Bitmap;
			Update();
		}

		protected void Initialize()
		{
			if (m_imgMask != null)
				m_imgMask.Dispose();
			m_imgMask = new Bitmap(Radius, Radius);
			Region r;
			ToolHelper.CreateImageMask(m_imgMask, Color.Black, Color.Transparent, Radius, 0, out r);
			r.Dispose();
		}

		/// <summary>
		/// Blurs the brush area at every point of the path
		/// </summary>
		protected void Transform(Bitmap bmp, PointF[] points)
		{
			BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
				ImageLockMode.ReadWrite, bmp.PixelFormat);
			BitmapData backData = m_backImage.LockBits(new Rectangle(0, 0, m_backImage.Width, m_backImage.Height),
				ImageLockMode.ReadOnly, m_backImage.PixelFormat);
			BitmapData maskData = m_imgMask.LockBits(new Rectangle(0, 0, m_imgMask.Width, m_imgMask.Height),
				ImageLockMode.ReadOnly, m_imgMask.PixelFormat);

			foreach (PointF p in points)
			{
				// The mask's top-left corner, so that the brush is centred on the path point
				int left = (int)p.X - Radius / 2;
				int top = (int)p.Y - Radius / 2;

				for (int y = Math.Max(top, 0); y < Math.Min(top + Radius, bmp.Height); y++)
					for (int x = Math.Max(left, 0); x < Math.Min(left + Radius, bmp.Width); x++)
						ToolHelper.FilterM(bmpData, backData, left, top, x, y, m_kernel, 5, 25, 0, maskData);
			}

			m_imgMask.UnlockBits(maskData);
			m_backImage.UnlockBits(backData);
			bmp.UnlockBits(bmpData);
		}

		protected override void Stroke(Layer layer)
		{
			if (m_backImage != null)
				Transform((Bitmap)layer.PaintImage, new PathPoints(m_prevPoint, m_toolCenter, 3).Path);
		}

		public new void Dispose()
		{
			base.Dispose();
			if (m_imgMask != null)
				m_imgMask.Dispose();
			if (m_backImage != null)
				m_backImage.Dispose();
		}

		#endregion
	}
}
