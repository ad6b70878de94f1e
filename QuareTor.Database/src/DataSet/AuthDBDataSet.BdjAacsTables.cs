/*
 * Builds the schema of an in-memory System.Data.DataSet. Each table method adds one named
 * DataTable with typed columns and a primary key, then returns it. The relation methods link
 * tables that must already be in the same set, reaching them through properties such as
 * DbObjectsTable, so the tables have to exist before the relations that name their columns. Table
 * and relation names must be unique within a DataSet, so each method can run only once per set.
 * Many tables keep lists or structured values in single object-typed cells (ArrayList, Hashtable,
 * Db types), so no constraint checks their contents. Relations created with constraints tie child
 * rows to their parents through the default cascade rules, while those passed false only allow
 * navigation.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;

using QuareTor;
using QuareTor.Resource;
namespace QuareTor.Database.DataSet
{
	using DataSet = System.Data.DataSet;

	/// <summary>
	/// データセットで構成されている、AuthDB内の情報を保持するクラス。
	/// データベースに相当する。
	/// </summary>
	public partial class AuthDBDataSet : IAuthDBDataSet
	{	
		#region CreateTables
		/// <summary>
		/// Builds the table whose primary key is the pair (ObjectID, ScenarioObjectInfoID), in that
		/// order, so Rows.Find takes an object array with ObjectID first. Both key columns become
		/// non-nullable, so every row needs an ObjectID. The auto-incremented ScenarioObjectInfoID
		/// is also unique on its own.
		/// </summary>
		protected DataTable CreateScenarioObjectInfosTable(DataSet dataSet)
		{
			// Tables.Add(string) throws DuplicateNameException if the DataSet already holds a
			// table of this name.
			DataTable tableScenarioObjectInfos = dataSet.Tables.Add("ScenarioObjectInfos");
			DataColumn[] primaryKeys = new DataColumn[2];
			// Columns.Add(name) creates a string column, and the DataType assignment after it
			// retypes the column. Retyping works only while the table has no rows, as is the case
			// here.
			DataColumn column = tableScenarioObjectInfos.Columns.Add("X");
			column.DataType = typeof(int);
			column = tableScenarioObjectInfos.Columns.Add("Y");
			column.DataType = typeof(int);
			column = tableScenarioObjectInfos.Columns.Add("Extend");
			column.DataType = typeof(bool);
			column = tableScenarioObjectInfos.Columns.Add("ObjectID");
			column.DataType = typeof(long);
			// Slot 0 of the key array. The order of this array, not the order of the columns,
			// decides the order of the values Rows.Find expects.
			primaryKeys[0] = column;
			column = tableScenarioObjectInfos.Columns.Add("ParentID");
			column.DataType = typeof(long);

			column = tableScenarioObjectInfos.Columns.Add("ParentType");
			column.DataType = typeof(byte);
			column = tableScenarioObjectInfos.Columns.Add("Index");
			column.DataType = typeof(int);
			column = tableScenarioObjectInfos.Columns.Add("IsDispPlmark");
			column.DataType = typeof(bool);
			column = tableScenarioObjectInfos.Columns.Add("ScenarioObjectInfoID");
			column.DataType = typeof(long);
			// AutoIncrement on a long column with the default seed 0 and step 1 gives new rows
			// created without a value the IDs 0, 1, 2 and so on. Unique makes an explicit
			// duplicate value fail.
			column.Unique = true;
			column.AutoIncrement = true;
			primaryKeys[1] = column;

			tableScenarioObjectInfos.PrimaryKey = primaryKeys;
			return tableScenarioObjectInfos;
		}

		/// <summary>
		/// Builds a link table whose composite key (ID, ScenarioObjectInfoID) lets one ID appear
		/// with many scenario object infos, while each pair occurs only once. For example, rows (5,
		/// 1) and (5, 2) are accepted, but a second (5, 1) is rejected. Order is not part of the
		/// key, so two rows may share an Order value.
		/// </summary>
		protected DataTable CreateSelectedIGToScenarioObjectInfoTable(DataSet dataSet)
		{
			// The table name differs from the method name, so a lookup of this table by name in
			// dataSet.Tables must use this string.
			DataTable tableSelectedIGIDToScenarioObjectInfo = dataSet.Tables.Add("SelectedIGIDToScenarioObjectInfoTable");
			DataColumn[] primaryKeys = new DataColumn[2];
			DataColumn column = tableSelectedIGIDToScenarioObjectInfo.Columns.Add("ID");
			column.DataType = typeof(long);
			primaryKeys[0] = column;
			column = tableSelectedIGIDToScenarioObjectInfo.Columns.Add("ScenarioObjectInfoID");
			column.DataType = typeof(long);
			primaryKeys[1] = column;
			column = tableSelectedIGIDToScenarioObjectInfo.Columns.Add("Order");
			column.DataType = typeof(int);

			tableSelectedIGIDToScenarioObjectInfo.PrimaryKey = primaryKeys;

			return tableSelectedIGIDToScenarioObjectInfo;
		}

		/// <summary>
		/// Builds the BDJ object table keyed by ID alone. ID is not auto-incremented, so the caller
		/// must supply a distinct, non-null value for each row.
		/// </summary>
		protected DataTable CreateBDJObjectsTable(DataSet dataSet)
		{
			DataTable tableJavaDiscObjects = dataSet.Tables.Add("BDJObjects");
			DataColumn column;
			column = tableJavaDiscObjects.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableJavaDiscObjects.PrimaryKey = new DataColumn[] { column };

			column = tableJavaDiscObjects.Columns.Add("TypeIndicator");
			column.DataType = typeof(string);
			column = tableJavaDiscObjects.Columns.Add("VersionNumber");
			column.DataType = typeof(string);
			// Stored as uint, so a value outside 0 to 4294967295 fails conversion when the row
			// field is set.
			column = tableJavaDiscObjects.Columns.Add("KeyInterestTable");
			column.DataType = typeof(uint);
			column = tableJavaDiscObjects.Columns.Add("FileAccessInfo");
			column.DataType = typeof(string);
			column = tableJavaDiscObjects.Columns.Add("TerminalInfo");
			// Object-typed columns such as this one and the ArrayList column below hold a whole
			// structure in one cell. The table checks only the value's type, not its contents.
			column.DataType = typeof(DbTerminalInfo);
			column = tableJavaDiscObjects.Columns.Add("EntryList");
			column.DataType = typeof(ArrayList);
			column = tableJavaDiscObjects.Columns.Add("TableOfAccessiblePlayLists");
			column.DataType = typeof(DbTableOfAccessiblePlayLists);
			return tableJavaDiscObjects;
		}

		/// <summary>
		/// Builds a table with one row per ID, whose ChildIdList cell holds the linked IDs as an
		/// ArrayList instead of as rows. Because of this, no DataRelation can verify that those IDs
		/// exist.
		/// </summary>
		protected DataTable CreateBDJApplicationsToBDJOTable(DataSet dataSet)
		{
			DataTable tableJavaDiscObjects = dataSet.Tables.Add("BDJApplicationsToBDJOTable");
			DataColumn column;
			column = tableJavaDiscObjects.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableJavaDiscObjects.PrimaryKey = new DataColumn[] { column };
			column = tableJavaDiscObjects.Columns.Add("ChildIdList");
			column.DataType = typeof(ArrayList);
			return tableJavaDiscObjects;
		}

		/// <summary>
		/// Builds the BDJ application table keyed by a caller-supplied ID. The fixed-width types
		/// (uint, ushort, byte) bound each field, so a value of 256 for ApplicationPriority, for
		/// example, is rejected when the row is set.
		/// </summary>
		protected DataTable CreateBDJApplicationsTable(DataSet dataSet)
		{
			DataTable tableJdpApplications = dataSet.Tables.Add("BDJApplicationsTable");
			DataColumn column;
			column = tableJdpApplications.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableJdpApplications.PrimaryKey = new DataColumn[] { column };
			column = tableJdpApplications.Columns.Add("OrganizationID");
			column.DataType = typeof(uint);
			column = tableJdpApplications.Columns.Add("ApplicationID");
			column.DataType = typeof(ushort);
			column = tableJdpApplications.Columns.Add("ApplicationControlCode");
			column.DataType = typeof(byte);
			column = tableJdpApplications.Columns.Add("ApplicationType");
			column.DataType = typeof(byte);
			column = tableJdpApplications.Columns.Add("DescriptorTag");
			column.DataType = typeof(byte);
			column = tableJdpApplications.Columns.Add("ApplicationPriority");
			column.DataType = typeof(byte);
			column = tableJdpApplications.Columns.Add("ApplicationBinding");
			column.DataType = typeof(byte);
			column = tableJdpApplications.Columns.Add("Visibility");
			column.DataType = typeof(byte);
			column = tableJdpApplications.Columns.Add("ApplicationIconLocator");
			column.DataType = typeof(string);
			column = tableJdpApplications.Columns.Add("ApplicationIconFlags");
			column.DataType = typeof(ushort);
			column = tableJdpApplications.Columns.Add("BaseDirectory");
			column.DataType = typeof(string);
			column = tableJdpApplications.Columns.Add("ClasspathExtension");
			column.DataType = typeof(string);
			column = tableJdpApplications.Columns.Add("InitialClassName");
			column.DataType = typeof(string);
			column = tableJdpApplications.Columns.Add("ParameterList");
			column.DataType = typeof(ArrayList);
			return tableJdpApplications;
		}

		/// <summary>
		/// Same shape as the BDJ application link table: one row per ID, with an ArrayList of child
		/// IDs.
		/// </summary>
		protected DataTable CreateBDJProfilesToBDJAppTable(DataSet dataSet)
		{
			DataTable tableProfileToApplication = dataSet.Tables.Add("BDJProfilesToBDJAppTable");
			DataColumn column;
			column = tableProfileToApplication.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableProfileToApplication.PrimaryKey = new DataColumn[]{column};

			column = tableProfileToApplication.Columns.Add("ChildIdList");
			column.DataType = typeof(ArrayList);
			return tableProfileToApplication;
		}

		/// <summary>
		/// Builds the profile table. The version is split into three byte columns, so each part
		/// ranges from 0 to 255.
		/// </summary>
		protected DataTable CreateBDJProfilesTable(DataSet dataSet)
		{
			DataTable tableJdpProfile = dataSet.Tables.Add("BDJProfilesTable");
			DataColumn column;
			column = tableJdpProfile.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableJdpProfile.PrimaryKey = new DataColumn[]{column};
			column = tableJdpProfile.Columns.Add("ApplicationProfile");
			column.DataType = typeof(ushort);
			column = tableJdpProfile.Columns.Add("VersionMajor");
			column.DataType = typeof(byte);
			column = tableJdpProfile.Columns.Add("VersionMinor");
			column.DataType = typeof(byte);
			column = tableJdpProfile.Columns.Add("VersionMicro");
			column.DataType = typeof(byte);
			return tableJdpProfile;
		}

		/// <summary>
		/// One row per ID with an ArrayList of child IDs, like the other link tables here.
		/// </summary>
		protected DataTable CreateBDJAppNamesToBDJAppTable(DataSet dataSet)
		{
			DataTable tableApplicationNameToApplication = dataSet.Tables.Add("BDJAppNamesToBDJAppTable");
			DataColumn column;
			column = tableApplicationNameToApplication.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableApplicationNameToApplication.PrimaryKey = new DataColumn[]{column};

			column = tableApplicationNameToApplication.Columns.Add("ChildIdList");
			column.DataType = typeof(ArrayList);
			return tableApplicationNameToApplication;
		}

		/// <summary>
		/// Keys each application name row by a caller-supplied ID. The language code and the name
		/// are free strings with no length or uniqueness rule.
		/// </summary>
		protected DataTable CreateBDJApplicationNamesTable(DataSet dataSet)
		{
			DataTable tableApplicationName = dataSet.Tables.Add("BDJApplicationNamesTable");
			DataColumn column;
			column = tableApplicationName.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableApplicationName.PrimaryKey = new DataColumn[]{column};
			column = tableApplicationName.Columns.Add("ApplicationLanguageCode");
			column.DataType = typeof(string);
			column = tableApplicationName.Columns.Add("ApplicationName");
			column.DataType = typeof(string);
			return tableApplicationName;
		}

		/// <summary>
		/// Builds the Jars table keyed by a caller-supplied ID. EncodeType is a plain int with no
		/// range enforced here.
		/// </summary>
		protected DataTable CreateJarsTable(DataSet dataSet)
		{
			DataTable tableJars = dataSet.Tables.Add("Jars");
			DataColumn column;
			column = tableJars.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			tableJars.PrimaryKey = new DataColumn[]{column};
			column = tableJars.Columns.Add("EncodeType");
			column.DataType = typeof(int);
			column = tableJars.Columns.Add("LanguageCode");
			column.DataType = typeof(string);
			return tableJars;
		}

		/// <summary>
		/// Unlike the BDJ tables, this ID auto-increments, so new rows get 0, 1, 2 in the order
		/// they are created. Command holds one string per row.
		/// </summary>
		protected DataTable CreateSimulatorInfoTable(DataSet dataSet)
		{
			DataTable t = dataSet.Tables.Add("SimulatorInfoTable");
			DataColumn column;
			column = t.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			t.PrimaryKey = new DataColumn[]{column};
			column = t.Columns.Add("Command");
			column.DataType = typeof(string);
			return t;
		}

		/// <summary>
		/// Keys each Psr value by its Number, so there is one row per number. Rows.Find(n) returns
		/// the row for n, or null when none was added.
		/// </summary>
		protected DataTable CreatePsrsTable(DataSet dataSet)
		{
			DataTable t = dataSet.Tables.Add("PsrsTable");
			DataColumn column;
			column = t.Columns.Add("Number");
			column.DataType = typeof(int);
			column.Unique = true;
			t.PrimaryKey = new DataColumn[] { column };
			column = t.Columns.Add("Psr");
			column.DataType = typeof(uint);
			return t;
		}

		/// <summary>
		/// Same layout as the Psr table, holding Gpr values keyed by Number.
		/// </summary>
		protected DataTable CreateGprsTable(DataSet dataSet)
		{
			DataTable t = dataSet.Tables.Add("GprsTable");
			DataColumn column;
			column = t.Columns.Add("Number");
			column.DataType = typeof(int);
			column.Unique = true;
			t.PrimaryKey = new DataColumn[] { column };
			column = t.Columns.Add("Gpr");
			column.DataType = typeof(uint);
			return t;
		}

		/// <summary>
		/// The primary key is FilePath, not the auto-incremented ID, so Rows.Find takes a path, and
		/// ID stays unique through its own constraint. String comparison follows the table's
		/// CaseSensitive setting, which is false unless changed, so two paths that differ only in
		/// case collide.
		/// </summary>
		protected DataTable CreateFileRecordsTable(DataSet dataSet)
		{
			DataTable t = dataSet.Tables.Add("FileRecordsTable");
			DataColumn column;
			column = t.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			column = t.Columns.Add("FilePath");
			column.DataType = typeof(string);
			column.Unique = true;
			t.PrimaryKey = new DataColumn[] { column };
			column = t.Columns.Add("Size");
			column.DataType = typeof(long);
			column = t.Columns.Add("CreationTimeUtc");
			column.DataType = typeof(DateTime);
			column = t.Columns.Add("LastWriteTimeUtc");
			column.DataType = typeof(DateTime);
			column = t.Columns.Add("Checksum");
			column.DataType = typeof(string);
			column = t.Columns.Add("Unlinked");
			column.DataType = typeof(bool);
			return t;
		}

		/// <summary>
		/// Builds the table with an auto-incremented ID. The four file-size columns are ulong, so
		/// they cannot hold negative values.
		/// </summary>
		protected DataTable CreateAACSInfosTable(DataSet dataSet)
		{
			DataTable tableAACSInfos = dataSet.Tables.Add("AACSInfosTable");
			DataColumn column = tableAACSInfos.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			tableAACSInfos.PrimaryKey = new DataColumn[] { column };
			column = tableAACSInfos.Columns.Add("CPSUnitKeyFile");
			column.DataType = typeof(DbCPSUnitKeyFile);
			column = tableAACSInfos.Columns.Add("ManagedCopyManifestFile");
			column.DataType = typeof(string);
			column = tableAACSInfos.Columns.Add("ContentRevocationListFileSize");
			column.DataType = typeof(ulong);
			column = tableAACSInfos.Columns.Add("MediaKeyBlockRoFileSize");
			column.DataType = typeof(ulong);
			column = tableAACSInfos.Columns.Add("MediaKeyBlockRwFileSize");
			column.DataType = typeof(ulong);
			column = tableAACSInfos.Columns.Add("SequenceKeyBlockFileSize");
			column.DataType = typeof(ulong);
			column = tableAACSInfos.Columns.Add("ContentID");
			column.DataType = typeof(string);
			column = tableAACSInfos.Columns.Add("IsCreateManagedCopyManifestFile");
			column.DataType = typeof(bool);
			return tableAACSInfos;
		}

		/// <summary>
		/// Auto-incremented ID. OwnerID is a plain long with no relation in this file, so nothing
		/// here checks that it names an existing row.
		/// </summary>
		protected DataTable CreateContentCertificatesTable(DataSet dataSet)
		{
			DataTable tableContentCertificates = dataSet.Tables.Add("ContentCertificatesTable");
			DataColumn column = tableContentCertificates.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			tableContentCertificates.PrimaryKey = new DataColumn[]{column};
			column = tableContentCertificates.Columns.Add("TotalNumberofHashUnits");
			column.DataType = typeof(uint);
			column = tableContentCertificates.Columns.Add("TotalNumberofLayers");
			column.DataType = typeof(byte);
			column = tableContentCertificates.Columns.Add("LayerNumber");
			column.DataType = typeof(byte);
			column = tableContentCertificates.Columns.Add("NumberofDigests");
			column.DataType = typeof(ushort);
			column = tableContentCertificates.Columns.Add("ApplicantID");
			column.DataType = typeof(ushort);
			column = tableContentCertificates.Columns.Add("ContentSequenceNumber");
			column.DataType = typeof(uint);
			column = tableContentCertificates.Columns.Add("MinimumCRLVersion");
			column.DataType = typeof(ushort);
			column = tableContentCertificates.Columns.Add("LengthFormatSpecificSection");
			column.DataType = typeof(ushort);
			column = tableContentCertificates.Columns.Add("OwnerID");
			column.DataType = typeof(long);
			return tableContentCertificates;
		}

		/// <summary>
		/// TitleList is kept as a Hashtable and ClipList as an ArrayList in single cells, so their
		/// entries are not rows and have no keys or constraints of their own. CpsUnitNo is an
		/// ordinary int column, so two rows may carry the same number.
		/// </summary>
		protected DataTable CreateCPSUnitInfosTable(DataSet dataSet)
		{
			DataTable tableCPSUnitInfos = dataSet.Tables.Add("CPSUnitInfosTable");
			DataColumn column = tableCPSUnitInfos.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			tableCPSUnitInfos.PrimaryKey = new DataColumn[] { column };
			column = tableCPSUnitInfos.Columns.Add("CpsUnitNo");
			column.DataType = typeof(int);
			column = tableCPSUnitInfos.Columns.Add("TitleList");
			column.DataType = typeof(Hashtable);
			column = tableCPSUnitInfos.Columns.Add("ClipList");
			column.DataType = typeof(ArrayList);
			column = tableCPSUnitInfos.Columns.Add("CPSUnitUsageFile");
			column.DataType = typeof(DbCPSUnitUsageFile);
			column = tableCPSUnitInfos.Columns.Add("CopyPermissionIndicator");
			column.DataType = typeof(byte);
			column = tableCPSUnitInfos.Columns.Add("RetentionMoveMode");
			column.DataType = typeof(byte);
			column = tableCPSUnitInfos.Columns.Add("RetentionState");
			column.DataType = typeof(byte);
			column = tableCPSUnitInfos.Columns.Add("UpdateFlag");
			column.DataType = typeof(bool);
			column = tableCPSUnitInfos.Columns.Add("EncriptedFlag");
			column.DataType = typeof(bool);
			column = tableCPSUnitInfos.Columns.Add("OwnerID");
			column.DataType = typeof(long);
			return tableCPSUnitInfos;
		}

		/// <summary>
		/// OwnerID links by value only, like the other OwnerID columns in this file.
		/// </summary>
		protected DataTable CreateCPSUnitUsageFilesTable(DataSet dataSet)
		{
			DataTable tableCPSUnitUsageFiles = dataSet.Tables.Add("CPSUnitUsageFilesTable");
			DataColumn column = tableCPSUnitUsageFiles.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			tableCPSUnitUsageFiles.PrimaryKey = new DataColumn[] { column };
			column = tableCPSUnitUsageFiles.Columns.Add("NumberOfPrimaryCCILoops");
			column.DataType = typeof(ushort);
			column = tableCPSUnitUsageFiles.Columns.Add("NumberOfSecondaryCCILoops");
			column.DataType = typeof(ushort);
			column = tableCPSUnitUsageFiles.Columns.Add("OwnerID");
			column.DataType = typeof(long);
			return tableCPSUnitUsageFiles;
		}

		/// <summary>
		/// The byte columns bound each field to 0 to 255, and OwnerID is again an unconstrained
		/// long.
		/// </summary>
		protected DataTable CreateBasicCCIForAACSsTable(DataSet dataSet)
		{
			DataTable tableBasicCCIForAACSs = dataSet.Tables.Add("BasicCCIForAACSsTable");
			DataColumn column = tableBasicCCIForAACSs.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			tableBasicCCIForAACSs.PrimaryKey = new DataColumn[]{column};
			column = tableBasicCCIForAACSs.Columns.Add("CCIAndOtherInfoType");
			column.DataType = typeof(int);
			column = tableBasicCCIForAACSs.Columns.Add("CCIAndOtherInfoVersion");
			column.DataType = typeof(ushort);
			column = tableBasicCCIForAACSs.Columns.Add("CCIAndOtherInfoDataLength");
			column.DataType = typeof(int);
			column = tableBasicCCIForAACSs.Columns.Add("DigitalOnlyToken");
			column.DataType = typeof(byte);
			column = tableBasicCCIForAACSs.Columns.Add("EPN");
			column.DataType = typeof(byte);
			column = tableBasicCCIForAACSs.Columns.Add("CCI");
			column.DataType = typeof(byte);
			column = tableBasicCCIForAACSs.Columns.Add("ImageConstraintToken");
			column.DataType = typeof(byte);
			column = tableBasicCCIForAACSs.Columns.Add("APS");
			column.DataType = typeof(byte);
			column = tableBasicCCIForAACSs.Columns.Add("OwnerID");
			column.DataType = typeof(long);
			return tableBasicCCIForAACSs;
		}

		/// <summary>
		/// Auto-incremented ID. CptblVer and UniqueID are ordinary string columns without a Unique
		/// constraint.
		/// </summary>
		protected DataTable CreateCPCMFsTable(DataSet dataSet)
		{
			DataTable tableCPCMFs = dataSet.Tables.Add("CPCMFsTable");
			DataColumn column = tableCPCMFs.Columns.Add("ID");
			column.DataType = typeof(long);
			column.Unique = true;
			column.AutoIncrement = true;
			tableCPCMFs.PrimaryKey = new DataColumn[]{column};
			column = tableCPCMFs.Columns.Add("CptblVer");
			column.DataType = typeof(string);
			column = tableCPCMFs.Columns.Add("UniqueID");
			column.DataType = typeof(string);
			column = tableCPCMFs.Columns.Add("CpMode");
			column.DataType = typeof(int);
			column = tableCPCMFs.Columns.Add("BCAFlag");
			column.DataType = typeof(byte);
			column = tableCPCMFs.Columns.Add("UpdateFlag");
			column.DataType = typeof(bool);
			column = tableCPCMFs.Columns.Add("RegionCode");
			column.DataType = typeof(int);
			return tableCPCMFs;
		}

		#endregion CreateTables

		#region CreateRelations

		/// <summary>
		/// Relations.Add(name, parent, child) also creates constraints: a unique constraint on
		/// DbObjects.ID if none exists, and a foreign key on FileResources.ID. Each file-resource
		/// row therefore needs a DbObjects row with the same ID, and deleting that parent deletes
		/// the child under the default cascade rule.
		/// </summary>
		protected void CreateFileResourcesRelations(DataSet dataSet)
		{
			// If either table lacks the named column, the indexer returns null and Add throws. The
			// parent and child columns must also share the same DataType.
			m_fileResourcesToDbObjectsRelation = dataSet.Relations.Add("FileResourcesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				FileResourcesTable.Columns["ID"]);
		}

		/// <summary>
		/// The first relation requires each Graphics row to match an existing DbObjects ID. The
		/// second passes false, so no constraint is made: a Graphics row may hold an IsrcID with no
		/// Isrcs row, GetParentRow then returns null, and deleting an Isrcs row leaves Graphics
		/// untouched.
		/// </summary>
		protected void CreateGraphicsRelations(DataSet dataSet)
		{
			m_graphicsToDbObjectsRelation = dataSet.Relations.Add("GraphicsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				GraphicsTable.Columns["ID"]);
			m_graphicsToIsrcsRelation = dataSet.Relations.Add("GraphicsToIsrcsRelation",
				IsrcsTable.Columns["IsrcID"],
				GraphicsTable.Columns["IsrcID"], false);
		}

		/// <summary>
		/// Videos gets one constrained parent, DbObjects by ID, plus lookup relations created
		/// without constraints. DataStartTimeID and DataEndTimeID both point at the same TimeCodes
		/// column, so each needs its own relation name to be navigated separately.
		/// </summary>
		protected void CreateVideosRelations(DataSet dataSet)
		{
			m_videosToDbObjectsRelation = dataSet.Relations.Add("VideosToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				VideosTable.Columns["ID"]);
			m_dataStartTimeToTimeCodesRelation = dataSet.Relations.Add("DataStartTimeToTimeCodesRelation",
				TimeCodesTable.Columns["TimeCodeID"],
				VideosTable.Columns["DataStartTimeID"], false);
			m_dataEndTimeToTimeCodesRelation = dataSet.Relations.Add("DataEndTimeToTimeCodesRelation",
				TimeCodesTable.Columns["TimeCodeID"],
				VideosTable.Columns["DataEndTimeID"], false);
			m_videosToIsrcsRelation = dataSet.Relations.Add("VideosToIsrcsRelation",
				IsrcsTable.Columns["IsrcID"],
				VideosTable.Columns["IsrcID"], false);
			// This relation is created with constraints, so ClosedCaptions.CCID gains a unique
			// constraint and a non-null Videos.CCID must match an existing CCID. Deleting a
			// ClosedCaptions row cascades to the Videos rows that reference it. A null CCID in
			// Videos is allowed, since a foreign key skips null child values.
			m_videosToClosedCaptionsRelation = dataSet.Relations.Add("VideosToClosedCaptionsRelation",
				ClosedCaptionsTable.Columns["CCID"],
				VideosTable.Columns["CCID"]);
		}

		/// <summary>
		/// Chains below Videos by shared ID. With constraints enforced, deleting the DbObjects row
		/// with ID 7 cascades to Videos row 7, and from there to VideoMpeg2 row 7.
		/// </summary>
		protected void CreateVideoMpeg2Relations(DataSet dataSet)
		{
			m_mpeg2ToVideosRelation = dataSet.Relations.Add("Mpeg2ToVideosRelation",
				VideosTable.Columns["ID"],
				VideoMpeg2Table.Columns["ID"]);
		}

		/// <summary>
		/// VideoMpeg4Avc depends on Videos by ID with constraints. Its two descriptor links have no
		/// constraints, so descriptor IDs may point at no row, and deleting a descriptor row
		/// removes nothing here.
		/// </summary>
		protected void CreateVideoMpeg4AvcRelations(DataSet dataSet)
		{
			m_mpeg4AvcToVideosRelation = dataSet.Relations.Add("Mpeg4AvcToVideosRelation",
				VideosTable.Columns["ID"],
				VideoMpeg4AvcTable.Columns["ID"]);
			m_mpeg4AvcToAvcVideoDescriptorRelation = dataSet.Relations.Add("Mpeg4AvcToAvcVideoDescriptorRelation",
				AvcVideoDescriptorTable.Columns["VideoDescID"],
				VideoMpeg4AvcTable.Columns["VideoDescID"], false);
			m_mpeg4AvcToAvcTimingAndHrdDescriptorRelation = dataSet.Relations.Add("Mpeg4AvcToAvcTimingAndHrdDescriptorRelation",
				AvcTimingAndHrdDescriptorTable.Columns["TimeAndHrdDescID"],
				VideoMpeg4AvcTable.Columns["TimeAndHrdDescID"], false);
		}

		/// <summary>
		/// Same shared-ID pattern as Mpeg2: a VC1 row is accepted only for an existing Videos ID.
		/// </summary>
		protected void CreateVideoVC1Relations(DataSet dataSet)
		{
			m_vc1ToVideosRelation = dataSet.Relations.Add("VC1ToVideosRelation",
				VideosTable.Columns["ID"],
				VideoVC1Table.Columns["ID"]);
		}

		/// <summary>
		/// Audios follows the Videos pattern: it is constrained by ID to DbObjects and has an
		/// unconstrained IsrcID lookup.
		/// </summary>
		protected void CreateAudiosRelations(DataSet dataSet)
		{
			m_audiosToDbObjectsRelation = dataSet.Relations.Add("AudiosToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				AudiosTable.Columns["ID"]);
			m_audiosToIsrcsRelation = dataSet.Relations.Add("AudiosToIsrcsRelation",
				IsrcsTable.Columns["IsrcID"],
				AudiosTable.Columns["IsrcID"], false);
		}

		/// <summary>
		/// AudioWaves, AudioAc3 and AudioDts each hang directly under Audios by ID.
		/// </summary>
		protected void CreateAudioWavesRelations(DataSet dataSet)
		{
			m_audioWavesToAudiosRelation = dataSet.Relations.Add("AudioWavesToAudiosRelation",
				AudiosTable.Columns["ID"],
				AudioWavesTable.Columns["ID"]);
		}

		protected void CreateAudioAc3Relations(DataSet dataSet)
		{
			m_audioAc3ToAudiosRelation = dataSet.Relations.Add("AudioAc3ToAudiosRelation",
				AudiosTable.Columns["ID"],
				AudioAc3Table.Columns["ID"]);
		}

		/// <summary>
		/// AudioDtsHD hangs under AudioDts rather than Audios, which gives three levels. Once all
		/// three relations exist, adding a DtsHD row with ID 4 needs AudioDts row 4, which in turn
		/// needs Audios row 4. This relation also puts a unique constraint on AudioDts.ID if none
		/// exists.
		/// </summary>
		protected void CreateAudioDtsHDRelations(DataSet dataSet)
		{
			m_audioDtsHDToDtsRelation = dataSet.Relations.Add("AudioDtsHDToDtsRelation",
				AudioDtsTable.Columns["ID"],
				AudioDtsHDTable.Columns["ID"]);
		}

		protected void CreateAudioDtsRelations(DataSet dataSet)
		{
			m_audioDtsToAudiosRelation = dataSet.Relations.Add("AudioDtsToAudiosRelation",
				AudiosTable.Columns["ID"],
				AudioDtsTable.Columns["ID"]);
		}

		/// <summary>
		/// IGs and PGs hang under Graphics by ID, which itself hangs under DbObjects. Once both
		/// relations exist, each IG row needs a Graphics row and a DbObjects row with the same ID.
		/// </summary>
		protected void CreateIGsRelations(DataSet dataSet)
		{
			m_igsToGraphicsRelation = dataSet.Relations.Add("IGsToGraphicsRelation",
				GraphicsTable.Columns["ID"],
				IGsTable.Columns["ID"]);
		}

		/// <summary>
		/// The IG epoch, display set, page, window, effect sequence, effect, composition, palette
		/// and Bog tables below each share their ID with a DbObjects row through a constrained
		/// relation. Removing a DbObjects row removes the matching rows from every one of these
		/// tables that holds its ID.
		/// </summary>
		protected void CreateIGEpochsRelations(DataSet dataSet)
		{
			m_igEpochsToDbObjectsRelation = dataSet.Relations.Add("IGEpochsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGEpochsTable.Columns["ID"]);
		}

		protected void CreateIGDisplaySetsRelations(DataSet dataSet)
		{
			m_igDisplaySetsToDbObjectsRelation = dataSet.Relations.Add("IGDisplaySetsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGDisplaySetsTable.Columns["ID"]);
		}

		protected void CreateIGPagesRelations(DataSet dataSet)
		{
			m_igPagesToDbObjectsRelation = dataSet.Relations.Add("IGPagesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGPagesTable.Columns["ID"]);
		}

		protected void CreateIGPGWindowsRelations(DataSet dataSet)
		{
			m_igpgWindowsToDbObjectsRelation = dataSet.Relations.Add("IGPGWindowsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGPGWindowsTable.Columns["ID"]);
		}

		protected void CreateIGEffectSequencesRelations(DataSet dataSet)
		{
			m_igEffectSequencesToDbObjectsRelation = dataSet.Relations.Add("IGEffectSequencesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGEffectSequencesTable.Columns["ID"]);
		}

		protected void CreateIGEffectsRelations(DataSet dataSet)
		{
			m_igEffectsToDbObjectsRelation = dataSet.Relations.Add("IGEffectsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGEffectsTable.Columns["ID"]);
		}

		protected void CreateCompositionsRelations(DataSet dataSet)
		{
			m_compositionsToDbObjectsRelation = dataSet.Relations.Add("CompositionsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				CompositionsTable.Columns["ID"]);
		}

		protected void CreateIGPGPalettesRelations(DataSet dataSet)
		{
			m_igpgPalettesToDbObjectsRelation = dataSet.Relations.Add("IGPGPalettesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGPGPalettesTable.Columns["ID"]);
		}

		protected void CreateIGBogsRelations(DataSet dataSet)
		{
			m_igBogsToDbObjectsRelation = dataSet.Relations.Add("IGBogsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGBogsTable.Columns["ID"]);
		}

		/// <summary>
		/// Buttons are constrained to DbObjects, but the normal, selected and activated state links
		/// have no constraints. All three point at the same ButtonStateInfoID column, so one state
		/// info row may serve several buttons or states, and deleting it leaves the button IDs in
		/// place.
		/// </summary>
		protected void CreateIGButtonsRelations(DataSet dataSet)
		{
			m_igButtonsToDbObjectsRelation = dataSet.Relations.Add("IGButtonsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				IGButtonsTable.Columns["ID"]);
			m_normalStateInfoToButtonStateInfoRelation = dataSet.Relations.Add("NormalStateInfoToButtonStateInfoRelation",
				ButtonStateInfosTable.Columns["ButtonStateInfoID"],
				IGButtonsTable.Columns["NormalStateInfoID"], false);
			m_selectedStateInfoToButtonStateInfoRelation = dataSet.Relations.Add("SelectedStateInfoToButtonStateInfoRelation",
				ButtonStateInfosTable.Columns["ButtonStateInfoID"],
				IGButtonsTable.Columns["SelectedStateInfoID"], false);
			m_activatedStateInfoToButtonStateInfoRelation = dataSet.Relations.Add("ActivatedStateInfoToButtonStateInfoRelation",
				ButtonStateInfosTable.Columns["ButtonStateInfoID"],
				IGButtonsTable.Columns["ActivatedStateInfoID"], false);
		}

		/// <summary>
		/// Unlike the button state links, this relation has constraints. Each
		/// ObjectDataToButtonStateInfo row needs an existing ButtonStateInfoID, and deleting the
		/// state info row deletes the rows that reference it. The relation also puts a unique
		/// constraint on ButtonStateInfoID if none exists.
		/// </summary>
		protected void CreateObjectDataToButtonStateInfoRelations(DataSet dataSet)
		{
			m_objectDataToOwnerButtonStateInfoRelation = dataSet.Relations.Add("ObjectDataToOwnerButtonStateInfoRelation",
				ButtonStateInfosTable.Columns["ButtonStateInfoID"],
				ObjectDataToButtonStateInfoTable.Columns["ButtonStateInfoID"]);
		}

		/// <summary>
		/// PGs mirrors IGs, with one row per Graphics ID.
		/// </summary>
		protected void CreatePGsRelations(DataSet dataSet)
		{
			m_pgsToGraphicsRelation = dataSet.Relations.Add("PGsToGraphicsRelation",
				GraphicsTable.Columns["ID"],
				PGsTable.Columns["ID"]);
		}

		/// <summary>
		/// PG epochs, display sets and pages each share their ID with a DbObjects row, as the IG
		/// tables do.
		/// </summary>
		protected void CreatePGEpochsRelations(DataSet dataSet)
		{
			m_pgEpochsToDbObjectsRelation = dataSet.Relations.Add("PGEpochsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				PGEpochsTable.Columns["ID"]);
		}

		protected void CreatePGDisplaySetsRelations(DataSet dataSet)
		{
			m_pgDisplaySetsToDbObjectsRelation = dataSet.Relations.Add("PGDisplaySetsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				PGDisplaySetsTable.Columns["ID"]);
		}

		protected void CreatePGPagesRelations(DataSet dataSet)
		{
			m_pgPagesToDbObjectsRelation = dataSet.Relations.Add("PGPagesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				PGPagesTable.Columns["ID"]);
		}

		/// <summary>
		/// TextSTs has two constrained parents on the same ID column. A row with ID 9 is accepted
		/// only when both DbObjects and Graphics hold ID 9, and deleting either parent row removes
		/// it.
		/// </summary>
		protected void CreateTextSTsRelations(DataSet dataSet)
		{
			m_textSTsToDbObjectsRelation = dataSet.Relations.Add("TextSTsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				TextSTsTable.Columns["ID"]);
			m_textSTsToGraphicsRelation = dataSet.Relations.Add("TextSTsToGraphicsRelation",
				GraphicsTable.Columns["ID"],
				TextSTsTable.Columns["ID"]);
		}

		/// <summary>
		/// Dialog presentations and dialog styles each hang under DbObjects by ID.
		/// </summary>
		protected void CreateDialogPresentationsRelations(DataSet dataSet)
		{
			m_dialogPresentationsToDbObjectsRelation = dataSet.Relations.Add("DialogPresentationsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				DialogPresentationsTable.Columns["ID"]);
		}

		protected void CreateDialogStylesRelations(DataSet dataSet)
		{
			m_dialogStylesToDbObjectsRelation = dataSet.Relations.Add("DialogStylesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				DialogStylesTable.Columns["ID"]);
		}

		/// <summary>
		/// RegionStyles is constrained to DbObjects, while its RegionInfo, TextBox and FontInfo
		/// links have no constraints. Those IDs are not checked here, and a missing target yields a
		/// null parent row.
		/// </summary>
		protected void CreateRegionStylesRelations(DataSet dataSet)
		{
			m_regionStylesToDbObjectsRelation = dataSet.Relations.Add("RegionStylesToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				RegionStylesTable.Columns["ID"]);
			m_regionInfoOfRegionStylesToRegionInfosRelation = dataSet.Relations.Add("RegionInfoOfRegionStylesToRegionInfosRelation",
				RegionInfosTable.Columns["RegionInfoID"],
				RegionStylesTable.Columns["RegionInfoID"], false);
			m_textBoxOfRegionStylesToTextBoxesRelation = dataSet.Relations.Add("TextBoxOfRegionStylesToTextBoxesRelation",
				TextBoxesTable.Columns["TextBoxID"],
				RegionStylesTable.Columns["TextBoxID"], false);
			m_fontInfoOfRegionStylesToFontInfosRelation = dataSet.Relations.Add("FontInfoOfRegionStylesToFontInfosRelation",
				FontInfosTable.Columns["FontInfoID"],
				RegionStylesTable.Columns["FontInfoID"], false);
		}

		/// <summary>
		/// Dialog regions hang under DbObjects by ID with constraints, like the other presentation
		/// tables.
		/// </summary>
		protected void CreateDialogRegionsRelations(DataSet dataSet)
		{
			m_dialogRegionsToDbObjectsRelation = dataSet.Relations.Add("DialogRegionsToDbObjectsRelation",
				DbObjectsTable.Columns["ID"],
				DialogRegionsTable.Columns["ID"]);
		}
		#endregion CreateRelations
	}
}
