/*
 * A dodge and burn settings panel with three skinned track bars for brush size, intensity and
 * exposure, and a preview circle drawn inside a skinned button. The tool's settings are read
 * straight from the track bars through PenWidth, Intensivity and Expouser, so the panel keeps no
 * copies of its own. Size and intensity changes repaint the preview, and any thumb move on one of
 * the three bars raises the base tuning event. On Load the size range is capped to the preview's
 * width, and Localize swaps in translated captions and hints.
 */
namespace Bradanor.PrivaVio.Tools {
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Bradanor.PrivaVio;
    using Bradanor.PrivaVio.IO;
    using Bradanor.PrivaVio.Gui;

    /// <summary>
    /// Settings slider for the dodge and burn tool.
    /// </summary>
    public class DodgeSlider : Slider, ILocalizable {
        /// <summary>
        /// Holds the brush diameter in pixels, behind PenWidth; its Maximum starts at 100 and is
        /// replaced on Load.
        /// </summary>
        private SkinTrackBar circleScroll;
        /// <summary>
        /// Holds the intensity from 0 to 100, which both picks the brush style and sets the
        /// gradient focus in the preview.
        /// </summary>
        private SkinTrackBar intensivityScrollBar;
        private SkinButton colorMat;
        /// <summary>
        /// Child of colorMat that paints the preview circle, and its width also sets the size
        /// limit.
        /// </summary>
        private TransparentControl pictureBox;
        private SkinLabel sizeLabel;
        private SkinLabel intensityLabel;
        private SkinLabel exposureLabel;
        /// <summary>
        /// Range 0 to 20 with a default of 8; moving it only raises the tuning event.
        /// </summary>
        private SkinTrackBar exposureScrollBar;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Init control
        /// </summary>
        public DodgeSlider() {
            // as required by Windows.Forms
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used. 
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The container is released only on explicit disposal, not when called from a
            // finalizer.
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            // Runs in both paths so the base control always gets to clean up.
            base.Dispose(disposing);
        }

        #region Component Designer generated code		

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodgeSlider));
            this.exposureScrollBar = new SkinTrackBar();
            this.circleScroll = new SkinTrackBar();
            this.intensivityScrollBar = new SkinTrackBar();
            this.colorMat = new SkinButton();
            this.pictureBox = new TransparentControl();
            this.exposureLabel = new SkinLabel();
            this.sizeLabel = new SkinLabel();
            this.intensityLabel = new SkinLabel();
            ((System.ComponentModel.ISupportInitialize)(this.exposureScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.circleScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorMat)).BeginInit();
            this.colorMat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exposureLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // exposureScrollBar
            // 
            this.exposureScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exposureScrollBar.AutoSize = false;
            this.exposureScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.exposureScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("exposureScrollBar.BackgroundImage")));
            this.exposureScrollBar.Location = new System.Drawing.Point(8, 173);
            this.exposureScrollBar.Maximum = 20;
            this.exposureScrollBar.Name = "exposureScrollBar";
            this.exposureScrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.exposureScrollBar.Size = new System.Drawing.Size(192, 24);
            this.exposureScrollBar.TabIndex = 87;
            this.exposureScrollBar.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("exposureScrollBar.ThumbNormal")));
            this.exposureScrollBar.Value = 8;
            this.exposureScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
            // 
            // circleScroll
            // 
            this.circleScroll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.circleScroll.AutoSize = false;
            this.circleScroll.BackColor = System.Drawing.Color.Transparent;
            this.circleScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("circleScroll.BackgroundImage")));
            this.circleScroll.LargeChange = 10;
            this.circleScroll.Location = new System.Drawing.Point(8, 137);
            this.circleScroll.Maximum = 100;
            this.circleScroll.Name = "circleScroll";
            this.circleScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.circleScroll.Size = new System.Drawing.Size(192, 24);
            this.circleScroll.TabIndex = 86;
            this.circleScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("circleScroll.ThumbNormal")));
            this.circleScroll.Value = 24;
            this.circleScroll.ValueChanged += new System.EventHandler(this.intensivityScrollBar_ValueChanged);
            this.circleScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
            // 
            // intensivityScrollBar
            // 
            this.intensivityScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.intensivityScrollBar.AutoSize = false;
            this.intensivityScrollBar.BackColor = System.Drawing.Color.Transparent;
            this.intensivityScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intensivityScrollBar.BackgroundImage")));
            this.intensivityScrollBar.LargeChange = 10;
            this.intensivityScrollBar.Location = new System.Drawing.Point(8, 101);
            this.intensivityScrollBar.Maximum = 100;
            this.intensivityScrollBar.Name = "intensivityScrollBar";
            this.intensivityScrollBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.intensivityScrollBar.Size = new System.Drawing.Size(192, 24);
            this.intensivityScrollBar.TabIndex = 85;
            this.intensivityScrollBar.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intensivityScrollBar.ThumbNormal")));
            this.intensivityScrollBar.Value = 50;
            this.intensivityScrollBar.ValueChanged += new System.EventHandler(this.intensivityScrollBar_ValueChanged);
            this.intensivityScrollBar.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intensivityScrollBar_PositionChanged);
            // 
            // colorMat
            // 
            this.colorMat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.colorMat.Controls.Add(this.pictureBox);
            this.colorMat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.colorMat.Location = new System.Drawing.Point(144, 25);
            this.colorMat.LockResize = false;
            this.colorMat.Name = "colorMat";
            this.colorMat.NormalSkin = ((System.Drawing.Image)(resources.GetObject("colorMat.NormalSkin")));
            this.colorMat.Size = new System.Drawing.Size(58, 58);
            this.colorMat.TabIndex = 84;
            this.colorMat.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBox.Location = new System.Drawing.Point(6, 6);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(48, 48);
            this.pictureBox.TabIndex = 43;
            this.pictureBox.TabStop = false;
            this.pictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox_Paint);
            // 
            // exposureLabel
            // 
            this.exposureLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.exposureLabel.BackColor = System.Drawing.Color.Transparent;
            this.exposureLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.exposureLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.exposureLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.exposureLabel.Location = new System.Drawing.Point(24, 158);
            this.exposureLabel.Name = "exposureLabel";
            this.exposureLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.exposureLabel.Size = new System.Drawing.Size(170, 16);
            this.exposureLabel.TabIndex = 82;
            this.exposureLabel.Text = "Exposure";
            this.exposureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // sizeLabel
            // 
            this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
            this.sizeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.sizeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sizeLabel.Location = new System.Drawing.Point(8, 123);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.sizeLabel.Size = new System.Drawing.Size(200, 16);
            this.sizeLabel.TabIndex = 83;
            this.sizeLabel.Text = "Size";
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // intensityLabel
            // 
            this.intensityLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.intensityLabel.BackColor = System.Drawing.Color.Transparent;
            this.intensityLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.intensityLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.intensityLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.intensityLabel.Location = new System.Drawing.Point(0, 87);
            this.intensityLabel.Name = "intensityLabel";
            this.intensityLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.intensityLabel.Size = new System.Drawing.Size(208, 16);
            this.intensityLabel.TabIndex = 81;
            this.intensityLabel.Text = "Intesivity";
            this.intensityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DodgeSlider
            // 
            this.Controls.Add(this.exposureScrollBar);
            this.Controls.Add(this.circleScroll);
            this.Controls.Add(this.intensivityScrollBar);
            this.Controls.Add(this.colorMat);
            this.Controls.Add(this.exposureLabel);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.intensityLabel);
            this.Name = "DodgeSlider";
            this.Size = new System.Drawing.Size(208, 201);
            this.Load += new System.EventHandler(this.DodgeSlider_Load);
            ((System.ComponentModel.ISupportInitialize)(this.exposureScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.circleScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.intensivityScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorMat)).EndInit();
            this.colorMat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exposureLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.intensityLabel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private void pictureBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Read from the size track bar on every paint, so the preview follows the current
            // value.
            int penWidth = this.PenWidth;
            // A zero size would give an empty ellipse, so the preview draws a 2-pixel dot instead.
            if(penWidth==0){
                penWidth=2;
            }

            // Centres the circle in the preview, e.g. width 48 and size 24 give an offset of 12.
            int xPos = (this.pictureBox.Width - penWidth) >> 1;			
            // The shift rounds down, so an odd remainder moves the circle left or up by half a
            // pixel, e.g. 48 - 25 = 23 gives 11.
            int yPos = (this.pictureBox.Height - penWidth) >> 1;

            // The gradient brush is built from this path; the solid branch fills the same
            // rectangle without it.
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddEllipse(xPos, yPos, penWidth, penWidth);

            System.Drawing.Brush baseBrush = null;
            // Above 95 percent the brush is drawn solid with antialiasing; at or below it a path
            // gradient fades from pink at the centre to transparent at the edge.
            if(Intensivity>95){
                // Uses the same pink as the gradient centre, so the two styles differ only in
                // their edge.
                baseBrush = new SolidBrush(Color.FromArgb(244,154,193));
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;                
            }
            else{
                System.Drawing.Drawing2D.PathGradientBrush gradBrush = new System.Drawing.Drawing2D.PathGradientBrush( path );
                gradBrush.CenterColor = Color.FromArgb(244,154,193);
                // A single surround colour covers every point on the ellipse outline.
                gradBrush.SurroundColors = new Color[]{Color.Transparent};
                // Focus scales set how much of the centre stays fully pink, e.g. intensity 50
                // keeps the inner half solid before the fade begins.
                float intensivity = Intensivity/100f;
                // Intensity 0 gives a focus of zero, so the fade starts right at the centre; 95
                // keeps almost the whole circle solid.
                gradBrush.FocusScales = new PointF( intensivity, intensivity );
                baseBrush = gradBrush;
            }             
                        
            // Fills the same rectangle the path was built from, so the gradient lines up with the
            // ellipse.
            e.Graphics.FillEllipse(baseBrush, xPos, yPos, penWidth, penWidth);
            // The brush is created on every paint, so it is released here.
            baseBrush.Dispose();               
        }

        /// <summary>
        /// Size and intensity changes alter the preview, so it is redrawn; exposure is not wired
        /// here because it does not affect the circle.
        /// </summary>
        private void intensivityScrollBar_ValueChanged(object sender, System.EventArgs e)
        {
            // Queues a repaint, so several value changes in a row can end in a single redraw.
            this.pictureBox.Invalidate();
        }

        /// <summary>
        /// Shared by all three sliders: any thumb move tells the editor the tool settings changed.
        /// </summary>
        private void intensivityScrollBar_PositionChanged(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args) {
            // The slider's own event arguments are dropped, and listeners read the new values back
            // through the properties.
            base.OnTuningChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Pen diameter
        /// </summary>
        public int PenWidth{
            // The value has no separate storage, so the property and the slider cannot disagree.
            get { return circleScroll.Value; }
            set { circleScroll.Value = value; }
        }
		
        /// <summary>
        /// Intensity - in percent
        /// </summary>
        public int Intensivity{
            get{ return intensivityScrollBar.Value; }
            set{ intensivityScrollBar.Value = value; }
        }

        /// <summary>
        /// Exposure for dodge and bunr tool
        /// </summary>
        public int Expouser{
            // Limited to the track bar's range of 0 to 20.
            get { return exposureScrollBar.Value; }
            set { exposureScrollBar.Value = value; }
        }

        /// <summary>
        /// Localize the control
        /// </summary>
        public void Localize(Localizer localizer) {
            // Without a localizer the designer captions are kept.
            if(localizer==null){
                return;
            }

            // Both the button and the preview inside it get the same cursor.
            colorMat.Cursor = pictureBox.Cursor = HMCursors.DefaultCursor;
                        
            // Each caption and its hint come from the same key, so a label and its slider's
            // tooltip stay matched.
            exposureLabel.Text = localizer.GetString(XmlNodes.DodgeExpLabel);
            toolTip.SetToolTip(exposureScrollBar, localizer.GetHint(XmlNodes.DodgeExpLabel) );

            sizeLabel.Text = localizer.GetString(XmlNodes.DodgeSizeLabel);
            toolTip.SetToolTip(circleScroll, localizer.GetHint(XmlNodes.DodgeSizeLabel) );
                        
            intensityLabel.Text = localizer.GetString(XmlNodes.DodgeIntesivityLabel);
            toolTip.SetToolTip(intensivityScrollBar, localizer.GetHint(XmlNodes.DodgeIntesivityLabel) );
        }

        private void DodgeSlider_Load(object sender, System.EventArgs e)
        {
            // Caps the size slider at the preview's width so the largest brush still fits in the
            // preview circle; with the designer size of 48 the range becomes 0..48 instead of
            // 0..100.
            this.circleScroll.Maximum = this.pictureBox.Width;
        }
    }
}
