/*
 * Shows a fixed-size, topmost dialog whose face is a background image taken from the shared
 * Localizer, with a single label drawn over it. On load the image is fetched and a clone is handed
 * to SetBitmap. Each Description set paints every SkinLabel onto a fresh clone of that image and
 * hands the result to SetBitmap. Localize only restyles the label and ignores any failure.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace PrivaVio
{
	public class ScreenDlg : AlphaForm, ILocalizable
	{
		Bradanor.PrivaVio.Gui.SkinLabel decriptionLabel;
		private System.ComponentModel.Container components = null;

		public ScreenDlg()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.decriptionLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.decriptionLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// decriptionLabel
			// 
			this.decriptionLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.decriptionLabel.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.decriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.decriptionLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.decriptionLabel.Location = new System.Drawing.Point(139, 93);
			this.decriptionLabel.Name = "decriptionLabel";
			this.decriptionLabel.Size = new System.Drawing.Size(176, 23);
			this.decriptionLabel.TabIndex = 0;
			this.decriptionLabel.Text = "Description";
			this.decriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ScreenDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(320, 121);
			this.Controls.Add(this.decriptionLabel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScreenDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ScreenDlg";
			this.TopMost = true;
			this.SizeChanged += new System.EventHandler(this.ScreenDlg_SizeChanged);
			this.Load += new System.EventHandler(this.ScreenDlg_Load);
			((System.ComponentModel.ISupportInitialize)(this.decriptionLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Localize the screen dialog
		/// </summary>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer keeps the designer font and colour.
				if (localizer == null) return;

				XmlNodes node = XmlNodes.ScreenDlg;
				this.decriptionLabel.Font = localizer.GetFont(node);
				this.decriptionLabel.ForeColor = localizer.GetTextColor(node);
			}
			catch
			{
			}
		}

		#region Event handlers
		private void ScreenDlg_SizeChanged(object sender, EventArgs e)
		{
		}

		private void ScreenDlg_Load(object sender, EventArgs e)
		{
			// Skipped in the designer, so no skin image loads there.
			if (Localizer.Instance != null && !this.DesignMode)
			{
				BackgroundImage = Localizer.Instance.GetImage(XmlNodes.ScreenImage);
				if (BackgroundImage != null)
					this.SetBitmap(BackgroundImage.Clone() as Bitmap);
			}
		}
		#endregion Event handlers

		#region Properties
		public string Description
		{
			get { return decriptionLabel.Text; }
			set 
			{ 
				decriptionLabel.Text = value; 
				// With no usable background, only the label text changes and nothing is repainted.
				if (BackgroundImage == null || 
					BackgroundImage.PixelFormat == System.Drawing.Imaging.PixelFormat.DontCare)
					return;

				Bitmap newBitmap = BackgroundImage.Clone() as Bitmap;

				using (Graphics graphics = Graphics.FromImage(newBitmap))
				{
					graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

					Graphics control_graphics = this.CreateGraphics();
					foreach (Control c in Controls)
					{
						GraphicsState state = graphics.Save();
						if (c is Bradanor.PrivaVio.Gui.SkinLabel)
						{
							// Screen DPI over bitmap DPI, e.g. 96 / 72 gives about 1.33.
							float dpi_x = control_graphics.DpiX / graphics.DpiX;
							float dpi_y = control_graphics.DpiY / graphics.DpiY;
							graphics.ScaleTransform(dpi_x, dpi_y);

							// Append puts the offset after the scale, so c.Left and c.Top are not
							// scaled.
							graphics.TranslateTransform(c.Left, c.Top, System.Drawing.Drawing2D.MatrixOrder.Append);
							((Bradanor.PrivaVio.Gui.SkinLabel)c).DrawControl(graphics);
						}
						// Restoring clears this label's transform so offsets don't stack for the
						// next control.
						graphics.Restore(state);
					}
					control_graphics.Dispose();
					this.SetBitmap(newBitmap);
				}
			}

		}
		#endregion Properties
	}
}
