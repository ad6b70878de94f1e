/*
 * Builds the in-memory schema of an ADO.NET DataSet: each Create…Table method adds one named
 * DataTable, gives each column a CLR type, and sets a single-column primary key. Most entity
 * tables key on an Int64 "ID" that callers supply. A few side tables (time codes, ISRCs, closed
 * captions, AVC descriptors) generate their own keys by auto-increment. The small lookup tables
 * map a numeric BDID, SoundID or FontFileNameID to an Int64 ID. CreateRelations then runs every
 * relation builder over the same DataSet. CreateAnchorObjects seeds four root folders and one row
 * in the title BDID table, so it needs that table to exist already.
 */
using System;
using System.Data;
using System.Collections;
using QuareTor.Database;

namespace QuareTor.Database.DataSet
{
	public partial class AuthDBDataSet : IAuthDBDataSet
	{
		#region Create
		// protected functions

		/// <summary>
		/// Create relations
		/// </summary>
		protected void CreateRelations(System.Data.DataSet dataSet)
		{
            // Every builder receives the same DataSet and none returns a value. An exception
            // thrown by one propagates out of CreateRelations and skips all builders after it.
            // Keep the sequence in mind when inserting a new call.
            CreateFileResourcesRelations(dataSet);

            CreateGraphicsRelations(dataSet);

            CreateVideosRelations(dataSet);
            CreateVideoMpeg2Relations(dataSet);
            CreateVideoMpeg4AvcRelations(dataSet);
            CreateVideoVC1Relations(dataSet);

            CreateAudiosRelations(dataSet);
            CreateAudioWavesRelations(dataSet);
            CreateAudioAc3Relations(dataSet);
            CreateAudioDtsHDRelations(dataSet);
            CreateAudioDtsRelations(dataSet);

            CreateIGsRelations(dataSet);
            CreateIGEpochsRelations(dataSet);
            CreateIGDisplaySetsRelations(dataSet);
            CreateIGPagesRelations(dataSet);
            CreateIGPGWindowsRelations(dataSet);
            CreateIGEffectSequencesRelations(dataSet);
            CreateIGEffectsRelations(dataSet);
            CreateCompositionsRelations(dataSet);
            CreateIGPGPalettesRelations(dataSet);
            CreateIGBogsRelations(dataSet);
            CreateIGButtonsRelations(dataSet);
            CreateObjectDataToButtonStateInfoRelations(dataSet);

            CreatePGsRelations(dataSet);
            CreatePGEpochsRelations(dataSet);
            CreatePGDisplaySetsRelations(dataSet);
            CreatePGPagesRelations(dataSet);

            CreateTextSTsRelations(dataSet);
            CreateDialogPresentationsRelations(dataSet);
            CreateDialogStylesRelations(dataSet);
            CreateRegionStylesRelations(dataSet);
            CreateDialogRegionsRelations(dataSet);
            CreateUserControlStylesRelations(dataSet);
            CreateRegionSubtitlesRelations(dataSet);
            CreateTextSTPalettesRelations(dataSet);

            CreateStillImagesRelations(dataSet);

            CreateTiffsRelations(dataSet);
            CreatePngsRelations(dataSet);

            CreateOdsesRelations(dataSet);

            CreateSoundsRelations(dataSet);

            CreateFontsRelations(dataSet);

            CreateFoldersRelations(dataSet);

            // Playlist-related builders, including the multi-angle, segment and PiP metadata
            // links, run as one group before the clip-info and stream-info builders further down.
            CreatePlayListsRelations(dataSet);
            CreateUoMaskTablesRelations(dataSet);
            CreatePiPMetadataBlockRelations(dataSet);
            CreatePiPMetadataDataToMetadataHeaderRelations(dataSet);
            CreateSKBToSkInfoRelation(dataSet);
            CreateSegmentToSKBRelation(dataSet);
            CreateVariantToSegmentRelation(dataSet);
            CreateMultiAngleToVariantRelation(dataSet);

            CreatePlMarksRelations(dataSet);
            CreatePlayItemsRelations(dataSet);
            CreateAngleToMultiAngleBlockRelations(dataSet);
            CreateAnglesRelations(dataSet);
            CreateSubPathsRelations(dataSet);
            CreateSubPlayItemToSubPathRelations(dataSet);
            CreateSubPlayItemRelations(dataSet);
            CreateSubClipEntryToSubPlayItemRelations(dataSet);

            CreateClipInfosRelations(dataSet);
            CreateRefPlayItemInfoRelation(dataSet);
            CreateRefSubPlayItemInfoRelation(dataSet);
            CreateVideoStreamInfoRelation(dataSet);
            CreatePrimaryAudioStreamInfoRelation(dataSet);
            CreatePGStreamInfoRelation(dataSet);
            CreateIGStreamInfoRelation(dataSet);
            CreateTextSTStreamInfoRelation(dataSet);
            CreateSecondaryAudioStreamInfoRelation(dataSet);
            CreateSecondaryVideoStreamInfoRelation(dataSet);

            // The three coefficient builders are called parent first: coefficients to DbObjects,
            // then entries to their owning coefficient, then infos to their owning entry.
            CreateCoeffsToDbObjectsRelation(dataSet);
            CreateCoeffEntriesToOwnerCoeffRelation(dataSet);
            CreateCoeffInfosToOwnerCoeffEntryRelation(dataSet);

            CreateIndexBasesRelations(dataSet);
            CreateFirstPlaybacksRelations(dataSet);
            CreateTopMenusRelations(dataSet);
            CreateTitlesRelations(dataSet);

            CreateMovieObjectsRelations(dataSet);
            CreateNaviCmdListsRelations(dataSet);
            CreateLabelInfoToNaviCmdListRelations(dataSet);
            CreateNaviCmdsToNaviCmdListRelations(dataSet);
            CreateSelectedIGToOwnerScenarioObjectInfoRelations(dataSet);

            CreateRequestTsFileToMuxRequestInfoRelations(dataSet);
            CreateRequestEsPathToMuxRequestInfoRelations(dataSet);
            CreateRequestCLPIFileToMuxRequestInfoRelations(dataSet);
            CreateRequestMPLSFileToMuxRequestInfoRelations(dataSet);
            CreateRequestFSFileToMuxRequestInfoRelations(dataSet);

            // The BD-J builders link objects, jars, applications, profiles and application names
            // back to DbObjects, and they are the last calls in the sequence.
            CreateBDJObjectsToDbObjectsRelations(dataSet);
            CreateJarsToDbObjectsRelations(dataSet);
            CreateBDJApplicationsToDbObjectsRelations(dataSet);
            CreateBDJProfilesToDbObjectsRelations(dataSet);
            CreateBDJAppNamesToDbObjectsRelations(dataSet);
		}

		/// <summary>
		/// Create anchor objects
		/// </summary>
		protected void CreateAnchorObjects(System.Data.DataSet dataSet)
		{
			// The accessor wraps this dataset object, not the DataSet argument. The folders
			// registered below go wherever the accessor writes, through SetDbFolder.
			DataSetAccessor accessor = new DataSetAccessor(this);

			// The root folders use negative IDs (-1, -2, -3, -10). This keeps them apart from the
			// IDs that other code supplies for ordinary objects.
			DbFolder folderOfData = new DbFolder();
			folderOfData.SetId(-1);
			folderOfData.SetName("rootFolderOfData");
			// A root folder names itself as its own parent, for example folder -1 has
			// ParentFolderID -1. Code that walks up the parent chain must therefore stop when the
			// parent equals the current ID, or it will loop on a root.
			folderOfData.SetParentFolderId(-1);
			// All four anchors are created with IsUpdate false.
			folderOfData.SetIsUpdate(false);

			DbFolder folderOfStream = new DbFolder();
			folderOfStream.SetId(-2);
			folderOfStream.SetName("rootFolderOfStream");
			folderOfStream.SetParentFolderId(-2);
			folderOfStream.SetIsUpdate(false);

			DbFolder folderOfScenario = new DbFolder();
			folderOfScenario.SetId(-3);
			folderOfScenario.SetName("rootFolderOfScenario");
			folderOfScenario.SetParentFolderId(-3);
			folderOfScenario.SetIsUpdate(false);

			DbFolder folderOfLayout = new DbFolder();
			// The last root takes -10 rather than -4, so IDs -4 through -9 are left unused by the
			// anchors.
			folderOfLayout.SetId(-10);
			folderOfLayout.SetName("rootFolderOfNonDisplay");
			folderOfLayout.SetParentFolderId(-10);
			folderOfLayout.SetIsUpdate(false);

			// Registration order is data, stream, scenario, then non-display. Each folder is fully
			// configured before it is handed to the accessor.
			accessor.SetDbFolder(folderOfData);
			accessor.SetDbFolder(folderOfStream);
			accessor.SetDbFolder(folderOfScenario);
			accessor.SetDbFolder(folderOfLayout);

			// m_titleBDIDsTable must already hold a table with an Int32 "BDID" primary key, such
			// as the one CreateTitleBDIDsTable builds. Otherwise NewRow or the "BDID" indexer
			// fails.
			DataRow filterRow = m_titleBDIDsTable.NewRow();
			// Only BDID is set, so the row's "ID" cell stays DBNull. Because BDID is the primary
			// key, any later attempt to add another row with BDID 0 raises a ConstraintException,
			// and calling CreateAnchorObjects twice on the same table fails here.
			filterRow["BDID"] = 0;
			m_titleBDIDsTable.Rows.Add(filterRow);
		}

		/// <summary>
		/// Creating DbObjects table
		/// </summary>
		protected DataTable CreateDbObjectsTable(System.Data.DataSet dataSet)
		{
			// DataTableCollection.Add throws DuplicateNameException if "DbObjects" already exists,
			// so each Create…Table method can run only once per DataSet.
			DataTable dbObjectsTable = dataSet.Tables.Add("DbObjects");
			DataColumn iDColumn;

			// Columns.Add(name) creates a String column. The DataType is switched to Int64 right
			// after, which the library allows only while the table holds no rows. The same
			// add-then-retype pattern repeats for every column in this file.
			iDColumn = dbObjectsTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			// Setting PrimaryKey makes the column disallow nulls as well as duplicates. A row
			// added without an ID throws NoNullAllowedException, and a repeated ID throws
			// ConstraintException.
			dbObjectsTable.PrimaryKey = new DataColumn[] {iDColumn};

			// A Byte column accepts 0 to 255. Assigning a value outside that range is rejected
			// when it is set.
			iDColumn = dbObjectsTable.Columns.Add("DataObjectType");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = dbObjectsTable.Columns.Add("Name");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = dbObjectsTable.Columns.Add("IsVirtual");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = dbObjectsTable.Columns.Add("IsUpdate");
			iDColumn.DataType = Type.GetType("System.Boolean");

			// Both parent columns are Int64 and nullable. ParentFolderID can therefore hold the
			// negative root IDs seeded by CreateAnchorObjects, for example -2.
			iDColumn = dbObjectsTable.Columns.Add("ParentFolderID");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = dbObjectsTable.Columns.Add("ParentObjectID");
			iDColumn.DataType = Type.GetType("System.Int64");

			return dbObjectsTable;
		}

		/// <summary>
		/// Creating FileResources table
		/// </summary>
		protected DataTable CreateFileResourcesTable(System.Data.DataSet dataSet)
		{
			// FileResources keys on an Int64 "ID" with no auto-increment, so the caller must
			// supply an ID for each row.
			DataTable fileResourcesTable = dataSet.Tables.Add("FileResources");
			DataColumn iDColumn;

			iDColumn = fileResourcesTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			fileResourcesTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = fileResourcesTable.Columns.Add("FilePath");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = fileResourcesTable.Columns.Add("FileSize");
			iDColumn.DataType = Type.GetType("System.Int64");

			// FileTime is stored as text, not DateTime. Sorting or comparing it in a DataView is
			// ordinal string comparison, not chronological.
			iDColumn = fileResourcesTable.Columns.Add("FileTime");
			iDColumn.DataType = Type.GetType("System.String");

			return fileResourcesTable;
		}

		/// <summary>
		/// Creating TimeCodes table
		/// </summary>
		protected DataTable CreateTimeCodesTable(System.Data.DataSet dataSet)
		{
			DataTable timeCodesTable = dataSet.Tables.Add("TimeCodes");
			DataColumn iDColumn;

			// This key auto-increments with the library defaults, seed 0 and step 1. The first
			// TimeCodes row gets 0, the next 1, and so on; an explicitly assigned higher value
			// moves the next generated value past it.
			iDColumn = timeCodesTable.Columns.Add("TimeCodeID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			iDColumn.AutoIncrement = true;
			timeCodesTable.PrimaryKey = new DataColumn[] {iDColumn};

			// Hour, Minute, Second and Frame are plain Int32 columns with no range constraint. A
			// row such as 25:70:99:500 is stored as given.
			iDColumn = timeCodesTable.Columns.Add("Hour");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = timeCodesTable.Columns.Add("Minute");
			iDColumn.DataType = Type.GetType("System.Int32");
			
			iDColumn = timeCodesTable.Columns.Add("Second");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = timeCodesTable.Columns.Add("Frame");
			iDColumn.DataType = Type.GetType("System.Int32");

			return timeCodesTable;
		}


		/// <summary>
		/// Creating Isrcs table
		/// </summary>
		protected DataTable CreateIsrcsTable(System.Data.DataSet dataSet)
		{
			DataTable isrcsTable = dataSet.Tables.Add("Isrcs");
			DataColumn iDColumn;

			// IsrcID auto-increments from 0 like TimeCodeID, so Videos and Audios rows can refer
			// to an ISRC row by the generated number.
			iDColumn = isrcsTable.Columns.Add("IsrcID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			iDColumn.AutoIncrement = true;
			isrcsTable.PrimaryKey = new DataColumn[] {iDColumn};

			// No MaxLength is set on these String columns, so values of any length are kept.
			// RecordingYear stays text, so leading zeros such as "07" survive.
			iDColumn = isrcsTable.Columns.Add("CountryCode");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = isrcsTable.Columns.Add("CopyrightHolder");
			iDColumn.DataType = Type.GetType("System.String");
			
			iDColumn = isrcsTable.Columns.Add("RecordingYear");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = isrcsTable.Columns.Add("RecordingNumber");
			iDColumn.DataType = Type.GetType("System.String");

			return isrcsTable;
		}

		/// <summary>
		/// Creating PlayListBDIDsTable table
		/// </summary>
		protected DataTable CreatePlayListBDIDsTable(System.Data.DataSet dataSet)
		{
			// BDID is an Int32 primary key, so each BDID maps to at most one row. Values outside
			// the Int32 range cannot be stored.
			DataTable bdidsTable = dataSet.Tables.Add("PlayListBDIDsTable");
			DataColumn bdidColumn;

			bdidColumn = bdidsTable.Columns.Add("BDID");
			bdidColumn.DataType = Type.GetType("System.Int32");
			bdidColumn.Unique = true;
			bdidsTable.PrimaryKey = new DataColumn[] {bdidColumn};

			// "ID" has no Unique flag, so two BDIDs may point at the same Int64 ID.
			bdidColumn = bdidsTable.Columns.Add("ID");
			bdidColumn.DataType = Type.GetType("System.Int64");
			
			return bdidsTable;
		}

		/// <summary>
		/// Creating TitleBDIDsTable table
		/// </summary>
		protected DataTable CreateTitleBDIDsTable(System.Data.DataSet dataSet)
		{
			// This is the table shape that CreateAnchorObjects expects behind m_titleBDIDsTable,
			// where it reserves BDID 0.
			DataTable bdidsTable = dataSet.Tables.Add("TitleBDIDsTable");
			DataColumn bdidColumn;

			bdidColumn = bdidsTable.Columns.Add("BDID");
			bdidColumn.DataType = Type.GetType("System.Int32");
			bdidColumn.Unique = true;
			bdidsTable.PrimaryKey = new DataColumn[] {bdidColumn};

			bdidColumn = bdidsTable.Columns.Add("ID");
			bdidColumn.DataType = Type.GetType("System.Int64");

			return bdidsTable;
		}

		/// <summary>
		/// Creating MovieObjectBDIDsTable table
		/// </summary>
		protected DataTable CreateMovieObjectBDIDsTable(System.Data.DataSet dataSet)
		{
			// Same two-column shape as the playlist and title BDID tables: an Int32 BDID key and a
			// non-unique Int64 ID.
			DataTable bdidsTable = dataSet.Tables.Add("MovieObjectBDIDsTable");
			DataColumn bdidColumn;

			bdidColumn = bdidsTable.Columns.Add("BDID");
			bdidColumn.DataType = Type.GetType("System.Int32");
			bdidColumn.Unique = true;
			bdidsTable.PrimaryKey = new DataColumn[] {bdidColumn};

			bdidColumn = bdidsTable.Columns.Add("ID");
			bdidColumn.DataType = Type.GetType("System.Int64");
			
			return bdidsTable;
		}

		/// <summary>
		/// Creating ClipInfoBDIDsTable table
		/// </summary>
		protected DataTable CreateClipInfoBDIDsTable(System.Data.DataSet dataSet)
		{
			// Clip info BDIDs also use the Int32 BDID key, so clip info lookups share the playlist
			// table's key range.
			DataTable bdidsTable = dataSet.Tables.Add("ClipInfoBDIDsTable");
			DataColumn bdidColumn;

			bdidColumn = bdidsTable.Columns.Add("BDID");
			bdidColumn.DataType = Type.GetType("System.Int32");
			bdidColumn.Unique = true;
			bdidsTable.PrimaryKey = new DataColumn[] {bdidColumn};

			bdidColumn = bdidsTable.Columns.Add("ID");
			bdidColumn.DataType = Type.GetType("System.Int64");

			return bdidsTable;
		}

		/// <summary>
		/// Creating SoundIDsTable table
		/// </summary>
		protected DataTable CreateSoundIDsTable(System.Data.DataSet dataSet)
		{
			DataTable soundIDsTable = dataSet.Tables.Add("SoundIDsTable");
			DataColumn soundIDColumn;

			// SoundID is UInt32, so negative keys are rejected and values up to 4294967295 fit.
			soundIDColumn = soundIDsTable.Columns.Add("SoundID");
			soundIDColumn.DataType = Type.GetType("System.UInt32");
			soundIDColumn.Unique = true;
			soundIDsTable.PrimaryKey = new DataColumn[] {soundIDColumn};

			soundIDColumn = soundIDsTable.Columns.Add("ID");
			soundIDColumn.DataType = Type.GetType("System.Int64");

			return soundIDsTable;
		}


		/// <summary>
		/// Creating FontFileNameIDsTable table
		/// </summary>
		protected DataTable CreateFontFileNameIDsTable(System.Data.DataSet dataSet)
		{
			DataTable fontFileNameIDsTable = dataSet.Tables.Add("FontFileNameIDsTable");
			DataColumn fontFileNameIDColumn;

			// FontFileNameID is UInt32 like SoundID, mapping each font file number to one Int64
			// ID.
			fontFileNameIDColumn = fontFileNameIDsTable.Columns.Add("FontFileNameID");
			fontFileNameIDColumn.DataType = Type.GetType("System.UInt32");
			fontFileNameIDColumn.Unique = true;
			fontFileNameIDsTable.PrimaryKey = new DataColumn[] {fontFileNameIDColumn};

			fontFileNameIDColumn = fontFileNameIDsTable.Columns.Add("ID");
			fontFileNameIDColumn.DataType = Type.GetType("System.Int64");

			return fontFileNameIDsTable;
		}


		/// <summary>
		/// Creating BDJObjectBDIDsTable table
		/// </summary>
		protected DataTable CreateBDJObjectBDIDsTable(System.Data.DataSet dataSet)
		{
			DataTable bdidsTable = dataSet.Tables.Add("BDJObjectBDIDsTable");
			DataColumn bdidColumn;

			// Unlike the Int32 BDID tables above, the BD-J object table keys on an Int64 BDID, so
			// values beyond the Int32 range are accepted here.
			bdidColumn = bdidsTable.Columns.Add("BDID");
			bdidColumn.DataType = Type.GetType("System.Int64");
			bdidColumn.Unique = true;
			bdidsTable.PrimaryKey = new DataColumn[] {bdidColumn};

			bdidColumn = bdidsTable.Columns.Add("ID");
			bdidColumn.DataType = Type.GetType("System.Int64");

			return bdidsTable;
		}

		/// <summary>
		/// Creating JarBDIDsTable table
		/// </summary>
		protected DataTable CreateJarBDIDsTable(System.Data.DataSet dataSet)
		{
			DataTable bdidsTable = dataSet.Tables.Add("JarBDIDsTable");
			DataColumn bdidColumn;

			// The jar lookup table also uses an Int64 BDID key.
			bdidColumn = bdidsTable.Columns.Add("BDID");
			bdidColumn.DataType = Type.GetType("System.Int64");
			bdidColumn.Unique = true;
			bdidsTable.PrimaryKey = new DataColumn[] {bdidColumn};

			bdidColumn = bdidsTable.Columns.Add("ID");
			bdidColumn.DataType = Type.GetType("System.Int64");

			return bdidsTable;
		}

		/// <summary>
		/// Create Videos table
		/// </summary>
		protected DataTable CreateVideosTable(System.Data.DataSet dataSet)
		{
			DataTable videosTable = dataSet.Tables.Add("Videos");
			DataColumn iDColumn;

			// Videos is keyed by a caller-supplied Int64 ID of the same type as DbObjects.ID. The
			// codec-specific tables below use the same key type.
			iDColumn = videosTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			videosTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = videosTable.Columns.Add("EncodeType");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = videosTable.Columns.Add("VideoFormat");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videosTable.Columns.Add("HorizontalSize");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = videosTable.Columns.Add("VerticalSize");
			iDColumn.DataType = Type.GetType("System.Int32");

			// Both time columns are Int64, the type of the auto-incremented TimeCodeID. A video
			// stores references to time code rows rather than hour, minute, second and frame
			// values.
			iDColumn = videosTable.Columns.Add("DataStartTimeID");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = videosTable.Columns.Add("DataEndTimeID");
			iDColumn.DataType = Type.GetType("System.Int64");

			// NumOfFrames is signed Int64, while BitRate below is UInt64, which rejects negative
			// values.
			iDColumn = videosTable.Columns.Add("NumOfFrames");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = videosTable.Columns.Add("IsDropFrames");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videosTable.Columns.Add("AspectRatio");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videosTable.Columns.Add("BitRate");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = videosTable.Columns.Add("FrameRate");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videosTable.Columns.Add("MuiFile");
			iDColumn.DataType = Type.GetType("System.String");

			// IsrcID and CCID carry the same names and Int64 type as the auto-increment keys of
			// Isrcs and ClosedCaptions. Nothing in this method constrains them, so any value, or
			// DBNull, is stored.
			iDColumn = videosTable.Columns.Add("IsrcID");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = videosTable.Columns.Add("ClosedCaptionInsert");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videosTable.Columns.Add("CCDataFilePath");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = videosTable.Columns.Add("CCID");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = videosTable.Columns.Add("VideoType");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = videosTable.Columns.Add("IsCreateAUMap");
			iDColumn.DataType =Type.GetType("System.Boolean");
			
			// The column holds a reference to an ArrayList object. Adding or removing paths in
			// that list does not change the cell value, so no row-change event or RowState change
			// follows; assign a new list to the cell to record a change.
			iDColumn = videosTable.Columns.Add("EsFilePathList");
			iDColumn.DataType = Type.GetType("System.Collections.ArrayList");

			iDColumn = videosTable.Columns.Add("MultiEsFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			return videosTable;
		}



		/// <summary>
		/// Create ClosedCaptions table
		/// </summary>
		protected DataTable CreateClosedCaptionsTable(System.Data.DataSet dataSet)
		{
			DataTable closedCaptionsTable = dataSet.Tables.Add("ClosedCaptions");
			DataColumn iDColumn;

			// CCID auto-increments from 0, and Videos.CCID holds the same Int64 type for referring
			// to it.
			iDColumn = closedCaptionsTable.Columns.Add("CCID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			iDColumn.AutoIncrement = true;
			closedCaptionsTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = closedCaptionsTable.Columns.Add("Language");
			iDColumn.DataType = Type.GetType("System.String");

			// CCType, Line21Field, EasyReader and WideAspectRatio are Boolean. Only true, false or
			// DBNull can be stored.
			iDColumn = closedCaptionsTable.Columns.Add("CCType");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = closedCaptionsTable.Columns.Add("Line21Field");
			iDColumn.DataType = Type.GetType("System.Boolean");

			// CaptionServiceNumber is a Byte, limited to 0 through 255.
			iDColumn = closedCaptionsTable.Columns.Add("CaptionServiceNumber");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = closedCaptionsTable.Columns.Add("EasyReader");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = closedCaptionsTable.Columns.Add("WideAspectRatio");
			iDColumn.DataType = Type.GetType("System.Boolean");

			return closedCaptionsTable;
		}




		/// <summary>
		/// Create VideoMpeg2 table
		/// </summary>
		protected DataTable CreateVideoMpeg2Table(System.Data.DataSet dataSet)
		{
			DataTable videoMpeg2Table = dataSet.Tables.Add("VideoMpeg2");
			DataColumn iDColumn;

			// The codec tables use an Int64 ID without auto-increment. A VideoMpeg2 row takes its
			// ID from the caller, not from a generator.
			iDColumn = videoMpeg2Table.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			videoMpeg2Table.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = videoMpeg2Table.Columns.Add("ProfileAndLevel");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoMpeg2Table.Columns.Add("ProgressiveSequence");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videoMpeg2Table.Columns.Add("VbvBufferSize");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = videoMpeg2Table.Columns.Add("LocalHeader");
			iDColumn.DataType = Type.GetType("System.Boolean");

			return videoMpeg2Table;
		}



		/// <summary>
		/// Create VideoMpeg4Avc table
		/// </summary>
		protected DataTable CreateVideoMpeg4AvcTable(System.Data.DataSet dataSet)
		{
			DataTable videoMpeg4AvcTable = dataSet.Tables.Add("VideoMpeg4Avc");
			DataColumn iDColumn;

			// VideoMpeg4Avc is keyed by a caller-supplied Int64 ID, like VideoMpeg2.
			iDColumn = videoMpeg4AvcTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			videoMpeg4AvcTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = videoMpeg4AvcTable.Columns.Add("ProfileIdc");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoMpeg4AvcTable.Columns.Add("LevelIdc");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoMpeg4AvcTable.Columns.Add("FrameMbsOnly");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videoMpeg4AvcTable.Columns.Add("LongGOP");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videoMpeg4AvcTable.Columns.Add("IsContain3_2PullDown");
			iDColumn.DataType = Type.GetType("System.Boolean");

			// The columns ending in _minus1 keep their names as they stand, and this schema
			// applies no offset to them. Whatever the caller computes is stored unchanged within
			// the UInt16 range 0 to 65535.
			iDColumn = videoMpeg4AvcTable.Columns.Add("Pic_width_in_mbs_minus1");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = videoMpeg4AvcTable.Columns.Add("Pic_height_in_map_units_minus1");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = videoMpeg4AvcTable.Columns.Add("Aspect_ratio_idc");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = videoMpeg4AvcTable.Columns.Add("Entropy_coding_mode_flag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videoMpeg4AvcTable.Columns.Add("Bit_rate_scale");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoMpeg4AvcTable.Columns.Add("Cpb_size_scale");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoMpeg4AvcTable.Columns.Add("Cpb_size");
			iDColumn.DataType = Type.GetType("System.UInt64");

			// VideoDescID and TimeAndHrdDescID have the Int64 type of the auto-increment keys of
			// AvcVideoDescriptor and AvcTimingAndHrdDescriptor. This lets an AVC row point to one
			// descriptor row of each kind.
			iDColumn = videoMpeg4AvcTable.Columns.Add("VideoDescID");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = videoMpeg4AvcTable.Columns.Add("TimeAndHrdDescID");
			iDColumn.DataType = Type.GetType("System.Int64");

			return videoMpeg4AvcTable;
		}



		/// <summary>
		/// Create AvcVideoDescriptor table
		/// </summary>
		protected DataTable CreateAvcVideoDescriptorTable(System.Data.DataSet dataSet)
		{
			DataTable avcVideoDescriptorTable = dataSet.Tables.Add("AvcVideoDescriptor");
			DataColumn iDColumn;

			// VideoDescID auto-increments from 0, so a new descriptor row gets its key when added.
			iDColumn = avcVideoDescriptorTable.Columns.Add("VideoDescID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			iDColumn.AutoIncrement = true;
			avcVideoDescriptorTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = avcVideoDescriptorTable.Columns.Add("ProfileIdc");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = avcVideoDescriptorTable.Columns.Add("LevelIdc");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = avcVideoDescriptorTable.Columns.Add("ConstrainSet0Flag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcVideoDescriptorTable.Columns.Add("ConstrainSet1Flag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcVideoDescriptorTable.Columns.Add("ConstrainSet2Flag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcVideoDescriptorTable.Columns.Add("AvcCompatibleFlags");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = avcVideoDescriptorTable.Columns.Add("AvcStillPresent");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcVideoDescriptorTable.Columns.Add("Avc24HourPictureFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			return avcVideoDescriptorTable;
		}



		/// <summary>
		/// Create AvcTimingAndHrdDescriptor table
		/// </summary>
		protected DataTable CreateAvcTimingAndHrdDescriptorTable(System.Data.DataSet dataSet)
		{
			DataTable avcTimingAndHrdDescriptorTable = dataSet.Tables.Add("AvcTimingAndHrdDescriptor");
			DataColumn iDColumn;

			// TimeAndHrdDescID auto-increments from 0, independently of VideoDescID, so both
			// tables can hand out the same numbers.
			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("TimeAndHrdDescID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			iDColumn.AutoIncrement = true;
			avcTimingAndHrdDescriptorTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("HrdManagementValidFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("PictureAndTimingPreset");
			iDColumn.DataType = Type.GetType("System.Boolean");

			// This column name starts with a digit. In DataColumn expressions, DataView.RowFilter
			// or Select it must be written in brackets as [90kHzFlag].
			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("90kHzFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			// N, K and NumUnitsInTick are UInt64, so negative values are rejected.
			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("N");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("K");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("NumUnitsInTick");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("FixedFrameRateFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("TemporalPocFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = avcTimingAndHrdDescriptorTable.Columns.Add("PictureToDisplayConventionFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			return avcTimingAndHrdDescriptorTable;
		}



		/// <summary>
		/// Create VideoVC1Table
		/// </summary>
		protected DataTable CreateVideoVC1Table(System.Data.DataSet dataSet)
		{
			// This table is named "VideoVC1Table", with the suffix, unlike "VideoMpeg2" and
			// "VideoMpeg4Avc". Lookups through dataSet.Tables must use this exact string.
			DataTable videoVC1Table = dataSet.Tables.Add("VideoVC1Table");
			DataColumn iDColumn;

			iDColumn = videoVC1Table.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			videoVC1Table.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = videoVC1Table.Columns.Add("Profile");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoVC1Table.Columns.Add("Level");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoVC1Table.Columns.Add("LongEPS");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videoVC1Table.Columns.Add("AspectRatio");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoVC1Table.Columns.Add("MaxCodecHeight");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = videoVC1Table.Columns.Add("MaxCodecWidth");
			iDColumn.DataType = Type.GetType("System.UInt16");

			// The frame rate is kept as two separate Byte columns, FrameRateNR and FrameRateDR,
			// each limited to 0 to 255.
			iDColumn = videoVC1Table.Columns.Add("FrameRateNR");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoVC1Table.Columns.Add("FrameRateDR");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = videoVC1Table.Columns.Add("Interlace");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = videoVC1Table.Columns.Add("BufferSize");
			iDColumn.DataType = Type.GetType("System.UInt64");

			return videoVC1Table;
		}

		/// <summary>
		/// Create Audios table
		/// </summary>
		protected DataTable CreateAudiosTable(System.Data.DataSet dataSet)
		{
			DataTable audiosTable = dataSet.Tables.Add("Audios");
			DataColumn iDColumn;

			// Audios is keyed by a caller-supplied Int64 ID, in the same way as Videos.
			iDColumn = audiosTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			audiosTable.PrimaryKey = new DataColumn[] {iDColumn};

			iDColumn = audiosTable.Columns.Add("LanguageCode");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = audiosTable.Columns.Add("BitRate");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = audiosTable.Columns.Add("FrameRate");
			iDColumn.DataType = Type.GetType("System.Byte");

			// Unlike Videos, which stores a TimeCodes reference, the audio start time is a plain
			// UInt64 value held directly in the row.
			iDColumn = audiosTable.Columns.Add("DataStartTime");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = audiosTable.Columns.Add("SamplingFrequency");
			iDColumn.DataType = Type.GetType("System.UInt64");

			// IsrcID has the Int64 type of the auto-increment Isrcs key, as in Videos.
			iDColumn = audiosTable.Columns.Add("IsrcID");
			iDColumn.DataType = Type.GetType("System.Int64");

			iDColumn = audiosTable.Columns.Add("NumOfChannel");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audiosTable.Columns.Add("Duration");
			iDColumn.DataType = Type.GetType("System.UInt64");

			iDColumn = audiosTable.Columns.Add("EncodeType");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = audiosTable.Columns.Add("IsCreateAUMap");
			iDColumn.DataType = Type.GetType("System.Boolean");

			// Audio stores a single EsFilePath string, whereas Videos stores an ArrayList of paths
			// in EsFilePathList.
			iDColumn = audiosTable.Columns.Add("EsFilePath");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = audiosTable.Columns.Add("MultiEsFlag");
			iDColumn.DataType = Type.GetType("System.Boolean");

			return audiosTable;
		}

		/// <summary>
		/// Creating AudioWaves table
		/// </summary>
		protected DataTable CreateAudioWavesTable(System.Data.DataSet dataSet)
		{
			DataTable audioWavesTable = dataSet.Tables.Add("AudioWaves");
			DataColumn iDColumn;

			// AudioWaves keys on a caller-supplied Int64 ID, like the other audio codec tables.
			iDColumn = audioWavesTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			audioWavesTable.PrimaryKey = new DataColumn[] {iDColumn};

			// BitsPerSample is UInt16 and ChannelAssignment is a Byte.
			iDColumn = audioWavesTable.Columns.Add("BitsPerSample");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = audioWavesTable.Columns.Add("ChannelAssignment");
			iDColumn.DataType = Type.GetType("System.Byte");

			return audioWavesTable;
		}

		/// <summary>
		/// Creating AudioAc3 table
		/// </summary>
		protected DataTable CreateAudioAc3Table(System.Data.DataSet dataSet)
		{
			DataTable audioAc3Table = dataSet.Tables.Add("AudioAc3");
			DataColumn iDColumn;

			// AudioAc3 keys on a caller-supplied Int64 ID. Most of its fields are single-Byte
			// columns that reject values above 255.
			iDColumn = audioAc3Table.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			audioAc3Table.PrimaryKey = new DataColumn[] { iDColumn };

			iDColumn = audioAc3Table.Columns.Add("SampleRateCode");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Bsid");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("BitRateCode");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Dsurmod");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Bsmod");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("FullSvc");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Langcod");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Langcod2");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Mainid");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Asvcflags");
			iDColumn.DataType = Type.GetType("System.Byte");

			// TextCode is Boolean, while the Text column beside it is an unbounded string.
			iDColumn = audioAc3Table.Columns.Add("TextCode");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = audioAc3Table.Columns.Add("Text");
			iDColumn.DataType = Type.GetType("System.String");

			iDColumn = audioAc3Table.Columns.Add("Acmod");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Lfeon");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("Numchannels");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("FrameSizeCode");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("SubFrameSize");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = audioAc3Table.Columns.Add("SubAcmod");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("SubChannelMap");
			iDColumn.DataType = Type.GetType("System.UInt16");

			// SubMLPFilePaths holds an ArrayList reference, so changing the list in place is not
			// tracked as a row change, the same as EsFilePathList in Videos.
			iDColumn = audioAc3Table.Columns.Add("SubMLPFilePaths");
			iDColumn.DataType = Type.GetType("System.Collections.ArrayList");

			iDColumn = audioAc3Table.Columns.Add("SubSamplingFrequencyCode");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("SubNumberOfSubstreams");
			iDColumn.DataType = Type.GetType("System.Byte");

			iDColumn = audioAc3Table.Columns.Add("SubChannelAssignmentCode");
			// SubChannelAssignmentCode is UInt32, wider than the Byte and UInt16 Sub… columns
			// before it.
			iDColumn.DataType = Type.GetType("System.UInt32");

			return audioAc3Table;
		}

		/// <summary>
		/// Creating AudioDtsHD table
		/// </summary>
		protected DataTable CreateAudioDtsHDTable(System.Data.DataSet dataSet)
		{
			DataTable audioDtsHDTable = dataSet.Tables.Add("AudioDtsHD");
			DataColumn iDColumn;

			// AudioDtsHD keys on a caller-supplied Int64 ID.
			iDColumn = audioDtsHDTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			audioDtsHDTable.PrimaryKey = new DataColumn[] { iDColumn };

			iDColumn = audioDtsHDTable.Columns.Add("ExSamplingFrequency");
			iDColumn.DataType = Type.GetType("System.UInt64");

			// ExNumberOfChannels is a Single, a floating-point column. It accepts fractional
			// values, unlike the integer Numchannels and NumOfChannel columns elsewhere.
			iDColumn = audioDtsHDTable.Columns.Add("ExNumberOfChannels");
			iDColumn.DataType = Type.GetType("System.Single");

			iDColumn = audioDtsHDTable.Columns.Add("ExChannelArrangement");
			iDColumn.DataType = Type.GetType("System.UInt16");

			// The two extension assignment columns are signed Int32, so negative values are stored
			// as given.
			iDColumn = audioDtsHDTable.Columns.Add("ExtensionAssignment1");
			iDColumn.DataType = Type.GetType("System.Int32");

			iDColumn = audioDtsHDTable.Columns.Add("ExtensionAssignment2");
			iDColumn.DataType = Type.GetType("System.Int32");

			return audioDtsHDTable;
		}

		/// <summary>
		/// Creating AudioDts table
		/// </summary>
		protected DataTable CreateAudioDtsTable(System.Data.DataSet dataSet)
		{
			DataTable audioDtsTable = dataSet.Tables.Add("AudioDts");
			DataColumn iDColumn;

			// AudioDts keys on a caller-supplied Int64 ID.
			iDColumn = audioDtsTable.Columns.Add("ID");
			iDColumn.DataType = Type.GetType("System.Int64");
			iDColumn.Unique = true;
			audioDtsTable.PrimaryKey = new DataColumn[] { iDColumn };

			iDColumn = audioDtsTable.Columns.Add("NumberOfPCMSampleBlocks");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = audioDtsTable.Columns.Add("ChannelArrangement");
			iDColumn.DataType = Type.GetType("System.UInt16");

			// LowFrequencyEffectsFlag is a UInt16 column despite its name, so it holds any number
			// from 0 to 65535 rather than true or false.
			iDColumn = audioDtsTable.Columns.Add("LowFrequencyEffectsFlag");
			iDColumn.DataType = Type.GetType("System.UInt16");

			// IsUsedCoreEXTAudio is Boolean. The CoreEXT columns after it are independent nullable
			// columns, and nothing here ties their values to this flag.
			iDColumn = audioDtsTable.Columns.Add("IsUsedCoreEXTAudio");
			iDColumn.DataType = Type.GetType("System.Boolean");

			iDColumn = audioDtsTable.Columns.Add("CoreEXTAudioType");
			iDColumn.DataType = Type.GetType("System.UInt16");

			iDColumn = audioDtsTable.Columns.Add("CoreEXTChannelArrangement");
			iDColumn.DataType = Type.GetType("System.UInt32");

			iDColumn = audioDtsTable.Columns.Add("CoreEXTSamplingFrequency");
			iDColumn.DataType = Type.GetType("System.UInt64");

			return audioDtsTable;
		}
		#endregion
	}
}
