/*
 * Holds an XML preferences file through its Localizer base and exposes the latest constructed
 * instance and its root directory as statics. Load and Save read and write the file and do nothing
 * on any failure, and attribute lookups return null when nothing is found.
 */
namespace Bradanor.PrivaVio.IO
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using System.Xml;

	/// <summary>
	/// Summary description for Preferencer.
	/// </summary>
    public class Preferencer : Localizer
    {
        #region private fields
        /// <summary>
        /// Set only by the constructor, to the directory two levels above the preferences file.
        /// </summary>
        static string m_curDir = String.Empty;

        /// <summary>
        /// Each new Preferencer replaces the one stored here.
        /// </summary>
        static Preferencer instance;
        #endregion
        #region public properties

        public static string CurrentDir
        {
            get { return Preferencer.m_curDir; }
        }

        public static Preferencer Instance
        {
            get { return Preferencer.instance; }
            set { Preferencer.instance = value; }
        }
        #endregion
        public Preferencer(string path)
            : base(path)
        {
            Instance = this; 
            // For example, a path of C:\App\Config\prefs.xml gives C:\App.
            m_curDir = Path.GetDirectoryName(Path.GetDirectoryName(path));
            m_strXmlFileName = path;
        }

        public void Load()
        {
            try
            {
                m_xmlDocument.Load(m_strXmlFileName);
            }
            catch (Exception)
            {

            }
        }

        public void Save()
        {
            try
            {
                m_xmlDocument.Save(m_strXmlFileName);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Only the first matching element is read; null is returned for an empty list, a node
        /// without attributes, a missing attribute or any exception.
        /// </summary>
        private XmlAttribute GetAttributeFromNode(XmlNodeList elemList, string attribute)
        {
            try
            {
                if (elemList.Count > 0)
                {
                    XmlNode elem = elemList[0];

                    if (elem.Attributes != null)
                        return elem.Attributes[attribute];
                }
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// The enum value names are used as the tag name and the attribute name.
        /// </summary>
        public XmlAttribute GetAttributeFromNode(XmlNodes node, XmlAttributes attr)
        {
            XmlNodeList elemList = m_xmlDocument.GetElementsByTagName(node.ToString());
            return GetAttributeFromNode(elemList, attr.ToString()); 
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return m_xmlDocument.GetElementsByTagName(tagName);
        }
    }
}
