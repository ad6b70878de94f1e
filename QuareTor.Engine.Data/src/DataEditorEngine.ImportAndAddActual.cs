/*
 * Implements part of the data editor engine: it checks for name clashes before a graphic asset is
 * moved, raises effect durations to their minimums, asks a subscriber to choose a video type, and
 * imports BDN and Scenarist Designer files into the project. BDN import runs on a worker thread
 * behind a modal progress dialog, while Scenarist Designer import and update run synchronously.
 * Both paths report their outcome through the shared m_result field and fill caller-supplied
 * ObjectInfo lists. Further helpers map frame rates to timecode modes and find a window's owning
 * IG or PG asset. Others prepare, decode and post-process actual-info assets, name unlabeled
 * navigation-command jump targets, and look for a file name in its directory.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Windows.Forms;

using QuareTor.Resource;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using QuareTor.Client.ProjectManager;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Library;
using QuareTor.Library.BdAnalyze;
using QuareTor.Library.Mui;
using QuareTor.Library.EncDec;
using QuareTor.Library.BD;
using QuareTor.Library.BDNImport;
using Sonic.ScenaristDesignerImport;

namespace QuareTor.Engine.Data
{
    /////////////////////////////////////////////////////////
    // DataエディタロジックEngineクラス：IEngineControlIF
    /////////////////////////////////////////////////////////
    public partial class DataEditorEngine : IEngineControlIF
    {
        /////////////////////////////////////////////////////////////
        // Movaフォルダを移動する際に、移動先に同名のフォルダあるいは
        // アセットがないかどうかのチェック
        public AuthAppResult CheckGraphicMoveDstSameName(object dstParentObj, object moveAssetObj) {
            // The result starts as Error, so a destination whose object type does not match
            // its runtime class returns that code.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            // Both arguments are cast without a check, so either one must implement IAssetObject
            // or the cast throws InvalidCastException.
            IAssetObject pobj = (IAssetObject)dstParentObj;
            IAssetObject mAsset = (IAssetObject)moveAssetObj;

            // When the destination is the asset's current parent, the asset's own name would be
            // found among the children. The method therefore returns Success here, before any
            // lookup.
            if (pobj.ID == mAsset.ParentObjectID) {
                result.Code = AuthAppResultCode.Success;
                return result;
            }

            // Collects the names of the destination's direct children. Each case also requires the
            // runtime class to match ObjectType. A parent type not listed falls to default with an
            // empty list and so yields Success.
            ArrayList childList = new ArrayList();
            switch (pobj.ObjectType) {
                case ObjectType.IG:
                    if (!(dstParentObj is IGAsset)) {
                        return result;
                    }
                    IGAsset ig = (IGAsset)dstParentObj;
                    foreach (IGEpoch cig in ig.Epochs) {
                        childList.Add(cig.Name);
                    }
                    break;
                case ObjectType.IGEpoch:
                    if (!(dstParentObj is IGEpoch)) {
                        return result;
                    }
                    IGEpoch igep = (IGEpoch)dstParentObj;
                    foreach (IGDisplaySet disSet in igep.DisplaySets) {
                        childList.Add(disSet.Name);
                    }
                    break;
                case ObjectType.PG:
                    if (!(dstParentObj is PGAsset)) {
                        return result;
                    }
                    PGAsset pg = (PGAsset)dstParentObj;

                    //子情報の取得
                    FetchGraphicAsset(pg, false);
                    // PG is the only case that calls FetchGraphicAsset before reading its
                    // children.
                    foreach (PGEpoch cpg in pg.Epochs) {
                        childList.Add(cpg.Name);
                    }
                    break;
                case ObjectType.TextST:
                    if (!(dstParentObj is TextSTAsset)) {
                        return result;
                    }
                    TextSTAsset textst = (TextSTAsset)dstParentObj;
                    foreach (TextSTDialogPresentation dp in textst.DialogPresentations) {
                        childList.Add(dp.Name);
                    }
                    break;
                case ObjectType.TextSTDialogStyle:
                    if (!(dstParentObj is TextSTDialogStyle)) {
                        return result;
                    }
                    TextSTDialogStyle ds = (TextSTDialogStyle)dstParentObj;
                    foreach (TextSTRegionStyle rs in ds.RegionStyles) {
                        childList.Add(rs.Name);
                    }
                    break;
                case ObjectType.TextSTDialogPresentation:
                    if (!(dstParentObj is TextSTDialogPresentation)) {
                        return result;
                    }
                    TextSTDialogPresentation dp2 = (TextSTDialogPresentation)dstParentObj;
                    foreach (TextSTDialogRegion r in dp2.DialogRegions) {
                        childList.Add(r.Name);
                    }
                    break;
                default:
                    break;
            }
            // Uses case-sensitive string equality, so "Menu" and "menu" do not clash.
            foreach (String name in childList) {
                if (name == mAsset.Name) {
                    result.Code = AuthAppResultCode.NameErrorSameName;
                    return result;
                }
            }

            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// Takes each effect in the sequence and raises its duration to the minimum if it is
        /// shorter. For example, a minimum of 30 with a duration of 20 becomes 30, while a duration
        /// of 40 is kept. Each effect is then saved. The method stops at the first exception or
        /// failed save, and effects already saved stay saved. An empty Effects list returns
        /// Success.
        /// </summary>
        public AuthAppResult SetMinEffectDurationValue(object effectSeqObj) {
            //パラメータチェック
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (!(effectSeqObj is EffectSequence)) {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            EffectSequence effectSeq = (EffectSequence)effectSeqObj;
            foreach (Effect effect in effectSeq.Effects) {
                uint minimumVal = 0;
                try {
                    minimumVal = effect.GetMinEffectDurationValue(effectSeq);
                    if (minimumVal > effect.GetEffectDuration()) {
                        effect.SetEffectDuration(minimumVal, effectSeq);
                    }
                } catch (Exception ex) {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, ex.Message);
                }

                // WrapSetAsset is called for every effect, including those whose duration was not
                // changed.
                result = WrapSetAsset(effect);
                if (!result.IsResultSuccess) {
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// The choice is delegated to whoever handles the DataTypeResolve event, which is offered
        /// BDMV, VIDEO_TS and HV_HD. On Cancel the ref argument is left unchanged and Cancel is
        /// returned.
        /// </summary>
        public AuthAppResult SelectVideoType(ref VideoType videoType)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            new QuareTor.UI.Common.UISelectVideoTypeDialog();

            ACU.MainForm.Activate();
            DataTypeResolveEventArgs e;
            e = new DataTypeResolveEventArgs(null, new VideoType[]{VideoType.BDMV, VideoType.VIDEO_TS, VideoType.HV_HD}); 
            // OnDataTypeResolve does nothing when no handler is attached, so the outcome then
            // rests on the defaults in DataTypeResolveEventArgs.
            OnDataTypeResolve(e);
            if (e.Cancel) {
                result.Code = AuthAppResultCode.Cancel;
                return result;
            }
            videoType = e.VideoType;
            return result;
        }

        // エディタ固有処理：プロジェクトへインポート
        public AuthAppResult ImportBDNFile(long parentFolderID, string fileName,
                                           ArrayList objectInfos, out Folder parentFolder)
        {
            // Imports the BDN file, validates the new parent asset, and appends ObjectInfo entries
            // for it and its children to the caller's objectInfos list.
            AuthAppResult result = null;

            IAssetObject asset = null;
            SortedList assetList = null;
            // On failure the method returns at once, leaving parentFolder as ImportBDNFileProc set
            // it, which is null unless the import succeeded.
            if (!(result = ImportBDNFileProc(parentFolderID, fileName,
                                             out asset, out assetList, out parentFolder)).IsResultSuccess) {
                return result;
            }

            //BD-Spec標準確認処理
            AbstractAsset aa = (AbstractAsset)asset;
            // The BD-spec standard check runs only for object types that IsBdSpecCheckAsset
            // accepts, using the asset's own CodingType.
            if (IsBdSpecCheckAsset(asset.ObjectType) && !(result = AssetCheckBdSpecStandard(asset, aa.CodingType)).IsResultSuccess)
            {
                return result;
            }

            // PG assets also go through PGEncode under their own ID. If that fails, nothing is
            // added to objectInfos.
            if (asset != null && asset.ObjectType == ObjectType.PG)
            {
                //Picture用に整合性チェック、オブジェクト間の関連付け
                if (!(result = PGEncode(ObjectType.PG, asset.ID, (PGAsset)asset, false)).IsResultSuccess) {
                    return result;
                }
            }

            //親フォルダのObjectInfoを格納
            ObjectInfo objInfo = new ObjectInfo(asset.ObjectType,asset.ID);
            // Only the parent entry carries event parameters, with reason Added, source
            // "BDNImport" and Param 0. The child entries added below have none.
            BCEventParams bcparam = new BCEventParams(BCEventReason.Added,"BDNImport");
            bcparam.Param = 0;  //InnerID指定なし
            objInfo.Param = bcparam;

            // The parent is appended before its children, so callers see it first.
            objectInfos.Add(objInfo);

            //親フォルダ以下のObjectInfoを格納
            for (int i = 0 ; i < assetList.Count ; i++) {
                // Children are added in the SortedList's key order, read by index.
                IAssetObject childAsset = (IAssetObject)(assetList.GetByIndex(i));
                ObjectInfo childInfo = new ObjectInfo(childAsset.ObjectType,childAsset.ID);
                objectInfos.Add(childInfo);
            }

            return result;
        }
        /// <summary>
        /// Sets up the importer and the progress dialog, runs the import on m_workThread, and
        /// returns m_result after the dialog closes and the worker has been waited on.
        /// </summary>
        private AuthAppResult ImportBDNFileProc(long parentFolderID, string fileName,
                                                out IAssetObject parentAsset,
                                                out SortedList assetList,
                                                out Folder parentFolder)
        {
            // All outputs are cleared first, so every failure path leaves them null.
            parentAsset = null;
            assetList = null;
            parentFolder = null;
            
            BdnImport bdnImport = new BdnImport(projectManager, parentFolderID, fileName);
            // The progress dialog is kept in the field m_prgBar, so the Shown handler and the
            // progress callbacks bound below reach this same instance.
            m_prgBar = new QuareTor.UI.ProgressBar.ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);

            bdnImport.NoticeProgress += new QuareTor.UI.ProgressBar.NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            bdnImport.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            bdnImport.NoticeResult += new QuareTor.UI.ProgressBar.NoticeResultHandler(NoticeResult);
            bdnImport.EnableCancel += new QuareTor.UI.ProgressBar.ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);
            bdnImport.ShowModalDialog += new QuareTor.UI.ProgressBar.ShowModalDialogHandler(m_prgBar.ShowModalDialog);

            // The import runs on a worker thread while ShowDialog below blocks on a modal progress
            // dialog; the importer reports progress, polls for cancel, shows its dialogs and delivers
            // its outcome through the handlers wired above, so they must be attached before Start.
            m_workThread = new Thread(new ThreadStart(bdnImport.Import));
            // starts once the dialog is shown, so no progress report reaches a dialog still being built
            m_prgBar.Shown += new EventHandler(m_prgBar_Shown);
            // ShowDialog blocks the calling thread until the dialog closes.
            m_prgBar.ShowDialog(ACU.MainForm);
            // The dialog is disposed and the field is cleared once it has closed.
            if (m_prgBar != null) {
                m_prgBar.Dispose();
                m_prgBar = null;
            }

            // WaitForWorker is called after the dialog closes. m_result and the importer's results
            // are read only after it returns.
            WaitForWorker(m_workThread);

            // Outputs are copied only on success.
            if (m_result.IsResultSuccess) {
                parentAsset = bdnImport.ParentAsset;
                assetList = bdnImport.AssetList;
                parentFolder = bdnImport.ParentFolder;
            }

            // Clears the thread field so a later import starts from a fresh state.
            m_workThread = null;
            bdnImport = null;

            return m_result;
        }
        
        // エディタ固有処理：プロジェクトへインポート(Scenarist)
        public AuthAppResult ImportScenaristDesignerFile(long parentFolderID, string fileName,
														 ArrayList addedItems, ArrayList removedItems, ArrayList modifiedItems, out bool isUpdateImport)
        {
            // Unlike the BDN path, this one runs synchronously with no progress dialog and no
            // BD-spec check. It merges the parent entry and the importer's added, removed and
            // updated lists into the caller's three lists.
            AuthAppResult result = null;

            IAssetObject asset = null;
			ArrayList Added    = null;
			ArrayList Removed  = null;
			ArrayList Updated  = null;
			if (!(result = ImportScenaristDesignerFileProc(parentFolderID, fileName,
                                                           out asset, out Added, out Removed, out Updated, out isUpdateImport)).IsResultSuccess) {
                return result;
            }

            //親フォルダのObjectInfoを格納
            AbstractAsset aa = (AbstractAsset)asset;
            // The cast of a null asset gives null, so the parent entry is added only when the
            // importer returned one. It goes ahead of the Added entries.
            if (aa != null) {
                ObjectInfo objInfo = new ObjectInfo(asset.ObjectType,asset.ID);
                addedItems.Add(objInfo);
            }

            //親フォルダ以下のObjectInfoを格納
            if (Added != null) {
                // 1.0pあたり、追加した内容を保持
                addedItems.AddRange(Added);
            }
            // Null lists from the importer are skipped, because AddRange throws on null.
            if (Removed != null) {
                // 1.0pあたり、削除した内容を保持
                removedItems.AddRange(Removed);
            }
            if (Updated != null) {
                // 1.0pあたり、FromXMLU()した更新した内容を保持
                modifiedItems.AddRange(Updated);
            }
            return result;
        }


        /// <summary>
        /// Runs the Scenarist Designer import on the calling thread and stores its result in the
        /// shared m_result before returning it.
        /// </summary>
        private AuthAppResult ImportScenaristDesignerFileProc(long parentFolderID, string fileName,
                                                              out IAssetObject parentAsset,
                                                              out ArrayList addedItems, out ArrayList removedItems, out ArrayList updatedItems,
                                                              out bool isUpdateImport)
        {
            parentAsset = null;
            addedItems = null;
            removedItems = null;
            updatedItems = null;
            isUpdateImport = false;
            ScenaristDesignerImport Import = new ScenaristDesignerImport(projectManager, parentFolderID, fileName);

            m_result = Import.Import();
			
			// An invalid file logs its own message, Cancel logs nothing, and any other failure
			// logs a generic import error. All outputs stay null in these cases.
			if (!m_result.IsResultSuccess) 
			{
                // インポート処理失敗
				if (m_result.Code == AuthAppResultCode.NotValidScenaristDesignerFile)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.NotValidScenaristDesignerFile, fileName);
				}
				else if (m_result.Code != AuthAppResultCode.Cancel)
				{
					// キャンセル以外でエラーだった場合、エラーログをout
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.FailedScenaristDesignerImport, fileName);
				}
			} 
			else 
			{
				parentAsset = Import.ParentAsset;
                addedItems = Import.AddedItems;
                removedItems = Import.RemovedItems;
                updatedItems = Import.UpdatedItems;
                isUpdateImport = Import.IsUpdateImport;
				// Passed by ref because AddRelatedObjectInfo may replace a null updatedItems with
				// a new list.
				AddRelatedObjectInfo(ref updatedItems, Import.RelatedObjectIDs, removedItems);
			}

            return m_result;
        }

        // エディタ固有処理：プロジェクトへインポート(ScenaristDesigner)
		public AuthAppResult DesignerUpdateIG_PG(long parentAssetID, string fileName,
												 ArrayList addedItems, ArrayList removedItems, ArrayList modifiedItems, out ArrayList warningStrList)
		{
			// Follows the same flow as ImportScenaristDesignerFile, but updates an existing IG or
			// PG asset by ID instead of importing under a folder. It also returns the importer's
			// warnings and adds no parent entry. On failure warningStrList is null.
			AuthAppResult result = null;

			IAssetObject asset = null;
			ArrayList Added    = null;
			ArrayList Removed  = null;
			ArrayList Updated  = null;
			if (!(result = DesignerUpdateIG_PGProc(parentAssetID, fileName,
												   out asset, out Added, out Removed, out Updated, out warningStrList)).IsResultSuccess) {
				return result;
			}

			// 親フォルダ以下のObjectInfoを格納
			if (Added != null) {
				// 1.0pあたり、追加した内容を保持
				addedItems.AddRange(Added);
			}
			if (Removed != null) {
				// 1.0pあたり、削除した内容を保持
				removedItems.AddRange(Removed);
			}
			if (Updated != null) {
				// 1.0pあたり、FromXMLU()した更新した内容を保持
				modifiedItems.AddRange(Updated);
            }
			return result;
		}
        private AuthAppResult DesignerUpdateIG_PGProc(long parentAssetID, string fileName,
													  out IAssetObject parentAsset,
													  out ArrayList addedItems, out ArrayList removedItems, out ArrayList updatedItems,
													  out ArrayList warningStrList)
		{
			parentAsset    = null;
			addedItems     = null;
			removedItems   = null;
			updatedItems   = null;
			warningStrList = null;
			// The asset ID is passed where the import path passes a folder ID.
			ScenaristDesignerImport Import = new ScenaristDesignerImport(projectManager, parentAssetID, fileName);

			// Update is called here where the import path calls Import. Both results go through
			// m_result.
			m_result = Import.Update();

			if (m_result.IsResultSuccess)
			{
				parentAsset    = Import.ParentAsset;
				addedItems     = Import.AddedItems;
				removedItems   = Import.RemovedItems;
				updatedItems   = Import.UpdatedItems;
				warningStrList = Import.WarningStrings;
				AddRelatedObjectInfo(ref updatedItems, Import.RelatedObjectIDs, removedItems);
			} 
			else 
			{
				// alt 不正なファイル
				if (m_result.Code == AuthAppResultCode.NotValidScenaristDesignerFile)
				{
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.NotValidScenaristDesignerFile, fileName);
				}
				// lat キャンセルでエラー
				else if (m_result.Code == AuthAppResultCode.Cancel)
				{
					// 処理なし
					return m_result;
				}
				// alt エラー
				else 
				{
					// エラーログを出力する
					LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.FailedScenaristDesignerUpdate, fileName);
				}
			}
			return m_result;
		}

		// updatedItems、removedItemsを比較し、
		// updatedItemsに含まれない関連オブジェクトを追加する。
		private void AddRelatedObjectInfo(ref ArrayList updatedItems, ArrayList relatedIDs, ArrayList removedItems)
		{
			// alt 関連オブジェクトがない場合、なにもしない
			if( null == relatedIDs )
			{
				// With no related IDs the updated list is left exactly as it was, including a
				// null.
				return;
			}

			// Both tables act as sets keyed by ObjectID, so a duplicate in either input list is
			// recorded once.
			Hashtable preUpdateObj     = new Hashtable();
			Hashtable preRemoveObj     = new Hashtable();
			
			if (null != updatedItems)
			{
				// foreach ObjectInfoがobjectList上に存在していないか判定
				foreach (ObjectInfo objInfo in updatedItems)
				{
					if (preUpdateObj.ContainsKey(objInfo.ObjectID))
					{
						continue;
					}
					preUpdateObj.Add(objInfo.ObjectID, objInfo);
				}
			}

			if (null != removedItems ) {
				foreach (ObjectInfo objInfo in removedItems) {
					if (preRemoveObj.ContainsKey(objInfo.ObjectID)) {
						continue;
					}
					preRemoveObj.Add(objInfo.ObjectID, objInfo);
				}
			}

			// foreach relatedObject
			foreach( long objID in relatedIDs )
			{
				// alt updatedItems、removedItemsにobjIDが存在しなければ
				if( !(preUpdateObj.ContainsKey(objID)) && !(preRemoveObj.ContainsKey(objID)))
				{
					// updatedItemsには親オブジェクトが存在しない場合がある。
					if (null == updatedItems)
					{
						// Created only when a related ID actually has to be added.
						updatedItems = new ArrayList();
					}

					// updatedItemsに追加
					updatedItems.Add( new ObjectInfo( projectManager.GetObjectType(objID), objID ) );
				}
			}
		}

        //BD-Spec標準設定の確認
        private QuareTor.Library.TCFrameMode ConvertToTCFrameMode(QuareTor.Objects.Asset.VideoFrameRate frameRate, bool bActual, bool isDrop)
        {
            // bActual takes precedence over isDrop at 29.97 and 59.94. Rate_29_97 with bActual
            // false and isDrop true gives TC_Rate_29_97DF. isDrop has no effect at 23.97 or at the
            // integer rates, and any rate not listed maps to TC_Rate_Unknown.
            QuareTor.Library.TCFrameMode TCFrameMode;
            if (QuareTor.Objects.Asset.VideoFrameRate.Rate_23_97 == frameRate)
            {
                if (bActual)
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_23_976_Actual;
                }
                else
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_23_976;
                }
            }
            else if (QuareTor.Objects.Asset.VideoFrameRate.Rate_24_00 == frameRate) 
            {
                TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_24;
            }
            else if (QuareTor.Objects.Asset.VideoFrameRate.Rate_25_00 == frameRate)
            {
                TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_25;
            }
            else if (QuareTor.Objects.Asset.VideoFrameRate.Rate_29_97 == frameRate)
            {
                if (bActual)
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_29_97_Actual;
                }
                else if (isDrop)
	            {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_29_97DF;
                }
                else
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_29_97;
                }
            }
            else if (QuareTor.Objects.Asset.VideoFrameRate.Rate_50_00 == frameRate)
            {
                TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_50;
            }
            else if (QuareTor.Objects.Asset.VideoFrameRate.Rate_59_94 == frameRate)
            {
                if (bActual)
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_59_94_Actual;
                }
                else if (isDrop)
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_59_94DF;
                }
                else
                {
                    TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_59_94;
                }
            }
            else
            {
                TCFrameMode = QuareTor.Library.TCFrameMode.TC_Rate_Unknown;
            }
            return TCFrameMode;
        }

        private GraphBaseAsset GetParentObjectPGIGAsset(Window WindowObj)
        {
            // A window's parent is first looked up as an IG effect sequence, and from there the
            // code climbs through IGEpoch to IG. Only when that lookup returns null is the parent
            // treated as a PG epoch whose parent is the PG.
            GraphBaseAsset gbAsset = null;
            //IG配下のwindowの場合
            object effectObj = projectManager.GetAsset(WindowObj.ParentObjectID, ObjectType.IGEffectSequence);
            // A non-null result that is not an EffectSequence does not fall back to the PG lookup,
            // so null is returned.
            if (effectObj != null) {
                if (effectObj is EffectSequence) {
                    EffectSequence effectSeq = (EffectSequence)effectObj;
                    object pObj = projectManager.GetUpstreamAssetObject(effectSeq.ParentObjectID, ObjectType.IGEpoch, ObjectType.IG);
                    if (pObj is GraphBaseAsset) {
                        gbAsset = (GraphBaseAsset)pObj;
                    }
                }
            //PG配下のwindowの場合
            } else {
                object pgEpochObj = projectManager.GetAsset(WindowObj.ParentObjectID, ObjectType.PGEpoch);
                if( pgEpochObj is PGEpoch ) {
                    PGEpoch epoch = (PGEpoch) pgEpochObj;
                    object pgObj = projectManager.GetAsset(epoch.ParentObjectID, ObjectType.PG);
                    if( pgObj is GraphBaseAsset) {
                        gbAsset = (GraphBaseAsset)pgObj;
                    }
                }
            }
            return gbAsset;
        }

        private void OnDataTypeResolve(DataTypeResolveEventArgs e) {
            // The null check lets the event be raised with no subscriber, in which case the args
            // are left untouched.
            if (dataTypeResolveHandler != null) {
                dataTypeResolveHandler(this, e);
            }
        }

        /// <summary>
        /// 実績情報DECODEログ情報の設定
        /// </summary>
        private AuthAppResult AddActualDecodeProc(String muiFilePath, Object assetObj, ref ArrayList soundList, ref ArrayList fontList)
        {
            // A null path returns Error. Object types other than IG, PG and TextST return Success
            // without decoding anything.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (muiFilePath == null) {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            IAssetObject asset = (IAssetObject)assetObj;
            if (ObjectType.IG == asset.ObjectType) {
                // For IG, soundList is replaced with every sound in the project before decoding.
                // Only TextSTDecode writes to fontList.
                soundList = projectManager.GetSoundAll();
                result = IGDecode(muiFilePath, assetObj);
            } else if (ObjectType.PG == asset.ObjectType) {
                result = PGDecode(muiFilePath, assetObj);
            } else if (ObjectType.TextST == asset.ObjectType) {
                //実績情報MUIのDecode前に、gAssetに設定（ScreenSize,VideoFormat）
                result = SetGraphicAssetParam(assetObj, asset.ObjectType);
                // If setting the graphic parameters fails, TextST decoding is skipped.
                if (!result.IsResultSuccess) {
                    return result;
                }
                result = TextSTDecode(muiFilePath, assetObj, ref fontList);
            }

            return result;
        }

        /// <summary>
        /// 実績情報のパラメータ設定
        /// </summary>
        private AuthAppResult AddActualParamSet(Object assetObj, Int64 parentID, String filePath, ArrayList esFilePathList)
        {
            // Defaults isRename to true, so the asset is renamed after the file.
            return AddActualParamSet(assetObj, parentID, filePath, esFilePathList, true);
        }

        // AddActualParamSetの拡張（空でなく、リネームしたくない時の処理を分けた）
        private AuthAppResult AddActualParamSet(Object assetObj, Int64 parentID, String filePath, ArrayList esFilePathList, bool isRename)
        {
            // The result starts as Error, so a non-AbstractAsset or a failed file-time and size
            // step returns Error with the asset only partly changed or not changed at all.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            //アセットの親ID、ファイルの更新日時とファイル名を設定。
            if (!(assetObj is AbstractAsset)) return result;
            AbstractAsset asset = (AbstractAsset)assetObj;

            //エンコードするファイルの更新日時、ファイルサイズを設定し、Encodeファイルの整合性をチェック
            if (SetLastWriteTimeAndFileSize(asset) != AuthAppResultCode.Success) {
                return result;
            }

            //親IDを設定。
            if (IsParentObjectTypeFolder(asset.ObjectType)) {
                asset.ParentFolderID = parentID;
            } else {
                asset.ParentObjectID = parentID;
            }
            if (isRename) {
                //Nameプロパティにはファイル名のみセット
                asset.Name = System.IO.Path.GetFileName(filePath);
            }

            result.Code = AuthAppResultCode.Success;
            return result; 
        }

        /// <summary>
        /// 実績情報のDB登録後処理
        /// </summary>
        private AuthAppResult AddActualAfterSetDBProc(Object assetObj, Int64 objectID, ArrayList objectInfos, ArrayList soundList, ArrayList fontList)
        {
            // The ObjectInfo uses the objectID argument, not asset.ID, and it is recorded even
            // when the type-specific step that follows fails.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            IAssetObject asset = (IAssetObject)assetObj;
            // ObjectInfoを格納
            ObjectInfo refObjInfo = new ObjectInfo(asset.ObjectType, objectID);
            objectInfos.Add(refObjInfo);

            //Queueタイプ実績情報整合性チェック
            if (ObjectType.QUEUE == asset.ObjectType) {
                // Queue assets get a total-size check on sound waves. Fonts, IG sound waves and
                // TextST fonts are registered by their own helpers, and other types only get the
                // ObjectInfo.
                result = CheckSoundWaveTotalSize();
            } else if (ObjectType.BDMV_FONT == asset.ObjectType) {
                //BD Font情報の設定
                result = AddBdmvFont(assetObj);
            } else if (ObjectType.IG == asset.ObjectType) {
                //SoundWave情報の設定
                result = AddSoundWaveInfo(assetObj, objectInfos, soundList);
            } else if (ObjectType.TextST == asset.ObjectType) {
                //Font情報の設定
                result = AddFontInfo(assetObj, objectInfos, fontList);
            }

            return result;
        }

        /// <summary>
        /// ILカーソル操作によるNaviCmdリストのラベル対話設定の実行
        /// </summary>
        private AuthAppResult SetLabelOfNaviCmd(long igID)
        {
            // An ID of -1 means there is no IG, so Success is returned with no work done.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (-1 == igID) {
                return result;
            }

            try {
                ArrayList list = new ArrayList();
                //指定されたIG以下のNaviCmdリスト情報を取得
                result = this.projectManager.GetAllNaviCmdListByIGID(igID, ref list);
                // A failed fetch returns its failure, and an empty or null list returns the
                // fetch's success.
                if (!result.IsResultSuccess || list == null || list.Count == 0) {
                    return result;
                }

                //取得した全NaviCmdリスト情報から、LabelIDの対話設定が必要なLabel_SETコマンドを収集し、
                //ラベル対話情報を設定かどうかを判定、未設定の場合はラベル対話情報を設定。
                int num;
                for (int i = 0; i < list.Count; i++) {
                    // The counter resets for each list, so generated names restart at "Label#0" in
                    // every list.
                    num = 0;
                    NaviCmdList set_list = (NaviCmdList)list[i];

                    for (int j = 0; j < set_list.Number_of_NaviCmd; j++) {
                        NaviCmd nc = set_list[j];
                        // Only operand 0 is inspected, and only Move commands whose operand is a
                        // Label qualify. Operand values of 0xFFFFFFFF are skipped.
                        NaviCmdOperand op = nc.GetOperand(0);
                        if ((NaviCmdType.Move == nc.NaviCmdType) &&
                            (NaviCmdOperandType.Label == op.OperandType)) {
                            LabelInf label = null;
                            if ((uint)0xFFFFFFFF != op.Val) {
                                // A failed GetLabelInf is taken as meaning the target has no
                                // label. The target is then given the next "Label#n" name and the
                                // whole list is saved. For example, two unlabeled targets in one
                                // list become Label#0 and Label#1.
                                result = set_list.GetLabelInf((int)op.Val, ref label);
                                if (!result.IsResultSuccess) {
                                    string labelName = "Label#" + num.ToString();
                                    num++;
                                    result = set_list.AddLabelInf(labelName, (int)op.Val);
                                    if (!result.IsResultSuccess) {
                                        // break leaves only the inner loop, and the outer loop
                                        // goes on to the next list.
                                        break;
                                    }

                                    result = this.projectManager.SetNaviCmdList((Object)set_list);
                                    if (!result.IsResultSuccess) {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception) {
                // Any exception during the scan or the saves turns the result into Error.
                result.Code = AuthAppResultCode.Error;
            }

            return result;
        }


        /// <summary>
        /// 指定したファイル名と同じファイル名が存在するかを確認する
        /// </summary>
        private Boolean SearchFilePath(string filePath)
        {
            Boolean isHit = false;

            // A null path returns false without touching the file system.
            if (filePath == null) return isHit;

            // The file's directory is listed and each name is compared with the name part of
            // filePath using case-sensitive equality. A missing directory makes GetFiles throw.
            FileInfo fi = new FileInfo(filePath);
            System.IO.DirectoryInfo dInfo = fi.Directory;
            // dInfoディレクトリにあるファイルから同名のファイルを検索する
            foreach (System.IO.FileInfo f in dInfo.GetFiles())
            {
                isHit = false;
                if ((System.IO.Path.GetFileName(filePath) == System.IO.Path.GetFileName(f.FullName)) )
                {
                    isHit = true;
                    break;
                }
            }
            return isHit;
        }
    }
}
