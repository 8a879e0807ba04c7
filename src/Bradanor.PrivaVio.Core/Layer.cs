using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.IO;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Work area layer holding a part image, its shadow and makeups.
	/// </summary>
	public class Layer : IWAObject, IDisposable, IUndoRedo
	{
        public Layer()
        {
            Initialize();
        }
        public Layer(WorkArea parent)
        {
            Parent = parent;
            m_layerOwner = parent;
            Initialize();
        }

        private UndoRedoManager m_UndoRedoManager;
		private WorkArea m_owner;
        private bool m_bVisible = true;
        private bool m_mainLayer;
        private bool m_isFavourite;
        private bool m_dif_shadow = true;
        [System.ComponentModel.DefaultValue(false)]
        public bool IsMainLayer
        {
            get { return m_mainLayer; }
            set { m_mainLayer = value; }
        }
        private IWAObjectOwner m_layerOwner;
        private LayerInfo m_layerInfo;
        private float m_rotateAngle;
        private RectangleF m_iniRect;
        private HairColorizeProperty m_hairColorizeProperty;
        

        [System.ComponentModel.Browsable(false)]
        public float Angle
        {
            get { return m_rotateAngle; }
            set { m_rotateAngle = value; }
        }

        protected void Initialize()
        {
            m_layerInfo = new LayerInfo();
            PaintImage = null;
            BaseImage = null;

            m_UndoRedoManager = new UndoRedoManager();
            m_iniRect = System.Drawing.Rectangle.Empty;
            Shadow = true;
        }
        public Image GetDuplicatePaintImage
        {
            get { return LayerInfo.DuplicatePaintImage; }
            set { LayerInfo.DuplicatePaintImage = value; }
        }
        public Image GetPaintImageForRotate
        {
            get { return LayerInfo.DuplicateForRotate; }
            set { LayerInfo.DuplicateForRotate = value; }
        }

        public HairColorizeProperty GetSetHairColorizeProperty
        {
            get { return m_hairColorizeProperty; }
            set { m_hairColorizeProperty = value; }
        }

        /// <summary>
		/// Освобождаем ресурсы
		/// </summary>
		public void Dispose()
		{
            if (m_layerInfo != null)
                m_layerInfo.Dispose();

			if (m_UndoRedoManager != null)
			{
				m_UndoRedoManager.Dispose();
				m_UndoRedoManager = null;
			}
		}
        
        public bool CanRedo 
        {
            get 
            {
                if (m_UndoRedoManager == null)
                    return false;
                return m_UndoRedoManager.CanRedo && Visible;
            }    
        }
		public bool CanUndo 
        {
            get
            {
                if (m_UndoRedoManager == null)
                    return false;
                return m_UndoRedoManager.CanUndo && Visible;
            }
            set
            {
                if (value == false)
                    m_UndoRedoManager = null;
            }
        }

		public bool HasFavourite
		{
			get { return m_isFavourite; }
			set	{ m_isFavourite = value; }
		}
		
		public bool IsHair
		{
			get { try {  return PartInfo.IsHair(); } catch { return false; } }
		}

		public SPartInfo PartInfo
		{
			get { return m_layerInfo != null ? m_layerInfo.PartInfo : SPartInfo.Empty; }
			set { if (m_layerInfo != null) m_layerInfo.PartInfo = value; }
		}

		internal bool Colorize(Color color)
		{
            try
            {
                // совершенно  идиотский, но вполне восстановимый момент
                // если не клонировать источник, то используемый BaseImage
                // подвергается тем же изменениям, что и выходная картинка
                // работает, но сомнительно
                Bitmap bmpCopy = BaseImage.Clone() as Bitmap;	// default bit depth
                bool bret = true;
                if (color.IsEmpty)	// no color
                    PaintImage = BaseImage.Clone() as Image;
                else
                {
                    bret &= DrawHelper.SmartColorize(bmpCopy, color);
                    PaintImage = bmpCopy;
                }
                return bret;
            }
            catch
            {
                return false;
            }
		}

        /// <summary>
        /// Get or set the layer initial image
        /// </summary>
		public Image InitialImage
		{
            get
            {
                return m_layerInfo != null && m_layerInfo.InitialImage != null ? m_layerInfo.InitialImage : null;
            }
			set 
			{
                if (m_layerInfo != null)
                {
                    if (m_layerInfo.InitialImage != null && !m_layerInfo.InitialImage.Equals(value))
                    {
                        m_layerInfo.InitialImage.Dispose();
                        m_layerInfo.InitialImage = null;
                    }
                    m_layerInfo.InitialImage = value;
                }
			}
		}

        /// <summary>
        /// Get or set the layer base image
        /// </summary>
   		public Image BaseImage
		{
			get { return (m_layerInfo != null ? m_layerInfo.BaseImage : null); }
			set 
			{
                if (m_layerInfo != null && value != m_layerInfo.BaseImage)
                {
                    if (m_layerInfo.BaseImage != null)
                    {
                        m_layerInfo.BaseImage.Dispose();
                        m_layerInfo.BaseImage = null;
                    }
                    m_layerInfo.BaseImage = value;
                }
			}
		}
        /// <summary>
        ///     Get or set the layer shadow image
        /// </summary>
        public Image ShadowImage
		{
            get { return (m_layerInfo != null ? m_layerInfo.ShadowImage : null); }
			set 
			{
                if (m_layerInfo != null && value != m_layerInfo.ShadowImage)
                {
                    if (m_layerInfo.ShadowImage != null)
                    {
                        m_layerInfo.ShadowImage.Dispose();
                        m_layerInfo.ShadowImage = null;
                    }
                    DrawHelper.GetShadowImage((Bitmap)value, 100);

                    Bitmap bmp2 = value.Clone() as Bitmap;

                    BitmapFilter.RandomJitter(bmp2, 2);
                    bool bret = true;
                    for (int i = 0; i < 8; i++)
                        bret &= BitmapFilter.GaussianBlur(bmp2, 6);
                    if (bret) m_layerInfo.ShadowImage = bmp2.Clone() as Image;

                }
			}

		}

        /// <summary>
        /// Get or set the layer mask image
        /// </summary>
  		public Image MaskImage
		{
            get
            {
                return m_layerInfo != null && m_layerInfo.MaskImage != null ? m_layerInfo.MaskImage : null;
            }
			set 
			{
                if (m_layerInfo != null)
                {
                    if (m_layerInfo.MaskImage != null && !m_layerInfo.MaskImage.Equals(value))
                    {
                        m_layerInfo.MaskImage.Dispose();
                        m_layerInfo.MaskImage = null;
                    }
                    m_layerInfo.MaskImage = value;
                }
			}
		}

        /// <summary>
        /// Get or set the layer shadow use
        /// </summary>
        public bool UsedShadow
        {
            get { return m_dif_shadow; }
            set { 
                  if (value == true)
                    {
                        ShadowImage = PaintImage.Clone() as Image;
                        m_dif_shadow = true;
                        WorkArea.Instance.Invalidate();
                
                      }
                  if (value == false) { m_dif_shadow = false; }
                }
               
        }
        /// <summary>
        /// Get or set the layer shadow property
        /// </summary>
        public bool Shadow
        {
            get { return m_layerInfo.PartInfo.shadow; }
            set { m_layerInfo.PartInfo.shadow = value; }
        }
        /// <summary>
        /// Get or set the layer paint image
        /// </summary>
    	public Image PaintImage
		{
            get { return m_layerInfo != null ? m_layerInfo.PaintImage : null; }
			set 
            {
                if (m_layerInfo != null && value != m_layerInfo.PaintImage)
                {
                    if (m_layerInfo.PaintImage != null)
                    {
                        m_layerInfo.PaintImage.Dispose();
                        m_layerInfo.PaintImage = null;
                    }
                    m_layerInfo.PaintImage = value;
                    if (GetDuplicatePaintImage == null)
                        GetDuplicatePaintImage = value.Clone() as Image;
                    if (GetPaintImageForRotate == null)
                        GetPaintImageForRotate = value.Clone() as Image;
                    m_owner.Invalidate(false);
                }
			}
		}
        /// <summary>
        /// Get or set the layer display rectangle location
        /// </summary>
     	public PointF Location
		{
			get { return m_layerInfo != null ? m_layerInfo.DisplayRectangle.Location : PointF.Empty; }
			set 
			{
                if (m_layerInfo != null && m_layerInfo.DisplayRectangle.Location != value)
                {
                    PointF dxdy = new PointF(value.X - Location.X, value.Y - Location.Y);
                    m_layerInfo.DisplayRectangle.Location = value;
                    OnLocationChanged(dxdy);
                }
			}
		}
        /// <summary>
        /// Get or set the layer display rectangle size
        /// </summary>
     	public SizeF Size
		{
            get { return m_layerInfo != null ? m_layerInfo.DisplayRectangle.Size : SizeF.Empty; }
			set 
			{
                if (m_layerInfo != null && m_layerInfo.DisplayRectangle.Size != value)
                {
                    SizeF oldSize = Size;
                    m_layerInfo.DisplayRectangle.Size = value;
                    OnSizeChanged(oldSize, Size);
                }
			}
		}

        /// <summary>
        /// Get the layer parent 
        /// </summary>
        public WorkArea Parent 
        {
            get { return m_owner; }
            set { m_owner = value; }
        }
        /// <summary>
        /// Get or set the layer width
        /// </summary>
  		public float Width
		{
			get { return Size.Width; }
            set
            {
                if (m_layerInfo != null)
                {
                    if (Size.Width != value)
                    {
                        SizeF oldSize = Size;
                        m_layerInfo.DisplayRectangle.Width = value;
                        OnSizeChanged(oldSize, Size);
                    }
                }
            }
		}
        /// <summary>
        ///     Get or set the layer height
        /// </summary>
  		public float Height
		{
			get { return Size.Height; }
            set
            {
                if (m_layerInfo != null)
                {
                    if (Size.Height != value)
                    {
                        SizeF oldSize = Size;
                        m_layerInfo.DisplayRectangle.Height = value;
                        OnSizeChanged(oldSize, Size);
                    }
                }
            }
		}
        /// <summary>
        /// Get or set the layer display rectangle
        /// </summary>
  		public RectangleF DisplayRectangle
		{
      		get { return m_layerInfo != null ? m_layerInfo.DisplayRectangle : System.Drawing.Rectangle.Empty; }
            set
            {
                if (m_layerInfo != null && m_layerInfo.DisplayRectangle != value)
                {
                    m_layerInfo.DisplayRectangle = value;
                }
            }
        }
        /// <summary>
        /// Get or set the layer Y-coordinate
        /// </summary>
  		public float Top
		{
			get { return Location.Y; }
			set 
			{
                PointF oldP = Location;
                if (oldP.Y != value)
                {
                    float dY = value - Location.Y;
                    if (m_layerInfo != null) m_layerInfo.DisplayRectangle.Location = new PointF(Location.X, value);
                    OnLocationChanged(new PointF(0, dY));
                }
			}
		}
        /// <summary>
        /// Get or set the layer X-coordinate
        /// </summary>
  		public float Left
		{
            get { return Location.X; }
			set 
            {
                PointF oldP = Location;
                if (oldP.X != value)
                {
                    float dX = value - Location.X;
                    if (m_layerInfo != null) m_layerInfo.DisplayRectangle.Location = new PointF(value, Location.Y);
                    OnLocationChanged(new PointF(dX, 0));
                }
			}
		}

        public bool HasMakeup
        {
            get
            {
                if (m_layerInfo == null || m_layerInfo.Makeups == null || m_layerInfo.Makeups.Count == 0)
                    return false;
                else return true;
            }
        }

        public bool ApplyMakeups()
        {
            if (m_layerInfo == null || BaseImage == null || BaseImage.PixelFormat == PixelFormat.Undefined) return false;
            if (PartInfo.IsHair() || PartInfo.IsBeard())
            {
                BaseImage = DrawHelper.GetResampleThumb(PaintImage, BaseImage.Size);
            }
            else
            {
                Bitmap baseImage = BaseImage.Clone() as Bitmap;
                Graphics g = Graphics.FromImage(baseImage);
                try
                {

                    RectangleF destRect = new RectangleF(PointF.Empty, baseImage.Size);

                    MakeupCollection makeups = Makeups;

                    for (Makeup.ElementType type = Makeup.ElementType.Lips; type <= Makeup.ElementType.Colorizer; ++type)
                    {
                        if (makeups.Contains(type))
                        {
                            MakeupCollection makeupsByName = makeups.GetRange(type);
                            for (int nIndex = 0; nIndex < makeupsByName.Count; ++nIndex)
                            {
                                Makeup mkup = makeupsByName.GetByIndex(nIndex) as Makeup;

                                if (mkup.PaintImage != null && mkup.PaintImage.PixelFormat != PixelFormat.Undefined)
                                {
                                    g.DrawImageUnscaled(mkup.PaintImage, Rectangle.Round(mkup.DisplayRectangle));
                                }
                            }
                        }
                    }
                }
                finally
                { // cleanup
                    if (g != null) g.Dispose();
                }

                BaseImage = baseImage;
                PaintImage = baseImage.Clone() as Bitmap;
            }
            Makeups.Dispose();
            m_owner.Invalidate();
            return true;
        }

        /// <summary>
        /// Get the layer makeup collection
        /// </summary>
        public MakeupCollection Makeups
        {
            get { return m_layerInfo != null ? m_layerInfo.Makeups : null; }
        }

        public bool HasTypeMakeup(Makeup.ElementType el)
        {
            if (HasMakeup == false) return false;

            if (Makeups.GetRange(el).Count > 0) return true;
            else return false;
        }

        /// <summary>
        /// Get or set the layer cursor
        /// </summary>
        public Cursor Cursor
        {
            get { if (this.Parent != null) return this.Parent.Cursor; else return null; }
            set
            {
                if ((this.Parent.Cursor != null) && value != this.Parent.Cursor)
                    this.Parent.Cursor = value;
            }
        }
  
        /// <summary>
        /// Get or set color of layer
        /// </summary>
        public Color GetSetColorizerHair
        {
            get {return m_layerInfo.colorHairLines;}
            set {m_layerInfo.colorHairLines = value;}
        }
        
        /// <summary>
        ///     Get or set the layer colorized color
        /// </summary>
        public Color ColorizedColor
        {
            get 
            {
                if (m_layerInfo != null)
                {
                    MakeupCollection makeups = m_layerInfo.Makeups;
                    Color clr = Color.Empty;
                    if (makeups != null && makeups.ContainsForEdit(Makeup.ElementType.Colorizer))
                    {
                        Makeup makeup = makeups[Makeup.ElementType.Colorizer] as Makeup;
                        clr = ColorTranslator.FromWin32(makeup["Color"]);
                    }
                    return clr;
                }
                return Color.Empty; 
            }
            set
            {
                if (m_layerInfo != null)
                {
                    MakeupCollection makeups = m_layerInfo.Makeups;
                    Makeup m = null;
                    Color oldcolor = Color.Transparent;

                    if (makeups != null && makeups.ContainsForEdit(Makeup.ElementType.Colorizer))
                    {
                        m = makeups[Makeup.ElementType.Colorizer] as Makeup;
                        oldcolor = ColorTranslator.FromWin32(m["Color"]);
                    }

                    if (oldcolor.Equals(value) == false)
                    { // renew colorized image
                        try
                        {
                            // must obtain fresh BaseImage before repeat of colorization
                            if (InitialImage == null) InitialImage = DrawHelper.GetThumb(BaseImage, BaseImage.Size);
                            else
                            {
                                BaseImage = InitialImage.Clone() as Image;
                                SetDefaultOptions();
                            }
                            Colorize(value);
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    makeups.RemoveRange(Makeup.ElementType.Colorizer);
                    if (value.IsEmpty == false)
                    {// add makeup information for this layer
                        if (m== null)
                        {
                            m = new Makeup(Makeup.ElementType.Colorizer, null, RectangleF.Empty);
                        }
                        if (m.Values.Contains("Color"))
                        {
                            m["Color"] = ColorTranslator.ToWin32(value);
                        }
                        else
                        {
                            m.Values.Add("Color", ColorTranslator.ToWin32(value));
                        }
                        makeups.Add(m);
                    }
                }
            }
        }
		
		public bool IsCaptured { get { return m_owner.Capture; } }

        /// <summary>
        /// Get or set the layer info
        /// </summary>
        public LayerInfo LayerInfo
        {
            get { return m_layerInfo;}
            set
            {
                if (value != null)
                {
                    m_layerInfo = value;
                    m_owner.OnLayerInfoChanged(new LayerEventArgs(this));
                }
            }
        }

		public bool Load(string strFileName)
		{
			Image image = null;
			try
			{
				LayerInfo linfo;
				if (HMFilePart.IsHMPFile(strFileName))
				{
                    HMFilePart part = new HMFilePart();

                    part.Open(strFileName, out linfo);
					if (linfo == null)
					{
						PartInfo = part.PartInfo;
						image = part.LoadHMImage();
	
						part.Close();
					}
					else
					{
						m_layerInfo = linfo;
                        m_layerInfo.BaseImage = linfo.PaintImage.Clone() as Image;
						return true;
					}
				}
				else
				{
                    try
                    {
                        PartInfo = new SPartInfo(0);
                        // Read through managed file access, which Mono maps (MONO_IOMAP); the
                        // native picture library takes a path as it is.
                        image = Image.FromStream(new MemoryStream(File.ReadAllBytes(strFileName)));
                    }
                    catch
                    {
                        MessageShower.ShowError(Localizer.Instance.GetString(XmlNodes.MsgInvalidFormat));
                    }
				}

				if (image != null)
				{
					int destX = (int)(image.Width/-2.0);
					int destY = (int)(image.Height/-2.0);
					int destW = destX+image.Width;
					int destH = destY+image.Height;
					DisplayRectangle = Rectangle.FromLTRB(destX, destY, destW, destH);
					BaseImage = image.Clone() as Image;	
					PaintImage = image;

					return true;
				}

				return false;
			} 
			catch (System.Exception)
			{
                return false;
			}
			finally
			{
				if (m_layerInfo != null)
				{
					m_layerInfo.FileName = Path.GetFileName(strFileName);
					m_layerInfo.DirName = Path.GetDirectoryName(strFileName);
				}
			}
		}

        public bool Level2(Hashtable waContours)
        {
            float scale = 0f;
            float yk2 = 0f;
            RectangleF r0, reyel, reyer, relip;
            r0 = DrawHelper.GetPointsBound((PointF[])PartInfo.Contours["Face"], 0.5f);

            reyel = DrawHelper.GetPointsBound((PointF[])PartInfo.Contours["LeftEye"], 0.35f);
            reyer = DrawHelper.GetPointsBound((PointF[])PartInfo.Contours["RightEye"], 0.35f);

            relip = DrawHelper.GetPointsBound((PointF[])PartInfo.Contours["Lips"], 0.35f);

            RectangleF ret = DrawHelper.GetPointsBound((PointF[])waContours["Face"], 0.5f);

            RectangleF reyel1 = DrawHelper.GetPointsBound((PointF[])waContours["LeftEye"], 0.35f);
            RectangleF reyer1 = DrawHelper.GetPointsBound((PointF[])waContours["RightEye"], 0.35f);

            RectangleF relip1 = DrawHelper.GetPointsBound((PointF[])waContours["Lips"], 0.35f);

            RectangleF lfpos = RectangleF.Empty;

            if (PartInfo.IsGeneralBinding || PartInfo.IsLensBinding)
            {      //  линейная трансформация, поэтому вычисляем коэффициенты масштабирования
                scale = ret.Width / r0.Width;
                float ym = (reyel.Top + reyel.Height / 2 + reyer.Top + reyer.Height / 2) / 2;
                float ymLips = relip.Top + relip.Height / 2;
                float ymw = (reyel1.Top + reyel1.Height / 2 + reyer1.Top + reyer1.Height / 2) / 2;
                float ymwLips = relip1.Top + relip1.Height / 2;
                float xmLips = relip.Left + relip.Width / 2;
                float xmwLips = relip1.Left + relip1.Width / 2;
                yk2 = (ymwLips - ymw) / (ymLips - ym);

                // находим координаты начала и конца трансформации в исходной картинке
                float xd = ret.Left - r0.Left * scale;
                float xde = xd + Width * scale;
                float yd = ret.Top - r0.Top * yk2;
                float yde = yd + Height * yk2;

                // Создаем результирующий ректангл
                lfpos = RectangleF.FromLTRB(xd, yd, xde, yde);

                // align the lips and eyes
                lfpos.Offset(xmwLips - xd - xmLips * scale, ymw - yd - ym * yk2);
            }
            if (PartInfo.IsEyesBinding || PartInfo.IsLipsBinding)
            {// аналогично для ресниц и губ
                float xl = PartInfo.IsEyesBinding ? reyel.Left + reyel.Width / 2 : relip.Left;
                float xr = PartInfo.IsEyesBinding ? reyer.Left + reyer.Width / 2 : relip.Right;
                float xl1 = PartInfo.IsEyesBinding ? reyel1.Left + reyel1.Width / 2 : relip1.Left;
                float xr1 = PartInfo.IsEyesBinding ? reyer1.Left + reyer1.Width / 2 : relip1.Right;

                float yl = PartInfo.IsEyesBinding ? (reyel.Top + reyel.Height / 2 + reyer.Top + reyer.Height / 2) / 2 : relip.Top + relip.Height / 2;
                float yl1 = PartInfo.IsEyesBinding ? (reyel1.Top + reyel1.Height / 2 + reyer1.Top + reyer1.Height / 2) / 2 : relip1.Top + relip1.Height / 2;
                scale = (xr1 - xl1) / (xr - xl);
                // находим координаты начала и конца трансформации в исходной картинке
                float xd = xl1 - xl * scale;
                float xde = xd + Width * scale;
                float yd = yl1 - yl * scale;
                float yde = yd + Height * scale;
                lfpos = RectangleF.FromLTRB(xd, yd, xde, yde);
            }
            if (PartInfo.IsPaired)
            {
                if (PartInfo.IsLensBinding == false)
                {
                    // choose the nearer eye
                    PointF ptm = new PointF((lfpos.Left + lfpos.Width / 2), (lfpos.Top + lfpos.Height / 2));
                    PointF pt1 = new PointF((reyel1.Left + reyel1.Width / 2), (reyel1.Top + reyel1.Height / 2));
                    PointF pt2 = new PointF((reyer1.Left + reyer1.Width / 2), (reyer1.Top + reyer1.Height / 2));
                    double r1 = Math.Sqrt((pt1.X - ptm.X) * (pt1.X - ptm.X) + (pt1.Y - ptm.Y) * (pt1.Y - ptm.Y));
                    double r2 = Math.Sqrt((pt2.X - ptm.X) * (pt2.X - ptm.X) + (pt2.Y - ptm.Y) * (pt2.Y - ptm.Y));

                    if (r1 < r2) m_layerInfo.PartInfo.reserved0 = 1;
                    else m_layerInfo.PartInfo.reserved0 = 2;
                }
            }


            if (PartInfo.IsLensBinding)
            {

                PointF ptm = new PointF((lfpos.Left + lfpos.Width / 2), (lfpos.Top + lfpos.Height / 2));
                PointF pt1 = new PointF((reyel1.Left + reyel1.Width / 2), (reyel1.Top + reyel1.Height / 2));
                PointF pt2 = new PointF((reyer1.Left + reyer1.Width / 2), (reyer1.Top + reyer1.Height / 2));
                double r1 = Math.Sqrt((pt1.X - ptm.X) * (pt1.X - ptm.X) + (pt1.Y - ptm.Y) * (pt1.Y - ptm.Y));
                double r2 = Math.Sqrt((pt2.X - ptm.X) * (pt2.X - ptm.X) + (pt2.Y - ptm.Y) * (pt2.Y - ptm.Y));

                float xl = reyel.Left + reyel.Width / 2;
                float xr = reyer.Left + reyer.Width / 2;
                float xl1 = reyel1.Left + reyel1.Width / 2;
                float xr1 = reyer1.Left + reyer1.Width / 2;
                float yk3 = (xr1 - xl1) / (xr - xl);
                double xd=0.0, xde=0.0, yd=0.0, yde =0.0;
                if ( r1 < r2)
                {
                    xd = xl1 - xl * yk3;
                    xde = xd + Width * yk3;
                    yd = reyel1.Top + reyel1.Height / 2 - (reyel.Top + reyel.Height / 2) * yk3;
                    yde = yd + Height * yk3;
                    m_layerInfo.PartInfo.reserved0 = 1;
               }
                else
                {
                    xd = xr1 - xr * yk3;
                    xde = xd + Width * yk3;
                    yd = reyer1.Top + reyer1.Height / 2 - (reyer.Top + reyer.Height / 2) * yk3;
                    yde = yd + Height * yk3;
                    m_layerInfo.PartInfo.reserved0 = 2;
                }
                

                lfpos = RectangleF.FromLTRB((float)xd, (float)yd, (float)xde, (float)yde);
            }

            DisplayRectangle = lfpos;

            return true;       
        }
        public bool Level(int levelType, float x1, float x2, float y)
		{
			// True if level was valid
			if (PartInfo.level_type == levelType)
			{
				// Scaling vector
				float scale = (x2-x1) / (PartInfo.level_x2-PartInfo.level_x1);

				// Offset vector
				float dx = x1 - (float)(PartInfo.level_x1*scale);
				float rx2 = dx + PaintImage.Width * scale;
				// Offset vector
				float dy = y - (float)(PartInfo.level_y*scale);
				float ry2 = dy + PaintImage.Height*scale;
                if (!float.IsNaN(dx))
                    DisplayRectangle = RectangleF.FromLTRB(dx, dy, rx2, ry2);
				// Successful for valid level adornment type
				return true;
			}

			// Invalid
			return false;
		}
        /// <summary>
        /// Moves the specified object to be moved to the left by the specified 
        /// delta, and optionally applies an invalidation to the screen.
        /// </summary>
        /// <param name="dx">Horizontal movement delta</param>
        /// <param name="redraw">True if a redraw of the screen area should be performed</param>
        public void MoveLeft(int dx, bool redraw)
		{
			// Compute region before and after
			RectangleF rectBefore = this.DisplayRectangle;
			this.Location = new PointF(this.Location.X-dx, this.Location.Y);
			RectangleF rectAfter = this.DisplayRectangle;

            // Invalidate the rectangle (inflated a bit to prevent edge effect)
                RectangleF r = RectangleF.Union(rectBefore, rectAfter);
            r.Inflate(4, 4);
			if (redraw)	this.InvalidateEx(Rectangle.Round(r));
		}

        /// <summary>
        /// Moves the specified object to be moved to the right by the specified 
        /// delta, and optionally applies an invalidation to the screen.
        /// </summary>
        /// <param name="dx">Horizontal movement delta</param>
        /// <param name="redraw">True if a redraw of the screen area should be performed</param>
        public void MoveRight(int dx, bool redraw)
        {
            // Compute region before and after
            RectangleF rectBefore = this.DisplayRectangle;
            this.Location = new PointF(this.Location.X + dx, this.Location.Y);
            RectangleF rectAfter = this.DisplayRectangle;

            // Invalidate the rectangle (inflated a bit to prevent edge effect)
            RectangleF r = RectangleF.Union(rectBefore, rectAfter);
            r.Inflate(4, 4);
            if (redraw) this.InvalidateEx(Rectangle.Round(r));
        }

        /// <summary>
        /// Moves the specified object to be moved up by the specified 
        /// delta, and optionally applies an invalidation to the screen.
        /// </summary>
        /// <param name="dy">Vertical movement delta</param>
        /// <param name="redraw">True if a redraw of the screen area should be performed</param>
        public void MoveUp(int dy, bool redraw)
		{
			// Compute region before and after
			RectangleF rectBefore = this.DisplayRectangle;
			this.Location = new PointF(this.Location.X, this.Location.Y-dy);
			RectangleF rectAfter = this.DisplayRectangle;

			// Invalidate the rectangle (inflated a bit to prevent edge effect)
            RectangleF r = RectangleF.Union(rectBefore, rectAfter);
            r.Inflate(4, 4);
			if (redraw)	this.InvalidateEx(Rectangle.Round(r));
		}

        /// <summary>
        /// Moves the specified object to be moved down by the specified 
        /// delta, and optionally applies an invalidation to the screen.
        /// </summary>
        /// <param name="dy">Vertical movement delta</param>
        /// <param name="redraw">True if a redraw of the screen area should be performed</param>
        public void MoveDown(int dy, bool redraw)
        {
            // Compute region before and after
            RectangleF rectBefore = this.DisplayRectangle;
            this.Location = new PointF(this.Location.X, this.Location.Y + dy);
            RectangleF rectAfter = this.DisplayRectangle;

            // Invalidate the rectangle (inflated a bit to prevent edge effect)
            RectangleF r = RectangleF.Union(rectBefore, rectAfter);
            r.Inflate(4, 4);
            if (redraw) this.InvalidateEx(Rectangle.Round(r));
        }

        /// <summary>
        /// Adds a new undo command for this layer
        /// </summary>
        public void AddUndo()
        {
            if (m_UndoRedoManager != null && m_layerOwner.UndoRedoEnabled)
            {
                LayerUndoRedoCommand command = new LayerUndoRedoCommand(this);
                m_UndoRedoManager.AddUndo(command);
                m_UndoRedoManager.ClearRedoList();
                Parent.OnAddUndoEvent(EventArgs.Empty);
                System.GC.Collect();
                Parent.SetModifiedFlag(true);
                
            }

        }

        /// <summary>
        /// Undo for available undoelements for this layer
        /// </summary>
        public void Undo()
        {
            if (m_UndoRedoManager != null && m_layerOwner.UndoRedoEnabled)
                m_UndoRedoManager.Undo();
        }


		

        /// <summary>
        /// Redo for available redo elements for this layer
        /// </summary>
        public void Redo()
        {
            if (m_UndoRedoManager != null && m_layerOwner.UndoRedoEnabled)
                m_UndoRedoManager.Redo();
        }

		/// <summary>
		/// Creates a new layer from layer information instance. LayerInfo.Owner must be null.
		/// </summary>
		/// <param name="workArea">WorkArea instance that is going to own the new layer. It must not be null</param>
		/// <param name="layInfo">LayerInfo instance that seeds information for the new layer</param>
		/// <returns>The new layer or null upon failure</returns>
		public static Layer FromLayerInfo(WorkArea workArea, LayerInfo layInfo)
		{
			if (layInfo == null || workArea == null) return null;

			Layer layer = new Layer(workArea);
			layer.m_layerInfo = layInfo;

			// convert bit depths if necessary
			if (layer.InitialImage != null && layer.InitialImage.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
				layer.InitialImage = HMFilePart.ChangeBpp(layer.InitialImage, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			if (layer.BaseImage != null && layer.BaseImage.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
				layer.BaseImage = HMFilePart.ChangeBpp(layer.BaseImage, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			if (layer.PaintImage != null && layer.PaintImage.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb)
				layer.PaintImage = HMFilePart.ChangeBpp(layer.PaintImage, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			return layer;		
		}

        /// <summary>
        ///     Invalidates this layer rectangle
        /// </summary>
        /// <param name="rect">Rectangle to be invalidated; Specify layer display rectangle for updateing all layer </param>
        public void InvalidateEx( Rectangle rect )
        {
            if (Parent != null)
                Parent.Invalidate(rect);
        }

        /// <summary>
        /// Get the flag for default options
        /// </summary>
        public bool IsDefaultOptions
        {
            get
            {
                return m_layerInfo.Alpha == 255 &&
                    m_layerInfo.ShiftRed == 0 &&
                    m_layerInfo.ShiftGreen == 0 &&
                    m_layerInfo.ShiftBlue == 0 &&
                    m_layerInfo.Brightness == 0 &&
                    m_layerInfo.Contrast == 100 &&
                    m_layerInfo.Saturation == 0 &&
                    m_layerInfo.Hue == 0;
            }
        }

        /// <summary>
        /// Resets base image options of the layer to defaults
        /// </summary>
        public void SetDefaultOptions()
        {
            bool regenThumb = IsDefaultOptions;
            m_layerInfo.Alpha = 255;
            m_layerInfo.ShiftRed = 0;
            m_layerInfo.ShiftGreen = 0;
            m_layerInfo.ShiftBlue = 0;
            m_layerInfo.Brightness = 0;
            m_layerInfo.Contrast = 100;
            m_layerInfo.Saturation = 0;
            m_layerInfo.Hue = 0;
            if (regenThumb == false) m_owner.OnLayerInfoChanged(new LayerEventArgs(this));
        }

        /// <summary>
        ///     Get the layer image thumbnail for size
        /// </summary>
        /// <param name="originalImage">Source image</param>
        /// <param name="sz">Size</param>
        public Image GetThumb(Image originalImage, Size sz)
        {
            if (sz.Height == 0 || sz.Width == 0 || originalImage.PixelFormat == PixelFormat.Undefined) return null;

            if (sz.Height < 0) sz.Height=1;
            if (sz.Width < 0) sz.Width=1;

            Size szz = new Size();
            if (sz.Height > 800) { szz = new Size(sz.Width  * 800 / sz.Height, 800); }
            else { szz = new Size(sz.Width, sz.Height); }
            // создание формата изображения соответствующего размеру

            Image thumb = DrawHelper.GetResampleThumb(new Bitmap(originalImage.Width, originalImage.Height), szz );

            // объект для работы с высокоуровневой графикой в памяти 
            Graphics g = Graphics.FromImage(thumb);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // настройка атрибутов для эффекта непрозрачности 
            ImageAttributes imageAttr = new ImageAttributes();

            ColorMatrix matrix = new ColorMatrix();

            // колоринг
            matrix = DrawHelper.OffsetARGB(matrix, m_layerInfo.Alpha / 255.0f, m_layerInfo.ShiftRed / 255.0f, m_layerInfo.ShiftGreen / 255.0f, m_layerInfo.ShiftBlue / 255.0f);

            matrix = DrawHelper.SetBrightness(matrix, m_layerInfo.Brightness / 255.0f);
            matrix = DrawHelper.SetContrast(matrix, m_layerInfo.Contrast / 100.0f);
            matrix = DrawHelper.Saturate(matrix, (m_layerInfo.Saturation + 127) / 128f);
            matrix = DrawHelper.SimpleHueRotate(matrix, m_layerInfo.Hue * 180f / 128f);

            // назначение матрицы атрибутам 
            imageAttr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            // процесс рисования изображения  использованием эффекта непрозрачности 
            g.DrawImage(originalImage, new Rectangle(0, 0, thumb.Width, thumb.Height), 0, 0, originalImage.Width, originalImage.Height, GraphicsUnit.Pixel, imageAttr);

            // освобождаем все используемые ресурсы 
            g.Dispose();

            // возвращаем миниатюру
            return thumb;
        }

        /// <summary>
        /// Make region from opaque pixels
        /// </summary>
        /// <param name="bmp">Bitmap for region creating</param>
        /// <returns>Region object</returns>
        protected Region MakeRegion(Bitmap bmp)
        {
            // Form a region containing all opaque pixels                        
            GraphicsPath graphPath = new GraphicsPath();

            // Transparent black is considered as background
            Color backColor = System.Drawing.Color.Empty;
            if (Parent != null) backColor = Color.FromArgb(0, 0, 0, 0);

            for (int iY = 0; iY < bmp.Height; iY++)
            {
                for (int iX = 0; iX < bmp.Width; iX++)
                {
                    // Add path for opaque pixels
                    Color thisColor = bmp.GetPixel(iX, iY);

                    if (thisColor != backColor)
                        graphPath.AddRectangle(new Rectangle(iX, iY, 1, 1));
                }
            }
            // Return completed region
            return new Region(graphPath);
        }

        /// <summary>
        ///     Rewrite Equals method for WorkArea
        /// </summary>
        /// <param name="obj">Object to compare to the current object</param>
        /// <returns>true if obj is equals of current object</returns>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;

            if (!(obj is Layer)) return false;

            Layer ob2 = (Layer)obj;
            return ob2 == this;
        }

        /// <summary>
        /// Returns the base hash code
        /// </summary>
        /// <returns>Hash code for the current object</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Refresh all images in the layer
        /// <remarks>Resets all effects</remarks>
        /// </summary>
        public void Update()
        {
            Colorize(ColorizedColor);

            PaintImage = GetThumb(PaintImage, PaintImage.Size);
            Size szz = new Size();
            if (BaseImage != null)
            {
                if (BaseImage.Height > 800) { szz = new Size(BaseImage.Width  * 800 / BaseImage.Height, 800); }
                else { szz = new Size(BaseImage.Width, BaseImage.Height); }
                BaseImage = DrawHelper.GetResampleThumb(BaseImage, szz);
            }
            if (MaskImage != null)
            {
                if (MaskImage.Height > 800) { szz = new Size(MaskImage.Width  * 800 / MaskImage.Height, 800); }
                else { szz = new Size(MaskImage.Width,MaskImage.Height); }
                MaskImage = DrawHelper.GetResampleThumb(MaskImage, szz);
            }
            if (ShadowImage != null)
                if (ShadowImage != null && ShadowImage.Size.Width != PaintImage.Size.Width &&
                            ShadowImage.Size.Height != PaintImage.Size.Height) ShadowImage = PaintImage.Clone() as Image;
            GetPaintImageForRotate = PaintImage.Clone() as Image;
        }
        
        #region Original

        /// <summary>
        /// Resets image to original state
        /// </summary>
        public void ResetToOriginal()
        {
            if (InitialImage != null)
            {
                BaseImage = InitialImage.Clone() as Image;
                SetDefaultOptions();
                DisplayRectangle = new RectangleF(DisplayRectangle.Location, m_iniRect.Size);
                InvalidateEx(Rectangle.Round(DisplayRectangle));
            }
        }
        /// <summary>
        /// Save image to original state
        /// </summary>
        public void SaveOriginalState()
        {
            if (InitialImage == null)
            {
                InitialImage = BaseImage.Clone() as Image;
                m_iniRect = DisplayRectangle;
            }
        }
        #endregion

        /// <summary>
        /// Saves layer image using Image.Save (used for only ensamble images)
        /// </summary>
        /// <param name="strFileName">image filename</param>
        /// <param name="imgFormat"><see cref="System.Drawing.Imaging.ImageFormat" /></param>
        public void SaveAsImage(string strFileName, ImageFormat imgFormat)
		{
			if (PaintImage != null)
			{
				if (File.Exists(strFileName))
					File.Delete(strFileName);
				if (imgFormat == ImageFormat.Png ||	imgFormat == ImageFormat.Tiff)
					PaintImage.Save(strFileName, imgFormat);
				else // must paint against a white back
				{
					Image img = new Bitmap(PaintImage.Width, PaintImage.Height);
					Graphics g = Graphics.FromImage(img);
					g.FillRectangle(Brushes.White,0, 0, img.Width, img.Height);
					g.DrawImage(PaintImage,0, 0);
					img.Save(strFileName, imgFormat);
					g.Dispose();
					img.Dispose();
					g=null;
                    img=null;
				}
			}
		}
        /// <summary>
        /// Save the current layer as hmp part file
        /// </summary>
        /// <param name="strFileName">filename to save</param>
        /// <returns>true if success</returns>
        public bool SaveAsPart(string strFileName)
		{
            bool bret = true;
			try
			{
				IFormatter formatter = new BinaryFormatter();
				if (File.Exists(strFileName))	File.Delete(strFileName);
				using (FileStream stream = File.Create(strFileName))
				{
					
					LayerInfo li = new LayerInfo();
					li.Active = Active;
					li.DisplayRectangle = DisplayRectangle;
                    li.PaintImage = PaintImage; // push current proper paint image
					li.MaskImage = MaskImage;
					li.PartInfo = PartInfo;

					li.Flags = SerializationFlags.SaveAll&~SerializationFlags.SaveBaseImage;
					li.FileName = strFileName;
// transform contour points
					Hashtable ht = new Hashtable();
					using (Matrix m = new Matrix())	{
						m.Translate(-Left, -Top);
						foreach (DictionaryEntry entry in Parent.WorkAreaInfo.Contours)	{
							PointF[] pts = (PointF[])((PointF[])entry.Value).Clone();
							m.TransformPoints(pts);
							ht.Add(entry.Key, pts);
						}
					}
					li.PartInfo.Contours = ht;
// eo transform
					formatter.Serialize(stream, li);
					
					m_layerInfo.FileName = strFileName;
					stream.Flush();
				}
			}
			catch (System.Exception e)
			{ 
                MessageShower.ShowWarningOK(e.Message);
                bret = false;
            }
            return bret;
		}
        /// <summary>
        /// Save current layer as new part from new  input image
        /// </summary>
        /// <param name="strFileName">destination filename</param>
        /// <param name="strNewImage">file name input new image</param>
        /// <returns>true if success</returns>
		public bool SaveAsPart(string strFileName, string strNewImage)
		{
            bool bret = true;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                if (File.Exists(strNewImage) == false) throw new Exception("File not found :" + strNewImage);
                FileStream strmInput = File.OpenRead(strNewImage);
                Bitmap imageNew = new Bitmap(strmInput);

                HMFilePart.CatalogFromPart(new SPartInfo((int)EpiTypes.PitHair));

                string strDirImagePath = Path.GetDirectoryName(strNewImage) + "\\Replaced Templates\\";
                using (FileStream stream = File.OpenWrite(strFileName))
                {
                    LayerInfo li = new LayerInfo();
                    li.Active = Active;
                    li.DisplayRectangle = DisplayRectangle;
					li.PaintImage = imageNew;	// Image
                    li.PartInfo = PartInfo;
                    li.Flags = SerializationFlags.SaveAll & ~SerializationFlags.SaveBaseImage;
                    li.FileName = strFileName;
                    // transform contour points
                    Hashtable ht = new Hashtable();
                    using (Matrix m = new Matrix())
                    {
                        m.Translate(-Left, -Top);
                        foreach (DictionaryEntry entry in Parent.WorkAreaInfo.Contours)
                        {
                            PointF[] pts = (PointF[])((PointF[])entry.Value).Clone();
                            m.TransformPoints(pts);
                            ht.Add(entry.Key, pts);
                        }
                    }
                    li.PartInfo.Contours = ht;
                    // eo transform
                    formatter.Serialize(stream, li);

                    m_layerInfo.FileName = strFileName;
                    strmInput.Flush();
                    strmInput.Close();
                    stream.Close();
                    if (Directory.Exists(strDirImagePath) == false)
                    {
                        Directory.CreateDirectory(strDirImagePath);
                    }
                    if (File.Exists(strDirImagePath + Path.GetFileName(strNewImage)))
                    {
                        File.Delete(strDirImagePath + Path.GetFileName(strNewImage));
                    }
                    File.Move(strNewImage, strDirImagePath + Path.GetFileName(strNewImage));
                    
                }
            }
            catch (Exception ex1)
            {
                MessageShower.ShowWarningOK(ex1.Message);
                bret = false;
            }
            return bret;
	    }
        /// <summary>
        ///     Returns if the given point is opaque in the paint image,
        ///     thus indicating the hit-detection is positive
        /// </summary>
        /// <param name="x">X coord</param>
        /// <param name="y">Y coord</param>
        /// <returns>True if the layer image containing the (x, y) point is opaque</returns>
        public bool HitTest(int x, int y)
        {
            return HitTest(new Point(x, y));
        }

        /// <summary>
        ///     Returns if the given point is opaque in the paint image,
        ///     thus indicating the hit-detection is positive
        /// </summary>
        /// <param name="pt">Point</param>
        /// <returns>True  if the layer image containing the point(pt) is not transparent</returns>
        public bool HitTest(Point pt)
        {
            if (PaintImage == null || !Visible) return false;
            Bitmap bmp = (PaintImage as Bitmap);

            PointF ptf = (PointF)m_owner.FromScreen(pt);
            float scaleX = bmp.Width / this.DisplayRectangle.Width;
            float scaleY = bmp.Height / this.DisplayRectangle.Height;
            int iX = (int)Math.Round(scaleX * (ptf.X - Location.X));
            int iY = (int)Math.Round(scaleY * (ptf.Y - Location.Y));

            if (iX >= 0 && iY >= 0 && iX < bmp.Width - 1 && iY < bmp.Height - 1)
                return bmp.GetPixel(iX, iY).A != 0;
            else return false;
        }

        /// <summary>
        /// Paints the image on the specified Graphics object in screen coordinates
        /// </summary>
        /// <param name="g">Graphics object to draw upon</param>
        /// <param name="rect">Rectangle to draw upon in screen coordinates</param>
        public void PaintPreview(Graphics g, Rectangle rect)
		{
			this.PaintPreview(g, PaintImage, rect);
		}

        /// <summary>
        /// Paints the image on the specified Graphics object in screen coordinates
        /// </summary>
        /// <param name="g">Graphics object to draw upon</param>
        /// <param name="img">Source image</param>
        /// <param name="rect">Rectangle to draw upon in screen coordinates</param>
		public void PaintPreview(Graphics g, Image img, Rectangle rect)
		{
            int shift = 2; 
            if (!rect.IsEmpty)
			{
				RectangleF r = new RectangleF(Left-rect.Left, Top-rect.Top, Width, Height);
                if (ShadowImage != null)
                {
                    Rectangle rx = new Rectangle((int)r.X - 1, (int)r.Y - 1, (int)r.Width + 1, (int)r.Height + 1);
                    rx = Rectangle.FromLTRB(rx.Left+shift, rx.Top + shift, rx.Right - shift, rx.Bottom + shift);
                    g.DrawImage(ShadowImage, rx);
                }
                if (img != null)
                    g.DrawImage(img, new Rectangle((int)r.X - 1, (int)r.Y - 1, (int)r.Width + 1, (int)r.Height + 1));


                if (HasMakeup)  //draw makeup elements
                {
                    for (int ix = 0; ix != m_layerInfo.Makeups.Count; ++ix)
                    {
                        Makeup l_makeup = m_layerInfo.Makeups.GetByIndex(ix) as Makeup;
                        
                        if (l_makeup.PaintImage != null && l_makeup.PaintImage.PixelFormat != PixelFormat.Undefined)
                        {
                            //calculate desired rect
                            float rz = this.BaseImage.Width / this.Width;
                            float rzy = this.BaseImage.Height / this.Height;

                            RectangleF drect = l_makeup.DisplayRectangle;
                            drect = RectangleF.FromLTRB(drect.Left / rz, drect.Top / rzy, drect.Right / rz, drect.Bottom / rzy);
                            drect.Offset(this.Location);

                            r = new RectangleF(drect.X - rect.Left, drect.Y - rect.Top, drect.Width, drect.Height);

                            g.DrawImage(l_makeup.PaintImage, r);
                        }

                    }
                }
			}
		}
        /// <summary>
        /// Raises OnLocationChanged event
        /// </summary>
        /// <param name="dxdy">Shift delta (Point)</param>
        protected void OnLocationChanged(PointF dxdy)
		{
            if (m_layerOwner != null)
            {
                WorkArea wa = (m_layerOwner as WorkArea);
                wa.OnObjectDisplayRectChanged(new ObjectDisplayRectChangedEventArgs(this, dxdy, Size, Size));
            }
		}

        /// <summary>
        /// Raises OnSizeChanged event
        /// </summary>
        /// <param name="oldSize">Old size (SizeF)</param>
        /// <param name="newSize">New size (SizeF)</param>
        protected void OnSizeChanged(SizeF oldSize, SizeF newSize)
		{
			if (m_layerOwner != null)
			{
				WorkArea wa = (m_layerOwner as WorkArea);
                if (IsCaptured == false)
                    wa.OnObjectDisplayRectChanged(new ObjectDisplayRectChangedEventArgs(this, PointF.Empty, oldSize, newSize));
				wa.OnLayerResized(new LayerEventArgs(this));				
			}
		}

        /// <summary>
        /// Paint current makeups to screen
        /// </summary>
        /// <param name="pe">The instance of PaintEventArgs</param>
        internal void DrawMakeup(PaintEventArgs pe)
        {
            if (HasMakeup == false) return;

            for (int ix = 0; ix != m_layerInfo.Makeups.Count; ++ix)
            {
                Makeup l_makeup = m_layerInfo.Makeups.GetByIndex(ix) as Makeup;
                DrawMakeupElement(pe, l_makeup.PaintImage, l_makeup.DisplayRectangle);
            }
        }

        /// <summary>
        /// Draws a makeup element scaled to the layer
        /// </summary>
        /// <param name="pe">The instance of PaintEventArgs</param>
        /// <param name="makeUpEl">Paint image of current makeup element</param>
        /// <param name="dispRectEl">DisplayRectangle makeup element</param>
        internal void DrawMakeupElement(PaintEventArgs pe, Image makeUpEl, RectangleF dispRectEl)
        {
            RectangleF rect = m_owner.ToScreen(DisplayRectangle);

            Rectangle renderArea = pe.ClipRectangle;
            if (renderArea.IsEmpty || makeUpEl == null ||
                !renderArea.IntersectsWith(Rectangle.Truncate(rect)) || makeUpEl.PixelFormat == PixelFormat.Undefined)
                return;

            //calculate shrink rate
            float rzx = this.BaseImage.Width / rect.Width;
            float rzy = this.BaseImage.Height / rect.Height;

            dispRectEl = RectangleF.FromLTRB(
                dispRectEl.Left / rzx, dispRectEl.Top / rzy,
                dispRectEl.Right / rzx, dispRectEl.Bottom / rzy);

            //offset rects to layer location
            PointF locE = m_owner.ToScreen(Location);
            dispRectEl.Offset(locE);

            RectangleF visRect = RectangleF.Intersect(renderArea, dispRectEl);
            if (pe.Graphics.IsVisible(visRect))
            {
                RectangleF picVisRect = visRect;
                picVisRect.Offset(-dispRectEl.X, -dispRectEl.Y);

                picVisRect = RectangleF.FromLTRB(picVisRect.Left * rzx, picVisRect.Top * rzy,
                    picVisRect.Right * rzx, picVisRect.Bottom * rzy);

                pe.Graphics.DrawImage(makeUpEl, visRect, picVisRect, GraphicsUnit.Pixel);
            }
        }

        /// <summary>
        /// Refresh the shadow for current layer
        /// </summary>
        public void RefreshShadow()
        {
            if (ShadowImage != null)
            {
                ShadowImage = BaseImage.Clone() as Bitmap;
                
                DrawHelper.GetShadowImage((Bitmap)ShadowImage, 100);
                
                Bitmap bmp2 = ShadowImage.Clone() as Bitmap ;
                
                BitmapFilter.RandomJitter(bmp2, 2);
                bool bret = true;
                for (int i = 0; i < 8; i++)
                    bret &= BitmapFilter.GaussianBlur( bmp2, 6);
                if (bret) ShadowImage = bmp2.Clone() as Image;

            }
        }
        /// <summary>
        /// Painting of current layer
        /// </summary>
        /// <param name="pe">The instance of PaintEventArgs</param>
        public void PaintSelf(PaintEventArgs pe)
		{
			RectangleF rect = m_owner.ToScreen(DisplayRectangle);
            int shift = 2;
			// Return if image is unavailable, as well as if it is invisible in the screen
            Rectangle renderArea = pe.ClipRectangle;
			if (pe.ClipRectangle.IsEmpty || PaintImage == null ||
				!renderArea.IntersectsWith(Rectangle.Truncate(rect)) || PaintImage.PixelFormat == PixelFormat.Undefined)
				return;

			// Clip the renderArea forcedly
			RectangleF cliprect = RectangleF.Intersect(renderArea, rect);
            RectangleF cliprect2 = RectangleF.FromLTRB(cliprect.Left + shift, cliprect.Top + shift, cliprect.Right - shift, cliprect.Bottom + shift);
			if (pe.Graphics.IsVisible(cliprect))
			{
                // Transform to real coords
				RectangleF rect1 = this.m_owner.FromScreen(cliprect);
                // Translate to the real image's origin
                rect1.Offset(-this.Location.X, -this.Location.Y);

				float rz = this.PaintImage.Width/rect.Width;
				float rzy = this.PaintImage.Height/rect.Height;

                rz*= (float)Parent.Zoom;
                rzy *= (float)Parent.Zoom;

                // Transform upwards to the PaintImage coords
				rect1 = RectangleF.FromLTRB(rect1.Left * rz, rect1.Top * rzy, rect1.Right * rz, rect1.Bottom * rzy);

                //shadow coloring
				if (ShadowImage != null && UsedShadow)
                {
                    pe.Graphics.DrawImage(ShadowImage, cliprect2, rect1,  GraphicsUnit.Pixel);
                }

				pe.Graphics.DrawImage(PaintImage, cliprect, rect1, GraphicsUnit.Pixel);
				if (Active && Parent.ActiveObjects.Length > 1)
				{
				using (Pen pn = new Pen (Color.Black ))
				{
				pn.DashStyle= DashStyle.Dash ;
				pe.Graphics.DrawRectangle (pn ,rect.Left,rect.Top,rect.Width-2 ,rect.Height-2 );
				}
				}
				// do draw makeups
				DrawMakeup(pe);

			}
		}

        /// <summary>
        ///     Get or set Active property of the layer
        /// </summary>
        public bool Active
		{
			get
			{
				if (m_layerInfo == null) return false;
				else return m_layerInfo.Active;
			}
			set
			{
                if (m_layerInfo != null && m_layerInfo.Active != value)
                {
                    m_layerInfo.Active = value;
                    m_owner.OnObjectActivityChanged(new WAObjectEventArgs(this));
                }
            }
        }

        /// <summary>
        /// Moves the image by dx and dy in screen coordinates; returns true if image was correctly moved
        /// </summary>
        /// <param name="dx">X coordinate delta</param>
        /// <param name="dy">Y_coordinate delta</param>
        /// <returns>True if image was correctly moved</returns>
		public bool Move(float dx, float dy)
		{
			if (DisplayRectangle.IsEmpty) return false;

			Location = new PointF(Location.X+dx, Location.Y+dy);
			return true;
		}

        /// <summary>
        ///     Get or set the flag for visibility the layer
        /// </summary>
		public bool Visible 
		{
            get { return m_bVisible; }
            set
            {
                if (m_bVisible != value)
                {
                    m_bVisible = value;
                    m_owner.OnObjectVisibilityChanged();
                }
            }
        }

        private void Makeups_MakeupChanged(object sender, EventArgs e)
        {

            if (this.Parent != null)
            Parent.SetModifiedFlag(true);
        }

        /// <summary>
        /// Get the layer position in the Z axis
        /// </summary>
        public int Priority
        {
            get { return LayerInfo.PartInfo.priority; }
            set { LayerInfo.PartInfo.priority = value; }
        }
	}
}
