using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Makeups
{
	/// <summary>
	/// Skin (foundation) panel: tints the face inside the Face contour, leaving out the eyes and
	/// the lips, with a colour that fades out towards the face outline.
	/// </summary>
	public class SkinRenderSlider : MakeupSlider, ILocalizable, IMakeupUpdater
	{
		protected SkinLabel colorLabel;
		protected SkinLabel intenLabel;
		private ImageList colourList;
		private IContainer components;
		private ColorAnimator colorAnimator;
		private SkinCombo colorCombo;
		private SkinTrackBar intenScroll;
		private SkinCheckbox showContBtn;
		private SkinButton removeBtn;
		private SkinButton applyBtn;

		private Color m_selColor = Color.Empty;
		private static SkinRenderSlider instance;

		public SkinRenderSlider()
		{
			InitializeComponent();
			// The panel last constructed is the one other sliders reach through Instance.
			instance = this;
			SetRelatedContours("Face", "LeftEye", "RightEye", "Lips");
			if (WorkArea.Instance != null)
			{
				// Replacing the base layer reloads the palette as well as the selections. A hair
				// style load is handled like an undo or redo.
				WorkArea.Instance.BaseLayerReplaced += new EventHandler(workArea_ProjectLoaded);
				WorkArea.Instance.HarStyleLoading += new EventHandler(workArea_UndoRedo);
				WorkArea.Instance.UndoRedo += new EventHandler(workArea_UndoRedo);
			}
		}

		internal static SkinRenderSlider Instance
		{
			get { return instance; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.intenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.intenScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// colorAnimator
			// 
			this.colorAnimator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorAnimator.BackColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorAnimator.Location = new System.Drawing.Point(13, 8);
			this.colorAnimator.Name = "colorAnimator";
			this.colorAnimator.SelectedColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Size = new System.Drawing.Size(184, 64);
			this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.colorAnimator.TabIndex = 0;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// colorLabel
			// 
			this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorLabel.Location = new System.Drawing.Point(8, 72);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.Size = new System.Drawing.Size(192, 16);
			this.colorLabel.TabIndex = 1;
			this.colorLabel.Text = "Color";
			this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// colorCombo
			// 
			this.colorCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.colorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.colorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorCombo.DropDownWidth = 100;
			this.colorCombo.EndColor = System.Drawing.Color.White;
			this.colorCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colorCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.colorCombo.ImageList = this.colourList;
			this.colorCombo.ItemHeight = 17;
			this.colorCombo.Location = new System.Drawing.Point(8, 88);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.Size = new System.Drawing.Size(192, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 2;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
			// 
			// colourList
			// 
			this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.colourList.ImageSize = new System.Drawing.Size(32, 24);
			this.colourList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// intenLabel
			// 
			this.intenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intenLabel.BackColor = System.Drawing.Color.Transparent;
			this.intenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.intenLabel.Location = new System.Drawing.Point(8, 118);
			this.intenLabel.Name = "intenLabel";
			this.intenLabel.Size = new System.Drawing.Size(192, 16);
			this.intenLabel.TabIndex = 3;
			this.intenLabel.Text = "Intensity";
			this.intenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// intenScroll
			// 
			this.intenScroll.AutoSize = false;
			this.intenScroll.BackColor = System.Drawing.Color.Transparent;
			this.intenScroll.LargeChange = 10;
			this.intenScroll.Location = new System.Drawing.Point(7, 134);
			this.intenScroll.Maximum = 100;
			this.intenScroll.Name = "intenScroll";
			this.intenScroll.Size = new System.Drawing.Size(192, 24);
			this.intenScroll.SmallChange = 3;
			this.intenScroll.TabIndex = 4;
			this.intenScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intenScroll_PositionChanged);
			// 
			// showContBtn
			// 
			this.showContBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.showContBtn.BackColor = System.Drawing.Color.Transparent;
			this.showContBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.showContBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.showContBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.showContBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.showContBtn.Location = new System.Drawing.Point(8, 160);
			this.showContBtn.Name = "showContBtn";
			this.showContBtn.Size = new System.Drawing.Size(192, 24);
			this.showContBtn.TabIndex = 5;
			this.showContBtn.Text = "Show contour";
			this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
			// 
			// applyBtn
			// 
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(16, 192);
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.Size = new System.Drawing.Size(64, 24);
			this.applyBtn.TabIndex = 6;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.removeBtn.ForeColor = System.Drawing.Color.White;
			this.removeBtn.Location = new System.Drawing.Point(114, 192);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Size = new System.Drawing.Size(64, 24);
			this.removeBtn.TabIndex = 7;
			this.removeBtn.Text = "Remove";
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// SkinRenderSlider
			// 
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.showContBtn);
			this.Controls.Add(this.intenScroll);
			this.Controls.Add(this.intenLabel);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.colorAnimator);
			this.Name = "SkinRenderSlider";
			this.Size = new System.Drawing.Size(208, 224);
			this.TuningChanged += new System.EventHandler(this.SkinRenderSlider_TuningChanged);
			this.VisibleChanged += new System.EventHandler(this.SkinRenderSlider_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region ILocalizable Members

		public void Localize(Localizer localizer)
		{
			colorAnimator.Cursor = HMCursors.HandCursor;
			colorAnimator.BaseImage = localizer.GetImage(XmlNodes.SkinRenderColorSelector);
			colorAnimator.BackgroundImage = localizer.GetImage(XmlNodes.IconPictureContainer);
			toolTip.SetToolTip(colorAnimator, localizer.GetHint(XmlNodes.SkinRenderColorSelector));
			colorLabel.Text = localizer.GetString(XmlNodes.ColorLabel);
			intenLabel.Text = localizer.GetString(XmlNodes.IntensityScroll);
			showContBtn.Text = localizer.GetString(XmlNodes.ShowContoursButton);

			applyBtn.NormalSkin = localizer.GetImage(XmlNodes.ApplyMakeupButton);
			applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.ApplyMakeupButton, XmlAttributes.ActiveBitmap);
			applyBtn.PressedSkin = localizer.GetImage(XmlNodes.ApplyMakeupButton, XmlAttributes.PressedBitmap);
			applyBtn.Text = localizer.GetString(XmlNodes.ApplyMakeupButton);
			removeBtn.NormalSkin = localizer.GetImage(XmlNodes.RemoveMakeupButton);
			removeBtn.ActiveSkin = localizer.GetImage(XmlNodes.RemoveMakeupButton, XmlAttributes.ActiveBitmap);
			removeBtn.PressedSkin = localizer.GetImage(XmlNodes.RemoveMakeupButton, XmlAttributes.PressedBitmap);
			removeBtn.Text = localizer.GetString(XmlNodes.RemoveMakeupButton);
			toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.ApplyMakeupButton));
			toolTip.SetToolTip(removeBtn, localizer.GetHint(XmlNodes.RemoveMakeupButton));
		}

		#endregion

		public Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				if (m_selColor != value)
				{
					// A new colour at zero intensity would give alpha 0 and remove the make-up. So
					// intensity is raised to 30% first (30 of 100).
					if (intenScroll.Value == intenScroll.Minimum)
						intenScroll.Value = intenScroll.Maximum * 3 / 10;
					m_selColor = value;
					colorAnimator.SelectedColor = value;
					OnTuningChanged(EventArgs.Empty);
					SetEnables();
				}
			}
		}

		public int Intensity
		{
			get
			{
				return intenScroll.Value;
			}
			set
			{
				// Clamps to the track bar range, so 150 becomes 100 and -5 becomes 0.
				intenScroll.Value = Math.Max(intenScroll.Minimum, Math.Min(intenScroll.Maximum, value));
			}
		}

		#region IMakeupUpdater Members

		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			// Transparent or empty means no colour is chosen, so nothing is drawn.
			if (DesignMode || SelectedColor.Equals(Color.Transparent) || SelectedColor.IsEmpty)
				return;

			WorkArea work = WorkArea.Instance;
			if (!work.HasFrontPhoto)
				return;
			Hashtable contours = work.WorkAreaInfo.Contours;
			// All four contours are needed because the skin is the face minus both eyes and the
			// lips.
			if (contours == null || !contours.Contains("Face") || !contours.Contains("LeftEye") ||
				!contours.Contains("RightEye") || !contours.Contains("Lips"))
				return;

			// Integer arithmetic, so 30 of 100 gives 255 * 30 / 100 = 76.
			int alpha = 255 * intenScroll.Value / intenScroll.Maximum;
			if (alpha == 0)
			{
				// Zero intensity removes the skin make-up instead of drawing an invisible one. No
				// undo step is added here.
				OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[]{Makeup.ElementType.SkinMakeup}));
			}
			else
			{
				if (addUndo)
					work.BaseLayer.AddUndo();
				OnMakeupReady(DrawSkin(work.BaseLayer, contours, alpha));
			}

			// The eyeliner, lip liner and eyebrows are drawn over a copy of the skin, so they
			// follow it.
			MakeupCollection makeups = work.BaseLayer.Makeups;
			// Related make-ups are redrawn with addUndo false, so the skin's single undo step
			// covers them too.
			if (updateRelatedMakeups)
			{
				if (makeups.Contains(Makeup.ElementType.LeftEyeline))
					EyelinesSlider.Instance.Update(false, false);
				if (makeups.Contains(Makeup.ElementType.LipsOutline))
					LipsOutlineSlider.Instance.Update(false, false);
				if (makeups.Contains(Makeup.ElementType.LeftEyebrow))
					EyebrowSlider.Instance.Update(false, false);
			}
			work.Invalidate();
		}

		#endregion

		/// <summary>
		/// The face minus the eyes and the lips, in base-image pixels, filled with the colour from
		/// alpha in the middle to nothing at the face outline.
		/// </summary>
		private Makeup DrawSkin(Layer baseLayer, Hashtable contours, int alpha)
		{
			float scaleX = baseLayer.BaseImage.Width / baseLayer.DisplayRectangle.Width;
			float scaleY = baseLayer.BaseImage.Height / baseLayer.DisplayRectangle.Height;

			using (Matrix toImage = new Matrix())
			using (GraphicsPath face = new GraphicsPath())
			using (GraphicsPath holes = new GraphicsPath())
			{
				// The layer offset is removed first, then the result is scaled (Append). Offset 10
				// with scale 2 maps Left + 10 to 20.
				toImage.Translate(-baseLayer.Left, -baseLayer.Top);
				toImage.Scale(scaleX, scaleY, MatrixOrder.Append);
				face.AddClosedCurve((PointF[])contours["Face"], 0.5f);
				holes.AddClosedCurve((PointF[])contours["LeftEye"], 0.35f);
				holes.AddClosedCurve((PointF[])contours["RightEye"], 0.35f);
				holes.AddClosedCurve((PointF[])contours["Lips"], 0.35f);
				face.Transform(toImage);
				holes.Transform(toImage);

				// Bounds are read in image coordinates before the shift. Their location places the
				// bitmap on the image.
				RectangleF bounds = face.GetBounds();
				using (Matrix toBitmap = new Matrix())
				{
					toBitmap.Translate(-bounds.Left, -bounds.Top);
					face.Transform(toBitmap);
					holes.Transform(toBitmap);
				}

				// Rounds up so fractional bounds are fully covered, e.g. width 120.3 gives 121
				// pixels.
				Bitmap bmp = new Bitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				using (Graphics gr = Graphics.FromImage(bmp))
				using (PathGradientBrush brush = new PathGradientBrush(face))
				using (Region skin = new Region(face))
				{
					// The colour fades from alpha at the centre to fully transparent on the face
					// outline. FocusScales keeps the centre colour over a 70% inner copy of the
					// path.
					brush.CenterColor = Color.FromArgb(alpha, SelectedColor);
					brush.SurroundColors = new Color[]{Color.FromArgb(0, SelectedColor)};
					brush.FocusScales = new PointF(0.7f, 0.7f);
					// Eyes and lips are cut out so they stay untouched.
					skin.Exclude(holes);
					gr.SmoothingMode = SmoothingMode.HighQuality;
					gr.FillRegion(brush, skin);
				}

				// The bitmap is handed to the make-up and is not disposed here.
				Makeup skinMakeup = new Makeup(Makeup.ElementType.SkinMakeup, bmp, new RectangleF(bounds.Location, bmp.Size));
				// Stored as a Win32 colour, which drops alpha; RestoreSelections reads it back
				// with FromWin32.
				skinMakeup["Color"] = ColorTranslator.ToWin32(SelectedColor);
				skinMakeup["Intensity"] = Intensity;
				return skinMakeup;
			}
		}

		protected override void SetEnables()
		{
			if (DesignMode)
				return;
			intenScroll.Enabled = !SelectedColor.Equals(Color.Transparent) && !SelectedColor.IsEmpty;

			WorkArea work = WorkArea.Instance;
			removeBtn.Enabled = work.HasFrontPhoto && work.BaseLayer.HasTypeMakeup(Makeup.ElementType.SkinMakeup);
			// Apply needs a chosen colour and an editable skin make-up.
			applyBtn.Enabled = intenScroll.Enabled && removeBtn.Enabled && work.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.SkinMakeup);
			colorCombo.Enabled = colorCombo.Items.Count > 0;
			if (!colorCombo.Enabled || SelectedColor.Equals(Color.Transparent))
				colorCombo.SelectedIndex = -1;
		}

		private void SkinRenderSlider_TuningChanged(object sender, EventArgs e)
		{
			WorkArea work = WorkArea.Instance;
			// A hidden panel does not redraw.
			if (work == null || !work.HasFrontPhoto || DesignMode || !Visible)
				return;
			Update(true, true);
			SetEnables();
		}

		private void SkinRenderSlider_VisibleChanged(object sender, EventArgs e)
		{
			// Contours shown by this panel are hidden along with it.
			if (showContBtn.Checked && !Visible)
				showContBtn.Checked = false;
			if (Visible)
				SetEnables();
		}

		private void intenScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			Tag = 1;
			OnTuningChanged(EventArgs.Empty);
		}

		private void colorCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			DataTable dt = colorCombo.DataSource;
			if (colorCombo.SelectedItem == null || dt == null)
				return;
			Tag = 1;
			// Quotes are doubled so names containing an apostrophe stay valid in the Select
			// filter.
			DataRow[] rows = dt.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'");
			if (rows.Length > 0)
			{
				ColorConverter conv = new ColorConverter();
				SelectedColor = (Color)conv.ConvertFrom(ColorHelper.RegionalColor(rows[0]["makeup_color_value"].ToString()));
			}
		}

		private void colorAnimator_Click(object sender, EventArgs e)
		{
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.SelectedColor = SelectedColor;
			dlg.Localize(Localizer.Instance);
			if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
			{
				// A colour from the dialog need not match any palette entry.
				colorCombo.SelectedIndex = -1;
				Tag = 1;
				SelectedColor = dlg.SelectedColor;
			}
		}

		private void showContBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (showContBtn.Checked)
				OnShowContours("Face", "LeftEye", "RightEye", "Lips");
			else
				OnHideContours("Face", "LeftEye", "RightEye", "Lips");
		}

		private void applyBtn_Click(object sender, EventArgs e)
		{
			ApplyMakeup(ArrayList.Adapter(new Makeup.ElementType[]{Makeup.ElementType.SkinMakeup}));
			SetEnables();
		}

		private void removeBtn_Click(object sender, EventArgs e)
		{
			// The selection is reset only when the removal happened. The field is set directly so
			// TuningChanged does not redraw.
			if (OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[]{Makeup.ElementType.SkinMakeup}), true))
			{
				colorCombo.SelectedIndex = -1;
				m_selColor = Color.Transparent;
				colorAnimator.SelectedColor = Color.Transparent;
				SetEnables();
			}
			WorkArea.Instance.Invalidate();
		}

		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			// The palette is loaded before restoring so SelectIndexForColor can find the stored
			// colour.
			LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.SkinMakeup);
			RestoreSelections();
		}

		private void workArea_UndoRedo(object sender, EventArgs e)
		{
			RestoreSelections();
		}

		/// <summary>
		/// Shows the colour and intensity of the editable skin make-up without raising
		/// TuningChanged (so without a redraw or an undo step).
		/// </summary>
		private void RestoreSelections()
		{
			WorkArea work = WorkArea.Instance;
			Color color = Color.Transparent;
			if (work.HasFrontPhoto && work.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.SkinMakeup))
			{
				Makeup skin = work.BaseLayer.Makeups[Makeup.ElementType.SkinMakeup] as Makeup;
				color = ColorTranslator.FromWin32(skin["Color"]);
				Intensity = skin["Intensity"];
			}
			// The field is set directly so the 30% intensity bump and TuningChanged are skipped.
			m_selColor = color;
			colorAnimator.SelectedColor = color;
			if (!SelectIndexForColor(colorCombo, color))
				colorCombo.SelectedIndex = -1;
			SetEnables();
		}
	}
}
