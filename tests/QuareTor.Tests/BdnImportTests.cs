using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.BDNImport;
using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class BdnImportTests
    {
        // BdnImport.Import asks the AP interval in a modal dialog, so this takes the steps it
        // runs around that dialog, with the progress handlers DataEditorEngine attaches: read the
        // BDN, add its folder, generate the PG with PGAssetGenerator, register it. One event shows
        // a 64x20 8-bit PNG with a white bar from 1 s to 3 s.
        internal static PGAsset ImportBdn(out ProjectMng pm, out string dir)
        {
            QuareTor.Environment.AppEnv.Init();   // as the program does at start
            dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            info.EncodePath = dir;
            pm = new ProjectMng();
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);

            // An 8-bit indexed PNG: entry 0 transparent, entry 1 white, a white bar in the middle.
            using (var bmp = new Bitmap(64, 20, PixelFormat.Format8bppIndexed))
            {
                var palette = bmp.Palette;
                palette.Entries[0] = System.Drawing.Color.FromArgb(0, 0, 0, 0);
                palette.Entries[1] = System.Drawing.Color.White;
                bmp.Palette = palette;
                var bits = bmp.LockBits(new Rectangle(0, 0, 64, 20), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                var pixels = new byte[bits.Stride * 20];
                for (int y = 4; y < 16; y++)
                    for (int x = 4; x < 60; x++)
                        pixels[y * bits.Stride + x] = 1;
                System.Runtime.InteropServices.Marshal.Copy(pixels, 0, bits.Scan0, pixels.Length);
                bmp.UnlockBits(bits);
                bmp.Save(Path.Combine(dir, "sub1.png"), ImageFormat.Png);
            }
            string bdnPath = Path.Combine(dir, "subs.xml");
            File.WriteAllText(bdnPath,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<BDN Version=\"0.93\">\n" +
                " <Description>\n" +
                "  <Name Title=\"subs\" Content=\"\"/>\n" +
                "  <Language Code=\"eng\"/>\n" +
                "  <Format VideoFormat=\"1080p\" FrameRate=\"23.976\" DropFrame=\"false\"/>\n" +
                "  <Events Type=\"Graphic\" FirstEventInTC=\"00:00:01:00\" LastEventOutTC=\"00:00:03:00\" NumberofEvents=\"1\"/>\n" +
                " </Description>\n" +
                " <Events>\n" +
                "  <Event InTC=\"00:00:01:00\" OutTC=\"00:00:03:00\" Forced=\"False\">\n" +
                "   <Graphic Width=\"64\" Height=\"20\" X=\"928\" Y=\"1000\">sub1.png</Graphic>\n" +
                "  </Event>\n" +
                " </Events>\n" +
                "</BDN>\n");

            var import = new BdnImport(pm, 0, bdnPath);
            import.NoticeProgress += (status, percentage) => { };
            import.InquireCancel += () => false;
            BdnClass bdn = null;
            var read = new BdnReadDom(import).Read(bdnPath, ref bdn);
            Assert.True(read.IsResultSuccess, "read " + read.Code);
            long folderId = 0;
            Assert.True(pm.AddFolder(0, "subs_eng", ref folderId).IsResultSuccess);
            import.ParentFolder = (Folder)pm.GetFolder(folderId);
            var generator = new PGAssetGenerator(bdn, import, new AssetFactory_NoDB(pm), pm, false, 0);
            var generated = generator.GenerateAssets();
            Assert.True(generated.IsResultSuccess, "generate " + generated.Code);

            var pg = (PGAsset)generator.ParentAsset;
            long id = 0;
            Assert.True(pm.AddAsset(pg, ref id).IsResultSuccess);
            return pg;
        }

        [Fact]
        public void AGraphicBdnBecomesAPgAssetWithItsDisplaySet()
        {
            ProjectMng pm;
            string dir;
            Assert.NotNull(ImportBdn(out pm, out dir).GetFirstDisplaySet());
        }
    }
}
