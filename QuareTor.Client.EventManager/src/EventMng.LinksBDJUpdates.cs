/*
 * Routes edits of button links, chapter jumps, play list links, BDJObject references, BDJO files,
 * clip info and general objects through a guarded transaction pattern on m_prgMng. Each edit first
 * returns ProjectDBStateErrorProc's result when EnableUpdateDB is false. Otherwise it calls
 * InitRollbackInfo for an object type and hands the change to an editor engine built on the same
 * m_prgMng. On success it reads Revision, calls CommitChanges, records the change with
 * m_operateMng.AddEvent using that revision pair, and broadcasts OBJECT_UPDATED through
 * SendBCEvent. On failure it calls RollBackSequence and then DiscardChanges. Button and
 * chapter-jump edits also mark the parent IG asset virtual, and BDJO replacement and update
 * rebuild relations through AddRefObjectByBDJO.
 */
using System;
using System.Collections;

using QuareTor.UI.Log;
using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Engine;
using QuareTor.Client.ProjectManager;
using QuareTor.Client.EventManager;
using QuareTor.Engine.Data;
using QuareTor.Engine.Stream;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.SubTitle;
using QuareTor.Engine.Menu;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.External.SimulatorDataEngine;
using QuareTor.External.SimulatorProgressBar;
using ID_t = System.Int64;

namespace QuareTor.Client.EventManager
{
    /// <summary>
    /// Event管理クラス。
    /// </summary>
    public partial class EventMng
    {
        // ------------------------
        // Objectコントロールメソッド
        // ------------------------
        // ---Add---
        // ---Remove---
        /// <summary>
        /// ボタンオブジェクトからリンクを削除します。
        /// </summary>
        /// <param name="buttonId">ボタンオブジェクトのID</param>
        /// <param name="dstObject">リンク先オブジェクト</param>
        /// <param name="dstIndex">リンク先のインデックス（ナビゲーションコマンドのIndex）</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveLinkFromButtonObject(ID_t buttonId, IAssetObject dstObject, int dstIndex, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                // If the database cannot be edited, the method returns here, before rollback info
                // is initialized, so nothing is staged and nothing needs undoing; the other edit
                // methods below open with the same guard.
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.IGButton);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The scenario engine makes the change through m_prgMng. Its result alone picks the
            // path that follows: success leads to the virtual-flag step, the commit and the
            // notifications, and failure leads to rollback.
            AuthAppResult sResult =
                sEngine.RemoveLinkFromButtonObject(buttonId, dstObject, dstIndex);

            if (sResult.IsResultSuccess)
            {
                // 上位アセットを仮想化
                bool vFlagChanged = false;
                // upAssetObject stays null unless the button's upstream object turns out to be an
                // IGAsset, and the null check before the second event depends on that.
                IAssetObject upAssetObject = null;
                // The upstream lookup goes from the IGButton level toward the IG level. It returns
                // a plain object, so the result is type-tested before it is used as an asset.
                object obj = m_prgMng.GetUpstreamAssetObject(
                    buttonId, ObjectType.IGButton, ObjectType.IG);
                if (obj is IGAsset)
                {
                    upAssetObject = (IAssetObject)obj;
                    DataEditorEngine dEngine = new DataEditorEngine(m_prgMng);
                    // Marks the upstream IG asset virtual. vFlagChanged is set by reference and
                    // tells whether the flag actually changed, which decides below whether the
                    // asset gets its own update event.
                    if (!dEngine.SetVirtualFlagGraphicAsset(upAssetObject, true, ref vFlagChanged))
                    {
                        sResult.Code = AuthAppResultCode.Error;
                    }
                }

                // Revision更新
                int preRev = m_prgMng.Revision;
                // Revision is read before CommitChanges, which returns the new revision. Both
                // numbers are stored with every event of this operation, so all of them refer to
                // the same single commit.
                int newRev = m_prgMng.CommitChanges();
                // The button is recorded as an update with no extra parameter, and the broadcast
                // right after it carries the same type, ID and uiType.
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.IGButton,
                                        buttonId,
                                        null,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.IGButton, buttonId, uiType);

                // The IG asset is reported only when its virtual flag really changed. If it was
                // already virtual, vFlagChanged stays false and only the button event goes out.
                if (vFlagChanged && upAssetObject != null)
                {
                    m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        upAssetObject.ObjectType,
                                        upAssetObject.ID,
                                        null,
                                        preRev,
                                        newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, upAssetObject.ObjectType, upAssetObject.ID, uiType);
                }
            }
            else
            {
                // This is the failure path. RollBackSequence is called first and DiscardChanges
                // second, the same order used in every failure branch of this file, and the
                // engine's result is returned unchanged.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// ボタンオブジェクトから全てのナビゲーションコマンドを削除します。
        /// </summary>
        /// <param name="buttonId">ボタンオブジェクトのID</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveAllNaviCmdFromButtonObject(ID_t buttonId, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.IGButton);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The flow is the same as RemoveLinkFromButtonObject. Only the engine call differs: it
            // removes every navigation command from the button rather than the one at a given
            // index.
            AuthAppResult sResult =
                sEngine.RemoveAllNaviCmdFromButtonObject(buttonId);

            if (sResult.IsResultSuccess)
            {
                // 上位アセットを仮想化
                bool vFlagChanged = false;
                IAssetObject upAssetObject = null;
                // The upstream IG asset is found from buttonId, as in the single-link removal, so
                // both methods virtualize the same parent.
                object obj = m_prgMng.GetUpstreamAssetObject(
                    buttonId, ObjectType.IGButton, ObjectType.IG);
                if (obj is IGAsset)
                {
                    upAssetObject = (IAssetObject)obj;
                    DataEditorEngine dEngine = new DataEditorEngine(m_prgMng);
                    if (!dEngine.SetVirtualFlagGraphicAsset(upAssetObject, true, ref vFlagChanged))
                    {
                        sResult.Code = AuthAppResultCode.Error;
                    }
                }

                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.IGButton,
                                        buttonId,
                                        null,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.IGButton, buttonId, uiType);

                // A second event for the IG asset is sent only when SetVirtualFlagGraphicAsset
                // reported a real change.
                if (vFlagChanged && upAssetObject != null)
                {
                    m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        upAssetObject.ObjectType,
                                        upAssetObject.ID,
                                        null,
                                        preRev,
                                        newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, upAssetObject.ObjectType, upAssetObject.ID, uiType);
                }
            }
            else
            {
                // RollBackSequence is called first, then DiscardChanges, and the engine's failure
                // result is returned as is.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// ChapterJumpを追加/挿入します
        /// </summary>
        /// <param name="chapterJumpInfoList">ChapterJump情報リスト</param>
        /// <param name="plMarkIdx">PlayListMarkIndex</param>
        /// <param name="playListBDID">HD側のPlayList番号</param>
        /// <param name="titleBDID">Title番号</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult AddChapterJump(ArrayList chapterJumpInfoList,
                                            int plMarkIdx, int playListBDID,
                                            int titleBDID, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.IGButton);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The engine adds or inserts the chapter jumps from the list, using the play list mark
            // index, the play list number and the title number.
            AuthAppResult sResult =
                sEngine.AddChapterJump(chapterJumpInfoList,
                                        plMarkIdx,
                                        playListBDID,
                                        titleBDID);
            if (sResult.IsResultSuccess)
            {
                // チャプタージャンプ情報がメニューボタン情報かチェックする。
                IAssetObject supportObj = null;
                // The whole list is scanned, and the last entry whose ObjectType is IGButton is
                // kept. For example, with entries [PlayList, button A, button B], supportObj ends
                // as button B, and only B's IG asset is virtualized below.
                for (int i = 0; i < chapterJumpInfoList.Count; i++)
                {
                    // Every entry must implement IAssetObject. Any other element throws
                    // InvalidCastException here, after the engine has already staged its changes.
                    IAssetObject assetObj = (IAssetObject)chapterJumpInfoList[i];
                    if (ObjectType.IGButton == assetObj.ObjectType)
                    {
                        supportObj = (IAssetObject)chapterJumpInfoList[i];
                    }
                }

                // メニューボタン情報が無い場合
                if (null == supportObj)
                {
                    // The engine succeeded but no menu button is listed, so the staged changes
                    // are rolled back and discarded and a failure result is returned.
                    m_prgMng.RollBackSequence();
                    m_prgMng.DiscardChanges();
                    // A new Error result is returned in place of the engine's successful one, so
                    // the caller sees failure even though the engine call succeeded.
                    return new AuthAppResult(AuthAppResultCode.Error);
                }

                // 上位アセットを仮想化
                bool vFlagChanged = false;
                IAssetObject upAssetObject = null;
                // The upstream lookup uses supportObj's ID, so the asset that gets virtualized is
                // the one that contains the chosen menu button.
                object obj = m_prgMng.GetUpstreamAssetObject(
                    supportObj.ID, ObjectType.IGButton, ObjectType.IG);
                if (obj is IGAsset)
                {
                    upAssetObject = (IAssetObject)obj;
                    DataEditorEngine dEngine = new DataEditorEngine(m_prgMng);
                    if (!dEngine.SetVirtualFlagGraphicAsset(upAssetObject, true, ref vFlagChanged))
                    {
                        sResult.Code = AuthAppResultCode.Error;
                    }
                }

                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The whole list is recorded as one update event and broadcast with one
                // SendBCEvent call, unlike the single-object calls used for buttons.
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        chapterJumpInfoList,
                                        null,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, chapterJumpInfoList, uiType);

                // The parent IG asset gets its own event only when its virtual flag actually
                // changed during this call.
                if (vFlagChanged && upAssetObject != null)
                {
                    m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        upAssetObject.ObjectType,
                                        upAssetObject.ID,
                                        null,
                                        preRev,
                                        newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, upAssetObject.ObjectType, upAssetObject.ID, uiType);
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 選択している再生リストとそれを参照している他の再生リストの
        /// リンク情報を削除します<br></br>
        /// （再生リスト自体はデータベースから削除されません）
        /// </summary>
        /// <param name="dstPlayListId">選択している再生リストID</param>
        /// <param name="removeLinkList">削除リンク情報リスト</param>
        /// <param name="isStillChapPlayList">外部から参照されているか(チャプタージャンプ)</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveScenarioPlayList(ID_t dstPlayListId,
                                                    ArrayList removeLinkList,
                                                    ArrayList isStillChapPlayList,
                                                    AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.PlayList);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // Rollback info is keyed to PlayList here. On success the event and the broadcast
            // cover removeLinkList, not dstPlayListId or isStillChapPlayList, and no virtual-flag
            // step is taken.
            AuthAppResult sResult =
                sEngine.RemoveScenarioPlayList(dstPlayListId,
                                                removeLinkList,
                                                isStillChapPlayList);
            if (sResult.IsResultSuccess)
            {
                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        removeLinkList,
                                        null,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, removeLinkList, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 指定したBDJObjectへ参照情報を追加します。
        /// </summary>
        /// <param name="bdjoId">BDJObjectのID</param>
        /// <param name="playListId">再生リストのID</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult AddRefPlayListToBDJObject(ID_t bdjoId, ID_t playListId, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The engine adds the play list as a reference of the BDJObject. No upstream lookup or
            // virtual-flag step follows.
            AuthAppResult sResult = sEngine.AddRefPlayListToBDJObject(bdjoId, playListId);

            if (sResult.IsResultSuccess)
            {
                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The parameter carries reason Added, the tag "RefObject" and the play list ID in
                // Param, so listeners can see which reference was added. The same parameter object
                // is passed to both AddEvent and SendBCEvent.
                BCEventParams param = new BCEventParams(BCEventReason.Added, "RefObject");
                param.Param = playListId;
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.BDJObject,
                                        bdjoId,
                                        param,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, bdjoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 指定したBDJObjectから参照情報を削除します。
        /// </summary>
        /// <param name="bdjoId">BDJObjectのID</param>
        /// <param name="playListId">再生リストのID</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveRefPlayListFromBDJObject(ID_t bdjoId, ID_t playListId, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // This mirrors AddRefPlayListToBDJObject, but the engine removes the reference
            // instead.
            AuthAppResult sResult = sEngine.RemoveRefPlayListFromBDJObject(bdjoId, playListId);

            if (sResult.IsResultSuccess)
            {
                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The parameter has reason Removed and holds the play list ID in Param; otherwise
                // it is built exactly like the add case.
                BCEventParams param = new BCEventParams(BCEventReason.Removed, "RefObject");
                param.Param = playListId;
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.BDJObject,
                                        bdjoId,
                                        param,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, bdjoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 指定したBDJObjectへ参照情報を追加します。
        /// </summary>
        /// <param name="bdjoId">BDJObjectのID</param>
        /// <param name="jarId">BD-J Archiveのオブジェクト情報</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult AddRefJarToBDJObject(ID_t bdjoId, ID_t jarId, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The engine adds the archive object as a reference of the BDJObject, following the
            // same flow as the play list reference methods.
            AuthAppResult sResult = sEngine.AddRefJarToBDJObject(bdjoId, jarId);

            if (sResult.IsResultSuccess)
            {
                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // Param holds the archive ID rather than a play list ID. Apart from that, the
                // event is built the same way as the play list variant.
                BCEventParams param = new BCEventParams(BCEventReason.Added, "RefObject");
                param.Param = jarId;
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.BDJObject,
                                        bdjoId,
                                        param,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, bdjoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 指定したBDJObjectから参照情報を削除します。
        /// </summary>
        /// <param name="bdjoId">BDJObjectのID</param>
        /// <param name="jarId">BD-J Archiveのオブジェクト情報</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveRefJarFromBDJObject(ID_t bdjoId, ID_t jarId, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The engine removes the archive reference from the BDJObject.
            AuthAppResult sResult = sEngine.RemoveRefJarFromBDJObject(bdjoId, jarId);

            if (sResult.IsResultSuccess)
            {
                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The parameter has reason Removed and holds the archive ID, matching
                // AddRefJarToBDJObject's layout.
                BCEventParams param = new BCEventParams(BCEventReason.Removed, "RefObject");
                param.Param = jarId;
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.BDJObject,
                                        bdjoId,
                                        param,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, bdjoId, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// BDJOを変更したワークスペースのファイルから読み込みます。
        /// </summary>
        /// <param name="id">BDJOのオブジェクトID</param>
        /// <param name="filePath">指定したファイルパス</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult ReplaceBDJOFile(ID_t id, string filePath, AuthAppUIType uiType)
        {
            // This overload always passes isRename as true.
            return ReplaceBDJOFile(id, filePath, true, uiType);
        }

        /// <summary>
        /// Replaces the BDJO identified by id with the file at filePath, or makes it virtual when
        /// filePath is null or empty. isRename is passed unchanged to the engine's file
        /// replacement.
        /// </summary>
        public AuthAppResult ReplaceBDJOFile(ID_t id, string filePath, bool isRename, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // sResult is assigned on both branches below before it is first read.
            AuthAppResult sResult;
            // Holds ObjectInfo entries for references the engine re-selected while replacing. It
            // is passed by ref to the engine and then to AddRefObjectByBDJO, and the event loop
            // later iterates it as ObjectInfo.
            ArrayList ReselectRefObjectList = new ArrayList();

            // スクリプトエンジン宣言
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);

            // コンバート用のBDJOを作成する際に必要になるデータ群
            ScenarioEditorEngine.CreateReqInfo createReqInfo = new ScenarioEditorEngine.CreateReqInfo();

            // 仮想化
            if (filePath == null || filePath.Equals(String.Empty))
            {
                // A null or empty path means no file. The BDJO is made virtual, no relations are
                // rebuilt, and ReselectRefObjectList stays empty, so only the BDJObject update
                // event is sent.
                sResult = sEngine.ReplaceToVirtual(id);
            }
            else
            {
                // 置き換え
                sResult = sEngine.ReplaceBDJOFile(id, filePath, isRename, ref ReselectRefObjectList, out createReqInfo);

                // 以下がリレーション作成
                if (sResult.IsResultSuccess)
                    sResult = AddRefObjectByBDJO(ref ReselectRefObjectList, createReqInfo);
            }

            // The organization ID is updated before CommitChanges is called, so it happens within
            // this operation and ahead of the revision step.
            if (sResult.IsResultSuccess)
            {
                // Organization Idを更新
                m_prgMng.UpdateProjectInfoOrganizationID();

                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();

                // アラートメッセージを収集する ####################
                ArrayList editObjectList = new ArrayList();
                ArrayList agrsList = new ArrayList();
                // Each re-selected reference gets its own BCEventParams with reason Added and tag
                // "Replace". It is stored on the ObjectInfo and appended to agrsList at the same
                // position, so the two lists passed to AddEvent stay index-aligned.
                foreach (ObjectInfo objInfo in ReselectRefObjectList)
                {
                    BCEventParams opeParam =
                            new BCEventParams(BCEventReason.Added, "Replace");
                    objInfo.Param = opeParam;
                    agrsList.Add(opeParam);
                    editObjectList.Add(objInfo);
                }
                // The list is emptied once its entries have been copied into editObjectList.
                ReselectRefObjectList.Clear();

                // An Add event for the references is recorded only if at least one exists. With an
                // empty list, the only event is the BDJObject update below.
                if (editObjectList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Add,
                                            uiType,
                                            editObjectList,
                                            agrsList,
                                            preRev,
                                            newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, editObjectList, uiType);
                }

                // 更新イベント追加
                BCEventParams param = new BCEventParams(BCEventReason.Changed,
                                                        "Replace");
                // The BDJObject itself is reported as Changed with tag "Replace". This comes after
                // the reference events and uses the same revision pair.
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.BDJObject,
                                        id,
                                        param,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, id, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 指定したBDJO情報を保存します。
        /// </summary>
        /// <param name="iAsset">保存したいBDJOの基底オブジェクト</param>
        /// <param name="filePath">保存したいファイルパス</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult EncodeBDJO(IAssetObject iAsset, string filePath, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // スクリプトエンジン宣言
            // BDJOを作成する
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The engine encodes the BDJO described by iAsset to filePath.
            AuthAppResult sResult = sEngine.EncodeBDJO(iAsset, filePath);

            if (sResult.IsResultSuccess)
            {
                // The revision returned by CommitChanges is not kept. Unlike the other edits, no
                // operation event is recorded here: ClearEvent is called, and only the broadcast
                // is sent.
                m_prgMng.CommitChanges();
                ClearEvent();

                BCEventParams param = new BCEventParams(
                                        BCEventReason.Changed,
                                        "Encode");
                SendBCEvent(BC_CODE.OBJECT_UPDATED,
                            ObjectType.BDJObject,
                            iAsset.ID,
                            uiType,
                            param);

                // After a successful encode, the project is saved to m_iApp.ProjectFilePath. On
                // failure, neither the broadcast nor the save happens.
                SaveProject(m_iApp.ProjectFilePath);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        // ---Update---
        /// <summary>
        /// 指定したオブジェクトを更新します。
        /// </summary>
        /// <param name="obj">更新したいオブジェクト</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult UpdateObject(object obj, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // sResult starts as Error. The engine loop below always overwrites it before it is
            // read, because the list holds six engines.
            AuthAppResult sResult = new AuthAppResult(AuthAppResultCode.Error);

            // 連続して単一イベント処理する場合のシーケンス開始
            bool _preEventSequence = IsDuringEventSequence();
            // 連続して単一イベント処理する場合のシーケンス開始(AddEvent)
            if (!_preEventSequence)
            {
                // If a caller already opened an event sequence, this call joins it and leaves
                // ending or cancelling to that caller. A sequence is ended or cancelled at the
                // bottom only when it was begun here.
                BeginEventSequence();
            }

            // obj must implement IAssetObject; otherwise InvalidCastException is thrown after the
            // sequence may already have been begun.
            IAssetObject targetObj = (IAssetObject)obj;

            // Rollback info is keyed to the target's own object type, so any kind of asset can
            // pass through this method.
            m_prgMng.InitRollbackInfo(targetObj.ObjectType);

            // beforeUpdateFlg and beforeUpdateType start as the target's own ID and type.
            // GetUpdateFlag may replace them by reference, and after the commit they are used to
            // look up the same upstream object again.
            ID_t      beforeUpdateFlg = targetObj.ID;
            ObjectType beforeUpdateType = targetObj.ObjectType;
            // 更新前の上位へ繋がるフラグを取得
            bool beforeUpdateFlag
                = m_prgMng.GetUpdateFlag(
                    targetObj.ID, targetObj.ObjectType,
                    ref beforeUpdateFlg, ref beforeUpdateType);

            // engineObj is what GetAssetObject returns for obj. It goes to every engine and is
            // later compared with obj by IsObjectUpdate and IsVirtualFlagUpdate to judge what
            // changed.
            object engineObj = GetAssetObject(obj);

            //------------------------------------------------
            // 配列代入
            ArrayList engineList = new ArrayList();

            // dEngine and sEngine are kept in variables because the virtual-flag step after the
            // update needs them again.
            DataEditorEngine         dEngine = new DataEditorEngine(m_prgMng);
            ScenarioEditorEngine     sEngine = new ScenarioEditorEngine(m_prgMng);

            engineList.Add(dEngine);
            engineList.Add(new StreamEditorEngine(m_prgMng));
            engineList.Add(sEngine);
            engineList.Add(new SubTitleEditorEngine(m_prgMng));
            engineList.Add(new MenuEditorEngine(m_prgMng));
            engineList.Add(new EffectEditorEngine(m_prgMng));

            ArrayList referenceUpdatedObjList = new ArrayList();
            ArrayList notifyMsgList = new ArrayList();

            // Each engine is asked in turn whether the update is allowed, and each receives the
            // shared referenceUpdatedObjList and notifyMsgList to fill. The first refusal ends the
            // loop, so later engines are not asked, and that refusal becomes the method's result.
            foreach (IEngineControlIF eControl in engineList)
            {
                // エンジン側に更新可否を伺い参照を綺麗にする
                sResult = eControl.IsObjectUpdatable(
                    engineObj, obj, referenceUpdatedObjList, notifyMsgList);
                if (!sResult.IsResultSuccess)
                {
                    break;
                }
            }

            // The object itself is written first. Referenced objects are written only after that
            // succeeds, and writing stops at the first failure, whose result leads to rollback.
            if (sResult.IsResultSuccess)
            {
                // 対象の更新
                sResult = SetAssetObject(obj);

                // 参照オブジェクトが更新されていたら、再設定
                if (sResult.IsResultSuccess)
                {
                    foreach (object prm in referenceUpdatedObjList)
                    {
                        sResult = SetAssetObject(prm);
                        if (!sResult.IsResultSuccess)
                        {
                            break;
                        }
                    }
                }
            }

            // 結果がOKならLogic実行とイベント送信
            if (sResult.IsResultSuccess)
            {
                // 更新有無の判定
                bool isUpdated = m_prgMng.IsObjectUpdate(obj, engineObj);

                // virtualFlagChanged stays false unless one of the SetVirtualFlag calls below
                // reports a real change. It later decides whether an upstream event is added.
                bool virtualFlagChanged = false;
                // A ClipInfo with UpdateFlag set counts as updated even when IsObjectUpdate finds
                // no difference between obj and engineObj.
                if (obj is ClipInfo)
                {
                    // クリップの場合はUpdateFlagを見る
                    ClipInfo clip = obj as ClipInfo;

                    if (clip.UpdateFlag)
                    {
                        isUpdated = true;
                    }
                }

                // 更新されていなかったら、更新フラグを戻す
                if (!isUpdated)
                {
                    // If nothing changed and the target had no update flag before this call, the
                    // flag is reset to false and related objects are refreshed; a flag that was
                    // already set is left alone. SetUpdateFlag's result replaces sResult and can
                    // still send the method into rollback.
                    if (!beforeUpdateFlag)
                    {
                        sResult = m_prgMng.SetUpdateFlag(targetObj.ID, targetObj.ObjectType, false);
                        m_prgMng.UpdateRelationalObject(obj, engineObj);
                    }
                }
                // 変更されている場合はGraphicsAssetまたはBDJApplicationの仮想フラグを更新
                else if (m_prgMng.IsVirtualFlagUpdate(obj, engineObj))
                {
                    // 上位のGraphicsAssetに仮想フラグを立てる
                    if (!dEngine.SetVirtualFlagGraphicAsset(obj, true, ref virtualFlagChanged))
                    {
                        sResult.Code = AuthAppResultCode.Error;
                    }

                    // GraphicsAssetが見つからなかったらBDJApplicationに仮想フラグを立てる
                    else if(!virtualFlagChanged
                            && !sEngine.SetVirtualFlagBDJAsset(obj, true, ref virtualFlagChanged))
                    {
                        // The BDJApplication step is reached only when the GraphicsAsset call
                        // succeeded without changing any flag. If a GraphicsAsset flag changed,
                        // short-circuiting skips the BDJApplication call.
                        sResult.Code = AuthAppResultCode.Error;
                    }
                }

                // 呼び出し元に渡す値を算出
                if (sResult.IsResultSuccess)
                {
                    // BDJApplicationは事業者IDの更新も行う
                    if (obj is BDJApplication)
                    {
                        // A BDJApplication edit also updates the project's organization ID, and
                        // this happens before the commit below.
                        m_prgMng.UpdateProjectInfoOrganizationID();
                    }

                    // Every event from here to the end of the success path shares this revision
                    // pair from the one commit.
                    int preRev = m_prgMng.Revision;
                    int newRev = m_prgMng.CommitChanges();

                    // 参照グラフィックがなければ自分のイベント通知を送る
                    if (referenceUpdatedObjList.Count == 0)
                    {
                        // When no engine reported referenced objects, the target is recorded and
                        // broadcast without a parameter.
                        m_operateMng.AddEvent(
                            EventType.Update, uiType,
                            targetObj.ObjectType, targetObj.ID, null, preRev, newRev);
                        SendBCEvent(BC_CODE.OBJECT_UPDATED, targetObj.ObjectType, targetObj.ID, uiType);

                        // After the commit, the upstream lookup is run again from the pre-update
                        // location to see whether its update flag now differs.
                        ID_t afterUpFlg = beforeUpdateFlg;
                        ObjectType afterUpType = beforeUpdateType;
                        // 更新後の上位へ繋がるフラグを取得
                        bool updateFlagChanged
                            = m_prgMng.GetUpdateFlag(
                                beforeUpdateFlg, beforeUpdateType,
                                ref afterUpFlg, ref afterUpType);
                        // An upstream event is added when a virtual flag changed or the update
                        // flag differs from before, and only if the upstream ID is not the
                        // target's own, since that would repeat the event just sent. For example,
                        // with target 10, upstream 42 and virtualFlagChanged true, both 10 and 42
                        // are reported; if afterUpFlg is 10, only 10 is reported.
                        if ((virtualFlagChanged
                                || beforeUpdateFlag != updateFlagChanged)
                            && targetObj.ID != afterUpFlg)
                        {
                            m_operateMng.AddEvent(
                                EventType.Update, uiType,
                                afterUpType, afterUpFlg, null, preRev, newRev);
                            SendBCEvent(BC_CODE.OBJECT_UPDATED, afterUpType, afterUpFlg, uiType);
                        }
                    }
                    else // 参照グラフィックがあれば自分のイベント通知はRefObjectを含めた更新通知
                    {
                        // When objects were referenced, the tag "ReferenceObjectUpdate" and a
                        // Param of 0 mark this update as one that carried referenced objects with
                        // it.
                        BCEventParams param = new BCEventParams(
                            BCEventReason.Changed, "ReferenceObjectUpdate");
                        param.Param = 0;

                        ID_t afterUpFlg = beforeUpdateFlg;
                        ObjectType afterUpType = beforeUpdateType;
                        // Unlike the branch above, the returned flag is ignored here. Only the
                        // upstream ID and type are used, to decide which object receives the
                        // parametered event.
                        m_prgMng.GetUpdateFlag(beforeUpdateFlg, beforeUpdateType,
                                                ref afterUpFlg, ref afterUpType);
                        // 操作のタイプと更新対象の場所により
                        if (targetObj.ID == afterUpFlg)
                        {
                            // If the upstream lookup lands on the target itself, one parametered
                            // event is enough. Otherwise the target gets a plain event and the
                            // upstream object gets the parametered one.
                            m_operateMng.AddEvent(
                                EventType.Update, uiType,
                                targetObj.ObjectType, targetObj.ID, param, preRev, newRev);
                            SendBCEvent(BC_CODE.OBJECT_UPDATED, targetObj.ObjectType, targetObj.ID, uiType, param);
                        }
                        else
                        {
                            m_operateMng.AddEvent(
                                EventType.Update, uiType,
                                targetObj.ObjectType, targetObj.ID, null, preRev, newRev);
                            SendBCEvent(BC_CODE.OBJECT_UPDATED, targetObj.ObjectType, targetObj.ID, uiType);

                            m_operateMng.AddEvent(
                                    EventType.Update, uiType,
                                    afterUpType, afterUpFlg, param, preRev, newRev);
                            SendBCEvent(BC_CODE.OBJECT_UPDATED, afterUpType, afterUpFlg, uiType, param);
                        }

                        // 参照先Object追加
                        ArrayList paramList = new ArrayList();
                        ArrayList editObjectList = new ArrayList();
                        // Entries are treated as IAssetObject. Each one becomes an ObjectInfo with
                        // its own Changed parameter, kept index-aligned with paramList for the
                        // batch event.
                        foreach (IAssetObject assetObj in referenceUpdatedObjList)
                        {
                            ObjectInfo objInfo = new ObjectInfo(assetObj.ObjectType, assetObj.ID);
                            BCEventParams opeParam =
                                new BCEventParams(BCEventReason.Changed, "ReferenceObjectUpdate");
                            objInfo.Param = opeParam;
                            editObjectList.Add(objInfo);
                            paramList.Add(opeParam);
                        }

                        if (referenceUpdatedObjList.Count > 0)
                        {
                            // All referenced objects are recorded as one update event and
                            // broadcast in one call, after the target's own events.
                            m_operateMng.AddEvent(EventType.Update,
                                                    uiType,
                                                    editObjectList,
                                                    paramList,
                                                    preRev,
                                                    newRev);
                            SendBCEvent(BC_CODE.OBJECT_UPDATED, editObjectList, uiType);
                        }
                    }

                    // Logを吐き出す
                    try
                    {
                        // Engine messages are logged as warnings after the events. Entries that
                        // are not strings are skipped, and an exception thrown while logging is
                        // swallowed so it cannot change the result.
                        foreach (object mes in notifyMsgList)
                        {
                            if (mes is string)
                            {
                                LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, (string)mes);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // This is reached when SetUpdateFlag or a virtual-flag step failed after the
                    // objects had already been written, so the written changes are rolled back and
                    // discarded.
                    m_prgMng.RollBackSequence();
                    m_prgMng.DiscardChanges();
                }

                // 連続して単一イベント処理する場合のシーケンス終了
                if (!_preEventSequence)
                {
                    // A sequence begun by this call is ended on success and cancelled on failure.
                    // An outer sequence is left untouched.
                    if (sResult.IsResultSuccess)
                    {
                        EndEventSequence();
                    }
                    else
                    {
                        CancelEventSequence();
                    }
                }
            }
            else
            {
                // When the failure code is NameErrorTooLong, an info message is logged by key
                // before the rollback. Other failure codes are not logged here.
                if (sResult.Code == AuthAppResultCode.NameErrorTooLong)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "TheObjectNameIsTooLong");
                }

                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();

                // 連続して単一イベント処理する場合のシーケンス取消
                if (!_preEventSequence)
                {
                    // The sequence is cancelled only when this call began it; a caller's sequence
                    // stays open for that caller to handle.
                    CancelEventSequence();
                }
            }

            return sResult;
        }

        /// <summary>
        /// 指定したクリップ情報を更新します。
        /// </summary>
        /// <param name="clipInfo">クリップ情報</param>
        /// <param name="parentObject">クリップの調整を行いたい対象の親</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult UpdateClipInfo(
            object clipInfo, object parentObject, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // sResult starts as Error and is replaced by the result of m_prgMng.UpdateClipInfo
            // before it is read.
            AuthAppResult sResult = new AuthAppResult(AuthAppResultCode.Error);

            // 親オブジェクトを取得
            IAssetObject targetObj = (IAssetObject)parentObject;

            // parentObject must implement IAssetObject. Rollback info and both notifications use
            // the parent's type and ID, not anything taken from clipInfo.
            m_prgMng.InitRollbackInfo(targetObj.ObjectType);

            //------------------------------------------------
            // クリップ情報の更新
            sResult = m_prgMng.UpdateClipInfo(clipInfo, parentObject);

            // 結果がOKならLogic実行とイベント送信
            if (sResult.IsResultSuccess)
            {
                // Revision更新
                int preRev = m_prgMng.Revision;
                // The parent is recorded and broadcast as updated without a parameter, using the
                // pre-commit and new revision numbers.
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        targetObj.ObjectType,
                                        targetObj.ID,
                                        null,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, targetObj.ObjectType, targetObj.ID, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }

        /// <summary>
        /// 指定したBDJOを更新します。
        /// </summary>
        /// <param name="bdjo">更新したいBDJO</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>処理結果</returns>
        public AuthAppResult UpdateRefObjectByBDJObject(BDJObject bdjo, AuthAppUIType uiType)
        {
            // DB修正不可時は処理をしない
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // ロールバック情報の初期化
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            // コンバート用のBDJOを作成する際に必要になるデータ群
            ScenarioEditorEngine.CreateReqInfo createReqInfo = new ScenarioEditorEngine.CreateReqInfo();

            // まとめてイベント通知するためのデータ作成
            ArrayList reselectRefObjectList = new ArrayList();

            // 以下がDBの更新処理
            ScenarioEditorEngine sEngine =
                new ScenarioEditorEngine(m_prgMng);
            // The engine updates the BDJO and fills createReqInfo with the data needed to rebuild
            // relations. AddRefObjectByBDJO runs only if this call succeeds.
            AuthAppResult sResult = sEngine.UpdateRefObjectByBDJObject(bdjo, out createReqInfo);

            // コンバートに必要な情報から元々あったリレーションの付け直し
            if (sResult.IsResultSuccess)
                sResult = AddRefObjectByBDJO(ref reselectRefObjectList, createReqInfo);

            // The organization ID is updated before the commit, as in ReplaceBDJOFile.
            if (sResult.IsResultSuccess)
            {
                // Organization Idを更新
                m_prgMng.UpdateProjectInfoOrganizationID();

                // 参照設定処理
                // Revision更新
                int preRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();

                // アラートメッセージを収集する ####################
                ArrayList editObjectList = new ArrayList();
                ArrayList agrsList = new ArrayList();
                // reselectRefObjectList is filled only by AddRefObjectByBDJO. Each entry gets an
                // Added parameter tagged "BatchSetting", kept index-aligned in agrsList, and the
                // list is cleared afterwards.
                foreach (ObjectInfo objInfo in reselectRefObjectList)
                {
                    BCEventParams opeParam =
                            new BCEventParams(BCEventReason.Added, "BatchSetting");
                    objInfo.Param = opeParam;
                    agrsList.Add(opeParam);
                    editObjectList.Add(objInfo);
                }
                reselectRefObjectList.Clear();

                // The reference Add event is recorded only when at least one relation was rebuilt.
                if (editObjectList.Count > 0)
                {
                    m_operateMng.AddEvent(EventType.Add,
                                            uiType,
                                            editObjectList,
                                            agrsList,
                                            preRev,
                                            newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, editObjectList, uiType);
                }
                // ###############################################


                // 更新イベント追加
                BCEventParams param = new BCEventParams(BCEventReason.Changed,
                                                        "BatchSetting");
                // The BDJObject itself is reported as Changed with tag "BatchSetting", after any
                // reference events and with the same revision pair.
                m_operateMng.AddEvent(EventType.Update,
                                        uiType,
                                        ObjectType.BDJObject,
                                        bdjo.ID,
                                        param,
                                        preRev,
                                        newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, bdjo.ID, uiType, param);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return sResult;
        }
        // ------------------------
    }
}
