/*
 * Checks an H.264 (MPEG-4 AVC) video asset against a fixed set of Blu-ray encoding limits and
 * reports the first parameter that breaks them. BdAnalyze stores the asset in a field and runs the
 * shared checks. It then picks exactly one format-specific check from the asset's video format.
 * Every check stops at its first mismatch: it records that parameter's name through the string
 * overload of OutPutErrorLog and returns false. The AuthAppResult overload of OutPutErrorLog turns
 * the recorded name and the asset's file path into an error message and code. The result becomes
 * Success only when all checks pass; a reset start timestamp adds a warning but does not fail the
 * asset.
 */
using System;
using System.Windows.Forms;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Resource;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.UI.Common;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// BD 解析器基類別 (MPEG4_AVC)
    /// </summary>
    public class BdMpeg4AVCAnalyze : IBdAnalyze
    {
        #region enum
        /// <summary>最大位元率</summary>
        public enum MaxBitRate
        {
            /// <summary>12000000 bps</summary>
            Value_12000000 = 12000000,
            /// <summary>16800000 bps</summary>
            Value_16800000 = 16800000,
            /// <summary>40000000 bps</summary>
            Value_40000000 = 40000000,
            /// <summary>24000000 bps</summary>
            Value_24000000 = 24000000
        }

        /// <summary>Maximum Coded Picture Buffer (CPB) Size (cpb_size)</summary>
        public enum MaxCpbSize { 
            /// <summary>30000000 bits</summary>
            Value_30000000 = 30000000}
        #endregion

        #region member field

        /// <summary>
        /// The asset being analyzed. BdAnalyze assigns it before any check runs, and every check
        /// method plus the AuthAppResult overload of OutPutErrorLog read it, so those private
        /// methods are only valid after that assignment.
        /// </summary>
        VideoMPEG4AVC mpeg4 = null;
        private UInt64 m_CpbSize = 0;
        /// <summary>
        /// Name of the parameter that failed most recently. The string overload of OutPutErrorLog
        /// writes it and the AuthAppResult overload reads it to build the message. A null value
        /// means no name has been recorded on this instance.
        /// </summary>
        private string m_ErrMsg = null;

        #endregion

        public BdMpeg4AVCAnalyze()
        {
        }

        /// <summary>
        /// 進行分析資訊
        /// </summary>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Starts as code -1, a value that is neither Success nor the spec-error code. Any path
            // that does not reach the end of this method leaves the result as -1 or replaces it
            // with an error.
            AuthAppResult result = new AuthAppResult((AuthAppResultCode)(-1));
            
            // An object of any other type, including null, returns the -1 result with no message
            // and leaves the mpeg4 field unchanged.
            if (!(assetClass is VideoMPEG4AVC))
            {
                return result;
            }
            // Stored in a field rather than passed along, because all check methods and the
            // error-message builder read the asset from here.
            mpeg4 = (VideoMPEG4AVC)assetClass;

            //通用檢查
            if (!CommonCheck())
            {
                // A failed common check ends the analysis before any format-specific check runs,
                // so at most one failing parameter is reported per call.
                return OutPutErrorLog(result);
            }

            //480i 檢查
            if (mpeg4.VideoFormat == VideoFormatCode.Format_480i)
            {
                // Exactly one of the five format branches runs. Each branch converts its check's
                // false return into the error result in the same way.
                if (!Format_480iCheck())
                {
                    return OutPutErrorLog(result);
                }
            }

            //576i 檢查
            else if (mpeg4.VideoFormat == VideoFormatCode.Format_576i)
            {
                if (!Format_576iCheck())
                {
                    return OutPutErrorLog(result);
                }
            }
            //1080i 檢查
            else if (mpeg4.VideoFormat == VideoFormatCode.Format_1080i)
            {
                if (!Format_1080iCheck())
                {
                    return OutPutErrorLog(result);
                }
            }
            //1080p 檢查
            else if (mpeg4.VideoFormat == VideoFormatCode.Format_1080p)
            {
                if (!Format_1080pCheck())
                {
                    return OutPutErrorLog(result);
                }
            }
            //720p 檢查
            else if (mpeg4.VideoFormat == VideoFormatCode.Foramt_720p)
            {
                if (!Format_720pCheck())
                {
                    return OutPutErrorLog(result);
                }
            }
            else
            {
                // A format outside the five handled ones is recorded under the name "VideoFormat",
                // so it produces the same kind of spec-error result as a failed parameter.
                OutPutErrorLog("VideoFormat");
                return OutPutErrorLog(result);
            }

            //檢查時間戳是否能取得
            if (mpeg4.IsStartTimeReseted)
            {
                // A reset start time is only logged as a warning against the file path. Execution
                // continues, and the result can still become Success.
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "TimeStampIsInvalid", mpeg4.FilePath);
            }
            // Reached only after the common check and the selected format check have both passed.
            result.Code = AuthAppResultCode.Success;
            return result;
        }

        /// <summary>
        /// 通用檢查
        /// </summary>
        private Boolean CommonCheck()
        {
            // 	BitRateの上限値（40000000 bps）を超えないこと
            //  cpb_sizeの上限値（30000000 bits）を超えないこと
            //  low_delay_hrd_flagは0（指示されていない）であること

            if (mpeg4.Nal_hrd_parameters_present_flag)
            {
                // The bit rate, buffer size and low-delay limits are enforced only when NAL HRD
                // parameters are present; without them all three are skipped. The comparison is
                // strictly greater than, so 40000000 passes and 40000001 fails.
                if (((VideoAsset)mpeg4).BitRate > (UInt64)MaxBitRate.Value_40000000)
                {
                    OutPutErrorLog("BitRate");
                    return false;
                }
                // Cpb_size is compared as an unsigned 64-bit value against 30000000 bits. A value
                // equal to the limit passes.
                if (mpeg4.Cpb_size > (UInt64)MaxCpbSize.Value_30000000)
                {
                    OutPutErrorLog("Cpb_size");
                    return false;
                }
                // A set low-delay flag fails the asset. When the flag is clear, the other HRD
                // limits above decide the outcome.
                if (mpeg4.Low_delay_hrd_flag)
                {
                    OutPutErrorLog("Low_delay_hrd_flag");
                    return false;
                }
            }
            // Only Main and High profiles pass. The later chroma-format rule applies to High
            // profile alone, so a Main profile stream never has its chroma format read here.
            if ((MPEG4Profile.HighProfile != mpeg4.Profile)
                &&(MPEG4Profile.MainProfile != mpeg4.Profile))
            {
                OutPutErrorLog("Profile");
                return false;
            }
            // Five levels pass: 3.0, 3.1, 3.2, 4.0 and 4.1. Any other level, higher or lower,
            // fails with "Level".
            if ((MPEG4Level.Level_4_1 != mpeg4.Level)
                &&(MPEG4Level.Level_4_0 != mpeg4.Level)
                &&(MPEG4Level.Level_3_2 != mpeg4.Level)
                &&(MPEG4Level.Level_3_1 != mpeg4.Level)
                &&(MPEG4Level.Level_3_0 != mpeg4.Level))
            {
                OutPutErrorLog("Level");
                return false;
            }

            //vui_parameters_present_flag が 1 であること
            //  timing_info_present_flag が 1 であること
            //  fixed_frame_rate_flag が 1 であること
            if (!mpeg4.Vui_parameters_present_flag)
            {
                // The VUI flag is tested first. The timing and fixed-frame-rate checks after it
                // report their own names, so a missing VUI is reported as
                // "Vui_parameters_present_flag" rather than a timing flag.
                OutPutErrorLog("Vui_parameters_present_flag");
                return false;
            }
            if (!mpeg4.Timing_info_present_flag)
            {
                OutPutErrorLog("Timing_info_present_flag");
                return false;
            }
            if (!mpeg4.Fixed_frame_rate_flag)
            {
                OutPutErrorLog("Fixed_frame_rate_flag");
                return false;
            }

            //gaps_in_frame_num_value_allowed_flag が 0 であること
            if (mpeg4.Gaps_in_frame_num_value_allowed_flag)
            {
                // Gaps in frame numbering must not be allowed. A set flag fails the asset,
                // whatever its format.
                OutPutErrorLog("Gaps_in_frame_num_value_allowed_flag");
                return false;
            }

            //profile_idc が 100（High Profile）であることの場合
            if ((MPEG4Profile.HighProfile == mpeg4.Profile)
                && (1 != mpeg4.Chroma_format_idc))
            {
                //  chroma_format_idc が 1 であること
                OutPutErrorLog("Chroma_format_idc");
                // Reached only for High profile with a chroma format other than 1, which the
                // standard defines as 4:2:0. The later crop-offset arithmetic in the format checks
                // assumes this 4:2:0 layout.
                return false;
            }

            // Both interim video types accept only progressive formats. If this rule were removed,
            // interim interlaced assets would reach the format checks and could pass.
            if ((VideoType.VideoType_FullSizeBdInterim == ((VideoAsset)mpeg4).VideoType)
                || (VideoType.VideoType_SimpleBdInterim == ((VideoAsset)mpeg4).VideoType))
            {
                // 1080i, 576i and 480i are rejected here, before the format dispatch runs. For
                // example, an interim 1080i asset fails with "VideoFormat" even if all its 1080i
                // parameters are correct.
                if ((VideoFormatCode.Format_1080i == ((VideoAsset)mpeg4).VideoFormat)
                    || (VideoFormatCode.Format_576i == ((VideoAsset)mpeg4).VideoFormat)
                    || (VideoFormatCode.Format_480i == ((VideoAsset)mpeg4).VideoFormat))
                {
                    OutPutErrorLog("VideoFormat");
                    return false;
                }
            }

            // Every common rule passed. BdAnalyze now runs the check for the asset's specific
            // format.
            return true;
        }

        /// <summary>
        /// 480i 檢查
        /// </summary>
        private Boolean Format_480iCheck()
        {
            //  horizontal_size_value が 720 であること
            //  vertical_size_value が 480 であること
            //  frame_rate_code が 4 （29.97 フレーム/秒）であること
            //  pic_width_in_mbs_minus1 が 44 であること
            //  pic_height_in_map_units_minus1 が 14 であること
            //  frame_mbs_only_flag が 0 であること
            //  frame_crop_left_offset が 0 であること
            //  frame_crop_right_offset が 0 であること
            //  frame_crop_top_offset が 0 であること
            //  frame_crop_bottom_offset が 0 であること
            //  colour_description_present_flag が 1 であることの場合
            //      colour_primaries が 6 であること
            //      transfer_characteristics が 6 であること
            //      matrix_coefficients は、 6 であること
            //  或いは、 colour_description_present_flag は 0
            //  video_full_range_flag が 0 であること
            //  chroma_loc_info_present_flag が 0 であること

            if (mpeg4.HorizontalSize != 720)
            {
                // The checks run in a fixed order and stop at the first mismatch. Each one writes
                // its own parameter name just before returning false, so the reported name always
                // matches the check that failed.
                OutPutErrorLog("HorizontalSize");
                return false;
            }
            if (mpeg4.VerticalSize != 480)
            {
                OutPutErrorLog("VerticalSize");
                return false;
            }
            // FrameRateCode is read through the VideoAsset view of the asset. Only 29.97 passes
            // for 480i.
            if (((VideoAsset)mpeg4).FrameRateCode != VideoFrameRate.Rate_29_97)
            {
                OutPutErrorLog("FrameRateCode");
                return false;
            }
            // Aspect_ratio_idc accepts 3 or 5 here, a different pair from the 2 or 4 accepted for
            // 576i.
            if ((3 != mpeg4.Aspect_ratio_idc)
                && (5 != mpeg4.Aspect_ratio_idc))
            {
                OutPutErrorLog("Aspect_ratio_idc");
                return false;
            }

            // In H.264 the width is (pic_width_in_mbs_minus1 + 1) × 16 luma samples, so 44 gives
            // 45 × 16 = 720, matching the HorizontalSize check above.
            if (44 != mpeg4.Pic_width_in_mbs_minus1)
            {
                OutPutErrorLog("Pic_width_in_mbs_minus1");
                return false;
            }
            // For interlaced coding, where frame_mbs_only_flag is 0, a map unit is a pair of
            // macroblock rows (32 lines). So 14 gives 15 × 32 = 480 lines, with no crop needed.
            if (14 != mpeg4.Pic_height_in_map_units_minus1)
            {
                OutPutErrorLog("Pic_height_in_map_units_minus1");
                return false;
            }
            // 480i must be coded as fields, so a set frame_mbs_only_flag fails. The map-unit
            // height used above depends on this flag being clear.
            if (mpeg4.FrameMbsOnlyFlag)
            {
                OutPutErrorLog("FrameMbsOnlyFlag");
                return false;
            }
            // All four crop offsets must be zero, because the coded size 720×480 already equals
            // the display size.
            if (0 != mpeg4.Frame_crop_left_offset)
            {
                OutPutErrorLog("Frame_crop_left_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_right_offset)
            {
                OutPutErrorLog("Frame_crop_right_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_top_offset)
            {
                OutPutErrorLog("Frame_crop_top_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_bottom_offset)
            {
                OutPutErrorLog("Frame_crop_bottom_offset");
                return false;
            }
            // The three colour fields are compared only when colour description is present.
            // Without it, any stored values are ignored and this step passes.
            if (mpeg4.Colour_description_present_flag)
            {
                // For 480i all three colour fields must equal 6. The first one that differs is
                // reported.
                if (6 != mpeg4.Colour_primaries)
                {
                    OutPutErrorLog("Colour_primaries");
                    return false;
                }
                if (6 != mpeg4.Transfer_characteristics)
                {
                    OutPutErrorLog("Transfer_characteristics");
                    return false;
                }
                if (6 != mpeg4.Matrix_coefficients)
                {
                    OutPutErrorLog("Matrix_coefficients");
                    return false;
                }

            }
            // The full-range flag and the chroma location flag must both be clear. They are the
            // last two rules for this format.
            if (mpeg4.Video_full_range_flag)
            {
                OutPutErrorLog("Video_full_range_flag");
                return false;
            }
            if (mpeg4.Chroma_loc_info_present_flag)
            {
                OutPutErrorLog("Chroma_loc_info_present_flag");
                return false;
            }

            // Every 480i rule passed, so BdAnalyze goes on to the timestamp warning and Success.
            return true;
        }

        /// <summary>
        /// 576i 檢查
        /// </summary>
        private Boolean Format_576iCheck()
        {
            //  horizontal_size_value が 720 であること
            //  vertical_size_value が 576 であること
            //  frame_rate_code が 3 （25 フレーム/秒）であること
            //  aspect_ratio_information が 4（アスペクト比 16:9）
            //  または 2（アスペクト比 4:3）であること
            //  pic_width_in_mbs_minus1 が 44 であること
            //  pic_height_in_map_units_minus1 が 17 であること
            //  frame_mbs_only_flag が 0 であること
            //  frame_crop_left_offset が 0 であること
            //  frame_crop_right_offset が 0 であること
            //  frame_crop_top_offset が 0 であること
            //  frame_crop_bottom_offset が 0 であること
            //  colour_description_present_flag が 1 であることの場合
            //      colour_primaries が 5 であること
            //      transfer_characteristics が 5 であること
            //      matrix_coefficients は、 5 であること
            //  或いは、 colour_description_present_flag は 0
            //  video_full_range_flag が 0 であること
            //  chroma_loc_info_present_flag が 0 であること

            if (mpeg4.HorizontalSize != 720)
            {
                OutPutErrorLog("HorizontalSize");
                return false;
            }
            // The 576i check matches the 480i check in structure. It differs in height, frame
            // rate, accepted aspect codes, map-unit count and colour values.
            if (mpeg4.VerticalSize != 576)
            {
                OutPutErrorLog("VerticalSize");
                return false;
            }
            // Only the 25 frames per second code passes for 576i.
            if (((VideoAsset)mpeg4).FrameRateCode != VideoFrameRate.Rate_25_00)
            {
                OutPutErrorLog("FrameRateCode");
                return false;
            }
            // Both accepted codes pass equally; any other aspect ratio code fails.
            if ((2 != mpeg4.Aspect_ratio_idc)
                && (4 != mpeg4.Aspect_ratio_idc))
            {
                OutPutErrorLog("Aspect_ratio_idc");
                return false;
            }

            // Width in macroblocks is the same as 480i: (44 + 1) × 16 = 720.
            if (44 != mpeg4.Pic_width_in_mbs_minus1)
            {
                OutPutErrorLog("Pic_width_in_mbs_minus1");
                return false;
            }
            // With field coding, 17 gives 18 × 32 = 576 lines, matching VerticalSize, so every
            // crop offset below must be zero.
            if (17 != mpeg4.Pic_height_in_map_units_minus1)
            {
                OutPutErrorLog("Pic_height_in_map_units_minus1");
                return false;
            }
            if (mpeg4.FrameMbsOnlyFlag)
            {
                OutPutErrorLog("FrameMbsOnlyFlag");
                return false;
            }
            if (0 != mpeg4.Frame_crop_left_offset)
            {
                OutPutErrorLog("Frame_crop_left_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_right_offset)
            {
                OutPutErrorLog("Frame_crop_right_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_top_offset)
            {
                OutPutErrorLog("Frame_crop_top_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_bottom_offset)
            {
                OutPutErrorLog("Frame_crop_bottom_offset");
                return false;
            }
            // When colour description is present, all three colour fields must equal 5 for 576i,
            // unlike the value 6 used for 480i.
            if (mpeg4.Colour_description_present_flag)
            {
                if (5 != mpeg4.Colour_primaries)
                {
                    OutPutErrorLog("Colour_primaries");
                    return false;
                }
                if (5 != mpeg4.Transfer_characteristics)
                {
                    OutPutErrorLog("Transfer_characteristics");
                    return false;
                }
                if (5 != mpeg4.Matrix_coefficients)
                {
                    OutPutErrorLog("Matrix_coefficients");
                    return false;
                }

            }
            if (mpeg4.Video_full_range_flag)
            {
                OutPutErrorLog("Video_full_range_flag");
                return false;
            }
            if (mpeg4.Chroma_loc_info_present_flag)
            {
                OutPutErrorLog("Chroma_loc_info_present_flag");
                return false;
            }

            // Every 576i rule passed.
            return true;
        }

        /// <summary>
        /// 1080i 檢查
        /// </summary>
        private Boolean Format_1080iCheck()
        {
            // Two widths are accepted for 1080i. The 1920 and 1440 branches differ only in their
            // aspect ratio rule and width in macroblocks; any other width falls to the final else
            // branch.
            if (mpeg4.HorizontalSize == 1920)
            {
                //  horizontal_size_value は、1920 であること
                //  frame_rate_code が 4（29.97 フレーム/秒）または 3（25 フレーム/秒）のいずれかであること
                //  aspect_ratio_information が 1（正方形）であること
                //  pic_width_in_mbs_minus1 は、 119 であること
                //  pic_height_in_map_units_minus1 は、 33 であること
                //  frame_mbs_only_flag が 0 であること
                //  frame_crop_left_offset が 0 であること
                //  frame_crop_right_offset が 0 であること
                //  frame_crop_top_offset が 0 であること
                //  frame_crop_bottom_offset が 2 であること
                //  colour_description_present_flag が 1 であることの場合
                //      colour_primaries は、 1 であること
                //      transfer_characteristics か 1 であること
                //      matrix_coefficients が 1 であること
                //  或いは、 colour_description_present_flag は 0
                //  video_full_range_flag が 0 であること
                //  chroma_loc_info_present_flag が 0 であること
                if ((VideoFrameRate.Rate_29_97 != ((VideoAsset)mpeg4).FrameRateCode)
                    && (VideoFrameRate.Rate_25_00 != ((VideoAsset)mpeg4).FrameRateCode))
                {
                    // Either 29.97 or 25 passes for both 1080i widths.
                    OutPutErrorLog("FrameRateCode");
                    return false;
                }
                // The 1920 width needs aspect ratio code 1; the 1440 branch accepts different
                // codes.
                if (1 != mpeg4.Aspect_ratio_idc)
                {
                    OutPutErrorLog("Aspect_ratio_idc");
                    return false;
                }
                // 119 gives 120 × 16 = 1920 samples.
                if (119 != mpeg4.Pic_width_in_mbs_minus1)
                {
                    OutPutErrorLog("Pic_width_in_mbs_minus1");
                    return false;
                }
                // With field coding, 33 gives 34 × 32 = 1088 coded lines, which is 8 more than the
                // 1080 displayed, so bottom cropping is required.
                if (33 != mpeg4.Pic_height_in_map_units_minus1)
                {
                    OutPutErrorLog("Pic_height_in_map_units_minus1");
                    return false;
                }
                if (mpeg4.FrameMbsOnlyFlag)
                {
                    OutPutErrorLog("FrameMbsOnlyFlag");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_left_offset)
                {
                    OutPutErrorLog("Frame_crop_left_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_right_offset)
                {
                    OutPutErrorLog("Frame_crop_right_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_top_offset)
                {
                    OutPutErrorLog("Frame_crop_top_offset");
                    return false;
                }
                // For 4:2:0 interlaced video the H.264 vertical crop unit is 4 lines. So 2 × 4 = 8
                // lines are removed, and 1088 − 8 = 1080. Any other value gives a wrong display
                // height.
                if (2 != mpeg4.Frame_crop_bottom_offset)
                {
                    OutPutErrorLog("Frame_crop_bottom_offset");
                    return false;
                }
                // The colour fields must all be 1 for 1080i when present, in both width branches.
                if (mpeg4.Colour_description_present_flag)
                {
                    if (1 != mpeg4.Colour_primaries)
                    {
                        OutPutErrorLog("Colour_primaries");
                        return false;
                    }
                    if (1 != mpeg4.Transfer_characteristics)
                    {
                        OutPutErrorLog("Transfer_characteristics");
                        return false;
                    }
                    if (1 != mpeg4.Matrix_coefficients)
                    {
                        OutPutErrorLog("Matrix_coefficients");
                        return false;
                    }

                }
                if (mpeg4.Video_full_range_flag)
                {
                    OutPutErrorLog("Video_full_range_flag");
                    return false;
                }
                if (mpeg4.Chroma_loc_info_present_flag)
                {
                    OutPutErrorLog("Chroma_loc_info_present_flag");
                    return false;
                }
            }
            else if (mpeg4.HorizontalSize == 1440)
            {
                //  horizontal_size_value は、 1440 であること
                //  frame_rate_code が 4（29.97 フレーム/秒）または 3（25 フレーム/秒）のいずれかであること
                //  aspect_ratio_idc が 14（アスペクト比 16:9, 1440x1080 サンプル）または 255（インジケーターして、16:9, 1440x1080 サンプルにサンプルアスペクト比）であること
                //  pic_width_in_mbs_minus1 が 89 であること
                //  pic_height_in_map_units_minus1 が 33 であること
                //  frame_mbs_only_flag が 0 であること
                //  frame_crop_left_offset が 0 であること
                //  frame_crop_right_offset が 0 であること
                //  frame_crop_top_offset が 0 であること
                //  frame_crop_bottom_offset が 2 であること
                //  colour_description_present_flag が 1 であることの場合
                //      colour_primaries は、 1 であること
                //      transfer_characteristics は、 1 であること
                //      matrix_coefficients が 1 であること
                //  或いは、 colour_description_present_flag は 0
                //  video_full_range_flag が 0 であること
                //  chroma_loc_info_present_flag が 0 であること
                if ((VideoFrameRate.Rate_29_97 != ((VideoAsset)mpeg4).FrameRateCode)
                    && (VideoFrameRate.Rate_25_00 != ((VideoAsset)mpeg4).FrameRateCode))
                {
                    OutPutErrorLog("FrameRateCode");
                    return false;
                }
                // The 1440-wide branch accepts 14 or 255 for the aspect ratio code, instead of 1.
                if ((14 != mpeg4.Aspect_ratio_idc)
                    && (255 != mpeg4.Aspect_ratio_idc))
                {
                    OutPutErrorLog("Aspect_ratio_idc");
                    return false;
                }
                // 89 gives 90 × 16 = 1440 samples.
                if (89 != mpeg4.Pic_width_in_mbs_minus1)
                {
                    OutPutErrorLog("Pic_width_in_mbs_minus1");
                    return false;
                }
                // The height rule is shared with the 1920 branch: 34 × 32 = 1088 coded lines,
                // cropped below to 1080.
                if (33 != mpeg4.Pic_height_in_map_units_minus1)
                {
                    OutPutErrorLog("Pic_height_in_map_units_minus1");
                    return false;
                }
                if (mpeg4.FrameMbsOnlyFlag)
                {
                    OutPutErrorLog("FrameMbsOnlyFlag");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_left_offset)
                {
                    OutPutErrorLog("Frame_crop_left_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_right_offset)
                {
                    OutPutErrorLog("Frame_crop_right_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_top_offset)
                {
                    OutPutErrorLog("Frame_crop_top_offset");
                    return false;
                }
                // The same 8-line bottom crop as the 1920 branch, because the coded height is the
                // same.
                if (2 != mpeg4.Frame_crop_bottom_offset)
                {
                    OutPutErrorLog("Frame_crop_bottom_offset");
                    return false;
                }
                if (mpeg4.Colour_description_present_flag)
                {
                    if (1 != mpeg4.Colour_primaries)
                    {
                        OutPutErrorLog("Colour_primaries");
                        return false;
                    }
                    if (1 != mpeg4.Transfer_characteristics)
                    {
                        OutPutErrorLog("Transfer_characteristics");
                        return false;
                    }
                    if (1 != mpeg4.Matrix_coefficients)
                    {
                        OutPutErrorLog("Matrix_coefficients");
                        return false;
                    }

                }
                if (mpeg4.Video_full_range_flag)
                {
                    OutPutErrorLog("Video_full_range_flag");
                    return false;
                }
                if (mpeg4.Chroma_loc_info_present_flag)
                {
                    OutPutErrorLog("Chroma_loc_info_present_flag");
                    return false;
                }
            }
            else
            {
                // A width other than 1920 or 1440 fails here without checking any other 1080i
                // parameter.
                OutPutErrorLog("HorizontalSize");
                return false;
            }

            // Reached only when one of the two width branches passed completely.
            return true;
        }

        /// <summary>
        /// 1080p 檢查
        /// </summary>
        private Boolean Format_1080pCheck()
        {
            // 1080p splits by width just like 1080i. It differs in frame rates,
            // frame_mbs_only_flag, map-unit count and crop value.
            if (mpeg4.HorizontalSize == 1920)
            {
                // 	horizontal_size_value は、1920 であること
                //  frame_rate_code が 2（23.976 フレーム/秒）または 1（24 フレーム/秒）のいずれかであること
                //  aspect_ratio_information が 1（正方形）であること
                //  pic_width_in_mbs_minus1 は、 119 であること
                //  pic_height_in_map_units_minus1 は、 67 であること
                //  frame_mbs_only_flag が 1 であること
                //  frame_crop_left_offset が 0 であること
                //  frame_crop_right_offset が 0 であること
                //  frame_crop_top_offset が 0 であること
                //  frame_crop_bottom_offset が 4 であること
                //  colour_description_present_flag が 1 であることの場合
                //      colour_primaries が 1 であること
                //      transfer_characteristics が 1 であること
                //      matrix_coefficients が 1 であること
                //  或いは、colour_description_present_flag は 0
                //  video_full_range_flag が 0 であること
                //  chroma_loc_info_present_flag が 0 であること
                if ((VideoFrameRate.Rate_23_97 != ((VideoAsset)mpeg4).FrameRateCode)
                    && (VideoFrameRate.Rate_24_00 != ((VideoAsset)mpeg4).FrameRateCode))
                {
                    // Only 23.976 or 24 frames per second pass for 1080p.
                    OutPutErrorLog("FrameRateCode");
                    return false;
                }
                if (1 != mpeg4.Aspect_ratio_idc)
                {
                    OutPutErrorLog("Aspect_ratio_idc");
                    return false;
                }
                // 119 gives 120 × 16 = 1920 samples.
                if (119 != mpeg4.Pic_width_in_mbs_minus1)
                {
                    OutPutErrorLog("Pic_width_in_mbs_minus1");
                    return false;
                }
                // With frame coding each map unit is one macroblock row (16 lines), so 67 gives 68
                // × 16 = 1088 coded lines.
                if (67 != mpeg4.Pic_height_in_map_units_minus1)
                {
                    OutPutErrorLog("Pic_height_in_map_units_minus1");
                    return false;
                }
                // Progressive coding requires frame_mbs_only_flag to be set, the reverse of the
                // interlaced checks. The map-unit height above depends on it.
                if (!mpeg4.FrameMbsOnlyFlag)
                {
                    OutPutErrorLog("FrameMbsOnlyFlag");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_left_offset)
                {
                    OutPutErrorLog("Frame_crop_left_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_right_offset)
                {
                    OutPutErrorLog("Frame_crop_right_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_top_offset)
                {
                    OutPutErrorLog("Frame_crop_top_offset");
                    return false;
                }
                // For 4:2:0 frame-only video the crop unit is 2 lines, so 4 × 2 = 8 lines are
                // removed, and 1088 − 8 = 1080. This is the same 8 lines the interlaced check
                // expresses as 2.
                if (4 != mpeg4.Frame_crop_bottom_offset)
                {
                    OutPutErrorLog("Frame_crop_bottom_offset");
                    return false;
                }
                if (mpeg4.Colour_description_present_flag)
                {
                    if (1 != mpeg4.Colour_primaries)
                    {
                        OutPutErrorLog("Colour_primaries");
                        return false;
                    }
                    if (1 != mpeg4.Transfer_characteristics)
                    {
                        OutPutErrorLog("Transfer_characteristics");
                        return false;
                    }
                    if (1 != mpeg4.Matrix_coefficients)
                    {
                        OutPutErrorLog("Matrix_coefficients");
                        return false;
                    }

                }
                if (mpeg4.Video_full_range_flag)
                {
                    OutPutErrorLog("Video_full_range_flag");
                    return false;
                }
                if (mpeg4.Chroma_loc_info_present_flag)
                {
                    OutPutErrorLog("Chroma_loc_info_present_flag");
                    return false;
                }
            }
            else if (mpeg4.HorizontalSize == 1440)
            {
                //  horizontal_size_value は、 1440 であること
                //  frame_rate_code が 2（23.976 フレーム/秒）または 1（24 フレーム/秒）のいずれかであること
                //  aspect_ratio_idc が 14（アスペクト比 16:9, 1440x1080 サンプル）または 255（インジケーターして、16:9, 1440x1080 サンプルにサンプルアスペクト比）であること
                //  pic_width_in_mbs_minus1 が 89 であること
                //  pic_height_in_map_units_minus1 が 67 であること
                //  frame_mbs_only_flag が 1 であること
                //  frame_crop_left_offset が 0 であること
                //  frame_crop_right_offset が 0 であること
                //  frame_crop_top_offset が 0 であること
                //  frame_crop_bottom_offset が 4 であること
                //  colour_description_present_flag が 1 であることの場合
                //      colour_primaries は、 1 であること
                //      transfer_characteristics は、 1 であること
                //      matrix_coefficients が 1 であること
                //  或いは、colour_description_present_flag は 0
                //  video_full_range_flag が 0 であること
                //  chroma_loc_info_present_flag が 0 であること
                if ((VideoFrameRate.Rate_23_97 != ((VideoAsset)mpeg4).FrameRateCode)
                    && (VideoFrameRate.Rate_24_00 != ((VideoAsset)mpeg4).FrameRateCode))
                {
                    // Same frame rate rule as the 1920-wide progressive branch.
                    OutPutErrorLog("FrameRateCode");
                    return false;
                }
                // Like 1080i at 1440 wide, this branch accepts aspect ratio codes 14 or 255.
                if ((14 != mpeg4.Aspect_ratio_idc)
                    && (255 != mpeg4.Aspect_ratio_idc))
                {
                    OutPutErrorLog("Aspect_ratio_idc");
                    return false;
                }
                // 89 gives 90 × 16 = 1440 samples.
                if (89 != mpeg4.Pic_width_in_mbs_minus1)
                {
                    OutPutErrorLog("Pic_width_in_mbs_minus1");
                    return false;
                }
                // Same coded height as the 1920 branch: 68 × 16 = 1088.
                if (67 != mpeg4.Pic_height_in_map_units_minus1)
                {
                    OutPutErrorLog("Pic_height_in_map_units_minus1");
                    return false;
                }
                if (!mpeg4.FrameMbsOnlyFlag)
                {
                    OutPutErrorLog("FrameMbsOnlyFlag");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_left_offset)
                {
                    OutPutErrorLog("Frame_crop_left_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_right_offset)
                {
                    OutPutErrorLog("Frame_crop_right_offset");
                    return false;
                }
                if (0 != mpeg4.Frame_crop_top_offset)
                {
                    OutPutErrorLog("Frame_crop_top_offset");
                    return false;
                }
                // The same 4-unit bottom crop gives 1080 displayed lines.
                if (4 != mpeg4.Frame_crop_bottom_offset)
                {
                    OutPutErrorLog("Frame_crop_bottom_offset");
                    return false;
                }
                if (mpeg4.Colour_description_present_flag)
                {
                    if (1 != mpeg4.Colour_primaries)
                    {
                        OutPutErrorLog("Colour_primaries");
                        return false;
                    }
                    if (1 != mpeg4.Transfer_characteristics)
                    {
                        OutPutErrorLog("Transfer_characteristics");
                        return false;
                    }
                    if (1 != mpeg4.Matrix_coefficients)
                    {
                        OutPutErrorLog("Matrix_coefficients");
                        return false;
                    }

                }
                if (mpeg4.Video_full_range_flag)
                {
                    OutPutErrorLog("Video_full_range_flag");
                    return false;
                }
                if (mpeg4.Chroma_loc_info_present_flag)
                {
                    OutPutErrorLog("Chroma_loc_info_present_flag");
                    return false;
                }
            }
            else
            {
                // Any width other than the two handled ones ends the 1080p check with
                // "HorizontalSize".
                OutPutErrorLog("HorizontalSize");
                return false;
            }

            // Reached only when one of the two 1080p width branches passed completely.
            return true;
        }

        /// <summary>
        /// 720p 檢查
        /// </summary>
        private Boolean Format_720pCheck()
        {
            //  frame_rate_code が 7（59.94 フレーム/秒）、6（50 フレーム/秒）、2（23.976 フレーム/秒）または 1（24 フレーム/秒）のいずれかであること
            //  aspect_ratio_information が 1（正方形）であること
            //  pic_width_in_mbs_minus1 が 79 であること
            //  pic_height_in_map_units_minus1 が 44 であること
            //  frame_mbs_only_flag が 1 であること
            //  frame_crop_left_offset が 0 であること
            //  frame_crop_right_offset が 0 であること
            //  frame_crop_top_offset が 0 であること
            //  frame_crop_bottom_offset が 0 であること
            //  colour_description_present_flag が 1 であることの場合
            //      colour_primaries が 1 であること
            //      transfer_characteristics が 1 であること
            //      matrix_coefficients が 1 であること
            //  或いは、colour_description_present_flag は 0
            //  video_full_range_flag が 0 であること
            //  chroma_loc_info_present_flag が 0 であること
            if ((VideoFrameRate.Rate_59_94 != ((VideoAsset)mpeg4).FrameRateCode)
                && (VideoFrameRate.Rate_50_00 != ((VideoAsset)mpeg4).FrameRateCode)
                && (VideoFrameRate.Rate_23_97 != ((VideoAsset)mpeg4).FrameRateCode)
                && (VideoFrameRate.Rate_24_00 != ((VideoAsset)mpeg4).FrameRateCode))
            {
                // Four frame rates pass for 720p: 59.94, 50, 23.976 and 24. Any other code fails.
                OutPutErrorLog("FrameRateCode");
                return false;
            }
            if (1 != mpeg4.Aspect_ratio_idc)
            {
                OutPutErrorLog("Aspect_ratio_idc");
                return false;
            }
            // 79 gives 80 × 16 = 1280 samples.
            if (79 != mpeg4.Pic_width_in_mbs_minus1)
            {
                OutPutErrorLog("Pic_width_in_mbs_minus1");
                return false;
            }
            // With frame coding, 44 gives 45 × 16 = 720 lines exactly. So, unlike 1080p, the
            // bottom crop checked below must be 0.
            if (44 != mpeg4.Pic_height_in_map_units_minus1)
            {
                OutPutErrorLog("Pic_height_in_map_units_minus1");
                return false;
            }
            // 720p is progressive only, so frame_mbs_only_flag must be set.
            if (!mpeg4.FrameMbsOnlyFlag)
            {
                OutPutErrorLog("FrameMbsOnlyFlag");
                return false;
            }
            if (0 != mpeg4.Frame_crop_left_offset)
            {
                OutPutErrorLog("Frame_crop_left_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_right_offset)
            {
                OutPutErrorLog("Frame_crop_right_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_top_offset)
            {
                OutPutErrorLog("Frame_crop_top_offset");
                return false;
            }
            if (0 != mpeg4.Frame_crop_bottom_offset)
            {
                OutPutErrorLog("Frame_crop_bottom_offset");
                return false;
            }
            // The colour fields must all be 1 when present, as in the HD checks above.
            if (mpeg4.Colour_description_present_flag)
            {
                if (1 != mpeg4.Colour_primaries)
                {
                    OutPutErrorLog("Colour_primaries");
                    return false;
                }
                if (1 != mpeg4.Transfer_characteristics)
                {
                    OutPutErrorLog("Transfer_characteristics");
                    return false;
                }
                if (1 != mpeg4.Matrix_coefficients)
                {
                    OutPutErrorLog("Matrix_coefficients");
                    return false;
                }

            }
            if (mpeg4.Video_full_range_flag)
            {
                OutPutErrorLog("Video_full_range_flag");
                return false;
            }
            if (mpeg4.Chroma_loc_info_present_flag)
            {
                OutPutErrorLog("Chroma_loc_info_present_flag");
                return false;
            }

            // Every 720p rule passed.
            return true;
        }

        /// <summary>
        /// 紀錄錯誤訊息
        /// </summary>
        /// <param name="s_ErrContent">Error 內容</param>
        public void OutPutErrorLog(string s_ErrContent)
        {
            // Each call overwrites the previous name, so only the latest one is kept. Every
            // failing check calls this just before returning false, so the stored name is the
            // parameter that ended the check.
            m_ErrMsg = s_ErrContent;
        }

        /// <summary>
        /// 紀錄錯誤訊息
        /// </summary>
        public AuthAppResult OutPutErrorLog(AuthAppResult resultClass)
        {
            // With no recorded name, the result's code is set back to -1 and its Message is left
            // as it was, so the caller gets a failure without text.
            if (m_ErrMsg == null)
            {
                resultClass.Code = (AuthAppResultCode)(-1);
                return resultClass;
            }

            // The "NotSupported" resource text is used as a format string, with the asset's file
            // path and the recorded parameter name as its two arguments. This reads mpeg4, so
            // BdAnalyze must have assigned it first.
            resultClass.Message = string.Format(MessageResourceAccessor.GetMessage("NotSupported"), mpeg4.FilePath, m_ErrMsg);
            // The spec-error code marks the asset as having a value outside the Blu-ray limits, as
            // distinct from the -1 code for an unhandled or untyped input.
            resultClass.Code = AuthAppResultCode.DataEngine_BdSpecAssetValueError;
            return resultClass;
        }
    }
}
