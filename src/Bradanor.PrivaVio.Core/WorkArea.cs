using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Core
{
	/// <summary>
	/// The program's central control: the photo (the base layer) and the parts, make-up and
	/// contours laid over it, on screen. Items are kept in work-area coordinates; the screen
	/// shows them as screen = work area * Zoom + offset, the work-area origin sitting at the
	/// centre of the control plus XOffset, YOffset. The view state, the face contours and the
	/// user profile live in its WorkAreaInfo, which also carries the project to and from files.
	/// </summary>
	public class WorkArea : Control, IWAObjectOwner, ILocalizable, IMessageFilter
	{
		#region Delegates
		public delegate void ActiveLayerChangedHandler(object sender, EventArgs args);
		public delegate void LayerDisplayRectChangedHandler(object sender, LayerDisplayRectChangedEventArgs args);
		public delegate void ObjectDisplayRectChangedHandler(object sender, ObjectDisplayRectChangedEventArgs args);
		public delegate void ObjectRemovedHandler(object sender, WAObjectEventArgs args);
		public delegate void ObjectActivityHandler(object sender, WAObjectEventArgs args);
		public delegate void LayerInfoChangedHandler(object sender, LayerEventArgs args);
		public delegate void LayerResizeHandler(object sender, LayerEventArgs args);
		public delegate void ScrollHandler(object sender, EventArgs args);
		public delegate void AlignScrollsHandler(object sender, EventArgs args);
		public delegate void AddToSnapShotHandler(object sender, EventArgs args);
		public delegate void SerializeHookHandler(object sender, SerializeProgressEventArgs args);
		#endregion

		#region Events
		/// <summary>
		/// Raised with an OnDeleteActiveLayer, whose Reason is true when an active layer was removed.
		/// </summary>
		public event ActiveLayerChangedHandler ActiveLayerChanged;
		public event LayerDisplayRectChangedHandler LayerDisplayRectChanged;
		public event ObjectDisplayRectChangedHandler ObjectDisplayRectChanged;
		public event ObjectRemovedHandler ObjectRemoved;
		public event ObjectActivityHandler ObjectActivityChanged;
		public event LayerInfoChangedHandler LayerInfoChanged;
		public event LayerResizeHandler LayerResized;
		public event ScrollHandler ScrollEvent;
		public event AlignScrollsHandler AlignScrolls;
		public event AddToSnapShotHandler AddToSnapShotClick;
		public event SerializeHookHandler SerializeHook;
		public event EventHandler LayerAdded;
		public event EventHandler LayerRemoved;
		public event EventHandler BaseLayerReplaced;
		public event EventHandler ProjectLoaded;
		public event EventHandler NewProjectCreated;
		public event EventHandler UndoRedo;
		public event EventHandler AddUndoEvent;
		public event EventHandler BeginSerialize;
		public event EventHandler EndSerialize;
		/// <summary>
		/// Raised once a hairstyle's parts and make-up are in place, before HarStyleLoaded.
		/// </summary>
		public event EventHandler HarStyleLoading;
		public event EventHandler HarStyleLoaded;
		public event EventHandler FaceParsing;
		public event EventHandler FaceParsingEnd;
		/// <summary>
		/// Asks the host to let the user mark (correct) the face contours of a new photo.
		/// </summary>
		public event EventHandler MarkFace;
		public event EventHandler BindContextChanged;
		/// <summary>
		/// Raised with an UpdateColor.
		/// </summary>
		public event EventHandler ColorComboChanged;
		#endregion

		#region Private data members
		private const int WM_KEYDOWN = 0x0100;
		private const int GRIP_SIZE = 6;

		private const int DRAG_NONE = 0;
		private const int DRAG_MOVE = 1;
		private const int DRAG_RESIZE = 2;
		private const int DRAG_POINT = 3;
		private const int DRAG_BAND = 4;
		private const int DRAG_CROP = 5;

		/// <summary>
		/// The contours that the face template places and that make the face aligned.
		/// </summary>
		private static readonly string[] FaceContours = new string[] { "Face", "Lips", "LeftEye", "RightEye", "LeftEyelid", "RightEyelid" };

		private static WorkArea m_instance;

		private WAObjectCollection m_items;
		private WorkAreaInfo m_workAreaInfo;
		private Layer m_baseLayer;
		private Layer m_activeLayer;
		private ArrayList m_capturedItems = new ArrayList();
		private Localizer m_localizer;
		private Image m_splashScreen;
		private Image m_backImage;

		private bool m_bModified;
		private bool m_bLoading;
		private bool m_bLockItems;
		private bool m_bUndoRedoEnabled = true;
		private bool m_bHotSpots;
		private bool m_bCroping;
		private bool m_bEyesChanged;
		private bool m_bLipsChanged;
		private int m_nActivitySuspended;

		/// <summary>
		/// The eye and lip level marks in work-area coordinates (left eye, right eye, left and
		/// right lip corner); an empty point is taken from the contours.
		/// </summary>
		private PointF[] m_marks = new PointF[4];
		private RectangleF m_cropBox = RectangleF.Empty;

		private int m_dragMode = DRAG_NONE;
		private Point m_dragStart;
		private Point m_lastPoint;
		private bool m_bUndoAdded;
		private Outline m_dragOutline;
		private int m_dragIndex;
		private int m_dragCorner;
		private int m_cropEdges;
		private RectangleF m_dragRect;

		/// <summary>
		/// True while the crop box is shown on the photo.
		/// </summary>
		public bool m_cpopBoxIsVisible;
		/// <summary>
		/// True while the groups page shows hairstyles (its thumbnails follow the window size).
		/// </summary>
		public bool m_stailingIsVisible;
		#endregion

		#region Construction
		public WorkArea() : this(false)
		{
		}

		/// <summary>
		/// offScreen builds a work area that only renders (a snapshot, say); it does not become
		/// the Instance.
		/// </summary>
		public WorkArea(bool offScreen)
		{
			m_items = new WAObjectCollection(this);
			m_workAreaInfo = new WorkAreaInfo();
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			if (!offScreen)
				m_instance = this;
		}

		/// <summary>
		/// The work area of the main window.
		/// </summary>
		public static WorkArea Instance
		{
			get { return m_instance; }
		}
		#endregion

		#region Items and layers
		/// <summary>
		/// All objects in drawing order (index 0 at the back).
		/// </summary>
		public WAObjectCollection Items
		{
			get { return m_items; }
		}

		public LayerCollection Layers
		{
			get { return new LayerCollection(this); }
		}

		/// <summary>
		/// The photo layer.
		/// </summary>
		public Layer BaseLayer
		{
			get { return m_baseLayer; }
		}

		public bool HasFrontPhoto
		{
			get { return m_baseLayer != null; }
		}

		public bool HasObjects
		{
			get { return m_items.Count > 0; }
		}

		public bool HasLayers
		{
			get { return Layers.Count > 0; }
		}

		/// <summary>
		/// The layer made active last, or else the top-most active layer; null when none.
		/// Setting it makes that layer the only active item (null makes none active).
		/// </summary>
		public Layer ActiveLayer
		{
			get
			{
				if (m_activeLayer != null && m_activeLayer.Active && m_items.IndexOf(m_activeLayer) >= 0)
					return m_activeLayer;
				for (int i = m_items.Count - 1; i >= 0; i--)
				{
					if (m_items[i] is Layer && m_items[i].Active)
						return (Layer)m_items[i];
				}
				return null;
			}
			set
			{
				if (value == null)
					DeactivateAll();
				else
					SetActivLayerFromObj(value);
			}
		}

		public bool HasActiveLayer
		{
			get { return ActiveLayer != null; }
		}

		public IWAObject[] ActiveObjects
		{
			get
			{
				ArrayList active = new ArrayList();
				foreach (IWAObject obj in m_items)
				{
					if (obj.Active)
						active.Add(obj);
				}
				return (IWAObject[])active.ToArray(typeof(IWAObject));
			}
		}

		public bool HasActiveObjects
		{
			get { return ActiveObjects.Length > 0; }
		}

		/// <summary>
		/// Adds a picture file or a part file (.hmp). A photo (part false) becomes the base layer,
		/// replacing the one before; a part is fitted to the face and made the active layer.
		/// </summary>
		public void AddLayer(string fileName, bool part)
		{
			AddLayer(fileName, part, Color.Empty);
		}

		/// <summary>
		/// As AddLayer(fileName, part), colouring a part with color unless it is empty.
		/// </summary>
		public void AddLayer(string fileName, bool part, Color color)
		{
			Layer layer = new Layer(this);
			if (!layer.Load(fileName))
				return;
			ToArgb(layer);
			if (!part)
			{
				AddFrontPhoto(layer);
				return;
			}
			FitToFace(layer);
			m_items.Add(layer);
			SetActivLayerFromObj(layer);
			if (!color.IsEmpty)
				layer.ColorizedColor = color;
		}

		/// <summary>
		/// Adds a layer built by the caller (a pasted or dropped picture, a copied layer) and
		/// makes it the active layer; a layer with only a base image gets it as its paint image.
		/// </summary>
		public void AddLayer(Layer layer)
		{
			if (layer.PaintImage == null && layer.BaseImage != null)
				layer.PaintImage = layer.BaseImage.Clone() as Image;
			m_items.Add(layer);
			SetActivLayerFromObj(layer);
		}

		/// <summary>
		/// Adds a photo (a scanned one) as the base layer, centred on the work-area origin.
		/// </summary>
		public void AddLayer(Image image)
		{
			Layer layer = new Layer(this);
			layer.PartInfo = new SPartInfo(0);
			int left = (int)(image.Width / -2.0);
			int top = (int)(image.Height / -2.0);
			layer.DisplayRectangle = new RectangleF(left, top, image.Width, image.Height);
			layer.BaseImage = image.Clone() as Image;
			layer.PaintImage = image;
			ToArgb(layer);
			AddFrontPhoto(layer);
		}

		/// <summary>
		/// Puts a new photo in front as the base layer (the old photo goes), places the contour
		/// template on it, asks for the face to be marked and shows the contours.
		/// </summary>
		private void AddFrontPhoto(Layer layer)
		{
			if (m_baseLayer != null)
				m_items.Remove(m_baseLayer);
			layer.IsMainLayer = true;
			m_items.Add(layer);
			m_baseLayer = layer;
			SetActivLayerFromObj(layer);
			ParseFace();
			Raise(BaseLayerReplaced);
			Raise(MarkFace);
			ShowContours();
		}

		/// <summary>
		/// Layers work on 32 bit ARGB pictures, as Layer.FromLayerInfo makes them.
		/// </summary>
		private void ToArgb(Layer layer)
		{
			if (layer.BaseImage != null && layer.BaseImage.PixelFormat != PixelFormat.Format32bppArgb)
				layer.BaseImage = HMFilePart.ChangeBpp(layer.BaseImage, PixelFormat.Format32bppArgb);
			if (layer.PaintImage != null && layer.PaintImage.PixelFormat != PixelFormat.Format32bppArgb)
				layer.PaintImage = HMFilePart.ChangeBpp(layer.PaintImage, PixelFormat.Format32bppArgb);
		}

		/// <summary>
		/// Fits a part to the face: by its own contours when it has them, else by its eye or lip
		/// level and the marks of the photo.
		/// </summary>
		private void FitToFace(Layer layer)
		{
			if (!HasFrontPhoto)
				return;
			SPartInfo info = layer.PartInfo;
			if (info.Contours != null && HasContours(info.Contours) && HasContours(m_workAreaInfo.Contours))
				layer.Level2(m_workAreaInfo.Contours);
			else if (info.IsEyesBinding && !Mark(0).IsEmpty)
				layer.Level((int)BindingType.Eyes, Mark(0).X, Mark(1).X, (Mark(0).Y + Mark(1).Y) / 2);
			else if (info.IsLipsBinding && !Mark(2).IsEmpty)
				layer.Level((int)BindingType.Lips, Mark(2).X, Mark(3).X, (Mark(2).Y + Mark(3).Y) / 2);
		}

		/// <summary>
		/// True when the table holds the contours that Layer.Level2 fits by.
		/// </summary>
		private static bool HasContours(Hashtable contours)
		{
			return contours.Contains("Face") && contours.Contains("Lips") &&
				contours.Contains("LeftEye") && contours.Contains("RightEye");
		}

		public void RemoveLayer(Layer layer)
		{
			RemoveLayer(layer, false);
		}

		/// <summary>
		/// Removes a layer; with warn set, removing the photo asks the user first.
		/// </summary>
		public void RemoveLayer(Layer layer, bool warn)
		{
			if (warn && layer == m_baseLayer &&
				MessageShower.ShowWarningYesNo1(XmlNodes.RemoveLayerWarning) != DialogResult.Yes)
				return;
			m_items.Remove(layer);
		}

		public void RemoveLayers()
		{
			RemoveItems(typeof(Layer));
		}

		/// <summary>
		/// Removes the photo (the base layer) and its contours.
		/// </summary>
		public void RemoveBaseLayer()
		{
			Layer layer = m_baseLayer;
			if (layer == null)
				return;
			layer.IsMainLayer = false;
			m_baseLayer = null;
			m_items.Remove(layer);
			m_workAreaInfo.Contours.Clear();
			ResetMarks();
			RemoveItems(typeof(Outline));
			Invalidate();
		}

		/// <summary>
		/// Removes every item of the given type (typeof(IWAObject) removes all).
		/// </summary>
		public void RemoveItems(Type type)
		{
			ArrayList list = new ArrayList();
			foreach (IWAObject obj in m_items)
			{
				if (type.IsInstanceOfType(obj))
					list.Add(obj);
			}
			foreach (IWAObject obj in list)
				m_items.Remove(obj);
		}

		/// <summary>
		/// Removes the active layers (the Delete key).
		/// </summary>
		public void DeleteKey()
		{
			foreach (IWAObject obj in ActiveObjects)
			{
				if (obj is Layer)
					RemoveLayer((Layer)obj, true);
			}
		}

		/// <summary>
		/// Called by Items when an object was added.
		/// </summary>
		internal void OnItemAdded(IWAObject obj)
		{
			if (obj is Layer)
			{
				Raise(LayerAdded);
				SetModifiedFlag(true);
			}
			Invalidate();
		}

		/// <summary>
		/// Called by Items when an object was removed.
		/// </summary>
		internal void OnItemRemoved(IWAObject obj)
		{
			m_capturedItems.Remove(obj);
			if (obj == m_baseLayer)
				RemoveBaseLayer();
			if (obj == m_activeLayer)
				m_activeLayer = null;
			if (ObjectRemoved != null)
				ObjectRemoved(this, new WAObjectEventArgs(obj));
			if (obj is Layer)
			{
				Raise(LayerRemoved);
				if (obj.Active)
					RaiseActiveLayerChanged(true);
				SetModifiedFlag(true);
			}
			Invalidate();
		}
		#endregion

		#region Z-order
		/// <summary>
		/// Puts the object on top of all others.
		/// </summary>
		public void BringToFront(IWAObject obj)
		{
			m_items.Move(obj, m_items.Count - 1);
			OnOrderChanged();
		}

		public void BringToFront(Layer layer)
		{
			BringToFront((IWAObject)layer);
		}

		/// <summary>
		/// Puts the object behind all others.
		/// </summary>
		public void SendToBack(IWAObject obj)
		{
			m_items.Move(obj, 0);
			OnOrderChanged();
		}

		public void SendToBack(Layer layer)
		{
			SendToBack((IWAObject)layer);
		}

		public void BringToFrontOnePosition(Layer layer)
		{
			m_items.Move(layer, m_items.IndexOf(layer) + 1);
			OnOrderChanged();
		}

		public void SendToBackOnePosition(Layer layer)
		{
			m_items.Move(layer, m_items.IndexOf(layer) - 1);
			OnOrderChanged();
		}

		private void OnOrderChanged()
		{
			SetModifiedFlag(true);
			Invalidate();
		}
		#endregion

		#region Selection
		/// <summary>
		/// Makes the layer the only active item.
		/// </summary>
		public void SetActivLayerFromObj(Layer layer)
		{
			MakeOnlyActive(layer);
		}

		private void DeactivateAll()
		{
			MakeOnlyActive(null);
		}

		/// <summary>
		/// Deactivates every item but the layer (null: all) and activates it, reporting the
		/// change once.
		/// </summary>
		private void MakeOnlyActive(Layer layer)
		{
			m_nActivitySuspended++;
			foreach (IWAObject obj in ActiveObjects)
			{
				if (obj != layer)
					obj.Active = false;
			}
			if (layer != null)
				layer.Active = true;
			m_nActivitySuspended--;
			m_activeLayer = layer;
			m_capturedItems.Clear();
			RaiseActiveLayerChanged(false);
			Invalidate();
		}

		/// <summary>
		/// Makes every visible layer active and captured (Ctrl+A).
		/// </summary>
		public void SelectAllItems()
		{
			m_nActivitySuspended++;
			m_capturedItems.Clear();
			foreach (IWAObject obj in m_items)
			{
				if (obj is Layer && obj.Visible)
				{
					obj.Active = true;
					m_capturedItems.Add(obj);
				}
			}
			m_nActivitySuspended--;
			RaiseActiveLayerChanged(false);
			Invalidate();
		}

		/// <summary>
		/// The items taken together by a rubber-band selection or by SelectAllItems.
		/// </summary>
		public IList CapturedItems
		{
			get { return m_capturedItems; }
		}

		public IList CapturedLayers
		{
			get { return m_capturedItems; }
		}

		public bool HasCapturedItems
		{
			get { return m_capturedItems.Count > 0; }
		}

		public bool HasCapturedLayers
		{
			get { return m_capturedItems.Count > 0; }
		}

		public void ResetCapturedLayers()
		{
			m_capturedItems.Clear();
			Invalidate();
		}

		/// <summary>
		/// True while a rubber-band selection is being dragged.
		/// </summary>
		public bool MultiSelectStarted
		{
			get { return m_dragMode == DRAG_BAND; }
		}

		/// <summary>
		/// While true (a painting tool is on), clicks and drags do not select or move items.
		/// </summary>
		public bool LockItems
		{
			get { return m_bLockItems; }
			set
			{
				m_bLockItems = value;
				m_dragMode = DRAG_NONE;
				Invalidate();
			}
		}

		public bool LockLayers
		{
			get { return LockItems; }
			set { LockItems = value; }
		}

		/// <summary>
		/// Whether the colour pick spots (dropper) are on.
		/// </summary>
		public bool IsEnableHotSpots
		{
			get { return m_bHotSpots; }
			set { m_bHotSpots = value; }
		}

		/// <summary>
		/// The topmost visible layer that is opaque at the client point, or null.
		/// </summary>
		public Layer LayerFromPoint(Point pt)
		{
			for (int i = m_items.Count - 1; i >= 0; i--)
			{
				Layer layer = m_items[i] as Layer;
				if (layer != null && layer.HitTest(pt))
					return layer;
			}
			return null;
		}

		/// <summary>
		/// True when a layer made from the part of that name (without extension) is on the work
		/// area.
		/// </summary>
		public bool CheckLayerAsFavourite(string fileName)
		{
			foreach (IWAObject obj in m_items)
			{
				Layer layer = obj as Layer;
				if (layer != null && string.Compare(Path.GetFileNameWithoutExtension(layer.LayerInfo.FileName), fileName, true) == 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The bounds of the visible layers (only the active ones with selectedOnly), in
		/// work-area coordinates.
		/// </summary>
		public RectangleF ItemsBound(bool selectedOnly)
		{
			RectangleF bound = RectangleF.Empty;
			foreach (IWAObject obj in m_items)
			{
				if (!(obj is Layer) || !obj.Visible || (selectedOnly && !obj.Active))
					continue;
				bound = bound.IsEmpty ? obj.DisplayRectangle : RectangleF.Union(bound, obj.DisplayRectangle);
			}
			return bound;
		}

		/// <summary>
		/// The whole-pixel bounds of all visible layers, in work-area coordinates.
		/// </summary>
		public Rectangle DrawBoundaries
		{
			get { return Outer(ItemsBound(false)); }
		}

		private static Rectangle Outer(RectangleF r)
		{
			return Rectangle.FromLTRB((int)Math.Floor(r.Left), (int)Math.Floor(r.Top), (int)Math.Ceiling(r.Right), (int)Math.Ceiling(r.Bottom));
		}

		/// <summary>
		/// Tells that the active layers were changed in place (cropped, rotated): each is
		/// reported as moved; redraw repaints the area.
		/// </summary>
		public void SelectedBoundChanged(bool redraw)
		{
			foreach (IWAObject obj in ActiveObjects)
			{
				if (obj is Layer)
					OnObjectDisplayRectChanged(new ObjectDisplayRectChangedEventArgs(obj, PointF.Empty, obj.Size, obj.Size));
			}
			if (redraw)
				Invalidate();
		}
		#endregion

		#region Crop box
		public bool IsCroping
		{
			get { return m_bCroping; }
			set { m_bCroping = value; }
		}

		/// <summary>
		/// Shows (select true) or hides the crop box; shown, it covers the photo unless it already
		/// lies on it.
		/// </summary>
		public void SelectedCropBox(bool select)
		{
			m_cpopBoxIsVisible = select;
			if (select && m_baseLayer != null && (m_cropBox.IsEmpty || !m_baseLayer.DisplayRectangle.Contains(m_cropBox)))
				m_cropBox = m_baseLayer.DisplayRectangle;
			Invalidate();
		}

		/// <summary>
		/// The part of the photo inside the crop box, in pixels of its paint image.
		/// </summary>
		public Rectangle GetCropSize()
		{
			if (m_baseLayer == null || m_baseLayer.PaintImage == null)
				return Rectangle.Empty;
			RectangleF photo = m_baseLayer.DisplayRectangle;
			RectangleF crop = m_cropBox.IsEmpty ? photo : RectangleF.Intersect(m_cropBox, photo);
			float sx = m_baseLayer.PaintImage.Width / photo.Width;
			float sy = m_baseLayer.PaintImage.Height / photo.Height;
			return Rectangle.Round(new RectangleF((crop.X - photo.X) * sx, (crop.Y - photo.Y) * sy, crop.Width * sx, crop.Height * sy));
		}
		#endregion

		#region Eye and lip marks
		/// <summary>
		/// The eye and lip level marks in screen coordinates. Until the user moves them they are
		/// the eye centres and the lip corners of the face contours.
		/// </summary>
		public PointF LeftLevelEye
		{
			get { return ToScreen(Mark(0)); }
		}

		public PointF RightLevelEye
		{
			get { return ToScreen(Mark(1)); }
		}

		public PointF LeftLevelLips
		{
			get { return ToScreen(Mark(2)); }
		}

		public PointF RightLevelLips
		{
			get { return ToScreen(Mark(3)); }
		}

		public bool EyesPositionChanged
		{
			get { return m_bEyesChanged; }
		}

		public bool LipsPositionChanged
		{
			get { return m_bLipsChanged; }
		}

		/// <summary>
		/// Sets the eye marks from screen points.
		/// </summary>
		public void ModifyEyesPosition(PointF left, PointF right)
		{
			m_marks[0] = FromScreen(left);
			m_marks[1] = FromScreen(right);
			m_bEyesChanged = true;
			Raise(BindContextChanged);
		}

		/// <summary>
		/// Sets the lip marks from screen points.
		/// </summary>
		public void ModifyLipsPosition(PointF left, PointF right)
		{
			m_marks[2] = FromScreen(left);
			m_marks[3] = FromScreen(right);
			m_bLipsChanged = true;
			Raise(BindContextChanged);
		}

		private void ResetMarks()
		{
			m_marks = new PointF[4];
			m_bEyesChanged = false;
			m_bLipsChanged = false;
		}

		/// <summary>
		/// A mark in work-area coordinates (0, 1 the eyes, 2, 3 the lip corners), or an empty
		/// point when neither the user nor the contours give one.
		/// </summary>
		private PointF Mark(int index)
		{
			if (!m_marks[index].IsEmpty)
				return m_marks[index];
			string name = index == 0 ? "LeftEye" : (index == 1 ? "RightEye" : "Lips");
			PointF[] pts = m_workAreaInfo.Contours[name] as PointF[];
			if (pts == null)
				return PointF.Empty;
			RectangleF r = DrawHelper.GetPointsBound(pts, 0.35f);
			float y = r.Top + r.Height / 2;
			if (index < 2)
				return new PointF(r.Left + r.Width / 2, y);
			return new PointF(index == 2 ? r.Left : r.Right, y);
		}
		#endregion

		#region Face
		/// <summary>
		/// True when the face contours are set.
		/// </summary>
		public bool ContoursAligned
		{
			get
			{
				foreach (string name in FaceContours)
				{
					if (!m_workAreaInfo.Contours.Contains(name))
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Finds the face contours of the photo. There is no face recognition here: the stand-in
		/// places the contour template on the photo for the user to correct. The mark-face page
		/// runs it again from its Recognize button.
		/// </summary>
		public void ParseFace()
		{
			Raise(FaceParsing);
			PlaceContourTemplate();
			Raise(FaceParsingEnd);
		}

		/// <summary>
		/// Puts a face of average proportions on the photo: a face box 0.7 of the photo high
		/// (at most 0.5 of it wide) from 0.15 below its top, with the eyes, eyelids and lips at
		/// fixed places in that box.
		/// </summary>
		private void PlaceContourTemplate()
		{
			RectangleF photo = m_baseLayer.DisplayRectangle;
			float height = photo.Height * 0.7f;
			float width = Math.Min(photo.Width * 0.5f, height * 0.72f);
			RectangleF face = new RectangleF(photo.X + (photo.Width - width) / 2, photo.Y + photo.Height * 0.15f, width, height);
			Hashtable contours = m_workAreaInfo.Contours;
			contours["Face"] = Ellipse(face, 0.5f, 0.5f, 0.5f, 0.5f, 16);
			contours["Lips"] = Ellipse(face, 0.5f, 0.77f, 0.15f, 0.055f, 10);
			contours["LeftEye"] = Ellipse(face, 0.3f, 0.42f, 0.1f, 0.035f, 8);
			contours["RightEye"] = Ellipse(face, 0.7f, 0.42f, 0.1f, 0.035f, 8);
			contours["LeftEyelid"] = Ellipse(face, 0.3f, 0.39f, 0.13f, 0.075f, 8);
			contours["RightEyelid"] = Ellipse(face, 0.7f, 0.39f, 0.13f, 0.075f, 8);
			SetModifiedFlag(true);
		}

		/// <summary>
		/// count points on an ellipse given in parts of the box (centre cx, cy, radii rx, ry).
		/// </summary>
		private static PointF[] Ellipse(RectangleF box, float cx, float cy, float rx, float ry, int count)
		{
			PointF[] pts = new PointF[count];
			for (int i = 0; i < count; i++)
			{
				double angle = 2 * Math.PI * i / count;
				pts[i] = new PointF(box.X + box.Width * (cx + rx * (float)Math.Cos(angle)),
					box.Y + box.Height * (cy + ry * (float)Math.Sin(angle)));
			}
			return pts;
		}

		/// <summary>
		/// Shows the face contours as outlines the user can drag (RemoveItems(typeof(Outline))
		/// hides them again).
		/// </summary>
		public void ShowContours()
		{
			RemoveItems(typeof(Outline));
			foreach (string name in FaceContours)
			{
				PointF[] pts = m_workAreaInfo.Contours[name] as PointF[];
				if (pts != null)
					m_items.Add(new Outline(this, pts, name));
			}
		}
		#endregion

		#region Undo and redo
		public bool UndoRedoEnabled
		{
			get { return m_bUndoRedoEnabled; }
			set { m_bUndoRedoEnabled = value; }
		}

		/// <summary>
		/// True when an active item can undo.
		/// </summary>
		public bool CanUndo
		{
			get
			{
				foreach (IWAObject obj in ActiveObjects)
				{
					if (obj.CanUndo)
						return true;
				}
				return false;
			}
		}

		public bool CanRedo
		{
			get
			{
				foreach (IWAObject obj in ActiveObjects)
				{
					if (obj.CanRedo)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Keeps the state of every active item before a change.
		/// </summary>
		public void AddUndo()
		{
			foreach (IWAObject obj in ActiveObjects)
				obj.AddUndo();
		}

		/// <summary>
		/// Takes the active items one step back.
		/// </summary>
		public void Undo()
		{
			foreach (IWAObject obj in ActiveObjects)
			{
				if (obj.CanUndo)
					obj.Undo();
			}
			Raise(UndoRedo);
			OnAddUndoEvent(EventArgs.Empty);
			Invalidate();
		}

		public void Redo()
		{
			foreach (IWAObject obj in ActiveObjects)
			{
				if (obj.CanRedo)
					obj.Redo();
			}
			Raise(UndoRedo);
			OnAddUndoEvent(EventArgs.Empty);
			Invalidate();
		}

		public void OnAddUndoEvent(EventArgs args)
		{
			if (AddUndoEvent != null)
				AddUndoEvent(this, args);
		}

		public void SetModifiedFlag(bool modified)
		{
			m_bModified = modified;
		}

		public bool IsModified
		{
			get { return m_bModified; }
		}
		#endregion

		#region Zoom, coordinates and scrolling
		public double Zoom
		{
			get { return m_workAreaInfo.Zoom; }
			set
			{
				if (m_workAreaInfo.Zoom != value)
				{
					m_workAreaInfo.Zoom = value;
					RaiseAlignScrolls();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// The screen x of the work-area origin.
		/// </summary>
		public int XOffsetWCenter
		{
			get { return m_workAreaInfo.XOffset + ClientSize.Width / 2; }
		}

		public int YOffsetWCenter
		{
			get { return m_workAreaInfo.YOffset + ClientSize.Height / 2; }
		}

		/// <summary>
		/// Sets the horizontal (or vertical) offset of the view from the centre.
		/// </summary>
		public void Scroll(bool vertical, int offset)
		{
			if (vertical)
				m_workAreaInfo.YOffset = offset;
			else
				m_workAreaInfo.XOffset = offset;
			if (ScrollEvent != null)
				ScrollEvent(this, EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Moves the view so the layers sit in the middle of the control.
		/// </summary>
		public void CenterItems()
		{
			RectangleF bound = ItemsBound(false);
			m_workAreaInfo.XOffset = -(int)Math.Round((bound.Left + bound.Width / 2) * Zoom);
			m_workAreaInfo.YOffset = -(int)Math.Round((bound.Top + bound.Height / 2) * Zoom);
			RaiseAlignScrolls();
			Invalidate();
		}

		/// <summary>
		/// The rectangle the layer's picture takes when fitted into the visible area (its
		/// proportions kept, unless stretch), in work-area coordinates.
		/// </summary>
		public RectangleF StrechImage(Layer layer, bool stretch)
		{
			RectangleF view = FromScreen((RectangleF)ClientRectangle);
			Image img = layer.PaintImage;
			if (stretch || img == null)
				return view;
			float scale = Math.Min(view.Width / img.Width, view.Height / img.Height);
			SizeF size = new SizeF(img.Width * scale, img.Height * scale);
			return new RectangleF(view.X + (view.Width - size.Width) / 2, view.Y + (view.Height - size.Height) / 2, size.Width, size.Height);
		}

		public PointF ToScreen(PointF pt)
		{
			float zoom = (float)Zoom;
			return new PointF(pt.X * zoom + XOffsetWCenter, pt.Y * zoom + YOffsetWCenter);
		}

		public PointF FromScreen(PointF pt)
		{
			float zoom = (float)Zoom;
			return new PointF((pt.X - XOffsetWCenter) / zoom, (pt.Y - YOffsetWCenter) / zoom);
		}

		public Point ToScreen(Point pt)
		{
			return Point.Round(ToScreen((PointF)pt));
		}

		public Point FromScreen(Point pt)
		{
			return Point.Round(FromScreen((PointF)pt));
		}

		public SizeF ToScreen(SizeF sz)
		{
			return new SizeF(sz.Width * (float)Zoom, sz.Height * (float)Zoom);
		}

		public SizeF FromScreen(SizeF sz)
		{
			return new SizeF(sz.Width / (float)Zoom, sz.Height / (float)Zoom);
		}

		public Size ToScreen(Size sz)
		{
			return Size.Round(ToScreen((SizeF)sz));
		}

		public Size FromScreen(Size sz)
		{
			return Size.Round(FromScreen((SizeF)sz));
		}

		public RectangleF ToScreen(RectangleF rect)
		{
			return new RectangleF(ToScreen(rect.Location), ToScreen(rect.Size));
		}

		public RectangleF FromScreen(RectangleF rect)
		{
			return new RectangleF(FromScreen(rect.Location), FromScreen(rect.Size));
		}

		public Rectangle ToScreen(Rectangle rect)
		{
			return Rectangle.Round(ToScreen((RectangleF)rect));
		}

		public Rectangle FromScreen(Rectangle rect)
		{
			return Rectangle.Round(FromScreen((RectangleF)rect));
		}

		/// <summary>
		/// A rectangle of the layers' space shown on the work area's screen.
		/// </summary>
		public RectangleF WorkAreaToLayer(RectangleF rect)
		{
			return ToScreen(rect);
		}
		#endregion

		#region Project
		public WorkAreaInfo WorkAreaInfo
		{
			get { return m_workAreaInfo; }
		}

		public string ProjectFileName
		{
			get { return m_workAreaInfo.m_strFileName; }
			set { m_workAreaInfo.m_strFileName = value; }
		}

		/// <summary>
		/// Set once a photo is in (imported or loaded); a project is saved only then.
		/// </summary>
		public bool IsLoading
		{
			get { return m_bLoading; }
			set { m_bLoading = value; }
		}

		public Hashtable UserProfile
		{
			get { return m_workAreaInfo.UserProfile; }
		}

		/// <summary>
		/// True once the profile is complete: its last page (the colour type) is filled in.
		/// </summary>
		public bool HasUserProfile
		{
			get { return m_workAreaInfo.UserProfile.Contains(UserParameter.Color_type); }
		}

		public void UpdateWorkAreaInfo()
		{
			UpdateWorkAreaInfo(true);
		}

		/// <summary>
		/// Copies the layers (their LayerInfo), the background colour and picture into the
		/// WorkAreaInfo, and with preview a flat picture of the work area.
		/// </summary>
		public void UpdateWorkAreaInfo(bool preview)
		{
			ArrayList infos = new ArrayList();
			foreach (IWAObject obj in m_items)
			{
				if (obj is Layer)
					infos.Add(((Layer)obj).LayerInfo.Clone());
			}
			m_workAreaInfo.LayInfos = infos;
			m_workAreaInfo.RgbBackground = BackColor;
			m_workAreaInfo.BackgroundImage = m_backImage;
			if (preview)
				m_workAreaInfo.PreviewImage = CreateFlatImage();
		}

		/// <summary>
		/// Replaces everything on the work area by a stored state (a snapshot or a project); its
		/// snapshots are taken over only with withSnapshots. Contours shown (on the marking page)
		/// are shown again, as the state stores them.
		/// </summary>
		public void LoadFromWorkAreaInfo(WorkAreaInfo info, bool withSnapshots)
		{
			bool contoursShown = false;
			foreach (IWAObject obj in m_items)
				contoursShown |= obj is Outline;
			RemoveItems(typeof(IWAObject));
			ArrayList snapShots = m_workAreaInfo.SnapShots;
			m_workAreaInfo.Load(info);
			if (!withSnapshots)
				m_workAreaInfo.SnapShots = snapShots;
			BackColor = info.RgbBackground;
			m_backImage = info.BackgroundImage;
			ResetMarks();
			foreach (LayerInfo li in info.LayInfos)
			{
				Layer layer = Layer.FromLayerInfo(this, (LayerInfo)li.Clone());
				if (m_baseLayer == null && layer.PartInfo.IsUndefined())
				{
					layer.IsMainLayer = true;
					m_baseLayer = layer;
				}
				m_items.Add(layer);
			}
			if (contoursShown)
				ShowContours();
			m_activeLayer = null;
			RaiseAlignScrolls();
			if (m_baseLayer != null)
				Raise(BaseLayerReplaced);
			RaiseActiveLayerChanged(false);
			Invalidate();
		}

		/// <summary>
		/// Opens a project file (.hpr), current or old format.
		/// </summary>
		public bool LoadProject(string fileName)
		{
			if (!File.Exists(fileName))
				return false;
			VersionInfo version;
			using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
			{
				version = ProjectPreviewInfo.GetVersionInfo(stream, false);
			}
			WorkAreaInfo info = new WorkAreaInfo();
			bool loaded = false;
			if (version == VersionInfo.NewVersion)
				loaded = info.LoadProject102(fileName);
			else if (version == VersionInfo.OldVersion)
				loaded = info.LoadProject100(fileName);
			if (!loaded)
				return false;
			LoadFromWorkAreaInfo(info, true);
			m_workAreaInfo.m_strFileName = fileName;
			m_bLoading = true;
			m_bModified = false;
			Raise(ProjectLoaded);
			return true;
		}

		/// <summary>
		/// Saves the project; its snapshots (which the host puts into the WorkAreaInfo on
		/// BeginSerialize) only with withSnapshots.
		/// </summary>
		public bool SaveProject(string fileName, bool withSnapshots)
		{
			Raise(BeginSerialize);
			UpdateWorkAreaInfo(true);
			m_workAreaInfo.m_strFileName = fileName;
			WorkAreaInfo info = withSnapshots ? m_workAreaInfo : (WorkAreaInfo)m_workAreaInfo.Clone(false);
			info.SerializeHook += new WorkAreaInfo.SerializeHookHandler(workAreaInfo_SerializeHook);
			bool saved = info.SaveProject102(fileName);
			info.SerializeHook -= new WorkAreaInfo.SerializeHookHandler(workAreaInfo_SerializeHook);
			if (saved)
				m_bModified = false;
			Raise(EndSerialize);
			return saved;
		}

		private void workAreaInfo_SerializeHook(object sender, SerializeProgressEventArgs args)
		{
			if (SerializeHook != null)
				SerializeHook(this, args);
		}

		/// <summary>
		/// Empties the work area for a new project.
		/// </summary>
		public void NewProject()
		{
			RemoveItems(typeof(IWAObject));
			m_workAreaInfo = new WorkAreaInfo();
			m_backImage = null;
			ResetMarks();
			m_cropBox = RectangleF.Empty;
			m_bCroping = false;
			m_bModified = false;
			m_bLoading = false;
			Raise(NewProjectCreated);
			RaiseAlignScrolls();
			Invalidate();
		}

		/// <summary>
		/// Shrinks the layer pictures (at most 800 pixels high), keeping their place and size.
		/// </summary>
		public void CompressImages()
		{
			foreach (IWAObject obj in m_items)
			{
				if (obj is Layer)
					((Layer)obj).Update();
			}
			Invalidate();
		}

		/// <summary>
		/// Puts on a hairstyle (the XML of a HairStyle): its parts replace the parts on the photo,
		/// with their colours, and its make-up replaces the photo's make-up.
		/// </summary>
		public void LoadHairStyle(Stream stream)
		{
			string xml = new StreamReader(stream, Encoding.Default).ReadToEnd();
			HairStyle style = (HairStyle)new XmlSerializer(typeof(HairStyle)).Deserialize(new StringReader(xml));
			foreach (Layer layer in Layers)
			{
				if (layer != m_baseLayer)
					m_items.Remove(layer);
			}
			string dataDir = Path.GetDirectoryName(Application.ExecutablePath) + "\\Data\\";
			// Parts not installed beside the program are in the data folder that the user once
			// pointed at, where HMFilePart.CatalogFromPart finds them too.
			if (!Directory.Exists(dataDir + "Parts") && HMHelper.DataLocationInReg != null)
				dataDir = HMHelper.DataLocationInReg + "\\Data\\";
			foreach (LayerInfo li in style.Layers)
			{
				string file = dataDir + "Parts\\" + li.FileName;
				if (!File.Exists(file))
					file = dataDir + li.FileName;
				if (!File.Exists(file))
					continue;
				AddLayer(file, true);
				Layer layer = ActiveLayer;
				layer.LayerInfo.ShiftRed = li.ShiftRed;
				layer.LayerInfo.ShiftGreen = li.ShiftGreen;
				layer.LayerInfo.ShiftBlue = li.ShiftBlue;
				layer.LayerInfo.Brightness = li.Brightness;
				layer.LayerInfo.Contrast = li.Contrast;
				layer.LayerInfo.Hue = li.Hue;
				layer.LayerInfo.Saturation = li.Saturation;
				layer.LayerInfo.Alpha = li.Alpha;
				if (li.Makeups.Contains(Makeup.ElementType.Colorizer))
					layer.ColorizedColor = ColorTranslator.FromWin32(Convert.ToInt32(li.Makeups.GetRange(Makeup.ElementType.Colorizer)[0]["Color"]));
				layer.Update();
			}
			if (m_baseLayer != null)
				m_baseLayer.LayerInfo.Makeups = style.Makeups;
			m_workAreaInfo.HairStyle = xml;
			SetModifiedFlag(true);
			Raise(HarStyleLoading);
			Raise(HarStyleLoaded);
			Invalidate();
		}
		#endregion

		#region Pictures
		/// <summary>
		/// All visible layers drawn into one picture the size of their bounds, or null when
		/// there is none.
		/// </summary>
		public Image CreateFlatImage()
		{
			return CreateFlatImage(false);
		}

		public Image CreateFlatImageFromSelectedItems()
		{
			return CreateFlatImage(true);
		}

		public Image CreateFlatImageFromSelectedLayers()
		{
			return CreateFlatImage(true);
		}

		private Image CreateFlatImage(bool selectedOnly)
		{
			Rectangle bound = Outer(ItemsBound(selectedOnly));
			if (bound.Width <= 0 || bound.Height <= 0)
				return null;
			Bitmap bmp = new Bitmap(bound.Width, bound.Height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				foreach (IWAObject obj in m_items)
				{
					if (obj is Layer && obj.Visible && (!selectedOnly || obj.Active))
						((Layer)obj).PaintPreview(g, bound);
				}
			}
			return bmp;
		}

		/// <summary>
		/// A picture shown in the middle of the empty work area.
		/// </summary>
		public Image SplashScreen
		{
			get { return m_splashScreen; }
			set
			{
				m_splashScreen = value;
				Invalidate();
			}
		}

		/// <summary>
		/// A background picture shown behind the layers, centred on them.
		/// </summary>
		public Image BackImage
		{
			get { return m_backImage; }
			set
			{
				m_backImage = value;
				Invalidate();
			}
		}

		public Localizer Localizer
		{
			get { return m_localizer != null ? m_localizer : Localizer.Instance; }
		}

		public void Localize(Localizer localizer)
		{
			m_localizer = localizer;
			Invalidate();
		}
		#endregion

		#region Notifications from the items
		public void OnObjectDisplayRectChanged(ObjectDisplayRectChangedEventArgs args)
		{
			if (ObjectDisplayRectChanged != null)
				ObjectDisplayRectChanged(this, args);
			if (args.Object is Layer && LayerDisplayRectChanged != null)
				LayerDisplayRectChanged(this, new LayerDisplayRectChangedEventArgs((Layer)args.Object, args.Displacement, args.OldSize, args.NewSize));
			SetModifiedFlag(true);
			Invalidate();
		}

		public void OnLayerResized(LayerEventArgs args)
		{
			if (LayerResized != null)
				LayerResized(this, args);
			Invalidate();
		}

		public void OnLayerInfoChanged(LayerEventArgs args)
		{
			if (LayerInfoChanged != null)
				LayerInfoChanged(this, args);
			Invalidate();
		}

		public void OnObjectActivityChanged(WAObjectEventArgs args)
		{
			if (args.WorkAreaObject.Active && args.WorkAreaObject is Layer)
				m_activeLayer = (Layer)args.WorkAreaObject;
			if (ObjectActivityChanged != null)
				ObjectActivityChanged(this, args);
			if (m_nActivitySuspended == 0)
				RaiseActiveLayerChanged(false);
			Invalidate();
		}

		public void OnObjectVisibilityChanged()
		{
			Invalidate();
		}

		/// <summary>
		/// Tells the colour combos of the groups page to reset (reset) or refresh (update).
		/// </summary>
		public void OnColorComboChanged(bool reset, bool update)
		{
			UpdateColor args = new UpdateColor();
			args.SetReset = reset;
			args.Update = update;
			if (ColorComboChanged != null)
				ColorComboChanged(this, args);
		}

		private void RaiseActiveLayerChanged(bool deleted)
		{
			OnDeleteActiveLayer args = new OnDeleteActiveLayer();
			args.Reason = deleted;
			if (ActiveLayerChanged != null)
				ActiveLayerChanged(this, args);
		}

		private void RaiseAlignScrolls()
		{
			if (AlignScrolls != null)
				AlignScrolls(this, EventArgs.Empty);
		}

		private void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
		#endregion

		#region Painting
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;
			if (!HasObjects && m_splashScreen != null)
				g.DrawImage(m_splashScreen, (Width - m_splashScreen.Width) / 2, (Height - m_splashScreen.Height) / 2, m_splashScreen.Width, m_splashScreen.Height);
			if (m_backImage != null && HasLayers)
			{
				RectangleF bound = ToScreen(ItemsBound(false));
				g.DrawImage(m_backImage, bound.Left + (bound.Width - m_backImage.Width) / 2, bound.Top + (bound.Height - m_backImage.Height) / 2, m_backImage.Width, m_backImage.Height);
			}
			IWAObject[] items = new IWAObject[m_items.Count];
			((ICollection)m_items).CopyTo(items, 0);
			foreach (IWAObject obj in items)
			{
				if (obj.Visible)
					obj.PaintSelf(pe);
			}
			IWAObject[] active = ActiveObjects;
			if (!m_bLockItems && active.Length == 1 && active[0] is Layer)
				DrawFrame(g, ToScreen(active[0].DisplayRectangle), true);
			if (m_dragMode == DRAG_BAND)
				DrawFrame(g, BandRectangle(), false);
			if (m_cpopBoxIsVisible)
				DrawFrame(g, ToScreen(m_cropBox), true);
			base.OnPaint(pe);
		}

		/// <summary>
		/// A dashed frame, with grips on its corners when grips is set.
		/// </summary>
		private void DrawFrame(Graphics g, RectangleF rect, bool grips)
		{
			using (Pen pen = new Pen(Color.Black))
			{
				g.DrawRectangle(Pens.White, rect.X, rect.Y, rect.Width, rect.Height);
				pen.DashStyle = DashStyle.Dash;
				g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
			}
			if (!grips)
				return;
			for (int corner = 0; corner < 4; corner++)
			{
				PointF pt = Corner(rect, corner);
				RectangleF grip = new RectangleF(pt.X - GRIP_SIZE / 2, pt.Y - GRIP_SIZE / 2, GRIP_SIZE, GRIP_SIZE);
				g.FillRectangle(Brushes.White, grip);
				g.DrawRectangle(Pens.Black, grip.X, grip.Y, grip.Width, grip.Height);
			}
		}

		/// <summary>
		/// Corner 0 top left, 1 top right, 2 bottom right, 3 bottom left.
		/// </summary>
		private static PointF Corner(RectangleF rect, int corner)
		{
			return new PointF(corner == 1 || corner == 2 ? rect.Right : rect.Left, corner >= 2 ? rect.Bottom : rect.Top);
		}

		private Rectangle BandRectangle()
		{
			return Rectangle.FromLTRB(Math.Min(m_dragStart.X, m_lastPoint.X), Math.Min(m_dragStart.Y, m_lastPoint.Y),
				Math.Max(m_dragStart.X, m_lastPoint.X), Math.Max(m_dragStart.Y, m_lastPoint.Y));
		}
		#endregion

		#region Mouse and keyboard
		/// <summary>
		/// A left press grabs, in this order: the crop box, a contour point, a corner grip of the
		/// active layer, a layer (Ctrl adds it to or takes it from the selection); on empty space
		/// it starts a rubber band. Nothing of this while the items are locked.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			if (!m_bLockItems && e.Button == MouseButtons.Left)
				StartDrag(e.Location);
			base.OnMouseDown(e);
		}

		private void StartDrag(Point pt)
		{
			m_dragStart = m_lastPoint = pt;
			m_bUndoAdded = false;
			m_dragMode = DRAG_NONE;
			if (m_cpopBoxIsVisible && (m_cropEdges = CropEdgesAt(pt)) != 0)
			{
				m_dragMode = DRAG_CROP;
				return;
			}
			for (int i = m_items.Count - 1; i >= 0; i--)
			{
				Outline outline = m_items[i] as Outline;
				if (outline != null && outline.Visible && (m_dragIndex = outline.PointAt(pt)) >= 0)
				{
					m_dragOutline = outline;
					if (!outline.Active)
						DeactivateAll();
					outline.Active = true;
					m_dragMode = DRAG_POINT;
					return;
				}
			}
			Layer active = ActiveObjects.Length == 1 ? ActiveObjects[0] as Layer : null;
			if (active != null && (m_dragCorner = GripAt(ToScreen(active.DisplayRectangle), pt)) >= 0)
			{
				m_dragRect = active.DisplayRectangle;
				m_dragMode = DRAG_RESIZE;
				return;
			}
			Layer layer = LayerFromPoint(pt);
			bool ctrl = (Control.ModifierKeys & Keys.Control) == Keys.Control;
			if (layer != null)
			{
				if (ctrl)
					layer.Active = !layer.Active;
				else if (!layer.Active)
					SetActivLayerFromObj(layer);
				m_dragMode = DRAG_MOVE;
				return;
			}
			if (!ctrl)
				DeactivateAll();
			m_dragMode = DRAG_BAND;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_dragMode != DRAG_NONE && !m_bLockItems)
				Drag(e.Location);
			base.OnMouseMove(e);
		}

		private void Drag(Point pt)
		{
			SizeF delta = FromScreen(new SizeF(pt.X - m_lastPoint.X, pt.Y - m_lastPoint.Y));
			m_lastPoint = pt;
			switch (m_dragMode)
			{
				case DRAG_MOVE:
					AddUndoOnce();
					foreach (IWAObject obj in ActiveObjects)
						obj.Move(delta.Width, delta.Height);
					break;
				case DRAG_POINT:
					AddUndoOnce();
					m_dragOutline.MovePoint(m_dragIndex, FromScreen((PointF)pt));
					break;
				case DRAG_RESIZE:
					AddUndoOnce();
					ResizeLayer(ActiveLayer, FromScreen((PointF)pt));
					break;
				case DRAG_CROP:
					MoveCropEdges(delta);
					break;
			}
			Invalidate();
		}

		/// <summary>
		/// The first move of a drag keeps the state of what it moves for Undo.
		/// </summary>
		private void AddUndoOnce()
		{
			if (m_bUndoAdded)
				return;
			AddUndo();
			m_bUndoAdded = true;
		}

		/// <summary>
		/// Sizes the layer so the dragged corner follows the point, the opposite corner staying
		/// and the proportions kept.
		/// </summary>
		private void ResizeLayer(Layer layer, PointF pt)
		{
			if (layer == null || m_dragRect.Width <= 0 || m_dragRect.Height <= 0)
				return;
			PointF fixedPt = Corner(m_dragRect, (m_dragCorner + 2) % 4);
			float width = Math.Max(1f, Math.Abs(pt.X - fixedPt.X));
			float height = width * m_dragRect.Height / m_dragRect.Width;
			float left = m_dragCorner == 0 || m_dragCorner == 3 ? fixedPt.X - width : fixedPt.X;
			float top = m_dragCorner < 2 ? fixedPt.Y - height : fixedPt.Y;
			layer.Location = new PointF(left, top);
			layer.Size = new SizeF(width, height);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (m_dragMode == DRAG_BAND)
				EndBand();
			m_dragMode = DRAG_NONE;
			m_dragOutline = null;
			Invalidate();
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Selects and captures the visible layers the rubber band touches.
		/// </summary>
		private void EndBand()
		{
			RectangleF band = FromScreen((RectangleF)BandRectangle());
			m_dragMode = DRAG_NONE;
			m_nActivitySuspended++;
			m_capturedItems.Clear();
			foreach (IWAObject obj in m_items)
			{
				if (obj is Layer && obj.Visible && band.IntersectsWith(obj.DisplayRectangle))
				{
					obj.Active = true;
					m_capturedItems.Add(obj);
				}
			}
			m_nActivitySuspended--;
			RaiseActiveLayerChanged(false);
		}

		/// <summary>
		/// A double click asks the host to add the work area to the snapshots.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e)
		{
			if (!m_bLockItems && HasLayers && AddToSnapShotClick != null)
				AddToSnapShotClick(this, EventArgs.Empty);
			base.OnDoubleClick(e);
		}

		/// <summary>
		/// The grip (corner index) of a screen rectangle at the point, or -1.
		/// </summary>
		private static int GripAt(RectangleF rect, Point pt)
		{
			for (int corner = 0; corner < 4; corner++)
			{
				PointF c = Corner(rect, corner);
				if (Math.Abs(c.X - pt.X) <= GRIP_SIZE && Math.Abs(c.Y - pt.Y) <= GRIP_SIZE)
					return corner;
			}
			return -1;
		}

		/// <summary>
		/// The crop box edges near the point (1 left, 2 top, 4 right, 8 bottom), all four inside
		/// it (the box moves), none outside.
		/// </summary>
		private int CropEdgesAt(Point pt)
		{
			RectangleF box = ToScreen(m_cropBox);
			RectangleF outer = RectangleF.Inflate(box, GRIP_SIZE, GRIP_SIZE);
			if (!outer.Contains(pt))
				return 0;
			int edges = 0;
			if (Math.Abs(pt.X - box.Left) <= GRIP_SIZE)
				edges |= 1;
			if (Math.Abs(pt.Y - box.Top) <= GRIP_SIZE)
				edges |= 2;
			if (Math.Abs(pt.X - box.Right) <= GRIP_SIZE)
				edges |= 4;
			if (Math.Abs(pt.Y - box.Bottom) <= GRIP_SIZE)
				edges |= 8;
			return edges == 0 ? 15 : edges;
		}

		private void MoveCropEdges(SizeF delta)
		{
			float left = m_cropBox.Left + ((m_cropEdges & 1) != 0 ? delta.Width : 0);
			float top = m_cropBox.Top + ((m_cropEdges & 2) != 0 ? delta.Height : 0);
			float right = m_cropBox.Right + ((m_cropEdges & 4) != 0 ? delta.Width : 0);
			float bottom = m_cropBox.Bottom + ((m_cropEdges & 8) != 0 ? delta.Height : 0);
			if (right - left >= 1 && bottom - top >= 1)
				m_cropBox = RectangleF.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// The arrow keys nudge the active layers by a pixel while the work area has the focus.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			if (m.Msg != WM_KEYDOWN || m_bLockItems || !IsHandleCreated || m.HWnd != Handle)
				return false;
			Keys key = (Keys)m.WParam.ToInt32() & Keys.KeyCode;
			if (key != Keys.Left && key != Keys.Right && key != Keys.Up && key != Keys.Down)
				return false;
			foreach (IWAObject obj in ActiveObjects)
			{
				Layer layer = obj as Layer;
				if (layer == null)
					continue;
				if (key == Keys.Left)
					layer.MoveLeft(1, true);
				else if (key == Keys.Right)
					layer.MoveRight(1, true);
				else if (key == Keys.Up)
					layer.MoveUp(1, true);
				else
					layer.MoveDown(1, true);
			}
			return true;
		}
		#endregion
	}
}
