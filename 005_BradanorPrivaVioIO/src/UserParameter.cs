using System;

namespace Bradanor.PrivaVio.IO
{
	public sealed class UserParameter : ILocalizable
	{
		/// <summary>
		/// These default ids can be replaced by Localize with the ids from the UI-description file.
		/// </summary>
		public static int Face_form				= (int)1;	public static int Skin_quality	 		= (int)2;
		public static int Eyes_form				= (int)3;	public static int Lips_form		 		= (int)4;
		public static int Hair_length			= (int)5;	public static int Hair_length_changeability	= (int)6;
		public static int Hair_type				= (int)7;	public static int Hair_quality			= (int)8;
		public static int Glasses_present		= (int)9;	public static int Other_features		= (int)10;
		public static int Figure				= (int)11;	public static int Skin_color			= (int)12;
		public static int Eyes_color			= (int)13;	public static int Hair_color			= (int)14;
		public static int Lips_color			= (int)15;	public static int Freckles				= (int)16;
		public static int Sunburn_type			= (int)17;	public static int Hair_color_changeability	= (int)18;
		public static int Hair_subtype			= (int)19;  public static int Fringe				= (int)20;
		public static int Hair_height			= (int)21;  public static int Accessory_size			= (int)22;
		public static int Accessory_thickness	= (int)23;  public static int Accessory_type			= (int)24;
		public static int Gender				= (int)25;  public static int Eyelash_location		= (int)26;
		// Parameters, that change location in Form Collection
		public static int Color_type			= (int)100;
		public static int User_name				= (int)101;

	    #region ILocalizable Members

	    public void Localize(Localizer localizer)
	    {
            // -  Form Collection
		    try
		    {
			    // The fields are static, so localizing any one instance changes the ids for every
			    // caller. A missing node sets its id to -1.
			    Face_form					=   localizer.GetID(XmlNodes.Face_form);
			    Lips_form					=   localizer.GetID(XmlNodes.Lips_form);
                Eyes_form                   =   localizer.GetID(XmlNodes.Eyes_form);

			    Hair_type					=   localizer.GetID(XmlNodes.Hair_type);
			    Skin_color					=   localizer.GetID(XmlNodes.Skin_color);
			    Hair_color					=   localizer.GetID(XmlNodes.Hair_color);
			    Eyes_color					=   localizer.GetID(XmlNodes.Eyes_color);
			    Lips_color					=   localizer.GetID(XmlNodes.Lips_color);

			    // If one GetID call throws, the remaining ids keep their earlier values.
			    Sunburn_type				=   localizer.GetID(XmlNodes.Sunburn_type);
		    }
		    catch(Exception ex)
		    {
		    }
	    }

	    #endregion
	}
}
