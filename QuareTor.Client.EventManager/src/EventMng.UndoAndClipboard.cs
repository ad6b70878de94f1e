/*
 * Imports designer files, runs copy, cut and paste, and drives undo/redo and event sequences for
 * the event manager. Each editing path checks that the project database may be updated,
 * initialises rollback info, and lets an engine change the data. On failure it rolls back and
 * discards; on success it commits to a new revision, records undo events carrying the revisions
 * from before and after the commit, and broadcasts object events to the UI. Engine results arrive
 * as lists of ObjectInfo or PasteObjInfo that are tagged with BCEventParams before they reach
 * m_operateMng.AddEvent and SendBCEvent. Event sequences are opened by BeginEventSequence and
 * closed by EndEventSequence or CancelEventSequence. Scenario-unit sequences also commit when they
 * end.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Client.ProjectManager;
using QuareTor.Engine.Data;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Stream;
using QuareTor.Engine.Menu;
using QuareTor.Engine.SubTitle;
using QuareTor.Library;
using QuareTor.Objects.Asset;
using QuareTor.Library.BD;
using QuareTor.UI.Log;

namespace QuareTor.Client.EventManager
{
    public partial class EventMng
    {
        /// <summary>
        /// Imports the file under parentFolder through the data engine. For an update import it
        /// then recalculates object times of the modified items through the stream engine. If both
        /// steps succeed, SendImportBCProc commits, records undo and broadcasts; if either fails,
        /// the partial changes are rolled back. The result of the last step that ran is returned.
        /// </summary>
        public AuthAppResult ImportScenaristDesignerFile(IAssetObject parentFolder, String fileName, AuthAppUIType uiType)
        {
            // in clean room, error normal return.
            if (!m_prgMng.EnableUpdateDB)
            {
                return this.ProjectDBStateErrorProc();
            }

            // Rollback info must be set up before the engine touches any data, so that
            // RollBackSequence below can reverse a partial import.
            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);
            ArrayList objectInfoList = new ArrayList();
            ArrayList removedItemList = new ArrayList();
            ArrayList modifiedItemList = new ArrayList();
            bool isUpdateImport = false;
            // The engine fills the three lists it is given with added, removed and modified
            // ObjectInfo items, and sets isUpdateImport; all three lists feed SendImportBCProc.
            AuthAppResult result = dataEditorEngine.ImportScenaristDesignerFile(parentFolder.ID, fileName, objectInfoList, removedItemList, modifiedItemList, out isUpdateImport);
            if (result.IsResultSuccess)
            {
                if (isUpdateImport)
                {
                    StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
                    // The result is overwritten here, so a timing failure after a successful
                    // import still takes the rollback path below.
                    result = streamEditorEngine.UpdateObjTimeWithImportingExternalFile(modifiedItemList);

                }
            }
            if (result.IsResultSuccess)
            {
                this.SendImportBCProc(objectInfoList, removedItemList, modifiedItemList, isUpdateImport, uiType);
            }
            else
            {
                // Nothing has been committed on this path, so no revision is created and no undo
                // event is recorded; rollback then discard leaves the database as it was before
                // the call.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// Works like ImportScenaristDesignerFile, but the time update of modified items always
        /// runs and SendImportBCProc is always told this is an update import. Warning messages
        /// returned by the engine are logged only when the whole operation succeeds.
        /// </summary>
        public AuthAppResult DesignerUpdateIG_PG(IAssetObject parentAsset, String fileName, AuthAppUIType uiType)
        {
            // in clean room, error normal return.
            if (!m_prgMng.EnableUpdateDB)
            {
                return this.ProjectDBStateErrorProc();
            }

            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);
            ArrayList objectInfoList = new ArrayList();
            ArrayList removedItemList = new ArrayList();
            ArrayList modifiedItemList = new ArrayList();
            // Stays null unless the engine supplies messages, which is why it is checked before
            // logging.
            ArrayList logdata = null;
            AuthAppResult result = dataEditorEngine.DesignerUpdateIG_PG(parentAsset.ID, fileName, objectInfoList, removedItemList, modifiedItemList, out logdata);
            if (result.IsResultSuccess)
            {
                StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
                result = streamEditorEngine.UpdateObjTimeWithImportingExternalFile(modifiedItemList);

            }
            if (result.IsResultSuccess)
            {
                if (logdata != null)
                {
                    // Each collected message goes to the result log window as a warning, before
                    // the broadcasts are sent.
                    foreach (string logmessage in logdata)
                    {
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, logmessage);
                    }
                }
                this.SendImportBCProc(objectInfoList, removedItemList, modifiedItemList, true, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return result;
        }

        /// <summary>
        /// SendImportBCProc
        /// </summary>
        private void SendImportBCProc(ArrayList objectInfoList, ArrayList removedItemList, ArrayList modifiedItemList, bool isUpdateImport, AuthAppUIType uiType)
        {
            // For update imports, modified items are first collapsed onto their roots. A data
            // object is its own root; any other item is mapped to its owning PG or IG. The
            // hashtable is keyed by ObjectID, so three changed parts of one PG yield a single
            // Changed event for that PG. Items for which no root is found are dropped.
            if (isUpdateImport)
            {
                Hashtable hs = new Hashtable();
                ObjectInfo rootInfo;
                foreach (ObjectInfo item in modifiedItemList)
                {
                    rootInfo = null;
                    if (ObjectType.DataObject == item.ObjectType)
                    {
                        rootInfo = new ObjectInfo(item.ObjectType, item.ObjectID);
                    }
                    else
                    {
                        // The bool result is not used; a failed lookup leaves rootInfo null, and
                        // the null check below filters it out.
                        GetGraphicRootAsset(item.ObjectID, item.ObjectType, out rootInfo);
                    }
                    if ((rootInfo != null) && (!hs.ContainsKey(rootInfo.ObjectID)))
                    {
                        hs.Add(rootInfo.ObjectID, rootInfo);
                    }
                }

                ArrayList bcEventParamsList = new ArrayList();
                // The caller's modifiedItemList is emptied and refilled with the root ObjectInfos,
                // so after this call it no longer holds the engine's original entries.
                modifiedItemList.Clear();

                BCEventParams changeParam;
                foreach (ObjectInfo aObj in hs.Values)
                {
                    // Each root gets its own BCEventParams, stored both on the item and in
                    // bcEventParamsList at the same index, so the two lists stay parallel for
                    // AddEvent.
                    changeParam = new BCEventParams(BCEventReason.Changed, "ScenaristDesignerImport");
                    aObj.Param = changeParam;
                    bcEventParamsList.Add(changeParam);

                    modifiedItemList.Add(aObj);

                    // Virtual has to PG, IG
                    if (aObj.ObjectType == ObjectType.PG || aObj.ObjectType == ObjectType.IG)
                    {
                        m_prgMng.SetUpdateFlag(aObj.ObjectID, aObj.ObjectType, true);
                        m_prgMng.SetVirtualFlagByAssetID(aObj.ObjectID, true);

                    }
                }

                hs.Clear();

                // [C852][AMD3]Undo Redoを追加する
                int preRevision = m_prgMng.Revision;
                // The revision is read before CommitChanges, so every undo event below spans that
                // one commit. For example, with Revision 5 and a commit that returns 6, the
                // Update, Remove and Add events are all recorded from 5 to 6.
                int newRevision = m_prgMng.CommitChanges();

                if (modifiedItemList.Count > 0)
                {
                    // The Update event is recorded and broadcast only if at least one root
                    // survived the collapsing step.
                    m_operateMng.AddEvent(EventType.Update, uiType, modifiedItemList, bcEventParamsList, preRevision, newRevision);
                    this.SendBCEvent(BC_CODE.OBJECT_UPDATED, modifiedItemList, uiType);
                }

                ArrayList removeObjInfoList = new ArrayList();
                ArrayList removeObjParamList = new ArrayList();
                // remove
                foreach (ObjectInfo item in removedItemList)
                {
                    // Only folders and data objects among the removed items are recorded and
                    // broadcast; removed items of other types produce no event here.
                    if (item.ObjectType == ObjectType.Folder || item.ObjectType == ObjectType.DataObject)
                    {
                        BCEventParams bcEventParams = new BCEventParams(BCEventReason.Removed, "ScenaristDesignerImport");
                        item.Param = bcEventParams;
                        removeObjParamList.Add(bcEventParams);
                        removeObjInfoList.Add(item);
                    }
                }

                // Events are recorded in the order update, remove, add, and all three use the same
                // revision pair.
                if (removeObjInfoList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Remove, uiType, removeObjInfoList, removeObjParamList, preRevision, newRevision);
                    this.SendBCEvent(BC_CODE.OBJECT_REMOVED, removeObjInfoList, uiType);
                }

                ArrayList objInfoList = new ArrayList();
                ArrayList objParamList = new ArrayList();
                // add
                foreach (ObjectInfo item in objectInfoList)
                {
                    // Added items are filtered by the same Folder and DataObject rule as removed
                    // items.
                    if (item.ObjectType == ObjectType.Folder || item.ObjectType == ObjectType.DataObject)
                    {
                        BCEventParams bcEventParams = new BCEventParams(BCEventReason.Added, "ScenaristDesignerImport");
                        item.Param = bcEventParams;
                        objParamList.Add(bcEventParams);
                        objInfoList.Add(item);
                    }
                }


                if (objInfoList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Add, uiType, objInfoList, objParamList, preRevision, newRevision);
                    this.SendBCEvent(BC_CODE.OBJECT_ADDED, objInfoList, uiType);
                }
            }
            else
            {
                // 更新することがないため、必ずisUpdateImport=trueとなる？
                int preRevision = m_prgMng.Revision;
                // Without an update import, the commit happens first. The engine's lists are then
                // used as they are, with no root collapsing, and each item's Param is set to a
                // fresh BCEventParams before it is recorded.
                int newRevision = m_prgMng.CommitChanges();

                // modified object list
                ArrayList bcEventParamsList = new ArrayList();
                foreach (ObjectInfo item in modifiedItemList)
                {
                    BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "ScenaristDesignerImport");
                    item.Param = bcEventParams;
                    bcEventParamsList.Add(bcEventParams);
                }

                if (modifiedItemList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Update, uiType, modifiedItemList, bcEventParamsList, preRevision, newRevision);
                    this.SendBCEvent(BC_CODE.OBJECT_UPDATED, modifiedItemList, uiType);
                }

                // removed object list
                ArrayList removedObjParamList = new ArrayList();
                foreach (ObjectInfo item in removedItemList)
                {
                    // In this branch only folders and data objects receive Removed parameters, but
                    // the whole removedItemList is passed to AddEvent and SendBCEvent.
                    if (item.ObjectType == ObjectType.Folder || item.ObjectType == ObjectType.DataObject)
                    {
                        BCEventParams bcEventParams = new BCEventParams(BCEventReason.Removed, "ScenaristDesignerImport");
                        item.Param = bcEventParams;
                        removedObjParamList.Add(bcEventParams);
                    }
                }

                if (removedItemList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Remove, uiType, removedItemList, removedObjParamList, preRevision, newRevision);
                    this.SendBCEvent(BC_CODE.OBJECT_REMOVED, removedItemList, uiType);
                }

                // added object list
                ArrayList addedObjParamList = new ArrayList();
                // Every added item receives an Added parameter, whatever its type.
                foreach (ObjectInfo item in objectInfoList)
                {
                    BCEventParams bcEventParams = new BCEventParams(BCEventReason.Added, "ScenaristDesignerImport");
                    item.Param = bcEventParams;
                    addedObjParamList.Add(bcEventParams);
                }

                if (objectInfoList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Add, uiType, objectInfoList, addedObjParamList, preRevision, newRevision);
                    this.SendBCEvent(BC_CODE.OBJECT_ADDED, objectInfoList, uiType);
                }
            }
        }

        /// <summary>
        /// Gets the root graphic asset (PG/IG) of the object.
        /// </summary>
        private bool GetGraphicRootAsset(long currentId, ObjectType currentType, out ObjectInfo rootAssetInfo)
        {
            // The out value stays null and the method returns false unless one of the cases below
            // finds a PG or IG root, so callers may test either the return value or the out value.
            rootAssetInfo = null;
            long id = -1;
            bool isDone = false;
            switch (currentType)
            {
                // A PG or IG is already a root, so it maps to itself without any lookup.
                case ObjectType.PG:
                case ObjectType.IG:
                    rootAssetInfo = new ObjectInfo(currentType, currentId);
                    isDone = true;
                    break;

                // PG配下要素変更の場合
                case ObjectType.IgPart:
                case ObjectType.PgPart:
                case ObjectType.BtnDlg:
                case ObjectType.BtnDispCond:
                case ObjectType.PlayCond:
                case ObjectType.GroupControl:
                case ObjectType.MinEffectDuration:
                case ObjectType.DefaultButton:
                case ObjectType.PgPartArrange:
                    // PG sub-elements ask the project manager for the nearest PG up the hierarchy;
                    // if none is found, the method returns false.
                    if (m_prgMng.GetParentObjectIDReflexive(currentId, ObjectType.PG, out id))
                    {
                        rootAssetInfo = new ObjectInfo(ObjectType.PG, id);
                        isDone = true;
                    }
                    break;


                
                // IG配下要素変更の場合
                case ObjectType.IGEffect:
                case ObjectType.Connection:
                case ObjectType.Stream:
                    // IG sub-elements are resolved the same way, but against IG.
                    if (m_prgMng.GetParentObjectIDReflexive(currentId, ObjectType.IG, out id))
                    {
                        rootAssetInfo = new ObjectInfo(ObjectType.IG, id);
                        isDone = true;
                    } 
                    break;

                // データオブジェクト変更の場合
                // 総再生時間を設定する
                case ObjectType.IgPartVariant:
                case ObjectType.MenuChangeMove:
                case ObjectType.StreamRef:
                    long parentFolderId = currentId;
                    ObjectType parentFolderType = ObjectType.Unknown;
                    // Walks up the parent chain one step at a time until a PG or IG is met. For
                    // example, a StreamRef 40 whose parent 30 is a Folder, whose parent 20 is an
                    // IG, yields (IG, 20) and true. The walk stops with false when no parent is
                    // returned or a parent's type is Unknown.
                    while (true)
                    {
                        if (!m_prgMng.GetParentID(parentFolderId, out id))
                        {
                            // フォルダ取れなくなったら終了
                            break;
                        }
                        parentFolderType = m_prgMng.GetObjectType(id);
                        if ((ObjectType.PG == parentFolderType) || (ObjectType.IG == parentFolderType))
                        {
                            rootAssetInfo = new ObjectInfo(parentFolderType, id);
                            isDone = true;
                            break;
                        }
                        if (ObjectType.Unknown == parentFolderType)
                        {
                            // 種別が取れない時終了（異常終了）
                            break;
                        }
                        // Moves the walk up one level before the next parent lookup.
                        parentFolderId = id;
                    }
                    break;
                default:
                    break;
            }
            return isDone;
        }

        /// <summary>
        /// Begin Event Sequence
        /// </summary>		
        public void BeginEventSequence()
        {
            #region [C++]
            // The project state is marked first, and then the operation manager opens the sequence
            // that IsDuringEventSequence reports.
            m_prgMng.SetProjectStateBeginEvent();
            m_operateMng.BeginEventSequence();
            #endregion
        }

        /// <summary>
        /// End Event Sequence
        /// </summary>		
        public void EndEventSequence()
        {
            // The sequence is closed before the undo/redo state is refreshed. Pending removal
            // broadcasts for m_uiType are sent last.
            m_operateMng.EndEventSequence();

            UpdateUndoRedoState();

            SendRemoveBCEventList(m_uiType);
        }

        ///// <summary>
        ///// Begin Scenario Unit Event Sequence for UndoRedo stack.
        ///// </summary>
        public void BeginScenarioUnitEventSequence()
        {
            // The flag is raised before the sequence begins, so it is already set for every event
            // recorded inside the sequence.
            this.m_isDuringScenarioUnitEvent = true;
            this.BeginEventSequence();
        }

        ///// <summary>
        ///// End Scenario Unit Event Sequence
        ///// </summary>
        public void EndScenarioUnitEventSequence()
        {
            // The commit happens while the sequence is still open, and its revision is written
            // onto the last recorded undo event before the sequence is closed and the flag is
            // cleared.
            int revision = m_prgMng.CommitChanges();
            m_operateMng.UpdateLastRevision(revision);
            this.m_isDuringScenarioUnitEvent = false;

            this.EndEventSequence();
        }

        public void SuspendScenarioUnitDBUpdate()
        {
            // Clears m_isNeedDBAccept, so a later resume commits only if that flag is set again
            // while updates are suspended.
            this.m_isSuspendDBAccept = true;
            this.m_isNeedDBAccept = false;
        }

        public void ResumeScenarioUnitDBUpdate()
        {
            if (this.m_isNeedDBAccept)
            {
                // With a non-zero revision, the pending changes are committed and the last undo
                // event is moved to the new revision. With revision 0 they are only accepted, and
                // no undo event is touched.
                if (m_prgMng.Revision != 0)
                {
                    int revision = m_prgMng.CommitChanges();
                    m_operateMng.UpdateLastRevision(revision);
                }
                else
                {
                    m_prgMng.AcceptChanges();
                }

                this.m_isNeedDBAccept = false;
            }
            // The suspend flag is cleared on every path, whether or not anything was pending.
            this.m_isSuspendDBAccept = false;
        }

        /// <summary>
        /// Cancel Event Sequence
        /// </summary>		
        public void CancelEventSequence()
        {
            #region [C++]
            // Rolls back the project state and cancels the open sequence without committing. It
            // also leaves scenario-unit mode and, like EndEventSequence, sends any pending removal
            // broadcasts.
            m_prgMng.RollBackProjectStateCancelEvent();
            m_operateMng.CancelEventSequence();
            m_isDuringScenarioUnitEvent = false;

            SendRemoveBCEventList(m_uiType);
            #endregion
        }

        /// <summary>
        /// IsDuringEventSequence
        /// </summary>		
        public bool IsDuringEventSequence()
        {
            return m_operateMng.IsDuringEventSequence();
        }

        /// <summary>
        /// Undo
        /// </summary>
        /// <returns>AuthAppResult</returns>		
        public AuthAppResult Undo()
        {
            #region [C++]
            if (!m_prgMng.EnableUpdateDB)
            {
                return this.ProjectDBStateErrorProc();
            }

            // The operation manager performs the undo itself. The project state is refreshed only
            // on success, and only while ClearEvent has not set m_isClearEventAfterProjectUpdate.
            AuthAppResult result = m_operateMng.Undo();
            if (result.IsResultSuccess && !m_isClearEventAfterProjectUpdate)
            {
                m_prgMng.UpdateProjectState();
            }

            // m_CanUndoRedo is true only when the broadcast queue is empty, so IsUndoRedoValid
            // reports false while broadcasts are still pending.
            if (m_bcThread.IsEmptyQueue())
            {
                m_CanUndoRedo = true;
            }
            else
            {
                m_CanUndoRedo = false;
            }

            this.UpdateUndoRedoState();
            return result;
            #endregion
        }

        /// <summary>
        /// Redo
        /// </summary>
        /// <returns>AuthAppResult</returns>		
        public AuthAppResult Redo()
        {
            // in clean room, error normal return.
            if (!m_prgMng.EnableUpdateDB)
            {
                return this.ProjectDBStateErrorProc();
            }

            // Mirrors Undo step for step, including the queue check that gates the next undo or
            // redo.
            AuthAppResult result = m_operateMng.Redo();
            if (result.IsResultSuccess && !m_isClearEventAfterProjectUpdate)
            {
                m_prgMng.UpdateProjectState();
            }

            if (m_bcThread.IsEmptyQueue())
            {
                m_CanUndoRedo = true;
            }
            else
            {
                m_CanUndoRedo = false;
            }

            this.UpdateUndoRedoState();
            return result;
        }

        /// <summary>
        /// Undo/Redoを行うかどうかをチェックする
        /// </summary>
        /// <returns>true:可能、false:不可能</returns>
        public bool IsUndoRedoValid(CommandType cmdType)
        {
            // Valid only when the broadcast queue was empty after the last undo or redo and the
            // operation manager accepts the command type.
            if ((m_CanUndoRedo) && (m_operateMng.IsCommandValid(cmdType)))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Clear Events of Undo and Redo Sequence				
        /// </summary>
        public void ClearEvent()
        {
            #region [C++]
            // Deltas are cleared before the undo history. The flag set afterwards stops Undo and
            // Redo from calling UpdateProjectState.
            m_prgMng.ClearDeltas();
            m_operateMng.ClearEvent();
            m_isClearEventAfterProjectUpdate = true;
            this.UpdateUndoRedoState();
            #endregion


        }

        /// <summary>
        /// オブジェクトコピー処理
        /// </summary>
        /// <param name="copyList">コピーするオブジェクト情報リスト</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult ObjectCopy(ArrayList copyList, AuthAppUIType uiType)
        {
            // The result is always Success. Copying does not check database state, create a
            // rollback point or record an undo event; it only hands the list to CopyCut and
            // broadcasts OBJECT_COPY.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            CopyCut copyCutObj = new CopyCut(m_prgMng);

            copyCutObj.CopyCutObject(copyList, false, uiType);
            this.SendBCEvent(BC_CODE.OBJECT_COPY, copyList, uiType);

            return result;
        }

        /// <summary>
        /// オブジェクトカット処理
        /// </summary>
        /// <param name="cutList">カットするオブジェクト情報リスト</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult ObjectCut(ArrayList cutList, AuthAppUIType uiType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            CopyCut copyCutObj = new CopyCut(m_prgMng);

            // Same path as ObjectCopy, with the cut flag set to true and OBJECT_CUT broadcast.
            copyCutObj.CopyCutObject(cutList, true, uiType);
            this.SendBCEvent(BC_CODE.OBJECT_CUT, cutList, uiType);

            return result;
        }

        /// <summary>
        /// オブジェクトペーストメイン処理
        /// </summary>
        /// <param name="parentInfo">コピー先の親フォルダー情報</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult ObjectPaste(IAssetObject parentInfo, AuthAppUIType uiType)
        {
            // in clean room, error normal return.
            if (!m_prgMng.EnableUpdateDB)
            {
                return this.ProjectDBStateErrorProc();
            }

            // Reads the clipboard into PasteInfo for the target, pastes through the helper chosen
            // by uiType, and rolls back on failure. On success it commits, records undo events,
            // broadcasts events grouped by code and type, and refreshes the asset above a pasted
            // stream or connection.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            Paste pasteObj = new Paste(m_prgMng, true);   // true = optimize OFF
            PasteInfo pastInfo = new PasteInfo();

            // get past object info list
            result = pasteObj.GetPasteObjectInfo(pastInfo, uiType, parentInfo);
            // Returns before rollback info is set up, because nothing has been changed yet.
            if ( !result.IsResultSuccess )
                return result;

            // paste bc info list
            ArrayList resultBcInfoList = new ArrayList();
            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            // object paste
            if ((AuthAppUIType.UI_TYPE_SCENARIO == uiType) || (AuthAppUIType.UI_TYPE_TREE_SCENARIO == uiType))
            {   // paste into scenario window.
                result = DataObjectPaste(pastInfo, parentInfo, ref resultBcInfoList, uiType);
                // [C457] Add Dataobject Remove for Unreferenced Objects.
                m_prgMng.RemoveUnreferencedODS();
            }
            else if ((AuthAppUIType.UI_TYPE_STREAM == uiType) || (AuthAppUIType.UI_TYPE_STREAM == uiType))
            {   // paste into stream window.
                result = StreamObjectPaste(pastInfo, parentInfo, ref resultBcInfoList, uiType);
            }
            else if ((AuthAppUIType.UI_TYPE_IG == uiType) || (AuthAppUIType.UI_TYPE_IG_BTN_DLG == uiType))
            {   // paste into menu window.
                result = ScenarioObjectPaste(pastInfo, parentInfo, ref resultBcInfoList);
            }
            if ( !result.IsResultSuccess )
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                return result;
            }

            // update project info
            m_prgMng.UpdateProjectInfoOrganizationID();

            // set undo/redo info
            int preRevision = m_prgMng.Revision;
            // The revision pair is read around a single commit and shared by every undo event
            // recorded below.
            int newRevision = m_prgMng.CommitChanges();

            ArrayList addAssetList = new ArrayList();

            BC_CODE bcCode = BC_CODE.BC_UNKNOWN;
            ObjectType objectType = ObjectType.Unknown;
            ArrayList objectInfoList = new ArrayList();
            PGAsset addAssetParentPG = null; // IGの「つなぎ」「ストリーム」を組み合わせて貼り付けて影響変更を行うとR_COMP_INF正しく更新されない
            bool blMenuPasteApply = false; // IGの「つなぎ」「ストリーム」を組み合わせて貼り付けて影響変更を行うとR_COMP_INF正しく更新されない

            // Non-add entries are recorded as undo events immediately, while OBJECT_ADDED entries
            // are deferred to addAssetList. Every entry also joins a run of equal BC code and
            // object type for SetEvent. For example, Added DataObject, Added DataObject, Updated
            // IG sends one SetEvent for the two data objects and, at the end, one for the IG.
            foreach (PasteObjInfo pasteObj2 in resultBcInfoList)
            {
                if (BC_CODE.OBJECT_ADDED == pasteObj2.BcCode)
                {// to add the UI's asset add command last, so that the asset's all infos can be added.
                    // A copy is stored because SetEvent may set the Param of added originals to -1
                    // before the deferred AddEvent calls run; the copy keeps the original Param
                    // for the undo record.
                    ObjectInfo objInfo = new ObjectInfo(((ObjectInfo)pasteObj2.AssetObject).ObjectType, ((ObjectInfo)pasteObj2.AssetObject).ObjectID);
                    objInfo.Param = ((ObjectInfo)pasteObj2.AssetObject).Param;
                    addAssetList.Add(objInfo);

                    if (ObjectType.Stream == ((ObjectInfo)pasteObj2.AssetObject).ObjectType) // IGの「つなぎ」「ストリーム」を組み合わせて貼り付けて影響変更を行うとR_COMP_INF正しく更新されない
                    { // to update the IG parent
                        // Only the first stream or connection found sets addAssetParentPG; later
                        // ones do not change it.
                        if (null == addAssetParentPG)
                        {
                            addAssetParentPG = (PGAsset)m_prgMng.GetUpstreamAssetObject(((ObjectInfo)pasteObj2.AssetObject).ObjectID, ((ObjectInfo)pasteObj2.AssetObject).ObjectType, ObjectType.IG);
                        }
                    }
                }
                else
                {
                    m_operateMng.AddEvent(m_operateMng.BcCodeToEventType(pasteObj2.BcCode),
                            uiType,
                            ((ObjectInfo)pasteObj2.AssetObject).ObjectType,
                            ((ObjectInfo)pasteObj2.AssetObject).ObjectID,
                            ((ObjectInfo)pasteObj2.AssetObject).Param,
                            preRevision,
                            newRevision);

                    // IGの「つなぎ」「ストリーム」を組み合わせて貼り付けて影響変更を行うとR_COMP_INF正しく更新されない
                    if (ObjectType.Connection == ((ObjectInfo)pasteObj2.AssetObject).ObjectType ||
                        ObjectType.Stream == ((ObjectInfo)pasteObj2.AssetObject).ObjectType)
                    {
                        if (null == addAssetParentPG)
                        {
                            addAssetParentPG = (PGAsset)m_prgMng.GetUpstreamAssetObject(((ObjectInfo)pasteObj2.AssetObject).ObjectID, ((ObjectInfo)pasteObj2.AssetObject).ObjectType, ObjectType.IG);
                            // blMenuPasteApply becomes true only when the asset is found through a
                            // non-add entry; an added stream found first leaves it false.
                            blMenuPasteApply = true;
                        }
                    }
                }

                // A change of BC code or object type closes the current run. An empty run, as at
                // the first item, is never sent.
                if (bcCode != pasteObj2.BcCode || objectType != ((ObjectInfo)pasteObj2.AssetObject).ObjectType)
                {
                    if (objectInfoList.Count != 0)
                    {
                        SetEvent(bcCode, objectType, uiType, objectInfoList);
                        objectInfoList = new ArrayList();
                    }
                    bcCode = pasteObj2.BcCode;
                    objectType = ((ObjectInfo)pasteObj2.AssetObject).ObjectType;
                }
                objectInfoList.Add((ObjectInfo)pasteObj2.AssetObject);

            }
            // Deferred adds are recorded in reverse paste order, after all other events of this
            // paste.
            addAssetList.Reverse();
            foreach (ObjectInfo item in addAssetList)
            {
                m_operateMng.AddEvent(m_operateMng.BcCodeToEventType(BC_CODE.OBJECT_ADDED), 
                        uiType,
                        item.ObjectType,
                        item.ObjectID,
                        item.Param,
                        preRevision, 
                        newRevision);
            }

            // Sends the last open run. With an empty resultBcInfoList this is a BC_UNKNOWN call
            // with an empty list.
            SetEvent(bcCode, objectType, uiType, objectInfoList);

            // IGの「つなぎ」「ストリーム」を組み合わせて貼り付けて影響変更を行うとR_COMP_INF正しく更新されない
            if ( addAssetParentPG != null )
            {
                DataEditorEngine dataEdit = new DataEditorEngine(m_prgMng);

                // PG部品メニュー表示状態追加
                dataEdit.UpdatePGTimeAndFirstCompositionState(addAssetParentPG.ID, addAssetParentPG.ObjectType, blMenuPasteApply);
                // The update broadcast is sent after the time and composition state are
                // recalculated, so the UI sees the new values.
                this.SendBCEvent(BC_CODE.OBJECT_UPDATED, addAssetParentPG.ObjectType, addAssetParentPG.ID, uiType);
            }

            return result;
        }

        /// <summary>
        /// ボタンのオブジェクトペーストメイン処理
        /// </summary>
        /// <param name="parentInfo">コピー先の親フォルダー情報</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult ObjectPasteAtBtn(IAssetObject parentInfo, 
                                              AuthAppUIType uiType, 
                                              int selectedIndex,
                                              Button.ButtonState listSelected)
        {
            // in clean room, error normal return.
            if (!m_prgMng.EnableUpdateDB)
            {
                return this.ProjectDBStateErrorProc();
            }

            // Like ObjectPaste, but data objects are pasted only for a paste that is not
            // IsSameProcess, and a button dialog target is then checked and updated by the menu
            // engine. Undo events are recorded immediately for every entry, with no deferral of
            // adds.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            Paste pasteObj = new Paste(m_prgMng, true);   // true = optimize OFF
            PasteInfo pastInfo = new PasteInfo();

            // get past object info list
            result = pasteObj.GetPasteObjectInfo(pastInfo, uiType, parentInfo);
            if (!result.IsResultSuccess)
            {
                return result;
            }

            // paste bc info list
            ArrayList resultBcInfoList = new ArrayList();
            this.m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            // For a paste that is not IsSameProcess, data objects are first created in a temporary
            // folder object with ID -1, using the scenario UI type.
            if (!pasteObj.IsSameProcess())
            {
                 // object paste in folder info
                Folder folderInfo = new Folder(-1, null);  // temp operation
                result = DataObjectPaste(pastInfo, folderInfo, ref resultBcInfoList, AuthAppUIType.UI_TYPE_SCENARIO);
                // [C457] Add Dataobject Remove for Unreferenced Objects.
                m_prgMng.RemoveUnreferencedODS();
            }

            // insert each object of paste data in scenario ui.
            if (result.IsResultSuccess && AuthAppUIType.UI_TYPE_IG_BTN_DLG == uiType)
            {
                MenuEditorEngine editor = new MenuEditorEngine(m_prgMng);
                // For a button dialog, this runs only when the data-object paste above
                // succeeded, so a failure there reaches the check below.
                result = editor.IsButtonDlgUpdatable(parentInfo,
                                                     pastInfo, 
                                                     selectedIndex, 
                                                     listSelected, 
                                                     ref resultBcInfoList);
            }

            // A failure in the data-object paste or in the button dialog step rolls back both.
            if (!result.IsResultSuccess)
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                return result;
            }

            // set undo/redo info
            int preRevision = m_prgMng.Revision;
            int newRevision = m_prgMng.CommitChanges();

            // to virtual by change control when next composition
            Object parentAsset = parentInfo;
            Object parentObj = this.GetAssetObject(parentAsset);
            bool blchange = false;
            // Runs after the commit. If setting the virtual flag fails, the result only becomes
            // Error: events are still recorded and broadcast, and the caller receives Error.
            if (m_prgMng.IsVirtualFlagUpdate(parentAsset, parentObj))
            {
                DataEditorEngine dataEdit = new DataEditorEngine(m_prgMng);
                if (!dataEdit.SetVirtualFlagGraphicAsset(parentAsset, true, ref blchange))
                {
                    // インタフェースで未定義のエラー発生イベント
                    result.Code = AuthAppResultCode.Error;
                }

            }

            ArrayList objectInfoList = new ArrayList();
            BC_CODE bcCode = BC_CODE.BC_UNKNOWN;
            ObjectType objectType = ObjectType.Unknown;

            // Groups entries into runs of equal BC code and object type, exactly as in
            // ObjectPaste.
            foreach (PasteObjInfo pasteObj2 in resultBcInfoList)
            {
                m_operateMng.AddEvent(m_operateMng.BcCodeToEventType(pasteObj2.BcCode),
                        uiType,
                        ((ObjectInfo)pasteObj2.AssetObject).ObjectType,
                        ((ObjectInfo)pasteObj2.AssetObject).ObjectID,
                        ((ObjectInfo)pasteObj2.AssetObject).Param,
                        preRevision,
                        newRevision);

                if (bcCode != pasteObj2.BcCode || objectType != ((ObjectInfo)pasteObj2.AssetObject).ObjectType)
                {
                    if (objectInfoList.Count != 0)
                    {
                        SetEvent(bcCode, objectType, uiType, objectInfoList);
                        objectInfoList = new ArrayList();
                    }
                    bcCode = pasteObj2.BcCode;
                    objectType = ((ObjectInfo)pasteObj2.AssetObject).ObjectType;
                }
                objectInfoList.Add((ObjectInfo)pasteObj2.AssetObject);
            }
            SetEvent(bcCode, objectType, uiType, objectInfoList);

            return result;
        }
        
        /// <summary>
        /// イベント設定の共通処理
        /// </summary>
        /// <param name="bcCode">BCメッセージコード</param>
        /// <param name="objectType">オブジェクト種別</param>
        /// <param name="uiType">操作画面</param>
        /// <param name="objectInfoList">オブジェクト情報配列</param>
        private void SetEvent(BC_CODE bcCode, ObjectType objectType, AuthAppUIType uiType, ArrayList objectInfoList)
        {
            // Added objects of any type except IconConfig have their Param replaced with -1 before
            // the broadcast. Every other combination is broadcast with Param unchanged.
            if (bcCode == BC_CODE.OBJECT_ADDED && objectType != ObjectType.IconConfig)
            {
                foreach (ObjectInfo objInfo in objectInfoList)
                {
                    objInfo.Param = -1;  // magic number of reload
                }
                SendBCEvent(bcCode, objectInfoList, uiType);
                return;
            }
            else if (bcCode == BC_CODE.OBJECT_UPDATED && objectType == ObjectType.ScenarioConfig)
            {
                SendBCEvent(bcCode, objectInfoList, uiType);
                return;
            }
            else if (bcCode == BC_CODE.OBJECT_UPDATED && objectType == ObjectType.StreamConfig)
            {
                SendBCEvent(bcCode, objectInfoList, uiType);
                return;
            }
            SendBCEvent(bcCode, objectInfoList, uiType);
        
        }

        /// <summary>
        /// scenario窓/stream窓へのデータ貼り付け処理
        /// </summary>
        /// <param name="dataInfo">貼り付けデータリスト情報、削除オブジェクト、貼り付け参照オブジェクト</param>
        /// <param name="parentInfo">貼り付け先PG直下フォルダ情報</param>
        /// <param name="bcInfoList">UIへのBC連絡情報</param>
        /// <returns>貼り付けの結果</returns>
        private AuthAppResult DataObjectPaste(PasteInfo dataInfo, IAssetObject parentInfo, ref ArrayList bcInfoList, AuthAppUIType uiType)
        {
            // Runs three steps in a fixed order: reference assets, removal of destination objects,
            // then data objects. Each step runs only if its list is non-empty, and the first
            // failure returns at once. bcInfoList accumulates entries across all steps, and the
            // slideshow step reads them.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // set param
            if ((AuthAppUIType.UI_TYPE_SCENARIO != uiType) && (AuthAppUIType.UI_TYPE_TREE_SCENARIO != uiType)) // AddDataObject_4000_3000_v03_000
            {
                // This writes to the caller's parentInfo, so the target's ParentFolderID stays -1
                // after the call.
                parentInfo.ParentFolderID = -1; // for paste in other ui. AddDataObject_4000_3000_v03_000
                uiType = AuthAppUIType.UI_TYPE_SCENARIO;
            }

            // get  engine
            DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);

            // paste ref asset( Scenario MEnu )
            if (dataInfo.RefAssetPastelist.Count != 0)
            {   // make ref asset from paste list.
                result = this.PasteRefObj(dataInfo, dataEditorEngine, ref bcInfoList);
            }
            if (!result.IsResultSuccess)
            {
                return result;
            }

            // remove obj in PasteInfo.RemoveObjlist
            if (dataInfo.RemoveObjlist.Count != 0)
            {   // check if paste list include remove list.
                // Removal runs after the reference assets and before the data objects are created,
                // so the new data objects do not meet the objects they replace.
                result = this.RemovePasteDstObject(dataInfo, dataEditorEngine);
            }
            if (!result.IsResultSuccess)
            {
                return result;
            }

            // make data obj from PasteInfo.DataObjList
            if (dataInfo.DataPastelist.Count != 0)
            {   // make data object in target folder.
                // Data objects are created under parentInfo's ID and type, and their broadcast
                // entries are appended to bcInfoList.
                result = this.PasteDataObj(dataInfo, dataEditorEngine, parentInfo.ID, parentInfo.ObjectType, ref bcInfoList);
            }
            if (!result.IsResultSuccess)
            {
                return result;
            }

            // スライドショーモードの設定はlistからではなく、pastInfoから所属IGを取得する（ペーストした要素も取得できる）
            if (parentInfo.ObjectType == ObjectType.MinEffectDuration)
            {
                // When pasting into a MinEffectDuration, the value is recalculated on the target
                // itself.
                object minEffDur = m_prgMng.GetAsset(parentInfo.ID, parentInfo.ObjectType);
                result = dataEditorEngine.SetMinEffectDurationValue(minEffDur);
            }

            // スライドショーモードの設定はlistからではなく、pastInfoから所属IGを取得する（ペーストした要素も取得できる）
            else if (parentInfo.ObjectType == ObjectType.IgPart)
            {
                // When pasting into an IgPart, the first IgPartVariant in bcInfoList is found, and
                // the value is recalculated on the MinEffectDuration that its ParentObjectID
                // points to. An entry that is not an ObjectInfo, or an asset that is not an
                // IAssetObject, returns Error, which makes the callers roll back.
                foreach (PasteObjInfo item in bcInfoList)
                {
                    if (!(item.AssetObject is ObjectInfo))
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }

                    ObjectInfo pastObj = (ObjectInfo)item.AssetObject;

                    // check for DataObject only
                    if (pastObj.ObjectType == ObjectType.IgPartVariant)
                    {
                        object asset = m_prgMng.GetAsset(pastObj.ObjectID, pastObj.ObjectType);
                        if (!(asset is IAssetObject))
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }

                        IAssetObject AssetVar = (IAssetObject)asset;

                        //minEffectDurationParentObj
                        object minEffectDurationParentObj = m_prgMng.GetAsset(AssetVar.ParentObjectID, ObjectType.MinEffectDuration);

                        result = dataEditorEngine.SetMinEffectDurationValue(minEffectDurationParentObj);

                        // Only the first variant found triggers the recalculation; later entries
                        // are not examined.
                        break;
                    }
                }
            }

            return result;
        }
    }
}
