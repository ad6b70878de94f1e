/*
 * Turns records held by m_dataSetAccessor into XML elements of a project document, written through
 * an XmlWriter that the caller has already positioned. The writers that take an ID (BDJO,
 * Application, BDJProfile, BDJApplicationName, Jar) look up one record and hand nested parts to
 * helper writers, which each open and close exactly one element. The block writers (SimulatorInfo,
 * FileRecords, AACSInfo_Block, CPCMF_Block) read data that needs no ID and always emit their
 * wrapper element, even when it ends up empty. Optional values go through
 * InternalWriteElementString and InternalWriteAttributeString, which emit only when a presence
 * flag or a non-null check passes, so the order of the calls is the order of the output.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Xml;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Database.DataSet;
using QuareTor.Resource;

namespace QuareTor.Database
{
    /// <summary>
    /// 内部のデータベースからProject.XMLを作成する機能を提供する
    /// </summary>
    public partial class ProjectWriter
    {
        #region ProjectManager CreateBD*
        /// <summary>
        /// BDJOを出力する

        /// </summary>
        protected void WriteBDJO(XmlWriter writer, long id)
        {
			// The record is dereferenced straight away with no null check, so the ID must match a
			// stored BDJ object.
			DbBDJObject dbbdjo = m_dataSetAccessor.GetDbBDJObjectByID(id);
            writer.WriteStartElement("BDJO");
			// Attributes must come straight after WriteStartElement and before any child element,
			// because XmlWriter throws once element content has begun. That is why ID, BDID and
			// UpdateFlag come first.
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbbdjo.GetId()));
            // The value argument is built before the flag is tested, so GetBDID and
            // XmlConvert.ToString run even when BDIDFlg is false and nothing is written.
            InternalWriteAttributeString(writer, dbbdjo.IsBDIDFlg(), "BDID", XmlConvert.ToString(dbbdjo.GetBDID()));
            InternalWriteAttributeString(writer, dbbdjo.IsIsUpdateFlg(), "UpdateFlag", XmlConvert.ToString(dbbdjo.GetIsUpdate()));
			// Name, FilePath, FileTime and IsVirtual are written without any guard, so they always
			// appear. A null string from the getter still produces the element, with empty
			// content.
			writer.WriteElementString("Name", dbbdjo.GetName());
            InternalWriteElementString(writer, dbbdjo.IsParentObjectIdFlg(), "ParentObjectID", XmlConvert.ToString(dbbdjo.GetParentObjectId()));
            writer.WriteElementString("FilePath", dbbdjo.GetFilePath());
            InternalWriteElementString(writer, dbbdjo.IsFileSizeFlg(), "FileSize", XmlConvert.ToString(dbbdjo.GetFileSize()));
            writer.WriteElementString("FileTime", dbbdjo.GetFileTime());
            writer.WriteElementString("IsVirtual", XmlConvert.ToString(dbbdjo.GetIsVirtual()));
            // String values use a non-null test in place of a flag: a null TypeIndicator omits the
            // element, while an empty string still writes an empty one.
            InternalWriteElementString(writer, (dbbdjo.GetTypeIndicator() != null), "TypeIndicator", dbbdjo.GetTypeIndicator());
            InternalWriteElementString(writer, (dbbdjo.GetVersionNumber() != null), "VersionNumber", dbbdjo.GetVersionNumber());
            InternalWriteElementString(writer, dbbdjo.IsKeyInterestTableFlg(), "KeyInterestTable", XmlConvert.ToString(dbbdjo.GetKeyInterestTable()));
            InternalWriteElementString(writer, (dbbdjo.GetFileAccessInfo() != null), "FileAccessInfo", dbbdjo.GetFileAccessInfo());
            {
                // The braces only scope the local variable. The TerminalInfo child is written only
                // when the object has one.
                DbTerminalInfo info = dbbdjo.GetTerminalInfo();
                if (info != null)
                {
                    WriteTerminalInfo(writer, info);
                }
            }
            // An empty entry list omits the EntryList wrapper entirely rather than writing an
            // empty element. For example, two entries give one EntryList holding two Entry
            // children.
            if (dbbdjo.GetEntryList().Count > 0)
            {
                writer.WriteStartElement("EntryList");
                foreach (DbEntry entry in dbbdjo.GetEntryList())
                {
                    // Each call writes one Entry element. This loop supplies the surrounding
                    // EntryList wrapper.
                    WriteEntryList(writer, entry);
                }
                writer.WriteEndElement();
            }
            {
                DbTableOfAccessiblePlayLists playlists = dbbdjo.GetTableOfAccessiblePlayLists();
                if (playlists != null)
                {
                    WriteTableOfAccessiblePlayLists(writer, playlists);
                }
                // Like EntryList, ApplicationIDList appears only when there is at least one ID.
                if (dbbdjo.GetApplicationIdList().Count > 0)
                {
                    writer.WriteStartElement("ApplicationIDList");

					ICollection c = dbbdjo.GetApplicationIdList();
					// The foreach unboxes each element as long, so the collection must hold boxed
					// long values. Any other boxed type, int included, throws
					// InvalidCastException.
					foreach (long id2 in c)
                    {
                        writer.WriteElementString("ApplicationID", XmlConvert.ToString(id2));
                    }
                    writer.WriteEndElement();
                }
            }
            // Closes the BDJO element opened at the start, so every child above ends up nested
            // inside it.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one TerminalInfo element whose four children are each optional. If none passes
        /// its check, an empty TerminalInfo element is still written.
        /// </summary>
        protected void WriteTerminalInfo(XmlWriter writer, DbTerminalInfo terminalInfo)
        {
            writer.WriteStartElement("TerminalInfo");
            InternalWriteElementString(writer, (terminalInfo.GetDefaultFontFileName() != null), "DefaultFontFileName", terminalInfo.GetDefaultFontFileName());
            InternalWriteElementString(writer, terminalInfo.IsInitialHAViConfigurationIDFlg(), "InitialHAViConfigurationID", XmlConvert.ToString(terminalInfo.GetInitialHAViConfigurationID()));
            InternalWriteElementString(writer, terminalInfo.IsMenuCallMaskFlg(), "MenuCallMask", XmlConvert.ToString(terminalInfo.GetMenuCallMask()));
            InternalWriteElementString(writer, terminalInfo.IsTitleSearchMaskFlg(), "TitleSearchMask", XmlConvert.ToString(terminalInfo.GetTitleSearchMask()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Entry element with optional EntryType, RefToName and LanguageCode children.
        /// The caller wraps the entries in an EntryList element.
        /// </summary>
        protected void WriteEntryList(XmlWriter writer, DbEntry entry)
        {
            writer.WriteStartElement("Entry");
            InternalWriteElementString(writer, entry.IsEntryTypeFlg(), "EntryType", XmlConvert.ToString(entry.GetEntryType()));
            InternalWriteElementString(writer, (entry.GetRefToNameStr() != null), "RefToName", entry.GetRefToNameStr());
            InternalWriteElementString(writer, (entry.GetLanguageCode() != null), "LanguageCode", entry.GetLanguageCode());
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the two optional flags, then one AccessiblePlayList element per number, placed
        /// directly under TableOfAccessiblePlayLists with no further wrapper.
        /// </summary>
        protected void WriteTableOfAccessiblePlayLists(XmlWriter writer, DbTableOfAccessiblePlayLists accessible)
        {
            writer.WriteStartElement("TableOfAccessiblePlayLists");
            InternalWriteElementString(writer, accessible.IsAccessToAllFlagFlg(), "AccessToAllFlag", XmlConvert.ToString(accessible.GetAccessToAllFlag()));
            InternalWriteElementString(writer, accessible.IsAutostartFirstPlayListFlagFlg(), "AutostartFirstPlayListFlag", XmlConvert.ToString(accessible.GetAutostartFirstPlayListFlag()));
            if (accessible.GetAccessiblePlayLists().Count > 0)
            {
                // Elements are unboxed as int, so the list must hold boxed int values.
                foreach (int playlist in accessible.GetAccessiblePlayLists())
                {
                    writer.WriteStartElement("AccessiblePlayList");
                    // The "00000" custom format zero-pads to at least five digits: 12 becomes
                    // "00012" and 1234 becomes "01234". Longer numbers such as 123456 are not
                    // truncated.
                    writer.WriteElementString("PlayListFileName", playlist.ToString("00000"));
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// BDJアプリケーションを出力する

        /// </summary>
		protected void WriteBDJApplication(XmlWriter writer, long id)
        {
			// The record is used without a null check, so the ID must exist.
			DbBDJApplication dbapp = m_dataSetAccessor.GetDbBDJApplicationByID(id);
            writer.WriteStartElement("Application");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbapp.GetId()));
 			writer.WriteElementString("Name", dbapp.GetName());
            InternalWriteElementString(writer, dbapp.IsParentObjectIdFlg(), "ParentObjectID", XmlConvert.ToString(dbapp.GetParentObjectId()));
            // ApplicationIdentifier is always opened and closed. If neither OrganizationID nor
            // ApplicationID passes its flag, an empty ApplicationIdentifier element is written
            // rather than being left out.
            writer.WriteStartElement("ApplicationIdentifier");
            InternalWriteElementString(writer, dbapp.IsOrganizationIDFlg(), "OrganizationID", XmlConvert.ToString(dbapp.GetOrganizationID()));
            InternalWriteElementString(writer, dbapp.IsApplicationIDFlg(), "ApplicationID", XmlConvert.ToString(dbapp.GetApplicationID()));
            writer.WriteEndElement();
            InternalWriteElementString(writer, dbapp.IsApplicationControlCodeFlg(), "ApplicationControlCode", XmlConvert.ToString(dbapp.GetApplicationControlCode()));
            InternalWriteElementString(writer, dbapp.IsApplicationTypeFlg(), "ApplicationType", XmlConvert.ToString(dbapp.GetApplicationType()));
            {
                // The descriptor is optional: when it is null, Application ends after
                // ApplicationType.
                DbApplicationDescriptor descriptor = dbapp.GetApplicationDescriptor();
                if (descriptor != null)
                {
                    WriteApplicationDescriptor(writer, descriptor);
                }
            }
            writer.WriteEndElement();
        }

		/// <summary>
		/// Writes one ApplicationDescriptor. Its three lists (profile IDs, name IDs, parameters)
		/// each get a wrapper element only when they are non-empty.
		/// </summary>
		protected void WriteApplicationDescriptor(XmlWriter writer, DbApplicationDescriptor appDescriptor)
		{
			writer.WriteStartElement("ApplicationDescriptor");
			InternalWriteElementString(writer, appDescriptor.IsDescriptorTagFlg(), "DescriptorTag", XmlConvert.ToString(appDescriptor.GetDescriptorTag()));
			if (appDescriptor.GetApplicationProfileIdList().Count > 0)
			{
				writer.WriteStartElement("BDJProfileIDList");
				ICollection c = appDescriptor.GetApplicationProfileIdList();
				// Profile IDs must be boxed long values, or the unboxing in foreach throws
				// InvalidCastException.
				foreach (long id in c)
				{
					writer.WriteElementString("BDJProfileID", XmlConvert.ToString(id));
				}
				writer.WriteEndElement();
			}
			InternalWriteElementString(writer, appDescriptor.IsApplicationPriorityFlg(), "ApplicationPriority", XmlConvert.ToString(appDescriptor.GetApplicationPriority()));
			InternalWriteElementString(writer, appDescriptor.IsApplicationBindingFlg(), "ApplicationBinding", XmlConvert.ToString(appDescriptor.GetApplicationBinding()));
			InternalWriteElementString(writer, appDescriptor.IsVisibilityFlg(), "Visibility", XmlConvert.ToString(appDescriptor.GetVisibility()));
			if (appDescriptor.GetApplicationNameIdList().Count > 0)
			{
				writer.WriteStartElement("ApplicationNameIDList");
				ICollection c = appDescriptor.GetApplicationNameIdList();
				foreach (long id in c)
				{
					writer.WriteElementString("ApplicationNameID", XmlConvert.ToString(id));
				}
				writer.WriteEndElement();
			}
			InternalWriteElementString(writer, (appDescriptor.GetApplicationIconLocator() != null), "ApplicationIconLocator", appDescriptor.GetApplicationIconLocator());
			InternalWriteElementString(writer, appDescriptor.IsApplicationIconFlagsFlg(), "ApplicationIconFlags", XmlConvert.ToString(appDescriptor.GetApplicationIconFlags()));
			InternalWriteElementString(writer, (appDescriptor.GetBaseDirectory() != null), "BaseDirectory", appDescriptor.GetBaseDirectory());
			InternalWriteElementString(writer, (appDescriptor.GetClasspathExtension() != null), "ClasspathExtension", appDescriptor.GetClasspathExtension());
			InternalWriteElementString(writer, (appDescriptor.GetInitialClassName() != null), "InitialClassName", appDescriptor.GetInitialClassName());
			if (appDescriptor.GetParameterList().Count > 0)
			{
				writer.WriteStartElement("ParameterList");
				ICollection c = appDescriptor.GetParameterList();
				// Parameters are cast to string, so the list must hold strings. A null entry still
				// writes an empty Parameter element.
				foreach (string str in c)
				{
					writer.WriteElementString("Parameter", str);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same pattern as the other writers that take an ID: the ID attribute and Name are always
		/// written, and the parent ID and the three version parts are each written only when their
		/// flag is set.
		/// </summary>
		protected void WriteBDJProfile(XmlWriter writer, long id)
		{
			DbBDJProfile dbapp = m_dataSetAccessor.GetDbBDJProfileByID(id);
			writer.WriteStartElement("BDJProfile");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbapp.GetId()));
			writer.WriteElementString("Name", dbapp.GetName());
			InternalWriteElementString(writer, dbapp.IsParentObjectIdFlg(), "ParentObjectID", XmlConvert.ToString(dbapp.GetParentObjectId()));
			InternalWriteElementString(writer, dbapp.IsApplicationProfileFlg(), "ApplicationProfile", XmlConvert.ToString(dbapp.GetApplicationProfile()));
			InternalWriteElementString(writer, dbapp.IsVersionMajorFlg(), "VersionMajor", XmlConvert.ToString(dbapp.GetVersionMajor()));
			InternalWriteElementString(writer, dbapp.IsVersionMinorFlg(), "VersionMinor", XmlConvert.ToString(dbapp.GetVersionMinor()));
			InternalWriteElementString(writer, dbapp.IsVersionMicroFlg(), "VersionMicro", XmlConvert.ToString(dbapp.GetVersionMicro()));
			writer.WriteEndElement();
		}

		protected void WriteBDJApplicationName(XmlWriter writer, long id)
		{
			// Language code and application name are left out when null. The record's Name is
			// always written.
			DbBDJApplicationName dbapp = m_dataSetAccessor.GetDbBDJApplicationNameByID(id);
			writer.WriteStartElement("BDJApplicationName");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbapp.GetId()));
			writer.WriteElementString("Name", dbapp.GetName());
			InternalWriteElementString(writer, dbapp.IsParentObjectIdFlg(), "ParentObjectID", XmlConvert.ToString(dbapp.GetParentObjectId()));
			InternalWriteElementString(writer, (dbapp.GetApplicationLanguageCode() != null), "ApplicationLanguageCode", dbapp.GetApplicationLanguageCode());
			InternalWriteElementString(writer, (dbapp.GetApplicationName() != null), "ApplicationName", dbapp.GetApplicationName());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Jarを出力する

		/// </summary>
		protected void WriteJar(XmlWriter writer, long id)
		{
			DbJar dbjo = m_dataSetAccessor.GetDbJarByID(id);
			writer.WriteStartElement("Jar");
			writer.WriteAttributeString("ID", XmlConvert.ToString(dbjo.GetId()));
			InternalWriteAttributeString(writer, dbjo.IsBDIDFlg(), "BDID", XmlConvert.ToString(dbjo.GetBDID()));
			// The encode type is cast to int before conversion, so the XML holds the enum's
			// numeric value, not its member name.
			writer.WriteAttributeString("EncodeType", XmlConvert.ToString((int)dbjo.GetDbEncodeType()));
			InternalWriteAttributeString(writer, dbjo.IsIsUpdateFlg(), "UpdateFlag", XmlConvert.ToString(dbjo.GetIsUpdate()));
			writer.WriteElementString("Name", dbjo.GetName());
			InternalWriteElementString(writer, dbjo.IsParentFolderIdFlg(), "ParentFolderID", XmlConvert.ToString(dbjo.GetParentFolderId()));
			// Unlike in WriteBDJO, IsVirtual is guarded by a flag here, so a Jar may have no
			// IsVirtual element.
			InternalWriteElementString(writer, dbjo.IsIsVirtualFlg(), "IsVirtual", XmlConvert.ToString(dbjo.GetIsVirtual()));
			InternalWriteElementString(writer, (dbjo.GetLanguageCode() != null), "LanguageCode", dbjo.GetLanguageCode());
			writer.WriteElementString("FilePath", dbjo.GetFilePath());
			InternalWriteElementString(writer, dbjo.IsFileSizeFlg(), "FileSize", XmlConvert.ToString(dbjo.GetFileSize()));
			writer.WriteElementString("FileTime", dbjo.GetFileTime());
			writer.WriteEndElement();
		}
		#endregion


		#region ProjectManager CreateSimulatorInfoBlock
		/// <summary>
		/// SimulatorInfo is always written. Its Command, PSRs and GPRs children appear only when a
		/// command string exists; without one, the element is empty.
		/// </summary>
		protected void WriteSimulatorInfoBlock(XmlWriter writer)
		{
			writer.WriteStartElement("SimulatorInfo");

			// 擬似レジスタ起動コマンド取得
			string emulatecommand = m_dataSetAccessor.GetDbCommand();
			// 擬似プレイヤーステータスレジスタ取得
			Hashtable psrs = m_dataSetAccessor.GetDbPSRs();
			// 擬似ジェネラルレジスタ取得
			Hashtable gprs = m_dataSetAccessor.GetDbGPRs();

			if (emulatecommand != null)
			{
				writer.WriteElementString("Command", emulatecommand);

				writer.WriteStartElement("PSRs");
				// The count attribute is the number of entries in the table. It is written even
				// when zero, giving an empty PSRs element with count "0".
				writer.WriteAttributeString("count", XmlConvert.ToString(psrs.Count));
				if (psrs.Count != 0)
				{
					ICollection key = psrs.Keys;
					// Hashtable enumeration order is unspecified, so the keys are copied and
					// sorted to make the output order stable. ArrayList.Sort uses the default
					// comparer, so all keys must be of one comparable type.
					ArrayList sorted = new ArrayList(key); // keyをコレクションに
					sorted.Sort(); // 昇順に並び変え
					// Example: a table {3: 5, 1: 0} writes PSR number=1 with text 0, then PSR
					// number=3 with text 5.
					foreach (int i in sorted)
					{
						writer.WriteStartElement("PSR");
						writer.WriteAttributeString("number", XmlConvert.ToString(i));
						// The stored value is unboxed as uint, so each value must be a boxed uint.
						// A boxed int or long throws InvalidCastException.
						writer.WriteString(XmlConvert.ToString((uint)psrs[i]));
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();

				// GPRs follow exactly the same sorting, count and unboxing rules as PSRs.
				writer.WriteStartElement("GPRs");
				writer.WriteAttributeString("count", XmlConvert.ToString(gprs.Count));
				if (gprs.Count != 0)
				{
					ICollection key = gprs.Keys;
					ArrayList sorted = new ArrayList(key); // keyをコレクションに
					sorted.Sort(); // 昇順に並び変え
					foreach (int i in sorted)
					{
						writer.WriteStartElement("GPR");
						writer.WriteAttributeString("number", XmlConvert.ToString(i));
						writer.WriteString(XmlConvert.ToString((uint)gprs[i]));
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
		#endregion

		#region ProjectManager CreateFileSystemInfoBlock

		protected void WriteFileRecordBlock(XmlWriter writer)
		{
			writer.WriteStartElement("FileRecords");

			// Records are visited in the order the accessor returns their paths, and each path is
			// used again to fetch its record.
			foreach (string filePath in m_dataSetAccessor.GetFilePathsOfFileRecords())
			{
				DbFileRecord fileRecord = m_dataSetAccessor.GetDbFileRecord(filePath);

				// Unlinked records are skipped, so FileRecords may be empty even when file paths
				// exist.
				if ( ! fileRecord.Unlinked)
				{
					writer.WriteStartElement("FileRecord");
					writer.WriteElementString("FilePath", fileRecord.FilePath);
					writer.WriteElementString("Size", XmlConvert.ToString(fileRecord.Size));
					// Both timestamps go through DBUtil's ISO 8601 formatter instead of
					// XmlConvert, so their format follows that helper.
					writer.WriteElementString("CreationTimeUtc", DBUtil.CreateISO8601DateTimeFromDateTimeUtc(fileRecord.CreationTimeUtc));
					writer.WriteElementString("LastWriteTimeUtc", DBUtil.CreateISO8601DateTimeFromDateTimeUtc(fileRecord.LastWriteTimeUtc));
					writer.WriteElementString("Checksum", fileRecord.Checksum);
					writer.WriteEndElement();
				}
			}

			writer.WriteEndElement();
 		}
 		#endregion

		#region ProjectManager CreateCPRMInfoBlock*
		/// <summary>
		/// AACSInfoブロックを出力する
		/// </summary>
		protected void WriteAACSInfoBlock(XmlWriter writer)
		{
            // The wrapper is always written. The inner AACSInfo element appears only when the
            // accessor returns a record.
            writer.WriteStartElement("AACSInfo_Block");
            DbAACSInfo dbAACSInfo = m_dataSetAccessor.GetDbAACSInfo();
            if (dbAACSInfo != null)
            {
                WriteAACSInfo(writer, dbAACSInfo);
            }
            writer.WriteEndElement();
		}

		protected void WriteAACSInfo(XmlWriter writer, DbAACSInfo aacsInfo)
		{
            writer.WriteStartElement("AACSInfo");
            // The certificate list and the CPS unit list each get a wrapper only when non-empty.
            // Each item is delegated to its own writer.
            if (aacsInfo.GetContentCertificateList().Count > 0)
            {
                writer.WriteStartElement("ContentCertificateList");
                foreach (DbContentCertificate contentCertificate in aacsInfo.GetContentCertificateList())
                {
                    WriteContentCertificate(writer, contentCertificate);
                }
                writer.WriteEndElement();
            }
            InternalWriteElementString(writer, aacsInfo.IsContentRevocationListFileSizeFlg(), "ContentRevocationListFileSize", XmlConvert.ToString(aacsInfo.GetContentRevocationListFileSize()));
            InternalWriteElementString(writer, aacsInfo.IsMediaKeyBlockRoFileSizeFlg(), "MediaKeyBlockRoFileSize", XmlConvert.ToString(aacsInfo.GetMediaKeyBlockRoFileSize()));
            InternalWriteElementString(writer, aacsInfo.IsMediaKeyBlockRwFileSizeFlg(), "MediaKeyBlockRwFileSize", XmlConvert.ToString(aacsInfo.GetMediaKeyBlockRwFileSize()));
            // The presence check for this value is IsSequenceKeyBlockFileSize, which plays the
            // role the other fields' Is...Flg methods play.
            InternalWriteElementString(writer, aacsInfo.IsSequenceKeyBlockFileSize(), "SequenceKeyBlockFileSize", XmlConvert.ToString(aacsInfo.GetSequenceKeyBlockFileSize()));
            if (aacsInfo.GetCPSUnitInfoAssetList().Count > 0)
            {
                writer.WriteStartElement("CPSUnitInfoList");
                foreach (DbCPSUnitInfo cpsUnitInfo in aacsInfo.GetCPSUnitInfoAssetList())
                {
                    WriteCPSUnitInfo(writer, cpsUnitInfo);
                }
                writer.WriteEndElement();
            }
            InternalWriteElementString(writer, (aacsInfo.GetContentID() != null), "ContentID", aacsInfo.GetContentID());
            InternalWriteElementString(writer, aacsInfo.IsIsCreateManagedCopyManifestFile(), "IsCreateManagedCopyManifestFile", XmlConvert.ToString(aacsInfo.GetIsCreateManagedCopyManifestFile()));
            writer.WriteEndElement();
		}

		/// <summary>
		/// Writes one ContentCertificate whose eight numeric children are each optional by flag. An
		/// empty ContentCertificate element is still written if no flag is set.
		/// </summary>
		protected void WriteContentCertificate(XmlWriter writer, DbContentCertificate content)
		{
            writer.WriteStartElement("ContentCertificate");
            InternalWriteElementString(writer, content.IsTotalNumberOfHashUnitsFlg(), "Total_Number_of_HashUnits", XmlConvert.ToString(content.GetTotalNumberOfHashUnits()));
            InternalWriteElementString(writer, content.IsTotalNumberOfLayersFlg(), "Total_Number_of_Layers", XmlConvert.ToString(content.GetTotalNumberOfLayers()));
            InternalWriteElementString(writer, content.IsLayerNumberFlg(), "Layer_Number", XmlConvert.ToString(content.GetLayerNumber()));
            InternalWriteElementString(writer, content.IsNumberOfDigestsFlg(), "Number_of_Digests", XmlConvert.ToString(content.GetNumberOfDigests()));
            InternalWriteElementString(writer, content.IsApplicantIDFlg(), "ApplicantID", XmlConvert.ToString(content.GetApplicantID()));
            InternalWriteElementString(writer, content.IsContentSequenceNumberFlg(), "ContentSequenceNumber", XmlConvert.ToString(content.GetContentSequenceNumber()));
            InternalWriteElementString(writer, content.IsMinimumCRLVersionFlg(), "MinimumCRLVersion", XmlConvert.ToString(content.GetMinimumCRLVersion()));
            InternalWriteElementString(writer, content.IsLengthFormatSpecificSectionFlg(), "Length_Format_Specific_Section", XmlConvert.ToString(content.GetLengthFormatSpecificSection()));
            writer.WriteEndElement();
		}

		/// <summary>
		/// UnitkeyBlockStartAddress is an attribute, so it has to be written before the UseSKBFlag
		/// child element.
		/// </summary>
		protected void WriteCPSUnitKeyFile(XmlWriter writer, DbCPSUnitKeyFile cpsUnitKeyFile)
		{
            writer.WriteStartElement("CPSUnitKeyFile");
            InternalWriteAttributeString(writer, cpsUnitKeyFile.IsUnitkeyBlockStartAddressFlg(), "UnitkeyBlockStartAddress", XmlConvert.ToString(cpsUnitKeyFile.GetUnitkeyBlockStartAddress()));
            InternalWriteElementString(writer, cpsUnitKeyFile.IsUseSKBFlagFlg(), "UseSKBFlag", XmlConvert.ToString(cpsUnitKeyFile.GetUseSKBFlag()));
            writer.WriteEndElement();
		}

		protected void WriteCPSUnitInfo(XmlWriter writer, DbCPSUnitInfo cpsUnitInfo)
		{
            writer.WriteStartElement("CPSUnitInfo");
            // CpsUnitNo and UpdateFlag are attributes and are written before the child elements,
            // as XmlWriter requires.
            InternalWriteAttributeString(writer, cpsUnitInfo.IsCpsUnitNoFlg(), "CpsUnitNo", XmlConvert.ToString(cpsUnitInfo.GetCpsUnitNo()));
            InternalWriteAttributeString(writer, cpsUnitInfo.IsUpdateFlagFlg(), "UpdateFlag", XmlConvert.ToString(cpsUnitInfo.GetUpdateFlag()));
            if (cpsUnitInfo.GetTitleInfoList().Count > 0)
            {
                writer.WriteStartElement("TitleList");
                // The TitleList wrapper is opened here. WriteTitleList writes only the TitleInfo
                // children inside it.
                WriteTitleList(writer, cpsUnitInfo.GetTitleInfoList());
                writer.WriteEndElement();
            }
            if (cpsUnitInfo.GetClipList().Count > 0)
            {
                writer.WriteStartElement("ClipList");
                // Clip IDs are unboxed as int, so the list must hold boxed int values.
                foreach (int cl in cpsUnitInfo.GetClipList())
                {
                    writer.WriteElementString("ClipID", XmlConvert.ToString(cl));
                }
                writer.WriteEndElement();
            }
            {
                // The usage file, when present, is written before the four flag children, which
                // fixes its position inside CPSUnitInfo.
                DbCPSUnitUsageFile usageFile = cpsUnitInfo.GetCpsUnitUsageFile();
                if (usageFile != null)
                {
                    WriteCPSUnitUsageFile(writer, usageFile);
                }
                InternalWriteElementString(writer, cpsUnitInfo.IsCopyPermissionIndicatorFlg(), "CopyPermissionIndicator", XmlConvert.ToString(cpsUnitInfo.GetCopyPermissionIndicator()));
                InternalWriteElementString(writer, cpsUnitInfo.IsRetentionMoveModeFlg(), "RetentionMoveMode", XmlConvert.ToString(cpsUnitInfo.GetRetentionMoveMode()));
                InternalWriteElementString(writer, cpsUnitInfo.IsRetentionStateFlg(), "RetentionState", XmlConvert.ToString(cpsUnitInfo.GetRetentionState()));
                InternalWriteElementString(writer, cpsUnitInfo.IsEncriptedFlagFlg(), "EncriptedFlag", XmlConvert.ToString(cpsUnitInfo.GetEncriptedFlag()));
            }
            writer.WriteEndElement();
		}

        /// <summary>
        /// Writes one TitleInfo per key, using the key as the TitleBDID attribute and the value as
        /// TitleType. Keys are not sorted here, so the order follows Hashtable enumeration.
        /// </summary>
        protected void WriteTitleList(XmlWriter writer, Hashtable titleInfo)
        {
            foreach (int key in titleInfo.Keys)
            {
                writer.WriteStartElement("TitleInfo");
                writer.WriteAttributeString("TitleBDID", XmlConvert.ToString(key));
                // Each value is unboxed as byte, so the table must hold boxed byte values. Keys
                // are unboxed as int by the foreach.
                writer.WriteElementString("TitleType", XmlConvert.ToString((byte)titleInfo[key]));
                writer.WriteEndElement();
            }
        }

		/// <summary>
		/// The two loop counts are optional children. The BasicCCIForAACSList wrapper appears only
		/// when at least one entry exists.
		/// </summary>
		protected void WriteCPSUnitUsageFile(XmlWriter writer, DbCPSUnitUsageFile usageFile)
		{
            writer.WriteStartElement("CPSUnitUsageFile");
            InternalWriteElementString(writer, usageFile.IsNumberOfPrimaryCCILoopsFlg(), "NumberOfPrimaryCCILoops", XmlConvert.ToString(usageFile.GetNumberOfPrimaryCCILoops()));
            InternalWriteElementString(writer, usageFile.IsNumberOfSecondaryCCILoopsFlg(), "NumberOfSecondaryCCILoops", XmlConvert.ToString(usageFile.GetNumberOfSecondaryCCILoops()));
			if (usageFile.GetBasicCCIForAACSList().Count > 0)
			{
				writer.WriteStartElement("BasicCCIForAACSList");
				foreach (DbBasicCCIForAACS basic in usageFile.GetBasicCCIForAACSList())
				{
					WriteDbBasicCCIForAACS(writer, basic);
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Each of the eight CCI fields is written only when its own flag is set, in the fixed
		/// order shown.
		/// </summary>
		protected void WriteDbBasicCCIForAACS(XmlWriter writer, DbBasicCCIForAACS basic)
		{
			writer.WriteStartElement("BasicCCIForAACS");
            InternalWriteElementString(writer, basic.IsCCIAndOtherInfoTypeFlg(), "CCIAndOtherInfoType", XmlConvert.ToString(basic.GetCCIAndOtherInfoType()));
            InternalWriteElementString(writer, basic.IsCCIAndOtherInfoVersionFlg(), "CCIAndOtherInfoVersion", XmlConvert.ToString(basic.GetCCIAndOtherInfoVersion()));
			InternalWriteElementString(writer, basic.IsCCIAndOtherInfoDataLengthFlg(), "CCIAndOtherInfoDataLength", XmlConvert.ToString(basic.GetCCIAndOtherInfoDataLength()));
			InternalWriteElementString(writer, basic.IsDigitalOnlyTokenFlg(), "DigitalOnlyToken", XmlConvert.ToString(basic.GetDigitalOnlyToken()));
			InternalWriteElementString(writer, basic.IsEPNFlg(), "EPN", XmlConvert.ToString(basic.GetEPN()));
			InternalWriteElementString(writer, basic.IsCCIFlg(), "CCI", XmlConvert.ToString(basic.GetCCI()));
			InternalWriteElementString(writer, basic.IsImageConstraintTokenFlg(), "ImageConstraintToken", XmlConvert.ToString(basic.GetImageConstraintToken()));
			InternalWriteElementString(writer, basic.IsAPSFlg(), "APS", XmlConvert.ToString(basic.GetAPS()));
			writer.WriteEndElement();
		}
		#endregion


		#region ProjectManager CreateCPCMFInfoBlock*

		/// <summary>
		/// CPCMFブロックを出力する
		/// </summary>

		protected void WriteCPCMFBlock(XmlWriter writer)
		{
			// The CPCMF_Block wrapper is always written. The inner CPCMF element appears only when
			// the accessor returns a record.
			writer.WriteStartElement("CPCMF_Block");
            DbCPCMF dbCpCmf = m_dataSetAccessor.GetDbCPCMF();
            if (dbCpCmf != null)
            {
                WriteCPCMF(writer, dbCpCmf);
            }
			writer.WriteEndElement();
		}

		/// <summary>
		/// CPCMFを出力する
		/// </summary>
		protected void WriteCPCMF(XmlWriter writer, DbCPCMF cpCmf)
		{
			writer.WriteStartElement("CPCMF");
			// UpdateFlag has no presence check, unlike most attributes in this file, so it is
			// always written.
			writer.WriteAttributeString("UpdateFlag", XmlConvert.ToString(cpCmf.GetUpdateFlag()));
			InternalWriteElementString(writer, (cpCmf.GetCptblVer() != null), "CptblVer", cpCmf.GetCptblVer());
			InternalWriteElementString(writer, (cpCmf.GetUniqueID() != null), "UniqueID", cpCmf.GetUniqueID());
			InternalWriteElementString(writer, cpCmf.IsCpModeFlg(), "CpMode", XmlConvert.ToString(cpCmf.GetCpMode()));
			InternalWriteElementString(writer, cpCmf.IsBcaFlagFlg(), "BCAFlag", XmlConvert.ToString(cpCmf.GetBcaFlag()));
			InternalWriteElementString(writer, cpCmf.IsRegionCodeFlg(), "RegionCode", XmlConvert.ToString(cpCmf.GetRegionCode()));
			writer.WriteEndElement();
		}
		#endregion


		#region ProjectManager CreateXXXXXXX*

		/// <summary>
		/// Central helper for optional children: it writes a simple element only when output is
		/// true. Because C# evaluates arguments first, the caller's value expression is always
		/// computed, even when nothing is written.
		/// </summary>
		protected void InternalWriteElementString(XmlWriter writer, bool output, string localName, string value)
		{
			if (output)
			{
				writer.WriteElementString(localName, value);
			}
		}

		/// <summary>
		/// Attribute counterpart of InternalWriteElementString. It must be called while the writer
		/// is still inside the start tag, before any child content.
		/// </summary>
		protected void InternalWriteAttributeString(XmlWriter writer, bool output, string localName, string value)
		{
			if (output)
			{
				writer.WriteAttributeString(localName, value);
			}
		}

		/// <summary>
		/// Writes a wrapper named by localName, always present, with Hours, Minutes, Seconds and
		/// Frames children each written only when its flag is set.
		/// </summary>
		protected void InternalWriteTimeCode(XmlWriter writer, string localName, Timecode tc)
		{
			writer.WriteStartElement(localName);
			InternalWriteElementString(writer, tc.IsHourFlg(), "Hours", XmlConvert.ToString(tc.GetHour()));
			InternalWriteElementString(writer, tc.IsMinuteFlg(), "Minutes", XmlConvert.ToString(tc.GetMinute()));
			InternalWriteElementString(writer, tc.IsSecondFlg(), "Seconds", XmlConvert.ToString(tc.GetSecond()));
			InternalWriteElementString(writer, tc.IsFrameFlg(), "Frames", XmlConvert.ToString(tc.GetFrame()));
			writer.WriteEndElement();
		}

		protected void InternalWriteClosedCaption(XmlWriter writer, ClosedCaption cc)
		{
			writer.WriteStartElement("ClosedCaption");
			InternalWriteElementString(writer, cc.GetLanguage() != null, "Language", cc.GetLanguage());
			InternalWriteElementString(writer, cc.IsCcTypeFlg(), "CCType", XmlConvert.ToString(cc.GetCcType()));
			// The element name here is "line21Number", although the value comes from
			// GetLine21Field, so readers must expect that name.
			InternalWriteElementString(writer, cc.IsLine21FieldFlg(), "line21Number", XmlConvert.ToString(cc.GetLine21Field()));
			InternalWriteElementString(writer, cc.IsCaptionServiceNumberFlg(), "CaptionServiceNumber", XmlConvert.ToString(cc.GetCaptionServiceNumber()));
			InternalWriteElementString(writer, cc.IsEasyReaderFlg(), "EasyReader", XmlConvert.ToString(cc.GetEasyReader()));
			InternalWriteElementString(writer, cc.IsWideAspectRatioFlg(), "WideAspectRatio", XmlConvert.ToString(cc.GetWideAspectRatio()));
			writer.WriteEndElement();
		}

		/// <param name="array">文字列に変換したいバイト配列</param>
		/// <returns>16進数表現になった文字列</returns>
		protected string InternalConvertFromByteArray(byte[] array)
		{
			// BitConverter.ToString renders each byte as two uppercase hex digits joined by
			// dashes, for example "0A-1B-FF". Removing the dashes gives "0A1BFF". A null array
			// makes BitConverter throw ArgumentNullException.
			string str = System.BitConverter.ToString(array);
			return str.Replace("-","");
		}

		#endregion


		#region private class SortedScenarioInfos

		/// <summary>
		/// Scenarioリストのインデックス情報を
		/// PlaybackObjectTypeの昇順に並び変えたクラス
		/// </summary>
		private partial class SortedScenarioInfos
		{
			/// <summary>
			/// Fifteen lists, each created empty by the default constructor, so none is null after
			/// construction.
			/// </summary>
			internal ArrayList indexList;
			internal ArrayList titleList;
			internal ArrayList moList;
			internal ArrayList bdjoList;
            internal ArrayList jarList;
            internal ArrayList plList;
			internal ArrayList piList;
			internal ArrayList plmkList;
			internal ArrayList spiList;
			internal ArrayList igList;
            internal ArrayList epochList;
            internal ArrayList displaysetList;
            internal ArrayList pageList;
            internal ArrayList bogList;
            internal ArrayList boList;

			/// <summary>
			/// デフォルトコンストラクタ
			/// </summary>
			internal SortedScenarioInfos()
			{
				indexList = new ArrayList();
				titleList = new ArrayList();
				moList = new ArrayList();
				bdjoList = new ArrayList();
                jarList = new ArrayList();
                plList = new ArrayList();
				piList = new ArrayList();
				plmkList = new ArrayList();
				spiList = new ArrayList();
				igList = new ArrayList();
                epochList = new ArrayList();
                displaysetList = new ArrayList();
                pageList = new ArrayList();
                bogList = new ArrayList();
                boList = new ArrayList();
			}
			/// <summary>
			/// パラメータつきコンストラクタ
			/// </summary>
			/// <param name="scenarioInfos">シナリオ情報配列</param>
			internal SortedScenarioInfos(ICollection scenarioInfos)
				: this()
			{
				// The chained this() runs first, so every list already exists when Sort receives
				// the collection.
				Sort(scenarioInfos);
			}
		}

		#endregion
	}
}
