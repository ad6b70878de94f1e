/*
 * Checks a project's BD-ROM play lists, their play items, angles and sub paths against count and
 * stream limits, then hands off to VerifyAllClip. VerifyBDSpecClipStream walks every play list
 * through VerifyBDSpecPlayList, which runs a fixed sequence of play list, play item and sub path
 * checks. The shared m_option decides what each failure does. In Interrupt mode the first failing
 * code is returned at once; otherwise the code goes to SetErrorCode with the offending object type
 * and ID, and checking goes on. VerifyPlayItem compares each angle clip with the streams the main
 * clip uses, and VerifySetPlayItemInOutTime turns in/out time results into result codes.
 */
using System.Collections;

using QuareTor.Common;
using QuareTor.Resource;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Layout;
using static QuareTor.Objects.MUXInfo;
using QuareTor.UI.Log;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// BD-ROM仕様検証クラス：
	/// </summary>
	public partial class VerifyClipStream : VerifyBase
	{
		#region メンバ
		/// <summary>
		/// Project source queried for play lists and passed to the ClipStreamLib helpers; set by
		/// both constructors.
		/// </summary>
		private ProjectMng			m_prjMng;
		private ArrayList			m_errList;
		/// <summary>
		/// Failure handling for every check: Interrupt returns the first failing code, and any
		/// other value keeps checking and reports each failure through SetErrorCode.
		/// </summary>
		private BDSpecVerifier.VerifyErrorOption m_option;
		#endregion

		#region Video Format定数
		/// <summary>
		/// The three format tables share one 18-row layout; the MPEG-4 AVC table carries two more
		/// columns per row than the other two.
		/// </summary>
		private int[,] Mpeg2SecondaryVideoFormatList = new int[,] {
			{      	                  720,           480,	0,	4, }, 
			{      	                  720,           576,	0,	3, }, 
			{      	                 1920,          1080,	0,	4, }, 
			{      	                 1920,          1080,	0,	3, }, 
			{      	                 1920,          1080,	1,	2, }, 
			{      	                 1920,          1080,	1,	1, }, 
			{      	                 1440,          1080,	0,	4, }, 
			{      	                 1440,          1080,	0,	3, }, 
			{      	                 1440,          1080,	1,	2, }, 
			{      	                 1440,          1080,	1,	1, }, 
			{      	                 1280,           720,	1,	7, }, 
			{      	                 1280,           720,	1,	6, }, 
			{      	                 1280,           720,	1,	2, }, 
			{      	                 1280,           720,	1,	1, }, 
			{      	                  720,           480,	1,	2, }, 
			{      	                  720,           480,	1,	1, }, 
			{      	                  720,           480,	1,	4, }, 
			{      	                  720,           576,	1,	3, }, 
		};
		
		private int[,] Mpeg4AvcSecondaryVideoFormatList = new int[,] {
			{      	                  720,           480,	0,	4,	44,	14, }, 
			{      	                  720,           576,	0,	3,	44,	17, }, 
			{      	                 1920,          1080,	0,	4,	119,	33, }, 
			{      	                 1920,          1080,	0,	3,	119,	33, }, 
			{      	                 1920,          1080,	1,	2,	119,	67, }, 
			{      	                 1920,          1080,	1,	1,	119,	67, }, 
			{      	                 1440,          1080,	0,	4,	89,	33, }, 
			{      	                 1440,          1080,	0,	3,	89,	33, }, 
			{      	                 1440,          1080,	1,	2,	89,	67, }, 
			{      	                 1440,          1080,	1,	1,	89,	67, }, 
			{      	                 1280,           720,	1,	7,	79,	44, }, 
			{      	                 1280,           720,	1,	6,	79,	44, }, 
			{      	                 1280,           720,	1,	2,	79,	44, }, 
			{      	                 1280,           720,	1,	1,	79,	44, }, 
			{      	                  720,           480,	1,	2,	44,	29, }, 
			{      	                  720,           480,	1,	1,	44,	29, }, 
			{      	                  720,           480,	1,	4,	44,	29, }, 
			{      	                  720,           576,	1,	3,	44,	35, }, 
		};

		private int[,] Vc1SecondaryVideoFormatList = new int[,] {
			{      	                  359,           239,	1,	4, }, 
			{      	                  359,           287,	1,	3, }, 
			{      	                  959,           539,	1,	4, }, 
			{      	                  959,           539,	1,	3, }, 
			{      	                  959,           539,	0,	2, }, 
			{      	                  959,           539,	0,	1, }, 
			{      	                  719,           539,	1,	4, }, 
			{      	                  719,           539,	1,	3, }, 
			{      	                  719,           539,	0,	2, }, 
			{      	                  719,           539,	0,	1, }, 
			{      	                  639,           359,	0,	7, }, 
			{      	                  639,           359,	0,	6, }, 
			{      	                  639,           359,	0,	2, }, 
			{      	                  639,           359,	0,	1, }, 
			{      	                  359,           239,	0,	2, }, 
			{      	                  359,           239,	0,	1, }, 
			{      	                  359,           239,	0,	4, }, 
			{      	                  359,           287,	0,	3, }, 
		};
		#endregion
		#region Log用
		/// <summary>
		/// Log target starts as the result window.
		/// </summary>
		private LogWindowType		m_logWindowType	= LogWindowType.Result;
		#endregion

		#region VerifyMovieClipStream用
		private SortedList			m_clipList	= null;
		private LayoutDiscType		m_layoutDiscType	= LayoutDiscType.BD_9;
		private Hashtable			m_EncodeObjectList = new Hashtable();	// PlayItemIsNonSeamlessAngleChange
		#endregion
		private MuxDiscType			m_discMediaType = MuxDiscType.BDROM;


		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="prjMng"></param>
		/// <param name="option"></param>
		public VerifyClipStream(ProjectMng prjMng, BDSpecVerifier.VerifyErrorOption option)
		{
			// This overload uses VerifyBase's parameterless constructor; the other passes a
			// VerifyMode to the base.
			m_prjMng		= prjMng;
			m_errList		= new ArrayList();
			m_option = option;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="prjMng"></param>
		/// <param name="option"></param>
		/// <param name="mode"></param>
		public VerifyClipStream(ProjectMng prjMng, BDSpecVerifier.VerifyErrorOption option, VerifyMode mode) : base( mode )
		{
			// Same field setup as the other overload; only the base mode differs.
			m_prjMng		= prjMng;
			m_errList		= new ArrayList();
			m_option = option;
		}
		#endregion

		#region メソッド
		/// <summary>
		/// チェック実施:PlayListからClip Streamのチェック
		/// </summary>
		/// <returns>検証結果</returns>
		public AuthAppResult VerifyBDSpecClipStream()
		{
			// Starts as Success, so a project with no play lists goes straight on to
			// VerifyAllClip.
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

			//1. PlayList
			ArrayList playLists = m_prjMng.GetPlayListAll();
			// Too many play lists is recorded against the project with ID 0, since no single play
			// list is at fault; in collect mode every play list is still checked.
			if(playLists.Count > StreamLimitInfo.MaxNumOfPlayList){
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_TooManyPlayLists;
					return appResult;
				}else
					SetErrorCode(ObjectType.ProjectInfo, 0, AuthAppResultCode.VRFY_TooManyPlayLists);
			}
			foreach(PlayList playList in playLists){
				// Each call overwrites appResult; outside Interrupt mode the per-play-list result
				// is dropped, so the final return is VerifyAllClip's and earlier failures survive
				// only through SetErrorCode.
				appResult = VerifyBDSpecPlayList(playList);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;
			}

			//ProjectInfo.VideoStreamをチェック
			return VerifyAllClip();
		}

		/// <summary>
		/// チェック実施:PlayListのチェック
		/// </summary>
		/// <param name="playList"></param>
		/// <returns>検証結果</returns>
		public AuthAppResult VerifyBDSpecPlayList(PlayList playList)
		{
			// Returned unchanged when IsNeedVerifyCheck turns down the play list's IsUsedContent
			// flag, so a skipped play list counts as passing.
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

			if(!IsNeedVerifyCheck(playList.IsUsedContent)){
				return appResult;
			}

			//1. PlayList
			appResult = VerifyPlayList(playList);

			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			// In Interrupt mode order decides which failure is reported: play-list-level checks
			// run first, then play items, then sub paths, and the first failure ends the method.
			appResult = VerifyVideoStreamInPlayList(playList);
			
			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			appResult = VerifyAudioNumInPlayList(playList);
			
			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			appResult = VerifyAudioMixingInPlayList(playList);
			
			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			// Codec values shared by ref with VerifyClipInPlayItem for all play items of this play
			// list; they are declared once before the loop and not reset between items here.
			uint priVideoCodec = 0;
			uint priAudioCodec = 0;

			//2. PlayItem
			for(int j=0; j<playList.Number_of_PlayItems; j++){
				// j is the play item's position in the play list; VerifyPlayItem matches sub play
				// items against it through Sync_PlayItem_id.
				PlayItem playItem = playList.GetPlayItemByIdx(j);

				appResult = VerifyPlayItem(playList, playItem, j);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;

				//connect_condition
				CheckPlayItemConnectCondition(playList, j, playItem.Connection_condition, m_prjMng);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;

				appResult = VerifyClipInPlayItem(playItem,ref priVideoCodec,ref priAudioCodec);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;

				// If both values are nonzero after an item, that item is flagged as having an
				// invalid application type; values set while checking earlier items are still
				// present here unless VerifyClipInPlayItem changes them.
				if(priVideoCodec > 0 && priAudioCodec > 0){
					if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
						appResult.Code = AuthAppResultCode.VRFY_PlayItemClip_InvalidAppType;
						return appResult;
					}else
						SetErrorCode(ObjectType.PlayItem, playItem.ID, AuthAppResultCode.VRFY_PlayItemClip_InvalidAppType);
				}
			}
	
			//3. Number_of_SubPaths
			if(playList.Number_of_SubPaths > StreamLimitInfo.MaxNumOfSubPath){
				// The sub path count error is recorded against SubPlayItem with ID 0; in collect
				// mode the loop below still visits every sub path even when the limit is exceeded.
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_TooManySubPathes;
					return appResult;
				}else
					SetErrorCode(ObjectType.SubPlayItem, 0, AuthAppResultCode.VRFY_TooManySubPathes);
			}

			//4. SubPath
			for(int j=0; j<playList.Number_of_SubPaths; j++){
				SubPath subPath = playList.GetSubPathByIdx(j);

				// Each sub path gets three checks in this order: its own settings, its clips, then
				// its streams.
				appResult = VerifySubPath(playList,subPath);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;

				appResult = VerifyClipInSubPath(subPath);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;

				appResult = VerifyStreamInSubPath(subPath);

				// 戻り値がOK以外なら、処理を中止
				if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
					return appResult;

			}
			
			// These play-list-wide checks run only after every play item and sub path has been
			// visited, and each receives the whole play list rather than one item.
			appResult = VerifyAllSubPath(playList);

			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			appResult = VerifyLPCMStreamInSubPath(playList);

			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			appResult = VerifyPiPMetadata(playList);

			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			appResult = VerifySecVideoCombinationStreamInfo(playList);

			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;
			appResult = VerifyPriAudioRefEntriesNumInSecAudio(playList);

			// 戻り値がOK以外なら、処理を中止
			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			// [PlayList][Normal]TSRecordingRateの値が192000 bps を超える場合は警告を出す
			appResult = VerifyBrowsableTSRecRate(playList);

			if (appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
				return appResult;

			// Outside Interrupt mode this holds only VerifyBrowsableTSRecRate's result; earlier
			// failures are known solely through SetErrorCode.
			return appResult;
		}

		/// <summary>
		///  playlist 単位のチェック
		/// </summary>
		/// <param name="playList"></param>
		/// <returns></returns>
		private AuthAppResult VerifyPlayList(PlayList playList)
		{
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

			// An empty play list is reported, but outside Interrupt mode it still goes on to the
			// mark checks.
			if(playList.Number_of_PlayItems == 0){
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_PlayItemIsNotFound;
					return appResult;
				}else
					SetErrorCode(ObjectType.ProjectInfo, playList.ID, AuthAppResultCode.VRFY_PlayItemIsNotFound);
			}
			if(playList.Number_of_PlayItems > StreamLimitInfo.MaxNumOfPlayItem){
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_TooManyPlayItems;
					return appResult;
				}else
					SetErrorCode(ObjectType.ProjectInfo, playList.ID, AuthAppResultCode.VRFY_TooManyPlayItems);
			}

			// A CheckPLMark failure is returned in every mode, and the mark count limit further
			// down is then not checked.
			if(playList.Number_of_PlayList_marks != 0){
				appResult = CheckPLMark(playList);
				if(appResult.Code != AuthAppResultCode.Success){
					return appResult;
				}
			}
			else{
				// Having no marks at all is its own error, separate from the upper limit checked
				// next.
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_PlMarkIsNotFound;
					return appResult;
				}else
					SetErrorCode(ObjectType.ProjectInfo, playList.ID, AuthAppResultCode.VRFY_PlMarkIsNotFound);
			}

			if(playList.Number_of_PlayList_marks > StreamLimitInfo.MaxNumOfPlayListMark){
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_TooManyPLMarks;
					return appResult;
				}else
					SetErrorCode(ObjectType.ProjectInfo, playList.ID, AuthAppResultCode.VRFY_TooManyPLMarks);
			}

			return appResult;
		}
		/// <summary>
		///  playList item単位のチェック
		/// </summary>
		/// <param name="playItem"></param>
		/// <returns></returns>
		private AuthAppResult VerifyPlayItem(PlayList playList,PlayItem playItem,int idx)
		{
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

			// A play item without a clip cannot be checked further, so the method returns here in
			// both modes; outside Interrupt mode the returned code is still Success and the
			// failure is known only through SetErrorCode.
			if(!playItem.HasClip){
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_ConectCond_PlayItemHasNotClip;
					return appResult;
				}else
					SetErrorCode(ObjectType.PlayItem, playItem.ID, AuthAppResultCode.VRFY_ConectCond_PlayItemHasNotClip);

				return appResult;
			}

			// This is the main clip, the reference that every angle clip below is compared with.
			ClipInfo clip = GetClipInfo(playItem.ClipInfoID);

			// 結合PlayItemのチェック
			appResult = VerifyLPCMStreamInClip(clip);
			// Failures of the LPCM and ES attribute checks are returned whatever m_option says.
			if(appResult.Code != AuthAppResultCode.Success){
				return appResult;
			}

			appResult = CheckESAssetAttribute(clip, null);
			if (appResult.Code != AuthAppResultCode.Success){
				return appResult;
			}

			#region In_timeとOut_timeMax,Mixチェック
			appResult = VerifySetPlayItemInOutTime(playList,playItem,idx);
			if(appResult.Code != AuthAppResultCode.Success){
				// Outside Interrupt mode no extra SetErrorCode is needed here, because
				// VerifySetPlayItemInOutTime already reports each failure itself.
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					return appResult;
				}
			}
			#endregion

			if(playItem.Number_of_angles > StreamLimitInfo.MaxNumOfAngleWithMainAngle){
				if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
					appResult.Code = AuthAppResultCode.VRFY_TooManyAngles;
					return appResult;
				}else
					SetErrorCode(ObjectType.PlayItem, playItem.ID, AuthAppResultCode.VRFY_TooManyAngles);
			}

			// Per-type lists of stream indexes the main clip uses, fetched once and reused for
			// every angle; judging by what each is compared with below, position 0 holds video, 1
			// primary audio, 2 PG and 3 IG.
			ArrayList mainClipList = ClipStreamLib.GetUsedStreamList(m_prjMng, playItem);
			ArrayList subClipList = null;
			if(mainClipList == null){
				appResult.Code = AuthAppResultCode.Error;
				return appResult;
			}

			// A play item with zero angles skips this loop and ends with Success.
			for(int a=0; a<playItem.Number_of_angles; a++ ){
				PlayItem.Angle angle = playItem.GetAngle(a);
				ClipInfo angleClip = GetClipInfo(angle.ClipInfoID);

				if(clip.ApplicationType != ClipInfo.ApplicationTypes.MovieApplication && clip.ApplicationType != ClipInfo.ApplicationTypes.TimebaseSlideshow){
					if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
						appResult.Code = AuthAppResultCode.VRFY_AngleClip_InvalidAppType;
						return appResult;
					}else
						SetErrorCode(ObjectType.PlayItem, playItem.ID, AuthAppResultCode.VRFY_AngleClip_InvalidAppType);
				}

				appResult = CheckESAssetAttribute(angleClip, null);
				if (appResult.Code != AuthAppResultCode.Success){
					return appResult;
				}

				// Angle clips of the two accepted application types get their type-specific check;
				// any other type is an error, and in collect mode the iteration carries on with
				// the stream checks.
				if(ClipInfo.ApplicationTypes.MovieApplication == angleClip.ApplicationType){
					appResult = VerifyMovieApplication(angleClip);
					if (appResult.Code != AuthAppResultCode.Success){
						return appResult;
					}
				}
				else if(ClipInfo.ApplicationTypes.TimebaseSlideshow == angleClip.ApplicationType){
					appResult = VerifyTimebaseSlideshow(angleClip);
					if (appResult.Code != AuthAppResultCode.Success){
						return appResult;
					}
				}else{
					if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
						appResult.Code = AuthAppResultCode.VRFY_AngleClip_InvalidAppType;
						return appResult;
					}else
						SetErrorCode(ObjectType.PlayItem, playItem.ID, AuthAppResultCode.VRFY_AngleClip_InvalidAppType);
				}

				// 結合PlayItemのチェック
				appResult = VerifyLPCMStreamInClip(angleClip);
				if(appResult.Code != AuthAppResultCode.Success){
					return appResult;
				}

				// Set when any stream count check for this angle fails in collect mode; it then
				// skips the pairwise angle comparison at the end of the iteration.
				bool bTmpAngleErrorCode = false;
				ArrayList vsArrayList = (ArrayList)mainClipList[0];
				// An empty video list is recorded against the main clip, not the angle clip, with
				// the general Error code.
				if (vsArrayList.Count == 0)
				{
					if(m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
						appResult.Code = AuthAppResultCode.Error;
						return appResult;
					}else{
						SetErrorCode(ObjectType.ClipInfo, clip.ID, AuthAppResultCode.Error);
					}
				}
				else
				{
					//本編Clipの先頭ビデオStreamIdを取得
					int mainVSIdx = (int)vsArrayList[vsArrayList.Count - 1];
					// The last entry of the main clip's video list must be a valid index in the
					// angle clip. For example, with entries [0, 1] and an angle clip whose
					// VideoStreamNum is 1, the check 1 >= 1 fails.
					if (mainVSIdx >= angleClip.VideoStreamNum )
					{
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							appResult.Code = AuthAppResultCode.VRFY_InvalidAngle_VideoStreamNum;
							return appResult;
						}
						else
						{
							bTmpAngleErrorCode = true;
							SetErrorCode(ObjectType.ClipInfo, angleClip.ID, AuthAppResultCode.VRFY_InvalidAngle_VideoStreamNum);
						}
					}
				}

				ArrayList  aaArrayList = (ArrayList)mainClipList[1];
				// The audio, PG and IG lists may be empty, in which case that type is not
				// compared; otherwise the same last-entry rule applies to each.
				if (aaArrayList.Count > 0)
				{
					//本編Clipの先頭プライマリオーディオStreamIdを取得
					int mainPAIdx = (int)aaArrayList[aaArrayList.Count - 1];
					if (mainPAIdx >= angleClip.PrimaryAudioStreamNum )
					{
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							appResult.Code = AuthAppResultCode.VRFY_InvalidAngle_AudioStreamNum;
							return appResult;
						}
						else
						{
							bTmpAngleErrorCode = true;
							SetErrorCode(ObjectType.ClipInfo, angleClip.ID, AuthAppResultCode.VRFY_InvalidAngle_AudioStreamNum);
						}
					}
				}

				ArrayList pgArrayList = (ArrayList)mainClipList[2];
				if (pgArrayList.Count > 0)
				{
					//本編Clipの先頭PGStreamIdを取得
					int mainPGIdx = (int)pgArrayList[pgArrayList.Count - 1];
					if (mainPGIdx >= angleClip.PGStreamNum )
					{
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							appResult.Code = AuthAppResultCode.VRFY_InvalidAngle_PGStreamNum;
							return appResult;
						}
						else
						{
							bTmpAngleErrorCode = true;
							SetErrorCode(ObjectType.ClipInfo, angleClip.ID, AuthAppResultCode.VRFY_InvalidAngle_PGStreamNum);
						}
					}
				}

				ArrayList igArrayList = (ArrayList)mainClipList[3];
				if(igArrayList.Count > 0)
				{
					//本編Clipの先頭IGStreamIdを取得
					int mainIGIdx = (int)igArrayList[igArrayList.Count - 1];
					if (mainIGIdx >= angleClip.IGStreamNum )
					{
						if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
						{
							appResult.Code = AuthAppResultCode.VRFY_InvalidAngle_IGStreamNum;
							return appResult;
						}
						else
						{
							bTmpAngleErrorCode = true;
							SetErrorCode(ObjectType.ClipInfo, angleClip.ID, AuthAppResultCode.VRFY_InvalidAngle_IGStreamNum);
						}
					}
				}

				// Secondary stream checks apply only to a main clip that a sub play item
				// references and that carries secondary audio or video.
				if (clip.IsUsedBySubPlayItem)
				{
					if (clip.SecondaryAudioStreamNum > 0 || clip.SecondaryVideoStreamNum > 0)
					{
						// The sub play item list is looked up once per play item and reused for
						// every later angle. It comes from the first InMux_Sync_PiP sub path whose
						// sub play item syncs to this play item's index and is the first of those
						// synced to it.
						if (subClipList == null)
						{
							//本編Clipを用いるSubPlayItemを探す（最初に見つかった予定）
							for(int i=0; i<playList.Number_of_SubPaths; i++){
								// A null sub path or sub play item aborts with Error in every
								// mode.
								QuareTor.Objects.BD.SubPath subPathInfo = playList.GetSubPathByIdx(i);
								if (subPathInfo == null)
								{
									appResult.Code = AuthAppResultCode.Error;
									return appResult;
								}
								if(subPathInfo.SubPathType != QuareTor.Objects.BD.SubPathType.InMux_Sync_PiP)
									continue;

								for(int j=0; j<subPathInfo.Number_of_SubPlayItems; j++){
									SubPlayItem sitem =  subPathInfo.GetSubPlayItemByIdx(j);

									if (sitem == null)
									{
										appResult.Code = AuthAppResultCode.Error;
										return appResult;
									}

									// idx is this play item's position in the play list, which
									// Sync_PlayItem_id must equal.
									if(sitem.Sync_PlayItem_id != idx)
										continue;

									if(subPathInfo.GetSubPlayItemIdxSameSyncPI(sitem.ID) != 0)
										continue;

									if(sitem != null){
										//使用されているストリーム情報をを取得する。
										subClipList = ClipStreamLib.GetUsedStreamList(m_prjMng, sitem, 0);
										// A found list ends the inner loop; the check after the
										// inner loop then ends the outer one.
										if (subClipList != null)
											break;
										else
										{
											appResult.Code = AuthAppResultCode.Error;
											return appResult;
										}
									}
								}
								if (subClipList != null)
									break;
							}
						}

						// If no matching sub play item was found, subClipList stays null, the
						// secondary checks are skipped for this angle, and the search runs again
						// for the next angle.
						if (playItem.Is_seamless_angle_change && subClipList != null)
						{
							// Positions 5 and 6 of the sub play item list are compared with the
							// angle clip's secondary audio and secondary video counts, using the
							// same last-entry rule as the main streams.
							ArrayList saArrayList = (ArrayList)subClipList[5];
							if (saArrayList.Count > 0)
							{
								//SubPlayItemの先頭セカンダリオーディオStreamIdを取得
								int subSAIdx = (int)saArrayList[saArrayList.Count - 1];
								if (subSAIdx >= angleClip.SecondaryAudioStreamNum)
								{
									if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
									{
										appResult.Code = AuthAppResultCode.VRFY_InvalidAngle_SecAudioStreamNum;
										return appResult;
									}
									else
									{
										bTmpAngleErrorCode = true;
										SetErrorCode(ObjectType.ClipInfo, angleClip.ID, AuthAppResultCode.VRFY_InvalidAngle_SecAudioStreamNum);
									}
								}
							}

							ArrayList svArrayList = (ArrayList)subClipList[6];
							if (svArrayList.Count > 0)
							{
								//SubPlayItemの先頭セカンダリビデオStreamIdを取得
								int subSVIdx = (int)svArrayList[svArrayList.Count - 1];
								if (subSVIdx >= angleClip.SecondaryVideoStreamNum)
								{
									if (m_option == BDSpecVerifier.VerifyErrorOption.Interrupt)
									{
										appResult.Code = AuthAppResultCode.VRFY_InvalidAngle_SecVideoStreamNum;
										return appResult;
									}
									else
									{
										bTmpAngleErrorCode = true;
										SetErrorCode(ObjectType.ClipInfo, angleClip.ID, AuthAppResultCode.VRFY_InvalidAngle_SecVideoStreamNum);
									}
								}
							}
						}
					}
				}

				//ビデオIDと参照リンク先IDのチェック
				if(!bTmpAngleErrorCode){
					// Seamless and non-seamless angle changes are compared by different methods;
					// only the non-seamless one also receives the play list.
					if(playItem.Is_seamless_angle_change){
						appResult = PlayItemIsSeamlessAngleChange(playItem,clip,angleClip);
						// In Interrupt mode any comparison failure is replaced by the mismatch
						// code, discarding the callee's own code; in collect mode the failure is
						// not acted on here.
						if(appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
							appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem;
							return appResult;
						}
					}
					else{
						appResult = PlayItemIsNonSeamlessAngleChange(playList,playItem,clip,angleClip);
						if(appResult.Code != AuthAppResultCode.Success && m_option == BDSpecVerifier.VerifyErrorOption.Interrupt){
							appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem;
							return appResult;
						}
					}
				}
			}

			// Forced to Success so that, outside Interrupt mode, a result left over from the angle
			// loop does not reach the caller.
			appResult.Code = AuthAppResultCode.Success;
			return appResult;
		}


		/// <summary>
		/// PlayItemに設定されているinTime,outTimeのチェック
		/// </summary>
		/// <param name="playList"></param>
		/// <param name="playItem"></param>
		/// <returns></returns>
		private AuthAppResult VerifySetPlayItemInOutTime(PlayList playList,PlayItem playItem,int playItemIdx)
		{
			AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

			// Yields a list of SetInOutResult values for the item's IN_time and OUT_time; an empty
			// list means there is nothing to report.
			ArrayList retArray = ClipStreamLib.IsSetPlayItemInOutTime(playList,playItem,playItem.IN_time,playItem.OUT_time,m_prjMng);

			if(retArray.Count > 0){
				for(int i=0; i<retArray.Count; i++){

					// Success entries are skipped; every other entry is mapped to a result code
					// and reported, in both modes.
					ClipStreamLib.SetInOutResult retId = (ClipStreamLib.SetInOutResult)retArray[i];
					if(retId == ClipStreamLib.SetInOutResult.Success)
						continue;

					AuthAppResultCode err;
					switch(retId)
					{
						case ClipStreamLib.SetInOutResult.Error_MoreThanTime:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_MoreThanTime;
							break;

						case ClipStreamLib.SetInOutResult.Error_OutOfRange:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRange;
							break;

						case ClipStreamLib.SetInOutResult.Error_OutOfRangeSyncSubPI:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeSyncSubPI;
							break;

						case ClipStreamLib.SetInOutResult.Error_OutOfRangeVideoTime:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeVideoTime;
							break;

						case ClipStreamLib.SetInOutResult.Warning_OverOutTimeSyncSPI:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OverOutTimeSyncSPI;
							break;

						case ClipStreamLib.SetInOutResult.Warning_IsNotIpicture:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_IsNotIpicture;
							break;

						case ClipStreamLib.SetInOutResult.Warning_OutOfRangeAllVideo:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRangeAllVideo;
							break;

						case ClipStreamLib.SetInOutResult.Warning_ConnectionPIInTimeIsClipStartTime:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_ConnectionPIInTimeIsClipStartTime;
							break;

						case ClipStreamLib.SetInOutResult.Warning_ConnectionPIInTimeIsGop:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_ConnectionPIInTimeIsGop;
							break;

						case ClipStreamLib.SetInOutResult.Warning_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime;
							break;

						case ClipStreamLib.SetInOutResult.Warning_PrePIOutTimeIsClipEndTime:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOutTimeIsClipEndTime;
							break;

						case ClipStreamLib.SetInOutResult.Warning_PrePIOutTimeIsGop:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOutTimeIsGop;
							break;
						case ClipStreamLib.SetInOutResult.Warning_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime;
							break;
						case ClipStreamLib.SetInOutResult.Warning_PrePIOrConnectionPIIsNotMaltiAngle:
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOrConnectionPIIsNotMaltiAngle;
							break;
						case ClipStreamLib.SetInOutResult.Warning_OutOfRangeVideoTimeForAngle:
							// The angle video time warning shares the plain out-of-range code, so
							// the two are reported identically.
							err = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_OutOfRange;
							break;
						// Any value without its own case is reported as the general Error code.
						default:
							err = AuthAppResultCode.Error;
							break;
						}

					SetErrorCode(ObjectType.PlayItem, playItem.ID, err);
					// Only the entry at position 0 decides the returned code; every failing entry,
					// including later ones, is still passed to SetErrorCode.
					if(i == 0){
						appResult.Code = err;
					}
				}
				// The returned object stays Success when the list is empty or every entry is
				// Success.
				return appResult;
			}

			return appResult;
		}
		#endregion
	}
}
