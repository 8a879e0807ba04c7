/*
 * Lets the user mark the eye or lip level on the work area as two points on one horizontal line.
 * The constructor locks layers, selects the Eyes level (which loads both points from the work area
 * and sets the cursor) and subscribes to paint, mouse and scroll events. A mouse press starts a
 * drag in which each move places one point's X and both points' Y. The release passes the points
 * to the work area for the current level. Painting draws dashed markers at the points, scrolling
 * reloads them from the work area, and Dispose removes every subscription.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{

	#region Binder Enums

	/// <summary>
	/// Face levels a layer can be bound to
	/// </summary>
	public enum BindLevel : int
	{
		/// <summary>
		/// None is explicitly 0, so Eyes is 1 and Lips is 2. LayerBinder casts these to and from
		/// the integer level_type, so changing the order changes what stored values mean.
		/// </summary>
		None=0,
		Eyes,
		Lips
	}

	#endregion
	
	/// <summary>
	/// Tool for marking the eye and lip levels on the work area
	/// </summary>
	public class WorkAreaBinder : IToolApplicator, IDisposable
	{
		#region Members

		private WorkArea		m_workArea					= null;
		
		private PointF			m_leftPoint;
		private PointF			m_rightPoint;

		/// <summary>
		/// Set to true on mouse press and false on release; mouse moves change the points only
		/// while it is true.
		/// </summary>
		private bool			m_bToolStarted	= false;

		private BindLevel		m_curBinder		= BindLevel.None;

		private ToolsManager	m_toolOwner		= null;

		#endregion

		#region Construction

		public WorkAreaBinder( ToolsManager toolsManager )
		{
			// The owner and the work area must be assigned before CurrentBindLevel is set, because
			// that setter notifies the owner and Update reads the work area.
			m_toolOwner = toolsManager;
			// Take care of variable initialization
			m_workArea = WorkArea.Instance;
			m_workArea.LockLayers = true;
			// m_curBinder starts as None, so this assignment always counts as a change: it
			// notifies the owner and runs Update.
			CurrentBindLevel = BindLevel.Eyes;
			m_bToolStarted = false;

			// The PaintMethod
			m_workArea.Paint		+= new PaintEventHandler(WorkAreaBinderPaint);
			// The Mouse Method
			m_workArea.MouseUp		+= new MouseEventHandler(WorkAreaBinderMouseUp);
			m_workArea.MouseDown	+= new MouseEventHandler(WorkAreaBinderMouseDown);
			m_workArea.MouseMove	+= new MouseEventHandler(WorkAreaBinderMouseMove);
			// The Scroll Method
			m_workArea.ScrollEvent  += new WorkArea.ScrollHandler(WorkAreaScrollEvent);

			// Give the WorkArea a Refresh
			m_workArea.Invalidate();
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// WorkArea Scroll holder
		/// </summary>
		private void WorkAreaScrollEvent(object sender, EventArgs e)
		{
			// Replaces the points with the work area's current values for the level and drops any
			// uncommitted drag. For None, nothing happens.
			switch (CurrentBindLevel)
			{
				case BindLevel.Lips:
					m_leftPoint		= m_workArea.LeftLevelLips;
					m_rightPoint	= m_workArea.RightLevelLips;
					break;
				case BindLevel.Eyes:
					m_leftPoint		= m_workArea.LeftLevelEye;
					m_rightPoint	= m_workArea.RightLevelEye;
					break;
			}
		}

		/// <summary>
		/// WorkArea MouseDown holder
		/// </summary>
		private void WorkAreaBinderMouseDown(object sender, MouseEventArgs e)
		{
			m_bToolStarted = true;
			// The press is handled as the first move, so a single click already places a point.
			WorkAreaBinderMouseMove(sender, e);
		}

		/// <summary>
		/// WorkArea MouseUp holder
		/// </summary>
		private void WorkAreaBinderMouseUp(object sender, MouseEventArgs e)
		{
			m_bToolStarted = false;

			// Every release commits the points, even without a drag; nothing is committed at the
			// None level.
			switch (CurrentBindLevel)
			{
				case BindLevel.Eyes:
					m_workArea.ModifyEyesPosition(this.m_leftPoint, this.m_rightPoint);
					break;
				case BindLevel.Lips:
					m_workArea.ModifyLipsPosition(this.m_leftPoint, this.m_rightPoint);
					break;
			}
		}

		/// <summary>
		/// WorkArea MouseMove holder
		/// </summary>
		private void WorkAreaBinderMouseMove(object sender, MouseEventArgs e)
		{
			if (m_bToolStarted)
			{
				switch (e.Button)
				{
					case MouseButtons.Left:
							// With the left button, the new X replaces the left point if it lies
							// left of the right point. For example, with points at 100 and 200,
							// X=150 moves the left point to 150.
							if (e.X<m_rightPoint.X)
							{
								m_leftPoint.X = e.X;
							}
							else
							{
								m_rightPoint.X = e.X;
							}
							// Both points take the cursor's Y, so the level line stays horizontal.
							m_leftPoint.Y = e.Y;
							m_rightPoint.Y = e.Y;

						break;

					case MouseButtons.Right:
						// With the right button, the test is against the left point instead. With
						// points at 100 and 200, X=150 moves the right point to 150.
						if (e.X<m_leftPoint.X)
						{
							m_leftPoint.X = e.X;
						}
						else
						{
							m_rightPoint.X = e.X;
						}
						m_leftPoint.Y = e.Y;
						m_rightPoint.Y = e.Y;
						break;
				}
				// This repaint also runs for other buttons, which change nothing.
				m_workArea.Invalidate();
			}
		}

		/// <summary>
		/// WorkArea Paint holder for binder
		/// </summary>
		private void WorkAreaBinderPaint(object sender, PaintEventArgs e)
		{
			switch (CurrentBindLevel)
			{
				case BindLevel.Lips:
					DrawDefiner(e.Graphics, m_leftPoint, m_rightPoint, false);
					break;
				case BindLevel.Eyes:
					DrawDefiner(e.Graphics, m_leftPoint, m_rightPoint, true);
					break;
			}
		}
		
		#endregion

		#region IDisposable
		/// <summary>
		/// Dispose WorkAreaBinder
		/// </summary>
		public void Dispose()
		{
			if (m_workArea != null)
			{
				m_workArea.Paint		-= new PaintEventHandler(WorkAreaBinderPaint);
				m_workArea.MouseUp		-= new MouseEventHandler(WorkAreaBinderMouseUp);
				m_workArea.MouseDown	-= new MouseEventHandler(WorkAreaBinderMouseDown);
				m_workArea.MouseMove	-= new MouseEventHandler(WorkAreaBinderMouseMove);
				m_workArea.ScrollEvent  -= new WorkArea.ScrollHandler(WorkAreaScrollEvent);
				// Unlike the constructor, disposing does not set LockLayers back.
				m_workArea.ResetCapturedLayers();
				m_workArea.Invalidate();
			}
		}
		#endregion

		#region Helper Functions

		protected void DrawDefiner(Graphics g, PointF left, PointF right, bool eye)
		{
			Pen p1 = new Pen(Color.Black,1f);
			Pen p2 = new Pen(Color.White,1f);

			// Each shape is drawn first with a solid white pen and then with a black pen dashed 3
			// on, 4 off, so the marker shows on both light and dark images.
			float[] pattern = {3f,4f};
			int radius = 13;

			p1.DashStyle = DashStyle.Custom;
			p1.DashPattern = pattern;

			// Eyes get a circle of diameter 26 around each point; lips get only lines.
			if (eye)
			{
				g.DrawEllipse(p2, left.X - radius, left.Y - radius, radius*2, radius*2);
				g.DrawEllipse(p1, left.X - radius, left.Y - radius, radius*2, radius*2);
				g.DrawEllipse(p2, right.X - radius, right.Y - radius, radius*2, radius*2);
				g.DrawEllipse(p1, right.X - radius, right.Y - radius, radius*2, radius*2);
			}

			// The horizontal line runs at the left point's Y and extends 26 pixels beyond each
			// point.
			g.DrawLine(p2, left.X - radius*2, left.Y, right.X + radius*2, left.Y);
			g.DrawLine(p1, left.X - radius*2, left.Y, right.X + radius*2, left.Y);

			// Each point also gets a vertical tick 52 pixels tall, centred on it.
			g.DrawLine(p2, left.X, left.Y-radius*2, left.X, left.Y + radius*2);
			g.DrawLine(p1, left.X, left.Y-radius*2, left.X, left.Y + radius*2);

			g.DrawLine(p2, right.X, right.Y-radius*2, right.X, right.Y + radius*2);
			g.DrawLine(p1, right.X, right.Y-radius*2, right.X, right.Y + radius*2);
		}

		#endregion

		#region IToolApplicator implementation
		
		/// <summary>
		/// Update the WorkArea's Binding points according to those in this 
		/// tool and force a refresh for any changes to materialize
		/// </summary>
		public void Update()
		{
			//set cursor info
			switch (CurrentBindLevel)
			{
				case BindLevel.Eyes:
					m_workArea.Cursor = new Cursor(this.GetType(), "EyeSelect.cur");
					// Point.Round snaps the loaded positions to whole pixels. At the None level,
					// neither the cursor nor the points change.
					m_leftPoint	= Point.Round(m_workArea.LeftLevelEye);
					m_rightPoint= Point.Round(m_workArea.RightLevelEye);
					break;
				case BindLevel.Lips:
					m_workArea.Cursor = new Cursor(this.GetType(), "LipsSelect.cur");
					m_leftPoint	= Point.Round(m_workArea.LeftLevelLips);
					m_rightPoint= Point.Round(m_workArea.RightLevelLips);
					break;
			}
			m_workArea.Invalidate();
		}
		
		#endregion

		#region Public Methods and Properties

		/// <summary>
		/// The level currently being marked
		/// </summary>
		public BindLevel CurrentBindLevel
		{
			get { return m_curBinder; }
			set
			{
				// Setting the same level again neither notifies the owner nor reloads the points.
				if (m_curBinder!=value)
				{
					m_curBinder=value;

					if (m_toolOwner!=null)
					{
						this.m_toolOwner.OnToolPropertyChangedEvent(new ToolChangedEventArgs(Tool.WorkAreaBinder, this));
					}
					this.Update();
				}
			}
		}
		
		#endregion
	}
}
