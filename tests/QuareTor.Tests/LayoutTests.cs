using System.Collections;
using System.IO;
using System.Linq;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Engine.Data;
using QuareTor.Library.BD;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void AddBDFilePutsAACSAndClipInfoFilesIntoTheirFolders()
        {
            string dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            var pm = new ProjectMng();
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            pm.SetProjectStateUpdatableFlag(true);

            // InitCPS (run by NewProject) adds the AACS files
            var files = pm.GetLayoutFileEntryListAsset();
            var aacs = pm.GetVirtualPackageAsset().GetDirEntry((int)DefaultDiscEntryID.AACS);
            var names = aacs.DirList.Cast<LayoutDirEntry>().Select(d => files[d.DirID].FileName).ToList();
            Assert.Contains("Content000.cer", names);
            Assert.Contains("MKB_RO.inf", names);
            Assert.Contains("Unit_Key_RO.inf", names);
            Assert.Contains("mcmf.xml", names);

            var added = pm.AddBDFile(BDROM_FILETYPE.CLIPINF, "00001.clpi");
            Assert.True(added.IsResultSuccess, "add " + added.Code);
            var vp = pm.GetVirtualPackageAsset();
            var parents = pm.GetLayoutFileEntryListAsset().GetBDFileEntryByName("00001.clpi").Cast<LayoutFileEntry>()
                .Select(f => vp.GetParentDirEntry(f.FileID).DirID).OrderBy(id => id).ToArray();
            Assert.Equal(new[] { (int)DefaultDiscEntryID.CLIPINF, (int)DefaultDiscEntryID.BACKUP_CLIPINF }, parents);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // A JAR imported through the data engine (as EventMng.AddAsset) gets a copy in the
        // BACKUP/JAR folder of the layout; the size of that backup is the JAR file's.
        [Fact]
        public void TheBackupJarSizeIsTheSizeOfTheImportedJar()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            string jarPath = Path.Combine(dir, "app.jar");
            File.WriteAllBytes(jarPath, new byte[1234]);
            pm.InitRollbackInfo(ObjectType.ASSET);
            var added = new DataEditorEngine(pm).AddActualAsset(-1, jarPath, -1, new ArrayList());
            Assert.True(added.IsResultSuccess, "add " + added.Code + " " + added.Message);
            pm.CommitChanges();

            var vp = pm.GetVirtualPackageAsset();
            Assert.Single(vp.GetDirEntry((int)DefaultDiscEntryID.BACKUP_JAR).DirList);
            Assert.Equal(1234ul, new LayoutLib(pm).GetFileSizeByBackJar(pm.GetLayoutFileEntryListAsset(), vp));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
