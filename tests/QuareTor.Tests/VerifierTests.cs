using System.Collections;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Engine.Scenario;
using QuareTor.Library.ASBD_API;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class VerifierTests
    {
        // A project as EventMng makes it: new project, scenario, one HDMV title whose movie object
        // jumps to the title itself (First Playback and Top Menu still without a movie object).
        private static Title NewProjectWithTitle(out ProjectMng pm)
        {
            pm = TestProject.New(Path.Combine(TestProject.NewDir(), "disc.xml"));
            long id = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref id).IsResultSuccess);
            pm.CommitChanges();
            var title = (Title)pm.GetTitle(id);
            Assert.True(new ScenarioEditorEngine(pm).AddLinkToMovieObject(title.MO.ID, title, 0, BranchType.Jump).IsResultSuccess);
            pm.CommitChanges();
            return title;
        }

        [Fact]
        public void AWellFormedScenarioPassesAndAMissingMovieObjectIsReported()
        {
            ProjectMng pm;
            var title = NewProjectWithTitle(out pm);
            var bare = new BDSpecVerifier(pm).VerifyScenario();
            Assert.Equal(AuthAppResultCode.VRFY_MovieTitle_UnsetMO, bare.Code);

            // As EventMng.AddMovieObject under First Playback and Top Menu.
            long moId = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddMovieObject(((FirstPlayback)pm.GetFirstPlayback()).ID, ref moId).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).AddMovieObject(((TopMenu)pm.GetTopMenu()).ID, ref moId).IsResultSuccess);
            pm.CommitChanges();
            var ok = new BDSpecVerifier(pm).VerifyScenario();
            Assert.True(ok.IsResultSuccess, "well-formed " + ok.Code + " " + ok.Message);

            title.MO = null;
            Assert.True(pm.SetTitle(title).IsResultSuccess);
            var verifier = new BDSpecVerifier(pm);
            var warned = verifier.VerifyScenario();
            Assert.Equal(AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO, warned.Code);
            Assert.Contains(verifier.GetVerifyErrorList().ToArray(),
                s => ((BDSpecVerifier.ErrorStatus)s).errCode == AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO);
            pm.CloseProject();
        }

        // The mux's check of a clean break (MuxDBLib adjusts the times, then MuxDBAccess runs
        // MuxAnalyze): two AVC clips one after the other, the second joined seamlessly; the first
        // video ends with an end of sequence, the second starts with its IDR (I) picture.
        [Fact]
        public void ACleanBreakBetweenTwoAvcClipsPassesTheMuxCheck()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            const string avc = "-f lavfi -i testsrc=size=1280x720:rate=24000/1001 -frames:v 24 -pix_fmt yuv420p -c:v libx264 -bf 0 -g 24 -f h264";
            string first = MuiImportTests.Make(dir, "a.264", avc);
            using (var f = new FileStream(first, FileMode.Append))
                f.Write(new byte[] { 0, 0, 0, 1, 0x0A }, 0, 5);
            string second = MuiImportTests.Make(dir, "b.264", avc);
            long playList = 0, playItem = 0, mark = 0, nextItem = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playList, ref playItem, ref mark));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_NewPlayItem(playList, 1, ref nextItem, ref mark));
            var clipList = new SortedList();
            string[] files = { first, second };
            long[] items = { playItem, nextItem };
            for (int i = 0; i < 2; i++)
            {
                long video = 0, clip = 0;
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, files[i], VideoType.Movie, ref video, null));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clip));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, video));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(items[i], clip));
                clipList.Add(clip, asbd.ProjectManger.GetClipInfo(clip));
            }
            var pl = (PlayList)asbd.ProjectManger.GetPlayList(playList);
            Assert.Equal(2, pl.Number_of_PlayItems);
            pl.GetPlayItemByIdx(1).Connection_condition = ConnectionCondition.Seamless;
            var playLists = new SortedList();
            playLists.Add(pl.ID, pl);
            Assert.True(ExternalAdjustTimeLib.AdjustInActualTime(playLists, clipList, asbd.ProjectManger).IsResultSuccess);

            var checkedResult = MuxAnalyze.MuxMoviePlayListCheck(playLists, clipList, asbd.ProjectManger);
            Assert.True(checkedResult.IsResultSuccess, checkedResult.Code + " " + checkedResult.Message);

            // The join stored as the stream window edits it, the play list made random, and the
            // first play item (and its clip) removed: the joined item is now the first, with
            // nothing before it to check.
            var em = asbd.EventManger;
            var joined = (PlayItem)asbd.ProjectManger.GetPlayItem(nextItem);
            joined.Connection_condition = ConnectionCondition.Seamless;
            Assert.True(em.UpdateObject(joined, AuthAppUIType.UI_TYPE_TREE_STREAM).IsResultSuccess);
            pl = (PlayList)asbd.ProjectManger.GetPlayList(playList);
            pl.PlayList_playback_type = PlayListPlaybackType.Random;
            Assert.True(em.UpdateObject(pl, AuthAppUIType.UI_TYPE_TREE_STREAM).IsResultSuccess);
            Assert.True(em.RemoveObject((PlayItem)asbd.ProjectManger.GetPlayItem(playItem), pl, AuthAppUIType.UI_TYPE_TREE_STREAM).IsResultSuccess);
            pl = (PlayList)asbd.ProjectManger.GetPlayList(playList);
            Assert.Equal(ConnectionCondition.Seamless, pl.GetPlayItemByIdx(0).Connection_condition);
            playLists[pl.ID] = pl;
            clipList.RemoveAt(0);
            checkedResult = MuxAnalyze.MuxMoviePlayListCheck(playLists, clipList, asbd.ProjectManger);
            Assert.True(checkedResult.IsResultSuccess, checkedResult.Code + " " + checkedResult.Message);
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // A clip check made to stop at the first error: a movie clip without video (made first,
        // in no play item) and then a play item's AVC clip.
        [Fact]
        public void AClipCheckThatStopsAtTheFirstErrorKeepsAnEarlierClipsError()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            string avc = MuiImportTests.Make(dir, "a.264", "-f lavfi -i testsrc=size=1280x720:rate=24000/1001 -frames:v 24 -pix_fmt yuv420p -c:v libx264 -g 24 -f h264");
            long playList = 0, playItem = 0, mark = 0, empty = 0, video = 0, clip = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playList, ref playItem, ref mark));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref empty));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, avc, VideoType.Movie, ref video, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clip));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, video));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItem, clip));
            var pm = asbd.ProjectManger;
            var check = new VerifyClipStream(pm, BDSpecVerifier.VerifyErrorOption.Interrupt);
            Assert.Equal(AuthAppResultCode.VRFY_ClipIsNotReferredToByAnyItem, check.VerifyAllClip().Code);

            // a sub path of two sub play items on play item 0, the clip without video first (as
            // VerifyBDSpecPlayList checks each sub path's clips); then one on a play item 5 the
            // play list lacks
            var subPath = new SubPath(1, "sp");
            subPath.ParentObjectID = playList;
            long[] clips = { empty, clip };
            for (int i = 0; i < 2; i++)
            {
                var item = new SubPlayItem(2 + i, "spi");
                item.ClipInfoID = clips[i];
                subPath.AddSubPlayItem(i, item);
            }
            var clipInSubPath = typeof(VerifyClipStream).GetMethod("VerifyClipInSubPath",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Assert.Equal(AuthAppResultCode.VRFY_MainVideoIsNotFound,
                ((AuthAppResult)clipInSubPath.Invoke(check, new object[] { subPath })).Code);
            subPath.GetSubPlayItemByIdx(1).Sync_PlayItem_id = 5;
            var collect = new VerifyClipStream(pm, BDSpecVerifier.VerifyErrorOption.LogoutAndContinue);
            Assert.Equal(AuthAppResultCode.Error, ((AuthAppResult)clipInSubPath.Invoke(collect, new object[] { subPath })).Code);
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }
    }
}
