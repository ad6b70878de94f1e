using System.IO;
using System.Reflection;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.BdAnalyze;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using Xunit;

namespace QuareTor.Tests
{
    public class BdAnalyzeTests
    {
        // A RIFF WAVE file: 16-bit PCM, the given channels and rate, 0.1 s of silence.
        internal static string WriteWave(string dir, string name, ushort channels, uint rate)
        {
            string path = Path.Combine(dir, name);
            uint data = rate / 10 * channels * 2;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16u);
                w.Write((ushort)1); w.Write(channels); w.Write(rate); w.Write(rate * channels * 2u);
                w.Write((ushort)(channels * 2)); w.Write((ushort)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data")); w.Write(data);
                w.Write(new byte[data]);
            }
            return path;
        }

        // As DataEditorEngine's asset add: the project makes the asset from the file, then the
        // analyser GetBdAnalyzeClass picks for Sound_Wave checks it.
        [Fact]
        public void TheSoundWaveAnalyserAcceptsA48kHzStereoWaveAndRejects44kHz()
        {
            string dir = TestProject.NewDir();
            var info = new ProjectInfoAsset();
            info.ProjectName = "Disc";
            info.OutputPath = dir;
            var pm = new ProjectMng();
            pm.SetProjectStateUpdatableFlag(false);
            Assert.True(pm.NewProject(Path.Combine(dir, "disc.xml"), info).IsResultSuccess);

            object good = null, bad = null;
            Assert.True(pm.NewAsset(ObjectType.Sound, CodingType.Sound_Wave, false, WriteWave(dir, "a.wav", 2, 48000), ref good).IsResultSuccess);
            Assert.True(pm.NewAsset(ObjectType.Sound, CodingType.Sound_Wave, false, WriteWave(dir, "b.wav", 2, 44100), ref bad).IsResultSuccess);

            Assert.True(new BdSoundWaveAnalyze().BdAnalyze(good).IsResultSuccess);
            Assert.False(new BdSoundWaveAnalyze().BdAnalyze(bad).IsResultSuccess);
        }

        // A TrueType collection of two fonts that share one offset table, with a cmap (platform
        // 3, encoding 1, format 4) and a name table that names the font "Test": the project reads
        // the first font, and keeps the number of fonts that the font analyser checks.
        [Fact]
        public void AFontCollectionIsReadForItsFirstFontAndItsNumberOfFonts()
        {
            string dir = TestProject.NewDir();
            var pm = TestProject.New(Path.Combine(dir, "disc.xml"));
            string path = Path.Combine(dir, "two.ttc");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                System.Action<string> tag = t => w.Write(System.Text.Encoding.ASCII.GetBytes(t));
                System.Action<int> u16 = v => { w.Write((byte)(v >> 8)); w.Write((byte)v); };
                System.Action<int> u32 = v => { u16(v >> 16); u16(v & 0xFFFF); };
                tag("ttcf"); u32(0x10000); u32(2); u32(20); u32(20);
                u32(0x10000); u16(2); u16(32); u16(1); u16(0);
                tag("cmap"); u32(0); u32(64); u32(20);
                tag("name"); u32(0); u32(84); u32(26);
                u16(0); u16(1); u16(3); u16(1); u32(12); u16(4); u16(8); u16(0); u16(0);
                u16(0); u16(1); u16(18); u16(3); u16(1); u16(0x409); u16(1); u16(8); u16(0);
                w.Write(System.Text.Encoding.BigEndianUnicode.GetBytes("Test"));
            }
            object font = null;
            Assert.Equal(AuthAppResultCode.Success, pm.NewAsset(ObjectType.Font, CodingType.Font_OpenType, false, path, ref font).Code);
            Assert.Equal("Test", ((FontAsset)font).FontName);
            Assert.Equal(2, ((FontAsset)font).FontCount);
            pm.CloseProject();
            Directory.Delete(dir, true);
        }

        // A VC-1 1280x720 track as ReadFile leaves it: advanced profile, level 3, progressive,
        // 24 fps, aspect code 1, with display extension, frame rate and HRD parameters present.
        private static VideoVC1 Vc1At720()
        {
            var vc1 = new VideoVC1(1, "v", false, "v.vc1");
            vc1.PROFILE = Profile.Advanced;
            vc1.LEVEL = Level.L3;
            vc1.HorizontalSize = 1280;
            vc1.VerticalSize = 720;
            vc1.ASPECT_RATIO = 1;
            vc1.FRAMERATENR = 1;
            vc1.FRAMERATEDR = 1;
            foreach (string flag in new[] { "m_display_ext", "m_aspect_ratio_flag", "m_framerate_flag", "m_hrd_param_flag" })
                typeof(VideoVC1).GetField(flag, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vc1, true);
            return vc1;
        }

        // BdVC1Analyze: a 1280x720 track must give 1280x720 as its maximum coded size (stored as
        // 639 and 359); one coded at up to 1920x1080 is refused.
        [Fact]
        public void TheVc1AnalyserRefusesA720TrackWhoseMaximumCodedSizeIs1920x1080()
        {
            Assert.True(new BdVC1Analyze().BdAnalyze(Vc1At720()).IsResultSuccess);

            var bad = Vc1At720();
            bad.MAX_CODED_WIDTH = 959;
            bad.MAX_CODED_HEIGHT = 539;
            Assert.False(new BdVC1Analyze().BdAnalyze(bad).IsResultSuccess);
        }

        // BdMpeg4AVCForSecondaryAnalyze: a field-coded H.264 1920x1080i track at 29.97 (high
        // profile, level 4.1, 34 map units with 2 lines cropped, VUI with fixed-rate timing) is
        // interlaced content in an interlaced format, so it is accepted.
        [Fact]
        public void TheSecondaryAvcAnalyserAcceptsAnInterlacedTrackIn1080i()
        {
            var avc = new VideoMPEG4AVC(1, "v", false, "v.264");
            avc.HorizontalSize = 1920;
            avc.Level = MPEG4Level.Level_4_1;
            avc.FrameRateCode = VideoFrameRate.Rate_29_97;
            avc.VideoFormat = VideoFormatCode.Format_1080i;
            avc.VideoType = VideoType.VideoType_InterlaceField;
            foreach (object[] field in new[] {
                new object[] { "m_pic_height_in_map_units_minus1", (ushort)33 }, new object[] { "m_aspect_ratio_idc", (ushort)1 },
                new object[] { "m_frame_crop_bottom_offset", 2u }, new object[] { "m_chroma_format_idc", (byte)1 },
                new object[] { "m_vui_parameters_present_flag", true }, new object[] { "m_timing_info_present_flag", true },
                new object[] { "m_fixed_frame_rate_flag", true } })
                typeof(VideoMPEG4AVC).GetField((string)field[0], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(avc, field[1]);

            var result = new BdMpeg4AVCForSecondaryAnalyze().BdAnalyze(avc);
            Assert.True(result.IsResultSuccess, result.Message);
        }
    }
}
