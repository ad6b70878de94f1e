/*
 * Tests for DataEditorEngine run against a project manager that TestProject creates in a new
 * folder. The first test adds a generated WAV file as an asset, then saves, closes and reloads the
 * project and finds the asset again. The second builds an IG menu through the ASBD calls, then
 * batch-removes one button. The third links a PG to an ODS still image and has the engine copy the
 * ODS file. Every test ends by reading the result back through GetAsset.
 */
using System.Collections;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Engine.Data;
using QuareTor.Engine.Scenario;
using QuareTor.Library.ASBD_API;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;
using EpochFlag = QuareTor.Library.ASBD_API.EpochFlag;
using VideoFrameRate = QuareTor.Library.ASBD_API.VideoFrameRate;

namespace QuareTor.Tests
{
    public class DataEngineTests
    {
        // As EventMng.AddAsset: the engine adds the file, the first object info is the asset, the
        // changes are committed; the asset is then found again after save and load.
        [Fact]
        public void AWaveSoundAddedThroughTheDataEngineSurvivesSaveAndLoad()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "disc.xml");
            var pm = TestProject.New(path);

            string wav = Path.Combine(dir, "beep.wav");
            // The file follows the standard PCM WAV layout: 16-bit stereo at 48000 Hz, so one
            // frame is 4 bytes and the byte rate is 48000 × 4 = 192000. The 19200 zero data bytes
            // are 0.1 s of silence. The RIFF size 36 + 19200 counts "WAVE" (4 bytes), the fmt
            // chunk with its header (8 + 16) and the data chunk header (8).
            using (var w = new BinaryWriter(File.Create(wav)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 19200u);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16u);
                w.Write((ushort)1); w.Write((ushort)2); w.Write(48000u); w.Write(192000u);
                w.Write((ushort)4); w.Write((ushort)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data")); w.Write(19200u);
                w.Write(new byte[19200]);
            }
            // Rollback tracking for assets starts before the engine changes the project, and
            // CommitChanges ends it once the new asset's ID has been read.
            pm.InitRollbackInfo(ObjectType.ASSET);
            var objInfoList = new ArrayList();
            // The engine appends ObjectInfo entries to objInfoList. Code and Message go into the
            // failure text so that a failed add shows its reason.
            var added = new DataEditorEngine(pm).AddActualAsset(-1, wav, -1, objInfoList);
            Assert.True(added.IsResultSuccess, "add " + added.Code + " " + added.Message);
            long assetId = ((ObjectInfo)objInfoList[0]).ObjectID;
            pm.CommitChanges();

            // The project is saved, closed and reloaded, so the checks below see the asset as it
            // was read back from disc.xml.
            Assert.True(pm.SaveProject(path, true).IsResultSuccess);
            Assert.True(pm.CloseProject().IsResultSuccess);
            var opened = pm.LoadProject(path, null);
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            // The asset is looked up by the ID read before saving and under ObjectType.Sound, so
            // the WAV file must have been stored as a sound whose path still ends in beep.
            var sound = (AbstractAsset)pm.GetAsset(assetId, ObjectType.Sound);
            Assert.NotNull(sound);
            Assert.Equal(ObjectType.Sound, sound.ObjectType);
            Assert.Equal("beep", Path.GetFileNameWithoutExtension(sound.FilePath));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // The data engine's batch removal of the first of a page's two buttons (a menu built as a
        // script client builds it), page numbering left automatic: the button left, numbered 1,
        // is renumbered 0.
        [Fact]
        public void ABatchRemovalOfAButtonRenumbersTheButtonsLeftOnItsPage()
        {
            string dir = TestProject.NewDir();
            string path;
            var asbd = TestProject.NewAsbdProject(dir, out path);
            // Each ASBD call returns its new object's ID through one of these ref variables. Each
            // later call takes that ID as its parent: IG asset, then epoch, display set, page,
            // overlap group and both buttons.
            long ig = 0, epoch = 0, ds = 0, page = 0, bog = 0;
            var buttons = new long[2];
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewIGAsset(0, 1920, 1080, VideoFrameRate.Rate_23_97, "eng", ref ig));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewEpoch(ig, ref epoch));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewDisplaySet(epoch, "00:00:05:00", "00:00:20:00", "00:00:30:00", EpochFlag.EpochStart, ref ds));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewPage(ds, ref page));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewButtonOverlapGroup(page, ref bog));
            for (int b = 0; b < 2; b++)
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_IG_NewButton(bog, ref buttons[b]));
            var pm = asbd.ProjectManger;
            // The second button holds ButtonID 1 before the removal, so reading 0 afterwards shows
            // that it was renumbered.
            Assert.Equal(1, ((Button)pm.GetAsset(buttons[1], ObjectType.IGButton)).ButtonID);

            ArrayList removed = new ArrayList(), folders = new ArrayList(), updated = new ArrayList();
            var first = pm.GetAsset(buttons[0], ObjectType.IGButton);
            // The first button is passed on its own in the list, with an empty Hashtable. The
            // three ref lists receive the engine's removed, folder and updated entries, which this
            // test does not inspect.
            var result = new DataEditorEngine(pm).RemoveAsset(new ArrayList { first }, new Hashtable(), ref removed, ref folders, ref updated);
            Assert.True(result.IsResultSuccess, "remove " + result.Code);
            Assert.Null(pm.GetAsset(buttons[0], ObjectType.IGButton));
            Assert.Equal(0, ((Button)pm.GetAsset(buttons[1], ObjectType.IGButton)).ButtonID);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }

        // As EventMng.PasteObjects for a pasted PG with no file path: a composition object whose
        // ODS file has its extension in upper case (.ODS) is pointed at a copy of that file in
        // PgODS_<PG ID>, beside the file's folder.
        [Fact]
        public void APastedPgsOdsFileWithAnUpperCaseExtensionIsCopied()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            // The PG, epoch, display set and composition object are each created under the ID of
            // the object before them. The ODS image is created with parent -1.
            var pg = (PGAsset)TestProject.AddNewAsset(pm, ObjectType.PG, CodingType.PresentionGraphics, -1);
            var epoch = (PGEpoch)TestProject.AddNewAsset(pm, ObjectType.PGEpoch, CodingType.Unknown, pg.ID);
            var ds = (PGDisplaySet)TestProject.AddNewAsset(pm, ObjectType.PGDisplaySet, CodingType.Unknown, epoch.ID);
            var ods = (OdsAsset)TestProject.AddNewAsset(pm, ObjectType.StillImage, CodingType.Still_OSDImage, -1);
            var co = (CompositionObject)TestProject.AddNewAsset(pm, ObjectType.IGPGCompositionObject, CodingType.Unknown, ds.ID);
            // The file lies in dir/PgStream, so the expected PgODS_<PG ID> folder is dir itself
            // plus that name. Sixteen zero bytes are enough because only the copy's existence is
            // checked.
            ods.Name = "sub.ODS";
            ods.FilePath = Path.Combine(Path.Combine(dir, "PgStream"), ods.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(ods.FilePath));
            File.WriteAllBytes(ods.FilePath, new byte[16]);
            co.ObjectRef = ods;
            ds.AddCompositionObject(co);
            epoch.AddDisplaySet(ds);
            pg.AddEpoch(epoch);
            foreach (object o in new object[] { ods, co, ds, epoch, pg })
                Assert.True(pm.SetAsset(o).IsResultSuccess, "set " + o);

            var r = new DataEditorEngine(pm).PGOdsAssetOdsFileReproduction(pg);
            Assert.True(r.IsResultSuccess, "reproduce " + r.Code);
            var stored = (CompositionObject)pm.GetAsset(co.ID, ObjectType.IGPGCompositionObject);
            // A changed ObjectRef ID shows that the stored composition object now points at a new
            // ODS asset instead of the original.
            Assert.NotEqual(ods.ID, stored.ObjectRef.ID);
            Assert.True(File.Exists(Path.Combine(Path.Combine(dir, "PgODS_" + pg.ID), ods.Name)));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
