/*
 * Checks a font asset for BD use. The asset must be a FontAsset with sfnt version 0x00010000 and
 * exactly one font. It must also have a cmap subtable with platform 3, encoding 1 and format 4,
 * and a font name other than the fixed sentinel string. The checks run in that order, and the
 * first failure logs its own key with the file path and returns Error.
 */
using System;
using QuareTor.Objects.Asset;
using QuareTor.Common.Error;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// BD Analyze of font
    /// </summary>
    public class BdFontAnalyze : IBdAnalyze
    {
        //the value of BD_SFNT_VERSION is 0x00010000
        const uint BD_SFNT_VERSION = 0x00010000;
        //BD_FONT_COUNT is 1
        const uint BD_FONT_COUNT = 1;

        /// <summary>
        /// These single-member enums name the cmap values passed, cast to UInt16, to
        /// isExistCmapTable.
        /// </summary>
        private enum PlatformID
        {
            PlatformID_3 = 3
        }

        private enum EncodingID
        {
            EncodingID_1 = 1
        }

        private enum SubtableFormat
        {
            SubtableFormat_4 = 4
        }

        const string TABLE_TYPE_VHEA = "vhea";
        const string TABLE_TYPE_VMTX = "vmtx";

        /// <summary>
        /// BD Analyze of font
        /// </summary>
        public BdFontAnalyze()
        {
        }

        /// <summary>
        /// Bd Analyze font assets for BD-Prep
        /// </summary>
        /// <param name="assetClass">font asset</param>
        /// <returns>AuthAppResult</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // One result object starts as Success; each failure switches its Code to Error and
            // returns that same object.
            AuthAppResult result = new AuthAppResult(AuthAppResultCode.Success);

            // Null or any non-FontAsset input returns Error without logging.
            if (!(assetClass is FontAsset))
            {
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            FontAsset asset = (FontAsset)assetClass;

            if (BD_SFNT_VERSION != asset.SfntVersion)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error,  "SfntVersionNotSupported", asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            if (BD_FONT_COUNT != asset.FontCount)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontCountNotSupported", asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            if (!asset.isExistCmapTable((UInt16)PlatformID.PlatformID_3, (UInt16)EncodingID.EncodingID_1, (UInt16)SubtableFormat.SubtableFormat_4))
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PlatformIDAndSubtableFormatNotSupported", asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            // String.Compare here is case-sensitive and culture-sensitive; a null FontName
            // compares as less than the literal, so it does not trigger this error.
            if (String.Compare(asset.FontName, "Unkown") == 0)
            {
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "EnglishFontNameIsNotRegistered", asset.FilePath);
                result.Code = AuthAppResultCode.Error;
                return result;
            }

            return result;
        }

    }
}
