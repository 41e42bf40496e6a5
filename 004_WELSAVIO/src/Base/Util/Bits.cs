/*
 * Reads and writes integers in big-endian order, most significant byte first, from streams or a
 * byte array. The put methods keep only the low 8 bits of each shifted value through the byte
 * cast.
 */
using System.IO;

namespace WELSAVIO.Base.Util
{
    public class Bits
    {

        public static char getChar(Stream b)
        {
            var off = b.ReadByte();
            var v0 = b.ReadByte();
            return (char)((off << 8) + (v0 & 0xFF));
        }

        public static short getShort(byte[] b, int off)
        {
            // b[off] is the high byte, so {0x01, 0x02} at off 0 gives 258.
            return (short)((b[off + 1] & 0xFF) + (b[off] << 8));
        }

        public static int getInt(Stream b)
        {


            int v3 = b.ReadByte() << 24;
            int v2 = (b.ReadByte() & 0xFF) << 16;
            int v1 = (b.ReadByte() & 0xFF) << 8;
            int v0 = (b.ReadByte() & 0xFF);
            // Masking with 0xFF keeps each lower byte in 0..255 before shifting; bytes 00 00 01 02
            // give 258.
            return v3 + v2 + v1 + v0;
        }

        public static void putByte(Stream b, int val)
        {
            b.WriteByte((byte)val);
        }

        public static void putChar(Stream b, char val)
        {
            b.WriteByte((byte)(((int)val) >> 8));
            b.WriteByte((byte)(((int)val) >> 0));
        }

        public static void putShort(Stream b, short val)
        {
            b.WriteByte((byte)((int)val >> 8));
            b.WriteByte((byte)(((int)val >> 0)));
        }

        public static void putInt(Stream b, int val)
        {
            // putInt(258) writes 00 00 01 02, the same order getInt reads back.
            b.WriteByte((byte)(val >> 24));
            b.WriteByte((byte)(val >> 16));
            b.WriteByte((byte)(val >> 8));
            b.WriteByte((byte)(val >> 0));
        }

        public static void putLong(Stream b, long val)
        {
            b.WriteByte((byte)(val >> 56));
            b.WriteByte((byte)(val >> 48));
            b.WriteByte((byte)(val >> 40));
            b.WriteByte((byte)(val >> 32));
            b.WriteByte((byte)(val >> 24));
            b.WriteByte((byte)(val >> 16));
            b.WriteByte((byte)(val >> 8));
            b.WriteByte((byte)(val >> 0));
        }
    }
}
