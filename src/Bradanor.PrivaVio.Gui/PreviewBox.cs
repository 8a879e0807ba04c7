/*
 * Shows a movable window onto a bitmap, centred in the control inside a one-pixel black border.
 * Assigning Image fixes the window size, and left-button dragging pans the offset stored in
 * m_imageX and m_imageY. OnPaint and the mouse handlers use the same centring arithmetic, so the
 * border, the drawn pixels and the hand-cursor hit test line up. CroppedArea reports the visible
 * part in image pixel coordinates.
 */
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;
using System.ComponentModel;
using System.Drawing;
using System;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Summary description for Preview.
	/// </summary>
	public class PreviewBox : TransparentControl
	{
		/// <summary>
		/// When set, this bitmap is drawn scaled into the window instead of the cropped part of
		/// m_image; pressing the mouse discards it.
		/// </summary>
		private Bitmap PreviewImage;

		/// <summary> 
		/// The master bitmap for preview
		/// </summary>
		[Browsable(false)] 
		public Bitmap Image
		{
			get
			{
				return m_image;
			}
			set
			{
				// The control owns the assigned bitmap: the previous one is disposed on
				// replacement, so callers must not keep using it.
				if(m_image != null) 
				{
					m_image.Dispose();
				}
				m_image = value;
				if(value != null)
				{
					// The window is clamped to the client area minus the two border pixels, and is
					// only recomputed here, not on resize. Example: a 200x150 client with a
					// 640x480 image gives 198x148.
					m_areaWidth = Math.Min(ClientRectangle.Width - 2, m_image.Width);
					m_areaHeight = Math.Min(ClientRectangle.Height - 2, m_image.Height);
					Invalidate();
				}
			}
		}

		private Bitmap m_image;
		private int m_areaWidth = 0;
		private int m_areaHeight = 0;
		private int m_imageX = 0;
		private int m_imageY = 0;

		private bool m_tracking = false;
		private int m_startTrackingX = 0;
		private int m_startTrackingY = 0;
		private int m_oldImageX = 0;
		private int m_oldImageY = 0;
		
		public PreviewBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// To avoid flickering, set some styles
			SetStyle(
				ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw 
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && PreviewImage != null)
			{
				PreviewImage.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// Preview
			// 
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Preview_MouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Preview_MouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Preview_MouseDown);
		}
		#endregion

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			// Draws a scene bitmap
			// 1. Centered
			// 2. With a border
			Graphics g = pe.Graphics;
			
			Rectangle r = ClientRectangle;

			int width = r.Width;
			int height = r.Height;
			if(m_image != null)
			{
				width = m_areaWidth + 2;
				height = m_areaHeight + 2; 
			}

			// Centres the framed box. Example: a 100x80 image in a 200x150 client gives width 102,
			// i = 49 and j = 34, so the image starts at (50, 35).
			int i = (r.Width - width) >> 1;
			int j = (r.Height - height) >> 1;
            
			g.DrawRectangle(Pens.Black, i, j, width - 1, height - 1);
			++i;
			++j;
			if(m_image != null)
			{
				if(PreviewImage == null)
				{
					g.DrawImage(m_image, new Rectangle(i, j, m_areaWidth, m_areaHeight), 
						m_imageX, m_imageY, 
						m_areaWidth, m_areaHeight,
						GraphicsUnit.Pixel);

				}
				else
				{
					g.DrawImage(PreviewImage, i, j, m_areaWidth, m_areaHeight);
				}
			}
			else
			{
				g.FillRectangle(Brushes.White, this.ClientRectangle);
			}
		}

		private void Preview_MouseMove(object sender, MouseEventArgs e)
		{
			if(m_image != null)
			{
				if(!m_tracking)
				{
					Rectangle r = this.ClientRectangle;

					// Same origin as OnPaint after its increments, so the flat hand shows exactly
					// over drawn image pixels.
					int i = ((r.Width - m_areaWidth - 2) >> 1) + 1;
					int j = ((this.ClientRectangle.Height - m_areaHeight - 2) >> 1) + 1;
					if(e.X >= i && 
						e.Y >= j &&
						e.X < i + m_areaWidth && e.Y < j + m_areaHeight)
					{
						this.Cursor = HMCursors.PreviewHandFlat;
					}
					else
					{
						this.Cursor = HMCursors.DefaultCursor;
					}
				}
				else
				{
					int deltaX = e.X - m_startTrackingX;
					int deltaY = e.Y - m_startTrackingY;

					// Dragging right lowers the offset so the content follows the mouse. Both
					// offsets stay within 0 to image size minus window, for example 0 to 442 for a
					// 640-wide image in a 198 window.
					m_imageX = Math.Max(0, 
						Math.Min(m_image.Width - m_areaWidth,
						m_oldImageX - deltaX));
					m_imageY = Math.Max(0, 
						Math.Min(m_image.Height - m_areaHeight, 
						m_oldImageY - deltaY));
					Invalidate();
					Cursor = HMCursors.PreviewHandGrab;
				}
			}
		}

		/// <summary>
		/// Gets cropped area (e.g. the area that is presented in preview)
		/// </summary>
		public Rectangle CroppedArea
		{
			get
			{
				// Before any image is assigned the window size is zero, so the full client area
				// inside the border is reported instead.
				if( m_areaWidth == 0 || m_areaHeight == 0)
				{
					return new Rectangle(m_imageX < 0 ? 0 : m_imageX, m_imageY < 0 ? 0 : m_imageY,
						ClientRectangle.Width - 2, ClientRectangle.Height - 2);  
				}
				
				return new Rectangle(m_imageX < 0 ? 0 : m_imageX, m_imageY < 0 ? 0 : m_imageY,
					m_areaWidth, m_areaHeight);
			}
		}

		private void Preview_MouseDown(object sender, MouseEventArgs e)
		{
			if(m_image != null && e.Button == MouseButtons.Left)
			{
				m_tracking = true;
				// Capturing the mouse keeps move and up events arriving while the pointer leaves
				// the control during a drag.
				Capture = true;
				m_startTrackingX = e.X;
				m_startTrackingY = e.Y;
				m_oldImageX = m_imageX;
				m_oldImageY = m_imageY;
				if(PreviewImage != null)
				{
					PreviewImage.Dispose();
					PreviewImage = null;
				}
				Invalidate();
				Cursor = HMCursors.PreviewHandFlat;
			}
		}

		private void Preview_MouseUp(object sender, MouseEventArgs e)
		{
			if(m_tracking)
			{
				m_tracking = false;
				Capture = false;
				Cursor = HMCursors.PreviewHandGrab;
			}
		}

		/// <summary>
		/// Gets or sets the left corner of the visible image
		/// (for initialization)
		/// </summary>
		[Browsable(false)]
		public Point ImageLeftCorner
		{
			get
			{
				return new Point(m_imageX, m_imageY);
			}
			set
			{
				// Values are not validated or repainted here; CroppedArea clamps negatives and the
				// next paint shows the change.
				m_imageX = value.X;
				m_imageY = value.Y;
			}
		}

		/// <summary>
		/// Used to center the currently selected image
		/// </summary>
		public void CenterPreviewImage()
		{
			if(m_image != null)
			{
				// Because the window is never larger than the image, both offsets stay
				// non-negative. Example: (640 - 198) >> 1 = 221.
				m_imageX = (m_image.Width - m_areaWidth) >> 1;
				m_imageY=(m_image.Height - m_areaHeight) >> 1;
				Invalidate();
			}
		}

		
	}
}
