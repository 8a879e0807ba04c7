using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Rounded single-line text entry: a borderless TextBox sits inside a user-painted
	/// StartColor-to-EndColor frame, and its text, key and mouse events are re-raised as those of
	/// this control. SkinRichEdit is the same control around a RichTextBox.
	/// </summary>
	public class SkinEdit : UserControl
	{
		private System.Windows.Forms.TextBox textBox;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private bool m_bOnlyDigits;
		private Color m_startColor;
		private Color m_endColor;

		public SkinEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.UpdateStyles();
			m_startColor = Color.FromArgb(89, 193, 227);
			m_endColor = Color.White;
			ForeColor = Color.FromArgb(16, 134, 162);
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
			this.textBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// textBox
			// 
			this.textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.textBox.Location = new System.Drawing.Point(4, 4);
			this.textBox.Name = "textBox";
			this.textBox.Size = new System.Drawing.Size(120, 17);
			this.textBox.TabIndex = 0;
			this.textBox.Text = "";
			this.textBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.textBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyUp);
			this.textBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
			this.textBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.textBox_MouseDown);
			this.textBox.MouseEnter += new System.EventHandler(this.textBox_MouseEnter);
			this.textBox.MouseLeave += new System.EventHandler(this.textBox_MouseLeave);
			// 
			// SkinEdit
			// 
			this.Controls.Add(this.textBox);
			this.Name = "SkinEdit";
			this.Size = new System.Drawing.Size(128, 24);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// When true, only digits (and control keys such as Backspace) can be typed.
		/// </summary>
		[DefaultValue(false)]
		public bool OnlyDigits
		{
			get{return m_bOnlyDigits;}
			set{m_bOnlyDigits = value;}
		}

		/// <summary>
		/// Colour of the frame at its top-left end.
		/// </summary>
		public Color StartColor
		{
			get{return m_startColor;}
			set
			{
				if (m_startColor != value)
				{
					m_startColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Colour of the frame at its bottom-right end.
		/// </summary>
		public Color EndColor
		{
			get{return m_endColor;}
			set
			{
				if (m_endColor != value)
				{
					m_endColor = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment TextAlign
		{
			get{return textBox.TextAlign;}
			set{textBox.TextAlign = value;}
		}

		[DefaultValue('\0')]
		public char PasswordChar
		{
			get{return textBox.PasswordChar;}
			set{textBox.PasswordChar = value;}
		}

		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			// Text is read from and written to the inner box, so this control has no separate text
			// of its own. TextChanged is raised through the box.
			get{return textBox.Text;}
			set{textBox.Text = value;}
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
		#endregion

		#region Methods
		public void SelectAll()
		{
			textBox.SelectAll();
		}
		#endregion

		#region Overrides
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			if (Width > 0 && Height > 0)
			{
				// The rounded region clips the control to its current size, so it is rebuilt on
				// every resize.
				using (GraphicsPath path = DrawHelper.CreateRoundRect(new Rectangle(0, 0, Width, Height), 3))
				{
					Region = new Region(path);
				}
			}
			CenterTextBox();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);
			textBox.Font = Font;
			CenterTextBox();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			textBox.Focus();
		}

		protected override void OnPaintBackground(PaintEventArgs pe)
		{
			// The gradient fills the rounded region, and the inner box's colour on top, 2 pixels in,
			// leaves it showing as the frame.
			using (LinearGradientBrush lb = new LinearGradientBrush(new Rectangle(0, 0, Math.Max(Width, 1), Math.Max(Height, 1)), StartColor, EndColor, LinearGradientMode.ForwardDiagonal))
			{
				pe.Graphics.FillRectangle(lb, ClientRectangle);
			}
			using (SolidBrush sbackground = new SolidBrush(textBox.BackColor))
			{
				pe.Graphics.FillRectangle(sbackground, 2, 2, Width - 4, Height - 4);
			}
		}
		#endregion

		#region Handlers of the inner box
		private void CenterTextBox()
		{
			textBox.Width = Width - 8;
			// '-' binds tighter than '>>', so this is (Height - textBox.Height) / 2.
			textBox.Top = Height - textBox.Height >> 1;
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			OnTextChanged(e);
		}

		private void textBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The inner box reports coordinates relative to itself; they are moved to this
			// control's coordinates.
			MouseEventArgs newE = new MouseEventArgs(e.Button, e.Clicks,
				e.X + textBox.Left, e.Y + textBox.Top, e.Delta);
			OnMouseDown(newE);
		}

		private void textBox_MouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(EventArgs.Empty);
		}

		private void textBox_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(EventArgs.Empty);
		}

		private void textBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Return selects all text, so the next keystroke replaces it; the key is still passed on
			// to this control's KeyDown.
			if(e.KeyCode == Keys.Return)
			{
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
			if (m_bOnlyDigits && !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
			{
				e.Handled = true;
			}
			OnKeyPress(e);
		}
		#endregion
	}
}
