using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections;


namespace Bradanor.PrivaVio.IO
{
    /// <summary>
    /// Very simple version of makeup class for dataBase operations
    /// </summary>


    [Serializable]
    [XmlRootAttribute("Makeup", Namespace = "", IsNullable = false)]
    public class Makeup : IDisposable, ICloneable
    {
        /// <summary>
        /// Image representing of the makeup layer
        /// </summary>
        public Image PaintImage = null;

        /// <summary>
        /// Specifies the makeup's variant
        /// </summary>
        public ElementType Element = ElementType.Undefined;

        /// <summary>
        /// The database parameters model ID
        /// </summary>
        internal Int32 Id;

        /// <summary>
        /// Returns of sets parameter with specified name
        /// </summary>
        /// <param name="paramName">Parameter with the specified name</param>
        /// <returns>Parameter with the specified name</returns>
        public Int32 this[String paramName]
        {
            // A null Values or a missing key returns 0, so an absent parameter reads the same as
            // one set to 0.
            get
            {
                if (Values != null)
                    if (Values.Contains(paramName))
                        return Convert.ToInt32(Values[paramName]);

                return 0;
            }

            // Values is public and may be null, so the setter recreates it.
            set
            {
                if (Values == null)
                    Values = new Hashtable();

                if (Values.Contains(paramName))
                    Values[paramName] = value;
                else
                    Values.Add(paramName, value);
            }
        }

        /// <summary>
        /// Image display rectange in PrivaVio recommended mode
        /// </summary>
        public RectangleF DisplayRectangle = RectangleF.Empty;

        /// <summary>
        /// Dictionary of the makeup's parameters
        /// </summary>
        public Hashtable Values = new Hashtable();

        /// <summary>
        /// Determines is the makeup can be edited
        /// </summary>
        public bool IsEditable = true;


        public Makeup() { }

        public Makeup(ElementType el, Image paintImage, RectangleF drc)
        {
            PaintImage = paintImage;
            DisplayRectangle = drc;
            Element = el;
        }

        /// <summary>
        /// Convert element type into database ID
        /// </summary>
        /// <param name="el">Element type</param>
        /// <returns>Database ID</returns>
        public static int ToDB(Makeup.ElementType el)
        {
            // Left and right variants share one ID, so the side cannot be recovered from the
            // database value. Background and unknown values map to 0, as Undefined does.
            switch (el)
            {
                case ElementType.Undefined: return 0;
                case ElementType.SkinMakeup: return 1;
                case ElementType.LeftRouge: case ElementType.RightRouge: return 2;
                case ElementType.Lips: return 3;
                case ElementType.LipsOutline: return 4;
                case ElementType.LeftEyebrow: case ElementType.RightEyebrow: return 5;
                case ElementType.LeftEyeshade: case ElementType.RightEyeshade: return 6;
                case ElementType.LeftEyeline: case ElementType.RightEyeline: return 7;
                case ElementType.LeftEyelash: case ElementType.RightEyelash: return 8;
                case ElementType.Colorizer: return 9;
                default: return 0;
            }
        }

        /// <summary>
        /// Standart IDisposable routine
        /// </summary>
        public void Dispose()
        {
            // PaintImage is set to null after disposing, so a second call does nothing. Values and
            // Element are kept.
            if (PaintImage != null)
            {
                PaintImage.Dispose();
                PaintImage = null;
            }

            DisplayRectangle = RectangleF.Empty;
        }

        /// <summary>
        /// Standart routine
        /// </summary>
        /// <returns>Copy of itself</returns>
        public object Clone()
        {
            // Id is not copied, so the clone has Id 0.
            Makeup mkp = new Makeup();
            mkp.DisplayRectangle = DisplayRectangle;

            // The image is cloned only when its pixel format is not DontCare. Otherwise the copy's
            // PaintImage stays null.
            if (PaintImage != null)
                if (PaintImage.PixelFormat != System.Drawing.Imaging.PixelFormat.DontCare)
                    mkp.PaintImage = PaintImage.Clone() as Image;

            if (Values != null)
                mkp.Values = Values.Clone() as Hashtable;

            mkp.IsEditable = IsEditable;
            mkp.Element = Element;

            return mkp;
        }

        /// <summary>
        /// Makeup element variants
        /// </summary>
        public enum ElementType : int
        {
            /// <summary>
            /// These numbers differ from the database IDs. Use ToDB when storing.
            /// </summary>
            Undefined = 0,
            SkinMakeup = 1,
            LeftRouge = 2,
            RightRouge = 3,
            Lips = 4,
            LipsOutline = 5,
            LeftEyebrow = 6,
            RightEyebrow = 7,
            LeftEyeshade = 8,
            RightEyeshade = 9,
            LeftEyeline = 10,
            RightEyeline = 11,
            LeftEyelash = 12,
            RightEyelash = 13,
            Colorizer = 14,
            Background = 15,
        }
    }
}
