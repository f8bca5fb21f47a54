/*
 * Binary stream helpers: one reads a string stored as a 4-byte unsigned length followed by that
 * many UTF-8 bytes; the other copies up to a byte count between streams through a buffer the
 * caller supplies.
 */
using System;
using System.IO;

public static class Utils
{
    public static string ReadCustomString(this BinaryReader reader)
    {
        // strings encoded in utf-8 with it's length encoded as 4 bytes before the bytes.
        int numBytes = (int)reader.ReadUInt32();
        // ReadBytes can return fewer bytes at the end of the stream, and only those are decoded.
        byte[] buf = reader.ReadBytes(numBytes);
        return System.Text.Encoding.UTF8.GetString(buf);
    }

    public static void CopyToStream(System.IO.Stream src, System.IO.Stream dst, byte[] buffer, int numBytes)
    {
        while (numBytes > 0)
        {
            int size = Math.Min(buffer.Length, numBytes);
            int num = src.Read(buffer, 0, size);
            // Stops early if the source ends, so fewer than numBytes bytes may be copied.
            if (num <= 0)
                break;
            dst.Write(buffer, 0, num);
            numBytes -= num;
        }
    }
}
