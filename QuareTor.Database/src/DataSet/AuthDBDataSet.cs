/*
 * Holds the in-memory store behind IAuthDBDataSet: a System.Data.DataSet, a delta list with a
 * current revision and a deleted-delta count, a Hashtable of pre-assigned IDs, lists of undo/redo
 * exclusion tables and reserved deltas, a packed-save batch size of 1000 deltas, and one field per
 * DataTable and DataRelation. Derived classes can read and replace these fields directly. Each
 * read-only property reads its field on every call, with no name lookup, copy or null check, so
 * callers and subclasses share one table object. Under C# defaults the references start as null
 * and the counters as zero, so reading a property before its field is assigned yields null.
 */
using System.Collections;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data;

using MCCommon = QuareTor.Common;
using MCLibrary = QuareTor.Library;
using QuareTor.Common.Error;
using QuareTor.Resource;
using QuareTor.Library.Mui;

namespace QuareTor.Database.DataSet
{
    /// <summary>
    /// オーサリングDBが保持するデータセットです。
    /// </summary>
    public partial class AuthDBDataSet : IAuthDBDataSet
    {
        /// <summary>
        /// まとめて保存するdelta数。
        /// </summary>
        private const int MaxPackedDeltaCnt = 1000;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_dataSetをprotectedにしました。
        /// </summary>
        protected System.Data.DataSet m_dataSet;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_deltasをprotectedにしました。
        /// </summary>
        protected ArrayList m_deltas;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_currentRevisionをprotectedにしました。
        /// </summary>
        protected int m_currentRevision;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_preAssignedIDDictをprotectedにしました。
        /// </summary>
        protected Hashtable m_preAssignedIDDict;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_deletedDeltasCntをprotectedにしました。
        /// </summary>
        protected int m_deletedDeltasCnt;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_undoRedoExclusionTablesをprotectedにしました。
        /// </summary>
        protected ArrayList m_undoRedoExclusionTables;

        /// <summary>
        /// アクセスを許可する派生クラスのために、m_reservedDeltasをprotectedにしました。
        /// </summary>
        protected ArrayList m_reservedDeltas;


        //テーブル
        protected System.Data.DataTable m_dbObjectsTable;
        /// <summary>
        /// Like m_dbObjectsTable above, each table field is a plain protected DataTable reference
        /// that holds whatever table was last assigned to it. The getters below read the field on
        /// every call, so if a subclass assigns a new table to one of these fields, the matching
        /// property returns that new table from then on.
        /// </summary>
        protected System.Data.DataTable m_fileResourcesTable;
        protected System.Data.DataTable m_timeCodesTable;
        protected System.Data.DataTable m_isrcsTable;
        protected System.Data.DataTable m_graphicsTable;
        /// <summary>
        /// The BDID tables for play lists, titles, movie objects, clip infos, BD-J objects and
        /// JARs, together with the sound and font-file-name ID tables, each have a read-only getter
        /// below that returns the field as stored.
        /// </summary>
        protected System.Data.DataTable m_playListBDIDsTable;
        protected System.Data.DataTable m_titleBDIDsTable;
        protected System.Data.DataTable m_movieObjectBDIDsTable;
        protected System.Data.DataTable m_clipInfoBDIDsTable;
        /// <summary>
        /// m_soundIDsTable and m_fontFileNameIDsTable match by name the relation fields
        /// m_soundsToSoundIDsRelation and m_fontsToFontFileNameIDsRelation further down. The
        /// pairing exists only in the names, so a rename on one side should be searched for on the
        /// other.
        /// </summary>
        protected System.Data.DataTable m_soundIDsTable;
        protected System.Data.DataTable m_fontFileNameIDsTable;
        protected System.Data.DataTable m_bdjObjectBDIDsTable;
        protected System.Data.DataTable m_jarBDIDsTable;
        /// <summary>
        /// m_videosTable comes first, followed by the Mpeg2, Mpeg4Avc and VC1 tables and two AVC
        /// descriptor tables. The relation fields m_mpeg2ToVideosRelation,
        /// m_mpeg4AvcToVideosRelation and m_vc1ToVideosRelation, and the two
        /// m_mpeg4AvcTo...Descriptor relations, carry matching names.
        /// </summary>
        protected System.Data.DataTable m_videosTable;
        protected System.Data.DataTable m_closedCaptionsTable;
        protected System.Data.DataTable m_videoMpeg2Table;
        protected System.Data.DataTable m_videoMpeg4AvcTable;
        protected System.Data.DataTable m_avcVideoDescriptorTable;
        protected System.Data.DataTable m_avcTimingAndHrdDescriptorTable;
        protected System.Data.DataTable m_videoVC1Table;
        /// <summary>
        /// m_audiosTable comes first, followed by the Waves, Ac3, Dts and DtsHD tables. The
        /// relation fields further down are named Waves, Ac3 and Dts to audios, but DtsHD to Dts,
        /// so by name the DtsHD table hangs off the Dts table rather than off m_audiosTable.
        /// </summary>
        protected System.Data.DataTable m_audiosTable;
        protected System.Data.DataTable m_audioWavesTable;
        protected System.Data.DataTable m_audioAc3Table;
        protected System.Data.DataTable m_audioDtsTable;
        protected System.Data.DataTable m_audioDtsHDTable;
        /// <summary>
        /// The IG tables alternate between entity tables (epochs, display sets, pages, BOGs,
        /// buttons, effects) and tables named XToY that sit between them, such as
        /// m_igEpochToIGTable and m_igDisplaySetToIGEpochTable. The declaration order runs from the
        /// IG table down to its buttons.
        /// </summary>
        protected System.Data.DataTable m_igsTable;
        protected System.Data.DataTable m_igEpochToIGTable;
        protected System.Data.DataTable m_igEpochsTable;
        protected System.Data.DataTable m_igDisplaySetToIGEpochTable;
        protected System.Data.DataTable m_igDisplaySetsTable;
        protected System.Data.DataTable m_igPageToIGDisplaySetTable;
        /// <summary>
        /// m_igpgWindowToParentTable and m_igpgPaletteToParentTable name a generic parent instead
        /// of a single owner table, and the window and palette tables they relate to carry the same
        /// igpg prefix.
        /// </summary>
        protected System.Data.DataTable m_igpgWindowToParentTable;
        protected System.Data.DataTable m_igpgPaletteToParentTable;
        protected System.Data.DataTable m_igPagesTable;
        protected System.Data.DataTable m_igBogToIGPageTable;
        protected System.Data.DataTable m_igEffectSequencesTable;
        protected System.Data.DataTable m_igEffectToIGEffectSequenceTable;
        protected System.Data.DataTable m_igpgWindowsTable;
        protected System.Data.DataTable m_igEffectsTable;
        protected System.Data.DataTable m_compositionToParentTable;
        protected System.Data.DataTable m_compositionsTable;
        protected System.Data.DataTable m_igpgPalettesTable;
        protected System.Data.DataTable m_igBogsTable;
        protected System.Data.DataTable m_igButtonToIGBogTable;
        protected System.Data.DataTable m_igButtonsTable;
        /// <summary>
        /// By name, m_buttonStateInfosTable is the target of three relation fields (normal,
        /// selected and activated state info) and the source of one more from object data. A single
        /// table can take part in several DataRelations as long as each relation is its own object.
        /// </summary>
        protected System.Data.DataTable m_buttonStateInfosTable;
        protected System.Data.DataTable m_objectDataToButtonStateInfoTable;
        protected System.Data.DataTable m_objectDatasTable;
        protected System.Data.DataTable m_backColorInfosTable;
        /// <summary>
        /// The PG tables follow the same naming pattern as the IG epoch and display-set tables,
        /// with m_pgEpochToPGTable and m_pgDisplaySetToPGEpochTable placed between the entity
        /// tables.
        /// </summary>
        protected System.Data.DataTable m_pgsTable;
        protected System.Data.DataTable m_pgEpochToPGTable;
        protected System.Data.DataTable m_pgEpochsTable;
        protected System.Data.DataTable m_pgDisplaySetToPGEpochTable;
        protected System.Data.DataTable m_pgDisplaySetsTable;
        protected System.Data.DataTable m_pgPagesTable;
        /// <summary>
        /// The text ST tables chain dialog presentations, regions and styles through XToY tables.
        /// Region styles and user-control styles are each matched by name with several relation
        /// fields further down, covering region info, text box, font info, region rect, font size,
        /// text box rect and line space.
        /// </summary>
        protected System.Data.DataTable m_textSTsTable;
        protected System.Data.DataTable m_dialogPresentationToTextSTTable;
        protected System.Data.DataTable m_dialogPresentationsTable;
        protected System.Data.DataTable m_dialogRegionToDialogPresentationTable;
        protected System.Data.DataTable m_dialogRegionsTable;
        protected System.Data.DataTable m_dialogStylesTable;
        protected System.Data.DataTable m_regionStyleToDialogStyleTable;
        protected System.Data.DataTable m_regionStylesTable;
        protected System.Data.DataTable m_userControlStyleToRegionStyleTable;
        protected System.Data.DataTable m_userControlStylesTable;
        protected System.Data.DataTable m_textSTPalettesTable;
        protected System.Data.DataTable m_regionSubtitlesTable;
        protected System.Data.DataTable m_rectBasesTable;
        protected System.Data.DataTable m_regionInfosTable;
        protected System.Data.DataTable m_textBoxesTable;
        protected System.Data.DataTable m_fontInfosTable;
        protected System.Data.DataTable m_regionRectsTable;
        protected System.Data.DataTable m_fontSizesTable;
        protected System.Data.DataTable m_textBoxRectsTable;
        protected System.Data.DataTable m_lineSpacesTable;
        /// <summary>
        /// m_stillImagesTable is followed by the TIFF, PNG and ODS tables. Their relation fields
        /// are all named ...ToStillImagesRelation, so by name all three sit under the one
        /// still-image table.
        /// </summary>
        protected System.Data.DataTable m_stillImagesTable;
        protected System.Data.DataTable m_tiffsTable;
        protected System.Data.DataTable m_pngsTable;
        protected System.Data.DataTable m_odsesTable;
        protected System.Data.DataTable m_soundsTable;
        protected System.Data.DataTable m_fontsTable;
        /// <summary>
        /// The folder, volume, file-entry and directory-structure tables have no relation fields
        /// named after them among the declarations here, apart from m_foldersToDbObjectsRelation.
        /// </summary>
        protected System.Data.DataTable m_foldersTable;
        protected System.Data.DataTable m_volumeInfoTable;
        protected System.Data.DataTable m_fileEntriesTable;
        protected System.Data.DataTable m_dirEntryToVirtualPackageDirStructTable;
        protected System.Data.DataTable m_dirEntryToBindingUnitDirStructTable;
        protected System.Data.DataTable m_sequenceUnitToInterleaveStructTable;
        protected System.Data.DataTable m_interleaveUnitToInterleaveStructTable;
        protected System.Data.DataTable m_titleContentsToIndexTitleContentsTable;
        protected System.Data.DataTable m_progressivePlayListTable;
        protected System.Data.DataTable m_layerInfoTable;
        protected System.Data.DataTable m_layoutUpdatedInfoTable;
        protected System.Data.DataTable m_cpInfoTable;
        protected System.Data.DataTable m_cpsFileEntriesTable;
        /// <summary>
        /// The play list tables start a long group: play items, sub paths, marks, UO masks, PiP
        /// metadata, SK structures, multi-angle blocks and per-stream loop tables. Most of them
        /// have a relation field further down whose name begins with playItems or ends with
        /// DbObjects.
        /// </summary>
        protected System.Data.DataTable m_playListsTable;
        protected System.Data.DataTable m_playItemToPlayListTable;
        protected System.Data.DataTable m_subPathToPlayListTable;
        protected System.Data.DataTable m_plmarkToPlayListTable;
        protected System.Data.DataTable m_uoMaskTablesTable;
        /// <summary>
        /// The PiP metadata header and data tables, and the SK info, SKB, segment, variant and
        /// multi-angle tables, are the ones matched by name with the public relation fields further
        /// down.
        /// </summary>
        protected System.Data.DataTable m_pipMetadataHeaderTable;
        protected System.Data.DataTable m_pipMetadataDataTable;
        protected System.Data.DataTable m_skInfoTable;
        protected System.Data.DataTable m_skbTable;
        protected System.Data.DataTable m_segmentTable;
        protected System.Data.DataTable m_variantTable;
        protected System.Data.DataTable m_multiAngleTable;
        protected System.Data.DataTable m_plMarksTable;
        protected System.Data.DataTable m_playItemsTable;
        protected System.Data.DataTable m_multiAngleBlocksTable;
        protected System.Data.DataTable m_angleToMultiAngleBlockTable;
        protected System.Data.DataTable m_anglesTable;
        /// <summary>
        /// The six loop stream tables each match a m_playItemsToLoop...Relation field. The three
        /// comb info tables match relations named for secondary audio or secondary video.
        /// </summary>
        protected System.Data.DataTable m_loopVideoStreamTable;
        protected System.Data.DataTable m_loopPrimaryAudioStreamTable;
        protected System.Data.DataTable m_loopPgTextStStreamTable;
        protected System.Data.DataTable m_loopIgStreamTable;
        protected System.Data.DataTable m_loopSecondaryAudioStreamTable;
        protected System.Data.DataTable m_loopSecondaryVideoStreamTable;
        protected System.Data.DataTable m_combInfoSecAudioPriAudioTable;
        protected System.Data.DataTable m_combInfoSecVideoSecAudioForPiPTable;
        protected System.Data.DataTable m_combInfoSecVideoPGTextSTForPiPTable;
        protected System.Data.DataTable m_videoStreamToPlayItemTable;
        protected System.Data.DataTable m_videoStreamsTable;
        protected System.Data.DataTable m_primaryAudioStreamToPlayItemTable;
        protected System.Data.DataTable m_secondaryAudioStreamToPlayItemTable;
        protected System.Data.DataTable m_audioStreamBasesTable;
        protected System.Data.DataTable m_pGTextSTStreamToPlayItemTable;
        protected System.Data.DataTable m_pGTextSTStreamsTable;
        protected System.Data.DataTable m_iGStreamToPlayItemTable;
        protected System.Data.DataTable m_iGStreamsTable;
        protected System.Data.DataTable m_subPathsTable;
        protected System.Data.DataTable m_subPlayItemToSubPathTable;
        protected System.Data.DataTable m_subPlayItemTable;
        protected System.Data.DataTable m_subClipEntryToSubPlayItemTable;
        protected System.Data.DataTable m_subClipEntriesTable;
        /// <summary>
        /// m_clipInfosTable comes first, followed by the ref play item and ref sub play item tables
        /// and seven per-stream info tables. Each of these nine has a relation field named
        /// ...ToOwnerClipInfoRelation.
        /// </summary>
        protected System.Data.DataTable m_clipInfosTable;
        protected System.Data.DataTable m_refPlayItemInfoTable;
        protected System.Data.DataTable m_refSubPlayItemInfoTable;
        protected System.Data.DataTable m_clipStreamInfoTable;
        protected System.Data.DataTable m_videoStreamInfoTable;
        protected System.Data.DataTable m_primaryAudioStreamInfoTable;
        protected System.Data.DataTable m_pGStreamInfoTable;
        protected System.Data.DataTable m_iGStreamInfoTable;
        protected System.Data.DataTable m_textSTStreamInfoTable;
        protected System.Data.DataTable m_secondaryAudioStreamInfoTable;
        protected System.Data.DataTable m_secondaryVideoStreamInfoTable;
        /// <summary>
        /// The coeff tables form a named chain: entries point to their owner coeff, and infos point
        /// to their owner coeff entry, as the matching relation fields show.
        /// </summary>
        protected System.Data.DataTable m_coeffsTable;
        protected System.Data.DataTable m_coeffEntriesTable;
        protected System.Data.DataTable m_coeffInfosTable;
        /// <summary>
        /// m_indexBasesTable is matched by name with both m_firstPlaybacksToIndexBasesRelation and
        /// m_topMenusToIndexBasesRelation. Titles and movie objects instead have their own
        /// ...ToDbObjectsRelation fields.
        /// </summary>
        protected System.Data.DataTable m_indexBasesTable;
        protected System.Data.DataTable m_firstPlaybacksTable;
        protected System.Data.DataTable m_topMenusTable;
        protected System.Data.DataTable m_titlesTable;
        protected System.Data.DataTable m_movieObjectsTable;
        /// <summary>
        /// The navigation command list has two XToY tables and two matching relations, one for
        /// label infos and one for commands. The register table has no relation field named after
        /// it.
        /// </summary>
        protected System.Data.DataTable m_naviCmdListsTable;
        protected System.Data.DataTable m_labelInfoToNaviCmdListTable;
        protected System.Data.DataTable m_labelInfosTable;
        protected System.Data.DataTable m_naviCmdsToNaviCmdListTable;
        protected System.Data.DataTable m_naviCmdsTable;
        protected System.Data.DataTable m_naviRegistersTable;
        /// <summary>
        /// Each of the five request tables (TS, CLPI, MPLS, FS files and ES paths) matches a
        /// m_request...ToMuxRequestInfoRelation field. The mux info, result and completed-file
        /// tables have no such relation name.
        /// </summary>
        protected System.Data.DataTable m_muxInfoTable;
        protected System.Data.DataTable m_muxResultInfoTable;
        protected System.Data.DataTable m_muxRequestInfoTable;
        protected System.Data.DataTable m_fsOutputFilesTable;
        protected System.Data.DataTable m_completedFilesTable;
        protected System.Data.DataTable m_requestTsFilesTable;
        protected System.Data.DataTable m_requestCLPIFilesTable;
        protected System.Data.DataTable m_requestMPLSFilesTable;
        protected System.Data.DataTable m_requestFSFilesTable;
        protected System.Data.DataTable m_requestEsPathsTable;
        /// <summary>
        /// The downloader and disc information tables have no relation fields named after them
        /// among these declarations.
        /// </summary>
        protected System.Data.DataTable m_downloaderInfoTable;
        protected System.Data.DataTable m_downloaderConfigInfoTable;
        protected System.Data.DataTable m_messageLevelStructTable;
        protected System.Data.DataTable m_dWInfoStructTable;
        protected System.Data.DataTable m_processInfoStructTable;
        protected System.Data.DataTable m_cpsSectorStructTable;
        protected System.Data.DataTable m_bD9InfoStructTable;
        protected System.Data.DataTable m_discInformationUnitsTable;
        protected System.Data.DataTable m_listHeadersTable;
        protected System.Data.DataTable m_discInformationDatasTable;
        protected System.Data.DataTable m_downloaderResultDataTable;
        /// <summary>
        /// The project info table is accompanied by two single-purpose tables, one for BD-ROM
        /// version and one for organization ID, with names built on the project info name.
        /// </summary>
        protected System.Data.DataTable m_projectInfoTable;
        protected System.Data.DataTable m_projectInfoBDROMVersionTable;
        protected System.Data.DataTable m_projectInfoOrganizationIDTable;
        protected System.Data.DataTable m_scenarioObjectInfosTable;
        protected System.Data.DataTable m_selectedIGToScenarioObjectInfoTable;
        /// <summary>
        /// The BD-J object, JAR, application, profile and application-name tables each have a
        /// ...ToDbObjectsRelation field, while the XToY tables between them have none.
        /// </summary>
        protected System.Data.DataTable m_bdjObjectsTable;
        protected System.Data.DataTable m_jarsTable;
        protected System.Data.DataTable m_bdjApplicationsToBDJOTable;
        protected System.Data.DataTable m_bdjApplicationsTable;
        protected System.Data.DataTable m_bdjProfilesToBDJAppTable;
        protected System.Data.DataTable m_bdjProfilesTable;
        protected System.Data.DataTable m_bdjAppNamesToBDJAppTable;
        protected System.Data.DataTable m_bdjApplicationNamesTable;
        protected System.Data.DataTable m_simulatorInfoTable;
        protected System.Data.DataTable m_psrsTable;
        protected System.Data.DataTable m_gprsTable;
        /// <summary>
        /// The AACS-related tables (content certificates, CPS unit key/info/usage files, basic CCI,
        /// CP CMF) end the table list and have no relation fields named after them.
        /// </summary>
        protected System.Data.DataTable m_aacsInfosTable;
        protected System.Data.DataTable m_contentCertificatesTable;
        protected System.Data.DataTable m_cpsUnitKeyFilesTable;
        protected System.Data.DataTable m_cpsUnitInfosTable;
        protected System.Data.DataTable m_cpsUnitUsageFilesTable;
        protected System.Data.DataTable m_basicCCIForAACSsTable;
        protected System.Data.DataTable m_cpCmfsTable;
        //リレーション
        protected System.Data.DataRelation m_fileResourcesToDbObjectsRelation;
        /// <summary>
        /// Each relation field holds one System.Data.DataRelation, the ADO.NET link from parent
        /// columns in one table to child columns in another. Like the table fields, they start as
        /// null and subclasses can replace them.
        /// </summary>
        protected System.Data.DataRelation m_graphicsToDbObjectsRelation;
        protected System.Data.DataRelation m_graphicsToIsrcsRelation;
        protected System.Data.DataRelation m_videosToDbObjectsRelation;
        /// <summary>
        /// Two separate relation fields are named for the time-code table, one for a data start
        /// time and one for a data end time. A DataRelation joins exactly one set of columns on
        /// each side, so two references from one table to another need two relation objects.
        /// </summary>
        protected System.Data.DataRelation m_dataStartTimeToTimeCodesRelation;
        protected System.Data.DataRelation m_dataEndTimeToTimeCodesRelation;
        protected System.Data.DataRelation m_videosToIsrcsRelation;
        protected System.Data.DataRelation m_videosToClosedCaptionsRelation;
        protected System.Data.DataRelation m_mpeg2ToVideosRelation;
        protected System.Data.DataRelation m_mpeg4AvcToVideosRelation;
        protected System.Data.DataRelation m_mpeg4AvcToAvcVideoDescriptorRelation;
        protected System.Data.DataRelation m_mpeg4AvcToAvcTimingAndHrdDescriptorRelation;
        protected System.Data.DataRelation m_vc1ToVideosRelation;
        protected System.Data.DataRelation m_audiosToDbObjectsRelation;
        protected System.Data.DataRelation m_audiosToIsrcsRelation;
        protected System.Data.DataRelation m_audioWavesToAudiosRelation;
        protected System.Data.DataRelation m_audioAc3ToAudiosRelation;
        protected System.Data.DataRelation m_audioDtsToAudiosRelation;
        /// <summary>
        /// These two relations link a sub-format to another sub-format (Ac3Plus to Ac3, DtsHD to
        /// Dts) rather than to m_audiosTable. Their parent side is therefore the sub-format table,
        /// not the audio table.
        /// </summary>
        protected System.Data.DataRelation m_audioAc3PlusToAc3Relation;
        protected System.Data.DataRelation m_audioDtsHDToDtsRelation;
        protected System.Data.DataRelation m_igsToGraphicsRelation;
        protected System.Data.DataRelation m_igEpochsToDbObjectsRelation;
        protected System.Data.DataRelation m_igDisplaySetsToDbObjectsRelation;
        protected System.Data.DataRelation m_igPagesToDbObjectsRelation;
        protected System.Data.DataRelation m_igpgWindowsToDbObjectsRelation;
        protected System.Data.DataRelation m_igEffectSequencesToDbObjectsRelation;
        protected System.Data.DataRelation m_igEffectsToDbObjectsRelation;
        protected System.Data.DataRelation m_compositionsToDbObjectsRelation;
        protected System.Data.DataRelation m_igpgPalettesToDbObjectsRelation;
        protected System.Data.DataRelation m_igBogsToDbObjectsRelation;
        protected System.Data.DataRelation m_igButtonsToDbObjectsRelation;
        /// <summary>
        /// The normal, selected and activated state relations share m_buttonStateInfosTable by
        /// name. They stay distinct DataRelation objects, so each needs its own field and, within
        /// one DataSet, its own relation name.
        /// </summary>
        protected System.Data.DataRelation m_normalStateInfoToButtonStateInfoRelation;
        protected System.Data.DataRelation m_selectedStateInfoToButtonStateInfoRelation;
        protected System.Data.DataRelation m_activatedStateInfoToButtonStateInfoRelation;
        protected System.Data.DataRelation m_objectDataToOwnerButtonStateInfoRelation;
        protected System.Data.DataRelation m_pgsToGraphicsRelation;
        protected System.Data.DataRelation m_pgEpochsToDbObjectsRelation;
        protected System.Data.DataRelation m_pgDisplaySetsToDbObjectsRelation;
        protected System.Data.DataRelation m_pgPagesToDbObjectsRelation;
        protected System.Data.DataRelation m_textSTsToDbObjectsRelation;
        protected System.Data.DataRelation m_textSTsToGraphicsRelation;
        protected System.Data.DataRelation m_dialogPresentationsToDbObjectsRelation;
        protected System.Data.DataRelation m_dialogStylesToDbObjectsRelation;
        protected System.Data.DataRelation m_regionStylesToDbObjectsRelation;
        protected System.Data.DataRelation m_regionInfoOfRegionStylesToRegionInfosRelation;
        protected System.Data.DataRelation m_textBoxOfRegionStylesToTextBoxesRelation;
        protected System.Data.DataRelation m_fontInfoOfRegionStylesToFontInfosRelation;
        protected System.Data.DataRelation m_dialogRegionsToDbObjectsRelation;
        protected System.Data.DataRelation m_userControlStylesToDbObjectsRelation;
        protected System.Data.DataRelation m_regionRectOfUserControlStylesToRegionRectsRelation;
        protected System.Data.DataRelation m_fontSizeOfUserControlStylesToFontSizesRelation;
        protected System.Data.DataRelation m_textBoxRectOfUserControlStylesToTextBoxRectsRelation;
        protected System.Data.DataRelation m_lineSpaceOfUserControlStylesToLineSpacesRelation;
        protected System.Data.DataRelation m_regionSubtitlesToDbObjectsRelation;
        protected System.Data.DataRelation m_textSTPalettesToDbObjectsRelation;
        protected System.Data.DataRelation m_stillImagesToDbObjectsRelation;
        protected System.Data.DataRelation m_tiffsToStillImagesRelation;
        protected System.Data.DataRelation m_pngsToStillImagesRelation;
        protected System.Data.DataRelation m_odsesToStillImagesRelation;
        protected System.Data.DataRelation m_soundsToDbObjectsRelation;
        protected System.Data.DataRelation m_soundsToSoundIDsRelation;
        protected System.Data.DataRelation m_fontsToDbObjectsRelation;
        protected System.Data.DataRelation m_fontsToFontFileNameIDsRelation;
        protected System.Data.DataRelation m_foldersToDbObjectsRelation;
        protected System.Data.DataRelation m_playListsToDbObjectsRelation;
        /// <summary>
        /// From here through m_multiAngleToVariantRelation, the seven relation fields are public
        /// instead of protected. Code outside the class hierarchy can read or reassign them, so
        /// renaming or retyping any of them affects those callers as well.
        /// </summary>
        public System.Data.DataRelation m_uoMaskTablesToDbObjectsRelation;
        public System.Data.DataRelation m_pipMetadataHeaderToDbObjectsRelation;
        public System.Data.DataRelation m_pipMetadataDataToMetadataHeaderRelation;
        /// <summary>
        /// These four public relations form a chain by name: SKB to SK info, segment to SKB,
        /// variant to segment, and multi-angle to variant.
        /// </summary>
        public System.Data.DataRelation m_skbToSkInfoRelation;
        public System.Data.DataRelation m_segmentToSKBRelation;
        public System.Data.DataRelation m_variantToSegmentRelation;
        public System.Data.DataRelation m_multiAngleToVariantRelation;
        protected System.Data.DataRelation m_plMarksToDbObjectsRelation;
        protected System.Data.DataRelation m_playItemsToDbObjectsRelation;
        /// <summary>
        /// The play item relations cover multi-angle blocks and each of the six loop stream tables,
        /// matching the loop table fields declared earlier.
        /// </summary>
        protected System.Data.DataRelation m_playItemsToMultiAngleBlocksRelation;
        protected System.Data.DataRelation m_playItemsToLoopVideoStreamRelation;
        protected System.Data.DataRelation m_playItemsToLoopPrimaryAudioStreamRelation;
        protected System.Data.DataRelation m_playItemsToLoopPgTextStStreamRelation;
        protected System.Data.DataRelation m_playItemsToLoopIgStreamRelation;
        protected System.Data.DataRelation m_playItemsToLoopSecondaryAudioStreamRelation;
        protected System.Data.DataRelation m_playItemsToLoopSecondaryVideoStreamRelation;
        protected System.Data.DataRelation m_combSecAudioPriAudioToSecAudioRelation;
        protected System.Data.DataRelation m_combSecVideoSecAudioForPiPToSecVideoRelation;
        protected System.Data.DataRelation m_combSecVideoPgTextStForPiPToSecVideoRelation;
        /// <summary>
        /// Angles take part in two relations by name, one to the owning multi-angle block and one
        /// to the ref play item info.
        /// </summary>
        protected System.Data.DataRelation m_anglesToOwnerMultiAngleBlockRelation;
        protected System.Data.DataRelation m_anglesToRefPlayItemInfoRelation;
        protected System.Data.DataRelation m_videoStreamsToOwnerPlayItemRelation;
        protected System.Data.DataRelation m_primaryAudioStreamsToOwnerPlayItemRelation;
        protected System.Data.DataRelation m_secondaryAudioStreamsToOwnerPlayItemRelation;
        protected System.Data.DataRelation m_pgTextSTStreamsToOwnerPlayItemRelation;
        protected System.Data.DataRelation m_igStreamsToOwnerPlayItemRelation;
        protected System.Data.DataRelation m_subPathsToDbObjectsRelation;
        protected System.Data.DataRelation m_subPlayItemsToOwnerSubPathRelation;
        protected System.Data.DataRelation m_subPlayItemToDbObjectsRelation;
        protected System.Data.DataRelation m_subClipEntriesToOwnerSubPlayItemRelation;
        protected System.Data.DataRelation m_clipInfosToDbObjectsRelation;
        /// <summary>
        /// The nine ...ToOwnerClipInfoRelation fields match the ref-info and stream-info tables
        /// declared after m_clipInfosTable.
        /// </summary>
        protected System.Data.DataRelation m_refPlayItemInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_refSubPlayItemInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_videoStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_primaryAudioStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_pGStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_iGStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_textSTStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_secondaryAudioStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_secondaryVideoStreamInfosToOwnerClipInfoRelation;
        protected System.Data.DataRelation m_coeffsToDbObjectsRelation;
        /// <summary>
        /// The owner coeff and owner coeff entry relations give the coeff tables a two-level chain:
        /// coeff, then entry, then info.
        /// </summary>
        protected System.Data.DataRelation m_coeffEntriesToOwnerCoeffRelation;
        protected System.Data.DataRelation m_coeffInfosToOwnerCoeffEntryRelation;
        protected System.Data.DataRelation m_indexBasesToDbObjectsRelation;
        protected System.Data.DataRelation m_firstPlaybacksToIndexBasesRelation;
        protected System.Data.DataRelation m_topMenusToIndexBasesRelation;
        protected System.Data.DataRelation m_titlesToDbObjectsRelation;
        protected System.Data.DataRelation m_movieObjectsToDbObjectsRelation;
        protected System.Data.DataRelation m_naviCmdListsToDbObjectsRelation;
        /// <summary>
        /// The label info and navi command relations both end at the navi command list, matching
        /// the two XToY tables declared for it.
        /// </summary>
        protected System.Data.DataRelation m_labelInfoToNaviCmdListRelation;
        protected System.Data.DataRelation m_naviCmdsToNaviCmdListRelation;
        protected System.Data.DataRelation m_selectedIGToOwnerScenarioObjectInfoRelation;
        /// <summary>
        /// The five request relations all end at the mux request info, one for each request table
        /// declared earlier.
        /// </summary>
        protected System.Data.DataRelation m_requestTsFileToMuxRequestInfoRelation;
        protected System.Data.DataRelation m_requestEsPathToMuxRequestInfoRelation;
        protected System.Data.DataRelation m_requestCLPIFileToMuxRequestInfoRelation;
        protected System.Data.DataRelation m_requestMPLSFileToMuxRequestInfoRelation;
        protected System.Data.DataRelation m_requestFSFileToMuxRequestInfoRelation;
        /// <summary>
        /// The BD-J relations close the list, one ...ToDbObjectsRelation each for objects, JARs,
        /// applications, profiles and application names.
        /// </summary>
        protected System.Data.DataRelation m_bdjObjectsToDbObjectsRelation;
        protected System.Data.DataRelation m_jarsToDbObjectsRelation;
        protected System.Data.DataRelation m_bdjApplicationsToDbObjectsRelation;
        protected System.Data.DataRelation m_bdjProfilesToDbObjectsRelation;
        protected System.Data.DataRelation m_bdjAppNamesToDbObjectsRelation;

        #region プロパティ

        /// <summary>
        /// データセットを取得します。
        /// </summary>
        public System.Data.DataSet DataSet
        {
            // Returns the DataSet reference held in m_dataSet, not a copy. Rows changed through it
            // are changed in the same object the class holds, and the property returns null until
            // the field is assigned.
            get { return this.m_dataSet; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable DbObjectsTable
        {
            // Each table getter from here on returns its field as it stands when called. There is
            // no setter, so outside code cannot swap the table reference, though it can still add,
            // change or delete rows in the returned table.
            get { return this.m_dbObjectsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable FileResourcesTable
        {
            get { return this.m_fileResourcesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable TimeCodesTable
        {
            get { return this.m_timeCodesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IsrcsTable
        {
            get { return this.m_isrcsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PlayListBDIDsTable
        {
            get { return this.m_playListBDIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable TitleBDIDsTable
        {
            get { return this.m_titleBDIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable MovieObjectBDIDsTable
        {
            get { return this.m_movieObjectBDIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable ClipInfoBDIDsTable
        {
            get { return this.m_clipInfoBDIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable SoundIDsTable
        {
            get { return this.m_soundIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable FontFileNameIDsTable
        {
            get { return this.m_fontFileNameIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable BDJObjectBDIDsTable
        {
            // The property is spelled BDJObjectBDIDsTable while the field is
            // m_bdjObjectBDIDsTable, so a case-sensitive search for one spelling will not find the
            // other.
            get { return this.m_bdjObjectBDIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable JarBDIDsTable
        {
            get { return this.m_jarBDIDsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable VideosTable
        {
            get { return this.m_videosTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable ClosedCaptionsTable
        {
            get { return this.m_closedCaptionsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable VideoMpeg2Table
        {
            get { return this.m_videoMpeg2Table; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable VideoMpeg4AvcTable
        {
            get { return this.m_videoMpeg4AvcTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AvcVideoDescriptorTable
        {
            get { return this.m_avcVideoDescriptorTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AvcTimingAndHrdDescriptorTable
        {
            get { return this.m_avcTimingAndHrdDescriptorTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable VideoVC1Table
        {
            get { return this.m_videoVC1Table; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AudiosTable
        {
            get { return this.m_audiosTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AudioWavesTable
        {
            get { return this.m_audioWavesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AudioAc3Table
        {
            get { return this.m_audioAc3Table; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AudioDtsHDTable
        {
            // The declaration order of AudioDtsHDTable and AudioDtsTable has no effect; each
            // getter reads only its own field.
            get { return this.m_audioDtsHDTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable AudioDtsTable
        {
            get { return this.m_audioDtsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable GraphicsTable
        {
            get { return this.m_graphicsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGsTable
        {
            // IGsTable returns m_igsTable; the property writes the prefix as IG and the field as
            // ig, so a case-sensitive search must allow for both spellings.
            get { return this.m_igsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGEpochToIGTable
        {
            get { return this.m_igEpochToIGTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGEpochsTable
        {
            get { return this.m_igEpochsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGDisplaySetToIGEpochTable
        {
            get { return this.m_igDisplaySetToIGEpochTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGDisplaySetsTable
        {
            get { return this.m_igDisplaySetsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGPageToIGDisplaySetTable
        {
            get { return this.m_igPageToIGDisplaySetTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGPGWindowToParentTable
        {
            // IGPGWindowToParentTable returns m_igpgWindowToParentTable; the same difference in
            // letter case between property and field applies to the other IGPG getters below.
            get { return this.m_igpgWindowToParentTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGPGPaletteToParentTable
        {
            get { return this.m_igpgPaletteToParentTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGPagesTable
        {
            get { return this.m_igPagesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGBogToIGPageTable
        {
            get { return this.m_igBogToIGPageTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGEffectSequencesTable
        {
            get { return this.m_igEffectSequencesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGEffectToIGEffectSequenceTable
        {
            get { return this.m_igEffectToIGEffectSequenceTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGPGWindowsTable
        {
            get { return this.m_igpgWindowsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGEffectsTable
        {
            get { return this.m_igEffectsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable CompositionToParentTable
        {
            get { return this.m_compositionToParentTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable CompositionsTable
        {
            get { return this.m_compositionsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGPGPalettesTable
        {
            get { return this.m_igpgPalettesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGBogsTable
        {
            get { return this.m_igBogsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGButtonToIGBogTable
        {
            get { return this.m_igButtonToIGBogTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable IGButtonsTable
        {
            get { return this.m_igButtonsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable ButtonStateInfosTable
        {
            get { return this.m_buttonStateInfosTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable ObjectDataToButtonStateInfoTable
        {
            get { return this.m_objectDataToButtonStateInfoTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable ObjectDatasTable
        {
            get { return this.m_objectDatasTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable BackColorInfosTable
        {
            get { return this.m_backColorInfosTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PGsTable
        {
            // PGsTable returns m_pgsTable, with the same upper-case property and lower-case field
            // prefix as the IG getters.
            get { return this.m_pgsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PGEpochToPGTable
        {
            get { return this.m_pgEpochToPGTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PGEpochsTable
        {
            get { return this.m_pgEpochsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PGDisplaySetToPGEpochTable
        {
            get { return this.m_pgDisplaySetToPGEpochTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PGDisplaySetsTable
        {
            get { return this.m_pgDisplaySetsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable PGPagesTable
        {
            get { return this.m_pgPagesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable TextSTsTable
        {
            get { return this.m_textSTsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable DialogPresentationToTextSTTable
        {
            get { return this.m_dialogPresentationToTextSTTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable DialogPresentationsTable
        {
            get { return this.m_dialogPresentationsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable DialogRegionToDialogPresentationTable
        {
            get { return this.m_dialogRegionToDialogPresentationTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable DialogRegionsTable
        {
            get { return this.m_dialogRegionsTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable DialogStylesTable
        {
            get { return this.m_dialogStylesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable RegionStyleToDialogStyleTable
        {
            get { return this.m_regionStyleToDialogStyleTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable RegionStylesTable
        {
            get { return this.m_regionStylesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable UserControlStyleToRegionStyleTable
        {
            get { return this.m_userControlStyleToRegionStyleTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable UserControlStylesTable
        {
            get { return this.m_userControlStylesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable TextSTPalettesTable
        {
            get { return this.m_textSTPalettesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable RegionSubtitlesTable
        {
            get { return this.m_regionSubtitlesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable RectBasesTable
        {
            get { return this.m_rectBasesTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable RegionInfosTable
        {
            get { return this.m_regionInfosTable; }
        }

        /// <summary>
        /// テーブルを取得します。
        /// </summary>
        public System.Data.DataTable TextBoxesTable
        {
            // TextBoxesTable is the last getter in the region. Like the others, it returns
            // m_textBoxesTable unchanged and yields null if that field has not been assigned.
            get { return this.m_textBoxesTable; }
        }

        #endregion
    }
}
