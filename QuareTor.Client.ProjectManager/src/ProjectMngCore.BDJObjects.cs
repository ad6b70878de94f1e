/*
 * These ProjectMngCore members move BDJ objects, their applications, application profiles and
 * application names, and movie objects, between the in-memory Objects.BD types and the Db* records
 * read and written through the shared access object. Getters fetch a Db record and hand it to a
 * matching ...Proc method. That method copies each field whose presence flag is set or whose value
 * is non-null, and loads nested records in full by their stored IDs, so a BDJ object pulls in its
 * applications and each application pulls in its profiles and names. Setters refuse work while
 * EnableUpdateDB is false, check name length and uniqueness, build a fresh Db record that refers
 * to child records only by ID, write it, and mark the project Updated on success. Removers delete
 * a record, hand its IDs back for reuse, and mark the project Updated. Getters swallow exceptions
 * and return null (or -1 for the count), while setters and removers turn them into a result code
 * through ConvertExceptionToPmngCode.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Objects.BD;
using QuareTor.Database;

namespace QuareTor.Client.ProjectManager
{
    // BDJ Class
    public partial class ProjectMngCore
    {
        // MovieObject
        public AuthAppResult RemoveMovieObject(object movieObjectClass)
        {
            // The result starts as Error, so any path that leaves before access is called reports
            // failure unless a later step replaces Code; every setter and remover below starts the
            // same way.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // When the project database is not open for updates, nothing is touched and the
                // code from GetProjectDBStateErrorResultCode is returned; every setter and remover
                // in this class begins with this guard.
                if (this.EnableUpdateDB == false)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                // The parameter is typed object, so an argument of the wrong type throws
                // InvalidCastException here, and the catch below turns that into an error code
                // instead of letting it reach the caller.
                MovieObject movieObject = (MovieObject)movieObjectClass;

                // The database delete runs first, and IDs are handed back and the project marked
                // Updated only after it succeeds, so a failed delete leaves the ID pools
                // unchanged.
                result = access.RemoveMovieObject((long)movieObject.ID);

                if (result.IsResultSuccess == true)
                {
                    // ”jŠüŽž‚ÉŽg—p·‰ŠúID‚ð—¯‚·
                    ReturnUsedId(movieObject.ID);
                    // Besides the internal ID, the movie object's BDID is handed back through its
                    // own helper, so both numbers become free for later objects.
                    ReturnUsedMovieObjectBDID(movieObject.BDID);


                    SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
                    // The NaviCmdList is deleted as a second step, and only after the movie object
                    // itself was removed; a movie object without one skips this block.
                    if (movieObject.NaviCmdList != null)
                    {
                        // result is overwritten here, so when a NaviCmdList exists the caller sees
                        // the outcome of this second delete; if it fails, the method reports
                        // failure although the movie object row is already gone and its IDs
                        // already handed back.
                        result = access.RemoveNaviCmdList(movieObject.NaviCmdList.ID);
                        if (result.IsResultSuccess == true)
                        {
                            ReturnUsedId(movieObject.NaviCmdList.ID);
                            SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // ConvertExceptionToPmngCode only replaces Code on the existing result object, so
                // the caller always gets an AuthAppResult rather than an exception.
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

		// BDJ Object

        public int GetNumberOfBDJObjects()
        {
            try
            {
                // Any exception is mapped to -1, so a caller can tell a failed query from a
                // project that simply has zero BDJ objects and gets 0.
                return access.GetNumberOfBDJObjects();
            }
            catch
            {
                return -1;
            }
        }

        public object GetBDJObject(long bdjObjectId)
        {
            BDJObject bdjObject = null;

            try
            {
                // The record comes back untyped and is cast to DbBDJObject; a missing record
                // returns null straight away, and a failed lookup or cast lands in the catch and
                // also returns null, so callers cannot tell "not found" from "failed".
                DbBDJObject dbBdjo = (DbBDJObject)access.GetBDJObject(bdjObjectId);
                if (dbBdjo == null) return bdjObject;

                bdjObject = this.GetBDJObjectProc(dbBdjo);
            }
            catch
            {
                return null;
            }

            return bdjObject;
        }

        public object GetBDJObjectByBDID(long bdid)
        {
            BDJObject bdjObject = null;

            try
            {
                // Same flow as GetBDJObject, but the record is looked up by its BDID instead of
                // its internal ID; both share GetBDJObjectProc for the field mapping.
                DbBDJObject dbBdjo = (DbBDJObject)access.GetBDJObjectByBDID(bdid);
                if (dbBdjo == null) return bdjObject;

                bdjObject = this.GetBDJObjectProc(dbBdjo);
            }
            catch
            {
                return null;
            }

            return bdjObject;
        }

        /// <summary>
        /// Turns one DbBDJObject into a BDJObject; a null input or a record without the BDID flag
        /// yields null, and any exception while mapping also yields null instead of a partly filled
        /// object.
        /// </summary>
        protected BDJObject GetBDJObjectProc(DbBDJObject dbBdjo)
        {
            BDJObject bdjObject = null;

            try
            {
                if (dbBdjo != null)
                {
                    // BDJOŒÅ—LID‚Ìp¬“_
                    if (dbBdjo.IsBDIDFlg() == true)
                    {
                        // The BDJObject is created only when the BDID flag is set, since ID, BDID
                        // and name are constructor arguments; without it every following step is
                        // skipped and null is returned.
                        bdjObject = new BDJObject
                            ((long)dbBdjo.GetId(), (long)dbBdjo.GetBDID(), dbBdjo.GetName());
                    }

                    if (bdjObject != null)
                    {
                        // e‚h‚c(app, ptfl, objf) ‚Ìp¬“_
                        if (dbBdjo.IsParentObjectIdFlg() == true)
                        {
                            // Values behind an Is...Flg check are copied only when the record
                            // marks them present; otherwise the BDJObject keeps whatever its
                            // constructor set.
                            bdjObject.ParentObjectID = (long)dbBdjo.GetParentObjectId();
                        }

                        // e‚h‚c(objf) ‚Ìp¬“_
                        if (dbBdjo.IsParentFolderIdFlg() == true)
                        {
                            bdjObject.ParentFolderID = (long)dbBdjo.GetParentFolderId();
                        }

                        // ‰¼‘zƒtƒ@ƒCƒ‹‚QNƒtƒ@ƒCƒ‹ƒtƒ‰ƒOi‚`ƒfƒBƒŒƒNƒgƒŠp¬“_
                        if (dbBdjo.IsIsVirtualFlg() == true)
                        {
                            bdjObject.IsVirtual = (bool)dbBdjo.GetIsVirtual();
                        }

                        // File path, size and time are copied with no presence check, unlike the
                        // flagged values around them.
                        bdjObject.FilePath = dbBdjo.GetFilePath();
                        bdjObject.FileSize = (long)dbBdjo.GetFileSize();
                        // The stored time is a string, parsed back by StringToDateTime;
                        // SetBDJObject writes it through DateTimeToString, so the two must keep
                        // the same format.
                        bdjObject.LastWriteTime = this.StringToDateTime(dbBdjo.GetFileTime());

                        // TypeIndicator‚Ì“o˜^
                        if (dbBdjo.GetTypeIndicator() != null)
                        {
                            // Reference-typed values such as TypeIndicator and VersionNumber are
                            // copied only when non-null, so a null in the record never overwrites
                            // the BDJObject's default.
                            bdjObject.TypeIndicator = dbBdjo.GetTypeIndicator();
                        }

                        // VersionNumber‚Ì“o˜^
                        if (dbBdjo.GetVersionNumber() != null)
                        {
                            bdjObject.VersionNumber = dbBdjo.GetVersionNumber();
                        }

                        // KeyInterestTable‚Ì“o˜^
                        if (dbBdjo.IsKeyInterestTableFlg() == true)
                        {
                            // KeyInterestTable is held as a single uint on both sides, so it is
                            // copied whole rather than key by key.
                            bdjObject.KeyInterestTable.KeyInterestTableValue = (uint)dbBdjo.GetKeyInterestTable();
                        }

                        // FileAccessInfo‚Ì“o˜^
                        if (dbBdjo.GetFileAccessInfo() != null)
                        {
                            // The directory paths are assigned as returned by the record, not
                            // copied element by element.
                            bdjObject.FileAccessInfo.DirectoryPaths = dbBdjo.GetFileAccessInfo();
                        }

                        // TerminalInfo‹y‚Ñ‚»‚Ì’†g‚Ì“o˜^
                        DbTerminalInfo dbTerminalInfo = dbBdjo.GetTerminalInfo();
                        // TerminalInfo is optional as a whole, and each of its four members is
                        // then copied only when its own flag or non-null value says it is present.
                        if (dbTerminalInfo != null)
                        {
                            if (dbTerminalInfo.GetDefaultFontFileName() != null)
                            {
                                bdjObject.TerminalInfo.DefaultFontFileNameString = dbTerminalInfo.GetDefaultFontFileName();
                            }
                            if (dbTerminalInfo.IsInitialHAViConfigurationIDFlg() == true)
                            {
                                bdjObject.TerminalInfo.InitialHAViConfigurationID = (byte)dbTerminalInfo.GetInitialHAViConfigurationID();
                            }
                            if (dbTerminalInfo.IsMenuCallMaskFlg() == true)
                            {
                                bdjObject.TerminalInfo.MenuCallMask = (bool)dbTerminalInfo.GetMenuCallMask();
                            }
                            if (dbTerminalInfo.IsTitleSearchMaskFlg() == true)
                            {
                                bdjObject.TerminalInfo.TitleSearchMask = (bool)dbTerminalInfo.GetTitleSearchMask();
                            }
                        }

                        // ApplicationCacheInfo‹y‚Ñ‚»‚Ì’†g‚Ì“o˜^
                        foreach (DbEntry dbEntry in dbBdjo.GetEntryList())
                        {
                            BDJEntry bdjEntry = new BDJEntry();
                            // The stored numeric entry type is cast straight to BDJEntryType; C#
                            // enum casts do not range-check, so an unknown number still becomes an
                            // enum value without error.
                            bdjEntry.EntryType = (BDJEntryType)dbEntry.GetEntryType();

                            if (dbEntry.GetRefToNameValue() != null)
                            {
                                bdjEntry.RefToNameValue = dbEntry.GetRefToNameValue();
                            }

                            if (dbEntry.GetLanguageCode() != null)
                            {
                                bdjEntry.LanguageCode = dbEntry.GetLanguageCode();
                            }

                            // Entries are appended in the order the record lists them, and an
                            // empty list leaves AppCacheInfo with no entries.
                            bdjObject.AppCacheInfo.AddEntry(bdjEntry);
                        }

                        // TableOfAccessiblePlayList‚Ì“o˜^
                        DbTableOfAccessiblePlayLists dbTableOfAccessiblePlayLists = dbBdjo.GetTableOfAccessiblePlayLists();
                        // A missing playlist table leaves the BDJObject's own
                        // TableOfAccessiblePlayLists as constructed.
                        if (dbTableOfAccessiblePlayLists != null)
                        {
                            if (dbTableOfAccessiblePlayLists.IsAccessToAllFlagFlg() == true)
                            {
                                bdjObject.TableOfAccessiblePlayLists.AccessToAllFlag =
                                    (bool)dbTableOfAccessiblePlayLists.GetAccessToAllFlag();
                            }
                            if (dbTableOfAccessiblePlayLists.IsAutostartFirstPlayListFlagFlg() == true)
                            {
                                bdjObject.TableOfAccessiblePlayLists.AutostartFirstPlayListFlag =
                                    (bool)dbTableOfAccessiblePlayLists.GetAutostartFirstPlayListFlag();
                            }
                            foreach (int playListFileNameValue in dbTableOfAccessiblePlayLists.GetAccessiblePlayLists())
                            {
                                BDJAccessiblePlayList bdjAccessiblePlayList = new BDJAccessiblePlayList();
                                // Playlist file-name values are stored as int and widened to long
                                // here, for example a stored 5 becomes 5L; SetBDJObject narrows
                                // them back with an int cast.
                                bdjAccessiblePlayList.PlayListFileNameValue = (long)playListFileNameValue;
                                bdjObject.TableOfAccessiblePlayLists.AddAccessiblePlayList(bdjAccessiblePlayList);
                            }
                        }

                        // TerminalApplicationTable‹y‚Ñ‚»‚Ì’†g‚Ì“o˜^
                        foreach (long applicationId in dbBdjo.GetApplicationIdList())
                        {
                            // Applications are stored only as an ID list, so each one is loaded in
                            // full through GetBDJApplication, which in turn loads its profiles and
                            // names.
                            BDJApplication bdjApp = (BDJApplication)
                                this.GetBDJApplication(applicationId);
                            // GetBDJApplication returns null for a missing or unreadable
                            // application, and that null is passed to AddBDJApplication as it is,
                            // keeping the ID order of the record.
                            bdjObject.ApplicationManagementTable.AddBDJApplication(bdjApp);
                        }

						// XVƒtƒ‰ƒO‚Ì’l
						if (dbBdjo.IsIsUpdateFlg() == true)
						{
							// UpdateFlag is read only when its flag is set; SetBDJObject always
							// stores true for this value.
							bdjObject.UpdateFlag = (bool)dbBdjo.GetIsUpdate();
						}
					}
                }
            }
            catch
            {
                // Any exception thrown while mapping discards the partly built object and the
                // method returns null.
                return null;
            }

            return bdjObject;
        }

        /// <summary>
        /// Stores a BDJObject in three stages: name length, naming rules that differ for new and
        /// existing assets, then a full DbBDJObject built from every field and written in one
        /// access call.
        /// </summary>
        public AuthAppResult SetBDJObject(object bdjObjectClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (this.EnableUpdateDB == false)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                BDJObject bdjObject = (BDJObject)bdjObjectClass;

                // This length check runs on the name as given, before any renaming or space
                // removal below.
                if (IsNameTooLong(bdjObject.Name))// –¼‘O‚ÌŒŸØ
                {
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                // For an asset the database does not know yet, SetUniqueAssetName may rewrite the
                // name so it does not clash; this call passes ParentFolderID and true, whereas the
                // application, profile and name setters pass ParentObjectID and false.
                if (access.IsNewAsset(bdjObject.ID, bdjObject.ObjectType) == true)  // ‚±‚êã•K—p‚³‚ê‚é‚ÆV‹K¶ê‚³‚ê‚é§ÀƒIƒuƒWƒFƒNƒg
                {
                    string oldAssetName = bdjObject.Name;

                    if (this.SetUniqueAssetName(
                        bdjObject.ID, bdjObject.ParentFolderID, true, ref oldAssetName) == true)
                    {
                        // When SetUniqueAssetName returns true the rewritten name is taken over;
                        // when it returns false the name is kept as it was.
                        bdjObject.Name = oldAssetName;

                        // A rewritten name can be longer than the original, so the length check
                        // has to run again on the new name.
                        if (this.IsNameTooLong(bdjObject.Name))// –¼‘O‚ÌŒŸØ
                        {
                            result.Code = AuthAppResultCode.NameErrorTooLong;
                            return result;
                        }
                    }
                }
                else
                {
                    // –¼‘O‚Ì“à•”‚Ì‹ó”’••¶š‚ðíœ
                    this.DeleteSpaceFromName(bdjObject);

                    // –¼Ì‚ª•ÏX‚³‚ê‚é ‚Â ŠùÉPMngDB”‚É“¯–¼‚Ì¶êƒIƒuƒWƒFƒNƒg‚ª‘¶İ‚·‚é
                    if (bdjObject.Name.Equals(access.GetObjectName(bdjObject.ID)) == false
                        && access.ContainsSameNameAssetInFolder(bdjObject.ParentFolderID, bdjObject.Name, bdjObject.ID) == true)
                    {
                        // Reached when the name, after DeleteSpaceFromName, differs from the
                        // stored one and another asset in the same folder already uses it; for
                        // example renaming "Menu" to "Main" fails if a different ID there is
                        // called "Main", while saving an unchanged "Menu" skips the check
                        // entirely.
                        result.Code = AuthAppResultCode.NameErrorSameName;
                        return result;
                    }
                }

                // A new DbBDJObject is filled from the BDJObject, so the record handed to access
                // carries every field, not only the changed ones.
                DbBDJObject dbBdjo = new DbBDJObject();
                dbBdjo.SetId(bdjObject.ID);
                dbBdjo.SetBDID(bdjObject.BDID);
                dbBdjo.SetName(bdjObject.Name);
                dbBdjo.SetIsVirtual(bdjObject.IsVirtual);
                // ParentObjectID is written as it is, while ParentFolderID goes through the -1
                // test below.
                dbBdjo.SetParentObjectId(bdjObject.ParentObjectID);
                // -1 means no parent folder, which is stored as an empty column as before.
                if (bdjObject.ParentFolderID != -1)
                {
                    dbBdjo.SetParentFolderId(bdjObject.ParentFolderID);
                }
                dbBdjo.SetFilePath(bdjObject.FilePath);
                dbBdjo.SetFileSize(bdjObject.FileSize);
                // DateTimeToString here and StringToDateTime in GetBDJObjectProc form a pair, so
                // changing one format means changing the other.
                dbBdjo.SetFileTime(this.DateTimeToString(bdjObject.LastWriteTime));
                dbBdjo.SetTypeIndicator(bdjObject.TypeIndicator);
                dbBdjo.SetVersionNumber(bdjObject.VersionNumber);
                dbBdjo.SetKeyInterestTable(bdjObject.KeyInterestTable.KeyInterestTableValue);
                dbBdjo.SetFileAccessInfo(bdjObject.FileAccessInfo.DirectoryPaths);
                // TerminalInfo is always written, even when it holds only defaults, so a reloaded
                // object always has one.
                DbTerminalInfo dbTerminalInfo = new DbTerminalInfo();
                dbTerminalInfo.SetDefaultFontFileName(bdjObject.TerminalInfo.DefaultFontFileNameString);
                dbTerminalInfo.SetInitialHAViConfigurationID(bdjObject.TerminalInfo.InitialHAViConfigurationID);
                dbTerminalInfo.SetMenuCallMask((bool)bdjObject.TerminalInfo.MenuCallMask);
                dbTerminalInfo.SetTitleSearchMask((bool)bdjObject.TerminalInfo.TitleSearchMask);
                dbBdjo.SetTerminalInfo(dbTerminalInfo);
                // Entries are written in list order, with the enum entry type stored as uint, the
                // reverse of the cast in GetBDJObjectProc.
                foreach (BDJEntry bdjEntry in bdjObject.AppCacheInfo.Entries)
                {
                    DbEntry dbEntry = new DbEntry();
                    dbEntry.SetEntryType((uint)bdjEntry.EntryType);
                    dbEntry.SetRefToNameValue(bdjEntry.RefToNameValue);
                    dbEntry.SetLanguageCode(bdjEntry.LanguageCode);
                    dbBdjo.AddEntryList(dbEntry);
                }
                {
                    // The playlist table is always written, with both flags taken from the
                    // BDJObject.
                    DbTableOfAccessiblePlayLists dbTableOfAccessiblePlayLists = new DbTableOfAccessiblePlayLists();
                    dbTableOfAccessiblePlayLists.SetAccessToAllFlag(
                        (bool)bdjObject.TableOfAccessiblePlayLists.AccessToAllFlag);
                    dbTableOfAccessiblePlayLists.SetAutostartFirstPlayListFlag(
                        (bool)bdjObject.TableOfAccessiblePlayLists.AutostartFirstPlayListFlag);
                    foreach (BDJAccessiblePlayList bdjAccessiblePlayList in bdjObject.TableOfAccessiblePlayLists.AccessiblePlayLists)
                    {
                        // Each long file-name value is narrowed to int, so it must fit in an int
                        // for the read path to get the same value back.
                        dbTableOfAccessiblePlayLists.AddAccessiblePlayLists(
                            (int)bdjAccessiblePlayList.PlayListFileNameValue);
                    }
                    dbBdjo.SetTableOfAccessiblePlayLists(dbTableOfAccessiblePlayLists);
                }
                // Only application IDs are stored here; each application's own data is saved
                // through SetBDJApplication, and GetBDJObjectProc reloads it by these IDs.
                foreach (BDJApplication bdjApp in bdjObject.ApplicationManagementTable.Applications)
                {
                    dbBdjo.AddApplicationIdList(bdjApp.ID);
                }
				// Every save sets the update flag to true, whatever UpdateFlag the BDJObject
				// carried in.
				dbBdjo.SetIsUpdate(true);	// XVƒtƒ‰ƒO‚ðOffi¯‚È‚³‚È‚¢–â‘èj

				// result is replaced by the database outcome, and the project is marked Updated
				// only when that write succeeds.
				result = access.SetBDJObject(dbBdjo);
                if (result.IsResultSuccess == true)
                {
                    SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Deletes only the BDJObject row; its applications are not removed here, and only its own
        /// ID and BDID are handed back.
        /// </summary>
        public AuthAppResult RemoveBDJObject(object bdjObjectClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (this.EnableUpdateDB == false)
                {
                    result.Code = this.GetProjectDBStateErrorResultCode();
                    return result;
                }

                BDJObject bdjObject = (BDJObject)bdjObjectClass;

                // The delete is keyed on the internal ID, not the BDID.
                result = access.RemoveBDJObject(bdjObject.ID);

                if (result.IsResultSuccess == true)
                {
                    // ”jŠüŽž‚ÉŽg—p·‰ŠúID‚ð—¯‚·
                    ReturnUsedId(bdjObject.ID);
                    // The BDID goes back through the BDJ-object helper, separate from the
                    // movie-object BDID helper used in RemoveMovieObject.
                    ReturnUsedBDJObjectBDID(bdjObject.BDID);

                    SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        public long ConvertIDToBDJOBDID(long id)
        {
            // Unlike the getters above, this passes straight through to access without a
            // try/catch, so an exception from the lookup reaches the caller.
            return access.ConvertIDToBDJOBDID(id);
        }

		/***************
		* BDJ function *
		***************/

		/**
		* BDJApplication function
		**/
		public object GetBDJApplication(long id)
		{
			BDJApplication bdjApp = null;

			try
			{
				// Loads one application by ID; a missing record or any exception gives null, which
				// GetBDJObjectProc then adds to the object's application table.
				DbBDJApplication dbBdjApp = access.GetBDJApplication(id);
				if (dbBdjApp != null)
				{
					bdjApp = this.GetBDJApplicationProc(dbBdjApp);
				}
			}
			catch
			{
				return null;
			}

			return bdjApp;
		}

		/// <summary>
		/// Builds a BDJApplication from its record, then fills its ApplicationDescriptor, loading
		/// profile and name entries by ID through GetBDJApplicationProfile and
		/// GetBDJApplicationName.
		/// </summary>
		protected BDJApplication GetBDJApplicationProc(DbBDJApplication dbBdjApp)
		{
			BDJApplication bdjApp = null;

			try
			{
				if (dbBdjApp != null)
				{
					// GŠî–{Œ^‚Ìì¬A•K‚¸•K—v‚É‚È‚é§ÀƒIƒuƒWƒFƒNƒg§Àî•ñ
					bdjApp = new BDJApplication((long)dbBdjApp.GetId(), dbBdjApp.GetName());
					if (bdjApp != null)
					{
						// e‚h‚c‚Ì“o˜^
						if (dbBdjApp.IsParentObjectIdFlg() == true)
						{
							// As in GetBDJObjectProc, each flagged value is copied only when
							// present, leaving the constructor's value otherwise.
							bdjApp.ParentObjectID = (long)dbBdjApp.GetParentObjectId();
						}
						/* §Àî•ñî•ñ(OrganizationID)‚Ì“o˜^ */
						if (dbBdjApp.IsOrganizationIDFlg() == true)
						{
							// OrganizationID and ApplicationID are copied as uint and ushort;
							// SetBDJApplication writes them back with the same widths.
							bdjApp.ApplicationIdentifier.OrganizationID = (uint)dbBdjApp.GetOrganizationID();
						}
						/* §Àî•ñî•ñ(ApplicationID)‚Ì“o˜^ */
						if (dbBdjApp.IsApplicationIDFlg() == true)
						{
							bdjApp.ApplicationIdentifier.ApplicationID = (ushort)dbBdjApp.GetApplicationID();
						}
						/* §ÀƒR[ƒh‚Ì“o˜^ */
						if (dbBdjApp.IsApplicationControlCodeFlg() == true)
						{
							// The stored control code and application type are cast straight to
							// their enums without a range check, so unknown numbers pass through
							// unchanged.
							bdjApp.ApplicationControlCode = (BDJApplicationControlCode)dbBdjApp.GetApplicationControlCode();
						}
						/* §Àî•ñ€‚ÌƒIƒuƒWƒFƒNƒgƒ^ƒCƒv‚Ì“o˜^ */
						if (dbBdjApp.IsApplicationTypeFlg() == true)
						{
							bdjApp.ApplicationType = (BDJApplicationType)dbBdjApp.GetApplicationType();
						}

						/* §Àî•ñ‚Ì“à•”¬ŽqƒIƒuƒWƒFƒNƒg‚Ì“o˜^ */
						DbApplicationDescriptor dbApplicationDescriptor = dbBdjApp.GetApplicationDescriptor();
						if (dbApplicationDescriptor.IsDescriptorTagFlg() == true)
						{
							bdjApp.ApplicationDescriptor.DescriptorTag = (byte)dbApplicationDescriptor.GetDescriptorTag();
						}
						// Profiles are held by ID; each is loaded in full, and a missing or
						// unreadable one comes back null from GetBDJApplicationProfile and is
						// added to the descriptor as it is, in stored order.
						foreach (long applicationProfileId in dbApplicationDescriptor.GetApplicationProfileIdList())
						{
							BDJApplicationProfileInfo applicationProfileInfo = (BDJApplicationProfileInfo)
								this.GetBDJApplicationProfile(applicationProfileId);
							bdjApp.ApplicationDescriptor.AddApplicationProfileInfo(applicationProfileInfo);
						}
						if (dbApplicationDescriptor.IsApplicationPriorityFlg() == true)
						{
							bdjApp.ApplicationDescriptor.ApplicationPriority = 
								(byte)dbApplicationDescriptor.GetApplicationPriority();
						}
						if (dbApplicationDescriptor.IsApplicationBindingFlg() == true)
						{
							bdjApp.ApplicationDescriptor.ApplicationBinding = 
								(BDJApplicationBinding)dbApplicationDescriptor.GetApplicationBinding();
						}
						if (dbApplicationDescriptor.IsVisibilityFlg() == true)
						{
							bdjApp.ApplicationDescriptor.Visibility =
								(byte)dbApplicationDescriptor.GetVisibility();
						}
						// Names are loaded the same way through GetBDJApplicationName, in stored
						// order.
						foreach (long applicationNameId in dbApplicationDescriptor.GetApplicationNameIdList())
						{
							BDJApplicationNameInfo applicationNameInfo = (BDJApplicationNameInfo)
								this.GetBDJApplicationName(applicationNameId);
							bdjApp.ApplicationDescriptor.AddApplicationNameInfo(applicationNameInfo);
						}
						// String members of the descriptor are copied only when non-null, so
						// absent ones keep the BDJApplication's defaults.
						if (dbApplicationDescriptor.GetApplicationIconLocator() != null)
						{
							bdjApp.ApplicationDescriptor.ApplicationIconLocator =
								dbApplicationDescriptor.GetApplicationIconLocator();
						}
						if (dbApplicationDescriptor.IsApplicationIconFlagsFlg() == true)
						{
							bdjApp.ApplicationDescriptor.ApplicationIconFlags = 
								(ushort)dbApplicationDescriptor.GetApplicationIconFlags();
						}
						if (dbApplicationDescriptor.GetBaseDirectory() != null)
						{
							bdjApp.ApplicationDescriptor.BaseDirectory =
								dbApplicationDescriptor.GetBaseDirectory();
						}
						if (dbApplicationDescriptor.GetClasspathExtension() != null)
						{
							bdjApp.ApplicationDescriptor.ClasspathExtension =
								dbApplicationDescriptor.GetClasspathExtension();
						}
						if (dbApplicationDescriptor.GetInitialClassName() != null)
						{
							bdjApp.ApplicationDescriptor.InitialClassName =
								dbApplicationDescriptor.GetInitialClassName();
						}
						foreach (string parameter in dbApplicationDescriptor.GetParameterList())
						{
							// Each stored parameter string becomes its own BDJParameterInfo,
							// appended in list order.
							BDJParameterInfo param = new BDJParameterInfo();
							param.Parameter = parameter;
							bdjApp.ApplicationDescriptor.AddBDJParameterInfo(param);
						}
					}
				}
			}
			catch
			{
				// An exception anywhere in this mapping drops the whole application and returns
				// null.
				return null;
			}

			return bdjApp;
		}

		/// <summary>
		/// Follows the same stages as SetBDJObject, but name clashes are checked among assets under
		/// the same ParentObjectID rather than the same folder.
		/// </summary>
		public AuthAppResult SetBDJApplication(object bdjApplicationClass)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (this.EnableUpdateDB == false)
				{
					result.Code = this.GetProjectDBStateErrorResultCode();
					return result;
				}

				BDJApplication bdjApp = (BDJApplication)bdjApplicationClass;

				/* Ä’è‚µ‚½–¼‘O‚É–‘è‚ª‚ ‚é‚©‚Ì“`î‚ðŒŸØ */
				if (IsNameTooLong(bdjApp.Name))
				{
					result.Code = AuthAppResultCode.NameErrorTooLong;
					return result;
				}
				/* ì¬‚µ‚½–¼‘O‚É–‘è‚ª‚ ‚é‚©‚Ì“`î‚ðŒŸØ */
				if (access.IsNewAsset(bdjApp.ID, bdjApp.ObjectType) == true)  // ‚±‚êã•K—p‚³‚ê‚é‚ÆV‹K¶ê‚³‚ê‚é§ÀƒIƒuƒWƒFƒNƒg
				{
					// For a new application the name may be rewritten by SetUniqueAssetName and is
					// then length-checked again, as in SetBDJObject.
					string oldAssetName = bdjApp.Name;

					if (this.SetUniqueAssetName(
						bdjApp.ID, bdjApp.ParentObjectID, false, ref oldAssetName) == true)
					{
						bdjApp.Name = oldAssetName;

						if (this.IsNameTooLong(bdjApp.Name))// –¼‘O‚ÌŒŸØ
						{
							result.Code = AuthAppResultCode.NameErrorTooLong;
							return result;
						}
					}
				}
				else
				{
					// –¼‘O‚Ì“à•”‚Ì‹ó”’••¶š‚ðíœ
					this.DeleteSpaceFromName(bdjApp);

					// –¼Ì‚ª•ÏX‚³‚ê‚é ‚Â ŠùÉPMngDB”‚É“¯–¼‚Ì¶êƒIƒuƒWƒFƒNƒg‚ª‘¶İ‚·‚é
					if (bdjApp.Name.Equals(access.GetObjectName(bdjApp.ID)) == false
						&& access.ContainsSameNameAssetInObject(bdjApp.ParentObjectID, bdjApp.Name, bdjApp.ID) == true)
					{
						// Reached when the cleaned name differs from the stored one and another
						// asset under the same parent object, with a different ID, already uses
						// it; an unchanged name skips this check.
						result.Code = AuthAppResultCode.NameErrorSameName;
						return result;
					}
				}

				DbBDJApplication dbBdjApp = new DbBDJApplication();

				// The ID and parent ID are narrowed from long to uint for storage, and
				// GetBDJApplicationProc widens them back, so only values inside the uint range
				// read back unchanged.
				dbBdjApp.SetId((uint)bdjApp.ID);
				dbBdjApp.SetName(bdjApp.Name);
				dbBdjApp.SetParentObjectId((uint)bdjApp.ParentObjectID);
				dbBdjApp.SetOrganizationID((uint)bdjApp.ApplicationIdentifier.OrganizationID);
				dbBdjApp.SetApplicationID((ushort)bdjApp.ApplicationIdentifier.ApplicationID);
				// Control code and application type are stored as bytes, the reverse of the enum
				// casts in GetBDJApplicationProc.
				dbBdjApp.SetApplicationControlCode((byte)bdjApp.ApplicationControlCode);
				dbBdjApp.SetApplicationType((byte)bdjApp.ApplicationType);

				DbApplicationDescriptor dbApplicationDescriptor = new DbApplicationDescriptor();
				dbApplicationDescriptor.SetDescriptorTag((byte)bdjApp.ApplicationDescriptor.DescriptorTag);
				// Profiles and names are written as ID lists only; their contents are saved
				// separately through SetBDJApplicationProfile and SetBDJApplicationName.
				foreach (BDJApplicationProfileInfo applicationProfileInfo in bdjApp.ApplicationDescriptor.ApplicationProfileInfos)
				{
					dbApplicationDescriptor.AddApplicationProfileIdList((uint)applicationProfileInfo.ID);
				}
				dbApplicationDescriptor.SetApplicationPriority((byte)bdjApp.ApplicationDescriptor.ApplicationPriority);
				dbApplicationDescriptor.SetApplicationBinding((byte)bdjApp.ApplicationDescriptor.ApplicationBinding);
				dbApplicationDescriptor.SetVisibility((byte)bdjApp.ApplicationDescriptor.Visibility);
				foreach (BDJApplicationNameInfo applicationNameInfo in bdjApp.ApplicationDescriptor.ApplicationNameInfos)
				{
					dbApplicationDescriptor.AddApplicationNameIdList((uint)applicationNameInfo.ID);
				}
				dbApplicationDescriptor.SetApplicationIconLocator(bdjApp.ApplicationDescriptor.ApplicationIconLocator);
				dbApplicationDescriptor.SetApplicationIconFlags((ushort)bdjApp.ApplicationDescriptor.ApplicationIconFlags);
				dbApplicationDescriptor.SetBaseDirectory(bdjApp.ApplicationDescriptor.BaseDirectory);
				dbApplicationDescriptor.SetClasspathExtension(bdjApp.ApplicationDescriptor.ClasspathExtension);
				dbApplicationDescriptor.SetInitialClassName(bdjApp.ApplicationDescriptor.InitialClassName);
				foreach (BDJParameterInfo parameter in bdjApp.ApplicationDescriptor.ParameterInfos)
				{
					// Parameters are stored as plain strings in list order, matching how
					// GetBDJApplicationProc rebuilds one BDJParameterInfo per string.
					dbApplicationDescriptor.AddParameterList(parameter.Parameter);
				}
				dbBdjApp.SetApplicationDescriptor(dbApplicationDescriptor);

				// The project is marked Updated only when this write succeeds.
				result = access.SetBDJApplication(dbBdjApp);
				if (result.IsResultSuccess == true)
				{
					SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
				}
			}
			catch (Exception e)
			{
				result.Code = ConvertExceptionToPmngCode(e);
			}

			return result;
		}

		/// <summary>
		/// Deletes the application row and hands back its ID; unlike RemoveBDJObject there is no
		/// BDID to return, and its profiles and names are not removed here.
		/// </summary>
		public AuthAppResult RemoveBDJApplication(object bdjApplicationClass)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (this.EnableUpdateDB == false)
				{
					result.Code = this.GetProjectDBStateErrorResultCode();
					return result;
				}

				BDJApplication bdjApp = (BDJApplication)bdjApplicationClass;

				result = access.RemoveBDJApplication(bdjApp.ID);

				if (result.IsResultSuccess == true)
				{
					// ”jŠüŽž‚ÉŽg—p·‰ŠúID‚ð—¯‚·
					ReturnUsedId(bdjApp.ID);

					SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
				}
			}
			catch (Exception e)
			{
				result.Code = ConvertExceptionToPmngCode(e);
			}

			return result;
		}

		/**
		* BDJApplicationProfile function
		**/
		public object GetBDJApplicationProfile(long id)
		{
			BDJApplicationProfileInfo profInfo = null;

			try
			{
				// Loads one profile by ID; a missing record or any exception gives null, which
				// GetBDJApplicationProc adds to the descriptor as it is.
				DbBDJProfile dbBdjProf = access.GetBDJProfile(id);
				if (dbBdjProf != null)
				{
					profInfo = this.GetBDJApplicationProfileProc(dbBdjProf);
				}
			}
			catch
			{
				return null;
			}

			return profInfo;
		}

		/// <summary>
		/// Copies a profile record field by field, with each optional value taken only when its
		/// flag is set.
		/// </summary>
		protected BDJApplicationProfileInfo GetBDJApplicationProfileProc(DbBDJProfile dbBdjProf)
		{
			BDJApplicationProfileInfo profInfo = null;

			try
			{
				if (dbBdjProf != null)
				{
					// GŠî–{Œ^‚Ìì¬A•K‚¸•K—v‚É‚È‚é§ÀƒIƒuƒWƒFƒNƒg§Àî•ñ
					profInfo = new BDJApplicationProfileInfo((long)dbBdjProf.GetId(), dbBdjProf.GetName());
					if (profInfo != null)
					{
						// e‚h‚c‚Ì“o˜^
						if (dbBdjProf.IsParentObjectIdFlg() == true)
						{
							profInfo.ParentObjectID = (long)dbBdjProf.GetParentObjectId();
						}
						/* §Àî•ñƒvƒƒtƒ@ƒCƒ‹”’è•ÛØ‚Ì“o˜^ */
						if (dbBdjProf.IsApplicationProfileFlg() == true)
						{
							// The application profile and the three version parts are assigned
							// without casts, so the record and the BDJApplicationProfileInfo use
							// the same types for them.
							profInfo.ApplicationProfile = dbBdjProf.GetApplicationProfile();
						}
						/* BD-javaƒvƒ‰ƒbƒgƒtƒH[ƒ€‚Ì”’è•ÛØ‚Ì“o˜^ */
						if (dbBdjProf.IsVersionMajorFlg() == true)
						{
							profInfo.VersionMajor = dbBdjProf.GetVersionMajor();
						}
						if (dbBdjProf.IsVersionMinorFlg() == true)
						{
							profInfo.VersionMinor = dbBdjProf.GetVersionMinor();
						}
						if (dbBdjProf.IsVersionMicroFlg() == true)
						{
							profInfo.VersionMicro = dbBdjProf.GetVersionMicro();
						}
					}
				}
			}
			catch
			{
				return null;
			}

			return profInfo;
		}
		
		/// <summary>
		/// Applies the same naming rules as SetBDJApplication, scoped by ParentObjectID, then
		/// writes ID, name, parent and the four profile values.
		/// </summary>
		public AuthAppResult SetBDJApplicationProfile(object bdjProfileClass)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (this.EnableUpdateDB == false)
				{
					result.Code = this.GetProjectDBStateErrorResultCode();
					return result;
				}

				BDJApplicationProfileInfo bdjProfileInfo = (BDJApplicationProfileInfo)bdjProfileClass;

				/* Ä’è‚µ‚½–¼‘O‚É–‘è‚ª‚ ‚é‚©‚Ì“`î‚ðŒŸØ */
				if (IsNameTooLong(bdjProfileInfo.Name))
				{
					result.Code = AuthAppResultCode.NameErrorTooLong;
					return result;
				}
				/* ì¬‚µ‚½–¼‘O‚É–‘è‚ª‚ ‚é‚©‚Ì“`î‚ðŒŸØ */
				if (access.IsNewAsset(bdjProfileInfo.ID, bdjProfileInfo.ObjectType) == true)  // ‚±‚êã•K—p‚³‚ê‚é‚ÆV‹K¶ê‚³‚ê‚é§ÀƒIƒuƒWƒFƒNƒg
				{
					string oldAssetName = bdjProfileInfo.Name;

					if (this.SetUniqueAssetName(
						bdjProfileInfo.ID, bdjProfileInfo.ParentObjectID, false, ref oldAssetName) == true)
					{
						bdjProfileInfo.Name = oldAssetName;

						if (this.IsNameTooLong(bdjProfileInfo.Name))// –¼‘O‚ÌŒŸØ
						{
							result.Code = AuthAppResultCode.NameErrorTooLong;
							return result;
						}
					}
				}
				else
				{
					// –¼‘O‚Ì“à•”‚Ì‹ó”’••¶š‚ðíœ
					this.DeleteSpaceFromName(bdjProfileInfo);

					// –¼Ì‚ª•ÏX‚³‚ê‚é ‚Â ŠùÉPMngDB”‚É“¯–¼‚Ì¶êƒIƒuƒWƒFƒNƒg‚ª‘¶İ‚·‚é
					if (bdjProfileInfo.Name.Equals(access.GetObjectName(bdjProfileInfo.ID)) == false
						&& access.ContainsSameNameAssetInObject(bdjProfileInfo.ParentObjectID, bdjProfileInfo.Name, bdjProfileInfo.ID) == true)
					{
						result.Code = AuthAppResultCode.NameErrorSameName;
						return result;
					}
				}

				DbBDJProfile dbBdjProf = new DbBDJProfile();
				// The ID and parent ID are passed without the uint narrowing used for
				// applications.
				dbBdjProf.SetId(bdjProfileInfo.ID);
				dbBdjProf.SetName(bdjProfileInfo.Name);
				dbBdjProf.SetParentObjectId(bdjProfileInfo.ParentObjectID);
				dbBdjProf.SetApplicationProfile(bdjProfileInfo.ApplicationProfile);
				dbBdjProf.SetVersionMajor(bdjProfileInfo.VersionMajor);
				dbBdjProf.SetVersionMinor(bdjProfileInfo.VersionMinor);
				dbBdjProf.SetVersionMicro(bdjProfileInfo.VersionMicro);

				// The project is marked Updated only when this write succeeds.
				result = access.SetBDJProfile(dbBdjProf);
				if (result.IsResultSuccess == true)
				{
					SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
				}
			}
			catch (Exception e)
			{
				result.Code = ConvertExceptionToPmngCode(e);
			}

			return result;
		}

		public AuthAppResult RemoveBDJApplicationProfile(object bdjProfileClass)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (this.EnableUpdateDB == false)
				{
					result.Code = this.GetProjectDBStateErrorResultCode();
					return result;
				}

				BDJApplicationProfileInfo bdjProfileInfo = (BDJApplicationProfileInfo)bdjProfileClass;

				// Only the profile row is deleted; an application that still lists this ID gets
				// null for it when GetBDJApplicationProc loads it.
				result = access.RemoveBDJProfile(bdjProfileInfo.ID);

				if (result.IsResultSuccess == true)
				{
					// ”jŠüŽž‚ÉŽg—p·‰ŠúID‚ð—¯‚·
					ReturnUsedId(bdjProfileInfo.ID);

					SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
				}
			}
			catch (Exception e)
			{
				result.Code = ConvertExceptionToPmngCode(e);
			}

			return result;
		}

		/**
		* BDJApplicationName function
		**/
		public object GetBDJApplicationName(long id)
		{
			BDJApplicationNameInfo appNameInfo = null;

			try
			{
				// Loads one application name by ID; a missing record or any exception gives null.
				DbBDJApplicationName dbBdjName = access.GetBDJApplicationName(id);
				if (dbBdjName != null)
				{
					appNameInfo = this.GetBDJApplicationNameProc(dbBdjName);
				}
			}
			catch
			{
				return null;
			}

			return appNameInfo;
		}

		/// <summary>
		/// The language code and the application name are copied only when non-null, so absent
		/// values keep the constructor's defaults.
		/// </summary>
		protected BDJApplicationNameInfo GetBDJApplicationNameProc(DbBDJApplicationName dbBdjApp)
		{
			BDJApplicationNameInfo bdjAppNameInfo = null;

			try
			{
				if (dbBdjApp != null)
				{
					// GŠî–{Œ^‚Ìì¬A•K‚¸•K—v‚É‚È‚é§ÀƒIƒuƒWƒFƒNƒg§Àî•ñ
					bdjAppNameInfo = new BDJApplicationNameInfo((long)dbBdjApp.GetId(), dbBdjApp.GetName());
					if (bdjAppNameInfo != null)
					{
						// e‚h‚c‚Ì“o˜^
						if (dbBdjApp.IsParentObjectIdFlg() == true)
						{
							bdjAppNameInfo.ParentObjectID = (long)dbBdjApp.GetParentObjectId();
						}
						/* §Àî•ñƒvƒƒtƒ@ƒCƒ‹”’è•ÛØ‚Ì“o˜^ */
						if (dbBdjApp.GetApplicationLanguageCode() != null)
						{
							bdjAppNameInfo.ApplicationLanguageCode = dbBdjApp.GetApplicationLanguageCode();
						}
						if (dbBdjApp.GetApplicationName() != null)
						{
							bdjAppNameInfo.ApplicationName = dbBdjApp.GetApplicationName();
						}
					}
				}
			}
			catch
			{
				return null;
			}

			return bdjAppNameInfo;
		}
		
		/// <summary>
		/// Like the other setters, but a language-code check runs between the length check and the
		/// naming rules.
		/// </summary>
		public AuthAppResult SetBDJApplicationName(object bdjApplicationNameClass)
		{
			AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

			try
			{
				if (this.EnableUpdateDB == false)
				{
					result.Code = this.GetProjectDBStateErrorResultCode();
					return result;
				}

				BDJApplicationNameInfo bdjApplicationNameInfo = (BDJApplicationNameInfo)bdjApplicationNameClass;

				if (IsNameTooLong(bdjApplicationNameInfo.Name))// –¼‘O‚ÌŒŸØ
				{
					result.Code = AuthAppResultCode.NameErrorTooLong;
					return result;
				}
				// A failing LangCodeCheckSequence result is returned as it is; a passing one is
				// kept as the result object, so the NameErrorTooLong and NameErrorSameName paths
				// below only change its Code, and the database outcome replaces it later.
				result = this.LangCodeCheckSequence(bdjApplicationNameInfo);
				if (result.IsResultSuccess != true)
				{
					return result;
				}
				if (access.IsNewAsset(bdjApplicationNameInfo.ID, bdjApplicationNameInfo.ObjectType) == true)  // ‚±‚êã•K—p‚³‚ê‚é‚ÆV‹K¶ê‚³‚ê‚é§ÀƒIƒuƒWƒFƒNƒg
				{
					string oldAssetName = bdjApplicationNameInfo.Name;

					if (this.SetUniqueAssetName(
						bdjApplicationNameInfo.ID, bdjApplicationNameInfo.ParentObjectID, false, ref oldAssetName) == true)
					{
						bdjApplicationNameInfo.Name = oldAssetName;

						if (this.IsNameTooLong(bdjApplicationNameInfo.Name))// –¼‘O‚ÌŒŸØ
						{
							result.Code = AuthAppResultCode.NameErrorTooLong;
							return result;
						}
					}
				}
				else
				{
					// –¼‘O‚Ì“à•”‚Ì‹ó”’••¶š‚ðíœ
					this.DeleteSpaceFromName(bdjApplicationNameInfo);

					// –¼Ì‚ª•ÏX‚³‚ê‚é ‚Â ŠùÉPMngDB”‚É“¯–¼‚Ì¶êƒIƒuƒWƒFƒNƒg‚ª‘¶İ‚·‚é
					if (bdjApplicationNameInfo.Name.Equals(access.GetObjectName(bdjApplicationNameInfo.ID)) == false
						&& access.ContainsSameNameAssetInObject(bdjApplicationNameInfo.ParentObjectID, bdjApplicationNameInfo.Name, bdjApplicationNameInfo.ID) == true)
					{
						result.Code = AuthAppResultCode.NameErrorSameName;
						return result;
					}
				}

				// The record written carries ID, name, parent, language code and application name,
				// the same fields GetBDJApplicationNameProc reads back.
				DbBDJApplicationName dbBdjApp = new DbBDJApplicationName();
				dbBdjApp.SetId(bdjApplicationNameInfo.ID);
				dbBdjApp.SetName(bdjApplicationNameInfo.Name);
				dbBdjApp.SetParentObjectId(bdjApplicationNameInfo.ParentObjectID);
				dbBdjApp.SetApplicationLanguageCode(bdjApplicationNameInfo.ApplicationLanguageCode);
				dbBdjApp.SetApplicationName(bdjApplicationNameInfo.ApplicationName);

				// The project is marked Updated only when this write succeeds.
				result = access.SetBDJApplicationName(dbBdjApp);
				if (result.IsResultSuccess == true)
				{
					SetProjectState(ProjectState.Updated);	// ÝŒvó‘Ô‚ðXV‚·‚é
				}
			}
			catch (Exception e)
			{
				result.Code = ConvertExceptionToPmngCode(e);
			}

			return result;
		}
    }
}
