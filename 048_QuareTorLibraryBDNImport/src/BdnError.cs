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
            // Any exception thrown while logging is caught and replaced by one generic
            // "ErrorMsgOutPutFailed" error, so the caller never sees it and the code-specific
            // message is lost. That fallback call is outside the try, so an exception from it does
            // reach the caller.
            try
            {
                // Each case passes errMsgStr only where its localized message has placeholders to
                // fill. Cases that omit it drop whatever details the caller supplied, so adding a
                // placeholder to a message also needs the argument passed here.
                switch (resultCode)
                {
                    // The completion and cancel codes are logged as Information even though their
                    // names say WARNING, so they do not add to warning counts in the log pane.
                    case AuthAppResultCode.AUTHAPP_WARNING_BDNIMPORT_COMPLETION:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Information, "BDNImportCompleted");
                        break;
                    case AuthAppResultCode.AUTHAPP_WARNING_BDNIMPORT_CANCELED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Information, "BDNImportCanceled");
                        break;
                    // This code's name says ERROR, yet it is logged as Information. That means it
                    // shows as a notice rather than stopping the import in the log view. The
                    // arguments fill the counts in the message.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDNIMPORT_TOTAL_PALETTE_ENTRY_NUM_EXCEEDS_255:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Information, "TotalPaletteEntryNumExceeds255", errMsgStr);  //パレットと外字の登録数の合計が255を超えています。
                        break;
                    // A user cancel logs nothing at all. The separate
                    // AUTHAPP_WARNING_BDNIMPORT_CANCELED code is the one that writes a "canceled"
                    // line.
                    case AuthAppResultCode.AUTHAPP_ERROR_USER_CANCELED:
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_BDNFILE_NOT_FOUND:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "BdnFileNotFound", errMsgStr);  //EEM007:BDNファイル：{0}が見つかりません。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_DIRECTORY_NOT_FOUND:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "DirectoryDoesNotExist", errMsgStr);
                        break;
                    // The start time was corrected, not rejected, so this is logged as a Warning.
                    // The argument is the lower bound that the start time was raised to.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_TIMECHANGED_INPOINT:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Warning, "BDNImportInvalidTimeChanged", errMsgStr);//EWM061:Eventのスタート時刻が{0}未満だったため、{0}へ補正しました。
                        break;
                    // Logged as a Warning with no arguments. The message itself states that the
                    // drop-frame setting was replaced.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_DROP_FRAME_REPLACED_TO_FALSE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Warning, "DropFrameWasReplacedToFalse");
                        break;
                    // The code name refers to layout resolution, but the key and message refer to
                    // the frame rate. Three arguments are expected: two for the conflicting pair
                    // and one for the value.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_ILLEGAL_LAYOUT_RESOLUTION:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FramerateInvalid", errMsgStr);//EEM063:フレームレートが　{0}:{1} の値 {2} と矛盾しています。
                        break;
                    // Unsupported characters are replaced rather than rejected, so this is logged
                    // as Information and the import goes on.
                    case AuthAppResultCode.AUTHAPP_ERROR_AUXILIARY_PROPERTY_NOT_SUPPORTED_CHARACTER_NAME:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Information, "BDNImportNotSupportedCharacterNameChanged");//EWM080:補助プロパティのCharacterNameにツールでサポートしていない文字が使用されています、置き換えます。
                        break;
                    // Logged as Information with two arguments: the image file extension and the
                    // @type value that contradicts it.
                    case AuthAppResultCode.AUTHAPP_ERROR_TYPEATTRIBUTE_CONTRAST_EXTENSION:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Information, "ExtensionContradictsType", errMsgStr);//EEM086:画像ファイルの拡張子{0}が、@type={1}で指定されています
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_VIDEO_FORMAT_INVALID:
                        //EEM043:VideoFormat {0} has an invalid value
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "VideoFormatInvalid", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_VIDEO_FORMAT_REQUIRED_MISS:
                        //EEM077:VideoFormat exists in only one BDN
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "VideoFormatRequiredMiss", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_GRAMMATICAL_ERROR:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "GrammaticalError", errMsgStr);//EEM044:The element is incorrect
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDNIMPORT_VERIFY_ERROR:
                        // A null errMsgStr makes Length throw; the catch below then logs
                        // "ErrorMsgOutPutFailed" instead. An empty array takes the else branch, so
                        // "ParseError_BDN_2" gets no arguments for its {0} and {1}.
                        if (errMsgStr.Length == 1)
                        {
                            // With one argument the message names only the failing item ("Error in
                            // {0} of some BDN"). For example, { "Event" } yields a message without
                            // a file name.
                            LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ParseError_BDN_1", errMsgStr); //EEM045:Error in {0} of some BDN		
                        }
                        else
                        {
                            // Two or more arguments fill {0} with the item and {1} with the file,
                            // e.g. { "Event", "a.xml" }. Any arguments past the second go unused
                            // by this key.
                            LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ParseError_BDN_2", errMsgStr); //EEM046:Error in {0} of {1}
                        }
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_NUMBER_OF_EVENTS_INVALID:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "NumberofEventsInvalid",errMsgStr);//EEM038:The number of "EBN Element"s and its "Events"s is not written correctly
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PARAMETER_ILLEGAL:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ParameterError", errMsgStr);//EEM001:Wrong Parameter is set
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PALETTES_ELEMENT_IS_REQUIRED_IN_THE_CASE_OF_TEXT:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "PalettesElementIsRequiredInTheCaseOfText");//EEM048:Palettes element is required in the case of Text Subtitling Station.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONTS_ELEMENT_IS_REQUIRED_IN_THE_CASE_OF_TEXT:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontsElementIsRequiredInTheCaseOfText");//EEM049:Fonts element is required in the case of Text Subtitling Station.
                        break;
                    // The element error is reported under the generic "ApplicationError" key, so
                    // the log shows no BDN-specific detail for it.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDNIMPORT_ELEMENT_ERROR:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ApplicationError");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_EFFECT_TYPE_NOT_SUPPORTED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "EffectTypeNotSupported");//EEM054:Effect type set to Effect element is the value which is not supported by MultiScreener.
                        break;
                    // The step count was adjusted, not refused. The argument is the StepsNum value
                    // that was used instead.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_EFFECT_STEP_ADJUST:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Information, "EffectStepWasAdjusted", errMsgStr);//EWM081:StepsNum={0}に調整されました。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_OFFSET_START_TC_INVALID:
                        //EEM055:Difference of starting time of subtitling event and offset_start_tc is more than out_effect duration
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "OffsetStartTcInvalid");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_OFFSET_END_TC_INVALID:
                        //EEM056:Difference of ending time of subtitling event and offset_end_tc is more than in_effect duration
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "OffsetEndTcInvalid");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FADE_TYPE_INVALID:
                        //EEM062:FadeTypeがnoneの時は、in_effectとout_effectの両方に0を設定しなければいけません。
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FadeTypeInvalid");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_SAME_EFFECT_ID_DEFINED:
                        //EEM057:The same identification number Event element is described
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "SameEffectIDDefined");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PALETTE_ID_REPEATED:
                        //EEM059:@id of Paletteなどの同一のBDNファイル内で一意のIDが登録されているエレメント記述内容の繰り返し
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "SomePaletteIDAreRepeated");//EEM059:Some ID are repeated
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONT_ID_INVALID:
                        //EEM361:FontIDと一致するFontIDを持つFontStyleが登録されていません / ERRORBDNFontIDInvalid
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontIDInvalid");//EEM361:Font ID invalid
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONT_ID_OUT_OF_RANGE:
                        //EEM364:FontIDの範囲が0から99を超えています / ERRORBDNFontIDOutOfRange
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontIDIsOutOfRange");//EEM364:Font ID out of range.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONT_ID_MUST_START_AT0:
                        //EEM365:FontIDは0から始まらなければなりません / ERRORBDNFontIDMustStartAt0
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontIDMustStartAt0");//EEM365:Font ID must start at 0.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_EXTENSION_IN_FONT_FILE:
                        //EEM069:外字ファイル： {0} の拡張子が不正です
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidExtensionOfFontFile", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_DUPLICATION_OF_FONT_FILE:
                        //EEM068:Fonts element内の同一IDの外字ファイルが記述されています。
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "DuplicationOfFontFile");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_REGION_TOO_MANY:
                        //EEM071:There are more than 4 region element in a subtitle event.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TheNumberOfRegionElementsExceedMaximum");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_REGION_STYLE_ID:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidRegionStyleID", errMsgStr);//EEM073:{0} has Invalid Region Style ID
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_REGION_STYLE_ID_OUT_OF_RANGE:
                        //EEM076:Region Style ID is out of range (0-31)
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "RegionStyleIDIsOutOfRange");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_REGION_STYLE_ID_MUST_START_AT0:
                        //EEM067:RegionStyleIDは0から始まらなけてばいけません
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "RegionStyleIDMustStartAt0");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_REGION_STYLE_ID_REPEATED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "SomeRegionStyleIDAreRepeated");//EEM074:Some Region Style ID are repeated
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_USER_STYLE_NUM_SHOULD_BE_SAME_IN_DISPLAYED_REGION:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TheSameNumberOfUserChangeableStyleShallBeDefinedInAllRegion");
                           //EEM079:表示領域(region display)毎にユーザ変更可能スタイル(UserStyle)数は同じでなければならない
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_ATTRIBUTE_REQUIRED_MISS:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "AttributeRequiredMiss", errMsgStr);
                        //EEM047:Required anatomic {0} is not exist
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_LANGUAGE_CODE:
                        // An invalid language code is logged only as a Warning even though the
                        // code name says ERROR.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Warning, "InvalidLanguageCode", errMsgStr);//EEM021:Language is set in an invalid value.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_EVENT_TYPE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidType", errMsgStr);//EEM022:The value of Event element Type is incorrect.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_GRAPHICS_TOO_MANY:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TheNumberOfGraphicElementsExceedMaximum");
                        //EEM036:In the case of Graphics's Subtiting Statation, the number of "Graphic"s in one Event exceed 2
                        break;
                    // This case has no arguments, so the log line gives no count and no limit.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_TEXTST_TOO_MANY:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TheNumberOfTextElementsExceedMaximum");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_UNKNOWN_GRAPHIC_TYPE:
                        //EEM066:Eventエレメント内のGraphicエレメントのType属性に無いPNG,Targaを以外を記述してはいけません
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UnKnownGraphicType", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_GRAPHIC_XCOORDINATE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidGraphicXCoordinate", errMsgStr);//EEM024:Graphics's position is out of the range.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_GRAPHIC_YCOORDINATE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidGraphicYCoordinate", errMsgStr);//EEM025:Graphics's position is out of the range.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_LENGTH_OF_TEXT_ELEMENT_VALUE_IS_AN_ODD_NUMBER:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "LengthOfTextElementValueIsAnOddNumber");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_UNKNOWN_OR_UNSUPPORTED_ELEMENT_VALUE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UnKnownOrUnSupportedElementValue", errMsgStr);
                        //EEM060:BDNで指定された{0}モードはサポートされていません。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_UNKNOWN_FADE_TYPE:
                        //EEM052:The content of FadeUp attribute is incorrect.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UnKnownFadeType", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_UNKNOWN_ANCHOR:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UnKnownAnchor", errMsgStr);//EEM053:The value of anchor attribute is incorrect.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_COLOR_MODE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidColorMode", errMsgStr);//EEM023:@colorMode should be 'RGB'.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INDEX_OF_PALETTE_SHOULD_BE_SEQUENTIAL_NUMBER_AND_MUST_START_FROM_0:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "IndexOfPaletteShouldBeSequentialNumberAndMustStartFrom0");
                    //EEM018:index attribute within palette element should be serial from 0 without skipping numbers and duplicates.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_NUMBER_OF_PALETTE_ENTRIES_EXCEEDS_MAXIMUM:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "NumberOfPaletteEntriesExceedMaximum");
                        //EEM019:The number of "PaletteItem" exceeds maximum.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_STEPS_NUM:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidStepsNum");//EEM020:Steps must be 1 or larger.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_THERE_IS_NO_EVENT_ELEMENT:
                        //EEM029:DepictionLoadSpecification-V240-22 Errors are found as a result of a verify.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ThereIsNoEventElement");
                        break;
                    //EEM031:DOMReadExceededLimit
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_DOM_READ:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidDomRead");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PROCESS_ERROR:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "BDNProcessError", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_EVENT_ADJUST_FAILED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "BDNEventAdjustFailed");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PNG_PROCESS_ERROR:
                     // The key spells "PG", not "PNG". The key must match the message table
                     // exactly, so it cannot be renamed here alone.
                     LogCtrl.OutPutByKey(LogWindowType.Bottom,LogType.Error,"BDNPGProcessError",errMsgStr);//EEM033:PNG Process Error
                     break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_TEXTST_PROCESS_ERROR:
                     LogCtrl.OutPutByKey(LogWindowType.Bottom,LogType.Error,"BDNTextSTProcessError",errMsgStr);//EEM039:TEXTST Process Error
                     break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_CANNOT_GET_IMAGE_ASSET:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InternalError_CanNotGetImageAsset", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FAILED_TO_READ_PALETTE_ERROR:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FailedToReadPalette");
                        //EEM064:@paletteIDで定義されているパレットの読み込みに失敗しました。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_REQUIRED_ATTRIBUTE_PALETTE_ID_MISS:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "RequiredAttributePaletteIDIsMissing");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_GRAPHIC_ATTRIBUTES_THE_COMPOSITION_OBJECT_RANGE_IS_OUTSIDE_OF_VIDEO:
                        //EEM075:The composition object range is outside of video.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidGraphicAttributes_TheCompositionObjectRangeIsOutsideOfVideo");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_GRAPHIC_ATTRIBUTES_COMPOSITIONAREASMUSTNOTBEOVERLAPPED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidGraphicAttributes_CompositionAreasMustNotBeOverlapped");//EEM078:CompositionAreas within a subtitle event must not be overlapped.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONT_FILE_NOT_FOUND:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontFileNotFound", errMsgStr);//EEM008:Could not find the font file. :
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_CANNOT_READ_FILE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "CanNotReadFile", errMsgStr);//EEM005:Cannot read the file.
                        break;
                    // "ERROE" is the enum member's spelling as it stands, so it must be referenced
                    // exactly like this.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PALETTE_CONVERT_ERROE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "PaletteConvertError");//EEM010:Palette convert was failed
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONTDATANOTFOUND_INREGIN_REFERENCED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontDataNotFoundReferencedByRegionSubtitle", errMsgStr);
                      //EEM325:Region指定された のSubtitleで参照されているFontStyleは見つかりませんでした
                        break;
                    // The out-effect duration was adjusted, so this is a Warning. The argument is
                    // the duration that was applied.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_OUT_EFFECT_DURATION_ADJUST:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Warning, "OutEffectDurationWasAdjusted", errMsgStr);//EWM084:{0}に調整されました
                        break;
                    // The argument is the delay in milliseconds that the message quotes.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_SUPPORT_MAX_EFFECT_ADJUSTMENT_TIME:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TheIntervalfromStartTimeToStartTimeIsTooClose", errMsgStr);
                        //EEM075:A delay of {0} msec or the interval from the start time to a leading start time is too close
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_TEXTST_REGIONS_ELEMENT_IS_REQUIRED_IN_THE_CASE_OF_TEXT:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TextRegionsElementIsRequiredInTheCaseOfText");//EEM322:Regionsエレメントの子要素としてRegionエレメント指定が必須です。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_UNKNOWN_ELEMENT:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UnknownElement", errMsgStr);//EEM323:{0} はサポートされていません。
                        break;
                    // This message shares the number EEM323 with the unknown-element case above,
                    // so that number does not identify which check failed.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_REGION_PALETTE_ID:
                        //EEM323:{0}にRegionParletteIdが見つかりません。
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidRegionPaletteID",errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_BACKGROUND_PALETTE_ENTRY_ID:
                        //EEM362:背景色指定のパレットエントリIDの値がパレットに登録されているパレットエントリIDの範囲外
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidBackgroundPaletteEntryID",errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_FONT_PALETTE_ENTRY_ID:
                        //EEM363:フォントのパレットエントリIDの値がパレットに登録されているパレットエントリIDの範囲外
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidFontPaletteEntryID",errMsgStr);
                        break;
                    // This is a general invalid-value message. Its text comes entirely from the
                    // arguments passed in.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_VALUE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidValue", errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONT_STYLE_INVALID:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontStyleShallBeHexStringOrNumericValue");//EEM366:fontStyle shall be Hex-string or numeric value.
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_RANGE_IN_FONT_STYLE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidRange_FontStyle");//EEM367:Range of fontStyle shall be 0x0000 - 0xffff (0, 65535)
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FONT_OUTLINE_THICKNESS_INVALID:
                        //EEM368:fontOutlineThickness shall be Hex-string or numeric value.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "FontOutlineThicknessShallBeHexStringOrNumericValue");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_INVALID_RANGE_IN_FONT_OUTLINE_THICKNESS:
                        //EEM369	Range of fontOutlineThickness shall be 0 - 3.
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidRange_FontOutLineThickness");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_USER_STYLES_TOO_MANY:
                        //EEM370 The number of UserStyles should be 31 or less (0-31
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "TheNumberOfUserChangeableStyleElementsExceedMaximum");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_USER_STYLE_ID_REPEATED:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "SomeUserStyleIDAreRepeated");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_USER_STYLE_ID_MUST_START_AT0:
                        //EEM065:UserStyle IDは0から始まらなけてばいけません
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UserStyleIDMustStartAt0");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_USER_CONTROL_STYLE_VIDEO_AREA_OUT_OF_RANGE:
                        //EEM078:ユーザ変更可能スタイルの指定が映像領域（768x576から4pndのはみ出し）を超えている
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "UserControlStyleVideoAreaOutOfRange",errMsgStr);
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_EVENT_COMBINATION_OF_GRAPHIC_OR_TEXTST:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "MuximumNumberOfGraphicOrTextSTElementIs2");//EEM326:Eventエレメント内に指定できるGraphicエレメント/TextSTSubtitleエレメントの最大数は2個です。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_EVENT_DIFFERENCE_BETWEEN_GRAPHIC:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "DiscrepancyOfEventType");//EEM329:Eventエレメント内のGraphicエレメントの座標位置に不合理があります。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_FILE_EXISTENCE:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "GraphicFileNameIsMissing");//EEM330:Graphicエレメントのファイルが無いもののに設定されています。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_GRAPHIC_FILE_NOT_FOUND:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ImageFileNotFound", errMsgStr);
                          //EEM331:Graphicエレメントのファイルが無いもののに設定されています。
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_CHILD_ATTRIBUTE_REQUIRED_MISS:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ChildAttributeRequiredMiss", errMsgStr);
                        //EEM332:{0} element has no required attribute
                        break;
                    // The code name speaks of an in-effect duration adjustment, but the key logged
                    // is the rule that a fade-in cannot be used when there are more than 127
                    // palette entries. This is an Error and takes no arguments.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_IN_EFFECT_DURATION_ADJUST:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "WhenNumberOfPaletteEntriesExceed127CannotSpecifyFadeInEffect");
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_RANGE_INVALID:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidRange", errMsgStr);
                         //EEM309:範囲無効エラー
                        break;
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_ELEMENT_REQUIRED_MISS:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ElementRequiredMiss", errMsgStr);
                        //EEM014:必須エラー / ERRORElementRequired
                        break;
                    // The code name says the value is invalid, but the key logged reports a
                    // missing required attribute.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_ATTRIBUTE_VALUE_INVALID:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "RequiredAttributeIsMissing", errMsgStr);
                        //EEM042:必須属性が無い
                        break;
                    // The arguments fill the "too few palette entries" message. This message
                    // shares the number EEM362 with the background palette entry ID case.
                    case AuthAppResultCode.AUTHAPP_ERROR_BDN_PALETTE_ENTRY_FEW:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "PaletteEntryIsFew", errMsgStr);
                          //EEM362:PaletteEntryが255より少ないです。
                        break;
                    // A multi-support PNG/BDN/video code is reported as a general BDN exception
                    // with the caller's details.
                    case AuthAppResultCode.AUTHAPP_ERROR_MULTI_SUPPORT_PNG_BDN_VALUE_VIDEO:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom,LogType.Error,"BDNExceptionError",errMsgStr);//EEM264:BDN例外エラー
                        break;
                    // Any code not listed above, including non-BDN result codes, ends up here. Add
                    // a case above before raising a new code, or it will only show as "invalid
                    // error code".
                    default:
                        LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "InvalidErrorCode");
                        //EEM025:無効なエラーコード / InvalidErrorCode
                        break;
                }
            }
            catch
            {
                // No details are logged here; the caught exception is discarded.
                LogCtrl.OutPutByKey(LogWindowType.Bottom, LogType.Error, "ErrorMsgOutPutFailed");  //EEM028:エラーメッセージの出力に失敗しました。 / ErrorMsgOutPutFailed
            }
        }
    }
}
