/*
 * Opens a file under DataDir, joined with a backslash, for reading only, while still letting other
 * readers open it.
 */
using System.IO;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace Bradanor.Wh3D {
	public class IO {
		public static string DataDir;

		public static Stream Open(string rFileName) {	
			return new System.IO.FileStream(DataDir+"\\"+rFileName,FileMode.Open,FileAccess.Read,FileShare.Read);
		}
	}
}
