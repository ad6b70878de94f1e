/*
 * Runs the file-allocation job as an ordered list of steps and reports progress and the final
 * status through the notice object. ThreadProc fills a table with eleven step delegates, then
 * calls them in order. It stops at the first step that returns false or throws, and ends the
 * notice with an error or abort code. SetAllocationInfo, the first step, creates the CAllocator
 * that every later step uses. Most steps read the typed descriptor data set m_pFsDescriptor. The
 * remaining helpers check the descriptor's physical group structure and copy volume, layer-break,
 * mirror and copy-protection settings into the allocator. The error-detail and notice objects must
 * be set before ThreadProc runs, because it uses them without null checks.
 */
using System;
using System.IO;
using System.Collections;
using System.Runtime.InteropServices;

// NAME
//     CAllocateThread.cs

namespace FileAllocator
{
    public partial class CAllocateThread : MuxBase.CMuxBase
    {
        /// <summary>
        /// One pipeline step: true lets ThreadProc go on to the next step, false stops the run with
        /// an error status.
        /// </summary>
        public delegate bool AllocateProc();

        // クラスメンバー
        CErrorDetail m_pError;
        /// <summary>
        /// Used by ThreadProc without a null check, even inside its catch blocks, so SetNotice must
        /// succeed before ThreadProc is called.
        /// </summary>
        GaltaVo.CNotice m_pNotice;
        /// <summary>
        /// Created by SetAllocationInfo. Every later step dereferences it, so they depend on
        /// ThreadProc stopping as soon as that first step fails.
        /// </summary>
        CAllocator m_pAllocator;
        string m_pFSDescriptorXml;
        MuxBase.MuxDriveType m_driveType;
        MuxBase.CLPI[] m_clips;
        string m_pUdfXml;

        /// <summary>
        /// Later methods index several of its tables at [0], which assumes each of those tables has
        /// at least one row.
        /// </summary>
        NewDataSet m_pFsDescriptor;

        /// <summary>
        /// Set by SetSeamlessConUnit. SetAllocationInfo passes whatever value it holds at that
        /// moment to the allocator, so that value is null unless SetSeamlessConUnit ran earlier.
        /// </summary>
        CSeamlessConUnit m_pScUnit;

        /// <summary>
        /// Kept so that objects created later, the allocator and the CMF checker, get the same
        /// error and warning delegates as this instance.
        /// </summary>
        MuxBase.ErrorDelegate m_pED;
        MuxBase.WarningDelegate m_pWD;

        /// <summary>
        /// Built again on each ThreadProc call. Its slot order is the execution order.
        /// </summary>
        public AllocateProc[] m_pFuncTbl;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CAllocateThread(MuxBase.ErrorDelegate pED, MuxBase.WarningDelegate pWD)
            : base(pED, pWD)
        {
            m_pED = pED;
            m_pWD = pWD;
        }
        /// <summary>
        /// エラー詳細オブジェクトを設定
        /// </summary>
        /// <param name="pError">エラー詳細オブジェクト</param>
        /// <returns>true:成功</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetError(CErrorDetail pError)
        {
            // A null argument is rejected and the previous error object stays in place.
            if (pError == null)
            {
                return false;
            }
            m_pError = pError;
            return true;
        }

        /// <summary>
        ///更新と通知オブジェクトを切り替え
        /// </summary>
        /// <param name="pNotice">FSCompが作成した通知オブジェクト</param>
        /// <returns>true:成功</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetNotice(GaltaVo.CNotice pNotice)
        {
            if (pNotice == null)
            {
                return false;
            }
            m_pNotice = pNotice;
            return true;
        }

        /// <summary>
        /// インポートファイルパスの設定
        /// </summary>
        /// <param name="pFsDescriptorXml">FSDescriptorXmlのパス</param>
        /// <returns>true:成功／false:失敗</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetFilePath(string pFsDescriptorXml, string pUdfXml)
        {
            // Both paths are required. When either is null, neither field changes.
            if (pFsDescriptorXml == null || pUdfXml == null)
            {
                return false;
            }
            m_pFSDescriptorXml = pFsDescriptorXml;
            m_pUdfXml = pUdfXml;
            return true;
        }

        /// <summary>
        /// These setters do no validation. Null values are stored as given.
        /// </summary>
        public void SetDriveType(MuxBase.MuxDriveType type) { m_driveType = type; }
        public void SetClips(MuxBase.CLPI[] clips) { m_clips = clips; }

        /// <summary>
        /// マルチプレックス処理
        /// </summary>
        public void ThreadProc()
        {
            // i ends up as the number of registered steps and bounds the run loop. j is the
            // numerator of the coarse progress value.
            int i = 0;
            int j;
            int nProgNo = 1;
            Exception ex = null;

            try
            {
                // The size must match the number of registrations below. Adding a twelfth step
                // without enlarging the array throws IndexOutOfRangeException, which the catch
                // turns into an error exit.
                m_pFuncTbl = new AllocateProc[11];

                // ヘッダーファイル情報チェック等
                m_pFuncTbl[i] = new AllocateProc(this.SetAllocationInfo);
                i++;

                // FileAddrMap.bin,Picture.bin作成用hashファイルの作成
                m_pFuncTbl[i] = new AllocateProc(this.CreateContentHashFile);
                i++;

                // The allocation itself runs after setup and hash-file creation, and every
                // output-file step runs after it.
                m_pFuncTbl[i] = new AllocateProc(this.Allocate);
                i++;

                m_pFuncTbl[i] = new AllocateProc(this.CreateMapFile);
                i++;

                m_pFuncTbl[i] = new AllocateProc(this.CreatePicFile);
                i++;


                // CP Table.bin
                m_pFuncTbl[i] = new AllocateProc(this.CreateCPTableFile);
                i++;

                // BDCProtect.cmf
                m_pFuncTbl[i] = new AllocateProc(this.CreateBDCMFFile);
                i++;

                // BDC CMF FileAddressInfo.tbl
                m_pFuncTbl[i] = new AllocateProc(this.CreateFAIFile);
                i++;

                // CP Unit Control.dat
                m_pFuncTbl[i] = new AllocateProc(this.CreateUCDFile);
                i++;

                // BDC CMF copy bdp_directory_info.imf
                m_pFuncTbl[i] = new AllocateProc(this.CopyBdpImf);
                i++;

                m_pFuncTbl[i] = new AllocateProc(this.CreateUdfXml);
                i++;
            }
            catch (Exception exception)
            {
                // A failure while building the table ends the notice with _ERR before any step
                // runs. m_pError must already be set, or this handler throws in turn.
                ex = exception;
                m_pError.SetExceptionError(ex.Message);
                m_pNotice.End();
                m_pNotice.EndNotice((int)GaltaVo.NOTICE_EXIT_CODE._ERR);
                return;
            }

            bool funcResult = false;
            // Used only on the path where every step succeeds, so the normal end code is always
            // _OK.
            GaltaVo.NOTICE_EXIT_CODE exitCode = GaltaVo.NOTICE_EXIT_CODE._OK;

            j = 1;
            // Selects progress phase 1. CreateCPTableFile and CreateUCDFile may switch to phases 2
            // and 3 later in the loop.
            m_pNotice.SetProgNo(nProgNo);
            for (int n = 0; n < i; n++)
            {
                try
                {
                    // Any exception from a step is logged and turned into false, so both kinds of
                    // failure take the same exit path.
                    funcResult = m_pFuncTbl[n]();
                }
                catch (Exception exception)
                {
                    ex = exception;
                    m_pError.SetExceptionError(ex.Message);
                    funcResult = false;
                }

                // The first failing step ends the run with _ERR, and the remaining steps are
                // skipped.
                if (funcResult == false)
                {
                    m_pNotice.End();
                    m_pNotice.EndNotice((int)GaltaVo.NOTICE_EXIT_CODE._ERR);
                    return;
                }

                // Abort is only polled between steps, after a step succeeds. An abort requested
                // during the last step is still reported as _ABORT rather than _OK.
                if (m_pNotice.IsAborted() == true)
                {
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_ABORTED, this);
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_ALLOCATE_ABORTED,
                                 m_pError.GetErrorList(), -1.0f, m_pError.GetErrorPath());
                    m_pNotice.End();
                    m_pNotice.EndNotice((int)GaltaVo.NOTICE_EXIT_CODE._ABORT);
                    return;
                }
                // Only the first five steps (n = 0..4, SetAllocationInfo through CreatePicFile)
                // advance the coarse progress, as 1/5 up to 5/5. After step n = 4, j becomes 6 and
                // is never used again.
                if (n <= 4)
                {
                    m_pNotice.ProgressNotice((uint)j, 5);
                    j++;
                }
            }   // forの終わり

            // Reached only when all registered steps returned true and no abort was seen.
            m_pNotice.End();
            m_pNotice.EndNotice((int)exitCode);
        }

        /// <summary>
        /// Forwards per-layer, per-file progress unchanged to the notice object.
        /// </summary>
        public void ProgressNoticeFile(byte byLayer,
                                      uint dividend,
                                      uint divisor,
                                      string pFileName)
        {
            m_pNotice.ProgressNoticeFile(byLayer, dividend, divisor, pFileName);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsAborted()
        {
            // Lets objects holding this instance poll the notice object's abort flag.
            bool onoff = m_pNotice.IsAborted();
            return onoff;
        }

        /// <summary>
        /// 割り当て前準備
        /// </summary>
        /// <returns>true:成功</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetAllocationInfo()
        {
            NewDataSet.Layer_InfoDataTable layer_table = null;

            // The descriptor is checked before the allocator exists. If the check fails,
            // m_pAllocator stays null and ThreadProc stops here.
            if (CheckFsXml() == false)
                return false;

            m_pAllocator = new CAllocator(m_pED, m_pWD);
            if (m_pAllocator == null)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_MEMORY_ALLOC_FAIL, this);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STATUS_ALLOC_NO_MEMORY, m_pError.GetErrorList());
                return false;
            }

            // The allocator receives this thread's error object, drive type and a reference to
            // this instance, all before GetInfoFromFsXml is called.
            m_pAllocator.SetError(m_pError);

            m_pAllocator.SetDriveType(m_driveType);

            // アクセスのためにオブジェクトのポインタをアロケータに渡す
            m_pAllocator.SetAlocateThread(this);

            if (GetInfoFromFsXml() == false)
                return false;

            // Passes the current m_pScUnit, which is only non-null if SetSeamlessConUnit has
            // already run.
            m_pAllocator.SetSeamlessConUnit(m_pScUnit);

	        // Only the first Layer_Info row counts: its Layer_max_size is cast to int and becomes
	        // MaxLayerEcc. With no rows the value is 0.
	        layer_table = m_pFsDescriptor.Layer_Info;
            if (layer_table.Rows.Count > 0)
    		    m_pAllocator.MaxLayerEcc = (int)layer_table[0].Layer_max_size;
            else
                m_pAllocator.MaxLayerEcc = 0;

            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        bool Allocate()
        {
            MuxBase.MuxApplicationException exces = null;
            try
            {
                // A false result is passed straight back. A MuxApplicationException is recorded
                // through SetErrorInfo. Any other exception reaches ThreadProc's catch.
                if (m_pAllocator.Allocate() == false)
                    return false;
            }
            catch (MuxBase.MuxApplicationException ex)
            {
                exces = ex;
                SetErrorInfo(exces);
                return false;
            }
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateMapFile()
        {
            // The output path comes from the first FS_OutputFilename row. CreatePicFile reads the
            // same row.
            bool result = m_pAllocator.CreateFileAddrMapFile(m_pFsDescriptor.FS_OutputFilename[0].File_addr_map);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CreatePicFile()
        {
            bool result = m_pAllocator.CreatePicFile(m_pFsDescriptor.FS_OutputFilename[0].PIC_info_mux);
            return result;
        }

        // CP Table.bin
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateCPTableFile()
        {
            // With no valid copy-permission info, or a CMF type other than SONY, the step counts
            // as a success and the progress phase is left unchanged.
            if (m_pAllocator.CpInfo.IsValid == false ||
                m_pAllocator.CMFType != (ushort)CMFTYPE.SONY)
                return true;   // 何もせずに終了
            // Progress phase 2 is selected only when the table is actually built.
            m_pNotice.SetProgNo(2);
            bool result = m_pAllocator.CreateCPTableFile();
            return result;
        }

        // BDCProtect.cmf
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateBDCMFFile()
        {
     	    string strCmfPath;

	        // The CMF path is worked out from the descriptor by CStaff and passed on without
	        // checks. CreateFAIFile follows the same pattern.
	        strCmfPath = CStaff.GetBDCmfPath(m_pFsDescriptor);
    	    bool result = m_pAllocator.CreateBDCMFFile(strCmfPath);
            return result;
        }

        // BDC CMF FileAddressInfo.tbl
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateFAIFile()
        {
	        string strFaiPath;

	        strFaiPath = CStaff.GetBDCmfFaiPath(m_pFsDescriptor);
	        bool result = m_pAllocator.CreateFAIFile(strFaiPath);
            return result;
        }

        // CP Unit Control.dat
        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateUCDFile()
        {
	        string strVBPath=null;
	        string strHBPath=null,strHB0Path=null,strHB1Path=null;

	        strHBPath = null;
	        strHB0Path = null;
	        strHB1Path = null;
	        // Layer argument -1 gives the VB path, and 0 and 1 give the HB0 and HB1 paths. The HB
	        // path is always the same string as the VB path.
	        strVBPath = CStaff.GetUCDPath(m_pFsDescriptor, -1);
            strHB0Path = CStaff.GetUCDPath(m_pFsDescriptor, 0);
	        strHB1Path = CStaff.GetUCDPath(m_pFsDescriptor, 1);
	        strHBPath = strVBPath;

	        // Phase 3 is chosen in three cases: SONY with no layer break and a non-empty VB path;
	        // SONY with a layer break and both HB0 and HB1 non-empty; or BDCMF with a non-empty HB
	        // path.
	        if (m_pAllocator.CMFType == (ushort)CMFTYPE.SONY)
            {
        	    if (m_pFsDescriptor.Layer_break.Count == 0)
                {
		            if (strVBPath.Length != 0)
			            m_pNotice.SetProgNo(3);
                }
                else if (strHB0Path.Length!=0 && strHB1Path.Length!=0)
                    m_pNotice.SetProgNo(3);
	        }
	        else if (m_pAllocator.CMFType == (ushort)CMFTYPE.BDCMF && strHBPath.Length!=0)
                m_pNotice.SetProgNo(3);
        
            // The allocator is called in every case, whether or not the progress phase changed.
            bool result = m_pAllocator.CreateUCDFile(strVBPath, strHB0Path, strHB1Path, strHBPath);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CreateUdfXml()
        {
	        string strIpImf = null, strV;
            string strIpImf0 = null, strIpImf1 = null;
	        string strV0 = null, strV1 = null;

            // Clears any error path left by earlier steps before the UDF XML is written.
            m_pError.SetErrorPath(null);
	        // All six image names come from the first FS_OutputFilename row.
	        strIpImf = m_pFsDescriptor.FS_OutputFilename[0].IMAGE;
	        strV = m_pFsDescriptor.FS_OutputFilename[0].MDC_IMAGE;
	        strIpImf0 = m_pFsDescriptor.FS_OutputFilename[0].IMAGE_0;
	        strV0 = m_pFsDescriptor.FS_OutputFilename[0].MDC_IMAGE_0;
	        strIpImf1 = m_pFsDescriptor.FS_OutputFilename[0].IMAGE_1;
	        strV1 = m_pFsDescriptor.FS_OutputFilename[0].MDC_IMAGE_1;
    	    if (m_pFsDescriptor.Layer_break.Count != 0)
            {
	            strIpImf0 = m_pFsDescriptor.FS_OutputFilename[0].IMAGE_0;
	            strV0 = m_pFsDescriptor.FS_OutputFilename[0].MDC_IMAGE_0;
	            strIpImf1 = m_pFsDescriptor.FS_OutputFilename[0].IMAGE_1;
	            strV1 = m_pFsDescriptor.FS_OutputFilename[0].MDC_IMAGE_1;
            }

            // m_pUdfXml is the second path given to SetFilePath.
            bool result = m_pAllocator.CreateUdfXml(m_pUdfXml, strIpImf, strV, strIpImf0, strV0, strIpImf1, strV1);
            return result;
        }

        /// <summary>
        /// Copies Common_date_time from the first FSDescriptor row into the allocator only when it
        /// is present. Otherwise the allocator's CommonDate is not touched.
        /// </summary>
        void SetCommonDataTime()
        {
            NewDataSet.FSDescriptorRow fs_table = null;
            fs_table = m_pFsDescriptor.FSDescriptor[0];
          	if (fs_table.IsCommon_date_timeNull() == false)
            {
                DateTime date = fs_table.Common_date_time;
                m_pAllocator.CommonDate = date;
                return;
            }
        }

        /// <summary>
        /// PDSのファイル情報を取得
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetPhysicalDirStruct()
        {
            
           NewDataSet.Interleaved_File_IDRow[] pIvFileIdChildren = null;
            NewDataSet.Sequence_File_IDRow[] pSqFileIdChildren = null;

            ArrayList groupList = null;
            int i, j, k;

            uint[] pFileIDs = null, pFileIDingroup = null; ;
            NewDataSet.Interleaved_unitRow pInvRow = null;
            NewDataSet.Sequence_unitRow pSqRow = null;
            CGroupSortItem pGrInfo = null;
            byte byType;
            CSeqIDCompareClass pCompclass = null;

             // Validation order: physical file IDs first, then Seq_ID and Group_ID consistency,
             // then the sorted group list. Any failure returns false before a group is added.
             if (CheckPhysicalFileID() == false)
                return false;

            if (CheckGroupSeqID() == false)
                return false;

            // A null list means failure. Otherwise each entry is a CGroupSortItem, and list order
            // becomes the order groups are added.
            groupList = SortGroupID();

            if (groupList == null)
                return false;

            pCompclass = new CSeqIDCompareClass();
            for (k = 0; k < groupList.Count; k++)
            {
                pGrInfo = (groupList[k] as CGroupSortItem);

                // Sequence_unit グループ
                if (pGrInfo.m_attr == 0)
                {
                    // m_attr 0 marks a Sequence_unit row. Any other value is treated as an
                    // Interleaved_unit row further down.
                    pSqRow = pGrInfo.m_pObject as NewDataSet.Sequence_unitRow;
                    pSqFileIdChildren = pSqRow.GetSequence_File_IDRows();

                    // The comparer reads this static field to know which row type it is sorting,
                    // so it must be set before Array.Sort.
                    CSeqIDCompareClass.m_nAttr =
                        (int)CSeqIDCompareClass.AttrType.SEQUENCE;

                    // [SeqID]が指定されていない時は並べ替えを行わない
                    if (pSqFileIdChildren.Length != 0 &&
                        pSqFileIdChildren[0].IsSeq_IDNull() == false)
                    {
                        Array.Sort(pSqFileIdChildren, pCompclass);

                        // Duplicates are adjacent after sorting, which is what SeqOverlapCheck's
                        // compare-with-previous method relies on.
                        if (SeqOverlapCheck(pSqFileIdChildren,
                            (int)CSeqIDCompareClass.AttrType.SEQUENCE) == false)
                            return false;
                    }

                    // File IDs are copied in sorted order, or in descriptor order when no Seq_ID
                    // was given.
                    pFileIDs = new uint[pSqFileIdChildren.Length];
                    pFileIDs.Initialize();

                    for (j = 0; j < pSqFileIdChildren.Length; j++)
                        pFileIDs[j] = pSqFileIdChildren[j].Sequence_File_ID_text;

                    byType = (byte)MuxBase.GROUP_ATTR.ST_DEFAULT;

                    if (!pSqRow.IsTypeNull())
                    {
                        // The Type match is case-insensitive: "BS" and "bs" both give ST_BS. A
                        // missing or different Type keeps ST_DEFAULT.
                        if (string.Compare(pSqRow.Type, "BS", true) == 0)
                            byType = (byte)MuxBase.GROUP_ATTR.ST_BS;
                    }

                    if (m_pAllocator.AddPhysicalFileGroup(
                                   byType, pSqFileIdChildren.Length, pFileIDs) == false)
                        return false;
                    pFileIDs = null;

                    continue;
                }

                pInvRow = pGrInfo.m_pObject as NewDataSet.Interleaved_unitRow;

                pIvFileIdChildren = pInvRow.GetInterleaved_File_IDRows();
                CSeqIDCompareClass.m_nAttr =
                    (int)CSeqIDCompareClass.AttrType.INTERLEAVE;

                // [SeqID]が指定されていない時は並べ替えを行わない
                if (pIvFileIdChildren.Length != 0 &&
                    pIvFileIdChildren[0].IsSeq_IDNull() == false)
                {
                    Array.Sort(pIvFileIdChildren, pCompclass);

                    if (SeqOverlapCheck(pIvFileIdChildren,
                            (int)CSeqIDCompareClass.AttrType.INTERLEAVE) == false)
                        return false;
                }

                pFileIDingroup = new uint[pIvFileIdChildren.Length];
                pFileIDingroup.Initialize();

                for (i = 0; i < pIvFileIdChildren.Length; i++)
                    pFileIDingroup[i] = pIvFileIdChildren[i].Interleaved_File_ID_text;

                // Interleaved groups default to not seamless and become ST_SEAMLESS_CON_UNIT only
                // when Seamless_Angle_Change is true.
                byType = (byte)MuxBase.GROUP_ATTR.ST_NOT_SEAMLESS_CON_UNIT;

                if (IsSeamlessAngleChange(pInvRow) == true)
                    byType = (byte)MuxBase.GROUP_ATTR.ST_SEAMLESS_CON_UNIT;

                if (m_pAllocator.AddPhysicalFileGroup(
                    byType, pIvFileIdChildren.Length, pFileIDingroup) == false)
                    return false;
                pFileIDingroup = null;
            }   // groupListのForの終わり

            groupList = null;
            return true;
        }

        /// <summary>
        /// Seq内の IDが重複していないかチェックする
        /// </summary>
        /// <param name="pRows">NewDataSet.Sequence_File_IDRowの配列</param>
        /// <returns>true:重複なし／flase;重複あり</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SeqOverlapCheck(object[] pRows, int attr)
        {
            NewDataSet.Sequence_File_IDRow pSeId = null;
            NewDataSet.Interleaved_File_IDRow pIdInv = null;
            // Each Seq_ID is compared only with the previous row's. For example, sorted IDs 1, 2,
            // 2 fail at the third row with "ID=2".
            int nPreSeq = -1;
            string strErrMsg = null;

            // attr 0 casts rows to Sequence_File_IDRow and attr 1 to Interleaved_File_IDRow. Any
            // other value returns false without recording an error.
            switch (attr)
            {
                case 0:
                    for (int i = 0; i < pRows.Length; i++)
                    {
                        pSeId = pRows[i] as NewDataSet.Sequence_File_IDRow;

                        if (nPreSeq == (int)pSeId.Seq_ID)
                        {
                            strErrMsg = string.Format("Seq_ID overlaps. ID={0}", pSeId.Seq_ID);
                            // Leaves only the for loop. The switch then ends normally, so just the
                            // first duplicate is reported.
                            break;
                        }

                        nPreSeq = (int)pSeId.Seq_ID;
                    }
                    break;
                case 1:
                    for (int i = 0; i < pRows.Length; i++)
                    {
                        pIdInv = pRows[i] as NewDataSet.Interleaved_File_IDRow;

                        if (nPreSeq == (int)pIdInv.Seq_ID)
                        {
                            strErrMsg = string.Format("Seq_ID overlaps. ID={0}", pIdInv.Seq_ID);
                            break;
                        }

                        nPreSeq = (int)pIdInv.Seq_ID;
                    }
                    break;
                default:
                    return false;
            }

            if (strErrMsg != null)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, strErrMsg);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool CheckGroupSeqID()
        {
            int i, j, count, invCount, seqCount;
            NewDataSet.Interleaved_unitRow[] pInvRow = null;
            NewDataSet.Sequence_unitRow[] pSeqRow = null;
            NewDataSet.Interleaved_File_IDRow[] pInvIdRow = null;
            NewDataSet.Sequence_File_IDRow[] pSeqIdRow = null;
            string strErrSef = null, strErrGr = null;
            int nSeGrCount;

            pInvIdRow = null;
            pSeqIdRow = null;

            pSeqRow = m_pFsDescriptor.Physical_dir_struct[0].GetSequence_unitRows();
            pInvRow = m_pFsDescriptor.Physical_dir_struct[0].GetInterleaved_unitRows();

            strErrSef = "Seq_ID specification item and a unspecified item are in Sequence_unit Group.";
            strErrGr = "Group_ID specification item and a unspecified item are in Sequence_unit or Interleaved_unit Group.";

            // The descriptor must contain at least one Sequence_unit or Interleaved_unit group.
            nSeGrCount = pSeqRow.Length + pInvRow.Length;
            if (nSeGrCount <= 0)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
                        this, "Not found <Sequence_unit> or <Interleaved_unit> in <Physical_dir_struct>");
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }

            // Despite its name, invCount counts groups of both kinds that carry a Group_ID.
            seqCount = invCount = 0;
            for (i = 0; i < pSeqRow.Length; i++)
            {
                if (pSeqRow[i].IsGroup_IDNull() == false)
                    invCount++;

                count = 0;
                pSeqIdRow = pSeqRow[i].GetSequence_File_IDRows();
                for (j = 0; j < pSeqIdRow.Length; j++)
                {
                    if (pSeqIdRow[j].IsSeq_IDNull() == false)
                        count++;
                }

                // Within a group, Seq_ID must be all or none. Example: 3 children with 2 Seq_IDs
                // gives 2 ≠ 0 and 2 ≠ 3, so it fails. An empty group passes.
                if (count != 0 && count != pSeqIdRow.Length)
                {
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, strErrSef);
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                    return false;
                }
            }   // pSeqRowのforの終わり

            for (i = 0; i < pInvRow.Length; i++)
            {
                if (pInvRow[i].IsGroup_IDNull() == false)
                    invCount++;

                count = 0;
                pInvIdRow = pInvRow[i].GetInterleaved_File_IDRows();
                for (j = 0; j < pInvIdRow.Length; j++)
                {
                    if (pInvIdRow[j].IsSeq_IDNull() == false)
                        count++;
                }

                if (count != 0 && count != pInvIdRow.Length)
                {
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, strErrSef);
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                    return false;
                }
            }   // pInvRowのforの終わり

            // Group_ID must also be all or none across every group. Example: 2 Sequence_unit and 1
            // Interleaved_unit group with 2 Group_IDs gives 2 ≠ 3, so it fails.
            if (invCount != 0 && invCount != nSeGrCount)
            {
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, strErrGr);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 指定されたグループはシームレス接続かのチェック
        /// </summary>
        /// <param name="pInvRow">mirroring pathを設定したいグループの
        ///                       NewDataSet.Interleaved_unitRowポインタ</param>
        /// <returns>true:シームレス接続／false:通常の接続</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsSeamlessAngleChange(NewDataSet.Interleaved_unitRow pInvRow)
        {
            // A missing Seamless_Angle_Change attribute counts as not seamless.
            if (pInvRow.IsSeamless_Angle_ChangeNull() == false &&
                pInvRow.Seamless_Angle_Change == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        ///  Physical_filenameからファイル名を取る
        /// </summary>
        /// <param name="nID">ファイルのシークエンスID</param>
        /// <returns>nIDと同一のシークエンスIDを持っているファイルのパス</returns>
        string IdToPath(uint nID)
        {
            NewDataSet.File_entryRow[] pFileRow = null;

            NewDataSet.directoryRow[] dirRow = null;

            // Searches every directory of the first Logical_dir_struct row and returns the
            // Sourcepath of the first entry whose File_ID matches. Returns null when nothing
            // matches.
            dirRow = m_pFsDescriptor.Logical_dir_struct[0].GetdirectoryRows();

            int len = dirRow.Length;
            for (int i = 0; i < len; i++)
            {
                pFileRow = dirRow[i].GetFile_entryRows();

                int len2 = pFileRow.Length;
                for (int k = 0; k < len2; k++)
                {
                    if (pFileRow[k].File_ID == nID)
                    {
                        return pFileRow[k].Sourcepath;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// ボリューム情報の設定
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetVolumeInfo()
        {
            NewDataSet.VolumeRow pVolRow = null;

            // Uses the first Volume row. The recording date is passed only when present, and
            // always before the identifier strings.
            pVolRow = m_pFsDescriptor.Volume[0];

            if (pVolRow.IsRecording_date_timeNull() == false)
            {
                DateTime date = pVolRow.Recording_date_time;
                m_pAllocator.SetRecordingDate(date);
            }

            bool result = m_pAllocator.SetVolumeInfo(
                pVolRow.Volume_ID,
                pVolRow.Volume_Set_ID,
                pVolRow.Application_ID,
                pVolRow.Implementation_ID,
                pVolRow.Implementation_Use,
                pVolRow.Logical_Volume_ID,
                pVolRow.File_Set_ID);

            return result;
        }


        // レイヤーブレークの設定
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetLayerBreak()
        {
            uint uiFileID = 0;
            uint uiStCounterId = 0;
            uint uiLayerBrkPts = 0;
            uint uiScope = 0;
            bool bPermitFlag = false;
            bool bHaveLayerBreak = false;

            // There are three cases. With no Layer_break row, everything is passed as zero or
            // false. With an M2TSFile row, its ID, STC ID and PTS are used, with Permission_scope
            // falling back to 0 and the permit flag set. Otherwise break_before_File_ID is
            // required.
            if (m_pFsDescriptor.Layer_break.Count != 0)
            {
                if (m_pFsDescriptor.M2TSFile.Count != 0)
                {
                    // m2tsfileを使用
                    uiFileID = m_pFsDescriptor.M2TSFile[0].File_ID;
                    uiStCounterId = m_pFsDescriptor.M2TSFile[0].stc_id;
                    uiLayerBrkPts = m_pFsDescriptor.M2TSFile[0].Layer_break_PTS;

                    if (m_pFsDescriptor.M2TSFile[0].IsPermission_scopeNull() == false)
                    {
                        uiScope = m_pFsDescriptor.M2TSFile[0].Permission_scope;
                    }

                    bPermitFlag = true;
                }
                else
                {
                    // layer_breakを使用
                    if (m_pFsDescriptor.Layer_break[0].Isbreak_before_File_IDNull() == true)
                    {
                        m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL,
                            this, "break_before_File_ID is not specified.");
                        SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                        return false;
                    }

                    uiFileID = m_pFsDescriptor.Layer_break[0].break_before_File_ID;
                }

                bHaveLayerBreak = true;
            }

            bool result = m_pAllocator.SetLayerBreak(bHaveLayerBreak, bPermitFlag, uiFileID,
                uiStCounterId, uiLayerBrkPts, uiScope);
            return result;
        }

        /// <summary>
        /// シームレス接続の情報を設定
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetSeamlessConUnit()
        {
            // Each call replaces any earlier unit. A negative result from ReadFromFsDesc means
            // failure.
            m_pScUnit = new CSeamlessConUnit(m_pFsDescriptor, m_pAllocator);
            m_pScUnit.SetError(m_pError);
            if (m_pScUnit.ReadFromFsDesc() < 0)
                return false;

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetMetadataMirrorPos()
        {
            int MirrorBeforeId;
            NewDataSet.Metadata_mirrorRow metadata_mirror_Row = null;

            // Without a Metadata_mirror row there is nothing to set, and the step succeeds.
            if (m_pFsDescriptor.Metadata_mirror.Count <= 0)
                return true;

            metadata_mirror_Row = m_pFsDescriptor.Metadata_mirror[0];
            
            MirrorBeforeId = metadata_mirror_Row.mirror_before_File_ID;

            // The mirror flags are set only after the allocator accepts the ID, so a rejected ID
            // leaves them unchanged.
            if (m_pAllocator.IsMirrorBeforeOK((uint)MirrorBeforeId) == false)
                return false;
            m_pAllocator.IsMirrorSpec = true;
            m_pAllocator.MirrorBeforeID = MirrorBeforeId;

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCPInfo()
        {
            bool rc = false;

            // A CMF type other than SONY or BDCMF returns false here without recording an error.
            if (m_pAllocator.CMFType == (ushort)CMFTYPE.SONY)
            {
                rc = SetCPInfoSonyCMF();
            }
            else if (m_pAllocator.CMFType == (ushort)CMFTYPE.BDCMF)
            {
                rc = SetCPInfoBDCMF();
            }
 
            return rc;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCPSFileInfo()
        {
            bool rc = false;

            // Each CMF type first sets the per-file info and then checks unit numbers. An unknown
            // type records an internal error and leaves rc false.
            switch (m_pAllocator.CMFType)
            {
                case (ushort)CMFTYPE.SONY:
                    rc = SetCPSFileInfoSonyCMF();
                    if (rc == true)
                    {
                        rc = CheckCPSUnitNoSonyCMF();
                    }
                    break;
                case (ushort)CMFTYPE.BDCMF:
                    rc = SetCPSFileInfoBDCMF();
                    if (rc == true)
                    {
                        rc = CheckCPSUnitNoBDCMF();
                    }
                    break;
                default:
                    ushort cmftype =m_pAllocator.CMFType;
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL, this, String.Format("Internal error : Invalid CMFType ({0})", cmftype));
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                    break;

            }

            // COpy Permissioninの設定
            if (rc == true)
            {
                // Copy-permission indicators are set only after the per-file info and unit-number
                // check have succeeded.
                rc = SetCopyPermissionIndicatorInfo();
            }
            return rc;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCPSFileInfoSonyCMF()
        {
            int i;
            NewDataSet.CPS_FileRow[] pFRows;
            CAllocationFile pFData;
            NewDataSet.SonyCMF_CP_InfoRow[] pSonyInfos = null;
            NewDataSet.SonyCMF_CP_InfoRow pSonyInfo = null;
            byte Variation_No, Segment_No, SKB_num;
            uint FileID;
            UInt16 CPSUnitNo;
            string strError= null;
            string errmsg=null;
            bool IsPlainFile;

            pSonyInfos = null;
            pSonyInfo = null;
            pFRows = null;
            pFData = null;
            strError = null;
            errmsg = null;
            IsPlainFile = false;

            // With no valid copy-permission info there is nothing to assign, and the step
            // succeeds.
            if (m_pAllocator.CpInfo.IsValid == false)
            {
                return true;  // CopyPermission = "none"の場合は不要
            }

            pSonyInfos = m_pFsDescriptor.CP_Info[0].GetSonyCMF_CP_InfoRows();
            if (pSonyInfos.Length <= 0)
            {
                //  Info無しなら抜けて良い。XMLのチェックで出来る筈。
                return true;
            }
            // Only the first SonyCMF_CP_Info row of the first CP_Info row is read.
            pSonyInfo = pSonyInfos[0];
            pFRows = pSonyInfo.GetCPS_FileRows();
            for (i = 0; i < pFRows.Length; i++)
            {

                FileID = pFRows[i].FileID;
                CPSUnitNo = pFRows[i].CPS_Unit_No;
                IsPlainFile = false;

                // Defaults for missing attributes: SKB_No 0, Segment_No and Variation_No 255, and
                // Is_Plain_File false.
                if (pFRows[i].IsSKB_NoNull() == true)
                {
                    SKB_num = (byte)0;
                }
                else
                {
                    SKB_num = pFRows[i].SKB_No;
                }
                if (pFRows[i].IsSegment_NoNull() == true)
                {
                    Segment_No = (byte)255;
                }
                else
                {
                    Segment_No = pFRows[i].Segment_No;
                }
                if (pFRows[i].IsVariation_NoNull() == true)
                {
                    Variation_No = (byte)255;
                }
                else
                {
                    Variation_No = pFRows[i].Variation_No;
                }
                if (pFRows[i].IsIs_Plain_FileNull() == false)
                {
                    IsPlainFile = pFRows[i].Is_Plain_File;
                }
                pFData = m_pAllocator.SetCPSFileInfo(FileID, CPSUnitNo, SKB_num, Segment_No, Variation_No, IsPlainFile);

                // A null result means the FileID matched no allocated file.
                if (pFData == null)
                {
                    errmsg = String.Format("CPS_File not found. FileID={0}", FileID);
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, errmsg);
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                    return false;
                }
                // Copy-protected files must be stream (clip) files. Any other file fails with its
                // image path in the message.
                if (pFData.IsStreamFile == false)
                {
                    strError = String.Format("The file specified for a file of CP is not Clip. File={0}", pFData.PathInImage);
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_FS_XML_ANALYZE_FAIL, this, strError);
                    SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                    return false;
                }
            }
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCPSFileInfoBDCMF()
        {
            CBDCMFChecker pBDCChecker = null;
            bool rc;

            string strCmfPath = null;
            Exception exces = null;
            ArrayList files = null;

            pBDCChecker = null;
            exces = null;

            // A null or empty CMF path means no BDCMF was specified, so there is nothing to check.
            strCmfPath = CStaff.GetBDCmfPath(m_pFsDescriptor);
            if (strCmfPath == null || strCmfPath.Length == 0)
            {
                // Not specified
                return true;
            }

            rc = true;

            // 候補となるファイルのリスト取得
            files = m_pAllocator.GetPhysicalFileList();

            pBDCChecker = new CBDCMFChecker(m_pED, m_pWD);
            pBDCChecker.SetAllocator(m_pAllocator);
            pBDCChecker.SetError(m_pError);
            pBDCChecker.SetFileList(files);

            try
            {
                // Open, DoCheck and SetClipFileInfs run in that order, each only if the previous
                // one returned true.
                rc = pBDCChecker.Open(strCmfPath, false);
                if (rc == true)
                {
                    rc = pBDCChecker.DoCheck();
                }

                if (rc == true)
                {
                    rc = pBDCChecker.SetClipFileInfs();
                }

                pBDCChecker.Close();
            }
            catch (Exception ex)
            {
                // An exception from any checker call is recorded as STS_EXCEPTION and the step
                // returns false.
                exces = ex;
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_EXCEPTION, this, exces.Message);
                SetErrorInfo(MuxCommon.MuxStatusCode.MUX_STS_FS_XML_ANALYZE_FAIL, m_pError.GetErrorList());
                return false;
            }
            finally
            {
                // Runs on both the normal path and the exception path, so the checker is closed
                // either way.
                pBDCChecker.Close();
            }

            return rc;
        }

    }
}
