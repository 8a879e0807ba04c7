/*
 * Holds a hair style as a list of layers and a makeup collection, and converts it to and from XML
 * through IXmlSerializable. WriteXml emits a PartCollection element with one Part per .hmp layer,
 * then hands the makeups to MakeupCollection.WriteXml. Each Part carries its colorizer colors and
 * its non-neutral color adjustments as attributes, with a catalog-relative path as its text.
 * ReadXml moves forward node by node, building a LayerInfo for each Part by matching attribute
 * names to public fields, until it reaches a MakeupCollection element, which it passes to the
 * makeup collection's own reader. Both collections are held by reference, as given to the
 * constructor.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Reflection;
using System.IO;

namespace Bradanor.PrivaVio.IO
{
    [Serializable]
    public class HairStyle : IXmlSerializable
    {
        private MakeupCollection m_makeups;
        public MakeupCollection Makeups
        {
            get { return m_makeups; }
        }

        private ArrayList m_layers;
        public ArrayList Layers
        {
            get { return m_layers; }
        }
        public HairStyle()
            : this(new ArrayList(), new MakeupCollection())
        {
        }
        /// <summary>
        /// The collections are stored by reference, not copied, so later changes by the caller show
        /// up here. Either may be null, and WriteXml then skips that part; the default constructor
        /// supplies empty ones so that ReadXml can add to them.
        /// </summary>
        public HairStyle(ArrayList layers, MakeupCollection mups)
        {
            m_layers = layers;
            m_makeups = mups;
        }

        /// <summary>
        /// Writes only values that differ from neutral: zero for the shifts, brightness, hue and
        /// saturation, 255 for alpha, and for contrast anything outside 99 to 100. A contrast of 99
        /// or 100 is therefore omitted. It must run while the Part start tag is still open and
        /// before any text is written.
        /// </summary>
        internal void WriteColorShifts(XmlWriter writer, LayerInfo layInfo)
        {
            if (layInfo.ShiftRed != 0)
                writer.WriteAttributeString("ShiftRed", layInfo.ShiftRed.ToString());

            if (layInfo.ShiftGreen != 0)
                writer.WriteAttributeString("ShiftGreen", layInfo.ShiftGreen.ToString());

            if (layInfo.ShiftBlue != 0)
                writer.WriteAttributeString("ShiftBlue", layInfo.ShiftBlue.ToString());

            if (layInfo.Brightness != 0)
                writer.WriteAttributeString("Brightness", layInfo.Brightness.ToString());

            if (layInfo.Contrast < 99 || layInfo.Contrast > 100)
                writer.WriteAttributeString("Contrast", layInfo.Contrast.ToString());

            if (layInfo.Hue != 0)
                writer.WriteAttributeString("Hue", layInfo.Hue.ToString());

            if (layInfo.Saturation != 0)
                writer.WriteAttributeString("Saturation", layInfo.Saturation.ToString());

            if (layInfo.Alpha != 255)
                writer.WriteAttributeString("Alpha", layInfo.Alpha.ToString());
        }

        #region IXmlSerializable Members

        public void WriteXml(XmlWriter writer)
        {
            // Write layers to save
            if (m_layers != null)
            {
                writer.WriteStartElement("PartCollection");
                for (int i = 0; i < m_layers.Count; ++i)
                {
                    LayerInfo layInfo = m_layers[i] as LayerInfo;
                    // The extension check ignores case, and any layer whose file is not .hmp is
                    // left out of the PartCollection without notice.
                    if (Path.GetExtension(layInfo.FileName).ToLower() != ".hmp")
                        continue;

                    // Write Part
                    writer.WriteStartElement("Part");

                    // Save some makeups in the P element
                    if (layInfo.Makeups != null && layInfo.Makeups.Contains(Makeup.ElementType.Colorizer))
                    {
                        // Each colorizer makeup becomes an attribute named after its element type.
                        // Its value is the color as encoded by MakeupCollection.ColorToXml, using
                        // the value Makeup.ToDB gives for that element. ReadXml recognises only
                        // the attribute name Colorizer.
                        MakeupCollection colorizer = layInfo.Makeups.GetRange(Makeup.ElementType.Colorizer);
                        foreach (Makeup makeup in colorizer)
                        {
                            writer.WriteAttributeString
                            (
                                "" + makeup.Element, MakeupCollection.ColorToXml(makeup["Color"], Makeup.ToDB(makeup.Element))
                            );
                        }
                    }

                    // Called after the colorizer attributes and before WriteString, because
                    // attributes cannot follow element content.
                    WriteColorShifts(writer, layInfo);

                    // (! important) Write PartInfo.catalog_name from HMFileInfo.sFileInfo.HMFileHeader.PartInfo.catalog_name

                    string sCatName = HMFilePart.CatalogFromPart(layInfo.PartInfo);
                    // For a catalog named Long.cat and a layer file C:\parts\bob.hmp, this gives
                    // Long\bob.hmp. ReadXml stores this text back into FileName as it stands, so a
                    // loaded layer holds the relative form rather than the full path.
                    string strPartDir = Path.GetFileNameWithoutExtension(sCatName) + "\\" + Path.GetFileName(layInfo.FileName);

                    writer.WriteString(strPartDir);

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            // Write makeups
            if (m_makeups != null)
                m_makeups.WriteXml(writer);
        }

        public void ReadXml(XmlReader reader)
        {
            try
            {
                #region FIllOutLayers
                // The loop stops at the end of input or at the first MakeupCollection start tag.
                // In the second case the reader is left on that tag for m_makeups.ReadXml.
                while (reader.Read())
                {
                    if (reader.Name == "MakeupCollection" && reader.NodeType == XmlNodeType.Element)
                        break;

                    // Errors on a single node are swallowed, such as a non-numeric attribute value
                    // or a field that is not an int, so the remaining Parts still load. The layer
                    // was already added, so it stays in the list partly filled.
                    try
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "Part")
                        {
                            LayerInfo oLayerInfo = new LayerInfo();
                            Type tInfo = oLayerInfo.GetType();
                            m_layers.Add(oLayerInfo);

                            while (reader.MoveToNextAttribute())
                            {
                                // Each attribute is parsed with Int32.Parse. Attributes written by
                                // WriteColorShifts are therefore restored only if LayerInfo
                                // declares public int fields with the same names.
                                FieldInfo finfo = tInfo.GetField(reader.Name);

                                if (finfo != null)
                                {
                                    finfo.SetValue(oLayerInfo, Int32.Parse(reader.Value));
                                    Console.WriteLine();
                                }
                                // Deserialize special fields
                                else if (reader.Name == "Colorizer")
                                {
                                    // A Colorizer attribute is rebuilt as one colorizer makeup
                                    // holding the decoded color. Attributes that match neither a
                                    // field nor this name are ignored.
                                    Makeup makeup = new Makeup();
                                    makeup.Element = Makeup.ElementType.Colorizer;
                                    makeup.Values.Add("Color", MakeupCollection.ColorFromXml(reader.Value));
                                    oLayerInfo.Makeups.Add(makeup);
                                    continue;
                                }
                            }
                            // The Part's text content, the catalog-relative path written by
                            // WriteXml, becomes the layer's file name.
                            oLayerInfo.FileName = reader.ReadString();
                        }
                    }
                    catch (Exception exp)
                    { }
                }
                #endregion

                #region FIllOutMakeups
                // Runs whether the loop ended on a MakeupCollection tag or at the end of input.
                if (m_makeups != null)
                    m_makeups.ReadXml(reader);
                #endregion
            }
            catch (Exception exp)
            {
            }
        }

        #endregion

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }
    }
}
