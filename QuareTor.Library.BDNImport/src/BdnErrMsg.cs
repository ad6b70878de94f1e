/*
 * Holds the fixed English message texts that the BDN import code can report, as public constant
 * strings on one class with no instance state. Some texts are complete messages; others are
 * composite format strings with numbered placeholders that a caller fills through string.Format or
 * a similar formatting call before showing them. Several messages state numeric limits in their
 * wording, so the text and whatever check raises it must agree. Because the members are const,
 * their values are copied into each referencing assembly at compile time, so edits take effect
 * only after those callers are rebuilt.
 */
using System;

namespace QuareTor.Library.BDNImport
{
    /// <summary>
    /// Only constants are declared, so an instance of this non-static class would carry no data;
    /// every member is reached through the type name.
    /// </summary>
    public class BdnErrMsg
    {
        #region public consts

        // error message

        public const string DropFrameReplace = "DropFrame was replaced to false.";
        public const string ApplicationError = "Application Error.";
        public const string BdnFileNotFound = "The BDN file is not found.";
        public const string ParseError = "Parse Error.";
        public const string GrammaticalError = "There is some grammatical error.";
        public const string VideoFormatInvalid = "Invalid VideoFormat.";
        /// <summary>
        /// The {0} slot follows two spaces after the sentence, so the caller's detail text is
        /// appended as trailing context.
        /// </summary>
        public const string VideoFormatRequiredMiss = "Required attribute 'VideoFormat' is missing.  {0}";
        public const string FramerateInvalid = "Invalid Framerate.";
        public const string NumberofEventsInvalid = "Invalid NumberofEvents";
        public const string PalettesRequiredMiss = "'Palettes' element is required in the case of Text.";
        public const string FontsRequiredMiss = "'Fonts' element is required in the case of Text.";
        public const string EffectTypeNotSupported = "Effect is not supported.";
        public const string OffsetStartTcInvalid = "Invalid OffsetStartTC.";
        public const string OffsetEndTcInvalid = "Invalid OffsetEndTc.";
        public const string FadeTypeInvalid = "Invalid FadeType.";
        public const string SameEffectIDDefined = "Two or more same EffectID is defined.";
        /// <summary>
        /// Formatting with a step count of 16 yields "Effect step was adjusted to 16".
        /// </summary>
        public const string EffectStepsAdjusted = "Effect step was adjusted to {0}";
        public const string SomePaletteIDRepeated = "Some PaletteID are repeated.";
        public const string FontIDInvalid = "Invalid FontID.";
        /// <summary>
        /// The range 0-254 allows 255 distinct FontID values; this text enforces nothing by itself,
        /// so a change to the checked limit needs the wording changed as well.
        /// </summary>
        public const string FontIDOutOfRange = "FontID is out of range(0-254).";
        public const string FontIDInvalidStartValue = "FontID must start at 0.";
        public const string SomeFontIDRepeated = "Some FontID are repeated.";
        public const string InvalidFontFileExtension = "Invalid extension of FontFile. {0}";
        public const string FontFileDuplication = "Duplication of Font file";
        /// <summary>
        /// The limit of 60 also appears in RegionMaxOver and matches the 0-59 RegionStyleID range,
        /// so all three texts move together if the limit changes.
        /// </summary>
        public const string RegionNumberMaxOver = "The number of Region element exceed maximum(60).";
        public const string RegionStyleIDRequiredMiss = "Invalid RegionStyleID. {0}";
        public const string RegionStyleIDOutOfRange = "RegionStyleID is out of range(0-59).";
        public const string RegionStyleIDInvalidStartValue = "RegionStyleID must start at 0.";
        public const string SomeRegionStyleIDRepeated = "Some RegionStyleID are repeated.";
        public const string InvalidUserChangeableStyleNumber = "The same number of UserChangeableStyle shall be defined in all Region.";
        /// <summary>
        /// string.Format(AttributeRequiredMiss, "Width") gives "Required attribute 'Width' is
        /// missing.".
        /// </summary>
        public const string AttributeRequiredMiss = "Required attribute '{0}' is missing.";
        public const string InvalidLangCode = "Invalid language code. {0}";
        public const string InvalidType = "Invalid Type. {0}";
        public const string GraphicElementMaxOver = "The number of Graphic Element exceed 2.";
        public const string TextElementMaxOver = "The number of Text Element exceed 2.";
        public const string UnKnownGrahicType = "UnKnown Graphic Type. {0}";
        public const string InvalidGraphicX = "Invalid Graphic X co-ordinate. {0}";
        public const string InvalidGraphicY = "Invalid Graphic Y co-ordinate. {0}";
        /// <summary>
        /// Takes two arguments: {0} fills the noun after "a" and {1} the Type value; formatting
        /// with only one argument makes string.Format throw FormatException.
        /// </summary>
        public const string MissMachTypeExtension = "Extension of a {0} contradicts 'Type'. Type={1}.";
        public const string TextElementLengthErr = "Length of Text element value is an odd number.";
        public const string UnSupportedElement = "UnKnown or UnSupported element value. {0}";
        public const string UnKnownFadeType = "UnKnown FadeType. {0}";
        public const string UnKnownAnchor = "UnKnown Anchor. {0}";
        public const string InvalidColorMode = "Invalid ColorMode. {0}";
        public const string InvalidPaletteSequentialNum = "Index of Palette should be sequential number, and must start from 0.";
        public const string InvalidPaletteEntriesNum = "Number of palette entries exceed 255.";
        /// <summary>
        /// Steps between 2 and 255 inclusive are accepted by this wording; ValidOutOfRange can
        /// express the same kind of bound with caller-supplied numbers.
        /// </summary>
        public const string InvalidStepsNum = "Steps should be set from 2 to 255.";
        public const string InvalidEventNum = "Thre is no Event element.";
        public const string InvalidDomRead = "It failed in reading.";
        public const string BDNImportComplete = "BDNImport completed.";
        public const string BDNImportCanceled = "BDNImport canceled.";
        public const string BDNEventAdjustFailed = "Event Adjust Error.";
        public const string BDNExceptionError = "Exception Error. {0}";
        /// <summary>
        /// Consists only of a placeholder, so the formatted result is just the argument's string
        /// form; formatting with "Disk full" yields "Disk full".
        /// </summary>
        public const string BDNProcessError = "{0}";
        public const string GetImageError = "Internal Error. Can not get image asset {0}.";
        public const string PaletteReadError = "Failed to read palette.";
        public const string CompositionRangeOutSide = "Invalid graphic attributes(X, Y, Height, Width). the CompositionObject's range is outside of video.";
        public const string CompositionOverlapped = "Invalid graphic attributes(X, Y, Height, Width). Composition areas must not be overlapped.";
        public const string FontFileNotFound = "Font File not found. {0}";
        public const string FontFileReadFailed = "Can not read file. {0}";
        public const string PaletteConvertError = "Palette convert error. (RGB \u0081¨ YUV)";
        public const string NotFoundRefFont = "Font data not found, referenced by RegionSubtitle. FontID={0}.";
        /// <summary>
        /// The X format specifier renders the number in uppercase hexadecimal after the literal 0x,
        /// so a value of 26 prints as "Unknown data_type(0x1A) was found in Text Subtitle.".
        /// </summary>
        public const string UnknownDataType = "Unknown data_type(0x{0:X}) was found in Text Subtitle.";
        /// <summary>
        /// Needs three arguments; the first two are the durations before and after adjustment and
        /// {2} follows the "Event#=" label.
        /// </summary>
        public const string AdjustedOutEffectDuration = "OutEffect's duration was adjusted.  {0} \u0081¨ {1}. Event#={2}.";
        public const string StartTimeIntervalMinimum = "The interval from Start Time(previous Event) to Start Time is too close. minimum interval={0}";
        public const string TextRegionsRequiredMiss = "'TextRegions' element is required in the case of Text.";
        public const string RegionMaxOver = "The number of Region elements exceed 60.";
        public const string UnknownElement = "Unknown element '{0}'.";
        public const string InvalidRegionPaletteID = "Invalid RegionPaletteID. {0}";
        public const string InvalidBackgroundPaletteEntryID = "Invalid BackgroundPaletteEntryID. {0}";
        public const string InvalidFontStyle = "FontStyle shall be hex string(ex '0x01') or numeric value.";
        /// <summary>
        /// Bounds are written in hexadecimal here, 0x00 to 0x07, which is 0 to 7 in decimal;
        /// InvalidFontStyle covers input that is neither hex nor numeric.
        /// </summary>
        public const string FontStyleRangeOutSide = "Valid range of FontStyle shall be between 0x00 and 0x07.";
        public const string InvalidFontPaletteEntryID = "Invalid FontPaletteEntryID. {0}";
        /// <summary>
        /// {0} names the item and {1} carries its detail, so string.Format(InvalidValue, "Width",
        /// "abc") gives "Invalid Width. abc".
        /// </summary>
        public const string InvalidValue = "Invalid {0}. {1}";
        public const string InvalidErrorCode = "Error code outside assumption.";
        public const string ErrorMsgOutPutFailed = "Error Message OutPut Failed.";
        public const string InvalidFontOutlineThickness = "FontOutlineThickness shall be hex string(ex '0x01') or numeric value.";
        /// <summary>
        /// Unlike FontStyle, the lower bound here is 0x01, so a thickness of zero falls outside the
        /// stated range.
        /// </summary>
        public const string FontOutlineThicknessRangeOutSide = "Valid range of FontOutlineThickness shall be between 0x01 and 0x03.";
        public const string UserChangeableStyleMaxOver = "The number of UserChangeableStyle elements exceed 25.";
        public const string INvalidUserStyleIDStartValue = "UserStyleID must start at 0.";
        public const string SomeUserStyleIDRepeated = "Some UserStyleID are repeated.";
        public const string UserControlStyleVideoAreaOutOfRange = "Out of range, {0} must exist within a Video area even when Delta information on UserControlStyle is added.";
        public const string MuximumGraphicTextSTOver = "Muximum number of <Graphic> or <TextST> element is 2.";
        public const string DiscrepancyEvenType = "Discrepancy of Event type.";
        /// <summary>
        /// Three slots in order: the event number, then the in and out timecodes as the caller
        /// formats them.
        /// </summary>
        public const string ParameterError = "Parameter error. (Event #{0} InTC={1}, outTC={2}).";
        public const string GraphicFileNameRequiredMiss = "Graphic file name is missing.";
        public const string ImageFileNotFound = "Image File not found. {0}";
        public const string ChildAttributeRequiredMiss = "A child element of {0} is missing.";
        public const string FadeInPaletteEntryOver = "When number of palette entries exceed 127, Can not specify FadeIn effect.";
        /// <summary>
        /// string.Format(ValidOutOfRange, "Steps", 2, 255) gives "Valid range of Steps shall be
        /// between 2 and 255.".
        /// </summary>
        public const string ValidOutOfRange = "Valid range of {0} shall be between {1} and {2}.";
        /// <summary>
        /// With arguments "FadeIn", "Steps" and 10 the result is "FadeIn Steps was adjusted to
        /// 10.".
        /// </summary>
        public const string AdjustedSteps = "{0} {1} was adjusted to {2}.";
        public const string ElementRequiredMiss = "Required element '{0}' is missing.";
        public const string PaletteEntryFew = "Palette Entry is Few. {0}";
        /// <summary>
        /// The 255 total here is the same ceiling that InvalidPaletteEntriesNum states for a single
        /// palette's entries.
        /// </summary>
        public const string TotalPaletteEntryExceed = "The total of Palette Entry Num exceeds 255. {0}";

        #endregion
    }
}
