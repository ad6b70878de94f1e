/*
 * Builds a title, its movie object and a JumpTitle command through ScenarioEditorEngine on a
 * project from TestProject.New, then reads them back from ProjectMng, either directly or after a
 * save, close and load. Each test works in a new directory of its own, and ends by closing the
 * project and deleting that directory. AddTitle and AddJumpTitle commit after each engine call,
 * before any test reads the result.
 */
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Engine.Scenario;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class ScenarioTests
    {
        // As EventMng.AddTitle: the engine adds, then the changes are committed.
        private static Title AddTitle(ProjectMng pm)
        {
            // AddTitle fills id by ref with the new title's ID, which GetTitle then takes; the -1
            // is only a starting value.
            long id = -1;
            var added = new ScenarioEditorEngine(pm).AddTitle(true, ref id);
            Assert.True(added.IsResultSuccess, "add title " + added.Code);
            pm.CommitChanges();
            return (Title)pm.GetTitle(id);
        }

        // As EventMng.AddLinkToMovieObject: a JumpTitle command from the title's movie object to the title.
        private static void AddJumpTitle(ProjectMng pm, Title title)
        {
            // The link runs from the title's own movie object back to that title, with 0 passed
            // before the branch type.
            var linked = new ScenarioEditorEngine(pm).AddLinkToMovieObject(title.MO.ID, title, 0, BranchType.Jump);
            Assert.True(linked.IsResultSuccess, "add link " + linked.Code);
            pm.CommitChanges();
        }

        [Fact]
        public void AnHdmvTitleIsAddedWithItsMovieObject()
        {
            string path = Path.Combine(TestProject.NewDir(), "disc.xml");
            var pm = TestProject.New(path);
            var title = AddTitle(pm);
            Assert.NotNull(title);
            Assert.NotNull(title.MO);
            var mo = (MovieObject)pm.GetMovieObject(title.MO.ID);
            Assert.NotNull(mo);
            // The movie object points back to its title by the title's ID, not by its BDID.
            Assert.Equal(title.ID, mo.ParentObjectID);
            // The project from TestProject.New is expected to hold no title of its own, so the
            // added title is its only one.
            Assert.Equal(1, pm.GetNumberOfTitles());
            pm.CloseProject();
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Fact]
        public void ANavigationCommandIsAddedToTheMovieObject()
        {
            string path = Path.Combine(TestProject.NewDir(), "disc.xml");
            var pm = TestProject.New(path);
            var title = AddTitle(pm);
            AddJumpTitle(pm, title);
            // The command list is looked up by its owner's ID and owner type, here the movie
            // object.
            var cmds = (NaviCmdList)pm.GetNaviCmdListByParentInfo(title.MO.ID, ObjectType.MovieObject);
            Assert.Equal(1, cmds.Number_of_NaviCmd);
            Assert.Equal(NaviCmdType.JumpTitle, cmds[0].NaviCmdType);
            // The JumpTitle command keeps its target in operand 0 as the title's BDID, compared as
            // an unsigned value.
            Assert.Equal((uint)title.BDID, cmds[0].GetOperand(0).Val);
            pm.CloseProject();
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        // A stored movie object given a new number (taken as PasteMovieObject takes one, the old
        // one given back) is read back with it, as a title is.
        [Fact]
        public void AStoredMovieObjectKeepsTheNewNumberItIsSetWith()
        {
            string path = Path.Combine(TestProject.NewDir(), "disc.xml");
            var pm = TestProject.New(path);
            var title = AddTitle(pm);
            var mo = (MovieObject)pm.GetMovieObject(title.MO.ID);
            int old = mo.BDID;
            // GetNewId gives back a long, which is narrowed to fit the int BDID.
            mo.BDID = (int)pm.GetNewId(NumberingType.MovieObjectBDID);
            Assert.NotEqual(old, mo.BDID);
            Assert.True(pm.SetMovieObject(mo).IsResultSuccess);
            // The old number is returned to the numbering only after SetMovieObject has stored the
            // new one.
            pm.ReturnUsedBdId(NumberingType.MovieObjectBDID, old);
            pm.CommitChanges();
            var mo2 = (MovieObject)pm.GetMovieObject(mo.ID);
            Assert.NotNull(mo2);
            Assert.Equal(mo.BDID, mo2.BDID);
            pm.CloseProject();
            Directory.Delete(Path.GetDirectoryName(path), true);
        }

        [Fact]
        public void TitleMovieObjectAndCommandSurviveSaveCloseLoad()
        {
            string path = Path.Combine(TestProject.NewDir(), "disc.xml");
            var pm = TestProject.New(path);
            var title = AddTitle(pm);
            AddJumpTitle(pm, title);
            var cmds = (NaviCmdList)pm.GetNaviCmdListByParentInfo(title.MO.ID, ObjectType.MovieObject);
            Assert.True(pm.SaveProject(path, true).IsResultSuccess);
            Assert.True(pm.CloseProject().IsResultSuccess);

            // The same ProjectMng that was closed loads the file again, with null as its second
            // argument.
            var opened = pm.LoadProject(path, null);
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            var title2 = (Title)pm.GetTitle(title.ID);
            Assert.Equal(title.Name, title2.Name);
            Assert.Equal(title.BDID, title2.BDID);
            Assert.Equal(title.IndexObjectType, title2.IndexObjectType);
            Assert.Equal(title.ParentFolderID, title2.ParentFolderID);
            var mo2 = (MovieObject)pm.GetMovieObject(title.MO.ID);
            Assert.Equal(title.MO.ID, title2.MO.ID);
            Assert.Equal(title.MO.Name, mo2.Name);
            Assert.Equal(title.MO.BDID, mo2.BDID);
            Assert.Equal(title.ID, mo2.ParentObjectID);
            Assert.Equal(1, mo2.NaviCmdList.Number_of_NaviCmd);
            // IsSameList compares the command list read before saving with the one the load
            // rebuilt.
            Assert.True(cmds.IsSameList(mo2.NaviCmdList));
            // Saving to a second path checks that the loaded project can itself be written out
            // again.
            Assert.True(pm.SaveProject(path + ".2.xml", true).IsResultSuccess);
            pm.CloseProject();
            Directory.Delete(Path.GetDirectoryName(path), true);
        }
    }
}
