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

        // A new asset of the kind, under parentId, added to the project.
        public static object AddNewAsset(ProjectMng pm, QuareTor.Common.ObjectType type, QuareTor.Objects.Asset.CodingType coding, long parentId)
        {
            object o = null;
            Assert.True(pm.NewAsset(type, coding, false, null, ref o).IsResultSuccess, "new " + type);
            ((QuareTor.Common.Interface.IAssetObject)o).ParentObjectID = parentId;
            long id = 0;
            var added = pm.AddAsset(o, ref id);
            Assert.True(added.IsResultSuccess, "add " + type + " " + added.Code);
            return o;
        }
    }
}
