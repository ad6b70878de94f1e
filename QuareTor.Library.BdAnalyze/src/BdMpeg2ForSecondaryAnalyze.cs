/*
 * Validates an MPEG-2 video asset used as secondary video against fixed parameter limits and
 * reports the first value that falls outside them. BdAnalyze takes the asset as an untyped object,
 * keeps it in a field, and picks one of four check methods by its vertical size (480, 576, 1080 or
 * 720). Each check method tests bitrate, aspect ratio, profile and level, low delay, horizontal
 * size, the optional display extension, frame rate and VBV buffer size in that order, and stops at
 * the first failure. Failures go through OutPutErrorLog, which writes the message and error code
 * into the result object and hands the same object back.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// セカンダリ・ビデオ用MPEG2アセットのパラメータを解析するクラスです
    /// </summary>
    public class BdMpeg2ForSecondaryAnalyze : IBdAnalyze
    {
        /// <summary>
        /// Set by BdAnalyze on every call and read by all check methods and by OutPutErrorLog. An
        /// instance therefore holds the last analyzed asset, and OutPutErrorLog needs BdAnalyze to
        /// have run first.
        /// </summary>
        private VideoMPEG2 m_VideoMpeg2Class = null;
        /// <summary>
        /// These are used as bit masks as well as exact values: a profile passes when ANDing it
        /// with a constant gives that constant back. For example 0x44 &amp; 0x48 = 0x40, so 0x44
        /// fails the 0x48 test but passes the 0x44 one. Also 0x46 &amp; 0x44 = 0x44, so 0x46 passes
        /// the 0x44 test too.
        /// </summary>
        int Main_Main = 0x48;
        int Main_H_14 = 0x46;
        int Main_High = 0x44;

        public BdMpeg2ForSecondaryAnalyze()
        {
        }

        #region IBdAnalyze メンバー
        public AuthAppResult BdAnalyze(object assetClass)
        {
            AuthAppResult loadResult = new AuthAppResult(AuthAppResultCode.Success);
            // An object of any other type, including null, yields a plain Error code with no
            // message and leaves the stored asset unchanged.
            if (!(assetClass is VideoMPEG2))
            {
                loadResult.Code = AuthAppResultCode.Error;
                return loadResult;
            }
            m_VideoMpeg2Class = (VideoMPEG2)assetClass;
            // Vertical size alone chooses the rule set; horizontal size and frame rate are checked
            // later inside the chosen method.
            switch (m_VideoMpeg2Class.VerticalSize)
            {
                case 480: loadResult = ParamCheckNtsc();
                    break;
                case 576: loadResult = ParamCheckPal();
                    break;
                case 1080: loadResult = ParamCheck1920_1080();
                    break;
                case 720: loadResult = ParamCheck1280_720();
                    break;
                // Any other height, such as 1088, ends here with a "VerticalSize" error and skips
                // the time-stamp warning below.
                default:
                    return OutPutErrorLog(loadResult, "VerticalSize");
            }
            // A reset start time only adds a warning to the result log and does not turn a
            // successful result into a failure. It is not reported when a check has already
            // failed.
            if (loadResult.IsResultSuccess && m_VideoMpeg2Class.IsStartTimeReseted)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "TimeStampIsInvalid", m_VideoMpeg2Class.FilePath);
            }
            return loadResult;
        }
        #endregion


        /// <summary>
        /// Rules for 720x480 secondary video. Because each test returns early, the reported item is
        /// the first failing one in the order below.
        /// </summary>
        private AuthAppResult ParamCheckNtsc()
        {
            AuthAppResult loadResult = new AuthAppResult(AuthAppResultCode.Success);
            // Bitrate < 8,000,000
            // Low_delay = 0
            // Horizontal_size = 720
            // Colour_description = 0 or 1
            // Colour_primaries = 6
            // Transfer_Characteristics = 6
            // Matrix_Coefficients = 6
            // Display_horizontal_size = 720
            // Display_vertical_size = 480
            // frame_rate_code = 0x4
            // フレームレートの組み合わせ {0x2 + true  0x1 + true}
            if (m_VideoMpeg2Class.BitRate > 8000000)
            {
                // The test is strict, so a bitrate of exactly 8,000,000 passes.
                return OutPutErrorLog(loadResult, "BitRate");
            }
            if (AspectRatio.AspectRatio_Reserved_1 != m_VideoMpeg2Class.AspectRatioCode && AspectRatio.AspectRatio_16_9 != m_VideoMpeg2Class.AspectRatioCode)
            {
                return OutPutErrorLog(loadResult, "AspectRatio");
            }
            // An error needs both masks to fail, so a profile containing the bits of 0x48 or of
            // 0x44 is accepted; 0x4C contains both and passes.
            if (Main_Main != (m_VideoMpeg2Class.ProfileAndLevel & Main_Main) &&
                Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High))
            {
                return OutPutErrorLog(loadResult, "ProfileAndLevel");
            }
            if (m_VideoMpeg2Class.LowDelay != 0)
            {
                return OutPutErrorLog(loadResult, "LowDelay");
            }
            if (720 != m_VideoMpeg2Class.HorizontalSize)
            {
                // OutPutErrorLog modifies the object it is given, so returning loadResult
                // afterwards gives the same result as returning the call's value.
                OutPutErrorLog(loadResult, "HorizontalSize");
                return loadResult;
            }
            // The colour and display size rules apply only when the stream has a display
            // extension; without one these fields are not examined at all.
            if (m_VideoMpeg2Class.ExistDisplayExtension)
            {
                // When colour description is absent, the primaries, transfer and matrix values are
                // skipped and only the display size checks below run.
                if (m_VideoMpeg2Class.ColourDescription)
                {
                    if (6 != m_VideoMpeg2Class.ColorPrimaries ||
                        6 != m_VideoMpeg2Class.TransferCharacteristics ||
                        6 != m_VideoMpeg2Class.MatrixCofficients)
                    {
                        return OutPutErrorLog(loadResult, "DisplayExtension");
                    }
                }
                if (m_VideoMpeg2Class.HorizontalSize != m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    OutPutErrorLog(loadResult, "DisplayExtension");
                    return loadResult;
                }
                // VerticalSize is already 480 because of the switch in BdAnalyze, so in practice
                // this compares the display vertical size.
                if (480 != m_VideoMpeg2Class.VerticalSize || 480 != m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    return OutPutErrorLog(loadResult, "DisplayExtension");
                }
            }
            // The accepted pairs are 29.97 with any scan type, or 24.00 or 23.97 only with a
            // progressive sequence. Tracing 23.97 with interlaced scan: it is not 29.97 and not
            // 24.00, and the progressive flag is false, so the innermost test fails and an error
            // is returned.
            if (VideoFrameRate.Rate_29_97 != m_VideoMpeg2Class.FrameRateCode)
            {
                if (VideoFrameRate.Rate_24_00 != m_VideoMpeg2Class.FrameRateCode || !m_VideoMpeg2Class.ProgressiveSequence)
                {
                    if (VideoFrameRate.Rate_23_97 != m_VideoMpeg2Class.FrameRateCode || !m_VideoMpeg2Class.ProgressiveSequence)
                    {
                        // The looked-up resource message, not its key, becomes the item name
                        // inside the formatted error.
                        return OutPutErrorLog(loadResult, MessageResourceAccessor.GetMessage("CombinationOfFrameRateCodeAndProgressiveSequence"));
                    }
                }
            }

            // Exact equality decides the VBV limit, so a profile that passed the mask test with
            // extra bits, such as 0x4C, gets no VBV limit here. The limits are 0x1c0000
            // (1,835,008) for 0x48 and 0x954000 (9,781,248) for 0x44, and a size equal to the
            // limit passes.
            if (m_VideoMpeg2Class.ProfileAndLevel == Main_Main)
            {
                if (m_VideoMpeg2Class.VBVBufferSize > 0x1c0000)
                {
                    return OutPutErrorLog(loadResult, "VBVBufferSize");
                }
            }
            else if (m_VideoMpeg2Class.ProfileAndLevel == Main_High)
            {
                if (m_VideoMpeg2Class.VBVBufferSize > 0x954000)
                {
                    return OutPutErrorLog(loadResult, "VBVBufferSize");
                }
            }

            return loadResult;
        }

        /// <summary>
        /// Rules for 720x576 secondary video, built the same way as the 480-line check. Here the
        /// colour values must be 5, the frame rate must be 25.00 whatever the scan type, and one
        /// VBV limit holds for every profile.
        /// </summary>
        private AuthAppResult ParamCheckPal()
        {
            AuthAppResult loadResult = new AuthAppResult(AuthAppResultCode.Success);
            // Bitrate < 8,000,000
            // Low_delay = 0
            // Horizontal_size = 720
            // Colour_description = 0 or 1
            // Colour_primaries = 5
            // Transfer_Characteristics = 5
            // Matrix_Coefficients = 5
            // Display_horizontal_size = 720
            // Display_vertical_size = 576
            // frame_rate_code = 0x3
            if (m_VideoMpeg2Class.BitRate > 8000000)
            {
                return OutPutErrorLog(loadResult, "BitRate");
            }
            if (AspectRatio.AspectRatio_Reserved_1 != m_VideoMpeg2Class.AspectRatioCode && AspectRatio.AspectRatio_16_9 != m_VideoMpeg2Class.AspectRatioCode)
            {
                return OutPutErrorLog(loadResult, "AspectRatio");
            }
            if (Main_Main != (m_VideoMpeg2Class.ProfileAndLevel & Main_Main) &&
                Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High))
            {
                return OutPutErrorLog(loadResult, "ProfileAndLevel");
            }
            if (m_VideoMpeg2Class.LowDelay != 0)
            {
                return OutPutErrorLog(loadResult, "LowDelay");
            }
            if (720 != m_VideoMpeg2Class.HorizontalSize)
            {
                OutPutErrorLog(loadResult, "HorizontalSize");
                return loadResult;
            }
            if (m_VideoMpeg2Class.ExistDisplayExtension)
            {
                if (m_VideoMpeg2Class.ColourDescription)
                {
                    if (5 != m_VideoMpeg2Class.ColorPrimaries ||
                        5 != m_VideoMpeg2Class.TransferCharacteristics ||
                        5 != m_VideoMpeg2Class.MatrixCofficients)
                    {
                        return OutPutErrorLog(loadResult, "DisplayExtension");
                    }
                }
                if (m_VideoMpeg2Class.HorizontalSize != m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    OutPutErrorLog(loadResult, "DisplayExtension");
                    return loadResult;
                }
                if (576 != m_VideoMpeg2Class.VerticalSize || 576 != m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    return OutPutErrorLog(loadResult, "DisplayExtension");
                }
            }
            if (VideoFrameRate.Rate_25_00 != m_VideoMpeg2Class.FrameRateCode)
            {
                return OutPutErrorLog(loadResult, "FrameRateCode");
            }
            // Unlike in the other checks, this limit does not depend on the profile value.
            if (m_VideoMpeg2Class.VBVBufferSize > 0x954000)
            {
                return OutPutErrorLog(loadResult, "VBVBufferSize");
            }

            return loadResult;
        }

        /// <summary>
        /// Rules for 1080-line video. Widths of 1920 and 1440 are both allowed, and the accepted
        /// profiles are 0x44 and 0x46 rather than 0x48.
        /// </summary>
        private AuthAppResult ParamCheck1920_1080()
        {
            AuthAppResult loadResult = new AuthAppResult(AuthAppResultCode.Success);
            // Bitrate < 40,000,000
            // Low_delay = 0
            // Horizontal_size = 1920 or 1440
            // Display_vertical_size = 1080

            // Progressive_sequence == 1
            // framerate = 2 or 1
            // Progressive_Sequence == 0
            // framerate = 3 or 4

            // Color_Primaries = 1
            // Transfer_Characteristics = 1
            // Matrix_Coefficients = 1
            if (m_VideoMpeg2Class.BitRate > 40000000)
            {
                // The limit here is 40,000,000, five times the standard-definition limit, and
                // equal values pass.
                return OutPutErrorLog(loadResult, "BitRate");
            }
            // HD heights accept 4:3 or 16:9, while the SD checks accept the reserved code or 16:9.
            if (AspectRatio.AspectRatio_4_3 != m_VideoMpeg2Class.AspectRatioCode && AspectRatio.AspectRatio_16_9 != m_VideoMpeg2Class.AspectRatioCode)
            {
                return OutPutErrorLog(loadResult, "AspectRatio");
            }
            if (Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High) &&
                Main_H_14 != (m_VideoMpeg2Class.ProfileAndLevel & Main_H_14))
            {
                return OutPutErrorLog(loadResult, "ProfileAndLevel");
            }
            if (m_VideoMpeg2Class.LowDelay != 0)
            {
                return OutPutErrorLog(loadResult, "LowDelay");
            }
            // The display horizontal size must later equal this value, so a 1440-wide stream with
            // a display extension needs a display width of 1440.
            if (1920 != m_VideoMpeg2Class.HorizontalSize && 1440 != m_VideoMpeg2Class.HorizontalSize)
            {
                OutPutErrorLog(loadResult, "HorizontalSize");
                return loadResult;
            }
            if (m_VideoMpeg2Class.ExistDisplayExtension)
            {
                if (m_VideoMpeg2Class.ColourDescription)
                {
                    if (1 != m_VideoMpeg2Class.ColorPrimaries ||
                        1 != m_VideoMpeg2Class.TransferCharacteristics ||
                        1 != m_VideoMpeg2Class.MatrixCofficients)
                    {
                        return OutPutErrorLog(loadResult, "DisplayExtension");
                    }
                }
                if (m_VideoMpeg2Class.HorizontalSize != m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    OutPutErrorLog(loadResult, "DisplayExtension");
                    return loadResult;
                }
                if (1080 != m_VideoMpeg2Class.VerticalSize || 1080 != m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    return OutPutErrorLog(loadResult, "DisplayExtension");
                }
            }
            // Scan type picks the allowed rates: progressive needs 24.00 or 23.97, and interlaced
            // needs 25.00 or 29.97. For example, 29.97 with a progressive sequence fails the first
            // branch.
            if (m_VideoMpeg2Class.ProgressiveSequence)
            {
                if (VideoFrameRate.Rate_24_00 != m_VideoMpeg2Class.FrameRateCode && VideoFrameRate.Rate_23_97 != m_VideoMpeg2Class.FrameRateCode)
                {
                    return OutPutErrorLog(loadResult, MessageResourceAccessor.GetMessage("CombinationOfFrameRateCodeAndProgressiveSequence"));
                }
            }
            else if (VideoFrameRate.Rate_25_00 != m_VideoMpeg2Class.FrameRateCode && VideoFrameRate.Rate_29_97 != m_VideoMpeg2Class.FrameRateCode)
            {
                return OutPutErrorLog(loadResult, MessageResourceAccessor.GetMessage("CombinationOfFrameRateCodeAndProgressiveSequence"));
            }
            // 0x44 gets 0x954000 (9,781,248) and 0x46 gets 0x700000 (7,340,032). Other profile
            // values that passed the mask get no limit.
            if (Main_High == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (m_VideoMpeg2Class.VBVBufferSize > 0x954000)
                {
                    return OutPutErrorLog(loadResult, "VBVBufferSize");
                }
            }
            else if (Main_H_14 == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (m_VideoMpeg2Class.VBVBufferSize > 0x700000)
                {
                    return OutPutErrorLog(loadResult, "VBVBufferSize");
                }
            }

            return loadResult;
        }

        /// <summary>
        /// Rules for 1280x720 video: only progressive sequences are accepted, with frame rates of
        /// 24.00, 23.97, 60.00 or 59.94.
        /// </summary>
        private AuthAppResult ParamCheck1280_720()
        {
            AuthAppResult loadResult = new AuthAppResult(AuthAppResultCode.Success);
            // Bitrate < 40,000,000
            // Low_delay = 0
            // Horizontal_size = 1280
            // Display_vertical_size = 720
            // Display_horizontal_size = 1280

            // Progressive_sequence == 1
            // frame_rate_code = 1,2,6,7
            //else fail

            // Color_Primaries = 1
            // Transfer_Characteristics = 1
            // Matrix_Coefficients = 1
            if (m_VideoMpeg2Class.BitRate > 40000000)
            {
                return OutPutErrorLog(loadResult, "BitRate");
            }
            if (AspectRatio.AspectRatio_4_3 != m_VideoMpeg2Class.AspectRatioCode && AspectRatio.AspectRatio_16_9 != m_VideoMpeg2Class.AspectRatioCode)
            {
                return OutPutErrorLog(loadResult, "AspectRatio");
            }
            if (Main_High != (m_VideoMpeg2Class.ProfileAndLevel & Main_High) &&
                Main_H_14 != (m_VideoMpeg2Class.ProfileAndLevel & Main_H_14))
            {
                return OutPutErrorLog(loadResult, "ProfileAndLevel");
            }
            if (m_VideoMpeg2Class.LowDelay != 0)
            {
                return OutPutErrorLog(loadResult, "LowDelay");
            }
            if (1280 != m_VideoMpeg2Class.HorizontalSize)
            {
                OutPutErrorLog(loadResult, "HorizontalSize");
                return loadResult;
            }
            if (m_VideoMpeg2Class.ExistDisplayExtension)
            {
                if (m_VideoMpeg2Class.ColourDescription)
                {
                    if (1 != m_VideoMpeg2Class.ColorPrimaries ||
                        1 != m_VideoMpeg2Class.TransferCharacteristics ||
                        1 != m_VideoMpeg2Class.MatrixCofficients)
                    {
                        return OutPutErrorLog(loadResult, "DisplayExtension");
                    }
                }
                if (m_VideoMpeg2Class.HorizontalSize != m_VideoMpeg2Class.DisplayHorizontalSize)
                {
                    OutPutErrorLog(loadResult, "DisplayExtension");
                    return loadResult;
                }
                if (720 != m_VideoMpeg2Class.VerticalSize || 720 != m_VideoMpeg2Class.DisplayVerticalSize)
                {
                    return OutPutErrorLog(loadResult, "DisplayExtension");
                }
            }
            if (m_VideoMpeg2Class.ProgressiveSequence)
            {
                if (VideoFrameRate.Rate_24_00 != m_VideoMpeg2Class.FrameRateCode &&
                    VideoFrameRate.Rate_23_97 != m_VideoMpeg2Class.FrameRateCode &&
                    VideoFrameRate.Rate_60_00 != m_VideoMpeg2Class.FrameRateCode &&
                    VideoFrameRate.Rate_59_94 != m_VideoMpeg2Class.FrameRateCode)
                {
                    return OutPutErrorLog(loadResult, MessageResourceAccessor.GetMessage("CombinationOfFrameRateCodeAndProgressiveSequence"));
                }
            }
            else
            {
                // Any interlaced 720-line stream is rejected here, before the VBV check is
                // reached.
                return OutPutErrorLog(loadResult, MessageResourceAccessor.GetMessage("CombinationOfFrameRateCodeAndVBVBufferSize"));
            }
            if (Main_High == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (m_VideoMpeg2Class.VBVBufferSize > 0x954000)
                {
                    // This item name is a literal string passed straight into the message, not a
                    // resource lookup.
                    return OutPutErrorLog(loadResult, "Combination of FrameRateCode And VBVBufferSize");
                }
            }
            else if (Main_H_14 == m_VideoMpeg2Class.ProfileAndLevel)
            {
                if (m_VideoMpeg2Class.VBVBufferSize > 0x700000)
                {
                    return OutPutErrorLog(loadResult, "Combination of FrameRateCode And VBVBufferSize");
                }
            }

            return loadResult;
        }

        /// <summary>
        /// Fills the result with the "NotSupported" message, formatted with the file path as
        /// argument 0 and the failing item as argument 1, and sets the BD spec value error code. It
        /// writes nothing to the log itself. It returns the same object it was given, so callers
        /// can return the call's value directly.
        /// </summary>
        public AuthAppResult OutPutErrorLog(AuthAppResult resultClass, string s_ErrContent)
        {
            resultClass.Message = String.Format(MessageResourceAccessor.GetMessage("NotSupported"), m_VideoMpeg2Class.FilePath, s_ErrContent);
            resultClass.Code = AuthAppResultCode.DataEngine_BdSpecAssetValueError;
            return resultClass;
        }
    }
}
