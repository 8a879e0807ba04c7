/*
 * Contract for a compressor working on byte arrays and streams, with synchronous calls,
 * callback-based Begin/End pairs and a name property.
 */
using System;
using System.IO;

namespace Bradanor.PrivaVio.IO
{
	public interface ICompressor
	{
		byte[] Compress(byte[] bytes);
		byte[] Decompress(byte[] bytes);
		IAsyncResult BeginCompress(byte[] bytes, AsyncCallback callback);
		byte[] EndCompress(AsyncCallback callback);
		IAsyncResult BeginDecompress(Stream bytes, AsyncCallback callback);
		Stream EndDecompress(AsyncCallback callback);
		Stream Compress(Stream stream);
		Stream Decompress(Stream stream);
		string CompressorName {get;}
	}
}
