using System;
using System.Collections;

using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database;

namespace QuareTor.Client.ProjectManager
{
	/// <summary>
	/// Interface for project management.
	/// </summary>
	public interface IProjectMngDBIF
	{
		#region handle ˋ•âХDB

		/// <summary>
		/// Exposes the underlying database handle as object. Callers must cast it to the concrete
		/// type themselves.
		/// </summary>
		object HandleToDB {get;}

		#endregion handle ˋ•âХDB

		#region folder

		/// <summary>
		/// Set folder.
		/// </summary>
		/// <param name="dbFolder"></param>
		/// <returns></returns>
		AuthAppResult SetFolder(DbFolder dbFolder);

		/// <summary>
		/// Get parent folder id of assset in.
		/// </summary>
		/// <param name="assetId"></param>
		/// <param name="parentFolderId"></param>
		/// <returns>Returns AuthAppResult. If the process is successful, returns noerr. </returns>
		AuthAppResult GetParentFolderId(long assetId, ref long parentFolderId);

		/// <summary>
		/// Get folder.
		/// </summary>
		/// <param name="folderId"></param>
		/// <returns></returns>
		object GetFolder(long folderId);

		/// <summary>
		/// Check whether or not there is a folder with the same name in the parent folder. 
		/// </summary>
		/// <param name="folderId">The folder ID to be placed below the folder </param>
		/// <param name="parentFolderId">Parent folder ID </param>
		/// <param name="str">Folder name </param>
		/// <param name="isExcluseOrgName">If true, exclude the current name and return the result. </param>
		/// <returns>True if the same name exists. </returns>
		bool ContainsSameNameFolder(long folderId, long parentFolderId, string str, bool isExcluseOrgName);

		/// <summary>
		/// Get the number of folders with the same name in the parent folder.
		/// </summary>
		/// <param name="folderId">The folder ID to be placed below the folder </param>
		/// <param name="parentFolderId">Parent folder ID </param>
		/// <param name="str">Folder name </param>
		/// <param name="retNum">Number of folders with the same name </param>
		/// <returns></returns>
		AuthAppResult GetSameNameFolderNum(long folderId, long parentFolderId, string str, ref int retNum);

		/// <summary>
		/// Rename a folder.
		/// </summary>
		/// <param name="folderId"></param>
		/// <param name="str"></param>
		/// <param name="parentFolderId"></param>
		/// <returns></returns>
		AuthAppResult RenameFolder(long folderId, string str, long parentFolderId);

		/// <summary>
		/// Check whether or not there is a child object in the folder.
		/// </summary>
		/// <param name="folderId"></param>
		/// <returns></returns>
		bool ContainsChildObject(long folderId);

		/// <summary>
		/// Remove a folder.
		/// </summary>
		/// <param name="folderId"></param>
		/// <returns></returns>
		AuthAppResult RemoveFolder(long folderId);

		/// <summary>
		/// Move a folder.
		/// </summary>
		/// <param name="folderId">The ID of the folder to be moved </param>
		/// <param name="parentFolderId">Parent folder ID </param>
		/// <returns></returns>
		AuthAppResult MoveFolder(long folderId, long parentFolderId);

		#endregion folder

		#region IsAssetRef method
    
		/// <summary>
		/// Determine whether or not the specified asset type exists.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		bool IsExistAsset(long id, ObjectType type);

		/// <summary>
		/// Determines whether the asset is referenced from PlayItem.
		/// </summary>
		/// <param name="assetId"></param>
		/// <returns></returns>
		bool IsAssetRefByPlayItem(long assetId);

		/// <summary>
		/// Determine whether the asset is referenced.
		/// </summary>
		/// <param name="assetId"></param>
		/// <returns></returns>
		bool IsAssetRef(long assetId);

		/// <summary>
		/// Determine whether the assets are referenced by Composition or Object.
		/// </summary>
		/// <param name="assetId"></param>
		/// <returns></returns>
		bool IsAssetRefByCompositionObject(long assetId);

		/// <summary>
		/// Determine whether the assets are referenced by the BDJObject.
		/// </summary>
		/// <param name="assetId"></param>
		/// <returns></returns>
		bool IsAssetRefByBDJO(long assetId);

		/// <summary>
		/// Determine whether the jars are referenced by the BDJObject.
		/// </summary>
		/// <param name="jarBDID"></param>
		/// <returns></returns>
		bool IsJarRefByBDJO(long jarBDID);

		/// <summary>
		/// Determines whether the Video is referenced by BackgroundColor  
		/// which is referenced from PlayItem as the last TextST Subtitle. 
		/// </summary>
		/// <param name="assetId"></param>
		/// <returns></returns>
		bool IsVideoRefByBackColorInfo(long assetId);
    
		/// <summary>
		/// Determine if the ODS is referred to, other than PlayItem/MovieObject.
		/// </summary>
		/// <param name="objectType"></param>
		/// <param name="objectID"></param>
		bool IsGraphicAssetReferenced(ObjectType objectType, long objectID);

		/// <summary>
		/// Get IDs of ClipInfo by ClipInfo's referred asset ID (reference from the asset).
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetClipInfoIDsByRefAssetId(long objectID, Hashtable idList);

		/// <summary>
		/// Get IDs of BackColorInfo by BackgroundColor's referred video ID (reference from the video).
		/// Getting BackgroundColor as the last subtitle from TextST inside the PlayItem.  
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetBackColorRefIDsByRefVideoId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Get IDs of Button by Button's referred SoundID (reference from the sound).
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetButtonIDsByRefSoundId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Get IDs of RegionStyle by RegionStyle's referred Font ID (reference from the font).
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetRegionStyleIDsByRefFontId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Get IDs of RegionSubtitle by RegionSubtitle's referred Font ID (reference from the font).
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetRegionSubTitleIDsByRefFontId(long objectID, Hashtable idList);

		/// <summary>
		/// Get IDs of Button by Button's referred StillImage ID (reference from the StillImage).
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetButtonIDsByRefStillImageId(long objectID, Hashtable idList);

		/// <summary>
		/// Get IDs of CompositionObject by CompositionObject's referred StillImage ID (reference from the StillImage).
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetCompositionObjectIDsByRefStillImageId(long objectID, Hashtable idList);

		/// <summary>
		/// Get IDs of BackColorInfo by BackgroundColor's referred StillImage ID (reference from the StillImage).
		/// Getting BackgroundColor as the last subtitle from TextST inside the PlayItem.  
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetBackColorRefIDsByRefStillImageId(long objectID, Hashtable idList);

		/// <summary>
		/// The idList table is supplied by the caller and filled in place rather than returned, so
		/// one table can collect IDs across several lookups. The caller owns the table and decides
		/// whether to clear it beforehand.
		/// </summary>
		void GetIDsByRefBogId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Fills the caller's table with the IDs of objects that reference the given button ID.
		/// Like the other reference lookups, it returns nothing and reports results only through
		/// idList.
		/// </summary>
		void GetIDsByRefButtonId(long objectID, Hashtable idList);

		/// <summary>
		/// Fills idList with the IDs of DialogRegion objects whose RegionStyle reference matches
		/// objectID.
		/// </summary>
		void GetDialogRegionIDsByRefRegionStyleId(long objectID, Hashtable idList);

		/// <summary>
		/// Fills idList with the IDs of objects that reference the given palette ID. Nothing is
		/// returned, so an empty table after the call is the only sign of no references.
		/// </summary>
		void GetIDsByRefPaletteId(long objectID, Hashtable idList);

		/// <summary>
		/// Get IDs of PlayItem by referenced clip(object) ID.
		/// </summary>
		/// <param name="objectID"></param>
		/// <param name="idList"></param>
		void GetPlayItemIDsByRefClipId(long objectID, Hashtable idList);

    /// <summary>
    /// Get IDs of SubPlayItem by referenced clip(object) ID.
    /// </summary>
    /// <param name="objectID"></param>
    /// <param name="idList"></param>
    void GetSubPlayItemIDsByRefClipId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Fills idList with GraphicObject IDs that refer to the given StillImage ID, in the same
		/// in-place style as the Button and CompositionObject variants above.
		/// </summary>
		void GetGraphicObjectIDsByRefStillImageId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Fills idList with CompositionObject IDs that refer to the given Window ID.
		/// </summary>
		void GetCompositionObjectIDsByRefWindowId(long objectID, Hashtable idList);
    
		/// <summary>
		/// Fills idList with DialogPresentation IDs that refer to the given palette ID.
		/// </summary>
		void GetDialogPresentationIDsByRefPaletteId(long objectID, Hashtable idList);

		/// <summary>
		///  Confirm whether the Episode of AV-TS is asset or subasset. 
		/// </summary>
		/// <param name="objectID"></param>
		/// <returns></returns>
		bool IsVirtualAsset(long objectID);
		
		/// <summary>
		/// Set virtual flag by assetID from ODS.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="virtualFlag"></param>
		/// <returns></returns>
		AuthAppResult SetVirtualFlagByAssetID(long id, bool virtualFlag);

		/// <summary>
		/// Get Frame rate of upstream asset.
		/// </summary>
		/// <param name="curId"></param>
		/// <param name="curType"></param>
		/// <param name="upstreamType"></param>
		/// <returns>Frame rate of asset.</returns>
		int GetUpstreamFrameRate(long curId, ObjectType curType, ObjectType upstreamType);

		/// <summary>
		/// Search asset object for upstream asset.
		/// </summary>
		/// <param name="curId"></param>
		/// <param name="curType"></param>
		/// <param name="upstreamType"></param>
		/// <returns></returns>
		object SearchUpstreamAssetObject(long curId, ObjectType curType, ObjectType upstreamType);

		/// <summary>
		/// Get the ID of the asset that exist in a path with the specified type. 
		/// </summary>
		/// <param name="startId"></param>
		/// <param name="targetType"></param>
		/// <param name="searchedID">The search result whether you found the asset</param>
		/// <returns></returns>
		bool SearchUpstreamAssetObjectID(long startId, ObjectType targetType, out long searchedID);

		/// <summary>
		/// Search the BDJObject for upstream folder.
		/// </summary>
		/// <param name="curId"></param>
		/// <param name="curType"></param>
		/// <returns></returns>
		object SearchUpstreamBDJObject(long curId, ObjectType curType);

		/// <summary>
		/// Walks from a button ID up to the IgPage that owns it. The parameter is the button's
		/// object ID, not the ushort button ID returned by GetButtonIDByID.
		/// </summary>
		DbIgPage GetIgPageByChildButtonID(long buttonID);

		#endregion IsAssetRef method

		#region asset

		/// <summary>
		/// The object type travels with the ID, so one call can remove assets of different kinds.
		/// Passing a type that does not match the ID is outside this contract.
		/// </summary>
		AuthAppResult RemoveAsset(long assetId, ObjectType objectType);

		/// <summary>
		/// Returns object because the concrete type depends on objectType. Callers must cast to the
		/// Db type that matches the kind they asked for.
		/// </summary>
		object GetAsset(long assetId, ObjectType objectType);

		/// <summary>
		/// Takes an untyped asset, so the kind is decided by the runtime type of dbAsset rather
		/// than by a separate parameter.
		/// </summary>
		AuthAppResult SetAsset(object dbAsset);

		#endregion

		#region PlayList/IM

		DbPlayList GetPlayList(long playListId); 

		/// <summary>
		/// Looks a play list up by its disc numbering (BDID, an int) rather than by the long
		/// database ID used by GetPlayList. The two numbering spaces are separate.
		/// </summary>
		DbPlayList GetPlayListByBDID(int bdid);

		DbPlayItem GetPlayItem(long playItemId);

		AuthAppResult RemovePlayList(long id);

		AuthAppResult RemovePlayItem(long id);

		AuthAppResult SetPlayList(DbPlayList dbPlayList);

		AuthAppResult SetPlayItem(DbPlayItem dbPlayItem);

		int GetNumberOfPlayLists();

		int GetNumberOfPlayItems();

		int GetNumberOfSubPaths();

		int GetNumberOfPlMarks();

		/// <summary>
		/// This overload counts only within one play list. The parameterless overload above counts
		/// across the whole project.
		/// </summary>
		int GetNumberOfPlayItems(long playListId);

		int GetNumberOfSubPaths(long playListId);

		int GetNumberOfPlMarks(long playListId);

		/// <summary>
		/// Returns success as a bool and writes the type through the ref parameter. The value of
		/// playListType should only be read when the call returns true.
		/// </summary>
		bool GetPlayListType(long id, ref int playListType);

    DbPlMark GetPLMark(long plmarkId);

    AuthAppResult SetPLMark(DbPlMark dbPlMark);

    AuthAppResult RemovePLMark(long id);

    DbSubPlayItem GetSubPlayItem(long subPlayItemId);

    ArrayList GetSubPlayItemAll();

    /// <summary>
    /// A sub play item holds several clip entries addressed by a ushort index, so one SubPlayItem
    /// ID can yield more than one SubClipEntry.
    /// </summary>
    SubClipEntry GetSubClipEntry(long subPlayItemId, ushort index);

    AuthAppResult SetSubPlayItem(DbSubPlayItem dbSubPlayItem);

    /// <summary>
    /// The entry is stored at index under the given item ID. The same (item, index) pair is the key
    /// used by GetSubClipEntry.
    /// </summary>
    AuthAppResult SetSubClipEntry(SubClipEntry dbSubClipEntry, long playItemId, ushort index);

    AuthAppResult RemoveSubPlayItem(long id);

    DbSubPath GetSubPath(long subPathId);

    AuthAppResult SetSubPath(DbSubPath dbSubPath);

    AuthAppResult RemoveSubPath(long id);

    #endregion PlayList/IM

    #region ClipInfo
		DbClipInfo GetClipInfo(long id);
	
		DbClipInfo GetClipInfoByBDID(int bdid);

		ArrayList GetClipInfoByReferenceId(long referenceId);
    
		AuthAppResult SetClipInfo(DbClipInfo dbClipInfo);

		/// <summary>
		/// Writes only the reference part of the clip info, as distinct from SetClipInfo, which
		/// stores the record itself.
		/// </summary>
		AuthAppResult SetRefOfClipInfo(DbClipInfo dbClipInfo);

		/// <summary>
		/// A play item reference is keyed by play list, play item and angle together. The same play
		/// item under a different angleId is a separate reference, so removal must pass the same
		/// four values.
		/// </summary>
		AuthAppResult AddPlayItemRefOfClipInfo(long clipInfoId, long playListId, 
				long playItemId, int angleId);

    /// <summary>
    /// Sub play item references use the sub path ID in place of an angle.
    /// RemoveSubPlayItemRefOfClipInfo must be given the same four values to match.
    /// </summary>
    AuthAppResult AddSubPlayItemRefOfClipInfo(long clipInfoId, long playListId, 
      long subPathId, long subPlayItemId);
    
		AuthAppResult RemovePlayItemRefOfClipInfo(long clipInfoId, long playListId, 
			long playItemId, int angleId);

    AuthAppResult RemoveSubPlayItemRefOfClipInfo(long clipInfoId, long playListId, 
      long subPathId, long subPlayItemId);

		AuthAppResult RemoveClipInfo(long id);

		/// <summary>
		/// Returns long, unlike the int counts for play lists and titles.
		/// </summary>
		long GetNumberOfClipInfos();
    #endregion

    #region Mux/Downloader/DownMix

		AuthAppResult RemoveMuxInfo();

		AuthAppResult RemoveDownloaderInfo();

    DbDownMixCoefficient GetDownMixCoefficient(long id);

    AuthAppResult SetDownMixCoefficient(DbDownMixCoefficient dbCoeff);

    AuthAppResult RemoveDownMixCoefficient(long id);
    #endregion

    #region AVDB
    /// <summary>
		/// Load ProjectDB
		/// </summary>
		/// <returns></returns>
		AuthAppResult InitProjectDB();
		
		/// <summary>
		/// Set Project Desc
		/// </summary>
		/// <param name="dbProjectDesc"></param>
		AuthAppResult SetProjectDesc(ProjectDesc dbProjectDesc);
		
		DbFirstPlayback GetFirstPlayback();

		long GetFirstPlaybackID();

		DbTopMenu GetTopMenu();

		long GetTopMenuID();

		AuthAppResult SetFirstPlayback(DbFirstPlayback obj);

		AuthAppResult SetTopMenu(DbTopMenu obj);

		DbTitle GetTitle(long titleId);

		int GetNumberOfTitles();

		int GetNumberOfMovieObjects();

		DbMovieObject GetMovieObject(long movieObjectId);

		DbTitle GetTitleByBDID(int bdid);

		DbMovieObject GetMovieObjectByBDID(int bdid);

		AuthAppResult SetTitle(DbTitle dbTitle);
	
		AuthAppResult SetMovieObject(DbMovieObject dbMo);

		AuthAppResult RemoveTitle(long id);
	
		AuthAppResult RemoveMovieObject(long id);

		AuthAppResult RemoveNaviCmdList(long id);

		int GetNumberOfBDJObjects();

		DbBDJObject GetBDJObject(long bdjObjectId);
		
		/// <summary>
		/// BDJ object BDIDs are long here, while play list, title and movie object BDIDs are int.
		/// Callers must not narrow them.
		/// </summary>
		DbBDJObject GetBDJObjectByBDID(long bdid);
	
		AuthAppResult SetBDJObject(DbBDJObject dbBdjo);

		AuthAppResult RemoveBDJObject(long id);

		/// <summary>
		/// Maps a database ID to the BDJ object's disc numbering. ConvertIDToJarBDID is the
		/// matching call for jars.
		/// </summary>
		long ConvertIDToBDJOBDID(long id);

		DbBDJApplication GetBDJApplication(long id); 

		AuthAppResult SetBDJApplication(DbBDJApplication dbBdjo);

		AuthAppResult RemoveBDJApplication(long id);

		DbBDJProfile GetBDJProfile(long id);
	
		AuthAppResult SetBDJProfile(DbBDJProfile dbBdjo);

		AuthAppResult RemoveBDJProfile(long id);

		DbBDJApplicationName GetBDJApplicationName(long id);

		AuthAppResult SetBDJApplicationName(DbBDJApplicationName dbBdjo);
	
		AuthAppResult RemoveBDJApplicationName(long id);

		int GetNumberOfJars();

		DbJar GetJar(long jarId);

		DbJar GetJarByBDID(long bdid);

		AuthAppResult SetJar(DbJar dbJar);

		AuthAppResult RemoveJar(long id);
	
		long ConvertIDToJarBDID(long id);

		string GetCommand();
	
		AuthAppResult SetCommand(string command);

		/// <summary>
		/// PSR and GPR values are exchanged as whole Hashtables. A set call passes the complete
		/// table rather than a single register.
		/// </summary>
		Hashtable GetPSRs();
	
		AuthAppResult SetPSRs(Hashtable psrs);

		Hashtable GetGPRs();
	
		AuthAppResult SetGPRs(Hashtable gprs);

		/// <summary>
		/// Child lookup is filtered by editor type as well as by parent folder, so the same folder
		/// can give different lists for different editors.
		/// </summary>
		ArrayList GetChildObjects(EditorType editorType, long parentFolderId);

		/// <summary>
		/// The isFolder flag tells whether parentId names a folder or an object, because both use
		/// the same long ID space.
		/// </summary>
		ArrayList GetChildIDListInParent(long parentId, bool isFolder);
        
		#endregion AVDB

		#region layoutDB

		/// <summary>
		/// The id argument identifies the item being named, so a name check can skip that item's
		/// own entry when it is renamed.
		/// </summary>
		bool ContainsSameNameAssetInFolder(long parentFolderId, string str, long id);

		bool ContainsSameNameAssetInObject(long parentObjectId, string str, long id);
      
		VolumeInfo GetLayoutVolume();

		LayerInfo GetLayoutLayer();

		byte GetNumberOfLayers();

		ArrayList GetFileEntryIdList(); 

		ArrayList GetFileEntryList(); 

		/// <summary>
		/// File entries are keyed by a uint fileId, not by the long database ID used elsewhere.
		/// </summary>
		FileEntry GetFileEntry(uint fileId);

		ArrayList GetVirtualPackageList(); 

		ArrayList GetBindingUnitList(); 

		ArrayList GetInterleaveUnit(); 

		ArrayList GetTitleIDList(); 

		ArrayList GetTitleContentsList(); 
	
		ProgressivePlayList GetProgressivePlayList(); 

		AuthAppResult SetLayoutVolume(VolumeInfo dbVolumeInfo);

		AuthAppResult SetLayoutLayer(LayerInfo dbLayerInfo);

		AuthAppResult SetFileEntryList(FileEntryList dbFileEntryList);

		AuthAppResult AddFileEntry(FileEntry dbFileEntry);

		AuthAppResult RemoveFileEntry(uint fileId);

    AuthAppResult SetVirtualPackageList(VirtualPackageDirStruct dbDirStruct);

		AuthAppResult AddVirtualPackageDirEntry(DirEntry dbParentDirEntry, DirEntry dbDirEntry);

		AuthAppResult RemoveVirtualPackageDirEntry(DirEntry dbParentDirEntry, uint dirId);

		AuthAppResult SetBindingUnitList(BindingUnitDirStruct dbDirStruct);
	
    AuthAppResult RemoveBindingUnitDirEntry(DirEntry dbParentDirEntry, uint dirId);
		
    AuthAppResult SetInterleaveGroup(InterleaveGroupingStruct dbInterleave);
    
		AuthAppResult SetTitleContents(IndexTitleContents dbIndexTitle);

		AuthAppResult UpdateTitleContents(TitleContents dbTitleContents);

		AuthAppResult SetProgressivePlayList(ProgressivePlayList dbpPlayList);

		AuthAppResult RemoveProgressivePlayList(uint fileId);

		#endregion layoutDB

		#region projectDB

		ProjectDesc GetProjectInfo(); 

		void UpdateProjectInfoOrganizationID(); 

		DbMuxInfo GetMuxInfo();

		AuthAppResult SetMuxInfo(DbMuxInfo dbMuxInfo);

		DbDownloaderInfo GetDownloaderInfo();
  
		AuthAppResult SetDownloaderInfo(DbDownloaderInfo dbDLInfo);

		ArrayList GetAllScenarioInfo();
	
		/// <summary>
		/// A scenario entry is identified by its own ID and type, its parent ID and type, and an
		/// index. RemoveScenarioInfo takes the same five values.
		/// </summary>
		DbScenarioObjectInfo GetScenarioInfo(long id, DbDataObjectType type, long parentId, DbDataObjectType parentType, int index);
	
		AuthAppResult SetScenarioInfo(DbScenarioObjectInfo info);
	
		AuthAppResult RemoveScenarioInfo(long id, DbDataObjectType type, long parentId, DbDataObjectType parentType, int index);
			
		AuthAppResult RemoveChildScenarioInfo(long parentId);
			
		AuthAppResult SetAudio(object obj);

		AuthAppResult SetVideo(object obj);

		AuthAppResult SetPg(object obj);

		AuthAppResult SetIg(object obj);

		AuthAppResult SetSound(object obj);

		AuthAppResult SetStillImage(object obj);

		AuthAppResult SetFont(object obj);

		object GetNaviCmdList(long id); 
	
		AuthAppResult SetNaviCmdList(object obj);

		DbNaviRegister GetNaviRegister(long id);
	
		AuthAppResult SetNaviRegister(object obj);

		AuthAppResult RemoveNaviRegister(long id);

		object GetUoMaskTable(long uoMaskTableId);

		AuthAppResult SetUoMaskTable(object obj);

		AuthAppResult RemoveUoMaskTable(long id);

		object GetPiPMetadataBlock(long pipMetadataId);
	
		AuthAppResult SetPiPMetadata(object obj);

		AuthAppResult RemovePiPMetadata(long id);

		object GetSkInfo(); 
	
		AuthAppResult SetSkInfo(object obj);

		AuthAppResult RemoveSkInfo();

		/// <summary>
		/// Returns an int SKB number for a folder. GetStartSKPlayListBDID then takes that number,
		/// not the folder ID.
		/// </summary>
		int GetSKBIDbyFolderID(long folderID); 
	
		int GetStartSKPlayListBDID(int skbID); 

		byte GetSkbNumber(); 

		DbDataObjectType GetDbDataObjectTypeFromID(long id);
		
		ObjectType GetObjectTypeFromID(long id);
	
		AuthAppResult SaveXml(string filePath);

		/// <summary>
		/// Loading reports progress through the ProjectReader.ProcessingHandler callback given by
		/// the caller.
		/// </summary>
		AuthAppResult LoadProject(string filePath, ProjectReader.ProcessingHandler handler); 

		AuthAppResult ExportDBFileForBDJEditor(string filePath); 

		ArrayList GetFolderIdList(); 

		ArrayList GetIGIdList(); 

		ArrayList GetPGIdList();
	
		/// <summary>
		/// Both lists are ref parameters, so the method may replace the caller's list objects
		/// instead of adding to them. Callers should read the variables after the call rather than
		/// keep earlier references.
		/// </summary>
		AuthAppResult GetIGObjectRefList(long id, ref ArrayList compositionList, ref ArrayList buttonList);

		AuthAppResult GetPGObjectRefList(long id, ref ArrayList compositionList);
	
		AuthAppResult GetAllNaviCmdListByIGID(long id, ref ArrayList naviCmdList);

		ArrayList GetTextSTIdList(); 

		AuthAppResult GetRegionStyleListByTextSTId(long id, ref ArrayList regionStyleList);

		ArrayList GetAssetIdListByDbDataObjectTypes(DbDataObjectType[] dbObjectTypes); 
	
		ArrayList GetFontIdList(); 

		DbFont GetFontByBDID(long bdid); 

		ArrayList GetSoundIdList(); 
		
		ArrayList GetPlayListIdList();

		ArrayList GetPlayItemIdList();

		ArrayList GetUoMaskTableIdList();

		ArrayList GetPlMarkIdList();

		ArrayList GetSubPathIdList();

		ArrayList GetSubPlayItemIdList();
    
		ArrayList GetTitleIdList();

		ArrayList GetMovieObjectIdList();

		ArrayList GetNaviCmdListIdList();

		ArrayList GetNaviRegisterIdList();

		ArrayList GetPlayListBDIDList();
		
		ArrayList GetTitleBDIDList();

		ArrayList GetMovieObjectBDIDList();

    ArrayList GetSoundIDIdList();

    ArrayList GetFontFileNameIdList();

		ArrayList GetClipInfoIdList();

		ArrayList GetClipInfoBDIDList();

		ArrayList GetBDJObjectIdList();

		ArrayList GetJarIdList();

		ArrayList GetBDJObjectBDIDList();
	
		ArrayList GetJarBDIDList();

		ArrayList GetODSIdList();

		/// <summary>
		/// The name is passed by ref and may come back changed to a unique one. The bool result
		/// tells whether a usable name was set.
		/// </summary>
		bool SetUniqueAssetName(long id, long parentId, bool isFolder, ref string name);

    /// <summary>
    /// Like SetUniqueAssetName, but the file path is adjusted along with the name, so both ref
    /// values should be read back after the call.
    /// </summary>
    bool SetUniqueAssetNameAndFilePath(long id, long parentId, bool isFolder, ref string name, ref string filePath);

    DbTextSubtitle GetTextSubtitle(long id);

    object GetIgEpoch(long id);

    object GetIgDisplaySet(long id);

    object GetIgPage(long id);

    /// <summary>
    /// A page is addressed here by its byte page ID within a display set, not by its long database
    /// ID.
    /// </summary>
    object GetIgPageByPageID(long dispaySetId, byte pageId);

    object GetPgEpoch(long id);

    object GetPgDisplaySet(long id);

    object GetPgPage(long id);

    object GetIgPgPalette(long id);

    object GetTextStPalette(long id);

    object GetIgPgPaletteWithContents(long id);

    object GetTextStPaletteWithContents(long id);

    DbBog GetBog(long id);

    DbButton GetButton(long id);

    /// <summary>
    /// Turns a button's long database ID into its ushort button number.
    /// </summary>
    ushort GetButtonIDByID(long buttonObjectID);

    DbEffectSequence GetEffectSequence(long id);

    DbEffect GetEffect(long id);

    DbWindow GetWindow(long id);

    DbComposition GetComposition(long id);

    DbDialogStyle GetDialogStyle(long id);

    DbRegionStyle GetRegionStyle(long id);

    DbUserControlStyle GetUserControlStyle(long id);

    DbDialogPresentation GetDialogPresentation(long id);

    DbDialogRegion GetDialogRegion(long id);

    DbRegionSubtitle GetRegionSubtitle(long id);

    AuthAppResult SetTextSubtitle(object obj);

    AuthAppResult SetIgEpoch(object obj);

    AuthAppResult SetPgEpoch(object obj);

    AuthAppResult SetIgPgPalette(object obj);

    AuthAppResult SetTextStPalette(object obj);

    AuthAppResult SetIgDisplaySet(object obj);

    AuthAppResult SetPgDisplaySet(object obj);

    AuthAppResult SetIgPage(object obj);

    AuthAppResult SetPgPage(object obj);

    AuthAppResult SetBog(object obj);

    AuthAppResult SetButton(object obj);

    AuthAppResult SetEffectSequence(object obj);

    AuthAppResult SetEffect(object obj);

    AuthAppResult SetWindow(object obj);

    AuthAppResult SetComposition(object obj);

    AuthAppResult SetDialogStyle(object obj);

    AuthAppResult SetRegionStyle(object obj);

    AuthAppResult SetUserControlStyle(object obj);

    AuthAppResult SetDialogPresentation(object obj);

    AuthAppResult SetDialogRegion(object obj);
  
    AuthAppResult SetRegionSubtitle(object obj);

    bool IsNewAsset(long id, ObjectType type);

    bool GetUpdateFlag(long id, ObjectType objectType);

    /// <summary>
    /// The overload without objectType finds the object by ID alone. SetTSUpdateFlag is a separate
    /// flag and is not set by these calls.
    /// </summary>
    AuthAppResult SetUpdateFlag(long id, ObjectType objectType, bool flag);

    AuthAppResult SetUpdateFlag(long id, bool flag);

    AuthAppResult SetTSUpdateFlag(long id, bool flag);

    DbDataObjectType ConvertToDbDataObjectType(ObjectType objectType);

    ObjectType ConvertToObjectType(DbDataObjectType dbObjType);
    #endregion DB

		#region for undo control

		/// <summary>
		/// The current revision number, used by the Undo and Redo overloads that take a target
		/// revision.
		/// </summary>
		int Revision {get;}

		bool HasChanges();

		/// <summary>
		/// The snapshot flag is passed through with the commit. The int result can be compared with
		/// Revision.
		/// </summary>
		int CommitChanges(bool snapshot);

		void AcceptChanges();

	  /// <summary>
	  /// Accepts only pending file record changes and leaves other pending changes as they are.
	  /// </summary>
	  void AcceptChangesForFileRecords();
		
		void DiscardChanges();

    void ClearDeltas();

    void ClearOldestDelta();

    bool CanUndo {get;}

    bool CanRedo {get;}

		void Undo();

		void Redo();

    /// <summary>
    /// The revision overloads move to a given revision instead of one step. isRemakeDelta controls
    /// whether the undo history is rebuilt while doing so.
    /// </summary>
    void Undo(int revision);

    void Undo(int revision, bool isRemakeDelta);

    void Redo(int revision);
    
    void CreateSnapshot();
    #endregion for undo control

    #region API of class BDDB
    /// <summary>
    /// Every GetNew call below has a matching Return call. An ID taken and then not used should be
    /// handed back through its matching Return method so it can be numbered again.
    /// </summary>
    long GetNewID();

		/// <summary>
		/// Claims a specific BDID for the given numbering type. The bool result tells whether the
		/// reservation was made, so a false result means the number cannot be used.
		/// </summary>
		bool ReservedBDID(NumberingType type, int bdid);

		bool IsUsedId(long uniqueId, NumberingType type);
			
		int GetNewPlayListBDID();

		int GetNewTitleBDID();

		int GetNewMovieObjectBDID();

		int GetNewClipInfoBDID();

		uint GetNewSoundID();

    uint GetNewFontFileNameID();

		long GetNewBDJObjectBDID();

		long GetNewJarBDID();

		void ReturnID(long id);

    void ReturnPlayListBDID(int bdid);

    void ReturnTitleBDID(int bdid);

    void ReturnMovieObjectBDID(int bdid);

    void ReturnClipInfoBDID(int bdid);

    void ReturnSoundID(uint soundID);

    void ReturnFontFileNameID(uint fontFileNameID);

    void ReturnBDJObjectBDID(long bdid);

    void ReturnJarBDID(long bdid);

		/// <summary>
		/// Ties an already chosen title BDID to a database ID. Unlike GetNewTitleBDID, it does not
		/// take a fresh number.
		/// </summary>
		void UpdateTitleBDID(int bdid, long id); 

		void UpdateMovieObjectBDID(int bdid, long id);

    void RemoveUnreferencedODS();

    ArrayList GetAudioReferenceOriginIdList(long idRef);

    ArrayList GetPgTextStReferenceOriginIdList(long idRef);

    ArrayList GetIgReferenceOriginIdList(long idRef);

    ArrayList GetDbCompositionObjectByReferenceId(long referenceId);

    ArrayList GetDbButtonObjectByReferenceId(long referenceId);

    string GetObjectName(long id);

    /// <summary>
    /// The unique ID is untyped. idType says how to read it before it is mapped to a long ID.
    /// </summary>
    long ConvertUniqueIDToID(object uniqueId, UniqueIDType idType);

    /// <summary>
    /// Indexes are positions within one play list. GetPlayItemIndexFromID is the reverse mapping
    /// and returns int.
    /// </summary>
    long GetPlayItemIDFromIndex(long playListId, long playItemIndex);

    long GetPlmarkIDFromIndex(long playListId, long plmarkIndex);

		int GetPlayItemIndexFromID(long playListId, long playItemId);

		int GetSubPathIndexFromID(long playListId, long subPathId);

    int GetPlMarkIndexFromID(long playListId, long plmarkId);

	#endregion
    #region common

    /// <summary>
    /// Obtains an ID of the parent object.
    /// </summary>
    /// <param name="id">An ID of a child object.</param>
    /// <param name="parentId">
    /// An ID of a patent object.
    /// When folder is a parent, it is always Id.Folder. 
    /// </param>
    /// <returns></returns>
    bool GetParentID(long id, out long parentId);

    /// <summary>
    /// Searches upward until it reaches a parent of parentType. The bool result tells whether one
    /// was found, and parentId is only meaningful when it is true.
    /// </summary>
    bool GetParentObjectIDReflexive(long id, DbDataObjectType parentType, out long parentId);

    string[] GetChildNames(long id);

    /// <summary>
    /// The overload with searchInFolder controls whether children are gathered through folders as
    /// well.
    /// </summary>
    string[] GetChildNames(long id, bool searchInFolder);

    ArrayList GetAllVideo();

    ArrayList GetAllStillImage();

    /// <summary>
    /// The Actual variants are separate from GetAllVideo and GetAllStillImage, alongside the
    /// virtual asset flag used by IsVirtualAsset.
    /// </summary>
    ArrayList GetAllActualVideo();

    ArrayList GetAllActualStillImage();

    ArrayList GetAllTextST();

		Hashtable GetAllMovieObjectInfoTable();

		Hashtable GetAllTitleInfoTable();

		Hashtable GetAllPlayListInfoTable();

    ArrayList GetChildPlayItemNameList(long playListId);
    
    ArrayList GetChildPlMarkNameList(long playListId);

    #region Obj for checking whether in existence case of id. 

    AuthAppResult SetIsUsedContentFlag(long id, ObjectType type, bool isUsedContent);

    bool GetIsUsedContentFlag(long id, ObjectType type); 

		/// <summary>
		/// Times are written through the ref parameters. The bool result tells whether they were
		/// set, so callers should check it before using them.
		/// </summary>
		bool GetStartAndEndTimeOfPG(long id, ref ulong startTime ,ref ulong endTime);

    bool GetStartAndEndTimeOfPGEpoch(long id, ref ulong startTime ,ref ulong endTime);

    bool GetStartAndEndTimeOfPGDisplaySet(long id, ref ulong startTime ,ref ulong endTime);

    bool GetStartAndEndTimeOfPGPage(long id, ref ulong startTime ,ref ulong endTime);

		bool GetMinAndMaxPtsOfIG(long id, ref ulong minPts, ref ulong maxPts);

    bool GetMinAndMaxPtsOfIGEpoch(long id, ref ulong minPts, ref ulong maxPts);

    /// <summary>
    /// A display set has a single PTS rather than a start and end pair.
    /// </summary>
    bool GetPtsOfIGDisplaySet(long id, ref ulong pts);

    bool GetStartAndEndTimeOfTextST(long id, ref ulong startTime ,ref ulong endTime);

    bool GetStartAndEndTimeOfDialogPresentation(long id, ref ulong startTime ,ref ulong endTime);
    
		bool GetStartAndEndTimeOfIG(long id, ref ulong startTime ,ref ulong endTime);

    bool GetStartAndEndTimeOfIGEpoch(long id, ref ulong startTime ,ref ulong endTime);

    bool GetStartAndEndTimeOfIGDisplaySet(long id, ref ulong startTime ,ref ulong endTime);

    #endregion

    #region file

    string GetFilePathByID(long id);

		/// <summary>
		/// Matching objects are appended to the caller's foundObjects list. The overload taking a
		/// long ID searches under that parent instead of by type.
		/// </summary>
		AuthAppResult GetObjectByName(string name,ObjectType objectType,ArrayList foundObjects);
      
		AuthAppResult GetObjectByName(string name, long parenteID, ArrayList foundObjects);

		/// <param name="dbObjectTypes">asset type.</param>
    /// <param name="includesVirtualAssets"></param>
    /// <returns></returns>
		/// <remarks>When you use this method, you should consider what it should have 
		/// to return referred files.</remarks>
    IDictionary GetDependentFilePathsByDbDataObjectTypes(DbDataObjectType[] dbObjectTypes, bool includesVirtualAssets); 

		/// <summary>
		/// includesVirtualAssets decides whether paths of virtual assets are part of the result,
		/// matching the flag of the same name in GetDependentFilePathsByDbDataObjectTypes.
		/// </summary>
		string[] GetDependentFilePathsByID(long id, bool includesVirtualAssets);

    DbEncodeType GetDbEncodeTypeByID(long id);
          
    DbFileRecord GetDbFileRecord(string filePath);

		AuthAppResult SetDbFileRecord(DbFileRecord dbFileRecord);

    AuthAppResult RemoveDbFileRecord(string filePath);

    string[] GetFilePathsOfFileRecords();

    /// <summary>
    /// File records are keyed by their path string. The same path is used to get, remove and test a
    /// record.
    /// </summary>
    bool IsUnlinkDbFileRecord(string filePath);
    #endregion

    #region AACS

		/// <summary>
		/// Get AACSInfo.
		/// </summary>
		/// <returns></returns>
		DbAACSInfo GetDbAACSInfo();

		/// <summary>
		/// Set AACSInfo.
		/// </summary>
		/// <param name="aacsInfo"></param>
		AuthAppResult SetDbAACSInfo(DbAACSInfo aacsInfo);

		/// <summary>
		/// Removal takes no ID because there is only one AACS info record, read and written by
		/// GetDbAACSInfo and SetDbAACSInfo.
		/// </summary>
		AuthAppResult RemoveDbAACSInfo();

    /// <summary>
    /// There is one CPCMF record, like the AACS info above, so it is read, set and removed without
    /// an ID.
    /// </summary>
    DbCPCMF GetDbCPCMF();

    AuthAppResult SetDbCPCMF(DbCPCMF cpCmf);

    AuthAppResult RemoveDbCPCMF();

    #endregion
    #endregion
	}
}
