using System;
using System.Drawing;
using System.IO;
using QuareTor.Common;
using QuareTor.Library.ASBD_API;
using QuareTor.Library.BD;
using QuareTor.Objects.BD;
using Xunit;

namespace QuareTor.Tests
{
    // A video imported through ASBD, then the thumbnail of a play list mark inside it, as the
    // scenario view asks ClipStreamLib for it: AVC through the AVC decoder (stubs/AVCDecode), MPEG-2
    // through 011's Mpeg2Decoder (stubs/Mpeg2DecoderEx), both handing on to ffmpeg.
    public class ThumbnailTests
    {
        // each frame's red is 20 times its number
        const string Frames = "-vf geq=r=N*20:g=128:b=64 -pix_fmt yuv420p ";
        const string Mpeg2 = "-c:v mpeg2video -b:v 6M -maxrate 9M -bufsize 1835008 -sc_threshold 1000000000 " +
            "-aspect 16:9 -g 12 -bf 2 -f mpeg2video -flags +ilme+ildct";

        [Theory]
        [InlineData("v.264", "-f lavfi -i color=s=1280x720:rate=24000/1001 -frames:v 12 " + Frames +
            "-c:v libx264 -profile:v high -level 4.1 -bf 2 -g 12 -f h264", VideoFrameRate.Rate_23_97, 1280, 720, 4, 6)]
        // a closed GOP: the mark lands on frame 6, a P picture
        [InlineData("v.m2v", "-f lavfi -i color=s=720x480:rate=30000/1001 -frames:v 12 " + Frames + Mpeg2 + "+cgop",
            VideoFrameRate.Rate_29_97, 720, 480, 4, 6)]
        // an open second GOP: the mark lands on its I picture, frame 12, which comes before its B
        // pictures 10 and 11 in decode order; the thumbnail is frame 10, the frame asked for
        [InlineData("v.m2v", "-f lavfi -i color=s=720x480:rate=30000/1001 -frames:v 13 " + Frames + Mpeg2,
            VideoFrameRate.Rate_29_97, 720, 480, 10, 10)]
        public void AMarkInsideAnImportedVideoGivesThatFramesThumbnail(string name, string ffmpeg, VideoFrameRate rate, int width, int height, int asked, int shown)
        {
            string dir = TestProject.NewDir();
            var asbd = new ASBD();
            TestProject.NewProject(asbd, Path.Combine(dir, "Disc"));
            long video = 0, clip = 0, playList = 0, playItem = 0, mark = 0, chapter = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(dir, name, ffmpeg), VideoType.Movie, ref video, null));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewClip(0, ApplicationTypes.MovieApplication, ref clip));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Clip_AddAsset(clip, video));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playList, ref playItem, ref mark));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddClip(playItem, clip));
            // the mark lands two frames later than asked
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_PlayList_AddMark(playList, playItem, rate, "00:00:00:" + asked.ToString("00"), ref chapter));

            var pm = asbd.ProjectManger;
            using (Bitmap thumbnail = ClipStreamLib.GetThumbnail((PlayList)pm.GetPlayList(playList), ObjectType.PlayListMarkData, 1, pm))
            {
                // a thumbnail halves the frame until it is narrower than 720
                Assert.Equal(width / 2, thumbnail.Width);
                Assert.Equal(height / 2, thumbnail.Height);
                Assert.InRange(thumbnail.GetPixel(thumbnail.Width / 2, thumbnail.Height / 2).R, shown * 20 - 8, shown * 20 + 8);
            }
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }
    }
}
