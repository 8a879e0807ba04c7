/*
 * Describes one part of a composed image and reads two fixed-layout file headers from a binary
 * stream. SHMFPHeader100.LoadFromStream reads a five-character title, a version and four image
 * type/offset integers, then passes the same stream to SPartInfo.OldLoadFromStream. That method
 * keeps reading from the current position: a type, eight subtypes, four level values and three
 * reserved values. SHMFPHeader101 reads one more integer from wherever the stream stands. Every
 * loader returns false on a null or unreadable stream or on any read exception, and fields read
 * before the failure stay overwritten.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
namespace Bradanor.PrivaVio.IO
{
	
	[Serializable, XmlRoot("SPartInfo", Namespace="", IsNullable=false)]
	public struct SPartInfo
	{
		/// <summary>
		/// Sets the length of subtype, the number of subtype values read from the stream and the
		/// number set to -1 in the constructor.
		/// </summary>
		private const int PI_SUBTYPE_COUNT = 8;
		
		
		public int type;
		public int[] subtype;
		public static Bradanor.PrivaVio.IO.SPartInfo Empty = new Bradanor.PrivaVio.IO.SPartInfo(0);
		[NonSerialized]
		public bool user_part;
		/// <summary>
		/// Not filled by any loader here. The int constructor creates it empty, and FromType leaves
		/// it null.
		/// </summary>
		public Hashtable Contours;
		/// <summary>
		/// Compared with BindingType values by the Is…Binding properties.
		/// </summary>
		public int level_type;
		public int level_y;
		public int level_x1;
		public int level_x2;
		public int reserved0;
		/// <summary>
		/// Holds bit flags: bit 0 (value 1) is read by IsPaired and bit 1 (value 2) by
		/// IsReplaceable.
		/// </summary>
		public int reserved1;
		public int reserved2;
		public bool shadow;
		[NonSerialized]
		public int priority;
		#region Methods
		/// <summary>
		/// Starts from default values through this(), then marks all eight subtypes as -1 (unset)
		/// and sets priority to 10. Empty is built with epiType 0.
		/// </summary>
		public SPartInfo(int epiType) : this()
		{
			this.type = epiType;
			this.subtype = new int[PI_SUBTYPE_COUNT];
			int i;
			for (i = 0; (i < PI_SUBTYPE_COUNT); i = (i + 1))
			{
				this.subtype[i] = -1;
			}
			this.Contours = new Hashtable();
			this.level_type = 0;
			this.level_y = 0;
			this.level_x1 = 0;
			this.level_x2 = 0;
			this.reserved0 = 0;
			this.reserved1 = 0;
			this.reserved2 = 0;
			this.priority = 10;
			this.shadow = false;
			this.user_part = false;
		}
		
		/// <summary>
		/// subtype must already hold eight elements, for example from the int constructor or
		/// FromType. On a default struct, subtype is null, so the first subtype write throws and
		/// the method returns false. The read order here is the on-disk field order.
		/// </summary>
		public bool OldLoadFromStream(FileStream fs)
		{
			if (((fs == null) 
						|| (fs.CanRead == false)))
			{
				return false;
			}
			try
			{
				// The reader is not disposed, so fs stays open and positioned for whatever the
				// caller reads next.
				BinaryReader r = new BinaryReader(fs);
				this.type = r.ReadInt32();
				int i;
				for (i = 0; (i < PI_SUBTYPE_COUNT); i = (i + 1))
				{
					this.subtype[i] = r.ReadInt32();
				}
				this.level_type = r.ReadInt32();
				this.level_y = r.ReadInt32();
				this.level_x1 = r.ReadInt32();
				this.level_x2 = r.ReadInt32();
				this.reserved0 = r.ReadInt32();
				this.reserved1 = r.ReadInt32();
				this.reserved2 = r.ReadInt32();
				// Parts read from a file are never marked as user parts.
				this.user_part = false;
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Maps the type to a localized display name and returns an empty string when no localizer
		/// is given. Types not listed fall through to Undefined.
		/// </summary>
		public string ToString(Localizer localizer)
		{
			if (localizer == null)
			{
				return string.Empty;
			}
			switch ((( Bradanor.PrivaVio.IO.EpiTypes )(this.type)))
			{
				case Bradanor.PrivaVio.IO.EpiTypes.PitHair:
				// Only hair looks at a subtype, and only the first one. PitMale and any other
				// value, including the -1 set by the constructor, give the male hair name.
				switch ((( Bradanor.PrivaVio.IO.EpiSubtypes )(this.subtype[0])))
				{
					case Bradanor.PrivaVio.IO.EpiSubtypes.PitFemale:
					return localizer.GetString(XmlNodes.HairFemale);
					case Bradanor.PrivaVio.IO.EpiSubtypes.PitChildren:
					return localizer.GetString(XmlNodes.HairChild);
					case Bradanor.PrivaVio.IO.EpiSubtypes.PitMale:
					default:
					return localizer.GetString(XmlNodes.HairMale);
				}
				case Bradanor.PrivaVio.IO.EpiTypes.PitBeard:
				return localizer.GetString(XmlNodes.Beard);
				case Bradanor.PrivaVio.IO.EpiTypes.PitAccess:
				return localizer.GetString(XmlNodes.Access);
				case Bradanor.PrivaVio.IO.EpiTypes.PitNecklace:
				return localizer.GetString(XmlNodes.Necklace);
				case Bradanor.PrivaVio.IO.EpiTypes.PitEyelash:
				return localizer.GetString(XmlNodes.Eyelash);
				case Bradanor.PrivaVio.IO.EpiTypes.PitEarRing:
				return localizer.GetString(XmlNodes.EarRing);
				case Bradanor.PrivaVio.IO.EpiTypes.PitEyebrow:
				return localizer.GetString(XmlNodes.Eyebrow);
				case Bradanor.PrivaVio.IO.EpiTypes.PitEeyeshade:
				return localizer.GetString(XmlNodes.Eyeshade);
				case Bradanor.PrivaVio.IO.EpiTypes.PitGlasses:
				return localizer.GetString(XmlNodes.Glasses);
				case Bradanor.PrivaVio.IO.EpiTypes.PitHat:
				return localizer.GetString(XmlNodes.Hat);
				case Bradanor.PrivaVio.IO.EpiTypes.PitLens:
				return localizer.GetString(XmlNodes.Lens);
				case Bradanor.PrivaVio.IO.EpiTypes.PitLips:
				return localizer.GetString(XmlNodes.Lips);
				case Bradanor.PrivaVio.IO.EpiTypes.PitRouge:
				return localizer.GetString(XmlNodes.Rouge);
				case Bradanor.PrivaVio.IO.EpiTypes.PitStyle:
				return localizer.GetString(XmlNodes.Style);
			}
			return localizer.GetString(XmlNodes.Undefined);
		}
		#endregion
		#region Static functions
		/// <summary>
		/// Unlike the int constructor, this uses the default constructor, so subtypes are 0 instead
		/// of -1, Contours is null and priority is 0.
		/// </summary>
		public static Bradanor.PrivaVio.IO.SPartInfo FromType(int type)
		{
			Bradanor.PrivaVio.IO.SPartInfo val = new Bradanor.PrivaVio.IO.SPartInfo();
			val.type = type;
			val.subtype = new int[PI_SUBTYPE_COUNT];
			return val;
		}
		
		public static bool IsUndefined(Bradanor.PrivaVio.IO.SPartInfo info)
		{
			return (info.type == (int)EpiTypes.PitUndefined);
		}
		
		public bool IsUndefined()
		{
			return (this.type == (int)EpiTypes.PitUndefined);
		}
		
		public static bool IsHair(Bradanor.PrivaVio.IO.SPartInfo info)
		{
			return (info.type == (int)EpiTypes.PitHair);
		}
		
		public bool IsHair()
		{
			return (this.type == (int)EpiTypes.PitHair);
		}
		
		public bool IsBeard()
		{
			return (this.type == (int)EpiTypes.PitBeard);
		}
		
		public bool IsLens()
		{
			return (this.type == (int)EpiTypes.PitLens);
		}
		
		public static bool IsBeard(Bradanor.PrivaVio.IO.SPartInfo info)
		{
			return (info.type == (int)EpiTypes.PitBeard);
		}
		
		public bool IsAccessor()
		{
			return (this.type == (int)EpiTypes.PitAccess);
		}
		
		public bool IsNecklace()
		{
			return (this.type == (int)EpiTypes.PitNecklace);
		}
		
		public bool IsHat()
		{
			return (this.type == (int)EpiTypes.PitHat);
		}
		
		public bool IsStyle()
		{
			return (this.type == (int)EpiTypes.PitStyle);
		}
		
		public bool IsGlasses()
		{
			return (this.type == (int)EpiTypes.PitGlasses);
		}
		
		public static bool IsEarRing(Bradanor.PrivaVio.IO.SPartInfo info)
		{
			return (info.type == (int)EpiTypes.PitEarRing);
		}
		
		public bool IsEarRing()
		{
			return (this.type == (int)EpiTypes.PitEarRing);
		}
		
		public static bool IsEeyeshade(Bradanor.PrivaVio.IO.SPartInfo info)
		{
			return (info.type == (int)EpiTypes.PitEeyeshade);
		}
		
		public bool IsEeyeshade()
		{
			return (this.type == (int)EpiTypes.PitEeyeshade);
		}
		
		public bool IsGeneralBinding
		{
			get
				{
					return (this.level_type == (int)BindingType.General);
				}
		}
		
		public bool IsLensBinding
		{
			get
				{
					return (this.level_type == (int)BindingType.Lens);
				}
		}
		
		public bool IsLipsBinding
		{
			get
				{
					return (this.level_type == (int)BindingType.Lips);
				}
		}
		
		public bool IsEyesBinding
		{
			get
				{
					return (this.level_type == (int)BindingType.Eyes);
				}
		}
		
		/// <summary>
		/// Example: reserved1 = 3 makes both IsReplaceable and IsPaired true, and reserved1 = 2
		/// makes only IsReplaceable true.
		/// </summary>
		public bool IsReplaceable
		{
			get
				{
					return ((this.reserved1 & 2) == 2);
				}
		}
		
		public bool IsPaired
		{
			get
				{
					return ((this.reserved1 & 1) == 1);
				}
		}
		#endregion
	}
	
	[StructLayout(LayoutKind.Sequential)]
	public struct SHMFPHeader100
	{
		private const string HM_FILE_PART_TITLE = "HMFP\0";
		
		/// <summary>
		/// Marshals as a fixed, inline array of five chars so the sequential layout has a known
		/// size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
		public char[] szTitle;
		
		public int nVersion;
		
		public int nRGBImageType;
		
		public int nRGBImageOffset;
		
		public int nAImageType;
		
		public int nAImageOffset;
		
		
		public Bradanor.PrivaVio.IO.SPartInfo part_info;
		#region Methods
		
		/// <summary>
		/// Example: val = 0 gives nVersion 100 and all image types and offsets 0. szTitle is
		/// allocated with five '\0' characters and is not filled with the title text.
		/// </summary>
		public SHMFPHeader100(int val)
		{
			this.szTitle = new char[("HMFP\0".Length)];
			this.nVersion = (val + 100);
			this.nRGBImageType = val;
			this.nAImageOffset = val;
			this.nAImageType = val;
			this.nRGBImageOffset = val;
			this.part_info = new SPartInfo(0);
		}
		
		public bool LoadFromStream(FileStream fs)
		{
			if (((fs == null) 
						|| (fs.CanRead == false)))
			{
				return false;
			}
			try
			{
				BinaryReader r = new BinaryReader(fs);
				// Reads five characters using BinaryReader's default UTF-8 decoding, so the number
				// of bytes consumed depends on the content.
				this.szTitle = r.ReadChars("HMFP\0".Length);
				this.nVersion = r.ReadInt32();
				this.nRGBImageType = r.ReadInt32();
				this.nRGBImageOffset = r.ReadInt32();
				this.nAImageType = r.ReadInt32();
				this.nAImageOffset = r.ReadInt32();
				// part_info is a field of this struct, so the call fills it in place. Its result
				// becomes the header's result.
				return this.part_info.OldLoadFromStream(fs);
			}
			catch
			{
				return false;
			}
		}
		#endregion
	}
	
	[StructLayout(LayoutKind.Sequential)]
	public struct SHMFPHeader101
	{
		
		public int nAdditionalImagesOffset;
		#region Methods
		
		public SHMFPHeader101(int val)
		{
			this.nAdditionalImagesOffset = val;
		}
		
		/// <summary>
		/// Reads a single integer at the stream's current position. The caller decides where this
		/// header sits relative to the other reads.
		/// </summary>
		public bool LoadFromStream(FileStream fs)
		{
			if (((fs == null) 
						|| (fs.CanRead == false)))
			{
				return false;
			}
			try
			{
				BinaryReader r = new BinaryReader(fs);
				this.nAdditionalImagesOffset = r.ReadInt32();
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion
	}
}
