using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class ProjectMngTests
    {
        [Fact]
        public void ANewProjectIsSavedClosedAndOpenedAgain()
        {
            string dir = Path.Combine(Path.GetTempPath(), "quaretor-pm-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "disc.xml");
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;

            var pm = new ProjectMng();
            // as EventMng.NewProject does it
            pm.SetProjectStateUpdatableFlag(false);
            var created = pm.NewProject(path, info);
            Assert.True(created.IsResultSuccess, "new " + created.Code);
            var scenario = new ScenarioEditorEngine(pm).InitScenario();
            Assert.True(scenario.IsResultSuccess, "scenario " + scenario.Code);
            pm.SetProjectStateUpdatableFlag(true);
            pm.ClearDeltas();
            pm.AcceptChanges();
            var fp = (QuareTor.Objects.BD.FirstPlayback)pm.GetFirstPlayback();
            var tm = (QuareTor.Objects.BD.TopMenu)pm.GetTopMenu();
            Assert.NotNull(fp);
            Assert.NotNull(tm);
            var saved = pm.SaveProject(path, true);
            Assert.True(saved.IsResultSuccess, "save " + saved.Code);
            Assert.True(pm.CloseProject().IsResultSuccess);

            var opened = pm.LoadProject(path, null);
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            Assert.Equal("Disc", ((ProjectInfoAsset)pm.GetProjectInfo()).ProjectName);
            Assert.Equal(dir, ((ProjectInfoAsset)pm.GetProjectInfo()).OutputPath);
            var fp2 = (QuareTor.Objects.BD.FirstPlayback)pm.GetFirstPlayback();
            var tm2 = (QuareTor.Objects.BD.TopMenu)pm.GetTopMenu();
            Assert.NotNull(fp2);
            Assert.NotNull(tm2);
            Assert.Equal(fp.ID, fp2.ID);
            Assert.Equal(fp.Name, fp2.Name);
            Assert.Equal(fp.BDID, fp2.BDID);
            Assert.Equal(fp.IndexObjectType, fp2.IndexObjectType);
            Assert.Equal(tm.ID, tm2.ID);
            Assert.Equal(tm.BDID, tm2.BDID);
            Assert.Equal(tm.Name, tm2.Name);
            var saved2 = pm.SaveProject(path + ".2.xml", true);
            Assert.True(saved2.IsResultSuccess, "save again " + saved2.Code);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
