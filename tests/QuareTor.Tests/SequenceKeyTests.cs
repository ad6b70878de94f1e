using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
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
                // The number of SKBs in the map. Only one is written here.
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
            // The table holds one byte per variation ID and no play-list count: 1024 × 15 = 15360
            // bytes.
            Assert.Equal(1024 * 15, table.Length);
            Assert.Equal(1, table[0]);
            // Offset 5 × 15 + 3 = 78 is the fourth ID of variant 5, which is 9.
            Assert.Equal((5 + 3) % 16 + 1, table[5 * 15 + 3]);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
