/*
 * Builds an FSDescriptor XML document in memory through one BdAuthoringAccessXml instance, then
 * saves it with WriteFsDescriptor. AddFsDescriptor creates the root element and must run before
 * the other Add methods. InsertBaseNode attaches every top-level section under that root and
 * yields null when the root is missing. Each Add method checks the required values and flags of
 * its input object. It then finds or creates its section, placing a new section among the existing
 * ones by the fixed name list in InsertBaseNode. Every Add method returns false on rejected input,
 * on an already existing single section, or on any exception, which its empty catch swallows.
 */
namespace QuareTor.Xml.MuxMaker {
    using System;
    using System.Collections;

    using QuareTor.Xml;

    /// <summary>
    /// The DOM lives in the access field for the whole lifetime of the writer, so all Add calls
    /// accumulate into one document. No method here resets it short of Dispose, which also drops
    /// access.
    /// </summary>
    public class FSDescriptorWriter {
        //--------------------------------------------------------------------------------
        //    Constructor, destructor
        //--------------------------------------------------------------------------------
        public FSDescriptorWriter() {
            // The access object is created here and replaced by nothing but null, so every Add
            // call and WriteFsDescriptor work on the same document.
            access = new BdAuthoringAccessXml();
        }

        /// <summary>
        /// This is not an IDisposable implementation, so it runs only when called explicitly.
        /// Afterwards access is null: the Add methods hit a NullReferenceException that their catch
        /// turns into false, WriteFsDescriptor throws it to the caller, and a repeated Dispose does
        /// nothing.
        /// </summary>
        public void Dispose() {
            if (access != null) {
                access.ClearDom();
                access = null;
            }
        }

        //--------------------------------------------------------------------------------
        //    Add method
        //--------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------
        //    Function: Add FS descriptor
        //    Input   : An instance of FSDescriptor class
        //    Return  : True/false
        //--------------------------------------------------------------------------------
        public bool AddFsDescriptor(FsDescriptor fsDescriptor) {
            bool result = false;

            try {
                // A missing version rejects the call before any change to the document, since
                // Version is the one attribute the root always carries.
                if (fsDescriptor.GetVersion() == null) {
                    return false;
                }

                // Add xsi namespace
                access.AddNamespaceInfo("xsi", "http://www.w3.org/2001/XMLSchema-instance");

                // Prepare XmlInfo
                XmlInfo xmlInfo = new XmlInfo();
                // Elements are namespace-qualified and attributes are not, with no namespace URI
                // or prefix set here. This setup and the xsi registration above run on every call,
                // even when the root already exists and the call ends with false.
                xmlInfo.isQualifiedAttribute = false;
                xmlInfo.isQualifiedElement = true;
                xmlInfo.xmlNamespaceInfo.xmlNamespaceURI = null;
                xmlInfo.xmlNamespaceInfo.xmlPrefix = null;
                access.SetXmlInfo(xmlInfo);

                // The root is created only once. A second AddFsDescriptor call leaves the first
                // root's Version, schema location and date untouched and returns false.
                DbNode element = access.SearchElement(
                    null, // parent
                    "FSDescriptor", // name
                    null,
                    null,
                    null, // attName
                    true
                );
                if (element == null) {
                    DbNode newNode = access.CreateElement("FSDescriptor");
                    // A null parent adds the element at document level, making it the root that
                    // InsertBaseNode and the path searches later find as FSDescriptor.
                    element = access.AddElement(newNode, null);

                    // Version
                    element.SetAttributeText("Version", fsDescriptor.GetVersion());

                    // NameSpace_Declare
                    access.SetNamespaceDeclare(element);
                    // SchemaLocation
                    access.SetSchemaLocation(fsDescriptor.GetSchemaLocation(), element);
                    // Common_date_time
                    if (fsDescriptor.IsCommonDateTimeFlg()) {
                        // The "s" format gives the sortable form yyyy-MM-ddTHH:mm:ss, with no
                        // fractional seconds or offset. This element is appended straight under
                        // the root rather than through InsertBaseNode, yet its name is in
                        // InsertBaseNode's list, so later sections use it as a placement anchor.
                        access.AddTextElement("Common_date_time", fsDescriptor.GetCommonDateTime().ToString("s"), element);
                    }

                    // True only when this call created the root.
                    result = true;
                }
            } catch {
            }

            return result;
        }

        //--------------------------------------------------------------------------------
        //    Function: Add ForBDCMFCreator
        //    Input   : An instance of ForBDCMFCreator class
        //    Return  : True/false
        //--------------------------------------------------------------------------------
        public bool AddForBDCMFCreator(ForBDCMFCreator forBDCMFCreator) {
            bool result = false;
            ApplicationInfo appInfo;

            try {
                // The section is single: when ForBDCMFCreator already exists, nothing is added and
                // the call returns false.
                if (access.SearchElement(
                    null, // parent
                    "ForBDCMFCreator", // name
                    null,
                    null,
                    null, // attName
                    false
                ) == null) {
                    DbNode newNode = InsertBaseNode("ForBDCMFCreator");

                    // Application_Info
                    appInfo = forBDCMFCreator.GetApplicationInfo();
                    // ApplicationInfo and each of its three children are optional. A null
                    // application info still leaves an empty ForBDCMFCreator section and a true
                    // result.
                    if (appInfo != null) {
                        DbNode element = access.CreateElement("ApplicationInfo");
                        access.AddElement(element, newNode);
                        if (appInfo.GetSoftware() != null) {
                            access.AddTextElement("Software", appInfo.GetSoftware(), element);
                        }
                        if (appInfo.GetVersion() != null) {
                            access.AddTextElement("Version", appInfo.GetVersion(), element);
                        }
                        if (appInfo.GetNote() != null) {
                            access.AddTextElement("Note", appInfo.GetNote(), element);
                        }
                    }
                    result = true;
                }
            } catch {
            }

            return result;
        }

        //--------------------------------------------------------------------------------
        //    Function: Add volume
        //    Input   : An instance of Volume class
        //    Return  : True/false
        //--------------------------------------------------------------------------------
        public bool AddVolume(Volume volume) {
            bool result = false;

            try {
                // All seven identifiers are required. Any null one rejects the call before the
                // document is touched.
                if (volume.GetVolumeId() == null ||
                    volume.GetVolumeSetId() == null ||
                    volume.GetApplicationID() == null ||
                    volume.GetImplementationId() == null ||
                    volume.GetImplementationUse() == null ||
                    volume.GetLogicalVolumeId() == null ||
                    volume.GetFileSetId() == null
                ) {
                    return false;
                }

                // Volume is also single: a second call returns false without changing the values
                // already written.
                if (access.SearchElement(
                    null, // parent
                    "Volume", // name
                    null,
                    null,
                    null, // attName
                    false
                ) == null) {
                    DbNode newNode = InsertBaseNode("Volume");

                    // Volume_ID
                    access.AddTextElement("Volume_ID", volume.GetVolumeId(), newNode);
                    // Volume_Set_ID
                    access.AddTextElement("Volume_Set_ID", volume.GetVolumeSetId(), newNode);
                    // Application_ID
                    access.AddTextElement("Application_ID", volume.GetApplicationID(), newNode);
                    // Implementation_ID
                    access.AddTextElement("Implementation_ID", volume.GetImplementationId(), newNode);
                    // Implementation_Use
                    access.AddTextElement("Implementation_Use", volume.GetImplementationUse(), newNode);
                    // Logical_Volume_ID
                    access.AddTextElement("Logical_Volume_ID", volume.GetLogicalVolumeId(), newNode);
                    // File_Set_ID
                    access.AddTextElement("File_Set_ID", volume.GetFileSetId(), newNode);
                    result = true;
                }
            } catch {
            }

            return result;
        }

        //--------------------------------------------------------------------------------
        //    Function: Add directory
        //    Input   : An instance of Directory class
        //    Return  : True/false
        //--------------------------------------------------------------------------------
        public bool AddDirectory(Directory directory) {
            bool result = false;
            DbNode child, newNode, newNode1;

            try {
                // The directory's own File_ID flag is the only check made before nodes are added;
                // the entry checks come later, inside the loop.
                if (!directory.IsFileIdFlg()) {
                    return false;
                }

                // Logical_dir_struct is shared by all directories. It is created on the first call
                // and reused afterwards, and each call appends one new directory element, so
                // directories appear in call order.
                DbNode parent = access.SearchElement(
                    null, // parent
                    "Logical_dir_struct", // name
                    null,
                    null,
                    null, // attName
                    false
                );
                if (parent == null) {
                    parent = InsertBaseNode("Logical_dir_struct");
                }
                child = access.CreateElement("directory");
                newNode = access.AddElement(child, parent);

                // File_entry
                ArrayList fileEntry = directory.GetFileEntry();
                for (int index = 0; index < fileEntry.Count; index++) {
                    FileEntry entry = (FileEntry)fileEntry[index];
                    // An entry without a file name, an is_dir flag or a File_ID flag ends the call
                    // with false. By then the directory element and the earlier entries are
                    // already in the document and stay there. For example, with three entries
                    // where the second lacks a name, the directory keeps one File_entry and gets
                    // no File_ID attribute.
                    if (entry.GetFileName() == null ||
                        !entry.IsisDirFlg() ||
                        !entry.IsFileIdFlg()
                    ) {
                        return false;
                    }

                    child = access.CreateElement("File_entry");
                    newNode1 = access.AddElement(child, newNode);
                    // filename
                    access.AddTextElement("Filename", entry.GetFileName(), newNode1);
                    // Sourcepath
                    if (entry.GetSourcePath() != null) {
                        access.AddTextElement("Sourcepath", entry.GetSourcePath(), newNode1);
                    }
                    // is_dir
                    access.AddValueElement("is_dir", entry.GetIsDir(), newNode1);
                    // TS_Intermediatefile_dir
                    if (entry.GetTsIntermediatefileDir() != null) {
                        access.AddTextElement("TS_Intermediatefile_dir", entry.GetTsIntermediatefileDir(), newNode1);
                    }
                    // File_attributes
                    if (entry.IsFileAttributesFlg()) {
                        // Mask becomes an attribute of the File_attributes element, and both
                        // depend on the single File_attributes flag.
                        DbNode tmp = access.AddValueElement("File_attributes", entry.GetFileAttributes(), newNode1);
                        tmp.SetAttributeValue("Mask", entry.GetMask(), null);
                    }
                    // File_ID
                    newNode1.SetAttributeValue("File_ID", entry.GetFileId(), null);
                }

                // The directory's File_ID attribute is set only after every entry has passed, so a
                // directory without it marks a call that stopped on a bad entry.
                newNode.SetAttributeValue("File_ID", directory.GetFileId(), null);
                result = true;
            } catch {
            }

            return result;
        }

        public bool AddSequenceUnit(SequenceUnit sequenceUnit) {
            bool result = false;

            try {
                DbNode child, newNode, idNode;

                // topFlg becomes false at the first item lacking a File_ID flag. The whole list is
                // checked before any node is written, so a rejected unit leaves the document
                // unchanged.
                bool topFlg = true;
                ArrayList sequenceFileId = sequenceUnit.GetSequenceFileId();
                for (int index = 0; index < sequenceFileId.Count; index++) {
                    SequenceFileId item = (SequenceFileId)sequenceFileId[index];
                    if (!item.IsFileIdFlg()) {
                        topFlg = false;
                        break;
                    }
                }
                // An empty list is rejected too; the loop alone would leave topFlg true for it.
                if (sequenceFileId.Count == 0 || !topFlg) {
                    return false;
                }

                // Sequence and interleaved units share one Physical_dir_struct section, created by
                // whichever of the two methods runs first. Each call appends its unit there, so
                // the units' order in the file follows call order.
                DbNode parent = access.SearchElement(
                    null, // parent
                    "Physical_dir_struct", // name
                    null,
                    null,
                    null, // attName
                    false
                );
                if (parent == null) {
                    parent = InsertBaseNode("Physical_dir_struct");
                }

                child = access.CreateElement("Sequence_unit");
                newNode = access.AddElement(child, parent);

                for (int index = 0; index < sequenceFileId.Count; index++) {
                    SequenceFileId item = (SequenceFileId)sequenceFileId[index];
                    idNode = access.AddValueElement("Sequence_File_ID", item.GetFileId(), newNode);
                    // Seq_ID is optional per file ID, while the File_ID value itself goes into the
                    // element text.
                    if (item.IsSeqIdFlg()) {
                        idNode.SetAttributeValue("Seq_ID", item.GetSeqId(), null);
                    }
                }

                // Group_ID
                if (sequenceUnit.IsGroupIdFlg()) {
                    newNode.SetAttributeValue("Group_ID", sequenceUnit.GetGroupId(), null);
                }

                // Type
                if (sequenceUnit.GetTypeAttribute() != null) {
                    // Type is skipped when null; Group_ID depends on its own flag instead.
                    newNode.SetAttributeValue("Type", sequenceUnit.GetTypeAttribute(), null);
                }

                result = true;
            } catch {
            }

            return result;
        }

        public bool AddInterleavedUnit(InterleavedUnit interleavedUnit) {
            bool result = false;

            try {
                DbNode child, newNode, idNode;

                bool topFlg = true;
                ArrayList interleavedFileId = interleavedUnit.GetInterleavedFileId();
                for (int index = 0; index < interleavedFileId.Count; index++) {
                    InterleavedFileId item = (InterleavedFileId)interleavedFileId[index];
                    if (!item.IsFileIdFlg()) {
                        topFlg = false;
                        break;
                    }
                }
                // At least two file IDs are required, so lists of zero or one are rejected. For
                // example, a single flagged ID passes the loop above but fails here.
                if (interleavedFileId.Count == 0 ||
                    interleavedFileId.Count < 2 ||
                    !topFlg
                ) {
                    return false;
                }

                DbNode parent = access.SearchElement(
                    null, // parent
                    "Physical_dir_struct", // name
                    null,
                    null,
                    null, // attName
                    false
                );
                if (parent == null) {
                    parent = InsertBaseNode("Physical_dir_struct");
                }

                child = access.CreateElement("Interleaved_unit");
                newNode = access.AddElement(child, parent);

                for (int index = 0; index < interleavedFileId.Count; index++) {
                    InterleavedFileId item = (InterleavedFileId)interleavedFileId[index];
                    idNode = access.AddValueElement("Interleaved_File_ID", item.GetFileId(), newNode);
                    if (item.IsSeqIdFlg()) {
                        idNode.SetAttributeValue("Seq_ID", item.GetSeqId(), null);
                    }
                }

                // Group_ID
                if (interleavedUnit.IsGroupIdFlg()) {
                    newNode.SetAttributeValue("Group_ID", interleavedUnit.GetGroupId(), null);
                }

                // Seamless_Angle_Change
                if (interleavedUnit.IsSeamlessAngleChangeFlg()) {
                    // Seamless_Angle_Change is optional and controlled by its own flag, like
                    // Group_ID.
                    newNode.SetAttributeValue("Seamless_Angle_Change", interleavedUnit.GetSeamlessAngleChange(), null);
                }

                result = true;
            } catch {
            }

            return result;
        }

        public bool AddSeamlessConnectionUnit(SeamlessConnectionUnit seamlessConnectionUnit) {
            bool result = false;

            try {
                DbNode child, newNode;

                bool topFlg = true;
                ArrayList previous = seamlessConnectionUnit.GetPrevious();
                for (int index = 0; index < previous.Count; index++) {
                    Previous item = (Previous)previous[index];
                    // Each Previous needs a File_ID flag and at least one current file ID. Any
                    // failure rejects the call before the document changes.
                    if (!item.IsFileIdFlg() ||
                        item.GetCurrentFileId().Count == 0
                    ) {
                        topFlg = false;
                        break;
                    }
                }
                if (previous.Count == 0 || !topFlg) {
                    return false;
                }

                // Unlike the directory and unit sections, this section is built only once. If it
                // already exists, the call returns false and the given items are not written.
                DbNode conUnit = access.SearchElementByXpath("FSDescriptor/Seamless_connection_unit", null);
                if (conUnit == null) {
                    conUnit = InsertBaseNode("Seamless_connection_unit");

                    // A null result means InsertBaseNode found no FSDescriptor root, so nothing is
                    // written and the call returns false.
                    if (conUnit != null) {
                        for (int index = 0; index < previous.Count; index++) {
                            Previous item = (Previous)previous[index];
                            child = access.CreateElement("Previous");
                            newNode = access.AddElement(child, conUnit);
                            // File_ID
                            newNode.SetAttributeValue("File_ID", item.GetFileId(), null);
                            // Current_File_ID
                            ArrayList currentFileId = item.GetCurrentFileId();
                            // The foreach casts each item to uint. An item of another boxed type
                            // throws InvalidCastException, which the catch turns into false after
                            // the earlier elements have already been added.
                            foreach (uint tmp in currentFileId) {
                                child = access.AddValueElement("Current_File_ID", tmp, newNode);
                            }
                        }
                        result = true;
                    }
                }
            } catch {
            }

            return result;
        }

        public bool AddLayerBreak(LayerBreak layerBreak) {
            bool result = false;

            try {
                DbNode child, newNode;

                // Layer_break is single; a repeat call returns false.
                if (access.SearchElement(
                    null, // parent
                    "Layer_break", // name
                    null,
                    null,
                    null, // attName
                    false
                ) == null) {
                    DbNode element = InsertBaseNode("Layer_break");

                    // The M2TSFile form needs all three flags and takes precedence. Otherwise
                    // break_before_File_ID is written when its flag is set. If neither applies,
                    // the Layer_break element stays empty and the call still returns true.
                    if (layerBreak.IsFileIdFlg() &&
                        layerBreak.IsStcIdFlg() &&
                        layerBreak.IsLayerBreakPtsFlg()
                    ) {
                        // M2TSFile
                        child = access.CreateElement("M2TSFile");
                        newNode = access.AddElement(child, element);
                        // FileID
                        access.AddValueElement("File_ID", layerBreak.GetFileId(), newNode);
                        // stc_id
                        access.AddValueElement("stc_id", layerBreak.GetStcId(), newNode);
                        // Layer_break_PTS
                        access.AddValueElement("Layer_break_PTS", layerBreak.GetLayerBreakPts(), newNode);
                        // Permission_scope
                        if (layerBreak.IsPermissionScopeFlg()) {
                            // Permission_scope is the only optional child of M2TSFile.
                            access.AddValueElement("Permission_scope", layerBreak.GetPermissionScope(), newNode);
                        }
                    } else if (layerBreak.IsBreakBeforeFileIdFlg()) {
                        // break_before_File_ID
                        access.AddValueElement("break_before_File_ID", layerBreak.GetBreakBeforeFileId(), element);
                    }

                    result = true;
                }
            } catch {
            }

            return result;
        }

        public bool AddLayerInfo(LayerInfo layerInfo) {
            bool result = false;

            try {
                // Without the Layer_max_size flag, the call is rejected before any search.
                if (!layerInfo.IsLayerMaxSizeFlg()) {
                    return false;
                }

                // The section is found by path under the root, and an existing Layer_Info makes
                // the call return false.
                DbNode element = access.SearchElementByXpath("FSDescriptor/Layer_Info", null);
                if (element == null) {
                    element = InsertBaseNode("Layer_Info");
                    access.AddValueElement("Layer_max_size", layerInfo.GetLayerMaxSize(), element);
                    result = true;
                }
            } catch {
            }

            return result;
        }

        public bool AddMetadataMirror(MetadataMirror metadataMirror) {
            bool result = false;

            try {
                // This follows the same pattern as AddLayerInfo: the mirror_before_File_ID flag is
                // required and the section is created only once.
                if (!metadataMirror.IsMirrorBeforeFileIdFlg()) {
                    return false;
                }

                DbNode element = access.SearchElementByXpath("FSDescriptor/Metadata_mirror", null);
                if (element == null) {
                    element = InsertBaseNode("Metadata_mirror");
                    access.AddValueElement("mirror_before_File_ID", metadataMirror.GetMirrorBeforeFileId(), element);
                    result = true;
                }
            } catch {
            }

            return result;
        }

        public bool AddFsOutputFilename(FsOutputFilename fsOutputFilename) {
            bool result = false;

            try {
                // The two names written last are the only required ones. Every image, MDC and UCD
                // name below is optional and skipped when null.
                if (fsOutputFilename.GetPicInfoMux() == null ||
                    fsOutputFilename.GetFileAddrMap() == null
                ) {
                    return false;
                }

                if (access.SearchElement(
                    null,
                    "FS_OutputFilename",
                    null,
                    null,
                    null,
                    false) == null
                ) {
                    // The section is single. Its children are added in a fixed sequence: the image
                    // names, then the optional CMF-specific block, then PIC_info_mux and
                    // File_addr_map.
                    DbNode element = InsertBaseNode("FS_OutputFilename");

                    if (fsOutputFilename.GetImage() != null) {
                        // Image
                        access.AddTextElement("IMAGE", fsOutputFilename.GetImage(), element);
                    }
                    if (fsOutputFilename.GetImage0() != null) {
                        // Image_0
                        access.AddTextElement("IMAGE_0", fsOutputFilename.GetImage0(), element);
                    }
                    if (fsOutputFilename.GetImage1() != null) {
                        // Image_1
                        access.AddTextElement("IMAGE_1", fsOutputFilename.GetImage1(), element);
                    }
                    if (fsOutputFilename.GetMdcImage() != null) {
                        // MDC_Image
                        access.AddTextElement("MDC_IMAGE", fsOutputFilename.GetMdcImage(), element);
                    }
                    if (fsOutputFilename.GetMdcImage0() != null) {
                        // MDC_Image_0
                        access.AddTextElement("MDC_IMAGE_0", fsOutputFilename.GetMdcImage0(), element);
                    }
                    if (fsOutputFilename.GetMdcImage1() != null) {
                        // MDC_Image_1
                        access.AddTextElement("MDC_IMAGE_1", fsOutputFilename.GetMdcImage1(), element);
                    }
                    if (fsOutputFilename.GetUcd() != null) {
                        // UCD
                        access.AddTextElement("UCD", fsOutputFilename.GetUcd(), element);
                    }
                    if (fsOutputFilename.GetUcd0() != null) {
                        // UCD_0
                        access.AddTextElement("UCD_0", fsOutputFilename.GetUcd0(), element);
                    }
                    if (fsOutputFilename.GetUcd1() != null) {
                        // UCD_1
                        access.AddTextElement("UCD_1", fsOutputFilename.GetUcd1(), element);
                    }

                    // The CMF block is written only when the type flag is set. A type other than
                    // SonyCMF or BDCMF adds nothing here.
                    if (fsOutputFilename.IsIsCMFTypeFlg()) {
                        CMFType type = fsOutputFilename.GetCMFType();
                        if (type == CMFType.SonyCMF) {
                            // AddTextElement with null text creates an empty container, and the
                            // returned node then receives the CPTBL names.
                            DbNode newNode = access.AddTextElement("SonyCMF_Filename", null, element);
                            // CPTBL
                            if (fsOutputFilename.GetCptbl() != null) {
                                access.AddTextElement("CPTBL", fsOutputFilename.GetCptbl(), newNode);
                            }
                            // CPTBL_0
                            if (fsOutputFilename.GetCptbl0() != null) {
                                access.AddTextElement("CPTBL_0", fsOutputFilename.GetCptbl0(), newNode);
                            }
                            // CPTBL_1
                            if (fsOutputFilename.GetCptbl1() != null) {
                                access.AddTextElement("CPTBL_1", fsOutputFilename.GetCptbl1(), newNode);
                            }
                        } else if (type == CMFType.BDCMF) {
                            // BDCMF and FAI are written without a null check, unlike the other
                            // names in this method.
                            DbNode newNode = access.AddTextElement("BDCMF_Filename", null, element);
                            // BDCMF
                            access.AddTextElement("BDCMF", fsOutputFilename.GetBDCMF(), newNode);
                            // FAI
                            access.AddTextElement("FAI", fsOutputFilename.GetFAI(), newNode);
                        }
                    }

                    // PIC_info_mux
                    access.AddTextElement("PIC_info_mux", fsOutputFilename.GetPicInfoMux(), element);
                    // File_addr_map
                    access.AddTextElement("File_addr_map", fsOutputFilename.GetFileAddrMap(), element);

                    result = true;
                }
            } catch {
            }

            return result;
        }

        public bool AddCpInfo(CpInfo cpInfo) {
            bool result = false;

            try {
                // The CMF type flag is required. Only SonyCMF has further required values, so a
                // BDCMF or other type passes with no more checks.
                if (cpInfo.IsIsCMFTypeFlg()) {
                    CMFType cmfType = cpInfo.GetCMFType();
                    if (cmfType == CMFType.SonyCMF) {
                        if (cpInfo.GetVersion() == null ||
                            !cpInfo.IsCpModeFlg() ||
                            cpInfo.GetUniqueId() == null ||
                            !cpInfo.IsBcaFlagFlg() ||
                            cpInfo.GetCpsFileList() == null
                        ) {
                            return false;
                        }
                    }
                } else {
                    return false;
                }

                // Unlike the other single sections, an existing CP_Info is reused. Every accepted
                // call therefore appends another CMF-specific child to it.
                DbNode element = access.SearchElement(
                    null,
                    "CP_Info",
                    null,
                    null,
                    null,
                    false);
                if (element == null) {
                    element = InsertBaseNode("CP_Info");
                }

                if (cpInfo.IsIsCMFTypeFlg()) {
                    CMFType cmfType = cpInfo.GetCMFType();
                    if (cmfType == CMFType.SonyCMF) {
                        DbNode newNode = access.AddTextElement("SonyCMF_CP_Info", null, element);
                        // Version
                        access.AddValueElement("Version", cpInfo.GetVersion(), newNode);
                        // CP_Mode
                        access.AddValueElement("CP_Mode", cpInfo.GetCpMode(), newNode);
                        // Unique_ID
                        access.AddValueElement("Unique_ID", cpInfo.GetUniqueId(), newNode);
                        // BCA_Flag
                        access.AddValueElement("BCA_Flag", cpInfo.GetBcaFlag(), newNode);
                        if (cpInfo.IsRegionCodeFlg()) {
                            // Region_Code
                            access.AddValueElement("Region_Code", cpInfo.GetRegionCode(), newNode);
                        }

                        // CPS_File
                        ArrayList cpsFile = cpInfo.GetCpsFileList();
                        foreach (CpsFile item in cpsFile) {
                            // A CPS file without a unit number or a File_ID flag returns false
                            // mid-loop. The SonyCMF_CP_Info element and the earlier CPS_File
                            // entries stay in the document.
                            if (!item.IsCpsUnitNoFlg() || !item.IsFileIdFlg()) {
                                return false;
                            }

                            // FileID is set as an attribute after the child elements. The other
                            // CPS_File values are optional, each under its own flag.
                            DbNode newNode1 = access.AddTextElement("CPS_File", null, newNode);
                            // CPS_Unit_No
                            access.AddValueElement("CPS_Unit_No", item.GetCpsUnitNo(), newNode1);
                            if (item.IsSkbNoFlg()) {
                                // SKB_No
                                access.AddValueElement("SKB_No", item.GetSkbNo(), newNode1);
                            }
                            if (item.IsSegmentNoFlg()) {
                                // Segment_No
                                access.AddValueElement("Segment_No", item.GetSegmentNo(), newNode1);
                            }
                            if (item.IsVariationNoFlg()) {
                                // Variation_No
                                access.AddValueElement("Variation_No", item.GetVariationNo(), newNode1);
                            }
                            if (item.IsIsPlainFileFlg()) {
                                // Is_Plain_File
                                access.AddValueElement("Is_Plain_File", item.GetIsPlainFile(), newNode1);
                            }
                            // FileID
                            newNode1.SetAttributeValue("FileID", item.GetFileId(), null);
                        }
                    } else if (cmfType == CMFType.BDCMF) {
                        // BDCMF_CP_Info
                        access.AddTextElement("BDCMF_CP_Info", null, element);
                    }
                }

                // This is also reached for a CMF type other than SonyCMF or BDCMF, after adding or
                // reusing a CP_Info with nothing new inside.
                result = true;
            } catch {
            }

            return result;
        }

        /// <summary>
        /// This writes whatever the Add calls have built, including partial content left by calls
        /// that returned false. Unlike the Add methods, it has no catch of its own.
        /// </summary>
        public bool WriteFsDescriptor(string filePath) {
            return access.SaveXml(filePath);
        }

        //--------------------------------------------------------------------------------
        //    Insert node at suitable place
        //--------------------------------------------------------------------------------
        private DbNode InsertBaseNode(string name) {
            DbNode result = null;
            DbNode baseNode = null;
            bool flg = true;

            // ref1 fixes the order used to place root children. The loop walks it from the start,
            // and baseNode tracks the last listed child that exists. On reaching name, if a child
            // listed at or before name exists, the new node is inserted against it with true. If
            // none exists, flg is cleared and the new node goes against the first existing later
            // child with false.
            string[] ref1 = new string[] { "ForBDCMFCreator",
                                           "Common_date_time",
                                           "Volume",
                                           "Logical_dir_struct",
                                           "Physical_dir_struct",
                                           "Seamless_connection_unit",
                                           "Layer_break",
                                           "Layer_Info",
                                           "Metadata_mirror",
                                           "FS_OutputFilename",
                                           "CP_Info"
                                         };

            // The element is created up front, before it is known whether a place will be found.
            DbNode child = access.CreateElement(name);

            for (int index = 0; index < ref1.Length; index++) {
                DbNode node = access.SearchElementByXpath(
                    "FSDescriptor/" + ref1[index],
                    null
                );

                if (node != null) {
                    baseNode = node;
                }

                // Example: with Volume and CP_Info present and name Layer_break, Volume sets
                // baseNode and nothing else exists before Layer_break, so the node is inserted
                // against Volume with true. With only CP_Info present and name Volume, baseNode is
                // null at Volume, so flg turns false, and the node is inserted against CP_Info
                // with false.
                if (ref1[index] == name) {
                    if (baseNode != null) {
                        result = access.InsertElement(child, baseNode, true);
                        break;
                    } else {
                        flg = false;
                    }
                } else if (!flg && baseNode != null) {

                    result = access.InsertElement(child, baseNode, false);
                    break;
                }
            }

            // With no listed child present, the node is appended to the root. With no root, result
            // stays null and the created element is left unattached. A name missing from ref1 also
            // returns null once any listed child exists, since the loop never inserts; every
            // caller here passes a listed name.
            if (baseNode == null) {
                DbNode parent = access.SearchElementByXpath("FSDescriptor", null);

                if (parent != null) {
                    result = access.AddElement(child, parent);
                }
            }

            return result;
        }

        /// <summary>
        /// Sole holder of the DOM, shared by every method and set to null only by Dispose.
        /// </summary>
        private BdAuthoringAccessXml access;
    };
}
