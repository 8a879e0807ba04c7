// Stand-in for the SX PDF library (SX_PDF_LIB_NET), which no registry serves: the work is handed to PDFsharp.
// Only the members PDFCreator (008) calls. The library's licence check stays in force: the key the
// program passes is refused unless the library was licensed for that very key.
using System;

namespace SX_PDF_LIB_NET
{
	/// <summary>
	/// The library's entry point. OpenLibrary takes the authorization key that the licensee was issued
	/// and builds into the program. The vendor's library carries its own licence; this one is licensed
	/// for no key until License is called, which the program never does (a test does, with a key of
	/// its own, and hands the same key to the program). A blank key (empty or all zero bytes, as the
	/// program's m_bAuthKey is) is never licensed.
	/// </summary>
	public sealed class IPDFLibrary
	{
		private static byte[] m_licensedKey;

		private IPDFLibrary()
		{
		}

		public static void License(byte[] authKey)
		{
			if (IsBlank(authKey))
				throw new ArgumentException("A blank authorization key cannot be licensed.", "authKey");
			m_licensedKey = (byte[])authKey.Clone();
		}

		public static IDocuments OpenLibrary(byte[] authKey)
		{
			if (m_licensedKey == null || IsBlank(authKey) || !SameKey(authKey, m_licensedKey))
				throw new UnauthorizedAccessException("SX PDF library: the authorization key is not licensed.");
			return new IDocuments();
		}

		private static bool IsBlank(byte[] key)
		{
			if (key == null)
				return true;
			foreach (byte b in key)
			{
				if (b != 0)
					return false;
			}
			return true;
		}

		private static bool SameKey(byte[] a, byte[] b)
		{
			if (a.Length != b.Length)
				return false;
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i])
					return false;
			}
			return true;
		}
	}
}
