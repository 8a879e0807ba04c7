/*
 * Recolours the eyebrows on the front photo and keeps the panel's controls in step with the
 * eyebrow makeups stored on the base layer. The colour picker, palette combo and intensity
 * trackbar set SelectedColor and Intensity, and TuningChanged then runs Update. For each side,
 * Update maps the eye and eyelid contours into image pixels and calls GetEyebrowContour to get a
 * search band above the eyelid. LocalizeEyebrow finds dark pixels inside that band,
 * MakeGradientMask paints soft discs along them, and Colorize blends the chosen hue through that
 * mask. The finished Makeup objects go out through OnMakeupReady. Work-area events such as a
 * replaced base layer, undo/redo, mouse-up and style loading re-read the stored makeup into the
 * controls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Resources;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.Tools;

namespace Bradanor.PrivaVio.Makeups
{
	/// <summary>
	/// Slider that colorizes the eyebrows.
	/// </summary>
	public class EyebrowSlider : MakeupSlider, ILocalizable, IMakeupUpdater
	{
		#region Properties

		/// <summary>
		/// The most recently constructed panel, assigned in the constructor, so other code can
		/// reach it through this static property.
		/// </summary>
		internal static EyebrowSlider Instance { get {return instance;} }

		protected SkinLabel colorLabel;
		private SkinCombo colorCombo;
		private ImageList colourList;
		private System.ComponentModel.IContainer components;
		private ColorAnimator colorAnimator;
		protected SkinLabel intenLabel;
		private SkinButton removeBtn;
		private SkinButton applyBtn;
		private SkinCheckbox showContBtn;
		/// <summary>
		/// The 0–100 range set in InitializeComponent scales both the 0–255 value computed in
		/// Update and the 0–64 peak mask alpha in MakeGradientMask.
		/// </summary>
		private SkinTrackBar intenScroll;
		private SkinCheckbox filterCheck;

		private static EyebrowSlider instance;

		/// <summary>
		/// Both Color.Empty and Color.Transparent mean that no eyebrow colour is chosen; Update and
		/// SetEnables test for either one.
		/// </summary>
		private Color m_selColor = Color.Empty;
		/// <summary>
		/// A new value is copied into the animator preview, raises TuningChanged (which repaints
		/// while the panel is visible) and refreshes which controls are enabled; setting the
		/// current value again does nothing.
		/// </summary>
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
					// If a real colour is picked while intensity sits at the minimum, intensity
					// jumps to 30% of the maximum (30 of 100) so the change is visible.
					if (intenScroll.Value == intenScroll.Minimum && !value.Equals(Color.Transparent) && !value.IsEmpty)
						intenScroll.Value = intenScroll.Maximum * 3 / 10;
					m_selColor = value;
					colorAnimator.SelectedColor = value;

					OnTuningChanged(EventArgs.Empty);						

					SetEnables();
				}
			}
		}

		/// <summary>
		/// Out-of-range values are clamped rather than rejected; for example, 150 becomes 100 and
		/// -5 becomes 0 with the designer's range.
		/// </summary>
		public int Intensity 
		{
			get 
			{
				return intenScroll.Value;
			}
			set 
			{
				if (value > intenScroll.Maximum)
					intenScroll.Value = intenScroll.Maximum;
				else if (value < intenScroll.Minimum)
					intenScroll.Value = intenScroll.Minimum;
				else
					intenScroll.Value = value;
			}
		}
		#endregion

		/// <summary>
		/// The work-area events are hooked only if a WorkArea already exists, so this panel must be
		/// created after the work area to follow project loads, undo/redo and mouse-up.
		/// </summary>
		public EyebrowSlider()
		{
			InitializeComponent();
			instance = this;

			// These are the same four contour names that Update requires before it paints
			// anything.
			SetRelatedContours(new string[]{"LeftEye", "RightEye", "LeftEyelid", "RightEyelid"});

			if (WorkArea.Instance != null)
			{
				WorkArea.Instance.BaseLayerReplaced += new EventHandler(workArea_ProjectLoaded);
				WorkArea.Instance.ObjectRemoved += new WorkArea.ObjectRemovedHandler(workArea_ObjectRemoved);
				WorkArea.Instance.HarStyleLoading += new EventHandler(workArea_HarStyleLoading);
				WorkArea.Instance.UndoRedo += new EventHandler(workArea_UndoRedo);
				WorkArea.Instance.MouseUp +=new MouseEventHandler(workArea_MouseUp);
			}
		}

		#region Private methods

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: the trackbar runs 0–100 and starts at 50, and the TuningChanged,
		/// VisibleChanged and control events are wired to the handlers below.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EyebrowSlider));
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.intenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.intenScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).BeginInit();
			this.SuspendLayout();
			// 
			// colorAnimator
			// 
			this.colorAnimator.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
			this.colorAnimator.BackColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorAnimator.Location = new System.Drawing.Point(13, 8);
			this.colorAnimator.Name = "colorAnimator";
			this.colorAnimator.SelectedColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Size = new System.Drawing.Size(184, 64);
			this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.colorAnimator.TabIndex = 64;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// colorLabel
			// 
			this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.colorLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.colorLabel.Location = new System.Drawing.Point(8, 72);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorLabel.Size = new System.Drawing.Size(192, 16);
			this.colorLabel.TabIndex = 68;
			this.colorLabel.Text = "Color";
			this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// colorCombo
			// 
			this.colorCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.colorCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.colorCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.colorCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.colorCombo.DropDownWidth = 100;
			this.colorCombo.EndColor = System.Drawing.Color.White;
			this.colorCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorCombo.ExpandButtonNormal")));
			this.colorCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colorCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.colorCombo.ImageList = this.colourList;
			this.colorCombo.ItemHeight = 17;
			this.colorCombo.Location = new System.Drawing.Point(8, 88);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorCombo.Size = new System.Drawing.Size(192, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 67;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
			this.colorCombo.SelectedIndexChanged += new System.EventHandler(this.colorCombo_SelectedIndexChanged);
			// 
			// colourList
			// 
			this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.colourList.ImageSize = new System.Drawing.Size(32, 24);
			this.colourList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// intenLabel
			// 
			this.intenLabel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.intenLabel.BackColor = System.Drawing.Color.Transparent;
			this.intenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.intenLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intenLabel.Location = new System.Drawing.Point(8, 112);
			this.intenLabel.Name = "intenLabel";
			this.intenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenLabel.Size = new System.Drawing.Size(192, 16);
			this.intenLabel.TabIndex = 71;
			this.intenLabel.Text = "Intensity";
			this.intenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.removeBtn.ForeColor = System.Drawing.Color.White;
			this.removeBtn.Location = new System.Drawing.Point(112, 208);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Size = new System.Drawing.Size(80, 24);
			this.removeBtn.TabIndex = 72;
			this.removeBtn.Text = "Remove";
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// applyBtn
			// 
			this.applyBtn.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(16, 208);
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.Size = new System.Drawing.Size(80, 24);
			this.applyBtn.TabIndex = 73;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// showContBtn
			// 
			this.showContBtn.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.showContBtn.BackColor = System.Drawing.Color.Transparent;
			this.showContBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.showContBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.showContBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.showContBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.showContBtn.Location = new System.Drawing.Point(8, 184);
			this.showContBtn.Name = "showContBtn";
			this.showContBtn.Size = new System.Drawing.Size(192, 24);
			this.showContBtn.TabIndex = 74;
			this.showContBtn.Text = "Show contour";
			this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
			// 
			// intenScroll
			// 
			this.intenScroll.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.intenScroll.AutoSize = false;
			this.intenScroll.BackColor = System.Drawing.Color.Transparent;
			this.intenScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intenScroll.BackgroundImage")));
			this.intenScroll.LargeChange = 10;
			this.intenScroll.Location = new System.Drawing.Point(6, 128);
			this.intenScroll.Maximum = 100;
			this.intenScroll.Name = "intenScroll";
			this.intenScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenScroll.Size = new System.Drawing.Size(192, 24);
			this.intenScroll.SmallChange = 3;
			this.intenScroll.TabIndex = 76;
			this.intenScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intenScroll.ThumbNormal")));
			this.intenScroll.Value = 50;
			this.intenScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intenScroll_PositionChanged);
			// 
			// filterCheck
			// 
			this.filterCheck.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.filterCheck.BackColor = System.Drawing.Color.Transparent;
			this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.filterCheck.Location = new System.Drawing.Point(8, 160);
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.Size = new System.Drawing.Size(192, 24);
			this.filterCheck.TabIndex = 97;
			this.filterCheck.Text = "Filter colors by color type";
			this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
			// 
			// EyebrowSlider
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.filterCheck);
			this.Controls.Add(this.intenScroll);
			this.Controls.Add(this.showContBtn);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.intenLabel);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(this.colorAnimator);
			this.Name = "EyebrowSlider";
			this.Size = new System.Drawing.Size(208, 248);
			this.TuningChanged += new System.EventHandler(this.EyebrowSlider_TuningChanged);
			this.VisibleChanged += new System.EventHandler(this.EyebrowSlider_VisibleChanged);
			this.Load += new System.EventHandler(this.EyebrowSlider_Load);
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Work-area state may have changed while the panel was hidden, so enabling is rechecked
		/// each time it is shown.
		/// </summary>
		private void EyebrowSlider_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				SetEnables();
			}
		}

		/// <summary>
		/// Each tuning change repaints both eyebrows and adds an undo entry, but nothing happens
		/// while the panel is hidden or in the designer.
		/// </summary>
		private void EyebrowSlider_TuningChanged(object sender, System.EventArgs e)
		{
			if (!Visible || DesignMode)
				return;

			Update(true, true);
			SetEnables();
			WorkArea.Instance.Invalidate();
		}

		/// <summary>
		/// Executes the select color in color animator control.
		/// 1. Contour eyelid curve.
		/// 2. Paints the makeup controlling by contour.
		/// 3. Updates the related makeups.
		/// </summary>
		public void Update(bool addUndo, bool updateRelatedMakeups)
		{			
			// Until a real colour is chosen the layer is left untouched.
			if (DesignMode || SelectedColor.Equals(Color.Transparent) || SelectedColor.Equals(Color.Empty))
				return;

			// Converts the trackbar value to 0–255; for example, 30 of 100 gives 255*30/100 = 76.
			// A result of 0 removes the eyebrows instead of painting them.
			int gammaIntensity = 255 * intenScroll.Value / intenScroll.Maximum;

			WorkArea wkarea = WorkArea.Instance;

			if (wkarea.HasFrontPhoto)
			{
				if(SelectedColor.Equals(Color.Transparent))
				{
					return;
				}

				WorkAreaInfo wkinfo = wkarea.WorkAreaInfo;

				// All four contours must exist; otherwise the call returns without painting,
				// removing anything or refreshing the eyeshade.
				if (wkinfo.Contours != null &&
					wkinfo.Contours.Contains("LeftEye") &&
					wkinfo.Contours.Contains("RightEye") &&
					wkinfo.Contours.Contains("LeftEyelid") &&
					wkinfo.Contours.Contains("RightEyelid"))
				{
					// These ratios between the base image size and the on-screen layer size
					// convert contour points from display coordinates into image pixels.
					float radio = wkarea.BaseLayer.BaseImage.Width / wkarea.BaseLayer.DisplayRectangle.Width;

					float v_radio = wkarea.BaseLayer.BaseImage.Height / wkarea.BaseLayer.DisplayRectangle.Height;

					// The contours are cloned because TransformPoints rewrites arrays in place,
					// and the stored contours must stay in display coordinates.
					PointF[] pf1 = (PointF[]) ((Array)wkinfo.Contours["LeftEyelid"]).Clone();
					PointF[] pf2 = (PointF[]) ((Array)wkinfo.Contours["RightEyelid"]).Clone();
					PointF[] ef1 = (PointF[]) ((Array)wkinfo.Contours["LeftEye"]).Clone();
					PointF[] ef2 = (PointF[]) ((Array)wkinfo.Contours["RightEye"]).Clone();

					using (Matrix mtx = new Matrix())
					{
						// The translation runs before the appended scale, so each point is first
						// made relative to the layer's top-left corner and then scaled into image
						// pixels.
						mtx.Translate(-wkarea.BaseLayer.Left, -wkarea.BaseLayer.Top);
						mtx.Scale(radio, v_radio, MatrixOrder.Append);

						mtx.TransformPoints(pf1);
						mtx.TransformPoints(pf2);
						mtx.TransformPoints(ef1);
						mtx.TransformPoints(ef2);
					}

					// The undo snapshot is taken before any eyebrow makeup is replaced.
					if (addUndo)
						wkarea.BaseLayer.AddUndo();

					// A positive intensity paints both eyebrows; zero goes to the else branch,
					// which removes both eyebrow makeups.
					if (gammaIntensity > 0)
					{
						ArrayList aList = new ArrayList();
						aList.Add(Makeup.ElementType.SkinMakeup);
						// The buffer comes from EnumMakeup for the SkinMakeup element only, and
						// the eyebrows are tinted from its pixels.
						using (Bitmap buffer = EnumMakeup(wkarea.BaseLayer, aList))
						{
							MakeupCollection mkupCol = wkarea.BaseLayer.Makeups.GetRange(Makeup.ElementType.LeftEyebrow);
							using (Graphics g = Graphics.FromImage(buffer))
							{
								for (int i = 0; i < mkupCol.Count; i++)
								{
									Makeup mup = mkupCol.GetByIndex(i) as Makeup;
									// Non-editable eyebrow makeups are re-rendered with their own
									// stored colour and intensity against the new buffer and drawn
									// into it. The editable pair built below then picks up their
									// pixels too.
									if (!mup.IsEditable)
									{
										mup.Dispose();
										ColorizeEyebrow((Bitmap)wkarea.BaseLayer.BaseImage, buffer, mup, pf1, ef1);
										g.DrawImageUnscaled(mup.PaintImage, Rectangle.Round(mup.DisplayRectangle));
									}
								}

								mkupCol = wkarea.BaseLayer.Makeups.GetRange(Makeup.ElementType.RightEyebrow);
								for (int i = 0; i < mkupCol.Count; i++)
								{
									Makeup mup = mkupCol.GetByIndex(i) as Makeup;
									if (!mup.IsEditable)
									{
										mup.Dispose();
										ColorizeEyebrow((Bitmap)wkarea.BaseLayer.BaseImage, buffer, mup, pf2, ef2);
										g.DrawImageUnscaled(mup.PaintImage, Rectangle.Round(mup.DisplayRectangle));
									}
								}
							}
							
							// In a call without undo, the editable pair is rebuilt only if a left
							// eyebrow is already editable, so a refresh never creates eyebrows
							// that were not there.
							if (addUndo == false &&
								wkarea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyebrow) == false)
								return;

							// New makeups store the colour as a Win32 integer along with the
							// current intensity; ColorizeEyebrow fills in their image and
							// rectangle before OnMakeupReady hands them on.
							Makeup mkup = new Makeup(Makeup.ElementType.LeftEyebrow, null, RectangleF.Empty);
							mkup["Color"] = ColorTranslator.ToWin32(SelectedColor);
							mkup["Intensity"] = Intensity;
							ColorizeEyebrow((Bitmap)wkarea.BaseLayer.BaseImage, buffer, mkup, pf1, ef1);
							OnMakeupReady(mkup);
									
							mkup = new Makeup(Makeup.ElementType.RightEyebrow, null, RectangleF.Empty);
							mkup["Color"] = ColorTranslator.ToWin32(SelectedColor);
							mkup["Intensity"] = Intensity;
							ColorizeEyebrow((Bitmap)wkarea.BaseLayer.BaseImage, buffer, mkup, pf2, ef2);
							OnMakeupReady(mkup);
						}
					}
					else
						OnRemoveMakeup(ArrayList.Adapter(new object[]{Makeup.ElementType.LeftEyebrow, Makeup.ElementType.RightEyebrow}));

					// Any eyeshade already on the layer is re-rendered after the eyebrows change,
					// with both of its flags false.
					if (updateRelatedMakeups && wkarea.HasFrontPhoto &&	wkarea.BaseLayer.HasMakeup)
					{
						MakeupCollection mup = wkarea.BaseLayer.LayerInfo.Makeups;
						if (mup.Contains(Makeup.ElementType.LeftEyeshade) ||
							mup.Contains(Makeup.ElementType.RightEyeshade))
							EyeshadeSlider.Instance.Update(false, false);
					}
				}
			}
		}

		/// <summary>
		/// Builds the band above an eyelid in which the eyebrow is searched for. Two turning points
		/// are picked on the eyelid polygon and the arc between them is widened into a thick
		/// stroke. The part below the arc is cut away, and the rest is clipped to the eyelid's
		/// horizontal span. The caller owns the returned path.
		/// </summary>
		internal static GraphicsPath GetEyebrowContour(PointF[] eyeLid, PointF[] eye)
		{		
			GraphicsPath eyelidPath = new GraphicsPath();
			eyelidPath.AddClosedCurve(eyeLid, 0.35f);
			RectangleF gpBounds = eyelidPath.GetBounds();

			int index_i = 0;
			int index_pre = 0;
			int index_next = 0;
			int leftTopIndex = 0;
			int rightTopIndex = 0; 

			double maxAng0 = double.MinValue;
			double maxAng1 = double.MinValue;

			//find left and right top point
			for (index_i=0; index_i<eyeLid.Length; index_i++)
			{
				// Neighbours wrap around, so the eyelid is treated as a closed polygon.
				index_next = (index_i + 1) % eyeLid.Length;
				
				if (index_i == 0)
					index_pre = eyeLid.Length - 1;
				else
					index_pre = index_i - 1;

				PointF pre = eyeLid[index_pre];
				PointF current = eyeLid[index_i];
				PointF next = eyeLid[index_next];

				double pc = Math.Sqrt((pre.X - current.X)*(pre.X - current.X) + (pre.Y - current.Y)*(pre.Y - current.Y));
				double cn = Math.Sqrt((current.X - next.X)*(current.X - next.X) + (current.Y - next.Y)*(current.Y - next.Y));

				// alfa is the turning angle between the incoming and outgoing edges: 0 on a
				// straight run, π on a full reversal.
				double cosa = ((current.X - pre.X)*(next.X - current.X) + (current.Y - pre.Y)*(next.Y-current.Y)) / (pc * cn);
				double alfa = Math.Acos(cosa);

				// leftTopIndex is the sharpest corner whose previous point is lower on screen
				// (larger Y) than both others. rightTopIndex is the sharpest corner whose next
				// point is lowest. An index stays 0 if no point qualifies.
				if (pre.Y > current.Y && pre.Y > next.Y &&
					alfa > maxAng0)
				{
					maxAng0 = alfa;
					leftTopIndex = index_i;
				}

				if (next.Y > pre.Y && next.Y > current.Y &&
					alfa > maxAng1)
				{
					maxAng1 = alfa;
					rightTopIndex = index_i;
				}
			}

			int start = 0;
			int end = 0;	
			
			start = leftTopIndex;
			end = rightTopIndex;
			index_i = start;

			ArrayList indexes = new ArrayList();

			// Walks forward with wraparound and includes both ends; for example, 8 points with
			// start 6 and end 2 give the indices 6, 7, 0, 1, 2.
			while (index_i != end)
			{
				indexes.Add(index_i);

				if (index_i < (eyeLid.Length - 1))
				{
					index_i ++;
				}
				else
				{
					index_i = 0;
				}
			}
			indexes.Add(index_i);

			PointF[] ptsNew = new PointF[indexes.Count];
			for (index_i=0; index_i<indexes.Count; index_i++)
			{
				ptsNew[index_i] = eyeLid[(int)indexes[index_i]];
			}
			
			PointF[] pts = new PointF[ptsNew.Length + 2];
			ptsNew.CopyTo(pts, 0);
			// The closing shape is the arc plus its two ends shifted down by the eyelid's height,
			// so excluding it removes the stroke below the arc.
			pts[pts.Length-2] = new PointF(ptsNew[ptsNew.Length - 1].X, ptsNew[ptsNew.Length - 1].Y + gpBounds.Height);
			pts[pts.Length-1] = new PointF(ptsNew[0].X, ptsNew[0].Y + gpBounds.Height);

			GraphicsPath gp = new GraphicsPath();
			gp.AddCurve(ptsNew, 0.1f);
			// The pen is half the eyelid's width, so the band reaches about a quarter of the
			// eyelid's width above the arc.
			DrawHelper.Widen(gp, new Pen(Color.Wheat, eyelidPath.GetBounds().Width/ 2.0f));

			Region rgn = new Region(gp);
			eyelidPath.Reset();
			eyelidPath.AddClosedCurve(pts);
			rgn.Exclude(eyelidPath);

			// Restrict to the eyebrow region.
			RectangleF bx = DrawHelper.GetRegionBound(rgn);
			// The horizontal span is limited to the eyelid while the band's vertical extent is
			// kept.
			rgn.Intersect(RectangleF.FromLTRB(gpBounds.Left, bx.Top, gpBounds.Right, bx.Bottom));
			
			gp.Reset();
			gp.AddRectangles(rgn.GetRegionScans(new Matrix()));

			rgn.Dispose();
			eyelidPath.Dispose();

			return gp;
		}

		/// <summary>
		/// Computes the mean and standard deviation of luminance (0.299R + 0.587G + 0.114B, with
		/// bytes read in BGR order) over the pixels of bmp inside gp, in two passes. If gp covers
		/// no pixel, cnt stays 0 and both results are NaN.
		/// </summary>
		private unsafe void GetValues(Bitmap bmp, GraphicsPath gp, out float mean, out float dev)
		{
			BitmapData bmData = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadOnly, bmp.PixelFormat);

			Region rgn = new Region(gp);
			int pos = 0;
			int stride = bmData.Stride/bmData.Width; // bytes per pixel
			int cnt = 0;

			dev = mean = 0.0f;

			byte* bp = (byte*) (void*) bmData.Scan0;
			float grayScale = 0.0f;

			for (int j=0; j<bmData.Height; j++)
			{
				for (int i=0; i<bmData.Width; i++)
				{
					if (rgn.IsVisible(i, j))
					{
						++cnt;
						pos = bmData.Stride*j + i * stride;

						grayScale = bp[pos+2]*0.299f + bp[pos+1]*0.587f + bp[pos]*0.114f;
						mean += grayScale;
					}
				}
			}
			
			mean /= cnt;

			for (int j=0; j<bmData.Height; j++)
			{
				for (int i=0; i<bmData.Width; i++)
				{
					if (rgn.IsVisible(i, j))
					{
						pos = bmData.Stride*j + i * stride;

						grayScale = bp[pos+2]*0.299f + bp[pos+1]*0.587f + bp[pos]*0.114f;
						dev += (mean - grayScale) * (mean - grayScale);
					}
				}
			}
			
			dev = (float)Math.Sqrt(dev / cnt);

			bmp.UnlockBits(bmData);
			rgn.Dispose();
		}

		/// <summary>
		/// Finds the eyebrow inside the search band. It copies the band's bounding box from the
		/// photo and runs BitmapFilter.MinFilter on the copy. In each pixel column inside the band
		/// it keeps the pixels that are clearly darker than that column's average. The kept area is
		/// outlined with DrawHelper.GetBigOutline and moved back to image coordinates.
		/// </summary>
		private unsafe GraphicsPath LocalizeEyebrow(Bitmap baseImage, PointF[] eyeLid, PointF[] eye)
		{
			Bitmap buffer = null;
			GraphicsPath gp = GetEyebrowContour(eyeLid, eye);
			RectangleF rc = gp.GetBounds();

			using (Matrix mtx = new Matrix())
			{
				// Shifting the band to the crop's origin makes region tests use crop-local pixel
				// coordinates.
				mtx.Translate(-rc.Left, -rc.Top);
				gp.Transform(mtx);
			}

			Region region = new Region(gp);

			buffer = baseImage.Clone(Rectangle.Truncate(rc), baseImage.PixelFormat);
			BitmapFilter.MinFilter(buffer, 3);

			// Use the LockBits method to access the image data.
			BitmapData bmData = buffer.LockBits(new Rectangle(Point.Empty, buffer.Size), ImageLockMode.ReadOnly, buffer.PixelFormat);

			int stride = bmData.Stride/bmData.Width; // bytes per pixel
			int pos = 0;
			float mean = 0.0f;
			float dev = 0.0f;
			float grayScale = 0.0f;

			byte* bp = (byte*) (void*) bmData.Scan0;

			// step 1
			ArrayList aList = new ArrayList();
			gp.Reset();

			// This mean and deviation cover the whole crop, not just the band, and set a global
			// contrast level for the column test below.
			int maxCount = bmData.Width * bmData.Height;
			// calculate mean in the massif.
			for (int i=0; i<bmData.Width; i++)
			{
				for (int j=0; j<bmData.Height; j++)
				{
					pos = stride * i + bmData.Stride * j;
					grayScale = bp[pos+2]*0.299f + bp[pos+1]*0.587f + bp[pos]*0.114f;
					mean += grayScale;
				}
			}
			mean /= maxCount;
			
			// calculate the dev in the massif
			for (int i=0; i<bmData.Width; i++)
			{
				for (int j=0; j<bmData.Height; j++)
				{
					pos = stride * i + bmData.Stride * j;
					grayScale = bp[pos+2]*0.299f + bp[pos+1]*0.587f + bp[pos]*0.114f;
					dev += ((mean - grayScale) * (mean - grayScale));
				}
			}
			dev = (float) Math.Sqrt(dev / maxCount);

			// can not use line scan, 'cause even now row for face center,
			// there still have skin points, which needs change.
			for (int i=0; i<bmData.Width; i++)
			{
				aList.Clear();

				for (int j=0; j<bmData.Height; j++)
				{
					if (region.IsVisible(i, j))
					{
						pos = stride * i + bmData.Stride * j;
						grayScale = bp[pos+2]*0.299f + bp[pos+1]*0.587f + bp[pos]*0.114f;
						aList.Add(grayScale);
					}
				}

				if (aList.Count == 0)
					continue;

				float[] values = aList.ToArray(typeof(float)) as float[];

				// mean
				float m = DrawHelper.Mean(values);
				// A column is used only if its deviation is at least the square root of the crop's
				// deviation; for example, a crop deviation of 36 needs a column deviation of 6 or
				// more. Flatter columns are skipped.
				float d = DrawHelper.Dev(values, m);

				// Remove the line which dev is very small that means it's flat in the massif.
				if (d >= Math.Sqrt(dev/* MAGIC NUMBER */))
				{
					for (int j=0; j<bmData.Height; j++)
					{
						if (region.IsVisible(i, j))
						{
							pos = stride * i + bmData.Stride * j;
							grayScale = bp[pos+2]*0.299f + bp[pos+1]*0.587f + bp[pos]*0.114f;
							// In a kept column, pixels darker than the mean minus half the
							// deviation are marked as eyebrow; for example, a mean of 150 and a
							// deviation of 20 keep values below 140.
							if (grayScale < (m - d/2))/* MAGIC NUMBER */
							{
								gp.AddRectangle(new Rectangle(i, j, 1, 1));
							}
						}
					}
				}
			}

			buffer.UnlockBits(bmData);

			// Only dark pixels that also lie inside the band survive.
			region.Intersect(gp);
			PointF[] pf = DrawHelper.GetBigOutline(region);
			gp.Reset();
			gp.AddClosedCurve(pf);

			using (Matrix x = new Matrix())
			{
				x.Translate(rc.Left, rc.Top);
				gp.Transform(x);
			}

			buffer.Dispose();
			region.Dispose();

			return gp;
		}

		/// <summary>
		/// Builds one makeup's paint image. It locates the eyebrow and pads its bounds by 5 pixels
		/// on each side. It then makes an intensity mask for that box and tints a copy of the same
		/// box from paintImage in the makeup's colour. The makeup receives the new image and the
		/// padded rectangle.
		/// </summary>
		private void ColorizeEyebrow(
			Bitmap baseImage, // full scaled photo
			Bitmap paintImage, // clip RectangleF of enum makeup.
			Makeup mup,
			PointF[] eyeLid, 
			PointF[] eye
			)
		{						
			// Eyebrow detection.
			GraphicsPath gp = LocalizeEyebrow(baseImage, eyeLid, eye);
			
			RectangleF bounds = gp.GetBounds();
			// The padding leaves room for the soft mask edges and the outline smoothing; the path
			// is then shifted into the box's own coordinates to match the mask and the copy.
			bounds.Inflate(5, 5);
			using (Matrix mtx = new Matrix())
			{
				mtx.Translate(-bounds.Left, -bounds.Top);
				gp.Transform(mtx);
			}

			Bitmap mask = MakeGradientMask(gp, bounds, mup);

			Bitmap imageBmp = paintImage.Clone(bounds, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			Colorize(imageBmp, mask, gp, ColorTranslator.FromWin32(mup["Color"]));
			
			gp.Dispose();
			mask.Dispose();
			mup.PaintImage = imageBmp;
			mup.DisplayRectangle = bounds;
		}

		/// <summary>
		/// Tints bmp in place. Each pixel keeps its own lightness but takes the hue and saturation
		/// of selColor, shifted by selColor's lightness minus 128, and is blended with the original
		/// by the mask's alpha. Pixels with zero mask alpha become fully transparent, so only the
		/// masked area shows when drawn over the photo.
		/// </summary>
		internal static unsafe void Colorize(Bitmap bmp, Bitmap mask, GraphicsPath gp, Color selColor)
		{
			// Use the LockBits method to access the image data.
			BitmapData bmData = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadWrite, bmp.PixelFormat);
			
			BitmapData mkData = mask.LockBits(new Rectangle(Point.Empty, mask.Size), ImageLockMode.ReadOnly, mask.PixelFormat);

			int pos = 0;
			//bytes per pixel  
			int stride = bmData.Stride/bmData.Width;
			float ratio = 0.0F;
			float dbR = 0.0F;
			float dbG = 0.0F;
			float dbB = 0.0F;
			float alfa = 0.0F;

			Color clr = Color.Empty;
			Color rgb = Color.Empty;

			Color selectedHSL = ToolHelper.RGBtoHSL(selColor);

			Region rgn = new Region(gp);

			byte* bp = (byte*) (void*) bmData.Scan0;
			byte* bpMask = (byte*)(void*) mkData.Scan0;

			for (int y=0; y<bmData.Height; y++)
			{
				for (int x=0; x<bmData.Width; x++)
				{
					pos = stride * x + bmData.Stride * y;

					// The same offset addresses both bitmaps, so mask and bmp must have the same
					// size and 4-byte pixel layout.
					ratio = bpMask[pos+3];

					if (ratio == 0)
					{
						bp[pos+3] = 0;
						continue;
					}

					// Convert to selected mask color.
					clr = ColorHelper.RGBtoHSL(bp[pos+2], bp[pos+1], bp[pos]);
					rgb = ColorHelper.HSLtoRGB(selectedHSL.R, selectedHSL.G, clr.B);

					// For example, a selected colour with HSL lightness 160 brightens every
					// channel by 32, and one with lightness 100 darkens by 28; each result is
					// clamped to 0–255.
					dbR = Math.Max(0, Math.Min(rgb.R + selectedHSL.B - 128, 255));
					dbG = Math.Max(0, Math.Min(rgb.G + selectedHSL.B - 128, 255));
					dbB = Math.Max(0, Math.Min(rgb.B + selectedHSL.B - 128, 255));

					// For example, a mask alpha of 51 gives alfa 0.2, so the result is 80%
					// original and 20% tint.
					alfa = (ratio / 255.0f);						

					bp[pos+2]= (byte)(((1-alfa) * bp[pos+2]) + dbR * alfa);                  
					bp[pos+1]= (byte)(((1-alfa) * bp[pos+1]) + dbG * alfa);                  
					bp[pos]  = (byte)(((1-alfa) * bp[pos]) + dbB * alfa); 
				}
			}
			bmp.UnlockBits(bmData);
			mask.UnlockBits(mkData);

			// The weights sum to 13, matching factor, so the smoothing keeps brightness unchanged
			// away from the image border.
			int[][] kernel = new int[3][]{
											 new int[]{1, 2, 1}, 
											 new int[]{2, 1, 2}, 
											 new int[]{1, 2, 1}
										 };
			int factor = 13;

			SmartFilterImageARGB(bmp, rgn, kernel, factor);
			
			rgn.Dispose();
		}

		/// <summary>
		/// Smooths only along the region's outline. For each outline pixel, every outline pixel in
		/// its 3x3 neighbourhood is recomputed with the weighted kernel. Reads come from an
		/// untouched clone, so results don't feed into each other.
		/// </summary>
		internal unsafe static void SmartFilterImageARGB(Bitmap bmp, Region rgn, int[][] kernel, int factor)
		{
			Bitmap buffer = bmp.Clone() as Bitmap;

			// Use the LockBits method to access the image data.
			BitmapData ptData = buffer.LockBits(new Rectangle(0, 0, buffer.Width, buffer.Height), ImageLockMode.ReadWrite, buffer.PixelFormat);
			
			BitmapData bmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

			int x = 0;
			int y = 0;
			int alpha = 0;
			int red = 0;
			int green = 0;
			int blue = 0;
			
			int pos = 0;

			int kval = 0;
			int kINDEX = factor;

			byte* bp = (byte*) (void*) bmData.Scan0;
			byte* p = (byte*) (void*) ptData.Scan0;

			for(y = 0; y < bmp.Height; y++)
			{
				for (x = 0; x < bmp.Width; x++)
				{					
					if (DrawHelper.IsOutlinePoint(rgn, x, y))
					{
						for (int ky=y-1; ky<=y+1; ky++)
						{
							for (int kx=x-1; kx<=x+1; kx++)
							{
								if (ky >= 0 && kx >=0 && 
									ky < bmData.Height && kx < bmData.Width &&
									DrawHelper.IsOutlinePoint(rgn, kx, ky))
								{
									alpha = red = green = blue = 0;

									kINDEX = factor;

									for (int j=ky-1; j<=ky+1; j++)
									{
										for (int i=kx-1; i<=kx+1; i++)
										{
											kval = kernel[i - kx + 1][j - ky + 1];

											if (i < 0 || j < 0 || i >= bmData.Width || j >= bmData.Height)
											{
												// Cells outside the image drop their weight from the
												// divisor; at a corner, five cells with weights
												// totalling 7 fall outside, leaving a divisor of 6.
												kINDEX -= kval;
												continue;
											}

											// The offsets assume 4 bytes per pixel, that is,
											// 32-bit ARGB input.
											pos = i*4 + bmData.Stride * j;

											alpha += p[pos + 3] * kval;
											red += p[pos + 2] * kval;
											green += p[pos + 1] * kval;
											blue += p[pos] * kval;
										}
									}
										
									red = Math.Min(255, Math.Max(0, red / kINDEX)); 
									green = Math.Min(255, Math.Max(0, green / kINDEX)); 
									blue = Math.Min(255, Math.Max(0, blue / kINDEX)); 
									alpha = Math.Min(255, Math.Max(0, alpha / kINDEX)); 

									pos = kx * 4 + bmData.Stride * ky;

									bp[pos + 3] = (byte)alpha;
									bp[pos + 2] = (byte)red;
									bp[pos + 1] = (byte)green;
									bp[pos] = (byte)blue;
								}
							}
						}
					}
				}
			}

			buffer.UnlockBits(ptData);
			bmp.UnlockBits(bmData);
			buffer.Dispose();
		}

		/// <summary>
		/// Evens out the rectangle heights in one half of rcc and writes the changes back into rcc.
		/// The left brow uses the first half; the right brow uses the second half, read from the
		/// end. A straight height ramp runs from ceil(mean − 2·dev) to ceil(mean + dev). Any height
		/// that falls outside ±dev/2 of its ramp value is replaced; empty rectangles are skipped.
		/// The return value is always null.
		/// </summary>
		private static RectangleF[] NormalizeRectArray(RectangleF[] rcc, bool left)
		{
			RectangleF[] rccArray = new RectangleF[rcc.Length/2];

			int i;
			if (left)
			{
				for (i=0; i<rccArray.Length; i++)
				{
					rccArray[i] = rcc[i];
				}
			}
			else
			{
				for (i=0; i<rccArray.Length; i++)
				{
					rccArray[i] = rcc[rcc.Length-i-1];
				}
			}

			float mean = 0.0f;
			float dev = 0.0f;

			for (i=0; i<rccArray.Length; i++)
			{
				mean += rccArray[i].Height;
			}
			// With fewer than two rectangles the half is empty, the mean is NaN and the loops
			// change nothing.
			mean /= rccArray.Length;

			for (i=0; i<rccArray.Length; i++)
			{
				dev += ((mean - rccArray[i].Height) * (mean - rccArray[i].Height));
			}
			dev = (float) Math.Sqrt(dev / rccArray.Length);

			float delta = (float)Math.Ceiling(mean - 2 * dev);
			float max = (float)Math.Ceiling(mean + dev);

			for (int i1=0; i1<rccArray.Length; i1++)
			{
				// For example, with mean 10, deviation 2 and 4 columns, delta is 6 and max is 12,
				// so the targets are 6, 7.5, 9 and 10.5. A height of 14 at index 3 lies outside
				// 9..12 and becomes 10.5. Only Height changes; Top is kept.
				float height = delta + i1 * ((max - delta) / rccArray.Length);

				if (rccArray[i1].Width == 0 || rccArray[i1].Height == 0)
					continue;

				if (rccArray[i1].Height >= Math.Floor(height - dev/2) &&
					rccArray[i1].Height <= Math.Ceiling(height + dev/2))
					continue;

				rccArray[i1].Height = height;
			}
			
			if (left)
			{
				for (int i1=0; i1<rccArray.Length; i1++)
				{
					rcc[i1] = rccArray[i1];
				}
			}
			else
			{
				for (int i1=0; i1<rccArray.Length; i1++)
				{
					rcc[rcc.Length -1 -i1] = rccArray[i1];
				}
			}

			return null;
		}

		/// <summary>
		/// Builds the alpha mask that Colorize uses. The path region is sliced into 1-pixel columns
		/// and each column's extent is recorded. The heights are evened for the matching brow. A
		/// red disc that fades to transparent, as wide as the column is tall, is then drawn at each
		/// column's centre. Overlapping discs pile up, so the middle of the brow ends up more
		/// opaque than its edges.
		/// </summary>
		private Bitmap MakeGradientMask(GraphicsPath gp, RectangleF r, Makeup mup)
		{
			Region gpRgn = new Region(gp);
			
			Region lineRgn = null;
			
			RectangleF lineBounds = DrawHelper.GetRegionBound(gpRgn);

			ArrayList rangeList = new ArrayList();
			for (float i=lineBounds.Left; i<lineBounds.Right; i++)
			{
				lineRgn = gpRgn.Clone();
				lineRgn.Intersect(new RectangleF(i, lineBounds.Top, 1, lineBounds.Height));
				
				RectangleF lineRgnBound = DrawHelper.GetRegionBound(lineRgn);

				if (lineRgnBound.Width == 0 || lineRgnBound.Height == 0)
					continue;

				rangeList.Add(lineRgnBound);
				lineRgn.Dispose();
			}

			RectangleF[] rccArray = rangeList.ToArray(typeof(RectangleF)) as RectangleF[];

			if (mup.Element == Makeup.ElementType.LeftEyebrow)
				NormalizeRectArray(rccArray, true);
			if (mup.Element == Makeup.ElementType.RightEyebrow)
				NormalizeRectArray(rccArray, false);

			PointF[] centers = new PointF[rccArray.Length];
		
			for (int i=0; i<rccArray.Length; i++)
			{
				centers[i] = new PointF(rccArray[i].Left, rccArray[i].Top + rccArray[i].Height/2.0f);
				// The inflation happens after the centre is taken, so each disc grows by 6 pixels
				// in diameter while staying centred.
				rccArray[i].Inflate(0, 3);
			}

			gpRgn.Dispose();

			Bitmap buffer = new Bitmap((int)r.Width, (int)r.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Peak alpha reaches 64 at full intensity; for example, 50 of 100 gives 32. The value
			// comes from the makeup itself, so re-rendered stored makeups keep their own strength.
			float dIntensity = 64 * mup["Intensity"] / intenScroll.Maximum;

			int alpha = (int)dIntensity;
			
			using (Graphics g = Graphics.FromImage(buffer))
			{
				for (int i=0; i<centers.Length; i++)
				{
					lineBounds = new RectangleF(
						centers[i].X - rccArray[i].Height / 2.0f,
						centers[i].Y - rccArray[i].Height / 2.0f,
						rccArray[i].Height, rccArray[i].Height
						);

					// Discs whose box starts left of or above the mask are skipped entirely, not
					// clipped.
					if (lineBounds.Width == 0 || lineBounds.Height == 0 ||
						lineBounds.X < 0 || lineBounds.Y < 0)
						continue;

					GraphicsPath path = new GraphicsPath();
					path.AddEllipse(lineBounds);
			
					PathGradientBrush brush = new PathGradientBrush(path);
					brush.CenterColor = Color.FromArgb(alpha, Color.Red);
					brush.SurroundColors = new Color[]{Color.Transparent};

					g.FillEllipse(brush, lineBounds);

					path.Dispose();
					brush.Dispose();
				}
			}

			return buffer;
		}

		/// <summary>
		/// Looks up the chosen palette name in the combo's DataTable and applies its colour value;
		/// single quotes are doubled so that names containing them still form a valid filter
		/// expression. Any exception resets only the animator preview to transparent and leaves
		/// SelectedColor unchanged.
		/// </summary>
		private void colorCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try 
			{
				if (colorCombo.SelectedItem == null)
					return;

				DataTable makeupTable = colorCombo.DataSource;
				if (makeupTable == null)
					return;

				// A zero intensity is raised to 30% before the colour is set, so the new colour
				// shows.
				if (intenScroll.Value == 0)
					intenScroll.Value = intenScroll.Maximum * 3 / 10;

				Tag = 1;

				DataRow[] rc = makeupTable.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'");
				if (rc.Length > 0)
				{
					ColorConverter cc = new ColorConverter();
					string color = ColorHelper.RegionalColor(rc[0]["makeup_color_value"].ToString());
					SelectedColor = (Color)(cc.ConvertFrom(color));
				}
			}
			catch (Exception) 
			{
				// reset to default color
				colorAnimator.SelectedColor = Color.Transparent;
			}
		}

		/// <summary>
		/// Removes both eyebrow makeups and refreshes any eyeshade. Only if the removal succeeded
		/// are the trackbar, combo and colour reset, so the panel shows no eyebrow.
		/// </summary>
		private void removeBtn_Click(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			bool b = base.OnRemoveMakeup(ArrayList.Adapter(new object[]{Makeup.ElementType.LeftEyebrow, Makeup.ElementType.RightEyebrow}), true);

			WorkArea wkarea = WorkArea.Instance;
			if (wkarea.HasFrontPhoto && wkarea.BaseLayer.HasMakeup)
			{
				MakeupCollection mup = wkarea.BaseLayer.LayerInfo.Makeups;
				if (mup.Contains(Makeup.ElementType.LeftEyeshade) ||
					mup.Contains(Makeup.ElementType.RightEyeshade))
					EyeshadeSlider.Instance.Update(false, false);
			}

			if (b)
			{
				this.intenScroll.Value = this.intenScroll.Minimum;
				this.colorCombo.SelectedIndex = -1;
				SelectedColor = Color.Transparent;
				this.SetEnables();
			}

			wkarea.Invalidate();
		}

		/// <summary>
		/// Commits both eyebrow makeups through the base class's ApplyMakeup, then rechecks which
		/// controls are enabled.
		/// </summary>
		private void applyBtn_Click(object sender, EventArgs e)
		{
			ArrayList aList = new ArrayList();
			aList.Add(Makeup.ElementType.LeftEyebrow);
			aList.Add(Makeup.ElementType.RightEyebrow);
			ApplyMakeup(aList);
			SetEnables();
		}

		/// <summary>
		/// Intensity needs a real colour. Remove needs a left eyebrow makeup on the front photo.
		/// Apply additionally needs that left eyebrow to still be editable. The left eyebrow is
		/// checked for the whole pair.
		/// </summary>
		protected override void SetEnables()
		{
			if (DesignMode)
				return;

			this.intenScroll.Enabled = SelectedColor.Equals(Color.Transparent) == false &&
				SelectedColor.Equals(Color.Empty) == false;

			WorkArea wkArea = WorkArea.Instance;
			this.removeBtn.Enabled = wkArea.HasFrontPhoto && 
				wkArea.BaseLayer.HasTypeMakeup(Makeup.ElementType.LeftEyebrow);

			applyBtn.Enabled = intenScroll.Enabled && removeBtn.Enabled && wkArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyebrow);

			colorCombo.Enabled = colorCombo.Items.Count > 0;

			// The combo selection is cleared when the palette is empty or the colour is
			// transparent.
			if (!colorCombo.Enabled || SelectedColor.Equals(Color.Transparent))
				colorCombo.SelectedIndex = -1;
		}

		#region Events

		/// <summary>
		/// Only the eyelid contours are toggled, because the eyebrow search band is built from
		/// them.
		/// </summary>
		private void showContBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.showContBtn.Checked)
				OnShowContours(new string[]{"LeftEyelid", "RightEyelid"});
			else
				OnHideContours(new string[]{"LeftEyelid", "RightEyelid"});
		}

		/// <summary>
		/// Removing an outline object from the work area unticks the checkbox so it matches what is
		/// displayed.
		/// </summary>
		private void workArea_ObjectRemoved(object sender, WAObjectEventArgs e)
		{
			if(e.WorkAreaObject is Outline && showContBtn.Checked)
			{
				showContBtn.Checked = false;
			}
		}

		/// <summary>
		/// This method allows updating eyebrow preview while user modifying intensity.
		/// </summary>
		private void intenScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			Application.DoEvents(); // process any other pending mouse message for faster response

			Tag = 1;
			// Tuning runs on every position change, so each drag step repaints both brows.
			OnTuningChanged(EventArgs.Empty);	
		}

		/// <summary>
		/// Copies the editable left eyebrow's colour and intensity through the public setters,
		/// which can raise TuningChanged, or clears both when there is no editable left eyebrow.
		/// </summary>
		private void workArea_HarStyleLoading(object sender, System.EventArgs e)
		{
			WorkArea ptrWorkArea = WorkArea.Instance;

			if (ptrWorkArea == null || !ptrWorkArea.HasFrontPhoto)
				return;

			MakeupCollection makeupCol = ptrWorkArea.BaseLayer.Makeups;

			if (makeupCol.ContainsForEdit(Makeup.ElementType.LeftEyebrow))
			{
				Makeup mup = makeupCol[Makeup.ElementType.LeftEyebrow] as Makeup;
				SelectedColor = ColorTranslator.FromWin32(Convert.ToInt32(mup["Color"]));
				if (SelectIndexForColor(colorCombo, SelectedColor) == false)
					colorCombo.SelectedIndex = -1;
				Intensity = Convert.ToInt32(mup["Intensity"]);
			}
			else
			{
				SelectedColor = Color.Transparent;
				Intensity = 0;
			}
		}

		//Handles the "ProjectLoaded" event of the work area
		private void workArea_ProjectLoaded(object sender, System.EventArgs e)
		{
			if (DesignMode)
				return;

			// Resets to no colour and reloads the palette for the left-eyebrow type with the
			// current filter setting. It then re-reads any eyebrow makeup the new base layer
			// already holds.
			Intensity = 0;
			SelectedColor = Color.Transparent;

			LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage, 
				Makeup.ElementType.LeftEyebrow, null, filterCheck.Checked);

			RestoreSelections();
		}

		/// <summary>
		/// Syncs the controls with the editable left eyebrow makeup. The colour is written to the
		/// field and the animator directly rather than through SelectedColor, so restoring does not
		/// raise TuningChanged, repaint or add undo.
		/// </summary>
		private void RestoreSelections()
		{			
			/*
			 * Restore from undo stack
			 */
			WorkArea wkArea = WorkArea.Instance;
			if (wkArea != null && wkArea.HasFrontPhoto && wkArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftEyebrow))
			{
				MakeupCollection makeupCol = wkArea.BaseLayer.Makeups;
				Makeup mup = makeupCol[Makeup.ElementType.LeftEyebrow] as Makeup;

				Color nextColor = ColorTranslator.FromWin32(Convert.ToInt32(mup["Color"]));
				m_selColor = nextColor;
				colorAnimator.SelectedColor = nextColor;

				if (SelectIndexForColor(colorCombo, nextColor) == false)
					colorCombo.SelectedIndex = -1;

				Intensity = Convert.ToInt32(mup["Intensity"]);
			}
			else
			{
				SelectedColor = Color.Transparent;
				Intensity = 0;
			}
			
			SetEnables();
		}

		/// <summary>
		/// After undo or redo the layer's makeups can differ, so the controls are re-read from it.
		/// </summary>
		private void workArea_UndoRedo(object sender, System.EventArgs e)
		{
			RestoreSelections();
		}

		/// <summary>
		/// Reloads the palette with or without colour-type filtering, then reselects the stored
		/// colour if it is still listed.
		/// </summary>
		private void filterCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage, 
				Makeup.ElementType.LeftEyebrow, null, filterCheck.Checked);

			RestoreSelections();
			SetEnables();

			colorCombo.Invalidate();
		}

		private void paletteCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			SetEnables();
		}

		/// <summary>
		/// The picker opens at the current colour. On OK the combo selection is cleared because a
		/// picked colour need not be a palette entry, and Update is then called with undo.
		/// </summary>
		private void colorAnimator_Click(object sender, System.EventArgs e)
		{
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.SelectedColor = SelectedColor;
			dlg.Localize(Localizer.Instance);
			if (DialogResult.OK == dlg.ShowDialog(FindForm()))
			{
				colorCombo.SelectedIndex = -1;
				SelectedColor = dlg.SelectedColor;

				Update(true, true);
			}
		}

		/// <summary>
		/// Every mouse-up in the work area re-reads the stored eyebrow state into the controls.
		/// </summary>
		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			RestoreSelections();
		}
		#endregion

		private void EyebrowSlider_Load(object sender, System.EventArgs e)
		{
		
		}

		private void colorCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		#endregion

		#region Localization
		/// <summary>
		/// Applies localized texts, button images, tooltips and animator images; applyBtn takes its
		/// text, images and hint from the undo entries.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			this.colorAnimator.Cursor = HMCursors.HandCursor;
			colorLabel.Text = localizer.GetString(XmlNodes.makeup_color);
			intenLabel.Text = localizer.GetString(XmlNodes.makeup_intensity);
			applyBtn.NormalSkin = localizer.GetImage(XmlNodes.undo);
			applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.undo, XmlAttributes.ActiveBitmap);
			applyBtn.PressedSkin = localizer.GetImage(XmlNodes.undo, XmlAttributes.PressedBitmap);
			removeBtn.NormalSkin = localizer.GetImage(XmlNodes.remove_all);
			removeBtn.ActiveSkin = localizer.GetImage(XmlNodes.remove_all, XmlAttributes.ActiveBitmap);
			removeBtn.PressedSkin = localizer.GetImage(XmlNodes.remove_all, XmlAttributes.PressedBitmap);
			applyBtn.Text = localizer.GetString(XmlNodes.undo);
			removeBtn.Text = localizer.GetString(XmlNodes.remove_all);
			showContBtn.Text = localizer.GetString(XmlNodes.showContour);
			filterCheck.Text = localizer.GetString(XmlNodes.filterColorByColorType);
			
			toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.undo));
			toolTip.SetToolTip(removeBtn, localizer.GetHint(XmlNodes.remove_all));
			toolTip.SetToolTip(showContBtn, localizer.GetHint(XmlNodes.showContour));

			// Customize color animation.
			this.colorAnimator.BaseImage = localizer.GetImage(XmlNodes.eyebrowBaseImage);
			// The animator's base image set just above is also passed to LoadColorsForPalette on
			// project load and when the filter changes.
			colorAnimator.BackgroundImage = localizer.GetImage(XmlNodes.eyebrowAnimatorBack);
			toolTip.SetToolTip(colorAnimator, localizer.GetHint(XmlNodes.eyebrowAnimatorBack));
		}
		#endregion	
	}
}
