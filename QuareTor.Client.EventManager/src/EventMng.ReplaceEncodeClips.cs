/*
 * Handles the event manager's UI requests by turning them into project data edits, running them
 * through engine objects and broadcasting the outcome. Most editing handlers follow one sequence:
 * return ProjectDBStateErrorProc when m_prgMng.EnableUpdateDB is false, call InitRollbackInfo, and
 * hand the edit to a DataEditorEngine, StreamEditorEngine or SimulatorDataEngine. On success they
 * commit, record the revision pair with m_operateMng and send OBJECT_UPDATED through SendBCEvent;
 * on failure they call RollBackSequence and then DiscardChanges. m_prgMng is the shared state
 * holding the revision counter and pending changes, so each handler reads Revision before
 * committing. The encode and file-replace handlers clear the operation history on success, and the
 * encode handlers also save the project.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.Resource;
using QuareTor.Engine;
using QuareTor.Engine.Data;
using QuareTor.Engine.Stream;
using QuareTor.External.SimulatorDataEngine;
using QuareTor.External.SimulatorProgressBar;

namespace QuareTor.Client.EventManager
{

	public partial class EventMng
	{
		#region このアプリケーションが管理するオブジェクトの選択、起動
		/// <summary>
		/// ストリーム選択
		/// </summary>
		/// <param name="objectInfoList">オブジェクト情報リスト</param>
		/// <param name="parentObjInfoList">親オブジェクト情報リスト</param>
		/// <param name="streamIdxList">ストリームＩＤＸリスト</param>
		/// <param name="uiType">起動元</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SelectStream(ArrayList objectInfoList, ArrayList parentObjInfoList, ArrayList streamIdxList, AuthAppUIType uiType)
		{
			// The result is created as Success and never changed, so this handler reports success
			// whatever the lists contain.
			AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);

			//アプリケーション間通信用の情報リスト
			ArrayList ifList = new ArrayList();
			// The three lists are read in parallel by index i, so parentObjInfoList and
			// streamIdxList need at least as many entries as objectInfoList. Their entries must be
			// an IAssetObject and a boxed int, or the casts throw. For example, two selected
			// objects with stream indexes {0, 3} produce two ObjectInfo entries whose Param values
			// are 0 and 3.
			for(int i=0; i<objectInfoList.Count; i++)
			{
				IAssetObject parentObj = (IAssetObject)parentObjInfoList[i];
				// The ObjectInfo sent for inter-application use takes its type and ID from the
				// parent object, not from the selected object. The stream index travels in Param.
				ObjectInfo info = new ObjectInfo(parentObj.ObjectType, parentObj.ID);
				info.Param = (int)streamIdxList[i];
				ifList.Add(info);
			}

			//SelectStreamを通知
			SendBCEvent(BC_CODE.OBJECT_SELECTED, objectInfoList, uiType, ifList);

			return retVal;
		}


		/// <summary>
		/// オブジェクトを起動する
		/// </summary>
		/// <param name="objectInfo">オブジェクトの情報</param>
		/// <param name="uiType">起動元</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult ActiveObject(IAssetObject objectInfo, AuthAppUIType uiType)
		{
			AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);
			// Activation does no database check and adds no history entry. It only broadcasts
			// OBJECT_ACTIVATED with the object's type and ID.
			SendBCEvent(BC_CODE.OBJECT_ACTIVATED, objectInfo.ObjectType, objectInfo.ID, uiType);
			return retVal;
		}


		/// <summary>
		/// ProjectFileTreeViewの内容更新
		/// </summary>
		/// <param name="objType">編集されたオブジェクトモデルのタイプ</param>
		/// <param name="id">変更があったオブジェクトのテーブルに存在するID</param>
		/// <param name="uiType">起動元</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult UpdateDisplay(ObjectType objType, long id, AuthAppUIType uiType)
		{
			AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);

			// Only calls coming from UI_TYPE_DATA add a history entry. Other callers only get the
			// broadcast below.
			if(uiType == AuthAppUIType.UI_TYPE_DATA)
			{
				//オブジェクト編集とツリー表示したときは、
				//リビジョンNo.はそのまま使用してイベントを登録
				int revision = this.m_prgMng.Revision;
				// The same revision is passed as both before and after because nothing is
				// committed here. The entry therefore marks an activation without spanning a data
				// change.
				m_operateMng.AddEvent(EventType.Activated, uiType, objType, id, null, revision, revision);
			}

			// The broadcast is sent whatever the uiType, after the optional history entry.
			SendBCEvent(BC_CODE.OBJECT_ACTIVATED, objType, id, uiType);
			
			return retVal;
		}
		#endregion
		#region ファイル置き換え/エンコード処理トリガーイベントハンドラ
		/// <summary>
		/// 単体アセットまたはサブアセットを置き換える
		/// <br>Note     : 単体アセットまたはサブアセットを置き換える</br>
		/// </summary>
		/// <param name="assetInfo">IAssetObjectインタフェースを実装したオブジェクト</param>
		/// <param name="orgAsset">置き換えられるアセットの実データ</param>
		/// <param name="codingType">置き換えられる単体アセットのコーディングタイプ</param>
		/// <param name="filePath">置き換える単体アセットのパス</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult ReplaceAsset(IAssetObject assetInfo, object orgAsset, CodingType codingType, string filePath, AuthAppUIType uiType)
		{
			// This overload passes isRename as true. ReplaceAssetFile calls the six-argument form
			// with false instead.
			return ReplaceAsset(assetInfo, orgAsset, codingType, filePath, uiType, true);
		}
		/// <summary>
		/// Replaces the asset's data through DataEditorEngine and then asks the subtitle, menu and
		/// effect engines whether objects depending on the original asset can be updated. It then
		/// stores the new asset and each affected object, and updates object times if the data
		/// engine reported an effect. It commits only after all of that. A failure at any step
		/// leaves retVal unsuccessful and the whole edit is rolled back. On success it records
		/// history for the asset and for the collected objects, then broadcasts both.
		/// </summary>
		public AuthAppResult ReplaceAsset(IAssetObject assetInfo, object orgAsset, CodingType codingType, string filePath, AuthAppUIType uiType, bool isRename)
		{
			// This check runs before InitRollbackInfo, so nothing is prepared for rollback when
			// updates are disabled.
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(assetInfo.ObjectType);
			
			// Filled by dataEngine.ReplaceAsset. When true, the stream engine's time update is run
			// after the dependency checks.
			bool retAffectFlg = false;

			//集約された影響を受けるオブジェクトを取得するためのフィールド
			DataEditorEngine dataEngine = new DataEditorEngine(m_prgMng);
			ArrayList retObjectInfoList = new ArrayList();
			// retObjectInfoList comes back from the data engine, and affected objects found by the
			// view engines are appended to it later. The combined list drives the second history
			// entry and broadcast.
			AuthAppResult retVal = dataEngine.ReplaceAsset(assetInfo.ID, assetInfo.ObjectType, codingType, filePath, isRename, out retAffectFlg, out retObjectInfoList);
			
			//影響を受けたオブジェクトを割り出す : ビューを持つエンジンクラスのリスト(Subtitle,Menu,Button,Effect)
			ArrayList ifErrObjList = new ArrayList();
			
			// The dependency checks and stores run only if the data replacement succeeded.
			// Otherwise retVal keeps the data engine's failure and the code falls through to
			// rollback.
			if(retVal.IsResultSuccess)
			{
				ArrayList engineList = new ArrayList();
				engineList.Add(new QuareTor.Engine.SubTitle.SubTitleEditorEngine(m_prgMng));
				engineList.Add(new QuareTor.Engine.Menu.MenuEditorEngine(m_prgMng));
				engineList.Add(new QuareTor.Engine.Menu.EffectEditorEngine(m_prgMng));

				//影響を受けることになるオブジェクトのリスト
				ArrayList affectedObjectList = new ArrayList();

				//ルール違反（パス長の制限に引っかかるなど）
				foreach(IEngineControlIF engine in engineList)
				{
					// The same affectedObjectList and ifErrObjList instances are handed to every
					// engine. The loop stops at the first engine that returns failure, and that
					// failure becomes retVal.
					retVal = engine.IsObjectUpdatable(orgAsset, GetAssetObject(orgAsset), affectedObjectList, ifErrObjList);
					if(!retVal.IsResultSuccess) break;
				}

				// エラーの場合にロールバック処理へ
				if(retVal.IsResultSuccess)
				{
					// The asset derived from orgAsset is stored first, then each affected object
					// in list order. The first failed store stops the loop with its error in
					// retVal.
					retVal = SetAssetObject(GetAssetObject(orgAsset));
					if(retVal.IsResultSuccess)
					{
						foreach (IAssetObject retObj in affectedObjectList)
						{
							retVal = SetAssetObject(retObj);
							if(!retVal.IsResultSuccess)
							{
								// エラーの場合
								break;	// 最初のエラーで抜ける
							}
						}
					}
				}

				// Affected objects are appended even when a check or store failed. In that case
				// retVal is unsuccessful, the rollback branch runs and the list is never
				// broadcast.
				foreach(IAssetObject obj in affectedObjectList)
				{
					retObjectInfoList.Add(new ObjectInfo(obj.ObjectType,obj.ID));
				}
			}

			if(retVal.IsResultSuccess)
			{
				// Object times are updated only when the data engine set retAffectFlg. A failure
				// here also sends the edit to rollback.
				if(retAffectFlg)
				{
					// 影響がある場合はエラー情報を取得
					StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
					retVal = streamEngine.UpdateObjTimeWithUpdatingAsset(assetInfo, orgAsset, false);
				}
			}

			if(retVal.IsResultSuccess)
			{
				// パスの変化に従い、Organization_IDを更新する。(story3638-BD-RE4に記載)
				m_prgMng.UpdateProjectInfoOrganizationID();
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				// Revision is read before CommitChanges so the history entry gets the before/after
				// pair. For example, Revision 12 and a commit returning 13 record the span 12 to
				// 13, and the same pair is reused for the affected-objects entry.
				int revisionAfter = this.m_prgMng.CommitChanges();
				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "Replace");
				bcEventParams.Param = 0;	// "Replace"の場合はParamは無しを表わす"0"

				// The history entry and the broadcast use the replaced asset's own type and ID
				// from assetInfo.
				m_operateMng.AddEvent(EventType.Update, uiType, assetInfo.ObjectType, assetInfo.ID, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				// 置き換えられたアセットの置き換え前のIDで通知
				SendBCEvent(BC_CODE.OBJECT_UPDATED, assetInfo.ObjectType, assetInfo.ID, uiType, bcEventParams);

				// アセットと同じくプロジェクト画面上で表示されているオブジェクトの影響を発行
				if(retObjectInfoList.Count > 0)
				{
					// 操作履歴に登録
					m_operateMng.AddEvent(EventType.Update, uiType, retObjectInfoList, null, revisionBefore, revisionAfter);
					//書き換わったオブジェクトをもつ
					SendBCEvent(BC_CODE.OBJECT_UPDATED, retObjectInfoList, uiType);
				}

				// Error text is written only after the commit. The empty catch keeps an exception
				// from log output from turning a committed replace into a failure. Only string
				// entries in ifErrObjList are written; other entries are skipped.
				try
				{
					// エラーログ出力
					foreach(Object Obj in ifErrObjList)
					{
						if(Obj is string)
						{
							// 出力先：エラー情報ウィンド、メッセージタイプ：作業状況表示メッセージ
							LogCtrl.OutPut(LogWindowType.Result, LogType.Normal, (string)Obj);
						}
					}
				}
				catch
				{
				}
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				// RollBackSequence runs before DiscardChanges. This pair runs on any failure from
				// the data replace, the engine checks, the stores or the time update.
				m_prgMng.DiscardChanges();
			}

			// Returns the last result assigned, which on failure is the first step that failed.
			return retVal;
		}


		/// <summary>
		/// 単体アセットファイル置き換え
		/// <br>Note     : 単体アセットのファイルを置き換える処理</br>
		/// </summary>
		/// <param name="id">置き換えを行うアセットのID</param>
		/// <param name="filePath">置き換え元のファイル</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult ReplaceAssetFile(long id, string filePath, AuthAppUIType uiType)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			AuthAppResult retVal;

			// The object type is looked up from the ID alone and decides which of three routes the
			// replacement takes.
			ObjectType objType = m_prgMng.GetObjectType(id);

			bool isAssetFiles = false;
			// STILL, FOLDERICON and FILEICON take the path-rewrite route. Every other type goes
			// either through ReplaceAsset or, for SystemInfo, through ReplaceBDJOFile.
			switch (objType)
			{
				case ObjectType.STILL:
				case ObjectType.FOLDERICON:
				case ObjectType.FILEICON:
					isAssetFiles = true;
					break;
				default:
					isAssetFiles = false;
					break;
			}

			// retVal starts as Error, so if GetAsset returns null the method reports failure. In
			// that case no rollback information has been prepared and no data has been touched.
			retVal = new AuthAppResult(AuthAppResultCode.Error);

			if(!(isAssetFiles))
			{
				// SystemInfo is handled by ReplaceBDJOFile rather than by the asset replacement
				// path.
				if(objType != ObjectType.SystemInfo)
				{
					object assetInfo = null;
					// A non-null result is cast to IAssetObject below. The cast throws if the
					// stored object does not implement that interface.
					assetInfo = m_prgMng.GetAsset(id, objType);
					if(assetInfo != null)
					{
						IAssetObject info = (IAssetObject)assetInfo;
						object orgAsset = m_prgMng.GetAsset(id, objType);
						CodingType codingType = CodingType.Unknown;
						// The coding type is taken only from AbstractAsset instances. Anything
						// else is passed on as Unknown.
						if(orgAsset is AbstractAsset)
						{
							codingType = ((AbstractAsset)info).CodingType;
						}

						// Passing false keeps the asset's name during replacement. On success,
						// ClearEvent then wipes the history, including the entries ReplaceAsset
						// just added, so this route leaves no undo history behind.
						retVal = ReplaceAsset(info, orgAsset, codingType, filePath, uiType, false);	// リネームしない

						if(retVal.IsResultSuccess)
						{
							// 操作履歴をクリア
							ClearEvent();
						}
					}
				}
				else
				{
					// The BDJO route gets false as its third argument and also clears the history
					// on success.
					retVal = ReplaceBDJOFile(id, filePath, false, uiType);
					if(retVal.IsResultSuccess)
					{
						// 操作履歴をクリア
						ClearEvent();
					}
				}
			}
			else
			{
				// ロールバック情報初期化
				m_prgMng.InitRollbackInfo(objType);
				
				// STILL objects and icons only get their stored path rewritten; no re-encode or
				// dependency check is done.
				retVal = m_prgMng.RewriteFilePath(id, filePath);
				// This route uses AcceptChanges instead of CommitChanges and records no revision
				// pair in history. Only the broadcast and the history clear follow a successful
				// path rewrite.
				if(retVal.IsResultSuccess)
				{
					// コミット
					m_prgMng.AcceptChanges();
					
					// The reason text "FileReplace" lets listeners tell this route apart from the
					// "Replace" sent by ReplaceAsset.
					BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "FileReplace");
					bcEventParams.Param = 0;	// "FileReplace"の場合はParamは無しを表わす"0"

					// BCEventを発行
					SendBCEvent(BC_CODE.OBJECT_UPDATED, objType, id, uiType, bcEventParams);

					// 操作履歴をクリア
					ClearEvent();
				}
				else
				{
					// ロールバック
					m_prgMng.RollBackSequence();
					m_prgMng.DiscardChanges();
				}
			}

			return retVal;
		}


		/// <summary>
		/// 単体アセットエンコード
		/// <br>Note     : 単体アセットのエンコード処理</br>
		/// </summary>
		/// <param name="objectInfo">IAssetObjectインタフェースを実装したオブジェクト</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <param name="isRebuildEnc">リビルドEncフラグ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult EncodeAsset(IAssetObject objectInfo, AuthAppUIType uiType, bool isRebuildEnc)
		{
			// 画像タブから(ここから)呼出されたフラグを記録し、
			// Asset画像、Asset音声のエンコードで
			// ファイル保存ダイアログを表示しないようにする。new416
			bool IsInquirySavePath = true;
			// The save-path inquiry flag set above is passed unchanged to EncodeAssetCore, which
			// hands it to DataEditorEngine.IsInquirySavePath.
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();

			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ASSET);

			ArrayList bcInfoList = new ArrayList();
			// bcInfoList is filled by the data engine with other changed assets. It is broadcast
			// as a list only when the encoded object is not a STILL.
			AuthAppResult retVal = EncodeAssetCore(objectInfo, isRebuildEnc, IsInquirySavePath, out bcInfoList);

			// A successful encode adds no history entry. The history is cleared instead, then the
			// change is broadcast and the project is saved to m_iApp.ProjectFilePath.
			if(retVal.IsResultSuccess)
			{
				// コミット
				m_prgMng.CommitChanges();

				// 操作履歴をクリア
				ClearEvent();

				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "Encode");
				// The reason text "Encode" has no Param set, unlike the Replace paths that set
				// Param to 0.
				SendBCEvent(BC_CODE.OBJECT_UPDATED, objectInfo.ObjectType, objectInfo.ID, uiType, bcEventParams);
				if(objectInfo.ObjectType != ObjectType.STILL)
				{
					// エンコードで、STILLは変わることはない
					SendBCEvent(BC_CODE.OBJECT_UPDATED, bcInfoList, uiType);
				}

				// 保存済みなのでProject案件とする
				SaveProject(m_iApp.ProjectFilePath);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				// Rollback covers the encode and any object time update done inside
				// EncodeAssetCore.
				m_prgMng.DiscardChanges();
			}

			return retVal;
		}
		
		/// <summary>
		/// 単体アセットエンコード(コア)
		/// <br>Note     : 単体アセットのエンコード処理</br>
		/// </summary>
		/// <param name="objectInfo">IAssetObjectインタフェースを実装したオブジェクト</param>
		/// <param name="isRebuildEnc">リビルドEncフラグ</param>
		/// <param name="IsInquirySavePath">encファイルのパスを聞くかどうか</param>
		/// <param name="bcInfoList">変更したアセット情報リスト</param>
		/// <returns>成功/失敗</returns>
		private AuthAppResult EncodeAssetCore(IAssetObject objectInfo, bool isRebuildEnc, bool IsInquirySavePath, out ArrayList bcInfoList)
		{
			// isEncoded is passed by ref and stays false if the engine does not encode. In that
			// case the time update below is skipped and the engine's result is returned as is.
			bool isEncoded = false;
			bcInfoList = new ArrayList();
			object orgAssetInfo = null;

			// エンコード
			DataEditorEngine datEngine = new DataEditorEngine(m_prgMng);
			datEngine.IsInquirySavePath = IsInquirySavePath;
			// orgAssetInfo receives the asset as it was before encoding. It is passed with
			// objectInfo to UpdateObjTimeWithUpdatingAsset.
			AuthAppResult retVal = datEngine.Encode(objectInfo.ObjectType, objectInfo.ID, out orgAssetInfo, ref isEncoded, isRebuildEnc , ref bcInfoList);
			if(retVal.IsResultSuccess)
			{
				// エンコードされた場合
				if(isEncoded)
				{
					// 影響を受けるオブジェクトのエラーチェック
					StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
					// A failure from the time update replaces the successful encode result, so the
					// caller rolls back both.
					retVal = streamEngine.UpdateObjTimeWithUpdatingAsset(objectInfo, orgAssetInfo, false);
				}
			}
			// This core neither commits nor rolls back. EncodeAsset owns the rollback setup, the
			// commit and the discard around it.
			return retVal;
		}
		#endregion

		#region シミュレータから起動したエンコード処理トリガーイベントハンドラ
		/// <summary>
		/// 単体アセットエンコード
		/// </summary>
		/// <param name="simAsset">Simulatorの操作対象となるアセットのシミュレータ用の構造体</param>
		/// <param name="asset">アセットの情報</param>
		/// <param name="prevESAsset">前のES</param>
		/// <param name="nextESAsset">後のES</param>
		/// <param name="uiType">起動元</param>
		/// <param name="progressBar">プログレスバー</param>
		/// <param name="numberOfDoneTransaction">トランザクションが完了した数</param>
		/// <param name="numberOfTotalTransaction">トランザクションの総数</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult EncodeAssetBySimulate(SimulationAsset simAsset, AbstractAsset asset, AbstractAsset prevESAsset, AbstractAsset nextESAsset, AuthAppUIType uiType, QuareTor.External.SimulatorProgressBar.SimulatorProgressBar progressBar, int numberOfDoneTransaction, int numberOfTotalTransaction)
		{
			// Same guard and rollback setup as EncodeAsset, but the encode is done by a
			// SimulatorDataEngine bound to simAsset and progressBar.
			if (!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			m_prgMng.InitRollbackInfo(ObjectType.ASSET);
			// A new engine is built for each call. The done and total transaction counts are
			// passed through to Encode, so several calls can report progress within one batch, for
			// example 2 of 5.
			QuareTor.External.SimulatorDataEngine.SimulatorDataEngine engine = new QuareTor.External.SimulatorDataEngine.SimulatorDataEngine(m_prgMng, simAsset, progressBar);
			// 引数に、プログレスバーの進捗状況を追加
			AuthAppResult retVal = engine.Encode(asset, prevESAsset, nextESAsset, numberOfDoneTransaction, numberOfTotalTransaction);

			// Unlike EncodeAsset, there is no object time update and no list broadcast here. Only
			// the asset itself is announced.
			if (retVal.IsResultSuccess)
			{
				// コミット
				m_prgMng.CommitChanges();

				// 操作履歴をクリア
				ClearEvent();

				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "Encode");
				SendBCEvent(BC_CODE.OBJECT_UPDATED, asset.ObjectType, asset.ID, uiType, bcEventParams);

				// 保存済みなのでProject案件とする
				SaveProject(m_iApp.ProjectFilePath);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}

			return retVal;
		}
		#endregion
		#region ClipInfo系の編集
		/// <summary>
		/// ClipInfoのApplicationTypeを編集するイベントハンドラ
		/// <br>Note     : ClipInfoのApplicationTypeを編集するイベントハンドラ</br>
		/// </summary>
		/// <param name="clipInfoId">Streaminfo情報を持っているClipInfoのID</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <param name="appType">ClipInfo::ApplicationType</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SetApplicationType(long clipInfoId, AuthAppUIType uiType, ClipInfo.ApplicationTypes appType)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
			// 処理実行
			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// The engine changes only the ClipInfo's ApplicationType. Every later step refers to
			// the ClipInfo by clipInfoId.
			AuthAppResult retVal = streamEngine.SetApplicationType(clipInfoId, appType);
			if(retVal.IsResultSuccess)
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();
				
				ObjectInfo info = new ObjectInfo(ObjectType.ClipInfo, clipInfoId);
				info.Param = null;		// ClipInfoの更新の場合、Paramは不要
				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "ApplicationType");
				// The ObjectInfo with a null Param is wrapped in the event Param, so listeners see
				// the ClipInfo ID both as the event target and inside Param.
				bcEventParams.Param = info;

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, bcEventParams);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return retVal;
		}
		
		/// <summary>
		/// ClipInfoにESをセットする
		/// </summary>
		/// <param name="clipInfoId">アセットの情報を持つClipInfo_ID</param>
		/// <param name="assetType">アセットのタイプ</param>
		/// <param name="assetId">アセットのID</param>
		/// <param name="assetIdx">アセットのストリーム番号</param>
		/// <param name="clipStreamType">オブジェクトのストリームのタイプ</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult AddAssetToClip(long clipInfoId, ObjectType assetType, long assetId, int assetIdx, ClipStreamType clipStreamType, AuthAppUIType uiType)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// The engine takes assetId before assetType, the reverse of this method's parameter
			// order.
			AuthAppResult retVal = streamEngine.AddESToClip(clipInfoId, assetId, assetType, assetIdx, clipStreamType);
			if(retVal.IsResultSuccess)
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				// ParamにはAssetTypeとAssetIDとstreamIdxが必要
				ObjectInfo info = new ObjectInfo(assetType, assetId);
				info.Param = assetIdx;
				BCEventParams bcEventParams;
				// Only SecondaryVideo and SecondaryAudio get a named reason. Any other stream type
				// is sent as Added with no name, and listeners tell them apart by that text.
				if(clipStreamType == ClipStreamType.SecondaryVideo)
				{
					bcEventParams = new BCEventParams(BCEventReason.Added, "SecondaryVideo");
				}
				else if(clipStreamType == ClipStreamType.SecondaryAudio)
				{
					bcEventParams = new BCEventParams(BCEventReason.Added, "SecondaryAudio");
				}
				else
				{
					bcEventParams = new BCEventParams(BCEventReason.Added);
				}
				// Param carries the asset type, asset ID and stream index, while the event and
				// history entry target the ClipInfo.
				bcEventParams.Param = info;

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, bcEventParams);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return retVal;
		}

		/// <summary>
		/// ClipInfoからESをはずす
		/// </summary>
		/// <param name="clipInfoId">アセットの情報を持つClipInfo_ID</param>
		/// <param name="assetType">アセットのタイプ</param>
		/// <param name="assetId">アセットのID</param>
		/// <param name="assetIdx">アセットのストリーム番号</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <param name="clipStreamType">オブジェクトのストリームのタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult RemoveAssetFromClip(long clipInfoId, ObjectType assetType, long assetId, int assetIdx, ClipStreamType clipStreamType, AuthAppUIType uiType)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// As in AddAssetToClip, the engine receives assetId before assetType.
			AuthAppResult retVal = streamEngine.RemoveESFromClip(clipInfoId, assetId, assetType, assetIdx, clipStreamType);
			if(retVal.IsResultSuccess)
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();
				
				// ParamにはAssetTypeとAssetIDとstreamIdxが必要
				ObjectInfo info = new ObjectInfo(assetType, assetId);
				info.Param = assetIdx;
				BCEventParams bcEventParams;
				// This mirrors the naming in AddAssetToClip with reason Removed. For example, a
				// SecondaryAudio stream yields Removed with "SecondaryAudio", and a primary stream
				// yields a bare Removed.
				if(clipStreamType == ClipStreamType.SecondaryVideo)
				{
					bcEventParams = new BCEventParams(BCEventReason.Removed, "SecondaryVideo");
				}
				else if(clipStreamType == ClipStreamType.SecondaryAudio)
				{
					bcEventParams = new BCEventParams(BCEventReason.Removed, "SecondaryAudio");
				}
				else
				{
					bcEventParams = new BCEventParams(BCEventReason.Removed);
				}
				bcEventParams.Param = info;

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, bcEventParams);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			return retVal;
		}
		#endregion
		#region Streaminfo系の編集
		/// <summary>
		/// ストリーム登録区間の編集
		/// <br>Note     : StreaminfoのtimeEditをするイベントハンドラ</br>
		/// </summary>
		/// <param name="clipInfoId">アセットの情報を持つClipInfo_ID</param>
		/// <param name="assetType">アセットのタイプ</param>
		/// <param name="assetId">アセットのID</param>
		/// <param name="assetIdx">アセットのストリーム番号</param>
		/// <param name="isSecVideo">セカンダリビデオストリーム登録時のみbTrue</param>
		/// <param name="offset">ESの開始時刻</param>
		/// <param name="duration">ESの時間</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SetEsTime(long clipInfoId, ObjectType assetType, long assetId, int assetIdx, bool isSecVideo, ulong offset, ulong duration, AuthAppUIType uiType)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			// 実処理
			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// offset and duration are passed through unchanged. isSecVideo selects the stream kind
			// inside the engine and the reason text below.
			AuthAppResult retVal = streamEngine.SetEsTimeToStreamInClip(clipInfoId, assetId, assetType, assetIdx, isSecVideo, offset, duration);
			
			if(retVal.IsResultSuccess)
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				// ParamにはAssetTypeとAssetIDとstreamIdxが必要
				ObjectInfo info = new ObjectInfo(assetType, assetId);
				info.Param = assetIdx;
				BCEventParams bcEventParams;
				// The reason text is "ESTime SecondaryVideo" when isSecVideo is true and "ESTime"
				// otherwise. Param has the same layout as in the clip add and remove handlers.
				if(isSecVideo)
				{
					bcEventParams = new BCEventParams(BCEventReason.Changed, "ESTime SecondaryVideo");
				}
				else
				{
					bcEventParams = new BCEventParams(BCEventReason.Changed, "ESTime");
				}
				bcEventParams.Param = info;

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, bcEventParams);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			
			return retVal;
		}

		#endregion
		/// <summary>
		/// ES Offset
		/// <br>Note     : ESに対してOffset値を算出する</br>
		/// </summary>
		/// <param name="clipInfoId">アセットの情報を持つClipInfo_ID</param>
		/// <param name="assetType">アセットのタイプ</param>
		/// <param name="assetId">アセットのID</param>
		/// <param name="assetIdx">アセットのストリーム番号</param>
		/// <param name="isSecVideo">セカンダリビデオストリーム登録時のみbTrue</param>
		/// <param name="offset">ESの開始時刻</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SetEsOffsetTimeFromVideo(long clipInfoId, ObjectType assetType, long assetId, int assetIdx, bool isSecVideo, ulong offset, AuthAppUIType uiType)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			// 実処理
			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// Only the offset is passed here, without a duration, in contrast to SetEsTime.
			AuthAppResult retVal = streamEngine.SetEsOffsetTimeFromVideo(clipInfoId, assetId, assetType, assetIdx, isSecVideo, offset);
			
			if(retVal.IsResultSuccess)
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				// ParamにはAssetTypeとAssetIDとstreamIdxが必要
				ObjectInfo info = new ObjectInfo(assetType, assetId);
				info.Param = assetIdx;
				BCEventParams bcEventParams;
				// The texts "Offset SecondaryVideo" and "Offset" keep this change distinct from
				// the "ESTime" events.
				if(isSecVideo)
				{
					bcEventParams = new BCEventParams(BCEventReason.Changed, "Offset SecondaryVideo");
				}
				else
				{
					bcEventParams = new BCEventParams(BCEventReason.Changed, "Offset");
				}
				bcEventParams.Param = info;

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.ClipInfo, clipInfoId, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.ClipInfo, clipInfoId, uiType, bcEventParams);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			
			return retVal;
		}


		#region PlayItems系の編集
		/// <summary>
		/// 再生区間のＩＮ／ＯＵＴ点を設定(先頭／最後尾フレームNo.指定)
		/// </summary>
		/// <param name="playItemInfo">PlayItemのオブジェクト情報</param>
		/// <param name="inTime">セットするＩＮ点のフレームNo.</param>
		/// <param name="outTime">セットするＯＵＴ点のフレームNo.</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SetPlayItemInOutTime(IAssetObject playItemInfo, uint inTime, uint outTime, AuthAppUIType uiType)
		{
			AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);
			
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();

			// If an event sequence is already running, this call joins it. It begins a sequence
			// only when none is running, and only in that case ends or cancels it, so an outer
			// sequence stays open across nested calls.
			bool IsSeqflag = this.IsDuringEventSequence();
			if(!IsSeqflag)
			{
				this.BeginEventSequence();
			}

			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);
	
			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// The in and out frame numbers go to the engine as given. The engine's result alone
			// decides between rollback and commit.
			retVal = streamEngine.SetPlayItemInOutTimeByDialog(playItemInfo, inTime, outTime);

			if(retVal.IsResultSuccess == false)
			{
				//////////////////////////////////////////////////////////////////
				// リビジョン情報の更新等は行わない
				// 同一のプロジェクト情報が存在した場合には編集前の情報に戻す
				//////////////////////////////////////////////////////////////////

				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();

				// The sequence is cancelled only after rollback and discard, and only if this call
				// started it.
				if(!IsSeqflag)
				{
					this.CancelEventSequence();
				}
			}
			else
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "InOutTime");

				// History and broadcast are keyed on ObjectType.PlayItem with the PlayItem's ID.
				// No Param is set on the event.
				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.PlayItem, playItemInfo.ID, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.PlayItem, playItemInfo.ID, uiType, bcEventParams);

				if(!IsSeqflag)
				{
					// The sequence is ended only after the commit, history entry and broadcast,
					// and only if this call started it.
					this.EndEventSequence();
				}
			}
			return retVal;
		}


		/// <summary>
		/// 同期区間のＩＮ／ＯＵＴ点を設定(先頭／最後尾フレームNo.指定)
		/// </summary>
		/// <param name="subPlayItemInfo">SubPlayItemのオブジェクト情報</param>
		/// <param name="inTime">セットするＩＮ点のフレームNo.</param>
		/// <param name="outTime">セットするＯＵＴ点のフレームNo.</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SetSubPlayItemInOutTime(IAssetObject subPlayItemInfo, uint inTime, uint outTime, AuthAppUIType uiType)
		{
			AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);

			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();

			// Uses the same sequence ownership as SetPlayItemInOutTime: it begins, ends or cancels
			// a sequence only when none was already running.
			bool IsSeqflag = this.IsDuringEventSequence();
			if(!IsSeqflag)
			{
				this.BeginEventSequence();
			}

			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// Failure rolls back and cancels any sequence this call began. Success commits and
			// records under ObjectType.SubPlayItem.
			retVal = streamEngine.SetSubPlayItemInOutTimeByDialog(subPlayItemInfo, inTime, outTime);
		
			if(retVal.IsResultSuccess == false)
			{
				//////////////////////////////////////////////////////////////////
				// リビジョン情報の更新等は行わない
				// 同一のプロジェクト情報が存在した場合には編集前の情報に戻す
				//////////////////////////////////////////////////////////////////

				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();

				if(!IsSeqflag)
				{
					this.CancelEventSequence();
				}
			}
			else
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "InOutTime");	
			
				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, bcEventParams);

				if(!IsSeqflag)
				{
					this.EndEventSequence();
				}
			}
			return retVal;
		}


		/// <summary>
		/// 再生区間同期相対時刻設定
		/// </summary>
		/// <param name="subPlayItemInfo">SubPlayItemのオブジェクト情報</param>
		/// <param name="syncStartPTS">設定する相対時刻</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult SetSyncStartPTS(IAssetObject subPlayItemInfo, uint syncStartPTS, AuthAppUIType uiType)
		{
			AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);

			// Unlike the in/out handlers, this method does no event sequence handling. Only the
			// rollback and commit pattern applies.
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();

			// ロールバック情報初期化
			m_prgMng.InitRollbackInfo(ObjectType.ClipInfo);

			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// syncStartPTS is passed to the engine unchanged. Success is recorded with reason text
			// "SyncStartPTS" against the SubPlayItem.
			retVal = streamEngine.SetSyncStartPTS(subPlayItemInfo, syncStartPTS);
			
			if(retVal.IsResultSuccess == false)
			{
				//////////////////////////////////////////////////////////////////
				// リビジョン情報の更新等は行わない
				// 同一のプロジェクト情報が存在した場合には編集前の情報に戻す
				//////////////////////////////////////////////////////////////////

				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}
			else
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "SyncStartPTS");

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.SubPlayItem, subPlayItemInfo.ID, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.SubPlayItem, subPlayItemInfo.ID, uiType, bcEventParams);
			}
			return retVal;
		}


		/// <summary>
		/// 再生区間にClipを追加する
		/// </summary>
		/// <param name="clipInfoInfo">Addされる側(追加されたPlayItemにひもづくClip)のClipInfoのオブジェクト情報</param>
		/// <param name="playItemInfo">Addする側(追加したPlayItem)のPlayItemのオブジェクト情報</param>
		/// <param name="uiType">呼び出し元のアプリケーションタイプ</param>
		/// <param name="angleIdx">ＰＬ番号該当アングルＩＤＸ</param>
		/// <param name="selectedEsIdxList">PlayItem内に登録されている整理番号と、インポートしようとしているClip_ID群から作られた同類のESの整理番号からならなるリスト</param>
		/// <returns>成功/失敗</returns>
		public AuthAppResult AddClipToPlayItem(IAssetObject clipInfoInfo, IAssetObject playItemInfo, AuthAppUIType uiType, int angleIdx, ArrayList selectedEsIdxList)
		{
			if(!m_prgMng.EnableUpdateDB) return ProjectDBStateErrorProc();
			// ロールバック情報初期化
			// 以下処理時に親データ(PlayItem)の削除するためPlayItemを指定
			m_prgMng.InitRollbackInfo(ObjectType.PlayItem);

			StreamEditorEngine streamEngine = new StreamEditorEngine(m_prgMng);
			// The engine receives the PlayItem first and the ClipInfo third. angleIdx and
			// selectedEsIdxList are passed through unchanged.
			AuthAppResult retVal = streamEngine.AddClipToPlayItem(playItemInfo, angleIdx, clipInfoInfo, selectedEsIdxList);

			if(retVal.IsResultSuccess)
			{
				// コミット
				int revisionBefore = this.m_prgMng.Revision;
				int revisionAfter = this.m_prgMng.CommitChanges();

				// ParamにはClipinfoのIDとアングルＩＤＸが必要
				ObjectInfo info = new ObjectInfo(ObjectType.ClipInfo, clipInfoInfo.ID);
				// Param pairs the ClipInfo ID with the angle index, while the event and history
				// entry target the PlayItem. For example, adding a clip at angle 1 sends Added
				// with Param holding that ClipInfo and 1.
				info.Param = angleIdx;
				BCEventParams bcEventParams = new BCEventParams(BCEventReason.Added);	
				bcEventParams.Param = info;

				m_operateMng.AddEvent(EventType.Update, uiType, ObjectType.PlayItem, playItemInfo.ID, bcEventParams, revisionBefore, revisionAfter);

				// BCEventを発行
				SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.PlayItem, playItemInfo.ID, uiType, bcEventParams);
			}
			else
			{
				// エラーの場合
				// ロールバック
				m_prgMng.RollBackSequence();
				m_prgMng.DiscardChanges();
			}

			// On failure retVal holds the engine's error after rollback. On success it is the
			// engine's own success result.
			return retVal;
		}
		#endregion
	}
}
