/*
 * Converts between text and integer image indices for a property editor, with "(none)" standing
 * for -1. It also offers the valid indices as standard values, read from an ImageList that sits on
 * the edited object's NormalImageList property or on its Parent's.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;

namespace Bradanor.PrivaVio.Gui
{
    internal class ExtImageIndexConverter : ImageIndexConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // "(none)", empty text and text that fails to parse all give -1, so "3" gives 3
                // and "abc" gives -1; input that isn't a string gives null.
                if (((string)value) != "(none)" && ((string)value) != "")
                {
                    try
                    {
                        return int.Parse((string)value);
                    }
                    catch
                    {
                        return -1;
                    }
                }
                return -1;
            }
            return null;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is int)
            {
                // Negative indices such as -1 are shown as "(none)", which ConvertFrom reads back
                // as -1.
                if (((int)value) >= 0)
                {
                    return ((int)value).ToString();
                }
                return "(none)";
            }
            return null;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList objects = new ArrayList();
            ImageList list = null;
            PropertyDescriptorCollection properties;
            PropertyDescriptor descriptor;
            object obj;
            PropertyDescriptorCollection baseProps;
            PropertyDescriptor baseDescriptor;

            if (context.Instance != null)
            {
                properties = TypeDescriptor.GetProperties(context.Instance);
                // The list is looked up on the instance first, then one level up through Parent;
                // if neither has NormalImageList, the collection stays empty.
                if ((descriptor = properties.Find("NormalImageList", false)) != null)
                {
                    list = (ImageList)descriptor.GetValue(context.Instance);
                }
                else if ((descriptor = properties.Find("Parent", false)) != null)
                {
                    obj = descriptor.GetValue(context.Instance);
                    baseProps = TypeDescriptor.GetProperties(obj);
                    baseDescriptor = baseProps.Find("NormalImageList", false);
                    if (baseDescriptor != null)
                    {
                        list = (ImageList)baseDescriptor.GetValue(obj);
                    }
                }

                if (list != null)
                {
                    for (int i = 0; i < list.Images.Count; i++)
                    {
                        objects.Add(i);
                    }
                    // -1 follows the valid indices, so a list of three images offers 0, 1, 2 and
                    // -1.
                    objects.Add(-1);
                }
            }
            return new TypeConverter.StandardValuesCollection(objects);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // Standard values are offered whenever an instance is being edited, even when no list
            // is found and the collection is empty.
            if (context.Instance != null)
            {
                return true;
            }
            return false;
        }
    }
}
