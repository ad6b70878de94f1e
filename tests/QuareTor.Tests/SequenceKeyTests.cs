using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Library.ASBD_API;
using QuareTor.Library.SequenceKey;
using QuareTor.Objects;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class SequenceKeyTests
    {
        [Fact]
        public void TheSkTableHoldsTheVariationsOfTheProjectsSkMap()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));

            // an SK map of one SKB: 1024 variants, each a play-list count and 15 variation IDs (1..16)
            string map = Path.Combine(dir, "skmap.bin");
            using (var w = new BinaryWriter(File.Create(map)))
            {
                w.Write((short)1);
                for (int v = 0; v < 1024; v++)
                {
                    w.Write((short)1);
                    for (int s = 0; s < 15; s++)
                        w.Write((short)((v + s) % 16 + 1));
                }
            }
            var sk = new SK_Info();
            sk.SK_MAP_Filename = map;
            sk.SetBasePlayList(1, 1);
            Assert.True(pm.SetSkInfo(sk).IsResultSuccess);

            // as DLController.CreateSKTBLFile does it, into the disc image folder
            string imageDir = Path.Combine(dir, "image");
            var created = new SkTable().CreateFile(pm, imageDir);
            Assert.True(created.IsResultSuccess, "create " + created.Code);
            byte[] table = File.ReadAllBytes(imageDir + @"\SKTBL.DAT");
            Assert.Equal(1024 * 15, table.Length);
            Assert.Equal(1, table[0]);
            Assert.Equal((5 + 3) % 16 + 1, table[5 * 15 + 3]);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // A project with a play list as the base of SKB 1 and an SK map of one SKB whose first
        // variant has the play-list count and first variation ID given.
        private static ASBD SkProject(string dir, short count, short variationId)
        {
            var asbd = TestProject.NewAsbdProject(dir, out _);
            long playListId = 0, playItemId = 0, markId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            string map = Path.Combine(dir, "skmap.bin");
            using (var w = new BinaryWriter(File.Create(map)))
            {
                w.Write((short)1);
                for (int v = 0; v < 1024; v++)
                {
                    w.Write(v == 0 ? count : (short)1);
                    for (int s = 0; s < 15; s++)
                        w.Write(v == 0 && s == 0 ? variationId : (short)((v + s) % 16 + 1));
                }
            }
            var sk = new SK_Info();
            sk.SK_MAP_Filename = map;
            sk.SetBasePlayList(1, playListId);
            Assert.True(asbd.ProjectManger.SetSkInfo(sk).IsResultSuccess);
            return asbd;
        }

        // A play-list count out of range (-1, or 257 above the 256 play lists) is invalid map
        // data: neither the SK table (as DLController makes it) nor the segment key file (as
        // MuxController makes it) is made from it, nor the SK play lists; each leaves the map
        // closed, to be written again.
        [Theory]
        [InlineData(-1)]
        [InlineData(257)]
        public void AnSkMapWithAPlayListCountOutOfRangeMakesNoFile(short count)
        {
            string dir = TestProject.NewDir();
            var asbd = SkProject(dir, count, 1);
            string imageDir = Path.Combine(dir, "image"), aacsDir = Path.Combine(dir, "AACS");
            string map = Path.Combine(dir, "skmap.bin");
            Assert.False(new SkTable().CreateFile(asbd.ProjectManger, imageDir).IsResultSuccess);
            Assert.False(File.Exists(imageDir + @"\SKTBL.DAT"));
            File.WriteAllBytes(map, File.ReadAllBytes(map));
            Assert.False(new SegmentKeyFile().CreateFile(asbd.ProjectManger, aacsDir).IsResultSuccess);
            Assert.False(File.Exists(aacsDir + @"\Segment_Key.inf"));
            File.WriteAllBytes(map, File.ReadAllBytes(map));
            Assert.Equal("Error", AnalyzeSkMap(asbd, new int[6, 256, 15]));
            File.WriteAllBytes(map, File.ReadAllBytes(map));
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // The SK map as SequenceKeyLib reads it for the SK play lists of a block.
        private static string AnalyzeSkMap(ASBD asbd, int[,,] skMap)
        {
            var lib = new SequenceKeyLib(null, asbd.ProjectManger, null);
            object[] args = { ((SK_Info)asbd.ProjectManger.GetSkInfo()).SK_MAP_Filename, skMap };
            var read = typeof(SequenceKeyLib).GetMethod("AnalyzeSKMap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(lib, args);
            return ((QuareTor.Common.Error.AuthAppResult)read).Code.ToString();
        }

        // A map of one SKB is read for its SK play lists: each variant record gives the variation
        // IDs of the play list it names (here all name play list 1, and the last one is kept). Its
        // segment key file asked for without an output folder (an empty path) is refused; made
        // into a folder, each variant's record (2 + 15 x 18 bytes after the 2-byte SKB count)
        // starts with the SK menu ID of the play list its map record names: the SKB's first SK
        // play list (BDID 10) + 1, big-endian.
        [Fact]
        public void AnSkMapOfOneSkbIsReadForTheSkPlayLists()
        {
            string dir = TestProject.NewDir();
            var asbd = SkProject(dir, 1, 1);
            var skMap = new int[6, 256, 15];
            Assert.Equal("Success", AnalyzeSkMap(asbd, skMap));
            Assert.Equal((1023 + 4) % 16 + 1, skMap[0, 1, 4]);
            Assert.False(new SegmentKeyFile().CreateFile(asbd.ProjectManger, "").IsResultSuccess);
            var sk = (SK_Info)asbd.ProjectManger.GetSkInfo();
            sk.SetStartSKPlayListBDID(1, 10);
            Assert.True(asbd.ProjectManger.SetSkInfo(sk).IsResultSuccess);
            string aacsDir = Path.Combine(dir, "AACS");
            Assert.True(new SegmentKeyFile().CreateFile(asbd.ProjectManger, aacsDir).IsResultSuccess);
            byte[] inf = File.ReadAllBytes(aacsDir + @"\Segment_Key.inf");
            Assert.Equal(2 + 1024 * 272, inf.Length);
            foreach (int v in new[] { 0, 5, 1023 })
                Assert.Equal(11, inf[2 + v * 272] << 8 | inf[3 + v * 272]);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // So is a variation ID out of 1..16: no SK table is made.
        [Fact]
        public void AnSkMapWithAVariationIdOutOfRangeMakesNoSkTable()
        {
            string dir = TestProject.NewDir();
            var asbd = SkProject(dir, 1, 17);
            string imageDir = Path.Combine(dir, "image");
            Assert.False(new SkTable().CreateFile(asbd.ProjectManger, imageDir).IsResultSuccess);
            Assert.False(File.Exists(imageDir + @"\SKTBL.DAT"));
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }
    }
}
