/*
 * Drives StreamEditorEngine against a new project the way the desktop event layer would. One test
 * checks that a play list added and then renamed keeps its name through save, close and load. The
 * other checks that the first play item of a new play list passes the NotSeamless connection
 * check. Each test makes its own folder and project and deletes them at the end.
 */
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Stream;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class StreamEngineTests
    {
        // As EventMng.AddPlayList and EventMng.RenamePlayList: the engine adds a play list, then
        // renames it, each followed by a commit; the renamed play list is found after save and load.
        [Fact]
        public void APlayListAddedAndRenamedThroughTheStreamEngineSurvivesSaveAndLoad()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "disc.xml");
            var pm = TestProject.New(path);

            long playListId = -1, playItemId = -1;
            pm.InitRollbackInfo(ObjectType.PlayList);
            // The IDs of the new play list and its play item come back through the refs, and
            // playListId is the only handle used to find the play list again.
            var added = new StreamEditorEngine(pm).AddPlayList(-1, -1, ref playListId, ref playItemId);
            Assert.True(added.IsResultSuccess, "add " + added.Code);
            pm.CommitChanges();
            var renamed = new StreamEditorEngine(pm).RenamePlayList((IAssetObject)pm.GetPlayList(playListId), "Main");
            Assert.True(renamed.IsResultSuccess, "rename " + renamed.Code);
            pm.CommitChanges();

            // The project is saved to the same path that LoadProject reads below, so the name is
            // checked in the saved file and not only in memory.
            Assert.True(pm.SaveProject(path, true).IsResultSuccess);
            Assert.True(pm.CloseProject().IsResultSuccess);
            var opened = pm.LoadProject(path, null);
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            // This lookup uses the ID from before the save, so it also shows that the ID is
            // unchanged after reload.
            var playList = (PlayList)pm.GetPlayList(playListId);
            Assert.NotNull(playList);
            Assert.Equal("Main", playList.Name);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // As StreamEditorEngine.CheckDiffToPlayItem: the first play item of a play list takes the
        // NotSeamless condition, the one that every add and paste gives it.
        [Fact]
        public void TheFirstPlayItemAcceptsTheNotSeamlessCondition()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));

            long playListId = -1, playItemId = -1;
            pm.InitRollbackInfo(ObjectType.PlayList);
            var added = new StreamEditorEngine(pm).AddPlayList(-1, -1, ref playListId, ref playItemId);
            Assert.True(added.IsResultSuccess, "add " + added.Code);
            pm.CommitChanges();

            var playList = (PlayList)pm.GetPlayList(playListId);
            // Index 0 is the first play item, the one created together with the play list.
            var checkResult = StreamCheckRoutine.ChkPlayItemConnectCondition(playList, 0, ConnectionCondition.NotSeamless, pm);
            Assert.Equal(AuthAppResultCode.Success, checkResult.Code);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
