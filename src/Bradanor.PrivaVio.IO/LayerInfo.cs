using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.ComponentModel;
using System.Collections;

namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Contains all visual information about object like color, makeup ,size, type e.t.c.
	/// </summary>
	[ Serializable(),
	 XmlRootAttribute("LayerInfo", Namespace = "", IsNullable = false)]	
	public class LayerInfo: System.IDisposable, ISerializable, ICloneable
	{
		//flags
		private const int LAYER_INFO_VERSION = 103; // current version
		[NonSerialized]private SerializationFlags eFlags;
		//public
		//!Active flag
		public bool Active;
		//!Lock Flag
		public bool Locked;
		//!FileName
		public string FileName = String.Empty;
		//!DirName contain directory.
		public string DirName = String.Empty;
		//!Changed Red color in palette
		public int ShiftRed;
		//!Changed Green color in palette
		public int ShiftGreen;
		//!Changed Blue color in palette
		public int ShiftBlue;
		//!Change Brightness
		public int Brightness;
		//!Change Contrast
		public int Contrast;
		//!Change Hue
		public int Hue;
		//!Change Saturation
		public int Saturation;
		//color of hair lines - grayscale presented by ARGB
		public System.Drawing.Color colorHairLines;
		//!Change Alpha
		public int Alpha;
		//!Contains Display Rectangle
		public System.Drawing.RectangleF DisplayRectangle;
		//!Object information
		public SPartInfo PartInfo;
		//!Place of InitialImage in Project Object (!not serialized !only pointer)
		public System.Drawing.Image InitialImage; 
		//!Contain saved Makeups
		public MakeupCollection Makeups = new MakeupCollection();
		//!Contains InitialImage with makeup
		[XmlElement("BaseImage", typeof(System.Drawing.Image), DataType="base64Binary")] 
		public System.Drawing.Image BaseImage;
		//!Changed Image
		[XmlElement("PaintImage", typeof(System.Drawing.Image), DataType="base64Binary")] 
		public System.Drawing.Image PaintImage;
		//!Shadow image
		[XmlElement("ShadowImage", typeof(System.Drawing.Image), DataType="base64Binary")]
		public System.Drawing.Image ShadowImage;
		//! Mask Image - contains areas where painting to allowed or forbidden - used by diffused/paint tools
		[XmlElement("MaskImage", typeof(System.Drawing.Image), DataType="base64Binary")]
		public System.Drawing.Image MaskImage;
		//!Duplicate PaintImage
		public System.Drawing.Image DuplicatePaintImage;
		//!for rotate
		public System.Drawing.Image DuplicateForRotate;
		//!Version
		public int  Version = 1;
        public LayerInfo()
		{
			FileName = String.Empty;
			PartInfo         = new SPartInfo(0);
			Makeups          = new MakeupCollection();
			InitialImage     = null;
			BaseImage        = null;
			PaintImage       = null;
			ShadowImage      = null;
			MaskImage        = null;
			DuplicatePaintImage = null;
			DuplicateForRotate  = null;
			DisplayRectangle = Rectangle.Empty;
			Active           = false;
			ShiftRed         = 0;
			ShiftGreen       =	0;
			ShiftBlue        =	0;
			Brightness       =	0;
			Contrast         =	100;
			colorHairLines   = Color.White;
			Hue              = 0;
			Saturation       = 0;
			Alpha						 =	255;
			Version          = LAYER_INFO_VERSION;
		}

		#region CustomSerialize
		#region CustomDeserialize

		public  void Dispose()
		{
			if (PaintImage != null && PaintImage.PixelFormat != PixelFormat.DontCare)
			{PaintImage.Dispose(); PaintImage=null;}
			if (InitialImage != null && InitialImage.PixelFormat != PixelFormat.DontCare)
			{InitialImage.Dispose(); InitialImage=null;}
			if (BaseImage != null && BaseImage.PixelFormat != PixelFormat.DontCare)
			{BaseImage.Dispose(); BaseImage=null;}
			if (MaskImage != null && MaskImage.PixelFormat != PixelFormat.DontCare)
			{MaskImage.Dispose(); MaskImage=null;}
			if (DuplicatePaintImage != null && DuplicatePaintImage.PixelFormat != PixelFormat.DontCare)
			{DuplicatePaintImage.Dispose(); DuplicatePaintImage=null;}
			if (DuplicateForRotate != null && DuplicateForRotate.PixelFormat != PixelFormat.DontCare)
			{DuplicateForRotate.Dispose(); DuplicateForRotate=null;}
			if (Makeups != null)
				Makeups.Dispose();
			// workaround for problem with image data on second and subsequent layer loading
			System.GC.Collect();
		}
		#endregion 

		public bool OldLoadFromProjectFile(FileStream fs)
		{
			try
			{ 
				if (!fs.CanRead)
					return false;
				// type and subtype
				BinaryReader binReader = new BinaryReader(fs);
				PartInfo.OldLoadFromStream(fs);
				binReader.ReadBoolean();
				int left, top, right, bottom;
				left = binReader.ReadInt32();
				top = binReader.ReadInt32();
				right = binReader.ReadInt32();
				bottom = binReader.ReadInt32();
				this.DisplayRectangle = RectangleF.FromLTRB(left,top,right,bottom);
				this.Active = binReader.ReadBoolean();
				ShiftRed = binReader.ReadInt32();
				ShiftGreen = binReader.ReadInt32();
				ShiftBlue = binReader.ReadInt32();
				Brightness = binReader.ReadInt32();
				Contrast = binReader.ReadInt32();
				Hue = binReader.ReadInt32();
				Saturation = binReader.ReadInt32();
				Alpha = binReader.ReadInt32();
				// images
				bool result = OldPrjFileLoadImage(fs, out InitialImage) &&
					OldPrjFileLoadImage(fs, out BaseImage) && 
					OldPrjFileLoadImage(fs, out PaintImage)
					;
				return result;
			}
			catch
			{
				fs.Close();
				return false;
			}
		} // public bool OldLoadFromProjectFile(FileStream fs)
		public bool OldPrjFileLoadImage( FileStream fs, out Image img)
		{
			img = null;
			try
			{ 
				if (!fs.CanRead)
					return false;
				BinaryReader binReader = new BinaryReader(fs);
				Int32 binByteCount =  binReader.ReadInt32();
				//Image image:
				//..jpg
				byte[] binImage ;
				if (binByteCount >0)
				{
					binImage = binReader.ReadBytes(binByteCount);
					
					img = HMFilePart.ConvertByteArrayToImage(binImage);
					if (img == null)
						return false;
					//alpha
					binByteCount =  binReader.ReadInt32();
					if (binByteCount >0)
					{
						binImage = binReader.ReadBytes(binByteCount);
						
						Image alpha = HMFilePart.ConvertByteArrayToImage(binImage);
						if (alpha == null)
							return false;
						//there were jpeges
						if (img.PixelFormat != PixelFormat.Format32bppArgb )
							img = HMFilePart.ChangeBpp(img, PixelFormat.Format32bppRgb);
						if (PartInfo.type == 0)
							return (true);
						alpha = HMFilePart.ChangeBpp(alpha, PixelFormat.Format32bppRgb);
						img = HMFilePart.ChangeBpp(img, PixelFormat.Format32bppArgb);
						if (alpha.Width != img.Width || alpha.Height != img.Height)
						{
							alpha.Dispose();
							return false;
						}
						Bitmap bmp =(Bitmap)img;
						BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, img.Width, img.Height),
							ImageLockMode.ReadWrite, img.PixelFormat);
						BitmapData alData = ((Bitmap)alpha).LockBits( new Rectangle(0, 0, alpha.Width, alpha.Height),
							ImageLockMode.ReadOnly, alpha.PixelFormat);
						IntPtr ptr = bmpData.Scan0;
						unsafe
								{
									int* imgp = (int*)ptr.ToPointer();
									int* alp  =  (int*)alData.Scan0.ToPointer();
									int stride = bmpData.Height * bmpData.Width;
									for (int i=0; i<stride; i++) {
										imgp[i] = (imgp[i] & 0xffffff) | (alp[i] << 24);
									}
								}
						((Bitmap)img).UnlockBits(bmpData);
						((Bitmap)alpha).UnlockBits(alData);
						alpha.Dispose();
						return (true);
					}
					return (true);
				}
				return (false);
			}
			catch (System.Exception)
			{
				return (false);
			}
		} // public bool OldPrjFileLoadImage( FileStream fs, out Image img)
		/// <summary>
		/// works with .jpg and 32bppArgb with alpha
		/// </summary>
		/// <param name="imageAttr">name of image attribute</param>
		/// <param name="alphaAttr">name of alpha attribute</param>
		/// <param name="image">image to serialize</param>
		protected void SerializeWithAlpha(SerializationInfo info, string imageAttr, string alphaAttr, System.Drawing.Image image)
		{
			Image imalpha = HMFilePart.GetAlphaImage(image);
			image = HMFilePart.ToJpegFromat(image, 85);
			info.AddValue(imageAttr, image, typeof(Image));
			info.AddValue(alphaAttr, imalpha, typeof(Image));
		}
		protected void SerializeWithAlpha(SerializationInfo info, string imageAttr, string alphaAttr, byte[] binImage)
		{
			byte[] alpha = HMFilePart.BinGetAlpha(binImage);
			binImage = HMFilePart.BinToJpegFromat(binImage, 85);
			info.AddValue(imageAttr, binImage);
			info.AddValue(alphaAttr, alpha);
		}
		protected bool FindValueFromInfo(SerializationInfo info, string valueName)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
				if (enumerator.Name == valueName)
					return true;
			return false;
		}
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Version", Version); 
			// Geometry
			info.AddValue("DisplayRectangle", this.DisplayRectangle); 
			// visual layer properties
			info.AddValue("Brightness", Brightness); 
			info.AddValue("Contrast", Contrast); 
			info.AddValue("ShiftAlpha", Alpha); 
			info.AddValue("ShiftRed", ShiftRed); 
			info.AddValue("ShiftGreen", ShiftGreen); 
			info.AddValue("ShiftBlue", ShiftBlue); 
			info.AddValue("ShiftSat", Saturation); 
			info.AddValue("ShiftHue", Hue); 
			// file informationg
			info.AddValue("PartInfo", PartInfo);
			info.AddValue("ColorHairLines", colorHairLines.ToArgb());
			// modified origin file name
			info.AddValue("StyleName", System.IO.Path.GetFileName(this.FileName));
			// stream should be in JPEG
			Stream sr = new MemoryStream();
			if (PaintImage != null && PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
			{
				PaintImage.Save(sr, System.Drawing.Imaging.ImageFormat.Jpeg);
				sr.Position = 0;
				this.PaintImage = Image.FromStream(sr);
				sr.Flush();
				if (BaseImage != null)
				{
					sr = new MemoryStream();
					BaseImage.Save(sr, System.Drawing.Imaging.ImageFormat.Jpeg);
					sr.Position = 0;
					this.BaseImage = Image.FromStream(sr);
				}
			}
			info.AddValue("PaintImage", PaintImage, typeof(Image));
			if (BaseImage != null)
				info.AddValue("BaseImage", BaseImage, typeof(Image));
			if (MaskImage != null)
				info.AddValue("MaskImage", MaskImage, typeof(Image));
			if (Version == 102)
				info.AddValue("InitialImage", InitialImage, typeof(Image));
			if (Makeups != null)
			{
				for (int i = 0; i < Makeups.Count; i ++)
					info.AddValue("Makeup" + i.ToString(), Makeups.GetByIndex(i), typeof(Makeup));
			}
		}
		// required for particular deserialization
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		protected LayerInfo(SerializationInfo info, StreamingContext context)
		{
			Version  = info.GetInt32("Version");
			// backward compatibility Rectangle vs RectangleF in layerPropertie
			try
			{
				this.DisplayRectangle = (RectangleF)info.GetValue("DisplayRectangle", typeof(RectangleF));
			}
			catch
			{
				this.DisplayRectangle = (RectangleF)((Rectangle)info.GetValue("DisplayRectangle", typeof(Rectangle)));
			}
			Contrast = 100;
			Alpha = 255;
			colorHairLines = Color.White;
			if (FindValueFromInfo(info, "Brightness"))
				Brightness = info.GetInt32("Brightness");
			if (FindValueFromInfo(info, "Contrast"))
				Contrast = info.GetInt32("Contrast");
			if (FindValueFromInfo(info, "ShiftAlpha"))
				Alpha = info.GetInt32("ShiftAlpha");
			if (FindValueFromInfo(info, "ShiftRed"))
				ShiftRed = info.GetInt32("ShiftRed");
			else if (FindValueFromInfo(info, "ShiftR"))
				ShiftRed = info.GetInt32("ShiftR");
			if (FindValueFromInfo(info, "ShiftGreen"))
				ShiftGreen = info.GetInt32("ShiftGreen");
			else if (FindValueFromInfo(info, "ShiftG"))
				ShiftGreen = info.GetInt32("ShiftG");
			if (FindValueFromInfo(info, "ShiftBlue"))
				ShiftBlue = info.GetInt32("ShiftBlue");
			else if (FindValueFromInfo(info, "ShiftB"))
				ShiftBlue = info.GetInt32("ShiftB");
			if (FindValueFromInfo(info, "ShiftSat"))
				Saturation = info.GetInt32("ShiftSat");
			if (FindValueFromInfo(info, "ShiftHue"))
				Hue = info.GetInt32("ShiftHue");
			if (FindValueFromInfo(info, "ColorHairLines"))
				colorHairLines = Color.FromArgb(info.GetInt32("ColorHairLines"));
			if (FindValueFromInfo(info, "StyleName"))
				FileName  = info.GetString("StyleName");
			PartInfo  = (SPartInfo)info.GetValue("PartInfo",  typeof(SPartInfo));
			Image baseImage = null;
			PaintImage  = (Image)info.GetValue("PaintImage", typeof(Image));
			if (FindValueFromInfo(info, "BaseImage"))
				BaseImage   = (Image)info.GetValue("BaseImage",  typeof(Image));
			else
				BaseImage   = PaintImage.Clone() as Image;
			if (PartInfo.subtype != null && FindValueFromInfo(info, "BaseAlphaImage"))
			{
				baseImage = (Image)info.GetValue("BaseAlphaImage",  typeof(Image));
				if (baseImage != null)
					BaseImage = HMFilePart.CombineAlpha(BaseImage, baseImage);
			}
			if (FindValueFromInfo(info, "MaskImage"))
				MaskImage   = (Image)info.GetValue("MaskImage",  typeof(Image));
			else
				MaskImage = null;
			if (PartInfo.subtype != null && FindValueFromInfo(info, "PaintAlphaImage"))
			{
				baseImage = (Image)info.GetValue("PaintAlphaImage",  typeof(Image));
				if (baseImage != null)
					PaintImage = HMFilePart.CombineAlpha(PaintImage, baseImage);
			}
			Makeups = new MakeupCollection();
			for (int i = 0; FindValueFromInfo(info, "Makeup" + i.ToString()); i ++)
			{
				Makeup m = (Makeup)info.GetValue("Makeup" + i.ToString(), typeof(Makeup));
				Makeups.Add(m, false);
			}
		}
		#endregion

		#region ICloneable Members

		public object Clone()
		{
			LayerInfo li = new LayerInfo();
			li.Active = Active;
			li.Brightness = Brightness;
			li.Contrast = Contrast;
			li.Hue = Hue;
			li.Saturation = Saturation;
			li.Alpha = Alpha;
			li.ShiftRed = ShiftRed;
			li.ShiftGreen = ShiftGreen;
			li.ShiftBlue = ShiftBlue;
			li.colorHairLines = colorHairLines;
			li.Version = Version;
			li.PartInfo = PartInfo;
			li.DisplayRectangle = this.DisplayRectangle;
			li.FileName = this.FileName;
 			if (ShadowImage != null && ShadowImage.PixelFormat != PixelFormat.DontCare)
				li.ShadowImage = ShadowImage.Clone() as Image;
			if (DuplicatePaintImage != null && DuplicatePaintImage.PixelFormat != PixelFormat.DontCare)
				li.DuplicatePaintImage = DuplicatePaintImage.Clone() as Image;
			if (DuplicateForRotate != null && DuplicateForRotate.PixelFormat != PixelFormat.DontCare)
				li.DuplicateForRotate = DuplicateForRotate.Clone() as Image;
			if (this.Makeups != null)
				li.Makeups = Makeups.Clone() as MakeupCollection;
			if (BaseImage != null && BaseImage.PixelFormat != PixelFormat.DontCare)
				li.BaseImage = (Image)BaseImage.Clone();
			if (PaintImage != null && PaintImage.PixelFormat != PixelFormat.DontCare)
				li.PaintImage = (Image)PaintImage.Clone();
			if (InitialImage != null && InitialImage.PixelFormat != PixelFormat.DontCare)
				li.InitialImage = (Image)InitialImage.Clone();
			if (MaskImage != null && MaskImage.PixelFormat != PixelFormat.DontCare)
				li.MaskImage = (Image)MaskImage.Clone();
			return (li);
		}

		#endregion

		#region Property
		[DefaultValue(SerializationFlags.Snapshot)]
		public SerializationFlags Flags
		{
			get {return (eFlags);}
			set {eFlags = value;}
		}
	}
	#endregion Property
	#region SPartInfoSurrogate
	/// <summary>
	/// SPartInfoSurrogate is used for cutting from model SPartInfo contours
	/// This memory using by large style library 
	/// Instead of using deserializetion to DataSet.DataTable.XmlNode.
	/// </summary>
	/// 
	[Serializable(), 
	 XmlRootAttribute("LayerPreviewInfo", Namespace = "", IsNullable = false)]	
	public class SPartInfoSurrogate : ISerializationSurrogate
	{
		#region Fields
		//!SPartInfo store cutted data
		public SPartInfo PartInfo = new SPartInfo(0);

		private bool m_bOnlyPreview = true;
		#endregion
		#region Constructor
		public SPartInfoSurrogate(){}
		public SPartInfoSurrogate(bool onlyPreview)
		{
			m_bOnlyPreview = onlyPreview;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Method not used 
		/// (SPartInfoSurrogate used only during deserialization)
		/// </summary>
		/// <param name="obj">object we are serilzing</param> 
		/// <param name="info">serialization information object</param>
		/// <param name="context">streaming context context</param>
		public void GetObjectData(Object obj, SerializationInfo info, StreamingContext context)
		{

		}

		/// <summary>
		/// Fill PartInfo if "obj" (object we are deserializing) is SPartInfo
		/// </summary>
		/// <seealso cref="SPartInfo"/>
		/// <param name="obj">object we are deserilzing</param>
		/// <param name="info">serialization information object</param>
		/// <param name="context">streaming context context</param>
		/// <param name="selector">this parameter not used</param>
		public Object SetObjectData(Object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			if (obj is SPartInfo)
			{
				PartInfo = new SPartInfo(0);
				PartInfo.type         = info.GetInt32("type");
				PartInfo.subtype      = (int [])info.GetValue("subtype", typeof(int []));
				PartInfo.reserved0    = info.GetInt32("reserved0");
				PartInfo.reserved1    = info.GetInt32("reserved1");
				PartInfo.reserved2    = info.GetInt32("reserved2");
					PartInfo.level_type   = info.GetInt32("level_type");
					PartInfo.level_y      = info.GetInt32("level_y");
				    PartInfo.level_x1     = info.GetInt32("level_x1");
					PartInfo.level_x2     = info.GetInt32("level_x2");
				switch (info.MemberCount)
				{
				case 9:
					PartInfo.Contours = new Hashtable();
					break;
				case 10: 
					PartInfo.Contours = (Hashtable)info.GetValue("Contours", typeof(Hashtable));
					break;
				case 11: 
					PartInfo.Contours = (Hashtable)info.GetValue("Contours", typeof(Hashtable));
					PartInfo.shadow = info.GetBoolean("shadow");
					break;
			  }
			}
			return (m_bOnlyPreview == false ? (object)PartInfo : obj);
		}
		#endregion
	}
	#endregion
	#region cursors
	/// <summary>
	/// Represents a collection of cursors. Cannot be inherited.
	/// </summary>
	public sealed class HMCursors : ILocalizable
	{
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="LoadCursorFromFileW", CharSet=System.Runtime.InteropServices.CharSet.Unicode)] 
		static extern IntPtr LoadCursorFromFile(string str); 
		private static System.Windows.Forms.Cursor Create(string filename) 
		{ 
			IntPtr cursorPtr; 
			Cursor cursor = null; 
			try 
			{ 
				cursorPtr = LoadCursorFromFile(filename); 
				if (!IntPtr.Zero.Equals(cursorPtr)) 
					cursor = new Cursor(cursorPtr); 
				else 
					throw new System.ApplicationException("Could not create cursor from file " + filename); 
			} 
			catch (Exception) {} 

			return cursor; 
		} 

		internal Cursor LoadCursor(Localizer localizer, string imgFolder, XmlNodes node, Cursor defaultCursor)
		{
			try{
				object loc2 = localizer.GetAttribute(node, XmlAttributes.Location);
				if ( (imgFolder == null) || (loc2 == null) || !File.Exists(Path.Combine(imgFolder, loc2.ToString())) )
					return defaultCursor;
				else
					return HMCursors.Create( Path.Combine(imgFolder, loc2.ToString()) );
			}
			catch(Exception)
			{return defaultCursor;}
		}

		internal Cursor LoadCursor(Localizer localizer, string imgFolder, XmlNodes node, string defaultResourceName)
		{
			try{
				object loc2 = localizer.GetAttribute(node, XmlAttributes.Location);
				if ( (imgFolder == null) || (loc2 == null) || !File.Exists(Path.Combine(imgFolder, loc2.ToString())) )
					return new Cursor(this.GetType(), defaultResourceName);
				else
					return HMCursors.Create( Path.Combine(imgFolder, loc2.ToString()) );
			}
			catch(Exception)
			{return new Cursor(this.GetType(), defaultResourceName);}
		}

		// cursors from binary files
		private static Cursor m_ContourHandGrip = null;
		private static Cursor m_ContourHandUp = null;
		private static Cursor m_PreviewHandFlat = null;
		private static Cursor m_PreviewHandGrab = null;
		private static Cursor m_Brush = null;
		private static Cursor m_Cleaner = null;
		private static Cursor m_Colorizer = null;
		private static Cursor m_Comb = null;
		private static Cursor m_Diffuse = null;
		private static Cursor m_Dropper = null;
		private static Cursor m_Fill = null;
		private static Cursor m_FreeFormer = null;
		private static Cursor m_Scissor = null;
		private static Cursor m_Shine = null;
		private static Cursor m_Zoom = null;
		private static Cursor m_CrossCursor = null;

		// Windows Forms Cursors
		static private Cursor m_SizeNWSECursor = System.Windows.Forms.Cursors.SizeNWSE;
		static private Cursor m_SizeNSCursor = System.Windows.Forms.Cursors.SizeNS; 
		static private Cursor m_SizeNESWCursor = System.Windows.Forms.Cursors.SizeNESW; 
		static private Cursor m_SizeWECursor = System.Windows.Forms.Cursors.SizeWE;
		static private Cursor m_SizeAllCursor = System.Windows.Forms.Cursors.SizeAll;
		static private Cursor m_DefaultCursor = System.Windows.Forms.Cursors.Default;
		static private Cursor m_HandCursor = System.Windows.Forms.Cursors.Hand; 
		static private Cursor m_WaitCursor = System.Windows.Forms.Cursors.WaitCursor; 

		//Returns the  white cross Cursor object.
		public static Cursor CrossCursor{get{return m_CrossCursor;}} 
		//Returns the wait Cursor object.
		public static Cursor WaitCursor{ get{return m_WaitCursor;} } 
		// Returns the default Cursor object.
		public static Cursor DefaultCursor{ get{return m_DefaultCursor;} } 
		// Returns the Cursor representing the hand shape. 
		public static Cursor HandCursor{ get{return m_HandCursor;} } 
		// Returns the Cursor shape for resizing a window diagonally to the lower right. 
		public static Cursor SizeNWSECursor{ get{return m_SizeNWSECursor;} }
		// Returns the Cursor shape for resizing a window vertically.
		public static Cursor SizeNSCursor{ get{return m_SizeNSCursor;} }
		// Returns the Cursor shape for resizing a window diagonally to the lower left.
		public static Cursor SizeNESWCursor{ get{return m_SizeNESWCursor;} }
		// Returns the Cursor shape for resizing a window horizontally.
		public static Cursor SizeWECursor{ get{return m_SizeWECursor;} }
		// Returns the resizing Cursor shape for resizing an object in four directions. 
		public static Cursor SizeAllCursor{ get{return m_SizeAllCursor;} }
		//***** for contour tool ***** 
		//Returns the Cursor representing the Contour Hand Grip shape. 
		public static Cursor ContourHandGrip{ get{return m_ContourHandGrip;} } 
		// Returns the Cursor representing the Contour Hand shape. 
		public static Cursor ContourHandUp{ get{return m_ContourHandUp;} } 

		//***** for previewer tool ***** 
		// Returns the Cursor representing the Previewer Hand Flat shape. 
		public static Cursor PreviewHandFlat{ get{return m_PreviewHandFlat;} } 
		// Returns the Cursor representing the Previewer Hand Grab shape. 
		public static Cursor PreviewHandGrab{ get{return m_PreviewHandGrab;} } 
		// Returns the Cursor representing the Brush shape.
		public static Cursor Brush{ get{return m_Brush;} } 
		// Returns the Cursor representing the Cleaner shape.
		public static Cursor Cleaner{ get{return m_Cleaner;} } 
		// Returns the Cursor representing the Colorizer shape.
		public static Cursor Colorizer{ get{return m_Colorizer;} } 
		// Returns the Cursor representing the Comb shape.
		public static Cursor Comb{ get{return m_Comb;} } 
		// Returns the Cursor representing the Diffuse shape. 
		public static Cursor Diffuse{ get{return m_Diffuse;} } 
		// Returns the Cursor representing the Dropper shape.
		public static Cursor Dropper{ get{return m_Dropper;} } 
		// Returns the Cursor representing the Fill shape.
		public static Cursor Fill{ get{return m_Fill;} } 
		// Returns the Cursor representing the FreeFormer shape.
		public static Cursor FreeFormer{ get{return m_FreeFormer;} } 
		// Returns the Cursor representing the Scissor shape. 
		public static Cursor Scissor{ get{return m_Scissor;} }
		// Returns the Cursor representing the Shine shape.
		public static Cursor Shine{ get{return m_Shine;} }
		// Returns the Cursor representing the Zoom shape.
		public static Cursor Zoom{ get{return m_Zoom;} } 
		#region class constructor
		public HMCursors()
		{
		}
		#endregion
		#region ILocalizable Members
		public void Localize(Localizer localizer)
		{
			if (localizer == null) return;
			string imgFolder = (string)localizer.GetAttribute(XmlNodes.Images, XmlAttributes.Location);
			if ( (imgFolder == null) || (imgFolder.Trim() == string.Empty) ) return;
			imgFolder = Path.Combine(Preferencer.CurrentDir, imgFolder);

			m_ContourHandGrip = this.LoadCursor(localizer, imgFolder, XmlNodes.ContourHandGripCursor, "hand_grip.cur");
			m_ContourHandUp = this.LoadCursor(localizer, imgFolder, XmlNodes.ContourHandUpCursor, "hand_up.cur");
			m_PreviewHandFlat =	this.LoadCursor(localizer, imgFolder, XmlNodes.PreviewHandFlatCursor, "handflat.cur"); 
			m_PreviewHandGrab = this.LoadCursor(localizer, imgFolder, XmlNodes.PreviewHandGrabCursor, "handgrab.cur"); 
			m_Brush = this.LoadCursor(localizer, imgFolder, XmlNodes.BrushCursor, "brush.cur");
			m_Cleaner = this.LoadCursor(localizer, imgFolder, XmlNodes.CleanerCursor, "Cleaner.cur"); 
			m_Colorizer = this.LoadCursor(localizer, imgFolder, XmlNodes.ColorizerCursor, "Colorizer.cur");
			m_Comb = this.LoadCursor(localizer, imgFolder, XmlNodes.CombCursor, "comb.cur");
			m_Diffuse = this.LoadCursor(localizer, imgFolder, XmlNodes.DiffuseCursor, "diffuse.cur");
			m_Dropper = this.LoadCursor(localizer, imgFolder, XmlNodes.DropperCursor, "dropper.cur");
			m_Fill = this.LoadCursor(localizer, imgFolder, XmlNodes.FillCursor, "fill.cur");
			m_FreeFormer = this.LoadCursor(localizer, imgFolder, XmlNodes.FreeFormerCursor, "FreeFormer.cur");
			m_Scissor = this.LoadCursor(localizer, imgFolder, XmlNodes.ScissorCursor, "scissors.cur"); 
			m_Shine = this.LoadCursor(localizer, imgFolder, XmlNodes.ShineCursor, "shine.cur");
			m_Zoom = this.LoadCursor(localizer, imgFolder, XmlNodes.ZoomCursor, "zoom.cur");
			m_CrossCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.CrossCursor, "LipsSelect.cur");

			// Windows Forms Cursors
			m_SizeAllCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.SizeAllCursor, System.Windows.Forms.Cursors.SizeAll);
			m_SizeNWSECursor = this.LoadCursor(localizer, imgFolder, XmlNodes.SizeNWSECursor, System.Windows.Forms.Cursors.SizeNWSE);
			m_SizeNSCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.SizeNSCursor, System.Windows.Forms.Cursors.SizeNS);
			m_SizeNESWCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.SizeNESWCursor, System.Windows.Forms.Cursors.SizeNESW);
			m_SizeWECursor = this.LoadCursor(localizer, imgFolder, XmlNodes.SizeWECursor, System.Windows.Forms.Cursors.SizeWE);
			m_HandCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.HandCursor, System.Windows.Forms.Cursors.Hand);
			m_WaitCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.WaitCursor, System.Windows.Forms.Cursors.WaitCursor);
			m_DefaultCursor = this.LoadCursor(localizer, imgFolder, XmlNodes.DefaultCursor, DefaultCursor);
		}
		#endregion
	}//public sealed class HMCursors
	#endregion
}
