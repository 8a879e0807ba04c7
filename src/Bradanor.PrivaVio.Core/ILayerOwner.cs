using System;
using System.Drawing;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// The interface for controlling and manipulating Layers.
	/// </summary>
	public interface ILayerOwner
	{
		/// <summary>
		/// Search for the <see cref="Layer"/> object on the given position.
		/// </summary>
		/// <param name="x">A <see cref="System.Int32"/> object carring the horizontal position</param>
		/// <param name="y">A <see cref="System.Int32"/> object carring the vertical position</param>
		/// <returns>A <see cref="Layer"/> object</returns>
		Layer LayerFromPoint(int x, int y);

		/// <summary>
		/// Bring to front the specified layer
		/// </summary>
		/// <param name="layer">A <see cref="Layer"/> object to be brought to front</param>
		void BringToFront(Layer layer);

		/// <summary>
		/// Send to back the specified layer
		/// </summary>
		/// <param name="layer">A <see cref="Layer"/> object to be sent to back</param>
		void SendToBack(Layer layer);

		/// <summary>
		/// Gets/Sets the active layer
		/// </summary>
		Layer ActiveLayer { get; set; }

		/// <summary>
		/// Determine if the active layer is set
		/// </summary>
		bool HasActiveLayer { get; }

		/// <summary>
		/// Gets/Sets whether the undo/redo facility is enabled
		/// </summary>
		bool UndoRedoEnabled { get; set; }

		/// <summary>
		/// Determine if there is any captured layer object
		/// </summary>
		bool HasCapturedLayers { get; }

		/// <summary>
		/// Determine if there is any layer in the layer collection
		/// </summary>
		bool HasLayers { get; }

        /// <summary>
        /// Convert the <see cref="Layer"/> based point to the <see cref="WorkArea"/> based position
        /// </summary>
        /// <param name="pt">A <see cref="PointF"/> object to be converted</param>
        /// <returns>A <see cref="PointF"/> object</returns>
		PointF LayerToWorkArea(PointF pt);
        /// <summary>
        /// Convert the <see cref="WorkArea"/> point to the <see cref="Layer"/>
        /// </summary>
        /// <param name="pt">A <see cref="PointF"/> object to be converted</param>
        /// <returns>A <see cref="PointF"/> object</returns>
        PointF WorkAreaToLayer(PointF pt);

        /// <summary>
        /// Convert the <see cref="WorkArea"/> based position to the <see cref="Layer"/> based position
        /// </summary>
        /// <param name="pt">A <see cref="Point"/> object to be converted</param>
        /// <returns>A <see cref="Point"/> object</returns>
        Point WorkAreaToLayer(Point pt);

        /// <summary>
        /// Convert the <see cref="Layer"/> based position to the <see cref="WorkArea"/> based position
        /// </summary>
        /// <param name="pt">A <see cref="Point"/> object to be converted</param>
        /// <returns>A <see cref="Point"/> object</returns>
        Point LayerToWorkArea(Point pt);

        /// <summary>
        /// Convert the <see cref="Layer"/> based area to the <see cref="WorkArea"/> based area
        /// </summary>
        /// <param name="rect">A <see cref="Rectangle"/> object to be converted</param>
        /// <returns>A <see cref="Rectangle"/> object</returns>
        Rectangle LayerToWorkArea(Rectangle rect);

        /// <summary>
        /// Convert the <see cref="Layer"/> based area to the <see cref="WorkArea"/> based area
        /// </summary>
        /// <param name="rect">A <see cref="RectangleF"/> object to be converted</param>
        /// <returns>A <see cref="RectangleF"/> object</returns>
        RectangleF LayerToWorkArea(RectangleF rect);

        /// <summary>
        /// Convert the <see cref="WorkArea"/> based area to the <see cref="Layer"/> based area
        /// </summary>
        /// <param name="rect">A <see cref="Rectangle"/> object to be converted</param>
        /// <returns>A <see cref="Rectangle"/> object</returns>
        Rectangle WorkAreaToLayer(Rectangle rect);

        /// <summary>
        /// Convert the <see cref="WorkArea"/> based area to the <see cref="Layer"/> based area
        /// </summary>
        /// <param name="rect">A <see cref="RectangleF"/> object to be converted</param>
        /// <returns>A <see cref="RectangleF"/> object</returns>
        RectangleF WorkAreaToLayer(RectangleF rect);

        /// <summary>
        /// Convert the <see cref="Layer"/> based size to the <see cref="WorkArea"/> based size.
        /// </summary>
        /// <param name="sz">A <see cref="Size"/> object to be converted</param>
        /// <returns>A <see cref="Size"/> object</returns>
                Size LayerToWorkArea(Size sz);

        /// <summary>
        /// Convert the <see cref="Layer"/> based size to the <see cref="WorkArea"/> based size.
        /// </summary>
        /// <param name="sz">A <see cref="SizeF"/> object to be converted</param>
        /// <returns>A <see cref="SizeF"/> object</returns>
        SizeF LayerToWorkArea(SizeF sz);

        /// <summary>
        /// Convert the <see cref="WorkArea"/> based size to the <see cref="Layer"/> based size.
        /// </summary>
        /// <param name="sz">A <see cref="Size"/> object to be converted</param>
        /// <returns>A <see cref="Size"/> object</returns>
        Size WorkAreaToLayer(Size sz);

        /// <summary>
        /// Convert the <see cref="WorkArea"/> based size to the <see cref="Layer"/> based size.
        /// </summary>
        /// <param name="sz">A <see cref="SizeF"/> object to be converted</param>
        /// <returns>A <see cref="SizeF"/> object</returns>
        SizeF WorkAreaToLayer(SizeF sz);
	}
}
