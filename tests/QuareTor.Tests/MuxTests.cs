using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MuxBase;
using MuxCommon;
using QuareTor.Library.ASBD_API;
using Xunit;

namespace QuareTor.Tests
{
    public class MuxTests
    {
        // A project with a title, the first playback's and top menu's movie objects and a play list
        // of a clip with an imported video, muxed as ASBD_Project_WriteImage does it (MuxProcess ->
        // MuxController.WriteVolume), with the audio given (ffmpeg arguments) in the clip too; the
        // volume folder.
        private static string MuxVolume(string dir, string audio = null)
        {
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            long titleId = 0, titleMO = 0, fp = 0, fpMO = 0, tm = 0, tmMO = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMO));
            asbd.ASBD_Project_GetFirstPlayback(ref fp);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(fp, ref fpMO));
            asbd.ASBD_Project_GetTopMenu(ref tm);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(tm, ref tmMO));
            long videoId = 0, clipId = 0, playListId = 0, playItemId = 0, markId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(dir, "v.264", "-f lavfi -i color=s=1280x720:rate=24000/1001 " +
                "-frames:v 12 -pix_fmt yuv420p -c:v libx264 -profile:v high -level 4.1 -bf 2 -g 12 -f h264"), VideoType.Movie, ref videoId, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, videoId));
            if (audio != null)
            {
                long audioId = 0;
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportMedia(0, MuiImportTests.Make(dir, "a.wav", audio), ref audioId, null));
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, audioId));
            }
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItemId, clipId));

            string volume = Path.Combine(dir, "Volume");
            // nothing is muxed: the mux engine is a stand-in
            Assert.Equal(ASBD_Error.Error, new MuxProcess(asbd).WriteVolume(volume, true, null));
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            return volume;
        }

        // The controller writes the mux request, ProjectDefinition.xml and the XML files it lists;
        // the engine runs the database component and the file allocation on it, and ends in error.
        [Fact]
        public void MuxingAProjectWritesTheMuxRequest()
        {
            string volume = MuxVolume(TestProject.NewDir());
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

            // the engine ran the database component and, though the clip's transport-stream files are
            // not there, the allocation
            Assert.Equal("INDX0200", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(mux, "DB", "BDMV", "index.bdmv")), 0, 8));
            Assert.Contains("index.bdmv", XDocument.Load(Path.Combine(mux, "udf.xml")).Descendants("Filename").Select(e => e.Value));
            Assert.True(File.Exists(Path.Combine(mux, "image", "file_addr.map")));
            Assert.True(File.Exists(Path.Combine(mux, "image", "Pic_info_mux.dat")));
        }

        // An LPCM stream of 24-bit samples at 96 kHz carries 1440 bytes per channel in each
        // 5 ms audio data payload: 2880 for two channels.
        [Fact]
        public void TheMuxRequestGivesA96kHzLpcmStreamItsPayloadSize()
        {
            string volume = MuxVolume(TestProject.NewDir(), "-f lavfi -i sine=r=96000 -t 0.5 -ac 2 -c:a pcm_s24le");
            XDocument clips = XDocument.Load(Path.Combine(volume, "MUX", "Disc", "CLIPDescriptor.xml"));
            Assert.Equal("2880", clips.Descendants("audio_data_payload_size").Single().Value);
        }

        // Packs fields MSB first: (value, bit count) pairs.
        private static byte[] Bits(params ulong[] fields)
        {
            var bits = new List<bool>();
            for (int i = 0; i < fields.Length; i += 2)
                for (int b = (int)fields[i + 1] - 1; b >= 0; b--)
                    bits.Add(((fields[i] >> b) & 1) != 0);
            var bytes = new byte[(bits.Count + 7) / 8];
            for (int i = 0; i < bits.Count; i++)
                if (bits[i]) bytes[i / 8] |= (byte)(0x80 >> (i % 8));
            return bytes;
        }

        // The database component (015) as the engine drives it, on the request the controller wrote:
        // play lists and marks, the index table written as index.bdmv, a clip's EP map made from
        // its intermediate files, and what it cannot make reported through its error callback.
        [Fact]
        public void DatabaseComponentWorksTheMuxRequest()
        {
            string mux = Path.Combine(MuxVolume(TestProject.NewDir()), "MUX", "Disc");
            string output = TestProject.NewDir(), aui = TestProject.NewDir();
            var errors = new List<string>();
            var db = new DBComp.CDBComp((code, info, p, f) => errors.Add(code + " " + string.Join(" ", info)), (code, info) => 0);
            Assert.True(db.Initialize());

            // a mark on play item 5 of a one-item play list is a system error
            var item = new PlayItemInfo { ClipInfoFileName = "00001" };
            var lists = new[] { new MPLSInfo { FileName = "00000", PlayList = new PlayListInfo { PlayItems = new[] { item } },
                PlayListMark = new[] { new PL_MarkInfo { ref_to_PlayItem_id = 5 } } } };
            Assert.Equal(MuxStatusCode.OSError, Assert.Throws<MuxApplicationException>(() => db.SetMoviePlayLists(ref lists)).StatusCode);
            lists[0].PlayListMark[0] = new PL_MarkInfo { ref_to_PlayItem_id = 0, mark_time_stamp = 22500 };
            Assert.True(db.SetMoviePlayLists(ref lists));

            Assert.True(db.StartDBCreation(Path.Combine(mux, "IndexTable.xml"), output, aui, null));
            Assert.True(db.Termination(-1));
            Assert.Empty(errors);
            byte[] index = File.ReadAllBytes(Path.Combine(output, "index.bdmv"));
            XDocument table = XDocument.Load(Path.Combine(mux, "IndexTable.xml"));
            Assert.Equal(78u, (uint)(index[8] << 24 | index[9] << 16 | index[10] << 8 | index[11]));
            Assert.Equal(1, index[106] << 8 | index[107]);          // number_of_Titles
            Assert.Equal(int.Parse(table.Descendants("Title_mobj_id_ref").Single().Value), index[114] << 8 | index[115]);
            Assert.Equal(int.Parse(table.Descendants("FirstPlayback_mobj_id_ref").Single().Value), index[88] << 8 | index[89]);

            // a clip of the request: without the transport-stream step's files it stops with an error
            string clips = Path.Combine(output, "CLIPDescriptor.xml");
            File.WriteAllText(clips, "<CLIPDescriptorFile><CLPI FileName='00001'><type_indicator>HDMV</type_indicator><ClipInfo><Clip_stream_type>01</Clip_stream_type><application_type>01</application_type></ClipInfo></CLPI></CLIPDescriptorFile>");
            Assert.True(db.StartDBCreation(clips, output, aui, null));
            Assert.True(db.Termination(-1));
            Assert.Contains(errors, e => e.StartsWith("MUX_ERR_FRW_INVALID_FILE") && e.Contains("m2ts.ifo"));

            // with them (rate, one sequence, 3 packets; one AVC video PID, two GOP starts) it makes
            // the EP map: one coarse entry, two fine ones, counted for the play list that uses it
            errors.Clear();
            string clipDir = Path.Combine(aui, "00001");
            Directory.CreateDirectory(Path.Combine(clipDir, "SSQ0", "CPI"));
            File.WriteAllBytes(Path.Combine(clipDir, "m2ts.ifo"), new byte[10].Concat(Bits(48000000, 32, 1, 8, 3, 32)).ToArray());
            File.WriteAllText(Path.Combine(clipDir, "SSQ0", "CPI", "cpi.list"), "1011 1B \"video.cpi\"\n");
            File.WriteAllBytes(Path.Combine(clipDir, "SSQ0", "CPI", "video.cpi"), new byte[10]
                .Concat(Bits(0, 8, 0, 33, 100, 24, 0, 32, 1, 32, 0, 1, 0, 1, 1, 1, 0, 2, 0, 2))
                .Concat(Bits(0, 8, 45000, 33, 100, 24, 2, 32, 3, 32, 0, 1, 0, 1, 1, 1, 0, 2, 0, 2)).ToArray());
            Assert.True(db.StartDBCreation(clips, output, aui, new[] { 1 }));
            Assert.True(db.Termination(-1));
            Assert.Empty(errors);
            DBComp.CalClip clip = db.m_EpMapPlayLists.Single().ClipInPL.Single();
            Assert.Equal(2u, clip.FineTables);
            Assert.Equal(1u, clip.CoarseTables);

            // the clip of application type 3, its first picture starting no GOP: the GOP start after
            // it is the sequence's first entry, the start of its STC sequence, and opens a coarse entry
            File.WriteAllText(clips, File.ReadAllText(clips).Replace("<application_type>01<", "<application_type>03<"));
            File.WriteAllBytes(Path.Combine(clipDir, "SSQ0", "CPI", "video.cpi"), new byte[10]
                .Concat(Bits(0, 8, 0, 33, 100, 24, 0, 32, 1, 32, 0, 1, 0, 1, 0, 1, 0, 2, 0, 2))
                .Concat(Bits(0, 8, 45000, 33, 100, 24, 2, 32, 3, 32, 0, 1, 0, 1, 1, 1, 0, 2, 0, 2)).ToArray());
            Assert.True(db.StartDBCreation(clips, output, aui, new[] { 1 }));
            Assert.True(db.Termination(-1));
            Assert.Empty(errors);
            clip = db.m_EpMapPlayLists.Single().ClipInPL.Single();
            Assert.Equal(1u, clip.FineTables);
            Assert.Equal(1u, clip.CoarseTables);
        }

        // Renaming a clip of an imported AVC video changes nothing that is multiplexed: the clip is
        // to be rebuilt, but its transport stream is not to be muxed again.
        [Fact]
        public void RenamingAClipDoesNotAskForItsTransportStreamAgain()
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            long videoId = 0, clipId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(dir, "v.264", "-f lavfi -i color=s=1280x720:rate=24000/1001 " +
                "-frames:v 12 -pix_fmt yuv420p -c:v libx264 -profile:v high -level 4.1 -bf 2 -g 12 -f h264"), VideoType.Movie, ref videoId, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clipId, videoId));
            var pm = asbd.ProjectManger;
            Assert.True(pm.SetTSUpdateFlag(clipId, false).IsResultSuccess);

            var clip = (QuareTor.Objects.BD.ClipInfo)pm.GetClipInfo(clipId);
            clip.Name = "Renamed";
            clip.UpdateFlag = true;
            Assert.True(pm.SetClipInfo(clip, false).IsResultSuccess);
            var saved = (QuareTor.Objects.BD.ClipInfo)pm.GetClipInfo(clipId);
            Assert.Equal("Renamed", saved.Name);
            Assert.False(saved.TSUpdateFlag);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
        }
    }
}
