using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using MuxBase;
using MuxCommon;
using Xunit;

namespace QuareTor.Tests
{
    // The file-system composer (032) as the mux engine drives it: the FS descriptor goes in, the
    // allocator (023) lays the files out, and the UDF description comes out as .\udf.xml.
    public class FileAllocationTests
    {
        private static string Descriptor(string d, string physicalFileIds)
        {
            return "<?xml version='1.0' encoding='utf-8'?><FSDescriptor Version='1.0'>" +
                "<Volume><Volume_ID>DISC</Volume_ID><Volume_Set_ID>S</Volume_Set_ID><Application_ID>*A</Application_ID><Implementation_ID>*I</Implementation_ID><Implementation_Use>U</Implementation_Use><Logical_Volume_ID>L</Logical_Volume_ID><File_Set_ID>F</File_Set_ID></Volume>" +
                "<Layer_Info><Layer_max_size>381856</Layer_max_size></Layer_Info>" +
                $"<FS_OutputFilename><IMAGE>{d}/img.iso</IMAGE><MDC_IMAGE>{d}/mdc.bin</MDC_IMAGE><UCD>{d}/ucd.dat</UCD><SonyCMF_Filename><CPTBL>{d}/cptbl.bin</CPTBL></SonyCMF_Filename><PIC_info_mux>{d}/pic.bin</PIC_info_mux><File_addr_map>{d}/map.bin</File_addr_map></FS_OutputFilename>" +
                "<Logical_dir_struct><directory File_ID='0'><File_entry File_ID='1'><Filename>BDMV</Filename><is_dir>true</is_dir></File_entry></directory>" +
                $"<directory File_ID='1'><File_entry File_ID='2'><Filename>index.bdmv</Filename><Sourcepath>{d}/index.bdmv</Sourcepath><is_dir>false</is_dir></File_entry>" +
                $"<File_entry File_ID='3'><Filename>MovieObject.bdmv</Filename><Sourcepath>{d}/MovieObject.bdmv</Sourcepath><is_dir>false</is_dir></File_entry>" +
                "<File_entry File_ID='4'><Filename>STREAM</Filename><is_dir>true</is_dir></File_entry></directory>" +
                $"<directory File_ID='4'><File_entry File_ID='5'><Filename>00001.m2ts</Filename><Sourcepath>{d}/00001.m2ts</Sourcepath><is_dir>false</is_dir></File_entry></directory></Logical_dir_struct>" +
                "<Physical_dir_struct><Sequence_unit>" +
                string.Concat(physicalFileIds.Split(',').Select(id => $"<Sequence_File_ID>{id}</Sequence_File_ID>")) +
                "</Sequence_unit></Physical_dir_struct></FSDescriptor>";
        }

        private static ProgressRetCode Allocate(string d, string physicalFileIds, out string errorReports)
        {
            File.WriteAllBytes(Path.Combine(d, "index.bdmv"), new byte[3000]);
            File.WriteAllBytes(Path.Combine(d, "MovieObject.bdmv"), new byte[100]);
            File.WriteAllBytes(Path.Combine(d, "00001.m2ts"), new byte[6144 * 100]);
            File.WriteAllText(Path.Combine(d, "FSDescriptor.xml"), Descriptor(d, physicalFileIds));

            string cwd = System.Environment.CurrentDirectory;
            System.Environment.CurrentDirectory = d;   // the composer writes .\udf.xml
            var errors = new System.Collections.Generic.List<string>();
            var comp = new GaltaVo.CFSComp((code, info, p, f) => errors.Add(code + " " + string.Join(" ", info)), (code, info) => 0);
            try
            {
                Assert.True(comp.Initialize());
                Assert.True(comp.SetParameter(new FSParameter { FsXmlPath = Path.Combine(d, "FSDescriptor.xml"), Type = MuxDriveType.MUX_HDD }));
                Assert.True(comp.StartAllocation());
                var status = new StatusInfo();
                ProgressRetCode ret = ProgressRetCode.PROCESS_EXECUTE;
                for (int i = 0; i < 600 && (ret == ProgressRetCode.PROCESS_EXECUTE || ret == ProgressRetCode.PROCESS_NO_CHANGE); i++)
                {
                    Thread.Sleep(50);
                    ret = comp.GetProgress(ref status);
                }
                errorReports = string.Join("\n", errors);
                return ret;
            }
            finally
            {
                comp.Termination(5000);
                System.Environment.CurrentDirectory = cwd;
            }
        }

        [Fact]
        public void AllocatesEveryFileOnceWithoutOverlapAndWritesTheUdfDescription()
        {
            string d = TestProject.NewDir();
            Assert.Equal(ProgressRetCode.PROCESS_END, Allocate(d, "2,3,5", out _));

            XDocument udf = XDocument.Load(Path.Combine(d, "udf.xml"));
            Assert.Equal("DISC", udf.Descendants("volume_id").Single().Value);
            var names = udf.Descendants("file_entry").Select(e => (string)e.Element("Filename")).ToList();
            Assert.Contains("index.bdmv", names);
            Assert.Contains("00001.m2ts", names);
            // each file's extents: inside the volume, not overlapping another file's
            uint volume = (uint)udf.Descendants("volume_space_length").Single();
            var extents = udf.Descendants("file_extent")
                .Select(e => new { lbn = (uint)e.Attribute("LBN"), sectors = ((ulong)e.Attribute("length") + 2047) / 2048 })
                .OrderBy(e => e.lbn).ToList();
            Assert.True(extents.Count >= 3);
            for (int i = 1; i < extents.Count; i++)
                Assert.True(extents[i - 1].lbn + extents[i - 1].sectors <= extents[i].lbn);
            Assert.True(extents.Last().lbn + extents.Last().sectors <= volume);
        }

        // The seamless checks (CAllocator.CheckSeamlessCond, CMultiStoryManager.CheckRunSize) take
        // the AU range of the run of physically contiguous extents that ends a file, as CExtentInfo
        // gives it, for the minimum extent size. A clip over 1 GiB is laid out in several extents,
        // each starting where the one before ends: the run is then the whole file, from AU 0.
        [Fact]
        public void TheRunOfContiguousExtentsThatEndsAFileStartsAfterItsLastJump()
        {
            var info = new FileAllocator.CExtentInfo();
            // three contiguous extents of 30 sectors (10 AUs) each
            info.Copy(new System.Collections.ArrayList { new FileAllocator.CExtent(0, 0, 61440, 30),
                new FileAllocator.CExtent(0, 30, 61440, 30), new FileAllocator.CExtent(0, 60, 61440, 30) });
            Assert.Equal(0, info.GetFirstAUNo());
            Assert.Equal(29, info.GetLastAUNo());
            // a jump after the first extent, then three contiguous ones: the run starts at AU 10
            info.Copy(new System.Collections.ArrayList { new FileAllocator.CExtent(0, 0, 61440, 30),
                new FileAllocator.CExtent(0, 100, 61440, 30), new FileAllocator.CExtent(0, 130, 61440, 30),
                new FileAllocator.CExtent(0, 160, 61440, 30) });
            Assert.Equal(10, info.GetFirstAUNo());
            Assert.Equal(39, info.GetLastAUNo());
            // CAllocator.CheckSeamlessCond takes the size of that run from the file: three
            // contiguous extents make a run of all their bytes
            var file = new FileAllocator.CAllocationFile(5, "00001.m2ts", null, null, null);
            file.AddExtent(0, 0, 61440, 30);
            file.AddExtent(0, 30, 61440, 30);
            file.AddExtent(0, 60, 61440, 30);
            Assert.Equal(3 * 61440L, file.GetLastExtentSize(true));
        }

        [Fact]
        public void FileMissingFromThePhysicalStructureIsAnError()
        {
            string d = TestProject.NewDir();
            Assert.Equal(ProgressRetCode.PROCESS_ERROR, Allocate(d, "2,3", out string error));
            Assert.Contains("File_ID(5) is not found in <Physical_dir_struct>", error);
            Assert.False(File.Exists(Path.Combine(d, "udf.xml")));
        }
    }
}
