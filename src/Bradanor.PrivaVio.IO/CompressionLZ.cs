/*
 * Compresses data in independent 32 KB chunks with an LZ77-style byte coder. Compress(Stream)
 * writes a 4-byte length header, then for each chunk a 16-bit block size followed by the block
 * that CompressBlock produced; Decompress(Stream) walks the same layout through DecompressBlock. A
 * block is a flag byte followed by groups of up to 16 items, and each group is preceded by a
 * 16-bit control word whose bits mark each item as either a literal byte or a match or run. The
 * buffers, the hash table and Pos/Size are shared instance state, so calls on one instance must
 * not overlap.
 */
using System;
using System.IO;

namespace Bradanor.PrivaVio.IO
{
    public sealed class CompressionLZ : ICompressor
    {
        #region Member Vars

        private const string m_CompressorName = "Doe - Roe LZRW1KH";
        private const int BufferMaxSize = 32768;

        #endregion Member Vars

        #region Private Vars

        /// <summary>
        /// Maps a 12-bit key of three bytes to the last block-relative position where they started;
        /// positions stay below 32768, so they fit in a short.
        /// </summary>
        short[] Hash = null;
        /// <summary>
        /// Size and Pos carry a match length and start from GetMatch to CompressBlock, and
        /// DecompressBlock reuses them as scratch.
        /// </summary>
        int Size = 0;
        int Pos = 0;

        byte[] Source = null;
        byte[] Destination = null;

        int SourceSize = 0;
        int ChunkSize = 0;

        #endregion // Private Vars

        #region Compression Settings

        /// <summary>
        /// Marks a block that is stored uncompressed
        /// </summary>
        private byte FLAG_COPIED = 128; // 128 = (0x80)_16
        private byte FLAG_COMPRESS = 64; // 64 = (0x40)_16
        /// <summary>
        /// Used for the Hash table setting
        /// </summary>
        private int MaxHashElements = 4096;

        #endregion // Compression Settings

        #region Initialzation Functions

        /// <summary>
        /// Constructor.
        /// </summary>
        public CompressionLZ()
        {
            Size = Pos = 0;
            Source = new byte[BufferMaxSize + 16];  //reserve some for safety
            Destination = new byte[BufferMaxSize + 16];
            SourceSize = ChunkSize = BufferMaxSize;
            Hash = new short[this.MaxHashElements];

            InitHashElements();
        }

        private void InitHashElements()
        {
            for (int i = 0; i < MaxHashElements; i++)
            {
                Hash[i] = -32767; //-32767 = null
            }
        }

        #endregion // Initialzation Functions

        #region Compression Functions

        /// <summary>
        /// Compresses the current block with LZRW1-KH
        /// </summary>

        private int CompressBlock()
        {
            //source starts off as fully filled
            Pos = Size = 0;
            // control counts the items in the current group, and CTL collects their flags: 1 for a
            // run or match, 0 for a literal. HPos is where the group's control word goes, and P is
            // the next output byte, starting after the flag byte and the first control-word slot.
            ushort control = 0, CTL = 0;
            int FilePos = 0, P = 3, HPos = 1, Match = 0;
            InitHashElements();
            Destination[0] = FLAG_COMPRESS;

            while (FilePos < SourceSize && P <= SourceSize)
            {
                // After 16 items the control word is stored and two bytes are reserved at P for
                // the next one; CTL need not be cleared, because the next 16 shifts push every old
                // bit out of the 16-bit value.
                if (control > 15) //overflow
                {
                    Destination[HPos] = BitWise.HI(CTL);
                    Destination[HPos + 1] = BitWise.LO(CTL);
                    HPos = P;
                    control = 0;
                    P += 2;
                }

                Size = 1;
                // Size counts how many bytes from FilePos equal Source[FilePos], including the
                // first, up to a cap of 4095.
                while (Source[FilePos] == Source[FilePos + Size] && Size < 4095 && FilePos + Size < SourceSize)
                {
                    ++Size;
                }
                // A run of 16 or more takes four bytes: a zero, Size - 16 as two bytes, then the
                // byte value. Size - 16 is at most 4079 (0x0FEF), so the decoder sees a zero
                // offset field and knows it is a run; 20 copies of one byte are stored as 0, 0, 4,
                // value.
                if (Size >= 16)
                {
                    Destination[P] = 0;
                    Destination[P + 1] = BitWise.HI((ushort)(Size - 16));
                    Destination[P + 2] = BitWise.LO((ushort)(Size - 16));
                    Destination[P + 3] = Source[FilePos];
                    P += 4;
                    FilePos += Size;
                    CTL = (ushort)(BitWise.shl(CTL, 1) + 1);
                }
                else
                {
                    if (GetMatch(FilePos))
                    {
                        // The offset goes in the top 12 bits and length - 3 in the low 4, which
                        // works because GetMatch limits offsets to under 4096 and lengths to
                        // 3..18. Offset 100 with length 5 gives 1602, stored as 0x06, 0x42.
                        Match = BitWise.shl((ushort)(FilePos - Pos), 4) + Size - 3;
                        Destination[P] = BitWise.HI((ushort)Match);
                        Destination[P + 1] = BitWise.LO((ushort)Match);
                        P += 2;
                        FilePos += Size;
                        CTL = (ushort)(BitWise.shl(CTL, 1) + 1);
                    }
                    else
                    {
                        Destination[P] = Source[FilePos];
                        ++P;
                        ++FilePos;
                        CTL = BitWise.shl(CTL, 1);
                    }
                }

                ++control;
            }

            // Left-aligns a partial last group so that its first item sits in the top bit, where
            // the decoder starts reading.
            CTL = BitWise.shl(CTL, (ushort)(16 - control));
            Destination[HPos] = BitWise.HI(CTL);
            Destination[HPos + 1] = BitWise.LO(CTL);

            // If compression doesn't shrink the block, store it as it is
            if (P > SourceSize)
            {
                // Reached when the output outgrew the input, including when the loop stopped early
                // on P. An empty chunk also lands here, because P starts at 3, and it becomes a
                // single flag byte.
                for (int j = 0; j < SourceSize; j++)
                {
                    Destination[j + 1] = Source[j];
                }
                Destination[0] = FLAG_COPIED;
                P = SourceSize + 1;
            }

            return P;
        }

        private bool GetMatch(int X)
        {
            bool FindHashMatch = false;

            int Y = 0;
            // Mixes the three bytes starting at X, multiplies by a constant and keeps the low 12
            // bits, giving a key in 0..4095 that matches the table size.
            ushort Key = (UInt16)((40543 * (UInt16)BitWise.shr(BitWise.shl(BitWise.shl(Convert.ToUInt32(Source[X]), 4) ^ Source[X + 1], 4) ^ Source[X + 2], 4)) & 0xFFF);

            Y = Hash[Key];
            // An empty slot holds -32767, so X - Y is at least 32767 and the distance test rejects
            // it; the 4096 limit keeps the offset within the 12 bits that CompressBlock stores.
            if (Y != -1 && X - Y < 4096)
            {
                Pos = Y;
                Size = 0;
                // Compares at most 18 bytes so that length - 3 fits in four bits.
                while (Size < 18 && Source[X + Size] == Source[Pos + Size] && X + Size < SourceSize)
                {
                    ++Size;
                }
                FindHashMatch = (Size >= 3);
            }
            // The current position always replaces the slot, whether or not a match was found, so
            // later lookups find the most recent occurrence.
            Hash[Key] = (short)X;

            return FindHashMatch;
        }

        private int DecompressBlock()
        {
            Pos = 0;
            Size = 0;
            UInt32 L = 0;
            ushort ctrl = 0, C = 0;
            int SrcPos = 3, DestPos = 0, i, P = 0;

            // A stored block is copied without its flag byte, giving SourceSize - 1 bytes; the
            // one-byte block from an empty chunk yields 0.
            if (Source[0] == FLAG_COPIED)
            {
                for (DestPos = 1; DestPos < SourceSize; DestPos++)
                {
                    Destination[DestPos - 1] = Source[DestPos];
                    P = DestPos;
                }
                DestPos = P;
            }
            else
            {
                DestPos = 0;
                C = (ushort)(BitWise.shl((uint)Source[1], 8) + Source[2]);
                ctrl = 16;

                // Items are read from the top bit of C downward, and after every 16 items a new
                // control word is loaded from the next two bytes, mirroring the encoder.
                while (SrcPos < SourceSize)
                {
                    if (ctrl == 0)
                    {
                        C = (ushort)(BitWise.shl((uint)Source[SrcPos], 8) + Source[SrcPos + 1]);
                        ctrl = 16;
                        SrcPos += 2;
                    }

                    if ((ushort)(C & 0x8000) == 0)
                    {
                        Destination[DestPos] = Source[SrcPos];
                        ++SrcPos;
                        ++DestPos;
                    }
                    else
                    {
                        // Rebuilds the 12-bit field from the first byte and the high nibble of the
                        // second; zero marks a run, and any other value is a back-reference
                        // offset.
                        Pos = (int)(BitWise.shl((uint)Source[SrcPos], 4) + BitWise.shr((uint)Source[SrcPos + 1], 4));
                        if (Pos == 0)
                        {
                            // Writes Size + 1 bytes, so the stored Size - 16 plus 16 restores the
                            // original run: a stored 4 gives 19 + 1 = 20 bytes.
                            Size = (int)(BitWise.shl((uint)Source[SrcPos + 1], 8) + Source[SrcPos + 2] + 15);
                            for (i = 0; i <= Size; i++)
                            {
                                Destination[DestPos + i] = Source[SrcPos + 3];
                            }
                            SrcPos += 4;
                            DestPos += Size + 1;
                        }
                        else
                        {
                            L = Source[SrcPos + 1];
                            Size = (int)((L & 0xF) + 2);
                            // Copies one byte at a time from offset bytes back in the output, so
                            // an offset smaller than the length repeats bytes just written; a
                            // length nibble of 2 gives 4 + 1 = 5 bytes.
                            for (i = 0; i <= Size; i++)
                            {
                                Destination[DestPos + i] = Destination[DestPos - Pos + i];
                            }
                            SrcPos += 2;
                            DestPos += Size + 1;
                        }
                    }

                    C = BitWise.shl(C, 1);
                    ctrl--;
                } //end while
            }

            return DestPos;
        }

        #endregion // Compression Functions

        #region Public ICompressor Functions

        public byte[] Compress(byte[] bytes)
        {
            Stream s1 = new MemoryStream(bytes);
            Stream s2 = Compress(s1);
            s1.Close();
            byte[] dst = new byte[s2.Length];

            // The stream returned by Compress(Stream) is already rewound, so a single Read takes
            // all of it.
            s2.Read(dst, 0, dst.Length);
            s2.Close();
            return dst;
        }

        public byte[] Decompress(byte[] bytes)
        {
            Stream s1 = new MemoryStream(bytes);
            Stream s2 = Decompress(s1);
            s1.Close();
            byte[] dst = new byte[s2.Length];

            s2.Read(dst, 0, dst.Length);
            return dst;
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
            Stream ms_dest = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms_dest);
            // The header holds the total input length, but Decompress skips it; the chunk loop
            // alone decides where the data ends.
            bw.Write((UInt32)stream.Length); //32 bit

            // Compression starts from the beginning of the stream regardless of its current
            // position.
            stream.Seek(0, SeekOrigin.Begin);
            SourceSize = ChunkSize;
            // A read that fills the whole 32768-byte chunk means more may follow. A short read,
            // including 0 at the end of input, compresses the last block and stops, so an input
            // whose length is a multiple of the chunk size ends with an empty block.
            while (SourceSize == ChunkSize)
            {
                SourceSize = (ushort)stream.Read(Source, 0, ChunkSize);
                ushort csz = (ushort)CompressBlock();
                bw.Write(csz);
                bw.Write(Destination, 0, csz);
            }
            ms_dest.Seek(0, SeekOrigin.Begin);

            return ms_dest;
        }

        public Stream Decompress(Stream stream)
        {
            Stream ms_dest = new MemoryStream();
            stream.Seek(0, SeekOrigin.Begin);
            BinaryReader br = new BinaryReader(stream);
            br.ReadUInt32(); //32bit
            int i = ChunkSize;
            SourceSize = 0;
            // Stops at the first block that decodes to fewer than 32768 bytes, matching the
            // compressor's stopping rule.
            while (i == ChunkSize)
            {
                SourceSize = br.ReadUInt16();
                br.Read(Source, 0, SourceSize);
                i = DecompressBlock();
                ms_dest.Write(Destination, 0, i);
            }
            ms_dest.Seek(0, SeekOrigin.Begin);

            return ms_dest;
        }

        public string CompressorName
        {
            get
            {
                return m_CompressorName;
            }
        }

        #endregion // Public ICompressor Functions

    }


}
