using System;
using System.Collections;
using System.Drawing;
using System.IO;

using QuareTor.Common.Error;
using QuareTor.Library;
using QuareTor.Library.Mpeg2Decoder;
using QuareTor.Library.Mui;
using QuareTor.Objects;
using QuareTor.Resource;

namespace QuareTor.Objects.Asset
{
    #region class VideoMpeg2
    /// <summary>
    /// Mpeg2 movie class
    /// </summary>
    [Serializable]
    public class VideoMPEG2 : VideoAsset
    {
        // consts
        private const uint MPEG2_MONACO_STREAM_HEADER_CODE = 0x1E0;
        /// <summary>
        /// Start-code constants are compared with the 32-bit value ConvertEndian32 builds from four
        /// stream bytes, so each one carries the 00 00 01 prefix in its upper bytes.
        /// </summary>
        private const uint MPEG2_SEQUENCE_HEADER_CODE = 0x1B3;
        private const uint MPEG2_EXTENSION_START_CODE = 0x1B5;
        private const uint MPEG2_PICTURE_HEADER_CODE = 0x100;
        /// <summary>
        /// Extension identifiers are compared with the upper four bits of the fifth byte read at an
        /// extension start code: 1 selects the sequence extension and 2 the sequence display
        /// extension.
        /// </summary>
        private const int MPEG2_SEQUENCE_EXTENSION_START_CODE = 1;
        private const int MPEG2_SEQUENCE_DISPLAY_EXTENSION_START_CODE = 2;
        /// <summary>
        /// Byte count of the leading Monaco header. GetM2VInfoFromESFile seeks to this offset to
        /// find the sequence header. When LocalHeader is set, GetDataStartTime skips this many
        /// bytes at each 00 00 01 E0 pattern.
        /// </summary>
        private const int MONACO_STREAM_HEADER_LENGTH = 512;
        private const string VES_FILE_EXTENSION = ".ves";
        private const int VES_CC_FILE_LINE = 5;
        private const int VES_CC_MODE_LINE = 6;
        private const int VES_CC_MODE_INSERT = 1;
        private const int VES_CC_MODE_CHANGE = 2;
        private const int VES_CC_MODE_DELETE = 3;

        // members
        private byte m_profileAndLevel;         //!< プロファイル/レベル
        /// <summary>
        /// Taken from the sequence extension's progressive bit and passed to GetVideoFormat
        /// together with the frame rate code and vertical size.
        /// </summary>
        private bool m_progressiveSequence;     //!< プログレッシブシーケンスフラグ
        /// <summary>
        /// Holds ten bits from the sequence header plus the extension's eight bits shifted left by
        /// 10, so it is at most 18 bits wide.
        /// </summary>
        private int m_vbvBufferSize;            //!< VBVサイズ
        /// <summary>
        /// Set from a single bit of the sequence extension, so it is always 0 or 1.
        /// </summary>
        private int m_lowDelay;                 //!< LOW DELAYフラグ
        /// <summary>
        /// Reset to false whenever a sequence extension is parsed, and set true only after a
        /// display extension is read. The display size fields below are valid only when this is
        /// true.
        /// </summary>
        private bool m_existDisplayExtension;   //!< シーケンスディスプレイ拡張ブロック有無
        /// <summary>
        /// Each display size is a 14-bit value made of six high bits and eight low bits.
        /// </summary>
        private int m_display_horizontalSize;   //!< ディスプレイ係数 (水平)
        private int m_display_verticalSize;     //!< ディスプレイ係数 (垂直)
        /// <summary>
        /// The three colour fields below are written only when this flag is true; otherwise they
        /// keep whatever values they held before.
        /// </summary>
        private bool m_colour_description;      //!< カラー情報フラグ
        private byte m_color_primaries;         //!< RGB色空間情報
        private byte m_transfer_characteristics;//!< 色伝達情報
        private byte m_matrix_cofficients;      //!< 輝度信号、色差信号の色空間を得るのに使われる

        /// <summary>
        /// Set true when the ES file begins with the Monaco stream header code. The decoder
        /// receives it as local_header, and GetDataStartTime uses it to skip Monaco headers while
        /// scanning.
        /// </summary>
        private bool m_local_header = false;    //!< ローカルヘッダ情報フラグ

        /// <summary>
        /// ctor
        /// </summary>
        public VideoMPEG2(long id, string name, bool isVirtualAsset, string esFile)
            : base(id, name, CodingType.Video_MPEG2, isVirtualAsset, esFile)
        {
        }

        /// <summary>
        /// 指定した時刻のVESファイルのサムネイルを取得する
        /// </summary>
        /// <failure>null</failure>
        /// <param name="pts">サムネイルを取得したい時刻</param>
        /// <returns></returns>
        protected override Bitmap getThumbnail(ulong pts)
        {
            // Every failure returns null, including any exception. Once the index has been read,
            // each return also clears m_muiVesInfo. The two early returns and the exception path
            // leave it as it is.
            Bitmap thumbnail = null;
            QuareTor.Library.TCFrameMode frameMode;
            ConvertTime convTime;
            ulong ptsOffserted;
            MUI.MUIFrameType frameType = MUI.MUIFrameType.FR_UNKNOWN;
            MUI.MUIVESInfo muiVesInfo;
            int indexCurrent;
            MUI.MUIUnitInfo dataCurrent;
            int indexTop;
            bool isGOP;
            MUI.MUIUnitInfo dataTop;
            int indexTop2;
            Mpeg2Decoder.DecodeParam mpeg2Param;

            try
            {
                thumbnail = null;

                // MPEG2ファイルが存在しない
                if (File.Exists(this.m_filePath) == false)
                {
                    return null;
                }

                // フレームモードに変換
                frameMode = this.ConvertToTCFrameMode(this.FrameRateCode, false, false);

                // 指定位置のデータ位置に移動する
                convTime = new ConvertTime(frameMode);

                convTime.PTSClock = pts;
                
                // 指定したVESThumbnailにいるか
                ulong startTime = TimeConverter.TimeCodeToPTS(this.DataStartTime, frameMode, this.m_isDropFrame);

                // The asset's start time is removed so the request becomes relative to the first
                // frame. Example: with DataStartTime 01:00:00:00, a request one second later
                // leaves one second of clock, while any request before 01:00:00:00 returns null.
                if (convTime.PTSClock < startTime )
                {
                    // 指定時刻以前のファイルにいる
                    return null;
                }
                else
                {
                    convTime.PTSClock -= startTime;
                }

                // MUIファイルからファイル位置、ファイルサイズを取得する
                ptsOffserted = convTime.PTS;
                frameType = MUI.MUIFrameType.FR_UNKNOWN;

                // The method works on a local copy of the reference, so clearing m_muiVesInfo on
                // the return paths does not affect the lookups below. A null index makes FindUnit
                // throw, and the catch then returns null.
                muiVesInfo = this.m_muiVesInfo;

                // Shifting by StartPTS puts the relative time on the same scale as the unit PTS
                // values stored in the index.
                ptsOffserted += (ulong)muiVesInfo.StartPTS;

                // フレーム単位で正確な位置を取得する
                indexCurrent = muiVesInfo.FindUnit( (long)ptsOffserted, frameType, muiVesInfo.Duration );

                if( indexCurrent < 0 )
                {
                    m_muiVesInfo = null;
                    return null;
                }

                // The found unit must carry exactly the requested PTS; a nearby unit is not
                // accepted, so times that fall between frames give null.
                dataCurrent = muiVesInfo.GetUnitInfo((int)indexCurrent);

                // 最も近くの未来ピクチャが無ければ未対応
                if (dataCurrent.PTS != (long)ptsOffserted)
                {
                    m_muiVesInfo = null;
                    return null;
                }

                if (dataCurrent.Type == MUI.MUIFrameType.FR_I)
                {
                    ++indexCurrent;

                    dataCurrent = null;

                    // 最も近くの未来ピクチャを再度取得
                    dataCurrent = muiVesInfo.GetUnitInfo(indexCurrent);
                    if ((dataCurrent == null) || (dataCurrent.Type != MUI.MUIFrameType.FR_B))
                    {
                        // テンネイル用未対応
                        m_muiVesInfo = null;
                        return null;
                    }
                }
                else if (dataCurrent.Type == MUI.MUIFrameType.FR_END)
                {
                    // テンネイル用未対応
                    m_muiVesInfo = null;
                    return null;
                }

                indexTop = muiVesInfo.GetPrevUnit(indexCurrent, MUI.MUIFrameType.FR_I);

                // シーケンス先頭が取得できない場合も、テンネイル用未対応
                if (indexTop < 0)
                {
                    m_muiVesInfo = null;
                    return null;
                }

                isGOP = false;

                dataTop = muiVesInfo.GetUnitInfo(indexTop);

                // 次シーケンスを読み込む
                if ((dataCurrent.Type != MUI.MUIFrameType.FR_B)
                    && dataTop.ClosedGOP == false)
                {
                    // 1つ前のシーケンスを取得する
                    indexTop2 = muiVesInfo.GetPrevUnit(indexTop, MUI.MUIFrameType.FR_I);

                    // シーケンス先頭が取得できNG
                    if (indexTop2 >= 0)
                    {
                        // I-VOP情報
                        dataTop = null;
                        indexTop = indexTop2;
                        dataTop = muiVesInfo.GetUnitInfo(indexTop);

                        isGOP = true;
                    }
                }

                // The decoder receives the frame size, the ES file named by the unit (resolved
                // against the VES file's directory), the target PTS and whether Monaco local
                // headers are present.
                mpeg2Param = new Mpeg2Decoder.DecodeParam();

                mpeg2Param.width = this.HorizontalSize;
                mpeg2Param.height = this.VerticalSize;
                // Example: m_filePath dir\clip.ves with ESName clip1.m2v gives dir\clip1.m2v.
                mpeg2Param.strEsFileName = Path.GetDirectoryName(m_filePath) + "\\" + dataCurrent.ESName;

                mpeg2Param.pts = ptsOffserted;
                mpeg2Param.local_header = this.LocalHeader ? 1 : 0;

                if (dataCurrent.Type == MUI.MUIFrameType.FR_B)
                {
                    mpeg2Param.header_offset = (ulong)dataTop.OffsetInFile;
                    mpeg2Param.header_size = (uint)dataTop.Size;

                    mpeg2Param.offset = (ulong)dataCurrent.OffsetInFile;
                    mpeg2Param.frame_size = (uint)dataCurrent.Size;

                    mpeg2Param.decode_order = 1;
                }
                else
                {
                    // それ以外から取得する場合は、再生順で最大サイズを求める
                    int sizeCalc = indexCurrent;
                    MUI.MUIUnitInfo dataCalc;

                    while (sizeCalc < muiVesInfo.UnitCount - 1)
                    {
                        sizeCalc++;
                        dataCalc = muiVesInfo.GetUnitInfo(sizeCalc);
                        // I or End
                        if ((dataCalc.Type == MUI.MUIFrameType.FR_I)
                            || (dataCalc.Type == MUI.MUIFrameType.FR_END))
                        {
                            break;
                        }
                    }

                    sizeCalc--;

                    // Iピクチャのはずだが、取得できない場合は終了
                    if (sizeCalc < indexTop)
                    {
                        m_muiVesInfo = null;
                        return null;
                    }

                    // 現在のデータ位置を取得する
                    int offset;

                    offset = indexCurrent - indexTop;

                    if (isGOP == true)
                    {
                        offset--;
                    }

                    mpeg2Param.header_offset = (ulong)dataTop.OffsetInFile;
                    mpeg2Param.header_size = (uint)dataTop.Size;

                    mpeg2Param.offset = (ulong)muiVesInfo.GetUnitInfo(indexTop + 1).OffsetInFile;
                    // Example: unit 11 at offset 1000 and unit 14 at offset 5000 with size 800
                    // give 4000, and adding 800 gives a frame_size of 4800.
                    mpeg2Param.frame_size = (uint)(muiVesInfo.GetUnitInfo(sizeCalc).OffsetInFile - muiVesInfo.GetUnitInfo(indexTop + 1).OffsetInFile);
                    mpeg2Param.frame_size = (uint)(mpeg2Param.frame_size + muiVesInfo.GetUnitInfo(sizeCalc).Size);

                    mpeg2Param.decode_order = offset;
                }

                // デコーダでデコードする
                Mpeg2Decoder mpeg2 = new Mpeg2Decoder();

                // A null bitmap from the decoder is treated as failure; the index is cleared on
                // this path just as on success.
                thumbnail = mpeg2.GetThumbnail(mpeg2Param);

                if (thumbnail == null)
                {
                    m_muiVesInfo = null;
                    return null;
                }

                m_muiVesInfo = null;

                return thumbnail;
            }
            catch
            {
                // Any exception, including a null m_muiVesInfo reaching FindUnit, ends in null
                // without clearing m_muiVesInfo.
                return null;
            }
        }

        /// <summary>
        /// Modeから現在のアクセスユニットが持つ情報を返す
        /// </summary>
        /// <param name="muiXuiVesInfo"></param>
        /// <param name="headerUnitInfo"></param>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        private bool GetUnitInfoModePTS(MuiXuiVesInfo muiXuiVesInfo,ref UnitInfo headerUnitInfo, int unitNo)
        {
            // Walks backward from the unit before unitNo and leaves headerUnitInfo at the first
            // FR_START unit found, or at unit 0 when none is found. It returns false only for a
            // null index or a null unit along the way. If unitNo is 0 or less, nothing is read and
            // headerUnitInfo keeps its incoming value.
            if (muiXuiVesInfo == null)
            {
                return false;
            }

            //現在のフレームから遡り、シーケンスヘッダの位置を探してヘッド位置とする
            for (int i = unitNo - 1; i >= 0; i--)
            {
                headerUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(i);

                if (headerUnitInfo == null)
                {
                    return false;
                }

                if (headerUnitInfo.FrameType == MuiXuiVesInfo.Frametype.FR_START)
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Modeから現在のアクセスユニットが持つ情報を返す
        /// </summary>
        /// <param name="muiXuiVesInfo"></param>
        /// <param name="unitInfo"></param>
        /// <param name="headerUnitInfo"></param>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        private bool GetUnitInfoModeNext(MuiXuiVesInfo muiXuiVesInfo,ref UnitInfo unitInfo, ref UnitInfo headerUnitInfo, ulong pts, int unitNo)
        {
            if (unitInfo == null || muiXuiVesInfo == null)
            {
                return false;
            }

            //現在の位置がPTS以下の場合は次のIフレームを探す
            if ((ulong)unitInfo.PTS <= pts || 0 == pts)
            {
                do
                {
                    unitNo = unitNo + 1;

                    if (unitNo > (muiXuiVesInfo.GetAccessUnitNum() - 1))
                    {
                        //動画の最後まで行ったので終了
                        return false;
                    }

                    unitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(unitNo);

                    if (unitInfo == null)
                    {
                        return false;
                    }

                } while (MuiXuiVesInfo.Frametype.FR_I != unitInfo.FrameType
                        || (ulong)unitInfo.PTS <= pts);
            }
            else
            {
                //PTSが一致する地点で指定したPTSの直前のIピクチャを取得する
                int ptsIndex = 0;

                while (true)
                {
                    if (unitNo == 0)
                    {
                        return false;
                    }

                    UnitInfo preFrameUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(unitNo);

                    if (preFrameUnitInfo == null)
                    {
                        return false;
                    }

                    //現在の位置がI,PTSより小さくIがあった場合は結果を返す
                    if ((MuiXuiVesInfo.Frametype.FR_I == preFrameUnitInfo.FrameType)
                        && ((ulong)preFrameUnitInfo.PTS < pts)
                        && ptsIndex != 0)
                    {
                        unitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(ptsIndex);

                        break;
                    }
                    else if (MuiXuiVesInfo.Frametype.FR_I == preFrameUnitInfo.FrameType)
                    {
                        //探した際のIピクチャの現在位置を記録しておく
                        ptsIndex = unitNo;
                    }

                    unitNo--;
                }
            }

            //現在のフレームから遡り、シーケンスヘッダの位置を探してヘッド位置とする
            for (int i = unitNo - 1; i >= 0; i--)
            {
                headerUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(i);

                if (headerUnitInfo == null)
                {
                    return false;
                }

                if (headerUnitInfo.FrameType == MuiXuiVesInfo.Frametype.FR_START)
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// Modeから現在のアクセスユニットが持つ情報を返す
        /// </summary>
        /// <param name="muiXuiVesInfo"></param>
        /// <param name="unitInfo"></param>
        /// <param name="headerUnitInfo"></param>
        /// <param name="unitNo"></param>
        /// <returns></returns>
        private bool GetUnitInfoModePrev(MuiXuiVesInfo muiXuiVesInfo,ref UnitInfo unitInfo, ref UnitInfo headerUnitInfo, ulong pts, int unitNo)
        {
            if (unitInfo == null || muiXuiVesInfo == null)
            {
                return false;
            }

            //PTSが指定されていない場合
            if (0 == pts)
            {
                unitNo = muiXuiVesInfo.GetMUIUnitNoFromPts(pts, MuiXuiVesInfo.Frametype.FR_I);

                if (-1 == unitNo)
                {
                    return false;
                }

                unitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(unitNo);
            }
            //現在の位置がPTS以上の場合は前のIフレームを探す
            else if ((ulong)unitInfo.PTS >= pts)
            {
                do
                {
                    unitNo = unitNo - 1;

                    if (0 == unitNo)
                    {
                       return false;
                    }

                    unitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(unitNo);

                    if (unitInfo == null)
                    {
                        return false;
                    }

                } while (MuiXuiVesInfo.Frametype.FR_I != unitInfo.FrameType
                        || (ulong)unitInfo.PTS >= pts);
            }
            else
            {
                //PTSが一致する地点で指定したPTSの直後のIピクチャを取得する
                int ptsIndex = 0;

                while (true)
                {
                    if (unitNo > (muiXuiVesInfo.GetAccessUnitNum() - 1))
                    {
                        //動画の最後まで探したが見つからなかった場合は終了
                        return false;
                    }

                    UnitInfo preFrameUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(unitNo);

                    if (preFrameUnitInfo == null)
                    {
                        return false;
                    }

                    //現在の位置がI,PTSより大きくIがあった場合は結果を返す
                    if ((MuiXuiVesInfo.Frametype.FR_I == preFrameUnitInfo.FrameType)
                        && ((ulong)preFrameUnitInfo.PTS > pts)
                        && ptsIndex != 0)
                    {
                        unitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(ptsIndex);

                        break;
                    }
                    else if (MuiXuiVesInfo.Frametype.FR_I == preFrameUnitInfo.FrameType)
                    {
                        //探した際のIピクチャの現在位置を記録しておく
                        ptsIndex = unitNo;
                    }

                    unitNo++;
                }
            }

            //現在のフレームから遡り、シーケンスヘッダの位置を探してヘッド位置とする
            for (int i = unitNo - 1; i >= 0; i--)
            {
                headerUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(i);

                if (headerUnitInfo == null)
                {
                    return false;
                }

                if (headerUnitInfo.FrameType == MuiXuiVesInfo.Frametype.FR_START)
                {
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// ファイル読み込みメソッド.
        /// </summary>
        /// <param name="vesFilePath">[in:] VESファイルパス</param>
        /// <returns></returns>
        public override AuthAppResult ReadFile(string vesFilePath)
        {
            // The base class reads the VES file first, and any result other than success is passed
            // back unchanged.
            AuthAppResult retResult = base.ReadFile(vesFilePath);

            if (retResult.Code != AuthAppResultCode.Success)
            {
                return retResult;
            }

            ArrayList esFilePathList = new ArrayList();
            VideoType videoType = VideoType.VideoType_Unknown;

            // GetVesInfo fills the ES file list and the video type. An unknown type or an empty
            // list ends with a generic Error before any ES file is opened.
            this.GetVesInfo(vesFilePath, ref esFilePathList, ref videoType);

            if (VideoType.VideoType_Unknown == videoType)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            this.VideoType = videoType;

            if (esFilePathList.Count == 0)
            {
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            this.EsFilePathList = esFilePathList;
            // MultiEsFlag is true only for two or more ES files. The MUI path below is the VES
            // path with its extension replaced; for example, dir\clip.ves gives dir\clip.mui.
            if (1 < esFilePathList.Count)
            {
                this.MultiEsFlag = true;
            }
            else
            {
                this.MultiEsFlag = false;
            }

            //muiファイルパスを指定する
            this.MUIFile = Path.GetDirectoryName(vesFilePath) + "\\" + Path.GetFileNameWithoutExtension(vesFilePath) + ".mui";

            // 先頭のESファイルから情報を取得する
            return this.GetM2VInfoFromESFile(esFilePathList[0].ToString());
        }

        /// <summary>
        /// 先頭の ES ファイルからヘッダ情報を取得し、自身のメンバに設定する
        /// </summary>
        /// <param name="esFile">[in:] ESファイルパス</param>
        /// <vers>1.00</vers>
        /// <returns></returns>
        private AuthAppResult GetM2VInfoFromESFile(string esFile)
        {
            // Parses esFile's header fields in stream order: an optional Monaco header, the
            // sequence header code, size, aspect and frame rate, bit rate and VBV size, optional
            // quantiser matrices, the required sequence extension and an optional display
            // extension. Start time, frame count and end time are filled afterwards. The finally
            // block disposes the index and closes the reader on every exit, success included.
            FileStream fs;
            BinaryReader dataFile = null;
            uint data = 0xffffffff;
            // result stays -1 unless the sequence extension branch runs to its end.
            int result = -1;

            try
            {
                // ファイルを開く
                fs = new FileStream(esFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                dataFile = new BinaryReader(fs);

                // データ領域
                byte[] buf = new byte[128];

                // 先頭を読み込む
                if (fs.Read(buf, 0, 4) != 4)
                {
                    // 4バイト以下のファイル
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }

                // If the first four bytes match the Monaco header code, the sequence header is
                // read from byte 512 instead, and LocalHeader is set.
                data = ConvertEndian32(buf);
                if (data == MPEG2_MONACO_STREAM_HEADER_CODE) // Monacoストリームヘッダ
                {
                    fs.Seek(MONACO_STREAM_HEADER_LENGTH, SeekOrigin.Begin);
                    fs.Read(buf, 0, 4);
                    data = ConvertEndian32(buf);
                    this.LocalHeader = true;
                }
                // Any value other than the sequence header code at this point is a format error.
                if (data != MPEG2_SEQUENCE_HEADER_CODE)
                {
                    dataFile.Close();
                    this.DisposeMuiXuiVesInfo();
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }

                // ビデオサイズ情報を取得する
                if (fs.Read(buf, 0, 4) != 4)
                {
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }
                // Horizontal size is 12 bits spread over buf[0] and the top nibble of buf[1];
                // vertical size is the low nibble of buf[1] plus buf[2]. Example: bytes 2D 01 E0
                // give 720 and 480. buf[3] holds the aspect code in its high nibble and the frame
                // rate code in its low nibble.
                this.m_horizontalSize = (buf[0] << 4) + (buf[1] >> 4);
                this.m_verticalSize = ((buf[1] & 0x0F) << 8) + buf[2];
                byte aspect = (byte)((int)(buf[3] >> 4) & 0xf);
                this.m_aspectRatioCode = ConvertAspectRatioCode(aspect);
                byte frameRate = (byte)(buf[3] & 0xF);
                this.m_frameRateCode = ConvertFrameRateCode(frameRate);

                // ビットレート情報・VBVバッファサイズ情報を取得する
                if (fs.Read(buf, 0, 4) != 4)
                {
                    this.DisposeMuiXuiVesInfo();
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }
                // The bit rate value is 18 bits (buf[0], buf[1] and the top two bits of buf[2])
                // multiplied by 400; for example, 25000 gives 10,000,000. Bit 5 of buf[2] is
                // skipped, and the next ten bits form the VBV size.
                this.m_bitRate = (ulong)((buf[0] << 10) + (buf[1] << 2) + (buf[2] >> 6));
                this.m_bitRate = this.m_bitRate * 400;
                this.m_vbvBufferSize = ((buf[2] & 0x1F) << 5) + (buf[3] >> 3);

                // Bit 1 of buf[3] flags a 64-byte intra matrix. When that matrix is present, the
                // non-intra flag is the lowest bit of the matrix's final byte; otherwise it is bit
                // 0 of buf[3]. A set non-intra flag means another 64 bytes are skipped.
                int load_intra_q = (int)((buf[3] >> 1) & (int)0x01);
                int load_non_intra_q;
                if (load_intra_q == 0x01)
                {
                    if (fs.Read(buf, 0, 64) != 64)
                    {
                        this.DisposeMuiXuiVesInfo();
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                    load_non_intra_q = buf[63] & 0x01;
                }
                else
                {
                    load_non_intra_q = buf[3] & 0x01;
                }

                if (load_non_intra_q == 0x01)
                {
                    if (fs.Read(buf, 0, 64) != 64)
                    {
                        this.DisposeMuiXuiVesInfo();
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }
                }

                // シーケンスエクステンションを取得する
                if (fs.Read(buf, 0, 5) != 5)
                {
                    this.DisposeMuiXuiVesInfo();
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }

                // The five bytes read are a four-byte start code and a byte whose upper nibble is
                // the extension identifier.
                data = ConvertEndian32(buf);
                int data2 = (int)(buf[4] >> 4);

                if ((data == MPEG2_EXTENSION_START_CODE) && (data2 == MPEG2_SEQUENCE_EXTENSION_START_CODE))
                {
                    MPEG2SequenceExtension extension = new MPEG2SequenceExtension();

                    // Steps back one byte so the extension parser starts at the identifier nibble,
                    // which it reads and skips itself.
                    fs.Seek(-1, SeekOrigin.Current);
                    GetM2VSequenceExtension(fs, ref extension);
                    // Extension bits widen the header values: two more size bits above bit 12,
                    // twelve bit-rate bits above bit 18 (still multiplied by 400), and eight VBV
                    // bits above bit 10. Example: horizontal size 720 with extension 1 becomes
                    // 4816.
                    this.m_horizontalSize += extension.HorizontalSizeExtension << 12;
                    this.m_verticalSize += extension.VerticalSizeExtension << 12;
                    this.m_bitRate += (ulong)((extension.BitRateExtension << 18) * 400);
                    this.m_vbvBufferSize += extension.VBVBufferSizeExtension << 10;
                    this.m_lowDelay = extension.LowDelay;

                    // Reset here so a file without a display extension reports none, even after an
                    // earlier parse found one.
                    this.m_existDisplayExtension = false;

                    // If these five bytes are not a display extension they stay consumed.
                    // GetDataStartTime seeks back to byte 0 regardless of where this leaves the
                    // stream.
                    if (fs.Read(buf, 0, 5) != 5)
                    {
                        this.DisposeMuiXuiVesInfo();
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    data = ConvertEndian32(buf);
                    data2 = (int)(buf[4] >> 4);

                    if ((data == MPEG2_EXTENSION_START_CODE) && (data2 == MPEG2_SEQUENCE_DISPLAY_EXTENSION_START_CODE))
                    {
                        MPEG2SequenceDisplayExtension display_extension = new MPEG2SequenceDisplayExtension();

                        fs.Seek(-1, SeekOrigin.Current);
                        GetM2VSequenceDisplayExtension(fs, ref display_extension);

                        // Colour fields are copied only when the colour_description bit is 1.
                        this.m_colour_description = false;

                        if (display_extension.colour_description == (byte)1)
                        {
                            this.m_colour_description = true;
                            this.m_color_primaries = display_extension.colour_primaries;
                            this.m_transfer_characteristics = display_extension.transfer_characteristics;
                            this.m_matrix_cofficients = display_extension.matrix_coefficients;
                        }

                        this.m_display_horizontalSize = display_extension.display_horizontal_size;
                        this.m_display_verticalSize = display_extension.display_vertical_size;

                        this.m_existDisplayExtension = true;
                    }

                    // 字幕挿入可能フラグ取得
                    GetCCInfo();

                    // データ開始時刻取得
                    GetDataStartTime(fs);
                    // Order matters: the start time comes from the stream before GetDataEndTime
                    // adds a duration to it, and CheckInvaldStartTimeCode runs on the freshly read
                    // value.
                    CheckInvaldStartTimeCode();
                    // 総フレーム数取得
                    this.m_numOfFrames = GetTotalFrames(esFile + ".mui");

                    // データ終了時刻取得
                    if (GetDataEndTime(esFile + ".mui") != 0)
                    {
                        // A nonzero return from GetDataEndTime, such as for an unsupported video
                        // type or missing index data, fails the whole read.
                        this.DisposeMuiXuiVesInfo();
                        return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    }

                    //変換ミスを防ぐために取得し直し
                    if (CheckInvaldEndTimeCode())
                    {
                        // When CheckInvaldEndTimeCode returns true, the end time is computed a
                        // second time, and a failure then also fails the read.
                        if (GetDataEndTime(esFile + ".mui") != 0)
                        {
                            this.DisposeMuiXuiVesInfo();
                            return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                        }
                    }

                    result = 0;
                }
                else
                {
                    // If no sequence extension directly follows the header, the file is a format
                    // error.
                    dataFile.Close();
                    this.DisposeMuiXuiVesInfo();
                    return new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                }

                // フレームレートコードとバーティカルサイズからビデオフォーマットコードを get する
                this.m_videoFormatCode = GetVideoFormat(this.m_frameRateCode, this.m_verticalSize,
                    this.m_progressiveSequence);
            }
            catch (FileNotFoundException)
            {
                this.DisposeMuiXuiVesInfo();
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }
            catch (IOException)
            {
                this.DisposeMuiXuiVesInfo();
                return new AuthAppResult(AuthAppResultCode.ESFileReadError);
            }
            catch (Exception)
            {
                this.DisposeMuiXuiVesInfo();
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            finally
            {
                // Runs on every exit, so the index is released even on success, and the error
                // paths that already disposed it do so twice.
                this.DisposeMuiXuiVesInfo();
                if (dataFile != null)
                {
                    dataFile.Close();
                }
            }

            // Reaching this line means the try block finished through the sequence extension
            // branch, which set result to 0.
            return (result == 0) ? (new AuthAppResult(AuthAppResultCode.Success))
                : ((result == -1) ? new AuthAppResult(AuthAppResultCode.Error)
                : new AuthAppResult(AuthAppResultCode.Error));
        }



        /// <summary>
        /// M2Vシーケンスエクステンションの情報を取得する
        /// </summary>
        /// <vers>1.00</vers>
        /// <param name="fs">[in:] ファイルストリーム</param>
        /// <returns></returns>
        private int GetM2VSequenceExtension(FileStream fs, ref MPEG2SequenceExtension extension)
        {
            // データ領域
            byte[] buf = new byte[128];

            // 拡張エリア情報
            fs.Read(buf, 0, 6);
            // Reads six bytes starting at the identifier nibble and takes the fields in stream
            // order: 4-bit identifier, 8-bit profile/level, progressive bit, 2-bit chroma format,
            // two 2-bit size extensions, a 12-bit bit rate extension read as 6 + 6 bits, a marker
            // bit, an 8-bit VBV extension and the low-delay bit. Profile/level and progressive are
            // stored on this object as well. It returns 0 in every case.
            BufferBitsReader bitsReader = new BufferBitsReader(buf, 0);
            bitsReader.GetBits(4); // IDENTIFIER
            // プロファイルとレベルの設定
            m_profileAndLevel = (byte)bitsReader.GetBits(8);
            // プログレッシブシーケンスの設定
            m_progressiveSequence = bitsReader.GetBits(1) == 1 ? true : false;
            // クロマフォーマット情報
            extension.ChromaFormat = bitsReader.GetBits(2);
            // フレームサイズ情報(水平方向)
            extension.HorizontalSizeExtension = (byte)bitsReader.GetBits(2);
            // フレームサイズ情報(垂直方向)
            extension.VerticalSizeExtension = (byte)bitsReader.GetBits(2);
            // ビットレート情報
            extension.BitRateExtension = (bitsReader.GetBits(6) << 6);
            // Example: upper six bits 1 and lower six bits 2 give (1 << 6) + 2 = 66.
            extension.BitRateExtension += bitsReader.GetBits(6);
            bitsReader.GetBits(1); // Marker Bit
            // VBVバッファサイズ
            extension.VBVBufferSizeExtension = bitsReader.GetBits(8);
            // LOW DELAY情報
            extension.LowDelay = (byte)bitsReader.GetBits(1);

            extension.ProfileAndLevel = m_profileAndLevel;
            extension.ProgressiveSequence = Convert.ToByte(m_progressiveSequence);

            return 0;
        }

        /// <summary>
        /// M2Vシーケンスディスプレイ拡張の情報を取得する
        /// </summary>
        /// <vers>1.00</vers>
        /// <param name="fs">[in:] ファイルストリーム</param>
        /// <returns></returns>
        private int GetM2VSequenceDisplayExtension(FileStream fs, ref MPEG2SequenceDisplayExtension display_extension)
        {
            // データ領域
            byte[] buf = new byte[128];

            // 拡張エリア情報
            fs.Read(buf, 0, 8);
            // Reads eight bytes from the identifier nibble: a 3-bit video format, the colour
            // description bit, three optional 8-bit colour fields, then 14-bit display width and
            // height separated by a marker bit. Without colour data the sizes follow at once, 24
            // bits earlier.
            BufferBitsReader bitsReader = new BufferBitsReader(buf, 0);
            bitsReader.GetBits(4); // IDENTIFIER
            // ビデオフォーマット情報
            display_extension.video_format = (byte)bitsReader.GetBits(3);
            // カラー情報
            display_extension.colour_description = (byte)bitsReader.GetBits(1);
            if (display_extension.colour_description == (byte)1)
            {
                display_extension.colour_primaries = (byte)bitsReader.GetBits(8);
                display_extension.transfer_characteristics = (byte)bitsReader.GetBits(8);
                display_extension.matrix_coefficients = (byte)bitsReader.GetBits(8);
            }

            // ディスプレイ係数 (水平)
            display_extension.display_horizontal_size = (bitsReader.GetBits(6) << 8);
            // Example: upper six bits 2 and lower eight bits 208 give (2 << 8) + 208 = 720.
            display_extension.display_horizontal_size += bitsReader.GetBits(8);
            bitsReader.GetBits(1); // Marker Bit
            // ディスプレイ係数 (垂直)
            display_extension.display_vertical_size = (bitsReader.GetBits(6) << 8);
            display_extension.display_vertical_size += bitsReader.GetBits(8);

            return 0;
        }

        /// <summary>
        /// MPEG2データ開始時刻を取得する
        /// </summary>
        /// <vers>1.00</vers>
        /// <param name="fs">[in:] ファイルストリーム</param>
        /// <returns></returns>
        private int GetDataStartTime(FileStream fs)
        {
            // Scans the file from byte 0 in 128 KiB chunks for the byte pattern 00 00 01 B8. It
            // decodes the time code from the four bytes after the first match into m_dataStartTime
            // and m_isDropFrame. If nothing matches or a read throws, the fields are left
            // unchanged, and 0 is returned either way.
            try
            {
                // データ領域
                const int HEAD_COUNT = 1 * 1024 * 128;
                byte[] buf = new byte[HEAD_COUNT];

                // データ開始時刻取得
                fs.Seek(0, SeekOrigin.Begin);
                int i;
                int bytesRead;
                do
                {
                    bytesRead = fs.Read(buf, 0, HEAD_COUNT);
                    if (bytesRead > 0)
                    {
                        for (i = 0; i < HEAD_COUNT - 3; i++)
                        {
                            // With local headers, each 00 00 01 E0 pattern and the 512 bytes
                            // starting there are skipped. i becomes i + 512 - 1, and the loop's
                            // increment brings it to i + 512.
                            if (this.LocalHeader)
                            {
                                if (buf[i] == 0x00 && buf[i + 1] == 0x00 && buf[i + 2] == 0x01 && buf[i + 3] == 0xE0)
                                {
                                    //ループの際に次のループがあるので1つ戻す
                                    i = i + MONACO_STREAM_HEADER_LENGTH;
                                    i--;
                                    continue;
                                }
                            }

                            if (buf[i] == 0 && buf[i + 1] == 0 && buf[i + 2] == 1 && buf[i + 3] == 0xB8)
                            {
                                if ((i + 7) > HEAD_COUNT)
                                {
                                    break;
                                }
                                // The drop flag is bit 7 of the first byte, followed by 5 bits of
                                // hours and 6 of minutes; after a skipped marker bit come 6 bits
                                // of seconds and 6 of frames. Example: bytes 04 28 62 00 give
                                // 01:02:03 frame 4, non-drop.
                                m_isDropFrame = ((buf[i + 4] >> 7) == 1 ? true : false);
                                m_dataStartTime.Hours = (int)((uint)(buf[i + 4] >> 2) & 0x1F);
                                m_dataStartTime.Minutes = (int)((uint)(((buf[i + 4] & 0x03) << 4) + ((buf[i + 5] >> 4) & 0x0F)));
                                m_dataStartTime.Seconds = (int)(((buf[i + 5] & 0x07) << 3) + (buf[i + 6] >> 5));
                                m_dataStartTime.Frames = (int)(((buf[i + 6] & 0x1F) << 1) + (buf[i + 7] >> 7));
                                return 0;
                            }
                        }

                        // Stepping back three bytes makes the next chunk rescan the last three
                        // bytes, so a pattern split across two reads is still found. The loop ends
                        // once a read returns less than a full chunk.
                        fs.Seek(-3, SeekOrigin.Current);    //ファイルとファイルの間で時刻情報が途切れることがあるので補完する
                    }
                } while (bytesRead == HEAD_COUNT);
            }
            catch (Exception)
            {
            }

            return 0;
        }

        /// <summary>
        /// 総フレーム数を取得する
        /// </summary>
        /// <vers>1.00</vers>
        /// <param name="muiFilePath">[in:] MUIファイルパス</param>
        /// <returns></returns>
        private int GetTotalFrames(string muiFilePath)
        {
            // The count comes from the index loaded through GetMuiXuiVesInfo for FilePath, and is
            // -1 when no index is available.
            int numOfFrames = 0;

            MuiXuiVesInfo muiXuiVesInfo = this.GetMuiXuiVesInfo(this.FilePath);

            if(muiXuiVesInfo == null)
            {
                return -1;
            }

            numOfFrames = muiXuiVesInfo.GetFrameCount();

            return numOfFrames;
        }

        /// <summary>
        /// 字幕の挿入情報を取得する
        /// </summary>
        private void GetCCInfo()
        {
            // Sets ClosedCaptionInsertFlag from the closed-caption result of the index loaded for
            // FilePath.
            MuiXuiVesInfo muiXuiVesInfo = this.GetMuiXuiVesInfo(this.FilePath);
            this.ClosedCaptionInsertFlag = muiXuiVesInfo.IsClosedCaption();
        }

        /// <summary>
        /// MPEG2データ終了時刻を取得する
        /// </summary>
        /// <vers>1.00</vers>
        /// <param name="muiFilePath">[in:] MUIファイルパス</param>
        /// <returns></returns>
        private int GetDataEndTime(string muiFilePath)
        {
            // タイムコードをフレーム数に変換する
            TCFrameMode frameMode = ConvertToTCFrameMode(this.FrameRateCode, false, false);
            // The end time is the start time plus a duration, both as PTS clock values, converted
            // back to a time code. Movies use Duration; slide shows use the last unit's PTS minus
            // unit 1's PTS. Any other type, or missing index data, returns -1 and leaves
            // m_dataEndTime unchanged.
            ulong dataStartTime = TimeConverter.TimeCodeToPTS(this.DataStartTime, frameMode, this.m_isDropFrame);

            ulong duration = 0;
            ConvertTime endTImeCalc = null;

            if (this.VideoType == VideoType.VideoType_Movie)
            {
                duration = this.Duration;
            }
            else if (this.VideoType == VideoType.VideoType_TimebaseSlideShow
                || this.VideoType == VideoType.VideoType_BrowsableSlideShow)
            {
                MuiXuiVesInfo muiXuiVesInfo = this.GetMuiXuiVesInfo(this.FilePath);

                if (muiXuiVesInfo == null)
                {
                    return -1;
                }

                UnitInfo endUnitInfo, startUnitInfo;
                endUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(muiXuiVesInfo.GetAccessUnitNum() - 1);
                if (endUnitInfo == null)
                {
                    return -1;
                }

                startUnitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(1);
                if (startUnitInfo == null)
                {
                    return -1;
                }

                // Unit 1 serves as the time origin. The difference is rebuilt from whole hours,
                // minutes, seconds and frames before use, and a result of zero frames returns -1.
                endUnitInfo.PTS -= startUnitInfo.PTS;

                ConvertTime tImeCalc = new ConvertTime(frameMode);
                tImeCalc.PTS = (ulong)endUnitInfo.PTS;

                endTImeCalc = new ConvertTime(tImeCalc.Hour, tImeCalc.Minute, tImeCalc.Second, tImeCalc.Frame, frameMode);
                if (endTImeCalc.TotalFrame == 0)
                {
                    return -1;
                }

                duration = endTImeCalc.PTSClock;
            }
            else
            {
                return -1;
            }

            // データ終了時刻の計算とデータ領域への格納
            ulong timeCode = dataStartTime + duration;
            // Example: a start of 01:00:00:00 plus a ten-second duration gives 01:00:10:00, using
            // the same frame mode and drop flag as the start time.
            TimeCode code = TimeConverter.PTSToTimeCode(timeCode, frameMode, this.m_isDropFrame);
            this.m_dataEndTime.Hours = code.Hours;
            this.m_dataEndTime.Minutes = code.Minutes;
            this.m_dataEndTime.Seconds = code.Seconds;
            this.m_dataEndTime.Frames = code.Frames;

            return 0;
        }

        /// <summary>
        /// ビデオフレームレートコードからフレームモードへの変換
        /// </summary>
        /// <vers>1.00</vers>
        /// <param name="frameRate">[in:] ビデオフレームレートコード</param>
        /// <param name="bActual">[in:] フラグ</param>
        /// <param name="isDrop">[in:] ドロップフレームフラグ</param>
        /// <returns></returns>
        private TCFrameMode ConvertToTCFrameMode(VideoFrameRate frameRate, bool bActual, bool isDrop)
        {
            // bActual selects the _Actual variants where they exist, and isDrop chooses DF over
            // NDF only for 29.97 and 59.94. Example: Rate_29_97 with bActual false and isDrop true
            // gives TC_Rate_29_97DF. Every caller in this class passes false for both, so 29.97
            // and 59.94 map to NDF. Rates not listed give TC_Rate_Unknown.
            TCFrameMode tcFrameMode;

            if (VideoFrameRate.Rate_23_97 == frameRate)
                if (bActual)
                    tcFrameMode = TCFrameMode.TC_Rate_23_976_Actual;
                else
                    tcFrameMode = TCFrameMode.TC_Rate_23_976;
            else if (VideoFrameRate.Rate_24_00 == frameRate)
                tcFrameMode = TCFrameMode.TC_Rate_24;
            else if (VideoFrameRate.Rate_25_00 == frameRate)
                tcFrameMode = TCFrameMode.TC_Rate_25;
            else if (VideoFrameRate.Rate_29_97 == frameRate)
                if (bActual)
                    tcFrameMode = TCFrameMode.TC_Rate_29_97_Actual;
                else if (isDrop)
                    tcFrameMode = TCFrameMode.TC_Rate_29_97DF;
                else
                    tcFrameMode = TCFrameMode.TC_Rate_29_97NDF;
            else if (VideoFrameRate.Rate_50_00 == frameRate)
                tcFrameMode = TCFrameMode.TC_Rate_50;
            else if (VideoFrameRate.Rate_59_94 == frameRate)
                if (bActual)
                    tcFrameMode = TCFrameMode.TC_Rate_59_94_Actual;
                else if (isDrop)
                    tcFrameMode = TCFrameMode.TC_Rate_59_94DF; // 59.94 off は存在しない！！
                else
                    tcFrameMode = TCFrameMode.TC_Rate_59_94NDF;
            else
                tcFrameMode = TCFrameMode.TC_Rate_Unknown;

            return tcFrameMode;
        }

        /// <summary>
        /// Browsable Slide SHow の場合の表示時間を取得する
        /// </summary>
        public override ArrayList GetBrowsingUnitInfo()
        {
            // Virtual の場合はこのメタドゥを呼び出す前に処理されているはず
            if (this.IsVirtual
                || this.VideoType != VideoType.VideoType_BrowsableSlideShow)
            {
                // Only a non-virtual browsable slide show produces a list; every other asset gets
                // null.
                return null;
            }

            ArrayList displayTimeArray = new ArrayList();
            
            try
            {
                MuiXuiVesInfo muiXuiVesInfo = this.GetMuiXuiVesInfo(this.FilePath);

                if (muiXuiVesInfo == null)
                {
                    return null;
                }

                // Unit 1 is the time origin, the same as in GetDataEndTime.
                UnitInfo unitInfo = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(1);

                if (unitInfo == null)
                {
                    DisposeMuiXuiVesInfo();
                    return null;
                }

                // タイムコードをフレーム数に変換する
                TCFrameMode frameMode = ConvertToTCFrameMode(this.FrameRateCode, false, false);
                ulong defaultStartTime = TimeConverter.TimeCodeToPTS(this.DataStartTime, frameMode, this.m_isDropFrame);

                bool isFound = false;

                int allUnitCount = muiXuiVesInfo.GetAccessUnitNum();

                for (int pos = 0; pos < allUnitCount; pos++)
                {
                    UnitInfo info = muiXuiVesInfo.GetMUIUnitInfoFromUnitNo(pos);

                    if (info == null)
                    {
                        DisposeMuiXuiVesInfo();
                        return null;
                    }

                    if (MuiXuiVesInfo.Frametype.FR_I == info.FrameType)
                    {
                        if (!isFound)
                        {
                            info.PTS -= unitInfo.PTS;

                            ConvertTime tImeCalc = new ConvertTime(frameMode);

                            tImeCalc.PTS = (ulong)info.PTS;

                            ConvertTime calc = new ConvertTime(tImeCalc.Hour, tImeCalc.Minute, tImeCalc.Second, tImeCalc.Frame, frameMode);

                            calc.PTSClock += defaultStartTime; // 開始位置が 0 以外の動画に対応する

                            displayTimeArray.Add(calc.PTSClock);

                            isFound = true;
                        }
                    }

                    //画像時間の表示及びダミードの区切りがあるか検索
                    if (info.SequenceEndCode == true)
                    {
                        if (!isFound)
                        {
                            // PES 未対応
                            this.DisposeMuiXuiVesInfo();
                            return null;
                        }
                        else
                        {
                            // 次フレームのみを参照する
                            isFound = false;
                        }
                    }
                }

                DisposeMuiXuiVesInfo();
            }
            catch (Exception)
            {
                // Exceptions give null without releasing the index.
                return null;
            }
            return displayTimeArray;
        }

        /// <summary>
        /// VESファイルからビデオタイプを取得する
        /// </summary>
        /// <param name="vesFilePath">VESファイルパス</param>
        /// <param name="videoType">ビデオタイプ</param>
        private void GetVideoType(string vesFilePath, ref VideoType videoType)
        {
            // Maps the video type reported by the index for FilePath onto VideoType. A missing
            // index or any other value gives VideoType_Unknown, and the index is released only
            // when it was loaded.
            MuiXuiVesInfo muiXuiVesInfo = this.GetMuiXuiVesInfo(this.FilePath);
            if (muiXuiVesInfo == null)
            {
                videoType = VideoType.VideoType_Unknown;
                return;
            }

            MuiXuiVesInfo.VesInfoVideoType vesInfoVideoType = muiXuiVesInfo.GetVideoType();

            if (MuiXuiVesInfo.VesInfoVideoType.Movie == vesInfoVideoType)
            {
                videoType = VideoType.VideoType_Movie;
            }
            else if (MuiXuiVesInfo.VesInfoVideoType.BrowsableSlideShow == vesInfoVideoType)
            {
                videoType = VideoType.VideoType_BrowsableSlideShow;
            }
            else if (MuiXuiVesInfo.VesInfoVideoType.TimebaseSlideShow == vesInfoVideoType)
            {
                videoType = VideoType.VideoType_TimebaseSlideShow;
            }
            else
            {
                videoType = VideoType.VideoType_Unknown;
            }

            this.DisposeMuiXuiVesInfo();
        }

        /// <summary>
        /// 指定PTSのESファイルパスを返す
        /// </summary>
        /// <param name="pts">PTS時間</param>
        /// <returns></returns>
        private string GetEsFilePathFromPts(ulong pts)
        {
            // Delegates to the index loaded for FilePath. Unlike most helpers here, this method
            // does not release the index afterwards.
            MuiXuiVesInfo muiXuiVesInfo = this.GetMuiXuiVesInfo(this.FilePath);

            return muiXuiVesInfo.GetEsFilePathFromPts(pts);
        }

        #region プロパティ
        /// <summary>
        /// プロファイルとレベルの設定
        /// </summary>
        /// <vers>1.00</vers>
        public byte ProfileAndLevel
        {
            get
            {
                return m_profileAndLevel;
            }
            set
            {
                m_profileAndLevel = value;
            }
        }

        /// <summary>
        /// プログレッシブシーケンスの設定
        /// </summary>
        /// <vers>1.00</vers>
        public bool ProgressiveSequence
        {
            get
            {
                return m_progressiveSequence;
            }
            set
            {
                m_progressiveSequence = value;
            }
        }

        /// <summary>
        /// VBVバッファサイズ
        /// </summary>
        /// <vers>1.00</vers>
        public int VBVBufferSize
        {
            get
            {
                return m_vbvBufferSize;
            }
            set
            {
                m_vbvBufferSize = value;
            }
        }

        /// <summary>
        /// ローカルヘッダ情報
        /// </summary>
        /// <vers>1.00</vers>
        public bool LocalHeader
        {
            // Set by GetM2VInfoFromESFile when the Monaco header is found; getThumbnail passes it
            // to the decoder as 1 or 0.
            get
            {
                return m_local_header;
            }
            set
            {
                m_local_header = value;
            }
        }

        /// <summary>
        /// LOW DELAY情報
        /// </summary>
        /// <vers>1.00</vers>
        public int LowDelay
        {
            get
            {
                return m_lowDelay;
            }
        }

        /// <summary>
        /// シーケンスディスプレイ拡張ブロック有無
        /// </summary>
        /// <vers>1.00</vers>
        public bool ExistDisplayExtension
        {
            get
            {
                return m_existDisplayExtension;
            }
        }

        /// <summary>
        /// ディスプレイ係数 (水平)
        /// </summary>
        /// <vers>1.00</vers>
        public int DisplayHorizontalSize
        {
            // Holds 0 until a display extension has been parsed, so ExistDisplayExtension should
            // be checked first.
            get
            {
                return m_display_horizontalSize;
            }
        }

        /// <summary>
        /// ディスプレイ係数 (垂直)
        /// </summary>
        /// <vers>1.00</vers>
        public int DisplayVerticalSize
        {
            get
            {
                return m_display_verticalSize;
            }
        }

        /// <summary>
        /// カラー情報フラグ
        /// </summary>
        /// <vers>1.00</vers>
        public bool ColourDescription
        {
            get
            {
                return m_colour_description;
            }
        }
        /// <summary>
        /// RGB色空間情報
        /// </summary>
        /// <vers>1.00</vers>
        public byte ColorPrimaries
        {
            // Holds a value taken from the stream only when ColourDescription is true.
            get
            {
                return m_color_primaries;
            }
        }
        /// <summary>
        /// 色伝達情報
        /// </summary>
        /// <vers>1.00</vers>
        public byte TransferCharacteristics
        {
            get
            {
                return m_transfer_characteristics;
            }
        }
        /// <summary>
        /// 輝度信号、色差信号の色空間を得るのに使われる
        /// </summary>
        /// <vers>1.00</vers>
        public byte MatrixCofficients
        {
            get
            {
                return m_matrix_cofficients;
            }
        }
        #endregion
    }
    #endregion
}
