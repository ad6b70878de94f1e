using System;
using System.Collections;
using System.IO;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Library.ASBD_API;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using Xunit;

namespace QuareTor.Tests
{
    // Editing jobs as the automation host runs them: through ASBD and the EventMng it creates, on
    // a new project that is saved, closed and opened again before the result is read.
    public class EditingTests : IDisposable
    {
        private readonly string m_dir = TestProject.NewDir();
        private readonly ASBD m_asbd = new ASBD();

        public EditingTests()
        {
            TestProject.NewProject(m_asbd, Path.Combine(m_dir, "Disc"));
        }

        public void Dispose()
        {
            m_asbd.ASBD_Project_Close();
            m_asbd.ASBD_Quit();
            Directory.Delete(m_dir, true);
        }

        private QuareTor.Client.ProjectManager.ProjectMng SaveAndOpen()
        {
            string path = Path.Combine(m_dir, "Disc");
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_Save(path));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_Close());
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_Open(path));
            return m_asbd.ProjectManger;
        }

        [Fact]
        public void TitlesMovieObjectsAndPGAssetsAreRenamed()
        {
            long titleId = 0, moId = 0, pgId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewTitle(ref titleId, ref moId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewPGAsset(0, 1920, 1080, QuareTor.Library.ASBD_API.VideoFrameRate.Rate_23_97, "eng", ref pgId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_RenameObject(titleId, "Feature"));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_RenameObject(moId, "Feature MO"));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_RenameObject(pgId, "Subtitles"));

            var pm = SaveAndOpen();
            Assert.Equal("Feature", ((Title)pm.GetTitle(titleId)).Name);
            Assert.Equal("Feature MO", ((MovieObject)pm.GetMovieObject(moId)).Name);
            Assert.Equal("Subtitles", ((IAssetObject)pm.GetAsset(pgId, ObjectType.PG)).Name);
        }

        // An edit made while the screens' notices are suspended, as an automatic assignment does,
        // is taken also when there is no undo history yet.
        [Fact]
        public void AFolderIsAddedWhileNoticesAreSuspendedOnAnEmptyHistory()
        {
            var evt = m_asbd.EventManger;
            evt.ClearEvent();
            Assert.True(evt.SuspendBCEvent());
            evt.BeginEventSequence();
            long folderId = 0;
            Assert.True(evt.AddFolder(0, "Extras", AuthAppUIType.UI_TYPE_TREE_DATA, ref folderId).IsResultSuccess);
            evt.EndEventSequence();
            evt.ResumeBCEvent();

            Assert.Equal("Extras", ((Folder)m_asbd.ProjectManger.GetFolder(folderId)).Name);
        }

        // A compare and the command after it share one line; a label set on either goes on the
        // compare, and a GoTo to the label jumps there.
        [Fact]
        public void ALabelAfterACompareAndCommandPairMarksTheStartOfItsLine()
        {
            long titleId = 0, moId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewTitle(ref titleId, ref moId));
            m_asbd.ASBD_NaviCmd_SetNextCmdCompareGPRegister(NaviCmdCompareType.EQ, 1, 5);
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_NaviCmd_NewNop(moId));
            m_asbd.ASBD_NaviCmd_SetNextCmdLabel("Second");
            m_asbd.ASBD_NaviCmd_SetNextCmdCompareGPRegister(NaviCmdCompareType.NE, 2, 7);
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_NaviCmd_NewNop(moId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_NaviCmd_SetCmdLabelName(moId, 1, "First"));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_NaviCmd_NewGoToLabel(moId, "Second"));

            var cmds = ((MovieObject)SaveAndOpen().GetMovieObject(moId)).NaviCmdList;
            LabelInf first = null, second = null;
            Assert.True(cmds.GetLabelInf("First", ref first).IsResultSuccess);
            Assert.True(cmds.GetLabelInf("Second", ref second).IsResultSuccess);
            Assert.Equal(0, first.CommandId);
            Assert.Equal(2, second.CommandId);
            NaviCmdUIInf goTo = new NaviCmdUIInf();
            Assert.True(cmds.GetNaviCmdUIInf(4, ref goTo).IsResultSuccess);
            Assert.Equal(NaviCmdType.GoTo, goTo.type);
            Assert.Equal(2u, goTo.operand1.Val);
        }

        // A SetNVTimer's immediate object ID is 16 bits wide, and the navigation command editor's
        // value is read back whole after save and open.
        [Fact]
        public void ASetNVTimerObjectIdAboveTwelveBitsIsReadBackWhole()
        {
            long titleId = 0, moId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewTitle(ref titleId, ref moId));
            var cmds = (NaviCmdList)m_asbd.ProjectManger.GetNaviCmdListByParentInfo(moId, ObjectType.MovieObject);
            Assert.True(cmds.InsertNaviCmd(-1, NaviCmdType.SetNVTimer, new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 0x1234), new NaviCmdOperand(NaviCmdOperandType.ImmediateValue, 60)).IsResultSuccess);
            Assert.True(m_asbd.EventManger.UpdateNaviCmdList(cmds, AuthAppUIType.UI_TYPE_NAVICOMMAND).IsResultSuccess);

            var timer = new NaviCmdUIInf();
            Assert.True(((MovieObject)SaveAndOpen().GetMovieObject(moId)).NaviCmdList.GetNaviCmdUIInf(0, ref timer).IsResultSuccess);
            Assert.Equal(NaviCmdType.SetNVTimer, timer.type);
            Assert.Equal(0x1234u, timer.operand1.Val);
        }

        // A sound has no clip stream: the clip refuses it. The clip itself is renamed through
        // IAssetObject, and a play item gets a new clip of its own.
        [Fact]
        public void AClipRefusesASoundIsRenamedAndAPlayItemGetsANewClip()
        {
            long clipId = 0, soundId = 0, playListId = 0, playItemId = 0, markId = 0, itemClipId = -1;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewClip(0, QuareTor.Library.ASBD_API.ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_AddAsset(0, BdAnalyzeTests.WriteWave(m_dir, "beep.wav", 2, 48000), ref soundId));
            Assert.Equal(ASBD_Error.Error, m_asbd.ASBD_Clip_AddAsset(clipId, soundId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_RenameObject(clipId, "Main clip"));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            var playItem = (IAssetObject)m_asbd.ProjectManger.GetPlayItem(playItemId);
            Assert.True(m_asbd.EventManger.AddClipInfo(playItem, AuthAppUIType.UI_TYPE_STREAM, ref itemClipId).IsResultSuccess);

            var pm = SaveAndOpen();
            Assert.Equal("Main clip", ((ClipInfo)pm.GetClipInfo(clipId)).Name);
            Assert.Equal(0, ((ClipInfo)pm.GetClipInfo(clipId)).GetStreamNum(ClipStreamType.PrimaryAudio));
            Assert.Equal(itemClipId, ((PlayItem)pm.GetPlayItem(playItemId)).ClipInfoID);
            Assert.True(((ClipInfo)pm.GetClipInfo(itemClipId)).IsUsed);
        }

        // A wave file as recorders write it, with LIST and JUNK chunks between fmt and data, the
        // JUNK of odd size and so followed by a pad byte: the added sound holds the data chunk's
        // size and the position of its samples.
        [Fact]
        public void ASoundWithTwoChunksBeforeItsDataGetsItsDataSize()
        {
            string path = Path.Combine(m_dir, "tagged.wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF")); w.Write(36u + 12 + 16 + 19200);
                w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt ")); w.Write(16u);
                w.Write((ushort)1); w.Write((ushort)2); w.Write(48000u); w.Write(192000u); w.Write((ushort)4); w.Write((ushort)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("LIST")); w.Write(4u); w.Write(System.Text.Encoding.ASCII.GetBytes("INFO"));
                w.Write(System.Text.Encoding.ASCII.GetBytes("JUNK")); w.Write(7u); w.Write(new byte[7 + 1]);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data")); w.Write(19200u); w.Write(new byte[19200]);
            }
            long soundId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_AddAsset(0, path, ref soundId));

            var sound = (SoundAsset)m_asbd.ProjectManger.GetAsset(soundId, ObjectType.Sound);
            Assert.Equal(19200u, sound.DataSize);
            Assert.Equal(72u, sound.DataOffset);
        }

        // A play item's own new clip takes a video in the stream window, and its application type
        // stays unset, not a movie: a chapter on that play item is refused and none is saved.
        [Fact]
        public void AChapterIsRefusedOnAPlayItemWhoseClipIsNotAMovieApplication()
        {
            long videoId = 0, playListId = 0, playItemId = 0, markId = 0, clipId = -1, chapterId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(m_dir, "v.264", "-f lavfi -i testsrc=size=1920x1080:rate=24000/1001 -t 2 -pix_fmt yuv420p -c:v libx264 -g 24 -f h264"), QuareTor.Library.ASBD_API.VideoType.Movie, ref videoId, null));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            var em = m_asbd.EventManger;
            Assert.True(em.AddClipInfo((IAssetObject)m_asbd.ProjectManger.GetPlayItem(playItemId), AuthAppUIType.UI_TYPE_STREAM, ref clipId).IsResultSuccess);
            Assert.True(em.AddAssetToClip(clipId, ObjectType.Video, videoId, 0, ClipStreamType.Video, AuthAppUIType.UI_TYPE_STREAM).IsResultSuccess);
            Assert.NotEqual(ClipInfo.ApplicationTypes.MovieApplication, ((ClipInfo)m_asbd.ProjectManger.GetClipInfo(clipId)).ApplicationType);

            Assert.Equal(ASBD_Error.Error, m_asbd.ASBD_PlayList_AddMark(playListId, playItemId, QuareTor.Library.ASBD_API.VideoFrameRate.Rate_23_97, "00:00:01:00", ref chapterId));
            Assert.Equal(1, ((PlayList)SaveAndOpen().GetPlayList(playListId)).Number_of_PlayList_marks);
        }

        // A virtual primary video (as the data editor makes one, its format and times set by
        // hand) gets a movie clip holding it.
        [Fact]
        public void APrimaryVideoGetsAMovieClipAutomatically()
        {
            var pm = m_asbd.ProjectManger;
            object video = null;
            Assert.True(pm.NewAsset(ObjectType.Video, CodingType.Video_MPEG2, true, null, ref video).IsResultSuccess);
            var asset = (VideoAsset)video;
            asset.VideoType = QuareTor.Objects.Asset.VideoType.VideoType_Movie;
            asset.VideoFormat = VideoFormatCode.Format_1080p;
            asset.FrameRateCode = QuareTor.Objects.Asset.VideoFrameRate.Rate_23_97;
            var end = new QuareTor.Library.TimeCode();
            end.Seconds = 10;
            asset.DataEndTime = end;
            long videoId = 0, clipId = -1;
            Assert.True(pm.AddAsset(video, ref videoId).IsResultSuccess);
            pm.CommitChanges();
            var result = m_asbd.EventManger.AddClipAutomatically(AuthAppUIType.UI_TYPE_STREAM, 0, asset, ref clipId);
            Assert.True(result.IsResultSuccess, result.Code.ToString());

            var clip = (ClipInfo)SaveAndOpen().GetClipInfo(clipId);
            Assert.Equal(ClipInfo.ApplicationTypes.MovieApplication, clip.ApplicationType);
            Assert.Equal(videoId, ((IAssetObject)((ClipStreamInfo)clip.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video)[0]).StreamAsset).ID);
        }

        // The scenario window removes a title: the title goes with its movie object, the other
        // title stays.
        [Fact]
        public void ARemovedTitleTakesItsMovieObjectWithIt()
        {
            long titleId = 0, moId = 0, otherId = 0, otherMoId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewTitle(ref titleId, ref moId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewTitle(ref otherId, ref otherMoId));
            var removed = m_asbd.EventManger.RemoveObject((IAssetObject)m_asbd.ProjectManger.GetTitle(titleId), AuthAppUIType.UI_TYPE_SCENARIO);
            Assert.True(removed.IsResultSuccess, removed.Code.ToString());

            var pm = SaveAndOpen();
            Assert.Null(pm.GetTitle(titleId));
            Assert.Null(pm.GetMovieObject(moId));
            Assert.Equal(otherMoId, ((Title)pm.GetTitle(otherId)).MO.ID);
        }

        // Copy and paste, as the stream window (a clip, a play list named by an ObjectInfo, a play
        // item) and the window that pastes titles and movie objects do it: each paste adds a copy
        // with new IDs under the target (a folder, the other play list, the title folder), and the
        // saved project holds each ID once, every parent naming an object; a clip pasted onto a
        // play item is the clip itself, used there.
        [Fact]
        public void CopiedClipsPlayListsAndTitlesArePastedAsNewObjects()
        {
            var em = m_asbd.EventManger;
            var pm = m_asbd.ProjectManger;
            long clipId = 0, titleId = 0, moId = 0, playListId = 0, playItemId = 0, markId = 0, otherListId = 0, otherItemId = 0, loneId = 0, folderId = 0;
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewClip(0, QuareTor.Library.ASBD_API.ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewTitle(ref titleId, ref moId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Title_NewMovieObject(-1, ref loneId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewPlayList(0, ref playListId, ref playItemId, ref markId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewPlayList(0, ref otherListId, ref otherItemId, ref markId));
            Assert.True(em.AddFolder(-2, AuthAppUIType.UI_TYPE_STREAM, ref folderId).IsResultSuccess);
            var folder = (IAssetObject)pm.GetFolder(folderId);
            var titles = new Folder(-3, "Titles");
            Paste(pm.GetClipInfo(clipId), AuthAppUIType.UI_TYPE_STREAM, folder, AuthAppUIType.UI_TYPE_STREAM);
            Paste(new ObjectInfo(ObjectType.PlayList, playListId), AuthAppUIType.UI_TYPE_STREAM, folder, AuthAppUIType.UI_TYPE_STREAM);
            Paste(pm.GetPlayItem(playItemId), AuthAppUIType.UI_TYPE_STREAM, (IAssetObject)pm.GetPlayList(otherListId), AuthAppUIType.UI_TYPE_STREAM);
            Paste(pm.GetClipInfo(clipId), AuthAppUIType.UI_TYPE_STREAM, (IAssetObject)pm.GetPlayItem(otherItemId), AuthAppUIType.UI_TYPE_STREAM);
            Paste(pm.GetTitle(titleId), AuthAppUIType.UI_TYPE_SCENARIO, titles, AuthAppUIType.UI_TYPE_IG);
            Paste(pm.GetMovieObject(loneId), AuthAppUIType.UI_TYPE_SCENARIO, titles, AuthAppUIType.UI_TYPE_IG);

            pm = SaveAndOpen();
            Assert.Equal(2, pm.GetAllClipInfo().Count);
            Assert.Equal(3, pm.GetNumberOfPlayLists());
            Assert.Equal(4, pm.GetNumberOfPlayItems());
            Assert.Equal(2, pm.GetNumberOfTitles());
            Assert.Equal(4, pm.GetNumberOfMovieObjects());
            foreach (ClipInfo clip in pm.GetAllClipInfo())
                Assert.Equal(clip.ID == clipId ? 0 : folderId, clip.ParentFolderID);
            Assert.Equal(1, pm.GetNumberOfPlayItems(playListId));
            var otherList = (PlayList)pm.GetPlayList(otherListId);
            Assert.Equal(2, otherList.Number_of_PlayItems);
            Assert.NotEqual(playItemId, otherList.GetPlayItemByIdx(1).ID);
            Assert.Equal(otherListId, otherList.GetPlayItemByIdx(1).ParentObjectID);
            Assert.Equal(clipId, otherList.GetPlayItemByIdx(0).ClipInfoID);

            var xml = System.Xml.Linq.XDocument.Load(Path.Combine(m_dir, "Disc"));
            var ids = new System.Collections.Generic.HashSet<string>();
            foreach (var e in xml.Descendants())
                if (e.Attribute("ID") != null)
                    Assert.True(ids.Add(e.Attribute("ID").Value), e.Name + " " + e.Attribute("ID").Value + " saved twice");
            foreach (var e in xml.Descendants())
                if (e.Name == "ParentObjectID" || e.Name == "ParentFolderID")
                    Assert.True(ids.Contains(e.Value) || long.Parse(e.Value) < 0, e.Parent.Name + " " + e.Parent.Attribute("ID") + ": parent " + e.Value);
            int inFolder = 0;
            foreach (var e in xml.Descendants("PlayList"))
                if (e.Element("ParentFolderID").Value == folderId.ToString())
                    inFolder++;
            Assert.Equal(1, inFolder);
        }

        // A video and a PG, both added to a new clip: the list of the two, to be removed.
        private ArrayList VideoAndPGInAClip(ref long videoId, ref long pgId, ref long clipId)
        {
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_ImportVideo(0, MuiImportTests.Make(m_dir, "v.264", "-f lavfi -i testsrc=size=1920x1080:rate=24000/1001 -t 1 -pix_fmt yuv420p -c:v libx264 -g 24 -f h264"), QuareTor.Library.ASBD_API.VideoType.Movie, ref videoId, null));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewPGAsset(0, 1920, 1080, QuareTor.Library.ASBD_API.VideoFrameRate.Rate_23_97, "eng", ref pgId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Project_NewClip(0, QuareTor.Library.ASBD_API.ApplicationTypes.MovieApplication, ref clipId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Clip_AddAsset(clipId, videoId));
            Assert.Equal(ASBD_Error.Success, m_asbd.ASBD_Clip_AddAsset(clipId, pgId));
            var pm = m_asbd.ProjectManger;
            return new ArrayList { pm.GetAsset(videoId, ObjectType.Video), pm.GetAsset(pgId, ObjectType.PG) };
        }

        // The data window removes a video and a PG that a clip holds: the delete-referenced-object
        // dialog lists the clip for each, its OK button is clicked, and both go, out of the clip too.
        [Fact]
        public void RemovedVideoAndPGAreTakenOutOfTheClipThatHeldThem()
        {
            long videoId = 0, pgId = 0, clipId = 0;
            var removing = VideoAndPGInAClip(ref videoId, ref pgId, ref clipId);
            var pm = m_asbd.ProjectManger;
            QuareTor.Common.Error.AuthAppResult removed;
            using (new System.Threading.Timer(_ => TestProject.PressOk("Delete Referenced Object Dialog"), null, 300, 300))
                removed = m_asbd.EventManger.RemoveObject(removing, null, AuthAppUIType.UI_TYPE_TREE_DATA);
            Assert.True(removed.IsResultSuccess, removed.Code.ToString());

            pm = SaveAndOpen();
            Assert.Null(pm.GetAsset(videoId, ObjectType.Video));
            Assert.Null(pm.GetAsset(pgId, ObjectType.PG));
            var clip = (ClipInfo)pm.GetClipInfo(clipId);
            Assert.Equal(0, clip.GetStreamNum(ClipStreamType.Video) + clip.GetStreamNum(ClipStreamType.PG));
        }

        // The same removal, with OK clicked in the dialog for the first object and the dialog for
        // the second shut with its close box: the second object stays.
        [Fact]
        public void ClosingTheDeleteReferencedObjectDialogKeepsItsObjectAfterAnEarlierOk()
        {
            long videoId = 0, pgId = 0, clipId = 0;
            var removing = VideoAndPGInAClip(ref videoId, ref pgId, ref clipId);
            var pm = m_asbd.ProjectManger;
            var answered = new ArrayList();
            QuareTor.Common.Error.AuthAppResult removed;
            using (new System.Threading.Timer(_ => OkThenCloseBox(answered), null, 300, 300))
                removed = m_asbd.EventManger.RemoveObject(removing, null, AuthAppUIType.UI_TYPE_TREE_DATA);
            Assert.True(removed.IsResultSuccess, removed.Code.ToString());
            Assert.Equal(2, answered.Count);

            pm = SaveAndOpen();
            int kept = (pm.GetAsset(videoId, ObjectType.Video) == null ? 0 : 1) + (pm.GetAsset(pgId, ObjectType.PG) == null ? 0 : 1);
            Assert.Equal(1, kept);
        }

        // Clicks OK in the first showing of the delete-referenced-object dialog and shuts each
        // later showing with the close box, on the form's own thread; a showing is told apart by
        // the object it names.
        private static void OkThenCloseBox(ArrayList answered)
        {
            try
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form.Visible && form.Text == "Delete Referenced Object Dialog")
                        form.BeginInvoke(new Action(() =>
                        {
                            string shown = form.Controls.Find("lbl_DeleteObjIDType", true)[0].Text;
                            int count;
                            lock (answered)
                            {
                                if (!form.Visible || answered.Contains(shown))
                                    return;
                                count = answered.Add(shown) + 1;
                            }
                            if (count == 1)
                                ((System.Windows.Forms.IButtonControl)form.Controls.Find("btn_OK", true)[0]).PerformClick();
                            else
                                form.Close();
                        }));
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void Paste(object copied, AuthAppUIType copyWindow, IAssetObject target, AuthAppUIType pasteWindow)
        {
            Assert.True(m_asbd.EventManger.ObjectCopy(new ArrayList { copied }, copyWindow).IsResultSuccess);
            Assert.True(m_asbd.EventManger.ObjectPaste(target, pasteWindow).IsResultSuccess);
        }
    }
}
