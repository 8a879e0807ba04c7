using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

namespace Bradanor.PrivaVio.IO
{
	internal sealed class VersioningBinder : SerializationBinder 
	{
		/// <summary>
		/// The framework types that part and project files hold besides this namespace's own
		/// types, primitives and enums: images, drawing values and the collections that keep them.
		/// </summary>
		private static readonly Type[] s_fileTypes = new Type[] {
			typeof(String), typeof(Decimal), typeof(DateTime), typeof(Hashtable), typeof(ArrayList), typeof(SortedList),
			typeof(Comparer), typeof(CompareInfo), typeof(Bitmap), typeof(Color), typeof(Point), typeof(PointF),
			typeof(Size), typeof(SizeF), typeof(Rectangle), typeof(RectangleF) };

		public VersioningBinder() 
		{
		}

		/// <summary>
		/// Any other type named in a file is refused, so reading a file makes no other object.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName) 
		{
			Type type = System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			Type element = type;
			while (element != null && element.HasElementType)
				element = element.GetElementType();
			if (element == null || !(element.IsPrimitive || element.IsEnum || Array.IndexOf(s_fileTypes, element) >= 0 ||
				(element.Assembly == typeof(VersioningBinder).Assembly && element.Namespace == typeof(VersioningBinder).Namespace)))
				throw new SerializationException(String.Format("{0}, {1}", typeName, assemblyName));
			return type;
		}
	}
}
