using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Thinning scissors: every Intension pixels along the stroke they cut a notch Length long
	/// and Thickness wide across the stroke, centred on it, so the hair ends fall into strands.
	/// The cut pixels become transparent; the main layer is never cut.
	/// </summary>
	public class Scissor : StrokeTool
	{
		#region Fields

		private int m_nLength;
		private int m_nIntension;
		private int m_nThickness;

		#endregion

		#region Constructor

		public Scissor()
		{
			Length = 70;
			Intension = 7;
			Thickness = 4;
			WorkArea.Instance.Cursor = HMCursors.Scissor;
			WorkArea.Instance.LockItems = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Length of a notch
		/// </summary>
		public int Length
		{
			get { return m_nLength; }
			set
			{
				m_nLength = value;
				UpdateRadius = value;
			}
		}

		/// <summary>
		/// Distance between two notches along the stroke
		/// </summary>
		public int Intension
		{
			get { return m_nIntension; }
			set { m_nIntension = value; }
		}

		/// <summary>
		/// Width of a notch
		/// </summary>
		public int Thickness
		{
			get { return m_nThickness; }
			set { m_nThickness = value; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// A press alone cuts too
		/// </summary>
		protected override void StrokeStarted(Layer layer)
		{
			Update();
		}

		protected void Cut(Bitmap bmp, PointF[] points)
		{
			// Across the stroke; a press without a move cuts upright notches
			float nx = 0, ny = 1;
			float length = (float)Math.Sqrt((m_toolCenter.X - m_prevPoint.X) * (m_toolCenter.X - m_prevPoint.X)
				+ (m_toolCenter.Y - m_prevPoint.Y) * (m_toolCenter.Y - m_prevPoint.Y));
			if (length > 0)
			{
				nx = -(m_toolCenter.Y - m_prevPoint.Y) / length;
				ny = (m_toolCenter.X - m_prevPoint.X) / length;
			}

			using (Graphics g = Graphics.FromImage(bmp))
			using (Pen pen = new Pen(Color.Transparent, Thickness))
			{
				g.CompositingMode = CompositingMode.SourceCopy;
				foreach (PointF p in points)
					g.DrawLine(pen, p.X - nx * Length / 2, p.Y - ny * Length / 2, p.X + nx * Length / 2, p.Y + ny * Length / 2);
			}
		}

		protected override void Stroke(Layer layer)
		{
			if (!layer.IsMainLayer)
			{
				Cut((Bitmap)layer.PaintImage, new PathPoints(m_prevPoint, m_toolCenter, Intension).Path);
				// As after the eraser, later hair colourings start from the cut image
				layer.GetDuplicatePaintImage = layer.PaintImage.Clone() as Image;
			}
		}

		#endregion
	}
}
