/*
 * Draws a ComboBox with its own look: a rounded window region, a gradient or skin-image
 * background, the selected text and an expand button whose image follows a three-state machine
 * driven by mouse and drop-down events. Item drawing and measuring paint highlighted rows,
 * optional ImageList icons and rows at least 26 pixels high. Once the handle exists,
 * GetComboBoxInfo finds the drop-down list window, and a ListBoxListener subclasses it to trim its
 * height to the item heights and the screen. Where user32 lacks that call, the list stays unhooked
 * and ItemHeight is raised instead. Outside the designer, EndInit loads colors, font, cursor and
 * images from Localizer.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using Bradanor.PrivaVio.Core;
using System.Security.Permissions;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// 自繪ComboBox控制項
	/// </summary>
	public class SkinCombo : ComboBox, ISupportInitialize
	{
		/// <summary>
		/// Expand-button look: Normal when the pointer is away, Active while it hovers over
		/// PopupBtnRect, and Pressed when the list opens with the pointer on the button. Pressed
		/// then holds until a mouse-up on the button, a mouse leave or a selection change.
		/// </summary>
		public enum PopupButtonState
		{
			Normal = 0,
			Active = 1,
			Pressed = 2,
		};

		private const int WM_MOUSELEAVE = 0x02A3;
		private const int WM_MOUSEMOVE = 0x0200;
		private const int WM_KEYDOWN = 0x0100;
		private const int SWP_NOMOVE = 0x0002;
		private const int SWP_NOZORDER = 0x0004;
		/// <summary>
		/// Asks the combo box for the index of the first item visible in its list; OnDrawItem
		/// starts its height sum there.
		/// </summary>
		private const int CB_GETTOPINDEX = 0x015B;

		// ComboBox 取得該控制項資訊
		[DllImport("User32.dll", CharSet = CharSet.Auto)]
		internal static extern bool GetComboBoxInfo(IntPtr hwndCombo, ref ComboBoxInfo pcbi);

		private Color m_startColor = Color.Empty;
		/// <summary>
		/// 取得或設定元件顏色的起始，淺色色彩
		/// </summary>
		[DefaultValue(typeof(Color), "Black")]
		public Color StartColor
		{
			get { return this.m_startColor; }
			set
			{
				// Comparing first means assigning the same color causes no repaint.
				if (m_startColor != value)
				{
					this.m_startColor = value;
					this.Invalidate();
				}
			}
		}

		private Color m_endColor = Color.Empty;
		/// <summary>
		/// 取得或設定元件顏色的深色色彩
		/// </summary>
		[DefaultValue(typeof(Color), "Control")]
		public Color EndColor
		{
			get { return this.m_endColor; }
			set
			{
				if (m_endColor != value)
				{
					this.m_endColor = value;
					this.Invalidate();
				}
			}
		}

		private ImageList m_imgList;
		/// <summary>
		/// 取得或設定繫結到元件的影像清單
		/// </summary>
		[DefaultValue(null)]
		public ImageList ImageList
		{
			get { return this.m_imgList; }
			set
			{
				this.m_imgList = value;
				// Recreating the handle runs OnHandleCreated again, so the list listener is
				// released and rebuilt for the new native window.
				this.RecreateHandle();
				this.Invalidate();
			}
		}

		private bool m_bLockDrop;
		/// <summary>
		/// 鎖定下拉式選單
		/// </summary>
		[DefaultValue(false)]
		public bool LockDropDown
		{
			get { return this.m_bLockDrop; }
			set
			{
				this.m_bLockDrop = value;
				// Locking disables the control to block input, but OnPaintBackground checks
				// LockDropDown first so a locked box keeps BackColor instead of the disabled gray;
				// OnMouseMove and OnDropDown also check it.
				this.Enabled = !value;
			}
		}

		private DataTable m_dt;
		/// <summary>
		/// 取得資料列
		/// </summary>
		[DefaultValue(null)]
		public DataTable DataSource
		{
			get { return this.m_dt; }
			// The setter only stores the table and binds nothing from it; Dispose disposes
			// whatever table is held here, so the control takes ownership of it.
			set { this.m_dt = value; }
		}

		/// <summary>
		/// 取得主按鈕按鈕繪圖矩形
		/// </summary>
		[Browsable(false)]
		protected Rectangle PopupBtnRect
		{
			get
			{
				// A full-height strip at the right edge as wide as the normal button image, e.g.
				// width 120 with an 18-pixel image gives X 102 to 120; without that image it is
				// empty, so hover and press tests never match.
				if (this.ExpandButtonNormal != null)
					return new Rectangle(this.Width - this.ExpandButtonNormal.Width, 0, this.ExpandButtonNormal.Width, this.Height);
				else
					return Rectangle.Empty;
			}
		}

		private Image m_expandBtnNormal;
		/// <summary>
		/// 取得或設定主按鈕一般狀態影像
		/// </summary>
		[DefaultValue(null)]
		public Image ExpandButtonNormal
		{
			get { return this.m_expandBtnNormal; }
			set
			{
				// The previous image is disposed when replaced, so the control owns images given
				// to this property; the Active and Pressed setters don't dispose theirs.
				if ((m_expandBtnNormal != value) && (m_expandBtnNormal != null))
					m_expandBtnNormal.Dispose();

				this.m_expandBtnNormal = value;
				this.Invalidate();
			}
		}

		private Image m_expandBtnActive;
		/// <summary>
		/// 取得或設定主按鈕啟動狀態影像
		/// </summary>
		[DefaultValue(null)]
		public Image ExpandButtonActive
		{
			get { return this.m_expandBtnActive; }
			set
			{
				this.m_expandBtnActive = value;
				this.Invalidate();
			}
		}

		private Image m_expandBtnPressed;
		/// <summary>
		/// 取得或設定主按鈕按下狀態影像
		/// </summary>
		[DefaultValue(null)]
		public Image ExpandButtonPressed
		{
			get { return this.m_expandBtnPressed; }
			set
			{
				this.m_expandBtnPressed = value;
				this.Invalidate();
			}
		}

		private PopupButtonState m_eButtonState;	// 正在主按鈕上什麼狀態的滑鼠
		/// <summary>
		/// Set by WndProc on the first WM_MOUSEMOVE so OnMouseEnter fires once per entry, cleared
		/// on WM_MOUSELEAVE.
		/// </summary>
		private bool m_bMouseEnter;
		/// <summary>
		/// True when GetComboBoxInfo isn't available; OnMeasureItem then grows ItemHeight because
		/// no listener sizes the list.
		/// </summary>
		private bool m_bListUnhooked;
		/// <summary>
		/// Subclasses the drop-down list window; built in OnHandleCreated and released before every
		/// rebuild and in OnHandleDestroyed.
		/// </summary>
		private ListBoxListener listBoxListener;
		/// <summary>
		/// 建構式
		/// </summary>
		public SkinCombo()
		{
			//雙緩衝
			this.ResizeRedraw = true;
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			// UserPaint hands all drawing of the box to OnPaintBackground and OnPaint.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.UpdateStyles();

			this.m_eButtonState = PopupButtonState.Normal;
			this.m_bMouseEnter = false;
			this.m_bLockDrop = false;
			// 設定預設顏色
			this.StartColor = Color.Black;
			this.EndColor = Color.FromKnownColor(KnownColor.Control);
			this.RightToLeft = RightToLeft.No;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
			//設置元件是圓角樣式
			IntPtr rgn = Core.NativeMethods.CreateRoundRectRgn(0, 0, this.Width, this.Height, 3, 3);
			// The old Region is kept so it can be disposed after the rounded one replaces it;
			// ReleaseHrgn then frees the native handle from CreateRoundRectRgn.
			System.Drawing.Region oldRegion = this.Region;
			this.Region = System.Drawing.Region.FromHrgn(rgn);
			this.Region.ReleaseHrgn(rgn);
			if (oldRegion != null)
				oldRegion.Dispose();
		}

		// 背景畫布
		private Image m_background;		
		/// <summary>
		/// Two paths: with no skin image, a gradient border around a solid face; with one, the
		/// parent shows through, the skin image is drawn on top, and a translucent gray veil marks
		/// the disabled state.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			SolidBrush solidBrush;
			if(m_background == null)
			{
				// A locked box is disabled but keeps BackColor, so it reads as a normal box rather
				// than a grayed one.
				if (LockDropDown)
					solidBrush = new SolidBrush(this.BackColor);
				else
					solidBrush = new SolidBrush(this.Enabled ? this.BackColor : Color.FromKnownColor(KnownColor.Control));
			}
			else
			{
				// Forcing BackColor transparent and painting the parent under the control lets a
				// skin image with transparent parts blend with what is behind it.
				this.BackColor = Color.Transparent;
				PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);
				if(!this.Enabled)
				{
					// Alpha 200 of 255 lays a mostly opaque Control-colored veil over the inner
					// area of a disabled skinned box.
					Color A = Color.FromArgb(200, Color.FromKnownColor(KnownColor.Control));
					solidBrush	= new SolidBrush(A);
				}
				else
				{
					solidBrush	= new SolidBrush(Color.Transparent);
				}
			}
			


			LinearGradientBrush enableBrush = new LinearGradientBrush(this.ClientRectangle, StartColor, EndColor, LinearGradientMode.ForwardDiagonal);

			// Region is null until the first OnSizeChanged sets the rounded one; until then the
			// whole client rectangle is filled plainly.
			if(this.Region != null)
			{
				if(m_background != null)
				{
					pe.Graphics.DrawImage(m_background, 0, 0, this.Width, this.Height);
					// Inset 3 at the sides, 5 at the top and 3 at the bottom: on a 120 by 26 box
					// the fill covers 114 by 18 starting at (3,5).
					pe.Graphics.FillRectangle(solidBrush, 3, 5, this.Width - 6, this.Height - 8);
				}
				else
				{
					//繪製元件區域的背景顏色
					pe.Graphics.FillRegion(enableBrush, this.Region);
					// Filling one pixel inside the gradient region leaves a one-pixel gradient
					// border around the solid face.
					pe.Graphics.FillRectangle(solidBrush, 1, 1, this.Width - 2, this.Height - 2);

					//Focus事件
					if (this.Focused)
					{
						// A faint 45-alpha light coral tint over the face marks focus; OnGotFocus
						// and OnLostFocus invalidate so it appears and clears.
						solidBrush = new SolidBrush(Color.FromArgb(45, Color.LightCoral));
						pe.Graphics.FillRectangle(solidBrush, 1, 1, this.Width - 2, this.Height - 2);
					}
				}
			}
			else
			{
				if(m_background != null)
					pe.Graphics.DrawImage(m_background, 0, 0, this.Width, this.Height);
				else
					pe.Graphics.FillRectangle(solidBrush, this.ClientRectangle);
			}


			solidBrush.Dispose();
			enableBrush.Dispose();
		}
		/// <summary>
		/// 調整背景畫布位置大小等
		/// </summary>
		public override ImageLayout BackgroundImageLayout
		{
			set { base.BackgroundImageLayout = value; }
			get 
			{ 
				return base.BackgroundImageLayout;
			}
		}

		/// <summary>
		/// 繪製背景
		/// </summary>
		/// <param name="g">繪圖工具</param>
		/// <param name="clipRect">繪圖矩形</param>
		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			if (Parent != null)
			{
				// The clip rectangle and the transform are moved into the parent's coordinates so
				// the parent paints exactly the area under this control; Save and Restore undo the
				// transform.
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
				// With no parent there is nothing to show through, so the system Control color
				// fills the area.
				g.FillRectangle(SystemBrushes.Control, clipRect);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// No selection, or a CheckBox item, leaves the edit area without text.
			if(this.SelectedIndex != -1 && !(this.SelectedItem is CheckBox))
			{
				// 取出顯示文字矩形
				Rectangle displayRect = DisplayRectangle;
				// Text starts 4 pixels in from the left and stops 16 before the right edge,
				// leaving room for the button, and is trimmed with an ellipsis.
				Rectangle textRect = Rectangle.FromLTRB(displayRect.Left + 4, DisplayRectangle.Top, DisplayRectangle.Right - 16, DisplayRectangle.Bottom);
				// 繪製文字
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.LineLimit;
				sf.Trimming = StringTrimming.EllipsisCharacter;
				e.Graphics.DrawString(this.GetItemText(this.SelectedIndex), this.Font, 
					new SolidBrush(this.ForeColor), textRect, sf);
			}

			if (ExpandButtonNormal != null)
			{
				// 取出主按鈕矩型
				int nButtonX = this.Width - ExpandButtonNormal.Width - 1;
				// The button sits 1 pixel in from the right edge and is centered vertically by the
				// image width: a 26-high box with an 18-wide image puts its top at 13 - 9 = 4.
				int nButtonY = this.Height / 2 - ExpandButtonNormal.Width / 2;
				// 繪製主按鈕
				Image img = ExpandButtonNormal;
				// Active and Pressed fall back to the normal image when their own is null.
				switch (this.m_eButtonState)
				{
					case PopupButtonState.Active:
						if (ExpandButtonActive != null)
							img = ExpandButtonActive;
						break;
					case PopupButtonState.Pressed:
						if (ExpandButtonPressed != null)
							img = ExpandButtonPressed;
						break;
				}
				if(this.Enabled)
					e.Graphics.DrawImage(img, nButtonX, nButtonY, img.Width, img.Height);
				else
					ControlPaint.DrawImageDisabled(e.Graphics, img, nButtonX, nButtonY, Color.Transparent);
			}
		}
		/// <summary>
		/// Draws each list row: highlight, optional icon and text, then fills any strip below the
		/// last whole row with the window color. The edit portion gets neither background nor text
		/// here, since OnPaint draws the edit text.
		/// </summary>
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			if (e.Index < 0)
			{
				base.OnDrawItem(e);
				return;
			}

			using (SolidBrush foreBrush = new SolidBrush(this.ForeColor))
			{

				// 指定繪圖參數
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.FormatFlags = StringFormatFlags.LineLimit;
				Rectangle rect = e.Bounds;
				// 檢視選項被選取
				// (使用 DrawItemState.ComboBoxEdit 來避免 
				// 主按鈕繪製時清除該區)
				bool bSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
				// A row counts as selected only when it is both Selected and focused.
				bSelected &= ((e.State & DrawItemState.Focus) == DrawItemState.Focus);
				// 被選取的 ComboBox 項目是 DrawItemState.ComboBoxEdit
				bool bComboEdit = ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit);
				// 繪製背景
				if (!bComboEdit)
				{
					if (bSelected)		// 繪製反灰色表示被選取的背景，注意 e.Bounds 邊界要改變，否則該矩形框不會顯示
					{
						// Shrinking by one pixel keeps the right and bottom of the rounded outline
						// inside the row bounds so they are not clipped.
						rect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
						using (GraphicsPath selectPath = DrawHelper.CreateRoundRect(rect, 4))
						{
							e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
							e.Graphics.FillPath(
							new SolidBrush(Color.FromArgb(45, Color.LightCoral)), selectPath);
							e.Graphics.DrawPath(new Pen(Color.LightCoral), selectPath);
			
						}
					}
					else			// 繪製windows 表示未選取的背景
						e.Graphics.FillRectangle(SystemBrushes.Window, rect);
				}
			
				// 繪製文字與圖影
				Rectangle textRect = e.Bounds;
				if (this.ImageList != null)
				{
					// Icons pair with rows by index, so rows past the image count get none, and
					// the edit portion shows no icon.
					if ((e.Index < this.ImageList.Images.Count) && !bComboEdit)
					{
						// 將小圖繪製於剛好中間的位置
                        int nTop = textRect.Top + ((textRect.Height - this.ImageList.ImageSize.Height) >> 1);
						// The icon is centered vertically, so a 26-high row with 16-high images
						// gives top + 5. Pixels in SystemColors.Window become transparent, the
						// icon is drawn at x 0, and the text then starts 2 pixels past the icon
						// width.
						Bitmap b = this.ImageList.Images[e.Index] as Bitmap;
						e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
						b.MakeTransparent(SystemColors.Window);
						e.Graphics.DrawImageUnscaled(b, 0, nTop);
						// 文字區則位移
                        textRect = new Rectangle(this.ImageList.ImageSize.Width + 2, textRect.Top, textRect.Width - this.ImageList.ImageSize.Width, textRect.Height);
					}
				}
	
				if (!bComboEdit)
					e.Graphics.DrawString(this.GetItemText(e.Index), e.Font, foreBrush, textRect, sf);
			}

			// 此處的主要目的是
			// 為了讓選項永遠是全滿，第一個選項沒有滿的狀況 :
			int nTopRow = Core.NativeMethods.SendMessage(this.Handle, CB_GETTOPINDEX, 0, 0);
			// 取出每項前n項的高度總合，升為(SendMessage(CB_GETTOPINDEX)之原
			// 因是下拉時最上面之項目可能不完整亦計算在其中 :
			int nSum = 0;
			// 取出一個完整項目的高度:
			for (int i = nTopRow; (i < nTopRow + this.MaxDropDownItems) && (i < this.Items.Count);  ++i)
			{
				// Sums the heights of at most MaxDropDownItems rows from the top visible index,
				// stopping at the last item; e.g. eight 26-pixel rows give 208.
				nSum += this.GetItemHeight(i);
			}
			// 算出list 將被裁掉的矩形區域:
			int nExtraHegith = (int)e.Graphics.VisibleClipBounds.Height - nSum;
			// 若list 有被裁掉的話接下來的步驟：
			if (nExtraHegith > 0)
			{ 
				// 1.將被裁掉的矩形區域以白色背景填補(FillRectangle)
				Rectangle tempRect = new Rectangle(0, nSum, e.Bounds.Width, nExtraHegith);
				// Whatever the clip area holds beyond that sum, e.g. 212 - 208 = 4 pixels at y
				// 208, is filled with the window color so no stale strip is left under the last
				// row.
				e.Graphics.FillRectangle(SystemBrushes.Window, tempRect);
			}
			
			base.OnDrawItem(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if (this.LockDropDown)			// 如果鎖住下來式選單功能，不做任何繪圖
				return;

			// 如果這次按下主按鈕，則不要做狀態切換，確保直到清除掉所有滑鼠事件都是按下狀態
			if (this.m_eButtonState != PopupButtonState.Pressed)
			{
				// 進行按鈕狀態繪製與滑鼠游標切換
				if (this.PopupBtnRect.Contains(e.X, e.Y))
				{
					// State, cursor and repaint change only on a real transition, so moving within
					// one zone repaints nothing.
					if (this.m_eButtonState != PopupButtonState.Active)
					{
						this.Cursor = HMCursors.HandCursor;
						this.m_eButtonState = PopupButtonState.Active;
						this.Invalidate();
					}
				}
				else
				{
					if (this.m_eButtonState != PopupButtonState.Normal)
					{
						this.Cursor = HMCursors.DefaultCursor;
						this.m_eButtonState = PopupButtonState.Normal;
						this.Invalidate();
					}
				}
			}
		}

		protected override void OnMouseLeave (EventArgs e)
		{
			base.OnMouseLeave(e);
			// 當滑鼠離開本元件時，回復按鈕狀態成並變成一般游標
			this.m_eButtonState = PopupButtonState.Normal;
			// Pressed is cleared here too; apart from a selection change or a release over the
			// button, leaving the control is the only way a press ends.
			this.Cursor = HMCursors.DefaultCursor;
			this.Invalidate();
		}

		protected override void OnMouseUp (MouseEventArgs e)
		{
			base.OnMouseUp (e);
			// Only a release over the button turns Pressed or Normal into Active; a release
			// elsewhere leaves the state as it is.
			if (this.PopupBtnRect.Contains(e.X, e.Y))
			{
				// 解除按鈕按下狀態，並重新繪製
				if (this.m_eButtonState != PopupButtonState.Active)
				{
					this.m_eButtonState = PopupButtonState.Active;
					this.Invalidate();
				}
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged (e);
			// 當選項改變時，回復按鈕狀態成並變成一般游標
			this.m_eButtonState = PopupButtonState.Normal;
			this.Cursor = HMCursors.DefaultCursor;
			this.Invalidate();
		}

		protected override void OnSelectionChangeCommitted(EventArgs e)
		{
			base.OnSelectionChangeCommitted (e);
			// 當選項改變時，回復按鈕狀態成並變成一般游標
			this.m_eButtonState = PopupButtonState.Normal;
			this.Cursor = HMCursors.DefaultCursor;
			this.Invalidate();
		}

		/// <summary>
		/// Subclasses the drop-down list window to rewrite its proposed size in
		/// WM_WINDOWPOSCHANGING before Windows applies it.
		/// </summary>
		internal class ListBoxListener : NativeWindow
		{
			public const int WmWindowPosChanging = 0x0046;
			internal const int SWP_NOSIZE = 0x0001;
			private SkinCombo mcbo;
			private IntPtr mHandle = IntPtr.Zero;
			public ListBoxListener(SkinCombo cbo, IntPtr handle)
			{
				mcbo = cbo;
				mHandle = handle;
				AssignHandle(handle);
			}

			[PermissionSet(SecurityAction.Demand, Name="FullTrust")]
			protected override void WndProc (ref Message m)
			{
				WINDOWPOS wndpos;
				switch (m.Msg)
				{
					// 一般視窗處理訊息 :
					case 0x0018:
						break;
					// 視窗被瀏覽到訊息(固定出現在呼叫MoveWindow 之後 )
					case WmWindowPosChanging:
						// The proposed WINDOWPOS is read from LParam and, once changed, written
						// back there, which is how the new size reaches Windows.
						wndpos = (WINDOWPOS) Marshal.PtrToStructure(m.LParam, typeof(WINDOWPOS));
						// 當沒有項目時固定只出現二格項目高度，若將bCB_SETITEMHEIGHT 
						// 設定為false 時將沒有任何有效果 :
						if (mcbo != null && (mcbo.Items.Count == 0 && mcbo.DroppedDown))
						{
							// An open list with no items is shrunk to zero width and height so no
							// empty box shows; it is written back only when the size is not
							// already zero.
							if (wndpos.cx != 0 || wndpos.cy != 0)
							{
								wndpos.cx = wndpos.cy = 0;
								Marshal.StructureToPtr(wndpos, m.LParam, true);
							}
						} 
						else
						{ 
							// 估算下拉時視窗的高度 :
							if (mcbo != null && wndpos.cy != 0 && ( mcbo.DroppedDown ) && ((wndpos.flags & SWP_NOSIZE) != SWP_NOSIZE))
							{
								// Only a real resize of an open list is changed: a zero height or
								// SWP_NOSIZE passes through. The first MaxDropDownItems rows are
								// summed, whatever the top index.
								int nSum = 0;
								// 取出下拉最多的項目的高度
								int nDropItems = Math.Min(mcbo.MaxDropDownItems, mcbo.Items.Count);
								for (int i = 0; i < nDropItems; ++i)
								{
									nSum +=  mcbo.GetItemHeight(i) + 1;
								}
								// Caps the pop-up at the summed item heights, one extra pixel per
								// item, but never lets it run past the bottom of the screen it
								// opens on less 2 pixels. With 5 items of 26 pixels the height is
								// 135; with the pop-up top at y = 1000 on a 1080-high screen it
								// becomes 78.
								wndpos.cy = Math.Min(nSum, Screen.FromPoint(new Point(wndpos.x, wndpos.y)).Bounds.Bottom - wndpos.y - 2);
								Marshal.StructureToPtr(wndpos, m.LParam, true);
							}
						}
						break;
				}
				// Every message, changed or not, still goes to the default list procedure.
				base.WndProc (ref m);
			}
		};
	
		/// <summary>
		/// 建立該元件完成：依載入內容初始化下拉列表必要的事件監聽
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			
			// A handle can be recreated (the ImageList setter does so), so the listener on the old
			// list window is released first.
			if (listBoxListener != null)
				listBoxListener.ReleaseHandle();

			// ComboBox 下拉式的關鍵主控關鍵視窗(Listbox)
			ComboBoxInfo info = new ComboBoxInfo();
			// GetComboBoxInfo requires cbSize to hold the structure size before the call.
			info.cbSize = Marshal.SizeOf(info);
			// 取出 comboBox 內存綁定的所有資訊::
			// Mono's user32 has no GetComboBoxInfo: the list is then left unhooked (the throw
			// would otherwise leave the control half made), and OnMeasureItem sizes it.
			try { GetComboBoxInfo(this.Handle, ref info); } catch (EntryPointNotFoundException) { m_bListUnhooked = true; return; }

			// hwndList is the drop-down list window, which the listener now subclasses.
			listBoxListener = new ListBoxListener(this, info.hwndList);
		}

		/// <summary>
		/// 回收該控件
		/// </summary>
		/// <param name="e"></param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			// 回收監聽訊息
			if (listBoxListener != null)
				listBoxListener.ReleaseHandle();

			// The listener is released before the base call, so it no longer holds the list window
			// once the handle is gone.
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// 當元件下拉時所做的動作
		/// </summary>
		/// <param name="e"></param>
		protected override void OnDropDown(EventArgs e)
		{
			// 鎖住下拉
			if (this.LockDropDown)
			{
				// Closing the list as soon as it opens keeps a locked box shut.
				this.DroppedDown = false;
			}
			else
			{
				// 滑鼠在主按鈕上(繪製該按鈕為按下狀態)
				Point xy = this.PointToClient(Cursor.Position);
				// The pointer position is read directly because a drop-down carries no mouse
				// coordinates; opening with the pointer on the button shows the Pressed image, and
				// opening elsewhere leaves the state unchanged.
				if (this.PopupBtnRect.Contains(xy))
				{
					if (m_eButtonState != PopupButtonState.Pressed)
					{
						this.m_eButtonState = PopupButtonState.Pressed;
						this.Invalidate();
					}
				}
			}

			// 滑鼠不在主按鈕上(此時下拉視窗由選項決定切換狀態)
			base.OnDropDown(e);
		}


		/// <summary>
		/// 當元件從進入焦點狀態至失去焦點狀態便會執行此動作。
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLostFocus(EventArgs e)
		{
			// Repainting lets OnPaintBackground drop the focus tint.
			this.Invalidate();
			base.OnLostFocus(e);
		}

		/// <summary>
		/// 當滑鼠游標進入元件編輯方塊區域(不包含下拉按鈕)時會立即發生
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e)
		{
			// Repainting lets OnPaintBackground add the focus tint.
			this.Invalidate();
			base.OnGotFocus(e);
		}

		/// <summary>
		/// 處理所有的windows訊息
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				// WM_MOUSEMOVE raises OnMouseEnter once per visit, tracked by m_bMouseEnter;
				// WM_MOUSELEAVE resets the flag and calls OnMouseLeave, which restores the Normal
				// state. Both messages still go on to the base handler.
				case WM_MOUSEMOVE:
					if (!m_bMouseEnter)
					{
						m_bMouseEnter = true;
						this.OnMouseEnter(EventArgs.Empty);
					}
					break;
				case WM_MOUSELEAVE:
					m_bMouseEnter = false;
					this.OnMouseLeave(EventArgs.Empty);
					break;
			}
			base.WndProc (ref m);
		}

		/// <summary>
		/// 回收元件
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Disposes all three button images and the held DataTable, even if a caller still
			// holds them.
			if (disposing) 
			{
				if (this.ExpandButtonNormal != null)
				{
					this.ExpandButtonNormal.Dispose();
					this.ExpandButtonNormal = null;
				}
				if (this.ExpandButtonActive != null)
				{
					this.ExpandButtonActive.Dispose();
					this.ExpandButtonActive = null;
				}
				if (this.ExpandButtonPressed != null)
				{
					this.ExpandButtonPressed.Dispose();
					this.ExpandButtonPressed = null;
				}
				if (this.DataSource != null)
				{
					this.DataSource.Dispose();
					this.DataSource = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// 取得該索引值項目字串
		/// </summary>
		/// <param name="idx">索引位置</param>
		/// <returns></returns>
		protected string GetItemText(int idx)
		{
			// 取出 Item 字串
			string sText = string.Empty;
			// An out-of-range index, including -1 for no selection, gives an empty string.
			if ((idx < 0) || (idx >= this.Items.Count))
				return sText;

			// Control items show their Text, DataRowView items the DisplayMember column when it is
			// not blank, and everything else ToString().
			if (this.Items[idx] is Control)
			{
				sText = ((Control)this.Items[idx]).Text;
			}
			else if(this.Items[idx] is DataRowView)
			{
				DataRowView drv = this.Items[idx] as DataRowView;
				if(this.DisplayMember.Trim() != string.Empty)
				{
					sText = drv[this.DisplayMember].ToString();
				}
				else
				{
					sText = this.Items[idx].ToString();
				}
			}
			else
			{
				sText = this.Items[idx].ToString();
			}
			return sText;
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Negative indexes keep the default size.
			if (e.Index < 0)
				return;

			// 量測項目字串
			string sText = GetItemText(e.Index);
			float fStrHeight = 0.0f;
			float fStrWidth = 0.0f;
			// With an ImageList the text wraps in the width left after the icon and its measured
			// width is kept; without one the whole control width is used for both.
			if (this.ImageList != null)
			{
				SizeF szf = e.Graphics.MeasureString(sText, this.Font, this.Width - this.ImageList.ImageSize.Width);
				fStrHeight = szf.Height;
				fStrWidth = szf.Width;
			}
			else
			{
				fStrHeight = e.Graphics.MeasureString(sText, this.Font, this.Width).Height;
				fStrWidth = this.Width;
			}
			// Maximum height : size of font or size of image
			if (this.ImageList != null)
			{
				e.ItemHeight = (int)(Math.Max(26, Math.Max(this.ImageList.ImageSize.Height, fStrHeight)));
			}
			else
			{
				e.ItemHeight = (int)(Math.Max(26, fStrHeight));
			}
			e.ItemWidth = (int)Math.Round(fStrWidth);
			base.OnMeasureItem(e);
			// Mono sizes an unhooked list as ItemHeight times the items (while it needs no scroll
			// bar), so there ItemHeight follows the tallest item.
			if (m_bListUnhooked && e.ItemHeight > this.ItemHeight)
				this.ItemHeight = e.ItemHeight;
		}
		


		#region ISupportInitialize 成員

		public void BeginInit()
		{

		}

		public void EndInit()
		{
			// Skinning runs only outside the designer and only when Localizer.Instance exists;
			// otherwise the constructor's defaults stay.
			if(!this.DesignMode)
			{
				Localizer Loc = Localizer.Instance;
				if(Loc != null)
				{

					StartColor = Loc.GetColor(XmlNodes.ComboBox, XmlAttributes.StartColor);
					EndColor = Loc.GetColor(XmlNodes.ComboBox, XmlAttributes.EndColor);
					this.ForeColor = Loc.GetTextColor(XmlNodes.ComboBox);
					this.Font = Loc.GetFont(XmlNodes.ComboBox);
					this.Cursor = HMCursors.HandCursor;
					// Set through the property, so any earlier normal image is disposed.
					this.ExpandButtonNormal = Loc.GetImage(XmlNodes.ComboBox);
					this.ExpandButtonActive = Loc.GetImage(XmlNodes.ComboBox, XmlAttributes.Active);
					this.ExpandButtonPressed = Loc.GetImage(XmlNodes.ComboBox, XmlAttributes.Pressed);
					// Assigning m_background switches OnPaintBackground to its skinned path; the
					// field is set directly, so this line alone triggers no repaint.
					this.m_background = Localizer.Instance.GetImage(XmlNodes.ComboBoxBg, XmlAttributes.Normal);
				}
			}
		}

		#endregion

	}
}
