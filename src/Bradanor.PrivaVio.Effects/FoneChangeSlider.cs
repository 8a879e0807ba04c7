/*
 * Lets the user pick a background picture and cuts the person out of the base photo so the picture
 * shows behind them. Localize fills three parallel lists: m_ListLoadImages, the combo items and
 * the thumbnail image list. Picking an item runs SetFone, which loads the picture into
 * WorkArea.BackImage, and then raises TuningChanged, which leads to Update and DrawFone. DrawFone
 * clears everything outside the "Silhouette" contour to transparent in a copy of the base image.
 * That contour is kept in WorkAreaInfo.Contours and is built from the face, eye and lip contours
 * by GetTotalRgn when it is missing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.IO;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Makeups;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Effects
{
	/// <summary>
	/// Panel that keeps the "Silhouette" contour and the selected background in step with the
	/// shared WorkArea singleton.
	/// </summary>
	public class FoneChangeSlider : Bradanor.PrivaVio.Makeups.MakeupSlider, ILocalizable, IMakeupUpdater
	{
		#region Fields

		private SkinCheckbox showContBtn;
		private SkinCombo foneCombo;
		private SkinButton removeBtn;
		private System.Windows.Forms.ImageList foneImageList;
		protected SkinLabel backLabel;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Relative file names of the backgrounds that loaded. Entry i goes with combo item i and
		/// image list entry i, because all three are appended together only after a thumbnail has
		/// been built.
		/// </summary>
		private ArrayList m_ListLoadImages;
		#endregion fields

		#region constructor/destructor

		public FoneChangeSlider()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The slider is tied to the Silhouette contour only, which it both creates and reads.
			string[] cn = new string[] {"Silhouette"};
			SetRelatedContours(cn);

			// WorkArea.Instance can be null, as in the designer, so no events are subscribed then.
			if (WorkArea.Instance != null)
			{
				WorkArea.Instance.ProjectLoaded +=new EventHandler(workArea_ProjectLoaded);
				WorkArea.Instance.UndoRedo +=new EventHandler(workArea_UndoRedo);
				WorkArea.Instance.ObjectRemoved +=new WorkArea.ObjectRemovedHandler(Instance_ObjectRemoved);
				WorkArea.Instance.NewProjectCreated +=new EventHandler(Instance_NewProjectCreated);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		#endregion constructor/destructor

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FoneChangeSlider));
			this.showContBtn = new Bradanor.PrivaVio.Gui.SkinCheckbox();
			this.foneCombo = new Bradanor.PrivaVio.Gui.SkinCombo();
			this.foneImageList = new System.Windows.Forms.ImageList(this.components);
			this.removeBtn = new Bradanor.PrivaVio.Gui.SkinButton();
			this.backLabel = new Bradanor.PrivaVio.Gui.SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.foneCombo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.backLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// timer
			// 
			this.timer.Interval = 500;
			// 
			// showContBtn
			// 
			this.showContBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.showContBtn.BackColor = System.Drawing.Color.Transparent;
			this.showContBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.showContBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.showContBtn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.showContBtn.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.showContBtn.Location = new System.Drawing.Point(10, 54);
			this.showContBtn.Name = "showContBtn";
			this.showContBtn.Size = new System.Drawing.Size(182, 24);
			this.showContBtn.TabIndex = 84;
			this.showContBtn.Text = "Show contour";
			this.showContBtn.UseVisualStyleBackColor = false;
			this.showContBtn.CheckedChanged += new System.EventHandler(this.showContBtn_CheckedChanged);
			// 
			// foneCombo
			// 
			this.foneCombo.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.foneCombo.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.foneCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.foneCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.foneCombo.DropDownWidth = 100;
			this.foneCombo.EndColor = System.Drawing.Color.White;
			this.foneCombo.ExpandButtonNormal = ((System.Drawing.Image)(resources.GetObject("foneCombo.ExpandButtonNormal")));
			this.foneCombo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.foneCombo.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(16)), ((System.Byte)(134)), ((System.Byte)(162)));
			this.foneCombo.ImageList = this.foneImageList;
			this.foneCombo.ItemHeight = 17;
			this.foneCombo.Location = new System.Drawing.Point(10, 28);
			this.foneCombo.MaxDropDownItems = 6;
			this.foneCombo.Name = "foneCombo";
			this.foneCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.foneCombo.Size = new System.Drawing.Size(188, 23);
			this.foneCombo.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(104)), ((System.Byte)(198)), ((System.Byte)(229)));
			this.foneCombo.TabIndex = 85;
			this.foneCombo.SelectionChangeCommitted += new System.EventHandler(this.foneCombo_SelectionChangeCommitted);
			// 
			// foneImageList
			// 
			this.foneImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.foneImageList.ImageSize = new System.Drawing.Size(64, 64);
			this.foneImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// removeBtn
			// 
			this.removeBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.removeBtn.BackColor = System.Drawing.Color.Transparent;
			this.removeBtn.Cursor = System.Windows.Forms.Cursors.Hand;
			this.removeBtn.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.removeBtn.ForeColor = System.Drawing.Color.White;
			this.removeBtn.Location = new System.Drawing.Point(10, 76);
			this.removeBtn.LockResize = false;
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.NormalSkin = ((System.Drawing.Image)(resources.GetObject("removeBtn.NormalSkin")));
			this.removeBtn.Size = new System.Drawing.Size(188, 30);
			this.removeBtn.TabIndex = 87;
			this.removeBtn.Text = "Remove";
			this.removeBtn.TransparentColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(64)));
			this.removeBtn.UseVisualStyleBackColor = false;
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// backLabel
			// 
			this.backLabel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.backLabel.BackColor = System.Drawing.Color.Transparent;
			this.backLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.backLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.backLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.backLabel.Location = new System.Drawing.Point(12, 9);
			this.backLabel.Name = "backLabel";
			this.backLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.backLabel.Size = new System.Drawing.Size(184, 16);
			this.backLabel.TabIndex = 89;
			this.backLabel.Text = "Background";
			this.backLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FoneChangeSlider
			// 
			this.Controls.Add(this.backLabel);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.foneCombo);
			this.Controls.Add(this.showContBtn);
			this.Name = "FoneChangeSlider";
			this.Size = new System.Drawing.Size(208, 119);
			this.TuningChanged += new System.EventHandler(this.FoneChangeSlider_TuningChanged);
			((System.ComponentModel.ISupportInitialize)(this.showContBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.foneCombo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.removeBtn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.backLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Debug
		/// <summary>
		/// Writes a path to an image file for inspection: a black outline, a red fill and a blue
		/// dot on every path point. The bitmap is sized from the path bounds, truncated to whole
		/// pixels.
		/// </summary>
		static internal void DebugPath(GraphicsPath gp, string name)
		{
			RectangleF bounds = gp.GetBounds();
			using (Bitmap bmp = new Bitmap((int)bounds.Width, (int)bounds.Height))
			{
				using (Graphics gr = Graphics.FromImage(bmp))
				{
					gr.TranslateTransform(-bounds.Left, -bounds.Top);
					gr.SmoothingMode = SmoothingMode.AntiAlias;
					gr.DrawPath(Pens.Black, gp);
					gr.FillPath(Brushes.Red, gp);
					PointF[] pf = gp.PathPoints;
					for(int i = 0; i < pf.Length; i++)
						gr.FillEllipse(Brushes.Blue, pf[i].X-0.5F, pf[i].Y-0.5F, 1, 1);
				}
				bmp.Save(name);
			}
		}

		/// <summary>
		/// Builds a silhouette outline from the Face contour, or returns null when there are no
		/// contours or no Face. When Face is present, LeftEye, RightEye and Lips must be too. The
		/// points are moved into base-layer-local space before being drawn, and back out by adding
		/// the layer origin at the end.
		/// </summary>
		private PointF[] GetTotalRgn(WorkAreaInfo waInfo, float sx, float sy)
		{
			Region tRgn = null;

			if (waInfo.Contours == null)
				return null;
			
			if (waInfo.Contours.Contains("Face"))
			{
				PointF[] face = (PointF[])((Array)waInfo.Contours["Face"]).Clone();
				PointF[] lEye = (PointF[])((Array)waInfo.Contours["LeftEye"]).Clone();
				PointF[] rEye = (PointF[])((Array)waInfo.Contours["RightEye"]).Clone();
				PointF[] mouth = (PointF[])((Array)waInfo.Contours["Lips"]).Clone();

				WorkArea wArea = WorkArea.Instance;

				ArrayList al = new ArrayList();
				PointF orig = wArea.BaseLayer.Location;
				using (Matrix m = new Matrix())
				{
					m.Translate(-orig.X, -orig.Y);
					m.Scale(sx, sy, MatrixOrder.Append);
					m.TransformPoints(face);
					m.TransformPoints(mouth);

					m.TransformPoints(lEye);
					m.TransformPoints(rEye);
				}

				RectangleF lEyeRectF = DrawHelper.GetPointsBound(lEye, 0.35F);
				RectangleF rEyeRectF = DrawHelper.GetPointsBound(rEye, 0.35F);
				RectangleF mouthRectF = DrawHelper.GetPointsBound(mouth, 0.35F);

				// The split height is the average of the eye tops, averaged again with the mouth
				// top. For example, eye tops at 100 and 110 give 105, and a mouth top at 200 then
				// gives 152.5.
				float lineY = (lEyeRectF.Top + rEyeRectF.Top)/2;
				lineY = (lineY + mouthRectF.Top)/2;

				RectangleF faceBounds = RectangleF.Empty;
				PointF[] faceOvalArray = null;
				using (GraphicsPath gp = new GraphicsPath())
				{
					#region Создаем головоломку по овалу лица
					gp.AddClosedCurve(face, 0.5F);
					GraphicsPath lastGp = gp.Clone() as GraphicsPath;
					faceBounds = gp.GetBounds();
					tRgn = new Region(gp);
					Region faceRgn = tRgn.Clone();

					// An ellipse beside each eye is added to the face region, widening the head
					// shape. Each is a fifth of the face width wide and a third of the face height
					// tall. The right one starts a whole eye width above the eye top, the left one
					// half an eye width above it.
					RectangleF rect = RectangleF.FromLTRB(lEyeRectF.Left - faceBounds.Width/5,
						lEyeRectF.Top - lEyeRectF.Width/2,
						lEyeRectF.Left, lEyeRectF.Top - lEyeRectF.Width/2 + faceBounds.Height/3);

					RectangleF rightRectF = RectangleF.FromLTRB(rEyeRectF.Right,
						rEyeRectF.Top - rEyeRectF.Width,
						rEyeRectF.Right + faceBounds.Width/5,
						rEyeRectF.Top -rEyeRectF.Width + faceBounds.Height/3);

					using (GraphicsPath psp = new GraphicsPath())
					{
						psp.AddEllipse(rect.Left, rect.Top, rect.Width, rect.Height);
						psp.AddEllipse(rightRectF.Left, rightRectF.Top, rightRectF.Width, rightRectF.Height);

						faceRgn.Union(psp);
						tRgn.Exclude(psp);
					}

					RectangleF limit = RectangleF.Empty;
					Region limitRgn = null;
					using (Region tr = new Region(lastGp))
					{
						// получаем область ограничения для волос по бокам
						tr.Intersect(RectangleF.FromLTRB(faceBounds.Left, lineY, faceBounds.Right, lineY + 1));
						limit = DrawHelper.GetRegionBound(tr);
					}

					// Body shape: Bezier curves run from the face width at the split line outward
					// to the image sides. They meet the sides at the face bottom plus the
					// chin-to-mouth distance, and the shape then closes along the bottom edge.
					using (GraphicsPath limitGp = new GraphicsPath())
					{
						limitGp.StartFigure();
						limitGp.AddBezier(new PointF(limit.Left + limit.Width/5, limit.Top),
							new PointF(limit.Left, faceBounds.Bottom),
							new PointF(limit.Left - limit.Width/4.5F, faceBounds.Bottom + (faceBounds.Bottom - limit.Top)/3),
							new PointF(0, faceBounds.Bottom + (faceBounds.Bottom - mouthRectF.Bottom)));
						limitGp.AddLine(new PointF(0, faceBounds.Bottom + (faceBounds.Bottom - mouthRectF.Bottom)),
							new PointF(0, wArea.BaseLayer.BaseImage.Height));
						limitGp.AddLine(new PointF(0, wArea.BaseLayer.Height), new PointF(wArea.BaseLayer.Width, wArea.BaseLayer.Height));
						limitGp.AddLine(new PointF(wArea.BaseLayer.Width, wArea.BaseLayer.Height),
							new PointF(wArea.BaseLayer.Width, faceBounds.Bottom + (faceBounds.Bottom - mouthRectF.Bottom)));
						limitGp.AddBezier(new PointF(wArea.BaseLayer.Width, faceBounds.Bottom + (faceBounds.Bottom - mouthRectF.Bottom)),
							new PointF(limit.Right + limit.Width/4.5F, faceBounds.Bottom + (faceBounds.Bottom - limit.Top)/3),
							new PointF(limit.Right, faceBounds.Bottom),
							new PointF(limit.Right - limit.Width/5, limit.Top));
						limitGp.CloseFigure();
						limitRgn = new Region(limitGp);
						Region maskRgn = faceRgn.Clone();
						if (limitRgn != null)
							maskRgn.Union(limitGp);

						limit = DrawHelper.GetRegionBound(maskRgn);
						for(int i = 0; i < al.Count; i ++)
						{
							GraphicsPath gt = (GraphicsPath) al[i];
							limit = RectangleF.Union(limit, gt.GetBounds());
						}
						// The mask is rasterised with a 3 pixel margin on each side so the outline
						// tracer sees empty pixels all around the shape.
						using(Bitmap bmp = new Bitmap((int)Math.Round(limit.Width)+6, (int)Math.Round(limit.Height)+6))
						{
							using (Graphics gr = Graphics.FromImage(bmp))
							{
								gr.TranslateTransform(-limit.Left + 3, -limit.Top + 3);
								gr.FillRegion(Brushes.Blue, maskRgn);
								while (al.Count > 0)
								{
									GraphicsPath gt = (GraphicsPath) al[0];
									gr.FillPath(Brushes.Blue, gt);
									al.RemoveAt(0);
									gt.Dispose();
								}
							}

							faceOvalArray = DrawHelper.GetBigOutline(bmp, 252);
							using(Matrix m = new Matrix())
							{
								m.Translate(limit.Left, limit.Top);
								m.TransformPoints(faceOvalArray);
							}
						}
					}
					lastGp.Dispose();
					limitRgn.Dispose();
					faceRgn.Dispose();
					tRgn.Dispose();
					#endregion

					#region Сокращаем количество точек
					// Keeps about 40 points. For example, 1000 traced points give a step of 25 and
					// 40 points, 100 points give a step of 2 and 50 points, and fewer than 40 keep
					// every point.
					int nSkipped = Math.Max(1, faceOvalArray.Length/40);

					ArrayList alPt = new ArrayList();
					for(int i = 0; i < faceOvalArray.Length; i+= nSkipped)
						alPt.Add(faceOvalArray[i]);
					faceOvalArray = (PointF[])alPt.ToArray(typeof(PointF));

					using (Matrix m = new Matrix())
					{
						m.Translate(orig.X, orig.Y);
						m.Scale(sx, sy, MatrixOrder.Append);
						m.TransformPoints(faceOvalArray);
					}
					#endregion
				}

				return faceOvalArray;
			}
			return null;
		}

		#region Debug

		/// <summary>
		/// Writes a region to an image file as a red fill, cropped to the region bounds.
		/// </summary>
		internal static void DebugRegion(Region rgn, string name)
		{
			RectangleF bounds = DrawHelper.GetRegionBound(rgn);
			using (Bitmap bmp = new Bitmap((int)bounds.Width, (int)bounds.Height))
			{
				using (Graphics gr = Graphics.FromImage(bmp))
				{
					gr.TranslateTransform(-bounds.Left, -bounds.Top);
					gr.FillRegion(Brushes.Red, rgn);
				}
				bmp.Save(name);
			}
		}
		#endregion debug

		#endregion component

		#region ILocalizable

		/// <summary>
		/// Applies localized texts and skins, then builds the background list. The path and name
		/// attributes are read as two arrays paired by index.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			removeBtn.NormalSkin	= localizer.GetImage(XmlNodes.BackgroundRemove);
			removeBtn.ActiveSkin	= localizer.GetImage(XmlNodes.BackgroundRemove, XmlAttributes.ActiveBitmap);
			removeBtn.PressedSkin	= localizer.GetImage(XmlNodes.BackgroundRemove, XmlAttributes.PressedBitmap);
			removeBtn.Text			= localizer.GetString(XmlNodes.BackgroundRemove);

			showContBtn.Text		= localizer.GetString(XmlNodes.BackgroundShowContour);
			backLabel.Text			= localizer.GetString(XmlNodes.BackgroundsCaption);

			object[] paths	= localizer.GetSequentialAttributes(XmlNodes.Background, XmlAttributes.Path);
			object[] nms	= localizer.GetSequentialAttributes(XmlNodes.Background, XmlAttributes.Name);
			System.Drawing.Image newThumbImage, resultImage;

			string currPath = HMHelper.BackgroundsPath;

			// Thumbnails are resampled to fit 60x60 and centred on a 64x64 tile. For example, a
			// 60x45 thumb starts at x 2 and y 9.
			Size newImageSize = new Size(foneImageList.ImageSize.Width - 4, foneImageList.ImageSize.Height - 4);
			m_ListLoadImages = new ArrayList();
			for(int i = 0; i < paths.Length; i ++)
			{
				// Missing files are skipped, and a file that fails to load is dropped by the empty
				// catch. In both cases the three lists stay aligned because nothing is added for
				// that entry.
				if (File.Exists(currPath + "\\" + paths[i].ToString()) == false)
					continue;

				try
				{
					using (System.Drawing.Image currImage = HMImageLoader.ImageFromFile(currPath + "\\" + paths[i].ToString()))
					{
						using (newThumbImage = DrawHelper.GetResampleThumb(currImage, newImageSize))
						{
							resultImage = new Bitmap(foneImageList.ImageSize.Width, foneImageList.ImageSize.Height);
							int startX = (foneImageList.ImageSize.Width - newThumbImage.Width) >> 1;
							int startY = (foneImageList.ImageSize.Height - newThumbImage.Height) >> 1;
							using (Graphics g = Graphics.FromImage(resultImage))
							{
								g.FillRectangle(SystemBrushes.Window, 0, 0, resultImage.Width, resultImage.Height);
								g.DrawImageUnscaled(newThumbImage, startX, startY);
							}
							m_ListLoadImages.Add(paths[i].ToString());
							foneCombo.Items.Add(nms[i]);
							foneImageList.Images.Add(resultImage);
						}
					}
				}
				catch (Exception)
				{
				}
			}
		}
		#endregion ILocalizable

		#region Methods/Properties

		#region backgrounds
		/// <summary>
		/// Loads the chosen background and fits the zoom to it before the cut-out is redrawn
		/// through the TuningChanged handler.
		/// </summary>
		private void foneCombo_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (foneCombo.SelectedIndex == -1)
				return;

			WorkArea wa = WorkArea.Instance;
			try
			{
				SetFone();
				if (wa != null && wa.BackImage != null && wa.BackImage.PixelFormat != PixelFormat.Undefined)
				{
					WorkAreaInfo wOInfo = wa.WorkAreaInfo;
					if (wOInfo != null && wOInfo.Contours.Contains("Silhouette"))
					{
						PointF[] pList = (PointF[])((Array)wOInfo.Contours["Silhouette"]).Clone();
						SizeF drbSize = wa.DrawBoundaries.Size;
						Size imSize = wa.BackImage.Size;

						// The zoom becomes the smaller of the two ratios of back image size to
						// draw boundaries. For example, an 800x600 image in 400x400 boundaries
						// gives 2 and 1.5, so the zoom is 1.5.
						float wScale	= imSize.Width/drbSize.Width;
						float hScale	= imSize.Height/drbSize.Height;

						if (wScale > hScale)
							wa.Zoom = (double)hScale;
						else
							wa.Zoom = (double)wScale;
					}
					wa.CenterItems();
				}
				// Tag holds "1" only while the tuning event is raised.
				Tag = "1";
				OnTuningChanged(EventArgs.Empty);
				Tag = null;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Creates the Silhouette contour the first time it is needed while the panel is visible.
		/// It then clears existing Outline items so the new contour can be shown, tells the user,
		/// and turns contour display on.
		/// </summary>
		public void InvokeFoneChnaged()
		{
			if (WorkArea.Instance == null)
				return;
			WorkAreaInfo waInfo = WorkArea.Instance.WorkAreaInfo;
			
			if (waInfo == null || waInfo.Contours == null)
				return;
			if (Visible && !waInfo.Contours.Contains("Silhouette"))
			{
				PointF[] p = GetTotalRgn(waInfo, 1F, 1F);
				if (p == null)
				{
					SetEnables();
					return;
				}
				waInfo.Contours.Add("Silhouette", p);
				WorkArea.Instance.RemoveItems(typeof(Outline));

				MessageShower.ShowInformOK(XmlNodes.AssignedSilhouetteText);

				// Setting Checked raises showContBtn_CheckedChanged when the value actually
				// changes.
				showContBtn.Checked = true;
				OnShowContours(new string[] {"Silhouette"});
			}
			SetEnables();
		}

		/// <summary>
		/// While contours are shown, layers with a defined PartInfo are hidden so the outline can
		/// be edited on the base photo. Unchecking makes them visible again.
		/// </summary>
		private void showContBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			WorkArea wArea = WorkArea.Instance;

			foreach (IWAObject wObj in wArea.Items)
			{
				if (wObj is Layer)
				{
					if (((Layer)wObj).PartInfo.IsUndefined() == false)
						wObj.Visible = !showContBtn.Checked;
				}
			}

			if (wArea.HasFrontPhoto && showContBtn.Checked)
				wArea.BaseLayer.Active = true;

			if (showContBtn.Checked)
				OnShowContours(new string[] {"Silhouette"});
			else
				OnHideContours(new string[] {"Silhouette"});

		}

		/// <summary>
		/// Makes sure the Silhouette contour exists before the base class shows contours, but
		/// without the message that InvokeFoneChnaged gives.
		/// </summary>
		protected override void OnShowContours(string[] contourNames)
		{
			if(DesignMode)
				return;

			WorkArea wa = WorkArea.Instance;
			if(wa == null)
				return;

			WorkAreaInfo waInfo = wa.WorkAreaInfo;
			if (waInfo == null || waInfo.Contours == null)
				return;

			if (!waInfo.Contours.Contains("Silhouette"))
			{
				PointF[] p = GetTotalRgn(waInfo, 1F, 1F);
				if (p != null)
					waInfo.Contours.Add("Silhouette", p);
			}

			base.OnShowContours(contourNames);
		}

		#endregion

		#region IMakeupUpdater
		/// <summary>
		/// Redraws the cut-out only when there is a front photo, a selected background and a
		/// Silhouette contour. SetEnables in finally also runs after the early return.
		/// </summary>
		public void Update(bool addUndo, bool updateRelatedMakeups)
		{
			if (DesignMode)
				return;

			try
			{
				WorkArea workArea = WorkArea.Instance;

				if (workArea.HasFrontPhoto)
				{
					if (foneCombo.SelectedIndex == -1)
						return;

					PointF orig = workArea.BaseLayer.Location;
					WorkAreaInfo waInfo = workArea.WorkAreaInfo;

					if (waInfo.Contours != null && waInfo.Contours.Contains("Silhouette"))
					{
						// These factors map work-area coordinates to base image pixels, applied
						// after removing the layer offset. For example, a 1000 pixel image shown
						// 500 wide gives 2, so x 300 with the layer left at 100 becomes (300 -
						// 100) * 2 = 400.
						float wScale	= (float)(workArea.BaseLayer.BaseImage.Width/workArea.BaseLayer.DisplayRectangle.Width);
						float hScale	= (float)(workArea.BaseLayer.BaseImage.Height/workArea.BaseLayer.DisplayRectangle.Height);

						PointF[] resRomb = (PointF[])((Array)waInfo.Contours["Silhouette"]).Clone();

						using (Matrix mrx = new Matrix())
						{
							mrx.Translate(-workArea.BaseLayer.Left, -workArea.BaseLayer.Top);
							mrx.Scale(wScale, hScale, MatrixOrder.Append);
							mrx.TransformPoints(resRomb);
						}

						Makeup m = new Makeup(Makeup.ElementType.Background, null, RectangleF.Empty);
						m["Background"] = foneCombo.SelectedIndex;
						// The undo entry is pushed before DrawFone replaces the PaintImage, so
						// undo returns to the previous cut-out.
						if (addUndo)
							workArea.BaseLayer.AddUndo();
						DrawFone((Bitmap)workArea.BaseLayer.BaseImage, m, resRomb);

						workArea.Invalidate();
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				SetEnables();
			}
		}

		/// <summary>
		/// Loads the selected file, resampled to the work area size, as the back image. It returns
		/// without change when the list is missing or the index or file is invalid. Any exception
		/// is swallowed.
		/// </summary>
		private void SetFone()
		{
			try
			{
				string path = HMHelper.BackgroundsPath;
				// A trailing separator is removed so that exactly one backslash joins the folder
				// and the file name.
				if (path.EndsWith("\\"))
					path = path.Substring(0, path.Length - 1);
				if (m_ListLoadImages == null ||
					foneCombo.SelectedIndex >= m_ListLoadImages.Count ||
					File.Exists(path + "\\" + m_ListLoadImages[foneCombo.SelectedIndex].ToString()) == false) 
                    return;

				System.Drawing.Image curImage = HMImageLoader.ImageFromFile(path + "\\" + m_ListLoadImages[foneCombo.SelectedIndex].ToString());
				WorkArea w = WorkArea.Instance;
				w.BackImage = DrawHelper.GetResampleThumb(curImage, w.Size);

			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Makes every pixel outside the silhouette transparent. Only the size of baseBmp is used.
		/// The work is done on a clone, so BaseImage stays intact and removeBtn_Click can restore
		/// from it.
		/// </summary>
		private void DrawFone(Bitmap baseBmp, Makeup mup, PointF[] silHouette)
		{
			using (GraphicsPath gp = new GraphicsPath())
			{
				gp.AddClosedCurve(silHouette, 0.35F);

				// The whole image minus the silhouette curve is the background area. It is turned
				// back into a path of scan rectangles, whose bounds become the makeup's
				// DisplayRectangle.
				using(Region reg1 = new Region(new Rectangle(Point.Empty, baseBmp.Size)))
				{
					reg1.Exclude(gp);
					gp.Reset();
					gp.AddRectangles(reg1.GetRegionScans(new Matrix()));
					mup.DisplayRectangle = gp.GetBounds();

					WorkArea workArea = WorkArea.Instance;
					if (workArea.HasFrontPhoto)
					{
						System.Drawing.Image paintImage = workArea.BaseLayer.BaseImage.Clone() as Bitmap;
						// A 32bpp ARGB format is needed so the image can hold alpha.
						paintImage = HMFilePart.ChangeBpp(paintImage, PixelFormat.Format32bppArgb);
						using (Graphics g = Graphics.FromImage(paintImage))
						{
							// SourceCopy writes the transparent colour directly. Blending a fully
							// transparent brush would leave the pixels unchanged.
							g.CompositingMode = CompositingMode.SourceCopy;
							g.SmoothingMode = SmoothingMode.AntiAlias;
							g.CompositingQuality = CompositingQuality.HighQuality;
							g.FillPath(Brushes.Transparent, gp);
						}
						workArea.BaseLayer.PaintImage = paintImage;
					}
				}
			}
		}

		/// <summary>
		/// Handles TuningChanged raised by this panel, and does nothing while the panel is hidden.
		/// </summary>
		private void FoneChangeSlider_TuningChanged(object sender, System.EventArgs e)
		{
			if (!Visible || DesignMode)
				return;
			Update(true, true);
			SetEnables();
			WorkArea.Instance.Invalidate();
		}
		#endregion IMakeupUpdater

		protected override void SetEnables()
		{
			if (!Visible || DesignMode)
				return;

			// The combo is enabled only when at least one background has loaded.
			foneCombo.Enabled = foneCombo.Items.Count > 0;
		}

		private void applyBtn_Click(object sender, EventArgs e)
		{
			ArrayList al = new ArrayList();
			ApplyMakeup(al);
			SetEnables();
		}

		/// <summary>
		/// After confirmation, drops the back image, clears the selection and restores the paint
		/// image from the untouched base image.
		/// </summary>
		private void removeBtn_Click(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			WorkArea workArea = WorkArea.Instance;

			DialogResult res = MessageShower.ShowConfirmYesNo2(Localizer.Instance.GetString(XmlNodes.ApplyRemovePhotoLines));
			if (res == DialogResult.Yes)
			{
				WorkArea.Instance.BackImage = null;
				foneCombo.SelectedIndex = -1;
				workArea.BaseLayer.PaintImage = workArea.BaseLayer.BaseImage.Clone() as Image;
				workArea.Invalidate();
			}
		}

		private void intenScroll_PositionChanged(object sender, PosChangedEventArgs args)
		{
			Application.DoEvents();
			Tag = 1;
			SetFone();
			OnTuningChanged(EventArgs.Empty);
		}

		private bool SelectIndexForBackground(SkinCombo cmb, int val)
		{
			return true;
		}

		#region event handlers
		/// <summary>
		/// A loaded project starts with no background selected.
		/// </summary>
		private void workArea_ProjectLoaded(object sender, EventArgs e)
		{
			if (DesignMode)
				return;

			RestoreSelections();
			foneCombo.SelectedIndex = -1;
		}

		private void RestoreSelections()
		{
			WorkArea workArea = WorkArea.Instance;
			if (workArea == null || !workArea.HasFrontPhoto)
			{
				return;
			}

			SetEnables();
		}

		private void workArea_UndoRedo(object sender, EventArgs e)
		{
			RestoreSelections();
		}

		/// <summary>
		/// Only removal of the Outline named "Silhouette" matters here. Unchecking the button also
		/// restores the hidden layers through CheckedChanged.
		/// </summary>
		private void Instance_ObjectRemoved(object sender, WAObjectEventArgs e)
		{
			if (!(e.WorkAreaObject is Outline) || ((Outline)e.WorkAreaObject).Name != "Silhouette")
				return;
			showContBtn.Checked = false;
		}

		/// <summary>
		/// A new project starts with no background selected.
		/// </summary>
		private void Instance_NewProjectCreated(object sender, EventArgs e)
		{
			foneCombo.SelectedIndex = -1;
		}
		#endregion

		#endregion methods



	}
}
