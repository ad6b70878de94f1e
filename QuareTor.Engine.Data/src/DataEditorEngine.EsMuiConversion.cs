/*
 * Converts PG, IG and TextST graphic-stream assets between their ES files and mui files on a
 * worker thread while a modal progress dialog is shown. It also keeps related asset data in step:
 * the virtual flag of the top management asset, child assets registered ahead of their parent, and
 * IG page IDs within a display set. Each conversion builds a decoder or encoder, wires its
 * progress, cancel and result events to a new ProgressBar, and shows the dialog on ACU.MainForm.
 * It then waits for the worker with WaitForWorker before it reads m_result. The worker reports
 * through NoticeResult, which stores m_result and closes the dialog on the UI thread, so m_result,
 * m_prgBar and m_workThread are shared between the two threads. After a successful encode the code
 * clears the virtual state, records the file's write time and size and saves the asset; the IG and
 * PG encoders also drop thumbnail caches.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Threading;

using QuareTor.Library.Mui;
using QuareTor.Library.BD;
using QuareTor.Library.EncDec;
using QuareTor.Library.BDNImport;
using QuareTor.Library.BdAnalyze;
using QuareTor.Environment;
using QuareTor.Common.Error;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Common;
using QuareTor.UI.Log;
using QuareTor.UI.Common;
using QuareTor.Common.Interface;
using QuareTor.UI.ProgressBar;
using QuareTor.Client.ProjectManager;
using ProgressBar = QuareTor.UI.ProgressBar.ProgressBar;
using Button = QuareTor.Objects.Asset.Button;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// DataEditor エンジンクラス.
    /// </summary>
    public partial class DataEditorEngine : IEngineControlIF
    {
        #region PG関係

        #region PG 変換(ESファイル(*.es) → muiファイル(*.mui))

        /// <summary>
        /// ESファイル(*.es) → muiファイル(*.mui)
        /// </summary>
        /// <param name="muiFilePath"></param>
        /// <param name="assetObj"></param>
        private AuthAppResult PGDecode(string muiFilePath, Object assetObj)
        {
            // A wrong asset type only sets Error on the shared m_result and returns before any
            // decoder, dialog or thread is created.
            if (!(assetObj is PGAsset))
            {
                m_result.Code = AuthAppResultCode.Error;
                return m_result;
            }
            PGAsset asset = (PGAsset)assetObj;
            // The decoder reads the ES file at asset.FilePath and writes the mui file at
            // muiFilePath.
            PGDecoder dec = new PGDecoder(projectManager, asset, asset.FilePath, muiFilePath);
            m_prgBar = new ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);
            // All three handlers are attached before the thread starts, because the worker may
            // report progress or its result as soon as it runs.
            dec.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            dec.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            dec.NoticeResult += new NoticeResultHandler(NoticeResult);
            // The worker is started before ShowDialog, so it can finish before the dialog has a
            // window handle; NoticeResult waits for that handle before closing the dialog.
            Thread decodeThread = new Thread(dec.Decode);
            decodeThread.Start();
            try
            {
                // Blocks until NoticeResult closes the dialog or the user closes it.
                m_prgBar.ShowDialog(ACU.MainForm);
            }
            finally
            {
                // The dialog is disposed and the field nulled even if ShowDialog throws;
                // NoticeResult checks for a null or disposed dialog for this reason.
                if (m_prgBar != null)
                {
                    m_prgBar.Dispose();
                    m_prgBar = null;
                }
            }
            // Closing the dialog does not stop the worker, so the code waits for it here; m_result
            // is final only after this call.
            WaitForWorker(decodeThread);
            decodeThread = null;
            dec.Dispose();
            dec = null;
            // On failure the asset's times, epoch state and pool flag stay as they were. On
            // success they are updated from the decoded display sets.
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // PGAssetの開始終了時間アップデート
            asset.UpdateStartEndTime();
            // First表示セットのデコードタイプ設定
            asset.FirstEpochCompositionState = asset.GetFirstDisplaySet().EpochFlag;
            // 表示セットプール情報フラグを落とす
            asset.NonDisplayChildrenFlag = false;
            return m_result;
        }

        #endregion

        #region IG 変換(ESファイル(*.ies) → muiファイル(*.mui))

        /// <summary>
        /// ESファイル(*.ies) → muiファイル(*.mui)
        /// </summary>
        /// <param name="muiFilePath"></param>
        /// <param name="assetObj"></param>
        private AuthAppResult IGDecode(string muiFilePath, Object assetObj)
        {
            // Same flow as PGDecode, with the IG decoder; a non-IGAsset gives Error without
            // starting anything.
            if (!(assetObj is IGAsset))
            {
                m_result.Code = AuthAppResultCode.Error;
                return m_result;
            }
            IGAsset asset = (IGAsset)assetObj;
            IGDecoder dec = new IGDecoder(projectManager, asset, asset.FilePath, muiFilePath);
            m_prgBar = new ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);
            dec.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            dec.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            dec.NoticeResult += new NoticeResultHandler(NoticeResult);
            // Started before the dialog is shown, as in PGDecode.
            Thread decodeThread = new Thread(dec.Decode);
            decodeThread.Start();
            try
            {
                m_prgBar.ShowDialog(ACU.MainForm);
            }
            finally
            {
                if (m_prgBar != null)
                {
                    m_prgBar.Dispose();
                    m_prgBar = null;
                }
            }
            WaitForWorker(decodeThread);
            decodeThread = null;
            dec.Dispose();
            dec = null;
            // The IG path has no post-processing after a successful decode, so both outcomes
            // return m_result unchanged.
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            return m_result;
        }

        #endregion

        #region TextST 変換(ESファイル(*.txe) → muiファイル(*.mui))

        /// <summary>
        /// ESファイル(*.txe) → muiファイル(*.mui)
        /// </summary>
        /// <param name="muiFilePath"></param>
        /// <param name="assetObj"></param>
        private AuthAppResult TextSTDecode(string muiFilePath, Object assetObj, ref ArrayList fontList)
        {
            // Same flow as the other decoders, plus collecting the font assets that the TextST
            // decoder produced.
            if (!(assetObj is TextSTAsset))
            {
                m_result.Code = AuthAppResultCode.Error;
                return m_result;
            }
            TextSTAsset asset = (TextSTAsset)assetObj;
            TextSTDecoder dec = new TextSTDecoder(projectManager, asset, asset.FilePath, muiFilePath);
            m_prgBar = new ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);
            dec.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            dec.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            dec.NoticeResult += new NoticeResultHandler(NoticeResult);
            Thread decodeThread = new Thread(dec.Decode);
            decodeThread.Start();
            try
            {
                // EncodTHREADが終了するのを待つためにDialog表示後にJOINをかける
                m_prgBar.ShowDialog(ACU.MainForm);
            }
            finally
            {
                if (m_prgBar != null)
                {
                    m_prgBar.Dispose();
                    m_prgBar = null;
                }
            }
            // The decoder is disposed only after the font assets have been read from it, not right
            // after the wait as in the other decoders.
            WaitForWorker(decodeThread);
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // On success, each font asset the decoder gathered is appended to the caller's
            // fontList. On failure the method returns above and fontList is left as it was.
            foreach (FontAsset asset1 in dec.FontAssetList.Values)
            {
                fontList.Add(asset1);
            }
            decodeThread = null;
            dec.Dispose();
            dec = null;
            return m_result;
        }

        #endregion

        #region IG 変換(muiファイル(*.mui) → ESファイル(*.ies))

        /// <summary>
        /// muiファイル(*.mui) → ESファイル(*.ies)
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectID"></param>
        private AuthAppResult IGEncode(ObjectType objectType, Int64 objectID, bool isRebuildEnc)
        {
            // The asset is looked up by ID and type; any other type, including a null lookup,
            // gives Error.
            Object obj = projectManager.GetAsset(objectID, objectType);
            if (!(obj is IGAsset))
            {
                m_result.Code = AuthAppResultCode.Error;
                return m_result;
            }
            IGAsset asset = (IGAsset)obj;
            //新規ESファイルのファイルパスを取得
            asset.FilePath = GetEncodePath(objectType, asset.Name, asset.FilePath);
            // GetEncodePath returning null is treated as the user cancelling the save location,
            // giving Cancel. asset.FilePath already holds that null value.
            if (null == asset.FilePath)
            {
                m_result.Code = AuthAppResultCode.Cancel;
                return m_result;
            }
            // 新規muiファイル名作成
            string muiFileName = asset.FilePath + ".mui";
            // The mui name is the ES path with ".mui" appended, e.g. "menu.ies" becomes
            // "menu.ies.mui".
            IGEncoder enc = new IGEncoder(projectManager, asset, asset.FilePath, muiFileName);
            enc.IsRebuildEnc = isRebuildEnc;
            m_prgBar = new ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);
            enc.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            enc.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            enc.NoticeResult += new NoticeResultHandler(NoticeResult);
            // Unlike the decoders, encoders also get EnableCancel so that the worker can switch
            // the dialog's cancel option during the run.
            enc.EnableCancel += new ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);
            Thread encodeThread = new Thread(enc.Encode);
            encodeThread.Start();
            try
            {
                // EncodTHREADが終了するのを待つためにDialog表示後にJOINをかける
                m_prgBar.ShowDialog(ACU.MainForm);
            }
            finally
            {
                if (m_prgBar != null)
                {
                    m_prgBar.Dispose();
                    m_prgBar = null;
                }
            }
            // The result is read only after the worker has ended, for the same reason as in
            // PGDecode.
            WaitForWorker(encodeThread);
            encodeThread = null;
            enc.Dispose();
            enc = null;
            // After a failed or cancelled encode the asset keeps its virtual state, and nothing is
            // saved.
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // 仮想化解除
            asset.IsVirtual = false;
            // muiファイル名保存
            m_result.Code = SetLastWriteTimeAndFileSize(asset);
            // The code returned by SetLastWriteTimeAndFileSize replaces m_result.Code, so a
            // failure here stops the method before the asset is saved.
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // Thumbnail caches for the newly written ES path are cleared before the asset is
            // stored.
            StillImage.ClearThumbnailCaches(asset.FilePath);
            // エンコード後の情報を保存
            m_result = WrapSetAsset(asset);

            // m_result now holds the outcome of WrapSetAsset, not that of the encoder.
            return m_result;
        }

        #endregion

        #region PG 変換(muiファイル(*.mui) → ESファイル(*.es))

        /// <summary>
        /// muiファイル(*.mui) → ESファイル(*.es)
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectID"></param>
        /// <param name="pgAsset_in">引数の PGAsset を使用する(nullなら ID から取得)</param>
        private AuthAppResult PGEncode(ObjectType objectType, Int64 objectID,
            PGAsset pgAsset_in, bool isRebuildEnc)
        {
            // The asset to encode comes from one of three sources: the caller's pgAsset_in, a PG
            // rebuilt from its ES file, or the EDIT instance from the project.
            PGAsset asset = null;

            if (pgAsset_in == null)
            {
                Object obj = projectManager.GetAsset(objectID, objectType);
                if (!(obj is PGAsset))
                {
                    m_result.Code = AuthAppResultCode.Error;
                    return m_result;
                }
                asset = (PGAsset)obj;

                // When the pool-information flag is set, the PG is rebuilt from its ES file
                // through PGDecoder_NoDB. That instance replaces the one returned by GetAsset.
                if (asset.NonDisplayChildrenFlag)
                {
                    m_result = PGDecoder_NoDB.GetPGFromESFile(projectManager, objectID, out asset);
                    if (m_result.IsResultSuccess == false)
                        return m_result;
                }
                else
                {
                    // Otherwise the EDIT instance is fetched and used in place of the displayed
                    // asset; a null result gives Error.
                    PGAsset pgAsset = (PGAsset)projectManager.GetAssetWithInstance(objectID,
                        ObjectType.PG, InstanceType.EDIT);
                    if (pgAsset == null)
                    {
                        m_result.Code = AuthAppResultCode.Error;
                        return m_result;
                    }
                    //修正後にDB上からGetした非表示のassetを表示上のassetと入れ替える
                    asset = pgAsset;
                }
            }
            else
            {
                // A non-null pgAsset_in skips both lookups and is encoded as given.
                asset = pgAsset_in;
            }

            // When m_isInquirySavePath is false the existing FilePath is kept. If that path is
            // null the method returns Cancel below.
            if (m_isInquirySavePath)
            {
                //新規ESファイルのファイルパスを取得
                asset.FilePath = GetEncodePath(objectType, asset.Name, asset.FilePath);
            }
            if (null == asset.FilePath)
            {
                m_result.Code = AuthAppResultCode.Cancel;
                return m_result;
            }

            // 新規muiファイル名作成
            string muiFileName = asset.FilePath + ".mui";
            // The mui name is built as in IGEncode, ES path plus ".mui".
            PGEncoder enc = new PGEncoder(projectManager, asset, asset.FilePath, muiFileName);
            enc.IsRebuildEnc = isRebuildEnc;
            m_prgBar = new ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);
            enc.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            enc.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            enc.NoticeResult += new NoticeResultHandler(NoticeResult);
            enc.EnableCancel += new ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);
            // Held in a field rather than a local because m_prgBar_Shown starts it. It must be
            // assigned before ShowDialog raises Shown.
            m_workThread = new Thread(enc.Encode);
            // starts once the dialog is shown, so no progress report reaches a dialog still being built
            m_prgBar.Shown += new EventHandler(m_prgBar_Shown);
            try
            {
                // EncodTHREADが終了するのを待つ為に DIALOG表示後に JOIN をかける
                m_prgBar.ShowDialog(ACU.MainForm);
            }
            finally
            {
                if (m_prgBar != null)
                {
                    m_prgBar.Dispose();
                    m_prgBar = null;
                }
            }
            // Waits for the thread that was started from the Shown handler.
            WaitForWorker(m_workThread);
            m_workThread = null;
            enc.Dispose();
            enc = null;
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // 仮想化解除
            asset.IsVirtual = false;
            // muiファイル名保存
            m_result.Code = SetLastWriteTimeAndFileSize(asset);
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // Only reached after a successful encode and a successful file-info update.
            StillImage.ClearThumbnailCaches(asset.FilePath);

            // ESファイルを作成（変換）した時に表示セットプール情報フラグを落とす
            if (asset.NonDisplayChildrenFlag)
            {
                // Epoch data is cleared only for assets that came through the
                // NonDisplayChildrenFlag path, and this happens before the asset is saved.
                asset.ClearEpochs();
            }
            
            // エンコード後の情報を保存
            m_result = WrapSetAsset(asset);

            return m_result;
        }

        #endregion

        #region TextST 変換(muiファイル(*.mui) → ESファイル(*.txe))

        /// <summary>
        /// muiファイル(*.mui) → ESファイル(*.txe)
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="objectID"></param>
        private AuthAppResult TextSTEncode(ObjectType objectType, Int64 objectID)
        {
            // Same flow as IGEncode, except that no rebuild option is passed and no thumbnail
            // cache is cleared.
            Object obj = projectManager.GetAsset(objectID, objectType);
            if (!(obj is TextSTAsset))
            {
                m_result.Code = AuthAppResultCode.Error;
                return m_result;
            }
            TextSTAsset asset = (TextSTAsset)obj;
            //新規ESファイルのファイルパスを取得
            asset.FilePath = GetEncodePath(objectType, asset.Name, asset.FilePath);
            // A null save path from GetEncodePath means Cancel, as in IGEncode.
            if (null == asset.FilePath)
            {
                m_result.Code = AuthAppResultCode.Cancel;
                return m_result;
            }
            // 新規muiファイル名作成
            string muiFileName = asset.FilePath + ".mui";
            // The mui name is the chosen ES path plus ".mui".
            TextSTEncoder enc = new TextSTEncoder(projectManager, asset, asset.FilePath, muiFileName);
            m_prgBar = new ProgressBar();
            m_prgBar.SetDialogResult(DialogResult.None);
            enc.NoticeProgress += new NoticeProgressAndStatusHandler(m_prgBar.UpdateProgressAndStatus);
            enc.InquireCancel += new QuareTor.UI.ProgressBar.InquireCancelHandler(m_prgBar.IsCancel);
            enc.NoticeResult += new NoticeResultHandler(NoticeResult);
            enc.EnableCancel += new ProgressEnableCancelHandler(m_prgBar.ProgressEnableCancel);
            Thread encodeThread = new Thread(enc.Encode);
            encodeThread.Start();
            try
            {
                // EncodTHREADが終了するのを待つ為に DIALOG表示後に JOIN をかける
                m_prgBar.ShowDialog(ACU.MainForm);
            }
            finally
            {
                if (m_prgBar != null)
                {
                    m_prgBar.Dispose();
                    m_prgBar = null;
                }
            }
            // m_result is read only after the worker has ended.
            WaitForWorker(encodeThread);
            encodeThread = null;
            enc.Dispose();
            enc = null;
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }
            // 仮想化解除
            asset.IsVirtual = false;

            // muiファイル名保存
            m_result.Code = SetLastWriteTimeAndFileSize(asset);
            // A failed file-info update stops the method before WrapSetAsset.
            if (m_result.IsResultSuccess == false)
            {
                return m_result;
            }

            // エンコード後の情報を保存
            m_result = WrapSetAsset(asset);

            return m_result;
        }

        #endregion

        #region 仮想プロパティ関連

        /// <summary>
        /// 図系オブジェクトの仮想プロパティを変えられる位置を調べて設定する
        /// </summary>
        /// <param name="asset">設定するアセット</param>
        /// <param name="virtualFlag">設定仮想フラグ</param>
        /// <param name="changeFlag">変更されたか</param>
        /// <returns>チェックOKならtrue</returns>
        public bool SetVirtualFlagGraphicAsset
            (Object assetObject, bool virtualFlag, ref bool changeFlag)
        {
            // Passes a throwaway variable for the top object to the overload that reports it.
            Object obj = null;
            return (SetVirtualFlagGraphicAsset(assetObject, virtualFlag, ref changeFlag,
                ref obj));
        }

        /// <summary>
        /// 図系オブジェクトの仮想プロパティを変えられる位置を調べて設定する(トップオブジェクトを返却する)
        /// </summary>
        /// <param name="assetObject">設定するアセット</param>
        /// <param name="virtualFlag">設定仮想フラグ</param>
        /// <param name="changeFlag">変更されたか</param>
        /// <param name="retTopObj">返却されたトップオブジェクト</param>
        /// <returns>チェック成否 OKならtrue</returns>
        public bool SetVirtualFlagGraphicAsset
            (Object assetObject, bool virtualFlag, ref bool changeFlag, ref Object retTopObj)
        {
            // changeFlag is reset first so that every early return of true reports no change.
            changeFlag = false;
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            IAssetObject fromAsset = (IAssetObject)assetObject;
            // Walks up from the given asset to its upstream object at ROOT level.
            Object obj = projectManager.GetUpstreamAssetObject(fromAsset.ID, fromAsset.ObjectType, ObjectType.ROOT);
            if (null == obj) //基本情報の仮想プロパティはチェックを無視しtrueで戻す
                return true;
            // The top object is handed back even when its flag is not changed below.
            retTopObj = obj;  //親にツリーを選択
            // Only a top asset of one of the three management types can change its virtual state.
            // For any other type the method returns true and changes nothing.
            AbstractAsset oya = (AbstractAsset)obj;
            //トップがAVCD以外は仮想状態を変えられない
            if (ObjectType.MANAGEMENT_PG_ASSET != oya.ObjectType &&
                ObjectType.MANAGEMENT_IG_ASSET != oya.ObjectType &&
                ObjectType.MANAGEMENT_ASSETFONT != oya.ObjectType)
                return true;
            // If the top already has the requested flag, the method returns true, with changeFlag
            // false and nothing saved.
            if (oya.IsVirtual != virtualFlag)
                oya.IsVirtual = virtualFlag;
            else
                return true; //トップの仮想フラグが同じなら抜ける

            // The changed top asset is saved. On failure an application error is shown and false
            // is returned, with changeFlag still false.
            ret = WrapSetAsset(obj);
            if (ret.IsResultSuccess == false)
            {
                WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                return false;
            }
            // changeFlag becomes true only after the save succeeded.
            changeFlag = true;
            return true;
        }

        /// <summary>
        /// 新規に追加された図系アセットの仮想プロパティを調べて設定する
        /// </summary>
        /// <param name="objectType">ターゲット要素タイプ</param>
        /// <param name="objectID">ID</param>
        /// <returns>
        /// (正)AuthAppResultCode.Success:エラー無し
        /// (負)AuthAppResultCode.Error:上書再確認等で、処理抜けする際のエラー
        /// </returns>
        public AuthAppResult SetVirtualFlag(Int64 objectID, ObjectType objectType, ref Object rootObject,
            ref bool chgFlag)
        {
            // Objects that are not graphic elements return Success at once, and rootObject and
            // chgFlag stay as the caller passed them.
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);

            //図ストリームパーツではないので何もしない
            if (!IsGraphicElement(objectType))
                return ret;
            // A null upstream object also returns Success with both ref arguments unchanged.
            Object oya = projectManager.GetUpstreamAssetObject(objectID, objectType, ObjectType.ROOT);
            if (null == oya)
                return ret;
            // rootObject is set before the type check, so the caller receives the top even when
            // nothing changes.
            rootObject = oya;   //親のオブジェクトを返却する
            AbstractAsset oyaAsset = (AbstractAsset)oya;
            //トップがAVCD以外は仮想状態を変えられないので終了する
            if (ObjectType.MANAGEMENT_PG_ASSET != oyaAsset.ObjectType &&
                ObjectType.MANAGEMENT_IG_ASSET != oyaAsset.ObjectType &&
                ObjectType.MANAGEMENT_ASSETFONT != oyaAsset.ObjectType)
            {
                // A top of any type other than the three management types is left as it is.
                chgFlag = false;
                return ret;
            }

            //トップが仮想してなければ親の仮想を立てて変更する
            if (oyaAsset.IsVirtual == false)
            {
                // Only ever raises the top's flag to true; clearing it is left to
                // SetVirtualFlagGraphicAsset.
                chgFlag = true;
               oyaAsset.IsVirtual = true;
               // On a failed save the error from WrapErrMsgOutPut is returned, while chgFlag stays
               // true.
               ret = WrapSetAsset(oya);
                if (ret.IsResultSuccess == false)
                {
                    return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                }
            }
            else
            {
                // A top that is already virtual needs no change and no save.
                chgFlag = false;
            }

            return ret;
        }

        #endregion

        #region 子アセットの強制登録代入

        /// <summary>
        /// 親Add時に単独で図系データが登録されてしまうため、、、などの場合に
        /// 子系アセットのデータ登録前に図系データを子系アセットを持つ親に切り替えて登録する機能
        /// 「受け皿型」と呼ぶことにします
        /// ※注意：
        /// ・PG,IG,TextSTDisplaySet,IGPage,ボタン定義
        /// </summary>
        /// <param name="assetObj"></param>
        /// <returns></returns>
        private AuthAppResult AddChildAssetProc(Object assetObj)
        {
            AuthAppResult retObj = new AuthAppResult(AuthAppResultCode.Success);
            // Every asset type must implement IAssetObject for this cast.
            IAssetObject asset = (IAssetObject)assetObj;
            //代表的な受け皿型アセットを登録する
            Int64 instID = 0;
            // instID is shared by every add in the switch and overwritten each time. The IDs are
            // not returned.
            switch (asset.ObjectType)
            {
                case ObjectType.PGDisplaySet:
                    PGDisplaySet pgset = (PGDisplaySet)assetObj;
                    // A PG display set registers its page before the display set itself is added.
                    retObj = WrapAddAsset(pgset.Page, ref instID);
                    break;

                case ObjectType.IGPage:
                    IGPage igpage = (IGPage)assetObj;
                    // An IG page registers its UO mask table, in-effect and out-effect in that
                    // order. The sequence stops at the first failure, whose result is returned.
                    retObj = WrapAddAsset(igpage.UOMaskTable, ref instID);
                    if (retObj.IsResultSuccess)
                    {
                        retObj = WrapAddAsset(igpage.InEffect, ref instID);
                    }
                    if (retObj.IsResultSuccess)
                    {
                        retObj = WrapAddAsset(igpage.OutEffect, ref instID);
                    }
                    break;

                case ObjectType.IGButton:
                    Button bt = (Button)assetObj;
                    // A button registers its navigation command list.
                    retObj = WrapAddAsset(bt.NaviCmdList, ref instID);
                    break;

                case ObjectType.TextST:
                    TextSTAsset txtst = (TextSTAsset)assetObj;
                    // The palette is added before the dialog style that holds it. These two go
                    // straight to projectManager.AddAsset instead of WrapAddAsset.
                    retObj = projectManager.AddAsset(txtst.DialogStyle.Palette, ref instID);
                    if (retObj.IsResultSuccess)
                    {
                        retObj = projectManager.AddAsset(txtst.DialogStyle, ref instID);
                    }
                    break;

                case ObjectType.TextSTDialogRegion:
                    TextSTDialogRegion dlgreg = (TextSTDialogRegion)assetObj;
                    // A dialog region registers its region subtitle.
                    retObj = WrapAddAsset(dlgreg.RegionSubtitle, ref instID);
                    break;

                // Other types register nothing and return Success.
                default:
                    break;
            }
            return retObj;
        }

        #endregion

        /// <summary>
        ///  図系要素の最上位親取得
        /// </summary>
        /// <param name="objectID">要素ID</param>
        /// <param name="topObjID">図系親のobjectID</param>
        /// <returns>取得結果</returns>
        private AuthAppResult GetGraphicEsTopObjectID(Int64 objectID, ref Int64 topObjID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            // The asset is looked up with ObjectType.ASSET; anything that is not an IAssetObject
            // gives Error.
            Object obj = projectManager.GetAsset(objectID, ObjectType.ASSET);
            if (!(obj is IAssetObject))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            IAssetObject asset = (IAssetObject)obj;
            // The search stops at the first PG, IG or font management asset. Otherwise it recurses
            // to ParentObjectID, and only topObjID carries the outcome of the deeper steps. The
            // returned code reflects the lookup of objectID alone.
            if ((ObjectType.MANAGEMENT_PG_ASSET == asset.ObjectType) ||
                (ObjectType.MANAGEMENT_IG_ASSET == asset.ObjectType) ||
                (ObjectType.MANAGEMENT_ASSETFONT == asset.ObjectType))
            {
                //最上位親がみつかったときの判定
                topObjID = asset.ID;
            }
            else
            {
                //ツリーの親に進む 
                GetGraphicEsTopObjectID(asset.ParentObjectID, ref topObjID);
            }
            return result;
        }

        #region WaitForWorker

        /// <summary>
        /// The dialog can close while the worker is still running, blocked or sleeping, so it is
        /// waited for whatever its state; the dialog's thread keeps handling messages meanwhile,
        /// as a worker blocked in Invoke on the closed dialog needs them to go on.
        /// </summary>
        /// <param name="worker">the worker thread of the dialog</param>
        private void WaitForWorker(Thread worker)
        {
            // Polls every 10 ms. For example, a worker that ends 25 ms after the dialog closed is
            // seen as finished on about the third pass.
            while (worker.IsAlive)
            {
                // Pumps the UI message queue so that an Invoke from the worker to this thread can
                // complete while the wait goes on.
                Application.DoEvents();
                worker.Join(10);
            }
        }

        #endregion

        #region NoticeResult

        /// <summary>
        /// Thread → MainForm の単なるデータ受け渡し
        /// </summary>
        /// <param name="ret"></param>
        public void NoticeResult(AuthAppResult ret)
        {
            // The worker thread stores its result before closing the dialog; the caller reads
            // m_result only after the worker has ended, so the result is set by the time it is
            // checked.
            m_result = ret;
            //プログレスバーをクローズする。(途中で画面を閉じたら強制クローズする)
            // The dialog's thread disposes and nulls m_prgBar once the dialog has closed, so the
            // field is read once and the dialog taken from it is used from here on.
            ProgressBar prgBar = m_prgBar;
            // A null field means the dialog has already closed and been disposed, so there is
            // nothing left to close.
            if (prgBar == null)
                return;
            // Spins until the dialog's handle exists or the dialog is being torn down. Invoke and
            // Close need a created handle, and the worker may report before ShowDialog has created
            // it.
            while (true)
            {
                if (prgBar.Disposing || prgBar.IsDisposed)
                    return;
                if (prgBar.Created)
                    break;
            }
            // Normally called on the worker thread, so Close is marshalled to the dialog's thread.
            // A call already on that thread closes it directly.
            if (prgBar.InvokeRequired)
            {
                prgBar.Invoke(new ProgressBarClose(prgBar.Close));
            }
            else
                prgBar.Close();
        }

        /// <summary>
        /// プログレスバー表示後に m_workThread を開始する
        /// </summary>
        private void m_prgBar_Shown(object sender, EventArgs e)
        {
            // Shown fires once per ShowDialog, so the encoder thread is started once, after the
            // dialog is on screen.
            m_workThread.Start();
        }

        #endregion

        #region PageID重複ならインクリメントして空き領域に設定する

        /// <summary>
        /// 指定のPageIDが重複していればインクリメントして空き領域に設定する
        /// </summary>
        /// <param name="pageObj"></param>
        /// <param name="pasteCount"></param>
        private AuthAppResult AddPageSetPageID(Object pageObj, int pasteCount)
        {
            AuthAppResult ret = new AuthAppResult(AuthAppResultCode.Success);
            // Anything other than an IGPage gives Error.
            if (!(pageObj is IGPage))
            {
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }
            IGPage asset = (IGPage)pageObj;
            // The page's display set is found through ParentObjectID; a missing or wrong-type
            // parent gives Error.
            Object obj = projectManager.GetAsset(asset.ParentObjectID, ObjectType.IGDisplaySet);
            if (!(obj is IGDisplaySet))
            {
                ret.Code = AuthAppResultCode.Error;
                return ret;
            }
            IGDisplaySet dispSet = (IGDisplaySet)obj;

            try
            {
                //表示セット内のページIDを調べてソートする
                ArrayList ids = new ArrayList();
                // Collects the IDs of the pages currently in the display set and sorts them in
                // ascending order.
                foreach (IGPage tmpPage in dispSet.Pages)
                {
                    ids.Add(tmpPage.PageID);
                }
                ids.Sort();

                //ページIDを0から順に検索して、重複がなければ設定して終了
                byte idx = 0;
                // Looks for the lowest free ID. For example, with IDs 0, 1, 3 the index matches at
                // 0 and 1, then 3 differs from 2, so the page gets 2.
                foreach (byte id in ids)
                {
                    if (id != idx)
                    {
                        asset.PageID = idx;
                        break;
                    }
                    idx++;
                }

                // With no gap the index ends one past the last ID. For example, IDs 0, 1, 2 give
                // PageID 3, and an empty set gives 0.
                asset.PageID = idx; //配列の上限超えてたら最後尾にする
            }
            catch (System.Exception e)
            {
                // Any exception in the search becomes an Error result carrying its message.
                return WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// ページIDを再整列する
        /// </summary>
        private AuthAppResult RenewPageID(Int64 displaySetID, byte pageIndex)
        {
            // Looks up the display set by ID, since no parent object is supplied.
            return RenewPageID(displaySetID, pageIndex, null);
        }
        private AuthAppResult RenewPageID(Int64 displaySetID, byte pageIndex, Object parentObject)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            //親オブジェクトの表示セットからページ情報を取得する。
            Object obj = null;
            // A supplied parentObject is used instead of looking up displaySetID; either way it
            // must be an IGDisplaySet.
            if (parentObject == null)
            {
                obj = projectManager.GetAsset(displaySetID, ObjectType.IGDisplaySet);
            }
            else
            {
                obj = parentObject;
            }
            if (!(obj is IGDisplaySet))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            IGDisplaySet dispSet = (IGDisplaySet)obj;
            // Keyed by the current PageID, so pages are ordered by old ID. IDs must be distinct
            // within the set, because SortedList.Add throws on a repeated key.
            SortedList pageList = new SortedList();
            foreach (IGPage page in dispSet.Pages)
            {
                byte id = page.PageID;
                pageList.Add(id, page);
            }

            // 一度 DB の PageID を書き換えて、先頭に0があるマターンになっていることを保証する
            for (byte i = 0; i < pageList.Count; i++)
            {
                // Renumbers the pages contiguously in old-ID order, saving each one. For example,
                // old IDs 2, 5 and 7 become 0, 1 and 2.
                IGPage page = (IGPage)pageList.GetByIndex(i);
                page.PageID = i;
                WrapSetAsset(page);
            }

            // PageID が変更されたページをログに出力する
            foreach (byte key in pageList.Keys)
            {
                // The keys still hold the old IDs, so each key is compared with the new PageID. In
                // the example, 2→0, 5→1 and 7→2 are all logged, while pages already at 0 or 1 are
                // not.
                IGPage page = (IGPage)pageList[key];
                if (key != page.PageID)
                {
                    LogCtrl.OutPut(LogWindowType.Result, LogType.Info,
                        string.Format(DataEngineErrMsg.ChangePateIDInfo, page.Name, key, page.PageID));
                }
            }

            // pageList maps old IDs to pages that now carry new IDs, and navigation commands in
            // the display set are adjusted from that mapping. A warning is logged if any were
            // changed.
            NaviCmdLib cmdLib = new NaviCmdLib(projectManager);
            bool adjust = false;
            cmdLib.AdjustNaviCmdByChangePageID(dispSet, pageList, ref adjust);
            if (adjust)
            {
                LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, DataEngineErrMsg.NaviCmdIsAdjusted);
            }

            // Success is returned whatever the individual page saves returned.
            return result;
        }
        #endregion
    }
}
