/*
 * Shows work-area snapshots as clickable thumbnails, keeping each snapshot's data in a hidden file
 * on disk rather than in memory. Creating an item from a WorkAreaInfo shows its preview image and
 * writes the object to a new ".snp" file. Every later read, through the WorkAreaInfo property or a
 * left click, loads a fresh copy from that file, and Dispose(true) deletes it. Hovering raises
 * ShowBigImage; leaving or clicking raises HideBigImage. A left click inside a SnapShot parent
 * forwards the result to the parent's OnSnapShotClickEvent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Built by OnMouseHover with the item's image and its client rectangle converted to screen
	/// coordinates.
	/// </summary>
	public class ShowBigImageEventArgs : EventArgs
	{
		Image m_bigImage;
		Rectangle m_bindRect;
		public ShowBigImageEventArgs(Image bigImage, Rectangle bindRect)
		{
			m_bigImage = bigImage;
			m_bindRect = bindRect;
		}
		public Image BigImage { get { return m_bigImage; } }
		public Rectangle BindedRectangle { get { return m_bindRect; } }
	}
	/// <summary>
	/// Each constructor sets only one of the two fields and leaves the other null; OnMouseDown uses
	/// the item form only when the file could not be read.
	/// </summary>
	public class SnapShotEventArgs : EventArgs
	{
		public readonly WorkAreaInfo WorkAreaInfo;
		public readonly SnapShotItem item;
		public SnapShotEventArgs(WorkAreaInfo wrkAreaInfo)
		{
			WorkAreaInfo = wrkAreaInfo;
		}
		public SnapShotEventArgs(SnapShotItem n)
		{
			item = n;
		}
	}
	public class SnapShotItemEventArgs : EventArgs
	{
		public readonly int Index;
		public SnapShotItemEventArgs(int index)
		{
			Index = index;
		}
	}
	public class SnapShotItem : PictureBox
	{
		/// <summary>
		/// Both constructors call this first, so the file name stays empty until Serialize runs.
		/// </summary>
		protected void Initialize()
		{
			this.ResizeRedraw = true;
			this.Cursor = HMCursors.HandCursor;
			this.BackColor = System.Drawing.Color.White;
			SizeMode = PictureBoxSizeMode.CenterImage;
			m_strFileName = string.Empty;
			m_eState = ItemState.Normal;

			m_ImageBox = Localizer.Instance.GetImage(XmlNodes.SolutionMark);
			//生成透明控件
			this.BackColor = System.Drawing.Color.Transparent;
		}
		public SnapShotItem()
		{
			Initialize();
		}
		public SnapShotItem(WorkAreaInfo wrkAreaInfo)
		{
			Initialize();
			if (wrkAreaInfo != null)
			{
				this.Image = wrkAreaInfo.PreviewImage;
				Serialize(wrkAreaInfo);
			}
		}
		public WorkAreaInfo WorkAreaInfo
		{
			get { return Deserialize(); }
		}
		/// <summary>
		/// Opens the file on every call, so each call returns a separate object. It returns null
		/// when the file is missing, and also when reading fails, after showing the error message.
		/// </summary>
		public WorkAreaInfo Deserialize()
		{
			if (!File.Exists(m_strFileName))
				return null;
			WorkAreaInfo wrkAreaInfo = null;
			try
			{
				using (Stream stream = new System.IO.FileStream(m_strFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
				{
					wrkAreaInfo = WorkAreaInfo.Deserialize(stream);
				}

			}
			catch (Exception ex)
			{
				MessageShower.ShowError(ex.Message);
				return null;
			}
			return wrkAreaInfo;
		}
		/// <summary>
		/// Trims one trailing backslash from the current directory, then names the file by the tick
		/// count, giving "&lt;dir&gt;\&lt;ticks&gt;.snp". Flags are set to None only while the
		/// formatter writes, so the file holds None and the caller's flags are put back afterwards.
		/// </summary>
		protected void Serialize(WorkAreaInfo wrkAreaInfo)
		{
			Stream stream = null;
			try
			{
				IFormatter formatter = new BinaryFormatter();
				string s = Preferencer.CurrentDir;
				if (s.EndsWith(@"\"))
					s = s.Substring(0, s.Length - 1);
				m_strFileName = s + "\\" + DateTime.Now.Ticks.ToString() + ".snp";
				stream = new System.IO.FileStream(m_strFileName,
					System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
				SerializationFlags flags = wrkAreaInfo.Flags;
				wrkAreaInfo.Flags = SerializationFlags.None;
				formatter.Serialize(stream, wrkAreaInfo);
				wrkAreaInfo.Flags = flags;
			}
			catch (ArgumentNullException ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (SerializationException ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (IOException ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The stream is non-null only if the file was created, so the Hidden attribute is
				// applied only to a file that exists.
				if (stream != null)//记得关闭,否则磁盘挂住
				{
					stream.Flush();
					stream.Close();
					File.SetAttributes(m_strFileName, FileAttributes.Hidden);
				}
			}
		}
		/// <summary>
		/// The snapshot file is removed only on explicit disposal, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && File.Exists(m_strFileName))
				File.Delete(m_strFileName);
			base.Dispose(disposing);
		}
		/// <summary>
		/// Invalidates only on a real state change, which avoids repainting on repeated enter
		/// events.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			if (m_eState != ItemState.Active)
			{
				m_eState = ItemState.Active;
				this.Invalidate();
			}
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Leaving also raises HideBigImage, closing any enlarged view opened by hover.
			if (m_eState != ItemState.Normal)
			{
				m_eState = ItemState.Normal;
				this.Invalidate();
			}
			OnHideBigImage(new EventArgs());
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Offsets the clip rectangle by Location into parent coordinates and translates the
		/// graphics by -Location. The parent then paints its own background and content exactly
		/// under this control.
		/// </summary>
		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			// If the control has no parent and thus parent-drawn,
			// there is no transparency to handle, so just fill
			// the background with the system brush color.

			if (Parent != null)
			{
				//
				//   Translate the graphics object to be relative to the
				//   parent control, instead of the current control.
				//
				clipRect.Offset(Location);

				//
				//   Create a new paint event argument to pass to the parent's
				//   paint function.
				//
				PaintEventArgs formEvent = new PaintEventArgs(g, clipRect);

				//
				//   Save original graphics state so that it may be restored later.
				//
				GraphicsState gs = g.Save();

				// The finally block restores the graphics state even if the parent's paint throws,
				// so later drawing in OnPaint is not shifted.
				try
				{
					//
					//   Translate again right before the paint.
					//
					g.TranslateTransform(-Location.X, -Location.Y);

					//
					//   Invoke the parent's paint methods.
					//
					InvokePaintBackground(Parent, formEvent);
					InvokePaint(Parent, formEvent);
				}
				finally
				{
					//
					//   Restore the original graphics state.
					//
					g.Restore(gs);

					//
					//   Translate the clipping rectangle back to be relative
					//   to the child control.
					//
					Point tl = Location;
					clipRect.Offset(-tl.X, -Location.Y);
				}
			}
			else
			{
				g.FillRectangle(System.Drawing.SystemBrushes.Control, clipRect);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			PaintTransparentBackground(e.Graphics, e.ClipRectangle);
			if (m_ImageBox != null)
			{
				e.Graphics.DrawImage(m_ImageBox, 0, 0, Width, Height);
			}
			if (Image != null)
			{
				// The thumbnail is fitted 6 px inside the control and then centred. For example, a
				// 100x80 control asks for 94x74. If it gets 94x60 back, it is placed at
				// x=(100-94)>>1=3 and y=(80-60)>>1=10.
				Image image = DrawHelper.GetResampleThumb(Image, new System.Drawing.Size(this.Width - 6, this.Height - 6));
				int xPos = (this.Width - image.Width) >> 1;
				int yPos = (this.Height - image.Height) >> 1;
				e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				// Caps the drawn height at Height-7, so a tall thumbnail does not reach the bottom
				// edge.
				if (image.Height > this.Height - 7)
					e.Graphics.DrawImage(image, xPos, yPos, image.Width, this.Height - 7);
				else
					e.Graphics.DrawImage(image, xPos, yPos, image.Width, image.Height);
			}
			else
				base.OnPaint(e);
			if (m_eState == ItemState.Active)
			{
				// The rectangle is 1 px smaller because DrawRectangle covers Width+1 by Height+1
				// pixels, which keeps the right and bottom edges visible.
				Rectangle rect = new System.Drawing.Rectangle(this.ClientRectangle.Left,
					this.ClientRectangle.Top,
					this.ClientRectangle.Width - 1,
					this.ClientRectangle.Height - 1);
				e.Graphics.DrawRectangle(System.Drawing.Pens.Blue, rect);
			}
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			// The enlarged view is requested only for items hosted directly in a SnapShot.
			if (Parent is SnapShot)
			{
				OnShowBigImage(new ShowBigImageEventArgs(Image, this.RectangleToScreen(this.ClientRectangle)));
			}
		}

		public event SnapShotItem.ShowBigImageHandler ShowBigImage;
		protected virtual void OnShowBigImage(ShowBigImageEventArgs sbiea)
		{
			if (ShowBigImage != null)
				ShowBigImage(this, sbiea);
		}

		public event SnapShotItem.HideBigImageHandler HideBigImage;
		protected virtual void OnHideBigImage(EventArgs e)
		{
			if (HideBigImage != null)
				HideBigImage(this, e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (Parent is SnapShot && e.Button == MouseButtons.Left)
			{
				// The WorkAreaInfo is read from the file first. If that returns null, the item
				// itself is sent so the parent still gets a click.
				WorkAreaInfo wrkAreaInfo = Deserialize();
				if (wrkAreaInfo != null)
					((SnapShot)this.Parent).OnSnapShotClickEvent(new SnapShotEventArgs(wrkAreaInfo));
				else
					((SnapShot)this.Parent).OnSnapShotClickEvent(new SnapShotEventArgs(this));
				OnHideBigImage(new EventArgs());
			}
			base.OnMouseDown(e);
		}
		#region Irregular Image Button

		public delegate void ShowBigImageHandler(object sender, ShowBigImageEventArgs sbiea);
		public delegate void HideBigImageHandler(object sender, EventArgs e);

		#region Private stuff
		private string m_strFileName;
		private ItemState m_eState;
		private Image m_ImageBox;
		#endregion

		#region Enums
		/// <summary>
		/// Of these states, this class sets only Normal and Active.
		/// </summary>
		public enum ItemState
		{
			Normal,
			Active,
			Pressed,
			Pushed
		}
		#endregion
		#endregion irregular image button
	}
}
