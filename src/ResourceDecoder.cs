/*
 * Turns a resource stream into a byte array according to its leading flag byte. Bit 2 DES-decrypts
 * the rest of the stream, and bit 8 inflates the data with Deflate, using the decrypted data when
 * both bits are set. With neither bit the remaining bytes are returned as they are. Both steps
 * write into static MemoryStreams that are reused across calls, so the whole decode runs under one
 * lock. An all-zero IV is replaced by the executing assembly's public key token.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;

namespace App
{
    internal class ResourceDecoder
    {
        private static MemoryStream decryptBuffer;
        private static MemoryStream inflateBuffer;
        private static object syncRoot;
        /// <summary>
        /// int.MaxValue and int.MinValue mark "no fixed capacity": the decrypt buffer is then sized
        /// to the input length, and the inflate buffer to twice the source length.
        /// </summary>
        private static int decryptCapacity;
        private static int inflateCapacity;

        static ResourceDecoder()
        {
            decryptCapacity = int.MaxValue;
            inflateCapacity = int.MinValue;
            decryptBuffer = null;
            inflateBuffer = null;
            syncRoot = new object();
        }

        /// <summary>
        /// The search tries two casings of the key, skips its 15 characters and treats a value
        /// starting with n as an unsigned assembly. It parses 16 hex digits as a long; on a
        /// little-endian machine, reversing the bytes restores text order, so 0123456789abcdef
        /// gives 01 23 45 67 89 ab cd ef. Any exception yields null.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string fullName = assembly.FullName;
                int index = fullName.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = fullName.IndexOf("publickeytoken=");
                }
                if (index < 0)
                {
                    return null;
                }
                index += 15;
                if (fullName[index] == 'n' || fullName[index] == 'N')
                {
                    return null;
                }
                string token = fullName.Substring(index, 16);
                long value = long.Parse(token, NumberStyles.HexNumber);
                byte[] bytes = BitConverter.GetBytes(value);
                Array.Reverse(bytes);
                return bytes;
            }
            catch
            {
            }
            return null;
        }

        internal static byte[] DecodeResource(Stream input)
        {
            lock (syncRoot)
            {
                Stream source = input;
                MemoryStream result = null;
                // After the flag byte, an encrypted stream carries an 8-byte key, then an 8-byte
                // IV, then the ciphertext.
                ushort flags = (ushort)input.ReadByte();
                if ((flags & 2) != 0)
                {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    byte[] key = new byte[8];
                    input.Read(key, 0, 8);
                    des.Key = key;
                    byte[] iv = new byte[8];
                    input.Read(iv, 0, 8);
                    bool emptyIv = true;
                    foreach (byte b in iv)
                    {
                        if (b != 0)
                        {
                            emptyIv = false;
                            break;
                        }
                    }
                    if (emptyIv)
                    {
                        iv = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                    }
                    des.IV = iv;
                    // The buffer is created on first use and then reused by later calls.
                    if (decryptBuffer == null)
                    {
                        if (decryptCapacity == int.MaxValue)
                        {
                            decryptBuffer = new MemoryStream((int)input.Length);
                        }
                        else
                        {
                            decryptBuffer = new MemoryStream(decryptCapacity);
                        }
                    }
                    decryptBuffer.Position = 0L;
                    ICryptoTransform decryptor = des.CreateDecryptor();
                    int blockSize = decryptor.InputBlockSize;
                    byte[] output = new byte[decryptor.OutputBlockSize];
                    byte[] block = new byte[decryptor.InputBlockSize];
                    // Full blocks are transformed while more than one block remains, so
                    // TransformFinalBlock always gets the last block and removes padding. With
                    // position 17 and length 41, the loop handles 17 and 25, stops at 33, and the
                    // final call takes 8 bytes.
                    int position = (int)input.Position;
                    for (; position + blockSize < input.Length; position += blockSize)
                    {
                        input.Read(block, 0, blockSize);
                        int written = decryptor.TransformBlock(block, 0, blockSize, output, 0);
                        decryptBuffer.Write(output, 0, written);
                    }
                    input.Read(block, 0, (int)(input.Length - position));
                    byte[] lastBlock = decryptor.TransformFinalBlock(block, 0, (int)(input.Length - position));
                    decryptBuffer.Write(lastBlock, 0, lastBlock.Length);
                    // The rewound decrypted data becomes the source for inflation.
                    source = decryptBuffer;
                    source.Position = 0L;
                    result = decryptBuffer;
                }
                if ((flags & 8) != 0)
                {
                    try
                    {
                        if (inflateBuffer == null)
                        {
                            if (inflateCapacity == int.MinValue)
                            {
                                inflateBuffer = new MemoryStream((int)source.Length * 2);
                            }
                            else
                            {
                                inflateBuffer = new MemoryStream(inflateCapacity);
                            }
                        }
                        inflateBuffer.Position = 0L;
                        DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress);
                        // Reading stops after the first read that returns fewer than 1000 bytes,
                        // so 2500 bytes arrive as 1000, 1000 and 500.
                        int chunkSize = 1000;
                        byte[] chunk = new byte[chunkSize];
                        int read;
                        do
                        {
                            read = inflater.Read(chunk, 0, chunkSize);
                            if (read > 0)
                            {
                                inflateBuffer.Write(chunk, 0, read);
                            }
                        }
                        while (read >= chunkSize);
                        result = inflateBuffer;
                    }
                    catch (Exception)
                    {
                    }
                }
                // ToArray copies the buffer contents, so the array returned does not change when
                // the static buffer is reused.
                if (result != null)
                {
                    return result.ToArray();
                }
                // With neither step applied, the bytes after the flag byte are returned unchanged.
                byte[] raw = new byte[input.Length - input.Position];
                input.Read(raw, 0, raw.Length);
                return raw;
            }
        }
    }
}
