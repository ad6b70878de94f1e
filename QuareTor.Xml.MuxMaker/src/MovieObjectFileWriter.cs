/*
 * Builds a movie object file as one XML document and saves it. AddMovieObjectFile must run first.
 * It creates the root, its header elements, a MovieObjects container holding number_of_mobjs at 0
 * and an empty Loop_MovieObject, and two padding placeholders. AddMovieObject then appends one
 * movie object per call and raises that count, while AddExtensionData inserts an ExtensionData
 * block at the first placeholder. WriteMovieObjectFile saves the result and Dispose clears the
 * document; each Add method returns false on rejected input or a swallowed exception.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace QuareTor.Xml.MuxMaker
{
	/// <summary>
	/// MovieObject用XMLファイル作成クラス
	/// </summary>
	public class MovieObjectFileWriter
	{
		/// <summary>
		/// After Dispose this is null, so the Add methods return false through their catch while
		/// WriteMovieObjectFile throws.
		/// </summary>
		private BdAuthoringAccessXml access;

		/// <summary>
		/// MovieObjectFileWriterのコンストラクタ
		/// </summary>
		public MovieObjectFileWriter()
		{
			access = new BdAuthoringAccessXml();
		}

		/// <summary>
		/// 破棄用メソッド
		/// </summary>
		public void Dispose()
		{
			if (access != null) {
				access.ClearDom();
				access = null;
			}
		}

		/// <summary>
		/// XML に出力するMovieObjectFile()の内容を追加
		/// </summary>
		public bool AddMovieObjectFile(MovieObjectFile movieObjectFile)
		{
			bool       ret            = false;
			DbNode     element        = null;
			XmlInfo    xmlInfo        = new XmlInfo();

			try {
				// All three are written below without a further check, so missing any one rejects
				// the call before the document is touched.
				if (movieObjectFile.GetTypeIndicator() == null || movieObjectFile.GetVersionNumber() == null || movieObjectFile.GetVersion() == null) {
					return false;
				}

				access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				xmlInfo.isQualifiedAttribute = false;
				xmlInfo.isQualifiedElement = true;
				xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
				xmlInfo.xmlNamespaceInfo.xmlPrefix = null;
				access.SetXmlInfo(xmlInfo);

				// The root is built only when none is found; a second call returns false and
				// leaves the document as is.
				DbNode movieObjectFileNode = access.SearchElement(null, "MovieObjectFile", null, null, null, true);
				if (movieObjectFileNode == null) {
					element = access.CreateElement("MovieObjectFile");
					movieObjectFileNode = access.AddElement(element, null);
					movieObjectFileNode.SetAttributeText("Version", movieObjectFile.GetVersion());
					access.SetNamespaceDeclare(movieObjectFileNode);
					access.SetSchemaLocation(movieObjectFile.GetSchemaLocation(), movieObjectFileNode);

					access.AddTextElement("type_indicator", movieObjectFile.GetTypeIndicator(),  movieObjectFileNode);
					access.AddTextElement("version_number", movieObjectFile.GetVersionNumber(),  movieObjectFileNode);
					if (movieObjectFile.IsExtensionDataStartAddressFlg() == true) {
						access.AddValueElement("ExtensionData_start_address", movieObjectFile.GetExtensionDataStartAddress(),  movieObjectFileNode);
					}

					element = access.CreateElement("MovieObjects");
					DbNode moviePbjects = access.AddElement(element, movieObjectFileNode);
				
					// The count starts at 0. AddMovieObject reads and raises it and appends under
					// Loop_MovieObject, so it depends on this method having run.
					access.AddValueElement("number_of_mobjs", 0, moviePbjects);
				
					element = access.CreateElement("Loop_MovieObject");
					access.AddElement(element, moviePbjects);
				
					element = access.CreateElement("Loop_padding_word_1");
					access.AddElement(element, movieObjectFileNode);
					element = access.CreateElement("Loop_padding_word_2");
					access.AddElement(element, movieObjectFileNode);
					
					ret = true;
				}
			} catch {
			}

			return  ret;
		}

		/// <summary>
		/// number_of_mobjs、Loop_MovieObjectノードに、MovieObject()情報を追加する
		/// </summary>
		public bool AddMovieObject(MovieObject movieObject)
		{
			bool       ret            = false;


			try {
				// Each terminal flag must have been set explicitly; leaving any one at its default
				// rejects the object.
				if (movieObject.IsResumeIntentionFlagFlag() == false ||
					movieObject.IsMenuCallMaskFlag() == false ||
					movieObject.IsTitleSearchMaskFlag() == false) {
					return false;
				}

				DbNode number_of_mobos = access.SearchElement(null, "number_of_mobjs", null, null, null, false);
				int numberOfmobjs = (int)number_of_mobos.GetElementValue(typeof(int));
				// Allows up to 1001 movie objects. A stored count of 1000 passes and becomes 1001,
				// after which every call returns false; ids 0 to 1000 accepted by
				// Title.SetTitleMobjIdRef cover the same 1001 slots.
				if (1001 <= numberOfmobjs) {
					return false;
				}
				// The count is raised before the MovieObject element is appended.
				number_of_mobos.AddElementValue(1L);

				DbNode Loop_mobj = access.SearchElement(null, "Loop_MovieObject", null, null, null, false);
				if (Loop_mobj != null) {
					DbNode element = access.CreateElement("MovieObject");
					DbNode target = access.AddElement(element, Loop_mobj);

					element = access.CreateElement("TerminalInfo");
					DbNode terminalInfo = access.AddElement(element, target);
					access.AddValueElement("resume_intention_flag", movieObject.GetResumeIntentionFlag(), terminalInfo);
					access.AddValueElement("menu_call_mask", movieObject.GetMenuCallMask(),    terminalInfo);
					access.AddValueElement("title_search_mask", movieObject.GetTitleSearchMask(),  terminalInfo);

					// The value is the list size, nulls included, so it equals the number of
					// navigation_command elements written below.
					access.AddValueElement("number_of_navigation_commands", movieObject.GetNumberOfNavigationCommands(),  target);

					element = access.CreateElement("Loop_navigation_command");
					DbNode loopNavigationCommand = access.AddElement(element, target);
					if (movieObject.GetNavigationCommand() != null) {
						foreach (string command in movieObject.GetNavigationCommand()) {
							access.AddValueElement("navigation_command", command,  loopNavigationCommand);
						}
					}
					ret = true;
				}

			} catch {
			}

			return  ret;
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

				// Here the anchor is Loop_padding_word_1, found by path from the root, so
				// AddMovieObjectFile must have run first.
				DbNode Loop_padding_word_1 = access.SearchElementByXpath("MovieObjectFile/Loop_padding_word_1", null);
				if (Loop_padding_word_1 == null) {
					return false;
				}

				// The block is filled in before it is inserted, so an entry rejected in the loop
				// returns false before the block reaches the document.
				DbNode targetElement = access.CreateElement("ExtensionData");
				if (targetElement != null) {
					if (extensionData.IsLengthFlg() == true) {
						access.AddValueElement("length", extensionData.GetLength(), targetElement);
					}

					if (extensionData.IsDataBlockStartAdressFlg() == true) {
						access.AddValueElement("data_block_start_address", extensionData.GetDataBlockStartAdress(), targetElement);
					}

					access.AddValueElement("number_of_ext_data_entries", extensionData.GetExtDataEntriesList().Count, targetElement);

					// In this document the entry loop wrapper is named Loop_ext_data_entries.
					DbNode loopExtData = access.AddTextElement("Loop_ext_data_entries", null, targetElement);

					foreach (ExtDataEntries entries in extensionData.GetExtDataEntriesList()) {
						if (entries.IsId1Flg() == false || entries.IsId2Flg() == false) {
							return false;
						}

						DbNode targetElem = access.AddTextElement("ext_data_entry", null, loopExtData);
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

					DbNode loopDataBlock = access.AddTextElement("Loop_data_block", null, targetElement);

					// An empty list leaves Loop_data_block with no children; each item adds one
					// empty data_block, and item contents are not written.
					if (extensionData.GetdataBlockList().Count != 0) {
						foreach (object buf in extensionData.GetdataBlockList()) {
                            access.AddTextElement("data_block", null, loopDataBlock);
						}
					}
					// Nothing checks for an existing ExtensionData, so a second call inserts
					// another block.
					access.InsertElement(targetElement, Loop_padding_word_1, true);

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
		public bool WriteMovieObjectFile(string filePath)
		{
			bool       ret            = false;

			// Saves the document as it stands; the results of earlier Add calls are not checked.
			ret = access.SaveXml(filePath);

			return  ret;
		}
	}
}
