/*
 * Creates a new project through ProjectMng, sets up its scenario and adds one title, then fills
 * the mux-maker index-table objects with values from that project and title, and writes them with
 * IndexTableWriter. The written XML is read back to check the type indicator, BD-ROM version,
 * content owner, title count and the title's movie-object reference. The setup order matters: the
 * project is created, its scenario initialized, changes accepted, and only then is the title added
 * and committed.
 */
using System.IO;
using System.Xml;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Objects.Project;
using IndexTableFile = QuareTor.Xml.MuxMaker.IndexTableFile;
using IndexTableWriter = QuareTor.Xml.MuxMaker.IndexTableWriter;
using Indexes = QuareTor.Xml.MuxMaker.Indexes;
using Title = QuareTor.Xml.MuxMaker.Title;
using Xunit;

namespace QuareTor.Tests
{
    public class IndexTableXmlTests
    {
        [Fact]
        public void TheIndexTableXmlCarriesTheProjectsTitle()
        {
            string dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            info.ContentsOwner = "Owner";
            var pm = new ProjectMng();
            // Project-state updating stays off while the project and its scenario are created, and
            // is switched back on before the changes are accepted.
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);
            Assert.True(new ScenarioEditorEngine(pm).InitScenario().IsResultSuccess);
            pm.SetProjectStateUpdatableFlag(true);
            pm.AcceptChanges();
            // AddTitle sets this by ref to the new title's id, which GetTitle then looks up.
            long id = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref id).IsResultSuccess);
            pm.CommitChanges();
            var title = (QuareTor.Objects.BD.Title)pm.GetTitle(id);
            var project = (ProjectInfoAsset)pm.GetProjectInfo();

            // the values MuxDBLib.GetMUXIF_IndexTableFile/_Indexes/_Title hand to the writer, written as MuxXMLWriter does
            var file = new IndexTableFile();
            file.SetVersion("0099");
            file.SetSchemaLocation("IndexTable.xsd");
            file.SetTypeIndicator("INDX");
            file.SetVersionNumber(project.BDROMVersion);
            file.SetProviderIdentifier(project.ContentsOwner);
            var indexes = new Indexes();
            indexes.SetFirstPlaybackObjectType(0x01);
            indexes.SetFirstPlaybackMobjIdRef(0xFFFF);
            indexes.SetFirstPlaybackHdmvTitlePlaybackType(0x00);
            indexes.SetTopMenuObjectType(0x01);
            indexes.SetTopMenuMobjIdRef(0xFFFF);
            indexes.SetTopMenuHdmvTitlePlaybackType(0x01);
            var muxTitle = new Title();
            muxTitle.SetTitleObjectType(0x01);
            muxTitle.SetHdmvTitlePlaybackType(0x00);
            muxTitle.SetTitleAccessType(0x00);
            // The title's movie-object BDID goes in as a ushort, and the check on
            // Title_mobj_id_ref compares it as text.
            muxTitle.SetTitleMobjIdRef((ushort)title.MO.BDID);
            var writer = new IndexTableWriter();
            Assert.True(writer.AddIndexTableFile(file));
            Assert.True(writer.AddIndexes(indexes));
            Assert.True(writer.AddTitle(muxTitle));
            string path = Path.Combine(dir, "IndexTable.xml");
            Assert.True(writer.WriteIndexTable(path));

            var xml = new XmlDocument();
            xml.Load(path);
            var ns = new XmlNamespaceManager(xml.NameTable);
            // The writer's elements sit in the root's namespace, and XPath needs a prefix bound to
            // it, so "x" maps to that URI.
            ns.AddNamespace("x", xml.DocumentElement.NamespaceURI);
            Assert.Equal("INDX", xml.SelectSingleNode("//x:type_indicator", ns).InnerText);
            Assert.Equal(project.BDROMVersion, xml.SelectSingleNode("//x:version_number", ns).InnerText);
            Assert.Equal("Owner", xml.SelectSingleNode("//x:content_provider_user_data", ns).InnerText);
            // Only one title was added to the writer, so the count written is 1.
            Assert.Equal("1", xml.SelectSingleNode("//x:number_of_Titles", ns).InnerText);
            Assert.Equal(title.MO.BDID.ToString(), xml.SelectSingleNode("//x:Title/x:Select_Title_object/x:Title_mobj/x:Title_mobj_id_ref", ns).InnerText);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
