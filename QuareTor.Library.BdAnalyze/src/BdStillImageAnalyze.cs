/*
 * Checks whether a still-image asset meets fixed format rules, logs each failure by message key,
 * and returns a result whose code tells the caller whether the asset passed. The format branch is
 * chosen by the asset's coding type: PNG and TIFF assets must use an indexed-colour palette that
 * can be read, and TIFF also has a compression limit. Every other coding type fails. Width and
 * height are checked only after the format checks pass.
 */
using System.Windows.Forms;

using QuareTor.Common.Error;
using QuareTor.Common;
using QuareTor.Objects.Asset;
using QuareTor.UI.Common;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// check asset
    /// </summary>
    public class BdStillImageAnalyze :IBdAnalyze
    {
        /// <summary>
        /// object width min 
        /// </summary>
        private const uint MIN_OBJECT_WIDTH = 8;

        /// <summary>
        ///  object width max
        /// </summary>
        private const uint MAX_OBJECT_WIDTH = 4096;

        /// <summary>
        /// object height min
        /// </summary>
        private const uint MIN_OBJECT_HEIGHT = 8;

        /// <summary>
        ///  object height max
        /// </summary>
        private const uint MAX_OBJECT_HEIGHT = 4096;

        #region --- Method-------------------------------------------------
        /// <summary>
        /// Holds no state, so one instance can check any number of assets in turn.
        /// </summary>
        public BdStillImageAnalyze()
        {
        }
        /// <summary>
        /// bd analyze
        /// </summary>
        /// <param name="assetClass">asset class</param>
        /// <returns>result</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Starts as Success, and each failed check sets Error and returns at once, so at most
            // one error is logged per call; the palette warning leaves the code at Success.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);
            //可能继承IBdAnalyze接口的对象时传入null
            if (!(assetClass is StillImage))
            {
                // This covers both null and any object that is not a StillImage, and returns Error
                // without writing a log entry.
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            StillImage asset = (StillImage)assetClass;
            if (asset.CodingType == CodingType.Still_PNG)
            {
                // The coding type can say PNG while the object is not a PngAsset; `as` then yields
                // null, giving Error with no log entry.
                PngAsset assetPng = assetClass as PngAsset;
                if (assetPng == null)
                {
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                // In the PNG standard, colour type 3 is indexed-colour, so any other colour type
                // is rejected here.
                if (assetPng.ColorType != 3)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FormatOfColorPaletteIsNotIndexedColor", ((AbstractAsset)assetPng).FilePath);
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                // This instance is replaced by the out argument; a nonzero return from
                // GetPaletteData is treated as failure.
                YUVPalette paletteData = new YUVPalette();
                if (assetPng.GetPaletteData(out paletteData) != 0)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInTheAcquisitionOfPaletteData", ((AbstractAsset)assetPng).FilePath);
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                // The length test short-circuits before index 255 is read, so palettes with fewer
                // than 256 entries skip this check.
                if ((paletteData.entries.Length >= 256)&&(paletteData.entries[255].T != 0))
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "The256thPaletteEntryIsNotATransparentColor", ((AbstractAsset)assetPng).FilePath);
                }
            }
            else if (asset.CodingType == CodingType.Still_TIFF)
            {
                TiffAsset assetTiff = assetClass as TiffAsset;
                if (assetTiff == null)
                {
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                // In the TIFF standard, photometric interpretation 3 is palette colour, which is
                // the only value accepted.
                if (assetTiff.PhotometricInterpretation != 3)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FormatOfColorPaletteIsNotIndexedColor", ((AbstractAsset)assetTiff).FilePath);
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }
                // Only compression values 0 and 1 are accepted; for example, a value of 5 gives
                // Error.
                if (assetTiff.Compression != 0 && assetTiff.Compression != 1)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "CompressionTypeNotSupported", ((AbstractAsset)assetTiff).FilePath);
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                YUVPalette paletteData = new YUVPalette();
                if (assetTiff.GetPaletteData(out paletteData) != 0)
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedInTheAcquisitionOfPaletteData", ((AbstractAsset)assetTiff).FilePath);
                    result.Code = AuthAppResultCode.Error;
                    return result;
                }

                if ((paletteData.entries.Length >= 256) && (paletteData.entries[255].T != 0))
                {
                    LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "The256thPaletteEntryIsNotATransparentColor", ((AbstractAsset)assetTiff).FilePath);
                }
            }
            else
            {
                // Any coding type other than PNG or TIFF fails without a log entry.
                result.Code = AuthAppResultCode.Error;
                return result;
            }
            // Both limits are inclusive, so a width of 8 or 4096 passes and a width of 7 or 4097
            // fails.
            if (MIN_OBJECT_WIDTH > asset.Width || MAX_OBJECT_WIDTH < asset.Width)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "WidthNotSupported", asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // Height is checked after width, so if both are out of range only the width error is
            // logged.
            if (MIN_OBJECT_HEIGHT > asset.Height || MAX_OBJECT_HEIGHT < asset.Height)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "HeightNotSupported", asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            return result;
        }
        #endregion
    }
}
