using System.IO;
using System.Linq;
using QuareTor.Client.ProjectManager;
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
            // Each entry under the AACS folder carries a DirID that indexes the layout file list,
            // which is how its file name is found.
            var aacs = pm.GetVirtualPackageAsset().GetDirEntry((int)DefaultDiscEntryID.AACS);
            var names = aacs.DirList.Cast<LayoutDirEntry>().Select(d => files[d.DirID].FileName).ToList();
            Assert.Contains("Content000.cer", names);
            Assert.Contains("MKB_RO.inf", names);
            Assert.Contains("Unit_Key_RO.inf", names);
            Assert.Contains("mcmf.xml", names);

            var added = pm.AddBDFile(BDROM_FILETYPE.CLIPINF, "00001.clpi");
            Assert.True(added.IsResultSuccess, "add " + added.Code);
            var vp = pm.GetVirtualPackageAsset();
            // One added clip info file yields two file entries, one under CLIPINF and one under
            // BACKUP_CLIPINF. The parent IDs are sorted, so the expected array needs CLIPINF to
            // have the smaller ID.
            var parents = pm.GetLayoutFileEntryListAsset().GetBDFileEntryByName("00001.clpi").Cast<LayoutFileEntry>()
                .Select(f => vp.GetParentDirEntry(f.FileID).DirID).OrderBy(id => id).ToArray();
            Assert.Equal(new[] { (int)DefaultDiscEntryID.CLIPINF, (int)DefaultDiscEntryID.BACKUP_CLIPINF }, parents);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
