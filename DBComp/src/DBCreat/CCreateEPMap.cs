/*
 * Builds the EP map of a clip. For each stream PID it reads that PID's CPI records from the
 * intermediate files of the sequences and turns them into a list of CPIData entries. Each entry
 * then becomes one fine entry, and a coarse entry is opened whenever the coarse part of the PTS or
 * the SPN changes. Create drives the whole flow: it calls createCPITbl, which rebuilds the shared
 * m_pCPIData list for each PID and picks a builder by application type and stream coding type.
 * When play list marks are given, deletion priorities are raised around each mark before the fine
 * table is culled. The byte address of each per-PID block is summed up from the entry counts as
 * the loop goes.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using MuxCommon;
using DBComp.dBparse;

namespace DBComp.DBCreat
{
    partial class CCreateEPMap : MuxBase.MuxWNotice
    {
        /// <summary>
        /// Play list mark times, read by setPriority as PTS values after doubling; null when the
        /// clip has no marks.
        /// </summary>
        public uint[] markList;
        /// <summary>
        /// True only when the constructor with marks was used; it turns on the priority and cull
        /// steps in createCPITbl.
        /// </summary>
        private bool isBDPuls;


        private string m_pIMFDir;
        private byte m_byNumSSQ;
        /// <summary>
        /// Per-PID inputs that Create reads as IMFData_CPIList elements after createPIDTbl has run;
        /// its count becomes number_of_stream_PID_entries.
        /// </summary>
        private ArrayList m_pPIDTbl;
        /// <summary>
        /// Entries of the PID now being processed: createCPITbl replaces the list for every PID,
        /// registCPIData appends to it, and Create reads it in order to build the coarse and fine
        /// tables.
        /// </summary>
        private ArrayList m_pCPIData;
        private string m_clipName;
        /// <summary>
        /// Application type of the clip; the value 3 selects the GOP-start-only builder in
        /// createCPITbl.
        /// </summary>
        private int m_ApplicationType;

        /// <summary>
        /// Constructor used when play list marks are known; marks may still be null, which skips
        /// setPriority but keeps the cull step.
        /// </summary>
        public CCreateEPMap(string pIMFDir,
                            byte byNumSSQ,
                            int iApplicationType,
                            string clipName,
                            MuxBase.WarningDelegate pWD,
                            uint[] marks) : base(pWD) 
        {
            m_ApplicationType = iApplicationType;
            m_pIMFDir = pIMFDir;
            m_byNumSSQ = byNumSSQ;
            isBDPuls = true;
            markList = marks;
            m_clipName = clipName;
        }

        /// <summary>
        /// Constructor without marks, so neither the priority setting nor the culling runs.
        /// </summary>
        public CCreateEPMap(string pIMFDir,
                            byte byNumSSQ,
                            int iApplicationType,
                            string clipName,
                            MuxBase.WarningDelegate pWD) : base(pWD)
        {
            m_ApplicationType = iApplicationType;
            m_pIMFDir = pIMFDir;
            m_byNumSSQ = byNumSSQ;
            isBDPuls = false;
            markList = null;
            m_clipName = clipName;
        }
        #region EP_Map作成
        /// <summary>
        /// Fills pData with one Stream_PID_entry and one EP_map_for_one_stream_PID_entry per PID,
        /// in the same order; any lists already in pData are replaced.
        /// </summary>
        public void Create(CParseClipDescriptor.EP_map pData)
        {
            const bool bTrue = true;

            IMFData_CPIList pCPIList = null;
            CParseClipDescriptor.Stream_PID_entry pStreamPID = null;
            CPIData pCPIData;
            CParseClipDescriptor.EP_fine_entry pEPFine = null;
            CParseClipDescriptor.EP_map_for_one_stream_PID_entry pEPMapForOnePID = null;
            CParseClipDescriptor.EP_coarse_entry pEPCoarse = null;

            pCPIData = null;
            pEPFine = null;
            // Running byte offset of the next per-PID block, counted from the end of the stream
            // PID entry table.
            uint uiFTableStartAddr = 0;
            createPIDTbl();

            pData.number_of_stream_PID_entries = (byte)m_pPIDTbl.Count;
            pData.loop_EP_map_for_one_stream_PID = new ArrayList();
            pData.loop_stream_PID_entries = new ArrayList();

            for (byte i = 0; i < pData.number_of_stream_PID_entries; i++)
            {
                pCPIList = m_pPIDTbl[i] as IMFData_CPIList;

                createCPITbl(pCPIList);
                pStreamPID = new CParseClipDescriptor.Stream_PID_entry();
                pEPMapForOnePID = new CParseClipDescriptor.EP_map_for_one_stream_PID_entry();
                pEPMapForOnePID.ep_map_for_one_stream_PID.loop_EP_coarse_entries = new ArrayList();
                pEPMapForOnePID.ep_map_for_one_stream_PID.loop_EP_fine_entries = new ArrayList();


                uint uiFInerSPN;
                ushort uiFInerPTS;
                ushort uiCInerPTS;
                uint uiCInerSPN;
                uint uiBefFInerSPN;
                ushort uiBefFInerPTS;
                ushort uiBefCInerPTS;
                uint uiBefCInerSPN;
                // The previous coarse values start at zero for every PID, so a first record not
                // flagged as STC start still opens a coarse entry unless its coarse PTS is 0 and
                // its SPN is below 131072.
                uiBefFInerSPN = 0;
                uiBefCInerSPN = 0;
                uiBefCInerPTS = 0;

                for (int j = 0; j < m_pCPIData.Count; ++j)
                {
                    pCPIData = m_pCPIData[j] as CPIData;

                    // fine 作成のためのデータ取り出し
                    uiFInerPTS = getPTSFine(pCPIData.uiPTS);

                    uiFInerSPN = getSPNFine(pCPIData.uiStartSPN);
                    // coarse 作成のためのデータ取り出し
                    uiCInerPTS = getPTSCoarse(pCPIData.uiPTS);
                    uiCInerSPN = getSPNCoarse(pCPIData.uiStartSPN);

                    // A coarse entry is opened when the record starts an STC, or when its 14-bit
                    // coarse PTS or its SPN above the low 17 bits differs from the last coarse
                    // entry. Example: previous coarse SPN 100000 (>>17 = 0), current SPN 140000
                    // (>>17 = 1), same coarse PTS, so a new coarse entry is made.
                    bool bIsSameCoarse = pCPIData.bIsSTCStart;
                    if (!bIsSameCoarse)
                    {
                        if (uiCInerPTS != uiBefCInerPTS ||
                            (uiCInerSPN >> 17) != (uiBefCInerSPN >> 17))// 同じエントリ内可否判定
                        {
                            bIsSameCoarse = true;
                        }
                    }
                    if (bIsSameCoarse == bTrue)
                    {
                        // create coarseデータ
                        pEPCoarse = new CParseClipDescriptor.EP_coarse_entry();
                        // j is also the index of the fine entry added below in this same pass,
                        // because every record adds exactly one fine entry, so the coarse entry
                        // points at its first fine entry.
                        pEPCoarse.ref_to_EP_fine_id = (uint)j;
                        pEPCoarse.PTS_EP_coarse = uiCInerPTS;
                        uiBefCInerPTS = uiCInerPTS;
                        pEPCoarse.SPN_EP_coarse = uiCInerSPN;
                        uiBefCInerSPN = uiCInerSPN;

                        // データ登録
                        pEPMapForOnePID.ep_map_for_one_stream_PID.loop_EP_coarse_entries.Add(pEPCoarse);
                        pStreamPID.number_of_EP_coarse_entries++;
                    }

                    // create fineデータ
                    pEPFine = new CParseClipDescriptor.EP_fine_entry();
                    // Only PID 0x1011 keeps the record's angle change flag; every other PID writes
                    // false.
                    if (pCPIList.uiPID == 0x1011)
                    {
                        pEPFine.is_angle_change_point = pCPIData.bIsAngleChangePoint;
                    }
                    else
                    {
                        pEPFine.is_angle_change_point = false;
                    }
                    pEPFine.I_end_position_offset = pCPIData.byIEndOffset;
                    pEPFine.PTS_EP_fine = uiFInerPTS;
                    uiBefFInerPTS = uiFInerPTS;
                    pEPFine.SPN_EP_fine = uiFInerSPN;
                    uiBefFInerSPN = uiFInerSPN;

                    // データ登録
                    pEPMapForOnePID.ep_map_for_one_stream_PID.loop_EP_fine_entries.Add(pEPFine);
                    pStreamPID.number_of_EP_fine_entries++;
                }

                // EP_fine_start_addressの登録
                pEPMapForOnePID.ep_map_for_one_stream_PID.EP_fine_table_start_address = (uint)((pStreamPID.number_of_EP_coarse_entries * 64u + 32) >> 3);

                // StreamPID_entry作成
                pStreamPID.stream_PID = pCPIList.uiPID;
                // Coding types that match none of these branches leave EP_stream_type at its
                // default 0.
                if (pCPIList.byStream_coding_type == 0x02 ||
                    pCPIList.byStream_coding_type == 0x1B ||
                    pCPIList.byStream_coding_type == 0xEA
                    )
                {
                    pStreamPID.EP_stream_type = (byte)CCreateEPMap.EpStreamType.EpStreamTypeVideo; //video_stream
                }
                else if (pCPIList.byStream_coding_type == 0x80 ||
                       pCPIList.byStream_coding_type == 0x81 ||
                       pCPIList.byStream_coding_type == 0x83 ||
                       pCPIList.byStream_coding_type == 0x84 ||
                       pCPIList.byStream_coding_type == 0x85 ||
                       pCPIList.byStream_coding_type == 0x86 ||
                       pCPIList.byStream_coding_type == 0x82
                        )
                {
                    pStreamPID.EP_stream_type = (byte)CCreateEPMap.EpStreamType.EpStreamTypePrimaryAudio;//primary_audio_stream
                }
                else if (pCPIList.byStream_coding_type == 0xA1 ||
                       pCPIList.byStream_coding_type == 0xA2
                        )
                {
                    pStreamPID.EP_stream_type = (byte)CCreateEPMap.EpStreamType.EpStreamTypeSecondaryAudio;//secondary_audio_stream
                }
                else if (pCPIList.byStream_coding_type == 0x90
                        )
                {
                    pStreamPID.EP_stream_type = (byte)CCreateEPMap.EpStreamType.EpStreamTypePG;//presentation_graphics_stream
                }
                else if (pCPIList.byStream_coding_type == 0x91
                        )
                {
                    pStreamPID.EP_stream_type = (byte)CCreateEPMap.EpStreamType.EpStreamTypeIG;//interactive_graphics_stream
                }

                // The block starts after the PID entry table (12 bytes per PID plus 2) and after
                // all earlier blocks. Example with 2 PIDs: the table ends at (2*96+16)>>3 = 26, so
                // the first block starts at 26. With 3 coarse and 10 fine entries it takes
                // (192+32+320)>>3 = 68 bytes, so the second block starts at 94.
                pStreamPID.EP_map_for_one_stream_PID_start_address = (uint)(((pData.number_of_stream_PID_entries * 96 + 16) >> 3) + uiFTableStartAddr);
                uiFTableStartAddr += (uint)(((pStreamPID.number_of_EP_coarse_entries * 64) + 32 + (pStreamPID.number_of_EP_fine_entries * 32)) >> 3);
                pData.loop_stream_PID_entries.Add(pStreamPID);
                pData.loop_EP_map_for_one_stream_PID.Add(pEPMapForOnePID);
            }
        }
        /// <summary>
        /// Rebuilds m_pCPIData for one PID. The builders run first because setPriority and the cull
        /// step work on the finished list.
        /// </summary>
        private void createCPITbl(IMFData_CPIList pCPIList)
        {
            m_pCPIData = new ArrayList();            
            // Application type 3 uses the GOP-start builder; every other type uses the builder
            // that dispatches on coding type.
            if (m_ApplicationType == 3)
            {
                createBSMainCPITbl(pCPIList);
            }
            else
            {
                createNormalCPITbl(pCPIList);
            }

            // 削除優先度の設定
            if (isBDPuls == true)
            {
                if (markList != null)
                {
                    setPriority();
                }
                cullCheckFineTable();
            }
        }


        /// <summary>
        /// Walks the sequences in order, opening each sequence's CPI file for this PID and handing
        /// the open reader to the builder for its coding type, so the entries of all sequences
        /// collect in one list in sequence order.
        /// </summary>
        private void createNormalCPITbl(IMFData_CPIList pCPIList)
        {
            CIMF_cpi pIMF = null;
            byte bySeqID;

            // デコードエントリ用先頭PTS・SPN
            ulong uiBefPTS, uiBefSPN;
            IMFData_CPI cpiData = new IMFData_CPI();
            bool bIsStart = true;
            uiBefPTS = 0;
            uiBefSPN = 0;

            pIMF = new CIMF_cpi(m_pIMFDir, 0);
            try
            {
                for (bySeqID = 0; bySeqID < m_byNumSSQ; bySeqID++)
                {
                    pIMF.Open( bySeqID, pCPIList.pCPIFileName );
                    if(pCPIList.byStream_coding_type == 0x02 ||
                        pCPIList.byStream_coding_type == 0x1B ||
                       pCPIList.byStream_coding_type == 0xEA)    //mpeg2
                    {
                        createVideoCPITbl(pCPIList, pIMF, bySeqID);
                    }
                    else if (pCPIList.byStream_coding_type == 0x83)
                    {
                        createPAudioDLLCPITbl(pCPIList, pIMF, bySeqID);
                    }
                    else if (pCPIList.byStream_coding_type == 0x80 ||
                        pCPIList.byStream_coding_type == 0x81 ||
                        pCPIList.byStream_coding_type == 0x84 ||
                        pCPIList.byStream_coding_type == 0x85 ||
                        pCPIList.byStream_coding_type == 0x86 ||
                        pCPIList.byStream_coding_type == 0x82)
                    {
                        createPAudioCPITbl(pCPIList, pIMF, bySeqID);
                    }
                    else if (pCPIList.byStream_coding_type == 0xA1 ||
                        pCPIList.byStream_coding_type == 0xA2)
                    {
                        createSAudioCPITbl(pCPIList, pIMF, bySeqID);
                    }
                    else if (pCPIList.byStream_coding_type == 0x90)
                    {
                        createPGCPITbl(pCPIList, pIMF, bySeqID);
                    }
                    else if (pCPIList.byStream_coding_type == 0x91)
                    {
                        createIGCPITbl(pCPIList, pIMF, bySeqID);
                    }
                    else
                    {
                        //未サポートtable
                        pIMF.Close();
                    }
                }
                // After all sequences, an empty list is reported through ThrowMuxErr as
                // MUX_ERR_INPUT_EP_MAP_NO_ENTRY with the intermediate directory; the finally below
                // still closes the reader.
                if (m_pCPIData.Count == 0)
                {
                    ThrowMuxErr(MuxStatusCode.MUX_ERR_INPUT_EP_MAP_NO_ENTRY, m_pIMFDir);
                }
            }
            finally
            {
                pIMF.Close();
            }
        }




        /// <summary>
        /// Builder for application type 3. Only video coding types register anything, and only the
        /// first GOP-start record after the start or after a sequence end code is kept.
        /// </summary>
        private void createBSMainCPITbl(IMFData_CPIList pCPIList)
        {
            CIMF_cpi pIMF = null;
            byte bySeqID;
            bool bSTC_Start = true;

            // デコードエントリ用先頭PTS・SPN
            ulong uiBefPTS, uiBefSPN;
            IMFData_CPI pCPIData = new IMFData_CPI();

            bool bStart = true;
            uiBefPTS = 0;
            uiBefSPN = 0;
            // bRetSeq is reset for each sequence, so the first entry registered in a sequence is
            // flagged as STC start. bStart is not reset, so if a sequence did not end with a
            // sequence end code, the next sequence registers nothing until such a code is read.
            bool bRetSeq = true;

            pIMF = new CIMF_cpi(m_pIMFDir, 0);
            for (bySeqID = 0; bySeqID < m_byNumSSQ; bySeqID++)
            {
                bRetSeq = true;
                pIMF.Open(bySeqID, pCPIList.pCPIFileName);
                // The try/finally closes each sequence's file even when reading throws.
                try
                {
                    while (pIMF.ReadVideoRecord(ref pCPIData))
                    {
                        if (pCPIList.byStream_coding_type == 0x02 ||
                            pCPIList.byStream_coding_type == 0x1B ||
                            pCPIList.byStream_coding_type == 0xEA)    //mpeg2
                        {
                            // GOP先頭のみ登録(BSMainCPIの場合) 
                            if (bStart == true
                                 && pCPIData.beginningOfGopFlag == true)
                            {
                                registCPIData(pCPIList.byStream_coding_type, ref pCPIData, bRetSeq, ref uiBefPTS, ref uiBefSPN);
                                bStart = false;
                                bRetSeq = false;
                            }

                            // A sequence end code re-arms registration, so the next GOP-start
                            // record becomes an entry.
                            if (pCPIData.sequenceEndCodeFlag == true)
                            {
                                bStart = true;
                            }
                        }
                    }
                }
                finally
                {
                    pIMF.Close();
                }
            }
            // Same empty-list error as the normal builder, raised after all sequences have been
            // read.
            if (m_pCPIData.Count == 0)
            {
                ThrowMuxErr(MuxStatusCode.MUX_ERR_INPUT_EP_MAP_NO_ENTRY, m_pIMFDir);
            }
        }


        // CPIData データ登録
        private void registCPIData(
                            byte byStream_coding_type,              // ファイルの種類
                            ref IMFData_CPI pCPIData,               // データ
                            [MarshalAs(UnmanagedType.U1)] bool bIsSTCStart,       // 登録データのSTC先頭判定
                            ref ulong pBefPTS,              // 重複プリント防止のための直前の登録済みPTS
                            ref ulong pBefSPN               // 重複プリント防止のための直前の登録済みSPN
                            )
        {
            const bool bTrue = true;
            CPIData pCPI = null;
            // CPIData 初期化
            pCPI = new CPIData();

            // Appends one entry built from the record and writes its PTS and start SPN back
            // through pBefPTS and pBefSPN, which the PG and IG builders compare with the next
            // record.
            pCPI.uiPTS = pCPIData.uiPTS;
            pBefPTS = pCPI.uiPTS;
            pCPI.uiStartSPN = pCPIData.uiStartSPN;
            pBefSPN = pCPI.uiStartSPN;
            pCPI.bIsSTCStart = bIsSTCStart;

            pCPI.bIsAngleChangePoint = pCPIData.bIsAngleChangePoint;
            // Angle change points start at priority 3; setPriority only raises priorities, so
            // marks never lower them.
            if (pCPI.bIsAngleChangePoint == bTrue)
            {
                pCPI.byDelPriority = 3;
            }
            else
            {
                pCPI.byDelPriority = 0;
            }

            // Iピクチャ存在時
            if (byStream_coding_type == 0x2 ||
                byStream_coding_type == 0x1B ||
                byStream_coding_type == 0xEA)
            {
                // 間隔判定による I_end_position_offset 取得
                if (pCPIData.uiEndSPN >= pCPIData.uiStartSPN)
                {
                    // The span is (end - start + 1) source packets of 192 bytes each. Non-video
                    // types, and records whose end SPN is below the start SPN, keep byIEndOffset
                    // at 0. Example: start 100, end 799 gives 700 * 192 = 134400 bytes, the second
                    // band, so the offset is 2.
                    uint uiSTCInerv = (pCPIData.uiEndSPN - pCPIData.uiStartSPN + 1) * 192;

                    if (uiSTCInerv < 131072)		// 0.128MB
                    {
                        pCPI.byIEndOffset = 1;
                    }
                    else if (uiSTCInerv < 262144)	// 0.256MB
                    {
                        pCPI.byIEndOffset = 2;
                    }
                    else if (uiSTCInerv < 393216)	// 0.384MB
                    {
                        pCPI.byIEndOffset = 3;
                    }
                    else if (uiSTCInerv < 589824)	// 0.576MB
                    {
                        pCPI.byIEndOffset = 4;
                    }
                    else if (uiSTCInerv < 917504)	// 0.896MB
                    {
                        pCPI.byIEndOffset = 5;
                    }
                    else if (uiSTCInerv < 1310720)	// 1.28MB
                    {
                        pCPI.byIEndOffset = 6;
                    }
                    else
                    {
                        pCPI.byIEndOffset = 7;
                    }
                }
            }
            m_pCPIData.Add(pCPI);
        }

        /// <summary>
        /// Pairs records: a byType 0 record is held, and when a later byType 2 record has the same
        /// PTS, the held record is registered. Only the first registered entry of each call, that
        /// is of each sequence, is flagged as STC start.
        /// </summary>
        private void createPAudioDLLCPITbl(IMFData_CPIList pCPIList, CIMF_cpi pIMF, int bySeq)
        {
            // 直前に登録したPTS保持用
            bool bStart = true;
            IMFData_CPI pOldCPI = new IMFData_CPI();
            IMFData_CPI pCPI;
            ulong uiBefFPTS;
            ulong uiBefSPN;
            uiBefFPTS = 0;
            pCPI = new IMFData_CPI();
            uiBefSPN = 0;
            while (pIMF.ReadRecord(ref pCPI))
            {
                // 先頭データの場合は前回PTS保持
                if (pCPI.byType == 0)
                {

                    // 手持ち変数に登録してパフォ上げる
                    pOldCPI = pCPI;
                }
                //後ろ側で保存するように
                else if (pCPI.byType == 2)
                {
                    if (pOldCPI.uiPTS == pCPI.uiPTS)
                    {
                        registCPIData(pCPIList.byStream_coding_type, ref pOldCPI, bStart, ref uiBefFPTS, ref uiBefSPN);
                        bStart = false;
                    }
                }
                uiBefFPTS = pCPI.uiPTS;
            }
        }

        /// <summary>
        /// Keeps PG records (byType 0x16) whose compositionState is not 0, at most one per 512-unit
        /// PTS step. A record is registered when it is the first of the sequence or when PTS
        /// &gt;&gt; 9 differs from that of the last registered record. Example: after PTS 90000
        /// (&gt;&gt;9 = 175), PTS 90050 is skipped and PTS 90200 (&gt;&gt;9 = 176) is registered.
        /// </summary>
        private void createPGCPITbl(IMFData_CPIList pCPIList, CIMF_cpi pIMF, int bySeq)
        {
            ulong uiBefFPTS, uiBefSPN;
            uiBefFPTS = 0;
            uiBefSPN = 0;
            bool bSTC_Start = true;
            IMFData_CPI pCPIData;
            pCPIData = new IMFData_CPI();

            while (pIMF.ReadRecord(ref pCPIData))
            {
                if (pCPIData.byType == 0x16)   //PG
                {
                    if (pCPIData.compositionState != 0)
                    {
                        if (bSTC_Start == true ||
                            (pCPIData.uiPTS >> 9) != (uiBefFPTS >> 9))
                        {
                            registCPIData(pCPIList.byStream_coding_type, ref pCPIData, bSTC_Start, ref uiBefFPTS, ref  uiBefSPN);
                            bSTC_Start = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same selection as createPGCPITbl, applied to IG records of byType 0x18.
        /// </summary>
        private void createIGCPITbl(IMFData_CPIList pCPIList, CIMF_cpi pIMF, int bySeq)
        {
            ulong uiBefFPTS, uiBefSPN;
            uiBefFPTS = 0;
            uiBefSPN = 0;
            bool bSTC_Start = true;
            IMFData_CPI pCPIData;
            pCPIData = new IMFData_CPI();

            while (pIMF.ReadRecord(ref pCPIData))
            {
                if (pCPIData.byType == 0x18)   //IG
                {
                    if (pCPIData.compositionState != 0)
                    {
                        if (bSTC_Start == true ||
                            (pCPIData.uiPTS >> 9) != (uiBefFPTS >> 9))
                        {
                            registCPIData(pCPIList.byStream_coding_type, ref pCPIData, bSTC_Start, ref uiBefFPTS, ref uiBefSPN);
                            bSTC_Start = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Raises the entry's priority to priority and never lowers it.
        /// </summary>
        private void setPriority(CPIData cpi,byte priority)
        {
            if (cpi.byDelPriority < priority)
            {
                cpi.byDelPriority = priority;
            }
        }

        /// <summary>
        /// Finds the first entry after markPTS. It gets 2 if its PTS is exactly markPTS + 1,
        /// otherwise 1, and the entry just before it (the last at or before the mark) gets 2.
        /// Example: entries at 100, 200 and 300 with mark 150 give 200 priority 1 and 100 priority
        /// 2. If no entry lies after the mark, the last entry gets 2.
        /// </summary>
        private void setPriority(ulong markPTS)
        {
            CPIData curData = null;
            int i;
            CPIData befData = null;

            for (i = 0; i < m_pCPIData.Count; i++)
            {
                curData = (CPIData)m_pCPIData[i];
                if (curData.uiPTS > markPTS)
                {
                    if (curData.uiPTS == (markPTS + 1))
                    {
                        setPriority(curData, 2);
                    }
                    else
                    {
                        setPriority(curData, 1);
                    }
                    if (befData != null)
                    {
                        setPriority(befData, 2);
                    }
                    return;
                }

                befData = curData;
            }
            setPriority(curData, 2);
        }
        /// <summary>
        /// Applies each mark in turn; since setPriority only raises values, the result does not
        /// depend on the order of the marks.
        /// </summary>
        private void setPriority()
        {
            if (markList == null)
            {
                return;
            }

            for (int i = 0; i < markList.Length; i++)
            {
                // Doubled in long arithmetic, so a mark above 2^31 does not wrap; for example,
                // 45000 becomes PTS 90000.
                ulong pts = (ulong)(markList[i] * 2L);
                setPriority(pts);
            }
        }

        /// <summary>
        /// Fine PTS is bits 9 to 19 of the PTS (11 bits); for example, PTS 1000000 gives 1953.
        /// </summary>
        private UInt16 getPTSFine(ulong uiPTS)
        {
            UInt16 uiP = (UInt16)(uiPTS >> 9 & 0x000007FF);
            return uiP;
        }

        /// <summary>
        /// Coarse PTS is bits 19 to 32 of the PTS (14 bits), so it shares bit 19 with the fine
        /// part; for example, PTS 1000000 gives 1.
        /// </summary>
        private UInt16 getPTSCoarse(ulong uiPTS)
        {
            UInt16 uiP = 0;

            uiP = (UInt16)(uiPTS >> 19 & 0x00003FFF);//14ｂｉｔ切り取り
            return uiP;
        }

        /// <summary>
        /// Fine SPN is the low 17 bits; for example, SPN 200000 gives 68928.
        /// </summary>
        private uint getSPNFine(uint uiSPN)
        {
            uint uiS = (uiSPN & 0x0001FFFF);
            return uiS;
        }

        /// <summary>
        /// Coarse SPN is the full SPN; Create compares only its part above the low 17 bits when
        /// deciding on a new coarse entry.
        /// </summary>
        private uint getSPNCoarse(uint uiSPN)
        {
            uint uiS = uiSPN;
            return uiS;
        }
        #endregion

        /// <summary>
        /// One EP entry candidate. byDelPriority starts at 3 for angle change points and 0
        /// otherwise, and setPriority raises it.
        /// </summary>
        private class CPIData
        {
            public ulong uiPTS;
            public uint uiStartSPN;
            public byte byIEndOffset;
            public bool bIsSTCStart;
            public bool bIsAngleChangePoint;
            public byte byDelPriority;
        }

        /// <summary>
        /// Values written to EP_stream_type of each PID entry.
        /// </summary>
        private enum EpStreamType
        {
            EpStreamTypeVideo = 1,
            EpStreamTypePrimaryAudio = 3,
            EpStreamTypeSecondaryAudio = 4,
            EpStreamTypePG = 6,
            EpStreamTypeIG = 7
        };
    }
}
