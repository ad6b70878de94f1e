using System.IO;
using System.Linq;
using System.Xml.Linq;
using QuareTor.Library.ASBD_API;
using Xunit;

namespace QuareTor.Tests
{
    public class MuxTests
    {
        // Muxing as ASBD_Project_WriteImage starts it (MuxProcess -> MuxController.WriteVolume): the
        // controller writes the mux request, ProjectDefinition.xml and the XML files it lists.
        [Fact]
        public void MuxingAProjectWritesTheMuxRequest()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NewProject(Path.Combine(dir, "Disc"), "Disc", "00000001", "00000000000000000000000000000001"));
            long titleId = 0, titleMO = 0, fp = 0, fpMO = 0, tm = 0, tmMO = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMO));
            asbd.ASBD_Project_GetFirstPlayback(ref fp);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(fp, ref fpMO));
            asbd.ASBD_Project_GetTopMenu(ref tm);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(tm, ref tmMO));

            string volume = Path.Combine(dir, "Volume");
            // nothing is muxed: the mux engine is a stand-in
            Assert.Equal(ASBD_Error.Error, new MuxProcess(asbd).WriteVolume(volume, true, null));
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();

            string mux = Path.Combine(volume, "MUX", "Disc");
            XNamespace ns = "http://tempuri.org/ProjectDefinition.xsd";
            XDocument project = XDocument.Load(Path.Combine(mux, "ProjectDefinition.xml"));
            var listed = project.Descendants(ns + "XML_List").Elements().Select(e => e.Value.Replace('\\', '/')).ToList();
            Assert.Equal(new[] { "IndexTable.xml", "MovieObject.xml", "MoviePlayList.xml", "CLIPDescriptor.xml", "FSDescriptor.xml" },
                listed.Select(Path.GetFileName));
            Assert.All(listed, f => Assert.True(File.Exists(f), f));
            Assert.Equal("true", project.Descendants(ns + "FS_process").Single().Value);
            // the request's schemas and the disc's copy-protection files are placed for the engine
            Assert.True(File.Exists(Path.Combine(mux, "ProjectDefinition.xsd")));
            Assert.True(File.Exists(Path.Combine(mux, "DB", "AACS", "Unit_Key_RO.inf")));

            // the index table points at the three movie objects: the title's, first playback's, top menu's
            XDocument index = XDocument.Load(Path.Combine(mux, "IndexTable.xml"));
            Assert.Equal("1", index.Descendants("number_of_Titles").Single().Value);
            Assert.Equal("3", XDocument.Load(Path.Combine(mux, "MovieObject.xml")).Descendants("number_of_mobjs").Single().Value);
            Assert.Equal(new[] { "0", "1", "2" }, index.Descendants().Where(e => e.Name.LocalName.EndsWith("_mobj_id_ref")).Select(e => e.Value).OrderBy(v => v));

            // the file system takes index.bdmv from where the engine writes the database, and writes
            // the image where ASBD_Project_WriteImage takes it
            XDocument fs = XDocument.Load(Path.Combine(mux, "FSDescriptor.xml"));
            string dbDir = project.Descendants(ns + "DB_output_dir").Single().Value.Replace('\\', '/');
            Assert.Contains(dbDir + "index.bdmv", fs.Descendants("Sourcepath").Select(e => e.Value.Replace('\\', '/')));
            Assert.Equal(volume + "/MUX/Disc/image/FSImage0.img", fs.Descendants("IMAGE").Single().Value.Replace('\\', '/'));
        }
    }
}
