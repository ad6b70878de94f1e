/*
 * Reads the files of an intermediate folder and decodes their fixed-size records into plain
 * structures. CIMFBase opens a binary file, reads a big-endian version word at offset 8, and
 * leaves the stream at offset 10 where records begin. Each subclass supplies its path in Open and
 * its record size, and decodes m_recBuff with get_bit. CIMF_m2ts and CIMF_sequence open, read and
 * close within ReadData. CIMF_cpi and CIMF_alignment stay open and return one record per
 * ReadRecord through the base refill buffer. cpi.list is opened as text.
 */
using System;
using System.IO;

namespace FileAllocator
{
    /// <summary>
    /// Filled by CIMF_m2ts.ReadData in file order: a 32-bit rate, one byte and a 32-bit packet
    /// count, with both words stored big-endian.
    /// </summary>
    public struct IMFData_MSTSInfo
    {
        public uint uiTSRecRate;
        public byte byNumSSQ;
        public uint uiNumSourcePackets;
    };

    
    /// <summary>
    /// Filled by CIMF_sequence.convert; the 33-bit base fields and 9-bit extensions are held in
    /// ulong and ushort so every decoded bit fits.
    /// </summary>
    public struct IMFData_SeqInfo
    {
        public ushort uiPCR_PID;
        public uint uiSPN_STC_start;
        public ulong uiFirstSTC_base;
        public ushort uiFirstSTC_extension;
        public ulong uiLastSTC_base;
        public ushort uiLastSTC_extension;
        public ulong uiVideoStartPtm;
        public ulong uiVideoEndPtm;
    };

    public class IMFData_CPIList
    {
        public ushort uiPID;
        public byte byStream_coding_type;
        public string pCPIFileName;
    };

    /// <summary>
    /// Filled by CIMF_cpi.convert from a 17-byte record whose fields of 8, 33, 24, 32, 32, 1, 1, 1,
    /// 2 and 2 bits use all 136 bits.
    /// </summary>
    public struct IMFData_CPI
    {
        public byte byType;
        public ulong uiPTS;
        public uint uiSize;
        public uint uiStartSPN;
        public uint uiEndSPN;
        public bool bIsAngleChangePoint;
        public bool bIsSequenceEnd;
        public bool bIsStartGop;
        public byte byCompositionState;
        public byte byReserved;
    };

    /// <summary>
    /// One 16-byte alignment.ifo record: two 64-bit values, each decoded most significant bit
    /// first.
    /// </summary>
    public struct IMFData_Alignment
    {
        public ulong uiStartATC;
        public ulong uiEndATC;
    };

    public abstract class CIMFBase
    {
        FileType m_fileType;
        /// <summary>
        /// Refill buffer for readRecord; it is allocated only for the cpi and alignment types, the
        /// two whose ReadRecord calls readRecord.
        /// </summary>
        byte[] m_readBuff;
        /// <summary>
        /// Read position in m_readBuff and count of valid bytes in it. Both start at 0, so the
        /// first readRecord refills.
        /// </summary>
        ushort m_uiCurrBuffP;
        ushort m_uiBuffDataSize;
        protected FileStream m_pStream;
        protected BinaryReader m_pBinReader;
        protected StreamReader m_pTxtReader;
        protected string m_pPath;
        protected byte m_bySTC_id;

        protected ushort m_uiRecordSize; // input data.
        /// <summary>
        /// Holds the current record for get_bit; it is allocated only when the record size is
        /// nonzero, so the cpilist type has none.
        /// </summary>
        protected byte[] m_recBuff;

        protected ushort m_version;

        public CIMFBase(FileType fileType, string pPath, byte bySTC_id, ushort uiRecordSize)
        {
            m_fileType = fileType;
            m_pPath = pPath;
            m_bySTC_id = bySTC_id;
            m_uiRecordSize = uiRecordSize;

            if (m_uiRecordSize != 0)
            {
                m_recBuff = new byte[m_uiRecordSize];
                m_recBuff.Initialize();
            }

            if (fileType == FileType.FileType_cpi || fileType == FileType.FileType_alignment)
            {
                m_readBuff = new byte[4096];
                m_readBuff.Initialize();
            }

            // Default value that stands until openDB reads the version stored in the opened file.
            m_version = 0x0010; // version = 0001.0.0
        }

        public ushort Version
        {
            get { return m_version; }
        }

        public abstract bool Open();
        public abstract void Close();
        /// <summary>
        /// Returns false instead of throwing when the file cannot be opened or its version word
        /// cannot be read.
        /// </summary>
        protected bool openDB(string pFileName)
        {
            bool bRet = true;
            Exception pException = null;
            try
            {
                if (m_fileType != FileType.FileType_cpilist)
                {
                    m_pStream = new FileStream(pFileName, FileMode.Open, FileAccess.Read);
                    if (m_pStream == null)
                    {
                        bRet = false;
                    }

                    if (bRet == true)
                    {
                        m_pBinReader = new BinaryReader(m_pStream);
                        if (m_pBinReader == null)
                            bRet = false;

                        if (bRet == true)
                        {
                            // Version check
                            m_pStream.Seek(8, SeekOrigin.Begin);
                            // The version word at offset 8 is big-endian; swapping bytes turns a
                            // raw read of 0x1000 into 0x0010.
                            m_version = m_pBinReader.ReadUInt16();
                            m_version = (ushort)
                            ((m_version & 0xFF00) >> 8 |
                            (m_version & 0x00FF) << 8);
                            m_version = (ushort)m_version;
                        }
                        if (bRet == true)
                            // Continue reading after records which offset is 10.
                            m_pStream.Seek(10, SeekOrigin.Begin);
                    }
                }
                else
                {
                    // cpi.list is opened as text, so m_pBinReader and m_pStream stay unset for
                    // this type.
                    m_pTxtReader = new StreamReader(pFileName);
                    if (m_pTxtReader == null)
                        bRet = false;
                }
            } 
            catch(Exception ex)
            {
                pException = ex;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// For the text type this closes m_pTxtReader, so it needs a successful Open first.
        /// </summary>
        protected void closeDB()
        {
            if (m_fileType != FileType.FileType_cpilist)
            {
                if (m_pBinReader != null)
                {
                    m_pBinReader.Close();
                    m_pStream.Close();
                }
            }
            else
            {
                m_pTxtReader.Close();
            }
        }

        /// <summary>
        /// Gathers one record into m_recBuff and returns the bytes obtained; fewer than
        /// m_uiRecordSize means end of file. Each refill reads at most one record's length, so a
        /// complete record empties the buffer again. With 17-byte records and 5 bytes left in the
        /// file, 5 are copied, the next read returns 0, and 5 is returned.
        /// </summary>
        protected ushort readRecord()
        {
            // This function is substituted for BinReader.Read()
            ushort readSz = m_uiRecordSize;
            ushort size = (ushort)(m_uiBuffDataSize - m_uiCurrBuffP);
            ushort recBuffP = 0;

            while (true)
            {
                if (size >= readSz)
                {
                    Array.Copy(m_readBuff, m_uiCurrBuffP, m_recBuff, recBuffP, readSz);
                    m_uiCurrBuffP += readSz;
                    readSz = 0;
                    break;
                }
                else
                {
                    Array.Copy(m_readBuff, m_uiCurrBuffP, m_recBuff, recBuffP, size);
                    m_uiCurrBuffP = 0;
                    readSz -= size;
                    recBuffP += size;

                    // Refills from offset 0 of m_readBuff. m_uiCurrBuffP was just reset, so the
                    // next size is the whole read count.
                    m_uiBuffDataSize = (ushort)m_pBinReader.Read(m_readBuff, 0, m_uiRecordSize);
                    if (m_uiBuffDataSize == 0)
                        break;
                    size = (ushort)(m_uiBuffDataSize - m_uiCurrBuffP);
                }
            }
            return (ushort)(m_uiRecordSize - readSz);
        }

        /// <summary>
        /// Reads bit_length bits, most significant first. start_bit counts down from the record's
        /// last bit, so bit recordSize*8-1 is the top bit of byte 0. With a 26-byte record,
        /// start_bit 207 gives byte 0 and mask 0x80. Once the mask has passed 0x01 it moves to 0x80
        /// of the next byte. Callers subtract each field's width to reach the next field.
        /// </summary>
        protected ulong get_bit(ulong start_bit, ulong bit_length)
        {
            ulong rslt;
            byte bit_mask;
            ulong byte_index;
            ulong count;
            
            byte_index = (ulong)(m_uiRecordSize - 1)  - start_bit / 8;
            bit_mask = (byte)(1 << (byte)(start_bit % 8));

            rslt = 0;
            for (count = 0; count < bit_length; count++ )
            {
                rslt = rslt << 1;

                if ((m_recBuff[(ushort)byte_index] & bit_mask) != 0)
                    rslt = rslt | 1;

                if (bit_mask == 0x01)
                {
                    bit_mask = 0x80;
                    byte_index = byte_index + 1;
                }
                else
                {
                    bit_mask = (byte)(bit_mask >> 1);
                }
            }
            return (rslt);
        }

        /// <summary>
        /// Returns the new position, or -1 if the seek throws.
        /// </summary>
        protected long SeekFromBegin(long pos)
        {
            long nRtn;
            Exception pException = null;

            try
            {
                nRtn = m_pStream.Seek(pos, SeekOrigin.Begin);
            }
            catch (Exception ex)
            {
                pException = ex;
                nRtn = -1;
            }
            return nRtn;
        }

    }


    public class CIMF_m2ts : CIMFBase
    {
        /// <summary>
        /// Cached values; valid only once m_bIsRead is true.
        /// </summary>
        IMFData_MSTSInfo m_data;

        bool m_bIsRead;

        public CIMF_m2ts(String pPath)
            : base(FileType.FileType_m2tsifo, pPath, 0, 4 + 1 + 4)
        {
            m_bIsRead = false;
        }

        public override bool Open()
        {
            return base.openDB(String.Format(@"{0}/m2ts.ifo", m_pPath));
        }

        public override void Close()
        {
            base.closeDB();
        }

        public bool ReadData(ref IMFData_MSTSInfo pData)
        {
            bool bRet = true;
            Exception pException = null;

            // The file is read only until one call succeeds; later calls copy the cached values. A
            // failed read leaves m_bIsRead false, so the next call opens the file again.
            if (m_bIsRead == false)
            {
                bRet = Open();
                if (bRet == false)
                {
                    return bRet;
                }

                try
                {
                    m_data.uiTSRecRate = m_pBinReader.ReadUInt32();
                    m_data.byNumSSQ = m_pBinReader.ReadByte();
                    m_data.uiNumSourcePackets = m_pBinReader.ReadUInt32();

                    // Both 32-bit fields are byte-swapped from big-endian after ReadUInt32; the
                    // single byte needs no swap.
                    m_data.uiTSRecRate =
                    (m_data.uiTSRecRate & 0xFF000000) >> 24 |
                    (m_data.uiTSRecRate & 0x00FF0000) >> 8 |
                    (m_data.uiTSRecRate & 0x0000FF00) << 8 |
                    (m_data.uiTSRecRate & 0x000000FF) << 24;
                    m_data.uiTSRecRate = (UInt32)m_data.uiTSRecRate;

                    m_data.uiNumSourcePackets =
                    (m_data.uiNumSourcePackets & 0xFF000000) >> 24 |
                    (m_data.uiNumSourcePackets & 0x00FF0000) >> 8 |
                    (m_data.uiNumSourcePackets & 0x0000FF00) << 8 |
                    (m_data.uiNumSourcePackets & 0x000000FF) << 24;
                    m_data.uiNumSourcePackets = (UInt32)m_data.uiNumSourcePackets;

                    base.closeDB();
                    m_bIsRead = true;
                }
                catch (Exception ex)
                {
                    pException = ex;
                    base.closeDB();
                    bRet = false;
                }

            }
            if (bRet == true)
            {
                pData.uiTSRecRate = m_data.uiTSRecRate;
                pData.byNumSSQ = m_data.byNumSSQ;
                pData.uiNumSourcePackets = m_data.uiNumSourcePackets;
            }
            return bRet;
        }
    }
    
    public class CIMF_sequence : CIMFBase
    {
        public CIMF_sequence(String pPath, byte bySTC_id)
            : base(FileType.FileType_seqifo, pPath, bySTC_id, 26)
        {
        }

        public override bool Open()
        {
            return openDB(String.Format(@"{0}/SSQ{1}/sequence.ifo", m_pPath, m_bySTC_id));
        }
        public override void Close()
        {
            closeDB();
        }

        /// <summary>
        /// Opens, reads one 26-byte record and closes on every call, so repeated calls decode the
        /// same first record.
        /// </summary>
        public bool ReadData(ref IMFData_SeqInfo pData)
        {
            bool bRet = true;
            Exception pException = null;

            bRet = Open();
            if (bRet == false)
            {
                return bRet;
            }

            try
            {
                m_pBinReader.Read(m_recBuff, 0, m_uiRecordSize);
                closeDB();
                convert(ref pData);
            }
            catch (Exception ex)
            {
                pException = ex;
                closeDB();
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Decodes 198 of the record's 208 bits, as fields of 16, 32, 33, 9, 33, 9, 33 and 33 bits
        /// in that order. The last 10 bits are not read. start_bit begins at 207, the top bit of
        /// byte 0.
        /// </summary>
        void convert(ref IMFData_SeqInfo pData)
        {
            ulong start_bit = (uint)((ulong)(m_uiRecordSize) * 8 - 1);
            pData.uiPCR_PID = (ushort)get_bit(start_bit, 16);
            start_bit -= 16;
            pData.uiSPN_STC_start = (uint)get_bit(start_bit, 32);
            start_bit -= 32;
            pData.uiFirstSTC_base = get_bit(start_bit, 33);
            start_bit -= 33;
            pData.uiFirstSTC_extension = (ushort)get_bit(start_bit, 9);
            start_bit -= 9;
            pData.uiLastSTC_base = get_bit(start_bit, 33);
            start_bit -= 33;
            pData.uiLastSTC_extension = (ushort)get_bit(start_bit, 9);
            start_bit -= 9;
            pData.uiVideoStartPtm = get_bit(start_bit, 33);
            start_bit -= 33;
            pData.uiVideoEndPtm = get_bit(start_bit, 33);
            start_bit -= 33;
        }


    }
    public class CIMF_cpilist : CIMFBase
    {
        /// <summary>
        /// A record size of 0 means no record buffer is allocated; this type is only opened as
        /// text.
        /// </summary>
        public CIMF_cpilist(String pPath, byte bySTC_id)
            :base(FileType.FileType_cpilist, pPath, bySTC_id, 0)
        {
        }

        public override bool Open()
        {
            return openDB(String.Format(@"{0}/SSQ{1}/CPI/cpi.list", m_pPath, m_bySTC_id));
        }
        public override void Close()
        {
            closeDB();
        }
    }

    public class CIMF_cpi : CIMFBase
    {
        /// <summary>
        /// The bySTC_id argument is not stored and 0 goes to the base; the SSQ number comes from
        /// the Open(byte, String) argument instead.
        /// </summary>
        public CIMF_cpi(String pPath, byte bySTC_id)
            : base(FileType.FileType_cpi, pPath, 0, 17)
        {
        }

        /// <summary>
        /// This overload is the one that opens a file; the parameterless Open opens nothing and
        /// only returns true.
        /// </summary>
        public bool Open(byte bySTC_id, String pFileName)
        {
            return openDB(String.Format(@"{0}/SSQ{1}/CPI/{2}", m_pPath, bySTC_id, pFileName));
        }

        public override bool Open()
        {
            bool bRet = true;
            return bRet;
        }
        public override void Close()
        {
            closeDB();
        }

        /// <summary>
        /// Returns false at end of file or on a partial record. It also returns false when no file
        /// was opened, because the refill then throws and the catch block handles it.
        /// </summary>
        public bool ReadRecord(ref IMFData_CPI pData)
        {
            bool bRet = true;
            Exception pException = null;

            try
            {
                if (readRecord() != m_uiRecordSize)
                {
                    bRet = false;
                }
                else
                {
                    convert(ref pData);
                }
            }
            catch (Exception ex)
            {
                pException = ex;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Consumes the 17-byte record's 136 bits exactly, starting at start_bit 135.
        /// </summary>
        void convert(ref IMFData_CPI pData)
        {
            ulong start_bit = (uint)((ulong)(m_uiRecordSize) * 8 - 1);
            pData.byType = (byte)get_bit(start_bit, 8);
            start_bit -= 8;
            pData.uiPTS = get_bit(start_bit, 33);
            start_bit -= 33;
            pData.uiSize = (uint)get_bit(start_bit, 24);
            start_bit -= 24;
            pData.uiStartSPN = (uint)get_bit(start_bit, 32);
            start_bit -= 32;
            pData.uiEndSPN = (uint)get_bit(start_bit, 32);
            start_bit -= 32;
            // Each of the three flags is a single bit, so 1 means set.
            if (get_bit(start_bit, 1) == 1)
                pData.bIsAngleChangePoint = true;
            else
                pData.bIsAngleChangePoint = false;
            start_bit -= 1;
            pData.bIsSequenceEnd = get_bit(start_bit, 1) == 1 ? true : false;
            start_bit -= 1;
            pData.bIsStartGop = get_bit(start_bit, 1) == 1 ? true : false;
            start_bit -= 1;
            pData.byCompositionState = (byte)get_bit(start_bit, 2);
            start_bit -= 2;
            pData.byReserved = (byte)get_bit(start_bit, 2);
            start_bit -= 2;
        }
    }

    public class CIMF_alignment : CIMFBase
    {
        /// <summary>
        /// A negative value means the count is unknown; it starts unknown, so the first
        /// GetRecordCount reads it from the file length.
        /// </summary>
        long m_recCount;

        /// <summary>
        /// Each record holds the start and end ATC, two 64-bit values: 16 bytes.
        /// </summary>
        public CIMF_alignment(String pPath, byte bySTC_id)
            : base(FileType.FileType_alignment, pPath, bySTC_id, 16)
        {
            m_recCount = -1;
        }

        public override bool Open()
        {
            return openDB(String.Format(@"{0}/SSQ{1}/alignment.ifo", m_pPath, m_bySTC_id));
        }

        public override void Close()
        {
            closeDB();
        }

        public bool ReadRecord(ref IMFData_Alignment pData)
        {
            bool bRet = true;
            Exception pException = null;
            Int32 iRet;

            try
            {
                iRet = readRecord();
                if ( iRet != m_uiRecordSize)
                {
                    bRet = false;
                }
                else
                {
                    convert(ref pData);
                }
            }
            catch (Exception ex)
            {
                pException = ex;
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Computes the count from the file size without opening the file: (length - 10) / 16, so a
        /// 170-byte file holds 10 records and a trailing partial record is dropped. If reading the
        /// size fails, -1 is returned and the next call tries again.
        /// </summary>
        public long GetRecordCount()
        {
            if (m_recCount >= 0)
                return m_recCount;

            string fName = GetFullPath();

            Exception pException = null;
            FileInfo fInfo = null;

            try
            {
                fInfo = new FileInfo(fName);
                m_recCount = (fInfo.Length - 10) / m_uiRecordSize;
            }
            catch (Exception ex)
            {
                pException = ex;
            }
            return m_recCount;
        }
        /// <summary>
        /// Moves the open stream to a record; record 3 sits at 3 * 16 + 10 = 58. The refill buffer
        /// is empty after every complete record, so the next ReadRecord starts at this position.
        /// Returns -1 for a negative number or when the seek does not land there.
        /// </summary>
        public long SeekRecord(long recNum)
        {
            if (recNum < 0)
                return -1;

            long seekPos = recNum * m_uiRecordSize + 10;

            if (SeekFromBegin(seekPos) != seekPos)
                return -1;

            return seekPos;
        }

        /// <summary>
        /// Builds the alignment.ifo path that GetRecordCount uses to get the file size.
        /// </summary>
        public String GetFullPath()
        {
            Exception pException = null;

            string fName = null;

            try
            {
                fName = String.Format(@"{0}\SSQ{1}\alignment.ifo", m_pPath, m_bySTC_id);
            }
            catch (Exception ex)
            {
                pException = ex;
                fName = null;
            }
            return fName;
        }

        /// <summary>
        /// Uses all 128 bits of the record, starting at start_bit 127.
        /// </summary>
        void convert(ref IMFData_Alignment pData)
        {
            ulong start_bit = (uint)((ulong)(m_uiRecordSize) * 8 - 1);
            pData.uiStartATC = get_bit(start_bit, 64);
            start_bit -= 64;
            pData.uiEndATC = get_bit(start_bit, 64);
            start_bit -= 64;
        }
    }
}
