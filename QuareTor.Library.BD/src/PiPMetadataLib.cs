/*
 * Rebuilds the picture-in-picture metadata stored in a playlist's extension data after its play
 * items change. It also provides helpers that find primary and secondary video assets and look up
 * PiP scale sizes in a table. RestructurePiPMetadata validates its inputs and then runs two passes
 * over the same metadata object. The header pass gives every header still marked Reserved a real
 * timeline type and block data, either copied from an earlier matching async header found by
 * GetPreviousAsyncPiPHeader or started fresh at the sub play item's IN time. The timestamp pass
 * then deletes, for each header, the block data whose timestamp lies outside the window its
 * timeline type allows. Results travel in AuthAppResult objects that start as Error and become
 * Success only when a pass finishes.
 */
using System;
using System.Collections;
using System.Drawing;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Resource;

namespace QuareTor.Library.BD
{
    /// <summary>
    /// This class contains methods to change PiPMetadata according to the change of PlayItem information.
    /// </summary>
    public class PiPMetadataLib
    {
        /// <summary>
        /// Restructure the metadata according to the playlist.
        /// </summary>
        /// <param name="pmg">Project Manager object</param>
        /// <param name="playList">Playlist object</param>
        /// <returns>A result of restructuring</returns>
        public static AuthAppResult RestructurePiPMetadata(ProjectMng pmg, ref PlayList playList)
        {
            // Every early return below carries this Error code together with a message. Only the
            // result of the two passes can replace it with Success.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            if (null == pmg)
            {
                res.Message = MessageResourceAccessor.GetMessage("DatabaseIsUndefined");
                return res;
            }
            
            if (null == playList)
            {
                res.Message = MessageResourceAccessor.GetMessage("PlayListIsUndefined");
                return res;
            }

            // The PiP metadata is read from the playlist's extension data, and its ObjectType tag
            // is checked before the cast so that a different extension type produces a message
            // instead of a cast failure.
            ExtensionData baseMeta = playList.ExtensionData;
            if (null == baseMeta)
            {
                res.Message = MessageResourceAccessor.GetMessage("PlayListExtensionDataIsUndefined");
                return res;
            }
            if (ObjectType.PipMetadata != baseMeta.ObjectType)
            {
                res.Message = MessageResourceAccessor.GetMessage("PlayListExtensionDataIsNotPiPMetadata"); 
                return res;
            }

            PipMetadata pipMeta = (PipMetadata)baseMeta;
            if (null == pipMeta)
            {
                res.Message = MessageResourceAccessor.GetMessage("PlayListExtensionDataIsNotPiPMetadata");
                return res;
            }

            // Headers are rebuilt before timestamps are trimmed, because the trim step switches on
            // each header's timeline type. A header still at Reserved would fall into the
            // default branch and fail.
            res = RestructurePiPMetadata_Header(pmg, playList, ref pipMeta);
            if (false == res.IsResultSuccess)
            {
                return res;
            }

            // The timestamp result is returned as it is. Changes the header pass has already made
            // stay in place even if this step fails, because both passes modify the same metadata
            // object.
            res = RestructurePiPMetadata_TimeStamp(pmg, playList, ref pipMeta);            

            return res;
        }

        /// <summary>
        /// Get scale size according to primary and secondary video informations.
        /// </summary>
        /// <param name="priVideo">Primary video</param>
        /// <param name="secVideo">Secondary video</param>
        /// <param name="scalingType">Picture In Picture - Scaling Type</param>
        /// <returns>Scaling size</returns>
        public static System.Drawing.Size GetScaleSize(VideoAsset priVideo, VideoAsset secVideo, PipScaleType scalingType)
        {
            // An empty 0x0 size is the "no match" result. Callers test IsEmpty to decide whether a
            // scale type can be kept for a video pair.
            Size scaleSize = new Size(0, 0);
            int priIdx = -1;
            int secIdx = -1;

            // The primary format selects a row of the scale table: 480i/480p give 0, 576i gives 1,
            // 1080i/1080p give 2, and both 720p codes give 3. Any other format returns the empty
            // size at once.
            switch (priVideo.VideoFormat)
            {
                case VideoFormatCode.Format_480i:
                case VideoFormatCode.Format_480p:
                    priIdx = 0;
                    break;
                case VideoFormatCode.Format_576i:
                    priIdx = 1;
                    break;
                case VideoFormatCode.Format_1080i:
                case VideoFormatCode.Format_1080p:
                    priIdx = 2;
                    break;
                case VideoFormatCode.Foramt_720p:
                case VideoFormatCode.Format_720p_Double_frame_rate:
                    priIdx = 3;
                    break;
                default:
                    return scaleSize;
            }

            ScaleTableInfo tableInfo = new ScaleTableInfo();
            ScaleTableInfo.Pip_ScaleTable[][] table = tableInfo.ScaleTable;
            ScaleTableInfo.Pip_ScaleTable tableData;
            // Scans the primary's row for the first entry whose dimensions equal the secondary's.
            // For a 480i, 480p or 576i secondary, matching dimensions are enough. Any other
            // secondary must also match the entry's aspect ratio code. The position of the match
            // becomes the column index.
            for (int i = 0; i < table[priIdx].Length; ++i)
            {
                tableData = table[priIdx][i];
                if (secVideo.HorizontalSize == tableData.Horizontal_Size && secVideo.VerticalSize == tableData.Vertical_Size)
                {
                    if (VideoFormatCode.Format_480i == secVideo.VideoFormat ||
                        VideoFormatCode.Format_480p == secVideo.VideoFormat ||
                        VideoFormatCode.Format_576i == secVideo.VideoFormat)
                    {
                        secIdx = i;
                        break;
                    }

                    // Check aspect ratio.
                    if (secVideo.AspectRatioCode == tableData.Aspect_Raito)
                    {
                        secIdx = i;
                        break;
                    }
                }
            }

            // If no column matched, the empty size tells the caller the pair has no scale entry.
            if (-1 == secIdx)
            {
                return scaleSize;
            }

            // ScalingSizeList is indexed by the scale type's integer value, then by primary row,
            // then by secondary column. For example, a 1080i primary (row 2) and a match at column
            // 3 read ScalingSizeList[(int)scalingType][2][3].
            object[] scalesizeTable = tableInfo.ScalingSizeList;
            scaleSize = (Size)((object[][])scalesizeTable[(int)scalingType])[priIdx][secIdx];

            return scaleSize;
        }

        /// <summary>
        /// Convert primary video to scale size
        /// </summary>
        /// <param name="priVideo">Primary video</param>
        /// <returns>Converted scale size</returns>
        public static System.Drawing.Size GetScaleSizePrimaryVideo(VideoAsset priVideo)
        {
            // Uses the same format-to-row mapping as GetScaleSize, but returns the table's primary
            // size for that row. Unlisted formats give the empty size.
            Size scaleSize = new Size(0, 0);
            int priIdx = -1;

            switch (priVideo.VideoFormat)
            {
                case VideoFormatCode.Format_480i:
                case VideoFormatCode.Format_480p:
                    priIdx = 0;
                    break;
                case VideoFormatCode.Format_576i:
                    priIdx = 1;
                    break;
                case VideoFormatCode.Format_1080i:
                case VideoFormatCode.Format_1080p:
                    priIdx = 2;
                    break;
                case VideoFormatCode.Foramt_720p:
                case VideoFormatCode.Format_720p_Double_frame_rate:
                    priIdx = 3;
                    break;
                default:
                    return scaleSize;
            }

            if (-1 == priIdx)
            {
                return scaleSize;
            }

            ScaleTableInfo tableInfo = new ScaleTableInfo();
            // PriVideoScaleSize holds one size per row, so the row index selects it directly.
            scaleSize = tableInfo.PriVideoScaleSize[priIdx];
            tableInfo = null;

            return scaleSize;
        }

        /// <summary>
        /// Check luma key flag
        /// </summary>
        /// <param name="priVideo">Primary video</param>
        /// <param name="secVideo">Secondary video</param>
        /// <param name="scalingType">Picture In Picture - Scaling Type</param>
        /// <returns>Luma key flag(true:enable, false:disable)</returns>
        public static bool GetLumaKeyingApplicable(VideoAsset priVideo, VideoAsset secVideo, PipScaleType scalingType)
        {
            // A 480i, 480p or 576i secondary makes luma keying applicable under any scale type.
            // For other secondaries, full-screen scaling disables it, and so does a secondary with
            // the same format as the primary under NoScaling. Example: a 1080i secondary over a
            // 1080i primary gives false with NoScaling, but true with a scale type that is neither
            // NoScaling nor full-screen.
            if (VideoFormatCode.Format_480i == secVideo.VideoFormat ||
                VideoFormatCode.Format_480p == secVideo.VideoFormat || 
                VideoFormatCode.Format_576i == secVideo.VideoFormat)
            {                
                return true;
            }

            if (PipScaleType.FullScreenScaling == scalingType)
            {
                return false;
            }

            if (secVideo.VideoFormat == priVideo.VideoFormat && 
                PipScaleType.NoScaling == scalingType)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get primary video asset from playItem obj.
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="playItem">playItem object</param>
        /// <returns>Primary video asset</returns>
        public static VideoAsset GetPrimaryVideo(ProjectMng pmg, PlayItem playItem)
        {
            // Returns null for a null play item, and also when no video stream info can be found
            // for it.
            if (null == playItem)
            {
                return null;
            }

            ClipStreamInfo info = GetClipStreamInfo(pmg, playItem);
            if (null == info) 
            { 
                return null; 
            }

            // The cast relies on GetClipStreamInfo having already required the Video object type.
            return (VideoAsset)(info.StreamAsset);
        }

        /// <summary>
        /// Get ClipStreamInfo object
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="pi">PlayItem Object</param>
        /// <returns>ClipStreamInfo object</returns>
        public static ClipStreamInfo GetClipStreamInfo(ProjectMng pmg, PlayItem pi)
        {
            ClipStreamInfo info = null;
            
            ArrayList usedStreamList = new ArrayList();
            // GetUsedStreamList returns a list of lists. The first inner list is read here as the
            // primary video stream indices, and its first entry selects the stream.
            usedStreamList = ClipStreamLib.GetUsedStreamList(pmg, pi);
            if (null == usedStreamList)
            {
                return null;
            }

            // An empty primary list means the play item uses no primary video stream, so the
            // result is null.
            if (0 == ((ArrayList)usedStreamList[0]).Count)
            {
                return null;
            }

            ArrayList primaryVideoList = (ArrayList)usedStreamList[0];
            int streamIdx = (int)primaryVideoList[0];

            // The clip is looked up through the play item's own clip info ID, and the stream index
            // is resolved inside that clip.
            ClipInfo clipInfo = (ClipInfo)(pmg.GetClipInfo(pi.ClipInfoID));
            if (null == clipInfo) 
            { 
                return null; 
            }

            // The stream is taken from the clip's Video streams at that index. Anything whose
            // object type is not Video is rejected as null.
            info = clipInfo.GetClipStreamInfo(ClipStreamType.Video, streamIdx);
            if (null == info || ObjectType.Video != info.StreamObjectType)
            {
                return null;
            }

            return info;
        }

        /// <summary>
        /// Get secondary video asset
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="subPlayItem">subPlayItem object</param>
        /// <param name="clipIdx">clip stream idx</param>
        /// <returns>Secondary video asset</returns>
        public static VideoAsset GetSecondaryVideo(ProjectMng pmg, SubPlayItem subPlayItem, int clipIdx)
        {
            // Any failed lookup in the sub play item overload of GetClipStreamInfo comes back here
            // as null.
            ClipStreamInfo info = GetClipStreamInfo(pmg, subPlayItem, clipIdx);
            if (null == info)
            {
                return null;
            }

            return (VideoAsset)(info.StreamAsset);
        }

        /// <summary>
        /// Get ClipStreamInfo object
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="spi">subPlayItem Object</param>
        /// <param name="clipIdx">stream idx</param>
        /// <returns>ClipStreamInfo object</returns>
        public static ClipStreamInfo GetClipStreamInfo(ProjectMng pmg, SubPlayItem spi, int clipIdx)
        {
            ClipStreamInfo info = null;

            ArrayList usedStreamList = new ArrayList();
            // The used-stream list is fetched with 0 as its third argument, and the inner list at
            // position 6 must be non-empty. The caller's clipIdx is used directly afterwards and
            // is not taken from this list.
            usedStreamList = ClipStreamLib.GetUsedStreamList(pmg, spi, 0);
            if (null == usedStreamList)
            {
                return null;
            }

            if (0 == ((ArrayList)usedStreamList[6]).Count)
            {
                return null;
            }
            
            ClipInfo clipInfo = (ClipInfo)(pmg.GetClipInfo(spi.ClipInfoID));
            if (null == clipInfo) 
            { 
                return null; 
            }

            // Reads the SecondaryVideo stream at clipIdx from the sub play item's clip and
            // requires the Video object type.
            info = clipInfo.GetClipStreamInfo(ClipStreamType.SecondaryVideo, clipIdx);
            if (null == info || ObjectType.Video != info.StreamObjectType)
            {
                return null;
            }

            return info;
        }

        /// <summary>
        /// Get clip idx by secondary video stream ID
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="playItem">playItem object</param>
        /// <param name="secVideoStreamID">secondary video stream ID</param>
        /// <returns>Clip idx</returns>
        public static int GetClipIdxBySecondaryVideoID(ProjectMng pmg, PlayItem playItem, int secVideoStreamID)
        {
            // -1 is the "not found" result, returned as soon as any link in the lookup chain is
            // missing.
            int clipIdx = -1;

            // Finds the sub play item that carries this secondary video stream. The play item's
            // STN_table entry for the same stream ID supplies the PID used below.
            SubPlayItem subPlayItem = ClipStreamLib.GetSubPlayItemByStreamIdx(playItem, StreamType.SecondaryVideo, secVideoStreamID, pmg);
            if (null == subPlayItem)
            {
                return clipIdx;
            }

            PlayItemStreamInf streamInfo = playItem.GetStreamFromSTN_table(StreamType.SecondaryVideo, secVideoStreamID);
            if (null == streamInfo)
            {
                return clipIdx;
            }

            ClipInfo clip = (ClipInfo)(pmg.GetClipInfo(subPlayItem.ClipInfoID));
            if (null == clip)
            {
                return clipIdx;
            }

            // The type of the sub play item's parent sub path decides which PID field the stream
            // entry is read from. InMux_Sync_PiP uses the main-clip PID in Type3Inf. The two
            // out-of-mux types use the sub-clip PID in Type2Inf. Either PID is then turned into a
            // stream index within the sub play item's clip. Any other sub path type leaves -1.
            SubPath subPath = (SubPath)(pmg.GetSubPath(subPlayItem.ParentObjectID));
            if (null == subPath)
            {
                return clipIdx;
            }

            if (SubPathType.InMux_Sync_PiP == subPath.SubPathType)
            {
                clipIdx = clip.GetStreamIdx(streamInfo.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
            }
            else if (SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType ||
                     SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType)
            {
                clipIdx = clip.GetStreamIdx(streamInfo.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
            }

            return clipIdx;
        }

        /// <summary>
        /// Get secondary video id by subPlayItem
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="playItem">playItem object</param>
        /// <param name="subPlayItem">PinP subPlayItem object</param>
        /// <param name="clipStreamIdx">Clip stream idx which is used piP</param>
        /// <returns>Secondary video id</returns>
        public static int GetSecondaryVideoIDBySubPlayItem(ProjectMng pmg, PlayItem playItem, SubPlayItem subPlayItem, int clipStreamIdx)
        {
            // Maps a sub play item and clip stream index back to the secondary video's index in
            // the play item's STN_table. -1 is returned when a lookup fails.
            int videoID = -1;

            // Check the sub play list object.
            SubPath subPath = pmg.GetSubPath(subPlayItem.ParentObjectID) as SubPath;
            if (null == subPath)
            {
                return -1;
            }

            SubPlayItem checkSubPlayItem = subPlayItem;

            // Get using subPlayItem as async.
            if (SubPathType.InMux_Sync_PiP == subPath.SubPathType ||
                SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType)
            {
                if (0 != subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID))
                {
                    long id = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
                    if (-1 == id)
                    {
                        return -1;
                    }

                    checkSubPlayItem = pmg.GetSubPlayItem(id) as SubPlayItem;
                    if (null == checkSubPlayItem)
                    {
                        return -1;
                    }
                }
            }

            // Get usingSecondaryVideo clip info & Stream Info.
            ClipStreamInfo streamInfo = GetClipStreamInfo(pmg, checkSubPlayItem, clipStreamIdx);

            // Get Video id from playItem (STN_table stream idx).
            videoID = playItem.GetStreamIdxInSTN_table(StreamType.SecondaryVideo, ObjectType.SubPlayItem, checkSubPlayItem.ID, streamInfo);
            if (-1 == videoID)
            {
                return -1;
            }

            return videoID;
        }

        /// <summary>
        /// Restructure Header on PiPMetadata
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="playList">PlayList object</param>
        /// <param name="pipMeta">PiPMetadata object</param>
        /// <returns>Restructure PiPMetadata Header result</returns>
        private static AuthAppResult RestructurePiPMetadata_Header(ProjectMng pmg, PlayList playList, ref PipMetadata pipMeta)
        {
            // Error is returned as soon as a header cannot be resolved. Headers changed before
            // that point keep their changes.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            // Header 0 is read without checking the header count, and a Reserved header 0 becomes
            // an AsyncPip_RefToTimeline_SubPath header with one timestamp.
            PipMetadata.PipBlockHeader firstPiPHeader = pipMeta.GetPiPInfoByIdx(0);
            if (PipTimelineType.Reserved == firstPiPHeader.PipTimelineType)
            {
                // RefToPlayItemId is used as the play item's index within the playlist.
                PlayItem pi = playList.GetPlayItemByIdx(firstPiPHeader.RefToPlayItemId);
                SubPlayItem spi = ClipStreamLib.GetSubPlayItemByStreamIdx(pi, StreamType.SecondaryVideo, firstPiPHeader.RefToSecVideoStreamId, pmg);
                // The sub play item is fetched again by ID through the playlist's own sub path, so
                // the IN time used comes from the object this playlist holds.
                spi = playList.GetSubPathByID(spi.ParentObjectID).GetSubPlayItemByID(spi.ID);

                firstPiPHeader.PipTimelineType = PipTimelineType.AsyncPip_RefToTimeline_SubPath;
                firstPiPHeader.AddPiPTimeStamp(spi.SubPlayItem_IN_time);
                    
            }

            // Index 0 is handled above because it has no earlier header to inherit from. Every
            // later header that is still Reserved is resolved from the nearest matching
            // earlier header.
            for (int pipHeaderIdx = 1; pipHeaderIdx < pipMeta.NumOfPiPBlockHeaderEntries; pipHeaderIdx++)
            {
                // Headers that already have a timeline type are left untouched by this pass.
                PipMetadata.PipBlockHeader pipHeader = pipMeta.GetPiPInfoByIdx(pipHeaderIdx);

                if (PipTimelineType.Reserved == pipHeader.PipTimelineType)
                {
                    PlayItem pi = playList.GetPlayItemByIdx(pipHeader.RefToPlayItemId);
                    SubPlayItem spi = ClipStreamLib.GetSubPlayItemByStreamIdx(pi, StreamType.SecondaryVideo, pipHeader.RefToSecVideoStreamId, pmg);

                    spi = playList.GetSubPathByID(spi.ParentObjectID).GetSubPlayItemByID(spi.ID);

                    // Only an earlier header whose timeline is AsyncPip_RefToTimeline_SubPath or
                    // AsyncPip_RefToTimeline_PlayItem can serve as the base. It must also point at the same sub
                    // play item and the same secondary clip stream. If none qualifies, this header
                    // starts its own timeline at the sub play item's IN time.
                    PipMetadata.PipBlockHeader baseHeader = GetPreviousAsyncPiPHeader(pmg, playList, pipHeaderIdx);
                    if (null == baseHeader)
                    {
                        pipHeader.PipTimelineType = PipTimelineType.AsyncPip_RefToTimeline_SubPath;
                        pipHeader.AddPiPTimeStamp(spi.SubPlayItem_IN_time);
                        
                        // Skips the copy branches below, since the new header already has its
                        // starting timestamp.
                        continue;
                    }                    

                    // An AsyncPip_RefToTimeline_SubPath base is copied in full. Each of its block data entries
                    // keeps its timestamp, and its positions are clamped to the new primary video
                    // frame.
                    if (PipTimelineType.AsyncPip_RefToTimeline_SubPath == baseHeader.PipTimelineType)
                    {
                        // Luma key settings, trick-play flag and timeline type come from the base.
                        // Block data is rebuilt below for the current play item's videos.
                        pipHeader.IsLumaKey = baseHeader.IsLumaKey;
                        pipHeader.TrickPlayingFlag = baseHeader.TrickPlayingFlag;
                        pipHeader.UpperLimitLumaKey = baseHeader.UpperLimitLumaKey;
                        pipHeader.PipTimelineType = baseHeader.PipTimelineType;

                        // If no primary video is found, the pass ends with the Error result.
                        VideoAsset priVideo = GetPrimaryVideo(pmg, pi);
                        if (null == priVideo)
                        {
                            return res;
                        }

                        // The secondary clip index comes from this header's stream ID. The
                        // secondary asset is then read from the resolved sub play item, because
                        // both videos are needed for the scale check.
                        int clipIdx = GetClipIdxBySecondaryVideoID(pmg, pi, pipHeader.RefToSecVideoStreamId);
                        if (-1 == clipIdx)
                        {
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                            return res;
                        }

                        VideoAsset secVideo = GetSecondaryVideo(pmg, spi, clipIdx);
                        if (null == secVideo)
                        {
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                            return res;
                        }

                        // Each base block is copied with its timestamp, and each position is
                        // clamped to one less than the primary's size. Example: with a 1920x1080
                        // primary, a base vertical position of 1200 becomes 1079, while a
                        // horizontal position of 500 is kept.
                        for (int basePipDataIdx = 0; basePipDataIdx < baseHeader.NumOfPiPBlockDataEntries; basePipDataIdx++)
                        {
                            PipMetadata.PipBlockHeader.PipBlockData baseBlockData = baseHeader.GetPiPCompositionByIdx(basePipDataIdx);
                            PipMetadata.PipBlockHeader.PipBlockData newBlockData = new PipMetadata.PipBlockHeader.PipBlockData(baseBlockData.PiPTimeStamp);

                            if (priVideo.VerticalSize <= baseBlockData.PiPVerticalPosition)
                            {
                                newBlockData.PiPVerticalPosition = (ushort)(priVideo.VerticalSize - 1);
                            }
                            else
                            {
                                newBlockData.PiPVerticalPosition = baseBlockData.PiPVerticalPosition;
                            }

                            if (priVideo.HorizontalSize <= baseBlockData.PiPHorizontalPosition)
                            {
                                newBlockData.PiPHorizontalPosition = (ushort)(priVideo.HorizontalSize - 1);
                            }
                            else
                            {
                                newBlockData.PiPHorizontalPosition = baseBlockData.PiPHorizontalPosition;
                            }

                            // The base scale type is kept only if the table has an entry for this
                            // primary/secondary pair. Otherwise the new block keeps the scale type
                            // its constructor set.
                            System.Drawing.Size scaleSize = GetScaleSize(priVideo, secVideo, baseBlockData.PiPScaleType);
                            if (false == scaleSize.IsEmpty)
                            {
                                newBlockData.PiPScaleType = baseBlockData.PiPScaleType;
                            }
                            pipHeader.AddPiPTimeStamp(newBlockData);
                        }
                    }
                    else if (PipTimelineType.AsyncPip_RefToTimeline_PlayItem == baseHeader.PipTimelineType)
                    {
                        pipHeader.IsLumaKey = baseHeader.IsLumaKey;
                        pipHeader.TrickPlayingFlag = baseHeader.TrickPlayingFlag;
                        pipHeader.UpperLimitLumaKey = baseHeader.UpperLimitLumaKey;
                        pipHeader.PipTimelineType = baseHeader.PipTimelineType;

                        // An AsyncPip_RefToTimeline_PlayItem base with no block data gives -1 here. The header
                        // fails instead of reading a block that does not exist.
                        int lastBlockDataIdx = baseHeader.NumOfPiPBlockDataEntries - 1;
                        if (-1 == lastBlockDataIdx)
                        {
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("InvalidPinPBlockData"), baseHeader.NumOfPiPBlockDataEntries);
                            return res;
                        }

                        // Only the last block of the base is used. Its position and scale type
                        // carry over into one new block starting at this play item's IN time.
                        PipMetadata.PipBlockHeader.PipBlockData lastBlockData = baseHeader.GetPiPCompositionByIdx(lastBlockDataIdx);

                        // Get primary video attribute.
                        VideoAsset priVideo = GetPrimaryVideo(pmg, pi);
                        if (null == priVideo)
                        {
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPPrimaryVideo"), pi.ID);
                            return res;
                        }

                        // Get Clip stream idx by using VIdeo id (for secondary video)
                        int clipIdx = GetClipIdxBySecondaryVideoID(pmg, pi, pipHeader.RefToSecVideoStreamId);
                        if (-1 == clipIdx)
                        {
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                            return res;
                        }

                        // Get secondary video attribute.
                        VideoAsset secVideo = GetSecondaryVideo(pmg, spi, clipIdx);
                        if (null == secVideo)
                        {
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                            return res;
                        }

                        // Starting at the play item's IN time aligns the header with a timeline
                        // that follows the play item.
                        PipMetadata.PipBlockHeader.PipBlockData firstBlockData = new PipMetadata.PipBlockHeader.PipBlockData(pi.IN_time);

                        // The clamping works as in the SubPath branch: a position at or beyond the
                        // primary's size becomes size minus one.
                        if (priVideo.VerticalSize <= lastBlockData.PiPVerticalPosition)
                        {
                            firstBlockData.PiPVerticalPosition = (ushort)(priVideo.VerticalSize - 1);
                        }
                        else
                        {
                            firstBlockData.PiPVerticalPosition = lastBlockData.PiPVerticalPosition;
                        }

                        if (priVideo.HorizontalSize <= lastBlockData.PiPHorizontalPosition)
                        {
                            firstBlockData.PiPHorizontalPosition = (ushort)(priVideo.HorizontalSize - 1);
                        }
                        else
                        {
                            firstBlockData.PiPHorizontalPosition = lastBlockData.PiPHorizontalPosition;
                        }

                        // The same scale-table check decides whether the last block's scale type
                        // can be carried over.
                        Size scaleFactor = PiPMetadataLib.GetScaleSize(priVideo, secVideo, lastBlockData.PiPScaleType);
                        if (false == scaleFactor.IsEmpty)
                        {
                            firstBlockData.PiPScaleType = lastBlockData.PiPScaleType;
                        }

                        pipHeader.AddPiPTimeStamp(firstBlockData);
                    }
                    else
                    {
                        // A base whose timeline type is neither of the two async types fails, and
                        // the message names the play item reference.
                        res.Message = string.Format(MessageResourceAccessor.GetMessage("InvalidPinPTimeLineType"), pipHeader.RefToPlayItemId);
                        return res;
                    }
                }
            }

            // Success is set only after every header has been visited without an early return.
            res.Code = AuthAppResultCode.Success;
            return res;
        }

        /// <summary>
        /// Restructure TimeStamp on PiPMetadata
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="playList">PlayList object</param>
        /// <param name="pipMeta">PiPMetadata object</param>
        /// <returns>Restructure PiPMetadata TimeStamp result</returns>
        private static AuthAppResult RestructurePiPMetadata_TimeStamp(ProjectMng pmg, PlayList playList, ref PipMetadata pipMeta)
        {
            // This pass needs every header to have a non-Reserved timeline type, because a
            // Reserved header reaches the default branch and fails.
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            for (int pipheaderIdx = 0; pipheaderIdx < pipMeta.NumOfPiPBlockHeaderEntries; pipheaderIdx++)
            {
                uint pipInTimeStamp;
                uint pipOutTimeStamp;

                // remainList starts with every block timestamp of the header. Timestamps inside a
                // valid window are taken out of it, and whatever is left gets deleted from the
                // header at the end.
                ArrayList remainList = new ArrayList();
                PipMetadata.PipBlockHeader pipHeader = pipMeta.GetPiPInfoByIdx(pipheaderIdx);
                for (int pipDataIdx = 0; pipDataIdx < pipHeader.NumOfPiPBlockDataEntries; pipDataIdx++)
                {
                    PipMetadata.PipBlockHeader.PipBlockData pipBlockData = pipHeader.GetPiPCompositionByIdx(pipDataIdx);
                    remainList.Add(pipBlockData.PiPTimeStamp);
                }

                // Check the valid(cross) time.
                PlayItem pi = playList.GetPlayItemByIdx(pipHeader.RefToPlayItemId);
                SubPlayItem spi = ClipStreamLib.GetSubPlayItemByStreamIdx(pi, StreamType.SecondaryVideo, pipHeader.RefToSecVideoStreamId, pmg);
                spi = playList.GetSubPathByID(spi.ParentObjectID).GetSubPlayItemByID(spi.ID);               

                switch (pipHeader.PipTimelineType)
                {
                    case PipTimelineType.SyncPip_RefToTimeline_PlayItem:
                        {
                            // For a sync header, each sub play item in this sub path that is
                            // synced to RefToPlayItemId gives its own window. A timestamp inside
                            // any of these windows is kept. The walk stops at the first -1 ID.
                            SubPath subPath = pmg.GetSubPath(spi.ParentObjectID) as SubPath;
                            if (null == subPath)
                            {
                                res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindSubPath"), spi.ParentObjectID);
                                return res;
                            }

                            for (int subPlayItemIdx = 0; subPlayItemIdx < subPath.Number_of_SubPlayItems; ++subPlayItemIdx)
                            {
                                long id = subPath.GetSubPlayItemIDByIdxSameSyncPI(pipHeader.RefToPlayItemId, subPlayItemIdx);
                                if (-1 == id)
                                {
                                    break;
                                }
                                SubPlayItem subPlayItem = pmg.GetSubPlayItem(id) as SubPlayItem;
                                subPlayItem = playList.GetSubPathByID(subPlayItem.ParentObjectID).GetSubPlayItemByID(subPlayItem.ID);
                                if (null == subPlayItem)
                                {
                                    res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindSubPlayItem"), id);
                                    return res;
                                }

                                // A window starts at the sub play item's IN time. If the sub play
                                // item ends before the play item does, the window ends at that IN
                                // time plus the secondary clip's duration. Otherwise it ends at
                                // the play item's OUT time.
                                pipInTimeStamp = subPlayItem.SubPlayItem_IN_time;
                                // The last primary subpi is on async with playItem. So, check sec pi OUT time.
                                if (subPlayItem.SubPlayItem_OUT_time < pi.OUT_time)
                                {
                                    int clipIdx = GetClipIdxBySecondaryVideoID(pmg, pi, pipHeader.RefToSecVideoStreamId);
                                    if (-1 == clipIdx)
                                    {
                                        res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                                        return res;
                                    }

                                    VideoAsset secVideo = GetSecondaryVideo(pmg, subPlayItem, clipIdx);
                                    if (null == secVideo)
                                    {
                                        res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                                        return res;
                                    }

                                    ClipStreamInfo clipStreamInfo = GetClipStreamInfo(pmg, subPlayItem, clipIdx);

                                    // The clip duration, in PTS units, is converted to a time code
                                    // at the secondary's frame rate and drop-frame setting, and
                                    // then to STC units so it can be added to the IN time.
                                    TCFrameMode frameMode = ClipStreamLib.ConvFrameRate(secVideo.FrameRateCode);
                                    TimeCode tc = TimeConverter.PTSToTimeCode(clipStreamInfo.TimeInf.Duration, frameMode, secVideo.IsDropFrame);
                                    uint stc = TimeConverter.TimeCodeToSTC(tc, frameMode, secVideo.IsDropFrame);

                                    pipOutTimeStamp = subPlayItem.SubPlayItem_IN_time + stc;
                                }
                                else
                                {
                                    pipOutTimeStamp = pi.OUT_time;
                                }

                                for (int pipDataIdx = 0; pipDataIdx < pipHeader.NumOfPiPBlockDataEntries; pipDataIdx++)
                                {
                                    PipMetadata.PipBlockHeader.PipBlockData blockData = pipHeader.GetPiPCompositionByIdx(pipDataIdx);
                                    // Both ends of the window are inclusive. Example: for IN 1000
                                    // and OUT 5000, the timestamps 1000 and 5000 are kept and 5001
                                    // is deleted.
                                    if (pipInTimeStamp <= blockData.PiPTimeStamp && blockData.PiPTimeStamp <= pipOutTimeStamp)
                                    {
                                        // ArrayList.Remove compares the boxed uint values with
                                        // Equals, removes the first equal value, and does nothing
                                        // when that value is no longer in the list.
                                        remainList.Remove(blockData.PiPTimeStamp);
                                    }
                                }

                            }

                            break;
                        }

                    case PipTimelineType.AsyncPip_RefToTimeline_SubPath:
                        {
                            // An async sub-path header needs the secondary clip's length, so the
                            // clip index and asset are resolved as in the sync case, but only for
                            // the header's own sub play item.
                            int clipIdx = GetClipIdxBySecondaryVideoID(pmg, pi, pipHeader.RefToSecVideoStreamId);
                            if (-1 == clipIdx)
                            {
                                res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                                return res;
                            }

                            VideoAsset secVideo = GetSecondaryVideo(pmg, spi, clipIdx);
                            if (null == secVideo)
                            {
                                res.Message = string.Format(MessageResourceAccessor.GetMessage("CouldNotFindPinPSecondaryVideo"), pipHeader.RefToSecVideoStreamId);
                                return res;
                            }

                            ClipStreamInfo clipStreamInfo = GetClipStreamInfo(pmg, spi, clipIdx);

                            // The duration conversion is the same as in the sync case: PTS to time
                            // code to STC, using the secondary's frame rate and drop-frame flag.
                            TCFrameMode frameMode = ClipStreamLib.ConvFrameRate(secVideo.FrameRateCode);
                            TimeCode tc = TimeConverter.PTSToTimeCode(clipStreamInfo.TimeInf.Duration, frameMode, secVideo.IsDropFrame);
                            uint stc = TimeConverter.TimeCodeToSTC(tc, frameMode, secVideo.IsDropFrame);

                            // An AsyncPip_RefToTimeline_SubPath header is valid from its sub play item's IN
                            // time for the length of the secondary clip.
                            pipInTimeStamp = spi.SubPlayItem_IN_time;
                            pipOutTimeStamp = spi.SubPlayItem_IN_time + stc;

                            for (int pipDataIdx = 0; pipDataIdx < pipHeader.NumOfPiPBlockDataEntries; pipDataIdx++)
                            {
                                PipMetadata.PipBlockHeader.PipBlockData blockData = pipHeader.GetPiPCompositionByIdx(pipDataIdx);
                                if (pipInTimeStamp <= blockData.PiPTimeStamp && blockData.PiPTimeStamp <= pipOutTimeStamp)
                                {
                                    remainList.Remove(blockData.PiPTimeStamp);
                                }
                            }


                            break;
                        }

                    case PipTimelineType.AsyncPip_RefToTimeline_PlayItem:
                        {
                            // An AsyncPip_RefToTimeline_PlayItem header follows the play item, so only timestamps
                            // within its IN..OUT range are kept.
                            pipInTimeStamp = pi.IN_time;
                            pipOutTimeStamp = pi.OUT_time;

                            // There is no video lookup here, since the window is taken directly
                            // from the play item's own times.
                            for (int pipDataIdx = 0; pipDataIdx < pipHeader.NumOfPiPBlockDataEntries; pipDataIdx++)
                            {
                                PipMetadata.PipBlockHeader.PipBlockData blockData = pipHeader.GetPiPCompositionByIdx(pipDataIdx);
                                if (pipInTimeStamp <= blockData.PiPTimeStamp && blockData.PiPTimeStamp <= pipOutTimeStamp)
                                {
                                    remainList.Remove(blockData.PiPTimeStamp);
                                }
                            }

                            break;
                        }

                    default:
                        {
                            // Reserved and any other unhandled timeline type end the pass with
                            // Error, naming the play item reference.
                            res.Message = string.Format(MessageResourceAccessor.GetMessage("InvalidPinPTimeLineType"), pipHeader.RefToPlayItemId);
                            return res;
                        }
                }

                // Deletes the leftover timestamps from the header by value. Example: with blocks
                // at 1000, 3000 and 9000 and a window of 1000..5000, only 9000 remains in the
                // list, so that block is removed.
                for (int timeStampIdx = 0; timeStampIdx < remainList.Count; timeStampIdx++)
                {
                    pipHeader.RemovePiPTimeStamp((uint)remainList[timeStampIdx]);
                }
                
            }

            // Success is set only after every header has been trimmed.
            res.Code = AuthAppResultCode.Success;
            return res;
        }

        /// <summary>
        /// Get previous PinP header
        /// </summary>
        /// <param name="pmg">Project manager object</param>
        /// <param name="pl">PlayList object</param>
        /// <param name="searchIdx">PinP index</param>
        /// <returns>PinP header</returns>
        private static PipMetadata.PipBlockHeader GetPreviousAsyncPiPHeader(ProjectMng pmg, PlayList pl, int searchIdx)
        {
            // null means no earlier header qualifies, and the caller then starts a new sub-path
            // timeline.
            PipMetadata.PipBlockHeader ret = null;

            // The metadata is read again from the playlist's extension data, and the header at
            // searchIdx is looked up in it.
            PipMetadata pipMeta = (PipMetadata)(pl.ExtensionData);
            PipMetadata.PipBlockHeader currHeader = pipMeta.GetPiPInfoByIdx(searchIdx);
            // The current header's sub play item and secondary clip index are resolved once,
            // before the backward scan compares earlier headers against them.
            PlayItem currPlayItem = pl.GetPlayItemByIdx(currHeader.RefToPlayItemId);
            SubPlayItem currSubPlayItem = ClipStreamLib.GetSubPlayItemByStreamIdx(currPlayItem, StreamType.SecondaryVideo, currHeader.RefToSecVideoStreamId, pmg);
            int currClipIdx = GetClipIdxBySecondaryVideoID(pmg, currPlayItem, currHeader.RefToSecVideoStreamId);
            // The scan runs from searchIdx - 1 down to 0, so the nearest earlier match wins.
            // Example: if header 3 is being resolved, header 2 is a sync header and header 1 is
            // async with the same sub play item and clip index, header 1 is returned.
            for (int baseHeaderIdx = searchIdx - 1; 0 <= baseHeaderIdx; baseHeaderIdx--)
            {
                PipMetadata.PipBlockHeader baseHeader = pipMeta.GetPiPInfoByIdx(baseHeaderIdx);
                
                if (PipTimelineType.AsyncPip_RefToTimeline_PlayItem == baseHeader.PipTimelineType ||
                    PipTimelineType.AsyncPip_RefToTimeline_SubPath == baseHeader.PipTimelineType)
                {
                    PlayItem basePlayItem = pl.GetPlayItemByIdx(baseHeader.RefToPlayItemId);
                    SubPlayItem baseSubPlayItem = ClipStreamLib.GetSubPlayItemByStreamIdx(basePlayItem, StreamType.SecondaryVideo, baseHeader.RefToSecVideoStreamId, pmg);
                    // Sub play items are compared by the ID that GetSubPlayItemByStreamIdx
                    // returns. The clip index must also be found (not -1) and equal the current
                    // header's.
                    if (baseSubPlayItem.ID == currSubPlayItem.ID)
                    {
                        int clipIdx = GetClipIdxBySecondaryVideoID(pmg, basePlayItem, baseHeader.RefToSecVideoStreamId);
                        if (-1 != clipIdx && clipIdx == currClipIdx)
                        {
                            ret = baseHeader;
                            break;
                        }
                    }
                }
            }

            return ret;
        }
    }
}
