/*
 * Validates a RIFF/WAVE file's header and records where its sample data lies, so the samples can
 * later be read in one call. ReadFile reads the first 20 bytes (the RIFF header plus the first
 * chunk header) and requires that chunk to be fmt. It copies the format fields into the SoundAsset
 * properties, then skips chunks by their declared size until a data chunk supplies m_DataSize and
 * m_DataOffset. ReadWaveData reopens the file and reads the data using those two values, and
 * DataTime and duration derive lengths from them. Field positions come from static {offset,
 * length} tables indexed by the protected enums.
 */
using System;
using System.IO;
using QuareTor.Common.Error;
using System.Text;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// WAVE stores its numbers little-endian, and BitConverter reads in the machine's byte order,
    /// so the values come out right on little-endian hosts.
    /// </summary>
    [Serializable]
    public class SoundWave : SoundAsset
    {
        #region ■■型宣言■■
        /// <summary>
        /// ReadFile compares these against 4-byte ASCII slices; the trailing space in the fmt tag
        /// is part of the four bytes that must match.
        /// </summary>
        public const string CONST_RIFF_TAG_STRING = "RIFF";
        public const string CONST_WAVE_TAG_STRING = "WAVE";
        public const string CONST_FORMAT_TAG_STRING = "fmt ";
        public const string CONST_DATA_TAG_STRING = "data";
        public const string CONST_FACT_TAG_STRING = "fact"; 
        public const System.UInt64 CONST_CLOCK_VALUE = 90000;
        /// <summary>
        /// ReadFile sets m_status to EnumErrorNone on success and leaves it unchanged on failure,
        /// which is reported through AuthAppResult codes instead.
        /// </summary>
        public enum EnumError
        {
            EnumErrorNone = 0, 	//エラー無し
            EnumFileOpenError = 1,  //ファイルオープン失敗
            EnumFileReadError = 2,  //ファイル読み込み失敗
            EnumFileFormatError = 3,    //ファイルフォーマットエラー
        };
        /// <summary>
        /// Row indexes into waveFormatIndex; EnumChunkIndex indexes formatChunkIndex, and
        /// EnumDataChunkIndex indexes dataChunkIndex.
        /// </summary>
        protected enum EnumFileFormatIndex
        {
            EnumRiffString = 0, //データID
            EnumWaveDataSize = 1,   //RIFFデータサイズ
            EnumWaveString = 2, //波形テキスト
            EnumChunkString = 3,    //フォーマットテキスト    
            EnumChunkSize = 4,  //チャンクサイズ
        };
        protected enum EnumChunkIndex
        {
            EnumFormatTag = 0,  //ベースフォーマット       
            EnumChannels = 1,   //チャンネル数     
            EnumSamplesPerSec = 2,    //サンプリング周波数      
            EnumAvgBytesPerSec = 3,   //データレート    
            EnumBlockAlign = 4, //ブロックサイズ  
            EnumBitsPerSample = 5,  //量子化ビット数
            EnumReserveSize = 6,    //拡張データ
        };
        protected enum EnumDataChunkIndex
        {
            EnumDataChunkString = 0,    //データ文字列
            EnumDataChunkSize = 1,  //データサイズ
        };
        /// <summary>
        /// Format tags that ReadFile keeps; a tag missing from this list is stored as EnumUnknown.
        /// </summary>
        public enum EnumFormatID
        {
            EnumUnknown = 0,    //音声フォーマットID判別不能
            EnumPCM = 1,    //PCM
            EnumMS_ADPCM = 2, //MS ADPCM
            EnumIBM_CSVD = 5,   //IBM  CSVD
            EnumA_Law = 6,  //A-Law
            EnumMicroLaw = 7,   //μ-Law
            EnumOKI_ADPCM = 16,   //OKI   ADPCM
            EnumIMA_DVI_ADPCM = 17,   //Intel   DVI   ADPCM
            EnumMediaSpaceADPCM = 18,   //Video   Logic/Media   Space   ADPCM
            EnumSierraADPCM = 19,   //Sierra   ADPCM
            EnumADPCM_G_723 = 20,   //ADPCM G.723
            EnumDIGISTD = 21,   //DIGISTD
            EnumDIGIFIX = 22,   //DIGIFIX
            EnumYAMAHA_ADPCM = 32,    //Yamaha   ADPCM
            EnumSONARC = 33,    //SONARC
            EnumTrueSpeech = 34,    //TrueSpeech
            EnumEchoSpeech = 35,    //Echo   Speech
            EnumAF36 = 36,  //AF36
            EnumApix = 37,    //Audio   Processing   Technology
            EnumAF10 = 38,    //Ahead   AF10
            EnumAC2 = 48, //Dolby   Surround   Compatible   AC-2
            EnumGSM_6_10 = 49,    //GSM   6.10
            EnumANTEX_ADPCM = 51, //Antex   ADPCM
            EnumVQLPC = 52,   //VQLPC
            EnumDIGIREAL = 53,    //DIGIREAL
            EnumDIGIADPCM = 54,   //DIGIADPCM
            EnumCR10 = 55,    //CR10
            EnumADPCM_G_721 = 64, //ADPCM G.721
            EnumIBM_MicroLAW = 257,   //IBM μLAW
            EnumIBM_A_LAW = 258,  //IBM A_LAW
            EnumIBM_ADPCM = 259,  //IBM ADPCM
            EnumCreativeLabsADPCM = 512,    //Creative   Labs   ADPCM
            EnumFM_TOWNS = 768,   //Fujitsu   FM   TOWNS   SND
            EnumOlivettiGSM = 4096, //OLIVETTI   GSM
            EnumOlivettiADPCM = 4097, //OLIVETTI   ADPCM
            EnumOlivettiCELP = 4098, //OLIVETTI   CELP
            EnumOlivettiSBC = 4099,   //OLIVETTI   SBC
            EnumOlivettiOPR = 4100,   //OLIVETTI   OPR
        };
        /// <summary>
        /// Only 0, 1 and 2 are recognized channel counts; ReadFile stores any other count as 0.
        /// </summary>
        public enum EnumChannel
        {
            EnumUnknown = 0,
            EnumMonaural = 1,
            EnumStereo = 2,
        };
        #endregion

        #region ■■静的メンバ変数■■
        /// <summary>
        /// Holds every EnumFormatID value. ReadFile keeps a format tag only if it appears here, so
        /// a tag such as 3 is stored as 0.
        /// </summary>
        private static UInt16[] FormatIDList = new UInt16[] 
        {
            (UInt16)EnumFormatID.EnumUnknown,
            (UInt16)EnumFormatID.EnumPCM,
            (UInt16)EnumFormatID.EnumMS_ADPCM,
            (UInt16)EnumFormatID.EnumIBM_CSVD,
            (UInt16)EnumFormatID.EnumA_Law,
            (UInt16)EnumFormatID.EnumMicroLaw,
            (UInt16)EnumFormatID.EnumOKI_ADPCM,
            (UInt16)EnumFormatID.EnumIMA_DVI_ADPCM,
            (UInt16)EnumFormatID.EnumMediaSpaceADPCM,
            (UInt16)EnumFormatID.EnumSierraADPCM,
            (UInt16)EnumFormatID.EnumADPCM_G_723,
            (UInt16)EnumFormatID.EnumDIGISTD,
            (UInt16)EnumFormatID.EnumDIGIFIX,
            (UInt16)EnumFormatID.EnumYAMAHA_ADPCM,
            (UInt16)EnumFormatID.EnumSONARC,
            (UInt16)EnumFormatID.EnumTrueSpeech,
            (UInt16)EnumFormatID.EnumEchoSpeech,
            (UInt16)EnumFormatID.EnumAF36,
            (UInt16)EnumFormatID.EnumApix,
            (UInt16)EnumFormatID.EnumAF10,
            (UInt16)EnumFormatID.EnumAC2,
            (UInt16)EnumFormatID.EnumGSM_6_10,
            (UInt16)EnumFormatID.EnumANTEX_ADPCM,
            (UInt16)EnumFormatID.EnumVQLPC,
            (UInt16)EnumFormatID.EnumDIGIREAL,
            (UInt16)EnumFormatID.EnumDIGIADPCM,
            (UInt16)EnumFormatID.EnumCR10,
            (UInt16)EnumFormatID.EnumADPCM_G_721,
            (UInt16)EnumFormatID.EnumIBM_MicroLAW,
            (UInt16)EnumFormatID.EnumIBM_A_LAW,
            (UInt16)EnumFormatID.EnumIBM_ADPCM,
            (UInt16)EnumFormatID.EnumCreativeLabsADPCM,
            (UInt16)EnumFormatID.EnumFM_TOWNS,
            (UInt16)EnumFormatID.EnumOlivettiGSM,
            (UInt16)EnumFormatID.EnumOlivettiADPCM,
            (UInt16)EnumFormatID.EnumOlivettiCELP,
            (UInt16)EnumFormatID.EnumOlivettiSBC,
            (UInt16)EnumFormatID.EnumOlivettiOPR
        };
        /// <summary>
        /// Membership list for the channel count: with 6 channels ReadFile sets Channel to 0, which
        /// also makes GetDataRate, and with it the rate used by duration, 0.
        /// </summary>
        private static UInt16[] ChannelList = new UInt16[]
        {
            (UInt16)EnumChannel.EnumUnknown,
            (UInt16)EnumChannel.EnumMonaural,
            (UInt16)EnumChannel.EnumStereo
        };
        /// <summary>
        /// Each row is {offset, length} within the 20 bytes read first: RIFF tag, RIFF size, WAVE
        /// tag, first chunk tag, first chunk size. The read length is the last row's offset plus
        /// length, 16 + 4 = 20.
        /// </summary>
        static int[,] waveFormatIndex = new int[,]
        {
            {0,4},{4,4},{8,4},{12,4},{16,4}
        };

        /// <summary>
        /// {offset, length} of each field inside the fmt chunk data. The bits-per-sample row ends
        /// at 14 + 2 = 16, the smallest fmt size ReadFile accepts, and the extension-size row at 16
        /// is read only when the chunk is larger.
        /// </summary>
        static int[,] formatChunkIndex = new int[,]
        {
            {0,2},{2,2},{4,4},{8,4},{12,2},{14,2},{16,2}
        };

        /// <summary>
        /// {offset, length} within each 8-byte chunk header: the 4-byte ASCII tag, then the 4-byte
        /// data size.
        /// </summary>
        static int[,] dataChunkIndex = new int[,]
        {
            {0,4},{4,4}
        };
        #endregion

        #region ■■メンバ変数■■
        protected int m_status;
        /// <summary>
        /// Average bytes per second as the fmt chunk declares it; DataTime divides by this value,
        /// while duration uses a rate computed from the other fields.
        /// </summary>
        protected uint m_dataRate;
        protected UInt16 m_blockSize;
        /// <summary>
        /// Set only when the fmt chunk is longer than 16 bytes; otherwise it keeps its previous
        /// value.
        /// </summary>
        protected UInt16 m_reserveSize;
        protected UInt16 m_FormatID; 
        protected uint m_waveDataSize;
        protected uint m_formatChunkSize;
        protected string m_fileFormatTag;
        protected string m_riffFormatTag;
        protected string m_formatChunkTag;
        protected string m_dataChunkTag;

        public int Status
        {
            get
            {
                return m_status;
            }
        }

        /// <summary>
        /// フォーマットを返す
        /// </summary>
        public UInt16 FormatID
        {
            // Reads 0 both for a stored tag of 0 and for any tag missing from FormatIDList.
            get
            {
                return m_FormatID;
            }
        }

        #endregion

        #region ■パブリック関数■
        //コンストラクタ
        public SoundWave()
            : base()
        {
        }

        //コンストラクタ
        public SoundWave(long id, string name, bool isVirtualAsset, string filePath)
            : base(id, name, CodingType.Sound_Wave, isVirtualAsset, filePath)
        {
        }
        #endregion
        /// <summary>
        /// WAVEファイルのヘッダ内容をメンバ変数に格納する． <br />
        /// ファイルが開けない場合はERR_OPEN_FILEを返却する． <br />
        /// 読み込みに失敗した場合はERR_READ_FILEを返却する． <br />
        /// フォーマットが正しくない場合はERR_FILE_FORMATを返却する． <br />
        /// </summary>
        /// <param name="FilePath"> 設定するファイルのフルパス </param>
        public override AuthAppResult ReadFile(String FilePath)
        {
            //=== 変数宣言 ================
            UInt32 i;
            int length;
            byte[] dataByte;
            byte[] dataFormat;
            byte[] databuf;
            long pos;
            Boolean findData;

            //格納場所が見つかるか見つからないか
            findData = false;

            //===== ファイルフォーマットチェック =====
            FileStream fs = null;
            // Every failure returns an AuthAppResult error code and leaves m_status as it was. A
            // missing file throws on open, and the outer catch reports it as ESFileReadError.
            try
            {
                //ファイルを初めから読み込む
                fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // WAVEフォーマットのデータ取得（バイトの順番依存関係を解消）
                    length = waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkSize, 0] +
                        waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkSize, 1];
                    // This buffer is replaced by ReadBytes, which returns fewer bytes at end of
                    // file instead of throwing. In a file shorter than 20 bytes, the GetString or
                    // ToUInt32 calls below then throw, and the outer catch reports a read error.
                    dataFormat = new byte[length];
                    try
                    {
                        dataFormat = br.ReadBytes(length);
                    }
                    catch
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileReadError);
                    }


                    // ＡＳＣＩＩ文字列変換オブジェクト作成
                    Encoding ByteConverter = System.Text.Encoding.ASCII;

                    // データ格納
                    // "RIFF"文字取得
                    m_fileFormatTag = ByteConverter.GetString(dataFormat, waveFormatIndex[(int)EnumFileFormatIndex.EnumRiffString, 0],
                        waveFormatIndex[(int)EnumFileFormatIndex.EnumRiffString, 1]);

                    // 格納Sizeバイト数取得
                    m_waveDataSize = BitConverter.ToUInt32(dataFormat, waveFormatIndex[(int)EnumFileFormatIndex.EnumWaveDataSize, 0]);

                    // Wave文字列取得
                    m_riffFormatTag = ByteConverter.GetString(dataFormat, waveFormatIndex[(int)EnumFileFormatIndex.EnumWaveString, 0],
                        waveFormatIndex[(int)EnumFileFormatIndex.EnumWaveString, 1]);

                    // ChunkTag格納
                    m_formatChunkTag = ByteConverter.GetString(dataFormat, waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkString, 0],
                        waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkString, 1]);

                    // Wave文字列サイズバイト数取得
                    m_formatChunkSize = BitConverter.ToUInt32(dataFormat, waveFormatIndex[(int)EnumFileFormatIndex.EnumChunkSize, 0]);

                    // 格納データチェック
                    if (m_fileFormatTag != CONST_RIFF_TAG_STRING)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    if (m_riffFormatTag != CONST_WAVE_TAG_STRING)
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);

                    }

                    //文字列が"fmt "かどうかを判別  
                    if (m_formatChunkTag != CONST_FORMAT_TAG_STRING)
                    {
                        // Only files whose first chunk is fmt are accepted; any other chunk ahead
                        // of it fails here.
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    //フォーマットチャンクサイズが、量子化ビット数フィールドの終端より小さければエラー
                    if (m_formatChunkSize < (formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample, 0] + formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample, 1]))
                    {
                        // A plain PCM fmt chunk is 16 bytes, exactly the minimum; a size of 14 is
                        // rejected.
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError); ;
                    }

                    //フォーマットチャンクサイズがファイルの残りより大きければエラー
                    if (m_formatChunkSize > br.BaseStream.Length - br.BaseStream.Position)
                    {
                        // Compared with what the stream still holds after the first 20 bytes: a
                        // 40-byte file leaves 20 bytes, so a declared size of 24 fails.
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    // WAVEフォーマットのデータ取得（バイトの順番依存関係を解消）
                    length = (int)m_formatChunkSize;
                    try
                    {
                        // Reads the whole declared fmt data, extension bytes included, so the
                        // stream is left right after it for the chunk search.
                        databuf = br.ReadBytes(length);
                    }
                    catch
                    {
                        return new AuthAppResult(AuthAppResultCode.ESFileReadError);
                    }

                    // 各フォーマットを格納
                    //============================================================
                    //ベースフォーマット
                    UInt16 BaseFormat = BitConverter.ToUInt16(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumFormatTag, 0]);
                    // A tag missing from FormatIDList is stored as 0 rather than rejected, and
                    // parsing goes on.
                    bool found = false;
                    for (i = 0; i < FormatIDList.Length; i++)
                    {
                        if (BaseFormat == FormatIDList[i])
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        m_FormatID = 0;
                    }
                    else
                    {
                        m_FormatID = BaseFormat;
                    }
                    //============================================================
                    UInt16 ch = BitConverter.ToUInt16(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumChannels, 0]);
                    found = false;
                    for (i = 0; i < ChannelList.Length; i++)
                    {
                        if (ch == ChannelList[i])
                        {
                            found = true;
                            break;
                        }
                    }
                    // A channel count outside the list is likewise stored as 0 without failing.
                    if (!found)
                    {
                        m_Channel = 0;
                    }
                    else
                    {
                        m_Channel = ch;
                    }
                    //============================================================
                    m_SamplingRate = BitConverter.ToUInt32(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumSamplesPerSec, 0]);
                    // The rate, byte rate, block size and bit depth are stored as read, without
                    // checking them against one another.
                    m_dataRate = BitConverter.ToUInt32(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumAvgBytesPerSec, 0]);
                    m_blockSize = BitConverter.ToUInt16(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumBlockAlign, 0]);
                    // Bits per sample ends at byte 16, and larger fmt chunks also carry a 2-byte
                    // extension size at 16, read below. A declared size of exactly 17 leaves only
                    // one byte there, so that conversion throws and the outer catch returns a read
                    // error.
                    m_BitsPerSample = BitConverter.ToUInt16(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample, 0]);
                    //============================================================
                    //拡張フォーマットかどうかをチェック 
                    if (m_formatChunkSize > (formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample, 0] + formatChunkIndex[(int)EnumChunkIndex.EnumBitsPerSample, 1]))
                    {
                        //拡張フォーマットなら、拡張サイズ読み込み
                        m_reserveSize = BitConverter.ToUInt16(databuf, formatChunkIndex[(int)EnumChunkIndex.EnumReserveSize, 0]);
                    }

                    //=============================================================

                    //data文字、サイズ読み込み
                    pos = 0L;
                    // Chunks after fmt are skipped by their declared size until data is found; in a
                    // file that ends first, the short chunk header makes the conversions below
                    // throw, and the outer catch reports a read error.
                    while (!findData)
                    {
                        //データ文字列分のバイト数取得
                        length = dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize, 0] + dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize, 1];

                        //dataChunk文字、サイズ格納バッファ作成
                        dataByte = new Byte[length];

                        // pos records where the header starts before the 8-byte read, so the data
                        // offset can be computed from it.
                        try
                        {
                            //以下よりに、BaseStreamを使用 BaseStreamが文字列補完の定義に合致しそうだから
                            pos = br.BaseStream.Position;
                            dataByte = br.ReadBytes(length);
                        }
                        catch
                        {
                            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
                        }

                        //データ文字、サイズ取得
                        string strBuf = ByteConverter.GetString(dataByte, dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkString, 0],
                            dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkString, 1]);
                        // The size is taken for every chunk: it is recorded for data, and other
                        // chunks are skipped by it.
                        UInt32 inBuf = BitConverter.ToUInt32(dataByte, dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize, 0]);

                        // string.IsInterned returns the pooled instance for text already in the
                        // intern pool and null otherwise. The case labels are interned literals,
                        // so "data" and "fact" still match, and any other tag, like null, falls
                        // past both cases.
                        switch (string.IsInterned(strBuf))
                        {
                            //ベタ打ちの文字列でのstring比較
                            case CONST_DATA_TAG_STRING:
                                m_DataSize = inBuf;
                                // The samples start 8 bytes after the header start: with a 16-byte
                                // fmt chunk the data header is at 36, which gives offset 44. Only
                                // the first data chunk found counts.
                                m_DataOffset = (UInt32)(pos + dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkString, 1] +
                                    dataChunkIndex[(int)EnumDataChunkIndex.EnumDataChunkSize, 1]);

                                //データがあったのでdataが読み込み開始位置であることがわかる
                                //見つかったので、フラグを置いて脱出
                                findData = true;
                                break;
                            // A fact chunk gets no special handling; like any other tag, it is
                            // skipped by its size.
                            case CONST_FACT_TAG_STRING:
                                break;
                        }
                        //{Data or Fact}の検査
                        if (findData)
                        {
                            break;
                        }

                        try
                        {
                            // A chunk of odd size is followed by one pad byte, as RIFF requires. A
                            // declared size beyond the end of the file does not throw here; the
                            // next read then returns short.
                            br.BaseStream.Seek((long)inBuf + (inBuf & 1), SeekOrigin.Current);
                        }
                        catch
                        {
                            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
                        }
                    }
                }
            }
            catch
            {
                //ファイルオープン失敗を返却
                if (fs != null)
                {
                    fs.Close();
                }
                // Any exception in the block, including an open failure or a short header read,
                // becomes ESFileReadError; the stream is closed both here and in finally, which
                // has no further effect.
                return new AuthAppResult(AuthAppResultCode.ESFileReadError);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            // Reached only after a data chunk has been found.
            m_status = (int)EnumError.EnumErrorNone;
            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// WAVEデータを返却する．
        /// </summary>
        public int ReadWaveData(out byte[] dataBuf)
        {
            // Returns 1 when no data chunk has been located or its size is 0 (both values are 0
            // until ReadFile succeeds), 2 on an I/O exception, and 0 with the bytes otherwise.
            dataBuf = null;
            if ((m_DataSize == 0) || (m_DataOffset == 0))
            {
                return 1;
            }

            FileStream fs = null;
            try
            {
                //ファイルを初めから読み込む
                fs = new FileStream(FilePath, FileMode.Open, FileAccess.Read);
                using (BinaryReader br = new BinaryReader(fs))
                {
                    // Reopens the file by FilePath, so the bytes read are whatever the file holds
                    // now, at the offset ReadFile recorded.
                    br.BaseStream.Seek(m_DataOffset, SeekOrigin.Begin);

                    //ファイルに実在するデータ分だけ読み込む
                    long available = br.BaseStream.Length - (long)m_DataOffset;
                    // Clamped to 0 when the file is now shorter than the recorded offset, which
                    // gives an empty buffer.
                    if (available < 0)
                    {
                        available = 0;
                    }
                    // Reads no more than the file holds: DataSize 1000 at offset 44 in a 544-byte
                    // file gives 500 bytes, so the buffer can be shorter than DataSize.
                    long readSize = Math.Min((long)m_DataSize, available);
                    dataBuf = br.ReadBytes((int)readSize);
                }
            }
            catch
            {
                return 2;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }
            return 0;
        }

        public override uint DataTime
        {
            get
            {
                // Whole seconds from the declared byte rate, truncated by integer division: 352800
                // bytes at 176400 bytes per second gives 2, and 300000 bytes gives 1.
                return m_DataSize / m_dataRate;
            }
        }

        #region ■■プロパティ■■
        public UInt64 duration
        {
            // Length in units of 1/90000 second, using the rate from GetDataRate rather than the
            // declared m_dataRate: 352800 bytes at 176400 bytes per second is 2.0 seconds,
            // returned as 180000. The division is done in Double and truncated by the cast.
            get
            {
                // CONST_CLOCK_VALUE 
                return (UInt64)((Double)m_DataSize / (Double)this.GetDataRate() * 90000.0);
            }
        }
        #endregion

        private UInt32 GetDataRate()
        {
            // Bytes per second from the format fields, multiplied in ulong from left to right:
            // 44100 × 16 = 705600, / 8 = 88200, × 2 channels = 176400. The division by 8 comes
            // before the channel multiply, so 44100 Hz at 4 bits gives 22050 per channel.
            return ((uint)(m_SamplingRate * m_BitsPerSample / 8 * m_Channel));
        }
    }
}
