/*
 * Holds part of the data editor engine: result-code logging, PG stream refresh and a few small
 * data holders. WrapErrMsgOutPut turns an AuthAppResultCode into at most one entry in the Result
 * log window and hands back a result that carries the same code, so a caller can log and return in
 * one statement. UpdatePGTimeAndFirstCompositionState loads a PG stream through projectManager. It
 * recomputes the stream's first composition state with GetFirstCompositiionState, can also refresh
 * its times, and saves it through WrapSetAsset. FetchGraphicAsset passes straight through to
 * projectManager. The structs and the delegate hold values only.
 */
using System;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Library.EncDec;
using QuareTor.Library.BDNImport;
using QuareTor.Library.Mui;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Common;
using QuareTor.UI.Log;
using NSAssetIF = QuareTor.Common.Interface.IAssetObject;
using QuareTor.Resource;
using QuareTor.Environment;

namespace QuareTor.Engine.Data
{
    /// <summary>
    /// データエディタエンジン。
    /// </summary>
    public partial class DataEditorEngine : IEngineControlIF
    {
        /// <summary>
        /// ErrMsgLog出力メソッド。
        /// </summary>
        /// <param name="resultCode">処理結果を置くオブジェクト</param>
        /// <returns>入力引数が代入された処理結果を置くオブジェクト</returns> 
        public AuthAppResult WrapErrMsgOutPut(AuthAppResultCode resultCode)
        {
            // Passes null as the message-specific string, so each case runs as in the two-argument
            // overload with errMsgStr set to null.
            return WrapErrMsgOutPut(resultCode, null);
        }

        /// <summary>
        /// ErrMsgLog出力メソッド。
        /// </summary>
        /// <param name="resultCode">処理結果を置くオブジェクト</param>
        /// <param name="errMsgStr">エラーメッセージで使用する固有文字列</param>
        /// <returns>入力引数が代入された処理結果を置くオブジェクト</returns> 
        public AuthAppResult WrapErrMsgOutPut(AuthAppResultCode resultCode, String errMsgStr)
        {
            // Any exception thrown while logging is caught below and becomes a result with
            // AuthAppResultCode.Error, so a caller can get Error back in place of the code it
            // passed in.
            try
            {
                // Every logged case writes to the Result window. Most pair a DataEngineErrMsg text
                // with errMsgStr as detail, some use the fixed text alone, and a few log errMsgStr
                // as the whole message.
                switch (resultCode)
                {
                    case AuthAppResultCode.FileNotFound:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.FileNotFoundError, errMsgStr);// データエディタで指定したパスにファイルが見つからない。
                        break;
                    case AuthAppResultCode.MUIFileReadError:
                        // For this code errMsgStr is the entire logged message with no
                        // DataEngineErrMsg text, so the caller must supply complete wording.
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_GetEsTypeFailedFromVesFile:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.EsTypeFailedFromVesFileError, errMsgStr);// Ves遷移Esファイルの読み込みに失敗
                        break;
                    case AuthAppResultCode.DataEngine_NotSuportedExtension:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.NotSuportedExtensionError, errMsgStr);// 非対応拡張子
                        break;
                    case AuthAppResultCode.DataEngine_MuiFileNotFound:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MuiFileNotFoundError, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_XuiFileNotFound:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.XuiFileNotFound, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_DecodeFailed:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.DecodeFailedError, errMsgStr);
                        break;
                    case AuthAppResultCode.NameErrorTooLong:
                        // errMsgStr is not passed for this code. The logged text is fixed whatever
                        // the caller supplies.
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.NameTooLong);
                        break;
                    case AuthAppResultCode.MoveErrorSameNameObject:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MoveDstSameObjectName);
                        break;
                    case AuthAppResultCode.DataEngine_ReplaceDifferentCodingType:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ReplaceDifferentCodingTypeError);// アセット置き換えで異なる圧縮形式を選択
                        break;
                    case AuthAppResultCode.DataEngine_ReplaceDifferentValue:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ReplaceDifferentValueError, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_ESFileNotFound:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ESFileNotFoundError, errMsgStr);// ESファイルが見つからない。
                        break;
                    case AuthAppResultCode.DataEngine_NoWindowAddArea:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.NoWindowAddArea);
                        break;
                    case AuthAppResultCode.MaxSizeOfSoundBdmvError:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MaxSizeOfSoundBdmvError);
                        break;
                    case AuthAppResultCode.MaxNumOfSoundWaveError:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MaxNumOfSoundWaveError);
                        break;
                    case AuthAppResultCode.NameErrorSameName:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.SameNameObjectExist);
                        break;
                    case AuthAppResultCode.DataEngine_ReferencedObjectCanNotDelete:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ReferencedObjectCanNotDeleteError, errMsgStr);
                        break;
                    case AuthAppResultCode.ReadFileError:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.FailedFileReadError, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_BDNImportFailed:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.BDNImportFailed);// BDN形式のファイル読み込みに失敗しました。
                        break;
                    case AuthAppResultCode.FontNamingTable_MicrosoftPlatformEntryIsNotFound:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MicrosoftPlatformEntryIsNotFoundError, errMsgStr);   // ttfファイルの文字列解析に失敗しました。Microsoftプラットフォームが見つかりませんでした。                     
                        break;
                    case AuthAppResultCode.FontNamingTable_Warning_EnglishEntryIsNotFound:
                        // This is the only case logged as a Warning rather than an Error. The code
                        // is still returned unchanged, so the caller decides whether to go on.
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Warning, DataEngineErrMsg.EnglishEntryIsNotFoundError, errMsgStr);  // ttfファイルの文字列解析に失敗しました。英語（アメリカ）のコードページが見つかりませんでした。
                        break;
                    case AuthAppResultCode.DataEngine_AlreadyRegistereGraphicES:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.AlreadyRegisteredGraphicES, errMsgStr);  // ESファイルはすでに登録されています。
                        break;
                    case AuthAppResultCode.FailedToReadPalette:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.FailedToReadPalette);  // ImageObjectからパレット情報の読み込みに失敗しました。
                        break;
                    case AuthAppResultCode.TooManyFonts:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ActualFontFileMaximumNumber);
                        break;
                    // Success, MetadataAppIDError and BdInfoAnalyzerFormatError write nothing
                    // here. They still fall through to the return and come back wrapped unchanged.
                    case AuthAppResultCode.Success:
                        break;
                    case AuthAppResultCode.MetadataAppIDError:
                        break;
                    case AuthAppResultCode.BdInfoAnalyzerFormatError:
                        break;
                    case AuthAppResultCode.ESFileFormatError:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ESFileIllegalFormatError, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_ReproductionFailed:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.ReproductionFailedError, errMsgStr);
                        break;
                    case AuthAppResultCode.DataEngine_VideoSizeDifferent:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.VideoSizeDifferent);
                        break;
                    case AuthAppResultCode.MppFileCopyFailed:
                        // Like MUIFileReadError, this code logs errMsgStr as the whole message, so
                        // a null or empty string gives an entry with no fixed text.
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, errMsgStr);
                        break;
                    case AuthAppResultCode.MoveFailed:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MoveFailed);
                        break;
                    case AuthAppResultCode.MoveSrvExportPath:
                        // This code also uses errMsgStr as the complete message rather than as
                        // detail for a DataEngineErrMsg text.
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, errMsgStr);
                        break;
                    case AuthAppResultCode.MoveErrorSelfDirectory:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MoveErrorSelfDirectory);
                        break;
                    case AuthAppResultCode.DataEngine_MoveErrorBackColorInfo:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.MoveErrorBackColorInfo);
                        break;
                    case AuthAppResultCode.DataEngine_OtherExistingFile:
                        LogCtrl.OutPut(LogWindowType.Result, LogType.Error, DataEngineErrMsg.OtherExistingFile);
                        break;
                    // None of the four IDKeyAPI codes writes a log entry in this method.
                    case AuthAppResultCode.IDKeyAPI_LoadIDLibraryBDMV:
                        break;
                    case AuthAppResultCode.IDKeyAPI_SignBDMV:
                        break;
                    case AuthAppResultCode.IDKeyAPI_BDROMVolume:
                        break;
                    case AuthAppResultCode.IDKeyAPI_UnLoadIDLibraryBDMV:
                        break;
                    // Codes with no case of their own, AuthAppResultCode.Error among them, log
                    // nothing and are returned as they came in.
                    default:
                        break;
                }
                // A new result is built on every call, including when nothing was logged. Its code
                // always equals the resultCode argument on this path.
                return new AuthAppResult(resultCode);
            }
            catch
            {
                // This catch swallows the exception with no logging of its own. Only the Error
                // code tells the caller that something went wrong.
                AuthAppResultCode retResultCode;
                retResultCode = AuthAppResultCode.Error;
                return new AuthAppResult(retResultCode);
            }
        }

        #region FetchAssetWithInstance
        /// <summary>
        /// アセットをDBから取得する
        /// 取得するべきサブアセットの場合は再帰的に取得する
        /// </summary>
        /// <param name="iAsset">取得したいアセットのインスタンス</param>
        /// <param name="isRecursive">再帰呼び出しのフラグ</param>
        /// <returns>アセットの取得が成功したか否か</returns>
        private bool FetchGraphicAsset(NSAssetIF iAsset, bool isRecursive)
        {
            // Returns projectManager's success flag unchanged, and isRecursive is passed through
            // as given.
            return this.projectManager.FetchAssetWithInstance(iAsset, isRecursive);
        }
        #endregion

        #region UpdatePGTimeAndFirstCompositionState
        /// <summary>
        /// Reloads the PG stream at AssetThumbAttr level, recomputes its first composition state,
        /// optionally refreshes start/end times, then saves it and returns the saved instance. Only
        /// ObjectType.PG, ObjectType.PGEpoch and ObjectType.PGDisplaySet are handled; for any other type
        /// PGAsset stays null and the property set below throws.
        /// </summary>
        public PGAsset UpdatePGTimeAndFirstCompositionState(Int64 objectID, Common.ObjectType objectType, bool b_TimeChange)
        {
            // Stays null when objectType matches neither branch, which makes the property set
            // after the branches throw a NullReferenceException.
            PGAsset PGAsset = null;

            if (objectType == ObjectType.PG)
            {
                // The cast throws InvalidCastException if the object returned for this ID and type
                // is not a PGAsset.
                PGAsset = (PGAsset)this.projectManager.GetAssetWithInstance(objectID, objectType, RelAssetLevel.AssetThumbAttr);
            }
            else if (objectType == ObjectType.PGEpoch || objectType == ObjectType.PGDisplaySet)
            {
                // For a PG epoch or display set, the owning PG stream is found first. If no upstream PG
                // stream exists, the next line dereferences null.
                PGAsset = (PGAsset)this.projectManager.GetUpstreamAssetObject(objectID, objectType, ObjectType.PG);
                // The upstream lookup is used only for its ID and ObjectType. The stream is then
                // fetched again at AssetThumbAttr level, the same level the PG branch loads.
                PGAsset = (PGAsset)this.projectManager.GetAssetWithInstance(PGAsset.ID, PGAsset.ObjectType, RelAssetLevel.AssetThumbAttr);
            }

            // Recomputed on every call whatever the value of b_TimeChange. If the first epoch or
            // display set is missing or invalid, EpochFlag.Error is stored.
            PGAsset.FirstEpochCompositionState = this.GetFirstCompositiionState(PGAsset);

            // Start and end times are refreshed only on request. Otherwise the stored times stay
            // as loaded and only the composition state changes.
            if (b_TimeChange == true)
            {// 時間更新が必要な場合。
                PGAsset.UpdateStartEndTime();

            }
            // One save covers both the composition state and any time change. The instance
            // returned is the one passed to the save, not a fresh reload.
            this.WrapSetAsset(PGAsset);// 更新情報を保存。
            return PGAsset;
        }
        #endregion

        #region GetFirstCompositiionState
        /// <summary>
        /// Returns the EpochFlag of the first display set in the first epoch, and EpochFlag.Error
        /// when any level is invalid or empty. For example, a stream whose HasValidEpochs is true
        /// but holds zero epochs returns Error at the second check. A null pgAsset throws at the
        /// first property read.
        /// </summary>
        public EpochFlag GetFirstCompositiionState(PGAsset pgAsset)
        {
            // Validity is checked before the count, so Epochs is never counted or indexed while it
            // is flagged invalid.
            if (pgAsset.HasValidEpochs == false)
            {
                return EpochFlag.Error;
            }
            if (pgAsset.Epochs.Count == 0)
            {
                return EpochFlag.Error;
            }
            // Only the first epoch is examined. The cast throws if that element is not a PGEpoch.
            PGEpoch pgEpoch = (PGEpoch)pgAsset.Epochs[0];
            if (pgEpoch.HasValidDisplaySets == false)
            {
                return EpochFlag.Error;
            }
            // A zero count means there is no first display set to read, so Error is returned
            // before DisplaySets is indexed.
            if (pgEpoch.NumberOfDisplaySets == 0)
            {
                return EpochFlag.Error;
            }

            // Later display sets and later epochs have no effect on the result. Only element 0 of
            // element 0 decides it.
            return ((IGPGDisplaySet)pgEpoch.DisplaySets[0]).EpochFlag;
        }
        #endregion

        #region 構造体
        /// <summary>
        /// 置換されるオブジェクト情報保持構造体
        /// </summary>
        struct ReplacedObjectInfo
        {
            /// <summary>
            /// Being a struct, each copy holds its own two flags. Setting IsReplaced on a copy
            /// taken from a collection or a return value leaves the stored original unchanged.
            /// </summary>
            private bool isReplaced;        // 置換するかどうか
            private bool isReferenced;      // 参照（共有）しているかどうか


            /// <summary>
            /// 置換されるオブジェクト情報保持構造体のコンストラクタ
            /// </summary>
            /// <param name="isReplaced">置換するかどうか</param>
            /// <param name="isReferenced">参照（共有）しているかどうか</param>
            public ReplacedObjectInfo(bool isReplaced, bool isReferenced)
            {
                // A C# struct constructor must assign every field before it returns, so both flags
                // are set even when a caller cares about only one.
                this.isReplaced = isReplaced;
                this.isReferenced = isReferenced;
            }

            /// <summary>
            /// 置換するかどうか
            /// </summary>
            public bool IsReplaced
            {
                get { return this.isReplaced; }
                set { this.isReplaced = value; }
            }

            /// <summary>
            /// 参照（共有）しているかどうか
            /// </summary>
            public bool IsReferenced
            {
                get { return this.isReferenced; }
                set { this.isReferenced = value; }
            }
        }

        /// <summary>
        /// 一時テーブルに追加される一意のオブジェクトID保持構造体
        /// </summary>
        struct CheckIDStruct
        {
            /// <summary>
            /// A default-initialized instance has both IDs set to 0, so 0 cannot be told apart from
            /// a value that was never set.
            /// </summary>
            public Int64 OldObjectID;
            public Int64 NewObjectID;
        }
        #endregion
        /// <summary>
        /// Public fields with no constructor. In a default instance both fields are null, and
        /// pasteObject is typed object, so users must cast it to the concrete type they expect.
        /// </summary>
        public struct EncodedObjectInfo
        {
            public object pasteObject;
            public string pasteBeforeEsPath;
        }
        /// <summary>
        /// Takes no arguments and returns nothing, so any parameterless void method can be bound to
        /// it.
        /// </summary>
        private delegate void ProgressBarClose();
    }
}
