using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Engine.SubTitle;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class SubtitleEngineTests
    {
        // As EventMng.AddPGCompositionObject: the engine adds a composition object under a PG
        // display set kept in the project, then the changes are committed.
        [Fact]
        public void ACompositionObjectAddedToAPgDisplaySetIsKeptInIt()
        {
            string dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            var pm = new ProjectMng();
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            var pg = (PGAsset)TestProject.AddNewAsset(pm, ObjectType.PG, CodingType.PresentionGraphics, -1);
            var epoch = (PGEpoch)TestProject.AddNewAsset(pm, ObjectType.PGEpoch, CodingType.Unknown, pg.ID);
            var ds = (PGDisplaySet)TestProject.AddNewAsset(pm, ObjectType.PGDisplaySet, CodingType.Unknown, epoch.ID);
            long pageId = 0;
            Assert.True(pm.AddAsset(ds.Page, ref pageId).IsResultSuccess);

            object co = null;
            Assert.True(pm.NewAsset(ObjectType.IGPGCompositionObject, CodingType.Unknown, false, null, ref co).IsResultSuccess);
            var engine = new SubTitleEditorEngine(pm);
            var added = engine.AddPGCompositionObject(ds.ID, co, 1080);
            Assert.True(added.IsResultSuccess, "add composition " + added.Code);
            // UpdatePGAsset on an epoch, a type it resolves no PG for, succeeds.
            Assert.True(engine.UpdatePGAsset(epoch).IsResultSuccess);
            // UpdatePGAsset on the object finds its display set, epoch and PG, and marks the PG.
            Assert.True(engine.UpdatePGAsset(co).IsResultSuccess);
            Assert.True(((GraphBaseAsset)pm.GetAsset(pg.ID, ObjectType.PG)).UpdateFlag);
            pm.CommitChanges();

            var ds2 = (PGDisplaySet)pm.GetAsset(ds.ID, ObjectType.PGDisplaySet);
            pm.FetchAssetWithInstance(ds2, true);
            Assert.Equal(1, ds2.CompositionObject.Count);
            Assert.Equal(((CompositionObject)co).ID, ((CompositionObject)ds2.CompositionObject[0]).ID);
            pm.CloseProject();
        }
    }
}
