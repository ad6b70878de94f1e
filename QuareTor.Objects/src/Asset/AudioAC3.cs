/*
 * Reads an AC-3 elementary stream that belongs to a VES file and fills in the asset's audio
 * parameters and duration. ReadFile resolves the ES path. GetAC3InfoFromESFile then reads the
 * first 38 bytes and finds the two sync bytes in either byte order with SearchSYNCWord. It checks
 * the bsid with GetBsid, rereads the header from the sync position through ReadData (which swaps
 * byte pairs for little-endian files), decodes it with ParseAC3Hedder and stores the results
 * through UpdateAC3Param. UpdateAC3Param also takes a frame count from the VES info, which
 * GetPlaySeconds turns into seconds. ParseDDPHedder and BitRateToFrameSizeCode stand apart from
 * this path.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.Mui;
using System.IO;

namespace QuareTor.Objects.Asset
{
    /// <summary>
    /// Serializable, so the per-instance frame size table and m_AC3Info are part of the object's
    /// serialized state along with the base asset's fields.
    /// </summary>
    [Serializable()]
    public class AudioAC3 : AudioAsset
    {
        /// <summary>
        /// One row of the per-instance table: SetAC3BitRate multiplies BitRate by 1000 into
        /// m_bitRate, and GetAC3SyncFrameSize returns SyncFrameSize as it is.
        /// </summary>
        [Serializable()]
        private struct AC3_FrameSizeCode
        {
            public uint     BitRate;				//ビットレート
            public int      SyncFrameSize;          //シンクフレームサイズ
        }

        /// <summary>
        /// AC-3音声パラメータ格納ヘッダー解析直後用
        /// </summary>
        public struct AC3ParamData
        {
            public byte fscod;				// サンプリング周波数コード
            public byte frmsizecod;			// フレームサイズコード
            public byte bsid;				// ビットストリームIDコード
            public byte bsmod;				// ビットストリームモードコード
            public byte acmod;				// 音声符号化方法コード
            public byte dsurmod;			// Dolby(R)Surround モードコード
            public byte lfeon;				// 重低域(LFE)エレメントの存在を示すコード
            public byte langcod;			// 言語コード
            public byte langcod2;			// 言語コード2
        };
        /// <summary>
        /// DolbyDigitalPlus格納ヘッダー解析直後用
        /// </summary>
        public struct DDPParamData
        {
            public byte strmtyp;		// ストリームタイプ
            public byte substreamid;	// サブフレームID
            /// <summary>
            /// Filled from an 11-bit field, so it holds 0 to 2047.
            /// </summary>
            public ushort frmsiz;		// フレームサイズ
            public byte fscod;			// サンプリング周波数コード
            /// <summary>
            /// Read as two bits, or forced to 3 when fscod is 3; GetNnumberOfBlocksPerSyncFrame
            /// maps 0 to 3 onto 1, 2, 3 and 6 blocks.
            /// </summary>
            public byte numblkscod;		// ブロック数コード
            public byte acmod;			// 音声符号化方法コード
            public byte lfeon;			// 重低域(LFE)エレメントの存在を示すコード
            public byte bsid;			// ビットストリームID
            public ushort chanmap;		// ローカルチャンネルマップコード
            public byte mixmdate;		// ミキシングメタデータ習得コード
            public byte pgmscle;		// プロデューサメインレベルコード
            public byte infomdate;		// ビットストリーム情報伝達コード
            public byte bsmod;			// ビットストリームモードコード
            public byte dsurmod;		// Dolby(R)Surroundモードコード
        };

        /// <summary>
        /// In stream order the sync bytes are 0x0B then 0x77; SearchSYNCWord also accepts the
        /// swapped order 0x77, 0x0B for little-endian files.
        /// </summary>
        protected const byte CONST_SYNCWORD1 = 0xB;
        protected const byte CONST_SYNCWORD2 = 0x77;
        /// <summary>
        /// Byte distance from the first sync byte to the byte whose top five bits GetBsid returns.
        /// </summary>
        protected const int CONST_OFFSET_BSID = 5;
        protected const int CONST_TC_HEADER_SIZE = 32;
        /// <summary>
        /// Number of bytes reread from the sync position for ParseAC3Hedder, which uses the four
        /// skipped bytes plus at most 74 bits, so at most 14 of the 20 bytes are used.
        /// </summary>
        protected const int CONST_READ_AC3_HEADER_SIZE = 20;
        protected const int CONST_READ_DDP_HEADER_SIZE = 28;
        protected const byte CONST_BSID_DDP = 0x10;

        /// <summary>
        /// Named acmod values 1 to 7; acmod 0 has no member.
        /// </summary>
        public enum EnumAC3Acmod { Enum_C = 1, Enum_L_R = 0x02, Enum_L_C_R = 0x03, Enum_L_R_S = 0x04, Enum_L_C_R_S = 0x05, Enum_L_R_SL_SR = 0x06, Enum_L_C_R_SL_SR = 0x07 };

        /// <summary>
        /// Filled field by field in UpdateAC3Param and exposed through the AC3Info property.
        /// </summary>
        protected AC3InfoStruct m_AC3Info;
        /// <summary>
        /// Static rows searched only by BitRateToFrameSizeCode: column 0 is the code it returns and
        /// column 1 is compared with the bit rate divided by 1000; the other columns are not read
        /// here. Rows come in pairs that share one column-1 value.
        /// </summary>
        protected static int[,] FrameSizeCodeList = new int[,]
        {
            { 0, 32, 96,  69, 64  },
            { 1, 32, 96,  70, 64  },
            { 2, 40, 120, 87, 80  },
            { 3, 40, 120, 88, 80  },
            { 4, 48, 144, 104, 96 },
            { 5, 48, 144, 105, 96 },
            { 6, 56, 168, 121, 112 },
            { 7, 56, 168, 122, 112 },
            { 8, 64, 192, 139, 128 },
            { 9, 64, 192, 140, 128 },
            { 10, 80, 240, 174, 160 },
            { 11, 80, 240, 175, 160 },
            { 12, 96, 288, 208, 192 },
            { 13, 96, 288, 209, 192 },
            { 14, 112, 336, 243, 224 },
            { 15, 112, 336, 244, 224 },
            { 16, 128, 384, 278, 256 },
            { 17, 128, 384, 279, 256 },
            { 18, 160, 480, 348, 320 },
            { 19, 160, 480, 349, 320 },
            { 20, 192, 576, 417, 384 },
            { 21, 192, 576, 418, 384 },
            { 22, 224, 672, 487, 448 },
            { 23, 224, 672, 488, 448 },
            { 24, 256, 768, 557, 512 },
            { 25, 256, 768, 558, 512 },
            { 26, 320, 960, 696, 640 },
            { 27, 320, 960, 697, 640 },
            { 28, 384, 1152, 835, 768 },
            { 29, 384, 1152, 836, 768 },
            { 30, 448, 1344, 975, 896 },
            { 31, 448, 1344, 976, 896 },
            { 32, 512, 1536, 1114, 1024 },
            { 33, 512, 1536, 1115, 1024 },
            { 34, 576, 1728, 1253, 1152 },
            { 35, 576, 1728, 1254, 1152 },
            { 36, 640, 1920, 1393, 1280 },
            { 37, 640, 1920, 1394, 1280 }
        };
        /// <summary>
        /// Indexed by acmod in UpdateAC3Param to set m_numberOfChannels; for example acmod 2 gives
        /// 2, acmod 6 gives 4 and acmod 7 gives 5.
        /// </summary>
        protected readonly byte[]  AC3_AUDIO_CODING_MODE = new byte[] { 2, 1, 2, 3, 3, 4, 4, 5, 5 };
        /// <summary>
        /// Nineteen rows indexed by frmsizecod shifted right by one bit, so codes 2n and 2n+1 share
        /// row n; built by the constructor.
        /// </summary>
        private AC3_FrameSizeCode[] m_AC3FrameSizeCode;	// AC-3 ビットレート＆フレームサイズ定義

        // フレーム数
        protected long m_numOfFrames;



        /// <summary>
        /// The table has to be built here, because SetAC3BitRate and GetAC3SyncFrameSize index it
        /// without checking that it exists.
        /// </summary>
        public AudioAC3(long id, string name, CodingType codingType, bool isVirtualAsset, string esFile) :
            base(id, name, codingType, isVirtualAsset, esFile)
        {
            InitAC3FrameCodeTable();
        }

        private void InitAC3FrameCodeTable()
        {
            // In each row SyncFrameSize is four times BitRate, running from 32 and 128 in row 0 to
            // 640 and 2560 in row 18.
            m_AC3FrameSizeCode = new AC3_FrameSizeCode[19];

            /* 32kbps 以下はエンコード出来ないので定義に加えていない */
            m_AC3FrameSizeCode[0].BitRate = 32;
            m_AC3FrameSizeCode[0].SyncFrameSize = 128;

            m_AC3FrameSizeCode[1].BitRate = 40;
            m_AC3FrameSizeCode[1].SyncFrameSize = 160;

            m_AC3FrameSizeCode[2].BitRate = 48;
            m_AC3FrameSizeCode[2].SyncFrameSize = 192;

            m_AC3FrameSizeCode[3].BitRate = 56;
            m_AC3FrameSizeCode[3].SyncFrameSize = 224;

            m_AC3FrameSizeCode[4].BitRate = 64;
            m_AC3FrameSizeCode[4].SyncFrameSize = 256;

            m_AC3FrameSizeCode[5].BitRate = 80;
            m_AC3FrameSizeCode[5].SyncFrameSize = 320;

            m_AC3FrameSizeCode[6].BitRate = 96;
            m_AC3FrameSizeCode[6].SyncFrameSize = 384;

            m_AC3FrameSizeCode[7].BitRate = 112;
            m_AC3FrameSizeCode[7].SyncFrameSize = 448;

            m_AC3FrameSizeCode[8].BitRate = 128;
            m_AC3FrameSizeCode[8].SyncFrameSize = 512;

            m_AC3FrameSizeCode[9].BitRate = 160;
            m_AC3FrameSizeCode[9].SyncFrameSize = 640;

            m_AC3FrameSizeCode[10].BitRate = 192;
            m_AC3FrameSizeCode[10].SyncFrameSize = 768;

            m_AC3FrameSizeCode[11].BitRate = 224;
            m_AC3FrameSizeCode[11].SyncFrameSize = 896;

            m_AC3FrameSizeCode[12].BitRate = 256;
            m_AC3FrameSizeCode[12].SyncFrameSize = 1024;

            m_AC3FrameSizeCode[13].BitRate = 320;
            m_AC3FrameSizeCode[13].SyncFrameSize = 1280;

            m_AC3FrameSizeCode[14].BitRate = 384;
            m_AC3FrameSizeCode[14].SyncFrameSize = 1536;

            m_AC3FrameSizeCode[15].BitRate = 448;
            m_AC3FrameSizeCode[15].SyncFrameSize = 1792;

            m_AC3FrameSizeCode[16].BitRate = 512;
            m_AC3FrameSizeCode[16].SyncFrameSize = 2048;

            m_AC3FrameSizeCode[17].BitRate = 576;
            m_AC3FrameSizeCode[17].SyncFrameSize = 2304;

            m_AC3FrameSizeCode[18].BitRate = 640;
            m_AC3FrameSizeCode[18].SyncFrameSize = 2560;
        }

        /// <summary>
        /// Counts every frame as 6 blocks of 256 samples, 1536 samples in all, at a fixed 48000 Hz;
        /// for example 1000 frames give 1536000 samples and 32 seconds. m_numOfFrames is set by
        /// UpdateAC3Param, and before that it is 0, so the result is 0.
        /// </summary>
        protected double GetPlaySeconds()
        {
            long samplingFrequency = 48000;
            long totalSample = m_numOfFrames * 256 * 6; //1フレームあたり256サンプル 6ブロック

            return (double)totalSample / (double)samplingFrequency;
        }
        /// <summary>
        /// The checks run in order: a virtual asset returns Error, a null FilePath returns
        /// FileNotFound, and an ES path that GetVesInfo leaves null also returns FileNotFound. Any
        /// nonzero result from the stream parse maps to ESFileFormatError; on success the duration
        /// is set before Success is returned.
        /// </summary>
        public override AuthAppResult ReadFile(string vesFilePath)
        {
            if (IsVirtual)
            {
                return new AuthAppResult(AuthAppResultCode.Error);  //バーチャルアセットは読み込めないので何もしない
            }

            if (null == FilePath)
            {
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }

            string sEsFilePath = null;
            GetVesInfo(vesFilePath, ref sEsFilePath);

            if (null == sEsFilePath)
            {
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }

            // Stored before parsing, so EsFilePath keeps the resolved path even when the parse
            // later fails.
            EsFilePath = sEsFilePath;

            // AC-3 ES解析
            Int32 iRetValue = GetAC3InfoFromESFile(sEsFilePath);
            if (0 == iRetValue)
            {
                // Runs only after a successful parse, because GetPlaySeconds relies on the frame
                // count that UpdateAC3Param sets.
                SetDuration(GetPlaySeconds());
            }

            if (0 == iRetValue)
            {
                return new AuthAppResult(AuthAppResultCode.Success);
            }
            else
            {
                return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
            }
        }

        /// <summary>
        /// Returns 0 on success, or the -1 from the first step that fails, so no later step runs on
        /// a buffer that was not read or parsed.
        /// </summary>
        private Int32 GetAC3InfoFromESFile(string esFile)
        {
            Int32 iRet;
            Byte[] pucBuf;

            // 同期ヘッダ検索
            iRet = ReadData(esFile, 0, 38, true, out pucBuf);
            // The first 38 bytes are read in file order (the true flag turns off pair swapping),
            // so SearchSYNCWord sees raw bytes. A shorter file gives a shorter buffer, because
            // ReadBytes stops at end of file.
            if (iRet != 0)
            {
                return iRet;
            }

            // Defaults that SearchSYNCWord overwrites on success; on failure the method returns
            // before they are used.
            Int32 lSyncIndex = 0;
            Boolean bSyncEndian = true;
            iRet = SearchSYNCWord(pucBuf, ref lSyncIndex, ref bSyncEndian);
            if (iRet != 0)
            {
                return iRet;
            }

            Byte[] pbBsidDetect;
            // pucBuf was read from file offset 0, so lSyncIndex is a position in the file as well
            // as in the buffer, and the reread below can use it directly.
            Byte bBsid = GetBsid(pucBuf, lSyncIndex, bSyncEndian);
            // Only streams with bit 4 of bsid clear are parsed here. Other bsid values return
            // an error, so ReadFile reports an ES file format error.
            if ((bBsid & 0x10) == 0)
            {// AC-3
                AudioAC3.AC3ParamData ac3Param = new AudioAC3.AC3ParamData();
                ac3Param.fscod = 0;
                ac3Param.frmsizecod = 0;
                ac3Param.bsid = 0;
                ac3Param.bsmod = 0;
                ac3Param.acmod = 0;
                ac3Param.dsurmod = 0;
                ac3Param.lfeon = 0;
                ac3Param.langcod = 0;
                ac3Param.langcod2 = 0;
                // The header is reread from the file at the sync index, with byte pairs swapped
                // back for little-endian files. For a little-endian file with 0x77 at an even
                // index, the bytes come back as 0x0B, 0x77 first, so ParseAC3Hedder starts on the
                // sync bytes in stream order.
                iRet = ReadData(esFile, lSyncIndex, CONST_READ_AC3_HEADER_SIZE, bSyncEndian, out pbBsidDetect);
                if (iRet != 0)
                {
                    return iRet;
                }
                iRet = ParseAC3Hedder(pbBsidDetect, 0, out ac3Param);
                if (iRet != 0)
                {
                    return iRet;
                }
                // 各種パラメータの更新　ビットレート　ESサイズ 等
                iRet = UpdateAC3Param(ac3Param);
                if (iRet != 0)
                {
                    return iRet;
                }
            }
            else
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Returns -1 unless sampling is exactly 48000 and frameSizeCode shifted right once is 18
        /// or less; for example code 9 gives row 4 and 256, and code 38 gives row 19 and -1.
        /// </summary>
        protected Int32 GetAC3SyncFrameSize(byte frameSizeCode, UInt64 sampling)
        {
            byte index = (byte)(frameSizeCode >> 1);

            // AC-3 は 48000 のみ
            if (sampling != 48000)
            {
                return -1;
            }

            if (index < 0 || index > (byte)18)
            {
                return -1;
            }

            return m_AC3FrameSizeCode[index].SyncFrameSize;
        }
        /// <summary>
        /// Uses the same rows as GetAC3SyncFrameSize: code 9 gives row 4, so m_bitRate becomes 64 ×
        /// 1000 = 64000 and BitRateCode becomes 4. A 6-bit frmsizecod can reach 63, and every code
        /// from 38 up returns -1 without changing either field.
        /// </summary>
        protected Int32 SetAC3BitRate(byte frameSizeCode)
        {
            byte index = (byte)(frameSizeCode >> 1);

            if (index < 0 || index > (byte)18)
            {
                return -1;
            }

            m_bitRate = m_AC3FrameSizeCode[index].BitRate * 1000;
            m_AC3Info.BitRateCode = index;

            return 0;
        }

        /// <summary>
        /// 各種パラメータの更新　ビットレート　ES等
        /// </summary>
        /// <param name="ac3"></param>
        /// <returns></returns>
        protected Int32 UpdateAC3Param(AudioAC3.AC3ParamData ac3Param)
        {
            m_AC3Info.SampleRateCode = ac3Param.fscod;

            // fscod 0, 1 and 2 give 48000, 44100 and 32000; fscod 3 gives 0, which fails here
            // before the VES info is opened.
            m_samplingFrequency = GetSamplingFrequency(ac3Param.fscod);
            if (0 == m_samplingFrequency)
            {
                return -1;
            }

            m_AC3Info.FrameSizeCode = ac3Param.frmsizecod;

            // The VES info is opened on m_filePath, and its access-unit count, not the ES file,
            // supplies the frame count that GetPlaySeconds uses. It is disposed on both of the
            // later return paths.
            MuiXuiVesInfo mui = new MuiXuiVesInfo(m_filePath);
            m_numOfFrames = mui.GetAccessUnitNum() - 1; //最後の1行はEOSが入っている

            if (0 != SetAC3BitRate(ac3Param.frmsizecod))
            {
                if (null != mui)
                { 
                    mui.Dispose(); 
                }
                return -1;
            }

            m_AC3Info.Bsid = ac3Param.bsid;
            m_AC3Info.Bsmod = ac3Param.bsmod;
            m_AC3Info.Acmod = ac3Param.acmod;
            // The channel count comes from AC3_AUDIO_CODING_MODE, while NumChannels stores acmod
            // itself; acmod 6 gives 4 channels and NumChannels 6.
            m_numberOfChannels = AC3_AUDIO_CODING_MODE[m_AC3Info.Acmod];
            m_AC3Info.NumChannels = m_AC3Info.Acmod;
            m_AC3Info.DsurMod = ac3Param.dsurmod;

            m_AC3Info.LfeOn = ac3Param.lfeon;

            m_AC3Info.LangCod = ac3Param.langcod;
            m_AC3Info.LangCod2 = ac3Param.langcod2;

            // bsmod 0 or 1 goes straight into MainID. From 2 up, MainID is 0 and AsvcFlag gets the
            // single bit at position bsmod, so bsmod 3 gives 8 and bsmod 7 gives 128.
            if (ac3Param.bsmod < 2)
            {
                m_AC3Info.MainID = (byte)ac3Param.bsmod;
                m_AC3Info.AsvcFlag = 0;
            }
            else
            {
                m_AC3Info.MainID = 0;
                m_AC3Info.AsvcFlag = (byte)(1 << ac3Param.bsmod);
            }

            m_AC3Info.Full_svc = 1;

            // 補足情報は未対応
            m_AC3Info.TextCode = false;
            m_AC3Info.Text = "";

            if (null != mui)
            {
                mui.Dispose();
            }

            return 0;
        }

        /// <summary>
        /// AC-3 音声パラメータのヘッダ解析
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="offset"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        protected Int32 ParseAC3Hedder(Byte[] buf, Int32 offset, out AudioAC3.AC3ParamData param)
        {
            // ビットストリームパラメータを0クリア
            param.fscod = 0;
            // Every field starts at 0, so a field whose presence condition fails stays 0, such as
            // dsurmod outside acmod 2 or langcod2 outside acmod 0.
            param.frmsizecod = 0;
            param.bsid = 0;
            param.bsmod = 0;
            param.acmod = 0;
            param.dsurmod = 0;
            param.lfeon = 0;
            param.langcod = 0;
            param.langcod2 = 0;

            // バッファビットリーダ初期化
            BufferBitsReaderAllRenge reader = new BufferBitsReaderAllRenge(buf, 0);

            //4バイトスキップ
            reader.SeekByte(4);

            // After the four skipped bytes the fields come in fixed order: fscod 2 bits,
            // frmsizecod 6, bsid 5, bsmod 3, acmod 3. The bsid read here takes the top five bits
            // of byte 5, the same bits GetBsid checked earlier.
            param.fscod = (byte)reader.GetBits(2);

            param.frmsizecod = (byte)reader.GetBits(6);

            param.bsid = (byte)reader.GetBits(5);

            param.bsmod = (byte)reader.GetBits(3);

            param.acmod = (byte)reader.GetBits(3);

            // cmixlev 読み取り
            if (((param.acmod & 1) != 0) && param.acmod != 1)
            {// if ce_dWPfR1MOcQJJchctpmsX4dTtCw= '1' && acmod != '001' 
                // cmixlev is skipped for acmod 3, 5 and 7, the odd values other than 1.
                reader.SeekBit(2);
            }

            // surmixlev 読み取り
            if ((param.acmod & 4) != 0)
            {// if ce_dWPfR1MOcQJJchctpmsX4dTtCw= '1'
                // surmixlev is skipped for acmod 4 to 7, so acmod 7 skips 4 bits across these two
                // checks.
                reader.SeekBit(2);
            }

            // dsurmode 読み取り
            if (param.acmod == 2)
            {// if acmod == '010' 
                // Only acmod 2 carries dsurmod.
                param.dsurmod = (byte)reader.GetBits(2);
            }

            // lfeon 読み取り
            param.lfeon = (byte)reader.GetBits(1);

            // dialnorm 読み取り
            reader.SeekBit(5);

            // compre 読み取り
            byte b_compre = (byte)reader.GetBits(1);
            // Each optional field is a 1-bit flag followed, when the flag is set, by a fixed-width
            // value that is skipped or stored.
            if (b_compre != 0)
            {// if compre == '1'
                reader.SeekBit(8);
            }

            // langcod 読み取り
            byte b_langcode = (byte)reader.GetBits(1);
            if (b_langcode != 0)
            {// if langcode == '1'
                param.langcod = (byte)reader.GetBits(8);
            }

            // audprodie 読み取り
            byte b_audprodie = (byte)reader.GetBits(1);
            if (b_audprodie != 0)
            {// if audprodie == '1'
                reader.SeekBit(7);
            }

            // acmod = "000"
            if (param.acmod == 0)
            {// if ( acmod == '000' 
                // acmod 0 adds a second set: 5 skipped bits, then compr2 and langcod2 in the same
                // flag-then-8-bits pattern. This path reads the most, 74 bits after the four
                // skipped bytes.
                reader.SeekBit(5);

                // compr2 読み取り
                byte b_compr2 = (byte)reader.GetBits(1);
                if (b_compr2 != 0)
                {// if compr2 == '1'
                    reader.SeekBit(8);
                }

                // langcod2 読み取り
                byte b_langcode2 = (byte)reader.GetBits(1);
                if (b_langcode2 != 0)
                {// if langcod2 == '1'
                    param.langcod2 = (byte)reader.GetBits(8);
                }
            }
            // Always returns 0.
            return 0;
        }

        /// <summary>
        /// DolbyDigitalPlus のヘッダ解析
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="offset"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        protected Int32 ParseDDPHedder(Byte[] buf, Int32 offset, out AudioAC3.DDPParamData param)
        {
            // ビットストリームパラメータを0クリア
            param.strmtyp = 0;
            param.substreamid = 0;
            param.frmsiz = 0;
            param.fscod = 0;
            param.numblkscod = 0;
            param.acmod = 0;
            param.lfeon = 0;
            param.bsid = 0;
            param.chanmap = 0;
            param.mixmdate = 0;
            param.pgmscle = 0;
            param.infomdate = 0;
            param.bsmod = 0;
            param.dsurmod = 0;

            // バッファビットリーダ初期化
            BufferBitsReaderAllRenge reader = new BufferBitsReaderAllRenge(buf, 0);

            //2バイトスキップ
            reader.SeekByte(2);

            // Only the two sync bytes are skipped here, so strmtyp starts at bit 16. The fields up
            // to bsid take 2+3+11+2+2+3+1+5 = 29 bits.
            param.strmtyp = (byte)reader.GetBits(2);
            param.substreamid = (byte)reader.GetBits(3);
            param.frmsiz = (ushort)reader.GetBits(11);
            param.fscod = (byte)reader.GetBits(2);

            // With fscod 3 the next two bits are skipped rather than read, and numblkscod is set
            // to 3, which GetNnumberOfBlocksPerSyncFrame maps to 6 blocks.
            if (param.fscod == 0x3)
            {
                reader.SeekBit(2);
                param.numblkscod = 0x3;
            }
            else
            {
                param.numblkscod = (byte)reader.GetBits(2);
            }
            param.acmod = (byte)reader.GetBits(3);
            param.lfeon = (byte)reader.GetBits(1);
            param.bsid = (byte)reader.GetBits(5);

            reader.SeekBit(5);
            byte b_compre = (byte)reader.GetBits(1);
            if (b_compre != 0)
            {// if compre = 1 
                reader.SeekBit(8);
            }

            // The acmod 0 extra fields (5 skipped bits and an optional 8-bit compr2) come before
            // the channel map.
            if (param.acmod == 0)
            {// if acmod = 0 
                reader.SeekBit(5);
                byte b_compr2 = (byte)reader.GetBits(1);
                if (b_compr2 != 0)
                {// if compr2 = 1
                    reader.SeekBit(8);
                }
            }

            // chanmap is read only when strmtyp is 1 and its flag bit is set; otherwise it stays
            // 0.
            if (param.strmtyp == 1)
            {// if strmtyp = 1 
                byte b_chanmape = (byte)reader.GetBits(1);
                if (b_chanmape != 0)
                {// if( chanmape == 1 
                    param.chanmap = (ushort)reader.GetBits(16);
                }
            }

            param.mixmdate = (byte)reader.GetBits(1);

            // The mixing metadata runs only when mixmdate is 1. Every value inside it is skipped
            // except the pgmscle flag, so its effect is to move the reader to infomdate.
            if (param.mixmdate != 0)
            {// if mixmdate = 1 
                // acmod above 2 skips 2 bits, odd acmod above 2 skips 6 more, and acmod 4 to 7
                // skip another 6, so acmod 7 skips 14 bits here.
                if (param.acmod > 2)
                {// if acmod > '010'
                    reader.SeekBit(2);
                }
                if (((param.acmod & 1) != 0) && param.acmod > 2)
                {// if ce_dWPfR1MOcQJJchctpmsX4dTtCw= '1' && acmod > 2
                    reader.SeekBit(6);
                }
                if ((param.acmod & 4) != 0)
                {// if ce_dWPfR1MOcQJJchctpmsX4dTtCw= '1'
                    reader.SeekBit(6);
                }
                if (param.lfeon != 0)
                {// if lfeon =1
                    byte b_lfemixlevcode = (byte)reader.GetBits(1);
                    if (b_lfemixlevcode != 0)
                    {// if lfemixlevcod e= '1'
                        reader.SeekBit(5);
                    }
                }
                // Program scale, mixdef, pan and frame-mix fields are present only when strmtyp is
                // 0.
                if (param.strmtyp == 0)
                {// if strmtyp = 0
                    param.pgmscle = (byte)reader.GetBits(1);
                    if (param.pgmscle != 0)
                    {// if pgmscle 
                        reader.SeekBit(6);
                    }
                    if (param.acmod == 0)
                    {// if acmod = 0
                        byte b_pgmscl2e = (byte)reader.GetBits(1);
                        if (b_pgmscl2e != 0)
                        {// if pgmscl2e
                            reader.SeekBit(6);
                        }
                    }
                    byte b_extpgmscle = (byte)reader.GetBits(1);
                    if (b_extpgmscle != 0)
                    {// if extpgmscle
                        reader.SeekBit(6);
                    }
                    // mixdef 1 skips 5 bits and 2 skips 12. mixdef 3 reads a 5-bit length and
                    // skips 8 × (length + 2) bits, so length 1 skips 24. mixdef 0 skips nothing.
                    byte b_mixdef = (byte)reader.GetBits(2);
                    if (b_mixdef == 1)
                    {// if mixdef = 1
                        reader.SeekBit(5);
                    }
                    else if (b_mixdef == 0x02)
                    {// if mixdef = 2
                        reader.SeekBit(12);
                    }
                    else if (b_mixdef == 0x03)
                    {// if mixdef = 3 
                        Byte mixdeflen = (Byte)reader.GetBits(5);
                        reader.SeekBit((UInt32)(8 * (mixdeflen + 2)));
                    }
                    // Pan information applies only to acmod 0 and 1, and the second pan field only
                    // to acmod 0.
                    if (param.acmod < 0x2)
                    {// if(acmod < 2 )
                        byte b_paninfoe = (byte)reader.GetBits(1);
                        if (b_paninfoe != 0)
                        {// if paninfoe = 1
                            reader.SeekBit(14);
                        }
                        if (param.acmod == 0)
                        {// if (acmod == 0 )
                            byte b_paninfo2e = (byte)reader.GetBits(1);
                            if (b_paninfo2e != 0)
                            {// if paninfo2e = 1
                                reader.SeekBit(14);
                            }
                        }
                    }
                    byte b_frmmixcfginfoe = (byte)reader.GetBits(1);
                    if (b_frmmixcfginfoe != 0)
                    {// if frmmixcfginfoe = 1 
                        // numblkscod 0 skips 5 bits. Any other value reads one flag per block and
                        // skips 5 bits after each set flag, so numblkscod 3 reads 6 flags.
                        if (param.numblkscod == 0)
                        {// if numblkscod = 0 
                            reader.SeekBit(5);
                        }
                        else
                        {
                            for (Int32 rbrm = 0; rbrm < GetNnumberOfBlocksPerSyncFrame(param.numblkscod); rbrm++)
                            {// ブロック数だけループ
                                byte b_blkmixcfginfoe = (byte)reader.GetBits(1);
                                if (b_blkmixcfginfoe != 0)
                                {// if blkmixcfginfoe[blk] = 1
                                    reader.SeekBit(5);
                                }
                            }
                        }
                    }
                }
            }

            // infomdate gates bsmod (3 bits) and 2 skipped bits, and for acmod 2 also dsurmod and
            // 2 more skipped bits; without it bsmod and dsurmod stay 0.
            param.infomdate = (byte)reader.GetBits(1);
            if (param.infomdate != 0)
            {// if infomdate 
                param.bsmod = (byte)reader.GetBits(3);
                reader.SeekBit(2);

                if (param.acmod == 2)
                {// if acmod = '010'
                    param.dsurmod = (byte)reader.GetBits(2);
                    reader.SeekBit(2);
                }
            }

            return 0;
        }

        /// <summary>
        /// AC-3 音声同期ヘッダ検索
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="findIndex"></param>
        /// <param name="isBigEndian"></param>
        /// <returns></returns>
        protected Int32 SearchSYNCWord(Byte[] buf, ref Int32 findIndex, ref Boolean isBigEndian)
        {
            // The whole buffer is scanned for 0x0B followed by 0x77 before any scan for 0x77
            // followed by 0x0B, so a big-endian match anywhere wins over an earlier little-endian
            // one. findIndex marks the first byte of the pair: the 0x0B for big-endian, the 0x77
            // for little-endian.
            int index = 0, offset = 0;

            try
            {
                // ビッグエンディアン
                while ((index = Array.IndexOf(buf, CONST_SYNCWORD1, offset)) >= 0)
                {
                    if (buf[index + 1] == CONST_SYNCWORD2)
                    {
                        findIndex = index;
                        isBigEndian = true;
                        return 0;
                    }
                    // Restarting one byte past the candidate lets the next occurrence be tried,
                    // including one right after it.
                    offset = index + 1;
                }

                // リトルエンディアン
                offset = 0;
                while ((index = Array.IndexOf(buf, CONST_SYNCWORD2, offset)) >= 0)
                {
                    if (buf[index + 1] == CONST_SYNCWORD1)
                    {
                        findIndex = index;
                        isBigEndian = false;
                        return 0;
                    }
                    offset = index + 1;
                }
            }
            catch
            {
                // A candidate in the last byte of the buffer makes buf[index + 1] throw, and the
                // search ends here with -1.
                return -1;
            }

            // 同期ヘッダなし
            return -1;
        }

        /// <summary>
        /// BSIDを取得
        /// </summary>
        /// <param name="buf"></param>
        /// <param name="syncIndex"></param>
        /// <param name="isBigEndian"></param>
        /// <returns></returns>
        protected Byte GetBsid(Byte[] buf, Int32 syncIndex, Boolean isBigEndian)
        {
            // In a big-endian file the bsid byte sits 5 bytes after the sync position. In a
            // little-endian file bytes are swapped in pairs, so the position moves to its pair
            // partner: an even position goes up one and an odd one down one. For example, sync at
            // index 0 in a little-endian file gives 5, which is odd, so byte 4 is read.
            Int32 iBsidPos = syncIndex + CONST_OFFSET_BSID;

            if (!isBigEndian)
            {
                if ((syncIndex + CONST_OFFSET_BSID) % 2 == 0)
                {
                    iBsidPos++;
                }
                else
                {
                    iBsidPos--;
                }
            }

            // Top five bits of the chosen byte, giving 0 to 31.
            return (Byte)(((buf[iBsidPos]) >> 3) & 0x1F);
        }

        /// <summary>
        /// 指定ファイル、指定オフセットから指定サイズのデータ読み取り
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <param name="isBigEndian"></param>
        /// <param name="buf"></param>
        /// <returns></returns>
        protected Int32 ReadData(string filePath, Int32 offset, Int32 length, Boolean isBigEndian, out Byte[] buf)
        {
            // Returns 0 with the bytes from offset in buf, or -1 with buf null if opening, seeking
            // or reading throws. In big-endian mode the bytes come back as stored, and ReadBytes
            // may return fewer than length at end of file.
            FileStream fsRead = null;
            BinaryReader binReader = null;
            // ファイルの読み込み位置をシーク　何バイト目という形式でシーク
            if (isBigEndian)
            {
                try
                {
                    fsRead = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // バイナリリーダーの生成
                    binReader = new BinaryReader(fsRead);

                    // ファイルの読み込みシーク
                    binReader.BaseStream.Seek(offset, SeekOrigin.Begin);
                    // ファイルの読み込み
                    buf = new byte[length];
                    buf = binReader.ReadBytes(length);
                    return 0;
                }
                catch
                {
                    buf = null;
                    return -1;
                }
                finally
                {
                    // それぞれの解放処理
                    if (null != binReader)
                    {
                        binReader.Close();		// リーダー
                    }
                    if (null != fsRead)
                    {
                        fsRead.Close();			// ファイルストリーム
                    }
                }
            }
            else
            {
                // Little-endian mode reads whole byte pairs starting at an even file position and
                // swaps each pair into buf. An odd offset starts one byte earlier and reads one
                // more byte, and an odd read length is rounded up to a full pair. For example,
                // offset 0 and length 3 read four bytes r0 to r3 and give r1, r0, r3.
                Int32 iSeek, iReadLen;
                Boolean bBoundary;
                // データがリトルエンディアンで格納されているのでビッグエンディアンに直す
                if (offset % 2 != 0)
                {
                    iSeek = offset - 1;
                    iReadLen = length + 1;
                    bBoundary = true;
                }
                else
                {
                    iSeek = offset;
                    iReadLen = length;
                    bBoundary = false;
                }
                if (iReadLen % 2 != 0)
                {
                    iReadLen++;
                }

                Byte[] pbReadBuff;
                try
                {
                    pbReadBuff = new byte[iReadLen];
                    buf = new byte[length];
                    // ファイルの読み込み位置をシーク　何バイト目という形式でシーク
                    // ファイルオープン
                    fsRead = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    // バイナリリーダーの生成
                    binReader = new BinaryReader(fsRead);
                    // ファイルの読み込みシーク
                    binReader.BaseStream.Seek(iSeek, SeekOrigin.Begin);
                    // ファイルの読み込み
                    pbReadBuff = binReader.ReadBytes(iReadLen);
                }
                catch
                {
                    buf = null;
                    return -1;
                }
                finally
                {
                    // それぞれの解放処理
                    if (null != binReader)
                    {
                        binReader.Close();		// リーダー
                    }
                    if (null != fsRead)
                    {
                        fsRead.Close();			// ファイルストリーム
                    }
                }

                int iSeekPos;
                // For an odd offset the copy starts at index 1 of the read buffer, to match the
                // extra byte read in front.
                if (bBoundary)
                {
                    iSeekPos = 1;
                }
                else
                {
                    iSeekPos = 0;
                }

                Int32 iBufPos = 0;
                // Even source positions take the byte after them and odd ones the byte before,
                // which swaps each pair as the copy moves forward one byte at a time.
                while (iBufPos < length)
                {
                    if ((iSeekPos & 0x1) == 0)
                    {
                        buf[iBufPos] = pbReadBuff[iSeekPos + 1];
                    }
                    else
                    {
                        buf[iBufPos] = pbReadBuff[iSeekPos - 1];
                    }
                    iBufPos++;
                    iSeekPos++;
                }
            }

            return 0;
        }

        /// <summary>
        /// ブロック数を取得
        /// </summary>
        /// <param name="numBlksCode"></param>
        /// <returns></returns>
        protected Int32 GetNnumberOfBlocksPerSyncFrame(Byte numBlksCode)
        {
            // Codes 0 to 3 give 1, 2, 3 and 6 blocks; any larger code throws inside the try and
            // returns -1.
            Int32[] numOfBlock = { 1, 2, 3, 6 };
            try
            {
                return numOfBlock[numBlksCode];
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// サンプリング周波数取得
        /// </summary>
        /// <param name="fscod"></param>
        /// <returns></returns>
        protected UInt64 GetSamplingFrequency(Byte fscod)
        {
            // fscod 3 maps to 0, the same value returned for a code past the end, and
            // UpdateAC3Param treats 0 as failure.
            UInt64[] samplingFrequency = { 48000, 44100, 32000, 0 };
            try
            {
                return samplingFrequency[fscod];
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// ビットレートをフレームサイズコードに変換
        /// </summary>
        /// <param name="bitRate"></param>
        /// <returns></returns>
        public static Byte BitRateToFrameSizeCode(UInt64 bitRate)
        {
            // Takes the bit rate in bits per second. A value not divisible by 1000, or one with no
            // matching row, returns 0xFF. The first matching row wins, and since rows come in
            // pairs the even code is returned: 192000 becomes 192 and gives 20, while 100000
            // matches nothing and gives 0xFF.
            try
            {
                if (bitRate % 1000 != 0)
                {
                    return (byte)0xFF;
                }

                int index;
                for (index = 0; index < FrameSizeCodeList.GetLength(0); index++)
                {
                    if (FrameSizeCodeList[index, 1] == (int)(bitRate / 1000))
                    {
                        return (byte)FrameSizeCodeList[index, 0];
                    }
                }
            }
            catch
            {
                return (byte)0xFF;
            }

            /* 入力ビットレートに対するフレームサイズコードが見つからない場合 */
            return (byte)0xFF;
        }

        /// <summary>
        /// Holds the parsed values after a successful ReadFile, or whatever the setter last stored.
        /// </summary>
        public AC3InfoStruct AC3Info
        {
            get { return m_AC3Info; }
            set { m_AC3Info = value; }
        }
    }
}
