using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class SequenceKeyPlayListTests
    {
        // As the scenario editor links a title's movie object to the folder of a sequence key
        // block (SK_Play): the commands take the block's byte of PSR 96 into GPR 4091 (the GPR the
        // program keeps for it), mask and shift it, add the block's first play list and play the
        // play list GPR 4091 names.
        [Fact]
        public void ASequenceKeyPlayCommandReadsItsBlockFromPsr96IntoGpr4091()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            long titleId = -1, folderId = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref titleId).IsResultSuccess);
            Assert.True(pm.AddFolder(-1, "SKB", ref folderId).IsResultSuccess);
            var sk = new SK_Info();
            sk.SetBasePlayList(1, 1);
            sk.SetSKBFolderId(1, folderId);
            sk.SetStartSKPlayListBDID(1, 10);
            Assert.True(pm.SetSkInfo(sk).IsResultSuccess);
            pm.CommitChanges();

            var title = (Title)pm.GetTitle(titleId);
            var linked = new ScenarioEditorEngine(pm).AddLinkToMovieObject(title.MO.ID, (Folder)pm.GetFolder(folderId), 0, BranchType.SK_Play);
            Assert.True(linked.IsResultSuccess, "link " + linked.Code);

            var cmds = (NaviCmdList)pm.GetNaviCmdListByParentInfo(title.MO.ID, QuareTor.Common.ObjectType.MovieObject);
            // move GPR4091, PSR96; and GPR4091, 0xFF000000; shr GPR4091, 24; add GPR4091, 10; PlayPL GPR4091
            // (each command: 8 hex digits of operation code, then the two operands)
            Assert.Equal(5, cmds.Number_of_NaviCmd);
            Assert.EndsWith("00000FFB80000060", cmds.GetNaviCmd_MuxPara(0));
            Assert.EndsWith("00000FFBFF000000", cmds.GetNaviCmd_MuxPara(1));
            Assert.EndsWith("00000FFB00000018", cmds.GetNaviCmd_MuxPara(2));
            Assert.EndsWith("00000FFB0000000A", cmds.GetNaviCmd_MuxPara(3));
            Assert.EndsWith("00000FFB00000000", cmds.GetNaviCmd_MuxPara(4));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
