/*
 * Converts project database records for PlayList parts (PlayList marks, SubPlayItems, SubPaths,
 * ClipInfos) into in-memory asset objects and writes edited objects back through the shared access
 * layer. Every write or remove entry point first checks EnableUpdateDB and reports failure as an
 * AuthAppResult code, never as a thrown exception. Saves run name validation before any database
 * write, then copy fields into a Db* record; a SubPath save also saves each of its SubPlayItems
 * before the SubPath record itself. Readers copy only the fields whose presence flag is set and
 * return null on any exception. Successful writes or removes set the project state to Updated, and
 * removes also hand the object's ID back to the numbering pool.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Objects.BD;
using static QuareTor.Objects.BD.PlayList;

namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// プロジェクトマネージャdbアクセスコアクラスPlayListのPartClass
    /// </summary>
    public partial class ProjectMngCore
    {
        #region - RemovePLMark() -

        /// <summary>
        /// プレイリストマークを削除する
        /// </summary>
        /// <param name="plmarkClass">削除するプレイリストマーク情報</param>
        /// <returns>結果コード リザルト</returns>
        public AuthAppResult RemovePLMark(object plmarkClass)
        {
            // The result starts as Error, so any path that leaves before a real outcome is
            // assigned still reports failure.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                // When the project database cannot be updated, the state-specific error code is
                // returned and nothing is touched.
                if (!this.EnableUpdateDB)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                // The argument is typed object; anything other than a PlayListMarkData throws
                // InvalidCastException, which the catch turns into a project-manager result code.
                PlayListMarkData plmark = (PlayListMarkData)plmarkClass;
                result = access.RemovePLMark(plmark.ID);

                // The ID is returned for reuse and the project marked Updated only after the
                // database removal succeeds, so a failed removal keeps the ID reserved and the
                // state unchanged.
                if (result.IsResultSuccess)
                {
                    this.ReturnUsedId(plmark.ID);
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        #endregion

        #region - SubPlayItem -

        #region - GetSubPlayItem() -

        /// <summary>
        /// SubPlayItem情報を取得する
        /// </summary>
        /// <param name="subPlayItemId">参照するSubPlayItemID</param>
        /// <returns>subPlayItemClass
        ///                 無いときはnull</returns>
        public object GetSubPlayItem(long subPlayItemId)
        {
            // No exception handling here: the lookup runs outside any try block, and only the
            // conversion in the overload below is guarded. A missing record passed on as null
            // yields null.
            DbSubPlayItem dbSubPlayItem = access.GetSubPlayItem(subPlayItemId);
            return this.GetSubPlayItem(dbSubPlayItem);
        }

        /// <summary>
        /// DbSubPlayItem情報をSubPlayItemに変換する
        /// </summary>
        /// <param name="dbSubPlayItem">参照するDbSubPlayItem</param>
        /// <returns>SubPlayItem
        ///                 無いときはnull</returns>
        public object GetSubPlayItem(DbSubPlayItem dbSubPlayItem)
        {
            // Stays null when the record is null, so a missing record becomes a null result with
            // no error code.
            SubPlayItem subPlayItem = null;

            try
            {
                if (dbSubPlayItem != null)
                {
                    subPlayItem = new SubPlayItem(dbSubPlayItem.GetId(), dbSubPlayItem.GetName());
                    // Each optional field is copied only when the record's matching flag says it
                    // is present; unflagged fields keep whatever the SubPlayItem constructor set.
                    if (dbSubPlayItem.IsParentObjectIdFlg()) subPlayItem.ParentObjectID = dbSubPlayItem.GetParentObjectId();

                    if (dbSubPlayItem.IsIsMultiClipEntriesFlg()) subPlayItem.IsMultiClipEntries = dbSubPlayItem.GetIsMultiClipEntries();
                    if (dbSubPlayItem.IsRefToStcIdFlg()) subPlayItem.Ref_to_STC_id = dbSubPlayItem.GetRefToStcId();
                    // The stored times, sync PlayItem id and sync PTS are narrowed with unchecked
                    // casts to uint and ushort, the widths the SubPlayItem properties use.
                    if (dbSubPlayItem.IsSubPlayItemInTimeFlg()) subPlayItem.SubPlayItem_IN_time = (uint)dbSubPlayItem.GetSubPlayItemInTime();
                    if (dbSubPlayItem.IsSubPlayItemOutTimeFlg()) subPlayItem.SubPlayItem_OUT_time = (uint)dbSubPlayItem.GetSubPlayItemOutTime();
                    if (dbSubPlayItem.IsSyncPlayItemIdFlg()) subPlayItem.Sync_PlayItem_id = (ushort)dbSubPlayItem.GetSyncPlayItemId();
                    if (dbSubPlayItem.IsSyncStartPtsOfPlayItemFlg()) subPlayItem.Sync_start_PTS_of_PlayItem = (uint)dbSubPlayItem.GetSyncStartPtsOfPlayItem();
                    if (dbSubPlayItem.IsClipInfoIdRefFlg()) subPlayItem.ClipInfoID = dbSubPlayItem.GetClipInfoIdRef();
                    if (dbSubPlayItem.IsSpConnectionCondtionFlg()) subPlayItem.Sp_Connection_Condition = (SpConnectionCondition)dbSubPlayItem.GetSpConnectionCondtion();
                    if (dbSubPlayItem.IsIsUpdateFlg()) subPlayItem.UpdateFlag = dbSubPlayItem.GetIsUpdate();

                    // SubClipEntry情報をアタッチ
                    ArrayList subClipEntryIdList = dbSubPlayItem.GetSubClipEntryIdList();
                    // Entry IDs are positions under this SubPlayItem; SetSubPlayItemProc writes
                    // them as 0, 1, 2 and so on, so each entry is fetched by the pair of parent ID
                    // and position.
                    for (int i = 0; i < subClipEntryIdList.Count; i++)
                    {
                        ushort subClipEntryId = (ushort)subClipEntryIdList[i];
                        SubClipEntry dbSubClipEntry = access.GetSubClipEntry(dbSubPlayItem.GetId(), subClipEntryId);
                        SubPlayItem.MultiClipEntries multiClipEntries = new SubPlayItem.MultiClipEntries();

                        // An entry is attached only when both its ClipInfo reference and its STC
                        // id are flagged present; an entry missing either one is skipped silently.
                        if (dbSubClipEntry.IsClipInfoIdRefFlg() && dbSubClipEntry.IsRefToStcIdFlg())
                        {
                            AuthAppResult result = subPlayItem.AddMultiClipEntry(dbSubClipEntry.GetRefToStcId(), dbSubClipEntry.GetClipInfoIdRef());
                            if (!result.IsResultSuccess)
                            {
                                // If attaching any entry fails, the whole SubPlayItem is discarded
                                // and null is returned rather than a partly filled object.
                                subPlayItem = null;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // Any exception while reading or converting, for example a missing sub clip entry,
                // also turns into a null result, so callers cannot tell "not found" from "failed".
                return null;
            }

            return subPlayItem;
        }

        #endregion

        #region - SetSubPlayItem() -

        // SubPlayItem情報をDBに追加する
        /// <summary>
        ///  SubPlayItem情報をDBに追加する
        /// </summary>
        /// <param name="subPlayItemClass">追加する情報</param>
        /// <returns>結果コード リザルト</returns>
        public AuthAppResult SetSubPlayItem(object subPlayItemClass)
        {
            // Public save entry point: it checks update permission and name length, marks the
            // object updated, delegates the actual write to SetSubPlayItemProc, and maintains the
            // update flags of related objects.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                // The length check runs on the name as given; SetSubPlayItemProc checks again
                // after a unique name has been generated, because that name can be longer.
                if (this.IsNameTooLong(((IAssetObject)subPlayItemClass).Name))
                {
                    result.Code = (AuthAppResultCode)AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                // 更新対象だったものをアップデートリストへ入れる
                ArrayList updateList = GetUpdateList(subPlayItemClass, ObjectType.SubPlayItem);

                // プラグインからコールされたとき、SubPlayItemまで変更されたのをここで初めて知るため
                ((SubPlayItem)subPlayItemClass).UpdateFlag = true;

                // The update list was captured above, before UpdateFlag is forced to true, so it
                // reflects the objects that were marked for update before this call.
                result = this.SetSubPlayItemProc(subPlayItemClass);
                if (result.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }

                // Runs whether the save succeeded or not, using the list gathered before the
                // write.
                SetUpdateFlagSequence(updateList);
            }
            catch (Exception e)
            {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        ///  SubPlayItem情報をDBに追加する
        /// </summary>
        /// <param name="subPlayItemClass">追加する情報</param>
        /// <returns>結果コード リザルト</returns>
        protected AuthAppResult SetSubPlayItemProc(object subPlayItemClass)
        {
            // Convenience overload that always performs the same-name checks; SetSubPathProc calls
            // the two-argument form directly so it can pass its own choice on to each child.
            return this.SetSubPlayItemProc(subPlayItemClass, true);
        }

        /// <summary>
        ///  SubPlayItem情報をDBに追加する
        /// </summary>
        /// <param name="subPlayItemClass">追加する情報</param>
        /// <param name="isNecessaryNameCheck">名前チェックを行うか判断するフラグ</param>
        /// <returns>結果コード リザルト</returns>
        protected AuthAppResult SetSubPlayItemProc(object subPlayItemClass, bool isNecessaryNameCheck)
        {
            // All validation that can reject the object happens before any database call, so a
            // name error leaves the database unchanged.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                SubPlayItem subPlayItem = (SubPlayItem)subPlayItemClass;

                // 各ノードで 同名アセットが 無いか 調べる
                if (isNecessaryNameCheck)
                {
                    // Two naming rules: an object the access layer reports as new gets a name made
                    // unique among its siblings, while an existing object must not be renamed to a
                    // name a sibling already uses.
                    if (access.IsNewAsset(subPlayItem.ID, subPlayItem.ObjectType) == true)
                    {
                        // Passed by ref, so SetUniqueAssetName can replace it; the object's name
                        // is updated only when that call returns true.
                        string uniqueName = subPlayItem.Name;

                        // ReturnUniqueName内でエラーが発生したら、
                        // SetUniqueAssetName()でexceptionが発生するため、
                        // エラーの原因を満たすことはない。
                        if(this.SetUniqueAssetName(subPlayItem.ID, subPlayItem.ParentObjectID, false, ref uniqueName))
                        {
                            subPlayItem.Name = uniqueName;
                            // A generated unique name can exceed the length limit even if the
                            // original passed the check in SetSubPlayItem, so the length is
                            // checked again here.
                            if (this.IsNameTooLong(subPlayItem.Name))
                            {
                                result.Code = (AuthAppResultCode)AuthAppResultCode.NameErrorTooLong;
                                return result;
                            }
                        }
                    }
                    else
                    {
                        // Spaces are removed from the name before it is compared with the stored
                        // one, so the duplicate test below sees the name that will actually be
                        // saved.
                        this.DeleteSpaceFromName(subPlayItem);

                        // The sibling check runs only if the name differs from the one already
                        // stored for this ID; keeping an unchanged name never triggers a same-name
                        // error.
                        if(!(subPlayItem.Name.Equals(access.GetObjectName(subPlayItem.ID))))
                        {
                            // Looks for another asset with this name under the same
                            // ParentObjectID; this object's own ID is passed so it does not count
                            // as its own duplicate.
                            if (access.ContainsSameNameAssetInObject(subPlayItem.ParentObjectID, subPlayItem.Name, subPlayItem.ID))
                            {
                                result.Code = (AuthAppResultCode)AuthAppResultCode.NameErrorSameName;
                                return result;
                            }
                        }
                    }
                }

                //
                // この下から、DBへの書き込みを行うため、
                // エラーチェックはすべてここより上で行う。
                //

                DbSubPlayItem dbSubPlayItem = new DbSubPlayItem();
                // SetPLSubordinate fills the common part of the record from the asset; if it
                // fails, its result is returned and nothing is written.
                result = this.SetPLSubordinate(subPlayItem, dbSubPlayItem);
                if (!result.IsResultSuccess) return result;

                // The scalar fields are copied unconditionally, so the written record holds the
                // object's current values even where they are still constructor defaults.
                dbSubPlayItem.SetIsMultiClipEntries(subPlayItem.IsMultiClipEntries);
                dbSubPlayItem.SetRefToStcId(subPlayItem.Ref_to_STC_id);
                dbSubPlayItem.SetSubPlayItemInTime(subPlayItem.SubPlayItem_IN_time);
                dbSubPlayItem.SetSubPlayItemOutTime(subPlayItem.SubPlayItem_OUT_time);
                dbSubPlayItem.SetSyncPlayItemId(subPlayItem.Sync_PlayItem_id);
                dbSubPlayItem.SetSyncStartPtsOfPlayItem(subPlayItem.Sync_start_PTS_of_PlayItem);
                dbSubPlayItem.SetClipInfoIdRef(subPlayItem.ClipInfoID);
                dbSubPlayItem.SetSpConnectionCondtion((byte)subPlayItem.Sp_Connection_Condition);

                //
                // SubClipEntryListの作成と更新
                //

                ArrayList SubClipEntryList = new ArrayList();

                // At this point result holds the success returned by SetPLSubordinate, so the
                // entry list is always built.
                if (result.IsResultSuccess)
                {
                    while (true)
                    {
                        // Entries are read by position until GetMultiClipEntriesByIdx returns
                        // null; the list's current count is the next position, so three entries
                        // read positions 0, 1, 2 and stop at 3.
                        SubPlayItem.MultiClipEntries multiClipEntries = subPlayItem.GetMultiClipEntriesByIdx(SubClipEntryList.Count);
                        if (multiClipEntries == null)
                        {
                            break;
                        }

                        SubClipEntry dbSubClipEntry = new SubClipEntry();

                        dbSubClipEntry.SetRefToStcId(multiClipEntries.Ref_to_STC_id);
                        dbSubClipEntry.SetClipInfoIdRef(multiClipEntries.ClipInfoID);

                        SubClipEntryList.Add(dbSubClipEntry);
                    }
                }

                ArrayList IdList = new ArrayList();
                int index;

                // The entry ID list is just the positions: three entries give IDs 0, 1, 2,
                // matching the ushort index each entry is written with below.
                for (index = 0; index < SubClipEntryList.Count; index++)
                {
                    IdList.Add(index);
                }
                dbSubPlayItem.SetSubClipEntryIdList(IdList);

                //update flag設定
                dbSubPlayItem.SetIsUpdate(subPlayItem.UpdateFlag);

                // The SubPlayItem record is written first; its entries are written only if that
                // write succeeds.
                result = access.SetSubPlayItem(dbSubPlayItem);

                if (result.IsResultSuccess)
                {
                    for (index = 0; index < SubClipEntryList.Count; index++)
                    {
                        SubClipEntry subClipEntry = (SubClipEntry)SubClipEntryList[index];
                        // Each entry is keyed by the SubPlayItem's ID and its position; the loop
                        // stops at the first failed write and that failure becomes the method's
                        // result.
                        result = access.SetSubClipEntry(subClipEntry, subPlayItem.ID, (ushort)index);
                        if (!result.IsResultSuccess) break;
                    }
                }
            }
            catch (Exception e)
            {
                // Casting failures and access-layer exceptions end up here and are turned into a
                // result code on whatever result is current.
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        #endregion

        #region - NewSubPlayItem() -

        //  新規SubPlayItem獲得
        /// <summary>
        ///  新規SubPlayItem獲得
        /// </summary>
        /// <returns>生成したSubPlayItem
        ///                 失敗時 null</returns>
        public object NewSubPlayItem()
        {
            // Returns null both when the database cannot be updated and when creation fails, so
            // callers must test for null.
            object newSubPlayItem = null;
            long newId = -1;
            try
            {
                if (!this.EnableUpdateDB)
                {
                    return null;
                }
                // The new object takes a fresh application ID and a fixed placeholder name; no
                // record is created until the object is saved with SetSubPlayItem.
                newId = this.GetNewId(NumberingType.ApplicationId);
                newSubPlayItem = new SubPlayItem(newId, "SubPlayItem#?");
            }
            catch (Exception)
            {
                // If the SubPlayItem construction throws after an ID was drawn, the ID goes back
                // to the pool and null is returned.
                this.ReturnUsedId(newId);
            }

            return newSubPlayItem;
        }

        #endregion

        #region - RemoveSubPlayItem() -

        //  SubPlayItem情報をDBから削除する
        /// <summary>
        ///  SubPlayItem情報をDBから削除する
        /// </summary>
        /// <param name="subPlayItemClass">削除する情報</param>
        /// <returns>結果コード リザルト</returns>
        public AuthAppResult RemoveSubPlayItem(object subPlayItemClass)
        {
            // Removes a single SubPlayItem record by ID; RemoveSubPath also calls this for each
            // child, so each child passes the EnableUpdateDB check and sets the project state
            // separately.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                SubPlayItem subPlayItem = (SubPlayItem)subPlayItemClass;
                // The access layer removes by ID only, so the object's other fields do not matter
                // here.
                result = access.RemoveSubPlayItem(subPlayItem.ID);

                if (result.IsResultSuccess)
                {
                    this.ReturnUsedId(subPlayItem.ID);
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        #endregion

        #endregion

        #region - SubPath -

        #region - GetSubPath() -
        /// <summary>
        /// SubPath情報を取得する
        /// </summary>
        /// <param name="subPathId">対象となるsubPathId</param>
        /// <returns>SubPath情報
        ///                 無ければnull</returns>
        public object GetSubPath(long subPathId)
        {
            // Stays null unless a record exists and has its ID flag set.
            SubPath subPathClass = null;

            try
            {
                DbSubPath dbSubPath = access.GetSubPath(subPathId);
                // A record without an ID flag is treated as not found.
                if (dbSubPath != null && dbSubPath.IsIdFlg())
                {
                    subPathClass = new SubPath(dbSubPath.GetId(), dbSubPath.GetName());

                    if (dbSubPath.IsIsRepeatSubPathFlg()) subPathClass.IsRepeatSubPath = dbSubPath.GetIsRepeatSubPath();
                    if (dbSubPath.IsParentObjectIdFlg()) subPathClass.ParentObjectID = dbSubPath.GetParentObjectId();
                    if (dbSubPath.IsSubPathTypeFlg()) subPathClass.SubPathType = (SubPathType)dbSubPath.GetSubPathType();
                    if (dbSubPath.IsIsUpdateFlg()) subPathClass.UpdateFlag = dbSubPath.GetIsUpdate();

                    // index counts only children that were added, so positions stay contiguous:
                    // for stored IDs a, b, c where b fails to load, a goes to position 0 and c to
                    // position 1.
                    int index = 0;
                    ArrayList subPlayItemIdList = dbSubPath.GetSubPlayItemIdList();
                    for (int i = 0; i < subPlayItemIdList.Count; i++)
                    {
                        SubPlayItem subPlayItem = (SubPlayItem)GetSubPlayItem((long)subPlayItemIdList[i]);
                        if (subPlayItem != null)
                        {
                            // A child that converts to null, through a missing record or a failed
                            // entry attach, is left out without failing the SubPath.
                            subPathClass.AddSubPlayItem(index, subPlayItem);
                            index++;
                        }
                    }
                }
            }
            catch
            {
                // An exception anywhere, including an ID that does not unbox to long, discards the
                // whole SubPath and returns null.
                return null;
            }

            return subPathClass;
        }
        #endregion

        #region - SetSubPath() -

        // SubPath情報をDBに追加する
        /// <summary>
        ///  SubPath情報をDBに追加する
        /// </summary>
        /// <param name="subPathClass">追加する情報</param>
        /// <returns>結果コード リザルト</returns>
        public AuthAppResult SetSubPath(object subPathClass)
        {
            // Same structure as SetSubPlayItem but without an update list: checks permission and
            // name length, forces UpdateFlag, then delegates to SetSubPathProc.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                if (this.IsNameTooLong(((IAssetObject)subPathClass).Name))
                {
                    result.Code = (AuthAppResultCode)AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                // プラグインからコールされたとき、SubPathまで変更されたのをここで初めて知るため
                ((SubPath)subPathClass).UpdateFlag = true;
                
                // A successful result covers the SubPath and every SubPlayItem it contains, since
                // SetSubPathProc saves the children too.
                result = this.SetSubPathProc(subPathClass);
                if (result.IsResultSuccess)
                {
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        ///  SubPath情報をDBに追加する
        /// </summary>
        /// <param name="subPathClass">追加する情報</param>
        /// <returns>結果コード リザルト</returns>
        protected AuthAppResult SetSubPathProc(object subPathClass)
        {
            return this.SetSubPathProc(subPathClass, true);
        }


        /// <summary>
        ///  SubPath情報をDBに追加する
        /// </summary>
        /// <param name="subPathClass">追加する情報</param>
        /// <param name="isNecessaryNameCheck">名前チェックを行うか判断するフラグ</param>
        /// <returns>結果コード リザルト</returns>
        protected AuthAppResult SetSubPathProc(object subPathClass, bool isNecessaryNameCheck)
        {
            // Name rules match SetSubPlayItemProc, applied here to the SubPath among its siblings
            // under ParentObjectID.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                SubPath subPath = (SubPath)subPathClass;

                // 各ノードで 同名アセットが 無いか 調べる
                if (isNecessaryNameCheck)
                {
                    // New SubPaths get a unique name; existing ones are rejected with
                    // NameErrorSameName only when a changed name collides with a sibling.
                    if (access.IsNewAsset(subPath.ID, subPath.ObjectType) == true)
                    {
                        string uniqueName = subPath.Name;

                        // ReturnUniqueName内でエラーが発生したら、
                        // SetUniqueAssetName()でexceptionが発生するため、
                        // エラーの原因を満たすことはない。
                        if (this.SetUniqueAssetName(subPath.ID, subPath.ParentObjectID, false, ref uniqueName))
                        {
                            subPath.Name = uniqueName;
                            if (this.IsNameTooLong(subPath.Name))
                            {
                                result.Code = (AuthAppResultCode)AuthAppResultCode.NameErrorTooLong;
                                return result;
                            }
                        }
                    }
                    else
                    {
                        this.DeleteSpaceFromName(subPath);

                        if (!(subPath.Name.Equals(access.GetObjectName(subPath.ID))))
                        {
                            if (access.ContainsSameNameAssetInObject(subPath.ParentObjectID, subPath.Name, subPath.ID))
                            {
                                result.Code = (AuthAppResultCode)AuthAppResultCode.NameErrorSameName;
                                return result;
                            }
                        }
                    }
                }

                //
                // この下から、DBへの書き込みを行うため、
                // エラーチェックはすべてここより上で行う。
                //

                DbSubPath dbSubPath = new DbSubPath();
                // The common record part is filled first; on failure nothing, including the
                // children, is written.
                result = this.SetPLSubordinate(subPath, dbSubPath);
                if (!result.IsResultSuccess) return result;

                dbSubPath.SetIsRepeatSubPath(subPath.IsRepeatSubPath);
                dbSubPath.SetSubPathType((byte)subPath.SubPathType);
                int index = 0;
                SubPlayItem subPlayItem;
                // Children are walked by position until GetSubPlayItemByIdx returns null, because
                // the end of the list is found that way rather than through a count.
                while (true)
                {
                    subPlayItem = subPath.GetSubPlayItemByIdx(index);
                    if (subPlayItem == null)
                    {
                        // Return code of SetSubPath is always zero.
                        // So it decided using the end of GetSubPlayItemByIdx.
                        break;
                    }

                    // Each child's ID is passed to the record in position order before that child
                    // is saved, so the stored order matches the in-memory order.
                    dbSubPath.SetSubPlayItemIdList(subPlayItem.ID);
                    // Each child is saved with the same isNecessaryNameCheck choice as its
                    // SubPath; the first failing child ends the method with its result, before the
                    // SubPath record is written.
                    result = this.SetSubPlayItemProc((object)subPlayItem, isNecessaryNameCheck);
                    if (!result.IsResultSuccess) return result;
                    index++;
                }

                //update flag settings
                dbSubPath.SetIsUpdate(subPath.UpdateFlag);

                // The SubPath record is written last, after all of its SubPlayItems were saved
                // successfully.
                result = access.SetSubPath(dbSubPath);
            }
            catch (Exception e)
            {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        #endregion

        #region - NewSubPath() -

        // 新規SubPath獲得
        /// <summary>
        ///  新規SubPath獲得
        /// </summary>
        /// <returns>生成したSubPath
        ///                 失敗時 null</returns>
        public object NewSubPath()
        {
            SubPath newSubPath = null;
            long newId = -1;
            try
            {
                // Like NewSubPlayItem: null when the database cannot be updated, otherwise an
                // unsaved SubPath with a fresh ID and a placeholder name.
                if (!this.EnableUpdateDB)
                {
                    return null;
                }
                newId = this.GetNewId(NumberingType.ApplicationId);
                newSubPath = new SubPath(newId, "SubPath#?");
            }
            catch (Exception)
            {
                this.ReturnUsedId(newId);
            }

            return newSubPath;
        }

        #endregion

        #region - RemoveSubPath() -

        // SubPath情報をDBから削除する
        /// <summary>
        ///  SubPath情報をDBから削除する
        /// </summary>
        /// <param name="subPathClass">削除する情報</param>
        /// <returns>結果コード リザルト</returns>
        public AuthAppResult RemoveSubPath(object subPathClass)
        {
            // Children are removed first and the SubPath only after all of them succeeded; if any
            // child fails, its result is returned and the SubPath record stays.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)AuthAppResultCode.Error);

            try
            {
                if (!this.EnableUpdateDB)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                SubPath subPath = (SubPath)subPathClass;

                // 含まれるSubPlayItemをすべて削除し、
                // 問題なければSubPathを削除する。
                bool success = true;

                // i moves to the next position after each removal; a SubPath with no children
                // skips the loop and goes straight to its own removal.
                int i = 0;
                SubPlayItem subPlayItem;
                while (true)
                {
                    subPlayItem = subPath.GetSubPlayItemByIdx(i);

                    // Return code of SetSubPath is always zero.
                    // So it decided using the end of GetSubPlayItemByIdx.
                    if (subPlayItem == null)
                    {
                        break;
                    }

                    // バックアップは取らない。
                    result = this.RemoveSubPlayItem(subPlayItem);
                    // Stops at the first failing child; children removed before it stay removed
                    // and their IDs stay returned.
                    if (!result.IsResultSuccess)
                    {
                        success = false;
                        break;
                    }

                    i++;
                }

                if (success)
                {
                    result = access.RemoveSubPath(subPath.ID);

                    if (result.IsResultSuccess)
                    {
                        // The SubPath's ID is returned for reuse only after its own record was
                        // removed, matching the other remove methods.
                        this.ReturnUsedId(((IAssetObject)subPathClass).ID);
                        this.SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception e)
            {
                result.Code = this.ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        #endregion

        #endregion

        #region - ClipInfo -

        #region - GetClipInfo() -
        // ClipInfoClass情報を取得する
        /// <summary>
        ///  ClipInfoClass情報を取得する
        /// </summary>
        /// <param name="id">検索するID</param>
        /// <returns>
        ///  Object情報
        ///                 無ければnull   
        /// </returns>
        public object GetClipInfo(long id)
        {
            // Null when the record is missing, lacks the required flags, or any step throws.
            ClipInfo clipInfoClass = null;

            try
            {
                // Looks up by internal ID; GetClipInfoByBDID below differs only in the lookup key,
                // and both share GetClipInfoProc.
                DbClipInfo dbClipInfoClass = access.GetClipInfo(id);
                clipInfoClass = (ClipInfo)GetClipInfoProc(dbClipInfoClass);
            }
            catch
            {
                return null;
            }

            return clipInfoClass;
        }

        #endregion

        #region - GetClipInfoByBDID() -
        // ClipInfoClass情報を取得する
        /// <summary>
        ///  ClipInfoClass情報を取得する
        /// </summary>
        /// <param name="bdid">検索するBDID</param>
        /// <returns>
        ///  Object情報
        ///                 無ければnull   
        /// </returns>
        public object GetClipInfoByBDID(int bdid)
        {
            ClipInfo clipInfoClass = null;

            try
            {
                // The BDID is the number the ClipInfo constructor receives next to the ID; both
                // must be flagged present for a result.
                DbClipInfo dbClipInfoClass = access.GetClipInfoByBDID(bdid);
                clipInfoClass = (ClipInfo)GetClipInfoProc(dbClipInfoClass);
            }
            catch
            {
                return null;
            }

            return clipInfoClass;
        }
        #endregion

        #region - GetClipInfoByReferenceId() -
        /// <summary>
        /// Collects every ClipInfo record the access layer returns for the reference ID, converted
        /// one by one. An exception during the loop ends it and the list gathered so far is
        /// returned, so an error and a shorter match list look the same.
        /// </summary>
        public ArrayList GetClipInfoByReferenceId(long referenceId)
        {
            ArrayList infoList = new ArrayList();

            try
            {
                foreach (DbClipInfo dbClipInfo in access.GetClipInfoByReferenceId(referenceId))
                {
                    object info = GetClipInfoProc(dbClipInfo);

                    // Records that fail conversion are left out instead of being added as null.
                    if (info != null) infoList.Add(info);
                }
            }
            catch
            {
            }
            return infoList;
        }
        #endregion

        #region - Internal Logic -
        // ClipInfoClass情報を取得する
        /// <summary>
        ///  ClipInfoClass情報を取得する
        /// </summary>
        /// <param name="dbClipInfo">変換するDbClipInfo</param>
        /// <returns>
        ///  Object情報
        ///                 無ければnull   
        /// </returns>
        protected object GetClipInfoProc(DbClipInfo dbClipInfo)
        {
            // Shared converter for all ClipInfo lookups: builds the object from the flagged
            // fields, then attaches PlayItem and SubPlayItem references, streams, extension data
            // and descriptor data.
            ClipInfo infClipInfoClass = null;
                   
            try
            {
                // Both ID and BDID must be flagged, because the constructor needs both; otherwise
                // the result is null.
                if (dbClipInfo != null && dbClipInfo.IsIdFlg() && dbClipInfo.IsBDIDFlg())
                {
                    infClipInfoClass = new ClipInfo(dbClipInfo.GetId(),dbClipInfo.GetBDID(), dbClipInfo.GetName());

                    if (dbClipInfo.IsParentFolderIdFlg()) infClipInfoClass.ParentFolderID = (long)dbClipInfo.GetParentFolderId();
                    if (dbClipInfo.IsApplicationTypeFlg()) infClipInfoClass.ApplicationType = (ClipInfo.ApplicationTypes)dbClipInfo.GetApplicationType();
                    if (dbClipInfo.IsTsRecordingRateFlg()) infClipInfoClass.TSRecordingRate = (long)dbClipInfo.GetTsRecordingRate();
                    if (dbClipInfo.IsIsUpdateFlg()) infClipInfoClass.UpdateFlag = dbClipInfo.GetIsUpdate();
                    if (dbClipInfo.IsTsUpdateFlagFlg()) infClipInfoClass.TSUpdateFlag = dbClipInfo.GetTsUpdateFlag();

                    ArrayList refPlayItemInfoList = dbClipInfo.GetRefPlayItemInfoList();
                    // A PlayItem reference is attached only when PlayList, PlayItem and angle IDs
                    // are all flagged; partial references are dropped silently.
                    foreach(DbRefPlayItemInfo refPlayItemInfo in refPlayItemInfoList)
                    {
                        if (refPlayItemInfo.IsPlayListIdFlg()
                            && refPlayItemInfo.IsPlayItemIdFlg()
                            && refPlayItemInfo.IsAngleIdFlg())
                        {
                            infClipInfoClass.AddPlayItemRefForDB(refPlayItemInfo.GetPlayListId(),
                                                                refPlayItemInfo.GetPlayItemId(),
                                                                refPlayItemInfo.GetAngleId());
                        }
                    }

                    ArrayList refSubPlayItemInfoList = dbClipInfo.GetRefSubPlayItemInfoList();
                    // SubPlayItem references need PlayList, SubPath and SubPlayItem IDs all
                    // flagged, the same all-or-nothing rule.
                    foreach (DbRefSubPlayItemInfo refSubPlayItemInfo in refSubPlayItemInfoList)
                    {
                        if (refSubPlayItemInfo.IsPlayListIdFlg()
                            && refSubPlayItemInfo.IsSubPathIdFlg()
                            && refSubPlayItemInfo.IsSubPlayItemIdFlg())
                        {
                            infClipInfoClass.AddSubPlayItemRefForDB(
                                refSubPlayItemInfo.GetPlayListId(),
                                refSubPlayItemInfo.GetSubPathId(),
                                refSubPlayItemInfo.GetSubPlayItemId());
                        }
                    }

                    // バッファのクリア
                    infClipInfoClass.ClearAddRefInfo();

                    // 各StreamInfoをアタッチ
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoop_VideoStream());
                    // Streams are attached in a fixed order, video first, then primary audio, PG,
                    // IG, TextST, secondary audio and secondary video, so the object's stream
                    // order follows this order and not the database order.
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoopPrimaryAudioStream());
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoopPGStream());
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoopIGStream());
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoopTextSTStream());
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoopSecondaryAudioStream());
                    AddStreamInfo(infClipInfoClass, dbClipInfo.GetLoopSecondaryVideoStream());

                    // ExtensionData情報のアタッチ
                    if (dbClipInfo.IsExtensionDataIdRefFlg())
                    {
                        // The extension data is fetched by its reference ID and attached only when
                        // the lookup returns an object; otherwise the ClipInfo keeps its default.
                        object extensionData = GetDownMixCoefficient(dbClipInfo.GetExtensionDataIdRef());
                        if (extensionData != null)
                        {
                            infClipInfoClass.ExtensionData = (ExtensionData)extensionData;
                        }
                    }

                    // BD-SYSTEM descriptor情報のマッピング

                    if (dbClipInfo.IsBDSystemUseDescriptorFlg()) infClipInfoClass.BDSystemUseDescriptor = dbClipInfo.GetBDSystemUseDescriptor();

                    // As with the other optional fields, IsUsedContent is copied only when its
                    // flag is set.
                    if (dbClipInfo.IsIsUsedContentFlg())
                    {
                        infClipInfoClass.IsUsedContent = dbClipInfo.GetIsUsedContent();
                    }
                }
            }
            catch
            {
                return null;
            }

            return infClipInfoClass;
        }

        /// <summary>
        /// Converts each stored stream record into a ClipStreamInfo with its timing and appends it
        /// to the ClipInfo, keeping the list order.
        /// </summary>
        private void AddStreamInfo(ClipInfo clipInfo, ArrayList CSInfos)
        {
            foreach (DbClipStreamInfo csInfo in CSInfos)
            {
                object extensionData = null;

                // extensionData is always null here, so every stream is built without extension
                // data.
                ClipStreamInfo cs = new ClipStreamInfo(
                    (ClipStreamType)csInfo.GetClipStreamType(),
                    csInfo.GetParentObjectId(),
                    csInfo.GetStreamAssetId(),
                    (ObjectType)csInfo.GetStreamObjectType(),
                    extensionData);

                DbStreamTimeInfo timeInfo = csInfo.GetStreamTimeInfo();

                // PG, IG and TextST streams get a start and end time looked up by their stream
                // asset ID; every other type gets only offset, duration and offset from video.
                if (cs.ClipStreamType == ClipStreamType.PG)
                {
                    ulong startTime = 0;
                    ulong endTime = 0;

                    // The time lookup fills startTime and endTime through ref parameters; when it
                    // returns false, both are ignored and the three-value form of SetTimeInfo is
                    // used instead.
                    if (access.GetStartAndEndTimeOfPG(cs.StreamAssetID, ref startTime, ref endTime))
                    {
                        ClipStreamInfo.StreamTimeInf infoOfPG;
                        infoOfPG.StartTime = startTime;
                        infoOfPG.EndTime = endTime;
                        infoOfPG.Offset = timeInfo.GetOffset();
                        infoOfPG.Duration = timeInfo.GetDuration();
                        infoOfPG.OffsetFromVideo = timeInfo.GetOffsetFromVideo();
                        cs.SetTimeInfo(infoOfPG);
                    }
                    else
                    {
                        // Fallback when no start and end time were found: the stream still
                        // receives the stored offset, duration and offset from video.
                        cs.SetTimeInfo(
                            timeInfo.GetOffset(),
                            timeInfo.GetDuration(),
                            timeInfo.GetOffsetFromVideo());
                    }
                }
                else if (cs.ClipStreamType == ClipStreamType.IG)
                {
                    ulong startTime = 0;
                    ulong endTime = 0;

                    if (access.GetStartAndEndTimeOfIG(cs.StreamAssetID, ref startTime, ref endTime))
                    {
                        ClipStreamInfo.StreamTimeInf infoOfIG;
                        infoOfIG.StartTime = startTime;
                        infoOfIG.EndTime = endTime;
                        infoOfIG.Offset = timeInfo.GetOffset();
                        infoOfIG.Duration = timeInfo.GetDuration();
                        infoOfIG.OffsetFromVideo = timeInfo.GetOffsetFromVideo();
                        cs.SetTimeInfo(infoOfIG);
                    }
                    else
                    {
                        cs.SetTimeInfo(
                            timeInfo.GetOffset(),
                            timeInfo.GetDuration(),
                            timeInfo.GetOffsetFromVideo());
                    }
                }
                else if (cs.ClipStreamType == ClipStreamType.TextST)
                {
                    ulong startTime = 0;
                    ulong endTime = 0;

                    if (access.GetStartAndEndTimeOfTextST(cs.StreamAssetID, ref startTime, ref endTime))
                    {
                        ClipStreamInfo.StreamTimeInf infoOfTextSTInfo;
                        infoOfTextSTInfo.StartTime = startTime;
                        infoOfTextSTInfo.EndTime = endTime;
                        infoOfTextSTInfo.Offset = timeInfo.GetOffset();
                        infoOfTextSTInfo.Duration = timeInfo.GetDuration();
                        infoOfTextSTInfo.OffsetFromVideo = timeInfo.GetOffsetFromVideo();
                        cs.SetTimeInfo(infoOfTextSTInfo);
                    }
                    else
                    {
                        cs.SetTimeInfo(
                            timeInfo.GetOffset(),
                            timeInfo.GetDuration(),
                            timeInfo.GetOffsetFromVideo());
                    }
                }
                else
                {
                    // Video, audio and other non-subtitle, non-interactive types always take this
                    // path, with no start or end time lookup.
                    cs.SetTimeInfo(
                        timeInfo.GetOffset(),
                        timeInfo.GetDuration(),
                        timeInfo.GetOffsetFromVideo());
                }

                // The stream is added after its timing is set, in the order of the list passed in.
                clipInfo.AddStream(cs);
            }
        }

        #endregion

        #region - GetAllClipInfo() -
        // DBにある全てのClipInfoオブジェクトを取得する
        /// <summary>
        ///  DBにある全てのClipInfoオブジェクトを取得する
        /// </summary>
        /// <returns>リストAL</returns>
        public ArrayList GetAllClipInfo()
        {
            // Holds one entry per ClipInfo ID, in the order the access layer lists them.
            ArrayList ret = new ArrayList();
                                                
            try
            {
                ArrayList ClipInfoIdList = access.GetClipInfoIdList();
                foreach ( long id in ClipInfoIdList)
                {
                    // GetClipInfo returns null for a record it cannot convert, and that null is
                    // added as is, so the list can contain null entries; an exception stops the
                    // loop and returns what was gathered.
                    ret.Add(this.GetClipInfo(id));
                }
            }
            catch
            {}
            return ret;
        }
        #endregion

        #endregion

        #region - GetAllPlayList() -
        /// <summary>
        /// DBにある全てのplayList情報を返す
        /// </summary>
        /// <returns>オブジェクト配列ArrayList</returns>
        public ArrayList GetAllPlayList()
        {
            // Same pattern as GetAllClipInfo, for PlayLists.
            ArrayList ret = new ArrayList();
            
            try
            {
                ArrayList playListIdList = access.GetPlayListIdList();
                foreach (long id in playListIdList)
                {
                    // Each ID's GetPlayList result is added unfiltered; an exception while listing
                    // or converting ends the loop and the partial list is returned.
                    ret.Add(this.GetPlayList(id));
                }
            }
            catch 
            {}
            return ret;
        }
        #endregion
            
    }
}
