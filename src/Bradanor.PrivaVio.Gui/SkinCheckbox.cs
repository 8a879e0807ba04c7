/*
 * Draws a check box from shared bitmap images instead of the standard system look. The box and
 * three check-mark images live in static fields: EndInit fills any that are still null from
 * Localizer, every instance then paints with them, and a static instance count lets Dispose
 * release them when the last instance goes away. Mouse events move each instance between a normal,
 * hover and pressed state, and a change of state triggers a repaint. OnPaint draws the box, a
 * check mark chosen by that state, and then the text to the right of the box. The static
 * PaintStatic overloads let other code draw the same box into any Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;

using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
    public class SkinCheckbox : CheckBox, ISupportInitialize
    {
        /// <summary>
        /// Per-instance visual state that picks the check-mark image. The setter invalidates only
        /// on a real change, so repeated mouse events with the same state cause no extra repaints.
        /// </summary>
        [DefaultValue(DrawItemState.Default)]
        private DrawItemState State
        {
            get
            {
                return m_eState; 
            }
            set
            {
                if (!m_eState.Equals(value))
                {
                    m_eState = value;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Shared by all instances, so setting it from outside changes every check box. EndInit
        /// loads only images that are still null, so an image assigned before EndInit is kept.
        /// </summary>
        [DefaultValue(null)]
        public static Image BoxImage
        {
            get
            {
                return m_imgCheckbox;
            }
            set
            {
                m_imgCheckbox = value;
            }
        }

        [DefaultValue(null)]
        public static Image NormalCheck
        {
            get
            {
                return m_imgNormal;
            }
            set
            {
                m_imgNormal = value;
            }
        }
        [DefaultValue(null)]
        public static Image ActiveCheck
        {
            get
            {
                return m_imgActive;
            }
            set
            {
                m_imgActive = value;
            }
        }
        [DefaultValue(null)]
        public static Image PressedCheck
        {
            get
            {
                return m_imgPressed;
            }
            set
            {
                m_imgPressed = value;
            }
        }

        public SkinCheckbox()
        {
            // UserPaint hands all drawing to OnPaint. DoubleBuffer together with
            // AllPaintingInWmPaint paints off-screen to avoid flicker.
            // SupportsTransparentBackColor lets BackColor be transparent.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // Paired with m_bCounted so Dispose decrements this count at most once per instance.
            m_nInstances++;
            m_bCounted = true;
        }

        public void BeginInit() {
        }

        /// <summary>
        /// Runs after the designer has set properties. If Localizer.Instance is null, nothing is
        /// applied, and while BoxImage stays null OnPaint falls back to the standard drawing.
        /// </summary>
        public void EndInit() {
            Localizer local = Localizer.Instance;
            if (local != null)
            {
                Font = local.GetFont(XmlNodes.CheckboxText);
                ForeColor = local.GetColor(XmlNodes.CheckboxText, XmlAttributes.Color);
                Cursor = HMCursors.HandCursor;
                
                // Each image is fetched only while null, so the first instance to initialize loads
                // it and later instances reuse it.
                if (BoxImage == null)
                {
                    // Marks this instance as the one that loaded the shared images.
                    m_nHashCode = this.GetHashCode();
                    BoxImage = local.GetImage(XmlNodes.CheckBoxImages);
                }
                if (NormalCheck == null)
                {
                    NormalCheck = local.GetImage(XmlNodes.CheckMarkImages);
                }
                if (ActiveCheck == null)
                {
                    ActiveCheck = local.GetImage(XmlNodes.CheckMarkImages, XmlAttributes.Active);
                }
                if (PressedCheck == null)
                {
                    PressedCheck = local.GetImage(XmlNodes.CheckMarkImages, XmlAttributes.Pressed);
                }
            }
        }

        /// <summary>
        /// Centers the box in the bound. For example, a 20 px wide bound with a 13 px image gives
        /// (20 - 13) &gt;&gt; 1 = 3, so x = Left + 3. If the bound is smaller, the offset becomes
        /// negative and the box overhangs on both sides.
        /// </summary>
        public static void PaintStatic(Graphics g, DrawItemState state, bool isChecked, Rectangle bound)
        {
            // A missing image, or one whose PixelFormat is DontCare, is treated as absent and
            // nothing is drawn.
            if ((null == BoxImage) || (BoxImage.PixelFormat == PixelFormat.DontCare))
            {
                return;
            }

            int _x = bound.Left + ((bound.Width - BoxImage.Width) >> 1);
            int _y = bound.Top + ((bound.Height - BoxImage.Height) >> 1);

            PaintStatic(g, state, isChecked, _x, _y);
        }
          
        /// <summary>
        /// Draws the box with its top-left corner at the given point, then centers the check mark
        /// inside the box.
        /// </summary>
        public static void PaintStatic(Graphics g, DrawItemState state, bool isChecked, int _x, int _y)
        {
            if ((null == BoxImage) || (BoxImage.PixelFormat == PixelFormat.DontCare))
            {
                return;
            }

            g.DrawImageUnscaled(BoxImage, _x, _y);

            int _x2 = 0;
            int _y2 = 0;

            Image img = null;
            // An unchecked box gets no mark. A checked box maps Default to NormalCheck, Selected
            // to ActiveCheck and HotLight to PressedCheck. Any other state leaves img null, so
            // only the box is drawn.
            if (isChecked)
            {
                switch (state)
                {
                    case DrawItemState.Default:
                        img = NormalCheck;
                        break;
                    case DrawItemState.Selected:
                        img = ActiveCheck;
                        break;
                    case DrawItemState.HotLight:
                        img = PressedCheck;
                        break;
                }
                if ((null != img) && (img.PixelFormat != PixelFormat.DontCare))
                {
                    _x2 = (BoxImage.Width - img.Width) >> 1;
                    _y2 = (BoxImage.Height - img.Height) >> 1;

                    g.DrawImageUnscaled(img, _x + _x2, _y + _y2);
                }
            }
        }
        
        
        
        protected override void OnPaint(PaintEventArgs e)
        {
            // With no skin image loaded, the control is drawn as a standard CheckBox.
            if (null == BoxImage)
            {
                base.OnPaint(e);
                return;
            }

            // UserPaint is on, so the background must be painted here before the images are drawn
            // over it.
            InvokePaintBackground(this, e);

            Rectangle rc = DisplayRectangle;

            PaintStatic(e.Graphics, State, Checked, 0, 0);

            // The text area starts 5 px past the box. For example, with a 13 px box and a 100 px
            // display width, the area is x = 18 and width = 82.
            rc = new Rectangle(BoxImage.Width + 5, 0, rc.Width - BoxImage.Width - 5, rc.Height);

            DrawText(e.Graphics, rc);
        }

        private void DrawText(Graphics g, Rectangle rc)
        {
            SolidBrush fore = new SolidBrush(ForeColor);
            StringFormat text = new StringFormat();
            // The vertical part of TextAlign (Top, Middle, Bottom) maps to LineAlignment, and the
            // horizontal part (Left, Center, Right) maps to Alignment, each as Near, Center or
            // Far. Any other value keeps the StringFormat defaults.
            switch (TextAlign)
            {
                case ContentAlignment.TopLeft:
                    text.LineAlignment = StringAlignment.Near;
                    text.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                    text.LineAlignment = StringAlignment.Near;
                    text.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopRight:
                    text.LineAlignment = StringAlignment.Near;
                    text.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleLeft:
                    text.LineAlignment = StringAlignment.Center;
                    text.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleCenter:
                    text.LineAlignment = StringAlignment.Center;
                    text.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    text.LineAlignment = StringAlignment.Center;
                    text.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    text.LineAlignment = StringAlignment.Far;
                    text.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.BottomCenter:
                    text.LineAlignment = StringAlignment.Far;
                    text.Alignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomRight:
                    text.LineAlignment = StringAlignment.Far;
                    text.Alignment = StringAlignment.Far;
                    break;
            }

            g.DrawString(this.Text, Font, fore, (RectangleF)rc, text);
            
            // The brush and format are created on every paint, so they are released here.
            text.Dispose();
            fore.Dispose();
        }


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
            // On release the pointer is still over the control, so the state returns to hover
            // rather than to Default.
            State = DrawItemState.Selected;
        }

        static Image m_imgNormal = null;
        static Image m_imgActive = null;
        static Image m_imgPressed = null;
        static Image m_imgCheckbox = null;
        static int m_nHashCode = -1;
        static int m_nInstances = 0;
        /// <summary>
        /// Guards against a second Dispose(true) on the same instance lowering the shared count
        /// again.
        /// </summary>
        bool m_bCounted = false;
        DrawItemState m_eState = DrawItemState.Default;

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The four images are static and shared by every instance. Only the last live
            // instance to be disposed releases them, so closing any other check box leaves the
            // shared images in place. Nulling them lets a later EndInit load them again.
            if (disposing && m_bCounted)
            {
                m_bCounted = false;
                m_nInstances--;
            }
            if (disposing && (m_nInstances == 0))
            {
                if (null != BoxImage)
                {
                    BoxImage.Dispose();
                    BoxImage = null;
                }
                if (null != NormalCheck)
                {
                    NormalCheck.Dispose();
                    NormalCheck = null;
                }
                if (null != ActiveCheck)
                {
                    ActiveCheck.Dispose();
                    ActiveCheck = null;
                }
                if (null != PressedCheck)
                {
                    PressedCheck.Dispose();
                    PressedCheck = null;
                }
            }
        }
    }
}
