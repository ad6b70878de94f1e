using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Library.ASBD_API;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Layout;
using Xunit;
using ButtonState = QuareTor.Library.ASBD_API.ButtonState;
using EpochFlag = QuareTor.Library.ASBD_API.EpochFlag;
using VideoFrameRate = QuareTor.Library.ASBD_API.VideoFrameRate;
using VideoType = QuareTor.Library.ASBD_API.VideoType;

namespace QuareTor.Tests
{
    public class AsbdTests
    {
        [Fact]
        public void TheAutomationApiAuthorsATitleWithAPlayListAndOpensItAgain()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            long titleId = 0, titleMOId = 0, playListId = 0, playItemId = 0, markId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewPlayPL(titleMOId, playListId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(path));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Close());
            // with no project open the title is refused, with an error
            long noTitleId = 0, noTitleMOId = 0;
            Assert.Equal(ASBD_Error.Error, asbd.ASBD_Project_NewTitle(ref noTitleId, ref noTitleMOId));

            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Open(path));
            Assert.NotNull(asbd.ProjectManger.GetPlayList(playListId));
            var mo = (QuareTor.Objects.BD.MovieObject)asbd.ProjectManger.GetMovieObject(titleMOId);
            Assert.Equal(1, mo.NaviCmdList.Number_of_NaviCmd);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // The segment types of an encoded IG or PG stream, in order (3-byte segment headers).
        internal static string SegmentTypes(byte[] es)
        {
            var types = new System.Text.StringBuilder();
            for (int pos = 0; pos + 3 <= es.Length; pos += 3 + U16(es, pos + 1))
                types.Append(es[pos].ToString("X2")).Append(' ');
            return types.ToString().Trim();
        }

        private static int U16(byte[] es, int pos)
        {
            return es[pos] << 8 | es[pos + 1];
        }

        // As a script client builds a menu: an IG with one epoch and display set, a palette from a
        // PNG, two pages of two BOGs with one button each (position, neighbours, select value, auto
        // action, an image per state, a select-button command); encoded, saved and opened again.
        [Fact]
        public void AnIgMenuBuiltThroughTheApiEncodesToAnIgStreamAndReopens()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            long ig = 0, epoch = 0, ds = 0, palette = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewIGAsset(0, 1920, 1080, VideoFrameRate.Rate_23_97, "eng", ref ig));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewEpoch(ig, ref epoch));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewDisplaySet(epoch, "00:00:05:00", "00:00:20:00", "00:00:30:00", EpochFlag.EpochStart, ref ds));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewPalette(ds, ref palette));
            var colors = new[] { System.Drawing.Color.White, System.Drawing.Color.Yellow, System.Drawing.Color.Red };
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Palette_LoadPalette(palette, TestProject.WritePalettePng(Path.Combine(dir, "pal.png"), 16, 16, colors[0])));
            var images = new long[3];
            for (int s = 0; s < 3; s++)
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_AddAsset(0, TestProject.WritePalettePng(Path.Combine(dir, "state" + s + ".png"), 200, 60, colors[s], 4 + 4 * s), ref images[s]));

            long rgb = 0;   // a still image must be indexed colour: the still-image analyser refuses RGB
            using (var bmp = new System.Drawing.Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
                bmp.Save(Path.Combine(dir, "rgb.png"), System.Drawing.Imaging.ImageFormat.Png);
            Assert.Equal(ASBD_Error.Error, asbd.ASBD_Project_AddAsset(0, Path.Combine(dir, "rgb.png"), ref rgb));

            var buttons = new long[4];
            var pages = new long[2];
            for (int p = 0, b = 0; p < 2; p++)
            {
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewPage(ds, ref pages[p]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPage_SetPalette(pages[p], palette));
                for (int g = 0; g < 2; g++, b++)
                {
                    long bog = 0;
                    Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewButtonOverlapGroup(pages[p], ref bog));
                    Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewButton(bog, ref buttons[b]));
                    Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_SetPosition(ig, buttons[b], 100, (ushort)(100 + 100 * g)));
                    Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_SetSelectedValue(ig, buttons[b], (ushort)(g + 1)));
                    Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_SetAutoAction(ig, buttons[b], g == 1));
                    for (int s = 0; s < 3; s++)
                        Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_AddImage(buttons[b], images[s], (ButtonState)s));
                    Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGBog_SetDefaultButton(bog, buttons[b]));
                }
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPage_SetSelectedButton(pages[p], buttons[b - 2]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPage_SetActivatedButton(pages[p], buttons[b - 1]));
            }
            for (int b = 0; b < 4; b++)
            {
                long other = buttons[b ^ 1];
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_SetNeigbor(ig, buttons[b], other, other, buttons[b], buttons[b]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewSelectButton(buttons[b], other));
            }
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPG_Encode(ig, Path.Combine(dir, "menu"), null));

            // ICS, the palette, an ODS per state image, END; the ICS fields after its fixed
            // 29-byte head: pages, then per page 15 bytes before the default buttons.
            byte[] es = File.ReadAllBytes(Path.Combine(dir, "menu.ies"));
            Assert.Equal("18 14 15 15 15 80", SegmentTypes(es));
            int pos = 29;
            Assert.Equal(2, es[pos++]);
            for (int p = 0; p < 2; p++)
            {
                pos += 15;
                int selected = U16(es, pos), activated = U16(es, pos + 2);
                pos += 5;
                Assert.Equal(2, es[pos++]);
                var ids = new int[2];
                for (int g = 0; g < 2; g++)
                {
                    Assert.Equal(1, es[pos + 2]);
                    pos += 3;
                    ids[g] = U16(es, pos);
                    Assert.Equal(g + 1, U16(es, pos + 2));
                    Assert.Equal(g == 1 ? 0x80 : 0, es[pos + 4]);
                    Assert.Equal(100, U16(es, pos + 5));
                    Assert.Equal(100 + 100 * g, U16(es, pos + 7));
                    int[] states = { U16(es, pos + 17), U16(es, pos + 23), U16(es, pos + 29) };
                    Assert.Equal(new[] { 0, 1, 2 }, states);
                    Assert.Equal(1, U16(es, pos + 33));
                    pos += 35 + 12;
                }
                Assert.Equal(ids[0], selected);
                Assert.Equal(ids[1], activated);
            }

            // a LinkPI to the third item of the first list (BDID 0) saves the command word for item 2
            long playList = 0, item = 0, mark = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playList, ref item, ref mark));
            for (int i = 1; i <= 2; i++)
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_NewPlayItem(playList, i, ref item, ref mark));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewLinkPI(buttons[0], item));

            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(path));
            Assert.Contains("<operation_code>228400000000000200000000</operation_code>", File.ReadAllText(path));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Close());
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Open(path));
            var reopened = (IGAsset)asbd.ProjectManger.GetAssetWithInstance(ig, ObjectType.IG, 8);
            var page = (IGPage)((IGDisplaySet)((IGEpoch)reopened[0]).DisplaySets[0]).Pages[1];
            Assert.Equal(2, page.ButtonOverlapGroup.Count);
            var button = (Button)((ButtonOverlapGroup)page.ButtonOverlapGroup[1]).Buttons[0];
            Assert.Equal(buttons[3], button.ID);
            Assert.Equal(buttons[3], page.ActivatedButtonRef.ID);
            Assert.Equal(200, button.GetButtonPosition().VerticalPosition);
            Assert.Equal(1, button.NaviCmdList.Number_of_NaviCmd);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // As a script client builds subtitles: a PG with an epoch and its window, two display sets,
        // each with a composition object from a PNG at a set position; encoded, saved, reopened.
        [Fact]
        public void PgSubtitlesBuiltThroughTheApiEncodeToAPgStreamAndReopen()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            long pg = 0, epoch = 0, window = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPGAsset(0, 1920, 1080, VideoFrameRate.Rate_23_97, "fre", ref pg));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PG_NewEpoch(pg, ref epoch, ref window));
            var sets = new long[2];
            var objects = new long[2];
            for (int k = 0; k < 2; k++)
            {
                long image = 0;
                string png = TestProject.WritePalettePng(Path.Combine(dir, "sub" + k + ".png"), 320, 40, System.Drawing.Color.White, 4 + 4 * k);
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_AddAsset(0, png, ref image));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_PG_NewDisplaySet(epoch, "00:00:0" + (2 + 3 * k) + ":00", "00:00:0" + (4 + 3 * k) + ":00",
                    png, k == 0 ? EpochFlag.EpochStart : EpochFlag.NormalCase, ref sets[k]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_PG_NewCompositionObjectAsset(sets[k], image, window, ref objects[k]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_PGCOM_SetPosition(pg, objects[k], (ushort)(800 + 100 * k), 1000));
            }
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPG_Encode(pg, Path.Combine(dir, "subs"), null));
            // Per display set PCS, WDS, PDS, ODS, END, then the PCS, WDS, END that clear it at its
            // end time; the PCS's one object at the position set.
            byte[] es = File.ReadAllBytes(Path.Combine(dir, "subs.pes"));
            Assert.Equal("16 17 14 15 80 16 17 80 16 17 14 15 80 16 17 80", SegmentTypes(es));
            for (int k = 0, pos = 0; k < 2; k++)
            {
                Assert.Equal(1, es[pos + 13]);
                Assert.Equal(800 + 100 * k, U16(es, pos + 18));
                Assert.Equal(1000, U16(es, pos + 20));
                for (int n = 0; n < 8; n++)
                    pos += 3 + U16(es, pos + 1);
            }

            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(path));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Close());
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Open(path));
            var reopened = (PGAsset)asbd.ProjectManger.GetAssetWithInstance(pg, ObjectType.PG, 8);
            var displaySets = ((PGEpoch)reopened.Epochs[0]).DisplaySets;
            Assert.Equal(2, displaySets.Count);
            var second = (CompositionObject)((PGDisplaySet)displaySets[1]).CompositionObject[0];
            Assert.Equal(objects[1], second.ID);
            Assert.Equal(900, second.CompositionPosition.HorizontalPosition);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // The write calls in a row on one project with a video clip, as a host makes them. The
        // mux engine is a stand-in, so each answers Error after the engine ran (its progress
        // reaches the host's tickler); each must return (a hang fails the test) and leave the
        // layout whole: every file once, the copy-protection files back, each on its layer.
        [Fact]
        public void TheWriteCallsInSequenceReturnAndLeaveTheLayoutWhole()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            // one still colour: layer 0 stays the larger once the copy-protection files are out of
            // the layout for the write (else the layout check warns and waits for the user's answer)
            long videoId = 0, titleId = 0, titleMOId = 0, clipId = 0, playListId = 0, playItemId = 0, markId = 0, fp = 0, fpMO = 0, tm = 0, tmMO = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(dir, "v.264", "-f lavfi -i color=s=1280x720:rate=24000/1001 " +
                "-frames:v 12 -pix_fmt yuv420p -c:v libx264 -profile:v high -level 4.1 -bf 2 -g 12 -f h264"), VideoType.Movie, ref videoId, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            asbd.ASBD_Project_GetFirstPlayback(ref fp);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(fp, ref fpMO));
            asbd.ASBD_Project_GetTopMenu(ref tm);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(tm, ref tmMO));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, videoId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItemId, clipId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewPlayPL(titleMOId, playListId));
            ProjectMng pm = asbd.ProjectManger;
            string[] names = FileNames(pm, LayoutSequence(pm));
            string[] layer1 = { "Content001.cer", "Content001.cer", "ContentHash001.tbl", "ContentHash001.tbl" };
            string volume = Path.Combine(dir, "Volume");

            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_SetLayerBreak());
            ReachesTheEngine(t => asbd.ASBD_Project_WriteVolume(volume, t));
            AssertLayoutWhole(pm, names, layer1);
            // no SetCPInfo first: the copy-protection record stays readable
            ReachesTheEngine(t => asbd.ASBD_Project_WriteCMF(Path.Combine(dir, "out"), Path.Combine(dir, "cmf"), t));
            Assert.False(string.IsNullOrEmpty(pm.GetCPCMF()?.UniqueID), "the copy-protection record reads back");
            AssertLayoutWhole(pm, names, new string[0]);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(Path.Combine(dir, "Disc")));
            ReachesTheEngine(t => asbd.ASBD_Project_WriteVolume(volume, t));
            AssertLayoutWhole(pm, names, layer1);
            ReachesTheEngine(t => asbd.ASBD_Project_WriteImage(Path.Combine(dir, "Disc.img"), false, t));
            AssertLayoutWhole(pm, names, layer1);

            // the layer break was asked for that project only; asked for on one without a
            // stream, its second layer holds copy-protection files alone
            asbd.ASBD_Project_Close();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc2"));
            names = FileNames(pm, LayoutSequence(pm));
            Assert.Equal(ASBD_Error.Error, Returns(() => asbd.ASBD_Project_WriteVolume(volume, null)));
            AssertLayoutWhole(pm, names, new string[0]);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_SetLayerBreak());
            Assert.Equal(ASBD_Error.Error, Returns(() => asbd.ASBD_Project_WriteVolume(volume, null)));
            AssertLayoutWhole(pm, names, layer1);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // The host's tickler: the progress messages it is given.
        private class Tickler : IASBDTickler
        {
            public readonly List<string> Messages = new List<string>();
            public void Message(string msg) { lock (Messages) Messages.Add(msg); }
            public void Tickle(int percentage) { }
            public bool IsCancelled() { return false; }
        }

        // A write call that reaches the mux engine (its progress comes to the tickler) and answers
        // Error, as the engine's stand-in ends every run.
        private static void ReachesTheEngine(Func<IASBDTickler, ASBD_Error> write)
        {
            var tickler = new Tickler();
            Assert.Equal(ASBD_Error.Error, Returns(() => write(tickler)));
            lock (tickler.Messages) Assert.NotEmpty(tickler.Messages);
        }

        private static ASBD_Error Returns(Func<ASBD_Error> call)
        {
            Task<ASBD_Error> write = Task.Run(call);
            Assert.True(write.Wait(TimeSpan.FromSeconds(30)), "the call did not return");
            return write.Result;
        }

        private static int[] LayoutSequence(ProjectMng pm)
        {
            return pm.GetInterleaveGroupingAsset().GetPhysicalFileSequence().Cast<int>().ToArray();
        }

        private static string[] FileNames(ProjectMng pm, int[] fileIds)
        {
            LayoutFileEntryListAsset files = pm.GetLayoutFileEntryListAsset();
            return fileIds.Select(id => files[id].FileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        // Every file of the project once in the physical sequence, the files it had at the start,
        // and on two layers the second layer's copy-protection files behind the break, beside
        // no other file but streams.
        private static void AssertLayoutWhole(ProjectMng pm, string[] names, string[] layer1)
        {
            int[] sequence = LayoutSequence(pm);
            var files = pm.GetLayoutFileEntryListAsset().LayoutFileEntryList.Cast<LayoutFileEntry>();
            Assert.Equal(files.Where(f => !f.IsDir).Select(f => f.FileID).OrderBy(id => id), sequence.OrderBy(id => id));
            Assert.Equal(names.Concat(layer1).OrderBy(n => n, StringComparer.Ordinal), FileNames(pm, sequence));
            var layer = (LayoutLayerAsset)pm.GetLayoutLayer();
            Assert.Equal(layer1.Length > 0 ? 2u : 1u, layer.NumberOfLayer);
            if (layer1.Length > 0)
            {
                string[] behind = FileNames(pm, sequence.SkipWhile(id => id != layer.LayerBreakFileID).ToArray());
                Assert.Equal(layer1, behind.Where(n => layer1.Contains(n)));
                Assert.All(behind, n => Assert.True(layer1.Contains(n) || n.EndsWith(".m2ts"), n + " on layer 1"));
            }
        }
    }
}
