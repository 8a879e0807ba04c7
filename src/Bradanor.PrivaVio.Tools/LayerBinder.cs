using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Binds the active layer to a face level.
	/// </summary>
	public class LayerBinder : IToolApplicator, IDisposable
	{
		#region Members

		private WorkArea		m_workArea			= null;			//The work area that this tool applies to

		private string			m_strBindLevel;						//the current bind level
		private BindLevel		m_bindeLevel		= BindLevel.None;//the current bind level


		#endregion

		#region Construction

		/// <summary>
		/// Constructor
		/// </summary>
		public LayerBinder()
		{
			m_workArea = WorkArea.Instance;

			// This tool works by its label only, so the plain cursor is shown.
			WorkArea.Instance.Cursor = Cursors.Default;
			WorkArea.Instance.Paint				+= new PaintEventHandler(LayerBinderPaint);
			WorkArea.Instance.LayerDisplayRectChanged += new WorkArea.LayerDisplayRectChangedHandler(LayerBinderLayerMoved);
			WorkArea.Instance.LayerResized		+= new WorkArea.LayerResizeHandler(LayerBinderLayerResize);
			WorkArea.Instance.ActiveLayerChanged+= new WorkArea.ActiveLayerChangedHandler(LayerBinderActiveLayerChanged);
			
			// Called directly with null arguments to load the label for the layer already active;
			// the handler does not read them.
			LayerBinderActiveLayerChanged(null, null);

			WorkArea.Instance.Invalidate();
		}

		#endregion


		#region Public Methods and Properties

		/// <summary>
		/// Get and Set the bind level
		/// </summary>
		public BindLevel BindLevel
		{
			get
			{
				// Read from the active layer every time, so the value always follows whichever
				// layer is active.
				if (m_workArea.HasActiveLayer)
				{
					return (BindLevel)m_workArea.ActiveLayer.PartInfo.level_type;
				}
				return BindLevel.None;
			}
			set
			{
				if (m_workArea.HasActiveLayer)
				{
					// The part info is read, changed and assigned back as a whole so the layer
					// receives the new level.
					SPartInfo part	= m_workArea.ActiveLayer.PartInfo;
					part.level_type = (int)value;
					m_workArea.ActiveLayer.PartInfo = part;
					Update();
				}
			}
		}

		#endregion

		#region Helper functions
		
		/// <summary>
		/// Set the current level data to the current part
		/// </summary>
		protected void SetLevel(int x1, int x2, int y)
		{
			if (m_workArea.HasActiveLayer)
			{
				SPartInfo part	= m_workArea.ActiveLayer.PartInfo;
				// Levels are stored relative to the layer's top-left. For example, x1 = 300 with
				// rc.Left = 120 stores 180.
				RectangleF rc	= m_workArea.WorkAreaToLayer(m_workArea.ActiveLayer.DisplayRectangle);

				part.level_x1 = x1 - (int)rc.Left;
				part.level_x2 = x2 - (int)rc.Left;
				part.level_y  = y  - (int)rc.Top;

				m_workArea.ActiveLayer.PartInfo = part;
			}
		}

		#endregion

		#region IToolApplicator implementation

		/// <summary>
		/// Update the layer information on the currently selected layer
		/// </summary>
		public void Update()
		{
			if (m_workArea.HasActiveLayer)
			{
				SPartInfo part = m_workArea.ActiveLayer.PartInfo;
				WorkAreaInfo wainfo = m_workArea.WorkAreaInfo;

				// Update our string for display to the user and our active variable.
				switch ((BindLevel)part.level_type)
				{
					case BindLevel.Eyes:
						m_strBindLevel		= m_workArea.Localizer.GetString(XmlNodes.BindLevelEyes);
						// Copies the work area's current eye marks onto the layer each time Update
						// runs.
						SetLevel(	(int)wainfo.m_nXLEyes,
									(int)wainfo.m_nXREyes, 
									(int)wainfo.m_nYEyes );
						break;

					case BindLevel.Lips:
						m_strBindLevel		= m_workArea.Localizer.GetString(XmlNodes.BindLevelLips);
						SetLevel(	(int)wainfo.m_nXLLips,
									(int)wainfo.m_nXRLips, 
									(int)wainfo.m_nYLips );
						break;

					// None changes only the label and leaves the stored level coordinates as they
					// were.
					case BindLevel.None:
						m_strBindLevel	= m_workArea.Localizer.GetString(XmlNodes.BindLevelNone);
						break;
				}

				// Repaint the WorkArea
				m_workArea.Invalidate();
			}
		}

		#endregion

		#region Event Handlers
		
		/// <summary>
		/// Active layer change event handler
		/// </summary>
		private void LayerBinderActiveLayerChanged(object sender, EventArgs args)
		{
			// With no active layer the label keeps its previous text.
			if (m_workArea.HasActiveLayer)
			{
				Update();
			}
		}

		/// <summary>
		/// Layer moved event handler
		/// </summary>
		private void LayerBinderLayerMoved(object sender, LayerDisplayRectChangedEventArgs args)
		{
			m_workArea.Invalidate();
		}

		/// <summary>
		/// Layer resize event handler
		/// </summary>
		private void LayerBinderLayerResize(object sender, LayerEventArgs args)
		{
			m_workArea.Invalidate();
		}
		
		/// <summary>
		/// Paint event handler
		/// </summary>
		private void LayerBinderPaint(object sender, PaintEventArgs e)
		{
			// Get the active layer
			Layer currentLayer = null;
			// The first selected or focused layer only decides whether to draw; the position comes
			// from ActiveLayer.
			foreach (Layer layer in m_workArea.Layers)
			{
				if (layer.Selected || layer.Focused)
				{
					currentLayer = layer;
					break;
				}
			}

			// If we have one, draw the bounds
			if (currentLayer != null)
			{
				// Create our font
				Font fnt = new Font("Tahoma", 10);

				// Measure our display string
				SizeF size = e.Graphics.MeasureString(m_strBindLevel, fnt);

				// Create a bounding rectangle
				Rectangle rc = Rectangle.Round(m_workArea.ActiveLayer.DisplayRectangle);
				// The label sits on the layer's right border, 20 px above its vertical middle, and
				// is 5 px wider than the text.
				rc = new Rectangle(rc.Right - m_workArea.ActiveLayer.BorderThickness, rc.Bottom-rc.Height/2-20, (int)size.Width+5, (int)size.Height);

				// Draw the rectangle
				e.Graphics.DrawRectangle(Pens.Blue, rc);
				e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(100, Color.Blue)), rc);

				// Draw the bind level name
				StringFormat sf = new StringFormat();
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = StringAlignment.Center;
				e.Graphics.DrawString(m_strBindLevel, fnt, Brushes.Yellow, rc, sf);

				fnt.Dispose();
			}
		}

		#endregion
				
		#region IDisposable

		/// <summary>
		/// Detach from the work area
		/// </summary>
		public void Dispose()
		{
			if (m_workArea != null)
			{
				m_workArea.Paint				-= new PaintEventHandler(LayerBinderPaint);
				m_workArea.LayerDisplayRectChanged -= new WorkArea.LayerDisplayRectChangedHandler(LayerBinderLayerMoved);
				m_workArea.LayerResized			-= new WorkArea.LayerResizeHandler(LayerBinderLayerResize);
				m_workArea.ActiveLayerChanged	-= new WorkArea.ActiveLayerChangedHandler(LayerBinderActiveLayerChanged);
			}
			// Repaint so the label disappears.
			m_workArea.Invalidate();
		}

		#endregion
	}
}
