using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Engine.Scenario;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using QuareTor.Xml.MetadataMaker;
using Xunit;

namespace QuareTor.Tests
{
    public class DiscMetadataTests
    {
        [Fact]
        public void TheMuxCheckReadsTheDiscLibraryMetadataAndReportsATitleTheDiscLacks()
        {
            QuareTor.Environment.AppEnv.Init();   // as the program does at start
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            long id = -1;
            Assert.True(new ScenarioEditorEngine(pm).AddTitle(true, ref id).IsResultSuccess);
            pm.CommitChanges();
            long bdid = ((Title)pm.GetTitle(id)).BDID;

            // BDMV/META/DL/bdmt_eng.xml naming the title and one more, with a thumbnail pair for
            // the disc and for each of two titles, none of them on the disc
            string meta = Path.Combine(dir, "bdmt_eng.xml");
            File.WriteAllText(meta,
                "<disclib xmlns=\"urn:BDA:bdmv;disclib\" xmlns:di=\"urn:BDA:bdmv;discinfo\" xmlns:ti=\"urn:BDA:bdmv;titleinfo\">" +
                "<di:discinfo><di:title><di:name>Disc</di:name></di:title>" +
                "<di:description><di:tableOfContents>" +
                "<di:titleName titleNumber=\"" + bdid + "\">Main</di:titleName>" +
                "<di:titleName titleNumber=\"77\">Extras</di:titleName>" +
                "</di:tableOfContents><di:thumbnail href=\"./disc_l.jpg\"/><di:thumbnail href=\"./disc_s.jpg\"/></di:description>" +
                "<di:language>eng</di:language></di:discinfo>" +
                "<ti:titleinfo><ti:title><ti:name>Main</ti:name></ti:title><ti:description>" +
                "<ti:thumbnail href=\"./main_l.jpg\"/><ti:thumbnail href=\"./main_s.jpg\"/></ti:description></ti:titleinfo>" +
                "<ti:titleinfo><ti:title><ti:name>Extras</ti:name></ti:title><ti:description>" +
                "<ti:thumbnail href=\"./extras_l.jpg\"/><ti:thumbnail href=\"./extras_s.jpg\"/></ti:description></ti:titleinfo></disclib>");
            var files = pm.GetLayoutFileEntryListAsset();
            var vp = pm.GetVirtualPackageAsset();
            var dl = files.AddFileEntry("DL", null, null, true, false, true);
            vp.AddDirEntry((int)DefaultDiscEntryID.META, new LayoutDirEntry(dl.FileID, null));
            var xml = files.AddFileEntry("bdmt_eng.xml", null, meta, false, false, true);
            vp.AddDirEntry(dl.FileID, new LayoutDirEntry(xml.FileID, null));
            Assert.True(pm.SetLayoutFileEntryListAsset(files).IsResultSuccess);
            Assert.True(pm.SetVirtualPackageAsset(vp).IsResultSuccess);

            // as MuxXMLWriter checks a disc before the mux (scenario, then metadata)
            var verifier = new BDSpecVerifier(pm);
            verifier.VerifyScenario();
            Assert.Equal(AuthAppResultCode.Error, verifier.VerifyMetadata().Code);
            var errors = verifier.GetVerifyErrorList().Cast<BDSpecVerifier.ErrorStatus>()
                .Where(e => e.errCode == AuthAppResultCode.VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound).ToList();
            // the check and the list each read the metadata errors; the title is named once
            Assert.Single(errors, e => e.assetID == 77);
            Assert.DoesNotContain(errors, e => e.assetID == bdid);
            // each title's pair is looked for on its own after the disc's missing pair
            var missing = verifier.GetVerifyErrorList().Cast<BDSpecVerifier.ErrorStatus>()
                .Where(e => e.errCode == AuthAppResultCode.VRFY_Metadata_ImageFile_NotFound).Select(e => e.addtionalInfo).ToList();
            foreach (string image in new[] { "disc_l", "disc_s", "main_l", "main_s", "extras_l", "extras_s" })
                Assert.Single(missing, m => m.Contains(image + ".jpg"));

            // then all six on the disc: the disc's pair and the extras' pair each of one size, and
            // the main title's large thumbnail no image at all; each pair is an invalid combination
            File.WriteAllText(Path.Combine(dir, "main_l.jpg"), "not an image");
            foreach (string image in new[] { "disc_l", "disc_s", "main_l", "main_s", "extras_l", "extras_s" })
            {
                string path = Path.Combine(dir, image + ".jpg");
                if (!File.Exists(path))
                    using (var bmp = image.StartsWith("disc") ? new Bitmap(640, 360) : new Bitmap(320, 240))
                        bmp.Save(path, ImageFormat.Png);
                var thumbnail = files.AddFileEntry(image + ".jpg", null, path, false, false, true);
                vp.AddDirEntry(dl.FileID, new LayoutDirEntry(thumbnail.FileID, null));
            }
            Assert.True(pm.SetLayoutFileEntryListAsset(files).IsResultSuccess);
            Assert.True(pm.SetVirtualPackageAsset(vp).IsResultSuccess);
            var check = new VerifyMetadata(pm, BDSpecVerifier.VerifyErrorOption.LogoutAndContinue);
            check.VerifyMetadataAll();
            Assert.Equal(3, check.ErrorList.Cast<BDSpecVerifier.ErrorStatus>()
                .Count(e => e.errCode == AuthAppResultCode.VRFY_Metadata_Invalid_Thumbnail_Combination));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // The metadata check made to stop at the first error, on a disc with no metadata files:
        // nothing fails, and the check passes.
        [Fact]
        public void AMetadataCheckThatStopsAtTheFirstErrorPassesADiscWithoutMetadata()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            Assert.Equal(AuthAppResultCode.Success, new VerifyMetadata(pm, BDSpecVerifier.VerifyErrorOption.Interrupt).VerifyMetadataAll().Code);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ADiscDescriptionWithAnAbstractIsReadOnToItsTableOfContents()
        {
            string dir = TestProject.NewDir();
            string meta = Path.Combine(dir, "bdmt_eng.xml");
            File.WriteAllText(meta,
                "<disclib xmlns=\"urn:BDA:bdmv;disclib\" xmlns:di=\"urn:BDA:bdmv;discinfo\">" +
                "<di:discinfo><di:title><di:name>Disc</di:name></di:title>" +
                "<di:description><di:abstract>A disc</di:abstract><di:tableOfContents>" +
                "<di:titleName titleNumber=\"1\">Main</di:titleName>" +
                "</di:tableOfContents></di:description>" +
                "<di:language>eng</di:language></di:discinfo></disclib>");

            // as VerifyMetadata.LoadDiscLib reads a disc's metadata file
            var reader = new DiscLibReader();
            Assert.True(Task.Run(() => reader.Read(meta)).Wait(TimeSpan.FromSeconds(30)), "the read did not return");
            var discInfo = reader.DiscLib.GetDiscInfo();
            Assert.Single(discInfo.GetDescription().GetTableOfContents());
            Assert.Contains("eng", discInfo.GetLanguage().Cast<string>());
            Directory.Delete(dir, true);
        }
    }
}
