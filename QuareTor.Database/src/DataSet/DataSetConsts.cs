using System;

namespace QuareTor.Database.DataSet
{
    /// <summary>
    /// Holds the names shared by every module for the in-memory project DataSet: two DataSet names,
    /// then table names, relation names and column names. Each value is the exact string used as a
    /// table, relation or column key, so changing a value changes the schema and breaks any saved
    /// data or code that looks the name up by text. These are const fields, so their values are
    /// compiled into every calling assembly, and callers keep the old string until they are
    /// rebuilt. UnspecifiedID (-99) and UnspecifiedIDRef (-199) are two different negative
    /// sentinels, so an unset ID and an unset reference can be told apart. Some column constants
    /// share one value with another constant, such as BitRate_DtsHD and BitRate, so both refer to
    /// the same column name.
    /// </summary>
    public sealed class DataSetConsts
    {
        #region Define

        /// <summary>
        /// 未指定のIDを表します。
        /// </summary>
        public const long UnspecifiedID = -99;

        /// <summary>
        /// 未指定のIDRef(IDの参照)を表します。
        /// </summary>
        public const long UnspecifiedIDRef = -199;

        /// <summary>
        /// データセット名
        /// </summary>
        public const string DataSetName = "AuthDBDataSet";

        /// <summary>
        /// FileRecords用のデータセット名
        /// </summary>
        public const string FileRecordsDataSetName = "AuthDBFileRecordsDataSet";

        #endregion

        #region 共通列名

        /// <summary>
        /// ID
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// BDID
        /// </summary>
        public const string BDID = "BDID";

        #endregion


        #region テーブル名

        #region MediaModule

        /// <summary>
        /// DbObjectsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string DbObjectsTable = "DbObjects";

        /// <summary>
        /// FileResourcesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string FileResourcesTable = "FileResources";

        /// <summary>
        /// TimeCodesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string TimeCodesTable = "TimeCodes";

        /// <summary>
        /// Isrcsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IsrcsTable = "Isrcs";

        /// <summary>
        /// Video
        /// </summary>
        public const string VideosTable = "Videos";
        /// <summary>
        /// ClosedCaptions
        /// </summary>
        public const string ClosedCaptionsTable = "ClosedCaptions";
        /// <summary>
        /// VideoMpeg2
        /// </summary>
        public const string VideoMpeg2Table = "VideoMpeg2";
        /// <summary>
        /// VideoMpeg4Avc
        /// </summary>
        public const string VideoMpeg4AvcTable = "VideoMpeg4Avc";
        /// <summary>
        /// AVCVideoDescriptor
        /// </summary>
        public const string AvcVideoDescriptorTable = "AvcVideoDescriptor";
        /// <summary>
        /// AVCTimingAndHRDDescriptor
        /// </summary>
        public const string AvcTimingAndHrdDescriptorTable = "AvcTimingAndHrdDescriptor";

        /// <summary>
        /// VideoVC1Table
        /// </summary>
        public const string VideoVC1Table = "VideoVC1Table";

        /// <summary>
        /// Audioのテーブル名
        /// </summary>
        public const string AudiosTable = "Audios";

        /// <summary>
        /// AudioWaves
        /// </summary>
        public const string AudioWavesTable = "AudioWaves";

        /// <summary>
        /// AudioAc3
        /// </summary>
        public const string AudioAc3Table = "AudioAc3";

        /// <summary>
        /// AudioDts
        /// </summary>
        public const string AudioDtsTable = "AudioDts";

        /// <summary>
        /// AudioDtshd
        /// </summary>
        public const string AudioDtsHDTable = "AudioDtsHD";

        /// <summary>
        /// AudioAC3+
        /// </summary>
        public const string AudioAc3PlusTable = "AudioAc3Plus";

        /// <summary>
        /// Graphicsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string GraphicsTable = "Graphics";

        /// <summary>
        /// IGsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGsTable = "IGs";

        /// <summary>
        /// IGEpochToIGテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGEpochToIGTable = "IGEpochToIG";

        /// <summary>
        /// IGEpochsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGEpochsTable = "IGEpochs";

        /// <summary>
        /// IGDisplaySetToIGEpochテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGDisplaySetToIGEpochTable = "IGDisplaySetToIGEpoch";

        /// <summary>
        /// IGDisplaySetsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGDisplaySetsTable = "IGDisplaySets";

        /// <summary>
        /// IGPageToIGDisplaySetテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGPageToIGDisplaySetTable = "IGPageToIGDisplaySet";

        /// <summary>
        /// IGPGWindowToParentテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGPGWindowToParentTable = "IGPGWindowToParent";

        /// <summary>
        /// IGPGPaletteToParentテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGPGPaletteToParentTable = "IGPGPaletteToParent";

        /// <summary>
        /// IGPagesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGPagesTable = "IGPages";

        /// <summary>
        /// IGBogsToIGPageテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGBogToIGPageTable = "IGBogToIGPage";

        /// <summary>
        /// IGEffectSequenceテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGEffectSequencesTable = "IGEffectSequences";

        /// <summary>
        /// IGEffectToIGEffectSequenceテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGEffectToIGEffectSequenceTable = "IGEffectToIGEffectSequence";

        /// <summary>
        /// IGPGWindowsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGPGWindowsTable = "IGPGWindows";

        /// <summary>
        /// IGEffectsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGEffectsTable = "IGEffects";

        /// <summary>
        /// CompositionToParentテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string CompositionToParentTable = "CompositionToParent";

        /// <summary>
        /// Compositionsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string CompositionsTable = "Compositions";

        /// <summary>
        /// IGPGPalettesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string IGPGPalettesTable = "IGPGPalettes";

        /// <summary>
        /// IGBogs
        /// </summary>
        public const string IGBogsTable = "IGBogs";


        /// <summary>
        /// IGButtonToIGBogTable
        /// </summary>
        public const string IGButtonToIGBogTable = "IGButtonToIGBog";

        /// <summary>
        /// IGButtons
        /// </summary>
        public const string IGButtonsTable = "IGButtons";

        /// <summary>
        /// ButtonStateInfosテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string ButtonStateInfosTable = "ButtonStateInfos";

        /// <summary>
        /// ObjectDatasToButtonStateInfosテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string ObjectDataToButtonStateInfoTable = "ObjectDataToButtonStateInfo";

        /// <summary>
        /// ObjectDatasTableテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string ObjectDatasTable = "ObjectDatasTable";

        /// <summary>
        /// PGs
        /// </summary>
        public const string PGsTable = "PGs";

        /// <summary>
        /// PGEpochToPGテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string PGEpochToPGTable = "PGEpochToPG";

        /// <summary>
        /// PGEpochsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string PGEpochsTable = "PGEpochs";

        /// <summary>
        /// PGDisplaySetToPGEpochテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string PGDisplaySetToPGEpochTable = "PGDisplaySetToPGEpoch";

        /// <summary>
        /// PGDisplaySetsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string PGDisplaySetsTable = "PGDisplaySets";

        /// <summary>
        /// PGPages
        /// </summary>
        public const string PGPagesTable = "PGPages";

        /// <summary>
        /// TextSTsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string TextSTsTable = "TextSTs";

        /// <summary>
        /// DialogPresentationToTextSTテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string DialogPresentationToTextSTTable = "DialogPresentationToTextST";

        /// <summary>
        /// DialogPresentationテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string DialogPresentationTable = "DialogPresentation";

        /// <summary>
        /// DialogRegionToDialogPresentationテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string DialogRegionToDialogPresentationTable = "DialogRegionToDialogPresentation";

        /// <summary>
        /// DialogRegionsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string DialogRegionsTable = "DialogRegions";

        /// <summary>
        /// DialogStyles
        /// </summary>
        public const string DialogStylesTable = "DialogStyles";

        /// <summary>
        /// RegionStyleToDialogStyleテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string RegionStyleToDialogStyleTable = "RegionStyleToDialogStyle";

        /// <summary>
        /// RegionStylesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string RegionStylesTable = "RegionStyles";

        /// <summary>
        /// UserControlStyleToRegionStyleテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string UserControlStyleToRegionStyleTable = "UserControlStyleToRegionStyle";

        /// <summary>
        /// UserControlStylesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string UserControlStylesTable = "UserControlStyles";

        /// <summary>
        /// TextSTPalettesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string TextSTPalettesTable = "TextSTPalettes";

        /// <summary>
        /// RegionSubtitlesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string RegionSubtitleTable = "RegionSubtitle";

        /// <summary>
        /// RectBaseテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string RectBasesTable = "RectBases";

        /// <summary>
        /// RegionInfoテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string RegionInfosTable = "RegionInfos";

        /// <summary>
        /// TextBoxesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string TextBoxesTable = "TextBoxes";

        /// <summary>
        /// FontInfosテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string FontInfosTable = "FontInfos";

        /// <summary>
        /// RegionRectsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string RegionRectsTable = "RegionRects";

        /// <summary>
        /// FontSizesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string FontSizesTable = "FontSizes";

        /// <summary>
        /// TextBoxRectsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string TextBoxRectsTable = "TextBoxRects";

        /// <summary>
        /// LineSpacesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string LineSpacesTable = "LineSpaces";

        /// <summary>
        /// BackColorInfosテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string BackColorInfosTable = "BackColorInfosTable";

        /// <summary>
        /// StillImagesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string StillImagesTable = "StillImages";

        /// <summary>
        /// Tiffs
        /// </summary>
        public const string TiffsTable = "Tiffs";

        /// <summary>
        /// Pngs
        /// </summary>
        public const string PngsTable = "Pngs";

        /// <summary>
        /// Odses
        /// </summary>
        public const string OdsesTable = "Odses";

        /// <summary>
        /// Soundsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string SoundsTable = "Sounds";

        /// <summary>
        /// Fontsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string FontsTable = "Fonts";

        /// <summary>
        /// Foldersテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string FoldersTable = "Folders";
        #endregion

        #region AuthoringData

        /// <summary>
        /// VolumeInfo
        /// </summary>
        public const string VolumeInfoTable = "VolumeInfo";

        /// <summary>
        /// DirectoryToLogicalDirStruct
        /// </summary>
        public const string DirectoryToLogicalDirStructTable = "DirectoryToLogicalDirStruct";

        /// <summary>
        /// FileEntryToDirectory
        /// </summary>
        public const string FileEntryToDirectoryTable = "FileEntryToDirectory";

        /// <summary>
        /// FileEntries
        /// </summary>
        public const string FileEntriesTable = "FileEntries";

        /// <summary>
        /// DirEntryToVirtualPackageDirStruct
        /// </summary>
        public const string DirEntryToVirtualPackageDirStructTable = "DirEntryToVirtualPackageDirStructTable";

        /// <summary>
        /// DirEntryToBindingUnitDirStruct
        /// </summary>
        public const string DirEntryToBindingUnitDirStructTable = "DirDirEntryToBindingUnitDirStructTable";

        /// <summary>
        /// SequenceUnitToInterleaveGroupStruct
        /// </summary>
        public const string SequenceUnitToInterleaveStructTable = "SequenceUnitToInterleaveStructTable";

        /// <summary>
        /// InterleaveUnitToInterleaveGroupStruct
        /// </summary>
        public const string InterleaveUnitToInterleaveStructTable = "InterleaveUnitToInterleaveStructTable";

        /// <summary>
        /// TitleContentsToIndexTitleContents
        /// </summary>
        public const string TitleContentsToIndexTitleContentsTable = "TitleContentsToIndexTitleContentsTable";

        /// <summary>
        /// ProgressivePlayList
        /// </summary>
        public const string ProgressivePlayListTable = "ProgressivePlayListTable";

        /// <summary>
        /// CPInfo
        /// </summary>
        public const string CPInfoTable = "CPInfoTable";

        /// <summary>
        /// CPSFileEntries
        /// </summary>
        public const string CPSFileEntriesTable = "CPSFileEntriesTable";

        /// <summary>
        /// LayerInfoテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string LayerInfoTable = "LayerInfo";

        /// <summary>
        /// LayoutUpdateInfo
        /// </summary>
        public const string LayoutUpdateInfoTable = "LayoutUpdateInfo";

        /// <summary>
        /// PlayListBDIDs
        /// </summary>
        public const string PlayListBDIDsTable = "PlayListBDIDsTable";

        /// <summary>
        /// TitleBDIDs
        /// </summary>
        public const string TitleBDIDsTable = "TitleBDIDsTable";

        /// <summary>
        /// MovieObjectBDIDs
        /// </summary>
        public const string MovieObjectBDIDsTable = "MovieObjectBDIDsTable";

        /// <summary>
        /// ClipInfoBDIDs
        /// </summary>
        public const string ClipInfoBDIDsTable = "ClipInfoBDIDsTable";

        /// <summary>
        /// SoundIDsTable
        /// </summary>
        public const string SoundIDsTable = "SoundIDsTable";


        /// <summary>
        /// FontFileNameIDsTable
        /// </summary>
        public const string FontFileNameIDsTable = "FontFileNameIDsTable";

        /// <summary>
        /// BDJObjectBDIDsTable
        /// </summary>
        public const string BDJObjectBDIDsTable = "BDJObjectBDIDsTable";

        /// <summary>
        /// JarBDIDsTable
        /// </summary>
        public const string JarBDIDsTable = "JarBDIDsTable";

        /// <summary>
        /// PlayLists
        /// </summary>
        public const string PlayListsTable = "PlayLists";

        /// <summary>
        /// PlayItemToPlayList
        /// </summary>
        public const string PlayItemToPlayListTable = "PlayItemToPlayList";

        /// <summary>
        /// SubPathToPlayList
        /// </summary>
        public const string SubPathToPlayListTable = "SubPathToPlayList";

        /// <summary>
        /// PlmarkToPlayList
        /// </summary>
        public const string PlmarkToPlayListTable = "PlmarkToPlayList";

        /// <summary>
        /// UO_mask_tables
        /// </summary>
        public const string UoMaskTablesTable = "UoMaskTables";

        /// <summary>
        /// PiPMetadataHeader
        /// </summary>
        public const string PiPMetadataHeaderTable = "PiPMetadataHeader";

        /// <summary>
        /// PiPMetadataData
        /// </summary>
        public const string PiPMetadataDataTable = "PiPMetadataData";

        /// <summary>
        /// SkInfo
        /// </summary>
        public const string SkInfoTable = "SkInfo";

        /// <summary>
        /// SKB
        /// </summary>
        public const string SKBTable = "SKB";

        /// <summary>
        /// Segment
        /// </summary>
        public const string SegmentTable = "Segment";

        /// <summary>
        /// Variant
        /// </summary>
        public const string VariantTable = "Variant";

        /// <summary>
        /// MultiAngle
        /// </summary>
        public const string MultiAngleTable = "MultiAngle";
        #region
        /// <summary>
        /// PlMarks
        /// </summary>
        public const string PlMarksTable = "PlMarks";
        #endregion

        #region
        /// <summary>
        /// PlayItems
        /// </summary>
        public const string PlayItemsTable = "PlayItems";

        /// <summary>
        /// MultiAngleBlocks
        /// </summary>
        public const string MultiAngleBlocksTable = "MultiAngleBlocks";

        /// <summary>
        /// AngleToMultiAngleBlock
        /// </summary>
        public const string AngleToMultiAngleBlockTable = "AngleToMultiAngleBlock";

        /// <summary>
        /// Angles
        /// </summary>
        public const string AnglesTable = "Angles";

        /// <summary>
        /// LoopVideoStream
        /// </summary>
        public const string LoopVideoStreamTable = "LoopVideoStream";

        /// <summary>
        /// LoopPrimaryAudioStream
        /// </summary>
        public const string LoopPrimaryAudioStreamTable = "LoopPrimaryAudioStream";

        /// <summary>
        /// LoopPgTextStStream
        /// </summary>
        public const string LoopPgTextStStreamTable = "LoopPgTextStStream";

        /// <summary>
        /// LoopIgStream
        /// </summary>
        public const string LoopIgStreamTable = "LoopIgStream";

        #region 
        /// <summary>
        /// LoopSecondaryAudioStream
        /// </summary>
        public const string LoopSecondaryAudioStreamTable = "LoopSecondaryAudioStream";

        /// <summary>
        /// LoopSecondaryVideoStream
        /// </summary>
        public const string LoopSecondaryVideoStreamTable = "LoopSecondaryVideoStream";

        /// <summary>
        /// CombSecAudioPriAudio
        /// </summary>
        public const string CombInfoSecAudioPriAudioTable = "CombInfoSecAudioPriAudio";
        /// <summary>
        /// CombSecVideoSecAudioForPiP
        /// </summary>
        public const string CombInfoSecVideoSecAudioForPiPTable = "CombInfoSecVideoSecAudioForPiP";
        /// <summary>
        /// CombSecVideoPGTextSTForPiP
        /// </summary>
        public const string CombInfoSecVideoPGTextSTForPiPTable = "CombInfoSecVideoPGTextSTForPiP";
        #endregion
        #endregion

            #region SubPath

        /// <summary>
        /// SubPathsテーブル
        /// </summary>
        public const string SubPathsTable = "SubPaths";

        /// <summary>
        /// SubPlayItemToSubPath
        /// </summary>
        public const string SubPlayItemToSubPathTable = "SubPlayItemToSubPath";

        /// <summary>
        /// SubPlayItem
        /// </summary>
        public const string SubPlayItemTable = "SubPlayItem";

        /// <summary>
        /// SubClipEntryToSubPlayItem
        /// </summary>
        public const string SubClipEntryToSubPlayItemTable = "SubClipEntryToSubPlayItem";

        /// <summary>
        /// SubClipEntriesテーブル
        /// </summary>
        public const string SubClipEntriesTable = "SubClipEntries";

            #endregion

        #region ClipInfo

        /// <summary>
        /// ClipInfosテーブル
        /// </summary>
        public const string ClipInfosTable = "ClipInfos";

        /// <summary>
        /// RefPlayItemInfo
        /// </summary>
        public const string RefPlayItemInfoTable = "RefPlayItemInfo";

        /// <summary>
        /// RefSubPlayItemInfo
        /// </summary>
        public const string RefSubPlayItemInfoTable = "RefSubPlayItemInfo";

        #region
        /// <summary>
        /// ClipStreamInfo
        /// </summary>
        public const string ClipStreamInfoTable = "ClipStreamInfo";
        #endregion
        /// <summary>
        /// VideoStreamInfo
        /// </summary>
        public const string VideoStreamInfoTable = "VideoStreamInfo";

        /// <summary>
        /// PrimaryAudioStreamInfoテーブル
        /// </summary>
        public const string PrimaryAudioStreamInfoTable = "PrimaryAudioStreamInfo";

        /// <summary>
        /// PGStreamInfo
        /// </summary>
        public const string PGStreamInfoTable = "PGStreamInfo";

        /// <summary>
        /// IGStreamInfo
        /// </summary>
        public const string IGStreamInfoTable = "IGStreamInfo";

        /// <summary>
        /// TextSTStreamInfo
        /// </summary>
        public const string TextSTStreamInfoTable = "TextSTStreamInfo";

        /// <summary>
        /// SecondaryAudioStreamInfo
        /// </summary>
        public const string SecondaryAudioStreamInfoTable = "SecondaryAudioStreamInfo";

        /// <summary>
        /// SecondaryVideoStreamInfo
        /// </summary>
        public const string SecondaryVideoStreamInfoTable = "SecondaryVideoStreamInfo";
        #endregion

        #region CoeffInfo

        /// <summary>
        /// CoeffsTableテーブル名
        /// </summary>
        public const string CoeffsTable = "CoeffsTable";

        /// <summary>
        /// CoeffEntriesTableテーブル名
        /// </summary>
        public const string CoeffEntriesTable = "CoeffEntriesTable";

        /// <summary>
        /// CoeffInfosTableテーブル名
        /// </summary>
        public const string CoeffInfosTable = "CoeffInfosTable";

        #endregion

        #region AuthorizeInfo

        /// <summary>
        /// Table name for the HDMV copy control descriptor, grouped under AuthorizeInfo. Unlike
        /// most table names here, the stored value keeps the "Table" suffix, so lookups must use
        /// this constant rather than a name built by hand.
        /// </summary>
        public const string HDMVCopyControlDescriptorTable = "HDMVCopyControlDescriptorTable";

        /// <summary>
        /// Although it sits among the table names and is used like one, this constant has no
        /// "Table" suffix in either its name or its value.
        /// </summary>
        public const string BDSystemUseDescriptor = "BDSystemUseDescriptor";

        #endregion

        #region 

        /// <summary>
        /// IndexBases
        /// </summary>
        public const string IndexBasesTable = "IndexBases";

        /// <summary>
        /// FirstPlaybacks
        /// </summary>
        public const string FirstPlaybacksTable = "FirstPlaybacks";

        /// <summary>
        /// TopMenus
        /// </summary>
        public const string TopMenusTable = "TopMenus";

        /// <summary>
        /// Titles
        /// </summary>
        public const string TitlesTable = "Titles";

        /// <summary>
        /// MovieObjects
        /// </summary>
        public const string MovieObjectsTable = "MovieObjects";

        /// <summary>
        /// NaviCmdLists
        /// </summary>
        public const string NaviCmdListsTable = "NaviCmdLists";

        /// <summary>
        /// LabelInfoToNaviCmdList
        /// </summary>
        public const string LabelInfoToNaviCmdListTable = "LabelInfoToNaviCmdList";

        /// <summary>
        /// LabelInfos
        /// </summary>
        public const string LabelInfosTable = "LabelInfos";

        /// <summary>
        /// NaviCmdsToNaviCmdList
        /// </summary>
        public const string NaviCmdsToNaviCmdListTable = "NaviCmdsToNaviCmdList";

        /// <summary>
        /// NaviCmds
        /// </summary>
        public const string NaviCmdsTable = "NaviCmds";

        /// <summary>
        /// NaviRegister
        /// </summary>
        public const string NaviRegistersTable = "NaviRegisters";

        #endregion

        #region Mux
        /// <summary>
        /// テーブル名MuxInfo
        /// </summary>
        public const string MuxInfoTable = "MuxInfo";

        /// <summary>
        /// FsOutputFiles
        /// </summary>
        public const string FsOutputFilesTable = "FsOutputFiles";

        /// <summary>
        /// CompletedFiles
        /// </summary>
        public const string CompletedFilesTable = "CompletedFiles";

        /// <summary>
        /// RequestTsFilesToMuxInfo
        /// </summary>
        public const string RequestTsFilesToMuxInfoTable = "RequestTsFilesToMuxInfo";

        /// <summary>
        /// RequestTsFiles
        /// </summary>
        public const string RequestTsFilesTable = "RequestTsFiles";

        /// <summary>
        /// RequestCLPIFiles
        /// </summary>
        public const string RequestCLPIFilesTable = "RequestCLPIFiles";

        /// <summary>
        /// RequestMPLSFiles
        /// </summary>
        public const string RequestMPLSFilesTable = "RequestMPLSFiles";

        /// <summary>
        /// RequestFSFilesテーブル
        /// </summary>
        public const string RequestFSFilesTable = "RequestFSFiles";

        /// <summary>
        /// RequestEsPathsToMuxInfoテーブル
        /// </summary>
        public const string RequestEsPathsToMuxInfoTable = "RequestEsPathsToMuxInfo";

        /// <summary>
        /// RequestEsPathsテーブル
        /// </summary>
        public const string RequestEsPathsTable = "RequestEsPaths";


        #endregion

        #region Downloader

        /// <summary>
        /// Downloaderテーブル
        /// </summary>
        public const string DownloaderInfoTable = "DownloaderInfo";

        /// <summary>
        /// DownloaderConfigInfoテーブル
        /// </summary>
        public const string DownloaderConfigInfoTable = "DownloaderConfigInfo";

        /// <summary>
        /// MessageLevelSturctテーブル
        /// </summary>
        public const string MessageLevelStructTable = "MessageLevelStruct";

        /// <summary>
        /// DWInfoStructテーブル
        /// </summary>
        public const string DWInfoStructTable = "DWInfoStruct";

        /// <summary>
        /// ProcessInfoStructテーブル
        /// </summary>
        public const string ProcessInfoStructTable = "ProcessInfoStruct";

        /// <summary>
        /// CPSSectorStructテーブル
        /// </summary>
        public const string CPSSectorStructTable = "CPSSectorStruct";

        /// <summary>
        /// BD9InfoStructテーブル
        /// </summary>
        public const string BD9InfoStructTable = "BD9InfoStruct";

        /// <summary>
        /// DiscInformationUnitsテーブル
        /// </summary>
        public const string DiscInformationUnitsTable = "DiscInformationUnits";

        /// <summary>
        /// ListHeadersテーブル
        /// </summary>
        public const string ListHeadersTable = "ListHeaders";

        /// <summary>
        /// DiscInformationDatasテーブル
        /// </summary>
        public const string DiscInformationDatasTable = "DiscInformationDatas";

        /// <summary>
        /// DownloaderResultDataテーブル
        /// </summary>
        public const string DownloaderResultDataTable = "DownloaderResultData";
        #endregion

        #region ProjectInfo
        /// <summary>
        /// ProjectInfo
        /// </summary>
        public const string ProjectInfoTable = "ProjectInfo";

        /// <summary>
        /// ProjectInfoBDROMVersion
        /// </summary>
        public const string ProjectInfoBDROMVersionTable = "ProjectInfoBDROMVersionTable";

        /// <summary>
        /// ProjectInfoOrganizationID
        /// </summary>
        public const string ProjectInfoOrganizationIDTable = "ProjectInfoOrganizationIDTable";

        /// <summary>
        /// ScenarioObjectInfosテーブル
        /// </summary>
        public const string ScenarioObjectInfosTable = "ScenarioObjectInfos";

        /// <summary>
        /// SelectedIGToScenarioObjectInfo
        /// </summary>
        public const string SelectedIGToScenarioObjectInfoTable = "SelectedIGIDToScenarioObjectInfoTable";

        #endregion

        #region BDJ
        /// <summary>
        /// BDJObjectsテーブル
        /// </summary>
        public const string BDJObjectsTable = "BDJObjects";

        /// <summary>
        /// Jarsテーブル
        /// </summary>
        public const string JarsTable = "Jars";

        /// <summary>
        /// BDJApplicationsテーブル
        /// </summary>
        public const string BDJApplicationsTable = "BDJApplicationsTable";

        /// <summary>
        /// BDJApplicationNamesテーブル
        /// </summary>
        public const string BDJApplicationNamesTable = "BDJApplicationNamesTable";

        /// <summary>
        /// BDJProfilesテーブル
        /// </summary>
        public const string BDJProfilesTable = "BDJProfilesTable";

        /// <summary>
        /// BDJApplicationsToBDJOテーブル
        /// </summary>
        public const string BDJApplicationsToBDJOTable = "BDJApplicationsToBDJOTable";

        /// <summary>
        /// BDJProfilesToBDJAppテーブル
        /// </summary>
        public const string BDJProfilesToBDJAppTable = "BDJProfilesToBDJAppTable";

        /// <summary>
        /// BDJAppNamesToBDJAppTable
        /// </summary>
        public const string BDJAppNamesToBDJAppTable = "BDJAppNamesToBDJAppTable";
        #endregion

        #region BDPlayer

        /// <summary>
        /// SimulatorInfoテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string SimulatorInfoTable = "SimulatorInfoTable";

        /// <summary>
        /// Psrsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string PsrsTable = "PsrsTable";

        /// <summary>
        /// Gprsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string GprsTable = "GprsTable";

        #endregion

        #region ControlData

        /// <summary>
        /// FileRecord
        /// </summary>
        public const string FileRecordsTable = "FileRecordsTable";

        /// <summary>
        /// AACSInfosテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string AACSInfosTable = "AACSInfosTable";

        /// <summary>
        /// ContentCertificatesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string ContentCertificatesTable = "ContentCertificatesTable";

        /// <summary>
        /// CPSUnitKeyFilesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string CPSUnitKeyFilesTable = "CPSUnitKeyFilesTable";

        /// <summary>
        /// CPSUnitInfosテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string CPSUnitInfosTable = "CPSUnitInfosTable";

        /// <summary>
        /// CPSUnitUsageFilesテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string CPSUnitUsageFilesTable = "CPSUnitUsageFilesTable";

        /// <summary>
        /// BasicCCIForAACSsテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string BasicCCIForAACSsTable = "BasicCCIForAACSsTable";

        /// <summary>
        /// CPCMFテーブルを構成する列の名前を記述します。
        /// </summary>
        public const string CPCMFsTable = "CPCMFsTable";

        #endregion

        #endregion
        #endregion

        #region リレーション名

        #region MediaModule
        /// <summary>
        /// DbObjectsテーブルとFileResourcesテーブルの間のリレーション
        /// </summary>
        public const string FileResourcesToDbObjectsRelation = "FileResourcesToDbObjectsRelation";

        /// <summary>
        /// DbObjectとGraphicsテーブルの間のリレーション
        /// </summary>
        public const string GraphicsToDbObjectsRelation = "GraphicsToDbObjectsRelation";

        /// <summary>
        /// IsrcsテーブルとGraphicsテーブルの間のリレーション
        /// </summary>
        public const string GraphicsToIsrcsRelation = "GraphicsToIsrcsRelation";

        /// <summary>
        /// DbObjectsテーブルとVideosテーブルの間のリレーション
        /// </summary>
        public const string VideosToDbObjectsRelation = "VideosToDbObjectsRelation";

        /// <summary>
        /// TimeCodesテーブルとVideosテーブルの間のリレーション
        /// </summary>
        public const string DataStartTimeToTimeCodesRelation = "DataStartTimeToTimeCodesRelation";

        /// <summary>
        /// TimeCodesテーブルとVideosテーブルの間のリレーション
        /// </summary>
        public const string DataEndTimeToTimeCodesRelation = "DataEndTimeToTimeCodesRelation";

        /// <summary>
        /// IsrcsテーブルとVideosテーブルの間のリレーション
        /// </summary>
        public const string VideosToIsrcsRelation = "VideosToIsrcsRelation";

        /// <summary>
        /// ClosedCaptionsテーブルとVideosテーブルの間のリレーションを定義します。
        /// </summary>
        public const string VideosToClosedCaptionsRelation = "VideosToClosedCaptionsRelation";

        /// <summary>
        /// MPEG2別テーブルとVideoテーブルのリレーション
        /// </summary>
        public const string Mpeg2ToVideosRelation = "Mpeg2ToVideosRelation";

        /// <summary>
        /// MPEG4AVC別テーブルとVideoテーブル
        /// </summary>
        public const string Mpeg4AvcToVideosRelation = "Mpeg4AvcToVideosRelation";

        /// <summary>
        /// MPEG4AVC別テーブルとAVCVideoDescriptorテーブル
        /// </summary>
        public const string Mpeg4AvcToAvcVideoDescriptorRelation = "Mpeg4AvcToAvcVideoDescriptorRelation";

        /// <summary>
        /// MPEG4AVC別テーブルとAVCTimingAndHrdDescriptorテーブル
        /// </summary>
        public const string Mpeg4AvcToAvcTimingAndHrdDescriptorRelation = "Mpeg4AvcToAvcTimingAndHrdDescriptorRelation";

        /// <summary>
        /// VC1別テーブルとVideoテーブル
        /// </summary>
        public const string VC1ToVideosRelation = "VC1ToVideosRelation";

        /// <summary>
        /// AudioテーブルとDbObjectsテーブルのリレーション
        /// </summary>
        public const string AudiosToDbObjectsRelation = "AudiosToDbObjectsRelation";

        /// <summary>
        /// オーディオテーブルとISRCテーブルの間のリレーション
        /// </summary>
        public const string AudiosToIsrcsRelation = "AudiosToIsrcsRelation";

        /// <summary>
        /// Wave別テーブルとAudioテーブルの間のリレーション
        /// </summary>
        public const string AudioWavesToAudiosRelation = "AudioWavesToAudiosRelation";

        /// <summary>
        /// AC3別テーブルとAudioテーブルの間のリレーション
        /// </summary>
        public const string AudioAc3ToAudiosRelation = "AudioAc3ToAudiosRelation";

        /// <summary>
        /// DTS別テーブルとAudioテーブルの間のリレーション
        /// </summary>
        public const string AudioDtsToAudiosRelation = "AudioDtsToAudiosRelation";

        /// <summary>
        /// AC3+別テーブルとAC3別テーブルのリレーション
        /// </summary>
        public const string AudioAc3PlusToAc3Relation = "AudioAc3PlusToAc3Relation";

        /// <summary>
        /// DTSHD別テーブルとDTS別テーブルのリレーション
        /// </summary>
        public const string AudioDtsHDToDtsRelation = "AudioDtsHDToDtsRelation";

        /// <summary>
        /// IGsテーブルとGraphicsテーブルの間のリレーション
        /// </summary>
        public const string IGsToGraphicsRelation = "IGsToGraphicsRelation";

        /// <summary>
        /// IGEpochsテーブルとIGsテーブルの間のリレーション
        /// </summary>
        public const string IGEpochsToOwnerIGRelation = "IGEpochsToOwnerIGRelation";

        /// <summary>
        /// IGEpochsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string IGEpochsToDbObjectsRelation = "IGEpochsToDbObjectsRelation";

        /// <summary>
        /// IGDisplaySetsテーブルとIGEpochsテーブルの間のリレーション
        /// </summary>
        public const string IGDisplaySetsToOwnerIGEpochRelation = "IGDisplaySetsToOwnerIGEpochRelation";

        /// <summary>
        /// IGDisplaySetsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string IGDisplaySetsToDbObjectsRelation = "IGDisplaySetsToDbObjectsRelation";

        /// <summary>
        /// IGPagesテーブルとIGDisplaySetsテーブルの間のリレーション
        /// </summary>
        public const string IGPagesToOwnerIGDisplaySetRelation = "IGPagesToOwnerIGDisplaySetRelation";

        /// <summary>
        /// IGPagesテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string IGPagesToDbObjectsRelation = "IGPagesToDbObjectsRelation";

        /// <summary>
        /// InEffectIDRef列がIGEffectSequencesテーブルを参照する
        /// </summary>
        public const string InEffectToIGEffectSequencesRelation = "InEffectToIGEffectSequencesRelation";

        /// <summary>
        /// OutEffectIDRef列がIGEffectSequencesテーブルを参照する
        /// </summary>
        public const string OutEffectToIGEffectSequencesRelation = "OutEffectToIGEffectSequencesRelation";

        /// <summary>
        /// IGPagesテーブルのDefaultSelectedButtonIDRef列がIGButtonsテーブルを参照する
        /// </summary>
        public const string DefaultSelectedButtonToIGButtonRelation = "DefaultSelectedButtonToIGButtonRelation";

        /// <summary>
        /// IGPagesテーブルのDefaultActivatedButtonIDRef列がIGButtonsテーブルを参照する
        /// </summary>
        public const string DefaultActivatedButtonToIGButtonRelation = "DefaultActivatedButtonToIGButtonRelation";

        /// <summary>
        /// IGPagesテーブルのPaletteIDRef列がIGPGPalettesテーブルを参照する
        /// </summary>
        public const string PaletteOfIGPagesToIGPGPalettesRelation = "PaletteOfIGPagesToIGPGPalettesRelation";

        /// <summary>
        /// IGBogsテーブルとIGPagesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGBogsToOwnerIGPageRelation = "IGBogsToOwnerIGPageRelation";

        /// <summary>
        /// IGEffectsテーブルとIGEffectSequencesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGEffectsToOwnerIGEffectSequenceRelation = "IGEffectsToOwnerIGEffectSequenceRelation";

        /// <summary>
        /// IGPGWindowsテーブルとPGEpochsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGPGWindowsToOwnerPGEpochRelation = "IGPGWindowsToOwnerPGEpochRelation";

        /// <summary>
        /// IGPGWindowsテーブルとIGEffectSequencesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGPGWindowsToOwnerIGEffectSequenceRelation = "IGPGWIndowsToOwnerIGEffectSequenceRelation";

        /// <summary>
        /// IGPGWindowsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGPGWindowsToDbObjectsRelation = "IGPGWindowsToDbObjectsRelation";

        /// <summary>
        /// IGEffectSequencesテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGEffectSequencesToDbObjectsRelation = "IGEffectSequencesToDbObjectsRelation";

        /// <summary>
        /// IGEffectsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGEffectsToDbObjectsRelation = "IGEffectsToDbObjectsRelation";

        /// <summary>
        /// IGEffectsテーブルのPaletteIDRef列がIGPGPalettesテーブルを参照する
        /// </summary>
        public const string PaletteOfIGEffectsToIGPGPalettesRelation = "PaletteOfIGEffectsToIGPGPalettesRelation";

        /// <summary>
        /// CompositionsテーブルとIGEffectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string CompositionsToOwnerIGEffectRelation = "CompositionsToOwnerIGEffectRelation";

        /// <summary>
        /// CompositionsテーブルとPGDisplaySetsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string CompositionsToOwnerPGDisplaySetRelation = "CompositionsToOwnerPGDisplaySetRelation";

        /// <summary>
        /// CompositionsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string CompositionsToDbObjectsRelation = "CompositionsToDbObjectsRelation";

        /// <summary>
        /// CompositionsテーブルのWindowIDRefはIGPGWindowsテーブルを参照する外部キー
        /// </summary>
        public const string WindowOfCompositionsToIGPGWindowsRelation = "WindowOfCompositionsToIGPGWindowsRelation";

        /// <summary>
        /// IGPGPalettesテーブルとIGDisplaySetsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGPGPalettesToOwnerIGDisplaySetRelation = "IGPGPalettesToOwnerIGDisplaySetRelation";

        /// <summary>
        /// IGPGPalettesテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGPGPalettesToDbObjectsRelation = "IGPGPalettesToDbObjectsRelation";

        /// <summary>
        /// IGBogsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGBogsToDbObjectsRelation = "IGBogsToDbObjectsRelation";

        /// <summary>
        /// IGBogsテーブルのDefaultValidButtonIDRef列がIGButtonsテーブルを参照するリレーションを定義します。
        /// </summary>
        public const string DefaultValidButtonOfIGBogToIGButtonRelation = "DefaultValidButtonOfIGBogToIGButtonRelation";

        /// <summary>
        /// IGButtonsテーブルとIGBogsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGButtonsToOwnerIGBogRelation = "IGButtonsToOwnerIGBogRelation";

        /// <summary>
        /// IGButtonsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string IGButtonsToDbObjectsRelation = "IGButtonsToDbObjectsRelation";

        /// <summary>
        /// IGButtonsテーブルのUpperButtonIDRef列がIGButtonsテーブルを参照するリレーションを定義します。
        /// </summary>
        public const string UpperButtonToIGButtonRelation = "UpperButtonToIGButtonRelation";

        /// <summary>
        /// IGButtonsテーブルのLowerButtonIDRef列がIGButtonsテーブルを参照するリレーションを定義します。
        /// </summary>
        public const string LowerButtonToIGButtonRelation = "LowerButtonToIGButtonRelation";

        /// <summary>
        /// IGButtonsテーブルのLeftButtonIDRef列がIGButtonsテーブルを参照するリレーションを定義します。
        /// </summary>
        public const string LeftButtonToIGButtonRelation = "LeftButtonToIGButtonRelation";

        /// <summary>
        /// IGButtonsテーブルのRightButtonIDRef列がIGButtonsテーブルを参照するリレーションを定義します。
        /// </summary>
        public const string RightButtonToIGButtonRelation = "RightButtonToIGButtonRelation";

        /// <summary>
        /// IGButtonsテーブルとButtonStateInfosテーブルの間のリレーションを定義します。
        /// </summary>
        public const string NormalStateInfoToButtonStateInfoRelation = "NormalStateInfoToButtonStateInfoRelation";

        /// <summary>
        /// IGButtonsテーブルとButtonStateInfosテーブルの間のリレーションを定義します。
        /// </summary>
        public const string SelectedStateInfoToButtonStateInfoRelation = "SelectedStateInfoToButtonStateInfoRelation";

        /// <summary>
        /// IGButtonsテーブルとButtonStateInfosテーブルの間のリレーションを定義します。
        /// </summary>
        public const string ActivatedStateInfoToButtonStateInfoRelation = "ActivatedStateInfoToButtonStateInfoRelation";

        /// <summary>
        /// ButtonStateInfosテーブルとObjectDatasテーブルの間のリレーションを定義します。
        /// </summary>
        public const string ObjectDataToOwnerButtonStateInfoRelation = "ObjectDataToOwnerButtonStateInfoRelation"; 
        #endregion

        #region
        /// <summary>
        /// PGsテーブルとGraphicsテーブルの間のリレーション
        /// </summary>
        public const string PGsToGraphicsRelation = "PGsToGraphicsRelation";

        /// <summary>
        /// PGEpochsテーブルとPGsテーブルの間のリレーション
        /// </summary>
        public const string PGEpochsToOwnerPGRelation = "PGEpochsToOwnerPGRelation";

        /// <summary>
        /// PGEpochsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PGEpochsToDbObjectsRelation = "PGEpochsToDbObjectsRelation";

        /// <summary>
        /// PGDisplaySetsテーブルとPGEpochsテーブルの間のリレーション
        /// </summary>
        public const string PGDisplaySetsToOwnerPGEpochRelation = "PGDisplaySetsToOwnerPGEpochRelation";

        /// <summary>
        /// PGDisplaySetsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PGDisplaySetsToDbObjectsRelation = "PGDisplaySetsToDbObjectsRelation";

        /// <summary>
        /// PGDisplaySetsテーブルとPGPagesテーブルの間のリレーション
        /// </summary>
        public const string PageOfPGDislpaySetsToPGPagesRelation = "PageOfPGDisplaySetsToPGPagesRelation";

        /// <summary>
        /// PGDisplaySetsテーブルのPaletteIDRef列がIGPGPalettesテーブルを参照する
        /// </summary>
        public const string PaletteOfPGDisplaySetsToIGPGPalettesRelation = "PaletteOfPGDisplaySetsToIGPGPalettesRelation";

        /// <summary>
        /// PGPagesテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PGPagesToDbObjectsRelation = "PGPagesToDbObjectsRelation";

        #endregion

        #region
        /// <summary>
        /// TextSTsテーブルとDBObjectsテーブルの間のリレーションを定義します
        /// </summary>
        public const string TextSTsToDbObjectsRelation = "TextSTsToDbObjectsRelation";

        /// <summary>
        /// TextSTsテーブルとGraphicsテーブルの間のリレーションを定義します
        /// </summary>
        public const string TextSTsToGraphicsRelation = "TextSTsToGraphicsRelation";

        /// <summary>
        /// DialogPresentationsテーブルとTextSTsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string DialogPresentationsToOwnerTextSTRelation = "DialogPresentationToOwnerTextSTRelation";

        /// <summary>
        /// DialogPresentationsテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string DialogPresentationsToDbObjectsRelation = "DialogPresentationsToDbObjectsRelation";






        /// <summary>
        /// DialogStylesテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string DialogStylesToDbObjectsRelation = "DialogStylesToDbObjectsRelation";

        /// <summary>
        /// RegionStylesテーブルとDialogStylesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string RegionStylesToOwnerDialogStyleRelation = "RegionStylesToOwnerDialogStyleRelation";

        /// <summary>
        /// RegionStylesテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string RegionStylesToDbObjectsRelation = "RegionStylesToDbObjectsRelation";

        /// <summary>
        /// RegionStylesテーブルとRegionInfosテーブルの間のリレーションを定義します。
        /// </summary>
        public const string RegionInfoOfRegionStylesToRegionInfosRelation = "RegionInfoOfRegionStylesToRegionInfosRelation";

        /// <summary>
        /// RegionStylesテーブルとTextBoxesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string TextBoxOfRegionStylesToTextBoxesRelation = "TextBoxOfRegionStylesToTextBoxesRelation";

        /// <summary>
        /// RegionStylesテーブルとFontInfosテーブルの間のリレーションを定義します。
        /// </summary>
        public const string FontInfoOfRegionStylesToFontInfosRelation = "FontInfoOfRegionStylesToFontInfosRelation";

        /// <summary>
        /// DialogRegionsテーブルとDialogPresentationsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string DialogRegionsToOwnerDialogPresentationRelation = "DialogRegionsToOwnerDialogPresentationRelation";

        /// <summary>
        /// DialogRegionsテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string DialogRegionsToDbObjectsRelation = "DialogRegionsToDbObjectsRelation";

        /// <summary>
        /// UserControlStylesテーブルとRegionStylesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string UserControlStylesToOwnerRegionStyleRelation = "UserControlStylesToOwnerRegionStyleRelation";

        /// <summary>
        /// UserControlStylesテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string UserControlStylesToDbObjectsRelation = "UserControlStylesToDbObjectsRelation";

        /// <summary>
        /// UserControlStylesテーブルとRegionRectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string RegionRectOfUserControlStylesToRegionRectsRelation = "RegionRectOfUserControlStylesToRegionRectsRelation";

        /// <summary>
        /// UserControlStylesテーブルとFontSizesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string FontSizeOfUserControlStylesToFontSizesRelation = "FontSizeOfUserControlStylesToFontSizesRelation";

        /// <summary>
        /// UserControlStylesテーブルとTextBoxRectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string TextBoxRectOfUserControlStylesToTextBoxRectsRelation = "TextBoxRectOfUserControlStylesToTextBoxRectsRelation";

        /// <summary>
        /// UserControlStylesテーブルとLineSpacesテーブルの間のリレーションを定義します。
        /// </summary>
        public const string LineSpaceOfUserControlStylesToLineSpacesRelation = "LineSpaceOfUserControlStylesToLineSpacesRelation";

        /// <summary>
        /// RegionSubtitlesテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string RegionSubtitlesToDbObjectsRelation = "RegionSubtitlesToDbObjectsRelation";

        /// <summary>
        /// TextSTPalettesテーブルとDBObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string TextSTPalettesToDbObjectsRelation = "TextSTPalettesToDbOBjectsRelation";

        /// <summary>
        /// StillImagesテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string StillImagesToDbObjectsRelation = "StillImagesToDbObjectsRelation";

        /// <summary>
        /// Tiffsテーブルとstillimagesテーブルの間のリレーション
        /// </summary>
        public const string TiffsToStillImagesRelation = "TiffsToStillImagesRelation";

        /// <summary>
        /// Pngsテーブルとstillimagesテーブルの間のリレーション
        /// </summary>
        public const string PngsToStillImagesRelation = "PngsToStillImagesRelation";

        /// <summary>
        /// Odsesテーブルとstillimagesテーブルの間のリレーション
        /// </summary>
        public const string OdsesToStillImagesRelation = "OdsesToStillImagesRelation";

        /// <summary>
        /// SoundsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string SoundsToDbObjectsRelation = "SoundsToDbObjectsRelation";

        /// <summary>
        /// SoundsテーブルとSoundIDsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string SoundsToSoundIDsRelation = "SoundsToSoundIDsRelation";

        /// <summary>
        /// FontsテーブルとDbObjectsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string FontsToDbObjectsRelation = "FontsToDbObjectsRelation";

        /// <summary>
        /// FontsテーブルとFontFileNameIDsテーブルの間のリレーションを定義します。
        /// </summary>
        public const string FontsToFontFileNameIDsRelation = "FontsToFontFileNameIDsRelation";

        /// <summary>
        /// FoldersテーブルとdbObjectsテーブルの間のリレーション
        /// </summary>
        public const string FoldersToDbObjectsRelation = "FoldersToDbObjectsRelation";
        #endregion

        #region AuthoringData

        /// <summary>
        /// PlayListsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PlayListsToDbObjectsRelation = "PlayListsToDbObjectsRelation";

        /// <summary>
        /// PlayListsテーブルとUoMaskTablesテーブルの間のリレーション
        /// </summary>
        public const string PlayListsToUoMaskTablesRelation = "PlayListsToUoMaskTablesRelation";

        /// <summary>
        /// PlayListsテーブルとPlayListBDIDsテーブルの間のリレーション
        /// </summary>
        public const string PlayListsToPlayListBDIDsRelation = "PlayListsToPlayListBDIDsRelation";

        /// <summary>
        /// UoMaskTablesテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string UoMaskTablesToDbObjectsRelation = "UoMaskTablesToDbObjectsRelation";

        /// <summary>
        /// PiPMetadataHeaderテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PiPMetadataHeaderToDbObjectsRelation = "PiPMetadataHeaderToDbObjectsRelation";

        /// <summary>
        /// PiPMetadataDataテーブルとPiPMetadataHeaderテーブルの間のリレーション
        /// </summary>
        public const string PiPMetadataDataToMetadataHeaderRelation = "PiPMetadataDataToMetadataHeaderRelation";

        /// <summary>
        /// SkInfoテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string SkInfoToDbObjectsRelation = "SkInfoToDbObjectsRelation";

        /// <summary>
        /// SKBテーブルとSkInfoテーブルの間のリレーション
        /// </summary>
        public const string SKBToSkInfoRelation = "SKBToSkInfoRelation";

        /// <summary>
        /// SegmentテーブルとSKBテーブルの間のリレーション
        /// </summary>
        public const string SegmentToSKBRelation = "SegmentToSKBRelation";

        /// <summary>
        /// VariantテーブルとSegmentテーブルの間のリレーション
        /// </summary>
        public const string VariantToSegmentRelation = "VariantToSegmentRelation";

        /// <summary>
        /// MultiAngleテーブルとVariantテーブルの間のリレーション
        /// </summary>
        public const string MultiAngleToVariantRelation = "MultiAngleToVariantRelation";

        #region
        /// <summary>
        /// PlMarksテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PlMarksToDbObjectsRelation = "PlMarksToDbObjectsRelation";
        #endregion

        #region
        /// <summary>
        /// PlayItemsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToDbObjectsRelation = "PlayItemsToDbObjectsRelation";

        /// <summary>
        /// PlayItemsテーブルとUoMaskTablesテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToUoMaskTablesRelation = "PlayItemsToUoMaskTablesRelation";

        /// <summary>
        /// PlayItemsテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToClipInfosRelation = "PlayItemsToClipInfosRelation";

        /// <summary>
        /// PlayItemsテーブルとMultiAngleBlocksテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToMultiAngleBlocksRelation = "PlayItemsToMultiAngleBlocksRelation";

        /// <summary>
        /// LoopVideoStreamテーブルとPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToLoopVideoStreamRelation = "PlayItemsToLoopVideoStreamRelation";

        /// <summary>
        /// LoopPrimaryAudioStreamテーブルとPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToLoopPrimaryAudioStreamRelation = "PlayItemsToLoopPrimaryAudioStreamRelation";

        /// <summary>
        /// LoopPgTextStStreamテーブルとPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToLoopPgTextStStreamRelation = "PlayItemsToLoopPgTextStStreamRelation";

        /// <summary>
        /// LoopIgStreamテーブルとPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToLoopIgStreamRelation = "PlayItemsToLoopIgStreamRelation";
        #region
        /// <summary>
        /// LoopSecondaryAudioStreamテーブルとPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToLoopSecondaryAudioStreamRelation = "PlayItemsToLoopSecondaryAudioStreamRelation";

        /// <summary>
        /// LoopSecondaryVideoStreamテーブルとPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string PlayItemsToLoopSecondaryVideoStreamRelation = "PlayItemsToLoopSecondaryVideoStreamRelation";

        /// <summary>
        /// CombInfoSecAudioPriAudioテーブルとLoopSecondaryAudioStreamテーブルの間のリレーション
        /// </summary>
        public const string CombSecAudioPriAudioToSecAudioRelation = "CombSecAudioPriAudioToSecAudioRelation";

        /// <summary>
        /// CombInfoSecVideoSecAudioForPiPテーブルとLoopSecondaryVideoStreamテーブルの間のリレーション
        /// </summary>
        public const string CombSecVideoSecAudioForPiPToSecVideoRelation = "CombSecVideoSecAudioForPiPToSecVideoRelation";

        /// <summary>
        /// CombInfoSecVideoPGTextSTForPiPテーブルとLoopSecondaryVideoStreamテーブルの間のリレーション
        /// </summary>
        public const string CombSecVideoPgTextStForPiPToSecVideoRelation = "CombSecVideoPgTextStForPiPToSecVideoRelation";
        #endregion
        #endregion
        /// <summary>
        /// AnglesテーブルとMultiAngleBlocksテーブルの間のリレーション
        /// </summary>
        public const string AnglesToOwnerMultiAngleBlockRelation = "AnglesToOwnerMultiAngleBlockRelation";

        #region SubPath

        /// <summary>
        /// SubPathsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string SubPathsToDbObjectsRelation = "SubPathsToDbObjectsRelation";

        /// <summary>
        /// SubPlayItemsテーブルとSubPathsテーブルの間のリレーション
        /// </summary>
        public const string SubPlayItemsToOwnerSubPathRelation = "SubPlayItemsToOwnerSubPathRelation";

        /// <summary>
        /// SubPlayItemsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string SubPlayItemsToDbObjectsRelation = "SubPlayItemsToDbObjectsRelation";

        /// <summary>
        /// SubClipEntriesテーブルとSubPlayItemsテーブルの間のリレーション
        /// </summary>
        public const string SubClipEntriesToOwnerSubPlayItemRelation = "SubClipEntriesToOwnerSubPlayItemRelation";

        #endregion

        #region ClipInfo

        /// <summary>
        /// ClipInfosテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string ClipInfosToDbObjectsRelation = "ClipInfosToDbObjectsRelation";

        /// <summary>
        /// ClipInfosテーブルとClipInfoBDIDsテーブルの間のリレーション
        /// </summary>
        public const string ClipInfosToClipInfoBDIDsRelation = "ClipInfosToClipInfoBDIDsRelation";

        /// <summary>
        /// RefPlayItemInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string RefPlayItemInfosToOwnerClipInfoRelation = "RefPlayItemInfosToOwnerClipInfoRelation";

        /// <summary>
        /// RefSubPlayItemInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string RefSubPlayItemInfosToOwnerClipInfoRelation = "RefSubPlayItemInfosToOwnerClipInfoRelation";

        /// <summary>
        /// VideoStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string VideoStreamInfosToOwnerClipInfoRelation = "VideoStreamInfosToOwnerClipInfoRelation";

        /// <summary>
        /// PrimaryAudioStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string PrimaryAudioStreamInfosToOwnerClipInfoRelation = "PrimaryAudioStreamInfosToOwnerClipInfoRelation";

        /// <summary>
        /// PGStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string PGStreamInfosToOwnerClipInfoRelation = "PGStreamInfosToOwnerClipInfoRelation";

        /// <summary>
        /// IGStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string IGStreamInfosToOwnerClipInfoRelation = "IGStreamInfosToOwnerClipInfoRelation";

        /// <summary>
        /// TextSTStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string TextSTStreamInfosToOwnerClipInfoRelation = "TextSTStreamInfosToOwnerClipInfoRelation";

        /// <summary>
        /// SecondaryAudioStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string SecondaryAudioStreamInfosToOwnerClipInfoRelation = "SecondaryAudioStreamInfosToOwnerClipInfoRelation";

        /// <summary>
        /// SecondaryVideoStreamInfoテーブルとClipInfosテーブルの間のリレーション
        /// </summary>
        public const string SecondaryVideoStreamInfosToOwnerClipInfoRelation = "SecondaryVideoStreamInfosToOwnerClipInfoRelation";
        #endregion

        #region CoeffInfo

        /// <summary>
        /// CoeffsTableとDbObjectsテーブルとのリレーション名(アップキャストRelationFor1to1)です。
        /// </summary>
        public const string CoeffsToDbObjectsRelation = "CoeffsToDbObjectsRelation";

        /// <summary>
        /// CoeffEntriesTableとCoeffsTableとのリレーション名です。
        /// </summary>
        public const string CoeffEntriesToOwnerCoeffRelation = "CoeffEntriesToOwnerCoeffRelation";

        /// <summary>
        /// coeffInfosTableとCoeffEntriesTableとのリレーション名です。
        /// </summary>
        public const string CoeffInfosToOwnerCoeffEntryRelation = "CoeffInfosToOwnerCoeffEntryRelation";

        #endregion

        #region ScenarioObjectInfo
        /// <summary>
        /// SelectedIGとScenarioObjectInfosテーブルの間のリレーション
        /// </summary>
        public const string SelectedIGToOwnerScenarioObjectInfoRelation = "SelectedIGToOwnerScenarioObjectInfoRelation";

        #endregion

        #region MuxInfo
        /// <summary>
        /// RequestTsFilesToMuxInfo
        /// </summary>
        public const string RequestTsFileToMuxRequestInfoRelation = "RequestTsFileToMuxRequestInfoRelation";

        /// <summary>
        /// RequestEsPathsToRequestMux
        /// </summary>
        public const string RequestEsPathToMuxRequestInfoRelation = "RequestEsPathToMuxRequestInfoRelation";

        /// <summary>
        /// RequestCLPIFilesTable
        /// </summary>
        public const string RequestCLPIFileToMuxRequestInfoRelation = "RequestCLPIFileToMuxRequestInfoRelation";

        /// <summary>
        /// RequestMPLSFilesTableとリクエストストリーム情報
        /// </summary>
        public const string RequestMPLSFileToMuxRequestInfoRelation = "RequestMPLSFileToMuxRequestInfoRelation";

        /// <summary>
        /// RequestFSFilesテーブル
        /// </summary>
        public const string RequestFSFileToMuxRequestInfoRelation = "RequestFSFileToMuxRequestInfoRelation";
        #endregion

        #region BDJ

        /// <summary>
        /// BDJObjectsテーブルとDbObjectsテーブルの間のリレーション
        /// </summary>
        public const string BDJObjectsToDbObjectsRelation = "BDJObjectsToDbObjectsRelation";

        /// <summary>
        /// Jarテーブルとdbobjectsテーブルの間のリレーション
        /// </summary>
        public const string JarsToDbObjectsRelation = "JarsToDbObjectsRelation";

        /// <summary>
        /// RefAssetIDとBDJObjectsテーブルの間のリレーション
        /// </summary>
        public const string RefAssetIDToOwnerBDJORelation = "RefAssetIDToOwnerBDJORelation";

        /// <summary>
        /// TargetTitleBDIDとBDJObjectsテーブルの間のリレーション
        /// </summary>
        public const string TargetTitleBDIDToOwnerBDJORelation = "TargetTitleBDIDToOwnerBDJORelation";

        /// <summary>
        /// JarIDとBDJObjectsテーブルの間のリレーション
        /// </summary>
        public const string JarIDToOwnerBDJORelation = "JarIDToOwnerBDJORelation";

        /// <summary>
        /// BDJApplicationsテーブルとdbobjectsテーブルの間のリレーション
        /// </summary>
        public const string BDJApplicationsToDbObjectsRelation = "BDJApplicationsToDbObjectsRelation";

        /// <summary>
        /// BDJProfilesテーブルとdbobjectsテーブルの間のリレーション
        /// </summary>
        public const string BDJProfilesToDbObjectsRelation = "BDJProfilesToDbObjectsRelation";

        /// <summary>
        /// BDJApplicationNamesテーブルとdbobjectsテーブルの間のリレーション
        /// </summary>
        public const string BDJAppNamesToDbObjectsRelation = "BDJAppNamesToDbObjectsRelation";
        #endregion

        #region ControlData

        /// <summary>
        /// ContentCertificatesテーブルとAACSInfosテーブル間のリレーション名
        /// </summary>
        public const string ContentCertificatesToAACSInfoRelation = "ContentCertificatesToAACSInfoRelation";

        /// <summary>
        /// CPSUnitKeyFilesテーブルとAACSInfosテーブル間のリレーション名
        /// </summary>
        public const string CPSUnitKeyFilesToAACSInfoRelation = "CPSUnitKeyFilesToAACSInfoRelation";

        /// <summary>
        /// CPSUnitInfosテーブルとAACSInfosテーブル間のリレーション名
        /// </summary>
        public const string CPSUnitInfosToAACSInfoRelation = "CPSUnitInfosToAACSInfoRelation";

        /// <summary>
        /// CPSUnitUsageFilesとCPSUnitInfosテーブル間のリレーション名
        /// </summary>
        public const string CPSUnitUsageFilesToCPSUnitInfoRelation = "CPSUnitUsageFilesToCPSUnitInfoRelation";

        /// <summary>
        /// BasicCCIForAACSsとCPSUnitUsageFilesテーブル間のリレーション名
        /// </summary>
        public const string BasicCCIForAACSsToCPSUnitUsageFileRelation = "BasicCCIForAACSsToCPSUnitUsageFileRelation";

        #endregion

        #endregion
        #endregion

        #region 共通列名

        /// <summary>
        /// DataObjectType列の名前を記述します。
        /// </summary>
        public const string DataObjectType = "DataObjectType";

        /// <summary>
        /// Name列の名前を記述します。
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// IsVirtual列の名前を記述します。
        /// </summary>
        public const string IsVirtual = "IsVirtual";

        /// <summary>
        /// IsUpdate 列の名前を記述します。
        /// </summary>
        public const string IsUpdate = "IsUpdate";

        /// <summary>
        /// FilePath列の名前を記述します。
        /// </summary>
        public const string FilePath = "FilePath";

        /// <summary>
        /// FileSize列の名前を記述します。
        /// </summary>
        public const string FileSize = "FileSize";

        /// <summary>
        /// FileTime列の名前を記述します。
        /// </summary>
        public const string FileTime = "FileTime";

        /// <summary>
        /// TimeCodeID列の名前を記述します。
        /// </summary>
        public const string TimeCodeID = "TimeCodeID";

        /// <summary>
        /// Hour列の名前を記述します。
        /// </summary>
        public const string Hour = "Hour";

        /// <summary>
        /// Minute列の名前を記述します。
        /// </summary>
        public const string Minute = "Minute";

        /// <summary>
        /// Second列の名前を記述します。
        /// </summary>
        public const string Second = "Second";

        /// <summary>
        /// Frame列の名前を記述します。
        /// </summary>
        public const string Frame = "Frame";

        /// <summary>
        /// IsrcID 列の名前を記述します。
        /// </summary>
        public const string IsrcID = "IsrcID";
        /// <summary>
        /// CountryCode列の名前を記述します。
        /// </summary>
        public const string CountryCode = "CountryCode";

        /// <summary>
        /// CopyrightHolder列の名前を記述します。
        /// </summary>
        public const string CopyrightHolder = "CopyrightHolder";

        /// <summary>
        /// RecordingYear列の名前を記述します。
        /// </summary>
        public const string RecordingYear = "RecordingYear";

        /// <summary>
        /// RecordingNumber列の名前を記述します。
        /// </summary>
        public const string RecordingNumber = "RecordingNumber";

        /// <summary>
        /// EncodeType列の名前を記述します。
        /// </summary>
        public const string EncodeType= "EncodeType";

        /// <summary>
        /// VideoFormat 列の名前を記述します。
        /// </summary>
        public const string VideoFormat = "VideoFormat";

        /// <summary>
        /// HorizontalSize 列の名前を記述します。
        /// </summary>
        public const string HorizontalSize = "HorizontalSize";

        /// <summary>
        /// VerticalSize 列の名前を記述します。
        /// </summary>
        public const string VerticalSize = "VerticalSize";

        /// <summary>
        /// DataStartTimeID列の名前を記述します。
        /// </summary> 
        public const string DataStartTimeID = "DataStartTimeID";

        /// <summary>
        /// DataEndTimeID列の名前を記述します。
        /// </summary>
        public const string DataEndTimeID = "DataEndTimeID";

        /// <summary>
        /// NumOfFrames 列の名前を記述します。
        /// </summary>
        public const string NumOfFrames = "NumOfFrames";

        /// <summary>
        /// IsDropFrames 列の名前を記述します。
        /// </summary>
        public const string IsDropFrames = "IsDropFrames";

        /// <summary>
        /// AspectRatio 列の名前を記述します。
        /// </summary>
        public const string AspectRatio = "AspectRatio";

        /// <summary>
        /// BitRate列の名前を記述します。
        /// </summary>
        public const string BitRate = "BitRate";

        /// <summary>
        /// FrameRate 列の名前を記述します。
        /// </summary>
        public const string FrameRate = "FrameRate";

        /// <summary>
        /// MuiFile 列の名前を記述します。
        /// </summary>
        public const string MuiFile = "MuiFile";

        /// <summary>
        /// ClosedCaptionInsert 列の名前を記述します。
        /// </summary>
        public const string ClosedCaptionInsert = "ClosedCaptionInsert";

        /// <summary>
        /// CCDataFilePath 列の名前を記述します。
        /// </summary>
        public const string CCDataFilePath = "CCDataFilePath";

        /// <summary>
        /// VideoType 列の名前を記述します。
        /// </summary>
        public const string VideoType = "VideoType";

        /// <summary>
        /// IsCreateAUMap 列の名前を記述します。
        /// </summary>
        public const string IsCreateAUMap = "IsCreateAUMap";

        /// <summary>
        /// EsFilePathList 列の名前を記述します。
        /// </summary>
        public const string EsFilePathList = "EsFilePathList";

        /// <summary>
        /// MultiEsFlag 列の名前を記述します。
        /// </summary>
        public const string MultiEsFlag = "MultiEsFlag";

        /// <summary>
        /// CCID 列の名前を記述します。
        /// </summary>
        public const string CCID = "CCID";

        /// <summary>
        /// Language 列の名前を記述します。
        /// </summary>
        public const string Language = "Language";

        /// <summary>
        /// CCType 列の名前を記述します。
        /// </summary>
        public const string CCType = "CCType";

        /// <summary>
        /// Line21Field 列の名前を記述します。
        /// </summary>
        public const string Line21Field = "Line21Field";

        /// <summary>
        /// CaptionServiceNumber 列の名前を記述します。
        /// </summary>
        public const string CaptionServiceNumber = "CaptionServiceNumber";

        /// <summary>
        /// EasyReader 列の名前を記述します。
        /// </summary>
        public const string EasyReader = "EasyReader";

        /// <summary>
        /// WideAspectRatio 列の名前を記述します。
        /// </summary>
        public const string WideAspectRatio = "WideAspectRatio";

        /// <summary>
        /// ProfileAndLevel列の名前を記述します。
        /// </summary>
        public const string ProfileAndLevel = "ProfileAndLevel";

        /// <summary>
        /// ProgressiveSequence列の名前を記述します。
        /// </summary>
        public const string ProgressiveSequence = "ProgressiveSequence";

        /// <summary>
        /// VbvBufferSize列の名前を記述します。
        /// </summary>
        public const string VbvBufferSize = "VbvBufferSize";

        /// <summary>
        /// LocalHeader列の名前を記述します。
        /// </summary>
        public const string LocalHeader = "LocalHeader";

        /// <summary>
        /// ProfileIdc列の名前を記述します。
        /// </summary>
        public const string ProfileIdc = "ProfileIdc";

        /// <summary>
        /// LevelIdc列の名前を記述します。
        /// </summary>
        public const string LevelIdc = "LevelIdc";

        /// <summary>
        /// FrameMbsOnly列の名前を記述します。
        /// </summary>
        public const string FrameMbsOnly = "FrameMbsOnly";

        /// <summary>
        /// LongGOP列の名前を記述します。
        /// </summary>
        public const string LongGOP = "LongGOP";

        /// <summary>
        /// IsContain3_2PullDown列の名前を記述します。
        /// </summary>
        public const string IsContain3_2PullDown = "IsContain3_2PullDown";

        /// <summary>
        /// Pic_width_in_mbs_minus1列の名前を記述します。
        /// </summary>
        public const string Pic_width_in_mbs_minus1 = "Pic_width_in_mbs_minus1";

        /// <summary>
        /// Pic_height_in_map_units_minus1列の名前を記述します。
        /// </summary>
        public const string Pic_height_in_map_units_minus1 = "Pic_height_in_map_units_minus1";

        /// <summary>
        /// Aspect_ratio_idc列の名前を記述します。
        /// </summary>
        public const string Aspect_ratio_idc = "Aspect_ratio_idc";

        /// <summary>
        /// Entropy_coding_mode_flag列の名前を記述します。
        /// </summary>
        public const string Entropy_coding_mode_flag = "Entropy_coding_mode_flag";

        /// <summary>
        /// Bit_rate_scale列の名前を記述します。
        /// </summary>
        public const string Bit_rate_scale = "Bit_rate_scale";

        /// <summary>
        /// Cpb_size_scale列の名前を記述します。
        /// </summary>
        public const string Cpb_size_scale = "Cpb_size_scale";

        /// <summary>
        /// Cpb_size列の名前を記述します。
        /// </summary>
        public const string Cpb_size = "Cpb_size";

        /// <summary>
        /// VideoDescID列の名前を記述します。
        /// </summary>
        public const string VideoDescID = "VideoDescID";

        /// <summary>
        /// TimeAndHrdDescID列の名前を記述します。
        /// </summary>
        public const string TimeAndHrdDescID = "TimeAndHrdDescID";
        
        /// <summary>
        /// ConstrainSet0Flag列の名前を記述します。
        /// </summary>
        public const string ConstrainSet0Flag = "ConstrainSet0Flag";

        /// <summary>
        /// ConstrainSet1Flag列の名前を記述します。
        /// </summary>
        public const string ConstrainSet1Flag = "ConstrainSet1Flag";

        /// <summary>
        /// ConstrainSet2Flag列の名前を記述します。
        /// </summary>
        public const string ConstrainSet2Flag = "ConstrainSet2Flag";

        /// <summary>
        /// AvcCompatibleFlags列の名前を記述します。
        /// </summary>
        public const string AvcCompatibleFlags = "AvcCompatibleFlags";

        /// <summary>
        /// AvcStillPresent列の名前を記述します。
        /// </summary>
        public const string AvcStillPresent = "AvcStillPresent";

        /// <summary>
        /// Avc24HourPictureFlag 列の名前を記述します。
        /// </summary>
        public const string Avc24HourPictureFlag = "Avc24HourPictureFlag";

        /// <summary>
        /// HrdManagementValidFlag列の名前を記述します。
        /// </summary>
        public const string HrdManagementValidFlag = "HrdManagementValidFlag";

        /// <summary>
        /// PictureAndTimingInfoPreset列の名前を記述します。
        /// </summary>
        public const string PictureAndTimingInfoPreset = "PictureAndTimingPreset";

        /// <summary>
        /// NinetyKhzFlag列の名前を記述します。
        /// </summary>
        public const string NinetyKhzFlag = "90kHzFlag";

        /// <summary>
        /// N列の名前を記述します。
        /// </summary>
        public const string N = "N";

        /// <summary>
        /// K列の名前を記述します。
        /// </summary>
        public const string K = "K";

        /// <summary>
        /// NumUnitsInTick列の名前を記述します。
        /// </summary>
        public const string NumUnitsInTick = "NumUnitsInTick";

        /// <summary>
        /// FixedFrameRateFlag列の名前を記述します。
        /// </summary>
        public const string FixedFrameRateFlag = "FixedFrameRateFlag";

        /// <summary>
        /// TemporalPocFlag列の名前を記述します。
        /// </summary>
        public const string TemporalPocFlag = "TemporalPocFlag";

        /// <summary>
        /// PictureToDisplayConventionFlag列の名前を記述します。
        /// </summary>
        public const string PictureToDisplayConventionFlag = "PictureToDisplayConventionFlag";


        /// <summary>
        /// Profile列の名前を記述します。
        /// </summary>
        public const string Profile = "Profile";

        /// <summary>
        /// Level列の名前を記述します。
        /// </summary>
        public const string Level = "Level";

        /// <summary>
        /// LongEPS列の名前を記述します。
        /// </summary>
        public const string LongEPS = "LongEPS";

        /// <summary>
        /// MaxCodecHeight列の名前を記述します。
        /// </summary>
        public const string MaxCodecHeight = "MaxCodecHeight";

        /// <summary>
        /// MaxCodecWidth列の名前を記述します。
        /// </summary>
        public const string MaxCodecWidth = "MaxCodecWidth";

        /// <summary>
        /// FrameRateNR列の名前を記述します。
        /// </summary>
        public const string FrameRateNR = "FrameRateNR";

        /// <summary>
        /// FrameRateDR列の名前を記述します。
        /// </summary>
        public const string FrameRateDR = "FrameRateDR";

        /// <summary>
        /// Interlace列の名前を記述します。
        /// </summary>
        public const string Interlace = "Interlace";

        /// <summary>
        /// BufferSize列の名前を記述します。
        /// </summary>
        public const string BufferSize = "BufferSize";

        /// <summary>
        /// LanguageCode列の名前を記述します。
        /// </summary>
        public const string LanguageCode = "LanguageCode";

        /// <summary>
        /// DataStartTime列の名前を記述します。
        /// </summary>
        public const string DataStartTime = "DataStartTime";

        /// <summary>
        /// SamplingFrequency列の名前を記述します。
        /// </summary>
        public const string SamplingFrequency = "SamplingFrequency";

        /// <summary>
        /// NumOfChannel列の名前を記述します。
        /// </summary>
        public const string NumOfChannel = "NumOfChannel";

        /// <summary>
        /// Duration列の名前を記述します。
        /// </summary>
        public const string Duration = "Duration";

        /// <summary>
        /// EsFilePath列の名前を記述します。
        /// </summary>
        public const string EsFilePath = "EsFilePath";

        /// <summary>
        /// BitsPerSample列の名前を記述します。
        /// </summary>
        public const string BitsPerSample = "BitsPerSample";

        /// <summary>
        /// LPCMインポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string ChannelAssignment = "ChannelAssignment";

        #region AC3
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string SampleRateCode = "SampleRateCode";
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string Bsid = "Bsid";
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string BitRateCode = "BitRateCode";
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string Dsurmod = "Dsurmod";
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string Bsmod = "Bsmod";
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string FullSvc = "FullSvc";
        /// <summary>
        /// AC3インポート用StreamInfoの生成に使うパラメータです。
        /// </summary>
        public const string Langcod = "Langcod";

        /// <summary>
        /// AC3のオプションを生成をするときに使うパラメータです。
        /// </summary>
        public const string Langcod2 = "Langcod2";

        /// <summary>
        /// AC3のオプションを生成をするときに使うパラメータです。
        /// </summary>
        public const string Mainid = "Mainid";

        /// <summary>
        /// AC3のオプションを生成するときに使うパラメータです。
        /// </summary>
        public const string Asvcflags = "Asvcflags";

        /// <summary>
        /// AC3のオプションを生成をするときに使うパラメータです。
        /// </summary>
        public const string TextCode = "TextCode";

        /// <summary>
        /// AC3のオプションを生成をするときに使うパラメータです。
        /// </summary>
        public const string Text = "Text";

        /// <summary>
        /// AC3
        /// </summary>
        public const string Acmod = "Acmod";
        /// <summary>
        /// AC3
        /// </summary>
        public const string Lfeon = "Lfeon";
        /// <summary>
        /// AC3
        /// </summary>
        public const string Numchannels = "Numchannels";
        /// <summary>
        /// AC3
        /// </summary>
        public const string FrameSizeCode = "FrameSizeCode";
        #endregion

        #region DTSLBR
        /// <summary>
        /// DTS-LBR
        /// </summary>
        public const string SubFrameSize = "SubFrameSize";
        /// <summary>
        /// DTS-LBR
        /// </summary>
        public const string SubAcmod = "SubAcmod";
        /// <summary>
        /// DTS-LBR
        /// </summary>
        public const string SubChannelMap = "SubChannelMap";
        #endregion
        /// <summary>
        /// DTSExtensionSubamtrix
        /// </summary>
        public const string IsUsedCoreEXTAudio = "IsUsedCoreEXTAudio";

        /// <summary>
        /// DTSExtensionSubamtrix
        /// </summary>
        public const string CoreEXTAudioType = "CoreEXTAudioType";

        /// <summary>
        /// DTSExtensionSubamtrix
        /// </summary>
        public const string CoreEXTChannelArrangement = "CoreEXTChannelArrangement";

        /// <summary>
        /// DTSExtensionSubamtrix
        /// </summary>
        public const string CoreEXTSamplingFrequency = "CoreEXTSamplingFrequency";

        /// <summary>
        /// DTSExtensionSubamtrix
        /// </summary>
        public const string SubMLPFilePaths = "SubMLPFilePaths";

        #region DTS-HD
        /// <summary>
        /// SubSamplingFrequencyCode
        /// </summary>
        public const string SubSamplingFrequencyCode = "SubSamplingFrequencyCode";

        /// <summary>
        /// SubNumberOfSubstreams
        /// </summary>
        public const string SubNumberOfSubstreams = "SubNumberOfSubstreams";

        /// <summary>
        /// SubChannelAssignmentCode
        /// </summary>
        public const string SubChannelAssignmentCode = "SubChannelAssignmentCode";
        #endregion

        #region
        /// <summary>
        /// Column names with no summary, kept in their own unnamed region apart from the AC3
        /// parameters above.
        /// </summary>
        public const string BitStreamID = "BitStreamID";
        /// <summary>
        /// Column name stored exactly as the constant's text.
        /// </summary>
        public const string AudioCodingMode = "AudioCodingMode";
        /// <summary>
        /// Column name stored exactly as the constant's text, and spelled "Syncframe" with a
        /// lowercase f.
        /// </summary>
        public const string NumberOfAudioBlocksPerSyncframe = "NumberOfAudioBlocksPerSyncframe";
        #endregion

        #region DTS-HD

        /// <summary>
        /// BitRate
        /// </summary>
        public const string BitRate_DtsHD = "BitRate";

        /// <summary>
        /// ExBitsPerSample
        /// </summary>
        public const string BitsPerSample_DtsHD = "BitsPerSample";

        /// <summary>
        /// ExSamplingFrequency
        /// </summary>
        public const string ExSamplingFrequency = "ExSamplingFrequency";

        /// <summary>
        /// ExNumberOfChannels
        /// </summary>
        public const string ExNumberOfChannels = "ExNumberOfChannels";

        /// <summary>
        /// ExChannelArrangement
        /// </summary>
        public const string ExChannelArrangement = "ExChannelArrangement";

        /// <summary>
        /// ExtensionAssignment1
        /// </summary>
        public const string ExtensionAssignment1 = "ExtensionAssignment1";

        /// <summary>
        /// ExtensionAssignment2
        /// </summary>
        public const string ExtensionAssignment2 = "ExtensionAssignment2";

        /// <summary>
        /// NumberOfPCMSampleBlocks
        /// </summary>
        public const string NumberOfPCMSampleBlocks = "NumberOfPCMSampleBlocks";

        /// <summary>
        /// ChannelArrangement
        /// </summary>
        public const string ChannelArrangement = "ChannelArrangement";

        /// <summary>
        /// LowFrequencyEffectsFlag
        /// </summary>
        public const string LowFrequencyEffectsFlag = "LowFrequencyEffectsFlag";

        #endregion

        /// <summary>
        /// ビデオフレームの幅のカラム名を定義します。
        /// </summary>
        public const string VideoWidth = "VideoWidth";

        /// <summary>
        /// ビデオフレームの高さのカラム名を定義します。
        /// </summary>
        public const string VideoHeight = "VideoHeight";

        /// <summary>
        /// ビデオフレームの作成レートを定義します。
        /// </summary>
        public const string VideoFrameRate = "VideoFrameRate";

        /// <summary>
        /// ビデオのドロップフレームの有無を定義します。
        /// </summary>
        public const string VideoDrop = "VideoDrop";

        #region 203
        /// <summary>
        /// ImportFilePath 列の名前を記述します。
        /// </summary>
        public const string ImportFilePath = "ImportFilePath";

        /// <summary>
        /// ChildIdList列の名前を記述します。
        /// </summary>
        public const string ChildIdList = "ChildIdList";
        #endregion

        #region 252
        /// <summary>
        /// ApInterval列の名前を記述します。
        /// </summary>
        public const string ApInterval = "ApInterval";
        /// <summary>
        /// BitRateAdjustment
        /// </summary>
        public const string BitRateAdjustment = "BitRateAdjustment";
        #endregion

        /// <summary>
        /// OwnerID列の名前を記述します。
        /// </summary>
        public const string OwnerID = "OwnerID";

        /// <summary>
        /// StreamModel列の名前を記述します。
        /// </summary>
        public const string StreamModel = "StreamModel";

        /// <summary>
        /// ユーザー・インター・フェース・モデルです。
        /// </summary>
        public const string UserInterfaceModel = "UserInterfaceModel";

        /// <summary>
        /// CompositionTimeOutPts列の名前を記述します。
        /// </summary>
        public const string CompositionTimeOutPts = "CompositionTimeOutPts";

        /// <summary>
        /// SelectionTimeOutPts列の名前を記述します。
        /// </summary>
        public const string SelectionTimeOutPts = "SelectionTimeOutPts";

        /// <summary>
        /// UserTimeoutDuration列の名前を記述します。
        /// </summary>
        public const string UserTimeoutDuration = "UserTimeoutDuration";

        /// <summary>
        /// EpochFlag列の名前を記述します。
        /// </summary>
        public const string EpochFlag = "EpochFlag";

        /// <summary>
        /// Column name for a PTS value in the graphics tables. It is a separate name from SetPTS,
        /// StartPts and EndPts, which are defined elsewhere.
        /// </summary>
        public const string Pts = "Pts";

        #region
        /// <summary>
        /// IsValidBackColorInfo列の名前を記述します。
        /// </summary>
        public const string IsValidBackColorInfo = "IsValidBackColorInfo";

        /// <summary>
        /// ImageRef列の名前を記述します。
        /// </summary>
        public const string ImageRef = "ImageRef";

        /// <summary>
        /// VideoRef列の名前を記述します。
        /// </summary>
        public const string VideoRef = "VideoRef";

        #endregion

        #region 
        /// <summary>
        /// SetPTS列の名前を記述します。
        /// </summary>
        public const string SetPTS = "SetPTS";
        #endregion

        #region
        /// <summary>
        ///  PageID列の名前を記述します。
        /// </summary>
        public const string PageID = "PageID";

        /// <summary>
        /// PageVersionNumber列の名前を記述します。
        /// </summary>
        public const string PageVersionNumber = "PageVersionNumber";

        /// <summary>
        /// UoMaskTableID列の名前を記述します。
        /// </summary>
        public const string UoMaskTableID = "UoMaskTableID";

        /// <summary>
        /// InEffectIDRef列の名前を記述します。
        /// </summary>
        public const string InEffectIDRef = "InEffectIDRef";

        /// <summary>
        /// OutEffectIDRef列の名前を記述します。
        /// </summary>
        public const string OutEffectIDRef = "OutEffectIDRef";

        /// <summary>
        /// AnimationFrameRateCode列の名前を記述します。
        /// </summary>
        public const string AnimationFrameRateCode = "AnimationFrameRateCode";

        /// <summary>
        /// DefaultSelectedButtonIDRef列の名前を記述します。
        /// </summary>
        public const string DefaultSelectedButtonIDRef = "DefaultSelectedButtonIDRef";

        /// <summary>
        /// DefaultActivatedButtonState列の名前を記述します。
        /// </summary>
        public const string DefaultActivatedButtonState = "DefaultActivatedButtonState";

        /// <summary>
        /// DefaultActivatedButtonIDRef列の名前を記述します。
        /// </summary>
        public const string DefaultActivatedButtonIDRef = "DefaultActivatedButtonIDRef";

        /// <summary>
        /// PaletteIDRef列の名前を記述します。
        /// </summary>
        public const string PaletteIDRef = "PaletteIDRef";

        /// <summary>
        /// WindowID列の名前を記述します。
        /// </summary>
        public const string WindowID = "WindowID";

        /// <summary>
        /// WindowHorizontalPos列の名前を記述します。
        /// </summary>
        public const string WindowHorizontalPos = "WindowHorizontalPos";

        /// <summary>
        /// WindowVerticalPos列の名前を記述します。
        /// </summary>
        public const string WindowVerticalPos = "WindowVerticalPos";

        /// <summary>
        /// WindowWidth列の名前を記述します。
        /// </summary>
        public const string WindowWidth = "WindowWidth";

        /// <summary>
        /// WindowHeight列の名前を記述します。
        /// </summary>
        public const string WindowHeight = "WindowHeight";

        /// <summary>
        /// EffectDuration列の名前を記述します。
        /// </summary>
        public const string EffectDuration = "EffectDuration";

        /// <summary>
        /// WindowIDRef列の名前を記述します。
        /// </summary>
        public const string WindowIDRef = "WindowIDRef";

        /// <summary>
        /// CroppingFlag列の名前を記述します。
        /// </summary>
        public const string CroppingFlag = "CroppingFlag";

        /// <summary>
        /// ObjectHorizontalPosition列の名前を記述します。
        /// </summary>
        public const string ObjectHorizontalPosition = "ObjectHorizontalPosition";

        /// <summary>
        /// ObjectVerticalPosition列の名前を記述します。
        /// </summary>
        public const string ObjectVerticalPosition = "ObjectVerticalPosition";

        /// <summary>
        /// HorizontalPosition列の名前を記述します。
        /// </summary>
        public const string HorizontalPosition = "HorizontalPosition";

        /// <summary>
        /// VerticalPosition列の名前を記述します。
        /// </summary>
        public const string VerticalPosition = "VerticalPosition";

        /// <summary>
        /// Width列の名前を記述します。
        /// </summary>
        public const string Width = "Width";

        /// <summary>
        /// Height列の名前を記述します。
        /// </summary>
        public const string Height = "Height";

        /// <summary>
        /// ForcedOnFlag列の名前を記述します。
        /// </summary>
        public const string ForcedOnFlag = "ForcedOnFlag";

        /// <summary>
        /// PaletteVersionNumber列の名前を記述します。
        /// </summary>
        public const string PaletteVersionNumber = "PaletteVersionNumber";

        /// <summary>
        /// PaletteID列の名前を記述します。
        /// </summary>
        public const string PaletteID = "PaletteID";

        /// <summary>
        /// YuvPaletteInfo列の名前を記述します。
        /// </summary>
        public const string YuvPaletteInfo = "YuvPaletteInfo";

        /// <summary>
        /// PaletteEntryCount列の名前を記述します。
        /// </summary>
        public const string PaletteEntryCount = "PaletteEntryCount";

        /// <summary>
        /// DefaultValidButtonIDRef列の名前を記述します。
        /// </summary>
        public const string DefaultValidButtonIDRef = "DefaultValidButtonIDRef";

        /// <summary>
        /// ButtonID列の名前を記述します。
        /// </summary>
        public const string ButtonID = "ButtonID";

        /// <summary>
        /// ButtonNumericSelectValue列の名前を記述します。
        /// </summary>
        public const string ButtonNumericSelectValue = "ButtonNumericSelectValue";

        /// <summary>
        /// AutoActionFlag列の名前を記述します。
        /// </summary>
        public const string AutoActionFlag = "AutoActionFlag";

        /// <summary>
        /// ButtonHorizontalPos列の名前を記述します。
        /// </summary>
        public const string ButtonHorizontalPos = "ButtonHorizontalPos";

        /// <summary>
        /// ButtonVerticalPos列の名前を記述します。
        /// </summary>
        public const string ButtonVerticalPos = "ButtonVerticalPos";

        /// <summary>
        /// UpperButtonIDRef列の名前を記述します。
        /// </summary>
        public const string UpperButtonIDRef = "UpperButtonIDRef";

        /// <summary>
        /// LowerButtonIDRef列の名前を記述します。
        /// </summary>
        public const string LowerButtonIDRef = "LowerButtonIDRef";

        /// <summary>
        /// LeftButtonIDRef列の名前を記述します。
        /// </summary>
        public const string LeftButtonIDRef = "LeftButtonIDRef";

        /// <summary>
        /// RightButtonIDRef列の名前を記述します。
        /// </summary>
        public const string RightButtonIDRef = "RightButtonIDRef";

        /// <summary>
        /// NaviCmdListIDRef列の名前を記述します。
        /// </summary>
        public const string NaviCmdListIDRef = "NaviCmdListIDRef";

        /// <summary>
        /// NormalStateInfoID列の名前を記述します。
        /// </summary>
        public const string NormalStateInfoID = "NormalStateInfoID";

        /// <summary>
        /// SelectedStateInfoID列の名前を記述します。
        /// </summary>
        public const string SelectedStateInfoID = "SelectedStateInfoID";

        /// <summary>
        /// ActivatedStateInfoID列の名前を記述します。
        /// </summary>
        public const string ActivatedStateInfoID = "ActivatedStateInfoID";

        /// <summary>
        /// ButtonStateInfoID列の名前を記述します。
        /// </summary>
        public const string ButtonStateInfoID = "ButtonStateInfoID";

        /// <summary>
        /// SoundIDRef列の名前を記述します。
        /// </summary>
        public const string SoundIDRef = "SoundIDRef";

        /// <summary>
        /// RepeatFlag列の名前を記述します。
        /// </summary>
        public const string RepeatFlag = "RepeatFlag";

        /// <summary>
        /// ObjectDataID列の名前を記述します。
        /// </summary>
        public const string ObjectDataID = "ObjectDataID";

        /// <summary>
        /// ObjectDataIDRef列の名前を記述します。
        /// </summary>
        public const string ObjectDataIDRef = "ObjectDataIDRef";


        /// <summary>
        /// FirstEpochCompositionState列の名前を記述します。
        /// </summary>
        public const string FirstEpochCompositionState = "FirstEpochCompositionState";


        /// <summary>
        /// NonDisplayChildrenFlag列の名前を記述します。
        /// </summary>
        public const string NonDisplayChildrenFlag = "NonDisplayChildrenFlag";

        /// <summary>
        /// PageIDRef列の名前を記述します。
        /// </summary>
        public const string PageIDRef = "PageIDRef";

        /// <summary>
        /// PaletteUpdateFlag列の名前を記述します。
        /// </summary>
        public const string PaletteUpdateFlag = "PaletteUpdateFlag";


        /// <summary>
        /// StartTime列の名前を記述します。
        /// </summary>
        public const string StartTime = "StartTime";

        /// <summary>
        /// EndTime列の名前を記述します。
        /// </summary>
        public const string EndTime = "EndTime";

        /// <summary>
        /// ParentFolderID列の名前を記述します。
        /// </summary>
        public const string ParentFolderID = "ParentFolderID";

        /// <summary>
        /// Order列の名前を記述します。
        /// </summary>
        public const string Order = "Order";

        /// <summary>
        /// ParentObjectID列の名前を記述します。
        /// </summary>
        public const string ParentObjectID = "ParentObjectID";

        /// <summary>
        /// DialogStyleIDRef列の名前を記述します。
        /// </summary>
        public const string DialogStyleIDRef = "DialogStyleIDRef";

        /// <summary>
        /// CharactorCode列の名前を記述します。
        /// </summary>
        public const string CharactorCode = "CharactorCode";


        /// <summary>
        /// StartPts列の名前を記述します。
        /// </summary>
        public const string StartPts = "StartPts";

        /// <summary>
        /// EndPts列の名前を記述します。
        /// </summary>
        public const string EndPts = "EndPts";

        /// <summary>
        /// ContinuousPresentFlag列の名前を記述します。
        /// </summary>
        public const string ContinuousPresentFlag = "ContinuousPresentFlag";

        /// <summary>
        /// RegionStyleIDRef列の名前を記述します。
        /// </summary>
        public const string RegionStyleIDRef = "RegionStyleIDRef";

        /// <summary>
        /// RegionSubtitleIDRef列の名前を記述します。
        /// </summary>
        public const string RegionSubtitleIDRef = "RegionSubtitleIDRef";

        /// <summary>
        /// PlayerStyleFlag列の名前を記述します。
        /// </summary>
        public const string PlayerStyleFlag = "PlayerStyleFlag";

        /// <summary>
        /// RegionStyleID列の名前を記述します。
        /// </summary>
        public const string RegionStyleID = "RegionStyleID";

        /// <summary>
        /// RegionInfoID列の名前を記述します。
        /// </summary>
        public const string RegionInfoID = "RegionInfoID";

        /// <summary>
        /// TextBoxID列の名前を記述します。
        /// </summary>
        public const string TextBoxID = "TextBoxID";

        /// <summary>
        /// LineSpace列の名前を記述します。
        /// </summary>
        public const string LineSpace = "LineSpace";

        /// <summary>
        /// FontInfoID列の名前を記述します。
        /// </summary>
        public const string FontInfoID = "FontInfoID";

        /// <summary>
        /// UserStyleID列の名前を記述します。
        /// </summary>
        public const string UserStyleID = "UserStyleID";

        /// <summary>
        /// RegionRectID列の名前を記述します。
        /// </summary>
        public const string RegionRectID = "RegionRectID";

        /// <summary>
        /// FontSizeID列の名前を記述します。
        /// </summary>
        public const string FontSizeID = "FontSizeID";

        /// <summary>
        /// TextBoxRectID列の名前を記述します。
        /// </summary>
        public const string TextBoxRectID = "TextBoxRectID";

        /// <summary>
        /// LineSpaceID列の名前を記述します。
        /// </summary>
        public const string LineSpaceID = "LineSpaceID";

        /// <summary>
        /// TextData列の名前を記述します。
        /// </summary>
        public const string TextData = "TextData";

        /// <summary>
        /// RectBaseID列の名前を記述します。
        /// </summary>
        public const string RectBaseID = "RectBaseID";

        /// <summary>
        /// BackgroundPaletteEntryIDRef列の名前を記述します。
        /// </summary>
        public const string BackgroundPaletteEntryIDRef = "BackgroundPaletteEntryIDRef";

        /// <summary>
        /// TextFlow列の名前を記述します。
        /// </summary>
        public const string TextFlow = "TextFlow";

        /// <summary>
        /// HorizontalAlignment列の名前を記述します。
        /// </summary>
        public const string HorizontalAlignment = "HorizontalAlignment";

        /// <summary>
        /// VerticalAlignment列の名前を記述します。
        /// </summary>
        public const string VerticalAlignment = "VerticalAlignment";

        /// <summary>
        /// FontIDRef列の名前を記述します。
        /// </summary>
        public const string FontIDRef = "FontIDRef";

        /// <summary>
        /// FontStyle列の名前を記述します。
        /// </summary>
        public const string FontStyle = "FontStyle";

        /// <summary>
        /// FontSize列の名前を記述します。
        /// </summary>
        public const string FontSize = "FontSize";

        /// <summary>
        /// PaletteEntryIDRef列の名前を記述します。
        /// </summary>
        public const string PaletteEntryIDRef = "PaletteEntryIDRef";

        /// <summary>
        /// OutLinePaletteEntryIDRef列の名前を記述します。
        /// </summary>
        public const string OutLinePaletteEntryIDRef = "OutLinePaletteEntryIDRef";

        /// <summary>
        /// OutLineThickness列の名前を記述します。
        /// </summary>
        public const string OutLineThickness = "OutLineThickness";

        /// <summary>
        /// HorizontalPositionDirection列の名前を記述します。
        /// </summary>
        public const string HorizontalPositionDirection = "HorizontalPositionDirection";

        /// <summary>
        /// HorizontalPositionDelta列の名前を記述します。
        /// </summary>
        public const string HorizontalPositionDelta = "HorizontalPositionDelta";

        /// <summary>
        /// VerticalPositionDirection列の名前を記述します。
        /// </summary>
        public const string VerticalPositionDirection = "VerticalPositionDirection";

        /// <summary>
        /// VerticalPositionDelta列の名前を記述します。
        /// </summary>
        public const string VerticalPositionDelta = "VerticalPositionDelta";

        /// <summary>
        /// SizeIncDec列の名前を記述します。
        /// </summary>
        public const string SizeIncDec = "SizeIncDec";

        /// <summary>
        /// SizeDelta列の名前を記述します。
        /// </summary>
        public const string SizeDelta = "SizeDelta";

        /// <summary>
        /// WidthIncDec列の名前を記述します。
        /// </summary>
        public const string WidthIncDec = "WidthIncDec";

        /// <summary>
        /// WidthDelta列の名前を記述します。
        /// </summary>
        public const string WidthDelta = "WidthDelta";

        /// <summary>
        /// HeightIncDec列の名前を記述します。
        /// </summary>
        public const string HeightIncDec = "HeightIncDec";

        /// <summary>
        /// HeightDelta列の名前を記述します。
        /// </summary>
        public const string HeightDelta = "HeightDelta";

        /// <summary>
        /// SpaceIncDec列の名前を記述します。
        /// </summary>
        public const string SpaceIncDec = "SpaceIncDec";

        /// <summary>
        /// SpaceDelta列の名前を記述します。
        /// </summary>
        public const string SpaceDelta = "SpaceDelta";

        /// <summary>
        /// ImageWidth列の名前を記述します。
        /// </summary>
        public const string ImageWidth = "ImageWidth";

        /// <summary>
        /// ImageHeight列の名前を記述します。
        /// </summary>
        public const string ImageHeight = "ImageHeight";

        /// <summary>
        /// Hash列の名前を記述します。
        /// </summary>
        public const string Hash = "Hash";
        #endregion

        #region
        /// <summary>
        /// DataOffset列の名前を記述します。
        /// </summary>
        public const string DataOffset = "DataOffset";

        /// <summary>
        /// DataLength列の名前を記述します。
        /// </summary>
        public const string DataLength = "DataLength";

        /// <summary>
        /// OrigImageID列の名前を記述します。
        /// </summary>
        public const string OrigImageID = "OrigImageID";

        #endregion

        #region Sounds
        /// <summary>
        /// Channel
        /// </summary>
        public const string Channel = "Channel";

        /// <summary>
        /// SamplingRate
        /// </summary>
        public const string SamplingRate = "SamplingRate";
        #endregion

        /// <summary>
        /// DataSize列の名前を記述します。
        /// </summary>
        public const string DataSize = "DataSize";

        #region
        /// <summary>
        /// SoundID列の名前を記述します。
        /// </summary>
        public const string SoundID = "SoundID";

        #endregion

        #region
        /// <summary>
        /// FontName列の名前を記述します。
        /// </summary>
        public const string FontName = "FontName";

        /// <summary>
        /// FontFileNameID列の名前を記述します。
        /// </summary>
        public const string FontFileNameID = "FontFileNameID";
        #endregion

        #region
        /// <summary>
        /// PlayListPlaybackType列の名前を記述します。
        /// </summary>
        public const string PlayListPlaybackType = "PlayListPlaybackType";

        /// <summary>
        /// PlaybackCount列の名前を記述します。
        /// </summary>
        public const string PlaybackCount = "PlaybackCount";

        /// <summary>
        /// PlayListRandomAccessFlag列の名前を記述します。
        /// </summary>
        public const string PlayListRandomAccessFlag = "PlayListRandomAccessFlag";

        /// <summary>
        /// PlayListAudioMixAppFlag列の名前を記述します。
        /// </summary>
        public const string PlayListAudioMixAppFlag = "PlayListAudioMixAppFlag";

        /// <summary>
        /// PlayListLosslessMayBypassMixerFlag列の名前を記述します。
        /// </summary>
        public const string PlayListLosslessMayBypassMixerFlag = "PlayListLosslessMayBypassMixerFlag";

        /// <summary>
        /// ExtensionDataIdRef
        /// </summary>
        public const string ExtensionDataIdRef = "ExtensionDataIdRef";
        #endregion

        #region
        /// <summary>
        /// プレイリストのタイプ
        /// Program or Progressive
        /// </summary>
        public const string PlayListType = "PlayListType";

        /// <summary>
        /// PlayItemIds列の名前を記述します。
        /// </summary>
        public const string PlayItemIDs = "PlayItemIDs";

        /// <summary>
        /// PlMarkIds列の名前を記述します。
        /// </summary>
        public const string PLMarkIDs = "PLMarkIDs";

        /// <summary>
        /// SubPathIds列の名前を記述します。
        /// </summary>
        public const string SubPathIDs = "SubPathIDs";

        /// <summary>
        /// IsUsedContent列の名前を記述します。
        /// </summary>
        public const string IsUsedContent = "IsUsedContent";
        #endregion

        #region
        /// <summary>
        /// UoMaskTableをValueに変換した列の名前を記述します。
        /// </summary>
        public const string UoMaskTableValue = "UoMaskTableValue";
        #endregion

        #region
        /// <summary>
        /// MetadataHeaderID列の名前を記述します。
        /// </summary>
        public const string MetadataHeaderID = "MetadataHeaderID";
        #endregion

        #region
        /// <summary>
        /// RefToSecVideoStreamId列の名前を記述します。
        /// </summary>
        public const string RefToSecVideoStreamId = "RefToSecVideoStreamId";
        #endregion

        #region
        /// <summary>
        /// PiPTimeLineType列の名前を記述します。
        /// </summary>
        public const string PiPTimeLineType = "PiPTimeLineType";
        #endregion

        #region
        /// <summary>
        /// IsLumaKey列の名前を記述します。
        /// </summary>
        public const string IsLumaKey = "IsLumaKey";
        #endregion

        #region
        /// <summary>
        /// TrickPlayingFlag列の名前を記述します。
        /// </summary>
        public const string TrickPlayingFlag = "TrickPlayingFlag";
        #endregion  

        #region
        /// <summary>
        /// UpperLimitLumaKey列の名前を記述します。
        /// </summary>
        public const string UpperLimitLumaKey = "UpperLimitLumaKey";
        #endregion

        #region
        /// <summary>
        /// PiPMetadataTimeStamp列の名前を記述します。
        /// </summary>
        public const string PiPMetadataTimeStamp = "PiPMetadataTimeStamp";
        #endregion

        #region
        /// <summary>
        /// PiPHorizontalPosition列の名前を記述します。
        /// </summary>
        public const string PiPHorizontalPosition = "PiPHorizontalPosition";
        #endregion

        #region
        /// <summary>
        /// PiPVerticalPosition列の名前を記述します。
        /// </summary>
        public const string PiPVerticalPosition = "PiPVerticalPosition";
        #endregion

        #region
        /// <summary>
        /// PiPScaleType列の名前を記述します。
        /// </summary>
        public const string PiPScaleType = "PiPScaleType";
        #endregion

        #region
        /// <summary>
        /// SKBID列の名前を記述します。
        /// </summary>
        public const string SKBID = "SKBID";

        /// <summary>
        /// SegmentID列の名前を記述します。
        /// </summary>
        public const string SegmentID = "SegmentID";

        /// <summary>
        /// VariantID列の名前を記述します。
        /// </summary>
        public const string VariantID = "VariantID";

        /// <summary>
        /// MultiAngleID列の名前を記述します。
        /// </summary>
        public const string MultiAngleID = "MultiAngleID";

        /// <summary>
        /// SKPlayListID列の名前を記述します。
        /// </summary>
        public const string SKPlayListID = "SKPlayListID";

        /// <summary>
        /// BasePlaylistIdRef列の名前を記述します。
        /// </summary>
        public const string BasePlaylistIdRef = "BasePlaylistIdRef";

        /// <summary>
        /// StartSkPlaylistIdRef列の名前を記述します。
        /// </summary>
        public const string StartSkPlaylistIdRef = "StartSkPlaylistIdRef";

        /// <summary>
        /// SkbFolderIdRef列の名前を記述します。
        /// </summary>
        public const string SkbFolderIdRef = "SkbFolderIdRef";

        /// <summary>
        /// SkMap列の名前を記述します。
        /// </summary>
        public const string SkMap = "SkMap";
        #endregion

        #region
        /// <summary>
        /// BasePlayitemIdRef列の名前を記述します。
        /// </summary>
        public const string BasePlayitemIdRef = "BasePlayitemIdRef";
        #endregion

        #region
        /// <summary>
        /// MarkType列の名前を記述します。
        /// </summary>
        public const string MarkType = "MarkType";

        /// <summary>
        /// refToPlayItemIDを記述します。
        /// </summary>
        public const string RefToPlayItemID = "RefToPlayItemID";

        /// <summary>
        /// MarkTimeStampを記述します。
        /// </summary>
        public const string MarkTimeStamp = "MarkTimeStamp";

        /// <summary>
        /// EntryEsPidを記述します。
        /// </summary>
        public const string EntryEsPid = "EntryEsPid";
        #endregion

        #region
        /// <summary>
        /// IsMultiAngle列の名前を記述します。
        /// </summary>
        public const string IsMultiAngle = "IsMultiAngle";
        #endregion

        #region
        /// <summary>
        /// プレイアイテムのつなぎ方
        /// ConnectionConditionを記述します。
        /// </summary>
        public const string ConnectionCondition = "ConnectionCondition";
        #endregion

        #region
        /// <summary>
        /// RefToStcID列の名前を記述します。
        /// </summary>
        public const string RefToStcID = "RefToStcID";

        /// <summary>
        /// InTimeを記述します。
        /// </summary>
        public const string InTime = "InTime";

        /// <summary>
        /// OutTimeを記述します。
        /// </summary>
        public const string OutTime = "OutTime";

        /// <summary>
        /// PlayItemのランダムアクセスフラグを記述
        /// </summary>
        public const string PlayItemRandomAccessFlag = "PlayItemRandomAccessFlag";

        /// <summary>
        /// 静止画にマークするかどうか
        /// 0=Mark
        /// 1=Not Mark
        /// </summary>
        public const string StillMode = "StillMode";

        /// <summary>
        /// 静止画にマークする時間を記述する
        /// </summary>
        public const string StillTime = "StillTime";

        /// <summary>
        /// ClipInfoIDRefを記述します。
        /// </summary>
        public const string ClipInfoIDRef = "ClipInfoIDRef";
        #endregion

        #region
        /// <summary>
        /// IsDifferentAudiosを記述します。
        /// </summary>
        public const string IsDifferentAudios = "IsDifferentAudios";
        #endregion

        #region
        /// <summary>
        /// VideoStreamNumを記述します。
        /// </summary>
        public const string VideoStreamNum = "VideoStreamNum";

        /// <summary>
        /// PrimaryAudioStreamNumを記述します。
        /// </summary>
        public const string PrimaryAudioStreamNum = "PrimaryAudioStreamNum";

        /// <summary>
        /// PGTextSTStreamNumを記述します。
        /// </summary>
        public const string PGTextSTStreamNum = "PGTextSTStreamNum";

        /// <summary>
        /// IGStreamNumを記述します。
        /// </summary>
        public const string IGStreamNum = "IGStreamNum";

        /// <summary>
        /// SecondaryAudioStreamNumを記述します。
        /// </summary>
        public const string SecondaryAudioStreamNum = "SecondaryAudioStreamNum";
        #endregion

        #region
        /// <summary>
        /// IsSeamlessAngleChangeを記述します。
        /// </summary>
        public const string IsSeamlessAngleChange = "IsSeamlessAngleChange";
        #endregion

        #region 
        /// <summary>
        /// AngleID列の名前を記述します。
        /// </summary>
        public const string AngleID = "AngleID";

        /// <summary>
        /// PlayItemStreamInfID列の名前を記述します。
        /// </summary>
        public const string PlayItemStreamInfID = "PlayItemStreamInfID";

        /// <summary>
        /// StreamPatentClipID列の名前を記述します。
        /// </summary>
        public const string StreamPatentClipID = "StreamPatentClipID";

        /// <summary>
        /// StreamObjectID列の名前を記述します。
        /// </summary>
        public const string StreamObjectID = "StreamObjectID";

        /// <summary>
        /// StreamEntryType列の名前を記述します。
        /// </summary>
        public const string StreamEntryType = "StreamEntryType";

        /// <summary>
        /// RefToStreamPIDofMainClip列の名前を記述します。
        /// </summary>
        public const string RefToStreamPIDofMainClip = "RefToStreamPIDofMainClip";

        /// <summary>
        /// RefToSubPathID列の名前を記述します。
        /// </summary>
        public const string RefToSubPathID = "RefToSubPathID";

        /// <summary>
        /// RefToSubClipEntryID
        /// </summary>
        public const string RefToSubClipEntryID = "RefToSubClipEntryID";

        /// <summary>
        ///  RefToStreamPIDofSubClip
        /// </summary>
        public const string RefToStreamPIDofSubClip = "RefToStreamPIDofSubClip";

        /// <summary>
        /// StreamIDRef列の名前を記述します。
        /// </summary>
        public const string StreamIDRef = "StreamIDRef";
        #endregion

        #region
        /// <summary>
        /// SubPathType列の名前を記述します。
        /// </summary>
        public const string SubPathType = "SubPathType";

        /// <summary>
        /// IsRepeatSubPath列の名前を記述します。
        /// </summary>
        public const string IsRepeatSubPath = "IsRepeatSubPath";

        /// <summary>
        /// IsMultiClipEntries列の名前を記述します。
        /// </summary>
        public const string IsMultiClipEntries = "IsMultiClipEntries";
        #endregion

        #region
        /// <summary>
        /// SubPlayItemInTime列の名前を記述します。
        /// </summary>
        public const string SubPlayItemInTime = "SubPlayItemInTime";

        /// <summary>
        /// SubPlayItemOutTime列の名前を記述します。
        /// </summary>
        public const string SubPlayItemOutTime = "SubPlayItemOutTime";

        /// <summary>
        /// SyncPlayItemId列の名前を記述します。
        /// </summary>
        public const string SyncPlayItemId = "SyncPlayItemId";

        /// <summary>
        /// SyncStartPtsOfPlayItem列の名前を記述します。
        /// </summary>
        public const string SyncStartPtsOfPlayItem = "SyncStartPtsOfPlayItem";
        #endregion

        /// <summary>
        /// SpConnectionCondtion
        /// </summary>
        public const string SpConnectionCondtion = "SpConnectionCondtion";

        #region
        /// <summary>
        /// SubClipEntriesEntryIDを記述します。
        /// </summary>
        public const string SubClipEntriesEntryID = "SubClipEntriesEntryID";

        /// <summary>
        /// SubClipEntryIDを記述します。
        /// </summary>
        public const string SubClipEntryID = "SubClipEntryID";
        #endregion

        #region 
        /// <summary>
        /// TsUpdateFlagを記述します。
        /// </summary>
        public const string TsUpdateFlag = "TsUpdateFlag";

        /// <summary>
        /// ApplicationTypeを記述します。
        /// </summary>
        public const string ApplicationType = "ApplicationType";

        /// <summary>
        /// TsRecordingRateを記述します。
        /// </summary>
        public const string TsRecordingRate = "TsRecordingRate";

        /// <summary>
        /// Reservedを記述します。
        /// </summary>
        public const string Reserved = "Reserved";

        /// <summary>
        /// RetentionMoveModeを記述します。
        /// </summary>
        public const string RetentionMoveMode = "RetentionMoveMode";

        /// <summary>
        /// RetentionStateを記述します。
        /// </summary>
        public const string RetentionState = "RetentionState";

        /// <summary>
        /// EPNを記述します。
        /// </summary>
        public const string EPN = "EPN";

        /// <summary>
        /// CCIを記述します。
        /// </summary>
        public const string CCI = "CCI";

        /// <summary>
        /// Reserved2を記述します。
        /// </summary>
        public const string Reserved2 = "Reserved2";

        /// <summary>
        /// ImageConstraintTokenを記述します。
        /// </summary>
        public const string ImageConstraintToken = "ImageConstraintToken";

        /// <summary>
        ///  APSを記述します。
        /// </summary>
        public const string APS = "APS";

        /// <summary>
        /// IsSetCopyControlDescriptorを記述します。
        /// </summary>
        public const string IsSetCopyControlDescriptor = "IsSetCopyControlDescriptor";

        /// <summary>
        ///  CopyPermissionIndicatorを記述します。
        /// </summary>
        public const string CopyPermissionIndicator = "CopyPermissionIndicator";

        /// <summary>
        /// IsSetCopyPermissionIndicatorを記述します。
        /// </summary>
        public const string IsSetCopyPermissionIndicator = "IsSetCopyPermissionIndicator";
        #endregion

        #region
        /// <summary>
        /// RefPlayItemInfoIDを記述します。
        /// </summary>
        public const string RefPlayItemInfoID = "RefPlayItemInfoID";

        /// <summary>
        /// PlayListIdを記述します。
        /// </summary>
        public const string PlayListId = "PlayListId";

        /// <summary>
        /// PlayItemIdを記述します。
        /// </summary>
        public const string PlayItemId = "PlayItemId";
        #endregion

        #region
        /// <summary>
        /// RefSubPlayItemInfoIDを記述します。
        /// </summary>
        public const string RefSubPlayItemInfoID = "RefSubPlayItemInfoID";

        /// <summary>
        /// SubPathIdを記述します。
        /// </summary>
        public const string SubPathId = "SubPathId";

        /// <summary>
        /// SubPlayItemIdを記述します。
        /// </summary>
        public const string SubPlayItemId = "SubPlayItemId";
        #endregion

        #region
        /// <summary>
        /// StreamInfoIDを記述します。
        /// </summary>
        public const string StreamInfoID = "StreamInfoID";

        /// <summary>
        /// ClipStreamTypeを記述します。
        /// </summary>
        public const string ClipStreamType = "ClipStreamType";

        /// <summary>
        /// StreamAssetIdを記述します。
        /// </summary>
        public const string StreamAssetId = "StreamAssetId";

        /// <summary>
        /// StreamObjectTypeを記述します。
        /// </summary>
        public const string StreamObjectType = "StreamObjectType";
        #endregion

        #region
        /// <summary>
        /// Offsetを記述します。
        /// </summary>
        public const string Offset = "Offset";

        /// <summary>
        /// OffsetFromVideoを記述します。
        /// </summary>
        public const string OffsetFromVideo = "OffsetFromVideo";
        #endregion

        #region
        /// <summary>
        /// CoeffEntryIDを記述します。
        /// </summary>
        public const string CoeffEntryID = "CoeffEntryID";

        /// <summary>
        /// RefToStreamIndexを記述します。
        /// </summary>
        public const string RefToStreamIndex = "RefToStreamIndex";
        #endregion

        #region
        /// <summary>
        /// CoeffInfoIDを記述します。
        /// </summary>
        public const string CoeffInfoID = "CoeffInfoID";

        /// <summary>
        /// MixPhaseLeftを記述します。
        /// </summary>
        public const string MixPhaseLeft = "MixPhaseLeft";

        /// <summary>
        ///  MixPhaseRightを記述します。
        /// </summary>
        public const string MixPhaseRight = "MixPhaseRight";

        /// <summary>
        /// DownMixCoeffLeftを記述します。
        /// </summary>
        public const string DownMixCoeffLeft = "DownMixCoeffLeft";

        /// <summary>
        ///  DownMixCoeffRightを記述します。
        /// </summary>
        public const string DownMixCoeffRight = "DownMixCoeffRight";
        #endregion

        #region IndexObject

        /// <summary>
        /// MOID
        /// </summary>
        public const string MOID = "MOID";

        /// <summary>
        /// IndexObjectType
        /// </summary>
        public const string IndexObjectType = "IndexObjectType";

        /// <summary>
        /// HdmvTitlePlaybackType
        /// </summary>
        public const string HdmvTitlePlaybackType = "HdmvTitlePlaybackType";

        /// <summary>
        /// BdjTitlePlaybackType
        /// </summary>
        public const string BdjTitlePlaybackType = "BdjTitlePlaybackType";

        /// <summary>
        /// TitlePlaybackType
        /// </summary>
        public const string TitlePlaybackType = "TitlePlaybackType";
        /// <summary>
        /// TitleAccessType
        /// </summary>
        public const string TitleAccessType="TitleAccessType";

        /// <summary>
        /// TitleMobjIdRef
        /// </summary>
        public const string TitleMobjIdRef = "TitleMobjIdRef";

        /// <summary>
        /// ResumeIntentionFlag
        /// </summary>
        public const string ResumeIntentionFlag = "ResumeIntentionFlag";

        /// <summary>
        /// MenuCallMask
        /// </summary>
        public const string MenuCallMask = "MenuCallMask";

        /// <summary>
        /// TitleSearchMask
        /// </summary>
        public const string TitleSearchMask = "TitleSearchMask";
        #endregion

        #region MovieObject

        /// <summary>
        /// CmdList
        /// </summary>
        public const string CmdListId = "CmdListId";

        /// <summary>
        /// MovieOrButton
        /// </summary>
        public const string MovieOrButton = "MovieOrButton";

        #endregion

        #region
        /// <summary>
        /// LabelInfoIDを記述します。
        /// </summary>
        public const string LabelInfoID = "LabelInfoID";
        #endregion

        #region
        /// <summary>
        ///  CommandIDを記述します。
        /// </summary>
        public const string CommandID = "CommandID";
        #endregion

        #region
        /// <summary>
        /// NaviCmdIDを記述します。
        /// </summary>
        public const string NaviCmdID = "NaviCmdID";
        #endregion

        #region
        /// <summary>
        /// OperationCodeを記述します。
        /// </summary>
        public const string OperationCode = "OperationCode";
        #endregion

        #region
        /// <summary>
        /// NaviRegisterIDを記述します。
        /// </summary>
        public const string NaviRegisterID = "NaviRegisterID";
        #endregion

        #region 
        /// <summary>
        ///  Explanation
        /// </summary>
        public const string Explanation = "Explanation";
        #endregion

        #region
        /// <summary>
        /// GeneralInfo構造体
        /// </summary>
        public const string TypeIndicator = "TypeIndicator";
        /// <summary>
        /// This and the next three constants belong to the GeneralInfo structure group started by
        /// TypeIndicator above.
        /// </summary>
        public const string VersionNumber = "VersionNumber";
        /// <summary>
        /// Part of the GeneralInfo structure group.
        /// </summary>
        public const string KeyInterestTable = "KeyInterestTable";
        /// <summary>
        /// Part of the GeneralInfo structure group.
        /// </summary>
        public const string FileAccessInfo = "FileAccessInfo";
        /// <summary>
        /// Last column of the GeneralInfo structure group.
        /// </summary>
        public const string TerminalInfo = "TerminalInfo";

        /// <summary>
        /// PLEntry構造体
        /// </summary>
        public const string EntryList = "EntryList";
        /// <summary>
        /// Belongs with EntryList to the PLEntry structure group.
        /// </summary>
        public const string TableOfAccessiblePlayLists = "TableOfAccessiblePlayLists";
        #endregion

        #region
        /// <summary>
        ///  ApplicationIDを記述します。
        /// </summary>
        public const string ApplicationID = "ApplicationID";

        /// <summary>
        ///  ApplicationControlCodeを記述します。
        /// </summary>
        public const string ApplicationControlCode = "ApplicationControlCode";

        /// <summary>
        /// DescriptorTag
        /// </summary>
        public const string DescriptorTag = "DescriptorTag";

        /// <summary>
        ///  ApplicationPriorityを記述します。
        /// </summary>
        public const string ApplicationPriority = "ApplicationPriority";
        #endregion

        #region
        /// <summary>
        /// ApplicationBinding
        /// </summary>
        public const string ApplicationBinding = "ApplicationBinding";
        #endregion

        #region
        /// <summary>
        /// Visibility
        /// </summary>
        public const string Visibility = "Visibility";
        #endregion

        #region
        /// <summary>
        ///  ApplicationIconLocatorを記述します。
        /// </summary>
        public const string ApplicationIconLocator = "ApplicationIconLocator";

        /// <summary>
        ///  ApplicationIconFlagsを記述します。
        /// </summary>
        public const string ApplicationIconFlags = "ApplicationIconFlags";
        #endregion

        #region
        /// <summary>
        ///  BaseDirectoryを記述します。
        /// </summary>
        public const string BaseDirectory = "BaseDirectory";

        /// <summary>
        ///  ClasspathExtensionを記述します。
        /// </summary>
        public const string ClasspathExtension = "ClasspathExtension";

        /// <summary>
        ///  InitialClassNameを記述します。
        /// </summary>
        public const string InitialClassName = "InitialClassName";

        /// <summary>
        ///  ParameterListを記述します。
        /// </summary>
        public const string ParameterList = "ParameterList";
        #endregion

        #region
        /// <summary>
        ///  ApplicationProfile
        /// </summary>
        public const string ApplicationProfile = "ApplicationProfile";

        /// <summary>
        /// VersionMajor
        /// </summary>
        public const string VersionMajor = "VersionMajor";

        /// <summary>
        /// VersionMinor
        /// </summary>
        public const string VersionMinor = "VersionMinor";

        /// <summary>
        /// VersionMicro
        /// </summary>
        public const string VersionMicro = "VersionMicro";
        #endregion

        #region
        /// <summary>
        /// ApplicationLanguageCode
        /// </summary>
        public const string ApplicationLanguageCode = "ApplicationLanguageCode";
        #endregion

        #region
        /// <summary>
        ///  ApplicationName
        /// </summary>
        public const string ApplicationName = "ApplicationName";
        #endregion

        #region MuxInfo

        /// <summary>
        /// MuxInfoIDを記述します。
        /// </summary>
        public const string MuxInfoID = "MuxInfoID";

        /// <summary>
        /// MessageLevelを記述します。
        /// </summary>
        public const string MessageLevel = "MessageLevel";

        /// <summary>
        /// OutputRootFolderを記述します。
        /// </summary>
        public const string OutputRootFolder = "OutputRootFolder";

        /// <summary>
        /// DiskImageFolderを記述します
        /// </summary>
        public const string DiskImageFolder = "DiskImageFolder";

        /// <summary>
        /// EsOutputFolderを記述します。
        /// </summary>
        public const string EsOutputFolder = "EsOutputFolder";

        /// <summary>
        /// MuxOutputTypeを記述します。
        /// </summary>
        public const string MuxOutputType = "MuxOutputType";

        /// <summary>
        /// CmfOutputTypeを記述します。
        /// </summary>
        public const string CmfOutputType = "CmfOutputType";

        /// <summary>
        /// LastOutputDiscTypeを記述します。
        /// </summary>
        public const string LastOutputDiscType = "LastOutputDiscType";

        /// <summary>
        /// FsOutputFilesIDを記述します。
        /// </summary>
        public const string FsOutputFilesID = "FsOutputFilesID";

        /// <summary>
        /// IsDoneDBを記述します。
        /// </summary>
        public const string IsDoneDB = "IsDoneDB";

        /// <summary>
        /// IsDoneFSを記述します。
        /// </summary>
        public const string IsDoneFS = "IsDoneFS";

        /// <summary>
        /// IsDoneTSを記述します。
        /// </summary>
        public const string IsDoneTS = "IsDoneTS";
        
        /// <summary>
        /// MuxServerを記述します。
        /// </summary>
        public const string MuxServer = "MuxServer";

        /// <summary>
        /// MuxRequestIDを記述します。
        /// </summary>
        public const string MuxRequestID = "MuxRequestID";

        /// <summary>
        /// MuxProcessingTypeを記述します。
        /// </summary>
        public const string MuxProcessingType = "MuxProcessingType";

        /// <summary>
        /// RequestTSProcess
        /// </summary>
        public const string RequestTSProcess = "RequestTSProcess";

        /// <summary>
        /// RequestDBProcess
        /// </summary>
        public const string RequestDBProcess = "RequestDBProcess";

        /// <summary>
        /// RequestFSProcess
        /// </summary>
        public const string RequestFSProcess = "RequestFSProcess";

        /// <summary>
        /// RequestIndexProcess
        /// </summary>
        public const string RequestIndexProcess = "RequestIndexProcess";

        /// <summary>
        /// RequestMOProcess
        /// </summary>
        public const string RequestMOProcess = "RequestMOProcess";

        /// <summary>
        /// RequestMPLSProcess
        /// </summary>
        public const string RequestMPLSProcess = "RequestMPLSProcess";

        /// <summary>
        /// RequestCLPIProcess
        /// </summary>
        public const string RequestCLPIProcess = "RequestCLPIProcess";

        /// <summary>
        /// MuxResultInfo
        /// </summary>
        public const string MuxResultInfo = "MuxResultInfo";

        /// <summary>
        /// MuxRequestInfo
        /// </summary>
        public const string MuxRequestInfo = "MuxRequestInfo";

        /// <summary>
        /// MuxResultInfoID
        /// </summary>
        public const string MuxResultInfoID = "MuxResultInfoID";

        /// <summary>
        /// MuxRequestInfoIDを記述します。
        /// </summary>
        public const string MuxRequestInfoID = "MuxRequestInfoID";

        /// <summary>
        /// KeepSameAngleExtentSizeを記述します。
        /// </summary>
        public const string KeepSameAngleExtentSize = "KeepSameAngleExtentSize";

        /// <summary>
        /// DisableFSProcessingを記述します。
        /// </summary>
        public const string DisableFSProcessing = "DisableFSProcessing";

        /// <summary>
        /// KeepSameExtentSizeを記述します。
        /// </summary>
        public const string KeepSameExtentSize = "KeepSameExtentSize";

        /// <summary>
        /// IsSetKeepSameExtentSizeを記述します。
        /// </summary>
        public const string IsSetKeepSameExtentSize = "IsSetKeepSameExtentSize";

        /// <summary>
        /// FsImageLayer0Fileを記述します。
        /// </summary>
        public const string FsImageLayer0File = "FsImageLayer0File";

        /// <summary>
        /// FsImageLayer1Fileを記述します。
        /// </summary>
        public const string FsImageLayer1File = "FsImageLayer1File";

        /// <summary>
        /// MDCFSImageLayer0Fileを記述します。
        /// </summary>
        public const string MDCFSImageLayer0File = "MDCFSImageLayer0File";

        /// <summary>
        /// MDCFSImageLayer1Fileを記述します。
        /// </summary>
        public const string MDCFSImageLayer1File = "MDCFSImageLayer1File";

        /// <summary>
        /// PicInfoMuxFileを記述します。
        /// </summary>
        public const string PicInfoMuxFile = "PicInfoMuxFile";

        /// <summary>
        /// FileAddrMapFileを記述します。
        /// </summary>
        public const string FileAddrMapFile = "FileAddrMapFile";

        /// <summary>
        /// CompletedFilesIDを記述します。
        /// </summary>
        public const string CompletedFilesID = "CompletedFilesID";

        /// <summary>
        /// Typeを記述します。
        /// </summary>
        public const string Type = "Type";

        /// <summary>
        /// FileUseを記述します。
        /// </summary>
        public const string FileUse = "FileUse";

        /// <summary>
        /// DataOfCreateを記述します。
        /// </summary>
        public const string DataOfCreate = "DataOfCreate";

        /// <summary>
        /// TsCompletedFileを記述します。
        /// </summary>
        public const string TsCompletedFile = "TsCompletedFile";

        /// <summary>
        /// RequestTsFilesIDを記述します。
        /// </summary>
        public const string RequestTsFilesID = "RequestTsFilesID";

        /// <summary>
        /// RequestTsFileを記述します。
        /// </summary>
        public const string RequestTsFile = "RequestTsFile";

        /// <summary>
        /// RequestEsPathsIDを記述します。
        /// </summary>
        public const string RequestEsPathsID = "RequestEsPathsID";

        /// <summary>
        /// RequestEsPathを記述します。
        /// </summary>
        public const string RequestEsPath = "RequestEsPath";

        /// <summary>
        /// RequestCLPIFilesIDを記述します。
        /// </summary>
        public const string RequestCLPIFilesID = "RequestCLPIFilesID";

        /// <summary>
        /// RequestCLPIFileを記述します。
        /// </summary>
        public const string RequestCLPIFile = "RequestCLPIFile";

        /// <summary>
        /// RequestMPLSFilesIDを記述します。
        /// </summary>
        public const string RequestMPLSFilesID = "RequestMPLSFilesID";

        /// <summary>
        /// RequestMPLSFileを記述します。
        /// </summary>
        public const string RequestMPLSFile = "RequestMPLSFile";

        /// <summary>
        /// RequestFSFilesIDを記述します。
        /// </summary>
        public const string RequestFSFilesID = "RequestFSFilesID";

        /// <summary>
        /// RequestFSFileを記述します。
        /// </summary>
        public const string RequestFSFile = "RequestFSFile";
        #endregion

        #region Downloader

        /// <summary>
        /// DwInfoID
        /// </summary>
        public const string DwInfoID = "DwInfoID";

        /// <summary>
        /// DwServer
        /// </summary>
        public const string DwServer = "DwServer";

        /// <summary>
        /// DwRequestID
        /// </summary>
        public const string DwRequestID = "DwRequestID";

        /// <summary>
        /// DwConfigInfoID
        /// </summary>
        public const string DwConfigInfoID = "DwConfigInfoID";

        /// <summary>
        /// OutputPath
        /// </summary>
        public const string OutputPath = "OutputPath";

        /// <summary>
        /// DiscInformationUnit0
        /// </summary>
        public const string DiscInformationUnit0 = "DiscInformationUnit0";

        /// <summary>
        /// DiscInformationUnit1
        /// </summary>
        public const string DiscInformationUnit1 = "DiscInformationUnit1";

        /// <summary>
        /// MessageLevelStructID
        /// </summary>
        public const string MessageLevelStructID = "MessageLevelStructID";

        /// <summary>
        /// IgFileProgress
        /// </summary>
        public const string IgFileProgress = "IgFileProgress";

        /// <summary>
        /// IgFileProcessEnd
        /// </summary>
        public const string IgFileProcessEnd = "IgFileProcessEnd";

        /// <summary>
        /// IgProcessEnd
        /// </summary>
        public const string IgProcessEnd = "IgProcessEnd";

        /// <summary>
        /// DwFileProgress
        /// </summary>
        public const string DwFileProgress = "DwFileProgress";

        /// <summary>
        /// DwFileProcessEnd
        /// </summary>
        public const string DwFileProcessEnd = "DwFileProcessEnd";

        /// <summary>
        /// DwProcessEnd
        /// </summary>
        public const string DwProcessEnd = "DwProcessEnd";

        /// <summary>
        /// Waring
        /// </summary>
        public const string Waring = "Waring";

        /// <summary>
        /// DwInfoStructID
        /// </summary>
        public const string DwInfoStructID = "DwInfoStructID";

        /// <summary>
        /// IgOutputDirectory
        /// </summary>
        public const string IgOutputDirectory = "IgOutputDirectory";

        /// <summary>
        /// SourceDevice
        /// </summary>
        public const string SourceDevice = "SourceDevice";

        /// <summary>
        /// DestinationName0
        /// </summary>
        public const string DestinationName0 = "DestinationName0";

        /// <summary>
        /// DestinationName1
        /// </summary>
        public const string DestinationName1 = "DestinationName1";

        /// <summary>
        /// DestinationDevice
        /// </summary>
        public const string DestinationDevice = "DestinationDevice";

        /// <summary>
        /// ProcessInfoStructID
        /// </summary>
        public const string ProcessInfoStructID = "ProcessInfoStructID";

        /// <summary>
        /// BDCMFProcess
        /// </summary>
        public const string BDCMFProcess = "BDCMFProcess";

        /// <summary>
        /// CONTROLProcess
        /// </summary>
        public const string CONTROLProcess = "CONTROLProcess";

        /// <summary>
        /// PicProcess
        /// </summary>
        public const string PicProcess = "PicProcess";

        /// <summary>
        /// DownloadProcess
        /// </summary>
        public const string DownloadProcess = "DownloadProcess";

        /// <summary>
        /// VerifyProcess
        /// </summary>
        public const string VerifyProcess = "VerifyProcess";

        /// <summary>
        /// CPSSectorStructID
        /// </summary>
        public const string CPSSectorStructID = "CPSSectorStructID";

        /// <summary>
        /// RomMarkIV
        /// </summary>
        public const string RomMarkIV = "RomMarkIV";

        /// <summary>
        /// RomMarkFlag
        /// </summary>
        public const string RomMarkFlag = "RomMarkFlag";

        /// <summary>
        /// BD9InfoStructID
        /// </summary>
        public const string BD9InfoStructID = "BD9InfoStructID";

        /// <summary>
        /// TrackPath
        /// </summary>
        public const string TrackPath = "TrackPath";

        /// <summary>
        /// BCAFlag
        /// </summary>
        public const string BCAFlag = "BCAFlag";

        /// <summary>
        /// TitleID
        /// </summary>
        public const string TitleID = "TitleID";

        /// <summary>
        /// DiscInformationUnitID
        /// </summary>
        public const string DiscInformationUnitID = "DiscInformationUnitID";

        /// <summary>
        /// ListHeaderID
        /// </summary>
        public const string ListHeaderID = "ListHeaderID";

        /// <summary>
        /// DiscInformationDataID
        /// </summary>
        public const string DiscInformationDataID = "DiscInformationDataID";

        /// <summary>
        /// DiscInformationIdentifier
        /// </summary>
        public const string DiscInformationIdentifier = "DiscInformationIdentifier";

        /// <summary>
        /// DiFormat
        /// </summary>
        public const string DiFormat = "DiFormat";

        /// <summary>
        /// NumOfDiUnitsInEachDiBlock
        /// </summary>
        public const string NumOfDiUnitsInEachDiBlock = "NumOfDiUnitsInEachDiBlock";

        /// <summary>
        /// NumOfLayerToWhichThisDiUnitApplies
        /// </summary>
        public const string NumOfLayerToWhichThisDiUnitApplies = "NumOfLayerToWhichThisDiUnitApplies";

        /// <summary>
        /// DiUnitSeqNumInDiBlock
        /// </summary>
        public const string DiUnitSeqNumInDiBlock = "DiUnitSeqNumInDiBlock";

        /// <summary>
        /// ConfigurationFlag
        /// </summary>
        public const string ConfigurationFlag = "ConfigurationFlag";

        /// <summary>
        /// NumOfBiBytesInUseInThisDiUnit
        /// </summary>
        public const string NumOfBiBytesInUseInThisDiUnit = "NumOfBiBytesInUseInThisDiUnit";

        /// <summary>
        /// DiscTypeIdentifier
        /// </summary>
        public const string DiscTypeIdentifier = "DiscTypeIdentifier";

        /// <summary>
        /// DiscSize
        /// </summary>
        public const string DiscSize = "DiscSize";

        /// <summary>
        /// DiscClass
        /// </summary>
        public const string DiscClass = "DiscClass";

        /// <summary>
        /// DiscVersion
        /// </summary>
        public const string DiscVersion = "DiscVersion";

        /// <summary>
        /// DiscStructureNumOfRecLayer
        /// </summary>
        public const string DiscStructureNumOfRecLayer = "DiscStructureNumOfRecLayer";

        /// <summary>
        /// DiscStructureTypeOfRecLayer
        /// </summary>
        public const string DiscStructureTypeOfRecLayer = "DiscStructureTypeOfRecLayer";

        /// <summary>
        /// ChannelBitLength
        /// </summary>
        public const string ChannelBitLength = "ChannelBitLength";

        /// <summary>
        /// PpPolarityFlagsBits
        /// </summary>
        public const string PpPolarityFlagsBits = "PpPolarityFlagsBits";

        /// <summary>
        /// BcaDescriptor
        /// </summary>
        public const string BcaDescriptor = "BcaDescriptor";

        /// <summary>
        /// MaxTransRateOfApp
        /// </summary>
        public const string MaxTransRateOfApp = "MaxTransRateOfApp";

        /// <summary>
        /// DataZoneAllocAUN
        /// </summary>
        public const string DataZoneAllocAUN = "DataZoneAllocAUN";

        /// <summary>
        /// DwResultDataID
        /// </summary>
        public const string DwResultDataID = "DwResultDataID";

        /// <summary>
        /// IsDoneBDCMFProcess
        /// </summary>
        public const string IsDoneBDCMFProcess = "IsDoneBDCMFProcess";

        /// <summary>
        /// IsDoneCONTROLProcess
        /// </summary>
        public const string IsDoneCONTROLProcess = "IsDoneCONTROLProcess";

        /// <summary>
        /// IsDonePICProcess
        /// </summary>
        public const string IsDonePICProcess = "IsDonePICProcess";

        /// <summary>
        /// IsDoneDownloadProcess
        /// </summary>
        public const string IsDoneDownloadProcess = "IsDoneDownloadProcess";

        /// <summary>
        /// IsDoneVerifyProcess
        /// </summary>
        public const string IsDoneVerifyProcess = "IsDoneVerifyProcess";
        #endregion

        /// <summary>
        /// ProjectInfoID
        /// </summary>
        public const string ProjectInfoID = "ProjectInfoID";

        /// <summary>
        /// ProjectName
        /// </summary>
        public const string ProjectName = "ProjectName";

        /// <summary>
        /// BdRomVersion
        /// </summary>
        public const string BdRomVersion = "BdRomVersion";

        /// <summary>
        /// AuthorName
        /// </summary>
        public const string AuthorName = "AuthorName";

        /// <summary>
        /// ManufacturerName
        /// </summary>
        public const string ManufacturerName = "ManufacturerName";

        /// <summary>
        /// ApplicationVersion
        /// </summary>
        public const string ApplicationVersion = "ApplicationVersion";

        /// <summary>
        /// DiscTitleName
        /// </summary>
        public const string DiscTitleName = "DiscTitleName";

        /// <summary>
        /// ContentsOwner
        /// </summary>
        public const string ContentsOwner = "ContentsOwner";

        /// <summary>
        /// DiscNumber
        /// </summary>
        public const string DiscNumber = "DiscNumber";

        /// <summary>
        /// EncodePath
        /// </summary>
        public const string EncodePath = "EncodePath";

        /// <summary>
        /// SimulatePath
        /// </summary>
        public const string SimulatePath = "SimulatePath";

        /// <summary>
        /// OrganizationID
        /// </summary>
        public const string OrganizationID = "OrganizationID";

        /// <summary>
        /// IsUpdateOrganizationID
        /// </summary>
        public const string IsUpdateOrganizationID = "IsUpdateOrganizationID";

        /// <summary>
        /// DiscIDを記述します。
        /// </summary>
        public const string DiscID = "DiscID";

        #region 038 ProjectInfoResolution
        /// <summary>
        /// IGHorizontalSizeを記述します。
        /// </summary>
        public const string IGHorizontalSize = "IGHorizontalSize";

        /// <summary>
        /// IGVerticalSizeを記述します。
        /// </summary>
        public const string IGVerticalSize = "IGVerticalSize";

        /// <summary>
        /// IGVideoFrameRateを記述します。
        /// </summary>
        public const string IGVideoFrameRate = "IGVideoFrameRate";

        /// <summary>
        /// IGProgressiveInterlaceを記述します。
        /// </summary>
        public const string IGProgressiveInterlace = "IGProgressiveInterlace";



        /// <summary>
        /// PGHorizontalSizeを記述します。
        /// </summary>
        public const string PGHorizontalSize = "PGHorizontalSize";

        /// <summary>
        /// PGVerticalSizeを記述します。
        /// </summary>
        public const string PGVerticalSize = "PGVerticalSize";

        /// <summary>
        /// PGVideoFrameRateを記述します。
        /// </summary>
        public const string PGVideoFrameRate = "PGVideoFrameRate";

        /// <summary>
        /// PGProgressiveInterlaceを記述します。
        /// </summary>
        public const string PGProgressiveInterlace = "PGProgressiveInterlace";



        /// <summary>
        /// TextSTHorizontalSizeを記述します。
        /// </summary>
        public const string TextSTHorizontalSize = "TextSTHorizontalSize";

        /// <summary>
        /// TextSTVerticalSizeを記述します。
        /// </summary>
        public const string TextSTVerticalSize = "TextSTVerticalSize";

        /// <summary>
        ///  TextSTVideoFrameRateを記述します。
        /// </summary>
        public const string TextSTVideoFrameRate = "TextSTVideoFrameRate";

        /// <summary>
        /// TextSTProgressiveInterlaceを記述します。
        /// </summary>
        public const string TextSTProgressiveInterlace = "TextSTProgressiveInterlace";

        /// <summary>
        /// TextSTCharactorCodeを記述します。
        /// </summary>
        public const string TextSTCharactorCode = "TextSTCharactorCode";
        #endregion

        /// <summary>
        /// X列の名前を記述します。
        /// </summary>
        public const string X = "X";

        /// <summary>
        /// Y列の名前を記述します。
        /// </summary>
        public const string Y = "Y";

        /// <summary>
        /// Extendを記述します。
        /// </summary>
        public const string Extend = "Extend";

        #region
        /// <summary>
        /// ObjectIDを記述します。
        /// </summary>
        public const string ObjectID = "ObjectID";

        /// <summary>
        /// ParentTypeを記述します。
        /// </summary>
        public const string ParentType = "ParentType";

        /// <summary>
        /// ParentIDを記述します。
        /// </summary>
        public const string ParentID = "ParentID";

        /// <summary>
        /// Indexを記述します。
        /// </summary>
        public const string Index = "Index";
        #endregion

        #region
        /// <summary>
        /// IsDispPlmarkを記述します。
        /// </summary>
        public const string IsDispPlmark = "IsDispPlmark";
        #endregion

        #region ScenarioObjectInfo

        /// <summary>
        /// ScenarioObjectInfoIDを記述します。
        /// </summary>
        public const string ScenarioObjectInfoID = "ScenarioObjectInfoID";

        #endregion

        #region AuthoringData

        #region VolumeInfo

        /// <summary>
        /// VolumeInfoIDを記述します。
        /// </summary>
        public const string VolumeInfoID = "VolumeInfoID";

        /// <summary>
        /// VolumeIDを記述します。
        /// </summary>
        public const string VolumeID = "VolumeID";

        /// <summary>
        /// DirectoryIDを記述します。
        /// </summary>
        public const string DirectoryID = "DirectoryID";

        #endregion

        #region LogicalDirStruct
        /// <summary>
        /// FileEntryIDを記述します。
        /// </summary>
        public const string FileEntryID = "FileEntryID";

        /// <summary>
        /// Filenameを記述します。
        /// </summary>
        public const string Filename = "Filename";

        /// <summary>
        /// Sourcepathを記述します。
        /// </summary>
        public const string Sourcepath = "Sourcepath";

        /// <summary>
        /// IsDirを記述します。
        /// </summary>
        public const string IsDir = "IsDir";

        /// <summary>
        /// IsUserを記述します。
        /// </summary>
        public const string IsUser = "IsUser";

        /// <summary>
        /// BindingUnitNameを記述します。
        /// </summary>
        public const string BindingUnitName = "BindingUnitName";

        /// <summary>
        /// IsDiscを記述します。
        /// </summary>
        public const string IsDisc = "IsDisc";

        /// <summary>
        /// DirIDを記述します。
        /// </summary>
        public const string DirID = "DirID";

        /// <summary>
        /// ChildDirIDsを記述します。
        /// </summary>
        public const string ChildDirIDs = "ChildDirIDs";

        /// <summary>
        /// FileIDを記述します。
        /// </summary>
        public const string FileID = "FileID";

        /// <summary>
        /// ChildFileIDsを記述します。
        /// </summary>
        public const string ChildFileIDs = "ChildFileIDs";

        /// <summary>
        /// PlayListFileIDを記述します。
        /// </summary>
        public const string PlayListFileID = "PlayListFileID";

        /// <summary>
        /// SequenceUnitIDを記述します。
        /// </summary>
        public const string SequenceUnitID = "SequenceUnitID";
        #endregion

        #region InterleaveUnitGroupingInfo

        /// <summary>
        /// GroupIDを記述します。
        /// </summary>
        public const string GroupID = "GroupID";

        /// <summary>
        /// GroupTypeを記述します。
        /// </summary>
        public const string GroupType = "GroupType";

        /// <summary>
        /// SequenceFileIDを記述します。
        /// </summary>
        public const string SequenceFileID = "SequenceFileID";
        #endregion

        #region LayerInfo

        /// <summary>
        /// LayerInfoIDを記述します。
        /// </summary>
        public const string LayerInfoID = "LayerInfoID";

        /// <summary>
        /// LayerMaxSizeを記述します。
        /// </summary>
        public const string LayerMaxSize = "LayerMaxSize";

        /// <summary>
        /// NumberOfLayerを記述します。
        /// </summary>
        public const string NumberOfLayer = "NumberOfLayer";

        /// <summary>
        /// BreakBeforeFileIDを記述します。
        /// </summary>
        public const string BreakBeforeFileID = "BreakBeforeFileID";

        /// <summary>
        /// IsLayerBreakPTSを記述します。
        /// </summary>
        public const string IsLayerBreakPTS = "IsLayerBreakPTS";

        /// <summary>
        /// StcIDを記述します。
        /// </summary>
        public const string StcID = "StcID";

        /// <summary>
        /// LayerBreakPTSを記述します。
        /// </summary>
        public const string LayerBreakPTS = "LayerBreakPTS";

        /// <summary>
        /// LayerBreakPTSToleranceを記述します。
        /// </summary>
        public const string LayerBreakPTSTolerance = "LayerBreakPTSTolerance";

        /// <summary>
        /// MetadataMirrorFileIDを記述します。
        /// </summary>
        public const string MetadataMirrorFileID = "MetadataMirrorFileID";
        #endregion

        /// <summary>
        /// DiscTypeを記述します。
        /// </summary>
        public const string DiscType = "DiscType";

        #region LayoutUpdateInfo

        /// <summary>
        /// LayoutInfoIDを記述します。
        /// </summary>
        public const string LayoutInfoID = "LayoutInfoID";

        /// <summary>
        /// VolumeInfoを記述します。
        /// </summary>
        public const string VolumeInfo = "VolumeInfo";

        /// <summary>
        /// LayerInfoを記述します。
        /// </summary>
        public const string LayerInfo = "LayerInfo";

        /// <summary>
        /// FileEntryListInfoを記述します。
        /// </summary>
        public const string FileEntryListInfo = "FileEntryListInfo";

        /// <summary>
        /// VirtualPackageInfoを記述します。
        /// </summary>
        public const string VirtualPackageInfo = "VirtualPackageInfo";

        /// <summary>
        /// InterleaveGroupingInfoを記述します。
        /// </summary>
        public const string InterleaveGroupingInfo = "InterleaveGroupingInfo";

        /// <summary>
        /// CpInfoを記述します。
        /// </summary>
        public const string CPInfo = "CPInfo";
        #endregion

        #region CpInfo

        /// <summary>
        /// CpInfoIDを記述します。
        /// </summary>
        public const string CpInfoID = "CpInfoID";

        /// <summary>
        /// IsCpCmfを記述します。
        /// </summary>
        public const string IsCpCmf = "IsCpCmf";

        /// <summary>
        /// CptblVerを記述します。
        /// </summary>
        public const string CptblVer = "CptblVer";

        /// <summary>
        /// CpModeを記述します。
        /// </summary>
        public const string CpMode = "CpMode";

        /// <summary>
        /// Pmsnを記述します。
        /// </summary>
        public const string Pmsn = "Pmsn";

        /// <summary>
        /// CpsUnitNoを記述します。
        /// </summary>
        public const string CpsUnitNo = "CpsUnitNo";

        /// <summary>
        /// SegmentNoを記述します。
        /// </summary>
        public const string SegmentNo = "SegmentNo";

        /// <summary>
        /// VariationNoを記述します。
        /// </summary>
        public const string VariationNo = "VariationNo";
        #endregion

        #region CpsFileEntries

        /// <summary>
        /// ContentsFileID列の名前を記述します。
        /// </summary>
        public const string ContentsFileID = "ContentsFileID";
        #endregion

        /// <summary>
        /// Command列の名前を記述します。
        /// </summary>
        public const string Command = "Command";

        /// <summary>
        /// Number列の名前を記述します。
        /// </summary>
        public const string Number = "Number";

        /// <summary>
        /// Psr列の名前を記述します。
        /// </summary>
        public const string Psr = "Psr";

        /// <summary>
        /// Gpr列の名前を記述します。
        /// </summary>
        public const string Gpr = "Gpr";

        /// <summary>
        /// CPSUnitKeyFileを記述します。
        /// </summary>
        public const string CPSUnitKeyFile = "CPSUnitKeyFile";

        /// <summary>
        /// ManagedCopyManifestFileを記述します。
        /// </summary>
        public const string ManagedCopyManifestFile = "ManagedCopyManifestFile";

        /// <summary>
        /// ContentRevocationListFileSizeを記述します。
        /// </summary>
        public const string ContentRevocationListFileSize = "ContentRevocationListFileSize";

        /// <summary>
        /// MediaKeyBlockRoFileSizeを記述します。
        /// </summary>
        public const string MediaKeyBlockRoFileSize = "MediaKeyBlockRoFileSize";

        /// <summary>
        /// MediaKeyBlockRwFileSizeを記述します。
        /// </summary>
        public const string MediaKeyBlockRwFileSize = "MediaKeyBlockRwFileSize";

        /// <summary>
        /// SequenceKeyBlockFileSizeを記述します。
        /// </summary>
        public const string SequenceKeyBlockFileSize = "SequenceKeyBlockFileSize";

        /// <summary>
        /// ContentIDを記述します。
        /// </summary>
        public const string ContentID = "ContentID";

        /// <summary>
        /// TotalNumberOfLayersを記述します。
        /// </summary>
        public const string TotalNumberOfLayers = "TotalNumberOfLayers";

        /// <summary>
        /// SkbNumberを記述します。
        /// </summary>
        public const string SkbNumber = "SkbNumber";

        /// <summary>
        /// IsCreateManagedCopyManifestFileを記述します。
        /// </summary>
        public const string IsCreateManagedCopyManifestFile = "IsCreateManagedCopyManifestFile";

        /// <summary>
        /// TotalNumberOfHashUnitsを記述します。
        /// </summary>
        public const string TotalNumberofHashUnits = "TotalNumberofHashUnits";

        /// <summary>
        /// TotalNumberofLayersを記述します。
        /// </summary>
        public const string TotalNumberofLayers = "TotalNumberofLayers";

        /// <summary>
        /// LayerNumberを記述します。
        /// </summary>
        public const string LayerNumber = "LayerNumber";

        /// <summary>
        /// NumberofDigestsを記述します。
        /// </summary>
        public const string NumberofDigests = "NumberofDigests";

        /// <summary>
        /// ApplicantIDを記述します。
        /// </summary>
        public const string ApplicantID = "ApplicantID";

        /// <summary>
        /// ContentSequenceNumberを記述します。
        /// </summary>
        public const string ContentSequenceNumber = "ContentSequenceNumber";

        /// <summary>
        /// MinimumCRLVersionを記述します。
        /// </summary>
        public const string MinimumCRLVersion = "MinimumCRLVersion";

        /// <summary>
        /// LengthFormatSpecificSectionを記述します。
        /// </summary>
        public const string LengthFormatSpecificSection = "LengthFormatSpecificSection";

        /// <summary>
        /// UnitkeyBlockStartAddressを記述します。
        /// </summary>
        public const string UnitkeyBlockStartAddress = "UnitkeyBlockStartAddress";

        /// <summary>
        /// UseSKBFlagを記述します。
        /// </summary>
        public const string UseSKBFlag = "UseSKBFlag";

        /// <summary>
        /// Column name used with the CPS unit usage data that follows.
        /// </summary>
        public const string TitleList = "TitleList";

        /// <summary>
        /// Column name used with the CPS unit usage data, next to TitleList.
        /// </summary>
        public const string ClipList = "ClipList";

        /// <summary>
        /// CPSUnitUsageFileを記述します。
        /// </summary>
        public const string CPSUnitUsageFile = "CPSUnitUsageFile";

        /// <summary>
        /// UpdateFlagを記述します。
        /// </summary>
        public const string UpdateFlag = "UpdateFlag";

        /// <summary>
        /// EncriptedFlagを記述します。
        /// </summary>
        public const string EncriptedFlag = "EncriptedFlag";

        /// <summary>
        /// NumberOfPrimaryCCILoopsを記述します。
        /// </summary>
        public const string NumberOfPrimaryCCILoops = "NumberOfPrimaryCCILoops";

        /// <summary>
        /// NumberOfSecondaryCCILoopsを記述します。
        /// </summary>
        public const string NumberOfSecondaryCCILoops = "NumberOfSecondaryCCILoops";

        /// <summary>
        /// CCIAndOtherInfoTypeを記述します。
        /// </summary>
        public const string CCIAndOtherInfoType = "CCIAndOtherInfoType";

        /// <summary>
        /// CCIAndOtherInfoVersionを記述します。
        /// </summary>
        public const string CCIAndOtherInfoVersion = "CCIAndOtherInfoVersion";

        /// <summary>
        /// CCIAndOtherInfoDataLengthを記述します。
        /// </summary>
        public const string CCIAndOtherInfoDataLength = "CCIAndOtherInfoDataLength";

        /// <summary>
        /// DigitalOnlyTokenを記述します。
        /// </summary>
        public const string DigitalOnlyToken = "DigitalOnlyToken";

        /// <summary>
        /// UniqueIDを記述します。
        /// </summary>
        public const string UniqueID = "UniqueID";

        /// <summary>
        /// RegionCodeを記述します。
        /// </summary>
        public const string RegionCode = "RegionCode";

        #region FileRecord    
        /// <summary>
        /// Sizeを定義。
        /// </summary>
        public const string Size = "Size";

        /// <summary>
        /// CreationTimeUtcを定義。
        /// </summary>
        public const string CreationTimeUtc = "CreationTimeUtc";

        /// <summary>
        /// LastWriteTimeUtcを定義。
        /// </summary>
        public const string LastWriteTimeUtc = "LastWriteTimeUtc";

        /// <summary>
        ///  Checksumを定義。 
        /// </summary>
        public const string Checksum = "Checksum";

        /// <summary>
        ///  Unlinkedを定義。 
        /// </summary>
        public const string Unlinked = "Unlinked";
        #endregion
        #endregion
        #endregion
    }
}
