/*
 * Adds and removes authoring objects such as play lists, play items, titles, movie objects, BD-J
 * objects and BD-J application entries, each inside one guarded change on m_prgMng. Each public
 * method first checks EnableUpdateDB, then calls InitRollbackInfo and hands the work to a newly
 * built StreamEditorEngine, ScenarioEditorEngine or DataEditorEngine. On success it reads
 * Revision, commits, logs an event in m_operateMng with the old and new revisions, and broadcasts
 * through SendBCEvent. On failure it calls RollBackSequence and then DiscardChanges. Removal runs
 * RemoveObject, then MakeRemovableObjectInfoList and DispatchRemoveProc, then logs the events and
 * fills the member broadcast lists, which are sent at once or held while an event sequence is
 * running.
 */
using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Common.Error;
using QuareTor.Client.ProjectManager;
using QuareTor.UI.Common;
using QuareTor.Engine.Menu;
using QuareTor.Engine.SubTitle;
using QuareTor.Engine.Data;
using QuareTor.Engine.Stream;
using QuareTor.Engine.Scenario;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.External.SimulatorDataEngine;

namespace QuareTor.Client.EventManager
{
    public partial class EventMng
    {
        /// <summary>
        /// Creates a play list under parentFolderId, then puts the chosen clip and selection
        /// indices into the play item found through the returned id. The whole thing is one commit,
        /// one Add event and one broadcast. The event and broadcast carry treeObjID, not plsID, so
        /// listeners see the tree node rather than the play list record.
        /// </summary>
        public AuthAppResult AddPlayListAutomatically(
            AuthAppUIType uiType, 
            long parentFolderId, 
            IAssetObject clipInfoInfo, 
            ArrayList selIdxListList)
        {
            // When the project database may not be updated, the method returns the error result
            // before InitRollbackInfo runs, so no rollback state is created and no engine is
            // touched.
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // RollBackSequence用に、パスの情報を取得しておく
            m_prgMng.InitRollbackInfo(ObjectType.PlayList);

            // Both ids start at -1 and are filled through ref by AddPlayList; treeObjID is the id
            // that later goes into the event log and broadcast.
            long treeObjID = -1;
            long plsID = -1;
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // The second argument is -1 here, while AddRefObjectByBDJO passes an id taken from the
            // BDJO import request in that position.
            AuthAppResult RtnRes = streamEditorEngine.AddPlayList(parentFolderId, -1, ref treeObjID, ref plsID);
            if (!RtnRes.IsResultSuccess)
            {
                // Every failure path in this file calls RollBackSequence first and then
                // DiscardChanges, which undoes the sequence whose path information
                // InitRollbackInfo captured above.
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                return RtnRes;
            }
            // The id that AddPlayList returned in plsID is used as a play item id. The explicit
            // cast throws InvalidCastException if a non-null object of another type comes back.
            PlayItem playItem = (PlayItem)m_prgMng.GetPlayItem(plsID);
            if (playItem == null)
            {
                RtnRes.Code = AuthAppResultCode.Error;
                return RtnRes;
            }

            // アセットを登録場所に移動
            RtnRes = streamEditorEngine.AddClipToPlayItem(playItem, 0, clipInfoInfo, selIdxListList);
            if (RtnRes.IsResultSuccess)
            {
                // Revision must be read before CommitChanges, because the commit returns the new
                // revision; the pair (oldRev, newRev) is stored with the event.
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                // The null argument is the event parameter; the Add methods in this file never
                // attach one, while the remove path passes each ObjectInfo's Param.
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.PlayList, // objType
                    treeObjID, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.PlayList, treeObjID, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return RtnRes;
        }

        /// <summary>
        /// Inserts a new play item at playItemIdx in playListId and fills it with the chosen clip.
        /// The rollback info is keyed to PlayList, but the event and broadcast are typed PlayItem
        /// and carry the new item's id.
        /// </summary>
        public AuthAppResult AddPlayItemAutomatically(
            AuthAppUIType uiType, 
            long playListId, 
            int playItemIdx, 
            IAssetObject clipInfoInfo, 
            ArrayList selIdxListList)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // RollBackSequence用に、パスの情報を取得しておく
            m_prgMng.InitRollbackInfo(ObjectType.PlayList);

            // Set through ref by AddPlayItem; the new play item is then looked up with it and also
            // used as the event and broadcast id.
            long assignPlayItemID = -1;
            StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
            // playItemIdx is passed through unchanged, so any range check on the insert position
            // happens inside StreamEditorEngine.AddPlayItem.
            AuthAppResult RtnRes = streamEditorEngine.AddPlayItem(playListId, playItemIdx, ref assignPlayItemID);
            if (!RtnRes.IsResultSuccess)
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
                return RtnRes;
            }
            // The same cast rule applies here: a null lookup returns Error, while an object that
            // is not a PlayItem throws.
            PlayItem playItem = (PlayItem)m_prgMng.GetPlayItem(assignPlayItemID);
            if (playItem == null)
            {
                RtnRes.Code = AuthAppResultCode.Error;
                return RtnRes;
            }

            // アセットを登録場所に移動
            RtnRes = streamEditorEngine.AddClipToPlayItem(playItem, 0, clipInfoInfo, selIdxListList);
            
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();

                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.PlayItem, // objType
                    assignPlayItemID, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.PlayItem, assignPlayItemID, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return RtnRes;
        }
    
        /// <summary>
        /// titleId is an output filled by ScenarioEditorEngine.AddTitle, and isHDMV is passed
        /// straight to it. The id reaches the caller whether or not the add succeeded, so callers
        /// should only trust it when the result is a success.
        /// </summary>
        public AuthAppResult AddTitle(bool isHDMV, AuthAppUIType uiType, ref long titleId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            m_prgMng.InitRollbackInfo(ObjectType.Title);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddTitle(isHDMV, ref titleId);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.Title, // objType
                    titleId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.Title, titleId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Adds a movie object with no parent id. The overload below does the same under
        /// parentObjectId, and both log an Add of MovieObject with the id the engine assigned.
        /// </summary>
        public AuthAppResult AddMovieObject(AuthAppUIType uiType, ref long movieObjectId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }
            
            m_prgMng.InitRollbackInfo(ObjectType.MovieObject);
            
            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddMovieObject(ref movieObjectId);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.MovieObject, // objType
                    movieObjectId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.MovieObject, movieObjectId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Same sequence as the parameterless overload; the only difference is that parentObjectId
        /// is forwarded to the engine.
        /// </summary>
        public AuthAppResult AddMovieObject(
            long parentObjectId, 
            AuthAppUIType uiType, 
            ref long movieObjectId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            m_prgMng.InitRollbackInfo(ObjectType.MovieObject);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddMovieObject(
                parentObjectId, ref movieObjectId);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.MovieObject, // objType
                    movieObjectId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.MovieObject, movieObjectId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Registers movieObjectId as a child of the object given by objectType and objectId. The
        /// change is logged and broadcast as an Update of that parent object, not as an Add of the
        /// movie object. Rollback info is keyed to the parent's type.
        /// </summary>
        public AuthAppResult SetMovieObjectToIndex(
            ObjectType objectType,
            long objectId,
            long movieObjectId,
            AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }
            
            // The rollback key comes from the caller here, unlike the Add methods, which pass a
            // fixed type.
            m_prgMng.InitRollbackInfo(objectType);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.RegisterChildMovieObject(
                objectType,
                objectId,
                movieObjectId);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Update, // evType 
                    uiType, // uiType
                    objectType, // objType
                    objectId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_UPDATED, objectType, objectId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }
        
        /// <summary>
        /// Adds a BD-J object under parentObjectId and logs an Add event with the id the engine
        /// assigned; only parentObjectId and bdjoId reach the engine.
        /// </summary>
        public AuthAppResult AddBDJObject(
            long parentObjectId, 
            int bdid, 
            AuthAppUIType uiType, 
            ref long bdjoId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);

            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddBDJObject(
                parentObjectId, ref bdjoId);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.BDJObject, // objType
                    bdjoId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.BDJObject, bdjoId, uiType);
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Adds a BD-J application under parentObjectId. The engine may also report a BD-J object
        /// it changed, and that object gets an extra Update event and broadcast with the same
        /// revision pair.
        /// </summary>
        public AuthAppResult AddBDJApplication(
            long parentObjectId,
            AuthAppUIType uiType,
            ref long assignedId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }
            m_prgMng.InitRollbackInfo(ObjectType.BDJApplication);
            // Filled by the engine with the BD-J object it changed; the test below compares it
            // with DefinedId.Unknown, not with this -1 starting value.
            long updateBDJOID = -1;
            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddBDJApplication(
                parentObjectId,
                ref assignedId,
                ref updateBDJOID);
            if (RtnRes.IsResultSuccess)
            {
                // This runs before Revision is read and before CommitChanges, so the project-info
                // change goes into the same commit and the same revision step as the new
                // application.
                m_prgMng.UpdateProjectInfoOrganizationID();
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.BDJApplication, // objType
                    assignedId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.BDJApplication, assignedId, uiType);
                // Example: if the engine returns assignedId 12 and updateBDJOID 4, the log gets
                // Add(BDJApplication 12) and then Update(BDJObject 4), both with the same oldRev
                // and newRev, and two broadcasts follow in that order.
                if (!updateBDJOID.Equals((long)DefinedId.Unknown))
                {
                    m_operateMng.AddEvent(
                        EventType.Update, // evType 
                        uiType, // uiType
                        ObjectType.BDJObject, // objType
                        updateBDJOID, // objectID
                        null,
                        oldRev,
                        newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, updateBDJOID, uiType);
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Works like AddBDJApplication for a profile entry, including the extra Update of an
        /// affected BD-J object, but it does not call UpdateProjectInfoOrganizationID before
        /// committing.
        /// </summary>
        public AuthAppResult AddBDJApplicationProfileInfo(
            long parentObjectId,
            AuthAppUIType uiType,
            ref long assignedId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }
            m_prgMng.InitRollbackInfo(ObjectType.BDJProfile);
            // Output slot for the BD-J object the engine changed; only a value other than
            // DefinedId.Unknown triggers the second event.
            long updateBDOID = -1;
            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddBDJApplicationProfileInfo(
                parentObjectId,
                ref assignedId,
                ref updateBDOID);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.BDJProfile, // objType
                    assignedId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.BDJProfile, assignedId, uiType);
                if (!updateBDOID.Equals((long)DefinedId.Unknown))
                {
                    m_operateMng.AddEvent(
                        EventType.Update, // evType 
                        uiType, // uiType
                        ObjectType.BDJObject, // objType
                        updateBDOID, // objectID
                        null,
                        oldRev,
                        newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, updateBDOID, uiType);
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Works like AddBDJApplicationProfileInfo for an application name entry: an Add of
        /// BDJApplicationName, plus an Update of the affected BD-J object when the engine reports
        /// one.
        /// </summary>
        public AuthAppResult AddBDJApplicationNameInfo(
            long parentObjectId,
            AuthAppUIType uiType,
            ref long assignedId)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }
            m_prgMng.InitRollbackInfo(ObjectType.BDJApplicationName);
            long updateBDOID = -1;
            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            AuthAppResult RtnRes = scenarioEditorEngine.AddBDJApplicationNameInfo(
                parentObjectId,
                ref assignedId,
                ref updateBDOID);
            if (RtnRes.IsResultSuccess)
            {
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                m_operateMng.AddEvent(
                    EventType.Add, // evType 
                    uiType, // uiType
                    ObjectType.BDJApplicationName, // objType
                    assignedId, // objectID
                    null,
                    oldRev,
                    newRev);
                SendBCEvent(BC_CODE.OBJECT_ADDED, ObjectType.BDJApplicationName, assignedId, uiType);
                if (!updateBDOID.Equals((long)DefinedId.Unknown))
                {
                    m_operateMng.AddEvent(
                        EventType.Update, // evType 
                        uiType, // uiType
                        ObjectType.BDJObject, // objType
                        updateBDOID, // objectID
                        null,
                        oldRev,
                        newRev);
                    SendBCEvent(BC_CODE.OBJECT_UPDATED, ObjectType.BDJObject, updateBDOID, uiType);
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Imports a BDJO file under parentId and then creates the jar, font and play list objects
        /// the import asked for. Everything shares one rollback sequence and one commit, so a
        /// failure in either step undoes all of it. All added objects are reported in a single
        /// batched event and broadcast.
        /// </summary>
        public AuthAppResult ImportBDJOFile(
            long parentId, 
            string filePath, 
            long bdid, 
            AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }
            m_prgMng.InitRollbackInfo(ObjectType.BDJObject);
            ScenarioEditorEngine scenarioEditorEngine = new ScenarioEditorEngine(m_prgMng);
            // Collects ObjectInfo entries for every object created; the import adds its own
            // entries, and AddRefObjectByBDJO appends the referenced objects to the same list.
            ArrayList addedList = new ArrayList();
            ScenarioEditorEngine.CreateReqInfo createReqInfo = new ScenarioEditorEngine.CreateReqInfo();
            AuthAppResult RtnRes = scenarioEditorEngine.ImportBDJOFile(
                parentId,
                filePath,
                bdid,
                ref addedList,
                out createReqInfo);

            // add reference objects
            if (RtnRes.IsResultSuccess)
            {
                // Runs only after a successful import; its result replaces RtnRes, so a failed
                // referenced-object creation sends the whole import down the rollback branch.
                RtnRes = AddRefObjectByBDJO(ref addedList, createReqInfo);
            }

            if (RtnRes.IsResultSuccess)
            {
                // As in AddBDJApplication, this runs before the revision is read so that its
                // change is part of the same commit.
                m_prgMng.UpdateProjectInfoOrganizationID();
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                ArrayList addedEventList = new ArrayList();
                ArrayList addedBCEventParamsList = new ArrayList();
                // Each added object gets its own BCEventParams with reason Changed and tag
                // "BDJOImport". The same instance is stored on objInfo.Param and at the matching
                // index of addedBCEventParamsList, so both lists stay in step.
                foreach (ObjectInfo objInfo in addedList)
                {
                    BCEventParams bcEventParams = new BCEventParams(BCEventReason.Changed, "BDJOImport");
                    objInfo.Param = bcEventParams;
                    addedBCEventParamsList.Add(bcEventParams);
                    addedEventList.Add(objInfo);
                }
                // Clears only this method's local list; the entries now live in addedEventList.
                addedList.Clear();
                // If the import committed without adding any object, the revision still advances,
                // but no event is logged and nothing is broadcast.
                if (addedEventList.Count > 0)
                {
                    m_operateMng.AddEvent(
                        EventType.Add, // evType 
                        uiType, // uiType
                        addedEventList,
                        addedBCEventParamsList,
                        oldRev,
                        newRev);
                    SendBCEvent(
                        BC_CODE.OBJECT_ADDED, 
                        addedEventList,
                        uiType);
                }
            }
            else
            {
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }
            return RtnRes;
        }

        /// <summary>
        /// Creates the objects a BDJO import asked for: one virtual Jar asset per jar BD ID, then
        /// one OpenType font asset when a font is required, then one play list per play list BD ID.
        /// It stops at the first failure and returns that result, and objects already added stay in
        /// addedList for the caller's rollback. It starts as Success, so a request that needs
        /// nothing returns Success without touching any engine.
        /// </summary>
        private AuthAppResult AddRefObjectByBDJO(
            ref ArrayList addedList, 
            ScenarioEditorEngine.CreateReqInfo createReqInfo)
        {
            AuthAppResult RtnRes = new AuthAppResult(AuthAppResultCode.Success);

            // make jar asset
            if (createReqInfo.JarBDIDs.Count > 0 || createReqInfo.IsNecessaryCreateFont)
            {
                DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);

                foreach (long id in createReqInfo.JarBDIDs)
                {
                    long assignedId = -1;
                    // Each jar is a virtual asset with parent -1L of type Folder, and the BD ID
                    // from the request is passed as its id argument; the assigned id goes into the
                    // added list.
                    RtnRes = dataEditorEngine.AddVirtualAsset(
                        -1L,
                        ObjectType.Folder,
                        ObjectType.Jar,
                        CodingType.Jar,
                        id, 
                        ref assignedId);
                    if (!RtnRes.IsResultSuccess)
                    {
                        // Breaking here keeps the failing result, so the font and play list steps
                        // below are skipped by their success checks.
                        break;
                    }
                    ObjectInfo tmpObjInfo = new ObjectInfo(ObjectType.Jar, assignedId);
                    addedList.Add(tmpObjInfo);
                }

                // make font file
                if (RtnRes.IsResultSuccess && createReqInfo.IsNecessaryCreateFont)
                {
                    long assignedId = -1;
                    // The font asset uses the file-name id from the request and is created only if
                    // every jar succeeded. Its failure result falls through to the play list check
                    // below.
                    RtnRes = dataEditorEngine.AddVirtualAsset(
                        -1L,
                        ObjectType.Folder,
                        ObjectType.Font,
                        CodingType.Font_OpenType,
                        createReqInfo.CreateFontFileNameID,
                        ref assignedId);
                    if (RtnRes.IsResultSuccess)
                    {
                        ObjectInfo tmpObjInfo = new ObjectInfo(ObjectType.Font, assignedId);
                        addedList.Add(tmpObjInfo);
                    }
                }
            }

            // make play list
            if (RtnRes.IsResultSuccess && createReqInfo.PlayListBDIDs.Count > 0)
            {
                StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);

                // The play list ids are read as int. Each AddPlayList call passes -2 as the
                // parent, which differs from the -1 used for assets above, and the BD ID from the
                // request goes in the second position.
                foreach (int id in createReqInfo.PlayListBDIDs)
                {
                    long tempTreeObjId = -1;
                    long tempPlayListId = -1;
                    RtnRes = streamEditorEngine.AddPlayList(
                        -2, 
                        id, 
                        ref tempTreeObjId, 
                        ref tempPlayListId);
                    if (!RtnRes.IsResultSuccess)
                    {
                        break;
                    }
                    // As in AddPlayListAutomatically, the tree object id rather than the play list
                    // id is what gets recorded for events and broadcasts.
                    ObjectInfo tempObjInfo = new ObjectInfo(ObjectType.PlayList, tempTreeObjId);
                    addedList.Add(tempObjInfo);
                }
            }
            return RtnRes;
        }

        /// <summary>
        /// Tries to remove each selected object, then runs the stream-engine and data-engine
        /// removals over the same list. It stops at the first failure and returns that result, so
        /// the caller must roll back. It starts as SystemError, so an empty list reaches neither
        /// engine and fails. Titles, movie objects and BD-J objects are removed here only: they
        /// are taken out of the list the engines get (the data engine removes none of them).
        /// </summary>
        private AuthAppResult DispatchRemoveProc(
            ArrayList removeObjectInfoList,
            Hashtable relatedInfo,
            ArrayList removeAssetBcList,
            ArrayList removeFolderBcList,
            ArrayList updateBcList,
            AuthAppUIType uiType)
        {
            AuthAppResult RtnRes = new AuthAppResult(AuthAppResultCode.Error);
            bool bInvokeRemoveObject = true;

            // The loop runs over a clone because the Title, MovieObject and BDJObject cases remove
            // items from removeObjectInfoList. Changing an ArrayList while a foreach runs over it
            // makes the enumerator throw InvalidOperationException.
            foreach (IAssetObject obj in (ArrayList)removeObjectInfoList.Clone())
            {
                // This is reset for each object; true means the object was handled in this loop
                // and must be recorded in removeAssetBcList, or must stop the loop if it failed.
                bInvokeRemoveObject = true;

                switch (obj.ObjectType)
                {
                    case ObjectType.Folder:
                        // In the LIB, NMLib and SubTitleStreamResource UIs a folder is not removed
                        // here; it stays in the list for the engines. In any other UI,
                        // RemoveFolder removes it here and it is recorded in removeAssetBcList,
                        // while it also stays in the list given to the engines.
                        if (uiType == AuthAppUIType.LIB || uiType == AuthAppUIType.NMLib)
                        {
                            bInvokeRemoveObject = false;
                            RtnRes.Code = AuthAppResultCode.Success;
                        }
                        else if (uiType == AuthAppUIType.SubTitleStreamResource)
                        {
                            bInvokeRemoveObject = false;
                            RtnRes.Code = AuthAppResultCode.Success;
                        }
                        else
                        {
                            RtnRes = m_prgMng.RemoveFolder(obj.ID);
                        }
                        break;
                    // Example: with the list [Title 5, PlayList 9], Title 5 is removed here,
                    // recorded in removeAssetBcList and taken out of the list, and PlayList 9 only
                    // sets Success, so the engines receive [PlayList 9].
                    case ObjectType.Title:
                        RtnRes = RemoveTitle(obj.ID);
                        removeObjectInfoList.Remove(obj);
                        break;                
                    case ObjectType.MovieObject:
                        RtnRes = RemoveMovieObject(obj.ID);
                        removeObjectInfoList.Remove(obj);
                        break;               
                    case ObjectType.BDJObject:
                        RtnRes = RemoveBDJObject(obj.ID);
                        removeObjectInfoList.Remove(obj);
                        break;
                    case ObjectType.PlayList:
                    case ObjectType.PlayItem:
                    case ObjectType.PlayListMarkData:
                    case ObjectType.ClipInfo:
                    case ObjectType.VMClock:
                    case ObjectType.Font:
                    case ObjectType.Jar:
                    case ObjectType.StillImage:
                    case ObjectType.Audio:
                    case ObjectType.Video:
                    case ObjectType.Sound:
                    case ObjectType.IG:
                    case ObjectType.PG:
                    case ObjectType.Asset_Other:

                    case ObjectType.Asset_Mpl:
                    case ObjectType.TextST:
                    case ObjectType.MovieObjectBDMV:
                    case ObjectType.Asset_M2TS:
                    case ObjectType.Asset_Jmf:
                    case ObjectType.Asset_Jmd:
                    case ObjectType.Asset_Prop:
                    case ObjectType.Asset_Prop_ReplaceResouce:
                    case ObjectType.Asset_Prop_SetupXml:
                    case ObjectType.Asset_Prop_CommandScript:
                    case ObjectType.Asset_Prop_FolderOption:
                    case ObjectType.Asset_Prop_FirmwareUpdate:
                    case ObjectType.Asset_Prop_AACScript:
                    case ObjectType.Asset_Prop_AACCompatibilityDefault:
                    case ObjectType.Asset_Prop_AACCompatibilityLong:
                    case ObjectType.Asset_Prop_AACCompatibilityNormal:
                    case ObjectType.Asset_Prop_BadNav:
                    case ObjectType.Asset_Prop_BadNavDefault:
                    case ObjectType.Asset_Prop_BDPlusAPI:
                    case ObjectType.Asset_Prop_StartupScript:
                    case ObjectType.Asset_Prop_UserGuide:
                    case ObjectType.Asset_Prop_Custom:
                        // These types are left entirely to the stream and data engines below;
                        // marking Success lets the loop go on to the next object without recording
                        // anything.
                        bInvokeRemoveObject = false;
                        RtnRes.Code = AuthAppResultCode.Success;
                        break;
                    default:
                        // Any type not listed here is an error, and because bInvokeRemoveObject is
                        // still true the loop breaks at the check below, so neither engine runs.
                        RtnRes.Code = AuthAppResultCode.Error;
                        break;
                }

                // Only objects removed in this loop are recorded in removeAssetBcList, and one
                // failed removal ends the loop with its result.
                if (bInvokeRemoveObject)
                {
                    if (RtnRes.IsResultSuccess)
                    {
                        ObjectInfo objInfo = new ObjectInfo(
                            obj.ObjectType, 
                            obj.ID);
                        removeAssetBcList.Add(objInfo);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // The stream engine runs first and the data engine second, each only if everything
            // before it succeeded. Both take the same lists by ref, so entries the stream engine
            // adds are still there when the data engine runs.
            if (RtnRes.IsResultSuccess)
            {
                StreamEditorEngine streamEditorEngine = new StreamEditorEngine(m_prgMng);
                RtnRes = streamEditorEngine.RemoveObject(
                    removeObjectInfoList,
                    relatedInfo,
                    ref removeAssetBcList,
                    ref removeFolderBcList,
                    ref updateBcList,
                    uiType);
            }
            if (RtnRes.IsResultSuccess)
            {
                DataEditorEngine dataEditorEngine = new DataEditorEngine(m_prgMng);
                RtnRes = dataEditorEngine.RemoveAsset(
                    removeObjectInfoList,
                    relatedInfo,
                    ref removeAssetBcList,
                    ref removeFolderBcList,
                    ref updateBcList);
            }
            return RtnRes;
        }

        /// <summary>
        /// Convenience overload that passes null as the parent object.
        /// </summary>
        public AuthAppResult RemoveObject(
            IAssetObject objectInfo,
            AuthAppUIType uiType)
        {
            return RemoveObject(objectInfo, null, uiType);
        }
        public AuthAppResult RemoveObject(
            IAssetObject objectInfo,
            IAssetObject parentObjectInfo,
            AuthAppUIType uiType)
        {
            if (!m_prgMng.EnableUpdateDB)
            {
                return ProjectDBStateErrorProc();
            }

            // These three lists collect what was removed or updated during the change; they are
            // turned into log events and broadcasts only after a successful commit.
            AuthAppResult RtnRes = new AuthAppResult(AuthAppResultCode.Error);
            ArrayList removeAssetBcList = new ArrayList();
            ArrayList removeFolderBcList = new ArrayList();
            ArrayList updateBcList = new ArrayList();

            ArrayList selectedObjectInfoList = new ArrayList();
            selectedObjectInfoList.Add(objectInfo);
            // MakeRemovableObjectInfoList can shrink selectedObjectInfoList and can add to
            // removeFolderBcList; the table it returns is passed to the engines as related
            // information.
            Hashtable removableObjectInfoTable = MakeRemovableObjectInfoList(
                selectedObjectInfoList, removeFolderBcList);
            if (selectedObjectInfoList != null
                && selectedObjectInfoList.Count == 0)
            {
                // If nothing is left to remove, the method returns Success before
                // InitRollbackInfo, so nothing is committed or logged. The cached dialog is
                // dropped only when no event sequence is running.
                if (!IsDuringEventSequence())
                {
                    ClearDeleteReferencedObjectDlg();
                }
                RtnRes.Code = AuthAppResultCode.Success;
                return RtnRes;
            }

            // This is a separate list for the dispatch step; after the commit,
            // MakeRemoveFolderObjectInfoList combines it with removeFolderBcList, which
            // MakeRemovableObjectInfoList filled above.
            ArrayList removeFolderEventList = new ArrayList();

            // Rollback info is keyed to the selected object's type, even though the removal can
            // reach objects of other types.
            m_prgMng.InitRollbackInfo(objectInfo.ObjectType);
                      
            RtnRes = DispatchRemoveProc(
                selectedObjectInfoList,
                removableObjectInfoTable,
                removeAssetBcList, 
                removeFolderEventList, 
                updateBcList, 
                uiType);

            if (RtnRes.IsResultSuccess)
            {
                // As in the add methods, the organization id update happens before the revision is
                // read, so it belongs to the same commit.
                m_prgMng.UpdateProjectInfoOrganizationID();
                int oldRev = m_prgMng.Revision;
                int newRev = m_prgMng.CommitChanges();
                MakeRemoveFolderObjectInfoList(removeFolderEventList, removeFolderBcList);
                // This writes the events in priority order; the next call copies the same entries
                // into the member broadcast lists, which hold them until they are sent.
                AddRemoveEventList(
                    updateBcList, 
                    removeAssetBcList, 
                    removeFolderEventList, 
                    oldRev, 
                    newRev, 
                    uiType);
                AddRemoveBCList(
                    updateBcList, 
                    removeAssetBcList, 
                    removeFolderEventList);

                // During an event sequence the broadcasts stay in the member lists and only the UI
                // type is saved in m_uiType, so a later send can use it. Otherwise they are sent
                // at once with this call's uiType.
                if (IsDuringEventSequence())
                {
                    m_uiType = uiType;
                }
                else
                {
                    SendRemoveBCEventList(uiType);
                }
            }
            else
            {
                // On failure the cached dialog is always dropped, unlike the empty-selection case,
                // and then the usual rollback and discard run.
                ClearDeleteReferencedObjectDlg();
                m_prgMng.RollBackSequence();
                m_prgMng.DiscardChanges();
            }

            return RtnRes;
        }

        /// <summary>
        /// Logs events in a fixed order: normal updates first, then asset removals, then folder
        /// removals, and last the updates that IsLowPriorityUpdateEvent marks. Example: with
        /// updates [PlayItem 3, Title 1] and asset removals [ClipInfo 7], the order is Update(Title
        /// 1), Remove(ClipInfo 7), then Update(PlayItem 3). Each event carries the entry's Param
        /// and the shared revision pair.
        /// </summary>
        private void AddRemoveEventList(
            ArrayList updateEventList,
            ArrayList removeAssetEventList,
            ArrayList removeFolderEventList,
            int oldRev,
            int newRev,
            AuthAppUIType uiType)
        {
            ArrayList updateLowPriorityEventList = new ArrayList();
            foreach (ObjectInfo updateObj in updateEventList)
            {
                if (IsLowPriorityUpdateEvent(updateObj, removeAssetEventList))
                {
                    updateLowPriorityEventList.Add(updateObj);
                }
                else
                {
                    m_operateMng.AddEvent(EventType.Update, uiType, updateObj.ObjectType, updateObj.ObjectID, updateObj.Param, oldRev, newRev);
                }
            }
            foreach (ObjectInfo removeAssetObj in removeAssetEventList)
            {
                m_operateMng.AddEvent(EventType.Remove, uiType, removeAssetObj.ObjectType, removeAssetObj.ObjectID, removeAssetObj.Param, oldRev, newRev);
            }
            foreach (ObjectInfo removeFolderObj in removeFolderEventList)
            {
                m_operateMng.AddEvent(EventType.Remove, uiType, removeFolderObj.ObjectType, removeFolderObj.ObjectID, removeFolderObj.Param, oldRev, newRev);
            }
            foreach (ObjectInfo updateLowPriorityObj in updateLowPriorityEventList)
            {
                m_operateMng.AddEvent(EventType.Update, uiType, updateLowPriorityObj.ObjectType, updateLowPriorityObj.ObjectID, updateLowPriorityObj.Param, oldRev, newRev);
            }
        }

        /// <summary>
        /// Copies the three lists into the member lists m_updateBcList, m_removeAssetBcList and
        /// m_removeFolderBcList, which keep growing until they are sent. Each IAssetObject entry
        /// becomes a new ObjectInfo with its type and ID, and each ObjectInfo entry is added as the
        /// same instance. Null entries and entries of any other type are skipped without an error.
        /// </summary>
        private void AddRemoveBCList(
            ArrayList updateBcList,
            ArrayList removeAssetBcList,
            ArrayList removeFolderBcList)
        {
            for (int i=0; i < updateBcList.Count; i++)
            { 
                object tempObj = updateBcList[i];
                ObjectInfo updateObjInfo = null;
                if (tempObj is IAssetObject)
                {
                    IAssetObject tempAssetObj = (IAssetObject)tempObj;
                    updateObjInfo = new ObjectInfo(tempAssetObj.ObjectType, tempAssetObj.ID);
                }
                else if (tempObj is ObjectInfo)
                {
                    updateObjInfo = (ObjectInfo)tempObj;
                }
                if (updateObjInfo != null)
                {
                    m_updateBcList.Add(updateObjInfo);
                }
            }
            for (int i=0; i < removeAssetBcList.Count; i++)
            { 
                object tempObj = removeAssetBcList[i];
                ObjectInfo removeAssetObjInfo = null;
                if (tempObj is IAssetObject)
                {
                    IAssetObject tempAssetObj = (IAssetObject)tempObj;
                    removeAssetObjInfo = new ObjectInfo(tempAssetObj.ObjectType, tempAssetObj.ID);
                }
                else if (tempObj is ObjectInfo)
                {
                    removeAssetObjInfo = (ObjectInfo)tempObj;
                }
                if (removeAssetObjInfo != null)
                {
                    m_removeAssetBcList.Add(removeAssetObjInfo);
                }
            }
            for (int i=0; i < removeFolderBcList.Count; i++)
            { 
                object tempObj = removeFolderBcList[i];
                ObjectInfo removeFolderObjInfo = null;
                if (tempObj is IAssetObject)
                {
                    IAssetObject tempAssetObj = (IAssetObject)tempObj;
                    removeFolderObjInfo = new ObjectInfo(tempAssetObj.ObjectType, tempAssetObj.ID);
                }
                else if (tempObj is ObjectInfo)
                {
                    removeFolderObjInfo = (ObjectInfo)tempObj;
                }
                if (removeFolderObjInfo != null)
                {
                    m_removeFolderBcList.Add(removeFolderObjInfo);
                }
            }
        }

        /// <summary>
        /// Returns true only for a PlayItem update when the removal list holds at least one
        /// ClipInfo, whether or not the clip is related to that play item. Example: Update(PlayItem
        /// 3) with removals [Jar 2] gives false, and with [Jar 2, ClipInfo 7] gives true.
        /// </summary>
        private bool IsLowPriorityUpdateEvent(ObjectInfo updateObj, ArrayList removeObjList)
        {
            bool ret = false;
            if (ObjectType.PlayItem == updateObj.ObjectType)
            {
                foreach(ObjectInfo removeObj in removeObjList)
                {
                    if (ObjectType.ClipInfo == removeObj.ObjectType)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates the dialog with m_prgMng only on first use and then returns the cached instance
        /// until ClearDeleteReferencedObjectDlg resets the field; the next call after that builds a
        /// new one.
        /// </summary>
        private DeleteReferencedObjectDlg GetDeleteReferencedObjectDlg()
        {
            if (m_deleteRefObjDlg == null)
            {
                m_deleteRefObjDlg = new DeleteReferencedObjectDlg(m_prgMng);
            }
            return m_deleteRefObjDlg;
        }

        /// <summary>
        /// Only drops the reference; the next GetDeleteReferencedObjectDlg call creates a new
        /// dialog.
        /// </summary>
        private void ClearDeleteReferencedObjectDlg()
        {
            m_deleteRefObjDlg = null;
        }
    }
}
