/*
 * Applies paste operations from the clipboard to the project's stream, clip and scenario data, and
 * also holds the event manager's small callbacks, its undo/redo notification and its editing-state
 * checks. Each paste helper walks one list of PasteObjInfo entries held in a PasteInfo and sends
 * each entry to a StreamEditorEngine, ScenarioEditorEngine or move routine according to its
 * BC_CODE and ObjectType. For each entry that succeeds, the helper appends an ObjectInfo record to
 * the caller's bcInfoList, which builds up the set of changed objects. A helper stops at the first
 * failed entry and returns that result, and records from earlier entries stay in the list.
 */
#region Using
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Common.Interface;
using QuareTor.Client.ProjectManager;
using QuareTor.External.SimulatorDataEngine;
using QuareTor.External.SimulatorProgressBar;
using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.Engine.Data;
using QuareTor.Engine.Stream;
using QuareTor.Engine.Menu;
using QuareTor.Engine.Scenario;
using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
#endregion

namespace QuareTor.Client.EventManager
{
    public partial class EventMng
    {
        #region PasteInner

        /// <summary>
        /// Pastes or moves every entry of dataInfo.ClipPastelist. Only ClipInfo and Folder objects
        /// are accepted; an added entry is pasted through the engine and a moved entry is
        /// re-parented under parentInfo.ID.
        /// </summary>
        private AuthAppResult PasteClipObj(PasteInfo dataInfo, StreamEditorEngine streamEditorEngine, IAssetObject parentInfo, ref ArrayList bcInfoList, AuthAppUIType uiType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            foreach (object objectData in dataInfo.ClipPastelist)
            {
                PasteObjInfo pasteObjInfo = (PasteObjInfo)objectData;
                IAssetObject assetObject = (IAssetObject)pasteObjInfo.AssetObject;
                // OBJECT_ADDED means a copy is pasted as a new object, and OBJECT_MOVED means an
                // existing object is moved under the paste target.
                if (BC_CODE.OBJECT_ADDED == pasteObjInfo.BcCode)
                {
                    if (ObjectType.ClipInfo == assetObject.ObjectType)
                    {
                        result = streamEditorEngine.PasteClip((ClipInfo)pasteObjInfo.AssetObject);
                    }
                    else if (ObjectType.Folder == assetObject.ObjectType)
                    {
                        long newID = 0;
                        result = streamEditorEngine.PasteFolder((Folder)pasteObjInfo.AssetObject, ref newID);
                    }
                    else
                    {
                        // Any other object type ends the whole paste with Error, and entries after
                        // this one are not processed.
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                }
                else if (BC_CODE.OBJECT_MOVED == pasteObjInfo.BcCode)
                {
                    if (ObjectType.ClipInfo == assetObject.ObjectType)
                    {
                        // MoveClip and MoveFolder take parentInfo.ID as the new parent; uiType is
                        // passed through to them.
                        result = MoveClip((ClipInfo)pasteObjInfo.AssetObject, parentInfo.ID, uiType);
                    }
                    else if (ObjectType.Folder == assetObject.ObjectType)
                    {
                        result = MoveFolder(assetObject.ID, parentInfo.ID, uiType);
                    }
                    else
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                }
                else
                {
                    // A BC_CODE other than added or moved is treated as an error and ends the
                    // paste.
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                // On failure the method returns at once, and bcInfoList keeps the records of the
                // entries that were already applied.
                if (!result.IsResultSuccess)
                {
                    return result;
                }

                // The record uses the type and ID of the clipboard object itself, not any new ID
                // the engine produced, together with the entry's BC_CODE.
                PasteObjInfo newAddedInfo = new PasteObjInfo();
                newAddedInfo.BcCode = pasteObjInfo.BcCode;
                ObjectType type = assetObject.ObjectType;
                long id = assetObject.ID;

                ObjectInfo info = new ObjectInfo(type, id);
                newAddedInfo.AssetObject = info;

                bcInfoList.Add(newAddedInfo);

            }
            return result;
        }

        /// <summary>
        /// Applies dataInfo.StreamPastelist. Added PlayList, PlayItem, SubPath, SubPlayItem, Folder
        /// and ClipInfo objects are pasted through the engine, with dataInfo.SameIdentity passed
        /// for PlayLists and PlayItems, and moved objects are re-parented under parentInfo.
        /// </summary>
        private AuthAppResult PasteStreamObj(PasteInfo dataInfo, StreamEditorEngine streamEditorEngine, IAssetObject parentInfo, ref ArrayList bcInfoList, AuthAppUIType uiType)
        {
            AuthAppResult resultObj = new AuthAppResult(AuthAppResultCode.Success);
            foreach (object objectData in dataInfo.StreamPastelist)
            {
                PasteObjInfo pasteObjInfo = (PasteObjInfo)objectData;
                IAssetObject assetObject = (IAssetObject)pasteObjInfo.AssetObject;
                if (BC_CODE.OBJECT_ADDED == pasteObjInfo.BcCode)
                {
                    // Before an added object is pasted, SetUpdateFlag marks it and its children as
                    // updated; if that fails, for example because the object is not an
                    // IAssetObject, the paste ends with Error.
                    if (false == SetUpdateFlag(pasteObjInfo.AssetObject))
                    {
                        resultObj.Code = AuthAppResultCode.Error;
                        return resultObj;
                    }

                    switch (assetObject.ObjectType)
                    {
                        case ObjectType.PlayList:
                            resultObj = streamEditorEngine.PastePlayList((PlayList)pasteObjInfo.AssetObject, dataInfo.SameIdentity);
                            break;
                        case ObjectType.PlayItem:
                        resultObj = streamEditorEngine.PastePlayItem((PlayItem)pasteObjInfo.AssetObject, dataInfo.SameIdentity);
                        break;
                        case ObjectType.SubPath:
                            resultObj = streamEditorEngine.PasteSubPath((SubPath)pasteObjInfo.AssetObject);
                            break;
                        case ObjectType.SubPlayItem:

                            // A SubPlayItem needs its parent SubPath, found through the project
                            // manager by ParentObjectID; the parent's current SubPlayItem count
                            // goes to PasteSubPlayItem. If the lookup gives anything other than a
                            // SubPath, the paste ends with Error.
                            object objectData1 = m_prgMng.GetSubPath(assetObject.ParentObjectID);
                            if (!(objectData1 is SubPath))
                            {
                                resultObj.Code = AuthAppResultCode.Error;
                                return resultObj;
                            }

                            SubPath subPath = (SubPath)objectData1;
                            resultObj = streamEditorEngine.PasteSubPlayItem((SubPlayItem)pasteObjInfo.AssetObject, subPath.Number_of_SubPlayItems);
                            break;
                        case ObjectType.Folder:
                            long newID = 0;
                            resultObj = streamEditorEngine.PasteFolder((Folder)pasteObjInfo.AssetObject, ref newID);
                            break;
                        case ObjectType.ClipInfo:
                            resultObj = streamEditorEngine.PasteClip((ClipInfo)pasteObjInfo.AssetObject);
                            break;                        
                        // An added object of any other type marks an error, which ends the loop at
                        // the check below.
                        default:
                            resultObj.Code = AuthAppResultCode.Error;
                            break;
                    }
                }
                else if (BC_CODE.OBJECT_MOVED == pasteObjInfo.BcCode)
                {
                    switch (assetObject.ObjectType)
                    {
                        case ObjectType.PlayList:
                            // A PlayList move hands the engine only the two IDs, the PlayList and
                            // its new parent.
                            resultObj = streamEditorEngine.MovePlayList(assetObject.ID, parentInfo.ID);
                            break;
                        case ObjectType.PlayItem:
                            // For a PlayItem the paste target must resolve to a PlayList; that
                            // PlayList's current item count is passed to MovePlayItem.
                            object objectData2 = m_prgMng.GetAsset(parentInfo.ID, ObjectType.PlayList);
                            if (!(objectData2 is PlayList))
                            {
                                resultObj.Code = AuthAppResultCode.Error;
                                return resultObj;
                            }
                            PlayList playList = (PlayList)objectData2;
                            resultObj = streamEditorEngine.MovePlayItem(parentInfo.ID, assetObject.ID, playList.Number_of_PlayItems);
                            break;
                        case ObjectType.Folder:
                            resultObj = MoveFolder(assetObject.ID, parentInfo.ID, uiType);
                            // A folder move is recorded like the other entries, and the remaining
                            // entries in the list are still processed.
                            break;
                        case ObjectType.ClipInfo:
                            resultObj = MoveClip((ClipInfo)pasteObjInfo.AssetObject, parentInfo.ID, uiType);
                            break;
                        // Other types under a move call nothing and keep the result of the
                        // previous step, so the entry is still recorded when that result is
                        // success.
                        default:
                            break;
                    }
                }
                else if (BC_CODE.OBJECT_ADDED == pasteObjInfo.BcCode)
                {
                    if (ObjectType.UOMaskTable == assetObject.ObjectType)
                    {
                        resultObj = streamEditorEngine.PasteUOMask(parentInfo, (UOMaskTable)pasteObjInfo.AssetObject);
                    }
                }
                else
                {
                    resultObj.Code = AuthAppResultCode.Error;
                }

                if (!resultObj.IsResultSuccess)
                {
                    return resultObj;
                }

                PasteObjInfo newAddedInfo = new PasteObjInfo();
                newAddedInfo.BcCode = pasteObjInfo.BcCode;
                ObjectType type = assetObject.ObjectType;
                long id = assetObject.ID;

                // For an added UOMaskTable the record names the owning PlayList or PlayItem, taken
                // from ParentObjectID, rather than the table, so the change shows up on the parent
                // object.
                if (pasteObjInfo.BcCode == BC_CODE.OBJECT_ADDED && assetObject.ObjectType == ObjectType.UOMaskTable)
                {
                    if (pasteObjInfo.ParentObjectType == ObjectType.PlayList)
                    {
                        type = ObjectType.PlayList;
                        id = assetObject.ParentObjectID;
                    }
                    else if (pasteObjInfo.ParentObjectType == ObjectType.PlayItem)
                    {
                        type = ObjectType.PlayItem;
                        id = assetObject.ParentObjectID;
                    }
                }

                ObjectInfo info = new ObjectInfo(type, id);
                newAddedInfo.AssetObject = info;

                bcInfoList.Add(newAddedInfo);
            }
            return resultObj;
        }

        /// <summary>
        /// Applies dataInfo.ScenarioPastelist. Titles, MovieObjects, BDJ objects, BDJ applications
        /// and their names and profiles are pasted under parentInfo. A BDJ paste can create further
        /// objects, and each of those is recorded as an added entry before the pasted object
        /// itself.
        /// </summary>
        private AuthAppResult PasteScenarioObj(PasteInfo dataInfo, ScenarioEditorEngine scenarioEditorEngine, IAssetObject parentInfo, ref ArrayList bcInfoList)
        {
            AuthAppResult resultObj = new AuthAppResult(AuthAppResultCode.Success);
            foreach (object objectData in dataInfo.ScenarioPastelist)
            {
                PasteObjInfo pasteObjInfo = (PasteObjInfo)objectData;
                IAssetObject assetObject = (IAssetObject)pasteObjInfo.AssetObject;
                if (BC_CODE.OBJECT_ADDED == pasteObjInfo.BcCode)
                {
                    if (ObjectType.Title == assetObject.ObjectType)
                    {
                        // A Title is pasted by the route that matches its IndexObjectType:
                        // MovieObject titles go through PasteTitle, and BDJObject titles through
                        // PasteBDJTitle.
                        if (((Title)pasteObjInfo.AssetObject).IndexObjectType == IndexObjectType.MovieObject)
                        {
                            resultObj = scenarioEditorEngine.PasteTitle(parentInfo, (Title)pasteObjInfo.AssetObject);
                        }
                        else if (((Title)pasteObjInfo.AssetObject).IndexObjectType == IndexObjectType.BDJObject)
                        {
                            // PasteBDJTitle reports, through out parameters, a new BDJO ID (-1
                            // when none), new UOMask table IDs and new PlayList IDs; the steps
                            // below create a project asset for each one.
                            long newBdjoID = -1;
                            long[] newUOMaskTableIDs = new long[0];
                            long[] newPlayListIDs = new long[0];

                            resultObj = scenarioEditorEngine.PasteBDJTitle(parentInfo, (Title)pasteObjInfo.AssetObject, out newBdjoID, out newUOMaskTableIDs, out newPlayListIDs);

                            DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);

                            long newAssetID = -1;

                            // When a BDJO was created, a virtual Jar folder asset is added for it
                            // and recorded as an added Folder. If adding it fails, the method
                            // returns that failure.
                            if (newBdjoID != -1)
                            {
                                resultObj = dataEditorEngine.AddVirtualAsset(-1, ObjectType.Folder, ObjectType.Folder, CodingType.Jar, newBdjoID, ref newAssetID);

                                if (!resultObj.IsResultSuccess)
                                {
                                    return resultObj;
                                }

                                PasteObjInfo newAddedObj = new PasteObjInfo();
                                newAddedObj.AssetObject = new ObjectInfo(ObjectType.Folder, newAssetID);
                                newAddedObj.BcCode = BC_CODE.OBJECT_ADDED;

                                bcInfoList.Add(newAddedObj);
                            }

                            // Each new UOMask table ID gets a virtual BDJApplicationParameterTable
                            // asset. For example, two IDs give two added records, and the loop
                            // stops at the first failure.
                            foreach (long uomaskTableID in newUOMaskTableIDs)
                            {
                                newAssetID = -1;
                                resultObj = dataEditorEngine.AddVirtualAsset(-1, ObjectType.Folder, ObjectType.BDJApplicationParameterTable, CodingType.Unknown, uomaskTableID, ref newAssetID);
                                if (!resultObj.IsResultSuccess)
                                {
                                    return resultObj;
                                }

                                PasteObjInfo newAddedObj = new PasteObjInfo();
                                newAddedObj.AssetObject = new ObjectInfo(ObjectType.BDJApplicationParameterTable, newAssetID);
                                newAddedObj.BcCode = BC_CODE.OBJECT_ADDED;

                                bcInfoList.Add(newAddedObj);
                            }

                            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng, false);


                            foreach (long playListID in newPlayListIDs)
                            {
                                long newParentFolderID = -1;
                                long newPlayListID = -1;
                                // Each new PlayList ID is turned into a PlayList through
                                // AddPlayList; the created PlayList ID comes back by ref and is
                                // recorded, while the returned parent folder ID is not recorded.
                                resultObj = streamEditorEngine.AddPlayList(-2, (int)playListID, ref newParentFolderID, ref newPlayListID);
                                if (!resultObj.IsResultSuccess)
                                {
                                    return resultObj;
                                }

                                PasteObjInfo newAddedObj = new PasteObjInfo();
                                newAddedObj.AssetObject = new ObjectInfo(ObjectType.PlayList, newPlayListID);
                                newAddedObj.BcCode = BC_CODE.OBJECT_ADDED;

                                bcInfoList.Add(newAddedObj);
                            }

                        }
                    }
                    else if (ObjectType.MovieObject == assetObject.ObjectType)
                    {
                        resultObj = scenarioEditorEngine.PasteMovieObject(parentInfo, (MovieObject)pasteObjInfo.AssetObject);
                    }
                    else if (ObjectType.BDJObject == assetObject.ObjectType)
                    {
                        // A pasted BDJObject goes through the same follow-up steps as a BDJ title:
                        // a Jar folder asset, parameter-table assets and PlayLists, each recorded
                        // as added.
                        long newBdjoID = -1;
                        long[] newUOMaskTableIDs = new long[0];
                        long[] newPlayListIDs = new long[0];

                        resultObj = scenarioEditorEngine.PasteBDJObject(parentInfo, (BDJObject)pasteObjInfo.AssetObject, out newBdjoID, out newUOMaskTableIDs, out newPlayListIDs);

                        DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);

                        long newAssetID = -1;

                        if (newBdjoID != -1)
                        {
                            resultObj = dataEditorEngine.AddVirtualAsset(-1, ObjectType.Folder, ObjectType.Folder, CodingType.Jar, newBdjoID, ref newAssetID);

                            if (!resultObj.IsResultSuccess)
                            {
                                return resultObj;
                            }

                            PasteObjInfo newAddedObj = new PasteObjInfo();
                            newAddedObj.AssetObject = new ObjectInfo(ObjectType.Folder, newAssetID);
                            newAddedObj.BcCode = BC_CODE.OBJECT_ADDED;

                            bcInfoList.Add(newAddedObj);
                        }

                        foreach (long uomaskTableID in newUOMaskTableIDs)
                        {
                            newAssetID = -1;
                            resultObj = dataEditorEngine.AddVirtualAsset(-1, ObjectType.Folder, ObjectType.BDJApplicationParameterTable, CodingType.Unknown, uomaskTableID, ref newAssetID);
                            if (!resultObj.IsResultSuccess)
                            {
                                return resultObj;
                            }

                            PasteObjInfo newAddedObj = new PasteObjInfo();
                            newAddedObj.AssetObject = new ObjectInfo(ObjectType.BDJApplicationParameterTable, newAssetID);
                            newAddedObj.BcCode = BC_CODE.OBJECT_ADDED;

                            bcInfoList.Add(newAddedObj);
                        }

                        StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng, false);


                        foreach (long playListID in newPlayListIDs)
                        {
                            long newParentFolderID = -1;
                            long newPlayListID = -1;
                            resultObj = streamEditorEngine.AddPlayList(-2, (int)playListID, ref newParentFolderID, ref newPlayListID);
                            if (!resultObj.IsResultSuccess)
                            {
                                return resultObj;
                            }

                            PasteObjInfo newAddedObj = new PasteObjInfo();
                            newAddedObj.AssetObject = new ObjectInfo(ObjectType.PlayList, newPlayListID);
                            newAddedObj.BcCode = BC_CODE.OBJECT_ADDED;

                            bcInfoList.Add(newAddedObj);
                        }
                    }
                    else if (ObjectType.BDJApplication == assetObject.ObjectType)
                    {
                        // BDJ application, application name and profile entries are each passed to
                        // their own engine call with the paste target.
                        resultObj = scenarioEditorEngine.PasteBDJApplication(parentInfo, (BDJApplication)pasteObjInfo.AssetObject);
                    }
                    else if (ObjectType.BDJApplicationName == assetObject.ObjectType)
                    {
                        resultObj = scenarioEditorEngine.PasteBDJApplicationName(parentInfo, (BDJApplicationNameInfo)pasteObjInfo.AssetObject);
                    }
                    else if (ObjectType.BDJProfile == assetObject.ObjectType)
                    {
                        resultObj = scenarioEditorEngine.PasteBDJApplicationProfile(parentInfo, (BDJApplicationProfileInfo)pasteObjInfo.AssetObject);
                    }
                }
                else if (BC_CODE.OBJECT_ADDED == pasteObjInfo.BcCode)
                {
                    if (ObjectType.NaviCmdList == assetObject.ObjectType)
                    {
                        resultObj = scenarioEditorEngine.PasteNaviCmd(parentInfo, (NaviCmdList)pasteObjInfo.AssetObject);
                    }
                }
                else
                {
                    resultObj.Code = AuthAppResultCode.Error;
                }

                // This check also catches an error from the last follow-up step of a BDJ paste,
                // because resultObj holds the result of the most recent call.
                if (!resultObj.IsResultSuccess)
                {
                    return resultObj;
                }

                // The pasted object's own record is added after any records the BDJ follow-up
                // steps created, so those come first in bcInfoList.
                PasteObjInfo newAddedInfo = new PasteObjInfo();
                newAddedInfo.BcCode = pasteObjInfo.BcCode;
                ObjectType type = assetObject.ObjectType;
                long id = assetObject.ID;

                // For an added NaviCmdList the record names the owning HierarchicalPointInfo or
                // MovieObject via ParentObjectID rather than the command list.
                if (pasteObjInfo.BcCode == BC_CODE.OBJECT_ADDED && assetObject.ObjectType == ObjectType.NaviCmdList)
                {
                    if (pasteObjInfo.ParentObjectType == ObjectType.HierarchicalPointInfo)
                    {
                        type = ObjectType.HierarchicalPointInfo;
                        id = assetObject.ParentObjectID;
                    }
                    else if (pasteObjInfo.ParentObjectType == ObjectType.MovieObject)
                    {
                        type = ObjectType.MovieObject;
                        id = assetObject.ParentObjectID;
                    }
                }

                ObjectInfo info = new ObjectInfo(type, id);
                newAddedInfo.AssetObject = info;

                bcInfoList.Add(newAddedInfo);
            }
            return resultObj;
        }

        #endregion PasteInner

        #region General Callbacks For AP

        /// <summary>
        /// Called when AP has been activated.
        /// </summary>
        public AuthAppResult AppActivated()
        {
            // When the application becomes active, a clipboard that changed since the last copy
            // makes any pending cut invalid, so CUT_CLEAR is broadcast with no object (Unknown,
            // -1). The result is always success.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (CopyCut.IsClipboardChangedSinceCopied())
            {
                SendBCEvent(BC_CODE.CUT_CLEAR, ObjectType.Unknown, -1, AuthAppUIType.BC_UNKNOWN);
            }
            return result;
        }

        #endregion General Callbacks For AP

        #region EasyMenu Callbacks

        /// <summary>
        /// Called when the content of CopyCut has been deleted by general operations of outer applicaiton.
        /// </summary>
        public AuthAppResult ClipBoardClear(AuthAppUIType uiType)
        {
            // Broadcasts CUT_CLEAR unconditionally with the caller's uiType and always returns
            // success.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            SendBCEvent(BC_CODE.CUT_CLEAR, ObjectType.Unknown, -1, uiType);
            return result;
        }

        #endregion EasyMenu Callbacks

        #region Utility For Scenario

        /// <summary>
        /// Groups a paste object into pages by ParentObjectID. The object is appended to a page
        /// that already holds an object with the same parent, and a new page is started when no
        /// page matches.
        /// </summary>
        private void SetPageListForBDID(ref ArrayList PastePageList, PasteObjInfo pasteObjInfo)
        {
            bool isAdd = false;
            IAssetObject pasteObj = (IAssetObject)pasteObjInfo.AssetObject;
            // With no pages yet, the object opens the first page.
            if (PastePageList.Count == 0)
            {
                ArrayList newPage = new ArrayList();
                newPage.Add(pasteObjInfo.AssetObject);
                PastePageList.Add(newPage);
            }
            else
            {
                foreach (ArrayList samePage in PastePageList)
                {
                    foreach (IAssetObject assetObject in samePage)
                    {
                        if (pasteObj.ParentObjectID == assetObject.ParentObjectID)
                        {
                            samePage.Add(pasteObjInfo.AssetObject);
                            isAdd = true;
                            break;
                        }
                    }
                }

                // No page had a matching parent, so the object starts a page of its own.
                if (!isAdd)
                {
                    ArrayList newPage = new ArrayList();
                    newPage.Add(pasteObjInfo.AssetObject);
                    PastePageList.Add(newPage);
                }
            }
        }

        /// <summary>
        /// Sets UpdateFlag on a stream object and, recursively, on its children. A PlayList covers
        /// its PlayItems and SubPaths, and a SubPath covers its SubPlayItems. For example, a
        /// PlayList with 2 PlayItems and 1 SubPath holding 3 SubPlayItems gets 7 flags set.
        /// </summary>
        private bool SetUpdateFlag(object pasteObj)
        {
            // A null or non-asset object fails here, and that failure passes up through every
            // recursive caller.
            if (!(pasteObj is IAssetObject))
            {
                return false;
            }

            IAssetObject assetObject = (IAssetObject)pasteObj;
            switch (assetObject.ObjectType)
            {
                case ObjectType.PlayList:
                    PlayList playList = (PlayList)pasteObj;
                    playList.UpdateFlag = true;
                    ushort listCount = playList.Number_of_PlayItems;
                    // A child that cannot be flagged, such as a null returned by GetPlayItemByIdx,
                    // makes the whole call return false, and flags already set stay set.
                    for (ushort i = 0; i < listCount; i++)
                    {
                        PlayItem playItemInfo = playList.GetPlayItemByIdx(i);
                        if (false == SetUpdateFlag(playItemInfo))
                        {
                            return false;
                        }
                    }

                    listCount = playList.Number_of_SubPaths;
                    for (ushort i = 0; i < listCount; i++)
                    {
                        SubPath subPathInfo = playList.GetSubPathByIdx(i);
                        if (false == SetUpdateFlag(subPathInfo))
                        {
                            return false;
                        }
                    }
                    break;

                case ObjectType.PlayItem:
                    PlayItem playItem = (PlayItem)pasteObj;
                    playItem.UpdateFlag = true;
                    break;

                case ObjectType.SubPath:
                    SubPath subPath = (SubPath)pasteObj;
                    subPath.UpdateFlag = true;
                    listCount = subPath.Number_of_SubPlayItems;
                    for (ushort i = 0; i < listCount; i++)
                    {
                        SubPlayItem subPlayItem = subPath.GetSubPlayItemByIdx(i);
                        if (false == SetUpdateFlag(subPlayItem))
                        {
                            return false;
                        }
                    }
                    break;

                case ObjectType.SubPlayItem:
                    SubPlayItem subPlayItem2 = (SubPlayItem)pasteObj;
                    subPlayItem2.UpdateFlag = true;
                    break;

                // Object types without UpdateFlag handling are left unchanged and count as
                // success.
                default:
                    break;
            }

            return true;
        }

        #endregion Utility For Scenario

        #region proc that check if it is under the editing transition

        /// <summary>
        /// Turns the project manager's database-state code into a result. A MUX or download lock
        /// also writes an error to the Result log window, and any other code is returned without
        /// logging.
        /// </summary>
        private AuthAppResult ProjectDBStateErrorProc()
        {
            AuthAppResult resultObj = new AuthAppResult(m_prgMng.GetProjectDBStateErrorResultCode());
            if (resultObj.Code == AuthAppResultCode.ProhibitUpdateDBDuringMUX)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ItIsNotPossibleToEditItUntilTheEndOfMultiplexingIsConfirmed");
            }
            else if (resultObj.Code == AuthAppResultCode.ProhibitUpdateDBDuringDL)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ItIsNotPossibleToEditItUntilTheEndOfDownloadingIsConfirmed");
            }
            return resultObj;
        }

        #endregion proc that check if it is under the editing transition

        #region Undo Redo State

        /// <summary>
        /// Subscribers are notified with no arguments and must query the undo/redo state
        /// themselves.
        /// </summary>
        public delegate void UndoRedoStateChangedHandler();
        private event UndoRedoStateChangedHandler m_urChangedEvent;
        /// <summary>
        /// Resets both availability flags to false; no notification is raised here.
        /// </summary>
        private void InitUndoRedoState()
        {
            m_isUndoValid = false;
            m_isRedoValid = false;
        }
        /// <summary>
        /// Only raises the change notification; it recalculates nothing.
        /// </summary>
        private void UpdateUndoRedoState()
        {
            SendUndoRedoStateChangedEvent();
        }

        private void SendUndoRedoStateChangedEvent()
        {
            // The null check is needed because raising an event that has no subscribers would
            // throw a NullReferenceException.
            if (null != m_urChangedEvent)
            {
                m_urChangedEvent();
            }
        }

        /// <summary>
        /// The same handler can be added more than once, and it is then called once per
        /// registration.
        /// </summary>
        public void RegisterUndoRedoStateChangedHandler(UndoRedoStateChangedHandler handler)
        {
            m_urChangedEvent += handler;
        }

        public void UnRegisterUndoRedoStateChangedHandler(UndoRedoStateChangedHandler handler)
        {
            m_urChangedEvent -= handler;
        }
        #endregion

        #region Change Frame Mode

        /// <summary>
        /// Broadcasts FILE_STATE_UPDATED for the project (ProjectInfo, ID -1) with a "FrameMode"
        /// parameter and reason None, so listeners can switch views. It always returns success.
        /// </summary>
        public AuthAppResult ChangeFrameModeView(AuthAppUIType uiType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            BCEventParams bcEventParams = new BCEventParams(BCEventReason.None, "FrameMode");

            SendBCEvent(BC_CODE.FILE_STATE_UPDATED, ObjectType.ProjectInfo, -1, uiType, bcEventParams);

            return result;
        }
        #endregion

        /// <summary>
        /// Groups an event's kind, the object type, its ID and an object payload into one value.
        /// </summary>
        private struct EventParam
        {
            public EventType eventType;
            public ObjectType objectType;
            public long id;
            public object obj;
        }
    }
}
