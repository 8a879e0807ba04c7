/*
 * A wizard page lets the user pick face form, eyes, lips and hair from combos that show image
 * thumbnails, and previews each choice in a separate face dialog. OnLoad builds the combos, wires
 * the four part combos to partFormCombo_SelectedIndexChanged, and fills their image lists. A
 * selection loads the matching picture into UPFacePanel.Instance, creating UPFaceDlg on first use.
 * Static members reach the page through the last constructed instance, and reading the profile
 * goes through WorkArea.Instance.UserProfile. A project load clears the preview parts and combo
 * selections, then calls SetComboValues.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Core.UserProfileUIDataMembers;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Panels
{
	public class UPFaceType : UPParamSelector, ILocalizable, IWizardPage
	{
		private ImageList faceFormImgLst;
		private ImageList eyesImgLst;
		private ImageList lipsImgLst;
		private System.ComponentModel.IContainer components;
		private SkinLabel headerLabel;
		private ImageList hairsImgLst;

		private static UPFaceType instance;

		public UPFaceType()
		{
			InitializeComponent();
			// The newest page replaces the static instance, which GetUserParameterId and
			// FaceTypeChoicesFilled read.
			UPFaceType.instance = this;
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.UpdateStyles();
			// The subscription is made only if a WorkArea exists when the page is constructed;
			// otherwise project loads never reset this page.
			if(WorkArea.Instance != null)
			{
				WorkArea.Instance.ProjectLoaded += workArea_ProjectLoaded;
			}
		}
		internal static UPFaceType Instance
		{
			get
			{
				return UPFaceType.instance;
			}
		}
	
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
        
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.faceFormImgLst = new ImageList(this.components);
			this.eyesImgLst = new ImageList(this.components);
			this.lipsImgLst = new ImageList(this.components);
			this.headerLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.hairsImgLst = new ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// container
			// 
			this.container.Location = new System.Drawing.Point(8, 32);
			this.container.Name = "container";
			this.container.Size = new System.Drawing.Size(216, 440);
			// 
			// faceFormImgLst
			// 
			this.faceFormImgLst.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.faceFormImgLst.ImageSize = new System.Drawing.Size(82, 100);
			this.faceFormImgLst.TransparentColor = System.Drawing.Color.White;
			// 
			// eyesImgLst
			// 
			this.eyesImgLst.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.eyesImgLst.ImageSize = new System.Drawing.Size(120, 64);
			this.eyesImgLst.TransparentColor = System.Drawing.Color.White;
			// 
			// lipsImgLst
			// 
			this.lipsImgLst.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.lipsImgLst.ImageSize = new System.Drawing.Size(51, 48);
			this.lipsImgLst.TransparentColor = System.Drawing.Color.White;
			// 
			// headerLabel
			// 
			this.headerLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)	| AnchorStyles.Right)));
			this.headerLabel.BackColor = System.Drawing.Color.Transparent;
			this.headerLabel.Location = new System.Drawing.Point(0, 0);
			this.headerLabel.Name = "headerLabel";
			this.headerLabel.Size = new System.Drawing.Size(232, 24);
			this.headerLabel.TabIndex = 6;
			this.headerLabel.Text = "Hairstyle id:";
			this.headerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// hairsImgLst
			// 
			this.hairsImgLst.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.hairsImgLst.ImageSize = new System.Drawing.Size(82, 100);
			this.hairsImgLst.TransparentColor = System.Drawing.Color.White;
			// 
			// UPFaceType
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.headerLabel);
			this.Name = "UPFaceType";
			this.Controls.SetChildIndex(this.container, 0);
			this.Controls.SetChildIndex(this.headerLabel, 0);
			((System.ComponentModel.ISupportInitialize)(this.headerLabel)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		#region IWizardPage Members

		public void Localize(Localizer localizer)
		{
			Cursor = HMCursors.DefaultCursor;
			headerLabel.Text = localizer.GetString(XmlNodes.face_and_hair_description);
			headerLabel.Font = localizer.GetFont(XmlNodes.notes_and_slider_title);
			headerLabel.ForeColor = localizer.GetTextColor(XmlNodes.notes_and_slider_title);
		}

		public int OnWizardNext(IWizardSheet wizSheet)
		{
			return 0;
		}

		public int OnWizardBack(IWizardSheet wizSheet)
		{
			UPFaceDlg.Instance.Hide();
			// The page's position is used as a Panels key: if an entry point is recorded for it,
			// Back jumps to the stored page and removes the entry so it is used once.
			int index = wizSheet.Pages.IndexOf(this);
			if(index != -1 && wizSheet.EntryPoints.Contains((Bradanor.PrivaVio.Core.Panels)index))
			{
				wizSheet.NextActivePage = Convert.ToInt32(wizSheet.EntryPoints[(Bradanor.PrivaVio.Core.Panels)index]);
				wizSheet.EntryPoints.Remove((Bradanor.PrivaVio.Core.Panels)index);
			}
			return 0;
		}

		#endregion
		
		/// <summary>
		/// Fills up the comboBox with a given UserParameter_id from the given DataTable
		/// </summary>
		private void FillCombo(UserParameter UP_id, SkinCombo combo, DataTable dt)
		{
			combo.DataSource = dt;
			combo.Items.Clear();
			// Rows are filtered by parameter id and sorted by value id, so combo item i matches
			// row i; the selection handler and GetUserParameterId rely on the same order.
			DataRow[] rows = dt.Select("user_parameter_id = " + Convert.ToInt32(UP_id).ToString(), "user_parameter_value_id ASC");
			for(int i = 0; i < rows.Length; i++)
			{
				combo.Items.Add(rows[i]["value_name"]);
			}
		}
		
		private void FillComboCheckBoxes(UserParameter UP_id, CheckComboBox combo, DataTable dt)
		{
			combo.DataSource = dt;
			combo.Items.Clear();
			DataRow[] rows = dt.Select("user_parameter_id = " + Convert.ToInt32(UP_id).ToString(), "user_parameter_value_id ASC");
			for(int i = 0; i < rows.Length; i++)
			{
				CheckBox chk = new CheckBox();
				chk.Text = rows[i]["value_name"].ToString();
				combo.Items.Add(chk);
			}
		}
		
		/// <summary>
		/// Attaches Image to each thumb and creates the ImageList
		/// </summary>
		private void FillComboWithThumbs(UserParameter UP_id, SkinCombo combo, DataTable dt, string imgPath)
		{
			// The combo's image list is cleared and rebuilt in row order; imgPath is joined to the
			// file name directly, so it must end with a separator.
			ImageList imgLst = combo.ImageList;
			combo.DataSource = dt;
			imgLst.Images.Clear();
			combo.Items.Clear();
			DataRow[] rows = dt.Select("user_parameter_id = " + Convert.ToInt32(UP_id).ToString(), "user_parameter_value_id ASC");
			for(int i = 0; i < rows.Length; i++)
			{
				string fileName = rows[i]["value"].ToString();
				using(Image img = Image.FromFile(imgPath + fileName))
				{
					Image thumb = DrawHelper.GetResampleThumb(img, imgLst.ImageSize);
					int x, y;
					Image thumbWithFrame = new Bitmap(imgLst.ImageSize.Width, imgLst.ImageSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					using(Graphics g = Graphics.FromImage(thumbWithFrame))
					{
						// Centering example: in an 82x100 frame, an 82x80 thumb gets x = 0 and y =
						// 10.
						x = (thumbWithFrame.Width - thumb.Width) >> 1;
						y = (thumbWithFrame.Height - thumb.Height) >> 1;
						g.FillRectangle(Brushes.White, new Rectangle(Point.Empty, thumbWithFrame.Size));
						g.DrawImage(thumb, x, y);
					}
					imgLst.Images.Add(thumbWithFrame);
					// Only the resampled thumb is disposed; the framed bitmap stays in the image
					// list.
					thumb.Dispose();
					combo.Items.Add(rows[i]["value_name"]);
				}
			}
		}
		
		#region IWizardPage Members

		/// <summary>
		/// The profile stores a 1-based position: a stored value of 2 selects the second row for
		/// parameter up, sorted by value id, and returns its user_parameter_value_id. The result is
		/// null if the key is absent, the position is out of range, or a SkinCombo with no
		/// DataSource is reached first, since that ends the scan.
		/// </summary>
		internal static object GetUserParameterId(int up)
		{
			Hashtable UPvals = WorkArea.Instance.UserProfile;
			if(!UPvals.Contains(up))
				return null;
			
			foreach(Control c in instance.container.Controls)
			{
				if(c.Tag != null && HMHelper.IsInt(c.Tag.ToString()))
				{
					if(c is SkinCombo)
					{
						DataTable dt = ((SkinCombo)c).DataSource;
						if(dt == null)
							break;
						DataRow[] rows = dt.Select("user_parameter_id = " + Convert.ToInt32(up).ToString(), "user_parameter_value_id ASC");
						
						int index = Convert.ToInt32(UPvals[up]) - 1;
						if(index < rows.Length && index >= 0)
						{
							return rows[index]["user_parameter_value_id"];
						}
					}
				}
			}
			
			return null;
		}
		
		public void OnPageSetActive(IWizardSheet wizSheet)
		{
			// Pending window messages are processed before the view switch and combo restore.
			Application.DoEvents();
			
			Form f = FindForm();
			if(f is IActionNotify)
				((IActionNotify)f).SwitchView((int)MenuActions.Orientation);
			
			// Combo values are restored before TryShow so the dialog's visibility reflects them.
			SetComboValues();
			UPFaceDlg.Instance.TryShow();
		}

		public int OnWizardFinish(IWizardSheet wizSheet)
		{
			return 0;
		}

		#endregion

		private void partFormCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			SkinCombo combo = sender as SkinCombo;
			DataTable dt = combo.DataSource;
			if(dt == null)
				return;

			string path = Preferencer.CurrentDir;
			if(path.EndsWith("\\"))
				path = path.Substring(0, path.Length - 1);

			// The folder defaults to faces and is overridden by the combo's Tag for eyes, lips or
			// hair.
			string imgDir = HMHelper.FacesPath;
			if(UserParameter.Eyes_form.Equals(combo.Tag))
				imgDir = HMHelper.EyesPath;
			if(UserParameter.Lips_form.Equals(combo.Tag))
				imgDir = HMHelper.LipsPath;
			if(UserParameter.Hair_type.Equals(combo.Tag))
				imgDir = HMHelper.HairsPath;

			DataRow[] rows = dt.Select(string.Format("user_parameter_id = {0}", combo.Tag), "user_parameter_value_id ASC");
			// The dialog is created lazily; its constructor registers it as the instance. It is
			// placed at the work area parent's left edge, bottom-aligned with the work area.
			if(UPFaceDlg.Instance == null)
			{
				UPFaceDlg dlg = new UPFaceDlg();
				dlg.Owner = FindForm();
				dlg.Location = new Point(WorkArea.Instance.Parent.Left, WorkArea.Instance.Bottom - dlg.Height);
			}
			// With no selection (index -1), no part is loaded, but visibility is still
			// re-evaluated.
			if(combo.SelectedIndex >= 0 && combo.SelectedIndex < rows.Length)
			{
				UPFacePanel.Instance.LoadPart(imgDir + "\\" + rows[combo.SelectedIndex]["value"].ToString(), (int)combo.Tag);
			}
			UPFaceDlg.Instance.TryShow();
		}

		/// <summary>
		/// True only when every SkinCombo in the container has a selection; false when no page
		/// exists.
		/// </summary>
		public static bool FaceTypeChoicesFilled
		{
			get
			{
				if(instance == null)
					return false;
				bool filled = true;
				foreach(Control c in instance.container.Controls)
				{
					if(c is SkinCombo)
					{
						filled &= ((SkinCombo)c).SelectedIndex >= 0;
					}
				}
				return filled;
			}
		}

		private void workArea_ProjectLoaded(object sender, System.EventArgs e)
		{
			if(UPFacePanel.Instance != null)
				UPFacePanel.Instance.ClearParts();
			// CheckComboBox is tested first, so a check combo is reset by clearing its bit value,
			// not its index.
			foreach(Control c in container.Controls)
			{
				if(c is CheckComboBox)
				{
					((CheckComboBox)c).BitwiseValue64 = 0;
				}
				else if(c is SkinCombo)
				{
					((SkinCombo)c).SelectedIndex = -1;
				}
			}

			SetComboValues();
		}
		
		protected override void OnLoad(EventArgs e)
		{
			UserParameter userParameter = new UserParameter();
			userParameter.Localize(Localizer.Instance);

			// Combos must exist before the loop below can wire handlers and thumbnails.
			this.LoadCombosAndCreateLayout(1);
			base.OnLoad (e);
			// Only combos whose Tag is one of these four part ids get a handler and thumbnails;
			// other tagged combos are skipped.
			Hashtable keyValue = new Hashtable();
			keyValue.Add(UserParameter.Face_form, HMHelper.FacesPath);
			keyValue.Add(UserParameter.Eyes_form, HMHelper.EyesPath);
			keyValue.Add(UserParameter.Lips_form, HMHelper.LipsPath);
			keyValue.Add(UserParameter.Hair_type, HMHelper.HairsPath);
			foreach(Control c in this.container.Controls)
			{
				if(c is ComboBox && c.Tag != null)
				{
					if(!keyValue.Contains((int)c.Tag))
						continue;
					SkinCombo cmb = c as SkinCombo;
					cmb.SelectedIndexChanged += new EventHandler(partFormCombo_SelectedIndexChanged);
					string dir = keyValue[(int)c.Tag].ToString();
					if(UserParameter.Face_form == (int)c.Tag)
						cmb.ImageList = this.faceFormImgLst;
					else if(UserParameter.Eyes_form == (int)c.Tag)
						cmb.ImageList = this.eyesImgLst;
					else if(UserParameter.Lips_form == (int)c.Tag)
						cmb.ImageList = this.lipsImgLst;
					else if(UserParameter.Hair_type == (int)c.Tag)
						cmb.ImageList = this.hairsImgLst;

					if(cmb.ImageList != null && cmb.DataSource != null)
					{
						DataTable dt = cmb.DataSource;
						ImageList imgLst = cmb.ImageList;
						// The selection is cleared before thumbnails are built, so no part is
						// loaded at startup.
						cmb.SelectedIndex = -1;
						for(int i = 0; i < cmb.Items.Count; i++)
						{
							// Each item is matched to a row by its display name, with single
							// quotes doubled for the DataTable filter. Items without a row or
							// image file get no thumbnail.
							DataRow[] rows = dt.Select("value_name = '" + cmb.Items[i].ToString().Replace("'", "''") + "'");
							if(rows.Length == 0)
								continue;
							string filename = rows[0]["value"].ToString();
							if(!System.IO.File.Exists(dir + "\\" + filename))
								continue;
							using(Image img = Image.FromFile(dir + "\\" + filename))
							{
								Image thumb = DrawHelper.GetResampleThumb(img, imgLst.ImageSize);
								int x, y;
								Image thumbWithFrame = new Bitmap(imgLst.ImageSize.Width, imgLst.ImageSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
								using(Graphics g = Graphics.FromImage(thumbWithFrame))
								{
									x = (thumbWithFrame.Width - thumb.Width) >> 1;
									y = (thumbWithFrame.Height - thumb.Height) >> 1;
									// The frame is filled with the system window color before the
									// thumb is drawn centered.
									g.FillRectangle(System.Drawing.SystemBrushes.Window, new Rectangle(Point.Empty, thumbWithFrame.Size));
									g.DrawImage(thumb, x, y);
								}
								imgLst.Images.Add(thumbWithFrame);
								thumb.Dispose();
							}
						}
					}
				}
			}		
		}
	}
}
