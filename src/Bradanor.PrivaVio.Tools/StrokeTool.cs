using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Base of the brushes that change the active layer's 32-bit picture along the mouse path:
	/// each move works on the stretch from the previous point to the current one.
	/// </summary>
	public abstract class StrokeTool : MouseTool, IToolApplicator, IDisposable
	{
		#region MouseEvents

		protected override void ToolMouseDown(object sender, MouseEventArgs e)
		{
			base.ToolMouseDown(sender, e);

			WorkArea wa = WorkArea.Instance;
			if (wa.HasActiveLayer && ToolStarted)
			{
				Layer l = wa.ActiveLayer;
				if (l.PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
					l.PaintImage = HMFilePart.ChangeBpp(l.PaintImage, PixelFormat.Format32bppArgb);
				l.SetDefaultOptions();
				StrokeStarted(l);
			}
		}

		protected override void ToolMouseMove(object sender, MouseEventArgs e)
		{
			base.ToolMouseMove(sender, e);

			if (WorkArea.Instance.HasActiveLayer && ToolStarted)
			{
				Update();
				m_prevPoint = m_toolCenter;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called on the press, before the first move
		/// </summary>
		protected virtual void StrokeStarted(Layer layer)
		{
		}

		/// <summary>
		/// Works on the layer from m_prevPoint to m_toolCenter
		/// </summary>
		protected abstract void Stroke(Layer layer);

		public void Update()
		{
			WorkArea wa = WorkArea.Instance;
			if (wa.HasActiveLayer)
				Stroke(wa.ActiveLayer);
		}

		#endregion
	}
}
