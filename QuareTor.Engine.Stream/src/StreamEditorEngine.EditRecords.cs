/*
 * Keeps cross-references consistent while streams, angles and edit targets change, and records
 * what an edit touches. The engine part shifts down-mix coefficient stream indices after a stream
 * entry is inserted or removed, and renumbers clips' back-references to a play item after one of
 * its angles is removed. It also creates a clip and attaches it to a play item. PlayListUpdateInfo
 * gathers the distinct indices of play items, sub paths, sub play items and marks touched in one
 * playlist, and keeps mark indices aligned as marks come and go. RemoveObjectMng groups target
 * objects into one RemoveObjectData per EditType, each holding objects that are distinct by
 * ObjectID plus an optional parameter.
 */
using System;
using System.Collections;
using System.IO;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Objects.BD;



namespace QuareTor.Engine.Stream
{
	public partial class StreamEditorEngine : IEngineControlIF
	{
        #region private methods
        /// <summary>
        /// Renumbers each coefficient entry's RefToStreamIndex around refIdx, then saves the
        /// coefficient and marks the clip as updated. On an insertion (isAdded), entries at refIdx
        /// or above move up, so with refIdx 2 the indices 1, 2, 3 become 1, 3, 4. On a removal,
        /// only entries above refIdx move down, so 1, 3, 4 become 1, 2, 3, and an entry equal to
        /// refIdx keeps its value. A clip with no extension data is left alone and Success is
        /// returned. Extension data of another type makes the cast throw InvalidCastException.
        /// </summary>
        private AuthAppResult RefreshDownMixingRefToStreamIndex(ClipInfo clipInfo, int refIdx, Boolean isAdded)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            DownMixCoefficient downMixCoefficient = (DownMixCoefficient)clipInfo.ExtensionData;
            if (downMixCoefficient != null)
            {
                for (int i = 0; i < downMixCoefficient.NumOfCoefficientEntries; i++)
                {
                    DownMixCoefficient.CoefficientEntry entry = downMixCoefficient.GetCoefficientEntry(i);
                    if (entry != null)
                    {
                        if (isAdded && (entry.RefToStreamIndex >= refIdx))
                        {
                            entry.RefToStreamIndex += 1;
                        }
                        else if (!isAdded && (entry.RefToStreamIndex > refIdx))
                        {
                            entry.RefToStreamIndex -= 1;
                        }
                    }
                }
                // DB update
                result = this.DBUpdate_DownMixCoefficient(downMixCoefficient);
		        // Any failure code from the database layer is reported as a plain Error. Returning
		        // here also skips setting the update flag.
		        if (result.Code != AuthAppResultCode.Success)
		        {
			        // *** EXCEPTIONAL PROCESS
			        result.Code = AuthAppResultCode.Error;
			        return result;
		        }

                // update flag
                result = this.DBUpdate_UpdateFlag(clipInfo.ID, ObjectType.ClipInfo, true);
                if (result.Code != AuthAppResultCode.Success)
                {
                    // *** EXCEPTIONAL PROCESS
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Decrements the AngleID in clips' back-references for angles that follow the removed one.
        /// Clips whose reference changed are appended to updateClipInfoList, and the caller must
        /// persist them. An index equal to Number_of_angles needs no renumbering, and a larger
        /// index is an Error.
        /// </summary>
        private AuthAppResult RefreshRefPlayItemInfoForAngleRemoved(PlayItem playItem, int removedAngleIdx, ref ArrayList updateClipInfoList)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (removedAngleIdx == playItem.Number_of_angles)
            {
                // removed the angle is last angle. nothing to do.
                return result;
            }
            else if (removedAngleIdx > playItem.Number_of_angles)
            {
                // *** EXCEPTIONAL PROCESS
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // i runs from removedAngleIdx + 1 to Number_of_angles, and GetAngle(i - 1) is read for
            // each. For example, with removedAngleIdx 1 and Number_of_angles 3, angles 1 and 2 are
            // visited.
            for (int i = (removedAngleIdx + 1); i < (playItem.Number_of_angles + 1); i++)
            {
                PlayItem.Angle angle = playItem.GetAngle(i - 1);
                if (angle == null)
                {
                    // *** EXCEPTIONAL PROCESS
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                ClipInfo clipInfo = (ClipInfo)m_pmng.GetClipInfo(angle.ClipInfoID);
                if (clipInfo == null)
                {
                    // *** EXCEPTIONAL PROCESS
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                // Only the first reference per clip that matches this playlist, this play item and
                // an angle above the removed one is rewritten, because of the break.
                for (int j = 0; j < clipInfo.AllPlayItemRefs.Count; j++)
                {
                    ClipInfo.RefPlayItemInfo refPlayItem = (ClipInfo.RefPlayItemInfo)clipInfo.AllPlayItemRefs[j];
                    if ((refPlayItem.PlayListID == playItem.ParentObjectID) &&
                        (refPlayItem.PlayItemID == playItem.ID) &&
                        (refPlayItem.AngleID > removedAngleIdx))
                    {
                        // The matching reference is replaced in the same list slot by a new
                        // RefPlayItemInfo whose AngleID is one less. The existing object is not
                        // modified. With removedAngleIdx 1, a reference with AngleID 3 becomes 2.
                        ClipInfo.RefPlayItemInfo updateInfo= new ClipInfo.RefPlayItemInfo();
                        updateInfo.PlayListID = refPlayItem.PlayListID;
                        updateInfo.PlayItemID = refPlayItem.PlayItemID;
                        updateInfo.AngleID = refPlayItem.AngleID - 1;
                        clipInfo.AllPlayItemRefs.RemoveAt(j);
                        clipInfo.AllPlayItemRefs.Insert(j, updateInfo);

                        updateClipInfoList.Add(clipInfo);
                        break;
                    }
                }
            }
            return result;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Adds a new clip, in the play item's folder, as the play item's clip at angle idx (0: its
        /// main clip), records the clip's reference back to the play item and stores the item.
        /// </summary>
        public AuthAppResult AddClipInfoToPlayItem(PlayItem playItem, int idx)
        {
            long clipId = -1;
            // Each step runs only if the step before it succeeded, and no earlier step is undone
            // on failure. For example, if the reference cannot be recorded, the clip has still
            // been created and attached to the play item, but the item is not saved.
            AuthAppResult result = AddClip(playItem.ParentFolderID, ref clipId);
            if (result.IsResultSuccess)
            {
                // An idx of 0 makes the clip the item's main clip. Any other idx goes through
                // AddAngle with a first argument of 0, and the back-reference still records idx.
                result = (idx == 0) ? playItem.AddClip(clipId) : playItem.AddAngle(0, clipId);
            }
            if (result.IsResultSuccess)
            {
                result = m_pmng.AddPlayItemRefOfClipInfo(clipId, playItem.ParentObjectID, playItem.ID, idx);
            }
            if (result.IsResultSuccess)
            {
                result = DBUpdate_PlayItem(playItem);
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Index sets are kept per playlist. The lists hold boxed ints, except the sub play item list,
    /// which holds SpiIdxInfo pairs. Entries stay in insertion order, not sorted.
    /// </summary>
    class PlayListUpdateInfo
    {
        #region members
        internal long       m_playListID;
        internal ArrayList  m_upPiIdxList;
        internal ArrayList  m_upSpIdxList;
        internal ArrayList  m_upSpiIdxList;
        internal ArrayList  m_upPlmkIdxList;

        internal long PlayListID
        {
            get
            {
                return m_playListID;
            }
        }

        internal ArrayList PiIdxList
        {
            get
            {
                return m_upPiIdxList;
            }
        }

        internal ArrayList SpIdxList
        {
            get
            {
                return m_upSpIdxList;
            }
        }

        internal ArrayList SpiIdxList
        {
            get
            {
                return m_upSpiIdxList;
            }
        }

        internal ArrayList PlmkIdxList
        {
            get
            {
                return m_upPlmkIdxList;
            }
        }
        #endregion

        #region public methods
        internal PlayListUpdateInfo(long id)
        {
            m_playListID= id;
            m_upPiIdxList = new ArrayList();
            m_upSpIdxList = new ArrayList();
            m_upSpiIdxList = new ArrayList();
            m_upPlmkIdxList = new ArrayList();
        }

        /// <summary>
        /// ArrayList.Contains compares boxed ints by value, so adding the same index twice keeps
        /// one copy. The same holds for sub paths and marks.
        /// </summary>
        internal void AddPlayItemIdx(int playItemIdx)
        {
            if (!m_upPiIdxList.Contains(playItemIdx))
            {
                m_upPiIdxList.Add(playItemIdx);
            }
        }

        internal void AddSubPathIdx(int subPathIdx)
        {
            if (!m_upSpIdxList.Contains(subPathIdx))
            {
                m_upSpIdxList.Add(subPathIdx);
            }
        }

        /// <summary>
        /// SpiIdxInfo is a struct, so Contains uses field-by-field value equality. A repeated (sub
        /// path, sub play item) pair is therefore skipped.
        /// </summary>
        internal void AddSubPlayItemIdx(int subPathIdx, int subPlayItemIdx)
        {
            SpiIdxInfo updateInfo = new SpiIdxInfo();
            updateInfo.parentSpIdx = subPathIdx;
            updateInfo.spiIdx = subPlayItemIdx;
            if (!m_upSpiIdxList.Contains(updateInfo))
            {
                m_upSpiIdxList.Add(updateInfo);
            }
        }

        internal void AddPlayListMarkIdx(int playListMarkIdx)
        {
            if (!m_upPlmkIdxList.Contains(playListMarkIdx))
            {
                m_upPlmkIdxList.Add(playListMarkIdx);
            }
        }

        /// <summary>
        /// Opens a slot at playListMarkIdx by raising every recorded index at or above it by one,
        /// then records the new index. For example, {1, 3} with an insertion at 2 becomes {1, 4,
        /// 2}. After the shift nothing equals the new value, so no duplicate can arise.
        /// </summary>
        internal void InsertPlayListMarkIdxWithValueCorrection(int playListMarkIdx)
        {
            for (int i = 0; i < m_upPlmkIdxList.Count; i++)
            {
                int value = (int)m_upPlmkIdxList[i];
                if (value >= playListMarkIdx)
                {
                    m_upPlmkIdxList[i] = (value + 1);
                }
            }

            m_upPlmkIdxList.Add(playListMarkIdx);
        }

        /// <summary>
        /// Does nothing unless the index is recorded. Otherwise it drops the index and lowers every
        /// larger recorded index by one, mirroring insertion. For example, {1, 4, 2} with 2 removed
        /// becomes {1, 3}.
        /// </summary>
        internal void RemovePlayListMarkIdxWithValueCorrection(int playListMarkIdx)
        {
            if (m_upPlmkIdxList.Contains(playListMarkIdx))
            {
                m_upPlmkIdxList.Remove(playListMarkIdx);
                for (int i = 0; i < m_upPlmkIdxList.Count; i++)
                {
                    int value = (int)m_upPlmkIdxList[i];
                    if (value >= playListMarkIdx)
                    {
                        m_upPlmkIdxList[i] = (value - 1);
                    }
                }
            }
        }
        #endregion

        #region Sub-Structure
        /// <summary>
        /// Must stay a value type, because the duplicate check in AddSubPlayItemIdx relies on
        /// struct value equality.
        /// </summary>
        internal struct SpiIdxInfo
        {
            internal int    parentSpIdx;
            internal int    spiIdx;
        }
        #endregion
    }

    /// <summary>
    /// Holds select data for object removing
    /// </summary>
    public class RemoveObjectMng
    {
        #region members
        /// <summary>
        /// Holds at most one RemoveObjectData per EditType, because AddObjectData reuses an
        /// existing entry before creating one. Lookup is a linear scan in ContainsData.
        /// </summary>
        public ArrayList        m_removeObjDataList;
        public Hashtable        m_unremovableObjTbl;

        public ArrayList RemoveObjDataList
        {
            get
            {
                return m_removeObjDataList;
            }
        }
        public Hashtable UnremovableObjTbl
        {
            get
            {
                return m_unremovableObjTbl;
            }
        }
        #endregion

        #region public methods
        public RemoveObjectMng()
        {
            m_removeObjDataList = new ArrayList();
            m_unremovableObjTbl = new Hashtable();
        }

        /// <summary>
        /// Finds or creates the group for editType and adds the object to it. An object whose
        /// ObjectID is already in the group is ignored. Always returns Success.
        /// </summary>
        public AuthAppResult AddObjectData(EditType editType, ObjectInfo removeObject)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            RemoveObjectData removeObjectData;
            int dataIdx = -1;
            if (this.ContainsData(editType, ref dataIdx))
            {
                removeObjectData = (RemoveObjectData)m_removeObjDataList[dataIdx];
            }
            else
            {
                removeObjectData = new RemoveObjectData(editType);
                m_removeObjDataList.Add(removeObjectData);
            }
            removeObjectData.AddRemoveObjectToList(removeObject);

            return result;
        }

        /// <summary>
        /// The object is recorded before the parameter is checked, so an Error returned below still
        /// leaves removeObject in the group. A null parameter is ignored. The removal edit types
        /// and unlisted types also ignore the parameter. Only UpdateObjTimeWithUpdatingAsset uses
        /// it, and there it must be an ObjectInfo or the result is Error.
        /// </summary>
        public AuthAppResult AddObjectData(EditType editType, ObjectInfo removeObject, object removeObjectParam)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            result = this.AddObjectData(editType, removeObject);
            if (result.Code != AuthAppResultCode.Success)
            {
                return result;
            }

            if (removeObjectParam != null)
            {
                switch (editType)
                {
                    case EditType.RemovePlayList:
                    case EditType.RemoveClip:
                    case EditType.RemoveClipFromItem:
                    case EditType.RemoveClipFromPlayItem:
                    case EditType.RemoveClipFromSubPlayItem:
                    case EditType.RemovePlayItemFromPlayList:
                    case EditType.RemovePlayListMarkFromPlayList:
                    case EditType.RemoveSubPathFromPlayList:
                    case EditType.RemoveSubPlayItemFromSubPath:
                    case EditType.RemoveSelectionFromPlayItem:
                    case EditType.RemoveSelectionFromSubPlayItem:
                    case EditType.RemoveESFromClip:
                        break;
                    case EditType.UpdateObjTimeWithUpdatingAsset:
                        if (removeObjectParam is ObjectInfo)
                        {
                            RemoveObjectData removeObjectData = this.GetObjectData(editType);
                            if (removeObjectData != null)
                            {
                                result = this.AddParamForUpdateObjTimeWithUpdatingAsset(removeObjectData, removeObject, (ObjectInfo)removeObjectParam);
                            }
                            else
                            {
                                result.Code = AuthAppResultCode.Error;
                            }
                        }
                        else
                        {
                            result.Code = AuthAppResultCode.Error;
                        }
                        break;
                    default:
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the group for editType, or null if none has been added.
        /// </summary>
        public RemoveObjectData GetObjectData(EditType editType)
        {
            int dataIdx = -1;
            if (this.ContainsData(editType, ref dataIdx))
            {
                return (RemoveObjectData)m_removeObjDataList[dataIdx];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Builds the group's Param as a Hashtable from removeObject.ObjectID to an ArrayList of
        /// parameter objects. For example, object 5 with parameter 7 gives {5: [7]}. Then 5 with 8
        /// gives {5: [7, 8]}. A repeat of 5 with 7 returns Error and changes nothing.
        /// </summary>
        private AuthAppResult AddParamForUpdateObjTimeWithUpdatingAsset(RemoveObjectData removeObjectData, ObjectInfo removeObject, ObjectInfo removeObjectParam)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            Hashtable objTbl;
            ArrayList objList;

            // A Param set earlier by a constructor must already be a Hashtable of ArrayLists, or
            // the cast fails. A key present with a null list is reported as Error.
            if (removeObjectData.Param != null)
            {
                objTbl = (Hashtable)removeObjectData.Param;
                if (objTbl.ContainsKey(removeObject.ObjectID))
                {
                    objList = (ArrayList)objTbl[removeObject.ObjectID];
                    if (objList == null)
                    {
                        result.Code = AuthAppResultCode.Error;
                        return result;
                    }
                    for (int i = 0; i < objList.Count; i++)
                    {
                        ObjectInfo objInfo = (ObjectInfo)objList[i];
                        if (objInfo.ObjectID == removeObjectParam.ObjectID)
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                    }
                    objList.Add(removeObjectParam);
                }
                else
                {
                    objList = new ArrayList();
                    objList.Add(removeObjectParam);
                    objTbl.Add(removeObject.ObjectID, objList);
                }
            }
            else
            {
                objList = new ArrayList();
                objList.Add(removeObjectParam);
                objTbl = new Hashtable();
                objTbl.Add(removeObject.ObjectID, objList);
                removeObjectData.Param = objTbl;
            }

            return result;
        }

        /// <summary>
        /// dataIdx is reset to -1 first, so a miss reports -1 and false. A hit gives the position
        /// of the first group with that EditType.
        /// </summary>
        private bool ContainsData(EditType editType, ref int dataIdx)
        {
            bool result = false;

            dataIdx = -1;
            for (int i = 0; i < m_removeObjDataList.Count; i++)
            {
                RemoveObjectData removeObjectData = (RemoveObjectData)this.RemoveObjDataList[i];
                if (editType == removeObjectData.EditType)
                {
                    result = true;
                    dataIdx = i;
                    break;
                }
            }

            return result;
        }
        #endregion
    }

    /// <summary>
    /// Holds edit info & target info
    /// </summary>
    public class RemoveObjectData
    {
        #region members
        /// <summary>
        /// One edit kind with its distinct target objects and an optional parameter whose shape
        /// depends on the edit kind.
        /// </summary>
        public EditType m_editType;
        public ArrayList m_removeObjectList;
        public object m_param;

        public EditType EditType
        {
            get
            {
                return m_editType;
            }
        }

        public ArrayList RemoveObjList
        {
            get
            {
                return m_removeObjectList;
            }
        }

        public object Param
        {
            get
            {
                return m_param;
            }
            set
            {
                m_param = value;
            }
        }
        #endregion

        #region public methods
        public RemoveObjectData(EditType editType)
        {
            m_editType = editType;
            m_removeObjectList = new ArrayList();
            m_param = null;
        }

        /// <summary>
        /// The passed list is stored by reference, so later AddRemoveObjectToList calls also change
        /// the caller's list. Duplicates already in it are not removed.
        /// </summary>
        public RemoveObjectData(EditType editType, ArrayList removeObjectList)
        {
            m_editType = editType;
            m_removeObjectList = removeObjectList;
            m_param = null;
        }

        public RemoveObjectData(EditType editType, ArrayList removeObjectList, object param)
        {
            m_editType = editType;
            m_removeObjectList = removeObjectList;
            m_param = param;
        }

        /// <summary>
        /// Keeps the list free of repeated ObjectIDs by a linear scan, so the first object stored
        /// for an ID wins.
        /// </summary>
        public void AddRemoveObjectToList(ObjectInfo removeObject)
        {
            if (!this.ContainsData(removeObject.ObjectID))
            {
                this.RemoveObjList.Add(removeObject);
            }
        }
        #endregion

        #region private methods
        private bool ContainsData(long id)
        {
            bool result = false;

            for (int i = 0; i < this.RemoveObjList.Count; i++)
            {
                ObjectInfo storedObjInfo = (ObjectInfo)this.RemoveObjList[i];
                if (id == storedObjInfo.ObjectID)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
        #endregion
    }

    public enum PlayListType
    {
        Unknown = 0,
        BrowsableSlidshow,
        NotBrowsableSlidshow
    }

    /// <summary>
    /// Unknown is -1 and the other members number upward from 0 in declaration order. Inserting a
    /// member in the middle renumbers every member after it.
    /// </summary>
    public enum EditType
    {
        Unknown = -1,
        AddPlayList,
        AddClip,
        AddPlayItemToPlayList,
        AddSubPathToPlayList,
        AddSubPlayItemToSubPath,
        AddClipToPlayItem,
        AddClipToSubPlayItem,
        AddESToClip,
        AddPLMark,
        RemovePlayList,
        RemoveClip,
        RemoveClipFromItem,
        RemoveClipFromPlayItem,
        RemoveClipFromSubPlayItem,
        RemovePlayItemFromPlayList,
        RemovePlayListMarkFromPlayList,
        RemoveSubPathFromPlayList,
        RemoveSubPlayItemFromSubPath,
        RemoveSelectionFromPlayItem,
        RemoveSelectionFromSubPlayItem,
        RemoveESFromClip,
        RenamePlayList,
        RenameClip,
        RenamePlayItem,
        RenameSubPath,
        RenameSubPlayItem,
        MovePlayList,
        MovePlayItem,
        MovePLMark,
        SetESTime,
        SetOffsetFromVideo,
        UpdateObjTimeWithUpdatingAsset,
        ChangePLMarkDuration
    };

    /// <summary>
    /// MainAngle matches the idx of 0 that AddClipInfoToPlayItem treats as the play item's main
    /// clip.
    /// </summary>
    public enum AngleIdx
    {
        MainAngle = 0,
        Angle1 = 1,
        Angle8 = 8
    }
}
