/*
 * Wraps the framework's DeflateStream and GZipStream as two ICompressor implementations that
 * differ only in the stream type and the name they report. Each byte-array Compress writes into a
 * MemoryStream and copies the result out. Each Decompress reads the compressed array one byte at a
 * time into a list. The Stream overloads read the rest of the input and pass it to the array
 * versions, and the Begin/End members return null without doing any work.
 */
using System.IO;
using System.IO.Compression;
using System;
using System.Collections.Generic;

namespace Bradanor.PrivaVio.IO
{
    /// <summary>
    /// DEFLATE compressor
    /// </summary>
    public sealed class CompressorDEFLATE : ICompressor
    {
        #region Static members

        private const string m_CompressorName = "DEFLATE";

        #endregion

        #region ICompressor Members

        public byte[] Compress(byte[] bytes)
        {
            MemoryStream ms1 = new MemoryStream();
            // leaveOpen is true so that closing the DeflateStream, which writes its final block,
            // leaves ms1 open for reading back; reading before the Close would miss the tail of
            // the output.
            DeflateStream z1 = new DeflateStream(ms1, CompressionMode.Compress, true);
            z1.Write(bytes, 0, bytes.Length);
            z1.Close();
            byte[] dst = new byte[ms1.Length];
            // Writing left the position at the end, so it is rewound before the whole buffer is
            // copied out.
            ms1.Seek(0, System.IO.SeekOrigin.Begin);
            ms1.Read(dst, 0, (int)ms1.Length);
            ms1.Close();
            return dst;
        }

        public byte[] Decompress(byte[] bytes)
        {
            MemoryStream ms1 = new MemoryStream(bytes);
            Stream z1 = new DeflateStream(ms1, CompressionMode.Decompress);
            List<byte> bytesOut = new List<byte>();

            int i = -1;
            // ReadByte returns -1 at the end of the decompressed data, which ends the loop; the
            // output size is not known in advance, so bytes collect in a list.
            while ((i = z1.ReadByte()) != -1)
            {
                bytesOut.Add((byte)i);
            }
            ms1.Close();
            z1.Close();
            return bytesOut.ToArray();
        }

        public IAsyncResult BeginCompress(byte[] bytes, AsyncCallback callback)
        {
            return null;
        }

        public byte[] EndCompress(AsyncCallback callback)
        {
            return null;
        }

        public IAsyncResult BeginDecompress(Stream bytes, AsyncCallback callback)
        {
            return null;
        }

        public Stream EndDecompress(AsyncCallback callback)
        {
            return null;
        }

        public Stream Compress(Stream stream)
        {
            // Only the bytes from the stream's current position to its end are read, and the input
            // stream is left open; the returned MemoryStream starts at position 0.
            byte[] bytes = new BinaryReader(stream).ReadBytes((int)(stream.Length - stream.Position));
            return new MemoryStream(Compress(bytes));
        }

        public Stream Decompress(Stream stream)
        {
            byte[] bytes = new BinaryReader(stream).ReadBytes((int)(stream.Length - stream.Position));
            return new MemoryStream(Decompress(bytes));
        }

        public string CompressorName
        {
            get
            {
                return m_CompressorName;
            }
        }

        #endregion
    }



    /// <summary>
    /// GZIP compressor
    /// </summary>
    public sealed class CompressorZIP : ICompressor
    {
        #region Static members

        private const string m_CompressorName = "GZIP";

        #endregion

        #region ICompressor Members

        public byte[] Compress(byte[] bytes)
        {
            MemoryStream ms1 = new MemoryStream();
            // Same sequence as the DEFLATE class, but GZipStream wraps the deflate data in the
            // gzip header and trailer, so the two classes produce different byte formats.
            GZipStream z1 = new GZipStream(ms1, CompressionMode.Compress, true);
            z1.Write(bytes, 0, bytes.Length);
            z1.Close();
            byte[] dst = new byte[ms1.Length];
            ms1.Seek(0, System.IO.SeekOrigin.Begin);
            ms1.Read(dst, 0, (int)ms1.Length);
            ms1.Close();
            return dst;
        }

        public byte[] Decompress(byte[] bytes)
        {
            MemoryStream ms1 = new MemoryStream(bytes);
            Stream z1 = new GZipStream(ms1, CompressionMode.Decompress);
            List<byte> bytesOut = new List<byte>();

            int i = -1;
            while ((i = z1.ReadByte()) != -1)
            {
                bytesOut.Add((byte)i);
            }

            ms1.Close();
            z1.Close();
            return bytesOut.ToArray();
        }

        public IAsyncResult BeginCompress(byte[] bytes, AsyncCallback callback)
        {
            return null;
        }

        public byte[] EndCompress(AsyncCallback callback)
        {
            return null;
        }

        public IAsyncResult BeginDecompress(Stream bytes, AsyncCallback callback)
        {
            return null;
        }

        public Stream EndDecompress(AsyncCallback callback)
        {
            return null;
        }

        public Stream Compress(Stream stream)
        {
            byte[] bytes = new BinaryReader(stream).ReadBytes((int)(stream.Length - stream.Position));
            return new MemoryStream(Compress(bytes));
        }

        public Stream Decompress(Stream stream)
        {
            byte[] bytes = new BinaryReader(stream).ReadBytes((int)(stream.Length - stream.Position));
            return new MemoryStream(Decompress(bytes));
        }

        public string CompressorName
        {
            get
            {
                return m_CompressorName;
            }
        }

        #endregion
    }
}
