/*
 * Builds an index table as one XML document and saves it to disk. The calls must come in order.
 * AddIndexTableFile creates the root, its header elements and three empty padding placeholders.
 * AddIndexes places the Indexes block at the first placeholder and seeds a title counter of 0 with
 * an empty title loop. AddTitle appends one title per call and raises that counter, and
 * AddExtensionData places an ExtensionData block at the second placeholder. WriteIndexTable saves
 * whatever has been built, Dispose clears the document, and each Add method returns false on
 * rejected input or on any exception it swallows.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// Indextable用XMLファイル作成クラス
	/// </summary>
	public class IndexTableWriter
	{
		/// <summary>
		/// Holds the whole document being built, and every method works through it. After Dispose
		/// sets it to null, the Add methods can only return false, because the null dereference is
		/// caught, while WriteIndexTable throws.
		/// </summary>
		private BdAuthoringAccessXml access;

		/// <summary>
		/// IndexTableWriterのコンストラクタ
		/// </summary>
		public IndexTableWriter()
		{
			access = new BdAuthoringAccessXml();
		}

		/// <summary>
		/// 破棄用メソッド
		/// </summary>
		public void Dispose()
		{
			// The null check makes a second Dispose call do nothing.
			if (access != null) {
				access.ClearDom();
				access = null;
			}
		}

		/// <summary>
		/// XML に出力するIndexTableFile()の内容を追加
		/// </summary>
		public bool AddIndexTableFile(IndexTableFile indexTableFile)
		{
			bool       ret            = false;
			DbNode     element        = null;
			XmlInfo    xmlInfo        = new XmlInfo();

			try {
				// Version, type indicator, version number and provider identifier are each written
				// below without a further check. So a missing one rejects the call before the
				// document is touched.
				if (indexTableFile.GetVersion() == null || indexTableFile.GetTypeIndicator() == null || 
					indexTableFile.GetVersionNumber() == null || indexTableFile.GetProviderIdentifier() == null) {
					return false;
				}

				// Registers the xsi prefix for the schema location written on the root. Element
				// names are qualified, attributes are unqualified, and no namespace URI or prefix
				// of its own is set.
				access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				xmlInfo.isQualifiedAttribute = false;
				xmlInfo.isQualifiedElement = true;
				xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
				xmlInfo.xmlNamespaceInfo.xmlPrefix = null;
				access.SetXmlInfo(xmlInfo);

				// The root and its children are built only when this search returns null;
				// otherwise the method changes nothing and returns false.
				DbNode IndexTableFile = access.SearchElement(null, "IndexTableFile2", null, null, null, true);
				if (IndexTableFile == null) {
					element = access.CreateElement("IndexTableFile");
					IndexTableFile = access.AddElement(element, null);
					// Version goes on the root as an attribute, while the header fields below
					// become child elements.
					IndexTableFile.SetAttributeText("Version", indexTableFile.GetVersion());
					access.SetNamespaceDeclare(IndexTableFile);
					access.SetSchemaLocation(indexTableFile.GetSchemaLocation(), IndexTableFile);

					access.AddTextElement("type_indicator", indexTableFile.GetTypeIndicator(),  IndexTableFile);
					access.AddTextElement("version_number", indexTableFile.GetVersionNumber(),  IndexTableFile);
					// ExtensionData_start_address is written only after the caller has set it, so
					// an unset address yields no element rather than a zero.
					if (indexTableFile.IsExtensionDataStartAddressFlg() == true) {
						access.AddValueElement("ExtensionData_start_address", indexTableFile.GetExtensionDataStartAddress(),  IndexTableFile);
					}

					element = access.CreateElement("AppInfoBDMV");
					DbNode AppInfoBDMV = access.AddElement(element, IndexTableFile);
					access.AddTextElement("content_provider_user_data", indexTableFile.GetProviderIdentifier(), AppInfoBDMV);

					// These empty placeholders serve as insertion anchors for later calls:
					// AddIndexes uses Loop_padding_word_1 and AddExtensionData uses
					// Loop_padding_word_2.
					element = access.CreateElement("Loop_padding_word_1");
					access.AddElement(element, IndexTableFile);
					element = access.CreateElement("Loop_padding_word_2");
					access.AddElement(element, IndexTableFile);
					element = access.CreateElement("Loop_padding_word_3");
					access.AddElement(element, IndexTableFile);

					ret = true;
				}
			} catch {
			}

			// ret becomes true only after the last element is added. An exception thrown part way
			// therefore returns false, yet the elements added before it stay in the document.
			return  ret;
		}

		/// <summary>
		/// XML に出力するindexes()の情報を追加
		/// </summary>
		public bool AddIndexes(Indexes indexes)
		{
			bool       ret            = false;
			DbNode     element        = null;

			try {
				// FirstPlayback and TopMenu each need an object type plus one complete target: an
				// HDMV playback type with a movie object id, or a BD-J playback type with a bdjo
				// file name. For example, a TopMenu with only an HDMV playback type, no movie
				// object id and no BD-J data fails here, and false is returned.
				if (indexes.IsFirstPlaybackObjectTypeFlg() == false || 
					((indexes.IsFirstPlaybackHdmvTitlePlaybackTypeFlg() == false || indexes.IsFirstPlaybackMobjIdRefFlg() == false) &&
					 (indexes.IsFirstPlaybackBdjTitlePlaybackTypeFlg() == false || indexes.GetFirstPlaybackBdjoFileName() == null)) || 
					indexes.IsTopMenuObjectTypeFlg() == false || 
					((indexes.IsTopMenuHdmvTitlePlaybackTypeFlg() == false || indexes.IsTopMenuMobjIdRefFlg() == false) && 
					 (indexes.IsTopMenuBdjTitlePlaybackTypeFlg() == false || indexes.GetTopMenuBdjoFileName() == null))) {
					return false;
				}

				// Indexes is created once; a second call finds it and returns false without
				// changes.
				DbNode Indexes = access.SearchElement(null, "Indexes", null, null, null, false);
				if (Indexes == null) {
					// The new block is positioned against Loop_padding_word_1, which exists only
					// after AddIndexTableFile has run.
					DbNode Loop_padding_word_1 = access.SearchElement(null, "Loop_padding_word_1", null, null, null, false);
					element = access.CreateElement("Indexes");
					Indexes = access.InsertElement(element, Loop_padding_word_1, true);

					element = access.CreateElement("FirstPlayback");
					DbNode FirstPlayback = access.AddElement(element, Indexes);
					access.AddValueElement("FirstPlayback_object_type", indexes.GetFirstPlaybackObjectType(), FirstPlayback);
					// Select_FirstPlayback_object is an empty wrapper that gets one child. The
					// HDMV branch is checked first, so it wins when both an HDMV and a BD-J target
					// are complete.
					DbNode Select_FirstPlayback_object = access.AddTextElement("Select_FirstPlayback_object", null, FirstPlayback);
					if (indexes.IsFirstPlaybackHdmvTitlePlaybackTypeFlg() == true && indexes.IsFirstPlaybackMobjIdRefFlg() == true) {
						DbNode FirstPlayback_mobj = access.AddTextElement("FirstPlayback_mobj", null, Select_FirstPlayback_object);
						access.AddValueElement("HDMV_Title_playback_type", indexes.GetFirstPlaybackHdmvTitlePlaybackType(), FirstPlayback_mobj);
						access.AddValueElement("FirstPlayback_mobj_id_ref", indexes.GetFirstPlaybackMobjIdRef(), FirstPlayback_mobj);
					} else if (indexes.IsFirstPlaybackBdjTitlePlaybackTypeFlg() == true && indexes.GetFirstPlaybackBdjoFileName() != null) {
						DbNode FirstPlayback_bdjo = access.AddTextElement("FirstPlayback_bdjo", null, Select_FirstPlayback_object);
						access.AddValueElement("BD-J_Title_playback_type", indexes.GetFirstPlaybackBdjTitlePlaybackType(), FirstPlayback_bdjo);
						access.AddTextElement("FirstPlayback_bdjo_file_name", indexes.GetFirstPlaybackBdjoFileName(), FirstPlayback_bdjo);
					}
					
					element = access.CreateElement("TopMenu");
					DbNode TopMenu = access.AddElement(element, Indexes);
					access.AddValueElement("TopMenu_object_type", indexes.GetTopMenuObjectType(),  TopMenu);
					DbNode Select_TopMenu_object = access.AddTextElement("Select_TopMenu_object", null, TopMenu);
					// As for FirstPlayback, the HDMV target is written when both of its fields are
					// set; otherwise a bdjo target is written when a file name is present.
					if (indexes.IsTopMenuHdmvTitlePlaybackTypeFlg() == true && indexes.IsTopMenuMobjIdRefFlg() == true) {
						DbNode TopMenu_mobj = access.AddTextElement("TopMenu_mobj", null, Select_TopMenu_object);
						access.AddValueElement("HDMV_Title_playback_type", indexes.GetTopMenuHdmvTitlePlaybackType(), TopMenu_mobj);
						access.AddValueElement("TopMenu_mobj_id_ref", indexes.GetTopMenuMobjIdRef(), TopMenu_mobj);
					} else if (indexes.GetTopMenuBdjoFileName() != null) {
						DbNode TopMenu_bdjo = access.AddTextElement("TopMenu_bdjo", null, Select_TopMenu_object);
						access.AddValueElement("BD-J_Title_playback_type", indexes.GetTopMenuBdjTitlePlaybackType(), TopMenu_bdjo);
						access.AddTextElement("TopMenu_bdjo_file_name", indexes.GetTopMenuBdjoFileName(), TopMenu_bdjo);
					}

					// The count starts at 0 beside an empty Loop_Title. AddTitle reads and raises
					// this count and appends to that loop, so AddTitle depends on this method
					// having run.
					access.AddValueElement("number_of_Titles", 0, Indexes);
				
					element = access.CreateElement("Loop_Title");
					access.AddElement(element, Indexes);
				
					ret = true;
				}
			} catch {
			}

			return  ret;
		}

		/// <summary>
		/// number_of_Titles、Loop_Titleノードに、Title()情報を追加する
		/// </summary>
		public bool AddTitle(Title title)
		{
			bool       ret            = false;
			DbNode     element        = null;

			try {
				// A title needs an object type, an access type and one complete target. That
				// target is an HDMV playback type plus a movie object id, or a BD-J playback type
				// plus a bdjo file name.
				if (title.IsTitleObjectTypeFlg() == false || title.IsTitleAccessTypeFlg() == false || 
					((title.IsHdmvTitlePlaybackTypeFlg() == false || title.IsTitleMobjIdRefFlg() == false) && 
					 (title.IsBdjTitlePlaybackTypeFlg() == false || title.GetTitleBdjoFileName() == null))) {
					return false;
				}

				DbNode number_of_Titles = access.SearchElement(null, "number_of_Titles", null, null, null, false);
				int numberOfTitles = (int)number_of_Titles.GetElementValue(typeof(int));
				// Caps the document at 999 titles. With 998 stored, the check passes and the count
				// becomes 999; the next call sees 999 and returns false.
				if (999 <= numberOfTitles) {
					return false;
				}
				// The counter is raised before the Title element is appended under Loop_Title.
				number_of_Titles.AddElementValue(1L);

				DbNode Loop_Title = access.SearchElement(null, "Loop_Title", null, null, null, false);
				if (Loop_Title != null) {
					element = access.CreateElement("Title");
					DbNode target = access.AddElement(element, Loop_Title);
					access.AddValueElement("Title_object_type", title.GetTitleObjectType(), target);
					access.AddValueElement("Title_access_type", title.GetTitleAccessType(), target);
					DbNode Select_Title_object = access.AddTextElement("Select_Title_object", null, target);
					// The HDMV target is tested first and takes priority over the BD-J target.
					if (title.IsHdmvTitlePlaybackTypeFlg() == true && title.IsTitleMobjIdRefFlg() == true) {
						DbNode Title_mobj = access.AddTextElement("Title_mobj", null, Select_Title_object);
						access.AddValueElement("HDMV_Title_playback_type", title.GetHdmvTitlePlaybackType(), Title_mobj);
						access.AddValueElement("Title_mobj_id_ref", title.GetTitleMobjIdRef(), Title_mobj);
					} else if (title.IsBdjTitlePlaybackTypeFlg() == true || title.GetTitleBdjoFileName() != null) {
						DbNode Title_bdjo = access.AddTextElement("Title_bdjo", null, Select_Title_object);
						access.AddValueElement("BD-J_Title_playback_type", title.GetBdjTitlePlaybackType(), Title_bdjo);
						access.AddTextElement("Title_bdjo_file_name", title.GetTitleBdjoFileName(), Title_bdjo);
					}
					ret = true;
				}
			} catch {
			}

			return ret;
		}

		/// <summary>
		/// extension_data()ノードにExtensionData()情報を追加する
		/// </summary>
		public bool AddExtensionData(ExtensionData extensionData)
		{
			bool       ret            = false;

			try {
				
				// Both lists must exist, but either may be empty.
				if (extensionData.GetExtDataEntriesList() == null || extensionData.GetdataBlockList() == null) {
					return false;
				}

				// The anchor is found by path from the root, so AddIndexTableFile must have run
				// first; without it the method returns false.
				DbNode Loop_padding_word_2 = access.SearchElementByXpath("IndexTableFile/Loop_padding_word_2", null);
				if (Loop_padding_word_2 == null) {
					return false;
				}

				// The block is filled in first and inserted only at the end. An entry rejected in
				// the loop therefore returns false before the block reaches the document.
				DbNode targetElement = access.CreateElement("ExtensionData");
				if (targetElement != null) {
					if (extensionData.IsLengthFlg() == true) {
						access.AddValueElement("length", extensionData.GetLength(), targetElement);
					}

					if (extensionData.IsDataBlockStartAdressFlg() == true) {
						access.AddValueElement("data_block_start_address", extensionData.GetDataBlockStartAdress(), targetElement);
					}

					// The count is the list size, for example 3 for three entries, and is written
					// before the entries themselves are checked.
					access.AddValueElement("number_of_ext_data_entries", extensionData.GetExtDataEntriesList().Count, targetElement);

					DbNode loop_ext_data = access.AddTextElement("Loop_ext_data", null, targetElement);

					foreach (ExtDataEntries entries in extensionData.GetExtDataEntriesList()) {
						// Every entry needs both IDs; start address and length are written only
						// when set.
						if (entries.IsId1Flg() == false || entries.IsId2Flg() == false) {
							return false;
						}

						DbNode targetElem = access.AddTextElement("ext_data_entry", null, loop_ext_data);
						access.AddValueElement("ID1", entries.GetId1(), targetElem);
						access.AddValueElement("ID2", entries.GetId2(), targetElem);
						if (entries.IsExtDataStartAdressFlg() == true) {
							access.AddValueElement("ext_data_start_address", entries.GetExtDataStartAdress(), targetElem);
						}
						if (entries.IsExtDataLengthFlg() == true) {
							access.AddValueElement("ext_data_length", entries.GetExtDataLength(), targetElem);
						}
					}

					access.AddTextElement("Loop_padding_word", null, targetElement);

					DbNode loop_data_block = access.AddTextElement("Loop_data_block", null, targetElement);

					// An empty list still yields one empty data_block, while n items yield n
					// elements, so 0 items give 1 element and 3 give 3. Item contents are not
					// written.
					if (extensionData.GetdataBlockList().Count == 0) {
						access.AddTextElement("data_block", null, loop_data_block);
					} else {
						foreach (object buf in extensionData.GetdataBlockList()) {
							access.AddTextElement("data_block", null, loop_data_block);
						}
					}
                    
					// Places the finished block at Loop_padding_word_2. Nothing checks for an
					// existing ExtensionData, so a second call adds another block.
					access.InsertElement(targetElement, Loop_padding_word_2, true);

					ret = true;
				}
			} catch {
			}

			return ret;
		}

		/// <summary>
		/// ファイルを保存
		/// </summary>
		/// <param name="filePath">保存先のファイルパス</param>
		/// <returns>保存の可否</returns>
		public bool WriteIndexTable(string filePath)
		{
			bool       ret            = false;

			// Saves the document as it stands; the results of earlier Add calls are not checked.
			ret = access.SaveXml(filePath);

			return  ret;
		}
	}
}
