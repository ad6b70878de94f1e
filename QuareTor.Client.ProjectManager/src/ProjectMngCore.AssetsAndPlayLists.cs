/*
 * Validates and stores assets, play lists, play items and play list marks for the project manager,
 * passing each database read or write to the access object and reporting outcomes as AuthAppResult
 * codes. Write methods first check EnableUpdateDB, then run name checks: trimming, duplicate
 * detection within a folder or parent object, and a length limit. On success they set the project
 * state to Updated. The New methods draw fresh ids from the numbering service and hand them back
 * with ReturnUsedId when construction throws or is abandoned, and the remove methods hand back the
 * ids of deleted rows the same way. Most exceptions are caught and turned into result codes
 * through ConvertExceptionToPmngCode, while getters answer null or -1 instead.
 */
using System;
using System.Collections;

using QuareTor.Common.Error;

using QuareTor.Common;
using QuareTor.Common.Interface;
using QuareTor.Library;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Database;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Resource;
using QuareTor.Environment;

namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngCore
    {
        /// <summary>
        /// Saves an edited asset after validation. The duplicate-name check runs only when the
        /// asset's current name differs from the one stored for its ID, so resaving an unchanged
        /// name is not tested against the folder again; the language code is checked on every call.
        /// The project is marked Updated only when the type-specific setter succeeds, and any
        /// exception becomes a converted result code instead of propagating.
        /// </summary>
        public AuthAppResult SetAsset(object assetClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // When the database is not writable, the state-specific error code is returned
                // before anything is read or written.
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                // Example: renaming a stored 'Intro' to 'Intro2' sends the asset through
                // NameCheckSequence, while resaving it as 'Intro' skips that step. The comparison
                // uses the name as given, before any trimming.
                if (!((IAssetObject)assetClass).Name.Equals(access.GetObjectName( ((IAssetObject)assetClass).ID )))
                {
                    result = NameCheckSequence(assetClass);
                    if (!result.IsResultSuccess)
                        return result;
                }

                result = LangCodeCheckSequence(assetClass);
                if (!result.IsResultSuccess)
                    return result;

                // Dispatches to the setter registered for the asset's ObjectType; its result
                // becomes the method's result.
                result = SetAssetSequence(assetClass);
                if (result.IsResultSuccess)
                {
                    SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception ex)
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
            }

            return result;
        }

        /// <summary>
        /// Trims the asset's name in place, checks that no other asset with that name shares its
        /// container, and then enforces the length limit. The asset's own ID is passed to the
        /// duplicate query along with the name. The result is Success, NameErrorSameName,
        /// NameErrorTooLong, or a converted exception code.
        /// </summary>
        protected AuthAppResult NameCheckSequence(object assetClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                IAssetObject asset = (IAssetObject)assetClass;
                bool resultAssetNameCheck = false;

                // Media and file types (Video through Jar) are checked against the parent folder.
                // BDJ types and every other type are checked against the parent object, so the two
                // branches query different containers.
                switch (asset.ObjectType)
                {
                    case ObjectType.Video:
                    case ObjectType.Audio:
                    case ObjectType.PG:
                    case ObjectType.TextST:
                    case ObjectType.Font:
                    case ObjectType.Sound:
                    case ObjectType.IG:
                    case ObjectType.Jar:
                        {
                            // The trim happens before the query, so 'Clip ' and 'Clip' are
                            // compared as the same name; DeleteSpaceFromName writes the trimmed
                            // value back into the asset.
                            DeleteSpaceFromName(assetClass);

                            resultAssetNameCheck = access.ContainsSameNameAssetInFolder(
                                asset.ParentFolderID,
                                asset.Name,
                                asset.ID
                                );
                            break;
                        }
                    case ObjectType.BDJApplicationName:
                    case ObjectType.BDJProfile:
                    case ObjectType.BDJObject:
                    default:
                        {
                            DeleteSpaceFromName(assetClass);

                            resultAssetNameCheck = access.ContainsSameNameAssetInObject(
                                asset.ParentObjectID,
                                asset.Name,
                                asset.ID
                                );
                            break;
                        }
                }

                // Length is checked only after the duplicate test passes, so a name that is both a
                // duplicate and too long reports NameErrorSameName.
                if (!resultAssetNameCheck)
                {
                    if (this.IsNameTooLong(asset.Name))
                    {
                        result.Code = AuthAppResultCode.NameErrorTooLong;
                        return result;
                    }

                    result.Code = AuthAppResultCode.Success;
                }
                else
                {
                    result.Code = AuthAppResultCode.NameErrorSameName;
                }
            }
            catch (Exception ex)
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Looks up the per-type handler in assetFunc by ObjectType and calls its SetFunc, which
        /// performs the write. If the lookup yields null, no write happens and the initial Error
        /// code is returned.
        /// </summary>
        protected AuthAppResult SetAssetSequence(object assetClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                IAssetObject asset = (IAssetObject)assetClass;

                object func = assetFunc[asset.ObjectType];
                if (func != null)
                {
                    result = ((AssetFunc)func).SetFunc(assetClass);
                }
            }
            catch (Exception ex)
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Checks that the language code carried by an asset appears in the LangCodeResource table
        /// built from the application's resource folder. Each handled type keeps its code in a
        /// different member, so the switch picks it out, and types not listed pass at once. A null
        /// or empty code passes, while a non-empty code missing from the table leaves the result at
        /// Error.
        /// </summary>
        protected AuthAppResult LangCodeCheckSequence(object assetClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                IAssetObject asset = (IAssetObject)assetClass;

                string langCode = null;
                switch (asset.ObjectType)
                {
                    case ObjectType.Video:
                        // For video the code comes from the closed-caption info. If
                        // ClosedCaptionInfo is null this line throws, and the catch converts the
                        // exception into the result code.
                        langCode = ((VideoAsset)assetClass).ClosedCaptionInfo.Lauguage;
                        break;

                    case ObjectType.Audio:
                        langCode = ((AudioAsset)assetClass).LanguageCode;
                        break;

                    case ObjectType.PG:
                        langCode = ((GraphBaseAsset)assetClass).LanguageCode;
                        break;

                    case ObjectType.TextST:
                        langCode = ((TextSTAsset)assetClass).LanguageCode;
                        break;

                    case ObjectType.Jar:
                        langCode = ((Jar)assetClass).LanguageCode;
                        break;

                    case ObjectType.BDJApplicationName:
                        langCode = ((BDJApplicationNameInfo)assetClass).ApplicationLanguageCode;
                        break;

                    // BDJ objects carry one code per application cache entry, so nothing is read
                    // here; each entry is validated below.
                    case ObjectType.BDJObject:
                        break;

                    default:
                        {
                            // Other assets have no LangCode quality.
                            result.Code = AuthAppResultCode.Success;
                            return result;
                        }
                }

                if (asset.ObjectType == ObjectType.BDJObject)
                {
                    BDJObject bdjObj = (BDJObject)assetClass;
                    if (bdjObj.AppCacheInfo.Entries != null)
                    {
                        // Result is set to Success before the loop, so a BDJ object passes unless
                        // some entry fails, and the first failing entry returns Error at once.
                        LangCodeResource langCodeRes = new LangCodeResource(AppEnv.ResourceFolderPath);
                        result.Code = AuthAppResultCode.Success;
                        foreach (BDJEntry entry in bdjObj.AppCacheInfo.Entries)
                        {
                            // An entry is accepted when its code is null, empty, one of the
                            // wildcard strings '*.*' or '%%%', or listed in the resource table.
                            // Example: entries 'eng' and '*.*' both pass when 'eng' is listed.
                            if (entry.LanguageCode != null && !entry.LanguageCode.Equals(string.Empty)
                                && !entry.LanguageCode.Equals("*.*") 
                                && !entry.LanguageCode.Equals("%%%")
                                && !langCodeRes.ContainsLanguageCode(entry.LanguageCode))
                            {
                                result.Code = AuthAppResultCode.Error;
                                return result;
                            }
                        }
                    }
                }
                else
                {
                    if (langCode == null || langCode.Equals(string.Empty))
                    {
                        result.Code = AuthAppResultCode.Success;
                        return result;
                    }
                    // Only Jar assets accept the wildcard strings here; for other types '*.*' goes
                    // to the table lookup like any other code.
                    if (asset.ObjectType == ObjectType.Jar)
                    {
                        if (langCode.Equals("*.*") || langCode.Equals("%%%"))
                        {
                            result.Code = AuthAppResultCode.Success;
                            return result;
                        }
                    }

                    LangCodeResource langCodeRes = new LangCodeResource(QuareTor.Environment.AppEnv.ResourceFolderPath);
                    // If the code is not found, execution falls past this block and the initial
                    // Error code is returned.
                    if (langCodeRes.ContainsLanguageCode(langCode))
                    {
                        result.Code = AuthAppResultCode.Success;
                        return result;
                    }
                }
            }
            catch ( Exception ex )
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
            }
            return result;
        }

        /// <summary>
        /// Tests for a name clash in the given parentFolderID rather than in the asset's own
        /// ParentFolderID, and leaves the asset unchanged. Unlike most methods here it neither
        /// trims the name nor catches exceptions.
        /// </summary>
        public AuthAppResult ContainsSameNameObjectInFolder(IAssetObject iAsset, long parentFolderID)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            if (access.ContainsSameNameAssetInFolder(
                parentFolderID,
                iAsset.Name,
                iAsset.ID))
            {
                result.Code = AuthAppResultCode.NameErrorSameName;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Trims leading and trailing white space from the asset's Name in place, casting to the
        /// concrete class for each listed ObjectType and to AssetObject for the rest. Returns true
        /// when the trim succeeds and false when anything throws, such as a null Name or an object
        /// whose class does not match its ObjectType. The exception is swallowed, and callers in
        /// this file ignore the return value.
        /// </summary>
        protected bool DeleteSpaceFromName(object assetClass)
        {
            bool result = false;
            try
            {
                IAssetObject asset = (IAssetObject)assetClass;

                switch (asset.ObjectType)
                {
                    case ObjectType.ClipInfo:
                            ((ClipInfo)assetClass).Name = ((ClipInfo)assetClass).Name.Trim();
                            break;
                    case ObjectType.PlayItem:
                        ((PlayItem)assetClass).Name = ((PlayItem)assetClass).Name.Trim();
                        break;
                    case ObjectType.MovieObject:
                        ((MovieObject)assetClass).Name = ((MovieObject)assetClass).Name.Trim();
                        break;
                    case ObjectType.SubPath:
                        ((SubPath)assetClass).Name = ((SubPath)assetClass).Name.Trim();
                        break;
                    case ObjectType.SubPlayItem:
                        ((SubPlayItem)assetClass).Name = ((SubPlayItem)assetClass).Name.Trim();
                        break;
                    case ObjectType.PlayListMarkData:
                        ( (PlayList.PlayListMarkData)assetClass ).Name = ( (PlayList.PlayListMarkData)assetClass ).Name.Trim();
                        break;
                    case ObjectType.PlayList:
                        ((PlayList)assetClass).Name = ((PlayList)assetClass).Name.Trim();
                        break;
                    case ObjectType.Jar:
                        ((Jar)assetClass).Name = ((Jar)assetClass).Name.Trim();
                        break;
                    case ObjectType.BDJObject:
                        ((BDJObject)assetClass).Name = ((BDJObject)assetClass).Name.Trim();
                        break;
                    case ObjectType.BDJApplication:
                        ((BDJApplication)assetClass).Name = ((BDJApplication)assetClass).Name.Trim();
                        break;
                    case ObjectType.BDJApplicationName:
                        ((BDJApplicationNameInfo)assetClass).Name = ((BDJApplicationNameInfo)assetClass).Name.Trim();
                        break;
                    case ObjectType.BDJProfile:
                        ((BDJApplicationProfileInfo)assetClass).Name = ((BDJApplicationProfileInfo)assetClass).Name.Trim();
                        break;
                    case ObjectType.Title:
                        ((Title)assetClass).Name = ((Title)assetClass).Name.Trim();
                        break;
                    case ObjectType.UOMaskTable:
                        ((UOMaskTable)assetClass).Name = ((UOMaskTable)assetClass).Name.Trim();
                        break;
                    case ObjectType.NaviCmdList:
                        ((NaviCmdList)assetClass).Name = ((NaviCmdList)assetClass).Name.Trim();
                        break;
                    default:
                        ((QuareTor.Objects.AssetObject)assetClass).Name = ((QuareTor.Objects.AssetObject)assetClass).Name.Trim();
                        break;
                }
                
                result = true;
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Moves a stored asset under a new parent, choosing the path by the kind of record. A
        /// DbAssetBase lives in a folder and is moved only when dstParentType is Folder. A
        /// DbAssetSubordinate is attached to the parent object whatever dstParentType says. A name
        /// clash at the destination gives MoveErrorSameNameObject and nothing is written. Any other
        /// kind of record, or a DbAssetBase with a non-folder destination, leaves the result at
        /// Error.
        /// </summary>
        public AuthAppResult MoveAsset(long assetId, long dstParentId, ObjectType objectType, ObjectType dstParentType)
        {
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                // The asset is reloaded by id and type, so the name checked at the destination is
                // the stored one.
                object obj = access.GetAsset(assetId, objectType);
                
                if (obj is DbAssetBase)
                {
                    DbAssetBase dbAsset = (DbAssetBase)obj;

                    if (dstParentType == ObjectType.Folder)
                    {
                        bool resultCheck = access.ContainsSameNameAssetInFolder(
                            dstParentId,
                            dbAsset.GetName(),
                            assetId
                            );

                        if (resultCheck == false)
                        {
                            dbAsset.SetParentFolderId(dstParentId);

                            result = access.SetAsset(obj);
                        }
                        else
                        {
                            result.Code = AuthAppResultCode.MoveErrorSameNameObject;
                        }
                    }
                }
                else if (obj is DbAssetSubordinate)
                {
                    DbAssetSubordinate dbAsset = (DbAssetSubordinate)obj;

                    bool resultCheck = access.ContainsSameNameAssetInObject(
                        dstParentId, 
                        dbAsset.GetName(), 
                        assetId
                        );

                    if (resultCheck == false)
                    {
                        dbAsset.SetParentObjectId(dstParentId);

                        result = access.SetAsset(obj);
                    }
                    else
                    {
                        result.Code = AuthAppResultCode.MoveErrorSameNameObject;
                    }
                }
            }
            catch ( Exception ex )
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
            }

            // Runs after the try/catch, so it sees either the write's result or the converted
            // exception code, and marks the project Updated only on success.
            if (result.IsResultSuccess)
            {
                SetProjectState(ProjectState.Updated);
            }

            return result;
        }

        /// <summary>
        /// Loads the play list row by database id and converts it into the asset model through
        /// GetPlayListSequence; any exception in either step gives null instead of an error code.
        /// </summary>
        public object GetPlayList(long playListId)
        {
            object retVal;
            try
            {
                DbPlayList dbPlayList = access.GetPlayList(playListId);

                retVal = GetPlayListSequence(dbPlayList);
            }
            catch ( Exception )
            {
                return null;
            }
            return retVal;
        }

        /// <summary>
        /// Same as GetPlayList, but it finds the row by its BD number instead of its database id.
        /// </summary>
        public object GetPlayListByBDID(int bdid)
        {
            object retVal;
            try
            {
                DbPlayList dbPlayList = access.GetPlayListByBDID(bdid);

                retVal = GetPlayListSequence(dbPlayList);
            }
            catch ( Exception )
            {
                return null;
            }
            return retVal;
        }

        /// <summary>
        /// Builds an unsaved PlayList with a fresh id, a placeholder name and its own UO mask
        /// table; nothing is written to the database here, so storing it is left to the caller. The
        /// requested bdid is kept only if it can be reserved. Otherwise, or when bdid is -1, a new
        /// BD number is drawn if isAutoAssign is true. Without auto-assign, both allocated ids are
        /// handed back and null is returned.
        /// </summary>
        public object NewPlayList(int bdid, bool isAutoAssign)
        {
	        object retVal = null;
 
	        long newIdUoMask = -1;
	        long newIdPlayList = -1;
	        UOMaskTable uomaskTable = null;
	        PlayList playList = null;
	        try
	        {
		        if ( !this.EnableUpdateDB ) return null;

		        // Both ids come from the shared ApplicationId sequence: the first goes to the UO
		        // mask table and the second to the play list, which is recorded as the table's
		        // parent.
		        newIdUoMask = this.GetNewId( NumberingType.ApplicationId );
		        newIdPlayList = this.GetNewId( NumberingType.ApplicationId );

                uomaskTable = new UOMaskTable( newIdUoMask, "UOMask" );
                if (uomaskTable != null)
                {
		            uomaskTable.ParentObjectID = newIdPlayList;

		            // Example: asking for bdid 3 when ReservedBDID refuses it sets bdid to -1;
		            // with isAutoAssign the next number from the PlayListBDID sequence is then
		            // used instead.
		            if ( bdid != -1 )
		            {
			            if ( !this.ReservedBDID( NumberingType.PlayListBDID, bdid ) )
			            {
				            bdid = -1;
			            }
		            }
		            if ( bdid == -1 )
		            {
			            if ( isAutoAssign )
			            {
				            bdid = (int)this.GetNewId( NumberingType.PlayListBDID );
			            }
			            else
			            {
                            this.ReturnUsedId(newIdUoMask);
                            this.ReturnUsedId(newIdPlayList);
				            return null;
			            }
		            }
                    playList = new PlayList(newIdPlayList, bdid, "PlayList#?");
                    if (playList != null)
                    {
                        playList.UO_mask_table = uomaskTable;
                        retVal = playList;
                    }
                }
	        }
	        catch ( Exception )
	        {
                // On an exception the allocated ids and the BD number are handed back, and the
                // method returns null.
                this.ReturnUsedId(newIdUoMask);
                this.ReturnUsedId(newIdPlayList);
                this.ReturnUsedPlayListBDID(bdid);
	        }
	        return retVal;
        }

        /// <summary>
        /// Deletes a play list, then its UO mask table, then its PiP metadata. Each deleted id, and
        /// the play list's BD number, is returned to the numbering service, and each successful
        /// removal marks the project Updated. The dependent removals run only when the play list
        /// row itself was removed. The returned result is that of the last removal attempted.
        /// </summary>
        public AuthAppResult RemovePlayList(object playListClass)
        {
	        AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
            // The cast is outside the try, so an argument that is not a PlayList throws
            // InvalidCastException to the caller instead of becoming a result code.
            PlayList playList = (PlayList)playListClass;
            
            try
	        {
		        if ( !this.EnableUpdateDB )
		        {
                    result.Code = GetProjectDBStateErrorResultCode();
			        return result;
		        }

                if (playList != null)
                {
                    result = access.RemovePlayList(playList.ID);
                    if (result.IsResultSuccess)
                    {
                        this.ReturnUsedId(playList.ID);
                        this.ReturnUsedPlayListBDID(playList.BDID);
                        if (result.IsResultSuccess)
                        {
                            SetProjectState(ProjectState.Updated);
                        }

                        UOMaskTable uoMaskTable = playList.UO_mask_table;
                        if (uoMaskTable != null)
                        {
                            result = access.RemoveUoMaskTable(uoMaskTable.ID);
                            if (result.IsResultSuccess)
                            {
                                this.ReturnUsedId(uoMaskTable.ID);
                                if (result.IsResultSuccess)
                                {
                                    SetProjectState(ProjectState.Updated);
                                }
                            }
                        }

                        // A non-null ExtensionData of another type makes this cast throw. The
                        // catch then turns it into a result code, after the play list and its mask
                        // table are already removed.
                        PipMetadata pipMetadata = (PipMetadata)playList.ExtensionData;
                        if (pipMetadata != null)
                        {
                            result = access.RemovePiPMetadata(pipMetadata.ID);
                            if (result.IsResultSuccess)
                            {
                                this.ReturnUsedId(pipMetadata.ID);
                                if (result.IsResultSuccess)
                                {
                                    SetProjectState(ProjectState.Updated);
                                }
                            }
                        }
                    }
                }
	        }
	        catch ( Exception ex )
	        {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
	        }
	        return result;
        }

        /// <summary>
        /// Reads a play item row and converts it through GetPlayItemSequence; any failure gives
        /// null.
        /// </summary>
        public object GetPlayItem(long playItemId)
        {
	        object retVal;
	        try
	        {
		        DbPlayItem dbPlayItem = access.GetPlayItem( playItemId );

		        retVal = GetPlayItemSequence( dbPlayItem );

	        }
	        catch ( Exception )
	        {
		        return null;
	        }
	        return retVal;
        }

        /// <summary>
        /// Builds an unsaved PlayItem with a placeholder name and an attached UO mask table, using
        /// two ids from the ApplicationId sequence. The first id allocated goes to the UO mask
        /// table and the second to the play item, which is set as the table's parent object. Unlike
        /// NewPlayList, the writable check happens before the try, and no BD number is involved.
        /// </summary>
        public object NewPlayItem()
        {
	        if ( !this.EnableUpdateDB ) return null;

	        object retVal = null;
   
	        long newIdPlayItem = -1;
	        long newIdUoMask = -1;
	        UOMaskTable uomaskTable = null;
	        PlayItem playItem = null;
	        try
	        {
		        newIdPlayItem = this.GetNewId( NumberingType.ApplicationId );
		        newIdUoMask = this.GetNewId( NumberingType.ApplicationId );

		        uomaskTable = new UOMaskTable( newIdPlayItem, "UOMask" );
                if (uomaskTable != null)
                {
                    uomaskTable.ParentObjectID = newIdUoMask;

			        playItem = new PlayItem( newIdUoMask, "PlayItem#?" );
                    if (playItem != null)
                    {
                        playItem.UO_mask_table = uomaskTable;
                        retVal = playItem;
                    }
                }
	        }
	        catch ( Exception )
	        {
                // Both allocated ids are handed back and null is returned.
                this.ReturnUsedId(newIdPlayItem);
                this.ReturnUsedId(newIdUoMask);
	        }
	        return retVal;
        }
        
        /// <summary>
        /// Deletes a play item and then its UO mask table, returning each removed id and marking
        /// the project Updated after each success. The mask table is removed only if the play item
        /// row was, and the returned result is that of the last removal attempted.
        /// </summary>
        public AuthAppResult RemovePlayItem(object playItemClass)
        {
            AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
            PlayItem playItem = (PlayItem)playItemClass;
            
            try
	        {
		        if ( !this.EnableUpdateDB )
		        {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
		        }

		        // A null playItemClass throws NullReferenceException here, which the catch turns
		        // into a result code; a wrong type has already thrown from the cast above, outside
		        // the try.
		        result = access.RemovePlayItem( playItem.ID );
                if (result.IsResultSuccess)
                {
                    this.ReturnUsedId(playItem.ID);
                    if (result.IsResultSuccess)
                    {
                        SetProjectState(ProjectState.Updated);
                    }

                    UOMaskTable uoMaskTable = playItem.UO_mask_table;
                    if (uoMaskTable != null)
                    {
                        result = access.RemoveUoMaskTable(uoMaskTable.ID);
                        if (result.IsResultSuccess)
                        {
                            this.ReturnUsedId(uoMaskTable.ID);
                            if (result.IsResultSuccess)
                            {
                                SetProjectState(ProjectState.Updated);
                            }
                        }
                    }
                }
	        }
	        catch ( Exception ex )
	        {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
	        }
            return result;
        }

        /// <summary>
        /// Checks the name length, converts the PlayList into a DbPlayList through
        /// SetPlayListSequence (passing isUpdateChild on to it), and writes that row. A failed
        /// conversion means no write. The project is marked Updated only when both the conversion
        /// and the write succeed.
        /// </summary>
        public AuthAppResult SetPlayList(object playListClass, bool isUpdateChild)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                if (this.IsNameTooLong(((IAssetObject)playListClass).Name))
                {
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                DbPlayList dbPlayList = null;
                // dbPlayList starts null and is filled by SetPlayListSequence through the ref
                // parameter.
                result = SetPlayListSequence((PlayList)playListClass, isUpdateChild, ref dbPlayList);
                if (result.IsResultSuccess)
                {
                    result = access.SetPlayList(dbPlayList);
                    if (result.IsResultSuccess)
                    {
                        SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch ( Exception ex )
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Saves an edited play item. The update list is gathered before the write and the item's
        /// UpdateFlag is set. After the write, SetUpdateFlagSequence is applied to that list
        /// whether or not the write succeeded. An exception anywhere in the try skips that last
        /// step.
        /// </summary>
        public AuthAppResult SetPlayItem(object playItemClass)
        {
	        AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

	        try
	        {
		        if ( !this.EnableUpdateDB )
		        {
                    result.Code = GetProjectDBStateErrorResultCode();
			        return result;
		        }

                if (this.IsNameTooLong(((IAssetObject)playItemClass).Name))
                {
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                // GetUpdateList is called on the item before it is written.
                ArrayList updateList = this.GetUpdateList(playItemClass, ObjectType.PlayItem);

                ((PlayItem)playItemClass).UpdateFlag = true;

		        result = SetPlayItemProc( playItemClass );
                if (result.IsResultSuccess)
                {
                    SetProjectState(ProjectState.Updated);
                }

                this.SetUpdateFlagSequence(updateList);
	        }
	        catch ( Exception ex )
	        {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
	        }
	        return result;
        }

        /// <summary>
        /// Overload that always requests the name check.
        /// </summary>
        protected AuthAppResult SetPlayItemProc(object playItemClass)
        {
            return SetPlayItemProc(playItemClass, true);
        }
        /// <summary>
        /// Converts the PlayItem into a DbPlayItem through SetPlayItemSequence, whose name checking
        /// depends on isNecessaryNameCheck, and writes it only if the conversion succeeded. It
        /// neither checks EnableUpdateDB nor changes the project state, so those steps are left to
        /// callers such as SetPlayItem.
        /// </summary>
        protected AuthAppResult SetPlayItemProc(object playItemClass, bool isNecessaryNameCheck)
        {
	        AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );

	        try
	        {
                DbPlayItem dbPlayItem = null;
		        result = SetPlayItemSequence((PlayItem)playItemClass, isNecessaryNameCheck, ref dbPlayItem);
		        if ( result.IsResultSuccess )
		        {
			        result = access.SetPlayItem( dbPlayItem );
		        }
	        }
	        catch ( Exception ex )
	        {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
	        }
	        return result;
        }

        /// <summary>
        /// Moves a stored play list into another folder when no other asset there has the same
        /// name; the play list's own id is passed to the duplicate query. A clash gives
        /// MoveErrorSameNameObject, and an unknown playListID leaves the result at Error.
        /// </summary>
        public AuthAppResult MovePlayList(long playListID, long dstParentFolderId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                DbPlayList dbPlayList = access.GetPlayList(playListID);
                if (dbPlayList != null)
                {

                    string str = dbPlayList.GetName();

                    if (!access.ContainsSameNameAssetInFolder(dstParentFolderId, str, playListID))
                    {
                        dbPlayList.SetParentFolderId(dstParentFolderId);

                        result = access.SetPlayList(dbPlayList);
                        if (result.IsResultSuccess)
                        {
                            SetProjectState(ProjectState.Updated);
                        }
                    }
                    else
                    {
                        result.Code = AuthAppResultCode.MoveErrorSameNameObject;
                    }
                }
            }
            catch ( Exception ex )
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Count queries return -1 when the database call throws, which keeps a failure apart from
        /// a real count of zero.
        /// </summary>
        public int GetNumberOfPlayLists()
        {
            try
            {
                return access.GetNumberOfPlayLists();
            }
            catch ( Exception )
            {
                return -1;
            }

        }
        
        public int GetNumberOfPlayItems()
        {
            try
            {
                return access.GetNumberOfPlayItems();
            }
            catch ( Exception )
            {
                return -1;
            }
        }

        public int GetNumberOfSubPaths()
        {
            try
            {
                return access.GetNumberOfSubPaths();
            }
            catch ( Exception )
            {
                return -1;
            }
        }

        public int GetNumberOfPlMarks()
        {
            try
            {
                return access.GetNumberOfPlMarks();
            }
            catch ( Exception )
            {
                return -1;
            }
        }

        /// <summary>
        /// These per-play-list variants pass the given play list id to the count query and use the
        /// same -1 failure value.
        /// </summary>
        public int GetNumberOfPlayItems(long playListId)
        {
            try
            {
                return access.GetNumberOfPlayItems(playListId);
            }
            catch ( Exception )
            {
                return -1;
            }
        }

        public int GetNumberOfSubPaths(long playListId)
        {
            try
            {
                return access.GetNumberOfSubPaths(playListId);
            }
            catch ( Exception )
            {
                return -1;
            }
        }

        public int GetNumberOfPlMarks(long playListId)
        {
            try
            {
                return access.GetNumberOfPlMarks(playListId);
            }
            catch ( Exception )
            {
                return -1;
            }
        }
        
        /// <summary>
        /// Reads the play list type as an int and casts it to PlayList.PlayListTypes. playListType
        /// is written only when the database read reports success, and the return value tells the
        /// caller whether it was written.
        /// </summary>
        public bool GetPlayListType(long id, ref PlayList.PlayListTypes playListType)
        {
            int playListTypeInt = 0;
            bool result = access.GetPlayListType(id, ref playListTypeInt);
            if (result)
            {
                try
                {
                    playListType = (PlayList.PlayListTypes)playListTypeInt;
                }
                catch ( Exception )
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a mark row and converts it through ConvertToAssetPLMark; any failure gives null.
        /// </summary>
        public object GetPLMark(long plmarkId)
        {
            object retVal;
            try
            {
                DbPlMark dbPLMark = access.GetPLMark(plmarkId);

                retVal = ConvertToAssetPLMark(dbPLMark);
            }
            catch ( Exception )
            {
                return null;
            }
            return retVal;
        }

        /// <summary>
        /// Saves a play list mark after the writable and name-length checks; SetPLMarkProc handles
        /// duplicate names and the database write.
        /// </summary>
        public AuthAppResult SetPLMark(object plmarkClass)
        {
	        AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                if (this.IsNameTooLong(((IAssetObject)plmarkClass).Name))
                {
                    result.Code = AuthAppResultCode.NameErrorTooLong;
                    return result;
                }

                result = SetPLMarkProc(plmarkClass);
		        if ( result.IsResultSuccess )
		        {
			        // SetPLMark成功し、
			        // 呼び出し元が当該PLMarkの必要Playitem Fileを要求する可能性があるため、
			        // 子のBDObject更新フラグを立てておく。
                    PlayList.PlayListMarkData plMarkData = (PlayList.PlayListMarkData)plmarkClass;

			        // The mark's ParentObjectID is passed as a play list id, so the owning play
			        // list is the object flagged.
			        this.SetUpdateFlag( plMarkData.ParentObjectID, ObjectType.PlayList, true );

                    SetProjectState(ProjectState.Updated);
		        }
            }
            catch ( Exception ex )
            {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
            }
	        return result;
        }

        protected AuthAppResult SetPLMarkProc(object plmarkClass)
        {
            return SetPLMarkProc(plmarkClass, true);
        }
        /// <summary>
        /// Optionally validates the mark's name, then copies its fields into a new DbPlMark and
        /// writes it. A new mark gets a unique name from SetUniqueAssetName within its parent. An
        /// existing mark is trimmed and checked for duplicates only when its name differs from the
        /// stored one.
        /// </summary>
        protected AuthAppResult SetPLMarkProc(object plmarkClass, bool isNecessaryNameCheck)
        {
	        AuthAppResult result = new AuthAppResult( AuthAppResultCode.Error );
	        try
	        {
                DbPlMark dbPLMark = new DbPlMark();

                PlayList.PlayListMarkData plMarkData = (PlayList.PlayListMarkData)plmarkClass;

                if (isNecessaryNameCheck)
                {
                    // IsNewAsset decides the path. New marks are renamed to avoid a clash instead
                    // of being rejected, while an existing mark renamed to a taken name is
                    // rejected with NameErrorSameName.
                    if (access.IsNewAsset(plMarkData.ID, plMarkData.ObjectType))
                    {
                        string uniqueName = plMarkData.Name;

                        // If SetUniqueAssetName fails, the name is left as given and its length is
                        // not rechecked here. When it succeeds, the name may differ from the one
                        // SetPLMark checked, so its length is checked again.
                        if (SetUniqueAssetName(plMarkData.ID, plMarkData.ParentObjectID, false, ref uniqueName))
                        {
                            plMarkData.Name = uniqueName;

                            if (this.IsNameTooLong(plMarkData.Name))
                            {
                                result.Code = AuthAppResultCode.NameErrorTooLong;
                                return result;
                            }
                        }
                    }
                    else
                    {
                        DeleteSpaceFromName(plMarkData);

                        if (!plMarkData.Name.Equals(access.GetObjectName(plMarkData.ID)))
                        {
                            bool resultCheck = access.ContainsSameNameAssetInObject(
                                plMarkData.ParentObjectID,
                                plMarkData.Name,
                                plMarkData.ID
                                );

                            if (resultCheck)
                            {
                                result.Code = AuthAppResultCode.NameErrorSameName;
                                return result;
                            }
                        }
                    }
                }

                // SetRefToPlayItemId acts as a gate: when it refuses the referenced play item id,
                // no other field is copied, nothing is written, and the result stays Error. The
                // remaining fields are copied with explicit casts to the widths the record setters
                // take, such as ushort for the PID and byte for the mark type.
                if (dbPLMark != null && dbPLMark.SetRefToPlayItemId((long)plMarkData.Ref_to_PlayItem_id))
                {
                    dbPLMark.SetId(plMarkData.ID);
                    dbPLMark.SetParentObjectId((long)plMarkData.ParentObjectID);
                    dbPLMark.SetDuration((ulong)plMarkData.Duration);
                    dbPLMark.SetEntryEsPid((ushort)plMarkData.Entry_ES_PID);
                    dbPLMark.SetMarkTimeStamp((ulong)plMarkData.Mark_time_stamp);
                    dbPLMark.SetMarkType((byte)plMarkData.Mark_Type);
                    dbPLMark.SetName(plMarkData.Name);
                    
                    result = access.SetPLMark(dbPLMark);
                }

	        }
	        catch ( Exception ex )
	        {
                result.Code = this.ConvertExceptionToPmngCode(ex);
                return result;
	        }
	        return result;
        }

        /// <summary>
        /// Creates an unsaved mark with a fresh id from the ApplicationId sequence and a
        /// placeholder name. It returns null when the database is not writable, and hands the id
        /// back if construction throws.
        /// </summary>
        public object NewPLMark()
        {
	        object retVal = null;
            
	        long newIdPLMark = -1;
	        PlayList.PlayListMarkData playListMarkData = null;
	        try
	        {
		        if ( !this.EnableUpdateDB ) return null;

		        newIdPLMark = this.GetNewId( NumberingType.ApplicationId );
                
		        playListMarkData = new PlayList.PlayListMarkData( newIdPLMark, "PLMark#?" );
                if (playListMarkData != null)
                {
			        retVal = playListMarkData;
                }
	        }
	        catch ( Exception )
	        {
		        this.ReturnUsedId( newIdPLMark );
	        }
	        return retVal;
        }
    }
}
