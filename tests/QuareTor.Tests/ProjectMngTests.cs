using System.Collections;
using System.IO;
using QuareTor.Client.EventManager;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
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
            // a two-letter language code, which the project information refuses: no project
            string language = info.LanguageCode;
            info.LanguageCode = "en";
            Assert.False(em.NewProject(path, info, AuthAppUIType.BC_UNKNOWN).IsResultSuccess, "new with language en");
            info.LanguageCode = language;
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

        [Fact]
        public void ASimulatorCommandWithNoPlayerRegistersIsSavedAndOpenedAgain()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "disc.xml");
            var pm = TestProject.New(path);
            Assert.True(pm.SetCommand("PlayPL(0)").IsResultSuccess);
            Assert.True(pm.SetPSRs(new Hashtable()).IsResultSuccess);
            var gprs = new Hashtable();
            gprs[1] = 5u;
            Assert.True(pm.SetGPRs(gprs).IsResultSuccess);
            Assert.True(pm.SaveProject(path, true).IsResultSuccess);
            pm.CloseProject();

            // the project file holds an empty PSRs element before the GPRs; a reader that loses
            // its place in the file may never return, so the load runs as a task of its own
            var load = System.Threading.Tasks.Task.Run(() => pm.LoadProject(path, null));
            Assert.True(load.Wait(System.TimeSpan.FromSeconds(30)), "the project did not open within 30 s");
            AuthAppResult opened = load.Result;
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            Assert.Equal("PlayPL(0)", pm.GetCommand());
            Assert.Empty(pm.GetPSRs());
            Assert.Equal(5u, pm.GetGPRs()[1]);
            Assert.Equal("Disc", ((ProjectInfoAsset)pm.GetProjectInfo()).ProjectName);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // A mux request whose CLPI flag differs from its MPLS flag keeps both, in the project
        // and after it is saved and opened again.
        [Fact]
        public void AMuxRequestKeepsItsClpiFlagApartFromItsMplsFlag()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "disc.xml");
            var pm = TestProject.New(path);
            var mux = new QuareTor.Objects.MUXInfo();
            mux.RequestMPLSProcess = true;
            mux.RequestCLPIProcess = false;
            mux.RequestMPLSProcess_2nd = false;
            mux.RequestCLPIProcess_2nd = true;
            Assert.True(pm.SetMuxInfo(mux).IsResultSuccess);
            var got = (QuareTor.Objects.MUXInfo)pm.GetMuxInfo();
            Assert.False(got.RequestCLPIProcess);
            Assert.True(got.RequestCLPIProcess_2nd);
            Assert.True(pm.SaveProject(path, true).IsResultSuccess);
            pm.CloseProject();

            var opened = pm.LoadProject(path, null);
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            got = (QuareTor.Objects.MUXInfo)pm.GetMuxInfo();
            Assert.True(got.RequestMPLSProcess);
            Assert.False(got.RequestCLPIProcess);
            Assert.False(got.RequestMPLSProcess_2nd);
            Assert.True(got.RequestCLPIProcess_2nd);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // A copy saved without taking the project over (isStateUpdate false), while the project
        // holds no lock on a file yet: nothing is to be locked again, and the save's result is
        // returned.
        [Fact]
        public void ACopyOfANewProjectIsSavedBeforeTheProjectHoldsItsFile()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            string copy = Path.Combine(dir, "copy.xml");
            var saved = pm.SaveProject(copy, false);
            Assert.True(saved.IsResultSuccess, "save a copy " + saved.Code);
            Assert.True(File.Exists(copy));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // A BD-J object placed in a folder keeps that folder when it is set again.
        [Fact]
        public void ABDJObjectKeepsItsFolderWhenItIsSet()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            long folderId = 0;
            Assert.True(pm.AddFolder(0, "Java", ref folderId).IsResultSuccess);
            var bdjo = (QuareTor.Objects.BD.BDJObject)pm.NewBDJObject();
            bdjo.ParentFolderID = folderId;
            var set = pm.SetBDJObject(bdjo);
            Assert.True(set.IsResultSuccess, "set " + set.Code);
            Assert.Equal(folderId, ((QuareTor.Objects.BD.BDJObject)pm.GetBDJObject(bdjo.ID)).ParentFolderID);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // An IG with no epochs yet takes the id of the IG it replaces: it is stored under that
        // id, and its own id is gone.
        [Fact]
        public void AnIGWithNoEpochsTakesTheIdItIsExchangedFor()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            var org = (QuareTor.Objects.Asset.IGAsset)TestProject.AddNewAsset(pm, ObjectType.IG, QuareTor.Objects.Asset.CodingType.InteractiveGraphics, -1);
            var ig = (QuareTor.Objects.Asset.IGAsset)TestProject.AddNewAsset(pm, ObjectType.IG, QuareTor.Objects.Asset.CodingType.InteractiveGraphics, -1);
            var exchanged = pm.ExchangeIDofGraphicES(ig.ID, org.ID);
            Assert.True(exchanged.IsResultSuccess, "exchange " + exchanged.Code);
            Assert.Null(pm.GetAsset(ig.ID, ObjectType.IG));
            Assert.Equal(ig.Name, ((QuareTor.Objects.Asset.IGAsset)pm.GetAsset(org.ID, ObjectType.IG)).Name);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
