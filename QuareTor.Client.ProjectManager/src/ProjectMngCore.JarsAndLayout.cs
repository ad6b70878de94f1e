/*
 * Connects the project's database access object to the in-memory layout model. It removes BD-J
 * application names and jars, reads and writes jar records, the command string and the PSR and GPR
 * tables, and builds the layout, virtual-package, binding-unit, interleave, title and progressive
 * assets from database rows. Each write first checks EnableUpdateDB and returns an AuthAppResult
 * instead of throwing. It calls SetProjectState(ProjectState.Updated) only after the database
 * reports success. The asset loaders share one pattern: with isUseCache they reuse an m_ field,
 * and without it they clear that field and reload. AddBDFile and RemoveBDFile edit the cached
 * assets in memory first, then persist each change with separate calls, stopping at the first
 * failure.
 */
using System;
using System.Collections;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library.FileTracking;
using QuareTor.Client.ProjectManager;
using QuareTor.Database;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Environment;
using QuareTor.Objects.Layout;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.Objects;

namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngCore
    {
        #region BDJApplicationNameAsset

        /// <summary>
        /// Deletes the record whose ID comes from the argument, which must be a
        /// BDJApplicationNameInfo; any other type fails the cast and the catch turns the exception
        /// into a result code. The ID goes back to the pool through ReturnUsedId only after the
        /// database removal succeeds, so a failed removal keeps it reserved.
        /// </summary>
        public AuthAppResult RemoveBDJApplicationName(object bdjApplicationNameClass)
        {
            // The catch below only overwrites Code, so an instance must exist before anything can
            // throw; Error is the code seen if the access call never replaces it.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                // A project whose database may not be updated is rejected before the cast, with
                // the code GetProjectDBStateErrorResultCode gives for that state.
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                BDJApplicationNameInfo bdjApplicationName = (BDJApplicationNameInfo)bdjApplicationNameClass;
                result = access.RemoveBDJApplicationName( bdjApplicationName.ID );
                if( result.IsResultSuccess )
                {
                    this.ReturnUsedId(bdjApplicationName.ID); 
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch(Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }
        #endregion BDJApplicationNameAsset


        #region BDJObjectSearch

        /// <summary>
        /// GetUpstreamBDJObject
        /// </summary>
        public object GetUpstreamBDJObject(long curId ,ObjectType curType)
        {
            object ret = null;
            try
            {
                // Null comes back both when the search finds nothing and when any step throws. The
                // found object must be a DbBDJObject, or the cast throws and the method also
                // returns null.
                object bdjObj = access.SearchUpstreamBDJObject(curId, curType);
                if( bdjObj != null )
                {
                    ret = this.GetBDJObjectProc( (DbBDJObject)bdjObj );
                }
            }
            catch
            {
                ret = null;
            }
            return ret;
        }

        #endregion BDJObjectSearch


        #region Jar
        /// <summary>
        /// Returns -1 when the database call throws, a value no real count can take, so callers can
        /// tell a failure from a project with zero jars.
        /// </summary>
        public int GetNumberOfJars()
        {
            try
            {
                return access.GetNumberOfJars();
            }
            catch
            {
                return -1;
            }

        }
        /// <summary>
        /// Get jar object.
        /// </summary>
        protected object GetJar( object dbObj )
        {
            Jar jar = null;

            try
            {
                // Anything that is not a DbJar, null included, leaves jar null, so the method
                // returns null rather than throwing.
                if( dbObj is DbJar )
                {
                    DbJar dbJar = (DbJar)dbObj;
                    jar = this.GetJarProc(dbJar );
                }
            }
            catch
            {
                return null;
            }

            return jar;
        }

        /// <summary>
        /// Get jar object by BDID
        /// </summary>
        public object GetJarByBDID( long bdid )
        {
            Jar jar = null;
            try
            {
                // A missing row and a thrown exception both give null.
                DbJar dbjar = access.GetJarByBDID( bdid );
                if( dbjar != null )
                {
                    jar = this.GetJarProc( dbjar );
                }
            }
            catch
            {
                return null;
            }
            return jar;
        }
        /// <summary>
        /// Converts a database row into a Jar. The object is created only when the row's BDID flag
        /// is set; otherwise jar stays null, every later field is skipped and null is returned.
        /// Parent folder and update flag are copied only when their own flags are set, so the Jar
        /// keeps its defaults otherwise. Coding type is always Unknown. Any exception, for example
        /// from parsing the file time, yields null.
        /// </summary>
        protected Jar GetJarProc( DbJar dbJar )
        {
            Jar jar    = null;
            try
            {
                if( dbJar != null )
                {
                    if(dbJar.IsBDIDFlg())
                    {
                        jar = new Jar( dbJar.GetId() , dbJar.GetBDID() , dbJar.GetName() , CodingType.Unknown , dbJar.GetIsVirtual() , dbJar.GetFilePath() );
                    }
                    if( jar != null )
                    {
                        if(dbJar.IsParentFolderIdFlg())
                        {  
                            jar.ParentFolderID = dbJar.GetParentFolderId();
                        }
                        jar.FilePath      = dbJar.GetFilePath();
                        jar.FileSize      = dbJar.GetFileSize();
                        // The file time is stored as a string; StringToDateTime here is the
                        // reading counterpart of the DateTimeToString call in SetJar.
                        jar.LastWriteTime = StringToDateTime( dbJar.GetFileTime() );
                        jar.LanguageCode  = dbJar.GetLanguageCode();
                        if(dbJar.IsIsUpdateFlg())
                        {
                            jar.UpdateFlag = dbJar.GetIsUpdate();
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
            return jar;
        }

        /// <summary>
        /// Validates and writes a Jar in a fixed order: database state, name length, language code
        /// check, then name uniqueness, and only then the DbJar row. Each failed check returns its
        /// own code and writes nothing. A jar the database does not know yet may be renamed to a
        /// name unique in its parent folder. An existing one keeps its name but is rejected if that
        /// name changed and another asset in the folder already uses it.
        /// </summary>
        protected AuthAppResult SetJar( object jarObjectClass )
        {
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
            string newName;

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                Jar jarObject = (Jar)jarObjectClass;

                // Checked before any renaming so an over-long name fails at once. It is checked
                // again after SetUniqueAssetName because the name that call returns may differ
                // from the one checked here.
                if (IsNameTooLong(jarObject.Name))
                {
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                // On failure the result from LangCodeCheckSequence is returned with its own code
                // unchanged.
                result = this.LangCodeCheckSequence(jarObject);
                if( result.IsResultSuccess == false )
                {
                    return result;
                }

                if (access.IsNewAsset(jarObject.ID, jarObject.ObjectType ))
                {
                    newName = jarObject.Name;
                    // The name is replaced only when SetUniqueAssetName returns true; otherwise
                    // the jar keeps the name it was given.
                    if (SetUniqueAssetName(jarObject.ID, jarObject.ParentFolderID, true, ref newName))
                    {
                        jarObject.Name = newName;

                        if (IsNameTooLong(jarObject.Name))
                        {
                            result.Code = AuthAppResultCode.NameErrorTooLong;
                            return result;
                        }
                    }
                }
                else
                {
                    // Spaces are removed first so both the comparison and the folder search use
                    // the stored form of the name. The same-name search runs only when the name
                    // differs from the stored one, so saving a jar under its unchanged name is
                    // never refused, and the search also receives the jar's own ID.
                    this.DeleteSpaceFromName(jarObject);
                    if (!jarObject.Name.Equals(access.GetObjectName(jarObject.ID)) && access.ContainsSameNameAssetInFolder(jarObject.ParentFolderID, jarObject.Name, jarObject.ID))
                    {
                        result.Code = AuthAppResultCode.NameErrorSameName;
                        return result;
                    }
                }

                // Every Jar field is copied into a new row. The update flag is always written as
                // true, whatever the Jar's own UpdateFlag holds.
                DbJar dbJar = new DbJar();
                dbJar.SetId(                       jarObject.ID             );
                dbJar.SetBDID(                     jarObject.BDID           );
                dbJar.SetName(                     jarObject.Name           );
                dbJar.SetParentFolderId(           jarObject.ParentFolderID );
                dbJar.SetFilePath(                 jarObject.FilePath       );
                dbJar.SetFileSize(                 jarObject.FileSize       );
                dbJar.SetFileTime( DateTimeToString( jarObject.LastWriteTime) );
                dbJar.SetLanguageCode(             jarObject.LanguageCode   );
                dbJar.SetIsVirtual(                jarObject.IsVirtual      );
                dbJar.SetIsUpdate(         true                             );

                result = access.SetJar( dbJar );
                if( result.IsResultSuccess )
                {
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch(Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }

        /// <summary>
        /// After a successful removal both the object ID and the jar BDID are returned to their
        /// pools so they can be handed out again; on failure both stay in use. The argument must be
        /// a Jar, or the cast throws into the catch.
        /// </summary>
        public AuthAppResult RemoveJar( object jarObjectClass )
        {
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                Jar jarObject = (Jar)jarObjectClass;
                result = access.RemoveJar( jarObject.ID );
                if( result.IsResultSuccess )
                {
                    this.ReturnUsedId(jarObject.ID);
                    this.ReturnUsedJarBDID(jarObject.BDID);

                    SetProjectState(ProjectState.Updated);
                }
            }
            catch(Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }

        /// <summary>
        /// Unlike the other members here this has no try block, so an exception from the access
        /// layer reaches the caller.
        /// </summary>
        public long ConvertIDToJarBDID( long id )
        {
            return access.ConvertIDToJarBDID( id );
        }
        #endregion Jar


        #region BDMetadata
        /// <summary>
        /// An exception from the read becomes a null return.
        /// </summary>
        public string GetCommand()
        {
            try
            {
                return access.GetCommand();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the same write pattern as the other setters: refused while database updates are
        /// disabled, and the project state is set to Updated only when the write succeeds.
        /// </summary>
        public AuthAppResult SetCommand(String command)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                result = access.SetCommand(command);
                if (result.IsResultSuccess)
                {
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }


        /// <summary>
        /// Returns the PSR table as the access layer gives it, or null if the read throws.
        /// </summary>
        public Hashtable GetPSRs()
        {
            try
            {
                return access.GetPSRs();
            }
            catch
            {
                return null;
            }
        }

        public AuthAppResult SetPSRs(Hashtable psrs)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                result = access.SetPSRs(psrs);
                if (result.IsResultSuccess)
                {
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }
            return result;
        }

        /// <summary>
        /// Same read pattern as GetPSRs, for the GPR table.
        /// </summary>
        public Hashtable GetGPRs()
        {
            try
            {
                return access.GetGPRs();
            }
            catch
            {
                return null;
            }
        }

        public AuthAppResult SetGPRs(Hashtable gprs)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                result = access.SetGPRs(gprs);
                if (result.IsResultSuccess)
                {
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }
            return result;
        }
        #endregion BDMetadata

        #region LayoutFileEntryListAsset
        /// <summary>
        /// Add file to bd.
        /// </summary>
        public AuthAppResult AddBDFile(BDROM_FILETYPE bdromFileType, string fileName, string sourcePath)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                // Collects the one or two file IDs created below so that they all end up in a
                // single interleave group.
                ArrayList interleaveGroupUnitFiles = new ArrayList();
                // -1 means no folder. It stays -1 for types without a mapped directory, and after
                // the reset below it decides whether a backup copy is made.
                int parentDirID = -1;

                switch(bdromFileType)
                {
                    // UNKNOWN and USER have no folder of their own: parentDirID stays -1,
                    // GetDirEntry(-1) gives null and the catch below turns that into an error code.
                    default:
                        break;
                    case BDROM_FILETYPE.INDEX:
                    case BDROM_FILETYPE.MOVIEOBJECT:
                        parentDirID = (int)DefaultDiscEntryID.BDMV;
                        break;
                    case BDROM_FILETYPE.PLAYLIST:
                        parentDirID = (int)DefaultDiscEntryID.PLAYLIST;
                        break;
                    case BDROM_FILETYPE.CLIPINF:
                        parentDirID = (int)DefaultDiscEntryID.CLIPINF;
                        break;
                    case BDROM_FILETYPE.M2TS:
                        parentDirID = (int)DefaultDiscEntryID.STREAM;
                        break;
                    case BDROM_FILETYPE.SOUND:
                    case BDROM_FILETYPE.FONT:
                        parentDirID = (int)DefaultDiscEntryID.AUXDATA;
                        break;
                    case BDROM_FILETYPE.META:
                        parentDirID = (int)DefaultDiscEntryID.META;
                        break;
                    case BDROM_FILETYPE.BDJO:
                        parentDirID = (int)DefaultDiscEntryID.BDJO;
                        break;
                    case BDROM_FILETYPE.JAR:
                        parentDirID = (int)DefaultDiscEntryID.JAR;
                        break;
                    case BDROM_FILETYPE.CERTIFICATES:
                        parentDirID = (int)DefaultDiscEntryID.CERTIFICATES;
                        break;
                    case BDROM_FILETYPE.AACS:
                        parentDirID = (int)DefaultDiscEntryID.AACS;
                        break;
                }

                // Add file entry to layout
                LayoutFileEntryListAsset layoutFileEntryListAsset =
                    this.GetLayoutFileEntryListAssetCore( true );

                // The entry is added to the cached layout list. The FileID it receives is used for
                // both the directory entry and the interleave group.
                var lyFileEntry =
                    layoutFileEntryListAsset.AddFileEntry(fileName, null, sourcePath, false, false, true);

                // Add dir entry to virtual package
                var virtualPackageAsset =
                    (VirtualPackageAsset)this.GetVirtualPackageAssetCore( true );
                // Looks up the folder by directory ID in the cached virtual package tree loaded by
                // the call just above.
                var virtualPackageDirEntry =
                    virtualPackageAsset.GetDirEntry(parentDirID);
                virtualPackageDirEntry.AddDirEntry(
                    new LayoutDirEntry(lyFileEntry.FileID, null));
                interleaveGroupUnitFiles.Add(lyFileEntry.FileID);

                // Extend for special case
                parentDirID = -1;
                // Types with a backup folder get a second, separate file entry with the same name
                // and source path. For example PLAYLIST gives one entry under PLAYLIST and one
                // under BACKUP_PLAYLIST, so two file IDs go into the group; M2TS has no backup
                // folder and gives a group of one.
                switch( bdromFileType )
                {
                    default:
                        break;
                    case BDROM_FILETYPE.INDEX:
                    case BDROM_FILETYPE.MOVIEOBJECT:
                        parentDirID = (int)DefaultDiscEntryID.BACKUP;
                        break;
                    case BDROM_FILETYPE.PLAYLIST:
                        parentDirID = (int)DefaultDiscEntryID.BACKUP_PLAYLIST;
                        break;
                    case BDROM_FILETYPE.CLIPINF:
                        parentDirID = (int)DefaultDiscEntryID.BACKUP_CLIPINF;
                        break;
                    case BDROM_FILETYPE.BDJO:
                        parentDirID = (int)DefaultDiscEntryID.BACKUP_BDJO;
                        break;
                    case BDROM_FILETYPE.JAR:
                        parentDirID = (int)DefaultDiscEntryID.BACKUP_JAR;
                        break;
                }
                
                // Add second dir entry to virtual package
                LayoutFileEntry lyExtensionFileEntry = null; 
                LayoutDirEntry virtualPackageExtensionDirEntry = null;
                if( parentDirID != -1 )
                {
                    lyExtensionFileEntry = layoutFileEntryListAsset.AddFileEntry(
                        fileName, null, sourcePath, false, false, true);

                    virtualPackageExtensionDirEntry =
                        virtualPackageAsset.GetDirEntry(parentDirID);
                    virtualPackageExtensionDirEntry.AddDirEntry(
                        new LayoutDirEntry(lyExtensionFileEntry.FileID, null));
                    interleaveGroupUnitFiles.Add(lyExtensionFileEntry.FileID);
                }

                // Add interleave group unit entry
                var interleaveAsset =
                    this.GetInterleaveGroupingAssetCore( true );
                // Changes only the cached interleave asset in memory; it is written to the
                // database at the end of this method.
                this.SetInterleaveGrouping( interleaveGroupUnitFiles, ref interleaveAsset);
                
                // Set asset
                result = this.AddLayoutFileEntry( lyFileEntry );
                if (!result.IsResultSuccess)
                {
                    return result;
                }
               
                if( lyExtensionFileEntry != null )
                {
                    result = this.AddLayoutFileEntry(lyExtensionFileEntry);
                    if (!result.IsResultSuccess)
                    {
                        return result;
                    }
                }
                // Each directory write passes the parent folder entry together with the new file
                // ID.
                result = this.AddVirtualPackageDirEntry(virtualPackageDirEntry,
                    lyFileEntry.FileID );
                if (!result.IsResultSuccess)
                {
                    return result;
                }

                if (virtualPackageExtensionDirEntry != null)
                {
                    result = this.AddVirtualPackageDirEntry(
                        virtualPackageExtensionDirEntry, lyExtensionFileEntry.FileID);
                    if (!result.IsResultSuccess)
                    {
                        return result;
                    }
                } 

                result = this.SetInterleaveGroupingAssetCore(interleaveAsset, true);
                if (!result.IsResultSuccess)
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }

        /// <summary>
        /// Remove file from bd.
        /// </summary>
        public AuthAppResult RemoveBDFile(BDROM_FILETYPE bdromFileType, string fileName)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            try
            {
                if(EnableUpdateDB == false)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                // Set per entry in the first pass. It decides whether a file is cleaned from the
                // interleave groups (disc files) or from the binding unit and progressive list
                // (other files).
                bool isDisc = true;
                // All six assets come from the cache, so the first pass edits the same objects
                // that the later calls persist. Loading the virtual package here also fills
                // m_virtualPackageAsset, which GetDirEntryFileID reads directly.
                var layoutFileEntryListAsset =
                    this.GetLayoutFileEntryListAssetCore(true);
                var titleInfoAsset = this.GetTitleInfoAssetCore( true );
                var interleaveAsset =
                    this.GetInterleaveGroupingAssetCore(true);
                var virtualPackageAsset =
                    (VirtualPackageAsset)this.GetVirtualPackageAssetCore(true);
                var bindingUnitAsset =
                    (BindingUnitDataAsset)this.GetBindingUnitAssetCore(true);
                var progressiveAsset =
                    this.GetProgressiveEntryListAssetCore(true);

                // Every entry with the given name is removed, not only the first, and for jars the
                // list is extended below, so the loops act on the whole list.
                var searchFileEntries =
                    layoutFileEntryListAsset.GetBDFileEntryByName(fileName);

                //
                // Jarを削除する場合、 Bindingされているフォルダも削除する
                //
                if (bdromFileType == BDROM_FILETYPE.JAR)
                {
                    // Only the first match is taken as the jar. Any layout entry whose name equals
                    // the jar name with ".jar" removed, for example "app" for "app.jar", is
                    // treated as its folder, and that folder plus every entry beneath it in the
                    // virtual package tree is added to the removal list.
                    if (searchFileEntries.Count != 0)
                    {
                        var jarFileEntry
                            = (LayoutFileEntry)searchFileEntries[0];

                        foreach (LayoutFileEntry fileEntry
                            in layoutFileEntryListAsset.LayoutFileEntryList)
                        {
                            if (fileEntry.FileName
                                == jarFileEntry.FileName.Replace(".jar", ""))
                            {
                                var dirEntryListSeach
                                    = this.GetDirEntryFileID(fileEntry.FileID);

                                foreach (int id in dirEntryListSeach)
                                {
                                    searchFileEntries.Add(
                                        layoutFileEntryListAsset[id]);
                                }
                            }
                        }
                    }
                }
                //
                //　ここまで。
                //

                var updateTitleRelations = new ArrayList();
                // Removed directory entries are keyed by file ID. Hashtable.Add throws if the same
                // file ID occurs twice in searchFileEntries, and the catch turns that into an
                // error code.
                var virtualPackageDirEntryHash = new Hashtable();
                var bindingUnitDirEntryHash = new Hashtable();

                foreach (LayoutFileEntry leFileEntry in searchFileEntries)
                {
                    // isDisc is overwritten for each entry. The second pass reads each entry's
                    // own flag instead.
                    isDisc = leFileEntry.IsDisc;

                    // Remove from title
                    ArrayList titleRelationsList = titleInfoAsset.TitleRelationsList;
                    // Each title is scanned for the file ID. The inner break stops after the first
                    // match because RemoveContentFile has just changed that title's content. A
                    // title is added to updateTitleRelations once for each removed file it held,
                    // so it may appear more than once.
                    for (int i = 0; i < titleRelationsList.Count; i++)
                    {
                        TitleRelation titleRelation = (TitleRelation)titleRelationsList[i];
                        ArrayList contentFileIDList = titleRelation.ContentFileIDList;
                        for (int j = 0; j < contentFileIDList.Count; j++)
                        {
                            int contentFileID = (int)contentFileIDList[j];
                            if (contentFileID == leFileEntry.FileID)
                            {
                                titleInfoAsset.RemoveContentFile(
                                    titleRelation.TitleBDID, leFileEntry.FileID);
                                updateTitleRelations.Add(titleRelation);
                                break;
                            }
                        }
                    }

                    // Remove from virtual package
                    var virtualPackageRemovedDirEntry =
                        virtualPackageAsset.RemoveDirEntry(leFileEntry.FileID);
                    // Only a non-null result from RemoveDirEntry is recorded, so files that were
                    // not in the virtual package are skipped when persisting.
                    if (virtualPackageRemovedDirEntry != null)
                    {
                        virtualPackageDirEntryHash.Add(
                                    leFileEntry.FileID,
                                    virtualPackageRemovedDirEntry);
                    }

                    if (isDisc)
                    {
                        // Remove from interleave group
                        foreach (LayoutGroupEntry leGroupEntry 
                            in interleaveAsset.InterleaveGroupList)
                        {
                            // The file is removed from the first group that lists it, and a group
                            // left empty is dropped. The break right after the change stops the
                            // foreach from going on over a list RemoveGroup may have changed.
                            if (leGroupEntry.FileIDList.IndexOf(
                                leFileEntry.FileID) != (-1))
                            {
                                leGroupEntry.RemoveFileEntry(
                                    leFileEntry.FileID);
                                if ((interleaveAsset.InterleaveGroupList.Count
                                    != 0) && (leGroupEntry.FileIDList.Count
                                    == 0))
                                {
                                    interleaveAsset.RemoveGroup(leGroupEntry);
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Remove from binding unit 
                        var bindingUnitRemovedDirEntry =
                            bindingUnitAsset.RemoveDirEntry(
                            leFileEntry.FileID);
                        // Non-disc files are also removed from the binding unit tree and the
                        // progressive list. The binding unit result is recorded the same way as
                        // the virtual package one.
                        if (bindingUnitRemovedDirEntry != null)
                        {
                            bindingUnitDirEntryHash.Add(leFileEntry.FileID,
                                        bindingUnitRemovedDirEntry);
                        }

                        // Remove from progressive
                        progressiveAsset.RemoveProgressiveEntry(
                            leFileEntry.FileID);
                    }

                    // Remove from file entry
                    layoutFileEntryListAsset.RemoveFileEntryByID(
                        leFileEntry.FileID);
                }

                // Second pass: for each entry, the in-memory removals are written to the database,
                // layout entry first. It returns at the first failure; entries already written
                // stay removed.
                foreach (LayoutFileEntry lyFileEntry in searchFileEntries)
                {
                    result = this.RemoveLayoutFileEntry(
                        (uint)lyFileEntry.FileID);
                    if (!result.IsResultSuccess)
                    {
                        return result;
                    }

                    // A missing key gives null from the Hashtable indexer, so this write is
                    // skipped for entries that had no virtual package entry.
                    var virtualPackageObj =
                        virtualPackageDirEntryHash[lyFileEntry.FileID];
                    if (virtualPackageObj != null)
                    {
                        result = this.RemoveVirtualPackageDirEntry(
                            (LayoutDirEntry)virtualPackageObj, lyFileEntry.FileID);
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }

                    }

                    // The interleave grouping is written once for each removed disc entry. It is the
                    // same asset each time, so the repeat writes store the same state.
                    if (lyFileEntry.IsDisc)
                    {
                        result = this.SetInterleaveGroupingAssetCore(
                            interleaveAsset, true);
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }
                    }
                    else
                    {
                        var bindingUnitObj = bindingUnitDirEntryHash[lyFileEntry.FileID];
                        if (bindingUnitObj != null)
                        {
                            result = this.RemoveBindingUnitDirEntry(
                                (LayoutDirEntry)bindingUnitObj, lyFileEntry.FileID);
                            if (!result.IsResultSuccess)
                            {
                                return result;
                            }
                        }
                        // Called for every non-disc entry, whether or not the progressive list
                        // held it.
                        result = this.RemoveProgressivePlayList(lyFileEntry.FileID);
                        if (!result.IsResultSuccess)
                        {
                            return result;
                        }
                    }
                }

                // Titles are rewritten last, after all file removals. A title listed more than
                // once is written once per listing.
                foreach (TitleRelation titleRelation in updateTitleRelations)
                {
                    result = this.UpdateTitleContents( titleRelation );
                    if (!result.IsResultSuccess)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                result.Code = ConvertExceptionToPmngCode(ex);
            }

            return result;
        }
        #endregion LayoutFileEntryListAsset

        /// <summary>
        /// Returns fileID followed by every directory ID below it in the cached virtual package
        /// tree, depth first. A folder 10 with children 11 (holding 12) and 13 gives [10, 11, 12,
        /// 13]. It reads m_virtualPackageAsset directly, so the cache must already be loaded, as
        /// RemoveBDFile does before calling it.
        /// </summary>
        private ArrayList GetDirEntryFileID(Int32 fileID)
        {
            ArrayList retList = new ArrayList();

            LayoutDirEntry de = m_virtualPackageAsset.GetDirEntry(fileID);
            retList.Add(fileID);

            foreach (LayoutDirEntry dirEntry in de.DirList)
            {
                ArrayList retIDList = GetDirEntryFileID(dirEntry.DirID);
                foreach (int id in retIDList)
                {
                    retList.Add(id);
                }
            }
            return retList;
        }

        #region LayoutVolume
        /// <summary>
        /// Builds a new LayoutVolumeAsset on every call, with no caching. The volume ID is copied
        /// only when the database has one; otherwise the asset keeps its default. Null means either
        /// no volume record or an exception.
        /// </summary>
        public Object GetLayoutVolume()
        {
            Object ret = null;
            
            try
            {
                VolumeInfo volumeInfo = this.access.GetLayoutVolume();
                if (volumeInfo != null)
                {

                    LayoutVolumeAsset layoutVolumeAsset = new LayoutVolumeAsset();

                    String volumeID = null;
                    if ((volumeID = volumeInfo.GetVolumeId()) != null)
                    {
                        layoutVolumeAsset.VolumeID = volumeID;
                    }

                    // -1 is the id passed for every whole-asset update flag lookup in this file;
                    // the object type picks which flag is read.
                    Int64 id = -1;
                    layoutVolumeAsset.UpdateFlag = this.access.GetUpdateFlag(id, ObjectType.LayoutVolue);

                    ret = layoutVolumeAsset;
                }
            }
            catch
            {
                return null;
            }
            
            return ret;
        }
        #endregion

        #region LayoutFileEntryListAsset
        /// <summary>
        /// With isUseCache true, a cached list is returned as it is. With false, the cache is
        /// cleared and the list is reloaded without being stored, so the next cached call reads the
        /// database again. A null row list from the access layer gives null, and null is then what
        /// the cache holds.
        /// </summary>
        private LayoutFileEntryListAsset GetLayoutFileEntryListAssetCore( 
            bool isUseCache )
        {
            // キャッシュチェック
            if (isUseCache)
            {
                if (m_layoutFileEntryListAsset != null)
                {
                    return m_layoutFileEntryListAsset;
                }
            }
            else
            {
                m_layoutFileEntryListAsset = null;
            }

            LayoutFileEntryListAsset ret = new LayoutFileEntryListAsset();
            ret.LayoutFileEntryList.Clear();

            try
            {
                ArrayList fileEntryList = this.access.GetFileEntryList();
                if ( fileEntryList != null )
                {
                    foreach (FileEntry dbFileEntry in fileEntryList)
                    {
                        // Each database row becomes one LayoutFileEntry. The binding unit name
                        // becomes its mount name and the file ID is narrowed to int.
                        int fileId = (int)dbFileEntry.GetFileId();
                        String fileName = dbFileEntry.GetFilename();
                        String mountName = dbFileEntry.GetBindingUnitName();
                        String sourcePath = dbFileEntry.GetSourcepath();
                        bool isDir = dbFileEntry.GetIsDir();
                        bool isUser = dbFileEntry.GetIsUser();
                        bool isDisc = dbFileEntry.GetIsDisc();

                        LayoutFileEntry lfFileEntry = new LayoutFileEntry(
                            fileId, fileName, mountName, sourcePath,
                            isDir, isUser, isDisc);

                        ret.LayoutFileEntryList.Add(lfFileEntry);
                    }
				    Int64 id = -1;
                    ret.UpdateFlag = this.access.GetUpdateFlag(id, ObjectType.LayoutFileEntryList);
			    }
			    else
			    {
                    ret = null;
			    }

                if (isUseCache)
                {
                    m_layoutFileEntryListAsset = ret;
                }

                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Always reads from the database, and through the false flag it also drops the cached list
        /// that AddBDFile and RemoveBDFile work on.
        /// </summary>
        public LayoutFileEntryListAsset GetLayoutFileEntryListAsset()
        {
            return GetLayoutFileEntryListAssetCore(false);
        }
        #endregion LayoutFileEntryListAsset


        #region VirtualPackageAsset
        /// <summary>
        /// Rebuilds the directory tree from flat rows. Every row goes into a table keyed by its
        /// directory ID, and the tree is grown from the first row in the list, so that row must be
        /// the root; rows not reachable from it are left out. Duplicate directory IDs make
        /// Hashtable.Add throw, and an empty list throws at index 0; both cases return null.
        /// </summary>
        private Object GetVirtualPackageAssetCore( bool isUseCache )
        {
            // キャッシュチェック
            if( isUseCache )
            {
                if( m_virtualPackageAsset != null )
                {
                    return m_virtualPackageAsset;
                }
            }
            else
            {
                m_virtualPackageAsset = null;
            }

            Object ret = null;

            try
            {
                ArrayList virtualPackageList = access.GetVirtualPackageList();
                if (virtualPackageList != null)
                {
                    Hashtable linearHash = new Hashtable();
                    foreach (DirEntry dirEntry in virtualPackageList)
                    {
                        linearHash.Add(dirEntry.GetDirId(), dirEntry);
                    }

                    LayoutDirEntry reconstituteDirEntry =
                        this.MakeLayoutDirEntry( (DirEntry)virtualPackageList[0], linearHash );

                    VirtualPackageAsset virtualPackageAsset = new VirtualPackageAsset();

                    virtualPackageAsset.VirtualPackageDir = reconstituteDirEntry;

                    Int64 id = -1;
                    virtualPackageAsset.UpdateFlag = this.access.GetUpdateFlag(id, ObjectType.VirtualPackage);

                    if( isUseCache )
                    {
                        m_virtualPackageAsset = virtualPackageAsset;
                    }
                    ret = virtualPackageAsset;
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uncached read; it also clears m_virtualPackageAsset, which GetDirEntryFileID depends on.
        /// </summary>
        public Object GetVirtualPackageAsset()
        {
            return GetVirtualPackageAssetCore(false);
        }
        #endregion VirtualPackageAsset


        #region BindingUnitAsset
        /// <summary>
        /// Works like GetVirtualPackageAssetCore on the binding unit rows, with the same root,
        /// duplicate-ID and empty-list cases.
        /// </summary>
        private Object GetBindingUnitAssetCore(bool isUseCache)
        {
            // キャッシュチェック
            if (isUseCache)
            {
                if (m_bindingUnitDataAsset != null)
                {
                    return m_bindingUnitDataAsset;
                }
            }
            else
            {
                m_bindingUnitDataAsset = null;
            }

            Object ret = null;

            try
            {
                ArrayList bindingUnitList = access.GetBindingUnitList();
                if (bindingUnitList != null)
                {
                    Hashtable linearHash = new Hashtable();
                    foreach (DirEntry dirEntry in bindingUnitList)
                    {
                        linearHash.Add(dirEntry.GetDirId(), dirEntry);
                    }

                    LayoutDirEntry reconstituteDirEntry =
                        this.MakeLayoutDirEntry( (DirEntry)bindingUnitList[0], linearHash );

                    BindingUnitDataAsset bindingUnitDataAsset = new BindingUnitDataAsset();

                    bindingUnitDataAsset.BindingUnitDataDir = reconstituteDirEntry;

                    if (isUseCache)
                    {
                        m_bindingUnitDataAsset = bindingUnitDataAsset;
                    }
                    ret = bindingUnitDataAsset;
                }

                return ret;
            }
            catch
            {
                return null;
            }

        }

        public Object GetBindingUnitAsset()
        {
            return GetBindingUnitAssetCore(false);
        }
        #endregion BindingUnitAsset


        #region private

        /*!
        @brief    Make LayoutDirEntry from DirEntry
        @param    dbDirEntry
        @param    layoutDirEntries
        @return    LayoutDirEntry
         */
        public LayoutDirEntry MakeLayoutDirEntry(DirEntry dbDirEntry,
            Hashtable layoutDirEntries )
        {
            // Recurses once for each child ID listed in the row, looking each child up in the
            // table by its uint ID, so the tree mirrors the DirIdList links. A child ID missing
            // from the table gives a null row, for which the recursive call returns null, and that
            // null is passed to AddDirEntry. An exception at any depth makes this level return
            // null.
            LayoutDirEntry retLayoutDirEntry = null;
            try
            {
                if( dbDirEntry != null )
                {
                    uint dirId = dbDirEntry.GetDirId();
                    retLayoutDirEntry = new LayoutDirEntry((int)dirId, null );

                    foreach (uint dirIdListElement in dbDirEntry.GetDirIdList())
                    {
                        retLayoutDirEntry.AddDirEntry(
                            MakeLayoutDirEntry((DirEntry)layoutDirEntries[dirIdListElement],
                            layoutDirEntries));
                    }
                }
            }
            catch
            {
                return null;
            }

            return retLayoutDirEntry;
        }

        #endregion private
        #region InterleaveGroupingAsset
        /// <summary>
        /// Group type 0 becomes a Sequence group and 1 an Interleave group; units of any other type
        /// are dropped. File IDs are stored as boxed int, because RemoveBDFile searches with
        /// ArrayList.IndexOf on an int, and a boxed uint would never compare equal. The result is
        /// cached only when the database returned a list.
        /// </summary>
        private InterleaveGroupingAsset GetInterleaveGroupingAssetCore( bool isUseCache )
        {
            // キャッシュチェック
            if( isUseCache )
            {
                if( m_interleaveGroupingAsset != null )
                {
                    return m_interleaveGroupingAsset;
                }
            }
            else
            {
                m_interleaveGroupingAsset = null;
            }

            InterleaveGroupingAsset ret = new InterleaveGroupingAsset();

            try
            {
                ArrayList groupUnitList = this.access.GetInterleaveUnit();
                if ( groupUnitList != null )
                {
                    foreach( GroupUnit unit in groupUnitList )
                    {
                        ArrayList fileIdList = new ArrayList();
                        foreach( uint fileId in unit.GetFileIdList() )
                        {
                            fileIdList.Add((int)fileId);
                        }

                        if( unit.GetInterleaveGroupType() == 0 )
                        {
                            LayoutGroupEntry groupEntry = new LayoutGroupEntry(
                                (int)unit.GetGroupId(),
                                InterGroupType.Sequence,
                                fileIdList );
                            ret.InterleaveGroupList.Add(groupEntry);
                        }
                        else if( unit.GetInterleaveGroupType() == 1 )
                        {
                            LayoutGroupEntry groupEntry = new LayoutGroupEntry(
                                (int)unit.GetGroupId(),
                                InterGroupType.Interleave,
                                fileIdList );
                            ret.InterleaveGroupList.Add(groupEntry);
                        }
                    }
				    // Same -1 whole-asset id as the other update flag lookups.
				    Int64 id = -1;
                    ret.UpdateFlag = this.access.GetUpdateFlag(id, ObjectType.InterleaveGrouping);

                    if (isUseCache)
                    {
                        m_interleaveGroupingAsset = ret;
                    }
			    }
			    else
			    {
                    ret = null;
			    }

                return ret;
            }
            catch
            {
                return null;
            }
            
        }

        public InterleaveGroupingAsset GetInterleaveGroupingAsset()
        {
            return GetInterleaveGroupingAssetCore(false);
        }
        #endregion InterleaveGroupingAsset

        #region TitleInfoAsset
        /// <summary>
        /// Unlike the file entry and interleave loaders, a null list from the database gives an
        /// empty TitleInfoAsset, which is also cached; null comes back only on an exception.
        /// Content IDs are stored as boxed int because RemoveBDFile unboxes them with (int), which
        /// would throw on a boxed uint.
        /// </summary>
        private TitleInfoAsset GetTitleInfoAssetCore( bool isUseCache )
        {
            // キャッシュチェック
            if( isUseCache )
            {
                if( m_titleInfoAsset != null )
                {
                    return m_titleInfoAsset;
                }
            }
            else
            {
                m_titleInfoAsset = null;
            }
            TitleInfoAsset ret = new TitleInfoAsset();

            try
            {
                ArrayList titleContentsList = access.GetTitleContentsList();
                if ( titleContentsList != null)
                {
                    foreach (TitleContents titleContents in titleContentsList)
                    {
                        ArrayList contentList = new ArrayList();
                        foreach (UInt32 content in titleContents.GetContentsFileId())
                        {
                            contentList.Add((int)content);
                        }

                        TitleRelation titleRelation = new TitleRelation(
                            titleContents.GetTitleId(), contentList);

                        ret.AddTitleRelation(titleRelation);
                    }
                }

                if (isUseCache)
                {
                    m_titleInfoAsset = ret;
                }

                return ret;
            }
            catch (System.Exception)
            {
                return null;
            }
        }

        public TitleInfoAsset GetTitleInfoAsset()
        {
            return GetTitleInfoAssetCore(false );
        }
        #endregion TitleInfoAsset

        #region ProgressiveAsset
        /// <summary>
        /// A null playlist from the database also gives an empty asset, cached like a loaded one.
        /// IDs are narrowed to int to match the int file IDs RemoveBDFile passes to
        /// RemoveProgressiveEntry.
        /// </summary>
        private ProgressiveEntryListAsset GetProgressiveEntryListAssetCore(bool isUseCache)
        {
            if( isUseCache )
            {
                if (m_progressiveEntryListAsset != null)
                {
                    return m_progressiveEntryListAsset;
                }
            }
            else
            {
                m_progressiveEntryListAsset = null;
            }
            ProgressiveEntryListAsset ret = new ProgressiveEntryListAsset();

            try
            {
                ProgressivePlayList progressivePlayList =
                    this.access.GetProgressivePlayList();
                if( progressivePlayList != null )
                {
                    foreach( uint playListFileId in
                        progressivePlayList.GetPlayListFileId() )
                    {
                        ret.ProgressiveFileIDList.Add( (int)playListFileId );
                    }
                }

                if (isUseCache)
                {
                    m_progressiveEntryListAsset = ret;
                }

                return ret;
            }
            catch
            {
                return null;
            }
        }

        public ProgressiveEntryListAsset GetProgressiveEntryListAsset()
        {
            return GetProgressiveEntryListAssetCore(false);
        }
        #endregion
    }
}
