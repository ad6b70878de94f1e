/*
 * Validates play items and sub play items. It checks that seamless angle changes have matching
 * video, and whether the angles of a seamless-angle play item carry different primary audio. It
 * also checks that a new IN or OUT time lies inside the main angle's video, that a still mode is
 * one of the accepted modes, and that a sub play item's connection condition fits. Each public
 * check builds an AuthAppResult with a failure code, logs through LogCtrl and returns early on the
 * first failing precondition, and sets Success only at the end. The audio check passes
 * isDifferentAudios by ref down a chain: per audio stream, then per angle, then a pairwise
 * compare, then a coding-type test.
 */
using System;
using System.IO;
using System.Collections;

using QuareTor.UI.Log;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;

namespace QuareTor.Engine.Stream
{
	public partial class StreamCheckRoutine
	{
		/////////////////////////////////////////////////////////////
		// Check Seamless Angle Change
		/////////////////////////////////////////////////////////////
		public static AuthAppResult ChkPlayItemIsSeamlessAngleChange( PlayItem playItem , ProjectMng pmg )
		{
			// Starts as Error, so every early return below reports failure; only running through
			// to the end turns it into Success.
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			if( !playItem.HasClip )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoClipInPlayItem );
				return retResult;
			}

			// Index 0 selects the main angle's clip.
			ClipInfo mainAngleClipInfo = ClipStreamLib.GetClipInfo( playItem , 0 , pmg );
			if( mainAngleClipInfo == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			//--- Main Angle
			if( !mainAngleClipInfo.HasVideoStream )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoVideoInClipInPlayItem );
				return retResult;
			}

			// Only whether a video entry is selected in the STN table is checked here; the asset
			// compared below comes from the clip's own video stream.
			PlayItemStreamInf mainAngleVideo = playItem.GetVideoStreamFromSTN_table( 0 );
			if( mainAngleVideo == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoSelectionOfVideoInPlayItem );
				return retResult;
			}

			// The stream asset is cast to VideoAsset, so a video stream whose asset is another
			// type throws InvalidCastException rather than returning Error.
			VideoAsset mainAngleVideoAsset = (VideoAsset)mainAngleClipInfo.VideoStream.StreamAsset;

			//--- Angle
			int numberOfAngles = playItem.Number_of_angles;
			// Runs from 1 up to and including Number_of_angles; for example, with 3 the angle
			// indexes 1, 2 and 3 are fetched and compared with index 0.
			for( int angleIdx=1 ; angleIdx<=numberOfAngles ; angleIdx++ )
			{
				ClipInfo angleClipInfo = ClipStreamLib.GetClipInfo( playItem , angleIdx , pmg );

				// A missing angle clip, or one without video, stops the loop with no error logged,
				// and the result still becomes Success; angles after it are not compared.
				if( angleClipInfo == null || !angleClipInfo.HasVideoStream )
				{
					break;
				}

				VideoAsset angleVideoAsset = (VideoAsset)angleClipInfo.VideoStream.StreamAsset;

				// The first angle whose video does not match ends the check with Error; this
				// method logs nothing for that case.
				if( !ChkPlayItemIsSeamlessAngleChangeEX( mainAngleVideoAsset , angleVideoAsset , pmg ) )
				{
					return retResult;
				}
			}

			retResult.Code = AuthAppResultCode.Success;

			return retResult;
		}

		/// <summary>
		/// Picks the comparison by the main angle's coding type and passes true as the third
		/// argument; a coding type other than MPEG-2, AVC or VC-1 always yields false.
		/// </summary>
		public static bool ChkPlayItemIsSeamlessAngleChangeEX( VideoAsset videoOfMainAngle , VideoAsset video , ProjectMng pmg )
		{
			bool retResult = false;

			switch( videoOfMainAngle.CodingType )
			{
				case CodingType.Video_MPEG2 :
					if( IsSameVideoStreamOfMpeg2( videoOfMainAngle , video , true ).IsResultSuccess )
					{
						retResult = true;
					}
					break;

				case CodingType.Video_MPEG4AVC :
					if( IsSameVideoStreamOfAvc( videoOfMainAngle , video , true ).IsResultSuccess )
					{
						retResult = true;
					}
					break;

				case CodingType.Video_VC1 :
					if( IsSameVideoStreamOfVc1( videoOfMainAngle , video , true ).IsResultSuccess )
					{
						retResult = true;
					}
					break;
			}

			return retResult;
		}

		/////////////////////////////////////////////////////////////
		// Check Different Audios
		/////////////////////////////////////////////////////////////
		public static AuthAppResult ChkPlayItemIsDifferentAudios( PlayItem playItem , ProjectMng pmng , out bool isDifferentAudios )
		{
			// Starts as Success, so a play item without seamless angle change is reported as
			// Success with isDifferentAudios false.
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Success );

			//--- Init
			isDifferentAudios = false;

			if( playItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				retResult.Code = AuthAppResultCode.Error;
				return retResult;
			}

			//---
			if( playItem.Is_seamless_angle_change )
			{
				retResult = ChkPlayItemAudioStreamIsDifferentAudios( playItem , pmng , ref isDifferentAudios );
			}
			return retResult;
		}

		/// <summary>
		/// This overload also takes a ClipInfo, which is used in place of a ProjectMng lookup
		/// wherever a clip ID equals its ID.
		/// </summary>
		public static AuthAppResult ChkPlayItemIsDifferentAudios( PlayItem playItem , ClipInfo clipInfo , ProjectMng pmng ,  out bool isDifferentAudios )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Success );

			//--- Init
			isDifferentAudios = false;

			if( playItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				retResult.Code = AuthAppResultCode.Error;
				return retResult;
			}

			//---
			if( playItem.Is_seamless_angle_change )
			{
				retResult = ChkPlayItemAudioStreamIsDifferentAudios( playItem , clipInfo , pmng , ref isDifferentAudios );
			}

			return retResult;
		}

		private static AuthAppResult ChkPlayItemAudioStreamIsDifferentAudios( PlayItem playItem , ProjectMng pmng , ref bool isDifferentAudios )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			// Element 1 of the used-stream list is read as the list of primary audio stream
			// indexes; each entry is unboxed as an int.
			ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList( pmng , playItem );
			if( usedStreamList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			ArrayList audioStreamIdxList = (ArrayList)usedStreamList[1];
			if( audioStreamIdxList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			// The main angle's audio is read from the clip named by the play item's own
			// ClipInfoID.
			ClipInfo mainAngleClipInfo = (ClipInfo)pmng.GetClipInfo( playItem.ClipInfoID );
			if( mainAngleClipInfo == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			// An empty index list skips the loop and returns Success with isDifferentAudios still
			// false.
			for( int i=0 ; i<audioStreamIdxList.Count ; i++ )
			{
				int audioStreamIdx = (int)audioStreamIdxList[i];
				ClipStreamInfo AudioStreamInfo = mainAngleClipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio , audioStreamIdx );
				if( AudioStreamInfo == null )
				{
					LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return retResult;
				}

				// Each used audio index is compared across every angle; any non-Success result is
				// returned at once.
				retResult = ChkAngleAudioStreamIsDifferentAudios( playItem , audioStreamIdx , AudioStreamInfo , pmng , ref isDifferentAudios );
				if( retResult.Code != AuthAppResultCode.Success )
				{
					return retResult;
				}
				
				// Once a difference is found, the remaining audio indexes are not examined, so the
				// flag stays true.
				if( isDifferentAudios )
				{
					break;
				}
			}

			retResult.Code = AuthAppResultCode.Success;
			return retResult;
		}

		private static AuthAppResult ChkPlayItemAudioStreamIsDifferentAudios( PlayItem playItem , ClipInfo clipInfo , ProjectMng pmng , ref bool isDifferentAudios )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			ArrayList usedStreamList = ClipStreamLib.GetUsedStreamList( pmng , playItem );
			if( usedStreamList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			ArrayList audioStreamIdxList = (ArrayList)usedStreamList[1];
			if( audioStreamIdxList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			ClipInfo mainAngleClipInfo = null;

			// When the supplied clip is the main angle's clip, that instance is used instead of
			// the one held by pmng.
			if( playItem.ClipInfoID != clipInfo.ID )
			{
				mainAngleClipInfo = (ClipInfo)pmng.GetClipInfo( playItem.ClipInfoID );
				if( mainAngleClipInfo == null )
				{
					LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return retResult;
				}
			}
			else
			{
				mainAngleClipInfo = clipInfo;
			}

			for( int i=0 ; i<audioStreamIdxList.Count ; i++ )
			{
				int audioStreamIdx = (int)audioStreamIdxList[i];
				ClipStreamInfo AudioStreamInfo = mainAngleClipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio , audioStreamIdx );
				if( AudioStreamInfo == null )
				{
					LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return retResult;
				}

				// The supplied clip is passed on so angle clips with the same ID also use it.
				retResult = ChkAngleAudioStreamIsDifferentAudios( playItem , clipInfo , audioStreamIdx , AudioStreamInfo , pmng , ref isDifferentAudios );
				if( retResult.Code != AuthAppResultCode.Success )
				{
					return retResult;
				}
				
				if( isDifferentAudios )
				{
					break;
				}
			}

			retResult.Code = AuthAppResultCode.Success;
			return retResult;
		}

		private static AuthAppResult ChkAngleAudioStreamIsDifferentAudios( PlayItem playItem
																			, int audioStreamIdx
																			, ClipStreamInfo mainAudioStreamInfo
																			, ProjectMng pmng
																			, ref bool isDifferentAudios )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			// Angles are fetched by ID from 0 to Number_of_angles − 1; a null angle or a missing
			// clip is an application error.
			for( int angleID=0 ; angleID<playItem.Number_of_angles ; angleID++ )
			{
				PlayItem.Angle angle = playItem.GetAngle( angleID );
				if( angle == null )
				{
					LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return retResult;
				}

				ClipInfo angleClipInfo = (ClipInfo)pmng.GetClipInfo( angle.ClipInfoID );
				if( angleClipInfo == null )
				{
					LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return retResult;
				}

				// Looks up the same audio index in the angle's clip that was used in the main
				// clip.
				ClipStreamInfo angleAudioStreamInfo = angleClipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio , audioStreamIdx );

				//---
				if( angleAudioStreamInfo == null )
				{
					// An angle with no stream at this audio index counts as different audio and
					// ends the loop.
					isDifferentAudios = true;
					break;
				}

				// Matching angles keep the loop going. The first mismatch stops it, and the
				// compare has already set isDifferentAudios for that angle.
				if( !IsSameAudioStreamForIsDifferentAudios( mainAudioStreamInfo , angleAudioStreamInfo ,ref isDifferentAudios ) )
				{
					break;
				}
			}

			// Success whatever the outcome; the answer travels back only through
			// isDifferentAudios.
			retResult.Code = AuthAppResultCode.Success;
			return retResult;
		}

		private static AuthAppResult ChkAngleAudioStreamIsDifferentAudios( PlayItem playItem
																			, ClipInfo clipInfo
																			, int audioStreamIdx
																			, ClipStreamInfo mainAudioStreamInfo
																			, ProjectMng pmng
																			, ref bool isDifferentAudios )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			for( int angleID=0 ; angleID<playItem.Number_of_angles ; angleID++ )
			{
				PlayItem.Angle angle = playItem.GetAngle( angleID );
				if( angle == null )
				{
					LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return retResult;
				}

				ClipInfo angleClipInfo = null;

				// The supplied clip replaces the lookup for any angle that uses it, the same way
				// as for the main angle in the caller.
				if( angle.ClipInfoID != clipInfo.ID )
				{
					angleClipInfo = (ClipInfo)pmng.GetClipInfo( angle.ClipInfoID );
					if( angleClipInfo == null )
					{
						LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
						return retResult;
					}
				}
				else
				{
					angleClipInfo = clipInfo;
				}

				ClipStreamInfo angleAudioStreamInfo = angleClipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio , audioStreamIdx );

				//---
				if( angleAudioStreamInfo == null )
				{
					isDifferentAudios = true;
					break;
				}

				if( !IsSameAudioStreamForIsDifferentAudios( mainAudioStreamInfo , angleAudioStreamInfo ,ref isDifferentAudios ) )
				{
					break;
				}
			}

			retResult.Code = AuthAppResultCode.Success;
			return retResult;
		}

		/// <summary>
		/// Returns true, with isDifferentAudios false, when both streams share an asset ID or a
		/// file path. Otherwise it returns false and sets isDifferentAudios. For example, two
		/// assets at different paths, neither of which is a target type, give true. If either is a
		/// target type, a warning is logged and the flag is set to false.
		/// </summary>
		private static bool IsSameAudioStreamForIsDifferentAudios( ClipStreamInfo mainAudioStreamInfo , ClipStreamInfo angleAudioStreamInfo ,ref bool isDifferentAudios )
		{
			if( mainAudioStreamInfo.StreamAssetID == angleAudioStreamInfo.StreamAssetID )
			{
				isDifferentAudios = false;
				return true;
			}

			//---
			StreamCodingType mainStreamCodingType = StreamCodingType.Undefined;

			// A DTS-HD asset is classed as XLL or except-XLL from its first extension assignment
			// byte; any other asset stays Undefined.
			if( mainAudioStreamInfo.StreamAsset is AudioDtsHD )
			{
				AudioDtsHD dtsHDAudioAsset = (AudioDtsHD)mainAudioStreamInfo.StreamAsset;
				if( dtsHDAudioAsset.ExtensionAssignment[0] == 0x05 )	// check Extension_substream_existence
				{
					mainStreamCodingType = StreamCodingType.DTSHDAudioXLL;
				}
				else
				{
					mainStreamCodingType = StreamCodingType.DTSHDAudioExceptXLL;
				}
			}

			StreamCodingType angleStreamCodingType = StreamCodingType.Undefined;

			if( angleAudioStreamInfo.StreamAsset is AudioDtsHD )
			{
				AudioDtsHD dtsHDAudioAsset = (AudioDtsHD)angleAudioStreamInfo.StreamAsset;
				if( dtsHDAudioAsset.ExtensionAssignment[0] == 0x05 )	// check Extension_substream_existence
				{
					angleStreamCodingType = StreamCodingType.DTSHDAudioXLL;
				}
				else
				{
					angleStreamCodingType = StreamCodingType.DTSHDAudioExceptXLL;
				}
			}

			// Both assets are taken as AbstractAsset for their FilePath and CodingType.
			AbstractAsset mainAudioStreamAsset = (AbstractAsset)mainAudioStreamInfo.StreamAsset;
			AbstractAsset angleAudioStreamAsset = (AbstractAsset)angleAudioStreamInfo.StreamAsset;
			
			//---
			if( mainAudioStreamAsset.FilePath.Equals( angleAudioStreamAsset.FilePath ) )
			{
				isDifferentAudios = false;
				return true;
			}

			// If either side is a target coding type, the pair is not reported as different audio,
			// only warned about.
			if( IsTargetAudioStreamCodingTypeForIsDifferentAudios( mainAudioStreamAsset , mainStreamCodingType ) 
				|| IsTargetAudioStreamCodingTypeForIsDifferentAudios( angleAudioStreamAsset , angleStreamCodingType ) )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Warning , ErrMsg.ErrStr_IsDifferentAudios_NotSameAudio );
				isDifferentAudios = false;
			}
			else
			{
				isDifferentAudios = true;
			}

			// False means "not the same", which makes the caller stop looping over angles.
			return false;
		}

		/// <summary>
		/// Audio_DTSHD is always a target. Audio_Wave is a target only when the class passed in is
		/// DTSHDAudioXLL, and that class comes only from an AudioDtsHD asset. Every other coding
		/// type is not a target.
		/// </summary>
		private static bool IsTargetAudioStreamCodingTypeForIsDifferentAudios( AbstractAsset audioStream , StreamCodingType streamCodingType )
		{
			switch( audioStream.CodingType )
			{
				case CodingType.Audio_DTSHD :
					return true;

				case CodingType.Audio_Wave :
					if( streamCodingType == StreamCodingType.DTSHDAudioXLL )
					{
						return true;
					}
					break;

				default :
					break;
			}

			return false;
		}
		
		/////////////////////////////////////////////////////////////
		// Check Play Item InTime & OutTime
		/////////////////////////////////////////////////////////////
		public static AuthAppResult ChkPlayItemInTime( PlayItem playItem , uint inTime , ProjectMng pmg )
		{
			// Failures here carry VRFY_PlayItem_InvalidINOUTtime rather than the generic Error
			// code.
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime );

			// An in time beyond the current OUT_time is rejected; an in time equal to OUT_time
			// passes this test.
			if( playItem.OUT_time < inTime )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidPlayItemInTime_InTimeIsMoreThanOutTime );
				return retResult;
			}

			if( !playItem.HasClip )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoClipInPlayItem );
				return retResult;
			}

			// The main angle clip comes from ClipStreamLib at index 0, whereas ChkPlayItemOutTime
			// looks it up by the play item's ClipInfoID.
			ClipInfo mainAngleClipInfo = ClipStreamLib.GetClipInfo( playItem , 0 , pmg );
			if( mainAngleClipInfo == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			if( !mainAngleClipInfo.HasVideoStream )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoVideoInClipInPlayItem );
				return retResult;
			}

			PlayItemStreamInf video = playItem.GetVideoStreamFromSTN_table( 0 );
			if( video == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoSelectionOfVideoInPlayItem );
				return retResult;
			}

			VideoAsset videoAsset = (VideoAsset)mainAngleClipInfo.VideoStream.StreamAsset;
			if( videoAsset == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			// The frame rate code must map to a known TCFrameMode before the data start time code
			// can be converted to STC.
			TCFrameMode FrameRate = StreamCommon.ConvFrameRate( videoAsset.FrameRateCode );
			if( FrameRate == TCFrameMode.TC_Rate_Unknown )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_UnknownFrameRate );
				return retResult;
			}

			// The start is the converted data start time plus half the stream's Offset. For
			// example, a converted start of 90000 with an Offset of 1000 gives 90500.
			uint videoStartSTC = TimeConverter.TimeCodeToSTC( videoAsset.DataStartTime , FrameRate , videoAsset.IsDropFrame );
			videoStartSTC += (uint)(mainAngleClipInfo.VideoStream.TimeInf.Offset / 2);
			if( videoStartSTC > inTime )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidPlayItemInTime_InTimeIsLessThanVideoStartTime );
				return retResult;
			}

			// The end is the start plus half the Duration. With a start of 90500 and a Duration of
			// 180000, the end is 180500, and the valid in times are 90500 through 180499.
			uint videoEndSTC = videoStartSTC + (uint)(mainAngleClipInfo.VideoStream.TimeInf.Duration / 2);
			if( videoEndSTC <= inTime )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidPlayItemInTime_InTimeIsMoreThanVideoEndTime );
				return retResult;
			}

			retResult.Code = AuthAppResultCode.Success;

			return retResult;
		}

		public static AuthAppResult ChkPlayItemOutTime( PlayItem playItem , uint outTime , ProjectMng pmg )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime );

			// An out time below the current IN_time is rejected; an equal value passes this test
			// but can still fail the video range checks below.
			if( playItem.IN_time > outTime )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidPlayItemOutTime_OutTimeIsLessThanInTime );
				return retResult;
			}

			if( !playItem.HasClip )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoClipInPlayItem );
				return retResult;
			}

			// Here the main angle clip is looked up by the play item's ClipInfoID through pmg.
			ClipInfo mainAngleClipInfo = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
			if( mainAngleClipInfo == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			if( !mainAngleClipInfo.HasVideoStream )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoVideoInClipInPlayItem );
				return retResult;
			}

			PlayItemStreamInf video = playItem.GetVideoStreamFromSTN_table( 0 );
			if( video == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_NoSelectionOfVideoInPlayItem );
				return retResult;
			}

			VideoAsset videoAsset = (VideoAsset)mainAngleClipInfo.VideoStream.StreamAsset;
			if( videoAsset == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			TCFrameMode FrameRate = StreamCommon.ConvFrameRate( videoAsset.FrameRateCode );
			if( FrameRate == TCFrameMode.TC_Rate_Unknown )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_UnknownFrameRate );
				return retResult;
			}

			// Start and end are derived the same way as in ChkPlayItemInTime. With a start of
			// 90500 and an end of 180500, an out time of 90500 is rejected and 180500 is accepted.
			uint videoStartSTC = TimeConverter.TimeCodeToSTC( videoAsset.DataStartTime , FrameRate , videoAsset.IsDropFrame );
			videoStartSTC += (uint)(mainAngleClipInfo.VideoStream.TimeInf.Offset / 2);
			// The out time must lie after the video start and no later than the video end, so the
			// range is (start, end].
			if( videoStartSTC >= outTime )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidPlayItemOutTime_OutTimeIsLessThanVideoStartTime );
				return retResult;
			}

			uint videoEndSTC = videoStartSTC + (uint)(mainAngleClipInfo.VideoStream.TimeInf.Duration / 2);
			if( videoEndSTC < outTime )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidPlayItemOutTime_OutTimeIsMoreThanVideoEndTime );
				return retResult;
			}

			retResult.Code = AuthAppResultCode.Success;

			return retResult;
		}

		/////////////////////////////////////////////////////////////
		// Check Play Item Still Mode
		/////////////////////////////////////////////////////////////
		public static AuthAppResult ChkPlayItemStillMode( StillMode stillMode )
		{
			// Only NotStill, StillInFinitDuration and StillFinitDuration are accepted.
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			if( stillMode != StillMode.NotStill 
				&& stillMode != StillMode.StillInFinitDuration
				&& stillMode != StillMode.StillFinitDuration )
			{
				// Any other value is logged together with the rejected mode.
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_InvalidStillMode , stillMode );
				return retResult;
			}

			retResult.Code = AuthAppResultCode.Success;

			return retResult;
		}

		/////////////////////////////////////////////////////////////
		// Check Sub Play Item Connect Condition
		/////////////////////////////////////////////////////////////
		public static AuthAppResult ChkSubPlayItemConnectCondition( SubPath subPath , int subPlayItemIdx , SpConnectionCondition connectCondition , ProjectMng pmg )
		{
			AuthAppResult retResult = new AuthAppResult( AuthAppResultCode.Error );

			// The sub play item being edited must exist at the given index.
			SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx( subPlayItemIdx );
			if( subPlayItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			// The first sub play item may only take NotSeamless; any other condition on it is an
			// error.
			if( subPlayItemIdx == 0 && connectCondition != SpConnectionCondition.NotSeamless )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_CannotSetConnectionConditionToFirstSpi );
				return retResult;
			}

			// The first sub play item has no previous item, so Condition1 needs no further check;
			// otherwise a null previous item ends the check as an application error.
			if( subPlayItemIdx == 0 )
			{
				retResult.Code = AuthAppResultCode.Success;
				return retResult;
			}

			// Every later item needs its predecessor, because the check relates the two items.
			SubPlayItem prevSubPlayItem = subPath.GetSubPlayItemByIdx( subPlayItemIdx - 1 );
			if( prevSubPlayItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result , LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return retResult;
			}

			//--- Back up
			SpConnectionCondition backupSpConnectionCondition = subPlayItem.Sp_Connection_Condition;

			//--- Set SpConnectionCondition
			subPlayItem.Sp_Connection_Condition = connectCondition;

			//--- Check Sp Connect Condition
			if( CheckSpConnectCondition( subPath , subPlayItem , prevSubPlayItem , subPlayItemIdx , pmg ).Code != AuthAppResultCode.Success )
			{
				// The candidate condition has been written into the sub play item before this
				// check and is put back after it. A failed relationship only logs a warning; it
				// does not change the result.
				LogCtrl.OutPut( LogWindowType.Result , LogType.Warning , ErrMsg.ErrStr_SubPlayItemConnectionRelationship );
			}

			//--- Restore
			subPlayItem.Sp_Connection_Condition = backupSpConnectionCondition;

			// Success is reached whether or not the relationship check passed, and by this point
			// the item's original condition has already been restored.
			retResult.Code = AuthAppResultCode.Success;

			return retResult;
		}
	}
}
