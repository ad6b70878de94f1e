/*
 * Tests for the disc-writing components CDWComp and CIGComp. Descriptors builds a project, writes
 * its IG and DW definitions through DLDBAccess, and returns those two paths with the BDCMF path.
 * Each test passes these paths to a component with SetFilePath after Initialize and StartThread.
 * DW commands run in the background: RunDW polls GetProgress until the status leaves EXECUTE_PROC.
 * IG commands are judged by their return codes in RunIGComp. The tests then inspect the files
 * written: the copied image, SHA-1 files, copy-protection tables, the control file and the BDCMF
 * contents.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;
using DWComp;
using IGComp;
using QuareTor.External.DWControl;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using Xunit;

namespace QuareTor.Tests
{
    // The disc-writing components as the disc-writing service drives them: the DL controller (024)
    // writes IGDefinition.xml and DWDefinition.xml into its output folder, and the service hands
    // them, with the BDCMF, to the IG component (002) and the DW component (049).
    public class DiscWritingComponentTests
    {
        /// <summary>
        /// Returns the IG definition, DW definition and BDCMF paths in that order, which is the
        /// array the components take through SetFilePath. The layers argument sets both the
        /// layout's layer count and disc information unit 0. The project is closed in the finally
        /// block even when an assert fails.
        /// </summary>
        private static string[] Descriptors(string dir, MUXInfo.CMFOutputType cmfType, string destination, uint layers = 1, bool bd9 = false)
        {
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            try
            {
                var layout = (LayoutLayerAsset)pm.GetLayoutLayer();
                layout.NumberOfLayer = layers;
                if (bd9)
                {
                    layout.LayerMaxSizeGB = 4.7f;   // a 4.7 GB layer is a BD-9 disc
                }
                Assert.True(pm.SetLayoutLayer(layout).IsResultSuccess);
                var mux = new MUXInfo { DiskImageFolder = Path.Combine(dir, "img"), CmfOutputType = cmfType };
                var access = new DLDBAccess(pm);
                // as DLController.FillInWithDefaultValues fills it
                var dl = new DownloaderInfo();
                // The definition file names are appended to OutputPath without a separator, so
                // that path must already end in one. Later tests read their results from
                // out/Download, which is created below before anything is written.
                dl.OutputPath = access.GetDWOutputPath(Path.Combine(dir, "out"));
                dl.DiscInformationUnit0 = DiscInformation(0, layers, 1048576);
                // Unit 1 is always filled as the second of two layers, whatever the layers
                // argument says.
                dl.DiscInformationUnit1 = DiscInformation(1, 2, 32505854);
                dl.BD9Info = new DownloaderInfo.BD9InfoStruct { discType = DownloaderInfo.BD9DiscType.TypeA,
                    channelBitLength = DownloaderInfo.BD9ChannelBitLength.Length_0_133, trackPath = DownloaderInfo.BD9TrackPath.PTP };
                // destinationName0 is where the DW component puts its output. The copy test passes
                // a folder, and the BDCMF test looks for BDCMF.CMF inside the folder it passes.
                dl.DWInfo = new DownloaderInfo.DWInfoStruct { sourceDevice = "HDD", destinationDevice = "HDD", destinationName0 = destination };

                Directory.CreateDirectory(Path.Combine(dir, "out", "Download"));
                Directory.CreateDirectory(mux.DiskImageFolder);
                string ig = dl.OutputPath + "IGDefinition.xml", dw = dl.OutputPath + "DWDefinition.xml";
                Assert.True(access.GetIGDefinition(dl, "IGDefinition.xsd", mux).WriteIGDefinition(ig));
                Assert.True(access.GetDW(dl, "DWDefinition.xsd", mux).WriteDW(dw));
                // The BDCMF path is returned but not written here. Tests that need the file write
                // their own minimal XML to paths[2].
                return new[] { ig, dw, Path.Combine(mux.DiskImageFolder, "BDCMF.CMF") };
            }
            finally
            {
                pm.CloseProject();
            }
        }

        /// <summary>
        /// Fills one disc information unit. The layer number is used both as the layer the unit
        /// applies to and as its sequence number in the block. The layer count is written into both
        /// the header and the recording-layer structure.
        /// </summary>
        private static DownloaderInfo.DiscInformationUnit DiscInformation(byte layer, uint layers, uint aun)
        {
            var du = new DownloaderInfo.DiscInformationUnit();
            du.listHeader.discInformationIdentifier = "DI";
            du.listHeader.diFormat = 1;
            du.listHeader.numOfDiUnitsInEachDiBlock = (byte)layers;
            du.listHeader.numOfLayerToWhichThisDiUnitApplies = layer;
            du.listHeader.diUnitSeqNumInDiBlock = layer;
            du.listHeader.numOfBiBytesInUseInThisDiUnit = 32;
            du.discInformationData.discTypeIdentifier = "BDO";
            du.discInformationData.discVersion = 1;
            du.discInformationData.discStructureNumOfRecLayer = (byte)layers;
            du.discInformationData.discStructureTypeOfRecLayer = 1;
            du.discInformationData.channelBitLength = 16;
            du.discInformationData.ppPolarityFlagsBits = 1;
            du.discInformationData.dataZoneAllocAUN = aun;
            return du;
        }

        // Starts one DW command and waits for its end, as the service polls GetProgress.
        private static DWComp_ErrorCode RunDW(CDWComp comp, Func<DWComp_ErrorCode> command)
        {
            // The command itself must report success, meaning it was accepted.
            Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, command());
            float progress = 0;
            var sts = DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
            // Polls every 20 ms for at most 600 rounds, about 12 seconds. A command still running
            // after that returns EXECUTE_PROC, so the caller's equality assert fails instead of
            // waiting forever.
            for (int i = 0; i < 600 && sts == DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC; i++)
            {
                Thread.Sleep(20);
                comp.GetProgress(ref progress, ref sts);
            }
            return sts;
        }

        /// <summary>
        /// Gives upper-case hex without separators, 40 characters. The IG component's .SHA files
        /// are compared against this exact text.
        /// </summary>
        private static string Sha1(byte[] data)
        {
            using (var sha = SHA1.Create())
            {
                return string.Concat(sha.ComputeHash(data).Select(b => b.ToString("X2")));
            }
        }

        // A project without a copy-protection record still gets its IG definition, written
        // without the copy-protection info.
        [Fact]
        public void WritesTheIgDefinitionOfAProjectWithoutCopyProtection()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            try
            {
                // With the copy-protection record removed, and confirmed absent, the writer has to
                // produce the definition without it.
                Assert.True(pm.RemoveCPCMF().IsResultSuccess);
                Assert.Null(pm.GetCPCMF());
                var mux = new MUXInfo { DiskImageFolder = Path.Combine(dir, "img"), CmfOutputType = MUXInfo.CMFOutputType.Together };
                var access = new DLDBAccess(pm);
                var dl = new DownloaderInfo();
                dl.OutputPath = access.GetDWOutputPath(Path.Combine(dir, "out"));
                // Only unit 0 is set here, unlike Descriptors, which also fills unit 1 and the
                // BD-9 and DW info.
                dl.DiscInformationUnit0 = DiscInformation(0, 1, 1048576);
                Directory.CreateDirectory(Path.Combine(dir, "out", "Download"));
                var writer = access.GetIGDefinition(dl, "IGDefinition.xsd", mux);
                Assert.NotNull(writer);
                Assert.True(writer.WriteIGDefinition(dl.OutputPath + "IGDefinition.xml"));
            }
            finally
            {
                pm.CloseProject();
            }
        }

        [Fact]
        public void CopiesTheDiscImageToItsDestinationAndVerifiesTheCopy()
        {
            string dir = TestProject.NewDir();
            // the layer's destination folder, as the DL controller names and creates it
            string[] paths = Descriptors(dir, MUXInfo.CMFOutputType.Together, Path.Combine(dir, "Dst0"));
            Directory.CreateDirectory(Path.Combine(dir, "Dst0"));
            string destination = Path.Combine(dir, "Dst0", "FSImage0.img");
            // The image is 2,621,440 bytes (2.5 MiB). Seeding Random with 1 gives the same bytes
            // on every run.
            var image = new byte[1024 * 1024 * 5 / 2];
            new Random(1).NextBytes(image);
            // The source image is named FSImage0.img in the disk-image folder, and the copy is
            // expected under the same name in Dst0.
            File.WriteAllBytes(Path.Combine(dir, "img", "FSImage0.img"), image);

            var comp = new CDWComp();
            try
            {
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.Initialize());
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.StartThread());
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.SetFilePath(paths));
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, RunDW(comp, comp.CopyImage));
                Assert.Equal(image, File.ReadAllBytes(destination));
                // Verification compares the destination with the source, so it passes right after
                // the copy.
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, RunDW(comp, comp.VerifyImage));

                // a copy that differs in one byte fails the verification
                image[image.Length - 1] ^= 0xFF;
                // Flipping the last byte of the copy changes it by one byte only, so the failure
                // shows that the verification covers the file to its end.
                File.WriteAllBytes(destination, image);
                Assert.Equal(DWComp_ErrorCode.DWCOMP_ERROR_IMAGE0_VERIFY, RunDW(comp, comp.VerifyImage));
            }
            finally
            {
                // Termination runs in finally, so the component's worker is stopped even when an
                // assert fails.
                comp.Termination();
            }
        }

        // A paused copy holds still until it is resumed, and the progress queries that the service
        // polls with answer while it is paused: a pause that stopped the worker inside a progress
        // update left GetProgress waiting for the progress lock, and Resume behind it, for good.
        [Fact]
        public void APausedCopyAnswersItsProgressAndFinishesWhenResumed()
        {
            string dir = TestProject.NewDir();
            string[] paths = Descriptors(dir, MUXInfo.CMFOutputType.Together, Path.Combine(dir, "Dst0"));
            Directory.CreateDirectory(Path.Combine(dir, "Dst0"));
            // 32 MiB of zeros makes the copy last long enough to be paused many times.
            File.WriteAllBytes(Path.Combine(dir, "img", "FSImage0.img"), new byte[32 * 1024 * 1024]);

            var comp = new CDWComp();
            Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.Initialize());
            Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.StartThread());
            Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.SetFilePath(paths));
            // The counter only advances inside the inner loop, so whole copies are rerun until
            // 1000 pauses have been made across them. Each copy must still end in success.
            for (int pauses = 0; pauses < 1000; )
            {
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.CopyImage());
                float progress = 0, held = 0;
                var sts = DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC;
                while (sts == DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC)
                {
                    Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.Pause());
                    // Only on the very first pause does the test wait, take a progress reading
                    // into held, and wait again. Because the copy is paused, a later reading must
                    // be unchanged.
                    if (pauses++ == 0)
                    {
                        Thread.Sleep(50);
                        comp.GetProgress(ref held, ref sts);
                        Thread.Sleep(200);
                    }
                    // The query runs on a task with a 2-second limit, so a GetProgress that blocks
                    // fails the test instead of hanging it. The lambda writes into sts and
                    // progress, and the loop condition reads sts.
                    var query = System.Threading.Tasks.Task.Run(() => comp.GetProgress(ref progress, ref sts));
                    Assert.True(query.Wait(2000), "the progress query waits after " + pauses + " pauses");
                    // After the 250 ms hold, the first paused query must still report a running
                    // copy at exactly the held progress.
                    if (pauses == 1)
                    {
                        Assert.Equal(DWComp_ErrorCode.DWCOMP_ERROR_EXECUTE_PROC, sts);
                        Assert.Equal(held, progress);
                    }
                    // The 1 ms sleep after Resume lets the worker run before the next pause.
                    Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.Resume());
                    Thread.Sleep(1);
                }
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, sts);
            }
            comp.Termination();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UpdatesTheBdcmfProcessDateAndPutsTheBdcmfInTheDestination()
        {
            // The BDCMF output type is chosen here, and destination is given to the DW info as the
            // place for the updated BDCMF.
            string dir = TestProject.NewDir();
            string destination = Path.Combine(dir, "dst");
            string[] paths = Descriptors(dir, MUXInfo.CMFOutputType.BDCMF, destination);
            Directory.CreateDirectory(destination);
            // The Process entry is given an old Created time, so a recent time afterwards shows
            // that UpdateBDCMF rewrote it.
            File.WriteAllText(paths[2], "<?xml version='1.0' encoding='utf-8'?><CMFInfo><ProcessHistory>" +
                "<Process CMFProcess='A' Created='2000-01-01T00:00:00' /></ProcessHistory></CMFInfo>");

            var comp = new CDWComp();
            try
            {
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.Initialize());
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.StartThread());
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, comp.SetFilePath(paths));
                Assert.Equal(DWComp_ErrorCode.DWCOMP_SUCCESSFUL, RunDW(comp, comp.UpdateBDCMF));
            }
            finally
            {
                comp.Termination();
            }
            var bdcmf = new XmlDocument();
            bdcmf.Load(Path.Combine(destination, "BDCMF.CMF"));
            // Created is read as local time and must lie within five minutes of now.
            DateTime created = XmlConvert.ToDateTime(bdcmf.SelectSingleNode("//Process/@Created").Value, XmlDateTimeSerializationMode.Local);
            Assert.True((DateTime.Now - created).TotalMinutes < 5, "Created " + created);
        }

        // The IG component as the disc-writing service drives it: set up, then each command in turn.
        private static void RunIGComp(string[] paths, params Func<CIGComp, IGComp_ErrorCode>[] commands)
        {
            // Follows the same start sequence as the DW tests. Each command runs in the order
            // given and must return success, and Termination always runs.
            var comp = new CIGComp();
            try
            {
                Assert.Equal(IGComp_ErrorCode.IGCOMP_SUCCESSFUL, comp.Initialize());
                Assert.Equal(IGComp_ErrorCode.IGCOMP_SUCCESSFUL, comp.StartThread());
                Assert.Equal(IGComp_ErrorCode.IGCOMP_SUCCESSFUL, comp.SetFilePath(paths));
                foreach (var command in commands)
                    Assert.Equal(IGComp_ErrorCode.IGCOMP_SUCCESSFUL, command(comp));
            }
            finally
            {
                comp.Termination();
            }
        }

        [Fact]
        public void HashesTheDiscImageAndRecordsTheHashInTheBdcmf()
        {
            string dir = TestProject.NewDir();
            string[] paths = Descriptors(dir, MUXInfo.CMFOutputType.BDCMF, Path.Combine(dir, "dst"));
            // 2048 × 10 = 20480 bytes. Seed 2 keeps the image the same on every run.
            var image = new byte[2048 * 10];
            new Random(2).NextBytes(image);
            File.WriteAllBytes(Path.Combine(dir, "img", "FSImage0.img"), image);
            // The BDCMF entry for DAL0.DAT starts with Size 0 and an empty hash. Both values are
            // expected to be filled from the image.
            File.WriteAllText(paths[2], "<?xml version='1.0' encoding='utf-8'?><CMFInfo><ImageData>" +
                "<File Type='DA' Name='DAL0.DAT' Size='0'><HashValue HashType='SHA-1'></HashValue></File></ImageData></CMFInfo>");

            // CreateHASH runs before UpdateBDCMF, the order in which the BDCMF check below expects
            // to find the hash.
            RunIGComp(paths, c => c.CreateHASH(), c => c.UpdateBDCMF());
            // The hash file is written to out/Download, the definitions' output folder, and holds
            // only the hex text.
            Assert.Equal(Sha1(image), File.ReadAllText(Path.Combine(dir, "out", "Download", "DAL0.SHA")));
            var bdcmf = new XmlDocument();
            bdcmf.Load(paths[2]);
            // The size must become 20480, the image's length.
            Assert.Equal(image.Length.ToString(), bdcmf.SelectSingleNode("//File[@Name='DAL0.DAT']/@Size").Value);
            Assert.Equal(Sha1(image), bdcmf.SelectSingleNode("//File[@Name='DAL0.DAT']/HashValue").InnerText);
        }

        [Fact]
        public void WritesTheCopyProtectionTableOfEachLayer()
        {
            // This run uses two layers. The copy-protection table is written per layer, as
            // CPTBL0.DAT and CPTBL1.DAT.
            string dir = TestProject.NewDir();
            string[] paths = Descriptors(dir, MUXInfo.CMFOutputType.Together, Path.Combine(dir, "dst", "Layer0.img"), 2);
            // Pic_info_mux.dat as the allocator writes it: two layers; each: layer, value, FAU, LAU
            File.WriteAllBytes(Path.Combine(dir, "img", "Pic_info_mux.dat"), new byte[] { 2,
                0, 0, 0, 0, 0, 5, 0, 0x10, 0, 0, 0, 0x20, 0, 0,
                0, 1, 0, 0, 0, 6, 0, 0x30, 0, 0, 0, 0x40, 0, 0 });

            // Only CreatePIC runs, so the two tables come from Pic_info_mux.dat and the
            // definitions alone.
            RunIGComp(paths, c => c.CreatePIC());
            byte[] cptbl0 = File.ReadAllBytes(Path.Combine(dir, "out", "Download", "CPTBL0.DAT"));
            byte[] cptbl1 = File.ReadAllBytes(Path.Combine(dir, "out", "Download", "CPTBL1.DAT"));
            Assert.Equal("0920", System.Text.Encoding.ASCII.GetString(cptbl0, 0, 4));
            Assert.Equal(new byte[] { 0x11, 0 }, cptbl0.Skip(4).Take(2).ToArray());   // two layers (Layer_Type 11), layer 0
            Assert.Equal(new byte[] { 0x11, 1 }, cptbl1.Skip(4).Take(2).ToArray());
            // the layer's first address and data size, from Pic_info_mux.dat
            Assert.Equal(new byte[] { 0, 0x10, 0, 0, 0, 0, 0, 5 }, cptbl0.Skip(64).Take(8).ToArray());
            // For layer 1 the fixture's FAU 00 30 00 00 and value 00 00 00 06 appear in the same
            // order at offsets 64 to 71: the FAU first, then the value as the size.
            Assert.Equal(new byte[] { 0, 0x30, 0, 0, 0, 0, 0, 6 }, cptbl1.Skip(64).Take(8).ToArray());
        }

        [Fact]
        public void WritesTheControlFileOfABd9Disc()
        {
            // This run uses one layer with the BD-9 flag, which Descriptors turns into a 4.7 GB
            // layer size.
            string dir = TestProject.NewDir();
            string[] paths = Descriptors(dir, MUXInfo.CMFOutputType.Together, Path.Combine(dir, "dst", "Layer0.img"), 1, true);
            // one layer: layer 0, value, FAU, LAU
            File.WriteAllBytes(Path.Combine(dir, "img", "Pic_info_mux.dat"),
                new byte[] { 1, 0, 0, 0, 0, 0, 5, 0, 0x10, 0, 0, 0, 0x12, 0x34, 0x56 });

            // Only CreateCONTROL runs, so CONTROL.DAT and its SHA-1 file come from the definitions
            // and Pic_info_mux.dat.
            RunIGComp(paths, c => c.CreateCONTROL());
            byte[] control = File.ReadAllBytes(Path.Combine(dir, "out", "Download", "CONTROL.DAT"));
            // The control file is 16 sectors of 2048 bytes, 32768 bytes in all.
            Assert.Equal(16 * 2048, control.Length);
            // version, 120 mm one layer, PTP type A, 0.133, first sector 030000, last sector of layer 0
            Assert.Equal(new byte[] { 1, 3, 1, 0, 0, 3, 0, 0, 0, 0x12, 0x34, 0x56 }, control.Take(12).ToArray());
            // This is the first byte of the third 2048-byte sector, at offset 4096.
            Assert.Equal(0x80, control[2 * 2048]);   // CP_Mode 00
            // The .SHA file must hold the SHA-1 of the whole 32768-byte control file.
            Assert.Equal(Sha1(control), File.ReadAllText(Path.Combine(dir, "out", "Download", "CONTROL.SHA")));
        }
    }
}
