/*
 * Holds numeric codes for user traits as static ints shared by the whole program. Their built-in
 * values are 1 through 26, plus 100 and 101. Localize overwrites nine of them, the form, hair
 * type, color and sunburn codes, with the ID attributes of the matching elements in a localizer's
 * document.
 */
using System;

namespace Bradanor.PrivaVio.IO
{
	public sealed class UserParameter : ILocalizable
	{
		public static int Face_form				= 1;	public static int Skin_quality	 		= 2;
		public static int Eyes_form				= 3;	public static int Lips_form		 		= 4;
		public static int Hair_length			= 5;	public static int Hair_length_changeability	= 6;
		public static int Hair_type				= 7;	public static int Hair_quality			= 8;
		public static int Glasses_present		= 9;	public static int Other_features		= 10;
		public static int Figure				= 11;	public static int Skin_color			= 12;
		public static int Eyes_color			= 13;	public static int Hair_color			= 14;
		public static int Lips_color			= 15;	public static int Freckles				= 16;
		public static int Sunburn_type			= 17;	public static int Hair_color_changeability	= 18;
		public static int Hair_subtype			= 19;  public static int Fringe				= 20;
		public static int Hair_height			= 21;  public static int Accessory_size			= 22;
		public static int Accessory_thickness	= 23;  public static int Accessory_type			= 24;
		public static int Gender				= 25;  public static int Eyelash_location		= 26;
		// Parameters, that change location in Form Collection
		public static int Color_type			= 100;
		public static int User_name				= 101;

	    #region ILocalizable Members

	    public void Localize(Localizer localizer)
	    {
            // -  Form Collection
		    try
		    {
			    // GetID returns -1 for a missing or non-integer ID, so an absent element sets the
			    // code to -1 rather than keeping its default. Because the fields are static,
			    // calling Localize on any instance changes them everywhere. A null localizer
			    // throws on this first call, and the exception is swallowed with every code
			    // unchanged.
			    Face_form					=   localizer.GetID(XmlNodes.Face_form);
			    Lips_form					=   localizer.GetID(XmlNodes.Lips_form);
                Eyes_form                   =   localizer.GetID(XmlNodes.Eyes_form);

			    Hair_type					=   localizer.GetID(XmlNodes.Hair_type);
			    Skin_color					=   localizer.GetID(XmlNodes.Skin_color);
			    Hair_color					=   localizer.GetID(XmlNodes.Hair_color);
			    Eyes_color					=   localizer.GetID(XmlNodes.Eyes_color);
			    Lips_color					=   localizer.GetID(XmlNodes.Lips_color);

			    Sunburn_type				=   localizer.GetID(XmlNodes.Sunburn_type);
		    }
		    catch(Exception ex)
		    {
		    }
	    }

	    #endregion
	}
}
