using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Bradanor.PrivaVio.IO
{
	[Serializable]
	[XmlRoot("LayerPreviewInfo", Namespace = "", IsNullable = false)]
	public partial class LayerPreviewInfo : ISerializationSurrogate
	{   
		private SPartInfo m_PartInfo;

		/// <summary>
		/// With no setter, XmlSerializer skips this property when writing XML, and outside code can
		/// only read it.
		/// </summary>
		public SPartInfo PartInfo
		{
			get { return m_PartInfo; }
		}

		public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
		{

		}

		/// <summary>
		/// Keeps the part information of a deserialized SPartInfo, read as SPartInfoSurrogate
		/// reads it, and leaves the object itself as it is.
		/// </summary>
		public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
		{
			if (obj is SPartInfo)
			{
				m_PartInfo = (SPartInfo)new SPartInfoSurrogate(false).SetObjectData(obj, info, context, selector);
			}
			return obj;
		}
	}
}
