/*
 * Keeps a cloned snapshot of a layer's info, and each Execute swaps that snapshot with the layer's
 * current info, so one command undoes and then redoes in turn. After the swap, if the layer's size
 * or location differs from before, the work area is told the display rectangle changed. Dispose
 * releases the stored snapshot.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Core
{
	internal class LayerUndoRedoCommand : IUndoRedoCommand
	{
		public LayerUndoRedoCommand(Layer layer)
		{
			if( layer != null )
			{
				m_layer = layer;

				if( layer.LayerInfo != null )
					m_layerInfo = layer.LayerInfo.Clone() as LayerInfo;
			}
		}

		#region IUndoRedoCommand 成员
        
		/// <summary>
		/// 撤消或恢复操作的命令。
		/// </summary>
		public void Execute()
		{
			if( m_layer != null )
			{
				LayerInfo linfo = m_layer.LayerInfo.Clone() as LayerInfo;
				SizeF olds = m_layer.Size;
				PointF oldp = m_layer.Location;
                
				// The clone taken above becomes the stored snapshot, so the next Execute puts back
				// the state being replaced here.
				m_layer.LayerInfo = m_layerInfo;
				m_layerInfo = linfo;

				if (m_layer.ShadowImage != null)
					m_layer.UsedShadow = true;

				if( !olds.Equals(m_layer.Size) || !oldp.Equals(m_layer.Location) )
				{
					// Example: a location moving from (10,10) to (15,8) gives a delta of (5,-2).
					PointF delta = new PointF( m_layer.Location.X - oldp.X, m_layer.Location.Y - oldp.Y );
					ObjectDisplayRectChangedEventArgs e = new ObjectDisplayRectChangedEventArgs( m_layer, delta, olds, m_layer.Size );
					WorkArea.Instance.OnObjectDisplayRectChanged( e );
				}
			}

		}

		/// <summary>
		/// 释放与此命令关联的资源。
		/// </summary>
		public void Dispose()
		{
			if( m_layerInfo != null )
			{
				m_layerInfo.Dispose();
			}
		}

		#endregion
        
		private Layer m_layer;
		private LayerInfo m_layerInfo;
	}
}
