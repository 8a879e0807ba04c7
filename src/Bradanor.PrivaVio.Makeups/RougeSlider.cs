/*
 * Builds cheek-blush layers for a front photo and keeps this panel's controls in step with the
 * rouge layers stored on the work area. A colour comes from the palette and colour lists, from the
 * colour-picker dialog, or from a stored layer; the trackbar (0..200) sets its strength. Setting
 * SelectedColor, or moving the trackbar, raises TuningChanged. Its handler calls Update, which
 * moves the face, eye and lip contours into base-image pixels and draws each cheek with
 * DrawLeftRouge and DrawRightRouge. Each cheek is handed on through OnMakeupReady as a Makeup, and
 * both layers are removed instead when the strength maps to zero alpha. Work-area events (base
 * layer replaced, hair style loading, undo/redo, mouse up) read the LeftRouge layer back into the
 * controls.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Makeups
{
	public class RougeSlider : Bradanor.PrivaVio.Makeups.MakeupSlider, ILocalizable, IMakeupUpdater
	{
		protected SkinLabel intenLabel;
		protected SkinLabel colorLabel;
		protected SkinLabel paletteLabel;
		private SkinCombo paletteCombo;
		private SkinCombo colorCombo;
		private Bradanor.PrivaVio.Gui.ColorAnimator colorAnimator;
		private ImageList colourList;
		private SkinButton removeBtn;
		private SkinButton applyBtn;
        private System.ComponentModel.IContainer components;

		private Color m_selColor = Color.Empty;
		private SkinTrackBar intenScroll;
		private SkinCheckbox filterCheck;
		/// <summary>
		/// Each constructor overwrites this, so Instance returns the panel built most recently, or
		/// null before any is built.
		/// </summary>
		private static RougeSlider instance = null;

        /// <summary>
        /// The work-area handlers are hooked only if WorkArea.Instance already exists when the
        /// panel is constructed; BaseLayerReplaced is routed to workArea_ProjectLoaded.
        /// </summary>
        public RougeSlider()
        {
			InitializeComponent();
			instance = this;

            if (WorkArea.Instance != null)
            {
                WorkArea.Instance.BaseLayerReplaced += new EventHandler(workArea_ProjectLoaded);
                WorkArea.Instance.HarStyleLoading += new EventHandler(workArea_HarStyleLoading);
                WorkArea.Instance.UndoRedo += new EventHandler(workArea_UndoRedo);

                WorkArea.Instance.MouseUp += new MouseEventHandler(workArea_MouseUp);
            }
        }

		internal static RougeSlider Instance
		{
			get { return instance; }
		}


        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region コンポーネント デザイナで生成されたコード 
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RougeSlider));
			this.intenLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.colorLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.paletteLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			this.paletteCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colorCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.colourList = new System.Windows.Forms.ImageList(this.components);
			this.colorAnimator = new Bradanor.PrivaVio.Gui.ColorAnimator();
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.applyBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.intenScroll = new Bradanor.PrivaVio.Gui.SkinTrackBar();
			this.filterCheck = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).BeginInit();
			this.SuspendLayout();
			// 
			// intenLabel
			// 
			this.intenLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.intenLabel.BackColor = System.Drawing.Color.Transparent;
			this.intenLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.intenLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.intenLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.intenLabel.Location = new System.Drawing.Point(8, 144);
			this.intenLabel.Name = "intenLabel";
			this.intenLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenLabel.Size = new System.Drawing.Size(209, 16);
			this.intenLabel.TabIndex = 51;
			this.intenLabel.Text = "Intensity";
			this.intenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// colorLabel
			// 
			this.colorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.colorLabel.Location = new System.Drawing.Point(8, 104);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorLabel.Size = new System.Drawing.Size(209, 16);
			this.colorLabel.TabIndex = 55;
			this.colorLabel.Text = "Color";
			this.colorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// paletteLabel
			// 
			this.paletteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.paletteLabel.BackColor = System.Drawing.Color.Transparent;
			this.paletteLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.paletteLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.paletteLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.paletteLabel.Location = new System.Drawing.Point(8, 64);
			this.paletteLabel.Name = "paletteLabel";
			this.paletteLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.paletteLabel.Size = new System.Drawing.Size(209, 16);
			this.paletteLabel.TabIndex = 54;
			this.paletteLabel.Text = "Palette";
			this.paletteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// paletteCombo
			// 
			this.paletteCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.paletteCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.paletteCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.paletteCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.paletteCombo.DropDownWidth = 100;
			this.paletteCombo.EndColor = System.Drawing.Color.White;
			this.paletteCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("paletteCombo.ExpandButtonNormal")));
			this.paletteCombo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.paletteCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.paletteCombo.ItemHeight = 17;
			this.paletteCombo.Location = new System.Drawing.Point(8, 80);
			this.paletteCombo.Name = "paletteCombo";
			this.paletteCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.paletteCombo.Size = new System.Drawing.Size(209, 23);
			this.paletteCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.paletteCombo.TabIndex = 53;
			this.paletteCombo.SelectionChangeCommitted += new System.EventHandler(this.paletteCombo_SelectionChangeCommitted);
			this.paletteCombo.SelectedIndexChanged += new System.EventHandler(this.paletteCombo_SelectedIndexChanged);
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
			this.colorCombo.Location = new System.Drawing.Point(8, 120);
			this.colorCombo.Name = "colorCombo";
			this.colorCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.colorCombo.Size = new System.Drawing.Size(209, 23);
			this.colorCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.colorCombo.TabIndex = 52;
			this.colorCombo.SelectionChangeCommitted += new System.EventHandler(this.colorCombo_SelectionChangeCommitted);
			// 
			// colourList
			// 
			this.colourList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.colourList.ImageSize = new System.Drawing.Size(32, 24);
			this.colourList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// colorAnimator
			// 
			this.colorAnimator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorAnimator.BackColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Cursor = System.Windows.Forms.Cursors.Hand;
			this.colorAnimator.Location = new System.Drawing.Point(16, 0);
			this.colorAnimator.Name = "colorAnimator";
			this.colorAnimator.SelectedColor = System.Drawing.Color.Transparent;
			this.colorAnimator.Size = new System.Drawing.Size(201, 64);
			this.colorAnimator.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.colorAnimator.TabIndex = 56;
			this.colorAnimator.TabStop = false;
			this.colorAnimator.Click += new System.EventHandler(this.colorAnimator_Click);
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.removeBtn.BackColor = System.Drawing.Color.Transparent;
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.removeBtn.ForeColor = System.Drawing.Color.White;
			this.removeBtn.Location = new System.Drawing.Point(127, 222);
			this.removeBtn.LockResize = false;
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("removeBtn.NormalSkin")));
			this.removeBtn.Size = new System.Drawing.Size(90, 30);
			this.removeBtn.TabIndex = 57;
			this.removeBtn.Text = "Remove";
			this.toolTip.SetToolTip(this.removeBtn, "Apply this effect");
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.UseVisualStyleBackColor = false;
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// applyBtn
			// 
			this.applyBtn.BackColor = System.Drawing.Color.Transparent;
			this.applyBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.applyBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.applyBtn.ForeColor = System.Drawing.Color.White;
			this.applyBtn.Location = new System.Drawing.Point(8, 222);
			this.applyBtn.LockResize = false;
			this.applyBtn.Name = "applyBtn";
			this.applyBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("applyBtn.NormalSkin")));
			this.applyBtn.Size = new System.Drawing.Size(90, 30);
			this.applyBtn.TabIndex = 58;
			this.applyBtn.Text = "Apply";
			this.toolTip.SetToolTip(this.applyBtn, "Apply this effect");
			this.applyBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.applyBtn.UseVisualStyleBackColor = false;
			this.applyBtn.Click += new System.EventHandler(this.applyBtn_Click);
			// 
			// intenScroll
			// 
			this.intenScroll.AutoSize = false;
			this.intenScroll.BackColor = System.Drawing.Color.Transparent;
			this.intenScroll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("intenScroll.BackgroundImage")));
			this.intenScroll.Location = new System.Drawing.Point(8, 160);
			this.intenScroll.Maximum = 200;
			this.intenScroll.Name = "intenScroll";
			this.intenScroll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.intenScroll.Size = new System.Drawing.Size(192, 24);
			this.intenScroll.TabIndex = 96;
			this.intenScroll.ThumbNormal = ((System.Drawing.Image)(resources.GetObject("intenScroll.ThumbNormal")));
			this.intenScroll.Value = 10;
			this.intenScroll.PositionChanged += new Bradanor.PrivaVio.Gui.PositionChangedHandler(this.intenScroll_PositionChanged);
			// 
			// filterCheck
			// 
			this.filterCheck.BackColor = System.Drawing.Color.Transparent;
			this.filterCheck.Cursor = System.Windows.Forms.Cursors.Hand;
			this.filterCheck.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.filterCheck.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.filterCheck.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.filterCheck.Location = new System.Drawing.Point(8, 192);
			this.filterCheck.Name = "filterCheck";
			this.filterCheck.Size = new System.Drawing.Size(192, 24);
			this.filterCheck.TabIndex = 101;
			this.filterCheck.Text = "Filter colors by color type";
			this.filterCheck.UseVisualStyleBackColor = false;
			this.filterCheck.CheckedChanged += new System.EventHandler(this.filterCheck_CheckedChanged);
			// 
			// RougeSlider
			// 
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.filterCheck);
			this.Controls.Add(this.intenScroll);
			this.Controls.Add(this.applyBtn);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.colorAnimator);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.paletteLabel);
			this.Controls.Add(this.paletteCombo);
			this.Controls.Add(this.colorCombo);
			this.Controls.Add(this.intenLabel);
			this.Name = "RougeSlider";
			this.Size = new System.Drawing.Size(225, 261);
			this.VisibleChanged += new System.EventHandler(this.RougeSlider_VisibleChanged);
			this.TuningChanged += new System.EventHandler(this.RougeSlider_TuningChanged);
			((System.ComponentModel.ISupportInitialize)(this.intenLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.paletteCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorAnimator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.intenScroll)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.filterCheck)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Replaces the designer's default texts, skins and hints with localized ones. The
		/// BaseImage set on colorAnimator here is the image later passed to every
		/// LoadColorsForPalette call.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			colorAnimator.Cursor = HMCursors.HandCursor;
			colorAnimator.BaseImage = localizer.GetImage(XmlNodes.AgePaleData);
			colorAnimator.BackgroundImage = localizer.GetImage(XmlNodes.MakeupColorPalette);
			this.toolTip.SetToolTip(colorAnimator, localizer.GetHint(XmlNodes.MakeupColorPalette));

			intenLabel.Text = localizer.GetString(XmlNodes.LstringMakeupIntensity);
			paletteLabel.Text = localizer.GetString(XmlNodes.LstringMakeupPalette);
			colorLabel.Text = localizer.GetString(XmlNodes.LstringMakeupColor);


			applyBtn.NormalSkin = localizer.GetImage(XmlNodes.MakeupApply);
			applyBtn.ActiveSkin = localizer.GetImage(XmlNodes.MakeupApply, XmlAttributes.ActiveBitmap);
			applyBtn.PressedSkin = localizer.GetImage(XmlNodes.MakeupApply, XmlAttributes.PressedBitmap);

			removeBtn.NormalSkin = localizer.GetImage(XmlNodes.MakeupRemove);
			removeBtn.ActiveSkin = localizer.GetImage(XmlNodes.MakeupRemove, XmlAttributes.ActiveBitmap);
			removeBtn.PressedSkin = localizer.GetImage(XmlNodes.MakeupRemove, XmlAttributes.PressedBitmap);

			this.applyBtn.Text = localizer.GetString(XmlNodes.MakeupApply);
			this.removeBtn.Text = localizer.GetString(XmlNodes.MakeupRemove);


			this.filterCheck.Text = localizer.GetString(XmlNodes.MakeupFilterColorsByColorType);

			this.toolTip.SetToolTip(intenScroll, localizer.GetHint(XmlNodes.LstringMakeupIntensity));
			this.toolTip.SetToolTip(applyBtn, localizer.GetHint(XmlNodes.MakeupApply));
			this.toolTip.SetToolTip(removeBtn, localizer.GetHint(XmlNodes.MakeupRemove));
		}

		/// <summary>
		/// Shared by TuningChanged and the trackbar's PositionChanged, so any colour or strength
		/// change redraws both cheeks with undo and related updates, then refreshes which controls
		/// are enabled.
		/// </summary>
		private void RougeSlider_TuningChanged(object sender, EventArgs e)
		{
			if (DesignMode) return;

			Update(true, true);
			SetEnables();
		}

		/// <summary>
		/// Takes contours already in base-image pixels from Update. The face outline is cut down to
		/// a cheek quad, then to a tilted and narrowed ellipse fitted to that area. The result is
		/// painted as a gradient into its own bitmap and passed to OnMakeupReady.
		/// </summary>
		private void DrawLeftRouge(PointF[] face, PointF[] leftEye, PointF[] lips)
		{
			RectangleF lEyeBound = RectangleF.Empty;
			RectangleF lipsBound = RectangleF.Empty;
			Region faceRgn = null;
			using (GraphicsPath faceGp = new GraphicsPath())
			{
				// The eye and lip paths are built only to read their bounding boxes; Reset lets
				// the same path be reused for the next shape.
				faceGp.AddClosedCurve(leftEye, 0.35f);
				lEyeBound = faceGp.GetBounds();
				faceGp.Reset();

				faceGp.AddClosedCurve(lips, 0.35f);
				lipsBound = faceGp.GetBounds();
				faceGp.Reset();

				faceGp.AddClosedCurve(face, 0.5f);
				// The region is kept after the path is disposed and is released at the end of the
				// method.
				faceRgn = new Region(faceGp);
			}

			// The left-cheek quad runs from the image's left edge to the eye's left edge, between
			// the eye top and the middle height of the lips.
			PointF[] cheekQuad = new PointF[4]{
				new PointF(0, lEyeBound.Bottom - lEyeBound.Height),
				new PointF(lEyeBound.Left, lEyeBound.Bottom - lEyeBound.Height),
				new PointF(lipsBound.Left, lipsBound.Top + lipsBound.Height / 2.0f),
				new PointF(0, lipsBound.Top + lipsBound.Height / 2.0f)};

			using (GraphicsPath gp = new GraphicsPath())
			{
				gp.StartFigure();
				gp.AddPolygon(cheekQuad);
				gp.CloseFigure();

				// After this the region covers only the part of the face inside the cheek quad.
				faceRgn.Intersect(gp);
			}

			// The angle is measured from the vertical: a cheek slope running straight down gives
			// 0, so the ellipse is tilted by how far the eye-to-lips edge leans from vertical.
			double angle = Math.PI / 2 - Math.Atan2((cheekQuad[2].Y - cheekQuad[1].Y), (cheekQuad[2].X - cheekQuad[1].X));
			using (GraphicsPath gp = new GraphicsPath())
			{
				// The ellipse is inscribed in the bounds of the clipped cheek area, before any
				// tilt. For example, if the lip edge lies 100 px right of and 100 px below the eye
				// edge, Atan2 gives π/4, so angle is π/4 and the ellipse turns by −45°.
				RectangleF rc = DrawHelper.GetRegionBound(faceRgn);
				gp.AddEllipse(rc);
					
				using (Matrix mtrx = new Matrix())
				{
					// The rotation is about the centre of the bounding rectangle, so the ellipse
					// turns in place.
					mtrx.RotateAt((float)(- angle * 180.0 / Math.PI), new PointF(rc.Left + rc.Width / 2.0f, rc.Top + rc.Height / 2.0f));
					gp.Transform(mtrx);

					mtrx.Reset();
					mtrx.Translate(- gp.GetBounds().Left, -gp.GetBounds().Top);
					// Scaling happens after moving the bounds to the origin, so the ellipse
					// narrows to three quarters of its width while its left and top edges stay
					// where they were.
					mtrx.Scale(0.75f, 1.0f, MatrixOrder.Append);
					// The path has not been transformed since the rotation, so GetBounds returns
					// the same left and top used in the first translation.
					mtrx.Translate(gp.GetBounds().Left, gp.GetBounds().Top, MatrixOrder.Append);
				
					gp.Transform(mtrx);
				}
				// The region is now limited by the face, the cheek quad and the tilted ellipse
				// together.
				faceRgn.Intersect(gp);
			}

			RectangleF boundBox  = DrawHelper.GetRegionBound(faceRgn);
			// The region is moved to the origin so it lines up with a bitmap sized to its bounds;
			// the bounds stay in the makeup so it can be placed back on the photo.
			faceRgn.Translate(-boundBox.Left, -boundBox.Top);
			// The outline is read after the move to the origin, so its points are in bitmap
			// coordinates and serve as the gradient brush's path.
			PointF[] rougePts = DrawHelper.GetOutline(faceRgn);
			PointF centPt = PointF.Empty;
			for (int i = 0; i < rougePts.Length; i++)
			{
				centPt.X += rougePts[i].X;
				centPt.Y += rougePts[i].Y;
			}
			// If the region ends up empty, the outline has no points and this division gives NaN.
			centPt.X /= rougePts.Length;
			centPt.Y /= rougePts.Length;
			// The gradient centre starts at the mean of the outline points and is moved up and
			// toward the outer edge, so the strongest colour sits high on the cheek and not at the
			// middle of the shape.
			centPt.X -= boundBox.Width / 4.0f;
			centPt.Y -= boundBox.Height / 7.0f;

			// The float width and height are truncated to whole pixels.
			Bitmap target = new Bitmap((int)boundBox.Width, (int)boundBox.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			DrawRouge(target, faceRgn, rougePts, centPt);

			// Colour is stored as a Win32 integer; RestoreSelections and workArea_HarStyleLoading
			// turn it back with FromWin32.
			Makeup nl = new Makeup(Makeup.ElementType.LeftRouge, target, boundBox);
			nl["Color"] = System.Drawing.ColorTranslator.ToWin32(SelectedColor);
			nl["Intensity"] = Intensity;
			nl["Palette"] = Palette;

			OnMakeupReady(nl);

			faceRgn.Dispose();
		}

		/// <summary>
		/// Mirrors DrawLeftRouge for the right cheek. The quad reaches the base image's right edge,
		/// and the tilt, the outward shift and the gradient offset all use the opposite direction.
		/// </summary>
		private void DrawRightRouge(PointF[] face, PointF[] rightEye, PointF[] lips)
		{
			RectangleF rEyeBound = RectangleF.Empty;
			RectangleF lipsBound = RectangleF.Empty;
			Region faceRgn = null;
			using (GraphicsPath faceGp = new GraphicsPath())
			{				
				faceGp.AddClosedCurve(rightEye, 0.35f);
				rEyeBound = faceGp.GetBounds();
				faceGp.Reset();

				faceGp.AddClosedCurve(lips, 0.35f);
				lipsBound = faceGp.GetBounds();
				faceGp.Reset();

				faceGp.AddClosedCurve(face, 0.5f);
				faceRgn = new Region(faceGp);
			}

			// The image is used only for its width, which forms the quad's right side.
			Image im = WorkArea.Instance.BaseLayer.BaseImage;
			// The right-cheek quad runs from the eye's right edge to the image's right edge,
			// between the eye top and the middle height of the lips.
			PointF[] cheekQuad = new PointF[4]{
				new PointF(rEyeBound.Right, rEyeBound.Top),
				new PointF(im.Width, rEyeBound.Top),
				new PointF(im.Width, lipsBound.Top + lipsBound.Height / 2.0f),
				new PointF(lipsBound.Right, lipsBound.Top + lipsBound.Height / 2.0f)};

			using (GraphicsPath gp = new GraphicsPath())
			{
				gp.StartFigure();
				gp.AddPolygon(cheekQuad);
				gp.CloseFigure();

				faceRgn.Intersect(gp);
			}

			// The X difference is taken in reverse order compared with the left cheek, so the
			// angle mirrors the left side and the rotation below uses the opposite sign.
			double angle = Math.PI / 2 - Math.Atan2((cheekQuad[3].Y - cheekQuad[0].Y), (cheekQuad[0].X - cheekQuad[3].X));
			using (GraphicsPath gp = new GraphicsPath())
			{
				RectangleF rc = DrawHelper.GetRegionBound(faceRgn);
				gp.AddEllipse(rc);
					
				using (Matrix mtrx = new Matrix())
				{
					// The positive angle, in degrees, turns the ellipse the other way from the
					// left cheek, about the centre of the ellipse's own bounds.
					mtrx.RotateAt((float)(angle * 180.0 / Math.PI), new PointF(gp.GetBounds().Left + gp.GetBounds().Width / 2.0f, gp.GetBounds().Top + gp.GetBounds().Height / 2.0f));
					gp.Transform(mtrx);

					mtrx.Reset();
					mtrx.Translate(- gp.GetBounds().Left, -gp.GetBounds().Top);
					mtrx.Scale(0.75f, 1.0f, MatrixOrder.Append);
					// Moving the left edge back by 17/16 of its old value pushes the narrowed
					// ellipse further toward the outer edge of the image than on the left cheek.
					mtrx.Translate(gp.GetBounds().Left * 17 / 16.0f, gp.GetBounds().Top, MatrixOrder.Append);
				
					// For example, with a left edge of 160 after rotation, the narrowed ellipse is
					// placed at 170 instead of 160.
					gp.Transform(mtrx);
				}
				faceRgn.Intersect(gp);
			}

			RectangleF boundBox  = DrawHelper.GetRegionBound(faceRgn);
			faceRgn.Translate(-boundBox.Left, -boundBox.Top);
			PointF[] rougePts = DrawHelper.GetOutline(faceRgn);
			PointF centPt = PointF.Empty;
			for (int i = 0; i < rougePts.Length; i++)
			{
				centPt.X += rougePts[i].X;
				centPt.Y += rougePts[i].Y;
			}
			centPt.X /= rougePts.Length;
			centPt.Y /= rougePts.Length;
			// This mirrors the left cheek: the centre moves right (outward) and up by a sixth of
			// the height, where the left cheek moves up by a seventh.
			centPt.X += boundBox.Width / 4.0f;
			centPt.Y -= boundBox.Height / 6.0f;

			Bitmap target = new Bitmap((int)boundBox.Width, (int)boundBox.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			DrawRouge(target, faceRgn, rougePts, centPt);

			// The right layer stores the same three values, but only the LeftRouge layer is read
			// back into the controls.
			Makeup nl = new Makeup(Makeup.ElementType.RightRouge, target, boundBox);
			nl["Color"] = System.Drawing.ColorTranslator.ToWin32(SelectedColor);
			nl["Intensity"] = Intensity;
			nl["Palette"] = Palette;

			OnMakeupReady(nl);

			faceRgn.Dispose();
		}

		/// <summary>
		/// Fills the region with a path gradient built on the outline points, running from the
		/// chosen colour at the trackbar's alpha in the centre to transparent at the edge. The
		/// Graphics is released by the using block and the brush explicitly.
		/// </summary>
		private void DrawRouge(Bitmap bmp, Region rougeRgn, PointF[] rougePts, PointF centerPoint)
		{
			using (Graphics gr = Graphics.FromImage(bmp))
			{
				PathGradientBrush pgb = new PathGradientBrush(rougePts);
				pgb.CenterPoint = centerPoint;
				// Integer math maps the slider to an alpha of 0..255; with Maximum 200, a value of
				// 60 gives 255*60/200 = 76.
				int alpha = 255 * intenScroll.Value / intenScroll.Maximum;
				pgb.CenterColor = Color.FromArgb(alpha, SelectedColor);
				// A single transparent surround colour makes the blush fade from the centre colour
				// to nothing at the outline.
				pgb.SurroundColors = new Color[1]{Color.Transparent};

				gr.SmoothingMode = SmoothingMode.HighQuality;
				gr.CompositingQuality = CompositingQuality.HighQuality;
				gr.FillRegion(pgb, rougeRgn);

				pgb.Dispose();
			}
		}

		private void intenScroll_PositionChanging(object sender, PosChangedEventArgs args)
		{
			OnTuningChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Enable states are recomputed each time the panel becomes visible, because the work area
		/// may have changed while it was hidden.
		/// </summary>
		private void RougeSlider_VisibleChanged(object sender, System.EventArgs e)
		{
			if (Visible)
				SetEnables();
		}

		public int Intensity
		{
			get { return intenScroll.Value; }
			// Values outside the slider range are clamped instead of being passed on to the
			// control.
			set { if (value > intenScroll.Maximum)
					intenScroll.Value = intenScroll.Maximum;
				  else if (value < intenScroll.Minimum)
					intenScroll.Value = intenScroll.Minimum;
				  else
					intenScroll.Value = value;
			}
		}

		/// <summary>
		/// The palette is exposed as the combo's selected index; −1 means no palette.
		/// </summary>
		public int Palette
		{
			get { return paletteCombo.SelectedIndex; }
			set 
			{ 
				// Only indexes from -1 (no selection) up to the last item are accepted; anything
				// else is ignored.
				if (value < paletteCombo.Items.Count && value >= -1)
				{
					this.paletteCombo.SelectedIndex = value;
				}
			}
		}

		/// <summary>
		/// The setter acts only when the colour actually changes, so assigning the current colour
		/// neither redraws nor adds an undo step.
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
					// Only a real colour triggers the strength jump; Transparent and Empty leave
					// the trackbar at its minimum.
					if (intenScroll.Value == intenScroll.Minimum && !value.Equals(Color.Transparent) && !value.IsEmpty)
					{
						// A first colour picked while the strength is at minimum jumps to 30% of
						// the range, so the blush can be seen; with range 0..200 that gives 60.
						intenScroll.Value = intenScroll.Minimum + (intenScroll.Maximum - intenScroll.Minimum) * 3 / 10;
					}

					m_selColor = value;
					this.colorAnimator.SelectedColor = value;
					
					// Raising TuningChanged leads to a redraw via Update, so the new colour shows
					// at once.
					OnTuningChanged(EventArgs.Empty);
					SetEnables();
				}
			}
		}

		#region IMakeupUpdater Members

		/// <summary>
		/// Does nothing, not even invalidating, unless there is a front photo, the colour is not
		/// Transparent and all four contours (Face, LeftEye, RightEye, Lips) are present.
		/// </summary>
		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			WorkArea workArea = WorkArea.Instance;
			if (workArea.HasFrontPhoto)
			{
				if (!this.SelectedColor.Equals(Color.Transparent))
				{
					WorkAreaInfo info = workArea.WorkAreaInfo;
					if (info.Contours != null && 
						info.Contours.Contains("Face") &&
						info.Contours.Contains("LeftEye") &&
						info.Contours.Contains("RightEye") &&
						info.Contours.Contains("Lips"))
					{
						// Contours are stored in display coordinates; they are shifted by the
						// layer offset and then scaled to base-image pixels. For example, a 1000
						// px image shown 500 px wide gives scaleX = 2.
						float scaleX = workArea.BaseLayer.BaseImage.Width / (float)workArea.BaseLayer.DisplayRectangle.Width;
						float scaleY = workArea.BaseLayer.BaseImage.Height / (float)workArea.BaseLayer.DisplayRectangle.Height;

						// Contours are cloned so that the in-place TransformPoints calls below
						// leave the stored contours unchanged.
						PointF[] lEyePts = (PointF[])((Array)info.Contours["LeftEye"]).Clone();
						PointF[] rEyePts = (PointF[])((Array)info.Contours["RightEye"]).Clone();
						PointF[] lipsPts = (PointF[])((Array)info.Contours["Lips"]).Clone();
						PointF[] facePts = (PointF[])((Array)info.Contours["Face"]).Clone();

						using (System.Drawing.Drawing2D.Matrix scaleDown = new System.Drawing.Drawing2D.Matrix())
						{
							// A point maps to ((x − Left) × scaleX, (y − Top) × scaleY). For
							// example, with the layer at Left 100, x 350 and scaleX 2, the result
							// is 500.
							scaleDown.Translate(-workArea.BaseLayer.Left, -workArea.BaseLayer.Top);
							scaleDown.Scale(scaleX, scaleY, System.Drawing.Drawing2D.MatrixOrder.Append);

							scaleDown.TransformPoints(lEyePts);
							scaleDown.TransformPoints(rEyePts);
							scaleDown.TransformPoints(lipsPts);
							scaleDown.TransformPoints(facePts);
						}

						// When the slider is at zero, both cheek layers are removed instead of
						// painting a fully transparent layer.
						int alpha = 255 * intenScroll.Value / intenScroll.Maximum;
						// Integer division means any trackbar value of 1 or more draws; a value of
						// 1 gives 255×1/200 = 1.
						if (alpha > 0)
						{
							DrawLeftRouge(facePts, lEyePts, lipsPts);
							DrawRightRouge(facePts, rEyePts, lipsPts);
						}
						else
						{
							OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[2]{
								Makeup.ElementType.LeftRouge, Makeup.ElementType.RightRouge}));
						}

						// Existing eyeshade and eyeline layers are redrawn afterwards. Passing
						// false stops those updates from adding undo steps or starting further
						// related updates.
						if (updateRelatedMakeups && workArea.HasFrontPhoto && workArea.BaseLayer.HasMakeup)
						{
							MakeupCollection makeups = workArea.BaseLayer.LayerInfo.Makeups;
							if (makeups.Contains(Makeup.ElementType.LeftEyeshade)|| makeups.Contains(Makeup.ElementType.RightEyeshade))
							{
								EyeshadeSlider.Instance.Update(false, false);
							}
							if (makeups.Contains(Makeup.ElementType.LeftEyeline) || makeups.Contains(Makeup.ElementType.RightEyeline))
							{
								EyelinesSlider.Instance.Update(false, false);
							}
						}

						// Repaints the work area after every drawing or removal, whether or not
						// related layers were updated.
						workArea.Invalidate();
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Looks up the chosen colour name in the combo's DataTable and converts the first matching
		/// row's value through ColorHelper.RegionalColor and ColorConverter. With Maximum 200, a
		/// zero strength first becomes 200×3/10 = 60.
		/// </summary>
		private void colorCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			try
			{
				if (colorCombo.SelectedItem != null)
				{
					// A combo with no table behind it leaves the selection as it is.
					DataTable dt = this.colorCombo.DataSource;
					if (dt == null) return;

					if (intenScroll.Value == 0)
					{
						intenScroll.Value = intenScroll.Maximum * 3 / 10;
					}
					
					// Tag is set to 1 before the colour is applied.
					Tag = 1;
					// Single quotes are doubled so that a colour name containing one stays valid
					// in the DataTable filter.
					DataRow[] drs = dt.Select("makeup_color = '" + colorCombo.SelectedItem.ToString().Replace("'", "''") + "'");
					if (drs.Length > 0)
					{
						ColorConverter cvt = new ColorConverter();
						string color = ColorHelper.RegionalColor(drs[0]["makeup_color_value"].ToString());
						this.SelectedColor = 
							(Color)cvt.ConvertFrom(color);
					}
				}
			}
			catch (Exception)
			{
				// On any failure only the preview is reset; SelectedColor keeps its previous
				// value.
				colorAnimator.SelectedColor = Color.Transparent;
			}
		}

		private void intenScroll_PositionChanged(object sender, Bradanor.PrivaVio.Gui.PosChangedEventArgs args)
		{
			RougeSlider_TuningChanged(sender, EventArgs.Empty);
		}
	
		/// <summary>
		/// Removes both cheek layers. Only if that succeeds are the controls reset; the strength is
		/// cleared before the colour, so setting Transparent does not trigger the 30% jump, and
		/// Update then returns early for Transparent.
		/// </summary>
		private void removeBtn_Click(object sender, EventArgs e)
		{
			if (DesignMode) return;

			bool success = OnRemoveMakeup(ArrayList.Adapter(new Makeup.ElementType[2]{
				Makeup.ElementType.LeftRouge, Makeup.ElementType.RightRouge}), true);
			if (success)
			{
				intenScroll.Value = intenScroll.Minimum;
				colorCombo.SelectedIndex = -1;
				paletteCombo.SelectedIndex = -1;
				SelectedColor = Color.Transparent;

				SetEnables();
			}
			// The work area is repainted even when removal did not succeed.
			WorkArea.Instance.Invalidate();
		}

		/// <summary>
		/// Hands both cheek types to ApplyMakeup together, then updates the buttons for the new
		/// layer state.
		/// </summary>
		private void applyBtn_Click(object sender, System.EventArgs e)
		{
			ArrayList arr = new ArrayList();
			arr.Add(Makeup.ElementType.LeftRouge);
			arr.Add(Makeup.ElementType.RightRouge);
			ApplyMakeup(arr);

			SetEnables();
		}
	
		/// <summary>
		/// Skipped in the designer. Remove depends only on a LeftRouge layer being present, and
		/// Apply also needs that layer to be open for editing.
		/// </summary>
		protected override void SetEnables()
		{
			if (DesignMode) return;

			intenScroll.Enabled = !(
				this.SelectedColor.Equals(Color.Transparent) || 
				this.SelectedColor.IsEmpty);

			WorkArea work = WorkArea.Instance;
			removeBtn.Enabled = 
				work.HasFrontPhoto &&
				work.BaseLayer.HasTypeMakeup(Makeup.ElementType.LeftRouge);
			// Apply needs a usable colour plus an existing rouge layer that is open for editing.
			applyBtn.Enabled = 
				intenScroll.Enabled &&
				removeBtn.Enabled && 
				work.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftRouge);

			// Colours can be picked only when a palette is chosen or filtering is on, and the list
			// is not empty.
			this.colorCombo.Enabled = 
				(paletteCombo.SelectedIndex != -1 || filterCheck.Checked) &&
				this.colorCombo.Items.Count > 0;
			// Filtering by colour type and choosing a palette are mutually exclusive.
			this.paletteCombo.Enabled = !filterCheck.Checked;

			// Filtering by colour type turns off the palette choice, so its selection is cleared
			// to match.
			if (!this.paletteCombo.Enabled)
				this.paletteCombo.SelectedIndex = -1;

			// A transparent colour means no blush is chosen, so no colour-list entry stays
			// highlighted.
			if (!this.colorCombo.Enabled || this.SelectedColor.Equals(Color.Transparent))
				this.colorCombo.SelectedIndex = -1;
		}

		/// <summary>
		/// Unlike RestoreSelections, this assigns SelectedColor through its setter. A changed
		/// colour therefore raises TuningChanged and both cheeks are redrawn with undo.
		/// </summary>
		private void workArea_HarStyleLoading(object sender, EventArgs e)
		{
			// When a hair style loads, the panel shows the colour, palette and strength stored on
			// the rouge layer. The setters here redraw through TuningChanged.
			WorkArea workArea = WorkArea.Instance;
			if (workArea == null || !workArea.HasFrontPhoto)
				return;

			MakeupCollection makeups = workArea.BaseLayer.Makeups;
			if (makeups.ContainsForEdit(Makeup.ElementType.LeftRouge))
			{
				Makeup rouge = makeups[Makeup.ElementType.LeftRouge] as Makeup;
				SelectedColor = ColorTranslator.FromWin32(Convert.ToInt32(rouge["Color"]));
				// The palette is matched from the colour first, then the colour entry within it; a
				// failed match clears that combo.
				if (!SelectIndexForPattern(paletteCombo, this.colorCombo, SelectedColor))
				{
					this.paletteCombo.SelectedIndex = -1;
				}

				if (!SelectIndexForColor(this.colorCombo, SelectedColor))
				{
					this.colorCombo.SelectedIndex = -1;
				}

				Intensity = Convert.ToInt32(rouge["Intensity"]);
			}
			else
			{
				// Without an editable rouge layer, the panel falls back to no colour and zero
				// strength.
				SelectedColor = Color.Transparent;
				Intensity = 0;
			}
		}

		/// <summary>
		/// Each palette change reloads the colour list for that palette before the enables are
		/// recomputed.
		/// </summary>
		private void paletteCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadColorsForPalette(paletteCombo, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LeftRouge, null, filterCheck.Checked);
			SetEnables();
		}

		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			if (DesignMode) return;
			
			// When a new base image loads, all settings are reset first. The palette list is
			// filled only once, and earlier choices are then restored from any rouge already on
			// the layer.
			Intensity = 0;
			Palette = -1;
			SelectedColor = Color.Transparent;

			// Palette names are loaded only once, even though each replaced base layer calls this
			// handler.
			if (paletteCombo.Items.Count == 0)
			{
				LoadPatterns(paletteCombo, Makeup.ElementType.LeftRouge);
			}

			// null is passed where the other calls pass the palette combo.
			LoadColorsForPalette(null, this.colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LeftRouge, null, filterCheck.Checked);
			RestoreSelections();
		}

		/// <summary>
		/// Reads the colour and strength stored on the editable LeftRouge layer back into the
		/// controls, or resets them when there is none. Undo/redo, mouse-up, base-layer replacement
		/// and turning the filter off all call it.
		/// </summary>
		private void RestoreSelections()
		{
			WorkArea workArea = WorkArea.Instance;
			if (workArea != null && 
				workArea.HasFrontPhoto && 
				workArea.BaseLayer.Makeups.ContainsForEdit(Makeup.ElementType.LeftRouge))
			{
				MakeupCollection makeups = workArea.BaseLayer.Makeups;
				Makeup rouge = makeups[Makeup.ElementType.LeftRouge] as Makeup;
				Color selectedColor = ColorTranslator.FromWin32(Convert.ToInt32(rouge["Color"]));
				// The field is written directly, not through SelectedColor, so that restoring
				// after undo, redo or a mouse-up does not raise TuningChanged and redraw or add an
				// undo step.
				this.m_selColor = selectedColor;
				colorAnimator.SelectedColor = selectedColor;

				if (!SelectIndexForPattern(paletteCombo, this.colorCombo, selectedColor))
				{
					this.paletteCombo.SelectedIndex = -1;
				}

				if (!SelectIndexForColor(this.colorCombo, selectedColor))
				{
					this.colorCombo.SelectedIndex = -1;
				}

				// Strength is restored last, after the colour and list selections.
				Intensity = Convert.ToInt32(rouge["Intensity"]);
			}
			else
			{
				// This branch uses the setters, so it can raise TuningChanged when a colour was
				// selected; Update returns early for Transparent.
				SelectedColor = Color.Transparent;
				Intensity = 0;
				Palette = -1;
			}
			SetEnables();
		}

		private void workArea_UndoRedo(object sender, EventArgs e)
		{
			RestoreSelections();
		}

		/// <summary>
		/// Runs after every mouse-up on the work area, so a click there brings the controls back in
		/// line with the stored layer.
		/// </summary>
		private void workArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			RestoreSelections();
		}

		/// <summary>
		/// Checked loads colours filtered by colour type through the palette combo. Unchecked
		/// reloads the full list and restores the stored selections. Both combos are invalidated so
		/// their owner-drawn items repaint.
		/// </summary>
		private void filterCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if (filterCheck.Checked)
			{
				LoadColorsForPalette(paletteCombo, colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LeftRouge, null, filterCheck.Checked);
			}
			else
			{
				LoadColorsForPalette(null, this.colorCombo, colorAnimator.BaseImage, Makeup.ElementType.LeftRouge, null, filterCheck.Checked);
				RestoreSelections();
			}
			SetEnables();
			paletteCombo.Invalidate();
			colorCombo.Invalidate();
		}

		/// <summary>
		/// Colours are loaded in SelectedIndexChanged; a committed choice only needs the enables
		/// refreshed.
		/// </summary>
		private void paletteCombo_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			SetEnables();
		}

		/// <summary>
		/// Opens the colour-picker dialog, seeded with the current colour.
		/// </summary>
		private void colorAnimator_Click(object sender, System.EventArgs e)
		{
			ColorPickerDlg cpd = new ColorPickerDlg();
			cpd.SelectedColor = this.SelectedColor;
			cpd.Localize(Localizer.Instance);
			if (DialogResult.OK == cpd.ShowDialog(FindForm()))
			{
				// A custom colour belongs to no list entry, so the colour-list selection is
				// cleared before the colour is set.
				colorCombo.SelectedIndex = -1;
				SelectedColor = cpd.SelectedColor;
				// If the picked colour equals the current one, the setter does nothing, so this
				// call is what redraws.
				Update(true, true);
			}
		}
	}
}
