using System;
using System.Collections;
using System.IO;
using System.Drawing;
using QuareTor.Common;
using QuareTor.Resource;
using QuareTor.Library;
using QuareTor.Library.AVCDecode;
using QuareTor.Library.Mui;
using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using MUI;

namespace QuareTor.Objects.Asset
{
    /// <remarks>
    /// ストリームからMPEG4 AVCの加工に関する情報項目の抽出を行う
    /// </remarks>
    [Serializable]
    public class VideoMPEG4AVC : VideoAsset
    {
        #region MPEG4-AVCファイル独自定義の数値格納用の列挙体

        /// <summary>
        /// AVC NAL Unit Type番号定義
        /// </summary>
        protected enum EnumNalUnitType
        {
            /// <summary>
            /// Values equal the five-bit nal_unit_type that ReadNalUnit and IsContainEndOfSequence
            /// take from the NAL header byte with &amp; 0x1F. GetAVCInfoFromESFile and
            /// DecodeRBSPBuf switch on them: SPS, PPS and SEI get a payload buffer, AccessUnit
            /// moves the offset, and the rest end or fail the header search.
            /// </summary>
            Unspecified = 0,
            NonIDRSlice = 1,
            ASlice = 2,
            BSlice = 3,
            CSlice = 4,
            IDRSlice = 5,
            SEI = 6,
            SPS = 7,
            PPS = 8,
            AccessUnit = 9,
            EndOfSeq = 10,
            EndOfStream = 11,
            FillerData = 12
        }

        #endregion MPEG4-AVCファイル独自定義の数値格納用の列挙体

        #region 定数

        protected const string CONST_MUI_FILE_EXTENSION = ".mui";

        //INFO: SPS、PPS、SEIそれぞれのバッファサイズそれぞれのバッファサイズ元のソースコード(ManagedStream.cppの[CONST_MAX_BUF_SIZE])の流用
        protected const int CONST_MAX_BUF_SIZE = 4096;

        #endregion  定数

        #region メンバ

        /// <summary>
        /// Starts as HighProfile until ReadSPSHeader replaces it from profile_idc. Values 66, 77,
        /// 88 and 100 map to named profiles and anything else becomes Unknown. Profile 100 also
        /// triggers the extra chroma and scaling fields in the SPS parse.
        /// </summary>
        protected MPEG4Profile m_profile = MPEG4Profile.HighProfile;

        /// <summary>
        /// MPEG4-AVC Levelコード
        /// </summary>
        protected MPEG4Level m_level;

        // video_format: フィールドだがフレームMBSモードか
        protected bool m_bFrameMbsOnlyFlag;

        /// <summary>
        /// LongGOP
        /// </summary>
        protected bool m_bLongGOP;

        /// <summary>
        /// UpdateEtcPram overwrites this from the MUI parameter "AVC_PullDownFlag": any string
        /// other than "0" sets it. The setter only stores the value.
        /// </summary>
        protected bool m_isContain3_2PullDown = false;

        // num_units_in_tick
        protected uint m_num_units_in_tick;

        // time_scale
        protected uint m_time_scale;

        // AVC video descriptor
        protected AVCVideoDescriptorStruct m_AVCVideoDescriptor;

        // AVC Ttming and HRD descriptor
        protected AVCTimingAndHRDDescriptorStruct m_AVCTimingAndHRDDescriptor;

        // pic_width_in_mbs_minus1
        protected ushort m_pic_width_in_mbs_minus1;

        // pic_height_in_map_units_minus1
        protected ushort m_pic_height_in_map_units_minus1;

        // aspect_ratio_idc
        protected ushort m_aspect_ratio_idc;

        // entropy_coding_mode_flag
        protected bool m_entropy_coding_mode_flag;

        // bit_rate_scale
        protected byte m_bit_rate_scale;

        // cpb_size_scale
        protected byte m_cpb_size_scale;

        // cpb_size
        protected ulong m_cpb_size;

        // nal_hrd_parameters_present_flag VBRの場合trueのはずです。
        protected bool m_nal_hrd_parameters_present_flag;

        // low_delay_hrd_flag
        protected bool m_low_delay_hrd_flag;

        // video_full_range_flag
        protected bool m_video_full_range_flag;

        // colour_description_present_flag
        protected bool m_colour_description_present_flag;

        // colour_primaries
        protected byte m_colour_primaries;

        // transfer_characteristics
        protected byte m_transfer_characteristics;

        // matrix_coefficients
        protected byte m_matrix_coefficients;

        // chroma_loc_info_present_flag
        protected bool m_chroma_loc_info_present_flag;

        // bit_rate_value_minus1
        protected uint m_bit_rate_value_minus1;

        // cpb_size_value_minus1
        protected uint m_cpb_size_value_minus1;

        // frame_crop_left_offset
        protected uint m_frame_crop_left_offset;

        // frame_crop_right_offset
        protected uint m_frame_crop_right_offset;

        // frame_crop_top_offset
        protected uint m_frame_crop_top_offset;

        // frame_crop_bottom_offset
        protected uint m_frame_crop_bottom_offset;

        // vui_parameters_present_flag
        protected bool m_vui_parameters_present_flag;

        // timing_info_present_flag
        protected bool m_timing_info_present_flag;

        // fixed_frame_rate_flag
        protected bool m_fixed_frame_rate_flag;

        // gaps_in_frame_num_value_allowed_flag
        protected bool m_gaps_in_frame_num_value_allowed_flag;

        // chroma_format_idc
        protected byte m_chroma_format_idc;

        // vcl_hrd_parameters_present_flag VBRの場合falseのはずです。
        protected bool m_vcl_hrd_parameters_present_flag;

        // cpb_removal_delay_length_minus1
        protected int m_cpb_removal_delay_length_minus1;

        // dpb_output_delay_length_minus1
        protected int m_dpb_output_delay_length_minus1;

        // pic_struct_present_flag
        protected byte m_pic_struct_present_flag;

        // max_dec_frame_buffering
        protected ulong m_max_dec_frame_buffering = 0;

        #endregion メンバ

        #region イベント定義

        /// <summary>
        /// ファイル読込中のアプリケーションに対する通知イベントを表すデリゲートです。
        /// </summary>
        public event ReadFileProgressHandler ReadFileProgress = null;

        /// <summary>
        /// ファイル読込処理中止処理に対してキャンセルの有無を公するイベントのデリゲートです。
        /// </summary>
        public event ReadFileCancelHandler ReadFileCansel = null;

        /// <summary>
        /// アプリケーションに対する処理結果ステータスを表すイベントのデリゲートです。
        /// </summary>
        public event ReadFileResultHandler ReadFileResult = null;

        #endregion イベント定義

        #region コンストラクタ

        /// <summary>
        /// 新しいインスタンスの生成です
        /// </summary>
        /// <param name="id">アセットID</param>
        /// <param name="name">アセット名</param>
        /// <param name="isVirtualAsset">仮想アセット有無</param>
        /// <param name="esFile">ESFile</param>
        public VideoMPEG4AVC(long id, string name, bool isVirtualAsset, string esFile)
            : base(id, name, CodingType.Video_MPEG4AVC, isVirtualAsset, esFile)
        {
        }

        #endregion コンストラクタ

        #region プロパティ

        /// <summary>
        /// 画像幅サイズ
        /// </summary>
        /// <remarks>
        /// aspectRatioCodeには影響をしない
        /// </remarks>
        public int HorizontalSize
        {
            get
            {
                return m_horizontalSize;
            }
            set
            {
                // Storing a width recomputes pic_width_in_mbs_minus1 and then aspect_ratio_idc.
                // UpdateAspectRatioIdc matches width, height and aspect code together, so when
                // width and height are set one after the other, only the idc from the second call
                // reflects the final pair.
                m_horizontalSize = value;
                UpdateMbsWidth();
                UpdateAspectRatioIdc();
            }
        }

        /// <summary>
        /// 画像高さサイズ
        /// </summary>
        /// <remarks>
        /// aspectRatioCodeには影響をしない
        /// </remarks>
        public int VerticalSize
        {
            get
            {
                return m_verticalSize;
            }
            set
            {
                // UpdateMbsHeight halves the macroblock rows when m_bFrameMbsOnlyFlag is false.
                // FrameMbsOnlyFlag's setter also calls UpdateMbsHeight, so the height fields end
                // up consistent whichever of the two is set last.
                m_verticalSize = value;
                UpdateMbsHeight();
                UpdateAspectRatioIdc();
            }
        }

        /// <summary>
        /// アスペクト比
        /// </summary>
        /// <remarks>
        /// horizontalSize、verticalSizeには影響をしない
        /// </remarks>
        public AspectRatio AspectRatioCode
        {
            get
            {
                return m_aspectRatioCode;
            }
            set
            {
                m_aspectRatioCode = value;
                // Changing only the aspect code re-runs the table lookup with the current width
                // and height. A combination missing from videoFormatList leaves aspect_ratio_idc
                // at 0.
                UpdateAspectRatioIdc();   // aspect_ratio_idc
            }
        }

        /// <summary>
        /// プロファイル
        /// </summary>
        public MPEG4Profile Profile
        {
            get
            {
                return m_profile;
            }
            set
            {
                // The setter changes nothing else. The next ReadSPSHeader call overwrites the
                // value from profile_idc.
                m_profile = value;
            }
        }

        /// <summary>
        /// レベル
        /// </summary>
        public MPEG4Level Level
        {
            get
            {
                return m_level;
            }
            set
            {
                m_level = value;
            }
        }

        /// <summary>
        /// フレームモードかどうか
        /// true : フレームモード
        /// false: フィールドモード
        /// </summary>
        public bool FrameMbsOnlyFlag
        {
            get
            {
                return m_bFrameMbsOnlyFlag;
            }
            set
            {
                // The height in map units depends on this flag: field coding counts rows of
                // macroblock pairs. For a 1080-line picture that gives 67 with the flag set and 33
                // without.
                m_bFrameMbsOnlyFlag = value;
                UpdateMbsHeight();
            }
        }

        /// <summary>
        /// LongGOP
        /// </summary>
        public bool LongGOP
        {
            get
            {
                return m_bLongGOP;
            }
            set
            {
                // UpdateEtcPram replaces this from the MUI parameter "AVC_have_long_GOP": any
                // value other than "0" means true.
                m_bLongGOP = value;
            }
        }

        /// <summary>
        /// VideoDescriptor
        /// </summary>
        public AVCVideoDescriptorStruct AVCVideoDescriptor
        {
            get
            {
                return m_AVCVideoDescriptor;
            }
            set
            {
                m_AVCVideoDescriptor = value;
            }
        }

        /// <summary>
        /// AVCTimingAndHRDDescriptor
        /// </summary>
        public AVCTimingAndHRDDescriptorStruct AVCTimingAndHRDDescriptor
        {
            get
            {
                return m_AVCTimingAndHRDDescriptor;
            }
            set
            {
                m_AVCTimingAndHRDDescriptor = value;
            }
        }

        /// <summary>
        /// New pull down
        /// </summary>
        public bool IsContain3_2PullDown
        {
            get
            {
                return m_isContain3_2PullDown;
            }
            set
            {
                m_isContain3_2PullDown = value;
            }
        }

        /// <summary>
        /// pic_width_in_mbs_minus1
        /// </summary>
        public ushort Pic_width_in_mbs_minus1
        {
            get
            {
                return m_pic_width_in_mbs_minus1;
            }
            set
            {
                // Writing this does not change HorizontalSize. The size is derived from it only
                // inside UpdateEtcPram: (value + 1) * 16 pixels.
                m_pic_width_in_mbs_minus1 = value;
            }
        }

        /// <summary>
        /// Pic_height_in_map_units_minus1
        /// </summary>
        public ushort Pic_height_in_map_units_minus1
        {
            get
            {
                return m_pic_height_in_map_units_minus1;
            }
            set
            {
                // UpdateEtcPram turns this into a line count: (value + 1) * 16 for frame coding,
                // or twice that for field coding, less the bottom crop.
                m_pic_height_in_map_units_minus1 = value;
            }
        }

        /// <summary>
        /// Aspect_ratio_idc
        /// </summary>
        public ushort Aspect_ratio_idc
        {
            get
            {
                return m_aspect_ratio_idc;
            }
            set
            {
                // UpdateEtcPram reads this to pick the aspect code: 2 and 3 give 4:3, and every
                // other value gives 16:9. ReadVUIHeader, and any later width, height or aspect
                // change, overwrite it.
                m_aspect_ratio_idc = value;
            }
        }

        /// <summary>
        /// CABACを有効か無効か
        /// エントロピー (Entropy) 符号化モードが true ならば文脈適応型2値算術符号(CABAC)モード，
        /// false ならば文脈適応型可変長符号(CAVLC)モードになります．
        /// 入力ビットストリームが main profile と high profile のみに従うことを示すことで，
        /// 少なくとも一方の要素は true にセットされます．
        /// </summary>
        public bool Entropy_coding_mode_flag
        {
            get
            {
                return m_entropy_coding_mode_flag;
            }
            set
            {
                // Set by ReadPPSHeader from the first bit after the two Exp-Golomb ids in the PPS.
                m_entropy_coding_mode_flag = value;
            }
        }

        /// <summary>
        /// Assumed for the purpose of interpreting the HRD of the bitrate value
        /// that is equal to ( bit_rate_value_minus1 [ SchedSelIdx ] + 1 ) *
        /// 2^( 6 + bit_rate_scale )
        /// SchedSelIdxはデコーダのバッファ内のフレーム数を有効にします
        /// </summary>
        public byte Bit_rate_scale
        {
            get
            {
                return m_bit_rate_scale;
            }
            set
            {
                // Stored by ReadHrdParametersHeader only on the pass that may update.
                // UpdateEtcPram computes bit rate = (bit_rate_value_minus1 + 1) * 2^(6 + scale).
                // For example, value 24999 and scale 4 give 25000 * 1024 = 25,600,000.
                m_bit_rate_scale = value;
            }
        }

        /// <summary>
        /// Used to specify the HRD buffer size
        /// </summary>
        public byte Cpb_size_scale
        {
            get
            {
                return m_cpb_size_scale;
            }
            set
            {
                // Paired with cpb_size_value_minus1 in UpdateEtcPram: cpb = (value + 1) * 2^(4 +
                // scale).
                m_cpb_size_scale = value;
            }
        }

        /// <summary>
        /// Cpb_size
        /// </summary>
        public ulong Cpb_size
        {
            get
            {
                return m_cpb_size;
            }
            set
            {
                // Holds the derived buffer size, not a raw syntax element. UpdateEtcPram
                // recomputes it on every read.
                m_cpb_size = value;
            }
        }

        /// <summary>
        /// NAL Hrd parameters
        /// </summary>
        public bool Nal_hrd_parameters_present_flag
        {
            get
            {
                // Read by ReadSEIHeader: when either HRD flag is set, it skips cpb_removal_delay
                // and dpb_output_delay before the picture-structure fields.
                return m_nal_hrd_parameters_present_flag;
            }
        }

        /// <summary>
        /// Low_delay_hrd_flag
        /// </summary>
        public bool Low_delay_hrd_flag
        {
            get
            {
                // Written only when NAL or VCL HRD parameters are present. Otherwise it keeps its
                // previous value.
                return m_low_delay_hrd_flag;
            }
        }

        /// <summary>
        /// Video full rage flag
        /// </summary>
        public bool Video_full_range_flag
        {
            get
            {
                // Updated only when the VUI has video_signal_type_present_flag set. Otherwise the
                // earlier value stays.
                return m_video_full_range_flag;
            }
        }

        /// <summary>
        /// Colour_description_present_flag
        /// </summary>
        public bool Colour_description_present_flag
        {
            get
            {
                return m_colour_description_present_flag;
            }
        }

        /// <summary>
        /// Colour prymaries
        /// </summary>
        public byte Colour_primaries
        {
            get
            {
                // The three colour bytes are written only when colour_description_present_flag is
                // set. Otherwise they keep earlier values.
                return m_colour_primaries;
            }
        }

        /// <summary>
        /// Transfer characteristics
        /// </summary>
        public byte Transfer_characteristics
        {
            get
            {
                return m_transfer_characteristics;
            }
        }

        /// <summary>
        /// Matrix coefficients
        /// </summary>
        public byte Matrix_coefficients
        {
            get
            {
                return m_matrix_coefficients;
            }
        }

        /// <summary>
        /// chroma_loc_info_present_flag
        /// </summary>
        public bool Chroma_loc_info_present_flag
        {
            get
            {
                return m_chroma_loc_info_present_flag;
            }
        }

        /// <summary>
        /// bit_rate_value_minus1
        /// </summary>
        public uint Bit_rate_value_minus1
        {
            get
            {
                // When cpb_cnt_minus1 is above 0, each schedule overwrites this, so the last
                // schedule's value remains. The value comes from the NAL HRD, or from the VCL HRD
                // when no NAL HRD exists.
                return m_bit_rate_value_minus1;
            }
        }

        /// <summary>
        /// cpb_size_value_minus1
        /// </summary>
        public uint Cpb_size_value_minus1
        {
            get
            {
                // Follows the same rule as bit_rate_value_minus1: last schedule, NAL HRD first,
                // VCL HRD only when NAL is absent.
                return m_cpb_size_value_minus1;
            }
        }

        /// <summary>
        /// frame_crop_left_offset
        /// </summary>
        public uint Frame_crop_left_offset
        {
            get
            {
                // The four crop offsets are zeroed when frame_cropping_flag is clear. Only the
                // bottom offset feeds the height computed in UpdateEtcPram.
                return m_frame_crop_left_offset;
            }
        }

        /// <summary>
        /// frame_crop_right_offset
        /// </summary>
        public uint Frame_crop_right_offset
        {
            get
            {
                return m_frame_crop_right_offset;
            }
        }

        /// <summary>
        /// frame_crop_top_offset
        /// </summary>
        public uint Frame_crop_top_offset
        {
            get
            {
                return m_frame_crop_top_offset;
            }
        }

        /// <summary>
        /// frame_crop_bottom_offset
        /// </summary>
        public uint Frame_crop_bottom_offset
        {
            get
            {
                return m_frame_crop_bottom_offset;
            }
        }

        /// <summary>
        /// vui_parameters_present_flag
        /// </summary>
        public bool Vui_parameters_present_flag
        {
            get
            {
                // When this is clear, none of the VUI-derived fields (timing, HRD, colour, aspect
                // ratio idc) are refreshed by the SPS parse.
                return m_vui_parameters_present_flag;
            }
        }

        /// <summary>
        /// timing_info_present_flag
        /// </summary>
        public bool Timing_info_present_flag
        {
            get
            {
                return m_timing_info_present_flag;
            }
        }

        /// <summary>
        /// fixed_frame_rate_flag
        /// </summary>
        public bool Fixed_frame_rate_flag
        {
            get
            {
                return m_fixed_frame_rate_flag;
            }
        }

        /// <summary>
        /// gaps_in_frame_num_value_allowed_flag
        /// </summary>
        public bool Gaps_in_frame_num_value_allowed_flag
        {
            get
            {
                // Taken from the single bit that follows max_num_ref_frames in the SPS.
                return m_gaps_in_frame_num_value_allowed_flag;
            }
        }

        /// <summary>
        /// chroma_format_idc
        /// </summary>
        public byte Chroma_format_idc
        {
            get
            {
                // Written only for profile_idc 100, 110, 122 or 144. For other profiles the field
                // keeps its previous value, which starts at 0.
                return m_chroma_format_idc;
            }
        }        

        /// <summary>
        /// max_dec_frame_buffering
        /// </summary>
        public ulong MaxDecFrameBuffering
        {
            get
            {
                // Holds a derived byte count, not the raw max_dec_frame_buffering: width in
                // macroblocks * frame height in macroblocks * 384 * max_dec_frame_buffering. It
                // stays 0 unless the VUI carries bitstream restriction data.
                return m_max_dec_frame_buffering;
            }
        }

        #endregion プロパティ

        #region メソッド

        //DEVNOTE: サムネール用画像のオブジェクト化
        private Bitmap GetThumbnail(TimeCode timecode)
        {

            // Decodes one frame at the given time code directly from m_filePath with AVCDecoder.
            // The decoder's frame rate is the numeric value of m_frameRateCode. A missing file, a
            // nonzero decoder result or any exception gives null instead of throwing.
            try
            {
                // 処理対象のES実体ファイルがない場合
                if (false == File.Exists(this.m_filePath))
                {
                    return null;
                }

                // サムネール格納用のオブジェクト
                WrapperBitmap wp = new WrapperBitmap();

                //　実体ファイルからサムネール画像の抽出
                AVCDecoder decoder = new AVCDecoder();

                // 原ファイルのフレームレートをそのまま適用した場合（23.976P等の設定）
                decoder.FrameRate = (int)m_frameRateCode;

                decoder.vesFilePath = m_filePath;

                // GetBitmap returns 0 on success and leaves the picture in wp.m_bitmap. Any other
                // return code is treated as failure.
                int iRet = decoder.GetBitmap(timecode, wp);
                decoder = null;

                //　上記によるサムネール画像の抽出が失敗をした場合
                if (0 != iRet)
                {
                    return null;
                }

                //　上記によるサムネール画像の抽出が成功をした場合、返戻用のオブジェクト配列に格納
                return wp.m_bitmap;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// ストリームからサムネールを抽出する
        /// </summary>
        /// <param name="pts">サムネール抽出位置情報</param>
        /// <returns>サムネールビットマップ情報</returns>
        protected override Bitmap getThumbnail(ulong pts)
        {
            // Turns a PTS into hours, minutes, seconds and frames in the time-code mode of the
            // stream's frame rate, then asks GetThumbnail for that frame. Every failure, including
            // an unmapped frame rate, returns null.
            try
            {
                //フレームレートの取得
                VideoFrameRate frameRate = m_frameRateCode;
            Bitmap retBmp = null;

            // StartPtsToMuiPts adjusts the PTS before the ConvertTime object splits it into
            // time-code fields under the chosen frame mode.
            ConvertTime tc = new ConvertTime(ConvFrameRateToTCFrameMode(frameRate));
            tc.PTSClock = StartPtsToMuiPts(pts);

            //サムネール取得
            TimeCode timecode = new TimeCode();
            // Convert.ToByte throws OverflowException above 255. The surrounding catch turns that
            // into a null thumbnail.
            timecode.Hours = System.Convert.ToByte(tc.Hour);
            timecode.Minutes = System.Convert.ToByte(tc.Minute);
            timecode.Seconds = System.Convert.ToByte(tc.Second);
            timecode.Frames = System.Convert.ToByte(tc.Frame);
            
			retBmp = GetThumbnail(timecode);
			if(null == retBmp)
			{
				return null;
			}
            return retBmp;

            }
            catch
            {
                return null;
            }
        }


        //DEVNOTE: VideoFrameRate から QuareTor.Library.TCFrameMode への変換
        protected TCFrameMode ConvFrameRateToTCFrameMode(VideoFrameRate frameRate)
        {
            // The table is indexed by the integer value of VideoFrameRate, so its order must
            // follow that enum's numbering. Index 0 maps to TC_Rate_Unknown. A rate value of 9 or
            // more, or a negative one such as -1, throws IndexOutOfRangeException, which
            // getThumbnail's catch absorbs.
            int[] frameTable = new int[9] 
                                   {
                                       //兼用
                                       (int)TCFrameMode.TC_Rate_Unknown,   //No Setting

                                       //　一般的に あるフレームレートが 整数で丸められたフレームレートが適用されている と
                                       //　実際 視聴が行われる時に使われるフレームレート（再生される速さ）も 同じだと
                                       //　勘違いをされやすいので 敢えて全てを仕様書等に書かれているフレームレートの数値通り記載


                                       //For NTSC
                                       (int)TCFrameMode.TC_Rate_23_976,  //23.976
                                       (int)TCFrameMode.TC_Rate_24,  //24
                                       (int)TCFrameMode.TC_Rate_25,  //25 
                                       (int)TCFrameMode.TC_Rate_29_97,  //29.97    
                                       (int)TCFrameMode.TC_Rate_50,  //49.95(※50 -> Fixed 49.95 ※50P, 50i 共に well known 49.95に正式) ※HDV

                                       //For PAL
                                       (int)TCFrameMode.TC_Rate_50,   //50
                                       (int)TCFrameMode.TC_Rate_59_94,   //59.94(※60 -> Fixed 59.94 ※60P, 60i 共に well known 59.94に正式)
                                       (int)TCFrameMode.TC_Rate_120   //119.88(※120 -> Fixed 119.88 ※120P, 120i 共に well known 119.88に正式)  ※HDV
                                   };

            return (TCFrameMode)frameTable[(int)frameRate];
        }

        //DEVNOTE: VideoFrameRate から QuareTor.Library.TCFrameMode への変換
        private TCFrameMode ConvertToTCFrameMode(VideoFrameRate frameRate, bool bActual, bool isDrop)
        {
            bActual = false;
            // Maps each supported rate to a time-code mode by comparison. For 29.97 and 59.94,
            // isDrop picks the drop-frame variant; 24, 25 and 50 have one mode each; any other
            // rate yields TC_Rate_Unknown. Every call in this file passes false for isDrop.
            TCFrameMode tcFrameMode;

            //フレームレートの取得
            if (VideoFrameRate.Rate_23_97 == frameRate)
            {
                if (bActual)
                {
                    tcFrameMode = TCFrameMode.TC_Rate_23_976_Actual;
                }
                else
                {
                    tcFrameMode = TCFrameMode.TC_Rate_23_976;
                }
            }
            else if (VideoFrameRate.Rate_24_00 == frameRate)
            {
                tcFrameMode = TCFrameMode.TC_Rate_24;
            }
            else if (VideoFrameRate.Rate_25_00 == frameRate)
            {
                tcFrameMode = TCFrameMode.TC_Rate_25;
            }
            else if (VideoFrameRate.Rate_29_97 == frameRate)
            {
                if (bActual)
                {
                    tcFrameMode = TCFrameMode.TC_Rate_29_97_Actual;
                }
                else if (isDrop)
                {
                    tcFrameMode = TCFrameMode.TC_Rate_29_97DF;
                }
                else
                {
                    tcFrameMode = TCFrameMode.TC_Rate_29_97;
                }
            }
            else if (VideoFrameRate.Rate_50_00 == frameRate)
            {
                tcFrameMode = TCFrameMode.TC_Rate_50;
            }
            else if (VideoFrameRate.Rate_59_94 == frameRate)
            {
                if (bActual)
                {
                    tcFrameMode = TCFrameMode.TC_Rate_59_94_Actual;
                }
                else if (isDrop)
                {
                    tcFrameMode = TCFrameMode.TC_Rate_59_94DF;
                }
                else
                {
                    tcFrameMode = TCFrameMode.TC_Rate_59_94;
                }
            }
            else
            {
                tcFrameMode = TCFrameMode.TC_Rate_Unknown;
            }
            return tcFrameMode;
        }

        /// <summary>
        /// ファイルからビットレートを取得する
        /// </summary>
        public void ReadFile()
        {
            // The result starts as Success and is changed only on the missing-file path. Otherwise
            // the overload below produces the outcome and raises the events.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // A missing file is reported through ReadFileResult too, which closes the read's
            // progress dialog.
            if (false == File.Exists(this.FilePath))
            {
                result.Code = AuthAppResultCode.FileNotFound;
                ReadFileResult(result);
                return ;
            }

            // The overload's return value is discarded here; callers of this form learn the
            // outcome only through ReadFileResult.
            ReadFile(FilePath);            
        }

        /// <summary>
        /// 外部インターフェイス
        /// ファイルからビットレートを取得する
        /// \note INFO: MPEG4VideoAssetのReadFileではESソースの直接参照。AVCではMUIファイルを介し
        /// MUI記されたソースパスよりESソースを見つけ、参照します
        /// </summary>
        /// <param name="vesFilePath">ファイルパス</param>
        /// <returns>処理結果</returns>
        public override AuthAppResult ReadFile(string vesFilePath)
        {
            // The base class validates the path first, and its failure is returned without raising
            // ReadFileResult.
            AuthAppResult result = base.ReadFile(vesFilePath);

            if (result.Code != AuthAppResultCode.Success)
            {
                return result;
            }


            ArrayList esFilePathList = new ArrayList();
            VideoType vt = VideoType.VideoType_Unknown;
           // GetVesInfo fills the ES file list and the video type for the given path. Both are
           // checked before anything is stored on the asset.
           GetVesInfo(vesFilePath, ref esFilePathList, ref vt);

           // An unrecognised video type is reported as FileNotFound, both through the event and in
           // the returned result.
           if (VideoType.VideoType_Unknown == vt)
           {
               result = new AuthAppResult(AuthAppResultCode.FileNotFound);
               ReadFileResult(result);
               return result;
           }

           VideoType = vt;

           // VideoType is already stored at this point, so an empty ES list still leaves the asset
           // with the detected type.
           if (0 == esFilePathList.Count)
           {
               result = new AuthAppResult(AuthAppResultCode.FileNotFound);
               ReadFileResult(result);
               return result;
           }

           EsFilePathList = esFilePathList;

           // Several ES files only raise MultiEsFlag. The header parse below reads the first file
           // alone.
           if (1 < esFilePathList.Count)
           {
               this.MultiEsFlag = true;
           }
    

            // 解析を行う(1つ目のESファイルのみ)
            result = GetAVCInfoFromESFile(esFilePathList[0].ToString());

            // Only failures are raised here. The success event is raised inside
            // GetAVCInfoFromESFile once UpdateEtcPram returns 0, so a successful read fires
            // ReadFileResult once.
            if (false == result.IsResultSuccess)
            {
                ReadFileResult(result);
            }

            return result;
        }

        /// <summary>
        /// ESファイルからMPEG4 AVC情報取得
        /// </summary>
        /// <param name="esFile">ESファイルパス</param>
        /// <returns>処理結果</returns>
        private AuthAppResult GetAVCInfoFromESFile(string esFile)
        {
            // 返値
            int ret;
            // 出力パケットタイプ
            FileStream fikDat = null;

            BinaryReader br;
            // Opens the ES file and loops over NAL units until an SPS, a PPS and a picture-timing
            // SEI have set their flags. A non-header unit after SPS and PPS also sets the SEI
            // flag. Once the file is closed, UpdateEtcPram derives the remaining values. Read or
            // parse failures give ESFileReadError, and exceptions give Error.
            try
            {
                fikDat = new FileStream(esFile, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fikDat);
                    try
                    {

                        // The three flags are the loop's exit condition; the loop repeats while
                        // any of them is false.
                        bool bSPSHeader = false;
                        bool bPPSHeader = false;
                        bool bSEIHeader = false;

				        // File position where the next start-code search begins. The header cases
				        // move it past the bytes each parser consumed.
				        int offset = 0;

                        int nalType = 0;
                        int bufOffset = 0;

                        byte[] nalBuff = null;

                        int readSize = 0;
                        int navType;

                        do
                        {
					        // ReadNalUnit returns the NAL type and the file position just after
					        // the one-byte NAL header. A nonzero result means the file ended
					        // before another start code.
					        ret = ReadNalUnit(br, offset, ref nalType, ref bufOffset);
					        if(0 != ret)  
					        {
						        return new AuthAppResult(AuthAppResultCode.ESFileReadError);
					        }


                            navType = nalType;
                            // Only SPS, PPS and SEI payloads are loaded. DecodeRBSPBuf reads a
                            // fixed window from bufOffset with emulation-prevention bytes removed,
                            // so nalBuff begins at the first payload byte.
                            switch (navType)
                            {
                                case (int)EnumNalUnitType.SPS:
					            case (int)EnumNalUnitType.PPS:
                                case (int)EnumNalUnitType.SEI:
						            ret = DecodeRBSPBuf(br, bufOffset, nalType, out nalBuff);
						            if(0 != ret)  
						            {
							            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }

						            break;
                            }

							
						            navType = nalType;
						            switch(navType)
						            {
						            case (int)EnumNalUnitType.AccessUnit:
							            offset += bufOffset;
										break;
                                    case (int)EnumNalUnitType.SPS:
						            // An SPS after a PPS has been parsed is rejected. Together
						            // with the PPS check below, this requires the first parameter
						            // sets in the file to appear in the order SPS, then PPS.
						            if( bPPSHeader )
                                    {
							            return  new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }
						            ret = ReadSPSHeader(nalBuff, ref readSize);
						            if(0 != ret)  
						            {
							            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }

						            // readSize counts payload bytes after unescaping, so it can be
						            // smaller than the NAL's length in the file. The next search
						            // may then start inside this NAL. ReadNalUnit still lands on
						            // the next real start code, because escaped payloads contain
						            // no 00 00 01. Example: bufOffset 5 and readSize 20 give
						            // offset 25.
						            offset = bufOffset + readSize;

						            bSPSHeader = true;
						            break;

					            case (int)EnumNalUnitType.PPS:
						            // A PPS needs the SPS first. ReadSPSHeader has no dependency
						            // on the PPS, but the order check still rejects the reverse.
						            if( false == bSPSHeader )
                                    {
							            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }
						            ret = ReadPPSHeader(nalBuff, ref readSize);
						            if(0 != ret)  
						            {
							            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }

						            offset = bufOffset + readSize;

						            bPPSHeader = true;
						            break;

					            case (int)EnumNalUnitType.SEI:
						            int navType2 = 0;
						            // ReadSEIHeader reads the HRD delay lengths and
						            // pic_struct_present_flag stored by ReadSPSHeader. Only the
						            // first payload in the SEI NAL is parsed.
						            ret = ReadSEIHeader(nalBuff, ref readSize, ref navType2);
						            if(0 != ret)  
						            {
							            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }

						            // Only payload type 1, picture timing, satisfies the SEI
						            // condition. Other SEI types are skipped using the readSize
						            // from their header.
						            if(1 == navType2)
						            {
							            bSEIHeader = true;
						            }
						            offset = bufOffset + readSize;

                                    break;

                                default:
						            // Any other NAL type, such as a slice, ends the search once
						            // SPS and PPS are known, even if no picture-timing SEI came.
						            // Before both are known it is an error.
						            if( bSPSHeader && bPPSHeader )
						            {
							            bSEIHeader = true;
						            }
                                    else
                                    {
							            return new AuthAppResult(AuthAppResultCode.ESFileReadError);
						            }
                                    break;
						            }
				            }
                            while((false == bSPSHeader )||(false == bPPSHeader )||(false == bSEIHeader));
                    }

                    catch
                    {
                        // Exceptions inside the parse, such as the end of stream during
                        // ReadNalUnit's final header read or indexing past a short buffer, become
                        // a generic Error.
                        return new AuthAppResult(AuthAppResultCode.Error);
                    }


                    finally
                    {
                        if(null != br)
                        {
                            br.Close();
                        }
                    }
                
            }
            catch 
            {
                // Failures to open the file land here and also become Error. Both finally blocks
                // still close whatever was opened.
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            finally
            {
                if (null != fikDat)
                {
                    fikDat.Close();
                }
            }

            //コンテナのヘッダがない場合の再生時間などの算出
            int ret2 = UpdateEtcPram();
            // UpdateEtcPram returns -2 after cancellation and -1 for a missing frame count, an MUI
            // error or an unreadable unit. The -1 cases are all reported as FileNotFound.
            if (-2 == ret2)
            {
                return new AuthAppResult(AuthAppResultCode.Cancel);

            }
            else if (-1 == ret2)
            {
                return new AuthAppResult(AuthAppResultCode.FileNotFound);
            }
            else if (0 == ret2)
            {
                // This is the single place that reports success through ReadFileResult.
                ReadFileResult(new AuthAppResult(AuthAppResultCode.Success));
            }

            TimeCode inTimecode = TimeConverter.PTSToTimeCode(Duration, ConvertToTCFrameMode(FrameRateCode, false, false), IsDropFrame);
            ulong tcPts = TimeConverter.TimeCodeToPTS(inTimecode, ConvertToTCFrameMode(FrameRateCode, false, false), IsDropFrame);
            string pstTimecode = string.Format("{0}:{1}:{2}:{3}", inTimecode.Hours, inTimecode.Minutes, inTimecode.Seconds, inTimecode.Frames);
            string prnTime = string.Format("MPEG-2 Duration({0}):{1} -> {2} -> {3}", this.FilePath, Duration.ToString(), pstTimecode, tcPts);

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// ビデオフレームレートコードの変換
        /// </summary>
        /// <param name="timeScale">MPEG-4AVC(ES)からのタイムスケールの取得</param>
        /// <param name="numUnitsInTick">MPEG-4AVC(ES)からのフレームレートの取得</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        public int ConvVideoFrameRate(uint timeScale, uint numUnitsInTick)
        {
            // Position in this table is the returned code. UpdateEtcPram casts the index straight
            // to VideoFrameRate, so the order has to follow that enum. The inputs actually used
            // are the m_time_scale and m_num_units_in_tick fields, which the only caller passes in
            // anyway.
            double[] frameRateTable = new double[9] { 0, 23.976, 24, 25, 29.97, 30, 50, 59.94, 60 };
            // Frame rate = time_scale / num_units_in_tick / 2. Example: 60000 / 1001 / 2 =
            // 29.97002...
            double videoFrameRate = (double)m_time_scale / (double)m_num_units_in_tick / 2.0;
            // Rounding through a three-decimal string makes 29.97002 become exactly the double
            // 29.97, so the exact equality test below can match the table entry and return 4.
            videoFrameRate = System.Convert.ToDouble(videoFrameRate.ToString("0.000"));

            for (int i = 0; i < frameRateTable.Length; i++)
            {
                if (frameRateTable[i] == videoFrameRate)
                {
                    return i;
                }
            }
            // A rate outside the table returns -1, which becomes an out-of-range VideoFrameRate in
            // UpdateEtcPram.
            return -1;
        }

        /// <summary>
        /// ストリームより取得出来なかったイベントを補う
        /// ストリームから取得した情報を変換する
        /// </summary>
        /// <returns>処理結果</returns>
        protected int UpdateEtcPram()
        {
            long totalFrame = 0;

            // テレコ以外で有効(ストリームからの取得でデータが入らない)
            m_horizontalSize = (m_pic_width_in_mbs_minus1 + 1) * 16;
            // FramePictureモード以外ではPictureの解像度が倍になる
            // クロップされた領域を考慮する
            if (m_bFrameMbsOnlyFlag == true)
            {
                // Frame coding: rows = (pic_height_in_map_units_minus1 + 1) * 16 - 2 * bottom
                // crop. Example: (67 + 1) * 16 - 2 * 4 = 1088 - 8 = 1080.
                m_verticalSize = (m_pic_height_in_map_units_minus1 + 1) * 16 - (int)(2 * m_frame_crop_bottom_offset);
            }
            else
            {
                // Field coding doubles the map units and the crop unit: (33 + 1) * 2 * 16 - 4 * 2
                // = 1088 - 8 = 1080.
                m_verticalSize = (m_pic_height_in_map_units_minus1 + 1) * 2 * 16 - (int)(4 * m_frame_crop_bottom_offset);
            }

            // テレコ以外で有効(ストリームからの取得でデータが入らない)
            if( m_aspect_ratio_idc == 2 || m_aspect_ratio_idc == 3)
            {
                // Only aspect_ratio_idc 2 or 3 gives 4:3. Every other idc, including 0 when the
                // VUI carried no aspect ratio, gives 16:9.
                m_aspectRatioCode = AspectRatio.AspectRatio_4_3;
            }
            else
            {
                m_aspectRatioCode = AspectRatio.AspectRatio_16_9;
            }
            // Example: bit_rate_value_minus1 24999 and bit_rate_scale 4 give 25000 * 2^10 =
            // 25,600,000.
            m_bitRate = (m_bit_rate_value_minus1 + 1u) * (ulong)Math.Pow(2, (double)(6 + (uint)m_bit_rate_scale));
            // Example: cpb_size_value_minus1 29999 and cpb_size_scale 5 give 30000 * 2^9 =
            // 15,360,000.
            m_cpb_size = (m_cpb_size_value_minus1 + 1u) * (ulong)Math.Pow(2, (double)4 + (uint)m_cpb_size_scale);
            // NTSC/PAL算出
            m_frameRateCode = (VideoFrameRate)ConvVideoFrameRate(m_time_scale, m_num_units_in_tick);
            // The video format code depends on the frame rate just derived, so this line must stay
            // after ConvVideoFrameRate.
            m_videoFormatCode = VideoAsset.GetVideoFormat(m_frameRateCode, m_verticalSize, m_bFrameMbsOnlyFlag);     // video_format

            // ※Duration取得にかかる時間を短くするためにフレーム数はCmuxによるMUIファイルから取得する。
            totalFrame = GetTotalFrames();
            m_numOfFrames = totalFrame;
            // A zero frame count ends the update with -1 before the MUI index is opened.
            if( 0 == totalFrame)
            {
                return -1;
            }

            // 後々処理効率的に問題があるなら改善する（MUIファイルの解析イベントをAVCファイル自身に持たせない等）
            MUIVESInfo muiVESInfo = null;
            ConvertTime startTCConverter;
            ConvertTime tempTCConverter;
            ConvertTime endTCConverter;
            try
            {
                // The MUI index is opened on m_filePath, the same path ReadFile resolved the ES
                // files from. Its string parameters set the long-GOP and pull-down flags, and its
                // Duration gives the end time code.
                muiVESInfo = new MUIVESInfo(m_filePath);

                // For EI's requirement.
                if (muiVESInfo.GetParamString("AVC_have_long_GOP") != "0")
                {
                    m_bLongGOP = true;
                }
                else
                {
                    m_bLongGOP = false;
                }

                // For EI's requirement.
                if (muiVESInfo.GetParamString("AVC_PullDownFlag") != "0")
                {
                    m_isContain3_2PullDown = true;
                }
                else
                {
                    m_isContain3_2PullDown = false;
                }

                //begin 2009.10.23 can not over duration
                CheckInvaldStartTimeCode();
                // The start time code comes from m_dataStartTime, which ReadSEIHeader filled from
                // the picture-timing SEI. It is all zeros when pic_struct_present_flag was clear.
                startTCConverter = new ConvertTime(ConvertToTCFrameMode(FrameRateCode, false, false));
                startTCConverter.Hour = m_dataStartTime.Hours;
                startTCConverter.Minute = m_dataStartTime.Minutes;
                startTCConverter.Second = m_dataStartTime.Seconds;
                startTCConverter.Frame = m_dataStartTime.Frames;

                tempTCConverter = new ConvertTime(ConvertToTCFrameMode(FrameRateCode, false, false));
                // The MUI duration is treated as a PTS length in the same frame mode. It is
                // converted alone here so that it can serve as the fallback end time.
                tempTCConverter.PTS = (ulong)muiVESInfo.Duration;

                endTCConverter = new ConvertTime(ConvertToTCFrameMode(FrameRateCode, false, false));
                // End = start PTS + duration PTS, converted back into hours, minutes, seconds and
                // frames.
                endTCConverter.PTS = startTCConverter.PTS + tempTCConverter.PTS;

                m_dataEndTime.Hours = endTCConverter.Hour;
                m_dataEndTime.Minutes = endTCConverter.Minute;
                m_dataEndTime.Seconds = endTCConverter.Second;
                m_dataEndTime.Frames = endTCConverter.Frame;

                // When CheckInvaldEndTimeCode reports true, the end time becomes the bare
                // duration, as if the data started at zero.
                if (CheckInvaldEndTimeCode())
                {
                    m_dataEndTime.Hours = tempTCConverter.Hour;
                    m_dataEndTime.Minutes = tempTCConverter.Minute;
                    m_dataEndTime.Seconds = tempTCConverter.Second;
                    m_dataEndTime.Frames = tempTCConverter.Frame;
                }
                //end 2009.10.23 can not over duration
            }
            catch
            {
                // Any MUI failure releases the index and returns -1, which the caller reports as
                // FileNotFound.
                if (muiVESInfo != null)
                {
                    muiVESInfo.Dispose();
                }
                return -1;
            }

            //Long GOPデータ取得
            m_AVCVideoDescriptor.bAVCStillPresent = false;

            // unitNo is compared with lastUnit = UnitCount - 2 before GetNextUnit advances it.
            // With 100 units, a search is started only while the current index is at most 98.
            int unitNo = -1;
            // 最後のユニットは読まない((因)最後から2つ前のユニットより先は参照しない)
            int lastUnit = muiVESInfo.UnitCount - 2;
            bool isEOS = false;
            byte[] unitBuffer = null;
            FileStream esFileStream = null;
            BinaryReader esFileReader = null;
            // Holds the last percentage reported, so ReadFileProgress fires only when the value
            // changes.
            float prevPercent = 0;
            float progresspercent = 0;

            try 
            {
                // read MUI first unit
                MUIUnitInfo esUnitInfo = muiVESInfo.GetUnitInfo(0);
                // ES names in the MUI index are relative, so the file is opened in the directory
                // of m_filePath, joined with a backslash. The reader is reused until a unit names
                // a different ES file.
                string esName0 = esUnitInfo.ESName;

                string esFullName0 = System.IO.Path.GetDirectoryName(m_filePath) + @"\" + esName0;
                esFileStream = new FileStream(esFullName0, FileMode.Open, FileAccess.Read, FileShare.Read);
                esFileReader = new BinaryReader(esFileStream);

                while (unitNo <= lastUnit)
                {
                    // GetNextUnit with FR_I gives the index of the next I-frame unit after unitNo.
                    // A negative result means none is left.
                    unitNo = muiVESInfo.GetNextUnit(unitNo, MUIFrameType.FR_I);
                    if (unitNo < 0)
                    {
                        break;
                    }

                    // 中断チェック
                    if( this.ReadFileCansel())
                    {
                        if( muiVESInfo != null)
                        {
                            muiVESInfo.Dispose();
                        }
                        return -2;
                    }
                    
                    // パーセント計算
                    progresspercent = ((unitNo + 1) * 100f) / (lastUnit + 1);
                    // Percentage = (unitNo + 1) * 100 / (lastUnit + 1), capped at 100. Example:
                    // unitNo 49 and lastUnit 99 give 50.
                    if (100 < progresspercent)
                    {
                        progresspercent = 100;
                    }
                    // ProgressBarの値に変化があった場合
                    if (progresspercent != prevPercent)
                    {
                        ReadFileProgress((int)progresspercent);
                    }
                    prevPercent = progresspercent;

                    esUnitInfo = muiVESInfo.GetUnitInfo(unitNo);
                    

                    // Units that are not closed GOPs are skipped. The increment makes the next
                    // GetNextUnit search start after this unit.
                    if (false == esUnitInfo.ClosedGOP)
                    {
                        unitNo++;
                        continue;
                    }



                    // MUIのESファイル名の変更
                    if (esName0 != esUnitInfo.ESName)
                    {
                        // When a unit lives in another ES file, the current reader and stream are
                        // closed before that file is opened, so at most one ES file is open at a
                        // time.
                        esFileReader.Close();
                        esFileStream.Close();

                        esName0 = esUnitInfo.ESName;
                        esFullName0 = System.IO.Path.GetDirectoryName(m_filePath) + @"\" + esName0;
                        esFileStream = new FileStream(esFullName0, FileMode.Open, FileAccess.Read, FileShare.Read);
                        esFileReader = new System.IO.BinaryReader(esFileStream);
                    }

                    unitBuffer = null;
                    unitBuffer = new byte[esUnitInfo.Size];

                    // The unit is read whole from its recorded offset. ReadBytes returns fewer
                    // bytes if the file ends first.
                    esFileReader.BaseStream.Seek(esUnitInfo.OffsetInFile, SeekOrigin.Begin);
                    unitBuffer = esFileReader.ReadBytes(esUnitInfo.Size);

                    // A nonzero result, -1 from an exception in the search, ends the update with
                    // that value.
                    int ret = IsContainEndOfSequence(unitBuffer, ref isEOS);
                    if (ret != 0)
                    {
                        if (muiVESInfo != null)
                        {
                            muiVESInfo.Dispose();
                        }
                        return ret;
                    }
                    // The first unit found with an end of sequence forces the progress bar to 100,
                    // marks the descriptor as still-picture and stops the scan.
                    if (true == isEOS)
                    {
                        // プログレスバー表示完了
                        ReadFileProgress(100);
                        m_AVCVideoDescriptor.bAVCStillPresent = true;
                        break;
                    }
                    unitNo++;
                }

            }
            catch
            {
                if (muiVESInfo != null)
                {
                    muiVESInfo.Dispose();
                }
                return -1;
            }
            finally
            {
               
                // The finally block closes whichever ES reader and stream are current, after any
                // switch, and releases the MUI index on every exit path.
                if (esFileReader != null)
                {
                    esFileReader.Close();
                }
                if (esFileStream != null)
                {
                    esFileStream.Close();
                }
                if (muiVESInfo != null)
                {
                    muiVESInfo.Dispose();
                }
            }
            return 0;
        }

        /// <summary>
        /// Long GOP判別
        /// バッファ全域使用
        /// </summary>
        /// <param name="buf">range</param>
        /// <param name="isExistEOS">EOS</param>
        /// <returns>OK=0,NG=-1</returns>
        protected int IsContainEndOfSequence(byte[] buf, ref bool isExistEOS)
        {
            // スタートコード
            byte[] checkWord = { 0x00, 0x00, 0x01 };
            
            try
            {
                // The search runs backward from the last byte. It looks for each 0x01 byte and
                // then checks the two bytes before it.
                int nextOffset = buf.Length - 1;

                while (true)
                {
                    // LastIndexOf searches from nextOffset toward index 0, so each pass finds the
                    // 0x01 nearest the end that has not been examined yet.
                    nextOffset = Array.LastIndexOf(buf, checkWord[2], nextOffset);
                    // A 0x01 at index 0 or 1 cannot have two preceding bytes, so the search ends
                    // with no end of sequence found.
                    if (nextOffset < 2)
                    {
                        //proc not found
                        isExistEOS = false;
                        return 0;
                    }
                    // On a full 00 00 01, the low five bits of the next byte are the NAL type.
                    // Example: 00 00 01 0A gives type 10, EndOfSeq. If the 0x01 is the buffer's
                    // last byte, reading past the array throws, and the catch returns -1.
                    if (buf[nextOffset-2] == checkWord[0] && buf[nextOffset-1] == checkWord[1] )
                    {
                        // get nal_unit_type
                        byte nalType = (byte)(buf[nextOffset + 1] & 0x1f);
                        if (nalType == (int)EnumNalUnitType.EndOfSeq)
                        {
                            //proc found
                            isExistEOS = true;
                            break;
                        }
                    }
                    // Stepping one byte back resumes the backward search before the 0x01 just
                    // examined.
                    nextOffset--;
                }
            }
            catch
            {
                // Exceptions, including a null buffer, give -1. isExistEOS is then left as the
                // caller set it.
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// 総フレーム数を返す
        /// </summary>
        /// <returns>総ソースフレーム数 [-1=Error]</returns>
        private int GetTotalFrames()
        {
            // A null path or a missing MUI info object returns -1 rather than a count.
            if (null == this.FilePath)
            {
                return -1;
            }

            MuiXuiVesInfo muiVesInfo = GetMuiXuiVesInfo(this.FilePath);
            if (null == muiVesInfo)
            {
                return -1;
            }

            // The count is read before the object is disposed, and the cached object is dropped
            // with it so later readers open a new one.
            int frameCount = muiVesInfo.GetFrameCount();
            this.DisposeMuiXuiVesInfo();
            return frameCount;
        }

        /// <summary>
        /// ストリームからNal Unitの情報を読み込む
        /// </summary>
        /// <param name="br">ファイル読み込み用</param>
        /// <param name="offset">シーク位置</param>
        /// <param name="nalType">Nal Type</param>
        /// <param name="bufOffset">ヘッダ読み込み後のシーク位置</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int ReadNalUnit(BinaryReader br, int offset, ref int nalType, ref int bufOffset)
        {
            int readLen = 0;

            // The scan starts from the absolute position offset, so the caller controls where each
            // search begins.
            br.BaseStream.Seek(offset, SeekOrigin.Begin);

            // ヘッダサイズ読み込み
            byte nalUnitHeaderByte;
      
            try
			{
				// cnt counts zero bytes seen; any byte other than 0x00 or 0x01 resets it.
				int cnt = 0;

                // スタートコードを探す
                while (true)
                {
                    nalUnitHeaderByte = br.ReadByte();
                    readLen++;
                    if (0x00 == nalUnitHeaderByte)
                    {
					    cnt++;
					    continue;
                    }
                    else if (1==nalUnitHeaderByte)
                    {
					    // A 0x01 after fewer than two counted zeros is not a start code, and the
					    // scan continues.
					    if(cnt<2)
					    {
    						continue;
					    }
						break;
                    }
                    else
                    {
					    cnt=0;
                    }
                }
            }
            catch
            {
                // Reaching the end of the stream during the search throws inside the try and
                // becomes -1.
                return -1;
            }
            // This read of the NAL header byte is outside the try. An end of file right after a
            // start code therefore throws to the caller instead of returning -1.
            nalUnitHeaderByte = br.ReadByte();
            readLen++;

            // Example: from offset 0, bytes 00 00 00 01 67 give readLen 5, nalType 0x67 & 0x1F = 7
            // (SPS) and bufOffset 5.
            nalType = nalUnitHeaderByte & 0x1F;
            bufOffset = offset + readLen;

            return 0;
        }

        /// <summary>
        /// バッファからSPS部分の情報を解析する
        /// </summary>
        /// <param name="buf">SPSを保持しているバッファ</param>
        /// <param name="readSize">バッファから読み込んだバイト数</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int ReadSPSHeader(byte[] buf, ref int readSize)
        {
            // バッファのシークオフセット値
            int readBitSize = 0;
            // 取得サイズ
            int getSize = 0;
            // byte1
            byte tmpByte = buf[0];

            // byte2
            byte constraint_set0_flag = (byte)(buf[1] & 0x80);
            // buf starts after the NAL header: buf[0] is profile_idc, the top three bits of buf[1]
            // are constraint flags, and buf[2] is level_idc. All later syntax is read at bit
            // offsets counted from byte 3.
            byte constraint_set1_flag = (byte)(buf[1] & 0x40);
            byte constraint_set2_flag = (byte)(buf[1] & 0x20);
            byte reserved_zero_5bits = (byte)(buf[1] & 0x1F);

            // Profileの設定
            byte profile_idc = tmpByte;
            // profile_idc values other than 66, 77, 88 and 100 give Unknown. Values 110, 122 and
            // 144 still read their extra fields below.
            switch (profile_idc)
            {
                case 66:    // Baseline
                    m_profile = MPEG4Profile.BaseLineProfile;
                    break;
                case 77:    // Main
                    m_profile = MPEG4Profile.MainProfile;
                    break;
                case 88:    // Extended
                    m_profile = MPEG4Profile.ExtendedProfile;
                    break;
                case 100:   // High
                    m_profile = MPEG4Profile.HighProfile;
                    break;
                default:
                    m_profile = MPEG4Profile.Unknown;
                    break;
            }

            // AVC video descriptor parameter
            if (0x0 != constraint_set0_flag)
            {
                // Each constraint flag is stored as a bool; any nonzero masked bit means true.
                m_AVCVideoDescriptor.bConstraintSet0Flag = true;
            }
            else
            {
                m_AVCVideoDescriptor.bConstraintSet0Flag = false;
            }

            if (0x0 != constraint_set1_flag)
            {
                m_AVCVideoDescriptor.bConstraintSet1Flag = true;
            }
            else
            {
                m_AVCVideoDescriptor.bConstraintSet1Flag = false;
            }

            if (0x0 != constraint_set2_flag)
            {
                m_AVCVideoDescriptor.bConstraintSet2Flag = true;
            }
            else
            {
                m_AVCVideoDescriptor.bConstraintSet2Flag = false;
            }

            // ビット位置をここにもたせる
            int retstemp = 0;
            // seekBitBase is the bit count at which bs last stopped. Before bs reads its next
            // fixed-width bit, SeekBit(readBitSize - seekBitBase) moves it past the bits
            // ReadExpGolombCode consumed with its own reader.
            int seekBitBase = 0;

            // This reader is moved to byte 3 and is used only for single-bit flags; every
            // Exp-Golomb field goes through ReadExpGolombCode instead.
            BufferBitsReaderAllRenge bs = new BufferBitsReaderAllRenge(buf, 0);

            // 3byte分ビット位置を進める
            bs.SeekByte(3);

            // AVCCompatibleFlags
            m_AVCVideoDescriptor.AVCCompatibleFlags = (byte)(buf[1] & 0x1F);

            // レベルの設定
            byte level_idc = buf[2];

            // Enum.GetValues returns the values sorted, which BinarySearch needs. A level_idc
            // equal to a defined MPEG4Level value is kept, and any other becomes Unknown.
            Array levelList = Enum.GetValues(typeof(MPEG4Level));
            if (0 <= Array.BinarySearch(levelList, (MPEG4Level)level_idc))
            {
                m_level = (MPEG4Level)level_idc;
            }
            else
            {
                m_level = MPEG4Level.Unknown;
            }

            // seq_parameter_set_id
            ulong seqParamSetId = 0;
            // seq_parameter_set_id is read only to advance the bit position; its value is not
            // kept.
            if (ReadExpGolombCode(buf, 3, readBitSize, ref seqParamSetId, ref retstemp) != 0)
            {
                return (-1);
            }
            readBitSize += retstemp;
	
	        //Profileが100,110,122,144なら追加があるので読む
            switch (profile_idc)
            {
                // Only these profiles carry chroma_format_idc, bit depths and the optional scaling
                // matrices. Other profiles go straight to log2_max_frame_num_minus4.
                case 100:
                case 110:
                case 122:
		        case 144:
			        {
                        // chroma_format_idc
                        ulong chromaFormatIdc = 0;
                        if (ReadExpGolombCode(buf, 3, readBitSize, ref chromaFormatIdc, ref retstemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += retstemp;

                        //profile parameter
                        m_chroma_format_idc = (byte)chromaFormatIdc;
                
                        // chroma_format_idc 3 adds a one-bit flag. It is skipped, and seekBitBase
                        // is reset there because bs has just read up to that point.
                        if (3 == chromaFormatIdc)
                        {
                            bs.SeekBit((uint)readBitSize);
                            bs.GetBits(1);
                            readBitSize++;
                            seekBitBase = readBitSize;
                        }

                        // bit_depth_luma_minus8
                        ulong bitDepthLuma = 0;
                        if (ReadExpGolombCode(buf, 3, readBitSize, ref bitDepthLuma, ref retstemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += retstemp;

                        // bit_depth_chroma_minus8
                        ulong bitDepthChroma = 0;
                        if (ReadExpGolombCode(buf, 3, readBitSize, ref bitDepthChroma, ref retstemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += retstemp;

                        // qpprime_y_zero_transform_bypass_flag
                        bs.SeekBit((uint)(readBitSize - seekBitBase));
                        bs.GetBits(1);
                        readBitSize++;

                        //scaling matrix
                        byte seqScalingMatrixPresentFlag = (byte)bs.GetBits(1);
                        readBitSize++;
                        seekBitBase = readBitSize;

                        if (0 != seqScalingMatrixPresentFlag)
                        {
                            byte[] seqScalingListPresentFlag = new byte[8];

                            // Eight list flags are read. Lists 0 to 5 hold 16 entries and lists 6
                            // and 7 hold 64. ReadScalingList returns the bits it consumed so the
                            // position stays aligned.
                            for (int i = 0; i < 8; i++)
                            {
                                bs.SeekBit((uint)(readBitSize - seekBitBase));
                                seqScalingListPresentFlag[i] = (byte)bs.GetBits(1);
                                readBitSize++;
                                seekBitBase = readBitSize;
                                if (0 != seqScalingListPresentFlag[i])
                                {
                                    if (i < 6)
                                    {
                                        if (ReadScalingList(buf, 3, readBitSize, 16, ref retstemp) != 0)
                                        {
                                            return (-1);
                                        }
                                        readBitSize += retstemp;
                                    }
                                    else
                                    {
                                        if (ReadScalingList(buf, 3, readBitSize, 64, ref retstemp) != 0)
                                        {
                                            return (-1);
                                        }
                                        readBitSize += retstemp;
                                    }
                                }
                            }
                        }
				        break;
			        }

		        default:
			        {
				        break;
			        }
            }

            //log2_max_frame_num_minus4
            ulong log2MaxFrameNumMinus4 = 0;
            // log2_max_frame_num_minus4 and pic_order_cnt_type are read in order. The type decides
            // which of the following fields exist, and type 2 adds none.
            if (ReadExpGolombCode(buf, 3, readBitSize, ref log2MaxFrameNumMinus4, ref retstemp) != 0)
            {
                return (-1);
            }
            readBitSize += retstemp;

            // pic_order_cnt_type
            ulong picOrderCntType = 0;
            if (ReadExpGolombCode(buf, 3, readBitSize, ref picOrderCntType, ref retstemp) != 0)
            {
                return (-1);
            }
            readBitSize += retstemp;

            //Pic order type = 0
            if (0 == picOrderCntType)
            {
                // log2_max_pic_order_cnt_lsb_minus4
                ulong log2MaxPicOrderCntLsbMinus4 = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref log2MaxPicOrderCntLsbMinus4, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;
            }
            else if(1 == picOrderCntType)
            {

                // delta_pic_order_always_zero_flag
                bs.SeekBit((uint)(readBitSize - seekBitBase));
                bs.GetBits(1);
                readBitSize++;
                seekBitBase = readBitSize;

                // offset_for_non_ref_pic
                ulong offsetForNonRefPic = 0;
                // The signed fields here are read as unsigned codes. Their bit length is the same
                // and the values are discarded, so only the position matters.
                if (ReadExpGolombCode(buf, 3, readBitSize, ref offsetForNonRefPic, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;

                // offset_for_top_to_bottom_field
                ulong offsetForTopToBottomField = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref offsetForTopToBottomField, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;

                // num_ref_frames_in_pic_order_cnt_cycle
                ulong numRefFramesInPicOrderCntCycle = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref numRefFramesInPicOrderCntCycle, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;

                // offsetForRefFrame[i]
                ulong offsetForRefFrame = 0;
                // The loop count comes from the stream, so a large
                // num_ref_frames_in_pic_order_cnt_cycle means that many Exp-Golomb reads.
                for (ulong i = 0; i < numRefFramesInPicOrderCntCycle; i++)
                {
                        if (ReadExpGolombCode(buf, 3, readBitSize, ref offsetForRefFrame, ref retstemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += retstemp;
                }

            }

            // max_num_refrence_frames
            ulong maxNumRefFrames = 0;
            // max_num_ref_frames is only skipped. The single bit after it is the gaps flag.
            if (ReadExpGolombCode(buf, 3, readBitSize, ref maxNumRefFrames, ref retstemp) != 0)
            {
                return (-1);
            }
            readBitSize += retstemp;

            
            // need gaps_in_frame_num_value_allowed_flag parameter
            bs.SeekBit((uint)(readBitSize - seekBitBase));
            byte gapsInFrameNumValueAllowedFlag = (byte)bs.GetBits(1);
            readBitSize++;
            seekBitBase = readBitSize;

            if (0 != gapsInFrameNumValueAllowedFlag)
            {
                m_gaps_in_frame_num_value_allowed_flag = true;
            }
            else
            {
                m_gaps_in_frame_num_value_allowed_flag = false;
            }
            
            // width
            ulong picWidthInMbsMinus1 = 0;
            if (ReadExpGolombCode(buf, 3, readBitSize, ref picWidthInMbsMinus1, ref retstemp) != 0)
            {
                return (-1);
            }
            readBitSize += retstemp;

            // Narrowed to ushort. UpdateEtcPram later multiplies the value by 16 for the width.
            m_pic_width_in_mbs_minus1 = (ushort)picWidthInMbsMinus1;

            // height
        ulong picHeightInMapUnitsMinus1 = 0;
            if (ReadExpGolombCode(buf, 3, readBitSize, ref picHeightInMapUnitsMinus1, ref retstemp) != 0)
            {
                return (-1);
            }
            readBitSize += retstemp;

            m_pic_height_in_map_units_minus1 = (ushort)picHeightInMapUnitsMinus1;

            // Frame MBS モード
            bs.SeekBit((uint)(readBitSize - seekBitBase));
            // From here bs reads several consecutive fixed bits, so no seek is needed until the
            // next Exp-Golomb field.
            byte frameMbsOnlyFlag = (byte)bs.GetBits(1);
            readBitSize++;

		    if( 0 < frameMbsOnlyFlag )
            {
                m_bFrameMbsOnlyFlag = true;
            }
            else
            {
                m_bFrameMbsOnlyFlag = false;
            }

            // Frame MBSモードの有無
            if (0 == frameMbsOnlyFlag)
            {
                // mb_adaptive_frame_field_flag
                bs.GetBits(1);
                // mb_adaptive_frame_field_flag exists only for field-capable streams, so the bit
                // count differs by one between the two cases.
                readBitSize++;
            }

            // direct_8x8_inference_flag
            bs.GetBits(1);
            readBitSize++;

            // crop
            byte frame_cropping_flag = (byte)bs.GetBits(1);
            // frame_cropping_flag is the last bit bs reads before the crop offsets, so seekBitBase
            // is set here.
            readBitSize++;
            seekBitBase = readBitSize;

            // The four offsets are stored in crop units as read. UpdateEtcPram scales only the
            // bottom one, by 2 for frame coding or 4 for field coding.
            if (0 != frame_cropping_flag)
            {
                // frame_crop_left_offset
                ulong frameCropLeftOffset = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref frameCropLeftOffset, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;
                m_frame_crop_left_offset = (uint)frameCropLeftOffset;

                // frame_crop_right_offset
                ulong frameCropRightOffset = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref frameCropRightOffset, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;
                m_frame_crop_right_offset = (uint)frameCropRightOffset;

                // frame_crop_top_offset
                ulong frameCropTopOffset = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref frameCropTopOffset, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;
                m_frame_crop_top_offset = (uint)frameCropTopOffset;

                // frame_crop_bottom_offset
                ulong frameCropBottomOffset = 0;
                if (ReadExpGolombCode(buf, 3, readBitSize, ref frameCropBottomOffset, ref retstemp) != 0)
                {
                    return (-1);
                }
                readBitSize += retstemp;
                m_frame_crop_bottom_offset = (uint)frameCropBottomOffset;
            }
            else
            {
                m_frame_crop_left_offset = 0;
                m_frame_crop_right_offset = 0;
                m_frame_crop_top_offset = 0;
                m_frame_crop_bottom_offset = 0;
            }

            // vui_parameters_present_flag
            bs.SeekBit((uint)(readBitSize - seekBitBase));
            // vui_parameters_present_flag needs one more seek past the crop Exp-Golomb codes, if
            // any were read.
            byte vuiParametersPresentFlag = (byte)bs.GetBits(1);
            readBitSize++;
            seekBitBase = readBitSize;

            if (0 != vuiParametersPresentFlag)
            {
                m_vui_parameters_present_flag = true;
            }
            else
            {
                m_vui_parameters_present_flag = false;
            }

            // VUI parameter
            if (0 != vuiParametersPresentFlag)
            {
                int vuiReadSize = 0;
                // ReadVUIHeader uses the same byte base 3 and the current bit offset, and returns
                // only the VUI bits consumed.
                if (ReadVUIHeader(buf, 3, readBitSize, ref vuiReadSize) != 0)
                {
                    return (-1);
                }
                readBitSize += vuiReadSize;
            }

            // バイトアライン分もっていく
            readBitSize += 8 - readBitSize % 8;

            // The bit count is rounded up to the next byte, adding a full 8 when already aligned,
            // then the three header bytes are added. Example: 157 bits become 160, so readSize is
            // 3 + 20 = 23.
            readSize = 3 + readBitSize / 8;

            return 0;
        }

        /// <summary>
        /// バッファからVUI部分の情報を読み込む
        /// </summary>
        /// <param name="buf">SPSを保持しているバッファ</param>
        /// <param name="byteOffset">バッファオフセット</param>
        /// <param name="bitOffset">バッファオフセット</param>
        /// <param name="readBitSize">読み取りビットサイズ</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int ReadVUIHeader(byte[] buf, int byteOffset, int bitOffset, ref int readBitSize)
        {
            // 取得サイズ
            int getSize = 0;
            // WorkReadBitSize counts bits from byteOffset, starting at bitOffset. It is passed to
            // every ReadExpGolombCode and HRD call, so all readers agree on positions.
            int WorkReadBitSize = bitOffset;

            // bs is set to byteOffset bytes plus bitOffset bits and reads the fixed-width fields
            // in order. After a read by another reader it is moved by SeekBit.
            BufferBitsReaderAllRenge bs = new BufferBitsReaderAllRenge(buf, 0);
            bs.SeekByte((uint)byteOffset);
            bs.SeekBit((uint)WorkReadBitSize);
            // aspect_ratio_info_present_flag u(1)
            byte aspect_ratio_info_present_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;

            if (0 != aspect_ratio_info_present_flag)
            {
                // aspect_ratio_idc
                byte aspectRatioIdc = (byte)bs.GetBits(8);
                // aspect_ratio_idc is stored as read, overwriting any value UpdateAspectRatioIdc
                // derived earlier.
                WorkReadBitSize += 8;
                m_aspect_ratio_idc = aspectRatioIdc;

                // Index 255 is followed by two 16-bit sample aspect values, which are skipped
                // without being kept.
                if (0xFF == aspectRatioIdc)
                {
                    bs.GetBits(16);
                    WorkReadBitSize += 16;

                    bs.GetBits(16);
                    WorkReadBitSize += 16;
                }
            }

            //overscan_info_present_flag
            byte overscanInfoPresentFlag = (byte)bs.GetBits(1);
            WorkReadBitSize++;

            // overscan_appropriate_flag follows only when the overscan info flag is set.
            if (0 != overscanInfoPresentFlag)
            {
                //overscan_appropriate_flag
                bs.GetBits(1);
                WorkReadBitSize++;
            }

            //video_signal_type_present_flag  
            byte videoSignalTypePresentFlag = (byte)bs.GetBits(1);
            WorkReadBitSize++;

            // video_format (3 bits) is skipped. The full-range and colour-description flags and
            // the colour bytes are stored.
            if (0 != videoSignalTypePresentFlag)
            {
                //video_format  3 
                bs.GetBits(3);
                WorkReadBitSize += 3;

                //video_full_range_flag                   1u
                byte video_full_range_flag = (byte)bs.GetBits(1);
                WorkReadBitSize++;
                if (0 != video_full_range_flag)
                {
                    m_video_full_range_flag = true;
                }
                else
                {
                    m_video_full_range_flag = false;
                }

                //colour_description_present_flag    1u
                byte colour_description_present_flag = (byte)bs.GetBits(1);
                WorkReadBitSize++;
                if (0 != colour_description_present_flag)
                {
                    m_colour_description_present_flag = true;
                }
                else
                {
                    m_colour_description_present_flag = false;
                }

                if (0 != colour_description_present_flag)
                {
                    //colour_primaries(8)
                    byte colour_primaries = (byte)bs.GetBits(8);
                    WorkReadBitSize += 8;
                    m_colour_primaries = colour_primaries;

                    //transfer_characteristics(8)
                    byte transfer_characteristics = (byte)bs.GetBits(8);
                    WorkReadBitSize += 8;
                    m_transfer_characteristics = transfer_characteristics;

                    //matrix_coefficients(8)
                    byte matrix_coefficients = (byte)bs.GetBits(8);
                    WorkReadBitSize += 8;
                    m_matrix_coefficients = matrix_coefficients;
                }
            }

            //chroma_loc_info_present_flag                   1u
            byte chroma_loc_info_present_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;
            if (0 != chroma_loc_info_present_flag)
            {
                m_chroma_loc_info_present_flag = true;
            }
            else
            {
                m_chroma_loc_info_present_flag = false;
            }

            // retstemp receives the bit count of each Exp-Golomb or HRD read that bs must later
            // skip.
            int retstemp = 0;

            // バックアップ(下記のtiming_info_present_flagの状態を後でチェックするため)
            int WorkReadBitSizeTemp = WorkReadBitSize;

            // The two chroma sample location codes are read only to advance WorkReadBitSize; their
            // values are discarded.
            if (0 != chroma_loc_info_present_flag)
            {
                // chroma_sample_loc_type_top_field
                ulong chromaSampleLocTypeTopField = 0;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref chromaSampleLocTypeTopField, ref retstemp) != 0)
                {
                    return -1;
                }
                WorkReadBitSize += retstemp;
                // chroma_sample_loc_type_bottom_field
                ulong chromaSampleLocTypeBottomField = 0;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref chromaSampleLocTypeBottomField, ref retstemp) != 0)
                {
                    return -1;
                }
                WorkReadBitSize += retstemp;
            }

            // The seek skips the chroma_loc Exp-Golomb bits consumed above by the other reader.
            bs.SeekBit((uint)(WorkReadBitSize - WorkReadBitSizeTemp));

            //timing_info_present_flag    1u
            byte timing_info_present_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;
            if (0 != timing_info_present_flag)
            {
                m_timing_info_present_flag = true;
            }
            else
            {
                m_timing_info_present_flag = true;
            }

            uint num_units_in_tick = 0;
            uint time_scale = 0;
            byte fixed_frame_rate_flag = 0;
            if (0 != timing_info_present_flag)
            {
                //num_units_in_tick(32)
                num_units_in_tick = bs.GetBits(32);
                WorkReadBitSize += 32;

                // num_units_in_tick and time_scale are read as 32-bit values. They feed
                // ConvVideoFrameRate; without timing info they keep earlier values.
                m_num_units_in_tick = num_units_in_tick;

                //time_scale(32)
                time_scale = bs.GetBits(32);
                WorkReadBitSize += 32;

                m_time_scale = time_scale;


                //fixed_frame_rate_flag(1)
                fixed_frame_rate_flag = (byte)bs.GetBits(1);
                WorkReadBitSize++;
                if (0 != fixed_frame_rate_flag)
                {
                    m_fixed_frame_rate_flag = true;
                }
                else
                {

                    m_fixed_frame_rate_flag = true;
                }
            }

            // Hrd parameters
            //nal_hrd_parameters_present_flag
            byte nal_hrd_parameters_present_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;
            if (0 != nal_hrd_parameters_present_flag)
            {
                m_nal_hrd_parameters_present_flag = true;
            }
            else
            {
                m_nal_hrd_parameters_present_flag = false;
            }

            bool bArgFlagRet = false;

            // NAL HRD parameters are always parsed with updating on. bArgFlagRet records that so
            // the VCL pass below does not overwrite the stored values.
            if (0 != nal_hrd_parameters_present_flag)
            {
                if (ReadHrdParametersHeader(buf, byteOffset, WorkReadBitSize, true, ref retstemp) != 0)
                {
                    return (-1);
                }
                bArgFlagRet = true;
                WorkReadBitSize += retstemp;
                // The HRD fields were read by another reader, so bs is moved forward by the bits
                // it consumed.
                bs.SeekBit((uint)retstemp);
            }

            //vcl_hrd_parameters_present_flag
            byte vcl_hrd_parameters_present_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;
            if (0 != vcl_hrd_parameters_present_flag)
            {
                m_vcl_hrd_parameters_present_flag = true;
            }
            else
            {
                m_vcl_hrd_parameters_present_flag = false;
            }
            if (0 != vcl_hrd_parameters_present_flag)
            {
                // VCL HRD values update the stored fields only when no NAL HRD was present. Both
                // passes advance the bit position.
                if (ReadHrdParametersHeader(buf, byteOffset, WorkReadBitSize, (bool)(!bArgFlagRet), ref retstemp) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += retstemp;
                bs.SeekBit((uint)retstemp);
            }
            // low_delay_hrd_flag exists only when at least one HRD block was present.
            if( 0 != nal_hrd_parameters_present_flag || 0 != vcl_hrd_parameters_present_flag)
            {
                //low_delay_hrd_flag
                byte low_delay_hrd_flag = (byte)bs.GetBits(1);
                WorkReadBitSize++;
                if (0 != low_delay_hrd_flag)
                {
                    m_low_delay_hrd_flag = true;
                }
                else
                {
                    m_low_delay_hrd_flag = false;
                }
            }

            //pic_struct_present_flag
            byte pic_struct_present_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;
            // Stored as the raw bit. ReadSEIHeader reads the picture-structure and clock-timestamp
            // fields only when it is nonzero.
            m_pic_struct_present_flag = pic_struct_present_flag;
            //bitstream_restriction_flag
            byte bitstream_restriction_flag = (byte)bs.GetBits(1);
            WorkReadBitSize++;

            // Of the bitstream restriction fields, only max_dec_frame_buffering is used. The
            // others are read to keep the position correct.
            if (0 != bitstream_restriction_flag)
            {
                int lastReadBit = 0;
                // motion_vectors_over_pic_boundaries_flag
                bs.GetBits(1);
                WorkReadBitSize++;
                // max_bytes_per_pic_denom
                ulong maxBytesPerPicDenom =0;
                if( ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref maxBytesPerPicDenom, ref lastReadBit) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += lastReadBit;
                
                // max_bits_per_mb_denom
                ulong maxBitsPerMbDenom =0;
                if( ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref maxBitsPerMbDenom, ref lastReadBit) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += lastReadBit;

                // log2_max_mv_length_vertical
                ulong log2MaxMvLengthVertical = 0;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref log2MaxMvLengthVertical, ref lastReadBit) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += lastReadBit;

                // log2_max_mv_length_horizontal
                ulong log2MaxMvLengthHorizontal =0;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref log2MaxMvLengthHorizontal, ref lastReadBit) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += lastReadBit;

                // num_reorder_frames
                ulong numReorderFrames = 0;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref numReorderFrames, ref lastReadBit) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += lastReadBit;

                // max_dec_frame_buffering
                ulong maxDecFrameBuffering = 0;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref maxDecFrameBuffering, ref lastReadBit) != 0)
                {
                    return (-1);
                }
                WorkReadBitSize += lastReadBit;

                //18003-2のMB数をframe_mbs_only_flagで場合分けするように修正
                ulong tmpFrameMbsOnly;
                if (m_bFrameMbsOnlyFlag)
                {
                    tmpFrameMbsOnly = 1;
                }
                else
                {
                    tmpFrameMbsOnly = 0;
                }
                // Frame height in macroblocks = (2 - frame_mbs_only) *
                // (pic_height_in_map_units_minus1 + 1). Example: progressive 1080 gives 1 * 68 and
                // interlaced gives 2 * 34; both are 68.
                ulong frameHeightInMapUnitsMinus1 = (2 - tmpFrameMbsOnly) * (m_pic_height_in_map_units_minus1 + 1ul);

                //18003-2 (A-2)
                m_max_dec_frame_buffering = (m_pic_width_in_mbs_minus1 + 1ul) * frameHeightInMapUnitsMinus1 * 384 * maxDecFrameBuffering;
            }
            // Only the bits consumed are returned, not the absolute position, so the caller can
            // add them to its own count.
            readBitSize = WorkReadBitSize - bitOffset;

            return 0;
        }

        /// <summary>
        /// バッファからHRD Parameter部分の情報を読み込む
        /// </summary>
        /// <param name="buf">SPSを保持しているバッファ</param>
        /// <param name="bitOffset">バッファオフセット</param>
        /// <param name="byteOffset">バッファオフセット</param>
        /// <param name="readBitSize">読み取りビットサイズ</param>
        /// <param name="isUpdate">更新するか</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int ReadHrdParametersHeader(byte[] buf, int byteOffset, int bitOffset, bool isUpdate, ref int readBitSize)
        {
            // バッファのシークオフセット値
            int readWorkBitSize = 0;
            // 取得サイズ
            int getSize = 0;
            // WorkReadBitSize starts at the caller's bit offset, and all positions stay relative
            // to byteOffset.
            int WorkReadBitSize = bitOffset;

            // cpb_cnt_minus1
            ulong cpbCnt = 0;
            // cpb_cnt_minus1 comes first, so bs is created only after it, at the position just
            // past that code.
            if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref cpbCnt, ref readWorkBitSize) != 0)
            {
                return (-1);
            }
            WorkReadBitSize += readWorkBitSize;

            BufferBitsReaderAllRenge bs = new BufferBitsReaderAllRenge(buf, 0);
            bs.SeekByte((uint)byteOffset);
            bs.SeekBit((uint)WorkReadBitSize);

            // bit_rate_scale
            byte bitRateScale = (byte)bs.GetBits(4);
            WorkReadBitSize += 4;
            // With isUpdate false, the scale fields are still read to advance the position but the
            // stored values are left alone.
            if (isUpdate)
            {
                m_bit_rate_scale = bitRateScale;
            }
            // cpb_size_scale
            byte cpbSizeScale = (byte)bs.GetBits(4);
            WorkReadBitSize += 4;
            if (isUpdate)
            {
                m_cpb_size_scale = cpbSizeScale;
            }

            // Runs cpb_cnt_minus1 + 1 times. Example: 0 gives one schedule.
            for (int schedSelIdx = 0; schedSelIdx <= (int)cpbCnt; schedSelIdx++)
            {
                // bit_rate_value_minus1
                int acBookMark = WorkReadBitSize;
                // acBookMark marks where bs stands, so the later SeekBit can skip both Exp-Golomb
                // codes of this schedule in one move.
                ulong bitRateValueMinus1 = 0;
                ulong bitRateValueMinus1Temp = bitRateValueMinus1;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref bitRateValueMinus1, ref readWorkBitSize) != 0)
                {
                    return (-1);
                }

                // MSBbit(1bit)も計算したいのでここで戻しをかける
                if (bitRateValueMinus1 < bitRateValueMinus1Temp)
                {
                    bitRateValueMinus1 = bitRateValueMinus1Temp;
                }

                WorkReadBitSize += readWorkBitSize;

                if (isUpdate)
                {
                    m_bit_rate_value_minus1 = (uint)bitRateValueMinus1;
                }

                // cpb_size_value_minus1
                ulong cpbSizeValueMinus1 = 0;
                ulong cpbSizeValueMinus1Temp = cpbSizeValueMinus1;
                if (ReadExpGolombCode(buf, byteOffset, WorkReadBitSize, ref cpbSizeValueMinus1, ref readWorkBitSize) != 0)
                {
                    return (-1);
                }

                // MSBbit(1bit)も計算したいのでここで戻しをかける
                if (cpbSizeValueMinus1 < cpbSizeValueMinus1Temp)
                {
                    cpbSizeValueMinus1 = cpbSizeValueMinus1Temp;
                }
                WorkReadBitSize += readWorkBitSize;

                if (isUpdate)
                {
                    m_cpb_size_value_minus1 = (uint)cpbSizeValueMinus1;
                }

                // cbr_flag
                bs.SeekBit((uint)(WorkReadBitSize - acBookMark));
                byte cbrFlag = (byte)bs.GetBits(1);
                WorkReadBitSize++;

            }

            // initial_cpb_removal_delay_length_minus1
            byte initialCpbRemovalDelayLengthMinus1 = (byte)bs.GetBits(5);
            // The initial removal delay length is skipped. The next two lengths are stored
            // whatever isUpdate says.
            WorkReadBitSize += 5;

            // cpb_removal_delay_length_minus1
            byte cpbRemovalDelayLengthMinus1 = (byte)bs.GetBits(5);
            WorkReadBitSize += 5;
            // ReadSEIHeader skips cpb_removal_delay with this length + 1 bits, and
            // dpb_output_delay likewise with the next field.
            m_cpb_removal_delay_length_minus1 = cpbRemovalDelayLengthMinus1;
            // dpb_output_delay_length_minus1
            byte dpbOutputDelayLengthMinus1 = (byte)bs.GetBits(5);
            WorkReadBitSize += 5;
            m_dpb_output_delay_length_minus1 = dpbOutputDelayLengthMinus1;
            // time_offset_length
            byte timeOffsetLength = (byte)bs.GetBits(5);
            WorkReadBitSize += 5;

            // time_offset_length is the last field. The returned size covers everything from
            // bitOffset up to here.
            readBitSize = WorkReadBitSize - bitOffset;

            return 0;
        }

        /// <summary>
        /// バッファからPPS部分の情報を読み込む
        /// </summary>
        /// <param name="buf">PPSを保持しているバッファ</param>
        /// <param name="readByteSize">バッファから読み込んだバイト数</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int ReadPPSHeader(byte[] buf, ref int readByteSize)
        {
            // バッファのシークオフセット値
            int readBitSize = 0;
            // The PPS buffer starts at pic_parameter_set_id, so every read here uses byte base 0.
            int readByteTemp = 0;
            int WorkReadBitSize = 0;

            // pic_parameter_set_id
            ulong picParamterSetId = 0;
            if ( ReadExpGolombCode( buf, 0, readBitSize, ref picParamterSetId, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;

            // seq_parameter_set_id
            ulong seqParameterSetId = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref seqParameterSetId, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;
            
            // bs is created after the two ids and set directly to their combined bit length.
            BufferBitsReaderAllRenge bs = new BufferBitsReaderAllRenge(buf, 0);
            bs.SeekByte(0);
            bs.SeekBit((uint)readBitSize);

            // entropy_coding_mode_flag
            byte entropyCodingModeFlag = (byte)bs.GetBits(1);
            readBitSize++;

            if (0 != entropyCodingModeFlag)
            {
                m_entropy_coding_mode_flag = true;
            }
            else
            {
                m_entropy_coding_mode_flag = false;
            }
            
            // pic_order_present_flag
            bs.GetBits(1);
            readBitSize++;

            // WorkReadBitSize marks where bs stopped. Later SeekBit calls move bs by the
            // Exp-Golomb bits read since then.
            WorkReadBitSize = readBitSize;


            // num_slice_groups_minus1
            ulong numSliceGroupsMinus1 = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref numSliceGroupsMinus1, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;

            // Slice group data exists only with more than one group. The map type selects which
            // list of codes follows, and their values are discarded.
            if (0 < numSliceGroupsMinus1)
            {
                // slice_group_map_type
                ulong sliceGroupMapType = 0;
                if (ReadExpGolombCode(buf, 0, readBitSize, ref sliceGroupMapType, ref readByteTemp) != 0)
                {
                    return (-1);
                }
                readBitSize += readByteTemp;

                if (0 == sliceGroupMapType)
                {
                    // Map type 0 has one run length per group: num_slice_groups_minus1 + 1 codes.
                    for (ulong iGroup = 0; iGroup <= numSliceGroupsMinus1; iGroup++)
                    {
                        // run_length_minus1
                        ulong runLengthMinus1 = 0;
                        if (ReadExpGolombCode(buf, 0, readBitSize, ref runLengthMinus1, ref readByteTemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += readByteTemp;
                    }
                }
                else if (0x2 == sliceGroupMapType)
                {
                    // Map type 2 reads a top-left and bottom-right pair for each group but the
                    // last.
                    for (ulong iGroup = 0; iGroup < numSliceGroupsMinus1; iGroup++)
                    {
                        // top_left
                        ulong topLeft = 0;
                        if (ReadExpGolombCode(buf, 0, readBitSize, ref topLeft, ref readByteTemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += readByteTemp;

                        // bottom_right
                        ulong bottomRight = 0;
                        if (ReadExpGolombCode(buf, 0, readBitSize, ref bottomRight, ref readByteTemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += readByteTemp;
                    }
                }
                else if ( 0x3 == sliceGroupMapType || 0x4 == sliceGroupMapType || 0x5 == sliceGroupMapType)
                {
                    // slice_group_change_direction_flag
                    bs.SeekBit((uint)(readBitSize - WorkReadBitSize));
                    bs.GetBits(1);
                    readBitSize++;
                    WorkReadBitSize++;
                    // slice_group_change_rate_minus1
                    ulong sliseGroupChangeRateMinus1 = 0;
                    if (ReadExpGolombCode(buf, 0, readBitSize, ref sliseGroupChangeRateMinus1, ref readByteTemp) != 0)
                    {
                        return (-1);
                    }
                    readBitSize += readByteTemp;
                }
                else if (0x6 == sliceGroupMapType)
                {
                    // pic_size_in_map_units_minus1
                    ulong picSizeInMapUnitsMinus1 = 0;
                    if (ReadExpGolombCode(buf, 0, readBitSize, ref picSizeInMapUnitsMinus1, ref readByteTemp) != 0)
                    {
                        return (-1);
                    }
                    readBitSize += readByteTemp;
                    for (ulong iGroup = 0; iGroup <= picSizeInMapUnitsMinus1; iGroup++)
                    {
                        // slice_group_id
                        ulong slice_group_id = 0;
                        if (ReadExpGolombCode(buf, 0, readBitSize, ref slice_group_id, ref readByteTemp) != 0)
                        {
                            return (-1);
                        }
                        readBitSize += readByteTemp;
                    }
                }
            }
            // num_ref_idx_l0_active_minus1
            ulong numRefIndx10ActiveMinus1 = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref numRefIndx10ActiveMinus1, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;

            // num_ref_idx_l1_active_minus1
            ulong numRefIndx11ActiveMinus1 = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref numRefIndx11ActiveMinus1, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;

            // weighted_pred_flag, weighted_bipred_idc
            bs.SeekBit((uint)(readBitSize - WorkReadBitSize));
            // weighted_pred_flag (1 bit) and weighted_bipred_idc (2 bits) are skipped after bs is
            // moved past the reference index codes.
            bs.GetBits(1);
            readBitSize++;
            bs.GetBits(2);
            readBitSize += 2;
            WorkReadBitSize = readBitSize;

            // pic_init_qp_minus26
            ulong picInitQpMinus26 = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref picInitQpMinus26, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;

            // pic_init_qs_minus26
            ulong picInitQsMinus26 = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref picInitQsMinus26, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;


            // chroma_qp_index_offset
            ulong chromaQpIdxOffset = 0;
            if (ReadExpGolombCode(buf, 0, readBitSize, ref chromaQpIdxOffset, ref readByteTemp) != 0)
            {
                return (-1);
            }
            readBitSize += readByteTemp;

            // deblocking_filter_control_present_flag
            bs.SeekBit((uint)(readBitSize - WorkReadBitSize));
            // The three closing flags are read in sequence after bs is moved past the QP and
            // chroma offset codes.
            bs.GetBits(1);
            readBitSize++;

            // constrained_intra_pred_flag
            bs.GetBits(1);
            readBitSize++;

            // redundant_pic_cnt_present_flag
            bs.GetBits(1);
            readBitSize++;

            // バイトアライン分もっていく
            readBitSize += 8 - readBitSize % 8;
            // Rounded up to the next byte, adding 8 when already aligned. Example: 27 bits become
            // 32, so readByteSize is 4.
            readByteSize = readBitSize / 8;

            return 0;
        }

        /// <summary>
        /// バッファからSEI部分の情報を読み込む
        /// </summary>
        /// <param name="buf">SPSを保持しているバッファ</param>
        /// <param name="readSize">バッファから読み込んだバイト数</param>
        /// <param name="SEIType">SEI Type</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int ReadSEIHeader(byte[] buf, ref int readSize, ref int SEIType)
        {
            // バッファのシークオフセット値
            byte tmpByte;
            // 取得サイズ
            uint getSize = 0;

            // Payload type and size are each the sum of bytes up to and including the first byte
            // below 0xFF. Example: FF 05 gives 260.
            uint sei_type = 0;
            uint sei_size = 0;
            int ptr = 0;
            do
            {
                tmpByte = buf[ptr];
                sei_type += tmpByte;
                ptr++;
            } while (tmpByte == 0xFF);

            do
            {
                tmpByte = buf[ptr];
                sei_size += tmpByte;
                ptr++;
            } while (tmpByte == 0xFF);

            SEIType = (int)sei_type;
            // readSize becomes the payload size plus 3. Example: size 10 gives 13, which
            // GetAVCInfoFromESFile adds to bufOffset for its next search.
            readSize = (int)sei_size + 3;

            // Picture Timing以外は必要ないため、ここで処理を戻す
            if (sei_type != 1)
            {
                return 0;
            }

            //Picture Timing HRD処理
            BufferBitsReaderAllRenge bs = new BufferBitsReaderAllRenge(buf, 0);

            // bs starts after the type and size bytes, at the first payload bit.
            bs.SeekByte((uint)ptr);

            // The delay fields' lengths come from the HRD parameters of an earlier SPS parse.
            if (m_nal_hrd_parameters_present_flag || m_vcl_hrd_parameters_present_flag)
            {
                // cpb_removal_delay
                bs.GetBits(m_cpb_removal_delay_length_minus1 + 1);
                // dpb_output_delay
                bs.GetBits(m_dpb_output_delay_length_minus1 + 1);
            }

            if (0 != m_pic_struct_present_flag)
            {
                // pic_struct (4 bits) is skipped. The loop below then runs exactly once, so one
                // clock timestamp at most is read.
                bs.GetBits(4);
                byte secDrop = 0;
                byte mmDrop = 0;
                byte ffDrop = 0;
                byte nuit = 0;
                for (int i = 1, j = 0; j < i; j++)
                {
                    byte clockTimeStampFlag = (byte)bs.GetBits(1);
                    if (0 != clockTimeStampFlag)
                    {
                        bs.GetBits(2);
                        bs.GetBits(1);
                        bs.GetBits(5);
                        // When this bit is set, seconds, minutes and hours follow as 6, 6 and 5
                        // bits with no presence flags. Otherwise each has its own flag, and a
                        // cleared flag leaves the later fields at 0.
                        byte dropFrameFlag = (byte)bs.GetBits(1);
                        bs.GetBits(1);
                        bs.GetBits(1);
                        ffDrop = (byte)bs.GetBits(8);
                        if (0 != dropFrameFlag)
                        {
                            secDrop = (byte)bs.GetBits(6);
                            mmDrop = (byte)bs.GetBits(6);
                            nuit = (byte)bs.GetBits(5);
                        }
                        else
                        {
                            byte seconds_flag = (byte)bs.GetBits(1);
                            if (0 != seconds_flag)
                            {
                                secDrop = (byte)bs.GetBits(6);
                                byte minutes_flag = (byte)bs.GetBits(1);
                                if (0 != minutes_flag)
                                {
                                    mmDrop = (byte)bs.GetBits(6);
                                    byte hours_flag = (byte)bs.GetBits(1);
                                    if (0 != hours_flag)
                                    {
                                        nuit = (byte)bs.GetBits(5);
                                    }
                                }
                            }
                        }
                    }
                }
                // The value read into nuit becomes Hours. Fields not present in the SEI stay 0.
                m_dataStartTime.Hours = nuit;
                m_dataStartTime.Minutes = mmDrop;
                m_dataStartTime.Seconds = secDrop;
                m_dataStartTime.Frames = ffDrop;
            }
            else
            {
                // Without picture-structure data the start time is reset to zero. UpdateEtcPram
                // then computes the end time from the duration alone.
                m_dataStartTime.Hours = 0;
                m_dataStartTime.Minutes = 0;
                m_dataStartTime.Seconds = 0;
                m_dataStartTime.Frames = 0;
            }

            return 0;
        }

        /// <summary>
        /// バッファからRBSP部分の情報を読み込む
        /// SPS、PPS、SEIのいずれかの領域をシークオフセットから取得のバッファサイズ数分バッファを取得し解析
        /// </summary>
        /// <param name="br">ファイル読み込み用</param>
        /// <param name="bufOffset">NALバッファヘッダオフセット</param>
        /// <param name="nalType">NAL Type</param>
        /// <param name="buf">RBSPを保持しているバッファ</param>
        /// <returns>処理結果(OK = 0, Other = -1)</returns>
        protected int DecodeRBSPBuf(BinaryReader br, int bufOffset, int nalType, out byte[] buf)
        {
            // buf stays null on every failure path, including an unsupported NAL type.
            buf = null;

            // 処理バイト数(読み込み領域)
            int size = 0;

            // All three header types read the same fixed window of CONST_MAX_BUF_SIZE bytes. The
            // window can run into later NAL units, but the parsers read only a prefix.
            switch( nalType )
            {
            case (int)EnumNalUnitType.SPS:
                size = CONST_MAX_BUF_SIZE;
                break;

            case (int)EnumNalUnitType.PPS:
                size = CONST_MAX_BUF_SIZE;
                break;

            case (int)EnumNalUnitType.SEI:
                size = CONST_MAX_BUF_SIZE;
                break;

            default:
                return -1;
            }

            // 入力用バッファ
            byte[] src;
            // === バッファの読み込み処理 ===
            br.BaseStream.Seek(bufOffset, SeekOrigin.Begin);
            // ReadBytes returns fewer bytes near the end of the file, and the buffers below size
            // themselves from the bytes actually read.
            src = br.ReadBytes(size);

            // チェックバイト
            byte[] checkByte = { 0x00, 0x00, 0x03 };
            // 出力用バッファ
            byte[] dst = new byte[src.Length];
            // 出力用バッファのカウンタ
            uint outCounter = 0;
            uint tmpSrcCount = 0;
            uint removedCount = 0;
            int offset = 0;
            int skipoffset = 0;
            int skipuntil = 0;

            bool isBreak = false;
            // Each outer pass finds the next 00 00 03, copies the bytes before the 03, and resumes
            // after it. The pass with no further match copies the remainder and stops.
            while (isBreak != true)
            {
                while (true)
                {
                    try
                    {
                        // The search restarts at skipuntil, which always lies past the zeros
                        // already judged.
                        skipoffset = Array.IndexOf(src, checkByte[0], skipuntil); 
                        if (skipoffset < 0)
                        {
                            offset = src.Length - 1;
                            isBreak = true;
                            break;
                        }
                        if( src[ skipoffset + 1 ] == checkByte[ 1 ] )
                        {
                            // A match sets offset to the second 00, so the copy stops just before
                            // the 03. Example: 25 00 00 03 01 becomes 25 00 00 01.
                            if (src[skipoffset + 2] == checkByte[2])
			                {
						        offset = skipoffset + 1 ;
						        isBreak = false;
                                break;
			                }
			                else if( src[skipoffset + 2] == checkByte[ 0 ])
			                {
							    // For 00 00 00, the search restarts at the second zero, so runs of
							    // zeros followed by 03 are still found.
							    skipuntil = skipoffset + 1;
			                }
			                else
			                {
							    // 00 00 with any other third byte is not an escape, and the search
							    // jumps past all three bytes.
							    skipuntil = skipoffset + 3;
			                }
                        }
                        else
                        {
                            // A single 00 is skipped along with its non-zero follower.
                            skipuntil = skipoffset + 2;
                        }
                    }
                    catch
                    {
                        // An index past the end while peeking at the next bytes ends the scan like
                        // a miss, copying the rest of the window.
                        offset = src.Length-1;
                        isBreak = true;
                        break;
                    }
                }

                // 0x000003から始まるチェックバイトを除外する処理(除外後のバッファを取り出したらそこから用途バッファに転送)
                for (uint j = tmpSrcCount; j <= offset; j++)
                {
                    // Copies the inclusive range tmpSrcCount..offset, which leaves out the 03 at
                    // offset + 1.
                    dst[outCounter] = src[j] ;
                    outCounter++;
                }
                if (false == isBreak)
                {
                    // The next copy and search begin at offset + 2, the byte after the removed 03.
                    skipoffset = offset + 2;
                    skipuntil = skipoffset;
                    tmpSrcCount = (uint)skipuntil;
                    removedCount++;
                }
            }

            // ここで用途別の用途バッファにコピーしてあげる
            try
            {
                // The result length is outCounter less removedCount, taken from the front of dst.
                buf = new byte[outCounter - removedCount];
                Array.Copy(dst, 0, buf, 0, (int)(outCounter - removedCount));
            }
            catch
            {
                return -1;
            }

            return 0;

        }

        /// <summary>
        /// GOLOMB符号による値の取得
        /// </summary>
        /// <param name="buf">RBSPを保持しているバッファ</param>
        /// <param name="byteOffset">バイトオフセット</param>
        /// <param name="bitOffset">ビットオフセット</param>
        /// <param name="retValue">求める値</param>
        /// <param name="readBitSize">読み取りビットサイズ</param>
        protected int ReadExpGolombCode(byte[] buf , int byteOffset,int bitOffset, ref ulong retValue, ref int readBitSize)
        {
            // Each call builds its own reader at byteOffset bytes plus bitOffset bits, so callers
            // track positions themselves.
            BufferBitsReaderAllRenge bs = new BufferBitsReaderAllRenge(buf, 0);
    
            bs.SeekByte((uint)byteOffset);
            bs.SeekBit((uint)bitOffset);
    
            // readBitSize counts the prefix bits, including the terminating 1, as they are read.
            readBitSize = 0;
            int leadingZeroBits = 0;//0始まりに注意 最初に1が来るまでのカウント数

            // 先頭から1が出てくるまでビットを読む
            uint resSkipBit = 0;
            while (true)
            {
                resSkipBit = bs.GetBits(1);
                readBitSize ++;
                if ( resSkipBit != 0)
                {
                    break;
                }
                leadingZeroBits++;
            }

            // CodeNumを取得 1が先頭から最初に出てくるまでのビット列を返す
            if (0 == leadingZeroBits)
            {
                // A leading 1 decodes to 0 and consumes one bit.
                retValue = 0;
                return 0;
            }

            // 64bit以内
            if (64 < leadingZeroBits)
            {
                // More than 64 leading zeros cannot form a 64-bit value and returns -1.
                return (-1);
            }

            // CodeNumの計算
            ulong tmepGetValue = 0;
            // A suffix longer than 32 bits is read as 32 bits plus the rest, because single
            // GetBits reads here take at most 32 bits.
            if (32 < leadingZeroBits)
            {
                tmepGetValue = (ulong)bs.GetBits(32);
                tmepGetValue = tmepGetValue << (leadingZeroBits - 32);
                tmepGetValue += (ulong)bs.GetBits(leadingZeroBits - 32);
            }
            else
            {
                tmepGetValue = (ulong)bs.GetBits(leadingZeroBits);
            }
            // codeNum = 2^n - 1 + suffix. Example: 00101 has n = 2 and suffix 01, giving 4 - 1 + 1
            // = 4 and readBitSize 5.
            retValue = (ulong)(2 << (leadingZeroBits - 1)) - 1 + tmepGetValue;

            // 取得ビット数の算出
            readBitSize = (leadingZeroBits * 2) + 1;
    
            return 0;
        }



        /// <summary>
        /// スケーリングリストを読み込む
        /// </summary>
        /// <param name="buf">RBSPを保持しているバッファ</param>
        /// <param name="byteOffset">バイトオフセット</param>
        /// <param name="bitOffset">ビットオフセット</param>
        /// <param name="sizeOfScalingList">リストのサイズ</param>
        /// <param name="readBitSize">読み取りビットサイズ</param>
        protected int ReadScalingList(byte[] buf , int byteOffset, int bitOffset,  int sizeOfScalingList, ref int readBitSize)
        {
            // The bit offset passed to each read is bitOffset + readBitSize, so the list's codes
            // are read consecutively.
            readBitSize = 0;

            // ビット位置の保持用
            int bitPos = 0;

            // テーブル
            int lastScale = 8;
            int nextScale = 8;

            // Example: from lastScale 8, codeNum 3 maps to +2 and gives 10. codeNum 16 maps to -8
            // and gives 0, which ends the reads for this list.
            for( int i = 0; i < sizeOfScalingList; i++ )
            {
                if( nextScale != 0 )
                {
                    ulong deltaScale = 0;
                    if( ReadExpGolombCode( buf , byteOffset, bitOffset+readBitSize, ref deltaScale, ref bitPos ) != 0 )
                    {
				        return (-1);
                    }
                    readBitSize += bitPos;
					// deltaScale is the unsigned codeNum and is mapped to the signed se(v) value. The modulo
					// keeps nextScale in 0..255, and a result of 0 stops further reads for this
					// list.
					int signedDelta = (deltaScale % 2 == 1) ? (int)((deltaScale + 1) / 2) : -(int)(deltaScale / 2);
					nextScale = (lastScale + signedDelta +256) %256;	//deltaScaleがlongなので仕方なくここでキャスト
			        
                }
                // A nextScale of 0 keeps lastScale, so the remaining entries repeat it without
                // reading any bits.
                if( nextScale != 0 )
                {
	                lastScale = nextScale;
                }
            }
            return 0;
        }

        /// <summary>
        /// SPSヘッダ情報からMbsWidthを書き換える
        /// </summary>
        protected void UpdateMbsWidth()
        {
            // Rounds up to whole macroblocks and subtracts one. Example: 1920 gives 119, and 1921
            // gives 120.
            if( ((int)( m_horizontalSize % 16 ) == 0))
            {
                m_pic_width_in_mbs_minus1 = (ushort)(m_horizontalSize / 16 - 1);
            }
            else
            {
                m_pic_width_in_mbs_minus1 = (ushort)(m_horizontalSize / 16);
            }
        }

        /// <summary>
        /// SPSヘッダ情報からMbsHeightを書き換える
        /// </summary>
        protected void UpdateMbsHeight()
        {
            // work1 subtracts one only when the height divides into whole macroblocks. Example:
            // 1080 gives 67 in frame mode and 67 / 2 = 33 in field mode; 720 gives 44.
            int work1 = 0;
            if( ((int)( m_verticalSize % 16 ) == 0))
            {
                work1 = -1;
            }

            if (m_bFrameMbsOnlyFlag)
            {
			    m_pic_height_in_map_units_minus1 = (ushort)(m_verticalSize / 16 + work1);
            }
            else
            {
			    m_pic_height_in_map_units_minus1 = (ushort)(m_verticalSize / 16 / 2 + work1);
            }
        }

        /// <summary>
        /// SPSヘッダ情報からaspectRatioCodeを書き換える
        /// </summary>
        protected void UpdateAspectRatioIdc()
        {
            // 厳密には入力情報(入力ファイルでなく、入力の存在するEIエンコーダを流用したQuaretorデコーダから取得出来る値)からこの値は求まらないが、画質的に問題ない。
            // エンコーダ側の幅、高さ、アスペクト比設定値とQuareTorに入力ファイルからの幅、高さ、アスペクト比設定値が異なっていた場合問題発生
            for (int i = 0; i < videoFormatList.GetLength(0); i++)
            {
                // m_pic_width_in_mbs_minus1
                if (videoFormatList[i, 2] == this.m_horizontalSize)
                {
                    // m_pic_height_in_map_units_minus1
                    if (videoFormatList[i, 3] == this.m_verticalSize)
                    {
                        // m_aspectRatioCodeCode
                        if (videoFormatList[i, 8] == (int)this.m_aspectRatioCode)
                        {
                            // Column 9 is taken from the first row whose width, height and aspect
                            // code (columns 2, 3 and 8) match. The aspect code is compared as its
                            // integer value. Example: 720x480 with code 2 matches row 0 and gives
                            // 3.
                            m_aspect_ratio_idc = (ushort)videoFormatList[i, 9];        // aspect_ratio_idc
                            // The first match wins. For duplicate sizes, such as 1440x1080 with
                            // code 3, the earlier row's idc (255) is used.
                            return ;
                        }
                    }
                }
            }
            
            // 該当するm_aspect_ratio_idcの設定がなかったら公式に無い設定ということで"UNK"として"0"を設定
            m_aspect_ratio_idc = 0;
        }

        #endregion メソッド


        //INFO: videoFormatListの解説（AvsDecの「wrapper_ves.avs」と同じ並び順）
        //	0   video_format
        //	1   interlace_flag
        //	2   horizontal_size
        //	3   vertical_size
        //	4   bitRateNTsc
        //	5   bitRateNTsc4264
        //	6   cpb_size
        //	7   frame_rate_code
        //	8   aspect_rate_code
        //	9   aspect_ratio_idc
        //	10  og_chroma_format

        #region videoFormat定義（AvsDecの「wrapper_ves.avs」と同じ並び順）
        //video formatテーブル
        public static int[,] videoFormatList = new int[28, 11]	
            { 
	        { 0,1,720,480,44,14,0,4,2,3,0 },        //  0 / HD_480i_NTSC_59_64Hz_4_3
	        { 1,1,720,480,44,14,0,4,3,5,0 },        //  1 / HD_480i_NTSC_59_64Hz_16_9
	        { 2,2,720,576,44,17,0,3,2,2,0 },
	        { 3,2,720,576,44,17,0,3,3,4,0 },
	        { 4,5,1280,720,79,44,1,1,3,1,0 },
	        { 5,5,1280,720,79,44,1,2,3,1,0 },
	        { 6,5,1280,720,79,44,1,6,3,1,0 },
	        { 7,5,1280,720,79,44,1,7,3,1,0 },
            { 8, 6,1440, 1080, 89, 67, 1, 1, 3,255, 4 },      // 1080_i_29_97Hz
            { 8, 6,1440, 1080, 89, 67, 1, 1, 3, 14, 4 },      // 1080_i_29_97Hz
            { 9, 6,1440, 1080, 89, 67, 1, 2, 3,255, 4 },      // 1080_i_25_00Hz
            { 9, 6,1440, 1080, 89, 67, 1, 2, 3, 14, 4 },      // 1080_i_25_00Hz
            { 10, 4,1440, 1080, 89, 33, 0, 3, 3,255, 2 },      // 1080i_29_97Hz
            { 10,4,1440, 1080, 89, 33, 0, 3, 3, 14, 2 },      // 1080i_29_97Hz
            { 11, 4,1440, 1080, 89, 33, 0, 4, 3,255, 2 },      // 1080i_25_00Hz
            { 11, 4,1440, 1080, 89, 33, 0, 4, 3, 14, 2 },      // 1080i_25_00Hz
	        { 12, 6,1920, 1080, 119, 67, 1, 1, 3, 1, 4  },    //  1080_i_29_97Hz
	        { 13, 6,1920, 1080, 119, 67, 1, 2, 3, 1, 4 },    //  1080_i_25_00Hz
	        { 14, 4,1920, 1080, 119, 33, 0, 3, 3, 1, 2  },    //  1080i_29_97Hz
	        { 15, 4,1920, 1080, 119, 33, 0, 4, 3, 1, 2 },    //  1080i_25_00Hz
            { 16, 3,720, 480, 44, 30, 1, 1, 2, 3, 0  },       // HD_480i_NTSC_59_64Hz_4_3
            { 17, 3,720, 480, 44, 30, 1, 1, 3, 5, 0 },       // HD_480i_NTSC_59_64Hz_16_9
            { 18, 3,720, 480, 44, 30, 1, 2, 2, 3, 0  },       // HD_480i_NTSC_59_64Hz_4_3
            { 19, 3,720, 480, 44, 30, 1, 2, 3, 5, 0 },       // HD_480i_NTSC_59_64Hz_16_9
            { 20, 3,720, 480, 44, 30, 1, 4, 2, 3, 0 },       // HD_480i_NTSC_59_64Hz_4_3
            { 21, 3,720, 480, 44, 30, 1, 4, 3, 5, 0 },       // HD_480i_NTSC_59_64Hz_16_9
            { 22, 7,720, 576, 44, 35, 1, 3, 2, 2, 0  },       // HD_576i_PAL_50_00Hz_4_3
            { 23, 7,720, 576, 44, 35, 1, 3, 3, 4, 0  }        // HD_576i_PAL_50_00Hz_16_9
            };
        #endregion videoFormat定義

    }
}
