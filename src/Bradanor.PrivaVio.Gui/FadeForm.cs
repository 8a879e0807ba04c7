using System;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Form that fades in when it is first shown: its opacity rises from 0 to 1 in ten steps of
	/// 10 ms, and AnimationComplete is raised once it is fully opaque.
	/// </summary>
	public class FadeForm : Form
	{
		#region Members
		/// <summary>
		/// Number of opacity steps of the fade-in.
		/// </summary>
		private const int FadeFrames = 10;
		private int m_nFrame;
		private System.Windows.Forms.Timer fadeTimer;
		#endregion

		public FadeForm()
		{
			fadeTimer = new System.Windows.Forms.Timer();
			fadeTimer.Interval = 10;
			fadeTimer.Tick += new EventHandler(fadeTimer_Tick);
			m_nFrame = 0;
		}

		#region Events
		/// <summary>
		/// Raised once, when the fade-in has finished and the form is fully opaque.
		/// </summary>
		public event EventHandler AnimationComplete;

		protected virtual void OnAnimationComplete(EventArgs e)
		{
			if (AnimationComplete != null)
			{
				AnimationComplete(this, e);
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// The form is made fully transparent before it first appears, and the timer then brings
		/// it in. The timer ticks only once the form's message loop runs, i.e. after it is shown.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			if (!DesignMode)
			{
				Opacity = 0;
				m_nFrame = 0;
				fadeTimer.Start();
			}
			base.OnLoad(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && fadeTimer != null)
			{
				fadeTimer.Stop();
				fadeTimer.Dispose();
				fadeTimer = null;
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Event handlers
		private void fadeTimer_Tick(object sender, EventArgs e)
		{
			m_nFrame++;
			if (m_nFrame < FadeFrames)
			{
				Opacity = (double)m_nFrame / FadeFrames;
				return;
			}
			fadeTimer.Stop();
			Opacity = 1.0;
			OnAnimationComplete(EventArgs.Empty);
		}
		#endregion
	}
}
