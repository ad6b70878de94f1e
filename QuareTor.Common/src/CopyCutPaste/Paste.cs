using System;
using System.Collections;
using QuareTor.Client.ProjectManager;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;

namespace QuareTor.Common.CopyCutPaste
{
    /// <summary>
    /// Reads the copied objects from the clipboard and sorts them into a PasteInfo.
    /// </summary>
    public class Paste
    {
        private ProjectMng m_prgMng;
        /// <summary>
        /// When true, objects copied in this process are read again from the project instead of
        /// being taken from the clipboard as they are.
        /// </summary>
        private bool m_optimizeOff;
        private ClipBoardObject m_clipBoardObject = null;

        // constructor.
        public Paste(ProjectMng prgMng, bool optimizeOff)
        {
            m_prgMng = prgMng;
            m_optimizeOff = optimizeOff;
        }

        /// <summary>
        /// True when the data read by GetPasteObjectInfo was copied in this process.
        /// </summary>
        public bool IsSameProcess()
        {
            if (m_clipBoardObject == null)
            {
                return false;
            }
            return CopyCut.ProcessIdentity == m_clipBoardObject.ProcessIdentity;
        }

        /// <summary>
        /// Reads the clipboard and fills pasteInfo with the objects to paste into target.
        /// </summary>
        /// <param name="pasteInfo">paste lists to fill</param>
        /// <param name="uiType">window the objects are pasted into</param>
        /// <param name="target">paste destination</param>
        /// <returns>Error when there is nothing to paste</returns>
        public AuthAppResult GetPasteObjectInfo(PasteInfo pasteInfo, AuthAppUIType uiType, IAssetObject target)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            if (!ClipBoardAccesser.IsExistObject(ClipBoardFormat.CLIPBOARD_FORMAT_AUTHAPP))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            m_clipBoardObject = ClipBoardAccesser.ReadObject(ClipBoardFormat.CLIPBOARD_FORMAT_AUTHAPP) as ClipBoardObject;
            if (m_clipBoardObject == null || target == null)
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            bool sameProcess = IsSameProcess();
            pasteInfo.SameIdentity = sameProcess;
            // Only a cut within this process moves the objects; from another process it is a copy.
            bool isMove = m_clipBoardObject.IsCut && sameProcess;

            foreach (ClipBoardAssetObject clipBoardAssetObject in m_clipBoardObject.ObjectList)
            {
                object asset = GetPasteObject(clipBoardAssetObject.MyObject, sameProcess);
                if (!(asset is IAssetObject))
                {
                    continue;
                }
                IAssetObject assetObject = (IAssetObject)asset;
                if (!isMove)
                {
                    TakeNewIds(assetObject, target);
                }

                PasteObjInfo pasteObjInfo = new PasteObjInfo();
                pasteObjInfo.AssetObject = asset;
                pasteObjInfo.TopObjectFlag = true;
                pasteObjInfo.BcFlag = true;
                pasteObjInfo.ParentObjectType = target.ObjectType;
                pasteObjInfo.ParentObjectID = target.ID;
                pasteObjInfo.CutObjectIndex = clipBoardAssetObject.ObjectIndex;

                if ((AuthAppUIType.UI_TYPE_STREAM == uiType))
                {
                    AddStreamObject(pasteInfo, pasteObjInfo, assetObject, target, isMove);
                }
                else if (ObjectType.Title == assetObject.ObjectType ||
                         ObjectType.MovieObject == assetObject.ObjectType ||
                         ObjectType.BDJObject == assetObject.ObjectType)
                {
                    pasteObjInfo.BcCode = BC_CODE.OBJECT_ADDED;
                    pasteInfo.ScenarioPastelist.Add(pasteObjInfo);
                }
                else
                {
                    pasteObjInfo.BcCode = isMove ? BC_CODE.OBJECT_CUT : BC_CODE.OBJECT_ADDED;
                    if (!isMove)
                    {
                        assetObject.ParentObjectID = target.ID;
                    }
                    pasteInfo.DataPastelist.Add(pasteObjInfo);
                    // The children copied with the object are added with it, without their own
                    // notification.
                    if (!isMove)
                    {
                        AddChildObjects(pasteInfo.DataPastelist, clipBoardAssetObject, assetObject.ObjectType, sameProcess);
                    }
                }
            }

            // Assets referred to by the copied objects exist only in the source project, so they
            // are added only when the data comes from another process.
            if (!sameProcess)
            {
                foreach (object refObject in m_clipBoardObject.RefClipList)
                {
                    if (!(refObject is IAssetObject))
                    {
                        continue;
                    }
                    PasteObjInfo refPasteObjInfo = new PasteObjInfo();
                    refPasteObjInfo.AssetObject = refObject;
                    refPasteObjInfo.BcCode = BC_CODE.OBJECT_ADDED;
                    refPasteObjInfo.BcFlag = true;
                    refPasteObjInfo.TopObjectFlag = false;
                    pasteInfo.RefAssetPastelist.Add(refPasteObjInfo);
                }
            }

            return result;
        }

        // clips go to a play item, a sub play item or the clip list; other objects are streams.
        private void AddStreamObject(PasteInfo pasteInfo, PasteObjInfo pasteObjInfo, IAssetObject assetObject, IAssetObject target, bool isMove)
        {
            if (ObjectType.ClipInfo == assetObject.ObjectType && ObjectType.PlayItem == target.ObjectType)
            {
                PasteObjInfo.AddClipToPlayItemInfo addInfo = new PasteObjInfo.AddClipToPlayItemInfo();
                addInfo.playItemId = target.ID;
                addInfo.angleId = 0;
                pasteObjInfo.AddClipInfoToPlayItemData = addInfo;
                // the play item uses every stream of the clip: one list per stream type, as
                // ASBD_PlayList_AddClip selects them
                for (int i = (int)ClipStreamType.Video; i <= (int)ClipStreamType.EndStreamType; i++)
                {
                    ArrayList idxList = new ArrayList();
                    for (int idx = 0; idx < ((ClipInfo)assetObject).GetStreamNum((ClipStreamType)i); idx++)
                    {
                        idxList.Add(idx);
                    }
                    pasteObjInfo.StreamSelectIdxList.Add(idxList);
                }
                pasteObjInfo.BcCode = BC_CODE.OBJECT_UPDATED;
                pasteInfo.PlayItemRefObject.Add(pasteObjInfo);
            }
            else if (ObjectType.ClipInfo == assetObject.ObjectType &&
                     (ObjectType.SubPath == target.ObjectType || ObjectType.SubPlayItem == target.ObjectType))
            {
                PasteObjInfo.AddClipToSubPlayItemInfo addInfo = new PasteObjInfo.AddClipToSubPlayItemInfo();
                addInfo.subPlayItemId = (ObjectType.SubPlayItem == target.ObjectType) ? target.ID : -1;
                addInfo.syncPlayItemIdx = 0;
                addInfo.offsetFromRefPlayItem = 0;
                pasteObjInfo.AddClipToSubPlayItemInfoData = addInfo;
                pasteObjInfo.BcCode = BC_CODE.OBJECT_UPDATED;
                pasteInfo.SubPlayItemRefObject.Add(pasteObjInfo);
            }
            else if (ObjectType.ClipInfo == assetObject.ObjectType || ObjectType.Folder == assetObject.ObjectType)
            {
                pasteObjInfo.BcCode = isMove ? BC_CODE.OBJECT_MOVED : BC_CODE.OBJECT_ADDED;
                pasteInfo.ClipPastelist.Add(pasteObjInfo);
            }
            else
            {
                pasteObjInfo.BcCode = BC_CODE.OBJECT_ADDED;
                pasteInfo.StreamPastelist.Add(pasteObjInfo);
            }
        }

        private void AddChildObjects(ArrayList pasteList, ClipBoardAssetObject parent, ObjectType parentObjectType, bool sameProcess)
        {
            foreach (ClipBoardAssetObject child in parent.ChildObjectList)
            {
                object childAsset = GetPasteObject(child.MyObject, sameProcess);
                if (!(childAsset is IAssetObject))
                {
                    continue;
                }
                PasteObjInfo childPasteObjInfo = new PasteObjInfo();
                childPasteObjInfo.AssetObject = childAsset;
                childPasteObjInfo.BcCode = BC_CODE.OBJECT_ADDED;
                childPasteObjInfo.BcFlag = false;
                childPasteObjInfo.TopObjectFlag = false;
                childPasteObjInfo.ParentObjectType = parentObjectType;
                childPasteObjInfo.ParentObjectID = ((IAssetObject)childAsset).ParentObjectID;
                childPasteObjInfo.CutObjectIndex = child.ObjectIndex;
                pasteList.Add(childPasteObjInfo);
                AddChildObjects(pasteList, child, ((IAssetObject)childAsset).ObjectType, sameProcess);
            }
        }

        // A copied clip, play list, play item, title or movie object is stored under its own ID:
        // it and the parts stored with it take new IDs, so the copy is added as a new object
        // under the target (a play item in the target play list, the others in the target
        // folder). A copied clip is used by no play item yet.
        private void TakeNewIds(IAssetObject asset, IAssetObject target)
        {
            if (asset is ClipInfo && (target is PlayItem || target is SubPath || target is SubPlayItem))
            {
                // a clip pasted onto a play item or a sub path is the clip itself, used there too
                return;
            }
            if (asset is ClipInfo)
            {
                ((ClipInfo)asset).AllPlayItemRefs.Clear();
                ((ClipInfo)asset).AllSubPlayItemRefs.Clear();
            }
            else if (!(asset is PlayList || asset is PlayItem || asset is Title || asset is MovieObject))
            {
                return;
            }
            asset.ID = m_prgMng.GetNewId(NumberingType.ApplicationId);
            if (asset is PlayItem)
            {
                asset.ParentObjectID = target.ID;
                TakeNewId(((PlayItem)asset).UO_mask_table, asset.ID);
                return;
            }
            asset.ParentFolderID = target.ID;
            MovieObject mo = (asset is Title) ? ((Title)asset).MO : asset as MovieObject;
            if (mo != null)
            {
                // a movie object copied on its own has its new ID already
                if (mo != asset)
                {
                    TakeNewId(mo, asset.ID);
                }
                TakeNewId(mo.NaviCmdList, mo.ID);
            }
            PlayList playList = asset as PlayList;
            if (playList == null)
            {
                return;
            }
            TakeNewId(playList.UO_mask_table, playList.ID);
            for (int i = 0; i < playList.Number_of_PlayItems; i++)
            {
                PlayItem playItem = playList.GetPlayItemByIdx(i);
                TakeNewId(playItem, playList.ID);
                TakeNewId(playItem.UO_mask_table, playItem.ID);
            }
            for (int i = 0; i < playList.Number_of_PlayList_marks; i++)
            {
                TakeNewId(playList.GetPlayListMarkDataByIdx(i), playList.ID);
            }
            for (int i = 0; i < playList.Number_of_SubPaths; i++)
            {
                SubPath subPath = playList.GetSubPathByIdx(i);
                TakeNewId(subPath, playList.ID);
                for (int j = 0; j < subPath.Number_of_SubPlayItems; j++)
                {
                    TakeNewId(subPath.GetSubPlayItemByIdx(j), subPath.ID);
                }
            }
        }

        // a part of a copy (when there is one) takes a new ID under its owner's new ID
        private void TakeNewId(IAssetObject part, long ownerId)
        {
            if (part != null)
            {
                part.ID = m_prgMng.GetNewId(NumberingType.ApplicationId);
                part.ParentObjectID = ownerId;
            }
        }

        // The object on the clipboard of this process is the one that was copied; with optimize
        // off it is read again from the project, so each paste gets its own instance.
        private object GetPasteObject(object clipObject, bool sameProcess)
        {
            if (!m_optimizeOff || !sameProcess || !(clipObject is IAssetObject))
            {
                return clipObject;
            }
            IAssetObject assetObject = (IAssetObject)clipObject;
            object asset = CopyCut.GetObject(m_prgMng, assetObject.ID, assetObject.ObjectType);
            if (asset == null)
            {
                return clipObject;
            }
            return asset;
        }
    }
}
