using System.Collections;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using QuareTor.Client.EventManager;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Stream;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.External.SimulatorDataEngine;
using QuareTor.Library.EncDec;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using QuareTor.UI.Common;
using Xunit;
using SimBar = QuareTor.External.SimulatorProgressBar.SimulatorProgressBar;
using Asbd = QuareTor.Library.ASBD_API;

namespace QuareTor.Tests
{
    public class SimulatorDataTests
    {
        // The desktop program's application centre, as far as EventMng asks it: the project path.
        private class Host : RealProxy
        {
            private readonly string m_path;
            public Host(string path) : base(typeof(IAppCenter)) { m_path = path; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                return new ReturnMessage(call.MethodName == "get_ProjectFilePath" ? m_path : null, null, 0, call.LogicalCallContext, call);
            }
        }

        // A PG imported from a BDN and encoded as DataEditorEngine does it: ES and MUI beside
        // each other, no longer virtual, the epochs cleared, the asset kept in the project.
        private static PGAsset EncodedPg(out ProjectMng pm, out string dir)
        {
            PGAsset pg = BdnImportTests.ImportBdn(out pm, out dir);
            pm.SetProjectStateUpdatableFlag(true);
            pg.FilePath = Path.Combine(dir, "subs.sup");
            var enc = new PGEncoder(pm, pg, pg.FilePath, pg.FilePath + ".mui");
            var encoded = PgEncodeDecodeTests.Run(enc, enc.Encode);
            enc.Dispose();
            Assert.True(encoded.IsResultSuccess, "encode " + encoded.Code);
            pg.IsVirtual = false;
            pg.ClearEpochs();
            Assert.True(pm.SetAsset(pg).IsResultSuccess);
            return pg;
        }

        // As the simulator asks EventMng.EncodeAssetBySimulate for an encoded PG it plays: the
        // simulation data engine encodes it again from its ES into the simulator's folder (the
        // same ES, with its MUI), and the project is saved.
        [Fact]
        public void APgEncodedForTheSimulatorGetsItsEsAndMuiInTheSimulatorFolder()
        {
            ProjectMng pm;
            string dir;
            PGAsset pg = EncodedPg(out pm, out dir);

            string projectPath = Path.Combine(dir, "disc.xml");
            var em = new EventMng(pm, (IAppCenter)new Host(projectPath).GetTransparentProxy());
            var bar = new SimBar();
            var simAsset = new SimulationAsset(pm, bar, ObjectType.PG, pg.ID, (int)BDSM_INIT_MODE.BDSM_MODE_PG, SimulationAsset.CreateSimulatorFileMode.Simulate);
            var simPg = (PGAsset)pm.GetAsset(pg.ID, ObjectType.PG);
            simPg.FilePath = Path.Combine(TestProject.NewDir(), "subs.sup");

            var encoded = em.EncodeAssetBySimulate(simAsset, simPg, null, null, AuthAppUIType.BC_UNKNOWN, bar, 0, 1);

            Assert.True(encoded.IsResultSuccess, "encode " + encoded.Code + " " + encoded.Message);
            Assert.Equal(File.ReadAllBytes(pg.FilePath), File.ReadAllBytes(simPg.FilePath));
            Assert.True(new FileInfo(simPg.FilePath + ".mui").Length > 0);
            Assert.True(File.Exists(projectPath));
            pm.CloseProject();
            Directory.Delete(dir, true);
            Directory.Delete(Path.GetDirectoryName(simPg.FilePath), true);
        }

        // As the simulator prepares a storyboard's navigation data to be saved: the simulation
        // data engine collects the project, verifies it and writes index.bdmv and MovieObject.bdmv
        // into BDMV under the project's simulation folder. Two titles; the first one's movie
        // object jumps to the second.
        [Fact]
        public void TheSimulatorsNavigationFilesAreWrittenForAStoryboard()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            long firstId = -1, secondId = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref firstId).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref secondId).IsResultSuccess);
            var first = (Title)pm.GetTitle(firstId);
            var second = (Title)pm.GetTitle(secondId);
            Assert.True(new ScenarioEditorEngine(pm).AddLinkToMovieObject(first.MO.ID, second, 0, BranchType.Jump).IsResultSuccess);
            var info = (ProjectInfoAsset)pm.GetProjectInfo();
            info.SimulatePath = Path.Combine(dir, "sim");
            info.EncodePath = dir;
            Assert.True(pm.SetProjectInfo(info).IsResultSuccess);
            pm.CommitChanges();

            var sim = new SimulationAsset(pm, new SimBar(), ObjectType.Unknown, 0, (int)BDSM_INIT_MODE.BDSM_MODE_SCENARIO, SimulationAsset.CreateSimulatorFileMode.Save);
            var collected = sim.Collection();
            Assert.True(collected.IsResultSuccess, "collect " + collected.Code);
            var verified = sim.Verify();
            Assert.True(verified.IsResultSuccess, "verify " + verified.Code);
            Assert.Equal(0, sim.InterfaceGenerator());

            byte[] index = File.ReadAllBytes(Path.Combine(dir, "sim", "BDMV", "index.bdmv"));
            byte[] mobj = File.ReadAllBytes(Path.Combine(dir, "sim", "BDMV", "MovieObject.bdmv"));
            Assert.Equal("INDX", System.Text.Encoding.ASCII.GetString(index, 0, 4));
            Assert.Equal("MOBJ", System.Text.Encoding.ASCII.GetString(mobj, 0, 4));
            // Indexes start at 0x4E: length, First Playback and Top Menu (12 bytes each), the
            // number of titles, then the titles (12 bytes), whose movie object id is at byte 6.
            Assert.Equal(2, index[0x4E + 28] << 8 | index[0x4E + 29]);
            Assert.Equal(second.MO.BDID, index[0x4E + 30 + 12 + 6] << 8 | index[0x4E + 30 + 12 + 7]);
            // Movie objects start at 40: length, reserved, their number, then the first object's
            // header, whose last two bytes count its commands.
            Assert.Equal(2, mobj[48] << 8 | mobj[49]);
            Assert.Equal(1, mobj[52] << 8 | mobj[53]);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // The index table as the simulator writes it: the indexes length counts the bytes after
        // its own field (First Playback, Top Menu, the title count and the titles), and the
        // extension data starts right after the indexes, ending the file.
        [Fact]
        public void TheIndexTablesIndexesLengthCountsWhatFollowsIt()
        {
            string dir = TestProject.NewDir();
            var writer = new Index_bdmvWriter();
            writer.SetProviderIdentifier(new byte[32]);
            writer.SetFirstPlayback_HDMV(TitlePlaybackType.MovieTitle, 0);
            writer.SetTitle_HDMV(TitleAccessType.Permitted, TitlePlaybackType.MovieTitle, 1);
            writer.Write(dir);

            byte[] index = File.ReadAllBytes(Path.Combine(dir, "index.bdmv"));
            uint length = (uint)(index[0x4E] << 24 | index[0x4F] << 16 | index[0x50] << 8 | index[0x51]);
            uint extension = (uint)(index[12] << 24 | index[13] << 16 | index[14] << 8 | index[15]);
            Assert.Equal(12u + 12 + 2 + 12, length);
            Assert.Equal(0x4E + 4 + length, extension);
            Assert.Equal(extension + 4, (uint)index.Length);
            Directory.Delete(dir, true);
        }

        // As the simulator plays a play list whose clip's video is trimmed: the simulation data
        // engine cuts a partial MUI of it and keeps its index in the simulation folder.
        [Fact]
        public void ATrimmedVideoOfAPlayListGetsItsPartialMuiIndexedForTheSimulator()
        {
            string dir = TestProject.NewDir();
            var asbd = TestProject.NewAsbdProject(dir, out _);
            long videoId = 0, clipId = 0, playListId = 0, playItemId = 0, markId = 0;
            Assert.Equal(Asbd.ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(dir, "v.264", "-f lavfi -i color=s=1280x720:rate=24000/1001 " +
                "-frames:v 24 -pix_fmt yuv420p -c:v libx264 -profile:v high -level 4.1 -bf 2 -g 12 -f h264"), Asbd.VideoType.Movie, ref videoId, null));
            Assert.Equal(Asbd.ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, Asbd.ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(Asbd.ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, videoId));
            Assert.Equal(Asbd.ASBD_Error.Success, asbd.ASBD_Clip_SetAssetESTime(clipId, videoId, 0, false, "00:00:00:00", "00:00:00:12"));
            Assert.Equal(Asbd.ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(Asbd.ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItemId, clipId));
            asbd.ProjectManger.CommitChanges();

            var sim = new SimulationAsset(asbd.ProjectManger, new SimBar(), ObjectType.PlayList, playListId, (int)BDSM_INIT_MODE.BDSM_MODE_STREAM, SimulationAsset.CreateSimulatorFileMode.Simulate);
            var collected = sim.Collection();
            Assert.True(collected.IsResultSuccess, "collect " + collected.Code);
            var verified = sim.Verify();
            Assert.True(File.Exists(Path.Combine(dir, "partialMUI.idx")), "verify " + verified.Code + " " + verified.Message);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // As the simulator builds the AU maps of what a play list plays: a clip holding an
        // encoded PG is put on the play list's play item; after the collection, the simulation
        // data engine writes the PG's AU map beside its ES and reports the asset updated.
        [Fact]
        public void TheAuMapOfAPgOnAPlayListIsWrittenForTheSimulator()
        {
            ProjectMng pm;
            string dir;
            PGAsset pg = EncodedPg(out pm, out dir);
            var engine = new StreamEditorEngine(pm);
            long clipId = -1, playListId = -1, playItemId = -1;
            var r = engine.AddClip(-1, ref clipId);
            Assert.True(r.IsResultSuccess, "clip " + r.Code);
            r = engine.AddESToClip(clipId, pg.ID, ObjectType.PG, 0, ClipStreamType.PG);
            Assert.True(r.IsResultSuccess, "es " + r.Code);
            r = engine.SetApplicationType(clipId, ClipInfo.ApplicationTypes.MovieApplication);
            Assert.True(r.IsResultSuccess, "app type " + r.Code);
            r = engine.AddPlayList(-1, -1, ref playListId, ref playItemId);
            Assert.True(r.IsResultSuccess, "playlist " + r.Code);
            var sel = new ArrayList();
            for (int i = 0; i < (int)ClipStreamType.Num; i++) sel.Add(new ArrayList());
            ((ArrayList)sel[(int)ClipStreamType.PG]).Add(0);
            r = engine.AddClipToPlayItem((IAssetObject)pm.GetPlayItem(playItemId), 0, (IAssetObject)pm.GetClipInfo(clipId), sel);
            Assert.True(r.IsResultSuccess, "clip to play item " + r.Code);
            var info = (ProjectInfoAsset)pm.GetProjectInfo();
            info.SimulatePath = Path.Combine(dir, "sim");
            Assert.True(pm.SetProjectInfo(info).IsResultSuccess);
            pm.CommitChanges();

            var bar = new SimBar();
            var sim = new SimulationAsset(pm, bar, ObjectType.PlayList, playListId, (int)BDSM_INIT_MODE.BDSM_MODE_STREAM, SimulationAsset.CreateSimulatorFileMode.Simulate);
            var collected = sim.Collection();
            Assert.True(collected.IsResultSuccess, "collect " + collected.Code);
            bool updated;
            var mapped = new SimulatorDataEngine(pm, sim, bar).CreateAUMap(pm, sim, bar, out updated);

            Assert.True(mapped.IsResultSuccess, "map " + mapped.Code);
            Assert.True(updated, "no asset mapped");
            byte[] map = File.ReadAllBytes(pg.FilePath + ".aumap");
            // After the 10-byte header: the stream coding type (0x90, PG), the number of coarse
            // entries (16 bits), of fine entries (22 bits) and where the 9-byte fine entries start.
            Assert.Equal(0x90, map[10]);
            int fine = map[13] << 14 | map[14] << 6 | map[15] >> 2;
            int fineStart = map[16] << 24 | map[17] << 16 | map[18] << 8 | map[19];
            Assert.True(fine > 0);
            Assert.Equal(map.Length - fineStart, 9 * fine);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
