/*
 * Orders FileInfo objects by file name, ignoring case, for non-generic sorts such as
 * ArrayList.Sort.
 */
using System.IO;
using System.Collections;


namespace Bradanor.PrivaVio.IO
{
	/// <summary>
	/// Zusammenfassung für FileInfoComparer.
	/// </summary>
	public class FileInfoComparer : IComparer
	{
		#region IComparer Members

		public int Compare(object x, object y)
		{
			if(x is FileInfo && y is FileInfo)
			{
				FileInfo xfi = x as FileInfo;
				FileInfo yfi = y as FileInfo;
				return string.Compare(xfi.Name, yfi.Name, true);
			}
			// A pair where either item is not a FileInfo, null included, compares as equal.
			return 0;
		}
		#endregion
	}
}
