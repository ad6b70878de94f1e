/*
 * Decides which graphic elementary streams (IG, PG and TextST) in a project's playlists need their
 * timestamps re-aligned to the video, collects one parameter record per stream, and then runs an
 * ESPTSAdjuster on each record, writing the results into an "AdjustedES" folder. A caller builds
 * the controller, which prepares and empties that folder, and then calls Adjust. Adjust sets clip
 * presentation times, scans play items and sub-paths into m_encodeAssetList, and encodes that
 * list. Encoding runs either on the caller's thread with a supplied progress dialog, or on a
 * worker thread behind a modal dialog of its own. The adjuster reports back through
 * UpdateProgressWappar, EncodeResult and NoticeResult, which share m_result and m_progress with
 * the scanning and encoding code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuareTor.Objects.Project;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using System.Threading;
using System.IO;
using QuareTor.Common.Interface;
using QuareTor.Common.Exceptions;
using QuareTor.Common.Error;
using QuareTor.UI.Common;
using QuareTor.UI.ProgressBar;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.EncDec;
using AuthClt = QuareTor.Client.ProjectManager;
using InvalidDataException = QuareTor.Common.Exceptions.InvalidDataException;

namespace QuareTor.External.SimulatorDataEngine
{
     public class ESPTSAdjustCtrl
     {
         #region Public Class
         /// <summary>
         /// One queued adjustment job for a single graphic stream. RegistEncodeAssetList fills it
         /// and EncodeProc reads it. Its presentation times are stored already doubled from the
         /// clip's values.
         /// </summary>
         public class ESInfForAdjustPTS
         {
             public ClipStreamInfo streamInfo_video = null;
             public ClipStreamInfo streamInfo_graphicES = null;
             
             public ulong presentationStartTime_mainPath = 0;
             public ulong presentationEndTime_mainPath = 0;
             /// <summary>
             /// For a main-path clip this starts as the stream's OffsetFromVideo. For a
             /// synchronised sub-path it is the offset computed in
             /// RegistEncodeAssetList_fromSubPath. In both cases it is passed through
             /// ExternalAdjustTimeLib.ConvertActualPTS.
             /// </summary>
             public ulong videoOffset = 0;
             public ulong syncStartPTSOfPlayItem = 0;
             
             /// <summary>
             /// Neighbouring graphic asset whose epoch continues across a seamless join, or null. A
             /// non-null neighbour alone makes IsNeedAdjustPTS_IG/PG return true.
             /// </summary>
             public AbstractAsset prevESAsset = null;
             public AbstractAsset nextESAsset = null;
             
             /// <summary>
             /// When set, Encode runs this job only if the first unit of the video file is an open
             /// GOP.
             /// </summary>
             public bool needCheckOpenGOP = false;
         }
         #endregion
        
         #region Private Const
         /// <summary>
         /// IsNeedAdjustPTS_IG writes this value into multiplexed IG assets and compares it
         /// exactly, so a second scan of the same asset finds it already set and does not queue it
         /// again.
         /// </summary>
         private const float MINIMUX_BITRATE_ADJUSTMENT = 0.1f;
         #endregion

         #region Private Variable 
         private ModuleType m_moduleType;
         private SortedList m_playListList = null;
         /// <summary>
         /// Keyed by clip ID. GetClipInfo adds clips fetched from the project manager, so the list
         /// can grow during scanning.
         /// </summary>
         private SortedList m_clipList = null;
         private AuthClt.ProjectMng m_pmng = null;
         private ProgressBar m_progress = null;
         private ArrayList m_encodeAssetList = null;
         /// <summary>
         /// IDs of clips already scanned, so a clip shared by several play items, angles or
         /// playlists is queued only once.
         /// </summary>
         private Hashtable m_doneClipList = null;
         /// <summary>
         /// Output folder, always ending in "AdjustedES". It is set by the second constructor or,
         /// failing that, in Init.
         /// </summary>
         private string m_encodePath = null;

         /// <summary>
         /// "[n/total]" line that UpdateProgressWappar puts in front of each adjuster status.
         /// </summary>
         private string m_encodingStatusMsg = null;
         /// <summary>
         /// Starts as Success. Init may set DirectoryNotFound, which makes Adjust return at once.
         /// EncodeResult and NoticeResult replace it with the adjuster's result.
         /// </summary>
         private AuthAppResult m_result = new AuthAppResult(AuthAppResultCode.Success);

         /// <summary>
         /// Set by GetEncodeAssetList for each playlist. The Regist* and GetPrev/GetNext helpers
         /// read it to resolve neighbouring items.
         /// </summary>
         private PlayList m_currentPlayList = null;
         /// <summary>
         /// Asset being adjusted right now. EncodeResult puts its name into the failure message.
         /// </summary>
         private AbstractAsset m_encodingAsset = null;
         
         #endregion

         #region Delegate
         /// <summary>
         /// Lets NoticeResult marshal m_progress.Close onto the dialog's own thread.
         /// </summary>
         private delegate void ProgressBarClose();
         #endregion

         #region Public Method

         /// <summary>
         /// Leaves m_encodePath null, so Init takes the folder from the project info's EncodePath.
         /// </summary>
         public ESPTSAdjustCtrl(AuthClt.ProjectMng pmng, SortedList playListList, SortedList clipList, ModuleType moduleType,
                                ProgressBar progress)
         {
             m_pmng = pmng;
             m_progress = progress;
             m_playListList = playListList;
             m_clipList = clipList;
             m_moduleType = moduleType;

             m_encodeAssetList = new ArrayList();
             m_doneClipList = new Hashtable();

             Init();
         }

         public ESPTSAdjustCtrl(AuthClt.ProjectMng pmng, SortedList playListList, SortedList clipList, ModuleType moduleType,
                                ProgressBar progress, string encodePath)
         {
             m_pmng = pmng;
             m_progress = progress;
             m_playListList = playListList;
             m_clipList = clipList;
             m_moduleType = moduleType;

             m_encodeAssetList = new ArrayList();
             m_doneClipList = new Hashtable();

             // Adds a backslash only when one is missing: "D:\enc" and "D:\enc\" both give
             // "D:\enc\AdjustedES".
             if (encodePath[encodePath.Length - 1].Equals('\\'))
             {
                 m_encodePath = encodePath + "AdjustedES";
             }
             else
             {
                 m_encodePath = encodePath + "\\" + "AdjustedES";
             }

             // m_encodePath is already set here, so Init skips the project-info lookup and its
             // existence check.
             Init();
         }

         /// <summary>
         /// Runs the whole job and returns m_result. Presentation times are set first, because
         /// RegistEncodeAssetList copies each clip's PresentationStartTime/EndTime.
         /// </summary>
         public AuthAppResult Adjust()
         {
             try
             {
                 // A failure recorded by Init, such as a missing encode folder, is returned
                 // without scanning anything.
                 if (!m_result.IsResultSuccess)
                 {
                     return m_result;
                 }
                 m_result.Code = AuthAppResultCode.Success;


                 SetClipPresentationTime();

                 //エンコード対象のグラフィックストリームを決める。
                 GetEncodeAssetList();

                 // With nothing queued, no dialog appears and the result stays Success.
                 if (m_encodeAssetList.Count != 0)
                 {
                     // NoticeResult at the end of Encode also closes this caller-supplied dialog,
                     // unless the module type is simulate.
                     if( m_progress != null )
                     { 
                         // 分割プロセスと同じプロセス上でエンコードを行う
                         Encode();
                     }
                     else
                     {
                         // The worker runs Encode while ShowDialog blocks this thread.
                         // NoticeResult, called from the worker, closes the dialog and lets
                         // ShowDialog return.
                         m_progress = new ProgressBar();
                         Thread th = new Thread(new ThreadStart(EncodeOnWorker));
                         th.Start();
                         
                         m_progress.ShowDialog(ACU.MainForm);
                         m_progress.Dispose();
                         m_progress = null;
                     }
                 }
             }
             catch (Exception e)
             {
                 m_result.Message = e.Message;
                 m_result.Code = AuthAppResultCode.Error;
             }

             if (!m_result.IsResultSuccess)
             {
                 // Calling Init again empties the output folder, which removes any files written
                 // before the failure.
                 Init();
             }
             
             m_encodeAssetList.Clear();
             m_encodeAssetList = null;

             return m_result;
         }

         /// <summary>
         /// Handler for the adjuster's NoticeProgress. It shows the "[n/total]" line, a blank line,
         /// and then the adjuster's own status.
         /// </summary>
         public void UpdateProgressWappar(string status, int percentage)
         {
             m_progress.UpdateProgressAndStatus(m_encodingStatusMsg + "\n\n" + status, percentage);
         }

         /// <summary>
         /// Handler for the adjuster's NoticeResult. After each EncodeProc, Encode checks m_result
         /// and stops at the first failure. A cancel and any other failure get different messages.
         /// </summary>
         public void EncodeResult(AuthAppResult ret)
         {
             m_result = ret;
             if (!ret.IsResultSuccess)
             {
                 if (ret.Code == AuthAppResultCode.Cancel)
                 {
                     m_result.Message = MessageResourceAccessor.GetMessage("AdjustingPTSOfGraphicESWasCanceled");
                 }
                 else
                 {
                     m_result.Message = String.Format(MessageResourceAccessor.GetMessage("EncodeFailed"), m_encodingAsset.Name);
                 }
             }
         }

         /// <summary>
         /// Stores the result and closes the progress dialog. Nothing is closed when there is no
         /// dialog or when the module type is simulate.
         /// </summary>
         public void NoticeResult(AuthAppResult ret)
         {
             m_result = ret;
             if (m_progress == null)
             {
                 return;
             }
             if (m_moduleType == ModuleType.simulate)
             {
                 return;
             }

             // The worker can get here before ShowDialog has created the window, so this polls
             // until the window exists, for at most 3000 ms. A dialog that is being disposed or is
             // already disposed ends the call.
             DateTime t = DateTime.Now;
             while (true)
             {
                 if (m_progress.Disposing || m_progress.IsDisposed)
                 {
                     return;
                 }
                 if (m_progress.Created)
                 {
                     break;
                 }
                 TimeSpan ts = DateTime.Now - t;
                 if (ts.TotalMilliseconds >= 3000)
                 {
                     break;
                 }
             }
             
             // When Encode runs on the worker thread, InvokeRequired is true, so Close is
             // marshalled to the dialog's thread.
             if (m_progress.InvokeRequired)
             {
                 m_progress.Invoke(new ProgressBarClose(m_progress.Close));
             }
             else
             {
                 m_progress.Close();
             }
         }
         #endregion

         #region Private Method
         /// <summary>
         /// Resolves the output folder, creates it if needed, and deletes every file directly
         /// inside it. Subfolders are left alone. Any exception here is swallowed, so only the
         /// missing-EncodePath case shows up in m_result.
         /// </summary>
         private void Init()
         {
             try
             {
                 ProjectInfoAsset asset;
                 if (m_encodePath == null)
                 {
                     asset = (ProjectInfoAsset)m_pmng.GetProjectInfo();
                     // m_encodePath is assigned before the existence check, so it is set even when
                     // this returns DirectoryNotFound.
                     m_encodePath = asset.EncodePath + "\\" + "AdjustedES";
                     if (!Directory.Exists(asset.EncodePath))
                     {
                         m_result.Code = AuthAppResultCode.DirectoryNotFound;
                         m_result.Message = String.Format( MessageResourceAccessor.GetMessage( "DirectoryDoesNotExist" ), asset.EncodePath );
                         return;
                     }
                 }

                 if (!Directory.Exists(m_encodePath))
                 {
                     Directory.CreateDirectory(m_encodePath);
                 }

                 string[] files = Directory.GetFiles(m_encodePath);
                 foreach (string file in files)
                 {
                     File.Delete(file);
                 }
             }
             catch (Exception)
             {
             }

         }


         /// <summary>
         /// For every clip in m_clipList, calls the library's presentation-time adjustment and then
         /// its alignment. The first failing call throws InvalidDataException with the library's
         /// message, and Adjust catches it.
         /// </summary>
         private void SetClipPresentationTime()
         {
             AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
             IDictionaryEnumerator e = m_clipList.GetEnumerator();
             
             while (e.MoveNext())
             {
                 ClipInfo c = (ClipInfo)e.Value;
                 if (!(result = ExternalAdjustTimeLib.AdjustClipPresentationTimeForESAdjustEncoderOnly(m_playListList, m_clipList, c)).IsResultSuccess)
                 {
                     throw new InvalidDataException( result.Message );
                 }
                 
                 if (!(result = ExternalAdjustTimeLib.AlignmentClipPresentationTime(c)).IsResultSuccess)
                 {
                     throw new InvalidDataException( result.Message );
                 }
             }
         }

         #region EncodeAssetList
         /// <summary>
         /// Walks every playlist, queuing jobs from its play items and then from its sub-paths.
         /// Outside simulate mode, playlists not marked IsUsed are skipped. In simulate mode every
         /// playlist is scanned.
         /// </summary>
         private void GetEncodeAssetList()
         {
             AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

             IDictionaryEnumerator e = m_playListList.GetEnumerator();
             while (e.MoveNext())
             {
                 m_currentPlayList = (PlayList)e.Value;

                 if (m_moduleType != ModuleType.simulate && !m_currentPlayList.IsUsed)
                 {
                     continue;
                 }

                 RegistEncodeAssetList_fromPlayItem();
                 RegistEncodeAssetList_fromSubPath();
             }

         }

         #region RegistEncodeAssetList_fromPlayItem

         /// <summary>
         /// For each play item, scans its main clip with angle index -1, then each angle that has a
         /// clip with that angle's index j. The GetPrev/GetNext helpers use the same index pair to
         /// find the matching angle in the neighbouring play item.
         /// </summary>
         private void RegistEncodeAssetList_fromPlayItem()
         {
             for (int i = 0; i < m_currentPlayList.Number_of_PlayItems; i++)
             {
                 PlayItem current = m_currentPlayList.GetPlayItemByIdx(i);
                 ClipInfo clipinfo = GetClipInfo(current);
                 ClipStreamInfo streamInfo_video = clipinfo.VideoStream;

                 RegistEncodeAssetList_fromMainClip(clipinfo, i, -1);

                 for (int j = 0; j < current.Number_of_angles; j++)
                 {
                     PlayItem.Angle angle = current.GetAngle(j);
                     
                     if (!angle.HasClip)
                     {
                         continue;
                     }
                     ClipInfo clipInfo_angle = GetClipInfo(angle);
                     RegistEncodeAssetList_fromMainClip(clipInfo_angle, i, j);
                 }
             }
         }

         #endregion

         #region RegistEncodeAssetList_fromSubPath

         /// <summary>
         /// Scans each sub play item's clip. In-mux synchronous PiP sub-paths and browsable
         /// slideshow audio sub-paths are skipped entirely.
         /// </summary>
         private void RegistEncodeAssetList_fromSubPath()
         {
             for (int i = 0; i < m_currentPlayList.Number_of_SubPaths; i++)
             {
                 SubPath subpath = m_currentPlayList.GetSubPathByIdx(i);
                
                 if (subpath.SubPathType == SubPathType.InMux_Sync_PiP
                     || subpath.SubPathType == SubPathType.PrimaryAudioForBrowsableSlideShow)
                 {
                     continue;
                 }

                 for (ushort j = 0; j < subpath.Number_of_SubPlayItems; j++)
                 {
                     SubPlayItem current = subpath.GetSubPlayItemByIdx(j);

                     ClipInfo clipInfo = GetClipInfo(current);
                     ulong videoOffset = 0;
                     uint  syncStartPTSOfPlayItem = 0;
                     ClipInfo clipInfo_mainPath = null;
                     ClipStreamInfo streamInfo_video = null;

                     // Asynchronous out-of-mux PiP is timed against the clip's own secondary video
                     // with offset 0. Clips without a secondary video stream are skipped.
                     if (subpath.SubPathType == SubPathType.OutOfMux_ASync_PiP)
                     {
                         if (clipInfo.SecondaryVideoStreamNum == 0)
                         {
                             continue;
                         }
                         streamInfo_video = clipInfo.GetClipStreamInfo(ClipStreamType.SecondaryVideo, 0);
                     }
                     else
                     {
                         // The offset is the synchronised play item's IN_time, minus half the
                         // video's StartTime+Offset, plus the sync start, then doubled. For
                         // example, IN_time 100000, StartTime+Offset 40000 and sync start 5000
                         // give 100000-20000+5000 = 85000, so videoOffset is 170000.
                         PlayItem pi = m_currentPlayList.GetPlayItemByIdx((int)current.Sync_PlayItem_id);
                         clipInfo_mainPath = GetClipInfo(pi);
                         streamInfo_video = clipInfo_mainPath.VideoStream;

                         uint presentationStartTime_playitem = pi.IN_time - (uint)((streamInfo_video.TimeInf.StartTime + streamInfo_video.TimeInf.Offset)/2);
                         presentationStartTime_playitem += current.Sync_start_PTS_of_PlayItem;
                         videoOffset = (ulong)presentationStartTime_playitem * 2;
                         syncStartPTSOfPlayItem = current.Sync_start_PTS_of_PlayItem;
                     }

                     RegistEncodeAssetList_fromSubClip(clipInfo_mainPath, clipInfo, streamInfo_video, videoOffset, syncStartPTSOfPlayItem, i, j, -1);
                     // The sub play item's own clip is handled above with index -1. This loop
                     // takes Number_of_Clip_entries - 1 further entries: with 3 entries, k is 0
                     // and 1.
                     if (current.IsMultiClipEntries)
                     {
                         for (int k = 0; k < current.Number_of_Clip_entries - 1; k++)
                         {
                             ClipInfo info = GetClipInfo(current.GetMultiClipEntriesByIdx(k));
                             RegistEncodeAssetList_fromSubClip(clipInfo_mainPath, info, streamInfo_video, videoOffset, syncStartPTSOfPlayItem, i, j, k);
                         }
                     }
                 }
             }
         }
         #endregion

         #region RegistEncodeAssetList_fromMainClip
         /// <summary>
         /// Queues IG and then PG streams of a main-path or angle clip. Each stream uses its own
         /// OffsetFromVideo as the video offset and 0 as the sync start. The clip is marked done
         /// only after both loops finish.
         /// </summary>
         private void RegistEncodeAssetList_fromMainClip(ClipInfo clipInfo, int idx_pi, int idx_multi)
         {
             if (m_doneClipList.Contains(clipInfo.ID))
             {
                 return;
             }

             ClipStreamInfo streamInfo_video = clipInfo.VideoStream;
             VideoAsset rawAsset = (VideoAsset)streamInfo_video.StreamAsset;

             // IG
             for (int i = 0; i < clipInfo.IGStreamNum; i++)
             {
                 ClipStreamInfo streamInfo_ig = clipInfo.GetClipStreamInfo(ClipStreamType.IG, i);
                 GraphBaseAsset asset = (GraphBaseAsset)streamInfo_ig.StreamAsset;
                 // IG reads the epoch state from its first display set, while PG reads
                 // FirstEpochCompositionState. A state of EpochContinue is what makes
                 // GetPrevESAsset_* look for a predecessor.
                 EpochFlag startCS = asset.GetFirstDisplaySet().EpochFlag;
                 // エンコードの対象となるか判定
                 AbstractAsset prevESAsset = GetPrevESAsset_PlayItem(asset, ClipStreamType.IG, startCS, idx_pi, idx_multi, i);
                 AbstractAsset nextESAsset = GetNextESAsset_PlayItem(asset, ClipStreamType.IG, startCS, idx_pi, idx_multi, i);
                 bool needCheckOpenGOP = false;
                 if (IsNeedAdjustPTS_IG(streamInfo_video, streamInfo_ig, prevESAsset, nextESAsset, out needCheckOpenGOP))
                 {
                     RegistEncodeAssetList(streamInfo_video, streamInfo_ig, ClipStreamType.IG,
                        clipInfo.PresentationStartTime, clipInfo.PresentationEndTime,
                        streamInfo_ig.TimeInf.OffsetFromVideo, 0, prevESAsset, nextESAsset, needCheckOpenGOP);
                 }

             }
             // PG
             for (int i = 0; i < clipInfo.PGStreamNum; i++)
             {
                 ClipStreamInfo streamInfo_pg = clipInfo.GetClipStreamInfo(ClipStreamType.PG, i);
                 GraphBaseAsset asset = (GraphBaseAsset)streamInfo_pg.StreamAsset;
                 EpochFlag startCS = ((PGAsset)asset).FirstEpochCompositionState;
                 // エンコードの対象となるか判定
                 AbstractAsset prevESAsset = GetPrevESAsset_PlayItem(asset, ClipStreamType.PG, startCS, idx_pi, idx_multi, i);
                 AbstractAsset nextESAsset = GetNextESAsset_PlayItem(asset, ClipStreamType.PG, startCS, idx_pi, idx_multi, i);
                 bool needCheckOpenGOP = false;
                 if (IsNeedAdjustPTS_PG(streamInfo_video, streamInfo_pg, prevESAsset, nextESAsset, out needCheckOpenGOP))
                 {
                     RegistEncodeAssetList(streamInfo_video, streamInfo_pg, ClipStreamType.PG,
                        clipInfo.PresentationStartTime, clipInfo.PresentationEndTime,
                        streamInfo_pg.TimeInf.OffsetFromVideo, 0, prevESAsset, nextESAsset, needCheckOpenGOP);
                 }
             }

             m_doneClipList.Add(clipInfo.ID, clipInfo);
         }
         #endregion

         #region RegistEncodeAssetList_fromSubClip

         /// <summary>
         /// Same scan as the main-clip version, plus TextST, and uses the sub-path offset and sync
         /// start computed by the caller. IG/PG jobs take their presentation times from this clip,
         /// while TextST jobs take them from the synchronised main-path clip.
         /// </summary>
         private void RegistEncodeAssetList_fromSubClip(ClipInfo clipInfo_mainPath, ClipInfo clipInfo, ClipStreamInfo streamInfo_video,
                                                        ulong videoOffset, uint syncStartPTSOfPlayItem, int idx_sp, int idx_spi, int idx_multi)
         {
             if (m_doneClipList.Contains(clipInfo.ID))
             {
                 return;
             }

             VideoAsset _videoAsset = (VideoAsset)streamInfo_video.StreamAsset;
            
             // IG
             for (int i = 0; i < clipInfo.IGStreamNum; i++)
             {
                 ClipStreamInfo streamInfo_ig = clipInfo.GetClipStreamInfo(ClipStreamType.IG, i);
                 GraphBaseAsset asset = (GraphBaseAsset)streamInfo_ig.StreamAsset;
                 EpochFlag startCS = asset.GetFirstDisplaySet().EpochFlag;
                 // エンコードの対象となるか判定
                 AbstractAsset prevESAsset = GetPrevESAsset_SubPlayItem(asset, ClipStreamType.IG, startCS, idx_sp, idx_spi, idx_multi, i);
                 AbstractAsset nextESAsset = GetNextESAsset_SubPlayItem(asset, ClipStreamType.IG, startCS, idx_sp, idx_spi, idx_multi, i);
                 bool needCheckOpenGOP = false;
                 if (IsNeedAdjustPTS_IG(streamInfo_video, streamInfo_ig, prevESAsset, nextESAsset, out needCheckOpenGOP))
                 {
                     RegistEncodeAssetList(streamInfo_video, streamInfo_ig, ClipStreamType.IG,
                        clipInfo.PresentationStartTime, clipInfo.PresentationEndTime, videoOffset, syncStartPTSOfPlayItem, prevESAsset, nextESAsset, needCheckOpenGOP);
                 }
             }

             // PG
             for (int i = 0; i < clipInfo.PGStreamNum; i++)
             {
                 ClipStreamInfo streamInfo_pg = clipInfo.GetClipStreamInfo(ClipStreamType.PG, i);
                 GraphBaseAsset asset = (GraphBaseAsset)streamInfo_pg.StreamAsset;
                 EpochFlag startCS = ((PGAsset)asset).FirstEpochCompositionState;
                 // エンコードの対象となるか判定
                 AbstractAsset prevESAsset = GetPrevESAsset_SubPlayItem(asset, ClipStreamType.PG, startCS, idx_sp, idx_spi, idx_multi, i);
                 AbstractAsset nextESAsset = GetNextESAsset_SubPlayItem(asset, ClipStreamType.PG, startCS, idx_sp, idx_spi, idx_multi, i);
                 bool needCheckOpenGOP = false;
                 if (IsNeedAdjustPTS_PG(streamInfo_video, streamInfo_pg, prevESAsset, nextESAsset, out needCheckOpenGOP))
                 {
                     RegistEncodeAssetList(streamInfo_video, streamInfo_pg, ClipStreamType.PG,
                        clipInfo.PresentationStartTime, clipInfo.PresentationEndTime, videoOffset, syncStartPTSOfPlayItem, prevESAsset, nextESAsset, needCheckOpenGOP);
                 }
             }

             // TextST
             for (int i = 0; i < clipInfo.TextSTStreamNum; i++)
             {
                 ClipStreamInfo streamInfo_textST = clipInfo.GetClipStreamInfo(ClipStreamType.TextST, i);
                 // Outside simulate mode every TextST stream is queued, with no neighbours and no
                 // open-GOP check.
                 if (IsNeedAdjustPTS_TextST(streamInfo_video, streamInfo_textST, videoOffset))
                 {
                     RegistEncodeAssetList(streamInfo_video, streamInfo_textST, ClipStreamType.TextST,
                     clipInfo_mainPath.PresentationStartTime, clipInfo_mainPath.PresentationEndTime, videoOffset, syncStartPTSOfPlayItem, null, null, false);
                 }
             }

             m_doneClipList.Add(clipInfo.ID, clipInfo);
         }

         #endregion

        
         #region IsNeedAdjustPTS

         private MUI.MUIVESInfo GetVesInfo(VideoAsset videoAsset, out bool openGOP)
         {
             MUI.MUIVESInfo rtnVes = null;
             openGOP = false;

             rtnVes = new MUI.MUIVESInfo(videoAsset.FilePath);
             MUI.MUIUnitInfo info = rtnVes.GetUnitInfo(0);
             if( info.Type == MUI.MUIFrameType.FR_I ||
                 info.Type == MUI.MUIFrameType.FR_I )
             {
                 if (!info.ClosedGOP)
                 {
                     // OpenGOP
                     openGOP = true;
                 }
             }
             return rtnVes;
         }

         /// <summary>
         /// Checks run in this order: a continuing neighbour, then a multiplexed stream model, then
         /// any timeout, then several epochs or display sets with a non-zero AP interval, and
         /// finally, in simulate mode only, the frame-phase check. With none of these met, the
         /// result is false.
         /// </summary>
         private bool IsNeedAdjustPTS_IG(ClipStreamInfo streamInfo_video, ClipStreamInfo streamInfo_ig, 
                                         AbstractAsset prevESAsset, AbstractAsset nextESAsset, out bool needCheckOpenGOP)
         {

             needCheckOpenGOP = false;
             // 連続再生のため調整
             if (prevESAsset != null || nextESAsset != null)
             {
                 return true;
             }

             IGAsset asset = (IGAsset)streamInfo_ig.StreamAsset;
             // 調整できる（BitRateAdjustmentを持っている）のはEpech数が1つの場合のみ。(更に、DisplaySta数も１のはず)
             // 最初のDisplaySetをみてStreamModelを確認し処理を決める。
             IGEpoch e = (IGEpoch)asset.Epochs[0];
             IGDisplaySet ds = (IGDisplaySet)e.DisplaySets[0];

             // For multiplexed IG, the result is true only on the scan that changes
             // BitRateAdjustment to the constant. Later scans of the same asset return false.
             if (ds.StreamModel == StreamModelType.Multiplexed)
             {
                 // MUXの場合、インタラクティブ構成セグメントの表示時間を短くする為、全ES部分を変更しない。
                 //   設定項目「AdjustedBitrate」が「0」設定されていなくとも初回、「0」に設定し、変更したときのみtrueを返す
                 if (asset.BitRateAdjustment != MINIMUX_BITRATE_ADJUSTMENT)
                 {
                     asset.BitRateAdjustment = MINIMUX_BITRATE_ADJUSTMENT;
                     return true;
                 }
                 return false;
             }
             // PTSが
             // Composition_time_out_pts != 0 or Selection_time_out_pts != 0の物がある
             if (IsTimeOutIG(asset))
             {
                 return true;
             }

             // DefaultSegmentとstatus segment、acquisition segmentが１個ずつ
             bool singleAssetFlag = false;
             if (asset.Epochs.Count == 1 && e.DisplaySets.Count == 1)
             {
                 singleAssetFlag = true;
             }

             if (!singleAssetFlag && asset.APInterval != 0)
             {
                 // BMPを複数扱う
                 return true;
             }

             // OpenGOPかチェック
             bool ret = false;
             // Only single-epoch IG over 24.00 or 23.976 Hz video reaches the phase check. A
             // matching phase still queues the job, but flagged so that Encode runs it only for
             // open-GOP video.
             if (m_moduleType == ModuleType.simulate)              // 再生SWの場合のみチェックを行う
             {
                 if ((((VideoAsset)streamInfo_video.StreamAsset).FrameRateCode == VideoFrameRate.Rate_24_00 ||
                     ((VideoAsset)streamInfo_video.StreamAsset).FrameRateCode == VideoFrameRate.Rate_23_97))
                 {
                     if (singleAssetFlag)
                     {
                         ret = CheckFirstPTSAndVideoOffset(asset.FrameRate, ds.GetPts(), streamInfo_ig.TimeInf.OffsetFromVideo);
                         if (!ret)
                         {
                             needCheckOpenGOP = true;
                             ret = true;    // 一旦、trueにしないといけないので
                         }
                     }
                 }

             }

             return ret;
         }


         /// <summary>
         /// Scans every display set of every epoch and stops at the first one with a non-zero
         /// composition or selection timeout.
         /// </summary>
         private bool IsTimeOutIG(IGAsset asset)
         {
             bool ret = false;

             foreach (IGEpoch epoch in asset.Epochs)
             {
                 foreach (IGDisplaySet ds in epoch.DisplaySets)
                 {
                     if (ds.GetCompositionTimeoutPts() != 0 || ds.GetSelectionTimeoutPts() != 0)
                     {
                         ret = true;
                         break;
                     }
                 }

                 if (ret) break;
             }

             return ret;
         }


         /// <summary>
         /// A continuing neighbour always queues the job. Otherwise, simulate mode and video that
         /// is not 24.00 or 23.976 Hz return false. A non-zero AP interval returns true, and
         /// anything left goes through the same phase check as IG, using the PG asset's StartTime.
         /// </summary>
         private bool IsNeedAdjustPTS_PG(ClipStreamInfo streamInfo_video, ClipStreamInfo streamInfo_pg,
                                         AbstractAsset prevESAsset, AbstractAsset nextESAsset, out bool needCheckOpenGOP)
         {
             needCheckOpenGOP = false;
             // 連続再生のため調整
             if (prevESAsset != null || nextESAsset != null)
             {
                 return true;
             }

             // シミュレーターの場合は外部ツールを使用しない場合処理を行わない
             if (m_moduleType == ModuleType.simulate)
             {
                 return false;
             }

             PGAsset pgAsset = (PGAsset)streamInfo_pg.StreamAsset;
             ulong firstPts = pgAsset.StartTime;

             VideoAsset videoAsset = (VideoAsset)streamInfo_video.StreamAsset;

             if (videoAsset.FrameRateCode != VideoFrameRate.Rate_24_00 && videoAsset.FrameRateCode != VideoFrameRate.Rate_23_97)
             {
                 return false;
             }

             // PGRefreshFlag=='01'となっている場合には、Acquisition Point
             if (((GraphBaseAsset)pgAsset).APInterval != 0)
             {
                 return true;
             }

             bool ret = CheckFirstPTSAndVideoOffset(pgAsset.FrameRate, firstPts, streamInfo_pg.TimeInf.OffsetFromVideo);
             if (!ret)
             {
                 needCheckOpenGOP = true;
                 ret = true;    // 一旦、trueにしないといけないので
             }

             return ret;
         }

         /// <summary>
         /// The video arguments are not read. Only the module type decides the result.
         /// </summary>
         private bool IsNeedAdjustPTS_TextST(ClipStreamInfo streamInfo_video, ClipStreamInfo streamInfo_textST, ulong videoOffset)
         {
             // シミュレーターの場合は外部ツールを使用しない場合処理を行わない
             if (m_moduleType == ModuleType.simulate)
             {
                 return false;
             }
             
             return true;
         }

         // フレームレートが24.00[Hz]のVideoストリーム編集時において、約0.1秒以内
         private bool CheckFirstPTSAndVideoOffset(VideoFrameRate frameRate, ulong firstPTS, ulong offsetFromVideo)
         {
             TCFrameMode tcFrameMode = EncDecCommon.GetTCFrameMode(frameRate);
             ConvertTime ct = new ConvertTime(tcFrameMode);
             int fps_div;
             if (frameRate == VideoFrameRate.Rate_24_00)
             {
                 fps_div = 4;
             }
             else
             {
                 fps_div = 2;
             }
             ct.PTSClock = firstPTS;
             int firstPts_a = ct.Frame % fps_div;
             ct.PTSClock = offsetFromVideo;
             int firstPts_b = ct.Frame % fps_div;

             if (firstPts_a == firstPts_b)
             {
                 // OpenGOP
                 return false;
             }
             
             // CloseGOP
             return true;
         }

         #endregion
         /// <summary>
         /// Builds one job record and appends it to m_encodeAssetList in scan order, which is also
         /// the order Encode processes it in.
         /// </summary>
         private void RegistEncodeAssetList(ClipStreamInfo streamInfo_video, ClipStreamInfo streamInfo_graphicES,
                                            ClipStreamType streamType,
                                            ulong presentationStartTime, ulong presentationEndTime,
                                            ulong videoOffset, uint syncStartPTSOfPlayItem, 
                                            AbstractAsset prevESAsset, AbstractAsset nextESAsset, bool needCheckOpenGOP)
         {
             ESInfForAdjustPTS inf = new ESInfForAdjustPTS();

             inf.streamInfo_video = streamInfo_video;
             inf.streamInfo_graphicES = streamInfo_graphicES;

             // エンコード時90KHzで指定するが素材は45KHz（ただしMPEG2Transportの場合はmod28）で保持されているため、2倍する
             inf.presentationStartTime_mainPath = presentationStartTime * 2;
             inf.presentationEndTime_mainPath = presentationEndTime * 2;
             
             // videoOffset goes to ConvertActualPTS without doubling. Only syncStartPTSOfPlayItem
             // is doubled here, while the sub-path offset was already doubled when it was
             // computed.
             inf.videoOffset = ExternalAdjustTimeLib.ConvertActualPTS((ulong)videoOffset, ((VideoAsset)streamInfo_video.StreamAsset).FrameRateCode);
             inf.syncStartPTSOfPlayItem = ExternalAdjustTimeLib.ConvertActualPTS((ulong)syncStartPTSOfPlayItem*2, ((VideoAsset)streamInfo_video.StreamAsset).FrameRateCode);
            
             inf.prevESAsset = prevESAsset;
             inf.nextESAsset = nextESAsset;
             inf.needCheckOpenGOP = needCheckOpenGOP;

             m_encodeAssetList.Add(inf);
         }

         /// <summary>
         /// Returns the graphic asset at the same stream index, in the same angle of the previous
         /// play item, but only when this stream's first epoch is EpochContinue. Otherwise it
         /// returns null.
         /// </summary>
         private AbstractAsset GetPrevESAsset_PlayItem(GraphBaseAsset grAsset, ClipStreamType streamType,
                                            EpochFlag startingCS, int idx_pi, int idx_multi, int idx_stream)
         {
             AbstractAsset rtn = null;
             if (startingCS == EpochFlag.EpochContinue)
             {
                 PlayItem pi = m_currentPlayList.GetPlayItemByIdx(idx_pi - 1);
                 ClipInfo clipInfo = null;
                 if (idx_multi == -1)
                 {
                     clipInfo = GetClipInfo(pi);
                 }
                 else
                 {
                     PlayItem.Angle angle = pi.GetAngle(idx_multi);
                     clipInfo = GetClipInfo(angle);
                 }

                 if (clipInfo != null)
                 {
                     ClipStreamInfo streamInfo_graphic = clipInfo.GetClipStreamInfo(streamType, idx_stream);
                     rtn = (AbstractAsset)streamInfo_graphic.StreamAsset;
                 }
             }
             return rtn;
         }

         /// <summary>
         /// Returns null for the last play item, or when the next play item is not seamlessly
         /// connected. Otherwise the next item's stream at the same index and angle is returned
         /// only if its own first epoch is EpochContinue. A missing stream gives null.
         /// </summary>
         private AbstractAsset GetNextESAsset_PlayItem(GraphBaseAsset grAsset, ClipStreamType streamType,
                                            EpochFlag startingCS, int idx_pi,  int idx_multi, int idx_stream)
         {
             AbstractAsset rtn = null;
             if (m_currentPlayList.Number_of_PlayItems - 1 == idx_pi)
             {
                 return null;
             }

             PlayItem pi = m_currentPlayList.GetPlayItemByIdx(idx_pi + 1);
             if (pi.Connection_condition == ConnectionCondition.NotSeamless)
             {
                 return null;
             }

             ClipInfo clipInfo = null;
             if (idx_multi == -1)
             {
                 clipInfo = GetClipInfo(pi);
             }
             else
             {
                 PlayItem.Angle angle = pi.GetAngle(idx_multi);
                 clipInfo = GetClipInfo(angle);
             }

             if (clipInfo != null)
             {
                 ClipStreamInfo streamInfo_graphic = clipInfo.GetClipStreamInfo(streamType, idx_stream);
                 if (streamInfo_graphic != null)
                 {
                     EpochFlag nextCS = EpochFlag.NormalCase;
                     if (streamType == ClipStreamType.PG)
                     {
                         nextCS = ((PGAsset)streamInfo_graphic.StreamAsset).FirstEpochCompositionState;
                     }
                     else
                     {
                         nextCS = ((GraphBaseAsset)streamInfo_graphic.StreamAsset).GetFirstDisplaySet().EpochFlag;
                     }

                     if (nextCS == EpochFlag.EpochContinue)
                     {
                         rtn = (AbstractAsset)streamInfo_graphic.StreamAsset;
                     }
                 }
             }
             return rtn;
         }


         /// <summary>
         /// Sub-path counterpart of GetPrevESAsset_PlayItem. It looks at the previous sub play item
         /// of the same sub-path, or at its multi-clip entry with the same index.
         /// </summary>
         private AbstractAsset GetPrevESAsset_SubPlayItem(GraphBaseAsset grAsset, ClipStreamType streamType,
                                            EpochFlag startingCS, int idx_sp,  int idx_spi, int idx_multi, int idx_stream)
         {
             AbstractAsset rtn = null;
             if (startingCS == EpochFlag.EpochContinue)
             {
                 SubPath sp = m_currentPlayList.GetSubPathByIdx(idx_sp);
                 SubPlayItem spi = sp.GetSubPlayItemByIdx(idx_spi - 1);
                 ClipInfo clipInfo = null;
                 if (idx_multi == -1)
                 {
                     clipInfo = GetClipInfo(spi);
                 }
                 else
                 {
                     clipInfo = GetClipInfo(spi.GetMultiClipEntriesByIdx(idx_multi));
                 }

                 if (clipInfo != null)
                 {
                     ClipStreamInfo streamInfo_graphic = clipInfo.GetClipStreamInfo(streamType, idx_stream);
                     rtn = (AbstractAsset)streamInfo_graphic.StreamAsset;
                 }
             }
             return rtn;
         }

         /// <summary>
         /// Sub-path counterpart of GetNextESAsset_PlayItem. It uses the sub play item's own
         /// seamless-connection condition and, when idx_multi is not -1, the matching multi-clip
         /// entry.
         /// </summary>
         private AbstractAsset GetNextESAsset_SubPlayItem(GraphBaseAsset grAsset, ClipStreamType streamType,
                                            EpochFlag startingCS, int idx_sp, int idx_spi, int idx_multi, int idx_stream)
         {
             AbstractAsset rtn = null;

             SubPath sp = m_currentPlayList.GetSubPathByIdx(idx_sp);
             if (sp.Number_of_SubPlayItems - 1 == idx_spi)
             {
                 return null;
             }

             SubPlayItem spi = sp.GetSubPlayItemByIdx(idx_spi + 1);
             if (spi.Sp_Connection_Condition == SpConnectionCondition.NotSeamless)
             {
                 return null;
             }

             ClipInfo clipInfo = null;
             if (idx_multi == -1)
             {
                 clipInfo = GetClipInfo(spi);
             }
             else
             {
                 clipInfo = GetClipInfo(spi.GetMultiClipEntriesByIdx(idx_multi));
             }

             if (clipInfo != null)
             {
                 ClipStreamInfo streamInfo_graphic = clipInfo.GetClipStreamInfo(streamType, idx_stream);
                 if (streamInfo_graphic != null)
                 {
                     EpochFlag nextCS = EpochFlag.NormalCase;
                     if (streamType == ClipStreamType.PG)
                     {
                         nextCS = ((PGAsset)streamInfo_graphic.StreamAsset).FirstEpochCompositionState;
                     }
                     else
                     {
                         nextCS = ((GraphBaseAsset)streamInfo_graphic.StreamAsset).GetFirstDisplaySet().EpochFlag;
                     }

                     if (nextCS == EpochFlag.EpochContinue)
                     {
                         rtn = (AbstractAsset)streamInfo_graphic.StreamAsset;
                     }
                 }
             }
             return rtn;
         }

         #endregion

         #region Encode

         /// <summary>
         /// Processes the queue in order. The video info and its openGOP flag are reloaded only
         /// when the video file differs from the previous job's, so consecutive jobs on the same
         /// video share one load. It stops at the first failed job and always ends with
         /// NoticeResult.
         /// </summary>
         private void Encode()
         {
             // Clears any dialog result left over, which matters when the caller supplied the
             // dialog.
             m_progress.SetDialogResult( System.Windows.Forms.DialogResult.None );

             int count = 0;
             bool openGOP=false;

             VideoAsset prevAsset = null;
             MUI.MUIVESInfo ves_video = null;

             foreach( ESInfForAdjustPTS inf in m_encodeAssetList )
             {
                 // For example, the first of three jobs shows "[1/3]".
                 m_encodingStatusMsg = String.Format("Adjusting PTS of graphic ES files. [{0}/{1}]",  count+1, m_encodeAssetList.Count);

                 VideoAsset asset = (VideoAsset)inf.streamInfo_video.StreamAsset;
                 if (prevAsset == null || prevAsset.FilePath != asset.FilePath)
                 {
                     if( ves_video != null )
                     {
                         ves_video.Dispose();
                         ves_video = null;
                         // The old video info is disposed and a collection is forced before the
                         // next file's info is loaded.
                         GC.Collect();
                     }
                     ves_video = GetVesInfo(asset, out openGOP);
                 }
                 bool check_flag = true;
                 // Jobs flagged by the phase check run only when the current video file starts
                 // with an open GOP. Jobs without the flag always run.
                 if (inf.needCheckOpenGOP == true)
                 {
                     if (openGOP == false)
                     {
                         check_flag = false;
                     }
                 }


                 if (check_flag == true)
                 {
                     EncodeProc(inf, ves_video);
                     if (!m_result.IsResultSuccess)
                     {
                         break;
                     }
                 }
                 // Updated even for skipped jobs, so the reload check compares against the last
                 // job seen.
                 prevAsset = asset;
                 count++;
             }

             if (ves_video != null)
             {
                 ves_video.Dispose();
                 ves_video = null;
             }
             NoticeResult(m_result);
         }

         /// <summary>
         /// Worker-thread entry. An exception from Encode is recorded as Error, as in Adjust, and
         /// the dialog is still closed through NoticeResult.
         /// </summary>
         private void EncodeOnWorker()
         {
             try
             {
                 Encode();
             }
             catch (Exception e)
             {
                 AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
                 ret.Message = e.Message;
                 NoticeResult(ret);
             }
         }

         /// <summary>
         /// Points the graphic asset at a fresh file name in the output folder first, so both path
         /// arguments given to the adjuster derive from that new name. It then wires up the
         /// progress, cancel and result handlers and runs the adjuster synchronously.
         /// </summary>
         private void EncodeProc(ESInfForAdjustPTS inf, MUI.MUIVESInfo ves_video)
         {
             AbstractAsset _videoAsset = (VideoAsset)inf.streamInfo_video.StreamAsset;
             AbstractAsset _assetToEncode = (AbstractAsset)inf.streamInfo_graphicES.StreamAsset;

             SetNewFilePath(_assetToEncode);

             ESPTSAdjuster encorder = new ESPTSAdjuster(m_pmng, _assetToEncode, _assetToEncode.FilePath, _assetToEncode.FilePath + ".mui");
             encorder.NoticeProgress += new NoticeProgressAndStatusHandler(UpdateProgressWappar);
             encorder.InquireCancel += new InquireCancelHandler(m_progress.IsCancel);
             encorder.NoticeResult += new NoticeResultHandler(EncodeResult);
             encorder.EnableCancel += new ProgressEnableCancelHandler(m_progress.ProgressEnableCancel);

             encorder.SetAdjustParam((VideoAsset)_videoAsset, ves_video, inf.videoOffset, 
                                     inf.presentationStartTime_mainPath, inf.presentationEndTime_mainPath, inf.syncStartPTSOfPlayItem);
             encorder.PrevESAsset = inf.prevESAsset;
             encorder.NextESAsset = inf.nextESAsset;

             // Set before Encode, so that EncodeResult, which the adjuster calls, can name this
             // asset in a failure message.
             m_encodingAsset = _assetToEncode;
             encorder.Encode();
             // In simulate mode the asset is marked adjusted after Encode returns, whatever
             // m_result then holds.
             if (m_moduleType == ModuleType.simulate)
             {
                 SimulationAsset.GraphicAssetExtension.SetAdjusted(_assetToEncode);
             }

             encorder.Dispose();
             encorder = null;
         }

         /// <summary>
         /// Picks the first "name-N.ext" in the output folder that does not exist yet, starting at
         /// N = 0, and writes it into asset.FilePath. For example, "C:\a\pg01.sup" becomes
         /// "...\AdjustedES\pg01-0.sup", or pg01-1.sup when that name is taken.
         /// </summary>
         private void SetNewFilePath(AbstractAsset asset)
         {
             string filePath = null;

             string prefix = m_encodePath + "\\" + Path.GetFileNameWithoutExtension(asset.FilePath);
             string extension = Path.GetExtension(asset.FilePath);
             
             for (ulong i = 0; i < ulong.MaxValue; i++)
             {
                 filePath = prefix + "-" + i.ToString() + extension;
                 if (!File.Exists(filePath))
                 {
                     break;
                 }
             }

             asset.FilePath = filePath;
         }


         #endregion
        #region Private Method
         /// <summary>
         /// Resolves the clip behind a play item, sub play item, angle or multi-clip entry. Any
         /// other object type returns null. It tries m_clipList first, then the project manager,
         /// and caches what the project manager returns. An item whose clip is found nowhere throws
         /// DataNotFoundException naming the item.
         /// </summary>
         private ClipInfo GetClipInfo(object asset)
         {
             ClipInfo rtnInfo = null;
             long id = 0;

             if (asset is PlayItem)
             {
                 id = ((PlayItem)asset).ClipInfoID;
             }
             else if (asset is SubPlayItem)
             {
                 id = ((SubPlayItem)asset).ClipInfoID;
             }
             else if (asset is PlayItem.Angle)
             {
                 id = ((PlayItem.Angle)asset).ClipInfoID;
             }
             else if (asset is SubPlayItem.MultiClipEntries)
             {
                 id = ((SubPlayItem.MultiClipEntries)asset).ClipInfoID;
             }
             else
             {
                 return null;
             }

             if (m_clipList.Contains(id))
             {
                 rtnInfo = (ClipInfo)m_clipList[id];
             }
             else
             {
                 rtnInfo = (ClipInfo)m_pmng.GetClipInfo(id);
                 if (rtnInfo != null)
                 {
                     // The cache is keyed by the returned clip's own ID rather than by the
                     // looked-up ID.
                     m_clipList.Add(rtnInfo.ID, rtnInfo);
                 }
             }

             if (rtnInfo == null)
             {
                 string msg = String.Format("{0} does not have a Clip.",((IAssetObject)asset).Name);
                 throw new DataNotFoundException(msg);
             }

             return rtnInfo;
         }
        #endregion
        #endregion
     }
}
