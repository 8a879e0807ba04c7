/*
 * A ListView that can show one centered background image. Setting BackgroundImage switches on user
 * painting and turns scrolling off; clearing it restores native painting and scrolling.
 * OnPaintBackground then draws either the centered image over the back color, or a filled and
 * outlined rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
    public class CustomListView: ListView
    {
        //constructor
        public CustomListView() {
            // SetStyle only records the double-buffer flag; UpdateStyles applies it to the window
            // that already exists.
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();
        }
        [System.ComponentModel.Browsable(true)] 
        public override Image BackgroundImage {
            get { return base.BackgroundImage; }
            set {
                base.BackgroundImage = value;
                // With an image set, UserPaint and AllPaintingInWmPaint send all drawing through
                // OnPaintBackground. UpdateStyles applies the flags, and Invalidate forces an
                // immediate repaint in the new mode.
                if (value == null) {
                    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, false);
                    this.Scrollable = true;
                } else {
                    SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
                    this.Scrollable = false;
                }
                UpdateStyles();
                Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint (e);
        }
        protected override void OnPaintBackground(PaintEventArgs e) {
            Rectangle rectangle = ClientRectangle;
            if (BackgroundImage != null) {
                e.Graphics.FillRectangle(new SolidBrush(BackColor), rectangle);
                // The image is centered by halving the spare space. A 300-wide client and a
                // 100-wide image give left = 100. An image larger than the client gives a negative
                // offset, so it is cropped equally on both sides.
                int left = (ClientRectangle.Width - BackgroundImage.Width) / 2;
                int top = (ClientRectangle.Height - BackgroundImage.Height) / 2;
                e.Graphics.DrawImage(BackgroundImage, left , top, BackgroundImage.Width, BackgroundImage.Height);
            } else {
                // Width - 1 and Height - 1 keep the one-pixel pen outline inside the control's
                // bounds.
                rectangle = new Rectangle(0, 0, Width - 1, Height - 1);
                e.Graphics.FillRectangle(new SolidBrush(BackColor), rectangle);
                e.Graphics.DrawRectangle(new Pen(ForeColor), rectangle);
            }
        }
    }
}
