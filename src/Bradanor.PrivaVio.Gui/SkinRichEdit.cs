/*
 * Wraps a borderless RichTextBox in a user control that is clipped to a rounded region and painted
 * with a gradient rim around a white inner area. The inner box's mouse and key events are
 * re-raised as the wrapper's own, and Text, ForeColor and Font pass through to it. Resizing
 * rebuilds the clip region and recenters the box vertically.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core; 

namespace Bradanor.PrivaVio.Gui
{
	public class SkinRichEdit : UserControl
	{
		private System.Windows.Forms.RichTextBox textBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SkinRichEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.SetStyle(ControlStyles.DoubleBuffer,true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.UpdateStyles();
			// This runs after InitializeComponent because the ForeColor override also writes to
			// textBox, which must exist by then.
			ForeColor = Color.FromArgb(16,134,162);
		}
		private bool m_bOnlyDigits;
		[DefaultValue(false)]
		public bool OnlyDigits
		{
			get{return m_bOnlyDigits;}
			set{m_bOnlyDigits = value;}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.textBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.textBox.Location = new System.Drawing.Point(4, 10);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(120, 17);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "";
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(textBox_KeyDown);
			this.textBox.MouseDown += new System.Windows.Forms.MouseEventHandler(textBox_MouseDown);
			this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(textBox_KeyPress);
			this.textBox.MouseEnter += new EventHandler(textBox_MouseEnter);
			this.textBox.MouseLeave += new EventHandler(textBox_MouseLeave);
			this.textBox.KeyUp += new KeyEventHandler(textBox_KeyUp);
			// 
			// SkinRichEdit
			// 
			this.Controls.Add(this.textBox);
			this.Name = "SkinRichEdit";
			this.Size = new System.Drawing.Size(128, 32);
			this.ResumeLayout(false);

		}
		#endregion
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			IntPtr hrgn = NativeMethods.CreateRoundRectRgn(0,0,Width,Height,5,5);
			System.Drawing.Region oldRegion = Region;
			// ReleaseHrgn frees the native handle once the managed Region has been built from it;
			// the previous Region is disposed only after it has been replaced.
			Region = Region.FromHrgn(hrgn);
			Region.ReleaseHrgn(hrgn);
			if(oldRegion!=null)
				oldRegion.Dispose();
			// Subtraction binds before the shift, so this centers the box: with the default height
			// 32 and box height 17, (32-17)>>1 gives Top 7.
			textBox.Top = this.Height-textBox.Height >> 1;
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			SolidBrush sbackground = new SolidBrush(Enabled?Color.White:Color.FromKnownColor(KnownColor.Control));
			LinearGradientBrush lb  = new LinearGradientBrush(ClientRectangle,BackColor,Color.White,LinearGradientMode.ForwardDiagonal);
			if(Region!=null)
			{
				pe.Graphics.FillRegion(lb,Region);
				// The inner fill is inset 4 pixels per side, leaving the gradient as a rim; a
				// 128x32 control gets a 120x24 fill at (4,4), and it is gray when disabled.
				pe.Graphics.FillRectangle(sbackground,4,4,Width-8,Height-8);
			}
			else
			{
				pe.Graphics.FillRectangle(lb,ClientRectangle);
				pe.Graphics.FillRectangle(sbackground,4,4,Width-8,Height-8);
			}
		}

		[Browsable(true)]
		public override  string Text
		{
			get{return textBox.Text;}
			set{textBox.Text = value;}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);
			textBox.Font = Font;
		}

		private void textBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Coordinates come from the current cursor position in this control's client space, so
			// handlers see positions relative to the wrapper, not the inner box.
			MouseEventArgs newE = new MouseEventArgs(Control.MouseButtons,1,
				PointToClient(Control.MousePosition).X,
				PointToClient(Control.MousePosition).Y,0);
			base.OnMouseDown(newE);
		}

		private void textBox_MouseEnter(object sender, EventArgs e)
		{
			base.OnMouseEnter(EventArgs.Empty);
		}

		private void textBox_MouseLeave(object sender, EventArgs e)
		{
			base.OnMouseLeave(EventArgs.Empty);
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// The wrapper's TextChanged is raised only here, on Return, because the inner
				// box's own TextChanged is not wired.
				OnTextChanged(EventArgs.Empty);
				textBox.SelectAll();
			}
			OnKeyDown (e);
		}

		private void textBox_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void textBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		public void SelectAll()
		{
			textBox.SelectAll();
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
				textBox.ForeColor = value;
			}
		}

	}
}
