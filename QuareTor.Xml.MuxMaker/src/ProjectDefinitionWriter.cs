/*
 * Builds a project-definition XML document through one BdAuthoringAccessXml instance and saves it
 * to a file. AddProjectDefinition must run first: it creates the root and empty section elements.
 * Each later Add method finds its section by name and fills it from a holder object. It returns
 * false when required values are missing, when the section is not found or when an exception is
 * thrown. WriteProjectDefinition saves the result, and Dispose clears it.
 */
using System;
using QuareTor.Resource;
using QuareTor.Xml;


namespace QuareTor.Xml.MuxMaker {
using QuareTor.Resource;

public class ProjectDefinitionWriter
{
	/**
	 * BDAのXml BdAuthoringAccessXml
	 */
	private BdAuthoringAccessXml access;

	/// <summary>
	/// プロジェクト定義情報用ライター
	/// </summary>
	public ProjectDefinitionWriter()
	{
		// Every Add method and WriteProjectDefinition work on this single instance, so they all
		// build the same document.
		access = new BdAuthoringAccessXml();
	}

	/// <summary>
	/// ライターの内容を解放
	/// </summary>
	public void Dispose()
	{
		if(access != null) {
			access.ClearDom();
			access = null;
		}
	}

	/**
	 * プロジェクト定義情報のセット
	 * @param projectDefinition プロジェクト定義情報
	 * @return true : 正常
	 */
	public bool AddProjectDefinition(ProjectDefinition projectDefinition) {
		bool fRetVal = false;
		DbNode elementNode;
		XmlInfo curXmlInfo;
		try{
			// A missing version returns false before any namespace or node is touched.
			if (projectDefinition.GetVersion() == null) {
				return false;
			}
			// These registrations run on every call, even when the root already exists and nothing
			// else gets added.
			access.AddNamespaceInfo("mstns", "http://tempuri.org/ProjectDefinition.xsd");
			access.AddNamespaceInfo("msdata", "urn:schemas-microsoft-com:xml-msdata");
			access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");
				curXmlInfo = new XmlInfo();
				curXmlInfo.isQualifiedAttribute = true;
				curXmlInfo.isQualifiedElement = true;
				curXmlInfo.xmlNamespaceInfo.xmlNamespaceURI = "http://tempuri.org/ProjectDefinition.xsd";
				curXmlInfo.xmlNamespaceInfo.xmlPrefix = "mstns";
				access.SetXmlInfo(curXmlInfo);
				// The root is built only when no ProjectDefinition element is found yet. A second
				// call finds the root, skips the block and returns false.
				DbNode setStateTop = access.SearchElement(null,
						"ProjectDefinition", null, null, null, true);
				if (setStateTop == null) {
					XmlInfo tmpXmlInfo = access.GetXmlInfo();
					elementNode = access.CreateElementWithNamespace("ProjectDefinition",
							tmpXmlInfo.xmlNamespaceInfo.xmlPrefix,
							tmpXmlInfo.xmlNamespaceInfo.xmlNamespaceURI);
					setStateTop = access.AddElement(elementNode, null);
					// Version is written with attribute qualification turned off on the root's
					// XmlInfo. Afterwards the access object's XmlInfo is set to the value that was
					// read from the root before that change.
					XmlInfo	orgXmlInfoVal = setStateTop.GetXmlInfo();
					XmlInfo xmlInfo = orgXmlInfoVal;
					xmlInfo.isQualifiedAttribute = false;
					setStateTop.SetXmlInfo(xmlInfo);
					setStateTop.SetAttributeText
									("Version", projectDefinition.GetVersion());
					access.SetXmlInfo(orgXmlInfoVal);
					access.SetNamespaceDeclare(setStateTop);
					access.SetSchemaLocation(projectDefinition.GetSchemaLocation(), setStateTop);

					// Only empty sections are made here. The other Add methods look these up by
					// name later and return false if they are absent.
					elementNode = access.CreateElement("Information");
					access.AddElement(elementNode, setStateTop);
					elementNode = access.CreateElement("XML_List");
					access.AddElement(elementNode, setStateTop);
					elementNode = access.CreateElement("Transaction");
					// The Transaction node is kept so that DB_process, TS_process and FS_process
					// are nested under it rather than under the root.
					DbNode processRoot = access.AddElement(elementNode, setStateTop);
					elementNode = access.CreateElement("DB_process");
					access.AddElement(elementNode, processRoot);
					elementNode = access.CreateElement("TS_process");
					access.AddElement(elementNode, processRoot);
					elementNode = access.CreateElement("FS_process");
					access.AddElement(elementNode, processRoot);
					fRetVal = true;
			}
		} catch {
		}
		// Returns true only when the root and every section were built in this call. An exception
		// thrown on the way also ends here as false.
		return fRetVal;
	}

	/**
	 * Information情報をセットする
	 * @param information プロジェクト定義情報
	 * @return true : 正常 false : 異常
	 */
	public bool AddInformation(Information information) {
		bool fRetVal = false;
		try{
			// ProjectName, Author and Manufacturer are required, and a null in any of them returns
			// false before anything is written. DriveType is optional and is written only when it
			// is non-null.
			if (information.GetProjectName() == null) {
				return false;
			}
			if (information.GetAuthor() == null) {
				return false;
			}
			if (information.GetManufacturer() == null) {
				return false;
			}
				// Without an earlier AddProjectDefinition this search yields null, and the method
				// returns false.
				DbNode setStateTop = access.SearchElement(null,
						"Information", null, null, null, false);
				if(setStateTop != null) {
					access.AddTextElement("ProjectName",
							information.GetProjectName(), setStateTop);
					access.AddTextElement("Author",
							information.GetAuthor(), setStateTop);
					access.AddTextElement("Manufacturer",
							information.GetManufacturer(), setStateTop);

					if(information.GetDriveType() != null) {
						access.AddTextElement("DriveType",
								information.GetDriveType(), setStateTop);
					}

					fRetVal = true;
				}
		} catch {
		}
		return fRetVal;
	}

	/**
	 * XmlList情報をセットする
	 * @param xmlList プロジェクト定義情報
	 * @return true : 正常 false : 異常
	 */
	public bool AddXmlList(XmlList xmlList) {
		bool fRetVal = false;
		try{
			// All five names must be non-null. XmlList setters accept null, so a holder left
			// partly unset fails here.
			if (xmlList.GetIndexTableFile() == null) {
				return false;
			}
			if (xmlList.GetMovieObjectFile() == null) {
				return false;
			}
			if (xmlList.GetMoviePlayListFile() == null) {
				return false;
			}
			if (xmlList.GetClipDescriptorFile() == null) {
				return false;
			}
			if (xmlList.GetFsDescriptorFile() == null) {
				return false;
			}
				DbNode setStateTop = access.SearchElement(null,
						"XML_List", null, null, null, false);
				if(setStateTop != null) {
					access.AddTextElement("IndexTableFile",
							xmlList.GetIndexTableFile(), setStateTop);
					access.AddTextElement("MovieObjectFile",
							xmlList.GetMovieObjectFile(), setStateTop);
					access.AddTextElement("MoviePlayListFile",
							xmlList.GetMoviePlayListFile(), setStateTop);
					access.AddTextElement("CLIPDescriptorFile",
							xmlList.GetClipDescriptorFile(), setStateTop);
					access.AddTextElement("FSDescriptorFile",
							xmlList.GetFsDescriptorFile(), setStateTop);

					fRetVal = true;
				}
		} catch {
		}
		return fRetVal;
	}

	/**
	 * DBデータ制作処理情報をセットする
	 * @param dbProcess プロジェクト定義情報
	 * @return true : 正常 false : 異常
	 */
	public bool AddDbProcess(DbProcess dbProcess) {
		bool fRetVal = false;
		try{
			// The booleans are checked through their Is...Flag methods. A value set to false
			// passes, but one never set fails. For example, SetAllClpi(false) passes, while never
			// calling SetAllClpi does not. The playlist and clip ID lists are optional.
			if (!dbProcess.IsIndexTableProcessFlag()
						|| !dbProcess.IsMovieObjectProcessFlag()
						|| dbProcess.GetDbIntermediatefileDir() == null
						|| dbProcess.GetDbOutputDir() == null
						|| !dbProcess.IsAllClpiFlag()
						|| !dbProcess.IsAllPlayListsFlag()
						) {
				return false;
			}
				DbNode setStateTop = access.SearchElement(null,
						"DB_process", null, null, null, false);
				if(setStateTop != null) {
					DbNode elementNode = null;
					DbNode dbNode;
					DbNode dbNode2;
					DbNode dbNode3;
					access.AddValueElement("IndexTable_process",
							(dbProcess.GetIndexTableProcess()),
							setStateTop);
					access.AddValueElement("MovieObject_process",
							(dbProcess.GetMovieObjectProcess()),
							setStateTop);
					// MoviePlayList_List always carries All_PlayLists. It gets one Playlist_id
					// child per stored ID, in insertion order. An empty list yields the element
					// with no children. CLPI_List below follows the same pattern.
					elementNode = access.CreateElement("MoviePlayList_List");
					dbNode = access.AddElement(elementNode, setStateTop);
					dbNode.SetAttributeValue("All_PlayLists",
							(dbProcess.GetAllPlayLists()), null);
					if(dbProcess.GetPlayListId() != null) {
						foreach(string idString in dbProcess.GetPlayListId()) {
							access.AddTextElement("Playlist_id",
									idString, dbNode);
						}
					}

					elementNode = access.CreateElement("CLPI_List");
					dbNode2 = access.AddElement(elementNode, setStateTop);
					dbNode2.SetAttributeValue("All_CLPI",
							(dbProcess.GetAllClpi()), null);
					if(dbProcess.GetClipId() != null) {
						foreach(string idString in dbProcess.GetClipId()) {
							access.AddTextElement("CLIP_id",
									idString, dbNode2);
						}
					}

					elementNode = access.CreateElement("DB_dirs");
					dbNode3 = access.AddElement(elementNode, setStateTop);
					access.AddTextElement("DB_Intermediatefile_dir",
							dbProcess.GetDbIntermediatefileDir(), dbNode3);
					access.AddTextElement("DB_output_dir",
							dbProcess.GetDbOutputDir(), dbNode3);

					fRetVal = true;
				}
		} catch {
		}
		return fRetVal;
	}

	/**
	 * TS処理情報をセットする
	 * @param tsProcess プロジェクト定義情報
	 * @return true : 正常 false : 異常
	 */
	public bool AddTsProcess(TsProcess tsProcess) {
		bool fRetVal = false;
		try{
			// All_M2TS and copy_permission_indicator must have been set. The four log flags are
			// optional.
			if (!tsProcess.IsCopyPermissionIndicatorFlag()
						|| !tsProcess.IsAllM2tsFlag()
						) {
				return false;
			}
				DbNode setStateTop = access.SearchElement(null,
						"TS_process", null, null, null, false);
				if(setStateTop != null) {
					DbNode	elementNode;
					DbNode dbNode1;
					DbNode dbNode2;
					elementNode = access.CreateElement("M2TS_List");
					dbNode1 = access.AddElement(elementNode, setStateTop);
					dbNode1.SetAttributeValue("All_M2TS",
							(tsProcess.GetAllM2ts()), null);
					if(tsProcess.GetClipId() != null) {
						foreach(string idString in tsProcess.GetClipId()) {
							access.AddTextElement("CLIP_id",
									idString, dbNode1);
						}
					}

					elementNode = access.CreateElement("TP_extra_header");
					dbNode2 = access.AddElement(elementNode, setStateTop);
					access.AddValueElement("copy_permission_indicator",
							(tsProcess.GetCopyPermissionIndicator()),
							dbNode2);
					// Log_file_flags is created only when at least one log flag was set, and it
					// holds only those flags. For example, after only SetPacket(false) it contains
					// a single Packet child set to false.
					if(tsProcess.IsBufferFlag() || tsProcess.IsPacketFlag()
								|| tsProcess.IsGeneralFlag() || tsProcess.IsAuiFlag()) {
						elementNode = access.CreateElement("Log_file_flags");
						DbNode dbNode = access.AddElement(elementNode, setStateTop);
						if(tsProcess.IsBufferFlag()) {
							access.AddValueElement("Buffer",
									(tsProcess.GetBuffer()), dbNode);
						}
						if(tsProcess.IsPacketFlag()) {
							access.AddValueElement("Packet",
									(tsProcess.GetPacket()), dbNode);
						}
						if(tsProcess.IsGeneralFlag()) {
							access.AddValueElement("General",
									(tsProcess.GetGeneral()), dbNode);
						}
						if(tsProcess.IsAuiFlag()) {
							access.AddValueElement("Aui",
									(tsProcess.GetAui()), dbNode);
						}
					}

					fRetVal = true;
				}
		} catch {
		}
		return fRetVal;
	}

	/**
	 * FS処理情報をセットする
	 * @param fsProcess プロジェクト定義情報
	 * @return true : 正常 false : 異常
	 */
	public bool AddFsProcess(bool fsProcess) {
		bool fRetVal = false;
		try{
				DbNode setStateTop = access.SearchElement(null,
						"FS_process", null, null, null, false);
				if(setStateTop != null) {
					// The boolean becomes FS_process's own value, with no child elements.
					setStateTop.SetElementValue(fsProcess, null);
					fRetVal = true;
				}
		} catch {
		}
		return fRetVal;
	}

	/**
	* 引数ファイルでプロジェクト定義XMLを書き出す
	* @param filePath ファイル名
	* @return boolean true : 成功 false : 失敗
	*/
	public bool WriteProjectDefinition(string filePath) {
		bool fRetVal = false;

		// Saves whatever the earlier Add calls built and returns the success value from SaveXml.
		fRetVal = access.SaveXml(filePath);

		return fRetVal;
	}
}
}
