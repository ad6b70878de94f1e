/*
 * Edits presentation-graphics subtitle assets through the project manager given to the
 * constructor, which every method uses to look up, fetch, save and add assets. Adding or updating
 * a composition object saves it first. When that object refers to a non-virtual still image, the
 * owning display set's palette is then rebuilt from that image's YUV palette. UpdatePGAsset walks
 * from a display set, composition object or window up through the epoch to the PG asset and marks
 * it as updated. Before a still image is replaced, IsObjectUpdatable and IsReplaceStillImageResize
 * check each composition object using it and collect the ones whose position must be corrected,
 * each with a message.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Environment;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;
using LogCtrl = QuareTor.UI.Log.LogCtrl;

namespace QuareTor.Engine.SubTitle
{
    /// <summary>
    /// SubTitleEditorEngine の概要の説明です。
    /// </summary>
    public class SubTitleEditorEngine : IEngineControlIF
    {
        #region field

        /// <summary>
        /// Project manager shared by all methods; it is set only by the constructor and used for
        /// every asset lookup and save.
        /// </summary>
        private ProjectMng m_pmng = null;

        #endregion

        public SubTitleEditorEngine(ProjectMng pmng)
        {
            m_pmng = pmng;
        }

        /// <summary>
        /// アセットオブジェクトの設定
        /// </summary>
        /// <param name="obj">アセットオブジェクト</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult UpdatePGAsset(object obj)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            PGAsset pgAsset = null;
            PGDisplaySet displaySet = null;
            PGEpoch epoch = null;

            //viewer情報の取得
            if (obj is PGDisplaySet)
            {
                displaySet = (PGDisplaySet) obj;
                epoch = (PGEpoch) m_pmng.GetAsset(displaySet.ParentObjectID, ObjectType.PGEpoch);
                pgAsset = (PGAsset) m_pmng.GetAsset(epoch.ParentObjectID, ObjectType.PG);
            }
            else if (obj is CompositionObject)
            {
                CompositionObject compObj = (CompositionObject)obj;
                displaySet = (PGDisplaySet) m_pmng.GetAsset(compObj.ParentObjectID, ObjectType.PGDisplaySet);
                epoch = (PGEpoch) m_pmng.GetAsset(displaySet.ParentObjectID, ObjectType.PGEpoch);
                pgAsset = (PGAsset) m_pmng.GetAsset(epoch.ParentObjectID, ObjectType.PG);
            }
            else if (obj is Window)
            {
                Window win = (Window)obj;
                epoch = (PGEpoch) m_pmng.GetAsset(win.ParentObjectID, ObjectType.PGEpoch);
                pgAsset = (PGAsset) m_pmng.GetAsset(epoch.ParentObjectID, ObjectType.PG);
            }

            // The asset is saved only while its UpdateFlag is still false, so later calls return
            // Success without another SetAsset.
            if (pgAsset != null && !((GraphBaseAsset)pgAsset).UpdateFlag)
            {
                ((GraphBaseAsset)pgAsset).UpdateFlag = true;
                appResult = m_pmng.SetAsset(pgAsset);
            }

            return appResult;
        }

        #region CompositionObject

        /// <summary>
        /// CompositionObjectの追加
        /// </summary>
        /// <param name="parentId">displaySet Id</param>
        /// <param name="obj">CompositionObject</param>
        /// <param name="videoHeight">ビデオの高さ</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult AddPGCompositionObject(long parentId, object obj, ushort videoHeight)
        {
            // Starts as Error. If the display set check fails or obj is not a CompositionObject,
            // nothing is added, the palette step below is skipped and Error is returned.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);
            PGDisplaySet displaySet = (PGDisplaySet) m_pmng.GetAsset(parentId, ObjectType.PGDisplaySet);
            // Fetches the display set with its instance data before its CompositionObject list is
            // read and changed.
            m_pmng.FetchAssetWithInstance(displaySet, true);

            if ((displaySet.CheckFullCompositionObject() == true) && (obj is CompositionObject))
            {
                CompositionObject newCompObj = (CompositionObject) obj;
                newCompObj.ParentObjectID = parentId;
                long retId = 0;
                appResult = m_pmng.AddAsset(newCompObj, ref retId);

                // Displayset update
                if (displaySet.CompositionObject.Count == 0)
                {
                    displaySet.AddCompositionObject(newCompObj);
                }
                else
                {
                    // When the list already has entries, the new object goes to slot 0 if the
                    // first slot is null and otherwise to slot 1. For example, a list holding one
                    // non-null object gets the new one at index 1, after it.
                    int idx = (displaySet.CompositionObject[0] == null)? 0 : 1;
                    displaySet.InsertCompositionObject(idx, newCompObj);
                }

                appResult = m_pmng.SetAsset(displaySet);
            }

            // The palette is rebuilt only after a successful save, and only when the object points
            // to an image that is not virtual.
            if (appResult.IsResultSuccess &&
                (((CompositionObject)obj).ObjectRef != null) && (!((CompositionObject)obj).ObjectRef.IsVirtual)) // update palette
            {
                appResult = UpdatePalette(displaySet, (CompositionObject)obj, videoHeight);
            }

            return appResult;
        }

        /// <summary>
        /// CompositionObjectの更新
        /// </summary>
        /// <param name="displaySet">displaySet</param>
        /// <param name="obj">CompositionObject</param>
        /// <param name="videoHeight">ビデオの高さ</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult UpdatePGCompositionObject(PGDisplaySet displaySet, object obj, ushort videoHeight)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Error);

            // Saves the object first; if the save fails, the method returns at once and leaves the
            // palette unchanged.
            if ((appResult = m_pmng.SetAsset(obj)).IsResultSuccess == false) return appResult;

            if ((obj is CompositionObject) &&
                (((CompositionObject)obj).ObjectRef != null) && (!((CompositionObject)obj).ObjectRef.IsVirtual)) // update palette
            {
                appResult = UpdatePalette(displaySet, (CompositionObject)obj, videoHeight);
            }

            return appResult;
        }

        /// <summary>
        /// パレット情報の更新
        /// </summary>
        /// <param name="displaySet"></param>
        /// <param name="compObj"></param>
        /// <param name="videoHeight"></param>
        /// <returns>AuthAppResult</returns>
        private AuthAppResult UpdatePalette(PGDisplaySet displaySet, CompositionObject compObj, ushort videoHeight)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            bool paletteUpdate = false;


            // パレット情報更新の確認　（コンポジションレベルのパレットが存在するか）
            if (displaySet.PaletteRef.NumberOfPalette == 1)
            {
                paletteUpdate = true;
            }
            else
            {
                paletteUpdate = true;
            }

            if (paletteUpdate)
            {
                YUVPalette yuvPalette;
                // If the image palette cannot be read, the display set's palette is left
                // untouched, because it is cleared only after this check.
                if ((appResult = GetYUVPalette(displaySet, compObj.ObjectRef, videoHeight, out yuvPalette)).IsResultSuccess == false)
                {
                    return appResult;
                }

                // The display set's palette is cleared and late binding is turned off. Every entry
                // of the image's YUV palette is then added in order, and the palette is sorted and
                // saved, so all of its old entries are replaced.
                IGPGPalette dispPalette = displaySet.PaletteRef;
                dispPalette.Clear();
                dispPalette.SetLateBindingFlag(false);

                for (int i = 0; i < yuvPalette.EntryCount; i++)
                {
                    YUVPaletteEntry entry = yuvPalette.entries[i];
                    dispPalette.Add(entry);
                }

                dispPalette.Sort();

                appResult = m_pmng.SetAsset(dispPalette);
            }

            return appResult;
        }

        /// <summary>
        /// YUVPalette情報の取得
        /// </summary>
        /// <param name="displaySet">displaySet</param>
        /// <param name="stillImage">StillImage</param>
        /// <param name="videoHeight">videoHeight</param>
        /// <returns>AuthAppResult</returns>
        private AuthAppResult GetYUVPalette(PGDisplaySet displaySet, StillImage stillImage, ushort videoHeight, out YUVPalette yuvPalette)
        {
            // The color mode is set from the video height before the palette is read, so the
            // palette read below depends on the videoHeight passed in.
            stillImage.ColorMode = ColorCoefficient.GetColorModeByScanLine(videoHeight);

            yuvPalette = new YUVPalette();
            // Any nonzero return is reported as an error and the image data is kept;
            // FreeData runs only on success.
            if (stillImage.GetPaletteData(out yuvPalette) != 0)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // delete the data.
            stillImage.FreeData();

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        #endregion

        /// <summary>
        /// 属性情報更新可能性のチェック
        /// </summary>
        /// <param name="oldObj">更新前アセットオブジェクト</param>
        /// <param name="newObj">更新後アセットオブジェクト</param>
        /// <param name="updateObjectList">更新オブジェクトリスト</param>
        /// <param name="updateMsgList">更新メッセージリスト</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult IsObjectUpdatable(object oldObj, object newObj, ArrayList updateObjectList, ArrayList updateMsgList)
        {
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);
            // Only StillImage objects are checked; for any other type the lists are left unchanged
            // and Success is returned.
            ObjectType objManId = ((IAssetObject)oldObj).ObjectType;

            switch(objManId)
            {
                case ObjectType.StillImage:
                    appResult = IsReplaceStillImageResize((StillImage)oldObj, (StillImage)newObj, updateObjectList, updateMsgList);
                    break;
                default:
                    break;
            }

            return appResult;
        }

        /// <summary>
        /// 属性情報更新可能性のチェック
        /// </summary>
        /// <param name="oldObj">更新前アセットオブジェクト</param>
        /// <param name="newObj">更新後アセットオブジェクト</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult IsObjectUpdatable(object oldObj, object newObj)
        {
            // This overload performs no check and always reports Success.
            AuthAppResult appResult = new AuthAppResult(AuthAppResultCode.Success);

            return appResult;
        }

        /// <summary>
        /// StillImageの入替、サイズ変更に伴うCompositionObject補正判断
        /// </summary>
        /// <param name="oldObj">更新前アセットオブジェクト</param>
        /// <param name="newObj">更新後アセットオブジェクト</param>
        /// <param name="updateObjectList">更新オブジェクトリスト</param>
        /// <param name="updateMsgList">更新メッセージリスト</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult IsReplaceStillImageResize(StillImage oldObj, StillImage newObj, ArrayList updateObjectList, ArrayList updateMsgList)
        {
            // Every composition object that references the old image is examined; if none is
            // found, the lists stay unchanged and Success is returned.
            ArrayList objList = m_pmng.GetCompositionObjectByReferenceId(oldObj.ID);
            ArrayList updateObjList = new ArrayList();
            bool updateFlg = false;
            if (objList.Count > 0)
            {
                foreach(CompositionObject compObj in objList)
                {
                    updateFlg = false;
                    // The reference is switched to the new image before the checks, so compObj is
                    // checked with the new image attached. It stays attached even if Error is
                    // returned later.
                    compObj.ObjectRef = newObj;
                    PGDisplaySet ds = (PGDisplaySet)m_pmng.GetAsset(compObj.ParentObjectID, ObjectType.PGDisplaySet);
                    m_pmng.FetchAssetWithInstance(ds, true);

                    // The sibling check applies only when the display set holds exactly two
                    // composition objects; destCompObj is whichever of the two is not compObj.
                    if ((ds != null) && (ds.CompositionObject.Count == 2))
                    {
                        CompositionObject destCompObj = (compObj.ID == ((CompositionObject)ds.CompositionObject[0]).ID)
                            ? (CompositionObject)ds.CompositionObject[1] : (CompositionObject)ds.CompositionObject[0];

                        if ((destCompObj.WindowRef != null) && (destCompObj.WindowRef.ID == compObj.WindowRef.ID))
                        {
                            // When both objects share a window and the pixel check returns false,
                            // CulcAdditionCompositionArea is tried inside that window's rectangle.
                            // If that also fails, an error is logged and Error is returned at
                            // once, before any object has been added to the caller's lists.
                            if (!IGPGCheck.CheckCompositionObjectPixelsOverlap(destCompObj, compObj))
                            {
                                AWindow win = destCompObj.WindowRef.GetWindowRect();
                                if (!IGPGCheck.CulcAdditionCompositionArea(compObj, ds.CompositionObject, win))
                                {
                                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "CompositinoObjectOverlaps");
                                    return new AuthAppResult(AuthAppResultCode.Error);
                                }
                                updateFlg = true;
                            }
                        }
                    }

                    // Independently of the sibling check, the object is also marked when
                    // correcting it for the new image's width and height reports a change.
                    if (IGPGCheck.CorrectCompositionObjectForObjectRefResize(compObj, new Size((int)newObj.Width, (int)newObj.Height)))
                    {
                        updateFlg = true;
                    }

                    if (updateFlg)
                    {
                        updateObjList.Add(compObj);
                    }
                }
            }

            // Objects are copied to the caller's lists only after all of them have passed. Each
            // one is paired with the same localized correction message at the same index.
            if (updateObjList.Count > 0)
            {
                foreach( CompositionObject obj in updateObjList)
                {
                    updateObjectList.Add(obj);
                    updateMsgList.Add(MessageResourceAccessor.GetMessage("CompositionPositionIsCorrected"));
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }
    }
}
