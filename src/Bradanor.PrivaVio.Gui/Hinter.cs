/*
 * Shows a text hint in a panel that opens to its expanded height, stays open for a set time and
 * then closes back to its collapsed height. ShowHint and HideHint do not resize anything
 * themselves: they set m_bToExpand and arm showCloseTimer. That timer's tick handler tells a delay
 * apart from the open countdown by comparing the timer's Interval with m_nActiveInterval, and then
 * sets Expanded. Expanded either resizes the panel at once through OnStateChanged or, with
 * Animation on, hands the resize to animationTimer, which steps the height and starts the open
 * countdown when done. Outside design mode every size change makes OnSizeChanged repaint the
 * controls just below the panel.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Drawing.Imaging;
using System.Threading;

namespace Bradanor.PrivaVio.Gui
{
    /// <summary>
    /// Panel that opens to show a hint and closes again after a while.
    /// </summary>
    /// 
    public class Hinter : GradientPanel
    {
        #region <--Menbers-->
        
        private int m_nCollapsedHeight;
        private int m_nExpandedHeight;
        private Boolean m_bExpanded;
        private Boolean m_bAnimation;

        private System.Windows.Forms.Timer animationTimer;

        private System.Windows.Forms.Timer showCloseTimer;

        /// <summary>
        /// Time in milliseconds an opened hint stays open. ShowHint sets it, and
        /// showCloseTimer_Tick compares the timer's Interval with it to know which phase has just
        /// ended.
        /// </summary>
        private Int32 m_nActiveInterval;

        /// <summary>
        /// True while a hint is to be shown and false after HideHint. It decides whether a finished
        /// opening starts the close countdown and which value Expanded gets when a delay ends.
        /// </summary>
        private Boolean m_bToExpand;
        #endregion

        /// <summary>
        /// Property order matters here. While m_bExpanded is still false, the two height setters
        /// size the panel to the collapsed height (0, then 10). Expanded = true then resizes it to
        /// 32 at once, because Animation is still false, and m_bToExpand is false, so no countdown
        /// starts.
        /// </summary>
        public Hinter()
        {
            this.ResizeRedraw = true;
            this.ExpandedHeight = 32;
            this.CollapsedHeight = 10;
            this.Expanded = true;
            this.Animation = false;
            m_nActiveInterval = 5000;

            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            this.UpdateStyles();

            // Each 10 ms tick of animationTimer moves the height by 4 pixels.
            animationTimer = new System.Windows.Forms.Timer();
            animationTimer.Tick += new EventHandler(animationTimer_Tick);
            animationTimer.Interval = 10;

            // showCloseTimer's Interval is reassigned before every Start, so the 10 ms here is
            // only a starting value.
            showCloseTimer = new System.Windows.Forms.Timer();
            showCloseTimer.Tick += new EventHandler(showCloseTimer_Tick);
            showCloseTimer.Interval = 10;
        }

        #region <-- Properties -->
        [System.ComponentModel.DefaultValue(false)]
        public Boolean Animation
        {
            get { return m_bAnimation; }
            set { m_bAnimation = value; }
        }

        public override System.Drawing.Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // A real change also calls OnStateChanged, which re-applies the exact height for
                // the current state. animationTimer_Tick relies on this when it sets the color at
                // the end of an animation.
                if (this.ForeColor != value)
                {
                    base.ForeColor = value;
                    this.OnStateChanged();
                    
                }
            }
        }

        [System.ComponentModel.DefaultValue(10)]
        public Int32 CollapsedHeight
        {
            get { return m_nCollapsedHeight; }
            set 
            {
                // OnStateChanged always sizes the panel to the height of the current state, so
                // changing the other state's height leaves the size as it is.
                if (m_nCollapsedHeight != value)
                {
                    m_nCollapsedHeight = value;
                    this.OnStateChanged();
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(32)]
        public Int32 ExpandedHeight
        {
            get { return m_nExpandedHeight; }
            set 
            { 
                if (m_nExpandedHeight != value)
                {
                    m_nExpandedHeight = value;
                    this.OnStateChanged();
                    this.Invalidate();
                }
            }
        }

        [System.ComponentModel.DefaultValue(true)]
        public Boolean Expanded
        {
            get { return m_bExpanded; }
            set 
            { 
                // With Animation on, the timer does the resize and later starts the close
                // countdown. Without it, the size changes here, and opening a hint (m_bToExpand)
                // starts the m_nActiveInterval countdown at once.
                if (m_bExpanded != value)
                {
                    m_bExpanded = value;
                    if (Animation)
                    {
                        this.animationTimer.Start();
                    }
                    else
                    {
                        OnStateChanged();
                        if (m_bExpanded && m_bToExpand)
                        {
                            showCloseTimer.Interval = this.m_nActiveInterval;
                            showCloseTimer.Start();
                        }
                    }
                            
                }
            }
        }
        #endregion

        #region <-- Events -->

        /// <summary>
        /// State is changed.
        /// </summary>
        protected void OnStateChanged()
        {
            if (this.Expanded)
            {
                this.Size = new Size(Width, this.ExpandedHeight);
            }
            else
            {
                this.Size = new Size(Width, this.CollapsedHeight);
            }
        }

        /// <summary>
        /// Repaints what lies just below the panel's bottom edge so a shrinking panel leaves no
        /// stale pixels behind; it runs after every 4-pixel animation step. The strip is 12 pixels
        /// high from Bottom and is converted with RectangleToClient into each target control's
        /// coordinates.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (!this.DesignMode)
            {
                // Without a WorkArea instance only one point below the panel is probed. A hit
                // WorkArea gets just the strip repainted; any other control is repainted whole,
                // with its children.
                if (WorkArea.Instance == null)
                {
                    Point mousePos = new Point((this.Left + this.Width) >> 1, this.Bottom + 1);
                    Control screenCtrl = DrawHelper.ControlFromPoint(mousePos);
                    if (screenCtrl != null)
                    {
                        if (screenCtrl is WorkArea)
                        {
                            Rectangle r = screenCtrl.RectangleToClient(
                                new Rectangle(this.Left, this.Bottom, this.Width, 12));
                            screenCtrl.Invalidate(r);
                        }
                        else
                        {
                            screenCtrl.Invalidate(true);
                        }
                    }

                }
                else
                {

                    Control createdCtrl = null;
                    Point tmpPos = new Point(this.Left, this.Bottom + 1);
                    Control skipControl = null;   // don't process existed.

                    // Walks every x from Left to Right - 1, one row below the panel. skipControl
                    // only remembers the last hit, so a run of the same control is invalidated
                    // once, but a control met again after another one is invalidated again.
                    for (int x = this.Left; x < this.Right; x++)
                    {
                        tmpPos.X = x;
                        createdCtrl = DrawHelper.ControlFromPoint(tmpPos);
                        if (createdCtrl != null && !createdCtrl.Equals(skipControl))
                        {
                            Rectangle r = createdCtrl.RectangleToClient(new Rectangle(this.Left, this.Bottom, this.Width, 12));
                            createdCtrl.Invalidate(r, true);
                            skipControl = createdCtrl;
                        }

                    }
                }
            }


            base.OnSizeChanged(e);
        }
        #endregion


        #region  -- methods --
        /// <summary>
        /// Show a hint.
        /// </summary>
        /// <param name="hint"></param>
        /// <param name="interval"></param>
        public void ShowHint(String hint, Int32 interval, Int32 activeInterval)
        {
            // An empty hint is ignored; any other value becomes the Caption and marks the pending
            // change as an open.
            if (hint == String.Empty)
            {
                return;
            }
            this.Caption = hint;
            m_bToExpand = true;
            // Already open: only the close countdown is restarted; a zero activeInterval falls
            // back to 4000 ms.
            if (this.Expanded)
            {
                m_nActiveInterval = activeInterval == 0 ? 4000 : activeInterval;
                showCloseTimer.Interval = m_nActiveInterval;
                showCloseTimer.Start();
            }
            else
            {
                // Collapsed: stopping first restarts a pending delay from zero. Example:
                // ShowHint(s, 500, 0) stores 4000 and fires after 500 ms. Since 500 != 4000, the
                // tick opens the panel, and the open starts a 4000 ms countdown whose tick matches
                // and closes the hint.
                if (showCloseTimer.Enabled)
                {
                    showCloseTimer.Stop();
                }
                m_nActiveInterval = activeInterval == 0 ? 4000 : activeInterval;
                showCloseTimer.Interval = interval;
                showCloseTimer.Start();
            }
        }

        /// <summary>
        /// Hide the hint.
        /// </summary>
        public void HideHint(Int32 interval)
        {
            // The close waits interval ms. Timer.Interval rejects values below 1, so interval must
            // be at least 1. The next tick sees an Interval other than m_nActiveInterval and sets
            // Expanded to false.
            m_bToExpand = false;
            if (showCloseTimer.Enabled)
            {
                showCloseTimer.Stop();
            }
            showCloseTimer.Interval = interval;
            showCloseTimer.Start();
        }
        #endregion

        /// <summary>
        /// The Interval tells which phase has ended. A value equal to m_nActiveInterval means the
        /// open time is over; any other value means a delay before opening or closing has run out.
        /// </summary>
        protected void showCloseTimer_Tick(Object sender, EventArgs e)
        {
            
            // all wait time is ok.
            if (showCloseTimer.Interval == this.m_nActiveInterval)
            {
                // expand this timer, and hide it.
                this.HideHint(1);
            }
            else
            {
                // Stopping first keeps the delay from repeating; setting Expanded may restart the
                // same timer for the open countdown.
                showCloseTimer.Stop();
                this.Expanded = m_bToExpand;
            }
        }

        protected void animationTimer_Tick(Object sender, EventArgs e)
        {
            // window will stop animation when this form is already closed.
            Form f = FindForm();
            // A control that is not created, or not on a form, ends the animation for good.
            if (!this.Created || f == null)
            {
                this.animationTimer.Stop();
                return;
            }

            // When owner is minimized don't do animation

            if (f.WindowState == FormWindowState.Minimized)
            {
                // While the owning form is minimized the tick returns but the timer keeps running,
                // so the animation resumes after the form is restored.
                return;
            }

            bool boThisExpanded = this.Expanded;

            // The height moves 4 pixels per tick and can pass the target: with heights 10 and 32
            // an opening goes 10, 14 … 30, 34.
            if (boThisExpanded == false && this.Height > this.CollapsedHeight)
            {
                this.Height -= 4;
            }
            else if (boThisExpanded == true && this.Height < this.ExpandedHeight)
            {
                this.Height += 4;

            }
            else
            {
                // The animation is over
                if (!Expanded)
                {
                    // Setting ForeColor goes through its setter, which calls OnStateChanged, so a
                    // color change also snaps the panel to its exact target height.
                    this.ForeColor = Color.Transparent;
                }
                else
                {
                    this.ForeColor = Localizer.Instance.GetTextColor(XmlNodes.ContentText_HintOpenForeColor);
                }
                this.animationTimer.Stop();
                // Only an open hint starts the countdown; after a close, m_bToExpand is false.
                if (m_bToExpand)
                {
                    showCloseTimer.Interval = this.m_nActiveInterval;
                    showCloseTimer.Start();
                }
            }

        }
    }
}
