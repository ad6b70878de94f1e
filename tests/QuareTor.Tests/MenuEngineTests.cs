using System.Collections;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Common.Interface;
using QuareTor.Engine.Menu;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class MenuEngineTests
    {
        // As EventMng's paste into the button dialog (UI_TYPE_IG_BTN_DLG): MenuEditorEngine puts
        // the pasted still image into the button's normal state and stores the button.
        [Fact]
        public void AStillImagePastedIntoAButtonIsStoredInItsNormalState()
        {
            string dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            var pm = new ProjectMng();
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            var ig = (IGAsset)TestProject.AddNewAsset(pm, ObjectType.IG, CodingType.InteractiveGraphics, -1);
            var epoch = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGEpoch, CodingType.Unknown, ig.ID);
            var ds = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGDisplaySet, CodingType.Unknown, epoch.ID);
            var page = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGPage, CodingType.Unknown, ds.ID);
            var bog = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGButtonOverlapGroup, CodingType.Unknown, page.ID);
            var button = (Button)TestProject.AddNewAsset(pm, ObjectType.IGButton, CodingType.Unknown, bog.ID);
            var image = (StillImage)TestProject.AddNewAsset(pm, ObjectType.StillImage, CodingType.Still_PNG, -1);

            var paste = new PasteInfo();
            var item = new PasteObjInfo();
            item.AssetObject = image;
            paste.DataPastelist.Add(item);
            var bcInfo = new ArrayList();
            var pasted = new MenuEditorEngine(pm).IsButtonDlgUpdatable(button, paste, -1, Button.ButtonState.Normal, ref bcInfo);
            Assert.True(pasted.IsResultSuccess, "paste " + pasted.Code);
            pm.CommitChanges();

            var stored = (Button)pm.GetAsset(button.ID, ObjectType.IGButton);
            Assert.Equal(1, stored.GetNormalStateInfo().ObjectRef.Count);
            Assert.Equal(image.ID, ((StillImage)stored.GetNormalStateInfo().ObjectRef[0]).ID);
            pm.CloseProject();
        }
    }
}
