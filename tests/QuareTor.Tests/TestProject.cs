using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    // What the tests share: a folder of their own, and a new project made as EventMng.NewProject
    // makes it.
    internal static class TestProject
    {
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "quaretor-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static ProjectMng New(string path)
        {
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = Path.GetDirectoryName(path);
            var pm = new ProjectMng();
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(path, info).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).InitScenario().IsResultSuccess);
            pm.SetProjectStateUpdatableFlag(true);
            pm.ClearDeltas();
            pm.AcceptChanges();
            return pm;
        }
    }
}
