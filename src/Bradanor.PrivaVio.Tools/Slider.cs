/*
 * A custom-painted control that fills itself with a vertical gradient from StartColor to EndColor
 * and can clip itself to a rounded rectangle. It can also draw a centered or scaled symbol image
 * and paint fading edge lines along the clipped outline. Setting a positive CornerRadius only
 * stores it; the rounded Region is built in the SizeChanged handler, so a new radius shows on the
 * next resize. OnPaint draws the gradient, then the symbol, then the edge lines, so each layer
 * sits on the one before. The mouse handlers pass tooltip text as hints to a hosting form that
 * implements IActionNotify.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Drawing.Imaging;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System;

namespace Bradanor.PrivaVio.Tools
{
    public class Slider : TransparentControl
   {
      private System.ComponentModel.IContainer components = null;
      private int m_nCornerRadius = 0;
      protected ToolTip toolTip = null;

      public Slider()
      {
         InitializeComponent();

         // The backing field starts at 0, so this assignment differs from it and stores 1 through
         // the setter.
         SymbolImageScaling = 1f;

         // Double buffering with all painting done in WM_PAINT keeps the gradient from flickering,
         // and SupportsTransparentBackColor lets BackColor be transparent.
         SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
         UpdateStyles();
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.SuspendLayout();
         // 
         // Slider
         // 

         this.BackColor = System.Drawing.SystemColors.Control;
         this.Name = "Slider";
         this.Load += new System.EventHandler(Slider_Load);
         this.SizeChanged += new System.EventHandler(this.Slider_SizeChanged);

         this.ResumeLayout(false);

      }

      #region Public Properties

      [DefaultValue(1.0f)]
      public float SymbolImageScaling
      {
         get { return m_fSymbolScaling; }
         set
         {
            // A changed value that is zero or negative falls back to 1, so -2 is stored as 1; an
            // unchanged value does not repaint.
            if (m_fSymbolScaling != value)
            {
               if (value > 0f)
                  m_fSymbolScaling = value;
               else
                  m_fSymbolScaling = 1f;
               this.Invalidate();
            }
         }
      }

      private System.Drawing.Image m_symbolImage = null;
      private float m_fSymbolScaling = 0;

      /// <summary>
      /// Gets or sets the symbol image
      /// </summary>
      [DefaultValue(null)]
      public System.Drawing.Image SymbolImage
      {
         get { return m_symbolImage; }
         set
         {
            // The control owns the assigned image: the previous one is disposed when replaced, so
            // callers must not keep using it. Assigning the same instance again does not dispose
            // it.
            if (m_symbolImage != value && m_symbolImage != null)
               m_symbolImage.Dispose();
            m_symbolImage = value;
            this.Invalidate();
         }
      }


      /// <summary>
      /// Gets or sets the corner radius
      /// </summary>
      [DefaultValue(0)]
      public int CornerRadius
      {
         get { return m_nCornerRadius; }
         set
         {
            if (m_nCornerRadius != value)
            {
               // A zero or negative radius clears the clipping Region and stores 0. A positive
               // radius is only stored here and does not repaint.
               if (value == 0 || value < 0)
               {
                  Region = null;
                  m_nCornerRadius = 0;
                  return;
               }
               m_nCornerRadius = value;
            }
         }
      }

      /// <summary>
      /// Gets the start color
      /// </summary>
      [DefaultValue(typeof(Color), "Transparent")]
      public Color StartColor
      {
         get { return m_startColor; }
         set
         {
            if (value != m_startColor)
            {
               m_startColor = value;
               this.Invalidate();
            }
         }
      }
      private System.Drawing.Color m_startColor = System.Drawing.Color.Empty;

      /// <summary>
      /// Gets the end color
      /// </summary>
      [DefaultValue(typeof(Color), "Transparent")]
      public Color EndColor
      {
         get { return m_endColor; }
         set
         {
            if (value != m_endColor)
            {
               m_endColor = value;
               this.Invalidate();
            }
         }
      }
      private System.Drawing.Color m_endColor = System.Drawing.Color.Empty;

      #endregion

      private void Slider_SizeChanged(object sender, EventArgs e)
      {
         if (CornerRadius > 0)
         {
            // The native region handle is released once the managed Region has been made from it.
            // The old Region is disposed only after the new one has been assigned.
            IntPtr hRgn = NativeMethods.CreateRoundRectRgn(0, 0, Width, Height, CornerRadius, CornerRadius);
            System.Drawing.Region oldRegion = Region;
            Region = System.Drawing.Region.FromHrgn(hRgn);
            Region.ReleaseHrgn(hRgn);
            if (oldRegion != null)
               oldRegion.Dispose();
         }
      }

      protected override void OnPaint(PaintEventArgs pe)
      {
         base.OnPaint(pe); // raise paint event

         // An empty client rectangle falls back to the clip rectangle as the gradient bounds.
         Rectangle recColorRect = ClientRectangle;
         if (recColorRect.IsEmpty)
            recColorRect = pe.ClipRectangle;
         LinearGradientBrush colorBrush = new LinearGradientBrush(recColorRect, StartColor, EndColor, LinearGradientMode.Vertical);
         // With a rounded Region, only the shape inside it is filled.
         if (Region != null)
            pe.Graphics.FillRegion(colorBrush, Region);
         else
            pe.Graphics.FillRectangle(colorBrush, recColorRect);
         colorBrush.Dispose();


         DrawSymbolImage(pe);

         DrawShadows(pe);
      }


      /// <summary>
      /// Draws the symbol with gamma 1.5. With no child controls it is centered at natural size: a
      /// 64-wide image in a 200-wide control starts at x = (200-64)&gt;&gt;1 = 68. With children it
      /// sits at (10,10), scaled by SymbolImageScaling, so 0.5 turns 64x48 into 32x24.
      /// </summary>
      protected void DrawSymbolImage(PaintEventArgs e)
      {
         Rectangle recImage = ClientRectangle;
         if (SymbolImage != null)
         {
            ImageAttributes ia = new ImageAttributes();
            ia.SetGamma(1.5f);
            int nSymbolImageStartX, nSymbolImageStartY;
            // The shift halves the difference. An image larger than the control gets a negative
            // offset and overflows evenly on both sides.
            nSymbolImageStartX = (Width - SymbolImage.Width) >> 1;
            nSymbolImageStartY = (Height - SymbolImage.Height) >> 1;
            if (Controls.Count == 0)
               recImage = new Rectangle(nSymbolImageStartX, nSymbolImageStartY, SymbolImage.Width, SymbolImage.Height);
            else
            {
               int nScaledWidth = Convert.ToInt32((float)SymbolImageScaling * SymbolImage.Width);
               int nScaledHeight = Convert.ToInt32(SymbolImage.Height * SymbolImageScaling);
               recImage = new Rectangle(10, 10, nScaledWidth, nScaledHeight);
            }
            e.Graphics.DrawImage(SymbolImage, recImage, 0, 0, SymbolImage.Width, SymbolImage.Height, GraphicsUnit.Pixel, ia);
         }
      }

      /// <summary>
      /// Draws edge lines only when a Region exists, which means a positive radius applied by a
      /// resize. For each of the first five columns, it finds the vertical run of pixels inside the
      /// Region. It draws that run dark on the left and mirrored in white on the right. The first
      /// five rows are handled the same way for top and bottom. Alpha comes from ShadowColors[cnt],
      /// so the outermost line (cnt 0) is strongest at 200 and fades inward to 43.
      /// </summary>
      protected void DrawShadows(PaintEventArgs pe)
      {
         if (Region != null)
         {
            // Get outline coordinates from outline-path
            RectangleF outlineBounds = Region.GetBounds(pe.Graphics);

            // Shadow colors
            Int32[] ShadowColors = { 200, 130, 90, 70, 43, 30 };

            // left and right
            for (int cnt = 0; cnt < 5; cnt++)
            {
               Point startPoint = Point.Empty;
               Point endPoint = Point.Empty;
               for (int i = 0; i < outlineBounds.Height; i++)
               {
                  Point point = new Point((int)outlineBounds.Left + cnt, (int)outlineBounds.Top + i);
                  if (Region.IsVisible(point))
                  {
                     // Point.Empty, which equals (0,0), marks that no start of the run has been
                     // found yet.
                     if (startPoint == Point.Empty) startPoint = point;
                  }
                  else
                  {
                     if (startPoint != Point.Empty)
                     {
                        endPoint = point;
                        break;
                     }
                  }
               }

               // A run that stays inside the Region down to the bounds' bottom ends at the bottom
               // edge.
               if (startPoint != Point.Empty && endPoint == Point.Empty)
                  endPoint = new Point((int)outlineBounds.Left + cnt, (int)outlineBounds.Bottom);

               using (Pen pen = new Pen(Color.FromArgb(ShadowColors[cnt], ControlPaint.Dark(StartColor, 0.2f))))
                  pe.Graphics.DrawLine(pen, startPoint, endPoint);
               using (Pen pen = new Pen(Color.FromArgb(ShadowColors[cnt], Color.White)))
                  pe.Graphics.DrawLine(pen, Width - startPoint.X - 2, startPoint.Y, Width - endPoint.X - 2, endPoint.Y);
            }

            // top and bottom
            for (int cnt = 0; cnt < 5; cnt++)
            {
               Point startPoint = Point.Empty;
               Point endPoint = Point.Empty;
               for (int i = 0; i < outlineBounds.Width; i++)
               {
                  Point point = new Point((int)outlineBounds.Left + i, (int)outlineBounds.Top + cnt);
                  if (Region.IsVisible(point))
                  {
                     if (startPoint == Point.Empty) startPoint = point;
                  }
                  else
                  {
                     if (startPoint != Point.Empty)
                     {
                        endPoint = point;
                        break;
                     }
                  }
               }

               // A run that stays inside the Region to the right edge of the bounds ends there.
               if (startPoint != Point.Empty && endPoint == Point.Empty)
                  endPoint = new Point((int)outlineBounds.Right, (int)outlineBounds.Top + cnt);

               using (Pen pen = new Pen(Color.FromArgb(ShadowColors[cnt], ControlPaint.Dark(StartColor, 0.2f))))
                  pe.Graphics.DrawLine(pen, startPoint, endPoint);
               using (Pen pen = new Pen(Color.FromArgb(ShadowColors[cnt], Color.White)))
                  pe.Graphics.DrawLine(pen, startPoint.X + 3, Height - startPoint.Y - 2, endPoint.X + 3, Height - endPoint.Y - 2);
            }
         }
      }

      public event EventHandler TuningChanged;

      /// <summary>
      /// Subclasses call this to raise TuningChanged; the null check skips raising when nobody is
      /// subscribed.
      /// </summary>
      protected virtual void OnTuningChanged(EventArgs args)
      {
         if (TuningChanged != null)
            TuningChanged(this, args);
      }

      private void Slider_Load(object sender, EventArgs e)
      {
         // The cursor is set when the control loads rather than in the constructor.
         Cursor = HMCursors.DefaultCursor;
      }

      /// <summary>
      /// Pressing the mouse hides any hint shown by a form that implements IActionNotify.
      /// </summary>
      private void Control_MouseDown(object sender, MouseEventArgs e)
      {
         Form form = FindForm();
         if (form != null && form is IActionNotify)
            ((IActionNotify)form).HideHint();
      }

      private void Control_MouseEnter(object sender, EventArgs e)
      {
         Form form = FindForm();
         if (form != null && form is IActionNotify)
         {
            // GetToolTip gives an empty string for a control with no tooltip, so only non-blank
            // text is passed to ShowHint.
            string strText = toolTip.GetToolTip(sender as Control);
            if (strText.Trim().Length > 0)
               ((IActionNotify)form).ShowHint(strText);
         }
      }

      /// <summary>
      /// Leaving the control hides the hint again, which pairs with the ShowHint call in the
      /// mouse-enter handler.
      /// </summary>
      private void Control_MouseLeave(object sender, EventArgs e)
      {
         Form form = FindForm();
         if (form != null && form is IActionNotify)
            ((IActionNotify)form).HideHint();
      }

   }
}
