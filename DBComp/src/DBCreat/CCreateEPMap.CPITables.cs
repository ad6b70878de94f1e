using System;
using System.Collections;
using MuxCommon;
using DBComp.dBparse;

namespace DBComp.DBCreat
{
    partial class CCreateEPMap
    {
        #region EP_Map作成
        /// <summary>
        /// Reads every line of cpi.list into m_pPIDTbl, one IMFData_CPIList per PID.
        /// </summary>
        private void createPIDTbl()
        {
            CIMF_cpilist pIMF = new CIMF_cpilist(m_pIMFDir, 0);
            IMFData_CPIList pCPIList;

            m_pPIDTbl = new ArrayList();
            // ReadLine leaves pData unchanged at end of file, so null marks the end.
            for (;;)
            {
                pCPIList = null;
                pIMF.ReadLine(ref pCPIList);
                if (pCPIList == null)
                {
                    break;
                }
                m_pPIDTbl.Add(pCPIList);
            }
        }

        /// <summary>
        /// Registers the first record of each GOP (beginningOfGopFlag); the first registered
        /// entry of the sequence is flagged as an STC start.
        /// </summary>
        private void createVideoCPITbl(IMFData_CPIList pCPIList, CIMF_cpi pIMF, int bySeq)
        {
            ulong uiBefFPTS, uiBefSPN;
            uiBefFPTS = 0;
            uiBefSPN = 0;
            bool bSTC_Start = true;
            IMFData_CPI pCPIData;
            pCPIData = new IMFData_CPI();

            while (pIMF.ReadVideoRecord(ref pCPIData))
            {
                if (pCPIData.beginningOfGopFlag == true)
                {
                    registCPIData(pCPIList.byStream_coding_type, ref pCPIData, bSTC_Start, ref uiBefFPTS, ref uiBefSPN);
                    bSTC_Start = false;
                }
            }
        }

        /// <summary>
        /// Registers type-0 audio records, at most one per 512-tick PTS bucket (the step of
        /// PTS_EP_fine), plus always the first one.
        /// </summary>
        private void createPAudioCPITbl(IMFData_CPIList pCPIList, CIMF_cpi pIMF, int bySeq)
        {
            ulong uiBefFPTS, uiBefSPN;
            uiBefFPTS = 0;
            uiBefSPN = 0;
            bool bSTC_Start = true;
            IMFData_CPI pCPIData;
            pCPIData = new IMFData_CPI();

            while (pIMF.ReadRecord(ref pCPIData))
            {
                if (pCPIData.byType == 0)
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

        /// <summary>
        /// Same rule as createPAudioCPITbl, for secondary audio.
        /// </summary>
        private void createSAudioCPITbl(IMFData_CPIList pCPIList, CIMF_cpi pIMF, int bySeq)
        {
            createPAudioCPITbl(pCPIList, pIMF, bySeq);
        }

        /// <summary>
        /// Of entries that share one PTS, keeps only the one with the highest delete priority
        /// (the first on a tie); an STC start is never removed.
        /// </summary>
        private void cullCheckFineTable()
        {
            ArrayList culled = new ArrayList();
            CPIData befData = null;
            CPIData curData;

            for (int i = 0; i < m_pCPIData.Count; i++)
            {
                curData = (CPIData)m_pCPIData[i];
                if (befData != null
                    && curData.bIsSTCStart == false
                    && curData.uiPTS == befData.uiPTS)
                {
                    if (curData.byDelPriority > befData.byDelPriority && befData.bIsSTCStart == false)
                    {
                        culled[culled.Count - 1] = curData;
                        befData = curData;
                    }
                    continue;
                }
                culled.Add(curData);
                befData = curData;
            }
            m_pCPIData = culled;
        }
        #endregion
    }
}
