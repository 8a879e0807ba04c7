/*
 * Keeps an ordered list of Makeup items and converts it to and from XML whose colours may be
 * stored as database colour ids. Add with sorting gives each new item the next Id within its
 * element and re-sorts with MakeupElementComparer; the element indexer and Remove depend on that
 * order for their binary search. WriteXml writes each Left/Right pair once under the side-less
 * name, and ReadXml expands those names back into a Left and a Right item. ColorToXml and
 * ColorFromXml open OleDb connections with HMHelper.ConnectionString for colour ids and fall back
 * to literal R;G;B text.
 */
namespace Bradanor.PrivaVio.IO
{
	using System;
	using System.Collections;
	using System.Data.OleDb;
	using System.Drawing;
	using System.IO;
	using System.Threading;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	/// <summary>
	/// Summary description for MakeupCollection.
	/// </summary>
	[Serializable()]
	public class MakeupCollection : CollectionBase, IDisposable, ICloneable, IXmlSerializable
	{
		#region MakeupElementComparer
		/// <summary>
		/// Orders items by Element first, so all items of one element form one contiguous run.
		/// </summary>
		internal class MakeupElementComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				if (x is Makeup && y is Makeup)
				{
					Makeup mX = (Makeup)x;
					Makeup mY = (Makeup)y;

					int comp = mX.Element.CompareTo(mY.Element);

					// Inside one element, when both items are non-editable they are ordered by Id;
					// otherwise by IsEditable, where false sorts before true, so editable items
					// end up at the end of their run.
					if (comp == 0)
					{
						if (mX.IsEditable == false && mY.IsEditable == false)
							return mX.Id.CompareTo(mY.Id);
						else
							return mX.IsEditable.CompareTo(mY.IsEditable);
					}
					
					return comp;
				}
				// Any pair that is not two Makeup items compares as equal.
				return 0;
			}

			#endregion
		}
		#endregion

        #region files I/O
        /// <summary>
        /// ColorConverter reads "R;G;B" text in the current culture, which splits parts on the
        /// culture list separator; for example, with a comma separator "255;0;0" becomes "255,0,0".
        /// </summary>
        public static string RegionalColor(string color)
        {
            
            string ciListSeparator = Thread.CurrentThread.CurrentCulture.TextInfo.ListSeparator;
           
            
            
            color = color.Replace(";", ciListSeparator);
            return color;
        }
        #endregion

        public MakeupCollection()
        {

        }

        public void Add(object mup)
        {
            Add(mup,true);
        }

        /// <summary>
        /// With sort set, the item must be a Makeup, because its Element is read before anything
        /// else.
        /// </summary>
        public void Add(object mup,bool sort)
        {
            Makeup mk = mup as Makeup;

            if (sort)
            {
                MakeupCollection range = GetRange(mk.Element);

                // The first item of an element is added with its Id unchanged.
                if (range.Count == 0)
                {
                    InnerList.Add(mup);
                    InnerList.Sort(new MakeupElementComparer());
                    return;
                }

                // Later items get one more than the largest Id already used by their element; for
                // example, existing Ids 1 and 3 give the new item Id 4.
                int maxId = 0;

                for (int i = 0; i < range.Count; i++)
                {
                    mk = range.GetByIndex(i) as Makeup;

                    if (mk.Id > maxId)
                        maxId = mk.Id;
                }

                ((Makeup)mup).Id = maxId + 1;             
                
                InnerList.Add(mup);
                InnerList.Sort(new MakeupElementComparer());
            }
            else
                InnerList.Add(mup);            
        }

		/// <summary>
		/// Each item is taken out of the list before it is disposed, so the collection ends up
		/// empty.
		/// </summary>
		public void Dispose()
		{
			while(this.InnerList.Count > 0)
			{
                Makeup f = InnerList[0] as Makeup;
				InnerList.RemoveAt(0);
				f.Dispose();
			}
		}

		public bool Contains(Makeup.ElementType value)
		{
			for	(int i=0; i < InnerList.Count; i++)
			{
				Makeup f = InnerList[i] as Makeup;
				if (f.Element == value)
					return true;
			}
		return false;
		}

        /// <summary>
        /// Unlike Contains, this one only counts items of the element that are still editable.
        /// </summary>
        public bool ContainsForEdit(Makeup.ElementType value)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                Makeup f = InnerList[i] as Makeup;
                if (f.Element == value && f.IsEditable)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Each item of the element is removed from this list by its reference in a temporary copy
        /// from GetRange.
        /// </summary>
        public void RemoveRange(Makeup.ElementType el)
        {
            MakeupCollection range = GetRange(el);
            while (range.Count > 0)
            {
                Makeup mup = range[0];
                this.InnerList.Remove(mup);
                range.RemoveAt(0);
            }
        }

        /// <summary>
        /// Items are added unsorted, so the result keeps this list's order and their Ids.
        /// </summary>
        public MakeupCollection GetRange(Makeup.ElementType element)
        {
            MakeupCollection range = new MakeupCollection();

            for (int i = 0; i < Count; i++)
            {
                Makeup mk = (Makeup)InnerList[i];

                if (element.CompareTo(mk.Element) == 0)
                    range.Add(InnerList[i],false);
            }

            return range;
        }
        
        public Makeup this[int index]
        {
            get
            {
                return (Makeup)InnerList[index];
            }            
        }

        /// <summary>
        /// The lookup builds a search key holding only the element and binary-searches the list
        /// with MakeupElementComparer, so the list must already be in comparer order; it returns
        /// null when nothing matches.
        /// </summary>
        public object this[object element]
        {
            get
            {
                Makeup criteria = new Makeup();
                criteria.Element = (Makeup.ElementType)element;

                int index = InnerList.BinarySearch(criteria,new MakeupElementComparer());

                if (index >= 0)
                    return InnerList[index];
                else
                    return null;
            }
            set
            {
                Makeup makeup = new Makeup();
                makeup.Element = (Makeup.ElementType)element;

                
                int index = InnerList.BinarySearch(makeup, new MakeupElementComparer());

                // The new item takes over the replaced item's Id; when the element is not found,
                // nothing is changed.
                if (index >= 0)
                {
                    int id = ((Makeup)InnerList[index]).Id;
                    InnerList[index] = value;
                    ((Makeup)InnerList[index]).Id = id;
                }
            }
        }

        public object GetByIndex(int i)
        {
            return InnerList[i];
        }

        public void Remove(object value)
        {
            // An element value is first looked up through the element indexer, and the item found,
            // if any, is removed.
            if (value is Makeup.ElementType)
                InnerList.Remove(this[value]);
            else
                InnerList.Remove(value);
        }

        #region ICloneable Members

        /// <summary>
        /// Each item is copied through its own Clone and added without sorting, so the copy keeps
        /// this order and these Ids.
        /// </summary>
        public object Clone()
        {
            MakeupCollection clone = new MakeupCollection();

            for (int i = 0; i < Count; i++)
            {
                clone.Add(((ICloneable)InnerList[i]).Clone(),false);
            }
            return clone;
        }

        #endregion
        #region file I/O
        /// <summary>
        /// The collection is read as XML from the stream through ReadXml, with DTD processing
        /// ignored and no resolver; any failure gives null.
        /// </summary>
        public MakeupCollection Deserialize(Stream stream)
        {
            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(MakeupCollection), new XmlRootAttribute("MakeupCollection"));
                TextReader reader = new StreamReader(stream);
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                return (MakeupCollection)xs.Deserialize(XmlReader.Create(reader, settings));
            }
            catch(Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The collection is written as XML through WriteXml; any failure gives false.
        /// </summary>
        public bool Serialize(Stream stream)
        {
            try
            {

                XmlSerializer xs = new XmlSerializer(typeof(MakeupCollection));
                TextWriter writer = new StreamWriter(stream);
                xs.Serialize(writer, this);
                return true;
            }
            catch(Exception)
            {
            }
            return false;
        }
        #endregion
        #region IXmlSerializable Members

        /// <summary>
        /// Removes a leading "Left" (4 characters) or "Right" (5 characters) from the element name,
        /// for example LeftEyebrow becomes Eyebrow; the code assumes the word is a prefix.
        /// </summary>
        internal static string ConvertForXml(Makeup.ElementType el)
        {
            string makeupElement = el.ToString();

            int indexOf = makeupElement.IndexOf("Left", 0, makeupElement.Length);

            if (indexOf == -1)
            {
                indexOf = makeupElement.IndexOf("Right", 0, makeupElement.Length);
                if (indexOf == -1)
                    return makeupElement;
                else
                    return makeupElement.Substring(5, makeupElement.Length - 5);
            }
            else
                return makeupElement.Substring(4, makeupElement.Length - 4);
        }

        /// <summary>
        /// Text with a ';' after its first character is read as literal R;G;B; any other text is
        /// read as a colour id whose stored value is looked up. The result is a Win32 colour value,
        /// or 0 on any failure.
        /// </summary>
        internal static int ColorFromXml(string value)
        {

            try
            {
                ColorConverter cc = new ColorConverter();
                if (value.IndexOf(';') > 0)
                {
                    string color = RegionalColor(value);
                    return ColorTranslator.ToWin32((Color)cc.ConvertFromString(color));
                    
                }
                // The id path needs the text to parse as an integer and a matching row in
                // makeup_colors; otherwise the exception falls through to the 0 result.
                using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
                {
                    conn.Open();

                    string queryStr = "SELECT makeup_color_value FROM makeup_colors WHERE makeup_color_id = ?";
                    using (OleDbCommand cmd = new OleDbCommand(queryStr, conn))
                    {
                        cmd.Parameters.AddWithValue("@makeup_color_id", int.Parse(value));
                        return ColorTranslator.ToWin32((Color)cc.ConvertFrom(RegionalColor(cmd.ExecuteScalar().ToString())));
                    }
                }
            }
            catch (Exception)
            { }
            return 0;
        }

        /// <summary>
        /// Returns the id of the colour stored for this makeup item with the same "R;G;B" value, or
        /// the colour as text when no row matches.
        /// </summary>
        internal static string ColorToXml(int value, int makeup_item_id)
        {
            try
            {
                Color c = ColorTranslator.FromWin32(value);

                string queryStr = "SELECT makeup_colors.makeup_color_id";
                queryStr += " FROM (makeup_items INNER JOIN makeup_patterns ON makeup_items.makeup_item_id=makeup_patterns.makeup_item_id)";
                queryStr += " INNER JOIN makeup_colors ON makeup_patterns.makeup_pattern_id=makeup_colors.makeup_pattern_id";
                queryStr += " WHERE makeup_items.makeup_item_id = " + makeup_item_id.ToString();
                // The stored value is matched with no spaces, for example "255;0;0" for pure red.
                queryStr += " AND makeup_colors.makeup_color_value = '" + String.Format("{0};{1};{2}", c.R, c.G, c.B) + "'";

                object res = null;

                using (OleDbConnection conn = new OleDbConnection(HMHelper.ConnectionString))
                {
                    conn.Open();
                    using(OleDbCommand cmd = new OleDbCommand(queryStr,conn))
                        res = cmd.ExecuteScalar();
                }

                if (res != null)
                    return res.ToString();
                else
                    return String.Format("{0}; {1}; {2}", c.R, c.G, c.B);
            }
            catch (Exception)
            {
            }
            
            // This text is returned when the conversion or the query throws.
            return "0; 0; 0; 0";
        }

        public void WriteXml(XmlWriter writer)
        {
            string val = String.Empty;

            writer.WriteStartElement("MakeupCollection");

            foreach (Makeup mk in this)
            {
                // Right-side items are skipped, so each twinned pair is written once, from the
                // item that is not on the right.
                if (mk.Element.ToString().IndexOf("Right") < 0)
                {
                    writer.WriteStartElement(MakeupCollection.ConvertForXml(mk.Element));

                    foreach (DictionaryEntry de in mk.Values)
                    {
                        // Colour values become a database id or R;G;B text, and Palette values are
                        // left out of the XML.
                        if (de.Key.ToString().IndexOf("Color") >= 0)
                            val = ColorToXml((int)de.Value, Makeup.ToDB(mk.Element));
                        else if (de.Key.ToString().IndexOf("Palette") >= 0)
                            continue;
                        else
                            val = de.Value.ToString();

                        writer.WriteAttributeString(de.Key.ToString(), val);
                    }

                    writer.WriteEndElement();
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Every element node in the input is read, at any depth; names that are neither an
        /// ElementType nor one of the five twinned names are skipped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    string elementName = reader.Name;
                    bool isTwinned = reader.Name == "Rouge" || reader.Name == "Eyebrow" || reader.Name == "Eyeshade" ||
                        reader.Name == "Eyelash" || reader.Name == "Eyeline";

                    if (Enum.IsDefined(typeof(Makeup.ElementType), elementName) || isTwinned)
                    {
                        Makeup mk = new Makeup();

                        // All attributes become Values entries; only Color is turned into a Win32
                        // value through ColorFromXml.
                        while (reader.MoveToNextAttribute())
                        {
                            if (reader.Name == "Color")
                            {
                                int color = ColorFromXml(reader.Value);
                                mk.Values.Add(reader.Name, color);
                            }
                            else
                                mk.Values.Add(reader.Name, reader.Value);
                        }

                        // A twinned name creates a Left item and a Right item, with the Right item
                        // cloned from the Left one.
                        if (isTwinned)
                        {
                            object obj = Enum.Parse(typeof(Makeup.ElementType), "Left" + elementName);

                            // An editable item already present for the side is marked
                            // non-editable, so the new item sorts after it and is the only
                            // editable one.
                            if (ContainsForEdit((Makeup.ElementType)obj))
                                ((Makeup)this[(Makeup.ElementType)obj]).IsEditable = false;

                            mk.Element = (Makeup.ElementType)obj;

                            // Add assigns the Id before the clone is taken, and adding the right
                            // item assigns its own Id again unless it is the first item of its
                            // element.
                            Add(mk);

                            Makeup makeupRight = mk.Clone() as Makeup;

                            obj = Enum.Parse(typeof(Makeup.ElementType), "Right" + elementName);

                            if (ContainsForEdit((Makeup.ElementType)obj))
                                ((Makeup)this[(Makeup.ElementType)obj]).IsEditable = false;

                            makeupRight.Element = (Makeup.ElementType)obj;

                            Add(makeupRight);

                        }
                        else
                        {
                            object obj = Enum.Parse(typeof(Makeup.ElementType), elementName);
                            mk.Element = (Makeup.ElementType)obj;
                            Add(mk);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// No schema is provided; the XML is shaped only by WriteXml and ReadXml.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
