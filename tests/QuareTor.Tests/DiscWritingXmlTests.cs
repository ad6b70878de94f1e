/*
 * Builds the downloader and DW definitions from hand-set DownloaderInfo and MUXInfo through
 * DLDBAccess and writes both to XML. It then checks that the output folder, the image file paths
 * and the layer 0 destination name appear in the written text.
 */
using System.IO;
using System.Xml;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.External.DWControl;
using QuareTor.Objects;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class DiscWritingXmlTests
    {
        [Fact]
        public void TheDownloaderDefinitionsCarryTheOutputAndImagePaths()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            var mux = new MUXInfo();
            mux.DiskImageFolder = @"C:\image";
            var dl = new DownloaderInfo();
            dl.OutputPath = @"C:\out";
            var dwInfo = new DownloaderInfo.DWInfoStruct();
            dwInfo.sourceDevice = "src";
            dwInfo.destinationDevice = "dst";
            dwInfo.destinationName0 = "Layer0";
            dl.DWInfo = dwInfo;

            // as DLController writes them
            var access = new DLDBAccess(pm);
            // The converted output path is the one later joined to file names; the DL definition
            // is expected to hold it followed directly by DWDefinition.xml.
            dl.OutputPath = access.GetDWOutputPath(dl.OutputPath);
            var dlDef = access.GetDLDefinition(dl, "DLDefinition.xsd", mux);
            var dw = access.GetDW(dl, "DWDefinition.xsd", mux);
            Assert.True(dlDef != null, "DL definition");
            Assert.True(dw != null, "DW definition");
            string dlPath = Path.Combine(dir, "DLDefinition.xml");
            string dwPath = Path.Combine(dir, "DWDefinition.xml");
            Assert.True(dlDef.WriteDLDefinition(dlPath));
            Assert.True(dw.WriteDW(dwPath));

            var dlXml = new XmlDocument();
            dlXml.Load(dlPath);
            Assert.Contains(dl.OutputPath + "DWDefinition.xml", dlXml.DocumentElement.InnerText);
            var dwXml = new XmlDocument();
            dwXml.Load(dwPath);
            // The image folder was set without a trailing backslash, so the writer is expected to
            // add the separator before each image file name.
            Assert.Contains(@"C:\image\FSImage0.img", dwXml.DocumentElement.InnerText);
            Assert.Contains(@"C:\image\cptbl0.dat", dwXml.DocumentElement.InnerText);
            Assert.Contains("Layer0", dwXml.DocumentElement.InnerText);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
