/*
 * Builds the static AnalyzeTable members of ProjectReader once, when the type is initialized. Each
 * brace block fills a rectangular object array whose rows pair a key string, written as it stands
 * in the source data, with the name of a setter method. It then hands that array and a target type
 * to the AnalyzeTable constructor and stores the result in a static member. The blocks share no
 * state because every local array lives in a brace scope of its own, so reordering the blocks
 * changes only the order of construction. Several types get more than one table, among them
 * DbComposition, DbButton, DbAudioDDLossless and DbPlayItemStreamInfo, so each of those types is
 * served by several separate key sets.
 */
using System;
using QuareTor.Common;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// プロジェクト情報ファイルの読込み処理
	/// </summary>
	public partial class ProjectReader
	{

		#region 実行処理

		/// <summary>
		/// The runtime runs this constructor once, before the first instance of ProjectReader is
		/// created and before any static member is touched, so the tables exist before any other
		/// member of the class runs. It takes no input, and every table depends only on the
		/// literals below. If an AnalyzeTable constructor throws here, the runtime wraps the
		/// exception in a TypeInitializationException. Every later use of ProjectReader in that
		/// application domain then throws again, with no retry, so a bad row breaks the whole class
		/// rather than one table.
		/// </summary>
		static ProjectReader()
		{
			{
				// Each row must hold exactly two entries, because a rectangular array demands
				// equal row lengths and the compiler rejects a row of one or three. Entry [i,0] is
				// the key and [i,1] is the method name. Here GetLength(0) is 4. The keys in this
				// table are lowercase with underscores, while the next table uses PascalCase. Keys
				// follow no single style across tables, so they cannot be derived from the setter
				// names and have to be written out as they stand.
				object[,] oISRCColumnMappingArray = {
                                                        {"country_code", "SetCountryCode"},
                                                        {"copyright_holder", "SetCopyrightHolder"},
                                                        {"recoding_year", "SetRecodingYear"},
                                                        {"recoding_number", "SetRecodingNumber"}
                                                    };
				// The method names travel as plain strings, so the compiler does not check them
				// against DbIsrc. A setter renamed on a target type has to be renamed in its array
				// by hand, and the same holds for every table below.
				ProjectReader.ISRCAnalyzeTable = new AnalyzeTable(typeof(DbIsrc), oISRCColumnMappingArray);
			}
			{
				// Twelve rows. Key and setter differ in case here, as BDROMVersion against
				// SetBdRomVersion shows, so a setter name is not simply the key with Set in front
				// of it.
				object[,] oProjectInfoColumnMappingArray = {
                                                            {"ApplicationVersion", "SetApplicationVersion"},
                                                            {"BDROMVersion", "SetBdRomVersion"},
                                                            {"ProjectName", "SetProjectName"},
                                                            {"DiscTitleName", "SetDiscTitleName"},
                                                            {"ContentsOwner", "SetContentsOwner"},
                                                            {"DiscNumber", "SetDiscNumber"},
                                                            {"ManufacturerName", "SetManufacturerName"},
                                                            {"AuthorName", "SetAuthorName"},
                                                            {"OutputPath", "SetOutputPath"},
                                                            {"EncodePath", "SetEncodePath"},
                                                            {"SimulatePath", "SetSimulatePath"},
                                                            {"LanguageCode","SetLanguageCode" }
                                                           };
				ProjectReader.ProjectInfoAnalyzeTable = new AnalyzeTable(typeof(ProjectDesc), oProjectInfoColumnMappingArray);
			}
			{
				// Four rows. The TextST graphics parameter table below repeats these same four
				// pairs and adds one more. The two arrays are separate literals, so a change to a
				// shared key or setter has to be made in both.
				object[,] oGraphParamInfoColumnMappingArray = {
                                                                {"HorizontalSize", "SetHorizontalSize"},
                                                                {"VerticalSize", "SetVerticalSize"},
                                                                {"VideoFrameRate", "SetVideoFrameRate"},
                                                                {"ProgressiveInterlace", "SetProgressiveInterlace"}
                                                              };
				ProjectReader.GraphParamInfoAnalyzeTable = new AnalyzeTable(typeof(DbGraphParamInfo), oGraphParamInfoColumnMappingArray);
			}

            {
                // Five rows: the four graphics parameter pairs above plus TextSTCharactorCode.
                // That key does not match its setter SetCharactorCode after the Set prefix, so a
                // search on the setter name will not find it.
                object[,] oTextSTGraphParamInfoColumnMappingArray = {
                                                                {"HorizontalSize", "SetHorizontalSize"},
                                                                {"VerticalSize", "SetVerticalSize"},
                                                                {"VideoFrameRate", "SetVideoFrameRate"},
                                                                {"ProgressiveInterlace", "SetProgressiveInterlace"},
                                                                {"TextSTCharactorCode", "SetCharactorCode"}
                                                              };
                ProjectReader.TextSTGraphParamInfoAnalyzeTable = new AnalyzeTable(typeof(DbTextSTGraphParamInfo), oTextSTGraphParamInfoColumnMappingArray);
            }

            {
				// Fifteen rows. The first seven pairs, FilePath through IsCreateAUMap, also open
				// the Video, PG, IG and TextST tables, and the first six open StillImage, Sound
				// and Font. Every array is its own literal, so renaming one of those shared keys
				// or setters means editing each of those tables.
				object[,] oAudioColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"IsCreateAUMap", "SetIsCreateAUMap"},
                                                        {"BitRate", "SetBitRate"},
                                                        {"FrameRate", "SetFrameRate"},
                                                        {"DataStartTime", "SetDataStartTime"},
                                                        {"SamplingFrequency", "SetSamplingFrequency"},
                                                        {"NumOfChannel", "SetNumOfChannel"},
                                                        {"LanguageCode", "SetLanguageCode"},
                                                        {"Duration", "SetDuration"},
                                                        {"EsFilePath", "SetEsFilePath"}
                                                     };

				ProjectReader.AudioAnalyzeTable = new AnalyzeTable(typeof(DbAudio), oAudioColumnMappingArray);
			}
			{
				// Two rows. The codec tables that follow, Wave, Ac3, DDPlus, Dts, DDLossless and
				// DtsHD, hold only codec fields and none of the seven file rows of the audio
				// table. Each of the six names a different target type.
				object[,] oAudioWaveColumnMappingArray = {
                                                            {"BitsPerSample", "SetBitsPerSample"},
                                                            {"ChannelAssignment", "SetChannelAssignment"}
                                                         };
				ProjectReader.AudioWaveAnalyzeTable = new AnalyzeTable(typeof(DbAudioWave), oAudioWaveColumnMappingArray);
			}
            {
                // Sixteen rows. These keys are lowercase and mostly carry underscores, while the
                // setters are PascalCase. For example, sample_rate_code reaches SetSampleRateCode
                // and full_svc reaches SetFullSvc.
                object[,] oAudioAc3ColumnMappingArray = {
                                                            {"sample_rate_code", "SetSampleRateCode"},
                                                            {"acmod", "SetAcmod"},
                                                            {"bsid", "SetBsid"},
                                                            {"bit_rate_code", "SetBitRateCode"},
                                                            {"bsmod", "SetBsmod"},
                                                            {"full_svc", "SetFullSvc"},
                                                            {"dsurmod", "SetDsurmod"},
                                                            {"lfeon", "SetLfeon"},
                                                            {"langcod", "SetLangcod"},
                                                            {"langcod2", "SetLangcod2"},
                                                            {"frame_size_code", "SetFrameSizeCode"},
                                                            {"numchannels", "SetNumchannels"},
                                                            {"mainid", "SetMainid"},
                                                            {"asvcflag", "SetAsvcflags"},
                                                            {"textcode", "SetTextCode"},
                                                            {"text", "SetText"}
                                                         };
                ProjectReader.AudioAc3AnalyzeTable = new AnalyzeTable(typeof(DbAudioAc3), oAudioAc3ColumnMappingArray);
            }
            {
                // Three rows; each key starts with Sub, and each setter keeps that prefix after
                // Set.
                object[,] oAudioDDPlusColumnMappingArray = {
                                                            {"SubFrameSize", "SetSubFrameSize"},
                                                            {"SubAcmod", "SetSubAcmod"},
                                                            {"SubChannelMap", "SetSubChannelMap"}
                                                        };
                ProjectReader.AudioDDPlusAnalyzeTable = new AnalyzeTable(typeof(DbAudioDDPlus), oAudioDDPlusColumnMappingArray);
            }

            {
                // Seven rows. The last four keys carry CoreEXT, and their setters keep it in
                // capitals.
                object[,] oAudioDtsColumnMappingArray = {
                                                            {"NumberOfPCMSampleBlocks", "SetNumberOfPCMSampleBlocks"},
                                                            {"ChannelArrangement","SetChannelArrangement"},
                                                            {"LowFrequencyEffectsFlag", "SetLowFrequencyEffectsFlag"},
                                                            {"IsUsedCoreEXTAudio", "SetIsUsedCoreEXTAudio"},
                                                            {"CoreEXTAudioType", "SetCoreEXTAudioType"},
                                                            {"CoreEXTChannelArrangement", "SetCoreEXTChannelArrangement"},
                                                            {"CoreEXTSamplingFrequency", "SetCoreEXTSamplingFrequency"}
                                                        };
                ProjectReader.AudioDtsAnalyzeTable = new AnalyzeTable(typeof(DbAudioDts), oAudioDtsColumnMappingArray);
            }

            {
                // Three rows. The key SubNumberOfSubStreams and the setter SetSubNumberOfSubStream
                // differ in their last letter, another case where the setter string has to be
                // copied as it stands rather than built from the key.
                object[,] oAudioDDLosslessColumnMappingArray = {
                                                            {"SubSamplingFrequencyCode", "SetSubSamplingFrequencyCode"},
                                                            {"SubNumberOfSubStreams", "SetSubNumberOfSubStream"},
                                                            {"SubChannelAssignmentCode", "SetSubChannelAssignmentCode"}
                                                        };
                ProjectReader.AudioDDLosslessAnalyzeTable = new AnalyzeTable(typeof(DbAudioDDLossless), oAudioDDLosslessColumnMappingArray);
            }

            {
                // One row, and its target is DbAudioDDLossless again, so that type is read through
                // two tables with disjoint keys. The method name starts with Add rather than Set;
                // here it is just another string in the second column.
                object[,] oAudioSubMLPFilePathColumnMappingArray = {
                                                            {"SubMLPFilePath", "AddSubMLPFilePath"}
                                                        };
                ProjectReader.AudioSubMLPFilePathAnalyzeTable = new AnalyzeTable(typeof(DbAudioDDLossless), oAudioSubMLPFilePathColumnMappingArray);
            }

            {
                // Five rows. Two keys end in digits, ExtensionAssignment1 and
                // ExtensionAssignment2, and each has a setter of its own.
                object[,] oAudioDtsHDColumnMappingArray = {
                                                            {"ExSamplingFrequency", "SetExSamplingFrequency"},
                                                            {"ExNumberOfChannels", "SetExNumberOfChannels"},
                                                            {"ExChannelArrangement", "SetExChannelArrangement"},
                                                            {"ExtensionAssignment1", "SetExtensionAssignment1"},
                                                            {"ExtensionAssignment2", "SetExtensionAssignment2"}
                                                        };
                ProjectReader.AudioDtsHDAnalyzeTable = new AnalyzeTable(typeof(DbAudioDtsHD), oAudioDtsHDColumnMappingArray);
            }

            {
				// Twenty rows: the seven file pairs, then the video fields. Abbreviations in keys
				// change case in setters, as MUIFile becomes SetMuiFile and CCDataFilePath becomes
				// SetCcDataFilePath. The key bClosedCaptionInsertFlg starts in lowercase while its
				// setter is SetBClosedCaptionInsertFlg.
				object[,] oVideoColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"IsCreateAUMap", "SetIsCreateAUMap"},
                                                        {"VideoFormat", "SetVideoFormat"},
                                                        {"HorizontalSize", "SetHorizontalSize"},
                                                        {"VerticalSize", "SetVerticalSize"},
                                                        {"NumOfFrames", "SetNumOfFrames"},
                                                        {"IsDropFrames", "SetIsDropFrames"},
                                                        {"AspectRatio", "SetAspectRatio"},
                                                        {"BitRate", "SetBitRate"},
                                                        {"FrameRate", "SetFrameRate"},
                                                        {"MUIFile", "SetMuiFile"},
                                                        {"bClosedCaptionInsertFlg", "SetBClosedCaptionInsertFlg"},
                                                        {"CCDataFilePath", "SetCcDataFilePath"},
                                                        {"VideoType", "SetVideoType"},
                                                        {"MultiEsFlag", "SetMultiEsFlag"}
                                                     };
                ProjectReader.VideoAnalyzeTable = new AnalyzeTable(typeof(DbVideo), oVideoColumnMappingArray);
            }
            {
                // Six rows. The key line21Number ends in Number while its setter SetLine21Field
                // ends in Field, so a text search for one will not find the other.
                object[,] oClosedCaptionColumnMappingArray = {
                                                        {"Language", "SetLanguage"},
                                                        {"CCType", "SetCcType"},
                                                        {"line21Number", "SetLine21Field"},
                                                        {"CaptionServiceNumber", "SetCaptionServiceNumber"},
                                                        {"EasyReader", "SetEasyReader"},
                                                        {"WideAspectRatio", "SetWideAspectRatio"}
                                                     };
                ProjectReader.ClosedCaptionAnalyzeTable = new AnalyzeTable(typeof(ClosedCaption), oClosedCaptionColumnMappingArray);
            }
            {
				// Four rows. VBVBufferSize reaches SetVbvBufferSize, and bProgressiveSequence
				// reaches SetBProgressiveSequence, with the leading letter raised to a capital.
				object[,] oMpeg2ColumnMappingArray = {
                                                        {"ProfileAndLevel", "SetProfileAndLevel"},
                                                        {"VBVBufferSize", "SetVbvBufferSize"},
                                                        {"bProgressiveSequence", "SetBProgressiveSequence"},
                                                        {"LocalHeader", "SetLocalHeader"}
                                                     };
                ProjectReader.Mpeg2AnalyzeTable = new AnalyzeTable(typeof(DbMpeg2), oMpeg2ColumnMappingArray);
			}

            {
                // Twelve rows. Unlike most tables, each key here appears unchanged after Set in
                // its setter, underscores included, as Pic_width_in_mbs_minus1 becomes
                // SetPic_width_in_mbs_minus1.
                object[,] oMpeg4AvcColumnMappingArray = {
                                                        {"ProfileIdc", "SetProfileIdc"},
                                                        {"LevelIdc", "SetLevelIdc"},
                                                        {"FrameMbsOnlyFlag", "SetFrameMbsOnlyFlag"},
                                                        {"LongGOP", "SetLongGOP"},
                                                        {"IsContain3_2PullDown", "SetIsContain3_2PullDown"},
                                                        {"Pic_width_in_mbs_minus1", "SetPic_width_in_mbs_minus1"},
                                                        {"Pic_height_in_map_units_minus1", "SetPic_height_in_map_units_minus1"},
                                                        {"Aspect_ratio_idc", "SetAspect_ratio_idc"},
                                                        {"Entropy_coding_mode_flag", "SetEntropy_coding_mode_flag"},
                                                        {"Bit_rate_scale", "SetBit_rate_scale"},
                                                        {"Cpb_size_scale", "SetCpb_size_scale"},
                                                        {"Cpb_size", "SetCpb_size"}
                                                     };
                ProjectReader.Mpeg4AvcAnalyzeTable = new AnalyzeTable(typeof(DbMpeg4Avc), oMpeg4AvcColumnMappingArray);
            }

            {
                // Eight rows. ProfileIDC and LevelIDC reach SetProfileIdc and SetLevelIdc, the
                // same setter strings the Mpeg4Avc table reaches from ProfileIdc and LevelIdc. The
                // keys differ only in case and belong to different target types, so each table
                // keeps its own spelling.
                object[,] oAvcVideoDescriptorColumnMappingArray = {
                                                        {"ProfileIDC", "SetProfileIdc"},
                                                        {"LevelIDC", "SetLevelIdc"},
                                                        {"ConstraintSet0Flag", "SetConstraintSet0Flag"},
                                                        {"ConstraintSet1Flag", "SetConstraintSet1Flag"},
                                                        {"ConstraintSet2Flag", "SetConstraintSet2Flag"},
                                                        {"AVCCompatibleFlags", "SetAvcCompatibleFlags"},
                                                        {"AVCStillPresent", "SetAvcStillPresent"},
                                                        {"AVD24HourPictureFlag", "SetAvc24HourPictureFlag"}
                                                     };

                // This block builds two tables, the only block here that does, so its two local
                // arrays need distinct names. The second array follows in the same scope.
                ProjectReader.AvcVideoDescriptorAnalyzeTable = new AnalyzeTable(typeof(AvcVideoDescriptor), oAvcVideoDescriptorColumnMappingArray);

                // Nine rows. Three keys begin with an underscore that their setters drop:
                // _90kHzFlag becomes Set90kHzFlag, _N becomes SetN and _K becomes SetK.
                object[,] oAvcTimingAndHrdDescriptorColumnMappingArray = {
                                                        {"HRDManagementValidFlag", "SetHrdManagementValidFlag"},
                                                        {"PictureAndTimingInfoPreset", "SetPictureAndTimingInfoPreset"},
                                                        {"_90kHzFlag", "Set90kHzFlag"},
                                                        {"_N", "SetN"},
                                                        {"_K", "SetK"},
                                                        {"NumUnitsInTick", "SetNumUnitsInTick"},
                                                        {"FixedFrameRateFlag", "SetFixedFrameRateFlag"},
                                                        {"TemporalPOCFlag", "SetTemporalPocFlag"},
                                                        {"PictureToDisplayConversionFlag", "SetPictureToDisplayConversionFlag"}
                                                     };

                ProjectReader.AvcTimingAndHrdDescriptorAnalyzeTable = new AnalyzeTable(typeof(AvcTimingAndHrdDescriptor), oAvcTimingAndHrdDescriptorColumnMappingArray);
            }
            {
                // Ten rows. AspectRatio reaches SetAspectRatioVC1 here but SetAspectRatio in the
                // video table, so a key has meaning only together with the table it sits in.
                object[,] oVC1ColumnMappingArray = {
                                                        {"Profile", "SetProfile"},
                                                        {"Level", "SetLevel"},
                                                        {"LongEPS", "SetLongEPS"},
                                                        {"AspectRatio", "SetAspectRatioVC1"},
                                                        {"MaxCodecHeight", "SetMaxCodecHeight"},
                                                        {"MaxCodecWidth", "SetMaxCodecWidth"},
                                                        {"FrameRateNR", "SetFrameRateNR"},
                                                        {"FrameRateDR", "SetFrameRateDR"},
                                                        {"Interlace", "SetInterlace"},
                                                        {"BufferSize", "SetBufferSize"}
                                                     };
                ProjectReader.VC1AnalyzeTable = new AnalyzeTable(typeof(DbVC1), oVC1ColumnMappingArray);
            }
            {
				// Nineteen rows. The first fifteen, FilePath through APInterval, match the first
				// fifteen of the IG table. The first fourteen, through ImportFilePath, match the
				// first fourteen of the TextST table. The last four appear in neither of those.
				// The blank line before the closing brace adds no row.
				object[,] oPGColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"IsCreateAUMap", "SetIsCreateAUMap"},
                                                        {"MUIFile", "SetMuiFile"},
                                                        {"LanguageCode", "SetLanguageCode"},
                                                        {"VideoWidth", "SetVideoWidth"},
                                                        {"VideoHeight", "SetVideoHeight"},
                                                        {"VideoFrameRate", "SetVideoFrameRate"},
                                                        {"VideoDrop", "SetVideoDrop"},
                                                        {"ImportFilePath", "SetImportFilePath"},
                                                        {"APInterval", "SetAPInterval"},
                                                        {"FirstEpochCompositionState", "SetFirstEpochCompositionState"},
                                                        {"NonDisplayChildrenFlag", "SetNonDisplayChildrenFlag"},
                                                        {"StartTime", "SetStartTime"},
                                                        {"EndTime", "SetEndTime"}

                                                        };
                ProjectReader.PGAnalyzeTable = new AnalyzeTable(typeof(DbPresentationGraphics), oPGColumnMappingArray);
			}
            {
                // Sixteen rows: the fifteen pairs shared with PG plus BitRateAdjustment.
                object[,] oIGColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"IsCreateAUMap", "SetIsCreateAUMap"},
                                                        {"MUIFile", "SetMuiFile"},
                                                        {"LanguageCode", "SetLanguageCode"},
                                                        {"VideoWidth", "SetVideoWidth"},
                                                        {"VideoHeight", "SetVideoHeight"},
                                                        {"VideoFrameRate", "SetVideoFrameRate"},
                                                        {"VideoDrop", "SetVideoDrop"},
                                                        {"ImportFilePath", "SetImportFilePath"},
                                                        {"APInterval", "SetAPInterval"},
                                                        {"BitRateAdjustment", "SetBitRateAdjustment"}

                                                        };
                ProjectReader.IGAnalyzeTable = new AnalyzeTable(typeof(DbInteractiveGraphics), oIGColumnMappingArray);
            }
            {
				// Sixteen rows: the fourteen pairs shared with PG and IG, then DialogStyleIDRef
				// and CharactorCode. It has no APInterval row.
				object[,] oTextSTColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"IsCreateAUMap", "SetIsCreateAUMap"},
                                                        {"MUIFile", "SetMuiFile"},
                                                        {"LanguageCode", "SetLanguageCode"},
                                                        {"VideoWidth", "SetVideoWidth"},
                                                        {"VideoHeight", "SetVideoHeight"},
                                                        {"VideoFrameRate", "SetVideoFrameRate"},
                                                        {"VideoDrop", "SetVideoDrop"},
                                                        {"ImportFilePath", "SetImportFilePath"},
                                                        {"DialogStyleIDRef", "SetDialogStyleIdRef"},
                                                        {"CharactorCode", "SetCharactorCode"}

                                                        };
                ProjectReader.TextSTAnalyzeTable = new AnalyzeTable(typeof(DbTextSubtitle), oTextSTColumnMappingArray);
			}
			{
				// Nine rows. The six file pairs appear without IsCreateAUMap, as in the Sound and
				// Font tables, followed by the image fields.
				object[,] oStillImageColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"ImageWidth", "SetImageWidth"},
                                                        {"ImageHeight", "SetImageHeight"},
                                                        {"Hash", "SetHash"}
                                                     };
				ProjectReader.StillImageAnalyzeTable = new AnalyzeTable(typeof(DbStillImage), oStillImageColumnMappingArray);
			}
			{
				// Eleven rows: six file pairs and five audio fields. One of them is BitsPerSample,
				// a key the AudioWave table maps to the same setter string on a different type.
				object[,] oSoundColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"Channel", "SetChannel"},
                                                        {"SamplingRate", "SetSamplingRate"},
                                                        {"BitsPerSample", "SetBitsPerSample"},
                                                        {"DataOffset", "SetDataOffset"},
                                                        {"DataSize", "SetDataSize"}
                                                     };
				ProjectReader.SoundAnalyzeTable = new AnalyzeTable(typeof(DbSound), oSoundColumnMappingArray);
			}
			{
				// Eight rows: six file pairs plus FontName and FontFileNameID, the latter reaching
				// SetFontFileNameId.
				object[,] oFontColumnMappingArray = {
                                                        {"FilePath", "SetFilePath"},
                                                        {"Name", "SetName"},
                                                        {"ParentFolderID", "SetParentFolderId"},
                                                        {"IsVirtual", "SetIsVirtual"},
                                                        {"FileSize", "SetFileSize"},
                                                        {"FileTime", "SetFileTime"},
                                                        {"FontName", "SetFontName"},
                                                        {"FontFileNameID", "SetFontFileNameId"}
                                                     };
				ProjectReader.FontAnalyzeTable = new AnalyzeTable(typeof(DbFont), oFontColumnMappingArray);
			}
			{
				// Five rows: Name, ParentObjectID, IsVirtual, CreateDateTime and UpdateDateTime.
				// These same five pairs open nineteen later tables, the first PGEpoch and the last
				// RegionSubtitle. They use ParentObjectID where the file tables use
				// ParentFolderID, so the two header sets cannot be swapped.
				object[,] oIGEpochColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"}
													 };
				ProjectReader.IGEpochAnalyzeTable = new AnalyzeTable(typeof(DbIgEpoch), oIGEpochColumnMappingArray);
			}
			{
				// The same five rows as the IG epoch table; only the target type DbPgEpoch
				// differs.
				object[,] oPGEpochColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"}
													 };
				ProjectReader.PGEpochAnalyzeTable = new AnalyzeTable(typeof(DbPgEpoch), oPGEpochColumnMappingArray);
			}
			{
				// Ten rows: the common five, then the display set fields. UserTimeOutDuration
				// reaches SetUserTimeoutDuration, losing one inner capital, and PTS reaches
				// SetPts.
				object[,] oIGDisplaySetColumnMappingArray = {
														{"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"StreamModel", "SetStreamModel"},
														{"UserInterfaceModel", "SetUserInterfaceModel"},
														{"UserTimeOutDuration", "SetUserTimeoutDuration"},
														{"EpochFlag", "SetEpochFlag"},
														{"PTS", "SetPts"}
													 };
				ProjectReader.IGDisplaySetAnalyzeTable = new AnalyzeTable(typeof(DbIgDisplaySet), oIGDisplaySetColumnMappingArray);
			}
			{
				// Nine rows. PaletteIDRef reaches SetPalletIdRef, the setter spelling that IGPage,
				// Effect and DialogStyle also use. DialogPresentation maps the same key to
				// SetPaletteIdRef.
				object[,] oPGDisplaySetColumnMappingArray = {
														{"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"PaletteUpdateFlag", "SetPaletteUpdateFlag"},
														{"PaletteIDRef", "SetPalletIdRef"},
														{"PageIDRef", "SetPageIdRef"},
														{"EpochFlag", "SetEpochFlag"}
													 };
				ProjectReader.PGDisplaySetAnalyzeTable = new AnalyzeTable(typeof(DbPgDisplaySet), oPGDisplaySetColumnMappingArray);
			}
			{
				// Three rows and no common header. The key SetPTS already begins with Set, so its
				// setter string is SetSetPts.
				object[,] oBackColorInfoColumnMappingArray = {
                                                        {"ImageRef", "SetImageRef"},
														{"VideoRef", "SetVideoRef"},
														{"SetPTS", "SetSetPts"}
													 };
				ProjectReader.BackColorInfoAnalyzeTable = new AnalyzeTable(typeof(DbBackColorInfo), oBackColorInfoColumnMappingArray);
			}
			{
				// Fifteen rows: the common five and ten page fields. UOMaskTableIDRef reaches
				// SetUoMaskTableId, the setter that AppInfoPlayList and PlayItem reach from
				// UO_mask_table_id_ref.
				object[,] oIGPageColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"PageID", "SetPageId"},
														{"PageVersionNumber", "SetPageVersionNumber"},
														{"UOMaskTableIDRef", "SetUoMaskTableId"},
														{"InEffectIDRef", "SetInEffectIdRef"},
														{"OutEffectIDRef", "SetOutEffectIdRef"},
														{"AnimationFrameRateCode", "SetAnimationFrameRateCode"},
														{"DefaultSelectedButtonIDRef", "SetDefaultSelectedButtonIdRef"},
														{"DefaultActivatedButtonState", "SetDefaultActivatedButtonState"},
														{"DefaultActivatedButtonIDRef", "SetDefaultActivatedButtonIdRef"},
														{"PaletteIDRef", "SetPalletIdRef"}
													 };
				ProjectReader.IGPageAnalyzeTable = new AnalyzeTable(typeof(DbIgPage), oIGPageColumnMappingArray);
			}
			{
				// Seven rows: the common five plus StartTime and EndTime, the same two pairs that
				// close the PG table.
				object[,] oPGPageColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"StartTime", "SetStartTime"},
														{"EndTime", "SetEndTime"}
													 };
				ProjectReader.PGPageAnalyzeTable = new AnalyzeTable(typeof(DbPgPage), oPGPageColumnMappingArray);
			}
			{
				// Five rows, the bare common header. The Window table below is identical apart
				// from its target type.
				object[,] oEffectSequenceColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"}
													 };
				ProjectReader.EffectSequenceAnalyzeTable = new AnalyzeTable(typeof(DbEffectSequence), oEffectSequenceColumnMappingArray);
			}
			{
				// Five rows. Window geometry is read separately through the AWindow table, whose
				// target DbAWindow is a different type from DbWindow.
				object[,] oWindowColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"}
													 };
				ProjectReader.WindowAnalyzeTable = new AnalyzeTable(typeof(DbWindow), oWindowColumnMappingArray);
			}
			{
				// Five rows. Apart from WindowID, each setter inserts Window after Set, so
				// HorizontalPos reaches SetWindowHorizontalPos here but SetHorizontalPosition in
				// the Cropping table.
				object[,] oAWindowColumnMappingArray = {
                                                        {"WindowID", "SetWindowId"},
														{"HorizontalPos", "SetWindowHorizontalPos"},
														{"VarticalPos", "SetWindowVarticalPos"},
														{"Width", "SetWindowWidth"},
														{"Height", "SetWindowHeight"}
													 };
				ProjectReader.AWindowAnalyzeTable = new AnalyzeTable(typeof(DbAWindow), oAWindowColumnMappingArray);
			}
			{
				// Seven rows. Duration reaches SetEffectDuration here, whereas the audio, PLMark
				// and StreamTimeInfo tables map Duration or duration to SetDuration.
				object[,] oEffectColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"Duration", "SetEffectDuration"},
														{"PaletteIDRef", "SetPalletIdRef"}
													 };
				ProjectReader.EffectAnalyzeTable = new AnalyzeTable(typeof(DbEffect), oEffectColumnMappingArray);
			}
			{
				// Nine rows, the first of three tables built for DbComposition. The other two,
				// CompositionInfo and Cropping, hold the position and cropping keys, so
				// DbComposition is served by three separate key sets.
				object[,] oCompositionColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"ObjectIDRef", "SetObjectIdRef"},
														{"WindowIDRef", "SetWindowIdRef"},
														{"CroppingFlag", "SetCroppingFlag"},
														{"ForcedOnFlag", "SetForcedOnFlag"}
													 };
				ProjectReader.CompositionAnalyzeTable = new AnalyzeTable(typeof(DbComposition), oCompositionColumnMappingArray);
			}
			{
				// Two rows. HorizontalPosition reaches SetObjectHorizontalPosition here. The
				// Cropping table, also built for DbComposition, sends HorizontalPos to
				// SetHorizontalPosition. The setter a position value reaches therefore depends on
				// the table, not on the target type.
				object[,] oCompositionInfoColumnMappingArray = {
														{"HorizontalPosition", "SetObjectHorizontalPosition"},
														{"VerticalPosition", "SetObjectVerticalPosition"}
													 };
				ProjectReader.CompositionInfoAnalyzeTable = new AnalyzeTable(typeof(DbComposition), oCompositionInfoColumnMappingArray);
			}
			{
				// Four rows with the short keys HorizontalPos and VerticalPos, unlike the
				// HorizontalPosition and VerticalPosition keys of the table above.
				object[,] oCroppingColumnMappingArray = {
														{"HorizontalPos", "SetHorizontalPosition"},
														{"VerticalPos", "SetVerticalPosition"},
														{"Width", "SetWidth"},
														{"Height", "SetHeight"}
													 };
				ProjectReader.CroppingAnalyzeTable = new AnalyzeTable(typeof(DbComposition), oCroppingColumnMappingArray);
			}
			{
				// Eight rows. PalettesValue reaches SetPalettesValueStr, a setter name ending in
				// Str, and the TextSt palette table below uses the same pair.
				object[,] oIGPGPaletteColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"PaletteID", "SetPaletteId"},
														{"PaletteVersionNumber", "SetPaletteVersionNumber"},
														{"PalettesValue", "SetPalettesValueStr"}
													 };
				ProjectReader.IGPGPaletteAnalyzeTable = new AnalyzeTable(typeof(DbIgPgPalette), oIGPGPaletteColumnMappingArray);
			}
			{
				// Six rows: the common five and PalettesValue. Unlike the IG/PG palette table, it
				// has no PaletteID or PaletteVersionNumber row.
				object[,] oTextStPaletteColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"PalettesValue", "SetPalettesValueStr"}
													 };
				ProjectReader.TextSTPaletteAnalyzeTable = new AnalyzeTable(typeof(DbTextStPalette), oTextStPaletteColumnMappingArray);
			}
			{
				// Six rows: the common five plus DefaultValidButtonIDRef, which reaches
				// SetDefaultValidButtonIdRef.
				object[,] oBOGColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"DefaultValidButtonIDRef", "SetDefaultValidButtonIdRef"}
													 };
				ProjectReader.BOGAnalyzeTable = new AnalyzeTable(typeof(DbBog), oBOGColumnMappingArray);
			}
			{
				// Nine rows, the first of three tables built for DbButton. NumericSelectValue
				// reaches SetButtonNumericSelectValue and NavigationCommandsIDRef reaches
				// SetNaviCmdListIdRef, so these setter names share little text with their keys.
				object[,] oButtonColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"ButtonID", "SetButtonId"},
														{"NumericSelectValue", "SetButtonNumericSelectValue"},
														{"AutoActionFlag", "SetAutoActionFlag"},
														{"NavigationCommandsIDRef", "SetNaviCmdListIdRef"}
													 };
				ProjectReader.ButtonAnalyzeTable = new AnalyzeTable(typeof(DbButton), oButtonColumnMappingArray);
			}

			{
				// Two rows, again for DbButton. Setters add Button after Set, so HorizontalPos
				// reaches SetButtonHorizontalPos here, SetWindowHorizontalPos in AWindow and
				// SetHorizontalPosition in Cropping.
				object[,] oButtonPositionColumnMappingArray = {
														{"HorizontalPos", "SetButtonHorizontalPos"},
														{"VerticalPos", "SetButtonVerticalPos"}
													 };
				ProjectReader.ButtonPositionAnalyzeTable = new AnalyzeTable(typeof(DbButton), oButtonPositionColumnMappingArray);
			}
			{
				// Four rows, the third table for DbButton. Each key ends in IDRef and each setter
				// in IdRef.
				object[,] oNeighborInfoColumnMappingArray = {
														{"UpperButtonIDRef", "SetUpperButtonIdRef"},
														{"LowerButtonIDRef", "SetLowerButtonIdRef"},
														{"LeftButtonIDRef", "SetLeftButtonIdRef"},
														{"RightButtonIDRef", "SetRightButtonIdRef"}
													 };
				ProjectReader.NeighborInfoAnalyzeTable = new AnalyzeTable(typeof(DbButton), oNeighborInfoColumnMappingArray);
			}
			{
				// Seven rows. PaletteIDRef reaches SetPalletIdRef, as in the PG display set table.
				object[,] oDialogStyleColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"PlayerStyleFlag", "SetPlayerStyleFlag"},
														{"PaletteIDRef", "SetPalletIdRef"}
													 };
				ProjectReader.DialogStyleAnalyzeTable = new AnalyzeTable(typeof(DbDialogStyle), oDialogStyleColumnMappingArray);
			}
			{
				// Seven rows. The key LineSpace here reaches SetLineSpace on DbRegionStyle, while
				// the separate LineSpace table below fills a type named LineSpace from SpaceIncDec
				// and SpaceDelta.
				object[,] oRegionStyleColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"RegionStyleID", "SetRegionStyleId"},
														{"LineSpace", "SetLineSpace"}
													 };
				ProjectReader.RegionStyleAnalyzeTable = new AnalyzeTable(typeof(DbRegionStyle), oRegionStyleColumnMappingArray);
			}
			{
				// Five rows and no common header. The first four pairs recur unchanged in the
				// TextBox table, and the fifth, BackgroundPaletteEntryIDRef, appears only here.
				object[,] oRegionInfoColumnMappingArray = {
														{"HorizontalPosition", "SetHorizontalPosition"},
														{"VerticalPosition", "SetVerticalPosition"},
														{"Width", "SetWidth"},
														{"Height", "SetHeight"},
														{"BackgroundPaletteEntryIDRef", "SetBackgroundPaletteEntryIdRef"}
													 };
				ProjectReader.RegionInfoAnalyzeTable = new AnalyzeTable(typeof(RegionInfo), oRegionInfoColumnMappingArray);
			}
			{
				// Seven rows: the four position and size pairs of RegionInfo, then TextFlow and
				// the two alignment keys.
				object[,] oTextBoxColumnMappingArray = {
														{"HorizontalPosition", "SetHorizontalPosition"},
														{"VerticalPosition", "SetVerticalPosition"},
														{"Width", "SetWidth"},
														{"Height", "SetHeight"},
														{"TextFlow", "SetTextFlow"},
														{"HorizontalAlignment", "SetHorizontalAlignment"},
														{"VerticalAlignment", "SetVerticalAlignment"}
													 };
				ProjectReader.TextBoxAnalyzeTable = new AnalyzeTable(typeof(TextBox), oTextBoxColumnMappingArray);
			}
			{
				// Six rows. PaletteEntryIDRef reaches SetPaletteEntryIdRef, but
				// OutLinePaletteEntryIDRef reaches SetOutLinePaletteEntryIDRef with IDRef kept in
				// capitals, so the case of a setter cannot be inferred from its neighbours.
				object[,] oFontInfoColumnMappingArray = {
														{"FontIDRef", "SetFontIdRef"},
														{"FontStyle", "SetFontStyle"},
														{"FontSize", "SetFontSize"},
														{"PaletteEntryIDRef", "SetPaletteEntryIdRef"},
														{"OutLinePaletteEntryIDRef", "SetOutLinePaletteEntryIDRef"},
														{"OutLineThickness", "SetOutLineThickness"}
													 };
				ProjectReader.FontInfoAnalyzeTable = new AnalyzeTable(typeof(FontInfo), oFontInfoColumnMappingArray);
			}
			{
				// Six rows: the common five plus UserStyleID, which reaches SetUserStyleId.
				object[,] oUserControlStyleColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"UserStyleID", "SetUserStyleId"}
													 };
				ProjectReader.UserControlStyleAnalyzeTable = new AnalyzeTable(typeof(DbUserControlStyle), oUserControlStyleColumnMappingArray);
			}
			{
				// Four rows of direction and delta pairs for horizontal and vertical position.
				// TextBoxRect repeats all four unchanged and adds the width and height pairs.
				object[,] oRegionRectColumnMappingArray = {
														{"HorizontalPositionDirection", "SetHorizontalPositionDirection"},
														{"HorizontalPositionDelta", "SetHorizontalPositionDelta"},
														{"VerticalPositionDirection", "SetVerticalPositionDirection"},
														{"VerticalPositionDelta", "SetVerticalPositionDelta"}
													 };
				ProjectReader.RegionRectAnalyzeTable = new AnalyzeTable(typeof(RegionRect), oRegionRectColumnMappingArray);
			}
			{
				// Two rows in the IncDec and Delta pattern, which LineSpace also follows with
				// SpaceIncDec and SpaceDelta.
				object[,] oFontSizeColumnMappingArray = {
														{"SizeIncDec", "SetSizeIncDec"},
														{"SizeDelta", "SetSizeDelta"}
													 };
				ProjectReader.FontSizeAnalyzeTable = new AnalyzeTable(typeof(FontSize), oFontSizeColumnMappingArray);
			}
			{
				// Eight rows: the four position pairs of RegionRect, then WidthIncDec, WidthDelta,
				// HeightIncDec and HeightDelta.
				object[,] oTextBoxRectColumnMappingArray = {
														{"HorizontalPositionDirection", "SetHorizontalPositionDirection"},
														{"HorizontalPositionDelta", "SetHorizontalPositionDelta"},
														{"VerticalPositionDirection", "SetVerticalPositionDirection"},
														{"VerticalPositionDelta", "SetVerticalPositionDelta"},
														{"WidthIncDec", "SetWidthIncDec"},
														{"WidthDelta", "SetWidthDelta"},
														{"HeightIncDec", "SetHeightIncDec"},
														{"HeightDelta", "SetHeightDelta"}
													 };
				ProjectReader.TextBoxRectAnalyzeTable = new AnalyzeTable(typeof(TextBoxRect), oTextBoxRectColumnMappingArray);
			}
			{
				// Two rows. The target is the type named LineSpace, which is distinct from the
				// LineSpace key in the region style table.
				object[,] oLineSpaceColumnMappingArray = {
														{"SpaceIncDec", "SetSpaceIncDec"},
														{"SpaceDelta", "SetSpaceDelta"}
													 };
				ProjectReader.LineSpaceAnalyzeTable = new AnalyzeTable(typeof(LineSpace), oLineSpaceColumnMappingArray);
			}
			{
				// Nine rows. StartPTS and EndPTS reach SetStartPts and SetEndPts. PaletteIDRef
				// reaches SetPaletteIdRef here, not SetPalletIdRef as in the PG display set, IG
				// page, effect and dialog style tables.
				object[,] oDialogPresentationColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"StartPTS", "SetStartPts"},
														{"EndPTS", "SetEndPts"},
														{"PaletteUpdateFlag", "SetPaletteUpdateFlag"},
														{"PaletteIDRef", "SetPaletteIdRef"}
													 };
				ProjectReader.DialogPresentationAnalyzeTable = new AnalyzeTable(typeof(DbDialogPresentation), oDialogPresentationColumnMappingArray);
			}
			{
				// Nine rows: the common five, then ContinuousPresentFlag, two IDRef keys that
				// reach IdRef setters, and ForcedOnFlag, a key the Composition table also uses.
				object[,] oDialogRegionColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"ContinuousPresentFlag", "SetContinuousPresentFlag"},
														{"RegionStyleIDRef", "SetRegionStyleIdRef"},
														{"RegionSubtitleIDRef", "SetRegionSubtitleIdRef"},
														{"ForcedOnFlag", "SetForcedOnFlag"}
													 };
				ProjectReader.DialogRegionAnalyzeTable = new AnalyzeTable(typeof(DbDialogRegion), oDialogRegionColumnMappingArray);
			}
			{
				// Six rows: the common five plus TextData.
				object[,] oRegionSubtitleColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"IsVirtual", "SetIsVirtual"},
														{"CreateDateTime", "SetCreateDateTime"},
														{"UpdateDateTime", "SetUpdateDateTime"},
														{"TextData", "SetTextData"}
													 };
				ProjectReader.RegionSubtitleAnalyzeTable = new AnalyzeTable(typeof(DbRegionSubtitle), oRegionSubtitleColumnMappingArray);
			}
			{
				// Three rows. Unlike the object tables above, it uses ParentFolderID and has no
				// IsVirtual or date rows. ExtensionData_id_ref reaches SetExtensionDataIdRef, a
				// pair that ClipInfo repeats.
				object[,] oPlayListColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentFolderID", "SetParentFolderId"},
														{"ExtensionData_id_ref", "SetExtensionDataIdRef"}
													 };
				ProjectReader.PlayListAnalyzeTable = new AnalyzeTable(typeof(DbPlayList), oPlayListColumnMappingArray);
			}
			{
				// Six rows with underscore keys, some with capitalised parts, as
				// PlayList_playback_type becomes SetPlayListPlaybackType. Underscores vanish from
				// every setter in this table.
				object[,] oAppInfoPlayListColumnMappingArray = {
														{"PlayList_playback_type", "SetPlayListPlaybackType"},
														{"playback_count", "SetPlaybackCount"},
														{"UO_mask_table_id_ref", "SetUoMaskTableId"},
														{"PlayList_random_access_flag", "SetPlayListRandomAccessFlag"},
														{"PlayList_audio_mix_app_flag", "SetPlayListAudioMixAppFlag"},
														{"PlayList_lossless_may_bypass_mixer_flag", "SetPlayListLosslessMayBypassMixerFlag"}
													 };
				ProjectReader.AppInfoPlayListAnalyzeTable = new AnalyzeTable(typeof(AppInfoPlayList), oAppInfoPlayListColumnMappingArray);
			}

			{
				// Thirteen rows. ref_to_STC_id and clip_info_id_ref recur with the same setters in
				// the Angle and SubPlayItem tables, and UO_mask_table_id_ref reaches
				// SetUoMaskTableId as in AppInfoPlayList.
				object[,] oPlayItemColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"is_multi_angle", "SetIsMultiAngle"},
														{"connection_condition", "SetConnectionCondition"},
														{"ref_to_STC_id", "SetRefToStcId"},
														{"clip_info_id_ref", "SetClipInfoIdRef"},
														{"IN_time", "SetInTime"},
														{"OUT_time", "SetOutTime"},
														{"UO_mask_table_id_ref", "SetUoMaskTableId"},
														{"PlayItem_random_access_flag", "SetPlayItemRandomAccessFlag"},
														{"still_mode", "SetStillMode"},
														{"still_time", "SetStillTime"},
														{"is_different_audios", "SetIsDifferentAudios"}
													 };
				ProjectReader.PlayItemAnalyzeTable = new AnalyzeTable(typeof(DbPlayItem), oPlayItemColumnMappingArray);
			}
			{
				// Two rows, both copied from the PlayItem table with the same setter names, but on
				// the separate Angle type.
				object[,] oAngleColumnMappingArray = {
														{"ref_to_STC_id", "SetRefToStcId"},
														{"clip_info_id_ref", "SetClipInfoIdRef"}
													 };
				ProjectReader.AngleAnalyzeTable = new AnalyzeTable(typeof(Angle), oAngleColumnMappingArray);
			}

			{
				// Five rows. A second table for DbPlayItemStreamInfo follows with the four
				// reference keys. Its static member is named StreamEntryTypeTable, without
				// Analyze, so a search on the AnalyzeTable suffix misses it.
				object[,] oPlayItemStreamInfColumnMappingArray = {
														{"ParentObjectID", "SetParentObjectId"},
														{"StreamParentClipID", "SetStreamParentClipId"},
														{"StreamObjectType", "SetStreamObjectType"},
														{"StreamObjectID", "SetStreamObjectId"},
														{"StreamEntryType", "SetStreamEntryType"}
													 };
				ProjectReader.PlayItemStreamInfAnalyzeTable = new AnalyzeTable(typeof(DbPlayItemStreamInfo), oPlayItemStreamInfColumnMappingArray);
			}
			{
				// Four rows. PIDof in the keys becomes PidOf in the setters, as
				// RefToStreamPIDofMainClip becomes SetRefToStreamPidOfMainClip.
				object[,] oStreamEntryTypeColumnMappingArray = {
														{"RefToStreamPIDofMainClip", "SetRefToStreamPidOfMainClip"},
														{"RefToSubPathID", "SetRefToSubPathId"},
														{"RefToSubClipEntryID", "SetRefToSubClipEntryId"},
														{"RefToStreamPIDofSubClip", "SetRefToStreamPidOfSubClip"}
													 };
				ProjectReader.StreamEntryTypeTable = new AnalyzeTable(typeof(DbPlayItemStreamInfo), oStreamEntryTypeColumnMappingArray);
			}
			{
				// Seven rows with lowercase keys. duration reaches SetDuration and entry_ES_PID
				// reaches SetEntryEsPid.
				object[,] oPLMarkColumnMappingArray = {
														{"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"mark_type", "SetMarkType"},
														{"ref_to_PlayItem_id", "SetRefToPlayItemId"},
														{"mark_time_stamp", "SetMarkTimeStamp"},
														{"entry_ES_PID", "SetEntryEsPid"},
														{"duration", "SetDuration"}
													 };
				ProjectReader.PLMarkAnalyzeTable = new AnalyzeTable(typeof(DbPlMark), oPLMarkColumnMappingArray);
			}
			{
				// Four rows. SubPath_type and is_repeat_SubPath reach SetSubPathType and
				// SetIsRepeatSubPath.
				object[,] oSubPathColumnMappingArray = {
														{"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"SubPath_type", "SetSubPathType"},
														{"is_repeat_SubPath", "SetIsRepeatSubPath"}
													 };
				ProjectReader.SubPathAnalyzeTable = new AnalyzeTable(typeof(DbSubPath), oSubPathColumnMappingArray);
			}

			{
				// Ten rows. Besides the two reference keys shared with PlayItem, the IN and OUT
				// time keys carry a SubPlayItem_ prefix that stays in their setters, as
				// SubPlayItem_IN_time becomes SetSubPlayItemInTime.
				object[,] oSubPlayItemColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"is_multi_Clip_entries", "SetIsMultiClipEntries"},
														{"sp_connection_condition", "SetSpConnectionCondtion"},
														{"ref_to_STC_id", "SetRefToStcId"},
														{"clip_info_id_ref", "SetClipInfoIdRef"},
														{"SubPlayItem_IN_time", "SetSubPlayItemInTime"},
														{"SubPlayItem_OUT_time", "SetSubPlayItemOutTime"},
														{"sync_PlayItem_id", "SetSyncPlayItemId"},
														{"sync_start_PTS_of_PlayItem", "SetSyncStartPtsOfPlayItem"}
													 };
				ProjectReader.SubPlayItemAnalyzeTable = new AnalyzeTable(typeof(DbSubPlayItem), oSubPlayItemColumnMappingArray);
			}
			{
				// Six rows. The comma after the last row is legal in a C# array initializer and
				// adds no row, so GetLength(0) is still 6.
				object[,] oClipInfoColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentFolderID", "SetParentFolderId"},
														{"ApplicationType", "SetApplicationType"},
														{"TSRecordingRate", "SetTsRecordingRate"},
														{"ExtensionData_id_ref", "SetExtensionDataIdRef"},
														{"BDSystemUseDescriptor", "SetBDSystemUseDescriptor"},
													 };
				ProjectReader.ClipInfoAnalyzeTable = new AnalyzeTable(typeof(DbClipInfo), oClipInfoColumnMappingArray);
			}
			{
				// Three rows. The RefSubPlayItemInfo table below also begins with PlayListID to
				// SetPlayListId, then names a sub path and a sub play item where this one names a
				// play item and an angle.
				object[,] oRefPlayItemInfoColumnMappingArray = {
														{"PlayListID", "SetPlayListId"},
														{"PlayItemID", "SetPlayItemId"},
														{"AngleID", "SetAngleId"}
													 };
				ProjectReader.RefPlayItemInfoAnalyzeTable = new AnalyzeTable(typeof(DbRefPlayItemInfo), oRefPlayItemInfoColumnMappingArray);
			}
			{
				object[,] oRefSubPlayItemInfoColumnMappingArray = {
														{"PlayListID", "SetPlayListId"},
														{"SubPathID", "SetSubPathId"},
														{"SubPlayItemID", "SetSubPlayItemId"}
													 };
				ProjectReader.RefSubPlayItemInfoAnalyzeTable = new AnalyzeTable(typeof(DbRefSubPlayItemInfo), oRefSubPlayItemInfoColumnMappingArray);
			}
			{
				// Four rows. StreamObjectType reaches SetStreamObjectType, the same pair the play
				// item stream table uses, but on a different type.
				object[,] oClipStreamInfoColumnMappingArray = {
														{"ParentObjectID", "SetParentObjectId"},
														{"ClipStreamType", "SetClipStreamType"},
														{"StreamAssetID", "SetStreamAssetId"},
														{"StreamObjectType", "SetStreamObjectType"}
													 };
				ProjectReader.ClipStreamInfoAnalyzeTable = new AnalyzeTable(typeof(DbClipStreamInfo), oClipStreamInfoColumnMappingArray);
			}
			{
				// Three rows: Offset, Duration and OffsetFromVideo, each reaching a setter of the
				// same name after Set.
				object[,] oStreamTimeInfoColumnMappingArray = {
														{"Offset", "SetOffset"},
														{"Duration", "SetDuration"},
														{"OffsetFromVideo", "SetOffsetFromVideo"}
													 };
				ProjectReader.StreamTimeInfoAnalyzeTable = new AnalyzeTable(typeof(DbStreamTimeInfo), oStreamTimeInfoColumnMappingArray);
			}
			{
				// One row. A single row still makes a two-dimensional array, one by two, so
				// GetLength(0) is 1.
				object[,] oDownMixCoefficientColumnMappingArray = {
														{"ParentObjectID", "SetParentObjectId"}
													 };
				ProjectReader.DownMixCoefficientAnalyzeTable = new AnalyzeTable(typeof(DbDownMixCoefficient), oDownMixCoefficientColumnMappingArray);
			}
			{
				// One row, whose key RefToStreamIndex reaches SetRefToStreamIndex.
				object[,] oCoefficientEntryColumnMappingArray = {
														{"RefToStreamIndex", "SetRefToStreamIndex"}
													 };
				ProjectReader.CoefficientEntryAnalyzeTable = new AnalyzeTable(typeof(DbCoefficientEntry), oCoefficientEntryColumnMappingArray);
			}
			{
				// Four rows. MixPhaseToLeft and MixPhaseToRight drop To in their setters,
				// SetMixPhaseLeft and SetMixPhaseRight, while the coefficient keys keep their full
				// names.
				object[,] oCoefficientInfoColumnMappingArray = {
														{"MixPhaseToLeft", "SetMixPhaseLeft"},
														{"MixPhaseToRight", "SetMixPhaseRight"},
														{"DownMixCoefficientLeft", "SetDownMixCoefficientLeft"},
														{"DownMixCoefficientRight", "SetDownMixCoefficientRight"}
													 };
				ProjectReader.CoefficientInfoAnalyzeTable = new AnalyzeTable(typeof(DbCoefficientInfo), oCoefficientInfoColumnMappingArray);
			}
            {
                // These constants are local to this block and are compile-time values, so the
                // array below holds the same literal strings as if they were written inline. No
                // other block can see them, and their only use is as keys in that array.
                const string UOMASKTABLE_MASK = "UOMaskTableValue";
                const string UOMASKTABLE_CHAPTER_SEARCH_MASK = "chapter_search_mask";
                const string UOMASKTABLE_TIME_SEARCH_MASK = "time_search_mask";
                const string UOMASKTABLE_SKIP_TO_NEXT_POINT_MASK = "skip_to_next_point_mask";
                const string UOMASKTABLE_SKIP_BACK_TO_PREVIOUS_POINT_MASK = "skip_back_to_previous_point_mask";
                const string UOMASKTABLE_PLAY_MASK = "play_mask";
                const string UOMASKTABLE_STOP_MASK = "stop_mask";
                const string UOMASKTABLE_PAUSE_ON_MASK = "pause_on_mask";
                const string UOMASKTABLE_PAUSE_OFF_MASK = "pause_off_mask";
                const string UOMASKTABLE_STILL_OFF_MASK = "still_off_mask";
                const string UOMASKTABLE_FORWARD_PLAY_MASK = "forward_play_mask";
                const string UOMASKTABLE_BACKWARD_PLAY_MASK = "backward_play_mask";
                const string UOMASKTABLE_RESUME_MASK = "resume_mask";
                const string UOMASKTABLE_MOVE_UP_SELECTED_BUTTON_MASK = "move_up_selected_button_mask";
                const string UOMASKTABLE_MOVE_DOWN_SELECTED_BUTTON_MASK = "move_down_selected_button_mask";
                const string UOMASKTABLE_MOVE_LEFT_SELECTED_BUTTON_MASK = "move_left_selected_button_mask";
                const string UOMASKTABLE_MOVE_RIGHT_SELECTED_BUTTON_MASK = "move_right_selected_button_mask";
                const string UOMASKTABLE_SELECT_BUTTON_MASK = "select_button_mask";
                const string UOMASKTABLE_ACTIVATE_BUTTON_MASK = "activate_button_mask";
                const string UOMASKTABLE_SELECT_AND_ACTIVATE_MASK = "select_and_activate_mask";
                const string UOMASKTABLE_AUDIO_CHANGE_MASK = "audio_change_mask";
                const string UOMASKTABLE_ANGLE_CHANGE_MASK = "angle_change_mask";
                const string UOMASKTABLE_POPUP_ON_MASK = "popup_on_mask";
                const string UOMASKTABLE_POPUP_OFF_MASK = "popup_off_mask";
                const string UOMASKTABLE_PLAY_FIRSTPLAY_MASK = "play_firstplay_mask";
                const string UOMASKTABLE_SELECT_BUTTON_AND_ACTIVATE_MASK = "select_button_and_activate_mask";
                const string UOMASKTABLE_PRIMARY_AUDIO_CHANGE_MASK = "primary_audio_change_mask";
                const string UOMASKTABLE_ANGLE_NUMBER_CHK_MASK = "angle_number_change_mask";
                const string UOMASKTABLE_PG_TEXTST_ENABLE_DISABLE_MASK = "PG_textST_enable_disable_mask";
                const string UOMASKTABLE_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK = "PG_textST_stream_number_change_mask";
                const string UOMASKTABLE_SECONDARY_VIDEO_ENABLE_DISABLE_MASK = "secondary_video_enable_disable_mask";
                const string UOMASKTABLE_SECONDARY_VIDEO_STREAM_NUMBER_CHANGE_MASK = "secondary_video_stream_number_change_mask";
                const string UOMASKTABLE_SECONDARY_AUDIO_ENABLE_DISABLE_MASK = "secondary_audio_enable_disable_mask";
				const string UOMASKTABLE_SECONDARY_AUDIO_STREAM_NUMBER_CHANGE_MASK = "secondary_audio_stream_number_change_mask";
                const string UOMASKTABLE_PIP_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK = "PiP_PG_textST_stream_number_change_mask";
				{
					// Thirty-seven rows: Name, ParentObjectID, UOMaskTableValue and thirty-four
					// mask flags. Four setter strings appear twice: SetPlayMask,
					// SetSelectAndActivateMask, SetAudioChangeMask and SetAngleChangeMask. The
					// rows therefore name thirty-three distinct setters, and a change to any of
					// those four affects two keys.
					object[,] oUOMaskTableColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{UOMASKTABLE_MASK, "SetUoMaskTableValueHexString"},
														{UOMASKTABLE_CHAPTER_SEARCH_MASK, "SetChapterSearchMask"},
														{UOMASKTABLE_TIME_SEARCH_MASK, "SetTimeSearchMask"},
														{UOMASKTABLE_SKIP_TO_NEXT_POINT_MASK, "SetSkipToNextPointMask"},
														{UOMASKTABLE_SKIP_BACK_TO_PREVIOUS_POINT_MASK, "SetSkipBackToPreviousPointMask"},
														{UOMASKTABLE_PLAY_MASK, "SetPlayMask"},
														{UOMASKTABLE_STOP_MASK, "SetStopMask"},
														{UOMASKTABLE_PAUSE_ON_MASK, "SetPauseOnMask"},
														{UOMASKTABLE_PAUSE_OFF_MASK, "SetPauseOffMask"},
														{UOMASKTABLE_STILL_OFF_MASK, "SetStillOffMask"},
														{UOMASKTABLE_FORWARD_PLAY_MASK, "SetForwardPlayMask"},
														{UOMASKTABLE_BACKWARD_PLAY_MASK, "SetBackwardPlayMask"},
														{UOMASKTABLE_RESUME_MASK, "SetResumeMask"},
														{UOMASKTABLE_MOVE_UP_SELECTED_BUTTON_MASK, "SetMoveUpSelectedButtonMask"},
														{UOMASKTABLE_MOVE_DOWN_SELECTED_BUTTON_MASK, "SetMoveDownSelectedButtonMask"},
														{UOMASKTABLE_MOVE_LEFT_SELECTED_BUTTON_MASK, "SetMoveLeftSelectedButtonMask"},
														{UOMASKTABLE_MOVE_RIGHT_SELECTED_BUTTON_MASK, "SetMoveRightSelectedButtonMask"},
														{UOMASKTABLE_SELECT_BUTTON_MASK, "SetSelectButtonMask"},
														{UOMASKTABLE_ACTIVATE_BUTTON_MASK, "SetActivateButtonMask"},
														{UOMASKTABLE_SELECT_AND_ACTIVATE_MASK, "SetSelectAndActivateMask"},
														{UOMASKTABLE_AUDIO_CHANGE_MASK, "SetAudioChangeMask"},
														{UOMASKTABLE_ANGLE_CHANGE_MASK, "SetAngleChangeMask"},
														{UOMASKTABLE_POPUP_ON_MASK, "SetPopupOnMask"},
														{UOMASKTABLE_POPUP_OFF_MASK, "SetPopupOffMask"},
														{UOMASKTABLE_PLAY_FIRSTPLAY_MASK, "SetPlayMask"},
														{UOMASKTABLE_SELECT_BUTTON_AND_ACTIVATE_MASK, "SetSelectAndActivateMask"},
														{UOMASKTABLE_PRIMARY_AUDIO_CHANGE_MASK, "SetAudioChangeMask"},
														{UOMASKTABLE_ANGLE_NUMBER_CHK_MASK, "SetAngleChangeMask"},
														{UOMASKTABLE_PG_TEXTST_ENABLE_DISABLE_MASK, "SetPgTextStEnableDisableMask"},
														{UOMASKTABLE_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK, "SetPgTextStStreamNumberChangeMask"},
														{UOMASKTABLE_SECONDARY_VIDEO_ENABLE_DISABLE_MASK, "SetSecondaryVideoEnableDisableMask"},
														{UOMASKTABLE_SECONDARY_VIDEO_STREAM_NUMBER_CHANGE_MASK, "SetSecondaryVideoStreamNumberChangeMask"},
														{UOMASKTABLE_SECONDARY_AUDIO_ENABLE_DISABLE_MASK, "SetSecondaryAudioEnableDisableMask"},
														{UOMASKTABLE_SECONDARY_AUDIO_STREAM_NUMBER_CHANGE_MASK, "SetSecondaryAudioStreamNumberChangeMask"},
														{UOMASKTABLE_PIP_PG_TEXTST_STREAM_NUMBER_CHANGE_MASK, "SetPipPgTextStStreamNumberChangeMask"}
													 };
					ProjectReader.UOMaskTableAnalyzeTable = new AnalyzeTable(typeof(DbUoMaskTable), oUOMaskTableColumnMappingArray);
				}
			}
			{
				// One row, ParentObjectID alone. The header and data keys of the PiP metadata go
				// through the next two tables, each with a target type of its own.
				object[,] oPiPMetadataBlockColumnMappingArray = {
														{"ParentObjectID", "SetParentObjectId"}
													 };
				ProjectReader.PiPMetadataBlockAnalyzeTable = new AnalyzeTable(typeof(DbPiPMetadataBlock), oPiPMetadataBlockColumnMappingArray);
			}
			{
				// Six rows. RefToPlayItemId reaches SetRefToPlayItemId, the same setter string the
				// PLMark table reaches from ref_to_PlayItem_id.
				object[,] oPiPMetadataBlockHeaderColumnMappingArray = {
														{"RefToPlayItemId", "SetRefToPlayItemId"},
														{"RefToSecVideoStreamId", "SetRefToSecVideoStreamId"},
														{"PiPTimeLineType", "SetPiPTimeLineType"},
														{"IsLumaKey", "SetIsLumaKey"},
														{"TrickPlayingFlag", "SetTrickPlayingFlag"},
														{"UpperLimitLumaKey", "SetUpperLimitLumaKey"}
													 };
				ProjectReader.PiPMetadataHeaderAnalyzeTable = new AnalyzeTable(typeof(DbPiPMetadataBlockHeader), oPiPMetadataBlockHeaderColumnMappingArray);
			}
			{
				// Four rows; each key starts with PiP, and each setter keeps that prefix after
				// Set.
				object[,] oPiPMetadataBlockDataColumnMappingArray = {
														{"PiPMetadataTimeStamp", "SetPiPMetadataTimeStamp"},
														{"PiPHorizontalPosition", "SetPiPHorizontalPosition"},
														{"PiPVerticalPosition", "SetPiPVerticalPosition"},
														{"PiPScaleType", "SetPiPScaleType"}
													 };
				ProjectReader.PiPMetadataDataAnalyzeTable = new AnalyzeTable(typeof(DbPiPMetadataBlockData), oPiPMetadataBlockDataColumnMappingArray);
			}
			{
				// Six rows. FirstPlayback_obj_id_ref and FirstPlayback_mobj_id_ref both reach
				// SetMoIdRef, so either key lands on one setter. The key BD-J_Title_playback_type
				// contains a hyphen, which a string key allows where an identifier could not.
				object[,] oFirstPlaybackColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"FirstPlayback_object_type", "SetIndexObjectType"},
														{"HDMV_Title_playback_type", "SetHdmvTitlePlaybackType"},
														{"FirstPlayback_obj_id_ref", "SetMoIdRef"},
														{"BD-J_Title_playback_type", "SetBdjTitlePlaybackType"},
														{"FirstPlayback_mobj_id_ref", "SetMoIdRef"}
													 };
				ProjectReader.FirstPlaybackAnalyzeTable = new AnalyzeTable(typeof(DbFirstPlayback), oFirstPlaybackColumnMappingArray);
			}
			{
				// The same six-row layout as FirstPlayback, with TopMenu_ prefixes on three keys.
				// The HDMV and BD-J keys are identical in both tables, and the obj and mobj keys
				// again share SetMoIdRef.
				object[,] oTopMenuColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"TopMenu_object_type", "SetIndexObjectType"},
														{"HDMV_Title_playback_type", "SetHdmvTitlePlaybackType"},
														{"TopMenu_obj_id_ref", "SetMoIdRef"},
														{"BD-J_Title_playback_type", "SetBdjTitlePlaybackType"},
														{"TopMenu_mobj_id_ref", "SetMoIdRef"}
													 };
				ProjectReader.TopMenuAnalyzeTable = new AnalyzeTable(typeof(DbTopMenu), oTopMenuColumnMappingArray);
			}
			{
				// Six rows. Title_obj_id_ref and Title_mobj_id_ref both reach SetTitleMobjIdRef. A
				// single Title_playback_type key takes the place of the separate HDMV and BD-J
				// playback keys of the two tables above.
				object[,] oTitleColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"Title_object_type", "SetIndexObjectType"},
														{"Title_access_type", "SetTitleAccessType"},
														{"Title_playback_type", "SetTitlePlaybackType"},
														{"Title_obj_id_ref", "SetTitleMobjIdRef"},
														{"Title_mobj_id_ref", "SetTitleMobjIdRef"}
													 };
				ProjectReader.TitleAnalyzeTable = new AnalyzeTable(typeof(DbTitle), oTitleColumnMappingArray);
			}
			{
				// Six rows. menu_call_mask and title_search_mask reach SetMenuCallMask and
				// SetTitleSearchMask, the same setter strings the TerminalInfo table reaches from
				// MenuCallMask and TitleSearchMask. CmdList_id_ref reaches SetCmdListId, without
				// Ref.
				object[,] oMovieObjectColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"resume_intention_flag", "SetResumeIntentionFlag"},
														{"menu_call_mask", "SetMenuCallMask"},
														{"title_search_mask", "SetTitleSearchMask"},
														{"CmdList_id_ref", "SetCmdListId"}
													 };
				ProjectReader.MovieObjectAnalyzeTable = new AnalyzeTable(typeof(DbMovieObject), oMovieObjectColumnMappingArray);
			}
			{
				// One row, ParentObjectID alone, the same lone pair that the DownMixCoefficient
				// and PiPMetadataBlock tables hold.
				object[,] oCmdListColumnMappingArray = {
														{"ParentObjectID", "SetParentObjectId"}
													 };
				ProjectReader.CmdListAnalyzeTable = new AnalyzeTable(typeof(CmdList), oCmdListColumnMappingArray);
			}
			{
				// Two rows for DbNaviRegister, stored in the member named GPRAnalyzeTable, so the
				// member name and the type argument have to be read together.
				object[,] oGPRColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"Explanation", "SetExplanation"}
													 };
				ProjectReader.GPRAnalyzeTable = new AnalyzeTable(typeof(DbNaviRegister), oGPRColumnMappingArray);
			}
			{
				// Eight rows. DiscType also appears in BD9InfoStruct with the same setter string,
				// and stc_ID reaches SetStcId.
				object[,] oLayerInfoColumnMappingArray = {
                                                        {"Layer_max_size", "SetLayerMaxSize"},
														{"number_of_layer", "SetNumberOfLayer"},
														{"break_before_File_ID", "SetBreakBeforeFileId"},
														{"Is_LayerBreak_PTS", "SetIsLayerBreakPTS"},
														{"Layer_break_PTS", "SetLayerBreakPTS"},
														{"stc_ID", "SetStcId"},
														{"Layer_break_PTS_Tolerance", "SetLayerBreakPTSTolerance"},
														{"DiscType", "SetDiscType"}
													 };
				ProjectReader.LayerInfoAnalyzeTable = new AnalyzeTable(typeof(LayerInfo), oLayerInfoColumnMappingArray);
			}
			{
				// Eight rows: MessageLevel and the output folder, type and disc settings, each
				// reaching a setter of the same name after Set.
				object[,] oMUXInfoColumnMappingArray = {
                                                        {"MessageLevel", "SetMessageLevel"},
														{"OutputRootFolder", "SetOutputRootFolder"},
														{"DiskImageFolder", "SetDiskImageFolder"},
														{"EsOutputFolder", "SetEsOutputFolder"},
														{"MuxOutputType", "SetMuxOutputType"},
														{"MuxProcessingType", "SetMuxProcessingType"},
														{"CmfOutputType", "SetCmfOutputType"},
														{"LastOutputDiscType", "SetLastOutputDiscType"}
													 };
				ProjectReader.MUXInfoAnalyzeTable = new AnalyzeTable(typeof(DbMuxInfo), oMUXInfoColumnMappingArray);
			}
			{
				// Four rows, again with a trailing comma that adds no row. IsSetKeepSameExtentSize
				// here and MuxRequestKeepSameExtentSize in the request table below are separate
				// keys with separate setters.
				object[,] oMUXResultColumnMappingArray = {
														{"IsDoneDB", "SetIsDoneDB"},
														{"IsDoneFS", "SetIsDoneFS"},
														{"IsDoneTS", "SetIsDoneTS"},
														{"IsSetKeepSameExtentSize", "SetIsSetKeepSameExtentSize"},
													 };
				ProjectReader.MUXResultAnalyzeTable = new AnalyzeTable(typeof(DbMuxResultStruct), oMUXResultColumnMappingArray);
			}
			{
				// Nine rows. The Mux prefix of the process keys drops out of their setters, as
				// MuxRequestFSProcess becomes SetRequestFSProcess, while MuxServer and
				// MuxRequestID keep it.
				object[,] oMuxRequestColumnMappingArray = {
                                                        {"MuxServer", "SetMuxServer"},
														{"MuxRequestID", "SetMuxRequestID"},
														{"MuxRequestFSProcess", "SetRequestFSProcess"},
														{"MuxRequestTSProcess", "SetRequestTSProcess"},
														{"MuxRequestIndexProcess", "SetRequestIndexProcess"},
														{"MuxRequestMOProcess", "SetRequestMoProcess"},
														{"MuxRequestMPLSProcess", "SetRequestMplsProcess"},
														{"MuxRequestCLPIProcess", "SetRequestClpiProcess"},
														{"MuxRequestKeepSameExtentSize", "SetRequestKeepSameExtentSize"}
													 };
				ProjectReader.MuxRequestAnalyzeTable = new AnalyzeTable(typeof(DbMuxRequestStruct), oMuxRequestColumnMappingArray);
			}
			{
				// Six rows. FS becomes Fs in the first two setters, but MDCFS stays in capitals in
				// the next two.
				object[,] oFsOutputFilesColumnMappingArray = {
														{"FSImageLayer0File", "SetFsImageLayer0File"},
														{"FSImageLayer1File", "SetFsImageLayer1File"},
														{"MDCFSImageLayer0File", "SetMDCFSImageLayer0File"},
														{"MDCFSImageLayer1File", "SetMDCFSImageLayer1File"},
														{"PicInfoMuxFile", "SetPicInfoMuxFile"},
														{"FileAddrMapFile", "SetFileAddrMapFile"}
													 };
				ProjectReader.FsOutputFilesAnalyzeTable = new AnalyzeTable(typeof(FsOutputFiles), oFsOutputFilesColumnMappingArray);
			}
			{
				// Four rows. Type reaches SetFileType, and FilePath reaches SetFilePath as in the
				// media tables, but here on MuxFileInfo.
				object[,] oFileInfoColumnMappingArray = {
														{"Type", "SetFileType"},
														{"FileUse", "SetFileUse"},
														{"FilePath", "SetFilePath"},
														{"DataOfCreate", "SetDataOfCreate"}
													 };
				ProjectReader.FileInfoAnalyzeTable = new AnalyzeTable(typeof(MuxFileInfo), oFileInfoColumnMappingArray);
			}
			{
				// Two rows. Both setters shorten Downloader to DW, as DownloaderServer becomes
				// SetDWServer.
				object[,] oDownloaderInfoColumnMappingArray = {
														{"DownloaderServer", "SetDWServer"},
														{"DownloaderRequestID", "SetDWRequestID"}
													 };
				ProjectReader.DownloaderInfoAnalyzeTable = new AnalyzeTable(typeof(DbDownloaderInfo), oDownloaderInfoColumnMappingArray);
			}
			{
				// Seven rows. The first three keys start with IG and the next three with DW, and
				// each trio ends in FileProgress, FileProcessEnd and ProcessEnd.
				object[,] oMessageLevelStructColumnMappingArray = {
														{"IGFileProgress", "SetIGFileProgress"},
														{"IGFileProcessEnd", "SetIGFileProcessEnd"},
														{"IGProcessEnd", "SetIGProcessEnd"},
														{"DWFileProgress", "SetDWFileProgress"},
														{"DWFileProcessEnd", "SetDWFileProcessEnd"},
														{"DWProcessEnd", "SetDWProcessEnd"},
														{"Warning", "SetWaring"}
													 };
				ProjectReader.MessageLevelStructAnalyzeTable = new AnalyzeTable(typeof(MessageLevelStruct), oMessageLevelStructColumnMappingArray);
			}
			{
				// Five rows. DestinationName0 and DestinationName1 reach separate setters.
				object[,] oDWInfoStructColumnMappingArray = {
														{"IGOutputDirectory", "SetIGOutputDirectory"},
														{"SourceDevice", "SetSourceDevice"},
														{"DestinationName0", "SetDestinationName0"},
														{"DestinationName1", "SetDestinationName1"},
														{"DestinationDevice", "SetDestinationDevice"}
													 };
				ProjectReader.DWInfoStructAnalyzeTable = new AnalyzeTable(typeof(DWInfoStruct), oDWInfoStructColumnMappingArray);
			}
			{
				// Five rows. The DownloaderResultData table below uses four of these process names
				// with an IsDone prefix. The fourth key here is DownloaderProcess, while there it
				// is IsDoneDownloadProcess, and both setters spell it Download.
				object[,] oProcessInfoStructColumnMappingArray = {
														{"BDCMFProcess", "SetBdCmfProcess"},
														{"CONTROLProcess", "SetControlProcess"},
														{"PICProcess", "SetPICProcess"},
														{"DownloaderProcess", "SetDownloadProcess"},
														{"VerifyProcess", "SetVerifyProcess"}
													 };
				ProjectReader.ProcessInfoStructAnalyzeTable = new AnalyzeTable(typeof(ProcessInfoStruct), oProcessInfoStructColumnMappingArray);
			}
			{
				// Two rows for CPSSectorStruct, each key reaching a setter of the same name after
				// Set.
				object[,] oCPSSectorStructColumnMappingArray = {
														{"RomMarkIV", "SetRomMarkIV"},
														{"RomMarkFlag", "SetRomMarkFlag"}
													 };
				ProjectReader.CPSSectorStructAnalyzeTable = new AnalyzeTable(typeof(CPSSectorStruct), oCPSSectorStructColumnMappingArray);
			}
			{
				// Four rows. ChannelBitLength also appears in DiscInformationData and BCAFlag
				// appears in CPCMF, each time with the same setter string but on a different type.
				object[,] oBD9InfoStructColumnMappingArray = {
														{"TrackPath", "SetTrackPath"},
														{"DiscType", "SetDiscType"},
														{"ChannelBitLength", "SetChannelBitLength"},
														{"BCAFlag", "SetBcaFlag"}
													 };
				ProjectReader.BD9InfoStructAnalyzeTable = new AnalyzeTable(typeof(BD9InfoStruct), oBD9InfoStructColumnMappingArray);
			}
			{
				// Seven rows. The abbreviations DI and BI in the keys become Di and Bi in the
				// setters.
				object[,] oListHeaderColumnMappingArray = {
														{"DiscInformationIdentifier", "SetDiscInformationIdentifier"},
														{"DIFormat", "SetDiFormat"},
														{"NumOfDIUnitsInEachDIBlock", "SetNumOfDiUnitsInEachDiBlock"},
														{"NumOfLayerToWhichThisDIUnitApplies", "SetNumOfLayerToWhichThisDiUnitApplies"},
														{"DIUnitSeqNumInDIBlock", "SetDiUnitSeqNumInDiBlock"},
														{"ConfigurationFlag", "SetConfigurationFlag"},
														{"NumOfBIBytesInUseInThisDIUnit", "SetNumOfBiBytesInUseInThisDiUnit"}
													 };
				ProjectReader.ListHeaderAnalyzeTable = new AnalyzeTable(typeof(ListHeader), oListHeaderColumnMappingArray);
			}
			{
				// Eleven rows. PPPolarityFlagsBits reaches SetPpPolarityFlagsBits and
				// BCADescriptor reaches SetBcaDescriptor, while DataZoneAllocAUN keeps AUN in
				// capitals.
				object[,] oDiscInformationDataColumnMappingArray = {
														{"DiscTypeIdentifier", "SetDiscTypeIdentifier"},
														{"DiscSize", "SetDiscSize"},
														{"DiscClass", "SetDiscClass"},
														{"DiscVersion", "SetDiscVersion"},
														{"DiscStructureNumOfRecLayer", "SetDiscStructureNumOfRecLayer"},
														{"DiscStructureTypeOfRecLayer", "SetDiscStructureTypeOfRecLayer"},
														{"ChannelBitLength", "SetChannelBitLength"},
														{"PPPolarityFlagsBits", "SetPpPolarityFlagsBits"},
														{"BCADescriptor", "SetBcaDescriptor"},
														{"MaxTransRateOfApp", "SetMaxTransRateOfApp"},
														{"DataZoneAllocAUN", "SetDataZoneAllocAUN"}
													 };
				ProjectReader.DiscInformationDataAnalyzeTable = new AnalyzeTable(typeof(DiscInformationData), oDiscInformationDataColumnMappingArray);
			}
			{
				// Five rows. CONTROL in a key becomes Control in its setter and BDCMF becomes
				// BdCmf, while PIC stays in capitals.
				object[,] oDownloaderResultDataColumnMappingArray = {
														{"IsDoneBDCMFProcess", "SetIsDoneBdCmfProcess"},
														{"IsDoneCONTROLProcess", "SetIsDoneControlProcess"},
														{"IsDonePICProcess", "SetIsDonePICProcess"},
														{"IsDoneDownloadProcess", "SetIsDoneDownloadProcess"},
														{"IsDoneVerifyProcess", "SetIsDoneVerifyProcess"}
													 };
				ProjectReader.DownloaderResultDataAnalyzeTable = new AnalyzeTable(typeof(DownloaderResultData), oDownloaderResultDataColumnMappingArray);
			}
			{
				// Ten rows. The file pairs appear here with ParentObjectID rather than
				// ParentFolderID, and in a different order from the media tables.
				object[,] oBDJOColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"FilePath", "SetFilePath"},
														{"FileSize", "SetFileSize"},
														{"FileTime", "SetFileTime"},
														{"IsVirtual", "SetIsVirtual"},
														{"TypeIndicator", "SetTypeIndicator"},
														{"VersionNumber", "SetVersionNumber"},
														{"KeyInterestTable", "SetKeyInterestTable"},
														{"FileAccessInfo", "SetFileAccessInfo"}
													 };
				ProjectReader.BDJOAnalyzeTable = new AnalyzeTable(typeof(DbBDJObject), oBDJOColumnMappingArray);
			}
			{
				// Four rows. MenuCallMask and TitleSearchMask reach the same setter strings as the
				// lowercase mask keys of the MovieObject table.
				object[,] oTerminalInfoColumnMappingArray = {
														{"DefaultFontFileName", "SetDefaultFontFileName"},
														{"InitialHAViConfigurationID", "SetInitialHAViConfigurationID"},
														{"MenuCallMask", "SetMenuCallMask"},
														{"TitleSearchMask", "SetTitleSearchMask"}
													 };
				ProjectReader.TerminalInfoAnalyzeTable = new AnalyzeTable(typeof(DbTerminalInfo), oTerminalInfoColumnMappingArray);
			}
			{
				// Three rows. RefToName reaches SetRefToNameValue, a setter name longer than its
				// key.
				object[,] oEntryColumnMappingArray = {
														{"EntryType", "SetEntryType"},
														{"RefToName", "SetRefToNameValue"},
														{"LanguageCode", "SetLanguageCode"}
													 };
				ProjectReader.EntryAnalyzeTable = new AnalyzeTable(typeof(DbEntry), oEntryColumnMappingArray);
			}
			{
				// Two rows, stored in a member named TableOfAccessiblePlayListsTable, which, like
				// StreamEntryTypeTable, lacks the AnalyzeTable suffix.
				object[,] oTableOfAccessiblePlayListsColumnMappingArray = {
														{"AccessToAllFlag", "SetAccessToAllFlag"},
														{"AutostartFirstPlayListFlag", "SetAutostartFirstPlayListFlag"}
													 };
				ProjectReader.TableOfAccessiblePlayListsTable = new AnalyzeTable(typeof(DbTableOfAccessiblePlayLists), oTableOfAccessiblePlayListsColumnMappingArray);
			}
			{
				// Six rows. ApplicationType reaches SetApplicationType, the same pair as in
				// ClipInfo, but on a different type.
				object[,] oApplicationColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"OrganizationID", "SetOrganizationID"},
														{"ApplicationID", "SetApplicationID"},
														{"ApplicationControlCode", "SetApplicationControlCode"},
														{"ApplicationType", "SetApplicationType"}
													 };
				ProjectReader.ApplicationAnalyzeTable = new AnalyzeTable(typeof(DbBDJApplication), oApplicationColumnMappingArray);
			}
			{
				// Nine rows, each key reaching a setter of the same name after Set.
				object[,] oApplicationDescripterColumnMappingArray = {
														{"DescriptorTag", "SetDescriptorTag"},
														{"ApplicationPriority", "SetApplicationPriority"},
														{"ApplicationBinding", "SetApplicationBinding"},
														{"Visibility", "SetVisibility"},
														{"ApplicationIconLocator", "SetApplicationIconLocator"},
														{"ApplicationIconFlags", "SetApplicationIconFlags"},
														{"BaseDirectory", "SetBaseDirectory"},
														{"ClasspathExtension", "SetClasspathExtension"},
														{"InitialClassName", "SetInitialClassName"}
													 };
				ProjectReader.ApplicationDescripterAnalyzeTable = new AnalyzeTable(typeof(DbApplicationDescriptor), oApplicationDescripterColumnMappingArray);
			}
			{
				// Six rows. The version is split into three keys, VersionMajor, VersionMinor and
				// VersionMicro, each with a setter of its own.
				object[,] oApplicationProfileColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"ApplicationProfile", "SetApplicationProfile"},
														{"VersionMajor", "SetVersionMajor"},
														{"VersionMinor", "SetVersionMinor"},
														{"VersionMicro", "SetVersionMicro"}
													 };
				ProjectReader.ApplicationProfileAnalyzeTable = new AnalyzeTable(typeof(DbBDJProfile), oApplicationProfileColumnMappingArray);
			}
			{
				// Four rows: the Name and ParentObjectID pairs plus the application language code
				// and name.
				object[,] oApplicationNameColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentObjectID", "SetParentObjectId"},
														{"ApplicationLanguageCode", "SetApplicationLanguageCode"},
														{"ApplicationName", "SetApplicationName"}
													 };
				ProjectReader.ApplicationNameAnalyzeTable = new AnalyzeTable(typeof(DbBDJApplicationName), oApplicationNameColumnMappingArray);
			}
			{
				// Seven rows. The file pairs come in the same order as in the BDJO table, apart
				// from ParentFolderID taking the place of ParentObjectID, followed by
				// LanguageCode.
				object[,] oJarColumnMappingArray = {
                                                        {"Name", "SetName"},
														{"ParentFolderID", "SetParentFolderId"},
														{"FilePath", "SetFilePath"},
														{"FileSize", "SetFileSize"},
														{"FileTime", "SetFileTime"},
														{"IsVirtual", "SetIsVirtual"},
														{"LanguageCode", "SetLanguageCode"}
													 };
				ProjectReader.JarAnalyzeTable = new AnalyzeTable(typeof(DbJar), oJarColumnMappingArray);
			}
			{
				// Six rows, each key reaching a setter of the same name after Set.
				object[,] oAACSInfoColumnMappingArray = {
														{"ContentRevocationListFileSize", "SetContentRevocationListFileSize"},
														{"MediaKeyBlockRoFileSize", "SetMediaKeyBlockRoFileSize"},
														{"MediaKeyBlockRwFileSize", "SetMediaKeyBlockRwFileSize"},
														{"ContentID", "SetContentID"},
														{"SequenceKeyBlockFileSize", "SetSequenceKeyBlockFileSize"},
														{"IsCreateManagedCopyManifestFile", "SetIsCreateManagedCopyManifestFile"}
													 };
				ProjectReader.AACSInfoAnalyzeTable = new AnalyzeTable(typeof(DbAACSInfo), oAACSInfoColumnMappingArray);
			}
			{
				// Eight rows. Keys such as Total_Number_of_HashUnits lose their underscores and
				// gain capitals in their setters, as in SetTotalNumberOfHashUnits, while
				// ApplicantID and MinimumCRLVersion keep their capitals.
				object[,] oContentCertificateColumnMappingArray = {
														{"Total_Number_of_HashUnits", "SetTotalNumberOfHashUnits"},
														{"Total_Number_of_Layers", "SetTotalNumberOfLayers"},
														{"Layer_Number", "SetLayerNumber"},
														{"Number_of_Digests", "SetNumberOfDigests"},
														{"ApplicantID", "SetApplicantID"},
														{"ContentSequenceNumber", "SetContentSequenceNumber"},
														{"MinimumCRLVersion", "SetMinimumCRLVersion"},
														{"Length_Format_Specific_Section", "SetLengthFormatSpecificSection"}
													 };
				ProjectReader.ContentCertificateAnalyzeTable = new AnalyzeTable(typeof(DbContentCertificate), oContentCertificateColumnMappingArray);
			}
			{
				// Four rows, each key reaching a setter of the same name after Set.
				object[,] oCPSUnitInfoColumnMappingArray = {
														{"CopyPermissionIndicator", "SetCopyPermissionIndicator"},
														{"RetentionMoveMode", "SetRetentionMoveMode"},
														{"RetentionState", "SetRetentionState"},
														{"EncriptedFlag", "SetEncriptedFlag"}
													 };
				ProjectReader.CPSUnitInfoAnalyzeTable = new AnalyzeTable(typeof(DbCPSUnitInfo), oCPSUnitInfoColumnMappingArray);
			}
			{
				// Eight rows. The short capitalised keys EPN, CCI and APS reach SetEPN, SetCCI and
				// SetAPS unchanged.
				object[,] oBasicCCIForAACSColumnMappingArray = {
														{"CCIAndOtherInfoType", "SetCCIAndOtherInfoType"},
														{"CCIAndOtherInfoVersion", "SetCCIAndOtherInfoVersion"},
														{"CCIAndOtherInfoDataLength", "SetCCIAndOtherInfoDataLength"},
														{"DigitalOnlyToken", "SetDigitalOnlyToken"},
														{"EPN", "SetEPN"},
														{"CCI", "SetCCI"},
														{"ImageConstraintToken", "SetImageConstraintToken"},
														{"APS", "SetAPS"}
													 };
				ProjectReader.BasicCCIForAACSAnalyzeTable = new AnalyzeTable(typeof(DbBasicCCIForAACS), oBasicCCIForAACSColumnMappingArray);
			}
			{
				// Five rows, the last table this constructor builds. BCAFlag reaches SetBcaFlag,
				// as in BD9InfoStruct.
				object[,] oCPCMFColumnMappingArray = {
														{"CptblVer", "SetCptblVer"},
														{"UniqueID", "SetUniqueID"},
														{"CpMode", "SetCpMode"},
														{"BCAFlag", "SetBcaFlag"},
														{"RegionCode", "SetRegionCode"}
													 };
				ProjectReader.CPCMFAnalyzeTable = new AnalyzeTable(typeof(DbCPCMF), oCPCMFColumnMappingArray);
			}
		}
		#endregion 実行処理
	}
}
