using System.IO;
using QuareTor.Library.EncDec;
using QuareTor.Library.ODS;
using Xunit;

namespace QuareTor.Tests
{
    public class OdsDecodeTests
    {
        // An object packed by 041's run-length coder, stored after a 14-byte PES header as in an
        // ES file, comes back pixel for pixel from 025's decoder.
        [Fact]
        public void AnObjectPackedByCRunLengthDecodesBack()
        {
            const int w = 80, h = 3;
            var pixels = new byte[w * h];
            for (int x = 0; x < w; x++)
            {
                pixels[x] = (byte)(x < 70 ? 0 : 5);           // 14-bit colour-0 run, then a 6-bit coloured run
                pixels[w + x] = (byte)(x % 4 < 2 ? 9 : 0);     // literals and short colour-0 runs
                pixels[2 * w + x] = 7;                         // a 14-bit coloured run
            }
            var packed = new byte[w * h * 2];
            int n = QuareTor.Library.EncDec.CRunLength.Pack_RunLength(pixels, h, w, packed, 0, w);
            Assert.True(n > 0);

            string path = Path.Combine(Path.GetTempPath(), "quaretor-ods-" + System.Guid.NewGuid().ToString("N") + ".es");
            using (var fs = File.Create(path))
            {
                fs.Write(new byte[DecodeODS.SIZEOF_PES_HEADER_BODY + 1], 0, (int)DecodeODS.SIZEOF_PES_HEADER_BODY + 1);
                fs.Write(packed, 0, n);
            }

            byte[] decoded;
            var result = DecodeODS.Decode(path, (ulong)(n + DecodeODS.SIZEOF_PES_HEADER_BODY + 1), 0, w, h, out decoded);
            Assert.True(result.IsResultSuccess, "decode " + result.Code);
            Assert.Equal(pixels, decoded);

            // So does it from a decoder that has the file open (as the PG and IG decode hash their
            // objects) while another decoder has another file open.
            string other = Path.Combine(Path.GetTempPath(), "quaretor-ods-" + System.Guid.NewGuid().ToString("N") + ".es");
            File.WriteAllBytes(other, new byte[DecodeODS.SIZEOF_PES_HEADER_BODY + 1]);
            DecodeODS first = new DecodeODS(), second = new DecodeODS();
            Assert.True(first.OpenESFile(path).IsResultSuccess);
            Assert.True(second.OpenESFile(other).IsResultSuccess);
            decoded = new byte[w * h];
            result = first.Decode((ulong)(n + DecodeODS.SIZEOF_PES_HEADER_BODY + 1), 0, w, h, decoded);
            Assert.True(result.IsResultSuccess, "decode " + result.Code);
            Assert.Equal(pixels, decoded);
            second.CloseESFile();
            first.CloseESFile();
            File.Delete(other);
            File.Delete(path);
        }

        // An object recorded with no data (length 0) is reported as not decoded, so OdsAsset
        // falls back to the original image instead of the decoder throwing.
        [Fact]
        public void AnObjectWithoutDataIsReportedNotDecoded()
        {
            string path = Path.Combine(Path.GetTempPath(), "quaretor-ods-" + System.Guid.NewGuid().ToString("N") + ".es");
            File.WriteAllBytes(path, new byte[DecodeODS.SIZEOF_PES_HEADER_BODY + 1]);

            byte[] decoded;
            var result = DecodeODS.Decode(path, 0, 0, 8, 2, out decoded);
            Assert.False(result.IsResultSuccess);
            Assert.Null(decoded);
            File.Delete(path);
        }
    }
}
