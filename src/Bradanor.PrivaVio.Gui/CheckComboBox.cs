/*
 * Provides a multi-select drop-down whose items are CheckBox objects. While the list is open, an
 * application-wide message filter turns left clicks inside the list into check toggles instead of
 * selections, and clicks on the popup button or elsewhere close the list. OnDrawItem paints each
 * item and records the highlighted index in m_selIndex; the filter then toggles that item,
 * rebuilds the caption from the checked items and raises ItemCheckChanged. OnDropDown snapshots
 * every check state into m_startList, IsChanged compares against that snapshot, and the snapshot
 * is cleared once DropUp has been raised on close.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
    /// <summary>
    /// 多选下拉框
    /// </summary>
    public class CheckComboBox : SkinCombo, IMessageFilter
    {
        #region event
        /// <summary>
        /// Raised after each click in the open list toggles an item, with that CheckBox as the
        /// event's control.
        /// </summary>
        public event ControlEventHandler ItemCheckChanged;
        /// <summary>
        /// Raised once when the open list closes; handlers that need IsChanged must read it here,
        /// because the snapshot is cleared right after the handlers return.
        /// </summary>
        public event EventHandler DropUp;
        #endregion

        #region field
        /// <summary>
        /// Index of the item last painted highlighted, read by the click handler through
        /// DropSelectedIndex; stays -1 until an item is painted selected.
        /// </summary>
        private int m_selIndex = -1;
        /// <summary>
        /// Backing store for Caption, rewritten from the checked items on each toggle and on each
        /// Enabled change.
        /// </summary>
        private string m_strCaption = "";
        /// <summary>
        /// Check state of each item by index, taken when the list opens; empty before any drop-down
        /// and once DropUp has run.
        /// </summary>
        private ArrayList m_startList = new ArrayList();

        /// <summary>
        /// Win32 mouse message codes compared against Message.Msg in the filter.
        /// </summary>
        private const int WM_RBUTTONUP = 0x0205;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONUP = 0x0202;
        private const int WM_MOUSEMOVE = 0x0200;
        private const int WM_LBUTTONDBLCLK = 0x0203;
        #endregion

        public CheckComboBox()
        {

        }
        #region property
        /// <summary>
        /// 标题
        /// </summary>
        [DefaultValue("")]
        public string Caption
        {
            get
            {
                return m_strCaption;
            }
            set { m_strCaption = value; }
        }

        /// <summary>
        /// 下拉的列表序号
        /// </summary>
        public int DropSelectedIndex
        {
            get { return m_selIndex; }
        }
        /// <summary>
        /// True when some item's check state differs from the snapshot taken at drop-down; false
        /// whenever the snapshot is empty, so it reports false before any drop-down and after
        /// DropUp has cleared it.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                if (m_startList.Count == 0)
                {
                    return false;
                }

                for (int i = 0; i < m_startList.Count; i++)
                {
                    if ((bool)m_startList[i] != ((CheckBox)Items[i]).Checked)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region override method
        /// <summary>
        /// Converts a mouse message's lParam, X in the low 16 bits and Y in the high bits, from the
        /// client coordinates of the window that got the message into this control's client
        /// coordinates by way of screen coordinates; an empty lParam yields Point.Empty. Example:
        /// lParam 0x00140032 gives X 50, Y 20 in the target window.
        /// </summary>
        private Point GetCurrentPoint(Message m)
        {
            if (m.LParam == IntPtr.Zero)
            {
                return Point.Empty;
            }

            POINT selectPoint = new POINT();
            selectPoint.X = Convert.ToInt32(0xffff & m.LParam.ToInt32());
            selectPoint.Y = m.LParam.ToInt32() >> 16;

            NativeMethods.ClientToScreen(m.HWnd, ref selectPoint);
            return this.PointToClient(DrawHelper.POINTToPoint(selectPoint));
        }

        /// <summary>
        /// Builds a rectangle at the origin with the list window's size and tests the raw lParam
        /// point against it, so the point is taken as relative to the list's top-left corner; an
        /// empty lParam counts as outside.
        /// </summary>
        private bool IsInDropDownList(Message m)
        {
            if (m.LParam == IntPtr.Zero)
            {
                return false;
            }

            ComboBoxInfo comboBoxInfo = new ComboBoxInfo();
            // cbSize must hold the structure size before the native call fills it in.
            comboBoxInfo.cbSize = Marshal.SizeOf(comboBoxInfo);
            NativeMethods.GetComboBoxInfo(this.Handle, ref comboBoxInfo);

            RECT listRect = new RECT();
            NativeMethods.GetWindowRect(comboBoxInfo.hwndList, ref listRect);
            Rectangle listRectangle = new Rectangle(0, 0, listRect.right - listRect.left, listRect.bottom - listRect.top);

            Point selectPoint = DrawHelper.POINTToPoint(new POINT()
            {
                X = Convert.ToInt32(0xffff & m.LParam.ToInt32()),
                Y = m.LParam.ToInt32() >> 16
            });

            return listRectangle.Contains(selectPoint);
        }

        /// <summary>
        /// Called for every message the application's message loop dispatches while the handle
        /// exists; returning true swallows the message so its target window never sees it.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            //下拉列表鼠标移动
            if (DroppedDown == true && m.Msg == WM_MOUSEMOVE)
            {
                Point point = GetCurrentPoint(m);
                //鼠标滑过Button
                if (PopupBtnRect.Contains(point))
                {
                    Cursor = HMCursors.HandCursor;
                    return true;
                }
                else
                {
                    Cursor.Current = HMCursors.DefaultCursor;
                }
            }

            //下拉列表点击
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                if (DroppedDown == true)
                {
                    //判断是否是点击在popupButton上
                    Point point = GetCurrentPoint(m);

                    ComboBoxInfo comboBoxInfo = new ComboBoxInfo();
                    comboBoxInfo.cbSize = Marshal.SizeOf(comboBoxInfo);
                    NativeMethods.GetComboBoxInfo(this.Handle, ref comboBoxInfo);

                    SCROLLBARINFO scrollBarInfo = new SCROLLBARINFO();
                    scrollBarInfo.cbSize = Marshal.SizeOf(scrollBarInfo);
                    // The scroll bar rectangle comes back in screen coordinates, which is why the
                    // click point is converted to screen before the test.
                    NativeMethods.GetScrollBarInfo(comboBoxInfo.hwndList, unchecked((UInt32)OBJECT_IDENTIFIER.OBJID_VSCROLL), ref scrollBarInfo);
                    Rectangle scrollBarRect = Rectangle.FromLTRB(scrollBarInfo.rcScrollBar.left, scrollBarInfo.rcScrollBar.top,
                        scrollBarInfo.rcScrollBar.right, scrollBarInfo.rcScrollBar.bottom);
                    // A zero-size rectangle means the list shows no scroll bar, so the test is
                    // skipped.
                    if (scrollBarRect.Width > 0 && scrollBarRect.Height > 0)
                    {
                        //当前位置对应的slider
                        POINT selectPoint = new POINT(Convert.ToInt32(0xffff & m.LParam.ToInt32()), m.LParam.ToInt32() >> 16);
                        NativeMethods.ClientToScreen(comboBoxInfo.hwndList, ref selectPoint);
                        if (scrollBarRect.Contains(DrawHelper.POINTToPoint(selectPoint)))
                        {
                            // Clicks on the scroll bar pass through so the list can scroll
                            // normally.
                            return false;
                        }
                    }

                    //先下拉框关上
                    if (PopupBtnRect.Contains(point) || IsInDropDownList(m) == false)
                    {
                        DroppedDown = false;
                        return true;
                    }

                    //更新状态
                    if (DropSelectedIndex == -1)
                    {
                        return false;
                    }

                    // BeginUpdate and EndUpdate bracket the toggle, repaint and text change so the
                    // control redraws once.
                    BeginUpdate();
                    if (DropSelectedIndex < Items.Count)
                    {
                        ((CheckBox)Items[DropSelectedIndex]).Checked = !((CheckBox)Items[DropSelectedIndex]).Checked;
                    }
                    if (ItemCheckChanged != null)
                    {
                        ItemCheckChanged(this, new ControlEventArgs((CheckBox)Items[DropSelectedIndex]));
                    }
                    // Every item is refreshed so the check boxes drawn by OnDrawItem show the new
                    // state.
                    for (int i = 0; i < Items.Count; i++)
                    {
                        this.RefreshItem(i);
                    }

                    //得到Caption
                    string strCap = "";
                    for (int i = 0; i < Items.Count; i++)
                    {
                        if (((CheckBox)Items[i]).Checked)
                        {
                            strCap = strCap + ((CheckBox)Items[i]).Text + " & ";
                        }
                    }
                    // strCap is non-empty only when some item is checked, and then ends with " &
                    // "; the Substring drops the last two characters, so "A & B & " becomes "A & B
                    // " with one trailing space, and no checks gives an empty caption.
                    if (strCap.IndexOf("&") > -1)//判断是否有下一个
                    {
                        strCap = strCap.Substring(0, strCap.Length - 2);
                    }
                    Caption = strCap;

                    Text = strCap;

                    EndUpdate();

                    // Swallowing the click keeps the combo box from selecting the item and closing
                    // the list, so several items can be toggled in one drop-down.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Filter registration follows the handle's lifetime, so clicks are intercepted only while
        /// the window exists; removal happens before the base teardown.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Application.AddMessageFilter(this);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnHandleDestroyed(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // A negative index (no item to draw) falls back to base drawing.
            if (e.Index < 0)
            {
                base.OnDrawItem(e);
                return;
            }

            Rectangle rect = e.Bounds;
            bool bSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected; //选中
            // The highlight is drawn only when the item is both selected and focused.
            bSelected &= (e.State & DrawItemState.Focus) == DrawItemState.Focus;//焦点
            // ComboBoxEdit marks drawing of the closed box's own area; there the background,
            // image, text and check box are all skipped.
            bool bEdit = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;

            //背景色
            using (SolidBrush brush = new SolidBrush(ForeColor))
            {
                StringFormat sf = new StringFormat();
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags = StringFormatFlags.LineLimit;

                if (bEdit == false)
                {
                    if (bSelected)
                    {
                        // Shrunk by one pixel so the rounded outline's right and bottom edges stay
                        // inside the bounds.
                        rect = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);

                        using (var path = DrawHelper.CreateRoundRect(rect, 4))
                        {
                            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                            e.Graphics.FillPath(new SolidBrush(Color.FromArgb(45, Color.LightCoral)), path);
                            e.Graphics.DrawPath(new Pen(Color.LightCoral), path);
                        }
                    }
                    else
                    {
                        e.Graphics.FillRectangle(SystemBrushes.Window, rect);
                    }
                }

                //图表
                Rectangle rectText = e.Bounds;
                // Images are matched to items by index; items beyond the image count get none.
                if (ImageList != null && e.Index < ImageList.Images.Count && bEdit == false)
                {
                    // Subtraction binds before the shift, so the image is centred vertically: a
                    // 20-pixel row with a 16-pixel image gives nTop = top + 2.
                    int nTop = rectText.Top + (rectText.Height - ImageList.ImageSize.Height >> 1);

                    Bitmap image = ImageList.Images[e.Index] as Bitmap;
                    e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    image.MakeTransparent(SystemColors.Window);
                    e.Graphics.DrawImageUnscaled(image, 0, nTop);
                    // The text starts two pixels right of the image, which is drawn at x = 0.
                    rectText = new Rectangle(ImageList.ImageSize.Width + 2, rectText.Top, rectText.Width - ImageList.ImageSize.Width, rectText.Height);
                }

                //文字
                if (SkinCheckbox.BoxImage != null)
                {
                    // The text width is reduced by the check box image width to leave room for the
                    // box drawn at the right.
                    rectText = new Rectangle(rectText.Left, rectText.Top, rectText.Width - SkinCheckbox.BoxImage.Width, rectText.Height);
                }
                if (bEdit == false)
                {
                    e.Graphics.DrawString(GetItemText(e.Index), e.Font, brush, rectText, sf);
                }
            }

            //如果由于项数太少而有没有填满的项目的部分。则用与背景色填上。
            int listItem = NativeMethods.SendMessage(this.Handle, 0x015B, 0, 0);
            int height = 0;

            for (int i = listItem; i < listItem + MaxDropDownItems && i < Items.Count; i++)
            {
                height += GetItemHeight(i);
            }

            int bottomSpace = (int)e.Graphics.VisibleClipBounds.Height - height;
            if (bottomSpace > 0)
            {
                Rectangle drawRect = new Rectangle(0, height, e.Bounds.Width, bottomSpace);
                e.Graphics.FillRectangle(SystemBrushes.Window, drawRect);
            }

            //得到空间
            Rectangle spaceRect = e.Bounds;
            // A square of the item's height at the right end of the row holds the check box:
            // bounds 150 wide and 20 high put it at x 130 to 150.
            rect = new Rectangle(spaceRect.Right - e.Bounds.Height, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);

            // The click handler toggles this index: the item painted highlighted (the one under the
            // pointer), -1 until one is. Mono repaints the old and the new highlighted item in
            // index order, so the last item painted is not always the highlighted one.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                m_selIndex = e.Index;
            CheckBox item = (CheckBox)Items[e.Index];
            // A disabled control covers the whole row, text included, in the inactive border
            // colour before the box is drawn.
            if (!this.Enabled)
            {
                e.Graphics.FillRectangle(SystemBrushes.InactiveBorder, e.Bounds);
            }
            if (bEdit == false)
            {
                SkinCheckbox.PaintStatic(e.Graphics, DrawItemState.Default, item.Checked, rect);
            }
        }

        /// <summary>
        /// Bit i is set when item i is a checked CheckBox, so items 0 and 2 checked give 1 | 4 = 5.
        /// The setter checks item i when bit i is set and unchecks it otherwise, so 5 on three
        /// items checks 0 and 2 and clears 1; it raises no ItemCheckChanged and leaves Caption as
        /// it is, only invalidating.
        /// </summary>
        public Int64 BitwiseValue64
        {
            get
            {
                Int64 nValue = 0;
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i] is CheckBox && ((CheckBox)Items[i]).Checked)
                    {
                        nValue |= Convert.ToInt64(Math.Pow(2, i));
                    }
                }
                return nValue;
            }
            set
            {
                Int64 currentTemp = 1;

                for (int i = 0; i < Items.Count; i++)
                {
                    if ((currentTemp & value) != 0)
                    {
                        ((CheckBox)Items[i]).Checked = true;
                    }
                    else
                    {
                        ((CheckBox)Items[i]).Checked = false;
                    }
                    currentTemp = currentTemp << 1;
                }
                Invalidate();
            }
        }

        protected override void OnDropDown(EventArgs e)
        {
            // The snapshot is taken before base so DropDown handlers already see it; IsChanged
            // compares against it until the list closes.
            m_startList.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                m_startList.Add(((CheckBox)Items[i]).Checked);
            }
            base.OnDropDown(e);
        }

        /// <summary>
        /// 监视enabled的变化
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // Rebuilds Caption and Text from the checked items joined with " | " rather than the "
            // & " used by clicks; the trim leaves one trailing space, as it does there.
            string strText = "";
            for (int i = 0; i < Items.Count; i++)
            {
                if (((CheckBox)Items[i]).Checked)
                {
                    strText = strText + ((CheckBox)Items[i]).Text + " | ";
                }
            }
            if (strText.IndexOf("|") > -1)//判断是否有下一个
            {
                strText = strText.Substring(0, strText.Length - 2);
            }
            Caption = strText;
            Text = strText;
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Draws the checked items' texts joined with " | " inside the display area, four
            // pixels in from the left and stopping before the popup button, with word ellipsis
            // when they do not fit; base painting follows on top.
            string strText = string.Empty;
            for (int i = 0; i < Items.Count; i++)
            {
                if (((CheckBox)Items[i]).Checked)
                {
                    strText = strText + ((CheckBox)Items[i]).Text + " | ";
                }
            }
            if (strText.IndexOf("|") > -1)//判断是否有下一个
            {
                strText = strText.Substring(0, strText.Length - 2);
            }
            Rectangle rectText = Rectangle.FromLTRB(this.DisplayRectangle.Left + 4, this.DisplayRectangle.Top,
                this.DisplayRectangle.Right - PopupBtnRect.Width, this.DisplayRectangle.Bottom);

            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.FormatFlags = StringFormatFlags.LineLimit;
            sf.Trimming = StringTrimming.EllipsisWord;
            e.Graphics.DrawString(strText, this.Font, new SolidBrush(this.ForeColor), rectText, sf);
            base.OnPaint(e);
        }

        /// <summary>
        /// Re-entry guard: Application.DoEvents can dispatch another such message while DropUp is
        /// pending, and the flag keeps DropUp from being raised inside itself.
        /// </summary>
        private bool m_bTag = false;
        protected override void WndProc(ref Message m)
        {
            //通知菜单消失,忽略启动时的显示消息
            if (m.Msg == 0x2111 && DroppedDown && DropUp != null && m_bTag == false)
            {
                m_bTag = true;
                Application.DoEvents();
                DropUp(this, EventArgs.Empty);
                m_bTag = false;

                // Clearing after DropUp keeps OnDropDownClosed from raising it a second time and
                // makes IsChanged false from here on.
                m_startList.Clear();
            }
            base.WndProc(ref m);
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            // Mono sends no notification message (0x2111) when the list closes: DropUp is raised
            // here then, while the snapshot that the message path clears is still there.
            if (m_startList.Count > 0 && DropUp != null)
            {
                DropUp(this, EventArgs.Empty);
                m_startList.Clear();
            }
            base.OnDropDownClosed(e);
        }

        /// <summary>
        /// When disposing is true, items that implement IDisposable, such as the CheckBox items,
        /// are disposed with the control after base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                foreach (var item in Items)
                {
                    if (item is IDisposable)
                    {
                        ((IDisposable)item).Dispose();
                    }
                }
            }
        }
        #endregion
    }
}
