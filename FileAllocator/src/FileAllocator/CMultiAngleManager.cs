/*
 * Lays out the extents of several files from a starting LBN on one layer, interleaving them extent
 * by extent. Files are registered with AddFile. CalcExtent then reads each file's extent.ifo from
 * its intermediate folder into a list of CMultiAngleExtent, and walks the lists in rounds so that
 * extent k of every file is placed before extent k+1 of any file. Each placed piece goes to the
 * file's AddExtent with its LBN, byte size and 2048-byte block count, and the next free LBN is
 * kept for GetLastLBN. SetError must be called before CalcExtent, since every failure path reports
 * through the CErrorDetail it stores.
 */
using System;
using System.Linq;
using System.IO;

using System.Collections;

using MuxCommon;
using MuxBase;

namespace FileAllocator
{
    // マルチアングルのファイル情報
    public class CMultiAngleFileInfo
    {
        public CAllocationFile m_pFile; // ファイル
        /// <summary>
        /// Filled by ReadExtentInfo with CMultiAngleExtent items in file order; each read appends
        /// to this list.
        /// </summary>
        public ArrayList m_pExtentList; // Extentの情報

        public CMultiAngleFileInfo(CAllocationFile pFile)
        {
            m_pFile = pFile;
            m_pExtentList = new ArrayList();
        }
    }

    public class CMultiAngleExtent
    {
        public UInt32 m_nStart; // Extnetの開始ブロック
        /// <summary>
        /// CalcExtent treats this value as a count of 192-byte packets and multiplies it by 192 to
        /// get bytes.
        /// </summary>
        public UInt32 m_nSize; // Extentのバイト数
    }

    public class CMultiAngleManager : CMuxBase
    {
        /// <summary>
        /// Holds the starting LBN before CalcExtent, and after a successful run the first LBN past
        /// the last placed piece.
        /// </summary>
        public UInt32 m_nLBN;            // アロケートするLBN 
        public byte m_nLayer;            // レイヤー
        public ArrayList m_pFileList; // CMultiAngleFileInfo

        public CAllocator m_pAlloc; // アロケート実行用

        CErrorDetail m_pError;

        public CMultiAngleManager(UInt32 nLBN, byte nLayer, ErrorDelegate pED, WarningDelegate pWD) :
            base(pED, pWD)
        {
            m_nLBN = nLBN;
            m_nLayer = nLayer;
            m_pFileList = new ArrayList();
        }
        // エラー情報取得用のクラスを設定する
        public void SetError(CErrorDetail pError)
        {
            m_pError = pError;
        }
        // 最後のエラーを取得
        public string GetLastError()
        {
            // Requires SetError to have been called first, because m_pError is dereferenced here.
            return m_pError.GetLastErrorDescription();
        }

        // アロケートの実行クラスを設定する
        public void SetAllocator(CAllocator pAlloc)
        {
            m_pAlloc = pAlloc;
        }
        // マルチアングルとして、ファイルを追加する
        public void AddFile(CAllocationFile pFile)
        {
            CMultiAngleFileInfo pInfo = null;

            pInfo = new CMultiAngleFileInfo(pFile);

            m_pFileList.Add(pInfo);
        }
        // マルチアングル情報を取得する
        public CMultiAngleFileInfo GetFile(int nIdx)
        {
            CMultiAngleFileInfo pInfo = null;

            // An index at or past the count gives null, which GetExtent and CalcExtent treat as no
            // file.
            if (m_pFileList.Count <= nIdx)
            {
                pInfo = null;
            }
            else
            {
                pInfo = m_pFileList[nIdx] as CMultiAngleFileInfo;
            }

            return pInfo;
        }
        // エクステントの情報を取得する
        public CMultiAngleExtent GetExtent(int nFile, int nIdx)
        {
            CMultiAngleFileInfo pFile = null;

            pFile = GetFile(nFile);
            if (pFile == null)
            {
                return null;
            }
            
            // Asking past the end of a file's list returns null instead of throwing.
            if (nIdx >= pFile.m_pExtentList.Count)
            {
                return null;
            }

            return pFile.m_pExtentList[nIdx] as CMultiAngleExtent;
        }
        // マルチアングルのファイル数を取得する
        public int GetFileCount()
        {
            return m_pFileList.Count;
        }

        // エクステント計算
        public bool CalcExtent()
        {
            int nIdx, i;
            Int64 nLeft; //残りのサイズ
            int nExt; // ファイルの数
            uint nAligned, nSize, nBlock;
            CMultiAngleFileInfo pFile = null;
            CMultiAngleExtent pExt = null;
            pFile = null;
            string strErr = null;

            // With no files registered both loops run zero times, and the method returns true with
            // m_nLBN unchanged.
            nExt = GetFileCount();

            // All extent files are read before any extent is placed, so a missing or header-only
            // extent.ifo fails the call before any AddExtent happens.
            for(nIdx = 0; nIdx < nExt; nIdx++)
            {
                if(ReadExtentInfo(GetFile(nIdx)) == 0)
                {
                    return false;
                }
            }

            // nAligned is the running LBN; each placed piece advances it by its block count, so
            // pieces are packed back to back.
            nAligned = m_nLBN;
            // The number of rounds equals the longest extent list. With file A holding 3 extents
            // and file B holding 2, the placement order is A0, B0, A1, B1, A2.
            for (nIdx = 0; nIdx < GetMaxExtentCount(); nIdx++)
            {
                for (i = 0; i < nExt; i++)
                {
                    pExt = GetExtent(i, nIdx);
                    pFile = GetFile(i);
                    if (pExt == null || pFile == null)
                    {
                        // When one file runs out of extents before the others, only that file is
                        // skipped for this round.
                        continue;
                    }
                    // Packets of 192 bytes. The product is computed in Int64.
                    nLeft = (Int64)pExt.m_nSize * 192;

                    // 1073676288 bytes is 524256 blocks of 2048 bytes. With more than one file,
                    // any extent over this limit aborts the whole calculation; a single file's
                    // large extent is split by the loop below instead.
                    if (nExt > 1 && nLeft > 1073676288)
                    {
                        nBlock = 524256;
                        strErr = string.Format("Because Extent exceeds {0} blocks, Interleave cannot be done. {1}",
                            nBlock, pFile.m_pFile.FileName);
                        m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
                            this, strErr);
                        SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
                        return false;
                    }

                    // Cuts the extent into pieces of at most 1073676288 bytes. A single-file
                    // extent of 1073676288 + 1000 bytes becomes one piece of 524256 blocks and one
                    // piece of 1000 bytes in 1 block.
                    while (nLeft > 0)
                    {
                        if (1073676288 < nLeft)
                        {
                            nSize = 1073676288;
                        }
                        else
                        {
                            nSize = (uint)nLeft;
                        }
                        // The block count rounds up. For example, 100 packets are 19200 bytes,
                        // which is 9 full blocks plus 768 bytes, so 10 blocks; the byte size
                        // passed to AddExtent stays 19200.
                        nBlock = (uint)(nSize / 2048);
                        if ((nSize % 2048) != 0)
                        {
                            nBlock = nBlock + 1;
                        }
                        pFile.m_pFile.AddExtent(m_nLayer, nAligned, nSize, nBlock);
                        nAligned = nAligned + nBlock;

                        nLeft = nLeft - nSize;
                    }
                }
            }
            // Only reached on success, so a failed run leaves m_nLBN at its earlier value.
            m_nLBN = nAligned;
            return true;
        }

        public uint GetLastLBN()
        {
            return m_nLBN;
        }

        public byte GetLayerNo()
        {
            return m_nLayer;
        }
        // Extentの情報を取得する
        int ReadExtentInfo(CMultiAngleFileInfo pFile)
        {
            int nErrf;
            long nSize;
            CMultiAngleExtent pExt;
            BinaryReader pBinRead = null;
            FileStream pStream = null;
            string strName = null;
            string strErr = null;
            Exception pExp = null;

            if (pFile.m_pFile.ImfFolder == null)
            {
                strErr = "TS_Intermediatefile_dir is not specified.";
                m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
                    this, strErr);
                SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
                return 0;
            }
            try
            {
                strName = string.Format("{0}/extent.ifo", pFile.m_pFile.ImfFolder);
                pStream = new FileStream(strName,FileMode.Open, FileAccess.Read);
                pBinRead = new BinaryReader(pStream);

                nSize = pStream.Length;
                // The first 10 bytes are a header that is skipped; the rest is read as 8-byte
                // records holding a start and a size.
                pBinRead.ReadBytes(10);
                nSize = nSize - 10;

                // Loops on the remaining byte count. If that count is not a multiple of 8, the
                // last ReadUInt32 reaches end of stream and the catch block returns 0.
                while (nSize > 0)
                {
                    pExt = new CMultiAngleExtent();
                    pExt.m_nStart = pBinRead.ReadUInt32();
                    pExt.m_nSize = pBinRead.ReadUInt32();
                    // Both fields are big-endian in the file, so each is byte-swapped after the
                    // little-endian ReadUInt32: bytes 00 00 01 00 read as 0x00010000 become 256.
                    pExt.m_nStart =
                    (pExt.m_nStart & 0xFF000000) >> 24 |
                    (pExt.m_nStart & 0x00FF0000) >> 8 |
                    (pExt.m_nStart & 0x0000FF00) << 8 |
                    (pExt.m_nStart & 0x000000FF) << 24;
                    pExt.m_nStart = (UInt32)pExt.m_nStart;
                    pExt.m_nSize =
                    (pExt.m_nSize & 0xFF000000) >> 24 |
                    (pExt.m_nSize & 0x00FF0000) >> 8 |
                    (pExt.m_nSize & 0x0000FF00) << 8 |
                    (pExt.m_nSize & 0x000000FF) << 24;
                    pExt.m_nSize = (UInt32)pExt.m_nSize;

                    pFile.m_pExtentList.Add(pExt);
                    nSize = nSize - 8;
                }
                pBinRead.Close();
                pStream.Close();

                // A file holding only the header records an error here but still returns the count
                // 0, so the caller fails.
                if (pFile.m_pExtentList.Count <= 0)
                {
                    strErr = string.Format("Not found extent information in {0}", strName);
                    m_pError.SetErrorList(CErrorDetail.FileAllocatorErrorCode.STS_ALLOCATE_FAIL,
                        this, strErr);
                    SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
                }
                nErrf = pFile.m_pExtentList.Count;
            }
            catch (Exception ex)
            {
                pExp = ex;
                m_pError.SetExceptionError(pExp.Message);
                SetErrorInfo(MuxStatusCode.ERROR_ALLOCATOR, m_pError.GetErrorList());
                return 0;
            }
            return nErrf;
        }
        /// <summary>
        /// Returns the length of the longest extent list among the registered files, or 0 when
        /// there are none.
        /// </summary>
        int GetMaxExtentCount()
        {
            int i, xx;

            CMultiAngleFileInfo pFile = null;

            xx = m_pFileList.Count;

            int Max = 0;
            for (i = 0; i < xx; i++)
            {
                pFile = m_pFileList[i] as CMultiAngleFileInfo;
                if (Max < pFile.m_pExtentList.Count)
                {
                    Max = pFile.m_pExtentList.Count;
                }
            }
            return Max;
        }
    }
}
