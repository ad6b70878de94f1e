/*
 * Builds the in-memory schema for a set of tables inside a caller-supplied DataSet. Each protected
 * method adds one named DataTable, gives it typed columns in a fixed order, makes its first column
 * a single-column primary key, and returns the table so the caller can keep a reference. The
 * methods share no state beyond the DataSet passed in, and none of them adds rows, relations or
 * foreign keys, so tables line up only through matching column names and types. Some keys number
 * themselves from 0 by steps of 1, while others must be supplied with every row.
 */
using System;
using System.Data;

// ReSharper disable PossibleNullReferenceException
namespace QuareTor.Database.DataSet {
    public partial class AuthDBDataSet : IAuthDBDataSet {

        /// <summary>
        /// IndexBasesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したIndexBasesテーブル</returns>
        protected DataTable CreateIndexBasesTable(System.Data.DataSet dataSet) {
            // Tables.Add creates an empty table with this name and attaches it to dataSet. Calling
            // the method a second time on the same DataSet throws DuplicateNameException because
            // the name is already taken. A null dataSet fails on the Tables access before anything
            // is added.
            DataTable dataTable = dataSet.Tables.Add("IndexBases");

            // Columns.Add(name) creates a string column, so the DataType assignment that follows
            // has to happen while the table still has no rows. The type cannot be changed once the
            // column holds data.
            DataColumn newColumn = dataTable.Columns.Add("ID");
            newColumn.DataType = typeof (Int64);
            // Unique and the PrimaryKey assignment together make ID reject duplicate and null
            // values. ID has no AutoIncrement, so every row added needs an explicit ID, or adding
            // it throws NoNullAllowedException.
            newColumn.Unique = true;
            dataTable.PrimaryKey = new[] {newColumn};

            // BDID is Int32 while ID and MOID are Int64, so a value above Int32.MaxValue cannot be
            // stored in it.
            newColumn = dataTable.Columns.Add("BDID");
            newColumn.DataType = typeof (Int32);

            // MOID has the same Int64 type as the MovieObjects key, so values move between the two
            // without conversion. No relation checks that a matching MovieObjects row exists.
            newColumn = dataTable.Columns.Add("MOID");
            newColumn.DataType = typeof (Int64);

            // The three byte columns accept only 0 through 255. A negative or larger value fails
            // when it is assigned, because the column converts each value to byte.
            newColumn = dataTable.Columns.Add("IndexObjectType");
            newColumn.DataType = typeof (byte);

            newColumn = dataTable.Columns.Add("HdmvTitlePlaybackType");
            newColumn.DataType = typeof (byte);

            newColumn = dataTable.Columns.Add("BdjTitlePlaybackType");
            newColumn.DataType = typeof (byte);
            // Ordinals follow the order of the Add calls, from 0 for ID to 5 for
            // BdjTitlePlaybackType, and so do positions in a row's ItemArray. Inserting a column
            // in the middle shifts every later index.
            return dataTable;
        }

        /// <summary>
        /// FirstPlaybacksテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したFirstPlaybacksテーブル</returns>
        protected DataTable CreateFirstPlaybacksTable(System.Data.DataSet dataSet) {
            // FirstPlaybacks holds only its key column, so each row carries nothing but its ID.
            DataTable dataTable = dataSet.Tables.Add("FirstPlaybacks");

            DataColumn newColumn;
            newColumn = dataTable.Columns.Add("ID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // AutoIncrement uses the default seed 0 and step 1, so rows added without an ID get 0,
            // 1, 2 and so on. DataType is set to Int64 first. AutoIncrement on a non-integer
            // column would coerce the column to Int32, but an Int64 column keeps its type.
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            return dataTable;
        }

        /// <summary>
        /// TopMenusテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したTopMenusテーブル</returns>
        protected DataTable CreateTopMenusTable(System.Data.DataSet dataSet) {
            // TopMenus has the same single auto-numbered key as FirstPlaybacks. Each column keeps
            // its own counter, so both tables can hold a row with ID 0.
            DataTable dataTable = dataSet.Tables.Add("TopMenus");

            DataColumn newColumn;
            newColumn = dataTable.Columns.Add("ID");
            newColumn.DataType = typeof(Int64);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] { newColumn };

            return dataTable;
        }

        /// <summary>
        /// Titlesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したTitlesテーブル</returns>
        protected DataTable CreateTitlesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("Titles");

            DataColumn newColumn = dataTable.Columns.Add("ID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // The key has no AutoIncrement, so every Titles row must be given its ID explicitly.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("TitlePlaybackType");
            newColumn.DataType = typeof (byte);

            newColumn = dataTable.Columns.Add("TitleAccessType");
            newColumn.DataType = typeof (byte);

            // TitleMobjIdRef shares the Int64 type of the MovieObjects key. Only the matching type
            // ties the two columns; nothing here checks that the referenced row exists.
            newColumn = dataTable.Columns.Add("TitleMobjIdRef");
            newColumn.DataType = typeof (Int64);

            // IndexObjectType has the same byte type here as in IndexBases, so values copy between
            // the two tables without conversion.
            newColumn = dataTable.Columns.Add("IndexObjectType");
            newColumn.DataType = typeof (byte);

            return dataTable;
        }

        /// <summary>
        /// MovieObjectsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したMovieObjectsテーブル</returns>
        protected DataTable CreateMovieObjectsTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("MovieObjects");

            DataColumn newColumn = dataTable.Columns.Add("ID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // The MovieObjects key is supplied by the caller. It has the same name and type as the
            // Titles key but is an independent column.
            dataTable.PrimaryKey = new[] {newColumn};

            // None of the three bool columns sets a DefaultValue, so a new row holds DBNull in
            // them until they are assigned. Unboxing such a value straight to bool throws
            // InvalidCastException, so readers must test for DBNull first.
            newColumn = dataTable.Columns.Add("ResumeIntentionFlag");
            newColumn.DataType = typeof (bool);

            newColumn = dataTable.Columns.Add("MenuCallMask");
            newColumn.DataType = typeof (bool);

            newColumn = dataTable.Columns.Add("TitleSearchMask");
            newColumn.DataType = typeof (bool);

            // CmdListId has the Int64 type of the NaviCmdLists key, so a list ID can be stored
            // here unchanged.
            newColumn = dataTable.Columns.Add("CmdListId");
            newColumn.DataType = typeof (Int64);

            return dataTable;
        }

        /// <summary>
        /// NaviCmdListsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したNaviCmdListsテーブル</returns>
        protected DataTable CreateNaviCmdListsTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("NaviCmdLists");

            DataColumn newColumn = dataTable.Columns.Add("ID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // The NaviCmdLists key is not auto-numbered, so a row cannot be added until its ID has
            // been chosen.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("MovieOrButton");
            // MovieOrButton is a plain Int32 with no range check, so any integer is accepted.
            newColumn.DataType = typeof (Int32);

            return dataTable;
        }

        /// <summary>
        /// LabelInfoToNaviCmdListテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したLabelInfoToNaviCmdListテーブル</returns>
        protected DataTable CreateLabelInfoToNaviCmdListTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("LabelInfoToNaviCmdList");

            DataColumn newColumn = dataTable.Columns.Add("LabelInfoID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // The key is LabelInfoID alone, so each label info can appear in at most one row and
            // therefore under a single OwnerID. A second row with the same LabelInfoID throws
            // ConstraintException even if its owner differs.
            dataTable.PrimaryKey = new[] {newColumn};

            // No constraint is placed on OwnerID, so rows may carry any Int64, including one that
            // no other table contains.
            newColumn = dataTable.Columns.Add("OwnerID");
            newColumn.DataType = typeof (Int64);

            newColumn = dataTable.Columns.Add("Order");
            // Order is not unique, so two rows with the same OwnerID can share an Order value
            // without being rejected.
            newColumn.DataType = typeof (Int32);

            return dataTable;
        }

        /// <summary>
        /// LabelInfosテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したLabelInfosテーブル</returns>
        protected DataTable CreateLabelInfosTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("LabelInfos");

            DataColumn newColumn = dataTable.Columns.Add("LabelInfoID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // LabelInfoID numbers new rows 0, 1, 2 and so on. It has the same name and Int64 type
            // as the key of LabelInfoToNaviCmdList.
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("Name");
            newColumn.DataType = typeof (string);

            newColumn = dataTable.Columns.Add("CommandID");
            // CommandID is Int32 and, like the key, has no link to another table here.
            newColumn.DataType = typeof (Int32);

            return dataTable;
        }

        /// <summary>
        /// NaviCmdsToNaviCmdListテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したNaviCmdsToNaviCmdListテーブル</returns>
        protected DataTable CreateNaviCmdsToNaviCmdListTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("NaviCmdsToNaviCmdList");

            DataColumn newColumn = dataTable.Columns.Add("NaviCmdID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // Keying on NaviCmdID alone lets each command appear in at most one row, under one
            // OwnerID. Adding the same NaviCmdID for a second owner throws ConstraintException.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("OwnerID");
            newColumn.DataType = typeof (Int64);

            newColumn = dataTable.Columns.Add("Order");
            // Order holds a position within an owner's list, but duplicates and gaps are both
            // accepted.
            newColumn.DataType = typeof (Int32);

            return dataTable;
        }

        /// <summary>
        /// NaviCmdsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したNaviCmdsテーブル</returns>
        protected DataTable CreateNaviCmdsTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("NaviCmds");

            DataColumn newColumn = dataTable.Columns.Add("NaviCmdID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // The key auto-numbers from 0 and matches the name and Int64 type of the
            // NaviCmdsToNaviCmdList key.
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("OperationCode");
            // OperationCode is stored as text, so no numeric range or format is checked when it is
            // set.
            newColumn.DataType = typeof (string);

            return dataTable;
        }

        /// <summary>
        /// NaviRegistersテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したNaviRegistersテーブル</returns>
        protected DataTable CreateNaviRegistersTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("NaviRegisters");

            DataColumn newColumn = dataTable.Columns.Add("NaviRegisterID");
            newColumn.DataType = typeof (Int64);
            newColumn.Unique = true;
            // The NaviRegisters key must be supplied. Name and Explanation are strings that allow
            // null and have no length limit, since MaxLength stays at its default of -1.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("Name");
            newColumn.DataType = typeof (string);

            newColumn = dataTable.Columns.Add("Explanation");
            newColumn.DataType = typeof (string);

            return dataTable;
        }

        /// <summary>
        /// MuxInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したMuxInfoテーブル</returns>
        protected DataTable CreateMuxInfoTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("MuxInfo");

            DataColumn newColumn = dataTable.Columns.Add("MuxInfoID");
            newColumn.DataType = typeof (Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // Unlike most tables above, this auto-numbered key is Int32, so it cannot hold values
            // beyond Int32.MaxValue.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("MessageLevel");
            // MessageLevel is UInt32, so a negative value is rejected on assignment.
            newColumn.DataType = typeof (UInt32);

            newColumn = dataTable.Columns.Add("OutputRootFolder");
            newColumn.DataType = typeof (string);

            newColumn = dataTable.Columns.Add("DiskImageFolder");
            newColumn.DataType = typeof (string);

            newColumn = dataTable.Columns.Add("EsOutputFolder");
            newColumn.DataType = typeof (string);

            newColumn = dataTable.Columns.Add("MuxOutputType");
            newColumn.DataType = typeof (Int32);

            newColumn = dataTable.Columns.Add("FsOutputFilesID");
            // FsOutputFilesID has the same name and Int32 type as the FsOutputFiles key. No
            // relation enforces that the referenced row exists.
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("MuxProcessingType");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("KeepSameAngleExtentSize");
            // KeepSameAngleExtentSize and DisableFSProcessing start as DBNull in a new row, not
            // false.
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("DisableFSProcessing");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("CmfOutputType");
            // CmfOutputType and LastOutputDiscType are unchecked Int32 values, like MuxOutputType
            // and MuxProcessingType above.
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("LastOutputDiscType");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }
        
        /// <summary>
        /// MuxResultInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したMuxResultInfoテーブル</returns>
        protected DataTable CreateMuxResultInfoTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("MuxResultInfo");

            DataColumn newColumn = dataTable.Columns.Add("MuxResultInfoID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            // This key has no AutoIncrement, unlike MuxInfo, so each MuxResultInfo row needs its
            // ID set by the caller.
            dataTable.PrimaryKey = new[] {newColumn};
            
            // The four flags below have no default, so a result row that has not been filled in
            // reads as DBNull rather than false.
            newColumn = dataTable.Columns.Add("IsDoneDB");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsDoneFS");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsDoneTS");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsSetKeepSameExtentSize");
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

        /// <summary>
        /// MuxRequestInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したMuxRequestInfoテーブル</returns>
        protected DataTable CreateMuxRequestInfoTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("MuxRequestInfo");

            DataColumn newColumn = dataTable.Columns.Add("MuxRequestInfoID");
            newColumn.DataType = typeof(Int64);
            newColumn.Unique = true;
            // The MuxRequestInfo key is an Int64 that the caller supplies.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("MuxServer");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("MuxRequestID");
            // MuxRequestID is a separate text column with no constraint, so two rows may share the
            // same value, and it is unrelated to the numeric key.
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("RequestTSProcess");
            // The six Request flags and KeepSameExtentSize are independent bools. Each one starts
            // as DBNull and must be set explicitly before it can be read as true or false.
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("RequestIndexProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("RequestMOProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("RequestMPLSProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("RequestCLPIProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("RequestFSProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("KeepSameExtentSize");
            newColumn.DataType = typeof(bool);
            return dataTable;
        }

        /// <summary>
        /// FsOutputFilesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したFsOutputFilesテーブル</returns>
        protected DataTable CreateFsOutputFilesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("FsOutputFiles");

            DataColumn newColumn = dataTable.Columns.Add("FsOutputFilesID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // FsOutputFilesID numbers itself from 0 and is Int32, matching the column of the same
            // name in MuxInfo.
            dataTable.PrimaryKey = new[] {newColumn};
            
            // The six string columns below allow null and have no length limit, so an unset entry
            // reads as DBNull rather than an empty string.
            newColumn = dataTable.Columns.Add("FsImageLayer0File");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("FsImageLayer1File");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("MDCFSImageLayer0File");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("MDCFSImageLayer1File");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("PicInfoMuxFile");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("FileAddrMapFile");
            newColumn.DataType = typeof(string);
            return dataTable;
        }

        /// <summary>
        /// CompletedFilesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したCompletedFilesテーブル</returns>
        protected DataTable CreateCompletedFilesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("CompletedFiles");

            DataColumn newColumn = dataTable.Columns.Add("CompletedFilesID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // CompletedFilesID numbers itself from 0, so callers add rows without choosing an ID.
            dataTable.PrimaryKey = new[] {newColumn};
            
            newColumn = dataTable.Columns.Add("Type");
            // Type and FileUse are unchecked Int32 values, so any integer is stored as given.
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("FileUse");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("FilePath");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DataOfCreate");
            // DataOfCreate is a string column, so nothing checks its content, and sorting on it
            // compares text rather than moments in time.
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("Order");
            // Order is not unique and has no default, so rows without it read as DBNull.
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// RequestTsFilesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したRequestTsFilesテーブル</returns>
        protected DataTable CreateRequestTsFilesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("RequestTsFiles");

            DataColumn newColumn = dataTable.Columns.Add("RequestTsFilesID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // RequestTsFiles follows one layout shared by the four request tables after it: an
            // Int32 key numbered from 0, one string value, an Int64 OwnerID and an Int32 Order.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("RequestTsFile");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("OwnerID");
            // OwnerID is Int64 while this table's own key is Int32. It also has no constraint, so
            // any owner value is accepted.
            newColumn.DataType = typeof(Int64);

            newColumn = dataTable.Columns.Add("Order");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// RequestCLPIFilesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したRequestCLPIFilesテーブル</returns>
        protected DataTable CreateRequestCLPIFilesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("RequestCLPIFiles");

            DataColumn newColumn = dataTable.Columns.Add("RequestCLPIFilesID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // Same layout as RequestTsFiles. Its counter is separate, so both tables start at 0.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("RequestCLPIFile");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("OwnerID");
            newColumn.DataType = typeof(Int64);

            newColumn = dataTable.Columns.Add("Order");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// RequestMPLSFilesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したRequestMPLSFilesテーブル</returns>
        protected DataTable CreateRequestMPLSFilesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("RequestMPLSFiles");

            DataColumn newColumn = dataTable.Columns.Add("RequestMPLSFilesID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // Same layout as RequestTsFiles, with RequestMPLSFile as the stored string.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("RequestMPLSFile");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("OwnerID");
            newColumn.DataType = typeof(Int64);

            newColumn = dataTable.Columns.Add("Order");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// RequestFSFilesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したRequestFSFilesテーブル</returns>
        protected DataTable CreateRequestFSFilesTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("RequestFSFiles");

            DataColumn newColumn = dataTable.Columns.Add("RequestFSFilesID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // Same layout as RequestTsFiles, with RequestFSFile as the stored string.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("RequestFSFile");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("OwnerID");
            newColumn.DataType = typeof(Int64);

            newColumn = dataTable.Columns.Add("Order");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// RequestEsPathsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したRequestEsPathsテーブル</returns>
        protected DataTable CreateRequestEsPathsTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("RequestEsPaths");

            DataColumn newColumn = dataTable.Columns.Add("RequestEsPathsID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // Same layout as RequestTsFiles, with RequestEsPath as the stored string.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("RequestEsPath");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("OwnerID");
            newColumn.DataType = typeof(Int64);

            newColumn = dataTable.Columns.Add("Order");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// DownloaderInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したDownloaderInfoテーブル</returns>
        protected DataTable CreateDownloaderInfoTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("DownloaderInfo");

            DataColumn newColumn = dataTable.Columns.Add("DwInfoID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // DwInfoID numbers itself from 0. DwServer and DwRequestID are free text with no
            // uniqueness rule.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("DwServer");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DwRequestID");
            newColumn.DataType = typeof(string);

            return dataTable;
        }

        /// <summary>
        /// DownloaderConfigInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したDownloaderConfigInfoテーブル</returns>
        protected DataTable CreateDownloaderConfigInfoTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("DownloaderConfigInfo");

            DataColumn newColumn = dataTable.Columns.Add("DwConfigInfoID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("OutputPath");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DiscInformationUnit0");
            // DiscInformationUnit0 and DiscInformationUnit1 are Int32, the same type as the
            // DiscInformationUnits key. Only the matching type connects them, and no constraint
            // checks the referenced rows.
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("DiscInformationUnit1");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// MessageLevelStructテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したMessageLevelStructテーブル</returns>
        protected DataTable CreateMessageLevelStructTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("MessageLevelStruct");

            DataColumn newColumn = dataTable.Columns.Add("MessageLevelStructID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            // The seven flags below are separate bool columns. Each one starts as DBNull, so a row
            // must set every flag before any code reads it as bool.
            newColumn = dataTable.Columns.Add("IgFileProgress");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IgFileProcessEnd");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IgProcessEnd");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("DwFileProgress");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("DwFileProcessEnd");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("DwProcessEnd");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("Waring");
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

        /// <summary>
        /// DWInfoStructテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したDWInfoStructテーブル</returns>
        protected DataTable CreateDWInfoStructTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("DWInfoStruct");

            DataColumn newColumn = dataTable.Columns.Add("DwInfoStructID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // DwInfoStructID numbers itself from 0. The remaining five columns are nullable
            // strings with no length limit.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("IgOutputDirectory");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("SourceDevice");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DestinationName0");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DestinationName1");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DestinationDevice");
            newColumn.DataType = typeof(string);

            return dataTable;
        }

        /// <summary>
        /// ProcessInfoStructテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したProcessInfoStructテーブル</returns>
        protected DataTable CreateProcessInfoStructTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("ProcessInfoStruct");

            DataColumn newColumn = dataTable.Columns.Add("ProcessInfoStructID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            // These five bools have counterparts of the same stem in DownloaderResultData, where
            // each is prefixed with IsDone. Nothing here ties a row in one table to a row in the
            // other.
            newColumn = dataTable.Columns.Add("BDCMFProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("CONTROLProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("PicProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("DownloadProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("VerifyProcess");
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

        /// <summary>
        /// CPSSectorStructテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したCPSSectorStructテーブル</returns>
        protected DataTable CreateCPSSectorStructTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("CPSSectorStruct");

            DataColumn newColumn = dataTable.Columns.Add("CPSSectorStructID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // CPSSectorStructID numbers itself from 0.
            dataTable.PrimaryKey = new[] {newColumn};

            // RomMarkIV is kept as a string, so its length and format are not checked here.
            newColumn = dataTable.Columns.Add("RomMarkIV");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("RomMarkFlag");
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

        /// <summary>
        /// BD9InfoStructテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したBD9InfoStructテーブル</returns>
        protected DataTable CreateBD9InfoStructTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("BD9InfoStruct");

            DataColumn newColumn = dataTable.Columns.Add("BD9InfoStructID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("TrackPath");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("DiscType");
            newColumn.DataType = typeof(Int32);

            // ChannelBitLength is Int32 here but byte in DiscInformationDatas. Copying from this
            // table to that one fails for values outside 0 through 255.
            newColumn = dataTable.Columns.Add("ChannelBitLength");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("BCAFlag");
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

        /// <summary>
        /// DiscInformationUnitsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したDiscInformationUnitsテーブル</returns>
        protected DataTable CreateDiscInformationUnitsTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("DiscInformationUnits");

            DataColumn newColumn = dataTable.Columns.Add("DiscInformationUnitID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            // ListHeaderID and DiscInformationDataID have the same names and Int32 type as the
            // keys of ListHeaders and DiscInformationDatas. One DiscInformationUnits row can pair
            // one row of each, but nothing enforces that.
            newColumn = dataTable.Columns.Add("ListHeaderID");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("DiscInformationDataID");
            newColumn.DataType = typeof(Int32);

            return dataTable;
        }

        /// <summary>
        /// ListHeadersテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したListHeadersテーブル</returns>
        protected DataTable CreateListHeadersTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("ListHeaders");

            DataColumn newColumn = dataTable.Columns.Add("ListHeaderID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // ListHeaderID numbers itself from 0, so the first header added gets 0.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("DiscInformationIdentifier");
            newColumn.DataType = typeof(string);

            // The six byte columns from here on accept only 0 through 255 and start as DBNull in a
            // new row.
            newColumn = dataTable.Columns.Add("DiFormat");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("NumOfDiUnitsInEachDiBlock");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("NumOfLayerToWhichThisDiUnitApplies");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("DiUnitSeqNumInDiBlock");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("ConfigurationFlag");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("NumOfBiBytesInUseInThisDiUnit");
            newColumn.DataType = typeof(byte);

            return dataTable;
        }

        /// <summary>
        /// DiscInformationDatasテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したDiscInformationDatasテーブル</returns>
        protected DataTable CreateDiscInformationDatasTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("DiscInformationDatas");

            DataColumn newColumn = dataTable.Columns.Add("DiscInformationDataID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("DiscTypeIdentifier");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DiscSize");
            // Every column from DiscSize through MaxTransRateOfApp is a byte, so each holds 0
            // through 255.
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("DiscClass");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("DiscVersion");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("DiscStructureNumOfRecLayer");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("DiscStructureTypeOfRecLayer");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("ChannelBitLength");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("PpPolarityFlagsBits");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("BcaDescriptor");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("MaxTransRateOfApp");
            newColumn.DataType = typeof(byte);

            newColumn = dataTable.Columns.Add("DataZoneAllocAUN");
            // DataZoneAllocAUN is uint, so it accepts 0 through UInt32.MaxValue and rejects
            // negative values.
            newColumn.DataType = typeof(uint);

            return dataTable;
        }

        /// <summary>
        /// DownloaderResultDataテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したDownloaderResultDataテーブル</returns>
        protected DataTable CreateDownloaderResultDataTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("DownloaderResultData");

            DataColumn newColumn = dataTable.Columns.Add("DwResultDataID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // DwResultDataID numbers itself from 0. The five IsDone flags below each start as
            // DBNull, not false.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("IsDoneBDCMFProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsDoneCONTROLProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsDonePICProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsDoneDownloadProcess");
            newColumn.DataType = typeof(bool);

            newColumn = dataTable.Columns.Add("IsDoneVerifyProcess");
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

        /// <summary>
        /// ProjectInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したProjectInfoテーブル</returns>
        protected DataTable CreateProjectInfoTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("ProjectInfo");

            DataColumn newColumn = dataTable.Columns.Add("ProjectInfoID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // ProjectInfoID numbers itself from 0 and is Int32.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("ProjectName");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("AuthorName");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("ManufacturerName");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("ApplicationVersion");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DiscTitleName");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("ContentsOwner");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DiscNumber");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("OutputPath");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("EncodePath");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("SimulatePath");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("DiscID");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("IGHorizontalSize");
            // The HorizontalSize and VerticalSize columns are UInt16, so each accepts 0 through
            // 65535. A value such as 70000 fails on assignment.
            newColumn.DataType = typeof(UInt16);

            newColumn = dataTable.Columns.Add("IGVerticalSize");
            newColumn.DataType = typeof(UInt16);

            newColumn = dataTable.Columns.Add("IGVideoFrameRate");
            // The frame rate and progressive/interlace columns are unchecked Int32 values.
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("IGProgressiveInterlace");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("PGHorizontalSize");
            newColumn.DataType = typeof(UInt16);

            newColumn = dataTable.Columns.Add("PGVerticalSize");
            newColumn.DataType = typeof(UInt16);

            newColumn = dataTable.Columns.Add("PGVideoFrameRate");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("PGProgressiveInterlace");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("TextSTHorizontalSize");
            newColumn.DataType = typeof(UInt16);

            newColumn = dataTable.Columns.Add("TextSTVerticalSize");
            newColumn.DataType = typeof(UInt16);

            newColumn = dataTable.Columns.Add("TextSTVideoFrameRate");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("TextSTProgressiveInterlace");
            newColumn.DataType = typeof(Int32);

            newColumn = dataTable.Columns.Add("TextSTCharactorCode");
            // TextSTCharactorCode is a byte, so it holds 0 through 255.
            newColumn.DataType = typeof(byte);

            // LanguageCode is free text with no length or format check.
            newColumn = dataTable.Columns.Add("LanguageCode");
            newColumn.DataType = typeof(string);

            return dataTable;
        }

        /// <summary>
        /// ProjectInfoBDROMVersionTableテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したProjectInfoBDROMVersionTableテーブル</returns>
        protected DataTable CreateProjectInfoBDROMVersionTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("ProjectInfoBDROMVersionTable");

            DataColumn newColumn = dataTable.Columns.Add("ProjectInfoID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // This key is named ProjectInfoID but numbers itself within this table only,
            // independently of ProjectInfo. Adding two ProjectInfo rows and one row here gives IDs
            // 0 and 1 there and 0 here. Equal values across the tables therefore come only from
            // adding rows in step or from setting the IDs explicitly.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("BdRomVersion");
            newColumn.DataType = typeof(string);
            return dataTable;
        }

        /// <summary>
        /// ProjectInfoOrganizationIDTableテーブルを作成する
        /// </summary>
        /// <param name="dataSet">対象となるDataSetオブジェクト</param>
        /// <returns>作成したProjectInfoOrganizationIDTableテーブル</returns>
        protected DataTable CreateProjectInfoOrganizationIDTable(System.Data.DataSet dataSet) {
            DataTable dataTable = dataSet.Tables.Add("ProjectInfoOrganizationIDTable");

            DataColumn newColumn = dataTable.Columns.Add("ProjectInfoID");
            newColumn.DataType = typeof(Int32);
            newColumn.Unique = true;
            newColumn.AutoIncrement = true;
            // This ProjectInfoID is also a separate counter from 0, with the same caution about
            // matching values across tables as the BDROM version table.
            dataTable.PrimaryKey = new[] {newColumn};

            newColumn = dataTable.Columns.Add("OrganizationID");
            newColumn.DataType = typeof(string);

            newColumn = dataTable.Columns.Add("IsUpdateOrganizationID");
            // IsUpdateOrganizationID has no default, so it reads as DBNull until it is set.
            newColumn.DataType = typeof(bool);

            return dataTable;
        }

    }
}
// ReSharper restore PossibleNullReferenceException
