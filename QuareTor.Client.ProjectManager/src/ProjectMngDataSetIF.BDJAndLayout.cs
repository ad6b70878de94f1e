/*
 * Exposes the project database to callers through thin wrappers that take a lock on the shared
 * m_accessor object and forward to it, so calls from different threads reach the accessor one at a
 * time. Write and remove methods report through an AuthAppResult that starts as Error and becomes
 * Success only when the forwarded call returns true or, for the earlier removes, returns without
 * throwing. Exceptions are swallowed in the first three regions but propagate from the last two.
 * Read methods pass the accessor's value through unchanged and let exceptions reach the caller.
 * BDID lookups convert the BDID to an internal ID and fetch the record inside one lock, while
 * folder listings fetch the child ID list first and then each child under its own lock.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Database;
using QuareTor.Database.DataSet;
using QuareTor.Resource;

namespace QuareTor.Client.ProjectManager
{
    public partial class ProjectMngDataSetIF : IProjectMngDBIF
    {
        #region IDbProjectMngIF ƒƒ“ƒo

        /// <summary>
        /// Stores a movie object through the accessor. Error comes back both when SetDbMovieObject
        /// returns false and when it throws, so the result alone cannot tell those two cases apart.
        /// </summary>
        public AuthAppResult SetMovieObject(DbMovieObject dbMo)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbMovieObject(dbMo) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Success here means only that RemoveDbTitleByID returned without throwing, because
        /// nothing else about the removal is checked.
        /// </summary>
        public AuthAppResult RemoveTitle(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbTitleByID(id);
                }

                // This line is reached only if the removal completed; an exception jumps to the
                // empty catch, which leaves the result at Error.
                res.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Follows the same pattern as RemoveTitle for movie objects: the accessor call must not
        /// throw for Success to be set.
        /// </summary>
        public AuthAppResult RemoveMovieObject(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbMovieObjectByID(id);
                }

                res.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Removes the command list with this ID under the lock. As with the other removes in this
        /// region, only a thrown exception produces Error.
        /// </summary>
        public AuthAppResult RemoveNaviCmdList(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveCmdListByID(id);
                }

                res.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// There is no try block here, so an exception from the accessor reaches the caller instead
        /// of becoming a default value. A return of 0 means the accessor itself returned 0.
        /// </summary>
        public int GetNumberOfBDJObjects()
        {
            int num = 0;

            lock (m_accessor)
            {
                num = m_accessor.GetNumberOfBDJObjects();
            }

            return num;
        }

        /// <summary>
        /// Returns whatever GetDbBDJObjectByID gives for the internal ID, null included. This
        /// method makes no copy of the object.
        /// </summary>
        public DbBDJObject GetBDJObject(long bdjObjectId)
        {
            DbBDJObject dbBdjo = null;

            lock (m_accessor)
            {
                dbBdjo = m_accessor.GetDbBDJObjectByID(bdjObjectId);
            }

            return dbBdjo;
        }

        /// <summary>
        /// Looks up a BDJ object by its BDID rather than its internal ID. The conversion and the
        /// fetch share one lock, so no other caller locking m_accessor can run between the two
        /// steps. For example, a BDID that converts to internal ID 7 is fetched as record 7 before
        /// any other locked call runs.
        /// </summary>
        public DbBDJObject GetBDJObjectByBDID(long bdid)
        {
            long id = 0;
            DbBDJObject dbBdjo = null;
            lock (m_accessor)
            {
                id = m_accessor.ConvertUniqueIDToID(bdid, UniqueIDType.BDJObjectBDID);
                dbBdjo = m_accessor.GetDbBDJObjectByID(id);
            }
            return dbBdjo;
        }

        /// <summary>
        /// Returns Error when SetDbBDJObject returns false and also when it throws.
        /// </summary>
        public AuthAppResult SetBDJObject(DbBDJObject dbBdjo)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbBDJObject(dbBdjo) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Takes the internal ID, not a BDID, because no ConvertUniqueIDToID step is applied before
        /// the removal.
        /// </summary>
        public AuthAppResult RemoveBDJObject(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbBDJObjectByID(id);
                }

                res.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Maps an internal BDJ object ID to its BDID, the reverse of the conversion in
        /// GetBDJObjectByBDID. The initial 0 is always overwritten by the accessor's return value.
        /// </summary>
        public long ConvertIDToBDJOBDID(long id)
        {
            long bdid = 0;

            lock (m_accessor)
            {
                bdid = m_accessor.ConvertIDToBDJOBDID(id);
            }
            return bdid;
        }

        /// <summary>
        /// Fetches a BDJ application record by ID. A null from the accessor passes straight through
        /// to the caller.
        /// </summary>
        public DbBDJApplication GetBDJApplication(long id)
        {
            DbBDJApplication dbBdjApp = null;

            lock (m_accessor)
            {
                dbBdjApp = m_accessor.GetDbBDJApplicationByID(id);
            }

            return dbBdjApp;
        }

        /// <summary>
        /// Success requires SetDbBDJApplication to return true; a false return or an exception both
        /// leave Error.
        /// </summary>
        public AuthAppResult SetBDJApplication(DbBDJApplication dbBdjApp)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbBDJApplication(dbBdjApp) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Success is set inside the lock here, but the outcome matches the other removes: it is
        /// reached only if RemoveDbBDJApplicationByID did not throw.
        /// </summary>
        public AuthAppResult RemoveBDJApplication(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbBDJApplicationByID(id);
                    res.Code = AuthAppResultCode.Success;
                }

            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Returns the profile record for this ID as the accessor gives it, possibly null.
        /// </summary>
        public DbBDJProfile GetBDJProfile(long id)
        {
            DbBDJProfile dbBdjProf = null;

            lock (m_accessor)
            {
                dbBdjProf = m_accessor.GetDbBDJProfileByID(id);
            }

            return dbBdjProf;
        }

        /// <summary>
        /// Returns Error for a false return from SetDbBDJProfile and for any exception it raises.
        /// </summary>
        public AuthAppResult SetBDJProfile(DbBDJProfile dbBdjProf)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbBDJProfile(dbBdjProf) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Like RemoveBDJApplication, this sets Success inside the lock once the removal call has
        /// returned without throwing.
        /// </summary>
        public AuthAppResult RemoveBDJProfile(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbBDJProfileByID(id);
                    res.Code = AuthAppResultCode.Success;
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Reads an application-name record by ID with no exception handling, so accessor
        /// exceptions propagate to the caller.
        /// </summary>
        public DbBDJApplicationName GetBDJApplicationName(long id)
        {
            DbBDJApplicationName dbBdjApp = null;

            lock (m_accessor)
            {
                dbBdjApp = m_accessor.GetDbBDJApplicationNameByID(id);
            }

            return dbBdjApp;
        }

        /// <summary>
        /// A false return from SetDbBDJApplicationName and a thrown exception both yield Error.
        /// </summary>
        public AuthAppResult SetBDJApplicationName(DbBDJApplicationName dbBdjApp)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbBDJApplicationName(dbBdjApp) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Success here means only that RemoveDbBDJApplicationNameByID did not throw.
        /// </summary>
        public AuthAppResult RemoveBDJApplicationName(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbBDJApplicationNameByID(id);
                }

                res.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// As in GetNumberOfBDJObjects, there is no try block, so accessor exceptions are not
        /// converted into a count.
        /// </summary>
        public int GetNumberOfJars()
        {
            int num = 0;

            lock (m_accessor)
            {
                num = m_accessor.GetNumberOfJars();
            }

            return num;
        }

        /// <summary>
        /// Looks a jar up by internal ID. Use GetJarByBDID when the caller holds a BDID.
        /// </summary>
        public DbJar GetJar(long jarId)
        {
            DbJar dbJar = null;

            lock (m_accessor)
            {
                dbJar = m_accessor.GetDbJarByID(jarId);
            }

            return dbJar;
        }

        /// <summary>
        /// Uses the same single-lock, two-step lookup as GetBDJObjectByBDID, but with
        /// UniqueIDType.JarBDID. The BDID is therefore resolved among jar BDIDs, not BDJ object
        /// BDIDs.
        /// </summary>
        public DbJar GetJarByBDID(long bdid)
        {
            long id = 0;
            DbJar dbJar = null;
            lock (m_accessor)
            {
                id = m_accessor.ConvertUniqueIDToID(bdid, UniqueIDType.JarBDID);
                dbJar = m_accessor.GetDbJarByID(id);
            }
            return dbJar;
        }

        /// <summary>
        /// Returns Error both when SetDbJar returns false and when it throws.
        /// </summary>
        public AuthAppResult SetJar(DbJar dbJar)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbJar(dbJar) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Success means only that RemoveDbJarByID returned without throwing.
        /// </summary>
        public AuthAppResult RemoveJar(long id)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            try
            {
                lock (m_accessor)
                {
                    m_accessor.RemoveDbJarByID(id);
                }

                res.Code = AuthAppResultCode.Success;
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Maps an internal jar ID to its jar BDID, the reverse of the conversion in GetJarByBDID.
        /// </summary>
        public long ConvertIDToJarBDID(long id)
        {
            long bdid = 0;

            lock (m_accessor)
            {
                bdid = m_accessor.ConvertIDToJarBDID(id);
            }
            return bdid;
        }

        #endregion

        #region IProjectMngDBIF ƒƒ“ƒo
        /// <summary>
        /// Returns the stored command string as the accessor gives it, possibly null. Unlike
        /// SetCommand, this method does not catch exceptions.
        /// </summary>
        public string GetCommand()
        {
            string dbCmd = null;

            lock (m_accessor)
            {
                dbCmd = m_accessor.GetDbCommand();
            }

            return dbCmd;

        }

        /// <summary>
        /// Only a true return from SetDbCommand gives Success; a false return or an exception
        /// leaves Error.
        /// </summary>
        public AuthAppResult SetCommand(string command)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbCommand(command) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// Hands the accessor's Hashtable reference to the caller. Any reads or changes the caller
        /// makes after this method returns are outside the lock on m_accessor.
        /// </summary>
        public Hashtable GetPSRs()
        {
            Hashtable psrs = null;

            lock (m_accessor)
            {
                psrs = m_accessor.GetDbPSRs();
            }

            return psrs;
        }

        /// <summary>
        /// Passes the whole PSR table to the accessor in one locked call. A false return or an
        /// exception gives Error.
        /// </summary>
        public AuthAppResult SetPSRs(Hashtable psrs)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbPSRs(psrs) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// As with GetPSRs, the returned Hashtable is used by the caller outside the lock.
        /// </summary>
        public Hashtable GetGPRs()
        {
            Hashtable gprs = null;

            lock (m_accessor)
            {
                gprs = m_accessor.GetDbGPRs();
            }

            return gprs;
        }

        /// <summary>
        /// Passes the whole GPR table to the accessor in one locked call. A false return or an
        /// exception gives Error.
        /// </summary>
        public AuthAppResult SetGPRs(Hashtable gprs)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetDbGPRs(gprs) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }
            return res;
        }

        /// <summary>
        /// Builds a list of the data objects directly inside a folder. The ID list is read under
        /// one lock, and each object is then fetched under its own lock, so other locked calls can
        /// run between fetches.
        /// </summary>
        public ArrayList GetChildObjects(EditorType editorType, long parentFolderId)
        {
            ArrayList ret = new ArrayList();
            ArrayList childIDList = null;
            object o;

            lock (m_accessor)
            {
                childIDList = m_accessor.GetChildObjectIDListInDbFolder(parentFolderId);
            }

            // The foreach casts each element to long, so the ID list must hold boxed long values.
            // An element of any other type throws InvalidCastException.
            foreach (long id in childIDList)
            {
                o = null;

                lock (m_accessor)
                {
                    o = m_accessor.GetDbDataObjectByID(id);
                }

                // Null results are dropped, so the returned list can be shorter than the ID list.
                // For example, three IDs with one object returning null give a list of two.
                if (o != null)
                {
                    ret.Add(o);
                }

            }

            return ret;
        }

        /// <summary>
        /// Chooses between the folder query and the parent-object query based on isFolder. In both
        /// branches the new ArrayList created above is replaced by the accessor's result, so the
        /// caller receives that result, null included, never the empty list.
        /// </summary>
        public ArrayList GetChildIDListInParent(long parentId, bool isFolder)
        {
            ArrayList list = new ArrayList();

            if (isFolder == true)
            {
                lock (m_accessor)
                {
                    list = m_accessor.GetChildObjectIDListInDbFolder(parentId);
                }
            }
            else
            {
                lock (m_accessor)
                {
                    list = m_accessor.GetChildObjectIDListInParentObject(parentId);
                }
            }

            return list;
        }

        /// <summary>
        /// Asks the accessor whether the folder already holds an asset named str, passing id
        /// through unchanged. No exception handling is done here.
        /// </summary>
        public bool ContainsSameNameAssetInFolder(long parentFolderId, string str, long id)
        {
            bool ret = false;

            lock (m_accessor)
            {
                ret = m_accessor.ContainsSameNameAssetInFolder(parentFolderId, str, id);
            }

            return ret;
        }

        /// <summary>
        /// Works like ContainsSameNameAssetInFolder but searches a parent object instead of a
        /// folder.
        /// </summary>
        public bool ContainsSameNameAssetInObject(long parentObjectId, string str, long id)
        {
            bool ret = false;

            lock (m_accessor)
            {
                ret = m_accessor.ContainsSameNameAssetInObject(parentObjectId, str, id);
            }

            return ret;
        }

        /// <summary>
        /// Returns the accessor's volume info, or null if the accessor returns null.
        /// </summary>
        public VolumeInfo GetLayoutVolume()
        {
            VolumeInfo dbVolumeInfo = null;

            lock (m_accessor)
            {
                dbVolumeInfo = m_accessor.GetVolumeInfo();
            }

            return dbVolumeInfo;
        }

        public LayerInfo GetLayoutLayer()
        {
            LayerInfo dbLayerInfo = null;

            lock (m_accessor)
            {
                dbLayerInfo = m_accessor.GetLayerInfo();
            }

            return dbLayerInfo;
        }

        /// <summary>
        /// The layer count is a byte, so it is limited to the range 0 through 255.
        /// </summary>
        public byte GetNumberOfLayers()
        {
            byte ret = 0;

            lock (m_accessor)
            {
                ret = m_accessor.GetNumberOfLayers();
            }

            return ret;
        }

        /// <summary>
        /// Returns the file entry ID list exactly as the accessor supplies it.
        /// </summary>
        public ArrayList GetFileEntryIdList()
        {
            ArrayList fileIdList = null;

            lock (m_accessor)
            {
                fileIdList = m_accessor.GetFileEntryIdList();
            }

            return fileIdList;
        }

        /// <summary>
        /// Takes a uint file ID, unlike the long IDs used for the database records above.
        /// </summary>
        public FileEntry GetFileEntry(uint fileId)
        {
            FileEntry dbFileEntry = null;

            lock (m_accessor)
            {
                dbFileEntry = m_accessor.GetFileEntry(fileId);
            }

            return dbFileEntry;
        }

        /// <summary>
        /// Returns the accessor's file entry list. Any use of the list by the caller happens after
        /// the lock is released.
        /// </summary>
        public ArrayList GetFileEntryList()
        {
            ArrayList dbFileEntryList = null;

            lock (m_accessor)
            {
                dbFileEntryList = m_accessor.GetFileEntryList();
            }

            return dbFileEntryList;
        }

        /// <summary>
        /// Returns the virtual package list as the accessor provides it.
        /// </summary>
        public ArrayList GetVirtualPackageList()
        {
            ArrayList directoryEntryList = null;

            lock (m_accessor)
            {
                directoryEntryList = m_accessor.GetVirtualPackageList();
            }

            return directoryEntryList;
        }

        public ArrayList GetBindingUnitList()
        {
            ArrayList bindingUnitList = null;

            lock (m_accessor)
            {
                bindingUnitList = m_accessor.GetBindingUnitList();
            }

            return bindingUnitList;
        }

        /// <summary>
        /// Returns a list despite the singular name, passing the accessor's result through
        /// unchanged.
        /// </summary>
        public ArrayList GetInterleaveUnit()
        {
            ArrayList interleaveUnitList = null;

            lock (m_accessor)
            {
                interleaveUnitList = m_accessor.GetInterleaveUnit();
            }

            return interleaveUnitList;
        }

        public ArrayList GetTitleIDList()
        {
            ArrayList titleIDList = null;

            lock (m_accessor)
            {
                titleIDList = m_accessor.GetTitleIDList();
            }

            return titleIDList;
        }

        public ArrayList GetTitleContentsList()
        {
            ArrayList titleContentsList = null;

            lock (m_accessor)
            {
                titleContentsList = m_accessor.GetTitleContentsList();
            }

            return titleContentsList;
        }

        /// <summary>
        /// Returns the accessor's progressive playlist object, possibly null.
        /// </summary>
        public ProgressivePlayList GetProgressivePlayList()
        {
            ProgressivePlayList dbProgressivePlayList = null;

            lock (m_accessor)
            {
                dbProgressivePlayList = m_accessor.GetProgressivePlayList();
            }

            return dbProgressivePlayList;
        }

        /// <summary>
        /// Success requires SetVolumeInfo to return true; a false return or an exception both leave
        /// Error.
        /// </summary>
        public AuthAppResult SetLayoutVolume(VolumeInfo dbVolumeInfo)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetVolumeInfo(dbVolumeInfo) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }

            return res;
        }

        /// <summary>
        /// Success requires SetLayerInfo to return true; a false return or an exception both leave
        /// Error.
        /// </summary>
        public AuthAppResult SetLayoutLayer(LayerInfo dbLayerInfo)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);

            try
            {
                lock (m_accessor)
                {
                    if (m_accessor.SetLayerInfo(dbLayerInfo) == true)
                    {
                        res.Code = AuthAppResultCode.Success;
                    }
                }
            }
            catch (Exception)
            {
            }

            return res;
        }
        #endregion
		
		#region ICommonBiwConvertProject èÓïÒå≈óLÇÃé¿ëÃ
        /// <summary>
        /// Hands the whole FileEntryList to the accessor's SetFileEntry. This method and the others
        /// below have no try block, so an accessor exception propagates to the caller; Error here
        /// means the accessor returned false.
        /// </summary>
        public AuthAppResult SetFileEntryList(FileEntryList dbFileEntryList)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            lock (m_accessor)
            {
                if (m_accessor.SetFileEntry(dbFileEntryList) == true)
                {
                    res.Code = AuthAppResultCode.Success;
                }
            }
            return res;
        }

        /// <summary>
        /// Adds one file entry. Error means AddFileEntry returned false, and an exception is not
        /// caught.
        /// </summary>
        public AuthAppResult AddFileEntry(FileEntry dbFileEntry)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            lock (m_accessor)
            {
                if (m_accessor.AddFileEntry(dbFileEntry) == true)
                {
                    res.Code = AuthAppResultCode.Success;
                }
            }
            return res;
        }

        /// <summary>
        /// Unlike the removes in the first region, this one checks the accessor's bool result, so a
        /// false return yields Error.
        /// </summary>
        public AuthAppResult RemoveFileEntry(uint fileId)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            lock (m_accessor)
            {
                if (m_accessor.RemoveFileEntry(fileId) == true)
                {
                    res.Code = AuthAppResultCode.Success;
                }
            }
            return res;
        }
		#endregion

		#region ICommonVirtualPackageDataIF èÓïÒå≈óLÇÃé¿ëÃ
        /// <summary>
        /// Replaces the virtual package structure in one locked call. A false return gives Error,
        /// and exceptions propagate.
        /// </summary>
        public AuthAppResult SetVirtualPackageList(VirtualPackageDirStruct dbDirStruct)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            lock (m_accessor)
            {
                if (m_accessor.SetVirtualPackageList(dbDirStruct) == true)
                {
                    res.Code = AuthAppResultCode.Success;
                }
            }
            return res;
        }

        /// <summary>
        /// Adds dbDirEntry under dbParentDirEntry. Both entries go to the accessor in one locked
        /// call.
        /// </summary>
        public AuthAppResult AddVirtualPackageDirEntry(DirEntry dbParentDirEntry, DirEntry dbDirEntry)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            lock (m_accessor)
            {
                if (m_accessor.AddVirtualPackageDirEntry(dbParentDirEntry, dbDirEntry) == true)
                {
                    res.Code = AuthAppResultCode.Success;
                }
            }
            return res;
        }

        /// <summary>
        /// Removes the directory with dirId from under dbParentDirEntry. A false return gives
        /// Error, and exceptions reach the caller.
        /// </summary>
        public AuthAppResult RemoveVirtualPackageDirEntry(DirEntry dbParentDirEntry, uint dirId)
        {
            AuthAppResult res = new AuthAppResult(AuthAppResultCode.Error);
            lock (m_accessor)
            {
                if (m_accessor.RemoveVirtualPackageDirEntry(dbParentDirEntry, dirId) == true)
                {
                    res.Code = AuthAppResultCode.Success;
                }
            }
            return res;
        }
		#endregion
    }
}
