#region Using directives

using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Bradanor.PrivaVio.IO;
using Bradanor.PrivaVio.Core;
using Twain;

#endregion

namespace Bradanor.PrivaVio.Scan
{
	/// <summary>
	/// Takes a photo from a scanner through TWAIN: the data source manager (DSM_Entry of
	/// twain_32.dll; under Mono the stand-in Twain.Twain32) lists the sources and opens the
	/// default one, which shows its own dialog and calls back (TWAIN 2) when a picture is ready or
	/// the dialog was closed. The picture comes as a native transfer (a DIB), kept as a .bmp file.
	/// </summary>
	public sealed class Scanning
	{
		#region Constants (twain.h)

		private const uint DG_CONTROL = 0x0001;
		private const uint DG_IMAGE = 0x0002;
		private const int DF_APP2 = 0x20000000;
		private const ushort DAT_IDENTITY = 0x0003;
		private const ushort DAT_PARENT = 0x0004;
		private const ushort DAT_PENDINGXFERS = 0x0005;
		private const ushort DAT_STATUS = 0x0008;
		private const ushort DAT_USERINTERFACE = 0x0009;
		private const ushort DAT_CALLBACK = 0x0010;
		private const ushort DAT_IMAGENATIVEXFER = 0x0104;
		private const ushort MSG_NULL = 0x0000;
		private const ushort MSG_GET = 0x0001;
		private const ushort MSG_GETDEFAULT = 0x0003;
		private const ushort MSG_GETFIRST = 0x0004;
		private const ushort MSG_RESET = 0x0007;
		private const ushort MSG_XFERREADY = 0x0101;
		private const ushort MSG_OPENDSM = 0x0301;
		private const ushort MSG_CLOSEDSM = 0x0302;
		private const ushort MSG_OPENDS = 0x0401;
		private const ushort MSG_CLOSEDS = 0x0402;
		private const ushort MSG_DISABLEDS = 0x0501;
		private const ushort MSG_ENABLEDS = 0x0502;
		private const ushort MSG_ENDXFER = 0x0701;
		private const ushort MSG_REGISTER_CALLBACK = 0x0902;
		private const ushort TWRC_SUCCESS = 0;
		private const ushort TWRC_CHECKSTATUS = 2;
		private const ushort TWRC_CANCEL = 3;
		private const ushort TWRC_XFERDONE = 6;
		private const ushort TWCC_MAXCONNECTIONS = 4;

		private const int BI_BITFIELDS = 3;
		private const int FILE_HEADER_SIZE = 14;

		#endregion

		#region Members

		private static TW_IDENTITY m_appId;
		/// <summary>
		/// The message of the source's last callback; MSG_NULL while none came.
		/// </summary>
		private static volatile ushort m_sourceMessage;
		/// <summary>
		/// Kept here so the delegate the source holds is not collected.
		/// </summary>
		private static DSMCallback m_callback = new DSMCallback(SourceCallback);

		#endregion

		private Scanning()
		{
		}

		#region Properties

		/// <summary>
		/// True when TWAIN lists a scanner.
		/// </summary>
		public static bool HasValidScanners
		{
			get { return FindSource(MSG_GETFIRST); }
		}

		/// <summary>
		/// True when TWAIN has a default scanner to scan with now.
		/// </summary>
		public static bool CanScan
		{
			get { return FindSource(MSG_GETDEFAULT); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Scans one picture with the default scanner, whose dialog the work area's window owns,
		/// into bmpFile (a .bmp). UserCancelled when the dialog was closed without a picture,
		/// DeviceBusy when the scanner is open elsewhere, Failure for any other refusal.
		/// </summary>
		public static ScanResult Scan(WorkArea workArea, string bmpFile)
		{
			Form form = workArea.FindForm();
			IntPtr window = form != null ? form.Handle : workArea.Handle;
			if (!OpenManager(ref window))
				return ScanResult.Failure;
			try
			{
				TW_IDENTITY source = new TW_IDENTITY();
				if (Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_IDENTITY, MSG_GETDEFAULT, source) != TWRC_SUCCESS)
					return ScanResult.Failure;
				if (Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_IDENTITY, MSG_OPENDS, source) != TWRC_SUCCESS)
					return ConditionCode(null) == TWCC_MAXCONNECTIONS ? ScanResult.DeviceBusy : ScanResult.Failure;
				try
				{
					return Acquire(source, window, bmpFile);
				}
				finally
				{
					Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_IDENTITY, MSG_CLOSEDS, source);
				}
			}
			finally
			{
				Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_PARENT, MSG_CLOSEDSM, ref window);
			}
		}

		/// <summary>
		/// Opens the data source manager for this program.
		/// </summary>
		private static bool OpenManager(ref IntPtr window)
		{
			m_appId = new TW_IDENTITY();
			m_appId.Version.MajorNum = 1;
			m_appId.Version.MinorNum = 0;
			m_appId.Version.Info = "PrivaVio";
			m_appId.ProtocolMajor = 2;
			m_appId.ProtocolMinor = 1;
			m_appId.SupportedGroups = (int)(DG_CONTROL | DG_IMAGE) | DF_APP2;
			m_appId.Manufacturer = "Bradanor";
			m_appId.ProductFamily = "PrivaVio";
			m_appId.ProductName = "PrivaVio";
			return Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_PARENT, MSG_OPENDSM, ref window) == TWRC_SUCCESS;
		}

		/// <summary>
		/// True when the manager gives a source for the message (the first or the default one).
		/// </summary>
		private static bool FindSource(ushort msg)
		{
			IntPtr window = IntPtr.Zero;
			if (!OpenManager(ref window))
				return false;
			try
			{
				return Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_IDENTITY, msg, new TW_IDENTITY()) == TWRC_SUCCESS;
			}
			finally
			{
				Twain32.DSM_Entry(m_appId, null, DG_CONTROL, DAT_PARENT, MSG_CLOSEDSM, ref window);
			}
		}

		private static ushort ConditionCode(TW_IDENTITY source)
		{
			TW_STATUS status = new TW_STATUS();
			Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_STATUS, MSG_GET, status);
			return status.ConditionCode;
		}

		/// <summary>
		/// Shows the open source's dialog and waits for its callback; a ready picture is taken.
		/// </summary>
		private static ScanResult Acquire(TW_IDENTITY source, IntPtr window, string bmpFile)
		{
			TW_CALLBACK callback = new TW_CALLBACK();
			callback.CallBackProc = m_callback;
			if (Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_CALLBACK, MSG_REGISTER_CALLBACK, callback) != TWRC_SUCCESS)
				return ScanResult.Failure;

			TW_USERINTERFACE ui = new TW_USERINTERFACE();
			ui.ShowUI = 1;
			ui.ModalUI = 1;
			ui.hParent = window;
			m_sourceMessage = MSG_NULL;
			ushort rc = Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_USERINTERFACE, MSG_ENABLEDS, ui);
			if (rc != TWRC_SUCCESS && rc != TWRC_CHECKSTATUS)
				return ScanResult.Failure;
			try
			{
				while (m_sourceMessage == MSG_NULL)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
				if (m_sourceMessage != MSG_XFERREADY)
					return ScanResult.UserCancelled;
				return Transfer(source, bmpFile);
			}
			finally
			{
				Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_USERINTERFACE, MSG_DISABLEDS, ui);
			}
		}

		/// <summary>
		/// Takes the ready picture (a native transfer) into bmpFile and drops any further ones.
		/// </summary>
		private static ScanResult Transfer(TW_IDENTITY source, string bmpFile)
		{
			IntPtr dib = IntPtr.Zero;
			ushort rc = Twain32.DSM_Entry(m_appId, source, DG_IMAGE, DAT_IMAGENATIVEXFER, MSG_GET, ref dib);
			TW_PENDINGXFERS pending = new TW_PENDINGXFERS();
			if (rc != TWRC_XFERDONE)
			{
				Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_PENDINGXFERS, MSG_RESET, pending);
				return rc == TWRC_CANCEL ? ScanResult.UserCancelled : ScanResult.Failure;
			}
			try
			{
				SaveDib(dib, bmpFile);
			}
			finally
			{
				Marshal.FreeHGlobal(dib);
			}
			Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_PENDINGXFERS, MSG_ENDXFER, pending);
			if (pending.Count != 0)
				Twain32.DSM_Entry(m_appId, source, DG_CONTROL, DAT_PENDINGXFERS, MSG_RESET, pending);
			return ScanResult.Success;
		}

		/// <summary>
		/// Writes a DIB (BITMAPINFOHEADER, colour masks or table, pixels) as a .bmp file: the
		/// 14-byte BITMAPFILEHEADER, then the DIB as it is.
		/// </summary>
		private static void SaveDib(IntPtr dib, string bmpFile)
		{
			int headerSize = Marshal.ReadInt32(dib, 0);
			int width = Marshal.ReadInt32(dib, 4);
			int height = Marshal.ReadInt32(dib, 8);
			int bitCount = Marshal.ReadInt16(dib, 14);
			int compression = Marshal.ReadInt32(dib, 16);
			int imageSize = Marshal.ReadInt32(dib, 20);
			int colors = Marshal.ReadInt32(dib, 32);
			if (colors == 0 && bitCount <= 8)
				colors = 1 << bitCount;
			if (imageSize == 0)
				imageSize = ((width * bitCount + 31) / 32) * 4 * Math.Abs(height);
			int bitsOffset = headerSize + (compression == BI_BITFIELDS ? 12 : 0) + colors * 4;
			byte[] block = new byte[bitsOffset + imageSize];
			Marshal.Copy(dib, block, 0, block.Length);
			using (BinaryWriter writer = new BinaryWriter(new FileStream(bmpFile, FileMode.Create)))
			{
				writer.Write((byte)'B');
				writer.Write((byte)'M');
				writer.Write(FILE_HEADER_SIZE + block.Length);
				writer.Write(0);
				writer.Write(FILE_HEADER_SIZE + bitsOffset);
				writer.Write(block);
			}
		}

		/// <summary>
		/// The source's callback: only notes the message, as TWAIN asks.
		/// </summary>
		private static ushort SourceCallback(TW_IDENTITY origin, TW_IDENTITY dest, uint dg, ushort dat, ushort msg, IntPtr data)
		{
			m_sourceMessage = msg;
			return TWRC_SUCCESS;
		}

		#endregion
	}
}
