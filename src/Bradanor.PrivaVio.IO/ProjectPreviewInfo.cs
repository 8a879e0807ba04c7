using System;
using System.Drawing;
using System.IO;

namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Reads the header of a project file (.hpr): the title "HMPRJ\0", the format version and the
	/// preview picture that follows them.
	/// </summary>
	public class ProjectPreviewInfo
	{
		#region Constants
		private const string HM_FILE_PRJ_TITLE = "HMPRJ\0";
		private const int HM_FILE_PRJ_VERSION100 = 100;
		private const int HM_FILE_PRJ_VERSION101 = 101;
		private const int HM_FILE_PRJ_VERSION102 = 102;
		private const int HM_FILE_PRJ_VERSION103 = 103;
		#endregion

		#region Static functions
		/// <summary>
		/// Reads the title and the version from the current position. The stream is left after
		/// the version, where the preview block starts, unless rewind is set; then it is put back
		/// where it was.
		/// </summary>
		public static VersionInfo GetVersionInfo(FileStream stream, bool rewind)
		{
			if (stream == null)
				return VersionInfo.NotExist;

			long start = stream.Position;
			VersionInfo result = VersionInfo.BadVersion;
			try
			{
				BinaryReader reader = new BinaryReader(stream);
				string title = new string(reader.ReadChars(HM_FILE_PRJ_TITLE.Length));
				if (title == HM_FILE_PRJ_TITLE)
				{
					int version = reader.ReadInt32();
					if (version == HM_FILE_PRJ_VERSION100 || version == HM_FILE_PRJ_VERSION101)
						result = VersionInfo.OldVersion;
					else if (version == HM_FILE_PRJ_VERSION102 || version == HM_FILE_PRJ_VERSION103)
						result = VersionInfo.NewVersion;
				}
			}
			catch (Exception)
			{
				result = VersionInfo.BadVersion;
			}
			if (rewind)
				stream.Seek(start, SeekOrigin.Begin);
			return result;
		}

		/// <summary>
		/// The preview picture kept in a project file, or null when the file is missing, is no
		/// project or holds no preview.
		/// </summary>
		public static Image GetProjectPreview(string strFileName)
		{
			if (!File.Exists(strFileName))
				return null;
			try
			{
				using (FileStream fstream = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
				{
					VersionInfo ver = GetVersionInfo(fstream, false);
					if (ver != VersionInfo.NewVersion && ver != VersionInfo.OldVersion)
						return null;

					BinaryReader reader = new BinaryReader(fstream);
					int length = reader.ReadInt32();
					if (length <= 0)
						return null;
					using (MemoryStream mStream = new MemoryStream(reader.ReadBytes(length)))
					using (Image image = Image.FromStream(mStream))
					{
						return new Bitmap(image);
					}
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
		#endregion
	}
}
