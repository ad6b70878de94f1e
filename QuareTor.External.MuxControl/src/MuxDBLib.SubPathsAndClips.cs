/*
 * Converts the project's BD objects (playlists, SubPaths, playlist marks and clips) into MuxMaker
 * XML objects, each wrapped in a MuxDB container keyed by a BDID. The secondary video and audio
 * builders first resolve a stream entry to its clip stream and copy its reference ids and
 * combination lists. They then derive the coding type and the video or audio attributes through
 * the shared conversion helpers below. The GetMUXIF_ methods read the shared m_listPlayList and
 * m_listClip collections. GetMUXIF_ClipInfo also rebuilds m_listATCDelta and adds to
 * m_seamlessUnitList, so GetMUXIF_ATCDeltaEntry only gives a result once GetMUXIF_ClipInfo has
 * run.
 */
using System;
using System.Collections;

using QuareTor.Common.Exceptions;
using QuareTor.Resource;

using QuareTor.Objects;
using QuareTor.Objects.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.Project;
using QuareTor.Client.ProjectManager;

using QuareTor.Xml;
using QuareTor.Library.BD;
using QuareTor.Xml.MuxMaker;
using QuareTor.External.SimulatorDataEngine;

using ClipInfo = QuareTor.Objects.BD.ClipInfo;
using PlayItem = QuareTor.Objects.BD.PlayItem;
using SubPath = QuareTor.Objects.BD.SubPath;
using SubPlayItem = QuareTor.Objects.BD.SubPlayItem;
using ClipInfoXml = QuareTor.Xml.MuxMaker.ClipInfo;
using SubPathXml = QuareTor.Xml.MuxMaker.SubPath;
using SubPlayItemXml = QuareTor.Xml.MuxMaker.SubPlayItem;
using SubClipEntryXml = QuareTor.Xml.MuxMaker.SubClipEntry;

namespace QuareTor.External.MuxControl
{
	public partial class MuxDBLib
	{
		/// <summary>
		/// Builds a SecondaryVideoStream from a PlayItem's stream entry. The converted coding type
		/// is also handed back through codingType. Any missing piece (unknown entry type,
		/// combination info or video asset) raises InvalidDataException, so the caller never gets a
		/// partly filled stream.
		/// </summary>
		private SecondaryVideoStream SetSecondaryVideoStream(PlayItemStreamInf objStreamInf, PlayList objPlayList, PlayItem objPlayItem, ref StreamCodingType codingType)
		{
			SecondaryVideoStream objSecondaryVideoStream = new SecondaryVideoStream();
			// The entry type is stored first, as a byte, so the reference fields set below match
			// the kind of entry they belong to.
			objSecondaryVideoStream.SetStreamEntryType((byte)objStreamInf.StreamEntry.EntryType);
			ClipStreamInfo objClipStreamInfo;
			// Main-clip entries look the PID up in the PlayItem's own clip. SubPath entries
			// resolve the clip through ClipStreamLib instead. m_listClip is passed by ref, so that
			// call may replace the field.
			if (objStreamInf.StreamEntry.EntryType == StreamEntryType.UsedByPlayItem)
			{
				ClipInfo objClipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
				objClipStreamInfo = objClipInfo.GetClipStreamInfo(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				objSecondaryVideoStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
			}
			else if (objStreamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPath)
			{
				objClipStreamInfo = ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList, objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);
				// SubPath and SubClip entry ids are narrowed to byte for the XML object.
				objSecondaryVideoStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
				objSecondaryVideoStream.SetRefToSubClipEntryId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				objSecondaryVideoStream.SetRefToStreamPidOfSubClip(objStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
			}
			else if (objStreamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPathInMux)
			{
				objClipStreamInfo = ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList, objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);
				// In-mux SubPath entries carry both a main-clip PID and a SubPath id, but no
				// SubClip entry id.
				objSecondaryVideoStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				objSecondaryVideoStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
			}
			else
			{
				string strMessage = 
					string.Format(MessageResourceAccessor.GetMessage("StreamEntryIsInvalid"),
					objPlayItem.ID);
				throw new InvalidDataException(strMessage);
			}

			// This is a hard cast: a stream info that is not PlayItemStreamInf_SecVideo fails with
			// InvalidCastException before the null check below is reached.
			CombInfo_SecVideo_SecAudioForPiP objCombInfoPiPAudio = ((PlayItemStreamInf_SecVideo)objStreamInf).CombInfoCombInfoPiPAudio;
			if (objCombInfoPiPAudio == null)
			{
				string strMessage =
					string.Format(MessageResourceAccessor.GetMessage("SecondaryVideoCombInfo_SecVideo_SecAudioForPiPIsNotFound"),
					objStreamInf.StreamID);
				throw new InvalidDataException(strMessage);
			}
			// Only the first Number_of_secondary_audio_ref_entries slots of the array are copied.
			// Each id is narrowed to byte.
			int iEntriesNum = objCombInfoPiPAudio.Number_of_secondary_audio_ref_entries;
			for (int i = 0; i < iEntriesNum; i++)
			{
				ushort usRef = (ushort)objCombInfoPiPAudio.SecondaryAudioSreamIdRefArray[i];
				objSecondaryVideoStream.AddSecondaryAudioIdRefEntry((byte)usRef);
			}

			CombInfo_SecVideo_PGTextSTForPiP objCombInfoPiPTextST = ((PlayItemStreamInf_SecVideo)objStreamInf).CombInfoPiPTextST;
			if (objCombInfoPiPTextST == null)
			{
				string strMessage = string.Format(MessageResourceAccessor.GetMessage("SecondaryVideoComb_info_Secondary_video_PiP_PG_textSTIsNotFound"), objStreamInf.StreamID);
				throw new InvalidDataException(strMessage);
			}
			// The PiP PG/textST ids are copied the same way, bounded by their own entry count
			// rather than the array length.
			iEntriesNum = objCombInfoPiPTextST.Number_of_PG_textST_ref_entries_for_PiP;
			for (int i = 0; i < iEntriesNum; i++)
			{
				ushort usRef = (ushort)objCombInfoPiPTextST.PGTextSTIdRefForPiPArray[i];
				objSecondaryVideoStream.AddPipPGTextSTIdRefList((byte)usRef);
			}


			int iFrameRate = -1;
			byte bFormat = 0;
			// The clip stream's asset must be a VideoAsset. A null asset is reported with the
			// stream id rather than the PlayItem id.
			VideoAsset vvieeoAsset = (VideoAsset)objClipStreamInfo.StreamAsset;
			if (vvieeoAsset == null)
			{
				string strMessage = string.Format(MessageResourceAccessor.GetMessage("VideoAssetIsNotFound"), objStreamInf.StreamID);
				throw new InvalidDataException(strMessage);
			}
			// The coding type is written back to the ref parameter before the XML fields are set,
			// so the caller sees the same value that is stored.
			codingType = this.ConvertStreamCodingType(vvieeoAsset.CodingType, vvieeoAsset);
			bFormat = GetVideoFormat(vvieeoAsset);
			// FrameRateCode is copied as a raw number and narrowed to byte at the setter below.
			iFrameRate = (int)vvieeoAsset.FrameRateCode;
			
			objSecondaryVideoStream.SetStreamCodingType((byte)codingType);
			objSecondaryVideoStream.SetVideoFormat(bFormat);
			objSecondaryVideoStream.SetFrameRate((byte)iFrameRate);
			
			return objSecondaryVideoStream;
		}

		/// <summary>
		/// Builds a SecondaryAudioStream the same way as the video builder: it resolves the stream
		/// entry, then fills coding type, language, presentation type, sampling frequency and the
		/// primary-audio references. The converted coding type is returned through codingType.
		/// </summary>
		private SecondaryAudioStream SetSecondaryAudioStream(PlayItemStreamInf objStreamInf, PlayList objPlayList, PlayItem objPlayItem, ref StreamCodingType codingType)
		{
			SecondaryAudioStream objSecondaryAudioStream = new SecondaryAudioStream();
			objSecondaryAudioStream.SetStreamEntryType((byte)objStreamInf.StreamEntry.EntryType);
			ClipStreamInfo objClipStreamInfo;
			// The entry-type branches match SetSecondaryVideoStream. Only the setters on the audio
			// object differ.
			if (objStreamInf.StreamEntry.EntryType == StreamEntryType.UsedByPlayItem)
			{
				ClipInfo objClipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
				objClipStreamInfo = objClipInfo.GetClipStreamInfo(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				objSecondaryAudioStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
			}
			else if (objStreamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPath)
			{
				objClipStreamInfo = ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList, objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);
				objSecondaryAudioStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
				objSecondaryAudioStream.SetRefToSubClipEntryId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				objSecondaryAudioStream.SetRefToStreamPidOfSubClip(objStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
			}
			else if (objStreamInf.StreamEntry.EntryType == StreamEntryType.UsedBySubPathInMux)
			{
				objClipStreamInfo = ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList, objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);
				objSecondaryAudioStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				objSecondaryAudioStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
			}
			else
			{
				string strMessage = 
					string.Format(MessageResourceAccessor.GetMessage("StreamEntryIsInvalid"),
					objPlayItem.ID);
				throw new InvalidDataException(strMessage);
			}

			
			// The language falls back to DEFAULT_LANGCODE unless the asset has a code of exactly
			// three characters. For example, a two-letter code or null keeps the default.
			string strLang = DEFAULT_LANGCODE;
			AudioAsset audioAsset = (AudioAsset)objClipStreamInfo.StreamAsset;
			if (audioAsset == null)
			{
				string strMessage = string.Format(MessageResourceAccessor.GetMessage("SecondaryAudioAssetIsNotFound"), objStreamInf.StreamID);
				throw new InvalidDataException(strMessage);
			}
			codingType = this.ConvertStreamCodingType(audioAsset.CodingType, audioAsset);
			if (audioAsset.LanguageCode != null && audioAsset.LanguageCode.Length == 3)
			{
				strLang = audioAsset.LanguageCode;
			}
			objSecondaryAudioStream.SetStreamCodingType((byte)codingType);

			// ESGroupInfo supplies the presentation type and, below, the sampling frequency code.
			// Both are taken from the same asset that gave the coding type.
			byte bPresentationType = ESGroupInfo.GetAudioPresentationType(audioAsset);
			objSecondaryAudioStream.SetAudioLanguageCode(strLang);
			
			if (codingType != StreamCodingType.DTSAudio)
			{
				objSecondaryAudioStream.SetAudioPresentationType(bPresentationType);
				byte bSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
				objSecondaryAudioStream.SetSamplingFrequency(bSamplingFreq);
			}
			else
			{
				objSecondaryAudioStream.SetAudioPresentationType(bPresentationType);
				byte bSamplingFreq = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
				objSecondaryAudioStream.SetSamplingFrequency(bSamplingFreq);
			}
			

			// Unlike the video builder, this uses a safe cast, so a wrong stream info type gives
			// InvalidDataException instead of InvalidCastException.
			PlayItemStreamInf_SecAudio streamInfSecAudio = objStreamInf as PlayItemStreamInf_SecAudio;
			if (streamInfSecAudio == null)
			{
				string strMessage = string.Format(MessageResourceAccessor.GetMessage("SecondaryAudioComb_infoIsNotFound"), objStreamInf.StreamID);
				throw new InvalidDataException(strMessage);
			}
			// Copies the first Number_of_primary_audio_ref_entries primary audio stream ids, each
			// narrowed to byte.
			int iRefNum = streamInfSecAudio.CombInfoPriAudio.Number_of_primary_audio_ref_entries;
			for (int i = 0; i < iRefNum; i++)
			{
				ushort usPrimaryAudioIdRef = (ushort)streamInfSecAudio.CombInfoPriAudio.PrimaryAudioSreamIdRefArray[i];
				objSecondaryAudioStream.AddPrimaryAudioRefEntry((byte)usPrimaryAudioIdRef);
			}
			return objSecondaryAudioStream;
		}


		/// <summary>
		/// Maps an asset CodingType to the MuxMaker StreamCodingType. asset is read only for
		/// DTS-HD, where it must be an AudioDtsHD. Any coding type without a case returns the
		/// enum's zero value set on the first line.
		/// </summary>
		private StreamCodingType ConvertStreamCodingType(CodingType codingType, AbstractAsset asset)
		{
			StreamCodingType resultObj = new StreamCodingType();

			switch (codingType)
			{
				case CodingType.Video_MPEG2:
					resultObj = StreamCodingType.MPEG2Video;
					break;
				case CodingType.Video_MPEG4AVC:
					resultObj = StreamCodingType.MPEG4AVCVideo;
					break;
				case CodingType.Video_VC1:
					resultObj = StreamCodingType.VC1Video;
					break;
				case CodingType.Audio_Wave:
					resultObj = StreamCodingType.LPCMAudio;
					break;
				case CodingType.Audio_AC3:
					resultObj = StreamCodingType.DolbyAC3Audio;
					break;
				case CodingType.Audio_DolbyDigitalPlus_Primary:
					resultObj = StreamCodingType.DolbyDigitalPlusAudio;
					break;
				case CodingType.Audio_DolbyLossless:
					resultObj = StreamCodingType.DolbyLosslessAudio;
					break;
				case CodingType.Audio_DTS:
					resultObj = StreamCodingType.DTSAudio;
					break;
				case CodingType.Audio_DTSHD:
					// DTS-HD splits on the first ExtensionAssignment value. 0 gives plain DTS, 5
					// gives the XLL variant, and every other value gives the except-XLL variant.
					AudioDtsHD dtsHd = (AudioDtsHD)asset;
					if (dtsHd.ExtensionAssignment[0] == 0)	//NormalDTS
					{
						resultObj =StreamCodingType.DTSAudio;
					}
					else if (dtsHd.ExtensionAssignment[0] == 5)	// (0x0101)
					{						
						resultObj =StreamCodingType.DTSHDAudioXLL;
					}
					else
					{
						resultObj =StreamCodingType.DTSHDAudioExceptXLL;
					}
					break;
				case CodingType.Audio_DolbyDigitalPlus_Secondary:
					resultObj =StreamCodingType.DolbyDigitalPlusAudioForSecondary;
					break;
				case CodingType.Audio_DTSHDLBR_Secondary:
					resultObj =StreamCodingType.DTSHDAudioForSecondary;
					break;
				case CodingType.PresentionGraphics:
					resultObj =StreamCodingType.PresentionGraphics;
					break;
				case CodingType.InteractiveGraphics:
					resultObj =StreamCodingType.InteractiveGraphics;
					break;
				case CodingType.TextSubtitle:
					resultObj =StreamCodingType.TextSubtitle;
					break;
			}
			return resultObj;
		}

		/// <summary>
		/// Chooses the video format by codec. Each codec helper keeps an explicitly set VideoFormat
		/// and derives one from the frame height only when it is 0. Other codecs get 0.
		/// </summary>
		private byte GetVideoFormat(VideoAsset video)
		{
			byte retFormat;
			switch (video.CodingType)
			{
				case CodingType.Video_MPEG2:
					retFormat = GetMpeg2VideoFormat((VideoMPEG2)video);
					break;
				case CodingType.Video_MPEG4AVC:
					retFormat = GetAVCVideoFormat((VideoMPEG4AVC)video);
					break;
				case CodingType.Video_VC1:
					retFormat = GetVC1VideoFormat((VideoVC1)video);
					break;
				default:
					retFormat = 0;
					break;
			}
			return retFormat;
		}

		/// <summary>
		/// MPEG-2 derivation uses VerticalSize and ProgressiveSequence. For example, 576 lines
		/// progressive gives 7 and interlaced gives 2. Above 720 lines, progressive gives 6 and
		/// interlaced gives 4 however tall the frame is.
		/// </summary>
		private byte GetMpeg2VideoFormat(VideoMPEG2 video)
		{
			byte retFormat = (byte)video.VideoFormat;
			if (retFormat == 0)
			{
				// The bands are checked from smallest height up, so each height falls into the
				// first band whose limit it does not exceed. For example, 720 lands in the 720
				// band, not the 1080 one.
				if (video.VerticalSize <= 480)
				{
					if (!video.ProgressiveSequence)
					{
						retFormat = 1;
					}
				}
				else if (video.VerticalSize <= 576)
				{
					if (video.ProgressiveSequence)
					{
						retFormat = 7;
					}
					else
					{
						retFormat = 2;
					}
				}
				else if (video.VerticalSize <= 720)
				{
					if (video.ProgressiveSequence)
					{
						retFormat = 5;
					}
					else
					{
						retFormat = 4;
					}
				}
				else if(video.VerticalSize <= 1080)
				{
					if (video.ProgressiveSequence)
					{
						retFormat = 6;
					}
					else
					{
						retFormat = 4;
					}
				}
				else
				{
					if (video.ProgressiveSequence)
					{
						retFormat = 6;
					}
					else
					{
						retFormat = 4;
					}
				}
			}
			return retFormat;
		}

		/// <summary>
		/// AVC derivation looks only at height, not scan type. Up to 480 lines gives 1, up to 576
		/// gives 2, and anything taller gives 4.
		/// </summary>
		private byte GetAVCVideoFormat(VideoMPEG4AVC video)
		{
			byte retFormat = (byte)video.VideoFormat;
			if (retFormat == 0)
			{
				if (video.VerticalSize <= 480)
				{
					retFormat = 1;
				}
				else if (video.VerticalSize <= 576)
				{
					retFormat = 2;
				}
				else if (video.VerticalSize <= 720)
				{
					retFormat = 4;
				}
				else if (video.VerticalSize <= 1080)
				{
					retFormat = 4;
				}
				else
				{
					retFormat = 4;
				}
			}
			return retFormat;
		}

		/// <summary>
		/// VC-1 derivation uses VerticalSize and the INTERLACE flag. Up to 480 lines gives 1
		/// interlaced or 3 otherwise, and up to 576 gives 2 interlaced or 7 otherwise. Up to 720
		/// always gives 5, up to 1080 gives 4 interlaced or 6 otherwise, and taller always gives 4.
		/// </summary>
		private byte GetVC1VideoFormat(VideoVC1 video)
		{
			byte retFormat = (byte)video.VideoFormat;
			if (retFormat == 0)
			{
				if (video.VerticalSize <= 480)
				{
					if (video.INTERLACE)
					{
						retFormat = 1;
					}
					else
					{
						retFormat = 3;
					}
				}
				else if (video.VerticalSize <= 576)
				{
					if (!video.INTERLACE)
					{
						retFormat = 7;
					}
					else
					{
						retFormat = 2;
					}
				}
				else if (video.VerticalSize <= 720)
				{
					retFormat = 5;
				}
				else if (video.VerticalSize <= 1080)
				{
					if (video.INTERLACE)
					{
						retFormat = 4;
					}
					else
					{
						retFormat = 6;
					}
				}
				else
				{
					retFormat = 4;
				}
			}
			return retFormat;
		}



		/// <summary>
		/// Get MUXIF SubPath Object
		/// </summary>
		/// <returns>ArrayList of MuxDBSubPath</returns>
		public ArrayList GetMUXIF_SubPath()
		{
			// A null playlist collection is an error, but an empty one returns null rather than an
			// empty list, so callers must handle both outcomes.
			if (m_listPlayList == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
			}

			int iPLIdx;
			if (m_listPlayList.Count == 0)
			{
				return null;			//No PlayList Exists
			}

			ArrayList tmpMUXIF_SubPathList = new ArrayList();

			// Playlists are walked in collection order and SubPaths in index order. Each SubPath
			// yields one MuxDBSubPath tagged with its playlist's BDID.
			for (iPLIdx=0; iPLIdx < m_listPlayList.Count; iPLIdx++)
			{
				PlayList tmpPlayList = (PlayList)m_listPlayList.GetByIndex(iPLIdx);
				for (int iSPCntr=0; iSPCntr < tmpPlayList.Number_of_SubPaths; iSPCntr++)
				{
					SubPath tmpSubPath = tmpPlayList.GetSubPathByIdx(iSPCntr);

					SubPathXml tmpSubPathXML = new SubPathXml();
					tmpSubPathXML.SetsubPathType((byte)tmpSubPath.SubPathType);
					tmpSubPathXML.SetIsRepeatSubPath(tmpSubPath.IsRepeatSubPath);

					//SubPlayItem
					for (int iSPICntr=0; iSPICntr < tmpSubPath.Number_of_SubPlayItems; iSPICntr++)
					{
						SubPlayItemXml tmpSubPlayItemXML = new SubPlayItemXml();

						SubPlayItem tmpSubPlayItem = tmpSubPath.GetSubPlayItemByIdx(iSPICntr);
						// m_listClip is looked up by ClipInfoID here. A missing clip stops the
						// whole conversion.
						ClipInfo tmpClip = (ClipInfo) m_listClip[tmpSubPlayItem.ClipInfoID];
						if (tmpClip == null)
						{
							throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoObjectIsNotFound"));
						}
						// The clip's file name is its BDID padded to five digits, for example BDID
						// 12 becomes "00012".
						string strClipFname = tmpClip.BDID.ToString("00000");

						tmpSubPlayItemXML.SetClipCodecIdentifier(MUXIF_TYPE_M2TS);	//fix value
						tmpSubPlayItemXML.SetClipInformationFileName(strClipFname);
						tmpSubPlayItemXML.SetSpConnectionCondtion((byte)tmpSubPlayItem.Sp_Connection_Condition);
						tmpSubPlayItemXML.SetRefToStcId(tmpSubPlayItem.Ref_to_STC_id);
						tmpSubPlayItemXML.SetSubPlayItemInTime((ulong)tmpSubPlayItem.SubPlayItem_IN_time);
						tmpSubPlayItemXML.SetSubPlayItemOutTime((ulong)tmpSubPlayItem.SubPlayItem_OUT_time);
						tmpSubPlayItemXML.SetSyncPlayItemId(tmpSubPlayItem.Sync_PlayItem_id);
						tmpSubPlayItemXML.SetSyncStartPtsOfPlayItem((ulong)tmpSubPlayItem.Sync_start_PTS_of_PlayItem);
						tmpSubPlayItemXML.SetIsMultiClipEntries(tmpSubPlayItem.IsMultiClipEntries);
						
						//SubClipEntry
						if (tmpSubPlayItem.IsMultiClipEntries)
						{
							// This runs for Number_of_Clip_entries minus one entries, read from
							// index 0 of the multi-clip list. Each entry names its clip by
							// five-digit BDID and reuses the SubPlayItem's STC id.
							for (int iMCECntr = 0; iMCECntr < tmpSubPlayItem.Number_of_Clip_entries - 1; iMCECntr++)
							{
								SubClipEntryXml tmpSubClipEntryXML = new SubClipEntryXml();

								SubPlayItem.MultiClipEntries tmpClipEntry = tmpSubPlayItem.GetMultiClipEntriesByIdx(iMCECntr);
								ClipInfo tmpClipEntryClip = (ClipInfo) m_listClip[tmpClipEntry.ClipInfoID];
								tmpSubClipEntryXML.SetClipInformationFileName(tmpClipEntryClip.BDID.ToString("00000"));
								tmpSubClipEntryXML.SetClipCodecIdentifier(MUXIF_TYPE_M2TS);
								tmpSubClipEntryXML.SetRefToStcId(tmpSubPlayItem.Ref_to_STC_id);

								tmpSubPlayItemXML.SetSubClipEntry(tmpSubClipEntryXML);
							}
						}

						tmpSubPathXML.AddSubPlayItemList(tmpSubPlayItemXML);
					}
					
					
					MuxDBSubPath muxDbSubPath = new MuxDBSubPath(tmpPlayList.BDID);
					muxDbSubPath.subPath = tmpSubPathXML;

					tmpMUXIF_SubPathList.Add(muxDbSubPath);



				}
			}



			return tmpMUXIF_SubPathList;
		}

		/// <summary>
		/// Get MUXIF PlMark
		/// </summary>
		/// <returns>ArrayList of MuxDBPLMark</returns>
		public ArrayList GetMUXIF_PLMark()
		{
			// Same guards as GetMUXIF_SubPath: a null list throws and an empty list returns null.
			if (m_listPlayList == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
			}

			int iPLIdx;
			if (m_listPlayList.Count == 0)
			{
				return null;			//No PlayList Exists
			}


			ArrayList tmpMUXIF_PLMarkList = new ArrayList();
			for (iPLIdx = 0; iPLIdx < m_listPlayList.Count; iPLIdx++)
			{
				int iPLMCnt;
				PlayList tmpPlayList = (PlayList)m_listPlayList.GetByIndex(iPLIdx);

				// Each playlist mark is copied with entry ES PID 0xFFFF and duration 0. Only mark
				// type, PlayItem reference and time stamp come from the mark.
				for (iPLMCnt=0; iPLMCnt < tmpPlayList.Number_of_PlayList_marks; iPLMCnt++)
				{
					PlayList.PlayListMarkData objPLMark = tmpPlayList.GetPlayListMarkDataByIdx(iPLMCnt);

					PlMark tmpPLMark = new PlMark();
					tmpPLMark.SetMarkType((byte)objPLMark.Mark_Type);
					tmpPLMark.SetRfToPlayItemId((ushort)objPLMark.Ref_to_PlayItem_id);
					tmpPLMark.SetMarkTimeStamp((ulong)objPLMark.Mark_time_stamp);
					tmpPLMark.SetEntryEsPid(0xFFFF);
					tmpPLMark.SetDuration(0);


					MuxDBPLMark muxDbMark = new MuxDBPLMark(tmpPlayList.BDID);
					muxDbMark.plMark = tmpPLMark;
					tmpMUXIF_PLMarkList.Add(muxDbMark);
				}


				// At least PlMark, one specifies start of PlayItem
				if (iPLMCnt == 0)
				{
					PlayList.PlayListMarkData markData = tmpPlayList.GetPlayListMarkDataByIdx(iPLMCnt);
					PlMark plMark = new PlMark();
					plMark.SetMarkType(1);
					plMark.SetRfToPlayItemId(0);

					// The synthetic mark takes the first PlayItem's IN_time. A playlist without
					// PlayItems gets time stamp 0.
					ulong ulMarkTimeStamp = 0;
					if (tmpPlayList.Number_of_PlayItems > 0)
					{
						PlayItem tmpPlayItem = tmpPlayList.GetPlayItemByIdx(0);
						ulMarkTimeStamp = tmpPlayItem.IN_time;
					}
					
					plMark.SetMarkTimeStamp(ulMarkTimeStamp);
					plMark.SetEntryEsPid(0xFFFF);
					plMark.SetDuration(0);
					MuxDBPLMark muxDbMark = new MuxDBPLMark(tmpPlayList.BDID);
					muxDbMark.plMark = plMark;
					tmpMUXIF_PLMarkList.Add(muxDbMark);
				}
			}

			return tmpMUXIF_PLMarkList;
		}


		/// <summary>
		/// SystemInfo Setting
		/// </summary>
		public void SetSystemInfo(SystemInfo objSystemInfo) 
		{
			// A null argument is rejected, so m_systemInfo is only replaced with a real object.
			if (objSystemInfo == null)
			{
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("SystemInfoObjectIsNull"));
			}
			this.m_systemInfo = objSystemInfo;
		}


		/// <summary>
		/// Each call returns a new descriptor that holds only the MUXIF version and clip schema
		/// location constants.
		/// </summary>
		public ClipDescriptorFile GetMUXIF_ClipDescriptorFile()
		{
			ClipDescriptorFile retClipDescriptorFile = new ClipDescriptorFile();
			retClipDescriptorFile.SetVersion(MUXIF_XMLVER);
			retClipDescriptorFile.SetSchemaLocation(MUXIF_CLIPXSD);

			return retClipDescriptorFile;
		}


		/// <summary>
		/// Only clips flagged IsUsed produce a Clpi. Each takes the project's BD-ROM version and is
		/// named and keyed by its five-digit BDID.
		/// </summary>
		public ArrayList GetMUXIF_Clpi()
		{
			ArrayList tmpClpiList = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfo objClip = (ClipInfo)m_listClip.GetByIndex(iClipCnt);

				if (objClip.IsUsed)
				{
					Clpi tmpClipFile = new Clpi();
					tmpClipFile.SetVersionNumber(this.m_prjInfo.BDROMVersion);
					tmpClipFile.SetTypeIndicator(MUXIF_TYPE_CLIP);				//fix value
					tmpClipFile.SetFileName(objClip.BDID.ToString("00000"));

					MuxDBClpi muxDbclpi = new MuxDBClpi(objClip.BDID);
					muxDbclpi.Clpi = tmpClipFile;
					tmpClpiList.Add(muxDbclpi);
				}
			}
			return tmpClpiList;
		}

		/// <summary>
		/// Builds one ClipInfo XML entry for every clip, used or not. It also decides whether the
		/// clip needs ATC delta entries by finding seamless connections out of it, through
		/// PlayItems and through SubPlayItems.
		/// </summary>
		public ArrayList GetMUXIF_ClipInfo()
		{
			ArrayList tmpClipInfoList = new ArrayList();
			// The ATC delta list is rebuilt from scratch on each call, so entries from an earlier
			// call do not carry over.
			m_listATCDelta = new ArrayList();

			for (int iClipCnt = 0; iClipCnt < m_listClip.Count; iClipCnt++)
			{
				ClipInfoXml innerClipInfo = new ClipInfoXml();

				ClipInfo objCli = (ClipInfo)m_listClip.GetByIndex(iClipCnt);
				if (objCli == null)
				{
					throw new InvalidDataException(MessageResourceAccessor.GetMessage("ClipInfoIsNotFound"));
				}

				byte bAppType = (byte)objCli.ApplicationType;
				bool bATCDelta = false;

				//Is PlayItem Seamless
				ArrayList plItemRefList = objCli.AllPlayItemRefs;
				// For each PlayItem that uses this clip, the owning playlist is found by a linear
				// ID scan. If no playlist matches, the counter ends at Count and the reference is
				// skipped.
				for (int plRefCnt = 0; plRefCnt < plItemRefList.Count; plRefCnt++)
				{
					PlayList tmpPlayList = null;
					int iPlayListCnt;
					for (iPlayListCnt = 0; iPlayListCnt < this.m_listPlayList.Count; iPlayListCnt++)
					{
						tmpPlayList = (PlayList)m_listPlayList.GetByIndex(iPlayListCnt);
						if (((ClipInfo.RefPlayItemInfo)plItemRefList[plRefCnt]).PlayListID == tmpPlayList.ID)
						{
							break;
						}
					}

					int iPlayItemIdx;
					if (iPlayListCnt < this.m_listPlayList.Count)
					{
						iPlayItemIdx = tmpPlayList.GetPlayItemIndex(((ClipInfo.RefPlayItemInfo)plItemRefList[plRefCnt]).PlayItemID);
						// Only a PlayItem with a successor is checked. The connection condition of
						// the next PlayItem tells whether this clip joins seamlessly into the next
						// one.
						if (iPlayItemIdx < tmpPlayList.Number_of_PlayItems - 1)
						{
							PlayItem tmpPlayItem = tmpPlayList.GetPlayItemByIdx(iPlayItemIdx + 1);
							if (tmpPlayItem.Connection_condition == ConnectionCondition.Seamless)
							{
								// A seamless unit pairs this clip, as the previous clip, with
								// every clip that can follow it. That is the next PlayItem's clip
								// plus, when it is multi-angle, each angle's clip.
								MuxDBFsPrevious currentMuxDbFsPrevObj = new MuxDBFsPrevious();
								currentMuxDbFsPrevObj.prevClip = objCli;
								ClipInfo nextClip = (ClipInfo) m_listClip[tmpPlayItem.ClipInfoID];
								MuxDBATCDeltaEntry nextMuxDbAtcDeltaEntry = GetMuxDBAtcDeltaEntry(objCli, nextClip);
								m_listATCDelta.Add(nextMuxDbAtcDeltaEntry);
								currentMuxDbFsPrevObj.currentClipList.Add(nextClip);

								if (tmpPlayItem.Is_multi_angle)
								{
									// One ATC delta entry is added per angle counted by
									// Number_of_angles. For example, with 2 angles the seamless
									// PlayItem adds three entries in total.
									for (int iMltAnlCnt = 0; iMltAnlCnt < tmpPlayItem.Number_of_angles; iMltAnlCnt++)
									{
										PlayItem.Angle angle = tmpPlayItem.GetAngle(iMltAnlCnt);
										ClipInfo angleNextClip = (ClipInfo) m_listClip[angle.ClipInfoID];
										MuxDBATCDeltaEntry angleNextMuxDbAtcDeltaEntry = GetMuxDBAtcDeltaEntry(objCli, angleNextClip);
										m_listATCDelta.Add(angleNextMuxDbAtcDeltaEntry);
										currentMuxDbFsPrevObj.currentClipList.Add(angleNextClip);
									}
								}
								bATCDelta = true;
								m_seamlessUnitList.Add(currentMuxDbFsPrevObj);
							}
						}
					}
				}

				//Is SubPlayItem Seamless
				ArrayList subPlayItemRefList = objCli.AllSubPlayItemRefs;
				// SubPlayItem references are resolved the same way: by playlist ID, then SubPath
				// ID, then SubPlayItem index.
				for (int subPlayItemCnt = 0; subPlayItemCnt < subPlayItemRefList.Count; subPlayItemCnt++)
				{
					PlayList tmpPlayList = null;
					int iPlaylistCnt;
					for (iPlaylistCnt = 0; iPlaylistCnt < m_listPlayList.Count; iPlaylistCnt++)
					{
						tmpPlayList = (PlayList)m_listPlayList.GetByIndex(iPlaylistCnt);
						if (((ClipInfo.RefSubPlayItemInfo)subPlayItemRefList[subPlayItemCnt]).PlayListID == tmpPlayList.ID)
						{
							break;
						}
					}

					int iSubPlayItemIdx;
					if (iPlaylistCnt < m_listPlayList.Count)
					{
						SubPath subPath = tmpPlayList.GetSubPathByID(((ClipInfo.RefSubPlayItemInfo)subPlayItemRefList[subPlayItemCnt]).SubPathID);
						iSubPlayItemIdx = subPath.GetSubPlayItemIdxByID(((ClipInfo.RefSubPlayItemInfo)subPlayItemRefList[subPlayItemCnt]).SubPlayItemID);

						if (iSubPlayItemIdx < subPath.Number_of_SubPlayItems - 1)
						{
							// A seamless SubPlayItem connection only counts when this clip has
							// primary or secondary video. It adds an ATC delta entry but no
							// seamless unit and no angle entries.
							if (objCli.VideoStreamNum != 0 || objCli.SecondaryVideoStreamNum != 0)
							{
								SubPlayItem tmpSubPlayItem = subPath.GetSubPlayItemByIdx(iSubPlayItemIdx + 1);
								if (tmpSubPlayItem.Sp_Connection_Condition == SpConnectionCondition.Seamless)
								{
									ClipInfo clip = (ClipInfo) m_listClip[tmpSubPlayItem.ClipInfoID];
									MuxDBATCDeltaEntry muxDbAtcDeltaEntry = GetMuxDBAtcDeltaEntry(objCli, clip);
									m_listATCDelta.Add(muxDbAtcDeltaEntry);

									bATCDelta = true;
								}
							}
						}
					}

				}

				// The recording rate is written only when positive, divided by 8 with integer
				// division. For example, 48000000 becomes 6000000.
				if (objCli.TSRecordingRate > 0)
				{
					innerClipInfo.SetTsRecordingRate((ulong)(objCli.TSRecordingRate / 8));
				}

				innerClipInfo.SetClipStreamType((byte)1);		//AVstream
				innerClipInfo.SetApplicationType(bAppType);
				// The ATC delta flag is true when at least one seamless connection above produced
				// an entry for this clip.
				innerClipInfo.SetIsAtcDelta(bATCDelta);

				MuxDBClipInfo muxDbClipInfo = new MuxDBClipInfo(objCli.BDID);
				muxDbClipInfo.ClipInfo = innerClipInfo;
				tmpClipInfoList.Add(muxDbClipInfo);
			}

			return tmpClipInfoList;
		}

		/// <summary>
		/// The ATC delta entries (MuxDBATCDeltaEntry) collected by the last GetMUXIF_ClipInfo
		/// call, one for each seamless connection out of a clip; null before the first call.
		/// </summary>
		public ArrayList GetMUXIF_ATCDeltaEntry()
		{
			// The same list instance built by GetMUXIF_ClipInfo is returned, not a copy.
			return m_listATCDelta;
		}

		/// <summary>
		/// ATC delta entry of a clip followed seamlessly by another clip: it names the following
		/// clip's Clip Information file (five-digit BDID) with the "M2TS" codec identifier. The
		/// presentation end time is left unset.
		/// </summary>
		private MuxDBATCDeltaEntry GetMuxDBAtcDeltaEntry(ClipInfo prevClip, ClipInfo followingClip)
		{
			AtcDeltaEntries atcDeltaEntries = new AtcDeltaEntries();
			atcDeltaEntries.SetFollowingClipInformationFileName(followingClip.BDID.ToString("00000"));
			atcDeltaEntries.SetClipCodecIdentifier(MUXIF_TYPE_M2TS);

			// The entry is keyed by the previous clip's BDID, so several entries can share one key
			// when a clip has seamless successors or angles.
			MuxDBATCDeltaEntry muxDbAtcDeltaEntry = new MuxDBATCDeltaEntry(prevClip.BDID);
			muxDbAtcDeltaEntry.AtcDeltaEntries = atcDeltaEntries;
			return muxDbAtcDeltaEntry;
		}
	}
}
