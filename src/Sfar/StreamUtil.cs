/*
 * Helpers that SFXArchive uses for its header, file table and block size table. Reads loop until
 * the exact byte count arrives and then convert through BitConverter. Writes emit the same
 * layouts, including the five-byte sizes and offsets of file table entries.
 */
using System;
using System.IO;

namespace Sfar
{
    /// <summary>
    /// Reads and writes little-endian values.
    /// </summary>
    static class StreamUtil
    {
        public static byte[] ReadBytes(Stream input, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            // Stream.Read may return fewer bytes than asked for, so reading repeats until count is
            // reached. A zero return means the stream ended and is thrown rather than leaving a
            // partly filled buffer.
            while (read < count)
            {
                int n = input.Read(buffer, read, count - read);
                if (n == 0)
                    throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }

        public static ushort ReadUInt16(Stream input)
        {
            return BitConverter.ToUInt16(ReadBytes(input, 2), 0);
        }

        public static uint ReadUInt32(Stream input)
        {
            return BitConverter.ToUInt32(ReadBytes(input, 4), 0);
        }

        /// <summary>
        /// Reads a 40-bit value: a uint, then its high byte.
        /// </summary>
        public static long ReadUInt40(Stream input)
        {
            uint low = ReadUInt32(input);
            // The fifth byte holds bits 32 to 39, so the bytes 05 00 01 00 02 give 0x0200010005.
            return low | ((long)input.ReadByte() << 32);
        }

        public static void Write(Stream output, byte[] data)
        {
            output.Write(data, 0, data.Length);
        }

        public static void Write(Stream output, ushort value)
        {
            Write(output, BitConverter.GetBytes(value));
        }

        public static void Write(Stream output, uint value)
        {
            Write(output, BitConverter.GetBytes(value));
        }

        public static void WriteUInt40(Stream output, long value)
        {
            // Mirrors ReadUInt40: the cast keeps the low 32 bits and the extra byte stores bits 32
            // to 39, and any higher bits are dropped.
            Write(output, (uint)value);
            output.WriteByte((byte)(value >> 32));
        }
    }
}
