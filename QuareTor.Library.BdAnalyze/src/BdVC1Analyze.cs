/*
 * Validates a VC-1 video asset's parsed header values against a fixed table of allowed
 * combinations and reports the first one that fails. BdAnalyze checks the object's type, runs the
 * checks common to every format, then dispatches on VerticalSize to one of four per-format
 * methods. Each of those checks coded size, frame rate pair, interlace, aspect ratio, bit rate,
 * buffer size and color values. Every check returns at once on failure with
 * DataEngine_BdSpecAssetValueError and a localized message formatted with the asset's FilePath, so
 * the order of checks decides which message a caller sees. No state is kept between calls.
 */
using System;
using System.Windows.Forms;
using QuareTor.Common.Error;
using QuareTor.Library.Mui;
using QuareTor.Objects.Asset;
using QuareTor.UI.ProgressBar;
using QuareTor.UI.Log;
using QuareTor.UI.Common;
using QuareTor.Resource;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// BDVideo Analyze.
    /// </summary>
    public class BdVC1Analyze : IBdAnalyze
    {
        #region Constarue
        /// <summary>
        /// Constructor
        /// </summary>
        public BdVC1Analyze()
        {
        }
        #endregion

        #region public Method
        /// <summary>
        /// Analyze VC1
        /// </summary>
        /// <param name="assetClass">VideoVC1 object.</param>
        /// <returns>AuthAppResult.</returns>
        public AuthAppResult BdAnalyze(Object assetClass)
        {
            // Any object that is not a VideoVC1, including null (the is test is false for null),
            // yields a bare Error result with no Message set, unlike every later failure.
            if (!(assetClass is VideoVC1))
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.Error);
                return r;
            }

            // The cast cannot throw here because of the type test just above.
            VideoVC1 vc1 = (VideoVC1)assetClass;

            // Only the Advanced profile passes. This test and the level test run before any size
            // test, so an asset with both a wrong profile and a wrong size reports only the
            // profile.
            if (vc1.PROFILE != Profile.Advanced)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_ProfileNotSupportedInBDStandard")
                    ,vc1.FilePath);

                return r;
            }

            // L2 and L3 are the only accepted levels, and the level accepted here also picks which
            // size table below applies.
            if (vc1.LEVEL != Level.L3 && vc1.LEVEL != Level.L2)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_LevelNotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Width and height are checked as pairs: at L3 a frame passes only if it is exactly
            // 1920x1080, 1440x1080 or 1280x720. For example, 1280x1080 fails because it matches
            // none of the three pairs, even though each of its dimensions appears in some pair.
            if (vc1.LEVEL == Level.L3)
            {
                // Each bracket is false only when both dimensions match that pair, so the && of
                // the brackets is true, and the asset is rejected, only when no pair matches.
                if ((vc1.HorizontalSize != 1920 || vc1.VerticalSize != 1080)
                    && (vc1.HorizontalSize != 1440 || vc1.VerticalSize != 1080)
                    && (vc1.HorizontalSize != 1280 || vc1.VerticalSize != 720))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_CombinationOfHorizontalSize_VerticalSize_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }
            else
            {
                // At L2 only 720x480 and 720x576 pass, so every L2 asset that reaches the switch
                // below goes to Check525 or Check625.
                if ((vc1.HorizontalSize != 720 || vc1.VerticalSize != 480)
                    && (vc1.HorizontalSize != 720 || vc1.VerticalSize != 576)
                    )
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_CombinationOfHorizontalSize_VerticalSize_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }


            // Coded size is compared only when this flag is set; with the flag clear, CODED_WIDTH
            // and CODED_HEIGHT are not read. When it is set, both must equal the maximum coded
            // values, which the format methods then check against fixed numbers.
            if (vc1.CODED_SIZE_FLAG)
            {
                if (vc1.CODED_WIDTH != vc1.MAX_CODED_WIDTH || vc1.CODED_HEIGHT != vc1.MAX_CODED_HEIGHT)
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_CODED_WIDTHandCODED_HEIGHT_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            // This and the following flag checks require DISPLAY_EXT, ASPECT_RATIO_FLAG,
            // FRAMERATE_FLAG and HRD_PARAM_FLAG to be true, and FRAMERATEIND and PANSCAN_FLAG to
            // be false. Each failure has its own message key.
            if (!vc1.DISPLAY_EXT)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_DISPLAY_EXT_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (!vc1.ASPECT_RATIO_FLAG)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_ASPECT_LATIO_FLAG_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.FRAMERATEIND)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATEIND_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (!vc1.FRAMERATE_FLAG)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATE_FRAG_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.PANSCAN_FLAG)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_PANSCAN_FLAG_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // An interlaced asset must also have PULLDOWN set, while a progressive asset passes
            // whatever PULLDOWN holds. Check525 and Check625 require INTERLACE, so both of those
            // formats in effect require PULLDOWN as well.
            if (vc1.INTERLACE && !vc1.PULLDOWN)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_PULLDOWN_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // The limit is inclusive: a BitRate of exactly 40000000 passes and 40000001 fails. L2
            // assets are not limited here; their lower limit is applied in Check525 and Check625.
            if (vc1.LEVEL == Level.L3 && vc1.BitRate > 40000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BitRate_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (!vc1.HRD_PARAM_FLAG)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_HRD_PARAM_FLAG_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Dispatch uses VerticalSize alone, because width was already matched in the size
            // tests above. Both 1920x1080 and 1440x1080 therefore reach Check1080.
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

                // Returns a generic Error with no Message, the same shape as the result for a
                // wrong object type.
                default:
                    return new AuthAppResult(AuthAppResultCode.Error);
            }
        }
        #endregion

        #region private Method
        /// <summary>
        /// Checks for the 720x480 format, reached through BdAnalyze after the common checks. Each
        /// test returns on the first failure, and Success is returned only when all tests pass.
        /// </summary>
        private AuthAppResult Check525(VideoVC1 vc1)
        {
            // Both maximum coded values must match exactly; a mismatch in either one fails.
            if (vc1.MAX_CODED_WIDTH != 359 || vc1.MAX_CODED_HEIGHT != 239)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Only the single pair FRAMERATENR 3 with FRAMERATEDR 2 is accepted; any other pair,
            // such as 2/1, fails.
            if (vc1.FRAMERATENR != 3 || vc1.FRAMERATEDR != 2)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATENRandFRAMERATEDR_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // This format must be interlaced, so together with the PULLDOWN test in BdAnalyze it
            // also needs PULLDOWN set.
            if (!vc1.INTERLACE)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_INTERLACE_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Only ASPECT_RATIO values 3 and 5 pass here; Check625 accepts a different pair of
            // values.
            if (vc1.ASPECT_RATIO != 3 && vc1.ASPECT_RATIO != 5)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // L2 formats get an inclusive bit rate limit of 20000000, lower than the 40000000
            // applied to L3.
            if (vc1.BitRate > 20000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BitRate_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // The inclusive BufferSize limit of 30000000 is the same in all four format methods.
            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BufferSize_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Color values are checked only when COLOR_FORMAT_FLAG is set. Here all three must
            // equal 6, and a mismatch in any one of them fails.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if ((vc1.COLOR_PRIM != 6 || vc1.TRANCEFER_CHAR != 6 || vc1.MATRIX_COEF != 6))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        /// <summary>
        /// Checks for the 720x576 format, in the same order as Check525 but with different expected
        /// values: maximum coded size 359x287, frame rate pair 2/1, aspect ratio 2 or 4, and color
        /// values 5, 5 and 6.
        /// </summary>
        private AuthAppResult Check625(VideoVC1 vc1)
        {
            if (vc1.MAX_CODED_WIDTH != 359 || vc1.MAX_CODED_HEIGHT != 287)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // As in Check525, only one FRAMERATENR/FRAMERATEDR pair is accepted.
            if (vc1.FRAMERATENR != 2 || vc1.FRAMERATEDR != 1)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATENRandFRAMERATEDR_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (!vc1.INTERLACE)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_INTERLACE_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.ASPECT_RATIO != 2 && vc1.ASPECT_RATIO != 4)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.BitRate > 20000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BitRate_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BufferSize_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Unlike Check525, the three color values are not all equal here: COLOR_PRIM and
            // TRANCEFER_CHAR must be 5, while MATRIX_COEF must be 6.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if ((vc1.COLOR_PRIM != 5 || vc1.TRANCEFER_CHAR != 5 || vc1.MATRIX_COEF != 6))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }
        /// <summary>
        /// Checks for the 1920x1080 and 1440x1080 formats. Unlike the other format methods, it
        /// accepts two maximum coded sizes, chooses the allowed frame rate pairs by INTERLACE, and
        /// allows an explicit aspect ratio form.
        /// </summary>
        private AuthAppResult Check1080(VideoVC1 vc1)
        {
            // Passes when the maximum coded size is 959x539 or 719x539, so the height must be 539
            // in either case.
            if ((vc1.MAX_CODED_WIDTH != 959 || vc1.MAX_CODED_HEIGHT != 539)
                && (vc1.MAX_CODED_WIDTH != 719 || vc1.MAX_CODED_HEIGHT != 539))
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // INTERLACE decides which frame rate pairs are allowed, and both branches use one
            // message key. Interlaced assets accept 3/2 or 2/1; progressive assets accept 1/1 or
            // 1/2. For example, an interlaced asset with 1/1 fails, although a progressive asset
            // with 1/1 passes.
            if (vc1.INTERLACE)
            {
                if ((vc1.FRAMERATENR != 3 || vc1.FRAMERATEDR != 2)
                    && (vc1.FRAMERATENR != 2 || vc1.FRAMERATEDR != 1))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATENRandFRAMERATEDRorINTERLACE_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }
            else
            {
                if ((vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 1) &&
                    (vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 2))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATENRandFRAMERATEDRorINTERLACE_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            // Only ASPECT_RATIO values 1 and 15 pass, and the value 15 then needs the explicit
            // size check below.
            if (vc1.ASPECT_RATIO != 1 && vc1.ASPECT_RATIO != 15)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // With ASPECT_RATIO 15, ASPECT_HORIZ_SIZE must be 3 and ASPECT_VERT_SIZE must be 2.
            // For ASPECT_RATIO 1 those two fields are not read. A failure here uses the same
            // message key as a wrong ASPECT_RATIO.
            if (vc1.ASPECT_RATIO == 15)
            {
                if (vc1.ASPECT_HORIZ_SIZE != 3 || vc1.ASPECT_VERT_SIZE != 2)
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            if (vc1.BitRate > 40000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BitRate_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BufferSize_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // When COLOR_FORMAT_FLAG is set, all three color values must be 1 here, as they must
            // in Check720.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if ((vc1.COLOR_PRIM != 1 || vc1.TRANCEFER_CHAR != 1 || vc1.MATRIX_COEF != 1))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }
        /// <summary>
        /// Rules for 1280x720. The maximum coded size must be exactly width 639 and height 359,
        /// and every other pair is rejected.
        /// </summary>
        private AuthAppResult Check720(VideoVC1 vc1)
        {
            if (vc1.MAX_CODED_WIDTH != 639 || vc1.MAX_CODED_HEIGHT != 359)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_MAX_CODED_WIDTHandMAX_CODED_HEIGHT_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Four FRAMERATENR/FRAMERATEDR pairs pass: 5/2, 4/1, 1/1 and 1/2. Each bracket is
            // false only when its exact pair matches, so any other combination, such as 2/1 or
            // 3/2, fails.
            if ((vc1.FRAMERATENR != 5 || vc1.FRAMERATEDR != 2) &&
                (vc1.FRAMERATENR != 4 || vc1.FRAMERATEDR != 1) &&
                (vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 1) &&
                (vc1.FRAMERATENR != 1 || vc1.FRAMERATEDR != 2))
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_FRAMERATENRandFRAMERATEDR_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Unlike the 480 and 576 formats, this one must be progressive. An interlaced 720-line
            // asset fails here even though BdAnalyze accepted it with PULLDOWN set.
            if (vc1.INTERLACE)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_INTERLACE_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // Only ASPECT_RATIO 1 is allowed here, so the value 15 form that Check1080 accepts
            // fails in this format.
            if (vc1.ASPECT_RATIO != 1)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_ASPECT_RATIO_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.BitRate > 40000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BitRate_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            if (vc1.BufferSize > 30000000)
            {
                AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                r.Message = string.Format(
                    MessageResourceAccessor.GetMessage("ErrorContent_BufferSize_NotSupportedInBDStandard")
                    , vc1.FilePath);

                return r;
            }

            // When COLOR_FORMAT_FLAG is clear, none of the three color values is read.
            if (vc1.COLOR_FORMAT_FLAG)
            {
                if ((vc1.COLOR_PRIM != 1 || vc1.TRANCEFER_CHAR != 1 || vc1.MATRIX_COEF != 1))
                {
                    AuthAppResult r = new AuthAppResult(AuthAppResultCode.DataEngine_BdSpecAssetValueError);
                    r.Message = string.Format(
                        MessageResourceAccessor.GetMessage("ErrorContent_COLOR_PRIMandTRANCEFER_CHARandMATRIX_COEF_NotSupportedInBDStandard")
                        , vc1.FilePath);

                    return r;
                }
            }

            return new AuthAppResult(AuthAppResultCode.Success);
        }

        private void OutputErrorLog(string parameter,string filePath)
        {
            LogCtrl.OutPutByKey(
              LogWindowType.Result,
              LogType.Error,
              "NotSupported",
              filePath,
              parameter);
        }
        #endregion
    }
}
