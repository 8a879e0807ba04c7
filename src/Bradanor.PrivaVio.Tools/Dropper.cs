using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Eyedropper: while the left button is down it picks the colour of the picture under the
	/// mouse and reports each pick, and the release, to its owner's ToolPropertyChanged.
	/// </summary>
	public class Dropper : IToolApplicator, IDisposable
	{
		#region Members

		private WorkArea		m_workArea		= null;
		private ToolsManager	m_toolOwner		= null;
		private Color			m_color			= Color.Empty;
		private bool			m_bStarted		= false;

		#endregion

		#region Construction

		public Dropper(ToolsManager toolsManager)
		{
			m_toolOwner = toolsManager;
			m_workArea = WorkArea.Instance;
			m_workArea.LockItems = true;
			m_workArea.Cursor = HMCursors.Dropper;

			m_workArea.MouseDown	+= new MouseEventHandler(DropperMouseDown);
			m_workArea.MouseMove	+= new MouseEventHandler(DropperMouseMove);
			m_workArea.MouseUp		+= new MouseEventHandler(DropperMouseUp);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The colour picked last
		/// </summary>
		public Color Color
		{
			get { return m_color; }
		}

		/// <summary>
		/// True from the press to the release of the left button
		/// </summary>
		public bool DropperStarted
		{
			get { return m_bStarted; }
		}

		#endregion

		#region Event Handlers

		private void DropperMouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				m_bStarted = true;
				DropperMouseMove(sender, e);
			}
		}

		private void DropperMouseMove(object sender, MouseEventArgs e)
		{
			if (m_bStarted && PickColor(e.Location))
				OnPropertyChanged();
		}

		private void DropperMouseUp(object sender, MouseEventArgs e)
		{
			if (m_bStarted)
			{
				m_bStarted = false;
				OnPropertyChanged();
			}
		}

		#endregion

		#region Helper Functions

		/// <summary>
		/// Takes the colour of the top-most layer that is opaque at the screen point; false when
		/// no layer is.
		/// </summary>
		private bool PickColor(Point pt)
		{
			Layer layer = m_workArea.LayerFromPoint(pt);
			if (layer == null)
				return false;

			Bitmap bmp = (Bitmap)layer.PaintImage;
			PointF loc = m_workArea.ToScreen(layer.Location);
			RectangleF dispRect = m_workArea.ToScreen(layer.DisplayRectangle);
			int x = (int)((pt.X - loc.X) * bmp.Width / dispRect.Width);
			int y = (int)((pt.Y - loc.Y) * bmp.Height / dispRect.Height);

			m_color = bmp.GetPixel(x, y);
			return true;
		}

		private void OnPropertyChanged()
		{
			if (m_toolOwner != null)
				m_toolOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.Dropper, this));
		}

		#endregion

		#region IToolApplicator implementation

		public void Update()
		{
		}

		public void Dispose()
		{
			m_workArea.MouseDown	-= new MouseEventHandler(DropperMouseDown);
			m_workArea.MouseMove	-= new MouseEventHandler(DropperMouseMove);
			m_workArea.MouseUp		-= new MouseEventHandler(DropperMouseUp);
		}

		#endregion
	}
}
