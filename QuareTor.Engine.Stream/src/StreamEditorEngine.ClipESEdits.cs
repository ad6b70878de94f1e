/*
 * Clip editing operations for the stream editor engine: moving a clip, setting its application
 * type, adding or removing elementary streams, setting stream times and offsets, and carrying an
 * asset's time change into the clips that use it. The public methods share one sequence. Each
 * starts from an Error result and fetches the clip and asset through m_pmng. It then asks a
 * StreamCheckRoutine method whether the edit is allowed, applies it with the matching AssetProc_
 * method, and saves the clip with DBUpdate_ClipInfo, followed by any play lists the asset step
 * reports as changed. The methods that collect play-list changes call ClearPlayListUpdateInfo
 * before doing any work.
 */
using System;
using System.Collections;

using QuareTor.Common.Interface;
using QuareTor.Common;
using QuareTor.UI.Log;

using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Common.Error;

using QuareTor.Engine;

using QuareTor.Client.ProjectManager;
using QuareTor.Library.BD;

namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
	/// <summary>
		/// Change A Clip's Parent Id
		/// </summary>
		/// <param name="clipAsset">ClipInfo</param>
		/// <param name="dstParentFolderID">New Parent Folder Id</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult MoveClip( IAssetObject clipAsset, long dstParentFolderID)
		{
			// The result starts as Error, so every early return below reports failure to the
			// caller unless a later step replaces it.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			// A null asset is rejected before anything else, because the next step reads
			// clipAsset.ID.
			if( clipAsset == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// Only the ID of the passed object is used; the clip itself is fetched again from
			// m_pmng and cast to ClipInfo.
			ClipInfo		clipInfo		= (ClipInfo)this.m_pmng.GetClipInfo( clipAsset.ID );

			// 不可以移动Clip的检查
			bool	flgCanMove	= StreamCheckRoutine.CanMoveClip( clipInfo , dstParentFolderID,
				this.m_pmng );

			// When the check refuses, no message is shown here and the result stays Error.
			if( !flgCanMove )
			{
				return result;
			}


			// clipInfo is passed by ref, so the object saved next is whatever AssetProc_MoveClip
			// leaves in the variable.
			result	= AssetProc_MoveClip( ref clipInfo , dstParentFolderID );
			if( result.Code != QuareTor.Common.Error.AuthAppResultCode.Success )
			{
				// A failed move step logs the generic application error and returns the code
				// AssetProc_MoveClip gave.
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// The clip is written to the database only after the asset step has succeeded, so a
			// rejected move leaves the stored clip untouched.
			result	= DBUpdate_ClipInfo( clipInfo , false );
			if( result.Code != AuthAppResultCode.Success )
			{
				// A NameErrorSameName code from the save means the destination folder already
				// holds an object of the same name, so the user gets the name-clash message
				// instead of the generic error.
				if( result.Code == AuthAppResultCode.NameErrorSameName )
				{ // 重名了
					LogCtrl.OutPut( LogWindowType.Result , 
						LogType.Error , ErrMsg.ErrStr_NameAlreadyExists );
				}
				else
				{
					LogCtrl.OutPut( LogWindowType.Result , 
						LogType.Error , ErrMsg.ErrStr_ApplicationError );
				}
				return result;

			}

			// Only the Success code from DBUpdate_ClipInfo reaches this point.
			return result;

		}
		/// <summary>
		/// 设置编辑对象Clip的流类型
		/// </summary>
		/// <param name="clipInfoID">编辑对象Clip的ID</param>
		/// <param name="appType">需求的流类型</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetApplicationType( long clipInfoID , 
			ClipInfo.ApplicationTypes appType)
		{
			// The result stays Error on every early return; only the asset step and the database
			// save can set it to Success.
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			// The clip is looked up by ID; null means m_pmng has no clip for that ID.
			ClipInfo	clipInfo	= (ClipInfo)this.m_pmng.GetClipInfo( clipInfoID );
			if( clipInfo == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// 设置Application类型的检查
			bool	flgCanSet = StreamCheckRoutine.CanSetApplicationType( clipInfo , 
				appType , this.m_pmng );
			// A refused check returns Error without a message from this method.
			if( !flgCanSet )
			{
				return result;
			}

			// 设置Application类型
			result = AssetProc_SetApplicationType( ref clipInfo , appType );
			// A failed asset step is logged, and the database save is skipped.
			if( result.Code != AuthAppResultCode.Success )
			{
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// 更新到BD
			result = DBUpdate_ClipInfo( clipInfo , false );
			// A failed save logs only the generic error; unlike MoveClip, it does not check for a
			// name clash.
			if( result.Code != AuthAppResultCode.Success )
			{
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			return result;
		}
/// <summary>
		/// 把例如StCV,StPg,Sp等组成部分设置到Clip中去
		/// </summary>
		/// <param name="clipInfoID">编辑对象Clip的ID</param>
		/// <param name="streamAssetID">准备设定的组成部分StCV,StPg,Sp等对象的ID</param>
		/// <param name="streamIndex">多重流索引（如果有的话）</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddESToClip( long clipInfoID , long streamAssetID ,
			ObjectType streamAssetObjType , 
			int streamIndex , Objects.BD.ClipStreamType clipStreamType)
		{

			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			// 清空存储用的属性
			ClearPlayListUpdateInfo();

			// The lookup runs after ClearPlayListUpdateInfo, so the stored play-list data is reset
			// even when the clip is not found.
			ClipInfo	clipInfo	= (ClipInfo)this.m_pmng.GetClipInfo( clipInfoID );
			if( clipInfo == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// 获取对象
			IAssetObject streamAssetObj	= 
				(IAssetObject)this.m_pmng.GetAsset( streamAssetID , streamAssetObjType );
			// The asset must both exist and derive from AbstractAsset before it is passed to the
			// check and to the add step.
			if( streamAssetObj == null
				|| !(streamAssetObj is AbstractAsset ) )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// streamIndex goes only to this check; AssetProc_AddESToClip is not given it.
			bool	flgCanAdd	= 
				StreamCheckRoutine.CanAddESToClip( streamAssetObj , clipInfo ,
				clipStreamType ,
				streamIndex , this.m_pmng );
			// A refused check returns Error with no message from this method.
			if( !flgCanAdd )
			{
				return result;
			}	


			// The out parameter fills this list with the play lists the add step changed; it may
			// come back null or empty.
			System.Collections.ArrayList updatedPlsInfoList	= null;

			// clipInfo is passed without ref here, so the call cannot replace the variable that is
			// saved below.
			result	= AssetProc_AddESToClip(clipInfo , streamAssetObj , 
				clipStreamType , out updatedPlsInfoList );

			// A failed add step returns its own code without a log entry from this method.
			if( result.Code != AuthAppResultCode.Success )
			{
				return result;
			}

			// 更新数据库
			streamAssetObj	= null;
			// The clip is saved before the play lists, so if a later play-list save fails, the
			// clip change is already stored.
			result	= DBUpdate_ClipInfo( clipInfo , false );
			if( result.Code != AuthAppResultCode.Success )
			{
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}


			// Play List 信息的更新
			if( updatedPlsInfoList != null && updatedPlsInfoList.Count != 0 )
			{
				// Play lists are saved in list order, and the first failure ends the loop; play
				// lists saved before it stay saved.
				foreach( PlayList pls in updatedPlsInfoList )
				{

					result	= DBUpdate_PlayList( pls , false );

					if( result.Code != AuthAppResultCode.Success )
					{
						LogCtrl.OutPut( LogWindowType.Result , 
							LogType.Error , ErrMsg.ErrStr_ApplicationError );
						return result;
					}
				}
			}

			// result holds the code of the last save that ran: the clip save when no play list
			// changed, otherwise the last play-list save.
			return result;
		}

		/// <summary>
		/// 把例如 StCV, StPG, SP 等组成部分从 Clip 中移除
		/// </summary>
		/// <param name="clipInfoID">编辑对象Clip的ID</param>
		/// <param name="streamAssetID">Which you want to remove</param>
		/// <param name="streamIndex">the idx of the clip</param>
		/// <returns></returns>
		public QuareTor.Common.Error.AuthAppResult RemoveESFromClip( 
			Int64 clipInfoID ,
			Int64 streamAssetID ,
			ObjectType streamAssetObjType ,
			int streamIndex ,
			Objects.BD.ClipStreamType clipStreamType)
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

			// 清空存储用的属性
			ClearPlayListUpdateInfo();

			// The clip is looked up after ClearPlayListUpdateInfo, as in AddESToClip.
			ClipInfo	clipInfo	= (ClipInfo)this.m_pmng.GetClipInfo( clipInfoID );
			if( clipInfo == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// 获取对象
			IAssetObject streamAssetObj	= 
				(IAssetObject)this.m_pmng.GetAsset( streamAssetID , streamAssetObjType );
			// The asset must exist and derive from AbstractAsset before the removal check runs.
			if( streamAssetObj == null
				|| !(streamAssetObj is AbstractAsset ) )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// 不可以移除的检查
			bool	flgCanRemove	= StreamCheckRoutine.CanRemoveESFromClip( streamAssetObj ,
				clipInfo , clipStreamType , streamIndex , this.m_pmng );

			// A refused removal returns Error without a message from this method.
			if( !flgCanRemove )
			{
				return result;
			}

			// Unlike the add path, the list is created here and passed by ref, so it is never null
			// when the play-list loop checks it.
			System.Collections.ArrayList	updatedPlsInfoList	= new ArrayList();

			// Both the check and the removal receive streamIndex, which selects the stream slot
			// when the clip has several streams of that type.
			result	= AssetProc_RemoveESFromClip( ref clipInfo ,
				streamAssetObj , clipStreamType , 
				streamIndex , 
				ref updatedPlsInfoList );

			// A failed removal step returns its code without logging here.
			if( result.Code != AuthAppResultCode.Success )
			{
				return result;
			}

			// 更新数据库

			result	= DBUpdate_ClipInfo( clipInfo , false );
			// The clip save comes before the play-list saves; a failure here leaves the play lists
			// unsaved.
			if( result.Code != AuthAppResultCode.Success )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// Play List 信息的更新
			if( updatedPlsInfoList != null && updatedPlsInfoList.Count != 0 )
			{
				// Each changed play list is saved in turn, and the first failure stops the loop.
				foreach( PlayList pls in updatedPlsInfoList )
				{

					result	= DBUpdate_PlayList( pls , false );

					if( result.Code != AuthAppResultCode.Success )
					{
						LogCtrl.OutPut( LogWindowType.Result , 
							LogType.Error , ErrMsg.ErrStr_ApplicationError );
						return result;
					}
				}
			}

			// 终了
			return result;
			
		}

		/// <summary>
		/// 移除组成部分（如果有多个Clip都使用此组成部分，将挨个移除）
		/// Asset Editor中也会用到
		/// </summary>
		/// <param name="removeStreamInfo"> 需要被移除的组成部分</param>
		/// <returns></returns>
		private QuareTor.Common.Error.AuthAppResult RemoveESFromClip( 
			IAssetObject removeStreamInfo , ArrayList updateBcInfoList )
		{
			// 返回值
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);


			// This overload receives an asset object and removes it from every clip that
			// references it, calling the public overload once for each matching clip and stream
			// type.
			AbstractAsset removeAbsStreamInfo;

			// 进行类型转换
			if( removeStreamInfo is AbstractAsset == false)
			{
				// An object that is not an AbstractAsset is fetched again by ID and type; if that
				// lookup gives null, Error is returned with no log entry.
				removeAbsStreamInfo	= (AbstractAsset)
					this.m_pmng.GetAsset( removeStreamInfo.ID , removeStreamInfo.ObjectType );
				if( removeAbsStreamInfo == null )
				{
					return result;
				}
			}
			else
			{
				// An AbstractAsset argument is used directly, without a second lookup.
				removeAbsStreamInfo	= (AbstractAsset)removeStreamInfo;
			}

			// Entries added by SetRemoveEsFromClipBcList are gathered here and copied into the
			// caller's updateBcInfoList only when every removal has succeeded.
			ArrayList	updateBcInfoNameList	= new ArrayList();

			// The result is every clip that references the asset ID; a null result returns Error
			// without a message.
			ArrayList clips = 
				this.m_pmng.GetClipInfoByReferenceId( removeAbsStreamInfo.ID );
			if( clips == null )
			{
				return result;
			}

			// The stream type is worked out with the secondary-video flag set to false.
			ClipStreamType removeAssetClipStreamType	= 
				StreamCommon.GetStreamType( removeAbsStreamInfo , false );

			// (ClipStreamType)(-1) is the value this code treats as "no stream type", and it stops
			// the removal.
			if( removeAssetClipStreamType == (ClipStreamType)(-1) )
			{
				return result;
			}

			// check is used by playitem or not
			for(int i=0 ; i<clips.Count ; i++)
			{
				// In the first pass nothing is removed yet. If any referencing clip is used by a
				// play item or sub play item, each of that clip's references is logged and Error
				// is returned. For example, with clips A (no references) and B (two play items),
				// two messages are logged for B and A is left unchanged.
				ClipInfo tmpClip = (ClipInfo)clips[i];

				if( tmpClip.AllPlayItemRefs.Count != 0
					|| tmpClip.AllSubPlayItemRefs.Count != 0)
				{
					if( tmpClip.AllPlayItemRefs.Count != 0)
					{
						for(int j=0 ; j<tmpClip.AllPlayItemRefs.Count ; j++)
						{
							ClipInfo.RefPlayItemInfo	playItemInfo
								= (ClipInfo.RefPlayItemInfo)tmpClip.AllPlayItemRefs[j];

							// The message reports the stream ID and name, the play item ID and
							// name, and the play list ID and name.
							LogCtrl.OutPut( LogWindowType.Result , 
								LogType.Error , 
								ErrMsg.ErrStr_CannnotRemoveES_IsReferencedByPlayItem ,
								removeStreamInfo.ID , 
								removeStreamInfo.Name  ,
								playItemInfo.PlayItemID ,
								this.m_pmng.GetObjectName( playItemInfo.PlayItemID ) , 
								playItemInfo.PlayListID ,
								this.m_pmng.GetObjectName( playItemInfo.PlayListID )
								);
						}
					}
					if( tmpClip.AllSubPlayItemRefs.Count != 0)
					{
						for(int j=0 ; j<tmpClip.AllSubPlayItemRefs.Count ; j++)
						{
							ClipInfo.RefSubPlayItemInfo	subPlayItemInfo
								= (ClipInfo.RefSubPlayItemInfo)tmpClip.AllSubPlayItemRefs[j];

							// Sub play item messages also name the sub path, between the sub play
							// item and the play list.
							LogCtrl.OutPut( LogWindowType.Result , 
								LogType.Error , 
								ErrMsg.ErrStr_CannnotRemoveES_IsReferencedBySubPlayItem ,
								removeStreamInfo.ID , 
								removeStreamInfo.Name  ,
								subPlayItemInfo.SubPlayItemID ,
								this.m_pmng.GetObjectName( subPlayItemInfo.SubPlayItemID ) , 
								subPlayItemInfo.SubPathID ,
								this.m_pmng.GetObjectName( subPlayItemInfo.SubPathID ) ,
								subPlayItemInfo.PlayListID ,
								this.m_pmng.GetObjectName( subPlayItemInfo.PlayListID )
								);
						}
					}

					// The return sits inside the loop, so only the first referenced clip found is
					// reported, and later clips are not checked.
					return result;
				}
			}

			// resultIndex is reused for each clip and each stream type, and is reset by each
			// GetStreamIdx call.
			int resultIndex = 0;

			for(int i=0 ; i<clips.Count ; i++)
			{
				// In the second pass, each clip is checked twice: once under the asset's own
				// stream type and once under UserData, because the same asset ID can sit in
				// either.
				ClipInfo tmpClip = (ClipInfo)clips[i];

				//如果StreamInstance内有该组成部分，则删除
				if( tmpClip.GetClipStreamInfo( removeAssetClipStreamType
					, removeAbsStreamInfo.ID) != null)
				{
					// The slot index from GetStreamIdx goes both to the removal call and to the
					// entry recorded for the caller.
					resultIndex	= tmpClip.GetStreamIdx( 
						removeAssetClipStreamType , removeAbsStreamInfo.ID );

					// The public overload fetches the clip again by ID, runs its own check, and
					// saves the clip and its play lists, so each clip is stored as it is
					// processed.
					result = RemoveESFromClip( tmpClip.ID , removeAbsStreamInfo.ID , 
						removeAbsStreamInfo.ObjectType , 
						resultIndex , removeAssetClipStreamType );
					// Any code other than Error counts as success here; only Error stops the
					// loop, and clips already processed stay changed.
					if( result.Code != AuthAppResultCode.Error)
					{
						// The clip, the removed object, its slot index and its stream type are
						// passed to SetRemoveEsFromClipBcList, which adds entries to the local
						// list.
						SetRemoveEsFromClipBcList( tmpClip , removeStreamInfo ,
							resultIndex , removeAssetClipStreamType , 
							updateBcInfoNameList);
					}
					else
					{
						return result;
					}
				}

				if( tmpClip.GetClipStreamInfo( ClipStreamType.UserData
					, removeAbsStreamInfo.ID) != null)
				{
					// The UserData slot is looked up separately, because its index can differ from
					// the one found under the asset's own type.
					resultIndex	= tmpClip.GetStreamIdx( 
						ClipStreamType.UserData , removeAbsStreamInfo.ID );

					result = RemoveESFromClip( tmpClip.ID , removeAbsStreamInfo.ID , 
						removeAbsStreamInfo.ObjectType , 
						resultIndex , ClipStreamType.UserData );
					if( result.Code != AuthAppResultCode.Error)
					{
						SetRemoveEsFromClipBcList( tmpClip , removeStreamInfo ,
							resultIndex , ClipStreamType.UserData , 
							updateBcInfoNameList);
					}
					else
					{
						return result;
					}
				}
			}

			// Return
			for( int i=0 ; i < updateBcInfoNameList.Count ; i++)
			{
				// The entries are cast to ObjectInfo and appended to the caller's list, which must
				// not be null.
				QuareTor.Common.Interface.ObjectInfo tmpObjInfo 
					= (QuareTor.Common.Interface.ObjectInfo)updateBcInfoNameList[i];

				updateBcInfoList.Add(tmpObjInfo);
			}
			// If no referencing clip holds the stream, result is still the Error it started with.
			return result;
		}

		/// <summary>
		/// 设置编辑对象 Clip 的时间
		/// </summary>
		/// <param name="clipInfoID">编辑对象Clip的ID</param>
		/// <param name="offset">时间偏移量</param>
		/// <param name="duration">时长</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetEsTimeToStreamInClip( 
			long clipInfoID , 
			long streamAssetID , 
			ObjectType streamAssetObjType ,
			int streamIdx ,
			bool isSecVideo ,
			ulong offset , 
			ulong duration)
		{
			AuthAppResult result = 
				new AuthAppResult(AuthAppResultCode.Error);

			// 清空存储用的属性
			ClearPlayListUpdateInfo();

			// The clip lookup runs after ClearPlayListUpdateInfo.
			ClipInfo	clipInfo	= (ClipInfo)this.m_pmng.GetClipInfo( clipInfoID );
			if( clipInfo == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// 获取对象
			IAssetObject streamAssetObj	= 
				(IAssetObject)this.m_pmng.GetAsset( streamAssetID , streamAssetObjType );
			if( streamAssetObj == null
				|| !(streamAssetObj is AbstractAsset ) )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// The stream type comes from the asset together with isSecVideo.
			ClipStreamType	clipStreamType	= StreamCommon.GetStreamType( 
				(AbstractAsset)streamAssetObj , isSecVideo );
			// A SecondaryVideo stream type is rejected as an application error before the time
			// check runs.
			if( clipStreamType == ClipStreamType.SecondaryVideo )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

#region　设置Clip 中的组成部分的时间检查

			// These copies are passed by ref to the check, which may change them; the original
			// arguments are not changed.
			ulong	offsetAft	= offset;
			ulong	durationAft	= duration;

			bool	flgCanSet	= StreamCheckRoutine.CanSetEsTimeToStreamInClip( 
				clipInfo , clipStreamType , streamIdx , ref offsetAft , 
				ref durationAft , this.m_pmng );
			// A refused check returns Error without a message from this method.
			if( ! flgCanSet )
			{
				return result;
			}
#endregion


			// 针对修改值的处理
			if( offset != offsetAft )
			{
				offset		= offsetAft;
				duration	= durationAft;
			}
			if( duration != durationAft )
			{
				duration	= durationAft;
			}


			System.Collections.ArrayList updatedPlsInfoList		= null;
			// 设置组成部分的开始时间
			result	= AssetProc_SetEsTimeToStreamInClip( 
				ref clipInfo , clipStreamType , streamIdx , 
				offset , duration , out updatedPlsInfoList );
			// A failed asset step returns its code without logging here.
			if( result.Code != AuthAppResultCode.Success )
			{
				return result;
			}

			result	= DBUpdate_ClipInfo( clipInfo , false );
			// The clip is saved before the play lists reported by the asset step.
			if( result.Code != AuthAppResultCode.Success )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// Play List 信息的更新
			if( updatedPlsInfoList != null && updatedPlsInfoList.Count != 0 )
			{
				// Each play list is saved in order, and the first failure returns at once.
				foreach( PlayList pls in updatedPlsInfoList )
				{

					result	= DBUpdate_PlayList( pls , false );

					if( result.Code != AuthAppResultCode.Success )
					{
						LogCtrl.OutPut( LogWindowType.Result , 
							LogType.Error , ErrMsg.ErrStr_ApplicationError );
						return result;
					}
				}
			}

			// 终了
			result.Code		= AuthAppResultCode.Success;
			// Every path that reaches here has had only successful saves, so setting Success does
			// not change the outcome.
			return result;
		}
		/// <summary>
		/// 设置编辑对象 Clip 的组成部分的时间（相对开始时间）
		/// </summary>
		/// <param name="clipInfoID">编辑对象Clip的ID</param>
		/// <param name="offsetFromVideo">时间偏移量</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult SetEsOffsetTimeFromVideo(
			long clipInfoID , 
			long streamAssetID , 
			ObjectType streamAssetObjType ,
			int streamIdx ,
			bool isSecVideo ,
			ulong offsetFromVideo)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			// 清空存储用的属性
			ClearPlayListUpdateInfo();

			// The clip is looked up after ClearPlayListUpdateInfo.
			ClipInfo	clipInfo	= (ClipInfo)this.m_pmng.GetClipInfo( clipInfoID );
			if( clipInfo == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// (ClipStreamType)(-1) is only a starting value; it is overwritten once the asset has
			// been fetched.
			ClipStreamType	clipStreamType	= (ClipStreamType)(-1);

			// 获取对象
			IAssetObject streamAssetObj	= 
				(IAssetObject)this.m_pmng.GetAsset( streamAssetID , streamAssetObjType );
			if( streamAssetObj == null
				|| !(streamAssetObj is AbstractAsset ) )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			clipStreamType			= StreamCommon.GetStreamType( 
				(AbstractAsset)streamAssetObj , isSecVideo );
			// As in SetEsTimeToStreamInClip, a SecondaryVideo type is rejected as an application
			// error.
			if( clipStreamType == ClipStreamType.SecondaryVideo )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// 设置组成部分的开始时间 检查
			bool	flgCanSet	= StreamCheckRoutine.CanSetEsOffsetTimeFromVideo( 
				clipInfo , clipStreamType , streamIdx , offsetFromVideo , this.m_pmng );
			// A refused check returns Error without a message from this method.
			if( !flgCanSet )
			{
				return result;
			}

			System.Collections.ArrayList	updatedPlsInfoList	= null;
			// offsetFromVideo is passed on as given, because this check takes it by value and
			// cannot adjust it.
			result	= AssetProc_SetEsOffsetTimeFromVideo( 
				ref clipInfo , clipStreamType , streamIdx , offsetFromVideo ,
				out updatedPlsInfoList );
			if( result.Code != AuthAppResultCode.Success )
			{
				return result;
			}
			// 更新数据库





			result	= DBUpdate_ClipInfo( clipInfo , false );
			// The clip is saved only after the asset step has succeeded.
			if( result.Code != AuthAppResultCode.Success )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			// Play List 信息的更新
			if( updatedPlsInfoList != null && updatedPlsInfoList.Count != 0 )
			{
				// Play lists are saved one by one, and the first failed save stops the loop.
				foreach( PlayList pls in updatedPlsInfoList )
				{

					result	= DBUpdate_PlayList( pls , false );

					if( result.Code != AuthAppResultCode.Success )
					{
						LogCtrl.OutPut( LogWindowType.Result , 
							LogType.Error , ErrMsg.ErrStr_ApplicationError );
						return result;
					}
				}
			}

			// 终了
			result.Code	= AuthAppResultCode.Success;
			// Success is set explicitly, matching SetEsTimeToStreamInClip.
			return result;
		}
		
		/// <summary>
		/// Carries an asset's time change into every clip that references it, once for the asset's
		/// own stream type and once for UserData, and saves each clip and its play lists as it
		/// goes.
		/// </summary>
		public AuthAppResult UpdateObjTimeWithUpdatingAsset( IAssetObject streamAssetObj 
			, Object oldStreamAssetObj 
			, Boolean isChildObjRemoved)
		{
			AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

#region 事前准备和检查
			// A null asset is an application error, since its ObjectType is read next.
			if( streamAssetObj == null )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// The old object may be null, but when it is given it must be an AbstractAsset,
			// because it is cast to one for each check.
			if( oldStreamAssetObj != null
				&& !(oldStreamAssetObj is AbstractAsset ) )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// Only Video, Audio, PG, IG and TextST assets affect clip times; any other type
			// returns Success with nothing changed.
			if( ObjectType.Video != streamAssetObj.ObjectType
				&& ObjectType.Audio != streamAssetObj.ObjectType
				&& ObjectType.PG != streamAssetObj.ObjectType
				&& ObjectType.IG != streamAssetObj.ObjectType
				&& ObjectType.TextST != streamAssetObj.ObjectType)
			{
				// 跳过
				result.Code	= AuthAppResultCode.Success;
				return result;
			}

			// When no child object was removed, the asset is fetched again by ID so that its
			// stored state is used; otherwise the passed object is used as it is.
			if( !isChildObjRemoved )
			{
				// 获取对象
				streamAssetObj	= 
					(IAssetObject)this.m_pmng.GetAsset( streamAssetObj.ID , 
					streamAssetObj.ObjectType );
				if( streamAssetObj == null
					|| !(streamAssetObj is AbstractAsset ) )
				{
					// 程序不对
					LogCtrl.OutPut( LogWindowType.Result , 
						LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return result;
				}
			}

			// 清空存储用的属性
			ClearPlayListUpdateInfo();

			// Entries in this list are used as ClipInfo objects in the loop below.
			System.Collections.ArrayList	clipInfoIDs		= 
				this.m_pmng.GetClipInfoByReferenceId( streamAssetObj.ID );
			// Unlike the private RemoveESFromClip, an empty list is reported here as an
			// application error.
			if( clipInfoIDs == null || clipInfoIDs.Count == 0)
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}

			ClipStreamType	clipStreamType	= 
				StreamCommon.GetStreamType( (AbstractAsset)streamAssetObj , false );
			if( clipStreamType == (ClipStreamType)(-1) )
			{
				// 程序不对
				LogCtrl.OutPut( LogWindowType.Result , 
					LogType.Error , ErrMsg.ErrStr_ApplicationError );
				return result;
			}
			// The duration stays 0 unless a child object was removed; in that case it is read from
			// the asset through ClipStreamLib.GetStreamDuration.
			ulong	updateStreamDuration	= 0;
			if( isChildObjRemoved ) updateStreamDuration = 
				ClipStreamLib.GetStreamDuration( streamAssetObj );
#endregion

			foreach( ClipInfo clipInfo in clipInfoIDs )
			{

				// A fresh plList is created for each clip, and the same variable is passed by ref
				// to both asset calls for that clip.
				ArrayList	plList	= null;

				// The asset's own stream type is handled first, and UserData below.
				if( 
					clipInfo.GetClipStreamInfo( 
					clipStreamType , streamAssetObj.ID ) != null)
				{
					// 对修改影响的检查
					bool	flgCanUpdateObjTime	= 
						StreamCheckRoutine.CanUpdateObjTimeWithUpdatingAsset( 
						clipInfo , clipStreamType , 
						(AbstractAsset)streamAssetObj , 
						(AbstractAsset)oldStreamAssetObj , this.m_pmng );
					// The check is repeated for each clip, so a refusal can stop the update
					// partway through the list.
					if( !flgCanUpdateObjTime )
					{
						// A refused check returns Error; clips handled in earlier iterations
						// have already been saved.
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					// The offset argument is always 0; only updateStreamDuration changes between
					// the two modes.
					result	= AssetProc_UpdateObjTimeWithUpdatingAsset(
						clipInfo , clipStreamType , streamAssetObj.ID ,
						0 , updateStreamDuration , ref plList );
					if( result.Code != AuthAppResultCode.Success )
					{
						return result;
					}
				}

				// The UserData slot goes through the same check and update, with its own stream
				// type.
				if( 
					clipInfo.GetClipStreamInfo( 
					ClipStreamType.UserData , streamAssetObj.ID ) != null)
				{
					// 对修改影响的检查
					bool	flgCanUpdateObjTime	= 
						StreamCheckRoutine.CanUpdateObjTimeWithUpdatingAsset( 
						clipInfo , ClipStreamType.UserData , 
						(AbstractAsset)streamAssetObj , 
						(AbstractAsset)oldStreamAssetObj , this.m_pmng );
					if( !flgCanUpdateObjTime )
					{
						result.Code = AuthAppResultCode.Error;
						return result;
					}
					result	= AssetProc_UpdateObjTimeWithUpdatingAsset(
						clipInfo , ClipStreamType.UserData , streamAssetObj.ID ,
						0 , updateStreamDuration , ref plList );
					if( result.Code != AuthAppResultCode.Success )
					{
						return result;
					}
				}

				// 更新数据库
				result	= DBUpdate_ClipInfo( clipInfo , false );
				// Each clip in the list is saved, including clips where neither branch matched.
				if( result.Code != AuthAppResultCode.Success )
				{
					// 程序不对
					LogCtrl.OutPut( LogWindowType.Result , 
						LogType.Error , ErrMsg.ErrStr_ApplicationError );
					return result;
				}


				// Play List 信息的更新
				if( plList != null && plList.Count != 0 )
				{
					// This clip's play lists are saved before the next clip is processed.
					foreach( PlayList pls in plList )
					{
						result	= DBUpdate_PlayList( pls , false );

						if( result.Code != AuthAppResultCode.Success )
						{
							LogCtrl.OutPut( LogWindowType.Result , 
								LogType.Error , ErrMsg.ErrStr_ApplicationError );
							return result;
						}
					}
				}

			}

			// Success is returned only after every clip and every play list has been saved.
			result.Code		= AuthAppResultCode.Success;
			return result;
		}
	}
}
