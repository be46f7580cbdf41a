/*
 * Compresses a string with GZip and wraps the result in Base64 so it can travel as text, and
 * reverses that. Encoding turns the text into bytes with the caller's Encoding, gzips them into
 * memory, then Base64-encodes them. Decoding undoes the Base64, inflates in 16 KB chunks, and
 * decodes the bytes with the given Encoding, which must match the one used to encode.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using System;

namespace Com.Sydevan.Utilities
{
    public static class Compression
    {
        public static string ZipAndBase64EncodeString(string s, Encoding encoding)
        {
            byte[] origBuffer = encoding.GetBytes(s);
            MemoryStream ms = new MemoryStream(origBuffer);

            MemoryStream encodedStream = new MemoryStream();
            GZipStream zipStream = new GZipStream(encodedStream, CompressionMode.Compress);
            ms.WriteTo(zipStream);
            // Closing flushes the last compressed block and the gzip trailer, so it must come
            // before ToArray or the output is truncated.
            zipStream.Close();

            string result = Convert.ToBase64String(encodedStream.ToArray());
            return result;
        }

        public static string ZipAndBase64DecodeString(string s, Encoding encoding)
        {
            byte[] buffer = Convert.FromBase64String(s);
            MemoryStream compressedStream = new MemoryStream(buffer);

            MemoryStream ms = new MemoryStream();
            GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Decompress);
            byte[] bytes = new byte[16384];
            int n = 0;
            while ((n = zipStream.Read(bytes, 0, bytes.Length)) > 0)
            {
                ms.Write(bytes, 0, n);
            }
            zipStream.Close();

            // GetBuffer may be longer than the data written, so only the first ms.Length bytes are
            // decoded.
            byte[] origBuffer = ms.GetBuffer();
            string result = encoding.GetString(origBuffer, 0, (int)ms.Length);
            return result;
        }
    }
}
