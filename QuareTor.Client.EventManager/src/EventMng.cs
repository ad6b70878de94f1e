/*
 * Handles edits to the project database for folders, assets, subtitle graphics, playlists, play
 * items, clips, sub-paths and chapter marks. Each public add or update method first checks that
 * the project can be updated and sets up rollback info for the object type. It then makes the
 * change through ProjectMng or a per-call editor engine. On success it reads the old revision,
 * commits, records an undo/redo event in OperateMng with both revisions, and queues a BC
 * notification. On failure it calls RollBackSequence and then DiscardChanges. The constructor
 * starts the BC thread and creates OperateMng. Suspend and resume switch queueing on both
 * together.
 */
using QuareTor.Common;
using QuareTor.Objects;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Engine;
using QuareTor.Engine.Data;
using QuareTor.Engine.Stream;
using QuareTor.Engine.Menu;
using QuareTor.Engine.Scenario;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Common;
using QuareTor.External.SimulatorProgressBar;
using QuareTor.External.SimulatorDataEngine;
using QuareTor.Resource;
using QuareTor.Library;
using QuareTor.UI.Log;
using QuareTor.Common.CopyCutPaste;
using System.Collections;
using QuareTor.Engine.SubTitle;


namespace QuareTor.Client.EventManager
{
	/// <summary>
	/// Summary description for EventManager.
	/// </summary>
	public partial class EventMng
	{
		// オブジェクト名が長すぎる場合のエラーコード
		private const int TooBigObjectNameErrorCode = -201;
		// クリップに割り当てるストリーム種別の数
		private const int ClipStreamTypeCount = 7;

		/// <summary>
		/// Shared project controller: every method here reads its Revision, commits or rolls back
		/// through it, and hands it to each editor engine it creates.
		/// </summary>
		protected ProjectMng m_prgMng;
		protected BCThread m_bcThread;
		protected string m_saveFilePath;
		protected BCThread.BCCompletionHandler m_bcCompletionHandler;
		protected BCThread.BCQueueCompletionHandler m_bcQueueCompletionHandler;
		protected OperateMng m_operateMng;
		/// <summary>
		/// Set only by SuspendBCEvent and cleared only by ResumeBCEvent; it tells SuspendBCEvent
		/// whether queueing is already paused.
		/// </summary>
		protected bool m_bcEventSuspended;
		/// <summary>
		/// These three lists are created empty in the constructor and are not touched by the
		/// methods in this file.
		/// </summary>
		protected ArrayList m_removeAssetBcList;
		protected ArrayList m_removeFolderBcList;
		protected ArrayList m_updateBcList;
		protected AuthAppUIType m_uiType;
		protected DeleteReferencedObjectDlg m_deleteRefObjDlg;
		private bool m_isClearEventAfterProjectUpdate;
		private IAppCenter m_iApp;
		private bool m_isUndoValid;
		private bool m_isRedoValid;
		private UndoRedoStateChangedHandler m_undoRedoStateChangedHandler;
		/// <summary>
		/// The flags below start false: three are set again in the constructor, two only here by
		/// their initializers.
		/// </summary>
		protected bool m_isNeedSaveProject = false;
		private bool m_isDuringScenarioUnitEvent = false;
		private bool m_isSuspendDBAccept = false;
		private bool m_isNeedDBAccept = false;
		private bool m_CanUndoRedo = false;

		/// <summary>
		/// イベント管理クラスのコンストラクタ
		/// </summary>
		/// <param name="prgMng">プロジェクト制御クラスのインスタンス</param>
		public EventMng(ProjectMng prgMng, IAppCenter iApp)
		{
			m_prgMng = prgMng;
			m_iApp = iApp;	// IAppCenterのインスタンスの保持
			m_saveFilePath = null;
			// This delegate is built here, but only the queue-completion handler is registered
			// with the thread below.
			m_bcCompletionHandler = new BCThread.BCCompletionHandler(BCThread_m_bcCompletionEvent);
			m_bcThread = new BCThread();
			m_bcQueueCompletionHandler = new BCThread.BCQueueCompletionHandler(
				BCThread_m_bcQueueCompletionEvent);
			// The handler is registered before StartThread, so it is already in place when the
			// thread begins running.
			m_bcThread.RegisterBCQueueCompletionHandler(m_bcQueueCompletionHandler);
			m_bcThread.StartThread();
			// OperateMng gets both this instance and the project controller. It must exist before
			// SuspendBCEvent or ResumeBCEvent is called, because both forward to it.
			m_operateMng = new OperateMng(this, m_prgMng);
			m_bcEventSuspended = false;
			// Sets up the undo/redo state before any edit can record an event.
			InitUndoRedoState();
			m_isDuringScenarioUnitEvent = false;
			m_isSuspendDBAccept = false;
			m_isNeedDBAccept = false;

			// Update対象のArrayListのインスタンスの生成
			m_removeAssetBcList = new ArrayList();
			m_removeFolderBcList = new ArrayList();
			m_updateBcList = new ArrayList();
			m_uiType = AuthAppUIType.BC_UNKNOWN;

			// オブジェクト削除対話型ダイアログのインスタンスの生成
			ClearDeleteReferencedObjectDlg();
			// Starts false; nothing in this file sets it to true.
			m_isClearEventAfterProjectUpdate = false;

			// ProjectMngの変換時用デリゲートを登録
			prgMng.RegisterDBConvertHandler(new DBConvertHandler(ConvertProject));
		}
		/// <summary>
		/// BCEventハンドルの追加
		/// </summary>
		/// <param name="itfUIHandle">BCEventハンドル</param>
		public void AdviseBC(IBCEvent itfUIHandle)
		{
			// Subscribers are held by the BC thread, not by this class, so they receive whatever
			// that thread dispatches from its queue.
			m_bcThread.AdviseBC(itfUIHandle);
		}
		/// <summary>
		/// BCEventハンドルの削除
		/// </summary>
		/// <param name="itfUIHandle">BCEventハンドル</param>
		public void UnadviseBC(IBCEvent itfUIHandle)
		{
			m_bcThread.UnadviseBC(itfUIHandle);
		}
		/// <summary>
		/// BCEventがSuspend状態であるかを取得する
		/// </summary>
		/// <returns>m_bcEventSuspended</returns>
		public bool IsBCEventSuspended
		{
			// Reflects only calls made through SuspendBCEvent and ResumeBCEvent on this instance.
			get { return m_bcEventSuspended; }
		}
		/// <summary>
		/// BCEvent送信を一時停止する
		/// </summary>
		/// <returns> bool: BCEventがSuspend状態であるか</returns>
		public bool SuspendBCEvent()
		{
			// Only the call that actually pauses queueing returns true. A second call while
			// already paused returns false and changes nothing, which lets a caller tell whether
			// its own call did the suspending.
			if (m_bcEventSuspended == false)
			{
				// Both the BC thread and OperateMng are paused, so notifications queued from
				// either side stop together.
				m_bcThread.SuspendQueueing();
				m_operateMng.SuspendQueueing();	// OperatorMng側でもBCEventを送信しない様にする
				m_bcEventSuspended = true;
				return true;
			}
			return false;
		}
		/// <summary>
		/// BCEvent送信を再開する
		/// </summary>
		public void ResumeBCEvent()
		{
			// Unconditional and not counted: a single resume undoes any number of earlier suspend
			// calls, and calling it when not suspended still calls ResumeQueueing on both.
			m_bcThread.ResumeQueueing();
			m_operateMng.ResumeQueueing();
			m_bcEventSuspended = false;
		}
		/// <summary>
		/// システムエスペシャルフォルダにフォルダを追加する
		/// </summary>
		/// <param name="parentFolderId">親フォルダ ID</param>
		/// <param name="uiType">UI 種別</param>
		/// <param name="folderId">追加したフォルダID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddFolder(long parentFolderId, AuthAppUIType uiType, ref long folderId)
		{
			// When updates are disabled, this returns before any rollback info is set up, so there
			// is nothing to undo on this path.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			// Rollback info is set up before the change so that a failure below can be undone with
			// RollBackSequence.
			m_prgMng.InitRollbackInfo(ObjectType.Folder);
			AuthAppResult Result = m_prgMng.AddFolder(parentFolderId, ref folderId);
			if (Result.IsResultSuccess == true)
			{
				// Read before CommitChanges so it holds the pre-commit value; the returned new
				// revision and this one are stored together as the undo/redo pair for the event.
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				// The null argument is passed the same way by every Add and Update event in this
				// file.
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.Folder,
					folderId, null, oldRevision, newRevision);
				// The notification goes out only after the commit, so a subscriber that reads the
				// folder sees committed data.
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.Folder, folderId, uiType);
			}
			else
			{
				// NAME is too long.
				if ((int)Result.Code == TooBigObjectNameErrorCode)
				{
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheObjectNameIsTooLong");
				}
				// Every failure path that undoes work in this file calls RollBackSequence first
				// and DiscardChanges second.
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// システムエスペシャルフォルダにフォルダを追加する（フォルダ名指定版）
		/// </summary>
		/// <param name="parentFolderId">親フォルダ ID</param>
		/// <param name="folderName">フォルダ名</param>
		/// <param name="uiType">UI 種別</param>
		/// <param name="folderId">追加したフォルダID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddFolder(long parentFolderId, string folderName, AuthAppUIType uiType, ref long folderId)
		{
			// Same flow as the overload above; only the ProjectMng.AddFolder call differs, taking
			// the given folder name.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.Folder);
			// The name goes straight to ProjectMng; the -201 check below is how a name that is too
			// long surfaces.
			AuthAppResult Result = m_prgMng.AddFolder(parentFolderId, folderName, ref folderId);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.Folder,
					folderId, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.Folder, folderId, uiType);
			}
			else
			{
				// NAME is too long.
				if ((int)Result.Code == TooBigObjectNameErrorCode)
				{
					// The same -201 check and log key as the first overload.
					LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheObjectNameIsTooLong");
				}
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// プロジェクトにアセットを追加する
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="parentId">保存先の親フォルダ ID</param>
		/// <param name="assetFilePath">アセットファイルの URI</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="assetId">追加したアセットの ID を返す</param>
		/// <param name="dataTypeResolver">データ形式を判断するためのコールバック登録</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddAsset(long parentId, string assetFilePath, AuthAppUIType uiType,
			ref long assetId, DataTypeResolveEventHandler dataTypeResolver)
		{
			// Forwards -1 as the BD ID, so both overloads share one code path.
			return AddAsset(parentId, assetFilePath, -1, uiType, ref assetId, dataTypeResolver);
		}
		/// <summary>
		/// プロジェクトにアセットを追加する（bdid指定版）
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="parentId">保存先の親フォルダ ID</param>
		/// <param name="assetFilePath">アセットファイルの URI</param>
		/// <param name="bdid">BD ID。ID指定しない場合-1を指定する。</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="assetId">追加したアセットの ID を返す</param>
		/// <param name="dataTypeResolver">データ形式を判断するためのコールバック登録</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddAsset(long parentId, string assetFilePath, long bdid, AuthAppUIType uiType,
			ref long assetId, DataTypeResolveEventHandler dataTypeResolver)
		{
			// Checked before the engine is created, so no resolver is attached when updates are
			// disabled.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.ASSET);
			// A new engine per call: the resolver is attached only to this instance, so handlers
			// never build up across calls.
			DataEditorEngine ede = new DataEditorEngine(m_prgMng);
			if (dataTypeResolver != null)
				ede.DataTypeResolve += dataTypeResolver;
			// Reset first so the caller gets -1 on failure, or on success when the engine returns
			// no object info.
			assetId = -1;
			ArrayList objInfoList = new ArrayList();
			// The engine fills objInfoList with every object it created. The first entry supplies
			// assetId, and the whole list is recorded and broadcast, so each created object is
			// reported.
			AuthAppResult resultCode = ede.AddActualAsset(parentId, assetFilePath, bdid, objInfoList);
			if (resultCode.Code == AuthAppResultCode.Success)
			{
				if ((objInfoList != null) && (objInfoList.Count > 0))
				{
					assetId = ((ObjectInfo)objInfoList[0]).ObjectID;
				}
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				// This overload records the event for the whole list against one revision pair.
				m_operateMng.AddEvent(EventType.Add, uiType, objInfoList, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, objInfoList, uiType);
			}
			else if ((resultCode.Code != AuthAppResultCode.ErrorGenerateThumbnailOfMPEG2Video // ※
				&& resultCode.Code != AuthAppResultCode.ErrorGenerateThumbnailOfJPEG2000Still
				&& resultCode.Code != AuthAppResultCode.ErrorFFMpegNotInstalled
				&& resultCode.Code != AuthAppResultCode.WarningNeedMPEG2TranscoderForGraphicality
				&& resultCode.Code != AuthAppResultCode.ErrorGenerateVideoStreamHandlerForMPEG2Video))
			{
				// ※ サムネイルの生成に失敗した場合等はロールバックしない
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return resultCode;
		}
		/// <summary>
		/// プロジェクトに仮想アセットを新規追加する
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="objType">アセット種別</param>
		/// <param name="codingType">コーディング形式</param>
		/// <param name="parentInfo">保存先の親オブジェクト</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="assetId">追加した仮想アセットの ID を返す</param>
		/// <param name="dataTypeResolver">データ形式を判断するためのコールバック登録</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddVirtualAsset(ObjectType objType, CodingType codingType, IAssetObject parentInfo,
			AuthAppUIType uiType, ref long assetId, DataTypeResolveEventHandler dataTypeResolver)
		{
			// Forwards -1 as the BD ID and passes the resolver on unchanged.
			return AddVirtualAsset(objType, codingType, parentInfo, -1, uiType, ref assetId, dataTypeResolver);
		}
		/// <summary>
		/// プロジェクトに仮想アセットを新規追加する（dataTypeResolver指定なし版）
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="objType">アセット種別</param>
		/// <param name="codingType">コーディング形式</param>
		/// <param name="parentInfo">保存先の親オブジェクト</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="assetId">追加した仮想アセットの ID を返す</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddVirtualAsset(ObjectType objType, CodingType codingType, IAssetObject parentInfo,
			AuthAppUIType uiType, ref long assetId)
		{
			// Forwards -1 as the BD ID and a null resolver, so no DataTypeResolve handler is
			// attached.
			return AddVirtualAsset(objType, codingType, parentInfo, -1, uiType, ref assetId, null);
		}
		/// <summary>
		/// プロジェクトに仮想アセットを新規追加する（bdid指定版）
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="objType">アセット種別</param>
		/// <param name="codingType">コーディング形式</param>
		/// <param name="parentInfo">保存先の親オブジェクト</param>
		/// <param name="bdid">BD ID。ID指定しない場合-1を指定する。</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="assetId">追加した仮想アセットの ID を返す</param>
		/// <param name="dataTypeResolver">データ形式を判断するためのコールバック登録</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddVirtualAsset(ObjectType objType, CodingType codingType, IAssetObject parentInfo,
			long bdid, AuthAppUIType uiType, ref long assetId, DataTypeResolveEventHandler dataTypeResolver)
		{
			// The update check runs before parentInfo is used.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			// Undo情報の初期化
			m_prgMng.InitRollbackInfo(ObjectType.ASSET);
			DataEditorEngine ede = new DataEditorEngine(m_prgMng);
			if (dataTypeResolver != null)
				ede.DataTypeResolve += dataTypeResolver;
			// parentInfo is read for its ID and ObjectType, so it must not be null. assetId comes
			// back through the ref argument.
			AuthAppResult resultCode = ede.AddVirtualAsset(parentInfo.ID, parentInfo.ObjectType, objType, codingType, bdid, ref assetId);
			if (resultCode.Code == AuthAppResultCode.Success)
			{
				int oldRevision = m_prgMng.Revision;					// Revision の保持
				int newRevision = m_prgMng.CommitChanges();
				// Recorded with the type asked for in objType, not a type read back from the
				// database.
				m_operateMng.AddEvent(EventType.Add, uiType, objType, assetId, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, objType, assetId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return resultCode;
		}
		/// <summary>
		/// プロジェクトに字幕アセットを新規追加する
		/// 親アセットと字幕アセットを、メニューに設定する。
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="parentId">保存先の親フォルダ ID</param>
		/// <param name="obj">UserCtrlDataPresentationGraphicObject</param>
		/// <param name="videoHeight">ビデオの高さ</param>
		/// <param name="uiType">UI の種別</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddPGCompositionObject(long parentId, object obj,
			ushort videoHeight, AuthAppUIType uiType)
		{
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.ASSET);
			// 字幕を追加する親アセットの設定
			SubTitleEditorEngine ete = new SubTitleEditorEngine(m_prgMng);

			// The subtitle engine adds the composition under parentId. The graphic asset's virtual
			// flag is set only after that step succeeds.
			AuthAppResult resultCode = ete.AddPGCompositionObject(parentId, obj, videoHeight);
			if (resultCode.Code == AuthAppResultCode.Success)
			{
				DataEditorEngine ede = new DataEditorEngine(m_prgMng);
				object objAsset = null;
				IAssetObject parentObj;
				bool isChanged = false;
				// Sets the virtual flag on the graphic asset for obj. isChanged reports whether
				// the asset was modified, and objAsset returns that asset.
				if (ede.SetVirtualFlagGraphicAsset(obj, true, ref isChanged, ref objAsset) == false)
				{
					resultCode.Code = AuthAppResultCode.Error;
				}
				// objAsset may still be null here, so the parent notification below checks it
				// before use.
				parentObj = (IAssetObject)objAsset;

				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();

				// obj must implement IAssetObject; the cast throws InvalidCastException otherwise.
				IAssetObject childObj = (IAssetObject)obj;
				m_operateMng.AddEvent(EventType.Add, uiType, childObj.ObjectType, childObj.ID, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, childObj.ObjectType, childObj.ID, uiType);

				// 親アセットも更新しているので、親アセットの更新通知を行う。
				if ((isChanged == true) && (parentObj != null))
				{
					// The parent update shares the child's revision pair, since both changes went
					// into the same commit.
					m_operateMng.AddEvent(EventType.Update, uiType, parentObj.ObjectType, parentObj.ID, null, oldRevision, newRevision);
					SendBCEvent(BC_CODE.OBJECT_UPDATED, parentObj.ObjectType, parentObj.ID, uiType);
				}
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return resultCode;
		}
		/// <summary>
		/// 字幕アセットを更新する。
		/// 親アセットと字幕アセットを、メニューに設定する。
		/// DBバージョン：4.0　コマンド対応： UpdatePGCompositionObject
		/// Xml提供側で対応する場合、そちらでDBアクセス時の権限を強制的にサーバー権限にすること必要がある。
		/// </summary>
		/// <param name="displaySet">PGDisplaySet</param>
		/// <param name="obj">UserCtrlDataPresentationGraphicObject</param>
		/// <param name="videoHeight">ビデオの高さ</param>
		/// <param name="uiType">UI の種別</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult UpdatePGCompositionObject(PGDisplaySet displaySet, object obj,
			ushort videoHeight, AuthAppUIType uiType)
		{
			// Same flow as AddPGCompositionObject, except that the subtitle engine updates an
			// existing display set and the child is reported as Update rather than Add.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.ASSET);
			// 字幕を追加する親アセットの設定
			SubTitleEditorEngine ete = new SubTitleEditorEngine(m_prgMng);
			// displaySet and obj are passed straight to the engine; this method does not check
			// either.
			AuthAppResult resultCode = ete.UpdatePGCompositionObject(displaySet, obj, videoHeight);
			if (resultCode.Code == AuthAppResultCode.Success)
			{
				DataEditorEngine ede = new DataEditorEngine(m_prgMng);
				object objAsset = null;
				IAssetObject parentObj;
				bool isChanged = false;	
				// The virtual flag is applied again on update, so a parent asset can be reported
				// here even when the composition already existed.
				if (ede.SetVirtualFlagGraphicAsset(obj, true, ref isChanged, ref objAsset) == false)
				{
					resultCode.Code = AuthAppResultCode.Error;
				}
				parentObj = (IAssetObject)objAsset;

				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();

				IAssetObject childObj = (IAssetObject)obj;
				// The child is recorded as Update. A parent changed in the same step is recorded
				// with the same revision pair below.
				m_operateMng.AddEvent(EventType.Update, uiType, childObj.ObjectType, childObj.ID, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_UPDATED, childObj.ObjectType, childObj.ID, uiType);

				// 親アセットも更新しているので、親アセットの更新通知を行う。
				if ((isChanged == true) && (parentObj != null))
				{
					m_operateMng.AddEvent(EventType.Update, uiType, parentObj.ObjectType, parentObj.ID, null, oldRevision, newRevision);
					SendBCEvent(BC_CODE.OBJECT_UPDATED, parentObj.ObjectType, parentObj.ID, uiType);
				}
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return resultCode;
		}
		/// <summary>
		/// BD プレイリストを追加する
		/// </summary>
		/// <param name="parentFolderId">親フォルダ ID</param>
		/// <param name="uiType">UI 種別</param>
		/// <param name="playListId">生成したプレイリストID</param>
		/// <param name="playItemId">生成したプレイアイテムID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddPlayList(long parentFolderId, AuthAppUIType uiType,
			ref long playListId, ref long playItemId)
		{
			// The playlist and its first play item are created in one engine call, under rollback
			// info for PlayList.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.PlayList);
			StreamEditorEngine see0 = new StreamEditorEngine(m_prgMng);
			// PlayItemは内部で作るので解像度には -1 を指定する
			AuthAppResult Result = see0.AddPlayList(parentFolderId, -1, ref playListId, ref playItemId);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				// Only the playlist is recorded and broadcast; the play item returned through
				// playItemId gets no event of its own.
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.PlayList, playListId,
					null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.PlayList, playListId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// BD プレイアイテムを追加する
		/// </summary>
		/// <param name="playListId">プレイリスト ID</param>
		/// <param name="playItemIdx">本アイテムで何番目の再生区間か</param>
		/// <param name="uiType">UI 種別</param>
		/// <param name="playItemId">生成したプレイアイテムID</param>
		/// <returns>AuthAppResult</returns>
		public AuthAppResult AddPlayItem(long playListId, int playItemIdx,
			AuthAppUIType uiType, ref long playItemId)
		{
			// Same commit, record and broadcast flow as AddPlayList, for a single play item
			// inserted at playItemIdx.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.PlayItem);
			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
			// The position is passed through unchanged; any range check on playItemIdx is left to
			// the engine.
			AuthAppResult Result = see.AddPlayItem(playListId, playItemIdx, ref playItemId);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.PlayItem, playItemId,
					null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.PlayItem, playItemId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// BD クリップを追加する
		/// </summary>
		/// <param name="objectInfo">追加先のPlayItem</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="clipInfoId">生成したクリップ情報ID</param>
		public AuthAppResult AddClipInfo(IAssetObject objectInfo, AuthAppUIType uiType, ref long clipInfoId)
		{
			// The update check runs before objectInfo is read.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			// Rollback info is keyed by the target's own type (a PlayItem here), not by ClipInfo.
			m_prgMng.InitRollbackInfo(objectInfo.ObjectType);
			// Starts as Error, so any target type other than PlayItem falls through to the
			// rollback path. So does a PlayItem ID whose lookup does not return a PlayItem.
			AuthAppResult Result = new AuthAppResult(AuthAppResultCode.Error);
			object parentObject = null;

			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);

			switch (objectInfo.ObjectType)
			{
				case ObjectType.PlayItem:
					{
						parentObject = m_prgMng.GetPlayItem(objectInfo.ID);
						if (parentObject is PlayItem)
						{
							PlayItem playItem = (PlayItem)parentObject;
							// The clip info is attached at index 0, and its ID is then read back
							// from the play item.
							Result = see.AddClipInfoToPlayItem(playItem, 0);
							clipInfoId = playItem.ClipInfoID;
						}
						break;
					}
			}

			if (Result.IsResultSuccess == true)
			{
				// This path commits without reading the revisions, recording an OperateMng event
				// or sending a BC notification.
				m_prgMng.CommitChanges();
			}
			else
			{
				// Overwrites any value assigned above, so the caller always sees -1 on failure.
				clipInfoId = -1;
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// BD クリップを追加する
		/// </summary>
		/// <param name="parentFolderId">親フォルダ ID</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="clipInfoId">生成したクリップ情報ID</param>
		public AuthAppResult AddClip(long parentFolderId, AuthAppUIType uiType, ref long clipInfoId)
		{
			// Same commit, record and broadcast flow as the other adders. This method creates a
			// standalone clip in a folder and adds no streams.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
			AuthAppResult Result = see.AddClip(parentFolderId, ref clipInfoId);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.ClipInfo, clipInfoId,
					null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.ClipInfo, clipInfoId, uiType);
			}
			else
			{
				// Reset to -1 so the caller cannot keep an ID from a rolled-back clip.
				clipInfoId = -1;
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// BD サブパスを追加する
		/// </summary>
		/// <param name="playListId">プレイリスト ID</param>
		/// <param name="subPathIdx">生成したサブパスのIDX</param>
		/// <param name="subPathType">生成したサブパスの種別</param>
		/// <param name="uiType">UI の種別</param>
		/// <param name="subPathId">生成したサブパスのID</param>
		public AuthAppResult AddSubPath(long playListId, int subPathIdx, SubPathType subPathType,
			AuthAppUIType uiType, ref long subPathId)
		{
			// subPathIdx and subPathType are passed straight to the engine; note that the engine
			// call takes the ID before the type.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.SubPath);
			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
			AuthAppResult Result = see.AddSubPath(playListId, subPathIdx, ref subPathId, subPathType);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.SubPath,
					subPathId, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.SubPath, subPathId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// BD サブプレイアイテムを追加する
		/// </summary>
		/// <param name="playListId">プレイリスト ID</param>
		/// <param name="subPathId">サブパス ID</param>
		/// <param name="subPlayItemIdx">本アイテムで何番目の再生区間か</param>
		/// <param name="uiType">UI 種別</param>
		/// <param name="subPlayItemId">生成したサブプレイリストID</param>
		public AuthAppResult AddSubPlayItem(long playListId, long subPathId, int subPlayItemIdx,
			AuthAppUIType uiType, ref long subPlayItemId)
		{
			// Adds one sub play item to the given sub-path of the playlist. Only the new sub play
			// item is recorded and broadcast.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.SubPlayItem);
			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
			AuthAppResult Result = see.AddSubPlayItem(playListId, subPathId, subPlayItemIdx, ref subPlayItemId);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.SubPlayItem,
					subPlayItemId, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.SubPlayItem, subPlayItemId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// BD チャプターマーク情報を追加する
		/// </summary>
		/// <param name="plmarkIdx">チャプター位置。0始まり。</param>
		/// <param name="playListId">プレイリストのBD ID</param>
		/// <param name="playItemId">PlayItemのBD ID</param>
		/// <param name="markTimeStamp">マーク時刻</param>
		/// <param name="uiType">UI 種別</param>
		/// <param name="plmarkId">生成チャプターマーク情報ID</param>
		public AuthAppResult AddChapterToPlayList(int plmarkIdx, long playListId, long playItemId, uint markTimeStamp,
			AuthAppUIType uiType, ref long plmarkId)
		{
			// The mark is placed at plmarkIdx (zero-based) with the given time stamp, relative to
			// the playlist and play item IDs.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.PlayListMarkData);
			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
			AuthAppResult Result = see.AddPLMark(playListId, playItemId, plmarkIdx, markTimeStamp, ref plmarkId);
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.PlayListMarkData,
					plmarkId, null, oldRevision, newRevision);
				// Only the mark is reported; the playlist and play item it refers to get no update
				// notification.
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.PlayListMarkData, plmarkId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// 映像ストリームを追加し、対応するクリップを自動生成する。
		/// </summary>
		/// <param name="uiType">UI の種別</param>
		/// <param name="parentFolderId">親フォルダ ID</param>
		/// <param name="addObjInfoList">追加対象アセットの List。0番目にはビデオ情報しか入っていない事が前提。1E～99E、1A～32A、1PG～32PG、2V、2A、2PG、2IG、MainIG、SecIG、GlobalIG、マバック、オーディオポップアップ。</param>
		/// <param name="clipInfoIdList">生成したクリップ情報ID一覧</param>
		public AuthAppResult AddClipAutomatically(AuthAppUIType uiType, long parentFolderId, ArrayList addObjInfoList, ArrayList clipInfoIdList)
		{
			// Starts as Error, so the argument checks below can return it directly.
			AuthAppResult Result = new AuthAppResult(AuthAppResultCode.Error);

			// 引数チェック
			if ((addObjInfoList == null) || (addObjInfoList.Count == 0)
				|| (addObjInfoList.Count != ClipStreamTypeCount))
			{
				return Result;
			}

			// ビデオが選択されていない場合は抜ける
			ArrayList videoList = (ArrayList)addObjInfoList[0];
			// An empty video list returns Error before the update check and before any database
			// work.
			if (videoList.Count == 0)
			{
				return Result;
			}

			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			// Rollback info is set up once for the whole loop. The commit below runs only if every
			// video succeeds, so one failure leaves none of the clips from this call committed.
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
			for (int videoIndex = 0; videoIndex < videoList.Count; videoIndex++)
			{
				// Every video gets its own new clip, so the number of clips created equals the
				// number of entries in the video list.
				long clipInfoId = -1;

				// クリップの生成
				StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
				Result = see.AddClip(parentFolderId, ref clipInfoId);
				if (Result.IsResultSuccess == false)
				{
					break;
				}
				// The ID is appended to the caller's list as soon as the clip exists, before its
				// streams are attached. After a failure the list can therefore hold IDs of clips
				// that were rolled back.
				clipInfoIdList.Add(clipInfoId);

				// クリップにビデオストリームを割り当てる
				IAssetObject video = (IAssetObject)videoList[videoIndex];
				// The asset is looked up by its ID and type and cast to VideoAsset; a null lookup
				// is turned into an Error result.
				VideoAsset videoAsset = (VideoAsset)m_prgMng.GetAsset(video.ID, video.ObjectType);
				if (videoAsset == null)
				{
					Result.Code = AuthAppResultCode.Error;
					break;
				}
				// Primary video keeps MovieApplication. Each of the three secondary stream types
				// switches to OneOrMoreElementaryStreamsPath.
				ClipInfo.ApplicationTypes appType = ClipInfo.ApplicationTypes.MovieApplication;
				if (videoAsset.VideoType == VideoType.SecondaryStream1)		// Bonus Add 2008/07/04
				{
					appType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
				}
				else if (videoAsset.VideoType == VideoType.SecondaryStream2)
				{
					appType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
				}
				else if (videoAsset.VideoType == VideoType.SecondaryStream3)
				{
					appType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
				}
				Result = see.SetApplicationType(clipInfoId, appType);
				if (Result.IsResultSuccess == false)
				{
					break;
				}

				// The video always goes in at position 0 with the Video stream type.
				Result = see.AddESToClip(clipInfoId, video.ID, video.ObjectType, 0, ClipStreamType.Video);
				if (Result.IsResultSuccess == false)
				{
					break;
				}

				// クリップに残りのストリームを割り当てる
				for (int streamIndex = 1; streamIndex < ClipStreamTypeCount; streamIndex++)
				{
					ArrayList assetList = (ArrayList)addObjInfoList[streamIndex];
					for (int assetIndex = 0; assetIndex < assetList.Count; assetIndex++)
					{
						IAssetObject asset = (IAssetObject)assetList[assetIndex];

						// assetIndex is the position within that stream type, so positions restart
						// at 0 for each type.
						Result = see.AddESToClip(clipInfoId, asset.ID, asset.ObjectType, assetIndex, (ClipStreamType)streamIndex);
						if (Result.IsResultSuccess == false)
						{
							// This break leaves only the asset loop. The checks at the end of the
							// stream loop and then the video loop carry the failure outward.
							break;
						}
					}
					if (Result.IsResultSuccess == false)
					{
						break;
					}
				}
				if (Result.IsResultSuccess == false)
				{
					break;
				}
			} // end of for

			// At this point Result is the outcome of the last engine call; the loop ran at least
			// once, because an empty video list returned earlier.
			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				// One commit covers every clip, so all of their events share the same old and new
				// revision pair.
				int newRevision = m_prgMng.CommitChanges();
				for (int changedId = 0; changedId < clipInfoIdList.Count; changedId++)
				{
					// Each clip ID in the caller's list gets its own Add event and notification.
					long id = (long)clipInfoIdList[changedId];
					m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.ClipInfo,
						id, null, oldRevision, newRevision);
					SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.ClipInfo, id, uiType);
				}
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
		/// <summary>
		/// 映像ストリームを追加し、対応するクリップを自動生成する（1フォルダ版）②
		/// </summary>
		/// <param name="uiType">UI の種別</param>
		/// <param name="parentFolderId">親フォルダ ID</param>
		/// <param name="videoObjInfo">追加対象になった映像アセット</param>
		/// <param name="clipInfoId">生成したクリップ情報ID</param>
		public AuthAppResult AddClipAutomatically(AuthAppUIType uiType, long parentFolderId, IAssetObject videoObjInfo, ref long clipInfoId)
		{
			// Unlike the list overload, this one has no argument checks before the update check.
			if (m_prgMng.EnableUpdateDB == false)	// プロジェクトロード中対応
				return ProjectDBStateErrorProc();

			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			// Reset first, so an early return after a failed AddClip leaves -1.
			clipInfoId = -1;
			// クリップの生成
			StreamEditorEngine see = new StreamEditorEngine(m_prgMng);
			AuthAppResult Result = see.AddClip(parentFolderId, ref clipInfoId);
			// Each failure below rolls back and returns at once, instead of breaking to a shared
			// exit.
			if (Result.IsResultSuccess == false)
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
				return Result;
			}

			// クリップにビデオストリームを割り当てる
			VideoAsset videoAsset = (VideoAsset)m_prgMng.GetAsset(videoObjInfo.ID, videoObjInfo.ObjectType);
			if (videoAsset == null)
			{
				Result.Code = AuthAppResultCode.Error;
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
				return Result;
			}
			// Same rule as the list overload: the three secondary stream types use
			// OneOrMoreElementaryStreamsPath, and every other type uses MovieApplication.
			ClipInfo.ApplicationTypes appType = ClipInfo.ApplicationTypes.MovieApplication;
			if (videoAsset.VideoType == VideoType.SecondaryStream1)		// Bonus Add 2008/07/04
			{
				appType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
			}
			else if (videoAsset.VideoType == VideoType.SecondaryStream2)
			{
				appType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
			}
			else if (videoAsset.VideoType == VideoType.SecondaryStream3)
			{
				appType = ClipInfo.ApplicationTypes.OneOrMoreElementaryStreamsPath;
			}
			Result = see.SetApplicationType(clipInfoId, appType);
			if (Result.IsResultSuccess == false)
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
				return Result;
			}

			// A new engine is created here for the stream step; the clip and its application type
			// were set through the earlier instance.
			see = new StreamEditorEngine(m_prgMng);
			// Only the video stream is attached. No audio, subtitle or other stream types are
			// added by this overload.
			Result = see.AddESToClip(clipInfoId, videoObjInfo.ID, videoObjInfo.ObjectType, 0, ClipStreamType.Video);

			if (Result.IsResultSuccess == true)
			{
				int oldRevision = m_prgMng.Revision;
				// The clip is committed, recorded and broadcast only after the video stream has
				// been attached.
				int newRevision = m_prgMng.CommitChanges();
				m_operateMng.AddEvent(EventType.Add, uiType, ObjectType.ClipInfo,
					clipInfoId, null, oldRevision, newRevision);
				SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.ClipInfo, clipInfoId, uiType);
			}
			else
			{
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return Result;
		}
	}
}
