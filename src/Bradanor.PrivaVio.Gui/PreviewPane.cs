/*
 * A preview panel with a picture box above a strip shared by a size label and a "save with
 * snapshots" checkbox, both placed at (8,135). The checkbox text is localized on load when a
 * Localizer instance exists. The Show methods toggle visibility and bring the shown control to the
 * front. When both controls are hidden, the picture box grows into the strip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui
{
    public class PreviewPane : System.Windows.Forms.UserControl
    {
		public System.Windows.Forms.PictureBox pictureBox;
        private SkinCheckbox saveWithSnapShot;
        private SkinLabel sizeLabel;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PreviewPane()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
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
        private void InitializeComponent()
        {
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.saveWithSnapShot = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.sizeLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox.Location = new System.Drawing.Point(8, 8);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new System.Drawing.Size(200, 126);
			this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBox.TabIndex = 0;
			this.pictureBox.TabStop = false;
			// 
			// saveWithSnapShot
			// 
			this.saveWithSnapShot.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.saveWithSnapShot.Cursor = System.Windows.Forms.Cursors.Hand;
			this.saveWithSnapShot.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.saveWithSnapShot.Location = new System.Drawing.Point(8, 135);
			this.saveWithSnapShot.Name = "saveWithSnapShot";
			this.saveWithSnapShot.Size = new System.Drawing.Size(200, 24);
			this.saveWithSnapShot.TabIndex = 1;
			this.saveWithSnapShot.Text = "Save with snapshots";
			// 
			// sizeLabel
			// 
			this.sizeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sizeLabel.BackColor = System.Drawing.Color.Transparent;
			this.sizeLabel.Location = new System.Drawing.Point(8, 135);
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(200, 23);
			this.sizeLabel.TabIndex = 2;
			this.sizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PreviewPane
			// 
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.sizeLabel);
			this.Controls.Add(this.saveWithSnapShot);
			this.Name = "PreviewPane";
			this.Size = new System.Drawing.Size(216, 160);
			this.Load += new System.EventHandler(this.PreviewPane_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Without a Localizer instance, the designer text "Save with snapshots" stays.
		/// </summary>
		private void PreviewPane_Load(object sender, System.EventArgs e) {
			Localizer loc = Localizer.Instance;
			if (loc != null) {
				saveWithSnapShot.Text = loc.GetString(XmlNodes.IdSaveWithSnapShot);
			}
		}

		public string SizeInfo {
			get { return sizeLabel.Text; }
			set {	sizeLabel.Text = value; }
		}

		public bool SaveWithSnapshots {
			get { return saveWithSnapShot.Checked; }
			set { saveWithSnapShot.Checked = value; }
		}

		/// <summary>
		/// The label and checkbox overlap, so the shown one is brought to the front. Each call that
		/// finds both hidden adds 16 pixels to the picture box: two such calls add 32, and showing
		/// a control again does not shrink it. Visible reads false while the pane itself is hidden,
		/// so before the pane is shown both controls count as hidden.
		/// </summary>
		public void ShowSizeLabel(bool show) {
			sizeLabel.Visible = show;
			if (show == true) {
				sizeLabel.BringToFront();
			}
			if (!saveWithSnapShot.Visible && !sizeLabel.Visible) {				
				this.pictureBox.Height += 16;
			}
		}

		/// <summary>
		/// Mirrors ShowSizeLabel for the checkbox, with the same 16-pixel growth rule.
		/// </summary>
		public void ShowSnapshotCheckbox(bool show) {
			saveWithSnapShot.Visible = show;
			if (show == true) {
				saveWithSnapShot.BringToFront();
			}
			if (!saveWithSnapShot.Visible && !sizeLabel.Visible) {				
				this.pictureBox.Height += 16;
			}
		}
    }
}
