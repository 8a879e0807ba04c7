using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Panel container that cross-fades between its child panels.
	/// </summary>
	public class AnimationPanel : TransparentControl
	{
		/// <summary>
		/// Static, so the count is shared by every AnimationPanel, and each new instance resets it
		/// to 10.
		/// </summary>
		public static int NumOfFrames
		{
			get{return m_nAnimationsFrames;}
			set{m_nAnimationsFrames = value;}
		}

        /// <summary>
        /// Gets a value indicating whether this instance is animate.
        /// </summary>
        /// <value><c>true</c> if this instance is animate; otherwise, <c>false</c>.</value>
		[Browsable(false)]
        public bool IsAnimate
        {
            get { return m_bAnimating; }
        }

        /// <summary>
        /// Gets the prev showed panel.
        /// </summary>
        /// <value>The prev showed panel.</value>
		[Browsable(false)]
		public int PrevShowedPanel
		{
			get{return m_prevPanel;}
		}

		/// <summary>
		/// C'tor.
		/// </summary>
		public AnimationPanel()
		{
			m_fadeInImage = null; m_fadeOutImage = null;
			fadeAnimationTimer = new Timer();
			fadeAnimationTimer.Tick += new EventHandler(fadeAnimationTimer_Tick);
			fadeAnimationTimer.Interval = 10; //10ms per frame

			m_nAnimationStepNum = 0;
			m_nAnimationsFrames = 10; //10frames = 100ms
			m_curPanel = -1;
			m_prevPanel = -1;

            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
		}
		public event ControlEventHandler PanelActivated;
		public event ControlEventHandler PanelDeactivated;

		#region Methods
        /// <summary>
        /// Draws the fade image.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="img">The img.</param>
        /// <param name="bShow">if set to <c>true</c> [b show].</param>
		protected void DrawFadeImage(Graphics g, Image img, bool bShow)
		{
			if (m_bAnimating && img != null)
			{
				float alpha = (float)1.0;
				if (bShow)
				{
					// Incoming image fades up while the outgoing one fades down. With 10 frames at
					// step 3, alpha is 0.3 in and 0.7 out.
					alpha = (float)m_nAnimationStepNum / m_nAnimationsFrames;
				}
				else
				{
					alpha = (float)(m_nAnimationsFrames - m_nAnimationStepNum) / m_nAnimationsFrames;
				}

				float [][] arrColorMatrixElements = { 
													new float[] {	1,  0,  0,  0, (float)0.0},        // red scaling factor of 1
													new float[] {	0,  1,  0,  0, 0},        // green scaling factor of 1
													new float[] {	0,  0,  1,  0, (float)0.0},        // blue scaling factor of 1. no Z
													new float[] {	0,  0,  0,  alpha, (float)0.0},        // alpha scaling factor. this is for fading
													new float[] {	0,  0,  0,  0, (float)1.0}    // w
												};  
															   
				System.Drawing.Imaging.ColorMatrix newColorMatrix = new System.Drawing.Imaging.ColorMatrix(arrColorMatrixElements);
				System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();

				imageAttributes.SetColorMatrix(newColorMatrix, 
					System.Drawing.Imaging.ColorMatrixFlag.Default, 
					System.Drawing.Imaging.ColorAdjustType.Bitmap);
					
				g.DrawImage(img, 
					new Rectangle(0, 0, Width, Height),
					0,  // srcLeft
					0,  // srcTop
					img.Width,  // srcWidth
					img.Height, // srcHeight
					GraphicsUnit.Pixel,
					imageAttributes);
			}
		}

        /// <summary>
        /// Shows the controls.
        /// </summary>
        /// <param name="b">if set to <c>true</c> [b].</param>
		protected void ShowControls(bool b)
		{
			foreach (Control c in this.Controls)
			{
				c.Visible = b;
			}
		}

        /// <summary>
        /// Gets the fade in animation image.
        /// </summary>
        /// <param name="nPanel">The n panel.</param>
        /// <returns></returns>
		protected Image GetFadeInAnimationImage(int nPanel)
		{
			if (nPanel > Controls.Count)
			{
				return null;
			}
			// Panels are addressed by child index. The target child is moved into a temporary
			// panel the size of this control so WM_PRINT draws it alone and visible, then it is
			// put back at the same index.
			Control c = Controls[nPanel];
			System.Windows.Forms.Panel pan = new Panel();
			pan.SuspendLayout();
			pan.Size = new Size(Width, Height);
			// This can leave Controls empty for a moment, which runs OnControlRemoved.
			Controls.RemoveAt(nPanel);
			pan.Controls.Add(c);
			c.Visible = true;
			Controls.Add(pan);

			pan.ResumeLayout(true);

			Image fadeOutPick = new Bitmap(Width, Height);
			using (Graphics fadeOutPickGraphics = Graphics.FromImage(fadeOutPick))
			{
				IntPtr hdcPaint = fadeOutPickGraphics.GetHdc();

				IntPtr flags = new IntPtr((int)(WindowMessageFlags.PRF_CHILDREN | WindowMessageFlags.PRF_CLIENT));
				NativeMethods.SendMessage(pan.Handle, WindowMessageFlags.WM_PRINT, hdcPaint, flags);
				fadeOutPickGraphics.ReleaseHdc(hdcPaint);
			}
			Controls.Remove(pan);
			pan.Controls.RemoveAt(0);
			pan.Dispose();
			Controls.Add(c);
			// Add appends at the end; repeat until the child is back at its own index.
			while (Controls.GetChildIndex(c) != nPanel)
			{
				Controls.SetChildIndex(c, nPanel);
			}
			return fadeOutPick;
		}

        /// <summary>
        /// Gets the fade out animation image.
        /// </summary>
        /// <returns></returns>
		protected Image GetFadeOutAnimationImage()
		{
			Image fadeOutPick = new Bitmap(Width, Height);
			using (Graphics fadeOutPickGraphics = Graphics.FromImage(fadeOutPick))
			{
				IntPtr hdcPaint = fadeOutPickGraphics.GetHdc();

				// PRF_CHECKVISIBLE captures only what is currently shown, i.e. the outgoing panel.
				IntPtr flags = new IntPtr((int)(WindowMessageFlags.PRF_CHILDREN | WindowMessageFlags.PRF_CLIENT | WindowMessageFlags.PRF_CHECKVISIBLE));
				NativeMethods.SendMessage(Handle, WindowMessageFlags.WM_PRINT, hdcPaint, flags);
				fadeOutPickGraphics.ReleaseHdc(hdcPaint);
			}
			
			return fadeOutPick;
		}

        /// <summary>
        /// Shows the specified panel.
        /// </summary>
        /// <param name="nPanel">The panel.</param>
		public void Show(int nPanel)
		{
			Show(nPanel, true);
		}

        /// <summary>
        /// Shows the specified panel.
        /// </summary>
        /// <param name="nPanel">The panel.</param>
        /// <param name="simpleAnimate">if set to <c>true</c> [simple animate].</param>
		public void Show(int nPanel, bool simpleAnimate)
		{
			if (nPanel < Controls.Count && nPanel >= 0 && nPanel != m_curPanel)
			{
				if (simpleAnimate)
				{
					// A one-frame fade. Tag keeps the previous count, and the tick handler puts it
					// back when the fade ends.
					Tag = NumOfFrames; //save numofframes
					NumOfFrames = 1;
					ShowAndAnimate(nPanel);
					if (!m_bAnimating && Tag != null)
					{
						NumOfFrames = (int)Tag;
						Tag = null;
					}
				}
				else
				{
					m_prevPanel = m_curPanel;
					m_curPanel = nPanel;
					ShowControls(false);
					if (m_curPanel < Controls.Count)
					{
						Control c = Controls[m_curPanel];
						c.Show();
						while (Controls.GetChildIndex(c) != m_curPanel)
						{
							Controls.SetChildIndex(c, m_curPanel);
						}
					}
				}
			}
		}

        /// <summary>
        /// Shows and animate.
        /// </summary>
        /// <param name="nPanel">The panel.</param>
		public void ShowAndAnimate(int nPanel)
        {
            try
            {
                if (nPanel < Controls.Count && nPanel >= 0 && nPanel != m_curPanel)
                {
                    Form f = this.FindForm();
                    if (f == null)
                    {
                        return;
                    }

                    if (f.WindowState == FormWindowState.Minimized)
                    {
                        // A minimized form gets an instant switch instead.
                        Show(nPanel, false);//don't animate - early exit!
                        return;
                    }

                    m_bAnimating = true;
                    try
                    {
                        // Both images must be taken before ShowControls hides the children. If
                        // either fails, the timer still runs and only the final panel appears.
                        m_fadeOutImage = GetFadeOutAnimationImage();
                        m_fadeInImage = GetFadeInAnimationImage(nPanel);
                    }
                    catch (Exception)
                    {
                    }//if something goes wrong - no fade in/fade out is allowed - but sure no crash!

                    m_prevPanel = m_curPanel;
					// Raised before m_curPanel changes, and only when a panel was shown before.
					if (PanelDeactivated != null && m_prevPanel != -1)
					{
						PanelDeactivated(this, new ControlEventArgs(Controls[m_prevPanel]));
					}
                    
					m_curPanel = nPanel;
                    ShowControls(false);

                    fadeAnimationTimer.Start();
                }
            }
            catch (Exception)
            {
            }
        }

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved (e);
			if (Controls.Count == 0)
			{
				// With no children left, any index, including 0, can be shown again.
				m_curPanel = -1;
			}
		}

		#endregion

		#region Event handlers
        /// <summary>
        /// Handles the Tick event of the fadeAnimationTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		protected void fadeAnimationTimer_Tick(object sender, EventArgs e)
		{
			if (m_bAnimating)
			{
				// Fade frames are drawn in OnPaintBackground from the current step.
				Invalidate();
				m_nAnimationStepNum++;
				if (m_nAnimationStepNum >= m_nAnimationsFrames)
				{
					fadeAnimationTimer.Stop();
					// Puts back the frame count saved by Show(nPanel, true).
					if (Tag != null)
					{
						NumOfFrames = (int)Tag;
						Tag = null;
					}
					m_bAnimating = false;
					m_nAnimationStepNum = 0;
					// The images are created for each switch and released here when it ends.
					if (m_fadeOutImage != null)
					{
						m_fadeOutImage.Dispose();
						m_fadeOutImage = null;
					}
					if (m_fadeInImage != null)
					{
						m_fadeInImage.Dispose();
						m_fadeInImage = null;
					}
					if (m_curPanel < Controls.Count)
					{
						Control c = Controls[m_curPanel];
						c.Show();
						if (PanelActivated != null)
						{
							PanelActivated(this, new ControlEventArgs(c));
						}
					}
				}
			}
		}

        /// <summary>
        /// Overrides the on paint background.
        /// </summary>
        /// <param name="pe">The pe.</param>
		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			base.OnPaintBackground (pe);
			//animation
			if (m_bAnimating && m_fadeOutImage != null && m_fadeInImage != null)
			{
				// Outgoing is drawn first so the incoming image blends over it.
				DrawFadeImage(pe.Graphics, m_fadeOutImage, false);
				DrawFadeImage(pe.Graphics, m_fadeInImage, true);
			}
		}
		#endregion
		
		//animation settings
		private int m_nAnimationStepNum;
		private bool m_bAnimating = false;
		//for fade-in/out
		Image m_fadeInImage, m_fadeOutImage;
		private int m_curPanel, m_prevPanel;
		private static int m_nAnimationsFrames;//number of fade animation frames
		#region Components
		private System.Windows.Forms.Timer fadeAnimationTimer;
		#endregion
	}
}
