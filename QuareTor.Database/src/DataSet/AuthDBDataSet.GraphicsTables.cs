/*
 * Builds the in-memory schema for a family of graphics tables inside a DataSet the caller
 * supplies. Each protected method adds one table under a fixed name, gives its columns CLR types,
 * makes one Int64 column the primary key, and returns the table, which already belongs to that
 * DataSet. Most tables take one of two shapes. Entity tables hold narrow unsigned scalars plus
 * unconstrained Int64 reference columns, while link tables pair an ID key with an ArrayList column
 * named ChildIdList. No method adds a DataRelation or ForeignKeyConstraint, so call order does not
 * matter and the DataSet checks no reference between tables. Because the names are fixed, each
 * method succeeds only once per DataSet; a repeat call throws DuplicateNameException.
 */
using System;
using System.Data;
using System.Collections;

namespace QuareTor.Database.DataSet
{
    /// <summary>
    /// 著作DB用データセットクラス
    /// </summary>
    public partial class AuthDBDataSet : IAuthDBDataSet
    {  
        #region SQLFact用データテーブル作成メソッド
        /// <summary>
        /// Graphicsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateGraphicsTable(System.Data.DataSet dataSet)
        {
            // Graphicsテーブル定義
            DataTable graphicsTable = dataSet.Tables.Add("Graphics");

            // ID
            DataColumn idColumn = graphicsTable.Columns.Add("ID");
            // Columns.Add(name) creates a string column, so the type is switched to Int64 here.
            // That works only because the table is brand new and empty; DataType cannot be changed
            // once the column holds data.
            idColumn.DataType = typeof(Int64);
            // Unique attaches a UniqueConstraint, so adding a second row whose ID equals an
            // existing one throws ConstraintException at the moment the row is added, not later
            // when it is saved.
            idColumn.Unique = true;
            // Making ID the primary key also sets AllowDBNull to false and enables Rows.Find. For
            // example, graphicsTable.Rows.Find(5L) returns the row keyed 5 or null. Without a
            // primary key, Find throws MissingPrimaryKeyException.
            graphicsTable.PrimaryKey = new DataColumn[] { idColumn };

            // IsrcID
            DataColumn isrcidColumn = graphicsTable.Columns.Add("IsrcID");
            // IsrcID carries no constraint, so several Graphics rows may share one value and it
            // may stay DBNull, which is every column's default value when a row is created without
            // it.
            isrcidColumn.DataType = typeof(Int64);

            // LanguageCode
            DataColumn languageCodeColumn = graphicsTable.Columns.Add("LanguageCode");
            // String columns keep the default MaxLength of -1, so no length limit is applied to
            // LanguageCode or MuiFile.
            languageCodeColumn.DataType = typeof(String);

            // MuiFile
            DataColumn muiFileColumn = graphicsTable.Columns.Add("MuiFile");
            muiFileColumn.DataType = typeof(String);

            //videowidth
            DataColumn videoWidthColumn = graphicsTable.Columns.Add("VideoWidth");
            // UInt16 limits the width to 0..65535. A value such as 1920 is stored as is, while -1
            // or 70000 makes the assignment throw an ArgumentException that names this column.
            videoWidthColumn.DataType = typeof(UInt16);

            //VideoHeight
            DataColumn VideoHeightColumn = graphicsTable.Columns.Add("VideoHeight");
            VideoHeightColumn.DataType = typeof(UInt16);

            //VideoFrameRate
            DataColumn VideoFrameRateColumn = graphicsTable.Columns.Add("VideoFrameRate");
            // Byte holds 0..255 only; assigning 256 or a negative number fails at assignment
            // rather than wrapping around.
            VideoFrameRateColumn.DataType = typeof(Byte);

            //VideoDrop
            DataColumn VideoDropColumn = graphicsTable.Columns.Add("VideoDrop");
            // bool here and Boolean on the next column are aliases of the same System.Boolean
            // type, so VideoDrop and IsCreateAUMap behave identically.
            VideoDropColumn.DataType = typeof(bool);

            // IsCreateAUMap
            DataColumn isCreateAUMapColumn = graphicsTable.Columns.Add("IsCreateAUMap");
            isCreateAUMapColumn.DataType = typeof(Boolean);

            // ImportFilePath
            DataColumn importFilePathColumn = graphicsTable.Columns.Add("ImportFilePath");
            // Like the other string columns in this table, ImportFilePath is stored as given;
            // nothing here checks it against the file system.
            importFilePathColumn.DataType = typeof(String);

            // The returned table is the same instance now in dataSet.Tables, so callers must not
            // add it to a DataSet again, because a DataTable can belong to only one DataSet.
            return graphicsTable;
        }
        
        /// <summary>
        /// IGsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGsTable(System.Data.DataSet dataSet)
        {
            // IGsテーブル定義
            DataTable igsTable = dataSet.Tables.Add("IGs");

            // ID
            DataColumn idColumn = igsTable.Columns.Add("ID");
            // IGs uses the same key pattern as Graphics: a string column converted to Int64 before
            // any row exists.
            idColumn.DataType = typeof(Int64);
            // The unique constraint rejects a repeated ID as soon as the row is added.
            idColumn.Unique = true;
            // With ID as the single-column key, IG stream rows can be fetched with Rows.Find and
            // an Int64 ID.
            igsTable.PrimaryKey = new DataColumn[] { idColumn };

            // ApInterval
            DataColumn apIntervalColumn = igsTable.Columns.Add("ApInterval");
            // UInt64 spans 0..18446744073709551615, so ApInterval cannot hold a negative value.
            apIntervalColumn.DataType = typeof(UInt64);

            // BitRateAdjustment
            DataColumn streamModelColumn = igsTable.Columns.Add("BitRateAdjustment");
            // Single keeps about seven significant digits, so a BitRateAdjustment such as
            // 1.23456789 is stored rounded to roughly 1.234568.
            streamModelColumn.DataType = typeof(Single);

            // The IGs table is returned after it has already been registered in the caller's
            // DataSet.
            return igsTable;
        }



        /// <summary>
        /// IGEpochToIGテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGEpochToIGTable(System.Data.DataSet dataSet)
        {
            // IGEpochToIGテーブル定義
            DataTable igEpochToIGTable = dataSet.Tables.Add("IGEpochToIG");

            // ID
            DataColumn idColumn = igEpochToIGTable.Columns.Add("ID");
            // Link-table shape: the Int64 key comes first, so it takes column ordinal 0 and
            // ChildIdList takes ordinal 1. Code that reads cells by index depends on this order.
            idColumn.DataType = typeof(Int64);
            // Each ID may own at most one ChildIdList row, because a duplicate ID is rejected as a
            // constraint violation.
            idColumn.Unique = true;
            // Primary key on ID, which also forbids DBNull in that column.
            igEpochToIGTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igEpochToIGTable.Columns.Add("ChildIdList");
            // DataColumn accepts any CLR type, so each cell holds an ArrayList object. A new row's
            // cell is DBNull until a list is assigned, so readers must test IsNull before casting
            // to ArrayList.
            childIdListColumn.DataType = typeof(ArrayList);

            // Only two columns exist, ID and ChildIdList; no relation ties ChildIdList entries to
            // IDs in other tables.
            return igEpochToIGTable;
        }

        /// <summary>
        /// IGEpochsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGEpochsTable(System.Data.DataSet dataSet)
        {
            // IGEpochsテーブル定義
            DataTable igEpochsTable = dataSet.Tables.Add("IGEpochs");

            // ID
            DataColumn idColumn = igEpochsTable.Columns.Add("ID");
            // IGEpochs defines nothing but its key column.
            idColumn.DataType = typeof(Int64);
            // The unique flag keeps each epoch ID to a single row.
            idColumn.Unique = true;
            // Because the key is the only column, a row here only records that an ID exists; any
            // further data for it lives in other tables.
            igEpochsTable.PrimaryKey = new DataColumn[] { idColumn };

            // The IGEpochs table is returned with a single column.
            return igEpochsTable;
        }

        /// <summary>
        /// IGDisplaySetToIGEpochテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGDisplaySetToIGEpochTable(System.Data.DataSet dataSet)
        {
            // IGDisplaySetToIGEpochテーブル定義
            DataTable igDisplaySetToIGEpochTable = dataSet.Tables.Add("IGDisplaySetToIGEpoch");

            // ID
            DataColumn idColumn = igDisplaySetToIGEpochTable.Columns.Add("ID");
            // Same link-table key as IGEpochToIG, typed Int64 before any data is added.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // The primary key makes each ID map to exactly one row, and so to one ChildIdList.
            igDisplaySetToIGEpochTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igDisplaySetToIGEpochTable.Columns.Add("ChildIdList");
            // ChildIdList is an ArrayList, so entry types are not checked: any object can be put
            // in the list without an error from the DataSet.
            childIdListColumn.DataType = typeof(ArrayList);

            // The returned table's name is IGDisplaySetToIGEpoch, which is the exact string
            // lookups by name must use.
            return igDisplaySetToIGEpochTable;
        }

        /// <summary>
        /// IGDisplaySetsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGDisplaySetsTable(System.Data.DataSet dataSet)
        {
            // IGDisplaySetsテーブル定義
            DataTable igDisplaySetsTable = dataSet.Tables.Add("IGDisplaySets");

            // ID
            DataColumn idColumn = igDisplaySetsTable.Columns.Add("ID");
            // IGDisplaySets is an entity table: an Int64 key followed by typed scalar columns.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Key on ID; the other seven columns accept DBNull and duplicate values.
            igDisplaySetsTable.PrimaryKey = new DataColumn[] { idColumn };

            // StreamModel
            DataColumn streamModelColumn = igDisplaySetsTable.Columns.Add("StreamModel");
            // StreamModel fits in a Byte, 0..255.
            streamModelColumn.DataType = typeof(Byte);

            // UserInterfaceModel
            DataColumn userInterfaceModelColumn = igDisplaySetsTable.Columns.Add("UserInterfaceModel");
            // UserInterfaceModel is also a Byte; values above 255 are rejected at assignment.
            userInterfaceModelColumn.DataType = typeof(Byte);

            // CompositionTimeOutPts
            DataColumn compositionTimeOutPtsColumn = igDisplaySetsTable.Columns.Add("CompositionTimeOutPts");
            // CompositionTimeOutPts is UInt64, the same type as Pts below, so the two can be
            // compared without conversion.
            compositionTimeOutPtsColumn.DataType = typeof(UInt64);

            // SelectionTimeOutPts
            DataColumn selectionTimeOutPtsColumn = igDisplaySetsTable.Columns.Add("SelectionTimeOutPts");
            // SelectionTimeOutPts shares the UInt64 type; nothing in the schema enforces any
            // ordering between the timeout values and Pts.
            selectionTimeOutPtsColumn.DataType = typeof(UInt64);

            // UserTimeoutDuration
            DataColumn userTimeoutDurationColumn = igDisplaySetsTable.Columns.Add("UserTimeoutDuration");
            // UInt32 gives UserTimeoutDuration a range of 0..4294967295, narrower than the UInt64
            // PTS columns around it.
            userTimeoutDurationColumn.DataType = typeof(UInt32);
            

            // EpochFlag
            DataColumn epochFlagColumn = igDisplaySetsTable.Columns.Add("EpochFlag");
            // EpochFlag is a Byte rather than a Boolean, so it can carry values other than 0 and
            // 1.
            epochFlagColumn.DataType = typeof(Byte);

            // Pts
            DataColumn ptsColumn = igDisplaySetsTable.Columns.Add("Pts");
            // Pts is UInt64 and unconstrained, so several display sets may share the same Pts.
            ptsColumn.DataType = typeof(UInt64);

            // Returns IGDisplaySets with eight columns: the key plus seven scalars.
            return igDisplaySetsTable;
        }

        /// <summary>
        /// IGPageToIGDisplaySetテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGPageToIGDisplaySetTable(System.Data.DataSet dataSet)
        {
            // IGPageToIGDisplaySetテーブル定義
            DataTable igPageToIGDisplaySetTable = dataSet.Tables.Add("IGPageToIGDisplaySet");

            // ID
            DataColumn idColumn = igPageToIGDisplaySetTable.Columns.Add("ID");
            // Key column for the IGPageToIGDisplaySet link table.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // One row per ID, enforced both by the unique flag and by the primary key.
            igPageToIGDisplaySetTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igPageToIGDisplaySetTable.Columns.Add("ChildIdList");
            // The list column starts as DBNull in each new row, not as an empty ArrayList.
            childIdListColumn.DataType = typeof(ArrayList);

            // The link table is returned already attached to the caller's DataSet.
            return igPageToIGDisplaySetTable;
        }

        /// <summary>
        /// IGPGWindowToParentテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGPGWindowToParentTable(System.Data.DataSet dataSet)
        {
            // IGPGWindowToParentテーブル定義
            DataTable igPGWindowToParentTable = dataSet.Tables.Add("IGPGWindowToParent");

            // ID
            DataColumn idColumn = igPGWindowToParentTable.Columns.Add("ID");
            // Int64 key for IGPGWindowToParent, set before the table has any rows.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // The primary key forbids a missing ID and allows Rows.Find lookups by parent ID
            // value.
            igPGWindowToParentTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igPGWindowToParentTable.Columns.Add("ChildIdList");
            // Children are kept as one ArrayList per row, not as one row per child, so adding a
            // child means changing the list in an existing row.
            childIdListColumn.DataType = typeof(ArrayList);

            // The IGPGWindowToParent table is returned.
            return igPGWindowToParentTable;
        }
        
        /// <summary>
        /// IGPGPaletteToParentテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGPGPaletteToParentTable(System.Data.DataSet dataSet)
        {
            // IGPGPaletteToParentテーブル定義
            DataTable igPGPaletteToParentTable = dataSet.Tables.Add("IGPGPaletteToParent");

            // ID
            DataColumn idColumn = igPGPaletteToParentTable.Columns.Add("ID");
            // Int64 key for IGPGPaletteToParent.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // A second row with an existing ID throws ConstraintException when it is added.
            igPGPaletteToParentTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igPGPaletteToParentTable.Columns.Add("ChildIdList");
            // Same ChildIdList pattern as the window link table above.
            childIdListColumn.DataType = typeof(ArrayList);

            // The IGPGPaletteToParent table is returned.
            return igPGPaletteToParentTable;
        }
        
        /// <summary>
        /// IGPagesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGPagesTable(System.Data.DataSet dataSet)
        {
            // IGPagesテーブル定義
            DataTable igPagesTable = dataSet.Tables.Add("IGPages");

            // ID
            DataColumn idColumn = igPagesTable.Columns.Add("ID");
            // IGPages key column, Int64 like every other key in this set of tables.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID; PageID below is a separate, unconstrained Byte.
            igPagesTable.PrimaryKey = new DataColumn[] { idColumn };

            // PageID
            DataColumn pageIDColumn = igPagesTable.Columns.Add("PageID");
            // PageID is a Byte with no unique constraint, so two IGPages rows may carry the same
            // PageID, for example 0, while their ID keys differ.
            pageIDColumn.DataType = typeof(Byte);

            // PageVersionNumber
            DataColumn pageVersionNumberColumn = igPagesTable.Columns.Add("PageVersionNumber");
            // PageVersionNumber holds 0..255.
            pageVersionNumberColumn.DataType = typeof(Byte);

            // UoMaskTableID
            DataColumn uoMaskTableIDColumn = igPagesTable.Columns.Add("UoMaskTableID");
            // This and the other IDRef columns below are Int64 to match the ID key type, but no
            // foreign key checks that the referenced row exists.
            uoMaskTableIDColumn.DataType = typeof(Int64);

            // InEffectIDRef
            DataColumn inEffectIDRefColumn = igPagesTable.Columns.Add("InEffectIDRef");
            // InEffectIDRef may be DBNull, since AllowDBNull stays at its default of true.
            inEffectIDRefColumn.DataType = typeof(Int64);

            // OutEffectIDRef
            DataColumn outEffectIDRefColumn = igPagesTable.Columns.Add("OutEffectIDRef");
            // OutEffectIDRef is typed like InEffectIDRef; the two are independent columns with no
            // constraint between them.
            outEffectIDRefColumn.DataType = typeof(Int64);

            // AnimationFrameRateCode
            DataColumn animationFrameRateCodeColumn = igPagesTable.Columns.Add("AnimationFrameRateCode");
            // AnimationFrameRateCode is a one-byte code, not a rate; the schema does not say how
            // it maps to a rate.
            animationFrameRateCodeColumn.DataType = typeof(Byte);

            // DefaultSelectedButtonIDRef
            DataColumn defaultSelectedButtonIDRefColumn = igPagesTable.Columns.Add("DefaultSelectedButtonIDRef");
            // DefaultSelectedButtonIDRef is Int64 and unconstrained.
            defaultSelectedButtonIDRefColumn.DataType = typeof(Int64);

            // DefaultActivatedButtonState
            DataColumn defaultActivatedButtonStateColumn = igPagesTable.Columns.Add("DefaultActivatedButtonState");
            // DefaultActivatedButtonState is Int32, the only signed 32-bit column in IGPages, so
            // it can hold negative values.
            defaultActivatedButtonStateColumn.DataType = typeof(Int32);

            // DefaultActivatedButtonIDRef
            DataColumn defaultActivatedButtonIDRefColumn = igPagesTable.Columns.Add("DefaultActivatedButtonIDRef");
            // DefaultActivatedButtonIDRef is Int64, like the other references in this table.
            defaultActivatedButtonIDRefColumn.DataType = typeof(Int64);

            // PaletteIDRef
            DataColumn paletteIDRefColumn = igPagesTable.Columns.Add("PaletteIDRef");
            // PaletteIDRef has the same Int64 type as the key column of IGPGPalettes, but the
            // schema does not link the two.
            paletteIDRefColumn.DataType = typeof(Int64);

            // Returns IGPages with eleven columns.
            return igPagesTable;
        }

       
 

        
        /// <summary>
        /// IGBackColorInfosテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateBackColorInfosTable(System.Data.DataSet dataSet)
        {
            // BackColorInfosテーブル定義
            DataTable igBackColorInfosTable = dataSet.Tables.Add("BackColorInfosTable");

            // ID
            DataColumn idColumn = igBackColorInfosTable.Columns.Add("ID");
            // This table is registered as "BackColorInfosTable", so Tables["BackColorInfos"] would
            // not find it; lookups must use the exact registered string.
            idColumn.DataType = typeof(Int64);
            // Unique ID per back colour info row.
            idColumn.Unique = true;
            // The primary key enables Rows.Find on ID.
            igBackColorInfosTable.PrimaryKey = new DataColumn[] { idColumn };

            //Image
            DataColumn IGImageColumn = igBackColorInfosTable.Columns.Add("ImageRef");
            // ImageRef and VideoRef are two separate nullable Int64 columns; the schema allows
            // both, either or neither to be set in a row.
            IGImageColumn.DataType = typeof(Int64);

            //Video
            DataColumn VideoColumn = igBackColorInfosTable.Columns.Add("VideoRef");
            // VideoRef is also unconstrained.
            VideoColumn.DataType = typeof(Int64);

            //SetPTS
            DataColumn SetPtsColumn = igBackColorInfosTable.Columns.Add("SetPTS");
            // SetPTS is UInt64 like the other PTS columns in these tables.
            SetPtsColumn.DataType = typeof(UInt64);

            //YuvPaletteInfo
            DataColumn YpUpdataColumn = igBackColorInfosTable.Columns.Add("YuvPaletteInfo");
            // A Byte[] column holds a whole array per cell. A row may hold DBNull or an array of
            // any length, because no size is enforced here.
            YpUpdataColumn.DataType = typeof(Byte[]);

            // Returns the table registered as BackColorInfosTable.
            return igBackColorInfosTable;
        }

        /// <summary>
        /// IGBogToIGPageテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGBogToIGPageTable(System.Data.DataSet dataSet)
        {
            // IGBogToIGPageテーブル定義
            DataTable igBogToIGPageTable = dataSet.Tables.Add("IGBogToIGPage");

            // ID
            DataColumn idColumn = igBogToIGPageTable.Columns.Add("ID");
            // Int64 key for IGBogToIGPage.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // The primary key on ID keeps one ChildIdList per ID.
            igBogToIGPageTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igBogToIGPageTable.Columns.Add("ChildIdList");
            // Same ArrayList child-list pattern as the other link tables.
            childIdListColumn.DataType = typeof(ArrayList);

            // The IGBogToIGPage table is returned.
            return igBogToIGPageTable;
        }

        /// <summary>
        /// IGEffectSequencesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGEffectSequencesTable(System.Data.DataSet dataSet)
        {
            // IGEffectSequencesテーブル定義
            DataTable igEffectSequencesTable = dataSet.Tables.Add("IGEffectSequences");

            // ID
            DataColumn idColumn = igEffectSequencesTable.Columns.Add("ID");
            // Like IGEpochs, IGEffectSequences has only its key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // A row here only reserves a unique sequence ID.
            igEffectSequencesTable.PrimaryKey = new DataColumn[] { idColumn };

            // The table is returned with one column.
            return igEffectSequencesTable;
        }

        /// <summary>
        /// IGEffectToIGEffectSequenceテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGEffectToIGEffectSequenceTable(System.Data.DataSet dataSet)
        {
            // IGEffectToIGEffectSequenceテーブル定義
            DataTable igEffectToIGEffectSequenceTable = dataSet.Tables.Add("IGEffectToIGEffectSequence");

            // ID
            DataColumn idColumn = igEffectToIGEffectSequenceTable.Columns.Add("ID");
            // Int64 key for IGEffectToIGEffectSequence.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key with the usual uniqueness and non-null rules.
            igEffectToIGEffectSequenceTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igEffectToIGEffectSequenceTable.Columns.Add("ChildIdList");
            // ArrayList of children per ID; each new row's cell is DBNull until assigned.
            childIdListColumn.DataType = typeof(ArrayList);

            // The link table is returned.
            return igEffectToIGEffectSequenceTable;
        }

      

        /// <summary>
        /// IGPGWindowsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGPGWindowsTable(System.Data.DataSet dataSet)
        {
            // IGPGWindowsテーブル定義
            DataTable igPGWindowsTable = dataSet.Tables.Add("IGPGWindows");

            // ID
            DataColumn idColumn = igPGWindowsTable.Columns.Add("ID");
            // IGPGWindows key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // ID is the key; WindowID below is a separate, non-unique field.
            igPGWindowsTable.PrimaryKey = new DataColumn[] { idColumn };

            // WindowID
            DataColumn windowIDColumn = igPGWindowsTable.Columns.Add("WindowID");
            // WindowID is a Byte, 0..255, and duplicates are allowed across rows.
            windowIDColumn.DataType = typeof(Byte);

            // WindowHorizontalPos
            DataColumn windowHorizontalPosColumn = igPGWindowsTable.Columns.Add("WindowHorizontalPos");
            // Position and size use UInt16, so each of the four values spans 0..65535 and cannot
            // be negative.
            windowHorizontalPosColumn.DataType = typeof(UInt16);

            // WindowVerticalPos
            DataColumn windowVerticalPosColumn = igPGWindowsTable.Columns.Add("WindowVerticalPos");
            // WindowVerticalPos has the same UInt16 range.
            windowVerticalPosColumn.DataType = typeof(UInt16);

            // WindowWidth
            DataColumn windowWidthColumn = igPGWindowsTable.Columns.Add("WindowWidth");
            // No rule ties WindowWidth to WindowHorizontalPos, so a position plus width above
            // 65535 is accepted.
            windowWidthColumn.DataType = typeof(UInt16);

            // WindowHeight
            DataColumn windowHeightColumn = igPGWindowsTable.Columns.Add("WindowHeight");
            // WindowHeight is UInt16, like the other three window values.
            windowHeightColumn.DataType = typeof(UInt16);

            // Returns IGPGWindows with six columns.
            return igPGWindowsTable;
        }

        

        

        /// <summary>
        /// IGEffectsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGEffectsTable(System.Data.DataSet dataSet)
        {
            // IGEffectsテーブル定義
            DataTable igEffectsTable = dataSet.Tables.Add("IGEffects");

            // ID
            DataColumn idColumn = igEffectsTable.Columns.Add("ID");
            // IGEffects key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID for effect rows.
            igEffectsTable.PrimaryKey = new DataColumn[] { idColumn };

            // EffectDuration
            DataColumn effectDurationColumn = igEffectsTable.Columns.Add("EffectDuration");
            // EffectDuration is UInt32, 0..4294967295.
            effectDurationColumn.DataType = typeof(UInt32);

            // PaletteIDRef
            DataColumn paletteIDRefColumn = igEffectsTable.Columns.Add("PaletteIDRef");
            // PaletteIDRef is an unconstrained Int64, typed the same as the IGPages palette
            // reference.
            paletteIDRefColumn.DataType = typeof(Int64);


            // The table is returned with three columns.
            return igEffectsTable;
        }

        /// <summary>
        /// CompositionToParentテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateCompositionToParentTable(System.Data.DataSet dataSet)
        {
            //CompositionToParentテーブル定義
            DataTable compositionsToParent = dataSet.Tables.Add("CompositionToParent");

            //Id
            DataColumn Id = compositionsToParent.Columns.Add("ID");
            // The local variable names differ from the other methods, but the column is still "ID"
            // typed as Int64.
            Id.DataType = typeof(Int64);
            // The unique flag keeps one row per ID.
            Id.Unique = true;
            // Primary key on ID, same shape as the other link tables.
            compositionsToParent.PrimaryKey = new DataColumn[] { Id };

            //ChildIdList
            DataColumn ChildIdList = compositionsToParent.Columns.Add("ChildIdList");
            // ChildIdList holds an ArrayList per row.
            ChildIdList.DataType = typeof(ArrayList);

            // The CompositionToParent table is returned.
            return compositionsToParent;
        }

        /// <summary>
        /// Compositionsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateCompositionsTable(System.Data.DataSet dataSet)
        {
            // Compositionsテーブル定義
            DataTable compositionsTable = dataSet.Tables.Add("Compositions");

            // ID
            DataColumn idColumn = compositionsTable.Columns.Add("ID");
            // Compositions key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID; the reference columns below may repeat freely.
            compositionsTable.PrimaryKey = new DataColumn[] { idColumn };

            // ObjectDataIDRef
            DataColumn objectDataIDRefColumn = compositionsTable.Columns.Add("ObjectDataIDRef");
            // ObjectDataIDRef is Int64 but carries no constraint against ObjectDatasTable.
            objectDataIDRefColumn.DataType = typeof(Int64);

            // WindowIDRef
            DataColumn windowIDRefColumn = compositionsTable.Columns.Add("WindowIDRef");
            // WindowIDRef is typed Int64 like the IGPGWindows key.
            windowIDRefColumn.DataType = typeof(Int64);

            // CroppingFlag
            DataColumn croppingFlagColumn = compositionsTable.Columns.Add("CroppingFlag");
            // CroppingFlag is a true Boolean, unlike the Byte flags used elsewhere.
            croppingFlagColumn.DataType = typeof(Boolean);

            // ObjectHorizontalPosition
            DataColumn objectHorizontalPositionColumn = compositionsTable.Columns.Add("ObjectHorizontalPosition");
            // The object position pair is UInt16, so each coordinate spans 0..65535.
            objectHorizontalPositionColumn.DataType = typeof(UInt16);

            // ObjectVerticalPosition
            DataColumn objectVerticalPositionColumn = compositionsTable.Columns.Add("ObjectVerticalPosition");
            // ObjectVerticalPosition shares that range.
            objectVerticalPositionColumn.DataType = typeof(UInt16);

            // HorizontalPosition
            DataColumn horizontalPositionColumn = compositionsTable.Columns.Add("HorizontalPosition");
            // HorizontalPosition and VerticalPosition are separate columns from the object
            // position pair, with the same UInt16 type.
            horizontalPositionColumn.DataType = typeof(UInt16);

            // VerticalPosition
            DataColumn verticalPositionColumn = compositionsTable.Columns.Add("VerticalPosition");
            // VerticalPosition is UInt16.
            verticalPositionColumn.DataType = typeof(UInt16);

            // Width
            DataColumn widthColumn = compositionsTable.Columns.Add("Width");
            // Width is UInt16; no rule relates it to the positions above.
            widthColumn.DataType = typeof(UInt16);

            // Height
            DataColumn heightColumn = compositionsTable.Columns.Add("Height");
            // Height is UInt16.
            heightColumn.DataType = typeof(UInt16);

            // ForcedOnFlag
            DataColumn forcedOnFlagColumn = compositionsTable.Columns.Add("ForcedOnFlag");
            // ForcedOnFlag is a Boolean and accepts DBNull like the other non-key columns.
            forcedOnFlagColumn.DataType = typeof(Boolean);

            // Returns Compositions with eleven columns.
            return compositionsTable;
        }

        /// <summary>
        /// IGPGPalettesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGPGPalettesTable(System.Data.DataSet dataSet)
        {
            // IGPGPalettesテーブル定義
            DataTable igPGPalettesTable = dataSet.Tables.Add("IGPGPalettes");

            // ID
            DataColumn idColumn = igPGPalettesTable.Columns.Add("ID");
            // IGPGPalettes key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID; PaletteID below is a separate, non-unique value.
            igPGPalettesTable.PrimaryKey = new DataColumn[] { idColumn };

            // PaletteVersionNumber
            DataColumn paletteVersionNumberColumn = igPGPalettesTable.Columns.Add("PaletteVersionNumber");
            // PaletteVersionNumber holds 0..255.
            paletteVersionNumberColumn.DataType = typeof(Byte);

            // PaletteID
            DataColumn paletteIDColumn = igPGPalettesTable.Columns.Add("PaletteID");
            // PaletteID is UInt16 here, wider than the Byte IDs used for pages and windows.
            paletteIDColumn.DataType = typeof(UInt16);

            // YuvPaletteInfo
            DataColumn YuvPaletteInfoColumn = igPGPalettesTable.Columns.Add("YuvPaletteInfo");
            // Palette data is stored as a single Byte[] per row, with no length enforced.
            YuvPaletteInfoColumn.DataType = typeof(Byte[]);

            // PaletteEntryCount
            DataColumn paletteEntryCountColumn = igPGPalettesTable.Columns.Add("PaletteEntryCount");
            // PaletteEntryCount is a separate int. The schema does not keep it consistent with the
            // YuvPaletteInfo array length, so code that writes one must keep the other in step.
            paletteEntryCountColumn.DataType = typeof(int);

            //IGPG_Update
            DataColumn ownerIDColumn = igPGPalettesTable.Columns.Add("OwnerID");
            // OwnerID is an unconstrained Int64.
            ownerIDColumn.DataType = typeof(Int64);

            // Returns IGPGPalettes with six columns.
            return igPGPalettesTable;
        }

        /// <summary>
        /// IGBogsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGBogsTable(System.Data.DataSet dataSet)
        {
            // IGBogsテーブル定義
            DataTable igBogsTable = dataSet.Tables.Add("IGBogs");

            // ID
            DataColumn idColumn = igBogsTable.Columns.Add("ID");
            // IGBogs key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            igBogsTable.PrimaryKey = new DataColumn[] { idColumn };

            // DefaultValidButtonIDRef
            DataColumn defaultValidButtonIDRefColumn = igBogsTable.Columns.Add("DefaultValidButtonIDRef");
            // DefaultValidButtonIDRef is Int64 and nullable.
            defaultValidButtonIDRefColumn.DataType = typeof(Int64);

            //IGPG_Update
            DataColumn ownerIDColumn = igBogsTable.Columns.Add("OwnerID");
            // OwnerID is typed like the other OwnerID columns in this file.
            ownerIDColumn.DataType = typeof(Int64);

            // The IGBogs table is returned.
            return igBogsTable;
        }

        /// <summary>
        /// IGButtonToIGBogテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGButtonToIGBogTable(System.Data.DataSet dataSet)
        {
            // IGButtonToIGBogテーブル定義
            DataTable igButtonToIGBogTable = dataSet.Tables.Add("IGButtonToIGBog");

            // ID
            DataColumn idColumn = igButtonToIGBogTable.Columns.Add("ID");
            // Int64 key for IGButtonToIGBog.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // One row per ID, enforced by the primary key.
            igButtonToIGBogTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = igButtonToIGBogTable.Columns.Add("ChildIdList");
            // An ArrayList of child IDs per ID.
            childIdListColumn.DataType = typeof(ArrayList);

            // The IGButtonToIGBog table is returned.
            return igButtonToIGBogTable;
        }

        /// <summary>
        /// IGButtonsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateIGButtonsTable(System.Data.DataSet dataSet)
        {
            // IGButtonsテーブル定義
            DataTable igButtonsTable = dataSet.Tables.Add("IGButtons");

            // ID
            DataColumn idColumn = igButtonsTable.Columns.Add("ID");
            // IGButtons key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID; ButtonID below is not unique at the table level.
            igButtonsTable.PrimaryKey = new DataColumn[] { idColumn };

            // ButtonID
            DataColumn buttonIDColumn = igButtonsTable.Columns.Add("ButtonID");
            // ButtonID is UInt16, so two rows may share a ButtonID such as 1 while their ID keys
            // differ.
            buttonIDColumn.DataType = typeof(UInt16);

            // ButtonNumericSelectValue
            DataColumn buttonNumericSelectValueColumn = igButtonsTable.Columns.Add("ButtonNumericSelectValue");
            // ButtonNumericSelectValue is UInt16, 0..65535.
            buttonNumericSelectValueColumn.DataType = typeof(UInt16);

            //AutoActionFlag
            DataColumn autoActionFlagColumn = igButtonsTable.Columns.Add("AutoActionFlag");
            // AutoActionFlag is a Byte, not a Boolean, so values other than 0 and 1 are storable.
            autoActionFlagColumn.DataType = typeof(Byte);

            //ButtonHorizontalPos
            DataColumn buttonHorizontalPosColumn = igButtonsTable.Columns.Add("ButtonHorizontalPos");
            // Button position coordinates are UInt16.
            buttonHorizontalPosColumn.DataType = typeof(UInt16);

            // ButtonVerticalPos
            DataColumn buttonVerticalPosColumn = igButtonsTable.Columns.Add("ButtonVerticalPos");
            // ButtonVerticalPos is UInt16 as well.
            buttonVerticalPosColumn.DataType = typeof(UInt16);

            // UpperButtonIDRef
            DataColumn upperButtonIDRefColumn = igButtonsTable.Columns.Add("UpperButtonIDRef");
            // The four neighbour references are independent nullable Int64 columns, and a row may
            // reference its own ID without error.
            upperButtonIDRefColumn.DataType = typeof(Int64);

            // LowerButtonIDRef
            DataColumn lowerButtonIDRefColumn = igButtonsTable.Columns.Add("LowerButtonIDRef");
            // LowerButtonIDRef is Int64.
            lowerButtonIDRefColumn.DataType = typeof(Int64);

            // LeftButtonIDRef
            DataColumn leftButtonIDRefColumn = igButtonsTable.Columns.Add("LeftButtonIDRef");
            // LeftButtonIDRef is Int64.
            leftButtonIDRefColumn.DataType = typeof(Int64);

            // RightButtonIDRef
            DataColumn rightButtonIDRefColumn = igButtonsTable.Columns.Add("RightButtonIDRef");
            // RightButtonIDRef is Int64.
            rightButtonIDRefColumn.DataType = typeof(Int64);

            //NaviCmdListIDRef
            DataColumn naviCmdListIDRefColumn = igButtonsTable.Columns.Add("NaviCmdListIDRef");
            // NaviCmdListIDRef is an unconstrained Int64.
            naviCmdListIDRefColumn.DataType = typeof(Int64);

            // NormalStateInfoID
            DataColumn normalStateInfoIDColumn = igButtonsTable.Columns.Add("NormalStateInfoID");
            // The three state columns are Int64 like ButtonStateInfoID in ButtonStateInfos, but no
            // relation between them is created here.
            normalStateInfoIDColumn.DataType = typeof(Int64);

            // SelectedStateInfoID
            DataColumn selectedStateInfoIDColumn = igButtonsTable.Columns.Add("SelectedStateInfoID");
            // SelectedStateInfoID is Int64 and nullable.
            selectedStateInfoIDColumn.DataType = typeof(Int64);

            // ActivatedStateInfoID
            DataColumn activatedStateInfoIDColumn = igButtonsTable.Columns.Add("ActivatedStateInfoID");
            // ActivatedStateInfoID is Int64 and nullable.
            activatedStateInfoIDColumn.DataType = typeof(Int64);

            //IGPG_Update
            DataColumn ownerIDColumn = igButtonsTable.Columns.Add("OwnerID");
            // OwnerID is an unconstrained Int64.
            ownerIDColumn.DataType = typeof(Int64);

            // Returns IGButtons with fifteen columns.
            return igButtonsTable;
        }

        /// <summary>
        /// ButtonStateInfosテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateButtonStateInfosTable(System.Data.DataSet dataSet)
        {
            // ButtonStateInfosテーブル定義
            DataTable buttonStateInfoTable = dataSet.Tables.Add("ButtonStateInfos");

            // ButtonStateInfoID
            DataColumn buttonStateInfoIDColumn = buttonStateInfoTable.Columns.Add("ButtonStateInfoID");
            // This table's key is named ButtonStateInfoID rather than ID.
            buttonStateInfoIDColumn.DataType = typeof(Int64);
            // Uniqueness is enforced, which matters below because generated and explicitly set
            // keys share the same column.
            buttonStateInfoIDColumn.Unique = true;
            // AutoIncrement uses the default seed 0 and step 1, so rows added without a key get 0,
            // 1, 2 in turn. Explicitly setting a key that a later generated value reaches, say 2,
            // makes that later add throw ConstraintException.
            buttonStateInfoIDColumn.AutoIncrement = true;
            // The auto-numbered column is also the primary key, so Rows.Find works on the
            // generated values.
            buttonStateInfoTable.PrimaryKey = new DataColumn[] { buttonStateInfoIDColumn };

            // SoundIDRef
            DataColumn soundIDRefColumn = buttonStateInfoTable.Columns.Add("SoundIDRef");
            // SoundIDRef is Int64 and nullable.
            soundIDRefColumn.DataType = typeof(Int64);

            // RepeatFlag
            DataColumn repeatFlagColumn = buttonStateInfoTable.Columns.Add("RepeatFlag");
            // RepeatFlag is a Byte.
            repeatFlagColumn.DataType = typeof(Byte);



            // Returns ButtonStateInfos with three columns.
            return buttonStateInfoTable;
        }

        /// <summary>
        /// ObjectDataToButtonStateInfoテーブルの作成
        /// </summary>
        /// <remarks>ObjectDataToButtonStateInfo is Association Table.</remarks>
        /// <param name="dataSet"></param>
        protected DataTable CreateObjectDataToButtonStateInfoTable(System.Data.DataSet dataSet)
        {
            // ObjectDataToButtonStateInfoテーブル定義
            DataTable objectDataToButtonStateInfoTable = dataSet.Tables.Add("ObjectDataToButtonStateInfo");

            // ObjectDataID
            DataColumn objectDataIDColumn = objectDataToButtonStateInfoTable.Columns.Add("ObjectDataID");
            // The key here is ObjectDataID, so this association table allows each object data ID
            // only once.
            objectDataIDColumn.DataType = typeof(Int64);
            // Because ObjectDataID is unique, one object data row maps to at most one
            // ButtonStateInfoID. For example, adding ObjectDataID 7 twice throws
            // ConstraintException.
            objectDataIDColumn.Unique = true;
            // The primary key is ObjectDataID alone, not the pair of IDs.
            objectDataToButtonStateInfoTable.PrimaryKey = new DataColumn[] { objectDataIDColumn };

            // ButtonStateInfoID
            DataColumn buttonStateInfoIDColumn = objectDataToButtonStateInfoTable.Columns.Add("ButtonStateInfoID");
            // ButtonStateInfoID is not unique, so many object data rows may point to the same
            // state info.
            buttonStateInfoIDColumn.DataType = typeof(Int64);

            // Order
            DataColumn OrderColumn = objectDataToButtonStateInfoTable.Columns.Add("Order");
            // Order is Int32 and carries no uniqueness, so two rows may have the same Order value.
            OrderColumn.DataType = typeof(Int32);

            // Returns ObjectDataToButtonStateInfo with three columns.
            return objectDataToButtonStateInfoTable;
        }

        /// <summary>
        /// ObjectDatasテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateObjectDatasTable(System.Data.DataSet dataSet)
        {
            // ObjectDatasテーブル定義
            DataTable objectDataTable = dataSet.Tables.Add("ObjectDatasTable");

            //ObjectDataID
            DataColumn objectDataIDColumn = objectDataTable.Columns.Add("ObjectDataID");
            // This table is registered as "ObjectDatasTable" and keyed by ObjectDataID.
            objectDataIDColumn.DataType = typeof(Int64);
            // AutoIncrement starts at 0 and steps by 1 because no seed or step is set, so the
            // first three rows added get ObjectDataID 0, 1 and 2.
            objectDataIDColumn.AutoIncrement = true;
            // Unique keeps generated and manually set ObjectDataID values from colliding.
            objectDataIDColumn.Unique = true;
            // Primary key on the auto-numbered ObjectDataID.
            objectDataTable.PrimaryKey = new DataColumn[] { objectDataIDColumn };

            //ID
            DataColumn idColumn = objectDataTable.Columns.Add("ID");
            // ID here is an ordinary Int64 with no uniqueness, so several rows can share one ID
            // and differ only by ObjectDataID.
            idColumn.DataType = typeof(Int64);

            //ObjectDataIDRef
            DataColumn objectDataIdRef = objectDataTable.Columns.Add("ObjectDataIDRef");
            // ObjectDataIDRef is another unconstrained Int64.
            objectDataIdRef.DataType = typeof(Int64);

            // Returns the table registered as ObjectDatasTable.
            return objectDataTable;
        }


        /// <summary>
        /// PGsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreatePGsTable(System.Data.DataSet dataSet)
        {
            // PGsテーブル定義
            DataTable pgsTable = dataSet.Tables.Add("PGs");

            // ID
            DataColumn idColumn = pgsTable.Columns.Add("ID");
            // PGs key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            pgsTable.PrimaryKey = new DataColumn[] { idColumn };

            // ApInterval
            DataColumn apIntervalColumn = pgsTable.Columns.Add("ApInterval");
            // ApInterval is UInt64, the same type as the IGs column of the same name.
            apIntervalColumn.DataType = typeof(UInt64);

            // FirstEpochCompositionState
            DataColumn firstEpochCompositionStateColumn = pgsTable.Columns.Add("FirstEpochCompositionState");
            // FirstEpochCompositionState is a Byte.
            firstEpochCompositionStateColumn.DataType = typeof(Byte);

            // NonDisplayChildrenFlag
            DataColumn nonDisplayChildrenFlagColumn = pgsTable.Columns.Add("NonDisplayChildrenFlag");
            // NonDisplayChildrenFlag is a Boolean.
            nonDisplayChildrenFlagColumn.DataType = typeof(Boolean);

            // StartTime
            DataColumn startTimeColumn = pgsTable.Columns.Add("StartTime");
            // StartTime is UInt64.
            startTimeColumn.DataType = typeof(UInt64);

            // EndTime
            DataColumn endTimeColumn = pgsTable.Columns.Add("EndTime");
            // EndTime is UInt64; nothing enforces StartTime <= EndTime, so a row with start 200
            // and end 100 is accepted.
            endTimeColumn.DataType = typeof(UInt64);

            // Returns PGs with six columns.
            return pgsTable;
        }

        /// <summary>
        /// PGEpochToPGテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreatePGEpochToPGTable(System.Data.DataSet dataSet)
        {
            // PGEpochToPGテーブル定義
            DataTable pgEpochToPGTable = dataSet.Tables.Add("PGEpochToPG");

            // ID
            DataColumn idColumn = pgEpochToPGTable.Columns.Add("ID");
            // Int64 key for PGEpochToPG.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            pgEpochToPGTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = pgEpochToPGTable.Columns.Add("ChildIdList");
            // An ArrayList of children per ID.
            childIdListColumn.DataType = typeof(ArrayList);

            // The PGEpochToPG table is returned.
            return pgEpochToPGTable;
        }

        /// <summary>
        /// PGEpochsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreatePGEpochsTable(System.Data.DataSet dataSet)
        {
            // PGEpochsテーブル定義
            DataTable pgEpochsTable = dataSet.Tables.Add("PGEpochs");

            // ID
            DataColumn idColumn = pgEpochsTable.Columns.Add("ID");
            // PGEpochs has only its key column, mirroring IGEpochs.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // The primary key is the table's only content.
            pgEpochsTable.PrimaryKey = new DataColumn[] { idColumn };

            // The PGEpochs table is returned.
            return pgEpochsTable;
        }

        /// <summary>
        /// PGDisplaySetToPGEpochテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreatePGDisplaySetToPGEpochTable(System.Data.DataSet dataSet)
        {
            // PGDisplaySetToPGEpochテーブル定義
            DataTable pgDisplaySetToPGEpochTable = dataSet.Tables.Add("PGDisplaySetToPGEpoch");

            // ID
            DataColumn idColumn = pgDisplaySetToPGEpochTable.Columns.Add("ID");
            // Int64 key for PGDisplaySetToPGEpoch.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            pgDisplaySetToPGEpochTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = pgDisplaySetToPGEpochTable.Columns.Add("ChildIdList");
            // ArrayList child list, DBNull in a new row until assigned.
            childIdListColumn.DataType = typeof(ArrayList);

            // The PGDisplaySetToPGEpoch table is returned.
            return pgDisplaySetToPGEpochTable;
        }

        /// <summary>
        /// PGDisplaySetsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreatePGDisplaySetsTable(System.Data.DataSet dataSet)
        {
            // PGDisplaySetsテーブル定義
            DataTable pgDisplaySetsTable = dataSet.Tables.Add("PGDisplaySets");

            // ID
            DataColumn idColumn = pgDisplaySetsTable.Columns.Add("ID");
            // PGDisplaySets key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            pgDisplaySetsTable.PrimaryKey = new DataColumn[] { idColumn };

            // PageIDRef
            DataColumn pageIDRefColumn = pgDisplaySetsTable.Columns.Add("PageIDRef");
            // PageIDRef is an unconstrained Int64.
            pageIDRefColumn.DataType = typeof(Int64);

            // PaletteUpdateFlag
            DataColumn paletteUpdateFlagColumn = pgDisplaySetsTable.Columns.Add("PaletteUpdateFlag");
            // PaletteUpdateFlag is a Byte.
            paletteUpdateFlagColumn.DataType = typeof(Byte);

            // PaletteIDRef
            DataColumn paletteIDRefColumn = pgDisplaySetsTable.Columns.Add("PaletteIDRef");
            // PaletteIDRef is Int64 and is not checked against IGPGPalettes.
            paletteIDRefColumn.DataType = typeof(Int64);

            // EpochFlag
            DataColumn epochFlagColumn = pgDisplaySetsTable.Columns.Add("EpochFlag");
            // EpochFlag is a Byte, as in IGDisplaySets.
            epochFlagColumn.DataType = typeof(Byte);

            // Returns PGDisplaySets with five columns.
            return pgDisplaySetsTable;
        }

        /// <summary>
        /// PGPagesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreatePGPagesTable(System.Data.DataSet dataSet)
        {
            // PGPagesテーブル定義
            DataTable pgPagesTable = dataSet.Tables.Add("PGPages");

            // ID
            DataColumn idColumn = pgPagesTable.Columns.Add("ID");
            // PGPages key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            pgPagesTable.PrimaryKey = new DataColumn[] { idColumn };

            // StartTime
            DataColumn startTimeColumn = pgPagesTable.Columns.Add("StartTime");
            // StartTime is UInt64.
            startTimeColumn.DataType = typeof(UInt64);

            // EndTime
            DataColumn endTimeColumn = pgPagesTable.Columns.Add("EndTime");
            // EndTime is UInt64, with no ordering check against StartTime.
            endTimeColumn.DataType = typeof(UInt64);

            // The PGPages table is returned.
            return pgPagesTable;
        }

        /// <summary>
        /// TextSTsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateTextSTsTable(System.Data.DataSet dataSet)
        {
            // TextSTsテーブル定義
            DataTable textSTsTable = dataSet.Tables.Add("TextSTs");

            // ID
            DataColumn idColumn = textSTsTable.Columns.Add("ID");
            // TextSTs key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            textSTsTable.PrimaryKey = new DataColumn[] { idColumn };

            // DialogStyleIDRef
            DataColumn dialogStyleIDRefColumn = textSTsTable.Columns.Add("DialogStyleIDRef");
            // DialogStyleIDRef is Int64, the same type as the DialogStyles key.
            dialogStyleIDRefColumn.DataType = typeof(Int64);

            // CharactorCode
            DataColumn charactorCodeColumn = textSTsTable.Columns.Add("CharactorCode");
            // CharactorCode is a single Byte; the column name is spelled exactly as written and
            // must be matched that way.
            charactorCodeColumn.DataType = typeof(Byte);

            // The TextSTs table is returned.
            return textSTsTable;
        }

        /// <summary>
        /// DialogPresentationToTextSTテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateDialogPresentationToTextSTTable(System.Data.DataSet dataSet)
        {
            // DialogPresentationToTextSTテーブル定義
            DataTable dialogPresentationToTextSTTable = dataSet.Tables.Add("DialogPresentationToTextST");

            // ID
            DataColumn idColumn = dialogPresentationToTextSTTable.Columns.Add("ID");
            // Int64 key for DialogPresentationToTextST.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            dialogPresentationToTextSTTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = dialogPresentationToTextSTTable.Columns.Add("ChildIdList");
            // An ArrayList of children per ID.
            childIdListColumn.DataType = typeof(ArrayList);

            // The DialogPresentationToTextST table is returned.
            return dialogPresentationToTextSTTable;
        }

        /// <summary>
        /// DialogPresentationsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateDialogPresentationsTable(System.Data.DataSet dataSet)
        {
            // DialogPresentationsテーブル定義
            DataTable dialogPresentationsTable = dataSet.Tables.Add("DialogPresentation");

            // ID
            DataColumn idColumn = dialogPresentationsTable.Columns.Add("ID");
            // This table is registered as "DialogPresentation", singular, so name lookups must use
            // that string rather than the plural in the method name.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            dialogPresentationsTable.PrimaryKey = new DataColumn[] { idColumn };

            // StartPts
            DataColumn startPtsColumn = dialogPresentationsTable.Columns.Add("StartPts");
            // StartPts is UInt64.
            startPtsColumn.DataType = typeof(UInt64);

            // EndPts
            DataColumn endPtsColumn = dialogPresentationsTable.Columns.Add("EndPts");
            // EndPts is UInt64; nothing orders it relative to StartPts.
            endPtsColumn.DataType = typeof(UInt64);

            // PaletteUpdateFlag
            DataColumn paletteUpdateFlagColumn = dialogPresentationsTable.Columns.Add("PaletteUpdateFlag");
            // PaletteUpdateFlag is a Byte.
            paletteUpdateFlagColumn.DataType = typeof(Byte);

            // PaletteIDRef
            DataColumn paletteIDRefColumn = dialogPresentationsTable.Columns.Add("PaletteIDRef");
            // PaletteIDRef is an unconstrained Int64.
            paletteIDRefColumn.DataType = typeof(Int64);

            // Returns the table registered as DialogPresentation.
            return dialogPresentationsTable;
        }

        /// <summary>
        /// DialogRegionToDialogPresentationテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateDialogRegionToDialogPresentationTable(System.Data.DataSet dataSet)
        {
            // DialogRegionToDialogPresentationテーブル定義
            DataTable dialogRegionToDialogPresentationTable = dataSet.Tables.Add("DialogRegionToDialogPresentation");

            // ID
            DataColumn idColumn = dialogRegionToDialogPresentationTable.Columns.Add("ID");
            // Int64 key for DialogRegionToDialogPresentation.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            dialogRegionToDialogPresentationTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = dialogRegionToDialogPresentationTable.Columns.Add("ChildIdList");
            // An ArrayList of children per ID.
            childIdListColumn.DataType = typeof(ArrayList);

            // The DialogRegionToDialogPresentation table is returned.
            return dialogRegionToDialogPresentationTable;
        }

        /// <summary>
        /// DialogRegionsテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateDialogRegionsTable(System.Data.DataSet dataSet)
        {
            // DialogRegionsテーブル定義
            DataTable dialogRegionsTable = dataSet.Tables.Add("DialogRegions");

            // ID
            DataColumn idColumn = dialogRegionsTable.Columns.Add("ID");
            // DialogRegions key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            dialogRegionsTable.PrimaryKey = new DataColumn[] { idColumn };

            // ContinuousPresentFlag
            DataColumn continuousPresentFlagColumn = dialogRegionsTable.Columns.Add("ContinuousPresentFlag");
            // ContinuousPresentFlag is a Boolean.
            continuousPresentFlagColumn.DataType = typeof(Boolean);

            // RegionStyleIDRef
            DataColumn regionStyleIDRefColumn = dialogRegionsTable.Columns.Add("RegionStyleIDRef");
            // RegionStyleIDRef is Int64.
            regionStyleIDRefColumn.DataType = typeof(Int64);
        
            // RegionSubtitleIDRef
            DataColumn regionSubtitleIDRefColumn = dialogRegionsTable.Columns.Add("RegionSubtitleIDRef");
            // RegionSubtitleIDRef is Int64.
            regionSubtitleIDRefColumn.DataType = typeof(Int64);

            // ForcedOnFlag

            DataColumn subtitleColumn = dialogRegionsTable.Columns.Add("ForcedOnFlag");
            // The column added here is named ForcedOnFlag and typed Boolean, whatever the local
            // variable is called.
            subtitleColumn.DataType = typeof(Boolean);


            // Returns DialogRegions with five columns.
            return dialogRegionsTable;
        }

        /// <summary>
        /// DialogStylesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateDialogStylesTable(System.Data.DataSet dataSet)
        {
            // DialogStylesテーブル定義
            DataTable dialogStylesTable = dataSet.Tables.Add("DialogStyles");

            // ID
            DataColumn idColumn = dialogStylesTable.Columns.Add("ID");
            // DialogStyles key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            dialogStylesTable.PrimaryKey = new DataColumn[] { idColumn };

            // PlayerStyleFlag
            DataColumn playerStyleFlagColumn = dialogStylesTable.Columns.Add("PlayerStyleFlag");
            // PlayerStyleFlag is a Byte.
            playerStyleFlagColumn.DataType = typeof(Byte);

            // PaletteIDRef
            DataColumn paletteIDRefColumn = dialogStylesTable.Columns.Add("PaletteIDRef");
            // PaletteIDRef is an unconstrained Int64.
            paletteIDRefColumn.DataType = typeof(Int64);

            // OwnerID
            DataColumn ownerIDColumn = dialogStylesTable.Columns.Add("OwnerID");
            // OwnerID is an unconstrained Int64.
            ownerIDColumn.DataType = typeof(Int64);

            // The DialogStyles table is returned.
            return dialogStylesTable;
        }

        /// <summary>
        /// RegionStyleToDialogStyleテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateRegionStyleToDialogStyleTable(System.Data.DataSet dataSet)
        {
            // RegionStyleToDialogStyleテーブル定義
            DataTable regionStyleToDialogStyleTable = dataSet.Tables.Add("RegionStyleToDialogStyle");

            // ID
            DataColumn idColumn = regionStyleToDialogStyleTable.Columns.Add("ID");
            // Int64 key for RegionStyleToDialogStyle.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            regionStyleToDialogStyleTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = regionStyleToDialogStyleTable.Columns.Add("ChildIdList");
            // An ArrayList of children per ID.
            childIdListColumn.DataType = typeof(ArrayList);

            // The RegionStyleToDialogStyle table is returned.
            return regionStyleToDialogStyleTable;
        }

        /// <summary>
        /// RegonStylesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateRegionStylesTable(System.Data.DataSet dataSet)
        {
            // RegonStylesテーブル定義
            DataTable regonStylesTable = dataSet.Tables.Add("RegionStyles");

            // ID
            DataColumn idColumn = regonStylesTable.Columns.Add("ID");
            // The table is registered as "RegionStyles", and its key is ID.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID; RegionStyleID below may repeat.
            regonStylesTable.PrimaryKey = new DataColumn[] { idColumn };

            // RegionStyleID
            DataColumn regionStyleIDColumn = regonStylesTable.Columns.Add("RegionStyleID");
            // RegionStyleID is a Byte, 0..255, distinct from the Int64 ID key.
            regionStyleIDColumn.DataType = typeof(Byte);

            // RegionInfoID
            DataColumn regionInfoIDColumn = regonStylesTable.Columns.Add("RegionInfoID");
            // RegionInfoID is an unconstrained Int64.
            regionInfoIDColumn.DataType = typeof(Int64);

            // TextBoxID
            DataColumn textBoxIDColumn = regonStylesTable.Columns.Add("TextBoxID");
            // TextBoxID is an unconstrained Int64.
            textBoxIDColumn.DataType = typeof(Int64);

            // LineSpace
            DataColumn lineSpaceColumn = regonStylesTable.Columns.Add("LineSpace");
            // LineSpace is a Byte value, while UserControlStyles stores its line space as an Int64
            // LineSpaceID.
            lineSpaceColumn.DataType = typeof(Byte);

            // FontInfoID
            DataColumn fontInfoIDColumn = regonStylesTable.Columns.Add("FontInfoID");
            // FontInfoID is an unconstrained Int64.
            fontInfoIDColumn.DataType = typeof(Int64);

            // OwnerID
            DataColumn OwnerIDColumn = regonStylesTable.Columns.Add("OwnerID");
            // OwnerID is an unconstrained Int64.
            OwnerIDColumn.DataType = typeof(Int64);

            // Returns RegionStyles with seven columns.
            return regonStylesTable;
        }

        /// <summary>
        /// UserControlStyleToRegionStyleテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateUserControlStyleToRegionStyleTable(System.Data.DataSet dataSet)
        {
            // UserControlStyleToRegionStyleテーブル定義
            DataTable userControlStyleToRegionStyleTable = dataSet.Tables.Add("UserControlStyleToRegionStyle");

            // ID
            DataColumn idColumn = userControlStyleToRegionStyleTable.Columns.Add("ID");
            // Int64 key for UserControlStyleToRegionStyle.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            userControlStyleToRegionStyleTable.PrimaryKey = new DataColumn[] { idColumn };

            // ChildIdList
            DataColumn childIdListColumn = userControlStyleToRegionStyleTable.Columns.Add("ChildIdList");
            // An ArrayList of children per ID.
            childIdListColumn.DataType = typeof(ArrayList);

            // The UserControlStyleToRegionStyle table is returned.
            return userControlStyleToRegionStyleTable;
        }

        /// <summary>
        /// UserControlStylesテーブルの作成
        /// </summary>
        /// <param name="dataSet"></param>
        protected DataTable CreateUserControlStylesTable(System.Data.DataSet dataSet)
        {
            // UserControlStylesテーブル定義
            DataTable userControlStyleTable = dataSet.Tables.Add("UserControlStyles");

            // ID
            DataColumn idColumn = userControlStyleTable.Columns.Add("ID");
            // UserControlStyles key column.
            idColumn.DataType = typeof(Int64);
            idColumn.Unique = true;
            // Primary key on ID.
            userControlStyleTable.PrimaryKey = new DataColumn[] { idColumn };

            // UserStyleID
            DataColumn userStyleIDColumn = userControlStyleTable.Columns.Add("UserStyleID");
            // UserStyleID is a Byte, separate from the Int64 ID key.
            userStyleIDColumn.DataType = typeof(Byte);


            // RegionRectID
            DataColumn RegionRectIDColumn = userControlStyleTable.Columns.Add("RegionRectID");
            // RegionRectID is an unconstrained Int64.
            RegionRectIDColumn.DataType = typeof(Int64);

            // FontSizeID
            DataColumn fontSizeIDColumn = userControlStyleTable.Columns.Add("FontSizeID");
            // FontSizeID is an unconstrained Int64.
            fontSizeIDColumn.DataType = typeof(Int64);

            // TextBoxRectID
            DataColumn textBoxRectIDColumn = userControlStyleTable.Columns.Add("TextBoxRectID");
            // TextBoxRectID is an unconstrained Int64.
            textBoxRectIDColumn.DataType = typeof(Int64);

            // LineSpaceID
            DataColumn lineSpaceIDColumn = userControlStyleTable.Columns.Add("LineSpaceID");
            // LineSpaceID is an unconstrained Int64.
            lineSpaceIDColumn.DataType = typeof(Int64);

            // Returns UserControlStyles with six columns, attached to the caller's DataSet like
            // every other table built here.
            return userControlStyleTable;
        }
        #endregion
    }
}
