using System;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// <see cref="UndoRedoCommand"/> communicate with the undo/redo facility of <see cref="LayerCollection"/>
	/// </summary>
	/// <remarks>This class doesn't know its receiver but it knows the facility to send the request to, i.e. the <see cref="LayerCollection"/> object</remarks>
	public class UndoRedoCommand : IDisposable
	{
		private Layer m_layer = null;
		private IO.LayerInfo m_layerInfo = null;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="layer">The <see cref="Layer"/> object to be parsed</param>
		public UndoRedoCommand(Layer layer)
		{
			// A null layer leaves the command empty, and Execute then does nothing.
			if (null != layer)
			{
				m_layer = layer;
				if (null != layer.LayerInfo)
					m_layerInfo = layer.LayerInfo.Clone() as IO.LayerInfo;
			}
		}
		/// <summary>
		/// Execute the corresponding undo/redo operation
		/// </summary>
		public void Execute()
		{
			// One instance serves as both undo and redo: each call swaps the layer's current state
			// with the saved one, so a second call restores what the first replaced.
			if (null != m_layer)
			{
				// Clone before assigning, because the saved state replaces the layer's own object
				// and the current state must outlive that.
				IO.LayerInfo tmp = m_layer.LayerInfo.Clone() as IO.LayerInfo;
				m_layer.LayerInfo = m_layerInfo;
				m_layerInfo = tmp;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		public void Dispose()
		{
			if (null != m_layerInfo)
				m_layerInfo.Dispose();
		}
	}
}
