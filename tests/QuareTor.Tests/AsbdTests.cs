using System.IO;
using QuareTor.Library.ASBD_API;
using Xunit;

namespace QuareTor.Tests
{
    public class AsbdTests
    {
        [Fact]
        public void TheAutomationApiAuthorsATitleWithAPlayListAndOpensItAgain()
        {
            string dir = TestProject.NewDir();
            string path = Path.Combine(dir, "Disc");
            var asbd = new ASBD();
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NewProject(path, "Disc", "00000001", "00000000000000000000000000000001"));
            long titleId = 0, titleMOId = 0, playListId = 0, playItemId = 0, markId = 0;
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewTitle(ref titleId, ref titleMOId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_NaviCmd_NewPlayPL(titleMOId, playListId));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Save(path));
            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Close());

            Assert.Equal(ASBD_Error.Success, asbd.ASBD_Project_Open(path));
            Assert.NotNull(asbd.ProjectManger.GetPlayList(playListId));
            var mo = (QuareTor.Objects.BD.MovieObject)asbd.ProjectManger.GetMovieObject(titleMOId);
            Assert.Equal(1, mo.NaviCmdList.Number_of_NaviCmd);
            asbd.ASBD_Project_Close();
            asbd.ASBD_Quit();
            Directory.Delete(dir, true);
        }
    }
}
