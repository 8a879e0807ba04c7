/*
 * Keeps the scissor settings in three track bars and reads and writes each bar's value through an
 * int property, with no copy of its own. Every bar's PositionChanged goes to one shared handler,
 * which calls OnTuningChanged without saying which setting moved.
 */
using System;

using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Settings of the scissors: notch length, intensity and thickness, one track bar each.
	/// </summary>
	public class ScissorSlider : Slider
	{
		#region Fields

		private System.ComponentModel.IContainer components = null;
		private SkinLabel lengthLabel;
		private SkinLabel intensityLabel;
		private SkinLabel thicknessLabel;
		internal SkinTrackBar lengthScroll;
		internal SkinTrackBar intensityScroll;
		internal SkinTrackBar thicknessScroll;

		#endregion

		#region Constructor

		public ScissorSlider()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.lengthLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.intensityLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.thicknessLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.lengthScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.intensityScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.thicknessScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			((System.ComponentModel.ISupportInitialize)(this.lengthLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lengthScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessScroll)).BeginInit();
			this.SuspendLayout();
			// 
			// lengthLabel
			// 
			this.lengthLabel.BackColor = System.Drawing.Color.Transparent;
			this.lengthLabel.Location = new System.Drawing.Point(8, 8);
			this.lengthLabel.Name = "lengthLabel";
			this.lengthLabel.Size = new System.Drawing.Size(192, 16);
			this.lengthLabel.TabIndex = 0;
			this.lengthLabel.Text = "Length";
			this.lengthLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lengthScroll
			// 
			this.lengthScroll.AutoSize = false;
			this.lengthScroll.BackColor = System.Drawing.Color.Transparent;
			this.lengthScroll.LargeChange = 10;
			this.lengthScroll.Location = new System.Drawing.Point(8, 24);
			this.lengthScroll.Maximum = 100;
			this.lengthScroll.Minimum = 1;
			this.lengthScroll.Name = "lengthScroll";
			this.lengthScroll.Size = new System.Drawing.Size(192, 24);
			this.lengthScroll.TabIndex = 1;
			this.lengthScroll.Value = 50;
			this.lengthScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.scroll_PositionChanged);
			// 
			// intensityLabel
			// 
			this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
			this.intensityLabel.Location = new System.Drawing.Point(8, 52);
			this.intensityLabel.Name = "intensityLabel";
			this.intensityLabel.Size = new System.Drawing.Size(192, 16);
			this.intensityLabel.TabIndex = 2;
			this.intensityLabel.Text = "Intensity";
			this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// intensityScroll
			// 
			this.intensityScroll.AutoSize = false;
			this.intensityScroll.BackColor = System.Drawing.Color.Transparent;
			this.intensityScroll.LargeChange = 4;
			this.intensityScroll.Location = new System.Drawing.Point(8, 68);
			this.intensityScroll.Maximum = 16;
			this.intensityScroll.Minimum = 1;
			this.intensityScroll.Name = "intensityScroll";
			this.intensityScroll.Size = new System.Drawing.Size(192, 24);
			this.intensityScroll.TabIndex = 3;
			this.intensityScroll.Value = 8;
			this.intensityScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.scroll_PositionChanged);
			// 
			// thicknessLabel
			// 
			this.thicknessLabel.BackColor = System.Drawing.Color.Transparent;
			this.thicknessLabel.Location = new System.Drawing.Point(8, 96);
			this.thicknessLabel.Name = "thicknessLabel";
			this.thicknessLabel.Size = new System.Drawing.Size(192, 16);
			this.thicknessLabel.TabIndex = 4;
			this.thicknessLabel.Text = "Thickness";
			this.thicknessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// thicknessScroll
			// 
			this.thicknessScroll.AutoSize = false;
			this.thicknessScroll.BackColor = System.Drawing.Color.Transparent;
			this.thicknessScroll.LargeChange = 2;
			this.thicknessScroll.Location = new System.Drawing.Point(8, 112);
			this.thicknessScroll.Maximum = 10;
			this.thicknessScroll.Minimum = 1;
			this.thicknessScroll.Name = "thicknessScroll";
			this.thicknessScroll.Size = new System.Drawing.Size(192, 24);
			this.thicknessScroll.TabIndex = 5;
			this.thicknessScroll.Value = 4;
			this.thicknessScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.scroll_PositionChanged);
			// 
			// ScissorSlider
			// 
			this.Controls.Add(this.thicknessScroll);
			this.Controls.Add(this.thicknessLabel);
			this.Controls.Add(this.intensityScroll);
			this.Controls.Add(this.intensityLabel);
			this.Controls.Add(this.lengthScroll);
			this.Controls.Add(this.lengthLabel);
			this.Name = "ScissorSlider";
			this.Size = new System.Drawing.Size(208, 144);
			((System.ComponentModel.ISupportInitialize)(this.lengthLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lengthScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intensityScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thicknessScroll)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Length of the notches
		/// </summary>
		public int Length
		{
			// Ranges and starting values are set in InitializeComponent: Length runs from 1 to 100
			// and starts at 50, Intension from 1 to 16 starting at 8, and Thickness from 1 to 10
			// starting at 4.
			get { return lengthScroll.Value; }
			set { lengthScroll.Value = value; }
		}

		/// <summary>
		/// Intensity, 1 to 16: the more, the closer the notches
		/// </summary>
		public int Intension
		{
			get { return intensityScroll.Value; }
			set { intensityScroll.Value = value; }
		}

		/// <summary>
		/// Thickness of the notches
		/// </summary>
		public int Thickness
		{
			get { return thicknessScroll.Value; }
			set { thicknessScroll.Value = value; }
		}

		#endregion

		#region Events

		/// <summary>
		/// All three track bars use this handler
		/// </summary>
		private void scroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			// A new, empty EventArgs is passed, so a listener has to reread all three properties.
			OnTuningChanged(new EventArgs());
		}

		#endregion
	}
}
