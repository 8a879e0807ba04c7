/*
 * Paints a LinkLabel entirely by itself. It draws the parent's background behind it, an optional
 * ImageList icon at the left, the text vertically centered after the icon, and, while the mouse is
 * over it, an underline in LinkColor. OnMouseMove and OnMouseLeave switch m_eTaskItemState between
 * Active and Normal and repaint only on a change; OnPaint reads that state to decide on the
 * underline.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Drawing.Drawing2D;

namespace Bradanor.PrivaVio.Gui
{
    public class TaskItem : LinkLabel
    {
        public enum TaskItemState
        {
            Normal,
            Active,
        }

        TaskItemState m_eTaskItemState;

        public TaskItem()
        {
            // OnPaint below never calls the base, so with UserPaint set LinkLabel's own drawing is
            // fully replaced.
            this.ResizeRedraw = true;
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.UpdateStyles();

            m_eTaskItemState = TaskItemState.Normal;

        }


        #region <-- Method -->
        /// <summary>
        /// Lets the parent paint itself into this control's Graphics, shifted by -Location so the
        /// parent's pixels behind the label line up; without a parent, the area is filled with the
        /// system control color.
        /// </summary>
        protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
        {
            if (this.Parent != null)
            {
                clipRect.Offset(this.Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                GraphicsState state = g.Save();
                try
                {
                    g.TranslateTransform(-1 * this.Location.X, -1 * this.Location.Y);

                    //Request the Parent to Paint itself to the given Graphics Object
                    InvokePaintBackground(this.Parent, e);
                    InvokePaint(this.Parent, e);
                }
                finally
                {

                    g.Restore(state);
                    Point pos = this.Location;
                    clipRect.Offset(-1 * pos.X, -1 * this.Location.Y);
                }
            }
            else
            {
                g.FillRectangle(SystemBrushes.Control, clipRect);
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // The parent background is painted on every paint, whatever BackColor is.
            PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);

            Int32 imageSize = 0;
            // ImageList is used here without a null check, so an ImageIndex other than -1 needs an
            // ImageList. The icon is centered vertically at x = 0.
            if (this.ImageIndex != -1)
            {
                Int32 nIconTop = (ClientRectangle.Height - this.ImageList.ImageSize.Height) >> 1;
                this.ImageList.Draw(pe.Graphics, 0, nIconTop, this.ImageList.ImageSize.Width, this.ImageList.ImageSize.Height, this.ImageIndex);
            }
            if (ImageList != null)
            {
                imageSize = ImageList.ImageSize.Width;
            }

            // Room for the icon width is kept whenever an ImageList is set, even if no image is
            // drawn: 16-pixel icons and Width 120 give a text box at x = 26 that is 101 pixels
            // wide.
            Rectangle textRect = new Rectangle(imageSize + 10, 0, this.Width - imageSize - 3, this.Height);
            StringFormat textFormat = new StringFormat();
            textFormat.LineAlignment = StringAlignment.Center;
            textFormat.Alignment = StringAlignment.Near;

            pe.Graphics.DrawString(this.Text, this.Font, new SolidBrush(ForeColor), textRect, textFormat);

            if (m_eTaskItemState == TaskItemState.Active)
            {
                // draw underline
                SizeF s = pe.Graphics.MeasureString(this.Text, this.Font);

                // The underline sits one measured text height below the top of the text box,
                // starting at its left edge and ending 3 pixels short of the measured width.
                Point leftPos = new Point(textRect.Left, textRect.Top + (Int32)s.Height);
                Point rightPos = new Point(textRect.Left + (Int32)s.Width - 3, textRect.Top + (Int32)s.Height);

                pe.Graphics.DrawLine(new Pen(this.LinkColor), leftPos, rightPos);
            }

        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (m_eTaskItemState != TaskItemState.Active)
            {
                m_eTaskItemState = TaskItemState.Active;
                Invalidate();
            }
            base.OnMouseMove(e);

        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (m_eTaskItemState != TaskItemState.Normal)
            {
                m_eTaskItemState = TaskItemState.Normal;
                Invalidate();
            }
            base.OnMouseLeave(e);
        }
        #endregion  // method


    }
}
