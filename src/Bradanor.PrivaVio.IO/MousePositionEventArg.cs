/*
 * Event data carrying one mouse position, which stays (0,0) until it is set through
 * SetGetPosition.
 */
using System;
using System.Drawing;

namespace Bradanor.PrivaVio.IO
{
	public class MousePositionEventArg : EventArgs
	{
		private Point position;
		public Point SetGetPosition
		{
			get{return position;}
			set{position=value;}
		}

		public MousePositionEventArg ()
		{}
	}
}
