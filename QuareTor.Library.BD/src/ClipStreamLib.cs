using System;
using System.IO;
using System.Collections;
using System.Drawing;

using MUI;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.Mui;
using QuareTor.Library.CPS;
using QuareTor.Library.EncDec;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;
using StreamType = QuareTor.Objects.BD.StreamType;

namespace QuareTor.Library.BD
{
	/// <summary>
	/// ClipInfo・ＥＳ操作クラス
	/// </summary>
	public class ClipStreamLib
	{
		#region　型の定義
		/// <summary>
		/// クリップ操作結果コード
		/// </summary>
		public enum ClipLibStatusCode
		{
			Success,			//成功
			Error,				//エラー
			ClipIsNotUsed,		//CLIPは使用されていない
			PlayItemNotFound,	// PlayItemが見つからない
		};

		/// <summary>
		///  PlayItem・SubPlayItemのInTime・OutTime設定結果コード
		/// </summary>
		public enum SetInOutResult
		{
			Success,										// 成功
			Error,											// エラー
			Error_MoreThanTime,								// InTime >= OutTime
			Error_OutOfRange,								// outOfRange
			Error_OutOfRangeSyncSubPI,						// 同期SPIの再生範囲外チェック
			Error_OutOfRangeVideoTime,						// ビデオ再生範囲チェック
			Error_SyncStartPTSIsOverTheOUT_timeOfPlayItem,	// 同期開始時間がPIのOutTime以上
			Error_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem,	// 同期開始時間が前のSubPIのPIの同期開始時間以下
			Error_SyncStartPTSIsOverTheSyncStartPTSofPlayItemOfNextSubPlayItem,		// 同期開始時間が後ろのSubPIのPIの同期開始時間以上
			Warning_IsNotIpicture,							// Iピクチャではない
			Warning_OutOfRangeAllVideo,						// all Videoが再生範囲外
			Warning_ConnectionPIInTimeIsClipStartTime,		// Connectionのinition PlayItemのInTimeがClipの開始時間ではない
			Warning_ConnectionPIInTimeIsGop,				// Connectionのinition PlayItemのInTimeがGOPにない
			Warning_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime,	// MaltiAngle のConnectionPIのInTimeがAll Videoの開始時間ではない
			Warning_PrePIOutTimeIsClipEndTime,				// Connection があるPrePlayItemのOutTimeはclipの終了時間ではない
			Warning_PrePIOutTimeIsGop,						// Connection があるPrePlayItemのOutTimeはGOPにない
			Warning_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime,			// MaltiAngle のConnectionPIのInTimeがAll Videoの終了時間ではない
			Warning_PrePIOrConnectionPIIsNotMaltiAngle,		//PrePIとConnectionPIはMaltiAngleではない
			Warning_OutOfRangeVideoTimeForAngle,			// Angle ビデオ再生範囲チェック
			Warning_ConnectionPIPlayingIntervalLessThan3Sec,	// Connectionがあるのは3秒より短い
			Warning_OutOfRangeSPIMultiAngle,				// SPIのクリップ範囲外チェック(MultiAngle)
			Warning_OverOutTimeSyncSPI,						// 同期SPIのOutTimeをオーバー
			Warning_PreSPIOutTimeIsClipEndTime,				// Connection があるPreSPIのOutTime はclipの終了時間ではない
			Warning_ConnectionSPIInTimeIsClipStartTime,		// ConnectionのSPIのInTime → ClipのStart時間 ではない
			Warning_SPISyncStartPtsOfPlayItemIsPIInTime,	// Inner muxのSPIのSync_start_PTS_PlayItemはPI In Time ではない
			Warning_SPIByInMuxIsMultiAnglePI,				// Inner muxで、マルチアングル用PI使う
			Warning_SubPlayItemHasTimeGapIsLessThan3Sec,	// SubPi間の時間Gap > 3 秒
			Warning_SubPlayItemHasTimeOverlap,				// SubPi間の時間ラップ時間がある
			Warning_SubPlayItemHasNoTimeGapIsNonSeamless,	// Songle SubPathだけ 同じSPI間Gapがない設定がSeamless
			Warning_ConnectionSPIPlayingIntervalLessThan3Sec,	// ConnectionがあるSPIの再生間隔は3秒以下
			Warning_MultiSubPlayItemHasNoTimeGapIsSeamlessConcatenated,	// 同期PIを共有するSubPIの間Gapがない設定がSeamless、Non-seamlessになる
		};

		private enum AngleIdx              //アングルのインデックス
		{
			MainAngle	= 0,
		}

		/// <summary>
		/// Not used by the code shown here.
		/// </summary>
		private const decimal MUX_INFERENTIAL_UP = 1.113M;

		#endregion
		
		#region フィールド
		//プロジェクト管理クラス
		private ProjectMng			m_projectMng = null;
		//ClipInfoオブジェクト
		private ClipInfo			m_clipInfoObject = null;
		//仮想ESAsset
		ArrayList					m_virtualESAsset = null;

		#endregion
		
		#region コンストラクタ
		
	    /// <summary>
	    ///	<para>ClipStreamLibクラスのインスタンスを初期化する.</para>
	    /// </summary>
	    public ClipStreamLib( )
		{
		}
		
	    /// <summary>
	    ///	<para>ClipStreamLibクラスのインスタンスを初期化する.</para>
	    /// </summary>
	    /// <param name="projectMng">	プロジェクト管理クラス</param>
	    /// <param name="clipInfo">	ClipInfoオブジェクト</param>
	    public ClipStreamLib( ProjectMng projectMng, ClipInfo clipInfo )
		{
			m_projectMng = projectMng;
			m_clipInfoObject = clipInfo;
			m_virtualESAsset = new ArrayList();
		}

	    /// <summary>
	    ///	<para>ClipStreamLibクラスのインスタンスを初期化する.</para>
	    /// </summary>
	    /// <param name="projectMng">	プロジェクト管理クラス</param>
	    public ClipStreamLib( ProjectMng projectMng )
		{
			m_projectMng = projectMng;
			m_clipInfoObject = null;
			m_virtualESAsset = new ArrayList();
		}

		#endregion

		#region 静的メソッド
		/// <summary>
		/// <para>PlayItem,SubPlayItem の再生区間算出用の ClipStreamInfo オブジェクト取得処理</para>
		/// </summary>
		/// <param name="playList">PlayList オブジェクト</param>
		/// <param name="playItem">PlayItem オブジェクト</param>
		/// <param name="streamEntry">StreamEntry オブジェクト</param>
		/// <param name="pmg">ProjectMng オブジェクト</param>
		/// <param name="clipList">算出用 ClipInfo オブジェクトリスト</param>
		/// <returns>ClipStreamInfo オブジェクト</returns>
		public static ClipStreamInfo GetClipStreamInfoFromStreamEntry( PlayList playList, PlayItem playItem, StreamEntry streamEntry, ProjectMng pmg, ref SortedList clipList )
		{
			if ( streamEntry == null || pmg == null ) return null;

			ushort				refPID = 0;		// 参照先ストリームPID
			long				refClipInfoID = -1;		// ClipInfo ID
			long				refSubPlayItemID = -1;	// 参照先 SubPlayItem の ID
				// 参照先取得
			SubPath				subPath = null;
			SubPlayItem			subPlayItem = null;

			// Main Path参照
			if ( streamEntry.EntryType == StreamEntryType.UsedByPlayItem )
			{
				if ( !playItem.HasClip )
				{
					return null;
				}
				refClipInfoID = playItem.ClipInfoID;
				refPID = streamEntry.Type1Inf.ref_to_stream_PID_of_mainClip;
			}
				// Sub Path参照
			else if ( streamEntry.EntryType == StreamEntryType.UsedBySubPath )
			{
					// 参照先 SubPath 取得
				subPath	= (SubPath)playList.GetSubPathByIdx( (int)streamEntry.Type2Inf.ref_to_SubPath_id );
				if ( subPath == null ) return null;

					// 参照先 SubPlayItem 取得
				if (!StreamLimitInfo.IsPermitedOfSyncToPlayItem(subPath.SubPathType))
				{
					// Sub path types that cannot sync to a PlayItem always use their first
					// SubPlayItem.
					subPlayItem = subPath.GetSubPlayItemByIdx(0);
				}
				else
				{
					int				syncPiIdx = (int)playList.GetPlayItemIndex( playItem.ID );
					// For syncing types, the first SubPlayItem synced to this PlayItem's index is
					// used. If there is none, the stream cannot be resolved.
					refSubPlayItemID = subPath.GetSubPlayItemIDByIdxSameSyncPI( syncPiIdx, 0 );
					if ( -1 == refSubPlayItemID ) return null;
					subPlayItem	= subPath.GetSubPlayItemByID( refSubPlayItemID );
				}

				if ( subPlayItem == null ) return null;

				// Entry id 0 means the SubPlayItem's own clip, and id n means multi-clip entry n -
				// 1.
				if ( streamEntry.Type2Inf.ref_to_SubClip_entry_id == 0 )
				{
						// ClipInfo 情報取得
					if ( !subPlayItem.HasClip )
					{
						return null;
					}
					refClipInfoID = subPlayItem.ClipInfoID;
				}
				else
				{
					SubPlayItem.MultiClipEntries	clipEntry = subPlayItem.GetMultiClipEntriesByIdx( streamEntry.Type2Inf.ref_to_SubClip_entry_id-1 );
					if ( !clipEntry.HasClip )
					{
						return null;
					}
					refClipInfoID = clipEntry.ClipInfoID;
				}
				refPID = streamEntry.Type2Inf.ref_to_stream_PID_of_subClip;
			}
				// InMux_SPIDNE 参照
			else if ( streamEntry.EntryType == StreamEntryType.UsedBySubPathInMux )
			{
					// 参照先 SubPath 取得
				subPath	= (SubPath)playList.GetSubPathByIdx( (int)streamEntry.Type3Inf.ref_to_SubPath_id );
				if ( subPath == null ) return null;

					// 現在の PlayItem に同期している SubPlayItem 取得
				int				syncPiIdx = (int)playList.GetPlayItemIndex( playItem.ID );
				refSubPlayItemID = subPath.GetSubPlayItemIDByIdxSameSyncPI( syncPiIdx, 0 );
				if ( -1 == refSubPlayItemID ) return null;
				subPlayItem	= subPath.GetSubPlayItemByID( refSubPlayItemID );
				// In-mux SPIDNE streams must come from the same clip as the PlayItem itself. Any
				// other clip yields null.
				if ( !subPlayItem.HasClip )	return null;

					// 現在の PlayItem に紐付く ClipInfo と比較
				if ( !playItem.HasClip )
				{
					return null;
				}
				if ( playItem.ClipInfoID != subPlayItem.ClipInfoID )
				{
					return null;
				}
				refClipInfoID = playItem.ClipInfoID;
				refPID = streamEntry.Type3Inf.ref_to_stream_PID_of_mainClip;
			}
				// InMux_RFU 参照
			else
			{
				return null;
			}


				// 算出に使用する ClipInfo オブジェクト取得
			ClipInfo	clip = GetClipInfo( refClipInfoID, pmg, ref clipList );
			if ( clip == null ) return null;

				// ClipStreamInfo オブジェクト取得
			ClipStreamInfo	csInf = clip.GetClipStreamInfo( refPID );

			return csInf;
		}


		/// <summary>
		/// <para>PlayListID, PlayItemID から PlayItem の MainAngle のクリップ情報（ClipInfo）取得。</para>
		/// </summary>
		/// <param name="playListID">PlayListID</param>
		/// <param name="playItemID">PlayItemID</param>
		/// <param name="angleIdx">アングルIndex</param>
		/// <param name="pmg">ProjectMng オブジェクト</param>
		/// <returns>PlayItem に参照されている ClipInfo。参照エラー発生の場合は null。</returns>
		public static ClipInfo GetClipInfo( long playListID, long playItemID, int angleIdx, ProjectMng pmg )
		{
				// PlayItem 取得
			PlayList			playList = (PlayList)pmg.GetPlayList( playListID );
			if ( playList == null ) return null;
			PlayItem			playItem = playList.GetPlayItemByID( playItemID );
			if ( playItem == null ) return null;

			ClipInfo			clipInfo = GetClipInfo( playItem, angleIdx, pmg );
			if ( clipInfo == null ) return null;
			return clipInfo;
		}

		/// <summary>
		/// <para>指定された PlayItem オブジェクトから指定された AngleIndex のクリップ情報（ClipInfo）取得。</para>
		/// </summary>
		/// <param name="playItem">PlayItem オブジェクト</param>
		/// <param name="angleIdx">アングルIndex</param>
		/// <param name="pmg">ProjectMng オブジェクト</param>
		/// <returns>PlayItem に参照されている ClipInfo。参照エラー発生の場合は null。</returns>
		public static ClipInfo GetClipInfo( PlayItem playItem, int angleIdx, ProjectMng pmg )
		{
			if ( playItem == null ) return null;

			long	clipInfoID;

			// Angle 0 is the main angle. Higher values read angle entry angleIdx - 1.
			if ( (int)AngleIdx.MainAngle == angleIdx )
			{
				clipInfoID = playItem.ClipInfoID;
			}
			else
			{
				clipInfoID = playItem.GetAngle( angleIdx-1 ).ClipInfoID;
			}

			if ( playItem.ClipInfoID == -1 ) return null;	// ClipInfo 未登録だと -1

				// ClipInfo 取得
			ClipInfo			clipInfo = (ClipInfo)pmg.GetClipInfo( clipInfoID );
			if ( clipInfo == null ) return null;

			return clipInfo;
		}

		/// <summary>
		/// <para>ClipStreamType から StreamType 取得処理</para>
		/// </summary>
		/// <param name="clipStreamType">ClipStreamType 値</param>
		/// <returns>StreamType 値</returns>
		public static StreamType GetStreamType( ClipStreamType clipStreamType )
		{
			// (StreamType)(-1) is returned for types with no mapping. Callers must test for it.
			StreamType	streamType = (StreamType)(-1);

			switch ( clipStreamType )
			{
					// Video
				case ClipStreamType.Video :
					streamType = StreamType.Video;
					break;

					// Audio
				case ClipStreamType.PrimaryAudio :
					streamType = StreamType.PrimaryAudio;
					break;

					// PG, TextST
				case ClipStreamType.PG :
				case ClipStreamType.TextST :
					streamType = StreamType.PG_TextST;
					break;

					// IG
				case ClipStreamType.IG :
					streamType = StreamType.IG;
					break;

					// Secondary Audio
				case ClipStreamType.SecondaryAudio :
					streamType = StreamType.SecondaryAudio;
					break;

					// Secondary Video
				case ClipStreamType.SecondaryVideo :
					streamType = StreamType.SecondaryVideo;
					break;
			}
			
			return streamType;
		}

		/// <summary>
		/// <para>ClipStreamType から ObjectType 取得処理</para>
		/// </summary>
		/// <param name="clipStreamType">ClipStreamType 値</param>
		/// <returns>ObjectType 値</returns>
		public static ObjectType GetObjectType( ClipStreamType clipStreamType )
		{
			ObjectType	objectType = ObjectType.Unknown;

			switch ( clipStreamType )
			{
				case ClipStreamType.Video :
				case ClipStreamType.SecondaryVideo :
					objectType = ObjectType.Video;
					break;
				case ClipStreamType.PrimaryAudio :
				case ClipStreamType.SecondaryAudio :
					objectType = ObjectType.Audio;
					break;
				case ClipStreamType.PG :
					objectType = ObjectType.PG;
					break;
				case ClipStreamType.IG :
					objectType = ObjectType.IG;
					break;
				case ClipStreamType.TextST :
					objectType = ObjectType.TextST;
					break;
			}
			
			return objectType;
		}

		/// <summary>
		/// <para>PlayItem に登録されている StreamEntry オブジェクトから mapping #（Clipに含まれるStreamIdx） の取得処理</para>
		/// </summary>
		/// <param name="pmng">ProjectMng オブジェクト</param>
		/// <param name="playItem">PlayItem に登録されている StreamEntry オブジェクトを参照している PlayItem オブジェクト</param>
		/// <returns>mapping # の配列。アルゴリズムエラーの場合は null。</returns>
		public static ArrayList GetUsedStreamList( ProjectMng pmng, PlayItem playItem )
		{
			if ( playItem == null ) return null;
			if ( !playItem.HasClip ) return null;
			ClipInfo				clipInfo = (ClipInfo)pmng.GetClipInfo( playItem.ClipInfoID );
			if ( clipInfo == null ) return null;

				// Clip.ES の Type 順番 の配列
			ArrayList				indexListList = new ArrayList();

			PlayItemStreamInf		stream;

			// One list is added for every stream type, even an empty one, so index i of the result
			// always means ClipStreamType i.
			for ( int streamType = 0; streamType <= (int)ClipStreamType.SecondaryVideo; streamType++ )
			{
				ArrayList	indexList = new ArrayList();

				ArrayList	myStreamKind = playItem.GetUsedStreamListBy( playItem.ObjectType, (ClipStreamType)streamType );
				if ( myStreamKind != null )
				{
					for ( int tgtStreamKind = 0; tgtStreamKind < myStreamKind.Count; tgtStreamKind++ )
					{
						stream = (PlayItemStreamInf)myStreamKind[tgtStreamKind];
						// A null entry discards the whole result. Partial lists are never
						// returned.
						if ( stream == null ) return null;

						// Only main-path (InMux) entries of the PlayItem's own clip are mapped to
						// clip stream indices.
						if ( clipInfo.ID == stream.StreamParentClipID )
						{
							if ( StreamEntryType.UsedByPlayItem == stream.StreamEntry.EntryType )
							{
								int		clipIdx = clipInfo.GetStreamIdx( stream.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip );
								if ( -1 == clipIdx ) return null;

								try
								{
									indexList.Add( clipIdx );
								}
								catch ( Exception )
								{
									return null;
								}
							}
						}
					}
				}

				indexListList.Add( indexList );
			}

			return indexListList;
		}

		/// <summary>
		/// <para>SubPlayItem に登録されている StreamEntry オブジェクトから mapping #（Clipに含まれるStreamIdx） の取得処理</para>
		/// </summary>
		/// <param name="pmng">ProjectMng オブジェクト</param>
		/// <param name="subPlayItem">登録されている StreamEntry オブジェクトを参照している SubPlayItem オブジェクト</param>
		/// <param name="clipIdx">マルチクリップのSubPlayItemの場合、マルチアングルのクリップのIndex</param>
		/// <returns>mapping # の配列。アルゴリズムエラーの場合は null。</returns>
		public static ArrayList GetUsedStreamList( ProjectMng pmng, SubPlayItem subPlayItem, int clipIdx )
		{
			if ( subPlayItem == null ) return null;
			if ( !subPlayItem.HasClip ) return null;
			SubPath					subPath = (SubPath)pmng.GetSubPath( subPlayItem.ParentObjectID );
			if ( subPath == null ) return null;
			long							syncSubPlayItemId;

				// SubPath is SynchronousSubPlayItem Structure
			if ( ( subPath.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ) ||
				 ( subPath.SubPathType == SubPathType.InMux_Sync_PiP ) )
			{
				// A positive index means an earlier SubPlayItem shares this sync PlayItem. Streams
				// are then looked up through the first such sibling, which owns the STN entries.
				if (0 < subPath.GetSubPlayItemIdxSameSyncPI(subPlayItem.ID))
				{
					syncSubPlayItemId = subPath.GetSubPlayItemIDByIdxSameSyncPI((int)subPlayItem.Sync_PlayItem_id, 0);
					subPlayItem = subPath.GetSubPlayItemByID(syncSubPlayItemId);
				}
			}

			PlayList				playList = (PlayList)pmng.GetPlayList( subPath.ParentObjectID );
			if ( playList == null ) return null;
			// Sync_PlayItem_id is used as a PlayItem index.
			PlayItem				syncPlayItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );
			if ( syncPlayItem == null ) return null;

			ClipInfo				clipInfo = null;

			// Clip index 0 is the SubPlayItem's own clip. Higher values select multi-clip entry
			// clipIdx - 1.
			if ( 0 == clipIdx )
			{
				clipInfo = (ClipInfo)pmng.GetClipInfo( subPlayItem.ClipInfoID );
			}
			else
			{
				SubPlayItem.MultiClipEntries	mce = subPlayItem.GetMultiClipEntriesByIdx( clipIdx-1 );
				if ( mce == null ) return null;

				clipInfo = (ClipInfo)pmng.GetClipInfo( mce.ClipInfoID );
			}
			if ( clipInfo == null ) return null;

				// Clip.ES の Type 順番 の配列
			ArrayList				indexListList = new ArrayList();

			PlayItemStreamInf		stream;

			for ( int streamType = 0; streamType <= (int)ClipStreamType.SecondaryVideo; streamType++ )
			{
				ArrayList	indexList = new ArrayList();

				ArrayList	myStreamKind = syncPlayItem.GetUsedStreamListBy( subPlayItem.ObjectType, (ClipStreamType)streamType );
				if ( myStreamKind != null )
				{
					for ( int tgtStreamKind = 0; tgtStreamKind < myStreamKind.Count; tgtStreamKind++ )
					{
						stream = (PlayItemStreamInf)myStreamKind[tgtStreamKind];
						if ( stream == null ) return null;

						// Only sub path entries owned by this SubPlayItem and pointing into the
						// chosen clip are collected. InMux entries belong to the PlayItem.
						if ( ( clipInfo.ID		  == stream.StreamParentClipID )
							&& ( subPlayItem.ID	 == stream.ParentObjectID )
							&& (StreamEntryType.UsedByPlayItem != stream.StreamEntry.EntryType) )
						{
							int		refClipIdx ;
							if ( StreamEntryType.UsedBySubPath == stream.StreamEntry.EntryType )
							{
								refClipIdx = clipInfo.GetStreamIdx( stream.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip );
							}
							else	// InMux_SPIDNE == StreamEntryType
							{
								refClipIdx = clipInfo.GetStreamIdx( stream.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip );
							}

							if ( -1 == refClipIdx ) return null;

							try
							{
								indexList.Add( refClipIdx );
							}
							catch ( Exception )
							{
								return null;
							}
						}
					}
				}

				indexListList.Add( indexList );
			}

			return indexListList;
		}


		/// <summary>
		/// <para>
		/// indexListList	mapping # の INDEX 整列の配列       (int[][]))
		/// playItem        CLIP に登録されている StreamEntry オブジェクトを参照している PlayItem オブジェクト
		/// clipInfo		indexListList と同じ Clip オブジェクトに属する ClipInfo オブジェクト
		/// </para>
		/// </summary>
		public static ArrayList GetUsedStreamList( PlayItem playItem, ClipInfo mainClipInfo )
		{
			if ( playItem == null ) return null;
			if ( !playItem.HasClip || null == mainClipInfo ) return null;

				// Clip.ES の Type 順番 の配列
			ArrayList				indexListList = new ArrayList();

			PlayItemStreamInf		stream;

			for ( int streamType = 0; streamType <= (int)ClipStreamType.SecondaryVideo; streamType++ )
			{
				ArrayList	indexList = new ArrayList();

				ArrayList	myStreamKind = playItem.GetUsedStreamListBy( playItem.ObjectType, (ClipStreamType)streamType );
				if ( myStreamKind != null )
				{
					for ( int tgtStreamKind = 0; tgtStreamKind < myStreamKind.Count; tgtStreamKind++ )
					{
						stream = (PlayItemStreamInf)myStreamKind[tgtStreamKind];
						if ( stream == null ) return null;

						if ( mainClipInfo.ID == stream.StreamParentClipID
							&& StreamEntryType.UsedByPlayItem == stream.StreamEntry.EntryType )
						{
							int		clipIdx = mainClipInfo.GetStreamIdx( stream.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip );
							if ( -1 == clipIdx ) return null;

							try
							{
								indexList.Add( clipIdx );
							}
							catch ( Exception )
							{
								return null;
							}
						}
					}
				}

				indexListList.Add( indexList );
			}

			return indexListList;
		}

		/// <summary>
		/// <para>
		/// SubPath、SubPlayItem、 SubPlayItemの同期PI（PlayItem）、SubPlayItemのクリップ情報（ClipInfo） 以外から、
		/// このクロスバインディングで使用されるストリームの取得を行う。
		/// </para>
		/// </summary>
		/// <param name="subPath">指定されたSubPath</param>
		/// <param name="subPlayItem">指定されたSubPlayItem</param>
		/// <param name="syncPlayItem">指定されたSubPlayItemの同期PI</param>.
		/// <param name="clipInfo">指定されたSubPlayItemのクリップ情報</param>
		/// <returns>このクロスバインディングで使用されるストリームのリスト</returns>
		public static ArrayList GetUsedStreamList( SubPath subPath, SubPlayItem subPlayItem, PlayItem syncPlayItem, ClipInfo clipInfo )
		{
			if ( null == subPath || null == subPlayItem || null == syncPlayItem ) return null;
			if ( !subPlayItem.HasClip || null == clipInfo ) return null;

				// Clip.ES の Type 順番 の配列
			ArrayList				indexListList = new ArrayList();

			PlayItemStreamInf		stream;

			for ( int streamType = 0; streamType <= (int)ClipStreamType.SecondaryVideo; streamType++ )
			{
				ArrayList	indexList = new ArrayList();

				ArrayList	myStreamKind = syncPlayItem.GetUsedStreamListBy( subPlayItem.ObjectType, (ClipStreamType)streamType );
				if ( myStreamKind != null )
				{
					for ( int tgtStreamKind = 0; tgtStreamKind < myStreamKind.Count; tgtStreamKind++ )
					{
						stream = (PlayItemStreamInf)myStreamKind[tgtStreamKind];
						if ( stream == null ) return null;

						if ( clipInfo.ID == stream.StreamParentClipID
							&& subPlayItem.ID == stream.ParentObjectID
							&& StreamEntryType.UsedByPlayItem != stream.StreamEntry.EntryType )
						{
							int		refClipIdx = 0;
							if ( StreamEntryType.UsedBySubPath == stream.StreamEntry.EntryType )
							{
								refClipIdx = clipInfo.GetStreamIdx( stream.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip );
							}
							else	// StreamEntryType.InMux_SPIDNE == stream.StreamEntry.EntryType 
							{
								refClipIdx = clipInfo.GetStreamIdx( stream.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip );
							}
							if ( -1 == refClipIdx ) return null;

							try
							{
								indexList.Add( refClipIdx );
							}
							catch ( Exception )
							{
								return null;
							}
						}
					}
				}

				indexListList.Add( indexList );
			}

			return indexListList;
		}

		/// <summary> 
		/// <para>このSTNに登録されている PrimaryAudioStream が他の SecondaryAudioStream から参照されているか判定</para>
		/// </summary>
		/// <param name="playItem">PlayItem</param>
		/// <param name="streamIdx">この PlayItems の PrimaryAudioStream に対する mapping #</param>
		/// <returns>true: 参照されている, false: 参照されていない</returns>
		public static bool IsReferencedPriAudioBySecAudio( PlayItem playItem, int streamIdx, ObjectType parentObjType, long parentObjId, ProjectMng pmg )
		{
			bool result = false;

			for ( int idx = 0; idx < playItem.Number_of_secondary_audio_stream_entries; idx++ )
			{
				PlayItemStreamInf_SecAudio	audio = playItem.GetSecondaryAudioStreamFromSTN_table( idx );
				if ( audio == null ) continue;

				// A reference counts only when it comes from an entry owned by a different parent.
				// References from the same owner are ignored.
				if ( audio.IsPriAudioIdRefContained( (ushort)streamIdx ) )
				{
					if ( !IsSameParent( audio, parentObjType, parentObjId, pmg ) )
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		/// <summary> 
		/// <para>このSTNに登録されている SecondaryAudioStream が他の SecondaryVideoStream から参照されているか判定</para>
		/// </summary>
		public static bool IsReferencedSecAudioBySecVideo( PlayItem playItem, int streamIdx, ObjectType parentObjType, long parentObjId, ProjectMng pmg )
		{
			bool result = false;

			for ( int idx = 0; idx < playItem.Numbre_of_secondary_video_stream_entries; idx++ )
			{
				PlayItemStreamInf_SecVideo	video = playItem.GetSecondaryVideoStreamFromSTN_table( idx );
				if ( video == null ) continue;

				if ( video.IsSecAudioIdRefContained( (ushort)streamIdx ) )
				{
					if ( !IsSameParent( video, parentObjType, parentObjId, pmg ) )
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		/// <summary> 
		/// <para>このSTNに登録されている PGストリーム が他の SecondaryVideoStream から参照されているか判定</para>
		/// </summary>
		public static bool IsReferencedPgTextStBySecVideo( PlayItem playItem, int streamIdx, ObjectType parentObjType, long parentObjId, ProjectMng pmg )
		{
			bool result = false;

			for ( int idx = 0; idx < playItem.Numbre_of_secondary_video_stream_entries; idx++ )
			{
				PlayItemStreamInf_SecVideo	video = playItem.GetSecondaryVideoStreamFromSTN_table( idx );
				if ( video == null ) continue;

				if ( video.IsPGTextSTIdRefContained( (ushort)streamIdx ) )
				{
					if ( !IsSameParent( video, parentObjType, parentObjId, pmg ) )
					{
						result = true;
						break;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// For PlayItem and SubPlayItem owners the entry's direct parent is compared. For a
		/// SubPath, the parent's parent is compared. For a clip, the stream's clip is compared. Any
		/// other owner type never matches.
		/// </summary>
		private static bool IsSameParent( PlayItemStreamInf streamInf, ObjectType parentObjType, long parentObjId,
														   ProjectMng pmg )
		{
			bool	result = false;
			long	tmpParentId;

			if ( null != streamInf )
			{
				if ( ( parentObjType == ObjectType.PlayItem )
					|| ( parentObjType == ObjectType.SubPlayItem ) )
				{
					if ( parentObjId == streamInf.ParentObjectID )
					{
						result = true;
					}
				}
				else if ( parentObjType == ObjectType.SubPath )
				{
					if (pmg.GetParentID(streamInf.ParentObjectID, out tmpParentId))
					{
						if (parentObjId == tmpParentId)
						{
							result = true;
						}
					}
				}
				else if ( parentObjType == ObjectType.ClipInfo )
				{
					if ( parentObjId == streamInf.StreamParentClipID )
					{
						result = true;
					}
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// <para>PlayItem, PlayListMark の Index 、type から サムネイル用の Bitmap イメージを取得。</para>
		/// </summary>
		/// <param name="playList">指定された PlayList オブジェクト。</param>
		/// <param name="objectType">指定された ObjectType。</param>
		/// <param name="index">指定された Index。</param>
		/// <param name="pmg">指定された ProjectMng オブジェクト。</param>
		/// <returns>サムネイル用のBitmapイメージ。</returns>
		public static Bitmap GetThumbnail( PlayList playList, ObjectType objectType, int index, ProjectMng pmg )
		{
			ConvertTime videoTime;
			VideoAsset video;

			if ( objectType == ObjectType.PlayItem )
			{
				PlayItem	playItem = playList.GetPlayItemByIdx( index );
				if ( playItem == null || playItem.ClipInfoID == -1 )
				{
					return null;
				}
					// Clip
				ClipInfo	clip = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
				if ( clip == null || !clip.HasVideoStream )
				{
					return null;
				}
					// StreamAsset
				video = (VideoAsset)clip.VideoStream.StreamAsset;
				if ( video == null ) return null;
					// Time
				videoTime = new ConvertTime( playItem.IN_time, playList.ConvFrameRate( video.FrameRateCode ) );
			}
			else if ( objectType == ObjectType.PlayListMarkData )
			{
				PlayList.PlayListMarkData	plMark = playList.GetPlayListMarkDataByIdx( index );
				if ( plMark == null )
				{
					return null;
				}

				PlayItem	playItem = playList.GetPlayItemByIdx( plMark.Ref_to_PlayItem_id );
				if ( playItem == null || playItem.ClipInfoID == -1 )
				{
					return null;
				}
					// Clip
				ClipInfo	clip = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
				if ( clip == null || !clip.HasVideoStream )
				{
					return null;
				}
					// StreamAsset
				video = (VideoAsset)clip.VideoStream.StreamAsset;
				if ( video == null ) return null;
					// Time
				videoTime = new ConvertTime( plMark.Mark_time_stamp, playList.ConvFrameRate( video.FrameRateCode ) );
			}

			else
			{
				return null;
			}
				// Bitmap
			return video.GetThumbnail( videoTime.PTSClock, false );
		}

		/// <summary>
		/// <para>クリップのElementaly StreamsからApplication Type を取得。</para>
		/// </summary>
		/// <param name="assetArray">選ばれたESリスト。</param>
		/// <param name="isSecVideoArray">SecVideoを選んだかのフラグリスト。</param>
		/// <returns>Application Type。</returns>
		public static ArrayList GetAppTypeByClipES( ArrayList assetArray, ArrayList isSecVideoArray )
		{
			ArrayList	appTypes = new ArrayList();
			if ( null == assetArray )
			{
				return appTypes;
			}

				// Clip 作成
			ClipInfo	clip;
			// Any failure while building the temporary clip, such as a short flag list or a wrong
			// cast, gives an empty list.
			try
			{
				clip = new ClipInfo( 0, 0 );
				for ( int index = 0; index < assetArray.Count; index ++ )
				{
					AbstractAsset	asset = (AbstractAsset)assetArray[index];
					// isSecVideoArray must have a bool for every asset at the same index.
					bool			isSecVideo = (bool)isSecVideoArray[index];
					clip.AddStream( 0, asset, isSecVideo );
				}
			}
			catch
			{
				return appTypes;
			}

				// Application Type 取得
			appTypes = GetAppTypeByClipES( clip );
			return appTypes;
		}

		/// <summary>
		/// <para>クリップからApplication Type を取得。</para>
		/// </summary>
		/// <param name="clipInfo">Application Type を取得したいクリップ。</param>
		/// <returns>Application Type。</returns>
		public static ArrayList GetAppTypeByClipES( ClipInfo clipInfo )
		{
			ArrayList	appTypes = new ArrayList();

			// A clip with primary video gets exactly one type, chosen by codec. An unknown codec
			// gives an empty list.
			if ( 1 <= clipInfo.VideoStreamNum )
			{
					// クリップにメインビデオのESがある場合、Videoのタイプで決まる
				VideoType	videoType = ((VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType;
				if ( videoType == VideoType.VideoType_Movie )
				{
					appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
					return appTypes;
				}
				else if ( videoType == VideoType.VideoType_TimebaseSlideShow )
				{
					appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
					return appTypes;
				}
				else if ( videoType == VideoType.VideoType_BrowsableSlideShow )
				{
					appTypes.Add( ClipInfo.ApplicationTypes.BrowsableSlideshow );
					return appTypes;
				}
				return appTypes;
			}

				// TextST
			if ( 1 <= clipInfo.TextSTStreamNum )
			{
				appTypes.Add( ClipInfo.ApplicationTypes.TextSubtitle );
				return appTypes;
			}

				// Secondary Video
			if ( 1 <= clipInfo.SecondaryVideoStreamNum )
			{
				ClipStreamInfo	secondaryVideo = clipInfo.GetClipStreamInfo( ClipStreamType.SecondaryVideo, 0 );
				if ( secondaryVideo != null )
				{
					VideoType	secondaryVideoType = ((VideoAsset)secondaryVideo.StreamAsset).VideoType;
					// A VC-1 secondary video allows only the VC-1 type. Any other codec allows
					// Main TS and the IG/PG/TextST type.
					if ( secondaryVideoType == VideoType.VideoType_TimebaseSlideShow )
					{
						appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
					}
					else
					{
						appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
						appTypes.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
					}
				}
				return appTypes;
			}

				// Secondary Audio
			if ( 1 <= clipInfo.SecondaryAudioStreamNum )
			{
				appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
				appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
				appTypes.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
				return appTypes;
			}

				// Primary Audio
			if ( 1 <= clipInfo.PrimaryAudioStreamNum )
			{
				appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
				appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
				// The PG/TextST type is offered only for a single primary audio stream with no IG
				// or PG.
				if ( 1 == clipInfo.PrimaryAudioStreamNum
					&& 0 == clipInfo.IGStreamNum
						&& 0 == clipInfo.PGStreamNum )
				{
					appTypes.Add( ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow );
				}
				appTypes.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
				return appTypes;
			}

				// PG
			if ( 1 <= clipInfo.PGStreamNum )
			{
				appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
				appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
				appTypes.Add( ClipInfo.ApplicationTypes.BrowsableSlideshow );
				appTypes.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
				return appTypes;
			}

				// IG
			if ( 1 <= clipInfo.IGStreamNum )
			{
				appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
				appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
				appTypes.Add( ClipInfo.ApplicationTypes.BrowsableSlideshow );
				// The IG-only type is offered only when the clip has exactly one IG stream.
				if ( 1 == clipInfo.IGStreamNum )
				{
					appTypes.Add( ClipInfo.ApplicationTypes.PopupMenu );
				}
				appTypes.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
				return appTypes;
			}

				// 上記のパターンで決まらなかった場合
			appTypes.Add( ClipInfo.ApplicationTypes.MovieApplication );
			appTypes.Add( ClipInfo.ApplicationTypes.TimebaseSlideshow );
			appTypes.Add( ClipInfo.ApplicationTypes.BrowsableSlideshow );
			appTypes.Add( ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow );
			appTypes.Add( ClipInfo.ApplicationTypes.PopupMenu );
			appTypes.Add( ClipInfo.ApplicationTypes.TextSubtitle );
			appTypes.Add( ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath );
			return appTypes;
		}

		/// <summary>
		/// <para>SubPlayItemのサブパスタイプからストリームの種類（Clip Stream Type）に変換。</para>
		/// </summary>
		/// <param name="subPathType">Subパスタイプ</param>
		/// <returns>ストリームの種類（Clip Stream Type）</returns>
		public static ClipStreamType GetClipStreamTypeFromSubPathType( SubPathType subPathType )
		{
			// Returns (ClipStreamType)(-1) for sub path types without a single stream kind.
			ClipStreamType	type = (ClipStreamType)(-1);
			switch ( subPathType )
			{
				case SubPathType.PrimaryAudioForBrowsableSlideShow :
					type = ClipStreamType.PrimaryAudio;
					break;
				case SubPathType.IGMenu :
					type = ClipStreamType.IG;
					break;
				case SubPathType.TextST :
					type = ClipStreamType.TextST;
					break;
				case SubPathType.OutOfMux_Sync_PiP_MoreES :
					type = ClipStreamType.Else;
					break;
				default :
					break;
			}
			return type;
		}
		#endregion

		#region　メソッド

		/// <summary>
		/// <para>プレイリストに使われているストリームアセットを種類別に取得。</para>
		/// </summary>
		/// <param name="playList">プレイリスト。</param>
		/// <param name="streamType">ストリームの種類。</param>
		/// <param name="pmg">ProjectMngオブジェクト。</param>
		/// <param name="clipList">クリップリスト情報。</param>
		/// <returns>ストリームアセットリスト</returns>
		public ArrayList GetStreamAssets( PlayList playList, ClipStreamType streamType, ProjectMng pmg, ref SortedList clipList )
		{
			ArrayList	assetList = new ArrayList();

				// PlayItemのチェック
			for ( int playItemIdx = 0; playItemIdx < playList.Number_of_PlayItems; playItemIdx ++ )
			{
					// PlayItem取得
				PlayItem	playItem = playList.GetPlayItemByIdx( playItemIdx );
				// A null item or clip anywhere discards the whole list.
				if ( playItem == null ) return null;

					// PlayItemのClipのチェック
				if ( playItem.ClipInfoID != -1 )
				{
						// MainAngleのチェック
						// ClipInfo取得
					ClipInfo	refClip = GetClipInfo( playItem.ClipInfoID, pmg, ref clipList );
					if ( refClip == null ) return null;

						// AssetObjectを取得
					ArrayList streamInfoList = refClip.GetClipStreamInfoArrayByStreamType( streamType );
					foreach ( ClipStreamInfo streamInfo in streamInfoList )
						assetList.Add( streamInfo.StreamAsset );

						// マルチアングルのチェック
					for ( int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx ++ )
					{
						PlayItem.Angle	angleInfo = playItem.GetAngle( angleIdx );
						refClip = GetClipInfo( angleInfo.ClipInfoID, pmg, ref clipList );
						if ( refClip == null ) return null;

							// AssetObjectを取得
						streamInfoList = refClip.GetClipStreamInfoArrayByStreamType( streamType );
						foreach ( ClipStreamInfo info in streamInfoList )
							assetList.Add( info.StreamAsset );
					}
				}
			}

				// SubplayItemのチェック
			for ( int subPathIdx = 0; subPathIdx < playList.Number_of_SubPaths; subPathIdx ++ )
			{
					// SubPath取得
				SubPath	subPath = playList.GetSubPathByIdx( subPathIdx );
				if ( subPath == null ) return null;

					// サブパスのストリーム種類チェック
				ClipStreamType	pathType = GetClipStreamTypeFromSubPathType( subPath.SubPathType );
				// Sub paths whose type maps to another stream type are skipped. Sync sub paths
				// (AllStream) are always searched.
				if ( pathType != streamType && pathType != ClipStreamType.Else ) continue;

					// ストリーム種類を持っている場合
					// SubPlayItemのチェック
				for ( int subPlayItemIdx = 0; subPlayItemIdx < subPath.Number_of_SubPlayItems; subPlayItemIdx ++ )
				{
						// SubPlayItem取得
					SubPlayItem	subPlayItem = subPath.GetSubPlayItemByIdx( subPlayItemIdx );
					if ( subPlayItem == null ) return null;

						// SubPlayItemのClipのチェック
					if ( subPlayItem.ClipInfoID != -1 )
					{
							// MainAngleのチェック
							// ClipInfo取得
						ClipInfo	refClip = GetClipInfo( subPlayItem.ClipInfoID, pmg, ref clipList );
						if ( refClip == null ) return null;

							// AssetObjectを取得
						ArrayList streamInfoList = refClip.GetClipStreamInfoArrayByStreamType( streamType );
						foreach ( ClipStreamInfo info in streamInfoList )
							assetList.Add( info.StreamAsset );

							// マルチアングルのチェック
						for ( int refClipCount = 0; refClipCount < subPlayItem.Number_of_Clip_entries - 1; refClipCount ++ )
						{
							SubPlayItem.MultiClipEntries	multiEntry = subPlayItem.GetMultiClipEntriesByIdx( refClipCount );

							refClip = GetClipInfo( multiEntry.ClipInfoID, pmg, ref clipList );
							if ( refClip == null ) return null;

								// AssetObjectを取得
							streamInfoList = refClip.GetClipStreamInfoArrayByStreamType( streamType );
							foreach ( ClipStreamInfo info in streamInfoList )
								assetList.Add( info.StreamAsset );
						}
					}
				}
			}
			
			return assetList;
		}

		/// <summary>
		/// ClipInfoリストからClipInfoを取得。（Constructerでも使用）
		/// </summary>
		/// <param name="clipInfoID">ClipInfo ID</param>
		/// <param name="pmg">プロジェクト管理クラス</param>
		/// <param name="clipList">取得したClipInfo情報</param>
		/// <returns>ClipInfoオブジェクト</returns>
		private static ClipInfo GetClipInfo( long clipInfoID, ProjectMng pmg, ref SortedList clipList )
		{
			ClipInfo	clipInfo = null;
			// A null list is replaced, and the new list is handed back through ref for reuse by
			// later calls.
			if ( null == clipList )
			{
				clipList = new SortedList();
			}

				// clipListにClipInfoがあるかどうか
			if ( clipList.Contains( clipInfoID ) )
			{
					// clipListからClipInfo取得
				clipInfo = (ClipInfo)clipList[clipInfoID];
			}
			else
			{
					// ClipInfo（基本情報）取得
				clipInfo = (ClipInfo)pmg.GetClipInfo( clipInfoID );
					// clipListに追加
				clipList.Add( clipInfoID, clipInfo );
			}
			return clipInfo;
		}

		/// <summary>
		/// IN・OUT設定時のPTSを計算。
		/// </summary>
		/// <param name="clipInfo">選ばれた Clip。</param>
		/// <param name="selIdxListList">指定されたES番号リスト。</param>
		/// <returns>PTS。</returns>
		public static uint GetPlayItemINTime( ClipInfo clipInfo, ArrayList selIdxListList )
		{
			uint			result = 0;

			ClipInfo		 clip	   = clipInfo;
			ArrayList		 idxList   = selIdxListList;
			bool			 isMulti   = false;
			ClipStreamInfo	 streamInfo;

			// Presentation times are on the 90 kHz PTS clock, while PlayItem IN/OUT times are
			// stored at half that rate. Dividing by 2 converts. Example: PTS 180000 becomes IN
			// time 90000.
			result = (uint)(GetPresentationStartTime( null, clip, idxList, isMulti, out streamInfo ) / 2);

			return result;
		}

		/// <summary>
		/// IN・OUT設定時のPTSを計算。
		/// </summary>
		/// <param name="clipInfo">選ばれた Clip。</param>
		/// <param name="selIdxListList">指定されたES番号リスト。</param>
		/// <returns>PTS。</returns>
		public static uint GetPlayItemOUTTime( ClipInfo clipInfo, ArrayList selIdxListList )
		{
			uint			result = 0;

			ClipInfo		 clip	   = clipInfo;
			ArrayList		 idxList   = selIdxListList;
			bool			 isMulti   = false;
			ClipStreamInfo	 streamInfo;

			// The same 90 kHz to 45 kHz halving as the IN time. Any odd PTS loses its last tick.
			result = (uint)(GetPresentationEndTime( clip, null, idxList, isMulti, out streamInfo ) / 2);

			return result;
		}

		/// <summary>
		/// IN・OUT設定時のPTSを計算。
		/// </summary>
		/// <param name="playItem">指定された PlayItem オブジェクト。</param>
		/// <param name="subPath">指定された SubPath オブジェクト。</param>
		/// <param name="subPlayItem">指定された SubPlayItem オブジェクト。</param>
		/// <param name="clipInfo">指定された ClipInfo オブジェクト。</param>
		/// <param name="selIdxListList">指定されたES番号リスト。</param>
		/// <returns>PTS。</returns>
		public static uint GetSubPlayItemINTime( PlayItem playItem, SubPath subPath,
													SubPlayItem subPlayItem, ClipInfo clipInfo, ArrayList selIdxListList )
		{
			uint			result = 0;

			PlayItem		 item		= playItem;
			ClipInfo		 clip		= clipInfo;
			ArrayList		 idxList	= selIdxListList;
			bool			 isMulti	= true;
			ClipStreamInfo	 streamInfo;

			// The PTS is halved into IN/OUT units before the sync offset is added, so
			// Sync_start_PTS_of_PlayItem must already be in the halved unit.
			result = (uint)(GetPresentationStartTime( item, clip, idxList, isMulti, out streamInfo ) / 2);

			// Only SyncPIDNE sub paths shift the IN time by the sync start. Other sync types keep
			// the raw presentation start.
			if ( subPath.SubPathType == SubPathType.InMux_Sync_PiP )
			{
				result += subPlayItem.Sync_start_PTS_of_PlayItem;
			}

			return result;
		}

		/// <summary>
		/// IN・OUT設定時のPTSを計算。
		/// </summary>
		/// <param name="subPlayItem">指定された SubPlayItem オブジェクト。</param>
		/// <param name="clipInfo">指定された ClipInfo オブジェクト。</param>
		/// <param name="playItemClip">同期 PlayItem の ClipInfo オブジェクト。</param>
		/// <param name="selIdxListList">指定されたES番号リスト。</param>
		/// <returns>PTS。</returns>
		public static uint GetSubPlayItemOUTTime( SubPlayItem subPlayItem, ClipInfo clipInfo, ClipInfo playItemClip, ArrayList selIdxListList )
		{
			uint			result = 0;

			ClipInfo		 clip		= clipInfo;
			ClipInfo		 buffPI		= playItemClip;
			ArrayList		 idxList	= selIdxListList;
			bool			 isMulti	= true;
			ClipStreamInfo	 streamInfo;

			result = (uint)(GetPresentationEndTime( clip, buffPI, idxList, isMulti, out streamInfo ) / 2);

			return result;
		}
		
		/// <summary>
		/// 指定された ClipInfo アセットのタイムコードを取得。
		/// </summary>
		/// <param name="clipInfo">指定された ClipInfo オブジェクト。</param>
		/// <returns>タイムコード</returns>
		public static ConvertTime GetClipTime( ClipInfo clipInfo )
		{
			ClipStreamInfo				streamInfo;
			return GetClipTime( clipInfo, out streamInfo );
		}

		/// <summary>
		/// 指定された ClipInfo アセットのタイムコードを取得。
		/// </summary>
		/// <param name="clipInfo">指定された ClipInfo オブジェクト。</param>
		/// <param name="streamInfo">アセットが存在する ClipStreamInfo</param>
		/// <returns>タイムコード</returns>
		public static ConvertTime GetClipTime( ClipInfo clipInfo, out ClipStreamInfo streamInfo )
		{
			TCFrameMode			frameMode = (TCFrameMode)(-1);
			streamInfo = null;
			ulong				pts = GetClipTimeCore( clipInfo, out streamInfo );
			if ( streamInfo != null )
			{
				frameMode = GetFrameModeFromStreamInfo( streamInfo );
			}
			ConvertTime			time = null;
			// A null ConvertTime is returned when no stream gave a frame mode.
			if ( -1 != (int)frameMode )
			{
				time = new ConvertTime( frameMode );
				time.PTSClock = pts;
			}
			return time;
		}

		/// <summary>
		/// 指定された ClipInfo アセットのタイムコードを取得。
		/// </summary>
		/// <param name="clipInfo">指定された ClipInfo オブジェクト。</param>
		/// <param name="frameMode">アセットのFrameMode。</param>
		/// <returns>Presentation Start Time</returns>
		public static ulong GetClipTime( ClipInfo clipInfo, out TCFrameMode frameMode )
		{
			ClipStreamInfo				streamInfo = null;
			frameMode = (TCFrameMode)(-1);
			ulong				pts = GetClipTimeCore( clipInfo, out streamInfo );
			if ( streamInfo != null )
			{
				frameMode = GetFrameModeFromStreamInfo( streamInfo );
			}
			return pts;
		}

		/// <summary>
		/// ClipInfo からクリップの再生終了時間を求める。（最も長いES採用）
		/// </summary>
		/// <param name="clipInfo">秒数算出に使用する ClipInfo オブジェクト</param>
		/// <param name="streamInfo">最も長い ClipStreamInfo</param>
		/// <returns>クリップの再生終了時間</returns>
		public static ulong GetClipTimeCore( ClipInfo clipInfo, out ClipStreamInfo streamInfo )
		{
			ArrayList[]					streamInfoList = null;
			ClipStreamInfo				longestStreamInfo = null;
			ulong						longestDuration = 0;
			streamInfo = null;

			switch ( clipInfo.ApplicationType )
			{
					// 必ずビデオありクリップ
				case ClipInfo.ApplicationTypes.MovieApplication :
					if ( 0 < clipInfo.VideoStreamNum )
					{
						streamInfo = clipInfo.VideoStream;
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

					// 全ストリームから最も長いものを採用
				case ClipInfo.ApplicationTypes.TimebaseSlideshow :
				case ClipInfo.ApplicationTypes.BrowsableSlideshow :
					if ( clipInfo.HasAnyStream )
					{
						streamInfoList = clipInfo.GetClipStreamInfList();
						for ( int clipType = 0; clipType <= (int)ClipStreamType.SecondaryVideo; clipType ++ )
						{
							for ( int clipNo = 0; clipNo < streamInfoList[clipType].Count; clipNo ++ )
							{
								longestStreamInfo = (ClipStreamInfo)streamInfoList[clipType][clipNo];
								// An audio stream's offset plus duration is held in its own units.
								// It is converted to the PTS clock only for comparison, and the
								// winner's raw sum is restored below.
								ulong				temp = longestStreamInfo.TimeInf.OffsetFromVideo + longestStreamInfo.TimeInf.Duration;
								if ( clipType == (int)ClipStreamType.PrimaryAudio || clipType == (int)ClipStreamType.SecondaryAudio )
								{
									TCFrameMode			mode = ConvFrameRate( ((AudioAsset)longestStreamInfo.StreamAsset).FrameRate );
									ConvertTime			time = new ConvertTime( mode );
									time.PTS = temp;
									temp = time.PTSClock;
								}
								if ( longestDuration < temp )
								{
									streamInfo = longestStreamInfo;
									longestDuration = temp;
								}
							}
						}
						if ( streamInfo != null )
						{
							// The value returned for an audio winner is the unconverted offset
							// plus duration. GetPresentationEndTime converts it again.
							if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
							{
								longestDuration = streamInfo.TimeInf.OffsetFromVideo + streamInfo.TimeInf.Duration;
							}
						}
					}
					break;

					// Primary Audio のクリップ
				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow :
					streamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio, 0 );
					if ( streamInfo != null )
					{
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

					// IG のクリップ
				case ClipInfo.ApplicationTypes.PopupMenu :
					streamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, 0 );
					if ( streamInfo != null )
					{
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

					// TextST のクリップ
				case ClipInfo.ApplicationTypes.TextSubtitle :
					streamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, 0 );
					if ( null != streamInfo )
					{
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath :
					streamInfoList = clipInfo.GetClipStreamInfList();
					// Starting at type 1 leaves primary video out of the longest search for this
					// application type.
					for ( int clipType = 1; clipType <= (int)ClipStreamType.SecondaryVideo; clipType ++ )
					{
						for ( int clipNo = 0; clipNo < streamInfoList[clipType].Count; clipNo ++ )
						{
							longestStreamInfo = (ClipStreamInfo)streamInfoList[clipType][clipNo];
							ulong				temp = longestStreamInfo.TimeInf.OffsetFromVideo + longestStreamInfo.TimeInf.Duration;
							if ( clipType == (int)ClipStreamType.PrimaryAudio || clipType == (int)ClipStreamType.SecondaryAudio )
							{
								TCFrameMode			mode = ConvFrameRate( ((AudioAsset)longestStreamInfo.StreamAsset).FrameRate );
								ConvertTime			time = new ConvertTime( mode );
								time.PTS = temp;
								temp = time.PTSClock;
							}
							if ( longestDuration < temp )
							{
								streamInfo = longestStreamInfo;
								longestDuration = temp;
							}
						}
					}
					if ( streamInfo != null )
					{
						if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
						{
							longestDuration = streamInfo.TimeInf.OffsetFromVideo + streamInfo.TimeInf.Duration;
						}
					}
					break;
					// クリップがない
				case ClipInfo.ApplicationTypes.Unknown :
					streamInfoList = clipInfo.GetClipStreamInfList();
					for ( int clipType = 0; clipType <= (int)ClipStreamType.SecondaryVideo; clipType ++ )
					{
						for ( int clipNo = 0; clipNo < streamInfoList[clipType].Count; clipNo ++ )
						{
							longestStreamInfo = (ClipStreamInfo)streamInfoList[clipType][clipNo];
							ulong				temp = longestStreamInfo.TimeInf.OffsetFromVideo + longestStreamInfo.TimeInf.Duration;
							if ( clipType == (int)ClipStreamType.PrimaryAudio || clipType == (int)ClipStreamType.SecondaryAudio )
							{
								TCFrameMode			mode = ConvFrameRate( ((AudioAsset)longestStreamInfo.StreamAsset).FrameRate );
								ConvertTime			time = new ConvertTime( mode );
								time.PTS = temp;
								temp = time.PTSClock;
							}
							if ( longestDuration < temp )
							{
								streamInfo = longestStreamInfo;
								longestDuration = temp;
							}
						}
					}
					if ( streamInfo != null )
					{
						if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
						{
							longestDuration = streamInfo.TimeInf.OffsetFromVideo + streamInfo.TimeInf.Duration;
						}
					}
					break;
			}
			return longestDuration;
		}

		/// <summary>
		/// ClipのPresentationStartTimeを取得。
		/// </summary>
		/// <param name="clipAsset">クリップ情報。</param>
		/// <param name="streamInfo">開始時間を取得したストリーム。</param>
		/// <returns>クリップのPresentationStartTime。</returns>
		public static ulong GetPresentationStartTime( ClipInfo clipAsset, out ClipStreamInfo streamInfo )
		{
			ulong						startPts = GetClipStartTimeCore( clipAsset, out streamInfo );
			return startPts;
		}

		/// <summary>
		/// ClipのPresentationEndTimeを取得。
		/// </summary>
		/// <param name="clipAsset">クリップ情報。</param>
		/// <param name="streamInfo">PTSが最も長いストリーム</param>
		/// <returns>クリップのPresentationEndTime。</returns>
		public static ulong GetPresentationEndTime( ClipInfo clipAsset, out ClipStreamInfo streamInfo )
		{
			// The start call's out value is overwritten by the duration call, so the returned
			// stream is the longest one.
			ulong						startPts = GetClipStartTimeCore( clipAsset, out streamInfo );
			ulong						duration = GetClipTimeCore( clipAsset, out streamInfo );
			if ( streamInfo != null )
			{
				if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
				{
					ConvertTime			time = new ConvertTime( ConvFrameRate( ((AudioAsset)streamInfo.StreamAsset).FrameRate ) );
					time.PTS = duration;
					duration = time.PTSClock;
				}
			}
			// For VC-1 and AVC clips without primary video, the end falls back to the start time.
			if ( clipAsset.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow
				|| clipAsset.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow )
			{
				if ( 0 == clipAsset.VideoStreamNum )
				{
					duration = 0;
				}
			}
			ulong						presentationEndPts = startPts + duration;
			return presentationEndPts;
		}
		
		/// <summary>
		/// ClipInfo から クリップの開始タイムコードを求める。
		/// </summary>
		/// <param name="streamInfo">開始タイムコード算出に使用する ClipStreamInfo オブジェクト</param>
		/// <returns>開始タイムコード</returns>
		public static ulong GetClipStartTimeCore( ClipInfo clipInfo, out ClipStreamInfo streamInfo )
		{
			ulong						startTime = 0;
			streamInfo = null;

			switch ( clipInfo.ApplicationType )
			{
					// メインビデオファイルがあるはず
				case ClipInfo.ApplicationTypes.MovieApplication :
				case ClipInfo.ApplicationTypes.TimebaseSlideshow :
				case ClipInfo.ApplicationTypes.BrowsableSlideshow :
				{
					if ( 0 < clipInfo.VideoStreamNum )
					{
						streamInfo = clipInfo.VideoStream;
						startTime = streamInfo.TimeInf.StartTime + streamInfo.TimeInf.Offset;
					}
					break;
				}

				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow :
					break;

				case ClipInfo.ApplicationTypes.PopupMenu :
					break;

				case ClipInfo.ApplicationTypes.TextSubtitle :
					break;

				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath :
					break;

					// クリップがない
				case ClipInfo.ApplicationTypes.Unknown :
					break;
			}

			return startTime;
		}

		/// <summary>
		/// プレイアイテムの開始時間を取得。
		/// </summary>
		/// <param name="playItem">プレイアイテム。</param>
		/// <param name="clipInfo">開始時間を取得したいクリップ。</param>
		/// <param name="selIdxListList">選んでいるES。</param>
		/// <param name="isSubPathClip">サブパスクリップか。</param>
		/// <returns>プレイアイテムの開始時間。</returns>
		public static ulong GetPresentationStartTime( PlayItem playItem, ClipInfo clipInfo, ArrayList selIdxListList, bool isSubPathClip, out ClipStreamInfo streamInfo )
		{
			ulong					startTime = 0;
			streamInfo = null;
			// Count can never be negative, so only a null list returns early here. An empty list
			// reaches the index [0] read below.
			if ( null == selIdxListList || 0 > selIdxListList.Count )
			{
				return 0;
			}
			switch ( clipInfo.ApplicationType )
			{
					// メインビデオファイルがあるはず
				case ClipInfo.ApplicationTypes.MovieApplication :
				case ClipInfo.ApplicationTypes.TimebaseSlideshow :
				case ClipInfo.ApplicationTypes.BrowsableSlideshow :
				{
					if ( !isSubPathClip )
					{
						if ( 0 < clipInfo.VideoStreamNum && 0 < ( (ArrayList)selIdxListList[0] ).Count )
						{
							streamInfo = clipInfo.VideoStream;
							startTime = streamInfo.TimeInf.StartTime + streamInfo.TimeInf.Offset;
						}
					}
					else
					{
						if ( null != playItem )
						{
							// For a sub path clip the start comes from the sync PlayItem's IN
							// time, doubled back onto the 90 kHz clock. It does not come from the
							// clip's own video.
							startTime = playItem.IN_time * 2;
						}
					}
					break;
				}

				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow :
					break;

				case ClipInfo.ApplicationTypes.PopupMenu :
					break;

				case ClipInfo.ApplicationTypes.TextSubtitle :
					break;

				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath :
					break;

					// クリップがない
				case ClipInfo.ApplicationTypes.Unknown :
					break;
			}
			return startTime;
		}

		/// <summary>
		/// クリップ全体の再生終了時間を取得。
		/// </summary>
		/// <param name="clipAsset">クリップ。</param>
		/// <param name="playItemClip">同期プレイアイテムのクリップ。</param>
		/// <param name="selIdxListList">選んでいるES。</param>
		/// <param name="isSubPathClip">サブパスクリップか。</param>
		/// <param name="streamInfo">PTSが最も長いストリーム。</param>
		/// <returns>クリップ全体の再生終了時間。</returns>
		public static ulong GetPresentationEndTime( ClipInfo clipAsset, ClipInfo playItemClip, ArrayList selIdxListList, bool isSubPathClip, out ClipStreamInfo streamInfo )
		{
			// Both calls write to the same out parameter. The caller sees the stream with the
			// longest duration, not the start stream.
			ulong						startPts = GetClipStartTimeCoreBySelectES( clipAsset, selIdxListList, isSubPathClip, out streamInfo );
			ulong						duration = GetClipTimeCoreBySelectES( clipAsset, selIdxListList, isSubPathClip, out streamInfo );
			if ( streamInfo != null )
			{
				// Audio-led durations are converted with the video frame rate: the clip's own
				// video for main path clips, or the sync PlayItem clip's video for sub path clips.
				// Without a video the value is kept as it is.
				if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
				{
					VideoAsset	video = null;
					if ( !isSubPathClip )
					{
						if ( 0 < clipAsset.VideoStreamNum )
						{
							video = (VideoAsset)clipAsset.VideoStream.StreamAsset;
						}
					}
					else
					{
						if ( 0 < playItemClip.VideoStreamNum )
						{
							video = (VideoAsset)playItemClip.VideoStream.StreamAsset;
						}
					}
					if ( video != null )
					{
						ConvertTime			time = new ConvertTime( VideoAsset.ConvertToTCFrameMode( video.FrameRateCode ) );
						time.PTS = duration;
						duration = time.PTSClock;
					}
				}
			}
			if ( clipAsset.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow
				|| clipAsset.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow )
			{
				if ( !isSubPathClip )
				{
					// VC-1 and AVC clips whose video is missing or not selected get no duration,
					// so the end equals the start.
					if ( 0 == clipAsset.VideoStreamNum || 0 == ( (ArrayList)selIdxListList[0] ).Count )
					{
						duration = 0;
					}
				}
				else
				{
					if ( 0 == clipAsset.VideoStreamNum )
					{
						duration = 0;
					}
				}
			}
			ulong						presentationEndPts = startPts + duration;
			return presentationEndPts;
		}
		#endregion

		#region 内部メソッド

		/// <summary>
		/// ClipInfo から クリップの開始タイムコードを求める。
		/// </summary>
		/// <param name="streamInfo">開始タイムコード算出に使用する ClipStreamInfo オブジェクト</param>
		/// <param name="selIdxListList">リストごとの使用するストリームのインデックス</param>
		/// <param name="isSubPathClip">SubPlayItemのクリップか</param>
		/// <returns>開始タイムコード</returns>
		public static ulong GetClipStartTimeCoreBySelectES( ClipInfo clipInfo, ArrayList selIdxListList, bool isSubPathClip, out ClipStreamInfo streamInfo )
		{
			ulong						startTime = 0;
			streamInfo = null;
			if ( null == selIdxListList || 0 > selIdxListList.Count )
			{
				return 0;
			}

			switch ( clipInfo.ApplicationType )
			{
					// メインビデオファイルがあるはず
				case ClipInfo.ApplicationTypes.MovieApplication :
				case ClipInfo.ApplicationTypes.TimebaseSlideshow :
				case ClipInfo.ApplicationTypes.BrowsableSlideshow :
					{
						if ( !isSubPathClip )
						{
							if ( 0 < clipInfo.VideoStreamNum && 0 < ( (ArrayList)selIdxListList[0] ).Count )
							{
								streamInfo = clipInfo.VideoStream;
								startTime = streamInfo.TimeInf.StartTime + streamInfo.TimeInf.Offset;
							}
						}
						else
						{
							if ( 0 < clipInfo.VideoStreamNum )
							{
								streamInfo = clipInfo.VideoStream;
								startTime = streamInfo.TimeInf.StartTime + streamInfo.TimeInf.Offset;
							}
						}
						break;
					}

				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow :
					break;

				case ClipInfo.ApplicationTypes.PopupMenu :
					break;

				case ClipInfo.ApplicationTypes.TextSubtitle :
					break;

				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath :
					break;

					// クリップがない
				case ClipInfo.ApplicationTypes.Unknown :
					break;
			}

			return startTime;
		}

		/// <summary>
		/// ClipInfo から クリップの 終了タイムコードを求める。（最も長いES採用）
		/// </summary>
		/// <param name="clipInfo">終了タイムコード算出に使用する ClipInfo オブジェクト</param>
		/// <param name="selIdxListList">リストごとの使用するストリームのインデックス</param>
		/// <param name="isSubPathClip">SubPlayItemのクリップか</param>
		/// <returns>クリップの 終了タイムコード</returns>
		public static ConvertTime GetClipTimeBySelectES( ClipInfo clipInfo, ArrayList selIdxListList, bool isSubPathClip )
		{
			ClipStreamInfo	streamInfo;
			return GetClipTimeBySelectES( clipInfo, selIdxListList, isSubPathClip, out streamInfo );
		}

		/// <summary>
		/// ClipInfo から クリップの 終了タイムコードを求める。（最も長いES採用）
		/// </summary>
		/// <param name="clipInfo">終了タイムコード算出に使用する ClipInfo オブジェクト</param>
		/// <param name="selIdxListList">リストごとの使用するストリームのインデックス</param>
		/// <param name="isSubPathClip">SubPlayItemのクリップか</param>
		/// <param name="streamInfo">最も長い ClipStreamInfo</param>
		/// <returns>クリップの 終了タイムコード</returns>
		public static ConvertTime GetClipTimeBySelectES( ClipInfo clipInfo, ArrayList selIdxListList, bool isSubPathClip, out ClipStreamInfo streamInfo )
		{
			TCFrameMode			frameMode = (TCFrameMode)(-1);
			streamInfo = null;
			ulong				pts = GetClipTimeCoreBySelectES( clipInfo, selIdxListList, isSubPathClip, out streamInfo );
			if ( streamInfo != null )
			{
				frameMode = GetFrameModeFromStreamInfo( streamInfo );
			}
			ConvertTime			time = null;
			if ( -1 != (int)frameMode )
			{
				time = new ConvertTime( frameMode );
				time.PTSClock = pts;
			}
			return time;
		}

		/// <summary>
		/// ClipInfo から クリップの 終了タイムコードを求める。（最も長いES採用）
		/// </summary>
		/// <param name="clipInfo">終了タイムコード算出に使用する ClipInfo オブジェクト</param>
		/// <param name="selIdxListList">リストごとの使用するストリームのインデックス</param>
		/// <param name="isSubPathClip">SubPlayItemのクリップか</param>
		/// <param name="frameMode">クリップの 終了タイムコードのFrameMode。</param>
		/// <returns>クリップの終了タイムコード</returns>
		public static ulong GetClipTimeBySelectES( ClipInfo clipInfo, ArrayList selIdxListList, bool isSubPathClip, out TCFrameMode frameMode )
		{
			ClipStreamInfo				streamInfo = null;
			frameMode = (TCFrameMode)(-1);
			ulong				pts = GetClipTimeCoreBySelectES( clipInfo, selIdxListList, isSubPathClip, out streamInfo );
			if ( streamInfo != null )
			{
				frameMode = GetFrameModeFromStreamInfo( streamInfo );
			}
			return pts;
		}

		/// <summary>
		/// ClipInfo から クリップの終了タイムコードを求める。（最も長いES採用）
		/// </summary>
		/// <param name="clipInfo">終了タイムコード算出に使用する ClipInfo オブジェクト</param>
		/// <param name="selIdxListList">リストごとの使用するストリームのインデックス</param>
		/// <param name="isSubPathClip">SubPlayItemのクリップか</param>
		/// <param name="streamInfo">最も長い ClipStreamInfo</param>
		/// <returns>クリップを再生終了時間</returns>
		public static ulong GetClipTimeCoreBySelectES( ClipInfo clipInfo, ArrayList selIdxListList, bool isSubPathClip, out ClipStreamInfo streamInfo )
		{
			ArrayList[]					streamInfoList = null;
			ClipStreamInfo				longestStreamInfo = null;
			ulong						longestDuration = 0;
			streamInfo = null;
			if ( null == selIdxListList || 0 > selIdxListList.Count )
			{
				return 0;
			}

			switch ( clipInfo.ApplicationType )
			{
					// 必ずビデオありクリップ
				case ClipInfo.ApplicationTypes.MovieApplication :
				{
					if ( !isSubPathClip )
					{
						// For main path clips the video counts only when the first list (primary
						// video) has a selection. Sub path clips always use their video.
						if ( 0 < clipInfo.VideoStreamNum && 0 < ( (ArrayList)selIdxListList[0] ).Count )
						{
							streamInfo = clipInfo.VideoStream;
							longestDuration = streamInfo.TimeInf.Duration;
						}
					}
					else
					{
						if ( 0 < clipInfo.VideoStreamNum )
						{
							streamInfo = clipInfo.VideoStream;
							longestDuration = streamInfo.TimeInf.Duration;
						}
					}
					break;
				}

					// 選ばれたストリームから最も長いものを採用
				case ClipInfo.ApplicationTypes.TimebaseSlideshow :
				case ClipInfo.ApplicationTypes.BrowsableSlideshow :
					if ( clipInfo.HasAnyStream )
					{
						streamInfoList = clipInfo.GetClipStreamInfList();
						for ( int clipType = 0; clipType <= (int)ClipStreamType.SecondaryVideo; clipType ++ )
						{
							// selIdxListList must hold one list per stream type up to secondary
							// video, in ClipStreamType order, as the GetUsedStreamList methods
							// build it.
							ArrayList		idxList = (ArrayList)selIdxListList[clipType];

							for ( int listIdx = 0; listIdx < idxList.Count; listIdx ++ )
							{
								int			clipIdx = (int)idxList[listIdx];
								// Selected indices that are not in this clip are skipped rather
								// than treated as errors.
								if ( clipIdx >= streamInfoList[clipType].Count )
								{
									continue;
								}
								longestStreamInfo = (ClipStreamInfo)streamInfoList[clipType][clipIdx];
								ulong				temp = longestStreamInfo.TimeInf.OffsetFromVideo + longestStreamInfo.TimeInf.Duration;
								if ( clipType == (int)ClipStreamType.PrimaryAudio || clipType == (int)ClipStreamType.SecondaryAudio )
								{
									TCFrameMode			mode = ConvFrameRate( ((AudioAsset)longestStreamInfo.StreamAsset).FrameRate );
									ConvertTime			time = new ConvertTime( mode );
									time.PTS = temp;
									temp = time.PTSClock;
								}
								if ( longestDuration < temp )
								{
									streamInfo = longestStreamInfo;
									longestDuration = temp;
								}
							}
						}
						if ( streamInfo != null )
						{
							if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
							{
								longestDuration = streamInfo.TimeInf.OffsetFromVideo + streamInfo.TimeInf.Duration;
							}
						}
					}
					break;

					// Primary Audio のクリップ
				case ClipInfo.ApplicationTypes.MusicForBrowsableSlideShow :
					streamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.PrimaryAudio, 0 );
					if ( streamInfo != null )
					{
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

					// IG のクリップ
				case ClipInfo.ApplicationTypes.PopupMenu :
					streamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.IG, 0 );
					if ( streamInfo != null )
					{
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

					// TextST のクリップ
				case ClipInfo.ApplicationTypes.TextSubtitle :
					streamInfo = clipInfo.GetClipStreamInfo( ClipStreamType.TextST, 0 );
					if ( null != streamInfo )
					{
						longestDuration = streamInfo.TimeInf.Duration;
					}
					break;

				case ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath :
					if ( clipInfo.HasAnyStream )
					{
						streamInfoList = clipInfo.GetClipStreamInfList();
						for ( int clipType = 1; clipType <= (int)ClipStreamType.SecondaryVideo; clipType ++ )
						{
							ArrayList		idxList = (ArrayList)selIdxListList[clipType];
							for ( int listIdx = 0; listIdx < idxList.Count; listIdx ++ )
							{
								int			clipIdx = (int)idxList[listIdx];
								if ( clipIdx >= streamInfoList[clipType].Count )
								{
									continue;
								}
								longestStreamInfo = (ClipStreamInfo)streamInfoList[clipType][clipIdx];
								ulong				temp = longestStreamInfo.TimeInf.OffsetFromVideo + longestStreamInfo.TimeInf.Duration;
								if ( clipType == (int)ClipStreamType.PrimaryAudio || clipType == (int)ClipStreamType.SecondaryAudio )
								{
									TCFrameMode			mode = ConvFrameRate( ((AudioAsset)longestStreamInfo.StreamAsset).FrameRate );
									ConvertTime			time = new ConvertTime( mode );
									time.PTS = temp;
									temp = time.PTSClock;
								}
								if ( longestDuration < temp )
								{
									streamInfo = longestStreamInfo;
									longestDuration = temp;
								}
							}
						}
						if ( streamInfo != null )
						{
							if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
							{
								longestDuration = streamInfo.TimeInf.OffsetFromVideo + streamInfo.TimeInf.Duration;
							}
						}
					}
					break;
					// クリップがない
				case ClipInfo.ApplicationTypes.Unknown :
					streamInfoList = clipInfo.GetClipStreamInfList();
					for ( int clipType = 0; clipType <= (int)ClipStreamType.SecondaryVideo; clipType ++ )
					{
						ArrayList		idxList = (ArrayList)selIdxListList[clipType];
						for ( int listIdx = 0; listIdx < idxList.Count; listIdx ++ )
						{
							int			clipIdx = (int)idxList[listIdx];
							if ( clipIdx >= streamInfoList[clipType].Count )
							{
								continue;
							}
							longestStreamInfo = (ClipStreamInfo)streamInfoList[clipType][clipIdx];
							ulong				temp = longestStreamInfo.TimeInf.OffsetFromVideo + longestStreamInfo.TimeInf.Duration;
							if ( clipType == (int)ClipStreamType.PrimaryAudio || clipType == (int)ClipStreamType.SecondaryAudio )
							{
								TCFrameMode			mode = ConvFrameRate( ((AudioAsset)longestStreamInfo.StreamAsset).FrameRate );
								ConvertTime			time = new ConvertTime( mode );
								time.PTS = temp;
								temp = time.PTSClock;
							}
							if ( longestDuration < temp )
							{
								streamInfo = longestStreamInfo;
								longestDuration = temp;
							}
						}
					}
					if ( streamInfo != null )
					{
						if ( streamInfo.ClipStreamType == ClipStreamType.PrimaryAudio || streamInfo.ClipStreamType == ClipStreamType.SecondaryAudio )
						{
							longestDuration = streamInfo.TimeInf.OffsetFromVideo + streamInfo.TimeInf.Duration;
						}
					}
					break;
			}
			return longestDuration;
		}

		/// <summary>
		/// VideoAssetのFrameRateからTC.FrameModeの取得
		/// </summary>
		/// <param name="videoRate">ビデオレート</param>
		/// <returns>TCFrameMode</returns>
		public static TCFrameMode ConvFrameRate( VideoFrameRate videoRate )
		{
			return ObjectCommonLib.ConvFrameRate( videoRate );
		}

		/// <summary>
		/// フレームレートから TC.FrameMode の取得処理。
		/// </summary>
		/// <param name="videoRate">フレームレート。</param>
		/// <returns>TC.FrameMode。</returns>
		public static TCFrameMode VideoFrameRateToTCFrameMode( VideoFrameRate videoRate )
		{
			return ObjectCommonLib.VideoFrameRateToTCFrameMode( videoRate );
		}

		/// <summary>
		/// ClipStreamInfo のストリームからフレームレートを取得
		/// </summary>
		/// <param name="streamInfo">ClipStreamInfo</param>
		/// <returns>TCFrameMode</returns>
		public static TCFrameMode GetFrameModeFromStreamInfo( ClipStreamInfo streamInfo )
		{
			// Stream types not listed here give (TCFrameMode)(-1).
			TCFrameMode			mode = (TCFrameMode)(-1);
			switch ( streamInfo.ClipStreamType )
			{
					// Video
				case ClipStreamType.Video :
					// フォールスルー
				case ClipStreamType.SecondaryVideo :
					mode = VideoFrameRateToTCFrameMode( ((VideoAsset)streamInfo.StreamAsset).FrameRateCode );
					break;
					// オーディオ
				case ClipStreamType.PrimaryAudio :
					//フォールスルー
				case ClipStreamType.SecondaryAudio :
					mode = VideoFrameRateToTCFrameMode( ((AudioAsset)streamInfo.StreamAsset).FrameRate );
					break;
					// PGストリーム
				case ClipStreamType.PG :
					mode = VideoFrameRateToTCFrameMode( ((PGAsset)streamInfo.StreamAsset).FrameRate );
					break;
					// IGストリーム
				case ClipStreamType.IG :
					mode = VideoFrameRateToTCFrameMode( ((IGAsset)streamInfo.StreamAsset).FrameRate );
					break;
					// Subtitle
				case ClipStreamType.TextST :
					mode = VideoFrameRateToTCFrameMode( ((TextSTAsset)streamInfo.StreamAsset).FrameRate );
					break;
			}
			return mode;
		}

		/// <summary>
		/// プレイリスト情報からフレームレートを取得。
		/// </summary>
		/// <param name="playList">プレイリスト情報。</param>
		/// <param name="pmng">プロジェクト管理クラス。</param>
		/// <returns>プレイリストフレームレート。</returns>
		public static TCFrameMode GetFrameModeFromPlayList( PlayList playList, ProjectMng pmng )
		{
			TCFrameMode				mode = (TCFrameMode)(-1);
			for ( int playItemIdx = 0; playItemIdx < playList.Number_of_PlayItems; playItemIdx ++ )
			{
					// PlayItem取得
				PlayItem			playItem = playList.GetPlayItemByIdx( playItemIdx );
				if ( playItem != null )
				{
						// クリップ取得
					ClipInfo		clip = (ClipInfo)pmng.GetClipInfo( playItem.ClipInfoID );
					if ( clip != null && clip.HasVideoStream )
					{
							// クリップ取得成功
						mode = ConvFrameRate( ((VideoAsset)clip.VideoStream.StreamAsset).FrameRateCode );
						break;
					}
				}
			}
			return mode;
		}


		/// <summary>
		/// ClipInfoオブジェクトをセット。
		/// </summary>
		/// <param name="clipInfo">ClipInfoオブジェクト</param>
		public void SetClipInfo( ClipInfo clipInfo )
		{
			m_clipInfoObject = clipInfo;
			if ( null != m_virtualESAsset )
			{
				m_virtualESAsset.Clear();
			}
			else
			{
				m_virtualESAsset = new ArrayList();
			}
		}

		/// <summary>
		/// クリップが仮想アセットを参照しているかのチェック。
		/// </summary>
		/// <returns>true 参照している</returns>
		public bool IsClipUseVirtualAsset()
		{
			bool		result = false;

			ArrayList		streamAssetList = GetClipAssetAll();

			// The virtual list is rebuilt on every call, so it reflects only the latest check.
			m_virtualESAsset.Clear();
			
			for ( int idx = 0; idx < streamAssetList.Count; ++idx )
			{
				AbstractAsset		asset = (AbstractAsset)streamAssetList[idx];

					// assetが仮想assetならば
				if ( asset.IsVirtual )
				{
					result = true;
					m_virtualESAsset.Add( asset );
				}

				// IG sounds and TextST fonts are checked as well, so a virtual one also marks the
				// clip.
				if ( CodingType.InteractiveGraphics == asset.CodingType )
				{
						// 音ESのチェック
					SortedList		soundList = GetSoundAssetsUsedByIGAsset( (IGAsset)asset );
					if ( null != soundList )
					{
						for ( int sIdx = 0; sIdx < soundList.Count; ++sIdx )
						{
							SoundAsset		sound = (SoundAsset)soundList.GetByIndex( sIdx );

								// soundが仮想アセットならば
							if ( sound.IsVirtual )
							{
								result = true;
								m_virtualESAsset.Add( sound );
							}
						}
					}
				}
				else if ( CodingType.TextSubtitle == asset.CodingType )
				{
						// フォントのチェック
					TextSTFontList		fontList = new TextSTFontList( m_projectMng );
					fontList.MakeFontList( (TextSTAsset)asset );
					SortedList		fontInf = fontList.FontAssetArray;
					for ( int fIdx = 0; fIdx < fontInf.Count; ++fIdx )
					{
						FontAsset		font = (FontAsset)fontInf.GetByIndex( fIdx );
	
							// fontが仮想アセットならば
						if ( font.IsVirtual )
						{
							result = true;
							m_virtualESAsset.Add( font );
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// IGアセットを使用している音アセットを取得する。
		/// </summary>
		/// <param name="igAsset">IGアセット</param>
		/// <returns>指定InteractiveGraphicsStreamアセットから参照している音アセットを取得したSortedList([Sound.ID, SoundRef])</returns>
		private SortedList GetSoundAssetsUsedByIGAsset( IGAsset igAsset )
		{
			SortedList		list = new SortedList();

			if ( null == igAsset ) return list;

			foreach( IGEpoch igEpoch in igAsset.Epochs )
			{
				foreach( IGDisplaySet displaySet in igEpoch.DisplaySets )
				{
					foreach( IGPage page in displaySet.Pages )
					{
						foreach( ButtonOverlapGroup group in page.ButtonOverlapGroup )
						{
							foreach( Button button in group.Buttons )
							{
								// Sounds are keyed by sound ID, so a sound used by several buttons
								// or states appears once.
								if ( null != button.SelectedStateInfoDB.SoundRef
									&& !list.Contains(button.SelectedStateInfoDB.SoundRef.SoundID) )
								{
									list.Add( button.SelectedStateInfoDB.SoundRef.SoundID, button.SelectedStateInfoDB.SoundRef );
								}
								if ( null != button.ActivatedStateInfoDB.SoundRef
									&& !list.Contains( button.ActivatedStateInfoDB.SoundRef.SoundID) )
								{
									list.Add( button.ActivatedStateInfoDB.SoundRef.SoundID, button.ActivatedStateInfoDB.SoundRef );
								}
							}
						}
					}
				}
			}

			return list;
		}

		/// <summary>
		/// クリップ情報が使用している全てのアセットのUpdateFlagをセットする。
		/// </summary>
		/// <param name="bValue">true:ON false:OFF</param>
		public bool SetUpdateFlagOfAllAssociatedStream( bool bValue )
		{
			if ( null == m_clipInfoObject )
			{
					// クリップ情報を取得できない。
				return false;
			}

				// 参照関係のあるストリームアセットリスト作成
			ArrayList	streamObjList = GetClipAssetAll();

				// 参照関係のあるストリームアセットのUpdateFlagを設定する。
			for( int i = 0; i < streamObjList.Count; i++ )
			{
				IAssetObject	asset = streamObjList[i] as IAssetObject;
				switch( asset.ObjectType )
				{
					case ObjectType.Video:
					case ObjectType.Audio:
					case ObjectType.IG:
					case ObjectType.PG:
					case ObjectType.TextST:
						{
							// Only stream asset types get the flag. The clip and its TS flag are
							// set afterwards.
							m_projectMng.SetUpdateFlag( asset.ID, asset.ObjectType, bValue );
						}
						break;
				}
			}

				// クリップ情報のUpdateFlagを設定する。
			m_projectMng.SetUpdateFlag( m_clipInfoObject.ID, ObjectType.ClipInfo, bValue );

			m_projectMng.SetTSUpdateFlag( m_clipInfoObject.ID, bValue );

			return true;
		}

		/// <summary>
		/// 作成した仮想アセットアセットリストを返す。
		/// </summary>
		/// <returns>仮想アセットアセットリスト</returns>
		public ArrayList GetVirtualAssetList()
		{
			return m_virtualESAsset;
		}

		/// <summary>
		/// 入力されたClip情報をチェックする。
		/// </summary>
		public ClipLibStatusCode CheckComplianceBetweenPlayItems()
		{
			if ( null == m_clipInfoObject )
			{
					// Clip情報取得エラー
				return ClipLibStatusCode.Error;
			}

				//PlayListチェック
			if ( !m_clipInfoObject.IsUsed )
			{
					//PlayListから使用されていない
				return ClipLibStatusCode.ClipIsNotUsed;
			}

			return ClipLibStatusCode.Success;
		}

		/// <summary>
		/// クリップが更新されているかのチェック。
		/// </summary>
		/// <returns>true 更新あり</returns>
		public bool IsClipUpdated()
		{
			ArrayList		esAssetList = GetClipAssetAll();
			if ( null == esAssetList || null == m_clipInfoObject )
			{
				return false;
			}

			// The clip's own flags are checked before the stream assets.
			if ( m_clipInfoObject.UpdateFlag )
			{
				return true;
			}

			if ( m_clipInfoObject.TSUpdateFlag )
			{
				return true;
			}

			for ( int esAssetIdx = 0; esAssetIdx < esAssetList.Count; esAssetIdx ++ )
			{
				if ( esAssetList[esAssetIdx] is IAssetObject )
				{
					switch ( ( (IAssetObject)esAssetList[esAssetIdx] ).ObjectType )
					{
						case ObjectType.Video :
							if ( ( (VideoAsset)esAssetList[esAssetIdx] ).UpdateFlag )
							{
								return true;
							}
							break;
						case ObjectType.Audio :
							if ( ( (AudioAsset)esAssetList[esAssetIdx] ).UpdateFlag )
							{
								return true;
							}
							break;
						case ObjectType.IG :
						case ObjectType.PG :
							if ( ( (GraphBaseAsset)esAssetList[esAssetIdx] ).UpdateFlag )
							{
								return true;
							}
							break;
						case ObjectType.TextST :
							if ( ( (TextSTAsset)esAssetList[esAssetIdx] ).UpdateFlag )
							{
								return true;
							}
							break;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// フォント情報が更新されているかのチェック。
		/// </summary>
		/// <returns>true 更新あり</returns>
		public bool IsFontUpdated()
		{
			bool			result = false;
			ArrayList		esAssetList = GetClipAssetAll();
			if ( null == esAssetList )
			{
				return false;
			}

			for ( int esAssetIdx = 0; esAssetIdx < esAssetList.Count; esAssetIdx ++ )
			{
				AbstractAsset		asset = (AbstractAsset)esAssetList[esAssetIdx];
				if ( asset.CodingType == CodingType.TextSubtitle )
				{
					TextSTFontList		fontList = new TextSTFontList( m_projectMng );
					fontList.MakeFontList( (TextSTAsset)asset );
					SortedList		fontInf = fontList.FontAssetArray;
					for ( int fIdx = 0; fIdx < fontInf.Count; ++fIdx )
					{
						FontAsset		font = (FontAsset)fontInf.GetByIndex( fIdx );

						if ( font.UpdateFlag )
						{
							result = true;
							break;
						}
					}

					if ( result )
					{
						break;
					}
				}
			}

			esAssetList = null;

			return result;
		}

		/// <summary>
		/// 音情報が更新されているかのチェック。
		/// </summary>
		/// <returns>true 更新あり</returns>
		public bool IsSoundUpdated()
		{
			bool			result = false;
			ArrayList		esAssetList = GetClipAssetAll();
			if ( null == esAssetList )
			{
				return false;
			}

			for ( int esAssetIdx = 0; esAssetIdx < esAssetList.Count; esAssetIdx ++ )
			{
				AbstractAsset		asset = (AbstractAsset)esAssetList[esAssetIdx];
				if ( asset.CodingType == CodingType.InteractiveGraphics )
				{
					SortedList	soundList = GetSoundAssetsUsedByIGAsset( (IGAsset)asset );
					for ( int sIdx = 0; sIdx < soundList.Count; ++sIdx )
					{
						SoundAsset		sound = (SoundAsset)soundList.GetByIndex( sIdx );

						if ( sound.UpdateFlag )
						{
							result = true;
							break;
						}
					}

					if ( result )
					{
						break;
					}
				}
			}

			esAssetList = null;

			return result;
		}

		/// <summary>
		/// PTSBreak時間指定でサムネイルを取得。
		/// </summary>
		/// <param name="timecode">時間</param>
		/// <returns>Bitmap</returns>
		public System.Drawing.Bitmap GetThumbnailByPTSBreak( ulong timecode )
		{
			VideoAsset videoAsset = GetVideoAsset();
			// A clip without primary video, or one of a non-video application type, throws here.
			if ( videoAsset == null ) throw new Exception();

			return videoAsset.GetThumbnail( 
															timecode, false );
		}

		/// <summary>
		/// Video Stream情報からFrameRateを取得。
		/// </summary>
		/// <returns>FrameRate</returns>
		public TCFrameMode GetVideoStreamFrameRate()
		{
			VideoAsset	videoAsset = GetVideoAsset();
			if ( videoAsset == null ) throw new Exception();
			
			return VideoFrameRateToTCFrameMode( videoAsset.FrameRateCode );
		}
		
		/// <summary>
		/// PresentationStartPTSを取得（何時から）。
		/// </summary>
		/// <returns>PresentationStartPTS</returns>
		public UInt64 GetPresentationStartPTS()
		{
			ClipStreamInfo streamInfo = m_clipInfoObject.GetClipStreamInfo(
														ClipStreamType.Video, 0 );
			if ( streamInfo == null ) throw new Exception();

			return streamInfo.TimeInf.StartTime + streamInfo.TimeInf.Offset;
		}

		/// <summary>
		/// PresentationEndPTSを取得（何時まで）。
		/// </summary>
		/// <returns>PresentationEndPTS</returns>
		public UInt64 GetPresentationEndPTS()
		{
			ClipStreamInfo streamInfo = m_clipInfoObject.GetClipStreamInfo(
														ClipStreamType.Video, 0 );
			if ( streamInfo == null ) throw new Exception();

			return streamInfo.TimeInf.StartTime + streamInfo.TimeInf.Offset 
											+ streamInfo.TimeInf.Duration;
		}
		#endregion

		#region 内部メソッド
		/// <summary>
		/// 指定クリップのビデオストリームを取得。
		/// </summary>
		/// <returns>VideoAsset（アセットが存在しない場合はnull）</returns>
		private VideoAsset GetVideoAsset()
		{
			VideoAsset VideoAsset = null;
			if ( m_clipInfoObject != null )
			{
				ClipInfo.ApplicationTypes applicationType = m_clipInfoObject.ApplicationType;
				
				if ( ClipInfo.ApplicationTypes.BrowsableSlideshow == applicationType 
					|| ClipInfo.ApplicationTypes.TimebaseSlideshow == applicationType
					|| ClipInfo.ApplicationTypes.MovieApplication == applicationType )
				{
					ClipStreamInfo clipStreamInfo = m_clipInfoObject.GetClipStreamInfo( 
						ClipStreamType.Video, 0 );
					
					if ( clipStreamInfo != null )
					{
						VideoAsset = (VideoAsset)clipStreamInfo.StreamAsset;
					}
				}
			}

			return VideoAsset;
		}
		#endregion

		/// <summary>
		/// クリップ情報が使用しているストリームアセットのリストを作成する。
		/// </summary>
		/// <returns>このクリップ情報が使用しているストリームアセットのリスト。</returns>
		public ArrayList GetClipAssetAll()
		{
			ArrayList		assetList = new ArrayList();

			if ( null == m_clipInfoObject )
			{
					// ClipInfoオブジェクト未確保
				return assetList;
			}

				// 参照関係のあるストリームアセットリスト作成
			ArrayList[]	streamInfoList = m_clipInfoObject.GetClipStreamInfList();

				// アセットオブジェクト取得
			for( int streamInfoType = 0; streamInfoType <= (int)ClipStreamType.SecondaryVideo; streamInfoType ++ )
			{
				for( int streamInfoCount = 0; streamInfoCount < streamInfoList[streamInfoType].Count; streamInfoCount ++ )
				{
					ClipStreamInfo		info = (ClipStreamInfo)streamInfoList[streamInfoType][streamInfoCount];
					assetList.Add( info.StreamAsset );
				}
			}

			return assetList;
		}

		/// <summary>
		/// STN のストリームと StreamEntry の種別から、登録可能かどうかを判定する
		/// </summary>
		/// <param name="streamType">ClipInfoに登録されている StreamType</param>
		/// <param name="entryType">StreamEntry に登録されている ObjectType</param>
		/// <param name="subPathType">StreamEntry が SubPlayItem の場合の、SubPathType</param>
		/// <returns>登録可能な場合 true </returns>
		public static bool IsValidStreamTypeAsRegistrationToSTNTable( ClipStreamType streamType, ObjectType entryType, SubPathType subPathType )
		{
			bool		isValid = false;

			switch ( streamType )
			{
					// Primary Video
				case ClipStreamType.Video :
					// Primary video can be registered only from a PlayItem.
					if ( ObjectType.PlayItem == entryType ) isValid = true;
					break;

					// Primary Audio
				case ClipStreamType.PrimaryAudio :
					if ( ObjectType.PlayItem == entryType )
					{
						isValid = true;
					}
					else if ( ObjectType.SubPlayItem == entryType )
					{
						switch ( subPathType )
						{
							case SubPathType.PrimaryAudioForBrowsableSlideShow :
							case SubPathType.OutOfMux_Sync_PiP_MoreES :
							case SubPathType.OutOfMux_ASync_PiP :
							case SubPathType.InMux_Sync_PiP :
								isValid = true;
								break;
						}
					}
					break;

					// PG
				case ClipStreamType.PG :
					if ( ObjectType.PlayItem == entryType )
					{
						isValid = true;
					}
					else if ( ObjectType.SubPlayItem == entryType )
					{
						if ( subPathType == SubPathType.OutOfMux_Sync_PiP_MoreES
							|| subPathType == SubPathType.OutOfMux_ASync_PiP
							|| subPathType == SubPathType.InMux_Sync_PiP )
						{
							isValid = true;
						}
					}
					break;

					// IG
				case ClipStreamType.IG :
					if ( ObjectType.PlayItem == entryType )
					{
						isValid = true;
					}
					else if ( ObjectType.SubPlayItem == entryType )
					{
						switch ( subPathType )
						{
							case SubPathType.IGMenu :
							case SubPathType.OutOfMux_Sync_PiP_MoreES :
							case SubPathType.OutOfMux_ASync_PiP :
							case SubPathType.InMux_Sync_PiP :
								isValid = true;
								break;
						}
					}
					break;

					// Subtitles
				case ClipStreamType.TextST :
					// TextST subtitles are valid only from a SubPlayItem on a PG/TextST sub path.
					if ( ObjectType.SubPlayItem == entryType
						&& SubPathType.TextST == subPathType )
					{
						isValid = true;
					}
					break;

					// Secondary Audio, Secondary Video
				case ClipStreamType.SecondaryAudio :
				case ClipStreamType.SecondaryVideo :
					if ( ObjectType.SubPlayItem == entryType )
					{
						if ( subPathType == SubPathType.OutOfMux_Sync_PiP_MoreES
							|| subPathType == SubPathType.OutOfMux_ASync_PiP
							|| subPathType == SubPathType.InMux_Sync_PiP )
						{
							isValid = true;
						}
					}
					break;

					// StreamType が登録されていない
				default :
					break;
			}

			return isValid;
		}

		/// <summary>
		/// StreamTypeとstreamIdxから SubPlayItemを取得する。なければnull。
		/// </summary>
		/// <param name="playItem">PlayItemオブジェクト</param>
		/// <param name="streamType">StreamType</param>
		/// <param name="streamIdx">ストリームインデックス</param>
		/// <param name="pmng">プロジェクト管理クラス</param>
		/// <returns>SubPlayItem</returns>
		public static SubPlayItem GetSubPlayItemByStreamIdx( PlayItem playItem, StreamType streamType, int streamIdx, ProjectMng pmng )
		{
			SubPlayItem				subPlayItem = null;

			PlayItemStreamInf		streamObj = playItem.GetStreamFromSTN_table( streamType, streamIdx );
			if ( streamObj != null )
			{
				// In-mux streams belong to the PlayItem itself, so null is returned for them.
				if ( streamObj.StreamEntry.EntryType != StreamEntryType.UsedByPlayItem )
				{
					subPlayItem = (SubPlayItem)pmng.GetSubPlayItem( streamObj.ParentObjectID );
				}
			}
			return subPlayItem;
		}

		/// <summary>
		/// 指定プレイアイテムが、プライマリビデオを共通使用しているマルチアングルPlayItemである場合において、
		/// アングル別のクリップに登録されているセカンダリビデオストリームの中に、内容（ファイル）の違うビデオ
		/// ストリームがあるかを判定する。
		/// </summary>
		/// <param name="playItem">指定プレイアイテム</param>
		/// <param name="pmng">プロジェクト管理クラスオブジェクト</param>
		/// <returns>true: 不一致あり, false:  不一致なし</returns>
		public static bool IsDifferentSecondaryVideo( PlayItem playItem, ProjectMng pmng )
		{
			bool				differntVideo = false;

				// 引数チェック
			if ( playItem == null || pmng == null )
			{
				return differntVideo;
			}

				// マルチアングルチェック
			if ( playItem.Is_multi_angle == false )
			{
					// マルチアングルではない
				return differntVideo;
			}
			
				// プライマリビデオ取得（メインアングルで代表して取得）
			ClipInfo			clipInfo = (ClipInfo)pmng.GetClipInfo( playItem.ClipInfoID );
			if ( clipInfo == null ) return differntVideo;

				// SecondaryVideoの指すStreamのindex取得
			ArrayList			streamIdxList = new ArrayList();

			for ( int idx = 0; idx < playItem.Numbre_of_secondary_video_stream_entries; idx++ )
			{
				PlayItemStreamInf_SecVideo		secVideo = playItem.GetSecondaryVideoStreamFromSTN_table( idx );
				if ( secVideo == null ) return differntVideo;

				// Only secondary video entries carried in the main clip (InMux_SPIDNE) are
				// compared across angles.
				if ( secVideo.StreamEntry.EntryType == StreamEntryType.UsedBySubPathInMux )
				{
						// 参照先 Stream Index 取得
					int		refIdx = clipInfo.GetStreamIdx( secVideo.StreamEntryType_PID );
					if ( refIdx == -1 ) return differntVideo;

					streamIdxList.Add( refIdx );
				}
			}
			if ( streamIdxList.Count == 0 ) return differntVideo;

				// secの各videoストリームに対し、各クリップに登録されているアセットを取得し、
				// 全不一致をチェックする。
			for ( int liIdx = 0; liIdx < streamIdxList.Count; liIdx++ )
			{
				int					streamIdx = (int)streamIdxList[liIdx];

					// main
				ClipStreamInfo		mainCsInf = clipInfo.GetClipStreamInfo( ClipStreamType.SecondaryVideo, streamIdx );
				if ( mainCsInf == null ) return differntVideo;

				for ( int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++ )
				{
					PlayItem.Angle		angle = playItem.GetAngle( angleIdx );
					if ( angle == null ) return differntVideo;

					ClipInfo	angleClipInfo = (ClipInfo)pmng.GetClipInfo( angle.ClipInfoID );
					if ( angleClipInfo == null ) return differntVideo;

					ClipStreamInfo		angleCsInf = angleClipInfo.GetClipStreamInfo( ClipStreamType.SecondaryVideo, streamIdx );
					if ( angleCsInf == null ) return differntVideo;

						// main と angle の中身が違うなら差異あり
					if ( mainCsInf.StreamAssetID != angleCsInf.StreamAssetID )
					{
						AbstractAsset	asset1 = (AbstractAsset)mainCsInf.StreamAsset;
						AbstractAsset	asset2 = (AbstractAsset)angleCsInf.StreamAsset;
						// Different asset IDs count as different video only when the file paths
						// also differ.
						if ( !asset1.FilePath.Equals( asset2.FilePath ) )
						{
							differntVideo = true;
							return differntVideo;
						}
					}
				}
			}

			return differntVideo;
		}
			
		#region 各ストリームの再生時間を取得

		/// <summary>
		/// IG の再生開始時間取得処理
		/// </summary>
		/// <param name="igAsset">IG Asset</param>
		/// <returns>IG の再生開始時間</returns>
		public static ulong GetIGStartTime( IGAsset igAsset )
		{
			ulong		startTime = 0;

			if ( igAsset.Epochs.Count > 0 )
			{
					// 通常 は Epoch #0があり、数 個の Display Set により構成される。
				IGEpoch		epoch = (IGEpoch)igAsset.Epochs[0];
				if ( epoch.DisplaySets.Count > 0 )
				{
					IGDisplaySet	dispSet = (IGDisplaySet)epoch.DisplaySets[0];

						// Display Set #0のPTSを取得
					startTime = dispSet.GetPts();

					// A virtual asset takes the earliest PTS of all display sets. A real asset
					// trusts display set 0 of epoch 0.
					if ( igAsset.IsVirtual )
					{
							// 仮想アセットだった場合、一番小さい時間を返す。
						for ( int epoIdx = 0; epoIdx < igAsset.Epochs.Count; epoIdx++ )
						{
							epoch = (IGEpoch)igAsset.Epochs[epoIdx];

							for ( int dIdx = 0; dIdx < epoch.DisplaySets.Count; dIdx++ )
							{
								dispSet = (IGDisplaySet)epoch.DisplaySets[dIdx];

								ulong	time = dispSet.GetPts();

								if ( startTime > time )
								{
									startTime = time;
								}
							}
						}
					}
				}
			}

			return startTime;
		}

		/// <summary>
		/// IG の再生終了時間取得処理
		/// </summary>
		/// <param name="igAsset">IG Asset</param>
		/// <returns>IG の再生終了時間</returns>
		public static ulong GetIGEndTime( IGAsset igAsset )
		{
			ulong		endTime = 0;

			if ( igAsset.Epochs.Count > 0 )
			{
				if ( igAsset.IsVirtual )
				{
						// 仮想アセットだった場合、一番大きい時間を返す。
					foreach ( IGEpoch epoch in igAsset.Epochs )
					{
						foreach ( IGDisplaySet dispSet in epoch.DisplaySets )
						{
								// 各 Display Set の時間を取得
							ulong		time = 0;
							// Only autonomous display sets have a timeout end. A zero timeout
							// falls back to the display set's own PTS.
							if ( dispSet.StreamModel == StreamModelType.NonMultiplexed )
							{
								time = dispSet.GetCompositionTimeoutPts();
							}
							if ( time == 0 )
							{
								time = dispSet.GetPts();
							}
							if ( endTime < time )
							{
								endTime = time;
							}
						}
					}
				}
				else
				{
						// 最終 Epoch を取得
					IGEpoch		epoch = (IGEpoch)igAsset.Epochs[igAsset.Epochs.Count-1];
					if ( epoch.DisplaySets.Count > 0 )
					{
							// 最終 Display Set を取得
						IGDisplaySet	dispSet = (IGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count-1];

							// 最終 Display Set が AUTONOMOUS_TYPEの場合
						if ( dispSet.StreamModel == StreamModelType.NonMultiplexed )
						{
							endTime = dispSet.GetCompositionTimeoutPts();
						}

						if ( endTime == 0 )
						{
								// 最終 Display Set が AUTONOMOUS_TYPEではない場合、Display Set の開始時間を返す。
							endTime = dispSet.GetPts();
						}
					}
				}
			}
		
			return endTime;
		}

		/// <summary>
		/// TextST の再生開始時間取得処理
		/// </summary>
		/// <param name="tstAsset">TextST Asset</param>
		/// <returns>TextST の再生開始時間</returns>
		public static ulong GetTextSTStartTime( TextSTAsset tstAsset )
		{
			ulong		startTime = 0;
			
			if ( tstAsset.DialogPresentations.Count > 0 )
			{
				TextSTDialogPresentation		dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[0];

						// Dialog Presentation #0のStartTimeを取得
				startTime = dialogPresentation.StartTime;

				if ( tstAsset.IsVirtual )
				{
						// 仮想アセットだった場合、一番小さい時間を返す。
					for ( int i = 1; i < tstAsset.DialogPresentations.Count; i++ )
					{
						dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[i];

						if ( startTime > dialogPresentation.StartTime )
						{
							startTime = dialogPresentation.StartTime;
						}
					}
				}
			}

			return startTime;
		}

		/// <summary>
		/// TextSTの再生終了時間取得処理
		/// </summary>
		/// <param name="tstAsset">TextSTアセット</param>
		/// <returns>TextSTの再生終了時間</returns>
		public static ulong GetTextSTEndTime( TextSTAsset tstAsset )
		{
			ulong					endTime = 0;
			
			if ( tstAsset.DialogPresentations.Count > 0 )
			{
				if ( tstAsset.IsVirtual )
				{
						// 仮想アセットだった場合、一番大きい時間を返す。
					foreach ( TextSTDialogPresentation dialogPresentation in tstAsset.DialogPresentations )
					{
						if ( endTime < dialogPresentation.EndTime )
						{
							endTime = dialogPresentation.EndTime;
						}
					}
				}
				else
				{
					TextSTDialogPresentation		dialogPresentation =
						(TextSTDialogPresentation)tstAsset.DialogPresentations[tstAsset.DialogPresentations.Count-1];

					endTime = dialogPresentation.EndTime;
				}
			}

			return endTime;
		}
	
		/// <summary>
		/// IG の再生開始時間と再生終了時間を取得
		/// </summary>
		/// <param name="igAsset">IG Asset</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		public static void GetIGStartEndTime( IGAsset igAsset, ref ulong startTime, ref ulong endTime )
		{
			startTime = 0;
			endTime = 0;

			if ( igAsset.IsVirtual )
			{
					// 仮想アセットだった場合、一番小さい開始時間と一番大きい終了時間を返す。
				for ( int epoIdx = 0; epoIdx < igAsset.Epochs.Count; epoIdx++ )
				{
					IGEpoch		epoch = (IGEpoch)igAsset.Epochs[epoIdx];

					for ( int dIdx = 0; dIdx < epoch.DisplaySets.Count; dIdx++ )
					{
						IGDisplaySet	dispSet = (IGDisplaySet)epoch.DisplaySets[dIdx];

						ulong	startT = 0;
						ulong	endT = 0;

						startT = dispSet.GetPts();
						if ( dispSet.StreamModel == StreamModelType.NonMultiplexed )
						{
							endT = dispSet.GetCompositionTimeoutPts();
						}
						if ( endT == 0 )
						{
							endT = dispSet.GetPts();
						}

						// The first display set seeds both limits. Later ones can only widen the
						// range.
						if ( ( 0 == epoIdx ) && ( 0 == dIdx ) )
						{
							startTime = startT;
							endTime = endT;
						}
						else
						{
							startTime = Math.Min( startTime, startT );
							endTime = Math.Max( endTime, endT );
						}
					}
				}
			}
			else
			{
				if ( igAsset.Epochs.Count > 0 )
				{
					IGEpoch		epoch = (IGEpoch)igAsset.Epochs[0];


					if ( epoch.DisplaySets.Count > 0 )
					{
							// 通常 は Epoch #0があり、数 個の Display Set により構成される。
						IGDisplaySet	dispSet = (IGDisplaySet)epoch.DisplaySets[0];

						startTime = dispSet.GetPts();
					}
					epoch = (IGEpoch)igAsset.Epochs[igAsset.Epochs.Count-1];
					if ( epoch.DisplaySets.Count > 0 )
					{
							// 最終 Display Set を取得
						IGDisplaySet	dispSet = (IGDisplaySet)epoch.DisplaySets[epoch.DisplaySets.Count-1];

							// 最終 Display Set が AUTONOMOUS_TYPEの場合
						if ( dispSet.StreamModel == StreamModelType.NonMultiplexed )
						{
							endTime = dispSet.GetCompositionTimeoutPts();
						}

						if ( endTime == 0 )
						{
								// 最終 Display Set が AUTONOMOUS_TYPEではない場合、Display Set の開始時間を返す。
							endTime = dispSet.GetPts();
						}
					}
				}
			}
			// An end at or before the start is pushed to start + 2, so the duration is always at
			// least 2 ticks.
			if ( startTime >= endTime )
			{
					// TCでは 再生が開始される時間で、終了タイムコードはそれよりひとつ以上大きい値を持たなければならない
				endTime = startTime + 2;
			}
		}

		/// <summary>
		/// TextSTの再生開始時間と再生終了時間を取得
		/// </summary>
		/// <param name="tstAsset">TextSTアセット</param>
		/// <param name="startTime">開始時間</param>
		/// <param name="endTime">終了時間</param>
		public static void GetTextSTStartEndTime( TextSTAsset tstAsset, ref ulong startTime, ref ulong endTime )
		{
			startTime = 0;
			endTime = 0;
			
			// A virtual TextST spans the earliest start to the latest end of all dialogs. A real
			// one uses the first start and the last end, which assumes dialogs are stored in time
			// order.
			if ( tstAsset.IsVirtual )
			{
					// 仮想アセットだった場合、一番小さい開始時間と一番大きい終了時間を返す。
				for ( int i = 0; i < tstAsset.DialogPresentations.Count; i++ )
				{
					TextSTDialogPresentation		dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[i];
					if ( i == 0 )
					{
						startTime = dialogPresentation.StartTime;
						endTime = dialogPresentation.EndTime;
					}
					else
					{
						startTime = Math.Min( startTime, dialogPresentation.StartTime );
						endTime = Math.Max( endTime, dialogPresentation.EndTime );
					}
				}
			}
			else
			{
				if ( tstAsset.DialogPresentations.Count > 0 )
				{
					TextSTDialogPresentation		dialogPresentation =
						(TextSTDialogPresentation)tstAsset.DialogPresentations[0];

						// Dialog Presentation #0のStartTimeを取得
					startTime = dialogPresentation.StartTime;

					dialogPresentation = (TextSTDialogPresentation)tstAsset.DialogPresentations[tstAsset.DialogPresentations.Count-1];
					endTime = dialogPresentation.EndTime;
				}
			}
		}

		/// <summary>
		/// 各ストリーム長を取得する
		/// </summary>
		/// <param name="asset">アセット</param>
		/// <returns>再生時間</returns>
		public static ulong GetStreamDuration( IAssetObject asset )
		{
			ulong		duration = 0;

			switch( asset.ObjectType )
			{
				case ObjectType.Video:
					duration = ( (VideoAsset)asset ).Duration;
					break;
				case ObjectType.Audio:
					duration = ( (AudioAsset)asset ).duration;
					break;
				case ObjectType.PG:
					// PG duration is its end minus its start. No minimum length is applied.
					duration = ( (PGAsset)asset ).EndTime - ( (PGAsset)asset ).StartTime;
					break;
				case ObjectType.IG:
				{
					ulong	startTime = 0, endTime = 0;
					GetIGStartEndTime( (IGAsset)asset, ref startTime, ref endTime );
					// GetIGStartEndTime already keeps the end past the start, so this is a second
					// guard and the duration is at least 2.
					if ( startTime >= endTime )
					{
							// TCでは 再生が開始される時間で、終了タイムコードはそれよりひとつ以上大きい値を持たなければならない
						endTime = startTime + 2;
					}
					duration = endTime - startTime;
				}
					break;
				case ObjectType.TextST:
				{
					ulong	startTime = 0, endTime = 0;
					GetTextSTStartEndTime( (TextSTAsset)asset, ref startTime, ref endTime );
					duration = endTime - startTime;
				}
					break;
				default:
					break;
			}

			return duration;
		}
		#endregion

		#region エラーチェック関係のメソッド
		/// <summary>
		/// PlayItemのInOutTimeチェック。
		/// </summary>
		/// <param name="playList">指定された PlayList オブジェクト。</param>
		/// <param name="playItem">指定された PlayItem オブジェクト。</param>
		/// <param name="inTime">指定された InTime。</param>
		/// <param name="outTime">指定された OutTime。</param>
		/// <param name="pmg">指定された ProjectMng オブジェクト。</param>
		public static ArrayList IsSetPlayItemInOutTime( PlayList playList, PlayItem playItem, uint inTime, uint outTime, ProjectMng pmg )
		{
			ArrayList	retList = new ArrayList();

				// 引数チェック
			if ( null == playList || null == playItem || null == pmg )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}

				// InTime < OutTime チェック
			if ( inTime >= outTime )
			{
				SetInOutResult	result = SetInOutResult.Error_MoreThanTime;
				retList.Add( result );
				return retList;
			}

				// ClipInfoを取得
			ClipInfo			clipInfo = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
			if ( null == clipInfo )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}

				// 同期しているSubPlayItemの再生範囲チェック
			for ( int subPathCount = 0; subPathCount < playList.Number_of_SubPaths; subPathCount++ )
			{
				SubPath			subPathObject = playList.GetSubPathByIdx( subPathCount );
				if ( null == subPathObject )
				{
					SetInOutResult	result = SetInOutResult.Error;
					retList.Add( result );
					return retList;
				}

				if ( subPathObject.SubPathType == SubPathType.TextST ||
					subPathObject.SubPathType == SubPathType.OutOfMux_Sync_PiP_MoreES ||
					subPathObject.SubPathType == SubPathType.InMux_Sync_PiP )
				{
					// Used to match each SubPlayItem's Sync_PlayItem_id, which holds a PlayItem
					// index, not a PlayItem ID.
					int				playItemIdx = (int)playList.GetPlayItemIndex( playItem.ID );

					for ( int subPlayItemCount = 0; subPlayItemCount < subPathObject.Number_of_SubPlayItems; subPlayItemCount++ )
					{
						SubPlayItem		psub = subPathObject.GetSubPlayItemByIdx(subPlayItemCount);
						if ( null == psub )
						{
							SetInOutResult	result = SetInOutResult.Error;
							retList.Add( result );
							return retList;
						}

						// SubPlayItems are scanned in order and the scan stops at the first one
						// synced to a later PlayItem. This relies on a sub path keeping its items
						// sorted by sync PlayItem index.
						if ( psub.Sync_PlayItem_id > playItemIdx )
						{
							break;
						}

						if ( psub.Sync_PlayItem_id == playItemIdx  )
						{
								//	同期SPIの再生範囲外チェック
							if ( playItem.IN_time < inTime)
							{
								// Moving IN later is rejected only when the new IN passes the
								// point where a synced SubPlayItem starts. That point is the old
								// IN plus its sync offset.
								if ( playItem.IN_time + psub.Sync_start_PTS_of_PlayItem < inTime )
								{
									SetInOutResult	result = SetInOutResult.Error_OutOfRangeSyncSubPI;
									retList.Add( result );
									return retList;
								}
							}
							else if (playItem.OUT_time > outTime )
							{
								// Moving OUT earlier is rejected when it falls on or before the
								// synced SubPlayItem's start. Reaching exactly that start counts
								// as out of range.
								if ( playItem.IN_time + psub.Sync_start_PTS_of_PlayItem >= outTime )
								{
									SetInOutResult	result = SetInOutResult.Error_OutOfRangeSyncSubPI;
									retList.Add( result );
									return retList;
								}
							}

							if ( SubPathType.OutOfMux_Sync_PiP_MoreES == subPathObject.SubPathType )
							{
								// A sync SubPlayItem that would run past the new PlayItem length
								// (sync start plus its own length) gives a warning, not an error.
								if ( outTime - inTime < psub.SubPlayItem_OUT_time - psub.SubPlayItem_IN_time + psub.Sync_start_PTS_of_PlayItem )
								{
									SetInOutResult	result = SetInOutResult.Warning_OverOutTimeSyncSPI;
									retList.Add( result );
								}
							}
							else if ( SubPathType.InMux_Sync_PiP == subPathObject.SubPathType )
							{
								// For SyncPIDNE the sync offset follows the change of IN. Moving
								// IN earlier by d adds d, and moving it later subtracts d.
								// Example: sync 1000 with IN moved from 5000 to 4000 gives 2000.
								uint	sync = psub.Sync_start_PTS_of_PlayItem;
								if ( playItem.IN_time != inTime )
								{
									if ( playItem.IN_time > inTime )
									{
										sync += playItem.IN_time-inTime;
									}
									else
									{
										// This subtraction is unsigned. The IN-later branch above
										// has already returned when the new IN passes the
										// SubPlayItem's start, so this path gets only a shift no
										// larger than the sync offset.
										sync -= inTime-playItem.IN_time;
									}
								}
								if ( outTime - inTime < psub.SubPlayItem_OUT_time - psub.SubPlayItem_IN_time + sync )
								{
									SetInOutResult	result = SetInOutResult.Warning_OverOutTimeSyncSPI;
									retList.Add( result );
								}
							}
						}
					}
				}
			}

				// * PlayItem InTime < Prim Video InTime
				// * PlayItem OutTime > Prim Video OutTime
			ClipStreamInfo		priVideo = null;
			ClipStreamInfo		allVideo = null;
			ArrayList			indexListList = GetUsedStreamList( pmg, playItem );
			// Both presentation times use the streams actually registered for this PlayItem. An
			// item that uses no video stream gets a start of 0 and, for VC-1 and AVC clips, a zero
			// duration.
			ulong				allVideoStartPts = GetPresentationStartTime( null, clipInfo, indexListList, false, out priVideo );
			ulong				allVideoEndPts = GetPresentationEndTime( clipInfo, null, indexListList, false, out allVideo );
			// IN/OUT times are doubled onto the PTS clock before they are compared with the
			// selected streams' presentation range. Example: IN 45000 is compared as 90000.
			if ( inTime * 2 < allVideoStartPts || allVideoEndPts < outTime * 2 )
			{
				SetInOutResult	result = SetInOutResult.Error_OutOfRange;
				retList.Add( result );
				return retList;
			}

				// * Video IN時間チェック
				// * Video Iピクチャー判定
			if ( clipInfo.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow ||
				clipInfo.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow )
			{
					// Video クリップ範囲チェック
				if ( priVideo.TimeInf.StartTime + priVideo.TimeInf.Offset > inTime*2
						|| priVideo.TimeInf.StartTime + priVideo.TimeInf.Offset + priVideo.TimeInf.Duration < inTime*2 )
				{
					SetInOutResult	result = SetInOutResult.Error_OutOfRangeVideoTime;
					retList.Add( result );
					return retList;
				}

					// Iピクチャー判定
				if ( !IsTimeOnIPicture( (VideoAsset)priVideo.StreamAsset, inTime ) )
				{
					SetInOutResult	result = SetInOutResult.Warning_IsNotIpicture;
					retList.Add( result );
				}
			}

				// Angle確認
			for ( int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++ )
			{
				PlayItem.Angle	angle = playItem.GetAngle( angleIdx );
				if ( angle.HasClip )
				{
					ClipInfo		clip = (ClipInfo)pmg.GetClipInfo( angle.ClipInfoID );
					// Every angle clip is measured with the main angle's stream selection, so the
					// angles are assumed to share its stream layout.
					allVideoStartPts = GetPresentationStartTime( null, clip, indexListList, false, out priVideo );
					allVideoEndPts = GetPresentationEndTime( clip, null, indexListList, false, out allVideo );
					// A missing video or end stream on an angle stops the whole check with this
					// warning. Later angle and seamless checks are then skipped.
					if ( null == priVideo || null == allVideo )
					{
						SetInOutResult	result = SetInOutResult.Warning_OutOfRangeAllVideo;
						retList.Add( result );
						return retList;
					}

					if ( inTime * 2 < allVideoStartPts || allVideoEndPts < outTime * 2 )
					{
						// Warnings from several angles are added once only. The list is a set of
						// distinct results, not a count per angle.
						if ( !retList.Contains( SetInOutResult.Warning_OutOfRangeAllVideo ) )
						{
							SetInOutResult result = SetInOutResult.Warning_OutOfRangeAllVideo;
							retList.Add( result );
						}
					}

					if ( clip.ApplicationType == ClipInfo.ApplicationTypes.TimebaseSlideshow ||
						clip.ApplicationType == ClipInfo.ApplicationTypes.BrowsableSlideshow )
					{
							// Video クリップ範囲チェック
						if ( priVideo.TimeInf.StartTime + priVideo.TimeInf.Offset > inTime*2
								|| priVideo.TimeInf.StartTime + priVideo.TimeInf.Offset + priVideo.TimeInf.Duration < inTime*2 )
						{
							if ( !retList.Contains( SetInOutResult.Warning_OutOfRangeVideoTimeForAngle ) )
							{
								SetInOutResult	result = SetInOutResult.Warning_OutOfRangeVideoTimeForAngle;
								retList.Add( result );
							}
						}
						if ( !IsTimeOnIPicture( (VideoAsset)priVideo.StreamAsset, inTime ) )
						{
							if ( !retList.Contains( SetInOutResult.Warning_IsNotIpicture ) )
							{
								SetInOutResult	result = SetInOutResult.Warning_IsNotIpicture;
								retList.Add( result );
							}
						}
					}
				}
			}

				// ConnectionPI,PreConnection PI
				// MultiAngle Connectionチェック
				// SeamlessConnectionチェック
			PlayItem		prevPlayItem = GetPrevPlayItem( playItem, playList );
			PlayItem		nextPlayItem = GetNextPlayItem( playItem, playList );
			// Seamless checks run only when this item joins its previous item, or the next item
			// joins this one, with a condition other than non-seamless.
			if (	( null != prevPlayItem && playItem.Connection_condition != ConnectionCondition.NotSeamless )
				||	( null != nextPlayItem && nextPlayItem.Connection_condition != ConnectionCondition.NotSeamless ) )
			{
					// outtimeとintimeの変更
				PlayItem	buffer = (PlayItem)pmg.GetPlayItem( playItem.ID );
				if ( null != buffer )
				{
					buffer.IN_time = inTime;
					buffer.OUT_time = outTime;

					if ( null != prevPlayItem && playItem.Connection_condition != ConnectionCondition.NotSeamless )
					{
						CheckSeamlessPI( buffer, prevPlayItem, playList, pmg, ref retList );
					}

					if ( null != nextPlayItem && nextPlayItem.Connection_condition != ConnectionCondition.NotSeamless )
					{
						CheckSeamlessPrePI( buffer, nextPlayItem, playList, pmg, ref retList );
					}
				}
			}

			return retList;
		}

		/// <summary>
		/// SubPlayItemのInOutTimeチェック。
		/// </summary>
		/// <param name="playList">指定された PlayList オブジェクト。</param>
		/// <param name="subPlayItem">指定された SubPlayItem オブジェクト。</param>
		/// <param name="inTime">指定された InTime。</param>
		/// <param name="outTime">指定された OutTime。</param>
		/// <param name="syncStartPTS">Sync_start_PTSを指定。</param>
		/// <param name="pmg">指定された ProjectMng オブジェクト。</param>
		public static  ArrayList IsSetSubPlayItemInOutTime( PlayList playList, SubPlayItem subPlayItem, uint inTime, uint outTime,
																	uint syncStartPTS, ProjectMng pmg )
		{
			ArrayList	retList = new ArrayList();

				//引数チェック
			if ( playList == null || subPlayItem == null || pmg == null )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}
				// InTime >= OutTime チェック
			if ( inTime >= outTime )
			{
				SetInOutResult	result = SetInOutResult.Error_MoreThanTime;
				retList.Add( result );
				return retList;
			}

				// SubPlayItem ClipInfo取得
			ClipInfo	clipInfo = (ClipInfo)pmg.GetClipInfo( subPlayItem.ClipInfoID );
			if ( null == clipInfo )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}

				// syncPI ClipInfo取得
			PlayItem	syncPlayItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );
			if ( null == syncPlayItem )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}
			ClipInfo	syncPlayItemClipInfo = (ClipInfo)pmg.GetClipInfo( syncPlayItem.ClipInfoID );
			if ( null == syncPlayItemClipInfo )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}

				//MainAngle の再生範囲チェック
			ArrayList	indexListList = GetUsedStreamList( pmg, subPlayItem, 0 );
			ClipStreamInfo	streamInfo = null;
			ulong	 startPts = GetPresentationStartTime( syncPlayItem, clipInfo, indexListList, true, out streamInfo );
			ulong	 endPts = GetPresentationEndTime( clipInfo, syncPlayItemClipInfo, indexListList, true, out streamInfo );

			// The main clip is checked against the sync PlayItem's time line, since sub path clips
			// start from its IN time.
			if ( inTime*2 < startPts || endPts < outTime*2 )
			{
					//範囲外
				SetInOutResult	result = SetInOutResult.Error_OutOfRange;
				retList.Add( result );
				return retList;
			}

				// Angle判定
			if ( subPlayItem.IsMultiClipEntries == true )
			{
					// Number 分のclip群 チェック

				for ( int refClipCount = 0; refClipCount < (int)subPlayItem.Number_of_Clip_entries - 1; refClipCount++ )
				{
					SubPlayItem.MultiClipEntries	multi = subPlayItem.GetMultiClipEntriesByIdx( refClipCount );
					ClipInfo	refClip = (ClipInfo)pmg.GetClipInfo( multi.ClipInfoID );
					if ( refClip == null )
					{
							// Clip情報取得エラー
						SetInOutResult	result = SetInOutResult.Error;
						retList.Add( result );
						return retList;
					}

						// 範囲チェック
					startPts = GetPresentationStartTime( refClip, out streamInfo );
					endPts = GetPresentationEndTime( refClip, out streamInfo );

					if ( inTime*2 < startPts || endPts < outTime*2 )
					{
							//範囲外
						SetInOutResult	result = SetInOutResult.Warning_OutOfRangeSPIMultiAngle;
						retList.Add( result );
					}
				}
			}

				// Sync_start_PTSチェック
				// 同期再生範囲チェック
			SubPath	subPath = playList.GetSubPathByID( subPlayItem.ParentObjectID );
			if ( null == subPath )
			{
				SetInOutResult	result = SetInOutResult.Error;
				retList.Add( result );
				return retList;
			}

			if ( SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType )
			{
				// For a sync SubPlayItem, its length plus the sync start must fit inside the sync
				// PlayItem's length. Otherwise a warning is added.
				if ( outTime - inTime + syncStartPTS > syncPlayItem.OUT_time - syncPlayItem.IN_time )
				{
					SetInOutResult	result = SetInOutResult.Warning_OverOutTimeSyncSPI;
					retList.Add( result );
				}
			}
			else if ( SubPathType.InMux_Sync_PiP == subPath.SubPathType )
			{
				uint	sync = syncStartPTS;
				if ( subPlayItem.SubPlayItem_IN_time != inTime )
				{
					// Here the sync offset moves in the same direction as IN, the reverse of the
					// PlayItem case. Moving the sub IN earlier by d makes the sync start d
					// earlier. Example: sync 2000 with IN moved from 8000 to 7000 gives 1000.
					if ( subPlayItem.SubPlayItem_IN_time > inTime )
					{
						sync = syncStartPTS-(subPlayItem.SubPlayItem_IN_time-inTime);
					}
					else
					{
						sync = syncStartPTS+(inTime-subPlayItem.SubPlayItem_IN_time);
					}
				}
				// Order limits are checked only when the sync start actually moved. An unchanged
				// value is taken as already valid.
				if ( sync != syncStartPTS)
				{
						// 範囲チェック
					int		idx = subPath.GetSubPlayItemIdxByID( subPlayItem.ID );
					// The sync start must lie strictly inside the sync PlayItem's length.
					if ( sync >= syncPlayItem.OUT_time-syncPlayItem.IN_time )
					{
						SetInOutResult	result = SetInOutResult.Error_SyncStartPTSIsOverTheOUT_timeOfPlayItem;
						retList.Add( result );
						return retList;
					}
					// A positive index among the items sharing this sync PlayItem means an earlier
					// sibling exists. The sync start must then stay strictly after that sibling's
					// start.
					int		startSyncSpiIdx  = subPath.GetSubPlayItemIdxSameSyncPI( subPlayItem.ID );
					if ( 0 < startSyncSpiIdx )
					{
						SubPlayItem	preSPI = subPath.GetSubPlayItemByIdx( idx-1 );
						if (null == preSPI)
						{
							SetInOutResult	result = SetInOutResult.Error;
							retList.Add( result );
							return retList;
						}

						if ( sync <= preSPI.Sync_start_PTS_of_PlayItem )
						{
							SetInOutResult	result = SetInOutResult.Error_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem;
							retList.Add( result );
							return retList;
						}
					}

					SubPlayItem			next = subPath.GetSubPlayItemByIdx( idx+1 );
					// The next sibling limits the sync start only when it shares the same sync
					// PlayItem. Sync starts must rise strictly within one PlayItem.
					if ( next != null && subPlayItem.Sync_PlayItem_id == next.Sync_PlayItem_id && sync >= next.Sync_start_PTS_of_PlayItem )
					{
						SetInOutResult	result = SetInOutResult.Error_SyncStartPTSIsOverTheSyncStartPTSofPlayItemOfNextSubPlayItem;
						retList.Add( result );
						return retList;
					}

					// The adjusted sync start is what the gap and seamless checks below see.
					syncStartPTS = sync;
				}
				if ( outTime - inTime + sync > syncPlayItem.OUT_time - syncPlayItem.IN_time )
				{
					SetInOutResult	result = SetInOutResult.Warning_OverOutTimeSyncSPI;
					retList.Add( result );
				}
			}

				// SeamlessConnectionチェック
			SubPlayItem	prevSubPlayItem = GetPrevSubPlayItem( subPlayItem, playList );
			// This holds the next SubPlayItem, despite its name. The checks below pair it after
			// the edited item.
			SubPlayItem	curSubPlayItem = GetNextSubPlayItem( subPlayItem, playList );
			SubPlayItem	tempSubPlayItem = null;
			if ( null != prevSubPlayItem )
			{
				// As with PlayItems, the project's SubPlayItem is given the proposed IN, OUT and
				// sync start in place before the gap and seamless checks, and keeps them.
				tempSubPlayItem = (SubPlayItem)pmg.GetSubPlayItem( subPlayItem.ID );
				if (null == tempSubPlayItem)
				{
					SetInOutResult	result = SetInOutResult.Error;
					retList.Add( result );
					return retList;
				}
				tempSubPlayItem.SubPlayItem_IN_time = inTime;
				tempSubPlayItem.SubPlayItem_OUT_time = outTime;
				tempSubPlayItem.Sync_start_PTS_of_PlayItem = syncStartPTS;

				CheckSubPlayItemTimeGapAndOverlap(playList, prevSubPlayItem, tempSubPlayItem, ref retList);

				if (!CheckSpConnectionNoGapTime(tempSubPlayItem, prevSubPlayItem, subPath).IsResultSuccess)
				{
					SetInOutResult	result = SetInOutResult.Warning_MultiSubPlayItemHasNoTimeGapIsSeamlessConcatenated;
					retList.Add( result );
				}

				if (subPlayItem.Sp_Connection_Condition != SpConnectionCondition.NotSeamless)
				{
					CheckSeamlessSPI(tempSubPlayItem, prevSubPlayItem, playList, pmg, ref retList);
				}
			}
			
			if ( null != curSubPlayItem )
			{
				// The edited copy is fetched and updated only once, even when both neighbours
				// exist.
				if ( null == tempSubPlayItem )
				{
					tempSubPlayItem = (SubPlayItem)pmg.GetSubPlayItem( subPlayItem.ID );
					if (null == tempSubPlayItem)
					{
						SetInOutResult	result = SetInOutResult.Error;
						retList.Add( result );
						return retList;
					}
					tempSubPlayItem.SubPlayItem_IN_time = inTime;
					tempSubPlayItem.SubPlayItem_OUT_time = outTime;
					tempSubPlayItem.Sync_start_PTS_of_PlayItem = syncStartPTS;
				}

				CheckSubPlayItemTimeGapAndOverlap(playList, tempSubPlayItem, curSubPlayItem, ref retList);

				// The argument order is swapped here because the next item is the one checked
				// against the edited item as its predecessor.
				if (!CheckSpConnectionNoGapTime(curSubPlayItem, tempSubPlayItem, subPath).IsResultSuccess)
				{
					SetInOutResult	result = SetInOutResult.Warning_MultiSubPlayItemHasNoTimeGapIsSeamlessConcatenated;
					retList.Add( result );
				}

				if (curSubPlayItem.Sp_Connection_Condition != SpConnectionCondition.NotSeamless)
				{
					CheckSeamlessSPI(curSubPlayItem, tempSubPlayItem, playList, pmg, ref retList);
				}
			}

			return retList;
		}

		/// <summary>
		/// 二つのsubPlayltemの時間ギャップ、オーバーラップチェック。
		/// </summary>
		/// <param name="playList">プレイリスト</param>
		/// <param name="prevSubPlayItem">前のSubPlayItem</param>
		/// <param name="curSubPlayItem">チェック対象のSubPlayItem</param>
		/// <param name="retList">返されるリスト</param>
		/// <returns>チェック結果</returns>
		public static AuthAppResult CheckSubPlayItemTimeGapAndOverlap(PlayList playList, SubPlayItem prevSubPlayItem, SubPlayItem curSubPlayItem, ref ArrayList retList)
		{
			AuthAppResult				result = new AuthAppResult(AuthAppResultCode.Success);
			SetInOutResult				checkResult = SetInOutResult.Success;
			// The end of the previous SubPlayItem on its sync PlayItem's time line is its sync
			// start plus its own length. Example: sync start 500, IN 1000, OUT 46000 gives an end
			// of 45500.
			ulong						prevSubPIStart = prevSubPlayItem.Sync_start_PTS_of_PlayItem + prevSubPlayItem.SubPlayItem_OUT_time - prevSubPlayItem.SubPlayItem_IN_time;
			// The current item's start is measured from its own sync PlayItem's IN time. When the
			// previous item syncs to an earlier PlayItem, the lengths of the PlayItems in between
			// are added so both ends share one time base. Example: the previous item syncs to
			// PlayItem 0, the current one to PlayItem 2 with sync start 1000. PlayItems 0 and 1
			// run 90000 and 45000 ticks. The current start becomes 1000 + 90000 + 45000 = 136000.
			ulong						nowSubPIStart = curSubPlayItem.Sync_start_PTS_of_PlayItem;

			if (prevSubPlayItem.Sync_PlayItem_id < curSubPlayItem.Sync_PlayItem_id)
			{
				// This sum assumes the sync PlayItem ids of consecutive SubPlayItems never go
				// backwards. If the previous id is larger, nothing is added.
				for (int i = prevSubPlayItem.Sync_PlayItem_id; i < curSubPlayItem.Sync_PlayItem_id; i++)
				{
					PlayItem	pi = playList.GetPlayItemByIdx(i);
					if (pi == null)
					{
						checkResult = SetInOutResult.Error;
						retList.Add(checkResult);
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					
					nowSubPIStart += (pi.OUT_time - pi.IN_time);
				}
			}

			if (prevSubPIStart < nowSubPIStart)
			{
				// 135000 ticks at the 45 kHz clock used by IN/OUT times is 3 seconds. A positive
				// gap below that is reported. A gap of zero, or one of 3 seconds or more, passes
				// here.
				if (nowSubPIStart - prevSubPIStart < 135000)
				{
					checkResult = SetInOutResult.Warning_SubPlayItemHasTimeGapIsLessThan3Sec;
					retList.Add(checkResult);
					result.Code = AuthAppResultCode.Error;
				}
			}
			else if (prevSubPIStart > nowSubPIStart)
			{
				checkResult = SetInOutResult.Warning_SubPlayItemHasTimeOverlap;
				retList.Add(checkResult);
				result.Code = AuthAppResultCode.Error;
			}

			return result;
		}
		#endregion

		#region エラーチェック関連のメソッド
		/// <summary>
		/// InTimeがクリップのビデオの開始時間にあるか。
		/// </summary>
		/// <param name="playItem">チェックするプレイアイテム</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <returns>判定結果。</returns>
		private static bool IsStartTimeInClipVideo( PlayItem playItem, ProjectMng pmg )
		{
			ClipStreamInfo		video = null;
			ulong				pts = 0;

			if ( playItem.HasClip )
			{
				ClipInfo		clipInfo = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
				if ( clipInfo != null && clipInfo.HasVideoStream && playItem.Number_of_video_stream_entries > 0 )
				{
					video = clipInfo.VideoStream;
					if ( video != null )
					{
						pts = video.TimeInf.StartTime + video.TimeInf.Offset;
					}
				}
			}
			// The test passes only when the first video PTS equals IN on the 90 kHz clock. A
			// missing clip, video or video entry fails it.
			if ( video == null || pts != playItem.IN_time*2 )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// OutTimeがクリップのビデオの終了時間にあるか。
		/// </summary>
		/// <param name="playItem">チェックするプレイアイテム</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <returns>判定結果。</returns>
		private static bool IsEndTimeInClipVideo( PlayItem playItem, ProjectMng pmg )
		{
			ClipStreamInfo		video = null;
			ulong				pts = 0;

			if ( playItem.HasClip )
			{
				ClipInfo		clipInfo = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
				if ( clipInfo != null && clipInfo.HasVideoStream && playItem.Number_of_video_stream_entries > 0 )
				{
					video = clipInfo.VideoStream;
					if ( video != null )
					{
						pts = video.TimeInf.StartTime + video.TimeInf.Offset + video.TimeInf.Duration;
					}
				}
			}
			if ( video == null || pts != playItem.OUT_time*2 )
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// InTimeがクリップのビデオの開始時間にあるか（All Videoの場合）。
		/// </summary>
		/// <param name="playItem">チェックするプレイアイテム</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <returns>判定結果（All Videoの場合）。</returns>
		private static bool IsStartTimeInClipVideoForAngle( PlayItem playItem, ProjectMng pmg )
		{
			for ( int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++ )
			{
				ClipStreamInfo		video = null;
				PlayItem.Angle		angle = playItem.GetAngle( angleIdx );
				if ( null != angle )
				{
					ulong				pts = 0;
					if ( angle.HasClip )
					{
						ClipInfo		clipInfo = (ClipInfo)pmg.GetClipInfo( angle.ClipInfoID );
						if ( clipInfo != null && clipInfo.HasVideoStream
							&& playItem.Number_of_video_stream_entries > 0 )
						{
							video = clipInfo.VideoStream;
							if ( video != null )
							{
								pts = video.TimeInf.StartTime + video.TimeInf.Offset;
							}
						}
					}
					// Every angle with a clip must meet the IN match. A null angle is skipped, and
					// an angle without a clip fails.
					if ( video == null || pts != playItem.IN_time*2 )
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// OutTimeがクリップのビデオの終了時間にあるか（All Videoの場合）。
		/// </summary>
		/// <param name="playItem">チェックするプレイアイテム</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <returns>判定結果（All Videoの場合）。</returns>
		private static bool IsEndTimeInClipVideoForAngle( PlayItem playItem, ProjectMng pmg )
		{
			for ( int angleIdx = 0; angleIdx < playItem.Number_of_angles; angleIdx++ )
			{
				PlayItem.Angle		angle = playItem.GetAngle( angleIdx );
				if ( null != angle )
				{
					ClipStreamInfo		video = null;
					ulong				pts = 0;
					if ( angle.HasClip )
					{
						ClipInfo		clipInfo = (ClipInfo)pmg.GetClipInfo( angle.ClipInfoID );
						if ( clipInfo != null && clipInfo.HasVideoStream && playItem.Number_of_video_stream_entries > 0 )
						{
							video = clipInfo.VideoStream;
							if ( video != null )
							{
								pts = video.TimeInf.StartTime + video.TimeInf.Offset + video.TimeInf.Duration;
							}
						}
					}
					if ( video == null || pts != playItem.OUT_time*2 )
					{
						return false;
					}
				}
			}
			return true;
		}

		private static bool IsInTimeOfPlayItemOnGOP( PlayItem playItem, ProjectMng pmg )
		{
			VideoAsset			asset = null;
			ClipInfo			clip = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
			if ( clip != null && clip.HasVideoStream && playItem.Number_of_video_stream_entries > 0 )
			{
				ClipStreamInfo		video = clip.VideoStream;
				if ( video != null )
				{
					asset = (VideoAsset)video.StreamAsset;
				}
			}
			if ( null == asset )
			{
				return false;
			}

			MUIVESInfo			vesInfo = new MUIVESInfo( asset.FilePath );
			MuiXuiVesInfo		muiInfo = new MuiXuiVesInfo( asset.FilePath );
			// Both readers are disposed on every return path below.
			if ( null == vesInfo || null == muiInfo )
			{
				return false;
			}

			TCFrameMode			mode = VideoFrameRateToTCFrameMode( asset.FrameRateCode );
			ConvertTime			time = new ConvertTime( mode );
			time.PTSClock = playItem.IN_time*2;
			// The IN time is moved onto the elementary stream's own PTS base by adding its start
			// PTS, which is how the MUI unit tables are indexed.
			ulong				inTime = time.PTS+(ulong)vesInfo.StartPTS;

			int				unitNo = muiInfo.GetMUIUnitNoFromPts( inTime, MuiXuiVesInfo.Frametype.UNKNOWN );
			if ( unitNo < 0 )
			{
				if ( null != vesInfo )
				{
					vesInfo.Dispose();
				}
				if ( null != muiInfo )
				{
					muiInfo.Dispose();
				}
				return false;
			}
			UnitInfo			unit = muiInfo.GetMUIUnitInfoFromUnitNo( unitNo );
			if ( null == unit )
			{
				if ( null != vesInfo )
				{
					vesInfo.Dispose();
				}
				if ( null != muiInfo )
				{
					muiInfo.Dispose();
				}
				return false;
			}
			if ( unit.BeginningOfGOP || unit.FrameType == MuiXuiVesInfo.Frametype.FR_I )
			{
				ConvertTime			gopTime = new ConvertTime( mode );
				UnitInfo			gopUnit = new UnitInfo();
				AuthAppResult		result = muiInfo.GetFirstPtsMuiUnitInGOP( (ulong)(unit.PTS-vesInfo.StartPTS), mode, asset.IsDropFrame, ref gopUnit );
				if ( result.IsResultSuccess && unit.PTS != gopUnit.PTS )
				{
					unit = gopUnit;
				}
				if ( (long)inTime == unit.PTS )
				{
					if ( null != vesInfo )
					{
						vesInfo.Dispose();
					}
					if ( null != muiInfo )
					{
						muiInfo.Dispose();
					}
					return true;
				}
			}
			if ( null != vesInfo )
			{
				vesInfo.Dispose();
			}
			if ( null != muiInfo )
			{
				muiInfo.Dispose();
			}
			return false;
		}

		private static bool IsOutTimeOfPlayItemOnGOP( PlayItem playItem, ProjectMng pmg )
		{
			VideoAsset			asset = null;
			ClipInfo			clip = (ClipInfo)pmg.GetClipInfo( playItem.ClipInfoID );
			if ( clip != null && clip.HasVideoStream && playItem.Number_of_video_stream_entries > 0 )
			{
				ClipStreamInfo		video = clip.VideoStream;
				if ( video != null )
				{
					asset = (VideoAsset)video.StreamAsset;
				}
			}
			if ( null == asset )
			{
				return false;
			}

			MUIVESInfo			vesInfo = new MUIVESInfo( asset.FilePath );
			MuiXuiVesInfo		muiInfo = new MuiXuiVesInfo( asset.FilePath );
			if ( null == vesInfo || null == muiInfo )
			{
				return false;
			}

			TCFrameMode			mode = VideoFrameRateToTCFrameMode( asset.FrameRateCode );
			ConvertTime			time = new ConvertTime( mode );
			time.PTSClock = playItem.OUT_time*2;
			ulong				outTime = time.PTS+(ulong)vesInfo.StartPTS;

			int				unitNo = muiInfo.GetMUIUnitNoFromPts( outTime, MuiXuiVesInfo.Frametype.UNKNOWN );
			if ( unitNo < 0 )
			{
				if ( null != vesInfo )
				{
					vesInfo.Dispose();
				}
				if ( null != muiInfo )
				{
					muiInfo.Dispose();
				}
				return false;
			}
			UnitInfo			unit = muiInfo.GetMUIUnitInfoFromUnitNo( unitNo );
			if ( null == unit )
			{
				if ( null != vesInfo )
				{
					vesInfo.Dispose();
				}
				if ( null != muiInfo )
				{
					muiInfo.Dispose();
				}
				return false;
			}
			if ( unit.BeginningOfGOP || unit.FrameType == MuiXuiVesInfo.Frametype.FR_I )
			{
				ConvertTime			gopTime = new ConvertTime( mode );
				UnitInfo			gopUnit = new UnitInfo();
				AuthAppResult		result = muiInfo.GetFirstPtsMuiUnitInGOP( (ulong)(unit.PTS-vesInfo.StartPTS), mode, asset.IsDropFrame, ref gopUnit );
				if ( result.IsResultSuccess && unit.PTS != gopUnit.PTS )
				{
					unit = gopUnit;
				}
				if ( (long)outTime == unit.PTS )
				{
					if ( null != vesInfo )
					{
						vesInfo.Dispose();
					}
					if ( null != muiInfo )
					{
						muiInfo.Dispose();
					}
					return true;
				}
			}
			if ( null != vesInfo )
			{
				vesInfo.Dispose();
			}
			if ( null != muiInfo )
			{
				muiInfo.Dispose();
			}
			return false;
		}

		/// <summary>
		/// 指定時間がIピクチャー上にあるかを判定する。
		/// </summary>
		/// <param name="video">チェックするビデオ</param>
		/// <param name="time">チェックする時間</param>
		/// <returns>判定結果。</returns>
		private static bool IsTimeOnIPicture( VideoAsset video, uint time )
		{
			bool			result = false;
			TCFrameMode		tcMode = VideoFrameRateToTCFrameMode( video.FrameRateCode );
			ConvertTime		convertTime = new ConvertTime( time, tcMode );
			ConvertTime		findTime = video.FindPicture( PictureSearchMode.Mode_PTS, PictureType.PictureType_I,
																								convertTime.PTSClock );
			if ( null != findTime && convertTime.PTSClock == findTime.PTSClock )
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// 前のPlayItemを取得。
		/// </summary>
		/// <param name="playItem">調べたいプレイアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <returns>前のPlayItem。</returns>
		private static QuareTor.Objects.BD.PlayItem GetPrevPlayItem( QuareTor.Objects.BD.PlayItem playItem, QuareTor.Objects.BD.PlayList playList )
		{
			QuareTor.Objects.BD.PlayItem		result = null;
			// An index of 0 has no previous item, so null is returned.
			int				prevIdx = (int)playList.GetPlayItemIndex( playItem.ID );
			if ( 0 < prevIdx )
			{
				result = (QuareTor.Objects.BD.PlayItem)playList.GetPlayItemByIdx( prevIdx - 1 );
			}
			return result;
		}

		/// <summary>
		/// 次のPlayItemを取得。
		/// </summary>
		/// <param name="playItem">調べたいプレイアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <returns>次のPlayItem。</returns>
		private static QuareTor.Objects.BD.PlayItem GetNextPlayItem( QuareTor.Objects.BD.PlayItem playItem, QuareTor.Objects.BD.PlayList playList )
		{
			QuareTor.Objects.BD.PlayItem		result = null;
			int				nextIdx = (int)playList.GetPlayItemIndex( playItem.ID );
			if ( nextIdx < playList.Number_of_PlayItems - 1 )
			{
				result = (QuareTor.Objects.BD.PlayItem)playList.GetPlayItemByIdx( nextIdx + 1 );
			}
			return result;
		}

		/// <summary>
		/// 前のSubPlayItemを取得。
		/// </summary>
		/// <param name="subPlayItem">調べたいSubプレイアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <returns>前のSubPlayItem。</returns>
		private static SubPlayItem GetPrevSubPlayItem( SubPlayItem subPlayItem, PlayList playList )
		{
			SubPlayItem			result = null;
				// 値初期化
			SubPath				subPath = playList.GetSubPathByID( subPlayItem.ParentObjectID );
			if ( subPath != null )
			{
				int					prevIdx = subPath.GetSubPlayItemIdxByID( subPlayItem.ID );
				if ( 0 < prevIdx )
				{
					result = subPath.GetSubPlayItemByIdx( prevIdx - 1);
				}
			}
			return result;
		}

		/// <summary>
		/// 次のSubPlayItemを取得。
		/// </summary>
		/// <param name="subPlayItem">調べたいSubプレイアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <returns>次のSubPlayItem。</returns>
		private static SubPlayItem GetNextSubPlayItem( SubPlayItem subPlayItem, PlayList playList )
		{
			SubPlayItem			result = null;
				// 値初期化
			SubPath				subPath = playList.GetSubPathByID( subPlayItem.ParentObjectID );

			if ( subPath != null )
			{
				int					prevIdx = subPath.GetSubPlayItemIdxByID( subPlayItem.ID );
				if ( prevIdx < subPath.Number_of_SubPlayItems - 1 )
				{
					result = subPath.GetSubPlayItemByIdx( prevIdx + 1 );
				}
			}
			return result;
		}
		
		/// <summary>
		/// Seamlessの時Clip再生限界値チェック。
		/// </summary>
		/// <param name="playItem">チェックプレイアイテム。</param>
		/// <param name="prevPlayItem">この前のプレイアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <param name="retList">返されるリスト。</param>
		private static void CheckSeamlessPI( PlayItem playItem, PlayItem prevPlayItem, PlayList playList, ProjectMng pmg, ref ArrayList retList )
		{
			// Plain seamless joins require IN at the clip's first picture, and on every angle for
			// multi-angle items.
			if ( playItem.Connection_condition == ConnectionCondition.Seamless )
			{
					//InTimeが最初の画にあるかどうかチェック。
				if ( !IsStartTimeInClipVideo( playItem, pmg ) )
				{
					retList.Add( SetInOutResult.Warning_ConnectionPIInTimeIsClipStartTime );
				}

					//InTimeが最初の画にあるかどうかチェック（All Video）。
				if ( playItem.Is_multi_angle && !IsStartTimeInClipVideoForAngle( playItem, pmg ) )
				{
					retList.Add( SetInOutResult.Warning_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime );
				}
			}
			else if ( playItem.Connection_condition == ConnectionCondition.SeamlessConcatenated )
			{
					//MultiAngleチェック。
				if ( prevPlayItem.Is_multi_angle || playItem.Is_multi_angle )
				{
					retList.Add( SetInOutResult.Warning_PrePIOrConnectionPIIsNotMaltiAngle );
				}

					//InTimeが最初の画にあるかどうかチェック。
				if ( !IsStartTimeInClipVideo( playItem, pmg ) )
				{
					retList.Add( SetInOutResult.Warning_ConnectionPIInTimeIsClipStartTime );
				}
				else
				{
					// The GOP test runs only for single-angle items whose IN is already at the
					// clip start.
					if ( !playItem.Is_multi_angle && !IsInTimeOfPlayItemOnGOP( playItem, pmg ) )
					{
						retList.Add( SetInOutResult.Warning_ConnectionPIInTimeIsGop );
					}
				}
			}

				// ConnectionPIの再生時間チェック
			AuthAppResult		result = CheckConnectionPresentationTime( prevPlayItem, playItem, playList );
			if ( !result.IsResultSuccess )
			{
				retList.Add( SetInOutResult.Warning_ConnectionPIPlayingIntervalLessThan3Sec );
			}
		}

		/// <summary>
		/// Seamlessの時Clip再生限界値チェック。
		/// </summary>
		/// <param name="playItem">チェックプレイアイテム。</param>
		/// <param name="nextPlayItem">この次のプレイアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <param name="retList">返されるリスト。</param>
		private static void CheckSeamlessPrePI( PlayItem playItem, PlayItem nextPlayItem, PlayList playList, ProjectMng pmg, ref ArrayList retList )
		{
			if ( nextPlayItem.Connection_condition == ConnectionCondition.Seamless )
			{
					//OutTimeが最終の画にあるかどうかチェック。
				if ( !IsEndTimeInClipVideo( playItem, pmg ) )
				{
					retList.Add( SetInOutResult.Warning_PrePIOutTimeIsClipEndTime );
				}

					// OutTimeが最終の画にあるかどうかチェック（All Video）。
				if ( playItem.Is_multi_angle && !IsEndTimeInClipVideoForAngle( playItem, pmg ) )
				{
					retList.Add( SetInOutResult.Warning_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime );
				}
			}
			else if ( nextPlayItem.Connection_condition == ConnectionCondition.SeamlessConcatenated )
			{
					// MultiAngleのチェック。
				if ( playItem.Is_multi_angle || nextPlayItem.Is_multi_angle )
				{
					retList.Add( SetInOutResult.Warning_PrePIOrConnectionPIIsNotMaltiAngle );
				}

					// OutTimeが最終の画にあるかどうかチェック。
				if ( !IsEndTimeInClipVideo( playItem, pmg ) )
				{
					retList.Add( SetInOutResult.Warning_PrePIOutTimeIsClipEndTime );
				}
				else
				{
					if ( !playItem.Is_multi_angle && !IsOutTimeOfPlayItemOnGOP( playItem, pmg ) )
					{
						retList.Add( SetInOutResult.Warning_PrePIOutTimeIsGop );
					}
				}
			}

				// ConnectionPIの再生時間チェック
			AuthAppResult		result = CheckConnectionPresentationTime( playItem, nextPlayItem, playList );
			if ( !result.IsResultSuccess )
			{
				retList.Add( SetInOutResult.Warning_ConnectionPIPlayingIntervalLessThan3Sec );
			}
		}

		/// <summary>
		/// Seamlessの時Clip再生限界値チェック。
		/// </summary>
		/// <param name="subPlayItem">チェックSub Playアイテム。</param>
		/// <param name="preSubPlayItem">この前Sub Playアイテム。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <param name="pmg">プロジェクト管理クラス。</param>
		/// <param name="list">返されるリスト。</param>
		private static void CheckSeamlessSPI( SubPlayItem subPlayItem, SubPlayItem preSubPlayItem, PlayList playList, ProjectMng pmg, ref ArrayList list )
		{
			if ( subPlayItem.Sp_Connection_Condition == SpConnectionCondition.Seamless )
			{
					// 同じ同期PIに属している場合のチェック

				PlayItem	parentPlayItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );
				if ( parentPlayItem == null )
				{
					SetInOutResult		result = SetInOutResult.Error;
					list.Add( result );
					return;
				}
				// Two seamless SubPlayItems on the same sync PlayItem must meet exactly, with the
				// earlier one ending at its clip end and the later one starting at its clip start.
				// Both are measured on the 90 kHz clock.
				if ( subPlayItem.Sync_PlayItem_id == preSubPlayItem.Sync_PlayItem_id )
				{
					ClipInfo	syncClip = (ClipInfo)pmg.GetClipInfo( parentPlayItem.ClipInfoID );
					if ( syncClip == null )
					{
						SetInOutResult		result = SetInOutResult.Error;
						list.Add( result );
						return;
					}

					ClipInfo	preSubClip = (ClipInfo)pmg.GetClipInfo( preSubPlayItem.ClipInfoID );
					ArrayList	indexListList = GetUsedStreamList( pmg, preSubPlayItem, 0 );
					ClipStreamInfo	streamInfo = null;
					// The earlier item's end is measured against the sync PlayItem's clip so that
					// audio-led durations can take the video frame rate.
					ulong		preEndTime = GetPresentationEndTime( preSubClip, syncClip, indexListList, true, out streamInfo );
		
					if ( preSubPlayItem.SubPlayItem_OUT_time*2 != preEndTime )
					{
						SetInOutResult		result = SetInOutResult.Warning_PreSPIOutTimeIsClipEndTime;
						list.Add( result );
					}

					ClipInfo	nowSubClip = (ClipInfo)pmg.GetClipInfo( subPlayItem.ClipInfoID );
					indexListList = GetUsedStreamList( pmg, subPlayItem, 0 );
					ulong		nowStartTime = GetPresentationStartTime( parentPlayItem, nowSubClip, indexListList, true, out streamInfo );

					if ( subPlayItem.SubPlayItem_IN_time*2 != nowStartTime )
					{
						SetInOutResult		result = SetInOutResult.Warning_ConnectionSPIInTimeIsClipStartTime;
						list.Add( result );
					}
				}
				else
				{
						// SPIの同期PIがSeamlessConnectionの場合、Sync_start_PTSをチェック
					if ( parentPlayItem.Connection_condition == ConnectionCondition.Seamless )
					{
						if ( subPlayItem.Sync_start_PTS_of_PlayItem != 0 )
						{
							SetInOutResult		result = SetInOutResult.Warning_SPISyncStartPtsOfPlayItemIsPIInTime;
							list.Add( result );
						}
					}
				}
			}

				// ConnectionSPIの再生時間チェック
			SubPath		subPath = playList.GetSubPathByID( subPlayItem.ParentObjectID );
			if ( null == subPath )
			{
				SetInOutResult		result = SetInOutResult.Error;
				list.Add( result );
				return;
			}

			AuthAppResult	appResult = CheckSpConnectionPresentationTime( preSubPlayItem, subPlayItem, subPath );
			if ( !appResult.IsResultSuccess )
			{
				SetInOutResult	result2 = SetInOutResult.Warning_ConnectionSPIPlayingIntervalLessThan3Sec;
				list.Add( result2 );
			}

		}

		#endregion

		#region エラーチェックなどの上位メソッド

		/// <summary>
		/// クリップからフレームレートを取得。
		/// </summary>
		/// <param name="clip">クリップ</param>
		/// <returns>フレームレート</returns>
		public static TCFrameMode GetFrameMode( ClipInfo clip )
		{
			TCFrameMode				rate = (TCFrameMode)(-1);
			if ( clip.HasAnyStream )
			{
				ClipStreamInfo			csInf = null;
				// The rate comes from the first stream found in this order: primary video,
				// secondary video, primary audio, secondary audio, PG, IG, TextST.
				if ( clip.VideoStreamNum > 0 )
				{
					csInf = clip.GetClipStreamInfo( ClipStreamType.Video, 0 );
				}
				if ( null == csInf && clip.SecondaryVideoStreamNum > 0 )
				{
					for ( int clipCounter = 0; clipCounter < clip.SecondaryVideoStreamNum; clipCounter ++ )
					{
						csInf = clip.GetClipStreamInfo( ClipStreamType.SecondaryVideo, clipCounter );
						if ( null != csInf )
						{
							break;
						}
					}
				}
				if ( null == csInf && clip.PrimaryAudioStreamNum > 0 )
				{
					for ( int clipCounter = 0; clipCounter < clip.PrimaryAudioStreamNum; clipCounter ++ )
					{
						csInf = clip.GetClipStreamInfo( ClipStreamType.PrimaryAudio, clipCounter );
						if ( null != csInf )
						{
							break;
						}
					}
				}
				if ( null == csInf && clip.SecondaryAudioStreamNum > 0 )
				{
					for ( int clipCounter = 0; clipCounter < clip.SecondaryAudioStreamNum; clipCounter ++ )
					{
						csInf = clip.GetClipStreamInfo( ClipStreamType.SecondaryAudio, clipCounter );
						if ( null != csInf )
						{
							break;
						}
					}
				}
				if ( null == csInf && clip.PGStreamNum > 0 )
				{
					for ( int clipCounter = 0; clipCounter < clip.PGStreamNum; clipCounter ++ )
					{
						csInf = clip.GetClipStreamInfo( ClipStreamType.PG, clipCounter );
						if ( null != csInf )
						{
							break;
						}
					}
				}
				if ( null == csInf && clip.IGStreamNum > 0 )
				{
					for ( int clipCounter = 0; clipCounter < clip.IGStreamNum; clipCounter ++ )
					{
						csInf = clip.GetClipStreamInfo( ClipStreamType.IG, clipCounter );
						if ( null != csInf )
						{
							break;
						}
					}
				}
				if ( null == csInf && clip.TextSTStreamNum > 0 )
				{
					for ( int clipCounter = 0; clipCounter < clip.TextSTStreamNum; clipCounter ++ )
					{
						csInf = clip.GetClipStreamInfo( ClipStreamType.TextST, clipCounter );
						if ( null != csInf )
						{
							break;
						}
					}
				}
				if ( null != csInf )
				{
					rate = GetFrameModeFromStreamInfo( csInf );
				}
			}
			return rate;
		}

		/// <summary>
		/// 指定された値から前アイテムと次アイテムの関係時間チェック。
		/// </summary>
		/// <param name="playItem">チェックプレイアイテム。</param>
		/// <param name="nextPlayItem">次のプレイアイテム。</param>
		/// <param name="playList">プレイリスト</param>
		/// <returns>関係時間チェックの判定結果。</returns>
		public static AuthAppResult CheckConnectionPresentationTime( PlayItem playItem, PlayItem nextPlayItem, PlayList playList )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);

				// 引数の関連オブジェクトのnullチェック
			if ( null == playItem || null == nextPlayItem || null == playList )
			{
				return appResult;
			}

			if ( playItem.Connection_condition != ConnectionCondition.NotSeamless )
			{
				uint		maxTime = 135000;
					//次ののアイテムの情報が存在しない場合、メソッドを抜ける。
				if ( null != nextPlayItem )
				{
					int		prevIdx = (int)playList.GetPlayItemIndex( playItem.ID );
					int		nextIdx = (int)playList.GetPlayItemIndex( nextPlayItem.ID );
					// Only a directly following pair is measured. The rule applies when both items
					// share the same connection condition and the first lasts under 135000 ticks
					// (3 seconds at 45 kHz).
					if ( prevIdx+1 != nextIdx )
					{
						return appResult;
					}
					if ( nextPlayItem.Connection_condition == playItem.Connection_condition )
					{
						if ( playItem.OUT_time-playItem.IN_time < maxTime )
						{
							appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_TimeOfBetweenPlayItemIsBelow3second;
						}
					}
				}
			}

			return appResult;
		}

		/// <summary>
		/// 指定された値前Subと次のSubアイテムの関係時間チェック。
		/// </summary>
		/// <param name="subPlayItem">チェックプレイアイテム。</param>
		/// <param name="nextSubPlayItem">次のSubPlayItem</param>
		/// <param name="subPath">SubPath</param>
		/// <returns>関係時間チェックの判定結果。</returns>
		public static AuthAppResult CheckSpConnectionPresentationTime( SubPlayItem subPlayItem, SubPlayItem nextSubPlayItem, SubPath subPath )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);

				// 引数の関連オブジェクトのnullチェック
			if ( null == subPlayItem || null == nextSubPlayItem || null == subPath )
			{
				return appResult;
			}

			if ( subPlayItem.Sp_Connection_Condition != SpConnectionCondition.NotSeamless )
			{
				uint		maxTime = 135000;
					//次ののアイテムの情報が存在しない場合、メソッドを抜ける。
				if ( null != nextSubPlayItem )
				{
					int		prevIdx = (int)subPath.GetSubPlayItemIdxByID( subPlayItem.ID );
					int		nextIdx = (int)subPath.GetSubPlayItemIdxByID( nextSubPlayItem.ID );
					// Same 3-second rule for SubPlayItems: neighbours only, same connection
					// condition, and only the first item's length is measured.
					if ( prevIdx+1 != nextIdx )
					{
						return appResult;
					}
					if ( nextSubPlayItem.Sp_Connection_Condition == subPlayItem.Sp_Connection_Condition )
					{
						if ( subPlayItem.SubPlayItem_OUT_time-subPlayItem.SubPlayItem_IN_time < maxTime )
						{
							appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemPlayingIntervalLessThan3Sec;
						}
					}
				}
			}
			return appResult;
		}

		/// <summary>
		/// 指定された値前Subと次のSubアイテムの時間ギャップ時間チェック。
		/// </summary>
		/// <param name="subPlayItem">チェック対象のSubPlayItem</param>
		/// <param name="prevSubPlayItem">比較先のSubPlayItem</param>
		/// <param name="subPath">SubPath</param>
		/// <returns>チェック結果</returns>
		public static AuthAppResult CheckSpConnectionNoGapTime( SubPlayItem subPlayItem, SubPlayItem prevSubPlayItem, SubPath subPath )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);

				//チェックなにもなし
			if ( null == subPlayItem || null == prevSubPlayItem || null == subPath )
			{
				return appResult;
			}

				//隣り合っているかチェック
			int		nowIdx = (int)subPath.GetSubPlayItemIdxByID( subPlayItem.ID );
			int		prevIdx = (int)subPath.GetSubPlayItemIdxByID( prevSubPlayItem.ID );
			// Only directly neighbouring items in the same sub path are compared. Any other pair
			// passes unchecked.
			if ( nowIdx-1 != prevIdx )
			{
					//チェックなにもなし
				return appResult;
			}

				// Syncチェック
			if ( subPlayItem.Sync_PlayItem_id == prevSubPlayItem.Sync_PlayItem_id )
			{
				uint		prevEnd = prevSubPlayItem.Sync_start_PTS_of_PlayItem + (prevSubPlayItem.SubPlayItem_OUT_time-prevSubPlayItem.SubPlayItem_IN_time);
				// Within one sync PlayItem, a join with no gap must use Seamless2, and a join with
				// a gap must not use it. Either mismatch fails.
				if ( ( ( prevEnd == subPlayItem.Sync_start_PTS_of_PlayItem ) 
					&& ( subPlayItem.Sp_Connection_Condition != SpConnectionCondition.SeamlessConcatenated ) )
					|| ( ( prevEnd != subPlayItem.Sync_start_PTS_of_PlayItem )
					&& ( subPlayItem.Sp_Connection_Condition == SpConnectionCondition.SeamlessConcatenated ) ) )
				{
					appResult.Code = AuthAppResultCode.VRFY_MultiSubPlayItemNoInterval_Is_SeamlessConcatenated;
				}
			}

			return appResult;
		}
		/// <summary>
		/// 指定された前と次のアイテムのマルチアングル構造チェック。
		/// </summary>
		/// <param name="playItem">チェックプレイアイテム。</param>
		/// <param name="prevPlayItem">指定された前のPlayItem。</param>
		/// <param name="playList">プレイリスト。</param>
		/// <returns>マルチアングル構造チェックの判定結果。</returns>
		public static AuthAppResult CheckConnectionMultiAngleStructure( PlayItem playItem, PlayItem prevPlayItem, PlayList playList )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);
			if ( playItem.Connection_condition == ConnectionCondition.SeamlessConcatenated )
			{
					// 前のプレイアイテムか自身がマルチアングルかのチェック。
				if ( prevPlayItem.Is_multi_angle || playItem.Is_multi_angle )
				{
					appResult.Code = AuthAppResultCode.VRFY_PlayItem_InvalidINOUTtime_PrePIOrConnectionPIIsNotMaltiAngle;
				}
			}
			return appResult;
		}

		/// <summary>
		/// 同期PlayItemとSubPlayItemの接続条件の一致チェック。
		/// </summary>
		/// <param name="subPlayItem">チェック対象のSubPlayItem</param>
		/// <param name="subPath">チェック対象のSubPlayItemが参照するSubPath</param>
		/// <param name="playItem">上記SubPlayItemが参照するPlayItem</param>
		/// <param name="playList">プレイリスト構造体</param>
		/// <returns>チェック結果</returns>
		public static AuthAppResult CheckSpConnectionWithSyncPlayItem( SubPlayItem subPlayItem, SubPath subPath, PlayItem playItem, PlayList playList )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);

				// 引数の関連オブジェクトのnullチェック
			if ( subPlayItem == null || subPath == null || playItem == null || playList == null )
			{
				return appResult;
			}

			// Only the first SubPlayItem synced to the given PlayItem has to match that PlayItem's
			// connection condition. All other pairs pass.
			if ( subPlayItem.Sync_PlayItem_id != playList.GetPlayItemIndex( playItem.ID ) 
				|| subPath.GetSubPlayItemIdxSameSyncPI( subPlayItem.ID ) != 0 )
			{
				return appResult;
			}

			// The mapping is non-seamless to non-seamless, seamless to Seamless, and multi-angle
			// seamless to Seamless2. Conditions not listed pass.
			switch ( playItem.Connection_condition )
			{
				case ConnectionCondition.NotSeamless :
					if (subPlayItem.Sp_Connection_Condition != SpConnectionCondition.NotSeamless)
					{
						appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless;
						return appResult;
					}
					break;
				case ConnectionCondition.Seamless :
					if (subPlayItem.Sp_Connection_Condition != SpConnectionCondition.Seamless)
					{
						appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless;
						return appResult;
					}
					break;
				case ConnectionCondition.SeamlessConcatenated :
					if (subPlayItem.Sp_Connection_Condition != SpConnectionCondition.SeamlessConcatenated)
					{
						appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated;
						return appResult;
					}
					break;
			}

			return appResult;
		}

		#endregion
		
		#region 拡張メタデータ関連チェック
		/// <summary>
		/// 指定された前プレイアイテムと次プレイアイテム PiPのコネクションを確認。
		/// </summary>
		/// <param name="playList">指定されたプレイリスト。</param>
		/// <param name="prevPlayItem">指定された前のPlayItem</param>
		/// <param name="playItem">指定されたPlayItem</param>
		/// <returns>チェック結果</returns>
		public static AuthAppResult CheckPipMetadataBetweenPlayItemsConnectedSeamless( PlayList playList, PlayItem prevPlayItem, PlayItem playItem )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);

			if (playItem.Connection_condition == ConnectionCondition.NotSeamless)
			{
				return appResult;
			}

				// Secondary Video がない場合はチェックしない
			if ( prevPlayItem.Numbre_of_secondary_video_stream_entries == 0 
					|| playItem.Numbre_of_secondary_video_stream_entries == 0 )
			{
				return appResult;
			}
			
				// 拡張データのLuma-Keyingチェック
			appResult = IsSameLumaKeying( playList, prevPlayItem, playItem );
			return appResult;
		}
		/// <summary>
		/// 拡張データのLuma-Keyingチェック。
		/// </summary>
		/// <param name="playList">指定されたプレイリスト。</param>
		/// <param name="prevPlayItem">指定された前のPlayItem</param>
		/// <param name="playItem">指定されたPlayItem</param>
		/// <returns>チェック結果</returns>
		private static AuthAppResult IsSameLumaKeying( PlayList playList, PlayItem prevPlayItem, PlayItem playItem )
		{
			AuthAppResult		appResult = new AuthAppResult(AuthAppResultCode.Success);

			int		prevIdx = (int)playList.GetPlayItemIndex( prevPlayItem.ID );
			int		nowIdx = (int)playList.GetPlayItemIndex( playItem.ID );

			int		maxStreamNum = 0;

			if ( prevPlayItem.Numbre_of_secondary_video_stream_entries > playItem.Numbre_of_secondary_video_stream_entries )
			{
				maxStreamNum = (int)prevPlayItem.Numbre_of_secondary_video_stream_entries;
			}
			else
			{
				maxStreamNum = (int)playItem.Numbre_of_secondary_video_stream_entries;
			}

			PipMetadata			pm = (PipMetadata)playList.ExtensionData;

			// Slots up to the larger entry count are walked. A slot missing on either side is
			// skipped.
			for ( int pipNum = 0; pipNum < maxStreamNum; pipNum++ )
			{
				PipMetadata.PipBlockHeader	prevInfo = pm.GetPiPInfo( prevIdx, pipNum );
				PipMetadata.PipBlockHeader	nowInfo = pm.GetPiPInfo( nowIdx, pipNum );

				if ( prevInfo != null && nowInfo != null )
				{
					// A change in luma key use and a change in its upper limit both report the
					// same result.
					if (prevInfo.IsLumaKey != nowInfo.IsLumaKey)
					{
						appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP;
						break;
					}

					if (prevInfo.UpperLimitLumaKey != nowInfo.UpperLimitLumaKey)
					{
						appResult.Code = AuthAppResultCode.VRFY_InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP;
						break;
					}
				}
			}

			return appResult;
		}
		#endregion

		#region PlayListID取得メソッド

		/// <summary>
		/// ClipInfo が所属するPlayListIDの取得
		/// </summary>
		/// <param name="refClip">ClipInfo</param>
		/// <returns>PlayListIDのリスト</returns>
		public static ArrayList GetPlayListIDsByRefClip( ClipInfo refClip )
		{
			ArrayList		refList = new ArrayList();

			// Each PlayList ID is listed once, even when several items in it use the clip.
			foreach ( ClipInfo.RefPlayItemInfo playItem in refClip.AllPlayItemRefs )
			{
				if ( !refList.Contains( playItem.PlayListID ) )
				{
					refList.Add( playItem.PlayListID );
				}
			}
			foreach ( ClipInfo.RefSubPlayItemInfo playItem in refClip.AllSubPlayItemRefs )
			{
				if ( !refList.Contains( playItem.PlayListID ) )
				{
					refList.Add( playItem.PlayListID );
				}
			}

			return refList;
		}

		#endregion

	}
}
