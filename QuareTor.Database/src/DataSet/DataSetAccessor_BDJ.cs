using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Database.DataSet;
using System.Data;

namespace QuareTor.Database.DataSet {
    //------------------------------------------------------
    //Class	  :DataSetAccessor
    //Summary :This class has methods to handle with 
    //		   DataSet that copy information acquired from
    //         the database, temporary stocked, or to manage
    //         itself.
    //------------------------------------------------------
    //------------------------------------------------------
    //Function:FillParamsOfDbBDJObject
    //Summary :This procedure acquires BDJObject inforrmation from data set
    //         and set it to parameter.
    //Argument:DbBDJObject data      :BDJObject information object
    //         DataRow     row       :A row in DataSet to acquire information
    //------------------------------------------------------
    public partial class DataSetAccessor {
        protected void FillParamsOfDbBDJObject(DbBDJObject data, DataRow row) {
            // The base object row is reached through the relation, and its first file resource
            // child supplies the path, size and time. Both the parent row and at least one child
            // row must exist, or this method throws before anything is filled.
            DataRow parentRow = row.GetParentRow( m_dataSet.BDJObjectsToDbObjectsRelation );
            DataRow[] fileRow = parentRow.GetChildRows(m_dataSet.FileResourcesToDbObjectsRelation);

            // The base fields are filled first, then the file fields, then the BDJ fields.
            // FillParamsOfDbBDJObjectCore looks up the BDID by data.GetId(), so the ID has to be
            // set before it runs.
            FillParamsOfDbObject(data, parentRow);
            FillParamsOfDbBDJObjectFileResources(data, fileRow[0] );
            FillParamsOfDbBDJObjectCore(data, row);
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbBDJObjectFileResources
        //Summary :This procedure acquires BDJObject file resource inforrmation
        //         from data set and set it to parameter.
        //Argument:DbBDJObject data      :BDJObject information object
        //         DataRow     row       :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJObjectFileResources(DbBDJObject data, DataRow row) {
            data.SetFilePath(ConvertRowValueToString(row["FilePath"]));
            if((row["FileSize"]) != System.DBNull.Value) {
                data.SetFileSize(Convert.ToInt64(row["FileSize"]));
            }
            data.SetFileTime(ConvertRowValueToString(row["FileTime"]));
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJObjectCore
        //Summary :This procedure acquires BDJObject inforrmation(except key reference)
        //         from data set and set it to parameter.
        //Argument:DbBDJObject data      :BDJObject information object
        //         DataRow     row       :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJObjectCore(DbBDJObject bdjObject, DataRow row) {
            // The BDID lookup uses the object's ID, which FillParamsOfDbObject set from the parent
            // row.
            DataRow idRow = SearchUniqueIDRowByID(m_dataSet.BDJObjectBDIDsTable,
                bdjObject.GetId());
            // Convert.ToInt64 throws if the BDID cell is DBNull, so every BDJ object needs a
            // filled BDID row.
            bdjObject.SetBDID(Convert.ToInt64(idRow["BDID"]));

            bdjObject.SetTypeIndicator(ConvertRowValueToString(row["TypeIndicator"]));
            bdjObject.SetVersionNumber(ConvertRowValueToString(row["VersionNumber"]));
            if(row["KeyInterestTable"] != System.DBNull.Value) {
                bdjObject.SetKeyInterestTable(Convert.ToUInt32(row["KeyInterestTable"]));
            }
            bdjObject.SetFileAccessInfo(ConvertRowValueToString(row["FileAccessInfo"]));
            // TerminalInfo is stored as an object in the cell. Both DBNull and a plain null are
            // skipped, which leaves the object's current value unchanged.
            if(!(row["TerminalInfo"] == System.DBNull.Value || row["TerminalInfo"] == null)) {
                bdjObject.SetTerminalInfo((DbTerminalInfo)row["TerminalInfo"]);
            }
            // EntryList is cast with no null check, so the cell must hold an ArrayList, even an
            // empty one. An empty list adds nothing.
            foreach (DbEntry e in (ArrayList)row["EntryList"]) {
                bdjObject.AddEntryList(e);
            }
            if (!(row["TableOfAccessiblePlayLists"] == System.DBNull.Value || row["TableOfAccessiblePlayLists"] == null)) {
                bdjObject.SetTableOfAccessiblePlayLists ((DbTableOfAccessiblePlayLists)row["TableOfAccessiblePlayLists"]);
            }

            // The application ID list comes from a separate table keyed by this object's ID. When
            // there is no row, the list is left unset instead of being cleared.
            DataRow appRow = m_dataSet.BDJApplicationsToBDJOTable.Rows.Find(bdjObject.GetId());
            if(!(appRow == null)) {
                bdjObject.SetApplicationIdList((ArrayList)(appRow["ChildIdList"]));
            }
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJApplication
        //Summary :This procedure acquires BDJApplication inforrmation from data set
        //         and set it to parameter.
        //Argument:DbBDJApplication data :BDJApplication information object
        //         DataRow          row  :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJApplication(DbBDJApplication data, DataRow row) {
            DataRow parentRow = row.GetParentRow( m_dataSet.BDJApplicationsToDbObjectsRelation );

            FillParamsOfDbObject(data, parentRow);
            FillParamsOfDbBDJApplicationCore(data, row);
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJApplicationCore
        //Summary :This procedure acquires BDJApplication inforrmation from data set
        //         and set it to parameter.
        //Argument:DbBDJApplication data :BDJApplication information object
        //         DataRow          row  :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJApplicationCore(DbBDJApplication bdjApp, DataRow row) {
            // These casts unbox directly, so each cell must already hold exactly this type. A
            // DBNull or a value of another width throws InvalidCastException.
            bdjApp.SetOrganizationID((uint)(row["OrganizationID"]));
            bdjApp.SetApplicationID((ushort)(row["ApplicationID"]));
            bdjApp.SetApplicationControlCode((byte)(row["ApplicationControlCode"]));
            bdjApp.SetApplicationType((byte)(row["ApplicationType"]));

            DbApplicationDescriptor appDesc = new DbApplicationDescriptor();
            appDesc.SetDescriptorTag((byte)(row["DescriptorTag"]));
            appDesc.SetApplicationPriority((byte)(row["ApplicationPriority"]));
            appDesc.SetApplicationBinding((byte)(row["ApplicationBinding"]));
            appDesc.SetVisibility((byte)(row["Visibility"]));
            appDesc.SetApplicationIconLocator(ConvertRowValueToString(row["ApplicationIconLocator"]));
            appDesc.SetApplicationIconFlags((ushort)(row["ApplicationIconFlags"]));
            appDesc.SetBaseDirectory(ConvertRowValueToString(row["BaseDirectory"]));
            appDesc.SetClasspathExtension(ConvertRowValueToString(row["ClasspathExtension"]));
            appDesc.SetInitialClassName(ConvertRowValueToString(row["InitialClassName"]));
            appDesc.SetParameterList((ArrayList)(row["ParameterList"]));

            // The profile and name ID lists are optional: a missing lookup row leaves that list
            // unset on the descriptor.
            DataRow profRow = m_dataSet.BDJProfilesToBDJAppTable.Rows.Find(bdjApp.GetId());
            if(!(profRow == null)) {
                appDesc.SetApplicationProfileIdList((ArrayList)(profRow["ChildIdList"]));
            }

            DataRow nameRow = m_dataSet.BDJAppNamesToBDJAppTable.Rows.Find(bdjApp.GetId());
            if(!(nameRow == null)) {
                appDesc.SetApplicationNameIdList((ArrayList)(nameRow["ChildIdList"]));
            }
            // The descriptor is always attached, even when neither optional list row exists.
            bdjApp.SetApplicationDescriptor(appDesc);
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJProfile
        //Summary :This procedure acquires BDJProfile inforrmation from data set
        //         and set it to parameter.
        //Argument:DbBDJProfile data     :BDJProfile information object
        //         DataRow          row  :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJProfile(DbBDJProfile data, DataRow row) {
            DataRow parentRow = row.GetParentRow( m_dataSet.BDJProfilesToDbObjectsRelation );

            FillParamsOfDbObject(data, parentRow);
            FillParamsOfDbBDJProfileCore(data, row);
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJProfileCore
        //Summary :This procedure acquires BDJProfile inforrmation from data set
        //         and set it to parameter
        //Argument:DbBDJProfile data     :BDJProfile information object
        //         DataRow          row  :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJProfileCore(DbBDJProfile bdjProf, DataRow row) {
            // Each version part is read only when it is not DBNull, so missing parts keep the
            // object's defaults.
            if(row["ApplicationProfile"] != System.DBNull.Value) {
                bdjProf.SetApplicationProfile(Convert.ToUInt16(row["ApplicationProfile"]));
            }
            if(row["VersionMajor"] != System.DBNull.Value) {
                bdjProf.SetVersionMajor(Convert.ToByte(row["VersionMajor"]));
            }
            if(row["VersionMinor"] != System.DBNull.Value) {
                bdjProf.SetVersionMinor(Convert.ToByte(row["VersionMinor"]));
            }
            if(row["VersionMicro"] != System.DBNull.Value) {
                bdjProf.SetVersionMicro(Convert.ToByte(row["VersionMicro"]));
            }
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJApplicationName
        //Summary :This procedure acquires BDJPApplicationName inforrmation from data set
        //         and set it to parameter.
        //Argument:DbBDJApplicationName data :BDJApplicationName information object
        //         DataRow          row  :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJApplicationName(DbBDJApplicationName data, DataRow row) {
            DataRow parentRow = row.GetParentRow( m_dataSet.BDJAppNamesToDbObjectsRelation );

            FillParamsOfDbObject(data, parentRow);
            FillParamsOfDbBDJApplicationNameCore(data, row);
        }
        //------------------------------------------------------
        //Function:FillParamsOfDbBDJApplicationNameCore
        //Summary :This procedure acquires BDJPApplicationName inforrmation from data set
        //         and set it to parameter.
        //Argument:DbBDJApplicationName data :BDJApplicationName information object
        //         DataRow          row  :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbBDJApplicationNameCore(DbBDJApplicationName bdjAppName, DataRow row) {
            bdjAppName.SetApplicationLanguageCode(ConvertRowValueToString(row["ApplicationLanguageCode"]));
            bdjAppName.SetApplicationName(ConvertRowValueToString(row["ApplicationName"]));
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbJar
        //Summary :The information of the library is acquired.
        //         and I set it to the parameter.
        //Argument:DbJar data :library information object.
        //         DataRow row   :DataSet row to get information.
        //------------------------------------------------------
        protected void FillParamsOfDbJar( DbJar data, DataRow row ) {
            // As with BDJ objects, the jar needs its base object row and at least one file
            // resource child row. fileRow[0] throws when there are no children.
            DataRow parentRow = row.GetParentRow( m_dataSet.JarsToDbObjectsRelation );
            DataRow[] fileRow = parentRow.GetChildRows( m_dataSet.FileResourcesToDbObjectsRelation );

            FillParamsOfDbObject(       data, parentRow );
            FillParamsOfDbJarFileResources( data, fileRow[0] );
            FillParamsOfDbJarCore(           data, row );
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbJarFileResources
        //Summary :This procedure acquires Jar file resource inforrmation
        //         from data set and set it to parameter.
        //Argument:DbJar       data      :Jar information object
        //         DataRow     row       :A row in DataSet to acquire information
        //------------------------------------------------------
        protected void FillParamsOfDbJarFileResources(DbJar data, DataRow row) {
            data.SetFilePath(ConvertRowValueToString(row["FilePath"]));
            if((row["FileSize"]) != System.DBNull.Value) {
                data.SetFileSize(Convert.ToInt64(row["FileSize"]));
            }
            data.SetFileTime(ConvertRowValueToString(row["FileTime"]));
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbJarCore
        //Summary :The information of the Jar is acquired,
        //         and I set it to the parameter.
        //Argument:DbJar data :Jar information object.
        //         DataRow row   :DataSet row to get information.
        //------------------------------------------------------
        protected void FillParamsOfDbJarCore( DbJar jar, DataRow row ) {
            DataRow idRow = SearchUniqueIDRowByID(m_dataSet.JarBDIDsTable,
                                                  jar.GetId());
            jar.SetBDID(Convert.ToInt64(idRow["BDID"]));
            jar.SetLanguageCode( ConvertRowValueToString(row["LanguageCode"]) );
        }

        //------------------------------------------------------
        //Function:FillParamsOfCommand
        //Summary :The Commandlist information is acquired, and it is set to the parameter.
        //Argument:string          data :Commandlist information object.
        //         DataRow row          :DataSet row to get information.
        //------------------------------------------------------
        protected void FillParamsOfCommand( ref string data,  DataRow row ){
            data = ConvertRowValueToString(row["Command"]);
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbPSRs
        //Summary :The playerstate information is acquired,
        //         and I set it to the parameter.
        //Argument:Hashtable data :PlayerState information object.
        //         DataRow row   :DataSet row to get information.
        //------------------------------------------------------
        protected void FillParamsOfDbPSRs(	System.Collections.Hashtable data,
                                            DataRow row ) {
            // Hashtable.Add throws on a duplicate key, so two rows with the same Number stop the
            // load.
            data.Add( (int) row["Number"], (UInt32) row["Psr"] );
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbGPRs
        //Summary :The generalstate information is acquired,
        //         and I set it to the parameter.
        //Argument:Hashtable data :GeneralState information object.
        //         DataRow row   :DataSet row to get information.
        //------------------------------------------------------
        protected void FillParamsOfDbGPRs(	System.Collections.Hashtable data,
                                            DataRow row ) {
            // As with the PSR rows, a repeated Number makes Add throw.
            data.Add( (int) row["Number"], (UInt32) row["Gpr"] );
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbFileRecord
        //Summary :The FileRecord of information is acquired, and it is set to the parameter.
        //Argument:DbFileRecord data :FileRecord information object.
        //         DataRow row        :DataSet row to get information.
        //------------------------------------------------------
        protected void FillParamsOfDbFileRecord( DbFileRecord data,  DataRow row ){
            FillParamsOfDbFileRecordCore(data, row);
        }
        protected void FillParamsOfDbFileRecordCore(DbFileRecord data,DataRow row){

            object val;

            val = row["FilePath"];
            if (val != System.DBNull.Value) data.FilePath = (string)val;
            val = row["Size"];
            // A null cell is skipped as well as DBNull, because the size, time and checksum cells
            // may hold a null reference. Fields whose cell is skipped keep their current values.
            if ((val != System.DBNull.Value) &&
                (val != null)) data.Size = (long)val;
            val = row["CreationTimeUtc"];
            if ((val != System.DBNull.Value) &&
                (val != null)) data.CreationTimeUtc = (DateTime)val;
            val = row["LastWriteTimeUtc"];
            if ((val != System.DBNull.Value) &&
                (val != null)) data.LastWriteTimeUtc = (DateTime)val;
            val = row["Checksum"];
            if (val != System.DBNull.Value)
            {
                data.Checksum = (string)val;
            }
            val = row["Unlinked"];
            // The unboxing cast needs the cell to hold a bool.
            if (val != System.DBNull.Value) data.Unlinked = (bool)val;
        }

        //------------------------------------------------------
        //Function:FillParamsOfDbAACSInfo
        //Summary :to set params from DataSet to DbAACSInfo object
        //Argument:DbAACSInfo aacsInfo      :DbAACSInfo object
        //   DataRow  row     :a DataRow to access DataSet
        //------------------------------------------------------
        protected void FillParamsOfDbAACSInfo(DbAACSInfo aacsInfo, DataRow row)
        {
            FillParamsOfDbAACSInfoCore(aacsInfo, row);
        }

        protected void FillParamsOfDbAACSInfoCore(DbAACSInfo aacsInfo, DataRow row)
        {
            // Every content certificate and CPS unit row in the set is attached to this one AACS
            // info, whatever row was passed in. Calling this twice on the same object adds them
            // twice.
            DataRow[] rowArray = m_dataSet.ContentCertificatesTable.Select();
            DbContentCertificate content;
            foreach (DataRow dataRow in rowArray)
            {
                content = new DbContentCertificate();
                FillParamsOfContentCertificate(content, dataRow);
                aacsInfo.AddContentCertificateList(content);
            }

            DataRow[] rowArray2 = m_dataSet.CPSUnitInfosTable.Select();
            DbCPSUnitInfo cpsUnit;
            foreach (DataRow dataRow2 in rowArray2)
            {
                cpsUnit = new DbCPSUnitInfo();
                FillParamsOfCpsUnitInfo(cpsUnit, dataRow2);
                aacsInfo.AddCPSUnitInfoAssetList(cpsUnit);
            }
            // The file sizes must be stored as UInt64. A DBNull cell throws here, unlike ContentID
            // below, which is optional.
            aacsInfo.SetContentRevocationListFileSize((UInt64)row["ContentRevocationListFileSize"]);
            aacsInfo.SetMediaKeyBlockRoFileSize((UInt64)row["MediaKeyBlockRoFileSize"]);
            aacsInfo.SetMediaKeyBlockRwFileSize((UInt64)row["MediaKeyBlockRwFileSize"]);
            aacsInfo.SetSequenceKeyBlockFileSize((UInt64)row["SequenceKeyBlockFileSize"]);
            if (row["ContentID"] != null && row["ContentID"] != DBNull.Value)
            {
                aacsInfo.SetContentID((string)row["ContentID"]);
            }
            aacsInfo.SetIsCreateManagedCopyManifestFile((Boolean)row["IsCreateManagedCopyManifestFile"]);
        }

        protected void FillParamsOfContentCertificate(DbContentCertificate content, DataRow row)
        {
            FillParamsOfContentCertificateCore(content, row);
        }

        protected void FillParamsOfContentCertificateCore(DbContentCertificate content, DataRow row)
        {
            content.SetTotalNumberOfHashUnits((UInt32)row["TotalNumberofHashUnits"]);
            content.SetLayerNumber((Byte)row["LayerNumber"]);
            content.SetNumberOfDigests((UInt16)row["NumberofDigests"]);
            content.SetApplicantID((UInt16)row["ApplicantID"]);
            content.SetContentSequenceNumber((UInt32)row["ContentSequenceNumber"]);
            content.SetMinimumCRLVersion((UInt16)row["MinimumCRLVersion"]);
            content.SetLengthFormatSpecificSection((UInt16)row["LengthFormatSpecificSection"]);
        }

        protected void FillParamsOfCpsUnitInfo(DbCPSUnitInfo cpsUnit, DataRow row)
        {
            FillParamsOfCpsUnitInfoCore(cpsUnit, row);
        }

        protected void FillParamsOfCpsUnitInfoCore(DbCPSUnitInfo cpsUnit, DataRow row)
        {
            cpsUnit.SetCpsUnitNo((int)row["CpsUnitNo"]);
            // The title table is passed on as it is stored. ClipList must be an ArrayList of boxed
            // ints, and an empty list adds no clips.
            cpsUnit.SetTitleInfoList((Hashtable)row["TitleList"]);
            foreach( int item in (ArrayList)row["ClipList"] ){
                cpsUnit.AddClipList(item);
            }
            cpsUnit.SetCpsUnitUsageFile((DbCPSUnitUsageFile)row["CPSUnitUsageFile"]);
            cpsUnit.SetCopyPermissionIndicator((Byte)row["CopyPermissionIndicator"]);
            cpsUnit.SetRetentionMoveMode((Byte)row["RetentionMoveMode"]);
            cpsUnit.SetRetentionState((Byte)row["RetentionState"]);
            cpsUnit.SetUpdateFlag((bool)row["UpdateFlag"]);
            cpsUnit.SetEncriptedFlag((bool)row["EncriptedFlag"]);
        }

        protected void FillParamsOfDbCPCMF(DbCPCMF cpCmf, DataRow row)
        {
            FillParamsOfDbCPCMFCore(cpCmf, row);
        }

        protected void FillParamsOfDbCPCMFCore(DbCPCMF cpCmf, DataRow row)
        {
            // All six cells must be filled and of the exact type. Any DBNull throws at its cast.
            cpCmf.SetCptblVer((string)row["CptblVer"]);
            cpCmf.SetUniqueID((string)row["UniqueID"]);
            cpCmf.SetCpMode((int)row["CpMode"]);
            cpCmf.SetBcaFlag((byte)row["BCAFlag"]);
            cpCmf.SetUpdateFlag((bool)row["UpdateFlag"]);
            cpCmf.SetRegionCode((int)row["RegionCode"]);
        }

        //------------------------------------------------------
        //Function:SetDbDataObjectBaseToDataSet
        //Summary :This procedure sets the basic object information
        //         to the object table of the data set.
        //Argument:DbDataObjectBase dbDataObjectBase :object information
        //------------------------------------------------------
        protected void SetDbDataObjectBaseToDataSet(DbDataObjectBase dbDataObjectBase) {
            DataTable table = m_dataSet.DbObjectsTable;
            DataRow row = table.Rows.Find(dbDataObjectBase.GetId());
            if(row == null) {
                // A pre-assigned row is looked up before a fresh one is made, so an ID that was
                // reserved earlier keeps its row instead of getting a second row with the same
                // key.
                row = m_dataSet.PopPreAssignedRowByID(dbDataObjectBase.GetId());
                if(row == null) {
                    row = table.NewRow();
                }
                row["ID"] = dbDataObjectBase.GetId();
            }
            UpdateRowOfDbObjects(row, dbDataObjectBase);
            // Only a newly created row is still Detached here. A row found by Find, or one already
            // added, must not be added a second time, because Rows.Add throws for a row that
            // already belongs to a table.
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfDbObjects
        //Summary :This procedure writes the basic object information
        //         to a row of the object table.
        //Argument:DataRow          row              :A row in DataSet to update
        //         DbDataObjectBase dbDataObjectBase :object information
        //------------------------------------------------------
        protected void UpdateRowOfDbObjects(DataRow row, DbDataObjectBase dbDataObjectBase) {
            // BeginEdit and EndEdit bundle the column writes into one edit, and the finally block
            // ends the edit even when a getter throws partway through.
            row.BeginEdit();
            try {
                long id = dbDataObjectBase.GetId();
                row["ID"] = id;
                row["IsUpdate"] = dbDataObjectBase.GetIsUpdate();
                row["Name"] = dbDataObjectBase.GetName();
                row["DataObjectType"] = dbDataObjectBase.GetDataObjectType();

                // IsVirtual is written only for asset, asset-subordinate and BDJ object types. For
                // any other type the column keeps whatever value it held before.
                DbAssetBase assetBase = dbDataObjectBase as DbAssetBase;
                DbAssetSubordinate assetSubordinate = dbDataObjectBase as DbAssetSubordinate;
                if(assetBase != null) {
                    row["IsVirtual"] = assetBase.GetIsVirtual();
                } else if(assetSubordinate != null) {
                    row["IsVirtual"] = assetSubordinate.GetIsVirtual();
                } else if(dbDataObjectBase is DbBDJObject) {
                    row["IsVirtual"] = ((DbBDJObject)dbDataObjectBase).GetIsVirtual();
                }

                // ParentFolderID is touched only for these folder-holding types. When the flag is
                // clear it is written as DBNull so that an old parent link does not remain. Other
                // types leave the column as it was.
                if(dbDataObjectBase is DbAssetBase || dbDataObjectBase is DbFolder ||
                   dbDataObjectBase is DbTitle || dbDataObjectBase is DbJar ||
                   dbDataObjectBase is DbBDJObject || dbDataObjectBase is DbClipInfo ||
                   dbDataObjectBase is DbPlayList) {
                    if(dbDataObjectBase.IsParentFolderIdFlg()) {
                        row["ParentFolderID"] = dbDataObjectBase.GetParentFolderId();
                    } else {
                        row["ParentFolderID"] = System.DBNull.Value;
                    }
                }

                // ParentObjectID follows the same rule for these object-owned types: the flag
                // decides between the ID and DBNull, and other types leave the column as it was.
                if(dbDataObjectBase is DbAssetSubordinate || dbDataObjectBase is DbPLSubordinate ||
                   dbDataObjectBase is DbMovieObject || dbDataObjectBase is DbBDJObject ||
                   dbDataObjectBase is DbBDJApplication || dbDataObjectBase is DbBDJProfile ||
                   dbDataObjectBase is DbBDJApplicationName || dbDataObjectBase is CmdList) {
                    if(dbDataObjectBase.IsParentObjectIdFlg()) {
                        row["ParentObjectID"] = dbDataObjectBase.GetParentObjectId();
                    } else {
                        row["ParentObjectID"] = System.DBNull.Value;
                    }
                }

                // Keeps m_assignableID one past the largest ID written so far. For example,
                // writing an object with ID 41 while m_assignableID is 30 raises it to 42, so a
                // later assignment cannot reuse 41. A smaller ID leaves it unchanged.
                if(m_assignableID <= id) {
                    m_assignableID = id + 1;
                }
            } finally {
                row.EndEdit();
            }
        }

        //------------------------------------------------------
        //Function:SetFileResource
        //Summary :This procedure sets the file resource information
        //         of an asset to the data set.
        //Argument:DbAssetBase assetBase :asset information
        //------------------------------------------------------
        protected void SetFileResource(DbAssetBase assetBase) {
            DataTable table = m_dataSet.FileResourcesTable;
            DataRow row = m_dataSet.FileResourcesTable.Rows.Find(assetBase.GetId());
            if(row == null) {
                row = table.NewRow();
                row["ID"] = assetBase.GetId();
            }
            UpdateRowOfFileResources(row, assetBase);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfFileResources
        //Summary :This procedure writes the file resource information
        //         to a row of the file resource table.
        //Argument:DataRow     row         :A row in DataSet to update
        //         DbAssetBase dbAssetBase :asset information
        //------------------------------------------------------
        protected void UpdateRowOfFileResources(DataRow row, DbAssetBase dbAssetBase) {
            ConvertStringToRowValue(row, "FilePath", dbAssetBase.GetFilePath());
            // The size cell is written as DBNull unless the size flag is set, which matches the
            // DBNull check the readers make.
            row["FileSize"] = dbAssetBase.IsFileSizeFlg() ? (object)dbAssetBase.GetFileSize() : System.DBNull.Value;
            ConvertStringToRowValue(row, "FileTime", dbAssetBase.GetFileTime());
        }

        //------------------------------------------------------
        //Function:SetTimecodeCore
        //Summary :This procedure sets the timecode to the data set.
        //Argument:Timecode code       :timecode information
        //         long     timeCodeID :ID of the timecode row
        //------------------------------------------------------
        protected void SetTimecodeCore(Timecode code, ref long timeCodeID) {
            DataTable table = m_dataSet.TimeCodesTable;
            DataRow row = table.Rows.Find(timeCodeID);
            if(row == null) {
                row = table.NewRow();
                // The new row's key is read back into the caller's ID as soon as the row is made,
                // so the caller stores the same ID in its own foreign-key column. A key of zero or
                // any other value that Find does not match also takes this path and gets a new
                // row.
                timeCodeID = (long)row["TimeCodeID"];
            }
            UpdateRowOfTimeCodes(row, code);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfTimeCodes
        //Summary :This procedure writes the timecode to a row.
        //Argument:DataRow  row  :A row in DataSet to update
        //         Timecode code :timecode information
        //------------------------------------------------------
        protected void UpdateRowOfTimeCodes(DataRow row, Timecode code) {
            row["Hour"] = code.GetHour();
            row["Minute"] = code.GetMinute();
            row["Second"] = code.GetSecond();
            row["Frame"] = code.GetFrame();
        }

        //------------------------------------------------------
        //Function:SetDbIsrcCore
        //Summary :This procedure sets the ISRC to the data set.
        //Argument:DbIsrc isrc   :ISRC information
        //         long   isrcID :ID of the ISRC row
        //------------------------------------------------------
        protected void SetDbIsrcCore(DbIsrc isrc, ref long isrcID) {
            DataTable table = m_dataSet.IsrcsTable;
            DataRow row = table.Rows.Find(isrcID);
            if(row == null) {
                row = table.NewRow();
                // As with timecodes, the new row's key is handed back through isrcID so the owning
                // row can point at it.
                isrcID = (long)row["IsrcID"];
            }
            UpdateRowOfIsrcs(row, isrc);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfIsrcs
        //Summary :This procedure writes the ISRC to a row.
        //Argument:DataRow row  :A row in DataSet to update
        //         DbIsrc  isrc :ISRC information
        //------------------------------------------------------
        protected void UpdateRowOfIsrcs(DataRow row, DbIsrc isrc) {
            ConvertStringToRowValue(row, "CountryCode", isrc.GetCountryCode());
            ConvertStringToRowValue(row, "CopyrightHolder", isrc.GetCopyrightHolder());
            ConvertStringToRowValue(row, "RecordingYear", isrc.GetRecodingYear());
            ConvertStringToRowValue(row, "RecordingNumber", isrc.GetRecodingNumber());
        }

        //------------------------------------------------------
        //Function:SetGraphicsBaseToDataSet
        //Summary :This procedure sets the graphics information to the data set.
        //Argument:GraphicsBase graphicsBase :graphics information
        //------------------------------------------------------
        protected void SetGraphicsBaseToDataSet(GraphicsBase graphicsBase) {
            DataTable table = m_dataSet.GraphicsTable;
            DataRow row = table.Rows.Find(graphicsBase.GetId());
            if(row == null) {
                row = table.NewRow();
                row["ID"] = graphicsBase.GetId();
            }
            UpdateRowOfGraphics(row, graphicsBase);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfGraphics
        //Summary :This procedure writes the graphics information to a row.
        //Argument:DataRow      row          :A row in DataSet to update
        //         GraphicsBase graphicsBase :graphics information
        //------------------------------------------------------
        protected void UpdateRowOfGraphics(DataRow row, GraphicsBase graphicsBase) {
            // An ISRC is written only when one is present. An existing IsrcID cell is reused, so
            // the same ISRC row is updated instead of a new one being made.
            if(graphicsBase.GetIsrc() != null) {
                long isrcID = ConvertToID(row["IsrcID"]);
                SetDbIsrcCore(graphicsBase.GetIsrc(), ref isrcID);
                row["IsrcID"] = isrcID;
            }
            ConvertStringToRowValue(row, "LanguageCode", graphicsBase.GetLanguageCode());
            ConvertStringToRowValue(row, "MuiFile", graphicsBase.GetMuiFile());
            row["VideoWidth"] = graphicsBase.GetVideoWidth();
            row["VideoHeight"] = graphicsBase.GetVideoHeight();
            row["VideoFrameRate"] = graphicsBase.GetVideoFrameRate();
            row["VideoDrop"] = graphicsBase.GetVideoDrop();
            row["IsCreateAUMap"] = graphicsBase.GetIsCreateAUMap();
            row["ImportFilePath"] = graphicsBase.GetImportFilePath();
        }

        //------------------------------------------------------
        //Function:SetDbMpeg2ToDataSet
        //Summary :This procedure sets the MPEG2 video information to the data set.
        //Argument:DbMpeg2 dbMpeg2 :MPEG2 video information
        //------------------------------------------------------
        protected void SetDbMpeg2ToDataSet(DbMpeg2 dbMpeg2) {
            // The base object row is written first, and the file, video and codec rows share its
            // ID.
            SetDbDataObjectBaseToDataSet(dbMpeg2);
            SetFileResource(dbMpeg2);
            SetDbVideoToDataSet(dbMpeg2);
            SetDbMpeg2ToDataSetCore(dbMpeg2);
        }

        //------------------------------------------------------
        //Function:SetDbMpeg4AvcToDataSet
        //Summary :This procedure sets the MPEG4 AVC video information to the data set.
        //Argument:DbMpeg4Avc dbMpeg4Avc :MPEG4 AVC video information
        //------------------------------------------------------
        protected void SetDbMpeg4AvcToDataSet(DbMpeg4Avc dbMpeg4Avc) {
            SetDbDataObjectBaseToDataSet(dbMpeg4Avc);
            SetFileResource(dbMpeg4Avc);
            SetDbVideoToDataSet(dbMpeg4Avc);
            SetDbMpeg4AvcToDataSetCore(dbMpeg4Avc);
        }

        //------------------------------------------------------
        //Function:SetDbVC1ToDataSet
        //Summary :This procedure sets the VC1 video information to the data set.
        //Argument:DbVC1 dbVC1 :VC1 video information
        //------------------------------------------------------
        protected void SetDbVC1ToDataSet(DbVC1 dbVC1) {
            SetDbDataObjectBaseToDataSet(dbVC1);
            SetFileResource(dbVC1);
            SetDbVideoToDataSet(dbVC1);
            SetDbVC1ToDataSetCore(dbVC1);
        }

        //------------------------------------------------------
        //Function:SetDbVideoToDataSet
        //Summary :This procedure sets the video information to the data set.
        //Argument:DbVideo dbVideo :video information
        //------------------------------------------------------
        protected void SetDbVideoToDataSet(DbVideo dbVideo) {
            DataTable table = m_dataSet.VideosTable;
            DataRow row = table.Rows.Find(dbVideo.GetId());
            if(row == null) {
                row = table.NewRow();
                row["ID"] = dbVideo.GetId();
            }
            UpdateRowOfVideos(row, dbVideo);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfVideos
        //Summary :This procedure writes the video information to a row.
        //Argument:DataRow row     :A row in DataSet to update
        //         DbVideo dbVideo :video information
        //------------------------------------------------------
        protected void UpdateRowOfVideos(DataRow row, DbVideo dbVideo) {
            row["EncodeType"] = (int)dbVideo.GetDbEncodeType();
            row["VideoFormat"] = dbVideo.GetVideoFormat();
            row["HorizontalSize"] = dbVideo.GetHorizontalSize();
            row["VerticalSize"] = dbVideo.GetVerticalSize();
            // Each sub-record reuses the ID already in its cell. When the cell holds no matching
            // row, a new row is created and its ID is written back. A null sub-record leaves the
            // old link in place.
            if(dbVideo.GetDataStartTime() != null) {
                long startTimeID = ConvertToID(row["DataStartTimeID"]);
                SetTimecodeCore(dbVideo.GetDataStartTime(), ref startTimeID);
                row["DataStartTimeID"] = startTimeID;
            }
            if(dbVideo.GetDataEndTime() != null) {
                long endTimeID = ConvertToID(row["DataEndTimeID"]);
                SetTimecodeCore(dbVideo.GetDataEndTime(), ref endTimeID);
                row["DataEndTimeID"] = endTimeID;
            }
            row["NumOfFrames"] = dbVideo.GetNumOfFrames();
            row["IsDropFrames"] = dbVideo.GetIsDropFrames();
            row["AspectRatio"] = dbVideo.GetAspectRatio();
            row["BitRate"] = dbVideo.GetBitRate();
            row["FrameRate"] = dbVideo.GetFrameRate();
            ConvertStringToRowValue(row, "MuiFile", dbVideo.GetMuiFile());
            if(dbVideo.GetIsrc() != null) {
                long isrcID = ConvertToID(row["IsrcID"]);
                SetDbIsrcCore(dbVideo.GetIsrc(), ref isrcID);
                row["IsrcID"] = isrcID;
            }
            row["ClosedCaptionInsert"] = dbVideo.GetBClosedCaptionInsertFlg();
            ConvertStringToRowValue(row, "CCDataFilePath", dbVideo.GetCcDataFilePath());
            if(dbVideo.GetClosedCaption() != null) {
                long ccID = ConvertToID(row["CCID"]);
                SetClosedCaptionCore(dbVideo.GetClosedCaption(), ref ccID);
                row["CCID"] = ccID;
            }
            row["VideoType"] = dbVideo.GetVideoType();
            row["IsCreateAUMap"] = dbVideo.GetIsCreateAUMap();
            // A null path list leaves the previous cell value instead of clearing it.
            if(dbVideo.GetEsFilePathList() != null) {
                row["EsFilePathList"] = dbVideo.GetEsFilePathList();
            }
            row["MultiEsFlag"] = dbVideo.GetMultiEsFlag();
        }

        //------------------------------------------------------
        //Function:SetClosedCaptionCore
        //Summary :This procedure sets the closed caption to the data set.
        //Argument:ClosedCaption closedCaption :closed caption information
        //         long          ccID          :ID of the closed caption row
        //------------------------------------------------------
        protected void SetClosedCaptionCore(ClosedCaption closedCaption, ref long ccID) {
            DataRow row = m_dataSet.ClosedCaptionsTable.Rows.Find(ccID);
            if(row == null) {
                row = m_dataSet.ClosedCaptionsTable.NewRow();
                // The key of the new closed caption row goes back through ccID, and
                // UpdateRowOfVideos stores it in the CCID column.
                ccID = (long)row["CCID"];
            }
            UpdateRowOfClosedCaption(row, closedCaption);
            if(row.RowState == DataRowState.Detached) {
                m_dataSet.ClosedCaptionsTable.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfClosedCaption
        //Summary :This procedure writes the closed caption to a row.
        //Argument:DataRow       row :A row in DataSet to update
        //         ClosedCaption cc  :closed caption information
        //------------------------------------------------------
        protected void UpdateRowOfClosedCaption(DataRow row, ClosedCaption cc) {
            ConvertStringToRowValue(row, "Language", cc.GetLanguage());
            row["CCType"] = cc.GetCcType();
            row["Line21Field"] = cc.GetLine21Field();
            row["CaptionServiceNumber"] = cc.GetCaptionServiceNumber();
            row["EasyReader"] = cc.GetEasyReader();
            row["WideAspectRatio"] = cc.GetWideAspectRatio();
        }

        //------------------------------------------------------
        //Function:SetDbMpeg2ToDataSetCore
        //Summary :This procedure sets the MPEG2 specific information to the data set.
        //Argument:DbMpeg2 dbMpeg2 :MPEG2 video information
        //------------------------------------------------------
        protected void SetDbMpeg2ToDataSetCore(DbMpeg2 dbMpeg2) {
            DataTable table = m_dataSet.VideoMpeg2Table;
            DataRow row = table.Rows.Find(dbMpeg2.GetId());
            if(row == null) {
                row = table.NewRow();
                row["ID"] = dbMpeg2.GetId();
            }
            UpdateRowOfVideoMpeg2(row, dbMpeg2);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfVideoMpeg2
        //Summary :This procedure writes the MPEG2 specific information to a row.
        //Argument:DataRow row     :A row in DataSet to update
        //         DbMpeg2 dbMpeg2 :MPEG2 video information
        //------------------------------------------------------
        protected void UpdateRowOfVideoMpeg2(DataRow row, DbMpeg2 dbMpeg2) {
            row["ProfileAndLevel"] = dbMpeg2.GetProfileAndLevel();
            row["ProgressiveSequence"] = dbMpeg2.GetBProgressiveSequence();
            row["VbvBufferSize"] = dbMpeg2.GetVbvBufferSize();
            row["LocalHeader"] = dbMpeg2.GetLocalHeader();
        }

        //------------------------------------------------------
        //Function:SetDbMpeg4AvcToDataSetCore
        //Summary :This procedure sets the MPEG4 AVC specific information to the data set.
        //Argument:DbMpeg4Avc dbMpeg4Avc :MPEG4 AVC video information
        //------------------------------------------------------
        protected void SetDbMpeg4AvcToDataSetCore(DbMpeg4Avc dbMpeg4Avc) {
            DataTable table = m_dataSet.VideoMpeg4AvcTable;
            DataRow row = table.Rows.Find(dbMpeg4Avc.GetId());
            if(row == null) {
                row = table.NewRow();
                row["ID"] = dbMpeg4Avc.GetId();
            }
            UpdateRowOfVideoMpeg4Avc(row, dbMpeg4Avc);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfVideoMpeg4Avc
        //Summary :This procedure writes the MPEG4 AVC specific information to a row.
        //Argument:DataRow    row        :A row in DataSet to update
        //         DbMpeg4Avc dbMpeg4Avc :MPEG4 AVC video information
        //------------------------------------------------------
        protected void UpdateRowOfVideoMpeg4Avc(DataRow row, DbMpeg4Avc dbMpeg4Avc) {
            row["ProfileIdc"] = dbMpeg4Avc.GetProfileIdc();
            row["LevelIdc"] = dbMpeg4Avc.GetLevelIdc();
            row["FrameMbsOnly"] = dbMpeg4Avc.GetFrameMbsOnlyFlag();
            row["LongGOP"] = dbMpeg4Avc.GetLongGOP();
            row["IsContain3_2PullDown"] = dbMpeg4Avc.GetIsContain3_2PullDown();
            row["Pic_width_in_mbs_minus1"] = dbMpeg4Avc.GetPic_width_in_mbs_minus1();
            row["Pic_height_in_map_units_minus1"] = dbMpeg4Avc.GetPic_height_in_map_units_minus1();
            row["Aspect_ratio_idc"] = dbMpeg4Avc.GetAspect_ratio_idc();
            row["Entropy_coding_mode_flag"] = dbMpeg4Avc.GetEntropy_coding_mode_flag();
            row["Bit_rate_scale"] = dbMpeg4Avc.GetBit_rate_scale();
            row["Cpb_size_scale"] = dbMpeg4Avc.GetcCpb_size_scale();
            row["Cpb_size"] = dbMpeg4Avc.GetCpb_size();
            // The descriptors follow the same pattern: an existing ID is reused, a new row gets
            // its ID written back, and a null descriptor leaves the link as it was.
            if(dbMpeg4Avc.GetAvcVideoDescriptor() != null) {
                long videoDescID = ConvertToID(row["VideoDescID"]);
                SetAvcVideoDescriptorCore(dbMpeg4Avc.GetAvcVideoDescriptor(), ref videoDescID);
                row["VideoDescID"] = videoDescID;
            }
            if(dbMpeg4Avc.GetAvcTimingAndHrdDescriptor() != null) {
                long timeAndHrdDescID = ConvertToID(row["TimeAndHrdDescID"]);
                SetAvcTimingAndHrdDescriptorCore(dbMpeg4Avc.GetAvcTimingAndHrdDescriptor(), ref timeAndHrdDescID);
                row["TimeAndHrdDescID"] = timeAndHrdDescID;
            }
        }

        //------------------------------------------------------
        //Function:SetAvcVideoDescriptorCore
        //Summary :This procedure sets the AVC video descriptor to the data set.
        //Argument:AvcVideoDescriptor videoDesc   :AVC video descriptor
        //         long               videoDescID :ID of the descriptor row
        //------------------------------------------------------
        protected void SetAvcVideoDescriptorCore(AvcVideoDescriptor videoDesc, ref long videoDescID) {
            DataTable table = m_dataSet.AvcVideoDescriptorTable;
            DataRow row = table.Rows.Find(videoDescID);
            if(row == null) {
                row = table.NewRow();
                // The key of the new descriptor row goes back through videoDescID so the MPEG4 AVC
                // row can point at it.
                videoDescID = (long)row["VideoDescID"];
            }
            UpdateRowOfAvcVideoDescriptor(row, videoDesc);
            if(row.RowState == DataRowState.Detached) {
                table.Rows.Add(row);
            }
        }

        //------------------------------------------------------
        //Function:UpdateRowOfAvcVideoDescriptor
        //Summary :This procedure writes the AVC video descriptor to a row.
        //Argument:DataRow            row       :A row in DataSet to update
        //         AvcVideoDescriptor videoDesc :AVC video descriptor
        //------------------------------------------------------
        protected void UpdateRowOfAvcVideoDescriptor(DataRow row, AvcVideoDescriptor videoDesc) {
            row["ProfileIdc"] = videoDesc.GetProfileIdc();
            row["LevelIdc"] = videoDesc.GetLevelIdc();
            row["ConstrainSet0Flag"] = videoDesc.GetConstraintSet0Flag();
            row["ConstrainSet1Flag"] = videoDesc.GetConstraintSet1Flag();
            row["ConstrainSet2Flag"] = videoDesc.GetConstraintSet2Flag();
            row["AvcCompatibleFlags"] = videoDesc.GetAvcCompatibleFlags();
            row["AvcStillPresent"] = videoDesc.GetAvcStillPresent();
            row["Avc24HourPictureFlag"] = videoDesc.GetAvc24HourPictureFlag();
        }
    }
}
