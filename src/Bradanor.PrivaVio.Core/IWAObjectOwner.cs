/*
 * Contract for a container of IWAObject items: it can bring an object to the front or send it to
 * the back, report whether it has objects and which ones are active, and switch undo/redo on or
 * off. It also converts between screen coordinates and the owner's own coordinates. These
 * conversions cover rectangles, points and sizes, each in an int and a float form.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.Serialization;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for IWAObjectOwner.
	/// </summary>
	public interface IWAObjectOwner
	{
        void        BringToFront( IWAObject waObj );
        void        SendToBack( IWAObject waObj );

        bool        HasActiveObjects{	get;		}
        IWAObject[] ActiveObjects{	get;		}

        bool        UndoRedoEnabled{get;set;}

        bool        HasObjects{	get;		}

        #region CoordSystems conversion
        /// <summary>
        /// Every ToScreen overload has a FromScreen counterpart taking and returning the same type.
        /// </summary>
        Rectangle       ToScreen( Rectangle rect );
        RectangleF      ToScreen( RectangleF rect );

        Rectangle       FromScreen( Rectangle rect );
        RectangleF      FromScreen( RectangleF rect );

        Point			FromScreen( Point pt );
        Point			ToScreen( Point pt );

        PointF			FromScreen( PointF pt );
        PointF			ToScreen( PointF pt );

        Size			ToScreen( Size sz );
        SizeF			ToScreen( SizeF sz );

        Size			FromScreen( Size sz );
        SizeF			FromScreen( SizeF sz );
        #endregion //CoordSystems conversion
    }
}
