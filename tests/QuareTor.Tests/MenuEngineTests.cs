using System.Collections;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Engine.Menu;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;
using ASBD_Error = QuareTor.Library.ASBD_API.ASBD_Error;
using ButtonState = QuareTor.Library.ASBD_API.ButtonState;
using EpochFlag = QuareTor.Library.ASBD_API.EpochFlag;
using VideoFrameRate = QuareTor.Library.ASBD_API.VideoFrameRate;
using MUIManager = QuareTor.Library.EncDec.MUIManager;

namespace QuareTor.Tests
{
    public class MenuEngineTests
    {
        // A new project with an IG whose page holds one button, and a still image beside it.
        private static Button NewButtonAndImage(out ProjectMng pm, out IAssetObject page, out StillImage image)
        {
            string dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            pm = new ProjectMng();
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            var ig = (IGAsset)TestProject.AddNewAsset(pm, ObjectType.IG, CodingType.InteractiveGraphics, -1);
            var epoch = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGEpoch, CodingType.Unknown, ig.ID);
            var ds = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGDisplaySet, CodingType.Unknown, epoch.ID);
            page = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGPage, CodingType.Unknown, ds.ID);
            var bog = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGButtonOverlapGroup, CodingType.Unknown, page.ID);
            var button = (Button)TestProject.AddNewAsset(pm, ObjectType.IGButton, CodingType.Unknown, bog.ID);
            image = (StillImage)TestProject.AddNewAsset(pm, ObjectType.StillImage, CodingType.Still_PNG, -1);
            return button;
        }

        // As EventMng's paste into the button dialog (UI_TYPE_IG_BTN_DLG): MenuEditorEngine puts
        // the pasted still image into the button's normal state and stores the button.
        [Fact]
        public void AStillImagePastedIntoAButtonIsStoredInItsNormalState()
        {
            ProjectMng pm;
            IAssetObject page;
            StillImage image;
            var button = NewButtonAndImage(out pm, out page, out image);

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

        // A button's jump to a page that is gone is removed with the compare that guards it, as
        // NaviCmdLib does when pages change: the labels on both go with them, and the label on
        // the command after them stays, moved up to it.
        [Fact]
        public void AJumpToAPageThatIsGoneIsRemovedWithItsCompareAndTheirLabels()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            var ig = (IGAsset)TestProject.AddNewAsset(pm, ObjectType.IG, CodingType.InteractiveGraphics, -1);
            var epoch = (IAssetObject)TestProject.AddNewAsset(pm, ObjectType.IGEpoch, CodingType.Unknown, ig.ID);
            var set = (IGDisplaySet)TestProject.AddNewAsset(pm, ObjectType.IGDisplaySet, CodingType.Unknown, epoch.ID);
            var page = (IGPage)TestProject.AddNewAsset(pm, ObjectType.IGPage, CodingType.Unknown, set.ID);
            var bog = (ButtonOverlapGroup)TestProject.AddNewAsset(pm, ObjectType.IGButtonOverlapGroup, CodingType.Unknown, page.ID);
            var button = (Button)TestProject.AddNewAsset(pm, ObjectType.IGButton, CodingType.Unknown, bog.ID);
            // the display set as the data engine hands it over, its page, group and button in place
            set.Pages = new ArrayList { page };
            page.ButtonOverlapGroup = new ArrayList { bog };
            bog.Buttons = new ArrayList { button };
            NaviCmdList cmds = button.NaviCmdList;
            Assert.True(cmds.InsertNaviCmd(-1, NaviCmdType.EQ, new NaviCmdOperand(NaviCmdOperandType.GPR, 0), new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 1)).IsResultSuccess);
            Assert.True(cmds.InsertNaviCmd(-1, NaviCmdType.SetButtonPage, PageOperand(1), PageOperand(5)).IsResultSuccess);
            Assert.True(cmds.InsertNaviCmd(-1, NaviCmdType.Nop, null, null).IsResultSuccess);
            Assert.Equal(3, cmds.Number_of_NaviCmd);
            foreach (var label in new[] { "compare1", "compare2" })
                Assert.True(cmds.AddLabelInf(label, 0).IsResultSuccess);
            foreach (var label in new[] { "jump1", "jump2" })
                Assert.True(cmds.AddLabelInf(label, 1).IsResultSuccess);
            Assert.True(cmds.AddLabelInf("after", 2).IsResultSuccess);

            bool containsGpr = false;
            new NaviCmdLib(pm).AdjustNaviCmdByChangePageID(set, new SortedList(), ref containsGpr);
            Assert.Equal(1, cmds.Number_of_NaviCmd);
            Assert.Equal(NaviCmdType.Nop, cmds[0].NaviCmdType);
            var left = (LabelInf)Assert.Single(cmds.LabelInfArray);
            Assert.Equal("after", left.Name);
            Assert.Equal(0, left.CommandId);
            pm.CloseProject();
        }

        // As the button dialog pastes still images copied in another instance
        // (EventMng.ObjectPasteAtBtn): when the second cannot be added (its name is over 256
        // characters), the paste fails, and the first image and the button are left out.
        [Fact]
        public void AButtonPasteFromAnotherInstanceThatFailsLeavesTheProjectAsItWas()
        {
            ProjectMng pm;
            IAssetObject page;
            StillImage image;
            var button = NewButtonAndImage(out pm, out page, out image);
            pm.CommitChanges();
            var copied = new ClipBoardObject("another instance", AuthAppUIType.UI_TYPE_IG);
            var images = new StillImage[2];
            for (int i = 0; i < 2; i++)
            {
                object o = null;
                Assert.True(pm.NewAsset(ObjectType.StillImage, CodingType.Still_PNG, false, null, ref o).IsResultSuccess);
                images[i] = (StillImage)o;
                copied.AddObject(new ClipBoardAssetObject(o));
            }
            images[1].Name = new string('x', 257);
            ClipBoardAccesser.WriteObject(ClipBoardFormat.CLIPBOARD_FORMAT_AUTHAPP, copied);

            var pasted = new QuareTor.Client.EventManager.EventMng(pm, null).ObjectPasteAtBtn(button, AuthAppUIType.UI_TYPE_IG_BTN_DLG, -1, Button.ButtonState.Normal);
            Assert.False(pasted.IsResultSuccess);
            Assert.Null(pm.GetAsset(images[0].ID, ObjectType.StillImage));
            Assert.Empty(((Button)pm.GetAsset(button.ID, ObjectType.IGButton)).GetNormalStateInfo().ObjectRef);
            pm.CloseProject();
        }

        // As a script client builds a menu page of two groups, each with its one button default
        // valid: a 400x200 button with only a normal image and a 100x20 one with only a selected
        // image. Encoded without a default selected button (the page's reference cleared) and
        // then with the small button as it, its selected image counts in the first page's
        // transfer both times, so the ICS is decoded as far ahead of its presentation.
        [Fact]
        public void AFirstPageWithoutADefaultSelectedButtonCountsItsSelectedImage()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            long ig = 0, epoch = 0, ds = 0, palette = 0, page = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewIGAsset(0, 1920, 1080, VideoFrameRate.Rate_23_97, "eng", ref ig));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewEpoch(ig, ref epoch));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewDisplaySet(epoch, "00:00:05:00", "00:00:20:00", "00:00:30:00", EpochFlag.EpochStart, ref ds));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewPalette(ds, ref palette));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Palette_LoadPalette(palette, TestProject.WritePalettePng(Path.Combine(dir, "pal.png"), 16, 16, System.Drawing.Color.White)));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewPage(ds, ref page));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPage_SetPalette(page, palette));
            var buttons = new long[2];
            for (int b = 0; b < 2; b++)
            {
                long bog = 0, image = 0;
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_AddAsset(0, TestProject.WritePalettePng(Path.Combine(dir, "b" + b + ".png"), 400 - 300 * b, 200 - 180 * b, System.Drawing.Color.White), ref image));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewButtonOverlapGroup(page, ref bog));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewButton(bog, ref buttons[b]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_SetPosition(ig, buttons[b], 100, (ushort)(100 + 300 * b)));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGButton_AddImage(buttons[b], image, b == 0 ? ButtonState.NormalState : ButtonState.SelectedState));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGBog_SetDefaultButton(bog, buttons[b]));
            }

            var lead = new ulong[2];
            for (int k = 0; k < 2; k++)
            {
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPage_SetSelectedButton(page, k == 0 ? 0 : buttons[1]));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IGPG_Encode(ig, Path.Combine(dir, "menu" + k), null));
                var mui = new MUIManager(QuareTor.Library.EncDec.StreamType.Graphic, QuareTor.Library.EncDec.EncDecMode.Dec);
                Assert.True(mui.Open(Path.Combine(dir, "menu" + k + ".ies.mui")).IsResultSuccess);
                MUIManager.MuiItem ics = null;
                Assert.True(mui.GetNextMUIItem(ref ics).IsResultSuccess);
                mui.Close(new AuthAppResult(AuthAppResultCode.Success));
                Assert.Equal(QuareTor.Library.EncDec.ESSegmentType.ICS, ics.segment_type);
                lead[k] = ics.PTS - ics.DTS;
            }
            Assert.Equal(lead[1], lead[0]);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // A constant button or page number of a SetButtonPage command, its set flag on.
        private static NaviCmdOperand PageOperand(uint value)
        {
            var operand = new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, value);
            operand.SetBtnPageExpandInfo = new SetBtnPageExpandInf(SetBtnPageExpandInf.SetFlag.Set);
            return operand;
        }

        // A paste list of a non-image entry and then an image, pasted at the head of the normal
        // state's (empty) list: only the image is inserted, at the selected position.
        [Fact]
        public void AnImagePastedAfterANonImageEntryGoesToTheSelectedPosition()
        {
            ProjectMng pm;
            IAssetObject page;
            StillImage image;
            var button = NewButtonAndImage(out pm, out page, out image);

            var paste = new PasteInfo();
            foreach (object o in new object[] { page, image })
            {
                var item = new PasteObjInfo();
                item.AssetObject = o;
                paste.DataPastelist.Add(item);
            }
            var bcInfo = new ArrayList();
            var pasted = new MenuEditorEngine(pm).IsButtonDlgUpdatable(button, paste, 0, Button.ButtonState.Normal, ref bcInfo);
            Assert.True(pasted.IsResultSuccess, "paste " + pasted.Code);
            Assert.Equal(1, button.GetNormalStateInfo().ObjectRef.Count);
            Assert.Equal(image.ID, ((StillImage)button.GetNormalStateInfo().ObjectRef[0]).ID);
            pm.CloseProject();
        }
    }
}
