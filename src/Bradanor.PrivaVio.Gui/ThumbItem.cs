									/*
									 * Draws one clickable thumbnail tile for a ThumbView: a
									 * centred image, an optional favourite badge, a checkbox and a
									 * caption, all over a background that depends on the tile's
									 * state. The mouse handlers move the tile between Normal,
									 * Active and Pressed, but they never change Pushed; only the
									 * State setter moves the tile into or out of Pushed. Setters
									 * that change the tile's look call Invalidate, so
									 * OnPaintBackground and OnPaint redraw from the stored fields.
									 * A click looks two parent levels up for the ThumbView,
									 * toggles the check mark when that view shows checkboxes, and
									 * passes a ThumbClickEventArgs to the view.
									 */
									using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using System.IO;

namespace Bradanor.PrivaVio.Gui
{
    public class ThumbItem : SkinButton
    {
        /// <summary>
        /// Tile states used to pick the background and frame; Released and Disabled are aliases, so
        /// Released compares equal to Active and Disabled to Invalid.
        /// </summary>
        public enum ThumbState
        {
            Normal  = 0,
            Active  = 1,
            Pressed = 2,
            Pushed  = 3,
            Released = Active,
            Disabled = Invalid,
            Invalid = 4
        }
        /// <summary>
        /// The tile owns this image: replacing it through the Image setter disposes the previous
        /// one.
        /// </summary>
        private Image m_img;
        private ThumbState m_eState;
        private Rectangle m_paintRectangle;
        private string m_strPath;
        private bool m_bChecked;

        private string hint;
        private string description;
        /// <summary>
        /// When true, OnPaint draws the favourite badge in the top-left corner.
        /// </summary>
        public bool IsFav;
        private Image CheckFavouriteImage;

        public bool Checked
        {
            get { return m_bChecked; }
            set
            {
                if (m_bChecked != value)
                {
                    m_bChecked = value;
                    Invalidate();
                }
            }

        }
        public bool SetGetFavourite
        {
            get { return IsFav; }
            set { IsFav = value; }
        }
        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (base.Text != value)
                {
                    base.Text = value;
                    Invalidate();
                }
            }
        }
        public string SetGetHintText
        {
            set { hint = value; }
            get { return hint; }
        }
        public string SetGetDescriptionText
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// Also derives FullName, e.g. a path ending in clip.mp4 yields clip.
        /// </summary>
        public string Path
        {
            get { return m_strPath; }
            set
            {
                m_strPath = value;
                m_FullName = System.IO.Path.GetFileNameWithoutExtension(value);
            }
        }
        public String FullName
        {
            get { return m_FullName; }
        }

        public ThumbState State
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
        /// The rectangle that OnPaintBackground fills light blue; it starts empty, so nothing shows
        /// until it is set.
        /// </summary>
        public Rectangle ImagePadding
        {
            get { return m_paintRectangle; }
            set
            {
                if (value != m_paintRectangle)
                {
                    m_paintRectangle = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Replacing the image with a different object disposes the old one, so callers must not
        /// keep using an image they have handed over; setting the same reference only repaints.
        /// </summary>
        [DefaultValue(null)]
        public Image Image
        {
            get { return m_img; }
            set
            {
                if (!object.ReferenceEquals(m_img, value) && m_img != null)
                {
                    m_img.Dispose();
                    m_img = null;
                }
                m_img = value;
                Invalidate();
            }
        }

        private string m_FullName = string.Empty;
        public ThumbItem()
        {
            CheckFavouriteImage = Localizer.Instance.GetImage(XmlNodes.favorite_16);
            IniItem();
        }
        /// <summary>
        /// The image is assigned before IniItem runs, so its Invalidate happens before the styles
        /// are set.
        /// </summary>
        public ThumbItem(Image image)
        {
            Image = image;
            CheckFavouriteImage = Localizer.Instance.GetImage(XmlNodes.favorite_16);
            IniItem();
        }

        /// <summary>
        /// Puts the tile in its starting state: Normal, not checked and an empty path, with user
        /// painting and double buffering turned on; UpdateStyles makes the new style flags take
        /// effect.
        /// </summary>
        protected void IniItem()
        {
            ResizeRedraw = true;
            m_eState = ThumbState.Normal;
            Cursor = HMCursors.HandCursor;
            m_strPath = string.Empty;
            Checked = false;
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer, true);
            UpdateStyles();
        }
        /// <summary>
        /// Builds a rounded outline whose corner arcs have a diameter of radius * 2, traced
        /// clockwise from the top edge; the caller disposes the path.
        /// </summary>
        protected GraphicsPath CreateRoundRect(Rectangle rect, int radius)
        {
            GraphicsPath path = new GraphicsPath();

            path.AddLine(rect.Left + radius, rect.Top, rect.Right - radius * 2, rect.Top);
            path.AddArc(rect.Right - radius * 2, rect.Top, radius * 2, radius * 2, 270, 90);
            path.AddLine(rect.Right, rect.Top + radius, rect.Right, rect.Bottom - radius * 2);
            path.AddArc(rect.Right - radius * 2, rect.Bottom - radius * 2, radius * 2, radius * 2, 0, 90);
            path.AddLine(rect.Right - radius * 2, rect.Bottom, rect.Left + radius * 2, rect.Bottom);
            path.AddArc(rect.Left, rect.Bottom - radius * 2, radius * 2, radius * 2, 90, 90);
            path.AddArc(rect.Left, rect.Top, radius * 2, radius * 2, 180, 90);

            return path;
        }
        /// <summary>
        /// Paints a fading shadow on the parent's surface just below and to the right of the tile,
        /// using parent coordinates; it is skipped when the tile has no parent.
        /// </summary>
        protected void DrawShadow()
        {
            if (Parent != null)
            {
                // A 4-pixel strip under the bottom edge, shaded from alpha 100 at the top to alpha
                // 5.
                Rectangle rect = new Rectangle(Left + 3, Bottom - 1, Width - 1, 4);
                Graphics g = Parent.CreateGraphics();

                Color color_top = Color.FromArgb(100, Color.Black);
                Color color_bottom = Color.FromArgb(5, Color.Black);
                LinearGradientBrush brush = new LinearGradientBrush(rect, color_top, color_bottom, LinearGradientMode.Vertical);

                g.FillRectangle(brush, rect);

                // A 3-pixel strip along the right edge, shaded from left to right.
                rect = new Rectangle(Right, Bounds.Top + 3, 3, Height - 4);
                brush = new LinearGradientBrush(rect, color_top, color_bottom, LinearGradientMode.Horizontal);

                g.FillRectangle(brush, rect);

                brush.Dispose();
                g.Dispose();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
        }
        protected override void OnClick(EventArgs e)
        {
            // The ThumbView is the grandparent; the direct parent is a container inside it.
            if (Parent.Parent is ThumbView && !IsDisposed)
            {
                var tv = (Parent.Parent as ThumbView);
                var index = tv.GetItemIndex(this);
                if (tv.Checkboxes)
                {
                    // The check mark is toggled before the event is raised, so handlers see the
                    // new value.
                    Checked = !Checked;
                }
                // In directory mode the event carries this tile's file path; otherwise it carries
                // the view's text for the tile's index.
                ThumbClickEventArgs args = new ThumbClickEventArgs(tv.LoadFromDirectory ? Path : tv.GetItemText(index), index);
                tv.OnThumbClickEvent(args);
            }
            // IsDisposed is checked again because the view's handler has run in between.
            if (!IsDisposed)
            {
                base.OnClick(e);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            Rectangle rect = ClientRectangle;
            // Without an image, this 4-pixel inset of the client area is the caption box.
            rect = new Rectangle(4, 4, rect.Width - 8, rect.Height - 8);

            if (Image != null)
            {
                // Centres the image; e.g. a width of 120 and an image 96 wide give x = 12. A
                // larger image gives a negative offset and is clipped.
                var x = (Width - Image.Width) >> 1;
                var y = (Height - Image.Height) >> 1;
                rect = new Rectangle(x, y, Image.Width, Image.Height);
                pe.Graphics.DrawImage(Image, rect, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel);
            }
            if (this != null && SetGetFavourite == true && CheckFavouriteImage != null)
            {
                pe.Graphics.DrawImage(CheckFavouriteImage, 0, 1, CheckFavouriteImage.Width, CheckFavouriteImage.Height);
            }
            // The view is found through the same grandparent lookup as in OnClick, but here a
            // missing parent is tolerated.
            ThumbView view = (Parent != null ? Parent.Parent as ThumbView : null);
            if (view != null && view.Checkboxes)
            {
                SkinCheckbox.PaintStatic(pe.Graphics, DrawItemState.Default, m_bChecked, 3, 3);
            }
            // A caption is only drawn inside a ThumbView, because its alignment and colour come
            // from the view.
            if (Text != string.Empty && view != null)
            {
                StringFormat format = new StringFormat();
                format.FormatFlags = StringFormatFlags.LineLimit;

                switch (view.ThumbTextAlign)
                {
                    case ContentAlignment.MiddleCenter:
                        format.LineAlignment = StringAlignment.Center;
                        format.Alignment = StringAlignment.Near;
                        // With an image, rect is the image box at this point, and the text box
                        // starts after it with a gap the size of the image's left offset.
                        if (Image != null)
                        {
                            rect = new Rectangle(2 * rect.Left + Image.Width, rect.Top, rect.Width - Image.Width, rect.Height);
                        }
                        break;
                    case ContentAlignment.BottomCenter:
                        format.LineAlignment = StringAlignment.Far;
                        format.Alignment = StringAlignment.Center;
                        if (Image != null)
                        {
                            // Puts the caption below the image: rect is the image's own box, so the
                            // text box takes the item's whole height and the text its far edge.
                            rect = new Rectangle(rect.X, 0, rect.Width, Height);
                        }
                        break;
                }
                pe.Graphics.DrawString(Text, Font, new SolidBrush(Parent.Parent.ForeColor), rect, format);
            }
            // A pushed tile gets a red frame inset 6 pixels at the sides and 4 at the top and
            // bottom.
            if (m_eState == ThumbState.Pushed)
            {
                pe.Graphics.DrawRectangle(Pens.Red, 6, 4, Width - 12, Height - 8);
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pe)
        {
            if (BackgroundImage != null)
            {
                // Highlighted states draw the background image through a colour matrix from
                // DrawHelper.Saturate with -0.5; the Normal state draws it as it is.
                if (m_eState == ThumbState.Active || m_eState == ThumbState.Pressed || m_eState == ThumbState.Pushed)
                {
                    ColorMatrix cm = new ColorMatrix();
                    cm = DrawHelper.Saturate(cm, -0.5f);
                    ImageAttributes attr = new ImageAttributes();
                    attr.SetColorMatrix(cm);
                    Rectangle rect = new Rectangle(Point.Empty, BackgroundImage.Size);
                    pe.Graphics.DrawImage(BackgroundImage, rect, 0, 0, BackgroundImage.Width, BackgroundImage.Height, GraphicsUnit.Pixel, attr);
                    attr.Dispose();
                    cm = null;
                }
                else
                {
                    pe.Graphics.DrawImage(BackgroundImage, 0, 0);
                }
                // A background image replaces the solid fill and the ImagePadding fill.
                return;
            }

            SolidBrush brush = null;
            if (m_eState == ThumbState.Active || m_eState == ThumbState.Pressed || m_eState == ThumbState.Pushed)
            {
                brush = new SolidBrush(Color.Fuchsia);
            }
            else
            {
                brush = new SolidBrush(Color.WhiteSmoke);
            }

            // If a Region is set, the fill follows its shape and not the full client rectangle.
            if (Region != null)
            {
                pe.Graphics.FillRegion(brush, Region);
            }
            else
            {
                pe.Graphics.FillRectangle(brush, ClientRectangle);
            }
            pe.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(172, 224, 241)), m_paintRectangle);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // A pushed tile keeps its state on hover, so only the State setter can release it.
            if (m_eState == ThumbState.Pushed)
            {
                return;
            }
            else if (m_eState != ThumbState.Active)
            {
                m_eState = ThumbState.Active;
                Invalidate();
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (m_eState == ThumbState.Pushed)
            {
                return;
            }
            else
                if (m_eState != ThumbState.Normal)
                {
                    m_eState = ThumbState.Normal;
                    Invalidate();
                }
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_eState == ThumbState.Pushed)
            {
                return;
            }
            else
                if (m_eState != ThumbState.Pressed)
                {
                    m_eState = ThumbState.Pressed;
                    Invalidate();
                }
        }
        /// <summary>
        /// Only Pressed returns to Active on release, since the pointer is still over the tile; a
        /// Pushed tile is left unchanged.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_eState == ThumbState.Pressed)
            {
                m_eState = ThumbState.Active;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// The tile's image is disposed with the tile when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (Image != null)
                {
                    Image.Dispose();
                    Image = null;
                }
            }
        }
    }
    /// <summary>
    /// Event data for a ThumbView thumb click: the tile's file path or text, depending on the
    /// view's mode, and the tile's index from GetItemIndex.
    /// </summary>
    public class ThumbClickEventArgs : EventArgs
    {
        public readonly string Path;
        public readonly int ThumbIndex;
        public ThumbClickEventArgs(string path, int thumbIndex)
        {
            Path = path;
            ThumbIndex = thumbIndex;
        }
    }
}
