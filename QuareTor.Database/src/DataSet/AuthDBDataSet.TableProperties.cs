/*
 * Exposes the data set's tables and relations as read-only properties, each handing back the
 * DataTable or DataRelation object held in a private field of this partial class. Region labels
 * group the properties, one label per kind of data file plus a last group of relations; the labels
 * are only region text and are not used as values. No getter builds, checks or caches anything:
 * each returns whatever reference its field holds at the moment of the call, so every caller works
 * on the same live objects rather than on copies.
 */
using System.Xml.Serialization;
using System.Data;

namespace QuareTor.Database.DataSet
{
	public partial class AuthDBDataSet : IAuthDBDataSet
	{
		#region = kCommonComplement
		/// <summary>
		/// Getter only, so callers cannot swap in another table, but the table returned is the very
		/// object the field holds; rows, columns or constraints added through it are seen by every
		/// other caller of this property.
		/// </summary>
		public DataTable FontInfosTable{ get{ return m_fontInfosTable; } }
		/// <summary>
		/// Like every property here, this returns null while its field is still unassigned, since a
		/// reference-type field starts out null; code that may run before the fields are set should
		/// check for that before touching rows.
		/// </summary>
		public DataTable RegionRectsTable{ get{ return m_regionRectsTable; } }
		/// <summary>
		/// FontSizes, TextBoxRects and LineSpaces, together with RegionRects above, share names
		/// with the four ...OfUserControlStyles relations in the kDataRelations region. A
		/// DataRelation fixes its parent and child columns when it is made, so renaming or dropping
		/// a key column in one of these tables can break a relation built on it.
		/// </summary>
		public DataTable FontSizesTable{ get{ return m_fontSizesTable; } }
		public DataTable TextBoxRectsTable{ get{ return m_textBoxRectsTable; } }
		public DataTable LineSpacesTable{ get{ return m_lineSpacesTable; } }
		#endregion
		
		#region = kBdromInfoDataFile
		/// <summary>
		/// Tiffs, Pngs and Odses below each appear in a relation named after StillImages
		/// (TiffsToStillImagesRelation and the two after it), so rows are reached across them with
		/// DataRow.GetChildRows or GetParentRow, passing the matching relation object.
		/// </summary>
		public DataTable StillImagesTable{ get{ return m_stillImagesTable; } }
		public DataTable TiffsTable{ get{ return m_tiffsTable; } }
		public DataTable PngsTable{ get{ return m_pngsTable; } }
		public DataTable OdsesTable{ get{ return m_odsesTable; } }
		/// <summary>
		/// Sounds has two relations in the kDataRelations region, one to DbObjects and one to
		/// SoundIDs; because a row can sit in several relations at once, a lookup must pass the
		/// relation for the link it means to follow.
		/// </summary>
		public DataTable SoundsTable{ get{ return m_soundsTable; } }
		/// <summary>
		/// Fonts follows the same pattern as Sounds, with one relation to DbObjects and one to
		/// FontFileNameIDs.
		/// </summary>
		public DataTable FontsTable{ get{ return m_fontsTable; } }
		#endregion
		
		#region = kUdfInfoDataFile
		/// <summary>
		/// Property names match their fields apart from the m_ prefix and first-letter case in most
		/// of this file; where the field is cased differently, a comment gives its name to help a
		/// case-sensitive search.
		/// </summary>
		public DataTable FoldersTable{ get{ return m_foldersTable; } }
		public DataTable VolumeInfoTable{ get{ return m_volumeInfoTable; } }
		public DataTable FileEntriesTable{ get{ return m_fileEntriesTable; } }
		/// <summary>
		/// Names of the form XToY sit beside plain table names throughout; such a name alone does
		/// not show which columns join the tables, so read the relation objects or the table
		/// schemas before relying on a link.
		/// </summary>
		public DataTable DirEntryToVirtualPackageDirStructTable{ get{ return m_dirEntryToVirtualPackageDirStructTable; } }
		public DataTable DirEntryToBindingUnitDirStructTable{ get{ return m_dirEntryToBindingUnitDirStructTable; } }
		public DataTable SequenceUnitToInterleaveStructTable{ get{ return m_sequenceUnitToInterleaveStructTable; } }
		public DataTable InterleaveUnitToInterleaveStructTable{ get{ return m_interleaveUnitToInterleaveStructTable; } }
		public DataTable TitleContentsToIndexTitleContentsTable{ get{ return m_titleContentsToIndexTitleContentsTable; } }
		public DataTable ProgressivePlayListTable{ get{ return m_progressivePlayListTable; } }
		public DataTable LayerInfoTable{ get{ return m_layerInfoTable; } }
		public DataTable LayoutUpdatedInfoTable{ get{ return m_layoutUpdatedInfoTable; } }
		/// <summary>
		/// Backing field is m_cpInfoTable, with the acronym lowercased.
		/// </summary>
		public DataTable CPInfoTable{ get{ return m_cpInfoTable; } }
		/// <summary>
		/// Backing field is m_cpsFileEntriesTable.
		/// </summary>
		public DataTable CPSFileEntriesTable{ get{ return m_cpsFileEntriesTable; } }
		#endregion
		
		#region = kPlaylistInfoDataFile
		/// <summary>
		/// This region holds the most tables in the file, and many of them are linked to one
		/// another through relations in the kDataRelations region, so a change to one table's key
		/// columns can reach several relations at once.
		/// </summary>
		public DataTable PlayListsTable{ get{ return m_playListsTable; } }
		public DataTable PlayItemToPlayListTable{ get{ return m_playItemToPlayListTable; } }
		public DataTable SubPathToPlayListTable{ get{ return m_subPathToPlayListTable; } }
		public DataTable PlmarkToPlayListTable{ get{ return m_plmarkToPlayListTable; } }
		/// <summary>
		/// The name ends in TablesTable, yet it is still a single DataTable; its field is
		/// m_uoMaskTablesTable.
		/// </summary>
		public DataTable UoMaskTablesTable{ get{ return m_uoMaskTablesTable; } }
		/// <summary>
		/// Backing fields for this and the next property start with m_pip, lowercased; the header
		/// and data tables are tied by PiPMetadataDataToMetadataHeaderRelation.
		/// </summary>
		public DataTable PiPMetadataHeaderTable{ get{ return m_pipMetadataHeaderTable; } }
		public DataTable PiPMetadataDataTable{ get{ return m_pipMetadataDataTable; } }
		public DataTable SkInfoTable{ get{ return m_skInfoTable; } }
		/// <summary>
		/// Field is m_skbTable. SkInfo, SKB, Segment, Variant and MultiAngle are chained by four
		/// relations below (SKBToSkInfo, SegmentToSKB, VariantToSegment, MultiAngleToVariant), so
		/// walking from one end of the chain to the other takes four relation steps, one per link.
		/// </summary>
		public DataTable SKBTable{ get{ return m_skbTable; } }
		public DataTable SegmentTable{ get{ return m_segmentTable; } }
		public DataTable VariantTable{ get{ return m_variantTable; } }
		public DataTable MultiAngleTable{ get{ return m_multiAngleTable; } }
		public DataTable PlMarksTable{ get{ return m_plMarksTable; } }
		/// <summary>
		/// PlayItems is the table most of the play-item relations name: it appears in a relation to
		/// DbObjects, one to MultiAngleBlocks and six to the Loop...Stream tables.
		/// </summary>
		public DataTable PlayItemsTable{ get{ return m_playItemsTable; } }
		public DataTable MultiAngleBlocksTable{ get{ return m_multiAngleBlocksTable; } }
		public DataTable AngleToMultiAngleBlockTable{ get{ return m_angleToMultiAngleBlockTable; } }
		/// <summary>
		/// Angles takes part in two relations, AnglesToOwnerMultiAngleBlockRelation and
		/// AnglesToRefPlayItemInfoRelation; when walking from an angle row, pass the relation for
		/// the link wanted, since the two lead to different rows.
		/// </summary>
		public DataTable AnglesTable{ get{ return m_anglesTable; } }
		/// <summary>
		/// Each of the six Loop...Stream tables here is matched by one
		/// PlayItemsToLoop...StreamRelation, in the same order as these properties.
		/// </summary>
		public DataTable LoopVideoStreamTable{ get{ return m_loopVideoStreamTable; } }
		public DataTable LoopPrimaryAudioStreamTable{ get{ return m_loopPrimaryAudioStreamTable; } }
		public DataTable LoopPgTextStStreamTable{ get{ return m_loopPgTextStStreamTable; } }
		public DataTable LoopIgStreamTable{ get{ return m_loopIgStreamTable; } }
		public DataTable LoopSecondaryAudioStreamTable{ get{ return m_loopSecondaryAudioStreamTable; } }
		public DataTable LoopSecondaryVideoStreamTable{ get{ return m_loopSecondaryVideoStreamTable; } }
		/// <summary>
		/// The three CombInfo tables are named without "Info" in their relations, such as
		/// CombSecAudioPriAudioToSecAudioRelation, which helps when pairing a table with its
		/// relation by name.
		/// </summary>
		public DataTable CombInfoSecAudioPriAudioTable{ get{ return m_combInfoSecAudioPriAudioTable; } }
		public DataTable CombInfoSecVideoSecAudioForPiPTable{ get{ return m_combInfoSecVideoSecAudioForPiPTable; } }
		public DataTable CombInfoSecVideoPGTextSTForPiPTable{ get{ return m_combInfoSecVideoPGTextSTForPiPTable; } }
		public DataTable VideoStreamToPlayItemTable{ get{ return m_videoStreamToPlayItemTable; } }
		public DataTable VideoStreamsTable{ get{ return m_videoStreamsTable; } }
		/// <summary>
		/// Two audio link tables, primary and secondary, appear beside a single
		/// AudioStreamBasesTable, while their relations are named after separate primary and
		/// secondary stream owners.
		/// </summary>
		public DataTable PrimaryAudioStreamToPlayItemTable{ get{ return m_primaryAudioStreamToPlayItemTable; } }
		public DataTable SecondaryAudioStreamToPlayItemTable{ get{ return m_secondaryAudioStreamToPlayItemTable; } }
		public DataTable AudioStreamBasesTable{ get{ return m_audioStreamBasesTable; } }
		/// <summary>
		/// Backing field is m_pGTextSTStreamToPlayItemTable, and the next one is
		/// m_pGTextSTStreamsTable, each with a lowercase first letter and an uppercase second
		/// letter.
		/// </summary>
		public DataTable PGTextSTStreamToPlayItemTable{ get{ return m_pGTextSTStreamToPlayItemTable; } }
		public DataTable PGTextSTStreamsTable{ get{ return m_pGTextSTStreamsTable; } }
		/// <summary>
		/// Backing fields for this and the next property are m_iGStreamToPlayItemTable and
		/// m_iGStreamsTable.
		/// </summary>
		public DataTable IGStreamToPlayItemTable{ get{ return m_iGStreamToPlayItemTable; } }
		public DataTable IGStreamsTable{ get{ return m_iGStreamsTable; } }
		public DataTable SubPathsTable{ get{ return m_subPathsTable; } }
		public DataTable SubPlayItemToSubPathTable{ get{ return m_subPlayItemToSubPathTable; } }
		/// <summary>
		/// Sub-path data runs SubPaths, SubPlayItem, SubClipEntries, linked by
		/// SubPlayItemsToOwnerSubPathRelation and SubClipEntriesToOwnerSubPlayItemRelation.
		/// </summary>
		public DataTable SubPlayItemTable{ get{ return m_subPlayItemTable; } }
		public DataTable SubClipEntryToSubPlayItemTable{ get{ return m_subClipEntryToSubPlayItemTable; } }
		public DataTable SubClipEntriesTable{ get{ return m_subClipEntriesTable; } }
		#endregion
		
		#region = kClipInfoDataFile
		/// <summary>
		/// ClipInfos is named in the last relations of the file, to DbObjects and to the
		/// RefPlayItemInfos, RefSubPlayItemInfos, VideoStreamInfos and PrimaryAudioStreamInfos it
		/// owns.
		/// </summary>
		public DataTable ClipInfosTable{ get{ return m_clipInfosTable; } }
		public DataTable RefPlayItemInfoTable{ get{ return m_refPlayItemInfoTable; } }
		public DataTable RefSubPlayItemInfoTable{ get{ return m_refSubPlayItemInfoTable; } }
		public DataTable ClipStreamInfoTable{ get{ return m_clipStreamInfoTable; } }
		public DataTable VideoStreamInfoTable{ get{ return m_videoStreamInfoTable; } }
		public DataTable PrimaryAudioStreamInfoTable{ get{ return m_primaryAudioStreamInfoTable; } }
		/// <summary>
		/// Backing fields for this and the next property are m_pGStreamInfoTable and
		/// m_iGStreamInfoTable.
		/// </summary>
		public DataTable PGStreamInfoTable{ get{ return m_pGStreamInfoTable; } }
		public DataTable IGStreamInfoTable{ get{ return m_iGStreamInfoTable; } }
		public DataTable TextSTStreamInfoTable{ get{ return m_textSTStreamInfoTable; } }
		public DataTable SecondaryAudioStreamInfoTable{ get{ return m_secondaryAudioStreamInfoTable; } }
		public DataTable SecondaryVideoStreamInfoTable{ get{ return m_secondaryVideoStreamInfoTable; } }
		#endregion
		
		#region = kIndexAppInfoDataFile
		/// <summary>
		/// This region and the kNaviCmdInfoDataFile one have no relation property in the
		/// kDataRelations region named after their tables, so links between their rows are not
		/// reachable through a relation from this file.
		/// </summary>
		public DataTable CoeffsTable{ get{ return m_coeffsTable; } }
		public DataTable CoeffEntriesTable{ get{ return m_coeffEntriesTable; } }
		public DataTable CoeffInfosTable{ get{ return m_coeffInfosTable; } }
		public DataTable IndexBasesTable{ get{ return m_indexBasesTable; } }
		public DataTable FirstPlaybacksTable{ get{ return m_firstPlaybacksTable; } }
		public DataTable TopMenusTable{ get{ return m_topMenusTable; } }
		public DataTable TitlesTable{ get{ return m_titlesTable; } }
		#endregion
		
		#region = kNaviCmdInfoDataFile
		public DataTable MovieObjectsTable{ get{ return m_movieObjectsTable; } }
		public DataTable NaviCmdListsTable{ get{ return m_naviCmdListsTable; } }
		/// <summary>
		/// Link tables are interleaved with the tables they join here, so, as elsewhere in the
		/// file, the name order does not follow parent before child.
		/// </summary>
		public DataTable LabelInfoToNaviCmdListTable{ get{ return m_labelInfoToNaviCmdListTable; } }
		public DataTable LabelInfosTable{ get{ return m_labelInfosTable; } }
		public DataTable NaviCmdsToNaviCmdListTable{ get{ return m_naviCmdsToNaviCmdListTable; } }
		public DataTable NaviCmdsTable{ get{ return m_naviCmdsTable; } }
		public DataTable NaviRegistersTable{ get{ return m_naviRegistersTable; } }
		#endregion
		
		#region = kDlInfoDataFile
		/// <summary>
		/// This region has more table properties than any other but the playlist one; none of its
		/// tables are named in the kDataRelations properties.
		/// </summary>
		public DataTable MuxInfoTable{ get{ return m_muxInfoTable; } }
		public DataTable MuxResultInfoTable{ get{ return m_muxResultInfoTable; } }
		public DataTable MuxRequestInfoTable{ get{ return m_muxRequestInfoTable; } }
		public DataTable FsOutputFilesTable{ get{ return m_fsOutputFilesTable; } }
		public DataTable CompletedFilesTable{ get{ return m_completedFilesTable; } }
		public DataTable RequestTsFilesTable{ get{ return m_requestTsFilesTable; } }
		public DataTable RequestCLPIFilesTable{ get{ return m_requestCLPIFilesTable; } }
		public DataTable RequestMPLSFilesTable{ get{ return m_requestMPLSFilesTable; } }
		public DataTable RequestFSFilesTable{ get{ return m_requestFSFilesTable; } }
		public DataTable RequestEsPathsTable{ get{ return m_requestEsPathsTable; } }
		public DataTable DownloaderInfoTable{ get{ return m_downloaderInfoTable; } }
		public DataTable DownloaderConfigInfoTable{ get{ return m_downloaderConfigInfoTable; } }
		public DataTable MessageLevelStructTable{ get{ return m_messageLevelStructTable; } }
		/// <summary>
		/// Backing field is m_dWInfoStructTable.
		/// </summary>
		public DataTable DWInfoStructTable{ get{ return m_dWInfoStructTable; } }
		public DataTable ProcessInfoStructTable{ get{ return m_processInfoStructTable; } }
		/// <summary>
		/// Backing field is m_cpsSectorStructTable; the next one is m_bD9InfoStructTable.
		/// </summary>
		public DataTable CPSSectorStructTable{ get{ return m_cpsSectorStructTable; } }
		public DataTable BD9InfoStructTable{ get{ return m_bD9InfoStructTable; } }
		public DataTable DiscInformationUnitsTable{ get{ return m_discInformationUnitsTable; } }
		public DataTable ListHeadersTable{ get{ return m_listHeadersTable; } }
		public DataTable DiscInformationDatasTable{ get{ return m_discInformationDatasTable; } }
		public DataTable DownloaderResultDataTable{ get{ return m_downloaderResultDataTable; } }
		public DataTable ProjectInfoTable{ get{ return m_projectInfoTable; } }
		/// <summary>
		/// Two ProjectInfo sub-tables sit beside ProjectInfoTable, with fields
		/// m_projectInfoBDROMVersionTable and m_projectInfoOrganizationIDTable.
		/// </summary>
		public DataTable ProjectInfoBDROMVersionTable{ get{ return m_projectInfoBDROMVersionTable; } }
		public DataTable ProjectInfoOrganizationIDTable{ get{ return m_projectInfoOrganizationIDTable; } }
		#endregion
		
		#region = kBdjSimulatorObjectsDataFile
		/// <summary>
		/// Backing fields for the BDJ tables start with m_bdj, lowercased, which matters for a
		/// case-sensitive search.
		/// </summary>
		public DataTable ScenarioObjectInfosTable{ get{ return m_scenarioObjectInfosTable; } }
		public DataTable SelectedIGToScenarioObjectInfoTable{ get{ return m_selectedIGToScenarioObjectInfoTable; } }
		public DataTable BDJObjectsTable{ get{ return m_bdjObjectsTable; } }
		public DataTable JarsTable{ get{ return m_jarsTable; } }
		public DataTable BDJApplicationsToBDJOTable{ get{ return m_bdjApplicationsToBDJOTable; } }
		public DataTable BDJApplicationsTable{ get{ return m_bdjApplicationsTable; } }
		public DataTable BDJProfilesToBDJAppTable{ get{ return m_bdjProfilesToBDJAppTable; } }
		public DataTable BDJProfilesTable{ get{ return m_bdjProfilesTable; } }
		public DataTable BDJAppNamesToBDJAppTable{ get{ return m_bdjAppNamesToBDJAppTable; } }
		public DataTable BDJApplicationNamesTable{ get{ return m_bdjApplicationNamesTable; } }
		/// <summary>
		/// Simulator tables Psrs and Gprs share this region with the BDJ tables, but no relation
		/// property names them.
		/// </summary>
		public DataTable SimulatorInfoTable{ get{ return m_simulatorInfoTable; } }
		public DataTable PsrsTable{ get{ return m_psrsTable; } }
		public DataTable GprsTable{ get{ return m_gprsTable; } }
		#endregion
		
		#region = kAacsInfoDataFile
		/// <summary>
		/// Backing field is m_aacsInfosTable; the unit tables that follow use m_cpsUnit... field
		/// names.
		/// </summary>
		public DataTable AACSInfosTable{ get{ return m_aacsInfosTable; } }
		public DataTable ContentCertificatesTable{ get{ return m_contentCertificatesTable; } }
		public DataTable CPSUnitKeyFilesTable{ get{ return m_cpsUnitKeyFilesTable; } }
		public DataTable CPSUnitInfosTable{ get{ return m_cpsUnitInfosTable; } }
		public DataTable CPSUnitUsageFilesTable{ get{ return m_cpsUnitUsageFilesTable; } }
		public DataTable BasicCCIForAACSsTable{ get{ return m_basicCCIForAACSsTable; } }
		/// <summary>
		/// Backing field is m_cpCmfsTable, cased differently from the property, so search for that
		/// exact spelling.
		/// </summary>
		public DataTable CPCMFsTable{ get{ return m_cpCmfsTable; } }
		#endregion
		
		#region = kDataRelations
		/// <summary>
		/// Each relation is returned as the stored object, so callers can pass it straight to
		/// DataRow.GetChildRows or GetParentRow without looking it up by name in a Relations
		/// collection; null comes back if the field is unset.
		/// </summary>
		public DataRelation FileResourcesToDbObjectsRelation{ get{ return m_fileResourcesToDbObjectsRelation; } }
		public DataRelation GraphicsToDbObjectsRelation{ get{ return m_graphicsToDbObjectsRelation; } }
		public DataRelation GraphicsToIsrcsRelation{ get{ return m_graphicsToIsrcsRelation; } }
		public DataRelation VideosToDbObjectsRelation{ get{ return m_videosToDbObjectsRelation; } }
		/// <summary>
		/// This and the next relation both name TimeCodes, one from a start time and one from an
		/// end time; GetParentRow must be given the matching relation, since each follows a
		/// different column to its row.
		/// </summary>
		public DataRelation DataStartTimeToTimeCodesRelation{ get{ return m_dataStartTimeToTimeCodesRelation; } }
		public DataRelation DataEndTimeToTimeCodesRelation{ get{ return m_dataEndTimeToTimeCodesRelation; } }
		public DataRelation VideosToIsrcsRelation{ get{ return m_videosToIsrcsRelation; } }
		public DataRelation VideosToClosedCaptionsRelation{ get{ return m_videosToClosedCaptionsRelation; } }
		public DataRelation Mpeg2ToVideosRelation{ get{ return m_mpeg2ToVideosRelation; } }
		public DataRelation Mpeg4AvcToVideosRelation{ get{ return m_mpeg4AvcToVideosRelation; } }
		/// <summary>
		/// Mpeg4Avc appears in three relations, to Videos and to two descriptors, so any row of it
		/// may have rows reachable through each of the three.
		/// </summary>
		public DataRelation Mpeg4AvcToAvcVideoDescriptorRelation{ get{ return m_mpeg4AvcToAvcVideoDescriptorRelation; } }
		public DataRelation Mpeg4AvcToAvcTimingAndHrdDescriptorRelation{ get{ return m_mpeg4AvcToAvcTimingAndHrdDescriptorRelation; } }
		public DataRelation VC1ToVideosRelation{ get{ return m_vc1ToVideosRelation; } }
		public DataRelation AudiosToDbObjectsRelation{ get{ return m_audiosToDbObjectsRelation; } }
		public DataRelation AudiosToIsrcsRelation{ get{ return m_audiosToIsrcsRelation; } }
		public DataRelation AudioWavesToAudiosRelation{ get{ return m_audioWavesToAudiosRelation; } }
		public DataRelation AudioAc3ToAudiosRelation{ get{ return m_audioAc3ToAudiosRelation; } }
		/// <summary>
		/// AC3 Plus and DTS-HD rows relate to AC3 and DTS rows, not to Audios directly, so reaching
		/// Audios from them takes two relation steps.
		/// </summary>
		public DataRelation AudioAc3PlusToAc3Relation{ get{ return m_audioAc3PlusToAc3Relation; } }
		public DataRelation AudioDtsHDToDtsRelation{ get{ return m_audioDtsHDToDtsRelation; } }
		public DataRelation AudioDtsToAudiosRelation{ get{ return m_audioDtsToAudiosRelation; } }
		public DataRelation IGsToGraphicsRelation{ get{ return m_igsToGraphicsRelation; } }
		public DataRelation IGEpochsToDbObjectsRelation{ get{ return m_igEpochsToDbObjectsRelation; } }
		public DataRelation IGDisplaySetsToDbObjectsRelation{ get{ return m_igDisplaySetsToDbObjectsRelation; } }
		public DataRelation IGPagesToDbObjectsRelation{ get{ return m_igPagesToDbObjectsRelation; } }
		/// <summary>
		/// Backing field is m_igpgWindowsToDbObjectsRelation, and the one two lines down is
		/// m_igpgPalettesToDbObjectsRelation.
		/// </summary>
		public DataRelation IGPGWindowsToDbObjectsRelation{ get{ return m_igpgWindowsToDbObjectsRelation; } }
		public DataRelation IGEffectSequencesToDbObjectsRelation{ get{ return m_igEffectSequencesToDbObjectsRelation; } }
		public DataRelation IGEffectsToDbObjectsRelation{ get{ return m_igEffectsToDbObjectsRelation; } }
		public DataRelation CompositionsToDbObjectsRelation{ get{ return m_compositionsToDbObjectsRelation; } }
		public DataRelation IGPGPalettesToDbObjectsRelation{ get{ return m_igpgPalettesToDbObjectsRelation; } }
		public DataRelation IGBogsToDbObjectsRelation{ get{ return m_igBogsToDbObjectsRelation; } }
		public DataRelation IGButtonsToDbObjectsRelation{ get{ return m_igButtonsToDbObjectsRelation; } }
		/// <summary>
		/// Normal, selected and activated state relations all name ButtonStateInfo, so one
		/// button-state row can be reached three ways; pass the relation for the state being read.
		/// </summary>
		public DataRelation NormalStateInfoToButtonStateInfoRelation{ get{ return m_normalStateInfoToButtonStateInfoRelation; } }
		public DataRelation SelectedStateInfoToButtonStateInfoRelation{ get{ return m_selectedStateInfoToButtonStateInfoRelation; } }
		public DataRelation ActivatedStateInfoToButtonStateInfoRelation{ get{ return m_activatedStateInfoToButtonStateInfoRelation; } }
		public DataRelation ObjectDataToOwnerButtonStateInfoRelation{ get{ return m_objectDataToOwnerButtonStateInfoRelation; } }
		public DataRelation PGsToGraphicsRelation{ get{ return m_pgsToGraphicsRelation; } }
		public DataRelation PGEpochsToDbObjectsRelation{ get{ return m_pgEpochsToDbObjectsRelation; } }
		public DataRelation PGDisplaySetsToDbObjectsRelation{ get{ return m_pgDisplaySetsToDbObjectsRelation; } }
		public DataRelation PGPagesToDbObjectsRelation{ get{ return m_pgPagesToDbObjectsRelation; } }
		public DataRelation TextSTsToDbObjectsRelation{ get{ return m_textSTsToDbObjectsRelation; } }
		public DataRelation TextSTsToGraphicsRelation{ get{ return m_textSTsToGraphicsRelation; } }
		public DataRelation DialogPresentationsToDbObjectsRelation{ get{ return m_dialogPresentationsToDbObjectsRelation; } }
		public DataRelation DialogStylesToDbObjectsRelation{ get{ return m_dialogStylesToDbObjectsRelation; } }
		public DataRelation RegionStylesToDbObjectsRelation{ get{ return m_regionStylesToDbObjectsRelation; } }
		/// <summary>
		/// Region styles link through three relations, to RegionInfos, TextBoxes and FontInfos, so
		/// one region-style row may lead to a row in each of those tables.
		/// </summary>
		public DataRelation RegionInfoOfRegionStylesToRegionInfosRelation{ get{ return m_regionInfoOfRegionStylesToRegionInfosRelation; } }
		public DataRelation TextBoxOfRegionStylesToTextBoxesRelation{ get{ return m_textBoxOfRegionStylesToTextBoxesRelation; } }
		public DataRelation FontInfoOfRegionStylesToFontInfosRelation{ get{ return m_fontInfoOfRegionStylesToFontInfosRelation; } }
		public DataRelation DialogRegionsToDbObjectsRelation{ get{ return m_dialogRegionsToDbObjectsRelation; } }
		public DataRelation UserControlStylesToDbObjectsRelation{ get{ return m_userControlStylesToDbObjectsRelation; } }
		/// <summary>
		/// Four user-control-style relations follow, one for each of the four tables named alike in
		/// the kCommonComplement region.
		/// </summary>
		public DataRelation RegionRectOfUserControlStylesToRegionRectsRelation{ get{ return m_regionRectOfUserControlStylesToRegionRectsRelation; } }
		public DataRelation FontSizeOfUserControlStylesToFontSizesRelation{ get{ return m_fontSizeOfUserControlStylesToFontSizesRelation; } }
		public DataRelation TextBoxRectOfUserControlStylesToTextBoxRectsRelation{ get{ return m_textBoxRectOfUserControlStylesToTextBoxRectsRelation; } }
		public DataRelation LineSpaceOfUserControlStylesToLineSpacesRelation{ get{ return m_lineSpaceOfUserControlStylesToLineSpacesRelation; } }
		public DataRelation RegionSubtitlesToDbObjectsRelation{ get{ return m_regionSubtitlesToDbObjectsRelation; } }
		public DataRelation TextSTPalettesToDbObjectsRelation{ get{ return m_textSTPalettesToDbObjectsRelation; } }
		public DataRelation StillImagesToDbObjectsRelation{ get{ return m_stillImagesToDbObjectsRelation; } }
		public DataRelation TiffsToStillImagesRelation{ get{ return m_tiffsToStillImagesRelation; } }
		public DataRelation PngsToStillImagesRelation{ get{ return m_pngsToStillImagesRelation; } }
		public DataRelation OdsesToStillImagesRelation{ get{ return m_odsesToStillImagesRelation; } }
		public DataRelation SoundsToDbObjectsRelation{ get{ return m_soundsToDbObjectsRelation; } }
		public DataRelation SoundsToSoundIDsRelation{ get{ return m_soundsToSoundIDsRelation; } }
		public DataRelation FontsToDbObjectsRelation{ get{ return m_fontsToDbObjectsRelation; } }
		public DataRelation FontsToFontFileNameIDsRelation{ get{ return m_fontsToFontFileNameIDsRelation; } }
		public DataRelation FoldersToDbObjectsRelation{ get{ return m_foldersToDbObjectsRelation; } }
		public DataRelation PlayListsToDbObjectsRelation{ get{ return m_playListsToDbObjectsRelation; } }
		public DataRelation UoMaskTablesToDbObjectsRelation{ get{ return m_uoMaskTablesToDbObjectsRelation; } }
		public DataRelation PiPMetadataHeaderToDbObjectsRelation{ get{ return m_pipMetadataHeaderToDbObjectsRelation; } }
		public DataRelation PiPMetadataDataToMetadataHeaderRelation{ get{ return m_pipMetadataDataToMetadataHeaderRelation; } }
		/// <summary>
		/// First link of the SkInfo-to-MultiAngle chain of four relations.
		/// </summary>
		public DataRelation SKBToSkInfoRelation{ get{ return m_skbToSkInfoRelation; } }
		public DataRelation SegmentToSKBRelation{ get{ return m_segmentToSKBRelation; } }
		public DataRelation VariantToSegmentRelation{ get{ return m_variantToSegmentRelation; } }
		public DataRelation MultiAngleToVariantRelation{ get{ return m_multiAngleToVariantRelation; } }
		public DataRelation PlMarksToDbObjectsRelation{ get{ return m_plMarksToDbObjectsRelation; } }
		public DataRelation PlayItemsToDbObjectsRelation{ get{ return m_playItemsToDbObjectsRelation; } }
		/// <summary>
		/// PlayItems ties to MultiAngleBlocks here and to each Loop...Stream table in the six
		/// relations after this one.
		/// </summary>
		public DataRelation PlayItemsToMultiAngleBlocksRelation{ get{ return m_playItemsToMultiAngleBlocksRelation; } }
		public DataRelation PlayItemsToLoopVideoStreamRelation{ get{ return m_playItemsToLoopVideoStreamRelation; } }
		public DataRelation PlayItemsToLoopPrimaryAudioStreamRelation{ get{ return m_playItemsToLoopPrimaryAudioStreamRelation; } }
		public DataRelation PlayItemsToLoopPgTextStStreamRelation{ get{ return m_playItemsToLoopPgTextStStreamRelation; } }
		public DataRelation PlayItemsToLoopIgStreamRelation{ get{ return m_playItemsToLoopIgStreamRelation; } }
		public DataRelation PlayItemsToLoopSecondaryAudioStreamRelation{ get{ return m_playItemsToLoopSecondaryAudioStreamRelation; } }
		public DataRelation PlayItemsToLoopSecondaryVideoStreamRelation{ get{ return m_playItemsToLoopSecondaryVideoStreamRelation; } }
		/// <summary>
		/// Three CombInfo relations follow, two naming the secondary video stream and one the
		/// secondary audio.
		/// </summary>
		public DataRelation CombSecAudioPriAudioToSecAudioRelation{ get{ return m_combSecAudioPriAudioToSecAudioRelation; } }
		public DataRelation CombSecVideoSecAudioForPiPToSecVideoRelation{ get{ return m_combSecVideoSecAudioForPiPToSecVideoRelation; } }
		public DataRelation CombSecVideoPgTextStForPiPToSecVideoRelation{ get{ return m_combSecVideoPgTextStForPiPToSecVideoRelation; } }
		public DataRelation AnglesToOwnerMultiAngleBlockRelation{ get{ return m_anglesToOwnerMultiAngleBlockRelation; } }
		public DataRelation AnglesToRefPlayItemInfoRelation{ get{ return m_anglesToRefPlayItemInfoRelation; } }
		/// <summary>
		/// Five ...ToOwnerPlayItem relations follow, one per stream kind.
		/// </summary>
		public DataRelation VideoStreamsToOwnerPlayItemRelation{ get{ return m_videoStreamsToOwnerPlayItemRelation; } }
		public DataRelation PrimaryAudioStreamsToOwnerPlayItemRelation{ get{ return m_primaryAudioStreamsToOwnerPlayItemRelation; } }
		public DataRelation SecondaryAudioStreamsToOwnerPlayItemRelation{ get{ return m_secondaryAudioStreamsToOwnerPlayItemRelation; } }
		public DataRelation PGTextSTStreamsToOwnerPlayItemRelation{ get{ return m_pgTextSTStreamsToOwnerPlayItemRelation; } }
		public DataRelation IGStreamsToOwnerPlayItemRelation{ get{ return m_igStreamsToOwnerPlayItemRelation; } }
		public DataRelation SubPathsToDbObjectsRelation{ get{ return m_subPathsToDbObjectsRelation; } }
		public DataRelation SubPlayItemsToOwnerSubPathRelation{ get{ return m_subPlayItemsToOwnerSubPathRelation; } }
		public DataRelation SubPlayItemToDbObjectsRelation{ get{ return m_subPlayItemToDbObjectsRelation; } }
		public DataRelation SubClipEntriesToOwnerSubPlayItemRelation{ get{ return m_subClipEntriesToOwnerSubPlayItemRelation; } }
		/// <summary>
		/// Relations from ClipInfos to what it owns close the list; all of them share the ClipInfo
		/// name as owner.
		/// </summary>
		public DataRelation ClipInfosToDbObjectsRelation{ get{ return m_clipInfosToDbObjectsRelation; } }
		public DataRelation RefPlayItemInfosToOwnerClipInfoRelation{ get{ return m_refPlayItemInfosToOwnerClipInfoRelation; } }
		public DataRelation RefSubPlayItemInfosToOwnerClipInfoRelation{ get{ return m_refSubPlayItemInfosToOwnerClipInfoRelation; } }
		public DataRelation VideoStreamInfosToOwnerClipInfoRelation{ get{ return m_videoStreamInfosToOwnerClipInfoRelation; } }
		public DataRelation PrimaryAudioStreamInfosToOwnerClipInfoRelation{ get{ return m_primaryAudioStreamInfosToOwnerClipInfoRelation; } }
		#endregion
	}
}
