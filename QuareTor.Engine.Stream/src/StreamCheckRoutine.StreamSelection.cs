using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Objects.BD;
using SmallAsset = QuareTor.Objects.Asset;
using QuareTor.Library.BD;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Engine.Stream
{
	using UI = QuareTor.UI.Log;

	/// <summary>
	/// CheckRoutine for Stream
	/// </summary>
	/// <remarks>
	///Type of Routines
	///[CanXxxx]   : check whether we can execute Xxxx or not and summarizes the reason/cause if we can't.
	///[ChkXxxx]   : check simple and small cause.
	///[ChkAndXxxx]: check and execute Xxxx.
	///[XxxxRef]   : this routines are checking reference for a value
	///              and may do extra works to adjust to a new concept.
	///[HasXxxxx]  : check existence of items if there are several collections.
	///[ExistsXxxx]: check existence of an item.
	///</remarks>
	public partial class StreamCheckRoutine{
		/// <summary>
		/// Stream type lists are indexed by ClipStreamType value from 0 through this index, so
		/// every per-type ArrayList passed in must hold at least 7 entries (indices 0 to 6).
		/// </summary>
		private const int LastClipStreamTypeIndex=6;

		public static bool CanAddAngleToPlayItem(
			PlayList playList,
			PlayItem playItem,
			int angleIndex,
			ClipInfo clipInfo,
			ArrayList mainStreamIdxListList,
			ProjectMng pmg)
		{
			if(playList==null || playItem==null || clipInfo==null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}
			// Refuses once the play item already holds the maximum number of angles, before the
			// index or slot is looked at.
			if(playItem.Number_of_angles>=StreamLimitInfo.MaxNumOfAngle){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_MaxAngle);
				return false;
			}
			// angleIndex is 1-based for added angles (Angle1 to Angle8), while GetAngle takes a
			// 0-based slot, hence angleIndex-1 below.
			if(angleIndex<(int)AngleIdx.Angle1 || angleIndex>(int)AngleIdx.Angle8){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			if(playItem.GetAngle(angleIndex-1)!=null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_CannotAddClipToPlayItem_HasAngleClip);
				return false;
			}

			// if the playlist type is for only browsable slideshow , disallow adding angles.
			bool ret;
			PlayListType plistType=GetPlayListType(playList,pmg);
			if(plistType==PlayListType.BrowsableSlidshow){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_CannotAddAngleToPlayItem_PlayListIsOnlyForBrowsable);
				return false;
			}

			if(clipInfo.ApplicationType==ClipInfo.ApplicationTypes.BrowsableSlideshow){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_CannotAddAngleToPlayItem_AppTypeIsBrowsable);
				return false;
			}

			// Check mismatch of clip component between angles and notify but don't stop
			if(!IsAllowedToSelectStream(mainStreamIdxListList,clipInfo,pmg)){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Warning,ErrMsg.ErrStr_CompositionMismatchBetweenAngles,angleIndex);
			}

			// check existence of same clipInfo ID
			ClipInfo playItemClipInfo=ClipStreamLib.GetClipInfo(playItem,(int)AngleIdx.MainAngle,pmg);

			// The same clip cannot appear twice in one play item, whether as the main clip or as
			// an angle.
			if(StreamCommon.HasClipInfoInPlayItem(playItem,clipInfo.ID)){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_CannotAddClipToPlayItem_SameClipAlreadyExists);
				return false;
			}

			// for seamless angle change, the video of the new angle clip must match the video of the main clip
			if(playItem.Is_seamless_angle_change
				&& playItemClipInfo.HasVideoStream
				&& clipInfo.HasVideoStream
				&& playItem.GetVideoStreamFromSTN_table(0)!=null){
				ret=ChkPlayItemIsSeamlessAngleChangeEX(
					(SmallAsset.VideoAsset)playItemClipInfo.VideoStream.StreamAsset,
					(SmallAsset.VideoAsset)clipInfo.VideoStream.StreamAsset,pmg);
				if(!ret){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_VideoMismatchBetweenAngles);
					return ret;
				}
			}
			return true;
		}

		public static bool CanRemoveClipFromPlayItem(
			PlayList playList,
			PlayItem playItem,
			int angleIndex,
			ClipInfo clipInfo,
			ProjectMng pmg)
		{
			if(playItem==null || clipInfo==null || pmg==null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// Index 0 means the main clip and 1 to MaxNumOfAngle mean angle slots, so the allowed
			// range is one wider than in CanAddAngleToPlayItem.
			if(angleIndex<(int)AngleIdx.MainAngle || angleIndex>StreamLimitInfo.MaxNumOfAngle){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			int playItemIdx=playList.GetPlayItemIndex( playItem.ID );

			bool res;
			int angleArrayIndex;
			PlayItem.Angle pa;
			if (angleIndex == 0) {
				if (playItem.HasClip == false) {
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// If angle exists, we can't remove the main clip.
				if (playItem.Number_of_angles > 0) {
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_AngleExists, clipInfo.ID, clipInfo.Name,playItem.ID,playItem.Name);
					return false;
				}

				// Check whether the clip has video STREAM or not.
				// If it has video STREAM, check the existence of Sync Elem Sub-Path
				// which has relation to main path video stream.
				// If yes, we can't remove the clip from play-item.
				res = CanEditMainPathVideoAboutSpiRelation(playList,playItem,(int)AngleIdx.MainAngle,EditType.RemoveClipFromPlayItem);
				if(res==false){
					return false;
				}

			} else {
				// Converts the 1-based angle number to the 0-based slot used by GetAngle.
				angleArrayIndex = angleIndex - 1;

				// If angle doesn't exist, return.
				pa = playItem.GetAngle(angleArrayIndex);
				if((pa==null) || (pa.HasClip==false)){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
					return false;
				}
			}

			return true;
		}

		public static bool CanSelectESInPlayItem(
			PlayList playList,
			PlayItem playItem,
			ClipInfo clipInfo,
			ArrayList selIdxListList,
			ArrayList addSelIdxListList,
			ArrayList orgSelIdxListList,
			ProjectMng pmng)
		{
			if(playList==null || playItem==null || clipInfo==null || selIdxListList==null ||
				addSelIdxListList==null || orgSelIdxListList==null || pmng==null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// Check the connectivity between play-item clip and new sub-path clip.
			if(!IsAllowedToSelectStreamInPlayItem(playList,playItem,0,clipInfo,addSelIdxListList,pmng)){
				return false;
			}

			// Check the connectivity between remain sub-path clip and new sub-path clip after some ESs of play-item clip are removed.
			if(!IsAllowedToRemoveSelectedStreamFromPlayItem(playList,playItem,0,clipInfo,orgSelIdxListList,pmng)){
				return false;
			}

			// Check the connectivity between play-item angle clip and new sub-path clip.
			if(!IsAllowedToSelectStreamInAngles(playItem,selIdxListList,pmng)){
				return false;
			}

			// Check max limit of stream infos in playitem STN_table
			for(int i=0;i<=LastClipStreamTypeIndex;i++){
				ArrayList addSelIdxList=(ArrayList)addSelIdxListList[i];
				// Types with no new selections cannot raise the STN_table count, so they are
				// skipped.
				if(addSelIdxList==null || addSelIdxList.Count==0){
					continue;
				}
				ArrayList orgSelIdxList=(ArrayList)orgSelIdxListList[i];
				if(orgSelIdxList==null){
					continue;
				}
				// Counts are narrowed to ushort for the limit check.
				if(IsReachedMaxLimitOfStreamInSTN_table(playItem,(ClipStreamType)i,(ushort)addSelIdxList.Count,(ushort)orgSelIdxList.Count)){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_CannotUpdateEsSelectionInPlayItem_MaxStreamInStnTable,playItem.ID,playItem.Name);
					return false;
				}
			}

			return true;
		}

		// Check the connectivity between selected stream information at the playItem and new sub-path clip.
		// And check the connectivity between selected stream in angles and new sub-path clip.
		// If the stream informations are used in mixed Entry-Point and angle id, it is error.
		public static bool IsAllowedToSelectStreamInAngles(
			PlayItem playItem,
			ProjectMng pmng){
			ArrayList selIdxListList=ClipStreamLib.GetUsedStreamList(pmng,playItem);
			if(selIdxListList==null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			return IsAllowedToSelectStreamInAngles(playItem,selIdxListList,pmng);
		}

		// Check the connectivity between selected stream information at the playItem and new sub-path clip.
		// And check the connectivity between selected stream in angles and new sub-path clip.
		// If the stream informations are used in mixed Entry-Point and angle id, it is error.
		public static bool IsAllowedToSelectStreamInAngles(
			PlayItem playItem,
			ArrayList selIdxListList,
			ProjectMng pmng){

			if(playItem==null || selIdxListList==null || pmng==null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// check existence of mismatch in video clip info stream between sub-path stream and angle stream.
			for(int i=0;i<(int)playItem.Number_of_angles;i++){
				PlayItem.Angle ply=playItem.GetAngle(i);
				if(ply!=null){
					ClipInfo clipInfoAngle=(ClipInfo)pmng.GetClipInfo(
						ply.ClipInfoID);
					if(clipInfoAngle==null){
						UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
						return false;
					}
					// Check mismatch of clip component between angles and notify but don't stop
					if(!IsAllowedToSelectStream(selIdxListList,clipInfoAngle,pmng)){
						UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Warning,ErrMsg.ErrStr_CompositionMismatchBetweenAngles,i);
					}
				}
			}
			return true;
		}

		// Check if the private stream informations of clipInfo are matched to other stream informations
		// in the same playItem and in the same angle.
		private static bool IsAllowedToSelectStream(
			ArrayList mainStreamIdxListList,
			ClipInfo clipInfo,
			ProjectMng pmng){

			if(mainStreamIdxListList==null){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			for(int i=0;i<=LastClipStreamTypeIndex;i++){
				ArrayList clipStreamInfoList=clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
				if(clipStreamInfoList==null){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
					return false;
				}
				ArrayList mainIdxList=(ArrayList)mainStreamIdxListList[i];
				if(mainIdxList==null){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
					return false;
				}
				// Nothing is selected for this type on the main path, so the clip needs no streams
				// of it.
				if(mainIdxList.Count==0){
					continue;
				}
				// The main path selects streams of this type but the clip has none, so the clip
				// cannot match.
				if(clipStreamInfoList.Count==0){
					return false;
				}

				int last=mainIdxList.Count-1;
				// The last entry is used as the highest selected index, so each per-type index
				// list is expected to be sorted ascending. For example, main indices [0,2] need
				// the clip to carry at least 3 streams of that type.
				int maxStreamIdx=(int)mainIdxList[last];
				if(clipStreamInfoList.Count<maxStreamIdx+1){
					return false;
				}
			}
			return true;
		}

		public static bool IsAllowedToSelectStreamInPlayItem(
			PlayList playList,
			PlayItem playItem,
			int angleIdx,
			ClipInfo clipInfo,
			ArrayList selIdxListList,
			ProjectMng pmg){

			// Only the main path (Angle0) is supported. Any other angle index is treated as an
			// application error.
			if(angleIdx!=(int)AngleIdx.MainAngle){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			for(int i=0;i<=LastClipStreamTypeIndex;i++){
				// skip if select-index-list is nothing.
				ArrayList idxList=(ArrayList)selIdxListList[i];
				if(idxList==null || idxList.Count==0){
					continue;
				}

				// check stream info list in the clip
				ArrayList streamInfoList=clipInfo.GetClipStreamInfoArrayByStreamType((ClipStreamType)i);
				// A clip that has no streams of this type adds nothing to check for it.
				if(streamInfoList==null || streamInfoList.Count==0){
					continue;
				}

				for(int j=0;j<idxList.Count;j++){
					int idx=(int)idxList[j];
					// An index beyond the clip's stream count ends the scan for this type without
					// refusing the selection.
					if(streamInfoList.Count<=idx){
						break;
					}
					ClipStreamInfo csi=(ClipStreamInfo)streamInfoList[idx];
					if(!IsAllowedToAddESForRefPlayItem(playList,playItem,
						clipInfo,angleIdx,(SmallAsset.AbstractAsset)csi.StreamAsset,(ClipStreamType)i,pmg)){
						return false;
					}
				}
			}
			return true;
		}

		public static bool IsAllowedToRemoveSelectedStreamFromPlayItem(
			PlayList playList,
			PlayItem playItem,
			int angleIdx,
			ClipInfo clipInfo,
			ArrayList selIdxListList,
			ProjectMng pmg){

			// Only the main path (Angle0) is accepted, as in IsAllowedToSelectStreamInPlayItem.
			if(angleIdx!=(int)AngleIdx.MainAngle){
				UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
				return false;
			}

			// ret gathers refusals instead of returning at once, so every selected stream is
			// checked and each refusal is logged. Only a missing list or stream info stops the
			// loop early.
			bool ret=true;
			for(int i=0;i<=LastClipStreamTypeIndex;i++){
				ArrayList selIdxList=(ArrayList)selIdxListList[i];
				// Unlike the select check, a null per-type list counts as an error here, because
				// every type slot must be present.
				if(selIdxList==null){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// skip if select-index-list is nothing.
				if(selIdxList.Count==0){
					continue;
				}

				switch((ClipStreamType)i){
				// Removing these stream types from the play item needs no reference check here.
				case ClipStreamType.IG:
				case ClipStreamType.TextST:
				case ClipStreamType.SecondaryAudio:
				case ClipStreamType.SecondaryVideo:
					continue;

				case ClipStreamType.Video:
					// The video check is about the main path video as a whole, so it runs once
					// however many video indices are selected. Stream 0 must still exist in the
					// clip.
					ClipStreamInfo cavs=clipInfo.GetClipStreamInfo(ClipStreamType.Video,0);
					if(cavs==null){
						UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
						return false;
					}
					if(!IsAllowedToRemoveVideoESForRefPlayItem(playList,playItem,
						angleIdx,EditType.RemoveSelectionFromPlayItem)){
						ret=false;
					}
					break;

				case ClipStreamType.PrimaryAudio:
					foreach(int avsi in selIdxList){
						ClipStreamInfo caavaal=clipInfo.GetClipStreamInfo(ClipStreamType.PrimaryAudio,avsi);
						if(caavaal==null){
							UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
							return false;
						}
						if(!IsAllowedToRemoveAudioESForRefPlayItem(clipInfo,playItem,
							(SmallAsset.AudioAsset)caavaal.StreamAsset,EditType.RemoveSelectionFromPlayItem)){
							ret=false;
						}
					}
					break;

				case ClipStreamType.PG:
					foreach(int pgsi in selIdxList){
						ClipStreamInfo cpgsp=clipInfo.GetClipStreamInfo(ClipStreamType.PG,
							pgsi);
						if(cpgsp==null){
							UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
							return false;
						}
						if(!IsAllowedToRemovePGESForRefPlayItem(clipInfo,playItem,
							(SmallAsset.PGAsset)cpgsp.StreamAsset,EditType.RemoveSelectionFromPlayItem)){
							ret=false;
						}
					}
					break;
				}
			}
			return ret;
		}

		public static bool IsAllowedToRemoveSelectedStreamFromSubPlayItem(
			PlayList playList,
			SubPath subPath,
			SubPlayItem subPlayItem,
			ClipInfo clipInfo,
			ArrayList selIdxListList,
			ProjectMng pmg){

			// Refusals are gathered the same way as in
			// IsAllowedToRemoveSelectedStreamFromPlayItem, so all selected streams are reported.
			bool ret=true;
			for(int i=0;i<=LastClipStreamTypeIndex;i++){
				ArrayList selIdxList=(ArrayList)selIdxListList[i];
				if(selIdxList==null){
					UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
					return false;
				}

				// skip if select-index-list is nothing.
				if(selIdxList.Count==0){
					continue;
				}
				switch((ClipStreamType)i){
				// Video and secondary video selections in a sub play item are not
				// reference-checked on removal.
				case ClipStreamType.Video:
				case ClipStreamType.SecondaryVideo:
					continue;

				case ClipStreamType.PrimaryAudio:
					foreach(int avsi in selIdxList){
						ClipStreamInfo caavaal=clipInfo.GetClipStreamInfo(ClipStreamType.PrimaryAudio,avsi);
						if(caavaal==null){
							UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
							return false;
						}
						if(!IsAllowedToRemoveAudioESForRefSubPlayItem(playList,subPlayItem,clipInfo,
							(SmallAsset.AudioAsset)caavaal.StreamAsset,pmg,
							EditType.RemoveSelectionFromSubPlayItem)){
							ret=false;
						}
					}
					break;

				case ClipStreamType.PG:
					foreach(int pgsi in selIdxList){
						ClipStreamInfo cpgsp=clipInfo.GetClipStreamInfo(ClipStreamType.PG,
							pgsi);
						if(cpgsp==null){
							UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
							return false;
						}
						if(!IsAllowedToRemovePGESForRefSubPlayItem(playList,subPlayItem,clipInfo,
							(SmallAsset.PGAsset)cpgsp.StreamAsset,pmg,
							EditType.RemoveSelectionFromSubPlayItem)){
							ret=false;
						}
					}
					break;

				case ClipStreamType.TextST:
					foreach(int igsi in selIdxList){
						ClipStreamInfo cistiest=clipInfo.GetClipStreamInfo(ClipStreamType.TextST,
							igsi);
						if(cistiest==null){
							UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
							return false;
						}
						if(!IsAllowedToRemoveTextSTESForRefSubPlayItem(playList,subPlayItem,clipInfo,
							(SmallAsset.TextSTAsset)cistiest.StreamAsset,pmg,
							EditType.RemoveSelectionFromSubPlayItem)){
							ret=false;
						}
					}
					break;

				case ClipStreamType.SecondaryAudio:
					foreach(int savsi in selIdxList){
						ClipStreamInfo csacavs=clipInfo.GetClipStreamInfo(ClipStreamType.SecondaryAudio,
							savsi);
						if(csacavs==null){
							UI.LogCtrl.OutPut(UI.LogWindowType.Result,UI.LogType.Error,ErrMsg.ErrStr_ApplicationError);
							return false;
						}
						// Secondary audio uses the same reference check as primary audio.
						if(!IsAllowedToRemoveAudioESForRefSubPlayItem(playList,subPlayItem,
							clipInfo,(SmallAsset.AudioAsset)csacavs.StreamAsset,pmg,
							EditType.RemoveSelectionFromSubPlayItem)){
							ret=false;
						}
					}
					break;
				}
			}
			return ret;
		}

	}
}
