/*
 * Turns database audio and video records into in-memory asset objects for the project manager.
 * Each public-facing converter picks a concrete asset class from the record's encode type, then
 * runs a shared base mapping and finally a codec-specific mapping chosen by a second check of the
 * same encode type. Every field is copied only when the record's matching "Flg" check is true or
 * its getter returns non-null, so absent data leaves the asset's own default in place. The Dolby
 * Digital Plus and Dolby Lossless mappings first reuse the AC3 mapping, and the DTS-HD mapping
 * first reuses the DTS mapping.
 */
using System;
using System.Collections;
using QuareTor.Common.Error;
using QuareTor.Common.Interface;
using QuareTor.Library.FileTracking;
using QuareTor.Library.Mui;
using QuareTor.Database;
using QuareTor.Environment;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Xml;
using QuareTor.Xml.SysInfoMaker;
using QuareTor.Resource;
using QuareTor.Library;
using QuareTor.Common;

namespace QuareTor.Client.ProjectManager
{
	public partial class ProjectMngCore
	{
		/// <summary>
		/// Returns null when dbAudio is null, when either the id flag or the is-virtual flag is
		/// false, or when the encode type is not one of the eight handled here. DTS-HD and DTS-HD
		/// LBR secondary share AudioDtsHD, and the two Dolby Digital Plus types share AudioDDP; the
		/// CodingType argument is what tells them apart.
		/// </summary>
		protected AudioAsset ConvertToAssetAudio(DbAudio dbAudio)
		{
			AudioAsset audio = null;

			if (dbAudio != null)
			{
				if (true == dbAudio.IsIdFlg() && true == dbAudio.IsIsVirtualFlg())
				{
					DbEncodeType eDbEncodeType = dbAudio.GetDbEncodeType();
					// Constructor argument order differs by class: AC3, DDP and Dolby Lossless
					// take the CodingType third, DTS and DTS-HD take it last, and Wave takes none.
					if (DbEncodeType.Audio_AC3 == eDbEncodeType)
					{
						audio = new AudioAC3(dbAudio.GetId()
							, dbAudio.GetName()
							, CodingType.Audio_AC3
							, dbAudio.GetIsVirtual()
							, dbAudio.GetFilePath());
					}
					else if (DbEncodeType.Audio_Wave == eDbEncodeType)
					{
						audio = new AudioWave(dbAudio.GetId()
								, dbAudio.GetName()
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath());
					}
					else if (DbEncodeType.Audio_DTS == eDbEncodeType)
					{
						audio = new AudioDts(dbAudio.GetId()
								, dbAudio.GetName()
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath()
								, CodingType.Audio_DTS);
					}
					else if (DbEncodeType.Audio_DolbyDigitalPlus_Primary == eDbEncodeType)
					{
						audio = new AudioDDP(dbAudio.GetId()
								, dbAudio.GetName()
								, CodingType.Audio_DolbyDigitalPlus_Primary
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath());
					}
					else if (DbEncodeType.Audio_DolbyDigitalPlus_Secondary == eDbEncodeType)
					{
						audio = new AudioDDP(dbAudio.GetId()
								, dbAudio.GetName()
								, CodingType.Audio_DolbyDigitalPlus_Secondary
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath());
					}
					else if (DbEncodeType.Audio_DolbyLossless == eDbEncodeType)
					{
						audio = new AudioDDLossless(dbAudio.GetId()
								, dbAudio.GetName()
								, CodingType.Audio_DolbyLossless
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath());
					}
					else if (DbEncodeType.Audio_DTSHD == eDbEncodeType)
					{
						audio = new AudioDtsHD(dbAudio.GetId()
								, dbAudio.GetName()
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath()
								, CodingType.Audio_DTSHD);
					}
					else if (DbEncodeType.Audio_DTSHDLBR_Secondary == eDbEncodeType)
					{
						audio = new AudioDtsHD(dbAudio.GetId()
								, dbAudio.GetName()
								, dbAudio.GetIsVirtual()
								, dbAudio.GetFilePath()
								, CodingType.Audio_DTSHDLBR_Secondary);
					}
				}

				// Runs only after an asset was built, so the casts below only happen for encode
				// types the chain above accepted.
				if(null != audio)
				{
					//abstract
					ConvertToAssetAudioBase(audio, dbAudio);

					// The switch must list the same encode types as the chain above. Each case
					// downcasts dbAudio to the record subclass for that codec, and that cast
					// throws InvalidCastException if the record object is not of that subclass.
					DbEncodeType eDbEncodeType = dbAudio.GetDbEncodeType();
					switch (eDbEncodeType)
					{
					case DbEncodeType.Audio_AC3:
						ConvertToAssetAudioAc3((AudioAC3)audio, (DbAudioAc3)dbAudio);
						break;

					case DbEncodeType.Audio_Wave:
						ConvertToAssetAudioWave((AudioWave)audio, (DbAudioWave)dbAudio);
						break;

					case DbEncodeType.Audio_DTS:
						ConvertToAssetAudioDts((AudioDts)audio, (DbAudioDts)dbAudio);
						break;

					case DbEncodeType.Audio_DTSHD:
					case DbEncodeType.Audio_DTSHDLBR_Secondary:
						ConvertToAssetAudioDtsHD((AudioDtsHD)audio, (DbAudioDtsHD)dbAudio);
						break;

					case DbEncodeType.Audio_DolbyDigitalPlus_Primary:
					case DbEncodeType.Audio_DolbyDigitalPlus_Secondary:
						ConvertToAssetAudioDDPlus((AudioDDP)audio, (DbAudioDDPlus)dbAudio);
						break;

					case DbEncodeType.Audio_DolbyLossless:
						ConvertToAssetAudioDDLossless((AudioDDLossless)audio, (DbAudioDDLossless)dbAudio);
						break;
					}
				}
			}

			return audio;
		}

		/// <summary>
		/// Copies the codec-independent audio fields. A field whose flag is false, or whose getter
		/// returns null, is left untouched on the asset.
		/// </summary>
		protected void ConvertToAssetAudioBase(AudioAsset audio, DbAudio dbAudio)
		{
			if (true == dbAudio.IsBitRateFlg())
			{
				audio.BitRate = dbAudio.GetBitRate();
			}

			if (true == dbAudio.IsFileSizeFlg())
			{
				audio.FileSize = dbAudio.GetFileSize();
			}

			if (null != dbAudio.GetFileTime())
			{
				// The stored file time is a string, so it goes through StringToDateTime rather
				// than being assigned directly.
				audio.LastWriteTime = this.StringToDateTime(dbAudio.GetFileTime());
			}

			if (true == dbAudio.IsFrameRateFlg())
			{
				// The frame rate is cast straight to VideoFrameRate with no check against defined
				// members. This differs from the video mapping, which searches the enum.
				audio.FrameRate = (VideoFrameRate)dbAudio.GetFrameRate();
			}

			if (true == dbAudio.IsNumOfChannelFlg())
			{
				audio.NumberOfChannels = dbAudio.GetNumOfChannel();
			}
			if (true == dbAudio.IsParentFolderIdFlg())
			{
				audio.ParentFolderID = dbAudio.GetParentFolderId();
			}

			if (true == dbAudio.IsSamplingFrequencyFlg())
			{
				audio.SamplingFrequency = dbAudio.GetSamplingFrequency();
			}
			
			{
				string sTmpStr;
				if (null != (sTmpStr = dbAudio.GetLanguageCode()))
				{
					audio.LanguageCode = sTmpStr;
				}
			}

			if (true == dbAudio.IsDurationFlg())
			{
				audio.duration = dbAudio.GetDuration();
			}

			if (true == dbAudio.IsEsFilePathFlg())
			{
				audio.EsFilePath = dbAudio.GetEsFilePath();
			}

			// An ISRC object is attached whenever the record has one, even if all four of its
			// parts are null. In that case the asset gets an ISRC with default parts.
			DbIsrc dbIsrc = dbAudio.GetIsrc();
			if (null != dbIsrc)
			{
				ISRC isrc;
				isrc = new ISRC();

				string sTmpStr;
				if (null != (sTmpStr = dbIsrc.GetCopyrightHolder()))
				{
					isrc.CopyrightHolder = sTmpStr;
				}
				if (null != (sTmpStr = dbIsrc.GetCountryCode()))
				{
					isrc.CountryCode = sTmpStr;
				}
				if (null != (sTmpStr = dbIsrc.GetRecodingNumber()))
				{
					isrc.RecordingNumber = sTmpStr;
				}
				if (null != (sTmpStr = dbIsrc.GetRecodingYear()))
				{
					isrc.RecordingYear = sTmpStr;
				}
				audio.Isrc = isrc;
			}

			// Unlike most fields, the data start time has no flag or null check and is always
			// overwritten.
			audio.DataStartTime = dbAudio.GetDataStartTime();

			if (true == dbAudio.IsIsUpdateFlg())
			{
				audio.UpdateFlag = dbAudio.GetIsUpdate();
			}

			if (true == dbAudio.IsIsCreateAUMapFlg())
			{
				audio.IsCreatedAUMap = dbAudio.GetIsCreateAUMap();
			}
		}

		/// <summary>
		/// Builds a new AC3InfoStruct on every call and replaces whatever AC3Info the asset held.
		/// Fields whose flag is false keep the struct's default value, not any previous value on
		/// the asset.
		/// </summary>
		protected void ConvertToAssetAudioAc3(AudioAC3 audio, DbAudioAc3 dbAc3Info)
		{
			string sTmpStr;
			
			AC3InfoStruct ac3InfoStruct;
			ac3InfoStruct = new AC3InfoStruct();

			if (null != (sTmpStr = dbAc3Info.GetText()))
			{
				ac3InfoStruct.Text = sTmpStr;
			}

			if (true == dbAc3Info.IsBitRateCodeFlg())
			{
				ac3InfoStruct.BitRateCode = dbAc3Info.GetBitRateCode();
			}

			if (true == dbAc3Info.IsBsidFlg())
			{
				ac3InfoStruct.Bsid = dbAc3Info.GetBsid();
			}

			if (true == dbAc3Info.IsAsvcflagsFlg())
			{
				ac3InfoStruct.AsvcFlag = dbAc3Info.GetAsvcflags();
			}

			if (true == dbAc3Info.IsBsmodFlg())
			{
				ac3InfoStruct.Bsmod = dbAc3Info.GetBsmod();
			}

			if (true == dbAc3Info.IsDsurmodFlg())
			{
				ac3InfoStruct.DsurMod = dbAc3Info.GetDsurmod();
			}

			// LangCod and LangCod2 are mapped independently, so a record can carry the second
			// language code without the first.
			if (true == dbAc3Info.IsLangcodFlg())
			{
				ac3InfoStruct.LangCod = dbAc3Info.GetLangcod() ;
			}

			if (true == dbAc3Info.IsLangcod2Flg())
			{
				ac3InfoStruct.LangCod2 = dbAc3Info.GetLangcod2();
			}

			if (true == dbAc3Info.IsFrameSizeCodeFlg())
			{
				ac3InfoStruct.FrameSizeCode = dbAc3Info.GetFrameSizeCode();
			}

			if (true == dbAc3Info.IsMainidFlg())
			{
				ac3InfoStruct.MainID = dbAc3Info.GetMainid();
			}

			if (true == dbAc3Info.IsSampleRateCodeFlg())
			{
				ac3InfoStruct.SampleRateCode = dbAc3Info.GetSampleRateCode();
			}

			if (true == dbAc3Info.IsTextCodeFlg())
			{
				ac3InfoStruct.TextCode = dbAc3Info.GetTextCode();
			}

			if (true == dbAc3Info.IsFullSvcFlg())
			{
				ac3InfoStruct.Full_svc = dbAc3Info.GetFullSvc();
			}

			if (true == dbAc3Info.IsAcmodFlg())
			{
				ac3InfoStruct.Acmod = dbAc3Info.GetAcmod();
			}

			if (true == dbAc3Info.IsLfeonFlg())
			{
				ac3InfoStruct.LfeOn = dbAc3Info.GetLfeon();
			}

			if (true == dbAc3Info.IsNumchannelsFlg())
			{
				ac3InfoStruct.NumChannels = dbAc3Info.GetNumchannels();
			}

			// Assigning the whole struct at the end is needed because the fields are filled on a
			// local copy.
			audio.AC3Info = ac3InfoStruct;
		}

		/// <summary>
		/// Only the two Wave-specific fields are mapped here; the shared fields were already set by
		/// ConvertToAssetAudioBase.
		/// </summary>
		protected void ConvertToAssetAudioWave(AudioWave audio, DbAudioWave dbWave)
		{
			if (true == dbWave.IsBitsPerSampleFlg())
			{
				audio.BitsPerSample = dbWave.GetBitsPerSample();
			}

			if (true == dbWave.IsChannelAssignmentFlg())
			{
				audio.ChannelAssignment = dbWave.GetChannelAssignment();
			}
		}

		/// <summary>
		/// Also called from ConvertToAssetAudioDtsHD, so any field added here also reaches DTS-HD
		/// assets.
		/// </summary>
		protected void ConvertToAssetAudioDts(AudioDts audio, DbAudioDts dbDts)
		{
			if (true == dbDts.IsNumberOfPCMSampleBlocksFlg())
			{
				// The first three DTS fields are cast to UInt16 before assignment, while the
				// core-extension fields below are assigned as returned.
				audio.NumberOfPCMSampleBlocks = (UInt16)dbDts.GetNumberOfPCMSampleBlocks();
			}

			if (true == dbDts.IsChannelArrangementFlg())
			{
				audio.ChannelArrangement = (UInt16)dbDts.GetChannelArrangement();
			}

			if (true == dbDts.IsLowFrequencyEffectsFlagFlg())
			{
				audio.LowFrequencyEffectsFlag = (UInt16)dbDts.GetLowFrequencyEffectsFlag();
			}

			if (true == dbDts.IsIsUsedCoreEXTAudioFlg())
			{
				audio.IsUsedCoreEXTAudio = dbDts.GetIsUsedCoreEXTAudio();
			}

			if (true == dbDts.IsCoreEXTAudioTypeFlg())
			{
				audio.CoreEXTAudioType = dbDts.GetCoreEXTAudioType();
			}

			if (true == dbDts.IsCoreEXTChannelArrangementFlg())
			{
				audio.CoreEXTChannelArrangement = dbDts.GetCoreEXTChannelArrangement();
			}

			if (true == dbDts.IsCoreEXTSamplingFrequencyFlg())
			{
				audio.CoreEXTSamplingFrequency = dbDts.GetCoreEXTSamplingFrequency();
			}
		}

		/// <summary>
		/// Maps the base DTS fields first and then the HD extension fields. The extension fields
		/// are written after the base fields, so anything set in both places ends with the
		/// extension value.
		/// </summary>
		protected void ConvertToAssetAudioDtsHD(AudioDtsHD audio, DbAudioDtsHD dbDtsHD)
		{
			//abstract
			ConvertToAssetAudioDts((AudioDts)audio, (DbAudioDts)dbDtsHD);

			if (true == dbDtsHD.IsExSamplingFrequencyFlg())
			{
				audio.ExSamplingFrequency = dbDtsHD.GetExSamplingFrequency();
			}

			if (true == dbDtsHD.IsExNumberOfChannelsFlg())
			{
				audio.ExNumberOfChannels = (UInt16)dbDtsHD.GetExNumberOfChannels();
			}

			if (true == dbDtsHD.IsExChannelArrangementFlg())
			{
				audio.ExChannelArrangement = dbDtsHD.GetExChannelArrangement();
			}

			// Writes into the asset's existing ExtensionAssignment array rather than creating one.
			// That array must already exist with at least two slots, or these lines throw.
			if (true == dbDtsHD.IsExtensionAssignment1Flg())
			{
				audio.ExtensionAssignment[0] = dbDtsHD.GetExtensionAssignment1();
			}

			if (true == dbDtsHD.IsExtensionAssignment2Flg())
			{
				audio.ExtensionAssignment[1] = dbDtsHD.GetExtensionAssignment2();
			}
		}

		/// <summary>
		/// Fills the AC3 portion first. That step replaces AC3Info with a new struct, and then the
		/// three sub-stream fields specific to Dolby Digital Plus are set.
		/// </summary>
		protected void ConvertToAssetAudioDDPlus(AudioDDP audio, DbAudioDDPlus dbDDPlus)
		{

			//abstract
			ConvertToAssetAudioAc3((AudioAC3)audio, (DbAudioAc3)dbDDPlus);

			if (true == dbDDPlus.IsSubFrameSizeFlg())
			{
				audio.SubFrameSize = dbDDPlus.GetSubFrameSize();
			}

			if (true == dbDDPlus.IsSubAcmodFlg())
			{
				audio.SubAcmod = dbDDPlus.GetSubAcmod();
			}

			if (true == dbDDPlus.IsSubChannelMapFlg())
			{
				audio.SubChannelMap = dbDDPlus.GetSubChannelMap();
			}
		}

		/// <summary>
		/// Fills the AC3 portion first, then the lossless sub-stream fields.
		/// </summary>
		protected void ConvertToAssetAudioDDLossless(AudioDDLossless audio, DbAudioDDLossless dbDDLossless)
		{

			//abstract
			ConvertToAssetAudioAc3((AudioAC3)audio, (DbAudioAc3)dbDDLossless);

			// The ArrayList is copied into a new string array of the same length. A null or empty
			// list leaves SubMLPFilePath unchanged. For example, a list of two paths becomes a
			// two-element array in the same order.
			ArrayList arrayList;
			arrayList = dbDDLossless.GetSubMLPFilePaths();
			if (null != arrayList)
			{
				if (0 < arrayList.Count)
				{
					string[] sSubMLPFilePaths;
					sSubMLPFilePaths = new string[arrayList.Count];
					int i = 0;
					// The foreach casts each element to string, so a non-string element throws
					// InvalidCastException; null elements are copied as null.
					foreach (string str in arrayList)
					{
						sSubMLPFilePaths[i] = str;
						++i;
					}
					audio.SubMLPFilePath = sSubMLPFilePaths;
				}
			}

			if (true == dbDDLossless.IsSubSamplingFrequencyCodeFlg())
			{
				audio.SubSamplingFrequencyCode = dbDDLossless.GetSubSamplingFrequencyCode();
			}

			if (true == dbDDLossless.IsSubNumberOfSubStreamFlg())
			{
				audio.SubNumberOfSubstreams = dbDDLossless.GetSubNumberOfSubStream();
			}

			if (true == dbDDLossless.IsSubChannelAssignmentCodeFlg())
			{
				audio.SubChannelAssignmentCode = dbDDLossless.GetSubChannelAssignmentCode();
			}
		}

		/// <summary>
		/// Uses the same rules as ConvertToAssetAudio. It returns null for a null record, for a
		/// missing id or is-virtual flag, or for encode types other than MPEG-2, MPEG-4 AVC and
		/// VC-1.
		/// </summary>
		protected VideoAsset ConvertToAssetVideo(DbVideo dbVideo)
		{
			VideoAsset video = null;

			if (null != dbVideo)
			{
				if (true == dbVideo.IsIdFlg() && true == dbVideo.IsIsVirtualFlg())
				{
					DbEncodeType eDbEncodeType = dbVideo.GetDbEncodeType();
					if (DbEncodeType.Video_MPEG2 == eDbEncodeType)
					{
						video = new VideoMPEG2(dbVideo.GetId()
							, dbVideo.GetName()
							, dbVideo.GetIsVirtual()
							, dbVideo.GetFilePath());
					}
					else if (DbEncodeType.Video_MPEG4AVC == eDbEncodeType)
					{
						video = new VideoMPEG4AVC(dbVideo.GetId()
							, dbVideo.GetName()
							, dbVideo.GetIsVirtual()
							, dbVideo.GetFilePath());
					}
					else if (DbEncodeType.Video_VC1 == eDbEncodeType)
					{
						video = new VideoVC1(dbVideo.GetId()
							, dbVideo.GetName()
							, dbVideo.GetIsVirtual()
							, dbVideo.GetFilePath());
					}
				}

				// The codec mappers take the base VideoAsset rather than a downcast asset, and
				// only the record is downcast. A record that is not the matching Db subclass
				// throws InvalidCastException.
				if (null != video)
				{
					//abstract
					ConvertToAssetVideoBase(video, dbVideo);

					DbEncodeType eDbEncodeType = dbVideo.GetDbEncodeType();
					switch (eDbEncodeType)
					{
					case DbEncodeType.Video_MPEG2:
						ConvertToAssetMpeg2Info(video, (DbMpeg2)dbVideo);
						break;

					case DbEncodeType.Video_MPEG4AVC:
						ConvertToAssetMpeg4AvcInfo(video, (DbMpeg4Avc)dbVideo);
						break;

					case DbEncodeType.Video_VC1:
						ConvertToAssetVC1Info(video, (DbVC1)dbVideo);
						break;
					}
				}
			}

			return video;
		}

		/// <summary>
		/// Convert VideoAsset from DbVideo
		/// </summary>
		/// <param name="video"></param>
		/// <param name="dbVideo"></param>
		protected void ConvertToAssetVideoBase(VideoAsset video, DbVideo dbVideo)
		{
			if (true == dbVideo.IsAspectRatioFlg())
			{
				// The stored byte is matched against the underlying value of each AspectRatio
				// member. The field is first set to (AspectRatio)(-1), so a byte that matches no
				// member leaves that out-of-range value in place.
				byte berValue = dbVideo.GetAspectRatio();
				video.AspectRatioCode = (QuareTor.Objects.Asset.AspectRatio)(-1);
				foreach (AspectRatio eTmp in Enum.GetValues(typeof(AspectRatio)))
				{
					if (berValue == (byte)eTmp)
					{
						video.AspectRatioCode = eTmp;
						break;
					}
				}
			}

			if (true == dbVideo.IsBClosedCaptionInsertFlgFlg())
			{
				video.ClosedCaptionInsertFlag = dbVideo.GetBClosedCaptionInsertFlg();
			}

			if (true == dbVideo.IsBitRateFlg())
			{
				video.BitRate = dbVideo.GetBitRate();
			}

			if (true == dbVideo.IsFileSizeFlg())
			{
				video.FileSize = dbVideo.GetFileSize();
			}

			if (null != dbVideo.GetFileTime())
			{
				video.LastWriteTime = this.StringToDateTime(dbVideo.GetFileTime());
			}

			if (true == dbVideo.IsFrameRateFlg())
			{
				byte berValue = dbVideo.GetFrameRate();
				// Uses the same lookup as the aspect ratio, with -1 kept when no VideoFrameRate
				// member matches the stored byte.
				video.FrameRateCode = (QuareTor.Objects.Asset.VideoFrameRate)(-1);
				foreach (VideoFrameRate eTmp in Enum.GetValues(typeof(VideoFrameRate)))
				{
					if (berValue == (byte)eTmp)
					{
						video.FrameRateCode = eTmp;
						break;
					}
				}
			}

			if (true == dbVideo.IsHorizontalSizeFlg())
			{
				video.HorizontalSize = dbVideo.GetHorizontalSize();
			}

			if (true == dbVideo.IsNumOfFramesFlg())
			{
				video.NumOfFrames = dbVideo.GetNumOfFrames();
			}

			if (true == dbVideo.IsIsDropFramesFlg())
			{
				video.IsDropFrame = dbVideo.GetIsDropFrames();
			}

			if (true == dbVideo.IsParentFolderIdFlg())
			{
				video.ParentFolderID = dbVideo.GetParentFolderId();
			}

			if (true == dbVideo.IsVerticalSizeFlg())
			{
				video.VerticalSize = dbVideo.GetVerticalSize();
			}

			if (true == dbVideo.IsVideoFormatFlg())
			{
				byte berValue = dbVideo.GetVideoFormat();
				// Unlike the two lookups above, an unmatched video format falls back to value 0
				// rather than -1.
				video.VideoFormat = (QuareTor.Objects.Asset.VideoFormatCode)0;
				foreach (VideoFormatCode eTmp in Enum.GetValues(typeof(VideoFormatCode)))
				{
					if (berValue == (byte)eTmp)
					{
						video.VideoFormat = eTmp;
						break;
					}
				}
			}

			{
				string cTmpStr;
				if (null != (cTmpStr = dbVideo.GetMuiFile()))
				{
					video.MUIFile = cTmpStr;
				}
			}

			if (true == dbVideo.IsIsUpdateFlg())
			{
				video.UpdateFlag = dbVideo.GetIsUpdate();
			}

			if (true == dbVideo.IsIsCreateAUMapFlg())
			{
				video.IsCreatedAUMap = dbVideo.GetIsCreateAUMap();
			}

			if (true == dbVideo.IsVideoTypeFlg())
			{
				// The video type is cast directly, with no check against defined members.
				video.VideoType = (VideoType)dbVideo.GetVideoType();
			}

			DbIsrc dbIsrc = dbVideo.GetIsrc();
			if (null != dbIsrc)
			{
				ISRC isrc;
				isrc = new ISRC();

				string cTmpStr;
				if (null != (cTmpStr = dbIsrc.GetCopyrightHolder()))
				{
					isrc.CopyrightHolder = cTmpStr;
				}
				if (null != (cTmpStr = dbIsrc.GetCountryCode()))
				{
					isrc.CountryCode = cTmpStr;
				}
				if (null != (cTmpStr = dbIsrc.GetRecodingNumber()))
				{
					isrc.RecordingNumber = cTmpStr;
				}
				if (null != (cTmpStr = dbIsrc.GetRecodingYear()))
				{
					isrc.RecordingYear = cTmpStr;
				}
				video.Isrc = isrc;
			}

			// A closed-caption struct is built whenever the record has one. Each of its fields,
			// including the language, is copied only when present.
			ClosedCaption dbCc = dbVideo.GetClosedCaption();
			if (null != dbCc)
			{
				ClosedCaptionInfoStruct ccInfo;
				ccInfo = new ClosedCaptionInfoStruct();

				if (true == dbCc.IsCaptionServiceNumberFlg())
				{
					ccInfo.CaptionServiceNumber = dbCc.GetCaptionServiceNumber();
				}

				if (true == dbCc.IsCcTypeFlg())
				{
					ccInfo.bCCType = dbCc.GetCcType();
				}

				if (true == dbCc.IsEasyReaderFlg())
				{
					ccInfo.bEasyReader = dbCc.GetEasyReader();
				}

				if (true == dbCc.IsLine21FieldFlg())
				{
					ccInfo.bLine21Number = dbCc.GetLine21Field();
				}

				if (true == dbCc.IsWideAspectRatioFlg())
				{
					ccInfo.bWideAspectRatio = dbCc.GetWideAspectRatio();
				}

				if (null != dbCc.GetLanguage())
				{
					ccInfo.Lauguage = dbCc.GetLanguage();
				}

				// Assigning the filled struct at the end is needed for the same reason as AC3Info:
				// the fields were filled on a local copy.
				video.ClosedCaptionInfo = ccInfo;
			}

			Timecode dbTimeCode = dbVideo.GetDataStartTime();
			if (null != dbTimeCode)
			{
				TimeCode tc;
				tc = new TimeCode();

				// All four timecode parts must be flagged. If any is missing, the new TimeCode is
				// discarded and DataStartTime keeps its existing value, so a partial timecode is
				// never stored.
				if(true == dbTimeCode.IsHourFlg() && true == dbTimeCode.IsMinuteFlg() && true == dbTimeCode.IsSecondFlg() && true == dbTimeCode.IsFrameFlg())
				{
					tc.Hours = dbTimeCode.GetHour();
					tc.Minutes = dbTimeCode.GetMinute();
					tc.Seconds = dbTimeCode.GetSecond();
					tc.Frames = dbTimeCode.GetFrame();
					video.DataStartTime = tc;
				}
			}

			// The same variable is reused for the end timecode, which follows the same
			// all-four-parts rule for DataEndTime.
			dbTimeCode = dbVideo.GetDataEndTime();
			if (null != dbTimeCode)
			{
				TimeCode tc;
				tc = new TimeCode();

				if (true == dbTimeCode.IsHourFlg() && true == dbTimeCode.IsMinuteFlg() && true == dbTimeCode.IsSecondFlg() && true == dbTimeCode.IsFrameFlg())
				{
					tc.Hours = dbTimeCode.GetHour();
					tc.Minutes = dbTimeCode.GetMinute();
					tc.Seconds = dbTimeCode.GetSecond();
					tc.Frames = dbTimeCode.GetFrame();
					video.DataEndTime = tc;
				}
			}

			if (null != dbVideo.GetEsFilePathList())
			{
				// The list returned by GetEsFilePathList is assigned as is, with no per-element
				// copy.
				video.EsFilePathList = dbVideo.GetEsFilePathList();
			}

			if (true == dbVideo.IsMultiEsFlagFlg())
			{
				video.MultiEsFlag = dbVideo.GetMultiEsFlag();
			}
		}
		
		/// <summary>
		/// Convert VideoAsset. MPEG2Info from DbVideo
		/// </summary>
		/// <param name="video"></param>
		/// <param name="dbMpeg2"></param>
		protected void ConvertToAssetMpeg2Info(VideoAsset video, DbMpeg2 dbMpeg2)
		{
			// Does nothing unless the asset is actually a VideoMPEG2. CodingType is set here
			// because the MPEG-2 constructor call in ConvertToAssetVideo does not take one.
			if (video is VideoMPEG2)
			{
				video.CodingType = CodingType.Video_MPEG2;

				if (true == dbMpeg2.IsBProgressiveSequenceFlg())
				{
					((VideoMPEG2)video).ProgressiveSequence = dbMpeg2.GetBProgressiveSequence();
				}

				if (true == dbMpeg2.IsProfileAndLevelFlg())
				{
					((VideoMPEG2)video).ProfileAndLevel = dbMpeg2.GetProfileAndLevel();
				}

				if (true == dbMpeg2.IsVbvBufferSizeFlg())
				{
					((VideoMPEG2)video).VBVBufferSize = dbMpeg2.GetVbvBufferSize();
				}

				// Each MPEG-2 field needs its own flag, so a record can supply any subset of the
				// four.
				if (true == dbMpeg2.IsLocalHeaderFlg())
				{
					((VideoMPEG2)video).LocalHeader = dbMpeg2.GetLocalHeader();
				}
			}
		}
	}
}
