/*
 * Moves scenario tree layout records, one per object with its position, extend value, parent link
 * and optional index, between the project DB and ScenarioUnitObjectInfo. The read methods accept a
 * DB record only when its seven required presence flags are set, then add index, play-list-mark
 * display and selected IG IDs when present. Writes and deletes are refused with the DB-state error
 * code while EnableUpdateDB is false, and only SetScenarioUnitObjectInfo with isUserOperation
 * marks the project Updated. Single objects are found by ID, type, parent ID, parent type and
 * index, with types converted through access in both directions.
 */
using System;
using System.Collections;

namespace QuareTor.Client.ProjectManager
{
    using QuareTor.Common;
    using QuareTor.Common.Error;
    using QuareTor.Database;
    using QuareTor.Objects;

    public partial class ProjectMngCore
    {
        #region Scenario Tree Format

        /// <summary>
        /// ScenarioInfo Get Function
        /// </summary>
        /// <param name="infoList">ScenarioInfo(Array list)</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult GetAllScenarioUnitObjectInfo(out ArrayList infoList)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);
            // infoList is assigned before the try, so callers get a list even when an exception
            // occurs.
            infoList = new ArrayList();

            try
            {
                ArrayList dbObjectList = this.access.GetAllScenarioInfo();

                // The foreach casts each element to DbScenarioObjectInfo; an element of another
                // type throws InvalidCastException, which is caught below.
                foreach (DbScenarioObjectInfo obj in dbObjectList)
                {
                    // Records missing any of the seven required values are skipped without being
                    // reported one by one.
                    if (obj.IsXFlg() && obj.IsYFlg() && obj.IsExtendFlg() && obj.IsIdFlg() && obj.IsUserInfoTypeFlg() && obj.IsParentIdFlg() && obj.IsParentUserInfoTypeFlg())
                    {
                        ScenarioUnitObjectInfo info = new ScenarioUnitObjectInfo(this.access.ConvertToObjectType(obj.GetUserInfoType()), obj.GetID(), this.access.ConvertToObjectType(obj.GetParentUserInfoType()), obj.GetParentId(), obj.GetX(), obj.GetY(), obj.GetExtend());

                        if (obj.IsIndexFlg())
                        {
                            info.Index = obj.GetIndex();
                        }

                        if (obj.IsIsDispPlmarkFlg())
                        {
                            info.IsDispPlmark = obj.GetIsDispPlmark();
                        }

                        // Selected IG IDs are appended in the order the DB list gives them.
                        if (obj.GetSelectedIGIDList() != null && obj.GetSelectedIGIDList().Count > 0)
                        {
                            foreach (long idx in obj.GetSelectedIGIDList())
                            {
                                info.AddSelectedIGIdx(idx);
                            }
                        }

                        infoList.Add(info);
                    }
                }

                // Success needs every DB record to have converted. For example, 5 records with one
                // lacking its Y value give 4 items and an Error result, yet infoList still holds
                // those 4. An empty DB list gives 0 == 0 and Success.
                if (dbObjectList.Count == infoList.Count)
                {
                    p_ret.Code = AuthAppResultCode.Success;
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        /// <summary>
        /// ScenarioInfo Get Function (one object, found by the ID, type, parent and index of searchInfo)
        /// </summary>
        /// <param name="searchInfo">ScenarioInfo to look for</param>
        /// <param name="info">ScenarioInfo found (default when none)</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult GetScenarioUnitObjectInfo(ScenarioUnitObjectInfo searchInfo, out ScenarioUnitObjectInfo info)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);
            info = default(ScenarioUnitObjectInfo);

            try
            {
                // The five lookup values come from searchInfo, with both types converted through
                // ConvertToDbDataObjectType; a null from the DB leaves info at its default and the
                // result at Error.
                DbScenarioObjectInfo obj = this.access.GetScenarioInfo(searchInfo.ID, this.access.ConvertToDbDataObjectType(searchInfo.ObjectType), searchInfo.ParentID, this.access.ConvertToDbDataObjectType(searchInfo.ParentType), searchInfo.Index);

                // A record that exists but lacks a required value is treated the same as no
                // record.
                if (obj != null && obj.IsXFlg() && obj.IsYFlg() && obj.IsExtendFlg() && obj.IsIdFlg() && obj.IsUserInfoTypeFlg() && obj.IsParentIdFlg() && obj.IsParentUserInfoTypeFlg())
                {
                    info = new ScenarioUnitObjectInfo(this.access.ConvertToObjectType(obj.GetUserInfoType()), obj.GetID(), this.access.ConvertToObjectType(obj.GetParentUserInfoType()), obj.GetParentId(), obj.GetX(), obj.GetY(), obj.GetExtend());

                    if (obj.IsIndexFlg())
                    {
                        info.Index = obj.GetIndex();
                    }

                    if (obj.IsIsDispPlmarkFlg())
                    {
                        info.IsDispPlmark = obj.GetIsDispPlmark();
                    }

                    if (obj.GetSelectedIGIDList() != null && obj.GetSelectedIGIDList().Count > 0)
                    {
                        foreach (long idx in obj.GetSelectedIGIDList())
                        {
                            info.AddSelectedIGIdx(idx);
                        }
                    }

                    p_ret.Code = AuthAppResultCode.Success;
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        /// <summary>
        /// ScenarioInfo Set Function
        /// </summary>
        /// <param name="info">ScenarioInfo</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult SetScenarioUnitObjectInfo(ScenarioUnitObjectInfo info, bool isUserOperation)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // While the DB may not be updated, the DB-state error code is returned and nothing
                // is stored.
                if (!EnableUpdateDB)
                {
                    p_ret.Code = this.GetProjectDBStateErrorResultCode();
                    return p_ret;
                }

                // A new record is built from info and passed to access.SetScenarioInfo; the seven
                // values the read methods require are set on every call.
                DbScenarioObjectInfo dbScenarioInfo = new DbScenarioObjectInfo();
                dbScenarioInfo.SetExtend(info.Extend);
                dbScenarioInfo.SetX(info.X);
                dbScenarioInfo.SetY(info.Y);
                dbScenarioInfo.SetUserInfoType(this.access.ConvertToDbDataObjectType(info.ObjectType));
                dbScenarioInfo.SetID(info.ID);
                dbScenarioInfo.SetParentUserInfoType(this.access.ConvertToDbDataObjectType(info.ParentType));
                dbScenarioInfo.SetParentId(info.ParentID);

                // Only play items store IsDispPlmark. Both play items and sub play items store
                // their selected IG indexes. Other types drop these values.
                if (info.ObjectType == ObjectType.PlayItem || info.ObjectType == ObjectType.SubPlayItem)
                {
                    if (info.ObjectType == ObjectType.PlayItem)
                    {
                        dbScenarioInfo.SetIsDispPlmark(info.IsDispPlmark);
                    }

                    foreach (long index in info.SelectedIGIdxList)
                    {
                        dbScenarioInfo.AddSelectedIGID(index);
                    }
                }

                // Index is stored only for mark points and the IG/PG kinds whose scenario info
                // carries an index. For every other type, info.Index is not saved.
                if (info.ObjectType == ObjectType.PlayListMarkData ||
                    info.ObjectType == ObjectType.IG ||
                    info.ObjectType == ObjectType.IGEpoch ||
                    info.ObjectType == ObjectType.PGEpoch ||
                    info.ObjectType == ObjectType.IGDisplaySet ||
                    info.ObjectType == ObjectType.IGPage ||
                    info.ObjectType == ObjectType.PGPage ||
                    info.ObjectType == ObjectType.IGButtonOverlapGroup ||
                    info.ObjectType == ObjectType.IGButton
                    )
                {
                    dbScenarioInfo.SetIndex(info.Index);
                }

                p_ret = this.access.SetScenarioInfo(dbScenarioInfo);

                if (p_ret.IsResultSuccess)
                {
                    // Non-user writes are stored without changing the project state; this path
                    // never calls UpdateProjectDBState or sets the undo/redo exclusion flag.
                    if (isUserOperation)
                    {
                        SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        /// <summary>
        /// ScenarioInfo Delete Function
        /// </summary>
        /// <param name="searchInfo">Designate the ScenarioInfo to delete</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult RemoveScenarioUnitObjectInfo(ScenarioUnitObjectInfo searchInfo)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    p_ret.Code = this.GetProjectDBStateErrorResultCode();
                    return p_ret;
                }

                // Uses the same five-value key as GetScenarioUnitObjectInfo; the project state is
                // not changed on success.
                p_ret = this.access.RemoveScenarioInfo(searchInfo.ID, this.access.ConvertToDbDataObjectType(searchInfo.ObjectType), searchInfo.ParentID, this.access.ConvertToDbDataObjectType(searchInfo.ParentType), searchInfo.Index);
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        /// <summary>
        /// Remove child data
        /// </summary>
        /// <param name="parentId">ID of the parent</param>
        /// <returns>Processing Result</returns>
        public AuthAppResult RemoveChildScenarioUnitObjectInfo(long parentId)
        {
            AuthAppResult p_ret = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    p_ret.Code = this.GetProjectDBStateErrorResultCode();
                    return p_ret;
                }

                // Removes by parent ID alone, with no parent type, and leaves the project state
                // unchanged.
                p_ret = this.access.RemoveChildScenarioInfo(parentId);
            }
            catch (Exception e)
            {
                p_ret.Code = ConvertExceptionToPmngCode(e);
            }

            return p_ret;
        }

        #endregion
    }
}
