using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;

namespace QuareTor.Engine.Stream
{
	/// <summary>
	/// stream check routine
	/// </summary>
	public partial class StreamCheckRoutine
	{
		/// <summary>
		/// update info graphics
		/// </summary>
		/// <param name="parentObject">parent info graphics asset</param>
		/// <param name="childGraphicStreamList">removed child info graphics stream list</param>
		/// <param name="parentStream">updated info graphics stream</param>
		/// <param name="pmng">project manager</param>
		/// <returns>update result</returns>
		private static bool UpdateIGStream( ObjectInfo parentObject, ArrayList childGraphicStreamList, ref AbstractAsset parentStream, ProjectMng pmng ) {
			// info graphic
			IGAsset asset = (IGAsset)pmng.GetAsset( parentObject.ObjectID, parentObject.ObjectType );
			if ( null == asset ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}
			bool ret = false;
			for ( int i = 0; i < childGraphicStreamList.Count; i++ ) {
				ObjectInfo objInfo = (ObjectInfo)childGraphicStreamList[i];
				// Epochs are removed directly from the asset. A failed epoch removal stops the
				// loop and the update fails.
				if ( ObjectType.IGEpoch == objInfo.ObjectType ) {
					if ( asset.RemoveEpochByAssetID( objInfo.ObjectID ) ) {
						ret = true;
					} else {
						ret = false;
						break;
					}
				} else if ( ObjectType.IGDisplaySet == objInfo.ObjectType ) {
					IGDisplaySet displaySetAsset = (IGDisplaySet)pmng.GetAsset( objInfo.ObjectID, objInfo.ObjectType );
					if ( null == displaySetAsset ) {
						break;
					}
					// A display set is removed from the epoch named by its parent ID. A missing
					// display set asset ends the loop, and the result is whatever ret held at that
					// point.
					for ( int j = 0; j < asset.NumberOfEpochs; j++ ) {
						IGEpoch ep = (IGEpoch)asset.Epochs[j];
						if ( ep.ID == displaySetAsset.ParentObjectID ) {
							if ( ep.RemoveDisplaySetByAssetID( objInfo.ObjectID ) ) {
								ret = true;
								break;
							} else {
								ret = false;
							}
						}
					}
				}
			}
			// The result reflects only the last child processed, so an earlier failure can be
			// masked by a later success. On success the caller's stream is replaced by this asset,
			// flagged virtual.
			if ( ret ) {
				// update parent stream asset
				parentStream = asset;
				parentStream.IsVirtual = true;	// temp virtual
			} else {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
			}
			return ret;
		}

		/// <summary>
		/// update sub text
		/// </summary>
		/// <param name="parentObject">parent text ST asset</param>
		/// <param name="childGraphicStreamList">removed child text subtitle stream list</param>
		/// <param name="parentStream">updated text subtitle stream</param>
		/// <param name="pmng">project manager</param>
		/// <returns>update result</returns>
		private static bool UpdateTextSTStream( ObjectInfo parentObject, ArrayList childGraphicStreamList, ref AbstractAsset parentStream, ProjectMng pmng ) {
			TextSTAsset asset = (TextSTAsset)pmng.GetAsset( parentObject.ObjectID, parentObject.ObjectType );
			if ( null == asset ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}
			bool ret = false;
			// Unlike the graphics update, a failed removal does not stop the loop; only the last
			// dialog presentation's result decides ret. Children of other types are ignored, and a
			// list holding none of them leaves ret false and logs an error.
			for ( int i = 0; i < childGraphicStreamList.Count; i++ ) {
				ObjectInfo objInfo = (ObjectInfo)childGraphicStreamList[i];
				if ( ObjectType.TextSTDialogPresentation == objInfo.ObjectType ) {
					if ( asset.RemoveDialogPresentationByAssetID( objInfo.ObjectID ) ) {
						ret = true;
					} else {
						ret = false;
					}
				}
			}
			if ( ret ) {
				// update parent stream asset
				parentStream = asset;
				parentStream.IsVirtual = true;	// temp virtual
			} else {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
			}
			return ret;
		}
		/// <summary>
		/// check the removal of play list
		/// </summary>
		/// <param name="removeObjectData">remove object data</param>
		/// <param name="unremovableObjTable">unremovable object table</param>
		/// <param name="playListList">play list list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>whether to be able to remove the selected objects or not</returns>
		public static bool CanRemovePlayList( RemoveObjectData removeObjectData, Hashtable unremovableObjTable, ref ArrayList playListList, ProjectMng pmng )
		{
			// check argument
			if ( ( null == removeObjectData ) ||
				( null == unremovableObjTable ) ||
				( null == playListList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// for all array lists
			for ( int i = 0; i < removeObjectData.RemoveObjList.Count; i++ ) {
				ObjectInfo objInfo = (ObjectInfo)removeObjectData.RemoveObjList[i];

				// get play list
				PlayList playList = (PlayList)pmng.GetPlayList( objInfo.ObjectID );
				if ( null == playList ) {
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}

				// add play list if possible
				if ( pmng.IsAssetReferenced( playList.ID ) ) {
					unremovableObjTable.Add( playList.ID, playList.ObjectType );
				} else {
					playListList.Add( (PlayList)playList );
				}
			}
			return true;
		}

		/// <summary>
		/// check the removal of play item
		/// </summary>
		/// <param name="removeObjectData">remove object data</param>
		/// <param name="unremovableObjTable">unremovable object table</param>
		/// <param name="playListList">play list list</param>
		/// <param name="playItemIdxListList">play item index list list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>whether to be able to remove the selected objects or not</returns>
		public static bool CanRemovePlayItem( RemoveObjectData removeObjectData,
			Hashtable unremovableObjTable,
			ref ArrayList playListList, ref ArrayList playItemIdxListList,
			ProjectMng pmng )
		{
			// check the argument
			if ( ( null == removeObjectData ) ||
				( null == unremovableObjTable ) ||
				( null == playListList ) ||
				( null == playItemIdxListList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// The lists passed in may already hold playlists; entries are added to them, and index
			// lists are built parallel to playListList.
			if ( false == AddDataForRemovePlayItem( removeObjectData.RemoveObjList, ref playListList, ref playItemIdxListList, pmng ) ) {
				return false;
			}

			// for all play lists, check whether to remove the play items or not
			for ( int i = 0; i < playListList.Count; i++ ) {
				PlayList playList = (PlayList)playListList[i];
				ArrayList playItemIdxList = (ArrayList)playItemIdxListList[i];
				// Play items are guarded only in playlists with sub paths; without sub paths every
				// selected index stays removable.
				if ( 0 < playList.Number_of_SubPaths ) {
					// for each sub paths
					for ( int j = 0; j < playList.Number_of_SubPaths; j++ ) {
						SubPath subPath = playList.GetSubPathByIdx( j );
						if ( null == subPath ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}

						// for each sub play items
						for ( int k = 0; k < subPath.Number_of_SubPlayItems; k++ ) {
							SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx( k );
							if ( null == subPlayItem ) {
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
								return false;
							}
							// not to remove play items which are referenced by sub play item
							for ( int player = 0; player < playItemIdxList.Count; player++ ) {
								int playerIdx = (int)playItemIdxList[player];
								// Any selected play item at or before a sub play item's sync play
								// item is kept, not only the exact one; the index is dropped from
								// the list and player is stepped back so the next index, shifted
								// into this slot, is still checked.
								if ( playerIdx <= subPlayItem.Sync_PlayItem_id ) {
									PlayItem playItem = (PlayItem)playList.GetPlayItemByIdx( playerIdx );	// ref playeritem
									if ( null == playItem ) {
										LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
										return false;
									}
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePlayItem_RefSubPlayItem, playItem.ID, playItem.Name );
									// Hashtable.Add throws on a duplicate key, so the same play
									// item must not be marked unremovable twice, whether by
									// another sub play item here or by the play item 0 rule below.
									unremovableObjTable.Add( playItem.ID, playItem.ObjectType );
									playItemIdxList.RemoveAt( player );
									player--;
								}
							}
						}
					}
					// not to remove sub path exist play item 0 because there are main chapters
					if ( ( playList.Number_of_PlayItems - playItemIdxList.Count ) == 0 ) {
						PlayItem firstPlayItem = (PlayItem)playList.GetPlayItemByIdx( 0 );
						if ( null == firstPlayItem ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
						// not to remove play item 0
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePlayItem_SubPathExists, firstPlayItem.ID, firstPlayItem.Name );
						unremovableObjTable.Add( firstPlayItem.ID, firstPlayItem.ObjectType );
						int firstPlayerIdx = playItemIdxList.IndexOf( 0 );
						playItemIdxList.RemoveAt( firstPlayerIdx );
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Add data for check removal of play item
		/// </summary>
		/// <param name="removeObjectList">removal objects list</param>
		/// <param name="playListList">play list list</param>
		/// <param name="playItemIdxListList">playItem index list list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>add result</returns>
		private static bool AddDataForRemovePlayItem(
			ArrayList removeObjectList, ref ArrayList playListList, ref ArrayList playItemIdxListList, ProjectMng pmng )
		{
			if ( ( null == removeObjectList ) ||
				( null == playListList )||
				( null == playItemIdxListList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			PlayList playList = null;
			PlayItem playItem = null;
			for ( int i = 0; i < removeObjectList.Count; i++ ) {
				ObjectInfo objInfo = (ObjectInfo)removeObjectList[i];

				// for all index list
				for ( int j = 0; j < playListList.Count; j++ ) {
					playList = (PlayList)playListList[j];

					// check the play item
					playItem = playList.GetPlayItemByID( objInfo.ObjectID );
					// A hit adds the index to that playlist's existing list and stops the search,
					// so each playlist appears once in playListList.
					if ( null != playItem ) {
						// get the play item index
						int idx = playList.GetPlayItemIndex( playItem.ID );
						if ( Constants.USHORT_NULL == idx ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
						ArrayList plmkIdxList = (ArrayList)playItemIdxListList[j];
						plmkIdxList.Add( (int)idx );
						break;
					}
				}

				// The search above runs over earlier playlists before the parent is looked up.
				// playItem is reset in each inner pass, so null here means no playlist already in
				// playListList holds this item, and a new playlist entry with its own index list
				// is appended. playListList and playItemIdxListList stay parallel: entry j of each
				// belongs together.
				if ( null == playItem ) {
					// get the parent object ID
					long parentObjID = -1;
					if ( false == pmng.GetParentID( objInfo.ObjectID, out parentObjID ) ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					// get the play list
					playList = (PlayList)pmng.GetPlayList( parentObjID );
					if ( null == playList ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					// get the play item
					playItem = playList.GetPlayItemByID( objInfo.ObjectID );
					if ( null == playItem ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					playListList.Add( (PlayList)playList );
					// get the play item index
					int idx = playList.GetPlayItemIndex( playItem.ID );
					if ( Constants.USHORT_NULL == idx ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					ArrayList childPlmkIdxList = new ArrayList();
					childPlmkIdxList.Add( (int)idx );
					playItemIdxListList.Add( (ArrayList)childPlmkIdxList );
				}
			}

			// Index lists are sorted ascending so later checks walk play items in playlist order
			// and index 0, if present, comes first.
			for ( int i = 0; i < playItemIdxListList.Count; i++ ) {
				ArrayList playItemIdxList = (ArrayList)playItemIdxListList[i];
				playItemIdxList.Sort();
			}
			return true;
		}

		/// <summary>
		/// check seamless connection for remove play item
		/// </summary>
		/// <param name="playList">play list</param>
		/// <param name="playItemIdList">play item ID list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>check result</returns>
		public static bool CheckSeamlessConnectionForRemovePlayItem( PlayList playList, ArrayList playItemIdList, ProjectMng pmng )
		{
			if ( ( null == playList ) ||
				( null == playItemIdList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			// compare the play item with its previous play
			for ( int i = 0; i < playItemIdList.Count; i++ ) {
				long playItemID = (long)playItemIdList[i];
				PlayItem targetPlayItem = playList.GetPlayItemByID( playItemID );
				if ( null == targetPlayItem ) {
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					return false;
				}
				int targetPlayItemIdx = playList.GetPlayItemIndex( targetPlayItem.ID );

				// compare default
				if ( ( 0 < targetPlayItemIdx ) && ( ConnectionCondition.Seamless != targetPlayItem.Connection_condition ) ) {
					PlayItem prePlayItem = playList.GetPlayItemByIdx( targetPlayItemIdx - 1 );
					if ( null == prePlayItem ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					AuthAppResult result = CheckConnectCondition( playList, targetPlayItem, prePlayItem, targetPlayItemIdx, pmng );
					if ( AuthAppResultCode.Success != result.Code ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Warning, ErrMsg.ErrStr_PlayItemConnectionRelationship );
					}
				}
			}
			return true;
		}

		/// <summary>
		/// check the removal of play list mark
		/// </summary>
		/// <param name="removeObjectData">remove object data</param>
		/// <param name="unremovableObjTable">unremovable object table</param>
		/// <param name="playListList">play list list</param>
		/// <param name="plMarkIdxListList">plmk index list list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>whether to be able to remove the selected objects or not</returns>
		public static bool CanRemovePlayListMark( RemoveObjectData removeObjectData,
			Hashtable unremovableObjTable,
			ref ArrayList playListList, ref ArrayList plMarkIdxListList,
			ProjectMng pmng )
		{
			// check the argument
			if ( ( null == removeObjectData ) ||
				( null == unremovableObjTable ) ||
				( null == playListList ) ||
				( null == plMarkIdxListList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			if ( false == AddDataForRemovePlayListMark( removeObjectData.RemoveObjList, ref playListList, ref plMarkIdxListList, pmng ) ) {
				return false;
			}

			// for all play lists, check whether to remove the play list marks or not
			for ( int i = 0; i < playListList.Count; i++ ) {
				PlayList playList = (PlayList)playListList[i];
				ArrayList plMarkIdxList = (ArrayList)plMarkIdxListList[i];

				// for each play list mark
				for ( int j = 0; j < plMarkIdxList.Count; j++ ) {
					int plMarkIdx = (int)plMarkIdxList[j];
					PlayList.PlayListMarkData plMarkData = playList.GetPlayListMarkDataByIdx( plMarkIdx );
					if ( null == plMarkData ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					// The mark's Ref_to_PlayItem_id is used as a play item index.
					PlayItem playItem = (PlayItem)playList.GetPlayItemByIdx( plMarkData.Ref_to_PlayItem_id );
					if ( null == playItem ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// check whether to remove the play list mark or not
					if ( false == IsAllowedToRemovePlayListMark( playItem, plMarkIdx, pmng ) ) {
						unremovableObjTable.Add( plMarkData.ID, plMarkData.ObjectType );
						// Removing from the list being walked, then stepping j back, so the
						// element that moved into slot j is still checked.
						plMarkIdxList.RemoveAt( j );	// update list
						j--;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Add data for check removal of play list mark
		/// </summary>
		/// <param name="removeObjectList">removal objects list</param>
		/// <param name="playListList">play list list</param>
		/// <param name="plMarkIdxListList">plmk index list list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>add result</returns>
		private static bool AddDataForRemovePlayListMark( ArrayList removeObjectList,
			ref ArrayList playListList, ref ArrayList plMarkIdxListList, ProjectMng pmng )
		{
			if ( ( null == removeObjectList ) ||
				( null == playListList ) ||
				( null == plMarkIdxListList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			PlayList playList = null;
			PlayList.PlayListMarkData plMarkData = null;
			for ( int i = 0; i < removeObjectList.Count; i++ ) {
				ObjectInfo objInfo = (ObjectInfo)removeObjectList[i];

				// for all index list
				for ( int j = 0; j < playListList.Count; j++ ) {
					playList = (PlayList)playListList[j];

					// check the play list mark
					plMarkData = playList.GetPlayListMarkDataByID( objInfo.ObjectID );
					if ( null != plMarkData ) {
						// get the play list mark index
						int idx = playList.GetPlayListMarkDataIndex( plMarkData.ID );
						if ( Constants.USHORT_NULL == idx ) {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return false;
						}
						ArrayList plmkIdxList = (ArrayList)plMarkIdxListList[j];
						plmkIdxList.Add( (int)idx );
						break;
					}
				}

				// Same parallel list rule as for play items: a mark not found in a listed playlist
				// starts a new playlist entry found through its parent ID.
				if ( null == plMarkData ) {
					// get the parent object ID
					long parentObjID = -1;
					if ( false == pmng.GetParentID( objInfo.ObjectID, out parentObjID ) ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					// get the play list
					playList = (PlayList)pmng.GetPlayList( parentObjID );
					if ( null == playList ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					// get the play list mark
					plMarkData = playList.GetPlayListMarkDataByID( objInfo.ObjectID );
					if ( null == plMarkData ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					playListList.Add( (PlayList)playList );
					// get the play list mark index
					int idx = playList.GetPlayListMarkDataIndex( plMarkData.ID );
					if ( Constants.USHORT_NULL == idx ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}
					ArrayList childPlmkIdxList = new ArrayList();
					childPlmkIdxList.Add( (int)idx );
					plMarkIdxListList.Add( (ArrayList)childPlmkIdxList );
				}
			}

			// Sorting puts mark index 0 first, where IsAllowedToRemovePlayListMark rejects it.
			for ( int i = 0; i < plMarkIdxListList.Count; i++ ) {
				ArrayList plMarkIdxList = (ArrayList)plMarkIdxListList[i];
				plMarkIdxList.Sort();
			}
			return true;
		}

		/// <summary>
		/// check whether removing play list mark is allowed or not
		/// </summary>
		/// <param name="playItem">play item</param>
		/// <param name="playListMarkIdx">play list mark index</param>
		/// <param name="pmng">project manager</param>
		/// <returns>check result</returns>
		private static bool IsAllowedToRemovePlayListMark( PlayItem playItem, int playListMarkIdx, ProjectMng pmng )
		{
			// The first playlist mark of a playlist is never removable. Beyond that, a mark may be
			// removed only when its play item holds a clip of application type Movie whose video
			// stream is of video type Movie.
			if ( playListMarkIdx == 0 ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_FirstPlmkIsNotRemovable );
				return false;
			}
			if ( false == playItem.HasClip ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoClipInPlayItem );
				return false;
			}
			ClipInfo clip = (ClipInfo)pmng.GetClipInfo( playItem.ClipInfoID );
			if ( null == clip ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			if ( ClipInfo.ApplicationTypes.MovieApplication != clip.ApplicationType ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePlmk_AppTypeIsNotMovie );
				return false;
			}
			if ( !clip.HasVideoStream ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_NoVideoInClipInPlayItem );
				return false;
			}
			// The cast assumes the clip's video stream asset is a VideoAsset; HasVideoStream above
			// ensures only that VideoStream is present.
			if ( VideoType.VideoType_Movie != ( (VideoAsset)clip.VideoStream.StreamAsset ).VideoType ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemovePlmk_VideoTypeIsSlideShow );
				return false;
			}
			return true;
		}

		/// <summary>
		/// check the removal of sub path
		/// </summary>
		/// <param name="removeObjectData">remove object data</param>
		/// <param name="unremovableObjTable">unremovable object table</param>
		/// <param name="playListList">play list list</param>
		/// <param name="subPathIdxListList">sub path index list list</param>
		/// <param name="pmng">project manager</param>
		/// <returns>whether to be able to remove the selected objects or not</returns>
		public static bool CanRemoveSubPath( RemoveObjectData removeObjectData,
			Hashtable unremovableObjTable,
			ref ArrayList playListList, ref ArrayList subPathIdxListList, ProjectMng pmng )
		{
			// check the argument
			if ( ( null == removeObjectData ) ||
				( null == unremovableObjTable ) ||
				( null == playListList ) ||
				( null == subPathIdxListList ) ||
				( null == pmng ) ) {
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return false;
			}

			if ( false == AddDataForRemoveSubPath( removeObjectData.RemoveObjList, ref playListList, ref subPathIdxListList, pmng ) ) {
				return false;
			}

			// check whether to remove the sub paths or not
			for ( int i = 0; i < playListList.Count; i++ ) {
				ArrayList removableSubPathIdxList = new ArrayList();
				Hashtable refSubPathIdxListTable = new Hashtable();
				PlayList playList = (PlayList)playListList[i];
				ArrayList subPathIdxList = (ArrayList)subPathIdxListList[i];

				// 1st check
				for ( int j = 0; j < subPathIdxList.Count; j++ ) {
					int subPlayIdx = (int)subPathIdxList[j];
					SubPath subPath = playList.GetSubPathByIdx( subPlayIdx );
					if ( null == subPath ) {
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return false;
					}

					// get the referenced sub path index list
					ArrayList refSubPathIdxList = new ArrayList();
					// A failed reference lookup ends the whole check with false; it is not logged
					// here.
					AuthAppResult result = GetRefSubPathIdxList( playList, subPath, ref refSubPathIdxList, pmng );
					if ( AuthAppResultCode.Success != result.Code ) {
						return false;
					}

					// check the referenced sub paths
					if ( 0 < refSubPathIdxList.Count ) {
						// First pass: a sub path referenced by other sub paths is removable only
						// if IsAllowedToRemoveSubPath accepts the selected index list. Sub paths
						// with no references skip this check and stay in the list.
						if ( IsAllowedToRemoveSubPath( subPathIdxList, ref refSubPathIdxList ) ) {
							removableSubPathIdxList.Add( (int)subPlayIdx );
							refSubPathIdxListTable.Add( (int)subPlayIdx, (ArrayList)refSubPathIdxList );
						} else {
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPathRefByOtherSubPath, subPath.ID, subPath.Name );
							LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_Common_FollowingMessage );
							for ( int counter = 0; counter < refSubPathIdxList.Count; counter++ ) {
								int idx = (int)refSubPathIdxList[counter];
								SubPath target = playList.GetSubPathByIdx( idx );
								LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_CannotRemoveSubPathRefByOtherSubPath_SubPathInfo, target.ID, target.Name );
							}
							unremovableObjTable.Add( subPath.ID, subPath.ObjectType );
							// Stepping j back keeps the next index, shifted into this slot, from
							// being skipped.
							subPathIdxList.RemoveAt( j );	// update list
							j--;
						}
					}
				}
				// 2nd check
				for ( int j = 0; j < removableSubPathIdxList.Count; j++ ) {
					int subPlayIdx = (int)removableSubPathIdxList[j];
					ArrayList refSubPathIdxList = (ArrayList)refSubPathIdxListTable[subPlayIdx];
					if ( false == IsAllowedToRemoveSubPath( subPathIdxList, ref refSubPathIdxList ) ) {
						SubPath subPath = playList.GetSubPathByIdx( subPlayIdx );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveSubPathRefByOtherSubPath, subPath.ID, subPath.Name );
						LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_Common_FollowingMessage);
						for ( int counter = 0; counter < refSubPathIdxList.Count; counter++ ) {
							int idx = (int)refSubPathIdxList[counter];
							SubPath target = playList.GetSubPathByIdx( idx );
							LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_CannotRemoveSubPathRefByOtherSubPath_SubPathInfo, target.ID, target.Name);
						}
						unremovableObjTable.Add( subPath.ID, subPath.ObjectType );
						// The index is searched by value because earlier removals have shifted
						// positions. Only one pass of recheck is made, so a removal here is not
						// carried on to sub paths already rechecked.
						int removeIdx = subPathIdxList.IndexOf( (int)subPlayIdx );
						subPathIdxList.RemoveAt( removeIdx );	// update list
					}
				}
			}
			return true;
		}
	}
}
