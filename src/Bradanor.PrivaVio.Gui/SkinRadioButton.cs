using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Radio button drawn from skin images shared by all instances: the round box (Radiobox) and
	/// the mark inside it (Radio) in its normal, hover and pressed looks. Without the box image
	/// the stock radio button is drawn.
	/// </summary>
	public class SkinRadioButton : RadioButton, ISupportInitialize
	{
		#region Members
		static Image m_imgBox = null;
		static Image m_imgNormal = null;
		static Image m_imgActive = null;
		static Image m_imgPressed = null;
		static int m_nHashCode = -1;
		DrawItemState m_eState = DrawItemState.Default;
		#endregion

		public SkinRadioButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		}

		/// <summary>
		/// Default is the normal look, Selected the hover look and HotLight the pressed look.
		/// </summary>
		private DrawItemState State
		{
			get { return m_eState; }
			set
			{
				if (m_eState != value)
				{
					m_eState = value;
					Invalidate();
				}
			}
		}

		#region ISupportInitialize
		public void BeginInit()
		{
		}

		/// <summary>
		/// The skin images are loaded by the first radio button that finds them missing; every
		/// later one reuses them. Font and colour stay as the designer and Localize code set them.
		/// </summary>
		public void EndInit()
		{
			Localizer local = Localizer.Instance;
			if (local != null)
			{
				Cursor = HMCursors.HandCursor;

				if (m_imgBox == null)
				{
					// Marks this instance as the owner of the shared images, which decides who
					// disposes them.
					m_nHashCode = this.GetHashCode();
					m_imgBox = local.GetImage(XmlNodes.Radiobox);
				}
				if (m_imgNormal == null)
				{
					m_imgNormal = local.GetImage(XmlNodes.Radio);
				}
				if (m_imgActive == null)
				{
					m_imgActive = local.GetImage(XmlNodes.Radio, XmlAttributes.ActiveBitmap);
				}
				if (m_imgPressed == null)
				{
					m_imgPressed = local.GetImage(XmlNodes.Radio, XmlAttributes.PressedBitmap);
				}
			}
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs e)
		{
			if ((null == m_imgBox) || (m_imgBox.PixelFormat == PixelFormat.DontCare))
			{
				base.OnPaint(e);
				return;
			}

			InvokePaintBackground(this, e);

			// The box is centred vertically at the left edge; the mark is centred in the box.
			int y = (Height - m_imgBox.Height) >> 1;
			e.Graphics.DrawImageUnscaled(m_imgBox, 0, y);
			if (Checked)
			{
				Image img = m_imgNormal;
				if (State == DrawItemState.Selected && m_imgActive != null)
				{
					img = m_imgActive;
				}
				else if (State == DrawItemState.HotLight && m_imgPressed != null)
				{
					img = m_imgPressed;
				}
				if ((null != img) && (img.PixelFormat != PixelFormat.DontCare))
				{
					e.Graphics.DrawImageUnscaled(img, (m_imgBox.Width - img.Width) >> 1, y + ((m_imgBox.Height - img.Height) >> 1));
				}
			}

			// Text starts 5 pixels right of the box.
			Rectangle rc = new Rectangle(m_imgBox.Width + 5, 0, Width - m_imgBox.Width - 5, Height);
			DrawText(e.Graphics, rc);
		}

		private void DrawText(Graphics g, Rectangle rc)
		{
			using (SolidBrush fore = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
			using (StringFormat text = new StringFormat())
			{
				// Maps the control's TextAlign onto the StringFormat; the columns and rows of
				// ContentAlignment are Near, Center and Far.
				switch (TextAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.BottomLeft:
						text.Alignment = StringAlignment.Near;
						break;
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						text.Alignment = StringAlignment.Center;
						break;
					default:
						text.Alignment = StringAlignment.Far;
						break;
				}
				switch (TextAlign)
				{
					case ContentAlignment.TopLeft:
					case ContentAlignment.TopCenter:
					case ContentAlignment.TopRight:
						text.LineAlignment = StringAlignment.Near;
						break;
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						text.LineAlignment = StringAlignment.Center;
						break;
					default:
						text.LineAlignment = StringAlignment.Far;
						break;
				}
				g.DrawString(Text, Font, fore, (RectangleF)rc, text);
			}
		}
		#endregion

		#region Mouse
		protected override void OnMouseLeave(EventArgs eventargs)
		{
			base.OnMouseLeave(eventargs);
			State = DrawItemState.Default;
		}

		protected override void OnMouseEnter(EventArgs eventargs)
		{
			base.OnMouseEnter(eventargs);
			State = DrawItemState.Selected;
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);
			State = DrawItemState.HotLight;
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);
			// The pointer is still over the control, so releasing returns to the hover look.
			State = DrawItemState.Selected;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// The images are shared; only the instance that loaded them disposes them, and nulling
			// them lets a later EndInit load them again.
			if (disposing && (GetHashCode() == m_nHashCode))
			{
				if (null != m_imgBox)
				{
					m_imgBox.Dispose();
					m_imgBox = null;
				}
				if (null != m_imgNormal)
				{
					m_imgNormal.Dispose();
					m_imgNormal = null;
				}
				if (null != m_imgActive)
				{
					m_imgActive.Dispose();
					m_imgActive = null;
				}
				if (null != m_imgPressed)
				{
					m_imgPressed.Dispose();
					m_imgPressed = null;
				}
				m_nHashCode = -1;
			}
		}
	}
}
