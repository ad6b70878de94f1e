using System.Collections;
using System.IO;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Engine.Data;
using QuareTor.Engine.Scenario;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;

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
            using (var w = new BinaryWriter(File.Create(wav)))
            {
                // RIFF size = 36 header bytes after the size field + 19200 data bytes. The format
                // is PCM, 2 channels, 48000 Hz, 16 bits: byte rate 48000 × 2 × 2 = 192000, block
                // align 4, so 19200 zero bytes are 0.1 s.
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + 19200u);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16u);
                w.Write((ushort)1); w.Write((ushort)2); w.Write(48000u); w.Write(192000u);
                w.Write((ushort)4); w.Write((ushort)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data")); w.Write(19200u);
                w.Write(new byte[19200]);
            }
            // The change is opened before the add and committed after it, as EventMng does.
            pm.InitRollbackInfo(ObjectType.ASSET);
            var objInfoList = new ArrayList();
            var added = new DataEditorEngine(pm).AddActualAsset(-1, wav, -1, objInfoList);
            Assert.True(added.IsResultSuccess, "add " + added.Code + " " + added.Message);
            long assetId = ((ObjectInfo)objInfoList[0]).ObjectID;
            pm.CommitChanges();

            // Save, close and reload the same file, so the lookup below reads the asset back from
            // disk.
            Assert.True(pm.SaveProject(path, true).IsResultSuccess);
            Assert.True(pm.CloseProject().IsResultSuccess);
            var opened = pm.LoadProject(path, null);
            Assert.True(opened.IsResultSuccess, "open " + opened.Code + " " + opened.Message);
            var sound = (AbstractAsset)pm.GetAsset(assetId, ObjectType.Sound);
            Assert.NotNull(sound);
            Assert.Equal(ObjectType.Sound, sound.ObjectType);
            Assert.Equal("beep", Path.GetFileNameWithoutExtension(sound.FilePath));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
