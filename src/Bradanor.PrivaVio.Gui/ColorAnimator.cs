/*
 * A PictureBox that shows a recolored copy of a source image. Assigning BaseImage or changing
 * SelectedColor clones the source and recolors the clone. The recoloring uses a caller-supplied
 * Colorizer delegate if one is set, otherwise a built-in per-pixel pass that keeps each pixel's
 * lightness but takes hue and saturation from the selected color. The clone becomes the displayed
 * Image and the previous copy is released, so the source image itself is left unaltered.
 * Background painting shows the parent through when BackColor is Transparent, and centers any
 * BackgroundImage.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	public class ColorAnimator : System.Windows.Forms.PictureBox
	{
		#region PROPERTIES
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(
				 System.ComponentModel.DesignerSerializationVisibility.Hidden),  
		 System.ComponentModel.Browsable(false)]
		public ColorizePtr Colorizer
		{
			get { return ColorizeFunction; }
			set { ColorizeFunction = value; }
		}

		#endregion PROPERTIES

		#region INITIALIZE/DISPOSE
		public ColorAnimator()
		{
			InitializeComponent();
			// SupportsTransparentBackColor lets BackColor be Color.Transparent, which
			// OnPaintBackground handles by painting the parent underneath.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer,true);
			UpdateStyles();
		}
		
		protected override void Dispose( bool disposing )
		{
			if (disposing) 
			{
				if(components != null) components.Dispose();
				// Both the assigned source image and the displayed copy are disposed here, so an
				// image handed to BaseImage is owned by the control from then on.
				if (BaseImage != null) BaseImage.Dispose();
				if (mBmpShown != null) mBmpShown.Dispose();
			}
			base.Dispose( disposing );
		}

    	#region Component Designer generated code
	private void InitializeComponent()
	{
    		this.components = new System.ComponentModel.Container();
	}
	#endregion
		#endregion INITIALIZE/DISPOSE

		#region VIRTUAL PROPERTIES
		[System.ComponentModel.DefaultValue(null)]
		public System.Drawing.Image BaseImage
		{
			get { return mBmpBase; }
			set	{	
				// Only clearing to null disposes the old image; assigning a new image over an
				// existing one leaves the old one undisposed.
				if (value == null && mBmpBase != null)
					mBmpBase.Dispose();
				mBmpBase = value; 
				// Setting null skips Update, so the last recolored copy stays on screen.
				if(value != null)
					Update();
			}
		}
		
		[System.ComponentModel.DefaultValue("0,0,0")]
		public Color SelectedColor
		{
			get { return m_selColor; }
			set 
			{
				// Re-rendering only on a real change avoids cloning and rescanning the whole
				// bitmap for a repeated value.
				if(m_selColor != value)
				{
					m_selColor = value;
					Update();
				}
			}
		}
		#endregion PROPERTIES
		
		/// <summary>
		/// Within this class, calls to Update bind to this private method rather than
		/// Control.Update.
		/// </summary>
		private void Update()
		{
			if(BaseImage != null)
			{
				//set new image
				Bitmap b = BaseImage.Clone() as Bitmap;
				
				// The default Color.Empty, like Transparent, takes the white branch, which also
				// bypasses any Colorizer.
				if(SelectedColor != Color.Transparent && SelectedColor != Color.Empty)
				{
					//colorize
					ColorizeBitmap(b);
				}
				else
				{
					//white
					ColorizeBitmap(b,Color.White,null);
				}
				
				// The new copy is assigned to Image before the old one is disposed, so the control
				// never holds a disposed bitmap while it is shown.
				Bitmap prev = mBmpShown;
				mBmpShown = b;
				this.Image = b;
				if (prev != null && prev != b) prev.Dispose();
			}
		}
		
		/// <summary>
		/// Averages hue, saturation and lightness over all pixels, reading the HSL result from a
		/// Color's R, G and B. Hues of 128 or less are shifted up by 255 before summing, so hue 10
		/// counts as 265 while hue 200 stays 200.
		/// </summary>
		private unsafe bool GetValues(Bitmap bmp, out int meanHue, out int meanSat, out int meanBr)
		{
			meanHue = meanSat = meanBr = 0;
			if(bmp == null || bmp.PixelFormat == PixelFormat.Undefined)
				return false;
			
			int delta = 0;
			System.Drawing.Imaging.BitmapData bmData = bmp.LockBits(new Rectangle(0,0,bmp.Width,bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite , bmp.PixelFormat);
			Color rgb;
			int xOffset, yOffset;
			int count=0;
			
			count = bmp.Width*bmp.Height;
				
			//get stride
			int nOffset = bmData.Stride / bmData.Width;
			byte *scan0 = (byte*) bmData.Scan0;
			for(int y=0; y<bmp.Height; y++)
			{
				for(int x=0; x<bmp.Width; x++)
				{
					xOffset = x*nOffset;
					yOffset = y*bmData.Stride;
					
					rgb = Bradanor.PrivaVio.Core.ColorHelper.RGBtoHSL(scan0[xOffset+yOffset+2],
					                                                scan0[xOffset+yOffset+1],
					                                                scan0[xOffset+yOffset]);
					if(rgb.R>128)
						delta = rgb.R ;
					else
						delta= rgb.R + 255;
					meanHue += delta;
					meanSat += rgb.G;
					meanBr += rgb.B;
				}
			}
			
			//calc average
			meanHue = meanHue/count;
			meanSat = meanSat/count;
			meanBr = meanBr/count;
						
			//free memory
			bmp.UnlockBits(bmData);
			return true;
		}

		
		#region COLORIZATION
		private bool ColorizeBitmap(Bitmap bmp)
		{
			return ColorizeBitmap(bmp,SelectedColor,Colorizer);
		}
		
		/// <summary>
		/// Recolors bmp in place through LockBits; it returns false only for a null or
		/// undefined-format bitmap, and with a delegate supplied it returns that delegate's result
		/// instead.
		/// </summary>
		public static unsafe bool ColorizeBitmap(Bitmap bmp, Color selColor, ColorizePtr colorizeFnc)
		{
			if(bmp == null || bmp.PixelFormat == PixelFormat.Undefined)
				return false;
			
			//supplied colorize function
			if(colorizeFnc != null)
				return colorizeFnc(bmp,selColor);
			
			
			Color mean, rgb, selHSL;
			rgb = mean = Color.Empty;
			
			//init colors
			selHSL = Bradanor.PrivaVio.Core.ColorHelper.RGBtoHSL(selColor);
	
			int R,G,B;
			//bitmap data
			System.Drawing.Imaging.BitmapData bmData = bmp.LockBits(new Rectangle(0,0,bmp.Width,bmp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite , bmp.PixelFormat);
			int stride = bmData.Stride;
			// Bytes per pixel come from the pixel format, e.g. a 32-bit format gives 4; blue,
			// green and red sit at offsets 0, 1 and 2.
			int nOffset = Image.GetPixelFormatSize(bmData.PixelFormat) / 8;
			
			byte *scan0 = (byte*) bmData.Scan0;

			int xOffset, yOffset;
				
			//byte tmp
			byte cR, cG, cB;
				
			//check if has alpha
			bool hasAlpha = Image.IsAlphaPixelFormat(bmData.PixelFormat);
			
			for(int y=0; y<bmData.Height; y++)
			{
				for(int x=0; x<bmData.Width; x++)
				{
					xOffset = x*nOffset;
					yOffset = y*stride;
					
					//ignore transparent
					if(hasAlpha && scan0[xOffset+yOffset+3] == 0)
						continue;
					
					rgb = Bradanor.PrivaVio.Core.ColorHelper.RGBtoHSL(scan0[xOffset+yOffset+2],
					                                             scan0[xOffset+yOffset+1],
					                                             scan0[xOffset+yOffset]);
					
					//relight
					mean = Bradanor.PrivaVio.Core.ColorHelper.HSLtoRGB(selHSL.R,selHSL.G,rgb.B);
					
					//colorize
					R = mean.R + selHSL.B - 128;
					G = mean.G + selHSL.B - 128;
					B = mean.B + selHSL.B - 128;
			
					cR = (byte)Math.Max(0,Math.Min(R,255));
					cG = (byte)Math.Max(0,Math.Min(G,255));
					cB = (byte)Math.Max(0,Math.Min(B,255));
							
					//hue
					(*(scan0+xOffset+yOffset+2)) = cR;
					(*(scan0+xOffset+yOffset+1)) = cG;
					(*(scan0+xOffset+yOffset+0)) = cB;
				}
			}
			
			//free memory
			bmp.UnlockBits(bmData);
			return true;
		}		
		#endregion COLORIZATION

		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)          
		{
			if (Parent != null) 
			{
				// The clip rectangle moves into parent coordinates and the graphics is translated
				// by the control's location, so the parent paints the region behind this control.
				clipRect.Offset(Location);
                PaintEventArgs e = new PaintEventArgs(g, clipRect);
				GraphicsState state = g.Save();
                try 
				{
					g.TranslateTransform(-Location.X, -(float)Location.Y);
					InvokePaintBackground(Parent, e);
					InvokePaint(Parent, e);
				} 
				finally 
				{
					// Restoring in finally keeps the translation from leaking into the control's
					// own painting if the parent's paint throws.
					g.Restore(state);
					clipRect.Offset(-Location.X, -Location.Y);
				}
			}
			else 
			{
				// With no parent to show through, the system control color fills the area.
				g.FillRectangle(SystemBrushes.Control, clipRect);
			}
		}                  
		             
		protected override void OnPaintBackground(PaintEventArgs pe)
        {
			if (BackColor == Color.Transparent) 
			{
				PaintTransparentBackground(pe.Graphics, pe.ClipRectangle);
			}
			else 
			{
				using (SolidBrush bkgrBrush = new SolidBrush(this.BackColor)) 
				{
					pe.Graphics.FillRectangle(bkgrBrush, pe.ClipRectangle);
				}
			}

			if (BackgroundImage != null && BackgroundImage.PixelFormat != PixelFormat.Undefined) 
			{
				// Halving the size difference centers the image: a 100-pixel-wide control with a
				// 60-pixel image gives x = 20, and a larger image gives a negative offset.
				int x = (this.Width - BackgroundImage.Width)>>1;
				int y = (this.Height - BackgroundImage.Height)>>1;
				pe.Graphics.DrawImage(BackgroundImage, x, y);
			}
		}

		#region PRIVATE DATA
		
		/// <summary>
		/// Optional recolor routine; when null the built-in HSL pass runs.
		/// </summary>
		private ColorizePtr ColorizeFunction;
		private System.ComponentModel.Container components = null;
		private Color m_selColor = Color.Empty;
		private System.Drawing.Image mBmpBase;
		private Bitmap mBmpShown;

		#endregion PRIVATE DATA

	}
}
