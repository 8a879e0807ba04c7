using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Track bar drawn from two images: BackgroundImage is the track and ThumbNormal the thumb.
	/// Without a thumb image the stock track bar is drawn. PositionChanged reports each change the
	/// user makes (mouse, keys, wheel); setting Value in code raises only ValueChanged.
	/// </summary>
	public class SkinTrackBar : TrackBar
	{
		#region Members
		private Image m_thumbNormal;
		#endregion

		public SkinTrackBar()
		{
			// The designers set BackColor to Transparent, which the stock track bar refuses.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		#region Properties
		/// <summary>
		/// Image of the thumb. Setting an image switches the control to drawing itself; null gives
		/// the stock look back.
		/// </summary>
		[DefaultValue(null)]
		public Image ThumbNormal
		{
			get { return m_thumbNormal; }
			set
			{
				if (m_thumbNormal != value)
				{
					m_thumbNormal = value;
					SetStyle(ControlStyles.UserPaint, value != null);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Left edge of the thumb for the current Value. The thumb travels the width less its own
		/// width: for a 193-pixel bar, an 11-pixel thumb and Value 50 of 0..100, x = 91.
		/// </summary>
		protected int ThumbLeft
		{
			get
			{
				int range = Maximum - Minimum;
				if (m_thumbNormal == null || range <= 0)
				{
					return 0;
				}
				int travel = Width - m_thumbNormal.Width;
				if (Orientation == Orientation.Vertical)
				{
					travel = Height - m_thumbNormal.Height;
				}
				return travel * (Value - Minimum) / range;
			}
		}
		#endregion

		#region Events
		public event PositionChangedHandler PositionChanged;
		public virtual void OnPositionChangedEvent(PosChangedEventArgs args)
		{
			if (PositionChanged != null)
			{
				PositionChanged(this, args);
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Scroll is raised only for a move made by the user; it is passed on as PositionChanged
		/// with the new Value.
		/// </summary>
		protected override void OnScroll(EventArgs e)
		{
			base.OnScroll(e);
			OnPositionChangedEvent(new PosChangedEventArgs(Value));
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			Invalidate();
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			if (m_thumbNormal == null)
			{
				base.OnPaintBackground(pevent);
				return;
			}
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
			if (m_thumbNormal == null)
			{
				base.OnPaint(e);
				return;
			}
			Graphics g = e.Graphics;
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			if (Orientation == Orientation.Horizontal)
			{
				// The track is stretched to the bar's width at its own height, centred across the
				// bar; the thumb is centred the same way.
				if (BackgroundImage != null)
				{
					g.DrawImage(BackgroundImage, new Rectangle(0, (Height - BackgroundImage.Height) >> 1, Width, BackgroundImage.Height));
				}
				g.DrawImage(m_thumbNormal, new Rectangle(ThumbLeft, (Height - m_thumbNormal.Height) >> 1, m_thumbNormal.Width, m_thumbNormal.Height));
			}
			else
			{
				// Vertical bars run from the bottom (Minimum) to the top (Maximum).
				if (BackgroundImage != null)
				{
					g.DrawImage(BackgroundImage, new Rectangle((Width - BackgroundImage.Width) >> 1, 0, BackgroundImage.Width, Height));
				}
				g.DrawImage(m_thumbNormal, new Rectangle((Width - m_thumbNormal.Width) >> 1, Height - m_thumbNormal.Height - ThumbLeft, m_thumbNormal.Width, m_thumbNormal.Height));
			}
		}
		#endregion

		#region Methods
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
	}
}
