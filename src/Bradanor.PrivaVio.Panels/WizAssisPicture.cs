/*
 * A wizard page that loads a photo into the shared WorkArea or clears it, and stops the wizard
 * from moving on while nothing is loaded. Localize must run first: it stores the localizer and
 * sets the button skins, texts and hints. The load button opens a file dialog at Data\ImageIn
 * beside the executable, creating that folder if needed, and adds the chosen file as a layer.
 * While the dialog is open, each change of selection draws a thumbnail into the dialog's preview
 * pane. Mouse events on both buttons pass the tooltip text to the host form, which shows the hint
 * itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.MarshalDialogs;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Summary description for WizAssisPicture.
	/// </summary>
	public class WizAssisPicture : UserControl, ILocalizable, IWizardPage
	{
		/// <summary>
		/// Set only by Localize and read by OnWizardNext and newPhotoBtn_Click, so Localize has to
		/// run before either of them.
		/// </summary>
		private Localizer		m_localizer;
 
		private Bradanor.PrivaVio.Gui.SkinButton newPhotoBtn;
		private Bradanor.PrivaVio.Gui.SkinButton clearBtn;
		/// <summary>
		/// Kept inactive, so it never pops up on its own; it only stores a hint string per button
		/// for the mouse handlers to read.
		/// </summary>
		private ToolTip toolTip;
		private Label headerLabel;
		/// <summary>
		/// Its layout names PreviewPane as the right-hand control, which openDlg_SelectionChanged
		/// looks up to draw thumbnails.
		/// </summary>
		private ExOpenFileDialog openDlg;
		private System.ComponentModel.IContainer components;

		public WizAssisPicture()
		{
			InitializeComponent();
			// Double buffering with all painting in WM_PAINT avoids flicker; UpdateStyles applies
			// the new styles to the existing window.
			SetStyle(ControlStyles.DoubleBuffer | 
				ControlStyles.AllPaintingInWmPaint, true);		

			UpdateStyles();		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WizAssisPicture));
			this.newPhotoBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.clearBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.headerLabel = new System.Windows.Forms.Label();
			this.openDlg = new Bradanor.PrivaVio.MarshalDialogs.ExOpenFileDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// newPhotoBtn
			// 
			this.newPhotoBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.newPhotoBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.newPhotoBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.newPhotoBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.newPhotoBtn.Location = new System.Drawing.Point(16, 80);
			this.newPhotoBtn.LockResize = false;
			this.newPhotoBtn.Name = "newPhotoBtn";
			this.newPhotoBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("newPhotoBtn.NormalSkin")));
			this.newPhotoBtn.ShowShadow = false;
			this.newPhotoBtn.Size = new System.Drawing.Size(192, 24);
			this.newPhotoBtn.TabIndex = 0;
			this.newPhotoBtn.Text = "Load new photo";
			this.newPhotoBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.newPhotoBtn.Click += new System.EventHandler(this.newPhotoBtn_Click);
			this.newPhotoBtn.MouseEnter += new System.EventHandler(this.clearBtn_MouseEnter);
			this.newPhotoBtn.MouseLeave += new System.EventHandler(this.clearBtn_MouseLeave);
			this.newPhotoBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clearBtn_MouseDown);
			// 
			// clearBtn
			// 
			this.clearBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.clearBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.clearBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.clearBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(91)), ((System.Byte)(178)));
			this.clearBtn.Location = new System.Drawing.Point(16, 136);
			this.clearBtn.LockResize = false;
			this.clearBtn.Name = "clearBtn";
			this.clearBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("clearBtn.NormalSkin")));
			this.clearBtn.ShowShadow = false;
			this.clearBtn.Size = new System.Drawing.Size(192, 24);
			this.clearBtn.TabIndex = 3;
			this.clearBtn.Text = "Clear editor";
			this.clearBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
			this.clearBtn.MouseEnter += new System.EventHandler(this.clearBtn_MouseEnter);
			this.clearBtn.MouseLeave += new System.EventHandler(this.clearBtn_MouseLeave);
			this.clearBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clearBtn_MouseDown);
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.headerLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(204)));
			this.headerLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(216, 69);
			this.headerLabel.TabIndex = 2;
			this.headerLabel.Text = "Select a picture to edit";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// openDlg
			// 
			this.openDlg.ControlsCaptions = new Bradanor.PrivaVio.MarshalDialogs.FileDlgControlsCaptions("", "", "", "", "", "", "");
			this.openDlg.Layout = new Bradanor.PrivaVio.MarshalDialogs.DialogLayout("", "Bradanor.PrivaVio.Gui.PreviewPane", "", "");
			this.openDlg.SelectionChanged += new System.EventHandler(this.openDlg_SelectionChanged);
			// 
			// toolTip
			// 
			this.toolTip.Active = false;
			// 
			// WizAssisPicture
			// 
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(172)), ((System.Byte)(224)), ((System.Byte)(241)));
			this.Controls.Add(this.headerLabel);
			this.Controls.Add(this.clearBtn);
			this.Controls.Add(this.newPhotoBtn);
			this.Name = "WizAssisPicture";
			this.Size = new System.Drawing.Size(216, 280);
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable interface implementation

		/// <summary>
		/// Localizes object content
		/// </summary>
		/// <param name="localizer"></param>
		public void Localize(Localizer localizer)
		{
			try
			{
				// A null localizer leaves the designer texts and skins in place and does not touch
				// m_localizer.
				if( localizer == null )
					return;
				m_localizer = localizer;

				// Each button takes its normal, active and pressed skins, its text and its hint
				// from one node, so a button's whole look changes together.
				newPhotoBtn.NormalSkin = localizer.GetImage( XmlNodes.BTN_LOAD_NEW_PHOTO_OP1 );
				newPhotoBtn.ActiveSkin = localizer.GetImage( XmlNodes.BTN_LOAD_NEW_PHOTO_OP1, XmlAttributes.ACTIVE_SKIN );
				newPhotoBtn.PressedSkin = localizer.GetImage( XmlNodes.BTN_LOAD_NEW_PHOTO_OP1, XmlAttributes.PRESSED_SKIN );		
				newPhotoBtn.Text		= localizer.GetString( XmlNodes.BTN_LOAD_NEW_PHOTO_OP1 );
				toolTip.SetToolTip(newPhotoBtn, localizer.GetHint(XmlNodes.BTN_LOAD_NEW_PHOTO_OP1));
		

				clearBtn.NormalSkin		= localizer.GetImage( XmlNodes.BTN_LOAD_CLEAR_EDITOR_OP1 );
				clearBtn.ActiveSkin		= localizer.GetImage( XmlNodes.BTN_LOAD_CLEAR_EDITOR_OP1, XmlAttributes.ACTIVE_SKIN );
				clearBtn.PressedSkin	= localizer.GetImage( XmlNodes.BTN_LOAD_CLEAR_EDITOR_OP1, XmlAttributes.PRESSED_SKIN );		
				clearBtn.Text			= localizer.GetString( XmlNodes.BTN_LOAD_CLEAR_EDITOR_OP1 );
				toolTip.SetToolTip(clearBtn, localizer.GetHint(XmlNodes.BTN_LOAD_CLEAR_EDITOR_OP1));

				headerLabel.Text = localizer.GetString( XmlNodes.LBL_LOAD_PICTURE_HEADER );
			}
			catch( Exception exc )
			{
				throw exc;
			}
		}

		#endregion

		#region IWizardPage interface implementation
		/// <summary>
		/// When presses the next, this is called by sheet
		/// </summary>
		/// <param name="wizSheet"></param>
		/// <returns></returns>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			// Returns -1 after a warning while the work area has no layers, and 0 as soon as any
			// layer exists.
			if( WorkArea.Instance.HasLayers == false )
			{
				MessageShower.ShowWarningOK( m_localizer.GetString( XmlNodes.WIZ_ASSIS_LOAD_FIRST ) );
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// When presses the back, this is called by sheet
		/// </summary>
		/// <param name="wizSheet"></param>
		/// <returns></returns>
		public int OnWizardBack(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// When presses the finish, this is called by sheet
		/// </summary>
		/// <param name="wizSheet"></param>
		/// <returns></returns>
		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		/// <summary>
		/// Sheet calls this when page is activated
		/// </summary>
		/// <param name="wizSheet"></param>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
		}

		#endregion

		#region Events

		/// <summary>
		/// Clear button mouse down. Hide hints.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clearBtn_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			(FindForm() as IHintNotify).HideHint();
		}

		/// <summary>
		/// Clear button mouse enter. Show Hints.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clearBtn_MouseEnter(object sender, System.EventArgs e)
		{		
			(FindForm() as IHintNotify).ShowHint( toolTip.GetToolTip(sender as Control) );
		}

		/// <summary>
		/// Clear button mouse leave. Hide hints.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clearBtn_MouseLeave(object sender, System.EventArgs e)
		{
			(FindForm() as IHintNotify).HideHint();
		}

		/// <summary>
		/// This is called when clicked the create new photo button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void newPhotoBtn_Click(object sender, System.EventArgs e)
		{
			openDlg.Title = m_localizer.GetString( XmlNodes.LAYOUT_MAIN_OPEN_TITLE );

			// The trailing separator is trimmed before the folder is appended: "C:\App\" becomes
			// "C:\App", then "C:\App\Data\ImageIn".
			string appPath = System.IO.Path.GetDirectoryName( Application.ExecutablePath );
			if( appPath.EndsWith("\\") == true )
				appPath = appPath.Substring(0,appPath.Length-1);		
			string dataPath = appPath + "\\Data\\ImageIn";
			if( Directory.Exists( dataPath ) == false )
				Directory.CreateDirectory( dataPath );
			openDlg.InitialDirectory = dataPath;

			openDlg.Filter = this.m_localizer.GetString( XmlNodes.LAYOUT_MAIN_OPEN_FILTER );		
			
			if( openDlg.ShowDialog() == DialogResult.OK )
			{
				if( WorkArea.Instance != null )
				{
					// to preserve the depth of base layer. It is automatically added in
					// front positioned layers.
					int oldIndex = -1;		
					// When a front photo exists, the base layer's position is recorded, and the
					// layer is then dropped both as base and from the list, so the new photo can
					// take its slot.
					if( WorkArea.Instance.HasFrontPhoto == true && 
						WorkArea.Instance.HasFrontPhoto == true )
					{
						oldIndex = WorkArea.Instance.Layers.IndexOf(WorkArea.Instance.BaseLayer);						
						Layer L = WorkArea.Instance.BaseLayer;

						WorkArea.Instance.RemoveBaseLayer();
						WorkArea.Instance.RemoveLayer(L);
					}

					WorkArea.Instance.AddLayer(openDlg.FileName, false);

					// The new layer is taken to be the last in Layers and moves back to the old
					// base position; the bound check skips the move when oldIndex is 3 but only 3
					// layers remain.
					if( oldIndex != -1 && oldIndex < WorkArea.Instance.Layers.Count )
						WorkArea.Instance.Layers.Move(WorkArea.Instance.Layers[WorkArea.Instance.Layers.Count - 1], oldIndex);
				}
			}
		}

		/// <summary>
		/// This is called when clicked the clear display button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void clearBtn_Click(object sender, System.EventArgs e)
		{
			if( WorkArea.Instance != null )
			{
				// Removes the base layer first and then every remaining layer.
				WorkArea.Instance.RemoveBaseLayer();
				WorkArea.Instance.RemoveLayers();
			}
		}
		
		/// <summary>
		/// This is called when the file changed. Update thumbnail picture
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void openDlg_SelectionChanged(object sender, System.EventArgs e)
		{
			// If the right control is not a PreviewPane, or nothing is selected, the preview stays
			// unchanged.
			PreviewPane prevPane = openDlg.RightControl as PreviewPane;			
			if( openDlg.FileName.Trim() != "" && prevPane != null )
			{
				try
				{
					Image res = DrawHelper.GetResampleThumb( Bradanor.PrivaVio.IO.HMImageLoader.ImageFromFile( openDlg.FileName ), prevPane.Size );
				
					prevPane.pictureBox.Image = res;
				}
				catch(Exception exc)
				{
					// If a file cannot be loaded or resampled, the preview is emptied so it never
					// shows the previous file's thumbnail.
					Console.WriteLine( exc.Message );
					prevPane.pictureBox.Image = null;
				}
			}
		}
		#endregion
	}
}
