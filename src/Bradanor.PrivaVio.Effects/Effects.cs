/*
 * Applies sharpening, Gaussian blur, colour stripes, random jitter and greyscale to every layer
 * among a work area's active objects. Each effect class keeps the WorkArea it was built with plus
 * its own settings. Apply walks the active objects and, for each Layer, records undo, applies
 * makeups if present, runs Transform on the layer's BaseImage and stores a clone of the result as
 * PaintImage; it then invalidates the work area once. Transform can also be called on its own:
 * Sharpen, Blur, Zebra and Jitter return the bitmap object they were given (or null when a filter
 * call fails), while GrayScaler returns a new bitmap.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Effects
{
	/// <summary>
	/// Описывает эффект резкости
	/// </summary>
	public class Sharpen : IConvEffectApplictator
	{
		/// <summary>
		/// Passed unchanged to BitmapFilter.Sharpen on every pass; unlike Intensity it has no range
		/// check.
		/// </summary>
		private int m_weight;
		/// <summary>
		/// Number of sharpen passes; the Intensity setter keeps it at 1 or more.
		/// </summary>
		private int m_intensity;

		private WorkArea m_workArea;

		/// <summary>
		/// Starts with weight 13 and one pass. A null work area is accepted, but Apply then does
		/// nothing and returns false.
		/// </summary>
		public Sharpen( WorkArea workArea )
		{
			m_workArea = workArea;
			Weight = 13;
			Intensity = 1;
		}

		public int Intensity
		{
			get
			{
				return m_intensity;
			}
			set
			{
				// Zero or negative values become 1, so Transform always runs at least one pass;
				// for example, Intensity = -3 stores 1.
				m_intensity = value <= 0 ? 1 : value;
			}
		}

		public int Weight
		{
			get
			{
				return m_weight;
			}
			set
			{
				m_weight = value;
			}
		}

		/// <summary>
		/// The order per layer matters. The undo snapshot is taken before anything changes, and
		/// makeups are applied before the base image is read. A layer whose BaseImage is not a
		/// Bitmap, or whose filtering fails, keeps its PaintImage but still gets an undo entry.
		/// </summary>
		public bool Apply()
		{
			if( m_workArea != null )
			{
				IWAObject[] objects = m_workArea.ActiveObjects;

				foreach( IWAObject obj in objects )
				{
					if( obj is Layer )
					{
						Layer  layer = (Layer)obj;
						
						// добавляем изменения в undo
						layer.AddUndo();
						
						// если на объекте есть историческое наложение макияжа, возвращаем к исходному состоянию
						if( layer.HasMakeup == true )
							layer.ApplyMakeups();
						
						// обработка стандартным алгоритмом
						Bitmap bitmap = layer.BaseImage as Bitmap;
						bitmap = this.Transform( bitmap );
						// PaintImage receives a clone, so it does not share pixels with the
						// returned bitmap, which is the BaseImage object itself.
						if( bitmap != null )
							layer.PaintImage = (Image)bitmap.Clone();
					}
				}
				// Runs once after all layers, even when no active object was a Layer.
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}

		public Bitmap Transform( Bitmap bmp )
		{
			if( bmp == null )
				return null;

			// Every pass works on the same bmp. Because &= on bool evaluates both sides, all
			// passes still run after one fails, and the result is null if any failed. For example,
			// Intensity 3 with passes returning true, false, true gives null.
			bool sharpenned = true;
			for( int nIndex = 0; nIndex < Intensity; nIndex++ )
				sharpenned &= BitmapFilter.Sharpen( bmp, Weight );
	
			if( sharpenned )
				return bmp;
			return null;
		}
	}
  
	/// <summary>
	/// Описывает эффект Blur
	/// </summary>
	public class Blur : IConvEffectApplictator
	{
		private WorkArea m_workArea;
		private int m_weight;
		private int m_intensity;
	
		/// <summary>
		/// Defaults to a blur weight of 4 and one pass.
		/// </summary>
		public Blur( WorkArea workArea )
		{
			m_workArea = workArea;
			Weight = 4;
			Intensity = 1;
		}

		public int Weight
		{
			get
			{
				return m_weight;
			}
			set
			{
				m_weight = value;
			}
		}

		public int Intensity
		{
			get
			{
				return m_intensity;
			}
			set
			{
				m_intensity = value <= 0 ? 1 : value;
			}
		}

		public bool Apply()
		{
			if( m_workArea != null )
			{
				IWAObject[] objects = m_workArea.ActiveObjects;

				foreach( IWAObject obj in objects )
				{
					// Active objects that are not layers are skipped without an undo entry.
					if( obj is Layer )
					{
						Layer  layer = (Layer)obj;				

						// добавляем изменения в undo
						layer.AddUndo();
						
						// если на объекте есть историческое наложение макияжа, возвращаем к исходному состоянию
						if( layer.HasMakeup == true )
							layer.ApplyMakeups();
						
						// обработка стандартным алгоритмом
						Bitmap bitmap = layer.BaseImage as Bitmap;
						bitmap = this.Transform( bitmap );
						if( bitmap != null )
							layer.PaintImage = (Image)bitmap.Clone();
					}
				}
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}

		public Bitmap Transform( Bitmap bmp )
		{
			if( bmp == null )
				return null;

			// Same accumulation as in Sharpen: all Intensity passes of GaussianBlur run on bmp,
			// and a single failure makes the result null.
			bool blurred = true;
			for( int nIndex = 0; nIndex < Intensity; nIndex++ )
				blurred &= BitmapFilter.GaussianBlur( bmp, Weight );
	
			if( blurred )
				return bmp;
			return null;
		}
	}

  /// <summary>
  /// Описывает эффект зебры
  /// </summary>
  public class Zebra : IEffectApplictator
  {
    private WorkArea m_workArea;
    /// <summary>
    /// How many times the full palette repeats across the image. The setter ignores negative values
    /// and allows 0.
    /// </summary>
    private int m_nCyclesCount;
    /// <summary>
    /// Stripe colours in order; each cycle is split into Palette.Length equal stripes.
    /// </summary>
    private Color[] m_colPalette;
    private ZebraDirection m_direction;

    /// <summary>
    /// Defaults to one vertical cycle through seven colours, from red to violet.
    /// </summary>
    public Zebra( WorkArea workArea )
    {
      m_workArea = workArea;

      CyclesCount = 1;
      Palette = new Color[7];
      Palette[0] = Color.Red;
      Palette[1] = Color.Orange;
      Palette[2] = Color.Yellow;
      Palette[3] = Color.Green;
      Palette[4] = Color.LightBlue;
      Palette[5] = Color.Blue;
      Palette[6] = Color.Violet;
      this.ZebraDirection = ZebraDirection.Vertical;
    }

    public int CyclesCount
    {
      get
      {
        return m_nCyclesCount; 
      }
      set
      {
        if( value >= 0 )
          m_nCyclesCount = value;
      }
    }

    public Color[] Palette
    {
      get
      {
        return m_colPalette;
      }
      set
      {
        m_colPalette = value;
      }
    }

    public ZebraDirection ZebraDirection
    {
      get
      {
        return m_direction;
      }
      set
      {
        m_direction = value;
      }
    }
    
    /// <summary>
    /// Выполняет преобразование над переданным изображением
    /// </summary>
    /// <param name="bmp">изображение</param>
    /// <returns>преобразованное изображения</returns>
    public Bitmap Transform( Bitmap bmp )
    {
			// блокируем биты изображения
			BitmapData bitmap = bmp.LockBits( new Rectangle( 0, 0, bmp.Width, bmp.Height ),
				  ImageLockMode.ReadWrite, bmp.PixelFormat);

      byte r = 0;
      byte g = 0;
      byte b = 0;
      // Each cycle covers Width/CyclesCount columns (vertical) or Height/CyclesCount rows
      // (horizontal), and each colour gets an equal slice. For example, width 700 with 2 cycles
      // and 7 colours gives cycleWidth 350 and stepWidth 50.
      float cycleWidth = (float)bmp.Width / CyclesCount;
      float cycleHeight = (float)bmp.Height / CyclesCount;
      float stepWidth = (float)cycleWidth / Palette.Length;
      float stepHeight = (float)cycleHeight / Palette.Length;

			// указатель на первый пиксель изображения
			unsafe
      {
      // Each pixel is read as one 32-bit value, with alpha in the top byte and red, green and blue
      // below it. This expects 32 bits per pixel, where rows are packed, so Width works as the row
      // length in the index.
      uint* pix = (uint*)((void*)bitmap.Scan0);

      int nIndex = 0;
      float nPosX = 0;
      float nPosY = 0;
      Color currentColor = Color.Empty;

      // With CyclesCount 0 this loop never runs and the image comes back unchanged.
      for( int i = 0; i < this.CyclesCount; i++ )
      {
        for( int j = 0; j < Palette.Length; j++ )
        {
	         	// Converted once per stripe rather than once per pixel.
	         	Color colorHSL = ToolHelper.RGBtoHSL( Palette[j] );

          if( this.ZebraDirection == ZebraDirection.Vertical )
          {
            for( int n = 0; n < bmp.Height; n++ ) // идем по строкам изображения
            {
              // Columns of stripe j within the current cycle. Truncating both ends makes
              // neighbouring stripes meet without gaps or overlap. For example, with stepWidth 50,
              // j = 2 covers 100..149, and the offset of 350 in the second cycle moves it to
              // 450..499.
              for( int m = (int)( j * stepWidth ); m < (int)( ( j + 1 ) * stepWidth ); m++ )
              {
		              nIndex = m + (int)nPosX + n * bitmap.Width; 
			            
        				{ 
             			// Pixels with alpha 0 keep their value. Pixels whose red, green and blue
             			// are all 240 or more are also left alone.
             			if( ( pix[ nIndex ] >> 24 ) != 0 ) // не трогаем прозрачные пиксели
			               { 
                     r = (byte)( pix[ nIndex ] >> 16 );
                     g= (byte)( pix[ nIndex ] >> 8 );
                     b= (byte)( pix[ nIndex ] );

                     // исключение случаев с чистыми вайтами (а вдруг это для вставки))
                     if( r < 240 || g < 240 || b < 240 )
                     {
                       currentColor = ToolHelper.RGBtoHSL( r, g, b );
                       // The first two HSL components come from the palette colour and the third
                       // from the pixel itself, so each pixel keeps its own lightness while taking
                       // the stripe's tint.
                       currentColor = ToolHelper.HSLtoRGB(colorHSL.R, colorHSL.G, currentColor.B );
           
					             // заполняем массивы
                       pix[ nIndex ] = pix[ nIndex ] & 0xFF000000 | (uint)currentColor.R << 16 | (uint)currentColor.G << 8 | currentColor.B; //Red,Green,Blue
                     }
                  }
                }
              }
            }
          }
          else
          {
            // Rows of stripe j, offset by nPosY for the current cycle; every column in those rows
            // is visited.
            for( int n = (int)( j * stepHeight ); n < (int)( ( j + 1 ) * stepHeight ); n++ ) // идем по строкам изображения
            {
              for( int m = 0; m < bmp.Width; m++ )
              {
														// The alpha byte is kept by masking with 0xFF000000
														// before the new red, green and blue are ORed in.
														nIndex = m + ( n + (int)nPosY ) * bmp.Width; 

             		if( ( pix[ nIndex ] >> 24 ) != 0 ) // не трогаем прозрачные пиксели
			              { 
                    r = (byte)( pix[ nIndex ] >> 16 );
                    g = (byte)( pix[ nIndex ] >> 8 );
                    b = (byte)( pix[ nIndex ] );

                    // исключение случаев с чистыми вайтами (а вдруг это для вставки))
                    if( r < 240 || g < 240 || b < 240 )
                    {
                      currentColor = ToolHelper.RGBtoHSL( r, g, b );
                      currentColor = ToolHelper.HSLtoRGB(colorHSL.R, colorHSL.G, currentColor.B );
           
					            // заполняем массивы
                      pix[ nIndex ] = pix[ nIndex ] & 0xFF000000 | (uint)currentColor.R << 16 | (uint)currentColor.G << 8 | currentColor.B; //Red,Green,Blue
                    }
                  }
              }
            }
          }
        }
        // Both offsets advance every cycle; vertical mode reads only nPosX and horizontal mode
        // only nPosY.
        nPosX += cycleWidth;
        nPosY += cycleHeight;
      }
      }
			// освобождаем биты изображения
			bmp.UnlockBits( bitmap );
      // The same bitmap object is returned after its bits are unlocked; the changes were made in
      // place.
      return bmp;
    }

		public bool Apply()
		{
			if( m_workArea != null )
			{
				IWAObject[] objects = m_workArea.ActiveObjects;

				foreach( IWAObject obj in objects )
				{
					if( obj is Layer )
					{
						Layer  layer = (Layer)obj;				

						// добавляем изменения в undo
						layer.AddUndo();
						
						// если на объекте есть историческое наложение макияжа, возвращаем к исходному состоянию
						if( layer.HasMakeup == true )
							layer.ApplyMakeups();
						
						// обработка стандартным алгоритмом
						Bitmap bitmap = layer.BaseImage as Bitmap;
						bitmap = this.Transform( bitmap );
						if( bitmap != null )
							layer.PaintImage = (Image)bitmap.Clone();
					}
				}
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}
  }

  public class Jitter : IEffectApplictator
  {
    private WorkArea m_workArea;
    /// <summary>
    /// Passed unchanged to BitmapFilter.RandomJitter; it defaults to 5 and has no range check.
    /// </summary>
    private short m_degree;
    
    public Jitter( WorkArea workArea )
    {
      m_workArea = workArea;
      Degree = 5;
    }

		public bool Apply()
		{
			if( m_workArea != null )
			{
				IWAObject[] objects = m_workArea.ActiveObjects;

				foreach( IWAObject obj in objects )
				{
					if( obj is Layer )
					{
						Layer  layer = (Layer)obj;				

						// добавляем изменения в undo
						layer.AddUndo();
						
						// если на объекте есть историческое наложение макияжа, возвращаем к исходному состоянию
						if( layer.HasMakeup == true )
							layer.ApplyMakeups();
						
						// обработка стандартным алгоритмом
						Bitmap bitmap = layer.BaseImage as Bitmap;
						bitmap = this.Transform( bitmap );
						if( bitmap != null )
							layer.PaintImage = (Image)bitmap.Clone();
					}
				}
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}

		public Bitmap Transform( Bitmap bmp )
		{
      if( bmp == null )
        return null;
      // Null is returned when the filter reports failure, and Apply then leaves that layer's
      // PaintImage as it was.
      if( BitmapFilter.RandomJitter( bmp, this.Degree ) == true )
        return bmp;
      return null;
		}

    public short Degree
    {
      get
      {
        return m_degree;
      }
      set
      {
        m_degree = value;
      }
    }
  }
  public class GrayScaler : IEffectApplictator
	{
		private WorkArea m_workArea;
    
    public GrayScaler( WorkArea workArea )
    {
      m_workArea = workArea;
    }

		public bool Apply()
		{
			if( m_workArea != null )
			{
				IWAObject[] objects = m_workArea.ActiveObjects;

				foreach( IWAObject obj in objects )
				{
					if( obj is Layer )
					{
						Layer  layer = (Layer)obj;				

						// добавляем изменения в undo
						layer.AddUndo();
						
						// если на объекте есть историческое наложение макияжа, возвращаем к исходному состоянию
						if( layer.HasMakeup == true )
							layer.ApplyMakeups();
						
						// обработка стандартным алгоритмом
						Bitmap bitmap = layer.BaseImage as Bitmap;
						bitmap = this.Transform( bitmap );
						// Unlike the other effects, the result replaces BaseImage itself, because
						// Transform builds a new bitmap instead of changing the one it was given.
						// When BaseImage is not a Bitmap, Transform yields null and that null is
						// stored.
						layer.BaseImage = bitmap;
						if( bitmap != null )
							layer.PaintImage = (Image)bitmap.Clone();
					}
				}
				m_workArea.Invalidate();
				return true;
			}
			return false;
		}
    public Bitmap Transform( Bitmap b )
    {
      if( b == null )
        return null;

      // A Bitmap built from width and height alone is 32bpp ARGB, so the result has that format
      // whatever b's format is. b is only read.
      Bitmap returnValue = new Bitmap( b.Width, b.Height );

      //original image
      Image Original = b;
      Graphics TempGraphics = Graphics.FromImage( returnValue );
      TempGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
		  ColorMatrix cmWork = new ColorMatrix();//this is the work cm
      ImageAttributes iaWork = new ImageAttributes();//this is the working image attributes
	    // Saturate is given a level of 0, and the matrix is bound only to bitmap colour
	    // adjustments.
	    cmWork = DrawHelper.Saturate( cmWork, 0 );
	    iaWork.SetColorMatrix( cmWork, ColorMatrixFlag.Default, ColorAdjustType.Bitmap );
      //write the final image
	    TempGraphics.DrawImage( Original, new Rectangle( 0, 0, b.Width, b.Height ), 0, 0, b.Width, b.Height, GraphicsUnit.Pixel, iaWork );
	    // The Graphics is released before returning so the new bitmap is free for the caller to
	    // use.
	    TempGraphics.Dispose();
	    return returnValue;
    }
	}
}
