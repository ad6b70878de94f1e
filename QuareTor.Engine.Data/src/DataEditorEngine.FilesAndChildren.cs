/*
 * Checks, fills in and edits asset objects for the data editor engine. IsExistNecessaryFile uses
 * GetFilePath to confirm that the mui, xui and ES files an asset needs sit on disk.
 * AssetCheckBdSpecStandard runs spec analyzers, and SetLastWriteTimeAndFileSize computes an
 * asset's timestamp and byte size. AddChildElement and RemoveChildInfoFromParentObject edit the
 * graphic and text subtitle object trees, then commit the parent through WrapSetAsset.
 * IsObjectUpdate and its helpers compare an old asset with its replacement, reading and setting
 * the shared m_replacedObjectInfo flags, and every failure is reported through WrapErrMsgOutPut.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Client.ProjectManager;
using QuareTor.Library;
using QuareTor.Library.BdAnalyze;
using QuareTor.Library.Mui;
using QuareTor.Library.EncDec;

using QuareTor.Common.Error;

using QuareTor.UI.Common;

using QuareTor.UI.Log;

namespace QuareTor.Engine.Data
{
    /// <summary>
    /// Define the overall data editor engine used by front end UI.
    /// </summary>
    public partial class DataEditorEngine : IEngineControlIF
    {
        /// <summary>
        /// 指定した拡張子のついたファイルが指定したフォルダにあるかチェック
        /// </summary>
        /// <param name="filePath">指定したファイルパス(拡張子なし）</param>
        /// <param name="serchFileEx">探す拡張子</param>
        /// <returns>ファイルがある場合はそのフルパス </returns>
        private string GetFilePath(string filePath, string serchFileEx)
        {
            //ファイル指定されていない場合は無視
            if (filePath == null)
            {
                // A null path returns null at once, without touching the disk and without logging
                // an error.
                return null;
            }
            //戻り値格納用
            string er_file_path = null;

            // The try covers building FileInfo and listing the folder, so a bad path or a missing
            // folder ends in the catch below rather than escaping to the caller.
            try
            {
                string fileSeachEx;								// 拡張子

                // GetFileName keeps any extension the input still has, and that full name is
                // compared with each candidate's name without its extension. For "C:\a\clip" and
                // ".mui" the base is "clip", which matches "C:\a\clip.mui". For "C:\a\clip.m2v" it
                // only matches a file named "clip.m2v.mui".
                string fileRootPath = System.IO.Path.GetFileName(filePath);	// 入力ファイルのルートパス
                // FileInfo does not need the file itself to exist; only its folder is used, to
                // list the files beside it.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);			// 入力ファイルの属性
                System.IO.DirectoryInfo folderInfo = fileInfo.Directory;				// 格納フォルダを取得

                //格納フォルダの中に入力ファイルが入っているか探す
                foreach (System.IO.FileInfo findfileInfo in folderInfo.GetFiles())
                {
                    // GetExtension keeps the leading dot, so serchFileEx must include it, as in
                    // ".mui". The string == comparison is case-sensitive, so ".MUI" on disk would
                    // not match ".mui".
                    fileSeachEx = System.IO.Path.GetExtension(findfileInfo.FullName);		// 拡張子取得
                    //探しているファイルのルートと一致 && 探している拡張子を持っているファイル　があった場合
                    if ((serchFileEx == fileSeachEx) &&
                        (fileRootPath == System.IO.Path.GetFileNameWithoutExtension(findfileInfo.FullName)))
                    {
                        //そのファイルのパスを返す
                        er_file_path = findfileInfo.FullName;
                        // The first match in GetFiles order is kept, and later files with the same
                        // name are not examined.
                        break;
                    }
                }
            }
            catch
            {
                // Any exception is logged as FileNotFound against the path passed in. The result
                // of WrapErrMsgOutPut is discarded, and the method still answers null.
                WrapErrMsgOutPut(AuthAppResultCode.FileNotFound, filePath);
                er_file_path = null;
            }

            // Null means the path was null, no matching file was found, or the folder could not be
            // read.
            return er_file_path;
        }

        /// <summary>
        /// 必要ファイルを検査する
        /// </summary>
        /// <param name="filePath">入力元ファイル名</param>
        /// <param name="filePathList">関連ファイルリスト</param>
        /// <param name="objectType">Object type</param>
        /// <param name="codingType">Coding type</param>
        /// <param name="muiPath">Mui file path</param>
        /// <returns>ファイルが存在している場合 Success、存在していない場合 エラーコード</returns>
        private AuthAppResultCode IsExistNecessaryFile(string filePath, ArrayList filePathList, ObjectType objectType, CodingType codingType, ref string muiPath)
        {
            // The result starts as Error, so an empty related-file list stops the work with Error
            // and logs nothing.
            AuthAppResult arlt = new AuthAppResult(AuthAppResultCode.Error);
            //関連ファイルのリストがなにも関連していない場合 
            if (filePathList.Count == 0)
            {
                //作業を停止する
                return arlt.Code;
            }
            // Audio and video need a mui file plus either the multi-channel xui and ES files or an
            // xui file and every related file. IG, PG and TextST need only a mui file, and all
            // other object types pass without any check.
            if (objectType == ObjectType.Audio || objectType == ObjectType.Video)
            {
                // The mui and xui are looked for in the folder of the first related file, under
                // the base name of the input file. With filePath "D:\src\clip.wav" and a first
                // entry "E:\es\clip.es", the base is "E:\es\clip", so "E:\es\clip.mui" is
                // expected.
                string basefilepath = System.IO.Path.GetDirectoryName(filePathList[0].ToString()) + @"\" + System.IO.Path.GetFileNameWithoutExtension(filePath.ToString());
                //Muiを取得する
                muiPath = GetFilePath(basefilepath, ".mui");
                // muiPath is a ref parameter, so the caller receives the found path. On this
                // failure it is left null.
                if (muiPath == null)
                {
                    arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_MuiFileNotFound, filePath);
                    return arlt.Code;
                }

                // The mui/xui information is built from the input file path, not from the mui path
                // that was just found.
                MuiXuiVesInfo muiInfo = new MuiXuiVesInfo(filePath);

                // Only Audio_Wave that the mui reports as multi-channel LPCM takes the per-file
                // list route. Every other audio or video asset falls to the single xui check and
                // the related-file loop.
                if (codingType == CodingType.Audio_Wave && muiInfo.IsMultiChannelLPCM())
                {
                    // マルチチャンネルは詳細解析を行っているので、そこからXUIの存在をチェックする
                    ArrayList xuiPaths = muiInfo.GetAllXUIPathMultiChannelLPCM();
                    // A null xui list counts as a missing xui and is reported against the input
                    // file.
                    if (xuiPaths == null)
                    {
                        arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_XuiFileNotFound, filePath);
                        return arlt.Code;
                    }
                    // 個々のファイルの存在もチェック
                    foreach (string xuiPath in xuiPaths)
                    {
                        // The first missing xui is reported with its own path rather than the
                        // input file's, which tells the user which channel file is absent.
                        if (!System.IO.File.Exists(xuiPath))
                        {
                            xuiPaths = null;
                            arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_XuiFileNotFound, xuiPath);
                            return arlt.Code;
                        }
                    }
                    xuiPaths = null;

                    // ES paths are examined only after every xui path has been found, so at most
                    // one missing-file error is logged per call.
                    ArrayList esPaths = muiInfo.GetAllESPathMultiChannelLPCM();
                    if (esPaths == null)
                    {
                        arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ESFileNotFound, filePath);
                        return arlt.Code;
                    }
                    // 個々のファイルの存在もチェック
                    foreach (string esPath in esPaths)
                    {
                        // As with the xui files, the first missing ES file stops the check and is
                        // named in the error.
                        if (!System.IO.File.Exists(esPath))
                        {
                            esPaths = null;
                            arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ESFileNotFound, esPath);
                            return arlt.Code;
                        }
                    }
                    esPaths = null;
                }
                else
                {
                    //Xuiを取得する
                    if (GetFilePath(basefilepath, ".xui") == null)
                    {
                        // Only the presence of the xui is tested here; its path is not returned to
                        // the caller.
                        arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_XuiFileNotFound, filePath);
                        return arlt.Code;
                    }

                    // Every entry of the related-file list must pass SearchFilePath. The first
                    // that fails stops the loop, and the error names the input file, not the
                    // failing entry.
                    foreach (string ipFilePath in filePathList)
                    {
                        if (!SearchFilePath(ipFilePath))
                        {
                            arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ESFileNotFound, filePath);
                            return arlt.Code;
                        }
                    }
                }
            }
            else if (objectType == ObjectType.IG || objectType == ObjectType.PG || objectType == ObjectType.TextST)
            {
                //PG/ITCはMuiのみ必要
                muiPath = GetFilePath(filePathList[0].ToString(), ".mui");
                // Here the first related file itself is the base. Because GetFilePath keeps that
                // name's extension, "E:\g\menu.ies" matches only "E:\g\menu.ies.mui".
                if (muiPath == null)
                {
                    arlt = WrapErrMsgOutPut(AuthAppResultCode.DataEngine_MuiFileNotFound, filePath);
                    return arlt.Code;
                }
            }

            // Reached only when every check for the object type passed, and directly for object
            // types with no required files.
            arlt.Code = AuthAppResultCode.Success;

            return arlt.Code;
        }

        /// <summary>
        /// Asset用のチェックを行う
        /// </summary>
        /// <param name="assetClass">アセット</param>
        /// <param name="codingType">符号化方式</param>
        /// <returns>実行結果</returns>
        private AuthAppResult AssetCheckBdSpecStandard(object assetClass, CodingType codingType)
        {
            // The result starts as Success, so the authoring coding types listed below return
            // success without running any analyzer.
            AuthAppResult arlt = new AuthAppResult(AuthAppResultCode.Success);

            //オーサリングの場合は何もしない
            if ((codingType == CodingType.QuareTorJavaCredit) || (codingType == CodingType.QuareTorJavaCriptivaImage) || (codingType == CodingType.BdMv))
            {
                //Mj2kのとき詳細解析は行わない
                return arlt;
            }
            // GetBdAnalyzeClass fills this list through its ref parameter with the analyzers that
            // suit the coding type and asset.
            ArrayList arAnalyze = new ArrayList();

            //データタイプにより解析を行うクラスを取得する
            GetBdAnalyzeClass(codingType, assetClass, ref arAnalyze);

            //返されたリストがからの場合
            if (arAnalyze.Count == 0)
            {
                // No analyzer for the coding type is treated as an application error rather than
                // as a pass.
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            ArrayList arCheckResult = new ArrayList();

            // Analyzers run in list order and the first one that succeeds ends the loop. An
            // internal Error returns at once, value errors are kept aside, and any other failure
            // code is just overwritten by the next analyzer's result.
            foreach (IBdAnalyze cls_auth in arAnalyze)
            {
                //規格チェックを行う
                arlt = cls_auth.BdAnalyze(assetClass);
                
                // Internal Error
                if (arlt.Code == AuthAppResultCode.Error)
                {
                    // An internal error from any analyzer aborts the whole check, even if a later
                    // analyzer might pass.
                    return arlt;
                }
            
                //エラーがなかった場合
                if (arlt.IsResultSuccess)
                {
                    break;
                }
                //ErrorMsgが-5015の時一時的に格納
                else if (arlt.Code == AuthAppResultCode.DataEngine_BdSpecAssetValueError)
                {
                    // Value errors are collected so that the first one can be reported if no
                    // analyzer accepts the asset.
                    arCheckResult.Add(arlt);
                }
                else if (arlt.Code == AuthAppResultCode.Error)
                {
                    return arlt;
                }
            }

            //リストに格納された個数と戻り値として使われるリストの個数がおなじばあい
            if (arAnalyze.Count == arCheckResult.Count && arCheckResult.Count != 0)
            {
                AuthAppResult rlt = (AuthAppResult)arCheckResult[0];
                return WrapErrMsgOutPut(rlt.Code, rlt.Message);
            }

            // This is the succeeding analyzer's result when the loop broke early, and otherwise
            // the last analyzer's result.
            return arlt;
        }

        #region class method

        /// <summary>
        /// 動画ファイルや音声ファイルのら最終更新日とファイルサイズを設定する
        /// </summary>
        /// <param name="abstClass">抽象クラス</param>
        /// <returns>成功：0 <br>失敗：AuthAppResultCode.AuthAppResultCode.ApplicationError</br></returns>
        private AuthAppResultCode SetLastWriteTimeAndFileSize(AbstractAsset abstClass)
        {
            // The result starts as Error, so every early return below reports Error with no detail
            // and no log.
            AuthAppResult arlt = new AuthAppResult(AuthAppResultCode.Error);

            //ファイルが存在しているか確認する
            if (!abstClass.SetLastWriteTime(abstClass.FilePath))
            {
                // SetLastWriteTime fails for the asset's main file before any size is computed,
                // and nothing else is set.
                return arlt.Code;
            }

            //オブジェクトタイプごとにデータとファイルサイズを計算する
            if (ObjectType.Video == abstClass.ObjectType)
            {
                // An object typed as Video must really be a VideoAsset, because its ES file list
                // is needed below.
                if (!(abstClass is VideoAsset))
                {
                    return arlt.Code;
                }
                VideoAsset cls_video = (VideoAsset)abstClass;

                //ファイルサイズがないベースオブジェクトに計算した時を格納する
                long fileSize = 0;
                // A video's size is the sum of its ES files, and the asset's own FilePath is not
                // counted. ES files of 100 and 250 bytes give 350. This loop is outside any try,
                // so an ES file that cannot be read throws to the caller.
                foreach (string filePath in cls_video.EsFilePathList)
                {
                    System.IO.FileInfo file = new System.IO.FileInfo(filePath);
                    fileSize = fileSize + file.Length;
                }
                // The summed size replaces any earlier FileSize on the asset.
                abstClass.FileSize = fileSize;
            }
            else if (ObjectType.Audio == abstClass.ObjectType)
            {
                if (!(abstClass is AudioAsset))
                {
                    return arlt.Code;
                }
                AudioAsset cls_audio = (AudioAsset)abstClass;

                // isSet records whether the multi-channel sum already produced the size, so the
                // single-file fallback below is skipped.
                bool isSet = false;
                // The try covers parsing the mui/xui information and reading the channel file
                // lengths. Any failure there returns Error.
                try
                {
                    // Multi channel LPCM
                    if (cls_audio.CodingType == CodingType.Audio_Wave)
                    {
                        MuiXuiVesInfo muiClass = new MuiXuiVesInfo(abstClass.FilePath);
                        if (muiClass.IsMultiChannelLPCM())
                        {
                            ArrayList esList = muiClass.GetAllESPathMultiChannelLPCM();
                            if ((null != esList) && (esList.Count > 0))
                            {
                                // The size is reset before summing, so a second call does not add
                                // to an old value.
                                abstClass.FileSize = 0;
                                foreach (string esPath in esList)
                                {
                                    System.IO.FileInfo file = new System.IO.FileInfo(esPath);
                                    abstClass.FileSize += file.Length;
                                }
                                isSet = true;
                            }
                        }
                    }
                    
                }
                catch
                {
                    return arlt.Code;
                }

                // When the asset is not multi-channel LPCM, or its ES list was null or empty, the
                // size comes from the single ES file path instead.
                if ((!isSet) && (!abstClass.SetFileSize(cls_audio.EsFilePath)))
                {
                    return arlt.Code;
                }

                //LosslessAudioの場合はサブファイルの容量も考える
                if (cls_audio.CodingType == CodingType.Audio_DolbyLossless)
                {
                    // Dolby lossless audio also counts its sub MLP files. An ES file of 1000 bytes
                    // with subs of 200 and 300 gives 1500. The cast assumes that this coding type
                    // is always held by an AudioDDLossless.
                    AudioDDLossless cls_lossless = (AudioDDLossless)abstClass;

                    // These lengths are read outside the try above, so an unreadable sub file
                    // throws instead of returning Error.
                    for (int i = 0; i < cls_lossless.SubMLPFilePath.Length; i++)
                    {
                        string subFilePath = cls_lossless.SubMLPFilePath[i];
                        System.IO.FileInfo file = new System.IO.FileInfo(subFilePath);
                        abstClass.FileSize = abstClass.FileSize + file.Length;
                    }
                }
            }
            else
            {
                //静止画や音声以外はとりあえずここ
                if (!abstClass.SetFileSize(abstClass.FilePath))
                {
                    // Every other object type takes its size from the asset's own file path.
                    return arlt.Code;
                }
            }

            //成功した時
            arlt.Code = AuthAppResultCode.Success;
            // Success is returned only when both the timestamp and the size were set.
            return arlt.Code;
        }

        /// <summary>
        /// データオブジェクトに子要素を追加する
        /// </summary>
        /// <param name="parentAssetObj">親の情報を持っているオブジェクト</param>
        /// <param name="objType">子要素の種類</param>
        /// <param name="assetObj">子要素</param>
         private bool AddChildElement(object parentAssetObj, ObjectType objType, object assetObj)
        {
            // res stays false unless the parent type accepts this child type and its Add method
            // reports success.
            bool res = false;
            // The result starts as Success and is replaced only by the outcome of WrapSetAsset
            // once a child has been added.
            AuthAppResult arlt = new AuthAppResult(AuthAppResultCode.Success);

            //追加先のオブジェクトが管理情報以外のオブジェクトか
            if (!(parentAssetObj is IAssetObject))
            {
                // A parent that is not an IAssetObject is rejected without logging.
                return false;
            }
            
            //追加先のオブジェクトのタイプを取得する
            ObjectType parentType = ((IAssetObject)parentAssetObj).ObjectType;
            
            // 親側のI/Fを使うための前処理
            FetchGraphicAsset((IAssetObject)parentAssetObj, false);

            // The try turns a failed cast, such as a child object whose class does not match
            // objType, into a logged error and a false result.
            try
            {
                // The parent's own type decides which child types it accepts. A child type it does
                // not accept leaves res false, which is logged below as an application error.
                switch (parentType)
                {
                    // ITC
                    case ObjectType.TextST:
                        TextSTAsset text_parent = (TextSTAsset)parentAssetObj;
                        if (ObjectType.TextSTDialogPresentation == objType)
                        {
                            res = text_parent.AddDialogPresentation((TextSTDialogPresentation)assetObj);
                        }
                        break;
                    case ObjectType.TextSTDialogStyle:
                        TextSTDialogStyle style_parent = (TextSTDialogStyle)parentAssetObj;
                        if (ObjectType.TextSTRegionStyle == objType)
                        {
                            res = style_parent.AddRegionStyle((TextSTRegionStyle)assetObj);
                        }
                        break;
                    case ObjectType.TextSTDialogPresentation:
                        TextSTDialogPresentation pres_parent = (TextSTDialogPresentation)parentAssetObj;
                        if (ObjectType.TextSTDialogRegion == objType)
                        {
                            res = pres_parent.AddDialogRegion((TextSTDialogRegion)assetObj);
                        }
                        else if (ObjectType.TextSTPalette == objType)
                        {
                            res = pres_parent.AddPalette((TextSTPalette)assetObj);
                        }
                        break;
                    case ObjectType.TextSTRegionStyle:
                        TextSTRegionStyle rstyle_parent = (TextSTRegionStyle)parentAssetObj;
                        if (ObjectType.TextSTUserControlStyle == objType)
                        {
                            res = rstyle_parent.AddUserControlStyle((TextSTUserControlStyle)assetObj);
                        }
                        break;
                    case ObjectType.IG:
                    case ObjectType.PG:
                        // IG and PG assets share GraphBaseAsset, and either accepts an IG or PG
                        // epoch.
                        GraphBaseAsset graph_parent = (GraphBaseAsset)parentAssetObj;
                        if (ObjectType.IGEpoch == objType || ObjectType.PGEpoch == objType)
                        {
                            res = graph_parent.AddEpoch((IGPGEpoch)assetObj);
                        }
                        break;
                    case ObjectType.IGEpoch:
                        IGPGEpoch epoch_parent = (IGPGEpoch)parentAssetObj;
                        // An IG epoch accepts only IG display sets. Windows are accepted by PG
                        // epochs and effect sequences only.
                        if (ObjectType.IGDisplaySet == objType )
                        {
                            res = epoch_parent.AddDisplaySet((IGPGDisplaySet)assetObj);
                        }
                        break;
                    case ObjectType.PGEpoch:
                        PGEpoch epochEnh_parent = (PGEpoch)parentAssetObj;
                        if (ObjectType.PGDisplaySet == objType)
                        {
                            // The PG epoch is addressed as IGPGEpoch so that the same
                            // AddDisplaySet used by IG epochs is called.
                            res = ((IGPGEpoch)epochEnh_parent).AddDisplaySet((IGPGDisplaySet)assetObj);
                        }
                        else if (ObjectType.IGPGWindow == objType)
                        {
                            res = epochEnh_parent.AddWindow((Window)assetObj);
                        }
                        break;
                    case ObjectType.IGDisplaySet:
                        IGDisplaySet display_parent = (IGDisplaySet)parentAssetObj;
                        if (ObjectType.IGPage == objType)
                        {
                            // The page is inserted at the position given by its own PageID, cast
                            // to int.
                            res = display_parent.InsertPage((int)((IGPage)assetObj).PageID, (IGPage)assetObj);
                        }
                        else if (ObjectType.IGPGPalette == objType)
                        {
                            res = display_parent.AddPalette((IGPGPalette)assetObj);
                        }
                        break;
                    case ObjectType.PGDisplaySet:
                        PGDisplaySet displayEnh_parent = (PGDisplaySet)parentAssetObj;
                        if (ObjectType.IGPGPalette == objType)
                        {
                            // Assigning the palette replaces any palette already referenced and
                            // always counts as success.
                            displayEnh_parent.PaletteRef = (IGPGPalette)assetObj;
                            res = true;
                        }
                        // This is a separate if rather than else-if, but at most one of the two
                        // child types can match.
                        if (ObjectType.IGPGCompositionObject == objType)
                        {
                            res = displayEnh_parent.AddCompositionObject((CompositionObject)assetObj);
                        }
                        break; 
                    case ObjectType.IGPage:
                        IGPage page_parent = (IGPage)parentAssetObj;
                        if (ObjectType.IGButtonOverlapGroup == objType)
                        {
                            res = page_parent.AddBOG((ButtonOverlapGroup)assetObj);
                        }
                        break;
                    case ObjectType.IGEffectSequence:
                        EffectSequence effSeq_parent = (EffectSequence)parentAssetObj;
                        if (ObjectType.IGPGWindow == objType)
                        {
                            res = effSeq_parent.AddWindow((Window)assetObj);
                        }
                        else if (ObjectType.IGEffect == objType)
                        {
                            res = effSeq_parent.AddEffect((Effect)assetObj);
                        }
                        break;
                    case ObjectType.IGEffect:
                        Effect effect_parent = (Effect)parentAssetObj;
                        if (ObjectType.IGPGCompositionObject == objType)
                        {
                            res = effect_parent.AddCompositionObject((CompositionObject)assetObj);
                        }
                        break;
                    case ObjectType.IGButtonOverlapGroup:
                        ButtonOverlapGroup button_parent = (ButtonOverlapGroup)parentAssetObj;
                        if (ObjectType.IGButton == objType)
                        {
                            res = button_parent.AddButton((QuareTor.Objects.Asset.Button)assetObj);
                        }
                        break;
                    default:
                        // Parent types missing from the switch return false without logging,
                        // unlike an accepted parent whose child type is not handled.
                        return false;
                }
            }
            catch (Exception e)
            {
                // The exception's message becomes the logged error text.
                WrapErrMsgOutPut(AuthAppResultCode.Error, e.Message);
                return false;
            }

            //子要素を追加した場合
            if (res)
            {
                //UpdateObjectをコール
                 arlt = WrapSetAsset(parentAssetObj);
            }
            //子要素が追加されていない場合
            else
            {
                // Nothing was added, so there is nothing to commit and the failure is logged as an
                // application error.
                WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                return false;
            }

            // If committing the parent fails the method answers false, although the Add call above
            // has already run on the parent object.
            if (!arlt.IsResultSuccess)
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// データオブジェクトから子要素を削除する
        /// </summary>
        /// <param name="parentAssetObj">親の情報を持っているオブジェクト</param>
        /// <param name="objType">子要素の種類</param>
        /// <param name="objID">オブジェクトID</param>
        private bool RemoveChildInfoFromParentObject(object parentAssetObj, ObjectType objType, long objID)
        {
            // res stays false unless a matching remove call reports success.
            bool res = false;

            // The result starts as Success, so when nothing was removed no commit runs and the
            // method returns false without logging, unlike AddChildElement.
            AuthAppResult arlt = new AuthAppResult(AuthAppResultCode.Success);

            //親オブジェクトがフォルダの場合(PGのNewGrahicには当てはまらない)
            if (IsParentObjectTypeFolder(objType))
            {
                // When IsParentObjectTypeFolder is true for the child's type, the method reports
                // success at once without touching or committing the parent.
                return true;
            }
            //親オブジェクトが管理情報以外の場合
            if (!(parentAssetObj is IAssetObject))
            {
                // A parent that is not an IAssetObject is rejected without logging.
                return false;
            }
                    
            // 親側のI/Fを使うための前処理
            FetchGraphicAsset((IAssetObject)parentAssetObj, false);

            // Each case mirrors AddChildElement, but children are removed by asset ID, and any
            // child type the parent does not hold leaves res false.
            switch (((IAssetObject)parentAssetObj).ObjectType)
            {
                case ObjectType.IG:
                case ObjectType.PG:
                    GraphBaseAsset graph_parent = (GraphBaseAsset)parentAssetObj;
                    if (ObjectType.IGEpoch == objType || ObjectType.PGEpoch == objType)
                    {
                        res = graph_parent.RemoveEpochByAssetID(objID);
                    }
                    break;

                case ObjectType.IGEpoch:
                    IGPGEpoch epoch_parent = (IGPGEpoch)parentAssetObj;
                    if (ObjectType.IGDisplaySet == objType )
                    {
                        res = epoch_parent.RemoveDisplaySetByAssetID(objID);
                    }
                    break;
                case ObjectType.PGEpoch:
                    PGEpoch epochEnh_parent = (PGEpoch)parentAssetObj;
                    if (ObjectType.PGDisplaySet == objType)
                    {
                        // As when adding, the PG epoch is addressed as IGPGEpoch to share the IG
                        // display-set removal.
                        res = ((IGPGEpoch)epochEnh_parent).RemoveDisplaySetByAssetID(objID);
                    }
                    else if (ObjectType.IGPGWindow == objType)
                    {
                        res = epochEnh_parent.RemoveWindowByAssetID(objID);
                    }
                    break;

                case ObjectType.IGDisplaySet:
                    IGDisplaySet display_parent = (IGDisplaySet)parentAssetObj;
                    if (ObjectType.IGPGPalette == objType)
                    {
                        res = display_parent.RemovePaletteByAssetID(objID);
                    }
                    else if (ObjectType.IGPage == objType)
                    {
                        res = display_parent.RemovePageByAssetID(objID);
                    }
                    break;

                case ObjectType.IGPage:
                    IGPage page_parent = (IGPage)parentAssetObj;
                    if (ObjectType.IGButtonOverlapGroup == objType)
                    {
                        res = page_parent.RemoveBOGByAssetID(objID);
                    }
                    break;
                case ObjectType.IGEffectSequence:
                    EffectSequence effSeq_parent = (EffectSequence)parentAssetObj;
                    if (ObjectType.IGPGWindow == objType)
                    {
                        res = effSeq_parent.RemoveWindowByAssetID(objID);
                    }
                    else if (ObjectType.IGEffect == objType)
                    {
                        res = effSeq_parent.RemoveEffectByAssetID(objID);
                    }
                    break;
                    
                case ObjectType.IGEffect:
                    Effect effect_parent = (Effect)parentAssetObj;
                    if (ObjectType.IGPGCompositionObject == objType)
                    {
                        res = effect_parent.RemoveCompositionObjectByAssetID(objID);
                    }
                    break;

                case ObjectType.IGButtonOverlapGroup:
                    ButtonOverlapGroup button_parent = (ButtonOverlapGroup)parentAssetObj;
                    if (ObjectType.IGButton == objType)
                    {
                        // ClearPageBogRefButton runs after the remove call whether or not the
                        // button was found.
                        res = button_parent.RemoveButtonByAssetID(objID);

                        //未使用Bog時に関する処理
                        ClearPageBogRefButton(button_parent,objID);
                    }
                    break;

                case ObjectType.PGDisplaySet:
                    PGDisplaySet displayEnh_parent = (PGDisplaySet)parentAssetObj;
                    if (ObjectType.IGPGPalette == objType)
                    {
                        // Clearing the palette reference is the whole removal, and an exception
                        // from the setter returns false before any commit.
                        try
                        {
                            displayEnh_parent.PaletteRef = null;
                            res = true;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    // A separate if, like in AddChildElement; only one of the two child types can
                    // match.
                    if (ObjectType.IGPGCompositionObject == objType)
                    {
                        res = displayEnh_parent.RemoveCompositionObjectByAssetID(objID);
                    }
                    break; 
                // ITC
                case ObjectType.TextST:
                    TextSTAsset text_parent = (TextSTAsset)parentAssetObj;
                    if (ObjectType.TextSTDialogPresentation == objType)
                    {
                        res = text_parent.RemoveDialogPresentationByAssetID(objID);
                    }
                    break;
                case ObjectType.TextSTDialogStyle:
                    TextSTDialogStyle style_parent = (TextSTDialogStyle)parentAssetObj;
                    if (ObjectType.TextSTRegionStyle == objType)
                    {
                        res = style_parent.RemoveRegionStyleByAssetID(objID);
                    }
                    else if (ObjectType.TextSTPalette == objType)
                    {
                        // Success without any change still leads to WrapSetAsset below, so the
                        // parent is committed again.
                        res = true;//固定パレットの場合は削除する情報はない
                    }
                    break;
                case ObjectType.TextSTDialogPresentation:
                    TextSTDialogPresentation pres_parent = (TextSTDialogPresentation)parentAssetObj;
                    if (ObjectType.TextSTPalette == objType)
                    {
                        // A dialog presentation holds at most one palette reference, so its
                        // removal takes no ID.
                        res = pres_parent.RemovePalette();
                    }
                    else if (ObjectType.TextSTDialogRegion == objType)
                    {
                        res = pres_parent.RemoveDialogRegionByAssetID(objID);
                    }
                    break;
                case ObjectType.TextSTRegionStyle:
                    TextSTRegionStyle rstyle_parent = (TextSTRegionStyle)parentAssetObj;
                    if (ObjectType.TextSTUserControlStyle == objType)
                    {
                        res = rstyle_parent.RemoveUserControlStyleByAssetID(objID);
                    }
                    break;
                default:
                    // Parent types not listed cannot lose children and return false.
                    res = false;
                    break;
            }


            //子要素を削除した場合
            if (res)
            {
                // The parent is committed only when a child was removed. Otherwise arlt keeps its
                // initial Success.
                arlt = WrapSetAsset(parentAssetObj);
            }
            // Only a failed commit reaches here, because a failed removal leaves arlt at Success.
            if (!arlt.IsResultSuccess)
            {
                WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
                res = false;
            }

            return res;
        }

        /// <summary>
        /// 上書き前と後がおなじかどうかを判定
        /// </summary>
        /// <param name="oldObj">上書き前のオブジェクト</param>
        /// <param name="newObj">上書き後のオブジェクト</param>
        /// <returns>同じオブジェクト: true <br>違うオブジェクト:False</br></returns>
        private bool IsObjectUpdate(object oldObj, object newObj)
        {
            // A true result means the new object may replace the old one. False means it may not,
            // either for a wrong object type, which is not logged, or for a differing property,
            // which is logged.
            AbstractAsset oldAsset = null;
            AbstractAsset newAsset = null;

            // isUpdate starts true, so video coding types without a codec-specific check pass
            // after the common video check.
            bool isUpdate = true;

            if (!(oldObj is IAssetObject))
            {
                // A non-asset on either side is refused without a log entry.
                return false;
            }

            if (!(newObj is IAssetObject))
            {
                return false;
            }
            IAssetObject adha = (IAssetObject)oldObj;
            IAssetObject adhb = (IAssetObject)newObj;
            // Object types that IsObjectUpdateCheckAsset excludes are accepted at once, before
            // even checking that both sides have the same object type.
            if (!IsObjectUpdateCheckAsset(adha.ObjectType))
            {
                return true;
            }

            // A mismatch of object type is refused here silently. Only a coding type mismatch is
            // logged below, because object types are already known to be equal by then.
            if (adha.ObjectType != adhb.ObjectType)
            {
                return false;
            }

            if (!(oldObj is AbstractAsset))
            {
                return false;
            }
            if (!(newObj is AbstractAsset))
            {
                return false;
            }

            oldAsset = (AbstractAsset)oldObj;
            newAsset = (AbstractAsset)newObj;

            //上書き前のアセットタイプと上書き後のアセットタイプが違う
            if (newAsset.ObjectType != oldAsset.ObjectType ||
                newAsset.CodingType != oldAsset.CodingType)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentCodingType);
                return false;
            }

            //Replaceでの登録時はフラグを立てておく
            if (m_replacedObjectInfo.IsReplaced)
            {
                // IsReferenced is set as soon as a replace reaches this point, even if the
                // comparisons below later refuse the new object.
                m_replacedObjectInfo.IsReferenced = true;
            }
            //動画Asset
            if (ObjectType.Video == adha.ObjectType)
            {
                // Common video properties are checked first, and a failure skips the
                // codec-specific check.
                if (!IsVideoAssetUpdate(oldObj, newObj))
                {
                    return false;
                }

                //MPEG2の場合
                if (CodingType.Video_MPEG2 == oldAsset.CodingType)
                {
                    // MPEG-2 also compares the progressive sequence flag.
                    isUpdate = IsMpeg2AssetUpdate(oldObj, newObj);
                }
                //MPEG4AVCの場合
                else if (CodingType.Video_MPEG4AVC == oldAsset.CodingType)
                {
                    isUpdate = IsMpeg4AssetUpdate(oldObj, newObj);
                }
                //VC1の場合
                else if (CodingType.Video_VC1 == oldAsset.CodingType)
                {
                    isUpdate = IsVC1AssetUpdate(oldObj, newObj);
                }
            }
            //音声Asset
            else if (ObjectType.Audio == adha.ObjectType)
            {
                // Audio has no codec-specific check after the sampling frequency comparison.
                if (!IsAudioAssetUpdate(oldObj, newObj))
                {
                    return false;
                }
            }
            else if (ObjectType.StillImage == adha.ObjectType)
            {
                // Still images are compared by IsStillImageAssetUpdate.
                isUpdate = IsStillImageAssetUpdate(oldObj, newObj);
            }
            else
            {
                // Any other checked object type is accepted without comparing properties.
                return true;
            }
            return isUpdate;
        }

        /// <summary>
        /// Stillの上書き前と後がおなじかどうかを判定
        /// </summary>
        /// <param name="oldObj">上書き前のオブジェクト</param>
        /// <param name="newObj">上書き後のオブジェクト</param>
        /// <returns>同じオブジェクト: true <br>違うオブジェクト:False</br></returns>
        private bool IsStillImageAssetUpdate(object oldObj, object newObj)
        {
            // False is returned only when either side is not a StillImage; two still images are
            // always accepted.
            if (!(oldObj is StillImage))
            {
                return false;
            }
            if (!(newObj is StillImage))
            {
                return false;
            }

            StillImage oldStill = (StillImage)oldObj;
            StillImage newStill = (StillImage)newObj;

            if (oldStill.IsVirtual && newStill.IsVirtual)
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// MPEGAssetの上書き前と後を比較判定。
        /// </summary>
        /// <param name="oldObj">上書き前のオブジェクト</param>
        /// <param name="newObj">上書き後のオブジェクト</param>
        /// <returns>同じオブジェクト: true <br>違うオブジェクト:False</br></returns>
        private bool IsVideoAssetUpdate(object oldObj, object newObj)
        {
            // False here comes without a log entry, while each differing property below logs its
            // own message.
            if (!(oldObj is VideoAsset))
            {
                return false;
            }
            if (!(newObj is VideoAsset))
            {
                return false;
            }


            VideoAsset oldVideoAsset = (VideoAsset)oldObj;
            VideoAsset newVideoAsset = (VideoAsset)newObj;

            // Every property is compared without stopping at the first difference, so all
            // differences are logged. If only the aspect ratio and frame rate differ, two messages
            // are logged and false is returned.
            bool isRlt = true;

            //上書き前のビットレートと上書き後のビットレートが違う場合
            if (oldVideoAsset.BitRate != newVideoAsset.BitRate && !m_replacedObjectInfo.IsReplaced)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.BitRateDifferent);
                isRlt = false;
            }
            //上書き前の画面縦横比コードと上書き後の画面横のアスペクト比コードが違う場合
            if (oldVideoAsset.AspectRatioCode != newVideoAsset.AspectRatioCode)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.AspectRatioDifferent);
                isRlt = false;
            }
            //上書き前のフレームレートコードと上書き後のフレームレートコードが違う場合
            if (oldVideoAsset.FrameRateCode != newVideoAsset.FrameRateCode)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.FrameRateCodeDifferent);
                isRlt = false;
            }
            //上書き前の画面横の水平解像度と上書き後の画面横の水平解像度が違う場合
            if (oldVideoAsset.HorizontalSize != newVideoAsset.HorizontalSize)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.HorizontalSizeDifferent);
                isRlt = false;
            }
            //上書き前の画面縦の垂直解像度と上書き後の画面縦の垂直解像度が違う場合
            if (oldVideoAsset.VerticalSize != newVideoAsset.VerticalSize)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.VerticalSizeDifferent);
                isRlt = false;
            }

            //上書き前のビデオタイプと上書き後のビデオタイプが違う場合
            if (oldVideoAsset.VideoType != newVideoAsset.VideoType)
            {
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.VideoTypeDifferent);
                isRlt = false;
            }

            return isRlt;
        }

        /// <summary>
        /// MPEG2Aasetの上書き前と後を比較判定。
        /// </summary>
        /// <param name="oldObj">上書き前のオブジェクト</param>
        /// <param name="newObj">上書き後のオブジェクト</param>
        /// <returns>同じオブジェクト: true <br>違うオブジェクト:False</br></returns>
        private bool IsMpeg2AssetUpdate(object oldObj, object newObj)
        {
            // Called only for MPEG-2 assets, after the common video checks passed.
            if (!(oldObj is VideoMPEG2))
            {
                return false;
            }
            if (!(newObj is VideoMPEG2))
            {
                return false;
            }

            VideoMPEG2 oldVideoAsset = (VideoMPEG2)oldObj;
            VideoMPEG2 newVideoAsset = (VideoMPEG2)newObj;

            bool isRlt = true;

            //上書き前のシーケンスプログレッシブフラグと上書き後のシーケンスプログレッシブフラグが違う場合
            if (oldVideoAsset.ProgressiveSequence != newVideoAsset.ProgressiveSequence)
            {
                // The differing flag is logged and the new object is refused.
                WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.ProgressiveSequenceDifferent);
                isRlt = false;
            }
            return isRlt;

        }

        /// <summary>
        /// AudioAasetの上書き前と後を比較判定。
        /// </summary>
        /// <param name="oldObj">上書き前のオブジェクト</param>
        /// <param name="newObj">上書き後のオブジェクト</param>
        /// <returns>同じオブジェクト: true <br>違うオブジェクト:False</br></returns>
        private bool IsAudioAssetUpdate(object oldObj, object newObj)
        {
            // Both sides must be AudioAsset instances, otherwise the new object is refused without
            // a log entry.
            if (!(oldObj is AudioAsset))
            {
                return false;
            }
            if (!(newObj is AudioAsset))
            {
                return false;
            }

            AudioAsset oldVideoAsset = (AudioAsset)oldObj;
            AudioAsset newVideoAsset = (AudioAsset)newObj;

            bool isRlt = true;

            //上書き前のサンプル周波数と上書き後のサンプル周波数が違う場合
            if (oldVideoAsset.SamplingFrequency != newVideoAsset.SamplingFrequency)
            {
                // A sampling frequency change refuses the new object only outside a replace.
                // During a replace it is accepted and marked through IsReferenced instead.
                if (!m_replacedObjectInfo.IsReplaced)
                {
                    WrapErrMsgOutPut(AuthAppResultCode.DataEngine_ReplaceDifferentValue, DataEngineErrMsg.SamplingFrequencyDifferent);
                    isRlt = false;
                }
                else
                {
                    m_replacedObjectInfo.IsReferenced = true;
                }
            }
            // True unless the sampling frequency differs outside a replace.
            return isRlt;
        }

        #endregion
    }
}
