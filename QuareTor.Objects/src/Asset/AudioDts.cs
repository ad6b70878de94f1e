/*
 * Reads a DTS audio elementary stream named by a VES file and fills the audio asset fields:
 * channel count, LFE flag, sampling frequency, bit rate, duration and core extension details.
 * ReadFile drives the parse. It finds the first listed sync word and requires it to be CORE, then
 * decodes the core frame header bit by bit through the DtsFormat table. If the header flags one,
 * it decodes an XCH, XXCH or X96K extension header inside the core frame, checks that the next
 * frame also starts with CORE, and passes both parameter arrays to UpdateCoreData. Helpers return
 * EnumError codes that ReadFile maps to AuthAppResult codes, and a static helper turns an XXCH
 * speaker mask into comma-separated labels.
 */
using System;
using System.IO;
using System.Net;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.Mui;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// Dtsオーディオアセット
    /// </summary>
    [Serializable]
    public class AudioDts : AudioAsset
    {
        /// <summary>最大の拡張サブストリーム数</summary>
        protected const int CONST_MAX_EXTENSION_SUBSTREAM = 4;
        /// <summary>拡張子</summary>
        protected const string CONST_MUI_FILE_EXTENSION = ".mui";

        /// <summary>コアのヘッダ情報サイズ</summary>
        protected const int CONST_FRAME_HEADER_SIZE = 11;

        #region フレームヘッダを解析する際用
        /// <summary>SYNCワードのリスト</summary>
        protected uint[] SYNCWordList = new uint[]{ 
            0x7FFE8001, // CORE
            0x5A5A5A5A, // XCH
            0x47004A03, // XXCH
            0x1D95F262, // X96K
            0x655E315E, // XBR
            0x0A801921, // LBR
            0x41A29547, // XLL
            0x64582025, // SUBSTREAM
            0x02B09261  // SUBSTREAM_CORE
        };

        /// <summary>チャンネル構成</summary>
        public int[,] DtsChannel  = new int[,] {
                {  0,	1	},
                {  1,	2	},
                {  2,	2	},
                {  3,	2	},
                {  4,	2	},
                {  5,	3	},
                {  6,	3	},
                {  7,	4	},
                {  8,	4	},
                {  9,	5	},
                { 10,	6	},
                { 11,	6	},
                { 12,	6	},
                { 13,	7	},
                { 14,	8	},
                { 15,	8	},
                { 16,	0	},	/* ユーザ定義 */
            };

        /// <summary>サンプリング周波数</summary>
        public int[] DtsSamplingRate  = new int[] {
            -1,     // 無効
            8000,
            16000,
            32000,
            -1,     // 無効
            -1,     // 無効
            11025,
            22050,
            44100,
            -1,     // 無効
            -1,     // 無効
            12000,
            24000,
            48000,
            -1,     // 無効
            -1      // 無効
        };

        /// <summary>ビットレート表</summary>
        private static double[] DtsBitRateList = new double[] {
            32, 56, 64, 96, 112, 128, 192, 224, 256, 320, 384, 448, 512, 576, 640, 768,
            960, 1024, 1152, 1280, 1344, 1408, 1411.2, 1472, 1536, 1920, 2048, 3072, 3840, 0, 0, 0
        };

        /// <summary>コアフレームヘッダの構成(タグ, ビット数)</summary>
        private static int[,] DtsFormat = new int[,] {
            { (int) EnumDtsTags.EnumFTYPE,            1  },
            { (int) EnumDtsTags.EnumSHORT,            5  },
            { (int) EnumDtsTags.EnumCPF,              1  },
            { (int) EnumDtsTags.EnumNBLKS,            7  },
            { (int) EnumDtsTags.EnumFSIZE,            14 },
            { (int) EnumDtsTags.EnumAMODE,            6  },
            { (int) EnumDtsTags.EnumSFREQ,            4  },
            { (int) EnumDtsTags.EnumRATE,             5  },
            { (int) EnumDtsTags.EnumMIX,              1  },
            { (int) EnumDtsTags.EnumDYNF,             1  },
            { (int) EnumDtsTags.EnumTIMEF,            1  },
            { (int) EnumDtsTags.EnumAUXF,             1  },
            { (int) EnumDtsTags.EnumHDCD,             1  },
            { (int) EnumDtsTags.EnumEXT_AUDIO_ID,     3  },
            { (int) EnumDtsTags.EnumEXT_AUDIO,        1  },
            { (int) EnumDtsTags.EnumASPF,             1  },
            { (int) EnumDtsTags.EnumLFF,              2  },
            { (int) EnumDtsTags.EnumHFLAG,            1  },
            { (int) EnumDtsTags.EnumHCRC,             16 },
            { (int) EnumDtsTags.EnumFILTS,            1  },
            { (int) EnumDtsTags.EnumVERNUM,           4  },
            { (int) EnumDtsTags.EnumCHIST,            2  },
            { (int) EnumDtsTags.EnumPCMR,             3  },
            { (int) EnumDtsTags.EnumSUMF,             1  },
            { (int) EnumDtsTags.EnumSUMS,             1  },
            { (int) EnumDtsTags.EnumDIALNORM_UNSPEC,  4  }
        };
        #endregion

        #region プロパティ
        /// <summary>ブロック数</summary>
        protected ushort m_NumberOfPCMSampleBlocks = 15;
        /// <summary>ブロック数プロパティ</summary>
        public ushort NumberOfPCMSampleBlocks
        {
            // Holds the raw NBLKS header field after ReadFile, so the real block count is this
            // value plus one; the default of 15 stands until a file is read.
            get { return m_NumberOfPCMSampleBlocks; }
            set { m_NumberOfPCMSampleBlocks = value; }
        }

        /// <summary>チャンネル構成</summary>
        protected ushort m_ChannelArrangement;
        /// <summary>チャンネル構成プロパティ</summary>
        public ushort ChannelArrangement
        {
            // Holds the raw AMODE index into DtsChannel after ReadFile; the second constructor
            // sets 16, the user-defined row, whose channel count is 0.
            get { return m_ChannelArrangement; }
            set { m_ChannelArrangement = value; }
        }

        /// <summary>LFE有無</summary>
        protected ushort m_LowFrequencyEffectsFlag;
        /// <summary>LFE有無プロパティ</summary>
        public ushort LowFrequencyEffectsFlag
        {
            // Holds the raw 2-bit LFF field, whose four values are named by EnumDtsLFEFlag.
            get { return m_LowFrequencyEffectsFlag; }
            set { m_LowFrequencyEffectsFlag = value; }
        }
	
        /// <summary>拡張オーディオフラグ</summary>
        protected bool m_IsUsedCoreEXTAudio;
        /// <summary>拡張オーディオフラグプロパティ</summary>
        public bool IsUsedCoreEXTAudio
        {
            // UpdateCoreData sets this from the core header EXT_AUDIO flag; while it is false,
            // NumberOfCoreEXTChannels returns 0 whatever the other extension fields hold.
            get { return m_IsUsedCoreEXTAudio; }
            set { m_IsUsedCoreEXTAudio = value; }
        }

        /// <summary>拡張オーディオ種別</summary>
        protected ushort m_CoreEXTAudioType;
        /// <summary>拡張オーディオ種別プロパティ</summary>
        public ushort CoreEXTAudioType
        {
            get { return m_CoreEXTAudioType; }
            set { 
                m_CoreEXTAudioType = value;
                // Choosing XCH through the property clears the arrangement, so an XXCH bit mask
                // left in it is not later returned as an XCH channel count; UpdateCoreData writes
                // the field directly and does not pass through here.
                if (m_CoreEXTAudioType == (ushort)EnumEXTAudioType.EnumXCH) {
                    m_CoreEXTChannelArrangement = 0;
                }
            }
        }

        /// <summary>拡張オーディオチャンネル数</summary>
        public short NumberOfCoreEXTChannels
        {
            get {
                // The arrangement field means different things per type: for XCH it is a channel
                // count taken straight from the header, for XXCH a speaker bit mask whose set bits
                // are counted.
                if (m_IsUsedCoreEXTAudio) {
                    // 0:XCH、6:XXCH
                    if (m_CoreEXTAudioType == (ushort)EnumEXTAudioType.EnumXCH) {
                        return (short)m_CoreEXTChannelArrangement;
                    } else if (m_CoreEXTAudioType == (ushort)EnumEXTAudioType.EnumXXCH) {
                        // Counts set bits over all 32 positions; for example a mask of 0x00000006
                        // (L and R in XXCHChannelMask) gives 2.
                        int bitCount = 0;
                        for (int i = 0; i < 32; i++) {
                            if ((m_CoreEXTChannelArrangement >> i & 1) != 0) {
                                bitCount++;
                            }
                        }
                        return (short)bitCount;
                    }
                }
                // No extension, X96K, or any other type reports no extra channels.
                return 0;
            }
        }

        /// <summary>拡張オーディオチャンネル構成</summary>
        protected uint m_CoreEXTChannelArrangement;
        /// <summary>拡張オーディオチャンネル構成プロパティ</summary>
        public uint CoreEXTChannelArrangement
        {
            get { return m_CoreEXTChannelArrangement; }
            set { m_CoreEXTChannelArrangement = value; }
        }

        /// <summary>拡張コアストリームのサンプリング周波数</summary>
        protected ulong m_CoreEXTSamplingFrequency;
        /// <summary>拡張コアストリームのサンプリング周波数プロパティ</summary>
        public ulong CoreEXTSamplingFrequency
        {
            // UpdateCoreData sets this to 96000 for an X96K extension and leaves it untouched for
            // every other case.
            get { return m_CoreEXTSamplingFrequency; }
            set { m_CoreEXTSamplingFrequency = value; }
        }

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AudioDts()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="id">アセットID</param>
        /// <param name="name">アセット名</param>
        /// <param name="isVirtualAsset">仮想アセットかどうか</param>
        /// <param name="filePath">映像ストリームファイルパス</param>
        /// <param name="codingType">映像コーディング種別</param>
        public AudioDts(long id, string name, bool isVirtualAsset, string filePath,
            CodingType codingType) : base(id, name, codingType, isVirtualAsset, filePath)
        {
            // ユーザ定義
            m_ChannelArrangement = 16;
        }
        #endregion

        /// <summary>
        /// MUIファイルを読み込み情報を設定
        /// </summary>
        /// <param name="vesFilePath"></param>
        /// <returns></returns>
        public override AuthAppResult ReadFile(string vesFilePath)
        {
            // GetVesInfo fills muiFilePath from the VES file; a null result is rejected before any
            // stream is opened.
            string muiFilePath = null;
            GetVesInfo(vesFilePath, ref muiFilePath);
            if (muiFilePath == null) {
                // 不正な情報が設定されている
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            // EsFilePath is assigned before parsing, so it keeps this path even when the parse
            // below fails.
            EsFilePath = muiFilePath;
            FileStream fs = null;
            try {
                // The finally block closes this stream on every path, including the early returns
                // and the caught exceptions.
                fs = new FileStream(muiFilePath, FileMode.Open, FileAccess.Read);
                using (var br = new BinaryReader(fs)) {
                    // エレメンタリーストリームを開く
                    uint syncword = 0;
                    int findOffset = 0;

                    // SUBSTREAMかCOREヘッダを探す
                    int retVal = SearchSYNCWord(br, 0, ref findOffset, ref syncword);
                    // The search accepts any of the nine listed sync words; reaching end of file
                    // without a match comes back as a read error and is reported as a format
                    // error.
                    if (retVal != (int)EnumError.EnumErrorNone) {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    // ストリームの先頭がCOREではないので、フォーマット違反
                    if (syncword != SYNCWordList[(int) EnumSYNCWord.EnumSyncword_CORE]) {
                        // The first sync word found must be CORE; a stream that starts with a
                        // substream or extension word is rejected.
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    // コアヘッダのパラメータ取得
                    ushort[] paramList = null;
                    // Header bits start right after the 4-byte sync word; for example a CORE word
                    // at offset 0 puts the header at offset 4.
                    retVal = ReadCoreFrameHeader(br, findOffset + 4 /* SYNCWordのサイズ分*/, ref paramList);
                    if (retVal != (int)EnumError.EnumErrorNone) {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    // FSIZE stores the frame size in bytes minus one, so a field value of 2047
                    // means a 2048-byte frame; this size bounds the extension search and locates
                    // the next frame.
                    uint coreFrameSize = paramList[(int) EnumDtsTags.EnumFSIZE] + 1U;

                    // 拡張ヘッダ解析
                    ushort[] coreExParamList = new ushort[2];
                    // When EXT_AUDIO is clear, coreExParamList stays all zero, and UpdateCoreData
                    // does not read it in that case.
                    if (paramList[(int) EnumDtsTags.EnumEXT_AUDIO] != 0) {

                        // コアに拡張情報がある場合
                        retVal = ReadCoreExHeader(br, findOffset, (int) coreFrameSize,
                                                  (short) paramList[(int) EnumDtsTags.EnumEXT_AUDIO_ID],
                                                  ref coreExParamList);
                        // The extension search covers the whole core frame starting at its own
                        // sync word, not just the bytes after the header.
                        if (retVal != (int)EnumError.EnumErrorNone) {
                            return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }
                    }

                    // サンプルサイズ分移動して、次のコアヘッダのチェック
                    int nextSampleOffset = 0;
                    // The search starts at the expected next frame position but may move forward,
                    // so the check is on the first listed sync word found at or after that
                    // position, not on the exact offset.
                    retVal = SearchSYNCWord(br, (int) (findOffset + coreFrameSize), ref nextSampleOffset, ref syncword);
                    if (retVal != (int)EnumError.EnumErrorNone) {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    if (syncword != SYNCWordList[(int) EnumSYNCWord.EnumSyncword_CORE]) {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    // 取得したコアヘッダ情報を設定
                    retVal = UpdateCoreData(paramList, coreExParamList, muiFilePath);
                    // UpdateCoreData also fails when the frame count cannot be obtained, and that
                    // failure is reported as a format error too.
                    if (retVal != (int)EnumError.EnumErrorNone) {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    paramList = null;
                }
            } catch {
                // Any exception that escapes, such as the file failing to open, becomes a generic
                // Error instead of a format error.
                return new AuthAppResult(AuthAppResultCode.Error);
            } finally {
                if (fs != null) {
                    fs.Close();
                }
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// SYNCワードを検索
        /// </summary>
        /// <param name="binaryReader">読み込み対象</param>
        /// <param name="startOffset">検索開始位置</param>
        /// <param name="findOffset">見つかった位置</param>
        /// <param name="SYNCWord">見つかったSYNCワード</param>
        /// <returns></returns>
        protected int SearchSYNCWord(BinaryReader binaryReader, int startOffset, ref int findOffset, ref uint SYNCWord)
        {
            try {
                // Scans forward one byte at a time and reads a 32-bit word at every offset, so a
                // sync word is found at any byte alignment.
                int offset = startOffset;
                uint readWord = 0;
                while (true) {
                    // At end of stream ReadInt32 throws inside ReadSYNCWord, which returns a read
                    // error; that is how this loop ends when nothing matches.
                    int retVal = ReadSYNCWord(binaryReader, offset, ref readWord);
                    if (retVal != (int) EnumError.EnumErrorNone) {
                        return retVal;
                    }
                    // The first offset whose word equals any entry of SYNCWordList wins;
                    // findOffset is the position of that word's first byte.
                    for (int i = 0; i < SYNCWordList.Length; i++) {
                        if (readWord == SYNCWordList[i]) {
                            findOffset = offset;
                            SYNCWord = readWord;
                            return (int) EnumError.EnumErrorNone;
                        }
                    }
                    offset++;
                }
            } catch {
                return (int) EnumError.EnumFileReadError;
            }
        }

        /// <summary>
        /// 指定位置から4バイトを読み込む
        /// </summary>
        /// <param name="binaryReader">読み込み対象</param>
        /// <param name="offset">読み込み位置</param>
        /// <param name="SYNCWord">読み込んだ値</param>
        /// <returns></returns>
        protected int ReadSYNCWord(BinaryReader binaryReader, int offset, ref uint SYNCWord)
        {
            try {
                binaryReader.BaseStream.Seek(offset, SeekOrigin.Begin);
                // ReadInt32 reads little-endian and NetworkToHostOrder swaps bytes on a
                // little-endian host, so there the result equals the four bytes read big-endian,
                // matching how the SYNCWordList constants are written.
                SYNCWord = (uint) IPAddress.NetworkToHostOrder(binaryReader.ReadInt32());
            } catch {
                return (int) EnumError.EnumFileReadError;
            }
            return (int) EnumError.EnumErrorNone;
        }

        /// <summary>
        /// コアフレームヘッダを読み込む
        /// </summary>
        /// <param name="binaryReader">読み込み対象</param>
        /// <param name="offset">ヘッダ位置</param>
        /// <param name="paramList">取得したパラメータ</param>
        /// <returns></returns>
        protected int ReadCoreFrameHeader(BinaryReader binaryReader, int offset, ref ushort[] paramList)
        {
            try {
                // The DtsFormat widths add up to 88 bits, exactly the 11 bytes read here.
                byte[] header = new byte[CONST_FRAME_HEADER_SIZE];
                binaryReader.BaseStream.Seek(offset, SeekOrigin.Begin);
                // ReadBytes replaces the preallocated array and can return fewer than 11 bytes
                // near end of file.
                header = binaryReader.ReadBytes(header.Length);
                // paramList is indexed by EnumDtsTags, whose values follow the row order of
                // DtsFormat.
                paramList = new ushort[DtsFormat.GetLength(0)];
                BufferBitsReader32 bitsReader = new BufferBitsReader32(header, 0);
                // Each field takes the next DtsFormat[i, 1] bits in table order; the widest field
                // is the 16-bit HCRC, so every value fits in a ushort.
                for (int i = 0; i < DtsFormat.GetLength(0); i++) {
                    paramList[i] = (ushort) bitsReader.GetBits(DtsFormat[i, 1]);
                }
            } catch {
                return (int) EnumError.EnumFileReadError;
            }
            return (int) EnumError.EnumErrorNone;
        }

        /// <summary>
        /// コアの拡張ヘッダを読み込む
        /// </summary>
        /// <param name="binaryReader">読み込み対象</param>
        /// <param name="offset">コアフレーム位置</param>
        /// <param name="length">コアフレームサイズ</param>
        /// <param name="extAudioId">拡張オーディオ種別</param>
        /// <param name="coreExParamList">取得したパラメータ</param>
        /// <returns></returns>
        protected int ReadCoreExHeader(BinaryReader binaryReader, int offset, int length, short extAudioId, ref ushort[] coreExParamList)
        {
            try {
                byte[] frame = new byte[length];
                uint syncWord;
                // Only XCH, XXCH and X96K have a sync word to look for; every other extension ID,
                // including XCH_X96, is a format error.
                switch (extAudioId) {
                    case (short) EnumEXTAudioType.EnumXCH:
                        syncWord = SYNCWordList[(int) EnumSYNCWord.EnumSyncword_XCH];
                        break;
                    case (short) EnumEXTAudioType.EnumXXCH:
                        syncWord = SYNCWordList[(int) EnumSYNCWord.EnumSyncword_XXCH];
                        break;
                    case (short) EnumEXTAudioType.EnumX96K:
                        syncWord = SYNCWordList[(int) EnumSYNCWord.EnumSyncword_X96K];
                        break;
                    default:
                        return (int) EnumError.EnumFileFormatError;
                }

                // Splits the sync word into big-endian bytes so it can be matched directly against
                // the raw frame bytes.
                byte[] syncBytes = new byte[4];
                syncBytes[0] = (byte) (syncWord >> 24 & 0xFF);
                syncBytes[1] = (byte) (syncWord >> 16 & 0xFF);
                syncBytes[2] = (byte) (syncWord >> 8 & 0xFF);
                syncBytes[3] = (byte) (syncWord & 0xFF);

                binaryReader.BaseStream.Seek(offset, SeekOrigin.Begin);
                // Reads the whole core frame, starting at its CORE sync word, into memory.
                frame = binaryReader.ReadBytes(length);

                // フレーム内の拡張SYNCワードを探す
                int findIndex = 0;
                int startIndex = 0;
                while (true) {
                    // Finds the next occurrence of the first sync byte and compares the following
                    // three; on a mismatch the search resumes one byte after that candidate.
                    findIndex = Array.IndexOf(frame, syncBytes[0], startIndex, frame.Length - startIndex);
                    if (findIndex < 0) {
                        return (int) EnumError.EnumFileFormatError;
                    }
                    // A candidate within the last three bytes of the frame makes this comparison
                    // index past the end, which throws and is caught as a read error.
                    if (syncBytes[1] == frame[findIndex + 1] && syncBytes[2] == frame[findIndex + 2] && syncBytes[3] == frame[findIndex + 3]) {
                        break;
                    }
                    startIndex = findIndex + 1;
                }

                BufferBitsReaderAllRenge bitsReader = new BufferBitsReaderAllRenge(frame, 0);
                // Bit reading starts right after the 4-byte extension sync word.
                bitsReader.SeekByte((uint) (findIndex + 4));
                switch (extAudioId) {
                    case (short) EnumEXTAudioType.EnumXCH:
                        // XCH: reads a 10-bit field and then a 4-bit field; UpdateCoreData uses
                        // only the 4-bit value, as the XCH channel arrangement.
                        coreExParamList[0] = (ushort) bitsReader.GetBits(10);
                        coreExParamList[1] = (ushort) bitsReader.GetBits(4);
                        break;
                    case (short) EnumEXTAudioType.EnumXXCH:
                        // The 6-bit header size is stored minus one and is measured from the start
                        // of the XXCH sync word; for example a field value of 7 places the channel
                        // set header 8 bytes after that sync word.
                        byte headerSize = (byte) (bitsReader.GetBits(6) + 1U);
                        bitsReader.GetBits(1);
                        byte bitsForSpeakerMask = (byte) (bitsReader.GetBits(5) + 1U);
                        // The 2-bit count plus one gives 1 to 4 channel sets; each 14-bit frame
                        // size is also stored minus one.
                        byte numberOfChannelSets = (byte) (bitsReader.GetBits(2) + 1U);
                        byte[] channelSetFrameSize = new byte[numberOfChannelSets];
                        for (int i = 0; i < numberOfChannelSets; i++) {
                            channelSetFrameSize[i] = (byte) (bitsReader.GetBits(14) + 1U);
                        }
                        // The channel set header is read from the file, not from the frame buffer,
                        // at the core frame offset plus the sync word index plus the header size.
                        if (ReadXXCHHeader(binaryReader, offset + findIndex + headerSize, bitsForSpeakerMask, ref coreExParamList) != (int) EnumError.EnumErrorNone) {
                            return (int) EnumError.EnumFileFormatError;
                        }
                        break;
                    case (short) EnumEXTAudioType.EnumX96K:
                        // X96K: a 12-bit and a 4-bit field are stored, but UpdateCoreData reads
                        // neither and only sets the 96000 extension frequency for this type.
                        coreExParamList[0] = (ushort) bitsReader.GetBits(12);
                        coreExParamList[1] = (ushort) bitsReader.GetBits(4);
                        break;
                    default:
                        return (int) EnumError.EnumFileFormatError;
                }
            } catch {
                return (int) EnumError.EnumFileReadError;
            }
            return (int) EnumError.EnumErrorNone;
        }

        /// <summary>
        /// XXCHのチャンネルセットヘッダを読み込む
        /// </summary>
        /// <param name="br">読み込み対象</param>
        /// <param name="offset">ヘッダ位置</param>
        /// <param name="nuBits4SpkrMaskXXCh">スピーカマスクのビット数</param>
        /// <param name="coreExParamList">取得したパラメータ</param>
        /// <returns></returns>
        protected int ReadXXCHHeader(BinaryReader br, int offset, byte nuBits4SpkrMaskXXCh, ref ushort[] coreExParamList)
        {
            // Only 4 bytes are read, so the skipped fields and the speaker mask must lie within
            // the first 32 bits; exceptions here reach the catch in ReadCoreExHeader.
            br.BaseStream.Seek(offset, SeekOrigin.Begin);
            byte[] header = new byte[4];
            header = br.ReadBytes(header.Length);
            BufferBitsReaderAllRenge bitsReader = new BufferBitsReaderAllRenge(header, 0);
            // Skips a 7-bit field and a 3-bit field that come before the speaker mask.
            bitsReader.GetBits(7);
            bitsReader.GetBits(3);
            // Reads the mask width minus 6 bits and shifts the result left by 6, so the six lowest
            // mask bits are always zero; for example a 16-bit width reads 10 bits, and a value of
            // 0x3 becomes 0xC0, the Cs and Lsr bits in XXCHChannelMask.
            uint speakerMask = bitsReader.GetBits(nuBits4SpkrMaskXXCh - 6) << 6;
            // The 32-bit mask is split into high and low 16-bit halves because the parameter array
            // holds ushorts; UpdateCoreData joins them again.
            coreExParamList[0] = (ushort) (speakerMask >> 16 & 0xFFFF);
            coreExParamList[1] = (ushort) (speakerMask & 0xFFFF);
            return (int) EnumError.EnumErrorNone;
        }

        /// <summary>
        /// 設定パラメータから情報を取得
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        protected int UpdateCoreData(ushort[] param, ushort[] exParam, string filePath)
        {
            // NBLKS is the block count minus one; the bit rate and the duration below both add the
            // one back.
            m_NumberOfPCMSampleBlocks = param[(int) EnumDtsTags.EnumNBLKS];
            m_ChannelArrangement = param[(int) EnumDtsTags.EnumAMODE];
            // AMODE has 6 bits (0 to 63) but DtsChannel has 17 rows, so a value above 16 throws
            // here and ReadFile reports it as a generic Error.
            m_numberOfChannels = (byte) DtsChannel[m_ChannelArrangement, 1];
            m_LowFrequencyEffectsFlag = param[(int) EnumDtsTags.EnumLFF];
            // SFREQ indexes DtsSamplingRate; for example index 13 gives 48000.
            m_samplingFrequency = (ulong) DtsSamplingRate[param[(int) EnumDtsTags.EnumSFREQ]];
            // Bit rate is frame bytes times 8 times the sampling rate, divided by samples per
            // frame, which is (NBLKS + 1) × 32; for example FSIZE 2012, NBLKS 15 and 48000 Hz give
            // 2013 × 8 × 48000 / 512 = 1509750.
            m_bitRate = ((param[(int) EnumDtsTags.EnumFSIZE] + 1UL) * 8 * m_samplingFrequency)
                        / (ulong) ((param[(int) EnumDtsTags.EnumNBLKS] + 1) * 32);
            if (param[(int) EnumDtsTags.EnumEXT_AUDIO] == 0) {
                // 拡張情報が無い場合
                m_IsUsedCoreEXTAudio = false;
                // Without an extension the type is still set to XCH, but the false flag makes
                // NumberOfCoreEXTChannels return 0; the arrangement field keeps its earlier value
                // because this write bypasses the property setter.
                m_CoreEXTAudioType = (ushort)EnumEXTAudioType.EnumXCH;
            } else {
                // 拡張情報がある場合
                m_IsUsedCoreEXTAudio = true;
                m_CoreEXTAudioType = param[(int) EnumDtsTags.EnumEXT_AUDIO_ID];
                switch (m_CoreEXTAudioType) {
                    case (ushort)EnumEXTAudioType.EnumXCH:
                        m_CoreEXTChannelArrangement = exParam[1];
                        break;
                    case (ushort)EnumEXTAudioType.EnumXXCH:
                        // Joins the high and low halves from ReadXXCHHeader back into the 32-bit
                        // speaker mask.
                        m_CoreEXTChannelArrangement = (uint) exParam[0] << 16;
                        m_CoreEXTChannelArrangement += exParam[1];
                        break;
                    case (ushort)EnumEXTAudioType.EnumX96K:
                        m_CoreEXTSamplingFrequency = 96000;
                        break;
                    default:
                        return (int) EnumError.EnumFileFormatError;
                }
            }

            // NumberOfDuration
            int frameCount = GetFreamCount();
            // A frame count of -1 means no MUI information was found, and no duration is set.
            if (frameCount < 0) {
                return (int) EnumError.EnumFileReadError;
            }

            // Duration in seconds is samples per frame times the frame count, divided by the
            // sampling rate; for example NBLKS 15 gives 512 samples, so 1000 frames at 48000 Hz
            // give 512000 / 48000, about 10.67 seconds.
            double duration =
                (double) ((m_NumberOfPCMSampleBlocks + 1)*32*frameCount)/m_samplingFrequency;
            SetDuration(duration);

            return (int) EnumError.EnumErrorNone;
        }

        /// <summary>
        /// 総フレーム数の取得
        /// </summary>
        /// <returns></returns>
        protected int GetFreamCount()
        {
            // The frame count is looked up from FilePath, not from the MUI path passed to
            // UpdateCoreData; -1 tells UpdateCoreData that it failed.
            if (FilePath == null) {
                return -1;
            }

            MuiXuiVesInfo muiInfo = GetMuiXuiVesInfo(FilePath);
            if (muiInfo == null) {
                return -1;
            }
            return muiInfo.GetFrameCount();
        }

        /// <summary>
        /// 拡張オーディオストリームのCLI情報取得
        /// </summary>
        /// <param name="coreEXTChannelArrangement">拡張オーディオストリームのチャンネル配置情報</param>
        /// <param name="speakerLayout">CLI情報文字列</param>
        /// <returns>0以外:取得失敗</returns>
        public static int GetCoreXXCHSpeakerLayoutString(uint coreEXTChannelArrangement, ref string speakerLayout)
        {
            // Walks the masks in table order, so labels always come out in XXCHChannelMask order;
            // for example 0x00000007 yields "C,L,R".
            string layoutString = "";
            bool isComma = false;

            for (int i = 0; i < XXCHChannelMask.Length; i++) {
                if ((coreEXTChannelArrangement & XXCHChannelMask[i]) != 0) {
                    // コンマの設定
                    if (isComma) {
                        layoutString += ",";
                        isComma = false;
                    }

                    // 個別情報の設定
                    layoutString += XXCHChannelMaskString[i];
                    isComma = true;
                }
            }

            // An empty result means none of the 28 table bits is set, and any higher bits are
            // ignored; speakerLayout is left unchanged on this failure.
            if (layoutString == "") {
                // 完全にスピーカ情報が無い
                return (int) EnumError.EnumFileFormatError;
            }

            // 取得した文字列を通知
            speakerLayout = layoutString;

            return (int) AuthAppResultCode.Success;
        }

        #region Dts ES2.0
        /// <summary>XXCHチャネルビット表</summary>
        public static int[] XXCHChannelMask = new int[] 
        {     
	            0x00000001,	// C
	            0x00000002,	// L
	            0x00000004,	// R
	            0x00000008,	// Ls
	            0x00000010,	// Rs
	            0x00000020,	// LFE1
	            0x00000040,	// Cs
	            0x00000080,	// Lsr
	            0x00000100,	// Rsr
	            0x00000200,	// Lss
	            0x00000400,	// Rss
	            0x00000800,	// Lc
	            0x00001000,	// Rc
	            0x00002000,	// Lh
	            0x00004000,	// Ch
	            0x00008000,	// Rh
	            0x00010000,	// LFE2
	            0x00020000,	// Lw
	            0x00040000,	// Rw
	            0x00080000,	// Oh
	            0x00100000,	// Lhs
	            0x00200000,	// Rhs
	            0x00400000,	// Chr
	            0x00800000,	// Lhr
	            0x01000000,	// Rhr
	            0x02000000,	// Cl
	            0x04000000,	// Ll
	            0x08000000	// Rl
        };

        /// <summary>XXCHチャネル表記表</summary>
        protected static string[] XXCHChannelMaskString = new string[] 
        {     
            "C"    , 	// 0x00000001    
            "L"		, 	// 0x00000002	    
            "R"   	, 	// 0x00000004	    
            "Ls"   	, 	// 0x00000008	    
            "Rs"   	, 	// 0x00000010	    
            "LFE1" 	, 	// 0x00000020	    	
            "Cs"   	, 	// 0x00000040	    
            "Lsr"  	, 	// 0x00000080	    
            "Rsr"  	, 	// 0x00000100	    
            "Lss"  	, 	// 0x00000200	    
            "Rss"  	, 	// 0x00000400	    
            "Lc"   	, 	// 0x00000800	    	
            "Rc"   	, 	// 0x00001000  
            "Lh"   	, 	// 0x00002000  
            "Ch"   	, 	// 0x00004000  
            "Rh"   	, 	// 0x00008000  
            "LFE2" 	, 	// 0x00010000	    	
            "Lw"   	, 	// 0x00020000	    
            "Rw"   	, 	// 0x00040000	    
            "Oh"   	, 	// 0x00080000	    
            "Lhs"  	, 	// 0x00100000	    
            "Rhs"  	, 	// 0x00200000	    
            "Chr"  	, 	// 0x00400000	    
            "Lhr"  	, 	// 0x00800000	    
            "Rhr"  	, 	// 0x01000000	    
            "Cl"   	, 	// 0x02000000	    
            "Ll"   	, 	// 0x04000000	    
            "Rl"    	// 0x08000000 	    
        };

        #endregion

        #region 列挙型
        /// <summary>ビットレート</summary>
        public enum EnumDtsBitRate : int
        {
            /// <summary>
            /// Values are indices into DtsBitRateList; for example index 22 holds 1411.2, and the
            /// last three indices hold 0. UpdateCoreData works out the bit rate from the frame size
            /// and does not use this table.
            /// </summary>
            EnumDtsBitRate_32 = 0,
            EnumDtsBitRate_56 = 1,
            EnumDtsBitRate_64 = 2,
            EnumDtsBitRate_96 = 3,
            EnumDtsBitRate_112 = 4,
            EnumDtsBitRate_128 = 5,
            EnumDtsBitRate_192 = 6,
            EnumDtsBitRate_224 = 7,
            EnumDtsBitRate_256 = 8,
            EnumDtsBitRate_320 = 9,
            EnumDtsBitRate_384 = 10,
            EnumDtsBitRate_448 = 11,
            EnumDtsBitRate_512 = 12,
            EnumDtsBitRate_576 = 13,
            EnumDtsBitRate_640 = 14,
            EnumDtsBitRate_768 = 15,
            EnumDtsBitRate_960 = 16,
            EnumDtsBitRate_1024 = 17,
            EnumDtsBitRate_1152 = 18,
            EnumDtsBitRate_1280 = 19,
            EnumDtsBitRate_1344 = 20,
            EnumDtsBitRate_1408 = 21,
            EnumDtsBitRate_1411_2 = 22,
            EnumDtsBitRate_1472 = 23,
            EnumDtsBitRate_1536 = 24,
            EnumDtsBitRate_1920 = 25,
            EnumDtsBitRate_2048 = 26,
            EnumDtsBitRate_3072 = 27,
            EnumDtsBitRate_3840 = 28,
            EnumDtsBitRate_Open = 29,
            EnumDtsBitRate_Variable = 30,
            EnumDtsBitRate_Loss_less = 31,
        }

        /// <summary>LFEフラグ</summary>
        public enum EnumDtsLFEFlag : int
        {
            /// <summary>
            /// Names the four values of the 2-bit LFF field stored in LowFrequencyEffectsFlag.
            /// </summary>
            EnumNotPresent = 0,
            EnumPresent128 = 1,
            EnumPresent64 = 2,
            EnumInvalid = 3,
        }

        /// <summary>サンプリング周波数インデックス</summary>
        public enum EnumDtsSamplingRate : int
        {
            /// <summary>
            /// Indices match DtsSamplingRate; the Invalid entries are its -1 slots.
            /// </summary>
            EnumSamplingRate_Invalid0 = 0,
            EnumSamplingRate_8 = 1,
            EnumSamplingRate_16 = 2,
            EnumSamplingRate_32 = 3,
            EnumSamplingRate_Invalid1 = 4,
            EnumSamplingRate_Invalid2 = 5,
            EnumSamplingRate_11_025 = 6,
            EnumSamplingRate_22_05 = 7,
            EnumSamplingRate_44_1 = 8,
            EnumSamplingRate_Invalid3 = 9,
            EnumSamplingRate_Invalid4 = 10,
            EnumSamplingRate_12 = 11,
            EnumSamplingRate_24 = 12,
            EnumSamplingRate_48 = 13,
            EnumSamplingRate_Invalid5 = 14,
            EnumSamplingRate_Invalid6 = 15,
        }

        /// <summary>コアフレームヘッダのタグ</summary>
        protected enum EnumDtsTags : int
        {
            /// <summary>
            /// Each value is both a row of DtsFormat and an index into the paramList that
            /// ReadCoreFrameHeader fills, so the order must match that table.
            /// </summary>
            EnumFTYPE = 0,
            EnumSHORT = 1,
            EnumCPF = 2,
            EnumNBLKS = 3,
            EnumFSIZE = 4,
            EnumAMODE = 5,
            EnumSFREQ = 6,
            EnumRATE = 7,
            EnumMIX = 8,
            EnumDYNF = 9,
            EnumTIMEF = 10,
            EnumAUXF = 11,
            EnumHDCD = 12,
            EnumEXT_AUDIO_ID = 13,
            EnumEXT_AUDIO = 14,
            EnumASPF = 15,
            EnumLFF = 16,
            EnumHFLAG = 17,
            EnumHCRC = 18,
            EnumFILTS = 19,
            EnumVERNUM = 20,
            EnumCHIST = 21,
            EnumPCMR = 22,
            EnumSUMF = 23,
            EnumSUMS = 24,
            EnumDIALNORM_UNSPEC = 25,
        }

        /// <summary>拡張オーディオ種別</summary>
        public enum EnumEXTAudioType : int
        {
            /// <summary>
            /// Values are the 3-bit EXT_AUDIO_ID of the core header; ReadCoreExHeader and
            /// UpdateCoreData accept only XCH, X96K and XXCH.
            /// </summary>
            EnumXCH = 0,
            EnumReserved1 = 1,
            EnumX96K = 2,
            EnumXCH_X96 = 3,
            EnumReserved2 = 4,
            EnumReserved3 = 5,
            EnumXXCH = 6,
            EnumReserved5 = 7,
        }

        /// <summary>エラーコード</summary>
        public enum EnumError : int
        {
            /// <summary>
            /// Status codes of the parsing helpers; ReadFile turns any value other than
            /// EnumErrorNone into a failing AuthAppResult.
            /// </summary>
            EnumErrorNone = 0,
            EnumFileOpenError = 1,
            EnumFileReadError = 2,
            EnumFileFormatError = 3,
        }

        /// <summary>SYNCワード種別</summary>
        public enum EnumSYNCWord : int
        {
            /// <summary>
            /// Each value indexes SYNCWordList, so it must keep the same order as that array.
            /// </summary>
            EnumSyncword_CORE = 0,
            EnumSyncword_XCH = 1,
            EnumSyncword_XXCH = 2,
            EnumSyncword_X96K = 3,
            EnumSyncword_XBR = 4,
            EnumSyncword_LBR = 5,
            EnumSyncword_XLL = 6,
            EnumSyncword_SUBSTREAM = 7,
            EnumSyncword_SUBSTREAM_CORE = 8,
        }
        #endregion
    }
}
