using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Summary description for AreaForResize.
	/// </summary>
	public class AreaForResize : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each new instance overwrites this, so it refers to the last one constructed.
		/// </summary>
		public static AreaForResize Instanse;

        private System.ComponentModel.IContainer components;
    

		public AreaForResize()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Instance For Resize         	
			Instanse = this;        	
		}

		public System.Drawing.Size SetGetSize
		{
			get
			{        	
                
				return this.Size;
			}
			set
			{
				this.Size = value;
			}
		}

		public System.Drawing.Point SetGetLocation
		{
			get
			{ 				
				return this.Location; 
			}
			set
			{
				this.Location = value;
			}
		}


		/// <summary>
		/// Write-only.
		/// </summary>
		public System.Drawing.Color  SetBackColor
		{
			set
			{
				this.BackColor = value;
			}
		}

        protected override void OnPaint(PaintEventArgs e)
		{
			// Three parallel diagonals at offsets 0, 5 and 10 form the grip in the lower-right
			// triangle.
			e.Graphics.DrawLine( new Pen( Color.Gray , 2 ) , new Point( 0 , 15 ) , new Point( 15 , 0 ) );
			e.Graphics.DrawLine( new Pen( Color.Gray , 2 ) , new Point( 5 , 15 ) , new Point( 15 , 5 ) );
			e.Graphics.DrawLine( new Pen( Color.Gray , 2 ) , new Point( 10 , 15 ) , new Point( 15 , 10 ) );

			// Never call the base class OnPaint methods
		}

		protected override void OnResize(EventArgs e)
		{
			// The points are fixed and do not follow Size, so at the default 21x20 only the
			// triangle (0,15),(15,0),(15,15) paints and takes mouse input.
			GraphicsPath myPath = new GraphicsPath();
			myPath.AddPolygon(new Point[] {
											  new Point( 0 , 15 ),
											  new Point( 15 , 0 ),
											  new Point( 15 , 15 )});

            // This is rebuilt on every resize.
            this.Region = new Region( myPath );

			base.OnResize(e);
		}

        /// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.SuspendLayout();
			// 
			// AreaForResize
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
			this.Name = "AreaForResize";
			this.Size = new System.Drawing.Size(21, 20);
			this.ResumeLayout(false);
		}
		#endregion
	}

}
