/*
 * Base for mouse-driven brushes that subscribes to the WorkArea's mouse events when constructed
 * and unsubscribes in Dispose. On press and move it maps the screen point into pixel coordinates
 * of the active layer's paint image and stores it in m_toolCenter, with m_prevPoint marking the
 * start of the next segment. A derived tool calls the base handler first, then works on the
 * segment from m_prevPoint to m_toolCenter. ToolStarted is true from a left press until release.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Базовый класс для кистей
	/// для рисования с помощью мыши
	/// </summary>
	public class MouseTool : IDisposable
	{
		public MouseTool()
		{
			WorkArea workArea = WorkArea.Instance;
			
			workArea.MouseDown	+= new MouseEventHandler(ToolMouseDown);
			workArea.MouseUp	+= new MouseEventHandler(ToolMouseUp);
			workArea.MouseMove	+= new MouseEventHandler(ToolMouseMove);

			m_toolCenter	= Point.Empty;
			m_prevPoint		= Point.Empty;
			WorkArea.Instance.LockItems = true;
		}
		
		/// <summary>
		/// Вызывать этот метод СТРОГО обязательно,
		/// когда инструмент больше не нужен:
		/// он отписывает инструмент от событий
		/// MouseDown, MouseMove, MouseUp класса WorkArea
		/// </summary>
		public void Dispose()
		{
			WorkArea workArea = WorkArea.Instance;
			
			// A new delegate for the same instance and method compares equal, so this removes the
			// handler added in the constructor.
			workArea.MouseDown	-= new MouseEventHandler(ToolMouseDown);
			workArea.MouseUp	-= new MouseEventHandler(ToolMouseUp);
			workArea.MouseMove	-= new MouseEventHandler(ToolMouseMove);
		}
		
		/// <summary>
		/// Drawing with MouseMove event.
		/// </summary>
		protected virtual void ToolMouseMove(object sender, MouseEventArgs e)
		{
			WorkArea			workArea	= WorkArea.Instance;
			IWAObject			obj			= workArea.ActiveLayer;
			
			if (ToolStarted && obj != null && obj is Layer)
			{
				PointF loc = workArea.ToScreen(obj.Location);
				RectangleF dispRect = workArea.ToScreen(obj.DisplayRectangle);
				// Scales screen pixels to image pixels: an 800-pixel-wide paint image shown 400
				// pixels wide gives fAddX = 2, so a mouse 50 pixels right of the layer's screen
				// location maps to x = 100.
				float fAddX = ((Layer)obj).PaintImage.Width/(float)dispRect.Width;
				float fAddY = ((Layer)obj).PaintImage.Height/(float)dispRect.Height;

				m_toolCenter = Point.Round(
					new PointF(
						(e.X-loc.X)*fAddX,
						(e.Y-loc.Y)*fAddY));

				workArea.Refresh();
			}
		}
		
		protected virtual void ToolMouseDown(object sender, MouseEventArgs e)
		{
			WorkArea workArea = WorkArea.Instance;
			// Capture keeps mouse events coming while the pointer leaves the control during a
			// stroke.
			workArea.Capture = true;

			// Only the left button starts a stroke; other buttons still set Capture but leave
			// m_toolCenter as it was.
			if (e.Button == MouseButtons.Left)
			{
				Layer l = workArea.ActiveLayer;
				if (l != null)
				{
					// add to undo
					l.AddUndo();

					if (l.HasMakeup)
						l.ApplyMakeups();

					// make image copy
					if (l.InitialImage == null)
					{
						// The snapshot is taken once per layer, only while InitialImage is null,
						// and only for the listed tool types.
						if (this is Dodge || this is Colorizer || this is MakeupCleaner || this is Diffuser ||
							this is Brush)
							l.InitialImage = DrawHelper.GetThumb(l.BaseImage, l.PaintImage.Size);
					}

					PointF loc = workArea.ToScreen(l.Location);
					RectangleF dispRect = workArea.ToScreen(l.DisplayRectangle);
					float fAddX = l.PaintImage.Width / dispRect.Width;
					float fAddY = l.PaintImage.Height / dispRect.Height;

					m_toolCenter = Point.Round(
						new PointF(
							(e.X - loc.X) * fAddX,
							(e.Y - loc.Y) * fAddY));

					// Starting both points at the press position makes the first segment a single
					// point.
					m_prevPoint = m_toolCenter;

					WorkArea.Instance.Refresh();
				}
			}
		}
		
		protected virtual void ToolMouseUp(object sender, MouseEventArgs e)
		{
			// Resetting to Point.Empty ends the stroke, since ToolStarted tests IsEmpty; a centre
			// of exactly (0,0) therefore also reads as not started.
			m_toolCenter = Point.Empty;
			WorkArea.Instance.Capture = false;
			WorkArea.Instance.Refresh();
		}
		
		/// <summary>
		/// Is tool drawing
		/// </summary>
		protected bool ToolStarted
		{
			get
			{
				return !m_toolCenter.IsEmpty;
			}
		}

		/// <summary>
		/// Only stored here, 25 by default; derived tools set it from their brush size.
		/// </summary>
		protected int UpdateRadius
		{
			get
			{
				return m_nUpdRadius;
			}
			set
			{
				m_nUpdRadius = value;
			}
		}
		
		/// <summary>
		/// Position of the point
		/// when drawing was started
		/// </summary>
		protected Point m_toolCenter;
		/// <summary>
		/// End of the last segment a derived tool processed.
		/// </summary>
		protected Point m_prevPoint;
		private int m_nUpdRadius = 25;
	}
}
