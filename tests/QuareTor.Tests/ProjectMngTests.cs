using System.IO;
using QuareTor.Client.EventManager;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class ProjectMngTests
    {
        [Fact]
        public void ANewProjectIsSavedClosedAndOpenedAgain()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "disc.xml");
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;

            // as ASBD_Init and ASBD_NewProject do it; the event manager saves a new project once
            // its broadcast completes
            var pm = new ProjectMng();
            var em = new EventMng(pm, null);
            var created = em.NewProject(path, info, AuthAppUIType.BC_UNKNOWN);
            Assert.True(created.IsResultSuccess, "new " + created.Code);
            TestProject.WaitForNewProjectSaved(pm);
            Assert.True(File.Exists(path), "the new project was not saved");
            var fp = (QuareTor.Objects.BD.FirstPlayback)pm.GetFirstPlayback();
            var tm = (QuareTor.Objects.BD.TopMenu)pm.GetTopMenu();
            Assert.NotNull(fp);
            Assert.NotNull(tm);
            var saved = em.SaveProject(path);
            Assert.True(saved.IsResultSuccess, "save " + saved.Code);
            Assert.True(em.CloseProject(AuthAppUIType.BC_UNKNOWN).IsResultSuccess);

            var opened = em.LoadProject(path, AuthAppUIType.BC_UNKNOWN);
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
