/*
 * Draws a two-pixel horizontal divider in which each row is a left-to-right gradient starting at
 * TransientColor and ending at FirstColor on the top row and at SecondColor on the bottom row. The
 * color setters repaint only when the value changes. SetBoundsCore pins the height at 2 when only
 * a size is applied. The paired designer hides the text, color and font properties and lets the
 * divider be stretched only sideways.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// 菜单等处的分割线。
	/// </summary>
	[Designer(typeof(SeparatorDesigner))]
	[Serializable()]
	public class Separator:TransparentControl
	{
		Color m_firtsColor = Color.Black;
		Color m_secondColor = Color.FromArgb(240,226,211);
		Color m_transientColor = Color.Transparent;
		public Separator()
		{
		}

		[DefaultValue(typeof(Color),"Black")]
		public Color FirstColor
		{
			set
			{
				if(m_firtsColor != value)
				{
					m_firtsColor = value;
					Invalidate();//刷新控件外观
				}
			}
			get
			{
				return m_firtsColor;
			}
		}
		//提供渐变设定接口
		[DefaultValue(typeof(Color),"240, 226, 211")]
		public Color SecondColor
		{
			set
			{
				if(m_secondColor != value)
				{
					m_secondColor = value;
					Invalidate();//刷新控件外观
				}
			}
			get
			{
				return m_secondColor;
			}
		}
		//提供渐变设定接口
		[DefaultValue(typeof(Color),"Transparent")]
		public Color TransientColor
		{
			set
			{
				if(m_transientColor != value)
				{
					m_transientColor = value;
					Invalidate();//刷新控件外观
				}
			}
			get
			{
				return m_transientColor;
			}
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// One brush serves both rows and spans x=0 to x=Width, so with the default Transparent
			// start color the line fades in from the left edge.
			using(LinearGradientBrush lb = new LinearGradientBrush(new Point(0,0),new Point(Width,0),TransientColor,FirstColor))
			{
				using(Pen pen = new Pen(lb))
				{
					e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
					e.Graphics.DrawLine(pen,new Point(0,0),new Point(Width,0));
					// Swapping LinearColors and reassigning the pen's brush retargets the second
					// row at SecondColor without building another brush.
					lb.LinearColors = new Color[]{TransientColor,SecondColor};
					pen.Brush = lb;
					e.Graphics.DrawLine(pen,new Point(0,1),new Point(Width,1));
				}
			}
		}
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Only a call that specifies exactly BoundsSpecified.Size is pinned; a call with All
			// or Height alone keeps the requested height.
			if(specified == BoundsSpecified.Size)
			{
				height = 2;
			}
			base.SetBoundsCore (x, y, width, height, specified);
		}
	}
	[PermissionSet(SecurityAction.Demand, Name="FullTrust")]
	internal class SeparatorDesigner : System.Windows.Forms.Design.ControlDesigner 
	{
		public SeparatorDesigner()
		{
		}
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties (properties);
			properties.Remove("Text");
			properties.Remove("BackColor");
			properties.Remove("Font");
		}

		public override SelectionRules SelectionRules
		{
			get
			{
				// There are no top or bottom handles, which matches the fixed two-row drawing.
				return SelectionRules.Moveable | SelectionRules.Visible | SelectionRules.LeftSizeable
						| SelectionRules.RightSizeable;
			}
		}
	}
}
