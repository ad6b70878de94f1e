using System.Collections;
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

        // As ESPartialEncodeCtrl: a window that lies wholly between the two subtitles (1 s to
        // 3 s and 4 s to 6 s), here from 3.2 s to 3.7 s, keeps no display set.
        [Fact]
        public void APartialEncodeOfAWindowBetweenTwoSubtitlesKeepsNoDisplaySet()
        {
            ProjectMng pm;
            string dir;
            PGAsset pg = BdnImportTests.ImportBdn(out pm, out dir);
            string es = Path.Combine(dir, "part.sup");

            var enc = new PartialEncoder(pm, pg, es, es + ".mui");
            bool noValidDisplaySets = false;
            ulong offset = 0;
            var result = Run(enc, () => enc.Encode(198000, 45000, 0, out noValidDisplaySets, out offset));
            Assert.True(result.IsResultSuccess, "partial encode " + result.Code);
            Assert.True(noValidDisplaySets);
        }

        static Segment_PCS Pcs(PGDisplaySet displaySet, ulong dts, ulong pts)
        {
            var pcs = new Segment_PCS(null);
            pcs.Asset = displaySet;
            pcs.DTS = dts;
            pcs.PTS = pts;
            return pcs;
        }

        // PGValidDisplaySetManager keeps the last eight display sets, one a second here, each
        // valid from its decode start to 0.1 s later. After a ninth, a PCS decoded inside the
        // eighth one's interval finds the eighth display set valid.
        [Fact]
        public void AfterANinthDisplaySetTheValidDisplaySetsAreStillTheRightOnes()
        {
            var manager = new PGValidDisplaySetManager();
            var sets = new PGDisplaySet[9];
            int count = 0;
            for (int i = 0; i < 9; i++)
            {
                sets[i] = new PGDisplaySet(i + 1, "ds" + i, EpochFlag.NormalCase);
                Assert.True(manager.SetDisplaySet(Pcs(sets[i], 90000UL * (ulong)i, 90000UL * (ulong)i + 9000), ref count).IsResultSuccess);
            }

            var valid = new ArrayList();
            var query = Pcs(new PGDisplaySet(10, "ds9", EpochFlag.NormalCase), 90000UL * 7 + 1000, 90000UL * 7 + 5000);
            Assert.Equal(1, manager.GetNumberOfValidDisplaySet(query, valid));
            Assert.Same(sets[7], valid[0]);
        }

        // A PG at the rate whose first display set starts at 0.
        static PGAsset PgFromZero(VideoFrameRate rate)
        {
            var pg = new PGAsset(1, "pg", false, "pg.sup");
            pg.FrameRate = rate;
            var epoch = new PGEpoch(2, "epoch");
            epoch.AddDisplaySet(new PGDisplaySet(3, "ds", EpochFlag.NormalCase, new PGPage(4, "page", 0, 90000)));
            pg.AddEpoch(epoch);
            return pg;
        }

        // VideoFrameGrid.GetPTSByDuration for such a PG, with the video 2 PTS ahead of it (video
        // offset 2).
        static ulong ByDuration(VideoFrameRate rate, ulong ptsClock)
        {
            var grid = new VideoFrameGrid_PG(null, null, 0, 0, PgFromZero(rate), 2, 0, false);
            grid.Init();
            return grid.GetPTSByDuration(ptsClock);
        }

        // The second frame of a 50 Hz PG (1800) and of a 23.976 one (3753) lies 2 PTS past the
        // video's second frame, so it is moved 1 PTS towards it.
        [Fact]
        public void AFrameTwoPtsPastAVideoFrameIsMovedTowardsIt()
        {
            Assert.Equal(1799UL, ByDuration(VideoFrameRate.Rate_50_00, 1800));
            Assert.Equal(3752UL, ByDuration(VideoFrameRate.Rate_23_97, 3750));
        }

        // A 59.94 PG over 12 frames of 720p AVC at 59.94, imported through ASBD: the grid maps
        // the PG's third frame (3000 on its clock) to the video's third frame, 3003 PTS on.
        [Fact]
        public void TheGridOfA5994PgOverVideoMapsItsThirdFrameToTheVideos()
        {
            string dir = TestProject.NewDir();
            var asbd = new QuareTor.Library.ASBD_API.ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            long id = 0;
            Assert.Equal(QuareTor.Library.ASBD_API.ASBD_Error.Success, asbd.ASBD_Project_ImportMedia(0, MuiImportTests.Make(dir, "v.264",
                "-f lavfi -i testsrc=size=1280x720:rate=60000/1001 -frames:v 12 -pix_fmt yuv420p -c:v libx264 -g 12 -f h264"), ref id, null));
            var video = (VideoAsset)asbd.ProjectManger.GetAsset(id, ObjectType.Video);

            using (var ves = new MUI.MUIVESInfo(video.FilePath))
            {
                var grid = new VideoFrameGrid_PG(video, ves, 0, 0, PgFromZero(VideoFrameRate.Rate_59_94), 0, 0, false);
                Assert.True(grid.Init().IsResultSuccess);
                Assert.Equal(3003UL, grid.GetPTS(3000));
            }
            asbd.ASBD_Quit();
        }

        // One ICS fragment: segment descriptor, video descriptor (1920x1080, 29.97), composition
        // descriptor (number 0, epoch start), sequence descriptor, then the composition bytes.
        static byte[] Ics(byte sequence, byte[] payload)
        {
            var ics = new byte[12 + payload.Length];
            ics[0] = (byte)ESSegmentType.ICS;
            ics[1] = (byte)((ics.Length - 3) >> 8);
            ics[2] = (byte)(ics.Length - 3);
            new byte[] { 0x07, 0x80, 0x04, 0x38, 0x40, 0x00, 0x00, 0x80, sequence }.CopyTo(ics, 3);
            payload.CopyTo(ics, 12);
            return ics;
        }

        // Decodes ICS fragments with a segment manager set up as IGDecoder sets up its own.
        static IGDisplaySet DecodeIcs(ProjectMng pm, IGAsset ig, params byte[][] fragments)
        {
            var factory = new AssetFactory_NoDB(pm);
            var manager = new IGSegmentManager(ig.FrameRate, factory, new SoundRegister(factory, pm), "ig.es");
            manager.StreamAsset = ig;
            manager.ODSManager = new ODSManager_IG(EncDecMode.Dec, factory, "ig.es");
            manager.PDSManager = new PDSManager_IG(factory);
            foreach (byte[] fragment in fragments)
            {
                var item = new MUIManager.MuiItem();
                item.segment_type = ESSegmentType.ICS;
                item.segment_size = (uint)fragment.Length;
                item.DTS = 80000;
                item.PTS = 90000;
                var result = manager.DecodeSegment(item, fragment, 0);
                Assert.True(result.IsResultSuccess, "decode " + result.Code);
            }
            return manager.ICS;
        }

        // An interactive composition that the encoder splits across two ICS fragments (first,
        // then last in sequence) decodes as the same composition in one fragment does: out of
        // mux, a user timeout of 300 and no pages.
        [Fact]
        public void AnIcsSplitAcrossTwoFragmentsDecodesAsInOne()
        {
            var pm = TestProject.New(Path.Combine(TestProject.NewDir(), "disc.xml"));
            var ig = (IGAsset)TestProject.AddNewAsset(pm, ObjectType.IG, CodingType.InteractiveGraphics, -1);
            byte[] head = { 0x00, 0x00, 0x05, 0x80 };
            byte[] tail = { 0x00, 0x01, 0x2C, 0x00 };

            var whole = DecodeIcs(pm, ig, Ics(0xC0, new byte[] { 0x00, 0x00, 0x05, 0x80, 0x00, 0x01, 0x2C, 0x00 }));
            var split = DecodeIcs(pm, ig, Ics(0x80, head), Ics(0x40, tail));
            Assert.NotEqual(0u, whole.GetUserTumeoutDuration());
            Assert.Equal(whole.GetUserTumeoutDuration(), split.GetUserTumeoutDuration());
            Assert.Equal(whole.StreamModel, split.StreamModel);
            Assert.Empty(split.Pages);
        }
    }
}
