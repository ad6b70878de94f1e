/*
 * Checks whether a parsed VC-1 video stream meets a fixed set of BD limits, and returns an
 * AuthAppResult that is Success or names the first rule broken. BdAnalyze runs the checks shared
 * by all frame sizes: type, profile, level, frame size for the level, and the required and
 * forbidden sequence-header flags. It then sends the stream to one of four private checkers,
 * picked by vertical size. Each checker tests the coded size, frame rate, aspect ratio, bit rate,
 * buffer size and colour fields for that size. Every check returns at once on failure, so the
 * order of checks decides which message the caller sees.
 */
using System;
using System.Windows.Forms;
using QuareTor.Common;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Objects.Asset;
using QuareTor.Resource;
using QuareTor.UI.Common;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// Holds no state; each call to BdAnalyze reads only the VideoVC1 passed in, so one instance
    /// can be reused for any number of streams.
    /// </summary>
    public class BdVC1ForSecondaryAnalyze : IBdAnalyze
    {
        #region ビデオ一般解析

        /// <summary>
        /// 小分類ビデオ解析
        /// </summary>
        /// <param name="assetClass">クラス</param>
        public AuthAppResult BdAnalyze(Object assetClass)
        {
            // A null or non-VideoVC1 argument fails the `is` test and yields a bare Error with no
            // message, unlike the ESFileFormatError results below.
            if (!(assetClass is VideoVC1))
            {
                // 翻訳対象外
                return new AuthAppResult(AuthAppResultCode.Error);
            }
            // From here on, each failure result carries a localized message formatted with the
            // stream's FilePath as argument {0}.
            VideoVC1 vc1 = (VideoVC1)assetClass;
            // Only the Advanced profile is accepted. This test comes before the level test because
            // the level values checked next are compared as Advanced-profile levels.
            if (vc1.PROFILE != Profile.Advanced)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_ProfileNotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Any level other than L2 or L3 is rejected here. The if/else below therefore treats
            // every non-L3 stream as L2.
            if ((vc1.LEVEL != Level.L2) && (vc1.LEVEL != Level.L3))
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_LevelNotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }
            // Each clause is true when the frame is not that size, so the whole condition is true
            // only when the frame matches none of the listed sizes. For example, 1920x1080 makes
            // the first clause false and passes, while 1920x720 matches no pair and is rejected.
            if (vc1.LEVEL == Level.L3)
            {
                if (((vc1.HorizontalSize != 1920)
                  || (vc1.VerticalSize != 1080)) // 1920x1080
                  && ((vc1.HorizontalSize != 1440)
                  || (vc1.VerticalSize != 1080))  // 1440X1080
                  && ((vc1.HorizontalSize != 1280)
                  || (vc1.VerticalSize != 720)))// 1280X720
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                             MessageResourceAccessor.GetMessage(
                              "ErrorContent_CombinationOfHorizontalSize_VerticalSize_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            else
            {
                // An L2 stream must be exactly 720 wide and either 480 or 576 high; 704x480 fails
                // both clauses.
                if (((vc1.HorizontalSize != 720)
                  || (vc1.VerticalSize != 480)) // 720X480
                  && ((vc1.HorizontalSize != 720)
                  || (vc1.VerticalSize != 576))) // 720X576
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                             MessageResourceAccessor.GetMessage(
                              "ErrorContent_CombinationOfHorizontalSize_VerticalSize_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }

            // The coded width and height are compared only when CODED_SIZE_FLAG is set; when it is
            // clear, these values are not checked at all.
            if (vc1.CODED_SIZE_FLAG)
            {
                // The coded dimensions must equal the maximum coded dimensions exactly. Their
                // allowed values are then pinned per frame size by the checkers below.
                if ((vc1.CODED_WIDTH != vc1.MAX_CODED_WIDTH)
                  || (vc1.CODED_HEIGHT != vc1.MAX_CODED_HEIGHT))
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_CODED_WIDTHandCODED_HEIGHT_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }

            // The checks below require the display extension, aspect ratio, explicit frame rate
            // and HRD parameters to be present. They also forbid the FRAMERATEIND form and
            // pan-scan.
            if (!vc1.DISPLAY_EXT)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_DISPLAY_EXT_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            if (!vc1.ASPECT_RATIO_FLAG)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_ASPECT_LATIO_FLAG_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // A set FRAMERATEIND flag is rejected. This leaves the FRAMERATENR/FRAMERATEDR pair as
            // the only frame-rate form the checkers below need to compare.
            if (vc1.FRAMERATEIND)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_FRAMERATEIND_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            if (!vc1.FRAMERATE_FLAG)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_FRAMERATE_FRAG_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            if (vc1.PANSCAN_FLAG)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_PANSCAN_FLAG_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // An interlaced stream must also have PULLDOWN set. A progressive stream passes
            // whatever PULLDOWN holds.
            if (vc1.INTERLACE&&!vc1.PULLDOWN)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_PULLDOWN_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // L3 streams are capped at 40,000,000 here. L2 streams get their 8,000,000 cap later,
            // in Check525 and Check625.
            if ((vc1.LEVEL == Level.L3) && (vc1.BitRate > 40000000))
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_BitRate_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This is the last check shared by all sizes. A stream that reaches the switch has
            // already passed every common rule.
            if (!vc1.HRD_PARAM_FLAG)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                         MessageResourceAccessor.GetMessage(
                          "ErrorContent_HRD_PARAM_FLAG_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // The size checks above leave only 480 and 576 for L2, and 720 and 1080 for L3. Any
            // stream reaching this switch therefore matches one of the four cases.
            switch (vc1.VerticalSize)
            {
                case 480:
                    return Check525(vc1);
                case 576:
                    return Check625(vc1);
                case 720:
                    return Check720(vc1);
                case 1080:
                    return Check1080(vc1);
            }
            // The size rules above make this fallback unreachable for any stream that got past
            // them. It yields a bare Error with no message.
            return new AuthAppResult(AuthAppResultCode.Error);
        }
        // Check525
        private AuthAppResult Check525(VideoVC1 vc1)
        {
            // The maximum coded size is stored as half the dimension minus one: 2*(359+1)=720 and
            // 2*(239+1)=480, which gives the 720x480 frame.
            if (vc1.MAX_CODED_WIDTH != 359 || vc1.MAX_CODED_HEIGHT != 239)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_MAX_CODED_WIDTHorMAX_CODED_HEIGHT_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }
 
            // Each parenthesised clause is false for exactly one allowed combination: indices 3/2
            // interlaced, 3/2 progressive, 1/1 progressive and 1/2 progressive. The whole
            // condition is true only when none of them matches. For example, 1/1 interlaced makes
            // every clause true and is rejected.
            if((vc1.FRAMERATENR != 3 || vc1.FRAMERATEDR != 2 || !vc1.INTERLACE)
                &&(vc1.FRAMERATENR != 3 || vc1.FRAMERATEDR != 2 || vc1.INTERLACE)
                &&(vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 1 || vc1.INTERLACE)
                &&(vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 2 || vc1.INTERLACE))
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_FRAMERATENRandFRAMERATEDRorINTERLACE_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Only aspect-ratio codes 3 and 5 pass for this size. These codes differ from the ones
            // Check625 and Check1080 accept.
            if ((vc1.ASPECT_RATIO != 3) && (vc1.ASPECT_RATIO != 5))
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This cap of 8,000,000 applies to L2 streams, because L3 streams never reach
            // Check525.
            if (vc1.BitRate > 8000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BitRate_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Every one of the four checkers applies the same buffer ceiling of 30,000,000.
            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BufferSize_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // The three colour fields are checked only when COLOR_FORMAT_FLAG is set. All three
            // must be 6 for this size.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if (vc1.COLOR_PRIM != 6 || vc1.TRANCEFER_CHAR != 6 || vc1.MATRIX_COEF != 6)
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            // Success is returned only after every check in BdAnalyze and in this method has
            // passed.
            return new AuthAppResult(AuthAppResultCode.Success);


        }
    // Check625
        private AuthAppResult Check625(VideoVC1 vc1)
        {
            // 2*(359+1)=720 and 2*(287+1)=576, which matches the 720x576 frame accepted for L2.
            if (vc1.MAX_CODED_WIDTH != 359 || vc1.MAX_CODED_HEIGHT != 287)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Only the pair 2/1 is accepted, and INTERLACE is not checked here. Both interlaced
            // and progressive streams pass, provided BdAnalyze's PULLDOWN rule held for interlaced
            // ones.
            if (vc1.FRAMERATENR != 2 || vc1.FRAMERATEDR != 1)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_FRAMERATENRandFRAMERATEDR_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Only codes 2 and 4 are accepted for this size.
            if ((vc1.ASPECT_RATIO != 2) && (vc1.ASPECT_RATIO != 4))
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This is the same 8,000,000 cap as Check525, and it applies only to L2 streams.
            if (vc1.BitRate > 8000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BitRate_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This is the same 30,000,000 buffer ceiling as the other checkers.
            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BufferSize_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Unlike the 480-line case, primaries and transfer must be 5 while the matrix must be
            // 6.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if (vc1.COLOR_PRIM != 5 || vc1.TRANCEFER_CHAR != 5 || vc1.MATRIX_COEF != 6)
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            // Success is returned only after every check in BdAnalyze and in this method has
            // passed.
            return new AuthAppResult(AuthAppResultCode.Success);
        }
    // Check1080
        private AuthAppResult Check1080(VideoVC1 vc1)
        {
            // Either 959x539 (2*(959+1)=1920 by 2*(539+1)=1080) or 719x539 (1440x1080) is
            // accepted. The outer test skips the inner one when the first pair matches, and a
            // failure is raised only when neither pair matches.
            if (vc1.MAX_CODED_WIDTH != 959 || vc1.MAX_CODED_HEIGHT != 539)
            {
                if (vc1.MAX_CODED_WIDTH != 719 || vc1.MAX_CODED_HEIGHT != 539)
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }

            // The allowed frame-rate pairs depend on scan type. Interlaced streams may use 3/2 or
            // 2/1, and progressive streams may use 1/1 or 1/2. For example, 2/1 progressive fails
            // the else branch.
            if (vc1.INTERLACE)
            {
                if ((vc1.FRAMERATENR != 3 || vc1.FRAMERATEDR != 2)
                    && (vc1.FRAMERATENR != 2 || vc1.FRAMERATEDR != 1))
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_FRAMERATENRandFRAMERATEDRorINTERLACE_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            else
            {
                if ((vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 1)
                    && (vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 2))
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_FRAMERATENRandFRAMERATEDRorINTERLACE_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            // Only codes 1 and 15 pass. Code 15 gets a further check just below.
            if ((vc1.ASPECT_RATIO != 1) && (vc1.ASPECT_RATIO != 15))
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // With code 15 the explicit aspect fields must be exactly 3 by 2. Any other pair
            // reuses the ASPECT_RATIO message.
            if (vc1.ASPECT_RATIO == 15)
            {
                if (vc1.ASPECT_HORIZ_SIZE != 3 || vc1.ASPECT_VERT_SIZE != 2)
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }

            // This repeats the L3 cap of 40,000,000 already enforced in BdAnalyze. No 1080-line
            // stream that reaches this point can fail it.
            if (vc1.BitRate > 40000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BitRate_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This is the same 30,000,000 buffer ceiling as the other checkers.
            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BufferSize_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // For this size all three colour fields must be 1, and only when COLOR_FORMAT_FLAG is
            // set.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if (vc1.COLOR_PRIM != 1 || vc1.TRANCEFER_CHAR != 1 || vc1.MATRIX_COEF != 1)
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            // Success is returned only after every check in BdAnalyze and in this method has
            // passed.
            return new AuthAppResult(AuthAppResultCode.Success);
        }
    // Check720
        private AuthAppResult Check720(VideoVC1 vc1)
        {
            // 2*(639+1)=1280 and 2*(359+1)=720, which matches the only 720-line frame BdAnalyze
            // lets through for L3.
            if (vc1.MAX_CODED_WIDTH != 639 || vc1.MAX_CODED_HEIGHT != 359)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }
            // Each nested test runs only if the pair did not match the one before it. The failure
            // is reached only when the pair is none of 5/2, 4/1, 1/1 or 1/2. For example, 4/1
            // stops at the second test and passes.
            if (vc1.FRAMERATENR != 5 || vc1.FRAMERATEDR != 2)
            {
                if (vc1.FRAMERATENR != 4 || vc1.FRAMERATEDR != 1)
                {
                    if (vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 1)
                    {
                        if (vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 2)
                        {
                            AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                            result.Message = string.Format(
                                  MessageResourceAccessor.GetMessage(
                                      "ErrorContent_FRAMERATENRandFRAMERATEDR_NotSupportedInBDStandard"), vc1.FilePath);
                            return result;
                        }
                    }
                }
            }
            // Any interlaced 720-line stream is rejected, whatever its frame rate or PULLDOWN
            // setting.
            if(vc1.INTERLACE)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_INTERLACE_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // Only code 1 passes here. This is stricter than Check1080, which also allows 15.
            if (vc1.ASPECT_RATIO != 1)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This repeats the 40,000,000 cap that BdAnalyze already applies to L3, and every
            // stream reaching this method is L3.
            if (vc1.BitRate > 40000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BitRate_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // This is the same 30,000,000 buffer ceiling as the other checkers.
            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                result.Message = string.Format(
                      MessageResourceAccessor.GetMessage(
                          "ErrorContent_BufferSize_NotSupportedInBDStandard"), vc1.FilePath);
                return result;
            }

            // The colour rule is the same as for 1080 lines: all three fields must be 1 when the
            // flag is set.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if (vc1.COLOR_PRIM != 1 || vc1.TRANCEFER_CHAR != 1 || vc1.MATRIX_COEF != 1)
                {
                    AuthAppResult result = new AuthAppResult(AuthAppResultCode.ESFileFormatError);
                    result.Message = string.Format(
                          MessageResourceAccessor.GetMessage(
                              "ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard"), vc1.FilePath);
                    return result;
                }
            }
            // Success is returned only after every check in BdAnalyze and in this method has
            // passed.
            return new AuthAppResult(AuthAppResultCode.Success);
        }
        #endregion
    }
}
