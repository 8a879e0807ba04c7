using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Design-time editor of CustomTabPage.ImageIndex: the property grid shows, beside the index,
	/// the image it picks from the ImageList of the page's CustomTabControl.
	/// </summary>
	public class TabPageImageIndexEditor : UITypeEditor
	{
		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Draws nothing when the page has no CustomTabControl, the control has no ImageList, or
		/// the index is out of range (-1 is "(none)").
		/// </summary>
		public override void PaintValue(PaintValueEventArgs e)
		{
			if (!(e.Value is int) || e.Context == null)
			{
				return;
			}
			CustomTabPage page = e.Context.Instance as CustomTabPage;
			if (page == null)
			{
				return;
			}
			CustomTabControl tabControl = page.Parent as CustomTabControl;
			if (tabControl == null || tabControl.ImageList == null)
			{
				return;
			}
			int index = (int)e.Value;
			if (index >= 0 && index < tabControl.ImageList.Images.Count)
			{
				e.Graphics.DrawImage(tabControl.ImageList.Images[index], e.Bounds);
			}
		}
	}
}
