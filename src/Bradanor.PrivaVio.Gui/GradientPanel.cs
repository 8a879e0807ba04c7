using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Container painted with a StartColor-to-EndColor gradient, optionally with rounded corners,
	/// a shadow band, a line border and a caption.
	/// </summary>
	public class GradientPanel : TransparentControl
	{
		#region Members
		/// <summary>
		/// Width in pixels of the shadow band.
		/// </summary>
		private const int ShadowSize = 4;

		private Color m_startColor;
		private Color m_endColor;
		private LinearGradientMode m_eGradientMode;
		private int m_nCornerRadius;
		private string m_strCaption;
		private bool m_bInnerShadow;
		private bool m_bShowShadow;
		private bool m_bShowLineBorder;
		private AnchorStyles m_eShadowAnchors;
		private ShadowStyle m_eShadowStyle;
		private bool m_bHorizontalScroll;
		private bool m_bVerticalScroll;
		#endregion

		public GradientPanel()
		{
			// Both colours start transparent, so a panel whose colours are never set shows only
			// its shadow over the parent (PrivaVioWnd's shadowPanel).
			m_startColor = Color.Transparent;
			m_endColor = Color.Transparent;
			m_eGradientMode = LinearGradientMode.Vertical;
			m_nCornerRadius = 0;
			m_strCaption = null;
			m_eShadowAnchors = AnchorStyles.None;
			m_eShadowStyle = ShadowStyle.Render;
			ResizeRedraw = true;
		}

		#region Properties
		[DefaultValue(typeof(Color), "Transparent")]
		public Color StartColor
		{
			get { return m_startColor; }
			set
			{
				if (m_startColor != value)
				{
					m_startColor = value;
					Invalidate(true);
				}
			}
		}

		[DefaultValue(typeof(Color), "Transparent")]
		public Color EndColor
		{
			get { return m_endColor; }
			set
			{
				if (m_endColor != value)
				{
					m_endColor = value;
					Invalidate(true);
				}
			}
		}

		[DefaultValue(LinearGradientMode.Vertical)]
		public LinearGradientMode GradientMode
		{
			get { return m_eGradientMode; }
			set
			{
				if (m_eGradientMode != value)
				{
					m_eGradientMode = value;
					Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Radius of the rounded corners; 0 or less paints a plain rectangle.
		/// </summary>
		[DefaultValue(0)]
		public int CornerRadius
		{
			get { return m_nCornerRadius; }
			set
			{
				if (m_nCornerRadius != value)
				{
					m_nCornerRadius = value;
					Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Text drawn in the top strip of the panel in Font and ForeColor; null or empty draws
		/// nothing.
		/// </summary>
		[DefaultValue(null)]
		public string Caption
		{
			get { return m_strCaption; }
			set
			{
				if (m_strCaption != value)
				{
					m_strCaption = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// True: the shadow is cast onto the panel, darkest at its edge. False: the panel's body is
		/// drawn inside the shadow, which is darkest next to the body and fades towards the edge.
		/// </summary>
		[DefaultValue(false)]
		public bool InnerShadow
		{
			get { return m_bInnerShadow; }
			set
			{
				if (m_bInnerShadow != value)
				{
					m_bInnerShadow = value;
					Invalidate(true);
				}
			}
		}

		[DefaultValue(false)]
		public bool ShowShadow
		{
			get { return m_bShowShadow; }
			set
			{
				if (m_bShowShadow != value)
				{
					m_bShowShadow = value;
					Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Draws a one-pixel line around the panel's body in a darker shade of EndColor.
		/// </summary>
		[DefaultValue(false)]
		public bool ShowLineBorder
		{
			get { return m_bShowLineBorder; }
			set
			{
				if (m_bShowLineBorder != value)
				{
					m_bShowLineBorder = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Edges that carry the shadow; None puts it on all four.
		/// </summary>
		[DefaultValue(AnchorStyles.None)]
		public AnchorStyles ShadowAnchors
		{
			get { return m_eShadowAnchors; }
			set
			{
				if (m_eShadowAnchors != value)
				{
					m_eShadowAnchors = value;
					Invalidate(true);
				}
			}
		}

		[DefaultValue(ShadowStyle.Render)]
		public ShadowStyle ShadowStyle
		{
			get { return m_eShadowStyle; }
			set
			{
				if (m_eShadowStyle != value)
				{
					m_eShadowStyle = value;
					Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Whether the panel scrolls its children; with either flag set the panel scrolls
		/// automatically.
		/// </summary>
		[DefaultValue(false)]
		public new bool HorizontalScroll
		{
			get { return m_bHorizontalScroll; }
			set
			{
				m_bHorizontalScroll = value;
				AutoScroll = m_bHorizontalScroll || m_bVerticalScroll;
			}
		}

		[DefaultValue(false)]
		public new bool VerticalScroll
		{
			get { return m_bVerticalScroll; }
			set
			{
				m_bVerticalScroll = value;
				AutoScroll = m_bHorizontalScroll || m_bVerticalScroll;
			}
		}
		#endregion

		#region Painting
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			Graphics g = pevent.Graphics;
			if (BackColor == Color.Transparent)
			{
				PaintTransparentBackground(g, pevent.ClipRectangle);
			}
			else
			{
				using (SolidBrush back = new SolidBrush(BackColor))
				{
					g.FillRectangle(back, ClientRectangle);
				}
			}
			if (Width <= 0 || Height <= 0)
			{
				return;
			}

			AnchorStyles edges = ShadowEdges;
			// An outer shadow takes its band from the body on the shadow edges.
			Rectangle body = new Rectangle(0, 0, Width - 1, Height - 1);
			if (ShowShadow && !InnerShadow)
			{
				body = InsetBody(body, edges);
			}

			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			if (body.Width > 0 && body.Height > 0)
			{
				using (LinearGradientBrush brush = new LinearGradientBrush(new Rectangle(body.X, body.Y, body.Width + 1, body.Height + 1), StartColor, EndColor, GradientMode))
				{
					if (CornerRadius > 0)
					{
						using (GraphicsPath path = DrawHelper.CreateRoundRect(body, CornerRadius))
						{
							g.FillPath(brush, path);
						}
					}
					else
					{
						g.FillRectangle(brush, body.X, body.Y, body.Width + 1, body.Height + 1);
					}
				}
			}
			g.SmoothingMode = mode;

			if (BackgroundImage != null)
			{
				g.DrawImage(BackgroundImage, body.X, body.Y, BackgroundImage.Width, BackgroundImage.Height);
			}
			if (ShowShadow)
			{
				DrawShadow(g, edges, body);
			}
			if (ShowLineBorder && body.Width > 0 && body.Height > 0)
			{
				DrawLineBorder(g, body);
			}
			if (Caption != null && Caption.Length > 0)
			{
				DrawCaption(g, body);
			}
		}

		/// <summary>
		/// Edges the shadow is drawn on: right and bottom for BottomRight, otherwise
		/// ShadowAnchors, with None meaning all four.
		/// </summary>
		private AnchorStyles ShadowEdges
		{
			get
			{
				if (ShadowStyle == ShadowStyle.BottomRight)
				{
					return AnchorStyles.Right | AnchorStyles.Bottom;
				}
				if (ShadowAnchors == AnchorStyles.None)
				{
					return AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				}
				return ShadowAnchors;
			}
		}

		private Rectangle InsetBody(Rectangle body, AnchorStyles edges)
		{
			if ((edges & AnchorStyles.Left) != 0)
			{
				body.X += ShadowSize;
				body.Width -= ShadowSize;
			}
			if ((edges & AnchorStyles.Top) != 0)
			{
				body.Y += ShadowSize;
				body.Height -= ShadowSize;
			}
			if ((edges & AnchorStyles.Right) != 0)
			{
				body.Width -= ShadowSize;
			}
			if ((edges & AnchorStyles.Bottom) != 0)
			{
				body.Height -= ShadowSize;
			}
			return body;
		}

		/// <summary>
		/// Draws one band per shadow edge. A drop shadow (BottomRight) starts ShadowSize pixels
		/// in from the top and left, so it looks offset from the body.
		/// </summary>
		private void DrawShadow(Graphics g, AnchorStyles edges, Rectangle body)
		{
			int offset = (ShadowStyle == ShadowStyle.BottomRight) ? ShadowSize : 0;
			if ((edges & AnchorStyles.Top) != 0)
			{
				Rectangle band = InnerShadow ? new Rectangle(0, 0, Width, ShadowSize) : new Rectangle(0, 0, Width, body.Top);
				FillBand(g, band, LinearGradientMode.Vertical, InnerShadow);
			}
			if ((edges & AnchorStyles.Bottom) != 0)
			{
				Rectangle band = InnerShadow ? new Rectangle(offset, Height - ShadowSize, Width - offset, ShadowSize) : new Rectangle(offset, body.Bottom + 1, Width - offset, Height - body.Bottom - 1);
				FillBand(g, band, LinearGradientMode.Vertical, !InnerShadow);
			}
			if ((edges & AnchorStyles.Left) != 0)
			{
				Rectangle band = InnerShadow ? new Rectangle(0, 0, ShadowSize, Height) : new Rectangle(0, 0, body.Left, Height);
				FillBand(g, band, LinearGradientMode.Horizontal, InnerShadow);
			}
			if ((edges & AnchorStyles.Right) != 0)
			{
				Rectangle band = InnerShadow ? new Rectangle(Width - ShadowSize, offset, ShadowSize, Height - offset) : new Rectangle(body.Right + 1, offset, Width - body.Right - 1, Height - offset);
				FillBand(g, band, LinearGradientMode.Horizontal, !InnerShadow);
			}
		}

		/// <summary>
		/// Fills a band with black: a gradient from alpha 100 to 0 (Render, BottomRight) or a flat
		/// alpha of 60 (Flat). darkFirst puts the dark end at the band's top or left.
		/// </summary>
		private void FillBand(Graphics g, Rectangle band, LinearGradientMode mode, bool darkFirst)
		{
			if (band.Width <= 0 || band.Height <= 0)
			{
				return;
			}
			if (ShadowStyle == ShadowStyle.Flat)
			{
				using (SolidBrush flat = new SolidBrush(Color.FromArgb(60, Color.Black)))
				{
					g.FillRectangle(flat, band);
				}
				return;
			}
			Color dark = Color.FromArgb(100, Color.Black);
			Color light = Color.FromArgb(0, Color.Black);
			// The brush rectangle is one pixel larger than the band, so GDI+ does not wrap the
			// gradient back onto the band's last row.
			Rectangle brushRect = new Rectangle(band.X - 1, band.Y - 1, band.Width + 2, band.Height + 2);
			using (LinearGradientBrush brush = new LinearGradientBrush(brushRect, darkFirst ? dark : light, darkFirst ? light : dark, mode))
			{
				g.FillRectangle(brush, band);
			}
		}

		private void DrawLineBorder(Graphics g, Rectangle body)
		{
			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = new Pen(ControlPaint.Dark(EndColor)))
			{
				if (CornerRadius > 0)
				{
					using (GraphicsPath path = DrawHelper.CreateRoundRect(body, CornerRadius))
					{
						g.DrawPath(pen, path);
					}
				}
				else
				{
					g.DrawRectangle(pen, body);
				}
			}
			g.SmoothingMode = mode;
		}

		/// <summary>
		/// The caption sits in a strip one text line (plus 8 pixels) high at the top of the body,
		/// left aligned, inset past the rounded corner.
		/// </summary>
		private void DrawCaption(Graphics g, Rectangle body)
		{
			int indent = Math.Max(CornerRadius, 4) + 4;
			Rectangle rect = new Rectangle(body.X + indent, body.Y, body.Width - 2 * indent, Font.Height + 8);
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Near;
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				format.FormatFlags = StringFormatFlags.NoWrap;
				using (SolidBrush brush = new SolidBrush(ForeColor))
				{
					g.DrawString(Caption, Font, brush, rect, format);
				}
			}
		}
		#endregion
	}
}
