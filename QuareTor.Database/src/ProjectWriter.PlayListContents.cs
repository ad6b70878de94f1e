/*
 * Serialises playlist-related data-set objects into nested XML with an XmlWriter: stream-number
 * tables, playlist marks, sub-paths, sub-play-items, clip info, down-mix coefficients, UO mask
 * tables, PiP metadata and SK info. Each block writer asks m_dataSetAccessor for a list of IDs and
 * passes each ID to a per-item writer, which fetches the object and emits one element; child
 * objects are handed down to further helpers. Every method pairs each WriteStartElement with a
 * WriteEndElement, so nesting depth after a call is the same as before it, and callers control
 * where each block lands in the document. Most optional fields are passed to
 * InternalWriteElementString together with the object's matching Is...Flg result.
 */
using System;
using System.Collections;
using System.Xml;
using QuareTor.Common;
using QuareTor.Database.DataSet;
using QuareTor.Resource;

namespace QuareTor.Database
{
	public partial class ProjectWriter
	{
		/// <summary>
		/// Writes STN_table_Block with six loop elements in a fixed order: video, primary audio,
		/// PG/text subtitle, IG, secondary audio and secondary video. Each loop element is written
		/// even when its list is empty, so a reader always finds all six. The first four loops
		/// share WritePlayItemStreamInf, while the secondary loops use the subclass writers and the
		/// _SecAudio/_SecVideo child element names.
		/// </summary>
		protected void WriteSTNTable(XmlWriter writer, DbStnTableBlock stnTable)
		{
			writer.WriteStartElement("STN_table_Block");

			//	Loop_VideoStream
			writer.WriteStartElement("Loop_VideoStream");
			// foreach casts each list entry to DbPlayItemStreamInfo, so an entry of any other type
			// throws InvalidCastException partway through the block and leaves the XML unclosed.
			foreach (DbPlayItemStreamInfo piInfo in stnTable.GetLoopVideoStream())
			{
				writer.WriteStartElement("PlayItemStreamInf");
				// WritePlayItemStreamInf writes only the children, so the PlayItemStreamInf start
				// and end elements around it belong to this loop.
				WritePlayItemStreamInf(writer, piInfo);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			//	Loop_PrimaryAudioStream
			writer.WriteStartElement("Loop_PrimaryAudioStream");
			foreach (DbPlayItemStreamInfo piInfo in stnTable.GetLoopPrimaryAudioStream())
			{
				writer.WriteStartElement("PlayItemStreamInf");
				WritePlayItemStreamInf(writer, piInfo);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			//	Loop_PG_textSTStream
			writer.WriteStartElement("Loop_PG_textSTStream");
			foreach (DbPlayItemStreamInfo piInfo in stnTable.GetLoopPgTextStStream())
			{
				writer.WriteStartElement("PlayItemStreamInf");
				WritePlayItemStreamInf(writer, piInfo);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			//	Loop_IGStream
			writer.WriteStartElement("Loop_IGStream");
			foreach (DbPlayItemStreamInfo piInfo in stnTable.GetLoopIgStream())
			{
				writer.WriteStartElement("PlayItemStreamInf");
				WritePlayItemStreamInf(writer, piInfo);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			//	Loop_SecondaryAudioStream
			writer.WriteStartElement("Loop_SecondaryAudioStream");
			foreach (DbPlayItemStreamInfo_SecAudio piInfo in stnTable.GetLoopSecondaryAudioStream())
			{
				writer.WriteStartElement("PlayItemStreamInf_SecAudio");
				WritePlayItemStreamInf_SecAudio(writer, piInfo);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			//	Loop_SecondaryVideoStream
			writer.WriteStartElement("Loop_SecondaryVideoStream");
			foreach (DbPlayItemStreamInfo_SecVideo piInfo in stnTable.GetLoopSecondaryVideoStream())
			{
				writer.WriteStartElement("PlayItemStreamInf_SecVideo");
				WritePlayItemStreamInf_SecVideo(writer, piInfo);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the four identity fields, then a StreamEntry element whose single optional child
		/// is chosen by the entry type. Each value goes through XmlConvert.ToString before
		/// InternalWriteElementString is called, so every getter runs whatever its flag says.
		/// </summary>
		protected void WritePlayItemStreamInf(XmlWriter writer, DbPlayItemStreamInfo piInfo)
		{
			InternalWriteElementString(writer, piInfo.IsParentObjectIdFlg(),
																"ParentObjectID",
																XmlConvert.ToString(piInfo.GetParentObjectId()));
			InternalWriteElementString(writer, piInfo.IsStreamParentClipIdFlg(),
																"StreamParentClipID",
																XmlConvert.ToString(piInfo.GetStreamParentClipId()));
			InternalWriteElementString(writer, piInfo.IsStreamObjectTypeFlg(),
																"StreamObjectType",
																XmlConvert.ToString(piInfo.GetStreamObjectType()));
			InternalWriteElementString(writer, piInfo.IsStreamObjectIdFlg(),
																"StreamObjectID",
																XmlConvert.ToString(piInfo.GetStreamObjectId()));

			writer.WriteStartElement("StreamEntry");
			InternalWriteElementString(writer, piInfo.IsStreamEntryTypeFlg(),
																"StreamEntryType",
																XmlConvert.ToString(piInfo.GetStreamEntryType()));

			// The branch reads GetStreamEntryType directly and does not check
			// IsStreamEntryTypeFlg. Type 1 writes Type1 with the main-clip PID. Type 2 writes
			// Type2 with the sub-path ID, sub-clip entry ID and sub-clip PID. Type 3 writes Type3
			// with the sub-path ID and main-clip PID. Any other value, such as 0 or 4, leaves
			// StreamEntry holding only StreamEntryType.
			if (piInfo.GetStreamEntryType() == 1)
			{
				writer.WriteStartElement("Type1");
				InternalWriteElementString(writer, piInfo.IsRefToStreamPidOfMainClipFlg(),
																	"RefToStreamPIDofMainClip",
																	XmlConvert.ToString(piInfo.GetRefToStreamPidOfMainClip()));
				writer.WriteEndElement();
			}
			else if (piInfo.GetStreamEntryType() == 2)
			{
				writer.WriteStartElement("Type2");
				InternalWriteElementString(writer, piInfo.IsRefToSubPathIdFlg(),
																	"RefToSubPathID",
																	XmlConvert.ToString(piInfo.GetRefToSubPathId()));
				InternalWriteElementString(writer, piInfo.IsRefToSubClipEntryIdFlg(),
																	"RefToSubClipEntryID",
																	XmlConvert.ToString(piInfo.GetRefToSubClipEntryId()));
				InternalWriteElementString(writer, piInfo.IsRefToStreamPidOfSubClipFlg(),
																	"RefToStreamPIDofSubClip",
																	XmlConvert.ToString(piInfo.GetRefToStreamPidOfSubClip()));
				writer.WriteEndElement();
			}
			else if (piInfo.GetStreamEntryType() == 3)
			{
				writer.WriteStartElement("Type3");
				InternalWriteElementString(writer, piInfo.IsRefToSubPathIdFlg(),
																	"RefToSubPathID",
																	XmlConvert.ToString(piInfo.GetRefToSubPathId()));
				InternalWriteElementString(writer, piInfo.IsRefToStreamPidOfMainClipFlg(),
																	"RefToStreamPIDofMainClip",
																	XmlConvert.ToString(piInfo.GetRefToStreamPidOfMainClip()));
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the common fields first and then the CombInfoSecAudioPriAudio block, so the extra
		/// block is the last child of the PlayItemStreamInf_SecAudio element that the caller
		/// opened. The block and its Loop_StreamIDRef are written even when there are no
		/// references, giving an empty loop.
		/// </summary>
		protected void WritePlayItemStreamInf_SecAudio(XmlWriter writer, DbPlayItemStreamInfo_SecAudio piInfo)
		{
			WritePlayItemStreamInf(writer, piInfo);

			writer.WriteStartElement("CombInfoSecAudioPriAudio");
			writer.WriteStartElement("Loop_StreamIDRef");
			foreach(ushort streamIDRef in piInfo.GetLoopPriAudioStreamIdRef())
			{
				// Each referenced primary-audio stream ID becomes one StreamIDRef element, in the
				// order the list holds them.
				writer.WriteElementString("StreamIDRef",
										XmlConvert.ToString(streamIDRef));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the common fields, then two combination blocks in a fixed order: secondary-audio
		/// references for PiP, then PG/text subtitle references for PiP. Both blocks, each with its
		/// Loop_StreamIDRef wrapper, are always written, even when empty.
		/// </summary>
		protected void WritePlayItemStreamInf_SecVideo(XmlWriter writer, DbPlayItemStreamInfo_SecVideo piInfo)
		{
			WritePlayItemStreamInf(writer, piInfo);

			writer.WriteStartElement("CombInfoSecVideoSecAudioForPiP");
			writer.WriteStartElement("Loop_StreamIDRef");
			foreach(ushort streamIDRef in piInfo.GetLoopSecAudioForPiPStreamIdRef())
			{
				writer.WriteElementString("StreamIDRef",
										XmlConvert.ToString(streamIDRef));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.WriteStartElement("CombInfoSecVideoPGTextSTForPiP");
			writer.WriteStartElement("Loop_StreamIDRef");
			foreach(ushort streamIDRef in piInfo.GetLoopPgTextStForPiPStreamIdRef())
			{
				writer.WriteElementString("StreamIDRef",
										XmlConvert.ToString(streamIDRef));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one PL_Mark per ID returned by the accessor, in list order. An empty list still
		/// produces an empty PL_Mark_Block.
		/// </summary>
		protected void WritePLMarkBlock(XmlWriter writer)
		{
			writer.WriteStartElement("PL_Mark_Block");

			ArrayList  idList = m_dataSetAccessor.GetPlMarkIdList();
			// The ArrayList holds objects, so each entry is unboxed as long. An ID stored boxed as
			// int would throw InvalidCastException here; the other block writers follow the same
			// pattern.
			foreach(long id in idList)
			{
				WritePLMark(writer, id);
			}

			writer.WriteEndElement();
		}

		protected void WritePLMark(XmlWriter writer, long id)
		{
			// The accessor result is cast to DbPlMark. A null result passes the cast but throws
			// NullReferenceException at the next call, after PL_Mark_Block has already been
			// opened.
			DbPlMark dbPlMark = (DbPlMark)m_dataSetAccessor.GetDbPlMarkByID(id);
			writer.WriteStartElement("PL_Mark");
			// The ID attribute has to be written while the PL_Mark start tag is still open, before
			// the first child element; XmlWriter rejects attributes after content.
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbPlMark.GetId()));
			// Name and ParentObjectID are written without any flag, unlike the fields after them.
			writer.WriteElementString("Name", dbPlMark.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(dbPlMark.GetParentObjectId()));
			// mark_type is stored as a byte array, so it is converted with
			// InternalConvertFromByteArray instead of XmlConvert.
			InternalWriteElementString(writer, dbPlMark.IsMarkTypeFlg(), "mark_type", InternalConvertFromByteArray(dbPlMark.GetMarkType()));
			InternalWriteElementString(writer, dbPlMark.IsRefToPlayItemIdFlg(), "ref_to_PlayItem_id", XmlConvert.ToString(dbPlMark.GetRefToPlayItemId()));
			InternalWriteElementString(writer, dbPlMark.IsMarkTimeStampFlg(), "mark_time_stamp", XmlConvert.ToString(dbPlMark.GetMarkTimeStamp()));
			InternalWriteElementString(writer, dbPlMark.IsEntryEsPidFlg(), "entry_ES_PID", XmlConvert.ToString(dbPlMark.GetEntryEsPid()));
			InternalWriteElementString(writer, dbPlMark.IsDurationFlg(), "duration", XmlConvert.ToString(dbPlMark.GetDuration()));
			writer.WriteEndElement();
		}

		protected void WriteSubPathBlock(XmlWriter writer)
		{
			writer.WriteStartElement("SubPath_Block");

			ArrayList  idList = m_dataSetAccessor.GetSubPathIdList();
			foreach(long id in idList)
			{
				WriteSubPath(writer, id);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a SubPath with ID and UpdateFlag attributes, two fixed children, two flagged
		/// fields and then SubPlayItemIDList. The list holds only references; the sub-play-items
		/// themselves are written by WriteSubPlayItemBlock.
		/// </summary>
		protected void WriteSubPath(XmlWriter writer, long id)
		{
			DbSubPath dbSubPath = (DbSubPath)m_dataSetAccessor.GetDbSubPathByID(id);
			writer.WriteStartElement("SubPath");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbSubPath.GetId()));
			writer.WriteAttributeString("UpdateFlag", XmlConvert.ToString(dbSubPath.GetIsUpdate()));
			writer.WriteElementString("Name", dbSubPath.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(dbSubPath.GetParentObjectId()));
			InternalWriteElementString(writer, dbSubPath.IsSubPathTypeFlg(), "SubPath_type", XmlConvert.ToString(dbSubPath.GetSubPathType()));
			InternalWriteElementString(writer, dbSubPath.IsIsRepeatSubPathFlg(), "is_repeat_SubPath", XmlConvert.ToString(dbSubPath.GetIsRepeatSubPath()));
			//SubPlayItemIDList
			writer.WriteStartElement("SubPlayItemIDList");
			// Each reference is unboxed as long and written in stored order. SubPlayItemIDList is
			// written even with no references.
			foreach(long subPlayItemIDRef in dbSubPath.GetSubPlayItemIdList())
			{
				writer.WriteElementString("SubPlayItemIDRef", XmlConvert.ToString(subPlayItemIDRef));
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		protected void WriteSubPlayItemBlock(XmlWriter writer)
		{
			writer.WriteStartElement("SubPlayItem_Block");

			ArrayList  idList = m_dataSetAccessor.GetSubPlayItemIdList();
			foreach(long id in idList)
			{
				WriteSubPlayItem(writer, id);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a SubPlayItem with attributes, fixed fields and eight flagged fields. It ends
		/// with the Select_is_multi_Clip_entries wrapper, which is always present.
		/// </summary>
		protected void WriteSubPlayItem(XmlWriter writer, long id)
		{
			DbSubPlayItem dbSubPlayItem = (DbSubPlayItem)m_dataSetAccessor.GetDbSubPlayItemByID(id);
			writer.WriteStartElement("SubPlayItem");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbSubPlayItem.GetId()));
			writer.WriteAttributeString("UpdateFlag", XmlConvert.ToString(dbSubPlayItem.GetIsUpdate()));
			writer.WriteElementString("Name", dbSubPlayItem.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(dbSubPlayItem.GetParentObjectId()));
			InternalWriteElementString(writer, dbSubPlayItem.IsIsMultiClipEntriesFlg(), "is_multi_Clip_entries", XmlConvert.ToString(dbSubPlayItem.GetIsMultiClipEntries()));
			InternalWriteElementString(writer, dbSubPlayItem.IsSpConnectionCondtionFlg(), "sp_connection_condition", XmlConvert.ToString(dbSubPlayItem.GetSpConnectionCondtion()));
			InternalWriteElementString(writer, dbSubPlayItem.IsRefToStcIdFlg(), "ref_to_STC_id", XmlConvert.ToString(dbSubPlayItem.GetRefToStcId()));
			InternalWriteElementString(writer, dbSubPlayItem.IsClipInfoIdRefFlg(), "clip_info_id_ref", XmlConvert.ToString(dbSubPlayItem.GetClipInfoIdRef()));
			InternalWriteElementString(writer, dbSubPlayItem.IsSubPlayItemInTimeFlg(), "SubPlayItem_IN_time", XmlConvert.ToString(dbSubPlayItem.GetSubPlayItemInTime()));
			InternalWriteElementString(writer, dbSubPlayItem.IsSubPlayItemOutTimeFlg(), "SubPlayItem_OUT_time", XmlConvert.ToString(dbSubPlayItem.GetSubPlayItemOutTime()));
			InternalWriteElementString(writer, dbSubPlayItem.IsSyncPlayItemIdFlg(), "sync_PlayItem_id", XmlConvert.ToString(dbSubPlayItem.GetSyncPlayItemId()));
			InternalWriteElementString(writer, dbSubPlayItem.IsSyncStartPtsOfPlayItemFlg(), "sync_start_PTS_of_PlayItem", XmlConvert.ToString(dbSubPlayItem.GetSyncStartPtsOfPlayItem()));

			///Select_is_multi_Clip_entries
			writer.WriteStartElement("Select_is_multi_Clip_entries");
			// The nested multi_clip_entries element depends only on whether the entry ID list is
			// non-empty, not on the is_multi_Clip_entries value. For example, two entry IDs give
			// one multi_clip_entries element with two subClip_entry children. No IDs give an empty
			// Select_is_multi_Clip_entries element.
			if(dbSubPlayItem.GetSubClipEntryIdList().Count > 0)
			{
				writer.WriteStartElement("multi_clip_entries");
				foreach(ushort subClipEntryID in dbSubPlayItem.GetSubClipEntryIdList())
				{
					// Entries are looked up by the owning sub-play-item's ID together with the
					// entry ID. Each entry is therefore identified within its own sub-play-item.
					SubClipEntry subClipEntry = m_dataSetAccessor.GetSubClipEntry(dbSubPlayItem.GetId(), subClipEntryID);
					WriteSubClipEntry(writer, subClipEntry, subClipEntryID);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		/// <summary>
		/// The entry ID is passed separately from the entry object because it is written as the
		/// entry_id attribute. That attribute must come before the two flagged child elements.
		/// </summary>
		protected void WriteSubClipEntry(XmlWriter writer, SubClipEntry subClipEntry, ushort subClipEntryID)
		{
			writer.WriteStartElement("subClip_entry");
			writer.WriteAttributeString("entry_id", XmlConvert.ToString(subClipEntryID));
			InternalWriteElementString(writer, subClipEntry.IsRefToStcIdFlg(), "ref_to_STC_id", XmlConvert.ToString(subClipEntry.GetRefToStcId()));
			InternalWriteElementString(writer, subClipEntry.IsClipInfoIdRefFlg(), "clip_info_id_ref", XmlConvert.ToString(subClipEntry.GetClipInfoIdRef()));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one ClipInfo per ID from the accessor, in list order. The ClipInfo_Block element
		/// is present even with no clips.
		/// </summary>
		protected void WriteClipInfoBlock(XmlWriter writer)
		{
			writer.WriteStartElement("ClipInfo_Block");

			ArrayList  idList = m_dataSetAccessor.GetClipInfoIdList();
			foreach(long id in idList)
			{
				WriteClipInfo(writer, id);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a ClipInfo with five attributes, fixed fields, two flagged fields, optional
		/// reference lists and optional stream loops, then the extension reference and an optional
		/// descriptor. Unlike the STN table, an empty list here omits its element entirely.
		/// </summary>
		protected void WriteClipInfo(XmlWriter writer, long id)
		{
			DbClipInfo dbClipInfo = (DbClipInfo)m_dataSetAccessor.GetDbClipInfoByID(id);
			writer.WriteStartElement("ClipInfo");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbClipInfo.GetId()));
			writer.WriteAttributeString("BDID", XmlConvert.ToString(dbClipInfo.GetBDID()));
			writer.WriteAttributeString("UpdateFlag", XmlConvert.ToString(dbClipInfo.GetIsUpdate()));
			writer.WriteAttributeString("TSUpdateFlag", XmlConvert.ToString(dbClipInfo.GetTsUpdateFlag()));
			writer.WriteAttributeString("IsUsedContent", XmlConvert.ToString(dbClipInfo.GetIsUsedContent()));

			// All five attributes are written before this first child element, which XmlWriter
			// requires.
			writer.WriteElementString("Name", dbClipInfo.GetName());
			writer.WriteElementString("ParentFolderID", XmlConvert.ToString(dbClipInfo.GetParentFolderId()));
			
			InternalWriteElementString(writer, dbClipInfo.IsApplicationTypeFlg(), "ApplicationType", XmlConvert.ToString(dbClipInfo.GetApplicationType()));
			InternalWriteElementString(writer, dbClipInfo.IsTsRecordingRateFlg(), "TSRecordingRate", XmlConvert.ToString(dbClipInfo.GetTsRecordingRate()));

			ArrayList dbRefPlayItemInfoList = dbClipInfo.GetRefPlayItemInfoList();
			// RefPlayItemInfoList appears only when at least one reference exists, so when the
			// element is missing the reader must assume zero references.
			if(dbRefPlayItemInfoList.Count > 0)
			{
				writer.WriteStartElement("RefPlayItemInfoList");
				foreach(DbRefPlayItemInfo dbRefPlayItemInfo in dbRefPlayItemInfoList)
				{
					writer.WriteStartElement("RefPlayItemInfo");
					InternalWriteElementString(writer, dbRefPlayItemInfo.IsPlayListIdFlg(), "PlayListID", XmlConvert.ToString(dbRefPlayItemInfo.GetPlayListId()));
					InternalWriteElementString(writer, dbRefPlayItemInfo.IsPlayItemIdFlg(), "PlayItemID", XmlConvert.ToString(dbRefPlayItemInfo.GetPlayItemId()));
					InternalWriteElementString(writer, dbRefPlayItemInfo.IsAngleIdFlg(), "AngleID", XmlConvert.ToString(dbRefPlayItemInfo.GetAngleId()));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}

			ArrayList dbRefSubPlayItemInfoList = dbClipInfo.GetRefSubPlayItemInfoList();
			if(dbRefSubPlayItemInfoList.Count > 0)
			{
				writer.WriteStartElement("RefSubPlayItemInfoList");
				foreach(DbRefSubPlayItemInfo dbRefSubPlayItemInfo in dbRefSubPlayItemInfoList)
				{
					writer.WriteStartElement("RefSubPlayItemInfo");
					InternalWriteElementString(writer, dbRefSubPlayItemInfo.IsPlayListIdFlg(), "PlayListID", XmlConvert.ToString(dbRefSubPlayItemInfo.GetPlayListId()));
					InternalWriteElementString(writer, dbRefSubPlayItemInfo.IsSubPathIdFlg(), "SubPathID", XmlConvert.ToString(dbRefSubPlayItemInfo.GetSubPathId()));
					InternalWriteElementString(writer, dbRefSubPlayItemInfo.IsSubPlayItemIdFlg(), "SubPlayItemID", XmlConvert.ToString(dbRefSubPlayItemInfo.GetSubPlayItemId()));
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}

			// One variable is reused for seven stream categories. Unlike the STN table, PG and
			// text subtitle streams have separate loops here. The element names are written
			// exactly as given: only the video loop has an underscore after Loop, and any reader
			// must match these exact spellings.
			ArrayList clipStreamInfoList;
			clipStreamInfoList = dbClipInfo.GetLoop_VideoStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("Loop_VideoStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}

			clipStreamInfoList = dbClipInfo.GetLoopPrimaryAudioStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("LoopPrimaryAudioStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}

			clipStreamInfoList = dbClipInfo.GetLoopPGStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("LoopPGStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}

			clipStreamInfoList = dbClipInfo.GetLoopIGStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("LoopIGStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}

			clipStreamInfoList = dbClipInfo.GetLoopTextSTStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("LoopTextSTStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}

			clipStreamInfoList = dbClipInfo.GetLoopSecondaryAudioStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("LoopSecondaryAudioStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}

			clipStreamInfoList = dbClipInfo.GetLoopSecondaryVideoStream();
			if(clipStreamInfoList.Count > 0)
			{
				writer.WriteStartElement("LoopSecondaryVideoStream");
				foreach(DbClipStreamInfo clipStreamInfo in clipStreamInfoList)
				{
					WriteClipStreamInfo(writer, clipStreamInfo);
				}
				writer.WriteEndElement();
			}
			// ExtensionData_id_ref is passed on with its flag whether or not any stream loops were
			// written.
			InternalWriteElementString(writer, dbClipInfo.IsExtensionDataIdRefFlg(),
																		"ExtensionData_id_ref",
																		XmlConvert.ToString(dbClipInfo.GetExtensionDataIdRef()));
			// The null check runs before the flag is considered, so InternalConvertFromByteArray
			// is never given a null descriptor. When the array is null, the element call is
			// skipped whatever IsBDSystemUseDescriptorFlg returns.
			if ( dbClipInfo.GetBDSystemUseDescriptor() != null ) {
				InternalWriteElementString(writer, dbClipInfo.IsBDSystemUseDescriptorFlg(),
																			"BDSystemUseDescriptor",
																			InternalConvertFromByteArray(dbClipInfo.GetBDSystemUseDescriptor()));
			}

			writer.WriteEndElement();
			
		}

		/// <summary>
		/// Reads the stream time info before ClipStreamInfo is opened, then writes four flagged
		/// fields and nests StreamTimeInfo as the last child. A null time info throws inside
		/// WriteStreamTimeInfo after ClipStreamInfo is already open.
		/// </summary>
		protected void WriteClipStreamInfo(XmlWriter writer, DbClipStreamInfo clipStreamInfo)
		{
			DbStreamTimeInfo streamTimeInfo =
				clipStreamInfo.GetStreamTimeInfo();
			writer.WriteStartElement("ClipStreamInfo");
			
			InternalWriteElementString(writer, clipStreamInfo.IsParentObjectIdFlg(),
											"ParentObjectID",
											XmlConvert.ToString(clipStreamInfo.GetParentObjectId()));

			InternalWriteElementString(writer, clipStreamInfo.IsClipStreamTypeFlg(),
											"ClipStreamType",
											XmlConvert.ToString(clipStreamInfo.GetClipStreamType()));
			
			InternalWriteElementString(writer, clipStreamInfo.IsStreamAssetIdFlg(),
											"StreamAssetID",
											XmlConvert.ToString(clipStreamInfo.GetStreamAssetId()));
			
			InternalWriteElementString(writer, clipStreamInfo.IsStreamObjectTypeFlg(),
											"StreamObjectType",
											XmlConvert.ToString(clipStreamInfo.GetStreamObjectType()));


			WriteStreamTimeInfo(writer, streamTimeInfo);

			writer.WriteEndElement();
		}

		/// <summary>
		/// StreamTimeInfo is always written, with three flagged children: offset, duration and
		/// offset from video.
		/// </summary>
		protected void WriteStreamTimeInfo(XmlWriter writer, DbStreamTimeInfo streamTimeInfo)
		{
			writer.WriteStartElement("StreamTimeInfo");

			InternalWriteElementString(writer, streamTimeInfo.IsOffsetFlg(),
											"Offset",
											XmlConvert.ToString(streamTimeInfo.GetOffset()));

			InternalWriteElementString(writer, streamTimeInfo.IsDurationFlg(),
											"Duration",
											XmlConvert.ToString(streamTimeInfo.GetDuration()));
			
			InternalWriteElementString(writer, streamTimeInfo.IsOffsetFromVideoFlg(),
											"OffsetFromVideo",
											XmlConvert.ToString(streamTimeInfo.GetOffsetFromVideo()));

			writer.WriteEndElement();
		}

		/// <summary>
		/// The block element is written whether or not there are IDs. The Count check only guards a
		/// loop that would do nothing on an empty list anyway.
		/// </summary>
		protected void WriteDownMixCoefficientBlock(XmlWriter writer)
		{
			writer.WriteStartElement("DownMixCoefficient_Block");
			ArrayList  idList = m_dataSetAccessor.GetDownMixCoefficientIDList();
			if(idList.Count > 0)
			{
				foreach(long id in idList)
				{
					WriteDownMixCoefficient(writer, id);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// The accessor returns a typed DbDownMixCoefficient, so no cast is needed. The output
		/// nests three levels deep: each CoefficientEntry holds RefToStreamIndex followed by its
		/// CoefficientInfo elements. For example, two entries with two infos each give two
		/// CoefficientEntry elements, each holding one RefToStreamIndex and two CoefficientInfo
		/// children.
		/// </summary>
		protected void WriteDownMixCoefficient(XmlWriter writer, long id)
		{
			DbDownMixCoefficient dbDownMixCoefficient = m_dataSetAccessor.GetDbDownMixCoefficient(id);
			writer.WriteStartElement("DownMixCoefficient");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbDownMixCoefficient.GetId()));
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(dbDownMixCoefficient.GetParentObjectId()));

			foreach(DbCoefficientEntry dbCoefficientEntry in dbDownMixCoefficient.GetCoefficientEntryList())
			{
				// The bare braces only make the element nesting visible in the source. Each start
				// element is still closed by the WriteEndElement after its block.
				writer.WriteStartElement("CoefficientEntry");
				{
					InternalWriteElementString(writer, dbCoefficientEntry.IsRefToStreamIndexFlg(),
												"RefToStreamIndex",
												XmlConvert.ToString(dbCoefficientEntry.GetRefToStreamIndex()));

					foreach(DbCoefficientInfo dbCoefficientInfo in dbCoefficientEntry.GetCoefficientInfoList())
					{
						writer.WriteStartElement("CoefficientInfo");
						{
							// The four values of each CoefficientInfo are written in a fixed
							// order: left phase, right phase, left coefficient, right coefficient.
							InternalWriteElementString(writer, dbCoefficientInfo.IsMixPhaseLeftFlg(), "MixPhaseToLeft" ,XmlConvert.ToString(dbCoefficientInfo.GetMixPhaseLeft()));
							InternalWriteElementString(writer, dbCoefficientInfo.IsMixPhaseRightFlg(), "MixPhaseToRight" ,XmlConvert.ToString(dbCoefficientInfo.GetMixPhaseRight()));
							InternalWriteElementString(writer, dbCoefficientInfo.IsDownMixCoefficientLeftFlg(), "DownMixCoefficientLeft" ,XmlConvert.ToString(dbCoefficientInfo.GetDownMixCoefficientLeft()));
							InternalWriteElementString(writer, dbCoefficientInfo.IsDownMixCoefficientRightFlg(), "DownMixCoefficientRight" ,XmlConvert.ToString(dbCoefficientInfo.GetDownMixCoefficientRight()));
						}
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		protected void WriteUOMaskTableBlock(XmlWriter writer)
		{
			writer.WriteStartElement("UO_mask_table_Block");
			ArrayList  idList = m_dataSetAccessor.GetUoMaskTableIdList();
			if(idList.Count > 0)
			{
				foreach(long id in idList)
				{
					WriteUOMaskTable(writer, id);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a UO_mask_table with an ID attribute, Name, ParentObjectID and the mask value as
		/// a hex string.
		/// </summary>
		protected void WriteUOMaskTable(XmlWriter writer, long id)
		{
			DbUoMaskTable dbUoMaskTable = m_dataSetAccessor.GetDbUoMaskTableByID(id);
			writer.WriteStartElement("UO_mask_table");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbUoMaskTable.GetId()));
			writer.WriteElementString("Name", dbUoMaskTable.GetName());
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(dbUoMaskTable.GetParentObjectId()));

			// When the value flag is false, the value is built with MakeUoMaskTableValue and
			// stored back on the object before it is written. Writing therefore changes the
			// data-set object.
			if(dbUoMaskTable.IsUoMaskTableValueFlag() == false)
			{
				ulong uoMaskTableValue = dbUoMaskTable.MakeUoMaskTableValue();
				dbUoMaskTable.SetUoMaskTableValue(uoMaskTableValue);
			}

			// The flag is read again after any SetUoMaskTableValue call, so the state the setter
			// leaves decides what InternalWriteElementString receives.
			InternalWriteElementString(writer, dbUoMaskTable.IsUoMaskTableValueFlag(),
											"UOMaskTableValue",
											dbUoMaskTable.GetUoMaskTableValueHexString());

			writer.WriteEndElement();
		}

		protected void WritePiPMetadataBlock(XmlWriter writer)
		{
			writer.WriteStartElement("PiPMetadata_Block");
			ArrayList  idList = m_dataSetAccessor.GetPiPMetadataIDList();
			if(idList.Count > 0)
			{
				foreach(long id in idList)
				{
					WritePiPMetadata(writer, id);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// PiPMetadata is opened before the lookup. The ID attribute is still accepted because no
		/// child has been written yet.
		/// </summary>
		protected void WritePiPMetadata(XmlWriter writer, long id)
		{
			writer.WriteStartElement("PiPMetadata");			
			DbPiPMetadataBlock dbPiPMetadataBlock = m_dataSetAccessor.GetDbPiPMetadataBlockByID(id);
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbPiPMetadataBlock.GetId()));
			writer.WriteElementString("ParentObjectID", XmlConvert.ToString(dbPiPMetadataBlock.GetParentObjectId()));

			//Write the Loop_PiPMetadataBlockHeader
			writer.WriteStartElement("LoopPiPMetadataBlockHeader");
			foreach(DbPiPMetadataBlockHeader dbPiPMetadataBlockHeader in dbPiPMetadataBlock.GetLoopPiPMetadataBlockHeader())
			{
				WritePiPMetadataHeader(writer, dbPiPMetadataBlockHeader);
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes six flagged header fields, then one PiPMetadataBlockData element per data entry.
		/// These go directly inside the header element with no loop wrapper, unlike the headers,
		/// which sit inside LoopPiPMetadataBlockHeader.
		/// </summary>
		protected void WritePiPMetadataHeader(XmlWriter writer, DbPiPMetadataBlockHeader metadataHeader)
		{
			writer.WriteStartElement("PiPMetadataBlockHeader");
			
			InternalWriteElementString(writer, metadataHeader.IsRefToPlayItemIdFlg(),
											"RefToPlayItemId",
											XmlConvert.ToString(metadataHeader.GetRefToPlayItemId()));

			InternalWriteElementString(writer, metadataHeader.IsRefToSecVideoStreamIdFlg(),
											"RefToSecVideoStreamId",
											XmlConvert.ToString(metadataHeader.GetRefToSecVideoStreamId()));
			
			InternalWriteElementString(writer, metadataHeader.IsPiPTimeLineTypeFlg(),
											"PiPTimeLineType",
											XmlConvert.ToString(metadataHeader.GetPiPTimeLineType()));
			
			InternalWriteElementString(writer, metadataHeader.IsIsLumaKeyFlg(),
											"IsLumaKey",
											XmlConvert.ToString(metadataHeader.GetIsLumaKey()));			

			InternalWriteElementString(writer, metadataHeader.IsTrickPlayingFlagFlg(),
											"TrickPlayingFlag",
											XmlConvert.ToString(metadataHeader.GetTrickPlayingFlag()));			

			InternalWriteElementString(writer, metadataHeader.IsUpperLimitLumaKeyFlg(),
											"UpperLimitLumaKey",
											XmlConvert.ToString(metadataHeader.GetUpperLimitLumaKey()));

			//Write the Loop_PiPMetadataBlockData
			foreach(DbPiPMetadataBlockData metadataData in metadataHeader.GetLoopPiPMetadataBlockData())
			{
				WritePiPMetadataData(writer, metadataData);
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one PiPMetadataBlockData with four flagged fields: time stamp, horizontal
		/// position, vertical position and scale type.
		/// </summary>
		protected void WritePiPMetadataData(XmlWriter writer, DbPiPMetadataBlockData metadataData)
		{
			writer.WriteStartElement("PiPMetadataBlockData");
			
			InternalWriteElementString(writer, metadataData.IsPiPMetadataTimeStampFlg(),
											"PiPMetadataTimeStamp",
											XmlConvert.ToString(metadataData.GetPiPMetadataTimeStamp()));

			InternalWriteElementString(writer, metadataData.IsPiPHorizontalPositionFlg(),
											"PiPHorizontalPosition",
											XmlConvert.ToString(metadataData.GetPiPHorizontalPosition()));

			InternalWriteElementString(writer, metadataData.IsPiPVerticalPositionFlg(),
											"PiPVerticalPosition",
											XmlConvert.ToString(metadataData.GetPiPVerticalPosition()));
			
			InternalWriteElementString(writer, metadataData.IsPiPScaleTypeFlg(),
											"PiPScaleType",
											XmlConvert.ToString(metadataData.GetPiPScaleType()));

			writer.WriteEndElement();
		}

		/// <summary>
		/// SK_Info is always written. The SKBs child appears only when the accessor returns an SK
		/// info object, so a null result gives an empty SK_Info.
		/// </summary>
		protected void WriteSkInfoBlock(XmlWriter writer)
		{
			writer.WriteStartElement("SK_Info");

			DbSkInfo dbSkInfo = m_dataSetAccessor.GetDbSkInfo();
			if(dbSkInfo != null)
			{
				writer.WriteStartElement("SKBs");
				// The count attribute is computed from the same list the loop below walks, so it
				// always matches the number of SKB children; for example, three SKBs give
				// count="3". It has to be written before those children because it is an
				// attribute.
				writer.WriteAttributeString("count", XmlConvert.ToString(dbSkInfo.GetSkbList().Count));
				// The flag passed for sk_map is simply whether the map is non-null, so a null map
				// comes with a false flag.
				InternalWriteAttributeString(writer, (dbSkInfo.GetSkMap() != null),
											 "sk_map",
											 dbSkInfo.GetSkMap());


				foreach(DbSkb dbSkb in dbSkInfo.GetSkbList())
				{
					WriteSKB(writer, dbSkb);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes an SKB element with four attributes and then one Segment per entry in its segment
		/// list, in stored order.
		/// </summary>
		protected void WriteSKB(XmlWriter writer, DbSkb skb)
		{
			writer.WriteStartElement("SKB");
			writer.WriteAttributeString("id", XmlConvert.ToString(skb.GetId()));
			writer.WriteAttributeString("base_playlist_id_ref", XmlConvert.ToString(skb.GetBasePlaylistIdRef()));
			writer.WriteAttributeString("start_sk_playlist_bdid",  XmlConvert.ToString(skb.GetStartSkPlaylistIdRef()));
			writer.WriteAttributeString("skb_folder_id_ref",  XmlConvert.ToString(skb.GetSkbFolderIdRef()));
			foreach(DbSegment dbSegment in skb.GetSegmentList())
			{
				WriteSegment(writer, dbSegment);
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes a Segment with id and base_playitem_id_ref attributes, then calls WriteVariant
		/// for each variant. The final WriteEndElement closes Segment only if each WriteVariant
		/// call leaves the nesting depth as it found it.
		/// </summary>
		protected void WriteSegment(XmlWriter writer, DbSegment segment)
		{
			writer.WriteStartElement("Segment");
			writer.WriteAttributeString("id", XmlConvert.ToString(segment.GetId()));
			writer.WriteAttributeString("base_playitem_id_ref", XmlConvert.ToString(segment.GetBasePlayitemIdRef()));
			foreach(DbVariant dbVariant in segment.GetVariantList())
			{
				WriteVariant(writer, dbVariant);
			}
			writer.WriteEndElement();
		}
	}
}
