/*
 * Pairs a part's SPartInfo with its paint image so both can pass through binary serialization.
 * GetObjectData stores the info under PartInfo and the image as bytes under PaintImage. The
 * protected constructor reads the same two keys back, so the key names and conversions must stay
 * matched.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;

namespace Bradanor.PrivaVio.IO
{
	#region --- Part define class ---
	// -----------------------------------------
	// --- Part define class -------
	// -----------------------------------------
	[
	Serializable(),
	System.Xml.Serialization.XmlRoot("LayerInfo", Namespace="", IsNullable=false)
	]
	public class ImportExportPart : ISerializable
	{
		#region --- ISerializable implementation ---
			// -----------------------------------------
			// --- ISerializable implementation ---
			
		[SecurityPermissionAttribute(SecurityAction.Demand,SerializationFormatter=true)]
		protected ImportExportPart(SerializationInfo info, StreamingContext context)
		{
			PartInfo				= (SPartInfo)info.GetValue("PartInfo", typeof(SPartInfo));
			byte[] byteImage		= (byte[]   )info.GetValue("PaintImage", typeof(byte[]));
			PaintImage				= HMFilePart.ConvertByteArrayToImage(byteImage);
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("PartInfo", PartInfo);

			// The image is stored as a byte array rather than as an Image object, and the
			// constructor reverses this with ConvertByteArrayToImage.
			byte[] byteImage		= HMFilePart.ConvertImageToByteArray(PaintImage);
			info.AddValue("PaintImage",	byteImage);
		}
		#endregion

		SPartInfo	m_partInfo;
		Image		m_paintImage;

		public SPartInfo PartInfo
		{
			get{	return m_partInfo;}
			set{	m_partInfo=value;}
		}

		public Image	PaintImage
		{
			get{	return m_paintImage;}
			set{	m_paintImage=value;}
		}

		public ImportExportPart()
		{}

		public ImportExportPart(SPartInfo partInfo, Image paintImage)
		{
			PartInfo			= partInfo;
			PaintImage			= paintImage;
		}
	}
	#endregion

}
