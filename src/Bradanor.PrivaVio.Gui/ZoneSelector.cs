using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Summary description for ZoneSelector.
	/// </summary>
	public class ZoneSelector : TransparentControl
	{
		/// <summary>
		/// Holds one GraphicsPath per region; a region's index here is the index used by both
		/// properties and by RegionEventArgs.
		/// </summary>
		private ArrayList m_regions;
		/// <summary>
		/// -1 means no region is under the cursor; the same -1 convention applies to the selected
		/// index.
		/// </summary>
		private int m_nActive = -1;
		private int m_nSelected = -1;
		private System.Windows.Forms.Timer timer;
		private System.ComponentModel.IContainer components;

		private float m_dashOffset;

		/// <summary>
		/// Gets or sets the index of the selected region.
		/// </summary>
		private int SelectedRegion 
		{
			get 
			{ 
				return m_nSelected; 
			}
			set
			{
				// The timer runs while either index is 0 or more, and stops only once both are -1.
				if(m_nSelected != value) 
				{
					m_nSelected = value;
					if(m_nSelected >= 0)
					{
						this.Cursor = HMCursors.DefaultCursor;
						timer.Enabled = true;
					}
					else if(ActiveRegion == -1)
					{
						this.Cursor = HMCursors.DefaultCursor;
						timer.Stop();
					}
					
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the index of the active region
		/// (the region under cursor)
		/// </summary>
		private int ActiveRegion
		{
			get
			{
				return m_nActive;
			}
			set
			{
				if(m_nActive != value)
				{
					m_nActive = value;
					if(m_nActive >= 0)
					{
						this.Cursor = HMCursors.HandCursor;
						timer.Enabled = true;
					}
					else
					{
						// A selected region keeps animating after the cursor leaves, so the timer
						// stays on.
						if(SelectedRegion == -1)
						{
							timer.Stop();
						}
						this.Cursor = HMCursors.DefaultCursor;
					}
					// Raised on every change, including -1 when the cursor leaves all regions.
					OnActiveRegionChanged(new RegionEventArgs(m_nActive));
					this.Invalidate();
				}
			}
		}

		public ZoneSelector()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			m_regions = new System.Collections.ArrayList();
		}

		#region Drawing
		/// <summary> 
		/// Paint method of this control
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			e.Graphics.CompositingQuality = CompositingQuality.HighQuality;
			base.OnPaint(e);
			if(m_regions != null)
			{
				e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
    
				// Indexes are bounds-checked here because neither setter checks them against
				// Count.
				if(m_nSelected != -1 && m_nSelected < m_regions.Count)
				{
					GraphicsPath rgnDraw = m_regions[m_nSelected] as GraphicsPath;
					e.Graphics.FillPath(
						new SolidBrush(Color.FromArgb(50, ForeColor)),
						rgnDraw);

					// DrawActive colours by comparing with ActiveRegion, so the selected region
					// gets yellow/red and the hovered one cyan/blue.
					DrawActive(e.Graphics, SelectedRegion);	
				}

				if(m_nActive != -1 && m_nActive < m_regions.Count)
				{
					GraphicsPath rgnDraw = m_regions[m_nActive] as GraphicsPath;

					DrawActive(e.Graphics, ActiveRegion);	

				}
			}
		}

		/// <summary>
		/// Creates a new region, using given array of points,
		/// but doesn't activate it (use <see cref="SelectedRegion"/>
		/// or <see cref="ActiveRegion"/> to set the state of a region)
		/// </summary>
		/// <param name="pts">array of point cordinates</param>
		/// <remarks>
		/// <code>
		/// Point[] pts;
		/// pts = new Point[4];
		/// pts[0] = new Point(0, 0);
		/// pts[1] = new Point(100, 0);
		/// pts[2] = new Point(100, 100);
		/// pts[3] = new Point(0, 100);
		/// p.LoadRegion(pts);
		/// </code>
		/// </remarks>
		public bool LoadRegion(Point[] pts) 
		{
			GraphicsPath r = new GraphicsPath();
			// Tension 0.35 turns the polygon into a rounded closed curve through the given points.
			r.AddClosedCurve(pts,0.35f);
			m_regions.Add(r);
			return true;
		}

		/// <summary>
		/// Draws given region as active
		/// </summary>
		/// <param name="g">Target graphics</param>
		/// <param name="index">index of a region in the <see cref="m_regions"/> array</param>
		private void DrawActive(Graphics g, int index)
		{
			if(index >= m_regions.Count || index < 0) return;
			// Get the region
			GraphicsPath rgnDraw = null;
			rgnDraw = m_regions[index] as GraphicsPath;

			// Create pen for outlining this region
			Pen outline =  new Pen(
				ActiveRegion==index ? Color.Cyan : Color.Yellow,0.5f);
			Pen innerOutline = new Pen(
				ActiveRegion==index ? Color.Blue : Color.Red,0.5f);
			
			outline.DashStyle = DashStyle.Custom;
			// dashPen is the same Pen object as outline, so the pattern applies to the outline.
			Pen dashPen = outline;
			dashPen.DashPattern = new float[] {6.0f,8f};
			// Each 50 ms tick adds 2 to the offset, which moves the dashes along the path.
			outline.DashOffset = m_dashOffset;

			// Now draw the region
			g.SmoothingMode = SmoothingMode.AntiAlias;
    
			g.PixelOffsetMode = PixelOffsetMode.HighQuality;
			g.CompositingQuality = CompositingQuality.HighQuality;

			// Draw the outline
			g.DrawPath(innerOutline, rgnDraw);
			// To make animation dotted
			g.DrawPath(outline, rgnDraw);
			
			innerOutline.Dispose();
			outline.Dispose();

		}

		#endregion

		#region Events

		public delegate void RegionEventHandler(object sender, RegionEventArgs args);

		/// <summary>
		/// Mouse move override to detect region under cursor
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool bRegionFound = false;
			// Scanning backwards lets later-loaded regions win where regions overlap. The selected
			// region is skipped, so a region beneath it can become active.
			for(int i = m_regions.Count - 1; i >= 0;i--)
			{
				GraphicsPath rgn = m_regions[i] as GraphicsPath;
				if(rgn.IsVisible(e.X, e.Y) && i != m_nSelected) 
				{
					ActiveRegion = i;
					bRegionFound = true;
					break;
				}
			}
			if(!bRegionFound)
			{
				ActiveRegion = -1;
			}
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			
			// 
			// timer
			// 
			this.timer.Interval = 50;
			this.timer.Tick += new System.EventHandler(this.timer_Tick);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{

			base.Dispose (disposing);
			
			timer.Stop();
			// Dispose of region graphics
			
			if(disposing)
			{
				if(m_regions != null)
				{
					foreach(GraphicsPath r in m_regions)
					{
						r.Dispose();
					}
				}
			}
		}

		

		/// <summary>
		/// Occurs then user selects an active region
		/// </summary>
		public event RegionEventHandler RegionSelected;

		/// <summary>
		/// OnRegionSelected virtual method
		/// </summary>
		protected virtual void OnRegionSelected(RegionEventArgs e)
		{
			// The selection must be taken before ActiveRegion is cleared; clearing it afterwards
			// raises ActiveRegionChanged with -1.
			SelectedRegion = ActiveRegion;
			ActiveRegion = -1;
			if(RegionSelected != null)
			{
				RegionSelected(this, e);
			}
		}

		/// <summary>
		/// Occurs then mouse cursor leaves the one region
		/// and enters another
		/// (e.g. active region changes)
		/// </summary>
		public event RegionEventHandler ActiveRegionChanged;

		/// <summary>
		/// Virtual method to fire the <see cref="ActiveRegionChanged"/> event
		/// </summary>
		protected virtual void OnActiveRegionChanged(RegionEventArgs e)
		{
			if(ActiveRegionChanged != null)
			{
				ActiveRegionChanged(this, e);
			}
		}
		#endregion

		/// <summary>
		/// Used to reset status of all regions
		/// </summary>
		public void ResetAllRegions()
		{
			ActiveRegion = -1;
			SelectedRegion = -1;
		}

		private void timer_Tick(object sender, System.EventArgs e)
		{
			// Draws straight onto the control rather than invalidating, so only the outlines are
			// redrawn each tick; DrawActive ignores -1.
			if((ActiveRegion >= 0 && ActiveRegion < m_regions.Count) ||
				(SelectedRegion >= 0 && SelectedRegion < m_regions.Count))
			{
				// CreateGraphics needs a live control, so ticks after disposal draw nothing.
				if(!IsDisposed)
				{
					m_dashOffset += 2f;
					using(Graphics g = this.CreateGraphics())
					{
						DrawActive(g, SelectedRegion);
						DrawActive(g, ActiveRegion);
					}
				}
			}
		}

		protected override void OnMouseLeave(EventArgs eventargs) 
		{
			base.OnMouseLeave (eventargs);
			ActiveRegion = -1;
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// Only a hovered region that is not already selected can be selected.
			if(ActiveRegion != -1) 
			{
				OnRegionSelected(new RegionEventArgs(ActiveRegion));
			}
		}
	}

	/// <summary>
	/// EventArgs with a region index
	/// </summary>
	public class RegionEventArgs : EventArgs 
	{
		/// <summary>
		/// -1 means no region.
		/// </summary>
		private int region;
		/// <summary>
		/// Default constructor
		/// </summary>
		public RegionEventArgs()
		{ 
			region = -1;
		}

		/// <summary>
		/// Constructor with predefined index of a region
		/// </summary>
		/// <param name="nRegion"></param>
		public RegionEventArgs(int nRegion)
		{
			region = nRegion;
		}

		/// <summary>
		/// Gets the index of a region
		/// </summary>
		public int RegionIndex 
		{
			get
			{
				return region;
			}
		}
	}

}
