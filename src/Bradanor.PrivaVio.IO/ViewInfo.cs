/*
 * Declares two serializable holders with untyped object slots, thirteen in ViewInfo and eight in
 * KeyPoints, which is also a SortedList. Each has a serialization surrogate. Both surrogates add
 * nothing to the SerializationInfo when serializing, and return the object they are handed when
 * deserializing. A formatter using them therefore writes no field data for these types.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Bradanor.PrivaVio.IO
{
	// ---------------------------------------
	// --- View Info -----
	// ---------------------------------------
	[Serializable]
	internal class ViewInfo
	{			  
		// Nodes of the heirarchy
		public object obj1;
		public object obj2;
		public object obj3;
		public object obj4;
		public object obj5;
		public object obj6;
		public object obj7;
		public object obj8;
		public object obj9;
		public object obj10;
		public object obj11;
		public object obj12;
		public object obj13;

		public ViewInfo(){}
	}//class ViewInfo

	internal class ViewInfoSurrogate : ISerializationSurrogate
	{
		// Method called to serialize.
		public void GetObjectData(Object obj,SerializationInfo info, StreamingContext context)
		{
		}

		// Method called to deserialize.
		public Object SetObjectData(Object obj,SerializationInfo info, StreamingContext context,
							ISurrogateSelector selector)
		{
			// Returning obj keeps the instance the formatter created; since GetObjectData wrote
			// nothing, there is nothing to restore into it.
			return obj;
		}
	}

	/// <summary>
	/// Inherits SortedList's key-ordered entries; the obj fields are separate members alongside
	/// those entries.
	/// </summary>
	[Serializable]
	internal class KeyPoints : System.Collections.SortedList
	{			  
		// Nodes of the heirarchy
		public object obj1;
		public object obj2;
		public object obj3;
		public object obj4;
		public object obj5;
		public object obj6;
		public object obj7;
		public object obj8;

		public KeyPoints () :
				base()
		{}
	} //class KeyPoints

	internal class KeyPointsSurrogate : ISerializationSurrogate
	{
		// Method called to serialize.
		public void GetObjectData(Object obj,SerializationInfo info, StreamingContext context)
		{
		}

		// Method called to deserialize.
		public Object SetObjectData(Object obj,SerializationInfo info, StreamingContext context,
			ISurrogateSelector selector)
		{
			return obj;
		}
	}
}
