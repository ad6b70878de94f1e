/*
 * Builds a BDCMF asset in a new test project, turns it into a CMFInfo through a BDCMFLib made from
 * the same project, writes it with BDCMFWriter and loads the written file back as XML to check
 * that the asset's values reach it. The library is initialised and given the project's CPS unit
 * list before SetAssetDataToInf reads the asset through it.
 */
using System.Collections;
using System.IO;
using System.Xml;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Scenario;
using QuareTor.Library.BD;
using QuareTor.Objects.BDCMF;
using QuareTor.Objects.Project;
using QuareTor.Xml.BDCMFMaker;
using Xunit;

namespace QuareTor.Tests
{
    public class BDCMFTests
    {
        [Fact]
        public void TheBdcmfXmlCarriesTheAssetsValues()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));

            // as MuxDBLib.InitBDCMF and MuxXMLWriter.CreateBDCMFInfo_NotCreator do it
            var asset = new BDCMFAsset(0);
            asset.BDCMF_General.CMFType = "A";
            asset.BDCMF_General.MasterID = "MASTER_01";
            asset.BDCMF_TitleInfo.TitleName = "The Title";
            asset.BDCMF_ProcessHistory.Facility.Name = "Example Facility";
            // The enum value is written as its name, which the Region/@A check below expects as
            // "Allowed".
            asset.BDCMF_TitleInfo.Region.A = BDCMF_TitleInfo_Region.Region.RegionType.Allowed;
            var lib = new BDCMFLib(pm, new SortedList(), (ProjectInfoAsset)pm.GetProjectInfo(), null);
            Assert.True(lib.Init().IsResultSuccess);
            lib.CPSUnitInfoAssetList = pm.GetAACSInfo().CPSUnitInfoAssetList;
            var cmf = new CMFInfo();
            cmf.SetAssetDataToInf(asset, lib);
            string path = Path.Combine(dir, "BDCMF.CMF");
            Assert.True(new BDCMFWriter().Write(path, cmf));

            var xml = new XmlDocument();
            xml.Load(path);
            Assert.Equal("CMFInfo", xml.DocumentElement.Name);
            // Each "//" path matches the element wherever it sits under CMFInfo, so these checks
            // pin values, not full nesting.
            Assert.Equal("MASTER_01", xml.SelectSingleNode("//General/MasterID").InnerText);
            Assert.Equal("The Title", xml.SelectSingleNode("//TitleInfo/TitleName").InnerText);
            Assert.Equal("Allowed", xml.SelectSingleNode("//TitleInfo/Region/@A").Value);
            Assert.Equal("Example Facility", xml.SelectSingleNode("//Facility/@Name").InnerText);
            // The project is closed before its folder is deleted with everything in it.
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
