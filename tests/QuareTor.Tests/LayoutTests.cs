using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Engine.Data;
using QuareTor.Library.ASBD_API;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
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

        // An MPEG-2 clip of noise (its size is its bit rate's) whose GOP time code starts it at
        // 00:10:00;00 (PTS 53,946,000), on a disc whose layer size is two thirds of its content,
        // as ASBD's layer break sets it: layer 0 cannot hold the whole disc, so the clip is split
        // by PTS. The first estimate puts 37 MiB more than half of the content on layer 0, more
        // than the clip, so the break is the clip's end, and layer 0 leads by the 8 MiB asked.
        [Fact]
        public void APtsLayerBreakIsPlacedInTheClipsOwnPtsRange()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            ProjectMng pm = NewProjectWithClip(asbd, dir, 300, " -timecode 00:10:00;00", out ClipInfo clip);
            var lib = new ClipStreamLib(pm, clip);
            Assert.Equal(53946000ul, lib.GetPresentationStartPTS());
            var files = pm.GetLayoutFileEntryListAsset();
            var groups = pm.GetInterleaveGroupingAsset();
            var layer = (LayoutLayerAsset)pm.GetLayoutLayer();
            var layout = new LayoutLib(pm);
            layer.LayerMaxSize = layout.GetFileSizeByLayer1(files, groups, layer, false) * 2 / 3;
            Sorts(layout, pm, layer);

            Assert.True(layer.IsLayerBreakByPTS);
            Assert.Equal(lib.GetPresentationEndPTS(), layout.GetLayerbreakPTS(files, layer, false));
            Assert.True(layout.GetFileSizeByLayer1(files, groups, layer, false) > layout.GetFileSizeByLayer2(files, groups, layer, false) + 8388608);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // A clip of some 4.7 MB beside 3.2 MB of other files: no break puts 8 MiB more on layer 0
        // than on layer 1, and with layers of less than half the content none fits both layers.
        // The nudging of the PTS break ends all the same (it went back and forth for ever), on
        // layers that fit where a break can fit them.
        [Fact]
        public void ThePtsLayerBreakSearchEndsWhereNoBreakMeetsItsCondition()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            ProjectMng pm = NewProjectWithClip(asbd, dir, 120, "", out ClipInfo clip);
            var files = pm.GetLayoutFileEntryListAsset();
            var groups = pm.GetInterleaveGroupingAsset();
            var layer = (LayoutLayerAsset)pm.GetLayoutLayer();
            var layout = new LayoutLib(pm);
            ulong total = layout.GetFileSizeByLayer1(files, groups, layer, false);

            layer.LayerMaxSize = total * 2 / 3;
            Sorts(layout, pm, layer);
            Assert.True(layer.IsLayerBreakByPTS);
            Assert.True(layout.GetFileSizeByLayer1(files, groups, layer, false) <= layer.LayerMaxSize);
            Assert.True(layout.GetFileSizeByLayer2(files, groups, layer, false) <= layer.LayerMaxSize);

            layer.LayerMaxSize = total / 2 - 1;
            Sorts(layout, pm, layer);
            Assert.True(layer.IsLayerBreakByPTS);
            Assert.True(layout.GetFileSizeByLayer1(files, groups, layer, false) + layout.GetFileSizeByLayer2(files, groups, layer, false) > 2 * layer.LayerMaxSize);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        private static ProjectMng NewProjectWithClip(ASBD asbd, string dir, int frames, string timeCode, out ClipInfo clip)
        {
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            long videoId = 0, clipId = 0;
            string video = MuiImportTests.Make(dir, "v.m2v", "-f lavfi -i testsrc=size=720x480:rate=30000/1001,noise=alls=100:allf=t -frames:v " + frames +
                " -pix_fmt yuv420p -c:v mpeg2video -b:v 9M -maxrate 9M -bufsize 1835008 -flags +ilme+ildct+cgop -sc_threshold 1000000000 -aspect 16:9 -g 12 -bf 2" +
                timeCode + " -f mpeg2video");
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, video, QuareTor.Library.ASBD_API.VideoType.Movie, ref videoId, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, videoId));
            clip = (ClipInfo)asbd.ProjectManger.GetClipInfo(clipId);
            return asbd.ProjectManger;
        }

        // The sort on two layers, which must return (a hang fails the test).
        private static void Sorts(LayoutLib layout, ProjectMng pm, LayoutLayerAsset layer)
        {
            Task sort = Task.Run(() => layout.SortingPhysicalFileEntry(pm.GetInterleaveGroupingAsset(), pm.GetVirtualPackageAsset(), pm.GetLayoutFileEntryListAsset(), layer));
            Assert.True(sort.Wait(TimeSpan.FromSeconds(30)), "the sort did not return");
            Assert.Equal(2u, layer.NumberOfLayer);
        }
    }
}
