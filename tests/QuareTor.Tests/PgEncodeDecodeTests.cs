using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;
using Xunit;

namespace QuareTor.Tests
{
    public class PgEncodeDecodeTests
    {
        internal static AuthAppResult Run(EncDecCommon coder, System.Action run)
        {
            AuthAppResult result = null;
            coder.NoticeResult += r => result = r;
            coder.NoticeProgress += (status, percentage) => { };
            coder.InquireCancel += () => false;
            coder.EnableCancel += enable => { };
            run();
            return result;
        }

        // As DataEditorEngine after a BDN import: PGEncode writes the PG's display sets as
        // segments to an ES file and its MUI; adding that ES as a PG asset decodes it back.
        [Fact]
        public void AnImportedPgDisplaySetIsEncodedAndDecodedBack()
        {
            ProjectMng pm;
            string dir;
            PGAsset pg = BdnImportTests.ImportBdn(out pm, out dir);
            pg.FilePath = Path.Combine(dir, "subs.sup");
            string mui = pg.FilePath + ".mui";

            var enc = new PGEncoder(pm, pg, pg.FilePath, mui);
            var encoded = Run(enc, enc.Encode);
            enc.Dispose();
            Assert.True(encoded.IsResultSuccess, "encode " + encoded.Code);

            object obj = null;
            Assert.True(pm.NewAsset(ObjectType.PG, CodingType.PresentionGraphics, false, pg.FilePath, ref obj).IsResultSuccess);
            var back = (PGAsset)obj;
            var dec = new PGDecoder(pm, back, back.FilePath, mui);
            var decoded = Run(dec, dec.Decode);
            dec.Dispose();
            Assert.True(decoded.IsResultSuccess, "decode " + decoded.Code);

            var first = (PGDisplaySet)pg.GetFirstDisplaySet();
            var firstBack = (PGDisplaySet)back.GetFirstDisplaySet();
            Assert.Equal(first.Page.StartTime, firstBack.Page.StartTime);
            Assert.Equal(first.CompositionObject.Count, firstBack.CompositionObject.Count);
        }
    }
}
