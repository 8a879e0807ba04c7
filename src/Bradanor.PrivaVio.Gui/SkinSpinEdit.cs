/*
 * Implements a numeric spin box made of a text edit and two image buttons. Pressing a button moves
 * Value by Step, and holding it repeats through a timer: the first repeat comes after 500 ms, then
 * every 200 ms, with the direction kept in Tag. Value is parsed from the edit's text and clamped
 * to MinValue..MaxValue whenever it is written. ValueChanged is raised from the Value setter and
 * from every text change. On each resize the control is clipped to a rounded rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
    public class SkinSpinEdit : TransparentControl
    {
        #region ----Members----

        private SkinEdit skinEdit;
        public SkinButton upBtn;
        public SkinButton downBtn;
        
        private int m_nMinValue;
        private int m_nMaxValue;
        private int m_nStep;

        /// <summary>
        /// Drives press-and-hold repetition; the button handlers start it and it reads Tag to know
        /// the direction.
        /// </summary>
        private Timer trackTimer;
        #endregion

        #region ----Function----

        private System.ComponentModel.IContainer components;

        public SkinSpinEdit()
            : base()
        {
            InitializeComponent();
            this.ResizeRedraw = true;
            Step = 1;
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            UpdateStyles();
            // MaxValue is set before MinValue because each setter clamps against the other's
            // current value; with MaxValue already 100, a MinValue up to 100 is kept instead of
            // being cut to 0.
            MaxValue = 100;
            MinValue = 0;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SkinSpinEdit));
            this.skinEdit = new SkinEdit();
            this.upBtn = new SkinButton();
            this.downBtn = new SkinButton();
            this.trackTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.upBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.downBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // skinEdit
            // 
            this.skinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.skinEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(89)))), ((int)(((byte)(193)))), ((int)(((byte)(227)))));
            this.skinEdit.EndColor = System.Drawing.Color.White;
            this.skinEdit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(134)))), ((int)(((byte)(162)))));
            this.skinEdit.Location = new System.Drawing.Point(0, 0);
            this.skinEdit.Name = "skinEdit";
            this.skinEdit.Size = new System.Drawing.Size(40, 24);
            this.skinEdit.StartColor = System.Drawing.Color.Black;
            this.skinEdit.TabIndex = 0;
            this.skinEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.skinEdit.TextChanged += new System.EventHandler(this.skinEdit_TextChanged);
            this.skinEdit.Leave += new System.EventHandler(this.skinEdit_Leave);
            // 
            // upBtn
            // 
            this.upBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.upBtn.BackColor = System.Drawing.Color.Transparent;
            this.upBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.upBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.upBtn.Location = new System.Drawing.Point(39, -1);
            this.upBtn.LockResize = false;
            this.upBtn.Name = "upBtn";
            this.upBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("upBtn.NormalSkin")));
            this.upBtn.Size = new System.Drawing.Size(24, 12);
            this.upBtn.TabIndex = 1;
            this.upBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.upBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.upBtn_MouseUp);
            this.upBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.upBtn_MouseDown);
            // 
            // downBtn
            // 
            this.downBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.downBtn.BackColor = System.Drawing.Color.Transparent;
            this.downBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.downBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.downBtn.Location = new System.Drawing.Point(39, 11);
            this.downBtn.LockResize = false;
            this.downBtn.Name = "downBtn";
            this.downBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("downBtn.NormalSkin")));
            this.downBtn.Size = new System.Drawing.Size(24, 12);
            this.downBtn.TabIndex = 2;
            this.downBtn.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.downBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.upBtn_MouseUp);
            this.downBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.downBtn_MouseDown);
            // 
            // trackTimer
            // 
            this.trackTimer.Interval = 500;
            this.trackTimer.Tick += new System.EventHandler(this.trackTimer_Tick);
            // 
            // SkinSpinEdit
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.downBtn);
            this.Controls.Add(this.upBtn);
            this.Controls.Add(this.skinEdit);
            this.Name = "SkinSpinEdit";
            this.Size = new System.Drawing.Size(72, 24);
            ((System.ComponentModel.ISupportInitialize)(this.upBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.downBtn)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// set round region
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // create and set round region

            base.OnResize(e);
            // The last two arguments give the 5-pixel corner ellipse of the rounded clip region.
            IntPtr nHandle = NativeMethods.CreateRoundRectRgn(0, 0, this.Width, this.Height, 5, 5);
            Region oldRegion = this.Region;
            this.Region = Region.FromHrgn(nHandle);
            this.Region.ReleaseHrgn(nHandle);
            // The replaced region is disposed only when it is a different object from the new one.
            if (oldRegion != null && oldRegion != this.Region)
            {
                oldRegion.Dispose();
            }
        }

        /// <summary>
        /// Steps once immediately, then records the direction so held presses keep stepping on each
        /// tick.
        /// </summary>
        private void upBtn_MouseDown(object sender, MouseEventArgs e)
        {
            Value = Value + Step;
            this.Tag = "Up";
            trackTimer.Interval = 500;
            trackTimer.Start();
        }

        /// <summary>
        /// Both buttons release through this handler. Clearing Tag makes later ticks change
        /// nothing, and the interval is reset so the next press waits 500 ms again.
        /// </summary>
        private void upBtn_MouseUp(object sender, MouseEventArgs e)
        {
            this.Tag = null;
            trackTimer.Interval = 500;
        }

        private void downBtn_MouseDown(object sender, MouseEventArgs e)
        {
            Value = Value - Step;
            this.Tag = "Down";
            trackTimer.Interval = 500;
            trackTimer.Start();
        }

        private void trackTimer_Tick(object sender, EventArgs e)
        {
            // After the first tick the delay drops to 200 ms, so holding a button speeds up
            // stepping.
            trackTimer.Interval = 200;
            if (this.Tag != null)
            {
                switch (this.Tag.ToString())
                {
                    case "Down":
                        Value = Value - Step;
                        break;
                    case "Up":
                        Value = Value + Step;
                        break;
                }
            }
        }

        /// <summary>
        /// Any parse failure, including overflow such as "99999999999", is caught and reported as
        /// false.
        /// </summary>
        protected bool IsNumber(string str)
        {
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    int.Parse(str);
                    return true;
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }



        #region ----Properties----


        
        [DefaultValue(1)]
        public int Step
        {
            get
            {
                return m_nStep;
            }
            set
            {
                m_nStep = value;
            }
        }

        public int Value
        {
            get
            {
                try
                {
                    // Text that is empty, non-numeric or out of int range reads as 0, e.g. "12a"
                    // gives 0.
                    if (IsNumber(skinEdit.Text))
                    {
                        return Convert.ToInt32(skinEdit.Text);
                    }
                    else
                        return 0;
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                // Clamps before writing, so with range 0..100 setting 150 shows "100" and setting
                // -3 shows "0".
                if (value < MinValue)
                {
                    value = MinValue;
                }

                if (value > MaxValue)
                {
                    value = MaxValue;
                }

                skinEdit.Text = Convert.ToString(value);
                OnValueChangedEvent(new EventArgs());
            }
        }

        public int MaxValue
        {
            get
            {
                return m_nMaxValue;
            }

            // A maximum below MinValue is raised to MinValue. If Value is above the new maximum it
            // is pulled down, e.g. Value 50 with MaxValue set to 30 becomes 30.
            set
            {
                if (value < MinValue)
                {
                    value = MinValue;
                }
                m_nMaxValue = value;

                if (value < Value)
                {
                    Value = value;
                }

            }
        }

        public int MinValue
        {
            get
            {
                return m_nMinValue;
            }

            set
            {
                // Mirrors MaxValue: a minimum above MaxValue is lowered to it, and a Value below
                // the new minimum is raised to it.
                if (value > MaxValue)
                {
                    value = MaxValue;
                }
                m_nMinValue = value;
                if (value > Value)
                {
                    Value = value;
                }
            }
        }

        #endregion


        #region ----Event----
        public delegate void ValueChangedHandler(object sender, EventArgs args);

        /// <summary>
        /// Add and remove are synchronized on this instance.
        /// </summary>
        private ValueChangedHandler valueChangedHandler;
        public event ValueChangedHandler ValueChanged
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                valueChangedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                valueChangedHandler -= value;
            }
        }

        protected virtual void OnValueChangedEvent(EventArgs args)
        {
            if (valueChangedHandler != null)
            {
                valueChangedHandler(this, args);
            }
        }
        #endregion
        /// <summary>
        /// Fires on every text edit, including the text written by the Value setter.
        /// </summary>
        private void skinEdit_TextChanged(object sender, EventArgs e)
        {
            OnValueChangedEvent(EventArgs.Empty);
        }

        private void skinEdit_Leave(object sender, EventArgs e)
        {
            try
            {
                // Reading then writing Value re-applies the clamp when focus leaves. Typed "500"
                // with maximum 100 becomes "100", and "abc" reads as 0 and then clamps to
                // MinValue.
                Value = Value;
            }
            catch
            {
                Value = 0;
            }
        }


        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                // Keeps the inner edit's text color in step with the control's.
                skinEdit.ForeColor = value;
            }
        }
    }
}
