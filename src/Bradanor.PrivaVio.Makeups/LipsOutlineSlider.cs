/*
 * Builds the lips-outline makeup panel, where the user picks a colour from a palette combo or a
 * colour picker and sets an intensity. Update turns the stored "Lips" contour into a cropped,
 * blurred, masked bitmap and hands it on as a LipsOutline makeup. Colour changes raise
 * TuningChanged, and slider moves call the same handler, which regenerates the makeup with an undo
 * step and redraws the work area. Work-area events (base layer replaced, undo/redo, mouse up,
 * hairstyle loading) read colour and intensity back from the stored makeup so the controls match
 * the image. SetEnables keeps the button and slider states in line with the current colour and the
 * existing makeup.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Makeups
{
	public class LipsOutlineSlider : MakeupSlider, ILocalizable, IMakeupUpdater
	{
		protected SkinLabel colorLabel;
		private ImageList colourList;
		private IContainer components;
		private ColorAnimator colorAnimator;
		protected SkinLabel intenLabel;
		private SkinButton removeBtn;
		private SkinButton applyBtn;
		private SkinCheckbox showContBtn;
		private SkinTrackBar intenScroll;
		private SkinCheckbox filterCheck;
		private SkinCombo colorCombo;

		/// <summary>
		/// Represents currently selected color.
		/// </summary>
		private Color m_selColor = Color.Empty;
		/// <summary>
		/// Set by each constructor call, so Instance returns the most recently created panel.
		/// </summary>
		private static LipsOutlineSlider instance;

		public LipsOutlineSlider(): base()
		{
			InitializeComponent();
			instance = this;
			SetRelatedContours(new string[] {"Lips"});
			// Event hooks are attached only when the work area singleton already exists; a panel
			// created before it gets none of these notifications.
			if (WorkArea.Instance != null)
			{
				// Replacing the base layer is handled like loading a new project: controls reset
				// and the palette reloads.
				WorkArea.Instance.BaseLayerReplaced += new EventHandler(workArea_ProjectLoaded);
				WorkArea.Instance.ObjectRemoved += new WorkArea.ObjectRemovedHandler(workArea_ObjectRemoved);
				WorkArea.Instance.HarStyleLoading += new EventHandler(workArea_HarStyleLoading);
				WorkArea.Instance.UndoRedo += new EventHandler(workArea_UndoRedo);
				WorkArea.Instance.MouseUp += new MouseEventHandler(workArea_MouseUp);
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LipsOutlineSlider));
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.intenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.intenScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).BeginInit();
			this.SuspendLayout();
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
			this.colorCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("colorCombo.ExpandButtonNormal")));
			this.colorCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.colorCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.colorCombo.ImageList = this.colourList;
			this.colorCombo.ItemHeight = 17;
			this.colorCombo.Location = new System.Drawing.Point(8, 88);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.Size = new System.Drawing.Size(192, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 49;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
			// 
			// colourList
			// 
			this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.colourList.ImageSize = new System.Drawing.Size(32, 24);
			this.colourList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// colorLabel
			// 
			this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.colorLabel.Location = new System.Drawing.Point(8, 72);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.Size = new System.Drawing.Size(192, 16);
			this.colorLabel.TabIndex = 52;
			this.colorLabel.Text = "Color";
			this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
			this.colorAnimator.TabIndex = 53;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// intenLabel
			// 
			this.intenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intenLabel.BackColor = System.Drawing.Color.Transparent;
			this.intenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.intenLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intenLabel.Location = new System.Drawing.Point(8, 118);
			this.intenLabel.Name = "intenLabel";
			this.intenLabel.Size = new System.Drawing.Size(192, 16);
			this.intenLabel.TabIndex = 55;
			this.intenLabel.Text = "Intensity";
			this.intenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.removeBtn.ForeColor = System.Drawing.Color.White;
			this.removeBtn.Location = new System.Drawing.Point(114, 208);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Size = new System.Drawing.Size(64, 24);
			this.removeBtn.TabIndex = 57;
			this.removeBtn.Text = "Remove";
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// applyBtn
			// 
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(16, 208);
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.Size = new System.Drawing.Size(64, 24);
			this.applyBtn.TabIndex = 58;
			this.applyBtn.Text = "Apply";
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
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
			this.showContBtn.Location = new System.Drawing.Point(8, 184);
			this.showContBtn.Name = "showContBtn";
			this.showContBtn.Size = new System.Drawing.Size(192, 24);
			this.showContBtn.TabIndex = 83;
			this.showContBtn.Text = "Show contour";
			this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
			// 
			// intenScroll
			// 
			this.intenScroll.AutoSize = false;
			this.intenScroll.BackColor = System.Drawing.Color.Transparent;
			this.intenScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intenScroll.BackgroundImage")));
			this.intenScroll.LargeChange = 10;
			this.intenScroll.Location = new System.Drawing.Point(7, 134);
			this.intenScroll.Maximum = 100;
			this.intenScroll.Name = "intenScroll";
			this.intenScroll.Size = new System.Drawing.Size(192, 24);
			this.intenScroll.SmallChange = 3;
			this.intenScroll.TabIndex = 84;
			this.intenScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intenScroll.ThumbNormal")));
			this.intenScroll.Value = 50;
			this.intenScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intenScroll_PositionChanged);
			// 
			// filterCheck
			// 
			this.filterCheck.BackColor = System.Drawing.Color.Transparent;
			this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.filterCheck.Location = new System.Drawing.Point(8, 160);
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.Size = new System.Drawing.Size(192, 24);
			this.filterCheck.TabIndex = 100;
			this.filterCheck.Text = "Filter colors by color type";
			this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
			// 
			// LipsOutlineSlider
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.filterCheck);
			this.Controls.Add(this.intenScroll);
			this.Controls.Add(this.showContBtn);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.intenLabel);
			this.Controls.Add(this.colorAnimator);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.colorCombo);
			this.EndColor = System.Drawing.Color.Transparent;
			this.Name = "LipsOutlineSlider";
			this.Size = new System.Drawing.Size(208, 240);
			this.StartColor = System.Drawing.Color.Transparent;
			this.TuningChanged += new System.EventHandler(this.LipsOutlineSlider_TuningChanged);
			this.VisibleChanged += new System.EventHandler(this.LipsOutlineSlider_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

		/// <summary>
		/// Replaces designer texts, button skins (normal, active, pressed) and tooltips with
		/// localized strings and images; the animator's BaseImage set here is later passed to
		/// LoadColorsForPalette.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			intenScroll.Text = localizer.GetString(XmlNodes.Intensity);
			colorAnimator.Cursor = HMCursors.HandCursor;
			colorLabel.Text = localizer.GetString(XmlNodes.Color);
			intenLabel.Text = localizer.GetString(XmlNodes.Intensity);
			colorAnimator.BaseImage = localizer.GetImage(XmlNodes.ColorAnimator);
			colorAnimator.BackgroundImage = localizer.GetImage(XmlNodes.LipsOutline);
			toolTip.SetToolTip(colorAnimator,localizer.GetHint(XmlNodes.LipsOutline));
			showContBtn.Text = localizer.GetString(XmlNodes.ShowContours);

			applyBtn.NormalSkin = localizer.GetImage(XmlNodes.Apply);
			applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.ActiveBitmap);
			applyBtn.PressedSkin = localizer.GetImage(XmlNodes.Apply, XmlAttributes.PressedBitmap);
			removeBtn.NormalSkin = localizer.GetImage(XmlNodes.Remove);
			removeBtn.ActiveSkin = localizer.GetImage(XmlNodes.Remove, XmlAttributes.ActiveBitmap);
			removeBtn.PressedSkin = localizer.GetImage(XmlNodes.Remove, XmlAttributes.PressedBitmap);
			applyBtn.Text = localizer.GetString(XmlNodes.Apply);
			removeBtn.Text = localizer.GetString(XmlNodes.Remove);
			filterCheck.Text = localizer.GetString(XmlNodes.FilterColorByType);
			toolTip.SetToolTip(applyBtn,localizer.GetHint(XmlNodes.Apply));
			toolTip.SetToolTip(removeBtn,localizer.GetHint(XmlNodes.Remove));
			toolTip.SetToolTip(showContBtn, localizer.GetHint(XmlNodes.ShowContours));
		}

		#endregion

		/// <summary>
		/// Represents currently selected color.
		/// </summary>
		public Color SelectedColor
		{
			get
			{
				return m_selColor;
			}
			set
			{
				// Only a real change proceeds, so assigning the same colour again raises no
				// TuningChanged and no regeneration.
				if (m_selColor != value)
				{
					// A real colour at minimum intensity would draw nothing visible, so intensity
					// jumps to 30% of the maximum, e.g. 100 * 3 / 10 = 30.
					if (intenScroll.Value == intenScroll.Minimum && !value.Equals(Color.Transparent) && !value.IsEmpty)
						intenScroll.Value = intenScroll.Maximum * 3 / 10;
					m_selColor = value;
					colorAnimator.SelectedColor = value;
					// TuningChanged runs LipsOutlineSlider_TuningChanged, which regenerates the
					// makeup with an undo entry when the panel is visible and a front photo
					// exists.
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
				// Out-of-range values are clamped to the slider's range instead of being passed
				// through.
				if (value > intenScroll.Maximum)
					intenScroll.Value = intenScroll.Maximum;
				else if (value < intenScroll.Minimum)
					intenScroll.Value = intenScroll.Minimum;
				else
					intenScroll.Value = value;
			}
		}

		internal static LipsOutlineSlider Instance
		{
			get {return instance;}
		}

		#region IMakeupUpdater Members

		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			// A transparent or empty colour means nothing is selected, so no makeup is built or
			// removed.
			if (DesignMode || SelectedColor.Equals(Color.Transparent) || SelectedColor.IsEmpty)
				return;
			
			// Maps the slider value to an alpha from 0 to 255; with a maximum of 100, value 50
			// gives 255 * 50 / 100 = 127 by integer division.
			int intensity = 255 * intenScroll.Value / intenScroll.Maximum;

			// Zero alpha would draw an invisible outline, so the existing LipsOutline makeup is
			// removed instead.
			if (intensity == 0)
			{
				OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[]{Makeup.ElementType.LipsOutline}));
				return;
			}

			WorkArea work = WorkArea.Instance;
			if (work.HasFrontPhoto)
			{
				PointF basePoint = work.BaseLayer.Location;
				WorkAreaInfo waInfo = work.WorkAreaInfo;
				// Without a stored "Lips" contour there is nothing to trace, and the method
				// returns without changes.
				if (waInfo.Contours != null && waInfo.Contours.Contains("Lips"))
				{
					// These ratios convert display coordinates to image pixels; a 1200-pixel-wide
					// image shown 400 pixels wide gives wScale 3.
					float wScale = work.BaseLayer.BaseImage.Width / (float)work.BaseLayer.DisplayRectangle.Width;
					float hScale = work.BaseLayer.BaseImage.Height / (float)work.BaseLayer.DisplayRectangle.Height;
					// The contour is cloned because TransformPoints rewrites the array in place,
					// which would otherwise alter the stored contour.
					PointF[] points = (PointF[])((Array)waInfo.Contours["Lips"]).Clone();
					using(Matrix mx = new Matrix())
					{
						// Append order applies the translation first: points become relative to
						// the base layer's on-screen origin, then are scaled to image pixels.
						mx.Translate(-basePoint.X, -basePoint.Y);
						mx.Scale(wScale, hScale, MatrixOrder.Append);
						mx.TransformPoints(points);
					}

					using(GraphicsPath pth = new GraphicsPath())
					{
						pth.AddClosedCurve(points,0.35f);
						RectangleF baseBounds = pth.GetBounds();
						// Five pixels of margin on each side leave room for the stroke and for the
						// smoothing around the curve.
						baseBounds.Inflate(5,5);

						using(Matrix mtx = new Matrix())
						{
							// Moves the path into the cropped bitmap's coordinates, whose origin
							// is the top-left corner of the inflated bounds.
							mtx.Translate(-baseBounds.Left, -baseBounds.Top);
							pth.Transform( mtx );
						}

						pth.GetBounds();

						ArrayList makeupEls = new ArrayList();
						makeupEls.Add(Makeup.ElementType.SkinMakeup);
						makeupEls.Add(Makeup.ElementType.Lips);
						
						// The base image with skin makeup and lips applied, so the outline is
						// drawn over them; only the cropped area is kept, and the full bitmap is
						// disposed right away.
						Bitmap baseBmp = EnumMakeup(work.BaseLayer, makeupEls);

						Bitmap tbmo = baseBmp.Clone(baseBounds,PixelFormat.Format32bppArgb); baseBmp.Dispose();
						// A new bitmap starts fully transparent, so filling the path with black
						// gives a mask whose alpha is 255 inside, 0 outside and anti-aliased in
						// between.
						Bitmap back = new Bitmap(tbmo.Width, tbmo.Height, tbmo.PixelFormat);

						using(Graphics tG = Graphics.FromImage(tbmo))
						{
							tG.SmoothingMode = SmoothingMode.AntiAlias;
							// The stroke's alpha is the computed intensity, so a lower setting
							// lets more of the underlying image show through.
							tG.DrawPath(new Pen(Color.FromArgb(intensity, SelectedColor)), pth);
							DrawHelper.Widen(pth, new Pen(SelectedColor, 4));
						}
					
						using(Graphics tG = Graphics.FromImage(back))
						{
							tG.SmoothingMode = SmoothingMode.AntiAlias;
							tG.FillPath(Brushes.Black, pth);
						}

						// The region limits smoothing to pixels inside the path.
						Region rr = new Region(pth);

						
						// The weights sum to 13 (four corner 1s, four edge 2s and a centre 1),
						// which is why 13 is passed as the divisor.
						int[][] mx = new int[3][];
						mx[0] = new int[]{1,2,1};
						mx[1] = new int[]{2,1,2};
						mx[2] = new int[]{1,2,1};
						LipsOutlineSlider.SmartFilterImageARGB(tbmo,rr,mx,13);
						rr.Dispose();

						//пробег для наложения маски на щтриховку
						for (int i = 0; i < tbmo.Height; i++)
						{
							// Pixels outside the mask become transparent; pixels inside keep the
							// smoothed colour but take the mask's alpha, which softens the edge.
							for (int j = 0; j < tbmo.Width; j++)
							{
								Color aTemp = back.GetPixel(j,i);
								if (aTemp.A == 0)
									tbmo.SetPixel(j, i, Color.Transparent);
								else
								{
									Color bTemp = tbmo.GetPixel(j,i);
									tbmo.SetPixel(j,i,Color.FromArgb(aTemp.A, bTemp));
								}
							}
						}

						back.Dispose();

						// The undo step is recorded before the new makeup is handed on.
						if (addUndo)
							work.BaseLayer.AddUndo();
						
						Makeup elipsMu = new Makeup(Makeup.ElementType.LipsOutline, tbmo, baseBounds);
						// Colour is stored as a Win32 integer and intensity as the raw slider
						// value; RestoreSelections and workArea_HarStyleLoading read both back.
						elipsMu["Color"] = ColorTranslator.ToWin32(SelectedColor);
						elipsMu["Intensity"] = Intensity;

						OnMakeupReady( elipsMu );
						// Existing lips makeup is regenerated without its own undo step and
						// without a further cascade.
						if (updateRelatedMakeups && work.BaseLayer.HasMakeup)
						{
							MakeupCollection makeups = work.BaseLayer.LayerInfo.Makeups;
							if (makeups.Contains(Makeup.ElementType.Lips))
							{
								LipsSlider.Instance.Update(false, false);
							}
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Smooths a 32-bit ARGB bitmap in place with a 3x3 kernel, but only at pixels inside rgn.
		/// Reads come from a clone, so every output is built from unfiltered neighbours. For each
		/// visible pixel, its visible 3x3 neighbours are recomputed; overlapping writes yield the
		/// same value because the source never changes.
		/// </summary>
		internal unsafe static void SmartFilterImageARGB( Bitmap bmp, Region rgn, int[][] kernel, int factor)
		{
			Bitmap srcBmp = bmp.Clone() as Bitmap;
			
			BitmapData srcBmData = srcBmp.LockBits(new Rectangle(0, 0, srcBmp.Width, srcBmp.Height), ImageLockMode.ReadWrite, srcBmp.PixelFormat);
			BitmapData dstBmData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);

			Rectangle rect = Rectangle.Truncate(DrawHelper.GetRegionBound(rgn));

			int x = 0, y = 0;

			int a = 0, r = 0, g = 0, b = 0;

			int koef = 0;

			int actualKernel = factor;

			byte* srcBytes = (byte*)srcBmData.Scan0.ToPointer();
			byte* dstBytes = (byte*)dstBmData.Scan0.ToPointer();

			for(y = 0; y < bmp.Height; y++)
			{
				for(x = 0;x < bmp.Width; x++)
				{
					if (rgn.IsVisible(x, y))
					{
						for(int gy = y - 1; gy <= y + 1; gy++)
						{
							for(int gx = x - 1; gx <= x + 1; gx++)
							{
								// Neighbours that fall off the bitmap or outside the region are
								// left untouched.
								if (gy >= 0 && gx >= 0 && gy < srcBmData.Height && gx < srcBmData.Width && rgn.IsVisible(gx, gy))
								{
									a = g = b = r = 0;
									actualKernel = factor;

									#region цикл по сору пикселей для данного пикселя
									for(int mtrxy = gy - 1; mtrxy <= gy + 1; mtrxy++)
									{
										for(int mtrxx = gx - 1; mtrxx <= gx + 1; mtrxx++)
										{
											koef = kernel[mtrxx - gx + 1][mtrxy - gy + 1];
											// Kernel cells that fall off the bitmap drop out of
											// the divisor; at corner (0,0), five cells weighing
											// 1+2+1+2+1 = 7 drop, leaving 13 - 7 = 6, the sum of
											// the four remaining weights.
											if (mtrxx < 0 || mtrxy < 0 || mtrxx >= srcBmData.Width || mtrxy >= srcBmData.Height)
											{
												actualKernel = actualKernel - koef;
												continue;
											}
											
											// Each pixel takes four bytes, and rows are Stride
											// bytes apart, which may be more than width times
											// four.
											int dstIndex = mtrxx * 4 + srcBmData.Stride * mtrxy;

											// Each sum is written back to the same byte offset it
											// was read from, so the channel order in memory is
											// preserved.
											a = a + srcBytes[dstIndex + 3] * koef;
											b = b + srcBytes[dstIndex + 2] * koef;
											g = g + srcBytes[dstIndex + 1] * koef;
											r = r + srcBytes[dstIndex + 0] * koef;
										}
									}
									#endregion

									// Clamping keeps results within byte range; with non-negative
									// weights, a weighted average already stays within 0..255.
									b = Math.Min(255, Math.Max(0, b/actualKernel));
									g = Math.Min(255, Math.Max(0, g/actualKernel));
									r = Math.Min(255, Math.Max(0, r/actualKernel));
									a = Math.Min(255, Math.Max(0, a/actualKernel));

									int index = gx * 4 + srcBmData.Stride * gy;

									dstBytes[index + 3] = (byte)a;
									dstBytes[index + 2] = (byte)b;
									dstBytes[index + 1] = (byte)g;
									dstBytes[index + 0] = (byte)r;
								}
							}
						}
					}
				}
			}
			// Both bitmaps are unlocked before the clone is disposed.
			srcBmp.UnlockBits(srcBmData);
			bmp.UnlockBits(dstBmData);
			srcBmp.Dispose();
		}

		private void LipsOutlineSlider_VisibleChanged(object sender, EventArgs e)
		{
			// Hiding the panel turns off contour display, so the lips contour does not stay on
			// screen.
			if (showContBtn.Checked && !Visible)
				showContBtn.Checked = false;			
			if (Visible)
				SetEnables();
		}

		private void intenScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			LipsOutlineSlider_TuningChanged(sender, EventArgs.Empty);
		}

		private void LipsOutlineSlider_TuningChanged(object sender, EventArgs e)
		{
			WorkArea work = WorkArea.Instance;
			// Regeneration is skipped while the panel is hidden, in the designer, or when there is
			// no front photo.
			if (work == null || !work.HasFrontPhoto || DesignMode || !Visible)
				return;
			Update(true, true);
			SetEnables();
			work.Invalidate();
		}

		private void colorCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				if (colorCombo.SelectedItem != null)
				{
					DataTable dt = colorCombo.DataSource;
					if (dt == null) return;
					// An explicit palette choice at zero intensity gets 30%, so the SelectedColor
					// setter below already sees a nonzero value.
					if (intenScroll.Value == 0)
						intenScroll.Value = intenScroll.Maximum * 3 / 10;
					Tag = 1;
					// Single quotes in the item text are doubled so the DataTable filter
					// expression stays a valid string literal.
					DataRow[] rows = dt.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'",null);

					if (rows.Length > 0)
					{
						ColorConverter conv = new ColorConverter();
						// The stored colour text goes through RegionalColor before ColorConverter
						// parses it.
						string tClr = ColorHelper.RegionalColor(rows[0]["makeup_color_value"].ToString());
						SelectedColor = (Color)conv.ConvertFrom(tClr);

					}
				}
			}
			catch(Exception)
			{
				// On any lookup or parse failure, the animator shows no colour; SelectedColor
				// itself is left unchanged.
				colorAnimator.SelectedColor = Color.Transparent;
			}
		}
	

		private void removeBtn_Click(object sender, EventArgs e)
		{
			if (DesignMode) return;

			ArrayList makeupEls = ArrayList.Adapter(new Makeup.ElementType[]{Makeup.ElementType.LipsOutline});
			// The result decides whether the controls are reset below; lips makeup is refreshed
			// either way.
			bool result = OnRemoveMakeup(makeupEls, true);

			WorkArea work = WorkArea.Instance;
			if (work.HasFrontPhoto && work.BaseLayer.HasMakeup)
			{
				MakeupCollection makeups = work.BaseLayer.LayerInfo.Makeups;
				if (makeups.Contains(Makeup.ElementType.Lips))
				{
					LipsSlider.Instance.Update(false, false);
				}
			}
			if (result)
			{
				// Controls are reset only after a successful removal; assigning Transparent raises
				// TuningChanged, but Update returns early for a transparent colour.
				intenScroll.Value = intenScroll.Minimum;
				colorCombo.SelectedIndex = -1;
				SelectedColor = Color.Transparent;
				SetEnables();
			}
			work.Invalidate();
		}

		private void applyBtn_Click(object sender, EventArgs e)
		{
			ArrayList tls = new ArrayList();
			tls.Add(Makeup.ElementType.LipsOutline);
			ApplyMakeup(tls);
			SetEnables();
		}

		protected override void SetEnables()
		{
			if (DesignMode)
				return;
			// Intensity can be adjusted only when a real colour is selected.
			intenScroll.Enabled = !SelectedColor.Equals(Color.Transparent) && !SelectedColor.IsEmpty;
			
			WorkArea work = WorkArea.Instance;

			removeBtn.Enabled = work.HasFrontPhoto && work.BaseLayer.HasTypeMakeup(Makeup.ElementType.LipsOutline);
			// Apply needs a colour, an existing LipsOutline makeup, and that makeup being
			// editable.
			applyBtn.Enabled = intenScroll.Enabled && removeBtn.Enabled && work.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LipsOutline);
			
			colorCombo.Enabled = colorCombo.Items.Count > 0;
			// Clearing the combo when no colour is chosen keeps a stale palette entry from
			// showing.
			if (!colorCombo.Enabled || SelectedColor.Equals(Color.Transparent))
				colorCombo.SelectedIndex = -1;
		}

		private void showContBtn_CheckedChanged(object sender, EventArgs e)
		{
			if (showContBtn.Checked)
				base.OnShowContours(new string[] {"Lips"});
			else
				base.OnHideContours(new string[] {"Lips"});
		}

		private void workArea_ObjectRemoved(object sender, WAObjectEventArgs e)
		{
			// Once an outline object is removed from the work area, the contour checkbox is
			// unchecked to match.
			if (e.WorkAreaObject is Outline)
			{
				if (showContBtn.Checked)
					showContBtn.Checked = false;
			}
		}

		private void workArea_HarStyleLoading(object sender, EventArgs e)
		{
			WorkArea work = WorkArea.Instance;
			if (work == null || !work.HasFrontPhoto)
				return;
			MakeupCollection makeupEls = work.BaseLayer.Makeups;
			if (makeupEls.ContainsForEdit(Makeup.ElementType.LipsOutline))
			{
				Makeup makeup = makeupEls[Makeup.ElementType.LipsOutline] as Makeup;
				// Unlike RestoreSelections, this goes through the SelectedColor setter, so
				// TuningChanged fires.
				SelectedColor = ColorTranslator.FromWin32(Convert.ToInt32(makeup["Color"]));
				if (!Bradanor.PrivaVio.Makeups.MakeupSlider.SelectIndexForColor(colorCombo, SelectedColor))
					colorCombo.SelectedIndex = -1;
				Intensity = Convert.ToInt32(makeup["Intensity"]);
			}
			else
			{
				SelectedColor = Color.Transparent;
				Intensity = 0;
			}
		}

		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			if (DesignMode) return;
			SelectedColor = Color.Transparent;
			Intensity = 0;
			// The palette is reloaded using the filter checkbox; selections are restored
			// afterwards because the combo items have changed.
			LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LipsOutline, null, filterCheck.Checked);
			RestoreSelections();
		}

		private void RestoreSelections()
		{
			WorkArea work = WorkArea.Instance;
			if (work != null && work.HasFrontPhoto && work.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LipsOutline))
			{
				MakeupCollection makeupEls = work.BaseLayer.Makeups;
				Makeup makeup = makeupEls[Makeup.ElementType.LipsOutline] as Makeup;

				// Assigning the field directly skips the setter, so restoring the stored makeup
				// raises no TuningChanged and adds no undo step.
				m_selColor = ColorTranslator.FromWin32(Convert.ToInt32(makeup["Color"]));
				colorAnimator.SelectedColor = m_selColor;
				if (!Bradanor.PrivaVio.Makeups.MakeupSlider.SelectIndexForColor(colorCombo, m_selColor))
					colorCombo.SelectedIndex = -1;
				Intensity = Convert.ToInt32(makeup["Intensity"]);
			}
			else
			{
				SelectedColor = Color.Transparent;
				Intensity = 0;
			}
			SetEnables();

		}

		private void workArea_UndoRedo(object sender, EventArgs e)
		{
			RestoreSelections();
		}

		private void filterCheck_CheckedChanged(object sender, EventArgs e)
		{
			LoadColorsForPalette(null, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LipsOutline, null, filterCheck.Checked);
			RestoreSelections();
			SetEnables();
			colorCombo.Invalidate();
		}

		private void colorAnimator_Click(object sender, EventArgs e)
		{
			ColorPickerDlg dlg = new ColorPickerDlg();
			dlg.SelectedColor = SelectedColor;
			dlg.Localize(Localizer.Instance);
			if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
			{
				// A colour picked in the dialog need not match any palette entry, so the combo
				// selection is cleared.
				colorCombo.SelectedIndex = -1;
				SelectedColor = dlg.SelectedColor;
				Update(true, true);
			}
		}

		private void workArea_MouseUp(object sender, MouseEventArgs e)
		{
			// After each mouse release in the work area, the controls are re-read from the stored
			// makeup.
			RestoreSelections();
		}
	}
}
