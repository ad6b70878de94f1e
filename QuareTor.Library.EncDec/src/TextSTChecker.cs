/*
 * Validates a TextST subtitle asset. One call checks its dialog style, and a sequence of calls
 * checks its dialog presentations in order; each logs a keyed error and returns a failing
 * AuthAppResult at the first rule broken. CheckDSS requires region styles, a palette, equal user
 * control style counts and font references, then confirms that every palette entry the styles name
 * exists. CheckDPS checks one presentation's regions, timing, palette update, layout and character
 * count against the previously accepted presentation held in m_dps_prev. That field advances only
 * when a presentation passes, so presentations must be fed in order, as CheckDPSArray does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using MUI = QuareTor.UI;
using QuareTor.Resource;
using QuareTor.Common.Error;
using QuareTor.Objects;
using QuareTor.Common;
using QuareTor.Common.Exceptions;
using QuareTor.Client.ProjectManager;
using QuareTor.Library.ODS;
using Asset = QuareTor.Objects.Asset;

namespace QuareTor.Library.EncDec
{
    public partial class TextSTChecker
    {
        /// <summary>
        /// Upper limit on the summed character counts of all five speed buckets for one dialog
        /// presentation; a total of 201 fails CheckDPS.
        /// </summary>
        private const int MAX_NUMBEROF_CHARACTERS_IN_DPS = 200;

        /// <summary>
        /// The asset being checked. It supplies its name for log messages, its character code for
        /// counting text, its frame rate for formatting intervals, and the dialog style palette
        /// used when a presentation carries none.
        /// </summary>
        private Asset.TextSTAsset m_textST = null;

        /// <summary>
        /// The last presentation that passed CheckDPS, or null until the first one passes. The
        /// continuous presentation, palette update and start time rules compare against it.
        /// </summary>
        private Asset.TextSTDialogPresentation m_dps_prev = null;

        /// <summary>
        /// Frame length in the same units as presentation times; twice this value replaces the
        /// computed minimum interval for a palette update presentation.
        /// </summary>
        private UInt64 m_frameDuration = 0;

        /// <summary>
        /// Consulted only when the first presentation has the palette update flag: in Enc mode that
        /// is an error, and in any other mode it is let through.
        /// </summary>
        private EncDecMode m_encDecMode = EncDecMode.UnKnown;

        /// <summary>
        /// m_dps_prev is left null, so the first CheckDPS call on a new instance is treated as the
        /// first presentation of the stream, and restarting a sequence needs a new instance.
        /// </summary>
        public TextSTChecker(Asset.TextSTAsset textST, UInt64 frameDuration, EncDecMode encDecMode)
        {
            m_textST = textST;
            m_frameDuration = frameDuration;
            m_encDecMode = encDecMode;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure returns at once, so the palette entry
        /// check runs only when every region style passed. The returned code tells which rule
        /// failed.
        /// </summary>
        public AuthAppResult CheckDSS(Asset.TextSTDialogStyle dss)
        {
            AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);
            // Distinct palette entry IDs named by all region styles, stored with the ID as both
            // key and value so each ID is kept once and can later be read back by index.
            SortedList inLinePaletteEntires = new SortedList();

            // This comes before the user control check because that check reads RegionStyles[0].
            if (dss.RegionStyles.Count == 0)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "NoRegionStylesInADialogStyle");
                return new AuthAppResult(AuthAppResultCode.RegionNotSpecified);
            }

            if (dss.Palette == null)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InternalError_PaletteIsNullInDSS");
                return new AuthAppResult(AuthAppResultCode.PaletteNotDefined);
            }

            // The first region style's user control count is the reference and every other style
            // must match it; counts 3, 3, 2 fail at the third style.
            Int32 userControlStyleCount = ((Asset.TextSTRegionStyle)dss.RegionStyles[0]).UserControls.Count;
            for (Int32 loopRegionStyleIdx = 1; loopRegionStyleIdx < dss.RegionStyles.Count; loopRegionStyleIdx++)
            {
                if (userControlStyleCount != ((Asset.TextSTRegionStyle)dss.RegionStyles[loopRegionStyleIdx]).UserControls.Count)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "SameNumberOfUserControlStylesShallBeDefinedInAllRegionStyles");
                    retVal.Code = AuthAppResultCode.NumberOfUserControlStyleError;
                    return retVal;
                }
            }

            // For each style, every user control must pass its font info check and a font
            // reference must be set. The style's font, outline and background palette entry IDs
            // are then added to the set.
            for (Int32 loopRegionStyleIdx = 0; loopRegionStyleIdx < dss.RegionStyles.Count; loopRegionStyleIdx++)
            {
                Asset.TextSTRegionStyle regionStyle = (Asset.TextSTRegionStyle)dss.RegionStyles[loopRegionStyleIdx];
                foreach (Asset.TextSTUserControlStyle userControl in regionStyle.UserControls)
                {
                    if (false == userControl.CheckFontInfo())
                    {
                        UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "FontSizeDeltaIsZerobutTextBoxAndLineSpaceInformationIsValidValue", regionStyle.Name, userControl.Name);
                        retVal = new AuthAppResult(AuthAppResultCode.InvalidValue_UserControlStyle);
                        return retVal;
                    }
                }


                // REFファイルが登録されていないチェック
                if (null == regionStyle.Font.FontRef)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TheReferenceFontHasNotBeenSetUpToRegionStyle", regionStyle.Name);
                    return new AuthAppResult(AuthAppResultCode.FontNotSpecified);
                }

                if (!inLinePaletteEntires.Contains(regionStyle.Font.PaletteEntryIDRef))
                {
                    inLinePaletteEntires.Add(regionStyle.Font.PaletteEntryIDRef, regionStyle.Font.PaletteEntryIDRef);
                }

                if (!inLinePaletteEntires.Contains(regionStyle.Font.OutLinePaletteEntryIDRef))
                {
                    inLinePaletteEntires.Add(regionStyle.Font.OutLinePaletteEntryIDRef, regionStyle.Font.OutLinePaletteEntryIDRef);
                }

                if (!inLinePaletteEntires.Contains(regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef))
                {
                    inLinePaletteEntires.Add(regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef, regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef);
                }
            }
            // Runs only after all styles passed; it returns the failure for the first missing
            // entry, otherwise the success result.
            if ((retVal = CheckPaletteEntries(dss.Palette, inLinePaletteEntires)).IsResultSuccess == false)
            {
                return retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Checks each presentation in list order through CheckDPS, so each one is compared against
        /// the one before it. It stops at the first failure and logs which presentation broke the
        /// stream; an empty list fails with two log lines.
        /// </summary>
        public AuthAppResult CheckDPSArray(ArrayList dpsArray)
        {
            AuthAppResult retVal = null;

            if (dpsArray.Count == 0)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "NoDialogPresentationsInTextST");
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TextSTEncodeError", m_textST.Name);
                return new AuthAppResult(AuthAppResultCode.RegionNotSpecified);
            }
            for (Int32 loopDPSIdx = 0; loopDPSIdx < dpsArray.Count; loopDPSIdx++)
            {
                Asset.TextSTDialogPresentation dps = (Asset.TextSTDialogPresentation)dpsArray[loopDPSIdx];

                // m_dps_prev is not advanced for a failing presentation, so going on would compare
                // the next one against an older predecessor; returning here stops the walk.
                if ((retVal = CheckDPS(dps)).IsResultSuccess == false)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TextSTEncodeError_DialogPresentation", m_textST.Name, dps.Name);
                    return retVal;
                }
            }
            return new AuthAppResult(AuthAppResultCode.Success);
        }


        /// <summary>
        /// Checks one presentation against its own data and against m_dps_prev, and records it as
        /// the new predecessor on success. The order is region data, continuous presentation and
        /// palette update consistency, timing, two-region layout, character limit, then palette
        /// entries. Any failure leaves m_dps_prev unchanged.
        /// </summary>
        public AuthAppResult CheckDPS(Asset.TextSTDialogPresentation dps)
        {
            AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);

            if (0 == dps.NumberOfDialogRegions)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "NoDialogRregionInADialogPresentation");
                return new AuthAppResult(AuthAppResultCode.RegionNotSpecified);
            }

            // A presentation flagged for palette update must carry its own palette.
            if (Asset.PaletteUpdateFlagType.PaletteUpdate == dps.PaletteUpdateFlag)
            {
                if (null == dps.Palette)
                {
                    // PUPがONの時は、Palatteを設定する
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "PaleteUpdateFlagIsSetToTrueButThereIsNoPaletteInADialogPresentation");
                    return new AuthAppResult(AuthAppResultCode.PaletteNotSpecified);
                }
            }

            if (false == dps.CheckTime())
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "StartTimeShallBeSetLessThanEndTime");
                return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
            }

            // isContinousPresentationの初期化
            Byte isContinousPresentation = 0;

            // Breaks at the first bad region with retVal.Code set, and notes whether any region
            // has the continuous present flag. That flag is an error when no earlier presentation
            // has been accepted.
            for (Int32 loopDialogRegionIdx = 0; loopDialogRegionIdx < dps.NumberOfDialogRegions; loopDialogRegionIdx++)
            {
                Asset.TextSTDialogRegion dialogRegion = (Asset.TextSTDialogRegion)dps.DialogRegions[loopDialogRegionIdx];

                // RegionStyleRefを設定していない場合
                if (null == dialogRegion.RegionStyleRef)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TheReferenceRegionStyleHasNotBeenSetUpToDialogRegion");
                    retVal.Code = AuthAppResultCode.RegionNotSpecified;
                    break;
                }

                // CPF=1のDialogRegionが存在する場合
                if (true == dialogRegion.ContinuousPresentFlag)
                {
                    if (null == m_dps_prev)
                    {
                        QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "ContinuousPresentFlagOfFirstDialogPresentationShallBeSet0");
                        retVal.Code = AuthAppResultCode.InvalidValue_ContinuousPresentFlag;
                        break;
                    }
                    isContinousPresentation = 1;
                }

                //DialogRegion.RegionSubの初期化されているか
                if ((dialogRegion.RegionSubtitle.TextData == null) || (dialogRegion.RegionSubtitle.TextData.Length == 0))
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "RegionSubtitleHasNotBeenSetUpToDialogRegion");
                    retVal.Code = AuthAppResultCode.RegionNotSpecified;
                    break;
                }

                // Fails when the font size worked out from the region style and the inline text
                // records falls outside the range named in the log key.
                if (false == Asset.TextSTCheck.CheckFontSize(dialogRegion.RegionStyleRef, dialogRegion.RegionSubtitle.TextData))
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TheFinalFontSizeShallNotBeWithinTheRangeOf8_144");
                    retVal.Code = AuthAppResultCode.FontSizeError;
                    break;
                }
            }
            if (retVal.IsResultSuccess == false)
            {
                return retVal;
            }

            // Under continuous presentation, each region's rectangle width and height must equal
            // those of the region at the same index in the previous presentation. Only indices
            // present in both are compared, so regions beyond the previous presentation's count
            // are not checked here.
            if (1 == isContinousPresentation)
            {
                for (Int32 loopDialogRegionIdx = 0; loopDialogRegionIdx < dps.NumberOfDialogRegions; loopDialogRegionIdx++)
                {
                    if (loopDialogRegionIdx < m_dps_prev.DialogRegions.Count)
                    {
                        Asset.TextSTDialogRegion cur_dialogRegion = (Asset.TextSTDialogRegion)dps.DialogRegions[loopDialogRegionIdx];
                        Asset.TextSTDialogRegion prev_dialogRegion = (Asset.TextSTDialogRegion)m_dps_prev.DialogRegions[loopDialogRegionIdx];
                        if ((cur_dialogRegion.RegionStyleRef.RegionRectDB.Height == prev_dialogRegion.RegionStyleRef.RegionRectDB.Height)
                            && (cur_dialogRegion.RegionStyleRef.RegionRectDB.Width == prev_dialogRegion.RegionStyleRef.RegionRectDB.Width))
                        {

                        }
                        else
                        {
                            QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "RegionWidthAndRegionHeightShallNotChangeFromPreviousDialogPresentation");
                            return new AuthAppResult(AuthAppResultCode.InvalidValue_ContinuousPresentFlag);
                        }
                    }
                }
            }


            // A palette update presentation must repeat the previous composition: the same region
            // count and, at each index, the same forced on flag, the same region style ID and
            // byte-for-byte the same subtitle text. With no predecessor, only Enc mode rejects it.
            if (Asset.PaletteUpdateFlagType.PaletteUpdate == dps.PaletteUpdateFlag)
            {
                if (null == m_dps_prev)
                {
                    if (EncDecMode.Enc == m_encDecMode)
                    {
                        // Paltのときは、dictionaryがnullになっている可能性が在るためチェックをスキップする。
                        QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InvalidPaletteUpdate_FirstDPSShouldNotBePaletteUpdate");
                        return new AuthAppResult(AuthAppResultCode.InvalidPaletteUpdate);
                    }
                }
                else
                {
                    // ２つのDPSのRegion数が等しいか
                    if (dps.NumberOfDialogRegions != m_dps_prev.NumberOfDialogRegions)
                    {
                        QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InvalidPaletteUpdate_GraphicalCompositionIsNotIdenticalToThePreviousDialogPresentation");
                        return new AuthAppResult(AuthAppResultCode.InvalidPaletteUpdate);
                    }

                    // 各ポジションのDRが全て等しいか
                    for (Int32 loopDialogRegionIdx = 0; loopDialogRegionIdx < dps.NumberOfDialogRegions; loopDialogRegionIdx++)
                    {
                        Asset.TextSTDialogRegion cur_dialogRegion = (Asset.TextSTDialogRegion)dps.DialogRegions[loopDialogRegionIdx];
                        // The region count check above guarantees that the previous presentation
                        // has a region at this index.
                        Asset.TextSTDialogRegion prev_dialogRegion = (Asset.TextSTDialogRegion)m_dps_prev.DialogRegions[loopDialogRegionIdx];
                        if (cur_dialogRegion.ForcedOnFlag != prev_dialogRegion.ForcedOnFlag)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InvalidPaletteUpdate_GraphicalCompositionIsNotIdenticalToThePreviousDialogPresentation");
                            return new AuthAppResult(AuthAppResultCode.InvalidPaletteUpdate);
                        }

                        if (cur_dialogRegion.RegionStyleRef.ID != prev_dialogRegion.RegionStyleRef.ID)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InvalidPaletteUpdate_GraphicalCompositionIsNotIdenticalToThePreviousDialogPresentation");
                            return new AuthAppResult(AuthAppResultCode.InvalidPaletteUpdate);
                        }
                        if (cur_dialogRegion.RegionSubtitle.TextData.Length != prev_dialogRegion.RegionSubtitle.TextData.Length)
                        {
                            QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InvalidPaletteUpdate_RegionSubtitleIsNotIdenticalToThePreviousDialogPresentation");
                            return new AuthAppResult(AuthAppResultCode.InvalidPaletteUpdate);
                        }

                        for (Int32 loopIdx = 0; loopIdx < cur_dialogRegion.RegionSubtitle.TextData.Length; loopIdx++)
                        {
                            if (false == cur_dialogRegion.RegionSubtitle.TextData.GetValue(loopIdx).Equals(prev_dialogRegion.RegionSubtitle.TextData.GetValue(loopIdx)))
                            {
                                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "InvalidPaletteUpdate_RegionSubtitleIsNotIdenticalToThePreviousDialogPresentation");
                                return new AuthAppResult(AuthAppResultCode.InvalidPaletteUpdate);
                            }
                        }
                    }
                }
            }

            // Timestampの確認を行う
            UInt64 intervalTime = 0;
            // GetDecodeingTime adds into this five-slot table, one slot per bucket from
            // GetCharactersTableIdx, so it must start zeroed. The same totals are reused later for
            // the character limit, even for the first presentation.
            Int32[] table = new Int32[5];
            // Minimum start-to-start interval derived from this presentation's own character
            // counts.
            intervalTime = TextSTChecker.GetDecodeingTime(dps, ref table, m_textST.CharactorCode);

            if (null != m_dps_prev)
            {
                if (Asset.PaletteUpdateFlagType.PaletteUpdate == dps.PaletteUpdateFlag)
                {
                    // For a palette update, the character-based interval is replaced by two frame
                    // durations; for example, a duration of 3003 gives 6006.
                    intervalTime = m_frameDuration * 2;
                }
                // The interval is measured from the previous start, not its end. Previous start 0,
                // interval 180000 and current start 150000 give 180000 > 150000, so the
                // presentation starts too early.
                if (m_dps_prev.StartTime + intervalTime > dps.StartTime)
                {
                    
                    // The interval is shown as a time code built with the asset's frame rate.
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TheIntervalFromStartTimeToStartTimeIsTooShort", EncDecCommon.GetStringTimeCode(intervalTime, m_textST.FrameRate));
                    return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
                }

                // Continuous presentation needs the current start to equal the previous end
                // exactly. Otherwise they may touch but not overlap: previous end 500 with current
                // start 500 passes, while 501 with 500 fails.
                if (1 == isContinousPresentation)
                {
                    if (m_dps_prev.EndTime != dps.StartTime)
                    {
                        QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "EndTimeAndStartTimeIsNotSameTime");
                        return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
                    }
                }
                else if (m_dps_prev.EndTime > dps.StartTime)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "StartTimeIsLessThanEndTime");
                    return new AuthAppResult(AuthAppResultCode.InvalidValue_PTS);
                }
            }

            // DRの座標を確認 DRが2つの場合
            if (dps.NumberOfDialogRegions == 2)
            {
                // DRの座標がオーバーラップしていないかの確認 (マンデイトレフェス)
                if (false == Asset.TextSTCheck.CheckRegionOverlapInGP(dps.DialogRegions))
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TwoRegionsWithinADialogPresentationAreOverlappingInGraphicPlane");
                    return new AuthAppResult(AuthAppResultCode.RegionOverlapInGP);
                }

                // DRのテキストFROWが同じかの確認 (マンデイトレフェス)
                Asset.TextSTDialogRegion biggerDR = (Asset.TextSTDialogRegion)dps.DialogRegions[0];
                Asset.TextSTDialogRegion smallerDR = (Asset.TextSTDialogRegion)dps.DialogRegions[1];
                // Only the text flow of the two regions' styles is compared; index 0 and index 1
                // are used as they stand.
                if (biggerDR.RegionStyleRef.TextBoxDB.TextFlow != smallerDR.RegionStyleRef.TextBoxDB.TextFlow)
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TwoRegionssTextFlowAreNotSameValueWithinADialogPresentation");
                    return new AuthAppResult(AuthAppResultCode.TextFlowIsNotSameWithinDialogPresentation);
                }
            }

            // TEXT_CHAR_LIMITSを確認
            Int32 numberOfDirchar = 0;
            // Sums the five buckets, which together hold every text character in all regions
            // whatever its style or size.
            for (Int32 loopIdx = 0; loopIdx < 5; loopIdx++)
            {
                numberOfDirchar += table[loopIdx];
            }
            if (numberOfDirchar > TextSTChecker.MAX_NUMBEROF_CHARACTERS_IN_DPS)
            {
                QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "TheNumberOfCharactersContainedInTheDPSExceedsMaximum");
                return new AuthAppResult(AuthAppResultCode.MaxNumberOfCharacterError); 
            }

            // Palette entries are checked last, so only a presentation that passed every other
            // rule reaches this point. On success, the presentation becomes the predecessor.
            if ((retVal = CheckDPSPaletteEntry(this.m_textST.DialogStyle.Palette, dps)).IsResultSuccess == false)
            {
                return retVal;
            }
            m_dps_prev = dps;

            return retVal;
        }

        /// <summary>
        /// Fills table with per-bucket character counts over all regions and turns them into a
        /// time. Each nonzero count is divided by its bucket's divisor, the quotients are summed,
        /// and the sum is scaled by 90000 with a floor of 90000. For example, 100 characters in
        /// bucket 0 and 10 in bucket 4 give 100/50 + 10/10 = 3, so 270000; 20 characters in bucket
        /// 0 give 0.4, so 90000. The cast drops any fraction, and table is added to, never cleared.
        /// </summary>
        public static UInt64 GetDecodeingTime(QuareTor.Objects.Asset.TextSTDialogPresentation dps, ref Int32[] table, Asset.TextSTCharactorCode charCode)
        {
            // ５種類の動的配列を作成する
            Int32[] idxTable = { 50, 25, 30, 20, 10 };
            for (Int32 loopDRIdx = 0; loopDRIdx < dps.NumberOfDialogRegions; loopDRIdx++)
            {
                Asset.TextSTDialogRegion dialogRegion = (Asset.TextSTDialogRegion)dps.DialogRegions[loopDRIdx];
                TextSTChecker.GetNumberOfCharactersDependingOnSpeed(dialogRegion, table, charCode);
            }

            Double timestamp = 0;
            for (Int32 loopIdx = 0; loopIdx < 5; loopIdx++)
            {
                if (0 != table[loopIdx])
                {
                    timestamp = timestamp + ((Double)(table[loopIdx] / (Double)idxTable[loopIdx]));
                }
            }

            // A presentation with no text, or with a sum below 1, still gets the floor value
            // instead of a smaller result.
            if (timestamp < 1)
            {
                timestamp = 90000;
            }
            else
            {
                timestamp = timestamp * 90000;
            }
            return (UInt64)timestamp;
        }

        /// <summary>
        /// Adds the characters of one dialog region to table, each text string in the speed bucket
        /// of the font style and size in force for it. The region style's font applies first; an
        /// inline font style (0x03) or font size (0x04) record changes it, and an end of inline
        /// style (0x0B) returns to the region style. The records are walked as in
        /// GetInLinePaletteEntries.
        /// </summary>
        private static void GetNumberOfCharactersDependingOnSpeed(Asset.TextSTDialogRegion dialogRegion, Int32[] table, Asset.TextSTCharactorCode charCode)
        {
            Asset.FontStyleType fontStyle = dialogRegion.RegionStyleRef.Font.FontStyle;
            Byte fontSize = dialogRegion.RegionStyleRef.Font.FontSize;
            Byte[] textData = dialogRegion.RegionSubtitle.TextData;

            if (null != textData)
            {
                Int32 length = textData.Length;

                Int32 index = 0;
                Int32 preIndex = 0;
                Byte func = 0;
                Byte param = 0;

                // Each record is one skipped byte, a function code, a data length, then that many
                // data bytes; index sits on the first data byte when func is tested. For example,
                // the seven bytes x 01 04 a b c d form one text record whose four data bytes are
                // counted, leaving index at 7 and reducing length by 7.
                while (length > 0)
                {
                    preIndex = index;

                    index++;
                    func = textData[index++];
                    param = textData[index++];

                    if (func == 0x01) //Text
                    {
                        // The bucket comes from the style and size in force when this text record
                        // is reached, so a font change affects only the text records after it.
                        table[GetCharactersTableIdx(fontStyle, fontSize)] += GetCharCount(textData, index, param, charCode);
                    }
                    else if (func == 0x03) //Font
                    {
                        fontStyle = (Asset.FontStyleType)textData[index];
                    }
                    else if (func == 0x04) //FontSize
                    {
                        fontSize = textData[index];
                    }
                    else if (func == 0x0B) //End of inline style
                    {
                        fontStyle = dialogRegion.RegionStyleRef.Font.FontStyle;
                        fontSize = dialogRegion.RegionStyleRef.Font.FontSize;
                    }
                    index += param;
                    // Subtracts the whole record size, 3 plus param; the loop ends once the bytes
                    // are used up or the remainder goes below zero.
                    length -= (index - preIndex);
                }
            }
        }

        /// <summary>
        /// Maps a font style and size to one of five buckets. Styles other than Bold, Italic,
        /// BoldItalic and Outline go to 0 for sizes 8 to 72 and to 1 otherwise. Those four styles
        /// go to 2 for 8 to 54, 3 for 55 to 72 and 4 otherwise; Bold at 60 gives 3, and a plain
        /// style at 100 gives 1.
        /// </summary>
        private static Int32 GetCharactersTableIdx(Asset.FontStyleType fontStyle, Byte fontSize)
        {
            Int32 index = 0;
            if ((fontStyle != Asset.FontStyleType.Bold)
            && (fontStyle != Asset.FontStyleType.Italic)
            && (fontStyle != Asset.FontStyleType.BoldItalic)
            && (fontStyle != Asset.FontStyleType.Outline))
            {
                if ((8 <= fontSize) && (fontSize <= 72))
                {
                    index = 0;
                }
                else
                {
                    index = 1;
                }
            }
            else if ((8 <= fontSize) && (fontSize <= 54))
            {
                index = 2;
            }
            else if ((55 <= fontSize) && (fontSize <= 72))
            {
                index = 3;
            }
            else
            {
                index = 4;
            }
            return index;
        }

        /// <summary>
        /// Counts characters in length bytes from offset, decoding as UTF-8 when the asset's code
        /// says so and as little-endian UTF-16 for any other code. Both count .NET char units, so a
        /// character outside the basic plane counts as two.
        /// </summary>
        private static Int32 GetCharCount(byte[] data, int offset, int length, Asset.TextSTCharactorCode charCode)
        {
            Int32 length_value = 0;

            if (charCode == Asset.TextSTCharactorCode.Unicode_2_0_UTF_8)
            {
                System.Text.UTF8Encoding uTF8Encoding = new System.Text.UTF8Encoding();
                length_value = uTF8Encoding.GetCharCount(data, offset, length);
            }
            else
            {
                //TextSTCharactorCode_UCS2:
                System.Text.UnicodeEncoding unicodeEncoding = new System.Text.UnicodeEncoding();
                length_value = unicodeEncoding.GetCharCount(data, offset, length);
            }
            return length_value;


        }

        /// <summary>
        /// Checks the entries one presentation uses against the palette in force: its own when it
        /// carries one, otherwise the dialog style palette. Entries come from each region style's
        /// font, outline and background IDs, plus any set inline in the region's text.
        /// </summary>
        private AuthAppResult CheckDPSPaletteEntry(Asset.TextSTPalette palette_dss, Asset.TextSTDialogPresentation dps)
        {
            Asset.TextSTPalette palette = null;

            // Dialogの参照の設定
            if (null == dps.Palette)
            {
                // DPSにPaletteが無ければ、DSSのPaletteを参照する
                palette = palette_dss;
            }
            else
            {
                // DPSにPteleteがあれば、DPSのPaletteを参照する
                palette = dps.Palette;
            }
            // inLinePaletteEntriesの設定
            SortedList inLinePaletteEntries = new SortedList();
            foreach (Asset.TextSTDialogRegion dialogRegion in dps.DialogRegions)
            {
                // DRのEntryを取得
                // Region.Fontから
                Asset.TextSTRegionStyle regionStyle = dialogRegion.RegionStyleRef;
                if (!inLinePaletteEntries.Contains(regionStyle.Font.PaletteEntryIDRef))
                {
                    inLinePaletteEntries.Add(regionStyle.Font.PaletteEntryIDRef, regionStyle.Font.PaletteEntryIDRef);
                }
                if (!inLinePaletteEntries.Contains(regionStyle.Font.OutLinePaletteEntryIDRef))
                {
                    inLinePaletteEntries.Add(regionStyle.Font.OutLinePaletteEntryIDRef, regionStyle.Font.OutLinePaletteEntryIDRef);
                }
                // Region.RegionRectから
                if (!inLinePaletteEntries.Contains(regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef))
                {
                    inLinePaletteEntries.Add(regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef, regionStyle.RegionRectDB.BackgroundPaletteEntryIDRef);
                }
                // RegionSubtitleから
                GetInLinePaletteEntries(dialogRegion.RegionSubtitle.TextData, inLinePaletteEntries);
            }

            return CheckPaletteEntries(palette, inLinePaletteEntries);
        }

        /// <summary>
        /// Walks text records with the same layout as GetNumberOfCharactersDependingOnSpeed and
        /// adds each inline palette entry ID to refEntries once. Null text adds nothing.
        /// </summary>
        public void GetInLinePaletteEntries(Byte[] textData, SortedList refEntries)
        {
            if (null != textData)
            {
                Int32 length = textData.Length;

                Int32 index = 0;
                Int32 preIndex = 0;
                Byte func = 0;
                Byte param = 0;

                while (length > 0)
                {
                    preIndex = index;

                    index++;
                    func = textData[index++];
                    param = textData[index++];

                    if (func == 0x03) //Font
                    {
                        // FontのColorIndex
                        if (!refEntries.Contains(textData[index + 1]))
                        {
                            refEntries.Add(textData[index + 1], textData[index + 1]);
                        }
                    }
                    else if (func == 0x05)//FontColor
                    {
                        // For a font color record, the palette ID is the first data byte.
                        if (!refEntries.Contains(textData[index]))
                        {
                            refEntries.Add(textData[index], textData[index]);
                        }
                    }
                    index += param;
                    length -= (index - preIndex);
                }
            }
        }

        /// <summary>
        /// Looks up each collected ID in ascending key order and fails at the first one the palette
        /// lacks, so the lowest missing ID is the one logged. ID 0xFF is never looked up, and an
        /// empty set passes.
        /// </summary>
        private AuthAppResult CheckPaletteEntries(Asset.TextSTPalette palette, SortedList refEntries)
        {
            AuthAppResult retVal = new AuthAppResult(AuthAppResultCode.Success);

            for (Int32 loopIdx = 0; loopIdx < refEntries.Count; loopIdx++)
            {
                // Values are unboxed as Byte, so every ID added to the set has to be a Byte or
                // this cast throws.
                Byte refEntry = (Byte)refEntries.GetByIndex(loopIdx);
                if ((refEntry != 0xFF) && (-1 == palette.FindPaletteByEntryId(refEntry)))
                {
                    QuareTor.UI.Log.LogCtrl.OutPutByKey(UI.Log.LogWindowType.Result, UI.Log.LogType.Error, "APaletteDoesNotHaveAEntry", palette.ID, Convert.ToByte(refEntry));
                    retVal.Code = AuthAppResultCode.PaletteNotDefined;
                    break;
                }
            }
            return retVal;
        }
    }
}
