using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Progress bar drawn from the ProgressBar skin: the normal image is the empty track, and the
	/// active image is the filled part, cut at the current value. Without the images the track is
	/// a ForeColor frame and the filled part a ForeColor bar.
	/// </summary>
	public class SkinProgressBar : ProgressBar, ISupportInitialize
	{
		#region Members
		private Image m_imgTrack;
		private Image m_imgBar;
		#endregion

		public SkinProgressBar()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region ISupportInitialize
		public void BeginInit()
		{
		}

		/// <summary>
		/// Loads the skin images. If Localizer.Instance is null, the bar keeps the plain look.
		/// </summary>
		public void EndInit()
		{
			Localizer local = Localizer.Instance;
			if (local != null)
			{
				m_imgTrack = local.GetImage(XmlNodes.ProgressBar);
				m_imgBar = local.GetImage(XmlNodes.ProgressBar, XmlAttributes.ActiveBitmap);
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Width in pixels of the filled part: the bar's width times the value's share of the
		/// range. Value 30 of 0..100 on a 240-pixel bar fills 72 pixels.
		/// </summary>
		protected int FilledWidth
		{
			get
			{
				int range = Maximum - Minimum;
				if (range <= 0)
				{
					return 0;
				}
				return (int)((long)Width * (Value - Minimum) / range);
			}
		}
		#endregion

		#region Painting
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

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (BackColor == Color.Transparent)
			{
				PaintTransparentBackground(pevent.Graphics, pevent.ClipRectangle);
			}
			else
			{
				using (SolidBrush back = new SolidBrush(BackColor))
				{
					pevent.Graphics.FillRectangle(back, ClientRectangle);
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int filled = FilledWidth;
			if (m_imgTrack != null && m_imgBar != null)
			{
				g.DrawImage(m_imgTrack, ClientRectangle);
				if (filled > 0)
				{
					// The filled image is stretched to the whole bar and only its left part shows.
					Region clip = g.Clip;
					g.SetClip(new Rectangle(0, 0, filled, Height));
					g.DrawImage(m_imgBar, ClientRectangle);
					g.Clip = clip;
				}
				return;
			}
			using (Pen frame = new Pen(ForeColor))
			{
				g.DrawRectangle(frame, 0, 0, Width - 1, Height - 1);
			}
			if (filled > 4)
			{
				using (SolidBrush bar = new SolidBrush(ForeColor))
				{
					g.FillRectangle(bar, 2, 2, filled - 4, Height - 4);
				}
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_imgTrack != null)
				{
					m_imgTrack.Dispose();
					m_imgTrack = null;
				}
				if (m_imgBar != null)
				{
					m_imgBar.Dispose();
					m_imgBar = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
