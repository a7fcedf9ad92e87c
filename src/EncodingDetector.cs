using System;
using System.IO;
using System.Text;

namespace App
{
	/// <summary>
	/// Determines the encoding of a file based on its contents.
	/// </summary>
	public class EncodingDetector
	{
		public static Encoding DetectFileEncoding(string filename)
		{
			FileStream file = File.Open(filename, FileMode.Open, FileAccess.Read);
			try
			{
				var encoding = DetectStreamEncoding(file);
				return encoding;
			}
			finally
			{
				file.Close();
			}
			
		}

		public static Encoding DetectStreamEncoding(FileStream file)
		{
			Encoding encoding = Encoding.Default;
			var bom = new BinaryReader(file, Encoding.Default);

			// the whole content is read so that it can be checked for UTF-8
			int readchars = 0;
			Byte[] bom4;
			long length = file.Length;
			bool lengthParsed = int.TryParse(length.ToString(), out readchars);
			bom4 = bom.ReadBytes(readchars);
			// Shorter input is padded with zeros, so the byte-order-mark tests below stay in range.
			if (bom4.Length < 4)
			{
				Array.Resize(ref bom4, 4);
			}
			
			// Plain ASCII also passes the UTF-8 test, so it is reported as UTF8.
			if(IsUTF8NoBOM(bom4) || ( bom4[0] == 0xEF && bom4[1] == 0xBB && bom4[2] == 0xBF ))
			{
				encoding = Encoding.UTF8;
			}
			else if(bom4[0] == 0xFE && bom4[1] == 0xFF && bom4[2] == 0x00)
			{
				encoding = Encoding.BigEndianUnicode;
			}
			else if(bom4[0] == 0xFF && bom4[1] == 0xFE && bom4[3] == 0x00)
			{
				encoding = Encoding.Unicode;
			}

			// Closing the reader also closes the passed stream.
			bom.Close();
			return encoding;
		}

		public static Encoding DetectBytesEncoding(Byte[] bom)
		{
			Encoding encoding = Encoding.Default;
			// Shorter input is padded with zeros, so the byte-order-mark tests below stay in range.
			if (bom.Length < 4)
			{
				Array.Resize(ref bom, 4);
			}
			if (IsUTF8NoBOM(bom) || (bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF))
			{
				encoding = Encoding.UTF8;
			}
			else if (bom[0] == 0xFE && bom[1] == 0xFF && bom[2] == 0x00)
			{
				encoding = Encoding.BigEndianUnicode;
			}
			else if (bom[0] == 0xFF && bom[1] == 0xFE && bom[3] == 0x00)
			{
				encoding = Encoding.Unicode;
			}
			return encoding;
		}

		/// <summary>
		/// True if the given bytes form a valid UTF-8 sequence.
		/// The test will fail if the bytes represent symbols in an extended ASCII set that are not valid UTF-8.
		/// </summary>
		static bool IsUTF8NoBOM(byte[] bom4)
		{
			int followingCount = 1;
			foreach (byte value in bom4)
			{
				byte b = value;
				if (followingCount == 1)
				{
					if (b >= 0x80)
					{
						// Find if we expect other 0b10-prefixed bytes:
						// left-shift until the leftmost bit is zero
						while ((b = ((byte)(b << 1))) >= 0x80) followingCount++;
						// A lone continuation byte gives 1, and 0xFE or 0xFF give more than 6.
						if (followingCount == 1 || followingCount > 6)
						{
							return false;
						}

					}
					continue;
				}

				// 0b10-prefixed bytes mask is 0b11000000
				if ((b & 0xC0) != 0x80)
				{
					return false;
				}
				--followingCount;
			}


			// A sequence left unfinished at the end is not UTF-8.
			if (followingCount > 1)
			{
				return false;
			}

			// Everything accounted for, it's very likely that this stream is UTF-8 plain text
			return true;
		}
	}
}
