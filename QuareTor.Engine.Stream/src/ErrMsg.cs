/*
 * Holds the outcome of one edit step together with a fixed catalog of user-facing message texts.
 * An ErrMsg instance is a plain holder with three independent members, a success flag, a headline
 * text and a cause text, which an operation fills in and its caller reads back to report what
 * happened. The public static readonly fields are each filled once by
 * MessageResourceAccessor.GetMessage with a string key, and they run top to bottom in declaration
 * order as part of type initialization. Callers assign those shared strings to ErrStr or CauseStr
 * by reference, and the instance members and the static catalog share no other state.
 */
using QuareTor.Resource;

namespace QuareTor.Engine.Stream
{
    /// <summary>
    /// Result of one edit step: IsSuccess says whether the step went through, ErrStr holds the text
    /// to show and CauseStr the reason behind it. A new instance starts as not successful with both
    /// texts null, so a caller must set IsSuccess to true explicitly on success.
    /// </summary>
    public class ErrMsg
    {
        #region フィールド Member
        /// <summary>
        /// Null until a caller sets it. Readers must handle a result that carries no text.
        /// </summary>
        private string m_errorStr = null;

        /// <summary>
        /// Null until a caller sets it, so a failure may carry an error text with no cause.
        /// </summary>
        private string m_causeStr = null;

        /// <summary>
        /// Defaults to false, which means a freshly built result reads as a failure.
        /// </summary>
        private bool m_isSuccess = false;
        #endregion

        #region コンストラクタ Contractor
        /// <summary>
        /// Leaves all three members at their defaults: IsSuccess false and both texts null.
        /// </summary>
        public ErrMsg()
        {
        }
        #endregion

        #region プロパティ Property
        /// <summary>
        /// Plain read/write flag. Nothing here ties it to ErrStr, so a success may still carry an
        /// error text if a caller sets one.
        /// </summary>
        public bool IsSuccess
        {
            // Only reads the backing field. Nothing is derived from ErrStr or CauseStr, so a
            // result whose texts were filled in still reads false until some caller assigns true.
            get { return m_isSuccess; }
            // Overwrites the flag with no check, so the last assignment wins: setting true and
            // then false leaves a failure, and the reverse leaves a success. In code that runs
            // several checks in turn, the value set last is the one the caller sees.
            set { m_isSuccess = value; }
        }

        /// <summary>
        /// Main text shown for the outcome. It is normally one of the ErrStr_ fields below, but any
        /// string is accepted.
        /// </summary>
        public string ErrStr
        {
            // Returns the stored reference as is. A comparison with one of the ErrStr_ fields
            // using == compares string contents, because the string equality operator compares
            // values, so it holds even when an equal text came from elsewhere.
            get { return m_errorStr; }
            // Stores the given reference without copying, trimming or checking it, so null, an
            // empty string or free text all replace the previous value. Assigning null here puts
            // the headline back to its fresh-instance state.
            set { m_errorStr = value; }
        }

        /// <summary>
        /// Secondary text that explains the main error. It is often one of the *_Info or
        /// *_SubPlayItemInfo messages below.
        /// </summary>
        public string CauseStr
        {
            // Returns null unless a caller assigned a cause. Code that joins headline and cause
            // into one message has to handle a null cause, and also a null headline, since neither
            // text is required.
            get { return m_causeStr; }
            // Accepts any value with no link to ErrStr, so a cause can be set while the headline
            // stays null. The instance has no locking, so writes from several threads to one
            // ErrMsg have no order relative to each other.
            set { m_causeStr = value; }
        }
        #endregion

        #region 公開命令メソッド（Command method）
        /// <summary>
        /// Every message below is a static readonly field, looked up once when the class is first
        /// touched. The text is fixed from then on, so a later change of UI culture does not change
        /// it until the process restarts. An exception thrown by any of these lookups surfaces as a
        /// TypeInitializationException, and the whole class stays unusable for the rest of the
        /// process.
        /// </summary>
        public static readonly string ErrStr_ApplicationError = MessageResourceAccessor.GetMessage("ApplicationError");
        /// <summary>
        /// The key passed is the field name with the ErrStr_ prefix removed: this field asks for
        /// "NoClipInPlayItem", and ErrStr_ApplicationError above asks for "ApplicationError". Most
        /// fields in the catalog follow this rule, so the resource entry behind a field can usually
        /// be found by stripping the prefix. All but one of the fields where the key differs carry
        /// a note;
        /// ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem
        /// is the one without.
        /// </summary>
        public static readonly string ErrStr_NoClipInPlayItem = MessageResourceAccessor.GetMessage("NoClipInPlayItem");
        /// <summary>
        /// Being static readonly rather than const, each field is read at run time wherever it is
        /// used, so a change to a resource text reaches every caller without recompiling it. For
        /// the same reason none of these fields can serve as a constant case label in a switch
        /// statement, and comparisons against them use == or Equals instead.
        /// </summary>
        public static readonly string ErrStr_NoClipInPlayItemRefSubPlayItem = MessageResourceAccessor.GetMessage("NoClipInPlayItemRefSubPlayItem");
        /// <summary>
        /// No static constructor is declared, so the language only promises that these initializers
        /// run at some point before the first access to a static field. The resource lookups can
        /// therefore happen earlier than that first access. Adding a static constructor, even an
        /// empty one, would tie them to the first use of the class.
        /// </summary>
        public static readonly string ErrStr_NoClipInSubPlayItem = MessageResourceAccessor.GetMessage("NoClipInSubPlayItem");
        /// <summary>
        /// Every field here stays reachable from the class for the rest of the process, so the
        /// whole catalog of texts is held in memory once loaded, whether or not a given message is
        /// ever shown.
        /// </summary>
        public static readonly string ErrStr_NoVideoInClip = MessageResourceAccessor.GetMessage("NoVideoInClip");
        /// <summary>
        /// After type initialization the references never change and strings are immutable, so code
        /// on several threads can read these fields without taking a lock.
        /// </summary>
        public static readonly string ErrStr_NoVideoInClipInPlayItem = MessageResourceAccessor.GetMessage("NoVideoInClipInPlayItem");
        public static readonly string ErrStr_NoVideoInClipRefSubPlayItem = MessageResourceAccessor.GetMessage("NoVideoInClipRefSubPlayItem");
        /// <summary>
        /// Like ErrStr_NoVideoInClipInPlayItem and ErrStr_NoVideoInClipRefSubPlayItem above, this
        /// pair has an InPlayItem form and a RefSubPlayItem form. Each form is its own key, so
        /// rewording one leaves the other unchanged.
        /// </summary>
        public static readonly string ErrStr_NoSelectionOfVideoInPlayItem = MessageResourceAccessor.GetMessage("NoSelectionOfVideoInPlayItem");
        public static readonly string ErrStr_NoSelectionOfVideoInPlayItemRefSubPlayItem = MessageResourceAccessor.GetMessage("NoSelectionOfVideoInPlayItemRefSubPlayItem");
        /// <summary>
        /// The six Failed* texts from here pair Create with Remove for three file kinds named in
        /// the keys: Clip, M2TS and MPLS. Each direction has its own key, so wording shared by a
        /// Create and a Remove message has to be edited in two resource entries.
        /// </summary>
        public static readonly string ErrStr_FailedCreateClipFile = MessageResourceAccessor.GetMessage("FailedCreateClipFile");
        public static readonly string ErrStr_FailedCreateM2TSFile = MessageResourceAccessor.GetMessage("FailedCreateM2TSFile");
        public static readonly string ErrStr_FailedCreateMPLSFile = MessageResourceAccessor.GetMessage("FailedCreateMPLSFile");
        public static readonly string ErrStr_FailedRemoveClipFile = MessageResourceAccessor.GetMessage("FailedRemoveClipFile");
        public static readonly string ErrStr_FailedRemoveM2TSFile = MessageResourceAccessor.GetMessage("FailedRemoveM2TSFile");
        public static readonly string ErrStr_FailedRemoveMPLSFile = MessageResourceAccessor.GetMessage("FailedRemoveMPLSFile");
        /// <summary>
        /// The resource key differs from the field name here. Renaming the field does not change
        /// which text is loaded, and the key must keep matching the resource entry exactly.
        /// </summary>
        public static readonly string ErrStr_NameAlreadyExists = MessageResourceAccessor.GetMessage("TheObjectOfTheSameNameExists");
        /// <summary>
        /// The key differs from the field name, so the resource entry has to be kept in step with
        /// the key string, not with the field name.
        /// </summary>
        public static readonly string ErrStr_NameTooLong = MessageResourceAccessor.GetMessage("TheObjectNameIsTooLong");

        /// <summary>
        /// These Max* texts are shown when an item count limit is hit. The limits themselves are
        /// checked elsewhere; this class holds only the wording.
        /// </summary>
        public static readonly string ErrStr_MaxPlayList = MessageResourceAccessor.GetMessage("MaxPlayList");
        /// <summary>
        /// Eight Max* fields run from ErrStr_MaxPlayList to ErrStr_MaxMultiClipEntries, and every
        /// key is the field name without its prefix; this one, for example, loads "MaxPlayItem".
        /// </summary>
        public static readonly string ErrStr_MaxPlayItem = MessageResourceAccessor.GetMessage("MaxPlayItem");
        public static readonly string ErrStr_MaxSubPath = MessageResourceAccessor.GetMessage("MaxSubPath");
        public static readonly string ErrStr_MaxSubPlayItem = MessageResourceAccessor.GetMessage("MaxSubPlayItem");
        public static readonly string ErrStr_MaxPlayListMark = MessageResourceAccessor.GetMessage("MaxPlayListMark");
        public static readonly string ErrStr_MaxClipInfo = MessageResourceAccessor.GetMessage("MaxClipInfo");
        public static readonly string ErrStr_MaxAngle = MessageResourceAccessor.GetMessage("MaxAngle");
        public static readonly string ErrStr_MaxMultiClipEntries = MessageResourceAccessor.GetMessage("MaxMultiClipEntries");

        /// <summary>
        /// The key keeps the "Caonnot" spelling. Any rename has to change the field name, the key
        /// and the resource entry together.
        /// </summary>
        public static readonly string ErrStr_CaonnotRemovePlayList_PlayListIsReferenced = MessageResourceAccessor.GetMessage("CaonnotRemovePlayList_PlayListIsReferenced");
        /// <summary>
        /// A text search of the resources for keys starting with "CannotRemove" finds this entry
        /// and the ones below it. It does not find the entry loaded by the field just above, whose
        /// key starts with "Caonnot", so both spellings are needed when gathering the removal
        /// texts.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveFolder_ContainObjects = MessageResourceAccessor.GetMessage("CannotRemoveFolder_ContainObjects");
        public static readonly string ErrStr_CannotRemoveClip_ClipIsReferencedByPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveClip_ClipIsReferencedByPlayItem");
        public static readonly string ErrStr_CannotRemoveClip_ClipIsReferencedBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveClip_ClipIsReferencedBySubPlayItem");
        public static readonly string ErrStr_CannotRemoveClipRefByOtherClip = MessageResourceAccessor.GetMessage("CannotRemoveClipRefByOtherClip");
        /// <summary>
        /// This key is the one above plus "_ClipInfo", the same suffix shape that the documented
        /// detail texts use (_SubPlayItemInfo, _SubPathInfo, _PlmkInfo, _Info).
        /// </summary>
        public static readonly string ErrStr_CannotRemoveClipRefByOtherClip_ClipInfo = MessageResourceAccessor.GetMessage("CannotRemoveClipRefByOtherClip_ClipInfo");
        public static readonly string ErrStr_CannotChangeAppType_ClipIsReferenced = MessageResourceAccessor.GetMessage("CannotChangeAppType_ClipIsReferenced");

        /// <summary>
        /// Two CannotRemovePlayItem reasons follow, each a separate key. A caller picks the one
        /// matching the condition it found, and nothing in this class combines the two texts.
        /// </summary>
        public static readonly string ErrStr_CannotRemovePlayItem_RefSubPlayItem = MessageResourceAccessor.GetMessage("CannotRemovePlayItem_RefSubPlayItem");
        public static readonly string ErrStr_CannotRemovePlayItem_SubPathExists = MessageResourceAccessor.GetMessage("CannotRemovePlayItem_SubPathExists");
        /// <summary>
        /// This key ends in AppTypeIsNotMovie, a reason also used by
        /// ErrStr_CannotAddPlmk_AppTypeIsNotMovie, ErrStr_CannotRemovePlmk_AppTypeIsNotMovie and
        /// ErrStr_CannotMovePlmk_AppTypeIsNotMovie. All four read different keys, so a shared
        /// wording change touches four resource entries.
        /// </summary>
        public static readonly string ErrStr_CannotSetPlayItemMultiAngle_AppTypeIsNotMovie = MessageResourceAccessor.GetMessage("CannotSetPlayItemMultiAngle_AppTypeIsNotMovie");

        /// <summary>
        /// Nine fields from here share the CannotAddClipToPlayItem_ key prefix and differ only in
        /// the reason after the underscore. A new reason needs both a field here and a resource
        /// entry whose key matches the string passed, letter for letter.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToPlayItem_SameClipAlreadyExists = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_SameClipAlreadyExists");
        public static readonly string ErrStr_CannotAddClipToPlayItem_UnknownAppType = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_UnknownAppType");
        public static readonly string ErrStr_CannotAddClipToPlayItem_InvalidAppType = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_InvalidAppType");
        public static readonly string ErrStr_CannotAddClipToPlayItem_HasMainClip = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_HasMainClip");
        public static readonly string ErrStr_CannotAddClipToPlayItem_HasAngleClip = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_HasAngleClip");
        public static readonly string ErrStr_CannotAddClipToPlayItem_PlayListIsOnlyForBrowsable = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_PlayListIsOnlyForBrowsable");
        /// <summary>
        /// This key and the one above differ only in "IsNotFor" versus "IsOnlyFor", so when copying
        /// a line to add a reason, check the key string itself rather than the shape of the line.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToPlayItem_PlayListIsNotForBrowsable = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_PlayListIsNotForBrowsable");
        public static readonly string ErrStr_CannotAddClipToPlayItem_MismatchBetweenMainTypeAndSubType = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_MismatchBetweenMainTypeAndSubType");
        /// <summary>
        /// The MaxStreamInStnTable reason appears in five keys across the catalog: here, in the
        /// EsSelection update for play items just below, in the SubPlayItem add group, in the ES
        /// add group and in the EsSelection update for sub play items. Each is its own entry, so
        /// the five texts can drift apart if only one is edited.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToPlayItem_MaxStreamInStnTable = MessageResourceAccessor.GetMessage("CannotAddClipToPlayItem_MaxStreamInStnTable");
        /// <summary>
        /// The two angle texts are separate from the clip texts above even where the reason suffix
        /// matches. This key and ErrStr_CannotAddClipToPlayItem_PlayListIsOnlyForBrowsable share
        /// the suffix but load different entries.
        /// </summary>
        public static readonly string ErrStr_CannotAddAngleToPlayItem_PlayListIsOnlyForBrowsable = MessageResourceAccessor.GetMessage("CannotAddAngleToPlayItem_PlayListIsOnlyForBrowsable");
        public static readonly string ErrStr_CannotAddAngleToPlayItem_AppTypeIsBrowsable = MessageResourceAccessor.GetMessage("CannotAddAngleToPlayItem_AppTypeIsBrowsable");
        public static readonly string ErrStr_CannotUpdateEsSelectionInPlayItem_MaxStreamInStnTable = MessageResourceAccessor.GetMessage("CannotUpdateEsSelectionInPlayItem_MaxStreamInStnTable");

        /// <summary>
        /// Besides this combined key with "_or_", the group has single-case keys for
        /// SyncBySubPlayItem and RefBySubPlayItem a few lines down. A caller picks either the
        /// combined text or one of the single ones, and each comes from its own entry.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem");
        /// <summary>
        /// This is the detail text paired with the message above. It is kept as a separate field so
        /// the cause can go into CauseStr while the headline goes into ErrStr.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem_SubPlayItemInfo = MessageResourceAccessor.GetMessage("CannotRemoveClipFromPlayItem_Sync_or_RefBySubPlayItem_SubPlayItemInfo");
        /// <summary>
        /// SKB appears in this key as written. The same SKBPlayList ending is used by
        /// ErrStr_CannotRemoveClipFromSubPlayItemInSKBPlayList, which loads a separate entry.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveClipFromPlayItemInSKBPlayList = MessageResourceAccessor.GetMessage("CannotRemoveClipFromPlayItemInSKBPlayList");
        public static readonly string ErrStr_CannotRemoveClipFromPlayItem_SyncBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveClipFromPlayItem_SyncBySubPlayItem");
        public static readonly string ErrStr_CannotRemoveClipFromPlayItem_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveClipFromPlayItem_RefBySubPlayItem");
        /// <summary>
        /// AngleExists here and NotLastAngle on the next line are distinct keys. They sit together
        /// only by declaration order, which has no effect on lookup.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveClipFromPlayItem_AngleExists = MessageResourceAccessor.GetMessage("CannotRemoveClipFromPlayItem_AngleExists");
        public static readonly string ErrStr_CannotRemoveAngleFromPlayItem_NotLastAngle = MessageResourceAccessor.GetMessage("CannotRemoveAngleFromPlayItem_NotLastAngle");

        /// <summary>
        /// Five CannotAddSubPath_ reasons follow. Three of them end in IgStream and differ in the
        /// part before it (MainBrowsableClipHas, MainClipHas, OtherSubPathHas), so the caller must
        /// pick the key that matches where it found the stream.
        /// </summary>
        public static readonly string ErrStr_CannotAddSubPath_NoPlayItem = MessageResourceAccessor.GetMessage("CannotAddSubPath_NoPlayItem");
        public static readonly string ErrStr_CannotAddSubPath_MismatchBetweenMainTypeAndSubType = MessageResourceAccessor.GetMessage("CannotAddSubPath_MismatchBetweenMainTypeAndSubType");
        public static readonly string ErrStr_CannotAddSubPath_MainBrowsableClipHasIgStream = MessageResourceAccessor.GetMessage("CannotAddSubPath_MainBrowsableClipHasIgStream");
        public static readonly string ErrStr_CannotAddSubPath_MainClipHasIgStream = MessageResourceAccessor.GetMessage("CannotAddSubPath_MainClipHasIgStream");
        public static readonly string ErrStr_CannotAddSubPath_OtherSubPathHasIgStream = MessageResourceAccessor.GetMessage("CannotAddSubPath_OtherSubPathHasIgStream");

        /// <summary>
        /// The four sub path removal texts follow one pattern, a stream kind and then RefBySec
        /// followed by a second kind: PriAudio with SecAudio, then SecAudio, Pg and TextSt each
        /// with SecVideo. The same four keys in the same order appear again for sub play items and
        /// for clips removed from sub play items further down.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveSubPathPriAudio_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemoveSubPathPriAudio_RefBySecAudio");
        public static readonly string ErrStr_CannotRemoveSubPathSecAudio_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSubPathSecAudio_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveSubPathPg_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSubPathPg_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveSubPathTextSt_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSubPathTextSt_RefBySecVideo");
        /// <summary>
        /// This headline has its SubPathInfo detail on the field right after it. The same pattern
        /// is used by the SubPlayItem pair that follows, whose detail key ends in _SubPlayItemInfo.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveSubPathRefByOtherSubPath = MessageResourceAccessor.GetMessage("CannotRemoveSubPathRefByOtherSubPath");
        /// <summary>
        /// Detail companion to the preceding message, meant for CauseStr.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveSubPathRefByOtherSubPath_SubPathInfo = MessageResourceAccessor.GetMessage("CannotRemoveSubPathRefByOtherSubPath_SubPathInfo");
        /// <summary>
        /// Headline for the sub play item reference case. The documented detail after it uses this
        /// same key with _SubPlayItemInfo appended.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveSubPlayItemRefByOtherSubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItemRefByOtherSubPlayItem");
        /// <summary>
        /// Detail companion to the preceding message, meant for CauseStr.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveSubPlayItemRefByOtherSubPlayItem_SubPlayItemInfo = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItemRefByOtherSubPlayItem_SubPlayItemInfo");
        /// <summary>
        /// IsFirstSyncSubPlayItem also ends
        /// ErrStr_CannotRemoveClipInSubPlayItem_IsFirstSyncSubPlayItem further down. The two keys
        /// differ only in their leading part, so they are separate entries.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveSubPlayItem_IsFirstSyncSubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItem_IsFirstSyncSubPlayItem");
        public static readonly string ErrStr_CannotRemoveSubPlayItemPriAudio_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItemPriAudio_RefBySecAudio");
        public static readonly string ErrStr_CannotRemoveSubPlayItemSecAudio_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItemSecAudio_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveSubPlayItemPg_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItemPg_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveSubPlayItemTextSt_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSubPlayItemTextSt_RefBySecVideo");

        /// <summary>
        /// UnknownAppType, InvalidAppType, SameClipAlreadyExists and MaxStreamInStnTable occur in
        /// both the PlayItem and the SubPlayItem add groups, with a different key in each group.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_UnknownAppType = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_UnknownAppType");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_InvalidAppType = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_InvalidAppType");
        /// <summary>
        /// The trailing note is kept as written. It does not affect which text is loaded.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_MultiClipInvalidAppType = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_MultiClipInvalidAppType");    // "EP_069"
        /// <summary>
        /// OtherSubPathHasIg here and CannotAddSubPath_OtherSubPathHasIgStream earlier end
        /// differently ("HasIg" against "HasIgStream"), so a search for one key text does not find
        /// the other.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_OtherSubPathHasIg = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_OtherSubPathHasIg");
        /// <summary>
        /// The PlayListHasSubPathIGMenu ending is shared with
        /// ErrStr_CannotAddIGEsToClip_PlayListHasSubPathIGMenu. Both write "IG" in capitals, unlike
        /// the "Ig" in the neighbouring key.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_PlayListHasSubPathIGMenu = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_PlayListHasSubPathIGMenu");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_AppTypeIsBrowsable = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_AppTypeIsBrowsable");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_SameClipAlreadyExists = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_SameClipAlreadyExists");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_DurationIsZero = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_DurationIsZero");
        /// <summary>
        /// NoEsSelection also ends ErrStr_CannotUpdateEsSelectionInSubPlayItem_NoEsSelection. The
        /// two keys differ in the leading part and load separate texts.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_NoEsSelection = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_NoEsSelection");
        /// <summary>
        /// Detail text for a sub play item that blocks removal. Note the key keeps the "Cannnot"
        /// spelling, so the resource entry has to use the same spelling.
        /// </summary>
        public static readonly string ErrStr_CannnotRemoveClipToSubPlayItem_SubPlayItemInfo = MessageResourceAccessor.GetMessage("CannnotRemoveClipToSubPlayItem_SubPlayItemInfo");

        /// <summary>
        /// Eight keys from here to ErrStr_CannotAddClipToSubPlayItem_Gap3Sec continue the
        /// SubPlayItem add group. Names such as SpiInMoreThanPiOut and SpiOutMoreThanPiOut differ
        /// only in In versus Out, so pick by the exact key.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_SpiInMoreThanPiOut = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_SpiInMoreThanPiOut");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_InTimeLessThanPrevious = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_InTimeLessThanPrevious");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_SyncPiIdLessThanPrevious = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_SyncPiIdLessThanPrevious");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_SubClipIsNotSameMainClip = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_SubClipIsNotSameMainClip");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_MaxStreamInStnTable = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_MaxStreamInStnTable");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_SpiOutMoreThanPiOut = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_SpiOutMoreThanPiOut");
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_OverlapSubPlayItem = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_OverlapSubPlayItem");
        /// <summary>
        /// Several keys carry 3Sec or 3Second in their text: this one,
        /// ConnectionCondition_LessThan3Sec, SpConnectionCondition_LessThan3Sec and
        /// GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second. The number itself is not stored in
        /// this class, only the text behind each key.
        /// </summary>
        public static readonly string ErrStr_CannotAddClipToSubPlayItem_Gap3Sec = MessageResourceAccessor.GetMessage("CannotAddClipToSubPlayItem_Gap3Sec");
        public static readonly string ErrStr_CannotRemoveClipFromSubPlayItemInSKBPlayList = MessageResourceAccessor.GetMessage("CannotRemoveClipFromSubPlayItemInSKBPlayList");
        public static readonly string ErrStr_CannotRemoveClipInSubPlayItem_IsFirstSyncSubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveClipInSubPlayItem_IsFirstSyncSubPlayItem");
        /// <summary>
        /// These four use the same stream-kind pattern as the sub path and sub play item removal
        /// texts above, now with a CannotRemoveClipFromSubPlayItem prefix.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveClipFromSubPlayItemPriAudio_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemoveClipFromSubPlayItemPriAudio_RefBySecAudio");
        public static readonly string ErrStr_CannotRemoveClipFromSubPlayItemSecAudio_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveClipFromSubPlayItemSecAudio_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveClipFromSubPlayItemPg_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveClipFromSubPlayItemPg_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveClipFromSubPlayItemTextSt_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveClipFromSubPlayItemTextSt_RefBySecVideo");

        /// <summary>
        /// Play list mark texts come in three parallel sets, for add, remove and move, and each set
        /// has AppTypeIsNotMovie, VideoTypeIsSlideShow and VideoIsVirtualAsset. The nine keys are
        /// all distinct, so a reason worded one way for add may be worded differently for move.
        /// </summary>
        public static readonly string ErrStr_CannotAddPlmk_AppTypeIsNotMovie = MessageResourceAccessor.GetMessage("CannotAddPlmk_AppTypeIsNotMovie");
        public static readonly string ErrStr_CannotAddPlmk_VideoTypeIsSlideShow = MessageResourceAccessor.GetMessage("CannotAddPlmk_VideoTypeIsSlideShow");
        public static readonly string ErrStr_CannotAddPlmk_VideoIsVirtualAsset = MessageResourceAccessor.GetMessage("CannotAddPlmk_VideoIsVirtualAsset");
        /// <summary>
        /// Three keys end in PlayListMarkAlreadyExists: this one with the NotAddPlmk_ prefix, the
        /// RemovePlmkAuto_ one, and the bare PlayListMarkAlreadyExists key further down. Each loads
        /// its own entry.
        /// </summary>
        public static readonly string ErrStr_NotAddPlmk_PlayListMarkAlreadyExists = MessageResourceAccessor.GetMessage("NotAddPlmk_PlayListMarkAlreadyExists");     //EP131で追加

        /// <summary>
        /// FirstPlmkIsNotRemovable and FirstPlmkIsNotMovable further down are separate keys,
        /// declared at the head of the remove and move sets.
        /// </summary>
        public static readonly string ErrStr_FirstPlmkIsNotRemovable = MessageResourceAccessor.GetMessage("FirstPlmkIsNotRemovable");

        public static readonly string ErrStr_CannotRemovePlmk_AppTypeIsNotMovie = MessageResourceAccessor.GetMessage("CannotRemovePlmk_AppTypeIsNotMovie");
        public static readonly string ErrStr_CannotRemovePlmk_VideoTypeIsSlideShow = MessageResourceAccessor.GetMessage("CannotRemovePlmk_VideoTypeIsSlideShow");
        public static readonly string ErrStr_CannotRemovePlmk_VideoIsVirtualAsset = MessageResourceAccessor.GetMessage("CannotRemovePlmk_VideoIsVirtualAsset");
        /// <summary>
        /// These RemovePlmkAuto texts report marks taken out as a side effect of another edit,
        /// rather than a refused edit. They are kept under the same ErrStr_ prefix regardless.
        /// </summary>
        public static readonly string ErrStr_RemovePlmkAuto_RefClipRemoved = MessageResourceAccessor.GetMessage("RemovePlmkAuto_RefClipRemoved");
        /// <summary>
        /// Six RemovePlmkAuto_ headlines run from the field above to
        /// ErrStr_RemovePlmkAuto_PlayListMarkAlreadyExists. Each is its own key, and the part after
        /// the prefix is the only part that differs.
        /// </summary>
        public static readonly string ErrStr_RemovePlmkAuto_RefVideoRemoved = MessageResourceAccessor.GetMessage("RemovePlmkAuto_RefVideoRemoved");
        public static readonly string ErrStr_RemovePlmkAuto_RefVideoSelectionRemoved = MessageResourceAccessor.GetMessage("RemovePlmkAuto_RefVideoSelectionRemoved");
        public static readonly string ErrStr_RemovePlmkAuto_RefVideoTimeChanged = MessageResourceAccessor.GetMessage("RemovePlmkAuto_RefVideoTimeChanged");
        public static readonly string ErrStr_RemovePlmkAuto_RefPlayItemTimeChanged = MessageResourceAccessor.GetMessage("RemovePlmkAuto_RefPlayItemTimeChanged");
        public static readonly string ErrStr_RemovePlmkAuto_PlayListMarkAlreadyExists = MessageResourceAccessor.GetMessage("RemovePlmkAuto_PlayListMarkAlreadyExists");
        /// <summary>
        /// Detail companion for the automatic mark removals above, meant for CauseStr.
        /// </summary>
        public static readonly string ErrStr_RemovePlmkAuto_PlmkInfo = MessageResourceAccessor.GetMessage("RemovePlmkAuto_PlmkInfo");

        /// <summary>
        /// FirstPlmkIsNotMovable stands apart from the three CannotMovePlmk_ reasons below it. Like
        /// them, it loads a separate key.
        /// </summary>
        public static readonly string ErrStr_FirstPlmkIsNotMovable = MessageResourceAccessor.GetMessage("FirstPlmkIsNotMovable");

        public static readonly string ErrStr_CannotMovePlmk_AppTypeIsNotMovie = MessageResourceAccessor.GetMessage("CannotMovePlmk_AppTypeIsNotMovie");
        public static readonly string ErrStr_CannotMovePlmk_VideoTypeIsSlideShow = MessageResourceAccessor.GetMessage("CannotMovePlmk_VideoTypeIsSlideShow");
        public static readonly string ErrStr_CannotMovePlmk_VideoIsVirtualAsset = MessageResourceAccessor.GetMessage("CannotMovePlmk_VideoIsVirtualAsset");
        /// <summary>
        /// Reports a mark moved as a side effect of a video time change, rather than a refused
        /// edit.
        /// </summary>
        public static readonly string ErrStr_UpdatePlmkAuto_RefVideoTimeChanged = MessageResourceAccessor.GetMessage("UpdatePlmkAuto_RefVideoTimeChanged");

        /// <summary>
        /// Ten CannotAddEsToClip_ reasons follow, from AssetCodingTypeIsInvalid to
        /// SameStreamAlreadyExists. Two of them, MaxStreamInClip and MaxStreamInStnTable, differ
        /// only in their last word, so check which limit was hit before choosing.
        /// </summary>
        public static readonly string ErrStr_CannotAddEsToClip_AssetCodingTypeIsInvalid = MessageResourceAccessor.GetMessage("CannotAddEsToClip_AssetCodingTypeIsInvalid");
        public static readonly string ErrStr_CannotAddEsToClip_FrameRateIsInvalid = MessageResourceAccessor.GetMessage("CannotAddEsToClip_FrameRateIsInvalid");
        public static readonly string ErrStr_CannotAddEsToClip_VideoFormatIsInvalid = MessageResourceAccessor.GetMessage("CannotAddEsToClip_VideoFormatIsInvalid");
        public static readonly string ErrStr_CannotAddEsToClip_StartTimeIsMoreThanEndTime = MessageResourceAccessor.GetMessage("CannotAddEsToClip_StartTimeIsMoreThanEndTime");
        /// <summary>
        /// DurationIsZero ends five keys: this one and those in the SubPlayItem add group, ES
        /// removal from a clip, ES time setting and ES update. Each is a separate entry.
        /// </summary>
        public static readonly string ErrStr_CannotAddEsToClip_DurationIsZero = MessageResourceAccessor.GetMessage("CannotAddEsToClip_DurationIsZero");
        public static readonly string ErrStr_CannotAddEsToClip_StreamTypeMismatchAppType = MessageResourceAccessor.GetMessage("CannotAddEsToClip_StreamTypeMismatchAppType");
        public static readonly string ErrStr_CannotAddEsToClip_VideoTypeMismatchAppType = MessageResourceAccessor.GetMessage("CannotAddEsToClip_VideoTypeMismatchAppType");
        public static readonly string ErrStr_CannotAddEsToClip_MaxStreamInClip = MessageResourceAccessor.GetMessage("CannotAddEsToClip_MaxStreamInClip");
        public static readonly string ErrStr_CannotAddEsToClip_MaxStreamInStnTable = MessageResourceAccessor.GetMessage("CannotAddEsToClip_MaxStreamInStnTable");
        public static readonly string ErrStr_CannotAddEsToClip_SameStreamAlreadyExists = MessageResourceAccessor.GetMessage("CannotAddEsToClip_SameStreamAlreadyExists");

        /// <summary>
        /// The video-only and IG-only add texts here and two lines down sit outside the
        /// CannotAddEsToClip_ prefix, so a search for that prefix misses them.
        /// </summary>
        public static readonly string ErrStr_CannotAddVideoEsToClip_VideoIsOnlyForSecondary = MessageResourceAccessor.GetMessage("CannotAddVideoEsToClip_VideoIsOnlyForSecondary");

        public static readonly string ErrStr_CannotAddIGEsToClip_PlayListHasSubPathIGMenu = MessageResourceAccessor.GetMessage("CannotAddIGEsToClip_PlayListHasSubPathIGMenu");

        /// <summary>
        /// Removal of an ES from a clip has its own family here. NotLastEsInClip and
        /// NoEsInClipOfSubPlayItem are headline texts with no _Info companion, unlike the
        /// NoSelection case just below.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveEsFromClip_NotLastEsInClip = MessageResourceAccessor.GetMessage("CannotRemoveEsFromClip_NotLastEsInClip");
        public static readonly string ErrStr_CannotRemoveEsFromClip_NoEsInClipOfSubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveEsFromClip_NoEsInClipOfSubPlayItem");
        /// <summary>
        /// Detail companion to ErrStr_CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem,
        /// meant for CauseStr.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem_Info = MessageResourceAccessor.GetMessage("CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem_Info");
        /// <summary>
        /// Declared after its _Info companion. The order between them does not matter, because
        /// neither initializer reads the other field.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveEsFromClip_NoSelectionEsInClipOfSubPlayItem");
        public static readonly string ErrStr_CannotRemoveEsFromClip_DurationIsZero = MessageResourceAccessor.GetMessage("CannotRemoveEsFromClip_DurationIsZero");
        /// <summary>
        /// SyncBySubPlayItem and RefBySubPlayItem come as a pair in six places: removing a clip
        /// from a play item, removing video from a clip, setting video time in a clip, replacing
        /// video in a clip, changing a mark duration and removing video from a play item. Each pair
        /// is two separate keys.
        /// </summary>
        public static readonly string ErrStr_CannotRemoveVideoFromClip_SyncBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveVideoFromClip_SyncBySubPlayItem");
        public static readonly string ErrStr_CannotRemoveVideoFromClip_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveVideoFromClip_RefBySubPlayItem");
        /// <summary>
        /// The *_Info fields here are the detail texts. The same names without _Info further down
        /// are the headline texts for the same cases.
        /// </summary>
        public static readonly string ErrStr_CannotRemovePriAudioFromClip_RefBySecAudio_Info = MessageResourceAccessor.GetMessage("CannotRemovePriAudioFromClip_RefBySecAudio_Info");
        public static readonly string ErrStr_CannotRemoveSecAudioFromClip_RefBySecVideo_Info = MessageResourceAccessor.GetMessage("CannotRemoveSecAudioFromClip_RefBySecVideo_Info");
        public static readonly string ErrStr_CannotRemovePgFromClip_RefBySecVideo_Info = MessageResourceAccessor.GetMessage("CannotRemovePgFromClip_RefBySecVideo_Info");
        public static readonly string ErrStr_CannotRemoveTextStFromClip_RefBySecVideo_Info = MessageResourceAccessor.GetMessage("CannotRemoveTextStFromClip_RefBySecVideo_Info");
        /// <summary>
        /// Headline forms of the four _Info fields above, in the same order. Each key is its detail
        /// twin without the trailing _Info, for example CannotRemovePgFromClip_RefBySecVideo
        /// against CannotRemovePgFromClip_RefBySecVideo_Info.
        /// </summary>
        public static readonly string ErrStr_CannotRemovePriAudioFromClip_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemovePriAudioFromClip_RefBySecAudio");
        public static readonly string ErrStr_CannotRemoveSecAudioFromClip_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSecAudioFromClip_RefBySecVideo");
        public static readonly string ErrStr_CannotRemovePgFromClip_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemovePgFromClip_RefBySecVideo");
        public static readonly string ErrStr_CannotRemoveTextStFromClip_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveTextStFromClip_RefBySecVideo");

        /// <summary>
        /// The key keeps the "Cannnot" spelling, so the resource entry must be spelled the same
        /// way.
        /// </summary>
        public static readonly string ErrStr_CannnotRemoveES_IsReferencedByPlayItem = MessageResourceAccessor.GetMessage("CannnotRemoveES_IsReferencedByPlayItem");
        /// <summary>
        /// Twin of the field above, with SubPlayItem where that one has PlayItem, and with the same
        /// Cannnot spelling.
        /// </summary>
        public static readonly string ErrStr_CannnotRemoveES_IsReferencedBySubPlayItem = MessageResourceAccessor.GetMessage("CannnotRemoveES_IsReferencedBySubPlayItem");


        /// <summary>
        /// Fifteen keys from here through ErrStr_CannotSetEsTimeInClip_EsIsVirtualAsset all begin
        /// with the text CannotSetEsTimeInClip. That count includes the three audio forms whose
        /// prefix continues with ForAudio, ForAudioDLL or ForAudioDDP.
        /// </summary>
        public static readonly string ErrStr_CannotSetEsTimeInClip_EsTimeSetOnlyVideoAudio = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_EsTimeSetOnlyVideoAudio");
        public static readonly string ErrStr_CannotSetEsTimeInClip_DurationIsZero = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_DurationIsZero");
        public static readonly string ErrStr_CannotSetEsTimeInClip_NotFoundGop = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_NotFoundGop");
        public static readonly string ErrStr_CannotSetEsTimeInClip_OffsetIsMoreThanEndTime = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_OffsetIsMoreThanEndTime");
        public static readonly string ErrStr_CannotSetEsTimeInClip_FailedCheckMuiUnit = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_FailedCheckMuiUnit");
        public static readonly string ErrStr_CannotSetEsTimeInClip_TimeIsNeitherGopNorIpicture = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_TimeIsNeitherGopNorIpicture");
        /// <summary>
        /// Five keys in this run carry a CorrectTime_ part: Offset and Duration here, then Offset
        /// for ForAudio and ForAudioDLL, and End for ForAudioDDP. They are five separate entries.
        /// </summary>
        public static readonly string ErrStr_CannotSetEsTimeInClip_CorrectTime_Offset = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_CorrectTime_Offset");
        public static readonly string ErrStr_CannotSetEsTimeInClip_CorrectTime_Duration = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_CorrectTime_Duration");
        public static readonly string ErrStr_CannotSetEsTimeInClip_NotFoundCore = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_NotFoundCore");
        public static readonly string ErrStr_CannotSetEsTimeInClipForAudio_CorrectTime_Offset = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClipForAudio_CorrectTime_Offset");
        public static readonly string ErrStr_CannotSetEsTimeInClipForAudioDLL_CorrectTime_Offset = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClipForAudioDLL_CorrectTime_Offset");
        public static readonly string ErrStr_CannotSetEsTimeInClipForAudioDDP_CorrectTime_End = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClipForAudioDDP_CorrectTime_End");
        /// <summary>
        /// VideoIsNotRegistered and VideoOffsetIsMoreThanDuration come after the audio forms and
        /// return to the plain CannotSetEsTimeInClip_ prefix.
        /// </summary>
        public static readonly string ErrStr_CannotSetEsTimeInClip_VideoIsNotRegistered = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_VideoIsNotRegistered");
        public static readonly string ErrStr_CannotSetEsTimeInClip_VideoOffsetIsMoreThanDuration = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_VideoOffsetIsMoreThanDuration");
        public static readonly string ErrStr_CannotSetEsTimeInClip_EsIsVirtualAsset = MessageResourceAccessor.GetMessage("CannotSetEsTimeInClip_EsIsVirtualAsset");

        public static readonly string ErrStr_CannotSetVideoTimeInClip_SyncBySubPlayItem = MessageResourceAccessor.GetMessage("CannotSetVideoTimeInClip_SyncBySubPlayItem");
        public static readonly string ErrStr_CannotSetVideoTimeInClip_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotSetVideoTimeInClip_RefBySubPlayItem");
        public static readonly string ErrStr_CannotReplaceVideoInClip_SyncBySubPlayItem = MessageResourceAccessor.GetMessage("CannotReplaceVideoInClip_SyncBySubPlayItem");
        public static readonly string ErrStr_CannotReplaceVideoInClip_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotReplaceVideoInClip_RefBySubPlayItem");
        /// <summary>
        /// CannotUpdateEs_DurationIsZero is the only key in this catalog under the CannotUpdateEs_
        /// prefix with an underscore right after Es.
        /// </summary>
        public static readonly string ErrStr_CannotUpdateEs_DurationIsZero = MessageResourceAccessor.GetMessage("CannotUpdateEs_DurationIsZero");

        /// <summary>
        /// PLMark appears in capitals only in this pair of keys. ErrStr_CannotChangePlmkDuration
        /// further down uses Plmk and loads a separate entry.
        /// </summary>
        public static readonly string ErrStr_CannotChangePLMarkDuration_SyncBySubPlayItem = MessageResourceAccessor.GetMessage("CannotChangePLMarkDuration_SyncBySubPlayItem");
        public static readonly string ErrStr_CannotChangePLMarkDuration_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotChangePLMarkDuration_RefBySubPlayItem");

        public static readonly string ErrStr_CannotRemoveVideoFromPlayItem_SyncBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveVideoFromPlayItem_SyncBySubPlayItem");
        public static readonly string ErrStr_CannotRemoveVideoFromPlayItem_RefBySubPlayItem = MessageResourceAccessor.GetMessage("CannotRemoveVideoFromPlayItem_RefBySubPlayItem");
        /// <summary>
        /// Play item removal covers only PriAudio and Pg, two of the four stream kinds that the
        /// clip and sub play item removal groups list.
        /// </summary>
        public static readonly string ErrStr_CannotRemovePriAudioFromPlayItem_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemovePriAudioFromPlayItem_RefBySecAudio");
        public static readonly string ErrStr_CannotRemovePgFromPlayItem_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemovePgFromPlayItem_RefBySecVideo");

        public static readonly string ErrStr_CannotRemovePriAudioFromSubPlayItem_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemovePriAudioFromSubPlayItem_RefBySecAudio");
        public static readonly string ErrStr_CannotRemoveSecAudioFromSubPlayItem_RefBySecVideo = MessageResourceAccessor.GetMessage("CannotRemoveSecAudioFromSubPlayItem_RefBySecVideo");
        public static readonly string ErrStr_CannotRemovePgFromSubPlayItem_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemovePgFromSubPlayItem_RefBySecAudio");
        public static readonly string ErrStr_CannotRemoveTextStFromSubPlayItem_RefBySecAudio = MessageResourceAccessor.GetMessage("CannotRemoveTextStFromSubPlayItem_RefBySecAudio");

        /// <summary>
        /// FailedSearchIPicture, MarkTimeIsNotIPicture and the correction notice below write
        /// IPicture. ErrStr_CannotSetEsTimeInClip_TimeIsNeitherGopNorIpicture and
        /// ErrStr_InvalidPlayItemTimeIsNotIpicture write Ipicture, and that casing is part of each
        /// key.
        /// </summary>
        public static readonly string ErrStr_FailedSearchIPicture = MessageResourceAccessor.GetMessage("FailedSearchIPicture");
        public static readonly string ErrStr_MarkTimeIsNotIPicture = MessageResourceAccessor.GetMessage("MarkTimeIsNotIPicture");
        /// <summary>
        /// This text reports an automatic correction to an I-picture, not a refused edit.
        /// </summary>
        public static readonly string ErrStr_AutoCorrectIPicture = MessageResourceAccessor.GetMessage("AutoCorrectIPicture");
        /// <summary>
        /// Four MarkTime keys follow. Two compare with PiInTime and PiOutTime, and two with the
        /// previous and next Plmk; each bound has its own key.
        /// </summary>
        public static readonly string ErrStr_MarkTimeIsLessThanPiInTime = MessageResourceAccessor.GetMessage("MarkTimeIsLessThanPiInTime");
        public static readonly string ErrStr_MarkTimeIsMoreThanPiOutTime = MessageResourceAccessor.GetMessage("MarkTimeIsMoreThanPiOutTime");
        public static readonly string ErrStr_MarkTimeIsSetBeforePreviousPlmk = MessageResourceAccessor.GetMessage("MarkTimeIsSetBeforePreviousPlmk");
        public static readonly string ErrStr_MarkTimeIsSetAfterNextPlmk = MessageResourceAccessor.GetMessage("MarkTimeIsSetAfterNextPlmk");
        /// <summary>
        /// The bare PlayListMarkAlreadyExists key is separate from the NotAddPlmk_ and
        /// RemovePlmkAuto_ variants declared earlier.
        /// </summary>
        public static readonly string ErrStr_PlayListMarkAlreadyExists = MessageResourceAccessor.GetMessage("PlayListMarkAlreadyExists");
        public static readonly string ErrStr_FailedUpdatePlayListMark = MessageResourceAccessor.GetMessage("FailedUpdatePlayListMark");
        /// <summary>
        /// The chapter-file texts ChapterImportToPlayList, InvalidChapterFile and
        /// NoDataInChapterFile are three separate keys. By their key names, an empty file and a
        /// malformed one map to different texts, and the caller picks which one.
        /// </summary>
        public static readonly string ErrStr_ChapterImportToPlayList = MessageResourceAccessor.GetMessage("ChapterImportToPlayList");
        public static readonly string ErrStr_InvalidChapterFile = MessageResourceAccessor.GetMessage("InvalidChapterFile");
        public static readonly string ErrStr_NoDataInChapterFile = MessageResourceAccessor.GetMessage("NoDataInChapterFile");


        /// <summary>
        /// Seven keys follow, from InvalidBrowsingUnitFormat to NoDialogPresentations. Each key is
        /// just the field name without the ErrStr_ prefix.
        /// </summary>
        public static readonly string ErrStr_InvalidBrowsingUnitFormat = MessageResourceAccessor.GetMessage("InvalidBrowsingUnitFormat");
        public static readonly string ErrStr_InvalidPlayBackType = MessageResourceAccessor.GetMessage("InvalidPlayBackType");
        public static readonly string ErrStr_InvalidUOMaskTable = MessageResourceAccessor.GetMessage("InvalidUOMaskTable");
        public static readonly string ErrStr_InvalidStillMode = MessageResourceAccessor.GetMessage("InvalidStillMode");
        public static readonly string ErrStr_InvalidMarkType = MessageResourceAccessor.GetMessage("InvalidMarkType");
        public static readonly string ErrStr_UnknownFrameRate = MessageResourceAccessor.GetMessage("UnknownFrameRate");
        public static readonly string ErrStr_NoDialogPresentations = MessageResourceAccessor.GetMessage("NoDialogPresentations");

        /// <summary>
        /// CannotChangeRefToStcId has a near twin a few lines down,
        /// ErrStr_CannotChangeRefToPlayItemId. The two endings differ only in the name after RefTo.
        /// </summary>
        public static readonly string ErrStr_CannotChangeRefToStcId = MessageResourceAccessor.GetMessage("CannotChangeRefToStcId");

        public static readonly string ErrStr_CannotChangeSubPathType = MessageResourceAccessor.GetMessage("CannotChangeSubPathType");
        public static readonly string ErrStr_CannotSetRepeatSubPath = MessageResourceAccessor.GetMessage("CannotSetRepeatSubPath");


        /// <summary>
        /// Seven CannotChange keys run from here to ErrStr_CannotChangeEntryEsPid. They carry no
        /// reason suffix after the name of the value.
        /// </summary>
        public static readonly string ErrStr_CannotChangeSpiInOutTime = MessageResourceAccessor.GetMessage("CannotChangeSpiInOutTime");
        public static readonly string ErrStr_CannotChangeSyncPlayItemId = MessageResourceAccessor.GetMessage("CannotChangeSyncPlayItemId");
        public static readonly string ErrStr_CannotChangeSyncStartPtsOfPlayItem = MessageResourceAccessor.GetMessage("CannotChangeSyncStartPtsOfPlayItem");
        public static readonly string ErrStr_CannotChangeIsMultiClipEntries = MessageResourceAccessor.GetMessage("CannotChangeIsMultiClipEntries");
        public static readonly string ErrStr_CannotSetConnectionConditionToFirstSpi = MessageResourceAccessor.GetMessage("CannotSetConnectionConditionToFirstSpi");
        public static readonly string ErrStr_CannotChangeRefToPlayItemId = MessageResourceAccessor.GetMessage("CannotChangeRefToPlayItemId");
        public static readonly string ErrStr_CannotChangeEntryEsPid = MessageResourceAccessor.GetMessage("CannotChangeEntryEsPid");

        public static readonly string ErrStr_CannotChangePlmkDuration = MessageResourceAccessor.GetMessage("CannotChangePlmkDuration");

        /// <summary>
        /// Twenty-two CannotChange texts follow, one per stream property, down to
        /// ErrStr_CannotChangeDtsExtensionAssignment. Many of those properties reappear below as
        /// *Mismatch keys, for example CannotChangeAc3Acmod here and Ac3AcmodMismatch there, and
        /// the two are separate entries.
        /// </summary>
        public static readonly string ErrStr_CannotChangeDataStartTime = MessageResourceAccessor.GetMessage("CannotChangeDataStartTime");
        public static readonly string ErrStr_CannotChangeDataEndTime = MessageResourceAccessor.GetMessage("CannotChangeDataEndTime");
        public static readonly string ErrStr_CannotChangeFrameRate = MessageResourceAccessor.GetMessage("CannotChangeFrameRate");
        public static readonly string ErrStr_CannotChangeVideoType = MessageResourceAccessor.GetMessage("CannotChangeVideoType");
        public static readonly string ErrStr_CannotChangeMpeg2ProgressiveSequence = MessageResourceAccessor.GetMessage("CannotChangeMpeg2ProgressiveSequence");
        public static readonly string ErrStr_CannotChangeMpeg2VBVBufferSizeValue = MessageResourceAccessor.GetMessage("CannotChangeMpeg2VBVBufferSizeValue");
        public static readonly string ErrStr_CannotChangeAvcCpbSize = MessageResourceAccessor.GetMessage("CannotChangeAvcCpbSize");
        public static readonly string ErrStr_CannotChangeAvcPicWidthInMbsMinus1 = MessageResourceAccessor.GetMessage("CannotChangeAvcPicWidthInMbsMinus1");
        public static readonly string ErrStr_CannotChangeAvcPicHeightInMapUnitsMinus1 = MessageResourceAccessor.GetMessage("CannotChangeAvcPicHeightInMapUnitsMinus1");
        public static readonly string ErrStr_CannotChangeAvcAspectRatioIdc = MessageResourceAccessor.GetMessage("CannotChangeAvcAspectRatioIdc");
        public static readonly string ErrStr_CannotChangeAvcFrameMbsOnlyFlag = MessageResourceAccessor.GetMessage("CannotChangeAvcFrameMbsOnlyFlag");
        public static readonly string ErrStr_CannotChangeAvcEntropyCodingModeFlag = MessageResourceAccessor.GetMessage("CannotChangeAvcEntropyCodingModeFlag");
        public static readonly string ErrStr_CannotChangeDuration = MessageResourceAccessor.GetMessage("CannotChangeDuration");
        public static readonly string ErrStr_CannotChangeAc3Acmod = MessageResourceAccessor.GetMessage("CannotChangeAc3Acmod");
        public static readonly string ErrStr_CannotChangeAudioBitRate = MessageResourceAccessor.GetMessage("CannotChangeAudioBitRate");
        public static readonly string ErrStr_CannotChangeLpcmBitsPerSample = MessageResourceAccessor.GetMessage("CannotChangeLpcmBitsPerSample");
        public static readonly string ErrStr_CannotChangeLpcmChannelAssignment = MessageResourceAccessor.GetMessage("CannotChangeLpcmChannelAssignment");
        public static readonly string ErrStr_CannotChangeDtsAudoFrameLength = MessageResourceAccessor.GetMessage("CannotChangeDtsAudoFrameLength");
        public static readonly string ErrStr_CannotChangeDtsChannelArrangement = MessageResourceAccessor.GetMessage("CannotChangeDtsChannelArrangement");
        public static readonly string ErrStr_CannotChangeDtsLowFrequencyEffectsFlag = MessageResourceAccessor.GetMessage("CannotChangeDtsLowFrequencyEffectsFlag");
        public static readonly string ErrStr_CannotChangeDtsCoreEXTAudioType = MessageResourceAccessor.GetMessage("CannotChangeDtsCoreEXTAudioType");
        public static readonly string ErrStr_CannotChangeDtsExtensionAssignment = MessageResourceAccessor.GetMessage("CannotChangeDtsExtensionAssignment");

        /// <summary>
        /// The two IG keys share the CannotChangeIg prefix and are the only ones that do.
        /// </summary>
        public static readonly string ErrStr_CannotChangeIgPts = MessageResourceAccessor.GetMessage("CannotChangeIgPts");
        public static readonly string ErrStr_CannotChangeIgCompositionTimeoutPts = MessageResourceAccessor.GetMessage("CannotChangeIgCompositionTimeoutPts");

        /// <summary>
        /// These mismatch texts come in three families, by stream kind, by PID and by stream
        /// number. Pick the one matching the comparison that failed.
        /// </summary>
        public static readonly string ErrStr_PrimaryVideoMismatch = MessageResourceAccessor.GetMessage("PrimaryVideoMismatch");
        /// <summary>
        /// The kind-only family, which starts on the line above, has six keys in the order
        /// PrimaryVideo, SecondaryVideo, PrimaryAudio, SecondaryAudio, Pg, Ig. The Pid and
        /// StreamNum families list the same kinds in the same order.
        /// </summary>
        public static readonly string ErrStr_SecondaryVideoMismatch = MessageResourceAccessor.GetMessage("SecondaryVideoMismatch");
        public static readonly string ErrStr_PrimaryAudioMismatch = MessageResourceAccessor.GetMessage("PrimaryAudioMismatch");
        public static readonly string ErrStr_SecondaryAudioMismatch = MessageResourceAccessor.GetMessage("SecondaryAudioMismatch");
        public static readonly string ErrStr_PgMismatch = MessageResourceAccessor.GetMessage("PgMismatch");
        public static readonly string ErrStr_IgMismatch = MessageResourceAccessor.GetMessage("IgMismatch");

        /// <summary>
        /// Each key here is the kind followed by PidMismatch; for example, the Pg entry reads
        /// "PgPidMismatch".
        /// </summary>
        public static readonly string ErrStr_PrimaryVideoPidMismatch = MessageResourceAccessor.GetMessage("PrimaryVideoPidMismatch");
        public static readonly string ErrStr_SecondaryVideoPidMismatch = MessageResourceAccessor.GetMessage("SecondaryVideoPidMismatch");
        public static readonly string ErrStr_PrimaryAudioPidMismatch = MessageResourceAccessor.GetMessage("PrimaryAudioPidMismatch");
        public static readonly string ErrStr_SecondaryAudioPidMismatch = MessageResourceAccessor.GetMessage("SecondaryAudioPidMismatch");
        public static readonly string ErrStr_PgPidMismatch = MessageResourceAccessor.GetMessage("PgPidMismatch");
        public static readonly string ErrStr_IgPidMismatch = MessageResourceAccessor.GetMessage("IgPidMismatch");

        /// <summary>
        /// Each key here is the kind followed by StreamNumMismatch, for example
        /// "IgStreamNumMismatch" on the last line of the family.
        /// </summary>
        public static readonly string ErrStr_PrimaryVideoStreamNumMismatch = MessageResourceAccessor.GetMessage("PrimaryVideoStreamNumMismatch");
        public static readonly string ErrStr_SecondaryVideoStreamNumMismatch = MessageResourceAccessor.GetMessage("SecondaryVideoStreamNumMismatch");
        public static readonly string ErrStr_PrimaryAudioStreamNumMismatch = MessageResourceAccessor.GetMessage("PrimaryAudioStreamNumMismatch");
        public static readonly string ErrStr_SecondaryAudioStreamNumMismatch = MessageResourceAccessor.GetMessage("SecondaryAudioStreamNumMismatch");
        public static readonly string ErrStr_PgStreamNumMismatch = MessageResourceAccessor.GetMessage("PgStreamNumMismatch");
        public static readonly string ErrStr_IgStreamNumMismatch = MessageResourceAccessor.GetMessage("IgStreamNumMismatch");

        /// <summary>
        /// Two video mismatch keys name the scope of the comparison instead of a property:
        /// BetweenPlayItems here and BetweenAngles next. The Composition key further down also ends
        /// in MismatchBetweenAngles but is a separate entry.
        /// </summary>
        public static readonly string ErrStr_VideoMismatchBetweenPlayItems = MessageResourceAccessor.GetMessage("VideoMismatchBetweenPlayItems");
        public static readonly string ErrStr_VideoMismatchBetweenAngles = MessageResourceAccessor.GetMessage("VideoMismatchBetweenAngles");

        // EP_076 再緒方向
        public static readonly string ErrStr_VideoVideoTypeMismatch = MessageResourceAccessor.GetMessage("VideoVideoTypeMismatch");
        /// <summary>
        /// From ErrStr_VideoVideoTypeMismatch down to ErrStr_DdlAudioChannelAssignmentMismatch
        /// there are 45 property mismatch keys, grouped by their leading name: Video, Mpeg2, Avc,
        /// Vc1, Audio, Lpcm, Ac3, Dts, Ddp and Ddl. Each key is the field name minus ErrStr_, so a
        /// group can be found by its leading name.
        /// </summary>
        public static readonly string ErrStr_VideoCodingTypeMismatch = MessageResourceAccessor.GetMessage("VideoCodingTypeMismatch");
        public static readonly string ErrStr_VideoFrameRateMismatch = MessageResourceAccessor.GetMessage("VideoFrameRateMismatch");
        public static readonly string ErrStr_VideoBitRateMismatch = MessageResourceAccessor.GetMessage("VideoBitRateMismatch");
        /// <summary>
        /// Five Mpeg2 keys. Two of them, ProgressiveSequence and VBVBufferSizeValue, also have
        /// CannotChangeMpeg2 counterparts above.
        /// </summary>
        public static readonly string ErrStr_Mpeg2HorizontalSizeValueMismatch = MessageResourceAccessor.GetMessage("Mpeg2HorizontalSizeValueMismatch");
        public static readonly string ErrStr_Mpeg2VerticalSizeValueMismatch = MessageResourceAccessor.GetMessage("Mpeg2VerticalSizeValueMismatch");
        public static readonly string ErrStr_Mpeg2AspectRatioCodeMismatch = MessageResourceAccessor.GetMessage("Mpeg2AspectRatioCodeMismatch");
        public static readonly string ErrStr_Mpeg2ProgressiveSequenceMismatch = MessageResourceAccessor.GetMessage("Mpeg2ProgressiveSequenceMismatch");
        public static readonly string ErrStr_Mpeg2VBVBufferSizeValueMismatch = MessageResourceAccessor.GetMessage("Mpeg2VBVBufferSizeValueMismatch");
        /// <summary>
        /// Six Avc keys. Three of them spell their property differently from the matching
        /// CannotChangeAvc key above: PicHeigheInMapUnitsMinus1, AspectRationIdc and
        /// EntropyCodingModelFlag here, against PicHeightInMapUnitsMinus1, AspectRatioIdc and
        /// EntropyCodingModeFlag there.
        /// </summary>
        public static readonly string ErrStr_AvcPicWidthInMbsMinus1Mismatch = MessageResourceAccessor.GetMessage("AvcPicWidthInMbsMinus1Mismatch");
        public static readonly string ErrStr_AvcPicHeigheInMapUnitsMinus1Mismatch = MessageResourceAccessor.GetMessage("AvcPicHeigheInMapUnitsMinus1Mismatch");
        public static readonly string ErrStr_AvcAspectRationIdcMismatch = MessageResourceAccessor.GetMessage("AvcAspectRationIdcMismatch");
        public static readonly string ErrStr_AvcFrameMbsOnlyFlagMismatch = MessageResourceAccessor.GetMessage("AvcFrameMbsOnlyFlagMismatch");
        public static readonly string ErrStr_AvcCpbSizeMismatch = MessageResourceAccessor.GetMessage("AvcCpbSizeMismatch");
        public static readonly string ErrStr_AvcEntropyCodingModelFlagMismatch = MessageResourceAccessor.GetMessage("AvcEntropyCodingModelFlagMismatch");
        /// <summary>
        /// Seven Vc1 keys. The frame rate is split into separate Nr and Dr keys, so a frame rate
        /// difference may call for one or both texts.
        /// </summary>
        public static readonly string ErrStr_Vc1MaxCodedWidthMismatch = MessageResourceAccessor.GetMessage("Vc1MaxCodedWidthMismatch");
        public static readonly string ErrStr_Vc1MaxCodedHeightMismatch = MessageResourceAccessor.GetMessage("Vc1MaxCodedHeightMismatch");
        public static readonly string ErrStr_Vc1AspectRatioMismatch = MessageResourceAccessor.GetMessage("Vc1AspectRatioMismatch");
        public static readonly string ErrStr_Vc1FrameRateNrMismatch = MessageResourceAccessor.GetMessage("Vc1FrameRateNrMismatch");
        public static readonly string ErrStr_Vc1FrameRateDrMismatch = MessageResourceAccessor.GetMessage("Vc1FrameRateDrMismatch");
        public static readonly string ErrStr_Vc1InterlaceMismatch = MessageResourceAccessor.GetMessage("Vc1InterlaceMismatch");
        public static readonly string ErrStr_Vc1BufferSizeMismatch = MessageResourceAccessor.GetMessage("Vc1BufferSizeMismatch");
        /// <summary>
        /// AudioCodingTypeMismatch is the single audio-wide key. The codec-specific audio keys that
        /// follow start with Lpcm, Ac3, Dts, Ddp or Ddl.
        /// </summary>
        public static readonly string ErrStr_AudioCodingTypeMismatch = MessageResourceAccessor.GetMessage("AudioCodingTypeMismatch");
        public static readonly string ErrStr_LpcmSamplingFrequencyMismatch = MessageResourceAccessor.GetMessage("LpcmSamplingFrequencyMismatch");
        public static readonly string ErrStr_LpcmBitsPerSampleMismatch = MessageResourceAccessor.GetMessage("LpcmBitsPerSampleMismatch");
        public static readonly string ErrStr_LpcmChannelAssignmentMismatch = MessageResourceAccessor.GetMessage("LpcmChannelAssignmentMismatch");
        public static readonly string ErrStr_Ac3FrmsizecodMismatch = MessageResourceAccessor.GetMessage("Ac3FrmsizecodMismatch");
        public static readonly string ErrStr_Ac3AcmodMismatch = MessageResourceAccessor.GetMessage("Ac3AcmodMismatch");
        /// <summary>
        /// Seven Dts keys. DtsAudioFrameLengthMismatch and DtsExtentionAssignmentMismatch spell
        /// their property differently from CannotChangeDtsAudoFrameLength and
        /// CannotChangeDtsExtensionAssignment above, so a search across both groups needs both
        /// spellings.
        /// </summary>
        public static readonly string ErrStr_DtsAudioFrameLengthMismatch = MessageResourceAccessor.GetMessage("DtsAudioFrameLengthMismatch");
        public static readonly string ErrStr_DtsAudioBitRateMismatch = MessageResourceAccessor.GetMessage("DtsAudioBitRateMismatch");
        public static readonly string ErrStr_DtsSamplingFrequencyMismatch = MessageResourceAccessor.GetMessage("DtsSamplingFrequencyMismatch");
        public static readonly string ErrStr_DtsAudioChannelArrangementMismatch = MessageResourceAccessor.GetMessage("DtsAudioChannelArrangementMismatch");
        public static readonly string ErrStr_DtsLowFrequencyEffectsFlagMismatch = MessageResourceAccessor.GetMessage("DtsLowFrequencyEffectsFlagMismatch");
        public static readonly string ErrStr_DtsCoreEXTAudioTypeMismatch = MessageResourceAccessor.GetMessage("DtsCoreEXTAudioTypeMismatch");
        public static readonly string ErrStr_DtsExtentionAssignmentMismatch = MessageResourceAccessor.GetMessage("DtsExtentionAssignmentMismatch");
        /// <summary>
        /// Ddp has four keys, including both FrmSizecod and FrmSize, which differ only by the
        /// trailing cod. Ddl has six. Pick the key that matches the compared field exactly.
        /// </summary>
        public static readonly string ErrStr_DdpFrmSizecodMismatch = MessageResourceAccessor.GetMessage("DdpFrmSizecodMismatch");
        public static readonly string ErrStr_DdpFrmSizeMismatch = MessageResourceAccessor.GetMessage("DdpFrmSizeMismatch");
        public static readonly string ErrStr_DdpAcmodMismatch = MessageResourceAccessor.GetMessage("DdpAcmodMismatch");
        public static readonly string ErrStr_DdpChanmapMismatch = MessageResourceAccessor.GetMessage("DdpChanmapMismatch");
        public static readonly string ErrStr_DdlFrmSizecodMismatch = MessageResourceAccessor.GetMessage("DdlFrmSizecodMismatch");
        public static readonly string ErrStr_DdlAcmodMismatch = MessageResourceAccessor.GetMessage("DdlAcmodMismatch");
        public static readonly string ErrStr_DdlSamplingFrequencyMismatch = MessageResourceAccessor.GetMessage("DdlSamplingFrequencyMismatch");
        public static readonly string ErrStr_DdlNumberOfMlpSubstreamsMismatch = MessageResourceAccessor.GetMessage("DdlNumberOfMlpSubstreamsMismatch");
        public static readonly string ErrStr_DdlNumberOfChannelsMismatch = MessageResourceAccessor.GetMessage("DdlNumberOfChannelsMismatch");
        public static readonly string ErrStr_DdlAudioChannelAssignmentMismatch = MessageResourceAccessor.GetMessage("DdlAudioChannelAssignmentMismatch");
        // EP_076 再緒方向ここまで

        public static readonly string ErrStr_CompositionMismatchBetweenAngles = MessageResourceAccessor.GetMessage("CompositionMismatchBetweenAngles");
        /// <summary>
        /// Composition mismatch keys come in two scopes, between angles and between sub play items.
        /// Neither overlaps the per-property keys above.
        /// </summary>
        public static readonly string ErrStr_CompositionMismatchBetweenSubPlayItems = MessageResourceAccessor.GetMessage("CompositionMismatchBetweenSubPlayItems");

        /// <summary>
        /// These two EsSelection update keys for sub play items end like
        /// ErrStr_CannotAddClipToSubPlayItem_NoEsSelection and the MaxStreamInStnTable keys, yet
        /// they load their own entries.
        /// </summary>
        public static readonly string ErrStr_CannotUpdateEsSelectionInSubPlayItem_NoEsSelection = MessageResourceAccessor.GetMessage("CannotUpdateEsSelectionInSubPlayItem_NoEsSelection");
        public static readonly string ErrStr_CannotUpdateEsSelectionInSubPlayItem_MaxStreamInStnTable = MessageResourceAccessor.GetMessage("CannotUpdateEsSelectionInSubPlayItem_MaxStreamInStnTable");

        /// <summary>
        /// One secondary audio mix key and three secondary video combination keys follow.
        /// CannotCombSecVideo_MaxSecAudioStream and CannotCombSecVideo_MaxPgTextSTStream differ in
        /// the stream kind named after Max.
        /// </summary>
        public static readonly string ErrStr_CannotMixSecAudio_MaxStream = MessageResourceAccessor.GetMessage("CannotMixSecAudio_MaxStream");
        public static readonly string ErrStr_CannotCombSecVideo_MaxSecAudioStream = MessageResourceAccessor.GetMessage("CannotCombSecVideo_MaxSecAudioStream");
        public static readonly string ErrStr_CannotCombSecVideo_MaxPgTextSTStream = MessageResourceAccessor.GetMessage("CannotCombSecVideo_MaxPgTextSTStream");
        public static readonly string ErrStr_CannotCombSecVideo_SecAudioIsNotInSameClip = MessageResourceAccessor.GetMessage("CannotCombSecVideo_SecAudioIsNotInSameClip");

        /// <summary>
        /// The two ConnectionRelationship keys, one for play items and one for sub play items, have
        /// no reason suffix.
        /// </summary>
        public static readonly string ErrStr_PlayItemConnectionRelationship = MessageResourceAccessor.GetMessage("PlayItemConnectionRelationship");
        public static readonly string ErrStr_SubPlayItemConnectionRelationship = MessageResourceAccessor.GetMessage("SubPlayItemConnectionRelationship");

        /// <summary>
        /// Four connection condition keys follow. ConnectionCondition_LessThan3Sec and
        /// SpConnectionCondition_LessThan3Sec differ only by the leading Sp and load separate
        /// entries.
        /// </summary>
        public static readonly string ErrStr_ConnectionCondition_FirstPlayItem = MessageResourceAccessor.GetMessage("ConnectionCondition_FirstPlayItem");
        public static readonly string ErrStr_ConnectionCondition_LessThan3Sec = MessageResourceAccessor.GetMessage("ConnectionCondition_LessThan3Sec");
        public static readonly string ErrStr_SpConnectionCondition_LessThan3Sec = MessageResourceAccessor.GetMessage("SpConnectionCondition_LessThan3Sec");
        public static readonly string ErrStr_ConnectionCondition_LumaKeyingMismatch = MessageResourceAccessor.GetMessage("ConnectionCondition_LumaKeyingMismatch");

        /// <summary>
        /// Six In/Out time keys follow, three for the in time and three for the out time. Each of
        /// the six compares its time with the other time, the video start or the video end, and the
        /// words inside each key tell which bound failed.
        /// </summary>
        public static readonly string ErrStr_InvalidPlayItemInTime_InTimeIsMoreThanOutTime = MessageResourceAccessor.GetMessage("InvalidPlayItemInTime_InTimeIsMoreThanOutTime");
        public static readonly string ErrStr_InvalidPlayItemInTime_InTimeIsLessThanVideoStartTime = MessageResourceAccessor.GetMessage("InvalidPlayItemInTime_InTimeIsLessThanVideoStartTime");
        public static readonly string ErrStr_InvalidPlayItemInTime_InTimeIsMoreThanVideoEndTime = MessageResourceAccessor.GetMessage("InvalidPlayItemInTime_InTimeIsMoreThanVideoEndTime");
        public static readonly string ErrStr_InvalidPlayItemOutTime_OutTimeIsLessThanInTime = MessageResourceAccessor.GetMessage("InvalidPlayItemOutTime_OutTimeIsLessThanInTime");
        public static readonly string ErrStr_InvalidPlayItemOutTime_OutTimeIsLessThanVideoStartTime = MessageResourceAccessor.GetMessage("InvalidPlayItemOutTime_OutTimeIsLessThanVideoStartTime");
        public static readonly string ErrStr_InvalidPlayItemOutTime_OutTimeIsMoreThanVideoEndTime = MessageResourceAccessor.GetMessage("InvalidPlayItemOutTime_OutTimeIsMoreThanVideoEndTime");
        /// <summary>
        /// IsDifferentAudios_NotSameAudio sits with the time keys by declaration order only; its
        /// key has no time wording.
        /// </summary>
        public static readonly string ErrStr_IsDifferentAudios_NotSameAudio = MessageResourceAccessor.GetMessage("IsDifferentAudios_NotSameAudio");

        /// <summary>
        /// Four InvalidPlayItemTime keys name the range or picture rule that failed. The sub play
        /// item range and the all-angle range each have their own key.
        /// </summary>
        public static readonly string ErrStr_InvalidPlayItemTimeIsOutOfARangeOfClipTime = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfClipTime");
        public static readonly string ErrStr_InvalidPlayItemTimeIsOutOfARangeOfSubPlayItemTime = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfSubPlayItemTime");
        public static readonly string ErrStr_InvalidPlayItemTimeIsNotIpicture = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsNotIpicture");
        public static readonly string ErrStr_InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime = MessageResourceAccessor.GetMessage("InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime");

        /// <summary>
        /// Eight keys run from here to
        /// ErrStr_InvalidPlayItemInOutTime_SubPlayItemStartIsOutOfRange. Three contain the word
        /// MaltiAngle as written, so a search for MultiAngle finds none of those three, though it
        /// does find ErrStr_CannotSetPlayItemMultiAngle_AppTypeIsNotMovie.
        /// </summary>
        public static readonly string ErrStr_InvalidConnectionPlayItemInTimeIsClipStartTime = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemInTimeIsClipStartTime");
        public static readonly string ErrStr_InvalidConnectionPlayItemInTimeIsGOP = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemInTimeIsGOP");
        public static readonly string ErrStr_InvalidConnectionPlayItemOfMaltiAngleIsAllAngleTime = MessageResourceAccessor.GetMessage("InvalidConnectionPlayItemOfMaltiAngleIsAllAngleTime");
        public static readonly string ErrStr_InvalidPrePlayItemOutTimeIsClipEndTime = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOutTimeIsClipEndTime");
        public static readonly string ErrStr_InvalidPrePlayItemOutTimeIsGOP = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOutTimeIsGOP");
        public static readonly string ErrStr_InvalidPrePlayItemOfMaltiAngleIsAllAngleTime = MessageResourceAccessor.GetMessage("InvalidPrePlayItemOfMaltiAngleIsAllAngleTime");
        public static readonly string ErrStr_InvalidPreOrConnectionPlayItemIsNotMaltiAngle = MessageResourceAccessor.GetMessage("InvalidPreOrConnectionPlayItemIsNotMaltiAngle");
        public static readonly string ErrStr_InvalidPlayItemInOutTime_SubPlayItemStartIsOutOfRange = MessageResourceAccessor.GetMessage("InvalidPlayItemInOutTime_SubPlayItemStartIsOutOfRange");
        /// <summary>
        /// This text reports that a play item's in/out times were reset to their initial values.
        /// </summary>
        public static readonly string ErrStr_ChangePlayItemInOutBackToTheInitialSetting = MessageResourceAccessor.GetMessage("ChangePlayItemInOutBackToTheInitialSetting");

        //EPPlus対応
        public static readonly string ErrStr_InvalidPlayItemInTimeIsOutOfRangeOfVideoTime = MessageResourceAccessor.GetMessage("InvalidPlayItemInTimeIsOutOfRangeOfVideoTime");
        /// <summary>
        /// The two OutOfRangeOfVideoTime keys differ only by the trailing ForAngle. The earlier
        /// ErrStr_InvalidPlayItemTimeIsOutOfARangeOfAllAngleTime writes "OutOfARange" with an A and
        /// is a separate entry.
        /// </summary>
        public static readonly string ErrStr_InvalidPlayItemInTimeIsOutOfRangeOfVideoTimeForAngle = MessageResourceAccessor.GetMessage("InvalidPlayItemInTimeIsOutOfRangeOfVideoTimeForAngle");

        /// <summary>
        /// Eight sub play item keys follow, down to
        /// ErrStr_InvalidSubPlayItemOfInMuxTimeIsOutOfARangeOfClipTime. Most of them end in
        /// OutOfARangeOf followed by the name of the range.
        /// </summary>
        public static readonly string ErrStr_InvalidSubPlayItemInTime_InTimeIsMoreThanOutTime = MessageResourceAccessor.GetMessage("InvalidSubPlayItemInTime_InTimeIsMoreThanOutTime");
        public static readonly string ErrStr_InvalidSubPlayItemTimeIsOutOfARangeOfClipTime = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfClipTime");
        public static readonly string ErrStr_InvalidSubPlayItemOfMaltiClipIsOutOfARangeOfAllClipTime = MessageResourceAccessor.GetMessage("InvalidSubPlayItemOfMaltiClipIsOutOfARangeOfAllClipTime");
        public static readonly string ErrStr_InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime = MessageResourceAccessor.GetMessage("InvalidSubPlayItemTimeIsOutOfARangeOfSyncPlayItemTime");
        public static readonly string ErrStr_InvalidPreSubPlayItemOutTimeIsClipEndTime = MessageResourceAccessor.GetMessage("InvalidPreSubPlayItemOutTimeIsClipEndTime");
        public static readonly string ErrStr_InvalidConnectionSubPlayItemTimeInTimeIsClipStartTime = MessageResourceAccessor.GetMessage("InvalidConnectionSubPlayItemTimeInTimeIsClipStartTime");
        public static readonly string ErrStr_InvalidConnectionSubPlayItemTimeIsOutOfARangeOfClipTime = MessageResourceAccessor.GetMessage("InvalidConnectionSubPlayItemTimeIsOutOfARangeOfClipTime");
        public static readonly string ErrStr_InvalidSubPlayItemOfInMuxTimeIsOutOfARangeOfClipTime = MessageResourceAccessor.GetMessage("InvalidSubPlayItemOfInMuxTimeIsOutOfARangeOfClipTime");
        /// <summary>
        /// The field name says "SpConnectionCondition" but the key starts with "InvalidConectCond".
        /// The two are spelled apart on purpose of lookup, so edit the key only together with the
        /// resource entry.
        /// </summary>
        public static readonly string ErrStr_SpConnectionCondition_SubPlayItemSyncNonSeamlessPlayItemIsSeamless = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless");
        /// <summary>
        /// Same naming split as the field above: the key, not the field name, selects the text.
        /// </summary>
        public static readonly string ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessPlayItemIsNotSeamless = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless");
        /// <summary>
        /// Same naming split: the key string must match the resource entry letter for letter.
        /// </summary>
        public static readonly string ErrStr_SpConnectionCondition_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated = MessageResourceAccessor.GetMessage("InvalidConectCond_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated");
        /// <summary>
        /// The key text differs from the field name. Searching the resources by the field name will
        /// not find this entry.
        /// </summary>
        public static readonly string ErrStr_Invalid_SubPlayItemHasTimeGapIsLessThan3Sec = MessageResourceAccessor.GetMessage("GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second");//EP145で追加
        /// <summary>
        /// The key differs from the field name and must be kept exactly as spelled in the
        /// resources.
        /// </summary>
        public static readonly string ErrStr_Invalid_SubPlayItemHasTimeOverlap = MessageResourceAccessor.GetMessage("ThereISOverlapBetweenPrevSubPlayItemAndCurentSubPlayItem");//EP145で追加
        /// <summary>
        /// The key differs from the field name. Look up the resource by the key string.
        /// </summary>
        public static readonly string ErrStr_Invalid_SubPlayItemHasNoTimeGapIsNonSeamless = MessageResourceAccessor.GetMessage("SubPlayItemIsNotSPConnectionConditon");//EP145で追加
        /// <summary>
        /// The key differs from the field name. Look up the resource by the key string.
        /// </summary>
        public static readonly string ErrStr_Invalid_SubPlayItemHasNoTimeGapIsSeamlessConcatenated = MessageResourceAccessor.GetMessage("MultiSubPlayItemNoInterval_Is_SeamlessConcatenated");//EP145で追加

        //EP145
        public static readonly string ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsUnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem");//EP145で追加
        /// <summary>
        /// The key begins with "Verify_" while the field does not. This keeps it apart from the
        /// similarly named InvalidSyncStartPTS keys further down, which load different texts.
        /// </summary>
        public static readonly string ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsOverTheSyncStartPTSofPlayItemOfNextSubPlayItem = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem");//EP145で追加
        /// <summary>
        /// This is a "Verify_"-prefixed key. It is distinct from
        /// ErrStr_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem, which reads a separate resource
        /// entry.
        /// </summary>
        public static readonly string ErrStr_InvalidSubPlayItemTime_SyncStartPTSIsOverTheOUT_timeOfPlayItem = MessageResourceAccessor.GetMessage("Verify_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem");//EP145で追加
        /// <summary>
        /// Unlike the three fields above, this key is the field name minus ErrStr_, with no Verify_
        /// prefix and no other change.
        /// </summary>
        public static readonly string ErrStr_InvalidSubPlayItemInOutTime_SubPlayItemIsInvalid = MessageResourceAccessor.GetMessage("InvalidSubPlayItemInOutTime_SubPlayItemIsInvalid");
        /// <summary>
        /// This text reports a changed sync start time, not a refused edit.
        /// </summary>
        public static readonly string ErrStr_ChangeSubPlayItemSyncStartPTS = MessageResourceAccessor.GetMessage("ChangeSubPlayItemSyncStartPTS");

        //EP145
        public static readonly string ErrStr_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized = MessageResourceAccessor.GetMessage("InvalidSyncStartPTS_SubPlayItemIsNotSynchronized");//EP145で追加
        /// <summary>
        /// These InvalidSyncStartPTS texts use keys without the "Verify_" prefix, so they are
        /// separate entries from the InvalidSubPlayItemTime_SyncStartPTS fields above, even though
        /// their wording in the names matches.
        /// </summary>
        public static readonly string ErrStr_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem = MessageResourceAccessor.GetMessage("InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem");//EP145で追加
        /// <summary>
        /// This key and the one below have Verify_ twins above with the same tail. For example,
        /// this field reads "InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem",
        /// while its twin reads the same text after "Verify_".
        /// </summary>
        public static readonly string ErrStr_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem = MessageResourceAccessor.GetMessage("InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem");//EP145で追加
        /// <summary>
        /// Last of the three twins. The field names here keep the InvalidSyncStartPTS_ form of the
        /// key, whereas the Verify_ twins sit under field names beginning InvalidSubPlayItemTime_.
        /// </summary>
        public static readonly string ErrStr_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem = MessageResourceAccessor.GetMessage("InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem");//EP145で追加

        /// <summary>
        /// A generic lead-in that is shown ahead of the specific messages that follow it.
        /// </summary>
        public static readonly string ErrStr_Common_FollowingMessage = MessageResourceAccessor.GetMessage("Common_FollowingMessage");//EP145で追加


        /// <summary>
        /// Five CannotChangeDuration_ keys with reasons follow. They are distinct from the bare
        /// ErrStr_CannotChangeDuration key in the property group above, which carries no reason.
        /// </summary>
        public static readonly string ErrStr_CannotChangeDuration_InvalidDuration = MessageResourceAccessor.GetMessage("CannotChangeDuration_InvalidDuration");
        public static readonly string ErrStr_CannotChangeDuration_LastPictureInVideo = MessageResourceAccessor.GetMessage("CannotChangeDuration_LastPictureInVideo");
        public static readonly string ErrStr_CannotChangeDuration_VideoIsVirtualAsset = MessageResourceAccessor.GetMessage("CannotChangeDuration_VideoIsVirtualAsset");
        public static readonly string ErrStr_CannotChangeDuration_FailedShiftTime = MessageResourceAccessor.GetMessage("CannotChangeDuration_FailedShiftTime");
        public static readonly string ErrStr_CannotChangeDuration_FailedUpdateMuiXuiVesFile = MessageResourceAccessor.GetMessage("CannotChangeDuration_FailedUpdateMuiXuiVesFile");
        /// <summary>
        /// The last two fields stand alone and share no prefix with the duration keys above them.
        /// </summary>
        public static readonly string ErrStr_FailedAddDownMixCoefficientInfo = MessageResourceAccessor.GetMessage("FailedAddDownMixCoefficientInfo");
        /// <summary>
        /// Fields added after this one run last during type initialization, since initializers run
        /// in declaration order. That order matters only if an initializer were to read another
        /// field of this class, and none here do.
        /// </summary>
        public static readonly string ErrStr_InvalidPiPTimeStampInterval = MessageResourceAccessor.GetMessage("InvalidPiPTimeStampInterval");
        #endregion
    }
}
