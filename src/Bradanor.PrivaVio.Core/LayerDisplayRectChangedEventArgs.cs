using System;
using System.Drawing;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// <see cref="Layer"/> rect changing event data
	/// </summary>
	public class LayerDisplayRectChangedEventArgs : EventArgs
	{
		private Layer layer;
		/// <summary>
		/// Point.Empty converts implicitly to PointF; the constructors overwrite this value anyway.
		/// </summary>
		PointF m_ptDiff = Point.Empty;
		SizeF m_szNew, m_szOld;
		/// <summary>
		/// Constructor
		/// </summary>
		public LayerDisplayRectChangedEventArgs()
		{
			// All values stay empty here, so handlers must allow a null Layer.
			layer = null;
			m_ptDiff = PointF.Empty;
			m_szNew = SizeF.Empty;
			m_szOld = SizeF.Empty;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layer">The <see cref="Layer"/> object that triggered the event</param>
		/// <param name="dxdy">The new displacement</param>
		/// <param name="newSize">The new size</param>
		/// <param name="oldSize">The old size</param>
		public LayerDisplayRectChangedEventArgs(Layer layer, PointF dxdy, SizeF oldSize, SizeF newSize)
		{
			this.layer = layer;
			// Displacement is relative to the previous position, not an absolute location.
			m_ptDiff = dxdy;
			// Note that the constructor takes the old size before the new one, while the fields
			// list the new size first.
			m_szNew = newSize;
			m_szOld = oldSize;
		}
		/// <summary>
		/// Gets the layer that triggered the event
		/// </summary>
		public Layer Layer
		{
			get { return layer; }
		}
		/// <summary>
		/// Gets the new displacement of the <see cref="Layer"/> object
		/// </summary>
		public PointF Displacement
		{
			get { return m_ptDiff; }
		}
		/// <summary>
		/// Gets the old size
		/// </summary>
		public SizeF OldSize
		{
			get { return m_szOld; }
		}
		/// <summary>
		/// Gets the new size
		/// </summary>
		public SizeF NewSize
		{
			get { return m_szNew; }
		}
	}
}
