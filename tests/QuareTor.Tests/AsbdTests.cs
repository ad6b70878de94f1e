using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.ASBD_API;
using QuareTor.Objects.Layout;
using Xunit;

namespace QuareTor.Tests
{
    public class AsbdTests
    {
        [Fact]
        public void TheAutomationApiAuthorsATitleWithAPlayListAndOpensItAgain()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "Disc");
            var asbd = new ASBD();
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NewProject(path, "Disc", "00000001", "00000000000000000000000000000001"));
            long titleId = 0, titleMOId = 0, playListId = 0, playItemId = 0, markId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewPlayPL(titleMOId, playListId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(path));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Close());

            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Open(path));
            Assert.NotNull(asbd.ProjectManger.GetPlayList(playListId));
            var mo = (QuareTor.Objects.BD.MovieObject)asbd.ProjectManger.GetMovieObject(titleMOId);
            Assert.Equal(1, mo.NaviCmdList.Number_of_NaviCmd);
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
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NewProject(Path.Combine(dir, "Disc"), "Disc", "00000001", "00000000000000000000000000000001"));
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
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NewProject(Path.Combine(dir, "Disc2"), "Disc2", "00000001", "00000000000000000000000000000001"));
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
            Assert.Contains(tickler.Messages, m => m.StartsWith("Mux core stand-in: "));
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
