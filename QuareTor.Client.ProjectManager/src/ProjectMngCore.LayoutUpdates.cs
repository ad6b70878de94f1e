/*
 * Moves disc layout settings between the UI-side layout asset classes and the database-side
 * structures reached through this.access, as one part of the partial ProjectMngCore class. One
 * reader rebuilds a layer asset from stored layer info. The writers copy an asset's fields or
 * directory tree into LayerInfo, FileEntry, DirEntry, group or title structures and hand them to
 * an access call; most of them, on success, record an update flag for the matching object type
 * through SetUpdateFlag with object id -1 and set the project state to Updated. Each method
 * returning an AuthAppResult first checks EnableUpdateDB, directly or through its Core method,
 * starts from an Error result, and turns any exception into a code with ConvertExceptionToPmngCode
 * instead of throwing. The private Core writers can keep the written asset in an m_ cache field,
 * but their public wrappers pass false, so a successful public write clears that cache.
 */
using System;
using System.Collections;
using QuareTor.Database;
using QuareTor.Objects;
using QuareTor.Objects.Layout;
using QuareTor.Objects.CPS;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Environment;
using QuareTor.Library.FileTracking;
using QuareTor.Common.Interface;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Library;
using QuareTor.Library.Mui;
using QuareTor.Resource;

namespace QuareTor.Client.ProjectManager
{
    /// <summary>プロジェクト管理のインターフェースクラス（ProjectMng.cs）で使用する非公開メソッドを収めるクラス</summary>
    public partial class ProjectMngCore
    {
        #region { Public methods }
        //--- Volume ---
        public object GetLayoutLayer()
        {
            // Builds a LayoutLayerAsset from the stored layer info. It returns null when access
            // returns no layer info and also when any step throws, so callers get no error code
            // and cannot tell the two cases apart.
            object obj = null;
            try
            {
                LayerInfo layerInfo = this.access.GetLayoutLayer();
                if(layerInfo != null)
                {
                    LayoutLayerAsset layoutLayerAsset = new LayoutLayerAsset();
                    // Each field is copied only when its presence flag is set; a field whose flag
                    // is clear keeps whatever value a new LayoutLayerAsset starts with.
                    if (layerInfo.IsBreakBeforeFileIdFlg())
                    {
                        layoutLayerAsset.LayerBreakFileID = layerInfo.GetBreakBeforeFileId();
                    }
                    if (layerInfo.IsLayerMaxSizeFlg())
                    {
                        layoutLayerAsset.LayerMaxSize = layerInfo.GetLayerMaxSize();
                    }
                    if (layerInfo.IsNumberOfLayerFlg())
                    {
                        layoutLayerAsset.NumberOfLayer = layerInfo.GetNumberOfLayer();
                    }
                    if (layerInfo.IsIsLayerBreakPTSFlg())
                    {
                        layoutLayerAsset.IsLayerBreakByPTS = layerInfo.GetIsLayerBreakPTS();
                    }
                    if (layerInfo.IsLayerBreakPTSFlg())
                    {
                        layoutLayerAsset.LayerBreakPTS = layerInfo.GetLayerBreakPTS();
                    }
                    if (layerInfo.IsLayerBreakPTSToleranceFlg())
                    {
                        layoutLayerAsset.LayerBreakPTSTolerance = layerInfo.GetLayerBreakPTSTolerance();
                    }
                    if (layerInfo.IsMirrorBeforeFileIdFlg())
                    {
                        layoutLayerAsset.MetadataMirrorFileID = layerInfo.GetMirrorBeforeFileId();
                    }
                    if (layerInfo.IsStcIdFlg())
                    {
                        layoutLayerAsset.LayerBreakPTSSTCID = layerInfo.GetStcId();
                    }
                    if (layerInfo.IsDiscTypeFlg())
                    {
                        // The stored disc type is an integer cast straight to LayoutDiscType;
                        // SetLayoutLayer writes it back with the reverse int cast.
                        layoutLayerAsset.DiscType = (LayoutDiscType)layerInfo.GetDiscType();
                    }
                    // The layer settings are project-wide, so the update flag is read under object
                    // id -1, the same id SetLayoutLayer uses when it stores the flag.
                    long ObjID = -1;
                    layoutLayerAsset.UpdateFlag = this.access.GetUpdateFlag(ObjID, ObjectType.LayoutLayer);
                    obj = layoutLayerAsset;
                }
            }
            catch
            {
                // Any exception, including one from the access calls, is swallowed and reported
                // only as a null result.
                return null;
            }
            return obj;
        }

        /// <summary>
        /// Stores only the volume id from a LayoutVolumeAsset. When the argument is null or of
        /// another type, the is check fails, nothing is written and the Error result it started
        /// with is returned.
        /// </summary>
        public AuthAppResult SetLayoutVolume(object LayoutVolumeClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                // When the project database may not be updated, the code from
                // GetProjectDBStateErrorResultCode is returned before anything is read or written;
                // every writer below begins with this same check.
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                if (LayoutVolumeClass is LayoutVolumeAsset)
                {
                    LayoutVolumeAsset layoutVolumeAsset = (LayoutVolumeAsset)LayoutVolumeClass;
                    VolumeInfo volumeInfo = new VolumeInfo();
                    volumeInfo.SetVolumeId(layoutVolumeAsset.VolumeID);
                    result = this.access.SetLayoutVolume(volumeInfo);
                    if(result.IsResultSuccess)
                    {
                        // The flag is stored under ObjectType.LayoutVolue with object id -1 and
                        // carries the asset's own UpdateFlag value rather than a fixed true.
                        this.SetUpdateFlag(-1L, ObjectType.LayoutVolue, layoutVolumeAsset.UpdateFlag);
                        this.SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Writes the layer layout and, when the number of layers changes on a project that already
        /// had one, keeps the AACS info's total layer count in step. The argument is cast directly,
        /// so another type raises InvalidCastException and null raises on the first property read;
        /// both end in the catch and come back as a converted code.
        /// </summary>
        public AuthAppResult SetLayoutLayer(object LayoutLayerClass)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                LayoutLayerAsset layoutLayerAsset = (LayoutLayerAsset)LayoutLayerClass;
                LayerInfo layerInfo = new LayerInfo();

                // The layer count is narrowed to byte, and SetNumberOfLayer can refuse it; then
                // the initial Error is returned before any other field is set or anything is
                // written.
                if (!layerInfo.SetNumberOfLayer((byte)layoutLayerAsset.NumberOfLayer)) return result;
                layerInfo.SetBreakBeforeFileId(layoutLayerAsset.LayerBreakFileID);
                layerInfo.SetLayerMaxSize(layoutLayerAsset.LayerMaxSize);
                layerInfo.SetIsLayerBreakPTS(layoutLayerAsset.IsLayerBreakByPTS);
                layerInfo.SetLayerBreakPTS(layoutLayerAsset.LayerBreakPTS);
                layerInfo.SetLayerBreakPTSTolerance(layoutLayerAsset.LayerBreakPTSTolerance);
                layerInfo.SetMirrorBeforeFileId(layoutLayerAsset.MetadataMirrorFileID);
                // The STC id is narrowed to ushort and the disc type enum is cast to int, the
                // reverse of GetLayoutLayer's cast to LayoutDiscType.
                layerInfo.SetStcId((ushort)layoutLayerAsset.LayerBreakPTSSTCID);
                layerInfo.SetDiscType((int)layoutLayerAsset.DiscType);

                // The old layer count must be read before SetLayoutLayer replaces it, since it
                // decides below whether the AACS info needs updating.
                byte beforeNumberOfLayer = this.access.GetNumberOfLayers();
                result = this.access.SetLayoutLayer(layerInfo);

                if (result.IsResultSuccess)
                {
                    this.SetUpdateFlag(-1L, ObjectType.LayoutLayer, layoutLayerAsset.UpdateFlag);
                    // A stored count of 0 is taken as no earlier layer setting, so the AACS step
                    // is skipped. Example: stored 1 and new 2 updates the AACS info; stored 0 and
                    // new 2, or stored 2 and new 2, does not.
                    if ((beforeNumberOfLayer != 0) && (beforeNumberOfLayer != layoutLayerAsset.NumberOfLayer))
                    {
                        AACSInfoAsset aacsInfoAsset = this.GetAACSInfo();
                        // If the AACS asset rejects the new total, Error is returned at once;
                        // nothing written above is undone here, and the project state is not set
                        // to Updated.
                        if (aacsInfoAsset.UpdateTotalNumberOfLayers((byte)layoutLayerAsset.NumberOfLayer) != false)
                        {
                            // The result of SetAACSInfo replaces the layer write's result, so a
                            // failed AACS save makes the whole call report failure and skips the
                            // state change below.
                            result = this.SetAACSInfo(aacsInfoAsset);
                        }
                        else
                        {
                            result.Code = AuthAppResultCode.Error;
                            return result;
                        }
                    }
                    if (result.IsResultSuccess)
                    {
                        this.SetProjectState(ProjectState.Updated);
                    }
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Replaces the stored file entry list with one built from every LayoutFileEntry in the
        /// asset, sending the whole list in a single SetFileEntryList call. Only success maps to a
        /// code of its own: a failed access call and an argument of another type both return the
        /// generic Error, not the access layer's code.
        /// </summary>
        private AuthAppResult SetLayoutFileEntryListAssetCore(object layoutFileEntryListClass, bool isUseCache)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                bool isSuccess = false;
                if (layoutFileEntryListClass is LayoutFileEntryListAsset)
                {
                    LayoutFileEntryListAsset tmpLayoutFileEntryListAsset = (LayoutFileEntryListAsset)layoutFileEntryListClass;
                    ArrayList tmpLayoutFileEntry = tmpLayoutFileEntryListAsset.LayoutFileEntryList;
                    FileEntryList fileEntryList = new FileEntryList();
                    // The foreach casts each ArrayList item to LayoutFileEntry, so an item of
                    // another type throws and is converted in the catch; an empty list sends an
                    // empty FileEntryList.
                    foreach (LayoutFileEntry layoutFileEntry in tmpLayoutFileEntry)
                    {
                        FileEntry fileEntry = new FileEntry();

                        // FileID is cast to uint; AddLayoutFileEntry uses the same field mapping
                        // for single entries.
                        fileEntry.SetFileId((uint)layoutFileEntry.FileID);
                        fileEntry.SetFilename(layoutFileEntry.FileName);
                        fileEntry.SetBindingUnitName(layoutFileEntry.BindingFileName);
                        fileEntry.SetSourcepath(layoutFileEntry.SourcePath);

                        fileEntry.SetIsDir(layoutFileEntry.IsDir);
                        fileEntry.SetIsUser(layoutFileEntry.IsUser);
                        fileEntry.SetIsDisc(layoutFileEntry.IsDisc);
                        // Entries are appended in the order of the asset's list.
                        fileEntryList.SetFileEntryList(fileEntry);
                    }
                    // The access result is reduced to a bool, so its own error code is not passed
                    // on to the caller.
                    isSuccess = this.access.SetFileEntryList(fileEntryList).IsResultSuccess;
                }

                if (isSuccess)
                {
                    // With isUseCache the written asset object itself is kept in
                    // m_layoutFileEntryListAsset; otherwise the cache is dropped, so no earlier
                    // cached list outlives this write.
                    if (isUseCache)
                    {
                        this.m_layoutFileEntryListAsset = (LayoutFileEntryListAsset)layoutFileEntryListClass;
                    }
                    else
                    {
                        this.m_layoutFileEntryListAsset = null;
                    }
                    this.SetUpdateFlag(-1L, ObjectType.LayoutFileEntryList, ((LayoutFileEntryListAsset)layoutFileEntryListClass).UpdateFlag);
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Public entry point; it passes isUseCache false, so a successful write clears the cached
        /// file entry list.
        /// </summary>
        public AuthAppResult SetLayoutFileEntryListAsset(object layoutFileEntryListClass)
        {
            return SetLayoutFileEntryListAssetCore(layoutFileEntryListClass, false);
        }

        /// <summary>
        /// Adds one file entry with the same field mapping as the list writer and, on success,
        /// marks the file entry list updated with a fixed true flag; the m_layoutFileEntryListAsset
        /// cache is not touched here.
        /// </summary>
        protected AuthAppResult AddLayoutFileEntry(LayoutFileEntry fileEntry)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                FileEntry fe = new FileEntry();

                fe.SetFileId((uint)fileEntry.FileID);
                fe.SetFilename(fileEntry.FileName);
                fe.SetBindingUnitName(fileEntry.BindingFileName);
                fe.SetSourcepath(fileEntry.SourcePath);

                fe.SetIsDir(fileEntry.IsDir);
                fe.SetIsUser(fileEntry.IsUser);
                fe.SetIsDisc(fileEntry.IsDisc);
                // Here the access result is returned directly, so a failure carries the access
                // layer's own code.
                result = this.access.AddFileEntry(fe);
                if (result.IsResultSuccess)
                {
                    this.SetUpdateFlag(-1L, ObjectType.LayoutFileEntryList, true);
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Removes the entry with the given file id and returns the access layer's result as is, so
        /// its own error code reaches the caller, unlike the list writer.
        /// </summary>
        protected AuthAppResult RemoveLayoutFileEntry(uint fileId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                result = this.access.RemoveFileEntry(fileId);
                if (result.IsResultSuccess)
                {
                    this.SetUpdateFlag(-1L, ObjectType.LayoutFileEntryList, true);
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }
        /// <summary>
        /// Flattens the virtual package directory tree into a VirtualPackageDirStruct and stores it
        /// with one SetVirtualPackageList call. Each DirEntry holds one directory id plus the ids
        /// of its direct children, in the order of that directory's DirList.
        /// </summary>
        private AuthAppResult SetVirtualPackageAssetCore(object virtualPackageAsset, bool isUseCache)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                bool isSuccess = false;
                if (virtualPackageAsset is VirtualPackageAsset)
                {
                    VirtualPackageAsset tmpVirtualPackageAsset = (VirtualPackageAsset)virtualPackageAsset;
                    LayoutDirEntry virtualPackageDir = tmpVirtualPackageAsset.VirtualPackageDir;
                    // The root goes in first; SetDirEntry then appends the descendants depth
                    // first, each parent before its children. Example: root 1 with children 2 and
                    // 3, and 4 under 2, gives 1[2,3], 2[4], 4[], 3[].
                    DirEntry subDir1 = new DirEntry();
                    subDir1.SetDirId((uint)virtualPackageDir.DirID);
                    // DirID values are cast to uint here and for every DirEntry in this class
                    // part.
                    foreach (LayoutDirEntry subDir2 in virtualPackageDir.DirList)
                    {
                        subDir1.SetDirIdList((uint)subDir2.DirID);
                    }
                    VirtualPackageDirStruct dirStruct = new VirtualPackageDirStruct();
                    dirStruct.SetVirtualPackageList(subDir1);
                    // SetDirEntry starts from the root's children because the root itself was
                    // appended just above.
                    this.SetDirEntry(virtualPackageDir.DirList, dirStruct);
                    isSuccess = this.access.SetVirtualPackageList(dirStruct).IsResultSuccess;
                }

                if (isSuccess)
                {
                    if (isUseCache)
                    {
                        // Cache handling matches the file entry list writer: the written asset is
                        // kept when isUseCache is set, and m_virtualPackageAsset is cleared
                        // otherwise.
                        this.m_virtualPackageAsset = (VirtualPackageAsset)virtualPackageAsset;
                    }
                    else
                    {
                        this.m_virtualPackageAsset = null;
                    }
                    this.SetUpdateFlag(-1L, ObjectType.VirtualPackage, ((VirtualPackageAsset)virtualPackageAsset).UpdateFlag);
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Public entry point; it passes isUseCache false, so a successful write clears
        /// m_virtualPackageAsset.
        /// </summary>
        public AuthAppResult SetVirtualPackageAsset(object virtualPackageAsset)
        {
            return SetVirtualPackageAssetCore(virtualPackageAsset, false);
        }

        /// <summary>
        /// Recursively appends one DirEntry for each directory in dirList and then for that
        /// directory's subtree, depth first. An empty list adds nothing. The tree must have no
        /// cycles: a directory reachable from itself would recurse without end.
        /// </summary>
        protected void SetDirEntry(ArrayList dirList, VirtualPackageDirStruct dirStruct)
        {
            foreach (LayoutDirEntry layoutDirEntry in dirList)
            {
                DirEntry subDir = new DirEntry();
                subDir.SetDirId((uint)layoutDirEntry.DirID);
                foreach (LayoutDirEntry subDirEntry in layoutDirEntry.DirList)
                {
                    subDir.SetDirIdList((uint)subDirEntry.DirID);
                }
                dirStruct.SetVirtualPackageList(subDir);
                // Recursion uses the child's own DirList, so every level below the top is reached.
                SetDirEntry(layoutDirEntry.DirList, dirStruct);
            }
        }

        /// <summary>
        /// Adds the child of parentDirEntry whose DirID equals dirEntryId, together with its whole
        /// subtree. The child must already be in parentDirEntry.DirList, because that list is
        /// searched for it and is also sent as the parent's child id list.
        /// </summary>
        protected AuthAppResult AddVirtualPackageDirEntry(LayoutDirEntry parentDirEntry, int dirEntryId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                bool isSuccess = false;

                // Find LayoutDirEntry that has target dirId.
                LayoutDirEntry targetDirEntry = null;
                // The first match wins. If none matches, targetDirEntry stays null, reading its
                // DirID in AddVirtualPackageDirEntryCore throws, and the catch converts that
                // exception to a result code.
                foreach (LayoutDirEntry dirEntry in parentDirEntry.DirList)
                {
                    if (dirEntry.DirID == dirEntryId)
                    {
                        targetDirEntry = dirEntry;
                        break;
                    }
                }

                // Add virtual package dir entry.
                isSuccess = AddVirtualPackageDirEntryCore(parentDirEntry, targetDirEntry, true);

                // Finish procedure.
                if (isSuccess)
                {
                    // Unlike the whole-tree writer, the update flag is a fixed true here, and
                    // m_virtualPackageAsset is left unchanged.
                    this.SetUpdateFlag(-1L, ObjectType.VirtualPackage, true);
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Sends one directory to the access layer and then recurses into its children. Only the
        /// first call, with isFirst set, passes the parent DirEntry with its current child id list;
        /// deeper calls pass null as the parent, so the access layer gets the parent once and then
        /// one entry per descendant, depth first. It returns false at the first failed add and
        /// skips the remaining siblings.
        /// </summary>
        protected bool AddVirtualPackageDirEntryCore(LayoutDirEntry parentDirEntry, LayoutDirEntry dirEntry, bool isFirst)
        {
            bool isSuccess = false;

            // prepare parent
            DirEntry parentDir = null;
            if (isFirst)
            {
                parentDir = new DirEntry();
                parentDir.SetDirId((uint)parentDirEntry.DirID);
                foreach (LayoutDirEntry tmpDirEntry in parentDirEntry.DirList)
                {
                    parentDir.SetDirIdList((uint)tmpDirEntry.DirID);
                }
            }

            // prepare target dir entry
            DirEntry targetDir = new DirEntry();
            targetDir.SetDirId((uint)dirEntry.DirID);
            foreach (LayoutDirEntry tmpDirEntry in dirEntry.DirList)
            {
                targetDir.SetDirIdList((uint)tmpDirEntry.DirID);
            }

            // add dir entry to DB.
            if (isFirst)
            {
                isSuccess = this.access.AddVirtualPackageDirEntry(parentDir, targetDir).IsResultSuccess;
            }
            else
            {
                isSuccess = this.access.AddVirtualPackageDirEntry(null, targetDir).IsResultSuccess;
            }
            if (isSuccess)
            {
                // Example: adding 2 whose subtree is 2[4] and 4[5] sends (parent, 2), then (null,
                // 4), then (null, 5); if adding 4 fails, 5 is not sent and false is returned.
                foreach (LayoutDirEntry subDirEntry in dirEntry.DirList)
                {
                    // add children.
                    isSuccess = AddVirtualPackageDirEntryCore(dirEntry, subDirEntry, false);
                    if (isSuccess == false)
                    {
                        break;
                    }
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Removes the directory with dirEntryId from under parentDirEntry. The parent DirEntry is
        /// built from parentDirEntry.DirList as it stands at the call, and the access layer's
        /// result is returned with only a success re-set to the Success code.
        /// </summary>
        protected AuthAppResult RemoveVirtualPackageDirEntry(LayoutDirEntry parentDirEntry, int dirEntryId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                DirEntry parentDir = new DirEntry();
                parentDir.SetDirId((uint)parentDirEntry.DirID);
                foreach (LayoutDirEntry tmpDirEntry in parentDirEntry.DirList)
                {
                    parentDir.SetDirIdList((uint)tmpDirEntry.DirID);
                }

                result = this.access.RemoveVirtualPackageDirEntry(parentDir, (uint)dirEntryId);

                // Finish procedure.
                if (result.IsResultSuccess)
                {
                    // On success the virtual package update flag is forced true, as in the add
                    // path.
                    this.SetUpdateFlag(-1L, ObjectType.VirtualPackage, true);
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Flattens the binding unit directory tree the same way as the virtual package writer,
        /// into a BindingUnitDirStruct sent with one SetBindingUnitList call. Unlike that writer,
        /// it records no update flag; on success it only updates the m_bindingUnitDataAsset cache
        /// and the project state.
        /// </summary>
        private AuthAppResult SetBindingUnitAssetCore(object bindingUnitAsset, bool isUseCache)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                bool isSuccess = false;
                if (bindingUnitAsset is BindingUnitDataAsset)
                {
                    BindingUnitDataAsset tmpBindingUnitAsset = (BindingUnitDataAsset)bindingUnitAsset;
                    LayoutDirEntry bindingDir = tmpBindingUnitAsset.BindingUnitDataDir;
                    DirEntry subDir1 = new DirEntry();
                    subDir1.SetDirId((uint)bindingDir.DirID);
                    foreach (LayoutDirEntry subDir2 in bindingDir.DirList)
                    {
                        subDir1.SetDirIdList((uint)subDir2.DirID);
                    }
                    BindingUnitDirStruct dirStruct = new BindingUnitDirStruct();
                    dirStruct.SetBindingUnitList(subDir1);
                    this.SetDirEntry(bindingDir.DirList, dirStruct);
                    isSuccess = this.access.SetBindingUnitList(dirStruct).IsResultSuccess;
                }

                if (isSuccess)
                {
                    if (isUseCache)
                    {
                        this.m_bindingUnitDataAsset = (BindingUnitDataAsset)bindingUnitAsset;
                    }
                    else
                    {
                        this.m_bindingUnitDataAsset = null;
                    }
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Public entry point; it passes isUseCache false, so a successful write clears
        /// m_bindingUnitDataAsset.
        /// </summary>
        public AuthAppResult SetBindingUnitAsset(object bindingUnitAsset)
        {
            return SetBindingUnitAssetCore(bindingUnitAsset, false);
        }

        /// <summary>
        /// Overload of the virtual package SetDirEntry with the same depth-first order, appending
        /// each entry to a BindingUnitDirStruct through SetBindingUnitList.
        /// </summary>
        protected void SetDirEntry(ArrayList dirList, BindingUnitDirStruct dirStruct)
        {
            foreach (LayoutDirEntry layoutDirEntry in dirList)
            {
                DirEntry subDir = new DirEntry();
                subDir.SetDirId((uint)layoutDirEntry.DirID);
                foreach (LayoutDirEntry subDirEntry in layoutDirEntry.DirList)
                {
                    subDir.SetDirIdList((uint)subDirEntry.DirID);
                }
                dirStruct.SetBindingUnitList(subDir);
                SetDirEntry(layoutDirEntry.DirList, dirStruct);
            }
        }

        /// <summary>
        /// Removes a binding unit directory the same way RemoveVirtualPackageDirEntry removes a
        /// virtual package one, building the parent from its current child list; no update flag is
        /// set on success.
        /// </summary>
        protected AuthAppResult RemoveBindingUnitDirEntry(LayoutDirEntry parentDirEntry, int dirEntryId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                DirEntry parentDir = new DirEntry();
                parentDir.SetDirId((uint)parentDirEntry.DirID);
                foreach (LayoutDirEntry tmpDirEntry in parentDirEntry.DirList)
                {
                    parentDir.SetDirIdList((uint)tmpDirEntry.DirID);
                }

                result = this.access.RemoveBindingUnitDirEntry(parentDir, (uint)dirEntryId);

                // Finish procedure.
                if (result.IsResultSuccess)
                {
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }
            return result;
        }

        /// <summary>
        /// Converts each LayoutGroupEntry into a SequenceUnit or an InterleaveUnit according to its
        /// GroupType and stores all groups with one SetInterleaveGroup call. Both unit kinds carry
        /// the group id and the group's file ids in FileIDList order, each cast to uint.
        /// </summary>
        private AuthAppResult SetInterleaveGroupingAssetCore(object interleaveGroupingAsset, bool isUseCache)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                bool isSuccess = false;

                if (interleaveGroupingAsset is InterleaveGroupingAsset)
                {
                    InterleaveGroupingAsset tmpInterleaveGroupingAsset = (InterleaveGroupingAsset)interleaveGroupingAsset;
                    ArrayList tmpIndexInterleaveGroup = tmpInterleaveGroupingAsset.InterleaveGroupList;
                    InterleaveGroupingStruct interleaveStruct = new InterleaveGroupingStruct();
                    foreach (LayoutGroupEntry tmpInterleaveGroupEntry in tmpIndexInterleaveGroup)
                    {
                        if (tmpInterleaveGroupEntry.GroupType == InterGroupType.Sequence)
                        {
                            SequenceUnit sequenceUnit = new SequenceUnit();
                            sequenceUnit.SetGroupId((uint)tmpInterleaveGroupEntry.GroupID);
                            foreach (int fileId in tmpInterleaveGroupEntry.FileIDList)
                            {
                                sequenceUnit.SetFileIdList((uint)fileId);
                            }
                            interleaveStruct.SetGroupUnit(sequenceUnit);
                        }
                        else if (tmpInterleaveGroupEntry.GroupType == InterGroupType.Interleave)
                        {
                            InterleaveUnit interleaveUnit = new InterleaveUnit();
                            interleaveUnit.SetGroupId((uint)tmpInterleaveGroupEntry.GroupID);
                            foreach (int fileId in tmpInterleaveGroupEntry.FileIDList)
                            {
                                interleaveUnit.SetFileIdList((uint)fileId);
                            }
                            interleaveStruct.SetGroupUnit(interleaveUnit);
                        }
                        else
                        {
                            // A group of any other type aborts the whole call with the initial
                            // Error before anything is written, even when earlier groups were
                            // converted.
                            return result;
                        }
                    }
                    isSuccess = this.access.SetInterleaveGroup(interleaveStruct).IsResultSuccess;
                }

                if (isSuccess)
                {
                    if (isUseCache)
                    {
                        this.m_interleaveGroupingAsset = (InterleaveGroupingAsset)interleaveGroupingAsset;
                    }
                    else
                    {
                        this.m_interleaveGroupingAsset = null;
                    }
                    // The interleave grouping flag takes the asset's own UpdateFlag, like the file
                    // entry list and virtual package writers.
                    this.SetUpdateFlag(-1L, ObjectType.InterleaveGrouping, ((InterleaveGroupingAsset)interleaveGroupingAsset).UpdateFlag);
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Public entry point; it passes isUseCache false, so a successful write clears
        /// m_interleaveGroupingAsset.
        /// </summary>
        public AuthAppResult SetInterleaveGroupingAsset(object interleaveGroupingAsset)
        {
            return SetInterleaveGroupingAssetCore(interleaveGroupingAsset, false);
        }

        /// <summary>
        /// Stores one TitleContents per TitleRelation, holding its title id and content file ids,
        /// and sends them all together with SetTitleContents; ClearTitleInfoAsset uses the same
        /// call with an empty list.
        /// </summary>
        private AuthAppResult SetTitleInfoAssetCore(object titleInfoAsset, bool isUseCache)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                bool isSuccess = false;
                if (titleInfoAsset is TitleInfoAsset)
                {
                    // The title info flag is set to true before the write, so it is set whenever
                    // the argument has the right type, even if SetTitleContents then fails.
                    this.SetUpdateFlag(-1L, ObjectType.TitleInfo, true);
                    TitleInfoAsset tmpTitleInfoAsset = (TitleInfoAsset)titleInfoAsset;
                    ArrayList tmpTitleRelationsList = tmpTitleInfoAsset.TitleRelationsList;
                    IndexTitleContents tmpIndexTitleContents = new IndexTitleContents();
                    foreach (TitleRelation tmpTitleRelation in tmpTitleRelationsList)
                    {
                        TitleContents tmpTitleContents = new TitleContents();
                        tmpTitleContents.SetTitleId(tmpTitleRelation.TitleBDID);
                        foreach (int contFileId in tmpTitleRelation.ContentFileIDList)
                        {
                            tmpTitleContents.SetContentsFileId((uint)contFileId);
                        }
                        tmpIndexTitleContents.SetTitleContentsList(tmpTitleContents);
                    }
                    isSuccess = this.access.SetTitleContents(tmpIndexTitleContents).IsResultSuccess;
                }

                if (isSuccess)
                {
                    if (isUseCache)
                    {
                        this.m_titleInfoAsset = (TitleInfoAsset)titleInfoAsset;
                    }
                    else
                    {
                        this.m_titleInfoAsset = null;
                    }
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Public entry point; it passes isUseCache false, so a successful write clears
        /// m_titleInfoAsset.
        /// </summary>
        public AuthAppResult SetTitleInfoAsset(object titleInfoAsset)
        {
            return SetTitleInfoAssetCore(titleInfoAsset, false);
        }

        /// <summary>
        /// Updates the contents of one title through UpdateTitleContents instead of replacing the
        /// whole title list, and leaves m_titleInfoAsset unchanged.
        /// </summary>
        protected AuthAppResult UpdateTitleContents(TitleRelation titleRel)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                // With a null titleRel nothing is written, and the result keeps the Error code it
                // was created with.
                if (titleRel != null)
                {
                    // As in the list writer, the flag is raised before the access call and is not
                    // reset here if that call fails.
                    this.SetUpdateFlag(-1L, ObjectType.TitleInfo, true);

                    TitleContents tmpTitleContents = new TitleContents();
                    tmpTitleContents.SetTitleId(titleRel.TitleBDID);
                    foreach (int contFileId in titleRel.ContentFileIDList)
                    {
                        tmpTitleContents.SetContentsFileId((uint)contFileId);
                    }
                    result = this.access.UpdateTitleContents(tmpTitleContents);
                }

                if (result.IsResultSuccess)
                {
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Stores the progressive play list as the asset's file ids, in list order and cast to
        /// uint, with one SetProgressivePlayList call; as in the title writers, the update flag is
        /// raised before the write.
        /// </summary>
        private AuthAppResult SetProgressiveEntryListAssetCore(object progressiveEntryListAsset, bool isUseCache)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }
                bool isSuccess = false;
                if (progressiveEntryListAsset is ProgressiveEntryListAsset)
                {
                    this.SetUpdateFlag(-1L, ObjectType.ProgressiveEntryList, true);
                    ProgressiveEntryListAsset tmpProgressiveEntryListAsset = (ProgressiveEntryListAsset)progressiveEntryListAsset;
                    ProgressivePlayList tmpProgressivePlayList = new ProgressivePlayList();
                    foreach (int filieID in tmpProgressiveEntryListAsset.ProgressiveFileIDList)
                    {
                        tmpProgressivePlayList.SetPlayListFileId((uint)filieID);
                    }

                    isSuccess = this.access.SetProgressivePlayList(tmpProgressivePlayList).IsResultSuccess;
                }

                if (isSuccess)
                {
                    if (isUseCache)
                    {
                        this.m_progressiveEntryListAsset = (ProgressiveEntryListAsset)progressiveEntryListAsset;
                    }
                    else
                    {
                        this.m_progressiveEntryListAsset = null;
                    }

                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        /// <summary>
        /// Public entry point; it passes isUseCache false, so a successful write clears
        /// m_progressiveEntryListAsset.
        /// </summary>
        public AuthAppResult SetProgressiveEntryListAsset(object progressiveEntryListAsset)
        {
            return SetProgressiveEntryListAssetCore(progressiveEntryListAsset, false);
        }

        /// <summary>
        /// Removes one file id from the progressive play list. The update flag is set before the
        /// removal, so it is set even when the removal fails, and m_progressiveEntryListAsset is
        /// left unchanged.
        /// </summary>
        protected AuthAppResult RemoveProgressivePlayList(int fileId)
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                this.SetUpdateFlag(-1L, ObjectType.ProgressiveEntryList, true);
                result = access.RemoveProgressivePlayList((uint)fileId);

                if (result.IsResultSuccess)
                {
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }

        
        /// <summary>
        /// Empties the stored title contents by writing a new, empty IndexTitleContents through the
        /// same SetTitleContents call the title writer uses, and on success drops the
        /// m_titleInfoAsset cache.
        /// </summary>
        public AuthAppResult ClearTitleInfoAsset()
        {
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                if (!EnableUpdateDB)
                {
                    result.Code = GetProjectDBStateErrorResultCode();
                    return result;
                }

                bool isSuccess = false;
                // As in the other title writers, the flag is raised before the write, whatever its
                // outcome.
                this.SetUpdateFlag(-1L, ObjectType.TitleInfo, true);
                IndexTitleContents tmpIndexTitleContents = new IndexTitleContents();
                isSuccess = this.access.SetTitleContents(tmpIndexTitleContents).IsResultSuccess;
                if (isSuccess)
                {
                    this.m_titleInfoAsset = null;
                    result.Code = AuthAppResultCode.Success;
                    this.SetProjectState(ProjectState.Updated);
                }
            }
            catch (Exception e)
            {
                result.Code = ConvertExceptionToPmngCode(e);
            }

            return result;
        }
        #endregion { Public methods }
    }
}
