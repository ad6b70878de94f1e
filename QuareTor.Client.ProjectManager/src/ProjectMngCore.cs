/*
 * Manages one project's folders and assets on top of a database access object, `access` (an
 * IProjectMngDBIF), converting database records into asset objects and back. Nearly every method
 * that changes data first checks EnableUpdateDB, then checks name length, then calls `access`, and
 * on success calls SetProjectState(ProjectState.Updated). IDs are taken from GetNewId and handed
 * back through ReturnUsedId (and the sound and font variants) when an add fails or an object is
 * removed. Per-type creation and conversion go through the `assetFunc` table keyed by ObjectType.
 * The PG hierarchy of epoch, display set, window and composition is loaded to a chosen depth on
 * request. Subscribers are told about database conversion through the DB convert handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Objects.Asset;

using QuareTor.Objects.Layout;
using QuareTor.Objects.Project;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Resource;
namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// ProjectMngCoreクラス
    /// プロジェクトマネージャ機能を実装するクラス
    /// </summary>
    # region **** メソッドリスト ****
    // * <プロジェクトのオープン・クローズ・セーブ>
    // OpenProject
    // OpenProjectReadOnly
    // CloseProject
    // SaveProject
    // GetProjectState
    // ConvertState

    // * <フォルダの追加・更新・削除・取得>
    // AddFolder
    // SetFolder
    // RemoveFolder
    // GetFolder

    // * <映像アセットのCRUD>
    // AddAsset
    // RemoveAsset
    // GetAsset

    // * <音声アセットのCRUD>
    // AddAsset
    // RemoveSoundAsset
    // GetAsset

    // * <字幕アセットのCRUD>

    // * <フォントアセットのCRUD>
    // AddAsset
    // RemoveFontAsset
    // GetAsset

    // * <インタラクティブシナリオアセットのCRUD>

    // * <プレイリストのCRUD>
    // AddAsset

    // SetPlayList
    // GetPlayList

    // GetAssetList
    // ApplyPlayLists
    // GetCaptionAssetList
    // DefinePlayItem
    // RevokePlayItem
    // AddChapter
    // RemoveChapter
    // SpritChapter
    // MargeChapter
    // SetupMovieChapter
    // SetupNonMovieChapter
    // UpdateStreamData

    // * <タイトルアセットのCRUD>
    // GetAssetList
    // RemoveAsset
    // AddAsset(object assetClass)
    // AddAsset(long srcTitleId, long param, ref long id)
    // GetAsset
    // SetTitle
    // GetTitle
    // ResumeTitle
    // CorrectTitleComponentType
    // ChangeTitleComponentType
    // SplitTitle
    // UpdateEnableTitle

    // * <コンポーネントのCRUD>
    // PreAddComponent
    // AddComponent
    // ReplaceComponent
    // RenameComponent
    // SetComponent
    // GetComponent
    // GetComponents
    // GetComponentFilePath
    // GetComponent
    // AddPlayListComponent
    // RenamePlayList
    // RemoveComponent

    // * <プロジェクト情報管理>
    // SetProjectInfo
    // GetProjectInfo

    // * <PG管理>
    // GetPGInfo
    // GetPG
    // GetEpoch
    // AddPG
    // SetPG
    // RegetPGForConvert

    // * <ICS管理>
    // GetIcsInfo
    // AddIcs
    // SetIcs
    // GetIcs
    // CreateVirtualPackage
    // EditVirtualPackage

    // * <IcsThumbnail管理>
    // SetIcsThumbnail
    // GetIcsThumbnail

    // * <レイアウト管理>
    // UpdateLayoutFileListAsset
    // AddLayoutFile
    // SetLayoutFile
    // GetLayoutFileList
    // SetLayoutFileList
    // GetInterleaveGroupingAsset
    // SetInterleaveGroupingAsset
    // GetTitleInfoAsset
    // SetTitleInfoAsset
    // GetVirtualPackageAsset
    // SetVirtualPackageAsset
    // GetBindingUnitDataAsset
    // SetBindingUnitDataAsset
    // CreateMvcTitleInfoAsset

    // * <汎用技術><>
    // NewAsset
    // IsValidRootFolderId
    // assignNumByFolder
    // GetPreviousProject
    // SetPreviousProject
    // GetProjectList
    // GetAuthoringSystemType
    // AutoSplitTitle
    // RegetTitleComponent
    // MatchComponentData

    // * <タイムマップ管理>
    // UpdateTimemap
    // GetTimemap

    // * <GOP管理>
    // UpdateGopInfo
    // GetGopInfo

    // * <Index管理>
    // AddIndexFromTitle
    // AddIndexFromIcs
    // OpenIndex
    // ChangePlayback
    // SetPlayback
    // GetPlayback

    // * <サムネイル管理>
    // SetThumbnailFileEntry
    // GetThumbnailNameFromID
    // GetThumbnail

    // * <インタラクティブイベント管理>
    // AddIEvent
    // SetIEvent
    // GetIEvent
    // RemoveIEvent
    // AddPEvent
    // SetPEvent
    // GetPEvent
    // RemovePEvent

    // * <インタラクティブシナリオアセット管理>
    // AddBDJAsset
    // SetBDJAsset
    // GetBDJAsset
    // AddCommand
    // SetCommand
    // GetCommand
    // GetGoCommandStart
    // GetGoCommand
    // GetSubCommandStart
    // GetSubCommand
    // RemoveCommand

    // * <自動検出>
    // RemoveAutoDetectedComponents

    // * <クリップアセット管理>
    // GetClipInfo
    // GetClipInfoFromClipSid
    // SetClipInfo
    // AddClipInfo
    // ResetClipInfo

    // * <仮想参照PG管理>
    // AddVirtualReferenceQ
    // AddVirtualReferenceQAndReference
    // EditBindingUnitVirtualPackageThumbnail

    // * <サムネイル管理>
    // SetThumbnailFileEntry
    // GetThumbnailNameFromID

    // * <アセットブロック管理>
    // GetAssetBlock
    // GetAssetBlockFromObject
    // RemoveAssetBlock
    // SetAssetBlock

    // * <折り畳みフォルダ>
    // GetFolder
    // SetFolder

    #endregion **** メソッドリスト ****

    public partial class ProjectMngCore
    {
        const int OBJECT_NAME_MAX_LENTH = 256;
        protected const int UO_MASK_TABLE_NUM = 30;

        // Pmng DataAccess
        protected IProjectMngDBIF access = null;

        // キャッシュ用LayoutFileListAsset
        LayoutFileEntryListAsset m_layoutFileEntryListAsset = null;

        // TitleInfoAsset
        TitleInfoAsset m_titleInfoAsset = null;

        // VirtualPackageAsset
        VirtualPackageAsset m_virtualPackageAsset = null;

        // InterleaveGroupingAsset
        InterleaveGroupingAsset m_interleaveGroupingAsset = null;

        // BindingUnitDataAsset
        BindingUnitDataAsset m_bindingUnitDataAsset = null;

        // 仮想パック用LayoutFileEntryListAsset
        ProgressiveEntryListAsset m_progressiveEntryListAsset = null;

        // ProjectStateInfo
        protected ProjectStateInfo m_projectStateInfo;

        // Previous Project State
        protected ProjectStateInfo m_projectStateInfoRB;

        // Previous Project State（更新前の状態をＤＢに記録していないUndo／Redo操作に対するイベント用）
        protected ProjectStateInfo m_projectStateInfoBeginEvent;

        // 編集対象ファイルを開いたか？
        protected bool m_isProjectStateUpdatable;

        /// <summary>
        /// DataBase保存状態遷移イベント
        /// プロジェクト情報の更新状態の変化を通知するイベント。
        /// 当イベントはデータベースからプロジェクト情報を読み込む
        /// OpenProject()メソッドの呼び出し前に
        /// InterfaceClassで記述された関数を登録します。
        /// プロジェクト情報が更新されるたびに、登録された関数内の
        /// 処理が実行されます。
        /// 更新対象としては、フォルダ情報の登録・編集・削除や、
        /// ファイル情報の登録・編集・削除、プレイリスト情報の編集／削除、
        /// レイアウト情報の編集、字幕・メニュー情報の編集、
        /// 設定情報の編集などが上げられます。
        /// 逆に、フォルダ情報の参照／取得や、ファイル情報の
        /// 参照／取得などは対象となりません。
        /// </summary>
        private ProjectStateChangedHandler m_projectStateChangedHandler;
        /// <summary>
        /// Custom accessors wrap the private delegate field so that subscribing and unsubscribing
        /// are serialized; invoking the handlers is left to the code that reads
        /// m_projectStateChangedHandler.
        /// </summary>
        public event ProjectStateChangedHandler m_projectStateChangedEvent
        {
            // MethodImplOptions.Synchronized on an instance accessor takes a lock on this
            // instance, so concurrent += and -= on the delegate cannot lose each other's updates.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { m_projectStateChangedHandler += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { m_projectStateChangedHandler -= value; }
        }

        // 開いた当初のステートrevision
        protected int m_openStateRevision = 0;

        // Done/Undoの排除処理を
        protected bool m_isDoneRedoUndoExclusionEvent = false;

        // システム情報用クラス
        private AuthoringSystemInfoAccess systemInfoAccess = null;

        // AssetObject別の処理の一元化を目的として導入
        // List<string> newAssetFuncの関数登録で使用
        protected Hashtable assetFunc = null;

        #region UO_Mask処理で利用
        // テーブル毎のフィールドマスク関数テーブル
        protected struct UoMaskTableFunc
        {
            public string TableName;                // テーブル名
            public string SelectTableProc;          // マスク用の情報を取るテーブル
            public UoMaskFieldIdFunc IdFunc;        // テーブルからID・古いバージョンのマスク（任意）を得る関数
            public UoMaskFieldFunc MaskFieldFunc;   // テーブルから古いバージョンのマスク（任意）のみを得る関数（必要なければnull）
        }
        /// <summary>
        /// Stays null until something fills it; each entry pairs a table name with the functions
        /// used to read mask fields for that table.
        /// </summary>
        private UoMaskTableFunc[] m_uoMaskTableFunc = null;
        #endregion UO_Mask処理で利用

        /// <summary>
        /// Starts as Undefined and is not set anywhere in the code shown.
        /// </summary>
        private ProjectDBState m_projectDBState = ProjectDBState.Undefined;
        /// <summary>
        /// Starts false and is not changed anywhere in the code shown.
        /// </summary>
        private bool m_isConverted = false;
        /// <summary>
        /// DB変換メソッドの呼び出し処理の結果をUIに伝えるイベント
        /// </summary>
        private DBConvertHandler m_dbConvertHandler;

        /// <summary>
        /// DB Convert event
        /// </summary>
        public event DBConvertHandler m_dbConvertEvent
        {
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add { m_dbConvertHandler += value; }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove { m_dbConvertHandler -= value; }
        }

        // ロック対象ファイルのパス
        private string filePathToLock;

        // ロック用に開いたままにするファイル
        private FileStream fileKeepToLock;

        /// <summary>
        /// DBアクセスインタフェース
        /// </summary>
        public object ProjectMngDBIF
        {
            // Returns the access object typed as object, so callers must cast it to
            // IProjectMngDBIF; it is null until `access` has been assigned.
            get { return access; }
        }

        /// <summary>
        /// The method which calls the UI function.
        /// </summary>
        /// <param name="info">I concern to future information on project</param>
        /// <returns>Application result code thrown back from UI</returns>
        public AuthAppResult DBConvertProc(ProjectInfoAsset info)
        {
            // The handler's answer decides the result, so a subscriber can stop or allow the
            // conversion.
            AuthAppResult result;
            // If no subscriber is present, the method reports Success, so the conversion goes
            // ahead without asking anyone.
            if (m_dbConvertHandler != null)
            {
                // With several subscribers the multicast delegate calls each one in turn, and only
                // the last one's return value is kept.
                result = m_dbConvertHandler(info);
            }
            else
            {
                result = new AuthAppResult(AuthAppResultCode.Success);
            }
            return result;
        }
        /// <summary>
        /// Register DB Convert event
        /// </summary>
        /// <param name="handler">void type delegate method</param>
        public void RegisterDBConvertHandler(DBConvertHandler handler)
        {
            // Adds to the same delegate field that m_dbConvertEvent wraps, but does so directly
            // rather than through the Synchronized add accessor.
            m_dbConvertHandler += handler;
        }
        /// <summary>
        /// UnRegister DB Convert event
        /// </summary>
        /// <param name="handler">void type delegate method</param>
        public void UnRegisterDBConvertHandler(DBConvertHandler handler)
        {
            // Delegate subtraction removes the last matching registration; removing a handler that
            // was never added leaves the list unchanged.
            m_dbConvertHandler -= handler;
        }

        /// <summary>
        /// Defaults to false and is set only by the bool constructor.
        /// </summary>
        private bool m_isEnableTestOutput = false;

        /// <summary>
        /// Operating ture or false value
        /// </summary>
        public bool IsEnableTestOutput
        {
            // Read-only from outside; the value is fixed when the object is built.
            get { return m_isEnableTestOutput; }
        }
        /// <summary>
        /// Define if the test environment built or not. The true value is returned when the environment built not.
        /// </summary>
        /// <returns>Build the test environment or not</returns>
        public ProjectMngCore(bool isEnableTestOutput) : this()
        {
            // The parameterless constructor runs first through this(), so anything it sets up is
            // in place before the flag is stored.
            m_isEnableTestOutput = isEnableTestOutput;
        }

        /// <summary>
        /// InitLayoutInstance
        /// </summary>
        public void InitLayoutInstance()
        {
            //レイアウトファイルリスト
            m_layoutFileEntryListAsset = null;
            // タイトル情報ファイルのグルーピングアセット
            m_titleInfoAsset = null;
            // 仮想パック情報ファイルのグルーピングアセット
            m_virtualPackageAsset = null;
            // インタリーブドグルーピング情報ファイルのグルーピングアセット
            m_interleaveGroupingAsset = null;
            // BindingUnit情報ファイルのグルーピングアセット
            m_bindingUnitDataAsset = null;
            //PG仮想レイアウトファイルリスト
            m_progressiveEntryListAsset = null;
        }

        /// <summary>
        /// UpdateLayoutInstance
        /// </summary>
        private void UpdateLayoutInstance(ObjectType type, bool updateFlag)
        {
            // Only the three cached assets that carry an UpdateFlag are touched, and a cache that
            // is still null, for example after InitLayoutInstance, is skipped rather than created.
            switch (type)
            {
                // レイアウトファイル
                case ObjectType.LayoutFileEntryList:
                    if (m_layoutFileEntryListAsset != null)
                    {
                        m_layoutFileEntryListAsset.UpdateFlag = updateFlag;
                    }
                    break;

                // 仮想パック
                case ObjectType.VirtualPackage:
                    if (m_virtualPackageAsset != null)
                    {
                        m_virtualPackageAsset.UpdateFlag = updateFlag;
                    }
                    break;

                // グルーピング系
                case ObjectType.InterleaveGrouping:
                    if (m_interleaveGroupingAsset != null)
                    {
                        m_interleaveGroupingAsset.UpdateFlag = updateFlag;
                    }
                    break;

                // TitleInfo and BindingUnitData are matched so that they fall through to no
                // action, which is the same as for any type not listed here.
                case ObjectType.TitleInfo:
                case ObjectType.BindingUnitData:
                    break;
            }
        }

        #region **** プロジェクトのオープン・クローズ・セーブ ****
        ///////////////////////
        // プロジェクトのオープン・クローズ・セーブ
        ///////////////////////



        #endregion **** プロジェクトのオープン・クローズ・セーブ ****

        #region **** フォルダの追加・更新・削除・取得 ****
        ///////////////////////
        // フォルダの追加・更新・削除・取得
        ///////////////////////
        /// <summary>
        /// フォルダを新規作成。
        /// </summary>
        /// <param name="parentFolderID">新規フォルダが属するフォルダのID</param>
        /// <param name="name">フォルダ名</param>
        /// <returns>処理結果。作成したフォルダのIDは第３引数へ出力されます。</returns>
        public AuthAppResult AddFolder(long parentFolderId, string folderName, ref long id)
        {
            // Starts as Error so that every early return and every swallowed exception reports
            // failure unless SetFolder succeeds.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);
            // The out id is cleared first, so callers never see a stale value when the method
            // exits early.
            id = Constants.UNDEF_ID;

            // The updatable check and the name check both run before GetNewId, so a rejected call
            // does not use up an ID.
            if (!this.EnableUpdateDB)
            {
                appResult.Code = GetProjectDBStateErrorResultCode();
                return appResult;
            }

            if (IsNameTooLong(folderName))
            {
                appResult.Code = AuthAppResultCode.NameErrorTooLong;
                return appResult;
            }

            try
            {
                // The new folder's ID is taken from the ApplicationId numbering; the finally block
                // hands it back if the folder is not stored.
                id = GetNewId(NumberingType.ApplicationId);
                // A null or empty folderName falls back to this default name; any other name is
                // used as given.
                string name = "new folder";
                if (folderName != null && folderName != "")
                {
                    name = folderName;
                }
                Folder folder = new Folder(id, name);
                folder.ParentFolderID = parentFolderId;

                // SetFolder does the duplicate-name handling and the database write; it also
                // checks EnableUpdateDB again.
                appResult = SetFolder(folder);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs after success, after a failed SetFolder and after an exception; the empty
                // catch leaves appResult as Error in the last case, so the numbered ID is returned
                // here in both failure paths.
                if (appResult.IsResultSuccess == false)
                {
                    // SetFolder失敗の場合はノタメーションを戻す
                    ReturnUsedId(id);
                    // The caller receives UNDEF_ID whenever the folder was not stored, so a
                    // nonzero-looking id always means success.
                    id = Constants.UNDEF_ID;     // IDクリア
                }
            }

            return appResult;
        }

        /// <summary>
        /// フォルダ情報を登録情報を保存する。存在しない場合は登録も行う。
        /// </summary>
        /// <param name="folderAsset">フォルダ情報を含むオブジェクト</param>
        /// <returns>処理結果</returns>
        public AuthAppResult SetFolder(object folderAsset)
        {
            // Starts as Error, so only an explicit successful result from access or SetFolderProc
            // changes the outcome.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!this.EnableUpdateDB)
                {
                    appResult.Code = GetProjectDBStateErrorResultCode();
                    return appResult;
                }

                // An object that is not a Folder throws an InvalidCastException here; the catch
                // below turns it into a plain Error.
                Folder folder = (Folder)folderAsset;
                int sameNameNum = 0;

                if (IsNameTooLong(folder.Name))
                {
                    appResult.Code = AuthAppResultCode.NameErrorTooLong;
                    return appResult;
                }

                // Asks the database how many folders under the same parent clash with this name,
                // passing the folder's own ID; the count comes back through sameNameNum.
                appResult = access.GetSameNameFolderNum(folder.ID, folder.ParentFolderID, folder.Name, ref sameNameNum);
                if (appResult.IsResultSuccess)
                {
                    // Rather than rejecting a clash, the name gets the count appended; for example
                    // "Clips" with a count of 2 becomes "Clips(2)". The change is made on the
                    // passed object, so the caller's Folder keeps the new name.
                    if (sameNameNum != 0)
                    {
                        folder.Name = folder.Name + "(" + (sameNameNum).ToString() + ")";
                    }
                    // DB処理呼び出し
                    appResult = this.SetFolderProc(folder, folder.ParentFolderID);
                }
            }
            catch (Exception)
            {
                // Unlike RemoveFolder, every exception here is reported as the generic Error code
                // rather than being mapped.
                appResult.Code = AuthAppResultCode.Error;
            }
            return appResult;
        }

        /// <summary>
        /// フォルダを削除する。
        /// </summary>
        /// <param name="id">削除するフォルダID</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveFolder(long folderId)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    appResult.Code = GetProjectDBStateErrorResultCode();
                    return appResult;
                }

                // The database removes the folder; only after that succeeds is the ID handed back
                // and the project marked as changed.
                appResult = access.RemoveFolder(folderId);
                if (appResult.IsResultSuccess)
                {
                    // 作成したＩＤを再利用出来るように
                    ReturnUsedId(folderId);
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are mapped to a project manager result code rather than the generic
                // Error.
                appResult.Code = ConvertExceptionToPmngCode(ex);
            }

            return appResult;
        }

        /// <summary>
        /// 指定したフォルダIDのフォルダ情報を取得する
        /// </summary>
        /// <param name="folderId">フォルダID</param>
        /// <returns>フォルダ情報を含むオブジェクト。取得に失敗するとnullが返ります</returns>
        public object GetFolder(long folderId)
        {
            Folder folder = null;
            try 
            {
                // The cast expects the access layer to return a DbFolder; any other type throws,
                // and the catch turns that into null.
                DbFolder dbFolder = (DbFolder)access.GetFolder(folderId);
                // A missing record comes back as null and is passed on as null, so callers cannot
                // tell "not found" from a failure.
                if (dbFolder != null)
                {
                    // DBオブジェクト→Assetオブジェクトに変換
                    folder = ConvertToFolder(dbFolder);
                }
            }
            catch
            {
                // Every exception, including a failed conversion, gives null instead of
                // propagating.
                return null;
            }

            return folder;
        }

        // <summary>
        /// 指定したDbフォルダ情報を取得する
        /// </summary>
        /// <param name="folderId">フォルダID</param>
        /// <returns>フォルダ情報を含むオブジェクト。取得に失敗するとnullが返ります</returns>
        public object GetFolder(object dbFolder)
        {
            // Overload for a record already read from the database: it skips the lookup and only
            // converts. A long argument still resolves to the ID overload above.
            Folder folder = null;
            try
            {
                // Null input gives null; a non-DbFolder argument fails the cast and also gives
                // null through the catch.
                if (dbFolder != null)
                {
                    // DBオブジェクト→Assetオブジェクトに変換
                    folder = ConvertToFolder((DbFolder)dbFolder);
                }
            }
            catch
            {
                return null;
            }

            return folder;
        }
        /// <summary>
        /// フォルダ名を編集する。
        /// </summary>
        /// <param name="folderId">対象フォルダのID</param>
        /// <param name="folderName">フォルダ名</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RenameFolder(long folderId, string folderName)
        {
            // Starts as Error; it is replaced by the parent lookup result and then by the rename
            // result.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    appResult.Code = GetProjectDBStateErrorResultCode();
                    return appResult;
                }

                // Runs before any database call, so an over-long name is rejected without touching
                // the database.
                if (IsNameTooLong(folderName))
                {
                    appResult.Code = AuthAppResultCode.NameErrorTooLong;
                    return appResult;
                }

                // The parent must be known before the duplicate check, because clashes are only
                // looked for among siblings under the same parent.
                long parentFolderId = Constants.UNDEF_ID;
                // If the parent lookup fails, its failing result is returned as it stands and no
                // rename is attempted.
                appResult = access.GetParentFolderId(folderId, ref parentFolderId);
                if (appResult.IsResultSuccess)
                {
                    // 重複チェック
                    if (access.ContainsSameNameFolder(folderId, parentFolderId, folderName, true) == false)
                    {
                        // The parent ID is passed along with the new name; the project is marked
                        // as changed only when the rename succeeds.
                        appResult = access.RenameFolder(folderId, folderName, parentFolderId);
                        if (appResult.IsResultSuccess)
                        {
                            SetProjectState(ProjectState.Updated);
                        }
                    }
                    else
                    {
                        // 同名のフォルダが存在しています。
                        appResult.Code = AuthAppResultCode.NameErrorSameName;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any of the three database calls are mapped to a project manager
                // result code.
                appResult.Code = ConvertExceptionToPmngCode(ex);
            }

            return appResult;
        }

        /// <summary>
        /// フォルダを移動する。
        /// </summary>
        /// <param name="srcFolderId">移動もとのフォルダID</param>
        /// <param name="dstparentFolderId">移動先フォルダID</param>
        /// <returns>処理結果</returns>
        public AuthAppResult MoveFolder(long srcFolderId, long dstParentFolderId)
        {
            // Starts as Error, which is what an ID of -1 or -2 or a folder that cannot be found
            // will report.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!this.EnableUpdateDB)
                {
                    appResult.Code = GetProjectDBStateErrorResultCode();
                    return appResult;
                }

                // Both comparisons are always evaluated because of the non-short-circuit |, but
                // the result is the same as with ||: these two IDs are refused without any
                // database call.
                if ((srcFolderId == -1L) | (srcFolderId == -2L))
                {
                    return appResult;
                }

                // Loads the folder to get its name for the clash check; if GetFolder returns null
                // the method ends with Error.
                Folder folder = (Folder)GetFolder(srcFolderId);
                if (folder != null)
                {
                    // 重複チェック
                    if (access.ContainsSameNameFolder(srcFolderId, dstParentFolderId, folder.Name, false) == false)
                    {
                        // The move is done by the database; the project is marked as changed only
                        // on success.
                        appResult = access.MoveFolder(srcFolderId, dstParentFolderId);
                        if (appResult.IsResultSuccess)
                        {
                            SetProjectState(ProjectState.Updated);
                        }
                    }
                    else
                    {
                        // 同名のフォルダが存在しています。
                        appResult.Code = AuthAppResultCode.MoveErrorSameNameObject;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are mapped to a project manager result code.
                appResult.Code = ConvertExceptionToPmngCode(ex);
            }
            return appResult;
        }
        #endregion **** フォルダの追加・更新・削除・取得 ****

        #region **** 子要素の取得 ****
        ///////////////////////
        // 指定したフォルダ内のオブジェクトを得る
        ///////////////////////
        /// <summary>
        /// 指定したフォルダ内で、指定したタイプのオブジェクトをArraylistに格納して返す
        /// </summary>
        /// <param name="eType">対象オブジェクトタイプ</param>
        /// <param name="parentFolderId">親フォルダID（指定なしは-1）</param>
        /// <returns></returns>
        public ArrayList GetChildObjects(EditorType editorType, long parentFolderId)
        {
            // Items that cannot be turned into assets are left out, so the list can be shorter
            // than the database result.
            ArrayList retArry = new ArrayList();
            try
            {
                // The database chooses the children by editor type and parent; the loop below only
                // converts them.
                ArrayList dbObjects = access.GetChildObjects(editorType, parentFolderId);

                // dbオブジェクト -> Assetに変換
                for (int i = 0; i < dbObjects.Count; i++)
                {
                    object retAsset = null;
                    // Entries that do not implement IDbDataObject are skipped without error.
                    if (dbObjects[i] is IDbDataObject)
                    {
                        retAsset = null;
                        // Each database type code chooses its converter; a code with no case
                        // leaves retAsset null, so that child is dropped.
                        switch (((IDbDataObject)dbObjects[i]).GetDataObjectType())
                        {
                            case Constants.DB_FOLDER:
                                retAsset = ConvertToFolder((DbFolder)dbObjects[i]);
                                break;

                            case Constants.DB_SOUND:
                            case Constants.DB_VIDEO:
                            case Constants.DB_FONT:
                            case Constants.DB_UOMASK:
                            case Constants.DB_SUBTITLE:
                                // Media, font, mask and subtitle records all become generic
                                // asset blocks.
                                retAsset = ConvertToAssetBlock(dbObjects[i]);
                                break;

                            // Playlists, titles, clip info and BDJ objects are loaded again by ID
                            // through their own getters instead of being converted from the record
                            // already in hand.
                            case Constants.DB_PLAYLIST:             // プレイリスト
                                retAsset = GetPlayList(((IDbDataObject)dbObjects[i]).GetId());
                                break;

                            case Constants.DB_TITLE:
                                retAsset = GetTitle(((IDbDataObject)dbObjects[i]).GetId());
                                break;

                            case Constants.DB_CLIP_INFO:     // クリップ情報
                                retAsset = GetClipInfo(((IDbDataObject)dbObjects[i]).GetId());
                                break;

                            case Constants.DB_BDJ:     // BDJ
                                retAsset = GetBDJObject(((IDbDataObject)dbObjects[i]).GetId());
                                break;
                        }

                        // A null from any converter or getter is not added, so the result never
                        // contains null entries.
                        if (retAsset != null)
                        {
                            retArry.Add(retAsset);
                        }
                    }
                }
            }
            catch
            {
                // Any exception throws away the partial list and gives null, so callers must tell
                // null (failure) apart from an empty list (no children).
                return null;
            }
            return retArry;
        }

        ///////////////////////
        // 指定したフォルダ内のアセットを得る
        ///////////////////////
        
        /// <summary>
        /// 指定したフォルダ内で、指定したタイプのデータIDをArraylistに格納して返す
        /// </summary>
        /// <param name="eType">対象オブジェクトタイプ</param>
        /// <param name="editorType">対象エディタ（オブジェクトタイプの一部を一時的に他の区分として使うので、別引数として送る）</param>
        /// <param name="parentFolderId">親フォルダID（指定なしは-1）</param>
        /// <returns></returns>
        public ArrayList GetChildIDListInParent(long parentId, bool isFolder, ObjectType[] childTypes)
        {
            // Reads every child ID under the parent; isFolder is passed through to the database
            // query.
            ArrayList idAry = access.GetChildIDListInParent(parentId, isFolder);
            // A null type filter returns the database list as it stands, with no type lookups.
            if (childTypes == null)
            {
                return idAry;
            }

            ArrayList retAry = new ArrayList();

            // Duplicate types are dropped before filtering; an empty childTypes array makes the
            // result empty.
            ArrayList typesAry = new ArrayList(); 
            foreach (ObjectType type in childTypes)
            {
                if (!(typesAry.Contains(type)))
                {
                    typesAry.Add(type);
                }
            }

            // The foreach casts each element to long, so every entry from access must be a boxed
            // long; this method has no try, so a bad entry throws to the caller.
            foreach (long id in idAry)
            {
                // Looks up the type once for each child ID. For example, with IDs 10, 11 and 12
                // where only 11 is Video and the filter is {Video}, the result is [11].
                ObjectType objType = GetObjectType(id);
                if (typesAry.Contains(objType))
                {
                    retAry.Add(id);
                }
            }
            return retAry;
        }
        #endregion **** 子要素の取得 ****

        /// <summary>
        /// AddPMAsset(=背景) or AddEMAssetから呼ばれた際の汎用処理
        /// </summary>
        /// <param name="assetClass"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public AuthAppResult AddAsset(object assetClass, bool isSetUniqueAssetName, bool isNeedPathCheck, ref long id)
        {
            // Starts as Error; the early returns and the catch return it unchanged.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            // Both start undefined and are numbered only for a sound asset, or for a font asset
            // whose ID is unset; the catch hands both back whatever they hold.
            long soundID = Constants.UNDEF_ID;
            long fontFileNameID = Constants.UNDEF_ID;

            try
            {
                // Checked before any numbering, so a refused call takes no sound or font ID.
                if (!this.EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // 名前の長さチェック
                if (IsNameTooLong(((IAssetObject)assetClass).Name))
                {
                    ret.Code = AuthAppResultCode.NameErrorTooLong;
                    return ret;
                }

                // 音声
                if (assetClass is SoundAsset)
                {
                    // ID取得
                    soundID = GetNewId(NumberingType.SoundID);
                    ((SoundAsset)assetClass).SoundID = (uint)soundID;
                }
                // フォント
                else if (assetClass is FontAsset)
                {
                    // A new FontFileNameID is taken only when the field holds 0xFFFFFFFF; any
                    // other value is kept as supplied.
                    if (((FontAsset)assetClass).FontFileNameID == 0xFFFFFFFF)
                    {
                        // ID取得
                        fontFileNameID = GetNewId(NumberingType.FontFileNameID);
                        ((FontAsset)assetClass).FontFileNameID = (uint)fontFileNameID;
                    }
                }

                // ここで、DBに登録
                IAssetObject iAsset = (IAssetObject)assetClass;

                // The asset must already carry its ID, for example one assigned by NewAsset,
                // because this method does not number it.
                id = iAsset.ID;

                // For most types the asset's parent object is the scope used for unique names.
                Boolean bNeedParentId = false;
                long parentId = iAsset.ParentObjectID;
                ObjectType objecttype = iAsset.ObjectType;
                // For these six media types the parent folder is used instead, and bNeedParentId
                // tells the unique-name helpers so.
                switch (objecttype)
                {
                    case ObjectType.Video:
                    case ObjectType.PG:
                    case ObjectType.IG:
                    case ObjectType.TextST:
                    case ObjectType.Font:
                    case ObjectType.Sound:
                         bNeedParentId = true;
                        parentId = iAsset.ParentFolderID;
                        break;
                }

                // User要求で背景にもユニークな名前の強制＝trueで通過 background or text subtitle
                if (isSetUniqueAssetName)
                {
                    // Starts from the current name; SetUniqueAssetName may rewrite it through the
                    // ref argument.
                    string uniqueAssetName = iAsset.Name;
                    Boolean bResult = false;
                    objecttype = iAsset.ObjectType;
                    switch (objecttype)
                    {
                        case ObjectType.PG:
                        case ObjectType.IG:
                        case ObjectType.TextST:
                            // PG, IG and TextST assets are renamed only when their name differs
                            // from the one stored for the same ID, so re-adding an asset with an
                            // unchanged name keeps it as it is.
                            if (!iAsset.Name.Equals(access.GetObjectName(iAsset.ID)))
                            {                                
                                // The path-checking variant gets the whole asset object and
                                // applies its changes itself, while the other variant returns the
                                // name through a ref argument.
                                if (isNeedPathCheck)
                                {
                                    bResult = SetUniqueAssetNameAndFilePath(assetClass, parentId, bNeedParentId);
                                }
                                else
                                {
                                    bResult = SetUniqueAssetName(iAsset.ID, parentId, bNeedParentId, ref uniqueAssetName);
                                    // The unique name is copied back only when the helper reports
                                    // success and the object is an AbstractAsset; otherwise the
                                    // name stays as it was.
                                    if (bResult && assetClass is AbstractAsset)
                                    {
                                        ((AbstractAsset)assetClass).Name = uniqueAssetName;
                                    }
                                }
                            }
                            break;

                        // Every other type always goes through unique-name assignment when
                        // isSetUniqueAssetName is true.
                        default:
                            bResult = SetUniqueAssetName(iAsset.ID, parentId, bNeedParentId, ref uniqueAssetName);
                            if (bResult && assetClass is AbstractAsset)
                            {
                                ((AbstractAsset)assetClass).Name = uniqueAssetName;
                            }
                            break;
                    }

                    // アセットを直す毎に、UniqueAssetName以降の判定を掛けなおす必要あり
                    if (bResult && IsNameTooLong(((IAssetObject)assetClass).Name))
                    {
                        ret.Code = AuthAppResultCode.NameErrorTooLong;
                        return ret;
                    }
                }

                // SetAssetSequence writes the asset; the project is marked as changed only if it
                // succeeds.
                ret = SetAssetSequence(assetClass);
                if (ret.IsResultSuccess)
                {
                    SetProjectState(ProjectState.Updated);
                }
                else
                {
                    // On a failed write the caller gets UNDEF_ID, and any sound or font ID taken
                    // above stays reserved on this path.
                    id = Constants.UNDEF_ID;
                    return ret;
                }
            }
            catch (Exception)
            {
                // Numbered sound and font IDs are handed back only when an exception is thrown;
                // the database write may or may not have happened.
                ReturnUsedSoundID(soundID);
                ReturnUsedFontFileNameID(fontFileNameID);

                id = Constants.UNDEF_ID;
                return ret;
            }

            return ret;
        }

        #region **** 映像アセットのCRUD ****
        ///////////////////////
        // 映像アセットのCRUD
        ///////////////////////

        /// <summary>
        /// 映像を新規作成する。
        /// </summary>
        /// <param name="codingType">コーディングタイプ</param>
        /// <param name="bVirtual">仮想映像かどうか</param>
        /// <returns>映像アセットのクラス</returns>
        public AuthAppResult NewAsset(ObjectType objectType, CodingType codingType, bool isVirtual, string filePath, object param, ref object assetClass)
        {
            // Starts as Error; only a successful ReadFile, or having no file to read, changes it.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            // Kept outside the try so that the catch can hand back whatever ID was taken.
            long id = Constants.UNDEF_ID;
            try
            {
                if (!this.EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // The ID is taken before the factory runs, because the factory builds the asset
                // around it.
                id = GetNewId(NumberingType.ApplicationId);

                // A Hashtable indexer returns null for a missing key, so an ObjectType with no
                // registered AssetFunc skips creation.
                object _cla = assetFunc[objectType];
                if (_cla != null)
                {
                    // The registered factory builds the asset from the coding type, the virtual
                    // flag, the file path and the new ID.
                    assetClass = ((AssetFunc)_cla).NewFunc(codingType, isVirtual, filePath, id);
                }

                // When no factory ran, assetClass still holds whatever the caller passed in
                // through ref.
                if (assetClass != null)
                {
                    // param is used only for a VideoAsset, where it must be a VideoType; a value
                    // of another type makes the cast throw and ends in the catch.
                    if (assetClass is VideoAsset && param != null)
                    {
                        ((VideoAsset)assetClass).VideoType = (VideoType)param;
                    }
                    // With a file path, the result of reading the file becomes the method's
                    // result; without one, creation alone counts as Success.
                    if (filePath != null)
                    {
                        ret = ((AbstractAsset)assetClass).ReadFile(filePath);
                    }
                    else
                    {
                        ret.Code = AuthAppResultCode.Success;
                    }
                }
                else
                {
                    // No asset was produced, so the ID is handed back and the result stays Error.
                    ReturnUsedId(id);
                }
            }
            catch 
            {
                // これまでに取得したノタメーションを返却する
                ReturnUsedId(id);
                // Any exception hands back the ID and returns Error.
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 映像を削除する。
        /// </summary>
        /// <param name="videoId">映像ID</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveAsset(long assetId, ObjectType objectType)
        {
            // Starts as Error; it is replaced by the database result.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!this.EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // The database removes the asset of the given type; the ID is handed back and the
                // project marked as changed only on success.
                ret = access.RemoveAsset(assetId, objectType);
                if (ret.IsResultSuccess)
                {
                    // 作成したＩＤを再利用出来るように
                    ReturnUsedId(assetId);
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are mapped to a project manager result code.
                ret.Code = ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }
        #endregion **** 映像アセットのCRUD ****

        ///////////////////////
        // ODSの一括削除
        ///////////////////////
        
        /// <summary>
        /// どこからも参照されていないODSを一括削除する。
        /// </summary>
        /// <returns>何も返しません</returns>
        public void RemoveUnreferencedODS()
        {
            // When the database cannot be updated this returns silently, and the caller gets no
            // result either way.
            if (!this.EnableUpdateDB)
            {
                return;
            }

            // This method has no try, so exceptions from the database reach the caller, and the
            // project state is not marked as changed here.
            access.RemoveUnreferencedODS();
        }

        #region **** 音声アセットのCRUD ****
        ///////////////////////
        // 音声アセットのCRUD
        ///////////////////////

        /// <summary>
        /// 音声アセットを削除する。
        /// </summary>
        /// <param name="assetId">アセットID</param>
        /// <param name="soundId">音声ID</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveSoundAsset(long assetId, long soundId)
        {
            // Starts as Error; it is replaced by the database result.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // The type is fixed to Sound, so assetId must name a sound asset.
                ret = access.RemoveAsset(assetId, ObjectType.Sound);
                if (ret.IsResultSuccess)
                {
                    // 作成したＩＤを再利用出来るように
                    ReturnUsedId(assetId);
                    // The caller must supply the asset's matching sound ID, because it is handed
                    // back as given, without reading it from the database.
                    ReturnUsedSoundID(soundId);

                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are mapped to a project manager result code.
                ret.Code = ConvertExceptionToPmngCode(ex);
            }

            return ret;
        }
        #endregion **** 音声アセットのCRUD ****

        #region **** フォントアセットのCRUD ****
        ///////////////////////
        // フォントアセットのCRUD
        ///////////////////////

        /// <summary>
        /// フォントアセットを削除する。
        /// </summary>
        /// <param name="soundId">アセットID</param>
        /// <param name="fontFileNameId">FontFileNameID</param>
        /// <returns>処理結果</returns>
        public AuthAppResult RemoveFontAsset(long assetId, long fontFileNameId)
        {
            // Starts as Error; it is replaced by the database result.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!this.EnableUpdateDB)
                {
                    ret.Code = GetProjectDBStateErrorResultCode();
                    return ret;
                }

                // The type is fixed to Font, so assetId must name a font asset.
                ret = access.RemoveAsset(assetId, ObjectType.Font);
                if (ret.IsResultSuccess)
                {
                    // 作成したＩＤを再利用出来るように
                    ReturnUsedId(assetId);
                    // The caller must supply the font's FontFileNameID; it is handed back as given
                    // alongside the asset ID.
                    ReturnUsedFontFileNameID(fontFileNameId);

                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are mapped to a project manager result code.
                ret.Code = ConvertExceptionToPmngCode(ex);
            }
            return ret;
        }
        #endregion **** フォントアセットのCRUD ****

        #region **** アセットの取得 ****
        ///////////////////////
        // アセットの取得
        ///////////////////////

        /// <summary>
        /// 指定したIDのアセットを取得する。
        /// </summary>
        /// <param name="assetId">アセットID</param>
        /// <param name="objectType">オブジェクトタイプ（未定義の場合はIDから判定）</param>
        /// <returns>アセット。取得に失敗するとnullが返ります</returns>
        public object GetAsset(long assetId, ObjectType objectType)
        {
            // Stays null when the type cannot be resolved or no converter is registered.
            object asset = null;
            try
            {
                // Passing Unknown makes the database work out the type from the ID, which costs
                // one extra query.
                if (objectType == ObjectType.Unknown)
                {
                    objectType = access.GetObjectTypeFromID(assetId);
                }
                // If the type is still Unknown after the lookup, no record is read and the method
                // returns null.
                if (objectType != ObjectType.Unknown)
                {
                    object dbObject = access.GetAsset(assetId, objectType);
                    // The converter is chosen from assetFunc by ObjectType; a type with no entry
                    // gives null even when the record exists.
                    object _cla = assetFunc[objectType];
                    if (_cla != null)
                    {
                        asset = ((AssetFunc)_cla).GetFunc(dbObject);
                    }
                }
            }
            catch
            {
                // Any exception gives null, so null covers "not found", "no converter" and
                // "failed".
                return null;
            }
            return asset;
        }

        /// <summary>
        /// 指定した階層まで子要素を含めてアセットを取得する。
        /// </summary>
        /// <param name="assetId">アセットID</param>
        /// <param name="objectType">オブジェクトタイプ</param>
        /// <param name="nestLevel">子要素を取得する階層数</param>
        /// <returns>アセット</returns>
        public object GetAssetWithInstance(long assetId, ObjectType objectType, int nestLevel)
        {
            // This method has no try around this call, so database exceptions reach the caller,
            // unlike in GetAsset.
            object dbObject = access.GetAsset(assetId, objectType);
            switch (objectType)
            {
                // The nesting depth falls by one at each step. For example, with nestLevel 3 a PG
                // loads its epochs at 2, they load their display sets and windows at 1, and the
                // display sets load their compositions at 0; with nestLevel 2 the display sets
                // come back without compositions.
                case ObjectType.PG:
                    {
                        DbPresentationGraphics dbPg = dbObject as DbPresentationGraphics;
                        PGAsset pgAsset = ConvertToAssetPg(dbPg);
                        // The epoch list is cleared and rebuilt only when the depth allows, so at
                        // level 0 the PG is returned without loaded epochs.
                        if (pgAsset != null && nestLevel > 0)
                        {
                            ((GraphBaseAsset)pgAsset).ClearEpochs();
                            foreach (long epochId in dbPg.GetEpochIdList())
                            {
                                ((GraphBaseAsset)pgAsset).AddEpoch((IGPGEpoch)GetAssetWithInstance(epochId, ObjectType.PGEpoch, nestLevel - 1));
                            }
                        }
                        return pgAsset;
                    }

                case ObjectType.PGEpoch:
                    {
                        DbPgEpoch dbEpoch = dbObject as DbPgEpoch;
                        // The epoch is converted from its record; its children are filled in only
                        // when nestLevel is above 0.
                        PGEpoch epoch = (PGEpoch)GetPgEpoch(dbEpoch);
                        if (epoch != null && nestLevel > 0)
                        {
                            ((IGPGEpoch)epoch).ClearDisplaySets();
                            epoch.ClearWindows();
                            foreach (long displaySetId in dbEpoch.GetDisplaySetIdList())
                            {
                                ((IGPGEpoch)epoch).AddDisplaySet((IGPGDisplaySet)GetAssetWithInstance(displaySetId, ObjectType.PGDisplaySet, nestLevel - 1));
                            }
                            // Windows are leaves, so they are fetched with GetAsset and do not use
                            // up nesting depth.
                            foreach (long windowId in dbEpoch.GetWindowIdList())
                            {
                                epoch.AddWindow((Window)GetAsset(windowId, ObjectType.IGPGWindow));
                            }
                        }
                        return epoch;
                    }

                case ObjectType.PGDisplaySet:
                    {
                        DbPgDisplaySet dbDisplaySet = dbObject as DbPgDisplaySet;
                        PGDisplaySet displaySet = (PGDisplaySet)GetPgDisplaySet(dbDisplaySet);
                        // Compositions are added only when nestLevel is above 0; otherwise the
                        // display set is returned without them.
                        if (displaySet != null && nestLevel > 0)
                        {
                            displaySet.ClearCompositionObjects();
                            foreach (long compositionId in dbDisplaySet.GetCompositionObjectIdList())
                            {
                                // Compositions are leaves, fetched directly by ID with GetAsset.
                                displaySet.AddCompositionObject((CompositionObject)GetAsset(compositionId, ObjectType.IGPGCompositionObject));
                            }
                        }
                        return displaySet;
                    }

                // Windows and composition objects have no children, so they are converted directly
                // whatever nestLevel is.
                case ObjectType.IGPGWindow:
                    {
                        DbWindow dbWindow = dbObject as DbWindow;
                        return (Window)GetWindow(dbWindow);
                    }

                case ObjectType.IGPGCompositionObject:
                    {
                        DbComposition dbComposition = dbObject as DbComposition;
                        return (CompositionObject)GetCompositionObject(dbComposition);
                    }

                // Other types use the same assetFunc converter as GetAsset, with nestLevel ignored
                // and any exception turned into null.
                default:
                    {
                        object asset = null;
                        try
                        {
                            object _cla = assetFunc[objectType];
                            if (_cla != null)
                            {
                                asset = ((AssetFunc)_cla).GetFunc(dbObject);
                            }
                        }
                        catch
                        {
                            asset = null;
                        }
                        return asset;
                    }
            }
        }

        /// <summary>
        /// 子要素が未取得のアセットについて、子要素を取得し直す。
        /// </summary>
        /// <param name="iAsset">対象アセット</param>
        /// <param name="isRecursive">孫要素以下も取得するかどうか</param>
        /// <returns>常にtrue</returns>
        public bool FetchAssetWithInstance(IAssetObject iAsset, bool isRecursive)
        {
            // Fetches children only when the check below finds them missing; otherwise the asset
            // is left as it is.
            if (IsNeedFetchAssetWithInstance(iAsset, isRecursive))
            {
                // The depth is passed to the children without being reduced first. For a PG with
                // isRecursive false, epochs load at 1 and their display sets at 0, so two levels
                // fill without compositions; with true, the depth of 3 reaches compositions.
                int nestLevel = 1;
                if (isRecursive)
                {
                    nestLevel = 3;
                }

                // Reads the asset's own record again to get the current child ID lists.
                object dbObject = access.GetAsset(iAsset.ID, iAsset.ObjectType);
                switch (iAsset.ObjectType)
                {
                    case ObjectType.PG:
                        {
                            DbPresentationGraphics dbPg = dbObject as DbPresentationGraphics;
                            // The children are rebuilt inside the caller's own instance, so every
                            // existing reference to it sees the refreshed children.
                            PGAsset pgAsset = iAsset as PGAsset;
                            ((GraphBaseAsset)pgAsset).ClearEpochs();
                            foreach (long epochId in dbPg.GetEpochIdList())
                            {
                                ((GraphBaseAsset)pgAsset).AddEpoch((IGPGEpoch)GetAssetWithInstance(epochId, ObjectType.PGEpoch, nestLevel));
                            }
                        }
                        break;

                    case ObjectType.PGEpoch:
                        {
                            DbPgEpoch dbEpoch = dbObject as DbPgEpoch;
                            PGEpoch epoch = iAsset as PGEpoch;
                            ((IGPGEpoch)epoch).ClearDisplaySets();
                            epoch.ClearWindows();
                            foreach (long displaySetId in dbEpoch.GetDisplaySetIdList())
                            {
                                ((IGPGEpoch)epoch).AddDisplaySet((IGPGDisplaySet)GetAssetWithInstance(displaySetId, ObjectType.PGDisplaySet, nestLevel));
                            }
                            foreach (long windowId in dbEpoch.GetWindowIdList())
                            {
                                epoch.AddWindow((Window)GetAsset(windowId, ObjectType.IGPGWindow));
                            }
                        }
                        break;

                    case ObjectType.PGDisplaySet:
                        {
                            DbPgDisplaySet dbDisplaySet = dbObject as DbPgDisplaySet;
                            PGDisplaySet displaySet = iAsset as PGDisplaySet;
                            // The composition list is cleared before it is refilled, so running
                            // this again does not duplicate entries.
                            displaySet.ClearCompositionObjects();
                            foreach (long compositionId in dbDisplaySet.GetCompositionObjectIdList())
                            {
                                displaySet.AddCompositionObject((CompositionObject)GetAsset(compositionId, ObjectType.IGPGCompositionObject));
                            }
                        }
                        break;
                }
            }
            // Returns true whether or not anything was fetched, so the return value carries no
            // information.
            return true;
        }

        /// <summary>
        /// 子要素の取得し直しが必要かどうかを判定する。
        /// </summary>
        /// <param name="iAsset">対象アセット</param>
        /// <param name="isRecursive">孫要素以下も判定するかどうか</param>
        /// <returns>取得し直しが必要ならtrue</returns>
        private bool IsNeedFetchAssetWithInstance(IAssetObject iAsset, bool isRecursive)
        {
            // Types not listed below never need a refetch, so FetchAssetWithInstance leaves them
            // alone.
            bool isNeed = false;
            switch (iAsset.ObjectType)
            {
                case ObjectType.PG:
                    {
                        PGAsset pgAsset = (PGAsset)iAsset;
                        // The cast above throws if ObjectType says PG but the object is not a
                        // PGAsset.
                        if (!pgAsset.HasValidEpochs)
                        {
                            isNeed = true;
                        }
                        else if (isRecursive && ((GraphBaseAsset)pgAsset).NumberOfEpochs > 0)
                        {
                            // In recursive mode only the first epoch is examined, and its state is
                            // taken as standing for every epoch.
                            isNeed = IsNeedFetchAssetWithInstance((IAssetObject)((GraphBaseAsset)pgAsset).Epochs[0], isRecursive);
                        }
                    }
                    break;

                case ObjectType.PGEpoch:
                    {
                        PGEpoch epoch = (PGEpoch)iAsset;
                        // Either child list being invalid is enough to need a refetch; windows are
                        // checked only at this level.
                        if (!epoch.HasValidDisplaySets || !epoch.HasValidWindows)
                        {
                            isNeed = true;
                        }
                        else if (isRecursive && ((IGPGEpoch)epoch).NumberOfDisplaySets > 0)
                        {
                            // As with epochs, only the first display set is examined when
                            // recursing.
                            isNeed = IsNeedFetchAssetWithInstance((IAssetObject)((IGPGEpoch)epoch).DisplaySets[0], isRecursive);
                        }
                    }
                    break;

                case ObjectType.PGDisplaySet:
                    {
                        PGDisplaySet displaySet = (PGDisplaySet)iAsset;
                        // Display sets are the deepest level checked; compositions have no further
                        // children to test.
                        if (!displaySet.HasValidCompositions)
                        {
                            isNeed = true;
                        }
                    }
                    break;
            }
            return isNeed;
        }
        #endregion **** アセットの取得 ****

        #region **** プレイリストのCRUD ****
        //*************************
        // プレイリスト関連
        //*************************

        //追加、取得はジェネリック処理で処理します。							

        #endregion **** プレイリストのCRUD ****

        #region **** タイトルアセットのCRUD ****
        ///////////////////////
        // タイトルアセットのCRUD
        ///////////////////////

        #endregion **** タイトルアセットのCRUD ****

        #region **** コンポーネントのCRUD ****
        ///////////////////////
        // コンポーネントのCRUD
        ///////////////////////

        #endregion **** コンポーネントのCRUD ****

        #region **** ＩＣＳ管理 ****
        ///////////////////////
        // ＩＣＳ管理
        ///////////////////////

        #endregion **** ＩＣＳ管理 ****

        #region **** IcsThumbnail管理 ****
        ///////////////////////
        // IcsThumbnail管理
        ///////////////////////

        #endregion **** IcsThumbnail管理 ****

        #region **** レイアウト管理 ****
        //////////////////
        // レイアウト管理
        //////////////////
        #endregion **** レイアウト管理 ****

        #region **** 汎用技術 ****
        //////////////////
        // 汎用技術
        //////////////////

        ///////////////////////
        // フォルダの折畳み
        ///////////////////////


        #endregion **** 汎用技術 ****

#region **** タイムマップ管理 ****
////////////////////////
//  タイムマップ管理
////////////////////////

#endregion **** タイムマップ管理 ****
#region **** GOP管理 ****
///////////////////////
// GOP管理
///////////////////////

#endregion **** GOP管理 ****

//////////////////
// Index管理
//////////////////

//////////////////
// 汎用技術
//////////////////
        ///////////////
        // クリップアセット管理
        ///////////////

#region **** 仮想参照PG管理 ****
////////////////////
// 仮想参照PG管理
////////////////////

#endregion **** 仮想参照PG管理 ****

#region **** サムネイル管理 ****
///////////////////////
// サムネイル管理
///////////////////////

#endregion **** サムネイル管理 ****

#region **** アセットブロック管理 ****
////////////////////////////
// アセットブロック管理
////////////////////////////

#endregion **** アセットブロック管理 ****

#region **** BindingUnit管理 ****
////////////////////////////
// BindingUnit管理
////////////////////////////

#endregion **** BindingUnit管理 ****
    }
}
