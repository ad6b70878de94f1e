using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Engine.Scenario;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class VerifierTests
    {
        // A project as EventMng makes it: new project, scenario, one HDMV title whose movie object
        // jumps to the title itself (First Playback and Top Menu still without a movie object).
        private static Title NewProjectWithTitle(out ProjectMng pm)
        {
            pm = TestProject.New(Path.Combine(TestProject.NewDir(), "disc.xml"));
            long id = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref id).IsResultSuccess);
            pm.CommitChanges();
            var title = (Title)pm.GetTitle(id);
            Assert.True(new ScenarioEditorEngine(pm).AddLinkToMovieObject(title.MO.ID, title, 0, BranchType.Jump).IsResultSuccess);
            pm.CommitChanges();
            return title;
        }

        [Fact]
        public void AWellFormedScenarioPassesAndAMissingMovieObjectIsReported()
        {
            ProjectMng pm;
            var title = NewProjectWithTitle(out pm);
            // Checked before First Playback and Top Menu have movie objects: the title alone does
            // not make the scenario pass.
            var bare = new BDSpecVerifier(pm).VerifyScenario();
            Assert.Equal(AuthAppResultCode.VRFY_MovieTitle_UnsetMO, bare.Code);

            // As EventMng.AddMovieObject under First Playback and Top Menu.
            long moId = -1;
            // moId is overwritten by the second call. The new IDs are not needed afterwards.
            Assert.True(new ScenarioEditorEngine(pm).AddMovieObject(((FirstPlayback)pm.GetFirstPlayback()).ID, ref moId).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).AddMovieObject(((TopMenu)pm.GetTopMenu()).ID, ref moId).IsResultSuccess);
            // A single commit covers both additions.
            pm.CommitChanges();
            var ok = new BDSpecVerifier(pm).VerifyScenario();
            Assert.True(ok.IsResultSuccess, "well-formed " + ok.Code + " " + ok.Message);

            // The title is stored again without a movie object. This yields a warning code rather
            // than the earlier result code.
            title.MO = null;
            Assert.True(pm.SetTitle(title).IsResultSuccess);
            // The same verifier instance is kept, because its error list is read after
            // VerifyScenario has run.
            var verifier = new BDSpecVerifier(pm);
            var warned = verifier.VerifyScenario();
            Assert.Equal(AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO, warned.Code);
            // List entries are objects and must be cast to ErrorStatus to reach errCode.
            Assert.Contains(verifier.GetVerifyErrorList().ToArray(),
                s => ((BDSpecVerifier.ErrorStatus)s).errCode == AuthAppResultCode.VRFY_WARNING_HDMVTitle_UnsetMO);
            pm.CloseProject();
        }
    }
}
