using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// One tile of a GroupsView. Its picture is image ImageIndex of the view's NormalImageList,
	/// HoverImageList or DownImageList, by state. A click pushes the tile, releases the view's
	/// other tiles and raises the view's ItemClick with the tile's index.
	/// </summary>
	public class GroupsItem : SkinButton
	{
		#region ItemState definition
		/// <summary>
		/// Normal, Active (hovered) and Pressed follow the mouse; Pushed is the chosen tile and
		/// keeps its look until the state is set again. Selected and Current are the names some
		/// callers use: Selected is the chosen tile, Current the plain state.
		/// </summary>
		public enum ItemState
		{
			Normal = 0,
			Active,
			Pressed,
			Pushed,
			Selected = Pushed,
			Current = Normal
		}
		#endregion

		#region Members
		private ItemState m_eState;
		private int m_nImageIndex;
		#endregion

		public GroupsItem()
		{
			m_eState = ItemState.Normal;
			m_nImageIndex = -1;
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		#region Properties
		[DefaultValue(ItemState.Normal)]
		public ItemState GroupsItemState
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

		/// <summary>
		/// Index into the owning GroupsView's image lists; -1 shows no picture.
		/// </summary>
		[DefaultValue(-1)]
		public new int ImageIndex
		{
			get { return m_nImageIndex; }
			set
			{
				if (m_nImageIndex != value)
				{
					m_nImageIndex = value;
					Invalidate();
				}
			}
		}
		#endregion

		#region Painting
		/// <summary>
		/// The picture of the current state from the parent view, or null. Hover falls back to the
		/// normal picture and pushed/pressed to the hover one when a list is short.
		/// </summary>
		private Image StateImage
		{
			get
			{
				GroupsView view = Parent as GroupsView;
				if (view == null || m_nImageIndex < 0)
				{
					return null;
				}
				Image img = null;
				if (m_eState == ItemState.Pressed || m_eState == ItemState.Pushed)
				{
					img = ListImage(view.DownImageList);
				}
				if (img == null && m_eState != ItemState.Normal)
				{
					img = ListImage(view.HoverImageList);
				}
				if (img == null)
				{
					img = ListImage(view.NormalImageList);
				}
				return img;
			}
		}

		private Image ListImage(ImagesCollection list)
		{
			if (list == null || m_nImageIndex >= list.Count)
			{
				return null;
			}
			return list[m_nImageIndex];
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (BackColor == Color.Transparent)
			{
				PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);
			}
			else
			{
				using (SolidBrush back = new SolidBrush(BackColor))
				{
					pe.Graphics.FillRectangle(back, ClientRectangle);
				}
			}

			Image img = StateImage;
			if (img != null)
			{
				if (Enabled)
				{
					pe.Graphics.DrawImage(img, 0, 0, img.Width, img.Height);
				}
				else
				{
					ControlPaint.DrawImageDisabled(pe.Graphics, img, 0, 0, Color.Transparent);
				}
			}

			if (Text != null && Text.Length > 0)
			{
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					using (SolidBrush brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
					{
						pe.Graphics.DrawString(Text, Font, brush, ClientRectangle, format);
					}
				}
			}
		}
		#endregion

		#region Mouse and click
		protected override void OnMouseEnter(EventArgs eventargs)
		{
			base.OnMouseEnter(eventargs);
			if (m_eState != ItemState.Pushed)
			{
				GroupsItemState = ItemState.Active;
			}
		}

		protected override void OnMouseLeave(EventArgs eventargs)
		{
			base.OnMouseLeave(eventargs);
			if (m_eState != ItemState.Pushed)
			{
				GroupsItemState = ItemState.Normal;
			}
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			base.OnMouseDown(mevent);
			if (mevent.Button == MouseButtons.Left && m_eState != ItemState.Pushed)
			{
				GroupsItemState = ItemState.Pressed;
			}
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			base.OnMouseUp(mevent);
			if (m_eState == ItemState.Pressed)
			{
				GroupsItemState = ItemState.Active;
			}
		}

		/// <summary>
		/// Also reached through InvokeClick. The tile is pushed before ItemClick is raised, so the
		/// handlers already see it as the chosen one.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			GroupsView view = Parent as GroupsView;
			if (view != null)
			{
				foreach (Control c in view.Items)
				{
					GroupsItem item = c as GroupsItem;
					if (item != null && item != this)
					{
						item.GroupsItemState = ItemState.Normal;
					}
				}
				GroupsItemState = ItemState.Pushed;
				view.OnItemClickEvent(new GroupsView.ItemClickEventArgs(view.Items.IndexOf(this)));
			}
			if (!IsDisposed)
			{
				base.OnClick(e);
			}
		}
		#endregion
	}
}
