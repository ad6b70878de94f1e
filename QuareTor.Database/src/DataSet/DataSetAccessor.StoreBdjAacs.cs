/*
 * Copies BD-J objects, applications, profiles, application names, JARs, scenario object info, the
 * simulator command, PSR and GPR maps and AACS-related records from in-memory objects into the
 * tables of m_dataSet and m_fileRecordsDataSet. It also removes video, audio and IG rows together
 * with the rows they are related to. Most setters follow one pattern: find the row by primary key,
 * create it with NewRow when missing, fill its columns through an UpdateRowOf helper, then add it
 * to the table only if it is still Detached. The PSR and GPR tables are replaced wholesale, while
 * the AACS info, content certificate, CPS unit and CPCMF setters append a fresh row on every call.
 * The video and audio deletions collect all related rows through DataRelations before deleting any
 * of them, so the row chain can still be walked.
 */
using System;
using System.Data;
using System.Collections;

using QuareTor.Common.Error;

namespace QuareTor.Database.DataSet
{
    public partial class DataSetAccessor
    {
        #region [Set BD OBJECT(UPDATE/INSERT)]

        /// <summary>
        /// Writes the coordinates, extent, IDs and parent type of a scenario object into the given
        /// row, which may be new and detached or already in ScenarioObjectInfosTable, then
        /// refreshes the rows linking it to its selected IG objects.
        /// </summary>
        protected void UpdateRowOfScenarioObjectInfo(DataRow row, DbScenarioObjectInfo scenarioObjectInfo)
        {
            row["X"] = scenarioObjectInfo.GetX();
            row["Y"] = scenarioObjectInfo.GetY();
            row["Extend"] = scenarioObjectInfo.GetExtend();
            row["ObjectID"] = scenarioObjectInfo.GetID();
            row["ParentID"] = scenarioObjectInfo.GetParentId();
            row["ParentType"] = scenarioObjectInfo.GetParentUserInfoType();
            // Index is optional: when IsIndexFlg is false the cell gets DBNull.Value instead of
            // the getter's value. The (object) cast gives the conditional one common type, because
            // a value type and DBNull have none. IsDispPlmark on the next line follows the same
            // rule.
            row["Index"] = scenarioObjectInfo.IsIndexFlg() ? (object)scenarioObjectInfo.GetIndex() : DBNull.Value;
            row["IsDispPlmark"] = scenarioObjectInfo.IsIsDispPlmarkFlg() ? (object)scenarioObjectInfo.GetIsDispPlmark() : DBNull.Value;

            // Attaching happens before the link update, so the owner key read from
            // ScenarioObjectInfoID below comes from the row as it sits in the table. A row that
            // was already attached is left in place and only its columns change.
            if (row.RowState == DataRowState.Detached)
            {
                m_dataSet.ScenarioObjectInfosTable.Rows.Add(row);
            }

            // IG ID List
            UpdateOrdersByIDsAndOwner(m_dataSet.SelectedIGToScenarioObjectInfoTable,
                scenarioObjectInfo.GetSelectedIGIDList(), "ScenarioObjectInfoID",
                Convert.ToInt64(row["ScenarioObjectInfoID"]));
        }

        /// <summary>
        /// Writes a BD-J object in three steps: the shared base-object data, then its file-resource
        /// row, then its row in BDJObjectsTable. The file-resource row and the BD-J object row are
        /// both keyed by the object's GetId(), so one ID ties them together.
        /// </summary>
        protected void SetDbBDJObjectToDataSet(DbBDJObject bdjObject)
        {
            SetDbDataObjectBaseToDataSet(bdjObject);
            SetDbBDJObjectFileResource(bdjObject);
            SetDbBDJObjectToDataSetCore(bdjObject);
        }

        /// <summary>
        /// Upserts the file-resource row whose key is the BD-J object's ID. A missing row is
        /// created with only its ID set and is added to FileResourcesTable after its columns are
        /// filled, so a new row enters the table complete.
        /// </summary>
        protected void SetDbBDJObjectFileResource(DbBDJObject data)
        {
            //--------------------
            // 1) Open the table.
            DataTable fileResourcesTable = m_dataSet.FileResourcesTable;

            DataRow fileResourcesRow;
            //--------------------------
            // 2) Select update or add.
            fileResourcesRow = m_dataSet.FileResourcesTable.Rows.Find(data.GetId());

            // Add
            if (fileResourcesRow == null)
            {
                fileResourcesRow = fileResourcesTable.NewRow();

                // Set the ID column
                fileResourcesRow["ID"] = data.GetId();
            }

            // Set other column values
            UpdateRowOfBDJObjectFileResources(fileResourcesRow, data);

            //------------
            // 3) Update.
            if (fileResourcesRow.RowState == DataRowState.Detached)
            {
                fileResourcesTable.Rows.Add(fileResourcesRow);
            }
        }

        protected void UpdateRowOfBDJObjectFileResources(DataRow row, DbBDJObject data)
        {
            ConvertStringToRowValue(row, "FilePath", data.GetFilePath());
            // FileSize is stored only when IsFileSizeFlg is true, otherwise DBNull.Value, so an
            // unknown size stays distinct from a size of zero.
            row["FileSize"] = data.IsFileSizeFlg() ? (object)data.GetFileSize() : DBNull.Value;
            ConvertStringToRowValue(row, "FileTime", data.GetFileTime());
        }

        /// <summary>
        /// Upserts the BD-J object's row in BDJObjectsTable, then its BDID rows via
        /// SetBDJObjectBDIDsTable.
        /// </summary>
        protected void SetDbBDJObjectToDataSetCore(DbBDJObject bdjObject)
        {
            //--------------------
            // 1) Open the table.
            DataTable bdjObjectsTable = m_dataSet.BDJObjectsTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;
 
            row = bdjObjectsTable.Rows.Find(bdjObject.GetId());

            // Add
            if(row == null) 
            {
                // Unlike the file-resource path, a new row is attached right after its ID is set
                // and before the other columns are filled. The table's column rules must therefore
                // accept a row holding only ID, or Rows.Add throws. UpdateRowOfBDJObjects and
                // SetBDJObjectBDIDsTable always receive a row that is already in the table.
                row = bdjObjectsTable.NewRow();

                // Set the ID column
                row["ID"] = bdjObject.GetId();

                // Add the row forcibly
                bdjObjectsTable.Rows.Add(row);
            }

            // Set other column values
            UpdateRowOfBDJObjects(row, bdjObject);
            SetBDJObjectBDIDsTable(bdjObject, row);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                bdjObjectsTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Copies the BD-J object's header fields into the row. TerminalInfo and
        /// TableOfAccessiblePlayLists may be absent: a null getter result is stored as
        /// DBNull.Value, so the cell reads as a database null. The application IDs are then passed
        /// to UpdateRowOfChildList for BDJApplicationsToBDJOTable, with this object's ID as owner.
        /// </summary>
        protected void UpdateRowOfBDJObjects(DataRow row, DbBDJObject bdjObject)
        {
            row["TypeIndicator"] = bdjObject.GetTypeIndicator();
            row["VersionNumber"] = bdjObject.GetVersionNumber();
            row["KeyInterestTable"] = bdjObject.GetKeyInterestTable();
            row["FileAccessInfo"] = bdjObject.GetFileAccessInfo();

            if(bdjObject.GetTerminalInfo() != null)
            {
                row["TerminalInfo"] = bdjObject.GetTerminalInfo();
            }
            else
            {
                row["TerminalInfo"] = DBNull.Value;
            }

            row["EntryList"] = bdjObject.GetEntryList();

            if(bdjObject.GetTableOfAccessiblePlayLists() != null)
            {
                row["TableOfAccessiblePlayLists"] = bdjObject.GetTableOfAccessiblePlayLists();
            }
            else
            {
                row["TableOfAccessiblePlayLists"] = DBNull.Value;
            }

            // BDJObjectsToApplications
            UpdateRowOfChildList(m_dataSet.BDJApplicationsToBDJOTable, bdjObject.GetId(), 
                                 bdjObject.GetApplicationIdList());
        }

        /// <summary>
        /// Writes the shared base-object data first, then the application's own row and its child
        /// links.
        /// </summary>
        protected void SetDbBDJApplicationToDataSet(DbBDJApplication bdjApp)
        {
            SetDbDataObjectBaseToDataSet(bdjApp);
            SetDbBDJApplicationToDataSetCore(bdjApp);
        }

        /// <summary>
        /// Upserts the application row. When the organization ID was set for the first time or
        /// changed, it raises the project-level organization-ID update flag, and does so only after
        /// the row is in the table.
        /// </summary>
        protected void SetDbBDJApplicationToDataSetCore(DbBDJApplication bdjApp)
        {
            //--------------------
            // 1) Open the table.
            DataTable bdjAppsTable = m_dataSet.BDJApplicationsTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;
 
            row = bdjAppsTable.Rows.Find(bdjApp.GetId());

            // Add
            if(row == null) 
            {
                row = bdjAppsTable.NewRow();

                // Set the ID column
                row["ID"] = bdjApp.GetId();

                // Add the row forcibly
                bdjAppsTable.Rows.Add(row);
            }

            // Set other column values
            bool isUpdateOrganizationID = false;
            // isUpdateOrganizationID starts false and the helper can only set it to true, so after
            // the call it reflects this application alone.
            UpdateRowOfBDJApplication(row, bdjApp, ref isUpdateOrganizationID);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                bdjAppsTable.Rows.Add(row);
            }

            // Example: a stored OrganizationID of 5 with an incoming 5 leaves the flag false, and
            // nothing more happens. An incoming 6, or a row with no OrganizationID yet, sets the
            // flag, and SetUpdateFlagOfProjectInfoOrganizationID runs.
            if (isUpdateOrganizationID)
            {
                SetUpdateFlagOfProjectInfoOrganizationID();
            }
        }

        /// <summary>
        /// Copies the application and its descriptor into the row and reports through the ref flag
        /// whether OrganizationID changed. The flag is never reset to false here, so the caller
        /// passes it in as false.
        /// </summary>
        protected void UpdateRowOfBDJApplication(DataRow row, DbBDJApplication bdjApp,
            ref bool isUpdateOrganizationID)
        {
            uint organizationID;
            if (row["OrganizationID"] != DBNull.Value)
            {
                // The stored value is unboxed straight to uint, so the cell must hold exactly a
                // boxed uint. Any other stored type makes this cast throw InvalidCastException.
                organizationID = (uint)row["OrganizationID"];
                if (organizationID != bdjApp.GetOrganizationID())
                {
                    row["OrganizationID"] = bdjApp.GetOrganizationID();
                    isUpdateOrganizationID = true;
                }
            }
            else
            {
                // A DBNull cell counts as a change, so the first write of an organization ID also
                // sets the flag.
                row["OrganizationID"] = bdjApp.GetOrganizationID();
                isUpdateOrganizationID = true;
            }
            row["ApplicationID"] = bdjApp.GetApplicationID();

            row["ApplicationControlCode"] = bdjApp.GetApplicationControlCode();
            row["ApplicationType"] = bdjApp.GetApplicationType();

            // Every descriptor column comes from this one descriptor object, so it must not be
            // null. Its profile ID list and name ID list are also written, to
            // BDJProfilesToBDJAppTable and BDJAppNamesToBDJAppTable, each keyed by the
            // application's ID.
            DbApplicationDescriptor desc = bdjApp.GetApplicationDescriptor();
            row["DescriptorTag"] = desc.GetDescriptorTag();
            row["ApplicationPriority"] = desc.GetApplicationPriority();
            row["ApplicationBinding"] = desc.GetApplicationBinding();
            row["Visibility"] = desc.GetVisibility();
            row["ApplicationIconLocator"] = desc.GetApplicationIconLocator();
            row["ApplicationIconFlags"] = desc.GetApplicationIconFlags();
            row["BaseDirectory"] = desc.GetBaseDirectory();
            row["ClasspathExtension"] = desc.GetClasspathExtension();
            row["InitialClassName"] = desc.GetInitialClassName();
            row["ParameterList"] = desc.GetParameterList();

            // BDJProfileToBDJApp
            UpdateRowOfChildList(m_dataSet.BDJProfilesToBDJAppTable,
                                 bdjApp.GetId(), desc.GetApplicationProfileIdList());

            // BDJAppNameToBDJApp
            UpdateRowOfChildList(m_dataSet.BDJAppNamesToBDJAppTable,
                                 bdjApp.GetId(), desc.GetApplicationNameIdList());
        }

        /// <summary>
        /// Writes the shared base-object data first, then the profile row.
        /// </summary>
        protected void SetDbBDJProfileToDataSet(DbBDJProfile bdjApp)
        {
            SetDbDataObjectBaseToDataSet(bdjApp);
            SetDbBDJProfileToDataSetCore(bdjApp);
        }

        /// <summary>
        /// Upserts the profile row by ID. As with the BD-J object and application tables, a new row
        /// is attached with only ID set and filled afterwards.
        /// </summary>
        protected void SetDbBDJProfileToDataSetCore(DbBDJProfile bdjApp)
        {
            //--------------------
            // 1) Open the table.
            DataTable bdjAppsTable = m_dataSet.BDJProfilesTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;
 
            row = bdjAppsTable.Rows.Find(bdjApp.GetId());

            // Add
            if(row == null) 
            {
                row = bdjAppsTable.NewRow();

                // Set the ID column
                row["ID"] = bdjApp.GetId();

                // Add the row forcibly
                bdjAppsTable.Rows.Add(row);
            }

            // Set other column values
            UpdateRowOfBDJProfile(row, bdjApp);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                bdjAppsTable.Rows.Add(row);
            }
        }

        protected void UpdateRowOfBDJProfile(DataRow row, DbBDJProfile bdjApp)
        {
            row["ApplicationProfile"] = bdjApp.GetApplicationProfile();
            row["VersionMajor"] = bdjApp.GetVersionMajor();
            row["VersionMinor"] = bdjApp.GetVersionMinor();
            row["VersionMicro"] = bdjApp.GetVersionMicro();
        }

        protected void SetDbBDJApplicationNameToDataSet(DbBDJApplicationName bdjApp)
        {
            SetDbDataObjectBaseToDataSet(bdjApp);
            SetDbBDJApplicationNameToDataSetCore(bdjApp);
        }

        /// <summary>
        /// Upserts the application-name row by ID, using the same attach-early pattern as the
        /// profile and application tables.
        /// </summary>
        protected void SetDbBDJApplicationNameToDataSetCore(DbBDJApplicationName bdjApp)
        {
            //--------------------
            // 1) Open the table.
            DataTable bdjAppsTable = m_dataSet.BDJApplicationNamesTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;
 
            row = bdjAppsTable.Rows.Find(bdjApp.GetId());

            // Add
            if(row == null) 
            {
                row = bdjAppsTable.NewRow();

                // Set the ID column
                row["ID"] = bdjApp.GetId();

                // Add the row forcibly
                bdjAppsTable.Rows.Add(row);
            }

            // Set other column values
            UpdateRowOfBDJApplicationName(row, bdjApp);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                bdjAppsTable.Rows.Add(row);
            }
        }

        protected void UpdateRowOfBDJApplicationName(DataRow row, DbBDJApplicationName bdjApp)
        {
            row["ApplicationLanguageCode"] = bdjApp.GetApplicationLanguageCode();
            row["ApplicationName"] = bdjApp.GetApplicationName();
        }

        /// <summary>
        /// Writes a JAR in the same three steps as a BD-J object: base-object data, then the
        /// file-resource row sharing the JAR's ID, then the JarsTable row.
        /// </summary>
        protected void SetDbJarToDataSet(DbJar jar)
        {
            SetDbDataObjectBaseToDataSet(jar);
            SetDbJarFileResource(jar);
            SetDbJarToDataSetCore(jar);
        }

        /// <summary>
        /// Upserts the JAR's file-resource row. The steps match the BD-J object version, except
        /// that the column values come from the DbJar.
        /// </summary>
        protected void SetDbJarFileResource(DbJar data)
        {
            //--------------------
            // 1) Open the table.
            DataTable fileResourcesTable = m_dataSet.FileResourcesTable;

            DataRow fileResourcesRow;
            //--------------------------
            // 2) Select update or add.
            fileResourcesRow = m_dataSet.FileResourcesTable.Rows.Find(data.GetId());

            // Add
            if (fileResourcesRow == null)
            {
                fileResourcesRow = fileResourcesTable.NewRow();

                // Set the ID column
                fileResourcesRow["ID"] = data.GetId();
            }

            // Set other column values
            UpdateRowOfJarFileResources(fileResourcesRow, data);

            //------------
            // 3) Update.
            if (fileResourcesRow.RowState == DataRowState.Detached)
            {
                fileResourcesTable.Rows.Add(fileResourcesRow);
            }
        }

        protected void UpdateRowOfJarFileResources(DataRow row, DbJar data)
        {
            ConvertStringToRowValue(row, "FilePath", data.GetFilePath());
            row["FileSize"] = data.IsFileSizeFlg() ? (object)data.GetFileSize() : DBNull.Value;
            ConvertStringToRowValue(row, "FileTime", data.GetFileTime());
        }

        /// <summary>
        /// Upserts the JAR row. Unlike the BD-J object tables, a new row is not attached early: its
        /// columns and BDID rows are written while it is still detached, and it joins JarsTable
        /// only at the end.
        /// </summary>
        protected void SetDbJarToDataSetCore(DbJar jar)
        {
            //--------------------
            // 1) Open the table.
            DataTable jarsTable = m_dataSet.JarsTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;
 
            row = jarsTable.Rows.Find(jar.GetId());

            // Add
            if(row == null) 
            {
                row = jarsTable.NewRow();

                // Set the ID column
                row["ID"] = jar.GetId();
            }

            // Set other column values
            UpdateRowOfJars(row, jar);
            // For a new JAR, SetJarBDIDsTable receives the row before it is in JarsTable.
            SetJarBDIDsTable(jar, row);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                jarsTable.Rows.Add(row);
            }
        }
        protected void UpdateRowOfJars(DataRow row, DbJar jar)
        {
            ConvertStringToRowValue(row, "LanguageCode", jar.GetLanguageCode());
            row["EncodeType"] = jar.GetDbEncodeType();
        }

        #endregion

        #region [Command]

        // DbCommand
        protected void SetDbCommandToDataSet(string command)
        {
            SetDbCommandToDataSetCore(command);
        }

        /// <summary>
        /// Keeps the simulator command in a single-row SimulatorInfoTable. The first row is reused
        /// when one exists; otherwise a new row is created and added. Repeated calls therefore
        /// overwrite the command rather than append rows.
        /// </summary>
        protected void SetDbCommandToDataSetCore(string command)
        {
            //--------------------
            // 1) Open the table.
            DataTable simulatorInfoTable = m_dataSet.SimulatorInfoTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row = null;

            // Only Rows[0] is ever read or written. Any further rows in the table are left
            // untouched.
            if (simulatorInfoTable.Rows.Count == 0)
            {
                row = simulatorInfoTable.NewRow();
            }
            else
            {
                row = simulatorInfoTable.Rows[0];
            }

            // Set other column values
            UpdateRowOfCommand(row, command);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                simulatorInfoTable.Rows.Add(row);
            }
        }

        protected void UpdateRowOfCommand(DataRow row,
                                          string command)
        {
            row["Command"] = command;
        }

        #endregion


        #region [Set PS]

        // PSRs
        protected void SetDbPsrsToDataSet(Hashtable psrs)
        {
            SetDbPsrsToDataSetCore(psrs);
        }

        /// <summary>
        /// Replaces the PSR table with the hashtable's contents. Every existing row is deleted
        /// first, then one row is added per key, with the key as Number and the value as Psr.
        /// </summary>
        protected void SetDbPsrsToDataSetCore(Hashtable psrs)
        {
            //--------------------
            // 1) Open the table.
            DataTable psrsTable = m_dataSet.PsrsTable;

            //-----------------------
            // 2) Delete the records.
            DataRow[] rows = psrsTable.Select();
            // Select() returns an array copy of the rows. Deleting while looping over it therefore
            // cannot disturb the enumeration, even when Delete removes a never-accepted row from
            // the collection outright.
            foreach (DataRow row in rows)
            {
                row.Delete();
            }

            // Keys are cast to int and values unboxed to uint, so the hashtable must hold boxed
            // int keys and boxed uint values, or the casts throw. Hashtable gives no key order, so
            // rows are added in no set order. An empty hashtable leaves the table with deleted
            // rows only.
            foreach (int number in psrs.Keys)
            {
                //--------------------
                // 3) Add the records.
                uint psr = (uint)psrs[number];
                DataRow newRow = psrsTable.NewRow();
                UpdateRowOfPsrs(newRow, number, psr);
                if (newRow.RowState == DataRowState.Detached)
                {
                    psrsTable.Rows.Add(newRow);
                }
            }
        }

        protected void UpdateRowOfPsrs(DataRow row,
                                       int number,
                                       uint psr)
        {
            row["Number"] = number;
            row["Psr"] = psr;
        }


        // GPRs
        protected void SetDbGprsToDataSet(Hashtable gprs)
        {
            SetDbGprsToDataSetCore(gprs);
        }

        /// <summary>
        /// Same replace-all pattern as SetDbPsrsToDataSetCore, writing Number and Gpr into
        /// GprsTable.
        /// </summary>
        protected void SetDbGprsToDataSetCore(Hashtable gprs)
        {
            //--------------------
            // 1) Open the table.
            DataTable gprsTable = m_dataSet.GprsTable;

            //-----------------------
            // 2) Delete the records.
            DataRow[] rows = gprsTable.Select();
            // The array from Select() is a copy, so rows can be deleted while it is being
            // enumerated.
            foreach (DataRow row in rows)
            {
                row.Delete();
            }

            // Keys must be boxed ints and values boxed uints, or the casts throw. Row order
            // follows the hashtable's unspecified enumeration order.
            foreach (int number in gprs.Keys)
            {
                //--------------------
                // 3) Add the records.
                uint gpr = (uint)gprs[number];
                DataRow newRow = gprsTable.NewRow();
                UpdateRowOfGprs(newRow, number, gpr);
                if (newRow.RowState == DataRowState.Detached)
                {
                    gprsTable.Rows.Add(newRow);
                }
            }
        }

        protected void UpdateRowOfGprs(DataRow row, int number, uint gpr)
        {
            row["Number"] = number;
            row["Gpr"] = gpr;
        }

        #endregion


        #region [Set AACSInfo]

        // File records
        protected void SetDbFileRecordToDataSet(DbFileRecord data)
        {
            SetDbFileRecordToDataSetCore(data);
        }

        /// <summary>
        /// Upserts a file record in m_fileRecordsDataSet, which is separate from m_dataSet, using
        /// FilePath as the lookup key.
        /// </summary>
        protected void SetDbFileRecordToDataSetCore(DbFileRecord data)
        {
            //--------------------
            // 1) Open the table.
            DataTable fileRecordsTable = m_fileRecordsDataSet.FileRecordsTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;

            row = fileRecordsTable.Rows.Find(data.FilePath);

            // Add
            if (row == null ||
                row.RowState == DataRowState.Deleted)
            {
                // A row that is found but marked Deleted is not revived; a fresh row is built
                // instead. A file that was removed and then recorded again therefore gets a new
                // row with the same FilePath.
                row = fileRecordsTable.NewRow();
            }

            // Set other column values
            UpdateRowOfFileRecords(row, data);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                fileRecordsTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// FilePath is written here as well as being the lookup key, so a new row gets its key from
        /// this assignment. Size, both UTC times, Checksum and Unlinked are copied as given.
        /// </summary>
        protected void UpdateRowOfFileRecords(DataRow row, DbFileRecord data)
        {
            row["FilePath"] = data.FilePath;
            row["Size"] = data.Size;
            row["CreationTimeUtc"] = data.CreationTimeUtc;
            row["LastWriteTimeUtc"] = data.LastWriteTimeUtc;
            row["Checksum"] = data.Checksum;
            row["Unlinked"] = data.Unlinked;
        }

        // DbAACSInfo
        protected void SetDbAACSInfoToDataSet(DbAACSInfo aacsInfo)
        {
            SetDbAACSInfoToDataSetCore(aacsInfo);
        }

        /// <summary>
        /// Always builds and appends a new AACS info row. Nothing here searches for or removes an
        /// earlier one, so each call adds another row.
        /// </summary>
        protected void SetDbAACSInfoToDataSetCore(DbAACSInfo aacsInfo)
        {
            //--------------------
            // 1) Open the table.
            DataTable aacsInfosTable = m_dataSet.AACSInfosTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row = null;

            row = aacsInfosTable.NewRow();

            // Set other column values
            UpdateRowOfAACSInfo(row, aacsInfo);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                aacsInfosTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Copies the AACS file sizes, content ID and managed-copy flag, then writes one
        /// content-certificate row per list entry and one CPS unit row per asset. These child rows
        /// are added during this call, before the caller attaches the AACS info row itself.
        /// </summary>
        protected void UpdateRowOfAACSInfo(DataRow row, DbAACSInfo aacsInfo)
        {
            row["ContentRevocationListFileSize"] = aacsInfo.GetContentRevocationListFileSize();
            row["MediaKeyBlockRoFileSize"] = aacsInfo.GetMediaKeyBlockRoFileSize();
            row["MediaKeyBlockRwFileSize"] = aacsInfo.GetMediaKeyBlockRwFileSize();
            row["SequenceKeyBlockFileSize"] = aacsInfo.GetSequenceKeyBlockFileSize();
            row["ContentID"] = aacsInfo.GetContentID();
            row["IsCreateManagedCopyManifestFile"] = aacsInfo.GetIsCreateManagedCopyManifestFile();

            // content certificates
            IList contentCertificates = aacsInfo.GetContentCertificateList();
            // The foreach casts each element to DbContentCertificate, so an element of another
            // type throws InvalidCastException. An empty list adds no certificate rows.
            foreach (DbContentCertificate content in contentCertificates)
            {
                SetDbContentCertificateToDataSet(content);
            }

            // CPSUnitInfo
            IList cpsUnitAssets = aacsInfo.GetCPSUnitInfoAssetList();
            foreach (DbCPSUnitInfo cpsUnitAsset in cpsUnitAssets)
            {
                SetDbCPSUnitInfoToDataSet(cpsUnitAsset);
            }
        }

        // DbContentCertificate
        protected void SetDbContentCertificateToDataSet(DbContentCertificate content)
        {
            //--------------------
            // 1) Open the table.
            DataTable contentCertificatesTable = m_dataSet.ContentCertificatesTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;

            // Always a new row: certificates are appended and never matched against existing rows.
            row = contentCertificatesTable.NewRow();

            // Set other column values
            UpdateRowOfContentCertificate(row, content);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                contentCertificatesTable.Rows.Add(row);
            }
        }

        protected void UpdateRowOfContentCertificate(DataRow row, DbContentCertificate content)
        {
            row["TotalNumberofHashUnits"] = content.GetTotalNumberOfHashUnits();
            row["LayerNumber"] = content.GetLayerNumber();
            row["NumberofDigests"] = content.GetNumberOfDigests();
            row["ApplicantID"] = content.GetApplicantID();
            row["ContentSequenceNumber"] = content.GetContentSequenceNumber();
            row["MinimumCRLVersion"] = content.GetMinimumCRLVersion();
            row["LengthFormatSpecificSection"] = content.GetLengthFormatSpecificSection();
        }

        // DbCPSUnitInfo
        protected void SetDbCPSUnitInfoToDataSet(DbCPSUnitInfo cpsUnit)
        {
            //--------------------
            // 1) Open the table.
            DataTable cpsUnitAssetsTable = m_dataSet.CPSUnitInfosTable;

            //--------------------------
            // 2) Select update or add.
            DataRow row;

            // Like certificates, CPS unit rows are always appended, one per call.
            row = cpsUnitAssetsTable.NewRow();

            // Set other column values
            UpdateRowOfCPSUnitInfo(row, cpsUnit);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                cpsUnitAssetsTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// The title list and the clip list are each stored in a single cell, as the objects the
        /// getters return, rather than as separate rows.
        /// </summary>
        protected void UpdateRowOfCPSUnitInfo(DataRow row, DbCPSUnitInfo cpsUnit)
        {
            row["CpsUnitNo"] = cpsUnit.GetCpsUnitNo();

            // TitleInfo
            row["TitleList"] = cpsUnit.GetTitleInfoList();

            // ClipList
            row["ClipList"] = cpsUnit.GetClipList();
            row["CPSUnitUsageFile"] = cpsUnit.GetCpsUnitUsageFile();
            row["CopyPermissionIndicator"] = cpsUnit.GetCopyPermissionIndicator();
            row["RetentionMoveMode"] = cpsUnit.GetRetentionMoveMode();
            row["RetentionState"] = cpsUnit.GetRetentionState();
            row["UpdateFlag"] = cpsUnit.GetUpdateFlag();
            row["EncriptedFlag"] = cpsUnit.GetEncriptedFlag();
        }

        // DbCPCMF
        protected void SetDbCPCMFToDataSet(DbCPCMF cpCmf)
        {
            SetDbCPCMFToDataSetCore(cpCmf);
        }

        /// <summary>
        /// Appends one new row to CPCMFsTable per call. No existing row is looked up or compared.
        /// </summary>
        protected void SetDbCPCMFToDataSetCore(DbCPCMF cpCmf)
        {
            //----------------------
            // (1) Update a record.
            DataTable cpcmfsTable = m_dataSet.CPCMFsTable;

            DataRow row = null;

            row = cpcmfsTable.NewRow();

            // Check the changed value.
            UpdateRowOfCPCMF(row, cpCmf);

            //------------
            // 3) Update.
            if (row.RowState == DataRowState.Detached)
            {
                cpcmfsTable.Rows.Add(row);
            }
        }

        protected void UpdateRowOfCPCMF(DataRow row, DbCPCMF cpCmf)
        {
            row["CptblVer"] = cpCmf.GetCptblVer();
            row["UniqueID"] = cpCmf.GetUniqueID();
            row["CpMode"] = cpCmf.GetCpMode();
            row["BCAFlag"] = cpCmf.GetBcaFlag();
            row["UpdateFlag"] = cpCmf.GetUpdateFlag();
            row["RegionCode"] = cpCmf.GetRegionCode();
        }

        #endregion


        #region [Delete]

        #region [CommonDelete]

        /// <summary>
        /// Each CommonDelete helper calls row.Delete() directly. A row added since the last
        /// AcceptChanges is removed from its table at once; any other row is marked Deleted.
        /// </summary>
        protected void DeleteRowOfDbObjects(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfFileResources(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfTimeCodes(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfIsrcs(DataRow row)
        {
            row.Delete();
        }

        #endregion

        #region [Video]

        /// <summary>
        /// Deletes an MPEG-2 video by its codec-table ID. An ID with no row is ignored.
        /// </summary>
        protected void DeleteDbMpeg2FromDataSetByID(long id)
        {
            DataRow row = m_dataSet.VideoMpeg2Table.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfVideoMpeg2(row);
            }
        }

        protected void DeleteDbMpeg4AvcFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.VideoMpeg4AvcTable.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfVideoMpeg4Avc(row);
            }
        }

        protected void DeleteDbVC1FromDataSetByID(long id)
        {
            DataRow row = m_dataSet.VideoVC1Table.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfVideoVC1(row);
            }
        }

        #region [Video Core]

        protected void DeleteRowOfVideoMpeg2(DataRow row)
        {
            // All related rows are collected before any is deleted, because the relations of a
            // deleted row can no longer be followed through its current values. The walk goes from
            // the codec row up to its video row, up to the DbObject row, then down to the
            // DbObject's file resources.
            DataRow videoRow = row.GetParentRow(m_dataSet.Mpeg2ToVideosRelation);
            DataRow dbObjectRow = videoRow.GetParentRow(m_dataSet.VideosToDbObjectsRelation);
            DataRow[] fileResourceRow = dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // The order is: the video row with its referenced rows, the first file-resource row,
            // the DbObject row, and last the codec row. At least one file-resource child must
            // exist, or indexing [0] throws.
            DeleteRowOfVideos(videoRow);
            DeleteRowOfFileResources(fileResourceRow[0]);
            DeleteRowOfDbObjects(dbObjectRow);

            row.Delete();
        }

        protected void DeleteRowOfVideoMpeg4Avc(DataRow row)
        {
            DataRow videoRow = row.GetParentRow(m_dataSet.Mpeg4AvcToVideosRelation);
            DataRow dbObjectRow = videoRow.GetParentRow(m_dataSet.VideosToDbObjectsRelation);
            DataRow[] fileResourceRow = dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // The descriptor IDs are read while the row is still intact. Each optional descriptor
            // is removed only when its ID cell is not DBNull.
            if (row["VideoDescID"] != DBNull.Value)
            {
                RemoveAvcVideoDescriptorByVideoDescID(Convert.ToInt64(row["VideoDescID"]));
            }

            if (row["TimeAndHrdDescID"] != DBNull.Value)
            {
                RemoveAvcTimingAndHrdDescriptorByTimeAndHrdDescID(Convert.ToInt64(row["TimeAndHrdDescID"]));
            }

            DeleteRowOfVideos(videoRow);
            DeleteRowOfFileResources(fileResourceRow[0]);
            DeleteRowOfDbObjects(dbObjectRow);

            row.Delete();
        }

        /// <summary>
        /// Same collect-then-delete order as MPEG-2, reached through the VC-1-to-video relation.
        /// </summary>
        protected void DeleteRowOfVideoVC1(DataRow row)
        {
            DataRow videoRow = row.GetParentRow(m_dataSet.VC1ToVideosRelation);
            DataRow dbObjectRow = videoRow.GetParentRow(m_dataSet.VideosToDbObjectsRelation);
            DataRow[] fileResourceRow = dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            DeleteRowOfVideos(videoRow);
            DeleteRowOfFileResources(fileResourceRow[0]);
            DeleteRowOfDbObjects(dbObjectRow);

            row.Delete();
        }

        /// <summary>
        /// Deletes a video row together with up to four optional rows it refers to through parent
        /// relations: the start time code, the end time code, the ISRC and the closed captions.
        /// Each is fetched before any deletion and skipped when null.
        /// </summary>
        protected void DeleteRowOfVideos(DataRow row)
        {
            DataRow dataStartTimeRow = row.GetParentRow(m_dataSet.DataStartTimeToTimeCodesRelation);
            DataRow dataEndTimeRow = row.GetParentRow(m_dataSet.DataEndTimeToTimeCodesRelation);
            DataRow isrcRow = row.GetParentRow(m_dataSet.VideosToIsrcsRelation);
            DataRow cloedCaptionsRow = row.GetParentRow(m_dataSet.VideosToClosedCaptionsRelation);

            if (dataStartTimeRow != null)
            {
                DeleteRowOfTimeCodes(dataStartTimeRow);
            }

            if (dataEndTimeRow != null)
            {
                DeleteRowOfTimeCodes(dataEndTimeRow);
            }

            if (isrcRow != null)
            {
                DeleteRowOfIsrcs(isrcRow);
            }

            if (cloedCaptionsRow != null)
            {
                DeleteRowOfClosedCaptions(cloedCaptionsRow);
            }

            // The video row itself goes last, after the rows it refers to.
            row.Delete();
        }

        protected void DeleteRowOfClosedCaptions(DataRow row)
        {
            row.Delete();
        }

        #endregion

        #endregion

        #region [Common BDJObject Delete]

        /// <summary>
        /// The BDID helpers below are plain row.Delete() calls, one for each BDID link table.
        /// </summary>
        protected void DeleteRowOfPlayListBDIDs(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfClipInfoBDIDs(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfTitleBDIDs(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfMovieObjectBDIDs(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfBDJObjectBDIDs(DataRow row)
        {
            row.Delete();
        }

        protected void DeleteRowOfJarBDIDs(DataRow row)
        {
            row.Delete();
        }

        #endregion

        #region [Audio]

        /// <summary>
        /// Deletes a wave audio row by ID through DeleteRowOfAudioWaves. An unknown ID is ignored.
        /// </summary>
        protected void DeleteDbAudioWaveFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.AudioWavesTable.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfAudioWaves(row);
            }
        }

        protected void DeleteDbAudioAc3FromDataSetByID(long id)
        {
            DataRow row = m_dataSet.AudioAc3Table.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfAudioAc3(row);
            }
        }

        /// <summary>
        /// Looks the ID up in AudioAc3Table and deletes through DeleteRowOfAudioAc3, exactly as the
        /// AC3 and DDPlus methods do.
        /// </summary>
        protected void DeleteDbAudioDDLosslessFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.AudioAc3Table.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfAudioAc3(row);
            }
        }

        protected void DeleteDbAudioDDPlusFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.AudioAc3Table.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfAudioAc3(row);
            }
        }

        protected void DeleteDbAudioDtsHDFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.AudioDtsHDTable.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfAudioDtsHD(row);
            }
        }

        protected void DeleteDbAudioDtsFromDataSetByID(long id)
        {
            DataRow row = m_dataSet.AudioDtsTable.Rows.Find(id);
            if (row != null)
            {
                DeleteRowOfAudioDts(row);
            }
        }

        #region [Audio Core]

        /// <summary>
        /// Collects the audio row, DbObject row and file resources first, then deletes in this
        /// order: audio, first file resource, DbObject, and finally the wave row. The DbObject must
        /// have at least one file-resource child.
        /// </summary>
        protected void DeleteRowOfAudioWaves(DataRow row)
        {
            DataRow audioRow = row.GetParentRow(m_dataSet.AudioWavesToAudiosRelation);
            DataRow dbObjectRow = audioRow.GetParentRow(m_dataSet.AudiosToDbObjectsRelation);
            DataRow[] fileResourceRow = dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            DeleteRowOfAudios(audioRow);
            DeleteRowOfFileResources(fileResourceRow[0]);
            DeleteRowOfDbObjects(dbObjectRow);

            row.Delete();
        }

        protected void DeleteRowOfAudioAc3(DataRow row)
        {
            DataRow audioRow = row.GetParentRow(m_dataSet.AudioAc3ToAudiosRelation);
            DataRow dbObjectRow = audioRow.GetParentRow(m_dataSet.AudiosToDbObjectsRelation);
            DataRow[] fileResourceRow = dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            DeleteRowOfAudios(audioRow);
            DeleteRowOfFileResources(fileResourceRow[0]);
            DeleteRowOfDbObjects(dbObjectRow);

            row.Delete();
        }

        /// <summary>
        /// The DTS parent of this row, reached through AudioDtsHDToDtsRelation, is deleted first
        /// through DeleteRowOfAudioDts, which also removes its audio, file-resource and DbObject
        /// rows. The DTS-HD row goes last.
        /// </summary>
        protected void DeleteRowOfAudioDtsHD(DataRow row)
        {
            DataRow dtsRow = row.GetParentRow(m_dataSet.AudioDtsHDToDtsRelation);

            DeleteRowOfAudioDts(dtsRow);

            row.Delete();
        }

        protected void DeleteRowOfAudioDts(DataRow row)
        {
            DataRow audioRow = row.GetParentRow(m_dataSet.AudioDtsToAudiosRelation);
            DataRow dbObjectRow = audioRow.GetParentRow(m_dataSet.AudiosToDbObjectsRelation);
            DataRow[] fileResourceRow = dbObjectRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            DeleteRowOfAudios(audioRow);
            DeleteRowOfFileResources(fileResourceRow[0]);
            DeleteRowOfDbObjects(dbObjectRow);

            row.Delete();
        }

        /// <summary>
        /// An audio row has one optional related row, its ISRC, which is deleted when present
        /// before the audio row.
        /// </summary>
        protected void DeleteRowOfAudios(DataRow row)
        {
            DataRow isrcRow = row.GetParentRow(m_dataSet.AudiosToIsrcsRelation);

            if (isrcRow != null)
            {
                DeleteRowOfIsrcs(isrcRow);
            }

            row.Delete();
        }


        #endregion

        #endregion

        #region [IG Object]

        /// <summary>
        /// Deletes an IG object. Its link row in IGEpochToIGTable, found with the same ID, goes
        /// first, then the IG row through DeleteRowOfIGs. The two lookups are independent, so a
        /// missing link row or a missing IG row is simply skipped.
        /// </summary>
        protected void DeleteDbInteractiveGraphicsFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGsTable.Rows.Find(id);

            DataRow defDest = 
                m_dataSet.IGEpochToIGTable.Rows.Find(id);
            if (defDest != null)
            {
                defDest.Delete();
            }

            if (rowIG != null)
            {
                DeleteRowOfIGs(rowIG);
            }
        }


        /// <summary>
        /// Same pattern one level down: the link row in IGDisplaySetToIGEpochTable, looked up by
        /// the epoch ID, is deleted before the epoch row.
        /// </summary>
        protected void DeleteDbIgEpochFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGEpochsTable.Rows.Find(id);

            DataRow defDest =
                m_dataSet.IGDisplaySetToIGEpochTable.Rows.Find(id);
            if (defDest != null)
            {
                defDest.Delete();
            }

            if (rowIG != null)
            {
                DeleteRowOfIGEpochs(rowIG);
            }
        }

        #region [Core]

        /// <summary>
        /// A display set has two link rows keyed by its ID, one in IGPGPaletteToParentTable and one
        /// in IGPageToIGDisplaySetTable. Each is deleted when found, and the display-set row
        /// follows.
        /// </summary>
        protected void DeleteDbIgDisplaySetFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGDisplaySetsTable.Rows.Find(id);

            DataRow curVf =
                m_dataSet.IGPGPaletteToParentTable.Rows.Find(id);
            if (curVf != null)
            {
                curVf.Delete();
            }

            DataRow defDest =
                m_dataSet.IGPageToIGDisplaySetTable.Rows.Find(id);
            if (defDest != null)
            {
                defDest.Delete();
            }

            if (rowIG != null)
            {
                DeleteRowOfIGDisplaySets(rowIG);
            }
        }

        /// <summary>
        /// Deletes the IGBogToIGPageTable row found by the page ID, then the page row.
        /// </summary>
        protected void DeleteDbIgPageFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGPagesTable.Rows.Find(id);

            DataRow defDest =
                m_dataSet.IGBogToIGPageTable.Rows.Find(id);
            if (defDest != null)
            {
                defDest.Delete();
            }

            if (rowIG != null)
            {
                DeleteRowOfIGPages(rowIG);
            }
        }

        /// <summary>
        /// Windows have no link rows here; only the IGPGWindowsTable row is deleted, when found.
        /// </summary>
        protected void DeleteDbWindowFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGPGWindowsTable.Rows.Find(id);
            if (rowIG != null)
            {
                DeleteRowOfIGPGWindows(rowIG);
            }
        }

        /// <summary>
        /// An effect sequence removes the link rows found by its ID in
        /// IGEffectToIGEffectSequenceTable and IGPGWindowToParentTable, then its own row.
        /// </summary>
        protected void DeleteDbEffectSequenceFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGEffectSequencesTable.Rows.Find(id);

            DataRow curVf =
                m_dataSet.IGEffectToIGEffectSequenceTable.Rows.Find(id);
            if (curVf != null)
            {
                curVf.Delete();
            }

            DataRow defDest =
                m_dataSet.IGPGWindowToParentTable.Rows.Find(id);
            if (defDest != null)
            {
                defDest.Delete();
            }

            if (rowIG != null)
            {
                DeleteRowOfIGEffectSequences(rowIG);
            }
        }

        /// <summary>
        /// An effect removes its CompositionToParentTable row found by the effect ID, then the
        /// effect row.
        /// </summary>
        protected void DeleteDbEffectFromDataSetByID(long id)
        {
            DataRow rowIG = m_dataSet.IGEffectsTable.Rows.Find(id);

            DataRow defDest =
                m_dataSet.CompositionToParentTable.Rows.Find(id);
            if (defDest != null)
            {
                defDest.Delete();
            }

            if (rowIG != null)
            {
                DeleteRowOfIGEffects(rowIG);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
