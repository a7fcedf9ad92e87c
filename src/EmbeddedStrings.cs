/*
 * Loads one manifest resource, runs it through ResourceDecoder.DecodeResource and keeps the bytes
 * in a static array. ReadEmbeddedString then reads length-prefixed UTF-16 strings from that array
 * by byte offset, so callers supply only offsets.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace App
{
    internal class EmbeddedStrings
    {
        internal static readonly byte[] compressedData;

        static EmbeddedStrings()
        {
            if (compressedData == null)
            {
                // The resource name is stored as Base64 and decoded as UTF-8 text before the
                // lookup.
                string name = "Q1hNdXNpY0NYTXVzaWM=";
                byte[] nameBytes = Convert.FromBase64String(name);
                name = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
                compressedData = ResourceDecoder.DecodeResource(stream);
            }
        }

        /// <summary>
        /// The prefix size comes from the top bits of the first byte: 0 gives a one-byte length of
        /// 0–127, 10 gives 14 bits over two bytes, and 11 gives 30 bits over four bytes; for prefix
        /// bytes 0x81 0x02 the length is 258 bytes, which is 129 characters starting at offset+2.
        /// </summary>
        internal static string ReadEmbeddedString(int offset)
        {
            int length = 0;
            if ((compressedData[offset] & 128) == 0)
            {
                length = compressedData[offset];
                offset++;
            }
            else if ((compressedData[offset] & 64) == 0)
            {
                length = (compressedData[offset] & ~0x80) << 8;
                length |= compressedData[offset + 1];
                offset += 2;
            }
            else
            {
                length = (compressedData[offset] & ~0xC0) << 24;
                length |= compressedData[offset + 1] << 16;
                length |= compressedData[offset + 2] << 8;
                length |= compressedData[offset + 3];
                offset += 4;
            }
            // A zero length returns the empty string without decoding.
            if (length < 1)
            {
                return string.Empty;
            }
            string value = Encoding.Unicode.GetString(compressedData, offset, length);
            // Interning makes repeated reads of the same text share one instance.
            return string.Intern(value);
        }
    }
}
