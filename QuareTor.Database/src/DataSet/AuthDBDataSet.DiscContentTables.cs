/*
 * Defines the in-memory schema for a set of disc-content tables on an ADO.NET DataSet. Each
 * protected Create...Table method adds one named DataTable to the DataSet it receives, gives it
 * typed columns and a primary key, and returns the table so the caller can hold it. The methods
 * share no fields and never call one another, so the DataSet argument is their only common state.
 * Because DataTableCollection.Add rejects a name already present, each method can succeed only
 * once per DataSet. Cross-table links are plain ID columns such as RectBaseID or OwnerID with no
 * DataRelation or foreign-key constraint, so nothing here checks that a referenced row exists.
 */
using System;
using System.Data;
using System.Collections;

using QuareTor.Resource;

namespace QuareTor.Database.DataSet {
    public partial class AuthDBDataSet : IAuthDBDataSet {
        /// <summary>
        /// Holds palette rows keyed by a caller-supplied Int64 ID; there is no AutoIncrement here,
        /// so every row must be given its ID before it is added to the table.
        /// </summary>
        protected System.Data.DataTable CreateTextSTPalettesTable(System.Data.DataSet dataSet) {
            // Tables.Add creates the table under this exact name and attaches it to the DataSet; a
            // second call on the same DataSet throws DuplicateNameException because the name is
            // already taken.
            DataTable textSTPalettesTable = dataSet.Tables.Add("TextSTPalettes");
            DataColumn column;

            // Columns.Add(name) starts the column as a String column; the DataType assignment on
            // the next line retypes it, which is allowed only while the table holds no rows.
            column = textSTPalettesTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            // Making ID the primary key also makes it reject DBNull, so adding a row without an ID
            // throws, and a repeated ID throws ConstraintException; Rows.Find(id) can then look a
            // palette up by this key.
            textSTPalettesTable.PrimaryKey = new DataColumn[] { column };

            column = textSTPalettesTable.Columns.Add("YuvPaletteInfo");
            column.DataType = typeof(Byte[]);

            // PaletteEntryCount is a separate int with no tie to the length of the YuvPaletteInfo
            // bytes, so the table itself never checks that the two agree.
            column = textSTPalettesTable.Columns.Add("PaletteEntryCount");
            column.DataType = typeof(int);

            return textSTPalettesTable;
        }

        /// <summary>
        /// The table is registered as the singular "RegionSubtitle", so lookups through
        /// dataSet.Tables must use that string rather than the method's plural form.
        /// </summary>
        protected System.Data.DataTable CreateRegionSubtitlesTable(System.Data.DataSet dataSet) {
            DataTable regionSubtitlesTable = dataSet.Tables.Add("RegionSubtitle");
            DataColumn column;

            column = regionSubtitlesTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            regionSubtitlesTable.PrimaryKey = new DataColumn[] { column };

            // TextData is stored as raw bytes, so any text encoding is applied by whoever reads or
            // writes the row, not by this table.
            column = regionSubtitlesTable.Columns.Add("TextData");
            column.DataType = typeof(Byte[]);

            return regionSubtitlesTable;
        }

        /// <summary>
        /// RegionInfos and TextBoxes each carry a RectBaseID column of the same Int64 type as this
        /// key, but no relation is declared, so deleting a rectangle here does not touch rows that
        /// still refer to it.
        /// </summary>
        protected System.Data.DataTable CreateRectBasesTable(System.Data.DataSet dataSet) {
            DataTable rectBasesTable = dataSet.Tables.Add("RectBases");
            DataColumn column;

            column = rectBasesTable.Columns.Add("RectBaseID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            // AutoIncrement fills RectBaseID for each new row from the default seed 0 with step 1,
            // so three rows added in turn get 0, 1 and 2; the value of a deleted row is not handed
            // out again.
            column.AutoIncrement = true;
            rectBasesTable.PrimaryKey = new DataColumn[] { column };

            // The four geometry columns are UInt16, so each coordinate and size must lie in 0 to
            // 65535; a negative value or one such as 70000 cannot be stored and the assignment
            // throws.
            column = rectBasesTable.Columns.Add("HorizontalPosition");
            column.DataType = typeof(UInt16);

            column = rectBasesTable.Columns.Add("VerticalPosition");
            column.DataType = typeof(UInt16);

            column = rectBasesTable.Columns.Add("Width");
            column.DataType = typeof(UInt16);

            column = rectBasesTable.Columns.Add("Height");
            column.DataType = typeof(UInt16);

            return rectBasesTable;
        }

        /// <summary>
        /// Each region info points at one rectangle through RectBaseID and at a background palette
        /// entry through a one-byte reference, under its own auto-incremented key.
        /// </summary>
        protected System.Data.DataTable CreateRegionInfosTable(System.Data.DataSet dataSet) {
            DataTable regionInfosTable = dataSet.Tables.Add("RegionInfos");
            DataColumn column;

            column = regionInfosTable.Columns.Add("RegionInfoID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            regionInfosTable.PrimaryKey = new DataColumn[] { column };

            column = regionInfosTable.Columns.Add("RectBaseID");
            column.DataType = typeof(Int64);

            // Being a Byte, the palette entry reference can only address entries 0 to 255, the
            // same range as the palette entry references in FontInfos.
            column = regionInfosTable.Columns.Add("BackgroundPaletteEntryIDRef");
            column.DataType = typeof(Byte);

            return regionInfosTable;
        }
 
        /// <summary>
        /// TextBoxes follows the RegionInfos pattern: an auto-increment key, a RectBaseID for its
        /// geometry, and single-byte codes for flow and alignment whose meanings are not defined by
        /// this table.
        /// </summary>
        protected System.Data.DataTable CreateTextBoxesTable(System.Data.DataSet dataSet) {
            DataTable textBoxesTable = dataSet.Tables.Add("TextBoxes");
            DataColumn column;

            column = textBoxesTable.Columns.Add("TextBoxID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            textBoxesTable.PrimaryKey = new DataColumn[] { column };

            column = textBoxesTable.Columns.Add("RectBaseID");
            column.DataType = typeof(Int64);

            // TextFlow and the two alignment columns are plain bytes without constraints, so the
            // table accepts any value 0 to 255 and leaves checking to the code that fills them.
            column = textBoxesTable.Columns.Add("TextFlow");
            column.DataType = typeof(Byte);

            column = textBoxesTable.Columns.Add("HorizontalAlignment");
            column.DataType = typeof(Byte);

            column = textBoxesTable.Columns.Add("VerticalAlignment");
            column.DataType = typeof(Byte);

            return textBoxesTable;
        }
        
        /// <summary>
        /// Font info rows reference a font through FontIDRef, an Int64 like the Fonts table's ID
        /// key, and palette entries through one-byte references; none of these links is enforced by
        /// the DataSet.
        /// </summary>
        protected System.Data.DataTable CreateFontInfosTable(System.Data.DataSet dataSet) {
            DataTable fontInfosTable = dataSet.Tables.Add("FontInfos");
            DataColumn column;

            column = fontInfosTable.Columns.Add("FontInfoID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            fontInfosTable.PrimaryKey = new DataColumn[] { column };

            column = fontInfosTable.Columns.Add("FontIDRef");
            column.DataType = typeof(Int64);

            column = fontInfosTable.Columns.Add("FontStyle");
            column.DataType = typeof(Byte);

            // FontSize is a single byte, so a stored size ranges from 0 to 255.
            column = fontInfosTable.Columns.Add("FontSize");
            column.DataType = typeof(Byte);

            column = fontInfosTable.Columns.Add("PaletteEntryIDRef");
            column.DataType = typeof(Byte);

            column = fontInfosTable.Columns.Add("OutLinePaletteEntryIDRef");
            column.DataType = typeof(Byte);

            column = fontInfosTable.Columns.Add("OutLineThickness");
            column.DataType = typeof(Byte);

            return fontInfosTable;
        }

        /// <summary>
        /// RegionRects stores a position offset rather than a full rectangle: each axis has a
        /// direction byte and an unsigned UInt16 delta.
        /// </summary>
        protected System.Data.DataTable CreateRegionRectsTable(System.Data.DataSet dataSet) {
            DataTable regionRectsTable = dataSet.Tables.Add("RegionRects");
            DataColumn column;

            column = regionRectsTable.Columns.Add("RegionRectID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            regionRectsTable.PrimaryKey = new DataColumn[] { column };

            column = regionRectsTable.Columns.Add("HorizontalPositionDirection");
            column.DataType = typeof(Byte);

            // The delta is unsigned (0 to 65535) and holds no sign of its own; the direction is
            // kept in the separate byte beside it, so both must be read together to get the
            // offset.
            column = regionRectsTable.Columns.Add("HorizontalPositionDelta");
            column.DataType = typeof(UInt16);

            column = regionRectsTable.Columns.Add("VerticalPositionDirection");
            column.DataType = typeof(Byte);

            column = regionRectsTable.Columns.Add("VerticalPositionDelta");
            column.DataType = typeof(UInt16);

            return regionRectsTable;
        }

        /// <summary>
        /// FontSizes uses the same split as the position deltas, with SizeIncDec and SizeDelta both
        /// single bytes, so a stored change is at most 255.
        /// </summary>
        protected System.Data.DataTable CreateFontSizesTable(System.Data.DataSet dataSet) {
            DataTable fontSizesTable = dataSet.Tables.Add("FontSizes");
            DataColumn column;

            column = fontSizesTable.Columns.Add("FontSizeID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            fontSizesTable.PrimaryKey = new DataColumn[] { column };

            column = fontSizesTable.Columns.Add("SizeIncDec");
            column.DataType = typeof(Byte);

            column = fontSizesTable.Columns.Add("SizeDelta");
            column.DataType = typeof(Byte);

            return fontSizesTable;
        }

        /// <summary>
        /// TextBoxRects extends the RegionRects layout with width and height changes, each again
        /// split into an IncDec byte and an unsigned UInt16 delta, giving eight value columns after
        /// the key.
        /// </summary>
        protected System.Data.DataTable CreateTextBoxRectsTable(System.Data.DataSet dataSet) {
            DataTable textBoxRectsTable = dataSet.Tables.Add("TextBoxRects");
            DataColumn column;

            column = textBoxRectsTable.Columns.Add("TextBoxRectID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            textBoxRectsTable.PrimaryKey = new DataColumn[] { column };

            column = textBoxRectsTable.Columns.Add("HorizontalPositionDirection");
            column.DataType = typeof(Byte);

            column = textBoxRectsTable.Columns.Add("HorizontalPositionDelta");
            column.DataType = typeof(UInt16);

            column = textBoxRectsTable.Columns.Add("VerticalPositionDirection");
            column.DataType = typeof(Byte);

            column = textBoxRectsTable.Columns.Add("VerticalPositionDelta");
            column.DataType = typeof(UInt16);

            // Width and height changes mirror the position pairs, so 65535 is the largest change
            // that fits in either direction.
            column = textBoxRectsTable.Columns.Add("WidthIncDec");
            column.DataType = typeof(Byte);

            column = textBoxRectsTable.Columns.Add("WidthDelta");
            column.DataType = typeof(UInt16);

            column = textBoxRectsTable.Columns.Add("HeightIncDec");
            column.DataType = typeof(Byte);

            column = textBoxRectsTable.Columns.Add("HeightDelta");
            column.DataType = typeof(UInt16);

            return textBoxRectsTable;
        }

        /// <summary>
        /// LineSpaces repeats the FontSizes shape: an auto-increment key followed by an IncDec byte
        /// and a one-byte delta.
        /// </summary>
        protected System.Data.DataTable CreateLineSpacesTable(System.Data.DataSet dataSet) {
            DataTable lineSpacesTable = dataSet.Tables.Add("LineSpaces");
            DataColumn column;

            column = lineSpacesTable.Columns.Add("LineSpaceID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            lineSpacesTable.PrimaryKey = new DataColumn[] { column };

            column = lineSpacesTable.Columns.Add("SpaceIncDec");
            column.DataType = typeof(Byte);

            column = lineSpacesTable.Columns.Add("SpaceDelta");
            column.DataType = typeof(Byte);

            return lineSpacesTable;
        }
       
        /// <summary>
        /// StillImages rows are keyed by a caller-supplied Int64 ID and record size, a hash and an
        /// encoding code; none of its columns holds the image data itself.
        /// </summary>
        protected System.Data.DataTable CreateStillImagesTable(System.Data.DataSet dataSet) {
            DataTable stillImagesTable = dataSet.Tables.Add("StillImages");
            DataColumn column;

            column = stillImagesTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            stillImagesTable.PrimaryKey = new DataColumn[] { column };

            column = stillImagesTable.Columns.Add("ImageWidth");
            column.DataType = typeof(UInt32);

            column = stillImagesTable.Columns.Add("ImageHeight");
            column.DataType = typeof(UInt32);

            // Hash is an unconstrained byte array, so duplicate hashes across rows are allowed and
            // its length is not checked.
            column = stillImagesTable.Columns.Add("Hash");
            column.DataType = typeof(Byte[]);

            column = stillImagesTable.Columns.Add("EncodeType");
            column.DataType = typeof(int);

            return stillImagesTable;
        }

        /// <summary>
        /// Tiffs, the Pngs table below and Folders hold only an ID key, so a row here records
        /// nothing beyond the existence of that ID.
        /// </summary>
        protected System.Data.DataTable CreateTiffsTable(System.Data.DataSet dataSet) {
            DataTable tiffsTable = dataSet.Tables.Add("Tiffs");
            DataColumn column;

            column = tiffsTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            tiffsTable.PrimaryKey = new DataColumn[] { column };

            return tiffsTable;
        }

        protected System.Data.DataTable CreatePngsTable(System.Data.DataSet dataSet) {
            DataTable pngsTable = dataSet.Tables.Add("Pngs");
            DataColumn column;

            column = pngsTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            pngsTable.PrimaryKey = new DataColumn[] { column };

            return pngsTable;
        }

        /// <summary>
        /// Odses rows locate a block of data by a 64-bit offset and length and record an
        /// OrigImageID; that ID carries no constraint, so it is not checked against any other
        /// table.
        /// </summary>
        protected System.Data.DataTable CreateOdsesTable(System.Data.DataSet dataSet) {
            DataTable odsesTable = dataSet.Tables.Add("Odses");
            DataColumn column;

            column = odsesTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            odsesTable.PrimaryKey = new DataColumn[] { column };

            column = odsesTable.Columns.Add("DataOffset");
            column.DataType = typeof(UInt64);

            column = odsesTable.Columns.Add("DataLength");
            column.DataType = typeof(UInt64);

            column = odsesTable.Columns.Add("OrigImageID");
            column.DataType = typeof(Int64);

            return odsesTable;
        }
        
        /// <summary>
        /// Sounds rows describe audio format and a byte range; SoundID is a separate UInt32 with no
        /// Unique flag, so two rows may share it even though their ID keys differ.
        /// </summary>
        protected System.Data.DataTable CreateSoundsTable(System.Data.DataSet dataSet) {
            DataTable soundsTable = dataSet.Tables.Add("Sounds");
            DataColumn column;

            column = soundsTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            soundsTable.PrimaryKey = new DataColumn[] { column };

            column = soundsTable.Columns.Add("Channel");
            column.DataType = typeof(UInt16);

            column = soundsTable.Columns.Add("SamplingRate");
            column.DataType = typeof(UInt64);

            column = soundsTable.Columns.Add("BitsPerSample");
            column.DataType = typeof(UInt16);

            // DataOffset and DataSize are UInt32, so each tops out at 4294967295, while
            // SamplingRate above uses a wider UInt64.
            column = soundsTable.Columns.Add("DataOffset");
            column.DataType = typeof(UInt32);

            column = soundsTable.Columns.Add("DataSize");
            column.DataType = typeof(UInt32);

            column = soundsTable.Columns.Add("SoundID");
            column.DataType = typeof(UInt32);

            column = soundsTable.Columns.Add("EncodeType");
            column.DataType = typeof(int);

            return soundsTable;
        }
        
        /// <summary>
        /// Fonts pairs a caller-supplied Int64 key with a name string and a UInt32 FontFileNameID,
        /// which is stored as a number rather than as a path.
        /// </summary>
        protected System.Data.DataTable CreateFontsTable(System.Data.DataSet dataSet) {
            DataTable fontsTable = dataSet.Tables.Add("Fonts");
            DataColumn column;

            column = fontsTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            fontsTable.PrimaryKey = new DataColumn[] { column };

            column = fontsTable.Columns.Add("FontName");
            column.DataType = typeof(string);

            column = fontsTable.Columns.Add("FontFileNameID");
            column.DataType = typeof(UInt32);

            return fontsTable;
        }

        /// <summary>
        /// Like Tiffs and Pngs, this table carries just its ID key.
        /// </summary>
        protected System.Data.DataTable CreateFoldersTable(System.Data.DataSet dataSet) {
            DataTable foldersTable = dataSet.Tables.Add("Folders");
            DataColumn column;

            column = foldersTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            foldersTable.PrimaryKey = new DataColumn[] { column };

            return foldersTable;
        }

        /// <summary>
        /// VolumeInfo uses a 32-bit int auto-increment key rather than Int64, so its first row gets
        /// 0; VolumeID is a free string with no constraint.
        /// </summary>
        protected System.Data.DataTable CreateVolumeInfoTable(System.Data.DataSet dataSet) {
            DataTable volumeInfoTable = dataSet.Tables.Add("VolumeInfo");
            DataColumn column;

            column = volumeInfoTable.Columns.Add("VolumeInfoID");
            column.DataType = typeof(int);
            column.Unique = true;
            column.AutoIncrement = true;
            volumeInfoTable.PrimaryKey = new DataColumn[] { column };

            column = volumeInfoTable.Columns.Add("VolumeID");
            column.DataType = typeof(String);
            
            return volumeInfoTable;
        }

        /// <summary>
        /// FileEntries is keyed by a caller-supplied UInt32 FileID, the same type as the DirID,
        /// BreakBeforeFileID, PlayListFileID and MetadataMirrorFileID columns elsewhere in this
        /// schema.
        /// </summary>
        protected System.Data.DataTable CreateFileEntriesTable(System.Data.DataSet dataSet) {
            DataTable volumeInfoTable = dataSet.Tables.Add("FileEntries");
            DataColumn column;

            column = volumeInfoTable.Columns.Add("FileID");
            column.DataType = typeof(UInt32);
            column.Unique = true;
            volumeInfoTable.PrimaryKey = new DataColumn[] { column };

            column = volumeInfoTable.Columns.Add("Filename");
            column.DataType = typeof(String);

            column = volumeInfoTable.Columns.Add("BindingUnitName");
            column.DataType = typeof(String);

            column = volumeInfoTable.Columns.Add("Sourcepath");
            column.DataType = typeof(String);

            // The three Boolean flags allow DBNull by default, so a row may hold DBNull instead of
            // false, and casting that straight to bool throws InvalidCastException.
            column = volumeInfoTable.Columns.Add("IsDir");
            column.DataType = typeof(Boolean);

            column = volumeInfoTable.Columns.Add("IsUser");
            column.DataType = typeof(Boolean);

            column = volumeInfoTable.Columns.Add("IsDisc");
            column.DataType = typeof(Boolean);

            return volumeInfoTable;
        }

        /// <summary>
        /// Maps a directory's UInt32 DirID to an ArrayList of child directory IDs, storing the tree
        /// as one list per parent instead of one row per link.
        /// </summary>
        protected System.Data.DataTable CreateDirEntryToVirtualPackageDirStructTable(System.Data.DataSet dataSet) {
            DataTable DirDirEntryToVirtualPackageDirStructTable = dataSet.Tables.Add("DirEntryToVirtualPackageDirStructTable");
            DataColumn column;

            column = DirDirEntryToVirtualPackageDirStructTable.Columns.Add("DirID");
            column.DataType = typeof(UInt32);
            column.Unique = true;
            DirDirEntryToVirtualPackageDirStructTable.PrimaryKey = new DataColumn[] { column };

            // DataTable stores the ArrayList as an object without inspecting it, so element types,
            // ordering and duplicate children are entirely up to whoever builds the list.
            column = DirDirEntryToVirtualPackageDirStructTable.Columns.Add("ChildDirIDs");
            column.DataType = typeof(ArrayList);

            return DirDirEntryToVirtualPackageDirStructTable;
        }

        protected System.Data.DataTable CreateDirEntryToBindingUnitDirStructTable(System.Data.DataSet dataSet) {
            // The table name registered here is "DirDirEntryToBindingUnitDirStructTable", with the
            // doubled prefix, and lookups by name must use that exact string.
            DataTable DirDirEntryToBindingUnitDirStructTable = dataSet.Tables.Add("DirDirEntryToBindingUnitDirStructTable");
            DataColumn column;

            column = DirDirEntryToBindingUnitDirStructTable.Columns.Add("DirID");
            column.DataType = typeof(UInt32);
            column.Unique = true;
            DirDirEntryToBindingUnitDirStructTable.PrimaryKey = new DataColumn[] { column };

            column = DirDirEntryToBindingUnitDirStructTable.Columns.Add("ChildDirIDs");
            column.DataType = typeof(ArrayList);

            return DirDirEntryToBindingUnitDirStructTable;
        }

        /// <summary>
        /// Each grouping row has a UInt32 GroupID key, a one-byte GroupType, an int Order and an
        /// ArrayList of child file IDs; the interleave-unit table below has the same columns under
        /// a different name.
        /// </summary>
        protected System.Data.DataTable CreateSequenceUnitToInterleaveStructTable(System.Data.DataSet dataSet) {
            DataTable sequenceUnitToInterleaveStructTable = dataSet.Tables.Add("SequenceUnitToInterleaveStructTable");
            DataColumn column;

            column = sequenceUnitToInterleaveStructTable.Columns.Add("GroupID");
            column.DataType = typeof(UInt32);
            column.Unique = true;
            sequenceUnitToInterleaveStructTable.PrimaryKey = new DataColumn[] { column };

            column = sequenceUnitToInterleaveStructTable.Columns.Add("GroupType");
            column.DataType = typeof(Byte);

            // Order is unconstrained, so two groups may carry the same value, and any sort by it
            // must settle ties itself.
            column = sequenceUnitToInterleaveStructTable.Columns.Add("Order");
            column.DataType = typeof(int);

            column = sequenceUnitToInterleaveStructTable.Columns.Add("ChildFileIDs");
            column.DataType = typeof(ArrayList);

            return sequenceUnitToInterleaveStructTable;
        }

        protected System.Data.DataTable CreateInterleaveUnitToInterleaveStructTable(System.Data.DataSet dataSet) {
            DataTable interleaveUnitToInterleaveStructTable = dataSet.Tables.Add("InterleaveUnitToInterleaveStructTable");
            DataColumn column;

            column = interleaveUnitToInterleaveStructTable.Columns.Add("GroupID");
            column.DataType = typeof(UInt32);
            column.Unique = true;
            interleaveUnitToInterleaveStructTable.PrimaryKey = new DataColumn[] { column };
            
            column = interleaveUnitToInterleaveStructTable.Columns.Add("GroupType");
            column.DataType = typeof(Byte);

            column = interleaveUnitToInterleaveStructTable.Columns.Add("Order");
            column.DataType = typeof(int);
            
            column = interleaveUnitToInterleaveStructTable.Columns.Add("ChildFileIDs");
            column.DataType = typeof(ArrayList);

            return interleaveUnitToInterleaveStructTable;
        }

        /// <summary>
        /// This table keys by an int TitleID rather than a UInt32 file ID and lists child file IDs
        /// in an ArrayList.
        /// </summary>
        protected System.Data.DataTable CreateTitleContentsToIndexTitleContentsTable(System.Data.DataSet dataSet) {
            DataTable titleContentsToIndexTitleContentsTable = dataSet.Tables.Add("TitleContentsToIndexTitleContentsTable");
            DataColumn column;

            column = titleContentsToIndexTitleContentsTable.Columns.Add("TitleID");
            column.DataType = typeof(int);
            column.Unique = true;
            titleContentsToIndexTitleContentsTable.PrimaryKey = new DataColumn[] { column };

            column = titleContentsToIndexTitleContentsTable.Columns.Add("ChildFileIDs");
            column.DataType = typeof(ArrayList);

            return titleContentsToIndexTitleContentsTable;
        }
        /// <summary>
        /// Each progressive playlist file appears at most once, since PlayListFileID is the key,
        /// with an int Order that is not itself unique.
        /// </summary>
        protected System.Data.DataTable CreateProgressivePlayListTable(System.Data.DataSet dataSet) {
            DataTable progressivePlayListTable = dataSet.Tables.Add("ProgressivePlayListTable");
            DataColumn column;

            column = progressivePlayListTable.Columns.Add("PlayListFileID");
            column.DataType = typeof(UInt32);
            column.Unique = true;
            progressivePlayListTable.PrimaryKey = new DataColumn[] { column };

            column = progressivePlayListTable.Columns.Add("Order");
            column.DataType = typeof(int);

            return progressivePlayListTable;
        }
        /// <summary>
        /// LayerInfo uses an int auto-increment key, so the first row added gets LayerInfoID 0;
        /// every other column is an ordinary value that allows DBNull.
        /// </summary>
        protected System.Data.DataTable CreateLayerInfoTable(System.Data.DataSet dataSet) {
            DataTable layerInfoTable = dataSet.Tables.Add("LayerInfo");
            DataColumn column;

            column = layerInfoTable.Columns.Add("LayerInfoID");
            column.DataType = typeof(int);
            column.AutoIncrement = true;
            column.Unique = true;
            layerInfoTable.PrimaryKey = new DataColumn[] { column };

            column = layerInfoTable.Columns.Add("LayerMaxSize");
            column.DataType = typeof(UInt64);

            column = layerInfoTable.Columns.Add("NumberOfLayer");
            column.DataType = typeof(Byte);

            column = layerInfoTable.Columns.Add("BreakBeforeFileID");
            column.DataType = typeof(UInt32);

            // IsLayerBreakPTS sits beside both BreakBeforeFileID and the StcID, LayerBreakPTS and
            // tolerance columns; the table stores both sets and does not enforce which of them is
            // filled.
            column = layerInfoTable.Columns.Add("IsLayerBreakPTS");
            column.DataType = typeof(Boolean);

            column = layerInfoTable.Columns.Add("StcID");
            column.DataType = typeof(UInt16);

            // LayerBreakPTS and its tolerance are UInt32, so values above 4294967295 cannot be
            // stored.
            column = layerInfoTable.Columns.Add("LayerBreakPTS");
            column.DataType = typeof(UInt32);

            column = layerInfoTable.Columns.Add("LayerBreakPTSTolerance");
            column.DataType = typeof(UInt32);

            column = layerInfoTable.Columns.Add("MetadataMirrorFileID");
            column.DataType = typeof(UInt32);

            column = layerInfoTable.Columns.Add("DiscType");
            column.DataType = typeof(int);

            return layerInfoTable;
        }

        /// <summary>
        /// The table is registered as "LayoutUpdateInfo", not the method's "Updated" form, and
        /// holds six Boolean columns under an int auto-increment key.
        /// </summary>
        protected System.Data.DataTable CreateLayoutUpdatedInfoTable(System.Data.DataSet dataSet) {
            DataTable volumeInfoTable = dataSet.Tables.Add("LayoutUpdateInfo");
            DataColumn column;

            column = volumeInfoTable.Columns.Add("LayoutInfoID");
            column.DataType = typeof(int);
            column.Unique = true;
            column.AutoIncrement = true;
            volumeInfoTable.PrimaryKey = new DataColumn[] { column };

            // Each flag column allows DBNull, so a freshly added row whose flags were not set
            // reads as DBNull, not false.
            column = volumeInfoTable.Columns.Add("VolumeInfo");
            column.DataType = typeof(Boolean);

            column = volumeInfoTable.Columns.Add("LayerInfo");
            column.DataType = typeof(Boolean);

            column = volumeInfoTable.Columns.Add("FileEntryListInfo");
            column.DataType = typeof(Boolean);
            
            column = volumeInfoTable.Columns.Add("VirtualPackageInfo");
            column.DataType = typeof(Boolean);

            column = volumeInfoTable.Columns.Add("InterleaveGroupingInfo");
            column.DataType = typeof(Boolean);
            
            column = volumeInfoTable.Columns.Add("CPInfo");
            column.DataType = typeof(Boolean);

            return volumeInfoTable;
        }
        /// <summary>
        /// CPInfoTable keys by an int CpInfoID that is not auto-incremented, so callers must assign
        /// it, and a second row with the same CpInfoID throws ConstraintException.
        /// </summary>
        protected System.Data.DataTable CreateCPInfoTable(System.Data.DataSet dataSet) {
            DataTable cpInfoTable = dataSet.Tables.Add("CPInfoTable");
            DataColumn column;

            column = cpInfoTable.Columns.Add("CpInfoID");
            column.DataType = typeof(int);
            column.Unique = true ;
            cpInfoTable.PrimaryKey = new DataColumn[] { column };

            column = cpInfoTable.Columns.Add("IsCpCmf");
            column.DataType = typeof(Boolean);

            column = cpInfoTable.Columns.Add("CptblVer");
            column.DataType = typeof(String);

            column = cpInfoTable.Columns.Add("VolumeID");
            column.DataType = typeof(String);

            column = cpInfoTable.Columns.Add("CpMode");
            column.DataType = typeof(int);

            column = cpInfoTable.Columns.Add("Pmsn");
            column.DataType = typeof(Boolean);

            return cpInfoTable;
        }
        /// <summary>
        /// Each file appears at most once because FileID is the key; CpsUnitNo, SegmentNo and
        /// VariationNo are plain nullable ints, so several files may share the same numbers.
        /// </summary>
        protected System.Data.DataTable CreateCPSFileEntriesTable(System.Data.DataSet dataSet) {
            DataTable cpsFileEntriesTable = dataSet.Tables.Add("CPSFileEntriesTable");
            DataColumn column;
            column = cpsFileEntriesTable.Columns.Add("FileID");
            column.DataType = typeof(int);
            column.Unique = true;
            cpsFileEntriesTable.PrimaryKey = new DataColumn[] { column };

            column = cpsFileEntriesTable.Columns.Add("CpsUnitNo");
            column.DataType = typeof(int);

            column = cpsFileEntriesTable.Columns.Add("SegmentNo");
            column.DataType = typeof(int);

            column = cpsFileEntriesTable.Columns.Add("VariationNo");
            column.DataType = typeof(int);

            return cpsFileEntriesTable;
        }

        /// <summary>
        /// PlayLists rows hold per-playlist settings keyed by a caller-supplied Int64 ID, with
        /// UoMaskTableID and ExtensionDataIdRef as unenforced Int64 references.
        /// </summary>
        protected System.Data.DataTable CreatePlayListsTable(System.Data.DataSet dataSet) {
            DataTable playListsTable = dataSet.Tables.Add("PlayLists");
            DataColumn column;

            column = playListsTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            playListsTable.PrimaryKey = new DataColumn[] { column };

            // Playback Type
            column = playListsTable.Columns.Add("PlayListPlaybackType");
            column.DataType = typeof(Byte);

            column = playListsTable.Columns.Add("PlaybackCount");
            column.DataType = typeof(UInt16);

            // UoMaskTableID has the same Int64 type as the UoMaskTables ID key, so it can be
            // passed to Rows.Find on that table, but nothing stops it naming a row that does not
            // exist.
            column = playListsTable.Columns.Add("UoMaskTableID");
            column.DataType = typeof(Int64);

            column = playListsTable.Columns.Add("PlayListRandomAccessFlag");
            column.DataType = typeof(Boolean);

            column = playListsTable.Columns.Add("PlayListAudioMixAppFlag");
            column.DataType = typeof(Boolean);
            
            column = playListsTable.Columns.Add("PlayListLosslessMayBypassMixerFlag");
            column.DataType = typeof(Boolean);

            column = playListsTable.Columns.Add("ExtensionDataIdRef");
            column.DataType = typeof(Int64);

            column = playListsTable.Columns.Add("PlayListType");
            column.DataType = typeof(int);

            
            // IsUsedContent is an ordinary nullable Boolean like the flag columns above, so rows
            // where it was never set read as DBNull.
            column = playListsTable.Columns.Add("IsUsedContent");
            column.DataType = typeof(Boolean);

            return playListsTable;
        }

        /// <summary>
        /// The PlayItem, SubPath and Plmark link tables share one shape: an Int64 owner ID key and
        /// an ArrayList of child IDs, so each playlist ID has at most one child list per table.
        /// </summary>
        protected System.Data.DataTable CreatePlayItemToPlayListTable(System.Data.DataSet dataSet) {
            DataTable playItemToPlayListTable = dataSet.Tables.Add("PlayItemToPlayList");
            DataColumn column;

            column = playItemToPlayListTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            playItemToPlayListTable.PrimaryKey = new DataColumn[] { column };

            // ChildIdList is opaque to the DataTable, and the order of IDs within it is kept only
            // as the ArrayList keeps it.
            column = playItemToPlayListTable.Columns.Add("ChildIdList");
            column.DataType = typeof(ArrayList);

            return playItemToPlayListTable;
        }

        protected System.Data.DataTable CreateSubPathToPlayListTable(System.Data.DataSet dataSet) {
            DataTable subPathToPlayListTable = dataSet.Tables.Add("SubPathToPlayList");
            DataColumn column;

            column = subPathToPlayListTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            subPathToPlayListTable.PrimaryKey = new DataColumn[] { column };

            column = subPathToPlayListTable.Columns.Add("ChildIdList");
            column.DataType = typeof(ArrayList);

            return subPathToPlayListTable;
        }

        protected System.Data.DataTable CreatePlmarkToPlayListTable(System.Data.DataSet dataSet) {
                DataTable PlmarkToPlayListTable = dataSet.Tables.Add("PlmarkToPlayList");
                DataColumn column;

                column = PlmarkToPlayListTable.Columns.Add("ID");
                column.DataType = typeof(Int64);
                column.Unique = true;
                PlmarkToPlayListTable.PrimaryKey = new DataColumn[] { column };

                column = PlmarkToPlayListTable.Columns.Add("ChildIdList");
                column.DataType = typeof(ArrayList);

                return PlmarkToPlayListTable;
            }

        /// <summary>
        /// UoMaskTables stores each mask as one unsigned 64-bit value under an Int64 key.
        /// </summary>
        protected System.Data.DataTable CreateUoMaskTablesTable(System.Data.DataSet dataSet) {
            DataTable uoMaskTablesTable = dataSet.Tables.Add("UoMaskTables");
            DataColumn column;

            column = uoMaskTablesTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            uoMaskTablesTable.PrimaryKey = new DataColumn[] { column };

            column = uoMaskTablesTable.Columns.Add("UoMaskTableValue");
            column.DataType = typeof(UInt64);

            return uoMaskTablesTable;
        }

        /// <summary>
        /// PiPMetadataHeader is keyed on the pair Order plus ParentObjectID rather than on a single
        /// ID, so one parent can own many headers as long as each has a distinct Order.
        /// </summary>
        protected System.Data.DataTable CreatePiPMetadataHeaderTable(System.Data.DataSet dataSet) {
            DataTable pipMetadataHeaderTable = dataSet.Tables.Add("PiPMetadataHeader");
            DataColumn column;
            DataColumn order;
            DataColumn parent;

            column = pipMetadataHeaderTable.Columns.Add("MetadataHeaderID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            // MetadataHeaderID is auto-incremented and unique but is not the primary key, so
            // Rows.Find must be given Order and ParentObjectID, not this column.
            column.AutoIncrement = true;

            // ID has no Unique flag here, so several header rows may share it.
            column = pipMetadataHeaderTable.Columns.Add("ID");
            column.DataType = typeof(Int64);

            order = pipMetadataHeaderTable.Columns.Add("Order");
            order.DataType = typeof(int);

            parent = pipMetadataHeaderTable.Columns.Add("ParentObjectID");
            parent.DataType = typeof(Int64);

            column = pipMetadataHeaderTable.Columns.Add("RefToPlayItemID");
            column.DataType = typeof(Int32);

            column = pipMetadataHeaderTable.Columns.Add("RefToSecVideoStreamId");
            column.DataType = typeof(Int32);

            column = pipMetadataHeaderTable.Columns.Add("PiPTimeLineType");
            column.DataType = typeof(Byte);

            column = pipMetadataHeaderTable.Columns.Add("IsLumaKey");
            column.DataType = typeof(Boolean);

            column = pipMetadataHeaderTable.Columns.Add("TrickPlayingFlag");
            column.DataType = typeof(Boolean);

            column = pipMetadataHeaderTable.Columns.Add("UpperLimitLumaKey");
            column.DataType = typeof(Byte);


            // The composite key makes both Order and ParentObjectID non-null; for example rows (0,
            // 5) and (1, 5) can coexist, but adding a second (0, 5) throws ConstraintException.
            pipMetadataHeaderTable.PrimaryKey = new DataColumn[] { order, parent };

            return pipMetadataHeaderTable;
        }

        /// <summary>
        /// PiPMetadataData has no surrogate column at all: the primary key is the pair Order plus
        /// OwnerID, so each owner holds at most one entry per Order value.
        /// </summary>
        protected System.Data.DataTable CreatePiPMetadataDataTable(System.Data.DataSet dataSet) {
            DataTable pipMetadataDataTable = dataSet.Tables.Add("PiPMetadataData");
            DataColumn order;
            DataColumn parent;
            DataColumn column;

            order = pipMetadataDataTable.Columns.Add("Order");
            order.DataType = typeof(int);

            parent = pipMetadataDataTable.Columns.Add("OwnerID");
            parent.DataType = typeof(Int64);

            // The timestamp is UInt32 and the two positions are UInt16, so positions range from 0
            // to 65535.
            column = pipMetadataDataTable.Columns.Add("PiPMetadataTimeStamp");
            column.DataType = typeof(UInt32);

            column = pipMetadataDataTable.Columns.Add("PiPHorizontalPosition");
            column.DataType = typeof(UInt16);

            column = pipMetadataDataTable.Columns.Add("PiPVerticalPosition");
            column.DataType = typeof(UInt16);

            column = pipMetadataDataTable.Columns.Add("PiPScaleType");
            column.DataType = typeof(Byte);


            // Rows.Find on this table takes both values in key order, Order first and OwnerID
            // second, for example Find(new object[] { 2, 7L }).
            pipMetadataDataTable.PrimaryKey = new DataColumn[] { order, parent };
            
            return pipMetadataDataTable;
        }

        /// <summary>
        /// SkInfo pairs an auto-incremented Int64 key, starting at 0, with a single SkMap string.
        /// </summary>
        protected System.Data.DataTable CreateSkInfoTable(System.Data.DataSet dataSet) {
            DataTable skInfoTable = dataSet.Tables.Add("SkInfo");
            DataColumn column;

            column = skInfoTable.Columns.Add("ID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;

            skInfoTable.PrimaryKey = new DataColumn[] { column };

            column = skInfoTable.Columns.Add("SkMap");
            column.DataType = typeof(string);

            return skInfoTable;
        }
        /// <summary>
        /// SKB keys by a caller-supplied Int32 ID and holds references to a base playlist, a start
        /// playlist and a folder, plus an OwnerID; none of these is enforced as a relation.
        /// </summary>
        protected System.Data.DataTable CreateSKBTable(System.Data.DataSet dataSet) {
            DataTable SKBTable = dataSet.Tables.Add("SKB");
            DataColumn column;

            column = SKBTable.Columns.Add("ID");
            column.DataType = typeof(Int32);
            column.Unique = true;
            SKBTable.PrimaryKey = new DataColumn[] { column };

            column = SKBTable.Columns.Add("BasePlaylistIdRef");
            column.DataType = typeof(Int64);

            column = SKBTable.Columns.Add("StartSkPlaylistIdRef");
            column.DataType = typeof(Int32);

            column = SKBTable.Columns.Add("SkbFolderIdRef");
            column.DataType = typeof(Int64);

            column = SKBTable.Columns.Add("OwnerID");
            column.DataType = typeof(Int64);

            return SKBTable;
        }
        /// <summary>
        /// Segment, like Variant below, separates a table-generated SegmentID key from a
        /// caller-supplied ID that has no Unique flag, so the same ID may appear in several rows.
        /// </summary>
        protected System.Data.DataTable CreateSegmentTable(System.Data.DataSet dataSet) {
            DataTable SegmentTable = dataSet.Tables.Add("Segment");
            DataColumn column;

            column = SegmentTable.Columns.Add("SegmentID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            SegmentTable.PrimaryKey = new DataColumn[] { column };

            column = SegmentTable.Columns.Add("ID");
            column.DataType = typeof(Int32);

            column = SegmentTable.Columns.Add("BasePlayitemIdRef");
            column.DataType = typeof(Int64);

            column = SegmentTable.Columns.Add("OwnerID");
            column.DataType = typeof(Int32);
            return SegmentTable;
        }
        /// <summary>
        /// Variant rows link a non-unique Int32 ID to a clip info through ClipInfoIDRef and to an
        /// owner through OwnerID, with VariantID generated by AutoIncrement as the only key.
        /// </summary>
        protected System.Data.DataTable CreateVariantTable(System.Data.DataSet dataSet) {
            DataTable VariantTable = dataSet.Tables.Add("Variant");
            DataColumn column;

            column = VariantTable.Columns.Add("VariantID");
            column.DataType = typeof(Int64);
            column.Unique = true;
            column.AutoIncrement = true;
            VariantTable.PrimaryKey = new DataColumn[] { column };

            column = VariantTable.Columns.Add("ID");
            column.DataType = typeof(Int32);

            column = VariantTable.Columns.Add("ClipInfoIDRef");
            column.DataType = typeof(Int64);

            column = VariantTable.Columns.Add("OwnerID");
            column.DataType = typeof(Int64);

            return VariantTable;
        }
    }
}
