/*
 * Writes a project's downloader configuration, downloader results, scenario layout and BDJ lists
 * to XML through a caller-supplied XmlWriter, as part of ProjectWriter. Each method opens its
 * element, writes attributes or children, and closes it, so callers must invoke it at the point in
 * the document where that element belongs. Scalar fields go to InternalWriteElementString or
 * InternalWriteAttributeString together with a condition: the object's own Is...Flg() result for
 * numeric fields, or a non-null test for strings. Scenario and BDJ data are read from
 * m_dataSetAccessor rather than passed in, and all per-kind scenario writers share
 * WriteContentOfScenarioInfo for their common children.
 */
using System.Xml;
using System.Collections;
using QuareTor.Database.DataSet;

namespace QuareTor.Database
{
	public partial class ProjectWriter
	{
		/// <summary>
		/// Writes DownloaderConfigInfo with child groups in a fixed order: OutputPath,
		/// MessageLevel, DWInfo, ProcessInfo, two disc information units, CPSSector and an optional
		/// BD9Info. Every sub-object except the BD9 one is used without a null test, so
		/// dlConfigInfo and its message-level, DW, process, disc-unit and CPS objects must all be
		/// non-null.
		/// </summary>
		protected void WriteDownloaderConfigInfo( XmlWriter writer, DownloaderConfigInfo dlConfigInfo)
		{
			writer.WriteStartElement("DownloaderConfigInfo");
			// The getter runs twice, once for the condition and once for the value; a null path
			// still reaches InternalWriteElementString, but paired with a false condition.
			InternalWriteElementString(writer, dlConfigInfo.GetOutputPath() != null, "OutputPath", dlConfigInfo.GetOutputPath());

			// The group element is written unconditionally, so if every flag below is false the
			// output still holds an empty MessageLevel element.
			writer.WriteStartElement("MessageLevel");
			MessageLevelStruct mls = dlConfigInfo.GetMessageLevelStruct();
			// Arguments are evaluated before the call, so XmlConvert.ToString formats each value
			// even when its flag marks the field as absent. XmlConvert uses XML Schema formats,
			// not the current culture, so output does not change with the machine's locale.
			InternalWriteElementString(writer, mls.IsIGFileProgressFlg(), "IGFileProgress", XmlConvert.ToString(mls.GetIGFileProgress()));
			InternalWriteElementString(writer, mls.IsIGFileProcessEndFlg(), "IGFileProcessEnd", XmlConvert.ToString(mls.GetIGFileProcessEnd()));
			InternalWriteElementString(writer, mls.IsIGProcessEndFlg(), "IGProcessEnd", XmlConvert.ToString(mls.GetIGProcessEnd()));
			InternalWriteElementString(writer, mls.IsDWFileProgressFlg(), "DWFileProgress", XmlConvert.ToString(mls.GetDWFileProgress()));
			InternalWriteElementString(writer, mls.IsDWFileProcessEndFlg(), "DWFileProcessEnd", XmlConvert.ToString(mls.GetDWFileProcessEnd()));
			InternalWriteElementString(writer, mls.IsDWProcessEndFlg(), "DWProcessEnd", XmlConvert.ToString(mls.GetDWProcessEnd()));
			InternalWriteElementString(writer, mls.IsWaringFlg(), "Warning", XmlConvert.ToString(mls.GetWaring()));
			// Each WriteEndElement closes the most recently opened element; dropping this one
			// would nest DWInfo and every later group inside MessageLevel.
			writer.WriteEndElement();

			// Like MessageLevel, DWInfo is always written, even when all five of its strings are
			// null.
			writer.WriteStartElement("DWInfo");
			DWInfoStruct dws = dlConfigInfo.GetDWInfoStruct();
			// String fields are gated by a null test instead of a flag; an empty string is not
			// null, so it still passes the condition.
			InternalWriteElementString(writer, dws.GetIGOutputDirectory() != null, "IGOutputDirectory", dws.GetIGOutputDirectory());
			InternalWriteElementString(writer, dws.GetSourceDevice() != null, "SourceDevice", dws.GetSourceDevice());
			InternalWriteElementString(writer, dws.GetDestinationName0() != null, "DestinationName0", dws.GetDestinationName0());
			InternalWriteElementString(writer, dws.GetDestinationName1() != null, "DestinationName1", dws.GetDestinationName1());
			InternalWriteElementString(writer, dws.GetDestinationDevice() != null, "DestinationDevice", dws.GetDestinationDevice());
			writer.WriteEndElement();

			// The five process stages here appear in the same order in WriteDownloaderResultData.
			writer.WriteStartElement("ProcessInfo");
			ProcessInfoStruct pis = dlConfigInfo.GetProcessInfoStruct();
			InternalWriteElementString(writer, pis.IsBdCmfProcessFlg(), "BDCMFProcess", XmlConvert.ToString(pis.GetBdCmfProcess()));
			InternalWriteElementString(writer, pis.IsPICProcessFlg(), "PICProcess", XmlConvert.ToString(pis.GetPICProcess()));
			InternalWriteElementString(writer, pis.IsControlProcessFlg(), "CONTROLProcess", XmlConvert.ToString(pis.GetControlProcess()));
			InternalWriteElementString(writer, pis.IsDownloadProcessFlg(), "DownloaderProcess", XmlConvert.ToString(pis.GetDownloadProcess()));
			InternalWriteElementString(writer, pis.IsVerifyProcessFlg(), "VerifyProcess", XmlConvert.ToString(pis.GetVerifyProcess()));
			writer.WriteEndElement();

			// Both disc units share WriteContentOfDiscInformationUnit, so units 0 and 1 produce
			// the same child layout and differ only in the wrapping element name.
			writer.WriteStartElement("DiscInformationUnit0");
			DiscInformationUnit diu0 = dlConfigInfo.GetDiscInformationUnit0();
			WriteContentOfDiscInformationUnit(writer, diu0);
			writer.WriteEndElement();

			writer.WriteStartElement("DiscInformationUnit1");
			DiscInformationUnit diu1 = dlConfigInfo.GetDiscInformationUnit1();
			WriteContentOfDiscInformationUnit(writer, diu1);
			writer.WriteEndElement();

			// CPSSector is always written; with a null RomMarkIV and a false RomMarkFlag flag it
			// is an empty element.
			writer.WriteStartElement("CPSSector");
			CPSSectorStruct cpsss = dlConfigInfo.GetCpsSector();
			InternalWriteElementString(writer, cpsss.GetRomMarkIV() != null, "RomMarkIV", cpsss.GetRomMarkIV());
			InternalWriteElementString(writer, cpsss.IsRomMarkFlagFlg(), "RomMarkFlag", XmlConvert.ToString(cpsss.GetRomMarkFlag()));

			writer.WriteEndElement();

			// BD9 information is the only optional group: when the getter returns null no BD9Info
			// element appears at all, rather than an empty one.
			BD9InfoStruct bd9s = dlConfigInfo.GetBD9InfoStruct();
			if(bd9s != null)
			{
				writer.WriteStartElement("BD9Info");
				InternalWriteElementString(writer, bd9s.IsTrackPathFlg(), "TrackPath", XmlConvert.ToString(bd9s.GetTrackPath()));
				InternalWriteElementString(writer, bd9s.IsDiscTypeFlg(), "DiscType", XmlConvert.ToString(bd9s.GetDiscType()));
				InternalWriteElementString(writer, bd9s.IsChannelBitLengthFlg(), "ChannelBitLength", XmlConvert.ToString(bd9s.GetChannelBitLength()));
				InternalWriteElementString(writer, bd9s.IsBcaFlagFlg(), "BCAFlag", XmlConvert.ToString(bd9s.GetBcaFlag()));
				writer.WriteEndElement();
			}
			// Closes DownloaderConfigInfo; it must follow the optional BD9Info block so that block
			// stays inside it.
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes only the children of a disc information unit; the caller opens and closes the
		/// wrapping element, which lets the same content appear under both DiscInformationUnit0 and
		/// DiscInformationUnit1. Output is a ListHeader group followed by a DiscInformationData
		/// group, each starting with a string identifier tested for null and then numeric fields
		/// gated by their flags. discInfoUnit and both of its parts must be non-null, since none is
		/// tested.
		/// </summary>
		protected void WriteContentOfDiscInformationUnit( XmlWriter writer, DiscInformationUnit discInfoUnit)
		{
			writer.WriteStartElement("ListHeader");
			ListHeader lh = discInfoUnit.GetListHeader();
			InternalWriteElementString(writer, lh.GetDiscInformationIdentifier() != null, "DiscInformationIdentifier", lh.GetDiscInformationIdentifier());
			InternalWriteElementString(writer, lh.IsDiFormatFlg(), "DIFormat", XmlConvert.ToString(lh.GetDiFormat()));
			InternalWriteElementString(writer, lh.IsNumOfDiUnitsInEachDiBlockFlg(), "NumOfDIUnitsInEachDIBlock", XmlConvert.ToString(lh.GetNumOfDiUnitsInEachDiBlock()));
			InternalWriteElementString(writer, lh.IsNumOfLayerToWhichThisDiUnitAppliesFlg(), "NumOfLayerToWhichThisDIUnitApplies", XmlConvert.ToString(lh.GetNumOfLayerToWhichThisDiUnitApplies()));
			InternalWriteElementString(writer, lh.IsDiUnitSeqNumInDiBlockFlg(), "DIUnitSeqNumInDIBlock", XmlConvert.ToString(lh.GetDiUnitSeqNumInDiBlock()));
			InternalWriteElementString(writer, lh.IsConfigurationFlagFlg(), "ConfigurationFlag", XmlConvert.ToString(lh.GetConfigurationFlag()));
			InternalWriteElementString(writer, lh.IsNumOfBiBytesInUseInThisDiUnitFlg(), "NumOfBIBytesInUseInThisDIUnit", XmlConvert.ToString(lh.GetNumOfBiBytesInUseInThisDiUnit()));
			writer.WriteEndElement();

			// DiscInformationData is written even when every field in it is absent, giving an
			// empty element.
			writer.WriteStartElement("DiscInformationData");
			DiscInformationData did = discInfoUnit.GetDiscInformationData();
			InternalWriteElementString(writer, did.GetDiscTypeIdentifier() != null, "DiscTypeIdentifier", did.GetDiscTypeIdentifier());
			InternalWriteElementString(writer, did.IsDiscSizeFlg(), "DiscSize", XmlConvert.ToString(did.GetDiscSize()));
			InternalWriteElementString(writer, did.IsDiscClassFlg(), "DiscClass", XmlConvert.ToString(did.GetDiscClass()));
			InternalWriteElementString(writer, did.IsDiscVersionFlg(), "DiscVersion", XmlConvert.ToString(did.GetDiscVersion()));
			InternalWriteElementString(writer, did.IsDiscStructureNumOfRecLayerFlg(), "DiscStructureNumOfRecLayer", XmlConvert.ToString(did.GetDiscStructureNumOfRecLayer()));
			InternalWriteElementString(writer, did.IsDiscStructureTypeOfRecLayerFlg(), "DiscStructureTypeOfRecLayer", XmlConvert.ToString(did.GetDiscStructureTypeOfRecLayer()));
			InternalWriteElementString(writer, did.IsChannelBitLengthFlg(), "ChannelBitLength", XmlConvert.ToString(did.GetChannelBitLength()));
			InternalWriteElementString(writer, did.IsPpPolarityFlagsBitsFlg(), "PPPolarityFlagsBits", XmlConvert.ToString(did.GetPpPolarityFlagsBits()));
			InternalWriteElementString(writer, did.IsBcaDescriptorFlg(), "BCADescriptor", XmlConvert.ToString(did.GetBcaDescriptor()));
			InternalWriteElementString(writer, did.IsMaxTransRateOfAppFlg(), "MaxTransRateOfApp", XmlConvert.ToString(did.GetMaxTransRateOfApp()));
			InternalWriteElementString(writer, did.IsDataZoneAllocAUNFlg(), "DataZoneAllocAUN", XmlConvert.ToString(did.GetDataZoneAllocAUN()));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes DownloaderResultData with five IsDone elements, one per process stage in the same
		/// order as the ProcessInfo group, each gated by its own flag. The wrapping element is
		/// always written, so with all flags false it is empty.
		/// </summary>
		protected void WriteDownloaderResultData( XmlWriter writer, DownloaderResultData dlResultData)
		{
			writer.WriteStartElement("DownloaderResultData");
			InternalWriteElementString(writer, dlResultData.IsIsDoneBdCmfProcessFlg(), "IsDoneBDCMFProcess", XmlConvert.ToString(dlResultData.GetIsDoneBdCmfProcess()));
			InternalWriteElementString(writer, dlResultData.IsIsDonePICProcessFlg(), "IsDonePICProcess", XmlConvert.ToString(dlResultData.GetIsDonePICProcess()));
			InternalWriteElementString(writer, dlResultData.IsIsDoneControlProcessFlg(), "IsDoneCONTROLProcess", XmlConvert.ToString(dlResultData.GetIsDoneControlProcess()));
			InternalWriteElementString(writer, dlResultData.IsIsDoneDownloadProcessFlg(), "IsDoneDownloadProcess", XmlConvert.ToString(dlResultData.GetIsDoneDownloadProcess()));
			InternalWriteElementString(writer, dlResultData.IsIsDoneVerifyProcessFlg(), "IsDoneVerifyProcess", XmlConvert.ToString(dlResultData.GetIsDoneVerifyProcess()));
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes ScenarioInfo holding one section per scenario kind. The call order below fixes
		/// the order of sections in the XML, from INDEXINFO to BOINFO. Every section element is
		/// written even when its list is empty, because each writer opens its container before
		/// looping; an empty list yields, for example, an empty PLINFO element.
		/// </summary>
		protected void WriteScenarioInfoBlock( XmlWriter writer)
		{
			writer.WriteStartElement("ScenarioInfo");
			// GetAllScenarioInfo is called once per block; all fifteen section writers below read
			// their lists from this one SortedScenarioInfos object.
			SortedScenarioInfos ssis = new SortedScenarioInfos(m_dataSetAccessor.GetAllScenarioInfo());

			WriteIndexInfo(writer, ssis.indexList);
			WriteTitleInfo(writer, ssis.titleList);
			WriteMOInfo(writer, ssis.moList);
			WriteBDJOInfo(writer, ssis.bdjoList);
			WriteJarInfo(writer, ssis.jarList);
			WritePLInfo(writer, ssis.plList);
			WritePIInfo(writer, ssis.piList);
			WritePLMKInfo(writer, ssis.plmkList);
			WriteSPIInfo(writer, ssis.spiList);
			WriteIGInfo(writer, ssis.igList);
			WriteEPOCHInfo(writer, ssis.epochList);
			WriteDispSetInfo(writer, ssis.displaysetList);
			WritePAGEInfo(writer, ssis.pageList);
			WriteBOGInfo(writer, ssis.bogList);
			WriteBOInfo(writer, ssis.boList);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes INDEXINFO with one INDEX child per record. The foreach over a non-generic
		/// ICollection casts each element to DbScenarioObjectInfo, so an element of another type
		/// throws InvalidCastException. INDEX, like EPOCH, DISPSET and PAGE, carries a type
		/// attribute; the other kinds do not.
		/// </summary>
		protected void WriteIndexInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("INDEXINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("INDEX");
				// Attributes come before WriteContentOfScenarioInfo because an XmlWriter accepts
				// attributes only while the start tag is open; once the LOCATION child starts, a
				// further attribute would throw.
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				// The enum is cast to byte so the attribute holds its number, not its name: a
				// value whose number is 3 becomes type="3". If the underlying type is wider, the
				// default unchecked cast keeps only the low 8 bits, so 260 would become 4.
				InternalWriteAttributeString(writer, si.IsUserInfoTypeFlg(), "type", XmlConvert.ToString((byte)si.GetUserInfoType()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// TITLE, like MO, BDJO, JAR, PL, PLMK and SPI, has no type attribute and writes only id,
		/// parentId and parentType before the shared content.
		/// </summary>
		protected void WriteTitleInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("TITLEINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("TITLE");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);
                writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same shape as WriteTitleInfo, under MOINFO and MO.
		/// </summary>
		protected void WriteMOInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("MOINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("MO");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);
                writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same shape as WriteTitleInfo, under BDJOINFO and BDJO.
		/// </summary>
		protected void WriteBDJOInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("BDJOINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("BDJO");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same shape as WriteTitleInfo, under JARINFO and JAR.
		/// </summary>
		protected void WriteJarInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("JARINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("JAR");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same shape as WriteTitleInfo, under PLINFO and PL.
		/// </summary>
		protected void WritePLInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("PLINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("PL");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);		
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// PI extends the common shape with an IsDispPlmark element and an optional
		/// SelectedIGIndexList, both after the shared LOCATION and EXTEND children.
		/// </summary>
		protected void WritePIInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("PIINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("PI");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));

				WriteContentOfScenarioInfo(writer, si);
				InternalWriteElementString(writer, si.IsIsDispPlmarkFlg(), "IsDispPlmark", XmlConvert.ToString(si.GetIsDispPlmark()));
			
				// The list element is skipped entirely when no ids are selected, rather than
				// written empty. For ids 5 and 12 the output is a SelectedIGIndexList with two
				// SelectedIGIndex elements, holding "5" and "12".
				if( si.GetSelectedIGIDList().Count > 0)
				{
					writer.WriteStartElement("SelectedIGIndexList");
					foreach(long id in si.GetSelectedIGIDList())
					{
						// WriteElementString is called directly, with no flag, because every id in
						// the list is written.
						writer.WriteElementString("SelectedIGIndex", XmlConvert.ToString(id));
					}
					writer.WriteEndElement();
				}
				
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// Same shape as WriteTitleInfo, under PLMKINFO and PLMK.
		/// </summary>
		protected void WritePLMKInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("PLMKINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("PLMK");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);		
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same as PI but without IsDispPlmark; the selected-IG list follows the shared content
		/// directly and is likewise omitted when empty.
		/// </summary>
		protected void WriteSPIInfo( XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("SPIINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("SPI");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				WriteContentOfScenarioInfo(writer, si);
				if( si.GetSelectedIGIDList().Count > 0)
				{
					writer.WriteStartElement("SelectedIGIndexList");
					foreach(long id in si.GetSelectedIGIDList())
					{
						writer.WriteElementString("SelectedIGIndex", XmlConvert.ToString(id));
					}
					writer.WriteEndElement();	
				}
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// IG adds an index attribute after the parent attributes but has no type attribute, the
		/// same set as BOG and BO.
		/// </summary>
		protected void WriteIGInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("IGINFO");

			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("IG");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				InternalWriteAttributeString(writer, si.IsIndexFlg(), "index", XmlConvert.ToString(si.GetIndex()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

		}

		/// <summary>
		/// EPOCH writes both type and index attributes, the same set as DISPSET and PAGE.
		/// </summary>
		protected void WriteEPOCHInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("EPOCHINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("EPOCH");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsUserInfoTypeFlg(), "type", XmlConvert.ToString((byte)si.GetUserInfoType()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				InternalWriteAttributeString(writer, si.IsIndexFlg(), "index", XmlConvert.ToString(si.GetIndex()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same attribute set as EPOCH, under DISPSETINFO and DISPSET.
		/// </summary>
		protected void WriteDispSetInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{

			writer.WriteStartElement("DISPSETINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("DISPSET");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsUserInfoTypeFlg(), "type", XmlConvert.ToString((byte)si.GetUserInfoType()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				InternalWriteAttributeString(writer, si.IsIndexFlg(), "index", XmlConvert.ToString(si.GetIndex()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same attribute set as EPOCH, under PAGEINFO and PAGE.
		/// </summary>
		protected void WritePAGEInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("PAGEINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("PAGE");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsUserInfoTypeFlg(), "type", XmlConvert.ToString((byte)si.GetUserInfoType()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				InternalWriteAttributeString(writer, si.IsIndexFlg(), "index", XmlConvert.ToString(si.GetIndex()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same attribute set as IG, under BOGINFO and BOG.
		/// </summary>
		protected void WriteBOGInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("BOGINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("BOG");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				InternalWriteAttributeString(writer, si.IsIndexFlg(), "index", XmlConvert.ToString(si.GetIndex()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Same attribute set as IG, under BOINFO and BO.
		/// </summary>
		protected void WriteBOInfo(XmlWriter writer, System.Collections.ICollection scenarioInfos)
		{
			writer.WriteStartElement("BOINFO");
			foreach (DbScenarioObjectInfo si in scenarioInfos)
			{
				writer.WriteStartElement("BO");
				InternalWriteAttributeString(writer, si.IsIdFlg(), "id", XmlConvert.ToString(si.GetID()));
				InternalWriteAttributeString(writer, si.IsParentIdFlg(), "parentId", XmlConvert.ToString(si.GetParentId()));
				InternalWriteAttributeString(writer, si.IsParentUserInfoTypeFlg(), "parentType", XmlConvert.ToString((byte)si.GetParentUserInfoType()));
				InternalWriteAttributeString(writer, si.IsIndexFlg(), "index", XmlConvert.ToString(si.GetIndex()));
				WriteContentOfScenarioInfo(writer, si);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the children shared by every scenario element: a LOCATION element with optional x
		/// and y attributes, then an optional EXTEND element. LOCATION itself is always written, so
		/// a record with neither flag set yields an empty LOCATION; with x 10 and y 20 it is
		/// LOCATION x="10" y="20". Because this starts a child element, callers must have written
		/// all attributes of the enclosing element first.
		/// </summary>
		protected void WriteContentOfScenarioInfo(XmlWriter writer, DbScenarioObjectInfo si)
		{
			writer.WriteStartElement("LOCATION");
			InternalWriteAttributeString(writer, si.IsXFlg(), "x", XmlConvert.ToString(si.GetX()));
			InternalWriteAttributeString(writer, si.IsYFlg(), "y", XmlConvert.ToString(si.GetY()));
			writer.WriteEndElement();
			// EXTEND is written after LOCATION has been closed, so it is a sibling of LOCATION,
			// not its child.
			InternalWriteElementString(writer, si.IsExtendFlg(), "EXTEND", XmlConvert.ToString(si.GetExtend()));
		}


		
		/// <summary>
		/// Writes BDJava_Block and, inside it, up to five sub-blocks in a fixed order: objects,
		/// applications, profiles, application names and jars. Unlike the scenario sections, each
		/// sub-block appears only when its id list from m_dataSetAccessor is non-empty, so an empty
		/// data set yields an empty BDJava_Block. Each id is handed to a per-kind writer such as
		/// WriteBDJO, which runs inside the open sub-block element.
		/// </summary>
		protected void WriteBDJavaBlock( XmlWriter writer)
		{
			writer.WriteStartElement("BDJava_Block");
			{
				ArrayList objectList = m_dataSetAccessor.GetBDJObjectIdList();
				if(objectList.Count > 0)
				{
					writer.WriteStartElement("BDJObject_Block");
					// Each ArrayList element is unboxed to long by the loop, so an element boxed
					// as another type, such as int, throws InvalidCastException.
					foreach(long id in objectList)
					{
						WriteBDJO(writer, id);						
					}
					writer.WriteEndElement();
				}
			
				ArrayList appList = m_dataSetAccessor.GetBDJApplicationIdList();
				if(appList.Count > 0)
				{
					writer.WriteStartElement("BDJApplication_Block");
					foreach(long id in appList)
					{
						WriteBDJApplication(writer, id);
					}
					writer.WriteEndElement();
				}

				ArrayList profileList = m_dataSetAccessor.GetBDJProfileIdList();
				if(profileList.Count > 0)
				{
					writer.WriteStartElement("BDJProfile_Block");
					foreach(long id in profileList)
					{
						WriteBDJProfile(writer, id);
					}
					writer.WriteEndElement();
				}
			
				ArrayList nameList = m_dataSetAccessor.GetBDJAppNameIdList();
				if(nameList.Count > 0)
				{
					writer.WriteStartElement("BDJApplicationName_Block");
					foreach(long id in nameList)
					{
						WriteBDJApplicationName(writer, id);
					}
					writer.WriteEndElement();
				}

				ArrayList jarList = m_dataSetAccessor.GetJarIdList();
				if(jarList.Count > 0)
				{
					writer.WriteStartElement("Jar_Block");
					foreach(long id in jarList)
					{
						WriteJar(writer, id);						
					}
					writer.WriteEndElement();
				}
			}
			// Closes BDJava_Block after all sub-blocks, so every written sub-block stays nested
			// inside it.
			writer.WriteEndElement();
		}
	}
}
