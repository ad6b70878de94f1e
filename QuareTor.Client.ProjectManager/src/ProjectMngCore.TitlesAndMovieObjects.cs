using System;
using System.IO;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Resource;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Objects.Layout;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using db = QuareTor.Database;
using obj = QuareTor.Objects.BD;

namespace QuareTor.Client.ProjectManager
{
    /// <summary>
    /// ProjectManager
    /// Provides functions for projects.
    /// </summary>
    /// <remarks>
    /// ProjectMngCore, ProjectMngAccess, ProjectMngIF
    /// </remarks>
    public partial class ProjectMngCore
    {
        #region Function
        #region Public
        /// <summary>
        /// Creates a new project.
        /// </summary>
        /// <param name="filePath">File path</param>
        /// <param name="projectInfo">Project information of DB description information</param>
        /// <returns>
        /// AppResult
        /// </returns>
        /// <remarks>
        /// If the path and the file name have multibyte characters, an error occurs in the server process and therefore
        /// a DB file cannot be created correctly. So, an error should be returned.
        /// In this case, the error shall be returned, but SQLite does not perform business logic separately, so it is
        /// not implemented here.
        /// </remarks>
        public AuthAppResult NewProject(string filePath, ProjectInfoAsset projectInfo)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try {

                //Create the DB environment.
                result = access.InitProjectDB();
                // Each set-up step stops at its first failure and returns that result. The project
                // may then be left partly initialised, because the steps already stored are not
                // undone.
                if (false == result.IsResultSuccess) {
                    return result;
                }

                //- Initialize the number of updates.
                RevisionAtOpenState = Revision;

                m_isDoneRedoUndoExclusionEvent = false;

                //- Unlock.
                SetProjectDBState(ProjectDBState.UpdatePermission);

                //- Set the newly created project information.
                result = this.SetProjectInfo(projectInfo, false);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                //- Create and register the initial information of the new
                //  project.
                LayoutLayerAsset layerLayout = new LayoutLayerAsset();
                result = this.SetLayoutLayer(layerLayout);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                InterleaveGroupingAsset intlvGrouping = new InterleaveGroupingAsset();
                // Each default asset gets its initial entries before it is stored, so the new
                // project starts with complete layout and package data.
                intlvGrouping.InitGroupEntry();
                result = this.SetInterleaveGroupingAsset(intlvGrouping);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                //- Package information.
                VirtualPackageAsset package = new VirtualPackageAsset();
                package.InitDirEntry();
                result = this.SetVirtualPackageAsset(package);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                //- Set the Binding Unit information.
                BindingUnitDataAsset bUnit = new BindingUnitDataAsset();
                bUnit.InitDirEntry();
                result = SetBindingUnitAsset(bUnit);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                //- Set the directory entry information.
                LayoutFileEntryListAsset layoutFileEntry = new LayoutFileEntryListAsset();
                layoutFileEntry.InitFileEntry();
                result = this.SetLayoutFileEntryListAsset(layoutFileEntry);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                LayoutVolumeAsset layoutVolume = new LayoutVolumeAsset();
                result = this.SetLayoutVolume(layoutVolume);
                if (false == result.IsResultSuccess) {
                    return result;
                }

                // InitCPS comes after the layout assets are stored.
                InitCPS();

                if (result.IsResultSuccess) {
                    // The state is first reset to None, then marked Updated, so a brand new
                    // project is treated as unsaved.
                    m_projectStateInfo.ProjectStateChanged(ProjectState.None);
                    this.SetProjectState(ProjectState.Updated);
                }

                m_isConverted = false;

            } catch (Exception ex) {

                // Any exception is turned into a project manager result code. The result keeps
                // whatever state it had at that point.
                result.Code = ConvertExceptionToPmngCode(ex);

            } 
            return result;
        }


        /// <summary>
        /// Creates an object of the title class.
        /// </summary>
        /// <returns>
        /// Object (title class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewTitle()
        {
            object result = null;

            // The IDs start at -1 so the catch block can return whatever was reserved before the
            // failure. Any ID not yet reserved is passed to the return calls as -1.
            long id = -1;
            int bdid = -1;

            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                // The title BDID is drawn from its own numbering sequence, separate from the
                // application ID sequence, and both are given back on failure.
                bdid = (int)GetNewId(NumberingType.TitleBDID);
                obj.Title title = new obj.Title(id, bdid, "Title#?");
                result = title;

            }
            catch (Exception) {
                // On failure, null is returned, so callers must check for null. This is the same
                // result as when the DB cannot be updated.
                ReturnUsedId(id);
                ReturnUsedTitleBDID(bdid);
            }

            return result;
        }

        /// <summary>
        /// Creates an object of the Movie Object class.
        /// </summary>
        /// <returns>
        /// Object (Movie Object class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewMovieObject()
        {
            object result = null;
            long id = -1;
            long ncid = -1;
            int bdid = -1;

            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                // A movie object takes two application IDs, one for itself and one for its
                // navigation command list. Both are given back if construction fails.
                id = GetNewId(NumberingType.ApplicationId);
                ncid = GetNewId(NumberingType.ApplicationId);
                bdid = (int)GetNewId(NumberingType.MovieObjectBDID);
                string name = "MO#?";
                obj.NaviCmdList naviCmdList = new obj.NaviCmdList(ncid, "NavigationCommand");
                obj.MovieObject mo = new obj.MovieObject(id, bdid, name);
                mo.NaviCmdList = naviCmdList;
                // The command list records its owning movie object so the two can be linked again
                // when stored.
                mo.NaviCmdList.ParentObjectID = id;
                result = mo;
            }
            catch {
                ReturnUsedId(id);
                ReturnUsedId(ncid);
                ReturnUsedMovieObjectBDID(bdid);
            }

            return result;
        }

        /// <summary>
        /// Creates an object of the BDJ Object class.
        /// </summary>
        /// <returns>
        /// Object (BDJ Object)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewBDJObject()
        {
            object result = null;
            long id = -1;
            long bdid = -1;

            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                bdid = GetNewId(NumberingType.BDJObjectBDID);
                string name = "BDJO#?";
                obj.BDJObject bdjo = new obj.BDJObject(id, bdid, name);
                result = bdjo;
            }
            catch {
                ReturnUsedId(id);
                ReturnUsedBDJObjectBDID(bdid);
            }

            return result;
        }

        /// <summary>
        /// Creates an object of the BD-J Application class.
        /// </summary>
        /// <returns>
        /// Object (BD-J Application class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewBDJApplication()
        {
            object result = null;
            long id = -1;
            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                string name = "BDJApplication#?";
                obj.BDJApplication bdJApp = new obj.BDJApplication(id, name);
                result = bdJApp;
            }
            catch {
                ReturnUsedId(id);
            }

            return result;
        }

        /// <summary>
        /// Creates an object of the BD-J Application Profile class.
        /// </summary>
        /// <returns>
        /// Object (BD-J Application Profile class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewBDJApplicationProfile()
        {
            object result = null;
            long id = -1;
            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                string name = "BDJApplicationProfile#?";
                obj.BDJApplicationProfileInfo bdJAppProfileInfo = new obj.BDJApplicationProfileInfo(id, name);
                result = bdJAppProfileInfo;
            }
            catch {
                ReturnUsedId(id);
            }

            return result;
        }

        /// <summary>
        /// Creates an object of the BD-J Application Name class.
        /// </summary>
        /// <returns>
        /// Object (BD-J Application Name class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// To set the language code, the base of the project.
        /// </remarks>
        public object NewBDJApplicationName()
        {
            object result = null;
            long id = -1;

            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                string name = "BDJApplicationName#?";
                obj.BDJApplicationNameInfo bdJAppNameInfo = new obj.BDJApplicationNameInfo(id, name);
                result = bdJAppNameInfo;

                //<<Set the specified language code>>
                //NewBDJApplicationName() is performed and afterwards, when UpdatePrim() without setting language code
                //BDJApplicationName has been performed, a error (BD-J Application name is empty) will occur.
                //(For when the system language code was not set.)

                if (result is obj.BDJApplicationNameInfo) {
                    db.ProjectDesc projectDesc = access.GetProjectInfo();
                    ((obj.BDJApplicationNameInfo)result).ApplicationLanguageCode = projectDesc.GetLanguageCode();
                }
            }
            catch {
                ReturnUsedId(id);
            }

            return result;
        }


        /// <summary>
        /// Create an object of the jar class.
        /// </summary>
        /// <param name="codingType">File coding method</param>
        /// <param name="isVirtual">Virtual or not</param>
        /// <param name="filePath">File path</param>
        /// <returns>
        /// Object (jar class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        protected object NewJar(CodingType codingType, bool isVirtual, string filePath, long id)
        {
            object result = null;
            long bdid = -1;

            try {
                // NewJar uses the caller's ID and reserves only a BDID. It does not check
                // EnableUpdateDB and gives nothing back on failure. It returns null if the BDID
                // cannot be reserved, or an object without the project language code if only that
                // step fails.
                bdid = GetNewId(NumberingType.JarBDID);

                result = new obj.Jar(id, bdid, "Jar#?", codingType, isVirtual, filePath);

                if (result is obj.Jar) {
                    db.ProjectDesc projectDesc = access.GetProjectInfo();
                    ((obj.Jar)result).LanguageCode = projectDesc.GetLanguageCode();
                }
            }
            catch {
            }

            return result;
        }

        /// <summary>
        /// Create an object of the first playback class.
        /// </summary>
        /// <returns>
        /// Object (first playback class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewFirstPlayback()
        {
            object result = null;
            long id = -1;

            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                result = new obj.FirstPlayback(id);
            }
            catch {
                ReturnUsedId(id);
            }

            return result;
        }

        /// <summary>
        /// Create an object of the top menu class.
        /// </summary>
        /// <returns>
        /// Object (top menu class)
        /// </returns>
        /// <remarks>
        /// If CreateNew is stopped in the middle of the process, such unregistered IDs in the DB can be removed.
        /// </remarks>
        public object NewTopMenu()
        {
            object result = null;
            long id = -1;

            try {

                if (false == EnableUpdateDB) {
                    //No update can be performed.
                    return null;
                }

                id = GetNewId(NumberingType.ApplicationId);
                result = new obj.TopMenu(id);
            }
            catch {
                ReturnUsedId(id);
            }

            return result;
        }


        /// <summary>
        /// Acquires the first playback class.
        /// </summary>
        /// <returns>
        /// Object (first playback class)
        /// </returns>
        /// <remarks>
        /// If the first playback is not found, null will be returned.
        /// </remarks>
        public object GetFirstPlayback()
        {
            obj.FirstPlayback result = null;
            try {

                db.DbFirstPlayback dbFP = access.GetFirstPlayback();

                // A row without an ID flag is treated as absent, and null is returned.
                if (null != dbFP && dbFP.IsIdFlg()) {
                    result = new QuareTor.Objects.BD.FirstPlayback(dbFP.GetId());
                    if (dbFP.IsIsUpdateFlg()) {
                        result.UpdateFlag = dbFP.GetIsUpdate();
                    }
                    result.Name = dbFP.GetName();
                    if (dbFP.IsIndexObjectTypeFlg()) {
                        result.IndexObjectType = (obj.IndexObjectType)dbFP.GetIndexObjectType();
                    }

                    // The single reference field holds either a movie object ID or a BD-J object
                    // ID, depending on IndexObjectType. If the type flag is missing, the default
                    // type decides which getter is used.
                    if (dbFP.IsMoIdRefFlg()) {
                        if (result.IndexObjectType == obj.IndexObjectType.MovieObject) {
                            result.MO = (obj.MovieObject)this.GetMovieObject(dbFP.GetMoIdRef());
                        }
                        else if (result.IndexObjectType == obj.IndexObjectType.BDJObject) {
                            result.BDJO = (obj.BDJObject)this.GetBDJObject(dbFP.GetMoIdRef());
                        }
                    }

                    if (dbFP.IsHdmvTitlePlaybackTypeFlg()) {
                        result.HDMVTitlePlaybackType = (obj.TitlePlaybackType)dbFP.GetHdmvTitlePlaybackType();
                    }
                    if (dbFP.IsBdjTitlePlaybackTypeFlg()) {
                        result.BDJTitlePalybackType = (obj.TitlePlaybackType)dbFP.GetBdjTitlePlaybackType();
                    }
                }

            } catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Acquires the top menu class.
        /// </summary>
        /// <returns>
        /// Object (top menu class)
        /// </returns>
        /// <remarks>
        /// If the top menu is not found, null will be returned.
        /// </remarks>
        public object GetTopMenu()
        {
            obj.TopMenu result = null;
            try {

                db.DbTopMenu dbTP = access.GetTopMenu();

                if (null != dbTP && dbTP.IsIdFlg()) {
                    result = new QuareTor.Objects.BD.TopMenu(dbTP.GetId());
                    result.Name = dbTP.GetName();
                    if (dbTP.IsIndexObjectTypeFlg()) {
                        result.IndexObjectType = (obj.IndexObjectType)dbTP.GetIndexObjectType();
                    }

                    if (dbTP.IsMoIdRefFlg()) {
                        if (result.IndexObjectType == obj.IndexObjectType.MovieObject) {
                            result.MO = (obj.MovieObject)this.GetMovieObject(dbTP.GetMoIdRef());
                        }
                        else if (result.IndexObjectType == obj.IndexObjectType.BDJObject) {
                            result.BDJO = (obj.BDJObject)this.GetBDJObject(dbTP.GetMoIdRef());
                        }
                    }

                    if (dbTP.IsHdmvTitlePlaybackTypeFlg()) {
                        result.HDMVTitlePlaybackType = (obj.TitlePlaybackType)dbTP.GetHdmvTitlePlaybackType();
                    }
                    if (dbTP.IsBdjTitlePlaybackTypeFlg()) {
                        result.BDJTitlePalybackType = (obj.TitlePlaybackType)dbTP.GetBdjTitlePlaybackType();
                    }

                    if (dbTP.IsIsUpdateFlg()) {
                        result.UpdateFlag = dbTP.GetIsUpdate();
                    }

                }

            } catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Registers in the DB the first playback information in the specified first playback class.
        /// </summary>
        /// <param name="obj">First playback class</param>
        /// <returns>
        /// AppResult
        /// </returns>
        public AuthAppResult SetFirstPlayback(object obj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try {

                if (false == EnableUpdateDB) {
                    // If the DB is temporarily used, a failure message will be returned.
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                QuareTor.Objects.BD.FirstPlayback firstPlayback = (QuareTor.Objects.BD.FirstPlayback)obj;
                // The name length is checked before anything is written. An over-long name returns
                // DescExceedCharCnt and the DB is left unchanged.
                if (IsNameTooLong(firstPlayback.Name)) {
                    // When exceeding the max no. of characters, returns a dedicated message for no. of memo characters exceeded.
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                db.DbFirstPlayback dbFirstPlayback = new db.DbFirstPlayback();
                dbFirstPlayback.SetId(firstPlayback.ID);
                dbFirstPlayback.SetBdId(firstPlayback.BDID);
                dbFirstPlayback.SetName(firstPlayback.Name);

                if (null != firstPlayback.MO) {
                    dbFirstPlayback.SetMoIdRef(firstPlayback.MO.ID);
                }
                // When both MO and BDJO are set, the BD-J object ID overwrites the movie object ID
                // in the shared reference field.
                if (null != firstPlayback.BDJO) {
                    dbFirstPlayback.SetMoIdRef(firstPlayback.BDJO.ID);
                }
                dbFirstPlayback.SetIndexObjectType((byte)firstPlayback.IndexObjectType);
                dbFirstPlayback.SetHdmvTitlePlaybackType((byte)firstPlayback.HDMVTitlePlaybackType);
                dbFirstPlayback.SetBdjTitlePlaybackType((byte)firstPlayback.BDJTitlePalybackType);
                // Every store marks the row as updated, whatever UpdateFlag the object carried.
                dbFirstPlayback.SetIsUpdate(true);

                result = access.SetFirstPlayback(dbFirstPlayback);

                if (result.IsResultSuccess) {
                    SetProjectState(ProjectState.Updated);
                }

            } catch (Exception ex) {

                result.Code = ConvertExceptionToPmngCode(ex);

            } 

            return result;
        }

        /// <summary>
        /// Registers the top menu information in the specified top menu class in the DB.
        /// </summary>
        /// <param name="obj">Top menu class</param>
        /// <returns>
        /// AppResult
        /// </returns>
        public AuthAppResult SetTopMenu(object obj)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try {

                if (false == EnableUpdateDB) {
                    // If the DB is temporarily used, a failure message will be returned.
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                QuareTor.Objects.BD.TopMenu topMenu = (QuareTor.Objects.BD.TopMenu)obj;
                if (IsNameTooLong(topMenu.Name)) {
                    // When exceeding the max no. of characters, returns a dedicated message for no. of memo characters exceeded.
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                db.DbTopMenu dbTopMenu = new db.DbTopMenu();

                dbTopMenu.SetId(topMenu.ID);
                dbTopMenu.SetBdId(topMenu.BDID);
                dbTopMenu.SetName(topMenu.Name);

                if (null != topMenu.MO) {
                    dbTopMenu.SetMoIdRef(topMenu.MO.ID);
                }
                if (null != topMenu.BDJO) {
                    dbTopMenu.SetMoIdRef(topMenu.BDJO.ID);
                }

                dbTopMenu.SetIndexObjectType((byte)topMenu.IndexObjectType);
                dbTopMenu.SetHdmvTitlePlaybackType((byte)topMenu.HDMVTitlePlaybackType);
                dbTopMenu.SetBdjTitlePlaybackType((byte)topMenu.BDJTitlePalybackType);
                dbTopMenu.SetIsUpdate(true);

                result = access.SetTopMenu(dbTopMenu);

                if (result.IsResultSuccess) {
                    SetProjectState(ProjectState.Updated);
                }

            } catch (Exception ex) {

                result.Code = ConvertExceptionToPmngCode(ex);

            } 

            return result;
        }

        /// <summary>
        /// Acquires the title corresponding to the ID.
        /// </summary>
        /// <param name="titleId">Title ID</param>
        /// <returns>
        /// Object (title class)
        /// </returns>
        /// <remarks>
        /// If the Title corresponding to the specified ID is not found, nulll will be returned.
        /// </remarks>
        public object GetTitle(long titleId)
        {
            obj.Title result = null;

            try {
                db.DbTitle dbTitle = access.GetTitle(titleId);

                if (null != dbTitle) {
                    result = this.GetTitleProc(dbTitle);
                }

            } catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Acquires the title corresponding to the BDID.
        /// </summary>
        /// <param name="bdid">BDID</param>
        /// <returns>
        /// Object (title class)
        /// </returns>
        /// <remarks>
        /// If the Title corresponding to the specified ID is not found, nulll will be returned.
        /// </remarks>
        public object GetTitleByBDID(int bdid)
        {
            obj.Title result = null;

            try {
                db.DbTitle dbTitle = access.GetTitleByBDID(bdid);

                if (null != dbTitle) {
                    result = this.GetTitleProc(dbTitle);
                }

            }
            catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Title object conversion process
        /// </summary>
        /// <param name="dbTitle">Title (DB format)</param>
        /// <returns>
        /// Title (project format)
        /// </returns>
        /// <remarks>
        /// When the DB format does not include required information, null will be returned.
        /// </remarks>
        protected obj.Title GetTitleProc(db.DbTitle dbTitle)
        {
            obj.Title result = null;

            try {

                if (null != dbTitle) {

                    // A title is built only when the number flag is set. Without it, null is
                    // returned even if other fields are present.
                    if (dbTitle.IsNumberFlg()) {
                        result = new obj.Title(dbTitle.GetId(), dbTitle.GetNumber(), dbTitle.GetName());
                    }

                    if (null != result) {

                        if (dbTitle.IsIndexObjectTypeFlg()) {
                            result.IndexObjectType = (obj.IndexObjectType)dbTitle.GetIndexObjectType();
                        }

                        if (dbTitle.IsTitleMobjIdRefFlg()) {
                            if (result.IndexObjectType == obj.IndexObjectType.MovieObject) {
                                result.MO = (obj.MovieObject)this.GetMovieObject(dbTitle.GetTitleMobjIdRef());
                            }
                            else if (result.IndexObjectType == obj.IndexObjectType.BDJObject) {
                                result.BDJO = (obj.BDJObject)this.GetBDJObject(dbTitle.GetTitleMobjIdRef());
                            }
                        }

                        if (dbTitle.IsParentFolderIdFlg()) {
                            result.ParentFolderID = dbTitle.GetParentFolderId();
                        }

                        if (dbTitle.IsTitlePlaybackTypeFlg()) {
                            result.Title_playback_type = (obj.TitlePlaybackType)dbTitle.GetTitlePlaybackType();
                        }

                        if (dbTitle.IsTitleAccessTypeFlg()) {
                            byte[] typeArray = dbTitle.GetTitleAccessType();
                            // Only the first byte of the stored access type is used, and unknown
                            // values leave the default in place.
                            switch (typeArray[0]) {
                                case (byte)obj.TitleAccessType.Permitted:
                                case (byte)obj.TitleAccessType.Prohibited_Display:
                                case (byte)obj.TitleAccessType.Prohibited_NotDisplay:
                                    result.Title_access_type = (obj.TitleAccessType)typeArray[0];
                                    break;
                                default:
                                    break;
                            }
                        }

                        if (dbTitle.IsIsUpdateFlg()) {
                            result.UpdateFlag = dbTitle.GetIsUpdate();
                        }
                    }
                }

            } catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Acquires the number of titles contained in the DB.
        /// </summary>
        /// <returns>
        /// Number of titles
        /// </returns>
        public int GetNumberOfTitles()
        {
            int result = -1;
            try {
                result = access.GetNumberOfTitles();
            } catch {
                // -1 means the count could not be read. It is never a valid count.
                return -1;
            }
            return result;
        }

        /// <summary>
        /// Acquires an ArrayList of all titles contained in the DB.
        /// </summary>
        /// <returns>
        /// ArrayList of the titles (Arraylist)
        /// </returns>
        /// <remarks>
        /// The information stored in ArrayList is in the format of the Title class defined in the Library.
        /// </remarks>
        public ArrayList GetTitleAll()
        {
            ArrayList al = new ArrayList();

            try {

                ArrayList idList = access.GetTitleIdList();

                // Titles that fail to load are skipped, so the list can be shorter than
                // GetNumberOfTitles. A failure while listing the IDs returns null rather than an
                // empty list.
                for (int i = 0; i < idList.Count; i++) {
                    long id = (long)idList[i];
                    obj.Title title = (obj.Title)this.GetTitle(id);

                    if (null != title) {
                        al.Add(title);
                    }
                }

            } catch {
                return null;
            }

            return al;
        }

        /// <summary>
        /// Acquires the number of movie objects contained in the DB.
        /// </summary>
        /// <returns>
        /// Number of movie objects
        /// </returns>
        public int GetNumberOfMovieObjects()
        {
            int result = -1;
            try {
                result = access.GetNumberOfMovieObjects();
            } catch {
                return -1;
            }
            return result;
        }

        /// <summary>
        /// Acquires the movie object corresponding to the ID.
        /// </summary>
        /// <param name="movieObjectId">Movie Object ID</param>
        /// <returns>
        /// Object (Movie Object class)
        /// </returns>
        /// <remarks>
        /// If the Title corresponding to the specified ID is not found, nulll will be returned.
        /// </remarks>
        public object GetMovieObject(long movieObjectId)
        {
            obj.MovieObject result = null;

            try {

                db.DbMovieObject dbMo = access.GetMovieObject(movieObjectId);

                if (null != dbMo) {
                    result = this.GetMovieObjectProc(dbMo);
                }

            } catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Acquires the movie object corresponding to the BDID.
        /// </summary>
        /// <param name="bdid">BDID</param>
        /// <returns>
        /// Object (Movie Object class)
        /// </returns>
        /// <remarks>
        /// If the Title corresponding to the specified ID is not found, nulll will be returned.
        /// </remarks>
        public object GetMovieObjectByBDID(int bdid)
        {
            obj.MovieObject result = null;

            try {

                db.DbMovieObject dbMo = access.GetMovieObjectByBDID(bdid);

                if (null != dbMo) {
                    result = this.GetMovieObjectProc(dbMo);
                }

            }
            catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Movie Object conversion process
        /// </summary>
        /// <param name="dbMo">Movie Object (DB format)</param>
        /// <returns>
        /// Movie Object (project format)
        /// </returns>
        /// <remarks>
        /// When the DB format does not include required information, null will be returned.
        /// </remarks>
        protected obj.MovieObject GetMovieObjectProc(db.DbMovieObject dbMo)
        {
            obj.MovieObject result = null;

            try {

                if (null != dbMo) {

                    // As with titles, the number flag is required. Without it, null is returned.
                    if (dbMo.IsNumberFlg()) {
                        result = new obj.MovieObject(dbMo.GetId(), dbMo.GetNumber(), dbMo.GetName());
                    }

                    if (null != result) {

                        if (dbMo.IsParentObjectIdFlg()) {
                            result.ParentObjectID = dbMo.GetParentObjectId();
                        }

                        if (dbMo.IsCmdListIdFlg()) {
                            // The referenced command list is loaded separately. If it is missing,
                            // NaviCmdList can be left null, and a later SetMovieObject would then
                            // fail.
                            obj.NaviCmdList naviList = (obj.NaviCmdList)this.GetNaviCmdList(dbMo.GetCmdListId());
                            result.NaviCmdList = naviList;
                        }

                        if (dbMo.IsMenuCallMaskFlg()) {
                            if (dbMo.GetMenuCallMask()) {
                                result.Menu_call_mask = obj.Mask.Prohibited;
                            }
                            else {
                                result.Menu_call_mask = obj.Mask.Permitted;
                            }
                        }

                        if (dbMo.IsResumeIntentionFlagFlg()) {
                            if (dbMo.GetResumeIntentionFlag()) {
                                result.Resume_intention_flag = obj.ResumeIntentionFlag.Suspended;
                            }
                            else {
                                result.Resume_intention_flag = obj.ResumeIntentionFlag.Discarded;
                            }
                        }

                        if (dbMo.IsTtleSearchMaskFlg()) {
                            if (dbMo.GetTitleSearchMask()) {
                                result.Title_search_mask = obj.Mask.Prohibited;
                            }
                            else {
                                result.Title_search_mask = obj.Mask.Permitted;
                            }
                        }

                        if (dbMo.IsIsUpdateFlg()) {
                            result.UpdateFlag = dbMo.GetIsUpdate();
                        }
                    }
                }

            } catch {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Registers the title information in the specified title class in the DB.
        /// </summary>
        /// <param name="titleClass">Title class</param>
        /// <returns>
        /// AppResult
        /// </returns>
        public AuthAppResult SetTitle(object titleClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try {

                if (false == EnableUpdateDB) {
                    // If the DB is temporarily used, a failure message will be returned.
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                obj.Title title = (obj.Title)titleClass;
                if (IsNameTooLong(title.Name)) {
                    // When exceeding the max no. of characters, returns a dedicated message for no. of memo characters exceeded.
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                // The layout layer root folder is fixed at ID -3, so every title's name must be
                // unique within that one folder, unlike movie objects, which are checked against
                // their own parent object.
                long layerFolderId = -3; // is ID of fixed layout layer root folder.
                string unique;
                // A new asset has its name made unique automatically, and only a rename of an
                // existing asset can fail with NameDuplicated. The renamed case compares against
                // the stored name first, so saving an unchanged name never counts as a duplicate
                // of itself.
                if (access.IsNewAsset(title.ID, title.ObjectType)) {
                    unique = title.Name;
                    // Making a name unique can lengthen it, so the length is checked again after
                    // the unique name is applied even though the original name already passed.
                    if (SetUniqueAssetName(title.ID, layerFolderId, true, ref unique)) {
                        title.Name = unique;
                        if (IsNameTooLong(title.Name)) {
                            result.Code = AuthAppResultCode.NameErrorTooLong;
                            return result;
                        }
                    }
                    // CPS unit information is added only for a title stored for the first time.
                    // RemoveTitle removes it again with the same object type and BDID.
                    AddCPSUnitInfo(title.ObjectType, title.BDID);
                } else {
                    DeleteSpaceFromName(title);
                    // Names are trimmed before the comparison, so a name differing from the stored
                    // one only by spaces compares as unchanged.
                    if (!title.Name.Equals(access.GetObjectName(title.ID)) && access.ContainsSameNameAssetInFolder(layerFolderId, title.Name, title.ID)) {
                        result.Code = AuthAppResultCode.NameErrorSameName;
                        return result;
                    }
                }

                db.DbTitle dbTitle = new db.DbTitle();
                // If the BDID is rejected as a title number, the method returns the initial
                // LogicalError result and writes nothing.
                bool ret = dbTitle.SetNumber(title.BDID);
                if (!ret) {
                    return result;
                }

                // When both MO and BDJO are set, the BD-J object ID is written last and wins.
                // Reading the title back picks the object by IndexObjectType, so the two must
                // agree.
                if (null != title.MO) {
                    dbTitle.SetTitleMobjIdRef(title.MO.ID);
                }
                if (null != title.BDJO) {
                    dbTitle.SetTitleMobjIdRef(title.BDJO.ID);
                }

                dbTitle.SetId(title.ID);
                dbTitle.SetName(title.Name);
                dbTitle.SetParentFolderId(title.ParentFolderID);
                dbTitle.SetIndexObjectType((byte)title.IndexObjectType);
                dbTitle.SetTitlePlaybackType((byte)title.Title_playback_type);

                // Only the three known access types are stored. For any other value the field is
                // left unset, and reading it back keeps the Title default.
                switch (title.Title_access_type) {
                    case obj.TitleAccessType.Permitted:
                    case obj.TitleAccessType.Prohibited_Display:
                    case obj.TitleAccessType.Prohibited_NotDisplay:
                        dbTitle.SetTitleAccessType((byte)title.Title_access_type);
                        break;
                    default:
                        break;

                }
                dbTitle.SetIsUpdate(true);

                result = access.SetTitle(dbTitle);

                if (result.IsResultSuccess) {
                    SetProjectState(ProjectState.Updated);
                }

            } catch (Exception ex) {

                result.Code = ConvertExceptionToPmngCode(ex);

            } 

            return result;
        }

        /// <summary>
        /// Registers the movie object information in the specified movie object class in the DB.
        /// </summary>
        /// <param name="movieObjectClass">Movie Object class</param>
        /// <returns>
        /// AppResult
        /// </returns>
        public AuthAppResult SetMovieObject(object movieObjectClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try {

                if (false == EnableUpdateDB) {
                    // If the DB is temporarily used, a failure message will be returned.
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                obj.MovieObject mo = (obj.MovieObject)movieObjectClass;
                if (IsNameTooLong(mo.Name)) {
                    // When exceeding the max no. of characters, returns a dedicated message for no. of memo characters exceeded.
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                string unique;
                if (access.IsNewAsset(mo.ID, mo.ObjectType)) {
                    unique = mo.Name;
                    // Movie object names only need to be unique among the objects under the same
                    // parent object, not within a layout folder.
                    if (SetUniqueAssetName(mo.ID, mo.ParentObjectID, false, ref unique)) {
                        mo.Name = unique;
                        if (IsNameTooLong(mo.Name)) {
                            result.Code = AuthAppResultCode.NameErrorTooLong;
                            return result;
                        }
                    }
                } else {
                    DeleteSpaceFromName(mo);
                    if (!mo.Name.Equals(access.GetObjectName(mo.ID)) && access.ContainsSameNameAssetInObject(mo.ParentObjectID, mo.Name, mo.ID)) {
                        result.Code = AuthAppResultCode.NameErrorSameName;
                        return result;
                    }
                }

                db.DbMovieObject dbMo = new db.DbMovieObject();
                if (!dbMo.SetNumber(mo.BDID)) {
                    return result;
                }

                dbMo.SetId(mo.ID);
                dbMo.SetName(mo.Name);
                dbMo.SetParentObjectId(mo.ParentObjectID);
                // NaviCmdList must not be null here. A null list throws, and the catch turns that
                // into a converted error code.
                dbMo.SetCmdListId(mo.NaviCmdList.ID);

                if (mo.Menu_call_mask == obj.Mask.Prohibited) {
                    dbMo.SetMenuCallMask(true);
                }
                else {
                    dbMo.SetMenuCallMask(false);
                }

                if (mo.Resume_intention_flag == obj.ResumeIntentionFlag.Suspended) {
                    dbMo.SetResumeIntentionFlag(true);
                }
                else {
                    dbMo.SetResumeIntentionFlag(false);
                }

                if (mo.Title_search_mask == obj.Mask.Prohibited) {
                    dbMo.SetTitleSearchMask(true);
                }
                else {
                    dbMo.SetTitleSearchMask(false);
                }

                // The navigation command list is stored before the movie object. If that step
                // fails, the movie object row is not written and its failure result is returned.
                result = this.SetNaviCmdListProc(mo.NaviCmdList);
                if (result.IsResultSuccess) {

                    dbMo.SetIsUpdate(true);

                    result = access.SetMovieObject(dbMo);

                    if (result.IsResultSuccess) {
                        SetProjectState(ProjectState.Updated);
                    }

                }

            } catch (Exception ex) {

                result.Code = ConvertExceptionToPmngCode(ex);

            } 

            return result;
        }

        /// <summary>
        /// Removes the specified title from the DB.
        /// </summary>
        /// <param name="titleClass">Title class</param>
        /// <returns>
        /// AppResult
        /// </returns>
        public AuthAppResult RemoveTitle(object titleClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try {

                if (false == EnableUpdateDB) {
                    // If the DB is temporarily used, a failure message will be returned.
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                obj.Title title = (obj.Title)titleClass;

                // The IDs and BDID are returned for reuse only after the row is deleted, so a
                // failed delete never frees an ID that is still in use.
                result = access.RemoveTitle(title.ID);
                if (result.IsResultSuccess) {
                    RemoveCPSUnitInfo(title.ObjectType, title.BDID);
                    ReturnUsedId(title.ID);
                    ReturnUsedTitleBDID(title.BDID);
                    SetProjectState(ProjectState.Updated);
                }


            } catch (Exception ex) {

                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }

        #endregion

        #endregion
    }

}
