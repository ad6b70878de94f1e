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
        private static object New(ProjectMng pm, ObjectType type, CodingType coding, long parentId)
        {
            object o = null;
            Assert.True(pm.NewAsset(type, coding, false, null, ref o).IsResultSuccess, "new " + type);
            ((IAssetObject)o).ParentObjectID = parentId;
            long id = 0;
            var added = pm.AddAsset(o, ref id);
            Assert.True(added.IsResultSuccess, "add " + type + " " + added.Code);
            return o;
        }

        // As EventMng's paste into the button dialog (UI_TYPE_IG_BTN_DLG): MenuEditorEngine puts
        // the pasted still image into the button's normal state and stores the button.
        [Fact]
        public void AStillImagePastedIntoAButtonIsStoredInItsNormalState()
        {
            string dir = Path.Combine(Path.GetTempPath(), "quaretor-mn-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            var pm = new ProjectMng();
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            var ig = (IGAsset)New(pm, ObjectType.IG, CodingType.InteractiveGraphics, -1);
            var epoch = (IAssetObject)New(pm, ObjectType.IGEpoch, CodingType.Unknown, ig.ID);
            var ds = (IAssetObject)New(pm, ObjectType.IGDisplaySet, CodingType.Unknown, epoch.ID);
            var page = (IAssetObject)New(pm, ObjectType.IGPage, CodingType.Unknown, ds.ID);
            var bog = (IAssetObject)New(pm, ObjectType.IGButtonOverlapGroup, CodingType.Unknown, page.ID);
            var button = (Button)New(pm, ObjectType.IGButton, CodingType.Unknown, bog.ID);
            var image = (StillImage)New(pm, ObjectType.StillImage, CodingType.Still_PNG, -1);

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
