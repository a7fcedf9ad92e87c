using System.IO;
using System.Text;
using App;
using Xunit;

namespace App.Tests
{
    public class EncodingDetectorTests
    {
        [Fact]
        public void DetectFileEncoding_ReadsUtf8WithBomFromDisk()
        {
            // GetTempFileName creates an empty file, and the finally deletes it even when the
            // assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                // EF BB BF is the UTF-8 byte order mark, so the mark and not the content decides.
                File.WriteAllBytes(path, new byte[] { 0xEF, 0xBB, 0xBF, 0x41, 0x42 });
                Assert.Equal(Encoding.UTF8, EncodingDetector.DetectFileEncoding(path));
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void DetectBytesEncoding_TakesValidUtf8WithoutBomAsUtf8()
        {
            // The umlauts and CJK characters become multi-byte sequences. This checks that valid
            // UTF-8 is detected without a mark, which plain ASCII would not show.
            Assert.Equal(Encoding.UTF8, EncodingDetector.DetectBytesEncoding(Encoding.UTF8.GetBytes("Grüße, 音乐")));
        }

        [Fact]
        public void DetectBytesEncoding_ReadsUtf16ByteOrderMarks()
        {
            // FE FF marks big-endian UTF-16, and FF FE marks little-endian UTF-16, which .NET
            // calls Unicode.
            Assert.Equal(Encoding.BigEndianUnicode, EncodingDetector.DetectBytesEncoding(new byte[] { 0xFE, 0xFF, 0x00, 0x48 }));
            Assert.Equal(Encoding.Unicode, EncodingDetector.DetectBytesEncoding(new byte[] { 0xFF, 0xFE, 0x48, 0x00 }));
        }

        [Fact]
        public void DetectBytesEncoding_FallsBackToDefaultForBytesThatAreNotUtf8()
        {
            // "café!" in Latin-1: 0xE9 starts a UTF-8 sequence that '!' does not continue.
            Assert.Equal(Encoding.Default, EncodingDetector.DetectBytesEncoding(new byte[] { 0x63, 0x61, 0x66, 0xE9, 0x21 }));
        }

        [Fact]
        public void DetectBytesEncoding_FallsBackToDefaultForTextEndingInAHighByte()
        {
            // "café" in Latin-1: the final 0xE9 starts a UTF-8 sequence that the input cuts off.
            Assert.Equal(Encoding.Default, EncodingDetector.DetectBytesEncoding(new byte[] { 0x63, 0x61, 0x66, 0xE9 }));
        }
    }
}
