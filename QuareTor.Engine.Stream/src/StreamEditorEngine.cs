/*
 * Checks and applies edits to stream-structure objects on behalf of the project manager.
 * IsObjectUpdatable picks a diff check from the runtime type of the old object (play list, play
 * item, sub path, sub play item, play list mark or asset). For a changed asset whose upstream
 * asset is referenced, it also updates the graphic stream and the object times. RemoveObject works
 * in two phases: a sort pass groups the requested objects by edit type in a fresh RemoveObjectMng,
 * then a check-and-remove pass runs each group's StreamCheckRoutine check and its matching
 * AssetProc step. Objects that cannot be removed collect in that manager's table, which the data
 * path later uses to hold back folders and to filter the caller's list.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.UI.Log;


namespace QuareTor.Engine.Stream
{
	/// <summary>
	///  Editor Engine Class For Stream Structure.
	/// </summary>
	public partial class StreamEditorEngine : IEngineControlIF
	{

		#region Declaration Area

		#region Member Variable

		/// <summary>
		///  for ProjectManager
		/// </summary>
		private ProjectMng m_pmng = null;
		/// <summary>
		///  for Updated Object List
		/// </summary>
		private ArrayList m_updateList = null;

		/// <summary>
		///  is Cache ?
		/// </summary>
		private bool m_isUseCache = false;
		/// <summary>
		///  cache PlayList
		/// </summary>
		private PlayList m_cachePlayList = null;

		// for removing objects
		internal RemoveObjectMng m_removeObjMng = null;

		#endregion

		#endregion

		#region Constructor Area

		/// <summary>
		/// Leaves m_isUseCache false, so this engine instance does not use the cached play list.
		/// </summary>
		public  StreamEditorEngine( ProjectMng pmng )
		{
			m_pmng = pmng;
			m_updateList = new ArrayList();
		}

		/// <summary>
		/// Same as the single-argument constructor, except that isUseCache sets m_isUseCache.
		/// </summary>
		public  StreamEditorEngine( ProjectMng pmng, bool isUseCache )
		{
			m_pmng = pmng;
			m_updateList = new ArrayList();
			m_isUseCache = isUseCache;
		}

		#endregion

		#region IEngineControl Impliments

		/// <summary>
		/// Returns Success when the edit of oldObj into newObj may go ahead. Object kinds that need
		/// no stream check fall through to Success. For play items, sub play items and play list
		/// marks, the parent is looked up from the new object's ParentObjectID, so the check runs
		/// against the parent the item will belong to. Any asset changes made by the engine are
		/// appended to updateObjectList.
		/// </summary>
		public AuthAppResult IsObjectUpdatable(
			object oldObj, 
			object newObj, 
			ArrayList updateObjectList, 
			ArrayList updateMsgList )
		{
			// Starts as Error, but every branch either replaces the result or sets its code, so
			// Error is returned only when a check or update reports it.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
			if( oldObj is PlayList )
			{
				result =  CheckDiffToPlayList( (PlayList)oldObj, (PlayList)newObj );
			}
			else if( oldObj is PlayItem )
			{
				PlayItem newPlayItem = (PlayItem)newObj;
				PlayList parentPlayList = GetPlayListProc( newPlayItem.ParentObjectID );
				result = this.CheckDiffToPlayItem( parentPlayList, (PlayItem)oldObj, newPlayItem );  
			}
			else if( oldObj is SubPath )
			{
				result =  CheckDiffToSubPath( (SubPath)oldObj, (SubPath)newObj );
			}
			else if( oldObj is SubPlayItem )
			{
				SubPlayItem newSubPlayItem = (SubPlayItem)newObj;
				SubPath parentSubPath = (SubPath)m_pmng.GetSubPath( newSubPlayItem.ParentObjectID );
				result = this.CheckDiffToSubPlayItem( parentSubPath, (SubPlayItem)oldObj, newSubPlayItem );  
			}
			else if( oldObj is PlayList.PlayListMarkData )
			{
				PlayList.PlayListMarkData newPlayListMark = (PlayList.PlayListMarkData)newObj;
				PlayList parentPlayList = GetPlayListProc( newPlayListMark.ParentObjectID );
				result = this.CheckDiffToPlMark( parentPlayList, (PlayList.PlayListMarkData)oldObj, newPlayListMark );  
			}
			else if( oldObj is AbstractAsset && newObj is AbstractAsset )
			{
				// Set by CheckDiffToAbstractAsset when the old and new assets differ in a way that
				// needs the stream to be rebuilt. While it stays false, the diff result is
				// returned without any update.
				bool isChanged = false;

				// upstream objects to check
				AbstractAsset oldUpstreamObj = GetUpstreamAssetObject( (IAssetObject)oldObj );
				AbstractAsset newUpstreamObj = GetUpstreamAssetObject( (IAssetObject)newObj );
				
				// Types that GetUpstreamAssetObject does not map come back as null, and such an
				// edit is allowed without further checks.
				if( oldUpstreamObj == null || newUpstreamObj == null )
				{
					// There is no parent object.
					result.Code = AuthAppResultCode.Success;
					return result;
				}

				// The diff and the stream update run only when the upstream asset is in use
				// somewhere. An unreferenced asset can change freely because nothing in the stream
				// depends on it.
				if( m_pmng.IsAssetReferenced( newUpstreamObj.ID ) == true )
				{
					result = CheckDiffToAbstractAsset( (AbstractAsset)oldObj, (AbstractAsset)newObj, ref isChanged );
					if( result.IsResultSuccess )
					{
						if( isChanged == true )
						{
							// newUpstreamObj is passed by ref and may be replaced here. The object
							// time update that follows therefore compares the old upstream asset
							// with the upstream asset as it is after the graphic stream update.
							result = this.UpdateGraphicStream( (IAssetObject)newObj, oldUpstreamObj, ref newUpstreamObj, false );

							if( result.Code == AuthAppResultCode.Success )
							{
								result = this.UpdateObjTimeWithUpdatingAsset( oldUpstreamObj, newUpstreamObj, updateObjectList );
							}
						}
					}
				}
				else
				{
					// Not used.
					result.Code = AuthAppResultCode.Success;
				}

			}
			else
			{
				result.Code = AuthAppResultCode.Success;
			}

			return result;
		}

		/// <summary>
		/// Maps an asset object to the top-level asset that owns it. Top-level kinds map to
		/// themselves. Elementary-stream, epoch, display-set and effect kinds are resolved through
		/// the project manager. Any other kind yields null, which callers treat as having no
		/// parent.
		/// </summary>
		private QuareTor.Objects.Asset.AbstractAsset GetUpstreamAssetObject( IAssetObject assetObject )
		{
			QuareTor.Objects.Asset.AbstractAsset upstreamAssetObj = null;
			switch( assetObject.ObjectType )
			{
				case ObjectType.Video:
				case ObjectType.VideoS:
				case ObjectType.Audio:
				case ObjectType.Title:
				case ObjectType.AvComposition:
					upstreamAssetObj = (QuareTor.Objects.Asset.AbstractAsset)assetObject;
					break;
				case ObjectType.ClipUnit:
				case ObjectType.EditUnit:
				case ObjectType.PGEpoch:
				case ObjectType.PGDisplaySet:
				case ObjectType.VIrisESM:
				case ObjectType.VSharpnessESM:
				case ObjectType.VSkewESM:
				case ObjectType.VSoftnessESM:
				case ObjectType.VTargetLumiESM:
				case ObjectType.IGEpoch:
				case ObjectType.IGDisplaySet:
				case ObjectType.VColorkeyESM:
				case ObjectType.V3DEffectESM:
				case ObjectType.VideoCropESM:
				case ObjectType.VKeyerESM:
				case ObjectType.VStripeESM:
				case ObjectType.TextSTDialogPresentation:
				case ObjectType.SubtitleFontSizeESM:
				case ObjectType.SubtitleFontThickESM:
				case ObjectType.SubtitleZoneESM:
				case ObjectType.AEqualizeESM:
				case ObjectType.ASoftLimiterESM:
					// First finds the owning asset by ID and type, then fetches that asset again
					// through GetAssetWithInstance, so the object returned is the one the project
					// manager hands out for that ID.
					upstreamAssetObj = (QuareTor.Objects.Asset.AbstractAsset)m_pmng.GetUpstreamAssetObject( assetObject.ID, assetObject.ObjectType, ObjectType.Unknown );
					upstreamAssetObj = (QuareTor.Objects.Asset.AbstractAsset)m_pmng.GetAssetWithInstance( upstreamAssetObj.ID, upstreamAssetObj.ObjectType, 2 );				
					break;
			}
			return upstreamAssetObj;
		}
		
		/// <summary>
		/// Always returns a result with the Error code; it has no other effect.
		/// </summary>
		public QuareTor.Common.Error.AuthAppResult SetProperty(object oldObj, object newObj)
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			return result;
		}

		/// <summary>
		/// Entry point for removal. The UI type decides the path: tree-data and data views go
		/// through the data-object path, and tree-stream and stream views go through the stream
		/// path. A UI type that matches neither returns Success with nothing removed. The output
		/// lists collect the asset, folder and update information produced by the steps.
		/// </summary>
		public AuthAppResult RemoveObject( ArrayList removeObjectInfoList, Hashtable relatedInfo, ref ArrayList removeAssetBcInfoList, ref ArrayList removeFolderBcInfoList, ref ArrayList updateBcInfoList, AuthAppUIType uiType )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			// A new manager is created on every call, so the grouping and the unremovable table
			// from a previous removal never leak into this one. The sort and check methods below
			// depend on this field being set here first.
			this.m_removeObjMng = new RemoveObjectMng();

			if( AuthAppUIType.UI_TYPE_TREE_DATA == uiType || AuthAppUIType.UI_TYPE_DATA == uiType ) 
			{
				result = RemoveDataObject( removeObjectInfoList, ref updateBcInfoList );
			}

			if( AuthAppUIType.UI_TYPE_TREE_STREAM == uiType || AuthAppUIType.UI_TYPE_STREAM == uiType ) 
			{
				result = RemoveStreamObject( removeObjectInfoList, ref removeAssetBcInfoList, ref removeFolderBcInfoList, ref updateBcInfoList );
			}


			return( result );
		}

		#endregion

		#region RemoveObject
		/// <summary>
		/// Sorting must succeed before any check runs. A sort error is returned without touching
		/// project data or updateBcInfoList.
		/// </summary>
		private AuthAppResult RemoveDataObject( ArrayList removeObjectInfoList, ref ArrayList updateBcInfoList )
		{
			// Sort Through
			AuthAppResult result = SortThroughDataObject( removeObjectInfoList );

			if( result.Code != AuthAppResultCode.Success ) 
			{
				return( result ); 
			}

			// Check And Remove
			result = this.CheckAndRemoveDataObject( removeObjectInfoList, ref updateBcInfoList );
	
			return( result ); 
		}

		private AuthAppResult RemoveStreamObject( 
			ArrayList removeObjectInfoList, 
			ref ArrayList removeAssetBcInfoList, 
			ref ArrayList removeFolderBcInfoList, 
			ref ArrayList updateBcInfoList )
		{
			// Sort Through
			AuthAppResult result = SortThroughStreamObject( removeObjectInfoList );

			if( result.Code != AuthAppResultCode.Success ) 
			{
				return( result ); 
			}

			// Check And Remove
			result = this.CheckAndRemoveStreamObject( 
				removeObjectInfoList, 
				ref removeAssetBcInfoList,
				ref removeFolderBcInfoList, 
				ref updateBcInfoList );
	
			return( result ); 
		}

		/// <summary>
		/// Queues data-view objects into edit groups and stops at the first AddObjectData failure,
		/// after logging it. Objects of any kind not listed here, such as folders, are not queued.
		/// Those objects are handled later by the folder and list steps in
		/// CheckAndRemoveDataObject.
		/// </summary>
		private AuthAppResult SortThroughDataObject( ArrayList removeObjectInfoList )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			for( int i = 0; i < removeObjectInfoList.Count; i++ )
			{
				IAssetObject obj = (IAssetObject)removeObjectInfoList[i];
				switch( obj.ObjectType )
				{
					case ObjectType.Video:
					case ObjectType.VideoS:
					case ObjectType.Audio:
					case ObjectType.PG:
					case ObjectType.IG:
					case ObjectType.TextST:
					case ObjectType.Title:
					case ObjectType.AvComposition:
						// An unreferenced elementary-stream asset is not queued, because no clip
						// uses it and so no stream check is needed.
						if( this.m_pmng.IsAssetReferenced( obj.ID ) == true )
						{
							ObjectInfo info = new ObjectInfo( obj.ObjectType, obj.ID );
							result = this.m_removeObjMng.AddObjectData( EditType.RemoveESFromClip, info );
						}
						break;

					// Only these graphics-stream child types are queued when their upstream asset is
					// referenced; the other ESM types listed in GetUpstreamAssetObject are ignored
					// here. The parent is stored first and the child second.
					// CheckAndRemoveDataObject expects exactly one entry in the remove list for
					// this edit type.
					case ObjectType.PGEpoch:
					case ObjectType.PGDisplaySet:
					case ObjectType.IGEpoch:
					case ObjectType.IGDisplaySet:
					case ObjectType.TextSTDialogPresentation:
						AbstractAsset parentObj = GetUpstreamAssetObject( obj );
						if( parentObj != null && m_pmng.IsAssetReferenced( parentObj.ID ) == true )
						{
							ObjectInfo thisObjInfo = new ObjectInfo( obj.ObjectType, obj.ID );
							ObjectInfo parentObjInfo = new ObjectInfo( parentObj.ObjectType, parentObj.ID );
							result = this.m_removeObjMng.AddObjectData( EditType.UpdateObjTimeWithUpdatingAsset, parentObjInfo, thisObjInfo );
						}
						break;
				}
				if( result.Code != AuthAppResultCode.Success ) 
				{
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
					break;
				}
			}

			return( result );
		}

		/// <summary>
		/// Maps each stream-view object kind to one edit type and queues it in the remove manager.
		/// TimeInfo and any kind not listed keep EditType.Unknown and are skipped. A ClipInfo that
		/// cannot be resolved returns Error immediately, leaving earlier entries already queued.
		/// </summary>
		private AuthAppResult SortThroughStreamObject( ArrayList removeObjectInfoList )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			for( int i = 0; i < removeObjectInfoList.Count; i++ )
			{
				EditType editType = EditType.Unknown;
				IAssetObject obj = (IAssetObject)removeObjectInfoList[i];
				switch( obj.ObjectType )
				{
					case ObjectType.PlayList:
						editType = EditType.RemovePlayList;
						break;
		
					case ObjectType.PlayItem:
						editType = EditType.RemovePlayItemFromPlayList;
						break;
					case ObjectType.PlayListMarkData:
						editType = EditType.RemovePlayListMarkFromPlayList;
						break;
					case ObjectType.SubPath:
						editType = EditType.RemoveSubPathFromPlayList;
						break;
					case ObjectType.SubPlayItem:
						editType = EditType.RemoveSubPlayItemFromSubPath;
						break;
					case ObjectType.ClipInfo:
					{
						// Get ClipInfo
						ClipInfo clipInfo = null;
						// The list can hold either the ClipInfo itself or another object carrying
						// the clip's ID, so the ClipInfo is looked up by ID when needed.
						if( obj is ClipInfo )
						{
							clipInfo = (ClipInfo)obj;
						}
						else
						{
							clipInfo = (ClipInfo)this.m_pmng.GetClipInfo( obj.ID );
						}

						if( clipInfo == null )
						{
							LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
							result.Code = AuthAppResultCode.Error;
							return( result );
						}

						// An unused clip can be removed outright. A clip in use goes through
						// RemoveClipFromItem, which first detaches it from the items that
						// reference it.
						if( clipInfo.IsUsed ==  false )
						{
							editType = EditType.RemoveClip;
						}
						else
						{
							editType = EditType.RemoveClipFromItem;
						}
						break;
					}
					case ObjectType.TimeInfo:
						break;
				}

				if( EditType.Unknown != editType )
				{
					ObjectInfo removeObjInfo = new ObjectInfo( obj.ObjectType, obj.ID );
					result = this.m_removeObjMng.AddObjectData( editType, removeObjInfo );
					if( result.Code != AuthAppResultCode.Success ) 
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						break;
					}
				}
			}

			return( result );
		}
		#endregion

		#region Check And Remove
		/// <summary>
		/// Runs the group for each edit type in the order it was queued. Inside the switch, a break
		/// only leaves the switch, so the code check after the switch is what ends the loop on the
		/// first failure. Objects that fail their check are recorded in UnremovableObjTbl by the
		/// check routines.
		/// </summary>
		private AuthAppResult CheckAndRemoveDataObject(
			ArrayList removeObjectInfoList, 
			ref ArrayList updateBcInfoList )
		{
			// Start Check
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			for( int i = 0; i < this.m_removeObjMng.RemoveObjDataList.Count; i++ )
			{
				RemoveObjectData removeObj = (RemoveObjectData)this.m_removeObjMng.RemoveObjDataList[i];
				// A null entry or an empty group means the sort phase did not produce a usable
				// group, which is treated as an application error.
				if( removeObj == null )
				{
					result.Code = AuthAppResultCode.Error;
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					break;
				}
				if( removeObj.RemoveObjList.Count == 0 )
				{ 
					result.Code = AuthAppResultCode.Error;
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					break;
				}

				switch( removeObj.EditType )
				{

					case EditType.RemoveESFromClip:
					{

						ArrayList thisObjList = new ArrayList();
						// The check routine fills thisObjList with the objects that may be
						// removed. Only those objects are passed on to AssetProc_RemoveESFromClip.
						if( StreamCheckRoutine.CanRemoveESFromClip( removeObj, this.m_removeObjMng.UnremovableObjTbl, ref thisObjList, this.m_pmng ) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							result = AssetProc_RemoveESFromClip( thisObjList, ref updateBcInfoList );
							if( result.Code != AuthAppResultCode.Success ) 
							{
								break;
							}
						}
						break;
					}
					case EditType.UpdateObjTimeWithUpdatingAsset:
					{
						// SortThroughDataObject stores the upstream asset first and the child
						// second, but this group must hold exactly one entry. Any other count is
						// an error.
						if( 1 == removeObj.RemoveObjList.Count )
						{
							AbstractAsset parentObj = null;

							if( StreamCheckRoutine.CanUpdateObjTimeWithRemovingChildGraphicStream( removeObj, this.m_removeObjMng.UnremovableObjTbl, ref parentObj, this.m_pmng ) == false ) 
							{
								result.Code = AuthAppResultCode.Error;
							}
							else
							{
								// The check can pass without naming a parent. In that case there
								// is nothing to update and the result stays Success.
								if( parentObj != null )
								{
									result = AssetProc_UpdateObjTimeWithRemovingChildGraphicStream( parentObj, ref updateBcInfoList );
									if( result.Code != AuthAppResultCode.Success ) 
									{
										break;
									}
								}
							}
						}
						else
						{
							result.Code = AuthAppResultCode.Error;
						}
						break;
					}
					
				}
				if( result.Code != AuthAppResultCode.Success ) 
				{
					break;
				}
			}

			if( result.Code != AuthAppResultCode.Success )
			{
				return( result );
			}

			// These two steps run only if the loop above succeeded; a failure inside the loop is
			// returned as it is.
			result = this.AssetProc_RemoveDataFolderFromList( removeObjectInfoList );
			if( result.Code == AuthAppResultCode.Success )
			{
				result = this.RemoveDataObjectFromList( removeObjectInfoList );
			}
			
			return( result ); 
		}

		/// <summary>
		/// Stream counterpart of CheckAndRemoveDataObject. Each queued edit type gets its own
		/// StreamCheckRoutine check, which splits the group into objects to remove and their
		/// parents. The matching AssetProc step then applies the removal and appends to the output
		/// lists. The first failure ends the loop.
		/// </summary>
		private AuthAppResult CheckAndRemoveStreamObject(
			ArrayList removeObjectInfoList, 
			ref ArrayList removeAssetBcInfoList, 
			ref ArrayList removeFolderBcInfoList, 
			ref ArrayList updateBcInfoList )
		{
			// Start Check
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );
			for( int i = 0; i < this.m_removeObjMng.RemoveObjDataList.Count; i++ )
			{
				RemoveObjectData removeObj = (RemoveObjectData)this.m_removeObjMng.RemoveObjDataList[i];
				if( removeObj == null )
				{
					result.Code = AuthAppResultCode.Error;
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					break;
				}
				
				if( removeObj.RemoveObjList.Count == 0 )
				{ 
					result.Code = AuthAppResultCode.Error;
					LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError );
					break;
				}

				ArrayList thisObjList = null;

				switch( removeObj.EditType )
				{
					case EditType.RemovePlayList:
					{
						thisObjList = new ArrayList();
						if( StreamCheckRoutine.CanRemovePlayList( removeObj, this.m_removeObjMng.UnremovableObjTbl, ref thisObjList, this.m_pmng ) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							result = AssetProc_RemovePlayList( thisObjList, ref removeAssetBcInfoList );
							if( result.Code != AuthAppResultCode.Success ) 
							{
								break;
							}
						}
						break;
					}
					case EditType.RemovePlayItemFromPlayList:
					{
						thisObjList = new ArrayList();
						ArrayList parentObjList = new ArrayList();
						if( StreamCheckRoutine.CanRemovePlayItem( removeObj, this.m_removeObjMng.UnremovableObjTbl, ref thisObjList, ref parentObjList , this.m_pmng ) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							result = AssetProc_RemovePlayItem( thisObjList, parentObjList, ref removeAssetBcInfoList );
							if( result.Code != AuthAppResultCode.Success ) 
							{
								break;
							}
						}
						break;
					}
					case EditType.RemovePlayListMarkFromPlayList:
					{
						thisObjList = new ArrayList();
						ArrayList parentObjList = new ArrayList();
						if( StreamCheckRoutine.CanRemovePlayListMark( removeObj, this.m_removeObjMng.UnremovableObjTbl, ref thisObjList, ref parentObjList, this.m_pmng ) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							result = AssetProc_RemovePlayListMark( thisObjList, parentObjList, ref removeAssetBcInfoList );
							if( result.Code != AuthAppResultCode.Success ) 
							{
								break;
							}
						}
						break;
					}
					case EditType.RemoveSubPathFromPlayList:
					{
						thisObjList = new ArrayList();
						ArrayList parentObjList = new ArrayList();
						if( StreamCheckRoutine.CanRemoveSubPath(removeObj, this.m_removeObjMng.UnremovableObjTbl, ref thisObjList, ref parentObjList, this.m_pmng ) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							result = AssetProc_RemoveSubPath( thisObjList, parentObjList, ref removeAssetBcInfoList );
							if( result.Code != AuthAppResultCode.Success ) 
							{
								break;
							}
						}
						break;
					}
					case EditType.RemoveSubPlayItemFromSubPath:
					{
						thisObjList = new ArrayList();
						ArrayList parentObjList = new ArrayList();
						if( StreamCheckRoutine.CanRemoveSubPlayItem(removeObj, this.m_removeObjMng.UnremovableObjTbl, ref thisObjList, ref parentObjList, this.m_pmng ) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							result = AssetProc_RemoveSubPlayItem( thisObjList, parentObjList, ref removeAssetBcInfoList );
							if( result.Code != AuthAppResultCode.Success ) 
							{
								break;
							}
						}
						break;
					}
					case EditType.RemoveClipFromItem:
					{
						thisObjList = new ArrayList();
						ArrayList parentObjList = new ArrayList();
						ArrayList removeObjList = new ArrayList();
						if( StreamCheckRoutine.CanRemoveClipFromItem( 
							removeObj, 
							this.m_removeObjMng.UnremovableObjTbl, 
							ref thisObjList, 
							ref parentObjList, 
							ref removeObjList, 
							this.m_pmng
							) == false ) 
						{
							result.Code = AuthAppResultCode.Error;
						}
						else
						{
							// The check can also report sub play items that depend on the clip.
							// These are removed first, so the clip is no longer referenced when it
							// is taken off its items.
							if( 0 < removeObjList.Count )
							{
								result = AssetProc_RemoveSubPlayItemByRemovingClip( thisObjList, removeObjList, ref removeAssetBcInfoList );
								if( result.Code != AuthAppResultCode.Success ) 
								{
									break;
								}
							}
							// The clip is detached from its items, and AssetProc_RemoveClip then
							// runs on parentObjList. A failure in the detach step skips the
							// AssetProc_RemoveClip step, and its result falls through to the
							// loop's failure check.
							result = AssetProc_RemoveClipFromItem( thisObjList, parentObjList, removeObjList, ref updateBcInfoList ); 
							if( result.Code == AuthAppResultCode.Success )
							{
								result = AssetProc_RemoveClip( parentObjList, ref removeAssetBcInfoList ); 
								if( result.Code != AuthAppResultCode.Success ) 
								{
									break;
								}
							}
						}
						break;
					}
					case EditType.RemoveClip:
					{
						// An unused clip needs no check routine, so the whole queued group is
						// handed straight to AssetProc_RemoveClip.
						result = AssetProc_RemoveClip( removeObj, ref removeAssetBcInfoList ); 
						if( result.Code != AuthAppResultCode.Success ) 
						{
							break;
						}
						break;
					}
				}
				if( result.Code != AuthAppResultCode.Success ) 
				{
					break;
				}
			}

			if( result.Code != AuthAppResultCode.Success )
			{
				return( result );
			}

			// As in the data case, a failure inside the loop is returned before this step. The input list is
			// cleared only when removing the folders succeeds, so on failure the caller still
			// holds the requested objects.
			result = this.AssetProc_RemoveStreamFolder( removeObjectInfoList, ref removeAssetBcInfoList );
			if( result.Code == AuthAppResultCode.Success )
			{
				removeObjectInfoList.Clear();
			}
			
			return( result ); 
		}
		#endregion

		#region Additional Method For Removing

		/// <summary>
		/// Filters the caller's list in place so that it keeps only objects not in
		/// UnremovableObjTbl. After RemoveAt, the next element shifts into index i, so i is
		/// decremented to look at it again. Example: with [A, B, C] where A and B are unremovable,
		/// i=0 removes A to give [B, C], then i becomes 0 again and B is removed to give [C], and C
		/// is kept.
		/// </summary>
		private AuthAppResult RemoveDataObjectFromList( ArrayList removeObjectInfoList )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			if( removeObjectInfoList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return( result );
			}

			for( int i = 0; i < removeObjectInfoList.Count; i++ )
			{
				IAssetObject obj = (IAssetObject)removeObjectInfoList[i];

				if( this.m_removeObjMng.UnremovableObjTbl.ContainsKey( obj.ID ) == true )
				{
					removeObjectInfoList.RemoveAt( i );
					i--;
				}
			}


			return( result );
		}


		/// <summary>
		/// Marks each folder in the list as unremovable when any of its data-editor children is
		/// already unremovable. The list is walked from the end and is never changed here. Only the
		/// first unremovable child found is needed: it adds the folder to the table, logs the
		/// folder's ID and name, and stops the scan of that folder. A null child list or a null
		/// child ends the method with Error.
		/// </summary>
		private AuthAppResult AssetProc_RemoveDataFolderFromList( ArrayList removeObjectInfoList )
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Success );

			if( removeObjectInfoList == null )
			{
				LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
				result.Code = AuthAppResultCode.Error;
				return( result );
			}

			for( int i = ( removeObjectInfoList.Count - 1 ); 0 <= i; i-- )
			{
				IAssetObject obj = (IAssetObject)removeObjectInfoList[i];
				if( ObjectType.Folder == obj.ObjectType )
				{
					ArrayList childObjList = this.m_pmng.GetChildObjects( EditorType.DataEditor, obj.ID );
					if( childObjList == null )
					{
						LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
						result.Code = AuthAppResultCode.Error;
						return( result );
					}

					// A folder with no children is never marked here, so it stays in the list for
					// removal.
					if( 0 < childObjList.Count )
					{
						for( int j = 0; j < childObjList.Count; j++ )
						{
							IAssetObject childObj = (IAssetObject)childObjList[j];
							if( childObj == null )
							{
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_ApplicationError);
								result.Code = AuthAppResultCode.Error;
								return( result );
							}
							else if( this.m_removeObjMng.UnremovableObjTbl.ContainsKey( childObj.ID) == true )
							{
								// Undeletable Object
								this.m_removeObjMng.UnremovableObjTbl.Add( obj.ID, obj.ObjectType );
								LogCtrl.OutPut( LogWindowType.Result, LogType.Error, ErrMsg.ErrStr_CannotRemoveFolder_ContainObjects, obj.ID, obj.Name );
								break;
							}
						}
					}
				}
			}

			return( result );
		}

		#endregion


	}
}
