/*
 * Reads the FSDescriptor XML into a typed data set and turns it into allocator settings.
 * CheckFsXml must run first: it creates m_pFsDescriptor and requires the sections whose row 0 the
 * other methods index without checking. GetInfoFromFsXml then fills the logical tree, volume,
 * placement, layer and copy-permission data in a fixed order. Other methods check file IDs, group
 * order and CPS unit numbering. Copy permission state lives in m_pAllocator.CpInfo, which both
 * SetCPInfo variants replace before anything else, and CreateContentHashFile, the CPS unit checks
 * and the indicator setup read it. A failing step records a message in m_pError, reports a status
 * through SetErrorInfo and returns false.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

// NAME
//     CAllocateThread.FsDescriptor.cs

namespace FileAllocator
{
    public partial class CAllocateThread
    {
        /// <summary>
        /// The BD+ directory information that the mux leaves in a clip's IMF folder.
        /// </summary>
        const string BDP_DIRECTORY_INFO_IMF = "bdp_directory_info.imf";

        /// <summary>
        /// FileAddrMap.bin,Picture.bin作成用hashファイルの作成
        /// Sets up the content hash table of the allocator; it is written once the files have
        /// their addresses (CAllocator.Allocate). Without copy permission there is none.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateContentHashFile()
        {
            CContentHashTable cht = null;

            // CpInfo is assigned by SetCPInfoSonyCMF or SetCPInfoBDCMF, so one of them must have
            // run before this; an invalid CpInfo leaves ContentHashTable unset and is still a
            // success.
            if (m_pAllocator.CpInfo.IsValid == false)
                return true;   // CopyPermission = "none"の場合は不要

            // The table gets the same error sink and allocator as this thread, so failures it
            // reports later land in the same error list.
            cht = new CContentHashTable(m_pED, m_pWD);
            cht.SetError(m_pError);
            cht.SetAllocator(m_pAllocator);
            m_pAllocator.ContentHashTable = cht;
            return true;
        }

        /// <summary>
        /// BDC CMF: copies bdp_directory_info.imf from the first clip IMF folder that holds one
        /// into the folder of BDCProtect.cmf. Nothing to do for Sony CMF, without a CMF path or
        /// when no clip has the file.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CopyBdpImf()
        {
            string strCmfPath = null;
            string strSrc = null;
            string strDst = null;
            ArrayList files = null;
            CAllocationFile pFile = null;

            // Only BDC CMF uses the BD+ directory information; for Sony CMF the method succeeds
            // without touching the file system.
            if (m_pAllocator.CMFType != (ushort)CMFTYPE.BDCMF)
                return true;

            strCmfPath = CStaff.GetBDCmfPath(m_pFsDescriptor);
            if (strCmfPath == null || strCmfPath.Length == 0)
                return true;

            // Only stream files with an IMF folder are looked at; the first one holding the file
            // wins, so with several clips the copy comes from the earliest in the physical file
            // list.
            files = m_pAllocator.GetPhysicalFileList();
            for (int i = 0; i < files.Count; i++)
            {
                pFile = files[i] as CAllocationFile;
                if (pFile.IsStreamFile == false || pFile.ImfFolder == null)
                    continue;
                if (File.Exists(Path.Combine(pFile.ImfFolder, BDP_DIRECTORY_INFO_IMF)))
                {
                    strSrc = Path.Combine(pFile.ImfFolder, BDP_DIRECTORY_INFO_IMF);
                    break;
                }
            }
            if (strSrc == null)
                return true;

            // GetFullPath resolves a relative CMF path against the current directory before its
            // folder is taken, so the copy lands next to BDCProtect.cmf wherever that is.
            strDst = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(strCmfPath)), BDP_DIRECTORY_INFO_IMF);
            try
            {
                // Overwrite is true, so an existing file from an earlier run is replaced instead
                // of raising an error.
                File.Copy(strSrc, strDst, true);
            }
            catch (Exception ex)
            {
                // The error path names the destination, because the copy may fail on either side
                // and the target is the file that will be missing.
                m_pError.SetErrorPath(strDst);
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, this, ex.Message);
                SetErrorInfo(MuxCommon.MuxStatusCode.OSError, m_pError.GetErrorList());
                return false;
            }
            return true;
        }

        /// <summary>
        /// FSDescriptorXmlの読込とチェック
        /// Reads the descriptor into m_pFsDescriptor; it must hold the sections that the later
        /// steps read row 0 of.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckFsXml()
        {
            string strErr = null;

            // The descriptor path is set as the error path before any check, so every failure
            // below carries it; it is cleared again only on success.
            m_pError.SetErrorPath(m_pFSDescriptorXml);
            if (File.Exists(m_pFSDescriptorXml) == false)
            {
                strErr = String.Format("FSDescriptor is not found. {0}", m_pFSDescriptorXml);
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_INVALID_FS_DESCRIPTOR_XML, this, strErr);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }

            // A fresh data set is created on each call; a parse error leaves m_pFsDescriptor
            // holding this partly filled set.
            m_pFsDescriptor = new NewDataSet();
            try
            {
                m_pFsDescriptor.ReadXml(m_pFSDescriptorXml);
            }
            catch (Exception ex)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_INVALID_FS_DESCRIPTOR_XML, this, ex.Message);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }

            // The sections are tested in this order and only the first one missing is reported,
            // e.g. a descriptor lacking both Volume and Physical_dir_struct reports only Volume.
            if (m_pFsDescriptor.FSDescriptor.Count == 0)
                strErr = "Not found <FSDescriptor>";
            else if (m_pFsDescriptor.Volume.Count == 0)
                strErr = "Not found <Volume> in <FSDescriptor>";
            else if (m_pFsDescriptor.FS_OutputFilename.Count == 0)
                strErr = "Not found <FS_OutputFilename> in <FSDescriptor>";
            else if (m_pFsDescriptor.Logical_dir_struct.Count == 0)
                strErr = "Not found <Logical_dir_struct> in <FSDescriptor>";
            else if (m_pFsDescriptor.Physical_dir_struct.Count == 0)
                strErr = "Not found <Physical_dir_struct> in <FSDescriptor>";

            if (strErr != null)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_INVALID_FS_DESCRIPTOR_XML, this, strErr);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }
            m_pError.SetErrorPath(null);
            return true;
        }

        /// <summary>
        /// FSDescriptorの情報をアロケータに設定
        /// The steps run in this order: the groups name the logical files, the mirror check
        /// needs the groups, the layer break takes the mirror setting as it is when set, and the
        /// copy permission needs the CMF type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetInfoFromFsXml()
        {
            // The time stamp is set before any other step, so every entry added below can share
            // it.
            SetCommonDataTime();

            if (SetLogicalDirStruct() == false)
                return false;
            if (SetVolumeInfo() == false)
                return false;
            if (SetPhysicalDirStruct() == false)
                return false;
            if (SetMetadataMirrorPos() == false)
                return false;
            if (SetLayerBreak() == false)
                return false;
            if (SetSeamlessConUnit() == false)
                return false;

            // CMFType must be set before SetCPInfo, which depends on it to pick the Sony or BDC
            // copy permission handling.
            m_pAllocator.CMFType = GetCMFType();
            if (SetCPInfo() == false)
                return false;
            if (SetCPSFileInfo() == false)
                return false;

            return true;
        }

        /// <summary>
        /// BDC CMF when the descriptor names a BDCProtect.cmf or gives BDCMF_CP_Info, else Sony
        /// CMF.
        /// </summary>
        ushort GetCMFType()
        {
            // A BDCMF_Filename row alone is enough: a descriptor naming BDCProtect.cmf but giving
            // no CP_Info still counts as BDC CMF.
            if (m_pFsDescriptor.FS_OutputFilename[0].GetBDCMF_FilenameRows().Length != 0)
                return (ushort)CMFTYPE.BDCMF;
            // The short-circuit keeps CP_Info[0] from being indexed when the descriptor has no
            // CP_Info section.
            if (m_pFsDescriptor.CP_Info.Count != 0 &&
                m_pFsDescriptor.CP_Info[0].GetBDCMF_CP_InfoRows().Length != 0)
                return (ushort)CMFTYPE.BDCMF;
            return (ushort)CMFTYPE.SONY;
        }

        /// <summary>
        /// 論理ファイル構造の設定
        /// Each directory element lists the entries of the directory with its File_ID (0 is the
        /// root); a subdirectory's own element must come after the one that names it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetLogicalDirStruct()
        {
            NewDataSet.directoryRow[] dirRows = null;
            NewDataSet.File_entryRow[] fileRows = null;
            CAllocationFile pFile = null;
            string strErr = null;
            string strImf = null;
            uint nDirId;

            dirRows = m_pFsDescriptor.Logical_dir_struct[0].GetdirectoryRows();
            for (int i = 0; i < dirRows.Length; i++)
            {
                // A directory element without File_ID is taken as the root, ID 0.
                nDirId = dirRows[i].IsFile_IDNull() ? 0 : dirRows[i].File_ID;
                fileRows = dirRows[i].GetFile_entryRows();
                for (int k = 0; k < fileRows.Length; k++)
                {
                    // An entry with no ID or name stops the whole walk; the inner break only
                    // leaves this directory, so the check after the loop ends the outer one.
                    if (fileRows[k].IsFile_IDNull() || fileRows[k].IsFilenameNull())
                    {
                        strErr = String.Format("File_ID or Filename is not specified in <directory File_ID={0}>.", nDirId);
                        break;
                    }
                    if (fileRows[k].Isis_dirNull() == false && fileRows[k].is_dir == true)
                    {
                        // A null result means the parent ID has not been added yet, which is why a
                        // subdirectory's entries must come after the element that names it.
                        if (m_pAllocator.AddLogicalDirectory(nDirId, fileRows[k].File_ID, fileRows[k].Filename) == null)
                        {
                            strErr = String.Format("Undefined directory File_ID({0}) in <Logical_dir_struct>.", nDirId);
                            break;
                        }
                        // Directories have no source or IMF folder, so the file handling below is
                        // skipped for them.
                        continue;
                    }

                    // The IMF folder is optional here; whether it is required is decided by
                    // pFile.Init.
                    strImf = fileRows[k].IsTS_Intermediatefile_dirNull() ? null : fileRows[k].TS_Intermediatefile_dir;
                    pFile = m_pAllocator.AddLogicalFile(nDirId, fileRows[k].File_ID, fileRows[k].Filename,
                        fileRows[k].IsSourcepathNull() ? null : fileRows[k].Sourcepath, strImf);
                    if (pFile == null)
                    {
                        strErr = String.Format("Undefined directory File_ID({0}) in <Logical_dir_struct>.", nDirId);
                        break;
                    }
                    // The error sink is attached before Init so that errors Init reports go into
                    // the same list.
                    pFile.SetError(m_pError);
                    // A stream file needs its IMF folder (the recording rate is read from it).
                    if (pFile.Init() == false)
                    {
                        strErr = String.Format("TS_Intermediatefile_dir is not found. File={0} Dir={1}", pFile.PathInImage, strImf);
                        break;
                    }
                }
                if (strErr != null)
                    break;
            }

            // With strErr still null this returns true; otherwise it records the message and
            // fails.
            return ReportFsXmlError(strErr);
        }

        /// <summary>
        /// Physical_dir_structのファイルIDチェック
        /// A file may be placed in one unit only, and every file of the logical structure must
        /// be placed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckPhysicalFileID()
        {
            // Both Sequence_unit and Interleaved_unit IDs go into one list, so an ID placed once
            // in each kind of unit also counts as a duplicate.
            ArrayList ids = new ArrayList();
            NewDataSet.Sequence_unitRow[] pSeqRow = null;
            NewDataSet.Interleaved_unitRow[] pInvRow = null;
            NewDataSet.Sequence_File_IDRow[] pSeqIdRow = null;
            NewDataSet.Interleaved_File_IDRow[] pInvIdRow = null;
            NewDataSet.directoryRow[] dirRows = null;
            NewDataSet.File_entryRow[] fileRows = null;
            string strErr = null;
            int i, j;

            pSeqRow = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            pInvRow = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();
            for (i = 0; i < pSeqRow.Length; i++)
            {
                pSeqIdRow = pSeqRow[i].GetSequence_File_IDRows();
                for (j = 0; j < pSeqIdRow.Length; j++)
                    ids.Add(pSeqIdRow[j].Sequence_File_ID_text);
            }
            for (i = 0; i < pInvRow.Length; i++)
            {
                pInvIdRow = pInvRow[i].GetInterleaved_File_IDRows();
                for (j = 0; j < pInvIdRow.Length; j++)
                    ids.Add(pInvIdRow[j].Interleaved_File_ID_text);
            }

            // Sorting puts equal IDs next to each other, so one pass over neighbours finds
            // duplicates; e.g. IDs 5, 3, 5 sort to 3, 5, 5 and ID 5 is reported.
            ids.Sort(new CFileIDCompare());
            for (i = 1; i < ids.Count; i++)
            {
                // The IDs are compared as uint values, the same way CFileIDCompare orders them.
                if ((uint)ids[i - 1] == (uint)ids[i])
                {
                    strErr = String.Format("File_ID overlaps in <Physical_dir_struct>. ID={0}", ids[i]);
                    break;
                }
            }

            if (strErr == null)
            {
                dirRows = m_pFsDescriptor.Logical_dir_struct[0].GetdirectoryRows();
                // The strErr test in the loop condition ends the outer loop after the inner break.
                for (i = 0; i < dirRows.Length && strErr == null; i++)
                {
                    fileRows = dirRows[i].GetFile_entryRows();
                    for (j = 0; j < fileRows.Length; j++)
                    {
                        // Directories are not placed in units, so only file entries must appear in
                        // Physical_dir_struct.
                        if (fileRows[j].IsFile_IDNull() ||
                            (fileRows[j].Isis_dirNull() == false && fileRows[j].is_dir == true))
                            continue;
                        // BinarySearch needs the list sorted with the same comparer, which the
                        // sort above ensures; a negative result means the file is never placed.
                        if (ids.BinarySearch(fileRows[j].File_ID, new CFileIDCompare()) < 0)
                        {
                            strErr = String.Format("File_ID({0}) is not found in <Physical_dir_struct>.", fileRows[j].File_ID);
                            break;
                        }
                    }
                }
            }

            return ReportFsXmlError(strErr);
        }

        /// <summary>
        /// 配置グループの並べ替え
        /// Sequence_unit (attribute 0) and Interleaved_unit (attribute 1) rows in Group_ID order;
        /// without Group_IDs the Sequence_units come first, each kind in descriptor order.
        /// </summary>
        /// <returns>CGroupSortItemのリスト(エラーの場合はnull)</returns>
        ArrayList SortGroupID()
        {
            ArrayList groupList = new ArrayList();
            NewDataSet.Sequence_unitRow[] pSeqRow = null;
            NewDataSet.Interleaved_unitRow[] pInvRow = null;
            bool bGroupID = false;
            int i;

            pSeqRow = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            pInvRow = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();

            // CheckGroupSeqID has made sure that every unit or none has a Group_ID.
            for (i = 0; i < pSeqRow.Length; i++)
            {
                bGroupID = !pSeqRow[i].IsGroup_IDNull();
                // Without a Group_ID the key is the row index, so Sequence_units get 0 to n-1 and
                // Interleaved_units n upwards; e.g. two Sequence_units and one Interleaved_unit
                // get keys 0, 1 and 2.
                groupList.Add(new CGroupSortItem(0, pSeqRow[i], bGroupID ? (int)pSeqRow[i].Group_ID : i));
            }
            for (i = 0; i < pInvRow.Length; i++)
            {
                bGroupID = !pInvRow[i].IsGroup_IDNull();
                groupList.Add(new CGroupSortItem(1, pInvRow[i], bGroupID ? (int)pInvRow[i].Group_ID : pSeqRow.Length + i));
            }

            // bGroupID holds the setting of the last row read; with all or none of the units
            // having a Group_ID that stands for every row, and with no units at all the empty list
            // is returned.
            if (bGroupID == false)
                return groupList;

            // m_desc is set on the comparer class itself, not on the instance, so it is set right
            // before each sort to get ascending order.
            CGroupIDCompareClass.m_desc = false;
            groupList.Sort(new CGroupIDCompareClass());
            for (i = 1; i < groupList.Count; i++)
            {
                // After sorting, equal Group_IDs are adjacent; the first repeated ID makes the
                // method fail with null instead of a list.
                if ((groupList[i - 1] as CGroupSortItem).m_nGroup == (groupList[i] as CGroupSortItem).m_nGroup)
                {
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this,
                        String.Format("Group_ID overlaps. ID={0}", (groupList[i] as CGroupSortItem).m_nGroup));
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                    return null;
                }
            }
            return groupList;
        }

        /// <summary>
        /// SonyCMFのCP情報設定
        /// Copy permission is given by SonyCMF_CP_Info; the CP table paths come from
        /// SonyCMF_Filename (CPTBL for one layer, CPTBL_0 and CPTBL_1 for two).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCPInfoSonyCMF()
        {
            CCPInfoSonyCMF pInfo = new CCPInfoSonyCMF();
            NewDataSet.SonyCMF_CP_InfoRow[] pSonyInfos = null;
            NewDataSet.SonyCMF_CP_InfoRow pSonyInfo = null;
            NewDataSet.SonyCMF_FilenameRow[] pNames = null;
            string strErr = null;

            // The new info is stored and marked invalid before anything is read, so every early
            // return leaves the allocator with a no-copy-permission state.
            m_pAllocator.CpInfo = pInfo;
            pInfo.IsValid = false;
            if (m_pFsDescriptor.CP_Info.Count == 0)
                return true;   // CopyPermission = "none"
            pSonyInfos = m_pFsDescriptor.CP_Info[0].GetSonyCMF_CP_InfoRows();
            if (pSonyInfos.Length == 0)
                return true;
            // Only the first SonyCMF_CP_Info row is read; missing fields fall back to an empty
            // string or 0.
            pSonyInfo = pSonyInfos[0];

            pInfo.Version = pSonyInfo.IsVersionNull() ? "" : pSonyInfo.Version;
            pInfo.CpMode = pSonyInfo.IsCP_ModeNull() ? (byte)0 : pSonyInfo.CP_Mode;
            pInfo.UniqueID = pSonyInfo.IsUnique_IDNull() ? "" : pSonyInfo.Unique_ID;
            pInfo.BCAFlag = pSonyInfo.IsBCA_FlagNull() ? (byte)0 : pSonyInfo.BCA_Flag;
            pInfo.RegionCode = pSonyInfo.IsRegion_CodeNull() ? (byte)0 : pSonyInfo.Region_Code;
            // Without Layer_Info the layer size is 0.
            pInfo.LayerSize = (m_pFsDescriptor.Layer_Info.Count > 0) ? m_pFsDescriptor.Layer_Info[0].Layer_max_size : 0;

            pNames = m_pFsDescriptor.FS_OutputFilename[0].GetSonyCMF_FilenameRows();
            if (pNames.Length != 0)
            {
                pInfo.CpTblPath = pNames[0].IsCPTBLNull() ? "" : pNames[0].CPTBL;
                pInfo.CpTblPath0 = pNames[0].IsCPTBL_0Null() ? "" : pNames[0].CPTBL_0;
                pInfo.CpTblPath1 = pNames[0].IsCPTBL_1Null() ? "" : pNames[0].CPTBL_1;
            }
            // The presence of a Layer_break decides the layer count: with none one CP table path
            // is required, otherwise both per-layer paths are.
            if (m_pFsDescriptor.Layer_break.Count == 0)
            {
                if (pInfo.CpTblPath.Length == 0)
                    strErr = "CPTBL is not specified in <SonyCMF_Filename>.";
            }
            else if (pInfo.CpTblPath0.Length == 0 || pInfo.CpTblPath1.Length == 0)
            {
                strErr = "CPTBL_0 or CPTBL_1 is not specified in <SonyCMF_Filename>.";
            }
            // IsValid is set only after the paths pass, so a descriptor error leaves copy
            // permission marked invalid.
            if (ReportFsXmlError(strErr) == false)
                return false;

            pInfo.IsValid = true;
            return true;
        }

        /// <summary>
        /// BDCMFのCP情報設定
        /// Copy permission is given by BDCMF_CP_Info, with its bus encryption flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCPInfoBDCMF()
        {
            CCPInfo pInfo = new CCPInfo();
            NewDataSet.BDCMF_CP_InfoRow[] pBDInfos = null;

            m_pAllocator.CpInfo = pInfo;
            pInfo.IsValid = false;
            if (m_pFsDescriptor.CP_Info.Count == 0)
                return true;   // CopyPermission = "none"
            pBDInfos = m_pFsDescriptor.CP_Info[0].GetBDCMF_CP_InfoRows();
            if (pBDInfos.Length == 0)
                return true;

            // When the flag is absent, the value CCPInfo starts with is kept.
            if (pBDInfos[0].IsBus_Encryption_EnabledNull() == false)
                pInfo.BusEncryptionEnabled = pBDInfos[0].Bus_Encryption_Enabled;
            pInfo.IsValid = true;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckCPSUnitNoSonyCMF()
        {
            // Without copy permission no clip needs a CPS unit, so the check is skipped.
            if (m_pAllocator.CpInfo.IsValid == false)
                return true;
            return CheckCPSUnitNo();
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckCPSUnitNoBDCMF()
        {
            string strCmfPath = CStaff.GetBDCmfPath(m_pFsDescriptor);
            // Without BDCProtect.cmf no clip got a CPS unit.
            if (m_pAllocator.CpInfo.IsValid == false || strCmfPath == null || strCmfPath.Length == 0)
                return true;
            return CheckCPSUnitNo();
        }

        /// <summary>
        /// Every clip needs a CPS unit, and the units used are numbered 1 to N without gaps.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckCPSUnitNo()
        {
            ArrayList files = m_pAllocator.GetPhysicalFileList();
            ArrayList units = new ArrayList();
            CAllocationFile pFile = null;
            string strErr = null;

            // Non-stream files are ignored; the first stream file with unit 0 ends the check.
            for (int i = 0; i < files.Count; i++)
            {
                pFile = files[i] as CAllocationFile;
                if (pFile.IsStreamFile == false)
                    continue;
                if (pFile.CpsUnitNo == 0)
                {
                    strErr = String.Format("CPS_Unit_No is not specified. File={0}", pFile.PathInImage);
                    break;
                }
                // Contains compares the boxed values by Equals, so each unit number is kept once
                // however many clips share it.
                if (units.Contains(pFile.CpsUnitNo) == false)
                    units.Add(pFile.CpsUnitNo);
            }
            if (strErr == null)
            {
                // After sorting, the unit at index i must be i + 1; e.g. units {1, 3} fail at
                // index 1 and report 3, and {2} fails at index 0.
                units.Sort();
                for (int i = 0; i < units.Count; i++)
                {
                    // The unboxing cast to ushort relies on the list holding boxed ushort values,
                    // the type CpsUnitNo gives.
                    if ((ushort)units[i] != i + 1)
                    {
                        strErr = String.Format("CPS_Unit_No is not consecutive. CPS_Unit_No={0}", units[i]);
                        break;
                    }
                }
            }

            return ReportFsXmlError(strErr);
        }

        /// <summary>
        /// Copy Permission Indicatorの設定
        /// With copy permission each clip's indicator is 1 when it is encrypted and 0 when it is
        /// plain; without, every clip has 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCopyPermissionIndicatorInfo()
        {
            ArrayList files = m_pAllocator.GetPhysicalFileList();
            CAllocationFile pFile = null;

            for (int i = 0; i < files.Count; i++)
            {
                // Non-stream files keep whatever Cpi they had; only stream files are set here.
                pFile = files[i] as CAllocationFile;
                if (pFile.IsStreamFile == false)
                    continue;
                if (m_pAllocator.CpInfo.IsValid == true && pFile.IsPlain == false)
                    pFile.Cpi = 1;
                else
                    pFile.Cpi = 0;
            }
            // Nothing here can fail; the bool result keeps the same form as the other steps.
            return true;
        }

        /// <summary>
        /// Reports what a descriptor check found; true when it found nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool ReportFsXmlError(string strErr)
        {
            // A null message means success; any message is recorded with the analysis failure code
            // and the status reported to the caller.
            if (strErr != null)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, strErr);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }
            return true;
        }
    }
}
