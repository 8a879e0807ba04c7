/*
 * A transparent tab page control and its design-time helpers. When initialization ends, the page
 * asks its CustomTabControl parent to lay it out. It draws its text centered at the top, and keeps
 * a linked button object and an image index where -1 means none. TabPageImageIndexConverter gives
 * that index a "(none)" text form and lists the indices of the ImageList found on the page or its
 * parent. ImagesCollection owns images and disposes them on removal. ImagesCollectionEditor loads
 * new images from files, and the designer lets pages host child controls while hiding several
 * properties.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Bradanor.PrivaVio.IO;

namespace Bradanor.PrivaVio.Gui {
	[Serializable]
	[ToolboxItem(true)]
	[DefaultEvent("StateChanged")]
	[Designer(typeof(CustomTabPageDesigner))] 
	public class CustomTabPage : TransparentControl, ISupportInitialize {
		#region	Private members

		/// <summary>
		/// PageButton casts this object to SkinButton. Storing any other non-null type makes
		/// PageButton throw InvalidCastException.
		/// </summary>
		private object	tagButton;
		/// <summary>
		/// -1 means no image. It matches the DefaultValue attribute and the "(none)" text of
		/// TabPageImageIndexConverter.
		/// </summary>
		private int		m_ImageIndex = -1;

		#endregion

		public CustomTabPage() {
		}

		#region	ISupportInitialize interface members

		public void BeginInit() {
			this.SuspendLayout();
		}

		/// <summary>
		/// Must be paired with BeginInit, whose SuspendLayout is undone here. A non-null Parent is
		/// cast to CustomTabControl, so hosting the page in another control type throws at this
		/// point.
		/// </summary>
		public void EndInit() {
			if (Parent != null) {
				((CustomTabControl)Parent).DoLayout();
			}
			this.ResumeLayout();
			this.Cursor = HMCursors.DefaultCursor;
		}
		#endregion

		internal object	TagButton {
			get { return tagButton; }
			set { tagButton = value; }
		}

		public SkinButton PageButton {
			get { return ((SkinButton)tagButton); }
		}

		#region	Public members

		[DefaultValue(-1)]
		[Description("...")]
		[Category("Appearance")]
		[TypeConverter(typeof(TabPageImageIndexConverter))]
		[Editor(typeof(TabPageImageIndexEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public int					ImageIndex {
			get {
				return m_ImageIndex;
			}
			set {
				// The setter only stores the value; it does not invalidate, so changing the index
				// does not repaint the page by itself.
				if (m_ImageIndex != value) {
				  m_ImageIndex = value;
				}
			}
		}

		/// <summary>
		/// Anchored to all four sides by default, so the page stretches with its container.
		/// </summary>
		[DefaultValue(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)]
		public override AnchorStyles Anchor {
			get {
			  return base.Anchor;
			}
			set {
			  base.Anchor = value;
			}
		}

		#endregion

		#region	UserControl implementation

		private void InitializeComponent() {
			// 
			// CustomTabPage
			// 
			this.SuspendLayout();
			this.Name = "CustomTabPage";
			this.Size = new System.Drawing.Size(65, 75);
			this.ResumeLayout(false);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);

			// Draw text
			if (Text != null && Text.Trim() != string.Empty) {
				using (SolidBrush textBrush = new SolidBrush(ForeColor)) {
					using (StringFormat format = new StringFormat()) {
				  	format.Alignment = StringAlignment.Center;
				  	format.LineAlignment = StringAlignment.Near;
			  		e.Graphics.DrawString(Text, Font, textBrush, DisplayRectangle, format);
					}
				}
			}
		}

		/// <summary>
		/// ResumeLayout(false) lifts the suspension without forcing an immediate layout pass for
		/// the new child.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e) {
			SuspendLayout();
			base.OnControlAdded(e);
      ResumeLayout(false);
		}
		#endregion
	}

	/// <summary>
	/// Tells a designer serializer to recreate a page through its parameterless constructor.
	/// isComplete = false leaves the page's properties to be written as separate statements.
	/// </summary>
	internal class CustomTabPageConverter : TypeConverter {
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor)) {
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}	
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (destinationType == typeof(InstanceDescriptor) && value is CustomTabPage) {
				ConstructorInfo ctor = typeof(CustomTabPage).GetConstructor(new Type[0]);
				if (ctor != null) {
					return new InstanceDescriptor(ctor, null, false);
				}
			}
			return base.ConvertTo (context, culture, value, destinationType);
		}
	}

	#region ImagesCollection

	/// <summary>
	/// Remove and RemoveAt dispose the image they take out, and Add and Remove invalidate the
	/// owner. Clear removes from the front one item at a time, so each image goes through Remove.
	/// </summary>
	public class ImagesCollection : System.Collections.CollectionBase, IDisposable {
		private Control	owner;
		private Size	m_imgSize = Size.Empty;

		/// <summary>
		/// Initializes a new instance of the ImagesCollection class.
		/// </summary>
		/// <param name="owner"></param>
		public ImagesCollection (Control owner) {
			if (owner == null) {
				throw new ArgumentNullException("owner");
			}
			this.owner = owner;
		}

		public void Add (Image value) {
			if (value == null) {
				throw new ArgumentNullException("value");
			}
			List.Add(value);
			owner.Invalidate();
		}

		public void AddRange (Image [] images) {
			if (images == null) {
				throw new ArgumentNullException("controls");
			}
			for (int i = 0; i < images.Length; i++) {
				Add(images[i]);
			}
		}

		public void Clear () {
			while (Count > 0) {
				RemoveAt(0);
			}
		}

		public bool Contains (Image image) {
			if (image == null) {
				throw new ArgumentNullException("image");
			}
			return IndexOf(image) != -1;
		}

		public int IndexOf (Image image) {
			if (image == null) {
				throw new ArgumentNullException("image");
			}
			for (int i = 0; i < Count; i++) {
				if (this[i] == image) {
					return i;
				}
			}
			return -1;
		}

		public void Remove (Image value) {
			if (value == null) {
				throw new ArgumentNullException("value");
			}
			List.Remove(value);
			value.Dispose();
			owner.Invalidate();
		}
 
		/// <summary>
		/// Goes through Remove, so the image at index is disposed and the owner repainted.
		/// List.Remove drops the first matching entry.
		/// </summary>
		public void RemoveAt (int index) {
			Remove(this[index]);
		}

		/// <summary>
		/// The index is clamped to 0..Count, and the method returns quietly if the image is absent
		/// or already in place. With [a,b,c], Move(a,1) removes a to get [b,c] and inserts it at 1,
		/// giving [b,a,c]. MoveToBottom(a) passes 3, which exceeds the new Count of 2, so a is
		/// appended. Move does not invalidate the owner.
		/// </summary>
		public void Move (Image value, int index) {
			if (value == null) {
				throw new ArgumentNullException("value");
			}

			if (index < 0) {
				index = 0;
			} else if (index > Count) {
				index = Count;
			}
			if (!Contains(value) || IndexOf(value) == index) {
				return;
			}
			List.Remove(value);

			if (index > Count) {
				List.Add(value);
			} else {
				List.Insert(index, value);
			}
		}

		public void MoveToTop(Image value ) {
			Move(value, 0);
		}

		public void MoveToBottom(Image value) {
			Move(value, Count);
		}

		/// <summary>
		/// Uses an "as" cast, so any non-Image entry reads as null.
		/// </summary>
		public virtual Image this [int index] {
			get { return List[index] as Image; }
		}

		/// <summary>
		/// Only stored; nothing in this class applies it to the images.
		/// </summary>
		public Size ImageSize {
			get { return (m_imgSize); }
			set {	m_imgSize = value; }
		}

		#region	IDisposable members

		/// <summary>
		/// Empties the collection from the front, disposing each image as it goes.
		/// </summary>
		public void Dispose() {
			while (InnerList.Count > 0) {
				((IDisposable)InnerList[0]).Dispose();
				RemoveAt(0);
			}
		}
		#endregion
	}
	#endregion

	#region ImagesCollectionEditor class

	/// <summary>
	/// Items cannot be built from a type. Instead, an open-file dialog picks an image file;
	/// cancelling or any load failure yields null.
	/// </summary>
	internal class ImagesCollectionEditor : System.ComponentModel.Design.CollectionEditor {
		public ImagesCollectionEditor(Type type) : base(type) {
		}
		protected override object CreateInstance(Type itemType) {
			// An image can't be created from scratch, so a file dialog is used
			// to pick an existing image file instead
			try   {
				OpenFileDialog dlg = new OpenFileDialog();
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					return Image.FromFile(dlg.FileName);
				}
				return null;
			} catch {
				return null;
			}
		}
		protected override Type CreateCollectionItemType() {
			return typeof (Bitmap);
		}
		protected override bool CanSelectMultipleInstances() {
			return false;
		}
	}
	#endregion

	/// <summary>
	/// ParentControlDesigner lets the page accept child controls at design time.
	/// PreFilterProperties hides the listed properties from the property grid.
	/// </summary>
	internal class CustomTabPageDesigner : ParentControlDesigner {
		public CustomTabPageDesigner() {
		}

		protected override void PreFilterProperties(System.Collections.IDictionary properties) {
			base.PreFilterProperties(properties);
			properties.Remove("Tag");
			properties.Remove("BackColor");
			properties.Remove("Size");
			properties.Remove("Location");
			properties.Remove("BackgroundImage");
			properties.Remove("BorderStyle");
			properties.Remove("Cursor");
		}
	}

	#region TabPageEventArgs class

	public class TabPageEventArgs : EventArgs {

		private CustomTabPage tabPage;

		/// <summary>
		/// Leaves TabPage null.
		/// </summary>
		public TabPageEventArgs() {
			tabPage = null;
		}

		public TabPageEventArgs(CustomTabPage tabPage) {
			this.tabPage = tabPage;
		}

		public CustomTabPage TabPage {
			get { return tabPage; }
		}
	}
	#endregion

	#region TabPageImageIndexConverter

	internal class TabPageImageIndexConverter : ImageIndexConverter {

		/// <summary>
		/// "(none)" and the empty string map to -1, as does an unparseable string. "2" becomes 2,
		/// and any non-string value yields null.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
			if (value is string) {
				if ( (string) value == "(none)" || (string) value == "") {
				  return -1;
				} else {
				  try {
					  return int.Parse( (string) value);
				  }
				  catch {
					  return -1;
				  }
				}
			}
			return null;
		}

		/// <summary>
		/// Negative ints render as "(none)", so -1 round-trips through ConvertFrom.
		/// </summary>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if (value is int) {
				if ((int)value >= 0) {
				  return ( (int) value).ToString();
				}
				return "(none)";
			}
			return null;
		}

		/// <summary>
		/// Looks first for an ImageList property on the instance, then on the object held in its
		/// Parent property. An ImageList of 3 images yields 0, 1, 2, then -1. If no list is found,
		/// the collection is empty.
		/// </summary>
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			System.Collections.ArrayList objects = new System.Collections.ArrayList();
			ImageList imageList = null;

			if (context.Instance != null) {
				// first check, if the instance has the ImageList property
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(context.Instance);
				PropertyDescriptor prop = props.Find("ImageList", false);
				if (prop != null) {
				  imageList = (System.Windows.Forms.ImageList) prop.GetValue(context.Instance);
				}
				  // otherwise check is the parent object has the ImageList property
				  // this is for the unlikely( :-) :-)) ) case, this will ever be assigned
				  // to a class, that isn't a TabPage, but has a parent control, that has an ImageList property
				else if ((prop = props.Find("Parent", false)) != null) {
				object parent = prop.GetValue(context.Instance);
				PropertyDescriptorCollection parentProps = TypeDescriptor.GetProperties(parent);
				PropertyDescriptor imageListProp = parentProps.Find("ImageList", false);
				if (imageListProp != null) {
					imageList = (System.Windows.Forms.ImageList) imageListProp.GetValue(parent);
				}
			  }
			  if (imageList != null) {
				for (int i = 0; i < imageList.Images.Count; i++) {
				  objects.Add(i);
				}
				  objects.Add(-1);
			  }
			}

			return new StandardValuesCollection(objects);
		}

		/// <summary>
		/// Standard values are offered only when the context has an instance to look up an
		/// ImageList on.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			if (context.Instance != null) {
				return true;
			}
			return false;
		}
	}
	#endregion
}
