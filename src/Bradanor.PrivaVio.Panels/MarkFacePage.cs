#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;

#endregion

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Page 1 of the main window, shown when a new photo asks for its face to be marked
	/// (WorkArea.MarkFace). The contours (face, eyes, eyelids, lips) stand as points over the
	/// photo and the user drags them to fit; Recognize places them afresh. Next keeps the
	/// contours, which makes the work area's contours aligned. Reached from the summary page
	/// ("edit contours") the page edits the contours and Next or Back returns there.
	/// </summary>
	public class MarkFacePage : TransparentControl, ILocalizable, IWizardPage
	{
		private System.ComponentModel.IContainer components;

		private SkinLabel headerLabel;
		private SkinLabel infoLabel;
		private PictureBox sampleBox;
		private SkinButton recognizeBtn;
		private ToolTip toolTip;

		private Localizer m_localizer;
		private bool m_bEditing;

		public MarkFacePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MarkFacePage));
			this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.infoLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.sampleBox = new System.Windows.Forms.PictureBox();
			this.recognizeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sampleBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.recognizeBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.headerLabel.Size = new System.Drawing.Size(232, 24);
			this.headerLabel.TabIndex = 0;
			this.headerLabel.Text = "Mark the face";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.infoLabel.BackColor = System.Drawing.Color.Transparent;
			this.infoLabel.Location = new System.Drawing.Point(4, 24);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.infoLabel.Size = new System.Drawing.Size(224, 120);
			this.infoLabel.TabIndex = 1;
			this.infoLabel.Text = "Info";
			this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// sampleBox
			// 
			this.sampleBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.sampleBox.BackColor = System.Drawing.Color.Transparent;
			this.sampleBox.Image = ((System.Drawing.Image)(resources.GetObject("sampleBox.Image")));
			this.sampleBox.Location = new System.Drawing.Point(36, 152);
			this.sampleBox.Name = "sampleBox";
			this.sampleBox.Size = new System.Drawing.Size(160, 200);
			this.sampleBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.sampleBox.TabIndex = 2;
			this.sampleBox.TabStop = false;
			// 
			// recognizeBtn
			// 
			this.recognizeBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.recognizeBtn.BackColor = System.Drawing.Color.Transparent;
			this.recognizeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.recognizeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.recognizeBtn.ForeColor = System.Drawing.Color.White;
			this.recognizeBtn.Location = new System.Drawing.Point(20, 368);
			this.recognizeBtn.LockResize = false;
			this.recognizeBtn.Name = "recognizeBtn";
			this.recognizeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("recognizeBtn.NormalSkin")));
			this.recognizeBtn.Size = new System.Drawing.Size(192, 28);
			this.recognizeBtn.TabIndex = 3;
			this.recognizeBtn.Text = "Recognize";
			this.recognizeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.recognizeBtn.UseVisualStyleBackColor = false;
			this.recognizeBtn.Click += new System.EventHandler(this.recognizeBtn_Click);
			// 
			// MarkFacePage
			// 
			this.Controls.Add(this.recognizeBtn);
			this.Controls.Add(this.sampleBox);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.headerLabel);
			this.Name = "MarkFacePage";
			this.Size = new System.Drawing.Size(232, 573);
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.infoLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sampleBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.recognizeBtn)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			if(localizer == null)
				return;
			m_localizer = localizer;
			this.Cursor = HMCursors.DefaultCursor;

			recognizeBtn.Text = localizer.GetString(XmlNodes.RecognizeButton);
			recognizeBtn.NormalSkin = localizer.GetImage(XmlNodes.RecognizeButton);
			recognizeBtn.ActiveSkin = localizer.GetImage(XmlNodes.RecognizeButton, XmlAttributes.ActiveBitmap);
			recognizeBtn.PressedSkin = localizer.GetImage(XmlNodes.RecognizeButton, XmlAttributes.PressedBitmap);
			toolTip.SetToolTip(recognizeBtn, localizer.GetHint(XmlNodes.RecognizeButton));

			headerLabel.Font = localizer.GetFont(XmlNodes.HeaderFont);
			headerLabel.ForeColor = localizer.GetTextColor(XmlNodes.HeaderFont);
			infoLabel.Font = localizer.GetFont(XmlNodes.TipsFont);
			infoLabel.ForeColor = localizer.GetColor(XmlNodes.TextTips, XmlAttributes.TextColor);

			ShowCaptions();
		}

		#endregion

		/// <summary>
		/// The header, the text and the picture follow the page's state: editing contours from the
		/// summary page (MarkerEdit*), contours on the photo to fit (MarkerPageInfoSetPoints and
		/// its picture), or none yet (MarkerPageInfo and the sample image). A picture the language
		/// file does not give keeps the one shown.
		/// </summary>
		private void ShowCaptions()
		{
			if(m_localizer == null)
				return;
			WorkArea workArea = WorkArea.Instance;
			Image picture;
			if(m_bEditing)
			{
				headerLabel.Text = m_localizer.GetString(XmlNodes.MarkerEditHeader);
				infoLabel.Text = m_localizer.GetString(XmlNodes.MarkerEditInfo);
				picture = m_localizer.GetImage(XmlNodes.MarkerEditSymbol);
			}
			else if(workArea != null && workArea.ContoursAligned)
			{
				headerLabel.Text = m_localizer.GetString(XmlNodes.MarkerPageHeader);
				infoLabel.Text = m_localizer.GetString(XmlNodes.MarkerPageInfoSetPoints);
				picture = m_localizer.GetImage(XmlNodes.MarkerPageSetPointsPicture);
			}
			else
			{
				headerLabel.Text = m_localizer.GetString(XmlNodes.MarkerPageHeader);
				infoLabel.Text = m_localizer.GetString(XmlNodes.MarkerPageInfo);
				picture = m_localizer.GetImage(XmlNodes.MarkerPageSampleImage);
			}
			if(picture != null)
				sampleBox.Image = picture;
		}

		/// <summary>
		/// Places the contour template on the photo again (the work area's face-recognition
		/// stand-in, between FaceParsing and FaceParsingEnd) and shows its points.
		/// </summary>
		private void recognizeBtn_Click(object sender, System.EventArgs e)
		{
			WorkArea workArea = WorkArea.Instance;
			if(workArea == null || !workArea.HasFrontPhoto)
			{
				MessageShower.ShowWarningOK(XmlNodes.NoPhotoWarning);
				return;
			}
			workArea.ParseFace();
			workArea.ShowContours();
			ShowCaptions();
		}

		/// <summary>
		/// The page a return entry keyed by this page names (the summary page's "edit contours"
		/// sets one) becomes the next page, once: the entry is removed.
		/// </summary>
		private void GoToReturnEntry(IWizardSheet wizSheet)
		{
			int index = wizSheet.Pages.IndexOf(this);
			if(index != -1 && wizSheet.EntryPoints.Contains((Core.Panels)index))
			{
				wizSheet.NextActivePage = Convert.ToInt32(wizSheet.EntryPoints[(Core.Panels)index]);
				wizSheet.EntryPoints.Remove((Core.Panels)index);
			}
		}

		#region IWizardPage Members

		/// <summary>
		/// Keeps the contours as the user fitted them: refused (-1) without a photo or without
		/// contours on it. The points are hidden when the page is left.
		/// </summary>
		public int OnWizardNext(IWizardSheet wizSheet)
		{
			WorkArea workArea = WorkArea.Instance;
			if(workArea == null || !workArea.HasFrontPhoto)
			{
				MessageShower.ShowWarningOK(XmlNodes.NoPhotoWarning);
				return -1;
			}
			if(!workArea.ContoursAligned)
			{
				MessageShower.ShowWarningOK(XmlNodes.MarkPhotoWarning);
				return -1;
			}
			workArea.RemoveItems(typeof(Outline));
			GoToReturnEntry(wizSheet);
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			WorkArea workArea = WorkArea.Instance;
			if(workArea != null)
				workArea.RemoveItems(typeof(Outline));
			GoToReturnEntry(wizSheet);
			return 0;
		}

		/// <summary>
		/// Shows the work area without the face preview, unlocks its items so the points can be
		/// dragged and shows the contours the photo has.
		/// </summary>
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			WorkArea workArea = WorkArea.Instance;
			if(workArea == null)
				return;
			int index = wizSheet.Pages.IndexOf(this);
			m_bEditing = index != -1 && wizSheet.EntryPoints.Contains((Core.Panels)index);
			if(wizSheet is IActionNotify)
				((IActionNotify)wizSheet).SwitchView(0);
			workArea.LockItems = false;
			if(workArea.ContoursAligned)
				workArea.ShowContours();
			recognizeBtn.Enabled = workArea.HasFrontPhoto;
			ShowCaptions();
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion
	}
}
