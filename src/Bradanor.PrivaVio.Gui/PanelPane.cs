using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.Gui
{
	/// <summary>
	/// Accordion of PanelBar children stacked from the top in the order they were added. Every
	/// bar shows its header; the one expanded bar also gets all the height the headers leave.
	/// Expanding or collapsing a bar slides the heights over ten steps of 10 ms, and IsAnimate is
	/// true meanwhile, so the bars refuse state changes until it ends.
	/// </summary>
	public class PanelPane : TransparentControl
	{
		#region SkinGroups definition
		/// <summary>
		/// Header images of the bars, by expanded state and mouse state.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public class SkinGroups
		{
			private Image m_expandedNormal, m_collapsedNormal;
			private Image m_expandedActive, m_collapsedActive;
			private Image m_expandedPressed, m_collapsedPressed;

			[DefaultValue(null)]
			public Image ExpandedNormalHeader
			{
				get { return m_expandedNormal; }
				set { m_expandedNormal = value; }
			}

			[DefaultValue(null)]
			public Image CollapsedNormalHeader
			{
				get { return m_collapsedNormal; }
				set { m_collapsedNormal = value; }
			}

			[DefaultValue(null)]
			public Image ExpandedActiveHeader
			{
				get { return m_expandedActive; }
				set { m_expandedActive = value; }
			}

			[DefaultValue(null)]
			public Image CollapsedActiveHeader
			{
				get { return m_collapsedActive; }
				set { m_collapsedActive = value; }
			}

			[DefaultValue(null)]
			public Image ExpandedPressedHeader
			{
				get { return m_expandedPressed; }
				set { m_expandedPressed = value; }
			}

			[DefaultValue(null)]
			public Image CollapsedPressedHeader
			{
				get { return m_collapsedPressed; }
				set { m_collapsedPressed = value; }
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// Number of steps of the slide.
		/// </summary>
		private const int AnimationFrames = 10;

		private SkinGroups m_skinGroup;
		private bool m_bPaintFromSkins;
		private bool m_bAnimating;
		private int m_nFrame;
		/// <summary>
		/// The bar that was expanded before the change being animated; it gives its height back
		/// step by step.
		/// </summary>
		private PanelBar m_prevExpanded;
		private ArrayList m_bars;
		private System.Windows.Forms.Timer animationTimer;
		#endregion

		public PanelPane()
		{
			m_skinGroup = new SkinGroups();
			m_bars = new ArrayList();
			animationTimer = new System.Windows.Forms.Timer();
			animationTimer.Interval = 10;
			animationTimer.Tick += new EventHandler(animationTimer_Tick);
			ResizeRedraw = true;
		}

		#region Properties
		[Browsable(false)]
		public bool IsAnimate
		{
			get { return m_bAnimating; }
		}

		/// <summary>
		/// True: the bars draw their headers from SkinGroup; false: from their colours.
		/// </summary>
		[DefaultValue(false)]
		public bool PaintFromSkins
		{
			get { return m_bPaintFromSkins; }
			set
			{
				if (m_bPaintFromSkins != value)
				{
					m_bPaintFromSkins = value;
					Invalidate(true);
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SkinGroups SkinGroup
		{
			get { return m_skinGroup; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Called by a bar that has just set itself expanded: every other bar is collapsed and the
		/// slide starts.
		/// </summary>
		public void ExpandPanel(PanelBar bar)
		{
			m_prevExpanded = null;
			foreach (PanelBar other in m_bars)
			{
				if (other != bar && other.Expanded)
				{
					m_prevExpanded = other;
					other.Expanded = false;
				}
			}
			StartAnimation();
		}

		/// <summary>
		/// Called by a bar that has just set itself collapsed: its height goes back to the header.
		/// </summary>
		public void CollapsePanel(PanelBar bar)
		{
			m_prevExpanded = bar;
			StartAnimation();
		}

		/// <summary>
		/// Places the bars from the top, each at the pane's width. During a slide the newly
		/// expanded bar has taken step/10 of the free height and the previous one keeps the rest.
		/// </summary>
		public void DoLayout()
		{
			int free = Height;
			foreach (PanelBar bar in m_bars)
			{
				free -= bar.HeaderHeight;
			}
			if (free < 0)
			{
				free = 0;
			}
			int grown = m_bAnimating ? free * m_nFrame / AnimationFrames : free;

			int y = 0;
			foreach (PanelBar bar in m_bars)
			{
				int h = bar.HeaderHeight;
				if (bar.Expanded)
				{
					h += grown;
				}
				else if (m_bAnimating && bar == m_prevExpanded)
				{
					h += free - grown;
				}
				bar.SetBounds(0, y, Width, h);
				y += h;
			}
		}

		private void StartAnimation()
		{
			m_nFrame = 0;
			m_bAnimating = true;
			animationTimer.Start();
		}
		#endregion

		#region Overrides and event handlers
		protected override void OnControlAdded(ControlEventArgs e)
		{
			if (e.Control is PanelBar)
			{
				m_bars.Add(e.Control);
				DoLayout();
			}
			base.OnControlAdded(e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			if (e.Control is PanelBar)
			{
				m_bars.Remove(e.Control);
				if (m_prevExpanded == e.Control)
				{
					m_prevExpanded = null;
				}
				DoLayout();
			}
			base.OnControlRemoved(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			DoLayout();
		}

		private void animationTimer_Tick(object sender, EventArgs e)
		{
			m_nFrame++;
			if (m_nFrame >= AnimationFrames)
			{
				animationTimer.Stop();
				m_bAnimating = false;
				m_prevExpanded = null;
			}
			DoLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && animationTimer != null)
			{
				animationTimer.Stop();
				animationTimer.Dispose();
				animationTimer = null;
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
