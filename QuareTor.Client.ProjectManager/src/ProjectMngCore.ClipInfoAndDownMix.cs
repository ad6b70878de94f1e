using System;

using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database;
using QuareTor.Resource;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using QuareTor.Objects.BD;

using QuareTor.Environment;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// This class is core object of project management function.
	/// The project management function is managing about project itself and project element.
	/// This class is usufull in not only within application but also out of application,
	/// it is devided.
	/// </summary>
	public partial class ProjectMngCore
	{

        #region ClipInfo

        /// <summary>
        /// This method sets specified Clip information to project DB.
        /// </summary>
        /// <param name="clipInfoClass">Set specified Clip information to project DB</param>
        /// <param name="isRefUpdate">When true, only the reference information of the Clip is set.</param>
        /// <returns>
        /// The success or failure of the execution of this API.
		/// QuareTor.Common.Error.AuthAppResultCode.Success 
        ///            : Process succeeded
		/// QuareTor.Common.Error.AuthAppResultCode.NameErrorTooLong
        ///            : The name is too long
		/// QuareTor.Common.Error.AuthAppResultCode.NameErrorSameName
        ///            : Asset with same name is already exist in the folder
        /// </returns>
        /// <remarks>
        /// the processes after modification
        /// (1)Normal state check 
        /// (2)naming check
        /// (3)Newly added?
        /// (4)Call DB operation method
        /// (5)End
        /// </remarks>
		public AuthAppResult SetClipInfo(object clipInfoClass, bool isRefUpdate)
        {
		  // Every early return reports FAILED unless a more specific code has been set.
		  AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            // When isRefUpdate is true, the name checks, unique naming, CPS unit registration and
            // stream data are all skipped, and only the PlayItem and SubPlayItem references are
            // written.
            if (isRefUpdate)
            {
                ret = SetRefOfClipInfo(clipInfoClass);
                return ret;
            }
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    // A project database that cannot be updated returns a state-specific error
                    // code before any field is read.
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // (2)naming check
                if (IsNameTooLong(((ClipInfo)clipInfoClass).Name))
                {
                    ret.Code = AuthAppResultCode.NameErrorTooLong;
                    return ret;
                }

                // (3)Newly added?
                if (access.IsNewAsset(((ClipInfo)clipInfoClass).ID, ((AssetObject)clipInfoClass).ObjectType))
                {
                    // Unique name setting
                    string name = ((ClipInfo)clipInfoClass).Name;
                    // A newly added clip may get a different name so it is unique in its parent
                    // folder. The unique name can be longer than the original, so the length is
                    // checked again below.
                    if (SetUniqueAssetName(((ClipInfo)clipInfoClass).ID, ((ClipInfo)clipInfoClass).ParentFolderID, true, ref name))
                    {
                        ((ClipInfo)clipInfoClass).Name = name;
                        // This second length check is needed because the unique name can be longer
                        // than the one that passed the first check.
                        if (IsNameTooLong(((ClipInfo)clipInfoClass).Name))
                        {
                            ret.Code = AuthAppResultCode.NameErrorTooLong;
                            return ret;
                        }
                    }

                    // A CPS unit entry is registered only for a clip that is new to the database.
                    // RemoveClipInfo removes the same entry by object type and BDID.
                    AddCPSUnitInfo(((AssetObject)clipInfoClass).ObjectType, ((ClipInfo)clipInfoClass).BDID);
                }
                else
                {
                    // Spaces are stripped before the duplicate check, so the check and the stored
                    // record use the same name.
                    DeleteSpaceFromName(clipInfoClass);
                    // A same-name error is raised only when the name has changed from the stored
                    // one and another asset in the same folder already has it. Saving a clip under
                    // its own name again always passes.
                    if (!((ClipInfo)clipInfoClass).Name.Equals(access.GetObjectName(((ClipInfo)clipInfoClass).ID))
                        && (access.ContainsSameNameAssetInFolder(((ClipInfo)clipInfoClass).ParentFolderID, ((ClipInfo)clipInfoClass).Name, ((ClipInfo)clipInfoClass).ID)))
                    {
                        ret.Code = AuthAppResultCode.NameErrorSameName;
                        return ret;
                    }
                }


                ClipInfo setClip = (ClipInfo)clipInfoClass;

                // (4)Call DB operation method

                DbClipInfo pdc = new DbClipInfo();
                pdc.SetId(setClip.ID);
                pdc.SetBDID(setClip.BDID);
                pdc.SetName(setClip.Name);
                pdc.SetParentFolderId(setClip.ParentFolderID);
                pdc.SetIsUpdate(setClip.UpdateFlag);
                pdc.SetTsUpdateFlag(setClip.TSUpdateFlag);
                pdc.SetApplicationType((int)setClip.ApplicationType);
                pdc.SetTsRecordingRate(setClip.TSRecordingRate);
                // The extension data reference is set only when extension data exists. A clip
                // without it leaves the field unset.
                if (setClip.ExtensionData != null)
                {
                    pdc.SetExtensionDataIdRef(setClip.ExtensionData.ID);
                }
                pdc.SetIsUsedContent(setClip.IsUsedContent);

                DbRefPlayItemInfo refPlayItemInfo;
                foreach (ClipInfo.RefPlayItemInfo refPlayItem in setClip.AllPlayItemRefs)
                {
                    refPlayItemInfo = new DbRefPlayItemInfo();
                    refPlayItemInfo.SetPlayListId(refPlayItem.PlayListID);
                    refPlayItemInfo.SetPlayItemId(refPlayItem.PlayItemID);
                    refPlayItemInfo.SetAngleId(refPlayItem.AngleID);
                    pdc.AddRefPlayItemInfo(refPlayItemInfo);
                }

                // SubPlayItem Ref
                DbRefSubPlayItemInfo refSubPlayItemInfo;
                foreach (ClipInfo.RefSubPlayItemInfo refSubPlayItem in setClip.AllSubPlayItemRefs)
                {
                    refSubPlayItemInfo = new DbRefSubPlayItemInfo();
                    refSubPlayItemInfo.SetPlayListId(refSubPlayItem.PlayListID);
                    refSubPlayItemInfo.SetSubPathId(refSubPlayItem.SubPathID);
                    refSubPlayItemInfo.SetSubPlayItemId(refSubPlayItem.SubPlayItemID);
                    pdc.AddRefSubPlayItemInfo(refSubPlayItemInfo);
                }

                DbClipStreamInfo dbcsInfo;
                // video stream information 
                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.Video))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoop_VideoStream(dbcsInfo);
                }

                // audio stream information					 
                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PrimaryAudio))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoopPrimaryAudioStream(dbcsInfo);
                }

                // PG stream information					
                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.PG))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoopPGStream(dbcsInfo);
                }

                // IG stream information				
                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.IG))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoopIGStream(dbcsInfo);
                }

                // Text subtitle stream information
                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.TextST))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoopTextSTStream(dbcsInfo);
                }

                // Secondary audio stream information
                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryAudio))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoopSecondaryAudioStream(dbcsInfo);
                }

                foreach (ClipStreamInfo csInfo in setClip.GetClipStreamInfoArrayByStreamType(ClipStreamType.SecondaryVideo))
                {
                    dbcsInfo = new DbClipStreamInfo();

                    // Call SetClipStreamInfo
                    SetClipStreamInfo(csInfo, dbcsInfo);
                    pdc.AddLoopSecondaryVideoStream(dbcsInfo);
                }
                // BD-ROM system use descriptor
                if ((null != setClip.BDSystemUseDescriptor) && (0 < setClip.BDSystemUseDescriptor.Length))
                {
                    pdc.SetBDSystemUseDescriptor(setClip.BDSystemUseDescriptor);
                }

                // The stored update flag is forced to true after the stream data is built. This
                // overrides the UpdateFlag value copied from the clip earlier.
                pdc.SetIsUpdate(true);

                // When DB update, reference list to check.
                ArrayList orgList = GetUpdateList(clipInfoClass, ObjectType.ClipInfo);

                // The reference list is taken before this write, so SetUpdateFlagSequence can
                // compare it with the state after the write.
                ret = access.SetClipInfo(pdc);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }
                // This runs whether or not the write succeeded, so objects referenced before the
                // update are still processed on failure.
                SetUpdateFlagSequence(orgList);
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// This method executes to set only the specified clip reference information to DB.
        /// </summary>
        /// <param name="clipInfoClass">Set specified Clip information to project DB</param>
        /// <returns>
        /// The success or failure of the execution of this API.
        /// QuareTor.Common.Error.AuthAppResultCode.Success 
        ///            : Process succeeded
        /// </returns>
        public AuthAppResult SetRefOfClipInfo(object clipInfoClass)
        {
		  AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // (2)Call DB operation method
                ClipInfo setClip = (ClipInfo)clipInfoClass;

                DbClipInfo pdc = new DbClipInfo();
                pdc.SetId(setClip.ID);

                DbRefPlayItemInfo refPlayItemInfo;
                foreach (ClipInfo.RefPlayItemInfo refPlayItem in setClip.AllPlayItemRefs)
                {
                    refPlayItemInfo = new DbRefPlayItemInfo();
                    refPlayItemInfo.SetPlayListId(refPlayItem.PlayListID);
                    refPlayItemInfo.SetPlayItemId(refPlayItem.PlayItemID);
                    refPlayItemInfo.SetAngleId(refPlayItem.AngleID);
                    pdc.AddRefPlayItemInfo(refPlayItemInfo);
                }
                DbRefSubPlayItemInfo refSubPlayItemInfo;
                foreach (ClipInfo.RefSubPlayItemInfo refSubPlayItem in setClip.AllSubPlayItemRefs)
                {
                    refSubPlayItemInfo = new DbRefSubPlayItemInfo();
                    refSubPlayItemInfo.SetPlayListId(refSubPlayItem.PlayListID);
                    refSubPlayItemInfo.SetSubPlayItemId(refSubPlayItem.SubPlayItemID);
                    refSubPlayItemInfo.SetSubPathId(refSubPlayItem.SubPathID);
                    pdc.AddRefSubPlayItemInfo(refSubPlayItemInfo);
                }

                // The database object carries only the ID and the references, so the other stored
                // clip fields are not overwritten by this call.
                ret = access.SetRefOfClipInfo(pdc);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }

            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }

            return ret;
        }
        /// <summary>
        /// Add reference(using array use or not)
        /// </summary>
        /// <param name="clipInfoId">Clip info ID</param>
        /// <param name="playListId">PlayList ID</param>
        /// <param name="playItemId">PlayItem ID</param>
        /// <param name="angleId">Angle ID</param>
        /// <returns>The success or failure of the execution of this API.</returns>
        public AuthAppResult AddPlayItemRefOfClipInfo(long clipInfoId, long playListId,
                                                             long playItemId, int angleId)
        {
		  AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // This is a direct database update. The in-memory ClipInfo is not changed, so a
                // later SetClipInfo with stale references may overwrite this.
                ret = access.AddPlayItemRefOfClipInfo(clipInfoId, playListId, playItemId, angleId);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }

            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// Add reference to Sub PlayItem 
        /// </summary>
        /// <param name="clipInfoId">ClipInfo ID</param>
        /// <param name="playListId">PlayList ID</param>
        /// <param name="subPathId">SubPath ID</param>
        /// <param name="subPlayItemId">SubPlayItem ID</param>
        /// <returns>The success or failure of the execution of this API.</returns>
        public AuthAppResult AddSubPlayItemRefOfClipInfo(long clipInfoId, long playListId,
                                                             long subPathId, long subPlayItemId)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                ret = access.AddSubPlayItemRefOfClipInfo(clipInfoId, playListId, subPathId, subPlayItemId);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }

            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>Remove specified reference(using array) </summary>
        /// <param name="clipInfoId">ClipInfo ID</param>
        /// <param name="playListId">PlayList ID</param>
        /// <param name="playItemId">PlayItem ID</param>
        /// <param name="angleId">Angle ID</param>
        /// <returns>The success or failure of the execution of this API.</returns>
        public AuthAppResult RemovePlayItemRefOfClipInfo(long clipInfoId, long playListId,
                                                                long playItemId, int angleId)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // This is a direct database removal. Unlike RemoveClipInfoRefPlayItemInfo, it
                // never deletes the clip or its files when the last reference goes.
                ret = access.RemovePlayItemRefOfClipInfo(clipInfoId, playListId, playItemId, angleId);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }

            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// Remove specified reference of Sub PlayItem
        /// </summary>
        /// <param name="clipInfoId">ClipInfo ID</param>
        /// <param name="playListId">PlayList ID</param>
        /// <param name="subPathId">SubPath ID</param>
        /// <param name="subPlayItemId">SubPlayItem ID</param>
        /// <returns>The success or failure of the execution of this API.</returns>
        public AuthAppResult RemoveSubPlayItemRefOfClipInfo(long clipInfoId, long playListId,
                                                                long subPathId, long subPlayItemId)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                ret = access.RemoveSubPlayItemRefOfClipInfo(clipInfoId, playListId, subPathId, subPlayItemId);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }

            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// This method sets specified clip stream information to project DB.
        /// </summary>
        /// <param name="csInfo">Clip stream information object which sets a value in project DB.</param>
        /// <param name="dbcsInfo">Clip stream information object of DB which sets a value in project DB..</param>
        public void SetClipStreamInfo(ClipStreamInfo csInfo, DbClipStreamInfo dbcsInfo)
        {
            // Parent Object ID
            dbcsInfo.SetParentObjectId(csInfo.ParentObjectID);

            // ClipStream Type
            dbcsInfo.SetClipStreamType((long)csInfo.ClipStreamType);

            // StreamAssetID
            dbcsInfo.SetStreamAssetId(csInfo.StreamAssetID);

            // StreamObjectType
            dbcsInfo.SetStreamObjectType((long)csInfo.StreamObjectType);

            // StreamTimeInfo
            DbStreamTimeInfo pdsti = new DbStreamTimeInfo();
            // All three time values are copied as they are. OffsetFromVideo is kept separately
            // from Offset.
            pdsti.SetOffset(csInfo.TimeInf.Offset);
            pdsti.SetDuration(csInfo.TimeInf.Duration);
            pdsti.SetOffsetFromVideo(csInfo.TimeInf.OffsetFromVideo);
            dbcsInfo.SetStreamTimeInfo(pdsti);
        }
        /// <summary>
        /// This method returns a new ClipInfo class object which doesn't have any values.
        /// </summary>
        /// <returns>New ClipInfo class object,but the object is null when failed.</returns>
        public object NewClipInfo()
        {
            ClipInfo newClipInfo = null;

            // The -1 starting values let the catch block tell which IDs were allocated before a
            // failure.
            long newAppID = -1;
            int newBDID = -1;

            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    return null;
                }

                // (2)Get new Id 
                // 
                // Proj ID
                newAppID = GetNewId(NumberingType.ApplicationId);

                // ClipInfo BDID
                newBDID = (int)GetNewId(NumberingType.ClipInfoBDID);

                // (3)Create new object
                // 
                newClipInfo = new ClipInfo(
                    newAppID, 			                // Proj ID
                    newBDID, 			                // ClipInfo BDID
                    "Clip#?"); 			                // ClipInfo Name

                // The object exists only in memory. It reaches the database through SetClipInfo.
                return newClipInfo;
            }
            catch (Exception e)
            {
                // Any ID already taken before the failure is returned to its pool. An ID still at
                // -1 means it was never allocated.
                ReturnUsedId(newAppID);
                ReturnUsedClipInfoBDID(newBDID);
            }
            return null;
        }

        /// <summary>
        /// This method removes specified ClipInfo from project DB.
        /// </summary>
        /// <param name="clipInfoClass">ClipInfo object in project DB</param>
        /// <returns>
        /// The success or failure of the execution of this API.
        /// QuareTor.Common.Error.AuthAppResultCode.Success 
        ///            : Process succeeded
        /// QuareTor.Common.Error.AuthAppResultCode.Error
        ///            : Exception occurred in the DB access
        /// QuareTor.Common.Error.AuthAppResultCode.Error				
        ///            : Cannot execute because of OTHERS
        /// QuareTor.Common.Error.AuthAppResultCode.Error
        ///            : Parameter error
        /// </returns>
        public AuthAppResult RemoveClipInfo(object clipInfoClass)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Casting
                ClipInfo removeClip = (ClipInfo)clipInfoClass;

                // The IDs and CPS unit entry are released only after the database delete succeeds,
                // so a failed delete leaves them reserved.
                ret = access.RemoveClipInfo(removeClip.ID);
                if (ret.IsResultSuccess)
                {
                    RemoveCPSUnitInfo(((AssetObject)removeClip).ObjectType, removeClip.BDID);

                    // The application ID and the BDID are returned to their numbering pools so
                    // they can be reused.
                    ReturnUsedId(removeClip.ID);
                    ReturnUsedClipInfoBDID(removeClip.BDID);
                }
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }

            return ret;
        }

        /// <summary>
        /// From specified ClipInfo,remove reference given to PlayList.
        /// </summary>
        /// <param name="clipInfoId">ClipInfo ID which have specified playList.</param>
        /// <param name="playListId">PlayList ID to delete</param>
        /// <param name="playItemId">PlayItem ID to delete</param>
        /// <param name="angleId">Angle ID to delete</param>
        /// <returns>
        /// The success or failure of the execution of this API.
        /// </returns>
        public AuthAppResult RemoveRefPlayItemInfoFromClipInfo(long clipInfoId, long playListId, long playItemId, int angleId)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {

                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // Get Clip Info
                ClipInfo removeItem = (ClipInfo)this.GetClipInfo(clipInfoId);

                //remove function
                ret = RemoveClipInfoRefPlayItemInfo(removeItem, playListId, playItemId, angleId);

                if (ret.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// This function returns count number of ClipInfo object in DB.
        /// </summary>
        /// <returns>
        /// -1 : Process failed. 
        /// 0 : There is not in the DB
        /// 1>= : in DB  Number of stored
        /// </returns>
        public long GetNumberOfClipInfos()
        {
            try
            {
                return access.GetNumberOfClipInfos();
            }
            catch
            {
                // A -1 return separates a failed query from a database that holds no clips.
                return -1;
            }
        }

        /// <summary>
        /// This method updates specified object reference of ClipInfo class.
        /// This method adds reference in the case that adding method to PlayItem class or SubPlayItem class.
        /// In the case that setting clip information considering that, newly create ClipInfo object.
        /// And  the ClipInfoId that become unnecessary at same time, will be deleted.
        /// </summary>
        /// <param name="clipInfo">Clip Info object that adding reference</param>
        /// <param name="parentObject">PlayItem or SubPlayItem object</param>
        /// <returns>
        /// The success or failure of the execution of this API.
        ///  QuareTor.Common.Error.AuthAppResultCode.Success 
        ///             : Process succeeded
        ///  QuareTor.Common.Error.AuthAppResultCode.PJMNG_UPDATECLIPINFO_DBSTATEERROR
        ///             : The project DB state is not normal
        ///  QuareTor.Common.Error.AuthAppResultCode.Error
        ///             : Exception occurred in the DB access
        ///  QuareTor.Common.Error.AuthAppResultCode.Error 
        ///             : Cannot execute because of OTHERS
        ///  QuareTor.Common.Error.AuthAppResultCode.Error
        ///             : Parameter error
        /// </returns>
        public AuthAppResult UpdateClipInfo(object clipInfo, object parentObject)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                ClipInfo orgClip = (ClipInfo)clipInfo;
                long delClipInfoId = -1;
                ArrayList setClipInfoIdList = new ArrayList();
                bool isRemoteReferenceNeed = false;
                long newParentId = -1;
                long newParentParentId = -1;
                long orgParentId = -1;
                long orgParentParentId = -1;


                // Set angle ClipInfo to the same Clip
                if (parentObject is PlayItem)
                {
                    PlayItem newPlayItem = (PlayItem)parentObject;
                    PlayItem orgPlayItem = (PlayItem)GetPlayItem(newPlayItem.ID);
                    // A different ClipInfoID means the PlayItem now points at another clip. The
                    // parent IDs and the old clip ID are saved first because SetPlayItem stores
                    // the new state.
                    if (newPlayItem.ClipInfoID != orgPlayItem.ClipInfoID)
                    {
                        isRemoteReferenceNeed = true;

                        //back up
                        newParentId = newPlayItem.ID;
                        newParentParentId = newPlayItem.ParentObjectID;
                        orgParentId = orgPlayItem.ID;
                        orgParentParentId = orgPlayItem.ParentObjectID;
                        delClipInfoId = orgPlayItem.ClipInfoID;

                        // Get ClipInfo of the new PlayItem
                        orgClip = (ClipInfo)this.GetClipInfo(newPlayItem.ClipInfoID);

                        // Set Play Item
                        ret = SetPlayItem(newPlayItem);
                        if (!ret.IsResultSuccess)
                        {
                            return ret;
                        }
                    }
                    // Get Angle  Clip Info ID
                    for (int i = 0; i < newPlayItem.Number_of_angles; i++)
                    {
                        PlayItem.Angle angle = newPlayItem.GetAngle(i);
                        setClipInfoIdList.Add(angle.ClipInfoID);
                    }
                }
                else if (parentObject is SubPlayItem)
                {
                    SubPlayItem newSubPlayItem = (SubPlayItem)parentObject;
                    SubPlayItem orgSubPlayItem = (SubPlayItem)GetSubPlayItem(newSubPlayItem.ID);
                    // For a SubPlayItem the saved parent IDs are those of its SubPath and the
                    // SubPath's parent, not of the item itself.
                    if (newSubPlayItem.ClipInfoID != orgSubPlayItem.ClipInfoID)
                    {
                        isRemoteReferenceNeed = true;

                        // Get SubPath
                        SubPath newSubPath = (SubPath)this.GetSubPath(newSubPlayItem.ParentObjectID);
                        SubPath orgSubPath = (SubPath)this.GetSubPath(newSubPlayItem.ParentObjectID);

                        //back up
                        newParentId = newSubPath.ID;
                        newParentParentId = newSubPath.ParentObjectID;
                        orgParentId = orgSubPath.ID;
                        orgParentParentId = orgSubPath.ParentObjectID;
                        delClipInfoId = orgSubPlayItem.ClipInfoID;

                        // Get ClipInfo of the new SubPlayItem
                        orgClip = (ClipInfo)this.GetClipInfo(newSubPlayItem.ClipInfoID);

                        // Set Sub Play Item
                        ret = SetSubPlayItem(newSubPlayItem);
                        if (!ret.IsResultSuccess)
                        {
                            return ret;
                        }
                    }
                }

                ClipInfo originalClip;

                if (isRemoteReferenceNeed)
                {
                    // The clip that the PlayItem pointed to before the change loses this
                    // PlayItem's angle-0 reference. If that was its last reference, the clip and
                    // its files are deleted.
                    originalClip = (ClipInfo)this.GetClipInfo(delClipInfoId);
                    //Remove Reference
                    ret = RemoveClipInfoRefPlayItemInfo(originalClip, orgParentParentId, orgParentId, 0);

                    // IsUsed is read before the new reference is added. A clip with no references
                    // yet gets its .clpi and .m2ts disc files now. A clip already in use already
                    // has them.
                    if (!orgClip.IsUsed)
                    {
                        // Add CPI & M2TS
                        if (ret.IsResultSuccess)
                        {
                            // Disc file names come from the clip name plus a fixed extension. For
                            // example, clip "Clip#1" gives "Clip#1.clpi" and "Clip#1.m2ts".
                            ret = AddBDFile(BDROM_FILETYPE.CLIPINF, orgClip.Name + ".clpi", null);
                        }
                        if (ret.IsResultSuccess)
                        {
                            ret = AddBDFile(BDROM_FILETYPE.M2TS, orgClip.Name + ".m2ts", null);
                        }
                    }

                    if (ret.IsResultSuccess)
                    {
                        // The new reference always uses angle 0, which is the main angle of the
                        // PlayItem. Angle clips are not re-referenced here.
                        ret = orgClip.AddPlayItemRef(newParentParentId, newParentId, 0);
                    }
                    if (!ret.IsResultSuccess)
                    {
                        return ret;
                    }
                }

                // Set Clip Info
                ret = this.SetClipInfo(orgClip,isRemoteReferenceNeed);

                if (ret.IsResultSuccess)
                {
                    // Set Angle Clip Info
                    foreach (long id in setClipInfoIdList)
                    {
                        // The angle clips must match the main clip in application type and TS
                        // recording rate. The loop stops at the first failed save.
                        ClipInfo angleClip = (ClipInfo)this.GetClipInfo(id);
                        angleClip.ApplicationType = orgClip.ApplicationType;
                        angleClip.TSRecordingRate = orgClip.TSRecordingRate;
                        ret = this.SetClipInfo(angleClip,false);
                        if (!ret.IsResultSuccess)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// This function remove the reference of Clip Info.
        ///  If it was the last reference of Clip Info, delete itself.
        /// </summary>
        /// <param name="removeObject">Play Playitem or SubPlayItem object</param>
        /// <returns>The success or failure of the execution of this API.</returns>
        protected AuthAppResult RemoveClipInfoSequence(object removeObject)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {

                ClipInfo removeClip = null;
                if (removeObject is PlayItem)
                {
                    PlayItem removeItem = (PlayItem)removeObject;

                    removeClip = (ClipInfo)this.GetClipInfo(removeItem.ClipInfoID);

                    //remove function
                    ret = RemoveClipInfoRefPlayItemInfo(removeClip, removeItem.ParentObjectID, removeItem.ID, 0);

                    if (ret.IsResultSuccess)
                    {
                        // Get Angle Clip Info ID
                        for (int i = 0; i < removeItem.Number_of_angles; i++)
                        {
                            PlayItem.Angle angle = removeItem.GetAngle(i);
                            ClipInfo angleClip = (ClipInfo)this.GetClipInfo(angle.ClipInfoID);
                            ret = RemoveClipInfoRefPlayItemInfo(angleClip, removeItem.ParentObjectID,
                                                                removeItem.ID, i + 1);
                            if (!ret.IsResultSuccess)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (removeObject is SubPlayItem)
                {
                    SubPlayItem removeItem = (SubPlayItem)removeObject;

                    removeClip = (ClipInfo)this.GetClipInfo(removeItem.ClipInfoID);

                    // For a SubPlayItem, every PlayItem reference the clip holds is removed, and
                    // each result replaces the previous one. Only the last removal's result is
                    // returned, and an empty list leaves FAILED.
                    ArrayList list = removeClip.AllPlayItemRefs;

                    foreach (ClipInfo.RefPlayItemInfo r in list)
                    {
                        ret = RemoveClipInfoRefPlayItemInfo(removeClip, r.PlayListID,
                                                             r.PlayItemID, r.AngleID);
                    }
                }

            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        /// <summary>
        /// From specified ClipInfo, remove single ref. of PlayItem. 
        /// IF it was the last ref. of ClipInfo, delete itself too.
        /// </summary>
        /// <param name="clipInfo">Clip Info object that deleting reference</param>
        /// <param name="playListID">PlayListID</param>
        /// <param name="playItemID">PlayItemID</param>
        /// <param name="angleID">Angle Index</param>
        /// <returns>The success or failure of the execution of this API.</returns>
        protected AuthAppResult RemoveClipInfoRefPlayItemInfo(ClipInfo clipInfo, long playListID,
                                                              long playItemID, int angleID)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                //remove ref
                ret = clipInfo.RemovePlayItemRef(playListID, playItemID, angleID);

                //check 
                if (!clipInfo.IsUsed)
                {
                    //remove ClipInfo (ONLY IN DB) 
                    RemoveClipInfo(clipInfo);

                    // Delete CPI & M2TS
                    if (ret.IsResultSuccess)
                    {
                        ret = RemoveBDFile(BDROM_FILETYPE.CLIPINF, clipInfo.Name + ".clpi");
                    }
                    if (ret.IsResultSuccess)
                    {
                        ret = RemoveBDFile(BDROM_FILETYPE.M2TS, clipInfo.Name + ".m2ts");
                    }
                }
                else
                {
                    //save after set ref
                    if (ret.IsResultSuccess)
                    {
                        // When references remain, only the reference data is written back, using
                        // the same path as SetClipInfo with isRefUpdate set.
                        ret = SetClipInfo(clipInfo,true);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        #endregion ClipInfo


        #region DownMixCoefficient


        /// <summary>
        /// This method returns a new DownMixCoefficient class object which doesn't have any values.
        /// </summary>
        /// <returns>New DownMixCoefficient class object,but the object is null when failed.</returns>
        public object NewDownMixCoefficient()
        {
            DownMixCoefficient newDMCoeff = null;
            long newAppID = -1;

            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    return null;
                }

                // (2)Get new Id 
                // 
                // Proj ID
                newAppID = GetNewId(NumberingType.ApplicationId);


                // (3)Create new object 
                newDMCoeff = new DownMixCoefficient(newAppID);				// Proj ID


            }
            catch (Exception e)
            {
                // If ID allocation or construction fails, the ID is returned and null is returned,
                // because newDMCoeff was never assigned.
                ReturnUsedId(newAppID);
            }
            return newDMCoeff;
        }


        /// <summary>
        /// Get the specified DownMixCoefficient object from project DB.
        /// </summary>
        /// <param name="coeffId">DownMixCoefficient object ID</param>
        /// <returns>
        /// The executed result:
        /// Existing   : DownMixCoefficient object that specified ID it has object
        /// Not exist  : The null value
        /// </returns>
        public object GetDownMixCoefficient(long coeffId)
        {
             DownMixCoefficient ret = null;
            try
            {
                // (1) Call query method
                DbDownMixCoefficient dbDMCoefficient = access.GetDownMixCoefficient(coeffId);

                // (2) Convert to MC object
                if ((null != dbDMCoefficient) && (dbDMCoefficient.IsIdFlg()))
                {
                    ret = new DownMixCoefficient(dbDMCoefficient.GetId());
                    // Each optional field is copied only when its flag shows it is present in the
                    // record, so missing fields keep the object's defaults.
                    if (dbDMCoefficient.IsParentObjectIdFlg())
                    {
                        ret.ParentObjectID = dbDMCoefficient.GetParentObjectId();
                    }

                    foreach (DbCoefficientEntry dbCoeffEntry in dbDMCoefficient.GetCoefficientEntryList())
                    {
                        DownMixCoefficient.CoefficientEntry coeffEntry = new DownMixCoefficient.CoefficientEntry();
                        if (dbCoeffEntry.IsRefToStreamIndexFlg())
                        {
                            coeffEntry.RefToStreamIndex = dbCoeffEntry.GetRefToStreamIndex();
                        }

                        ArrayList lstInfo = new ArrayList();
                        foreach (DbCoefficientInfo dbInfo in dbCoeffEntry.GetCoefficientInfoList())
                        {
                            DownMixCoefficient.CoefficientEntry.CoefficientInfo info = new DownMixCoefficient.CoefficientEntry.CoefficientInfo();
                            if (dbInfo.IsDownMixCoefficientLeftFlg())
                            {
                                info.downMixCoefficientLeft = dbInfo.GetDownMixCoefficientLeft();
                            }
                            if (dbInfo.IsDownMixCoefficientRightFlg())
                            {
                                info.downMixCoefficientRight = dbInfo.GetDownMixCoefficientRight();
                            }
                            if (dbInfo.IsMixPhaseLeftFlg())
                            {
                                info.mixPhaseLeft = (InputSignalType)dbInfo.GetMixPhaseLeft();
                            }
                            if (dbInfo.IsMixPhaseRightFlg())
                            {
                                info.mixPhaseRight = (InputSignalType)dbInfo.GetMixPhaseRight();
                            }
                            lstInfo.Add(info);
                        }
                        // EntryInfo is assigned only when at least one info was read. Otherwise
                        // the entry keeps its default list.
                        if (lstInfo.Count > 0)
                        {
                            coeffEntry.EntryInfo = lstInfo;
                        }

                        // Add Coefficient Entry
                        ret.AddCoefficientEntry(coeffEntry);
                    }

                }

            }
            catch
            {
				return null;
			}
			return ret;
		}



        /// <summary>
        /// Register the specified DownMixCoefficient object.
        /// </summary>
        /// <param name="downMixCoefficient">DownMixCoefficient object to set value</param>
        /// <returns>
        /// The success or failure of the execution of this API:
        /// Success   : Set succeeded
        /// Failure   : Set failed
        /// </returns>
		public AuthAppResult SetDownMixCoefficient(object downMixCoefficient)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // An object of any other type passes through without error and returns the initial
                // FAILED result.
                if (downMixCoefficient is DownMixCoefficient)
                {
                    DownMixCoefficient setDMCoefficient = (DownMixCoefficient)downMixCoefficient;

                    // (2)Call DB operation method
                    // Convert MC object to DB object
                    DbDownMixCoefficient pddmc = new DbDownMixCoefficient();
                    pddmc.SetId(setDMCoefficient.ID);
                    pddmc.SetParentObjectId(setDMCoefficient.ParentObjectID);

                    // The loop has no upper bound. It ends at the first index for which
                    // GetCoefficientEntry returns null, so entries must be stored contiguously
                    // from 0.
                    for(int i = 0;;i++)
                    {
                        DownMixCoefficient.CoefficientEntry coeffEntry = setDMCoefficient.GetCoefficientEntry(i);
                        if(null == coeffEntry)
                        {
                            break;
                        }

                        DbCoefficientEntry pdce = new DbCoefficientEntry();
                        pdce.SetRefToStreamIndex(coeffEntry.RefToStreamIndex);


                        // Each coefficient entry's EntryInfo is enumerated directly, so every
                        // entry written here needs a non-null list.
                        foreach (DownMixCoefficient.CoefficientEntry.CoefficientInfo info in coeffEntry.EntryInfo)
                        {
                            DbCoefficientInfo dbInfo = new DbCoefficientInfo();
                            dbInfo.SetDownMixCoefficientLeft(info.downMixCoefficientLeft);
                            dbInfo.SetDownMixCoefficientRight(info.downMixCoefficientRight);
                            // Mix phases are stored as bytes. GetDownMixCoefficient casts them
                            // back to InputSignalType.
                            dbInfo.SetMixPhaseLeft((byte)info.mixPhaseLeft);
                            dbInfo.SetMixPhaseRight((byte)info.mixPhaseRight);
                            pdce.AddCoefficientInfo(dbInfo);
                        }
                        pddmc.AddCoefficientEntry(pdce);
                    }
                    // The whole coefficient, with all of its entries, is written in a single call.
                    // The project is marked as changed only on success.
                    ret = access.SetDownMixCoefficient(pddmc);

                    if (ret.IsResultSuccess)
                    {
                        this.SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }



        /// <summary>
        /// Delete the specified  DownMixCoefficient object.
        /// </summary>
        /// <param name="downMixCoefficient">Delete DownMixCoefficient object</param>
        /// <returns>
        /// The success or failure of the execution of this API.
        /// QuareTor.Common.Error.AuthAppResultCode.Success				
        ///           : Process succeeded
        /// QuareTor.Common.Error.AuthAppResultCode.Error 
        ///           : Cannot execute because of OTHERS
        /// QuareTor.Common.Error.AuthAppResultCode.Error
        ///           : Exception occurred in the DB access
        /// QuareTor.Common.Error.AuthAppResultCode.Error
        ///           : Parameter error
        /// </returns>
        public AuthAppResult RemoveDownMixCoefficient(object downMixCoefficient)
        {
             AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // (1)Normal state check 
                if (!EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                DownMixCoefficient removeDMCoeff = (DownMixCoefficient)downMixCoefficient;
                ret = access.RemoveDownMixCoefficient(removeDMCoeff.ID);

                if (ret.IsResultSuccess)
                {
                    // The ID is returned to the pool only after a successful delete.
                    ReturnUsedId(removeDMCoeff.ID);

                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                ret.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }

        #endregion DownMixCoefficient
    }
}
