/*
 * Checks that system settings survive a round trip through an XML file. The settings are filled in
 * and handed to one ProjectMng, which saves them. The raw file is then searched for two of the
 * values. A second ProjectMng loads the file, and every field set here is compared with what it
 * reads back.
 */
using System.IO;
using System.Xml;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using Xunit;

namespace QuareTor.Tests
{
    public class SystemInfoXmlTests
    {
        [Fact]
        public void SystemSettingsAreWrittenToXmlAndReadBack()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "system.xml");
            var info = new SystemInfo();
            info.Culture = "ja-JP";
            info.AutoBackupInterval = 15;
            info.LogFilePath = Path.Combine(dir, "log.txt");
            // SetNetworkIOSize reports with a bool whether it took the size. The test needs 20480
            // taken, because it later looks for that number in the file and reads it back as
            // Network_IO_Size.
            Assert.True(info.MUX.SetNetworkIOSize(20480));
            info.SafetyArea.TitleArea = 80;

            var pm = new ProjectMng();
            Assert.True(pm.SetSystemInfo(info).IsResultSuccess);
            Assert.True(pm.SaveSystemInfo(path).IsResultSuccess);
            var xml = new XmlDocument();
            xml.Load(path);
            Assert.Contains("ja-JP", xml.OuterXml);
            Assert.Contains("20480", xml.OuterXml);

            // A fresh ProjectMng makes sure the values read back come from the file and not from
            // state still held by pm.
            var pm2 = new ProjectMng();
            Assert.True(pm2.LoadSystemInfo(path).IsResultSuccess);
            var read = pm2.GetSystemInfo();
            Assert.Equal("ja-JP", read.Culture);
            Assert.Equal(15, read.AutoBackupInterval);
            Assert.Equal(info.LogFilePath, read.LogFilePath);
            Assert.Equal(20480u, read.MUX.Network_IO_Size);
            Assert.Equal(80u, read.SafetyArea.TitleArea);
            Directory.Delete(dir, true);
        }
    }
}
