/*
 * Builds the in-memory schema for an ADO.NET DataSet. Each protected factory method adds one named
 * DataTable to the DataSet passed in, adds typed columns in a fixed order, sets a unique key, and
 * returns the new table. The methods share no state and write only into the given DataSet. Each
 * one can run at most once per DataSet, because DataTableCollection.Add throws a
 * DuplicateNameException when a table of that name already exists. Tables refer to each other only
 * through plain long or ushort columns such as OwnerID and ClipInfoIDRef. None of these methods
 * adds a DataRelation or foreign key constraint, so the DataSet itself never checks those
 * references.
 */
using System.Data;

namespace QuareTor.Database.DataSet
{
    public partial class AuthDBDataSet : IAuthDBDataSet
    {
        #region テーブル作成メソッド
        /// <summary>
        /// MultiAngleテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたMultiAngleテーブル</returns>
        protected DataTable CreateMultiAngleTable(System.Data.DataSet dataSet)
        {
            // Tables.Add creates the table and registers it in dataSet before any column exists,
            // so it is reachable as dataSet.Tables["MultiAngle"] straight away.
            DataTable table = dataSet.Tables.Add("MultiAngle");
            
            // MultiAngleID
            DataColumn column = table.Columns.Add("MultiAngleID");
            // Columns.Add with only a name creates a string column, so the type is replaced here.
            // DataColumn allows this only while the column holds no data, which is why each type
            // is set right after its Add, before any row exists.
            column.DataType = typeof(long);
            column.Unique = true;
            // AutoIncrement is set after DataType so the column stays Int64. Setting it first on
            // the default string column would coerce the type to Int32. With the default seed 0
            // and step 1, the first three rows added get MultiAngleID 0, 1 and 2 without the
            // caller supplying them.
            column.AutoIncrement = true;
            // Making MultiAngleID the primary key also sets AllowDBNull to false on it, and lets
            // Rows.Find look up a row by a single long value.
            table.PrimaryKey = new DataColumn[] { column };

            // ClipInfoIDRef
            column = table.Columns.Add("ClipInfoIDRef");
            // ClipInfoIDRef is a plain long. No constraint ties it to ClipInfos.ID, so a value
            // with no matching clip row is accepted.
            column.DataType = typeof(long);

            // OwnerID
            column = table.Columns.Add("OwnerID");
            // OwnerID is unconstrained, so any number of rows may share one owner value.
            column.DataType = typeof(long);

            // The caller gets the same instance already held by dataSet, so later changes through
            // either reference affect one table.
            return table;
        }

        /// <summary>
        /// PlMarkテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたPlMarkテーブル</returns>
        protected DataTable CreatePlMarksTable(System.Data.DataSet dataSet)
        {
            // PlMarks has no AutoIncrement on its key, so the caller must set ID on every new row.
            // A row added with ID left null fails with NoNullAllowedException, and a repeated ID
            // raises a ConstraintException.
            DataTable table = dataSet.Tables.Add("PlMarks");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            // The primary key is set straight after ID is created, so the key exists before the
            // other five columns are added. Column order does not affect the key.
            table.PrimaryKey = new DataColumn[] { column };

            // MarkType
            column = table.Columns.Add("MarkType");
            // MarkType is a byte column. A value outside 0 to 255 cannot be converted, and the
            // assignment to the row is rejected.
            column.DataType = typeof(byte);

            // RefToPlayItemID
            column = table.Columns.Add("RefToPlayItemID");
            column.DataType = typeof(long);

            // MarkTimeStamp
            column = table.Columns.Add("MarkTimeStamp");
            // MarkTimeStamp and Duration are UInt64 columns. They accept the full unsigned 64-bit
            // range but reject negative values.
            column.DataType = typeof(ulong);

            // EntryEsPid
            column = table.Columns.Add("EntryEsPid");
            // EntryEsPid holds a 16-bit unsigned value, 0 to 65535.
            column.DataType = typeof(ushort);

            // Duration
            column = table.Columns.Add("Duration");
            column.DataType = typeof(ulong);

            // Column ordinals follow the order of the Add calls: ID is 0, MarkType 1, and so on up
            // to Duration at 5. Code that reads by index or ItemArray relies on this order.
            return table;
        }
        
        /// <summary>
        /// PlayItemsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたPlayItemsテーブル</returns>
        protected DataTable CreatePlayItemsTable(System.Data.DataSet dataSet)
        {
            // PlayItems has twelve columns. As in PlMarks, the ID key is not generated, so every
            // row needs a caller-chosen, distinct, non-null ID.
            DataTable table = dataSet.Tables.Add("PlayItems");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            // Setting PrimaryKey after Unique reuses the uniqueness rule on the same column, so
            // duplicate IDs raise one ConstraintException on Rows.Add.
            table.PrimaryKey = new DataColumn[] { column };

            // IsMultiAngle
            column = table.Columns.Add("IsMultiAngle");
            // IsMultiAngle is not part of any key, so it keeps AllowDBNull true and may stay
            // DBNull in a row.
            column.DataType = typeof(bool);

            // ConnectionCondition
            column = table.Columns.Add("ConnectionCondition");
            // ConnectionCondition and RefToStcID are byte columns, limited to 0 to 255.
            column.DataType = typeof(byte);

            // RefToStcID
            column = table.Columns.Add("RefToStcID");
            column.DataType = typeof(byte);

            // InTime
            column = table.Columns.Add("InTime");
            // InTime and OutTime are separate UInt64 columns. The table makes no check that
            // OutTime is at least InTime.
            column.DataType = typeof(ulong);

            // OutTime
            column = table.Columns.Add("OutTime");
            column.DataType = typeof(ulong);

            // UoMaskTableID
            column = table.Columns.Add("UoMaskTableID");
            // UoMaskTableID is an unconstrained long, the same as the other reference-like columns
            // here.
            column.DataType = typeof(long);

            // PlayItemRandomAccessFlag
            column = table.Columns.Add("PlayItemRandomAccessFlag");
            // PlayItemRandomAccessFlag is a bool column and may be true, false or DBNull.
            column.DataType = typeof(bool);

            // StillMode
            column = table.Columns.Add("StillMode");
            // StillMode is a byte and StillTime a ushort, 0 to 65535.
            column.DataType = typeof(byte);

            // StillTime
            column = table.Columns.Add("StillTime");
            column.DataType = typeof(ushort);

            // ClipInfoIDRef
            column = table.Columns.Add("ClipInfoIDRef");
            // ClipInfoIDRef uses the same name and type as in MultiAngle, Angles, SubPlayItem and
            // SubClipEntries, which lets code join these tables by value.
            column.DataType = typeof(long);

            // IsDifferentAudios
            column = table.Columns.Add("IsDifferentAudios");
            // IsDifferentAudios ends up at ordinal 11, the last column of this table.
            column.DataType = typeof(bool);

            // The table is returned empty. Rows are added elsewhere.
            return table;
        }

        /// <summary>
        /// MultiAngleBlocksテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたMultiAngleBlocksテーブル</returns>
        protected DataTable CreateMultiAngleBlocksTable(System.Data.DataSet dataSet)
        {
            // MultiAngleBlocks holds only a caller-assigned ID key and one flag.
            DataTable table = dataSet.Tables.Add("MultiAngleBlocks");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            // The single-column primary key lets Rows.Find look up a block by its ID.
            table.PrimaryKey = new DataColumn[] { column };

            // IsSeamlessAngleChange
            column = table.Columns.Add("IsSeamlessAngleChange");
            // IsSeamlessAngleChange is nullable, because only key columns are made non-null.
            column.DataType = typeof(bool);
            
            return table;
        }

        /// <summary>
        /// MultiAngleBlock参照テーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたMultiAngleBlock参照テーブル</returns>
        protected DataTable CreateAngleToMultiAngleBlockTable(System.Data.DataSet dataSet)
        {
            // AngleToMultiAngleBlock is keyed on AngleID alone, so each AngleID can appear in only
            // one row and therefore under only one OwnerID. One OwnerID may still own many rows.
            DataTable table = dataSet.Tables.Add("AngleToMultiAngleBlock");

            // AngleID
            DataColumn column = table.Columns.Add("AngleID");
            column.DataType = typeof(long);
            column.Unique = true;
            // AngleID is not auto-incremented here, so the caller supplies it on every row.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            // OwnerID is free, so several angles may point at the same block value.
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            // Order is an int outside any constraint. Two rows with the same OwnerID and the same
            // Order are both accepted, so any ordering is kept by the code that fills the table.
            column.DataType = typeof(int);
            
            return table;
        }

        /// <summary>
        /// Anglesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたAnglesテーブル</returns>
        protected DataTable CreateAnglesTable(System.Data.DataSet dataSet)
        {
            // Angles generates its own AngleID, unlike AngleToMultiAngleBlock where a column of
            // the same name must be supplied. The two counters are independent.
            DataTable table = dataSet.Tables.Add("Angles");

            // AngleID
            DataColumn column = table.Columns.Add("AngleID");
            column.DataType = typeof(long);
            column.Unique = true;
            // As in MultiAngle, AutoIncrement follows the type assignment, so generated values 0,
            // 1, 2 are Int64.
            column.AutoIncrement = true;
            table.PrimaryKey = new DataColumn[] { column };

            // RefToStcID
            column = table.Columns.Add("RefToStcID");
            // RefToStcID is a byte, the same as in PlayItems and SubPlayItem.
            column.DataType = typeof(byte);

            // ClipInfoIDRef
            column = table.Columns.Add("ClipInfoIDRef");
            // ClipInfoIDRef is unconstrained here too.
            column.DataType = typeof(long);
            
            // The key is set before the last two columns are added, and adding columns later does
            // not change it.
            return table;
        }

        /// <summary>
        /// LoopVideoStreamテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたLoopVideoStreamテーブル</returns>
        protected DataTable CreateLoopVideoStreamTable(System.Data.DataSet dataSet)
        {
            // LoopVideoStream is the first of six Loop tables built with the same twelve columns
            // in the same order. Each method builds its own columns, so a change to one layout is
            // not carried over to the others.
            DataTable table = dataSet.Tables.Add("LoopVideoStream");

            // PlayItemStreamInfID
            DataColumn column = table.Columns.Add("PlayItemStreamInfID");
            column.DataType = typeof(long);
            column.Unique = true;
            // PlayItemStreamInfID is unique and auto-increments from 0 but is not the primary key.
            // It still gets a distinct value on every added row, so it can serve as a row handle
            // next to the composite key.
            column.AutoIncrement = true;

            // Order
            DataColumn parentColumn = table.Columns.Add("Order");
            parentColumn.DataType = typeof(int);

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            // ParentObjectID and StreamPatentClipID are unconstrained long columns.
            column.DataType = typeof(long);

            // StreamPatentClipID
            column = table.Columns.Add("StreamPatentClipID");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            // StreamObjectType is an int while StreamEntryType below is a byte, so values over 255
            // fit only the first.
            column.DataType = typeof(int);

            // StreamObjectID
            column = table.Columns.Add("StreamObjectID");
            column.DataType = typeof(long);

            // StreamEntryType
            column = table.Columns.Add("StreamEntryType");
            column.DataType = typeof(byte);

            // RefToStreamPIDofMainClip
            column = table.Columns.Add("RefToStreamPIDofMainClip");
            // The four reference columns from here on are ushort, each limited to 0 to 65535.
            column.DataType = typeof(ushort);

            // RefToSubPathID
            column = table.Columns.Add("RefToSubPathID");
            column.DataType = typeof(ushort);

            // RefToSubClipEntryID
            column = table.Columns.Add("RefToSubClipEntryID");
            column.DataType = typeof(ushort);

            // RefToStreamPIDofSubClip
            column = table.Columns.Add("RefToStreamPIDofSubClip");
            column.DataType = typeof(ushort);

            // OwnerID
            DataColumn keyColumn = table.Columns.Add("OwnerID");
            keyColumn.DataType = typeof(long);

            // The composite primary key (Order, OwnerID) allows one row per Order value under each
            // owner. For example, OwnerID 5 with Orders 0 and 1 is allowed, but a second row with
            // OwnerID 5 and Order 1 raises a ConstraintException. Both columns become non-null,
            // and Rows.Find needs both values in this order.
            table.PrimaryKey = new DataColumn[] { parentColumn, keyColumn };
            return table;
        }

        /// <summary>
        /// LoopPrimaryAudioStreamテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたLoopPrimaryAudioStreamテーブル</returns>
        protected DataTable CreateLoopPrimaryAudioStreamTable(System.Data.DataSet dataSet)
        {
            // LoopPrimaryAudioStream repeats the LoopVideoStream layout column for column, with
            // its own auto-increment counter starting at 0.
            DataTable table = dataSet.Tables.Add("LoopPrimaryAudioStream");

            // PlayItemStreamInfID
            DataColumn column = table.Columns.Add("PlayItemStreamInfID");
            column.DataType = typeof(long);
            column.Unique = true;
            // The counter is per table, so the first row here gets PlayItemStreamInfID 0 even if
            // LoopVideoStream already holds rows.
            column.AutoIncrement = true;

            // Order
            DataColumn parentColumn = table.Columns.Add("Order");
            parentColumn.DataType = typeof(int);

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            column.DataType = typeof(long);

            // StreamPatentClipID
            column = table.Columns.Add("StreamPatentClipID");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            column.DataType = typeof(int);

            // StreamObjectID
            column = table.Columns.Add("StreamObjectID");
            column.DataType = typeof(long);

            // StreamEntryType
            column = table.Columns.Add("StreamEntryType");
            column.DataType = typeof(byte);

            // RefToStreamPIDofMainClip
            column = table.Columns.Add("RefToStreamPIDofMainClip");
            column.DataType = typeof(ushort);

            // RefToSubPathID
            column = table.Columns.Add("RefToSubPathID");
            column.DataType = typeof(ushort);

            // RefToSubClipEntryID
            column = table.Columns.Add("RefToSubClipEntryID");
            column.DataType = typeof(ushort);

            // RefToStreamPIDofSubClip
            column = table.Columns.Add("RefToStreamPIDofSubClip");
            column.DataType = typeof(ushort);

            // OwnerID
            DataColumn keyColumn = table.Columns.Add("OwnerID");
            keyColumn.DataType = typeof(long);

            // The same (Order, OwnerID) key applies here. Order must be non-null and distinct
            // within each OwnerID.
            table.PrimaryKey = new DataColumn[] { parentColumn, keyColumn };
            return table;
        }

        /// <summary>
        /// LoopPgTextStStreamテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたLoopPgTextStStreamテーブル</returns>
        protected DataTable CreateLoopPgTextStStreamTable(System.Data.DataSet dataSet)
        {
            // LoopPgTextStStream has the same twelve-column layout and composite key as the other
            // Loop tables.
            DataTable table = dataSet.Tables.Add("LoopPgTextStStream");

            // PlayItemStreamInfID
            DataColumn column = table.Columns.Add("PlayItemStreamInfID");
            column.DataType = typeof(long);
            column.Unique = true;
            // The auto-increment column is unique but may still be given an explicit value. A
            // duplicate of an existing value then raises a ConstraintException.
            column.AutoIncrement = true;

            // Order
            DataColumn parentColumn = table.Columns.Add("Order");
            parentColumn.DataType = typeof(int);

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            column.DataType = typeof(long);

            // StreamPatentClipID
            column = table.Columns.Add("StreamPatentClipID");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            column.DataType = typeof(int);

            // StreamObjectID
            column = table.Columns.Add("StreamObjectID");
            column.DataType = typeof(long);

            // StreamEntryType
            column = table.Columns.Add("StreamEntryType");
            column.DataType = typeof(byte);

            // RefToStreamPIDofMainClip
            column = table.Columns.Add("RefToStreamPIDofMainClip");
            column.DataType = typeof(ushort);

            // RefToSubPathID
            column = table.Columns.Add("RefToSubPathID");
            column.DataType = typeof(ushort);

            // RefToSubClipEntryID
            column = table.Columns.Add("RefToSubClipEntryID");
            column.DataType = typeof(ushort);

            // RefToStreamPIDofSubClip
            column = table.Columns.Add("RefToStreamPIDofSubClip");
            column.DataType = typeof(ushort);

            // OwnerID
            DataColumn keyColumn = table.Columns.Add("OwnerID");
            keyColumn.DataType = typeof(long);

            // The composite key is set only after all twelve columns exist. Both referenced
            // columns belong to this table, as PrimaryKey requires.
            table.PrimaryKey = new DataColumn[] { parentColumn, keyColumn };
            return table;
        }

        /// <summary>
        /// LoopIgStreamテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたLoopIgStreamテーブル</returns>
        protected DataTable CreateLoopIgStreamTable(System.Data.DataSet dataSet)
        {
            // LoopIgStream has the same Loop layout.
            DataTable table = dataSet.Tables.Add("LoopIgStream");

            // PlayItemStreamInfID
            DataColumn column = table.Columns.Add("PlayItemStreamInfID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;

            // Order
            DataColumn parentColumn = table.Columns.Add("Order");
            parentColumn.DataType = typeof(int);

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            column.DataType = typeof(long);

            // StreamPatentClipID
            column = table.Columns.Add("StreamPatentClipID");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            column.DataType = typeof(int);

            // StreamObjectID
            column = table.Columns.Add("StreamObjectID");
            column.DataType = typeof(long);

            // StreamEntryType
            column = table.Columns.Add("StreamEntryType");
            column.DataType = typeof(byte);

            // RefToStreamPIDofMainClip
            column = table.Columns.Add("RefToStreamPIDofMainClip");
            column.DataType = typeof(ushort);

            // RefToSubPathID
            column = table.Columns.Add("RefToSubPathID");
            column.DataType = typeof(ushort);

            // RefToSubClipEntryID
            column = table.Columns.Add("RefToSubClipEntryID");
            column.DataType = typeof(ushort);

            // RefToStreamPIDofSubClip
            column = table.Columns.Add("RefToStreamPIDofSubClip");
            column.DataType = typeof(ushort);

            // OwnerID
            DataColumn keyColumn = table.Columns.Add("OwnerID");
            keyColumn.DataType = typeof(long);

            // Rows here are keyed by (Order, OwnerID), so a second row for the same owner and
            // position is rejected.
            table.PrimaryKey = new DataColumn[] { parentColumn, keyColumn };
            return table;
        }

        /// <summary>
        /// LoopSecondaryAudioStreamテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたLoopSecondaryAudioStreamテーブル</returns>
        protected DataTable CreateLoopSecondaryAudioStreamTable(System.Data.DataSet dataSet)
        {
            // LoopSecondaryAudioStream has the same Loop layout.
            DataTable table = dataSet.Tables.Add("LoopSecondaryAudioStream");

            // PlayItemStreamInfID
            DataColumn column = table.Columns.Add("PlayItemStreamInfID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;

            // Order
            DataColumn parentColumn = table.Columns.Add("Order");
            parentColumn.DataType = typeof(int);

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            column.DataType = typeof(long);

            // StreamPatentClipID
            column = table.Columns.Add("StreamPatentClipID");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            column.DataType = typeof(int);

            // StreamObjectID
            column = table.Columns.Add("StreamObjectID");
            column.DataType = typeof(long);

            // StreamEntryType
            column = table.Columns.Add("StreamEntryType");
            column.DataType = typeof(byte);

            // RefToStreamPIDofMainClip
            column = table.Columns.Add("RefToStreamPIDofMainClip");
            column.DataType = typeof(ushort);

            // RefToSubPathID
            column = table.Columns.Add("RefToSubPathID");
            column.DataType = typeof(ushort);

            // RefToSubClipEntryID
            column = table.Columns.Add("RefToSubClipEntryID");
            column.DataType = typeof(ushort);

            // RefToStreamPIDofSubClip
            column = table.Columns.Add("RefToStreamPIDofSubClip");
            column.DataType = typeof(ushort);

            // OwnerID
            DataColumn keyColumn = table.Columns.Add("OwnerID");
            keyColumn.DataType = typeof(long);

            // The composite key makes Order and OwnerID non-null, so every row must set both
            // before Rows.Add.
            table.PrimaryKey = new DataColumn[] { parentColumn, keyColumn };
            return table;
        }

        /// <summary>
        /// LoopSecondaryVideoStreamテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたLoopSecondaryVideoStreamテーブル</returns>
        protected DataTable CreateLoopSecondaryVideoStreamTable(System.Data.DataSet dataSet)
        {
            // LoopSecondaryVideoStream is the last of the six tables with the Loop layout.
            DataTable table = dataSet.Tables.Add("LoopSecondaryVideoStream");

            // PlayItemStreamInfID
            DataColumn column = table.Columns.Add("PlayItemStreamInfID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;

            // Order
            DataColumn parentColumn = table.Columns.Add("Order");
            parentColumn.DataType = typeof(int);

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            column.DataType = typeof(long);

            // StreamPatentClipID
            column = table.Columns.Add("StreamPatentClipID");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            column.DataType = typeof(int);

            // StreamObjectID
            column = table.Columns.Add("StreamObjectID");
            column.DataType = typeof(long);

            // StreamEntryType
            column = table.Columns.Add("StreamEntryType");
            column.DataType = typeof(byte);

            // RefToStreamPIDofMainClip
            column = table.Columns.Add("RefToStreamPIDofMainClip");
            column.DataType = typeof(ushort);

            // RefToSubPathID
            column = table.Columns.Add("RefToSubPathID");
            column.DataType = typeof(ushort);

            // RefToSubClipEntryID
            column = table.Columns.Add("RefToSubClipEntryID");
            column.DataType = typeof(ushort);

            // RefToStreamPIDofSubClip
            column = table.Columns.Add("RefToStreamPIDofSubClip");
            column.DataType = typeof(ushort);

            // OwnerID
            DataColumn keyColumn = table.Columns.Add("OwnerID");
            keyColumn.DataType = typeof(long);

            // As in the other Loop tables, Rows.Find on this table takes new object[] { order,
            // ownerId }, in that order.
            table.PrimaryKey = new DataColumn[] { parentColumn, keyColumn };
            return table;
        }

        /// <summary>
        /// CombInfoSecAudioPriAudioテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたCombInfoSecAudioPriAudioテーブル</returns>
        protected DataTable CreateCombInfoSecAudioPriAudioTable(System.Data.DataSet dataSet)
        {
            // CombInfoSecAudioPriAudio is the first of three CombInfo tables with the same layout:
            // an auto-increment long ID, a ushort StreamIDRef and a long OwnerID.
            DataTable table = dataSet.Tables.Add("CombInfoSecAudioPriAudio");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;
            // Only ID is keyed, so one owner may list the same StreamIDRef more than once, and
            // nothing orders the rows.
            table.PrimaryKey = new DataColumn[] { column };

            // StreamIDRef
            column = table.Columns.Add("StreamIDRef");
            // StreamIDRef is a ushort, 0 to 65535.
            column.DataType = typeof(ushort);

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            return table;
        }

        /// <summary>
        /// CombInfoSecVideoSecAudioForPiPテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたCombInfoSecVideoSecAudioForPiPテーブル</returns>
        protected DataTable CreateCombInfoSecVideoSecAudioForPiPTable(System.Data.DataSet dataSet)
        {
            // CombInfoSecVideoSecAudioForPiP has the same three columns and the same generated ID
            // key.
            DataTable table = dataSet.Tables.Add("CombInfoSecVideoSecAudioForPiP");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;
            // Its generated IDs start again at 0, independent of the other CombInfo tables.
            table.PrimaryKey = new DataColumn[] { column };

            // StreamIDRef
            column = table.Columns.Add("StreamIDRef");
            column.DataType = typeof(ushort);

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            return table;
        }

        /// <summary>
        /// CombInfoSecVideoPGTextSTForPiPテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたCombInfoSecVideoPGTextSTForPiPテーブル</returns>
        protected DataTable CreateCombInfoSecVideoPGTextSTForPiPTable(System.Data.DataSet dataSet)
        {
            // CombInfoSecVideoPGTextSTForPiP has the same layout again.
            DataTable table = dataSet.Tables.Add("CombInfoSecVideoPGTextSTForPiP");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;
            // Rows for one owner are found by filtering OwnerID, because the key is the generated
            // ID only.
            table.PrimaryKey = new DataColumn[] { column };

            // StreamIDRef
            column = table.Columns.Add("StreamIDRef");
            column.DataType = typeof(ushort);

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            return table;
        }

        /// <summary>
        /// SubPathsテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSubPathsテーブル</returns>
        protected DataTable CreateSubPathsTable(System.Data.DataSet dataSet)
        {
            // SubPaths has a caller-assigned ID key, a byte type code and one flag.
            DataTable table = dataSet.Tables.Add("SubPaths");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            table.PrimaryKey = new DataColumn[] { column };

            // SubPathType
            column = table.Columns.Add("SubPathType");
            // SubPathType is a byte column.
            column.DataType = typeof(byte);

            // IsRepeatSubPath
            column = table.Columns.Add("IsRepeatSubPath");
            // IsRepeatSubPath is nullable, because it is not a key.
            column.DataType = typeof(bool);

            return table;
        }

        /// <summary>
        /// SubPlayItemToSubPathテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSubPlayItemToSubPathテーブル</returns>
        protected DataTable CreateSubPlayItemToSubPathTable(System.Data.DataSet dataSet)
        {
            // SubPlayItemToSubPath is keyed by a caller-assigned ID. OwnerID and Order are
            // unconstrained, so the table does not stop an owner from repeating an Order value.
            DataTable table = dataSet.Tables.Add("SubPlayItemToSubPath");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            // Order is a plain int, and sorting by it is left to readers of the table.
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// SubPlayItemテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSubPlayItemテーブル</returns>
        protected DataTable CreateSubPlayItemTable(System.Data.DataSet dataSet)
        {
            // SubPlayItem has nine columns with a caller-assigned ID key.
            DataTable table = dataSet.Tables.Add("SubPlayItem");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            table.PrimaryKey = new DataColumn[] { column };

            // IsMultiClipEntries
            column = table.Columns.Add("IsMultiClipEntries");
            // IsMultiClipEntries is a nullable bool.
            column.DataType = typeof(bool);

            // RefToStcID
            column = table.Columns.Add("RefToStcID");
            column.DataType = typeof(byte);

            // SubPlayItemInTime
            column = table.Columns.Add("SubPlayItemInTime");
            // SubPlayItemInTime and SubPlayItemOutTime are UInt64, with no ordering check between
            // them.
            column.DataType = typeof(ulong);

            // SubPlayItemOutTime
            column = table.Columns.Add("SubPlayItemOutTime");
            column.DataType = typeof(ulong);

            // SyncPlayItemId
            column = table.Columns.Add("SyncPlayItemId");
            // SyncPlayItemId is a long and SyncStartPtsOfPlayItem a UInt64.
            column.DataType = typeof(long);

            // SyncStartPtsOfPlayItem
            column = table.Columns.Add("SyncStartPtsOfPlayItem");
            column.DataType = typeof(ulong);

            // ClipInfoIDRef
            column = table.Columns.Add("ClipInfoIDRef");
            column.DataType = typeof(long);

            // SpConnectionCondtion
            column = table.Columns.Add("SpConnectionCondtion");
            // SpConnectionCondtion is a byte column, the last at ordinal 8.
            column.DataType = typeof(byte);

            return table;
        }

        /// <summary>
        /// SubClipEntryToSubPlayItemテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSubClipEntryToSubPlayItemテーブル</returns>
        protected DataTable CreateSubClipEntryToSubPlayItemTable(System.Data.DataSet dataSet)
        {
            // SubClipEntryToSubPlayItem mixes an auto-increment unique column with a separate
            // two-column primary key.
            DataTable table = dataSet.Tables.Add("SubClipEntryToSubPlayItem");

            // SubClipEntriesEntryID
            DataColumn column = table.Columns.Add("SubClipEntriesEntryID");
            column.DataType = typeof(long);
            column.Unique = true;
            // SubClipEntriesEntryID is generated from 0 in this table and is unique but not the
            // key. It does not read values from the SubClipEntries column of the same name.
            column.AutoIncrement = true;

            // SubClipEntryID
            DataColumn fromColumn = table.Columns.Add("SubClipEntryID");
            fromColumn.DataType = typeof(ushort);

            // OwnerID
            DataColumn toColumn = table.Columns.Add("OwnerID");
            toColumn.DataType = typeof(long);

            // The key is (OwnerID, SubClipEntryID), with OwnerID first. Each owner may list a
            // given SubClipEntryID once, and Rows.Find takes new object[] { ownerId,
            // subClipEntryId }.
            table.PrimaryKey = new DataColumn[] { toColumn, fromColumn };

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            // The columns are ordered SubClipEntriesEntryID, SubClipEntryID, OwnerID, Order, while
            // the key lists OwnerID before SubClipEntryID.
            return table;
        }

        /// <summary>
        /// SubClipEntriesテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSubClipEntriesテーブル</returns>
        protected DataTable CreateSubClipEntriesTable(System.Data.DataSet dataSet)
        {
            // In SubClipEntries the SubClipEntriesEntryID key must be supplied by the caller on
            // each row.
            DataTable table = dataSet.Tables.Add("SubClipEntries");

            // SubClipEntriesEntryID
            DataColumn column = table.Columns.Add("SubClipEntriesEntryID");
            column.DataType = typeof(long);
            column.Unique = true;
            table.PrimaryKey = new DataColumn[] { column };

            // RefToStcID
            column = table.Columns.Add("RefToStcID");
            // RefToStcID is a byte and ClipInfoIDRef a long, matching the other tables that carry
            // them.
            column.DataType = typeof(byte);

            // ClipInfoIDRef
            column = table.Columns.Add("ClipInfoIDRef");
            column.DataType = typeof(long);

            // OwnerID
            column = table.Columns.Add("OwnerID");
            // OwnerID is unconstrained.
            column.DataType = typeof(long);

            return table;
        }

        /// <summary>
        /// ClipInfosテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたClipInfosテーブル</returns>
        protected DataTable CreateClipInfosTable(System.Data.DataSet dataSet)
        {
            // ClipInfos has seven columns with a caller-assigned ID key. Several other tables
            // carry values in columns named ClipInfoIDRef.
            DataTable table = dataSet.Tables.Add("ClipInfos");

            // ID
            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            table.PrimaryKey = new DataColumn[] { column };

            // TsUpdateFlag
            column = table.Columns.Add("TsUpdateFlag");
            // TsUpdateFlag is a nullable bool.
            column.DataType = typeof(bool);

            // ApplicationType
            column = table.Columns.Add("ApplicationType");
            // ApplicationType is an int, TsRecordingRate and ExtensionDataIdRef are longs.
            column.DataType = typeof(int);

            // TsRecordingRate
            column = table.Columns.Add("TsRecordingRate");
            column.DataType = typeof(long);

            // ExtensionDataIdRef
            column = table.Columns.Add("ExtensionDataIdRef");
            column.DataType = typeof(long);

            // BDSystemUseDescriptor
            column = table.Columns.Add("BDSystemUseDescriptor");
            // BDSystemUseDescriptor holds the whole value as one byte array per row. No length is
            // enforced and the value may be DBNull.
            column.DataType = typeof(byte[]);

            // IsUsedContent
            column = table.Columns.Add("IsUsedContent");
            // IsUsedContent is the last column, a nullable bool.
            column.DataType = typeof(bool);

            return table;
        }

        /// <summary>
        /// RefPlayItemInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたRefPlayItemInfoテーブル</returns>
        protected DataTable CreateRefPlayItemInfoTable(System.Data.DataSet dataSet)
        {
            // RefPlayItemInfo generates its own key. OwnerID, PlayListId and PlayItemId are plain
            // longs, so the same reference triple may appear in several rows.
            DataTable table = dataSet.Tables.Add("RefPlayItemInfo");
            
            // RefPlayItemInfoID
            DataColumn column = table.Columns.Add("RefPlayItemInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;
            // RefPlayItemInfoID starts at 0 and increases by 1 for each added row.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // PlayListId
            column = table.Columns.Add("PlayListId");
            column.DataType = typeof(long);

            // PlayItemId
            column = table.Columns.Add("PlayItemId");
            column.DataType = typeof(long);

            // AngleID
            column = table.Columns.Add("AngleID");
            // AngleID is an int in this table.
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// RefSubPlayItemInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたRefSubPlayItemInfoテーブル</returns>
        protected DataTable CreateRefSubPlayItemInfoTable(System.Data.DataSet dataSet)
        {
            // RefSubPlayItemInfo mirrors RefPlayItemInfo but refers through SubPathId and
            // SubPlayItemId.
            DataTable table = dataSet.Tables.Add("RefSubPlayItemInfo");
            
            // RefSubPlayItemInfoID
            DataColumn column = table.Columns.Add("RefSubPlayItemInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;
            // The generated key is the only constraint, so duplicate references are stored as
            // separate rows.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // PlayListId
            column = table.Columns.Add("PlayListId");
            column.DataType = typeof(long);

            // SubPathId
            column = table.Columns.Add("SubPathId");
            // SubPathId and SubPlayItemId are longs.
            column.DataType = typeof(long);

            // SubPlayItemId
            column = table.Columns.Add("SubPlayItemId");
            column.DataType = typeof(long);

            return table;
        }

        /// <summary>
        /// ClipStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたClipStreamInfoテーブル</returns>
        protected DataTable CreateClipStreamInfoTable(System.Data.DataSet dataSet)
        {
            // ClipStreamInfo generates StreamInfoID from 0.
            DataTable table = dataSet.Tables.Add("ClipStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            column.AutoIncrement = true;
            // The primary key makes StreamInfoID non-null, but AutoIncrement fills it when the
            // caller leaves it unset.
            table.PrimaryKey = new DataColumn[] { column };

            // ParentObjectID
            column = table.Columns.Add("ParentObjectID");
            column.DataType = typeof(long);

            // ClipStreamType
            column = table.Columns.Add("ClipStreamType");
            // ClipStreamType, StreamAssetId and StreamObjectType are all long columns with no
            // range or set checks.
            column.DataType = typeof(long);

            // StreamAssetId
            column = table.Columns.Add("StreamAssetId");
            column.DataType = typeof(long);

            // StreamObjectType
            column = table.Columns.Add("StreamObjectType");
            column.DataType = typeof(long);

                    // Offset
            column = table.Columns.Add("Offset");
            // Offset, Duration and OffsetFromVideo are UInt64 columns, so negative values are
            // rejected.
            column.DataType = typeof(ulong);

            // Duration
            column = table.Columns.Add("Duration");
            column.DataType = typeof(ulong);

            // OffsetFromVideo
            column = table.Columns.Add("OffsetFromVideo");
            column.DataType = typeof(ulong);

            return table;
        }

        /// <summary>
        /// VideoStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたVideoStreamInfoテーブル</returns>
        protected DataTable CreateVideoStreamInfoTable(System.Data.DataSet dataSet)
        {
            // VideoStreamInfo is the first of seven StreamInfo tables that share one layout: a
            // caller-assigned StreamInfoID key, OwnerID and Order.
            DataTable table = dataSet.Tables.Add("VideoStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // StreamInfoID is not auto-incremented here, unlike in ClipStreamInfo, so each row
            // must carry an explicit, distinct, non-null value.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            // Order is outside any constraint, so duplicate or missing positions for an owner are
            // accepted.
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// PrimaryAudioStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたPrimaryAudioStreamInfoテーブル</returns>
        protected DataTable CreatePrimaryAudioStreamInfoTable(System.Data.DataSet dataSet)
        {
            // PrimaryAudioStreamInfo has the same three-column StreamInfo layout.
            DataTable table = dataSet.Tables.Add("PrimaryAudioStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // Its StreamInfoID key is checked only within this table. The same value may also
            // appear in the other six StreamInfo tables.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// PGStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたPGStreamInfoテーブル</returns>
        protected DataTable CreatePGStreamInfoTable(System.Data.DataSet dataSet)
        {
            // PGStreamInfo has the same StreamInfo layout.
            DataTable table = dataSet.Tables.Add("PGStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // A repeated StreamInfoID here raises a ConstraintException on Rows.Add.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// IGStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたIGStreamInfoテーブル</returns>
        protected DataTable CreateIGStreamInfoTable(System.Data.DataSet dataSet)
        {
            // IGStreamInfo has the same StreamInfo layout.
            DataTable table = dataSet.Tables.Add("IGStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // Rows.Find with one long StreamInfoID returns the row or null.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// TextSTStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたTextSTStreamInfoテーブル</returns>
        protected DataTable CreateTextSTStreamInfoTable(System.Data.DataSet dataSet)
        {
            // TextSTStreamInfo has the same StreamInfo layout.
            DataTable table = dataSet.Tables.Add("TextSTStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // The key column is set before OwnerID and Order are added, so it sits at ordinal 0.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// SecondaryAudioStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSecondaryAudioStreamInfoテーブル</returns>
        protected DataTable CreateSecondaryAudioStreamInfoTable(System.Data.DataSet dataSet)
        {
            // SecondaryAudioStreamInfo has the same StreamInfo layout.
            DataTable table = dataSet.Tables.Add("SecondaryAudioStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // As elsewhere in this group, the key is caller-assigned and non-null.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            return table;
        }

        /// <summary>
        /// SecondaryVideoStreamInfoテーブルを作成する
        /// </summary>
        /// <param name="dataSet">追加先データセット</param>
        /// <returns>作成されたSecondaryVideoStreamInfoテーブル</returns>
        protected DataTable CreateSecondaryVideoStreamInfoTable(System.Data.DataSet dataSet)
        {
            // SecondaryVideoStreamInfo is the last of the seven StreamInfo tables.
            DataTable table = dataSet.Tables.Add("SecondaryVideoStreamInfo");

            // StreamInfoID
            DataColumn column = table.Columns.Add("StreamInfoID");
            column.DataType = typeof(long);
            column.Unique = true;
            // Its key behaves like the other StreamInfo keys: unique within the table and supplied
            // by the caller.
            table.PrimaryKey = new DataColumn[] { column };

            // OwnerID
            column = table.Columns.Add("OwnerID");
            column.DataType = typeof(long);

            // Order
            column = table.Columns.Add("Order");
            column.DataType = typeof(int);

            return table;
        }


        /// <summary>
        /// CoeffsTableを作成する。
        /// </summary>
        /// <param name="dataSet">追加先データセット。</param>
        /// <returns>CoeffsTableテーブル。</returns>
        protected DataTable CreateCoeffsTable(System.Data.DataSet dataSet)
        {
            // CoeffsTable holds only a caller-assigned long ID key and no other columns.
            DataTable table = dataSet.Tables.Add("CoeffsTable");

            DataColumn column = table.Columns.Add("ID");
            column.DataType = typeof(long);
            column.Unique = true;
            // Because ID is the only column and is the key, each row is just a distinct non-null
            // ID.
            table.PrimaryKey = new DataColumn[] { column };

            // The table is returned with one column and no rows.
            return table;
        }


        /// <summary>
        /// CoeffEntriesTableを作成する。
        /// </summary>
        /// <param name="dataSet">追加先データセット。</param>
        /// <returns>CoeffEntriesTableテーブル。</returns>
        protected DataTable CreateCoeffEntriesTable(System.Data.DataSet dataSet)
        {
            // CoeffEntriesTable generates CoeffEntryID from 0 and adds RefToStreamIndex, OwnerID
            // and Order as unconstrained columns.
            DataTable table = dataSet.Tables.Add("CoeffEntriesTable");

            DataColumn column = table.Columns.Add("CoeffEntryID");
            column.DataType = typeof(long);
            column.Unique = true;
            // The type is set before AutoIncrement, so generated values stay Int64.
            column.AutoIncrement = true;
            table.PrimaryKey = new DataColumn[] { column };

            // RefToStreamIndex is a byte column, 0 to 255.
            column = table.Columns.Add("RefToStreamIndex");
            column.DataType = typeof(byte);

            // OwnerID
			column = table.Columns.Add("OwnerID");
			// OwnerID and Order carry no constraint, so one owner may have several entries with
			// the same Order.
			column.DataType = typeof(long);

			// Order
			column = table.Columns.Add("Order");
			// Order is an int column.
			column.DataType = typeof(int);

            // Column ordinals here are CoeffEntryID 0, RefToStreamIndex 1, OwnerID 2 and Order 3.
            return table;
        }


        /// <summary>
        /// CoeffInfosTableを作成する。
        /// </summary>
        /// <param name="dataSet">追加先データセット。</param>
        /// <returns>CoeffInfosTableテーブル。</returns>
        protected DataTable CreateCoeffInfosTable(System.Data.DataSet dataSet)
        {
            // CoeffInfosTable generates CoeffInfoID from 0 and stores four byte fields plus
            // OwnerID and Order.
            DataTable table = dataSet.Tables.Add("CoeffInfosTable");

            DataColumn column = table.Columns.Add("CoeffInfoID");
			column.DataType = typeof(long);
            column.Unique = true;        
			// The type is set before AutoIncrement, so generated values stay Int64.
			column.AutoIncrement = true;
			table.PrimaryKey = new DataColumn[] { column };

            // MixPhaseLeft, MixPhaseRight, DownMixCoeffLeft and DownMixCoeffRight are byte
            // columns, each limited to 0 to 255 and nullable.
            column = table.Columns.Add("MixPhaseLeft");
			column.DataType = typeof(byte);

			column = table.Columns.Add("MixPhaseRight");
			column.DataType = typeof(byte);

			column = table.Columns.Add("DownMixCoeffLeft");
			column.DataType = typeof(byte);

			column = table.Columns.Add("DownMixCoeffRight");
			column.DataType = typeof(byte);

            // OwnerID
			column = table.Columns.Add("OwnerID");
			// OwnerID is an unconstrained long.
			column.DataType = typeof(long);

			// Order
			column = table.Columns.Add("Order");
			// Order is an unconstrained int, so ordering within an owner depends on the code
			// filling the table.
			column.DataType = typeof(int);

            // The six columns are returned in Add order, with CoeffInfoID at ordinal 0.
            return table;
        }

        #endregion        
    }
}
