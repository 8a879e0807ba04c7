/*
 * Rotates the selected layers as a group by Angle degrees around the centre of their combined
 * bounds. Each layer's DisplayRectangle is recorded at construction, keyed by hash code. Every
 * Update rotates from those recorded rectangles and the layer's source image, not from the
 * previous result, so changing Angle and calling Update again does not add up rotations. Dispose
 * copies the rotated PaintImage into BaseImage for layers whose rectangle moved, which makes the
 * result permanent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Summary description for Rotator.
	/// </summary>
	public class Rotator : IToolApplicator, IDisposable
	{
		private System.Collections.SortedList m_layRects;

		public Rotator()
		{
			m_layRects = new SortedList();
			m_bound = Rectangle.Empty;
			// Only layers present now are recorded; the cast in Update requires every selected
			// layer to have an entry.
			foreach (IWAObject obj in WorkArea.Instance.Items)
			{
				if (obj is Layer)
					m_layRects.Add(((Layer)obj).GetHashCode(), ((Layer)obj).DisplayRectangle);
			}

			AllItems = false;
			Angle = 0;

			WorkArea.Instance.LockItems = true;

		}

		public void Update()
		{
			WorkArea workArea = WorkArea.Instance;
            // Rebuilt on every call, so selection changes between calls change the pivot.
            m_bound = RectangleF.Empty;

			foreach (IWAObject item in workArea.Items)
			{
				if (item is Layer)
				{
					if (AllItems || item.Active)
					{
						Layer lay = (Layer)item;
                        if (lay.HasMakeup) lay.ApplyMakeups();
						
						// Uses the recorded rectangle, not the current one, so the group bound
						// stays fixed across repeated rotations.
						RectangleF r = (RectangleF)m_layRects[lay.GetHashCode()];
                        if (m_bound.IsEmpty) m_bound = r;
                        else m_bound = RectangleF.Union(m_bound, r);
					}
				}
			}

			// The same selection rule as the bound loop, but layers without a recorded rectangle
			// are skipped here.
			if (AllItems)
			{
				foreach (IWAObject item in workArea.Items)
				{
					if (item is Layer)
						if (m_layRects.ContainsKey(((Layer)item).GetHashCode()))
						{
							RectangleF r = (RectangleF)m_layRects[((Layer)item).GetHashCode()];
							RotateLayer((Layer)item, Angle, r);
						}

				}
			}
			else
			{
				foreach (IWAObject item in workArea.Items)
				{
					if ((item is Layer) && (item.Active))
						if (m_layRects.ContainsKey(item.GetHashCode()))
						{
							RectangleF r = (RectangleF)m_layRects[item.GetHashCode()];
							RotateLayer(item as Layer, Angle, r);
						}
				}
			}
            workArea.OnAddUndoEvent(EventArgs.Empty);
            workArea.SelectedBoundChanged(true);
		}

		public void Dispose()
		{
			WorkArea workArea = WorkArea.Instance;
			foreach (IWAObject item in workArea.Items)
			{
                if ((item is Layer) && (m_layRects.ContainsKey(item.GetHashCode())))
				{
                    RectangleF r = (RectangleF)m_layRects[item.GetHashCode()];

                    // An unchanged rectangle, for example after Angle 0, leaves BaseImage alone.
                    if (!item.DisplayRectangle.Equals(r))
                    {

                       ((Layer)item).BaseImage = (((Layer)item).PaintImage.Clone() as Image); 
                    }
				}
			}


			m_layRects.Clear();
		}

        /// <summary>
        /// Axis-aligned bounds of rect turned about its own centre; for (0,0,100,50) at 90 degrees
        /// the centre (50,25) is kept and the result is (25,-25,50,100).
        /// </summary>
        private RectangleF GetRotRectBound(float angle, RectangleF rect)
        {
            Matrix rotateMatrix = new Matrix();
            rotateMatrix.RotateAt(angle, new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2));

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rect);

            path.Transform(rotateMatrix);
            rotateMatrix.Dispose();
            rect = path.GetBounds();
            path.Dispose();

            return rect;

        }

        /// <summary>
        /// Turns rc about the centre of bound and returns the axis-aligned result; the translate,
        /// rotate, translate steps equal rotating about the bound's centre. For bound (0,0,200,100)
        /// and rc (0,0,100,100) at 180 degrees the result is (100,0,100,100).
        /// </summary>
        private RectangleF RotateRectInBound(RectangleF rc, float angle, RectangleF bound)
        {   
            Matrix rotMat = new Matrix();
            rotMat.Translate(-bound.Left, -bound.Top);
            rotMat.RotateAt(angle, new PointF(bound.Width/2, bound.Height/2), MatrixOrder.Append);
            rotMat.Translate(bound.Left, bound.Top, MatrixOrder.Append);

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(rc);

            path.Transform(rotMat);
            rotMat.Dispose();
            rc = path.GetBounds();
            path.Dispose();

            return rc;
        }

        /// <summary>
        /// Draws img rotated about its centre onto a new bitmap sized to the rotated bounds. The
        /// appended translation shifts the content so the bounds start at (0,0); for 100x50 at 90
        /// degrees the bounds are (25,-25,50,100), the shift is (-25,25) and the bitmap is 50x100.
        /// </summary>
        private Image RotateImage(float angle, Image img, Layer l)
        {
            Matrix matrix = new Matrix();
            Rectangle orgRect = new Rectangle(0, 0, img.Width, img.Height);
            RectangleF rect = new RectangleF();

            rect = GetRotRectBound(angle, orgRect);

            // Sizes are truncated and kept at least 1, since a bitmap cannot be empty.
            int w = rect.Width < 1 ? 1 : (int)rect.Width;
            int h = rect.Height < 1 ? 1 : (int)rect.Height;

            Image image = new Bitmap(w, h);

            Graphics gr = Graphics.FromImage(image);

            matrix.Reset();
            matrix.RotateAt(angle, new PointF(img.Width / 2, img.Height/2));
            matrix.Translate(orgRect.X - rect.X, orgRect.Y - rect.Y, MatrixOrder.Append);

            gr.Transform = matrix;
            gr.DrawImage(img, 0, 0, img.Width, img.Height);

            matrix.Dispose();
            gr.Dispose();

            return image;
        }

        private RectangleF m_bound;
        private void RotateLayer(Layer layer, float angle, RectangleF rect)
		{
            // Does nothing when no layer contributed to the bound or the layer has no base image.
            if (!m_bound.IsEmpty && layer.BaseImage != null)
			{
				// Only angles that are whole multiples of 90, including 0, add an undo step, so
				// intermediate angles add no entries.
				if (angle % 90 == 0)
					layer.AddUndo();

				// Size and position come from different pivots: rotation keeps the bounding size
				// whatever the pivot, so d gives the size and the group rotation gives the
				// top-left.
				RectangleF d = GetRotRectBound(angle, rect);

                RectangleF dispRect = RotateRectInBound(rect, angle, m_bound);

                layer.DisplayRectangle = new RectangleF(dispRect.Left, dispRect.Top, d.Width, d.Height);

                
                // Uses GetPaintImageForRotate as the source when it is set, otherwise BaseImage.
                if (layer.GetPaintImageForRotate != null)
                {
                    layer.PaintImage = RotateImage(angle, layer.GetPaintImageForRotate, layer);
                }
                else
                {
                    layer.PaintImage = RotateImage(angle, layer.BaseImage, layer);
                }

                if (angle % 90 == 0)
				{
					if (layer.ShadowImage != null)
					{
						// Runs only for multiples of 90 when a shadow image exists, and leaves
						// UsedShadow false.
						layer.UsedShadow = true;
                        layer.UsedShadow = false;
					}
				}
			}
		}

        private bool m_bAllItems;
        private float m_fAngle;

        public bool AllItems
		{
			get{ return m_bAllItems; }
            set { m_bAllItems = value; }
		}

		/// <summary>
		/// Degrees, as passed to Matrix.RotateAt; no range is enforced.
		/// </summary>
		public float Angle
		{
			get{ return m_fAngle; }
            set { m_fAngle = value; }
		}
	}
}
