/*
 * Checks the step that turns a muxed project into a disc-writing request. MuxedProject builds an
 * automation project with one title and a disc image folder that passes as muxed, and
 * DWProcess.WriteDLFile is then called on it. The first test reads back the DL, DW and IG
 * definition files it writes and the downloader settings it saves in the project. The second shows
 * that a project edited after the mux, or one whose image file is gone, gets Error and no DL
 * definition.
 */
using System.IO;
using System.Xml;
using QuareTor.External.MuxControl;
using QuareTor.Library.ASBD_API;
using QuareTor.Objects;
using Xunit;

namespace QuareTor.Tests
{
    public class DiscWritingControllerTests
    {
        // A project made through the automation API with one title, and its disc image as the mux
        // leaves it (the mux engine is a stand-in): the image files, the MUX info, the update
        // flags cleared.
        internal static ASBD MuxedProject(string dir)
        {
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            long titleId = 0, titleMOId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            var mux = new MUXInfo();
            // The trailing backslash matters: the image file paths below are built by plain string
            // concatenation, not Path.Combine.
            mux.DiskImageFolder = Path.Combine(dir, "image") + "\\";
            MuxFileUtil.FillInFSOutputFilesAsDefaultOf(mux);
            Directory.CreateDirectory(mux.DiskImageFolder);
            // Empty files are enough here; the second test deletes the layer 0 image to get an
            // error.
            File.WriteAllText(mux.DiskImageFolder + mux.FSOutputFiles.FSImageLayer0File, "");
            File.WriteAllText(mux.DiskImageFolder + mux.FSOutputFiles.MDCFSImageLayer0File, "");
            File.WriteAllText(mux.DiskImageFolder + mux.FSOutputFiles.PicInfoMuxFile, "");
            mux.IsDoneDB = mux.IsDoneFS = mux.IsDoneTS = true;
            // Marking the three mux steps done and then clearing the update flags makes the
            // project count as unchanged since the mux; adding a title afterwards, as the second
            // test does, makes WriteDLFile return Error.
            new MuxDBAccess(asbd.ProjectManger).ClearUpdateFlags(true, mux);
            Assert.True(asbd.ProjectManger.SetMuxInfo(mux).IsResultSuccess);
            return asbd;
        }

        [Fact]
        public void TheControllerWritesTheDiscWritingRequestForTheCmfFolder()
        {
            string dir = TestProject.NewDir();
            var asbd = MuxedProject(dir);
            string cmf = Path.Combine(dir, "cmf");

            // as ASBD_Project_WriteCMF hands it on after the mux
            Assert.Equal(ASBD_Error.Success, new DWProcess(asbd).WriteDLFile(cmf, Path.Combine(dir, "out"), null));
            Assert.True(File.Exists(Path.Combine(cmf, "DLDefinition.xsd")));

            var dl = new XmlDocument();
            dl.Load(Path.Combine(cmf, "DLDefinition.xml"));
            // cmf has no trailing separator, yet each written path has one before its file name,
            // so the writer joins folder and name itself.
            Assert.Equal(cmf + @"\DWDefinition.xml", dl.SelectSingleNode("//DWDescriptorFile").InnerText);
            Assert.Equal(cmf + @"\IGDefinition.xml", dl.SelectSingleNode("//IGDescriptorFile").InnerText);
            var dw = new XmlDocument();
            dw.Load(Path.Combine(cmf, "DWDefinition.xml"));
            Assert.Equal(cmf + @"\Dst0", dw.SelectSingleNode("//SONY_Destination/Name[@Layer='0']").InnerText);
            Assert.True(Directory.Exists(Path.Combine(cmf, "Dst0")));
            var ig = new XmlDocument();
            ig.Load(Path.Combine(cmf, "IGDefinition.xml"));
            Assert.Equal("01", ig.SelectSingleNode("//DiscInformationUnit0//DiscStructure_NumOfRecLayer").InnerText);

            // the settings it used are kept in the project
            var saved = (DownloaderInfo)asbd.ProjectManger.GetDownloaderInfo();
            // The saved output path, unlike the folder passed in, ends with a backslash.
            Assert.Equal(cmf + @"\", saved.OutputPath);
            Assert.Equal("localhost", saved.DWServer);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void NoRequestIsWrittenWhenTheProjectChangedSinceTheMuxOrAnImageFileIsMissing()
        {
            string dir = TestProject.NewDir();
            var asbd = MuxedProject(dir);
            string cmf = Path.Combine(dir, "cmf");
            long titleId = 0, titleMOId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            Assert.Equal(ASBD_Error.Error, new DWProcess(asbd).WriteDLFile(cmf, Path.Combine(dir, "out"), null));
            Assert.False(File.Exists(Path.Combine(cmf, "DLDefinition.xml")));
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();

            string dir2 = TestProject.NewDir();
            asbd = MuxedProject(dir2);
            // Removing the layer 0 image alone, with the project otherwise unchanged since the
            // mux, is enough for WriteDLFile to refuse.
            File.Delete(Path.Combine(dir2, "image", "FSImage0.img"));
            Assert.Equal(ASBD_Error.Error, new DWProcess(asbd).WriteDLFile(cmf, Path.Combine(dir, "out"), null));
            Assert.False(File.Exists(Path.Combine(cmf, "DLDefinition.xml")));
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
            Directory.Delete(dir2, true);
        }
    }
}
