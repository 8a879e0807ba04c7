/*
 * Provides the shine tool's settings panel, with intensity and size track bars, a color swatch and
 * a sample picture. Both track bars share one position handler that calls OnTuningChanged, and
 * choosing a new color calls it as well. Size changes and color changes repaint the swatch, which
 * draws a filled circle in SelectedColor whose diameter grows with the size track bar. The color
 * starts empty and becomes white when the control loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{
	public class ShineSlider : Slider, ILocalizable
	{
        #region Components Definition

        private SkinLabel sizeLabel;
        internal SkinTrackBar intensivityScrollBar;
        private SkinLabel intensityLabel;
        internal SkinTrackBar sizeScroll;
        private SkinButton colorMat;
        private PictureBox picture;
        private TransparentControl pictureBox;
        private IContainer components; 

        #endregion

        /// <summary>
        /// Current shine color; it stays Color.Empty until the Load handler sets it to white.
        /// </summary>
        private Color m_selColor = Color.Empty;

        #region Constructors
        public ShineSlider()
        {	
            InitializeComponent();	
		}
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShineSlider));
            this.sizeLabel = new Gui.SkinLabel();
            this.intensityLabel = new Gui.SkinLabel();
            this.colorMat = new Gui.SkinButton();
            this.pictureBox = new Gui.TransparentControl();
            this.intensivityScrollBar = new Gui.SkinTrackBar();
            this.sizeScroll = new Gui.SkinTrackBar();
            this.picture = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
            this.colorMat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // sizeLabel
            // 
            this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
            this.sizeLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.sizeLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(125)))), ((int)(((byte)(158)))));
            this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sizeLabel.Location = new System.Drawing.Point(8, 174);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sizeLabel.Size = new System.Drawing.Size(192, 16);
            this.sizeLabel.TabIndex = 44;
            this.sizeLabel.Text = "Size";
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // intensityLabel
            // 
            this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
            this.intensityLabel.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.intensityLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(27)))), ((int)(((byte)(125)))), ((int)(((byte)(158)))));
            this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.intensityLabel.Location = new System.Drawing.Point(8, 138);
            this.intensityLabel.Name = "intensityLabel";
            this.intensityLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.intensityLabel.Size = new System.Drawing.Size(192, 16);
            this.intensityLabel.TabIndex = 43;
            this.intensityLabel.Text = "Intensity";
            this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colorMat
            // 
            this.colorMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.colorMat.Controls.Add(this.pictureBox);
            this.colorMat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colorMat.Location = new System.Drawing.Point(137, 77);
            this.colorMat.LockResize = false;
            this.colorMat.Name = "colorMat";
            this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
            this.colorMat.Size = new System.Drawing.Size(58, 58);
            this.colorMat.TabIndex = 46;
            this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox.Location = new System.Drawing.Point(5, 6);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(48, 48);
            this.pictureBox.TabIndex = 47;
            this.pictureBox.TabStop = false;
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            this.pictureBox.Click += new System.EventHandler(this.colorBtn_Click);
            // 
            // intensivityScrollBar
            // 
            this.intensivityScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.intensivityScrollBar.AutoSize = false;
            this.intensivityScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.intensivityScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intensivityScrollBar.BackgroundImage")));
            this.intensivityScrollBar.LargeChange = 10;
            this.intensivityScrollBar.Location = new System.Drawing.Point(8, 152);
            this.intensivityScrollBar.Maximum = 100;
            this.intensivityScrollBar.Name = "intensivityScrollBar";
            this.intensivityScrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.intensivityScrollBar.Size = new System.Drawing.Size(192, 24);
            this.intensivityScrollBar.TabIndex = 80;
            this.intensivityScrollBar.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intensivityScrollBar.ThumbNormal")));
            this.intensivityScrollBar.Value = 50;
            this.intensivityScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
            // 
            // sizeScroll
            // 
            this.sizeScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.sizeScroll.AutoSize = false;
            this.sizeScroll.BackColor = System.Drawing.Color.Transparent;
            this.sizeScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sizeScroll.BackgroundImage")));
            this.sizeScroll.LargeChange = 10;
            this.sizeScroll.Location = new System.Drawing.Point(8, 188);
            this.sizeScroll.Maximum = 100;
            this.sizeScroll.Name = "sizeScroll";
            this.sizeScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sizeScroll.Size = new System.Drawing.Size(192, 24);
            this.sizeScroll.TabIndex = 81;
            this.sizeScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("sizeScroll.ThumbNormal")));
            this.sizeScroll.Value = 50;
            this.sizeScroll.ValueChanged += new System.EventHandler(this.sizeScroll_ValueChanged);
            this.sizeScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
            // 
            // picture
            // 
            this.picture.Location = new System.Drawing.Point(11, 7);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(96, 128);
            this.picture.TabIndex = 82;
            this.picture.TabStop = false;
            // 
            // ShineSlider
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.picture);
            this.Controls.Add(this.sizeScroll);
            this.Controls.Add(this.intensivityScrollBar);
            this.Controls.Add(this.colorMat);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.intensityLabel);
            this.Name = "ShineSlider";
            this.Size = new System.Drawing.Size(208, 219);
            this.Load += new System.EventHandler(this.ShineSlider_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
            this.colorMat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);

        }

		#region ILocalizable Members
		/// <summary>
		/// localize this control including all child controls
		/// </summary>
		/// <param name="localizer">Localizer to get strings from</param>		
		public void Localize(Localizer localizer)
		{
			try
			{
				if (localizer == null)
				{
					return;
				}
			
                // The swatch frame and its inner clickable area get the same hand cursor.
                colorMat.Cursor = pictureBox.Cursor = HMCursors.HandCursor;
                colorMat.NormalSkin = localizer.GetImage(XmlNodes.ShineSlider_ColorMat);
                this.toolTip.SetToolTip(colorMat, localizer.GetHint(XmlNodes.ShineSlider_ColorMat));
                this.picture.Image = localizer.GetImage(XmlNodes.ShineSlider_Preview);
                this.intensityLabel.Text= localizer.GetString(XmlNodes.ShineSlider_Intension);
				this.sizeLabel.Text = localizer.GetString(XmlNodes.ShineSlider_Lenght);

                this.toolTip.SetToolTip(this.sizeScroll, localizer.GetHint(XmlNodes.ShineSlider_Lenght));
                this.toolTip.SetToolTip(this.intensivityScrollBar, localizer.GetHint(XmlNodes.ShineSlider_Intension));
                this.toolTip.SetToolTip(this.pictureBox, localizer.GetHint(XmlNodes.ShineSlider_Color));


            }
			catch (Exception e)
			{
				throw e;
			}
		}

		#endregion
        
        /// <summary>
		/// Gets / Sets intension
		/// </summary>
		public int Intension
		{
			// Intensity is the track bar value divided by 7 using integer division, so 50 reads as
			// 7, and setting 10 stores 70.
			get {	return intensivityScrollBar.Value/7;	}
            set { intensivityScrollBar.Value = value*7; }
		}

		/// <summary>
		/// Gets / Sets lenght value
		/// </summary>
		public int Lenght
		{
			// Length is a fifth of the size track bar, so 50 reads as 10, and setting 12 stores
			// 60.
			get	{		return sizeScroll.Value/5;	}
			set {	sizeScroll.Value = value*5; }
		}

		public Color SelectedColor
		{
            get { return m_selColor; }
			set {m_selColor = value;	}
		}
		/// <summary>
		/// Handles position changes of both track bars, so moving either one notifies tuning
		/// listeners.
		/// </summary>
		private void intensivityScrollBar_PositionChanged(object sender, PosChangedEventArgs args)
		{			
			OnTuningChanged(new EventArgs());
        }
        #region Events
        private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Takes the size percentage of the swatch, adds 10 and halves the result. For a 48
            // pixel swatch at 50, that gives 24, then (24 + 10) >> 1 = 17, centered at (48 - 17)
            // >> 1 = 15. Values 0 and 100 give 5 and 29 pixels.
            int newWidth = Convert.ToInt32(((float)pictureBox.Width * sizeScroll.Value)/100);
            int newHeight = Convert.ToInt32(((float)pictureBox.Height * sizeScroll.Value)/100);
            newWidth = (newWidth + 10) >> 1;
            newHeight = (newHeight + 10) >> 1;
            int xPos = (pictureBox.Width - newWidth) >> 1;
            int yPos = (pictureBox.Height - newHeight) >> 1;

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.FillEllipse(new SolidBrush(SelectedColor),xPos,yPos,newWidth,newHeight);
        }
        #endregion

        #region Control's Events
        private void colorBtn_Click(object sender, System.EventArgs e)
		{
			ColorPickerDlg dlg = new ColorPickerDlg();
            dlg.Localize(Localizer.Instance);
			dlg.Owner = FindForm();
			// The dialog opens on the current color; only OK stores the new color, notifies
			// listeners and repaints the swatch.
			dlg.SelectedColor = this.SelectedColor;
			if (dlg.ShowDialog() == DialogResult.OK)				
			{
				this.SelectedColor = dlg.SelectedColor;		
				this.OnTuningChanged(new EventArgs());
                this.pictureBox.Invalidate();
			}
		}

		private void sizeScroll_ValueChanged(object sender, System.EventArgs e)
		{
			// Repaints the swatch so its circle follows the size value.
			pictureBox.Invalidate();
		}

        private void ShineSlider_Load(object sender, System.EventArgs e)
        {
            // Replaces the initial empty color, so the swatch and tuning start out white.
            this.SelectedColor = Color.White;
        }

        #endregion
    }
}
