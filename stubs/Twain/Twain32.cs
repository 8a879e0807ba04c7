// Stand-in for the TWAIN data source manager (twain_32.dll / libtwaindsm) and a scanner behind it, which this machine
// has not: its one data source, the "folder scanner", hands back the first picture in the folder that the preferences
// name (Scanner@Location) as a native (DIB) transfer.
// DSM_Entry with the triplets (data group, data argument type, message) the program's Scanning sends, their return
// and condition codes as twain.h numbers them. The source has no dialog of its own and tells the application through
// its registered callback (TWAIN 2): a picture is ready (MSG_XFERREADY), or, with no picture in the folder, the user
// closed the dialog (MSG_CLOSEDSREQ). A native transfer is a 24 bit bottom-up DIB in fixed memory (AllocHGlobal),
// which the application frees.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Bradanor.PrivaVio.IO;

namespace Twain
{
	public sealed class Twain32
	{
		private const uint DG_CONTROL = 0x0001;
		private const uint DG_IMAGE = 0x0002;
		private const int DF_DS2 = 0x40000000;
		private const ushort DAT_NULL = 0x0000;
		private const ushort DAT_IDENTITY = 0x0003;
		private const ushort DAT_PARENT = 0x0004;
		private const ushort DAT_PENDINGXFERS = 0x0005;
		private const ushort DAT_STATUS = 0x0008;
		private const ushort DAT_USERINTERFACE = 0x0009;
		private const ushort DAT_CALLBACK = 0x0010;
		private const ushort DAT_IMAGENATIVEXFER = 0x0104;
		private const ushort MSG_GET = 0x0001;
		private const ushort MSG_GETDEFAULT = 0x0003;
		private const ushort MSG_GETFIRST = 0x0004;
		private const ushort MSG_GETNEXT = 0x0005;
		private const ushort MSG_RESET = 0x0007;
		private const ushort MSG_XFERREADY = 0x0101;
		private const ushort MSG_CLOSEDSREQ = 0x0102;
		private const ushort MSG_OPENDSM = 0x0301;
		private const ushort MSG_CLOSEDSM = 0x0302;
		private const ushort MSG_OPENDS = 0x0401;
		private const ushort MSG_CLOSEDS = 0x0402;
		private const ushort MSG_DISABLEDS = 0x0501;
		private const ushort MSG_ENABLEDS = 0x0502;
		private const ushort MSG_ENDXFER = 0x0701;
		private const ushort MSG_REGISTER_CALLBACK = 0x0902;
		private const ushort TWRC_SUCCESS = 0;
		private const ushort TWRC_FAILURE = 1;
		private const ushort TWRC_XFERDONE = 6;
		private const ushort TWRC_ENDOFLIST = 7;
		private const ushort TWCC_SUCCESS = 0;
		private const ushort TWCC_NODS = 3;
		private const ushort TWCC_MAXCONNECTIONS = 4;
		private const ushort TWCC_BADPROTOCOL = 9;
		private const ushort TWCC_SEQERROR = 11;

		private const int APP_ID = 1;
		private const int SOURCE_ID = 2;
		private const string SOURCE_NAME = "Folder scanner";
		private const int DIB_HEADER_SIZE = 40;
		private static readonly string[] PICTURES = new string[] { ".bmp", ".gif", ".jpeg", ".jpg", ".png", ".tif", ".tiff" };

		private static bool m_managerOpen;
		private static bool m_sourceOpen;
		private static bool m_enabled;
		private static DSMCallback m_callback;
		private static string m_picture;
		private static ushort m_condition = TWCC_SUCCESS;

		private Twain32()
		{
		}

		/// <summary>
		/// DAT_PARENT (MSG_OPENDSM, MSG_CLOSEDSM; data: the parent window) and DAT_IMAGENATIVEXFER
		/// (MSG_GET; data: the DIB handed back).
		/// </summary>
		public static ushort DSM_Entry(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, ref IntPtr data)
		{
			if (dg == DG_CONTROL && dat == DAT_PARENT && msg == MSG_OPENDSM)
			{
				origin.Id = APP_ID;
				m_managerOpen = true;
				return TWRC_SUCCESS;
			}
			if (dg == DG_CONTROL && dat == DAT_PARENT && msg == MSG_CLOSEDSM)
			{
				if (!m_managerOpen || m_sourceOpen)
					return Fail(TWCC_SEQERROR);
				m_managerOpen = false;
				return TWRC_SUCCESS;
			}
			if (dg == DG_IMAGE && dat == DAT_IMAGENATIVEXFER && msg == MSG_GET)
			{
				if (m_picture == null)
					return Fail(TWCC_SEQERROR);
				data = Dib(m_picture);
				return TWRC_XFERDONE;
			}
			return Fail(TWCC_BADPROTOCOL);
		}

		/// <summary>
		/// DAT_IDENTITY: the sources (MSG_GETFIRST, MSG_GETNEXT, MSG_GETDEFAULT) and opening and
		/// closing one (MSG_OPENDS, MSG_CLOSEDS). The folder scanner is there while its folder is.
		/// </summary>
		public static ushort DSM_Entry(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, TW_IDENTITY data)
		{
			if (!m_managerOpen)
				return Fail(TWCC_SEQERROR);
			if (dg != DG_CONTROL || dat != DAT_IDENTITY)
				return Fail(TWCC_BADPROTOCOL);
			switch (msg)
			{
				case MSG_GETFIRST:
					if (ScannerFolder() == null)
						return TWRC_ENDOFLIST;
					Describe(data);
					return TWRC_SUCCESS;
				case MSG_GETNEXT:
					return TWRC_ENDOFLIST;
				case MSG_GETDEFAULT:
					if (ScannerFolder() == null)
						return Fail(TWCC_NODS);
					Describe(data);
					return TWRC_SUCCESS;
				case MSG_OPENDS:
					if (m_sourceOpen)
						return Fail(TWCC_MAXCONNECTIONS);
					if (data.ProductName != SOURCE_NAME || ScannerFolder() == null)
						return Fail(TWCC_NODS);
					Describe(data);
					m_sourceOpen = true;
					return TWRC_SUCCESS;
				case MSG_CLOSEDS:
					if (!m_sourceOpen || m_enabled)
						return Fail(TWCC_SEQERROR);
					m_sourceOpen = false;
					m_callback = null;
					return TWRC_SUCCESS;
			}
			return Fail(TWCC_BADPROTOCOL);
		}

		/// <summary>
		/// DAT_CALLBACK, MSG_REGISTER_CALLBACK: the entry the open source calls.
		/// </summary>
		public static ushort DSM_Entry(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, TW_CALLBACK data)
		{
			if (!m_sourceOpen)
				return Fail(TWCC_SEQERROR);
			if (dg != DG_CONTROL || dat != DAT_CALLBACK || msg != MSG_REGISTER_CALLBACK)
				return Fail(TWCC_BADPROTOCOL);
			m_callback = data.CallBackProc;
			return TWRC_SUCCESS;
		}

		/// <summary>
		/// DAT_USERINTERFACE: MSG_ENABLEDS "scans" the folder's first picture and calls back at
		/// once; MSG_DISABLEDS ends the session.
		/// </summary>
		public static ushort DSM_Entry(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, TW_USERINTERFACE data)
		{
			if (dg != DG_CONTROL || dat != DAT_USERINTERFACE)
				return Fail(TWCC_BADPROTOCOL);
			if (msg == MSG_ENABLEDS)
			{
				if (!m_sourceOpen || m_enabled || m_callback == null)
					return Fail(TWCC_SEQERROR);
				m_enabled = true;
				string folder = ScannerFolder();
				m_picture = folder == null ? null : FirstPicture(folder);
				m_callback(dest, origin, DG_CONTROL, DAT_NULL, m_picture != null ? MSG_XFERREADY : MSG_CLOSEDSREQ, IntPtr.Zero);
				return TWRC_SUCCESS;
			}
			if (msg == MSG_DISABLEDS)
			{
				if (!m_enabled)
					return Fail(TWCC_SEQERROR);
				m_enabled = false;
				m_picture = null;
				return TWRC_SUCCESS;
			}
			return Fail(TWCC_BADPROTOCOL);
		}

		/// <summary>
		/// DAT_PENDINGXFERS: MSG_ENDXFER after a transfer, MSG_RESET to drop the rest. The source
		/// has one picture per session.
		/// </summary>
		public static ushort DSM_Entry(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, TW_PENDINGXFERS data)
		{
			if (dg != DG_CONTROL || dat != DAT_PENDINGXFERS || (msg != MSG_ENDXFER && msg != MSG_RESET))
				return Fail(TWCC_BADPROTOCOL);
			if (!m_enabled)
				return Fail(TWCC_SEQERROR);
			m_picture = null;
			data.Count = 0;
			return TWRC_SUCCESS;
		}

		/// <summary>
		/// DAT_STATUS, MSG_GET: the condition code of the last failure (then cleared).
		/// </summary>
		public static ushort DSM_Entry(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, TW_STATUS data)
		{
			if (dg != DG_CONTROL || dat != DAT_STATUS || msg != MSG_GET)
				return Fail(TWCC_BADPROTOCOL);
			data.ConditionCode = m_condition;
			m_condition = TWCC_SUCCESS;
			return TWRC_SUCCESS;
		}

		private static ushort Fail(ushort condition)
		{
			m_condition = condition;
			return TWRC_FAILURE;
		}

		private static void Describe(TW_IDENTITY source)
		{
			source.Id = SOURCE_ID;
			source.Version.MajorNum = 1;
			source.Version.MinorNum = 0;
			source.Version.Info = "1.0";
			source.ProtocolMajor = 2;
			source.ProtocolMinor = 1;
			source.SupportedGroups = (int)(DG_CONTROL | DG_IMAGE) | DF_DS2;
			source.Manufacturer = "PrivaVio";
			source.ProductFamily = "Stand-in";
			source.ProductName = SOURCE_NAME;
		}

		/// <summary>
		/// The folder that Scanner@Location of the preferences names (relative to the program's
		/// folder), or null when it names none or the folder is not there.
		/// </summary>
		private static string ScannerFolder()
		{
			XmlNodeList nodes = Preferencer.Instance == null ? null : Preferencer.Instance.GetElementsByTagName("Scanner");
			XmlAttribute location = nodes == null || nodes.Count == 0 ? null : nodes[0].Attributes["Location"];
			if (location == null || location.Value.Trim().Length == 0)
				return null;
			string folder = location.Value.Replace('\\', Path.DirectorySeparatorChar);
			if (!Path.IsPathRooted(folder))
				folder = Path.Combine(Preferencer.CurrentDir, folder);
			return Directory.Exists(folder) ? folder : null;
		}

		/// <summary>
		/// The first picture file of the folder by name, or null.
		/// </summary>
		private static string FirstPicture(string folder)
		{
			string[] files = Directory.GetFiles(folder);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string file in files)
			{
				if (Array.IndexOf(PICTURES, Path.GetExtension(file).ToLower()) >= 0)
					return file;
			}
			return null;
		}

		/// <summary>
		/// The picture as a 24 bit bottom-up DIB: BITMAPINFOHEADER, then the rows from the bottom,
		/// each padded to 4 bytes.
		/// </summary>
		private static IntPtr Dib(string file)
		{
			using (Bitmap picture = new Bitmap(file))
			using (Bitmap bmp = picture.Clone(new Rectangle(0, 0, picture.Width, picture.Height), PixelFormat.Format24bppRgb))
			{
				int width = bmp.Width;
				int height = bmp.Height;
				int stride = (width * 3 + 3) & ~3;
				IntPtr dib = Marshal.AllocHGlobal(DIB_HEADER_SIZE + stride * height);
				Marshal.WriteInt32(dib, 0, DIB_HEADER_SIZE);
				Marshal.WriteInt32(dib, 4, width);
				Marshal.WriteInt32(dib, 8, height);
				Marshal.WriteInt16(dib, 12, 1);
				Marshal.WriteInt16(dib, 14, 24);
				Marshal.WriteInt32(dib, 16, 0);
				Marshal.WriteInt32(dib, 20, stride * height);
				Marshal.WriteInt32(dib, 24, (int)Math.Round(picture.HorizontalResolution / 0.0254));
				Marshal.WriteInt32(dib, 28, (int)Math.Round(picture.VerticalResolution / 0.0254));
				Marshal.WriteInt32(dib, 32, 0);
				Marshal.WriteInt32(dib, 36, 0);
				BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
				byte[] row = new byte[stride];
				for (int y = 0; y < height; y++)
				{
					Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), row, 0, width * 3);
					Marshal.Copy(row, 0, new IntPtr(dib.ToInt64() + DIB_HEADER_SIZE + (long)(height - 1 - y) * stride), stride);
				}
				bmp.UnlockBits(data);
				return dib;
			}
		}
	}
}
