/*
 * Turns one BDN import result code into a keyed entry in the Result log window. The switch picks,
 * per code, the message key, the severity (Info, Warning or Error) and whether the caller's extra
 * arguments are passed on. ErrorOutput is static and keeps no state, so it can be called at any
 * point of an import and as often as needed. Every case except Cancel makes one logging call, and
 * a code with no case writes the InvalidErrorCode key. If anything in the switch throws, the catch
 * writes one more entry, ErrorMsgOutPutFailed, instead of letting the exception reach the caller.
 */
using System;

using QuareTor.Common.Error;
using QuareTor.Common.Exceptions;
using QuareTor.UI.Log;

namespace QuareTor.Library.BDNImport
{
    /// <summary>
    /// クラス名：BDNオブジェクトクラス
    /// クラス概要：BDNImport成功時、失敗時オブジェクト
    /// <see cref="QuareTor.Library.BDNImport.BDNImportError"/>
    /// 作成日：2006/11/09
    /// </summary>
    public class BdnError
    {
        /// <summary>
        /// エラーメッセージ出力
        /// </summary>
        public static void ErrorOutput(AuthAppResultCode resultCode, params object[] errMsgStr)
        {
            // The whole switch sits in a try so that a failure inside LogCtrl, or a null errMsgStr
            // reaching errMsgStr.Length in the Bdn_ParseError case, is caught here. The caller
            // then sees only the fallback entry written by the catch.
            try
            {
                // Each case ends in break, so only one branch runs per call. Cases that pass
                // errMsgStr hand it on unchanged as the arguments for the keyed message. Cases
                // that omit it log the key alone and ignore any arguments given. For example,
                // BdnFontIDInvalid called with ("3") still logs FontIDInvalid with no arguments.
                switch (resultCode)
                {
                    // Success and cancellation of the import are logged at Info level in the same
                    // Result window as the errors, so that window also records how the import
                    // ended.
                    case AuthAppResultCode.BdnImportComplete:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "BDNImportCompleted");
                        break;
                    case AuthAppResultCode.BdnImportCanceled:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "BDNImportCanceled");
                        break;
                    // Logged at Info level with errMsgStr passed on. This method only writes to
                    // the log and returns nothing, so it has no effect on whether the import goes
                    // on.
                    case AuthAppResultCode.BdnPaletteEntryTotalOver:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "TotalPaletteEntryNumExceeds255", errMsgStr);  //パレットと外字の登録数の合計が255を超えています。
                        break;
                    // Cancel is the only case that writes nothing: the break leaves the try
                    // without a log call. This differs from BdnImportCanceled above, which writes
                    // BDNImportCanceled.
                    case AuthAppResultCode.Cancel:
                        break;
                    // FileNotFound and DirectoryNotFound are the general codes without the Bdn
                    // prefix that have their own cases. Both are written at Error level with
                    // errMsgStr, so the caller's values go into the entry.
                    case AuthAppResultCode.FileNotFound:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BdnFileNotFound", errMsgStr);  //EEM007:BDNファイル：{0}が見つかりません。
                        break;
                    case AuthAppResultCode.DirectoryNotFound:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "DirectoryDoesNotExist", errMsgStr);
                        break;
                    // This is one of the four cases written at Warning level. The others are
                    // BdnDropFrameReplace, BdnInvalidLangCode and BdnFadeOutEffectAdjusted.
                    case AuthAppResultCode.BDNInvalidTimeChanged:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "BDNImportInvalidTimeChanged", errMsgStr);//EWM061:Eventのスタート時刻が{0}未満だったため、{0}へ補正しました。
                        break;
                    // No arguments are passed, so the entry states only that drop frame was
                    // replaced, not where.
                    case AuthAppResultCode.BdnDropFrameReplace:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "DropFrameWasReplacedToFalse");
                        break;
                    case AuthAppResultCode.BdnFramerateInvalid:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FramerateInvalid", errMsgStr);//EEM063:フレームレートが　{0}:{1} の値 {2} と矛盾しています。
                        break;
                    // Logged without arguments, so the characters that were replaced are not named
                    // in the entry.
                    case AuthAppResultCode.BDNNotSupportedCharacterNameChanged:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "BDNImportNotSupportedCharacterNameChanged");//EWM080:補助プロパティのCharacterNameにツールでサポートしていない文字が使用されています、置き換えます。
                        break;
                    // Written at Info level with errMsgStr, so a mismatch between extension and
                    // type appears among the Info entries rather than the Error entries.
                    case AuthAppResultCode.BdnTypeExtensionMissMach:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "ExtensionContradictsType", errMsgStr);//EEM086:画像ファイルの拡張子{0}が、@type={1}で指定されています
                        break;
                    // The two VideoFormat cases use separate keys, one for an invalid value and
                    // one for a missing value. Both pass errMsgStr.
                    case AuthAppResultCode.BdnVideoFormatInvalid:
                        //EEM043:VideoFormat {0} has an invalid value
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "VideoFormatInvalid", errMsgStr);
                        break;
                    case AuthAppResultCode.BdnVideoFormatRequiredError:
                        //EEM077:VideoFormat exists in only one BDN
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "VideoFormatRequiredMiss", errMsgStr);
                        break;
                    // Generic grammar error key at Error level. errMsgStr is passed on so the
                    // caller's values can make the message specific.
                    case AuthAppResultCode.BdnGrammaticalError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "GrammaticalError", errMsgStr);//EEM044:The element is incorrect
                        break;
                    // The key is chosen by how many arguments arrive: exactly one selects
                    // ParseError_BDN_1, and any other count selects ParseError_BDN_2. For example,
                    // ("Event") gives ParseError_BDN_1, ("Event", "a.xml") gives ParseError_BDN_2,
                    // and a call with no extra arguments has Length 0 and also gives
                    // ParseError_BDN_2, with an empty array. A null errMsgStr throws at Length and
                    // ends in the catch.
                    case AuthAppResultCode.Bdn_ParseError:
                        if (errMsgStr.Length == 1)
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ParseError_BDN_1", errMsgStr); //EEM045:Error in {0} of some BDN		
                        }
                        else
                        {
                            LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ParseError_BDN_2", errMsgStr); //EEM046:Error in {0} of {1}
                        }
                        break;
                    // The event-count and parameter cases both pass errMsgStr at Error level.
                    case AuthAppResultCode.BdnNumberOfEventsError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberofEventsInvalid",errMsgStr);//EEM038:The number of "EBN Element"s and its "Events"s is not written correctly
                        break;
                    case AuthAppResultCode.BdnParameterError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ParameterError", errMsgStr);//EEM001:Wrong Parameter is set
                        break;
                    // The Palettes and Fonts required cases log no arguments, so the entry does
                    // not say which file lacked the element.
                    case AuthAppResultCode.BdnPalettesRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PalettesElementIsRequiredInTheCaseOfText");//EEM048:Palettes element is required in the case of Text Subtitling Station.
                        break;
                    case AuthAppResultCode.BdnFontsRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontsElementIsRequiredInTheCaseOfText");//EEM049:Fonts element is required in the case of Text Subtitling Station.
                        break;
                    // A generic key for application failures. It passes no arguments, unlike
                    // BdnExceptionError further down, so no exception text reaches the log from
                    // this case.
                    case AuthAppResultCode.Bdn_ApplicationError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ApplicationError");
                        break;
                    // Logged without arguments, so the unsupported effect type is not named in the
                    // entry.
                    case AuthAppResultCode.BdnNotSupportedEffect:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "EffectTypeNotSupported");//EEM054:Effect type set to Effect element is the value which is not supported by MultiScreener.
                        break;
                    // Written at Info level with errMsgStr, which carries the value StepsNum was
                    // set to.
                    case AuthAppResultCode.BdnEffectStepsAdjusted:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Info, "EffectStepWasAdjusted", errMsgStr);//EWM081:StepsNum={0}に調整されました。
                        break;
                    // The two offset cases, the FadeType case and the duplicate-ID cases that
                    // follow all log their key alone. The event or ID concerned is not included.
                    case AuthAppResultCode.BdnOffsetStartTceInvalid:
                        //EEM055:Difference of starting time of subtitling event and offset_start_tc is more than out_effect duration
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "OffsetStartTcInvalid");
                        break;
                    case AuthAppResultCode.BdnOffsetEndTcInvalid:
                        //EEM056:Difference of ending time of subtitling event and offset_end_tc is more than in_effect duration
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "OffsetEndTcInvalid");
                        break;
                    case AuthAppResultCode.BdnFadeTypeInvalid:
                        //EEM062:FadeTypeがnoneの時は、in_effectとout_effectの両方に0を設定しなければいけません。
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FadeTypeInvalid");
                        break;
                    case AuthAppResultCode.BdnSameEffectIDDefined:
                        //EEM057:The same identification number Event element is described
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SameEffectIDDefined");
                        break;
                    case AuthAppResultCode.BdnSomePaletteIDRepeated:
                        //EEM059:@id of Paletteなどの同一のBDNファイル内で一意のIDが登録されているエレメント記述内容の繰り返し
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SomePaletteIDAreRepeated");//EEM059:Some ID are repeated
                        break;
                    // The three FontID cases split the rules for one field into separate keys: an
                    // ID with no matching FontStyle, an ID outside 0 to 99, and a list that does
                    // not start at 0. None of them passes arguments.
                    case AuthAppResultCode.BdnFontIDInvalid:
                        //EEM361:FontIDと一致するFontIDを持つFontStyleが登録されていません / ERRORBDNFontIDInvalid
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontIDInvalid");//EEM361:Font ID invalid
                        break;
                    case AuthAppResultCode.BdnFontIDOutOfRange:
                        //EEM364:FontIDの範囲が0から99を超えています / ERRORBDNFontIDOutOfRange
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontIDIsOutOfRange");//EEM364:Font ID out of range.
                        break;
                    case AuthAppResultCode.BdnFontIDInvalidStartValue:
                        //EEM365:FontIDは0から始まらなければなりません / ERRORBDNFontIDMustStartAt0
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontIDMustStartAt0");//EEM365:Font ID must start at 0.
                        break;
                    // The font file extension case passes errMsgStr. The duplicate font file case
                    // below logs its key alone.
                    case AuthAppResultCode.BdnInvalidFontFileExtension:
                        //EEM069:外字ファイル： {0} の拡張子が不正です
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidExtensionOfFontFile", errMsgStr);
                        break;
                    case AuthAppResultCode.BdnFontFileDuplication:
                        //EEM068:Fonts element内の同一IDの外字ファイルが記述されています。
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "DuplicationOfFontFile");
                        break;
                    // Of the region cases from here through BdnInvalidUserChangeableStyleNum, only
                    // BdnRegionStyleIDRequiredError passes errMsgStr. The rest log their key
                    // alone, so the region concerned is not named.
                    case AuthAppResultCode.BdnRegionMaxOver:
                        //EEM071:There are more than 4 region element in a subtitle event.
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfRegionElementsExceedMaximum");
                        break;
                    case AuthAppResultCode.BdnRegionStyleIDRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRegionStyleID", errMsgStr);//EEM073:{0} has Invalid Region Style ID
                        break;
                    case AuthAppResultCode.BdnRegionStyleIDOutOfRange:
                        //EEM076:Region Style ID is out of range (0-31)
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "RegionStyleIDIsOutOfRange");
                        break;
                    case AuthAppResultCode.BdnRegionStyleIDInvalidStartValue:
                        //EEM067:RegionStyleIDは0から始まらなけてばいけません
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "RegionStyleIDMustStartAt0");
                        break;
                    case AuthAppResultCode.BdnSomeRegionStyleIDRepeated:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SomeRegionStyleIDAreRepeated");//EEM074:Some Region Style ID are repeated
                        break;
                    case AuthAppResultCode.BdnInvalidUserChangeableStyleNum:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheSameNumberOfUserChangeableStyleShallBeDefinedInAllRegion");
                           //EEM079:表示領域(region display)毎にユーザ変更可能スタイル(UserStyle)数は同じでなければならない
                        break;
                    // errMsgStr is passed on here. The note for this case is placed after the call
                    // rather than before it.
                    case AuthAppResultCode.BdnAttributeRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "AttributeRequiredMiss", errMsgStr);
                        //EEM047:Required anatomic {0} is not exist
                        break;
                    // Written at Warning level with errMsgStr, so an invalid language code appears
                    // among the warnings and not among the Error entries.
                    case AuthAppResultCode.BdnInvalidLangCode:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "InvalidLanguageCode", errMsgStr);//EEM021:Language is set in an invalid value.
                        break;
                    // The Event type case passes errMsgStr at Error level.
                    case AuthAppResultCode.BdnInvalidType:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidType", errMsgStr);//EEM022:The value of Event element Type is incorrect.
                        break;
                    // The Graphic, Text and combined Graphic/TextST count limits each have their
                    // own key. None of them passes arguments, so the entry does not state how many
                    // elements were found.
                    case AuthAppResultCode.BdnGraphicElementMaxOver:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfGraphicElementsExceedMaximum");
                        //EEM036:In the case of Graphics's Subtiting Statation, the number of "Graphic"s in one Event exceed 2
                        break;
                    case AuthAppResultCode.BdnTextElementMaxOver:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfTextElementsExceedMaximum");
                        break;
                    // An unknown graphic type passes errMsgStr, so the caller's value can go into
                    // the entry.
                    case AuthAppResultCode.BdnGraphicTypeUnKnown:
                        //EEM066:Eventエレメント内のGraphicエレメントのType属性に無いPNG,Targaを以外を記述してはいけません
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UnKnownGraphicType", errMsgStr);
                        break;
                    // X and Y range failures use separate keys, each with errMsgStr, so the entry
                    // shows which coordinate failed.
                    case AuthAppResultCode.BdnInvalidGraphicX:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidGraphicXCoordinate", errMsgStr);//EEM024:Graphics's position is out of the range.
                        break;
                    case AuthAppResultCode.BdnInvalidGraphicY:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidGraphicYCoordinate", errMsgStr);//EEM025:Graphics's position is out of the range.
                        break;
                    // No arguments and no note accompany this key. The key name itself records the
                    // rule that a text value's length must not be odd.
                    case AuthAppResultCode.BdnInvalidTextElementLength:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "LengthOfTextElementValueIsAnOddNumber");
                        break;
                    case AuthAppResultCode.BdnUnSupportedElement:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UnKnownOrUnSupportedElementValue", errMsgStr);
                        //EEM060:BDNで指定された{0}モードはサポートされていません。
                        break;
                    // The fade type, anchor and colour mode cases each pass errMsgStr at Error
                    // level.
                    case AuthAppResultCode.BdnUnKnownFadeType:
                        //EEM052:The content of FadeUp attribute is incorrect.
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UnKnownFadeType", errMsgStr);
                        break;
                    case AuthAppResultCode.BdnUnKnownAnchorType:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UnKnownAnchor", errMsgStr);//EEM053:The value of anchor attribute is incorrect.
                        break;
                    case AuthAppResultCode.BdnInvalidColorMode:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidColorMode", errMsgStr);//EEM023:@colorMode should be 'RGB'.
                        break;
                    // The palette index and palette entry count cases log without arguments, so
                    // neither the index nor the count found appears in the entry.
                    case AuthAppResultCode.BdnInvalidPaletteNum:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "IndexOfPaletteShouldBeSequentialNumberAndMustStartFrom0");
                    //EEM018:index attribute within palette element should be serial from 0 without skipping numbers and duplicates.
                        break;
                    case AuthAppResultCode.BdnInvalidPaletteEntryNum:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "NumberOfPaletteEntriesExceedMaximum");
                        //EEM019:The number of "PaletteItem" exceeds maximum.
                        break;
                    // Logged without arguments. The note gives the rule that Steps must be 1 or
                    // more.
                    case AuthAppResultCode.BdnInvalidStepsNum:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidStepsNum");//EEM020:Steps must be 1 or larger.
                        break;
                    case AuthAppResultCode.BdnInvalidEvnetNum:
                        //EEM029:DepictionLoadSpecification-V240-22 Errors are found as a result of a verify.
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ThereIsNoEventElement");
                        break;
                    //EEM031:DOMReadExceededLimit
                    case AuthAppResultCode.BdnInvalidInvalidDomRead:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidDomRead");
                        break;
                    // The processing-error cases from here through BdnGetImageError pass
                    // errMsgStr, except BdnEventAdjustFailed, which logs its key alone.
                    case AuthAppResultCode.BdnProcessError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BDNProcessError", errMsgStr);
                        break;
                    case AuthAppResultCode.BdnEventAdjustFailed:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "BDNEventAdjustFailed");
                        break;
                    case AuthAppResultCode.BdnPGProcessError:
                     LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error,"BDNPGProcessError",errMsgStr);//EEM033:PNG Process Error
                     break;
                    case AuthAppResultCode.BdnTextSTProcessError:
                     LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error,"BDNTextSTProcessError",errMsgStr);//EEM039:TEXTST Process Error
                     break;
                    case AuthAppResultCode.BdnGetImageError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InternalError_CanNotGetImageAsset", errMsgStr);
                        break;
                    // The palette read and missing paletteID cases carry no arguments, so the
                    // palette concerned is not named in the entry.
                    case AuthAppResultCode.BdnReadPaletteError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FailedToReadPalette");
                        //EEM064:@paletteIDで定義されているパレットの読み込みに失敗しました。
                        break;
                    case AuthAppResultCode.BdnPaletteIDRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "RequiredAttributePaletteIDIsMissing");
                        break;
                    // Composition range and overlap have separate keys, and both log without
                    // arguments.
                    case AuthAppResultCode.BdnCompositionRageOutSide:
                        //EEM075:The composition object range is outside of video.
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidGraphicAttributes_TheCompositionObjectRangeIsOutsideOfVideo");
                        break;
                    case AuthAppResultCode.BdnCompositionOverlapped:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidGraphicAttributes_CompositionAreasMustNotBeOverlapped");//EEM078:CompositionAreas within a subtitle event must not be overlapped.
                        break;
                    // The font file and file read cases pass errMsgStr. BdnPaletteConvertError
                    // below logs its key alone.
                    case AuthAppResultCode.BdnFontFileNotFound:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontFileNotFound", errMsgStr);//EEM008:Could not find the font file. :
                        break;
                    case AuthAppResultCode.BdnReadFileFailed:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "CanNotReadFile", errMsgStr);//EEM005:Cannot read the file.
                        break;
                    case AuthAppResultCode.BdnPaletteConvertError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PaletteConvertError");//EEM010:Palette convert was failed
                        break;
                    // errMsgStr is passed so the entry can carry the caller's values for the
                    // referenced FontStyle.
                    case AuthAppResultCode.BdnNotFoundRefFont:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontDataNotFoundReferencedByRegionSubtitle", errMsgStr);
                      //EEM325:Region指定された のSubtitleで参照されているFontStyleは見つかりませんでした
                        break;
                    // This is the last of the four Warning cases. errMsgStr carries the value the
                    // duration was adjusted to.
                    case AuthAppResultCode.BdnFadeOutEffectAdjusted:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Warning, "OutEffectDurationWasAdjusted", errMsgStr);//EWM084:{0}に調整されました
                        break;
                    // Written at Error level with errMsgStr. According to the note, the first
                    // argument is a delay in milliseconds.
                    case AuthAppResultCode.BdnStartTimeIntervalMinimum:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheIntervalfromStartTimeToStartTimeIsTooClose", errMsgStr);
                        //EEM075:A delay of {0} msec or the interval from the start time to a leading start time is too close
                        break;
                    // The TextST Region required case logs its key alone. The unknown element case
                    // below passes errMsgStr.
                    case AuthAppResultCode.BdnTextSTRegionRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TextRegionsElementIsRequiredInTheCaseOfText");//EEM322:Regionsエレメントの子要素としてRegionエレメント指定が必須です。
                        break;
                    case AuthAppResultCode.BdnUnknownElement:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UnknownElement", errMsgStr);//EEM323:{0} はサポートされていません。
                        break;
                    // The palette ID case for a region and the palette entry ID cases for
                    // background and font each pass errMsgStr.
                    case AuthAppResultCode.BdnInvalidRegionPaletteID:
                        //EEM323:{0}にRegionParletteIdが見つかりません。
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRegionPaletteID",errMsgStr);
                        break;
                    case AuthAppResultCode.BdnInvalidBackgroundPaletteEntryID:
                        //EEM362:背景色指定のパレットエントリIDの値がパレットに登録されているパレットエントリIDの範囲外
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidBackgroundPaletteEntryID",errMsgStr);
                        break;
                    case AuthAppResultCode.BdnInvalidFontPaletteEntryID:
                        //EEM363:フォントのパレットエントリIDの値がパレットに登録されているパレットエントリIDの範囲外
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidFontPaletteEntryID",errMsgStr);
                        break;
                    // A generic invalid-value key. errMsgStr is passed on unchanged, so what it
                    // says depends entirely on the caller.
                    case AuthAppResultCode.BdnInvalidValue:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidValue", errMsgStr);
                        break;
                    // fontStyle and fontOutlineThickness each have a format key and a range key,
                    // none with arguments. The notes give the ranges 0 to 65535 and 0 to 3.
                    case AuthAppResultCode.BdnInvalidFontStyle:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontStyleShallBeHexStringOrNumericValue");//EEM366:fontStyle shall be Hex-string or numeric value.
                        break;
                    case AuthAppResultCode.BdnFontStyleOutOfRange:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRange_FontStyle");//EEM367:Range of fontStyle shall be 0x0000 - 0xffff (0, 65535)
                        break;
                    case AuthAppResultCode.BdnInvalidFontOutlineThickness:
                        //EEM368:fontOutlineThickness shall be Hex-string or numeric value.
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "FontOutlineThicknessShallBeHexStringOrNumericValue");
                        break;
                    case AuthAppResultCode.BdnFontOutlineThicknessOutOfRange:
                        //EEM369	Range of fontOutlineThickness shall be 0 - 3.
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRange_FontOutLineThickness");
                        break;
                    // The UserStyle count, repetition and start value cases log without arguments.
                    // BdnUserControlStyleOutOfRange below is the only UserStyle-related case that
                    // passes errMsgStr.
                    case AuthAppResultCode.BdnUserChangeableStyleMaxOver:
                        //EEM370 The number of UserStyles should be 31 or less (0-31
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "TheNumberOfUserChangeableStyleElementsExceedMaximum");
                        break;
                    case AuthAppResultCode.BdnInvalidUserStyleIDRepeated:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "SomeUserStyleIDAreRepeated");
                        break;
                    case AuthAppResultCode.BdnInvalidUserStyleIDStartValue:
                        //EEM065:UserStyle IDは0から始まらなけてばいけません
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UserStyleIDMustStartAt0");
                        break;
                    case AuthAppResultCode.BdnUserControlStyleOutOfRange:
                        //EEM078:ユーザ変更可能スタイルの指定が映像領域（768x576から4pndのはみ出し）を超えている
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "UserControlStyleVideoAreaOutOfRange",errMsgStr);
                        break;
                    // The Graphic/TextST maximum, event type and graphic file name cases log their
                    // key alone.
                    case AuthAppResultCode.BdnUserMuximumGraphicTextSTOver:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "MuximumNumberOfGraphicOrTextSTElementIs2");//EEM326:Eventエレメント内に指定できるGraphicエレメント/TextSTSubtitleエレメントの最大数は2個です。
                        break;
                    case AuthAppResultCode.BdnDiscrepancyEventType:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "DiscrepancyOfEventType");//EEM329:Eventエレメント内のGraphicエレメントの座標位置に不合理があります。
                        break;
                    case AuthAppResultCode.BdnGraphicFileNameRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "GraphicFileNameIsMissing");//EEM330:Graphicエレメントのファイルが無いもののに設定されています。
                        break;
                    // The image file and child attribute cases pass errMsgStr, so the file or
                    // element the caller names goes into the entry.
                    case AuthAppResultCode.BdnImageFileNotFound:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ImageFileNotFound", errMsgStr);
                          //EEM331:Graphicエレメントのファイルが無いもののに設定されています。
                        break;
                    case AuthAppResultCode.BdnChildAttributeRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ChildAttributeRequiredMiss", errMsgStr);
                        //EEM332:{0} element has no required attribute
                        break;
                    // Written at Error level with no arguments. The key itself states the
                    // 127-entry limit for palettes used with a fade-in effect.
                    case AuthAppResultCode.BdnFadePaletteEntryOver:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "WhenNumberOfPaletteEntriesExceed127CannotSpecifyFadeInEffect");
                        break;
                    // The range, required-element, attribute and palette-entry-count cases from
                    // here through BdnPaletteEntryNumFew all pass errMsgStr, which supplies the
                    // values that make each generic key specific.
                    case AuthAppResultCode.BdnValidOutOfRange:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidRange", errMsgStr);
                         //EEM309:範囲無効エラー
                        break;
                    case AuthAppResultCode.BdnElementRequiredError:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ElementRequiredMiss", errMsgStr);
                        //EEM014:必須エラー / ERRORElementRequired
                        break;
                    case AuthAppResultCode.BdnAttributeValueInvalid:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "RequiredAttributeIsMissing", errMsgStr);
                        //EEM042:必須属性が無い
                        break;
                    case AuthAppResultCode.BdnPaletteEntryNumFew:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "PaletteEntryIsFew", errMsgStr);
                          //EEM362:PaletteEntryが255より少ないです。
                        break;
                    // Written at Error level with errMsgStr, so exception details passed by the
                    // caller reach the log, unlike Bdn_ApplicationError.
                    case AuthAppResultCode.BdnExceptionError:
                        LogCtrl.OutPutByKey(LogWindowType.Result,LogType.Error,"BDNExceptionError",errMsgStr);//EEM264:BDN例外エラー
                        break;
                    // Any code without a case arrives here, including general codes not listed
                    // above. errMsgStr is dropped and only InvalidErrorCode is written, so the
                    // code's actual value is not recorded.
                    default:
                        LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "InvalidErrorCode");
                        //EEM025:無効なエラーコード / InvalidErrorCode
                        break;
                }
            }
            catch
            {
                // Runs when anything in the try throws, including LogCtrl itself or a null
                // errMsgStr in the Bdn_ParseError case. The original exception is discarded and
                // not rethrown. This call is outside any try, so an exception thrown here does
                // reach the caller.
                LogCtrl.OutPutByKey(LogWindowType.Result, LogType.Error, "ErrorMsgOutPutFailed");  //EEM028:エラーメッセージの出力に失敗しました。 / ErrorMsgOutPutFailed
            }
        }
    }
}
