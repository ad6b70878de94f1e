using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using QuareTor.Common;
using QuareTor.Library.ASBD_API;
using Xunit;

namespace QuareTor.Tests
{
    // Importing media through ASBD, where the stream analyser (stubs/MUIGenerator) builds the unit
    // table that the asset, the BD checks, the clip's ES times and the mux request read.
    public class MuiImportTests
    {
        // 24 frames of 480i MPEG-2 at 29.97, 12-frame GOPs of at most two B pictures in a row
        const string Mpeg2 = "-f lavfi -i testsrc=size=720x480:rate=30000/1001 -frames:v 24 -pix_fmt yuv420p -c:v mpeg2video " +
            "-b:v 6M -maxrate 9M -bufsize 1835008 -flags +ilme+ildct+cgop -sc_threshold 1000000000 -aspect 16:9 -f mpeg2video";

        internal static string Make(string dir, string name, string args)
        {
            string path = Path.Combine(dir, name);
            var p = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y " + args + " \"" + path + "\"") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            return path;
        }

        static ASBD NewProject(out string dir)
        {
            dir = TestProject.NewDir();
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            return asbd;
        }

        static ASBD_Error Import(ASBD asbd, string path, ref long id)
        {
            return asbd.ASBD_Project_ImportMedia(0, path, ref id, null);
        }

        [Fact]
        public void ImportingAVideoGivesTheAssetItsSizeFrameRateAndDuration()
        {
            var asbd = NewProject(out string dir);
            long id = 0;
            Assert.Equal(ASBD_Error.Success, Import(asbd, Make(dir, "v.m2v", Mpeg2 + " -g 12 -bf 2"), ref id));

            var video = (QuareTor.Objects.Asset.VideoAsset)asbd.ProjectManger.GetAsset(id, ObjectType.Video);
            Assert.Equal(720, video.HorizontalSize);
            Assert.Equal(480, video.VerticalSize);
            Assert.Equal(QuareTor.Objects.Asset.VideoFrameRate.Rate_29_97, video.FrameRateCode);
            // 24 frames (72072 at 90 kHz), as the 29.97 time code counts them
            Assert.Equal(24UL * 3000, video.Duration);
            Assert.Equal(24L, video.NumOfFrames);
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // An AVC stream whose VUI gives the chroma sample location (as x264's chromaloc writes it)
        // is read to its end, the VUI's timing fields after the location included; the BD checks
        // then refuse the location, and the import answers at once.
        [Fact]
        public void ImportingAnAvcVideoWithAChromaLocationEndsWithTheBdChecksRefusal()
        {
            var asbd = NewProject(out string dir);
            string path = Make(dir, "v.264", "-f lavfi -i testsrc=size=1920x1080:rate=24000/1001 " +
                "-frames:v 24 -pix_fmt yuv420p -c:v libx264 -g 24 -x264-params chromaloc=1 -f h264");
            long id = 0;
            var import = System.Threading.Tasks.Task.Run(() => asbd.ASBD_Project_ImportVideo(0, path, VideoType.Movie, ref id, null));
            Assert.True(import.Wait(System.TimeSpan.FromSeconds(60)), "the import has not ended");
            Assert.Equal(ASBD_Error.Error, import.Result);
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // BdMUIFileAnalyze walks the GOPs of the unit table: more than two B pictures in a row, a
        // first GOP longer than 480i allows (30 frames), or a movie of two sequences each closed
        // by a sequence end code (a movie may hold one), is refused.
        [Fact]
        public void TheMpeg2GopRulesRefuseThreeBPicturesInARowAnOverlongGopAndTwoSequenceEnds()
        {
            var asbd = NewProject(out string dir);
            long id = 0;
            Assert.Equal(ASBD_Error.Error, Import(asbd, Make(dir, "b3.m2v", Mpeg2 + " -g 12 -bf 3"), ref id));
            Assert.Equal(ASBD_Error.Error, Import(asbd, Make(dir, "long.m2v", Mpeg2.Replace("-frames:v 24", "-frames:v 40") + " -g 40 -bf 2"), ref id));
            byte[] sequence = File.ReadAllBytes(Make(dir, "one.m2v", Mpeg2 + " -g 12 -bf 2")).Concat(new byte[] { 0, 0, 1, 0xB7 }).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "two.m2v"), sequence.Concat(sequence).ToArray());
            Assert.Equal(ASBD_Error.Error, Import(asbd, Path.Combine(dir, "two.m2v"), ref id));
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // Every GOP is held to the field limit, not only the first: a 12-frame GOP followed by a
        // 42-frame one is refused.
        [Fact]
        public void TheMpeg2GopRulesRefuseAnOverlongLaterGop()
        {
            var asbd = NewProject(out string dir);
            long id = 0;
            Assert.Equal(ASBD_Error.Error, Import(asbd, Make(dir, "late.m2v", Mpeg2.Replace("-frames:v 24", "-frames:v 54") + " -g 42 -bf 2 -force_key_frames expr:eq(n,12)"), ref id));
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // A clip's out point inside a GOP moves back to that GOP's head: the mux request's partial
        // video stream ends there (an END unit), and the audio streams are listed with it, also
        // after the project is saved and opened again.
        [Fact]
        public void AClipOutPointInsideAGopEndsTheMuxRequestsVideoAtThatGopsHead()
        {
            var asbd = NewProject(out string dir);
            long video = 0, wav = 0, ac3 = 0, clip = 0;
            // GOPs of 12 frames: I and 11 P pictures
            Assert.Equal(ASBD_Error.Success, Import(asbd, Make(dir, "v.m2v", Mpeg2 + " -g 12 -bf 0"), ref video));
            Assert.Equal(ASBD_Error.Success, Import(asbd, Make(dir, "a.wav", "-f lavfi -i sine=r=48000 -t 0.8 -ac 2 -c:a pcm_s16le"), ref wav));
            Assert.Equal(ASBD_Error.Success, Import(asbd, Make(dir, "a.ac3", "-f lavfi -i sine=r=48000 -t 0.8 -ac 2 -c:a ac3 -b:a 192k"), ref ac3));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clip));
            foreach (long asset in new[] { video, wav, ac3 })
                Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, asset));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_SetAssetESTime(clip, video, 0, false, "00:00:00:00", "00:00:00:14"));

            long titleId = 0, titleMO = 0, fp = 0, tm = 0, mo = 0, playList = 0, playItem = 0, mark = 0, chapter = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMO));
            asbd.ASBD_Project_GetFirstPlayback(ref fp);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(fp, ref mo));
            asbd.ASBD_Project_GetTopMenu(ref tm);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Title_NewMovieObject(tm, ref mo));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playList, ref playItem, ref mark));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItem, clip));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewPlayPL(titleMO, playList));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddMark(playList, playItem, VideoFrameRate.Rate_29_97, "00:00:00:00", ref chapter));
            // the request is made from the project saved and opened again
            string project = Path.Combine(dir, "Disc");
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(project));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Close());
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Open(project));

            string volume = Path.Combine(dir, "Volume");
            // nothing is muxed: the mux engine is a stand-in
            Assert.Equal(ASBD_Error.Error, new MuxProcess(asbd).WriteVolume(volume, true, null));
            asbd.ASBD_Quit();

            XDocument clips = XDocument.Load(Path.Combine(volume, "MUX", "Disc", "CLIPDescriptor.xml"));
            var ves = clips.Descendants("VES_InputFilename").Select(e => e.Value.Replace('\\', '/')).ToList();
            Assert.Equal(3, ves.Count);
            Assert.All(ves, f => Assert.True(File.Exists(f), f));
            Assert.StartsWith("v.m2v-", Path.GetFileName(ves[0]));
            Assert.Equal(new[] { "a.wav.ves", "a.ac3.ves" }, ves.Skip(1).Select(Path.GetFileName));
            long start = long.Parse(clips.Descendants("presentation_start_time").Single().Value);
            long end = long.Parse(clips.Descendants("presentation_end_time").Single().Value);
            Assert.Equal(12 * 3003, end - start);
            Directory.Delete(dir, true);
        }

        // A clip's in point inside the first GOP of a stream whose unit table starts at PTS 0 (a
        // .ves made with start PTS 0 and reused by the import) moves back to that GOP's first
        // picture, the one at PTS 0, not to the picture after it.
        [Fact]
        public void AClipInPointInsideAGopStartingAtPtsZeroMovesToThatGopsFirstPicture()
        {
            var asbd = NewProject(out string dir);
            string path = Make(dir, "v.m2v", Mpeg2 + " -g 12 -bf 0");
            var ves = new MUI.MUIVESItem(path + ".ves", 0);
            ves.AddItem(new MUI.MUIESItem("v.m2v", MUI.MUIESType.MPEG2));
            var done = new System.Threading.ManualResetEvent(false);
            Assert.Equal(MUI.MUIStatusCode.S_SUCCESS, new MUI.MUICtrl().Start(ves, m =>
            {
                if (m.MsgType != MUI.MUIMessageType.STATUS || m.StatusNum == MUI.MUIStatusCode.S_DONE) done.Set();
                return 0;
            }));
            Assert.True(done.WaitOne(60000));
            long video = 0, clip = 0;
            Assert.Equal(ASBD_Error.Success, Import(asbd, path, ref video));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clip));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, video));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_SetAssetESTime(clip, video, 0, false, "00:00:00:05", "00:00:00:14"));
            var clipInfo = (QuareTor.Objects.BD.ClipInfo)asbd.ProjectManger.GetClipInfo(clip);
            Assert.Equal(0UL, clipInfo.GetClipStreamInfo(QuareTor.Objects.BD.ClipStreamType.Video, 0).TimeInf.Offset);
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }

        // EventMng.ReplaceAssetFile gives an AVC video (read with the progress dialog, as the import
        // reads it) and an AC-3 audio of a clip, a WAV audio that no clip uses, and a still image,
        // the new file; the saved project names each new file with its properties, and the WAV
        // keeps its language. A missing file answers FileNotFound at once.
        [Fact]
        public void ReplacingAnAssetsFileGivesTheAssetTheNewFilesProperties()
        {
            var asbd = NewProject(out string dir);
            const string Avc = "-f lavfi -i testsrc=size=1920x1080:rate=24000/1001 -pix_fmt yuv420p -c:v libx264 -g 24 -f h264 -t ";
            const string Ac3 = "-f lavfi -i sine=r=48000 -t 0.5 -ac 2 -c:a ac3 -b:a ";
            const string Wav = "-f lavfi -i sine=r=48000 -ac 2 -c:a pcm_s16le -t ";
            long video = 0, audio = 0, wav = 0, still = 0, clip = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, Make(dir, "v1.264", Avc + "1"), VideoType.Movie, ref video, null));
            Assert.Equal(ASBD_Error.Success, Import(asbd, Make(dir, "a1.ac3", Ac3 + "192k"), ref audio));
            Assert.Equal(ASBD_Error.Success, Import(asbd, Make(dir, "w1.wav", Wav + "0.5"), ref wav));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_SetLanguageCode(wav, "jpn"));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clip));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, video));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, audio));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_AddAsset(0, TestProject.WritePalettePng(Path.Combine(dir, "p1.png"), 64, 20, System.Drawing.Color.Red), ref still));
            string[] files = { Make(dir, "v2.264", Avc + "2") + ".ves", Make(dir, "a2.ac3", Ac3 + "384k") + ".ves",
                Make(dir, "w2.wav", Wav + "1") + ".ves", TestProject.WritePalettePng(Path.Combine(dir, "p2.png"), 128, 40, System.Drawing.Color.Blue) };
            long[] ids = { video, audio, wav, still };
            Assert.Equal(QuareTor.Common.Error.AuthAppResultCode.FileNotFound,
                asbd.EventManger.ReplaceAssetFile(video, Path.Combine(dir, "none.ves"), AuthAppUIType.UI_TYPE_TREE_DATA).Code);
            for (int i = 0; i < 4; i++)
            {
                if (i < 3)
                    Assert.True(new MUIControl().CreateMUI(files[i].Replace(".ves", ""), null).IsResultSuccess);
                Assert.True(asbd.EventManger.ReplaceAssetFile(ids[i], files[i], AuthAppUIType.UI_TYPE_TREE_DATA).IsResultSuccess, files[i]);
            }
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(Path.Combine(dir, "Disc")));
            asbd.ASBD_Quit();

            XElement saved = XElement.Load(Path.Combine(dir, "Disc"));
            XElement v = saved.Descendants("Video").Single(), p = saved.Descendants("StillImage").Single();
            XElement[] a = saved.Descendants("Audio").ToArray();
            Assert.Equal(files, new[] { v, a[0], a[1], p }.Select(e => (string)e.Element("FilePath")));
            Assert.Equal("48", (string)v.Element("NumOfFrames"));
            Assert.Equal("384000", (string)a[0].Element("BitRate"));
            Assert.Equal("jpn", (string)a[1].Element("LanguageCode"));
            Assert.Equal("128", (string)p.Element("ImageWidth"));
            Assert.Equal(new FileInfo(files[3]).Length, (long)p.Element("FileSize"));
            Directory.Delete(dir, true);
        }

        // A browsable slide show's marks sit on its pictures: a first chapter lengthened from one
        // picture to ten through EventMng moves the later pictures (the stream analyser's time
        // shift), and the saved marks with them.
        [Fact]
        public void ChangingAChapterDurationMovesTheSlideShowsLaterMarks()
        {
            var asbd = NewProject(out string dir);
            // eight stills at 23.976, each its own sequence: a sequence end before each next header
            string path = Make(dir, "s.m2v", "-f lavfi -i testsrc=size=1920x1080:rate=24000/1001 -frames:v 8 -pix_fmt yuv420p " +
                "-c:v mpeg2video -g 1 -b:v 8M -maxrate 9M -bufsize 1835008 -f mpeg2video");
            string es = System.BitConverter.ToString(File.ReadAllBytes(path));
            File.WriteAllBytes(path, (es.Substring(0, 11) + es.Substring(11).Replace("00-00-01-B3", "00-00-01-B7-00-00-01-B3") + "-00-00-01-B7")
                .Split('-').Select(b => System.Convert.ToByte(b, 16)).ToArray());
            long video = 0, clip = 0, playList = 0, playItem = 0, mark = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, path, VideoType.BrowsableSlideShow, ref video, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.BrowsableSlideshow, ref clip));
            // ASBD_Clip_AddAsset takes no video into a slide-show clip; the clip view adds it through EventMng
            Assert.True(asbd.EventManger.AddAssetToClip(clip, ObjectType.Video, video, 0, QuareTor.Objects.BD.ClipStreamType.Video, AuthAppUIType.UI_TYPE_CLIP).IsResultSuccess);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playList, ref playItem, ref mark));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItem, clip));

            // ten pictures of the time code's 3750 (90 kHz)
            var first = (QuareTor.Common.Interface.IAssetObject)asbd.ProjectManger.GetPLMark(mark);
            Assert.True(asbd.EventManger.ChangeChapterDuration(first, 0, 0, video, 37500, AuthAppUIType.UI_TYPE_STREAM).IsResultSuccess);
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(Path.Combine(dir, "Disc")));
            asbd.ASBD_Quit();

            // 45 kHz: the first mark stays, the other seven follow from picture 10 on
            var marks = XElement.Load(Path.Combine(dir, "Disc")).Descendants("mark_time_stamp").Select(e => (long)e);
            Assert.Equal(new long[] { 0 }.Concat(Enumerable.Range(10, 7).Select(k => k * 1875L)), marks);
            Directory.Delete(dir, true);
        }
    }
}
