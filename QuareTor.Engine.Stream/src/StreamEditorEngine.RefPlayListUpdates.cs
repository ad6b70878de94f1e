/*
 * Carries edits of a clip's elementary streams into every playlist that references the clip,
 * through its PlayItems and its SubPlayItems. RemoveClipStreamInfoToAllRefPlayList drops a stream
 * and re-derives PID tables and IN/OUT times, while ReflectESTimeToAllRefPlayList re-derives only
 * the times. Both look a playlist up first in the caller's array of updated playlists and
 * otherwise fall back to GetPlayListProc, then store it back with SetPlayListToArray, so several
 * references to one playlist build on each other's edits. The two Add helpers pick a per-type
 * routine for a PlayItem or a SubPlayItem by stream type.
 */
using System;
using System.Collections;
using BD = QuareTor.Objects.BD;
using Asset = QuareTor.Objects.Asset;
using QuareTor.Objects;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Library.Mui;
using QuareTor.UI.Log;
using QuareTor.Client.ProjectManager;
using QuareTor.Resource;	// error message
using QuareTor.Environment;
using System.IO;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
		//-------------------------------------------------
		// 概　要　 : Remove ClipStreamInfo from all referencing PlayLists.
		//-------------------------------------------------
		// 引　数　 : ClipInfo clipInfo
		//          : ClipStreamInfo clipStreamInfo
		//          : int streamIdx
		//          : ref ArrayList updatedPlayListArray
		//-------------------------------------------------
		// 戻り値   : AuthAppResult
		//-------------------------------------------------
		private AuthAppResult RemoveClipStreamInfoToAllRefPlayList( BD.ClipInfo clipInfo, BD.ClipStreamInfo clipStreamInfo, int streamIdx, ref ArrayList updatedPlayListArray )
		{
			// The result stays Error until the very end, so every early return reports failure;
			// playlists already stored in updatedPlayListArray before the failure stay there.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			//----------------------
			//	update PlayItem
			//----------------------
			if ( ( clipInfo.IsUsedByPlayItem )
			&& ( clipStreamInfo.ClipStreamType != BD.ClipStreamType.SecondaryAudio
			&& clipStreamInfo.ClipStreamType != BD.ClipStreamType.SecondaryVideo ) )
			{
				int index;

				// Gathers the PlayListMark entries that SetPlayItemInOutTime drops across all
				// references, so they can be logged together after the loop.
				ArrayList playItemMarkRemovedArray = new ArrayList();

				foreach ( BD.ClipInfo.RefPlayItemInfo refInfo in clipInfo.AllPlayItemRefs )
				{
					// Only the removal branch uses this, to record the index of each PlayItem it
					// changed.
					PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo( refInfo.PlayListID );

					// Looking in the working array first means a second reference to the same
					// playlist edits the version already changed earlier in this call instead of
					// fetching it again.
					BD.PlayList playList = GetPlayListInArray( refInfo.PlayListID, updatedPlayListArray );
					if ( playList == null )
					{
						playList = GetPlayListProc( refInfo.PlayListID );
						if ( playList == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}
					}

					BD.PlayItem playItem = playList.GetPlayItemByID( refInfo.PlayItemID );
					if ( playItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					// The result is indexed by (int)ClipStreamType, and each entry is a list that
					// is searched for streamIdx to see whether this PlayItem uses the stream.
					ArrayList streamList = ClipStreamLib.GetUsedStreamList( m_pmng, playItem );

					if ( streamList != null )
					{
						// For example, if the stream type's integer value is 2, entry 2 holds the
						// indices of that type used by the PlayItem.
						ArrayList streamArray = (ArrayList)streamList[(int)(clipStreamInfo.ClipStreamType)];

						if ( streamArray != null )
						{
							// When the PlayItem does not use streamIdx, its stream entries are
							// left alone and only the PID refresh runs.
							if ( streamArray.Contains( streamIdx ) == false )
							{
								//	delete no used clip stream only
								if ( RefreshStreamPidByEsEditedRefPlayItem( ref playList, clipInfo, clipStreamInfo, streamIdx, refInfo.PlayItemID, false ).Code != AuthAppResultCode.Success )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return result;
								}

								// playList is passed by ref to the refresh, so it may have been
								// replaced; the null check keeps a null out of the array.
								if ( playList != null )
								{
									SetPlayListToArray( playList, updatedPlayListArray );
								}
							}
							else
							{
								//----------------------------------------
								//	delete clipStreamInfo from PlayItem
								//----------------------------------------
								if ( RemoveClipStreamInfoToRefPlayItem( clipStreamInfo, ref playList, refInfo.PlayItemID, refInfo.AngleID ).Code != AuthAppResultCode.Success )
								{
									return result;
								}

								if ( RefreshStreamPidByEsEditedRefPlayItem( ref playList, clipInfo, clipStreamInfo, streamIdx, refInfo.PlayItemID, false ).Code != AuthAppResultCode.Success )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return result;
								}

								//	angleIdx = 0 : g_invariantPlayItems ~
								//	angleIdx = ~ : g_pTitleEL->anglelist[angleIdx].playitemlist
								if ( refInfo.AngleID == 0 )
								{
									// This overload is read again after the removal, so the times
									// are based on the streams the PlayItem still has.
									streamList = ClipStreamLib.GetUsedStreamList( playItem, clipInfo );
									if ( streamList == null )
									{
										LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
										return result;
									}

									// Times are recomputed when the removed stream is video or the
									// clip is not VAR_SPEED; removing, say, an audio stream from a
									// VAR_SPEED clip leaves IN/OUT unchanged.
									if ( ( clipStreamInfo.ClipStreamType == BD.ClipStreamType.Video )
									|| ( clipInfo.ApplicationType != BD.ClipInfo.ApplicationTypes.VAR_SPEED ) )
									{
										// Marks that this call drops are appended to
										// playItemMarkRemovedArray for the log below.
										if ( SetPlayItemInOutTime( ref playList, ref playItem, clipInfo, streamList, playItemMarkRemovedArray ).Code != AuthAppResultCode.Success )
										{
											return result;
										}
									}
								}

								if ( playList != null )
								{
									SetPlayListToArray( playList, updatedPlayListArray );
								}

								// PlayItems flagged for seamless angle change get their
								// different-audio setting re-evaluated against the clip after the
								// stream is gone.
								if ( playItem.Is_seamless_angle_change == true )
								{
									if ( SetIsDifferentAudios( playItem, clipInfo ).Code != AuthAppResultCode.Success )
									{
										return result;
									}
								}

								// The index is read after all edits and stored in the playlist's
								// update info.
								index = playList.GetPlayItemIndex( refInfo.PlayItemID );
								playListUpdateInfo.AddPlayItemIdx( index );
							}
						}
					}
				}

				//	出力ログ メッセージ
				if ( playItemMarkRemovedArray.Count > 0 )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_RemovePlmkAuto_RefVideoRemoved );
					foreach ( BD.PlayList.PlayListMarkData markData in playItemMarkRemovedArray )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_RemovePlmkAuto_PlmkInfo, markData.ID, markData.Name, markData.ParentObjectID );
					}
				}
			}

			//----------------------
			//	update SubPlayItem
			//----------------------
			if ( ( clipInfo.IsUsedBySubPlayItem )
			&& ( clipStreamInfo.ClipStreamType != BD.ClipStreamType.Video ) )
			{
				int subPathIdx;

				foreach ( BD.ClipInfo.RefSubPlayItemInfo refInfo in clipInfo.AllSubPlayItemRefs )
				{
					PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo( refInfo.PlayListID );

					BD.PlayList playList = GetPlayListInArray( refInfo.PlayListID, updatedPlayListArray );
					if ( playList == null )
					{
						playList = GetPlayListProc( refInfo.PlayListID );
						if ( playList == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}
					}

					BD.SubPath subPath = playList.GetSubPathByID( refInfo.SubPathID );
					if ( subPath == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					BD.SubPlayItem subPlayItem = subPath.GetSubPlayItemByID( refInfo.SubPlayItemID );
					if ( subPlayItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					// The clip's position within the SubPlayItem is what GetUsedStreamList takes
					// to pick the streams for this clip.
					subPathIdx = subPlayItem.GetClipIndex( clipInfo.ID );

					ArrayList streamList = ClipStreamLib.GetUsedStreamList( m_pmng, subPlayItem, subPathIdx );

					if ( streamList != null )
					{
						ArrayList streamArray = (ArrayList)streamList[(int)(clipStreamInfo.ClipStreamType)];

						if ( streamArray != null )
						{
							// Mirrors the PlayItem branch: an unused stream only triggers the PID
							// refresh for this SubPlayItem.
							if ( streamArray.Contains( streamIdx ) == false )
							{
								//	delete no used clip stream only
								if ( RefreshStreamPidByEsEditedRefSubPlayItem( ref playList, clipInfo, clipStreamInfo, streamIdx, refInfo.SubPathID, refInfo.SubPlayItemID, false ).Code != AuthAppResultCode.Success )
								{
									return result;
								}

								if ( playList != null )
								{
									SetPlayListToArray( playList, updatedPlayListArray );
								}
							}
							else
							{
								//	on delete clipStreamInfo
								if ( RemoveClipStreamInfoToRefSubPlayItem( clipInfo, clipStreamInfo, ref playList, refInfo.SubPathID, refInfo.SubPlayItemID ).Code != AuthAppResultCode.Success )
								{
									return result;
								}

								//	refresh table
								if ( RefreshStreamPidByEsEditedRefSubPlayItem( ref playList, clipInfo, clipStreamInfo, streamIdx, refInfo.SubPathID, refInfo.SubPlayItemID, false ).Code != AuthAppResultCode.Success )
								{
									return result;
								}

								// Sync_PlayItem_id is used as an index into the playlist's
								// PlayItems, not as an ID.
								BD.PlayItem syncPlayItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );

								if ( syncPlayItem == null )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return result;
								}

								//	angleIdx = 0 : g_invariantPlayItems ~
								//	angleIdx = ~ : g_pTitleEL->anglelist[angleIdx].playitemlist
								if ( subPath.GetSubPlayItemIdxSameSyncPI( subPlayItem.ID ) == 0 )
								{
									streamList = ClipStreamLib.GetUsedStreamList( subPath, subPlayItem, syncPlayItem, clipInfo );
								}
								else
								{
									// Index 0 asks for the first SubPlayItem synced to this
									// PlayItem; e.g. with three SubPlayItems on PlayItem 2, the
									// third one uses the first one's ID.
									long positionSubPIID = subPath.GetSubPlayItemIDByIdxSameSyncPI( (int)( subPlayItem.Sync_PlayItem_id ), 0 );

									BD.SubPlayItem positionSubPlayItem = subPath.GetSubPlayItemByID( positionSubPIID );

									if ( positionSubPlayItem == null )
									{
										LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
										return result;
									}

									BD.ClipInfo positionClipInfo = (BD.ClipInfo)m_pmng.GetClipInfo( positionSubPlayItem.ClipInfoID );

									if ( positionClipInfo == null )
									{
										LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
										return result;
									}

									streamList = ClipStreamLib.GetUsedStreamList( subPath, positionSubPlayItem, syncPlayItem, positionClipInfo );
								}

								if ( streamList == null )
								{
									LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
									return result;
								}

								if ( SetSubPlayItemInOutTime( playList, syncPlayItem, subPath, clipInfo, ref subPlayItem, streamList ).Code != AuthAppResultCode.Success )
								{
									return result;
								}

								// In OutOfMux_Sync_PiP_MoreES and TextST subpaths, editing the
								// first SubPlayItem of a sync PlayItem also retimes the later ones
								// on that PlayItem with the same stream list.
								if ( ( subPath.SubPathType == BD.SubPathType.OutOfMux_Sync_PiP_MoreES )
								|| ( subPath.SubPathType == BD.SubPathType.TextST ) )
								{
									if ( subPath.GetSubPlayItemIdxSameSyncPI( subPlayItem.ID ) == 0 )
									{
										// The scan starts just after the edited SubPlayItem; it
										// stops at the first one with a larger Sync_PlayItem_id
										// and skips smaller ones without stopping.
										for ( int i = ( subPath.GetSubPlayItemIdxByID( subPlayItem.ID ) + 1 ) ; i < subPath.Number_of_SubPlayItems ; i++ )
										{
											BD.SubPlayItem tmpSubPlayItem = subPath.GetSubPlayItemByIdx( i );
											if ( tmpSubPlayItem == null )
											{
												LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
												return result;
											}

											if ( tmpSubPlayItem.Sync_PlayItem_id == subPlayItem.Sync_PlayItem_id )
											{
												BD.ClipInfo tmpClipInfo = (BD.ClipInfo)m_pmng.GetClipInfo( tmpSubPlayItem.ClipInfoID );

												if ( tmpClipInfo == null )
												{
													LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
													return result;
												}

												if ( SetSubPlayItemInOutTime( playList, syncPlayItem, subPath, tmpClipInfo, ref tmpSubPlayItem, streamList ).Code != AuthAppResultCode.Success )
												{
													return result;
												}
											}
											else if ( tmpSubPlayItem.Sync_PlayItem_id > subPlayItem.Sync_PlayItem_id )
											{
												break;
											}
										}
									}
								}

								if ( playList != null )
								{
									SetPlayListToArray( playList, updatedPlayListArray );
								}
							}
						}
					}
				}
			}

			// A clip referenced by neither kind of item, or a stream type excluded from both
			// passes, also ends here with Success and no changes.
			result.Code = AuthAppResultCode.Success;

			return result;
		}

		//-------------------------------------------------
		// 概　要　 : Set TimeInfoToRefPlayList.
		//-------------------------------------------------
		// 引　数　 : ClipInfo clipInfo
		//          : ClipStreamType clipStreamType
		//          : ref ArrayList updatedPlayListArray
		//-------------------------------------------------
		// 戻り値   : AuthAppResult
		//-------------------------------------------------
		private AuthAppResult ReflectESTimeToAllRefPlayList( BD.ClipInfo clipInfo, BD.ClipStreamType clipStreamType, ref ArrayList updatedPlayListArray )
		{
			// Unlike removal, this method never changes which streams an item uses; it only
			// recomputes IN/OUT times from the current streams.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			if ( updatedPlayListArray == null )
			{
				// SetPlayListToArray iterates the array without a null check, so a new one is
				// created here, and the ref parameter hands it back to the caller.
				updatedPlayListArray = new ArrayList();
			}

			//----------------------
			//	update PlayItem
			//----------------------
			if ( ( clipInfo.IsUsedByPlayItem )
			&& ( clipStreamType != BD.ClipStreamType.SecondaryAudio
			&& clipStreamType != BD.ClipStreamType.SecondaryVideo ) )
			{
				ArrayList playItemMarkRemovedArray = new ArrayList();

				foreach ( BD.ClipInfo.RefPlayItemInfo refInfo in clipInfo.AllPlayItemRefs )
				{
					PlayListUpdateInfo playListUpdateInfo = GetPlayListUpdateInfo( refInfo.PlayListID );

					// References with a nonzero AngleID are skipped completely and are not written
					// to the array.
					if ( refInfo.AngleID == 0 )
					{
						BD.PlayList playList = GetPlayListInArray( refInfo.PlayListID, updatedPlayListArray );
						if ( playList == null )
						{
							playList = GetPlayListProc( refInfo.PlayListID );
							if ( playList == null )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
								return result;
							}
						}

						BD.PlayItem playItem = playList.GetPlayItemByID( refInfo.PlayItemID );
						if ( playItem == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}

						ArrayList streamList = ClipStreamLib.GetUsedStreamList( playItem, clipInfo );
						if ( streamList == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}

						// The old times are kept only to detect a change for the log message
						// below.
						uint oldInTime = playItem.IN_time;
						uint oldOutTime = playItem.OUT_time;

						// Same rule as in removal: a VAR_SPEED clip whose changed stream is not
						// video keeps its PlayItem times.
						if ( ( clipStreamType == BD.ClipStreamType.Video )
						|| ( clipInfo.ApplicationType != BD.ClipInfo.ApplicationTypes.VAR_SPEED ) )
						{
							if ( SetPlayItemInOutTime( ref playList, ref playItem, clipInfo, streamList, playItemMarkRemovedArray ).Code != AuthAppResultCode.Success )
							{
								return result;
							}
						}

						// For example, if IN_time moves from 1000 to 1500, a message is logged,
						// but only when the clip's video asset is VARIABLESPEED or CONSTRAINT.
						if ( oldInTime != playItem.IN_time
						|| oldOutTime != playItem.OUT_time )
						{
							//	出力ログ メッセージ
							if ( ( Asset.VideoType.VARIABLESPEED == ((Asset.VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType )
							|| ( Asset.VideoType.CONSTRAINT == ((Asset.VideoAsset)clipInfo.VideoStream.StreamAsset).VideoType ) )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_UpdatePlmkAuto_RefVideoTimeChanged, playItem.ID, playItem.Name, playList.ID, playList.Name );
							}
						}

						// Stored even when the times did not change, replacing any earlier entry
						// for this playlist.
						SetPlayListToArray( playList, updatedPlayListArray );
					}
				}

				//	出力ログ メッセージ
				if ( playItemMarkRemovedArray.Count > 0 )
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Info, ErrMsg.ErrStr_RemovePlmkAuto_RefVideoTimeChanged );
					foreach ( BD.PlayList.PlayListMarkData markData in playItemMarkRemovedArray )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Normal, ErrMsg.ErrStr_RemovePlmkAuto_PlmkInfo, markData.ID, markData.Name, markData.ParentObjectID );
					}
				}
			}

			//----------------------
			//	update SubPlayItem
			//----------------------
			if ( ( clipInfo.IsUsedBySubPlayItem )
			&& ( clipStreamType != BD.ClipStreamType.Video ) )
			{
				// Every SubPlayItem reference is retimed here, whatever streams it uses; later
				// SubPlayItems on the same sync PlayItem are not retimed in this pass.
				foreach ( BD.ClipInfo.RefSubPlayItemInfo refInfo in clipInfo.AllSubPlayItemRefs )
				{
					BD.PlayList playList = GetPlayListInArray( refInfo.PlayListID, updatedPlayListArray );
					if ( playList == null )
					{
						playList = GetPlayListProc( refInfo.PlayListID );
						if ( playList == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}
					}

					BD.SubPath subPath = playList.GetSubPathByID( refInfo.SubPathID );
					if ( subPath == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					BD.SubPlayItem subPlayItem = subPath.GetSubPlayItemByID( refInfo.SubPlayItemID );
					if ( subPlayItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					// As in removal, Sync_PlayItem_id indexes the PlayItems rather than naming one
					// by ID.
					BD.PlayItem syncPlayItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );
					if ( syncPlayItem == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					ArrayList streamList = null;

					// The first SubPlayItem on the sync PlayItem supplies the stream list,
					// matching the rule in the removal pass.
					if ( subPath.GetSubPlayItemIdxSameSyncPI( subPlayItem.ID ) == 0 )
					{
						streamList = ClipStreamLib.GetUsedStreamList( subPath, subPlayItem, syncPlayItem, clipInfo );
					}
					else
					{
						long positionSubPIID = subPath.GetSubPlayItemIDByIdxSameSyncPI( (int)( subPlayItem.Sync_PlayItem_id ), 0 );

						BD.SubPlayItem positionSubPlayItem = subPath.GetSubPlayItemByID( positionSubPIID );

						if ( positionSubPlayItem == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}

						BD.ClipInfo positionClipInfo = (BD.ClipInfo)m_pmng.GetClipInfo( positionSubPlayItem.ClipInfoID );

						if ( positionClipInfo == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							return result;
						}

						streamList = ClipStreamLib.GetUsedStreamList( subPath, positionSubPlayItem, syncPlayItem, positionClipInfo );
					}

					if ( streamList == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
						return result;
					}

					if ( SetSubPlayItemInOutTime( playList, syncPlayItem, subPath, clipInfo, ref subPlayItem, streamList ).Code != AuthAppResultCode.Success )
					{
						return result;
					}

					SetPlayListToArray( playList, updatedPlayListArray );
				}
			}

			// Success is reached only when every reference in both passes was processed without
			// failure.
			result.Code = AuthAppResultCode.Success;

			return result;
		}

		/// <summary>
		/// Linear search by playlist ID that returns the first match, or null when the array is
		/// null or holds no such ID.
		/// </summary>
		private BD.PlayList GetPlayListInArray( long playListID, ArrayList updatedPlayListArray )
		{
			if ( updatedPlayListArray == null )
			{
				return null;
			}

			foreach ( BD.PlayList playList in updatedPlayListArray )
			{
				if ( playList.ID == playListID )
				{
					return playList;
				}
			}

			return null;
		}

		/// <summary>
		/// Keeps at most one entry per playlist ID: any entry with the same ID is removed and the
		/// given playlist is appended, so the latest object moves to the end.
		/// </summary>
		private void SetPlayListToArray( BD.PlayList playList, ArrayList updatedPlayListArray )
		{
			foreach ( BD.PlayList tmpPlayList in updatedPlayListArray )
			{
				if ( tmpPlayList.ID == playList.ID )
				{
					updatedPlayListArray.Remove( tmpPlayList );
					// Leaving the loop right after Remove is required, because changing an
					// ArrayList during foreach makes the next step of the enumerator throw.
					break;
				}
			}

			updatedPlayListArray.Add( playList );
		}

		//-------------------------------------------------
		// 概　要　 : Add ClipStreamInfo to PlayItem
		//-------------------------------------------------
		// 引　数　 : ClipStreamInfo clipStreamInfo
		//          : ClipInfo clipInfo
		//          : ref PlayList playList
		//          : long playItemID
		//			: int angleIdx
		//-------------------------------------------------
		// 戻り値   : AuthAppResult
		//-------------------------------------------------
		private AuthAppResult AddClipStreamInfoToRefPlayItem( BD.ClipStreamInfo clipStreamInfo, BD.ClipInfo clipInfo, ref BD.PlayList playList, long playItemID, int angleIdx )
		{
			// Stays Error for stream types with no case below.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			BD.PlayItem playItem = playList.GetPlayItemByID( playItemID );
			if ( playItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
			}

			//	Add ClipStreamInfo
			switch ( clipStreamInfo.ClipStreamType )
			{
				case BD.ClipStreamType.Video :
					result = AddVideoStreamToRefPlayItem( ref playList, ref playItem, clipStreamInfo, clipInfo, angleIdx );
					break;

				case BD.ClipStreamType.PrimaryAudio :
					result = AddPrimaryAudioStreamToRefPlayItem( ref playList, ref playItem, clipStreamInfo, clipInfo, angleIdx );
					break;

				case BD.ClipStreamType.PG :
					result = AddPGStreamToRefPlayItem( ref playList, ref playItem, clipStreamInfo, clipInfo, angleIdx );
					break;

				case BD.ClipStreamType.IG :
					result = AddIGStreamToRefPlayItem( ref playList, ref playItem, clipStreamInfo, clipInfo, angleIdx );
					break;

				case BD.ClipStreamType.SecondaryAudio :
				case BD.ClipStreamType.SecondaryVideo :
					result.Code = AuthAppResultCode.Success;
					break;

				// TextST and any other unlisted type end here and return Error.
				default :
					return result;
			}

			return result;
		}

		//-------------------------------------------------
		// 概　要　 : Add ClipStreamInfo to SubPlayItem
		//-------------------------------------------------
		// 引　数　 : ClipStreamInfo clipStreamInfo
		//          : ClipInfo clipInfo
		//          : ref PlayList playList
		//          : long subPathID
		//			: long subPlayItemID
		//-------------------------------------------------
		// 戻り値   : AuthAppResult
		//-------------------------------------------------
		private AuthAppResult AddClipStreamInfoToRefSubPlayItem( BD.ClipStreamInfo clipStreamInfo, BD.ClipInfo clipInfo, ref BD.PlayList playList, long subPathID, long subPlayItemID )
		{
			// The subpath, the SubPlayItem and its sync PlayItem are all resolved before dispatch,
			// and a missing one ends the call with Error.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			BD.SubPath subPath = playList.GetSubPathByID( subPathID );
			if ( subPath == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			BD.SubPlayItem subPlayItem = subPath.GetSubPlayItemByID( subPlayItemID );
			if ( subPlayItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// Sync_PlayItem_id is taken as an index into the playlist's PlayItems.
			BD.PlayItem syncPlayItem = playList.GetPlayItemByIdx( (int)subPlayItem.Sync_PlayItem_id );

			if ( syncPlayItem == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			//	Add ClipStreamInfo
			switch ( clipStreamInfo.ClipStreamType )
			{
				case BD.ClipStreamType.Video :
					result.Code = AuthAppResultCode.Success;
					break;

				case BD.ClipStreamType.PrimaryAudio :
					result = AddPrimaryAudioStreamToRefSubPlayItem( ref playList, ref subPath, ref subPlayItem, ref syncPlayItem, clipStreamInfo, clipInfo );
					break;

				case BD.ClipStreamType.PG :
					result = AddPGStreamToRefSubPlayItem( ref playList, ref subPath, ref subPlayItem, ref syncPlayItem, clipStreamInfo, clipInfo );
					break;

				case BD.ClipStreamType.IG :
					result = AddIGStreamToRefSubPlayItem( ref playList, ref subPath, ref subPlayItem, ref syncPlayItem, clipStreamInfo, clipInfo );
					break;

				case BD.ClipStreamType.TextST :
					result = AddTextSTStreamToRefSubPlayItem( ref playList, ref subPath, ref subPlayItem, ref syncPlayItem, clipStreamInfo, clipInfo );
					break;

				case BD.ClipStreamType.SecondaryAudio :
					result = AddSecondaryAudioStreamToRefSubPlayItem( ref playList, ref subPath, ref subPlayItem, ref syncPlayItem, clipStreamInfo, clipInfo );
					break;

				case BD.ClipStreamType.SecondaryVideo :
					result = AddSecondaryVideoStreamToRefSubPlayItem( ref playList, ref subPath, ref subPlayItem, ref syncPlayItem, clipStreamInfo, clipInfo );
					break;
			}

			return result;
		}
	}
}
