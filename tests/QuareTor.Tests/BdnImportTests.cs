using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.ASBD_API;
using QuareTor.Library.BD;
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
        // BDN, add its folder, generate the PG with PGAssetGenerator, register it.
        internal static PGAsset ImportBdn(out ProjectMng pm, out string dir)
        {
            return ImportBdn(out pm, out dir, WriteBdn);
        }

        // The same with the BDN (and its images) that writeBdn writes in the project's folder.
        internal static PGAsset ImportBdn(out ProjectMng pm, out string dir, System.Func<string, string> writeBdn)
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

            string bdnPath = writeBdn(dir);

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

        // A graphic BDN of two events, each a 64x20 8-bit PNG with a white bar: 1 s to 3 s and
        // 4 s to 6 s.
        internal static string WriteBdn(string dir)
        {
            var events = new System.Text.StringBuilder();
            for (int k = 1; k <= 2; k++)
            {
                TestProject.WritePalettePng(Path.Combine(dir, "sub" + k + ".png"), 64, 20, System.Drawing.Color.White, 2 + 2 * k);
                events.AppendFormat("  <Event InTC=\"00:00:0{0}:00\" OutTC=\"00:00:0{1}:00\" Forced=\"False\">\n" +
                    "   <Graphic Width=\"64\" Height=\"20\" X=\"928\" Y=\"1000\">sub{2}.png</Graphic>\n  </Event>\n", 3 * k - 2, 3 * k, k);
            }
            return WriteBdn(dir, events.ToString(), 2, "00:00:06:00");
        }

        internal static string WriteBdn(string dir, string events, int count, string lastOutTC)
        {
            string bdnPath = Path.Combine(dir, "subs.xml");
            File.WriteAllText(bdnPath,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<BDN Version=\"0.93\">\n" +
                " <Description>\n" +
                "  <Name Title=\"subs\" Content=\"\"/>\n" +
                "  <Language Code=\"eng\"/>\n" +
                "  <Format VideoFormat=\"1080p\" FrameRate=\"23.976\" DropFrame=\"false\"/>\n" +
                "  <Events Type=\"Graphic\" FirstEventInTC=\"00:00:01:00\" LastEventOutTC=\"" + lastOutTC + "\" NumberofEvents=\"" + count + "\"/>\n" +
                " </Description>\n" +
                " <Events>\n" + events +
                " </Events>\n" +
                "</BDN>\n");
            return bdnPath;
        }

        // EventMng.ImportBDNFile as the host calls it, under a new project folder, with the user
        // pressing OK in these dialogs as the import shows them; answers the folder's ID.
        internal static long ImportThroughTheEventManager(ASBD asbd, string bdnPath, params string[] dialogs)
        {
            long folderId = 0;
            Assert.True(asbd.ProjectManger.AddFolder(0, "subtitles", ref folderId).IsResultSuccess);
            var folder = (QuareTor.Common.Interface.IAssetObject)asbd.ProjectManger.GetFolder(folderId);
            TestProject.PressedOn.Clear();
            AuthAppResult imported;
            using (new System.Threading.Timer(_ => TestProject.PressOk(dialogs), null, 300, 300))
                imported = asbd.EventManger.ImportBDNFile(folder, bdnPath, AuthAppUIType.UI_TYPE_TREE_DATA);
            Assert.True(imported.IsResultSuccess, "import " + imported.Code);
            return folderId;
        }

        [Fact]
        public void AGraphicBdnBecomesAPgAssetWithItsDisplaySet()
        {
            ProjectMng pm;
            string dir;
            Assert.NotNull(ImportBdn(out pm, out dir).GetFirstDisplaySet());
        }

        // AutoCrop cuts a graphic to its visible pixels: a 64x20 image with a bar inside a
        // 4-pixel transparent margin becomes a 56x12 object.
        [Fact]
        public void AnAutoCroppedGraphicKeepsAllOfItsVisiblePixels()
        {
            ProjectMng pm;
            string dir;
            var pg = ImportBdn(out pm, out dir, d =>
            {
                TestProject.WritePalettePng(Path.Combine(d, "bar.png"), 64, 20, System.Drawing.Color.White);
                return WriteBdn(d, "  <Event InTC=\"00:00:01:00\" OutTC=\"00:00:03:00\" Forced=\"False\">\n" +
                    "   <Graphic Width=\"64\" Height=\"20\" X=\"928\" Y=\"1000\" AutoCrop=\"true\">bar.png</Graphic>\n  </Event>\n", 1, "00:00:03:00");
            });
            var obj = (CompositionObject)((PGDisplaySet)pg.GetFirstDisplaySet()).CompositionObject[0];
            Assert.Equal(56u, obj.ObjectRef.Width);
            Assert.Equal(12u, obj.ObjectRef.Height);
        }

        // A graphic may take its colours from a palette of the BDN written in YUV: Cb_G is the
        // entry's Cb and Cr_B its Cr, as the PG keeps them.
        [Fact]
        public void AGraphicsYuvPaletteKeepsItsCbAndCr()
        {
            ProjectMng pm;
            string dir;
            var pg = ImportBdn(out pm, out dir, d =>
            {
                TestProject.WritePalettePng(Path.Combine(d, "bar.png"), 64, 20, System.Drawing.Color.Red);
                string path = WriteBdn(d, "  <Event InTC=\"00:00:01:00\" OutTC=\"00:00:03:00\" Forced=\"False\">\n" +
                    "   <Graphic Width=\"64\" Height=\"20\" X=\"928\" Y=\"1000\" PaletteID=\"red\">bar.png</Graphic>\n  </Event>\n", 1, "00:00:03:00");
                File.WriteAllText(path, File.ReadAllText(path).Replace(" </Description>\n", " </Description>\n" +
                    " <Palettes>\n  <Palette PaletteID=\"red\" ColorMode=\"YCrCb\">\n" +
                    "   <Entry Index=\"0\" Y_R=\"16\" Cb_G=\"128\" Cr_B=\"128\" T_A=\"0\"/>\n" +
                    "   <Entry Index=\"1\" Y_R=\"81\" Cb_G=\"90\" Cr_B=\"240\" T_A=\"255\"/>\n  </Palette>\n </Palettes>\n"));
                return path;
            });
            var palette = ((PGDisplaySet)pg.GetFirstDisplaySet()).PaletteRef.YUVPalette;
            bool found = false;
            foreach (var entry in palette.entries)
                if (entry.entry_id == 1)
                {
                    Assert.Equal(90, entry.Cb);
                    Assert.Equal(240, entry.Cr);
                    found = true;
                }
            Assert.True(found);
        }

        // A text BDN whose first event, 1 s to 3 s, fades out over its last 12 frames in 4 steps:
        // its last presentation starts 6 frames before its end, and the next event's presentation,
        // a second to decode, may start only a second after that one (as the encoder's checker
        // asks), so a next event at 3 s is refused as too close and one at 4 s is taken.
        // BdnImport.Import as its worker runs it, with a system font.
        [Fact]
        public void ATextEventRightAfterAFadeOutIsTooCloseToItsLastPresentation()
        {
            Assert.Equal(AuthAppResultCode.Success, ImportTextBdn("00:00:04:00").Code);
            Assert.Equal(AuthAppResultCode.BdnStartTimeIntervalMinimum, ImportTextBdn("00:00:03:00").Code);
        }

        // Imports into a new project a text BDN of two "Hi" events, the first fading out, the
        // second from secondInTC to 6 s; answers the import's result.
        private static AuthAppResult ImportTextBdn(string secondInTC)
        {
            QuareTor.Environment.AppEnv.Init();
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            File.Copy("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", Path.Combine(dir, "font.otf"));
            string text = "   <Text RegionStyleID=\"0\">00001B01024869</Text>\n";
            string path = WriteBdn(dir, "  <Event InTC=\"00:00:01:00\" OutTC=\"00:00:03:00\">\n" + text +
                "   <Effect EffectID=\"out\"/>\n  </Event>\n  <Event InTC=\"" + secondInTC + "\" OutTC=\"00:00:06:00\">\n" + text + "  </Event>\n", 2, "00:00:06:00");
            File.WriteAllText(path, File.ReadAllText(path).Replace("Type=\"Graphic\"", "Type=\"text\" CharacterCode=\"1\"").Replace(" </Description>\n", " </Description>\n" +
                " <Palettes>\n  <Palette PaletteID=\"p\" ColorMode=\"YCrCb\">\n" +
                "   <Entry Index=\"0\" Y_R=\"16\" Cb_G=\"128\" Cr_B=\"128\" T_A=\"0\"/>\n" +
                "   <Entry Index=\"1\" Y_R=\"235\" Cb_G=\"128\" Cr_B=\"128\" T_A=\"255\"/>\n  </Palette>\n </Palettes>\n" +
                " <Fonts>\n  <Font FontID=\"0\" FontFile=\"font.otf\"/>\n </Fonts>\n" +
                " <TextRegions>\n  <Region RegionStyleID=\"0\">\n" +
                "   <RegionStyle RegionHorizontalPosition=\"0\" RegionVerticalPosition=\"900\" RegionWidth=\"1920\" RegionHeight=\"180\" RegionPaletteID=\"p\" BackgroundPaletteEntryID=\"0\"/>\n" +
                "   <TextBox TextBoxHorizontalPosition=\"0\" TextBoxVerticalPosition=\"0\" TextBoxWidth=\"1920\" TextBoxHeight=\"180\" TextFlow=\"1\" TextHorizontalAlignment=\"2\" TextVerticalAlignment=\"2\"/>\n" +
                "   <LineSpace LineSpace=\"40\"/>\n" +
                "   <FontInfo FontID=\"0\" FontSize=\"32\" FontStyle=\"0x00\" FontPaletteEntryID=\"1\" FontOutlinePaletteEntryID=\"0\" FontOutlineThickness=\"1\"/>\n" +
                "  </Region>\n </TextRegions>\n" +
                " <Effects>\n  <Effect EffectID=\"out\" Type=\"Fade\" Anchor=\"End\" Duration=\"00:00:00:12\" Steps=\"4\">\n" +
                "   <Fade FadeType=\"FadeOut\"/>\n  </Effect>\n </Effects>\n"));
            var import = new BdnImport(pm, 0, path);
            AuthAppResult result = null;
            import.NoticeProgress += (status, percentage) => { };
            import.NoticeResult += r => result = r;
            import.Import();
            return result;
        }

        // As the host calls it: EventMng.ImportBDNFile under a project folder, the user accepting
        // the AP interval and ES file dialogs that the import shows, the AP interval's on the thread
        // that runs the progress dialog (here the caller's); then the PG, kept as its ES
        // file without its children in the project, in a title's clip as the mux checks it.
        [Fact]
        public void ABdnImportedThroughTheEventManagerLeavesAPgInTheProject()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            string bdnPath = WriteBdn(dir);
            long folderId = ImportThroughTheEventManager(asbd, bdnPath, "Acquisition Point Interval", "Save ES File");
            Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, TestProject.PressedOn["Acquisition Point Interval"]);

            var pm = asbd.ProjectManger;
            var subFolder = (long)pm.GetChildIDListInParent(folderId, true, new[] { ObjectType.Folder })[0];
            var pgIds = pm.GetChildIDListInParent(subFolder, true, new[] { ObjectType.PG });
            Assert.Equal(1, pgIds.Count);
            PGAsset pg;   // kept as its ES file, read back as ASBD_IGPG_Encode reads it
            Assert.True(PGDecoder_NoDB.GetPGFromESFile(pm, (long)pgIds[0], out pg).IsResultSuccess);
            Assert.Equal(2, pg.Epochs.Count);
            Assert.Equal("16 17 14 15 80 16 17 80 16 17 14 15 80 16 17 80", AsbdTests.SegmentTypes(File.ReadAllBytes(pg.FilePath)));

            long titleId = 0, titleMOId = 0, playListId = 0, playItemId = 0, markId = 0, clipId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewPlayPL(titleMOId, playListId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, pg.ID));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItemId, clipId));
            var mux = new VerifyClipStream(pm, BDSpecVerifier.VerifyErrorOption.Interrupt, VerifyMode.CheckWithoutUnusedContent);
            Assert.True(mux.CheckEpochContinueCondition().IsResultSuccess);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // Two images of 256 colours each in one event overflow the PG palette, so the import asks
        // which image's palette to keep, on the progress dialog's thread too: a dialog whose
        // window the worker had made there would never answer.
        [Fact]
        public void ThePaletteChoiceIsAskedOnTheProgressDialogsThread()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            for (int k = 0; k < 2; k++)
                using (var image = new Bitmap(16, 16, PixelFormat.Format8bppIndexed))
                {
                    var palette = image.Palette;
                    for (int i = 0; i < 256; i++)
                        palette.Entries[i] = k == 0 ? System.Drawing.Color.FromArgb(i, 0, 128) : System.Drawing.Color.FromArgb(0, i, 64);
                    image.Palette = palette;
                    var pixels = image.LockBits(new Rectangle(0, 0, 16, 16), ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
                    for (int i = 0; i < 256; i++)
                        System.Runtime.InteropServices.Marshal.WriteByte(pixels.Scan0, i / 16 * pixels.Stride + i % 16, (byte)i);
                    image.UnlockBits(pixels);
                    image.Save(Path.Combine(dir, "pal" + k + ".png"), ImageFormat.Png);
                }
            string bdnPath = WriteBdn(dir, "  <Event InTC=\"00:00:01:00\" OutTC=\"00:00:03:00\" Forced=\"False\">\n" +
                "   <Graphic Width=\"16\" Height=\"16\" X=\"100\" Y=\"900\">pal0.png</Graphic>\n" +
                "   <Graphic Width=\"16\" Height=\"16\" X=\"1000\" Y=\"900\">pal1.png</Graphic>\n  </Event>\n", 1, "00:00:03:00");
            ImportThroughTheEventManager(asbd, bdnPath, "Acquisition Point Interval", "UISelectUsePaletteDialog", "Save ES File");
            Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, TestProject.PressedOn["UISelectUsePaletteDialog"]);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // The import worker turns the progress dialog's Cancel off before its AP interval dialog
        // and on after it; the button changes on the dialog's own thread, as the progress does.
        [Fact]
        public void TheImportWorkerTurnsTheProgressDialogsCancelOffOnTheDialogsThread()
        {
            var bar = new QuareTor.UI.ProgressBar.ProgressBar();
            var cancel = (System.Windows.Forms.Button)bar.CancelButton;
            int dialogThread = System.Threading.Thread.CurrentThread.ManagedThreadId, changedOn = 0;
            cancel.EnabledChanged += (s, e) => changedOn = System.Threading.Thread.CurrentThread.ManagedThreadId;
            bar.Shown += (s, e) => new System.Threading.Thread(() =>
            {
                bar.ProgressEnableCancel(false);
                bar.BeginInvoke(new System.Action(bar.Close));
            }).Start();
            bar.ShowDialog();
            Assert.False(cancel.Enabled);
            Assert.Equal(dialogThread, changedOn);
        }

        // The BDN import redraws a graphic with AutoSize at its size and builds its PG palette
        // from the redrawn colours (StillImage.GetAutoSizePixelDataAndPalette). Id 255 is the PG palette's transparent entry, so an image of 255 opaque colours keeps them
        // all, and one of 256 is refused, not imported with its last colour made transparent.
        [Theory]
        [InlineData(255)]
        [InlineData(256)]
        public void AnAutoSizedBdnGraphicKeepsAtMost255Colours(int colours)
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            using (var image = new Bitmap(16, 16, PixelFormat.Format8bppIndexed))
            {
                var palette = image.Palette;
                for (int i = 0; i < 256; i++)
                    palette.Entries[i] = System.Drawing.Color.FromArgb(i, 255 - i, 128);
                image.Palette = palette;
                var pixels = image.LockBits(new Rectangle(0, 0, 16, 16), ImageLockMode.WriteOnly, image.PixelFormat);
                for (int i = 0; i < 256; i++)
                    System.Runtime.InteropServices.Marshal.WriteByte(pixels.Scan0, i / 16 * pixels.Stride + i % 16, (byte)System.Math.Min(i, colours - 1));
                image.UnlockBits(pixels);
                image.Save(Path.Combine(dir, "all.png"), ImageFormat.Png);
            }
            string bdnPath = WriteBdn(dir, "  <Event InTC=\"00:00:01:00\" OutTC=\"00:00:03:00\" Forced=\"False\">\n" +
                "   <Graphic Width=\"16\" Height=\"16\" X=\"928\" Y=\"1000\" AutoSize=\"true\">all.png</Graphic>\n  </Event>\n", 1, "00:00:03:00");
            if (colours == 256)
            {
                long folderId = 0;
                Assert.True(asbd.ProjectManger.AddFolder(0, "subtitles", ref folderId).IsResultSuccess);
                using (new System.Threading.Timer(_ => TestProject.PressOk("Acquisition Point Interval", "Save ES File"), null, 300, 300))
                    Assert.False(asbd.EventManger.ImportBDNFile((QuareTor.Common.Interface.IAssetObject)asbd.ProjectManger.GetFolder(folderId),
                        bdnPath, AuthAppUIType.UI_TYPE_TREE_DATA).IsResultSuccess);
            }
            else
            {
                long folderId = ImportThroughTheEventManager(asbd, bdnPath, "Acquisition Point Interval", "Save ES File");
                var pm = asbd.ProjectManger;
                var subFolder = (long)pm.GetChildIDListInParent(folderId, true, new[] { ObjectType.Folder })[0];
                PGAsset pg;
                Assert.True(PGDecoder_NoDB.GetPGFromESFile(pm, (long)pm.GetChildIDListInParent(subFolder, true, new[] { ObjectType.PG })[0], out pg).IsResultSuccess);
                int opaque = 0;
                foreach (var entry in ((PGDisplaySet)pg.GetFirstDisplaySet()).PaletteRef.YUVPalette.entries)
                    if (entry.T == 255)
                        opaque++;
                Assert.Equal(255, opaque);
            }
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }
    }
}
