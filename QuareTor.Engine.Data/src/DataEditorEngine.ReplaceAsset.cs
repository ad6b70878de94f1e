using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects;
using QuareTor.Objects.Asset;

namespace QuareTor.Engine.Data
{
    public partial class DataEditorEngine
    {
        /// <summary>
        /// 単体アセットのファイルを置き換える
        /// </summary>
        /// <param name="id">置き換えられるアセットのID</param>
        /// <param name="objectType">置き換えられるアセットのオブジェクトタイプ</param>
        /// <param name="codingType">置き換えられるアセットのコーディングタイプ</param>
        /// <param name="filePath">置き換えるファイルのパス</param>
        /// <param name="isRename">アセット名を新しいファイル名にするかどうか</param>
        /// <param name="isAffected">置き換えたアセットを参照しているオブジェクトに影響があるかどうか</param>
        /// <param name="objectInfos">影響を受けたオブジェクトの情報</param>
        /// <returns>実行結果</returns>
        public AuthAppResult ReplaceAsset(long id,
                                          ObjectType objectType,
                                          CodingType codingType,
                                          string filePath,
                                          bool isRename,
                                          out bool isAffected,
                                          out ArrayList objectInfos)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            object newAsset = null;
            isAffected = false;
            objectInfos = new ArrayList();

            //------------------------------------------
            // 置き換えられるアセットの取得
            //------------------------------------------
            object oldAsset = projectManager.GetAsset(id, objectType);
            if (!(oldAsset is AbstractAsset))
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }
            AbstractAsset oldAbsAsset = (AbstractAsset)oldAsset;

            //------------------------------------------
            // 置き換えるファイルからアセットを作成
            //------------------------------------------
            if (ObjectType.Video == objectType && CodingType.Video_MPEG4AVC == codingType)
            {
                // An AVC video is read as the import reads it: through the progress dialog, which
                // handles the reader's progress, cancel and result events.
                AbstractAsset avc = new VideoMPEG4AVC(id, "dummy", false, filePath);
                newAsset = avc;
                result = new QuareTor.UI.ProgressBar.ProgressProc().ReadFileProgressProc(ref avc);
            }
            else if (ObjectType.Video == objectType)
            {
                result = projectManager.NewVideoAsset(objectType, codingType, false, filePath, VideoType.VideoType_Unknown, ref newAsset);
            }
            else
            {
                result = projectManager.NewAsset(objectType, codingType, false, filePath, ref newAsset);
            }

            // A user cancel is returned as it is, with no error message, as in AddActualAsset.
            if (result.Code == AuthAppResultCode.Cancel)
            {
                return result;
            }
            if (result.IsResultWarning)
            {
                WrapErrMsgOutPut(result.Code, filePath);
            }
            else if (!result.IsResultSuccess || !(newAsset is AbstractAsset))
            {
                return WrapErrMsgOutPut(result.Code, filePath);
            }
            AbstractAsset newAbsAsset = (AbstractAsset)newAsset;

            //------------------------------------------
            // 置き換え前と後が同じ種類かを判定
            //------------------------------------------
            // The replace flag makes the checks accept differences that only the objects
            // referring to the asset have to follow; they then set IsReferenced. The asset is
            // affected when objects refer to it.
            m_replacedObjectInfo = new ReplacedObjectInfo(true, false);
            bool isUpdate = IsObjectUpdate(oldAsset, newAsset);
            isAffected = m_replacedObjectInfo.IsReferenced && projectManager.IsAssetReferenced(id);
            m_replacedObjectInfo = new ReplacedObjectInfo(false, false);
            if (!isUpdate)
            {
                result.Code = AuthAppResultCode.DataEngine_ReplaceDifferentValue;
                return result;
            }

            // The new file's time and size, and with isRename its name, are set as the import sets
            // them; the parent set there is then taken from the old asset below.
            result = AddActualParamSet(newAsset, oldAbsAsset.ParentFolderID, filePath, null, isRename);
            if (!result.IsResultSuccess)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            //------------------------------------------
            // 置き換え前のアセットの位置を引き継ぐ
            //------------------------------------------
            newAbsAsset.ID = oldAbsAsset.ID;
            newAbsAsset.ParentObjectID = oldAbsAsset.ParentObjectID;
            newAbsAsset.ParentFolderID = oldAbsAsset.ParentFolderID;
            // With isRename the asset keeps the name made from the new file; otherwise the old
            // name stays.
            if (!isRename)
            {
                newAbsAsset.Name = oldAbsAsset.Name;
            }
            // An audio keeps the language given to it (a new one takes the project's).
            if (newAsset is AudioAsset)
            {
                ((AudioAsset)newAsset).LanguageCode = ((AudioAsset)oldAsset).LanguageCode;
            }

            //------------------------------------------
            // 置き換えたアセットの格納
            //------------------------------------------
            result = WrapSetAsset(newAsset);
            if (!result.IsResultSuccess)
            {
                return WrapErrMsgOutPut(AuthAppResultCode.Error, DataEngineErrMsg.ApplicationError);
            }

            return result;
        }
    }
}
