/*
 * Reads the command, label, GPR and layout sections of a project XML file with a forward-only
 * SafeXmlTextReader, each method handling one element and its children. Every method first checks
 * that the next content node is its own element, and if not, returns having moved only past
 * non-content nodes, so callers can run them in a fixed sequence and absent sections are passed
 * over. An empty element is skipped. Otherwise children are dispatched by name, unknown ones are
 * skipped, and the closing tag is consumed. Cmd and label data go into objects or lists the caller
 * passes in, while GPR and layout data are built here and handed to m_dataSetAccessor.
 */
using System;
using System.Xml;
using System.Collections;
using QuareTor.Database.DataSet;
using QuareTor.Common.Error;

namespace QuareTor.Database{
	/// <summary>このクラスはアプリケーションファイルを読み込むためのクラスです。</summary>
	public partial class ProjectReader {

		#region 読み込みメソッドの定義

		/// <summary>このメソッドはCmdをファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='cmd'>このオブジェクトは読み込むデータを格納していきます。</param>
		protected void ReadCmd(SafeXmlTextReader reader, Cmd cmd){
			// MoveToContent steps over whitespace, comments and processing instructions so the
			// name test sees the next element; if that element is not Cmd, nothing is read and cmd
			// is left as it was.
			if (reader.MoveToContent() == XmlNodeType.Element && String.Equals(reader.Name, "Cmd")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					// A self-closing element has no end tag of its own, so opening it with
					// ReadStartElement would let the loop below read on into the siblings and the
					// parent's end tag; Skip consumes the single node instead.
					reader.Skip();
					return;
				}

				reader.ReadStartElement("Cmd");

				// The loop runs until the matching end tag, and every branch must advance the
				// reader, either by reading an element's text or by Skip, or it would never end.
				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "operation_code")){ // 処理コード
						// Each operation_code child is passed to SetOperationCode in turn, so with
						// repeated children the setter receives them in document order.
						cmd.SetOperationCode(InternalReadElementString(reader));
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはLabelInfo配下のLabelをファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='labelInfos'>このオブジェクトは読み込むデータを格納していきます。</param>
		protected void ReadContentOfLabelInfo(SafeXmlTextReader reader, ArrayList labelInfos){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "LabelInfo")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement("LabelInfo");

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Label")){
						// Labelの場合は１つづつ読み込む
						LabelInfo labelInfo = new LabelInfo();
						// A new LabelInfo is created for every Label child and added even when the
						// Label is self-closing, in which case ReadLabel skips it and the entry
						// keeps its default values.
						this.ReadLabel(reader, labelInfo);
						labelInfos.Add(labelInfo);
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはLabel配下のCommandIDとNameをファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='labelInfo'>このオブジェクトは読み込むデータを格納していきます。</param>
		protected void ReadLabel(SafeXmlTextReader reader, LabelInfo labelInfo){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Label")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement("Label");

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					// Name and CommandID may appear in any order; elements with other names and
					// non-element content such as text are skipped.
					if (reader.NodeType == XmlNodeType.Element){
						if (String.Equals(reader.Name, "Name")){
							labelInfo.SetName(InternalReadElementString(reader));
						}
						else if (String.Equals(reader.Name, "CommandID")){
							// XmlConvert.ToInt32 throws FormatException for non-numeric text and
							// OverflowException outside the Int32 range, and the exception
							// propagates out of this method.
							labelInfo.SetCommandId(XmlConvert.ToInt32(InternalReadElementString(reader)));
						}
						else{
							reader.Skip();
						}
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}
		/// <summary>このメソッドはGPRList_Block配下のGPRをファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadGPRListBlock(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "GPRList_Block")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement("GPRList_Block");

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "GPR")){
						// ReadGPR stores each register through m_dataSetAccessor itself, so this
						// loop only walks the children; several GPR elements mean several
						// SetDbNaviRegister calls.
						this.ReadGPR(reader);
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはGPR配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadGPR(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "GPR")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				// Without a GPR_ID attribute the register keeps the id -1; XmlConvert.ToInt64
				// throws on a value that is not a whole number.
				long gprId = -1;
				if (reader.MoveToAttribute("GPR_ID")){
					gprId =  XmlConvert.ToInt64(reader.Value);
				}
				DbNaviRegister dbNaviRegister = new DbNaviRegister();
				dbNaviRegister.SetId(gprId);
				// MoveToAttribute leaves the reader on the attribute node, so it has to return to
				// the element before ReadStartElement; when no attribute was found this call does
				// not move it.
				reader.MoveToElement();

				reader.ReadStartElement("GPR");

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					// Analyze is given the reader and the register; when it returns true the loop
					// does nothing more, so progress in that case depends on Analyze having read
					// the element, while a false result leads to Skip.
					if (reader.NodeType == XmlNodeType.Element
							&& GPRAnalyzeTable.Analyze(reader, dbNaviRegister)){
						// NOP
					}
					else{
						reader.Skip();
					}
				}

				reader.ReadEndElement();

				// The register is stored only after the end tag is read, so an empty GPR returns
				// early above and is never stored.
				m_dataSetAccessor.SetDbNaviRegister(dbNaviRegister);
			}
		}

        /// <summary>このメソッドはLayout_Block配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadLayoutBlock(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Layout_Block")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					// An empty Layout_Block returns before any section reader runs, so none of the
					// accessor setters they call are reached.
					reader.Skip();
					return;
				}

				reader.ReadStartElement("Layout_Block");

				// The sections are read in this fixed order; each reader acts only when the
				// current element carries its name, so a missing section is passed over, but a
				// section placed out of this order is not reached by its reader.
				this.ReadVolumeInfo(reader);
				// Logical_dir_struct and Physical_dir_struct are skipped whole, including their
				// children, and nothing from them is kept.
				if (reader.MoveToContent() == XmlNodeType.Element
						&& String.Equals(reader.Name, "Logical_dir_struct")) {
					reader.Skip();
				}
				if (reader.MoveToContent() == XmlNodeType.Element
						&& String.Equals(reader.Name, "Physical_dir_struct")) {
					reader.Skip();
				}
				this.ReadFileEntryList(reader);
				this.ReadVirtualPackageDirStruct(reader);
				this.ReadBindingUnitDirStruct(reader);
				this.ReadInterleaveGroupingStruct(reader);
				this.ReadIndexTitleContents(reader);
				this.ReadProgressivePlayList(reader);
				this.ReadLayerInfo(reader);
				// ReadCPInfo only skips CP_Info, so whatever it contains is dropped.
				this.ReadCPInfo(reader);

				// Any element left unread by the section readers above is still in front of the
				// end tag when ReadEndElement is reached.
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはVolumeInfo配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadVolumeInfo(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "VolumeInfo")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				// The volume update flag defaults to true when UpdateFlag is absent;
				// XmlConvert.ToBoolean accepts true, false, 1 and 0 and throws on other text.
				bool volumeUpdateFlag = true;
				if (reader.MoveToAttribute("UpdateFlag")){
					volumeUpdateFlag =  XmlConvert.ToBoolean(reader.Value);
				}
				VolumeInfo volumeInfo = new VolumeInfo();
				reader.MoveToElement();

				reader.ReadStartElement("VolumeInfo");

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Volume_ID")){
						// With several Volume_ID children, each calls SetVolumeId on the same
						// VolumeInfo.
						volumeInfo.SetVolumeId(InternalReadElementString(reader));
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
				
				// The volume info and its flag reach the accessor only here, so an empty
				// VolumeInfo, or an exception while reading its children, leaves whatever the
				// accessor already holds untouched.
				m_dataSetAccessor.SetVolumeInfo(volumeInfo);
				m_dataSetAccessor.SetLayoutVolumeUpdateFlag(volumeUpdateFlag);
			}
		}

		/// <summary>このメソッドはFile_entry_list配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadFileEntryList(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "File_entry_list")){

				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				// As with VolumeInfo, a missing UpdateFlag means true, and the attribute is read
				// only for a non-empty element.
				bool fileEntryListUpdateFlag = true;
				if (reader.MoveToAttribute("UpdateFlag")){
					fileEntryListUpdateFlag =  XmlConvert.ToBoolean(reader.Value);
				}
				reader.MoveToElement();

				reader.ReadStartElement("File_entry_list");
				FileEntryList fileEntryList = new FileEntryList();

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "File_entry")){
						FileEntry fileEntry = new FileEntry();
						// Each File_entry becomes a new FileEntry added to the list even when the
						// element is self-closing, since ReadFileEntry takes File_ID before its
						// empty check.
						this.ReadFileEntry(reader, fileEntry);
						fileEntryList.SetFileEntryList(fileEntry);
					}
					else{
						reader.Skip();
					}
				}	
				// The list and flag are stored before the end tag is consumed; an empty
				// File_entry_list returns early and stores nothing.
				m_dataSetAccessor.SetFileEntry(fileEntryList);
				m_dataSetAccessor.SetLayoutFileEntryListUpdateFlag(fileEntryListUpdateFlag);
				
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはFile_entry配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='fileEntry'>このオブジェクトは読み込んだデータを格納していきます。</param>
		protected void ReadFileEntry(SafeXmlTextReader reader, FileEntry fileEntry){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "File_entry")){
				// File_ID is read before the empty check, so a self-closing <File_entry
				// File_ID="3"/> still yields an entry with id 3 and no other fields; ToUInt32
				// throws on negative or non-numeric ids.
				if (reader.MoveToAttribute("File_ID")){
					fileEntry.SetFileId(XmlConvert.ToUInt32(reader.Value));
				}
				reader.MoveToElement();

				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement("File_entry");
				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element){
						if (String.Equals(reader.Name, "Filename")){
							fileEntry.SetFilename(InternalReadElementString(reader));
						}
						else if (String.Equals(reader.Name, "Sourcepath")){
							fileEntry.SetSourcepath(InternalReadElementString(reader));
							//フォーマットから個別化へファイルパスコンバート
							if (fileEntry.GetSourcepath() != null) {
								// The stored Sourcepath is the result of ConvertPath, which is
								// applied only when the text read is non-null.
								fileEntry.SetSourcepath(ConvertPath(fileEntry.GetSourcepath()));
							}
						}
						else if (String.Equals(reader.Name, "is_dir")){
							// The is_dir, is_user and is_disc flags all go through
							// XmlConvert.ToBoolean, so text other than true, false, 1 or 0 throws.
							fileEntry.SetIsDir(XmlConvert.ToBoolean(InternalReadElementString(reader)));
						}
						else if (String.Equals(reader.Name, "is_user")){
							fileEntry.SetIsUser(XmlConvert.ToBoolean(InternalReadElementString(reader)));
						}
						else if (String.Equals(reader.Name, "BindingUnitName")){
							fileEntry.SetBindingUnitName(InternalReadElementString(reader));
						}
						else if (String.Equals(reader.Name, "is_disc")){
							fileEntry.SetIsDisc(XmlConvert.ToBoolean(InternalReadElementString(reader)));
						}
						else{
							reader.Skip();
						}
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはVirtualPackage_dir_struct配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadVirtualPackageDirStruct(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "VirtualPackage_dir_struct")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				// The virtual package update flag also defaults to true when UpdateFlag is absent.
				bool virtualDirStructFlag = true;
				if (reader.MoveToAttribute("UpdateFlag")){
					virtualDirStructFlag =  XmlConvert.ToBoolean(reader.Value);
				}
				reader.MoveToElement();

				reader.ReadStartElement("VirtualPackage_dir_struct");
				VirtualPackageDirStruct virtualDirEntry = new VirtualPackageDirStruct();

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Dir_entry")){
						DirEntry dirEntry = new DirEntry();
						// ReadDirEntry fills each Dir_entry, and SetVirtualPackageList is called
						// once per entry on the same container.
						this.ReadDirEntry(reader, dirEntry);
						virtualDirEntry.SetVirtualPackageList(dirEntry);
					}
					else{
						reader.Skip();
					}
				}
				m_dataSetAccessor.SetVirtualPackageList(virtualDirEntry);
				m_dataSetAccessor.SetLayoutVirtualPackageUpdateFlag(virtualDirStructFlag);

				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはBindingUnit_dir_struct配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadBindingUnitDirStruct(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "BindingUnit_dir_struct")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.MoveToElement();

				reader.ReadStartElement("BindingUnit_dir_struct");
				BindingUnitDirStruct dirEntry = new BindingUnitDirStruct();

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Dir_entry")){
						DirEntry bindingDirEntry = new DirEntry();
						this.ReadDirEntry(reader, bindingDirEntry);
						dirEntry.SetBindingUnitList(bindingDirEntry);
					}
					else{
						reader.Skip();
					}
				}

				// No update flag is read or stored for BindingUnit_dir_struct; only the list goes
				// to the accessor.
				m_dataSetAccessor.SetBindingUnitList(dirEntry);
				
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはDir_entry配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='dirEntry'>このオブジェクトは読み込んだデータを格納していきます。</param>
		protected void ReadDirEntry(SafeXmlTextReader reader, DirEntry dirEntry){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Dir_entry")){
				// Dir_ID is taken before the empty check, so a self-closing Dir_entry still
				// carries its id; without the attribute the id stays at the DirEntry default.
				if (reader.MoveToAttribute("Dir_ID")){
					dirEntry.SetDirId(XmlConvert.ToUInt32(reader.Value));
				}
				reader.MoveToElement();

				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement("Dir_entry");

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element){
						// A Dir_entry nested inside a Dir_entry is not read as a DirEntry of its
						// own; it is handed to InternalReadIDList with the names Dir_entry and
						// Dir_ID, and whatever ids it adds to value become this entry's child id
						// list.
						if (String.Equals(reader.Name, "Dir_entry")){
							ArrayList value = new ArrayList();
							this.InternalReadIDList(reader, "Dir_entry", "Dir_ID", value);
                            // The foreach unboxes each item as long, so value has to hold boxed
                            // Int64 values, and a boxed value of another type would throw
                            // InvalidCastException; each id is then cast to uint and passed on in
                            // list order.
                            foreach (long o in value) {
                                dirEntry.SetDirIdList((uint)o);
							}
						}
						else{
							reader.Skip();
						}
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}

		}

		/// <summary>このメソッドはInterleave_grouping_struct配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadInterleaveGroupingStruct(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Interleave_grouping_struct")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				bool interleaveUpdateFlag = true;
				if (reader.MoveToAttribute("UpdateFlag")){
					interleaveUpdateFlag =  XmlConvert.ToBoolean(reader.Value);
				}
				reader.MoveToElement();

				reader.ReadStartElement("Interleave_grouping_struct");
				InterleaveGroupingStruct interleaveEntry = new InterleaveGroupingStruct();

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Sequence_unit")){
						// Sequence_unit and Interleave_unit children share ReadGroupUnit, which
						// checks and opens the element by the name passed in; SetGroupUnit is
						// called for each of them in document order.
						string unitName = "Sequence_unit";
						SequenceUnit sequenceUnit = new SequenceUnit();
						this.ReadGroupUnit(reader, sequenceUnit, unitName);
						interleaveEntry.SetGroupUnit(sequenceUnit);
					}
					else if (reader.MoveToContent() == XmlNodeType.Element
							&& String.Equals(reader.Name, "Interleave_unit")){
						string unitName = "Interleave_unit";
						InterleaveUnit interleaveUnit = new InterleaveUnit();
						this.ReadGroupUnit(reader, interleaveUnit, unitName);
						interleaveEntry.SetGroupUnit(interleaveUnit);
					}
					else{
						reader.Skip();
					}
				}
				m_dataSetAccessor.SetInterleaveGroup(interleaveEntry);
				m_dataSetAccessor.SetLayoutInterleaveGroupingUpdateFlag(interleaveUpdateFlag);

				reader.ReadEndElement();
			}

		}

		/// <summary>このメソッドはSequence_unit・Interleave_unit配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='groupUnit'>このオブジェクトは読み込んだデータを格納していきます。</param>
		/// <param name='unitName'>このオブジェクトはSequence_unit・Interleave_unitの名前が格納されています。</param>
		protected void ReadGroupUnit(SafeXmlTextReader reader, GroupUnit groupUnit, string unitName){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, unitName)){
				// Group_ID is read before the empty check, so an empty unit still gets its group
				// id; each File_ID child then adds one id, for example children 4 and 9 lead to
				// SetFileIdList(4) and then SetFileIdList(9).
				if (reader.MoveToAttribute("Group_ID")){
					groupUnit.SetGroupId(XmlConvert.ToUInt32(reader.Value));
				}
				reader.MoveToElement();

				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement(unitName);
				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "File_ID")){
						groupUnit.SetFileIdList(XmlConvert.ToUInt32(InternalReadElementString(reader)));
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはIndex_Title_Contents配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadIndexTitleContents(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Index_Title_Contents")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.MoveToElement();

				reader.ReadStartElement("Index_Title_Contents");
				IndexTitleContents titleContentsList = new IndexTitleContents();

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Title_Contents")){
						TitleContents titleContents = new TitleContents();
						this.ReadTitleContents(reader, titleContents);
						titleContentsList.SetTitleContentsList(titleContents);
					}
					else{
						reader.Skip();
					}
				}	
				// The title contents list has no update flag, and an empty Index_Title_Contents
				// stores nothing.
				m_dataSetAccessor.SetTitleContents(titleContentsList);

				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはTitle_Contents配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		/// <param name='titleContents'>このオブジェクトは読み込んだデータを格納していきます。</param>
		protected void ReadTitleContents(SafeXmlTextReader reader, TitleContents titleContents){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Title_Contents")){
				if (reader.MoveToAttribute("Title_ID")){
					// Title_ID is parsed as a signed Int32, unlike the unsigned file ids, so a
					// negative Title_ID is accepted while a negative Contents_File_ID throws.
					titleContents.SetTitleId(XmlConvert.ToInt32(reader.Value));
				}
				reader.MoveToElement();

				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.ReadStartElement("Title_Contents");
				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "Contents_File_ID")){
						titleContents.SetContentsFileId(XmlConvert.ToUInt32(InternalReadElementString(reader)));
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはProgressivePlayList配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadProgressivePlayList(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Progressive_PlayList")){
				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}

				reader.MoveToElement();

				reader.ReadStartElement("Progressive_PlayList");
				ProgressivePlayList progressivePlayList = new ProgressivePlayList();

				while (reader.MoveToContent() != XmlNodeType.EndElement){
					if (reader.NodeType == XmlNodeType.Element
							&& String.Equals(reader.Name, "PlayList_File_ID")){
						// Each PlayList_File_ID child is parsed as UInt32 and passed to
						// SetPlayListFileId in document order.
						progressivePlayList.SetPlayListFileId(XmlConvert.ToUInt32(InternalReadElementString(reader)));
					}
					else{
						reader.Skip();
					}
				}
				m_dataSetAccessor.SetProgressivePlayList(progressivePlayList);

				reader.ReadEndElement();
			}
		}

		/// <summary>このメソッドはLayer_Info配下をファイルから読み込みます。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadLayerInfo(SafeXmlTextReader reader){
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "Layer_Info")){

				// Here UpdateFlag is read before the empty check, but an empty Layer_Info still
				// returns before anything is stored, so the flag only takes effect for a non-empty
				// element.
				bool layerUpdateFlag = true;
				if (reader.MoveToAttribute("UpdateFlag")){
					layerUpdateFlag =  XmlConvert.ToBoolean(reader.Value);
				}
				reader.MoveToElement();

				// 要素が空か否かを常に判定する。
				if (reader.IsEmptyElement){
					reader.Skip();
					return;
				}
				LayerInfo layerInfo = new LayerInfo();
				
				reader.ReadStartElement("Layer_Info");
				while (reader.MoveToContent() != XmlNodeType.EndElement){
					// Each child is offered first to LayerInfoAnalyzeTable.Analyze; only when it
					// returns false is the name compared with Layer_break and Metadata_Mirror, and
					// anything still unmatched is skipped.
					if (reader.NodeType == XmlNodeType.Element
							&& LayerInfoAnalyzeTable.Analyze(reader, layerInfo)){
						// NOP
					}
					else if (reader.MoveToContent() == XmlNodeType.Element
							&& String.Equals(reader.Name, "Layer_break")){
						if (reader.IsEmptyElement){
							// 要素が空か否かを常に判定する。
							reader.Skip();
							// continue returns to the outer loop after Skip has moved past the
							// empty element.
							continue;
						}

						reader.ReadStartElement("Layer_break");

                        // Children inside Layer_break go to the same table and the same layerInfo,
                        // so their values land on the object exactly as direct children of
                        // Layer_Info would.
                        while (reader.MoveToContent() != XmlNodeType.EndElement){
							if (reader.NodeType == XmlNodeType.Element
									&& LayerInfoAnalyzeTable.Analyze(reader, layerInfo)){
							}
							else{
								reader.Skip();
							}
                        }
						reader.ReadEndElement();
					}
					else if (reader.MoveToContent() == XmlNodeType.Element
							&& String.Equals(reader.Name, "Metadata_Mirror")){
						if (reader.IsEmptyElement){
							// 要素が空か否かを常に判定する。
							reader.Skip();
							continue;
						}

						reader.ReadStartElement("Metadata_Mirror");

						while (reader.MoveToContent() != XmlNodeType.EndElement){
							if (reader.NodeType == XmlNodeType.Element
									&& String.Equals(reader.Name, "mirror_before_File_ID")){
								// Each mirror_before_File_ID is parsed as UInt32 and passed to
								// SetMirrorBeforeFileId; other children of Metadata_Mirror are
								// skipped.
								layerInfo.SetMirrorBeforeFileId(XmlConvert.ToUInt32(InternalReadElementString(reader)));
							}
							else{
								reader.Skip();
							}
                        }
						reader.ReadEndElement();
					}
					else{
						reader.Skip();
					}
				}
				reader.ReadEndElement();

				// LayerInfo and its flag are stored only after the end tag, so an exception thrown
				// while parsing a child leaves the accessor's layer data unchanged.
				m_dataSetAccessor.SetLayerInfo(layerInfo);
				m_dataSetAccessor.SetLayoutLayerUpdateFlag(layerUpdateFlag);
			}
		}

		/// <summary>現バージョンはCP_InfoのSkipのみ行います。</summary>
		/// <param name='reader'>このオブジェクトはXMLファイルを読み込みます。</param>
		protected void ReadCPInfo(SafeXmlTextReader reader) {
			if (reader.MoveToContent() == XmlNodeType.Element
					&& String.Equals(reader.Name, "CP_Info")) {
				// Skip consumes CP_Info together with all its descendants; if the current element
				// is something else, the reader is not advanced.
				reader.Skip();
			}
		}
		#endregion
	}
}
