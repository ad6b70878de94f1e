/*
 * Forwards project edits from the UI to the project manager held in m_prgMng and broadcasts the
 * outcome through m_bcThread. Most writers first check EnableUpdateDB and call InitRollbackInfo.
 * On success they accept or commit the changes; on failure they call RollBackSequence and then
 * DiscardChanges. Broadcasts reach listeners in a fixed order: every SendBCEvent overload first
 * flushes the queued update, asset-removal and folder-removal lists, and only then sends its own
 * event. The completion handlers finish project creation or loading once the broadcast thread
 * reports back, and they enable undo/redo when the broadcast queue drains.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using QuareTor.Client.ProjectManager;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Engine.Data;
using QuareTor.Engine.Scenario;
using QuareTor.Engine.Menu;
using QuareTor.Engine.Stream;
using QuareTor.Engine.SubTitle;
using QuareTor.External.SimulatorDataEngine;
using QuareTor.External.SimulatorProgressBar;
using QuareTor.Library;
using QuareTor.Library.BD;
using QuareTor.Objects;
using QuareTor.Objects.Asset;

using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.UI.Log;

namespace QuareTor.Client.EventManager
{
    public partial class EventMng
    {
        /// <summary>
        /// Differs from the other writers here: it does no EnableUpdateDB check, no rollback setup
        /// and no accept. On success it broadcasts OBJECT_UPDATED for SystemInfo with ID -1 to the
        /// app-center UI; on failure it only returns the result.
        /// </summary>
        public AuthAppResult SetSafetyAreaInfo(SystemInfo info)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            
            result = m_prgMng.SetSystemInfo(info);
            if (result.IsResultSuccess) 
            {
                this.SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.SystemInfo, -1, AuthAppUIType.UI_TYPE_APP_CENTER );
            }
           
            return result;
        }

        public AuthAppResult SetProjectInfo(object projectInfo)
        {
            // When the database is not open for updates, this returns whatever
            // ProjectDBStateErrorProc gives and leaves the store untouched.
            if( !m_prgMng.EnableUpdateDB )
            {
                return ProjectDBStateErrorProc();
            }

            // Rollback recording starts before the change so that RollBackSequence below can undo
            // it.
            m_prgMng.InitRollbackInfo(ObjectType.Unknown);
            AuthAppResult result = m_prgMng.SetProjectInfo( projectInfo ); 
            if (result.IsResultSuccess)
			{
                // AcceptChanges is used here rather than CommitChanges, so no revision number is
                // produced and no undo event is recorded.
                m_prgMng.AcceptChanges();
			}
			else
			{
				// The rollback comes before the discard: the recorded sequence is undone first,
				// then the pending changes are dropped.
				m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
			}

            return result;
        }

        // IG, PG and their parts, which ProjectMng keeps as assets like the media types.
        private static readonly ObjectType[] GraphicAssetTypes = {
            ObjectType.IG, ObjectType.PG, ObjectType.IGEpoch, ObjectType.PGEpoch, ObjectType.IGDisplaySet,
            ObjectType.PGDisplaySet, ObjectType.IGPage, ObjectType.PGPage, ObjectType.IGEffect, ObjectType.IGEffectSequence,
            ObjectType.IGButtonOverlapGroup, ObjectType.IGButton, ObjectType.IGPGPalette, ObjectType.IGPGWindow,
            ObjectType.IGPGCompositionObject };

        /// <summary>
        /// Maps a lightweight asset reference to the stored object by its ObjectType; any type not
        /// listed here or in GraphicAssetTypes returns null.
        /// </summary>
        protected object GetAssetObject(object obj)
        {
            // The cast throws InvalidCastException if obj does not implement IAssetObject. A null
            // obj casts to null and then fails with NullReferenceException on the switch.
            IAssetObject assetObj = (IAssetObject)obj;
            object retObj = null;

            switch (assetObj.ObjectType)
            {
                case ObjectType.Folder:
                    retObj = m_prgMng.GetFolder(assetObj.ID);
                    break;
                case ObjectType.StillImage:
                case ObjectType.Sound:
                case ObjectType.Asset4:
                case ObjectType.Font:
                case ObjectType.DVBFontindex:
                case ObjectType.BdAsset:
                case ObjectType.Advertism:
                case ObjectType.BdJavaOther:
                case ObjectType.BdJavaUnSigned:
                case ObjectType.BdJavaSigned:
                case ObjectType.BdJavaData:
                case ObjectType.Jar:
                case ObjectType.JarRelational:
                case ObjectType.Video:
                case ObjectType.Audio:
                case ObjectType.Certificate:
                case ObjectType.BdJavaPermission:
                case ObjectType.BdJavaProperty:
                case ObjectType.BdJavaClass:
                case ObjectType.TextST:
                    // All of these media and file types share one lookup keyed by both ID and
                    // ObjectType, so an ID alone does not identify an asset.
                    retObj = m_prgMng.GetAsset(assetObj.ID, assetObj.ObjectType);
                    break;
                case ObjectType.PlayList:
                    retObj = m_prgMng.GetPlayList(assetObj.ID);
                    break;
                case ObjectType.PlayItem:
                    retObj = m_prgMng.GetPlayItem(assetObj.ID);
                    break;
                case ObjectType.Title:
                    retObj = m_prgMng.GetTitle(assetObj.ID);
                    break;
                case ObjectType.MovieObject:
                    retObj = m_prgMng.GetMovieObject(assetObj.ID);
                    break;
                case ObjectType.SubPath:
                    retObj = m_prgMng.GetSubPath(assetObj.ID);
                    break;
                case ObjectType.SubPlayItem:
                    retObj = m_prgMng.GetSubPlayItem(assetObj.ID);
                    break;
                case ObjectType.PlayListMarkData:
                    retObj = m_prgMng.GetPLMark(assetObj.ID);
                    break;
                case ObjectType.NaviCmdList:
                    retObj = m_prgMng.GetNaviCmdList(assetObj.ID);
                    break;

                // FirstPlayback and TopMenu are fetched without an ID, so the reference's ID is
                // ignored for these two types.
                case ObjectType.FirstPlayback:
                    retObj = m_prgMng.GetFirstPlayback();
                    break;
                case ObjectType.TopMenu:
                    retObj = m_prgMng.GetTopMenu();
                    break;

                case ObjectType.BDJObject:
                    retObj = m_prgMng.GetBDJObject(assetObj.ID);
                    break;
                case ObjectType.BDJApplication:
                    retObj = m_prgMng.GetBDJApplication(assetObj.ID);
                    break;
                case ObjectType.BDJApplicationName:
                    retObj = m_prgMng.GetBDJApplicationNameInfo(assetObj.ID);
                    break;
                case ObjectType.BDJProfile:
                    retObj = m_prgMng.GetBDJApplicationProfileInfo(assetObj.ID);
                    break;

                case ObjectType.ClipInfo:
                    retObj = m_prgMng.GetClipInfo(assetObj.ID);
                    break;
                default:
                    // A linear search over the 15 graphic types. For example, IGButton is found at
                    // index 11 and goes to GetAsset; an unlisted type gives -1, so retObj stays
                    // null.
                    if (Array.IndexOf(GraphicAssetTypes, assetObj.ObjectType) >= 0)
                        retObj = m_prgMng.GetAsset(assetObj.ID, assetObj.ObjectType);
                    break;
            }
            return retObj;
        }

        /// <summary>
        /// Writes an edited object back to the store by its ObjectType; a type listed neither here
        /// nor in GraphicAssetTypes keeps the UnknownError result.
        /// </summary>
        protected AuthAppResult SetAssetObject(object obj)
        {
            // This Error result is what the method returns when the ObjectType matches no case and
            // is not in GraphicAssetTypes. The method does no EnableUpdateDB check, rollback setup
            // or commit itself.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            IAssetObject assetObj = (IAssetObject)obj;

            switch (assetObj.ObjectType)
            {
                case ObjectType.Folder:
                    // For a folder only the name is written back, through RenameFolder, rather
                    // than the whole object.
                    result = m_prgMng.RenameFolder( assetObj.ID, assetObj.Name );
                    // A duplicate name is logged to the result window, but the failing result is
                    // still returned to the caller.
                    if (result.Code == AuthAppResultCode.NameErrorSameName)
                    {
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error ,"TheObjectOfTheSameNameExists" );
                    }
                    break;
                case ObjectType.StillImage:
                case ObjectType.Sound:
                case ObjectType.Asset4:
                case ObjectType.Font:
                case ObjectType.DVBFontindex:
                case ObjectType.BdAsset:
                case ObjectType.Advertism:
                case ObjectType.BdJavaOther:
                case ObjectType.BdJavaUnSigned:
                case ObjectType.BdJavaSigned:
                case ObjectType.BdJavaData:
                case ObjectType.Jar:
                case ObjectType.JarRelational:
                case ObjectType.Video:
                case ObjectType.Audio:
                case ObjectType.Certificate:
                case ObjectType.BdJavaPermission:
                case ObjectType.BdJavaProperty:
                case ObjectType.BdJavaClass:
                case ObjectType.TextST:
                    // Setters receive the whole edited object, whereas the matching getters in
                    // GetAssetObject look up by ID.
                    result = m_prgMng.SetAsset(obj);
                    break;
                case ObjectType.PlayList:
                    result = m_prgMng.SetPlayList(obj);
                    break;
                case ObjectType.PlayItem:
                    result = m_prgMng.SetPlayItem(obj);
                    break;
                case ObjectType.Title:
                    result = m_prgMng.SetTitle(obj);
                    break;
                case ObjectType.MovieObject:
                    result = m_prgMng.SetMovieObject(obj);
                    break;
                case ObjectType.SubPath:
                    result = m_prgMng.SetSubPath(obj);
                   break;
                case ObjectType.SubPlayItem:
                    result = m_prgMng.SetSubPlayItem(obj);
                    break;
                case ObjectType.PlayListMarkData:
                    result = m_prgMng.SetPLMark(obj);
                    break;
                case ObjectType.NaviCmdList:
                    result = m_prgMng.SetNaviCmdList(obj);
                    break;

                case ObjectType.FirstPlayback:
                    result = m_prgMng.SetFirstPlayback(obj);
                    break;
                case ObjectType.TopMenu:
                    result = m_prgMng.SetTopMenu(obj);
                    break;

                case ObjectType.BDJObject:
                    result = m_prgMng.SetBDJObject(obj);
                    break;
                case ObjectType.BDJApplication:
                    result = m_prgMng.SetBDJApplication(obj);
                    break;
                case ObjectType.BDJApplicationName:
                    result = m_prgMng.SetBDJApplicationNameInfo(obj);
                    break;
                case ObjectType.BDJProfile:
                    result = m_prgMng.SetBDJApplicationProfileInfo(obj);
                    break;

                case ObjectType.ClipInfo:
                    // ClipInfo is the only setter given a second argument, a fixed false.
                    result = m_prgMng.SetClipInfo(obj, false);
                    break;
                default:
                    if (Array.IndexOf(GraphicAssetTypes, assetObj.ObjectType) >= 0)
                        result = m_prgMng.SetAsset(obj);
                    break;
            }

            return result;
        }

        protected AuthAppResult RemoveFolder(long folderId)
        {
            // This and the wrappers below create no transaction of their own. Each engine is built
            // fresh for one call around m_prgMng and keeps no state between calls.
            return m_prgMng.RemoveFolder(folderId);
        }

        protected AuthAppResult RemovePipMetadata( IAssetObject objectInfo )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            return engine.RemovePipMetadata( objectInfo );
        }

        protected AuthAppResult RemoveTitle( long tilteId )
        {
            ScenarioEditorEngine engine = new ScenarioEditorEngine( m_prgMng );
            return engine.RemoveTitle( tilteId );
        }

        protected AuthAppResult RemoveMovieObject( long movieObjectId )
        {
            ScenarioEditorEngine engine = new ScenarioEditorEngine( m_prgMng );
            return engine.RemoveMovieObject( movieObjectId );
        }

        protected AuthAppResult RemoveBDJObject( long bdjObjectId )
        {
            ScenarioEditorEngine engine = new ScenarioEditorEngine( m_prgMng );
            return engine.RemoveBDJObject( bdjObjectId );
        }

        protected AuthAppResult RenameFolder(long folderId, string folderName)
        {
            return m_prgMng.RenameFolder(folderId, folderName);
        }

        protected AuthAppResult RenameAsset(IAssetObject assetInfo, string assetName, ArrayList updateInfoList)
        {
            DataEditorEngine engine = new DataEditorEngine(m_prgMng);
            // updateInfoList is passed by ref to the engine, but this method's own parameter is
            // not ref. Items the engine adds to the list object reach the caller; a replacement
            // list assigned by the engine does not.
            return engine.RenameAsset( assetInfo.ID, assetName, assetInfo.ObjectType, ref updateInfoList );
        }

        protected AuthAppResult RenamePlayList( IAssetObject objectInfo, string name )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            return engine.RenamePlayList( objectInfo, name );
        }

        protected AuthAppResult RenamePlayItem( IAssetObject objectInfo, string name )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            return engine.RenamePlayItem( objectInfo, name );
        }  
        protected AuthAppResult RenameSubPath( IAssetObject objectInfo, string name )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            return engine.RenameSubPath( objectInfo, name );
        }

        protected AuthAppResult RenameSubPlayItem( IAssetObject objectInfo, string name )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            return engine.RenameSubPlayItem( objectInfo, name );
        }

        protected AuthAppResult RenamePlMark( IAssetObject objectInfo, string name )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            return engine.RenamePlMark( objectInfo, name );
        }

		protected AuthAppResult RenameClipInfo( IAssetObject objectInfo, string name )
		{
			StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
			return engine.RenameClip( objectInfo, name );
		}

        protected AuthAppResult RenameScenarioObject( IAssetObject objectInfo, string name )
        {
            ScenarioEditorEngine engine = new ScenarioEditorEngine( m_prgMng );
            return engine.RenameObject( objectInfo, name );
        }

        // Make publish in order to call this function when receiving delete event (UpdateUI has been registered by deleting).
        public void SendRemoveBCEventList(AuthAppUIType uiType)
        {
            // Collects updates judged low priority against the pending removals so that they can
            // be sent after the removals.
            ArrayList updateInfoList = new ArrayList();

            // Entries that are neither IAssetObject nor ObjectInfo are silently dropped.
            if (m_updateBcList.Count > 0)
            {
                ArrayList infoList = new ArrayList();
                for (int i = 0; i < m_updateBcList.Count; i++)
                {
                    object obj = m_updateBcList[i];
                    ObjectInfo info = null;
                    if (obj is IAssetObject)
                    {
                        IAssetObject assetObj = (IAssetObject)obj;
                        info = new ObjectInfo( assetObj.ObjectType, assetObj.ID );
                    }
                    else if (obj is ObjectInfo)
                    {
                        info = (ObjectInfo)obj;
                    }

                    if (info != null)
                    {
                        // This check must run before m_removeAssetBcList is cleared further down,
                        // because it compares against that list. Example: updates A and B are
                        // pending and B is low priority against removed C. The result is
                        // OBJECT_UPDATED [A], then OBJECT_REMOVED [C], then OBJECT_UPDATED [B].
                        if (!IsLowPriorityUpdateEvent(info, m_removeAssetBcList))
                        {
                            infoList.Add(info);
                        }
                        else
                        {
                            updateInfoList.Add(info);
                        }
                    }
                }
                // The first update broadcast is skipped when every entry was dropped or deferred.
                // The pending list is cleared either way.
                if (infoList.Count > 0)
                {
                    m_bcThread.SendBCEvent(BC_CODE.OBJECT_UPDATED, uiType, infoList);
                }
                m_updateBcList.Clear();
            }

            if (m_removeAssetBcList.Count > 0)
            {
                ArrayList infoList = new ArrayList();
                for (int i = 0; i < m_removeAssetBcList.Count; i++)
                {
                    object obj = m_removeAssetBcList[i];
                    ObjectInfo info = null;
                    if (obj is IAssetObject)
                    {
                        IAssetObject assetObj = (IAssetObject)obj;
                        info = new ObjectInfo( assetObj.ObjectType, assetObj.ID );
                    }
                    else if (obj is ObjectInfo)
                    {
                        info = (ObjectInfo)obj;
                    }

                    if (info != null)
                    {
                        infoList.Add(info);
                    }
                }
                // Unlike the update broadcast, a removal broadcast is sent whenever the pending
                // list is non-empty, even if conversion left infoList empty.
                m_bcThread.SendBCEvent(BC_CODE.OBJECT_REMOVED, uiType, infoList);
                m_removeAssetBcList.Clear();
            }

            if (m_removeFolderBcList.Count > 0)
            {
                ArrayList infoList = new ArrayList();
                for (int i = 0; i < m_removeFolderBcList.Count; i++)
                {
                    object obj = m_removeFolderBcList[i];
                    ObjectInfo info = null;
                    if (obj is IAssetObject)
                    {
                        IAssetObject assetObj = (IAssetObject)obj;
                        info = new ObjectInfo( assetObj.ObjectType, assetObj.ID );
                    }
                    else if (obj is ObjectInfo)
                    {
                        info = (ObjectInfo)obj;
                    }

                    if (info != null)
                    {
                        infoList.Add(info);
                    }
                }
                // Folder removals are sent after asset removals and in their own event.
                m_bcThread.SendBCEvent(BC_CODE.OBJECT_REMOVED, uiType, infoList);
                m_removeFolderBcList.Clear();
            }

            // Deferred low-priority updates go out last, after both removal events.
            if (updateInfoList.Count > 0)
            {
                m_bcThread.SendBCEvent(BC_CODE.OBJECT_UPDATED, uiType, updateInfoList);
            }
            // Runs on every call, even when all three pending lists were empty.
            ClearDeleteReferencedObjectDlg();
        }

        public void SendBCEvent( BC_CODE bcCode, ObjectType objType, long id , AuthAppUIType uiType, object param )
        {
            // The flush uses m_uiType, not this overload's uiType argument. This holds for every
            // overload below, so queued events carry the stored UI type.
            SendRemoveBCEventList( m_uiType );

            ObjectInfo info = new ObjectInfo( objType, id );
            info.Param = param;
            // The new event carries a list holding just the one ObjectInfo.
            ArrayList list = new ArrayList( 1 );
            list.Add( info );
            m_bcThread.SendBCEvent( bcCode, uiType, list );
        }

        public void SendBCEvent( BC_CODE bcCode, ObjectType objType, long id , AuthAppUIType uiType )
        {
            SendRemoveBCEventList( m_uiType );

            ObjectInfo info = new ObjectInfo( objType, id );
            ArrayList list = new ArrayList( 1 );
            list.Add( info );
            m_bcThread.SendBCEvent( bcCode, uiType, list );
        }

        public void SendBCEvent( BC_CODE bcCode, ArrayList list , AuthAppUIType uiType )
        {
            SendRemoveBCEventList( m_uiType );

            ArrayList infoList = new ArrayList();
            // Entries are converted as in the flush above. Other element types are dropped, and
            // the event is sent even if nothing survives.
            for (int i = 0; i < list.Count; i++)
            {
                object obj = list[i];
                ObjectInfo info = null;
                if (obj is IAssetObject)
                {
                    IAssetObject assetObj = (IAssetObject)obj;
                    info = new ObjectInfo( assetObj.ObjectType, assetObj.ID );
                }
                else if (obj is ObjectInfo)
                {
                    info = (ObjectInfo)obj;
                }

                if (info != null)
                {
                    infoList.Add(info);
                }
            }
            m_bcThread.SendBCEvent( bcCode, uiType, infoList );
        }

        public void SendBCEvent(BC_CODE bcCode, ArrayList iAssetList, AuthAppUIType uiType, object param)
        {
            SendRemoveBCEventList(m_uiType);

            ArrayList list = new ArrayList();
            // The foreach casts each element to IAssetObject, so a non-asset element throws
            // InvalidCastException partway through, before anything is sent.
            foreach (IAssetObject obj in iAssetList)
            {
                ObjectInfo info = new ObjectInfo(obj.ObjectType, obj.ID);
                info.Param = param;
                list.Add(info);
            }
            m_bcThread.SendBCEvent(bcCode, uiType, list);
        }

        public void SendBCEvent(BC_CODE bcCode, ArrayList iAssetList, AuthAppUIType uiType, ArrayList paramList)
        {
            SendRemoveBCEventList(m_uiType);

            ArrayList list = new ArrayList();
            // Objects and parameters are paired by index: [X, Y] with [p0, p1] gives X→p0 and
            // Y→p1. A paramList shorter than iAssetList throws ArgumentOutOfRangeException.
            for (int i = 0; i < iAssetList.Count; i++)
            {
                IAssetObject obj = (IAssetObject)iAssetList[i];
                ObjectInfo info = new ObjectInfo(obj.ObjectType, obj.ID);
                info.Param = paramList[i];
                list.Add(info);
            }
            m_bcThread.SendBCEvent(bcCode, uiType, list);
        }

        public bool IsProjectValid()
        {
            bool ret = false;
            // Any state other than ProjectState.None counts as valid.
            if( ProjectState.None != m_prgMng.GetProjectState() )
            {
                ret = true;
            }

            return ret;
        }

        public AuthAppResult GetScenarioUnitObjectInfo( ScenarioUnitObjectInfo searchInfo, out ScenarioUnitObjectInfo info )
        {
            return m_prgMng.GetScenarioUnitObjectInfo(searchInfo, out info);
        }
        
        public AuthAppResult GetScenarioUnitObjectInfoList(out ArrayList infoList)
        {
            return m_prgMng.GetAllScenarioUnitObjectInfoList(out infoList);
        }

        public AuthAppResult SetScenarioUnitObjectInfo( ScenarioUnitObjectInfo info , bool isUpdateProjectState, bool isUserOperation)
        {
            if( !m_prgMng.EnableUpdateDB )
            {
                return ProjectDBStateErrorProc();
            }

            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            // Whatever its name, afterInfo holds the stored copy read before the change. It is
            // filled only when both flags are true, and it is used only in that same case below.
            ScenarioUnitObjectInfo afterInfo = new ScenarioUnitObjectInfo();
            if (isUpdateProjectState)
            {
                if (isUserOperation)
                {
                    //save beforeInfo
                    GetScenarioUnitObjectInfo(info, out afterInfo);
                }
            }

            try
            {
                // Lowering the updatable flag keeps this write from changing the project state.
                // The finally block raises it again even if the write throws.
                if (!isUpdateProjectState)
                {
                    m_prgMng.SetProjectStateUpdatableFlag(false);
                }

                result = m_prgMng.SetScenarioUnitObjectInfo(info, isUserOperation);
            }
            catch
            {
                // Any exception becomes an Error result, so the finally block takes the rollback
                // path.
                result.Code = AuthAppResultCode.Error;
            }
            finally
            {
                if (!isUpdateProjectState)
                {
                    m_prgMng.SetProjectStateUpdatableFlag(true);
                }

                if (result.IsResultSuccess)
                {
                    // Worked example: if Revision is 7 and a user operation commits to 8, the undo
                    // event records 7→8. During a scenario unit event nothing is committed, so it
                    // records 7→7.
                    int beforeRevision = m_prgMng.Revision;
                    int newRevision = 0;
                    if (m_isDuringScenarioUnitEvent)
                    {
                        newRevision = beforeRevision;
                    }
                    else
                    {
                        if (isUserOperation)
                        {
                            // User operations commit without calling UpdateLastRevision. Only the
                            // non-user path updates the operation manager's last revision.
                            newRevision = m_prgMng.CommitChanges();
                        }
                        else
                        {
                            if (!m_isSuspendDBAccept)
                            {
                                newRevision = m_prgMng.CommitChanges();
                                m_operateMng.UpdateLastRevision(newRevision);
                            }
                            else
                            {
                                // While acceptance is suspended, the commit is deferred by
                                // flagging m_isNeedDBAccept. newRevision stays 0 here, but this
                                // non-user path never reaches AddEvent.
                                m_isNeedDBAccept = true;
                            }
                        }
                    }
                
                    if (isUpdateProjectState)
                    {
                        if (isUserOperation)
                        {
                            ArrayList editList = new ArrayList();
                            editList.Add(afterInfo);
                            editList.Add(info);
                            // The edit list holds the stored copy from before the change, then the
                            // new info. This gives the undo manager both states for this revision
                            // pair.
                            m_operateMng.AddEvent(EventType.EditorInfo, AuthAppUIType.UI_TYPE_APP_CENTER, info.ObjectType, info.ID, editList, beforeRevision, newRevision);
                        }
                    }
                }
                else
                {
                    m_prgMng.RollBackSequence();
                    m_prgMng.DiscardChanges();
                    
                    // When acceptance is suspended, a failure clears m_isNeedDBAccept, whichever
                    // call set it.
                    if (m_isSuspendDBAccept)
                    {
                        m_isNeedDBAccept = false;
                    }
                }
            }

            return result;
        }

        public AuthAppResult RemoveScenarioUnitObjectInfo(ScenarioUnitObjectInfo searchInfo)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            result = m_prgMng.RemoveScenarioUnitObjectInfo(searchInfo);

            if (result.IsResultSuccess)
            {
                // Follows the same commit-or-defer rule as the non-user path of
                // SetScenarioUnitObjectInfo. No undo event is recorded.
                if (!m_isSuspendDBAccept)
                {
                    int revision = m_prgMng.CommitChanges();
                    m_operateMng.UpdateLastRevision(revision);
                }
                else
                {
                    m_isNeedDBAccept = true;
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                
                if (m_isSuspendDBAccept)
                {
                    m_isNeedDBAccept = false;
                }
            }

            return result;
        }

        public AuthAppResult RemoveChildScenarioUnitObjectInfo(long parentId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            m_prgMng.InitRollbackInfo(ObjectType.Unknown);

            result = m_prgMng.RemoveChildScenarioUnitObjectInfo( parentId );

            if (result.IsResultSuccess)
            {
                // Removes the children of parentId under the same commit, defer and rollback rules
                // as RemoveScenarioUnitObjectInfo.
                if (!m_isSuspendDBAccept)
                {
                    int revision = m_prgMng.CommitChanges();
                    m_operateMng.UpdateLastRevision(revision);
                }
                else
                {
                    m_isNeedDBAccept = true;
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                
                if (m_isSuspendDBAccept)
                {
                    m_isNeedDBAccept = false;
                }
            }

            return result;
        }

        public AuthAppResult EditObject(IAssetObject editObj , AuthAppUIType uiType)
        {
            // Always returns Success. Its only effect is the OBJECT_EDITED broadcast, which also
            // flushes the queued lists first.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            SendBCEvent( BC_CODE.OBJECT_EDITED, editObj.ObjectType, editObj.ID , uiType);

            return result;
        }

        private void BCThread_m_bcCompletionEvent(BC_CODE bcCode, AuthAppUIType uiType, ArrayList objInfoList)
        {
            foreach (ObjectInfo objInfo in objInfoList)
            {
                // Only a ProjectInfo entry triggers completion work. Other codes leave the handler
                // registered for later broadcasts.
                if ( ObjectType.ProjectInfo == objInfo.ObjectType )
                {
                    if (BC_CODE.OBJECT_ADDED == bcCode)
                    {
                        NewProjectCompletion(objInfo);
                        // Unregistering makes the completion run once, and break stops the scan of
                        // the remaining entries.
                        m_bcThread.UnRegisterBCCompletionHandler(m_bcCompletionHandler);
                        break;
                    }
                    else if (BC_CODE.OBJECT_ACTIVATED == bcCode)
                    {
                        LoadProjectCompletion(objInfo);
                        m_bcThread.UnRegisterBCCompletionHandler(m_bcCompletionHandler);
                        break;
                    }
                }
            }
        }

        private void NewProjectCompletion(ObjectInfo objInfo)
        {
            // The new project is saved to m_saveFilePath. On failure the error is logged and the
            // state is set to Updated; on success m_isClearEventAfterProjectUpdate is cleared.
            if( !m_prgMng.SaveProject(m_saveFilePath, true).IsResultSuccess )
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInSavingTheProjectFile" );
                m_prgMng.SetProjectState( ProjectState.Updated );
            }
            else
            {
                m_isClearEventAfterProjectUpdate = false;
            }
        }

        private void LoadProjectCompletion(ObjectInfo objInfo)
        {
            // A pending save runs once and its flag is reset. The state becomes Open whatever the
            // save returned.
            if (m_isNeedSaveProject)
            {
                SaveProject(m_iApp.ProjectFilePath);
                m_isNeedSaveProject = false;
            }

            m_prgMng.SetProjectState( ProjectState.Open );
        }

        private void BCThread_m_bcQueueCompletionEvent()
        {
            // Runs when the broadcast queue completes. Only then is undo/redo enabled and the
            // change announced.
            m_CanUndoRedo = true;
            SendUndoRedoStateChangedEvent();
        }

        public ConvertTime CheckPLMarkIsIPicture( QuareTor.Objects.BD.PlayList.PlayListMarkData playListMark , uint markTimeStamp )
        {
            StreamEditorEngine engine = new StreamEditorEngine( m_prgMng );
            // The result comes from the static StreamCheckRoutine, given the mark, its time stamp
            // and m_prgMng.
            return StreamCheckRoutine.CheckPLMarkIsIPicture( playListMark, markTimeStamp , m_prgMng );
        }

        // Import BDN File
        public AuthAppResult ImportBDNFile( IAssetObject parentFolder , string fileName , AuthAppUIType uiType )
        {
            if( !m_prgMng.EnableUpdateDB )
            {
                return ProjectDBStateErrorProc();
            }

            m_prgMng.InitRollbackInfo(ObjectType.Unknown);
            // Generation-0 collections run both before and after the import.
            GC.Collect(0);

            DataEditorEngine engine = new DataEditorEngine( m_prgMng );
            // As EncodeAsset does, the user is asked where the imported PG's ES file goes.
            engine.IsInquirySavePath = true;

            ArrayList objInfoList = new ArrayList();
            Folder createFolder = null;

            // parentFolder must not be null because its ID is read here. The engine fills
            // objInfoList with the imported objects and returns the folder it created.
            AuthAppResult result = engine.ImportBDNFile( parentFolder.ID , fileName , objInfoList , out createFolder );

            if ( result.IsResultSuccess)
            {
                m_prgMng.AcceptChanges();
                // After accepting the import, ClearEvent runs before the two OBJECT_ADDED
                // broadcasts. These announce the created folder first and then the imported
                // objects.
                ClearEvent();
                SendBCEvent( BC_CODE.OBJECT_ADDED , createFolder.ObjectType , createFolder.ID , uiType );
                SendBCEvent( BC_CODE.OBJECT_ADDED , objInfoList , uiType );
            }
            else
            {
                // On failure the import is rolled back and discarded, and nothing is broadcast.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            GC.Collect(0);
            return result;
        }

    }
}
