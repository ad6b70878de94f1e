/*
 * Checks a DTS-HD audio asset for use as primary audio. It runs a fixed sequence of checks on the
 * core sub-stream and then on each extension assignment. It returns Error at the first failed
 * check, or Success when every check passes. BdAnalyze stores the asset in a field before any
 * check, so that OutPutErrorLog can read its file path when it writes the NotSupported message to
 * the result log. Most failures log through OutPutErrorLog with a resource message; two extension
 * checks log their own keys directly.
 */
using System;
using QuareTor.Common.Error;
using QuareTor.Objects.Asset;
using QuareTor.Objects;
using QuareTor.Resource;
using QuareTor.UI.Log;

namespace QuareTor.Library.BdAnalyze
{
    /// <summary>
    /// this class is for DTSHD Current Version Analyze Operation
    /// </summary>
    public class BdDTSHDForPrimaryAnalyze : IBdAnalyze
    {
        /// <summary>
        /// Holds the asset from the latest BdAnalyze call and keeps it after that call returns;
        /// OutPutErrorLog reads its FilePath, so it must be set before any error is logged.
        /// </summary>
        private AudioDtsHD dtshd = null;

        /// <summary>
        /// DTS HD 原始音频质量文件分析构造函数
        /// </summary>
        public BdDTSHDForPrimaryAnalyze()
        { }
        /// <summary>
        /// DTS HD 原始音频质量文件分析函数。
        /// </summary>
        /// <param name="assetClass">传入参数为DTS HD文件类---AudioDtsHD</param>
        /// <returns>返回参数为分析结果</returns>
        public AuthAppResult BdAnalyze(object assetClass)
        {
            // Any other object, including null, returns Error without logging, because nothing has
            // been assigned to the field yet.
            if (!(assetClass is AudioDtsHD))
                return new AuthAppResult(AuthAppResultCode.Error);

            // Must come before the first check, since every OutPutErrorLog call below dereferences
            // this field.
            this.dtshd = (AudioDtsHD)assetClass;

            // BitRate
            if ((dtshd.BitRate + dtshd.ExBitRate) > 24500000)
            {
                // The core and extension bit rates are summed and the total may not exceed
                // 24,500,000; for example 1,536,000 + 23,000,000 = 24,536,000 fails. The detail
                // text here is a literal string, not a resource message.
                OutPutErrorLog("BitRate");
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //Core substream
            //Duration of syncronized frame of the core sub-stream
            if (this.dtshd.NumberOfPCMSampleBlocks != 15)
            {
                // The core frame must have exactly 15 PCM sample blocks; any other count fails.
                OutPutErrorLog(MessageResourceAccessor.GetMessage("DurationOfSyncronizedFrameOfTheCoreSubstream"));
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //Sampling frequency of the core sub-stream
            if (this.dtshd.SamplingFrequency != 48000)
            {
                // The core sub-stream must be exactly 48,000 Hz.
                OutPutErrorLog(MessageResourceAccessor.GetMessage("SamplingFrequencyOfTheCoreSubstream"));
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //Bit rate of the core sub-stream
            if ((this.dtshd.BitRate < 192000) || (this.dtshd.BitRate > 1536000))
            {
                // The core bit rate must lie in the inclusive range 192,000 to 1,536,000, so both
                // endpoints pass.
                OutPutErrorLog(MessageResourceAccessor.GetMessage("BitRateOfTheCoreSubstream"));
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            //Audio channel arrangement of the core sub-stream
            if (this.dtshd.IsUsedCoreEXTAudio
                && this.dtshd.ExtensionAssignment[0] != 5
                && this.dtshd.ExtensionAssignment[1] != 5
                && (this.dtshd.CoreEXTAudioType == 0 || this.dtshd.CoreEXTAudioType == 6))
            {
                // XCH or XXCH
                if (this.dtshd.ChannelArrangement != 9)
                {
                    // This branch applies only when core extension audio is used, neither of the
                    // first two extension assignments is 5, and the extension type is 0 or 6; in
                    // that case the arrangement must be exactly 9. Index 1 is read, so
                    // ExtensionAssignment needs at least two entries whenever IsUsedCoreEXTAudio
                    // is true and entry 0 is not 5.
                    OutPutErrorLog(MessageResourceAccessor.GetMessage("AudioChannelArrangementOfTheCoreSubstream"));
                    return new AuthAppResult(AuthAppResultCode.Error);
                }
            }
            else
            {
                // Outside that branch, arrangements 0, 2 and 4 through 9 pass; 1, 3 and anything
                // above 9 fail. For example, 3 is logged and returns Error.
                switch (this.dtshd.ChannelArrangement)
                {
                    case 0:
                    case 2:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        break;
                    default:
                        OutPutErrorLog(MessageResourceAccessor.GetMessage("AudioChannelArrangementOfTheCoreSubstream"));
                        return new AuthAppResult(AuthAppResultCode.Error);
                }
            }

            //Low frequency effects flag of the core sub-stream
            if (this.dtshd.LowFrequencyEffectsFlag == 3)
            {
                // Only the value 3 is rejected; every other flag value passes.
                OutPutErrorLog(MessageResourceAccessor.GetMessage("LowFrequencyEffectsFlagOfTheCoreSubstream"));
                return new AuthAppResult(AuthAppResultCode.Error);
            }

            if (this.dtshd.IsUsedCoreEXTAudio)
            {
                // Sets a minimum core bit rate per extension type; types other than 0, 6 and 2
                // fall through with no bit-rate check.
                switch (this.dtshd.CoreEXTAudioType)
                {
                    case 0: // XCH
                        if (this.dtshd.BitRate < 640000)
                        {
                            // Type 0 needs at least 640,000.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("BitRateOfTheCoreSubstreamUsingXCH"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        break;
                    case 6: // XXCH
                        if (this.dtshd.BitRate < 768000)
                        {
                            // Type 6 needs at least 768,000.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("BitRateOfTheCoreSubstreamUsingXXCH"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        break;
                    case 2: // X96
                        if (this.dtshd.BitRate < (ulong)(300000 * this.dtshd.NumberOfCoreEXTChannels))
                        {
                            // The minimum scales with the core extension channel count: with 2
                            // channels it is 600,000, so a core rate of 512,000 fails.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("BitRateOfTheCoreSubstreamUsingX96"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }
                        break;
                }
            }

            //Extension substream
            foreach (int exts in this.dtshd.ExtensionAssignment)
            {
                // Zero entries are skipped; any nonzero entry requires a nonzero extension channel
                // arrangement.
                if (exts != 0)
                {
                    if (this.dtshd.ExChannelArrangement == 0)
                    {
                        OutPutErrorLog(MessageResourceAccessor.GetMessage("AudioChannelArrangementOfTheExtentionSubstream"));
                        return new AuthAppResult(AuthAppResultCode.Error);
                    }

                    //for mixing LBR, HD-HRA or HD-MA
                    if (exts == 5)
                    {
                        //Bits per sample of the extension substream
                        if (this.dtshd.ExBitsPerSample < 16 || this.dtshd.ExBitsPerSample > 24)
                        {
                            // Bits per sample must be between 16 and 24, inclusive.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("BitRateOfExtentionSubstreams"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }

                        //Sampling Frequency EXT audio
                        if (this.dtshd.ExSamplingFrequency != 48000
                            && this.dtshd.ExSamplingFrequency != 96000
                            && this.dtshd.ExSamplingFrequency != 192000)
                        {
                            // Only 48,000, 96,000 and 192,000 Hz are accepted.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("SamplingFrequencyOfTheExtentionSubstream"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }

                        //Number Of Channels EXT audio
                        if (this.dtshd.ExNumberOfChannels > 8)
                        {
                            // At most 8 extension channels are allowed.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("NumberOfChannelsOfTheExtentionSubstream"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }

                        //EXT audio
                        if (((this.dtshd.ExChannelArrangement & 1) != 1)
                            && ((this.dtshd.ExChannelArrangement & 2) != 2)
                            && ((this.dtshd.ExChannelArrangement & 3) != 3)
                            && ((this.dtshd.ExChannelArrangement & 19) != 19)
                            && ((this.dtshd.ExChannelArrangement & 18) != 18)
                            && ((this.dtshd.ExChannelArrangement & 6) != 6)
                            && ((this.dtshd.ExChannelArrangement & 19) != 19)
                            && ((this.dtshd.ExChannelArrangement & 23) != 23))
                        {
                            // Taken together, these terms fail only when bits 0 and 1 of the
                            // arrangement are both clear; for example 4 fails while 5 or 6 passes.
                            OutPutErrorLog(MessageResourceAccessor.GetMessage("AudioChannelArrangementOfTheExtentionSubstream"));
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }

                        if (this.dtshd.ExSamplingFrequency == 192000
                            && this.dtshd.ExNumberOfChannels > 6)
                        {
                            // This key is logged directly with no file-path argument; 192,000 Hz
                            // allows at most 6 channels.
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SamplingFrequencyAndNumberOfChannelsNotSupported");
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }

                        if (this.dtshd.ExNumberOfChannels < this.dtshd.NumberOfChannels)
                        {
                            // The extension may not carry fewer channels than the core; for
                            // example 6 extension channels over 8 core channels fails.
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfChannelsForExtensionSubstreamIsSmallerThanTheNumberOfChannelsForCoreSubstream");
                            return new AuthAppResult(AuthAppResultCode.Error);
                        }

                        // Leaves the outer foreach, so once an assignment of 5 passes its checks,
                        // the later entries are not examined and the method returns Success.
                        break;

                    }
                    else
                    {
                        // for CoreEXTAudio mixing Assets
                        foreach (int ext in this.dtshd.ExtensionAssignment)
                        {
                            // For a nonzero entry other than 5, the whole array is rescanned, and
                            // any entry equal to 1 requires core arrangement 9. The scan repeats
                            // for each such outer entry, with the same result each time.
                            if (ext == 1
                                && this.dtshd.ChannelArrangement != 9)
                            {
                                OutPutErrorLog(MessageResourceAccessor.GetMessage("AudioChannelArrangementOfTheCoreSubstream"));
                                return new AuthAppResult(AuthAppResultCode.Error);

                            }
                        }
                    }
                }
            }

            // Reached only when no check returned early.
            return new AuthAppResult(AuthAppResultCode.Success);

        }

        /// <summary>
        /// DTSHD 原始音频质量报错WRITE LOG
        /// </summary>
        /// <param name="s_ErrContent">传入参数为报错内容---Ｓｔｒｉｎｇ</param>
        public void OutPutErrorLog(string s_ErrContent)
        {
            // Formats the NotSupported message with the stored asset's path and the given detail;
            // calling it before BdAnalyze has assigned the field throws a NullReferenceException.
            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NotSupported", new object[] { dtshd.FilePath, s_ErrContent});
        }
    }

}
