using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Label whose text is drawn with GDI+ in its Font, ForeColor and TextAlign. DrawControl
	/// draws the same text onto any Graphics, for windows that show a composed bitmap instead of
	/// their child controls (ScreenDlg, UPFacePanel).
	/// </summary>
	public class SkinLabel : Label, ISupportInitialize
	{
		public SkinLabel()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		#region ISupportInitialize
		/// <summary>
		/// Both methods are empty: the font and colour come from the designer code and from the
		/// Localize code of the label's owner.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Draws the label's text at (0, 0) of g within the label's size. The caller moves the
		/// origin to the label's place. The background is not drawn.
		/// </summary>
		public void DrawControl(Graphics g)
		{
			if (Text == null || Text.Length == 0)
			{
				return;
			}
			using (StringFormat format = new StringFormat())
			{
				format.HotkeyPrefix = HotkeyPrefix.None;
				switch (TextAlign)
				{
					case ContentAlignment.TopLeft:
						format.LineAlignment = StringAlignment.Near;
						format.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopCenter:
						format.LineAlignment = StringAlignment.Near;
						format.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.TopRight:
						format.LineAlignment = StringAlignment.Near;
						format.Alignment = StringAlignment.Far;
						break;
					case ContentAlignment.MiddleLeft:
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleCenter:
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.MiddleRight:
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Far;
						break;
					case ContentAlignment.BottomLeft:
						format.LineAlignment = StringAlignment.Far;
						format.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.BottomCenter:
						format.LineAlignment = StringAlignment.Far;
						format.Alignment = StringAlignment.Center;
						break;
					case ContentAlignment.BottomRight:
						format.LineAlignment = StringAlignment.Far;
						format.Alignment = StringAlignment.Far;
						break;
				}
				using (SolidBrush brush = new SolidBrush(ForeColor))
				{
					g.DrawString(Text, Font, brush, new RectangleF(0, 0, Width, Height), format);
				}
			}
		}
		#endregion

		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			// A disabled label keeps the stock greyed look.
			if (!Enabled)
			{
				base.OnPaint(e);
				return;
			}
			TextRenderingHint hint = e.Graphics.TextRenderingHint;
			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			DrawControl(e.Graphics);
			e.Graphics.TextRenderingHint = hint;
		}
		#endregion
	}
}
