/*
 * Defines event argument types that carry data from the code raising an event to its handlers. The
 * data includes a flag for deleting the active layer, a layer reference, a work-area object, and
 * an object's displacement with its old and new size. It also includes color update and reset
 * flags and a dropper on/off state. Each type is a plain container: values go in through
 * constructors or setters and are read back with no validation or shared state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Core{
    public class OnDeleteActiveLayer:EventArgs
    {
        private bool deleteReason;
        public bool Reason{
            get {return deleteReason;}
            set {deleteReason = value;}
        }

        public OnDeleteActiveLayer(){}
    }
	#region LayerEventArgs
	public class LayerEventArgs: EventArgs
	{
		#region Private data members
		private Layer layer;
		#endregion //Private data members

		/// <summary>
		/// The parameterless constructor leaves Layer null, so handlers must check it before use.
		/// </summary>
		public LayerEventArgs(){
			layer = null;
		}

		public LayerEventArgs(Layer layer){
			this.layer = layer;
		}

		public Layer Layer{get{return layer;}}
	}
	#endregion

	#region WAObjectEventArgs
	public class WAObjectEventArgs
	{
		/// <summary>
		/// Readonly field set once in the constructor; handlers cannot replace the object.
		/// </summary>
		public readonly IWAObject WorkAreaObject;

		public WAObjectEventArgs(IWAObject obj){
			WorkAreaObject = obj;
		}
	}
	#endregion

	#region ObjectDisplayRectChangedEventArgs
	public class ObjectDisplayRectChangedEventArgs:EventArgs
	{
		#region Private data members
		private IWAObject waObj;
		PointF m_ptDiff = Point.Empty;
		SizeF m_szOld, m_szNew;
		#endregion //Private data members

		/// <summary>
		/// The default constructor gives a null Object, zero displacement and empty old and new
		/// sizes.
		/// </summary>
		public ObjectDisplayRectChangedEventArgs(){
			waObj = null;
			m_ptDiff = PointF.Empty;
			m_szNew = SizeF.Empty;
			m_szOld = SizeF.Empty;
		}

		/* **************************************************************
		 * Constructor that also takes old and new size
		 * **************************************************************/
		public ObjectDisplayRectChangedEventArgs(IWAObject waObj, PointF dxdy, SizeF oldSize, SizeF newSize){
			// Values are stored exactly as passed; waObj may be null and the two sizes may be
			// equal.
			this.waObj = waObj;
			m_ptDiff = dxdy;
			m_szNew = newSize;
			m_szOld = oldSize;
		}

		public IWAObject Object{get{return waObj;}}
		/// <summary>
		/// Displacement returns the dxdy offset passed to the constructor; size changes are
		/// reported separately through OldSize and NewSize.
		/// </summary>
		public PointF Displacement{get{return m_ptDiff;}}
		public SizeF OldSize {get{return m_szOld;}}
		public SizeF NewSize {get{return m_szNew;}}
	}
	#endregion

	#region UpdateColor
	public class UpdateColor: EventArgs
	{
		#region Private data members
		private bool	reset;
		private bool	update;
		#endregion //Private data members

		/// <summary>
		/// SetReset and Update are independent flags, both false until a caller sets them.
		/// </summary>
		public bool SetReset{
			get {return reset;}
			set {reset = value;}
		}

		public bool Update{
			get{return update;}
			set{update = value;}
		}

		public UpdateColor(){}
	}
	#endregion

	#region DropperEvent
	public class DropperEvent: EventArgs
	{
		#region Private data members
		private bool enable;
		#endregion //Private data members

		public bool State{
			get{return enable;}
			set{enable = value;}
		}

		public DropperEvent(){}
	}
	#endregion
}
