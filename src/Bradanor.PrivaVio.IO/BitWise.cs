/*
 * Provides shift helpers built on arithmetic rather than shift operators, plus helpers that split
 * or replace the halves of 16-, 32- and 64-bit values. The static constructor fills power-of-two
 * tables. shr divides by a table entry and shl multiplies by one, and the HI/LO members build on
 * them.
 */
using System;

namespace Bradanor.PrivaVio.IO
{
    public class BitWise
    {
        /// <summary>
        /// Entry i of each table holds 2 to the power i, one entry per bit of the element type;
        /// ext8[7] is 128 and ext64[63] is 2^63.
        /// </summary>
        private static byte[] ext8;
        private static ushort[] ext16;
        private static uint[] ext32;
        private static ulong[] ext64;

        static BitWise()
        {
            ext8 = new byte[8];
            ext16 = new ushort[16];
            ext32 = new uint[32];
            ext64 = new ulong[64];

            ext8[0] = 1;
            ext16[0] = 1;
            ext32[0] = 1;
            ext64[0] = 1;

            // One loop fills all four tables, and each table stops being written at its own
            // length, so only ext64 sees every index up to 63.
            for (int i = 1; i <= 63; i++)
            {
                if (i < 8) ext8[i] = Convert.ToByte(ext8[i - 1] * 2);
                if (i < 16) ext16[i] = Convert.ToUInt16(ext16[i - 1] * 2);
                if (i < 32) ext32[i] = Convert.ToUInt32(ext32[i - 1] * 2);
                ext64[i] = Convert.ToUInt64(ext64[i - 1] * 2);
            }
        }

        /// <summary>
        /// The count is masked to the type's bit width, so n of 9 shifts a byte by 1; shr(200, 3)
        /// gives 200 / 8 = 25.
        /// </summary>
        public static byte shr(byte basic, byte n)
        {
            return (byte)(basic / ext8[n & 7]);
        }

        public static byte shl(byte basic, byte n)
        {
            // The product is computed in int and then truncated, so high bits fall off: shl(200,
            // 1) is 400, stored as 144.
            return (byte)(basic * ext8[n & 7]);
        }

        public static ushort shr(ushort basic, ushort n)
        {
            return (ushort)(basic / ext16[n & 15]);
        }

        public static ushort shl(ushort basic, ushort n)
        {
            return (ushort)(basic * ext16[n & 15]);
        }

        public static uint shr(uint basic, uint n)
        {
            return basic / ext32[n & 31];
        }

        public static uint shl(uint basic, uint n)
        {
            return basic * ext32[n & 31];
        }

        public static ulong shr(ulong basic, ulong n)
        {
            return basic / ext64[n & 63];
        }

        public static ulong shl(ulong basic, ulong n)
        {
            return basic * ext64[n & 63];
        }

        #region HiLo

        public static byte LO(ushort basic)
        {
            return (byte)basic;
        }

        public static byte HI(ushort basic)
        {
            return (byte)shr(basic, 8);
        }

        /// <summary>
        /// Keeps the low byte and puts expr above it: HI(0x1234, 0xAB) gives 0xAB34.
        /// </summary>
        public static ushort HI(ushort basic, byte expr)
        {
            return (UInt16)((basic & 0xFF) | (expr << 8));
        }

        public static ushort LO(uint basic)
        {
            return (ushort)basic;
        }

        /// <summary>
        /// Изменить только LOW часть
        /// </summary>
        public static ushort LO(ushort basic, byte expr)
        {
            // Keeps the high byte and puts expr below it: LO(0x1234, 0xAB) gives 0x12AB.
            return (UInt16)((basic & (0xFF << 8)) | expr);
        }

        public static ushort HI(uint basic)
        {
            return (ushort)shr(basic, 16);
        }

        public static uint LO(ulong basic)
        {
            return (uint)basic;
        }

        public static uint HI(ulong basic)
        {
            return (uint)shr(basic, 32);
        }



        #endregion
    }
}
