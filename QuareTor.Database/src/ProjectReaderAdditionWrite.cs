/*
 * Parses part of a project XML document with a forward-only reader, turning stream-info loops,
 * playlist marks, sub-paths, sub-play-items and their clip entries into database objects. Each
 * block reader checks that it sits on its named element and skips the element if it is empty. It
 * then walks the children with MoveToContent until the matching end tag, skips anything it does
 * not recognise, and consumes the end tag so the caller resumes after the block. The loop readers
 * attach stream info objects to the STN table they are given, whereas the mark, sub-path and
 * sub-play-item readers hand finished entries to m_dataSetAccessor. Plain fields go first to the
 * analyze tables, and explicit branches remain only for nested structures.
 */
#region Using

using System;
using System.Collections;
using System.Xml;
using QuareTor.Common;

using QuareTor.Resource;
using QuareTor.Common.Error;
using QuareTor.Database.DataSet;

#endregion

namespace QuareTor.Database
{
	public partial class ProjectReader
	{
		#region Methods

		#region Read

		/// <summary>
		/// Returns without moving the reader when it is not on Loop_IGStream, so callers can call
		/// it before knowing which block comes next. Each non-empty PlayItemStreamInf child becomes
		/// a new DbPlayItemStreamInfo, added to stnTable in document order.
		/// </summary>
		protected void ReadLoopIgStream(SafeXmlTextReader reader, DbStnTableBlock stnTable)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "Loop_IGStream"))
				return;

			// An empty element has no separate end tag, so the ReadEndElement at the bottom would
			// fail on whatever follows; Skip consumes the whole element instead.
			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("Loop_IGStream");

			// MoveToContent passes over whitespace and comments, so the loop stops at this block's
			// own end tag, provided every branch consumes one whole child.
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element && String.Equals(reader.Name, "PlayItemStreamInf"))
				{
					// An empty PlayItemStreamInf is skipped without creating an object, so it adds
					// nothing to the table.
					if(reader.IsEmptyElement)
					{
						reader.Skip();
						continue;
					}

					// ReadPlayItemStreamInf stops on the end tag without consuming it, which is
					// why ReadEndElement follows the Add call here.
					reader.ReadStartElement("PlayItemStreamInf");
					DbPlayItemStreamInfo piStreamInf = new DbPlayItemStreamInfo();
					ReadPlayItemStreamInf(reader, piStreamInf);
					stnTable.AddLoopIgStream(piStreamInf);

					reader.ReadEndElement();
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Same pattern as the IG loop, but reads PlayItemStreamInf_SecAudio children into
		/// DbPlayItemStreamInfo_SecAudio objects, which go into the secondary audio loop of
		/// stnTable.
		/// </summary>
		protected void ReadLoopSecondaryAudioStream(SafeXmlTextReader reader, DbStnTableBlock stnTable)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "Loop_SecondaryAudioStream"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("Loop_SecondaryAudioStream");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element && String.Equals(reader.Name, "PlayItemStreamInf_SecAudio"))
				{
					if(reader.IsEmptyElement)
					{
						reader.Skip();
						continue;
					}

					reader.ReadStartElement("PlayItemStreamInf_SecAudio");
					DbPlayItemStreamInfo_SecAudio piStreamInf = new DbPlayItemStreamInfo_SecAudio();
					ReadPlayItemStreamInf_SecAudio(reader, piStreamInf);
					stnTable.AddLoopSecondaryAudioStream(piStreamInf);

					reader.ReadEndElement();
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Same pattern again, for PlayItemStreamInf_SecVideo children and the secondary video
		/// loop.
		/// </summary>
		protected void ReadLoopSecondaryVideoStream(SafeXmlTextReader reader, DbStnTableBlock stnTable)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "Loop_SecondaryVideoStream"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("Loop_SecondaryVideoStream");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element && String.Equals(reader.Name, "PlayItemStreamInf_SecVideo"))
				{
					if(reader.IsEmptyElement)
					{
						reader.Skip();
						continue;
					}

					reader.ReadStartElement("PlayItemStreamInf_SecVideo");

					DbPlayItemStreamInfo_SecVideo piStreamInf = new DbPlayItemStreamInfo_SecVideo();
					ReadPlayItemStreamInf_SecVideo(reader, piStreamInf);
					stnTable.AddLoopSecondaryVideoStream(piStreamInf);

					reader.ReadEndElement();
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Reads the body of an element the caller has already opened and returns on its end tag,
		/// leaving that tag for the caller. The analyze table gets the first try at every child
		/// element. Because the loop continues without skipping when Analyze returns true, Analyze
		/// must have advanced past the element. Only the elements it rejects are checked against
		/// StreamEntry; any other child is skipped.
		/// </summary>
		protected void ReadPlayItemStreamInf(SafeXmlTextReader reader, DbPlayItemStreamInfo piStreamInfo)
		{
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					// A StreamEntry that the table accepted would never reach ReadStreamEntry, so
					// the order of these two checks matters.
					if(PlayItemStreamInfAnalyzeTable.Analyze(reader, piStreamInfo))
						continue;

					if(String.Equals(reader.Name, "StreamEntry"))
							ReadStreamEntry(reader, piStreamInfo);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		/// <summary>
		/// Works like ReadPlayItemStreamInf and also reads the combination list for primary audio.
		/// The derived object is passed to ReadStreamEntry, which accepts the base type.
		/// </summary>
		protected void ReadPlayItemStreamInf_SecAudio(SafeXmlTextReader reader, DbPlayItemStreamInfo_SecAudio piStreamInfo)
		{
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					if(PlayItemStreamInfAnalyzeTable.Analyze(reader, piStreamInfo))
						continue;

					if(String.Equals(reader.Name, "StreamEntry"))
						ReadStreamEntry(reader, piStreamInfo);
					else if(String.Equals(reader.Name, "CombInfoSecAudioPriAudio"))
						ReadCombInfoSecAudioPriAudio(reader, piStreamInfo);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		/// <summary>
		/// Secondary video variant; besides the stream entry, it reads two combination lists, one
		/// for secondary audio and one for PG/text subtitles.
		/// </summary>
		protected void ReadPlayItemStreamInf_SecVideo(SafeXmlTextReader reader, DbPlayItemStreamInfo_SecVideo piStreamInfo)
		{
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					if(PlayItemStreamInfAnalyzeTable.Analyze(reader, piStreamInfo))
						continue;

					if(String.Equals(reader.Name, "StreamEntry"))
							ReadStreamEntry(reader, piStreamInfo);
					else if(String.Equals(reader.Name, "CombInfoSecVideoSecAudioForPiP"))
						ReadCombInfoSecVideoSecAudioForPiP(reader, piStreamInfo);
					else if(String.Equals(reader.Name, "CombInfoSecVideoPGTextSTForPiP"))
						ReadCombInfoSecVideoPGTextSTForPiP(reader, piStreamInfo);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		/// <summary>
		/// Unlike ReadPlayItemStreamInf, this opens and closes its own element. Because the guard
		/// returns early, a call that is not positioned on StreamEntry reads nothing.
		/// </summary>
		protected void ReadStreamEntry(SafeXmlTextReader reader, DbPlayItemStreamInfo piStreamInfo)
		{
			//Assure The Current State is NodeType of Element

			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "StreamEntry"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return;
			}

			reader.ReadStartElement("StreamEntry"); //StreamEntry

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					// The table is tried before the empty-element check, so an empty child that
					// the table recognises is still handled by the table rather than skipped.
					if(PlayItemStreamInfAnalyzeTable.Analyze(reader, piStreamInfo))
						continue;

					if(reader.IsEmptyElement)
					{
						reader.Skip();
						continue;
					}

					if(String.Equals(reader.Name, "Type1"))
					{
						// Type1, Type2 and Type3 all fill the same stream info object, so when
						// more than one is present the later one overwrites fields set by the
						// earlier. Empty Type elements are skipped before this point.
						reader.ReadStartElement("Type1");
						ReadStreamEntryType(reader, piStreamInfo);
						reader.ReadEndElement();
					}
					else if(String.Equals(reader.Name, "Type2"))
					{
						reader.ReadStartElement("Type2");
						ReadStreamEntryType(reader, piStreamInfo);
						reader.ReadEndElement();
					}
					else if(String.Equals(reader.Name, "Type3"))
					{
						reader.ReadStartElement("Type3");
						ReadStreamEntryType(reader, piStreamInfo);
						reader.ReadEndElement();
					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Reads only the body of a Type element, which the caller opens and closes. Any element
		/// that StreamEntryTypeTable rejects is skipped, so unknown fields are ignored rather than
		/// raising an error.
		/// </summary>
		protected void ReadStreamEntryType(SafeXmlTextReader reader, DbPlayItemStreamInfo piStreamInfo)
		{
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					if(StreamEntryTypeTable.Analyze(reader, piStreamInfo))
						continue;

					reader.Skip();
				}
				else
				{
					reader.Skip();
				}
			}

		}

		/// <summary>
		/// Collects the StreamIDRef values under each Loop_StreamIDRef child and appends them to
		/// the primary audio reference list. Several Loop_StreamIDRef children each append, and
		/// duplicate IDs are not filtered here.
		/// </summary>
		protected void ReadCombInfoSecAudioPriAudio(SafeXmlTextReader reader, DbPlayItemStreamInfo_SecAudio piStreamInfo)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "CombInfoSecAudioPriAudio"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("CombInfoSecAudioPriAudio");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "Loop_StreamIDRef"))
					{
						ArrayList idList = new ArrayList();
						// The list is unboxed as long in the loop below, so InternalReadIDList
						// must fill it with boxed long values or the foreach throws
						// InvalidCastException.
						InternalReadIDList(reader, "Loop_StreamIDRef", "StreamIDRef", idList);

						foreach(long id in idList)
						{
							// Narrowing to ushort keeps only the low 16 bits in an unchecked
							// context, so an ID of 65537 is stored as 1.
							piStreamInfo.AddLoopPriAudioStreamIdRef((ushort)id);
						}
					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Same pattern as the audio combination list, appending the IDs to the
		/// secondary-audio-for-PiP references of a secondary video stream.
		/// </summary>
		protected void ReadCombInfoSecVideoSecAudioForPiP(SafeXmlTextReader reader, DbPlayItemStreamInfo_SecVideo piStreamInfo)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "CombInfoSecVideoSecAudioForPiP"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("CombInfoSecVideoSecAudioForPiP");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "Loop_StreamIDRef"))
					{
						ArrayList idList = new ArrayList();
						InternalReadIDList(reader, "Loop_StreamIDRef", "StreamIDRef", idList);

						foreach(long id in idList)
						{
							piStreamInfo.AddLoopSecAudioForPiPStreamIdRef((ushort)id);
						}
					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Same pattern, appending the IDs to the PG/text-subtitle-for-PiP references of a
		/// secondary video stream.
		/// </summary>
		protected void ReadCombInfoSecVideoPGTextSTForPiP(SafeXmlTextReader reader, DbPlayItemStreamInfo_SecVideo piStreamInfo)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "CombInfoSecVideoPGTextSTForPiP"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("CombInfoSecVideoPGTextSTForPiP");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "Loop_StreamIDRef"))
					{
						ArrayList idList = new ArrayList();
						InternalReadIDList(reader, "Loop_StreamIDRef", "StreamIDRef", idList);

						foreach(long id in idList)
						{
							piStreamInfo.AddLoopPgTextStForPiPStreamIdRef((ushort)id);
						}
					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Hands each PL_Mark child to ReadPLMark, which stores the mark itself; nothing is
		/// returned to the caller.
		/// </summary>
		protected void ReadPLMarkBlock(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "PL_Mark_Block"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("PL_Mark_Block");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "PL_Mark"))
						ReadPLMark(reader);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Builds one DbPlMark from the ID attribute and child fields and stores it, even when the
		/// element is empty.
		/// </summary>
		protected void ReadPLMark(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "PL_Mark"))
				return;

			// The ID stays -1 when the attribute is absent; a value that is not an integer makes
			// ToInt64 throw FormatException or OverflowException.
			long id = -1;
			if(reader.MoveToAttribute("ID"))
				id = XmlConvert.ToInt64(reader.Value); //ID attribute.

			//추가 과정. 레코드에 엔트리로 넣는다.
			DbPlMark markEntry = new DbPlMark();
			markEntry.SetId(id);

			// MoveToAttribute left the reader on the attribute node, and IsEmptyElement and
			// ReadStartElement need the element itself, so it must return to the element first.
			reader.MoveToElement(); //focus on element.
			if(reader.IsEmptyElement)
			{
				reader.Skip();
				m_dataSetAccessor.SetDbPlMark(markEntry);
				return;
			}
			reader.ReadStartElement("PL_Mark");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					if(!PLMarkAnalyzeTable.Analyze(reader, markEntry))
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			// The mark is stored before its end tag is consumed; if the read fails afterwards, the
			// entry has already been handed over.
			m_dataSetAccessor.SetDbPlMark(markEntry);

			reader.ReadEndElement();
		}

		/// <summary>
		/// Hands each SubPath child to ReadSubPath and ignores other elements.
		/// </summary>
		protected void ReadSubPathBlock(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "SubPath_Block"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("SubPath_Block");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "SubPath"))
						ReadSubPath(reader);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Reads the ID (default -1) and UpdateFlag (default false) attributes.
		/// XmlConvert.ToBoolean accepts "true", "false", "1" and "0" and throws on anything else.
		/// </summary>
		protected void ReadSubPath(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "SubPath"))
				return;

			long id = -1;
			if(reader.MoveToAttribute("ID"))
				id = XmlConvert.ToInt64(reader.Value); //ID attribute.

			bool isUpdate = false;
			if(reader.MoveToAttribute("UpdateFlag"))
				isUpdate = XmlConvert.ToBoolean(reader.Value); //Update attribute.

			//추가 과정. 레코드에 엔트리로 넣는다.
			DbSubPath subPathEntry = new DbSubPath();
			subPathEntry.SetId(id);
			subPathEntry.SetIsUpdate(isUpdate);

			reader.MoveToElement(); //focus on element.
			if(reader.IsEmptyElement)
			{
				reader.Skip();
				m_dataSetAccessor.SetDbSubPath(subPathEntry);
				return;
			}
			reader.ReadStartElement("SubPath");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					if(SubPathAnalyzeTable.Analyze(reader, subPathEntry))
						continue;

					// Each ID from the list is passed to SetSubPlayItemIdList one at a time, in
					// document order.
					if(String.Equals(reader.Name, "SubPlayItemIDList"))
					{
						ArrayList idList = new ArrayList();
						InternalReadIDList(reader, "SubPlayItemIDList", "SubPlayItemIDRef", idList);
						foreach(long i in idList)
						{
							subPathEntry.SetSubPlayItemIdList(i);
						}
					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			m_dataSetAccessor.SetDbSubPath(subPathEntry);

			reader.ReadEndElement();
		}

		/// <summary>
		/// Hands each SubPlayItem child to ReadSubPlayItem.
		/// </summary>
		protected void ReadSubPlayItemBlock(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "SubPlayItem_Block"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("SubPlayItem_Block");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "SubPlayItem"))
						ReadSubPlayItem(reader);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		/// <summary>
		/// Builds a DbSubPlayItem from its ID and UpdateFlag attributes, its table-handled fields
		/// and its optional clip entry list, then stores it.
		/// </summary>
		protected void ReadSubPlayItem(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "SubPlayItem"))
				return;

			long id = -1;
			if(reader.MoveToAttribute("ID"))
				id = XmlConvert.ToInt64(reader.Value); //ID attribute.

			bool isUpdate = false;
			if(reader.MoveToAttribute("UpdateFlag"))
				isUpdate = XmlConvert.ToBoolean(reader.Value); //Update attribute.

			//추가 과정. 레코드에 엔트리로 넣는다.
			DbSubPlayItem subPlayItemEntry = new DbSubPlayItem();
			subPlayItemEntry.SetId(id);
			subPlayItemEntry.SetIsUpdate(isUpdate);

			reader.MoveToElement(); //focus on element.
			if(reader.IsEmptyElement)
			{
				reader.Skip();
				m_dataSetAccessor.SetDbSubPlayItem(subPlayItemEntry);
				return;
			}
			reader.ReadStartElement("SubPlayItem");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독대상
				{
					if(SubPlayItemAnalyzeTable.Analyze(reader, subPlayItemEntry))
						continue;

					if(String.Equals(reader.Name, "Select_is_multi_Clip_entries"))
					{
						if(reader.IsEmptyElement)
						{
							reader.Skip();
							continue;
						}

						// The clip entries are stored under this item's ID, which is -1 if the
						// attribute was missing. Their entry IDs are then attached to the item, so
						// the item is stored after its entries.
						reader.ReadStartElement("Select_is_multi_Clip_entries");
						ArrayList subClipEntryIdList = new ArrayList();
						ReadSubClipEntries(reader, id, subClipEntryIdList);
						reader.ReadEndElement();
						subPlayItemEntry.SetSubClipEntryIdList(subClipEntryIdList);

					}
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			m_dataSetAccessor.SetDbSubPlayItem(subPlayItemEntry);

			reader.ReadEndElement();
		}

		/// <summary>
		/// Reads an optional multi_clip_entries wrapper, which is recognised only when it is the
		/// first content node. Each subClip_entry is stored through m_dataSetAccessor keyed by
		/// subPlayItemID and its entry_id, and that entry_id is appended to subClipEntryIDList.
		/// </summary>
		protected void ReadSubClipEntries(SafeXmlTextReader reader, long subPlayItemID, ArrayList subClipEntryIDList)
		{
			if(reader.MoveToContent() == XmlNodeType.Element
				&& String.Equals(reader.Name, "multi_clip_entries"))
			{
				if(reader.IsEmptyElement)
				{
					reader.Skip();
					return;
				}

				reader.ReadStartElement("multi_clip_entries");

				while(reader.MoveToContent() != XmlNodeType.EndElement)
				{
					if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
					{
						if(String.Equals(reader.Name, "subClip_entry"))
						{
							// When entry_id is absent, the ID defaults to 0, so several entries
							// without the attribute all get ID 0. ToUInt16 throws for values
							// outside 0 to 65535.
							ushort subClipEntryId = 0;
							if(reader.MoveToAttribute("entry_id"))
							{
								subClipEntryId = XmlConvert.ToUInt16(reader.Value);
							}

							SubClipEntry subClipEntry = new SubClipEntry();
							
							reader.MoveToElement();
							// An empty subClip_entry is still stored and listed, with a
							// SubClipEntry left at its defaults.
							if(reader.IsEmptyElement)
							{
								reader.Skip();
							}
							else
							{
								reader.ReadStartElement("subClip_entry");
								ReadContentOfSubClipEntry(reader, subClipEntry);
								reader.ReadEndElement();
							}

							//DB 에 삽입한다.
							m_dataSetAccessor.SetSubClipEntry(subClipEntry, subPlayItemID, subClipEntryId);
							// The value is added to the ArrayList as a boxed ushort, not a boxed
							// long.
							subClipEntryIDList.Add(subClipEntryId);
						}
						else
						{
							reader.Skip();
						}
					}
					else
					{
						reader.Skip();
					}
				}

				reader.ReadEndElement();
			}

			// Skips everything left up to the enclosing end tag, including a multi_clip_entries
			// that does not come first. The caller's ReadEndElement on
			// Select_is_multi_Clip_entries then finds its tag.
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				reader.Skip();
			}
		}

		/// <summary>
		/// Reads the child elements of one subClip_entry; ref_to_STC_id is parsed as a byte (0 to
		/// 255) and clip_info_id_ref as a 64-bit integer, and out-of-range text throws.
		/// </summary>
		protected void ReadContentOfSubClipEntry(SafeXmlTextReader reader, SubClipEntry subClipEntry)
		{
			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "ref_to_STC_id"))
						subClipEntry.SetRefToStcId(XmlConvert.ToByte(InternalReadElementString(reader)));
					else if(String.Equals(reader.Name, "clip_info_id_ref"))
						subClipEntry.SetClipInfoIdRef(XmlConvert.ToInt64(InternalReadElementString(reader)));
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}
		}

		/// <summary>
		/// Hands each ClipInfo child to ReadClipInfo and skips other elements before consuming the
		/// block's end tag.
		/// </summary>
		protected void ReadClipInfoBlock(SafeXmlTextReader reader)
		{
			if(reader.MoveToContent() != XmlNodeType.Element || !String.Equals(reader.Name, "ClipInfo_Block"))
				return;

			if(reader.IsEmptyElement)
			{
				reader.Skip();
				return; //empty block.
			}

			reader.ReadStartElement("ClipInfo_Block");

			while(reader.MoveToContent() != XmlNodeType.EndElement)
			{
				if(reader.NodeType == XmlNodeType.Element) //판독 대상이면
				{
					if(String.Equals(reader.Name, "ClipInfo"))
						ReadClipInfo(reader);
					else
					{
						reader.Skip();
					}
				}
				else
				{
					reader.Skip();
				}
			}

			reader.ReadEndElement();
		}

		#endregion //Read

		#endregion //Methods
	}
}
