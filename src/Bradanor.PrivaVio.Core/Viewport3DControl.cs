/*
 * Declares serializable curve data nested in an otherwise empty class. A Curve holds vertex and
 * segment arrays, a closed flag and a key count. Each vertex carries model indices, object slots,
 * a float T and an optional segment reference.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Bradanor.PrivaVio;
using Bradanor.PrivaVio.Core;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// Summary description for Viewport3DControl.
	/// </summary>
	class Viewport3DControl
	{
		[Serializable]
			internal class CurveVertex
		{
			public int modelIdx=0;
			public int modelIdx2=0;
			public Object modelBase=null;
			public Object layout=null;
			public Object modelDeformed=null;
			public float  T;
			public CurveSegment segment=null;
		}

		[Serializable]
			internal class CurveSegment
		{
			public int anchorVIdx;
			public string anchorKey;
			/// <summary>
			/// Starts as an empty array rather than null, so it can be enumerated before any keys
			/// are assigned.
			/// </summary>
			public string[]	floatingKeys = new string[]{};
		}

		[Serializable]
			internal class Curve
		{
			public bool closed;
			public CurveVertex[] vertices;
			public CurveSegment[] segments;
			public int numKeys = 0;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public Viewport3DControl()	{}
	}


}
