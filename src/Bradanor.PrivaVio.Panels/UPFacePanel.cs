/*
 * Builds a face picture from separately loaded parts: face shape, eyes, lips and hair, each filled
 * with a texture brush from an image file, plus colored overlays made from a "_mask" image beside
 * that file. All parts sit in one list kept sorted by UP_id, so each insert is followed by Sort
 * and each lookup is a BinarySearch with PartComparer. LoadPart replaces a shape and reapplies its
 * matching color through UpdateColorOfThePart and FillPart. panel_Paint draws the parts scaled
 * into the inner panel, while GetFaceImage stacks them into one bitmap that FaceImage and
 * UpdateAlphaForm use. The list is cleared when the work area raises its NewProjectCreated or
 * FaceParsing events.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using System.ComponentModel;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;
using System.Drawing.Imaging;
using Bradanor.PrivaVio.Gui;

namespace Bradanor.PrivaVio.Panels
{
	/// <summary>
	/// Панель для комбинирования отдельных частей лица
	/// и цветов для их раскраски.
	/// </summary>
	public class UPFacePanel : TransparentControl, ILocalizable
	{
		private Container components;
		/// <summary>
		/// Inner control that panel_Paint draws on; its size less 12 pixels on each axis sets the
		/// size of FaceImage.
		/// </summary>
		private TransparentControl panel;

		#region Static Members

		private SkinLabel colorTypeLabel;
		/// <summary>
		/// Set by the constructor and reset to null by Dispose; while it is null, FaceImage returns
		/// null.
		/// </summary>
		private static UPFacePanel instance;

		internal static UPFacePanel Instance
		{
			get 
			{
				return instance; 
			}
		}

		/// <summary>
		/// Возвращает изображение построенного на панели лица.
		/// </summary>
		internal static Image FaceImage
		{
			get
			{
				if (instance == null)
					return null;
				
				// A 192x192 panel gives a 180x180 image. The result is null when none of the four
				// shape parts can be drawn.
				return instance.GetFaceImage(
					new Size(
					instance.panel.Width - 12, 
					instance.panel.Height - 12));
			}
		}

		#endregion

		/// <summary>
		/// Orders parts by UP_id alone; any pair that isn't two Parts compares equal. The parts
		/// list must stay sorted with this comparer, or BinarySearch can miss entries.
		/// </summary>
		internal class PartComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				if (x is Part && y is Part)
				{
					Part px = (Part)x; 
					Part py = (Part)y;

					return px.UP_id.CompareTo(py.UP_id);
				}

				return 0;
			}
		}

		/// <summary>
		/// Список частей лица.
		/// </summary>
		private ArrayList parts = new ArrayList();

		#region Properties

		/// <summary>
		/// Setting the text raises TextChanged, which recomposes the picture when the parent is an
		/// AlphaForm.
		/// </summary>
		public string ColorTypeName
		{
			get
			{
				return colorTypeLabel.Text; 
			}
			set
			{
				colorTypeLabel.Text = value; 
			}
		}

		#endregion

		public UPFacePanel()
		{
			InitializeComponent();
			instance = this;

			// Double-buffered user painting with transparent back color support; UpdateStyles
			// applies the flags at once.
			SetStyle(ControlStyles.UserPaint | 
				ControlStyles.SupportsTransparentBackColor | 
				ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, 
				true);
			UpdateStyles();

			// Without a work area at construction time these events are never hooked, and parts
			// are cleared only by explicit ClearParts calls.
			if (WorkArea.Instance != null)
			{
				WorkArea.Instance.FaceParsing += 
					new EventHandler(workArea_FaceParsingEnd);
				WorkArea.Instance.NewProjectCreated += 
					new EventHandler(workArea_NewProjectCreated);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
				
				// Each part is removed before it is disposed, so the list never holds a disposed
				// part.
				while (parts.Count > 0)
				{
					Part p = parts[0] as Part;
					parts.RemoveAt(0);
					p.Dispose();
				}

				// обязательно это делать
				instance = null;

                if (WorkArea.Instance != null)
                    WorkArea.Instance.FaceParsingEnd -= new EventHandler(workArea_FaceParsingEnd);
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UPFacePanel));
			this.panel = new TransparentControl();
			this.colorTypeLabel = new SkinLabel();
			((System.ComponentModel.ISupportInitialize)(this.colorTypeLabel)).BeginInit();
			this.SuspendLayout();
			// 
			// panel
			// 
			this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel.BackColor = System.Drawing.Color.Transparent;
			this.panel.Location = new System.Drawing.Point(0, 0);
			this.panel.Name = "panel";
			this.panel.Size = new System.Drawing.Size(192, 192);
			this.panel.TabIndex = 1;
			this.panel.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// colorTypeLabel
			// 
			this.colorTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.colorTypeLabel.BackColor = System.Drawing.Color.Transparent;
			this.colorTypeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.colorTypeLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(27)), ((System.Byte)(125)), ((System.Byte)(158)));
			this.colorTypeLabel.Location = new System.Drawing.Point(8, 161);
			this.colorTypeLabel.Name = "colorTypeLabel";
			this.colorTypeLabel.Size = new System.Drawing.Size(176, 24);
			this.colorTypeLabel.TabIndex = 73;
			this.colorTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.colorTypeLabel.TextChanged += new System.EventHandler(this.colorTypeLabel_TextChanged);
			// 
			// UPFacePanel
			// 
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.colorTypeLabel);
			this.Controls.Add(this.panel);
			this.Name = "UPFacePanel";
			this.Size = new System.Drawing.Size(192, 192);
			((System.ComponentModel.ISupportInitialize)(this.colorTypeLabel)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region ILocalizable Members

		/// <summary>
		/// Only resets the cursor; the localizer is not read.
		/// </summary>
		public void Localize(Localizer localizer)
		{
			Cursor = HMCursors.DefaultCursor;
		}

		#endregion

		/// <summary>
		/// Paints a 4-pixel shadow strip down the left edge, and only when the repainted clip
		/// touches that strip.
		/// </summary>
		protected void DrawShadows(PaintEventArgs pe)
		{
			Rectangle bound = Rectangle.Empty;

			#region Left Shadow

			bound = new Rectangle(
				0, 
				0, 
				4, 
				Height);

			if (pe.ClipRectangle.IntersectsWith(bound))
				DrawHelper.DrawShadow(pe.Graphics, bound, false);

			#endregion
		}

		/// <summary>
		/// Добавляет дополнительную часть если это необходимо:
		/// При добавлении цвета глаз добавить цвет зрачков,
		/// При добавлении цвета губ добавить цвет губ.
		/// </summary>
		private bool DrawAdditionalPart(Graphics g, int up, PartComparer partCmp)
		{
			// Returns false when no part has this id; a found part lacking a brush or path is
			// skipped but still returns true. It draws under the caller's current transform, so
			// the overlay lands on its base shape.
			int ix = parts.BinarySearch(new Part(up), partCmp);

			if (ix < 0)
				return false;
			
			Part p = parts[ix] as Part;
			if (p.Brush != null && p.PathToDraw != null)
				g.FillPath(p.Brush, p.PathToDraw);

			return true;
		}
		
		#region Painting

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);

			DrawShadows(pe);
		}

		/// <summary>
		/// Rebuilds a color part from its current color, so its mask is taken from the base shape
		/// now loaded. Returns false when no such color part exists. The brush is read as the
		/// SolidBrush that FillPart creates.
		/// </summary>
		internal bool UpdateColorOfThePart(int up)
		{
			PartComparer cmp = new PartComparer();
			int ix = parts.BinarySearch(new Part(up), cmp);

			if (ix < 0)
				return false;

			SolidBrush oldBrush = (parts[ix] as Part).Brush as SolidBrush;

			return FillPart(up, oldBrush.Color);
		}

		internal bool FillPart(int up, Color color)
		{
			Part p = new Part();
			p.UP_id = up;
			PartComparer comparer = new PartComparer();

			string key = string.Empty;
			
			// Maps a color id to the shape whose file gives its mask: Skin_color to Face_form,
			// Hair_color to Hair_type, Eyes_color to Eyes_form, Lips_color to Lips_form. Any other
			// id falls back to Face_form.
			int upId = UserParameter.Face_form;

			if (up == UserParameter.Skin_color)
				upId = UserParameter.Face_form;
			else if (up == UserParameter.Hair_color)
				upId = UserParameter.Hair_type;
			else if (up == UserParameter.Eyes_color)
				upId = UserParameter.Eyes_form;
			else if (up == UserParameter.Lips_color)
				upId = UserParameter.Lips_form;

			int ix = parts.BinarySearch(new Part(upId), comparer);

			if (ix >= 0)
			{
				key = (parts[ix] as Part).FileName;
			}
			else
			{
				// With no base shape loaded, the color is stored with a null path. It is then
				// remembered but not drawable, and a later LoadPart of the shape calls
				// UpdateColorOfThePart to build its overlay.
				ix = parts.BinarySearch(new Part(up), comparer);
				if (ix >= 0)
				{
					(parts[ix] as IDisposable).Dispose();
					parts.RemoveAt(ix);
				}
				
				p.Brush = new SolidBrush(color);
				p.PathToDraw = null;

				parts.Add(p);
				parts.Sort(comparer);

				return false;
			}

			// For example, a shape file "C:\faces\eyes1.png" gives the mask
			// "C:\faces\eyes1_mask.png".
			string filename = Path.GetDirectoryName(key) + 
				@"\" + Path.GetFileNameWithoutExtension(key) + 
				"_mask" + Path.GetExtension(key);

			// Without a mask file the existing color part is left as it was.
			if (!File.Exists(filename))
				return false;

			ix = parts.BinarySearch(new Part(up), comparer);
			if (ix >= 0)
			{
				(parts[ix] as IDisposable).Dispose();
				parts.RemoveAt(ix);
			}
				
			p.Brush = new SolidBrush(color);
			// The mask color passed is Lime for eye color and White for every other part.
			p.PathToDraw = DrawHelper.BitmapToGraphicsPath(
				(Bitmap)Image.FromFile(filename),
				(up == UserParameter.Eyes_color ? 
				Color.Lime : 
				Color.White));

			parts.Add(p);
			parts.Sort(comparer);

			// An AlphaForm parent gets a freshly composed bitmap; otherwise invalidating the panel
			// leads to panel_Paint.
			if (Parent is AlphaForm)
				UpdateAlphaForm();
			else
				panel.Invalidate();
			
			return true;
		}

		/// <summary>
		/// Only the four shape ids are loaded; any other id returns false after still removing any
		/// existing part with that id. Any exception while loading also returns false.
		/// </summary>
		public bool LoadPart(string fileName, int up)
		{
			if (!File.Exists(fileName))
				return false;

			try
			{
				Part p = new Part();
				p.UP_id = up;
				PartComparer comparer = new PartComparer();

				int ix = parts.BinarySearch(p, comparer);
				if (ix >= 0)
				{
					(parts[ix] as IDisposable).Dispose();
					parts.RemoveAt(ix);
				}

				if (up == UserParameter.Face_form ||
					up == UserParameter.Eyes_form ||
					up == UserParameter.Lips_form ||
					up == UserParameter.Hair_type)
				{
					Image newImage = Image.FromFile(fileName);
					// Clamp keeps the texture from tiling. The path is an image-sized rectangle at
					// the origin, so filling it paints the image exactly once.
					TextureBrush newBrush = new TextureBrush(
						newImage,
						WrapMode.Clamp);

					p.FileName = fileName;
					p.Brush = newBrush;
					p.PathToDraw = new GraphicsPath();
					p.PathToDraw.AddRectangle(new Rectangle(Point.Empty, 
						newImage.Size));

					parts.Add(p);
					parts.Sort(comparer);

					// Colors are rebuilt because their masks derive from the shape's file name.
					// Loading a face also refreshes the hair color.
					if (up == UserParameter.Face_form)
					{
						UpdateColorOfThePart(UserParameter.Hair_color);
						UpdateColorOfThePart(UserParameter.Skin_color);
					}
					else if (up == UserParameter.Lips_form)
					{
						UpdateColorOfThePart(UserParameter.Lips_color);
					}
					else if (up == UserParameter.Eyes_form)
					{
						UpdateColorOfThePart(UserParameter.Eyes_color);
					}
					else if (up == UserParameter.Hair_type)
					{
						UpdateColorOfThePart(UserParameter.Hair_color);
					}

					if (Parent is AlphaForm)
						UpdateAlphaForm();
					else
						panel.Invalidate();
			
					return true;
				}

				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		#endregion

		#region Drawing Face

		/// <summary>
		/// Draws the background, the centered face image and the label into one bitmap and hands it
		/// to the AlphaForm parent. For example, a 192-wide background and a 180-wide face give
		/// left = 6. It does nothing without a background image. The label's ForeColor stays black
		/// after this call.
		/// </summary>
		private void UpdateAlphaForm()
		{
			if (BackgroundImage == null)
				return;
			
			using (Bitmap bmp = new Bitmap(BackgroundImage.Width, BackgroundImage.Height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				// FaceImage goes through the static instance rather than this object directly, and
				// it is null when there is nothing to draw.
				Image test = FaceImage;

				g.SmoothingMode = SmoothingMode.AntiAlias;
			
				g.DrawImage(BackgroundImage, 0, 0);
				if (test != null)
				{
					int left = (BackgroundImage.Width - test.Width) >> 1;
					int top = (BackgroundImage.Height - test.Height) >> 1;

					g.DrawImage(test, left, top);
				}

				g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
				g.TranslateTransform(colorTypeLabel.Left, colorTypeLabel.Top);
				colorTypeLabel.ForeColor = Color.Black;
				colorTypeLabel.DrawControl(g);

				((AlphaForm)Parent).SetBitmap(bmp);

				if (test != null)
					test.Dispose();
			}
		}

		private void workArea_NewProjectCreated(object sender, EventArgs e)
		{
			ClearParts();
		}

		private void workArea_FaceParsingEnd(object sender, EventArgs e)
		{
			ClearParts();
		}

		/// <summary>
		/// Очищает список загруженных частей лица.
		/// </summary>
		public void ClearParts()
		{
			// Parts are removed before they are disposed. Only an AlphaForm parent is redrawn
			// here; the plain panel is not invalidated.
			while(parts.Count > 0)
			{
				Part p = parts[0] as Part;
				parts.RemoveAt(0);
				p.Dispose();
			}

			if (Parent is AlphaForm)
				UpdateAlphaForm();
		}
		
		/// <summary>
		/// Возвращает отдельную часть лица по идентификатору UP.
		/// </summary>
		private Part GetPart(int up)
		{
			Part p = new Part();
			p.UP_id = up;
			PartComparer comparer = new PartComparer();

			int ix = parts.BinarySearch(p, comparer);
			if (ix >= 0 && 
				(parts[ix] as Part).PathToDraw != null && 
				(parts[ix] as Part).Brush != null)
			{
				return parts[ix] as Part;
			}

			return null;
		}

		/// <summary>
		/// Stacks hair, face, eyes and lips in that order. Each part is centered on the width of
		/// the bounds so far and moved down by 25, 117 and 211. Without hair it starts from a
		/// 205x301 box, so a 150-wide face moves by 27.5 across and 25 down. Each stored path is
		/// translated in place. Returns null when no shape part is drawable.
		/// </summary>
		private Image GetFaceImage(Size sz)
		{
			RectangleF allBounds = RectangleF.Empty;
			RectangleF partBounds;
			
			const float PART_VERTICAL_SPACING = 25;
			const float COMB_FACE_INTERLINE_SPACING = 92;
			const float COMB_EYE_INTERLINE_SPACING = 186;

			#region Setting Hair Position
			
			Part hair = GetPart(UserParameter.Hair_type);
			if (hair != null)
				allBounds = hair.PathToDraw.GetBounds();
			else
				allBounds = new RectangleF(0, 0, 205, 301);

			#endregion

			#region Setting Face Position

			Part face = GetPart(UserParameter.Face_form);
			if (face != null)
			{
				partBounds = face.PathToDraw.GetBounds();
				if (allBounds.IsEmpty)
				{
					allBounds = partBounds;
				}
				else
				{
					partBounds.Offset((allBounds.Width - partBounds.Width)/2, 
						PART_VERTICAL_SPACING);

					allBounds = RectangleF.Union(allBounds, partBounds);

					using (Matrix m = new Matrix())
					{
						m.Translate(partBounds.Left, partBounds.Top);

						face.PathToDraw.Transform(m);
					}
				}
			}
			#endregion

			#region Setting Eyes Position
					
			Part eyes = GetPart(UserParameter.Eyes_form);
			if (eyes != null)
			{
				partBounds = eyes.PathToDraw.GetBounds();
				if (allBounds.IsEmpty)
				{
					allBounds = partBounds;
				}
				else
				{
					partBounds.Offset((allBounds.Width - partBounds.Width)/2, 
						COMB_FACE_INTERLINE_SPACING + PART_VERTICAL_SPACING);

					allBounds = RectangleF.Union(allBounds, partBounds);

					using (Matrix m = new Matrix())
					{
						m.Translate(partBounds.Left, partBounds.Top);

						eyes.PathToDraw.Transform(m);
					}
				}
			}
			#endregion

			#region Setting Lips Position

			Part lips = GetPart(UserParameter.Lips_form);
			if (lips != null)
			{
				partBounds = lips.PathToDraw.GetBounds();
				if (allBounds.IsEmpty)
				{
					allBounds = partBounds;
				}
				else
				{
					partBounds.Offset((allBounds.Width - partBounds.Width)/2, 
						COMB_EYE_INTERLINE_SPACING + PART_VERTICAL_SPACING);

					allBounds = RectangleF.Union(allBounds, partBounds);

					using (Matrix m = new Matrix())
					{
						m.Translate(partBounds.Left, partBounds.Top);

						lips.PathToDraw.Transform(m);
					}
				}
			}

			#endregion

			if (face == null && hair == null && lips == null && eyes == null)
				return null;

			Image resImg = new Bitmap((int)Math.Round(allBounds.Width), 
				(int)Math.Round(allBounds.Height));
			// Maps each shape id to its color id and also filters the loop below: only shape parts
			// are filled there, and colors follow through DrawAdditionalPart.
			Hashtable extraColor = new Hashtable();

			extraColor.Add(UserParameter.Face_form, 
				UserParameter.Skin_color);
			extraColor.Add(UserParameter.Eyes_form, 
				UserParameter.Eyes_color);
			extraColor.Add(UserParameter.Lips_form, 
				UserParameter.Lips_color);
			extraColor.Add(UserParameter.Hair_type, 
				UserParameter.Hair_color);

			PartComparer cmp = new PartComparer();
			using (Graphics g = Graphics.FromImage(resImg))
			{
				for(int i=0; i<parts.Count; i++)
				{
					Part p = parts[i] as Part;
					if (p.PathToDraw != null && 
						p.Brush != null && 
						extraColor.Contains(p.UP_id))
					{
						partBounds = p.PathToDraw.GetBounds();

						using (Matrix m = new Matrix())
						{
							// The shape path goes back to the origin while the graphics is shifted
							// by the old offset, so both the shape and its untranslated color
							// overlay land at the laid-out spot.
							m.Translate(0-partBounds.Left, 0-partBounds.Top);

							p.PathToDraw.Transform(m);
						}

						GraphicsState oldState = g.Save();
						g.TranslateTransform(partBounds.Left, partBounds.Top);
						
						g.FillPath(p.Brush, p.PathToDraw);
						DrawAdditionalPart(g, 
							(int)extraColor[p.UP_id], cmp);
						g.Restore(oldState);
					}
				}
			}

			return DrawHelper.GetResampleThumb(resImg, sz);
		}

		#endregion

		/// <summary>
		/// Draws in UP_id order. The face is scaled to fit and centered, and that transform stays
		/// on the Graphics so eyes and lips draw in face units. For example, a 300x300 face resized
		/// to 150x150 gives scale 0.5 and offset (192-150)/2 = 21. Hair sets its own transform and
		/// restores the previous one afterwards.
		/// </summary>
		private void panel_Paint(object sender, PaintEventArgs pe)
		{
			if (DesignMode)
				return;

			PartComparer cmp = new PartComparer();

			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			pe.Graphics.CompositingQuality = CompositingQuality.HighQuality;

			for(int i=0; i<parts.Count; i++)
			{
				Part p = parts[i] as Part;
				if (p.PathToDraw != null && p.Brush != null)
				{
					RectangleF ftRect = p.PathToDraw.GetBounds();

                    if (UserParameter.Face_form == p.UP_id)
					{
						SizeF newSz = DrawHelper.GetResampleSize(
							Size.Round(ftRect.Size),
							panel.Size);

						float scaleWidth = newSz.Width/ftRect.Width;
						float scaleHeight = newSz.Height/ftRect.Height;
						float left = (panel.Width - newSz.Width)/2;
						float top = (panel.Height - newSz.Height)/2;

						pe.Graphics.ScaleTransform(scaleWidth, scaleHeight);
						pe.Graphics.TranslateTransform(left, top, MatrixOrder.Append);

						if (p.Brush != null && p.PathToDraw != null)
							pe.Graphics.FillPath(p.Brush, p.PathToDraw);

						DrawAdditionalPart(pe.Graphics, UserParameter.Skin_color, cmp);
					}
                    else if (UserParameter.Hair_type == p.UP_id)
					{
						SizeF newSz = DrawHelper.GetResampleSize(
							Size.Round(ftRect.Size),
							panel.Size);

						float scaleWidth = newSz.Width/ftRect.Width;
						float scaleHeight = newSz.Height/ftRect.Height;
						float left = (panel.Width - newSz.Width)/2;
						float top = (panel.Height - newSz.Height)/2;

						GraphicsState hairState = pe.Graphics.Save();
						pe.Graphics.ResetTransform();
						pe.Graphics.ScaleTransform(scaleWidth, scaleHeight);
						pe.Graphics.TranslateTransform(left, top, MatrixOrder.Append);

						if (p.Brush != null && p.PathToDraw != null)
							pe.Graphics.FillPath(p.Brush, p.PathToDraw);

						DrawAdditionalPart(pe.Graphics, UserParameter.Hair_color, cmp);
						pe.Graphics.Restore(hairState);
					}
                    else if (UserParameter.Eyes_form == p.UP_id)
					{
						float faceLeft = 0;
						float faceTop = 0;

						// Eyes and lips are drawn only when the first list entry is the face
						// shape. A 200x250 face with 120x40 eyes puts the eyes at left 40 and top
						// 105-22 = 83.
						if (((Part)parts[0]).UP_id == UserParameter.Face_form)
						{
							RectangleF faceBounds = ((Part)parts[0]).PathToDraw.GetBounds();

							faceLeft = 
								(faceBounds.Width - p.PathToDraw.GetBounds().Width)/2;

							faceTop = 
								(faceBounds.Height - 
								p.PathToDraw.GetBounds().Height)/2;

							GraphicsState oldState = pe.Graphics.Save();
							pe.Graphics.TranslateTransform(faceLeft, 
								faceTop - 22, 
								MatrixOrder.Prepend);
							
							if (p.Brush != null && p.PathToDraw != null)
								pe.Graphics.FillPath(p.Brush, p.PathToDraw);

							DrawAdditionalPart(pe.Graphics, UserParameter.Eyes_color, cmp);
							pe.Graphics.Restore(oldState);
						}
					}
                    else if (UserParameter.Lips_form == p.UP_id)
					{
						float faceLeft = 0;
						float faceTop = 0;

						if (((Part)parts[0]).UP_id == UserParameter.Face_form)
						{
							RectangleF faceBounds = ((Part)parts[0]).PathToDraw.GetBounds();

							faceLeft = 
								(faceBounds.Width - p.PathToDraw.GetBounds().Width)/2;

							faceTop = 
								(faceBounds.Height - 
								p.PathToDraw.GetBounds().Height)/2;

							GraphicsState oldState = pe.Graphics.Save();
							// The lips are centered on the face like the eyes, then moved 65 face
							// units down.
							pe.Graphics.TranslateTransform(faceLeft, 
								faceTop + 65,
								MatrixOrder.Prepend);
							
							if (p.Brush != null && p.PathToDraw != null)
								pe.Graphics.FillPath(p.Brush, p.PathToDraw);

							DrawAdditionalPart(pe.Graphics, UserParameter.Lips_color, cmp);
							pe.Graphics.Restore(oldState);
						}
					}
				}
			}
		}

		/// <summary>
		/// Recomposes the AlphaForm picture so the label's new text shows.
		/// </summary>
		private void colorTypeLabel_TextChanged(object sender, EventArgs e)
		{
			if (Parent is AlphaForm)
				UpdateAlphaForm();
		}
	}

	#region Class Part

	/// <summary>
	/// Holds one part: the brush and path to fill, its id, and FileName, which only shape parts set
	/// and from which FillPart finds masks. Dispose nulls what it releases, so a second call does
	/// nothing.
	/// </summary>
	internal class Part : IDisposable
	{
		public GraphicsPath PathToDraw; 
		public Brush Brush; 
		public int UP_id; 
		public string FileName = string.Empty;

		internal Part(int up)
		{
			UP_id = up;
		}

		internal Part() {}
		
		#region IDisposable Members
		
		public void Dispose()
		{
			if (Brush != null)
			{
				Brush.Dispose();
				Brush = null;
			}

			if (PathToDraw != null)
			{
				PathToDraw.Dispose();
				PathToDraw = null;
			}
		}
	
		#endregion
	}

	#endregion
}
