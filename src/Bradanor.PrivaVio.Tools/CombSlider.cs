/*
 * A user control that sets a comb's size and thickness with two track bars and shows a white comb
 * preview. The preview is made of 3 px vertical teeth, clipped to an ellipse whose width is Length
 * and whose height is Length capped at the preview height. A value change on either slider
 * rebuilds the preview through CombMask. A position change raises the base class's tuning-changed
 * notification. Localize replaces the label and tooltip texts.
 */
namespace Bradanor.PrivaVio.Tools {
    using System;


    using System.Data;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    using Bradanor.PrivaVio.Gui;
    using Bradanor.PrivaVio.IO;

    public class CombSlider : Bradanor.PrivaVio.Tools.Slider, Bradanor.PrivaVio.IO.ILocalizable { 
        /// <summary>
        /// Preview surface whose size bounds the mask: teeth run across its width and its height
        /// caps the ellipse.
        /// </summary>
        private PictureBox pictureBox;
        internal SkinLabel sizeLabel;
        internal SkinLabel thicknessLabel;
        /// <summary>
        /// Designer range is 0..100, starting at 50; read through Length.
        /// </summary>
        internal SkinTrackBar combWidthScroll;
        /// <summary>
        /// Same 0..100 range, read through Thickness in steps of ten.
        /// </summary>
        internal SkinTrackBar thicknessScroll;

        private System.ComponentModel.IContainer components;
        public CombSlider() {
            InitializeComponent();
        }

        /// <summary>
        /// Container components are released only when disposing is true, before the base class
        /// disposes itself.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CombSlider));
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.sizeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.thicknessLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
            this.combWidthScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
            this.thicknessScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.combWidthScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.thicknessScroll)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.Location = new System.Drawing.Point(108, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox.TabIndex = 26;
            this.pictureBox.TabStop = false;
            // 
            // sizeLabel
            // 
            this.sizeLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
            this.sizeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.sizeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sizeLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sizeLabel.Location = new System.Drawing.Point(16, 105);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(176, 16);
            this.sizeLabel.TabIndex = 38;
            this.sizeLabel.Text = "Size";
            this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // thicknessLabel
            // 
            this.thicknessLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.thicknessLabel.BackColor = System.Drawing.Color.Transparent;
            this.thicknessLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.thicknessLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.thicknessLabel.Location = new System.Drawing.Point(16, 145);
            this.thicknessLabel.Name = "thicknessLabel";
            this.thicknessLabel.Size = new System.Drawing.Size(176, 16);
            this.thicknessLabel.TabIndex = 0;
            this.thicknessLabel.Text = "Thickness";
            this.thicknessLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // combWidthScroll
            // 
            this.combWidthScroll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.combWidthScroll.AutoSize = false;
            this.combWidthScroll.BackColor = System.Drawing.Color.Transparent;
            this.combWidthScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("combWidthScroll.BackgroundImage")));
            this.combWidthScroll.LargeChange = 10;
            this.combWidthScroll.Location = new System.Drawing.Point(8, 121);
            this.combWidthScroll.Maximum = 100;
            this.combWidthScroll.Name = "combWidthScroll";
            this.combWidthScroll.Size = new System.Drawing.Size(192, 24);
            this.combWidthScroll.TabIndex = 77;
            this.combWidthScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("combWidthScroll.ThumbNormal")));
            this.combWidthScroll.Value = 50;
            this.combWidthScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.combWidthScroll_PositionChanged);
            this.combWidthScroll.ValueChanged += new System.EventHandler(this.combWidthScroll_ValueChanged);
            // 
            // thicknessScroll
            // 
            this.thicknessScroll.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.thicknessScroll.AutoSize = false;
            this.thicknessScroll.BackColor = System.Drawing.Color.Transparent;
            this.thicknessScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("thicknessScroll.BackgroundImage")));
            this.thicknessScroll.LargeChange = 10;
            this.thicknessScroll.Location = new System.Drawing.Point(8, 160);
            this.thicknessScroll.Maximum = 100;
            this.thicknessScroll.Name = "thicknessScroll";
            this.thicknessScroll.Size = new System.Drawing.Size(192, 24);
            this.thicknessScroll.TabIndex = 78;
            this.thicknessScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("thicknessScroll.ThumbNormal")));
            this.thicknessScroll.Value = 50;
            this.thicknessScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.combWidthScroll_PositionChanged);
            this.thicknessScroll.ValueChanged += new System.EventHandler(this.combWidthScroll_ValueChanged);
            // 
            // CombSlider
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.thicknessScroll);
            this.Controls.Add(this.combWidthScroll);
            this.Controls.Add(this.thicknessLabel);
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.pictureBox);
            this.Name = "CombSlider";
            this.Size = new System.Drawing.Size(208, 184);
            this.Load += new System.EventHandler(this.CombSlider_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CombSlider_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.sizeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thicknessLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.combWidthScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.thicknessScroll)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private void CombSlider_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
		}


        /// <summary>
        /// The preview is not rebuilt here; that happens in the ValueChanged handler.
        /// </summary>
        private void combWidthScroll_PositionChanged(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args) {
            // Both sliders share this handler, so either one raises the tuning-changed
            // notification.
            base.OnTuningChanged(new EventArgs());
        }

        private void CombSlider_Load(object sender, System.EventArgs e) {	
		}

        /// <summary>
        /// Getter and setter are not symmetric: setting 0 writes 0 to the slider but reads back as
        /// 1.
        /// </summary>
        public int Length {
            get {
                // Never returns less than 1, so the mask bitmap always has a non-zero width.
                if( combWidthScroll.Value > 0 )
                    return combWidthScroll.Value;
                else
                    return 1;
            }
            // Skips the assignment when unchanged so ValueChanged does not rebuild the mask
            // needlessly.
            set{ if( combWidthScroll.Value != value)
                     combWidthScroll.Value = value; 
            }
        }
        public int Thickness {
            // Integer division: slider values 0..100 map to 0..10, and values 0..9 all give 0.
            get { return thicknessScroll.Value/10; }
            // Scaling by ten lets the getter return what was set for 0..10; e.g. Thickness = 3
            // stores 30, and 30/10 reads back 3.
            set { thicknessScroll.Value = value*10; }
        }

        //Bitmap of the comb filled with white.
        protected Image CombMask {
            get {
                //Source of comb
                GraphicsPath temp = new GraphicsPath();
                // The tooth width plus one, plus Thickness, forms the spacing period used below.
                RectangleF pattern = new RectangleF(0,0,3,pictureBox.Height);
                for( int i=0;i<pictureBox.Width;i++) {
                    // A tooth starts wherever i is a multiple of Thickness + 4 (3 px tooth plus
                    // gap); e.g. Thickness 5 puts teeth at 0, 9, 18, so larger Thickness spaces
                    // the teeth further apart.
                    if( i % (Thickness+pattern.Width+1) == 0 )
                        temp.AddRectangle(new RectangleF(i,0,pattern.Width,pattern.Height));
                }
                //Masking
                GraphicsPath e = new GraphicsPath();
                int limiter = 0;
                // Ellipse height is clipped to the preview height; width follows Length alone.
                if( pictureBox.Height < Length )
                    limiter = pictureBox.Height;
                else
                    limiter = Length;
                // E.g. Length 50 on a 40 px tall preview gives a 50 x 40 ellipse and bitmap, and
                // any teeth past x = 50 fall outside it.
                e.AddEllipse(0,0,Length,limiter);
                Region reg = new Region(e);
                // After this, only the parts of the teeth lying inside the ellipse remain.
                reg.Intersect(temp);
                // Guards the Bitmap constructor, which throws on a zero or negative size.
                if( Length <=0 || limiter <=0 )
                    return null;
                Image src = new Bitmap(Length,limiter);
                // The ellipse is already held by reg, so the path is emptied and reused for the
                // scan rectangles.
                e.Reset();
                // Region scans turn the clipped teeth into rectangles so they can be filled as a
                // path.
                RectangleF[] sc = reg.GetRegionScans(new Matrix());
                // No overlap between teeth and ellipse gives no image rather than an empty bitmap.
                if( sc.Length == 0 )
                    return null;
                e.AddRectangles(sc);
                // Only the tooth rectangles are filled white; the Graphics is released before the
                // bitmap is returned.
                using( Graphics g = Graphics.FromImage(src) ) {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillPath(Brushes.White,e);
                }
                e.Dispose();
                reg.Dispose();
                temp.Dispose();
                e = null; reg = null; temp = null;
                // Each read of CombMask builds a new bitmap, so every access yields a separate
                // image.
                return src;
            }
        }

        public void Localize(Bradanor.PrivaVio.IO.Localizer localizer) {
            // Any failure while localizing is swallowed, leaving the designer text in place.
            try {
                if( localizer == null )
                    return;

                pictureBox.Cursor = HMCursors.DefaultCursor;
                // The thickness and size keys each supply both a tooltip hint and, below, the
                // label text.
                this.toolTip.SetToolTip(this.thicknessScroll,localizer.GetHint(XmlNodes.lbl_CombSlider_Thickness));
                this.toolTip.SetToolTip(this.combWidthScroll,localizer.GetHint(XmlNodes.lbl_CombSlider_CombSize));

                thicknessLabel.Text = localizer.GetString(XmlNodes.lbl_CombSlider_Thickness);
                sizeLabel.Text = localizer.GetString(XmlNodes.lbl_CombSlider_CombSize);
            } catch(Exception) {}
        }

        /// <summary>
        /// When CombMask returns null, assigning it clears the preview.
        /// </summary>
        private void combWidthScroll_ValueChanged(object sender, System.EventArgs e) {
            // Both sliders share this handler; each change rebuilds the preview from the current
            // settings.
            pictureBox.Image = CombMask;
        }

    }
}
