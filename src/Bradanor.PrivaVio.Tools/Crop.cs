/*
 * Crops an image to a rectangle and recomputes the union of stored rectangles for the chosen
 * layers. The union comes from m_layRects, keyed by each layer's hash code, and AllItems decides
 * whether every layer or only active ones count. Update bakes makeups into those layers, then
 * raises the work area's undo event and its bound-changed notification.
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
	/// Summary description for Crop.
	/// </summary>
	public class Crop : IToolApplicator, IDisposable
	{
		/// <summary>
		/// Maps a layer's GetHashCode() value to a boxed RectangleF; Update looks entries up by
		/// that key.
		/// </summary>
		private System.Collections.SortedList m_layRects;

		public Crop()
		{
			m_layRects = new SortedList();
			m_bound = Rectangle.Empty;

			AllItems = false;
		}

		public void Update()
		{
			WorkArea workArea = WorkArea.Instance;
			m_bound = Rectangle.Empty;

			foreach (IWAObject item in workArea.Items)
			{
				if (item is Layer)
				{
					// With AllItems true every layer counts; otherwise only layers whose Active
					// flag is set.
					if (AllItems || item.Active)
					{
						Layer lay = (Layer)item;
						if (lay.HasMakeup) lay.ApplyMakeups();
						
						// Layers without an entry in m_layRects, which this class never fills on its
						// own, do not contribute to the bound.
						object entry = m_layRects[lay.GetHashCode()];
						if (entry == null) continue;
						RectangleF r = (RectangleF)entry;
						if (m_bound.IsEmpty) m_bound = r;
						else m_bound = RectangleF.Union(m_bound, r);
					}
				}
			}
			// Raised after the bound is rebuilt, even when no layer matched and m_bound stays
			// empty.
			workArea.OnAddUndoEvent(EventArgs.Empty);
			workArea.SelectedBoundChanged(true);
		}

        #region ---private methdos---

		public void Dispose()
		{
		}
		#endregion

		#region Croping
		//Обрезка фотографии с 4 сторон
		public Image Croping(Image imgPhoto,Rectangle r)
		{
			 try
			 {
				Image image = imgPhoto;

				// The result has exactly r's size, and r is copied onto (0,0) at 1:1, so r =
				// (10,20,300,200) yields a 300x200 bitmap holding source pixels 10..309 by
				// 20..219.
				Bitmap bmp = new Bitmap(r.Width, r.Height);
				Graphics g = Graphics.FromImage(bmp);

				g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.DrawImage(image,new Rectangle(0, 0, r.Width,r.Height),r,GraphicsUnit.Pixel);

				// The input image is disposed here, so the caller must not use imgPhoto once this
				// returns a bitmap.
				image.Dispose();
				g.Dispose();
				return bmp;
			 }
			 catch(Exception e)
			 {
				 // Any failure, such as a zero-width r rejected by the Bitmap constructor, is
				 // shown to the user and yields null, so callers must check the result.
				 System.Windows.Forms.MessageBox.Show(e.Message);
				 return null;
			 }
		}
		#endregion


        #region private variables
        private bool m_bAllItems;
        private float m_fAngle;

        #endregion
        
        #region public properties

        /// <summary>
        /// Union of the matching layers' rectangles; Empty means no layer contributed.
        /// </summary>
        private RectangleF m_bound;

		public bool AllItems
		{
			get{ return m_bAllItems; }
            set { m_bAllItems = value; }
		}

        #endregion
    }
}
