/*
 * Decides which clip infos in a removal request may be removed, by following their references from
 * play items, angles and sub play items in the playlists that use them. CanRemoveClipFromItem runs
 * four passes: per-clip reference checks through the CanRemoveClipFrom helpers, then a cross-check
 * that every companion clip a removable clip drags along is also being removed, then a sub play
 * item pass, then a pass over play items with synchronized sub play items. Each rejected clip is
 * recorded in the caller's unremovableObjTable and taken out of the working ID lists. The caller's
 * lists collect the playlists, clip infos and sub play items involved. Rejections are reported
 * through the table and the log; false is returned when input is null, a lookup fails or a helper
 * returns false.
 */
using System;
using System.IO;
using System.Collections;

using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Library.BD;
using QuareTor.Client.ProjectManager;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// Clip 削除時の参照チェックを行います。
	/// </summary>
	public partial class StreamCheckRoutine
	{
		//--------------------------------------
		#region - BoardSeriesStd_Std -

		/******************** CanRemoveClipFromItem ********************
		 *
		 * 削除対象 ClipInfo が PlayItem / SubPlayItem から削除できるかを検査する。
		 *
		 * １．各 ClipInfo について PlayItem と SubPlayItem の参照を検査し、
		 *     削除不可のものは unremovableObjTable に登録する。
		 *
		 * ２．他の Clip から参照されている ClipInfo について、
		 *     参照元もすべて削除対象かどうかを検査する。
		 *
		 * ３．SubPlayItem の削除可否を検査する。
		 *
		 * ４．同期 SubPlayItem を持つ PlayItem の削除可否を検査する。
		 *
		 * 最後に、削除不可の ClipInfo を clipInfoList から取り除く。
		*/
		public static bool CanRemoveClipFromItem(
			RemoveObjectData	removeObjectData,
			Hashtable			unremovableObjTable,
			ref ArrayList		playListList,
			ref ArrayList		clipInfoList,
			ref ArrayList		subPlayItemList,
			ProjectMng			pmng		)
		{
			// Any null argument is logged as an application error, and the check aborts before
			// anything is added to the caller's lists.
			if( removeObjectData == null || unremovableObjTable == null || playListList == null || clipInfoList == null || subPlayItemList == null || pmng == null )	{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// 今回指定された削除Object
			ArrayList clipInfoIDList = new ArrayList();
			// Collects the ObjectID of every entry in RemoveObjList; this list shrinks as clips
			// are rejected, and later passes test membership against it.
			if( AddDataForRemoveClipFromItem( removeObjectData.RemoveObjList, ref clipInfoIDList ) == false )
				return false;

			// 参照を持つClipInfo ID
			ArrayList relatedClipInfoIDList = new ArrayList();

			// 参照リスト
			Hashtable removableClipInfoTable = new Hashtable();

			// 参照リスト（syncSPIが参照対象）
			Hashtable related0ClipInfoTable = new Hashtable();

			// 再アロケートによる処理速度低下のことを考えて、fastTable を作る
			Hashtable fastTable = new Hashtable();

			// 参照PlayList はほとんどの場合、一個で済みますので RAMの割当ての再アロケートを考えて、Hashtable に対応づける
			Hashtable playListTable = new Hashtable();

			// These flags record whether a clip passed the play item or the sub play item check,
			// and they select which of passes three and four run.
			bool isExistClipInRefPlayItem = false;
			bool isExistClipInRefSubPlayItem = false;

			//-----------------------------------------------------------
			// １．依存関係を検出する
			//
			//   playItem の参照検出
			//   subPlayItem の参照検出
			//
			for( int i = 0; i<clipInfoIDList.Count; i++  )
			{
				// A clip ID that the project manager cannot resolve aborts the whole check, even
				// if earlier clips were already appended to clipInfoList.
				long clipinfoID = (long)clipInfoIDList[i];
				ClipInfo clipInfo = (ClipInfo)pmng.GetClipInfo( clipinfoID );
				if( clipInfo == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// removableClipInfoList gathers the IDs of other clips that must be removed
				// together with this one; both reference checks share it, so one list covers play
				// item and sub play item references.
				ArrayList removableClipInfoList = new ArrayList();
				// The helpers report a rejection only by adding this clip to unremovableObjTable,
				// so a count larger than this snapshot after a call means the clip was rejected.
				int cnt = unremovableObjTable.Count;

				if( clipInfo.IsUsedByPlayItem )
				{
					ArrayList syncSpiIDList = new ArrayList();
					// syncSpiIDList receives the sub play items tied to the play items that use
					// this clip; a false return here means a lookup failed, not that the clip was
					// rejected.
					if( CanRemoveClipFromPlayItem( unremovableObjTable, clipInfo, clipInfoIDList, playListTable, ref playListList, ref removableClipInfoList, ref syncSpiIDList, pmng ) == false )
						return false;

					// 削除不可
					if( cnt < unremovableObjTable.Count )
					{
						// A rejected clip is taken out of clipInfoIDList and is never appended to
						// clipInfoList; i is stepped back so the element that moved into slot i is
						// not skipped.
						clipInfoIDList.RemoveAt( i );
						i--;
						continue;
					}

					// Clips whose play items have related sub play items are remembered with those
					// sub play item IDs for pass four.
					if( 0 < syncSpiIDList.Count )
					{
						relatedClipInfoIDList.Add( clipInfo.ID );
						related0ClipInfoTable.Add( clipInfo.ID, syncSpiIDList );
					}

					// 外部参照Set
					isExistClipInRefPlayItem = true;
				}

				// A clip can be used by both play items and sub play items. cnt still holds the
				// count from before the play item check, which stays valid because a play item
				// rejection has already left through continue.
				if( clipInfo.IsUsedBySubPlayItem )
				{
					if( CanRemoveClipFromSubPlayItem( unremovableObjTable, clipInfo, clipInfoIDList, playListTable, ref playListList, ref removableClipInfoList, pmng ) == false )
						return false;

					// 削除不可
					if( cnt < unremovableObjTable.Count )
					{
						clipInfoIDList.RemoveAt( i );
						i--;
						// A rejection here undoes the pass-four entry made above for the same
						// clip; IndexOf and RemoveAt drop only the first occurrence in
						// relatedClipInfoIDList.
						if( relatedClipInfoIDList.Contains( clipInfo.ID ) )
						{
							int idx = relatedClipInfoIDList.IndexOf( clipInfo.ID );
							relatedClipInfoIDList.RemoveAt( idx );
							related0ClipInfoTable.Remove( clipInfo.ID );
						}
						continue;
					}

					// 外部参照Set
					isExistClipInRefSubPlayItem = true;
				}

				// Remove 可能と分かったので、これから相手チェックするデータを抜き出す
				if( 0 < removableClipInfoList.Count )
				{
					// The clip ID can go into relatedClipInfoIDList a second time here if it was
					// already added with sync sub play items.
					relatedClipInfoIDList.Add( clipInfo.ID );
					removableClipInfoTable.Add( clipInfo.ID, removableClipInfoList );
				}

				// fastTable maps the clip ID to its slot in clipInfoList. The slot is read before
				// Add, so it stays right when the caller's list already holds entries: with two
				// entries present, the first accepted clip maps to 2. Hashtable.Add throws on a
				// repeated key, so a clip ID listed twice in the request makes this line throw.
				fastTable.Add( clipInfo.ID, clipInfoList.Count );
				clipInfoList.Add( clipInfo );
			}

			//-----------------------------------------------------------
			// ２．前段階で作成したデータに対して、
			//     参照元もすべて削除対象かどうかを検査する
			//
			for( int i=0; i<relatedClipInfoIDList.Count; i++ )
			{
				// Only clips that recorded companion clips in removableClipInfoTable are checked
				// here; IDs present only for sync sub play items are skipped.
				long clipInfoID = (long)relatedClipInfoIDList[i];
				if( removableClipInfoTable.ContainsKey( clipInfoID ) == false )
					continue;

				ArrayList refClipInfoIDList = (ArrayList)removableClipInfoTable[ clipInfoID ];
				// A false result means some companion clip is not in the current removal list; the
				// IDs left in refClipInfoIDList after the call are the ones printed below.
				if( IsContainedRemoveObjectID( clipInfoIDList, ref refClipInfoIDList ) == false )
				{
					ClipInfo clipInfo = (ClipInfo)clipInfoList[ (int)fastTable[ clipInfoID ] ];
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipRefByOtherClip, clipInfo.ID, clipInfo.Name );
					LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_Common_FollowingMessage );
					for( int k=0; k<refClipInfoIDList.Count; k++ )
					{
						long refClipInfoID = (long)refClipInfoIDList[k];
						string name = pmng.GetObjectName( refClipInfoID );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Normal,  ErrMsg.ErrStr_CannotRemoveClipRefByOtherClip_ClipInfo, refClipInfoID, name );
					}

					// The clip stays in clipInfoList for now; the final loop removes it because it
					// is now in unremovableObjTable.
					int curIdx = clipInfoIDList.IndexOf( clipInfo.ID );
					clipInfoIDList.RemoveAt( curIdx );

					unremovableObjTable.Add( clipInfo.ID, clipInfo.ObjectType );

					// Removing entry i and stepping i back keeps the scan aligned;
					// related0ClipInfoTable is cleared too, so pass four no longer reports this
					// clip.
					relatedClipInfoIDList.RemoveAt( i );
					removableClipInfoTable.Remove( clipInfo.ID );	// テーブルから該当する対データを破棄
					if( related0ClipInfoTable.ContainsKey( clipInfo.ID ) )
						related0ClipInfoTable.Remove( clipInfo.ID );	// 削除する
					i--;
				}
			}

			//-----------------------------------------------------------
			// ３．SubPlayItem により参照を抱える場合があるので、
			//     そういうClip削除に係るデータを抜き出す
			//
			ArrayList syncPlayItemIDList = new ArrayList();
			if( isExistClipInRefSubPlayItem )
			{
				// AddDataForRemoveSubPlayItemByRemovingClip fills syncPlayItemIDList and
				// subPlayItemList from the accepted clips. CanRemoveSubPlayItemByRemovingClip then
				// prunes both lists and may reject more clips, updating clipInfoIDList and the
				// pass-four data.
				if( AddDataForRemoveSubPlayItemByRemovingClip( fastTable, clipInfoList, playListTable, playListList, clipInfoIDList, ref syncPlayItemIDList, ref subPlayItemList ) == false )
					return false;

				//-----------------------------------------------------------
				// SubPlayItem を削除できるかどうかチェックし、
				// 削除できない場合は unremovableObjTable へ処理
				if( CanRemoveSubPlayItemByRemovingClip( unremovableObjTable, playListList, related0ClipInfoTable, ref relatedClipInfoIDList, ref clipInfoIDList, ref syncPlayItemIDList, ref subPlayItemList, pmng ) == false )
					return false;

			}

			//-----------------------------------------------------------
			// ４．同期SubPlayItem を持つ PlayItem をチェックする
			if( isExistClipInRefPlayItem && isExistClipInRefSubPlayItem && 0 < syncPlayItemIDList.Count )
			{
				// With both kinds of reference and a non-empty syncPlayItemIDList, the
				// synchronized play items are checked by
				// CanRemoveClipFromPlayItemSyncBySubPlayItem with the same tables.
				if( CanRemoveClipFromPlayItemSyncBySubPlayItem( unremovableObjTable, syncPlayItemIDList, related0ClipInfoTable, ref relatedClipInfoIDList, ref clipInfoIDList, pmng ) == false )
					return false;
			}
			else if( isExistClipInRefPlayItem ) {
				// This branch also runs when both flags are set but pass three left
				// syncPlayItemIDList empty. Every clip still in related0ClipInfoTable is then
				// rejected and logged with its related sub play item IDs.
				for( int i=0; i<relatedClipInfoIDList.Count; i++ ) {
					long clipInfoID = (long)relatedClipInfoIDList[i];
					if( related0ClipInfoTable.ContainsKey( clipInfoID ) )
					{
						ArrayList errList = (ArrayList)related0ClipInfoTable[ clipInfoID ];
						string name = pmng.GetObjectName( clipInfoID );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem, clipInfoID, name );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_Common_FollowingMessage );
						for( int j=0; j<errList.Count; j++ )
						{
							long cid = (long)errList[j];
							name = pmng.GetObjectName( cid );
							LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem_SubPlayItemInfo, cid, name );
						}
						
						// The rejected clip leaves the working list, and entry i of
						// relatedClipInfoIDList is dropped with i stepped back, so no entry is
						// skipped.
						int idx = clipInfoIDList.IndexOf( clipInfoID );
						clipInfoIDList.RemoveAt( idx );
						unremovableObjTable.Add( clipInfoID, ObjectType.ClipInfo );
						
						relatedClipInfoIDList.RemoveAt( i );
						related0ClipInfoTable.Remove( clipInfoID );
						
						i--;
					}
				}
			}
			
			//---------------------------------------

			for( int i=0; i<clipInfoList.Count; i++ )
			{
				ClipInfo obj = (ClipInfo)clipInfoList[i];
				// Every clip in clipInfoList that ended up in unremovableObjTable is removed here.
				// This includes clips rejected by passes two to four after being appended, and any
				// matching entries the caller passed in.
				if( unremovableObjTable.ContainsKey( obj.ID ) ) {
					clipInfoList.RemoveAt( i );
					i--;
				}
			}
			// True only means the check completed; rejected clips are known from
			// unremovableObjTable.
			return true;
		}

		/******************** AddDataForRemoveClipFromItem ********************/
		static bool AddDataForRemoveClipFromItem(ArrayList removeObjectList, ref ArrayList clipInfoIDList)
		{
			// Null input is logged as an application error. Entries of removeObjectList are cast
			// to ObjectInfo, so any other element type throws InvalidCastException.
			if( removeObjectList == null || clipInfoIDList == null )	{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// IDs are appended in request order, which sets the order in which pass one checks the
			// clips.
			for (int i = 0; i < removeObjectList.Count; i++) {
				ObjectInfo removeData = (ObjectInfo) removeObjectList[i];
				clipInfoIDList.Add (removeData.ObjectID);
			}
			return true;
		}

		/******************** CanRemoveClipFromPlayItem ********************/
		static bool CanRemoveClipFromPlayItem(Hashtable unremovableObjTable, ClipInfo clipInfo, ArrayList clipInfoIDList, Hashtable playListTable, ref ArrayList playListList, ref ArrayList refClipInfoIDList, ref ArrayList syncSpiIDList, ProjectMng pmng)
		{

			// canRemove turns false on a failed rule; the clip is entered in unremovableObjTable
			// once, after the loop, so one call never adds it twice.
			bool canRemove = true;		// default true
		
			PlayList plItem = null;
			// Each entry of AllPlayItemRefs names a playlist, a play item and an angle that use
			// this clip.
			for (int j=0; j < clipInfo.AllPlayItemRefs.Count; j++)
			{
				ClipInfo.RefPlayItemInfo refItemInfo = (ClipInfo.RefPlayItemInfo)clipInfo.AllPlayItemRefs[j];

				//-----------------
				int plListIdx;
				// playListTable maps a playlist ID to its index in playListList, so a playlist
				// shared by several references is fetched from the project manager only once.
				if( playListTable.ContainsKey( refItemInfo.PlayListID ) ) {
					plListIdx = (int)playListTable[ refItemInfo.PlayListID ];
					plItem = (PlayList)playListList[ plListIdx ];

				} else {
					plItem = (PlayList)pmng.GetPlayList( refItemInfo.PlayListID );
					if( plItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					playListTable.Add( plItem.ID, playListList.Count );
					playListList.Add( plItem );
				}
				//-----------------

				// 対象外のPlayListに含まれる場合は削除不可
				if( plItem.PlayListType != PlayList.PlayListTypes.SKB_AVCHD  )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromPlayItemInSKBPlayList, clipInfo.ID, clipInfo.Name );
					canRemove = false;
					// Once the playlist type rejects the clip, the remaining references are not
					// examined.
					break;
				}
			
				// アングル0の参照のみチェックする
				if( refItemInfo.AngleID == 0 )
				{
					// References at angles other than 0 get no play item or sub play item check
					// here; they only face the playlist type test above.
					PlayItem plyItem = plItem.GetPlayItemByID( refItemInfo.PlayItemID );
					if( plyItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// For a multi-angle play item, every angle's clip is added to
					// refClipInfoIDList, and all of them must be in clipInfoIDList. On failure the
					// loop does not break, so later references are still examined and may log
					// further errors.
					if( plyItem.Is_multi_angle )
					{
						if( IsAllowedToRemoveClipFromPlayItem( plyItem, clipInfoIDList, ref refClipInfoIDList ) == false )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromPlayItem_AngleExists, clipInfo.ID, clipInfo.Name, plyItem.ID, plyItem.Name );
							LogCtrl.OutPut( LogWindowType.Result, LogType.Normal,  ErrMsg.ErrStr_Common_FollowingMessage );
							for( int k=0; k<refClipInfoIDList.Count; k++ )
							{
								long refClipInfoID = (long)refClipInfoIDList[k];
								string name = pmng.GetObjectName( refClipInfoID );
								LogCtrl.OutPut( LogWindowType.Result, LogType.Normal,  ErrMsg.ErrStr_CannotRemoveClipRefByOtherClip_ClipInfo, refClipInfoID, name );
							}
							canRemove = false;
						}
					}

					// The sync sub play item lookup is skipped once the clip is rejected, and for
					// playlists without sub paths.
					if( canRemove && 0 < plItem.Number_of_SubPaths )
					{
						if( GetSubPlayItemIDListRelatedToPlayItem( plItem, plyItem, ref syncSpiIDList ) == false )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
					}
				}
			}
			
			
			// 削除できない場合は除外リストに登録する
			if( canRemove == false )
				unremovableObjTable.Add( clipInfo.ID, clipInfo.ObjectType );

			
			// True is returned even when the clip was rejected; only failed lookups return false.
			return true;
		}

		/******************** IsAllowedToRemoveClipFromPlayItem ********************/
		static bool IsAllowedToRemoveClipFromPlayItem(PlayItem playItem, ArrayList clipInfoIDList, ref ArrayList refClipInfoIDList)
		{
			// Angle indices run from 0 to Number_of_angles minus 1; for three angles, the clip IDs
			// of angles 0, 1 and 2 are appended.
			for (int i=0; i<playItem.Number_of_angles; i++)
			{
				PlayItem.Angle angle = playItem.GetAngle(i);
				if( angle == null )	{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// アングルのClipInfo IDを追加
				refClipInfoIDList.Add( angle.ClipInfoID );
			}

			// IsContainedRemoveObjectID True = 削除可能
			if( IsContainedRemoveObjectID( clipInfoIDList, ref refClipInfoIDList ) == false )
				return false;
			return true;
		}
		
		/******************** GetSubPlayItemIDListRelatedToPlayItem ********************
		 *
		 * playItem に関係する SubPlayItem の ID を列挙する。
		 * 同期可能な SubPath は playItem に同期する SubPlayItem を、
		 * それ以外の SubPath は playItem が先頭の場合に先頭の SubPlayItem を列挙する。
		*/
		static bool GetSubPlayItemIDListRelatedToPlayItem(PlayList playList, PlayItem playItem, ref ArrayList syncSpiIDList)
		{
			// A result of 0xffff is treated as a failed lookup of the play item in this playlist.
			int index = playList.GetPlayItemIndex( playItem.ID );
			if( index == 0xffff ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			for (int i=0; i<playList.Number_of_SubPaths; i++)
			{
				SubPath subPath = playList.GetSubPathByIdx( i );
				if( subPath == null ) {
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// Sub paths whose type may sync to a play item contribute every sub play item
				// whose Sync_PlayItem_id equals the play item's index. For example, with the play
				// item at index 2 and sync ids 0, 2, 2, the last two IDs are added.
				if( StreamLimitInfo.IsPermitedOfSyncToPlayItem( subPath.SubPathType ) ) {
					for (int j=0; j<subPath.Number_of_SubPlayItems; j++)
					{
						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx( j );
						if( subPlayItem == null ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}

						if( subPlayItem.Sync_PlayItem_id == index ) {
							syncSpiIDList.Add ( subPlayItem.ID );
						}
					}
				}
				else {
					// Other sub paths are tied only to the first play item: when it sits at index
					// 0, the sub path's first sub play item is added.
					if( index == 0 && 0 < subPath.Number_of_SubPlayItems ) {
						SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx( 0 );
						if( subPlayItem == null ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
						syncSpiIDList.Add ( subPlayItem.ID );
					}
				}
			}
			return true;
		}

		/******************** CanRemoveClipFromSubPlayItem ********************/
		static bool CanRemoveClipFromSubPlayItem(Hashtable unremovableObjTable, ClipInfo clipInfo, ArrayList clipInfoIDList, Hashtable playListTable, ref ArrayList playListList, ref ArrayList refClipInfoIDList, ProjectMng pmng)
		{
			// default true
			bool canRemove = true;

			// Each entry of AllSubPlayItemRefs gives the playlist, sub path and sub play item that
			// use this clip; the playlist cache works as in CanRemoveClipFromPlayItem.
			for (int j=0; j < clipInfo.AllSubPlayItemRefs.Count; j++)
			{
				ClipInfo.RefSubPlayItemInfo refItemInfo = (ClipInfo.RefSubPlayItemInfo)clipInfo.AllSubPlayItemRefs[j];

				PlayList plItem = null;
				int plListIdx;
				if( playListTable.ContainsKey( refItemInfo.PlayListID ) ) {
					plListIdx = (int)playListTable[ refItemInfo.PlayListID ];
					plItem = (PlayList)playListList[ plListIdx ];

				} else {
					plItem = (PlayList)pmng.GetPlayList( refItemInfo.PlayListID );
					if( plItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					playListTable.Add( plItem.ID, playListList.Count );
					playListList.Add( plItem );
				}

				// skbPlayItemL がNG
				if( plItem.PlayListType != PlayList.PlayListTypes.SKB_AVCHD  )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipFromSubPlayItemInSKBPlayList, clipInfo.ID, clipInfo.Name );
					canRemove = false;
					break;
				}
	
				SubPath subPath = plItem.GetSubPathByID( refItemInfo.SubPathID );
				if( subPath == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}
		
				SubPlayItem refSubPlayItem = subPath.GetSubPlayItemByID( refItemInfo.SubPlayItemID );
				if( refSubPlayItem == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// Sync_PlayItem_id is used as an index into the playlist's play items to find the
				// play item that this sub play item is tied to.
				PlayItem plyItem = plItem.GetPlayItemByIdx( (int)refSubPlayItem.Sync_PlayItem_id );
				if( plyItem == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// Comparing against this count shows whether GetTargetObjectReferToSubPlayItem
				// added any referencing clip IDs.
				int curNumOfRemovableClipInfoList = refClipInfoIDList.Count;

				// A non-Success result aborts the check without writing a log line here.
				AuthAppResult result = GetTargetObjectReferToSubPlayItem( EditType.RemoveClipFromSubPlayItem, plyItem, refSubPlayItem, clipInfo, ref refClipInfoIDList, pmng );
				if( result.Code != AuthAppResultCode.Success )
					return false;

				if( curNumOfRemovableClipInfoList < refClipInfoIDList.Count )
				{
					// 自分自身はHit、かつ削除可能にはカウントしない
					if( refClipInfoIDList.Contains( clipInfo.ID ) )				// 自分自身はHit
					{
						// The clip's own ID is dropped so it is not treated as a companion;
						// IndexOf and RemoveAt remove only its first occurrence.
						int idx = refClipInfoIDList.IndexOf( clipInfo.ID );
						refClipInfoIDList.RemoveAt( idx );						// 自分自身は削除可能リストから削除
					}
					
					// The test covers the whole accumulated list, including IDs added for earlier
					// references and for play item angles, not only this call's additions.
					if( IsContainedRemoveObjectID( clipInfoIDList, ref refClipInfoIDList ) == false )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipRefByOtherClip, clipInfo.ID, clipInfo.Name );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Normal,  ErrMsg.ErrStr_Common_FollowingMessage );
						for( int k=0; k<refClipInfoIDList.Count; k++ )
						{
							long refClipInfoID = (long)refClipInfoIDList[k];
							string name = pmng.GetObjectName( refClipInfoID );
							LogCtrl.OutPut( LogWindowType.Result, LogType.Normal,  ErrMsg.ErrStr_CannotRemoveClipRefByOtherClip_ClipInfo, refClipInfoID, name );
						}
						canRemove = false;
						break;
					}
				}
			}
			
			
			// 削除できない場合は除外リストに登録する
			if( canRemove == false )
				unremovableObjTable.Add( clipInfo.ID, clipInfo.ObjectType );

			
			// As with play items, a rejection is reported through unremovableObjTable and true is
			// still returned.
			return true;
		}

		/******************** IsAllowedToRemoveClipFromSubPlayItem ********************/
		static bool IsAllowedToRemoveClipFromSubPlayItem(SubPlayItem subPlayItem, ArrayList clipInfoIDList)
		{
			// The list starts with the sub play item's own clip and then adds
			// Number_of_Clip_entries minus 1 multi-clip entries; with three clip entries, it holds
			// the main clip and multi-clip entries 0 and 1. All of them must be in clipInfoIDList
			// for a true result.
			ArrayList authoringClipInfoList = new ArrayList();

			// clipinfoID listlの作成
			authoringClipInfoList.Add (subPlayItem.ClipInfoID);
			for (int i=0; i<subPlayItem.Number_of_Clip_entries-1; i++)
			{
				SubPlayItem.MultiClipEntries multiclip = subPlayItem.GetMultiClipEntriesByIdx(i);
				if( multiclip == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}
				authoringClipInfoList.Add (multiclip.ClipInfoID);
			}

			// IsContainedRemoveObjectID True = 削除可能
			if( IsContainedRemoveObjectID( clipInfoIDList, ref authoringClipInfoList ) == false )
				return false;

			return true;
		}

		/******************** IsAllowedToRemoveMultiSubPlayItem ********************/
		static bool IsAllowedToRemoveMultiSubPlayItem(SubPath subPath, SubPlayItem subPlayItem, ArrayList subPlayItemIDList, ref ArrayList secSyncSpiIDList)
		{
			bool isAllowed = true;

			// idx is the sub play item's position among those synced to the same play item; only
			// the first of them, at 0, needs the check.
			int idx = subPath.GetSubPlayItemIdxSameSyncPI( subPlayItem.ID );
			if( idx == 0 )
			{
				// 同じPlayItemに同期する２番目以降のSubPlayItemを列挙
				for (int i=1; ; i++)
				{
					// Indices from 1 upward are read until the lookup returns -1, collecting the
					// later sub play items synced to the same play item.
					long spiID = subPath.GetSubPlayItemIDByIdxSameSyncPI( (int)subPlayItem.Sync_PlayItem_id, i );
					if( spiID == -1 )
						break;
					secSyncSpiIDList.Add( spiID );
				}

				// IsContainedRemoveObjectID True = 削除可能
				isAllowed = IsContainedRemoveObjectID( subPlayItemIDList, ref secSyncSpiIDList );
			}
			// A sub play item that is not first is always allowed; the first is allowed only when
			// all its followers are in subPlayItemIDList.
			return isAllowed;
		}
		
		/******************** CanRemoveSubPlayItemByRemovingClip ********************/
		static bool CanRemoveSubPlayItemByRemovingClip(
			Hashtable			unremovableObjTable,
			ArrayList			playListList,
			Hashtable			reserveSyncSpiIDTable,
			ref ArrayList		reserveIDList,
			ref ArrayList		clipInfoIDList,
			ref ArrayList		subPlayItemIDList,
			ref ArrayList		subPlayItemList,
			ProjectMng			pmng		)
		{
			
			// subPlayItemList and subPlayItemIDList are removed from at the same index, so the two
			// lists are kept parallel.
			for (int i=0; i < subPlayItemList.Count; i++)
			{
				SubPlayItem subplayItem = (SubPlayItem)subPlayItemList[i];
				
				PlayList plItem = null;
				SubPath subPath = null;
				// The owning sub path is found by scanning the cached playlists for the sub play
				// item's ParentObjectID; if no playlist has it, the check aborts.
				for (int j=0; j<playListList.Count; j++)
				{
					plItem   =  (PlayList)playListList[j];
					subPath = plItem.GetSubPathByID( subplayItem.ParentObjectID );
					if( subPath != null )
						break;
				}

				if ( subPath == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// syncSPIDList の検査
				if( 1 < subPath.Number_of_SubPlayItems )
				{

					// Reached only when the sub path holds more than one sub play item; a single
					// sub play item has no followers to test.
					ArrayList syncSpiIDList = new ArrayList( subPath.Number_of_SubPlayItems );

					if( IsAllowedToRemoveMultiSubPlayItem( subPath, subplayItem, subPlayItemIDList, ref syncSpiIDList ) == false )
					{
						string str = pmng.GetObjectName( subplayItem.ClipInfoID );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveClipInSubPlayItem_IsFirstSyncSubPlayItem, subplayItem.ClipInfoID, str, subplayItem.ID, subplayItem.Name );
						// The sub play item's clip is rejected: it is removed from clipInfoIDList,
						// recorded as unremovable and has its pass-four data dropped, before the
						// sub play item itself leaves both lists.
						int idx = clipInfoIDList.IndexOf( subplayItem.ClipInfoID );
						clipInfoIDList.RemoveAt( idx );
						unremovableObjTable.Add(  subplayItem.ClipInfoID, ObjectType.ClipInfo );

						// pm 退避用
						if( reserveSyncSpiIDTable.ContainsKey( subplayItem.ClipInfoID ) )
						{
							int i2 = reserveIDList.IndexOf( subplayItem.ClipInfoID );
							reserveIDList.RemoveAt( i2 );
							reserveSyncSpiIDTable.Remove( subplayItem.ClipInfoID );
						}
						subPlayItemIDList.RemoveAt( i );
						subPlayItemList.RemoveAt( i );
						i--;
					}
				}
			}

			//---------------------------------
			// SubPlayItem を削除できないので、削除SubPlayItem が参照している ClipInfoを除去する
			for( int i=0; i<subPlayItemList.Count; i++ ) {
				
				// This second loop drops every remaining sub play item whose main clip or any
				// multi-clip entry clip has become unremovable, along with the main clip's
				// pass-four entries.
				bool isContained = false;

				SubPlayItem subplayItem = (SubPlayItem)subPlayItemList[i];
				if( unremovableObjTable.ContainsKey( subplayItem.ClipInfoID ) ) {
					isContained = true;
				}
				else
				{
					// Multi-clip entries are read at indices 0 to Number_of_Clip_entries minus 2,
					// as in IsAllowedToRemoveClipFromSubPlayItem.
					for( int j=0; j<subplayItem.Number_of_Clip_entries-1; j++ ) {
						SubPlayItem.MultiClipEntries multiclip = subplayItem.GetMultiClipEntriesByIdx(j);
						if( multiclip == null ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
						if( unremovableObjTable.ContainsKey( multiclip.ClipInfoID ) ) {
							isContained = true;
							break;
						}
					}
				}
				
				if ( isContained ) {
					if( reserveSyncSpiIDTable.ContainsKey( subplayItem.ClipInfoID ) )
					{
						int i2 = reserveIDList.IndexOf( subplayItem.ClipInfoID );
						reserveIDList.RemoveAt( i2 );
							
						reserveSyncSpiIDTable.Remove( subplayItem.ClipInfoID );
					}
					
					subPlayItemIDList.RemoveAt( i );
					subPlayItemList.RemoveAt( i );
					i--;
				}
			}
			// True means the pruning completed; false comes only from a missing sub path or
			// multi-clip entry.
			return true;
		}

		#endregion 
		//--------------------------------------
	}
}
