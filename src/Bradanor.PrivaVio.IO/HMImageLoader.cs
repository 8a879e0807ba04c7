using System;
using System.IO;
using System.Drawing;

namespace Bradanor.PrivaVio.IO
{
	public class HMImageLoader
	{
		public HMImageLoader()
		{
		}

		/// <summary>
		/// Compares ignoring case and surrounding spaces, so " .jpg " counts as ".JPG". The
		/// extension must include the leading dot, and a null argument throws.
		/// </summary>
		public static bool IsValidExtension(string ext)
		{
			ext = ext.Trim().ToUpper();
			bool result = false;
			result |= ( ext == ".HMP" );
			result |= ( ext == ".HPR" );
			result |= ( ext == ".JFIF" );
			result |= ( ext == ".JPE" );
			result |= ( ext == ".JPG" );
			result |= ( ext == ".JPEG" );
			result |= ( ext == ".PNG" );
			result |= ( ext == ".TIFF" );
			result |= ( ext == ".GIF" );
			result |= ( ext == ".BMP" );
			result |= ( ext == ".DIB" );
			result |= ( ext == ".WMF" );
			result |= ( ext == ".EMF" );
			return result;
		}

		public static Image GetProjectPreview(string strFileName)
		{
			return ProjectPreviewInfo.GetProjectPreview(strFileName);
		}
		//----------------------------------------------
		// --- Loads image from file 
		//----------------------------------------------
		public static Image ImageFromFile(string path)
		{
			FileInfo fi = new FileInfo(path);
			if( !fi.Exists || !IsValidExtension(fi.Extension) )
				return null;

			Image imgResult = null;

			// Only the two project formats get special handling; every other accepted extension
			// falls through to the generic bitmap decoder.
			switch( fi.Extension.ToLower() )
			{
				case ".hmp":
				{
					HMFilePart f1 = new HMFilePart();
					// If the part file cannot be opened the method returns null at once instead of
					// falling through.
					if( f1.Open(path) )
					{
						imgResult = f1.LoadHMImage();
						f1.Close();
					}
					else
					{
						return null;
					}
				}break;

				case ".hpr":
				{
					imgResult = GetProjectPreview(path);
				}break;

				default:
				{
					// Loading a common type of bitmap (.jpg, .png, etc.)
					// Loading image from stream
					try
					{
						Stream stm = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
						using( stm )
						{
							// The file is copied into a memory stream that stays open with the image,
							// since GDI+ may still need it for some formats after decoding. Any
							// decoding error is swallowed and the method returns null.
							byte[] data = new byte[stm.Length];
							int read = 0;
							while( read < data.Length )
							{
								int n = stm.Read(data, read, data.Length - read);
								if( n <= 0 )
									break;
								read += n;
							}
							imgResult = Image.FromStream(new MemoryStream(data, 0, read), true);
							stm.Close();
						}
						break;						
					}
					catch (Exception ex)
					{
					}
				}break;
			}

			return imgResult;
		} // public static Image ImageFromFile( string path )
	}
}
