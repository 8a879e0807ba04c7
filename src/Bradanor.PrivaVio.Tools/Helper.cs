using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Bradanor.PrivaVio.Core;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Tools
{	
	///<summary>
	///Ручной зумер.
	///</summary>
	public class Zoomer : IToolApplicator, IDisposable
	{
		/// <summary>
		///Ссылка на рабочую область.
		///</summary>
		private WorkArea				m_workArea;
		private Double					m_dZoom = 1.0;

		/// <summary>
		/// Создает экземпляр класса Zoomer и инициирует его поля начальными значениями
		/// </summary>
		public Zoomer()
		{
			m_workArea = WorkArea.Instance;
			// Work area info is refreshed before the zoom is read, so the tool starts at the
			// area's current zoom.
			WorkArea.Instance.UpdateWorkAreaInfo();
			WorkAreaInfo waInfo = WorkArea.Instance.WorkAreaInfo;
			Zoom = waInfo.Zoom;
			WorkArea.Instance.Cursor = HMCursors.Zoom;
			WorkArea.Instance.MouseUp += new MouseEventHandler(ZoomMouseUp);
			m_workArea.LockItems = true;
		}

		/// <summary>
		/// Освобождает ресурсы, занятые объектом
		/// </summary>
		public void Dispose()
		{
			// This has to remove the handler added in the constructor, or the tool keeps zooming
			// after it is disposed.
			m_workArea.MouseUp -= new MouseEventHandler(ZoomMouseUp);
		}
		/// <summary>
		/// Вызывается при отпускании кнопки мыши: левая увеличивает масштаб, правая уменьшает
		/// </summary>
		private void ZoomMouseUp(object sender, MouseEventArgs e)
		{
			switch(e.Button)
			{
				case MouseButtons.Left:
					// Each click changes the zoom by a fixed 0.18, so from 1.0 a left click gives
					// 1.18 and a right click gives 0.82.
					Zoom += 0.18;
					break;
				case MouseButtons.Right:
					Zoom -= 0.18;
					break;
			}
		}
		/// <summary>
		/// Получает и задает текущее значение текущего коэфициента масштабирования.
		/// </summary>
		public Double Zoom
		{
			get
			{
				return m_dZoom;
			}
			set
			{
				if(value != m_dZoom)
				{
					// The zoom is clamped to the range 1/6 to 10; a click that would go past a
					// limit leaves it at that limit.
					if(value > 10)
					{
						value = 10;
					}
					else if(value < 1.0 / 6.0)
					{
						value = 1.0 / 6.0;
					}

					m_dZoom = value;
					m_workArea.Zoom = value;
				}
			}
		}
		/// <summary>
		/// Обновляет состояние объекта
		/// </summary>
		public void Update()
		{	
			// The current zoom is saved first, because each item's size and location are converted
			// back from screen space with it.
			Double dItemZoom = m_workArea.WorkAreaInfo.Zoom;
			foreach(Layer item in m_workArea.Items)
			{
				SizeF size = m_workArea.FromScreen(item.Size);
				PointF loc = m_workArea.FromScreen(item.Location);	
				// The work area zoom is switched to the new value only for the ToScreen calls and
				// restored at once, so FromScreen on the next item reads with the old zoom.
				m_workArea.WorkAreaInfo.Zoom = Zoom;
				item.Location = m_workArea.ToScreen(loc);
				item.Size = m_workArea.ToScreen(size);
				m_workArea.WorkAreaInfo.Zoom = dItemZoom;
			}
		}
	}
	///<summary>
	///Красконизатор.
	///</summary>
	public class BrandColorer: IToolApplicator, IDisposable
	{
		///<summary>
		///Ссылка на рабочую область.
		///</summary>
		private WorkArea m_workArea;

		/// <summary>
		///Тумбнаилы обработанных палитрой изображений.
		///</summary>
		private System.Collections.ArrayList m_colThumbs;

		/// <summary>
		///Палитра.
		///</summary>
		private System.Drawing.Color[] m_colPalette;
		
		///<summary>
		///Размер тумбнаила.
		///</summary>
		private System.Drawing.Size m_thumbSize;

		///<summary>
		///Менеджер инструментов, которому сообщается об изменении свойств инструмента.
		///</summary>
		private ToolsManager m_toolsOwner;

		///<summary>
		///Показатель успешности раскраски слайдер.
		///</summary>
		private bool m_bSuccess;

		public BrandColorer(ToolsManager toolsManager)
		{
			m_workArea = WorkArea.Instance;			
			m_colThumbs = new System.Collections.ArrayList();
			ThumbSize = new System.Drawing.Size(130, 170);
			m_workArea.ActiveLayerChanged += new WorkArea.ActiveLayerChangedHandler(BrandActiveLayerChanged);
			m_workArea.LayerInfoChanged += new WorkArea.LayerInfoChangedHandler(workArea_LayerInfoChanged);
			m_toolsOwner = toolsManager;
		}

		private void workArea_LayerInfoChanged(object sender, LayerEventArgs args)
		{
			// Only changes to the active layer rebuild the thumbnails.
			if(args.Layer.Active)
			{
				BrandActiveLayerChanged(sender, EventArgs.Empty);
			}
		}

		private void BrandActiveLayerChanged(object sender, EventArgs args)
		{
			if (m_workArea != null)
			{
				// During multi-select the thumbnails are not rebuilt; they are refreshed only once
				// the selection settles.
				if(!m_workArea.MultiSelectStarted)
				{
					ClearItemsList();
					Update();
					if(m_toolsOwner != null)
					{
						m_toolsOwner.OnToolPropertyChangedEvent( new ToolChangedEventArgs(Tool.HairColor, this) );
					}
				}
			}
		}
		/// <summary>
		///Освобождает ресурсы, занятые радужным тумбнаилом.
		///</summary>
		protected void ClearItemsList()
		{
			while(Thumbnails.Count>0)
			{
				Image img = (Image)Thumbnails[0];
				// Each image is removed from the list before it is disposed, so the list never
				// keeps a disposed image.
				Thumbnails.RemoveAt(0);
				img.Dispose();
				img = null;
			}
		}
		
		/// <summary>
		/// Приято, что тут находится алгоритм, раскрашивания входного изображения
		/// цветом color. Если что-то пошло не так - возвращаемое значение == null
		/// В противном случае возвращается указатель на результат работы функции
		/// </summary>
		/// <param name="color">Цвет, изображение в который нужно раскрасить</param>
		/// <returns>Результат вызова функции. Окрашенный Bitmap, или null, в случае неудачи</returns>
		unsafe public static Bitmap ColorizeBitmap(Bitmap bmp, Color color)
		{
			try
			{
				// The bitmap is recoloured in place and the same instance is returned, so the
				// caller's image is changed too.
				BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, 
					bmp.Width, bmp.Height), ImageLockMode.ReadWrite, 
					PixelFormat.Format32bppArgb);

				byte R = 0;
				byte G = 0;
				byte B = 0;
				Color model = ToolHelper.RGBtoHSL(color);
				Color src = Color.Empty;

				int bmpLen = bmp.Height*bmp.Width;

				// The pointer walks Height*Width 32-bit pixels from Scan0 as one block, which
				// holds only while the stride equals Width*4; Format32bppArgb gives that.
				uint* ptr = (uint*)(void*)bmpData.Scan0;
				for(int i=0; i<bmpLen; ++i)
				{
					// Pixels with zero alpha are left untouched; only visible pixels are
					// recoloured.
					if((ptr[i]>>24)!=0)
					{
						// Начальные данные
						R = (byte)(ptr[i]>>16);
						G = (byte)(ptr[i]>>8);
						B = (byte)(ptr[i]);

						// Pixels whose red, green and blue are all at least 0xF0 stay as they are,
						// so near-white highlights are not tinted.
						if((R<0xF0)||(G<0xf0)||(B<0xf0))
						{
							src = ToolHelper.RGBtoHSL(R, G, B);
							// Hue and saturation come from the palette colour and lightness from
							// the source pixel, so shading survives the recolouring.
							src = ToolHelper.HSLtoRGB(model.R, model.G, src.B);
							// Альфу я сохраняю
							ptr[i] = (ptr[i]&0xff000000)|(uint)(src.R<<16)
								|(uint)(src.G<<8)|src.B;
						}

					}
				}
				bmp.UnlockBits(bmpData);
				return bmp;
			}
			catch (Exception)
			{
				// If any step throws, null is returned, so callers must check for null before
				// using the result.
				return null;
			}
		}

		/// <summary>
		///Создает тумбнаилы активного слоя.
		/// Если у активного слоя нет цвета окрашенный слой не создается, а вместо него отдает тумбнаил с 
		/// надписью - Нет цвета, слой не окрашивается.
		///</summary>
		protected void MakeColourThumbs()
		{
			try
			{
				if(m_workArea.HasActiveLayer)
				{
					ClearItemsList();
					Image img = null;
					SPartInfo partInfo = m_workArea.ActiveLayer.PartInfo;
					// Accessories, earrings, necklaces, hats and glasses are not recoloured; they
					// get a fixed image and Success is false.
					if(partInfo.IsAccessor() || partInfo.IsEarRing() || partInfo.IsNecklace() || partInfo.IsHat() || partInfo.IsGlasses())
					{
						img = Localizer.Instance.GetImage(XmlNodes.color_non_colorable);
						m_bSuccess = false;
					}
					else
					{
						img = m_workArea.ActiveLayer.PaintImage;
						m_bSuccess = true;
					}
					// When the layer has no image, a thumbnail with a red no-colour caption is
					// drawn instead, and Success is false.
					if (img == null)
					{
						img = new Bitmap(ThumbSize.Width, ThumbSize.Height);
						Graphics graph = Graphics.FromImage(img);
						string strNoColor = Localizer.Instance.GetString(XmlNodes.color_icon_no_color);
						StringFormat format = new StringFormat();
						format.LineAlignment = StringAlignment.Center;
						format.Alignment = StringAlignment.Center;
						// Disposed here: libgdiplus under Mono crashes freeing a font that drew on the finalizer thread.
						Font font = new Font("Tahoma", 9, FontStyle.Bold);
						graph.DrawString(strNoColor, font, 
							Brushes.Red, new Rectangle(Point.Empty, ThumbSize), format);
						font.Dispose();
						graph.Dispose();
						m_bSuccess = false;
					}

					ColorMatrix matrix = new ColorMatrix();
					LayerInfo info = m_workArea.ActiveLayer.LayerInfo;
					matrix = DrawHelper.OffsetARGB(matrix, info.Alpha/ 255.0f, info.ShiftRed/ 255.0f, info.ShiftGreen / 255.0f, info.ShiftBlue / 255.0f);
					matrix = DrawHelper.SetBrightness(matrix, info.Brightness / 255.0f);
					matrix = DrawHelper.SetContrast(matrix, info.Contrast / 100.0f);
					matrix = DrawHelper.Saturate(matrix, (info.Saturation + 127.0f) / 128.0f);
					matrix = DrawHelper.SimpleHueRotate(matrix, (info.Hue * 180.0f) / 128.0f);
					ImageAttributes attrs = new ImageAttributes();
					attrs.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
					// The image is resampled down to ThumbSize before the palette loop, so each
					// colour is applied to a small copy.
					img = DrawHelper.GetResampleThumb(img, ThumbSize);
					Image thumbClone = null;
					// Thumbnails follow palette order, so the index of a thumbnail matches the
					// index of its colour.
					foreach(Color clr in Palette)
					{
						// Each palette colour works on its own clone, because ColorizeBitmap
						// changes the bitmap it receives.
						thumbClone = ColorizeBitmap((Bitmap)(img.Clone()), clr);
						Thumbnails.Add(((Image)thumbClone.Clone()));
						thumbClone.Dispose();
					}
					thumbClone = null;
					attrs.Dispose();
					img.Dispose();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		///Была ли определена палитра или палитра не нужна для данного слоя.
		///</summary>
		public bool PaletteExist
		{
			get
			{							
				return ((Palette != null));
			}
		}

		/// <summary>
		/// Раскрашивает выбранное изображение индексируемым цветом палитры
		/// </summary>
		/// <param name="index">Индекс нужного цвета в палитре</param>
		public Image ColorizeByIndex(Image img, int index)
		{
			// When there is no palette or the index is out of range, the image comes back
			// unchanged.
			if((!PaletteExist)||(index<0)||(index>=Palette.Length))
			{
				return img;
			}
			
			img = ColorizeBitmap((Bitmap)img, Palette[index]);
			
			return img;
		}
		///<summary>
		/// Успешно ли окрашен слайдер.
		/// Возвращает true - если окрашивание прошло успешно.
		/// Возвращает false - если окрашивание прошло неудачно или слой не окрашивается.
		///</summary>
		public bool Success
		{
			get
			{
				return m_bSuccess;
			}
		}
		
		/// <summary>
		///Получает и задает палитру.
		///</summary>
		public  Color[] Palette
		{
			get
			{
				return m_colPalette;
			}
			set
			{
				 if(m_colPalette!=value)
				 {
					m_colPalette = value;
					// Setting a different palette rebuilds the thumbnails right away; setting the
					// same array again does nothing.
					Update();
				 }
			}
		}

		
		///<summary>
		///Отдает тумбнаилы выделенного слоя для каждого из цветов 
		///выбранной палитры.
		///</summary>
		public System.Collections.ArrayList Thumbnails
		{
			get
			{
				return m_colThumbs;
			}
		}

		///<summary>
		///Получает и задает размер тумбнаилов в списке Thumbnails.
		///</summary>
		public System.Drawing.Size ThumbSize
		{
			get
			{
				return m_thumbSize;
			}
			set
			{
				m_thumbSize = value;
			}
		}
		///<summary>
		///Освобождает ресурсы.
		///</summary>
		public void Dispose()
		{
			ClearItemsList();
			if(m_workArea!=null)
			{
				if(m_workArea.HasActiveLayer)
				{
					// On disposal the active layer's painted image becomes its base image, so the
					// last recolouring stays.
					m_workArea.ActiveLayer.BaseImage = (System.Drawing.Image)m_workArea.ActiveLayer.PaintImage.Clone();
				}
			}
			m_workArea.ActiveLayerChanged -= new WorkArea.ActiveLayerChangedHandler(BrandActiveLayerChanged);
			m_workArea.LayerInfoChanged -= new WorkArea.LayerInfoChangedHandler(workArea_LayerInfoChanged);
		}

		///<summary>
		///Обновляет состояние объекта.
		///</summary>
		public void Update()
		{
			if (m_workArea.HasActiveLayer)
			{
				MakeColourThumbs();
			}
		}
	}
}
