using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for IWAObject.
	/// </summary>
	public interface IWAObject : IDisposable, IUndoRedo
	{
        /// <summary>
        /// Draw in world coordinates: the Graphics object passed in has already been given the view
        /// transform.
        /// </summary>
        void        PaintSelf( PaintEventArgs pe ); // need to be matrix-modified in current OnPaint() Graphics object
        bool        HitTest( int x, int y );
        PointF      Location{get;set;}
        RectangleF  DisplayRectangle{get;set;}
        SizeF       Size{get;set;}
        /// <summary>
        /// True while the object is selected or highlighted; false once it has been placed and is
        /// done.
        /// </summary>
        bool        Active{get;set;}// {true-selected or highlighted, false- control passivated and ready for next action i.e. final and lied on surface}
        /// <summary>
        /// dx and dy are mouse offsets measured from the top-left corner at (0,0).
        /// </summary>
        bool        Move( float dx, float dy ); // absolute offset of mouse coords with (0,0) at left up corner
        bool        Visible{get;set;}
        int         Priority{get;set;}
    }
}
