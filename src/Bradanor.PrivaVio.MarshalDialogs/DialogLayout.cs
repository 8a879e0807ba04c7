/*
 * Holds the type names of up to four UserControls to place on the left, right, top and bottom of a
 * dialog, and tells a property grid and designer how to handle it. Each name property is edited
 * through LayoutConverter, which offers user-control class names as suggestions.
 * DialogLyaoutConverter shows the object as an expandable node with fixed text. It also converts
 * an instance to an InstanceDescriptor for the four-string constructor, so designer serialization
 * can write code that rebuilds it. ExCommonDialog.BuildTemplate later reads the names and creates
 * the controls.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Bradanor.PrivaVio.MarshalDialogs
{
	/// <summary>
	/// Custom dialog layout class.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(DialogLyaoutConverter))]
	public class DialogLayout
	{
		/// <summary>
		/// Each field holds a type name that BuildTemplate looks up in the loaded assemblies; an
		/// empty or whitespace-only name means no control on that side.
		/// </summary>
		string m_strLeft  = "";
		string m_strRight = "";
		string m_strTop   = "";
		string m_strBottom= "";

		/// <summary>
		/// Initializes a new instance of the <see cref="DialogLayout"/> class.
		/// </summary>
		public DialogLayout()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DialogLayout"/> class.
		/// </summary>
		public DialogLayout(
			string leftCtrl, 
			string rightCtrl, 
			string topCtrl, 
			string bottomCtrl)
		{
			// The parameter order left, right, top, bottom matches the argument order the
			// converter puts into the InstanceDescriptor.
			m_strLeft   = leftCtrl;
			m_strRight  = rightCtrl;
			m_strTop    = topCtrl;
			m_strBottom = bottomCtrl;
		}

		/// <summary>
		/// Left layout control class name.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(LayoutConverter))]
		[Description("Defines UserControl which will be place at left layout control.")]
		public string LeftLayoutClassName
		{
			get { return m_strLeft; }
			set { m_strLeft = value; }
		}

		/// <summary>
		/// Right layout control class name.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(LayoutConverter))]
		[Description("Defines UserControl which will be place at right layout control.")]
		public string RightLayoutClassName
		{
			get { return m_strRight; }
			set { m_strRight = value; }
		}

		/// <summary>
		/// Top layout control class name.
		/// </summary>
		[DefaultValue("(none)")]
		[TypeConverter(typeof(LayoutConverter))]
		[Description("Defines UserControl which will be place on top layout control.")]
		public string TopLayoutClassName
		{
			get { return m_strTop; }
			set { m_strTop = value; }
		}

		/// <summary>
		/// Bottom layout control class name.
		/// </summary>
		[DefaultValue("")]
		[TypeConverter(typeof(LayoutConverter))]
		[Description("Defines UserControl which will be place on bottom layout control.")]
		public string BottomLayoutClassName
		{
			get { return m_strBottom; }
			set { m_strBottom = value; }
		}

	};

	/// <summary>
	/// Summary description for CustomDialogLayoutConverter.
	/// </summary>
	class DialogLyaoutConverter : ExpandableObjectConverter
	{
		public override PropertyDescriptorCollection GetProperties(
			ITypeDescriptorContext context, 
			object value, 
			System.Attribute[] attributes)
		{
			// Properties are read from the DialogLayout type, not from value. Sort puts names
			// found in the array first, in array order, and any remaining properties after them by
			// name.
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(DialogLayout), attributes);
			return pdc.Sort(new string[]{"LeftLayout", "RighLayout", "TopLayout", "BottomLayout"});
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			if ((destinationType == typeof(string)) && (value is DialogLayout) )
			{
				// Any DialogLayout shows this same fixed text in the grid, whatever names it
				// holds.
				return "Define layout here";
			}		

			if ((destinationType == typeof(InstanceDescriptor)) && (value is DialogLayout) ) 
			{
				Type type = typeof(DialogLayout);
				// Looks up the four-string constructor so the designer can emit new
				// DialogLayout(left, right, top, bottom) with the current property values.
				ConstructorInfo info = type.GetConstructor(new Type[]{typeof(string), typeof(string), typeof(string), typeof(string)});
				DialogLayout Layout = (DialogLayout)value;	
				if (info !=null) 
				{
					return new InstanceDescriptor(info, new object[]{
						Layout.LeftLayoutClassName, 
						Layout.RightLayoutClassName, 
						Layout.TopLayoutClassName, 
						Layout.BottomLayoutClassName});
				}
			} 

			// Covers the other cases, including a constructor that was not found.
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(InstanceDescriptor))
			{
				// Without this, designer serialization would not ask this converter for an
				// InstanceDescriptor.
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}		
	}
}
