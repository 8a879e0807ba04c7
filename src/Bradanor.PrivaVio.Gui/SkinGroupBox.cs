/*
 * Draws a rounded rectangular outline around the control, with color, stroke width and corner
 * radius as properties that repaint only when the value changes. The path comes from
 * DrawHelper.CreateRoundRect. BeginInit and EndInit are empty, so ISupportInitialize has no effect
 * here.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// 具有圆角的组边框。
	/// </summary>
	public class SkinGroupBox : TransparentControl, ISupportInitialize
	{
		int m_nRadius = 8,m_nBorderWidth = 1;
		Color m_BorderColor = Color.Black;

		public SkinGroupBox()
		{
		}

		#region ISupportInitialize 成员

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		#endregion

		[DefaultValue(typeof(Color),"Black")]
		public Color BorderColor
		{
			set
			{
				if(m_BorderColor != value)
				{
					m_BorderColor = value;
					Invalidate();
				}
			}
			get
			{
				return m_BorderColor;
			}
		}

		[DefaultValue(1)]
		public int BorderWidth
		{
			set
			{
				if(m_nBorderWidth != value)
				{
					m_nBorderWidth = value;
					Invalidate();
				}
			}
			get
			{
				return m_nBorderWidth;
			}
		}

		[DefaultValue(8)]
		public int CornerRadius
		{
			set
			{
				if(m_nRadius != value)
				{
					m_nRadius = value;
					Invalidate();
				}
			}
			get
			{
				return m_nRadius;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The rectangle is one pixel short on each axis so the right and bottom strokes fall
			// on the last pixel column and row (for example x=99 for a 100-wide box) rather than
			// outside it.
			Rectangle temp = new Rectangle(0,0,Width - 1,Height - 1);
			using(GraphicsPath path = DrawHelper.CreateRoundRect(temp,CornerRadius))
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				using(Pen p = new Pen(BorderColor,BorderWidth))
				{
					e.Graphics.DrawPath(p,path);
				}
			}
		}

	}
}
