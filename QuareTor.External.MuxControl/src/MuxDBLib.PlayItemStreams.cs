/*
 * Turns the project's playlists into the record objects the MUX interface consumes, in three
 * separate passes over the shared m_listPlayList: picture-in-picture extension data per playlist,
 * a UO mask per play item, and one stream record per STN table entry of each play item. Each pass
 * throws when the playlist list is null and returns null when it is empty. The stream pass hands
 * each entry to a per-kind builder. Each builder resolves the entry's clip stream through the
 * project manager or ClipStreamLib, copies reference IDs and asset attributes into the MUX stream
 * object, and reports the coding type back through a ref parameter.
 */
using System;
using System.Collections;

using QuareTor.Client.ProjectManager;
using QuareTor.Common.Exceptions;
using QuareTor.Library.BD;
using QuareTor.Objects.Asset;
using QuareTor.Objects.BD;
using QuareTor.Resource;
using QuareTor.Xml.MuxMaker;
using QuareTor.External.SimulatorDataEngine;

using ClipInfo = QuareTor.Objects.BD.ClipInfo;
using PlayItem = QuareTor.Objects.BD.PlayItem;



namespace QuareTor.External.MuxControl
{
	public partial class MuxDBLib
	{
		/// <summary>
		/// Builds one MuxPlayListExtensionData for each playlist that carries PiP metadata and
		/// skips the rest, so the result can be shorter than the playlist list. It can also be an
		/// empty list when no playlist has metadata.
		/// </summary>
		public ArrayList GetMUXIF_PlayListExtensionData()
		{
			//--------------------------------------
			// 例外チェック
			//--------------------------------------
			if(null == m_listPlayList)
			{
				// A null list is treated as a broken state and throws. An empty list is not an
				// error and yields null rather than an empty ArrayList, so callers must check for
				// both.
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
			}
			//--------------------------------------
			// 空チェック
			//--------------------------------------
			if(0 == m_listPlayList.Count)
			{
				return null;
			}

			//--------------------------------------
			// MUX-IFのStructに変換
			//--------------------------------------
			ArrayList arrMuxPlayListExtData = new ArrayList();
			for(int cntPlayList = 0; cntPlayList < m_listPlayList.Count; cntPlayList++)
			{
				// GetByIndex walks the collection in its stored order, so the output follows that
				// order.
				PlayList playList =
					(PlayList)m_listPlayList.GetByIndex(cntPlayList);

				// This is a direct cast, so ExtensionData of any other type throws
				// InvalidCastException. Only a null value leads to the playlist being skipped
				// below.
				PipMetadata pipMetadata =
					(PipMetadata)playList.ExtensionData;

				if(null != pipMetadata)
				{
					MuxPlayListExtensionData playListExtensionData =
						new MuxPlayListExtensionData(playList.BDID);

					QuareTor.Xml.MuxMaker.ExtensionData extensionData =
						new QuareTor.Xml.MuxMaker.ExtensionData();

					ExtDataEntries extDataEntries =
						new ExtDataEntries();

					// Each extension data object gets exactly one entry descriptor and one
					// DataBlock, built below.
					extDataEntries.SetId1(1);
					extDataEntries.SetId2(1);

					extensionData.AddExtDataEntriesList(extDataEntries);

					DataBlock dataBlock =
						new DataBlock();

					// For each PiP block header, one header is appended to the DataBlock's header
					// list and one MetaDataBlock to its block list. The two lists therefore stay
					// index-aligned, with header N describing block N.
					for(int cntPiPBlockHeaderEntry = 0;
						cntPiPBlockHeaderEntry < pipMetadata.NumOfPiPBlockHeaderEntries;
						cntPiPBlockHeaderEntry++)
					{
						PipMetadata.PipBlockHeader pipInfo =
							pipMetadata.GetPiPInfoByIdx(cntPiPBlockHeaderEntry);

						QuareTor.Xml.MuxMaker.MetaDataBlockHeader
							muxMetaDataBlockHeader = new QuareTor.Xml.MuxMaker.MetaDataBlockHeader();

						muxMetaDataBlockHeader.SetRefToPlayItemId(
							(ushort)pipInfo.RefToPlayItemId);
						muxMetaDataBlockHeader.SetRefToSecondartVideoStreamId(
							(byte)pipInfo.RefToSecVideoStreamId);
						muxMetaDataBlockHeader.SetPipTimelineType(
							(byte)pipInfo.PipTimelineType);
						muxMetaDataBlockHeader.SetDisplayFlag(
							pipInfo.TrickPlayingFlag);
						muxMetaDataBlockHeader.SetIsLumaKey(
							pipInfo.IsLumaKey);
						// The upper luma limit is written only when luma keying is on; otherwise
						// the MUX header keeps whatever default it was constructed with.
						if(true == pipInfo.IsLumaKey)
						{
							muxMetaDataBlockHeader.SetUpperLimitLumaKey(
								pipInfo.UpperLimitLumaKey);
						}

						dataBlock.AddMetadataBlockHeaderEntriesList(
							muxMetaDataBlockHeader);

						QuareTor.Xml.MuxMaker.MetaDataBlock
							muxMetaDataBlock = new QuareTor.Xml.MuxMaker.MetaDataBlock();

						// Each PiP composition entry becomes one PipMetadataEntries inside this
						// header's MetaDataBlock, in source order.
						for(int cntPiPMetaEntry = 0;
							cntPiPMetaEntry < pipInfo.NumOfPiPBlockDataEntries;
							cntPiPMetaEntry++)
						{
							PipMetadataEntries muxPiPMetadataEntries =
								new PipMetadataEntries();

							PipMetadata.PipBlockHeader.PipBlockData pipComposition =
								pipInfo.GetPiPCompositionByIdx(cntPiPMetaEntry);

							muxPiPMetadataEntries.SetPipMetadataTimeStamp(
								pipComposition.PiPTimeStamp);

							ushort pipHoriPos = pipComposition.PiPHorizontalPosition;
							ushort pipVertPos = pipComposition.PiPVerticalPosition;

							// Full-screen scaling overrides the stored position. For example, an
							// entry at (640, 360) with FullScreenScaling is written as (0, 0),
							// while any other scale type keeps (640, 360).
							if(PipScaleType.FullScreenScaling
								== pipComposition.PiPScaleType)
							{
								pipHoriPos = 0;
								pipVertPos = 0;
							}

							muxPiPMetadataEntries.SetPipHorizontalPosition(
								pipHoriPos);
							muxPiPMetadataEntries.SetPipVerticalPosition(
								pipVertPos);
							// The scale type enum is written as its raw byte value.
							muxPiPMetadataEntries.SetPipScale(
								(byte)pipComposition.PiPScaleType);

							muxMetaDataBlock.AddPipMetadataEntriesList(
								muxPiPMetadataEntries);
						}

						dataBlock.AddMetadataBlockEntriesList(muxMetaDataBlock);
					}

					extensionData.AddDataBlockList(dataBlock);

					// The finished extension data is attached only after all of its headers and
					// blocks are filled in.
					playListExtensionData.extensionData = extensionData;
					playListExtensionData.playList_id = playList.BDID;

					arrMuxPlayListExtData.Add(playListExtensionData);
				}
			}

			return arrMuxPlayListExtData;
		}

		/// <summary>
		/// Mux用のDBデータを作成する
		/// </summary>
		public ArrayList GetMUXIF_PlayItemUoMask()
		{
			//--------------------------------------
			// 例外チェック
			//--------------------------------------
			if(null == m_listPlayList)
			{
				// Same null and empty handling as the other passes: null throws, empty returns
				// null.
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
			}
			//--------------------------------------
			// 空チェック
			//--------------------------------------
			if(0 == m_listPlayList.Count)
			{
				return null;
			}

			//--------------------------------------
			// MUX-IFのStructに変換
			//--------------------------------------
			ArrayList arrMuxPlayItemUoMask = new ArrayList();
			for(int cntPlayList = 0; cntPlayList < m_listPlayList.Count; cntPlayList++)
			{
				PlayList playList =
					(PlayList)m_listPlayList.GetByIndex(cntPlayList);

				// Produces one record per play item across all playlists, with no filtering, so
				// the count equals the total number of play items.
				for(int cntPlayItem = 0; cntPlayItem < playList.Number_of_PlayItems; cntPlayItem++)
				{
					PlayItem playItem = playList.GetPlayItemByIdx(cntPlayItem);

					// ConvertMuxUOmask translates the play item's UO mask table into the MUX-side
					// UoMaskTable.
					UoMaskTable muxUoMaskTable = this.ConvertMuxUOmask(playItem.UO_mask_table);

					// The record is keyed by the playlist's BDID and the zero-based position of
					// the play item in that playlist, not by the play item's own ID.
					MuxDBUoMask muxDBUoMask = new MuxDBUoMask(playList.BDID, cntPlayItem);
					muxDBUoMask.uoMask = muxUoMaskTable;

					arrMuxPlayItemUoMask.Add(muxDBUoMask);
				}
			}

			return arrMuxPlayItemUoMask;
		}

		/// <summary>
		/// Mux用のDBデータを作成する
		/// </summary>
		public System.Collections.ArrayList GetMUXIF_ItemStream()
		{
			//--------------------------------------
			// 例外チェック
			//--------------------------------------
			if(null == m_listPlayList)
			{
				// Same null and empty handling as the other passes: null throws, empty returns
				// null.
				throw new InvalidDataException(MessageResourceAccessor.GetMessage("PlayListObjectIsNull"));
			}
			//--------------------------------------
			// 空チェック
			//--------------------------------------
			if(0 == m_listPlayList.Count)
			{
				return null;
			}

			//--------------------------------------
			// MUX-IFのStructに変換
			//--------------------------------------
			ArrayList arrMuxItemStream = new ArrayList();
			// For every play item, stream records are appended grouped by kind, in a fixed order:
			// primary video, primary audio, secondary video, PG/TextST, IG, then secondary audio.
			// Each record carries the playlist BDID and the play item index.
			for(int cntPlayList = 0; cntPlayList < m_listPlayList.Count; cntPlayList++)
			{
				PlayList playList =
					(PlayList)m_listPlayList.GetByIndex(cntPlayList);

				for(int cntPlayItem = 0; cntPlayItem < playList.Number_of_PlayItems; cntPlayItem++)
				{
					//--------------------------------------
					// ビデオ
					//--------------------------------------
					PlayItem playItem = playList.GetPlayItemByIdx(cntPlayItem);
					// These locals are reused across the kind loops below; each loop assigns a
					// fresh value before use.
					MuxDBItemStream muxItemStream;
					PlayItemStreamInf playItemStreamInf;
					PlayItem.STN_table stnTable = playItem.GetSTN_table;
					for(int cntVideoStreamEntry = 0;
						cntVideoStreamEntry < stnTable.Number_of_video_stream_entries;
						cntVideoStreamEntry++)
					{
						muxItemStream = new MuxDBItemStream(
							playList.BDID ,cntPlayItem);

						playItemStreamInf = stnTable.GetVideoStream(0);

						// Each Set* builder fills codingType through its ref parameter. That value
						// is copied onto the record beside the built stream object.
						StreamCodingType codingType = default(StreamCodingType);
						QuareTor.Xml.MuxMaker.VideoStream videoStream =
							SetPrimaryVideoStream(playItemStreamInf, playList, playItem, ref codingType);

						muxItemStream.StreamCodingType = codingType;
						muxItemStream.stream = videoStream;

						arrMuxItemStream.Add(muxItemStream);
					}

					//--------------------------------------
					// プライマリオーディオ
					//--------------------------------------
					int numOfPrimaryAudioStreamEntries = stnTable.Number_of_primary_audio_stream_entries;
					for(int cntAudioStreamEntries = 0;
						cntAudioStreamEntries < numOfPrimaryAudioStreamEntries;
						cntAudioStreamEntries++)
					{
						muxItemStream = new MuxDBItemStream(
							playList.BDID ,cntPlayItem);

						// Primary audio entries are fetched by their own index, one record each.
						playItemStreamInf = stnTable.GetPrimaryAudioStream(cntAudioStreamEntries);

						StreamCodingType codingType = default(StreamCodingType);
						QuareTor.Xml.MuxMaker.AudioStream audioStream =
							SetPrimaryAudioStream(playItemStreamInf, playList, playItem, ref codingType);

						muxItemStream.StreamCodingType = codingType;
						muxItemStream.stream = audioStream;

						arrMuxItemStream.Add(muxItemStream);
					}

					//--------------------------------------
					// セコンダリビデオ
					//--------------------------------------
					ArrayList arrPgTextStIDRefForPiP = new ArrayList();
					PlayItemStreamInf_SecVideo playItemStreamInfSecVideo;
					for(int cntSecVideoStreamEntries = 0;
						cntSecVideoStreamEntries < stnTable.Number_of_secondary_video_stream_entries;
						cntSecVideoStreamEntries++)
					{
						muxItemStream = new MuxDBItemStream(
							playList.BDID, cntPlayItem);

						// Secondary video is read through the play item rather than the STN table
						// local, and yields the extended PlayItemStreamInf_SecVideo that carries
						// the PG/TextST combination list.
						playItemStreamInfSecVideo = playItem.GetSecondaryVideoStreamFromSTN_table(cntSecVideoStreamEntries);

						StreamCodingType codingType = default(StreamCodingType);
						QuareTor.Xml.MuxMaker.SecondaryVideoStream secondaryVideoStream =
							SetSecondaryVideoStream(playItemStreamInfSecVideo, playList, playItem, ref codingType);

						muxItemStream.StreamCodingType = codingType;
						muxItemStream.stream = secondaryVideoStream;
						// IsSecondary marks secondary video records, and is set again for
						// secondary audio below; other kinds leave it at its default.
						muxItemStream.IsSecondary = true;

						arrMuxItemStream.Add(muxItemStream);

						for(int cntCombInfoPGTextST = 0;
							cntCombInfoPGTextST < playItemStreamInfSecVideo.Number_of_CombInfoPGTextST;
							cntCombInfoPGTextST++)
						{
							ushort pgTextStID = playItemStreamInfSecVideo.GetPGTextSTIdRefForPiP(cntCombInfoPGTextST);
							// The Contains check keeps each ID once, even when several secondary
							// video streams name the same PG/TextST stream.
							if(false == arrPgTextStIDRefForPiP.Contains(pgTextStID))
							{
								arrPgTextStIDRefForPiP.Add(pgTextStID);
							}
						}
					}

					//--------------------------------------
					// PG TextST
					//--------------------------------------
					int numOfPgTextStEntries = stnTable.Number_of_PG_textST_stream_entries;
					for(int cntPgTextStEntries = 0;
						cntPgTextStEntries < numOfPgTextStEntries;
						cntPgTextStEntries++)
					{
						muxItemStream = new MuxDBItemStream(
							playList.BDID ,cntPlayItem);

						playItemStreamInf = stnTable.GetPG_textSTStream(cntPgTextStEntries);

						StreamCodingType codingType = default(StreamCodingType);
						QuareTor.Xml.MuxMaker.PgTextStStream pgTextStStream =
							SetPGTextSTStream(playItemStreamInf, playList, playItem, ref codingType);

						muxItemStream.StreamCodingType = codingType;
						muxItemStream.stream = pgTextStStream;

						// The PG/TextST entry index is compared against the IDs gathered above.
						// The cast to ushort matters because ArrayList.Contains uses Equals on
						// boxed values, and a boxed int never equals a boxed ushort. For example,
						// if the gathered IDs are [0, 2], entries 0 and 2 get IsForPiP and entry 1
						// does not.
						if(true == arrPgTextStIDRefForPiP.Contains((ushort)cntPgTextStEntries))
						{
							muxItemStream.IsForPiP = true;
						}

						arrMuxItemStream.Add(muxItemStream);
					}

					//--------------------------------------
					// IG
					//--------------------------------------
					for(int cntIgStreamEntries = 0;
						cntIgStreamEntries < stnTable.Number_of_IG_stream_entries;
						cntIgStreamEntries++)
					{
						muxItemStream = new MuxDBItemStream(
							playList.BDID, cntPlayItem);

						// IG entries produce plain records with no secondary or PiP flag.
						playItemStreamInf = stnTable.GetIGStream(cntIgStreamEntries);

						StreamCodingType codingType = default(StreamCodingType);
						QuareTor.Xml.MuxMaker.IgStream igStream =
							SetIGStream(playItemStreamInf, playList, playItem, ref codingType);

						muxItemStream.StreamCodingType = codingType;
						muxItemStream.stream = igStream;

						arrMuxItemStream.Add(muxItemStream);
					}

					//--------------------------------------
					// セコンダリオーディオ
					//--------------------------------------
					int numOfSecondaryAudioStreamEntries = stnTable.Number_of_secondary_audio_stream_entries;
					for(int cntSecondaryAudioStreamEntries = 0;
						cntSecondaryAudioStreamEntries < numOfSecondaryAudioStreamEntries;
						cntSecondaryAudioStreamEntries++)
					{
						muxItemStream = new MuxDBItemStream(
							playList.BDID, cntPlayItem);

						// Secondary audio entries are resolved through the same builder pattern
						// and flagged IsSecondary.
						playItemStreamInf =
							stnTable.GetSecondaryAudioStream(cntSecondaryAudioStreamEntries);

						StreamCodingType codingType = default(StreamCodingType);
						QuareTor.Xml.MuxMaker.SecondaryAudioStream secondaryAudioStream =
							SetSecondaryAudioStream(playItemStreamInf, playList, playItem, ref codingType);

						muxItemStream.StreamCodingType = codingType;
						muxItemStream.stream = secondaryAudioStream;
						muxItemStream.IsSecondary = true;

						arrMuxItemStream.Add(muxItemStream);
					}
				}
			}

			// Each record holds the MUX stream object in its stream field. Consumers tell the
			// kinds apart by that object's type, StreamCodingType and the IsSecondary and IsForPiP
			// flags.
			return arrMuxItemStream;
		}

		/// <summary>
		/// Builds the MUX primary video stream. The entry type picks how the clip stream is found
		/// and which reference IDs are written. The video asset then supplies coding type, video
		/// format and frame rate. Both a bad entry type and a missing asset throw
		/// InvalidDataException.
		/// </summary>
		private QuareTor.Xml.MuxMaker.VideoStream SetPrimaryVideoStream(PlayItemStreamInf objStreamInf,
			PlayList objPlayList, PlayItem objPlayItem, ref StreamCodingType codingType)
		{
			VideoAsset videoAsset;
			QuareTor.Xml.MuxMaker.VideoStream videoStream
				= new QuareTor.Xml.MuxMaker.VideoStream();

			// The entry type is written first, whichever branch follows. The three accepted entry
			// types and the throwing fallback are repeated in all four builders in this class.
			videoStream.SetStreamEntryType((byte)objStreamInf.StreamEntry.EntryType);

			ClipInfo clipInfo;
			ClipStreamInfo clipStreaminfo;

			if(StreamEntryType.UsedByPlayItem == objStreamInf.StreamEntry.EntryType)
			{
				// Play-item entries resolve the clip through the project manager by the play
				// item's ClipInfoID, then find the stream in that clip by its main-clip PID.
				clipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
				clipStreaminfo = clipInfo.GetClipStreamInfo(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				videoStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
			}
			else if(StreamEntryType.UsedBySubPath == objStreamInf.StreamEntry.EntryType)
			{
				// Sub-path entries are resolved by ClipStreamLib. m_listClip goes by ref, so that
				// call may replace the shared clip list field.
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				videoStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
				videoStream.SetRefToSubClipEntryId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				videoStream.SetRefToStreamPidOfSubClip(objStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
			}
			else if(StreamEntryType.UsedBySubPathInMux == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				// In-mux sub-path entries record the main-clip PID together with the sub-path ID,
				// but no sub-clip entry or sub-clip PID.
				videoStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				videoStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
			}
			else
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("StreamEntryIsInvalid"),
					objPlayItem.ID);
				// The message names the play item, not the stream, because the entry type itself
				// is unusable.
				throw new InvalidDataException(message);
			}

			int frameRate = -1;
			byte videoFormat = 0;

			// This is a direct cast, so a non-video asset on the clip stream throws
			// InvalidCastException before the null check runs.
			videoAsset = (VideoAsset)clipStreaminfo.StreamAsset;

			if(null == videoAsset)
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("VideoAssetIsNotFound"),
					objStreamInf.StreamID);
				throw new InvalidDataException(message);
			}

			// ConvertStreamCodingType receives both the asset's coding type and the asset itself,
			// and its result is also handed back to the caller through the ref parameter.
			codingType = ConvertStreamCodingType(videoAsset.CodingType, videoAsset);
			videoFormat = this.GetVideoFormat(videoAsset);
			// The frame rate code enum is stored as an int and then narrowed to a byte when
			// written.
			frameRate = (int)videoAsset.FrameRateCode;

			videoStream.SetStreamCodingType((byte)codingType);
			videoStream.SetVideoFormat(videoFormat);
			videoStream.SetFrameRate((byte)frameRate);

			return videoStream;
		}

		/// <summary>
		/// Builds the MUX primary audio stream with the same entry-type resolution as the video
		/// builder, then writes the coding type, language code, presentation type and sampling
		/// frequency taken from the audio asset.
		/// </summary>
		private QuareTor.Xml.MuxMaker.AudioStream SetPrimaryAudioStream(PlayItemStreamInf objStreamInf,
			PlayList objPlayList, PlayItem objPlayItem, ref StreamCodingType codingType)
		{
			AudioAsset audioAsset = null;
			QuareTor.Xml.MuxMaker.AudioStream audioStream
				= new QuareTor.Xml.MuxMaker.AudioStream();

			audioStream.SetStreamEntryType((byte)objStreamInf.StreamEntry.EntryType);

			ClipInfo clipInfo;
			ClipStreamInfo clipStreaminfo;

			if(StreamEntryType.UsedByPlayItem == objStreamInf.StreamEntry.EntryType)
			{
				clipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
				clipStreaminfo = clipInfo.GetClipStreamInfo(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				audioStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
			}
			else if(StreamEntryType.UsedBySubPath == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				audioStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
				audioStream.SetRefToSubClipEntryId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				audioStream.SetRefToStreamPidOfSubClip(objStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
			}
			else if(StreamEntryType.UsedBySubPathInMux == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				audioStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				audioStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
			}
			else
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("StreamEntryIsInvalid"),
					objPlayItem.ID);
				throw new InvalidDataException(message);
			}

			// Because codingType is a ref parameter, the caller's variable already holds LPCMAudio
			// if the asset lookup below throws. On success it is overwritten from the asset.
			codingType = StreamCodingType.LPCMAudio;
			// The language code starts at DEFAULT_LANGCODE. It is replaced only by an asset code
			// that is non-null and exactly three characters, so "jpn" is kept while "ja" or null
			// fall back to the default.
			string languageCode = DEFAULT_LANGCODE;

			audioAsset = (AudioAsset)clipStreaminfo.StreamAsset;

			if(null == audioAsset)
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("AudioAssetIsNotFound"),
					objStreamInf.StreamID);
				throw new InvalidDataException(message);
			}

			codingType = ConvertStreamCodingType(audioAsset.CodingType, audioAsset);

			if((null != audioAsset.LanguageCode)
				&& (3 == audioAsset.LanguageCode.Length))
			{
				languageCode = audioAsset.LanguageCode;
			}

			audioStream.SetStreamCodingType((byte)codingType);

			// Presentation type and sampling frequency are both derived from the asset by
			// ESGroupInfo helpers. Both branches below write these same two fields.
			byte audioPresentationType = ESGroupInfo.GetAudioPresentationType(audioAsset);
			audioStream.SetAudioLanguageCode(languageCode);

			if(StreamCodingType.DTSAudio != codingType)
			{
				audioStream.SetAudioPresentationType(audioPresentationType);
				byte samplingFrequency = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
				audioStream.SetSamplingFrequency(samplingFrequency);
			}
			else
			{
				audioStream.SetAudioPresentationType(audioPresentationType);
				byte samplingFrequency = ESGroupInfo.ConvertSamplingFrequency(audioAsset);
				audioStream.SetSamplingFrequency(samplingFrequency);
			}

			return audioStream;
		}

		/// <summary>
		/// Builds the MUX PG/TextST stream. After the shared entry-type resolution, the asset's
		/// coding type decides whether it is handled as presentation graphics or as a text
		/// subtitle, and any other coding type throws.
		/// </summary>
		private QuareTor.Xml.MuxMaker.PgTextStStream SetPGTextSTStream(PlayItemStreamInf objStreamInf,
			PlayList objPlayList, PlayItem objPlayItem, ref StreamCodingType codingType)
		{
			AbstractAsset asset;
			QuareTor.Xml.MuxMaker.PgTextStStream pgTextStStream
				= new QuareTor.Xml.MuxMaker.PgTextStStream();

			pgTextStStream.SetStreamEntryType((byte)objStreamInf.StreamEntry.EntryType);

			ClipInfo clipInfo;
			ClipStreamInfo clipStreaminfo;

			if(StreamEntryType.UsedByPlayItem == objStreamInf.StreamEntry.EntryType)
			{
				clipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
				clipStreaminfo = clipInfo.GetClipStreamInfo(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				pgTextStStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
			}
			else if(StreamEntryType.UsedBySubPath == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				pgTextStStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
				pgTextStStream.SetRefToSubClipEntryId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				pgTextStStream.SetRefToStreamPidOfSubClip(objStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
			}
			else if(StreamEntryType.UsedBySubPathInMux == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				pgTextStStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				pgTextStStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
			}
			else
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("StreamEntryIsInvalid"),
					objPlayItem.ID);
				throw new InvalidDataException(message);
			}

			QuareTor.Common.ObjectType streamObjectType = objStreamInf.StreamObjectType;
			string languageCode = DEFAULT_LANGCODE;

			// The asset is cast only to the common base type here, because the subtype is not
			// known until the coding type is checked below.
			asset = (AbstractAsset)clipStreaminfo.StreamAsset;

			if(null == asset)
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("PGTextSTAssetIsNotFound"),
					objStreamInf.StreamID);
				throw new InvalidDataException(message);
			}

			codingType = ConvertStreamCodingType(asset.CodingType, asset);

			// PG assets write only a PG language code. TextST assets write a TextST language code
			// plus their character code. Both use the same three-character rule as audio.
			if(StreamCodingType.PresentionGraphics == codingType)
			{
				if((null != ((PGAsset)asset).LanguageCode)
					&& (3 == ((PGAsset)asset).LanguageCode.Length))
				{
					languageCode = ((PGAsset)asset).LanguageCode;
				}
				pgTextStStream.SetPgLnguageCode(languageCode);
			}
			else if(StreamCodingType.TextSubtitle == codingType)
			{

				if((null != ((TextSTAsset)asset).LanguageCode)
					&& (3 == ((TextSTAsset)asset).LanguageCode.Length))
				{
					languageCode = ((TextSTAsset)asset).LanguageCode;
				}
				pgTextStStream.SetTextStLanguageCode(languageCode);
				pgTextStStream.SetCharacterCode((byte)((TextSTAsset)asset).CharactorCode);
			}
			else
			{
				// The message reports the converted coding type that was neither PG nor TextST.
				string message = string.Format(
					MessageResourceAccessor.GetMessage("PGTextSTAssetCodingTypeIsInvalid"),
					codingType);
				throw new InvalidDataException(message);
			}

			// The coding type is written last, only once the asset has passed the PG/TextST check.
			pgTextStStream.SetStreamCodingType((byte)codingType);

			return pgTextStStream;
		}

		/// <summary>
		/// Builds the MUX IG stream with the shared entry-type resolution, then writes the IG
		/// asset's coding type and language code.
		/// </summary>
		private QuareTor.Xml.MuxMaker.IgStream SetIGStream(PlayItemStreamInf objStreamInf,
			PlayList objPlayList, PlayItem objPlayItem, ref StreamCodingType codingType)
		{
			IGAsset igAsset;
			QuareTor.Xml.MuxMaker.IgStream igStream
				= new QuareTor.Xml.MuxMaker.IgStream();

			igStream.SetStreamEntryType((byte)objStreamInf.StreamEntry.EntryType);

			ClipInfo clipInfo;
			ClipStreamInfo clipStreaminfo;

			if(StreamEntryType.UsedByPlayItem == objStreamInf.StreamEntry.EntryType)
			{
				clipInfo = (ClipInfo)m_prjMgr.GetClipInfo(objPlayItem.ClipInfoID);
				clipStreaminfo = clipInfo.GetClipStreamInfo(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
				igStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type1Inf.ref_to_stream_PID_of_mainClip);
			}
			else if(StreamEntryType.UsedBySubPath == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				igStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubPath_id);
				igStream.SetRefToSubClipEntryId((byte)objStreamInf.StreamEntry.Type2Inf.ref_to_SubClip_entry_id);
				igStream.SetRefToStreamPidOfSubClip(objStreamInf.StreamEntry.Type2Inf.ref_to_stream_PID_of_subClip);
			}
			else if(StreamEntryType.UsedBySubPathInMux == objStreamInf.StreamEntry.EntryType)
			{
				clipStreaminfo
					= ClipStreamLib.GetClipStreamInfoFromStreamEntry(objPlayList,
					objPlayItem, objStreamInf.StreamEntry, m_prjMgr, ref m_listClip);

				igStream.SetRfToStreamPidOfMainClip(objStreamInf.StreamEntry.Type3Inf.ref_to_stream_PID_of_mainClip);
				igStream.SetRefToSubPathId((byte)objStreamInf.StreamEntry.Type3Inf.ref_to_SubPath_id);
			}
			else
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("StreamEntryIsInvalid"),
					objPlayItem.ID);
				throw new InvalidDataException(message);
			}

			string languageCode = DEFAULT_LANGCODE;

			// A direct cast, so a non-IG asset throws InvalidCastException before the null check
			// runs.
			igAsset = (IGAsset)clipStreaminfo.StreamAsset;

			if(null == igAsset)
			{
				string message = string.Format(
					MessageResourceAccessor.GetMessage("IGAssetIsNotFound"),
					objStreamInf.StreamID);
				throw new InvalidDataException(message);
			}

			codingType = ConvertStreamCodingType(igAsset.CodingType, igAsset);

			// Same three-character language rule as the other builders; any other value leaves
			// DEFAULT_LANGCODE.
			if((null != igAsset.LanguageCode)
				&& (3 == igAsset.LanguageCode.Length))
			{
				languageCode = igAsset.LanguageCode;
			}

			igStream.SetStreamCodingType((byte)codingType);
			igStream.SetIgLanguageCode(languageCode);

			return igStream;
		}
	}
}
