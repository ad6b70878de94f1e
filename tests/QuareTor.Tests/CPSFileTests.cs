/*
 * Tests AACS file creation for a new project by running CPSFile.CreateAllAACSFile on the project's
 * AACS info into an AACS folder. The first test checks that the unit key file's length equals
 * GetCPSUnitKeyFileSize for the same info, and that a CCI file and a DUPLICATE copy of the key
 * file exist. The second adds a second Basic CCI record and raises the primary loop count to 2,
 * then expects an invalid usage file error code.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Engine.Scenario;
using QuareTor.Library.CPS;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class CPSFileTests
    {
        [Fact]
        public void TheAacsFilesOfANewProjectAreWritten()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));

            // as MuxController.CreationAACSFiles does it
            var aacs = pm.GetAACSInfo();
            string aacsDir = Path.Combine(dir, "AACS");
            // The test creates the target folder itself before the call writes into it.
            Directory.CreateDirectory(aacsDir);
            var created = new CPSFile().CreateAllAACSFile(aacs, aacsDir);
            Assert.True(created.IsResultSuccess, "create " + created.Code);
            string unitKey = Path.Combine(aacsDir, "Unit_Key_RO.inf");
            Assert.Equal((long)CPSFile.GetCPSUnitKeyFileSize(aacs), new FileInfo(unitKey).Length);
            Assert.True(File.Exists(Path.Combine(aacsDir, "CPSUnit00001.cci")));
            Assert.True(File.Exists(Path.Combine(aacsDir, "DUPLICATE", "Unit_Key_RO.inf")));
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AUsageFileWithTwoPrimaryCciLoopsIsRefusedInsteadOfHanging()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));

            // two Basic CCI records (1034 bytes each) do not fit the 2032-byte primary CCI area
            var aacs = pm.GetAACSInfo();
            var usage = ((CPSUnitInfoAsset)aacs.CPSUnitInfoAssetList[0]).CPSUnitUsageFile;
            usage.AddCCIAndOtherInfo(new BasicCCIForAACS());
            // The loop count is set to match the two records now in the usage file.
            usage.NumberOfPrimaryCCILoops = 2;
            string aacsDir = Path.Combine(dir, "AACS");
            Directory.CreateDirectory(aacsDir);
            // The call runs on a task so that one which never returns fails the test after 30
            // seconds instead of blocking it; Result is read only once Wait has returned true.
            Task<AuthAppResult> create = Task.Run(() => new CPSFile().CreateAllAACSFile(aacs, aacsDir));
            Assert.True(create.Wait(TimeSpan.FromSeconds(30)), "the call did not return");
            Assert.Equal(AuthAppResultCode.AACS_InvalidCPSUnitUsageFile, create.Result.Code);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }
    }
}
