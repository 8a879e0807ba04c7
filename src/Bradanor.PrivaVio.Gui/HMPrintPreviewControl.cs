using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Print preview of the print wizard and of the logo options. The previews sit on gradient
	/// panels and take BackColor Transparent, so the control accepts a transparent back colour.
	/// </summary>
	public class HMPrintPreviewControl : PrintPreviewControl
	{
		private bool m_bAutoScroll;

		public HMPrintPreviewControl()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			UpdateStyles();
			m_bAutoScroll = true;
		}

		/// <summary>
		/// PrintPreviewControl shows its own scroll bars whenever the zoomed pages are larger than
		/// the control, which is what true asks for.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoScroll
		{
			get { return m_bAutoScroll; }
			set { m_bAutoScroll = value; }
		}
	}
}
