/*
 * Turns an IGDefinition object graph into an XML document held by a single BdAuthoringAccessXml
 * accessor, and later saves that document to a file. AddIGDefinition must run before
 * WriteIGDefinition. It checks the required values section by section and, only when no
 * IGDefinition element exists yet, builds the root with its Version attribute, namespace
 * declaration and schema location. It then appends, in this order, the optional PIC_DI_Info and
 * PAC sections, the required InputFilename and OutputDirectoryname, the optional BD9Info and
 * CP_Info, and the required CMF_Info. Checks and writes are interleaved, so a false return can
 * leave already appended sections in the accessor. WriteIGDefinition saves whatever tree the
 * accessor holds at that moment and returns the result of the save.
 */
using System.Xml;

using System.Xml.Schema;

using System.Xml.Serialization;

using System.Collections.Generic;




namespace QuareTor.Xml.DWMaker
{
    /// <summary>
    /// 記録型設計情報の書き込み、スキーマに沿った正常な記録型設計情報であるかどうかの判定を行う
    /// </summary>
    public class IGDefinitionWriter
    {
        /// <summary>
        /// One accessor holds the whole document, so every AddIGDefinition call and the later
        /// WriteIGDefinition act on the same XML tree.
        /// </summary>
        private BdAuthoringAccessXml access;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IGDefinitionWriter()
        {
            // The accessor is created once per writer and never replaced, so building a second,
            // independent document needs a new IGDefinitionWriter.
            this.access=  new BdAuthoringAccessXml();
        }

        /// <summary>
        /// 記録型設計情報をセットする
        /// </summary>
        /// <param name="igDefinition"></param>
        /// <returns></returns>
        public bool AddIGDefinition(IGDefinition igDefinition)
        {
            // ret starts false and is set true only inside the branch that builds the tree. For
            // example, a first call with complete input ends with true, while a second call on the
            // same writer skips that branch and returns this initial false.
            bool ret = false;

            // The input file names, output directory, CMF info and version are required at top
            // level. Missing any of them rejects the call before anything is written.
            if (null==igDefinition.GetInputFilename())
            {
                // The four top-level checks run before anything touches the accessor, so a
                // rejection here leaves the document exactly as it was. A null igDefinition is not
                // tested and throws NullReferenceException at this first getter call.
                return false;
            }
            if (null == igDefinition.GetOutputDirectoryname())
            {
                return false;
            }
            if (null == igDefinition.GetCmfInfo())
            {
                return false;
            }
            // The version is required because it becomes the Version attribute of the root
            // element.
            if (null == igDefinition.GetVersion())
            {
                return false;
            }
            
            //スキーマインスタンス属性を追加
            this.access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            
            //ACCESSへのSetXmlInfoの値をデフォルトに戻す
            XmlInfo info = new XmlInfo();
            // Settings from an earlier SetXmlInfo call would otherwise carry over. Elements are
            // qualified, attributes are not, and no namespace URI or prefix is forced.
            info.isQualifiedAttribute = false;
            info.isQualifiedElement = true;
            info.xmlNamespaceInfo.xmlNamespaceURI = null;
            info.xmlNamespaceInfo.xmlPrefix = null;
            // Like the xsi namespace above, these settings are applied even on a repeat call that
            // later finds an existing root and adds nothing.
            access.SetXmlInfo(info);

            
            //記録型設計情報要素
            DbNode dbNodeIGDefinition = null; 
            // Everything below runs only when no IGDefinition element exists yet. On a second call
            // against the same accessor, nothing is added and the method returns false.
            dbNodeIGDefinition = access.SearchElement(null, IGDefinitionXMLSchemaDefinition.TAG_IGDefinition,null,null,null,true);

            //記録型設計情報.Version属性
            if (null == dbNodeIGDefinition)
            {
                // The node returned by AddElement, not the one from CreateElement, is kept and
                // used as the parent for every section below. Each container element in this
                // method uses the same create-then-add pattern.
                DbNode dbNodeRoot = access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_IGDefinition);
                // A null parent makes this the document root.
                dbNodeIGDefinition = access.AddElement(dbNodeRoot, null);

                //バージョン
                dbNodeIGDefinition.SetAttributeText(IGDefinitionXMLSchemaDefinition.ATTR_Version, igDefinition.GetVersion());

                //スキーマ属性の追加
                access.SetNamespaceDeclare(dbNodeIGDefinition);
                // The namespace declaration is set on the root first, then the schema location on
                // the same node. The schema location is passed through without a null check.
                access.SetSchemaLocation(igDefinition.GetSchemaLocation(), dbNodeIGDefinition);


            //PIC_DI_Info要素
            PicDiInfo picDiInfo = igDefinition.GetPicDiInfo();
            // PIC_DI_Info is optional. When it is present, DiscInformationUnit0, the CPS sector
            // and EmergencyBreak inside it are all required.
            if (null != picDiInfo)
            {
                // Child elements are written in call order, so reordering these calls reorders the
                // output.
                DbNode dbNodePicDiInfo = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_PIC_DI_Info), dbNodeIGDefinition);
                //DiscInformationUnit0要素
                if ((null == picDiInfo.GetDiscInformationUnit0()) ||
                    (null == picDiInfo.GetCpsSector()))
                {
                    // PIC_DI_Info has already been appended, so failing here leaves an empty
                    // PIC_DI_Info in the tree. The CPS sector is checked this early even though it
                    // is written last in the section, which lets the later cpsSector0 calls assume
                    // it is not null.
                    return false;
                }
                // DiscInformationUnit0 is appended before its own parts are checked, following the
                // same append-then-check order as PIC_DI_Info.
                DbNode dbNodeDiscInformationUnit0 = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_DiscInformationUnit0), dbNodePicDiInfo);

                DiscInformationUnit discInformationUnit0 = picDiInfo.GetDiscInformationUnit0();
                // Both parts of unit 0 are required. A missing part leaves DiscInformationUnit0
                // empty in the tree and ends the call.
                if ((null == discInformationUnit0.GetListHeader()) ||
                    (null == discInformationUnit0.GetDiscInformationData()))
                {
                    return false;
                }
                // ListHeader becomes the first child of DiscInformationUnit0 and
                // DISCInformationData the second, matching the order of the two AddElement calls.
                DbNode dbNodeUnit0ListHeader = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_ListHeader), dbNodeDiscInformationUnit0);


                ListHeader unit0ListHeader = discInformationUnit0.GetListHeader();
                // All seven header values are required. A null in any of them rejects the call
                // after the still empty ListHeader element has been appended.
                if ((null==unit0ListHeader.GetDiscInformationIdentifier())||
                    (null==unit0ListHeader.GetDiFormat())||
                    (null==unit0ListHeader.GetNumOfDiUnitsInEachDiBlock()) ||
                    (null==unit0ListHeader.GetNumOfLayerToWhichThisDiUnitApplies())||
                    (null == unit0ListHeader.GetDiUnitSeqNumInDiBlock()) ||
                    (null == unit0ListHeader.GetContinuationFlag())||
                    (null ==unit0ListHeader.GetNumOfDiBytesInUseInThisDiUnit()))
                {
                    return false;
                }
                // The identifier is the only header value written through AddTextElement, and the
                // other six go through AddValueElement. The children appear in the order of the
                // calls below.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscInformationIdentifier, unit0ListHeader.GetDiscInformationIdentifier(), dbNodeUnit0ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DIFormat, unit0ListHeader.GetDiFormat(), dbNodeUnit0ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumOfDIUnitsInEachDIBlock, unit0ListHeader.GetNumOfDiUnitsInEachDiBlock(), dbNodeUnit0ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumOfLayerToWhichThisDIUnitApplies, unit0ListHeader.GetNumOfLayerToWhichThisDiUnitApplies(), dbNodeUnit0ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DIUnitSeqNumInDIBlock, unit0ListHeader.GetDiUnitSeqNumInDiBlock(), dbNodeUnit0ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_ContinuationFlag, unit0ListHeader.GetContinuationFlag(), dbNodeUnit0ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumOfDIBytesInUseInThisDIUnit, unit0ListHeader.GetNumOfDiBytesInUseInThisDiUnit(), dbNodeUnit0ListHeader);

                // DISCInformationData is appended only after every ListHeader child has been
                // written, and before its own twelve fields are checked.
                DbNode dbNodeUnit0DiscInformationData = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_DISCInformationData), dbNodeDiscInformationUnit0);

                DiscInformationData unit0DiscInformationData = discInformationUnit0.GetDiscInformationData();
                // Twelve fields are required for unit 0. A rejection here leaves an empty
                // DISCInformationData behind a complete ListHeader.
                if ((null == unit0DiscInformationData.GetDiscTypeIdentifier()) ||
                    (null == unit0DiscInformationData.GetDiscSize()) ||
                    (null == unit0DiscInformationData.GetDiscClass()) ||
                    (null == unit0DiscInformationData.GetDiscVersion())
                    || (null == unit0DiscInformationData.GetDiscStructureNumOfRecLayer())
                    || (null == unit0DiscInformationData.GetDiscStructureTypeOfRecLayer())
                    || (null == unit0DiscInformationData.GetChannelBitLength())
                    || (null == unit0DiscInformationData.GetPpPolarityFlagBits())
                    || (null == unit0DiscInformationData.GetBcaDescriptor())
                    || (null == unit0DiscInformationData.GetMaxTransRateOfApp())
                    || (null == unit0DiscInformationData.GetTimeStamp())
                    || (null == unit0DiscInformationData.GetDataZoneAllocAun()))
                {
                    return false;
                }

                // The disc type identifier is written as text and the remaining fields as values,
                // in the order below rather than the order of the check.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscTypeIdentifier, unit0DiscInformationData.GetDiscTypeIdentifier(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscSize, unit0DiscInformationData.GetDiscSize(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscClass, unit0DiscInformationData.GetDiscClass(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscVersion, unit0DiscInformationData.GetDiscVersion(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscStructure_NumOfRecLayer, unit0DiscInformationData.GetDiscStructureNumOfRecLayer(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscStructure_TypeOfRecLayer, unit0DiscInformationData.GetDiscStructureTypeOfRecLayer(), dbNodeUnit0DiscInformationData);
                // The DVD and CD hybrid values are not in the null check above and are written
                // without one.
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DVDHybrid, unit0DiscInformationData.GetDVDHybrid(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_CDHybrid, unit0DiscInformationData.GetCDHybrid(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_ChannelBitLength, unit0DiscInformationData.GetChannelBitLength(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_PPPolarityFlagBits, unit0DiscInformationData.GetPpPolarityFlagBits(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_BCADescriptor, unit0DiscInformationData.GetBcaDescriptor(), dbNodeUnit0DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_MaxTransRateOfAPP, unit0DiscInformationData.GetMaxTransRateOfApp(), dbNodeUnit0DiscInformationData);
                // Unit 0 writes the data zone AUN under the FirstAUN tag. Unit 1 writes the same
                // getter's value under LastAUN.
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DataZoneAlloc_FirstAUN, unit0DiscInformationData.GetDataZoneAllocAun(), dbNodeUnit0DiscInformationData);
                // TimeStamp is the last child of DISCInformationData and comes after the AUN,
                // although the check above tests it before the AUN.
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_TimeStamp, unit0DiscInformationData.GetTimeStamp(), dbNodeUnit0DiscInformationData);

                DiscInformationUnit discInformationUnit1 = picDiInfo.GetDiscInformationUnit1();
                // DiscInformationUnit1 is optional. When it is present, its header and data fields
                // need the same values as unit 0, except for the number of recorded layers.
                if (null != discInformationUnit1)
                {
                // Unlike unit 0, both parts of unit 1 are checked before DiscInformationUnit1 is
                // appended, so this rejection adds nothing for unit 1.
                if ((null == discInformationUnit1.GetListHeader()) ||
                    (null == discInformationUnit1.GetDiscInformationData()))
                {
                    return false;
                }
                //DiscInformationUnit1要素
                DbNode dbNodeDiscInformationUnit1 = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_DiscInformationUnit1), dbNodePicDiInfo);
                // Unit 1 uses the same ListHeader tag and the same child layout as unit 0, placed
                // under its own DiscInformationUnit1 element.
                DbNode dbNodeUnit1ListHeader = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_ListHeader), dbNodeDiscInformationUnit1);


                ListHeader unit1ListHeader = discInformationUnit1.GetListHeader();
                // The seven header values are required exactly as for unit 0. By this point
                // DiscInformationUnit1 and an empty ListHeader have already been appended, so a
                // null here leaves them behind.
                if ((null==unit1ListHeader.GetDiscInformationIdentifier())||
                    (null==unit1ListHeader.GetDiFormat())||
                    (null==unit1ListHeader.GetNumOfDiUnitsInEachDiBlock()) ||
                    (null==unit1ListHeader.GetNumOfLayerToWhichThisDiUnitApplies())||
                    (null == unit1ListHeader.GetDiUnitSeqNumInDiBlock()) ||
                    (null == unit1ListHeader.GetContinuationFlag())||
                    (null ==unit1ListHeader.GetNumOfDiBytesInUseInThisDiUnit()))
                {
                    return false;
                }
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscInformationIdentifier, unit1ListHeader.GetDiscInformationIdentifier(), dbNodeUnit1ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DIFormat, unit1ListHeader.GetDiFormat(), dbNodeUnit1ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumOfDIUnitsInEachDIBlock, unit1ListHeader.GetNumOfDiUnitsInEachDiBlock(), dbNodeUnit1ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumOfLayerToWhichThisDIUnitApplies, unit1ListHeader.GetNumOfLayerToWhichThisDiUnitApplies(), dbNodeUnit1ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DIUnitSeqNumInDIBlock, unit1ListHeader.GetDiUnitSeqNumInDiBlock(), dbNodeUnit1ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_ContinuationFlag, unit1ListHeader.GetContinuationFlag(), dbNodeUnit1ListHeader);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumOfDIBytesInUseInThisDIUnit, unit1ListHeader.GetNumOfDiBytesInUseInThisDiUnit(), dbNodeUnit1ListHeader);

                // Unit 1's DISCInformationData is appended before its fields are checked, so a
                // missing field leaves it empty under a complete ListHeader.
                DbNode dbNodeUnit1DiscInformationData = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_DISCInformationData), dbNodeDiscInformationUnit1);

                DiscInformationData unit1DiscInformationData = discInformationUnit1.GetDiscInformationData();
                // NumOfRecLayer is left out of this check because unit 1 writes it only when its
                // flag is set.
                if ((null == unit1DiscInformationData.GetDiscTypeIdentifier()) ||
                    (null == unit1DiscInformationData.GetDiscSize()) ||
                    (null == unit1DiscInformationData.GetDiscClass()) ||
                    (null == unit1DiscInformationData.GetDiscVersion())
                    || (null == unit1DiscInformationData.GetDiscStructureTypeOfRecLayer())
                    || (null == unit1DiscInformationData.GetChannelBitLength())
                    || (null == unit1DiscInformationData.GetPpPolarityFlagBits())
                    || (null == unit1DiscInformationData.GetBcaDescriptor())
                    || (null == unit1DiscInformationData.GetMaxTransRateOfApp())
                    || (null == unit1DiscInformationData.GetTimeStamp())
                    || (null == unit1DiscInformationData.GetDataZoneAllocAun()))
                {
                    // Eleven fields are required here, one fewer than for unit 0. A null in any of
                    // them ends the call with the empty data element in place.
                    return false;
                }

                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscTypeIdentifier, unit1DiscInformationData.GetDiscTypeIdentifier(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscSize, unit1DiscInformationData.GetDiscSize(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscClass, unit1DiscInformationData.GetDiscClass(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscVersion, unit1DiscInformationData.GetDiscVersion(), dbNodeUnit1DiscInformationData);
                // The recorded-layer count is written for unit 1 only when its flag is set. Unit 0
                // always writes it.
                if (unit1DiscInformationData.IsDiscStructureNumOfRecLayerFlg())
                {
                    // When written, the layer count sits between DiscVersion and TypeOfRecLayer,
                    // which is the same position it has under unit 0. When the flag is clear, its
                    // getter is not called at all.
                    access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscStructure_NumOfRecLayer, unit1DiscInformationData.GetDiscStructureNumOfRecLayer(), dbNodeUnit1DiscInformationData);
                }
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DiscStructure_TypeOfRecLayer, unit1DiscInformationData.GetDiscStructureTypeOfRecLayer(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DVDHybrid, unit1DiscInformationData.GetDVDHybrid(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_CDHybrid, unit1DiscInformationData.GetCDHybrid(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_ChannelBitLength, unit1DiscInformationData.GetChannelBitLength(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_PPPolarityFlagBits, unit1DiscInformationData.GetPpPolarityFlagBits(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_BCADescriptor, unit1DiscInformationData.GetBcaDescriptor(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_MaxTransRateOfAPP, unit1DiscInformationData.GetMaxTransRateOfApp(), dbNodeUnit1DiscInformationData);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DataZoneAlloc_LastAUN, unit1DiscInformationData.GetDataZoneAllocAun(), dbNodeUnit1DiscInformationData);
                // As for unit 0, TimeStamp closes DISCInformationData for unit 1.
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_TimeStamp, unit1DiscInformationData.GetTimeStamp(), dbNodeUnit1DiscInformationData);
                }

                //EmergencyBreak要素
                EmergencyBreak emergencyBreak = picDiInfo.GetEmergencyBreak();
                // EmergencyBreak is required whenever PIC_DI_Info is present. The else branch
                // rejects the call.
                if (null != emergencyBreak)
                {
                    

                    // EmergencyBreak is appended after the disc information units and before its
                    // header is examined. A missing header therefore leaves an empty
                    // EmergencyBreak in the tree.
                    DbNode dbNodeEmergencyBreak = access.AddElement(
                       access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_EmergencyBreak), dbNodePicDiInfo);
                    EbHeader ebHeader = emergencyBreak.GetEbHeader();
                    // The EB header is required. A missing header or any null header field returns
                    // false.
                    if (null != ebHeader)
                    {
                        // EBHeader is appended before its five fields are checked, so a null field
                        // leaves an empty EBHeader under EmergencyBreak.
                        DbNode dbNodeEBHeader = access.AddElement(
                            access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_EBHeader), dbNodeEmergencyBreak);

                        //EbHeader要素
                        if (
                            (null == ebHeader.GetIdentifier()) ||
                            (null == ebHeader.GetVersion()) ||
                            (null == ebHeader.GetReserved1()) ||
                            (null == ebHeader.GetListLength()) ||
                            (null == ebHeader.GetReserved2())
                            )
                        {
                            return false;
                        }

                        // Identifier is written as text, and the other four header fields as
                        // values, in the same order as the check.
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_Identifier, ebHeader.GetIdentifier(), dbNodeEBHeader);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_Version, ebHeader.GetVersion(), dbNodeEBHeader);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_Reserved1, ebHeader.GetReserved1(), dbNodeEBHeader);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_ListLength, ebHeader.GetListLength(), dbNodeEBHeader);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_Reserved2, ebHeader.GetReserved2(), dbNodeEBHeader);
                    }
                    else
                    {
                        return false;
                    }


                    //EbData要素
                    System.Collections.ArrayList listEbData = emergencyBreak.GetEbData();
                    // Each EbData becomes its own EBData element. An empty list writes none, and
                    // the footer still follows.
                    foreach (EbData ebData in listEbData)
                    {
                        // Each entry's EBData element is appended before the entry is checked. A
                        // bad entry therefore leaves an empty EBData and ends the call, so later
                        // entries are never written. A null list from GetEbData, or an item that
                        // is not an EbData, throws instead of returning false.
                        DbNode dbNodeEBData = access.AddElement(
                            access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_EBData), dbNodeEmergencyBreak);
                        // The Field attribute must be flagged as set, not only the child values.
                        // Otherwise the entry is rejected.
                        if (
                            (null == ebData.GetDriveManufacturerID()) ||
                            (null == ebData.GetDriveModel()) ||
                            (null == ebData.GetFirmwareVersion()) ||
                            (null == ebData.GetDriveManufacturerActions()) ||
                            (false == ebData.IsFieldFlg())
                        )
                        {
                            return false;
                        }


                        // The four child values are written in check order. The Field attribute is
                        // set afterwards on the same EBData node.
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DriveManufacturerID, ebData.GetDriveManufacturerID(), dbNodeEBData);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DriveModel, ebData.GetDriveModel(), dbNodeEBData);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_FirmwareVersion, ebData.GetFirmwareVersion(), dbNodeEBData);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_DriveManufacturerActions, ebData.GetDriveManufacturerActions(), dbNodeEBData);
                        // Field is written as an attribute of EBData rather than as a child
                        // element.
                        dbNodeEBData.SetAttributeValue(IGDefinitionXMLSchemaDefinition.ATTR_Field, ebData.GetField(), null);
                    }

                    //EbFooter要素

                    access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_EBFooter, emergencyBreak.GetEbFooter(), dbNodeEmergencyBreak);
                }
                else
                {
                    return false;
                }


                //CPSSector要素
                CpsSector cpsSector0 = picDiInfo.GetCpsSector();

                // The CPS sector was already tested for null at the start of the section, so only
                // its two values are checked here. CPSSector is appended after EmergencyBreak and
                // is the last child of PIC_DI_Info. A rejection leaves it empty.
                DbNode dbNodeCPSSector = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_CPSSector), dbNodePicDiInfo);
                // Both RMF and RomMarkIV are required for the CPS sector under PIC_DI_Info.
                if ((null == cpsSector0.GetRomMarkIV())||(null == cpsSector0.GetRMF()))
                {
                    return false;
                }
                // RMF is written before RomMarkIV, which is the reverse of the check order.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_RMF, cpsSector0.GetRMF(), dbNodeCPSSector);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_RomMarkIV, cpsSector0.GetRomMarkIV(), dbNodeCPSSector);
            }


            //PAC要素
            PAC pac = igDefinition.GetPAC();
            // PAC is optional. When it is present, its scalar fields and PACUnknownRules are
            // required.
            if (null != pac)
                {
                // PAC is appended under the root after any PIC_DI_Info and before its ten scalar
                // fields are checked, so a rejection leaves an empty PAC in the tree.
                DbNode dbNodePAC = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_PAC), dbNodeIGDefinition);
                if (
                    (null == pac.GetPAC_ID()) || (null == pac.GetPACformat()) || (null == pac.GetPACUpdateCount()) ||
                    (null == pac.GetUnknownPacEntireDiscFlags()) ||
                    (null == pac.GetNumberOfSegments()) || (null == pac.GetKnownPacEntireDiscFlags()) ||
                    (null == pac.GetStatusBitsInfo1Pac1L0()) || (null == pac.GetStatusBitsInfo1Pac1L1()) ||
                    (null == pac.GetStatusBitsInfo2Pac2L0()) || (null == pac.GetStatusBitsInfo2Pac2L1()))
                {
                    return false;
                }
                // Only these three scalars come before PACUnknownRules. The other checked PAC
                // fields are written later, around the segment list.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_PAC_ID, pac.GetPAC_ID(), dbNodePAC);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_PACformat, pac.GetPACformat(), dbNodePAC);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_PACUpdateCount, pac.GetPACUpdateCount(), dbNodePAC);

                PACUnknownRules pacUnknownRules = pac.GetPACUnknownRules();
                // A PAC without unknown-PAC rules is rejected by the else branch below.
                if (null != pacUnknownRules)
                    {
                    // PACUnknownRules is appended before its twenty-four rule values are checked.
                    DbNode dbNodePACUnknownRules = access.AddElement(
                       access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_PACUnknownRules), dbNodePAC);
                    //PACUnknownRules要素
                    if ((null == pacUnknownRules.GetPacCluster_R()) || (null == pacUnknownRules.GetPacCluster_W()) ||
                    (null == pacUnknownRules.GetDataZone_R()) || (null == pacUnknownRules.GetDataZone_W()) ||
                    (null == pacUnknownRules.GetControlDataZones_R()) || (null == pacUnknownRules.GetControlDataZones_W()) ||
                    (null == pacUnknownRules.GetUnused_W()) || (null == pacUnknownRules.GetInfo1_2_3_4Reserved0_W()) ||
                    (null == pacUnknownRules.GetInfo1Reserved1_R()) || (null == pacUnknownRules.GetInfo1Reserved1_W()) || (null == pacUnknownRules.GetInfo1Reserved2_R()) || (null == pacUnknownRules.GetInfo1Reserved2_W()) || (null == pacUnknownRules.GetInfo1Reserved3_R()) || (null == pacUnknownRules.GetInfo1Reserved3_W()) || (null == pacUnknownRules.GetInfo1Reserved4_R()) || (null == pacUnknownRules.GetInfo1Reserved4_W()) ||

                    (null == pacUnknownRules.GetInfo2Reserved5_R()) || (null == pacUnknownRules.GetInfo2Reserved5_W()) || (null == pacUnknownRules.GetInfo2Reserved6_R()) || (null == pacUnknownRules.GetInfo2Reserved6_W()) || (null == pacUnknownRules.GetInfo2Reserved7_R()) || (null == pacUnknownRules.GetInfo2Reserved7_W()) || (null == pacUnknownRules.GetInfo2Reserved8_R()) || (null == pacUnknownRules.GetInfo2Reserved8_W()) 
                    )
                    {
                        // A null in any of the twenty-four values leaves PACUnknownRules empty and
                        // rejects the call. No segments or later PAC fields are written.
                        return false;
                    }


                        // Every rule value is written as text, in the same order as the check: the
                        // three area pairs as R then W, Unused_W, the shared reserved-0 entry,
                        // then INFO1 reserved 1 to 4.
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_PACCluster_R, pacUnknownRules.GetPacCluster_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_PACCluster_W, pacUnknownRules.GetPacCluster_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DataZone_R, pacUnknownRules.GetDataZone_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DataZone_W, pacUnknownRules.GetDataZone_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_ControlDataZones_R, pacUnknownRules.GetControlDataZones_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_ControlDataZones_W, pacUnknownRules.GetControlDataZones_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_Unused_W, pacUnknownRules.GetUnused_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1_2_3_4Reserved0_W, pacUnknownRules.GetInfo1_2_3_4Reserved0_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved1_R, pacUnknownRules.GetInfo1Reserved1_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved1_W, pacUnknownRules.GetInfo1Reserved1_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved2_R, pacUnknownRules.GetInfo1Reserved2_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved2_W, pacUnknownRules.GetInfo1Reserved2_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved3_R, pacUnknownRules.GetInfo1Reserved3_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved3_W, pacUnknownRules.GetInfo1Reserved3_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved4_R, pacUnknownRules.GetInfo1Reserved4_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO1Reserved4_W, pacUnknownRules.GetInfo1Reserved4_W(), dbNodePACUnknownRules);

                        // The INFO2 reserved 5 to 8 pairs follow, each as R then W, and they close
                        // PACUnknownRules.
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved5_R, pacUnknownRules.GetInfo2Reserved5_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved5_W, pacUnknownRules.GetInfo2Reserved5_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved6_R, pacUnknownRules.GetInfo2Reserved6_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved6_W, pacUnknownRules.GetInfo2Reserved6_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved7_R, pacUnknownRules.GetInfo2Reserved7_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved7_W, pacUnknownRules.GetInfo2Reserved7_W(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved8_R, pacUnknownRules.GetInfo2Reserved8_R(), dbNodePACUnknownRules);
                        access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_INFO2Reserved8_W, pacUnknownRules.GetInfo2Reserved8_W(), dbNodePACUnknownRules);

                    
                }
                else {
                    return false;
                }
                        // These two values come after PACUnknownRules and before the segments,
                        // even though they belong to the PAC itself.
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_UnknownPACEntire_Disc_Flags, pac.GetUnknownPacEntireDiscFlags(), dbNodePAC);
                        // The segment count is written from its own getter. It is not compared
                        // with the number of entries in the segment list.
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_NumberOfSegments, pac.GetNumberOfSegments(), dbNodePAC);

                // A null list throws when the loop starts instead of returning false. Items are
                // cast to Segment as the loop reads them, and an item of another type throws
                // InvalidCastException.
                System.Collections.ArrayList listSegment = pac.GetSegmentList();

                // Each segment needs both PSNs and a set number flag. An empty list writes no
                // Segment elements.
                foreach (Segment s in listSegment)
                {
                    // Each Segment is appended before its values are checked, so a bad entry
                    // leaves an empty Segment and stops both the loop and the call.
                    DbNode dbNodeSegment = access.AddElement(
                        access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_Segment), dbNodePAC);
                    if ((null == s.GetFirstPSN()) || (null == s.GetLastPSN()) || (false == s.IsNumberFlg()))
                    {
                        return false;
                    }
                    // FirstPSN comes before LastPSN inside each Segment, and the Number attribute
                    // is set after both.
                    access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_FirstPSN, s.GetFirstPSN(), dbNodeSegment);
                    access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_LastPSN, s.GetLastPSN(), dbNodeSegment);
                    // The segment number is written as an attribute of Segment.
                    dbNodeSegment.SetAttributeValue(IGDefinitionXMLSchemaDefinition.ATTR_Number, s.GetNumber(), null);
                }
                        // The known-PAC flags and status bits follow the segments. The status bits
                        // go L0 INFO1, L0 INFO2, then L1 INFO1, L1 INFO2, which differs from the
                        // order in the check above.
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_KnownPACEntire_Disc_Flags, pac.GetKnownPacEntireDiscFlags(), dbNodePAC);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_StatusBits_INFO1_PAC1_L0, pac.GetStatusBitsInfo1Pac1L0(), dbNodePAC);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_StatusBits_INFO2_PAC2_L0, pac.GetStatusBitsInfo2Pac2L0(), dbNodePAC);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_StatusBits_INFO1_PAC1_L1, pac.GetStatusBitsInfo1Pac1L1(), dbNodePAC);
                        access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_StatusBits_INFO2_PAC2_L1, pac.GetStatusBitsInfo2Pac2L1(), dbNodePAC);
                    }
            


            //InputFilename要素
            DbNode dbNodeInputFilename = access.AddElement(
                access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_InputFilename), dbNodeIGDefinition);
            // The top-level check already guarantees that InputFilename is not null. Its element
            // has already been appended when its two required values are tested, so a rejection
            // leaves it empty.
            InputFilename inputFilename = igDefinition.GetInputFilename();
            // The layer 0 image and PIC info mux file are required. The layer 1 image and FS
            // descriptor file are written only when present.
            if ((null == inputFilename.GetMdcL0Image())||(null == inputFilename.GetPicInfoMux()))
            {
                return false;
            }
            // The children go in this order: layer 0 image, optional layer 1 image, PIC info mux,
            // file address map, optional FS descriptor file.
            access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_MDC_L0_IMAGE, inputFilename.GetMdcL0Image(), dbNodeInputFilename);

            if (null != inputFilename.GetMdcL1Image())
            {
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_MDC_L1_IMAGE, inputFilename.GetMdcL1Image(), dbNodeInputFilename);
            }
            access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_PIC_Info_mux, inputFilename.GetPicInfoMux(), dbNodeInputFilename);
            // The file address map is not null-checked and is written unconditionally.
            access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_file_add_map, inputFilename.GetFileAddrMap(), dbNodeInputFilename);
            
            if ((null != inputFilename.GetFSDescriptorFile()))
            {
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_FSDescriptorFile, inputFilename.GetFSDescriptorFile(), dbNodeInputFilename);
            }
            // OutputDirectoryname is a child of the root, not of InputFilename.
            access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_OutputDirectoryname, igDefinition.GetOutputDirectoryname(), dbNodeIGDefinition);

            // BD9Info follows OutputDirectoryname under the root and comes before CP_Info and
            // CMF_Info.
            Bd9Info bd9Info = igDefinition.GetBd9Info();
            // BD9Info is optional. When it is present, every listed field, including its own CPS
            // sector, is required.
            if (null!=bd9Info)
            {
                // The BD9Info element is appended before its eleven fields are checked, so a
                // rejection leaves it empty and ends the call before CP_Info and CMF_Info.
                DbNode dbNodeBD9Info = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_BD9Info), dbNodeIGDefinition);

                if (
                    (null == bd9Info.GetVersion()) ||
                    (null == bd9Info.GetDiscCategory()) ||
                    (null == bd9Info.GetMaxTransferRate()) ||
                    (null == bd9Info.GetDiscSize()) ||
                    (null == bd9Info.GetTypeOfRecordedLayer()) ||
                    (null == bd9Info.GetTrackPath()) ||
                    (null == bd9Info.GetDiscType()) ||
                    (null == bd9Info.GetChannelBitLength()) ||
                    (null == bd9Info.GetFirstPhysicalSectorNumber()) ||
                    (null == bd9Info.GetCpsSector())||
                    (null == bd9Info.GetBcaFlag())
                    )
                {
                    return false;
                }


                // Unlike the disc information fields under PIC_DI_Info, every BD9Info value is
                // written through AddTextElement.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_Version, bd9Info.GetVersion(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscCategory, bd9Info.GetDiscCategory(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_MaxTransferRate, bd9Info.GetMaxTransferRate(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscSize, bd9Info.GetDiscSize(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_TypeOfRecordedLayer, bd9Info.GetTypeOfRecordedLayer(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_TrackPath, bd9Info.GetTrackPath(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_DiscType, bd9Info.GetDiscType(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_ChannelBitLength, bd9Info.GetChannelBitLength(), dbNodeBD9Info);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_FirstPhysicalSectorNumber, bd9Info.GetFirstPhysicalSectorNumber(), dbNodeBD9Info);
                // BCAFlag is written after FirstPhysicalSectorNumber, and the CPS sector goes
                // last.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_BCAFlag, bd9Info.GetBcaFlag(), dbNodeBD9Info);

                // This cannot be null, because GetCpsSector was part of the BD9Info check above.
                CpsSector cpsSector = bd9Info.GetCpsSector();
                // This CPS sector belongs to BD9Info and is separate from the one under
                // PIC_DI_Info.
                DbNode dbNodeCPSSector = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_CPSSector), dbNodeBD9Info);
                // The CPSSector child is already appended, so a missing RMF or RomMarkIV leaves it
                // empty inside BD9Info.
                if ((null == cpsSector.GetRomMarkIV()) || (null == cpsSector.GetRMF()))
                {
                    return false;
                }
                // RMF is written before RomMarkIV, in the same order as for the CPS sector under
                // PIC_DI_Info.
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_RMF, cpsSector.GetRMF(), dbNodeCPSSector);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_RomMarkIV, cpsSector.GetRomMarkIV(), dbNodeCPSSector);

            }

            CpInfo cpInfo = igDefinition.GetCpInfo();
            // CP_Info is optional. Its fields are checked before its element is created, so a
            // rejected CP_Info adds no element.
            if (null != cpInfo)
            {
                // All five CP_Info values are required. They are later written as text in this
                // same order.
                if (
                    (null == cpInfo.GetVersion()) ||
                    (null == cpInfo.GetLayerType()) ||
                    (null == cpInfo.GetBcaFlag()) ||
                    (null == cpInfo.GetCpMode())||
                    (null == cpInfo.GetRegion())
                    )
                {
                    return false;
                }
                
                DbNode dbNodeCPINFO = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_CP_Info), dbNodeIGDefinition);

                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_Version, cpInfo.GetVersion(), dbNodeCPINFO);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_Layer_Type, cpInfo.GetLayerType(), dbNodeCPINFO);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_BCA_Flag, cpInfo.GetBcaFlag(), dbNodeCPINFO);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_CP_Mode, cpInfo.GetCpMode(), dbNodeCPINFO);
                access.AddTextElement(IGDefinitionXMLSchemaDefinition.TAG_Region, cpInfo.GetRegion(), dbNodeCPINFO);
                // ret is set true again further down, so this assignment does not decide the
                // result by itself.
                ret = true;
            }

            // The top-level check already required a CmfInfo, so this section examines its four
            // set flags.
            CmfInfo cmfInfo = igDefinition.GetCmfInfo();
            if (null != cmfInfo) 
            {
                // All four CMF values must be flagged as set. Their values are written without a
                // null check.
                if (
                    (false == cmfInfo.IsBDRomCmfFlg()) ||
                    (false == cmfInfo.IsSonyCmfFlg()) ||
                    (false == cmfInfo.IsBdpFlg()) ||
                    (false == cmfInfo.IsSkFlg())
                    )
                {
                    return false;
                }
                 

                // CMF_Info is created only after the flag check, so a rejection here adds no
                // element.
                DbNode dbNodeCMFINFO = access.AddElement(
                    access.CreateElement(IGDefinitionXMLSchemaDefinition.TAG_CMF_Info), dbNodeIGDefinition);



                // The values are written in the same order as the flags are tested. Only the flags
                // are checked, so each getter's value is passed through as returned.
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_BDROM_CMF, cmfInfo.GetBDRomCmf(), dbNodeCMFINFO);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_SONY_CMF, cmfInfo.GetSonyCmf(), dbNodeCMFINFO);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_BDP, cmfInfo.GetBdp(), dbNodeCMFINFO);
                access.AddValueElement(IGDefinitionXMLSchemaDefinition.TAG_SK, cmfInfo.GetSk(), dbNodeCMFINFO);
                // Like the assignment in CP_Info, this is overwritten by the assignment just
                // below.
                ret = true;
            }
            else
            {
                return false;
            }

            // This is reached only when every section above has passed its checks, so the tree
            // then holds the root and every supplied section.
            ret = true;
            }

            // This is false when an IGDefinition element already existed, and true only when the
            // tree was fully built.
            return ret;
        }

        /// <summary>
        /// ファイルに記録型設計情報を出力する
        /// </summary>
        /// <param name="filePath">記録型設計情報のファイル名</param>
        /// <returns></returns>
        public bool WriteIGDefinition(string filePath)
        {
            bool ret = false;

            // Saves the accessor's tree as it stands: without an IGDefinition root if
            // AddIGDefinition never built one, or with whatever sections were appended before a
            // false return. The result of SaveXml is returned unchanged.
            ret=this.access.SaveXml(filePath);

            return ret;
        }
    }
}
