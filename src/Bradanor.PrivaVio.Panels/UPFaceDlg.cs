/*
 * A 192x192 dialog hosts one face panel and registers itself as the static instance when
 * constructed; Dispose clears that instance only when disposing is true. TryShow ties its
 * visibility to the two selector pages and to whether the panel holds a face image.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	public class UPFaceDlg : AlphaForm
	{
		private UPFacePanel upFacePanel;
		private System.ComponentModel.Container components = null;
		private static UPFaceDlg instance;
		
		public UPFaceDlg()
		{
			InitializeComponent();

			UPFaceDlg.instance = this;
			
			this.Cursor = HMCursors.DefaultCursor;
		}
		
		public static UPFaceDlg Instance
		{
			get
			{
				return instance;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				UPFaceDlg.instance = null;
			}
			base.Dispose( disposing );
		}
        
		#region Vindows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UPFaceDlg));
			this.upFacePanel = new Bradanor.PrivaVio.Panels.UPFacePanel();
			this.SuspendLayout();
			// 
			// upFacePanel
			// 
			this.upFacePanel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right)));
			this.upFacePanel.BackColor = System.Drawing.Color.Transparent;
			this.upFacePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("upFacePanel.BackgroundImage")));
			this.upFacePanel.ColorTypeName = "";
			this.upFacePanel.Location = new System.Drawing.Point(0, 0);
			this.upFacePanel.Name = "upFacePanel";
			this.upFacePanel.Size = new System.Drawing.Size(192, 192);
			this.upFacePanel.TabIndex = 0;
			// 
			// UPFaceDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(192, 192);
			this.Controls.Add(this.upFacePanel);
			this.Name = "UPFaceDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.ResumeLayout(false);
		}
		#endregion
		
		public void TryShow()
		{
			// The dialog is visible only while the face-type or color-type page is visible and
			// FaceImage is non-null; otherwise it is hidden.
			this.Visible = (UPFaceType.Instance != null && UPFaceType.Instance.Visible
				|| UPColorType.Instance != null && UPColorType.Instance.Visible)
				&& UPFacePanel.FaceImage != null;
		}
	}
}
