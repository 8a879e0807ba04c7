/*
 * Reads part files in two formats and provides static helpers for locating part folders and for
 * handling images whose alpha is kept as a separate mask. Open first tries a fixed binary header
 * (title plus version 100 or 101). If that fails, it deserializes a LayerInfo with
 * BinaryFormatter. The outcome is recorded in m_eVersionInfo, and the part info in
 * m_FileHeader100. LoadHMImage branches on that state: legacy files yield an RGB image and a mask
 * read from header offsets and merged into 32bpp ARGB, while serialized files yield the LayerInfo
 * paint image. Folder lookup chains a database path, a built-in default table, the application or
 * user-parts directory, a stored data location and finally a folder prompt.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using Bradanor.PrivaVio.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Security.AccessControl;
using System.Management;

namespace Bradanor.PrivaVio.IO
{
    #region Version100

    /// <summary>
    /// Instances are stateful: Open must be called first, because LoadHMImage reads through the
    /// m_File stream and the format state that Open leaves behind.
    /// </summary>
    public class HMFilePart
    {
        #region Part_Constants
        /// <summary>
        /// MIME strings returned by MimeTypeFromImageFormat and matched against installed GDI+
        /// encoders in FindCodecForType.
        /// </summary>
        private static string MIME_JPEG = "image/jpeg";
        private static string MIME_PJPEG = "image/pjpeg";
        private static string MIME_GIF = "image/gif";
        private static string MIME_BMP = "image/bmp";
        private static string MIME_TIFF = "image/tiff";
        private static string MIME_PNG = "image/x-png";

        // Title of original file
        private const string HM_FILE_PART_TITLE = "HMFP\x00";

        // FilePart version of original file
        private const int HM_FILE_PART_VERSION_100 = 100;
        /// <summary>
        /// A version 101 file carries a second header after the first, read into m_FileHeader101,
        /// which supplies the offset of additional images that bounds the alpha mask.
        /// </summary>
        private const int HM_FILE_PART_VERSION_101 = 101;
        #endregion

        #region Part_Variables
        /// <summary>
        /// Legacy header holding the image offsets; its part_info is also overwritten after a
        /// serialized file is opened, so PartInfo works for both formats.
        /// </summary>
        private SHMFPHeader100 m_FileHeader100;
        /// <summary>
        /// Extended header; Open zeroes nAdditionalImagesOffset for version 100 so LoadHMImage
        /// reads the mask up to the end of the file instead.
        /// </summary>
        private SHMFPHeader101 m_FileHeader101;
        /// <summary>
        /// Stream kept open between Open and LoadHMImage; the legacy branch of LoadHMImage closes
        /// it, after which CanRead is false and a second call returns false until Open is called
        /// again.
        /// </summary>
        private FileStream m_File;
        /// <summary>
        /// Chooses the LoadHMImage branch: OldVersion for header-based files, NewVersion for
        /// deserialized ones, BadVersion when neither worked.
        /// </summary>
        private VersionInfo m_eVersionInfo;
        /// <summary>
        /// Cached layer whose PaintImage LoadHMImage uses directly when set; Open resets it to
        /// null.
        /// </summary>
        private LayerInfo m_layerInfo;
        #endregion

        #region Property Staffs
        /// <summary>
        /// Part info of the last opened file, taken either from the legacy header or from the
        /// deserialization surrogate in Open.
        /// </summary>
        public SPartInfo PartInfo
        {
            get
            {
                return m_FileHeader100.part_info;
            }
        }
        #endregion

        #region Stated Mechanism
        /// <summary>
        /// Releases the stream if the caller never called Close.
        /// </summary>
        ~HMFilePart()
        {
            if (m_File != null)
            {
                m_File.Close();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Starts with no open file and the NotExist state, so Open must run before any image is
        /// loaded.
        /// </summary>
        public HMFilePart()
        {
            m_FileHeader100 = new SHMFPHeader100(0);
            m_FileHeader101 = new SHMFPHeader101(0);
            m_File = null;
            m_eVersionInfo = VersionInfo.NotExist;
        }
        #endregion

        #region Static Calculation

        /// <summary>
        /// Maps a part type (and, for hair, the first subtype entry) to a built-in folder relative
        /// to a base directory; unknown types and unknown hair subtypes fall back to the My Parts
        /// folder.
        /// </summary>
        public static string GetDefaultPath(Bradanor.PrivaVio.IO.SPartInfo partInfo)
        {
            string partPath = string.Empty;
            // The leading backslash on each path is stripped by CatalogFromPart before combining,
            // so these act as relative paths.
            switch ((EpiTypes)partInfo.type)
            {
                case EpiTypes.PitHair:
                    switch ((EpiSubtypes)partInfo.subtype[0])
                    {
                        case EpiSubtypes.PitFemale:
                            partPath = "\\Data\\Parts\\HairsFemale";
                            break;
                        case EpiSubtypes.PitMale:
                            partPath = "\\Data\\Parts\\HairsMale";
                            break;
                        case EpiSubtypes.PitChildren:
                            partPath = "\\Data\\Parts\\HairsChild";
                            break;
                        default:
                            partPath = "\\Data\\My Parts";
                            break;
                    }
                    break;
                case EpiTypes.PitBeard:
                    partPath = "\\Data\\Parts\\Beards";
                    break;
                case EpiTypes.PitEarRing:
                    partPath = "\\Data\\Parts\\EarRings";
                    break;
                case EpiTypes.PitGlasses:
                    partPath = "\\Data\\Parts\\Glasses";
                    break;
                case EpiTypes.PitEyebrow:
                    partPath = "\\Data\\Parts\\Eyebrow";
                    break;
                case EpiTypes.PitHat:
                    partPath = "\\Data\\Parts\\Hats";
                    break;
                case EpiTypes.PitEyelash:
                    partPath = "\\Data\\Parts\\EyeLash";
                    break;
                case EpiTypes.PitLips:
                    partPath = "\\Data\\Parts\\Lips";
                    break;
                case EpiTypes.PitEeyeshade:
                    partPath = "\\Data\\Parts\\Eyeshade";
                    break;
                case EpiTypes.PitLens:
                    partPath = "\\Data\\Parts\\Lens";
                    break;
                case EpiTypes.PitRouge:
                    partPath = "\\Data\\Parts\\Rouge";
                    break;
                case EpiTypes.PitNecklace:
                    partPath = "\\Data\\Parts\\NeckLaces";
                    break;
                case EpiTypes.PitAccess:
                    partPath = "\\Data\\Parts\\Access";
                    break;
                case EpiTypes.PitStyle:
                    partPath = "\\Data\\Styles";
                    break;
                case EpiTypes.PitUndefined:
                default:
                    partPath = "\\Data\\My Parts";
                    break;
            }

            return partPath;
        }

        /// <summary>
        /// Looks up the priority for the part's type id in part_items; it yields 1 when there is no
        /// row, the value is NULL, or any exception occurs.
        /// </summary>
        public static int PriorityFromPart(SPartInfo partInfo)
        {
            System.Data.OleDb.OleDbConnection conn = null;
            int iPriority = 1;
            try
            {
                conn = new System.Data.OleDb.OleDbConnection(HMHelper.ConnectionString);
                conn.Open();
                // OleDb binds "?" placeholders by position, so the parameter name added below has
                // no effect on matching.
                using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("SELECT priority FROM part_items WHERE part_item_id = ?", conn))
                {
                    cmd.Parameters.Add("@part_item_id", System.Data.OleDb.OleDbType.Integer).Value = partInfo.type;
                    object obj = cmd.ExecuteScalar();
                    if (obj != null && obj != DBNull.Value)
                    {
                        iPriority = Convert.ToInt32(obj);
                    }
                }
                return iPriority;
            }
            catch (Exception e)
            {
                return 1;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Looks up the shadow flag for the part's type id; a missing row or NULL gives true, but
        /// any exception gives false.
        /// </summary>
        public static bool ShadowFromPart(SPartInfo partInfo)
        {
            System.Data.OleDb.OleDbConnection conn = null;
            bool shadow = true;
            try
            {
                conn = new System.Data.OleDb.OleDbConnection(HMHelper.ConnectionString);
                conn.Open();
                using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("SELECT shadow FROM part_items WHERE part_item_id = ?", conn))
                {
                    cmd.Parameters.Add("@part_item_id", System.Data.OleDb.OleDbType.Integer).Value = partInfo.type;
                    object obj = cmd.ExecuteScalar();
                    if (obj != null && obj != DBNull.Value)
                    {
                        shadow = Convert.ToBoolean(obj);
                    }
                }
                return shadow;
            }
            catch (Exception e)
            {
                return false;
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// Shorthand with no directory creation, the application folder as base, and the prompt
        /// enabled.
        /// </summary>
        public static string CatalogFromPart(SPartInfo partInfo)
        {
            return CatalogFromPart(partInfo, false, false);
        }

		/// <summary>
		/// Returns the folder stored for the part's type id, or the row with id 0 when none exists;
		/// every database error is swallowed and leaves an empty string, which CatalogFromPart
		/// replaces with GetDefaultPath.
		/// </summary>
		public static string PathFromPart(SPartInfo partInfo)
        {
            System.Data.OleDb.OleDbConnection conn = null;
            string partPath = string.Empty;

            try
            {
                conn = new System.Data.OleDb.OleDbConnection(HMHelper.ConnectionString);
                conn.Open();
                using (System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand("SELECT part_item_path FROM part_items WHERE part_item_id = ?", conn))
                {
                    cmd.Parameters.Add("@part_item_id", System.Data.OleDb.OleDbType.Integer).Value = partInfo.type;
                    object obj = cmd.ExecuteScalar();
                    if (obj != null && obj != DBNull.Value)
                    {
                        partPath = obj.ToString();
                    }
                    // Fixes a bug where the path to a hair in empty and such a situation occurs when a part is removed
                    // and Hm - loads because of missing entry in the database crashes 
                    // after this modification, folder with default files is taken instead, as in many other cases..... 
                    else 
                    {
                        cmd.CommandText = "SELECT part_item_path" +
                            " FROM part_items WHERE part_item_id = 0";
                        // The id 0 query has no placeholder, so the earlier parameter must be
                        // removed before executing.
                        cmd.Parameters.Clear();
                        obj = cmd.ExecuteScalar();
                        if (obj != null && obj != DBNull.Value)
                        {
                            partPath = obj.ToString();
                        }
                    }

                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                if (conn != null) conn.Close();
            }
            return partPath;
        }

        /// <summary>
        /// Takes the user-part choice from the part info itself, so user parts resolve under the
        /// configured My Parts location.
        /// </summary>
        public static string CatalogFromPart(SPartInfo partInfo, bool createIfNotExist)
        {
            return CatalogFromPart(partInfo, createIfNotExist, partInfo.user_part);
        }

        public static string CatalogFromPart(SPartInfo partInfo, bool createIfNotExist, bool userPart)
        {
            return CatalogFromPart(partInfo, createIfNotExist, userPart, true);
        }

        /// <summary>
        /// Resolves a part folder in stages: base directory plus catalog, then the stored data
        /// location plus catalog, then a user prompt loop, and finally optional creation. For
        /// example, base C:\App with catalog \Data\Parts\Beards becomes Data\Parts\Beards and then
        /// C:\App\Data\Parts\Beards.
        /// </summary>
        public static string CatalogFromPart(SPartInfo partInfo, bool createIfNotExist, bool userPart, bool showDialog)
        {
            string catalog = string.Empty;
            string currentDir = Path.GetDirectoryName(Application.ExecutablePath);
            if (userPart)
            {
                // User parts live under the configured My Parts location relative to
                // Preferencer.CurrentDir instead of the executable folder.
                currentDir = Path.Combine(Preferencer.CurrentDir, Preferencer.Instance.GetAttribute(XmlNodes.MyPartsPath, XmlAttributes.Location).ToString());
            }
            // The trailing separator is trimmed so every later combination produces exactly one
            // backslash.
            if (currentDir.EndsWith("\\"))
            {
                currentDir = currentDir.Substring(0, currentDir.Length - 1);
            }

            // A database path wins; the built-in table is used only when PathFromPart returns
            // empty.
            catalog = PathFromPart(partInfo);
            if (catalog == string.Empty)
            {
                catalog = GetDefaultPath(partInfo);
            }

            // The default paths start with a backslash, which Path.Combine takes as a root.
            catalog = catalog.TrimStart('\\');
            string fixedCatalog = Path.Combine(currentDir, catalog);
            
            if (Directory.Exists(fixedCatalog))
            {
                return fixedCatalog;
            }
            else
            {
                // Without the prompt, the combined path is returned even though it does not exist;
                // the caller must check it.
                if (!showDialog)
                {
                    return fixedCatalog;
                }

                object userCatalog = HMHelper.DataLocationInReg;

                string pathInReg = string.Empty;

                if (userCatalog != null)
                {
                    pathInReg = userCatalog.ToString();
                    if (pathInReg.EndsWith("\\"))
                    {
                        pathInReg = pathInReg.Substring(0, pathInReg.Length - 1);
                    }
                }

                // A previously stored data location is tried silently before asking the user.
                if (userCatalog != null && catalog != string.Empty && Directory.Exists(Path.Combine(pathInReg, catalog)))
                {
                    return Path.Combine(pathInReg, catalog);
                }                
                else
                {
                    #region Show Dialog
                    // Repeats until the user answers No, cancels the folder dialog, or picks a
                    // folder that contains the catalog; only a successful pick returns from inside
                    // the loop.
                    while (true)
                    {
                        string messageText = Localizer.Instance.GetString(XmlNodes.PartsLocationNotFound);
                        // Falls back to a built-in message when the localizer has no text for this
                        // key; the {0} slot receives the location being tried.
                        if (messageText == string.Empty)
                        messageText = "Parts location at given path {0} not found ! Press 'Yes' to point location.";

                        messageText = string.Format(messageText, userCatalog == null ? "" : pathInReg + catalog);
                        
                        DialogResult dr = MessageBox.Show(messageText,
                            Localizer.Instance.GetString(XmlNodes.ApplicationName),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (dr != DialogResult.Yes)
                        {
                            break;
                        }

                        FolderBrowserDialog fbd = new FolderBrowserDialog();
                        if (fbd.ShowDialog() != DialogResult.OK)
                        {
                            break;
                        }

                        pathInReg = fbd.SelectedPath;

                        // Path.Combine() had to be used... Otherwise, damn!
                        if (pathInReg.EndsWith("\\"))
                        {
                            pathInReg = pathInReg.Substring(0, pathInReg.Length - 1);
                        }
                        if (Directory.Exists(Path.Combine(pathInReg, catalog)))
                        {
                            // Stores the chosen base so later lookups succeed at the
                            // stored-location step without prompting again.
                            HMHelper.DataLocationInReg = pathInReg;
                            // Path was modified here....
                            return Path.Combine(pathInReg, catalog);
                        }
                        else
                        {
                            // A failed pick becomes the location shown in the next message, and
                            // makes that message non-empty even when nothing was stored before.
                            userCatalog = pathInReg;
                        }
                    }
                    #endregion
                }

                // Reached after the prompt is abandoned; the folder under the original base is
                // either created or reported as an empty string.
                if (createIfNotExist)
                {
                    Directory.CreateDirectory(fixedCatalog);
                    return fixedCatalog;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Combines the configured My Parts location under Preferencer.CurrentDir with the
        /// configured Styles folder name.
        /// </summary>
        public static string CatalogForUserStyle
        {
            get
            {
                string styleFolder = Preferencer.Instance.GetAttribute(XmlNodes.Styles, XmlAttributes.Location).ToString();
                string root = Path.Combine(Preferencer.CurrentDir, Preferencer.Instance.GetAttribute(XmlNodes.MyPartsPath, XmlAttributes.Location).ToString());
                return Path.Combine(root, styleFolder);
            }
        }

        #region function: ExistInCDROM
        /// <summary>
        /// Searches drives reported by WMI with DriveType 5 (compact disc) and returns the first
        /// one containing the relative folder.
        /// </summary>
        public static bool ExistInCDROM(string relativePath, out string cdPath)
        {
            cdPath = string.Empty;
            ManagementObjectSearcher query =
                new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk WHERE DriveType=" +
                    5.ToString());
            ManagementObjectCollection cds = query.Get();
            foreach (ManagementObject drive in cds)
            {
                // Drive names come without a trailing backslash, so relativePath must begin with
                // one; for example, D: plus \Data gives D:\Data.
                if (Directory.Exists(drive["Name"].ToString() + relativePath))
                {
                    cdPath = drive["Name"].ToString() + relativePath;
                    return true;
                }
            }
            return false;
        }
        #endregion


        #endregion
        #region function: GetAlphaImage
        /// <summary>
        /// Produces an image that holds only the alpha byte of each pixel, with RGB cleared; for
        /// example, 0x80336699 becomes 0x80000000. Non-32bpp-ARGB input returns null.
        /// </summary>
        public static unsafe Image GetAlphaImage(Image img)
        {
            if (img == null || (img.PixelFormat != PixelFormat.Format32bppArgb))
            {
                return null;
            }

            Bitmap alphaImage = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);

            BitmapData bmpOriginalData = ((Bitmap)img).LockBits(new Rectangle(0, 0, img.Width, img.Height),
                ImageLockMode.ReadWrite, img.PixelFormat);

            BitmapData bmpAlphaData = alphaImage.LockBits(new Rectangle(0, 0, alphaImage.Width, alphaImage.Height),
                ImageLockMode.ReadWrite, alphaImage.PixelFormat);

            uint* pOriginal = (uint*)bmpOriginalData.Scan0.ToPointer();
            uint* pAlpha = (uint*)bmpAlphaData.Scan0.ToPointer();

            // Both buffers are 32bpp, so each pixel is one uint and rows are packed; Width*Height
            // iterations cover the whole image.
            for (int i = 0; i < bmpOriginalData.Height * bmpOriginalData.Width; i++)
            {
                pAlpha[i] = 0xFF000000 & pOriginal[i];
            }

            ((Bitmap)img).UnlockBits(bmpOriginalData);
            alphaImage.UnlockBits(bmpAlphaData);

            return alphaImage;
        }

        #endregion

        #region function: BinGetAlpha
        /// <summary>
        /// Encodes the alpha-only version of an image as PNG; empty input gives an empty array, and
        /// so does input that does not decode as 32bpp ARGB, because GetAlphaImage then returns
        /// null.
        /// </summary>
        public static byte[] BinGetAlpha(byte[] binImage)
        {
            if (binImage == null || (binImage.Length == 0) )
            {
                return new byte[0];
            }

            Image alphaImage = GetAlphaImage(ConvertByteArrayToImage(binImage));

            return ConvertImageToByteArray(alphaImage, ImageFormat.Png);
        }
        #endregion

        #region function: BinChangeImageFormat
        /// <summary>
        /// Decodes the bytes and re-encodes them in the requested format; empty input gives an
        /// empty array.
        /// </summary>
        public static byte[] BinChangeImageFormat(byte[] binImage, ImageFormat imgFormat)
        {
            if (binImage == null || (binImage.Length == 0) )
            {
                return new byte[0];
            }

            // The stream is left open because GDI+ requires the source stream to stay alive for
            // the lifetime of an image created from it.
            MemoryStream ms = new MemoryStream(binImage);
            Image img = Image.FromStream(ms);

            return ConvertImageToByteArray(img, imgFormat);
        }

        #endregion

        #region function: ChangeImageFormat
        /// <summary>
        /// Round-trips the image through an encoder of the requested format and decodes the result,
        /// so the returned image carries that format's encoding, for example JPEG loss.
        /// </summary>
        public static Image ChangeImageFormat(byte[] binImage, ImageFormat imgFormat)
        {
            if (binImage == null || (binImage.Length == 0) )
            {
                return null;
            }

            MemoryStream ms = new MemoryStream(binImage);
            Image img = Image.FromStream(ms);

            ms = new MemoryStream();
            img.Save(ms, imgFormat);
            img = Image.FromStream(ms);

            return img;

        }

        #endregion

        #region function: BinCombineAlpha
        /// <summary>
        /// Applies the alpha of a mask image to an original and returns PNG bytes. The original is
        /// converted to 32bpp ARGB first, while the mask is read in its decoded format. Either
        /// input empty gives an empty array.
        /// </summary>
        public static unsafe byte[] BinCombineAlpha(byte[] binOriginalImage, byte[] binAlphaImage)
        {
            byte[] result = new byte[0];

            if (binOriginalImage == null || (binOriginalImage.Length == 0) ||
                binAlphaImage == null || (binAlphaImage.Length == 0) )
            {
                return result;
            }

            Bitmap originalImage = (Bitmap)ConvertByteArrayToImage(binOriginalImage);
            if (originalImage.PixelFormat != PixelFormat.Format32bppArgb)
            {
                originalImage = (Bitmap)ChangeBpp(originalImage, PixelFormat.Format32bppArgb);
            }
            Bitmap alphaImage = (Bitmap)ConvertByteArrayToImage(binAlphaImage);

            BitmapData bmpOriginalData = originalImage.LockBits(new Rectangle(0, 0, originalImage.Width, originalImage.Height),
                ImageLockMode.ReadWrite, originalImage.PixelFormat);

            BitmapData bmpAlphaData = alphaImage.LockBits(new Rectangle(0, 0, alphaImage.Width, alphaImage.Height),
                ImageLockMode.ReadWrite, alphaImage.PixelFormat);

            uint* pOriginal = (uint*)bmpOriginalData.Scan0.ToPointer();
            uint* pAlpha = (uint*)bmpAlphaData.Scan0.ToPointer();

            for (int i = 0; i < bmpOriginalData.Height * bmpOriginalData.Width; i++)
            {
                // The mask keeps RGB and ANDs the two alpha bytes: original 0xFF336699 with mask
                // 0x80000000 gives 0x80FFFFFF as mask and 0x80336699 as result.
                pOriginal[i] &= 0x00FFFFFF | pAlpha[i];
            }

            originalImage.UnlockBits(bmpOriginalData);
            alphaImage.UnlockBits(bmpAlphaData);

            return ConvertImageToByteArray(originalImage);
        }

        #endregion

        #region function: CombineAlpha
        /// <summary>
        /// Same merge as BinCombineAlpha on Image objects; an original already in 32bpp ARGB is
        /// modified in place and returned, while other formats are first copied into a new bitmap.
        /// Null inputs or an Undefined pixel format give null.
        /// </summary>
        public static unsafe Image CombineAlpha(Image originalImage, Image alphaImage)
        {
            if (originalImage == null || alphaImage == null || originalImage.PixelFormat == 0)
                return null;

            if (originalImage.PixelFormat != PixelFormat.Format32bppArgb)
            {
                originalImage = (Bitmap)ChangeBpp(originalImage, PixelFormat.Format32bppArgb);
            }

            BitmapData bmpOriginalData = ((Bitmap)originalImage).LockBits(new Rectangle(0, 0, originalImage.Width, originalImage.Height),
                ImageLockMode.ReadWrite, originalImage.PixelFormat);

            BitmapData bmpAlphaData = ((Bitmap)alphaImage).LockBits(new Rectangle(0, 0, alphaImage.Width, alphaImage.Height),
                ImageLockMode.ReadWrite, alphaImage.PixelFormat);

            uint* pOriginal = (uint*)bmpOriginalData.Scan0.ToPointer();
            uint* pAlpha = (uint*)bmpAlphaData.Scan0.ToPointer();

            for (int i = 0; i < bmpOriginalData.Height * bmpOriginalData.Width; i++)
            {
                pOriginal[i] &= 0x00FFFFFF | pAlpha[i];
            }

            ((Bitmap)originalImage).UnlockBits(bmpOriginalData);
            ((Bitmap)alphaImage).UnlockBits(bmpAlphaData);

            return originalImage;
        }
        #endregion

        #region function: FindCodecForType
        /// <summary>
        /// Linear search of the installed GDI+ encoders by exact MIME string; null when no encoder
        /// matches.
        /// </summary>
        public static ImageCodecInfo FindCodecForType(string mimeType)
        {
            ImageCodecInfo[] imgEncoders = ImageCodecInfo.GetImageEncoders();

            for (int i = 0; i < imgEncoders.GetLength(0); i++)
            {
                if (imgEncoders[i].MimeType == mimeType)
                    return imgEncoders[i];
            }

            return null;
        }
        #endregion

        #region function: MimeTypeFromImageFormat
        /// <summary>
        /// Maps five GDI+ formats to MIME strings and throws ArgumentException for any other
        /// format.
        /// </summary>
        public static string MimeTypeFromImageFormat(ImageFormat format)
        {
            if (format.Equals(ImageFormat.Jpeg))
                return MIME_JPEG;
            if (format.Equals(ImageFormat.Gif))
                return MIME_GIF;
            if (format.Equals(ImageFormat.Bmp))
                return MIME_BMP;
            if (format.Equals(ImageFormat.Tiff))
                return MIME_TIFF;
            if (format.Equals(ImageFormat.Png))
                return MIME_PNG;

            throw new ArgumentException("Unsupported  image format '" + format + "'", "format");
        }
        #endregion

        #region function: ToJpegFromat

        /// <summary>
        /// Re-encodes a bitmap as JPEG with the given quality, which the GDI+ Quality parameter
        /// reads as 0 to 100, and returns the decoded result, so the compression loss is visible in
        /// the returned image.
        /// </summary>
        public static Image ToJpegFromat(Image originalImage, int quality)
        {
            if (originalImage == null)
                return null;
            Bitmap newImage = originalImage as Bitmap;

            // creates output bitmap
            MemoryStream ms = new MemoryStream();

            // Throws when no JPEG encoder is installed instead of silently falling back to another
            // format.
            ImageCodecInfo icf = FindCodecForType(MimeTypeFromImageFormat(ImageFormat.Jpeg));

            if (icf == null)
                throw new ArgumentException("The requested format " + MimeTypeFromImageFormat(ImageFormat.Jpeg) +
                    " does not have an available codec installed", "destFormat");

            EncoderParameters ep = new EncoderParameters(1);
            EncoderParameter epqp = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            ep.Param[0] = epqp;

            newImage.Save(ms, icf, ep);

            return Image.FromStream(ms);
        }

        #endregion

        #region function: ToJpegFromat

        /// <summary>
        /// Byte-array version of ToJpegFromat that returns the encoded JPEG bytes; empty input
        /// gives an empty array.
        /// </summary>
        public static byte[] BinToJpegFromat(byte[] binOriginalImage, int quality)
        {
            if (binOriginalImage == null || (binOriginalImage.Length == 0))
                return new byte[0];

            // The decoded image is copied into a new Bitmap before being saved with the encoder
            // parameters.
            Bitmap originalImage = new Bitmap(ConvertByteArrayToImage(binOriginalImage));
            Bitmap newImage = originalImage;

            // creates output bitmap
            MemoryStream ms = new MemoryStream();

            ImageCodecInfo icf = FindCodecForType(MimeTypeFromImageFormat(ImageFormat.Jpeg));

            if (icf == null)
                throw new ArgumentException("The requested format " + MimeTypeFromImageFormat(ImageFormat.Jpeg) +
                    " does not have an available codec installed", "destFormat");

            EncoderParameters ep = new EncoderParameters(1);
            EncoderParameter epqp = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            ep.Param[0] = epqp;

            newImage.Save(ms, icf, ep);

            return ms.ToArray();
        }
        #endregion


        #region function: ConvertImageToByteArray
        /// <summary>
        /// Default encoding is PNG, which preserves the alpha channel; a null image gives an empty
        /// array.
        /// </summary>
        public static byte[] ConvertImageToByteArray(Image image)
        {
            if (image == null)
            {
                return new byte[0];
            }

            MemoryStream ms = new MemoryStream();
            image.Save(ms, ImageFormat.Png);
            return ms.ToArray();
        }
        #endregion

        #region function: ConvertByteArrayToImage
        /// <summary>
        /// Same as the PNG overload, but with a caller-chosen format.
        /// </summary>
        public static byte[] ConvertImageToByteArray(Image image,ImageFormat imgFormat)
        {
            if (image == null)
            {
                return new byte[0];
            }

            MemoryStream ms = new MemoryStream();
            image.Save(ms, imgFormat);
            return ms.ToArray();
        }

        /// <summary>
        /// Empty input yields null, which the alpha helpers pass on as a null image.
        /// </summary>
        public static Image ConvertByteArrayToImage(byte[] bytes)
        {
            if (bytes.Length == 0)
            {
                return null;
            }

            MemoryStream ms = new MemoryStream(bytes);
            return Image.FromStream(ms);
        }

        #endregion

        #region function: Close
        /// <summary>
        /// Releases the part file; the finalizer does the same if this is never called.
        /// </summary>
        public void Close()
        {
            if (m_File != null)
            {
                m_File.Close();
            }
        }

        #endregion

        #region function: IsHMPFile
        /// <summary>
        /// Decides only by the file name's extension, compared case-insensitively with .hmp,
        /// without opening the file.
        /// </summary>
        public static bool IsHMPFile(string pathToFile)
        {
            FileInfo fi = new FileInfo(pathToFile);
            return (fi.Extension.ToLower() == ".hmp");
        }
        #endregion

        #region function: Open (new version)
        /// <summary>
        /// Opens a part file and, for the serialized format, hands back the deserialized layer. The
        /// legacy header is tried first on m_File. If the title or version does not match, the file
        /// is read again from the start with BinaryFormatter. The stream is rewound in finally so
        /// LoadHMImage can seek from a known position.
        /// </summary>
        public bool Open(string filePart, out LayerInfo layInfo)
        {
            layInfo = null;

            try
            {
                m_layerInfo = null;

                // A missing file returns false without touching m_eVersionInfo.
                if (!File.Exists(filePart))
                {
                    return false;
                }

                // Closes a previously opened part, because one instance tracks a single file.
                if (m_File != null)
                {
                    m_File.Close();
                }

                try
                {
                    m_File = new FileStream(filePart, FileMode.Open, FileAccess.Read);

                    // The title must equal the five-character HMFP marker including its
                    // terminating NUL; a header that loads but fails this check falls through to
                    // deserialization.
                    if (m_FileHeader100.LoadFromStream(m_File) &&
                        new string(m_FileHeader100.szTitle) == HM_FILE_PART_TITLE)
                    {
                        // Only versions 100 and 101 are accepted here; any other number also falls
                        // through to deserialization.
                        if (m_FileHeader100.nVersion == HM_FILE_PART_VERSION_100)
                        {
                            m_FileHeader101.nAdditionalImagesOffset = 0;
                            m_eVersionInfo = VersionInfo.OldVersion;
                            return true;
                        }
                        else if (m_FileHeader100.nVersion == HM_FILE_PART_VERSION_101)
                        {
                            m_FileHeader101.LoadFromStream(m_File);
                            m_eVersionInfo = VersionInfo.OldVersion;
                            return true;
                        }
                    }
                }
                catch
                {
                    m_File.Close();
                }

                System.Runtime.Serialization.Formatters.Binary.
                    BinaryFormatter binF = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                // A second stream with read sharing is opened because m_File may still hold the
                // file open after a failed header check.
                FileStream fs = new FileStream(filePart, FileMode.Open, FileAccess.Read, FileShare.Read);
                System.Runtime.Serialization.SurrogateSelector ss = new System.Runtime.Serialization.SurrogateSelector();

                //Proceed SPartInfo class to serialize privat fields
                SPartInfoSurrogate pia = new SPartInfoSurrogate(false);
                // The surrogate intercepts SPartInfo during deserialization and captures it, so
                // its PartInfo can be copied into the header below.
                ss.AddSurrogate(typeof(Bradanor.PrivaVio.IO.SPartInfo), binF.Context,
                                pia);
                binF.SurrogateSelector = ss;
                //Proceed SPartInfo class to serialize privat fields

                binF.Binder = new VersioningBinder();
                // The cast throws for a file that deserializes to another type, and the outer
                // catch turns that into BadVersion.
                layInfo = (LayerInfo)binF.Deserialize(fs);

                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                }

                if (layInfo != null)
                {
                    m_eVersionInfo = VersionInfo.NewVersion;
                    // Makes PartInfo return the deserialized part info, just as it would after a
                    // legacy header load.
                    m_FileHeader100.part_info = pia.PartInfo;
                    return true;
                }
                else
                {
                    m_eVersionInfo = VersionInfo.BadVersion;
                    return false;
                }
            }
            catch (System.Exception e)
            {
                // Any failure, including unreadable files and deserialization errors, is reported
                // only as false with the BadVersion state.
                m_eVersionInfo = VersionInfo.BadVersion;
                return false;
            }
            finally
            {
                // Rewinds m_File after each outcome so LoadHMImage does not start from wherever
                // header parsing stopped.
                if (m_File != null && m_File.CanSeek)
                {
                    m_File.Seek(0, SeekOrigin.Begin);
                }
            }
        }
        #endregion

        #region function: Open (old version)
        /// <summary>
        /// Same detection as the overload above, without returning the layer. It builds the
        /// surrogate with true instead of false and tests the result type with is instead of
        /// casting.
        /// </summary>
        public bool Open(string filePart)
        {
            try
            {
                m_layerInfo = null;

                if (!File.Exists(filePart))
                {
                    return false;
                }

                if (m_File != null)
                {
                    m_File.Close();
                }

                try
                {
                    m_File = new FileStream(filePart, FileMode.Open, FileAccess.Read);

                    if (m_FileHeader100.LoadFromStream(m_File) && 
                        new string(m_FileHeader100.szTitle) == HM_FILE_PART_TITLE)
                    {
                        if (m_FileHeader100.nVersion == HM_FILE_PART_VERSION_100)
                        {
                            m_FileHeader101.nAdditionalImagesOffset = 0;
                            m_eVersionInfo = VersionInfo.OldVersion;
                            return true;
                        }
                        else if (m_FileHeader100.nVersion == HM_FILE_PART_VERSION_101)
                        {
                            m_FileHeader101.LoadFromStream(m_File);
                            m_eVersionInfo = VersionInfo.OldVersion;
                            return true;
                        }
                    }
                }
                catch
                {
                    m_File.Close();
                }

                System.Runtime.Serialization.Formatters.Binary.
                    BinaryFormatter binF = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                FileStream fs = new FileStream(filePart, FileMode.Open, FileAccess.Read, FileShare.Read);
                System.Runtime.Serialization.SurrogateSelector ss = new System.Runtime.Serialization.SurrogateSelector();

                //Proceed SPartInfo class to serialize privat fields
                SPartInfoSurrogate pia = new SPartInfoSurrogate(true);
                ss.AddSurrogate(typeof(Bradanor.PrivaVio.IO.SPartInfo), binF.Context,
                                pia);
                binF.SurrogateSelector = ss;
                //Proceed SPartInfo class to serialize privat fields

                binF.Binder = new VersioningBinder();
                object obj = binF.Deserialize(fs);

                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                }

                // A non-LayerInfo result counts as a bad file here instead of raising an
                // exception.
                if (obj is LayerInfo && obj != null)
                {
                    m_eVersionInfo = VersionInfo.NewVersion;
                    m_FileHeader100.part_info = pia.PartInfo;
                    return true;
                }
                else
                {
                    m_eVersionInfo = VersionInfo.BadVersion;
                    return false;
                }
            }
            catch (System.Exception e)
            {
                m_eVersionInfo = VersionInfo.BadVersion;
                return false;
            }
            finally
            {
                if (m_File != null && m_File.CanSeek)
                {
                    m_File.Seek(0, SeekOrigin.Begin);
                }
            }
        }
        #endregion
        
        #region function: LoadHMImage(without arguments)
        /// <summary>
        /// Convenience form that hides the success flag and returns null on failure.
        /// </summary>
        public Image LoadHMImage()
        {
            Image img = null;
            if (LoadHMImage(out img))
            {
                return img;
            }
            return null;
        }        
        #endregion

        #region function: LoadHMImage(with argument)
        /// <summary>
        /// Loads the part image according to the format recorded by Open. Serialized files use the
        /// cached layer or deserialize the file again by name. Legacy files read an RGB image and a
        /// mask from the header offsets and merge them. Any other state returns false.
        /// </summary>
        public unsafe bool LoadHMImage(out Image img)
        {
            img = null;

            if (!m_File.CanRead)
            {
                return false;
            }

            if (m_eVersionInfo == VersionInfo.NewVersion)
            {
                bool iRet = true;
                // With no cached layer, the file is reopened by the name of m_File and
                // deserialized again with the same binder and surrogate setup as Open.
                if (m_layerInfo != null)
                {
                    img = m_layerInfo.PaintImage;
                }
                else
                {
                    System.Runtime.Serialization.Formatters.Binary.
                        BinaryFormatter binF = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    try
                    {
                        if (m_File != null)
                        {
                            using (FileStream fs = System.IO.File.OpenRead(m_File.Name))
                            {
                                binF.Binder = new VersioningBinder();
                                //Proceed SPartInfo class to serialize privat fields
                                System.Runtime.Serialization.SurrogateSelector ss = new System.Runtime.Serialization.SurrogateSelector();
                                ss.AddSurrogate(typeof(Bradanor.PrivaVio.IO.SPartInfo),
                                    new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.All),
                                    new SPartInfoSurrogate(false));
                                
                                binF.SurrogateSelector = ss;
                                //Proceed SPartInfo class to serialize privat fields

                                LayerInfo li = (LayerInfo)binF.Deserialize(fs);
                                img = li.PaintImage;
                                fs.Flush();
                                fs.Close();
                            }
                        }
                        else
                        {
                            iRet = false;
                        }
                    }
                    catch (Exception)
                    {
                        // Deserialization errors are reported as false and leave img null.
                        iRet = false;
                    }
                }
                return iRet;
            }
            else if (m_eVersionInfo == VersionInfo.OldVersion)
            {
                // The legacy branch reads the RGB image from nRGBImageOffset up to nAImageOffset;
                // for example, offsets 100 and 1100 give a 1000-byte image.
                if (m_File != null && m_File.CanRead)
                {
                    try
                    {
                        int iCount = m_FileHeader100.nAImageOffset - m_FileHeader100.nRGBImageOffset;

                        // Offsets that are out of order or equal mean there is no image data to
                        // read.
                        if (iCount <= 0)
                        {
                            return false;
                        }
                        m_File.Seek(m_FileHeader100.nRGBImageOffset, SeekOrigin.Begin);
                        BinaryReader br = new BinaryReader(m_File);
                        byte[] buffer = br.ReadBytes(iCount);

                        img = ConvertByteArrayToImage(buffer);

                        //Reads and stores alphachannel
                        if (m_FileHeader101.nAdditionalImagesOffset > 0)
                        {
                            iCount = m_FileHeader101.nAdditionalImagesOffset - m_FileHeader100.nAImageOffset;
                        }
                        else
                        {
                            iCount = (int)m_File.Length - m_FileHeader100.nAImageOffset;
                        }
                        if (iCount <= 0)
                        {
                            return false;
                        }
                        m_File.Seek(m_FileHeader100.nAImageOffset, SeekOrigin.Begin);

                        m_File.Seek(m_FileHeader100.nAImageOffset, SeekOrigin.Begin);
                        buffer = br.ReadBytes(iCount);
                        Image img2 = ConvertByteArrayToImage(buffer);
                        // Both images are normalized to 32 bits per pixel so that each pixel is
                        // one int in the loop below.
                        img2 = ChangeBpp(img2, PixelFormat.Format32bppRgb);
                        //converting multibyte RGB picture with no Alpha to 32bpp format, so we can proceed alphachannel
                        //converting it to single byte grayscale picture.

                        img = ChangeBpp(img, PixelFormat.Format32bppArgb);


                        //Copying alpha-channel to 32-bit image
                        BitmapData bmpRGB = ((Bitmap)img).LockBits(new Rectangle(0, 0, img.Width, img.Height),
                             ImageLockMode.ReadWrite, img.PixelFormat);

                        BitmapData bmpAlpha = ((Bitmap)img2).LockBits(new Rectangle(0, 0, img2.Width, img2.Height),
                              ImageLockMode.ReadOnly, img2.PixelFormat);

                        // The two buffers are indexed with the same counter, which assumes the
                        // mask has the same dimensions as the RGB image.
                        int* intPtrRGB = (int*)bmpRGB.Scan0.ToPointer();
                        int* intPtrAlpha = (int*)bmpAlpha.Scan0.ToPointer();

                        int intCount = bmpRGB.Height * bmpRGB.Width;
                        for (int i = 0; i < intCount; i++)
                        {
                            // The mask's lowest byte (blue) becomes the alpha: mask 0xFF404040
                            // shifted gives 0x40000000, so RGB 0xFFAABBCC becomes 0x40AABBCC.
                            intPtrRGB[i] = (intPtrRGB[i] & 0x00FFFFFF) | (intPtrAlpha[i] << 24);
                        }

                        ((Bitmap)img).UnlockBits(bmpRGB);
                        ((Bitmap)img2).UnlockBits(bmpAlpha);
                        img2.Dispose();
                        return true;
                    }
                    catch
                    {
                        return false;
                    }
                    finally
                    {
                        // The stream is closed after every legacy load, successful or not, so the
                        // file must be opened again before another load.
                        m_File.Close();
                    }
                }
            }

            return false;

        }

        #endregion
        #region Other Functions
        /// <summary>
        /// Redraws the image onto a new bitmap of the requested pixel format, leaving the source
        /// unchanged; null or an Undefined source format gives null. The pixel loops in this class
        /// depend on it for their 32-bit layout.
        /// </summary>
        public static Image ChangeBpp(Image img, PixelFormat pxlf)
        {
            if (img == null || img.PixelFormat == 0)
            {
                return null;
            }
            Bitmap bmp = new Bitmap(img.Width, img.Height, pxlf);
            Graphics gr = Graphics.FromImage(bmp);
            gr.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height));
            gr.Dispose();
            return bmp;
        }
        #endregion
    }
#endregion
}
