/*
 * Opens, converts, closes and saves project files and applies single edits to project-wide data,
 * all through the program manager m_prgMng. Loading runs behind a modal progress dialog; on
 * success it resets the event manager's shared flags and undo/redo state and sends a BC activation
 * event, and CloseProject does the same reset with a removal event. The private conversion chain
 * (ConvertBDJ, ConvertPG, ConvertSPIInOutTime) rewrites stored data when m_prgMng reports a
 * conversion is needed, and ConvertPG can re-encode imported PG assets and set
 * m_isNeedSaveProject. Every Set method follows one transaction shape: return
 * ProjectDBStateErrorProc when EnableUpdateDB is false, call InitRollbackInfo, apply the change,
 * then either CommitChanges and record an operation event with the old and new revisions, or
 * RollBackSequence followed by DiscardChanges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using QuareTor.Client.ProjectManager;

using QuareTor.Common;
using QuareTor.Common.CopyCutPaste;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;

using QuareTor.Engine;
using QuareTor.Engine.Data;
using QuareTor.Engine.Menu;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Stream;
using QuareTor.Engine.SubTitle;

using QuareTor.Library;
using QuareTor.Library.BD;

using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Objects.CPS;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;

using QuareTor.External.SimulatorDataEngine;
using QuareTor.External.SimulatorProgressBar;

using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.UI.ProgressBar;

using ACU = QuareTor.UI.Common.ACU;

namespace QuareTor.Client.EventManager
{
    /// <summary>
    /// プロジェクトファイル操作クラス
    /// </summary>
    public partial class EventMng
    {
        #region [POP] プロジェクトファイル操作

        #region ファイル操作メソッド関連

        /// <summary>
        /// プロジェクトファイル読込
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="uiType">UI種別</param>
        /// <returns>ファイル操作情報</returns>
        public AuthAppResult LoadProject(string filePath, AuthAppUIType uiType)
        {
            // Starts as Error, so if an exception is thrown before the thread's result is read,
            // the caller still gets a failure; the empty catch below keeps whatever value result
            // holds at that moment.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            // Both are declared outside the try so that finally can dispose the progress bar;
            // within this method the thread is disposed only on the cancel path.
            QuareTor.UI.ProgressBar.ProgressBar progressBar = null;
            LoadProjectThread thread = null;

            try
            {
                // プロジェクトファイル保存フラグ初期化
                this.m_isNeedSaveProject = false;

                // プログレスバーを生成する
                progressBar = new QuareTor.UI.ProgressBar.ProgressBar();

                // プロジェクトファイル取得スレッドを生成する
                thread = new LoadProjectThread(filePath, this.m_prgMng, progressBar);

                // プログレスバー、プロジェクトファイル取得スレッドを起動し、プログレスバーを表示する
                progressBar.ShowDialog();
                // DoEvents processes the window messages queued while the modal dialog closed,
                // before the thread's result is inspected.
                Application.DoEvents();

                // プロジェクトファイル取得スレッドからオープン結果を取得する
                if (thread.Result == null)
                {
                    // ロード処理がキャンセルされた場合
                    thread.Dispose();
                    // A null Result is treated as cancellation: the code becomes Cancel and the
                    // message comes from the resource key, which the failure branch below then
                    // logs as Info rather than Error.
                    result.Code = AuthAppResultCode.Cancel;
                    result.Message = QuareTor.Resource.MessageResourceAccessor.GetMessage("LoadingWasCanceled");
                }
                else
                {
                    // The thread's own result object replaces the Error placeholder, so its code
                    // and message decide both the return value and which log branch runs.
                    result = thread.Result;
                }

                // Everything in this block runs only after a successful load, so a failed or
                // cancelled load leaves the BC handler registration, deltas and event-manager
                // flags untouched.
                if (result.IsResultSuccess)
                {
                    // BCスレッドにイベントハンドラを登録する
                    this.m_bcThread.RegisterBCCompletionHandler(this.m_bcCompletionHandler);

                    // Deltas are cleared before the operation events, right after the BC
                    // completion handler is registered for the newly loaded project.
                    this.m_prgMng.ClearDeltas();

                    // 共通変数を初期化
                    this.m_operateMng.ClearEvent();
                    // The same four flags are reset in CloseProject, so loading and closing both
                    // leave the event manager in one known state.
                    this.m_isClearEventAfterProjectUpdate = false;

                    this.m_isDuringScenarioUnitEvent = false;
                    this.m_isSuspendDBAccept = false;
                    this.m_isNeedDBAccept = false;

                    // Undo/redo state is refreshed only after the operation events have been
                    // cleared, so it reflects the empty event list.
                    this.UpdateUndoRedoState();

                    // The activation event that follows uses ObjectType.ProjectInfo with ID -1,
                    // the same pair CloseProject uses for its removal event.
                    this.ClearDeleteReferencedObjectDlg();

                    // BCスレッドにプロジェクトファイルを開いたイベントを送信する
                    SendBCEvent(BC_CODE.OBJECT_ACTIVATED, ObjectType.ProjectInfo, (long)-1, uiType);
                }
                else
                {
                    // ロード処理がキャンセルされた場合
                    if (result.Code == AuthAppResultCode.Cancel)
                    {
                        // Cancellation is logged as Info with its message; any other failure with
                        // a non-empty message is logged as Error verbatim, and only a null or
                        // empty message falls back to the keyed generic text.
                        QuareTor.UI.Log.LogCtrl.OutPut(LogWindowType.Result, LogType.Info, result.Message);
                    }
                    else if (result.Message != null && !result.Message.Equals(String.Empty))
                    {
                        QuareTor.UI.Log.LogCtrl.OutPut(LogWindowType.Result, LogType.Error, result.Message);
                    }
                    else
                    {
                        QuareTor.UI.Log.LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInOpeningTheProjectFile");
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // The dialog is disposed on every path, including an exception thrown after it was
                // created.
                if (progressBar != null)
                {
                    progressBar.Dispose();
                }
            }

            // Callers get Success, Cancel or an error result; an exception thrown after the thread
            // result was copied returns that result as it stood.
            return result;
        }

        /// <summary>
        /// プロジェクトファイル情報変換
        /// </summary>
        /// <param name="info">プロジェクトファイル情報</param>
        /// <returns>ファイル操作情報</returns>
        private AuthAppResult ConvertProject(ProjectInfoAsset info)
        {
            // Each step runs only if the previous one succeeded, so the first failing result is
            // returned unchanged; for example a failed ConvertBDJ skips both ConvertPG and
            // ConvertSPIInOutTime.
            AuthAppResult result = null;

            // BDJ内ID変換
            result = ConvertBDJ(info);

            if (result.IsResultSuccess)
            {
                // PG内ID変換
                result = this.ConvertPG(info);
            }

            if (result.IsResultSuccess)
            {
                // PI内IN/OUTタイム変換
                result = this.ConvertSPIInOutTime(info);
            }

            return result;
        }

        /// <summary>
        /// Defaults to Success so a project that needs no BDJ conversion passes straight through;
        /// otherwise m_prgMng.ConvertBDJ fills the list with BDJObject instances, which the loop
        /// casts, and each one's BDJO file is replaced.
        /// </summary>
        private AuthAppResult ConvertBDJ(ProjectInfoAsset info)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (this.m_prgMng.IsNeedConvertBDJ(info))
            {
                ArrayList bdjoIDList = new ArrayList();

                result = this.m_prgMng.ConvertBDJ(info, ref bdjoIDList);

                if (result.IsResultSuccess)
                {
                    // result is reassigned on every pass and the loop never breaks, so a failure
                    // for one object is overwritten by later ones and only the last object's
                    // outcome reaches ConvertProject.
                    foreach (BDJObject bdjo in bdjoIDList)
                    {
                        ArrayList enableIDList = new ArrayList();
                        ScenarioEditorEngine.CreateReqInfo createReqInfo = new ScenarioEditorEngine.CreateReqInfo();

                        // A fresh engine bound to m_prgMng is built for each object; enableIDList
                        // and createReqInfo are filled by ReplaceBDJOFile for that object only.
                        ScenarioEditorEngine engine = new ScenarioEditorEngine(this.m_prgMng);

                        result = engine.ReplaceBDJOFile(bdjo.ID, bdjo.FilePath, false, ref enableIDList, out createReqInfo);

                        if (result.IsResultSuccess)
                        {
                            // Referenced objects are added only when the replacement succeeded,
                            // using the enable list and create request the engine returned for
                            // this object.
                            result = AddRefObjectByBDJO(ref enableIDList, createReqInfo);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// PG変換
        /// </summary>
        /// <param name="info">プロジェクトファイル情報</param>
        /// <returns>ファイル操作情報</returns>
        private AuthAppResult ConvertPG(ProjectInfoAsset info)
        {
            // Defaults to Success; the DB-state guard below is the only path in this method that
            // can return anything else.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Same guard the Set methods use: when the DB cannot be updated,
            // ProjectDBStateErrorProc's result is returned before rollback info is initialised or
            // any asset is touched.
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }

            this.m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            if (this.m_prgMng.IsNeedConvertPG(info))
            {
                // A null ID list skips the whole conversion, including the removal of unreferenced
                // ODS and the final AcceptChanges.
                ArrayList pgoIDList = this.m_prgMng.GetAllPGObjectID();

                if (pgoIDList != null)
                {
                    ArrayList dirtyPGO = new ArrayList();

                    foreach (long pgoID in pgoIDList)
                    {
                        // The asset is loaded through GetAssetWithInstance with 3 as the last
                        // argument; the reload after encoding passes 0 instead.
                        PGAsset pgo = this.m_prgMng.GetAssetWithInstance(pgoID,
                            ObjectType.PG,
                            3) as PGAsset;

                        if (pgo != null)
                        {
                            // First PG Epoch Flagの設定
                            PGDisplaySet set = pgo.GetFirstDisplaySet() as PGDisplaySet;
                            if (set != null)
                            {
                                // FirstEpochCompositionState is copied from the first display
                                // set's EpochFlag; an asset whose first display set is not a
                                // PGDisplaySet keeps its current value.
                                pgo.FirstEpochCompositionState = set.EpochFlag;
                            }

                            // HasValidEpochs の更新
                            bool hasUpdate = pgo.UpdateStartEndTime();
                            // ClearHasValidEpochs runs for every asset, but only assets for which
                            // UpdateStartEndTime returned true are passed to SetAsset and
                            // collected in dirtyPGO for the second pass.
                            pgo.ClearHasValidEpochs();

                            // assetの更新
                            if (hasUpdate)
                            {
                                this.m_prgMng.SetAsset(pgo);
                                dirtyPGO.Add(pgo);
                            }
                        }
                    }
                    // The first pass is accepted before the second pass starts making per-asset
                    // changes that may be accepted or discarded one at a time.
                    pgoIDList.Clear();

                    this.m_prgMng.AcceptChanges();

                    // showMessage makes the confirmation appear at most once, on the first dirty
                    // asset with an ImportFilePath; a No answer breaks the loop, so no imported
                    // asset is converted, while Yes lets every later imported asset through
                    // without asking again.
                    bool showMessage = true;
                    for (int idx = 0; idx < dirtyPGO.Count; idx++)
                    {
                        PGAsset asset = dirtyPGO[idx] as PGAsset;
                        if (asset.ImportFilePath != null && !asset.ImportFilePath.Equals(String.Empty))
                        {
                            if (showMessage)
                            {
                                DialogResult msgResult = MessageBox.Show(ACU.MainForm,
                                    "There is the BDNImported PG Assets. Do you handle the following?" +
                                    "\r\n1.Encode virtual PG Asset" +
                                    "\r\n2.Remove PGEpocs and ODS Assets" +
                                    "\r\n3.Auto Save Project File",
                                    "Confirmation",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Information);

                                showMessage = false;
                                if (msgResult != DialogResult.Yes)
                                {
                                    break;
                                }
                            }

                            // The asset is read again from m_prgMng by ID, so the second pass
                            // works on the stored copy rather than the instance kept in dirtyPGO.
                            asset = this.m_prgMng.GetAsset(asset.ID,
                                ObjectType.PG) as PGAsset;

                            // Only virtual assets are encoded; for a non-virtual one the code is
                            // set to Success so the epoch and child removal below still runs.
                            if (asset.IsVirtual)
                            {
                                // GetEncodePath returns null when it throws or when the CodingType
                                // is not one of the three graphic types; the null or empty check
                                // below then chooses the other EncodeAssetCore flag combination.
                                asset.FilePath = this.GetEncodePath(asset, info.EncodePath);
                                result = this.m_prgMng.SetAsset(asset);

                                ArrayList encodeError = new ArrayList();

                                if (asset.FilePath != null && !asset.FilePath.Equals(string.Empty))
                                {
                                    result = this.EncodeAssetCore( asset, true, false, out encodeError);
                                }
                                else
                                {
                                    result = this.EncodeAssetCore(asset, true, true, out encodeError);
                                }

                                encodeError.Clear();
                                // A full collection is forced after each encode, and again once
                                // the conversion is finished.
                                GC.Collect(2);
                            }
                            else
                            {
                                result.Code = AuthAppResultCode.Success;
                            }

                            if (result.IsResultSuccess)
                            {
                                // The encoded or non-virtual asset is fetched once more and its
                                // start and end times recomputed before its children are removed.
                                asset = this.m_prgMng.GetAssetWithInstance(asset.ID,
                                    ObjectType.PG,
                                    0) as PGAsset;

                                asset.UpdateStartEndTime();

                                ArrayList PgAssetChildObjectInfo = new ArrayList();

                                this.m_prgMng.GetChildObjectInfo(ObjectType.PG,
                                    asset,
                                    true,
                                    ref PgAssetChildObjectInfo);

                                // Children are removed one by one and the first failed removal
                                // stops the loop, but result is then overwritten by SetAsset
                                // below, so that call alone decides whether this asset's changes
                                // are accepted or discarded.
                                foreach (ObjectInfo childObjInfo in PgAssetChildObjectInfo)
                                {
                                    result = this.m_prgMng.RemoveAsset(childObjInfo.ObjectID, childObjInfo.ObjectType);

                                    if (!result.IsResultSuccess)
                                    {
                                        break;
                                    }
                                }

                                asset.ClearEpochs();

                                // After its epochs are cleared the asset is stored as non-virtual,
                                // with children hidden and UpdateFlag set.
                                asset.NonDisplayChildrenFlag = true;
                                asset.IsVirtual = false;
                                asset.UpdateFlag = true;

                                result = this.m_prgMng.SetAsset(asset);
                            }

                            // Each imported asset is accepted or discarded on its own; an accepted
                            // one sets m_isNeedSaveProject, which LoadProject resets to false
                            // before loading.
                            if (result.IsResultSuccess)
                            {
                                this.m_prgMng.AcceptChanges();
                                this.m_isNeedSaveProject = true;
                            }
                            else
                            {
                                this.m_prgMng.DiscardChanges();
                            }
                        }
                    }

                    // Unreferenced ODS are removed after the loop whether or not the user
                    // confirmed, then accepted.
                    this.m_prgMng.RemoveUnreferencedODS();

                    this.m_prgMng.AcceptChanges();
                }
            }

            GC.Collect(2);

            // The code is forced to Success here, so ConvertProject always goes on to
            // ConvertSPIInOutTime unless the DB-state guard returned first.
            result.Code = AuthAppResultCode.Success;

            return result;
        }

        /// <summary>
        /// Builds the elementary stream file path for a graphic asset from its Name inside
        /// esFolder; any CodingType other than the three listed returns null without building a
        /// path.
        /// </summary>
        private string GetGraphicESFileName(string esFolder, AbstractAsset asset)
        {
            string filePath = null;

            //Fileの拡張子初期化
            string extension = "";
            switch (asset.CodingType)
            {
                case CodingType.PresentionGraphics:
                    extension = ".pes";
                    break;
                case CodingType.InteractiveGraphics:
                    extension = ".ies";
                    break;
                case CodingType.TextSubtitle:
                    extension = ".tes";
                    break;
                default:
                    return filePath;
            }

            //まずはAssetNameよりファイル名を作り、拡張子の操作を行う。
            filePath = esFolder + "\\" + asset.Name;

            // FileInfo.Extension includes the dot and the comparison is case-sensitive, so Name
            // "menu" or "menu.PES" gets ".pes" appended while "menu.pes" is kept as is.
            FileInfo info = new FileInfo(filePath);
            if (extension != info.Extension)
            {
                filePath = filePath + extension;
            }

            // ファイルパスが設定されていない場合
            if (asset.FilePath == null || "" == asset.FilePath)
            {
                // A free name is searched only when the asset has no FilePath yet; with a FilePath
                // set, the name built above is returned even if that file exists. Example: folder
                // C:\es, Name "menu", PresentionGraphics: if C:\es\menu.pes exists, try
                // C:\es\menu(2).pes, then menu(3).pes, until one does not exist.
                for (int i = 2; i <= int.MaxValue; ++i)
                {
                    //already export 
                    if (File.Exists(filePath) == false)
                    {
                        break;
                    }

                    filePath = esFolder + "\\" + asset.Name;
                    FileInfo infoi = new FileInfo(filePath);
                    // A Name that already ends in the extension has it stripped so the counter
                    // goes before it: "menu.pes" becomes "menu(2).pes", not "menu.pes(2).pes".
                    if (extension == infoi.Extension)
                    {
                        int extpos = filePath.LastIndexOf(extension);
                        filePath = filePath.Remove(extpos, extension.Length);
                    }
                    filePath = filePath + string.Format("({0})", i) + extension;
                }
            }
            return filePath;
        }

        /// <summary>
        /// Picks the folder for the encoded file, creates it if needed, and delegates the file name
        /// to GetGraphicESFileName.
        /// </summary>
        private string GetEncodePath(GraphBaseAsset asset, string defaultFolderPath)
        {
            string filePath = null;

            try
            {
                string folderPath = defaultFolderPath;

                //まずはAssetNameよりファイル名を作り、Folderである場合は
                //folderの中に重複しないファイルを生成、既設定の場合は
                //そのファイル名を元に拡張子の操作を行う。
                if (asset.FilePath != null && "" != asset.FilePath)
                {
                    // An asset that already has a FilePath keeps its own directory; otherwise
                    // defaultFolderPath is used, which ConvertPG passes as info.EncodePath.
                    folderPath = Path.GetDirectoryName(asset.FilePath);
                }

                // The folder is created up front, so the returned path points into an existing
                // directory.
                if (Directory.Exists(folderPath) == false)
                {
                    Directory.CreateDirectory(folderPath);
                }

                filePath = GetGraphicESFileName(folderPath, asset);
            }
            catch
            {
            }

            // null is returned when any step throws, for example CreateDirectory with a null or
            // invalid folder.
            return filePath;
        }

        /// <summary>
        /// SPI内IN/OUTタイム変換
        /// </summary>
        /// <param name="info">プロジェクトファイル情報</param>
        /// <returns>ファイル操作情報</returns>
        private AuthAppResult ConvertSPIInOutTime(ProjectInfoAsset info)
        {
            // Starts as Success, so a project needing no SPI conversion, and the early exits below
            // that set no code, report success.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (this.m_prgMng.IsNeedConvertSPIInOutTime(info))
            {
                // SPIID一覧
                ArrayList spiIDList = new ArrayList();

                // ConvertSPI fills the list with SubPlayItem objects, which the loop casts, not
                // with IDs.
                result = this.m_prgMng.ConvertSPI(info, ref spiIDList);

                if (result.IsResultSuccess)
                {
                    // pl and clipInfo live across iterations as a one-entry cache: each is
                    // reloaded only when the next SubPlayItem's parent play list or play item clip
                    // ID differs.
                    long plTmpID = -1;
                    PlayList pl = null;
                    PlayItem playItem = null;
                    ClipInfo clipInfo = null;

                    foreach (SubPlayItem subPlayItem in spiIDList)
                    {
                        // 親プレイリストID取得
                        if (!this.m_prgMng.GetParentObjectIDReflexive(subPlayItem.ID,
                            ObjectType.PlayList,
                            out plTmpID))
                        {
                            // A SubPlayItem with no parent PlayList ends the whole method with the
                            // current, successful result, leaving the remaining items unconverted.
                            return result;
                        }

                        // プレイリストを取得
                        if (pl == null || plTmpID != pl.ID)
                        {
                            // A parent ID that resolves to no PlayList returns Error, unlike the
                            // missing-parent case above.
                            pl = this.m_prgMng.GetPlayList(plTmpID) as PlayList;

                            if (pl == null)
                            {
                                result.Code = AuthAppResultCode.Error;
                                return result;
                            }
                        }

                        // プレイリストからプレイアイテムを取得
                        playItem = pl.GetPlayItemByIdx((int)subPlayItem.Sync_PlayItem_id);

                        // Sync_PlayItem_id is used as an index into the play list; an index with
                        // no PlayItem returns Error.
                        if (playItem == null)
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }

                        // プレイアイテムからクリップ情報を取得
                        if (clipInfo == null || clipInfo.ID != playItem.ClipInfoID)
                        {
                            clipInfo = this.m_prgMng.GetClipInfo(playItem.ClipInfoID) as ClipInfo;

                            if (clipInfo == null)
                            {
                                // A missing ClipInfo returns without setting Error, like the
                                // missing-parent case.
                                return result;
                            }
                        }

                        // 紐付いたデータよりIN/OUTタイムを算出
                        ArrayList pgsAssetList = ClipStreamLib.GetUsedStreamList(this.m_prgMng,
                            subPlayItem,
                            0);

                        ClipStreamInfo pgStreamInfo = null;

                        // The IN time is computed from the play item and the SubPlayItem's own
                        // ClipInfo; both times are divided by ACU.Time_45K_To_90K and narrowed to
                        // UInt32 before being stored.
                        subPlayItem.SubPlayItem_IN_time
                            = (UInt32)(ClipStreamLib.GetPresentationStartTime(
                            playItem,
                            this.m_prgMng.GetClipInfo(subPlayItem.ClipInfoID) as ClipInfo,
                            pgsAssetList,
                            true,
                            out pgStreamInfo) / ACU.Time_45K_To_90K);

                        // The OUT time passes the SubPlayItem's ClipInfo first and the play item's
                        // cached clipInfo second, the reverse of how the IN time receives clip
                        // data.
                        subPlayItem.SubPlayItem_OUT_time
                            = (UInt32)(ClipStreamLib.GetPresentationEndTime(
                            this.m_prgMng.GetClipInfo(subPlayItem.ClipInfoID) as ClipInfo,
                            clipInfo,
                            pgsAssetList,
                            true,
                            out pgStreamInfo) / ACU.Time_45K_To_90K);

                        // Each converted SubPlayItem is written back immediately, so an early
                        // return leaves earlier items already updated.
                        this.m_prgMng.SetSubPlayItem(subPlayItem);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// プロジェクトファイルを閉じる(プロジェクト更新を取り消すのみで、プロジェクトを保存しない)
        /// </summary>
        /// <param name="uiType">UI種別</param>
        /// <returns>ファイル操作情報</returns>
        public AuthAppResult CloseProject(AuthAppUIType uiType)
        {
            // m_prgMng closes first; the event manager is reset and the removal event sent only if
            // that succeeded, so a failed close leaves flags and undo/redo state as they were.
            AuthAppResult result = this.m_prgMng.CloseProject();

            if (result.IsResultSuccess)
            {
                // 共通変数を初期化
                this.m_operateMng.ClearEvent();
                this.m_isClearEventAfterProjectUpdate = false;

                this.m_isDuringScenarioUnitEvent = false;
                this.m_isSuspendDBAccept = false;
                this.m_isNeedDBAccept = false;

                this.UpdateUndoRedoState();

                // Mirrors the reset in LoadProject; the BC event uses ObjectType.ProjectInfo with
                // ID -1.
                this.ClearDeleteReferencedObjectDlg();

                // BCスレッドにプロジェクトファイルを閉じたイベントを送信する
                SendBCEvent(BC_CODE.OBJECT_REMOVED, ObjectType.ProjectInfo, (long)-1, uiType);
            }

            return result;
        }

        /// <summary>
        /// プロジェクトファイルを保存する
        /// <para>処理成功時はプロジェクトの更新が保存される</para>
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>ファイル操作情報</returns>
        public AuthAppResult SaveProject(string filePath)
        {
            // Passes true as the second argument, where SaveProjectNoChangeProjectState passes
            // false.
            AuthAppResult result = this.m_prgMng.SaveProject(filePath, true);

            if (!result.IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInSavingTheProjectFile");
            }
            else
            {
                // m_isClearEventAfterProjectUpdate is cleared only after a successful save.
                this.m_isClearEventAfterProjectUpdate = false;
            }

            // AcceptChanges runs after both a successful and a failed save.
            this.m_prgMng.AcceptChanges();

            return result;
        }

        /// <summary>
        /// プロジェクトファイルを保存する(プロジェクトの状態を変更なし)
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <returns>ファイル操作情報</returns>
        public AuthAppResult SaveProjectNoChangeProjectState(string filePath)
        {
            // Starts as Error; an exception from SaveProject is caught and reported as Error
            // without logging, unlike SaveProject, which logs failures.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                result = m_prgMng.SaveProject(filePath, false);
            }
            catch
            {
                result.Code = AuthAppResultCode.Error;
            }

            return result;
        }
        #endregion

        #region DBファイル操作

        /// <summary>
        /// BDJEditor用DBファイルを出力
        /// </summary>
        /// <param name="filePath">Export先フォルダ</param>
        /// <returns></returns>
        public AuthAppResult ExportDBFileForBDJEditor(string filePath)
        {
            // DBファイル出力
            AuthAppResult result = m_prgMng.ExportDBFileForBDJEditor(filePath);

            // 失敗の場合は異常ログを出力する
            if (!result.IsResultSuccess)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInExportingTheDatabaseFileForBDJEditor");
            }

            // The result is returned whether or not the error was logged, so callers must still
            // check IsResultSuccess.
            return result;
        }

        #endregion

        #endregion

        #region [POP] (必要に応じて)新API へ移動予定

                /// <summary>
        /// Unitにリンクできるかの判定
        /// </summary>
        /// <param name="srcObject"></param>
        /// <param name="srcParentID"></param>
        /// <param name="dstObject"></param>
        /// <param name="dstParentID"></param>
        /// <param name="dstIndex"></param>
        /// <param name="branchType"></param>
        /// <param name="isLinkable"></param>
        /// <returns></returns>
        public AuthAppResult IsLinkableUnit(
                IAssetObject srcObject,
                long srcParentID,
                IAssetObject dstObject,
                long dstParentID,
                int dstIndex,
                BranchType branchType,
                ref bool isLinkable)
        {
            // A new ScenarioEditorEngine bound to m_prgMng is built per call; isLinkable is handed
            // through by reference, so the engine writes its answer into the caller's variable.
            ScenarioEditorEngine engine = new ScenarioEditorEngine(this.m_prgMng);

            AuthAppResult result =
                    engine.IsLinkableUnit(srcObject,
                                          srcParentID,
                                          dstObject,
                                          dstParentID,
                                          dstIndex,
                                          branchType,
                                          ref isLinkable);

            return result;
        }

                /// <summary>
                /// Same per-call engine as IsLinkableUnit; the count is written back to the caller
                /// through num.
                /// </summary>
                public AuthAppResult GetNumOfAddableObject(ObjectType objType, ref int num, AuthAppUIType uiType)
        {
            ScenarioEditorEngine engine = new ScenarioEditorEngine(this.m_prgMng);
            AuthAppResult result = engine.GetNumOfAddableObject(objType, ref num);

            return result;
        }
        /// <summary>
        /// The getters below pass straight through to m_prgMng, with no EnableUpdateDB check and no
        /// rollback setup here.
        /// </summary>
        public object GetLayoutVolume()
        {
            return this.m_prgMng.GetLayoutVolume();
        }

        /// <summary>
        /// GetLayoutVolume and GetLayoutLayer return object, unlike the typed getters that follow,
        /// so callers must cast the value.
        /// </summary>
        public object GetLayoutLayer()
        {
            return this.m_prgMng.GetLayoutLayer();
        }

        /// <summary>
        /// Each typed getter returns whatever m_prgMng hands back, with no copy or null check made
        /// here.
        /// </summary>
        public LayoutFileEntryListAsset GetLayoutFileEntryListAsset()
        {
            return this.m_prgMng.GetLayoutFileEntryListAsset();
        }

        public VirtualPackageAsset GetVirtualPackageAsset()
        {
            return this.m_prgMng.GetVirtualPackageAsset();
        }

        public BindingUnitDataAsset GetBindingUnitDataAsset()
        {
            return this.m_prgMng.GetBindingUnitDataAsset();
        }

        public InterleaveGroupingAsset GetInterleaveGroupingAsset()
        {
            return this.m_prgMng.GetInterleaveGroupingAsset();
        }

        public TitleInfoAsset GetTitleInfoAsset()
        {
            return this.m_prgMng.GetTitleInfoAsset();
        }

        public ProgressiveEntryListAsset GetProgressiveEntryListAsset()
        {
            return this.m_prgMng.GetProgressiveEntryListAsset();
        }

        /// <summary>
        /// Shared transaction shape: guard on EnableUpdateDB, set rollback info for the edited
        /// object type, apply, then commit and record an UnnecessaryBC event tagged
        /// UI_TYPE_APP_CENTER, or roll back and discard on failure.
        /// </summary>
        public AuthAppResult SetLayoutVolume(object LayoutVolumeClass)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            // Rollback info is set up before the change, so RollBackSequence on the failure path
            // has the object type being edited.
            this.m_prgMng.InitRollbackInfo(ObjectType.LayoutVolue);

            AuthAppResult result = this.m_prgMng.SetLayoutVolume(LayoutVolumeClass);

            if (result.IsResultSuccess)
            {
                // Revision is read before CommitChanges so oldRevision holds the value from before
                // this commit; CommitChanges supplies the new one, and the pair goes into the
                // event.
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                // The event records only the revision pair, with no object ID, and no BC event is
                // sent for layout changes.
                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                // On failure RollBackSequence runs before DiscardChanges and no operation event is
                // recorded.
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, with LayoutLayer rollback info and a fixed
        /// UI_TYPE_APP_CENTER event.
        /// </summary>
        public AuthAppResult SetLayoutLayer(object LayoutLayerClass)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.LayoutLayer);

            AuthAppResult result = this.m_prgMng.SetLayoutLayer(LayoutLayerClass);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, applied to the layout file entry list.
        /// </summary>
        public AuthAppResult SetLayoutFileEntryListAsset(object LayoutFileEntryListAsset)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.LayoutFileEntryList);

            AuthAppResult result = this.m_prgMng.SetLayoutFileEntryListAsset(LayoutFileEntryListAsset);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, applied to the virtual package asset.
        /// </summary>
        public AuthAppResult SetVirtualPackageAsset(object VirtualPackageAsset)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.VirtualPackage);

            AuthAppResult result = this.m_prgMng.SetVirtualPackageAsset(VirtualPackageAsset);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, applied to the binding unit data asset.
        /// </summary>
        public AuthAppResult SetBindingUnitDataAsset(object BindingUnitDataAsset)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.BindingUnitData);

            AuthAppResult result = this.m_prgMng.SetBindingUnitDataAsset(BindingUnitDataAsset);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, applied to the interleave grouping asset.
        /// </summary>
        public AuthAppResult SetInterleaveGroupingAsset(object InterleaveGroupingAsset)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.InterleaveGrouping);

            AuthAppResult result = this.m_prgMng.SetInterleaveGroupingAsset(InterleaveGroupingAsset);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, applied to the title info asset.
        /// </summary>
        public AuthAppResult SetTitleInfoAsset(object TitleInfoAsset)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.TitleInfo);

            AuthAppResult result = this.m_prgMng.SetTitleInfoAsset(TitleInfoAsset);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, applied to the progressive entry list asset.
        /// </summary>
        public AuthAppResult SetProgressiveEntryListAsset(object ProgressiveEntryListAsset)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.ProgressiveEntryList);

            AuthAppResult result = this.m_prgMng.SetProgressiveEntryListAsset(ProgressiveEntryListAsset);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Writes the whole project info object passed in, then runs the BD-ROM version sequence as
        /// part of the same transaction.
        /// </summary>
        public AuthAppResult SetBDROMVersion(object projectInfo)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            // SetProjectInfo receives true as its second argument; its result alone decides commit
            // or rollback.
            AuthAppResult result = this.m_prgMng.SetProjectInfo(projectInfo, true);

            if (result.IsResultSuccess)
            {
                // ChangeBdRomVersionSequence runs only after a successful SetProjectInfo and
                // before the revision pair is taken, so its work is committed together with the
                // project info.
                this.m_prgMng.ChangeBdRomVersionSequence();
                
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_APP_CENTER,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Unlike the other Set methods here, the operation event is tagged with the caller's
        /// uiType rather than a fixed UI type; the table is handed whole to m_prgMng.
        /// </summary>
        public AuthAppResult SetIsUsedContentFlag(
            Hashtable table,
            AuthAppUIType uiType)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            AuthAppResult result = this.m_prgMng.SetIsUsedContentFlag(table);

            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                // The caller's uiType is recorded in the event in place of a fixed UI type.
                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                uiType,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// Early-return form of the same transaction shape, with ProjectInfo rollback info and the
        /// event tagged UI_TYPE_TREE_DATA.
        /// </summary>
        public AuthAppResult SetAACSInfo(AACSInfoAsset aacsAsset)
        {
            if (m_prgMng.EnableUpdateDB == false)
            {
                return ProjectDBStateErrorProc();
            }

            m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            AuthAppResult result = m_prgMng.SetAACSInfo(aacsAsset);

            // On failure the changes are rolled back and discarded and the failing result is
            // returned before any revision is read.
            if (result.IsResultSuccess == false)
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();

                return result;
            }

            int oldRevision = this.m_prgMng.Revision;
            int newRevision = this.m_prgMng.CommitChanges();

            this.m_operateMng.AddEvent(
                            EventType.UnnecessaryBC,
                            AuthAppUIType.UI_TYPE_TREE_DATA,
                            oldRevision,
                            newRevision);

            return result;
        }

        /// <summary>
        /// Same shape as SetLayoutVolume, with ProjectInfo rollback info and the event tagged
        /// UI_TYPE_TREE_DATA.
        /// </summary>
        public AuthAppResult SetCPCMF(CPCMFAsset cpCmf)
        {
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            AuthAppResult result = this.m_prgMng.SetCPCMF(cpCmf);
            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.UI_TYPE_TREE_DATA,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }

        /// <summary>
        /// スキンプレイリストの適用
        /// </summary>
        /// <param name="playList">プレイリスト</param>
        /// <param name="uiType">UI種別</param>
        /// <returns></returns>
        public AuthAppResult SetSkPlayList(PlayList playList, AuthAppUIType uiType)
        {
            // Among the Set methods here only this one records an Add event for a specific object
            // and also sends a BC OBJECT_ADDED event, both using playList.ID.
            if (m_prgMng.EnableUpdateDB == false)
            {
                return ProjectDBStateErrorProc();
            }
            // Rollback info is set for ProjectInfo even though a PlayList is being stored.
            this.m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            AuthAppResult result = this.m_prgMng.SetPlayList(playList);

            if (result.IsResultSuccess == false)
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();

                return result;
            }

            int oldRevision = this.m_prgMng.Revision;
            int newRevision = this.m_prgMng.CommitChanges();

            // The Add event carries the PlayList type and ID plus the revision pair, and the fifth
            // argument is null.
            this.m_operateMng.AddEvent(
                            EventType.Add,
                            uiType,
                            ObjectType.PlayList,
                            playList.ID,
                            null,
                            oldRevision,
                            newRevision);

            // The BC event is sent only after the commit and the operation event, using the same
            // uiType the caller supplied.
            SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.PlayList, playList.ID, uiType);

            return result;
        }

        /// <summary>
        /// SK_Info設定
        /// </summary>
        /// <param name="sk_Info">渡されてくるのはproject.GetSkInfo() で取得したsk_Info</param>
        /// <returns>処理結果</returns>
        public AuthAppResult SetSkInfo(object sk_Info)
        {
            // Same transaction shape, with ProjectInfo rollback info; the event is tagged
            // SK_AUTH_PLAYLIST.
            if (this.m_prgMng.EnableUpdateDB == false)
            {
                return this.ProjectDBStateErrorProc();
            }
            this.m_prgMng.InitRollbackInfo(ObjectType.ProjectInfo);

            // SkInfoクラスをProjectAssetにSet
            AuthAppResult result = this.m_prgMng.SetSkInfo(sk_Info);
            if (result.IsResultSuccess)
            {
                int oldRevision = this.m_prgMng.Revision;
                int newRevision = this.m_prgMng.CommitChanges();

                // The fixed SK_AUTH_PLAYLIST tag is used here whatever UI made the call, since
                // this method takes no uiType.
                this.m_operateMng.AddEvent(
                                EventType.UnnecessaryBC,
                                AuthAppUIType.SK_AUTH_PLAYLIST,
                                oldRevision,
                                newRevision);
            }
            else
            {
                this.m_prgMng.RollBackSequence();
                this.m_prgMng.DiscardChanges();
            }

            return result;
        }
        #endregion
    }
}
