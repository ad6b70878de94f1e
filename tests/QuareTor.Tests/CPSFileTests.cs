using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Library.CPS;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class CPSFileTests
    {
        [Fact]
        public void TheAacsFilesOfANewProjectAreWritten()
        {
            string dir = Path.Combine(Path.GetTempPath(), "quaretor-cps-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            var pm = new ProjectMng();
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).InitScenario().IsResultSuccess);
            pm.SetProjectStateUpdatableFlag(true);
            pm.AcceptChanges();

            // as MuxController.CreationAACSFiles does it
            var aacs = pm.GetAACSInfo();
            string aacsDir = Path.Combine(dir, "AACS");
            Directory.CreateDirectory(aacsDir);
            var created = new CPSFile().CreateAllAACSFile(aacs, aacsDir);
            Assert.True(created.IsResultSuccess, "create " + created.Code);
            string unitKey = Path.Combine(aacsDir, "Unit_Key_RO.inf");
            Assert.Equal((long)CPSFile.GetCPSUnitKeyFileSize(aacs), new FileInfo(unitKey).Length);
            Assert.True(File.Exists(Path.Combine(aacsDir, "CPSUnit00001.cci")));
            Assert.True(File.Exists(Path.Combine(aacsDir, "DUPLICATE", "Unit_Key_RO.inf")));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
