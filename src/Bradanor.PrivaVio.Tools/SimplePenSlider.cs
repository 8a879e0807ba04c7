/*
 * Shows one track bar for a pen width from 1 to 100, starting at 50, and a gray circle of that
 * diameter as a preview. The bar's ValueChanged only repaints the preview, its PositionChanged
 * calls OnTuningChanged, and Localize replaces the label text and the bar's tooltip with localized
 * strings.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	/// <summary>
	/// Settings of a brush that has only a size: one track bar and a circle showing the size.
	/// </summary>
	public class SimplePenSlider : Slider, ILocalizable
	{
		#region Fields

		private System.ComponentModel.IContainer components = null;
		private SkinLabel sizeLabel;
		private TransparentControl pictureBox;
		internal SkinTrackBar circleScroll;

		#endregion

		#region Constructor

		public SimplePenSlider()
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
			this.sizeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.pictureBox = new Bradanor.PrivaVio.Gui.TransparentControl();
			this.circleScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.circleScroll)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox.Location = new System.Drawing.Point(54, 8);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(100, 100);
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Location = new System.Drawing.Point(12, 116);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(185, 16);
			this.sizeLabel.TabIndex = 1;
			this.sizeLabel.Text = "Size";
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// circleScroll
			// 
			this.circleScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.circleScroll.AutoSize = false;
			this.circleScroll.BackColor = System.Drawing.Color.Transparent;
			this.circleScroll.LargeChange = 10;
			this.circleScroll.Location = new System.Drawing.Point(12, 132);
			this.circleScroll.Maximum = 100;
			this.circleScroll.Minimum = 1;
			this.circleScroll.Name = "circleScroll";
			this.circleScroll.Size = new System.Drawing.Size(185, 24);
			this.circleScroll.SmallChange = 3;
			this.circleScroll.TabIndex = 2;
			this.circleScroll.Value = 50;
			this.circleScroll.ValueChanged += new System.EventHandler(this.circleScroll_ValueChanged);
			this.circleScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.circleScroll_PositionChanged);
			// 
			// SimplePenSlider
			// 
			this.Controls.Add(this.circleScroll);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.pictureBox);
			this.Name = "SimplePenSlider";
			this.Size = new System.Drawing.Size(208, 170);
			((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.circleScroll)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the width of the pen.
		/// </summary>
		public int PenWidth
		{
			get { return circleScroll.Value; }
			set { circleScroll.Value = value; }
		}

		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			// With a null localizer, the designer's text "Size" stays and no tooltip is set.
			if (localizer == null)
				return;

			sizeLabel.Text = localizer.GetString(XmlNodes.Size);
			toolTip.SetToolTip(circleScroll, localizer.GetHint(XmlNodes.Size));
		}

		#endregion

		#region Events

		private void circleScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			OnTuningChanged(new EventArgs());
		}

		private void circleScroll_ValueChanged(object sender, EventArgs e)
		{
			pictureBox.Invalidate();
		}

		private void pictureBox_Paint(object sender, PaintEventArgs e)
		{
			// The circle is the pen's size, centred in the preview
			int x = (pictureBox.Width - PenWidth) >> 1;
			// In the 100 by 100 preview, PenWidth 50 gives x = y = (100 - 50) >> 1 = 25, so the
			// circle runs from 25 to 75. The shift rounds down, so PenWidth 51 gives 24, and the
			// circle runs from 24 to 75, half a pixel off centre.
			int y = (pictureBox.Height - PenWidth) >> 1;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			e.Graphics.FillEllipse(Brushes.Gray, x, y, PenWidth, PenWidth);
		}

		#endregion
	}
}
