/*
 * Decides which SubPaths and SubPlayItems picked for deletion can really be removed. It first
 * groups each target by the PlayList that owns it, then asks which other objects in that PlayList
 * refer to it. The AddData helpers build parallel lists in which entry j of every list belongs to
 * the same PlayList. A PlayList already in the list is reused when the target's parent is found in
 * it; otherwise a new group is appended. CanRemoveSubPlayItem drives the SubPlayItem path: it
 * prunes candidates whose referrers are not all being deleted, records each rejected one in the
 * caller's unremovable table, then applies the slide-show and multi-ES PiP check. Failed lookups
 * are logged as application errors and end the call with false or an Error result.
 */
using System;
using System.Collections;

using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// Stream関連のエディットチェック処理を提供するクラス
	/// </summary>
	public partial class StreamCheckRoutine
	{
		/// <summary>
		/// SubPath削除に必要な情報を追加する
		/// </summary>
		/// <param name="removeObjectList">削除するObject情報リスト</param>
		/// <param name="playListList">可能性のあるPlayList</param>
		/// <param name="subPathIdxListList">可能性のあるSubPathIdxリスト</param>
		/// <param name="pmng"></param>
		/// <returns></returns>
		private static bool AddDataForRemoveSubPath( ArrayList removeObjectList, ref ArrayList playListList, ref ArrayList subPathIdxListList, ProjectMng pmng )
		{
			// All four inputs must be non-null; a null one is logged as an application error and
			// the method returns false before either list is touched.
			if ( removeObjectList == null || playListList == null || subPathIdxListList == null || pmng == null)
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// Declared outside the loops because the check after the PlayList search reads the
			// subPath left by its last pass. It is non-null only when the break ran, and null when
			// every listed PlayList was tried without a match.
			PlayList playList = null;
			SubPath subPath = null;

			// 削除object毎
			for ( int i = 0; i < removeObjectList.Count; i++ )
			{
				// ObjectID is looked up as a SubPath ID, so each entry of removeObjectList is
				// expected to name a SubPath.
				Common.Interface.ObjectInfo objInfo = ( Common.Interface.ObjectInfo )removeObjectList[i];
				// 親オブジェクトもしくは、親PlayList 検索
				for ( int j = 0; j < playListList.Count; j++ )
				{
					playList = ( PlayList )playListList[j];
					subPath = playList.GetSubPathByID ( objInfo.ObjectID );

					if ( subPath != null )
					{// 親 subPath 発見
						// The recorded value is the SubPath's position in its PlayList, not its
						// ID; -1 means the SubPath was found but has no position, which is treated
						// as an internal error.
						int index = playList.GetSubPathIndex ( subPath.ID );
						if ( -1 == index )
						{// 取得Error
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
						// playListList and subPathIdxListList are read with the same j, so entry j
						// of each must describe the same PlayList; the index joins that PlayList's
						// existing group.
						ArrayList subPathIDx = ( ArrayList )subPathIdxListList[j];
						subPathIDx.Add ( index );
						// Stops at the first PlayList that owns the SubPath, so the index is
						// recorded once.
						break;
					} // end of 親 subPath 発見
				} // 親オブジェクトもしくは、親PlayList 検索

				// オブジェクトの親が発見できない場合
				// エラー発生として取り扱う形にしていたが、ProductionClipinfoを追加した際に
				// 発生する可能性があるため処理を追加
				if ( subPath == null )
				{
					// Fallback for a SubPath whose PlayList is not listed yet: the SubPath's
					// parent ID is taken as the ID of its PlayList.
					long parentID = -1;
					if ( ! pmng.GetParentID ( objInfo.ObjectID, out parentID ) )
					{// 取得Error
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					playList = ( PlayList )pmng.GetPlayList ( parentID );
					if ( playList == null )
					{// 取得Error
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					
					subPath = playList.GetSubPathByID ( objInfo.ObjectID );
					if ( subPath == null )
					{// 取得Error
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// Appended together with the new group at 98, so both lists grow by one and
					// stay in step.
					playListList.Add ( playList );

					int index = playList.GetSubPathIndex ( subPath.ID );
					if ( -1 == index )
					{// 取得Error
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// A new one-element group; e.g. with two PlayLists already listed, the new
					// PlayList becomes entry 2 and its group {index} also becomes entry 2.
					ArrayList subPathIDx = new ArrayList ();
					subPathIDx.Add ( index );
					subPathIdxListList.Add ( subPathIDx );
				}

			}   // 削除object毎

			// 最後に、各リストをソートする   あんまり意味無いかもしれない
			for ( int i = 0; i < subPathIdxListList.Count; i++ )
			{
				// Each group is sorted ascending as boxed ints; e.g. removals given at positions
				// 3, 0, 2 end up as {0, 2, 3}.
				ArrayList subPathIDx = ( ArrayList )subPathIdxListList[i];
				subPathIDx.Sort ();
			}

			return true;
		}

		/// <summary>
		/// 参照されているSubPathIDリスト取得
		/// </summary>
		/// <param name="playList">対象SubPathの親PlayList</param>
		/// <param name="subPath">対象SubPath</param>
		/// <param name="refSubPathIdxList">参照されているSubPathIDリスト</param>
		/// <param name="pmng"></param>
		/// <returns></returns>
		private static AuthAppResult GetRefSubPathIdxList( PlayList playList, SubPath subPath, ref ArrayList refSubPathIdxList, ProjectMng pmng )
		{
			// A single result object serves every path. Errors set its Code to Error, while the
			// PiP early return leaves it Success with nothing appended.
			AuthAppResult result = new AuthAppResult ( AuthAppResultCode.Success );

			if ( playList == null || subPath == null || refSubPathIdxList == null || pmng == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			// SubPath の中に含まれているSyncSubPlayItemで参照されているPlayItemが、
			// 参照しているSubPathを列挙する
			if ( SubPathType.OutOfMux_ASync_PiP == subPath.SubPathType )
			{
				// PiPの場合、親は"有り得ない"
				return result;
			}

			// Gathers IDs of referring SubPaths (unboxed as long at 221) across all SubPlayItems
			// before they are turned into positions.
			ArrayList tmpRefSubPathIdxList = new ArrayList ();

			// SubPath内のSubPlayItem数分ループ
			for ( int i = 0; i < subPath.Number_of_SubPlayItems; i++ )
			{
				SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx ( i );
				if ( subPlayItem == null )
				{// 取得Error
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// Sync_PlayItem_id is used as a position in the PlayList's PlayItem list, not as
				// an ID.
				PlayItem playItem = playList.GetPlayItemByIdx ( ( int )subPlayItem.Sync_PlayItem_id );
				if ( playItem == null )
				{// 取得Error
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// ClipInfoオブジェクト取得
				ClipInfo clipInfo = ( ClipInfo )pmng.GetClipInfo( subPlayItem.ClipInfoID );
				if ( clipInfo == null )
				{// 取得エラー
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					result.Code = AuthAppResultCode.Error;
					return result;
				}

				// Every call appends into the same scratch list, and the first non-Success result
				// is returned at once with whatever was gathered so far discarded.
				result = GetTargetObjectReferToSubPlayItem ( EditType.RemoveSubPathFromPlayList, playItem, subPlayItem, clipInfo, ref tmpRefSubPathIdxList, pmng );
				if ( result.Code != AuthAppResultCode.Success )
				{
					return result;
				}

				// MultiClipEntriesを持っているSubPlayItemの場合
				if ( subPlayItem.IsMultiClipEntries )
				{
					// SubPlayItem数分ループ
					for ( int j = 0; j < subPlayItem.Number_of_Clip_entries - 1; j++ )
					{
						// MultiClipEntriesオブジェクト取得
						SubPlayItem.MultiClipEntries multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx ( j );
						if ( multiClipEntries == null )
						{// 取得エラー
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						// ClipInfoオブジェクト取得
						clipInfo = ( ClipInfo )pmng.GetClipInfo( multiClipEntries.ClipInfoID );
						if ( clipInfo == null )
						{// 取得エラー
							LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							result.Code = AuthAppResultCode.Error;
							return result;
						}

						result = GetTargetObjectReferToSubPlayItem ( EditType.RemoveSubPathFromPlayList, playItem, subPlayItem, clipInfo, ref tmpRefSubPathIdxList, pmng );
						if ( result.Code != AuthAppResultCode.Success )
						{
							return result;
						}
					}
				}
			}   // SubPath内のSubPlayItem数分ループ

			// 対象となるSubPath自身が参照されているケースもあるため、除去
			if ( tmpRefSubPathIdxList.Contains( subPath.ID ) )
			{
				// Only the first occurrence of the SubPath's own ID is removed; if the callee
				// reported it twice, one copy remains.
				int index = tmpRefSubPathIdxList.IndexOf( subPath.ID );
				tmpRefSubPathIdxList.RemoveAt( index );
			}

			// 問題なければ、参照数登録
			if ( 0 < tmpRefSubPathIdxList.Count )
			{
				// Each referring ID becomes a position via GetSubPathIndex; an ID with no position
				// in this PlayList fails the whole call.
				for ( int i = 0; i < tmpRefSubPathIdxList.Count; i++ )
				{
					long subPathID = ( long )tmpRefSubPathIdxList[i];
					int idx = playList.GetSubPathIndex ( subPathID );

					if ( -1 == idx )
					{
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					// Appended to whatever the caller's list already holds, then sorted; e.g.
					// referrers at positions 4 and 1 give {1, 4}.
					refSubPathIdxList.Add ( idx );
				}
				// リストをソートしておく   あんまり関係ないかも
				refSubPathIdxList.Sort ();
			}

			return result;
		}

		/// <summary>
		/// SubPathが除去可能かどうか調べる
		/// </summary>
		/// <param name="subPathIdxList">削除対象SubPathのID配列</param>
		/// <param name="refSubPathIdxList">対象SubPathを参照しているSubPathのIDリスト</param>
		/// <returns></returns>
		private static bool IsAllowedToRemoveSubPath ( ArrayList subPathIdxList, ref ArrayList refSubPathIdxList )
		{
			// subPathIdxListには、refSubPathIdxListが含まれている
			// ( subPathIdxList と refSubPathIdxList に含まれない要素があるか → false その逆 → true )
			bool result = true;
			// Collects the referring positions that are not among the SubPaths being removed.
			ArrayList tmpArray = new ArrayList ();
			for ( int i = 0; i < refSubPathIdxList.Count; i++ )
			{
				// Elements are unboxed as int, matching the ints produced by GetSubPathIndex;
				// Contains compares the boxed values by value.
				int tmpIdx = ( int )refSubPathIdxList[i];
				bool existFlg = subPathIdxList.Contains ( tmpIdx );
				if ( existFlg == false )
				{
					result = false;

					// 要素が存在しない場合 → 要素存在しない要素を追加
					tmpArray.Add ( tmpIdx );
				}
			}

			// refSubPathIdxListにsubPathIdxListに含まれない要素が含まれている場合
			// → refSubPathIdxListのみ削除可能なSubPathで構成
			if ( result == false )
			{
				// Example: subPathIdxList {1, 3} and refSubPathIdxList {1, 2, 4}. Positions 2 and
				// 4 are missing, so the method returns false and the caller's list becomes {2, 4}.
				// An empty reference list returns true and is left as it is.
				refSubPathIdxList = tmpArray;
			}

			return result;
		}


		/// <summary>
		/// SubPlayItemの削除が可能かを調べる
		/// </summary>
		/// <param name="removeObjectData">削除情報</param>
		/// <param name="unremovableObjTable">削除不可能オブジェクトの情報</param>
		/// <param name="playListList">削除可能性のあるPlayListリスト</param>
		/// <param name="subPlayItemIDListList">削除可能性のあるSubPlayItemの削除リストのリスト</param>
		/// <param name="pmng"></param>
		/// <returns></returns>
		public static bool CanRemoveSubPlayItem ( RemoveObjectData removeObjectData,
			Hashtable unremovableObjTable,
			ref ArrayList playListList,
			ref ArrayList subPlayItemIDListList,
			ProjectMng pmng )
		{
			if ( removeObjectData == null || unremovableObjTable == null ||
				playListList == null || subPlayItemIDListList == null || pmng == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// 削除計画書を作るのに必要な情報を追加
			ArrayList subPathIDList2D = new ArrayList ();
			// Fills playListList and subPlayItemIDListList in place, plus the local
			// subPathIDList2D, whose entry i lists parent SubPath IDs for PlayList i. A parent ID
			// is added once per candidate, so duplicates can occur and only repeat a search below.
			if ( ! AddDataForRemoveSubPlayItem (removeObjectData.RemoveObjList, ref playListList, ref subPathIDList2D, ref subPlayItemIDListList, pmng ) )
			{
				return false;
			}

			// 削除候補のうち、参照しているSubPlayItemも全て削除候補に含まれているもの
			ArrayList allowedRemoveSubPlayItemIDList = new ArrayList ();
			// 削除候補SubPlayItemを参照しているSubPlayItemの情報
			// Key  : DeleteSubPlayItemID,  val : RefObjIDList
			Hashtable notRemovableSubPlayItemHash = new Hashtable ();

			// Overwritten by each GetRefSubPlayItemIDList call; only its Code is inspected.
			AuthAppResult result = new AuthAppResult (AuthAppResultCode.Success );

			// PlayList数分ループ
			for ( int i = 0; i < playListList.Count; i++ )
			{
				PlayList playList = ( PlayList )playListList[i];
				// Both scratch collections are cleared per PlayList, so accepted IDs and referrer
				// lists never carry over to the next PlayList.
				allowedRemoveSubPlayItemIDList.Clear ();
				notRemovableSubPlayItemHash.Clear ();
				// 親Path
				ArrayList subPathIdList = ( ArrayList )subPathIDList2D[i];
				// 子SubPlayItem
				ArrayList subPlayItemIdList = ( ArrayList )subPlayItemIDListList[i];

				// 削除対象SubPlayItem
				for ( int j = 0; j < subPlayItemIdList.Count; j++ )
				{
					// subPlayItemIdList is the same object stored in subPlayItemIDListList[i], so
					// removals below reach the caller.
					long subPlayItemID = ( long )subPlayItemIdList[j];
					SubPath subPath = null;
					SubPlayItem subPlayItem = null;
					// 親SubPath探索
					for ( int k = 0; k < subPathIdList.Count; k++ )
					{
						long subPathID = ( long )subPathIdList[k];
						// The owning SubPath is found by trying each listed parent in turn; the
						// first one holding the candidate ID wins.
						subPath = playList.GetSubPathByID ( subPathID );

						if ( subPath == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}

						subPlayItem = subPath.GetSubPlayItemByID ( subPlayItemID );
						if ( subPlayItem != null )
						{// 親あり
							break;
						}
					}   // 親SubPath探索

					// subPath and subPlayItem are left from the last search pass; a null item
					// means no listed parent holds the candidate.
					if ( subPlayItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					ArrayList refSubPlayItemIDList = new ArrayList ();
					// A fresh list per candidate; the callee drops the candidate's own ID, so only
					// other SubPlayItems remain.
					result = GetRefSubPlayItemIDList ( playList, subPath, subPlayItem, ref refSubPlayItemIDList, pmng );
					if ( result.Code != AuthAppResultCode.Success )
					{
						return false;
					}

					// 参照しているSubPlayItemがある場合、対象のSubPlayItemの削除を取り消す
					if ( 0 < refSubPlayItemIDList.Count )
					{
						// 参照しているSubPlayItemが削除候補リストに含まれているか
						if ( IsContainedRemoveObjectID ( subPlayItemIdList, ref refSubPlayItemIDList ) )
						{// 各SubPlayItemは削除候補
							// Every referrer is also a candidate, so the item stays tentatively
							// removable. Its referrer list, as left by IsContainedRemoveObjectID,
							// is stored under its ID for the recheck below. Candidates with no
							// referrers skip both branches and simply stay.
							allowedRemoveSubPlayItemIDList.Add(subPlayItem.ID);
							notRemovableSubPlayItemHash.Add ( subPlayItem.ID, refSubPlayItemIDList );
						}
						else
						{   // SubPlayItemの参照しているSubPlayItemが除去候補に含まれていないので、削除不可能とする
							// Logs the rejected item and its SubPath, then one info line per
							// referrer, resolving each referrer's parent SubPath through pmng.
							LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItemRefByOtherSubPlayItem, subPlayItem.ID, subPlayItem.Name, subPath.ID, subPath.Name );
							LogCtrl.OutPut ( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_Common_FollowingMessage );
							for ( int k = 0; k < refSubPlayItemIDList.Count; k++ )
							{
								long refSubPlayItemID = ( long )refSubPlayItemIDList[k];
								long refSubPathID = -1;
								if ( ! pmng.GetParentID( refSubPlayItemID, out refSubPathID ) )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return false;
								}

								SubPath refSubPath = playList.GetSubPathByID ( refSubPathID );
								if ( refSubPath == null )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return false;
								}
								SubPlayItem refSubPlayItem = refSubPath.GetSubPlayItemByID ( refSubPlayItemID );
								if ( refSubPlayItem == null )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return false;
								}
								// 一覧で出そうかと思ったが、多くなる可能性があるので一つづつ出す
								LogCtrl.OutPut ( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_CannotRemoveSubPlayItemRefByOtherSubPlayItem_SubPlayItemInfo, refSubPlayItem.ID, refSubPlayItem.Name, refSubPath.ID, refSubPath.Name );
							}

							// 処理中の削除可能Hashから除去
							unremovableObjTable.Add ( subPlayItem.ID, subPlayItem.ObjectType );
							// Hashtable.Add on the line above throws if the ID is already a key.
							// RemoveAt shifts later candidates down, so j-- makes the next pass
							// read the item that moved into slot j.
							subPlayItemIdList.RemoveAt(j);
							j--;
						}
					}
				}   // 削除対象SubPlayItem

					// 削除可能性のあったSubPlayItemループ
				for ( int j = 0; j < allowedRemoveSubPlayItemIDList.Count; j++ )
				{
					// Second pass: a first-pass rejection can remove a referrer from
					// subPlayItemIdList. Example: A is referred to by B, both are candidates, and
					// A is accepted. B is then rejected because its referrer C is not a candidate,
					// so A's recheck fails.
					long tmpID = ( long )allowedRemoveSubPlayItemIDList[j];
					// 削除候補の予定だったが、他のSubPathでSubPlayItemを参照しているケースがあるので
					// 削除参照が除去可能かなのかを調べる
					ArrayList refSubPlayItemIDList = ( ArrayList )notRemovableSubPlayItemHash[tmpID];
					// Rechecks against the list as shrunk by the first pass.
					if ( ! IsContainedRemoveObjectID ( subPlayItemIdList, ref refSubPlayItemIDList ) )
					{
						SubPath subPath = null;
						SubPlayItem subPlayItem = null;
						// subPlayItemを特定する
						for ( int k = 0; k < subPathIdList.Count; k++ )
						{
							long subPathID = ( long )subPathIdList[k];
							subPath = playList.GetSubPathByID ( subPathID );

							if ( subPath == null )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
								return false;
							}

							subPlayItem = subPath.GetSubPlayItemByID ( tmpID );
							if ( subPlayItem != null )
							{// 親あり
								break;
							}
						}   // end of SubPathループ

						if ( subPlayItem == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}

						// 削除不可能になったので、ログ出力
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItemRefByOtherSubPlayItem, subPlayItem.ID, subPlayItem.Name, subPath.ID, subPath.Name );
						// Same log format as the first pass: the rejected item, then one line per
						// referrer.
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_Common_FollowingMessage );

						// 参照しているSubPlayItemを出力
						for ( int k = 0; k < refSubPlayItemIDList.Count; k++ )
						{
							long refSubPlayItemID = ( long )refSubPlayItemIDList[k];
							long refSubPathID = -1;
							if ( ! pmng.GetParentID ( refSubPlayItemID, out refSubPathID ) )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
								return false;
							}
							SubPath refSubPath = playList.GetSubPathByID ( refSubPathID );
							if ( refSubPath == null )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
								return false;
							}
							SubPlayItem refSubPlayItem = refSubPath.GetSubPlayItemByID ( refSubPlayItemID );
							if ( refSubPlayItem == null )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
								return false;
							}
							// 一覧で出そうかと思ったが、多くなる可能性があるので一つづつ出す
							LogCtrl.OutPut ( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_CannotRemoveSubPlayItemRefByOtherSubPlayItem_SubPlayItemInfo, refSubPlayItem.ID, refSubPlayItem.Name, refSubPath.ID, refSubPath.Name );
						}

						// 除去可能なSubPlayItemのリストから除去
						unremovableObjTable.Add ( subPlayItem.ID, subPlayItem.ObjectType );

						// The item is found by value, since the first pass's removals changed the
						// positions.
						int index = subPlayItemIdList.IndexOf ( subPlayItem.ID );
						subPlayItemIdList.RemoveAt ( index );
					}
				}       // end of 削除可能性のあったSubPlayItemループ

				// MultiPlayitemの削除不可能性チェック
				if ( ! CanRemoveMultiSubPlayItem ( playList, subPathIdList, ref subPlayItemIdList, unremovableObjTable ) )
				{
					// Applies the per-SubPath-type check to the surviving candidates of this
					// PlayList; it edits the same list object.
					return false;
				}
			}   // end of PlayList数分ループ

			// Returns true even when candidates were rejected; rejection shows up in
			// unremovableObjTable and the pruned lists, not in the return value.
			return true;
		}

		/// <summary>
		/// 削除SubPlayItemの情報を集める
		/// </summary>
		/// <param name="removeObjectList">削除対象のオブジェクトリスト</param>
		/// <param name="playListList">可能性のあるPlayListリスト</param>
		/// <param name="subPathIDListList">可能性のあるSubPathリスト</param>
		/// <param name="subPlayItemIDListList">削除対象SubPlayItemのリストのリスト</param>
		/// <param name="pmng"></param>
		/// <returns></returns>
		private static bool AddDataForRemoveSubPlayItem ( ArrayList removeObjectList, ref ArrayList playListList, ref ArrayList subPathIDListList, ref ArrayList subPlayItemIDListList, ProjectMng pmng )
		{
			// Every list and pmng must be non-null, otherwise the method returns false with
			// nothing added.
			if ( removeObjectList == null || playListList == null ||
			subPathIDListList == null || subPlayItemIDListList == null || pmng == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			PlayList playList = null;
			SubPath subPath = null;

			// parentID is the candidate's SubPath and grandParentID that SubPath's PlayList; both
			// are overwritten for each object.
			long parentID = -1;
			long grandParentID = -1;

			// 削除object毎
			for ( int i = 0; i < removeObjectList.Count; i++ )
			{
				Common.Interface.ObjectInfo objInfo = ( Common.Interface.ObjectInfo )removeObjectList[i];

				// Each removed object is treated as a SubPlayItem whose parent is its SubPath.
				if ( ! pmng.GetParentID ( objInfo.ObjectID, out parentID ) )
				{// 取得Error
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// 親オブジェクトもしくは、親PlayList 検索
				for ( int j = 0; j < playListList.Count; j++ )
				{
					playList = ( PlayList )playListList[j];
					subPath = playList.GetSubPathByID ( parentID );

					if ( subPath != null )
					{// 親 subPath 発見
						// The three lists share index j; e.g. two SubPlayItems under one SubPath
						// add that SubPath's ID twice to the same group.
						ArrayList subPathIDs = ( ArrayList )subPathIDListList[j];
						subPathIDs.Add ( parentID );

						ArrayList subPlayItemIDs = ( ArrayList )subPlayItemIDListList[j];
						subPlayItemIDs.Add ( objInfo.ObjectID );
						break;
					}
				}   // 親オブジェクトもしくは、親PlayList 検索

				// オブジェクトの親が発見できない場合
				// エラー発生として取り扱う形にしていたが、ProductionClipinfoを追加した際に
				// 発生する可能性があるため処理を追加
				if ( subPath == null )
				{
					// Fallback when no listed PlayList holds the SubPath: the SubPath's parent is
					// taken as its PlayList.
					if ( ! pmng.GetParentID ( parentID, out grandParentID ) )
					{// 取得Error
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					playList = ( PlayList )pmng.GetPlayList ( grandParentID );
					if ( playList == null )
					{// 取得Error
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// All three lists grow by one together, so entry j stays in step across them.
					playListList.Add ( playList );

					ArrayList subPathIDs = new ArrayList ();
					subPathIDs.Add ( parentID );
					subPathIDListList.Add ( subPathIDs );

					ArrayList subPlayItemIDs = new ArrayList ();
					subPlayItemIDs.Add ( objInfo.ObjectID );
					subPlayItemIDListList.Add ( subPlayItemIDs );
				}

			}   // 削除object毎

			return true;
		}

		/// <summary>
		/// SubPlayItem接続情報チェック
		/// </summary>
		/// <param name="subPath">PlayItemが所属するSubPath</param>
		/// <param name="subPlayItemIdList">chkしたいSubPlayItemのID</param>
		/// <param name="pmng"></param>
		/// <returns></returns>
		public static bool CheckSeamlessConnectionForRemoveSubPlayItem ( SubPath subPath, ArrayList subPlayItemIdList, ProjectMng pmng )
		{
			// A null argument returns false; connection warnings below never change the result.
			if ( subPath == null || subPlayItemIdList == null || pmng == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			for ( int k = 0; k < subPlayItemIdList.Count; k++ )
			{
				// SubPlayItemオブジェクト取得＆idx取得
				long subPlayItemID = ( long )subPlayItemIdList[k];
				SubPlayItem subPlayItem = subPath.GetSubPlayItemByID( subPlayItemID );
				if ( subPlayItem == null )
				{// 取得Error
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}
				// Position of the item in its SubPath. Position 0 has no predecessor and is
				// skipped, and -1 also fails the 0 < test.
				int subPlItemIndex = subPath.GetSubPlayItemIdxByID ( subPlayItem.ID );

				// SubPath先頭以外で、SubPlayItem独立扱いではない場合
				if ( 0 < subPlItemIndex &&
					SpConnectionCondition.NotSeamless != subPlayItem.Sp_Connection_Condition )
				{
					// The predecessor is the item one position earlier in the same SubPath.
					SubPlayItem prevSubPlayItem = subPath.GetSubPlayItemByIdx ( subPlItemIndex - 1 );
					if ( prevSubPlayItem == null )
					{// 取得Error
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// A failed check only logs a warning and the loop goes on. Example: items at
					// positions 0 and 2: 0 is skipped, and 2 is checked against 1 unless its own
					// condition is NotSeamless.
					AuthAppResult result = CheckSpConnectCondition ( subPath, subPlayItem, prevSubPlayItem, subPlItemIndex, pmng );
					if ( AuthAppResultCode.Success != result.Code )
					{
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_SubPlayItemConnectionRelationship );
					}
				}
			}

			// Reached whenever every ID resolved, whatever the connection warnings.
			return true;
		}

		/// <summary>
		/// SubPlayItem参照IDリスト取得
		/// </summary>
		/// <param name="playList"></param>
		/// <param name="subPath"></param>
		/// <param name="subPlayItem"></param>
		/// <param name="refSubPlayItemIDList"></param>
		/// <param name="pmng"></param>
		/// <returns></returns>
		private static AuthAppResult GetRefSubPlayItemIDList ( PlayList playList, SubPath subPath, SubPlayItem subPlayItem, ref ArrayList refSubPlayItemIDList, ProjectMng pmng )
		{
			// Same flow as the SubPath version, but for one SubPlayItem with the
			// RemoveSubPlayItemFromSubPath edit type.
			AuthAppResult result = new AuthAppResult ( AuthAppResultCode.Success );

			if ( playList == null || subPath == null || subPlayItem == null || refSubPlayItemIDList == null || pmng == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				result.Code = AuthAppResultCode.Error;
				return result;
			}


			// Sync_PlayItem_id is again used as a position in the PlayList's PlayItem list.
			PlayItem playItem = playList.GetPlayItemByIdx ( ( int )subPlayItem.Sync_PlayItem_id );
			if ( playItem == null )
			{// 取得Error
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			// ClipInfoオブジェクト取得
			ClipInfo clipInfo = ( ClipInfo )pmng.GetClipInfo( subPlayItem.ClipInfoID );
			if ( clipInfo == null )
			{// 取得エラー
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				result.Code = AuthAppResultCode.Error;
				return result;
			}

			// Appends into the caller's list without clearing it.
			result = GetTargetObjectReferToSubPlayItem ( EditType.RemoveSubPlayItemFromSubPath, playItem, subPlayItem, clipInfo, ref refSubPlayItemIDList, pmng );
			if ( result.Code != AuthAppResultCode.Success )
			{
				return result;
			}

			// MultiClipEntriesを持っているSubPlayItemの場合
			if ( subPlayItem.IsMultiClipEntries )
			{
				// SubPlayItem数分ループ
				for ( int i = 0; i < subPlayItem.Number_of_Clip_entries - 1; i++ )
				{
					// MultiClipEntriesオブジェクト取得
					SubPlayItem.MultiClipEntries multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx ( i );
					if ( multiClipEntries == null )
					{// 取得エラー
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					// ClipInfoオブジェクト取得
					clipInfo = ( ClipInfo )pmng.GetClipInfo(multiClipEntries.ClipInfoID);
					if (clipInfo == null)
					{// 取得エラー
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						result.Code = AuthAppResultCode.Error;
						return result;
					}

					result = GetTargetObjectReferToSubPlayItem ( EditType.RemoveSubPlayItemFromSubPath, playItem, subPlayItem, clipInfo, ref refSubPlayItemIDList, pmng );
					if ( result.Code != AuthAppResultCode.Success )
					{
						return result;
					}
				}

			}

			// 対象となるSubPlayItemは除外する
			if ( refSubPlayItemIDList.Contains ( subPlayItem.ID ) )
			{
				// Only the first occurrence of the item's own ID is dropped.
				int subPlayItemIdx = refSubPlayItemIDList.IndexOf( subPlayItem.ID );
				refSubPlayItemIDList.RemoveAt( subPlayItemIdx );
			}

			return result;
		}

		/// <summary>
		/// MultiSubPlayItemが除去可能かどうか
		/// </summary>
		/// <param name="playList"></param>
		/// <param name="subPathIDList"></param>
		/// <param name="subPlayItemIDList"></param>
		/// <param name="unremovableObjTable"></param>
		/// <returns></returns>
		private static bool CanRemoveMultiSubPlayItem ( PlayList playList, ArrayList subPathIDList, ref ArrayList subPlayItemIDList, Hashtable unremovableObjTable )
		{
			// Walks the caller's candidate list in place and removes rejected items from it.
			for ( int i = 0; i < subPlayItemIDList.Count; i++ )
			{
				long subPlayItemID = ( long )subPlayItemIDList[i];
				SubPath subPath = null;
				SubPlayItem subPlayItem = null;
				// The owning SubPath is the first listed parent that holds the candidate.
				for ( int j = 0; j < subPathIDList.Count; j++ )
				{
					long subPathID = ( long )subPathIDList[j];
					subPath = playList.GetSubPathByID ( subPathID );
					if ( subPath == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					subPlayItem = subPath.GetSubPlayItemByID ( subPlayItemID );
					if ( subPlayItem != null )
					{
						break;
					}
				}

				if ( subPlayItem == null )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// Only PrimaryAudioForBrowsableSlideShow and OutOfMux_Sync_PiP_MoreES SubPaths get
				// the extra check; candidates in other SubPath types are left in the list.
				if ( SubPathType.PrimaryAudioForBrowsableSlideShow == subPath.SubPathType )
				{
					// 削除可能かチェック
					// chkの必要があるSubPlayItemを集める
					ArrayList subPlayItemIDsForChk = new ArrayList ();
					// false or errで、削除削除可能と認められないので除去する
					if ( ! IsAllowedToRemoveMultiSubPlayItem ( subPath, subPlayItem, subPlayItemIDList, ref subPlayItemIDsForChk ) )
					{
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItem_IsFirstSyncSubPlayItem, subPlayItem.ID, subPlayItem.Name, subPath.ID, subPath.Name );
						// Hashtable.Add throws on an existing key; items rejected earlier were
						// already removed from the list, so they do not reach here again.
						unremovableObjTable.Add ( subPlayItem.ID, subPlayItem.ObjectType );
						subPlayItemIDList.RemoveAt ( i );
						// i-- after RemoveAt keeps the next candidate, now at slot i, from being
						// skipped.
						i--;
					}
				}
				else if ( SubPathType.OutOfMux_Sync_PiP_MoreES == subPath.SubPathType )
				{
					// 削除可能かチェック
					// chkの必要があるSubPlayItemを集める
					ArrayList subPlayItemIDsForChk = new ArrayList ();
					// false or errで、削除削除可能と認められないので除去する
					if ( ! IsAllowedToRemoveMultiSubPlayItem ( subPath, subPlayItem, subPlayItemIDList, ref subPlayItemIDsForChk ) )
					{
						LogCtrl.OutPut ( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPlayItem_IsFirstSyncSubPlayItem, subPlayItem.ID, subPlayItem.Name, subPath.ID, subPath.Name );
						unremovableObjTable.Add ( subPlayItem.ID, subPlayItem.ObjectType );
						subPlayItemIDList.RemoveAt ( i );
						i--;
					}
				}

			}

			// Returns false only when a SubPath or SubPlayItem lookup fails, never for a rejected
			// candidate.
			return true;
		}

	}
}
