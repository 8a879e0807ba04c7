using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Borderless window that shows a bitmap with its alpha. On Windows this is a per-pixel-alpha
	/// (layered) window; that kind of window does not exist under Mono, so here the form keeps a
	/// copy of the bitmap and paints it as its background, at the bitmap's size.
	/// </summary>
	public class AlphaForm : Form
	{
		#region Members
		private Bitmap m_bitmap;
		#endregion

		public AlphaForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}

		#region Methods
		/// <summary>
		/// Shows bitmap as the window's face and sizes the window to it. The bitmap is copied, so
		/// the caller may dispose it afterwards (UPFacePanel does). BackgroundImage is left as it is.
		/// </summary>
		public void SetBitmap(Bitmap bitmap)
		{
			Bitmap old = m_bitmap;
			m_bitmap = new Bitmap(bitmap);
			if (old != null)
			{
				old.Dispose();
			}
			if (Size != m_bitmap.Size)
			{
				Size = m_bitmap.Size;
			}
			Invalidate(true);
		}
		#endregion

		#region Overrides
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (m_bitmap == null)
			{
				base.OnPaintBackground(e);
				return;
			}
			// Transparent pixels show the form's BackColor, as there is nothing behind the window
			// to show through.
			using (SolidBrush back = new SolidBrush(BackColor))
			{
				e.Graphics.FillRectangle(back, ClientRectangle);
			}
			e.Graphics.DrawImage(m_bitmap, 0, 0, m_bitmap.Width, m_bitmap.Height);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_bitmap != null)
			{
				m_bitmap.Dispose();
				m_bitmap = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
