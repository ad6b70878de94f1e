/*
 * Removes, renames, moves and selects project objects. Each public edit method first rejects the
 * call when m_prgMng.EnableUpdateDB is false and then follows one sequence: InitRollbackInfo, the
 * change through m_prgMng or an engine, then on success read Revision, CommitChanges, record the
 * edit in m_operateMng and send a BC_CODE notification, or on failure RollBackSequence and
 * DiscardChanges. RemoveObject first runs MakeRemovableObjectInfoList, which expands selected
 * folders into their contents through CollectRemoveObjects and CollectAssetsInFolder. It then
 * drops assets that BD-J objects reference or that the reference dialog refused, and uses
 * ExcludeRemoveFolders to keep the folders above each kept asset. Folder IDs gathered on the way
 * travel in removeFolderIDList and later order the folder notifications through
 * MakeRemoveFolderObjectInfoList.
 */
using QuareTor.Client.ProjectManager;
using System;
using System.Collections;
using System.Collections.Generic;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor;
using QuareTor.Resource;
using QuareTor.Engine.Data;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Stream;

namespace QuareTor.Client.EventManager
{
    public partial class EventMng
    {
        #region remove
        /// <summary>
        /// 削除対象のオブジェクトの一覧を作る
        /// </summary>
        /// <param name="objectInfoList"></param>
        /// <returns></returns>
        private Hashtable MakeRemovableObjectInfoList(ArrayList objectInfoList, ArrayList removeFolderIDList)
        {
            // 一覧内の削除対象のオブジェクト
            Hashtable removeObjectTable = new Hashtable();
            // 一覧内の削除対象のフォルダを含むかもしれないフォルダ一覧
            Hashtable folderTable = new Hashtable();
            // 削除が確定したオブジェクト
            Hashtable targetObjectTable = new Hashtable();
            // 除外されるオブジェクト（BD-Jに参照されていて削除を拒否したオブジェクトを含む）
            Hashtable excludeObjectTable = new Hashtable();
            // 削除するオブジェクトを参照しているObject群
            Hashtable refBDJObjectForListTable = new Hashtable();

            // 一覧内の削除対象のオブジェクトと削除対象のフォルダを含むかもしれないフォルダを抽出する
            CollectRemoveObjects(objectInfoList, removeObjectTable, folderTable, removeFolderIDList);

            /***************************************
             * 削除参照オブジェクト警告ダイアログを使った選択する
             **************************************/
            DeleteReferencedObjectDlg dialog = GetDeleteReferencedObjectDlg();
            // Splits every collected object into targetObjectTable or excludeObjectTable. Each ID
            // comes once from the Hashtable, in the table's unspecified enumeration order rather
            // than in selection order.
            bool isTarget;
            foreach (IAssetObject assetObject in removeObjectTable.Values)
            {
                isTarget = true;
                // BD-Jオブジェクトから参照されているassetはreferenceObjectDlgを表示しないで削除させない。
                if (assetObject.ObjectType == ObjectType.Audio || assetObject.ObjectType == ObjectType.Video
                    || assetObject.ObjectType == ObjectType.StillImage || assetObject.ObjectType == ObjectType.PlayList
                    || assetObject.ObjectType == ObjectType.BDJAR_CLASS)
                {
                    // For the five types tested above, a BD-J reference alone excludes the asset:
                    // it is logged and never offered to the dialog, so the user cannot choose to
                    // delete it.
                    if (m_prgMng.IsAssetReferencedByBDJO(assetObject.ID))
                    {
                        // ログ出力
                        // '{0}' ID={1} がBD-Jオブジェクトから参照されているため、削除できません。
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "ItIsNotPossibleToRemoveTheObjectReferencedByBDJObject",
                            assetObject.ID, assetObject.Name);
                        // Excluded assets later drive ExcludeRemoveFolders, which keeps the
                        // selected folders above them from being removed.
                        excludeObjectTable.Add(assetObject.ID, assetObject);
                        isTarget = false;
                    }
                }

                // Folders and every type not listed above reach this point directly, so whether
                // they are removed depends only on the dialog's answer.
                if (isTarget)
                {
                    /***************************************
                     * 削除参照オブジェクト警告ダイアログを使って、
                     * 削除するオブジェクトがアサインされたシナリオ・オブジェクトを
                     *  選択された場合、削除オブジェクトに追加する。
                     **************************************/
                    if (dialog.IsDeletionOfRefObject(assetObject.Name, assetObject.ID, assetObject.ObjectType))
                    {
                        // 削除対象に追加する。
                        if (!targetObjectTable.ContainsKey(assetObject.ID))
                        {
                            targetObjectTable.Add(assetObject.ID, assetObject);
                        }
                        // RefObjectList holds the objects that refer to this asset. They are
                        // merged into the returned table, keeping the first value per ID, and the
                        // list is cleared so the next asset's answer does not carry these entries
                        // over.
                        if (dialog.RefObjectList != null)
                        {
                            // オブジェクト削除リストに追加する。
                            foreach (long refId in dialog.RefObjectList.Keys)
                            {
                                if (!refBDJObjectForListTable.ContainsKey(refId))
                                {
                                    refBDJObjectForListTable.Add(refId, dialog.RefObjectList[refId]);
                                }
                            }
                            // 後始末
                            dialog.RefObjectList.Clear();
                        }
                    }
                    else
                    {
                        // 除外リストに入れる
                        excludeObjectTable.Add(assetObject.ID, assetObject);
                    }
                }
            }

            // ObjectInfoListの２重カウント防止用クリア
            objectInfoList.Clear();

            // objectInfoList is reused as the output list, which is why it was emptied above
            // before being rebuilt here. If no asset was accepted it stays empty, and RemoveObject
            // then returns Success without committing.
            if (targetObjectTable.Count != 0)
            {
                // 削除対象のオブジェクトを含んでしまうフォルダを削除対象から外す
                ExcludeRemoveFolders(excludeObjectTable, targetObjectTable, folderTable, removeFolderIDList);

                // 削除対象のオブジェクト一覧作成
                foreach (IAssetObject assetObject in targetObjectTable.Values)
                {
                    // 表示されているフォルダオブジェクトが消えないようにしている。
                    if (assetObject.ObjectType != ObjectType.Folder)
                    {
                        // Folders are skipped here and come from the next loop instead, which
                        // takes them in removeFolderIDList order from folderTable, so only folders
                        // that ExcludeRemoveFolders left in place are output.
                        objectInfoList.Add(assetObject);
                    }
                }
                // 削除対象のフォルダ一覧作成
                foreach (long folderID in removeFolderIDList)
                {
                    // Example: selecting folder A, which holds folder B, which holds a
                    // BD-J-referenced video, leaves A and B out of folderTable after
                    // ExcludeRemoveFolders, so neither folder is added here.
                    if (folderTable.ContainsKey(folderID))
                    {
                        objectInfoList.Add(folderTable[folderID]);
                    }
                }
            }

            // 後始末
            removeObjectTable.Clear();
            folderTable.Clear();
            excludeObjectTable.Clear();
            targetObjectTable.Clear();

            // The working tables are emptied before returning, and only the reference table leaves
            // the method. It maps each referring object ID collected from the dialog's
            // RefObjectList to its value, and RemoveObject passes it to DispatchRemoveProc.
            return refBDJObjectForListTable;
        }

        /// <summary>
        /// 一覧内の削除対象のオブジェクトと削除対象のフォルダを含むかもしれないフォルダを抽出する
        /// </summary>
        /// <param name="objectInfoList"></param>
        /// <param name="removeObjectTable"></param>
        /// <param name="folderTable"></param>
        private void CollectRemoveObjects(ArrayList objectInfoList, Hashtable removeObjectTable, Hashtable folderTable,ArrayList removeFolderIDList)
        {

            // Every listed object, folders included, goes into removeObjectTable once by ID. Each
            // folder also goes into folderTable and removeFolderIDList the first time it is seen
            // and before its contents, so a selected folder precedes the subfolders found by
            // recursing into it.
            foreach (IAssetObject assetObject in objectInfoList)
            {
                // 削除対象のオブジェクトを抽出する
                if (!removeObjectTable.ContainsKey(assetObject.ID))
                {
                    removeObjectTable.Add(assetObject.ID, assetObject);
                }

                // フォルダに含まれるアセットを抽出する
                if (ObjectType.Folder == assetObject.ObjectType)
                {
                    if (!folderTable.ContainsKey(assetObject.ID))
                    {
                        folderTable.Add(assetObject.ID, assetObject);

                        // 削除対象のフォルダを抽出する
                        removeFolderIDList.Add(assetObject.ID);
                    }

                    // Recursion runs with containsFolder set, so nested folders land in
                    // removeObjectTable too and pass through the dialog like any other object. The
                    // call runs even for a folder already seen, and the ContainsKey checks keep
                    // the tables free of duplicates.
                    CollectAssetsInFolder(assetObject.ID, removeObjectTable, folderTable, removeFolderIDList, true, true);
                }
            }
        }

        /// <summary>
        /// 削除対象のオブジェクトを含んでしまうフォルダを削除対象から外す
        /// </summary>
        /// <param name="nonRemoveTable">除外対象（削除しないオブジェクト）</param>
        /// <param name="removeObjectTable">削除対象のオブジェクト</param>
        /// <param name="folderTable">削除対象のオブジェクトを含むかもしれないフォルダ</param>
        private void ExcludeRemoveFolders(Hashtable nonRemoveTable, Hashtable removeObjectTable, Hashtable folderTable,ArrayList removeFolderIDList)
        {

            // Walks up from the parent of each kept asset. Every ancestor that is in folderTable
            // is removed from the remove table, from folderTable and from removeFolderIDList. The
            // walk stops at the first ancestor not in folderTable, so folders outside the
            // selection are untouched. The removeObjectTable parameter receives the caller's
            // targetObjectTable.
            long parentFolderID;
            IAssetObject folderObject;
            foreach (IAssetObject assetObject in nonRemoveTable.Values)
            {
                // 表示上のフォルダも削除対象から外す
                switch (assetObject.ObjectType)
                {
                    // Only these asset types start the walk; folders and every other kept type
                    // fall to the default and are skipped.
                    case ObjectType.Audio:
                    case ObjectType.Video:
                    case ObjectType.StillImage:
                    case ObjectType.HDMV:
                    case ObjectType.TextST:
                    case ObjectType.IG:
                    case ObjectType.Jar:
                    case ObjectType.PlayList:
                    case ObjectType.ClipInfo:
                        break;
                    default:
                        continue;
                }

                // 非削除対象のフォルダが含まれている場合は、フォルダを選択した時点でchildListが取得されており
                // フォルダ内にある参照していない素材が削除されて、扱いと他の素材をバラバラにしてしまうための対処
                if (folderTable.ContainsKey(assetObject.ParentFolderID))
                {
                    // Example: kept video V sits in folder B inside selected folder A, and A's
                    // parent R is not selected. B is removed from all three collections, then A
                    // is, then R is removed from removeObjectTable (a no-op when absent), and the
                    // loop breaks because R is not in folderTable.
                    parentFolderID = assetObject.ParentFolderID;
                    while (true)
                    {
                        // 親をたどっていくことで削除しないフォルダ内のアセットに親でうフォルダが残ることを防いでいる

                        // フォルダリストに指定したIDのオブジェクトIDが存在していたら削除リストの方からそのオブジェクトを削除する。
                        // nonRemoveTableの要素が削除リストから削除されるので本当に削除しないことになる。
                        removeObjectTable.Remove(parentFolderID);

                        // This also ends the walk when a higher ancestor was already removed for
                        // an earlier kept asset, so shared ancestors are handled once.
                        if (!folderTable.ContainsKey(parentFolderID))
                        {
                            break;
                        }

                        // The folder object is read before it leaves folderTable because its
                        // ParentFolderID gives the next step up.
                        folderObject = (IAssetObject)folderTable[parentFolderID];

                        folderTable.Remove(parentFolderID);

                        // 削除対象のフォルダをViewクラスに通知する必要はない。
                        removeFolderIDList.Remove(parentFolderID);

                        parentFolderID = folderObject.ParentFolderID;
                    }
                }
            }
        }

        /// <summary>
        /// フォルダに含まれるアセットを抽出する
        /// フォルダを含むかもしれない場合は、フォルダを含む
        /// </summary>
        /// <param name="folderID"></param>
        /// <param name="childFolders"></param>
        /// <param name="containsFolder"></param>
        private void CollectAssetsInFolder(long folderId, Hashtable objects, Hashtable childFolders, ArrayList removeFolderIDList, bool isRecursive, bool containsFolder)
        {

            // Lists the direct children of folderId through m_prgMng.GetChildObjects. Assets go
            // into objects. Folders go into childFolders and removeFolderIDList the first time
            // they are seen, and into objects as well when containsFolder is true. With
            // isRecursive set the walk is depth-first, and each folder is listed before those
            // beneath it.
            ArrayList folders = m_prgMng.GetChildObjects(EditorType.UNNECESSARY, folderId);

            foreach (IAssetObject asset in folders)
            {
                if (ObjectType.Folder == asset.ObjectType)
                {
                    if (!childFolders.ContainsKey(asset.ID))
                    {
                        childFolders.Add(asset.ID, asset);

                        // フォルダも削除対象に入れるために、フォルダIDもリストに追加する。
                        removeFolderIDList.Add(asset.ID);
                    }

                    if (containsFolder)
                    {
                        // フォルダ自体も削除対象に含める
                        if (!objects.ContainsKey(asset.ID))
                        {
                            objects.Add(asset.ID, asset);
                        }
                    }

                    if (isRecursive)
                    {
                        // Recursion depth follows the folder nesting, and the same flags are
                        // passed down so the whole subtree is treated alike.
                        CollectAssetsInFolder(asset.ID, objects, childFolders, removeFolderIDList, isRecursive, containsFolder);
                    }
                }
                else
                {
                    // Non-folder children are added as removal candidates once by ID, whatever
                    // containsFolder says.
                    if (!objects.ContainsKey(asset.ID))
                    {
                        objects.Add(asset.ID, asset);
                    }
                }
            }
        }

        /// <summary>
        /// 削除対象のフォルダのBC－CODETableを作成する。
        /// </summary>
        /// <param name="removeFolderBcInfo">削除対象のフォルダ</param>
        /// <param name="removeFolderIDList">削除対象のフォルダ</param>
        private void MakeRemoveFolderObjectInfoList(ArrayList removeFolderBcInfo, ArrayList removeFolderIDList)
        {
            // Works on a reversed copy so that removeFolderIDList keeps its own order. Reversing
            // puts the folders found by recursion ahead of the folder they were found in, the
            // opposite of the order in which they were collected.
            ArrayList targetList = (ArrayList)removeFolderIDList.Clone();
            targetList.Reverse();

            // Indexes the ObjectInfo entries by ObjectID; a duplicate ObjectID makes Hashtable.Add
            // throw ArgumentException.
            Hashtable removeFolderTable = new Hashtable();
            foreach (ObjectInfo removeObjectInfo in removeFolderBcInfo)
            {
                removeFolderTable.Add(removeObjectInfo.ObjectID, removeObjectInfo);
            }

            // The caller's list is refilled in place: entries whose ObjectID is not in
            // removeFolderIDList are dropped, and the rest follow the reversed order. Example:
            // removeFolderIDList [A, B, C] with infos for C and A yields [C, A].
            removeFolderBcInfo.Clear();

            foreach (long removeFolderID in targetList)
            {
                if (removeFolderTable.Contains(removeFolderID))
                {
                    removeFolderBcInfo.Add(removeFolderTable[removeFolderID]);
                }
            }
            targetList.Clear();
        }

        /// <summary>
        /// オブジェクトを削除する
        /// </summary>
        /// <param name="objectInfoList"></param>
        /// <param name="parentObjectInfo"></param>
        /// <returns></returns>
        public AuthAppResult RemoveObject(ArrayList objectInfoList, IAssetObject parentObjectInfo, AuthAppUIType uiType)
        {

            // When the project database cannot be updated, this returns whatever
            // ProjectDBStateErrorProc gives, before any rollback state is touched.
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

            // Filled with folder IDs during collection and pruned by ExcludeRemoveFolders, then
            // used after the commit to order the folder notifications.
            ArrayList removeFolderIDList = new ArrayList();

            // BD-Jから参照されているオブジェクト一覧
            Hashtable refByBdjObjectTable = MakeRemovableObjectInfoList(objectInfoList, removeFolderIDList);
            // BD-Jから参照されているオブジェクトを含むオブジェクトを含むフォルダを含んだ削除オブジェクト一覧
            if (objectInfoList != null && objectInfoList.Count == 0)
            {
                // Nothing remained to remove, which counts as success. InitRollbackInfo has not
                // run yet, so there is nothing to undo, and the dialog state is cleared unless an
                // event sequence is running.
                if (!IsDuringEventSequence())
                    ClearDeleteReferencedObjectDlg();
                appResult.Code = AuthAppResultCode.Success;
                return appResult;
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            // 変更対象を保持しておくコレクション
            ArrayList resultRemoveInfo = new ArrayList();
            // DispatchRemoveProc fills these three lists with what it removed. resultFolderInfo is
            // reordered after the commit, and all three feed the history and BC lists.
            ArrayList resultFolderInfo = new ArrayList();
            ArrayList resultFolderHistoryInfo = new ArrayList();
            appResult = DispatchRemoveProc(objectInfoList, refByBdjObjectTable, resultRemoveInfo, resultFolderInfo, resultFolderHistoryInfo,uiType);

            if (appResult.IsResultSuccess)
            {

                // After UpdateProjectInfoOrganizationID, Revision is read ahead of CommitChanges,
                // and the history records that value together with CommitChanges' return value.
                m_prgMng.UpdateProjectInfoOrganizationID();
                // リビジョン取得
                int revision = m_prgMng.Revision;
                // コミット
                int result = m_prgMng.CommitChanges();

                // Runs after the commit and before the history calls, so resultFolderInfo is
                // already filtered and ordered by the reversed removeFolderIDList when it is
                // recorded.
                MakeRemoveFolderObjectInfoList(resultFolderInfo, removeFolderIDList);

                // 編集履歴への追加
                AddRemoveEventList(resultFolderHistoryInfo, resultRemoveInfo, resultFolderInfo, revision, result,uiType);
                AddRemoveBCList(resultFolderHistoryInfo, resultRemoveInfo, resultFolderInfo);

                // 通知を送る指示がなければ送りAPIとしての操作を完了する。
                if (IsDuringEventSequence())
                {
                    // Inside an event sequence SendRemoveBCEventList is not called here; only
                    // uiType is stored in m_uiType.
                    m_uiType = uiType;
                }
                else
                {
                    SendRemoveBCEventList(uiType);
                }
            }
            else
            {
                // On failure the dialog state is cleared unconditionally, unlike in the empty case
                // above, before the rollback and before uncommitted changes are discarded.
                ClearDeleteReferencedObjectDlg();
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                return appResult;
            }
            return appResult;
        }
        #endregion

        #region remove Scenario
        /// <summary>
        /// シナリオ中のオブジェクトを削除する
        /// </summary>
        /// <param name="objectInfoList"></param>
        /// <param name="parentObjectInfo"></param>
        /// <returns></returns>
        public AuthAppResult RemoveScenarioObject(ArrayList objectInfoList, ArrayList folderRemoveIdList, AuthAppUIType uiType)
        {

            // Uses the same guard and rollback sequence as RemoveObject, but
            // ScenarioEditorEngine.RemoveScenarioObjects does the deletion. It returns the removed
            // objects in bcInfoList and the affected scenarios and playlists in the two change
            // lists.
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            // 一時フォルダのinfoリストを戻り値とするためリストのリスト
            ArrayList bcInfoList = new ArrayList();

            // シナリオ関連の削除処理オブジェクト
            ScenarioEditorEngine scenEditor = new ScenarioEditorEngine(m_prgMng);

            // 影響を受けたシナリオ・オブジェクトＩＤリスト
            ArrayList changeScenUpdIdList = new ArrayList();
            // 影響を受けた再生リスト・オブジェクトＩＤリスト
            ArrayList changePlsUpdIdList = new ArrayList();

            // シナリオの削除
            AuthAppResult appResult = scenEditor.RemoveScenarioObjects(objectInfoList, ref bcInfoList,
                                                    ref changeScenUpdIdList, ref changePlsUpdIdList);

            if (appResult.IsResultSuccess)
            {
                m_prgMng.UpdateProjectInfoOrganizationID();

                // リビジョン取得
                int revision = m_prgMng.Revision;

                // コミット
                int result = m_prgMng.CommitChanges();

                // リスト化
                ArrayList paramList = new ArrayList();
                // Each removed ObjectInfo's Param is gathered in list order, so paramList pairs
                // index by index with bcInfoList in the history entry.
                foreach (ObjectInfo ob in bcInfoList)
                {
                    paramList.Add(ob.Param);
                }

                // 編集履歴への追加
                m_operateMng.AddEvent(EventType.Remove, uiType, bcInfoList, paramList, revision, result);

                // Notify
                SendBCEvent(BC_CODE.OBJECT_REMOVED, bcInfoList, uiType);

                ///****************************
                // Update
                ///****************************
                {
                    // Affected scenarios arrive as bare IDs and are wrapped as SCENARIO
                    // ObjectInfo. The update is recorded and sent only when at least one exists,
                    // after the removal notification.
                    ArrayList updateInfoList = new ArrayList();
                    ObjectInfo objInfo;
                    foreach (long updateId in changeScenUpdIdList)
                    {
                        // ObjectInfoに変換
                        objInfo = new ObjectInfo(ObjectType.SCENARIO, updateId);
                        updateInfoList.Add(objInfo);
                    }

                    if (updateInfoList.Count > 0)
                    {
                        // Notify
                        m_operateMng.AddEvent(EventType.Update, uiType, updateInfoList, null, revision, result);
                        SendBCEvent(BC_CODE.OBJECT_UPDATED, updateInfoList, uiType);
                    }
                }
                {
                    // Affected playlists already arrive as ObjectInfo, so only their Param values
                    // are collected; nothing is recorded or sent when the list is empty.
                    ArrayList updateParamList = new ArrayList();
                    foreach (ObjectInfo ob in changePlsUpdIdList)
                    {
                        updateParamList.Add(ob.Param);
                    }
                    if (changePlsUpdIdList.Count > 0)
                    {
                        // Notify
                        m_operateMng.AddEvent(EventType.Update, uiType, changePlsUpdIdList, updateParamList, revision, result);
                        SendBCEvent(BC_CODE.OBJECT_UPDATED, changePlsUpdIdList, uiType);
                    }
                }
            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return appResult;
        }
        #endregion

        #region rename
        /// <summary>
        /// オブジェクトの名前を変更する
        /// </summary>
        /// <param name="objectInfo"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public AuthAppResult RenameObject(IAssetObject objectInfo, string name, AuthAppUIType uiType)
        {

            // The name is validated before InitRollbackInfo, so an invalid name returns without
            // any rollback work.
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

            // IsRenameValid's result replaces the Error default, and the switch below overwrites
            // it again. An unlisted type keeps the Success from IsRenameValid and so still goes
            // through the commit, the history and the rename notification with nothing renamed.
            appResult = IsRenameValid(name);
            if (!appResult.IsResultSuccess)
            {
                return appResult;
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(objectInfo.ObjectType);

            /* 更新フラグの変更はBD-J OBJECTの更新扱いのときにだけ行う */
            long updObjId = objectInfo.ID;
            ObjectType updObjType = objectInfo.ObjectType;
            // GetUpdateFlag gives the object's update flag as it was before the rename. updObjId
            // and updObjType are filled by reference but not read afterwards in this method.
            bool updInitFlag = m_prgMng.GetUpdateFlag(objectInfo.ID, objectInfo.ObjectType, ref updObjId, ref updObjType);

            // Of the rename calls below, only RenameAsset receives updateIdList. Any IDs it adds
            // produce an extra Update history entry and an OBJECT_UPDATED notification.
            ArrayList updateIdList = new ArrayList();

            switch (objectInfo.ObjectType)
            {
                case ObjectType.Folder:
                    // Folder renames report a too-long or duplicate name through the log, and the
                    // failing code still reaches the rollback below.
                    appResult = m_prgMng.RenameFolder(objectInfo.ID, name);
                    if (appResult.Code == AuthAppResultCode.NameErrorTooLong)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "TheObjectNameIsTooLong");

                    }
                    else if (appResult.Code == AuthAppResultCode.NameErrorSameName)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "TheObjectOfTheSameNameExists");

                    }
                    break;

                case ObjectType.Audio:
                case ObjectType.Video:
                case ObjectType.StillImage:
                case ObjectType.HDMV:
                case ObjectType.TextST:
                case ObjectType.PG:
                case ObjectType.IG:
                case ObjectType.Jar:
                case ObjectType.BDJAR_CLASS:
                case ObjectType.BSJAR_CLASS:
                case ObjectType.JAVA_LIBRARY_CLASS:
                case ObjectType.GRAPHIC_XML:
                case ObjectType.Font:
                case ObjectType.Sound:
                case ObjectType.TEXT_FILE:
                case ObjectType.XML_FILE:
                case ObjectType.BINARY_FILE:
                case ObjectType.BSCABINET:
                case ObjectType.BSCABINET_CLASS:
                    appResult = RenameAsset(objectInfo, name, updateIdList);
                    break;

                case ObjectType.PlayList:
                    appResult = RenamePlayList(objectInfo, name);
                    break;

                case ObjectType.PlayItem:
                    appResult = RenamePlayItem(objectInfo, name);
                    break;

                case ObjectType.SubPath:
                    appResult = RenameSubPath(objectInfo, name);
                    break;

                case ObjectType.SubPlayItem:
                    appResult = RenameSubPlayItem(objectInfo, name);
                    break;

                case ObjectType.PlayListMarkData:

                    appResult = RenamePlMark(objectInfo, name);
                    break;

                case ObjectType.Title:
                case ObjectType.MovieObject:
                case ObjectType.BDJObject:
                case ObjectType.BDJApplication:

                    appResult = RenameScenarioObject(objectInfo, name);
                    break;

                case ObjectType.ClipInfo:
                    appResult = RenameClipInfo(objectInfo, name);
                    break;

                default:
                    break;
            }

            if (appResult.IsResultSuccess)
            {

                //----------------------------------------------
                // 更新フラグの初期化
                //----------------------------------------------
                if (!updInitFlag)
                {
                    // When the flag was false before the rename, it is written back as false after
                    // a successful rename and before the commit, so the commit includes that
                    // reset.
                    m_prgMng.SetUpdateFlag(objectInfo.ID, objectInfo.ObjectType, false);
                }


                // リビジョン取得
                int revision = m_prgMng.Revision;

                //----------------------------------------------
                // コミット
                //----------------------------------------------
                int result = m_prgMng.CommitChanges();

                //----------------------------------------------
                // 編集履歴への追加
                //----------------------------------------------
                if (updateIdList.Count > 0)
                {
                    // The Update entry is recorded before the Rename entry, and OBJECT_UPDATED is
                    // sent before OBJECT_RENAMED, all with the same revision and commit result.
                    m_operateMng.AddEvent(EventType.Update, uiType, objectInfo.ObjectType, objectInfo.ID, updateIdList, revision, result);
                }

                m_operateMng.AddEvent(EventType.Rename, uiType, objectInfo.ObjectType, objectInfo.ID, null, revision, result);


                if (updateIdList.Count > 0)
                {
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, updateIdList, uiType);
                }

                //----------------------------------------------
                //  通知
                //----------------------------------------------
                SendBCEvent(BC_CODE.OBJECT_RENAMED, objectInfo.ObjectType, objectInfo.ID, uiType);

            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return appResult;
        }

        /// <summary>
        /// rename valid check
        /// </summary>
        /// <param name="newName"></param>
        /// <returns></returns>
        public AuthAppResult IsRenameValid(string newName)
        {
            // Returns Error with a log warning if the name contains any of the nine listed
            // characters, and Error without a log if the name is empty or whitespace only;
            // otherwise it returns Success. Example: "a:b" fails on ':' and "   " fails the Trim
            // test.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);
            // In this verbatim string the doubled quote is a single character, so the set is
            // backslash, slash, colon, asterisk, question mark, double quote, less-than,
            // greater-than and vertical bar.
            string notAllowedCharL = @"\/:*?""<>|";
            foreach (var ch in notAllowedCharL)
            {
                int res = newName.IndexOf(ch);
                if (res != (-1))
                {
                    // 使用できない文字があった
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "CharacterCannotBeUsed");
                    return appResult;
                }
            }

            // Checked after the character scan, so a name that has a forbidden character and is
            // otherwise blank gets the character warning.
            if (newName.Trim() == "")
            {
                // スペースのみのネーミングはエラー
                return appResult;
            }

            appResult.Code = AuthAppResultCode.Success;
            return appResult;
        }

        #endregion

        #region DragDrop

        /// <summary>
        /// フォルダを移動する
        /// </summary>
        /// <param name="srcFolderId"></param>
        /// <param name="dstParentFolderId"></param>
        /// <returns></returns>
        public AuthAppResult MoveFolder(long srcFolderId, long dstParentFolderId, AuthAppUIType uiType)
        {

            // Rollback and discard happen before the failure is logged. The log key is chosen from
            // the result code, with a generic folder-move warning for any code not named.
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(ObjectType.Folder);

            // m_prgMng.MoveFolder decides the outcome, including the E_CYCLicFORLDER,
            // E_UNDERFOLDER and MoveErrorSameNameObject codes handled below.
            AuthAppResult appResult = m_prgMng.MoveFolder(srcFolderId, dstParentFolderId);
            if (appResult.IsResultSuccess)
            {
                // リビジョン取得
                int revision = m_prgMng.Revision;

                // コミット
                int result = m_prgMng.CommitChanges();

                // 編集履歴への追加
                m_operateMng.AddEvent(EventType.Move, uiType, ObjectType.Folder, srcFolderId, null, revision, result);

                // Notify
                SendBCEvent(BC_CODE.OBJECT_MOVED, ObjectType.Folder, srcFolderId, uiType);
            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            if (!appResult.IsResultSuccess)
            {
                if (appResult.Code == AuthAppResultCode.E_CYCLicFORLDER)
                {
                    //Log Output C-R-03
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "ItCannotMoveToALSelfFolder");
                }
                else if (appResult.Code == AuthAppResultCode.E_UNDERFOLDER)
                {
                    //Log Output C-R-07
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "ItCannotMoveToALowerLayerFolder");
                }
                else if (appResult.Code == AuthAppResultCode.MoveErrorSameNameObject)
                {
                    //Log Output C-R-04
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "TheObjectOfTheSameNameExistsInTheDestination");
                }
                else
                {
                    //Log Output 
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "ItFailedInTheMovementOfTheFolder");
                }
            }

            return appResult;
        }

        /// <summary>
        /// 表示上、フォルダに属しているアセットを移動する
        /// </summary>
        /// <param name="moveObjectInfo"></param>
        /// <param name="dstParentInfo"></param>
        /// <returns></returns>
        public AuthAppResult MoveEndGraphicChildAsset(Hashtable moveObjectInfo, IAssetObject dstParentInfo, AuthAppUIType uiType)
        {
            // Moves every asset in moveObjectInfo to dstParentInfo in one commit. The first failed
            // DataEditorEngine.MoveAsset rolls back all earlier moves of the batch and returns
            // that result.
            AuthAppResult appResult = null;

            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // Rollback info is initialised once, with the type of whichever entry the Hashtable
            // enumerates first; the loop only picks that entry.
            foreach (int key in moveObjectInfo.Keys)
            {
                IAssetObject assetInfo = (IAssetObject)moveObjectInfo[key];
                m_prgMng.InitRollbackInfo(assetInfo.ObjectType);
                break;
            }

            //----------------------------------------------
            // 移動先フォルダのフラグチェック
            //----------------------------------------------
            DataEditorEngine dataEditor = new DataEditorEngine(m_prgMng);
            ArrayList idList = new ArrayList();
            foreach (int key in moveObjectInfo.Keys)
            {
                idList.Add(key);
            }

            ArrayList resultInfo = new ArrayList();

            // Keys are sorted ascending so that the moves run in key order. Example: keys {7, 3}
            // move entry 3 first and then 7, and resultInfo keeps that order for the
            // notifications.
            idList.Sort();
            foreach (int i in idList)
            {
                IAssetObject moveAssetInfo = (IAssetObject)moveObjectInfo[i];

                // -1 is passed as the destination index, and the same -1 appears in the history
                // parameters and notifications below.
                appResult = dataEditor.MoveAsset(moveAssetInfo.ID, moveAssetInfo.ObjectType, dstParentInfo.ID, dstParentInfo.ObjectType, -1);

                if (!appResult.IsResultSuccess)
                {
                    // ロールバック処理を実行する。
                    m_prgMng.RollBackSequence();
                    m_prgMng.DiscardChanges();
                    return appResult;
                }
                resultInfo.Add(new ObjectInfo(moveAssetInfo.ObjectType, moveAssetInfo.ID));
            }

            // リビジョン取得
            int revision = m_prgMng.Revision;

            // コミット
            int result = m_prgMng.CommitChanges();

            if (appResult.IsResultSuccess)
            {
                // History entries follow the Hashtable's enumeration order, each with a parameter
                // list of the key and -1. The notifications follow the sorted order kept in
                // resultInfo.
                ArrayList paramList = new ArrayList();
                foreach (int i in moveObjectInfo.Keys)
                {
                    // A new list is built for each entry so the history events do not share one
                    // list object.
                    paramList = new ArrayList();
                    paramList.Add(i);
                    paramList.Add(-1);
                    IAssetObject moveAssetInfo = (IAssetObject)moveObjectInfo[i];
                    // 編集履歴への追加
                    m_operateMng.AddEvent(EventType.Move, uiType, moveAssetInfo.ObjectType, moveAssetInfo.ID, paramList, revision, result);
                }

                // Notify
                foreach (ObjectInfo info in resultInfo)
                {
                    SendBCEvent(BC_CODE.OBJECT_MOVED, info.ObjectType, info.ObjectID, uiType, -1);
                }
            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return appResult;
        }

        /// <summary>
        /// アセットを移動する
        /// </summary>
        /// <param name="objectInfo"></param>
        /// <param name="dstParentFolderId"></param>
        /// <returns></returns>
        public AuthAppResult MoveAsset(IAssetObject objectInfo, IAssetObject dstParentInfo, int srcIdx, int dstIdx, AuthAppUIType uiType)
        {

            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(objectInfo.ObjectType);
            //----------------------------------------------
            // 移動先フォルダのフラグチェック
            //----------------------------------------------
            bool updFlag = true;
            // updFlag starts true, so the flag is read, and reset after the move, only when the
            // destination is a folder; for other destinations it is left as the move leaves it.
            long updObjId = objectInfo.ID;
            ObjectType updObjType = objectInfo.ObjectType;
            if (dstParentInfo.ObjectType == ObjectType.Folder)
            {
                updFlag = m_prgMng.GetUpdateFlag(objectInfo.ID, objectInfo.ObjectType, ref updObjId, ref updObjType);
            }

            DataEditorEngine dataEditor = new DataEditorEngine(m_prgMng);
            AuthAppResult appResult = dataEditor.MoveAsset(objectInfo.ID, objectInfo.ObjectType, dstParentInfo.ID, dstParentInfo.ObjectType, dstIdx);

            if (appResult.IsResultSuccess)
            {

                // When the flag was false before the move, it is reset to false before the commit
                // so the commit includes the reset.
                if (!updFlag)
                {
                    if (dstParentInfo.ObjectType == ObjectType.Folder)
                    {
                        m_prgMng.SetUpdateFlag(objectInfo.ID, objectInfo.ObjectType, false);
                    }
                }

                // リビジョン取得
                int revision = m_prgMng.Revision;

                // コミット
                int result = m_prgMng.CommitChanges();

                // 編集履歴への追加
                ArrayList param = new ArrayList();
                // Source and destination indexes are recorded as the history parameters, and only
                // dstIdx is sent with the notification.
                param.Add(srcIdx);
                param.Add(dstIdx);
                m_operateMng.AddEvent(EventType.Move, uiType, objectInfo.ObjectType, objectInfo.ID, param, revision, result);

                // Notify
                SendBCEvent(BC_CODE.OBJECT_MOVED, objectInfo.ObjectType, objectInfo.ID, uiType, dstIdx);
            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return appResult;
        }

        /// <summary>
        /// プレイリストを移動する
        /// </summary>
        /// <param name="objectInfo"></param>
        /// <param name="dstParentFolderId"></param>
        /// <returns></returns>
        public AuthAppResult MovePlayList(IAssetObject playListInfo, long dstParentFolderId, AuthAppUIType uiType)
        {

            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(ObjectType.PlayList);

            //----------------------------------------------
            // 移動先フォルダのフラグチェック
            //----------------------------------------------
            bool updFlag = false;
            // Unlike in MoveAsset, the update flag is read for every playlist move, and if it was
            // false it is written back false after the move succeeds.
            long updObjId = playListInfo.ID;
            ObjectType updObjType = playListInfo.ObjectType;
            updFlag = m_prgMng.GetUpdateFlag(playListInfo.ID, playListInfo.ObjectType, ref updObjId, ref updObjType);

            // StreamEditorEngine performs the move, with a new engine built over m_prgMng for each
            // call.
            StreamEditorEngine streamEditor = new StreamEditorEngine(m_prgMng);
            AuthAppResult appResult = streamEditor.MovePlayList(playListInfo.ID, dstParentFolderId);
            if (appResult.IsResultSuccess)
            {

                //----------------------------------------------
                // フラグクリア
                //----------------------------------------------
                if (!updFlag)
                {
                    m_prgMng.SetUpdateFlag(playListInfo.ID, playListInfo.ObjectType, false);
                }

                // リビジョン取得
                int revision = m_prgMng.Revision;

                // コミット
                int result = m_prgMng.CommitChanges();

                // 編集履歴への追加
                m_operateMng.AddEvent(EventType.Move, uiType, ObjectType.PlayList, playListInfo.ID, null, revision, result);

                // Notify
                SendBCEvent(BC_CODE.OBJECT_MOVED, ObjectType.PlayList, playListInfo.ID, uiType);

            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return appResult;
        }

        /// <summary>
        /// プレイアイテムを移動する
        /// </summary>
        /// <param name="objectInfo"></param>
        /// <param name="dstPlayAssetList"></param>
        /// <returns></returns>
        public AuthAppResult MovePlayItem(IAssetObject playItemInfo, int dstPlayItemIdx, AuthAppUIType uiType)
        {

            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報を事前に初期化しておく。
            m_prgMng.InitRollbackInfo(ObjectType.PlayItem);

            // The play item is located through playItemInfo.ParentObjectID and moved to
            // dstPlayItemIdx. Neither the history entry nor the notification carries the index.
            StreamEditorEngine streamEditor = new StreamEditorEngine(m_prgMng);
            AuthAppResult appResult = streamEditor.MovePlayItem(playItemInfo.ParentObjectID, playItemInfo.ID, dstPlayItemIdx);

            if (appResult.IsResultSuccess)
            {

                // リビジョン取得
                int revision = m_prgMng.Revision;

                // コミット
                int result = m_prgMng.CommitChanges();

                // 編集履歴への追加
                m_operateMng.AddEvent(EventType.Move, uiType, ObjectType.PlayItem, playItemInfo.ID, null, revision, result);

                // Notify
                SendBCEvent(BC_CODE.OBJECT_MOVED, ObjectType.PlayItem, playItemInfo.ID, uiType);
            }
            else
            {
                // ロールバック処理を実行する。
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return appResult;
        }

        #endregion

        #region transmit
        /// <summary>
        /// オブジェクトを選択した場合の通知処理
        /// </summary>
        /// <param name="objectInfoList"></param>
        /// <returns></returns>
        public AuthAppResult SelectObject(ArrayList objectInfoList, AuthAppUIType uiType)
        {
            // Selection changes nothing in the project: there is no database check, rollback or
            // commit, and the returned result is Success.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            // 通知
            SendBCEvent(BC_CODE.OBJECT_SELECTED, objectInfoList, uiType);
            return appResult;
        }

        /// <summary>
        /// クリップを選択した場合の通知処理
        /// </summary>
        /// <param name="objectInfoList"></param>
        /// <returns></returns>
        public AuthAppResult SelectClip(ArrayList objectInfoList, IAssetObject parentObjInfo, AuthAppUIType uiType)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            // 通知
            ObjectInfo parentInfo = new ObjectInfo(parentObjInfo.ObjectType, parentObjInfo.ID);
            // The parent is passed as a new ObjectInfo built from its type and ID.
            SendBCEvent(BC_CODE.OBJECT_SELECTED, objectInfoList, uiType, parentInfo);
            return appResult;
        }

        /// <summary>
        /// 行を選択した場合の通知処理
        /// </summary>
        /// <param name="objInfo"></param>
        /// <param name="lineIdx"></param>
        /// <returns></returns>
        public AuthAppResult SelectLine(IAssetObject objInfo, int lineIdx, AuthAppUIType uiType)
        {
            // A line is notified as ObjectType.LINE with the owning object's ID and lineIdx as the
            // extra argument, and the returned result is Success.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            // 通知
            SendBCEvent(BC_CODE.OBJECT_SELECTED, ObjectType.LINE, objInfo.ID, uiType, lineIdx);
            return appResult;
        }

        #endregion
    }
}
