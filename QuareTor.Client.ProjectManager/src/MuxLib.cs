/*
 * Decides, for an edited PlayItem, SubPlayItem or ClipInfo, which assets must be updated
 * afterwards. It returns an ArrayList of UpdateObject entries, each holding an asset ID, its
 * object type and TSUpdateFlag. IsNeedUpdateCheck tells a caller which object types
 * GetUpdateObjectList handles. GetUpdateObjectList casts the old and new objects to that type and
 * hands them to one per-type builder. Each builder lists the edited object, then compares old and
 * new fields in a fixed order and stops at the first change that matters. The ClipInfo path goes
 * down through stream counts, stream start offsets and per-codec video and audio fields, and any
 * single differing field makes two clips count as different.
 */
using System.Collections;

using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;

using QuareTor.Common;
using QuareTor.Common.Error;

namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// 多重化ライブラリクラス
    /// </summary>
    public class MuxLib
    {
        /// <summary>
        /// One entry of the result list. Because it is a struct, each ArrayList.Add boxes a copy.
        /// The builders can therefore reuse one local and overwrite its fields between adds without
        /// changing entries already in the list.
        /// </summary>
        public struct UpdateObject
        {
            public long AssetID;
            public ObjectType objectType;
            /// <summary>
            /// Defaults to false. The builders set it to true on each ClipInfo entry they add for a
            /// changed property. The reused local is never reset, so once set it stays true on any
            /// later entry from the same call.
            /// </summary>
            public bool TSUpdateFlag;
        }

        /// <summary>
        /// Holds no state, since every method of the class is static.
        /// </summary>
        public MuxLib()
        {}

        /// <summary>
        /// アップデートチェック対象のObjectTypeか
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool IsNeedUpdateCheck( ObjectType type )
        {
            // True only for the three types that GetUpdateObjectList has a case for; for any other
            // type that method returns null.
            if ( type == ObjectType.PlayItem
                || type == ObjectType.SubPlayItem
                || type == ObjectType.ClipInfo )
                return true;
            else
                return false;
        }

        /// <summary>
        /// 更新する材料を取得
        /// </summary>
        /// <param name="oldObject"></param>
        /// <param name="newObject"></param>
        /// <param name="objType"></param>
        /// <param name="clipInfo"></param>
        public static System.Collections.ArrayList GetUpdateObjectList( object oldObject, object newObject, ObjectType objType, ClipInfo clipInfo )
        {
            // Stays null for a type outside the three cases, so a caller gets null rather than an
            // empty list. Checking with IsNeedUpdateCheck first avoids that.
            System.Collections.ArrayList list = null;
            switch(objType)
            {
            case ObjectType.PlayItem:
                // The casts throw if an object is of a type other than the one objType names.
                // clipInfo goes only to the PlayItem and SubPlayItem builders; the ClipInfo
                // builder works from the new object itself.
                list = GetUpdateObjectListFromPlayItem( (PlayItem)oldObject, (PlayItem)newObject, clipInfo );
                break;
            case ObjectType.SubPlayItem:
                list = GetUpdateObjectListFromSubPlayItem( (SubPlayItem)oldObject, (SubPlayItem)newObject, clipInfo );
                break;
            case ObjectType.ClipInfo:
                list = GetUpdateObjectListFromClipInfo( (ClipInfo)oldObject, (ClipInfo)newObject );
                break;
            default:
                break;
            }
			return list;
        }
        /// <summary>
        /// The PlayItem is added first with TSUpdateFlag false. If the angle fields changed, or the
        /// connection condition changed to anything but NotSeamless, the builder then adds the
        /// input clipInfo (when given) and each angle's ClipInfo, all flagged. Example:
        /// Number_of_angles goes from 2 to 3 with clipInfo set, which gives the PlayItem, clipInfo
        /// and three angle ClipInfos, five entries in all.
        /// </summary>
        private static System.Collections.ArrayList GetUpdateObjectListFromPlayItem( PlayItem oldPlayItem, PlayItem newPlayItem, ClipInfo clipInfo )
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            UpdateObject updateObj = new UpdateObject();

            //new
            updateObj.AssetID = newPlayItem.ID;
            // Added before any comparison, so every list from this builder has the PlayItem at
            // index 0, even when nothing else changed.
            updateObj.objectType = ObjectType.PlayItem;
            list.Add( updateObj );
            
            //MultiAngle判定
            if(oldPlayItem.Is_multi_angle != newPlayItem.Is_multi_angle ||
               oldPlayItem.Number_of_angles != newPlayItem.Number_of_angles ||
               oldPlayItem.Is_different_audios != newPlayItem.Is_different_audios)
            {
                //入力ClipInfo
                if( clipInfo != null )
                {
                    // clipInfo may be null; in that case only the angle ClipInfos are added.
                    updateObj.AssetID = clipInfo.ID;
                    updateObj.objectType = ObjectType.ClipInfo;
                    updateObj.TSUpdateFlag = true;
                    list.Add( updateObj );
                }
                //Angle分各ClipInfo
                for(int i = 0; i < newPlayItem.Number_of_angles; i ++)
                {
                    // Indexes 0 to Number_of_angles - 1 of the new PlayItem are read, so the new
                    // angle layout decides which ClipInfos are refreshed. With zero angles the
                    // loop adds nothing.
                    PlayItem.Angle angle = newPlayItem.GetAngle(i);
                    updateObj.AssetID = angle.ClipInfoID;
                    updateObj.objectType = ObjectType.ClipInfo;
                    updateObj.TSUpdateFlag = true;
                    list.Add( updateObj );
                }
                // Returning here stops the later branches from adding the same ClipInfos a second
                // time.
                return list;       //処理終了
            }
            else if(oldPlayItem.Connection_condition != newPlayItem.Connection_condition
                 && newPlayItem.Connection_condition != ConnectionCondition.NotSeamless)
            {
                //入力ClipInfo
                if( clipInfo != null )
                {
                    // Reached only when the angle fields are unchanged and the condition moved to
                    // a value other than NotSeamless. A change back to NotSeamless falls through
                    // to the last branch instead.
                    updateObj.AssetID = clipInfo.ID;
                    updateObj.objectType = ObjectType.ClipInfo;
                    updateObj.TSUpdateFlag = true;
                    list.Add( updateObj );
                }
                //Angle分各ClipInfo
                for(int i = 0; i < newPlayItem.Number_of_angles; i ++)
                {
                    PlayItem.Angle angle = newPlayItem.GetAngle(i);
                    updateObj.AssetID = angle.ClipInfoID;
                    updateObj.objectType = ObjectType.ClipInfo;
                    updateObj.TSUpdateFlag = true;
                    list.Add( updateObj );
                }
                return list;       //処理終了
            }
            else
            {
                // Is_seamless_angle_changeに変更があった
                if( oldPlayItem.Is_seamless_angle_change != newPlayItem.Is_seamless_angle_change )
                {
                    //入力ClipInfo
                    if( clipInfo != null )
                    {
                        // When only Is_seamless_angle_change differs, just the input clipInfo is
                        // flagged and the angle ClipInfos are left out. With no clipInfo, the list
                        // holds only the PlayItem.
                        updateObj.AssetID = clipInfo.ID;
                        updateObj.objectType = ObjectType.ClipInfo;
                        updateObj.TSUpdateFlag = true;
                        list.Add( updateObj );
                    }
                    return list;       //処理終了
                }

                //ストリーム数判定
                IsSameStreamNumInStnTable( oldPlayItem.GetSTN_table, newPlayItem.GetSTN_table );
            }

            // Reached when none of the tested fields changed; the list then holds only the
            // PlayItem entry.
            return list;
        }
        /// <summary>
        /// Adds the SubPlayItem, then adds the input clipInfo flagged only when
        /// Sp_Connection_Condition differs and clipInfo is not null. Otherwise the result is the
        /// single SubPlayItem entry.
        /// </summary>
        private static System.Collections.ArrayList GetUpdateObjectListFromSubPlayItem( SubPlayItem oldSubPlayItem, SubPlayItem newSubPlayItem, ClipInfo clipInfo )
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            UpdateObject updateObj = new UpdateObject();

            //new
            updateObj.AssetID = newSubPlayItem.ID;
            updateObj.objectType = ObjectType.SubPlayItem;
            list.Add( updateObj );

            //SubPlayItem_Connection_Condition
            if( oldSubPlayItem.Sp_Connection_Condition != newSubPlayItem.Sp_Connection_Condition )
            {
                if( clipInfo != null )
                {
                    updateObj.TSUpdateFlag = true;
                    updateObj.AssetID = clipInfo.ID;
                    updateObj.objectType = ObjectType.ClipInfo;
                    list.Add( updateObj );
                }
            }

            return list;
        }
        /// <summary>
        /// Always returns exactly one entry, the new ClipInfo; the checks only decide whether its
        /// TSUpdateFlag is true. They run in the order ApplicationType, TSRecordingRate, stream
        /// counts, Offset, OffsetFromVideo, then stream fields, and stop at the first difference.
        /// The per-stream walks therefore run only when the cheaper checks find nothing.
        /// </summary>
        private static System.Collections.ArrayList GetUpdateObjectListFromClipInfo( ClipInfo oldClipInfo, ClipInfo newClipInfo )
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            UpdateObject updateObj = new UpdateObject();

            //new
            updateObj.AssetID = newClipInfo.ID;
            // Not added yet, unlike in the other builders. It is added once, in whichever branch
            // ends the method, after the flag has been decided.
            updateObj.objectType = ObjectType.ClipInfo;

            //ApplicationType
            if( oldClipInfo.ApplicationType != newClipInfo.ApplicationType)
            {
                updateObj.TSUpdateFlag = true;
                list.Add( updateObj );
                return list;       //処理終了
            }
            //TSRecordingRate
            if( oldClipInfo.TSRecordingRate != newClipInfo.TSRecordingRate )
            {
                updateObj.TSUpdateFlag = true;
                list.Add( updateObj );
                return list;       //処理終了
            }
            //ストリーム数判定
            else if( !IsSameStreamNumInClipInfo( oldClipInfo, newClipInfo ) )
            {
                // Stream counts are checked before the per-stream comparisons below, so those
                // comparisons only see clips whose reported counts agree.
                updateObj.TSUpdateFlag = true;
                list.Add( updateObj );
                return list;       //処理終了
            }
            //PresentationStartTime判定
            else if( IsUpDatePresentationStartTime( oldClipInfo, newClipInfo ) )
            {
                updateObj.TSUpdateFlag = true;
                list.Add( updateObj );
                return list;       //処理終了
            }
            //ストリーム情報判定
            else if( IsUpDateStreamPresentationStartTime( oldClipInfo, newClipInfo ) )
            {
                updateObj.TSUpdateFlag = true;
                list.Add( updateObj );
                return list;       //処理終了
            }
            //ストリーム情報判定
            else if( !IsSameStream( oldClipInfo, newClipInfo ) )
            {
                updateObj.TSUpdateFlag = true;
                list.Add( updateObj );
                return list;       //処理終了
            }
            else
            {
                // No tested field changed, so the ClipInfo is still listed, with TSUpdateFlag
                // false.
                list.Add( updateObj );
            }

            return list;
        }

        /// <summary>
        /// Is ,both ClipInfo have same number of streams?( both ClipInfo are of same title?)
        /// </summary>
        /// <param name="oldStnTable"></param>
        /// <param name="newStnTable"></param>
        /// <returns></returns>
        private static bool IsSameStreamNumInStnTable( PlayItem.STN_table oldStnTable, PlayItem.STN_table newStnTable )
        {
            // Compares the six entry counts of the two STN tables in turn. Returns false at the
            // first one that differs, and true only when all six match.
            if( oldStnTable.Number_of_video_stream_entries != newStnTable.Number_of_video_stream_entries )
                return false;
            else if( oldStnTable.Number_of_primary_audio_stream_entries != newStnTable.Number_of_primary_audio_stream_entries )
                return false;
            else if( oldStnTable.Number_of_PG_textST_stream_entries != newStnTable.Number_of_PG_textST_stream_entries )
                return false;
            else if( oldStnTable.Number_of_IG_stream_entries != newStnTable.Number_of_IG_stream_entries )
                return false;
            else if( oldStnTable.Number_of_secondary_audio_stream_entries != newStnTable.Number_of_secondary_audio_stream_entries )
                return false;
            else if( oldStnTable.Number_of_secondary_video_stream_entries != newStnTable.Number_of_secondary_video_stream_entries )
                return false;

            return true;
        }

        /// <summary>
        /// Is ,both ClipInfo have same number of streams?( both ClipInfo are of same title?)
        /// </summary>
        /// <param name="oldClipInfo"></param>
        /// <param name="newClipInfo"></param>
        /// <returns></returns>
        private static bool IsSameStreamNumInClipInfo( ClipInfo oldClipInfo, ClipInfo newClipInfo )
        {
            // Checks video, primary audio, PG, IG, TextST and secondary audio counts in that
            // order; true only when all six are equal.
            if( oldClipInfo.VideoStreamNum != newClipInfo.VideoStreamNum )
                return false;
            else if( oldClipInfo.PrimaryAudioStreamNum != newClipInfo.PrimaryAudioStreamNum )
                return false;
            else if( oldClipInfo.PGStreamNum != newClipInfo.PGStreamNum )
                return false;
            else if( oldClipInfo.IGStreamNum != newClipInfo.IGStreamNum )
                return false;
            else if( oldClipInfo.TextSTStreamNum != newClipInfo.TextSTStreamNum )
                return false;
            else if( oldClipInfo.SecondaryAudioStreamNum != newClipInfo.SecondaryAudioStreamNum )
                return false;

            return true;
        }
        
        /// <summary>
        /// PresentationStartTimeに変更があったかを判定
        /// </summary>
        /// <param name="oldClipInfo"></param>
        /// <param name="newClipInfo"></param>
        /// <returns>true：変更あり</returns>
        private static bool IsUpDatePresentationStartTime( ClipInfo oldClipInfo, ClipInfo newClipInfo )
        {
            // The arrays are indexed by ClipStreamType value. The loop covers PrimaryAudio through
            // SecondaryAudio, with the + 1 making SecondaryAudio inclusive.
            ArrayList [] oldArray = oldClipInfo.GetClipStreamInfList();
            ArrayList [] newArray = newClipInfo.GetClipStreamInfList();
            for( int i = (int)ClipStreamType.PrimaryAudio; i < (int)ClipStreamType.SecondaryAudio + 1; i++ )
            {
                ArrayList oldList = oldArray[i];
                ArrayList newList = newArray[i];

                // Only indexes present in both lists are compared, so streams added or removed at
                // the end are ignored here. Example: old 2 streams, new 3, and j runs 0 and 1.
                // When called from GetUpdateObjectListFromClipInfo, the count check has already
                // run.
                for( int j = 0; j < newList.Count && j < oldList.Count; j++ )
                {
                    // A differing TimeInf.Offset at any shared position returns true at once.
                    if ( ((ClipStreamInfo)oldList[j]).TimeInf.Offset != ((ClipStreamInfo)newList[j]).TimeInf.Offset )
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// StreamPresentationStartTimeに変更があったかを判定
        /// </summary>
        /// <param name="oldClipInfo"></param>
        /// <param name="newClipInfo"></param>
        /// <returns>true：変更あり</returns>
        private static bool IsUpDateStreamPresentationStartTime( ClipInfo oldClipInfo, ClipInfo newClipInfo )
        {
            // Same walk over the same stream types as IsUpDatePresentationStartTime, but it
            // compares TimeInf.OffsetFromVideo instead.
            ArrayList [] oldArray = oldClipInfo.GetClipStreamInfList();
            ArrayList [] newArray = newClipInfo.GetClipStreamInfList();
            for( int i = (int)ClipStreamType.PrimaryAudio; i < (int)ClipStreamType.SecondaryAudio + 1; i++ )
            {
                ArrayList oldList = oldArray[i];
                ArrayList newList = newArray[i];

                for( int j = 0; j < newList.Count && j < oldList.Count; j++ )
                {
                    if ( ((ClipStreamInfo)oldList[j]).TimeInf.OffsetFromVideo != ((ClipStreamInfo)newList[j]).TimeInf.OffsetFromVideo )
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Is both ClipInfo have same stream informations?
        /// </summary>
        /// <param name="oldClipInfo"></param>
        /// <param name="newClipInfo"></param>
        /// <returns></returns>
        private static bool IsSameStream( ClipInfo oldClipInfo, ClipInfo newClipInfo )
        {
            //View Video Stream
            if( !IsSameVideoStream( oldClipInfo.GetClipStreamInfoArrayByStreamType( ClipStreamType.Video ), 
                                    newClipInfo.GetClipStreamInfoArrayByStreamType( ClipStreamType.Video ) ) )
                return false;
            
            //View Audio Stream
            if( !IsSameAudioStream( oldClipInfo.GetClipStreamInfoArrayByStreamType( ClipStreamType.PrimaryAudio ), 
                                    newClipInfo.GetClipStreamInfoArrayByStreamType( ClipStreamType.PrimaryAudio ) ) )
                return false;

            //Secondary View Audio Stream
            if( !IsSameAudioStream( oldClipInfo.GetClipStreamInfoArrayByStreamType( ClipStreamType.SecondaryAudio ), 
                                    newClipInfo.GetClipStreamInfoArrayByStreamType( ClipStreamType.SecondaryAudio ) ) )
                return false;

            // Reached only when the video, primary audio and secondary audio lists all match;
            // other stream types are not compared field by field here.
            return true;
        }
        
        /// <summary>
        /// ビデオストリームが同じか
        /// </summary>
        /// <param name="oldStreamList"></param>
        /// <param name="newStreamList"></param>
        /// <returns></returns>
        private static bool IsSameVideoStream( ArrayList oldStreamList, ArrayList newStreamList )
        {
            // Loops over the new list's count and reads the old list at the same index. It
            // therefore relies on the old list holding at least as many entries.
            for( int i = 0; i < newStreamList.Count; i ++ )
            {
                // StreamAsset is cast to VideoAsset, so each entry of a video list must hold a
                // video asset or the cast throws.
                VideoAsset oldVideoAsset = (VideoAsset)((ClipStreamInfo)oldStreamList[i]).StreamAsset;
                VideoAsset newVideoAsset = (VideoAsset)((ClipStreamInfo)newStreamList[i]).StreamAsset;
                
                //FilePath
                if( oldVideoAsset.FilePath != newVideoAsset.FilePath )
                    return false;
                //Codec
                if( oldVideoAsset.CodingType != newVideoAsset.CodingType )
                    return false;
                //Codec別類似性チェック
                if( newVideoAsset.CodingType == CodingType.Video_MPEG2 )
                {
                    // CodingType is already known to be equal, so both assets can be cast by the
                    // new one's codec. Codecs other than MPEG2, MPEG4AVC and VC1 match on FilePath
                    // and CodingType alone.
                    if(!IsSameMpeg2VideoStream((VideoMPEG2)oldVideoAsset, (VideoMPEG2)newVideoAsset))
                        return false;
                }
                else if( newVideoAsset.CodingType == CodingType.Video_MPEG4AVC )
                {
                    if(!IsSameMpeg4VideoStream((VideoMPEG4AVC)oldVideoAsset, (VideoMPEG4AVC)newVideoAsset))
                        return false;
                }
                else if( newVideoAsset.CodingType == CodingType.Video_VC1 )
                {
                    if(!IsSameVC1VideoStream((VideoVC1)oldVideoAsset, (VideoVC1)newVideoAsset))
                        return false;
                }
            }

            // An empty new list returns true without comparing anything.
            return true;
        }

        /// <summary>
        /// 音声ストリームが同じか
        /// </summary>
        /// <param name="oldStreamList"></param>
        /// <param name="newStreamList"></param>
        /// <returns></returns>
        private static bool IsSameAudioStream( ArrayList oldStreamList, ArrayList newStreamList )
        {
            // Same index-by-index walk as IsSameVideoStream, so the old list must be at least as
            // long as the new one.
            for( int i = 0; i < newStreamList.Count; i ++ )
            {
                AudioAsset oldAudioAsset = (AudioAsset)((ClipStreamInfo)oldStreamList[i]).StreamAsset;
                AudioAsset newAudioAsset = (AudioAsset)((ClipStreamInfo)newStreamList[i]).StreamAsset;
                
                //FilePath
                if( oldAudioAsset.FilePath != newAudioAsset.FilePath )
                    return false;
                //Codec
                if( oldAudioAsset.CodingType != newAudioAsset.CodingType )
                    return false;
                //SamplingFrequency
                if( oldAudioAsset.SamplingFrequency != newAudioAsset.SamplingFrequency )
                    return false;
                //Language
                if( oldAudioAsset.LanguageCode != newAudioAsset.LanguageCode )
                    return false;
                //Codec別類似性チェック
                if( newAudioAsset.CodingType == CodingType.Audio_Wave )
                {
                    // Only Wave and AC3 get codec-specific checks. Other audio codecs match on
                    // FilePath, CodingType, SamplingFrequency and LanguageCode alone.
                    if(!IsSameWaveAudioStream((AudioWave)oldAudioAsset, (AudioWave)newAudioAsset))
                        return false;
                }
                else if( newAudioAsset.CodingType == CodingType.Audio_AC3 )
                {
                    if(!IsSameAC3AudioStream((AudioAC3)oldAudioAsset, (AudioAC3)newAudioAsset))
                        return false;
                }
            }

            // Also true for an empty new list.
            return true;
        }

        /// <summary>
        /// MPEG2 Videoストリームが同じか
        /// </summary>
        /// <param name="oldMpeg2Asset"></param>
        /// <param name="newMpeg2Asset"></param>
        /// <returns></returns>
        private static bool IsSameMpeg2VideoStream( VideoMPEG2 oldMpeg2Asset, VideoMPEG2 newMpeg2Asset )
        {
            //VideoFormat
            if( oldMpeg2Asset.VideoFormat != newMpeg2Asset.VideoFormat )
                return false;
            //FrameRateCode
            if( oldMpeg2Asset.FrameRateCode != newMpeg2Asset.FrameRateCode )
                return false;
            //AspectRatio
            if( oldMpeg2Asset.AspectRatioCode != newMpeg2Asset.AspectRatioCode )
                return false;
            //ClosedCaption
            if( oldMpeg2Asset.ClosedCaptionInsertFlag != newMpeg2Asset.ClosedCaptionInsertFlag )
                return false;
            //Profile & Level
            if( oldMpeg2Asset.ProfileAndLevel != newMpeg2Asset.ProfileAndLevel )
                return false;

            //ClosedCaption
            if( oldMpeg2Asset.ClosedCaptionInfo.Lauguage != newMpeg2Asset.ClosedCaptionInfo.Lauguage )
                return false;
            // Each ClosedCaptionInfo field is compared even when ClosedCaptionInsertFlag is false
            // on both sides, so caption settings alone can make the streams differ.
            if( oldMpeg2Asset.ClosedCaptionInfo.bLine21Number != newMpeg2Asset.ClosedCaptionInfo.bLine21Number )
                return false;
            if( oldMpeg2Asset.ClosedCaptionInfo.CaptionServiceNumber != newMpeg2Asset.ClosedCaptionInfo.CaptionServiceNumber )
                return false;
            if( oldMpeg2Asset.ClosedCaptionInfo.bEasyReader != newMpeg2Asset.ClosedCaptionInfo.bEasyReader )
                return false;
            if( oldMpeg2Asset.ClosedCaptionInfo.bWideAspectRatio != newMpeg2Asset.ClosedCaptionInfo.bWideAspectRatio )
                return false;


            // True only when all five stream fields and all five caption fields match.
            return true;
        }
        
        /// <summary>
        /// MPEG4 Videoストリームが同じか
        /// </summary>
        /// <param name="oldMpeg4Asset"></param>
        /// <param name="newMpeg4Asset"></param>
        /// <returns></returns>
        private static bool IsSameMpeg4VideoStream( VideoMPEG4AVC oldMpeg4Asset, VideoMPEG4AVC newMpeg4Asset )
        {
            //VideoFormat
            if( oldMpeg4Asset.VideoFormat != newMpeg4Asset.VideoFormat )
                return false;
            //FrameRateCode
            if( oldMpeg4Asset.FrameRateCode != newMpeg4Asset.FrameRateCode )
                return false;
            //AspectRatio
            if( oldMpeg4Asset.AspectRatioCode != newMpeg4Asset.AspectRatioCode )
                return false;
            //ClosedCaption
            if( oldMpeg4Asset.ClosedCaptionInsertFlag != newMpeg4Asset.ClosedCaptionInsertFlag )
                return false;
            //Profile
            if( oldMpeg4Asset.Profile != newMpeg4Asset.Profile )
                return false;
            //Level
            if( oldMpeg4Asset.Level != newMpeg4Asset.Level )
                return false;
            //FrameMbsOnlyFlag
            if( oldMpeg4Asset.FrameMbsOnlyFlag != newMpeg4Asset.FrameMbsOnlyFlag )
                return false;
            //LongGOP
            if( oldMpeg4Asset.LongGOP != newMpeg4Asset.LongGOP )
                return false;

            //ClosedCaption
            if( oldMpeg4Asset.ClosedCaptionInfo.Lauguage != newMpeg4Asset.ClosedCaptionInfo.Lauguage )
                return false;
            // As in the MPEG2 check, caption details are compared whatever ClosedCaptionInsertFlag
            // holds.
            if( oldMpeg4Asset.ClosedCaptionInfo.bLine21Number != newMpeg4Asset.ClosedCaptionInfo.bLine21Number )
                return false;
            if( oldMpeg4Asset.ClosedCaptionInfo.CaptionServiceNumber != newMpeg4Asset.ClosedCaptionInfo.CaptionServiceNumber )
                return false;
            if( oldMpeg4Asset.ClosedCaptionInfo.bEasyReader != newMpeg4Asset.ClosedCaptionInfo.bEasyReader )
                return false;
            if( oldMpeg4Asset.ClosedCaptionInfo.bWideAspectRatio != newMpeg4Asset.ClosedCaptionInfo.bWideAspectRatio )
                return false;

            //AVC Descriptor
            if( oldMpeg4Asset.AVCVideoDescriptor.bConstraintSet0Flag != newMpeg4Asset.AVCVideoDescriptor.bConstraintSet0Flag )
                return false;
            // The AVC descriptor fields follow; any one that differs makes the streams count as
            // different.
            if( oldMpeg4Asset.AVCVideoDescriptor.bConstraintSet1Flag != newMpeg4Asset.AVCVideoDescriptor.bConstraintSet1Flag )
                return false;
            if( oldMpeg4Asset.AVCVideoDescriptor.bConstraintSet2Flag != newMpeg4Asset.AVCVideoDescriptor.bConstraintSet2Flag )
                return false;
            if( oldMpeg4Asset.AVCVideoDescriptor.AVCCompatibleFlags != newMpeg4Asset.AVCVideoDescriptor.AVCCompatibleFlags )
                return false;
            if( oldMpeg4Asset.AVCVideoDescriptor.bAVCStillPresent != newMpeg4Asset.AVCVideoDescriptor.bAVCStillPresent )
                return false;
            if( oldMpeg4Asset.AVCVideoDescriptor.bAVC24HourPictureFiag != newMpeg4Asset.AVCVideoDescriptor.bAVC24HourPictureFiag )
                return false;

            // AVC Timing&HDR Descriptor
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.bHRDManagementValidFlag != newMpeg4Asset.AVCTimingAndHRDDescriptor.bHRDManagementValidFlag )
                return false;
            // The timing and HRD fields, including N, K and NumUnitsInTick, are compared as stored
            // rather than as a derived frame rate. Two settings that give the same rate can still
            // count as different.
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.bPictureAndTimingIntoPreset != newMpeg4Asset.AVCTimingAndHRDDescriptor.bPictureAndTimingIntoPreset )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.b90kHzFlag != newMpeg4Asset.AVCTimingAndHRDDescriptor.b90kHzFlag )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.N != newMpeg4Asset.AVCTimingAndHRDDescriptor.N )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.K != newMpeg4Asset.AVCTimingAndHRDDescriptor.K )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.NumUnitsInTick != newMpeg4Asset.AVCTimingAndHRDDescriptor.NumUnitsInTick )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.FixedFrameRateFlag != newMpeg4Asset.AVCTimingAndHRDDescriptor.FixedFrameRateFlag )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.TemporalPOCFlag != newMpeg4Asset.AVCTimingAndHRDDescriptor.TemporalPOCFlag )
                return false;
            if( oldMpeg4Asset.AVCTimingAndHRDDescriptor.PictureToDisplayConversionFlag != 
                    newMpeg4Asset.AVCTimingAndHRDDescriptor.PictureToDisplayConversionFlag )
                return false;

            return true;
        }
        
        /// <summary>
        /// VC1 Videoストリームが同じか
        /// </summary>
        /// <param name="oldVC1Asset"></param>
        /// <param name="newVC1Asset"></param>
        /// <returns></returns>
        private static bool IsSameVC1VideoStream( VideoVC1 oldVC1Asset, VideoVC1 newVC1Asset )
        {
            // Compares eighteen VC1 fields, one per line, and returns false on the first that
            // differs. The order only affects which mismatch ends the walk, not the result.
            if (oldVC1Asset.ASPECT_RATIO != newVC1Asset.ASPECT_RATIO) return false;
            if (oldVC1Asset.ASPECT_HORIZ_SIZE!= newVC1Asset.ASPECT_HORIZ_SIZE) return false;
            if (oldVC1Asset.ASPECT_VERT_SIZE != newVC1Asset.ASPECT_VERT_SIZE) return false;
            if (oldVC1Asset.FRAMERATE_FLAG != newVC1Asset.FRAMERATE_FLAG) return false;
            if (oldVC1Asset.FRAMERATEIND != newVC1Asset.FRAMERATEIND) return false;
            if (oldVC1Asset.FRAMERATENR != newVC1Asset.FRAMERATENR) return false;
            if (oldVC1Asset.FRAMERATEDR != newVC1Asset.FRAMERATEDR) return false;
            if (oldVC1Asset.COLOR_FORMAT_FLAG != newVC1Asset.COLOR_FORMAT_FLAG) return false;
            if (oldVC1Asset.COLOR_PRIM != newVC1Asset.COLOR_PRIM) return false;
            if (oldVC1Asset.TRANCEFER_CHAR != newVC1Asset.TRANCEFER_CHAR) return false;
            if (oldVC1Asset.MATRIX_COEF != newVC1Asset.MATRIX_COEF) return false;
            if (oldVC1Asset.HRD_PARAM_FLAG != newVC1Asset.HRD_PARAM_FLAG) return false;
            if (oldVC1Asset.BufferSize != newVC1Asset.BufferSize) return false;
            if (oldVC1Asset.PANSCAN_FLAG != newVC1Asset.PANSCAN_FLAG) return false;
            if (oldVC1Asset.CODED_SIZE_FLAG != newVC1Asset.CODED_SIZE_FLAG) return false;
            if (oldVC1Asset.CODED_WIDTH != newVC1Asset.CODED_WIDTH) return false;
            if (oldVC1Asset.CODED_HEIGHT != newVC1Asset.CODED_HEIGHT) return false;
            if (oldVC1Asset.LongEPS != newVC1Asset.LongEPS) return false;


            return true;
        }


        /// <summary>
        /// WaveAudioストリームが同じか
        /// </summary>
        /// <param name="oldWaveAsset"></param>
        /// <param name="newWaveAsset"></param>
        /// <returns></returns>
        private static bool IsSameWaveAudioStream( AudioWave oldWaveAsset, AudioWave newWaveAsset )
        {
            //ChannelAssignment
            if( oldWaveAsset.ChannelAssignment != newWaveAsset.ChannelAssignment )
                return false;
            //BitsPerSample
            if( oldWaveAsset.BitsPerSample != newWaveAsset.BitsPerSample )
                return false;

            // True once ChannelAssignment and BitsPerSample agree; path, codec, sampling frequency
            // and language were already checked by IsSameAudioStream.
            return true;
        }
        
        
        /// <summary>
        /// AC3Audioストリームが同じか
        /// </summary>
        /// <param name="oldAC3Asset"></param>
        /// <param name="newAC3Asset"></param>
        /// <returns></returns>
        private static bool IsSameAC3AudioStream( AudioAC3 oldAC3Asset, AudioAC3 newAC3Asset )
        {
            //AC3Info         
            if( oldAC3Asset.AC3Info.SampleRateCode   != newAC3Asset.AC3Info.SampleRateCode)      return false;
            // Nine AC3Info fields are compared, starting with SampleRateCode, and the first
            // difference returns false.
            if( oldAC3Asset.AC3Info.Bsid             != newAC3Asset.AC3Info.Bsid )             return false;
            if( oldAC3Asset.AC3Info.BitRateCode      != newAC3Asset.AC3Info.BitRateCode)       return false;
            if( oldAC3Asset.AC3Info.DsurMod          != newAC3Asset.AC3Info.DsurMod)           return false;
            if( oldAC3Asset.AC3Info.Bsmod            != newAC3Asset.AC3Info.Bsmod)             return false;
            if( oldAC3Asset.AC3Info.NumChannels      != newAC3Asset.AC3Info.NumChannels )      return false;
            if( oldAC3Asset.AC3Info.Full_svc         != newAC3Asset.AC3Info.Full_svc)          return false;
            if( oldAC3Asset.AC3Info.LangCod          != newAC3Asset.AC3Info.LangCod)           return false;
            if( oldAC3Asset.AC3Info.LangCod2         != newAC3Asset.AC3Info.LangCod2)          return false;

            return true;
        }
    }
}
