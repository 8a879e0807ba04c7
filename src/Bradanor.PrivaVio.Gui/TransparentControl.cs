using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// User control that can have a transparent background. With BackColor set to
	/// Color.Transparent the parent's background and content are painted under it, and the
	/// BackgroundImage is drawn on top of them at its own size.
	/// </summary>
	public class TransparentControl : UserControl
	{
		public TransparentControl()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor |
				ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		#region Methods
		/// <summary>
		/// Paints the parent's background and content into clipRect, so the control looks
		/// transparent. Without a parent the rectangle gets the system control colour.
		/// </summary>
		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			if (Parent != null)
			{
				// Shifts the clip into parent coordinates; the parent then paints itself under
				// this control.
				clipRect.Offset(Location);
				PaintEventArgs e = new PaintEventArgs(g, clipRect);
				GraphicsState state = g.Save();
				try
				{
					g.TranslateTransform(-Location.X, -Location.Y);

					InvokePaintBackground(Parent, e);
					InvokePaint(Parent, e);
				}
				finally
				{
					g.Restore(state);
					clipRect.Offset(-Location.X, -Location.Y);
				}
			}
			else
			{
				g.FillRectangle(SystemBrushes.Control, clipRect);
			}
		}
		#endregion

		#region Overrides
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (BackColor != Color.Transparent)
			{
				base.OnPaintBackground(pevent);
				return;
			}

			PaintTransparentBackground(pevent.Graphics, pevent.ClipRectangle);
			// The image is drawn unscaled at the top-left corner; MessageDlg's icon and
			// LumSelector's strip are made to the control's size.
			if (BackgroundImage != null)
			{
				pevent.Graphics.DrawImage(BackgroundImage, 0, 0, BackgroundImage.Width, BackgroundImage.Height);
			}
		}
		#endregion
	}
}
