/*
 * Implements a vertical lightness slider: a 20-pixel strip painted with a lightness gradient of
 * SelectedColor, with a draggable skinned button beside it. Presses and drags on the strip, on the
 * control or on the button move the button. Every button move runs selBtn_Move, which turns the
 * button position back into a 0–255 value and raises LumChanged. Setting Lum works the other way
 * and places the button. m_fTopPos is the shared state: each handler writes it before moving the
 * button, because selBtn_Move reads m_fTopPos rather than selBtn.Top.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	public class LumSelector : TransparentControl, Bradanor.PrivaVio.IO.ILocalizable
	{
		private SkinButton selBtn;
		private TransparentControl lum;
		public float m_fTopPos;
		private System.ComponentModel.Container components;
		private int m_nLum;
		private Color m_selColor;

		public LumSelector()
		{
			InitializeComponent();
			// Seeds the position from the designer layout, so selBtn_Move has a valid value before
			// the first drag.
			m_fTopPos = selBtn.Top;

			// User painting with double buffering and a transparent back color lets the control
			// draw over its parent without flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LumSelector));
			this.selBtn = new SkinButton();
			this.lum = new TransparentControl();
			((System.ComponentModel.ISupportInitialize)(this.selBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// selBtn
			// 
			this.selBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.selBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.selBtn.Location = new System.Drawing.Point(20, 166);
			this.selBtn.LockResize = false;
			this.selBtn.Name = "selBtn";
			this.selBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("selBtn.NormalSkin")));
			this.selBtn.Size = new System.Drawing.Size(9, 17);
			this.selBtn.TabIndex = 0;
			this.selBtn.TransparentColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
			this.selBtn.Move += new System.EventHandler(this.selBtn_Move);
			this.selBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.selBtn_MouseUp);
			this.selBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.selBtn_MouseMove);
			this.selBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.selBtn_MouseDown);
			// 
			// lum
			// 
			this.lum.BackColor = System.Drawing.Color.Transparent;
			this.lum.Dock = System.Windows.Forms.DockStyle.Left;
			this.lum.Location = new System.Drawing.Point(0, 0);
			this.lum.Name = "lum";
			this.lum.Size = new System.Drawing.Size(20, 176);
			this.lum.TabIndex = 1;
			this.lum.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LumMouseUp);
			this.lum.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LumMouseMove);
			this.lum.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LumMouseDown);
			// 
			// LumSelector
			// 
			this.BackColor = System.Drawing.Color.FromArgb(172, 224, 241);
			this.Controls.Add(this.lum);
			this.Controls.Add(this.selBtn);
			this.Name = "LumSelector";
			this.Size = new System.Drawing.Size(30, 176);
			this.Load += new System.EventHandler(this.LumSelector_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LumMouseUp);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LumMouseMove);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LumMouseDown);
			((System.ComponentModel.ISupportInitialize)(this.selBtn)).EndInit();
			this.ResumeLayout(false);

		}

		public int Lum
		{
			get { return m_nLum; }
			set
			{
				if(m_nLum != value)
				{
					// Negative values become 0 before the position is computed.
					if(value < 0 )value = 0;
					m_nLum = value;
					// Maps Lum 255 to the top and 0 to the bottom, centred on the button. With
					// Height 176 and button height 17, Lum 128 gives 127*176/255 - 8.5 ≈ 79.
					m_fTopPos = (255 - Lum) * this.Height / 255f - selBtn.Height/2f;
					// Changing Top fires selBtn_Move, which recomputes m_nLum from m_fTopPos and
					// raises LumChanged itself.
					selBtn.Top = Convert.ToInt32(m_fTopPos);
					OnLumChanged(new EventArgs());
				}
			}
		}
		public Color SelectedColor
		{
			get{ return m_selColor; }
			set
			{
				if(m_selColor != value)
				{	
					m_selColor = value;

					// The bitmap is sized to the strip, not to the whole control.
					Bitmap bmp = new Bitmap(lum.Width, lum.Height);
					Graphics wnd = Graphics.FromImage(bmp);
					float pos = 0f;
					float inc = this.Height / 255f;
					// The R and G of the returned color are passed back unchanged for every line,
					// so only the third component varies down the strip.
					Color h = ColorHelper.RGBtoHSL(value);
					// Draws one line per lightness, from 255 at the top to 0 at the bottom,
					// Height/255 apart. Only the third HSL component changes.
					for(int i = 255; i >= 0; i--)
					{
						Color l = ColorHelper.HSLtoRGB(h.R, h.G, (byte)i);
						using(Pen pen = new Pen(l))
							wnd.DrawLine(pen, 0, pos, lum.Width, pos);
						pos += inc;
					}
					wnd.Dispose();
					// The old image is disposed only after the new one is assigned, so the strip
					// never shows a disposed image.
					Image oldBmp = lum.BackgroundImage;
					lum.BackgroundImage = bmp;
					if(oldBmp != null) oldBmp.Dispose();

					lum.Invalidate();
				}
			}
		}

		public event EventHandler LumChanged;

		protected virtual void OnLumChanged(EventArgs e)
		{
			// Raised only when there are subscribers.
			if(LumChanged != null)LumChanged(this, e);
		}

		private void LumMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Capture keeps move events coming while dragging outside the control. Positions more
			// than half a button past either edge are ignored.
			this.Capture = true;
			// With Height 176 and button height 17, integer division gives 8, so Y values from -8
			// to 168 are accepted.
			if(e.Y < -selBtn.Height/2)return;
			if(e.Y > this.Height - selBtn.Height/2)return;

			m_fTopPos = e.Y;
			// Here the button top goes to the cursor Y without centring, unlike the Lum setter.
			selBtn.Location = new Point(selBtn.Left, e.Y);
		}
		private void LumMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Capture = false;
		}
		private void LumMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Capture is true only between a press and a release, so plain hovering does not move
			// the button.
			if(this.Capture)
			{
				if(e.Y < -selBtn.Height/2)return;
				if(e.Y > this.Height - selBtn.Height/2)return;

				m_fTopPos = e.Y;
				selBtn.Location = new Point(selBtn.Left, e.Y);
			}
		}
		private void selBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Capture is set on this control, which is the flag both move handlers test.
			this.Capture = true;
		}
		private void selBtn_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Capture = false;
		}
		private void selBtn_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(this.Capture)
			{
				// e.Y is relative to the button, so the cursor is converted to this control's
				// coordinates.
				Point p = this.PointToClient(System.Windows.Forms.Cursor.Position);
				if(p.Y < -selBtn.Height/2)return;
				if(p.Y > this.Height - selBtn.Height/2)return;

				m_fTopPos = p.Y;
				selBtn.Location = new Point(selBtn.Left, p.Y);
			}
		}
		private void selBtn_Move(object sender, System.EventArgs e)
		{
			// This is the inverse of the Lum setter: top 79.15 gives 255/176*87.65 ≈ 127, so Lum
			// is 128.
			int pos = Convert.ToInt32((255f/this.Height) * (m_fTopPos + selBtn.Height/2f));
			m_nLum = 255 - pos;
			// Only the lower bound is clamped.
			if(m_nLum < 0) m_nLum = 0;
			OnLumChanged(e);
		}

		private void LumSelector_Load(object sender, System.EventArgs e)
		{
			
		}

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			// Any exception from loading the skins is shown as a warning, and the skins assigned
			// before the failure stay in place.
			try
			{
				if(localizer == null)
					return;

				this.selBtn.NormalSkin = localizer.GetImage(XmlNodes.IMG_LUM);
				this.selBtn.ActiveSkin = localizer.GetImage(XmlNodes.IMG_LUM, XmlAttributes.ACTIVE_ATTR);
				this.selBtn.PressedSkin = localizer.GetImage(XmlNodes.IMG_LUM, XmlAttributes.PRESSED_ATTR);
			}
			catch(Exception exc)
			{
				MessageShower.ShowWarningOK(exc.Message);
			}
		}

		#endregion
	}
}
