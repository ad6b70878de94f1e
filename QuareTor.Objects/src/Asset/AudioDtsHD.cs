/*
 * Reads a DTS-HD elementary stream file and fills the audio asset's properties from it. ReadFile
 * resolves the stream path from the VES file and then takes one of two paths. Secondary LBR assets
 * go through ReadFileForLBR, which parses one extension-substream header and copies its values
 * into the main fields via UpdateLBRData. Other assets parse the first core frame, then either
 * stop at a second core frame or walk the 4-byte-aligned extension substreams until the next core
 * sync word. In both paths an optional DTS-HD file header found before the first sync word
 * supplies bit rates through ReadDtshdHeader, while ReadSubStreamHeader's side effects on the m_Ex
 * fields and m_ExtensionAssignment feed the later steps.
 */
namespace QuareTor.Objects.Asset
{
    using System;
    using QuareTor.Common;
    using QuareTor.Common.Error;
    using System.IO;
    using QuareTor.Library;
    using System.Net;

    /// <summary>
    /// Extends the DTS asset with DTS-HD extension-substream data: bit rates, sample format,
    /// channel arrangement, mix metadata flags and the extension types each substream carries.
    /// </summary>
    [Serializable]
    public class AudioDtsHD : AudioDts
    {
        #region *Constants and Enums

        /// <summary>
        /// Bit flags for the extension types; the values from 0x0010 to 0x0800 are the same bits
        /// that ReadSubStreamHeader tests in a 12-bit extension mask to decide which size fields to
        /// skip.
        /// </summary>
        protected enum EnumCoreExtensionMask
        {
            DTS_CORESUBSTREAM_CORE = 0x0001,
            DTS_BCCORE_XXCH        = 0x0002,
            DTS_BCCORE_X96         = 0x0004,
            DTS_BCCORE_XCH         = 0x0008,
            DTS_EXSUBSTREAM_CORE   = 0x0010,
            DTS_EXSUBSTREAM_XBR    = 0x0020,
            DTS_EXSUBSTREAM_XXCH   = 0x0040,
            DTS_EXSUBSTREAM_X96    = 0x0080,
            DTS_EXSUBSTREAM_LBR    = 0x0100,
            DTS_EXSUBSTREAM_XLL    = 0x0200,
            RESERVED_1             = 0x0400,
            RESERVED_2             = 0X0800
        }

        /// <summary>
        /// Values 1 to 5 equal the indexes into ExAssignmentList, so GetExtensionAssignment can
        /// store its loop index directly as an EnumExAssignment value.
        /// </summary>
        public enum EnumExAssignment : int
        {
            EnumNone = 0,
            EnumXXCH,
            EnumX96K,
            EnumXBR,
            EnumLBR,
            EnumXLL
        };

        public enum EnumnumOutChMask
        {
            EnumStereo=0,
            EnumMulti_Channel,
            EnumExtend_multi_channel
        };

        /// <summary>
        /// Sixteen rows of {single-bit mask, speaker count}; NumSpkrTableLookUp sums the second
        /// column for every bit set in a mask, and row i pairs with SpkrTableMaskString[i]. For
        /// example, mask 0x0003 matches rows 0 and 1, giving 1 + 2 = 3 speakers.
        /// </summary>
        public static ushort[,] SpkrTableMask = new ushort[,]
        {
            {(ushort)0x0001 , (ushort)1}, {(ushort)0x0002 , (ushort)2},  {(ushort)0x0004 , (ushort)2 }, {(ushort)0x0008 , (ushort)1},
            {(ushort)0x0010 , (ushort)1}, {(ushort)0x0020 , (ushort)2},  {(ushort)0x0040 , (ushort)2 }, {(ushort)0x0080,  (ushort)1},
            {(ushort)0x0100 , (ushort)1}, {(ushort)0x0200 , (ushort)2},  {(ushort)0x0400 , (ushort)2 }, {(ushort)0x0800,  (ushort)2},
            {(ushort)0x1000 , (ushort)1}, {(ushort)0x2000 , (ushort)2},  {(ushort)0x4000 , (ushort)1 }, {(ushort)0x8000,  (ushort)2},
        };

        /// <summary>
        /// Speaker names in the same row order as SpkrTableMask, joined with commas by
        /// GetSpeakerLayoutString.
        /// </summary>
        protected static string[] SpkrTableMaskString = new string[] 
        {
            "C",     "LR",     "LsRs",  "LFE1",  "Cs",  "LhRh", "LsrRsr", "Ch",
            "Oh",    "LcRc",   "LwRw",  "LssRss","LFE2","LhsRhs","Chr",   "LhrRhr",
        };

        /// <summary>
        /// Index 0 holds 0 and GetExtensionAssignment's loop starts at 1, so the core bit 0x0010
        /// never takes an assignment slot.
        /// </summary>
        protected static ushort[] ExAssignmentList = new ushort[6]
        {
            0,   (ushort)(EnumCoreExtensionMask.DTS_EXSUBSTREAM_XXCH),
	        (ushort)(EnumCoreExtensionMask.DTS_EXSUBSTREAM_X96),
	        (ushort)(EnumCoreExtensionMask.DTS_EXSUBSTREAM_XBR),
	        (ushort)(EnumCoreExtensionMask.DTS_EXSUBSTREAM_LBR),
            (ushort)(EnumCoreExtensionMask.DTS_EXSUBSTREAM_XLL)
        };

        /// <summary>
        /// Indexed by the 4-bit sampling-frequency code read in ReadSubStreamHeader; the 16 entries
        /// cover every code from 0 to 15, so for example code 12 gives 48000.
        /// </summary>
        public static ulong[] ExSamplingFrequencyList = new ulong[]
        {
            8000,  16000, 32000, 64000,  128000,
            22050, 44100, 88200, 176400, 352800,
            12000, 24000, 48000, 96000,  192000, 384000
        };

        #endregion

        /// <summary>
        /// Values taken from the DTS-HD file header by ReadDtshdHeader; bit rates are kept as read
        /// and multiplied by 1000 when copied into the asset, and zero means the field was not
        /// found.
        /// </summary>
        protected struct DtshdParam
        {
            public ulong coreBitRate;
            public ulong extAvgBitrate;
            public ulong extBitrate;
            public ushort extChannelArrangement;
        };

        #region * Constants

        /// <summary>
        /// Each keyword is compared with eight buffer bytes read big-endian by SearchDTSHDKeyWord,
        /// so its highest byte is the one located first in the buffer.
        /// </summary>
        private const ulong CONST_DTSHDHDR_DTSHDHDR = 0x4454534844484452;
        private const ulong CONST_DTSHDHDR_CORESSMD = 0x434F524553534D44;
        private const ulong CONST_DTSHDHDR_EXTSS_MD = 0x45585453535F4D44;
        private const ulong CONST_DTSHDHDR_AUPR_HDR = 0x415550522D484452;

        #endregion //**** Constants ***********

        #region *Constructors

        /// <summary>
        /// Virtual secondary LBR assets start with a sampling frequency of 48000; every other asset
        /// keeps what the base constructor set until ReadFile runs.
        /// </summary>
        public AudioDtsHD(long id, string name,
            bool isVirtualAsset, string filePath, CodingType codingType)
            : base(id, name, isVirtualAsset, filePath, codingType)
        {
            if (CodingType.Audio_DTSHDLBR_Secondary == codingType)
            {
                if (isVirtualAsset)
                {
                    m_samplingFrequency = 48000;
                }
            }
        }

        #endregion

        #region *Methods

        /// <summary>
        /// Returns Error when no stream path is resolved, ESFileFormatError for any parse failure
        /// and ESFileReadError when an exception escapes parsing. EsFilePath is assigned before
        /// parsing, so it holds the path even when parsing later fails.
        /// </summary>
        public override AuthAppResult ReadFile(string vesFilePath)
        {
            string filePath = null;

            GetVesInfo(vesFilePath, ref filePath);
            if (null == filePath)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // ReadFileForLBR opens EsFilePath rather than taking a parameter, so this assignment
            // must come before the LBR branch.
            EsFilePath = filePath;

            if (CodingType.Audio_DTSHDLBR_Secondary == m_codingType)
            {
                return ReadFileForLBR();
            }

            DtshdParam dtshdHeaderParam = new DtshdParam();

            FileStream fs = null;
            try
            {
                fs = new System.IO.FileStream(filePath, FileMode.Open, FileAccess.Read);
                using (BinaryReader br = new BinaryReader(fs))
                {
                    uint syncWord = 0;
                    int offset = 0;
                    //DTSHDHDR
                    int iRet = SearchSYNCWord(br, 0, ref offset, ref syncWord);

                    if (0 != iRet)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    else
                    {
                        // A nonzero offset means bytes precede the first sync word; that region is
                        // handed by length to ReadDtshdHeader, which rereads it from the start of
                        // the file.
                        if (0 < offset)
                        {
                            // Any field the header lacks stays zero, and the zero checks further
                            // down then leave m_bitRate and m_ExbitRate as they were.
                            iRet = ReadDtshdHeader(br, offset, ref dtshdHeaderParam);
                        }
                    }

                    // Outside the LBR path the first sync word found must be the core one.
                    if (SYNCWordList[(int)EnumSYNCWord.EnumSyncword_CORE] != syncWord)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    //Core Substream

                    ushort[] corePara = null;
                    // The core frame header starts right after the 4-byte sync word.
                    iRet = ReadCoreFrameHeader(br, offset + 4, ref corePara);
                    if (0 != iRet)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    // The frame-size field holds the size minus one, so adding 1 gives the byte
                    // distance from this sync word to whatever follows the core frame.
                    uint corePrevFrameSize = (uint)(corePara[(int)EnumDtsTags.EnumFSIZE] + 1);
                    ushort[] coreExPara = new ushort[2];

                    // The core extension header is read only when the core header flags extension
                    // audio; otherwise coreExPara stays as two zeros for UpdateCoreData.
                    if (0 != corePara[(int)EnumDtsTags.EnumEXT_AUDIO])
                    {
                        //Core Extension
                        iRet = ReadCoreExHeader(br, offset, (int)corePrevFrameSize, (short)corePara[(int)EnumDtsTags.EnumEXT_AUDIO_ID],
                            ref coreExPara);
                        if (0 != iRet)
                        {
                            return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }
                    }

                    int frameSize = 0;

                    // Looks for the next sync word from the end of the first core frame; only the
                    // sync word it reports is used below.
                    iRet = SearchSYNCWord(br, offset + (int)corePrevFrameSize, ref frameSize, ref syncWord);
                    if (0 != iRet)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    
                    // A second core frame right after the first means no extension substream lies
                    // between them, so the asset is treated as core-only and the extension type
                    // array and count are cleared.
                    if (SYNCWordList[(int)EnumSYNCWord.EnumSyncword_CORE] == syncWord)
                    {
                        iRet = UpdateCoreData(corePara, coreExPara, filePath);

                        if (0 != iRet)
                        {
                            return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }

                        if (0 != dtshdHeaderParam.coreBitRate)
                        {
                            // The header bit rate, scaled by 1000, replaces whatever
                            // UpdateCoreData stored in m_bitRate, but only when the header
                            // supplied one.
                            m_bitRate = dtshdHeaderParam.coreBitRate*1000;
                        }

                        m_EXTSubStreamType = null;
                        m_EXTSubStreamCount = 0;

                        return new AuthAppResult(AuthAppResultCode.Success);
                    }

                    // Extension substreams start on 4-byte boundaries, so the end of the core
                    // frame is rounded up; for example offset 0 with a 2013-byte frame gives 2013
                    // % 4 = 1, plus 3, so 2016.
                    ulong offsetTmp = corePrevFrameSize + (ulong)offset;
                    if (0 != (offsetTmp % 4))
                    {
                        offsetTmp += (4 - (offsetTmp % 4));
                    }

                    //Extend Substream
                    ushort EXTSubStreamCount = 0;
                    // At most four substream types are recorded; further substreams are still
                    // parsed and stepped over but not counted.
                    m_EXTSubStreamType = new ushort[4];

                    bool isEnd = false;

                    // Walks substream after substream until a core sync word marks the next frame;
                    // a sync word outside SYNCWordList, or one that is neither core nor substream,
                    // ends reading with a format error.
                    while (!isEnd)
                    {
                        uint syncWordTmp = 0;

                        iRet = ReadSYNCWord(br, (int)offsetTmp, ref syncWordTmp);
                        if (0 != iRet)
                        {
                            return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }

                        bool isfind = false;
                        int i;

                        // After the search, i is the position in SYNCWordList, which the switch
                        // compares with the EnumSYNCWord values.
                        for (i = 0; i < SYNCWordList.Length; i++)
                        {
                            if (syncWordTmp == SYNCWordList[i])
                            {
                                isfind = true;
                                break;
                            }
                        }
                        if (!isfind)
                        {
                            return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }

                        switch (i)
                        {
                            case (int)EnumSYNCWord.EnumSyncword_SUBSTREAM:

                                int frame = 0;

                                // ReadSubStreamHeader returns the substream's byte size in frame
                                // and, as a side effect, refreshes m_ExtensionAssignment, whose
                                // first slot is recorded as this substream's type.
                                if (0 != ReadSubStreamHeader(br, (int)offsetTmp, ref frame))
                                {
                                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                                }

                                if (EXTSubStreamCount < m_EXTSubStreamType.Length)
                                {
                                    m_EXTSubStreamType[EXTSubStreamCount] = (ushort)m_ExtensionAssignment[0];
                                    EXTSubStreamCount++;
                                }

                                // Steps past this substream and realigns to a 4-byte boundary, the
                                // same way as after the core frame.
                                offsetTmp += (ulong)frame;
                                
                                if (0 != (offsetTmp % 4))
                                {
                                    offsetTmp += 4 - (offsetTmp % 4);
                                }

                                break;
                            case (int)EnumSYNCWord.EnumSyncword_CORE:
                                isEnd = true;
                                break;

                            default:
                                return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }
                    }

                    // When no extension substream was counted in this loop, this branch clears
                    // the type array.
                    if (EXTSubStreamCount <= 0)
                    {
                        m_EXTSubStreamType = null;
                    }

                    m_EXTSubStreamCount = EXTSubStreamCount;

                    // UpdateCoreData runs only after the whole substream walk has succeeded, so
                    // any substream error returns before the core values are applied.
                    iRet = UpdateCoreData(corePara, coreExPara, filePath);

                    if (0 != iRet)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    if (0 != dtshdHeaderParam.coreBitRate)
                    {
                        m_bitRate = dtshdHeaderParam.coreBitRate * 1000;
                    }

                    if (0 != dtshdHeaderParam.extBitrate)
                    {
                        // m_ExbitRate is set only when the header gave an extension bit rate,
                        // which ReadDtshdHeader reads only when bit 0 of its flag word is set.
                        m_ExbitRate = dtshdHeaderParam.extBitrate * 1000;
                    } 
                    corePara = null;
                }
            }
            catch
            {
                // Any exception thrown while opening or parsing is reported as a read error; the
                // finally block closes the stream on every path, including the early returns from
                // inside the using block.
                return new AuthAppResult(AuthAppResultCode.ESFileReadError);
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Handles secondary LBR streams, whose first sync word must be the extension-substream
        /// one. Only that first substream header is parsed, and its values reach the asset through
        /// UpdateLBRData.
        /// </summary>
        protected AuthAppResult ReadFileForLBR()
        {
            FileStream fs = null;

            try
            {
                fs = new System.IO.FileStream(EsFilePath, FileMode.Open, FileAccess.Read);
                using (BinaryReader br = new BinaryReader(fs))
                {
                    uint syncWord = 0;
                    int offset = 0;

                    //DTSHDHeader
                    int iRet = SearchSYNCWord(br, 0, ref offset, ref syncWord);

                    if (0 != iRet)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    DtshdParam dtshdHeaderParam = new DtshdParam();
                    if (0 < offset)
                    {
                        iRet = ReadDtshdHeader(br, offset, ref dtshdHeaderParam);
                    }

                    if (SYNCWordList[(int)EnumSYNCWord.EnumSyncword_SUBSTREAM] != syncWord)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    int frameSize = 0;
                    // ReadSubStreamHeader must run before UpdateLBRData, since it is what fills
                    // the m_Ex fields that are copied into the main fields next.
                    if (0 != ReadSubStreamHeader(br, offset, ref frameSize))
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    iRet = UpdateLBRData(dtshdHeaderParam);

                    if (0 != iRet)
                    {
                        return new AuthAppResult(AuthAppResultCode.Error);
                    }
                }
            }
            catch
            {
                return new AuthAppResult(AuthAppResultCode.ESFileReadError);
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Copies the extension values into the main asset fields, so an LBR asset reports its
        /// substream's bit rate, frequency and channels as its own. A nonzero average bit rate from
        /// the file header takes precedence over m_ExbitRate. Duration comes from the VES
        /// information for m_filePath. Always returns 0.
        /// </summary>
        protected int UpdateLBRData(DtshdParam dtshdHeaderParam)
        {
            if (0 != dtshdHeaderParam.extAvgBitrate)
            {
                m_ExbitRate = dtshdHeaderParam.extAvgBitrate * 1000;
            }

            m_bitRate = m_ExbitRate;
            m_samplingFrequency = m_ExSamplingFrequency;
            // The parsed speaker count ranges from 1 to 256, and the byte cast keeps only the low
            // 8 bits, so 256 would be stored as 0.
            m_numberOfChannels = (byte)m_ExNumberOfChannels;
            m_ChannelArrangement = m_ExChannelArrangement;

            MUI.MUIVESInfo vesInfo = new MUI.MUIVESInfo(m_filePath);
            duration = (ulong)vesInfo.Duration;
            if (null != vesInfo)
            {
                vesInfo.Dispose();
            }

            return 0;
        }

        /// <summary>
        /// Reads the first length bytes of the file and pulls bit rates and the channel arrangement
        /// from keyword-tagged chunks in them. DTSHDHDR and AUPR-HDR must be found or their search
        /// error is returned; CORESSMD and EXTSS_MD are optional and leave their fields zero. Each
        /// search starts where the previous keyword was found, so the chunks are looked for in that
        /// order. All fields are big-endian and addressed from the keyword's first byte.
        /// </summary>
        protected int ReadDtshdHeader(
            BinaryReader binaryReader,
            int length,
            ref DtshdParam param
            )
        {
            int iRet = 0;
            // Fields are cleared first so that a missing chunk reads as zero to the callers'
            // nonzero checks.
            param.coreBitRate = 0;
            param.extAvgBitrate = 0;
            param.extBitrate = 0;
            param.extChannelArrangement = 0;

            byte[] buf = new byte[length];
            
            try
            {
                binaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
                buf = binaryReader.ReadBytes(length);
            }
            catch
            {
                return -1;
            }

            int iOffset = 0;

            //DTSHDHeader
            iRet = SearchDTSHDKeyWord(buf, 0, CONST_DTSHDHDR_DTSHDHDR, ref iOffset);
            if (0 != iRet)
            {
                return iRet;
            }

            // NetworkToHostOrder turns the big-endian 16-bit word 26 bytes into the DTSHDHDR chunk
            // into a host value; its bit 0 decides below whether an extension bit rate is read.
            UInt16 bOverSubAssetFlag = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(buf, iOffset + 26));

            //CoreSS_MD
            iRet = SearchDTSHDKeyWord(buf, iOffset, CONST_DTSHDHDR_CORESSMD, ref iOffset);
            if (0 == iRet)
            {
                // 16-bit big-endian value 19 bytes after the keyword; if the keyword is not found,
                // iOffset stays put for the next search.
                param.coreBitRate = (ulong)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(buf, iOffset + 19));
            }

            //EXTSS_MD
            iRet = SearchDTSHDKeyWord(buf, iOffset, CONST_DTSHDHDR_EXTSS_MD, ref iOffset);
            if (0 == iRet)
            {
                // Reads 32 bits starting one byte early and masks to 24, which leaves the three
                // bytes at +16 to +18 as a big-endian value; bytes 00 05 DC there give 1500, later
                // stored as 1500000.
                param.extAvgBitrate = (ulong)(IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buf, iOffset + 16 - 1)) & 0x00FFFFFF);
                
                if (0 != (bOverSubAssetFlag & 1))
                {
                    // Same 24-bit technique, giving the three bytes at +19 to +21.
                    param.extBitrate = (ulong)(IPAddress.NetworkToHostOrder(BitConverter.ToInt32(buf, iOffset + 19 - 1)) & 0x00FFFFFF);
                }
                else
                {
                    param.extBitrate = 0;
                }
            }

            //AUPR-HDR
            iRet = SearchDTSHDKeyWord(buf, iOffset, CONST_DTSHDHDR_AUPR_HDR, ref iOffset);
            if (0 != iRet)
            {
                return iRet;
            }

            // 16-bit big-endian value 33 bytes into the AUPR-HDR chunk.
            param.extChannelArrangement = (UInt16)IPAddress.NetworkToHostOrder(BitConverter.ToInt16(buf, iOffset + 33));

            return 0;
        }

        /// <summary>
        /// Finds the first position at or after startOffset whose eight bytes, read big-endian,
        /// equal keyWord, and returns 0 with that position in retOffset. Returns -1 with retOffset
        /// unchanged when none is found. Array.IndexOf jumps between occurrences of the keyword's
        /// top byte, and a mismatch resumes one byte later. A candidate within the last seven bytes
        /// makes BitConverter throw, which is also reported as -1.
        /// </summary>
        protected int SearchDTSHDKeyWord
            (byte[] buf, int startOffset, ulong keyWord, ref int retOffset)
        {
            ulong keyWordCopy = keyWord;

            byte rawBuf = (byte)((keyWordCopy >> 56) & 0xFF);
            int offset = startOffset;
            int match = 0;

            try
            {
                while ((match = Array.IndexOf(buf, rawBuf, offset)) >= 0)
                {
                    if (IPAddress.NetworkToHostOrder(BitConverter.ToInt64(buf, match)) == (long)keyWordCopy)
                    {
                        retOffset = match;
                        return 0;
                    }
                    else
                    {
                        offset = match + 1;
                    }
                }
            }
            catch
            {
                return -1;
            }

            return -1;
        }

        /// <summary>
        /// Parses one extension substream header at offset and returns 0 or an error code, with the
        /// substream's byte size in frameSize. It first reads 10 bytes to learn the header and
        /// substream sizes, then rereads the whole header and walks it field by field, mostly
        /// skipping bits. Along the way it stores sample format, frequency, channel count and
        /// arrangement, mix metadata values and extension assignments in the asset's fields.
        /// </summary>
        protected int ReadSubStreamHeader(BinaryReader binaryReader, int offset, ref int frameSize)
        {
            UInt32 off = 0;
            UInt32 bit = 0;
            byte[] buf;

            try{
                off = 0;
                bit = 0;
                buf = new byte[10];
                binaryReader.BaseStream.Seek(offset, SeekOrigin.Begin);
                buf = binaryReader.ReadBytes(10);
                BufferBitsReaderAllRenge reader = new BufferBitsReaderAllRenge(buf, 0);

                byte[] checkSum = new byte[4];
                checkSum[0] = buf[0];
                checkSum[1] = buf[1];
                checkSum[2] = buf[2];
                checkSum[3] = buf[3];

                // Skips the 4 bytes of the sync word and 8 more bits before the 2-bit and 1-bit
                // fields.
                reader.SeekByte(4);
                reader.SeekBit(8);
                
                // nuCompressSubHeader + 1, from 1 to 4, later sets both the width of each
                // presentation's channel bitmask and how many counts each presentation holds.
                short nuCompressSubHeader = (short)reader.GetBits(2);
                short nuBits4Header = (short)reader.GetBits(1);

                const short CONST_SubHeaderLen8Bits = 8;
                const short CONST_SubHeaderLen12Bits = 12;
                const short CONST_SubHeaderLen16Bits = 16;
                const short CONST_SubHeaderLen20Bits = 20;
                short bits4SubIndex;
                short bits4SubHdrlen;

                // The 1-bit flag picks the widths of the two size fields: 8 and 16 bits when
                // clear, 12 and 20 when set.
                if (0 == nuBits4Header)
                {
                    bits4SubIndex = CONST_SubHeaderLen8Bits;
                    bits4SubHdrlen = CONST_SubHeaderLen16Bits;
                }
                else
                {
                    bits4SubIndex = CONST_SubHeaderLen12Bits;
                    bits4SubHdrlen = CONST_SubHeaderLen20Bits;
                }

                // Both sizes are stored minus one: the first is the header length in bytes and the
                // second the full substream length, which the caller adds to step to the next sync
                // word.
                int nuCurrentSubHdrPos = (int)reader.GetBits(bits4SubIndex) + 1;
                int nuNextSubHdrPos = (int)reader.GetBits(bits4SubHdrlen) + 1;
                
                frameSize = nuNextSubHdrPos;

                reader = null;
                buf = null;
                // The header is reread in full from offset because the first 10 bytes only reach
                // the size fields.
                buf = new byte[nuCurrentSubHdrPos];

                binaryReader.BaseStream.Seek(offset, SeekOrigin.Begin);
                buf = binaryReader.ReadBytes(nuCurrentSubHdrPos);
                reader = new BufferBitsReaderAllRenge(buf, 0);

                reader.SeekByte(4);
                // Skips past the fields already read: 8 + 2 + 1 = 11 bits plus both size widths,
                // for example 11 + 8 + 16 = 35 bits with the short widths.
                reader.SeekBit(11 + (uint)bits4SubIndex + (uint)bits4SubHdrlen);

                // When this flag is clear the block below is skipped, nuNumAssets and nuNumPresent
                // stay 0, and the per-asset and per-presentation loops run zero times, leaving
                // only the trailing 16 bits to read.
                short nuHeaderSizeType = (short)reader.GetBits(1);
                short nuNumAssets = 0;
                short nuMixMetadata = 0;
                short nuNumOfMixOutConfigs = 0;
                short nuNumPresent = 0;

                short[] numSpkr = null;
                
                if (0 != nuHeaderSizeType)
                {
                    reader.GetBits(2);
                    reader.GetBits(3);

                    short nuBackChannelPresent = (short)reader.GetBits(1);
                    if (0 != nuBackChannelPresent)
                    {
                        reader.SeekBit(36);
                    }

                    // Both counts are 3-bit fields plus one, so each ranges from 1 to 8.
                    nuNumPresent = (short)(reader.GetBits(3) + 1);
                    nuNumAssets = (short)(reader.GetBits(3) + 1);

                    //Get ch bitmask
                    int[] nuChBitMask = new int[nuNumPresent];
                    
                    for (int i = 0; i < nuNumPresent; i++)
                    {
                        nuChBitMask[i] = (int)reader.GetBits(nuCompressSubHeader + 1);
                    }

                    // For each presentation an 8-bit value is read for each bit set in its mask,
                    // low bit first; clear bits store 0.
                    short[][] nuNumOfDcs = new short[nuNumPresent][];
                    
                    for (int i = 0; i < nuNumPresent; i++)
                    {
                        nuNumOfDcs[i] = new short[nuCompressSubHeader + 1];

                        for (int j = 0; j < nuCompressSubHeader + 1; j++)
                        {
                            if (0x01 == ((nuChBitMask[i] >> j) & 0x01))
                            {
                                nuNumOfDcs[i][j] = (short)reader.GetBits(8);
                            }
                            else
                            {
                                nuNumOfDcs[i][j] = 0;
                            }
                        }
                    }

                    //Mix Metadata
                    nuMixMetadata = (short)reader.GetBits(1);
                    if (0 != nuMixMetadata)
                    {
                        m_bMixMetadataEnable = true;
                    }
                    else
                    {
                        m_bMixMetadataEnable = false;
                    }

                    // numSpkr is built only here, and the mix-out coefficient block that indexes
                    // it runs only when nuMixMetadata is set, so it is never null there.
                    if (0 != nuMixMetadata)
                    {
                        //AdjustmentLevel
                        reader.GetBits(2);

                        //[1 , 2 , 3 , 4] * 4
                        short nu4BitsMaskNumSpkrs4 = (short)(((int)reader.GetBits(2) + 1) << 2);
                        // The number of mix-out configurations is 1 to 4; each configuration's
                        // speaker mask, 4 to 16 bits wide, is turned into a speaker count through
                        // SpkrTableMask.
                        nuNumOfMixOutConfigs = (short)(reader.GetBits(2) + 1);
                        m_nuNumMixOutConfigs = nuNumOfMixOutConfigs;
                        short[] nuMaskNumSpkrs = new short[nuNumOfMixOutConfigs];
                        numSpkr = new short[nuNumOfMixOutConfigs];

                        for (int i = 0; i < nuNumOfMixOutConfigs; i++)
                        {
                            nuMaskNumSpkrs[i] = (short)reader.GetBits(nu4BitsMaskNumSpkrs4);
                            numSpkr[i] = (short)NumSpkrTableLookUp((ushort)nuMaskNumSpkrs[i]);
                        }
                    }
                }

                int[] nuNumOfOutChHeadersFromAsset = new int[nuNumAssets];

                for (int i = 0; i < nuNumAssets; i++)
                {
                    nuNumOfOutChHeadersFromAsset[i] = (int)reader.GetBits(bits4SubHdrlen) + 1;
                }

                // Fields are consumed strictly in order, so every conditional read below must
                // match the bits actually present or every later value shifts.
                for (int assetIndex = 0; assetIndex < nuNumAssets; assetIndex++)
                {
                    reader.GetBits(9);
                    reader.GetBits(3);

                    short nuMaskBits = 0;
                    short nuNumSpeakers = 0;
                    short nuNumOfMaskTypes = 0;

                    // The extended fields, including sample format and channel layout, are present
                    // only when nuHeaderSizeType is set.
                    if (0 != nuHeaderSizeType)
                    {
                        short nuBCOBO = (short)reader.GetBits(1);
                        if (0 != nuBCOBO)
                        {
                            reader.GetBits(4);
                        }

                        short nuDnmixCoeff = (short)reader.GetBits(1);
                        if (0 != nuDnmixCoeff)
                        {
                            reader.GetBits(24);
                        }

                        short nuFp = (short)reader.GetBits(1);
                        if (0 != nuFp)
                        {
                            // Skips 8 bits for each of the 1 to 1024 entries counted.
                            int nuNumOfAssets = (int)(reader.GetBits(10) + 1);
                            reader.SeekBit((uint)(nuNumOfAssets * 8));
                        }

                        // Bits per sample is a 5-bit field plus one, from 1 to 32.
                        short nuExtendedAudio = (short)(reader.GetBits(5) + 1);
                        m_ExBitsPerSample = (ushort)nuExtendedAudio;

                        short extFrenqucency = (short)reader.GetBits(4);
                        // A 4-bit code, so the lookup always stays within the table's 16 entries.
                        m_ExSamplingFrequency = ExSamplingFrequencyList[extFrenqucency];

                        // Channel count is an 8-bit field plus one; with several assets, the last
                        // asset parsed sets the m_Ex fields.
                        nuNumSpeakers = (short)(reader.GetBits(8) + 1);
                        m_ExNumberOfChannels = (ushort)nuNumSpeakers;

                        short bFlags = (short)reader.GetBits(1);
                        if (0 != bFlags)
                        {
                            // These two flags exist only above 2 and above 6 speakers; they later
                            // add a 2-speaker and a 6-speaker output to the mix-out coefficient
                            // tables.
                            if (nuNumSpeakers > 2)
                            {
                                nuMaskBits = (short)reader.GetBits(1);
                            }
                            else
                            {
                                nuMaskBits = 0;
                            }

                            if (nuNumSpeakers > 6)
                            {
                                nuNumOfMaskTypes = (short)reader.GetBits(1);
                            }
                            else
                            {
                                nuNumOfMaskTypes = 0;
                            }

                            bool bTwoMask = (0 != reader.GetBits(1));
                            short nu4BitsMaskM44 = 0;
                            
                            //[1 , 2 , 3 , 4] * 4
                            if (bTwoMask)
                            {
                                // Only when bTwoMask is set is the mask width read, as 4, 8, 12 or
                                // 16 bits, and a channel arrangement stored in
                                // m_ExChannelArrangement.
                                nu4BitsMaskM44 = (short)(((int)reader.GetBits(2) + 1) << 2);
                            }

                            if (true == bTwoMask)
                            {
                                short numChMaskLookup;
                                
                                numChMaskLookup = (short)reader.GetBits(nu4BitsMaskM44);
                                m_ExChannelArrangement = (ushort)numChMaskLookup;
                            }

                            // Up to 7 further masks follow; for each, a 5-bit width plus one, then
                            // per speaker the mask implies a channel mask whose set bits each
                            // carry a 5-bit speaker code that is read but not kept.
                            short nuNumMasksM5 = (short)(reader.GetBits(3));
                            short[] mask = new short[nuNumMasksM5];

                            for (int k = 0; k < nuNumMasksM5; k++)
                            {
                                mask[k] = (short)reader.GetBits(nu4BitsMaskM44);
                            }
                            
                            short[] numChMask = new short[nuNumMasksM5];

                            ushort[][] nuChMask32BitsDyn = new ushort[nuNumMasksM5][];
                            
                            for (int j = 0; j < nuNumMasksM5; j++)
                            {
                                short numChMaskLookup = (short)NumSpkrTableLookUp((ushort)mask[j]);
                                numChMask[j] = (short)(reader.GetBits(5) + 1);
                                nuChMask32BitsDyn[j] = new ushort[numChMaskLookup];

                                for (int k = 0; k < numChMaskLookup; k++)
                                {
                                    nuChMask32BitsDyn[j][k] = (ushort)reader.GetBits(numChMask[j]);
                                    ushort nuBitsSet2_1 = CountBitsSet_to_1(nuChMask32BitsDyn[j][k]);
                                    byte[, ,] nuSpkrLayout = new byte[nuNumMasksM5, numChMaskLookup, nuBitsSet2_1];

                                    for (int l = 0; l < nuBitsSet2_1; l++)
                                    {
                                        nuSpkrLayout[j, k, l] = (byte)reader.GetBits(5);
                                    }
                                }
                            }
                        }
                        else //!bFlags
                        {
                            nuMaskBits = 0;
                            nuNumOfMaskTypes = 0;

                            // Without bFlags a 3-bit field is skipped instead of the mask data.
                            reader.GetBits(3);
                        } //end bFlags
                    } //end nuHeaderSizeType

                    //Downmix Coefficients
                    short nuDmixCoeffs = (short)reader.GetBits(1);
                    if (0 != nuDmixCoeffs)
                    {
                        reader.GetBits(8);
                    }

                    //Downmix Embedd Enable
                    short nuEmDmixEmbed = (short)reader.GetBits(1);
                    if (0 != nuEmDmixEmbed)
                    {
                        reader.GetBits(5);
                    }

                    // An extra 8 bits follow only when both the downmix coefficients flag and the
                    // mask-bits flag are set.
                    if ((0 != nuDmixCoeffs) && (0 != nuMaskBits))
                    {
                        reader.GetBits(8);
                    }

                    short nuMixoutCoeffMeta;
                    if (0 != nuMixMetadata)
                    {
                        nuMixoutCoeffMeta = (short)reader.GetBits(1);
                    }
                    else
                    {
                        nuMixoutCoeffMeta = 0;
                    }

                    // With several assets, m_bMixMetadataPresent reflects the last asset parsed.
                    if (0 != nuMixoutCoeffMeta)
                    {
                        m_bMixMetadataPresent = true;
                    }
                    else
                    {
                        m_bMixMetadataPresent = false;
                    }

                    if (0 != nuMixoutCoeffMeta)
                    {
                        //MainAudioScaleCodes
                        reader.GetBits(1);

                        //AudioScaleCodes
                        short nu6BitsCountdowMixAudiScaleCodes = (short)reader.GetBits(6);
                        // Stored as the 6-bit value read, from 0 to 63.
                        m_NuPosMixGainAdjCode = (byte)nu6BitsCountdowMixAudiScaleCodes;

                        short nuMixoutCoeffControl = (short)reader.GetBits(2);
                        // Control values 0 to 2 skip 3 bits, and value 3 skips 8 bits.
                        if (3 > nuMixoutCoeffControl)
                        {
                            reader.GetBits(3);
                        }

                        if (3 == nuMixoutCoeffControl)
                        {
                            reader.GetBits(8);
                        }

                        short bIchanSetRefresh = (short)reader.GetBits(1);
                        short[][] mixoutcfgsel = new short[nuNumOfMixOutConfigs][];

                        // With the refresh flag set each configuration reads one 6-bit value per
                        // speaker counted in numSpkr; otherwise it reads a single 6-bit value.
                        for (int i = 0; i < nuNumOfMixOutConfigs; i++)
                        {
                            if (0 != bIchanSetRefresh)
                            {
                                mixoutcfgsel[i] = new short[numSpkr[i]];

                                for (int j = 0; j < numSpkr[i]; j++)
                                {
                                    mixoutcfgsel[i][j] = (short)reader.GetBits(6);
                                }
                            }
                            else
                            {
                                mixoutcfgsel[i] = new short[1];
                                mixoutcfgsel[i][0] = (short)reader.GetBits(6);
                            }
                        }

                        // Outputs per configuration: the asset's speaker count first, then 6 if
                        // nuNumOfMaskTypes is set and 2 if nuMaskBits is set, so at most MAX_AOUT
                        // = 3 entries. With 8 speakers and both flags set, nuNumOfOuts is {8, 6,
                        // 2}.
                        short nuNumOfAOut = 1;
                        const int MAX_AOUT = 3;

                        short[] nuNumOfOuts = new short[MAX_AOUT];

                        nuNumOfOuts[0] = nuNumSpeakers;

                        if (0 != nuNumOfMaskTypes)
                        {
                            nuNumOfOuts[nuNumOfAOut] = 6;
                            nuNumOfAOut++;
                        }
                        if (0 != nuMaskBits)
                        {
                            nuNumOfOuts[nuNumOfAOut] = 2;
                            nuNumOfAOut++;
                        }
                        
                        short[][][] sseg = new short[nuNumOfMixOutConfigs][][];
                        ushort[,][] nuNumOfOns = new ushort[nuNumOfMixOutConfigs, nuNumOfAOut][];
                        
                        // For every output channel a mask as wide as the configuration's speaker
                        // count is read, then one 6-bit coefficient for each bit set in it; a mask
                        // of 0x0005 reads two coefficients.
                        for (int i = 0; i < nuNumOfMixOutConfigs; i++)
                        {
                            sseg[i] = new short[nuNumOfAOut][];

                            for (int j = 0; j < nuNumOfAOut; j++)
                            {
                                sseg[i][j] = new short[nuNumOfOuts[j]];
                                nuNumOfOns[i, j] = new ushort[nuNumOfOuts[j]];

                                for (int k = 0; k < nuNumOfOuts[j]; k++)
                                {
                                    sseg[i][j][k] = (short)reader.GetBits(numSpkr[i]);
                                    nuNumOfOns[i, j][k] = CountBitsSet_to_1((ushort)sseg[i][j][k]);
                                    
                                    short[, , ,] MixCoefDyn = 
                                        new short[nuNumOfMixOutConfigs, nuNumOfAOut, nuNumOfOuts[j], nuNumOfOns[i, j][k]];
                                    
                                    for (int n = 0; n < nuNumOfOns[i, j][k]; n++)
                                    {
                                        MixCoefDyn[i, j, k, n] = (short)reader.GetBits(6);
                                    }
                                }
                            }
                        }
                    }

                    //Exensions list
                    short nuNumOfXssLists = (short)(reader.GetBits(2));

                    // The 2-bit code chooses how extension types are signalled: 0 carries a 12-bit
                    // mask of extension flags, 1 means XLL only, 2 LBR only, and 3 carries fields
                    // that are skipped without touching m_ExtensionAssignment.
                    switch (nuNumOfXssLists)
                    {
                        //0 
                        case 0x00:

                            //Extensions Type
                            short nuNumOfXss0 = (short)(reader.GetBits(12));

                            // GetExtensionAssignment fills m_ExtensionAssignment from the mask,
                            // and any nonzero code it returns becomes this method's result.
                            int nuAssignExSSMask = GetExtensionAssignment((ushort)nuNumOfXss0);
                            if (0 != nuAssignExSSMask)
                            {
                                return nuAssignExSSMask;
                            }

                            // Each set flag is followed by its own size field, skipped with that
                            // flag's width so the reader stays on the next field.
                            if (0 != (nuNumOfXss0 & 0x0010))
                            {
                                //nuExtSSCoreSSPos
                                reader.GetBits(14);

                                short nuBsCoreSeqStartAddr_flag = (short)reader.GetBits(1);
                                if (nuBsCoreSeqStartAddr_flag != 0)
                                {
                                    reader.GetBits(2);
                                } // nuBsCoreSeqStartAddr_flag
                            }
                            
                            if (0 != (nuNumOfXss0 & 0x0020))
                            {
                                reader.GetBits(14);     //nuExSSXBR
                            }
                            
                            if (0 != (nuNumOfXss0 & 0x0040))
                            {
                                reader.GetBits(14);       //nuExSSXXCH
                            }
                            
                            if (0 != (nuNumOfXss0 & 0x0080))
                            {
                                reader.GetBits(12);      //nuExSSX96
                            }
                            
                            if(0 != (nuNumOfXss0 & 0x0100))
                            {
                                reader.GetBits(14);		// nuExSSLBR
                                short nuBsLBRSeqStartAddr_flag = (short)reader.GetBits(1);

                                if (0 != nuBsLBRSeqStartAddr_flag)
                                {
                                    const short nBITsLBROffset = 2;
                                    reader.GetBits(nBITsLBROffset);
                                }
                            }
                            
                            // The XLL size uses the same width as the substream size field.
                            if (0 != (nuNumOfXss0 & 0x0200))
                            {
                                reader.GetBits((int)bits4SubHdrlen);
                                short nuXLLSeqStartAddr_flag = (short)reader.GetBits(1);

                                if (0 != nuXLLSeqStartAddr_flag)
                                {
                                    reader.GetBits(4);
                                    short bits4SeqOffset = (short)(reader.GetBits(5) + 1);
                                    
                                    reader.GetBits(bits4SeqOffset);
                                    reader.GetBits((int)bits4SubHdrlen);
                                }
                            }
                            
                            if (0 != (nuNumOfXss0 & 0x0400))
                            {
                                reader.GetBits(16);
                            }
                            
                            if (0 != (nuNumOfXss0 & 0x0800))
                            {
                                reader.GetBits(16);
                            }

                            break;
                        //1
                        case 0x01:
                            // Set directly without a mask, with the second slot cleared.
                            m_ExtensionAssignment[0] = (int)EnumExAssignment.EnumXLL;
                            m_ExtensionAssignment[1] = (int)EnumExAssignment.EnumNone;
                            
                            reader.GetBits((int)bits4SubHdrlen);
                            short nuXLLSeqStartAddr_flag1 = (short)reader.GetBits(1);
                            
                            if (0 != nuXLLSeqStartAddr_flag1)
                            {
                                reader.GetBits(4);
                                short bits4SeqOffset = (short)(reader.GetBits(5) + 1);
                                reader.GetBits(bits4SeqOffset);
                                reader.GetBits((int)bits4SubHdrlen);
                            }

                            break;

                        //2
                        case 0x02:

                            // Same pattern for an LBR-only list; its 14-bit size field and
                            // optional 2-bit field are skipped next.
                            m_ExtensionAssignment[0] = (int)EnumExAssignment.EnumLBR;
                            m_ExtensionAssignment[1] = (int)EnumExAssignment.EnumNone;

                            reader.GetBits(14);
                            short nuBsLBRSeqStartAddr_flag1 = (short)reader.GetBits(1);

                            if (0 != nuBsLBRSeqStartAddr_flag1)
                            {
                                const short nBITsLBROffset = 2;
                                reader.GetBits(nBITsLBROffset);
                            }
                            break;

                        //3
                        case 0x03:
                            // Skips two fixed fields and an optional 3-bit one;
                            // m_ExtensionAssignment keeps whatever it held before.
                            reader.GetBits(14);
                            reader.GetBits(8);

                            short bDisplayNameFlag = (short)reader.GetBits(1);
                            if (0 != bDisplayNameFlag)
                            {
                                reader.GetBits(3);
                            }

                            break;

                        default:
                            break;
                    } // end switch

                    // Each asset descriptor ends on a byte boundary, so a reader left at bit 3
                    // skips 5 bits.
                    reader.GetSeek(ref off, ref bit);

                    if (0 != bit)
                    {
                        reader.SeekBit(8 - bit);
                    }
                } //end num of out ch headers asset

                // Per presentation a 1-bit flag, then for each flagged one a 2-bit stream ID and,
                // in a separate pass, a 3-bit stream type.
                short[] timeStampFlag = new short[nuNumPresent];

                for (int i = 0; i < nuNumPresent; i++)
                {
                    timeStampFlag[i] = (short)reader.GetBits(1);
                }

                short[] nuStreamID = new short[nuNumPresent];

                for (int i = 0; i < nuNumPresent; i++)
                {
                    if (0 != timeStampFlag[i])
                    {
                        nuStreamID[i] = (short)reader.GetBits(2);
                    }
                }

                short[] nuStreamType = new short[nuNumPresent];

                for (int i = 0; i < nuNumPresent; i++)
                {
                    if (0 != timeStampFlag[i])
                    {
                        nuStreamType[i] = (short)reader.GetBits(3);
                    }
                }

                reader.GetSeek(ref off, ref bit);

                // Skips to two bytes before the header end and reads the final 16 bits; a 40-byte
                // header with the reader at byte 30 skips 8 bytes, leaving bytes 38 and 39.
                int iRemainingBytes = (int)(nuCurrentSubHdrPos - 2 - off);
                if (0 != iRemainingBytes)
                {
                    reader.SeekByte((uint)iRemainingBytes);
                }
                reader.GetBits(16);
            }
            catch
            {
                // Any exception, such as a read past the header buffer, returns EnumFileReadError;
                // fields assigned before the failure keep their new values.
                return (int)EnumError.EnumFileReadError;
            }

            return 0;
        }

        /// <summary>
        /// Joins the names of every speaker bit set in channelArrangement, in table order with
        /// commas, so 0x0003 gives "C,LR". Returns EnumFileFormatError and leaves speakerLayout
        /// unchanged when no bit is set.
        /// </summary>
        public static int GetSpeakerLayoutString(
            ushort channelArrangement,
            ref string speakerLayout
            )
        {
            string speakerLayoutTmp = "";
            bool bFirstChannelFlag = false;

            for (int i = 0; i < SpkrTableMask.GetLength(0); i++)
            {
                if (0 != (channelArrangement & SpkrTableMask[i, 0]))
                {
                    if (bFirstChannelFlag)
                    {
                        speakerLayoutTmp += ",";
                    }

                    speakerLayoutTmp += SpkrTableMaskString[i];
                    bFirstChannelFlag = true;
                }
            }

            if ("" == speakerLayoutTmp)
            {
                return (int)EnumError.EnumFileFormatError;
            }

            speakerLayout = speakerLayoutTmp;

            return 0;
        }

        /// <summary>
        /// Sums the speaker counts of each set bit; 0x000F gives 1 + 2 + 2 + 1 = 6.
        /// </summary>
        protected ushort NumSpkrTableLookUp(ushort nuMixOutChMask)
        {
            ushort numCha = 0;

            int rows = SpkrTableMask.GetLength(0);
            
            for (int i = 0; i < rows; i++)
            {
                if (0 != (nuMixOutChMask & SpkrTableMask[i, 0]))
                {
                    numCha += SpkrTableMask[i, 1];
                }
            }

            return numCha;
        }

        /// <summary>
        /// Counts set bits by testing and shifting through all 16 positions; 0x000B gives 3.
        /// </summary>
        protected ushort CountBitsSet_to_1(ushort val)
        {
            ushort count = 0;

            //sizeof(ushort)*8
            const int iNumOfBits = 16;

            for (int i = 0; i < iNumOfBits; i++)
            {
                if (0 != (val & 1))
                {
                    count++;
                }

                val = (ushort)(val >> 1);
            }

            return count;
        }

        /// <summary>
        /// Clears every slot, then writes the ExAssignmentList index of each matching mask bit, in
        /// list order, into the next free slot. More matching bits than slots, such as three of
        /// XXCH, X96, XBR, LBR and XLL with the default two slots, throws inside the loop and
        /// returns EnumFileReadError with the first slots already filled. For example 0x0220 stores
        /// 3 and 5, EnumXBR and EnumXLL.
        /// </summary>
        protected int GetExtensionAssignment(ushort extensionMask)
        {
            for (int j = 0; j < m_ExtensionAssignment.Length; j++)
            {
                m_ExtensionAssignment[j] = (int)EnumExAssignment.EnumNone;
            }

            int i = 0;
            try
            {
                for (int j = 1; j < ExAssignmentList.Length; j++)
                {
                    if (0 != (extensionMask & ExAssignmentList[j]))
                    {
                        m_ExtensionAssignment[i] = j;
                        i++;
                    }
                }
            }
            catch
            {
                return (int)EnumError.EnumFileReadError;
            }
            
            return (int)EnumError.EnumErrorNone;
        }
        #endregion

        #region *Property

        public bool BMixMetadataEnable
        {
            get
            {
                return m_bMixMetadataEnable;
            }
        }

        public bool BMixMetadataPresent
        {
            get
            {
                return m_bMixMetadataPresent;
            }
        }

        public int NuMixOutChMask
        {
            get
            {
                return m_nuMixOutChMask;
            }
        }

        public int NuNumMixOutConfigs
        {
            get
            {
                return m_nuNumMixOutConfigs;
            }
        }

        public byte NuMainAudioScaleCode
        {
            get
            {
                return m_NuMainAudioScaleCode;
            }
        }

        public byte NuPosMixGainAdjCode
        {
            get
            {
                return m_NuPosMixGainAdjCode;
            }
        }

        public ulong ExBitRate
        {
            get
            {
                return m_ExbitRate;
            }
        }

        public ushort ExBitsPerSample
        {
            get
            {
                return m_ExBitsPerSample;
            }
        }

        public ulong ExSamplingFrequency
        {
            get
            {
                return m_ExSamplingFrequency;
            }
            set
            {
                m_ExSamplingFrequency = value;
            }
        }

        public ushort ExNumberOfChannels
        {
            get
            {
                return m_ExNumberOfChannels;
            }
            set
            {
                m_ExNumberOfChannels = value;
            }
        }

        public ushort ExChannelArrangement
        {
            get
            {
                return m_ExChannelArrangement;
            }

            set
            {
                m_ExChannelArrangement = value;
            }
        }

        /// <summary>
        /// Unlike ExChannelArrangement, setting this also recomputes m_ExNumberOfChannels from the
        /// mask through SpkrTableMask.
        /// </summary>
        public ushort ExChannelArrangementForProperty
        {
            get
            {
                return m_ExChannelArrangement;
            }
            set
            {
                m_ExChannelArrangement = value;

                try
                {
                    m_ExNumberOfChannels = NumSpkrTableLookUp(m_ExChannelArrangement);
                }
                catch { }
            }
        }

        /// <summary>
        /// The array is handed out and taken in as is, and its length sets how many extension types
        /// GetExtensionAssignment can record.
        /// </summary>
        public int[] ExtensionAssignment
        {
            get
            {
                return m_ExtensionAssignment;
            }

            set
            {
                m_ExtensionAssignment = value;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Follows the mix metadata flag of the last substream header parsed.
        /// </summary>
        protected bool m_bMixMetadataEnable;
        protected bool m_bMixMetadataPresent;
        protected int m_nuMixOutChMask;
        /// <summary>
        /// Number of mix-out configurations, 1 to 4, assigned only when mix metadata is enabled.
        /// </summary>
        protected int m_nuNumMixOutConfigs;
        protected byte m_NuMainAudioScaleCode; //[0:5]
        protected byte m_NuPosMixGainAdjCode;
        /// <summary>
        /// Extension bit rate after scaling the header value by 1000.
        /// </summary>
        protected ulong m_ExbitRate;
        protected ushort m_ExBitsPerSample;
        protected ulong m_ExSamplingFrequency;
        protected ushort m_ExNumberOfChannels;
        protected ushort m_ExChannelArrangement;

        /// <summary>
        /// Two slots of EnumExAssignment values for the last parsed substream; ReadFile records
        /// slot 0 for each substream.
        /// </summary>
        protected int[] m_ExtensionAssignment = new int[2];
        protected ushort m_EXTSubStreamCount;
        /// <summary>
        /// Slot-0 assignment of each extension substream, up to four; null for core-only streams or
        /// when none was counted.
        /// </summary>
        protected ushort[] m_EXTSubStreamType = null;

        protected ulong m_tempCoreBitRate = 0;

        #endregion
    }
}
