/*
 * Brush that scatters a few random dots of SelectedColor around points on the mouse path and
 * softens each dot with a 3x3 blur in the active layer's paint image. A press sets m_prevPoint and
 * runs Update, and each move runs Update and then moves m_prevPoint forward. Update takes points
 * from PathPoints between m_prevPoint and m_toolCenter and passes each to Transform. Transform
 * works on a square copy around the point, so the dots and blur read from that copy and write to
 * the layer's bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Summary description for Shiner.
	/// </summary>
	public class Shiner : MouseTool, IToolApplicator, IDisposable
	{
		/// <summary>
		/// Initialize new instance of Shiner class
		/// </summary>
		public Shiner()
		{
			// Without a WorkArea the properties keep their defaults: size 0 and a zero dot count,
			// so CreateShinesPoints returns an empty array.
			if (WorkArea.Instance != null)
			{
				Size 		= 10;
				Intension	= 2;
				SelectedColor = Color.White;
				WorkArea.Instance.Cursor = HMCursors.Shine;
			}
		}

		/// <summary>
		/// Shine color for draw
		/// </summary>
		public Color		SelectedColor
		{
			get{ return m_selColor; }
			set{ m_selColor = value; }
		}

		/// <summary>
		/// ШИРИНА КИСТИ 
		/// 3 - 20, по умолчанию 10
		/// </summary>
		public int			Size
		{
			get{ return m_nSize; }
			set
			{
				m_nSize = value;
				// UpdateRadius follows the brush size.
				UpdateRadius = value;
			}
		}

		/// <summary>
		/// КОЛ-ВО ТОЧЕК 
		/// 1 - 10, по умолчанию 2
		/// </summary>
		public int Intension
		{
			get
			{
				return m_nIntension;
			}
			set
			{
				// Zero or negative becomes 1; no upper limit is applied.
				m_nIntension = value <= 0 ? 1 : value;
			}
		}
		
		public void Update()
		{
			WorkArea workArea = WorkArea.Instance;
			if (workArea == null || !workArea.HasActiveLayer)
				return;

			// Size + 10 is the same span Transform uses for its patch.
			PathPoints pp = new PathPoints(m_prevPoint, m_toolCenter, Size + 10);
			foreach (PointF p in pp.Path)
				Transform((Bitmap)workArea.ActiveLayer.PaintImage,
					(int)p.X,
					(int)p.Y);
			
			pp = null;
		}

		public new void Dispose()
		{
			base.Dispose ();
		}

		/// <summary>
		/// создает массив случайных точек сияния
		/// со сдвигом от центра кисти,
		/// сдвиг точек от центра ограничивается
		/// </summary>
		protected Point[] CreateShinesPoints()
		{
			// One offset per dot, relative to the brush centre.
			Point[] arrPoints = new Point[Intension];

			double dblAngle = 0;
			int intNewRadius = 0;
			int intMaxOuterOffset = (Size+10)/2;
			Random rnd = new Random();

			for (int i=0; i<Intension; i++)
			{
				dblAngle = 2*Math.PI*rnd.NextDouble();

				// With Size 10 the maximum offset is 10, so each dot lies 0 to 8 pixels from the
				// centre, at a random angle.
				intNewRadius = (int)Math.Round((intMaxOuterOffset-2)*rnd.NextDouble());
				arrPoints[i] =  new Point(
					(int)Math.Round(intNewRadius*Math.Cos(dblAngle)), 
					(int)Math.Round(intNewRadius*Math.Sin(dblAngle)));
			}

			return arrPoints;
		}

		/// <summary>
		/// Трансформирование картинки
		/// </summary>
		protected void Transform(Bitmap bmp, int mX, int mY)
		{
			if (bmp == null)
				return;
			//смещение точек сияния
			int m_intOffset = (Size+10)/2;
			
			// current pixel
			int curX = 0;
			int curY = 0;

			// blur matrix
			int[][]	blurMatr = new int[][] {new int[] {0,1,0},new int[] {1,5,1},new int[] {0,1,0}};
			// The kernel weights add up to 9, so dividing by 9 leaves a flat colour unchanged.
			int		defDivVal = 9;

			int pixR_;
			int pixG_;

			Color pixColor = Color.Empty;

			#region init variables
			// With the check below, this lets a dab through only when the whole patch lies inside
			// the bitmap; points near an edge draw nothing.
			if (mX-m_intOffset < 0 || mY-m_intOffset < 0 || mX-m_intOffset>=bmp.Width || mY-m_intOffset>=bmp.Height)
				return;
			if ((mX + m_intOffset + 2 > bmp.Width || mY + m_intOffset + 2 > bmp.Height))
				return;
			Point[] pLikeScatter = CreateShinesPoints();
			// The patch is 2*(offset+1) pixels square; with Size 10 it is 22x22 from (mX-10,
			// mY-10), so the brush centre is at patch coordinates (10,10).
			Bitmap  smallPart = bmp.Clone(
				new Rectangle(
					mX-m_intOffset, 
					mY-m_intOffset, 
					2*(m_intOffset+1), 
					2*(m_intOffset+1)), 
					bmp.PixelFormat);
			#endregion


			for (int k = 0; k < pLikeScatter.Length; k++)
			{
				// Converts the dot offset into patch coordinates.
				curX = m_intOffset + pLikeScatter[k].X;
				curY = m_intOffset + pLikeScatter[k].Y;
				if (curX >= 0 && curY >= 0 && curX<smallPart.Width && curY<smallPart.Height)
				{
					// The dot is written into the patch so the blur below includes it.
					smallPart.SetPixel(curX, curY, this.SelectedColor);
					// блюрим..
					for (int i=0; i<3; i++)
					{
						for (int j=0; j<3; j++)
						{
							// This test allows a position one past the patch edge; the inner test
							// then skips out-of-patch neighbours, so sums near the edge have fewer
							// terms and come out darker.
							if (curX+j-1 >= 0 && curY+i-1 >= 0 && curX+j-1<=smallPart.Width && curY+i-1<=smallPart.Height)
							{
								int effR = 0;
								int effG = 0;
								int effB = 0;
								for (int k1=0; k1<3; k1++)
								{
									for (int k2=0; k2<3; k2++)
									{
										if (curX+j+k2-1 >= 0 && curY+i+k1-1 >= 0 && curX+j+k2-1 < smallPart.Width && curY+i+k1-1 < smallPart.Height)
										{
											pixColor = smallPart.GetPixel(curX+j+k2-1, curY+i+k1-1);

											effR += blurMatr[k1][k2]*pixColor.R;
											effG += blurMatr[k1][k2]*pixColor.G;
											effB += blurMatr[k1][k2]*pixColor.B;
										}
									}
								}
	
								effR = (int)Math.Min(255, Math.Round(effR/(double)defDivVal));
								effG = (int)Math.Min(255, Math.Round(effG/(double)defDivVal));
								effB = (int)Math.Min(255, Math.Round(effB/(double)defDivVal));

								// Alpha comes from the last neighbour read in the loop, not from
								// the target pixel.
								pixColor = Color.FromArgb(pixColor.A, effR, effG, effB);

								// Maps the patch position back to bitmap coordinates.
								pixR_ = mX - m_intOffset + (curX+j-1);
								pixG_ = mY - m_intOffset + (curY+i-1);

								// Only pixels that are not fully transparent in the layer are
								// written. The blur reads the patch, not the bitmap, so earlier
								// writes in this call do not feed later sums.
								if (pixR_ >= 0 && pixR_ < bmp.Width && pixG_ >= 0 && pixG_ < bmp.Height)
									if (bmp.GetPixel(pixR_, pixG_).A != 0)
										bmp.SetPixel(pixR_, pixG_, pixColor);
							}
						}
					}
				}
			}
			
			// unlock bitmaps
			smallPart.Dispose();
			smallPart = null;
		}


		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown (sender, e);

			WorkArea workArea = WorkArea.Instance;
			if (workArea == null || !workArea.HasActiveLayer)
				return;

			// The first Update then covers only the press point.
			m_prevPoint = m_toolCenter;
			workArea.ActiveLayer.SetDefaultOptions();
			Update();
		}

		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove (sender, e);

			if (WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				Update();
				// Moving the start forward makes the next move draw only the new segment.
				m_prevPoint = m_toolCenter;
			}
		}

		
		/// <summary>
		/// ШИРИНА КИСТИ,
		/// по умолчанию 10
		/// </summary>
		private int m_nSize;

		/// <summary>
		/// ИНТЕНСИВНОСТЬ СИЯНИЯ
		/// 1 - 5
		/// </summary>
		private int m_nIntension;

		/// <summary>
		/// Цвет сияния
		/// </summary>
		private Color m_selColor;
	}
}
