/*
 * Reads a GUI description XML file and serves its values to controls: captions, hints, fonts,
 * colors, images, icons, IDs and point lists. Each value is looked up by an element name from
 * XmlNodes and an attribute name from XmlAttributes, mostly on the first element with that name.
 * The two-argument constructor reads the file from Preferencer.CurrentDir and XORs every byte with
 * a one-byte constant before parsing. SaveToFile XORs again with the same constant and writes the
 * file back; the one-argument constructor loads plain XML. Both constructors set the image folder
 * and base directory that the image getters join with file names.
 */
using System;
using System.Drawing;
using System.Xml;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace Bradanor.PrivaVio.IO
{
	public class Localizer
	{
		public delegate void DescriptionChangedHandler( object sender, EventArgs e);

		protected XmlDocument		m_xmlDocument = null;
		/// <summary>
		/// Shared localizer, assigned only through the Instance setter, so it is null until some
		/// caller sets it.
		/// </summary>
		private static Localizer	instance = null;
		/// <summary>
		/// Preferencer.CurrentDir with one trailing backslash removed and one added. Image paths
		/// are built as dir + imgFolder + file name, so imgFolder must end with its own separator.
		/// </summary>
		private     string			dir = string.Empty;
		/// <summary>
		/// The Location attribute of the Images element. It is null when that element or attribute
		/// is missing, and the image getters then return null.
		/// </summary>
		private     string			imgFolder = string.Empty;
		private     string			m_strDescription;
		protected   string			m_strXmlFileName = string.Empty;
        /// <summary>
        /// XOR key used by SaveToFile. The two-argument constructor overwrites it; the one-argument
        /// constructor keeps this initial value.
        /// </summary>
        private byte m_constant = 42;
        /// <summary>
        /// The fonts GetFont has made, by their attribute. Under Mono a font that has drawn text and is then
        /// freed on the finalizer thread crashes libgdiplus, so each is made once and kept.
        /// </summary>
        private static Hashtable m_fonts = new Hashtable();

		#region Properties
		public static Localizer Instance
		{
			get{ return instance; }
			set{ instance = value; }
		}

		public string Description
		{
			get
			{
				return m_strDescription;
			}
			set
			{
				// DescriptionChanged is raised only when the value actually changes, so assigning
				// the same string twice fires the event once.
				if(m_strDescription!=value)
				{
					m_strDescription = value;
					OnDescriptionChanged(new EventArgs() );
				}
			}
		}
		#endregion

        #region Encrypt Descriptions
        /// <summary>
        /// XORs each byte in place. Applying it twice with the same constant restores the input,
        /// which is why loading and saving use the same routine. A null buffer is caught, logged to
        /// the console, and gives false.
        /// </summary>
        private static bool Xor(byte[] buffer, byte constant)
        {
            try
            {
                for (int i = 0; i < buffer.Length; i++)
                    buffer[i] ^= constant;
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(
                    "Exception occured while proccessing the file! Exception text: " + e.Message);
                return false;
            }
        }
        #endregion
		// --- Sets a file with gui description ---
        public Localizer(string xmlFileName, byte constant)
        {
			m_strDescription = string.Empty;
			m_strXmlFileName = xmlFileName;
            m_constant = constant;
			try
			{
				#region Read Description
				string strCurDir = Preferencer.CurrentDir;
                byte[] decrypBytes = null;
				using (FileStream file = new FileStream(strCurDir + "\\" + xmlFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
				    // read encrypted bytes
				    BinaryReader reader = new BinaryReader(file);
                    // The whole file is read at once, and the cast to int limits it to lengths
                    // that fit an int.
                    byte[] encrytBytes = reader.ReadBytes((int)file.Length);
                    // decrypt
                    Xor(encrytBytes, constant);
                    file.Close();
                    decrypBytes = encrytBytes;
				}
				#endregion

				using (MemoryStream stream = new MemoryStream(decrypBytes))
				{
					m_xmlDocument = new XmlDocument();
					// With no resolver, Load does not fetch external DTDs or entities.
					m_xmlDocument.XmlResolver = null;
					m_xmlDocument.Load(stream);
				}

				// This must follow Load, because GetAttribute queries m_xmlDocument.
				imgFolder = ((string)GetAttribute(XmlNodes.Images, XmlAttributes.Location));
				
				#region Images
				if(strCurDir.EndsWith("\\"))
					strCurDir = strCurDir.Substring(0, strCurDir.Length - 1);
				dir = strCurDir + "\\";
				#endregion
			}
			catch (Exception e)
			{
				// On any failure, such as a missing file or XML that does not parse after
				// decoding, a message box is shown and the lookups later return null or defaults.
				// In that case dir stays empty.
				MessageBox.Show(e.Message);
			}
        }

		// --- Sets a file with gui description ---
		public Localizer(string xmlFileName)
		{
			m_strXmlFileName = xmlFileName;
			m_strDescription = string.Empty;
			try
			{
				m_xmlDocument = new XmlDocument();
				m_xmlDocument.XmlResolver = null;
				// The name is passed to Load as given, so a relative name resolves against the
				// process's working directory, not CurrentDir. No XOR decoding is applied, and
				// errors are dropped silently.
				m_xmlDocument.Load(xmlFileName);
				imgFolder = ((string)GetAttribute(XmlNodes.Images, XmlAttributes.Location));

				#region Images
				string strCurDir = Preferencer.CurrentDir;
				
				if(strCurDir.EndsWith("\\"))
					strCurDir = strCurDir.Substring(0, strCurDir.Length - 1);
				dir = strCurDir + "\\";
				#endregion

			}
			catch (Exception e)
			{
			}
		} // public Localizer(string xmlFileName)

        // --- save a file with gui description ---
        public bool SaveToFile()
        {
            try
            {
                #region Save
                // The document is saved to memory, XORed with m_constant, and written over the
                // existing file. FileMode.Open requires the file to exist already, and SetLength
                // trims any leftover tail when the new content is shorter. Any exception,
                // including a null document, gives false.
                MemoryStream stream = new MemoryStream();
                m_xmlDocument.Save(stream);
                byte[] encrytBuffed = null;
                string strCurDir = Preferencer.CurrentDir;
                #region Images
                if (strCurDir.EndsWith("\\"))
                    strCurDir = strCurDir.Substring(0, strCurDir.Length - 1);
                dir = strCurDir + "\\";
                #endregion

                using (FileStream file = new FileStream(strCurDir + "\\" + m_strXmlFileName, System.IO.FileMode.Open))
                {
                    BinaryWriter writer = new BinaryWriter(file);
                    encrytBuffed = stream.ToArray();
                    // encrypt
                    Xor(encrytBuffed, m_constant);
                    file.Write(encrytBuffed, 0, encrytBuffed.Length);
                    file.SetLength(encrytBuffed.Length);
                    file.Close();
                }
                #endregion

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Fonts are cached in the static table by the raw Font attribute string and shared by all
        /// instances. A missing attribute uses the empty key and Tahoma 10; text that cannot be
        /// parsed falls back to a bold 12-point font. Both fallbacks are cached too, so each key is
        /// converted only once. Callers must not dispose the returned font, because later calls
        /// hand out the same object.
        /// </summary>
        public Font GetFont(XmlNodes node)
        {
            // --- Get Font ---
            object objFont = GetAttribute(node, XmlAttributes.Font);
            string key = (objFont != null) ? objFont.ToString() : String.Empty;
            Font font = (Font)m_fonts[key];
            if (font != null)
                return font;
            try
            {
                FontConverter fc = new FontConverter();
                font = (objFont != null) ?
                    (Font)fc.ConvertFromInvariantString(objFont.ToString()) :
                    new Font("Tahoma", 10);
            }
            catch
            {
                font = new Font("Microsoft San Serif", 12, FontStyle.Bold);
            }
            m_fonts[key] = font;
            return font;
        }

		public Color GetTextColor(XmlNodes node)
		{
			return GetColor(node,XmlAttributes.TextColor);
		}

		public Color GetColor(XmlNodes node)
		{
			return GetColor(node,XmlAttributes.Color);
		}
		/// <summary>
		/// Only the six color attributes are looked up; any other attribute gives Color.Empty. The
		/// value must be three semicolon-separated numbers read as red, green and blue, so
		/// 255;128;0 gives opaque orange. A different count, non-numeric text, or a component
		/// outside 0 to 255 also gives Color.Empty.
		/// </summary>
		public Color GetColor(XmlNodes node, XmlAttributes attr)
		{
			Color clr = Color.Empty;
			if(attr == XmlAttributes.StartColor	||
				attr == XmlAttributes.EndColor		||
				attr == XmlAttributes.Color			||
				attr == XmlAttributes.ActiveColor	||
				attr == XmlAttributes.NormalColor	||
				attr == XmlAttributes.TextColor			)
			{
				#region Attr Values Initialization
				// --- Get Color ---
				object col = GetAttribute(node, attr);
				string[] colorBytes = null;
				// --- Convert string to color ---
				try
				{
					if(col!=null)
					{
						colorBytes = Regex.Split(col.ToString(), ";");
						if(colorBytes.Length == 3)
						{
							clr = Color.FromArgb(Convert.ToInt32(colorBytes[0]), Convert.ToInt32(colorBytes[1]), Convert.ToInt32(colorBytes[2]));
						}
					}
				}
				catch
				{
					clr = Color.Empty;
				}
				#endregion
			}
			return clr;
		}

		/// <summary>
		/// Loads one image per matching attribute across every element with the tag. Names whose
		/// file is missing are skipped, while a file that ImageFromFile cannot load adds a null
		/// entry. The result can therefore be shorter than the name list and can contain nulls. It
		/// is null when no element matches, or when names exist but imgFolder is null.
		/// </summary>
		public Image[] GetSequentialImages(XmlNodes node,XmlAttributes attr)
		{
			// --- get file name ---
			object[] objNames = GetSequentialAttributes(node, attr);

			// --- get image ---
			if(objNames!=null)
			{
				System.Collections.ArrayList imgArray = new System.Collections.ArrayList();
				for(int i=0;i<objNames.Length; ++i)
				{
					// --- dir ---
					if(imgFolder == null)
						return null;

					// --- get file name ---
					object objName = objNames[i];

					// --- check is valid ---
					if(objName != null && File.Exists(dir + imgFolder.ToString() + objName.ToString()))
						try
						{
							imgArray.Add(HMImageLoader.ImageFromFile(dir + imgFolder.ToString() + objName.ToString()));
						}
						catch
						{}
				}
				return (Image[])imgArray.ToArray(typeof(Image));
			}
			return null;
		}

		public Image GetImage(XmlNodes node)
		{
			return GetImage(node, XmlAttributes.NormalBitmap);
		}
		/// <summary>
		/// Only the five bitmap attributes are accepted. Null is returned when the attribute, the
		/// folder or the file is missing, or when HMImageLoader rejects or cannot decode the file.
		/// </summary>
		public Image GetImage(XmlNodes node, XmlAttributes attr)
		{
			if(attr == XmlAttributes.ActiveBitmap	||
				attr == XmlAttributes.NormalBitmap	||
				attr == XmlAttributes.PressedBitmap	||
				attr == XmlAttributes.DisabledBitmap||
				attr == XmlAttributes.SelectedBitmap)
			{
				// --- get file name ---
				object objName = GetAttribute(node, attr);

				// --- dir ---
				if(imgFolder == null)
					return null;

				// --- check is valid ---
				if(objName == null || !File.Exists(dir + imgFolder.ToString() + objName.ToString()))
					return null;

				// Read through a file stream, which Mono maps (MONO_IOMAP); a load failure gives null.
				Image im = HMImageLoader.ImageFromFile(dir + imgFolder.ToString() + objName.ToString());

				return im;
			}
			return null;
		}

		// --- Get String ---
		public string GetString(XmlNodes node)
		{
			return GetString(node, true);
		}
		/// <summary>
		/// With supportFormat, each backslash and the character after it are replaced by one
		/// character. r, n, t, a, v, b, f and 0 become their control characters; any other
		/// character is kept, so a doubled backslash becomes one backslash. The text A\nB becomes
		/// A, a newline, B. The search resumes after the inserted character, so a backslash
		/// produced this way starts no new escape.
		/// </summary>
		public string GetString(XmlNodes node, bool supportFormat)
		{
			// --- Get String ---
			object objStr = GetAttribute(node, XmlAttributes.Caption);

			// --- Convert to string ---
			string sRet = (objStr == null) ? 
				string.Empty : 
				objStr.ToString();

			#region Convert String To Correct
			if(supportFormat)
			{
				int i = sRet.IndexOf("\\");
				while(i >= 0)
				{
					// --- get next char ---
					char c = '\0';
					if(i+1 < sRet.Length)
						c = sRet[i+1];

					// --- delete "\" from string ---
					sRet = sRet.Remove(i, 2);

					switch(c)
					{
						case 'r':	c = '\r';	break;
						case 'n':	c = '\n';	break;
						case 't':	c = '\t';	break;
						case 'a':	c = '\a';	break;
						case 'v':	c = '\v';	break;
						case 'b':	c = '\b';	break;
						case 'f':	c = '\f';	break;
						case '0':	c = '\0';	break;
						default:	break;
					}

					sRet = sRet.Insert(i, new String(c, 1));
			// Get index of next "\"
					i = sRet.IndexOf("\\", i + 1);
				}
			}
			#endregion

			return sRet;
		}
		// --- Get Points Array ---
		public Point[] GetPointsArray(XmlNodes node)
		{
			// --- check available ---
			if(m_xmlDocument == null)
				return null;

			// --- Get List Element Values
			XmlNodeList list = m_xmlDocument.GetElementsByTagName(node.ToString());
			if( list.Count == 0 )
				return null;

			list = list[0].ChildNodes;
			// The array always has one entry per child node. A child with no attributes leaves
			// (0,0) at its index.
			Point[] arPoints = new Point[list.Count];

			// --- Fill out array ---
			for(int i=0; i< list.Count; ++i)
			{
				// --- get cur item ---
				if(list[i].Attributes.Count > 0)
				{
					int x = Convert.ToInt32(list[i].Attributes["X"].Value);
					int y = Convert.ToInt32(list[i].Attributes["Y"].Value);
					arPoints[i] = new Point(x, y);
				}
			}
			return arPoints;
		}
		// --- Get Hint ---
		public string GetHint(XmlNodes node)
		{
			// --- get hint ---
			object objHint = GetAttribute(node, XmlAttributes.CaptionHint);

			// --- convert to string ---
			if(objHint != null)
				return objHint.ToString();

			return string.Empty;
		}

		#region GetAttrubuteArray
		// --- Get Attribute Array ---
		public object[] GetSequentialAttributes(XmlNodes baseNode, XmlNodes groupNode, XmlAttributes attr)
		{
			// Collects the attribute from every direct child named groupNode under every baseNode
			// element, in document order. It returns an empty array, not null, when nothing
			// matches, and unlike the other lookups it does not check for a missing document.
			XmlNodeList listMenu = m_xmlDocument.GetElementsByTagName(baseNode.ToString());
			ArrayList alRet = new ArrayList();
			for(int i=0; i< listMenu.Count; ++i)
			{
				if(listMenu[i].HasChildNodes)
				{
					XmlNodeList listItems = listMenu[i].ChildNodes;
					for(int j=0; j < listItems.Count; ++j)
					{
						if(listItems[j].Name == groupNode.ToString())
						{
							foreach(XmlAttribute xa in listItems[j].Attributes)
							{
								if(xa.Name == attr.ToString())
								{
									alRet.Add(xa.Value);
								}
							}
						}
					}
				}
			}

			return alRet.ToArray();
		}
		// --- Get Attribute Array ---
		public object[] GetSequentialAttributes(XmlNodes node, XmlAttributes attr)
		{
			// --- check available ---
			if(m_xmlDocument == null)
				return null;

			// --- Get List Element Values
			XmlNodeList list = m_xmlDocument.GetElementsByTagName(node.ToString());
			try
			{
				// Returns null when no element has the tag. Otherwise it returns the attribute's
				// values from all such elements in document order, which may be an empty array.
				if( list.Count == 0 )
					return null;

				ArrayList ar = new ArrayList();
				for(int i=0; i< list.Count; ++i)
				{
					foreach(XmlAttribute xa in list[i].Attributes)
					{
						if(xa.Name == attr.ToString())
							ar.Add(xa.Value);
					}
				}
				return ar.ToArray();
			}
			catch
			{
				return null;
			}
		}
		// --- static GetAttributeFromXmlFile ---
		public static object GetAttributeFromXmlFile(string xmlFile, XmlNodes node, XmlAttributes attr)
		{
			// --- check available ---
			if(!File.Exists(xmlFile))
				return null;

			// --- check available ---
			XmlDocument m_xmlDocument = new XmlDocument();
			// Loads a separate document for a one-off lookup on the first matching element, so no
			// Localizer is needed. Load exceptions are not caught here.
			m_xmlDocument.XmlResolver = null;
			m_xmlDocument.Load(xmlFile);

			// --- Get List Element Values
			XmlNodeList list = m_xmlDocument.GetElementsByTagName(node.ToString());
			if( list.Count == 0 )
				return null;

			foreach(XmlAttribute xa in list[0].Attributes)
			{
				if(xa.Name == attr.ToString())
					return xa.Value;
			}
			return null;
		}

		/// <summary>
		/// Sets the Value attribute of the first matching element to Unavailable in memory only;
		/// the change reaches disk through SaveToFile. Returns false when the element or attribute
		/// is absent.
		/// </summary>
		public bool DisableNode(XmlNodes node)
		{
			// --- check available ---
			if(m_xmlDocument == null)
				return false;

			// --- Get List Element Values
			try
			{
				XmlNodeList list = m_xmlDocument.GetElementsByTagName(node.ToString());
				if( list.Count == 0 )
					return false;

				foreach(XmlAttribute xa in list[0].Attributes)
				{
					if(xa.Name == "Value")
					{
						xa.Value ="Unavailable";
						return true;
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Mirror of DisableNode that writes Available instead.
		/// </summary>
		public bool EnableNode(XmlNodes node)
		{
			// --- check available ---
			if(m_xmlDocument == null)
				return false;

			// --- Get List Element Values
			try
			{
				XmlNodeList list = m_xmlDocument.GetElementsByTagName(node.ToString());
				if( list.Count == 0 )
					return false;

				foreach(XmlAttribute xa in list[0].Attributes)
				{
					if(xa.Name == "Value")
					{
						xa.Value ="Available";
						return true;
					}
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// -1 covers both a missing ID attribute and one that is not an integer.
		/// </summary>
		public int GetID(XmlNodes node)
		{
			try
			{
				// --- Get ID ---
				object objID = GetAttribute(node, XmlAttributes.ID);
				return (objID == null)?-1:Convert.ToInt32(objID);
			}
			catch{}
			return -1;
		}

		/// <summary>
		/// Reads CurrentDir and the Images Location at call time instead of the cached dir and
		/// imgFolder, and always uses the NormalBitmap attribute. A load failure is logged to the
		/// console and gives null.
		/// </summary>
		public Icon GetIcon(XmlNodes node)
		{
			// --- initialize values ---
			XmlAttributes att = XmlAttributes.NormalBitmap;

			object objFolderName	= GetAttribute(XmlNodes.Images, XmlAttributes.Location);
			object objName			= GetAttribute(node, att);

			string curr_dir = Preferencer.CurrentDir;
			if(curr_dir.EndsWith("\\"))
				curr_dir = curr_dir.Substring(0, curr_dir.Length-1);
			string dir = curr_dir + "\\";

			if(objFolderName == null || objName == null || !File.Exists(dir + objFolderName.ToString() + objName.ToString()))
				return null;

			try
			{
				return new Icon(dir + objFolderName.ToString() + objName.ToString());
			}
			catch(Exception exp)
			{
				Console.WriteLine (exp.Message);
			}
			return null;
		}

		/// <summary>
		/// Central lookup behind most getters. Only the first element with the tag, in document
		/// order, is examined, so later elements with the same name are ignored.
		/// </summary>
		public object GetAttribute(XmlNodes node, XmlAttributes attr)
		{
			// --- check available ---
			if(m_xmlDocument == null)
				return null;

			// --- Get List Element Values
			try
			{
				XmlNodeList list = m_xmlDocument.GetElementsByTagName(node.ToString());
				if( list.Count == 0 )
					return null;

				foreach(XmlAttribute xa in list[0].Attributes)
				{
					if(xa.Name == attr.ToString())
						return xa.Value;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}
		#endregion

		#region Events
		public event DescriptionChangedHandler DescriptionChanged;
		/// <summary>
		/// Handlers run synchronously inside the Description setter, and the event is raised only
		/// when at least one handler is attached.
		/// </summary>
		protected virtual void OnDescriptionChanged(EventArgs e)
		{
			if(DescriptionChanged!=null)
			{
				DescriptionChanged(this, e);
			}
		}
		#endregion
	} // public class Localizer
	
}
