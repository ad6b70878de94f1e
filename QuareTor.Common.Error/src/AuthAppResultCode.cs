/*
 * Declares AuthAppResultCode, an int-backed enum of result codes in which every member has an
 * explicit value. Success is 0, the only other non-negative values are 7000 and 7001, and every
 * other member is negative. Values are banded by area: general, file, name and move codes from -1
 * to -302, DB at -400, stream and graphics checks from -1000, BDN from -1200, mux from -1500,
 * content checks from -2000 to -3356, DataEngine from -5000, AACS from -6000, and warnings from
 * -10000. Declaration order sets no value, and several members near the end fill gaps in earlier
 * bands. A field of this type left unassigned reads as 0, which is Success.
 */
namespace QuareTor.Common.Error
{
    /// <summary>
    /// 処理結果コードを定義するenum。
    /// 0以上は処理成功、負の値は処理失敗を表す。
    /// </summary>
    public enum AuthAppResultCode
    {
        // Result
        /// <summary>処理成功</summary>
        Success = 0,
        /// <summary>処理失敗</summary>
        Error = -1,
        /// <summary>ディレクトリが見つからない、ディレクトリ未指定</summary>
        DirectoryNotFound = -2,
        /// <summary>ファイルが見つからない、ファイル未指定</summary>
        FileNotFound = -3,
        /// <summary>パス名が長すぎる（document.maxPathLengthプロパティに設定された最大文字数を超えている場合）</summary>
        PathTooLong = -4,
        /// <summary>XMLファイル返還に失敗</summary>
        XmlError = -5,

        /// <summary>ファイル名に使用できない文字が含まれている</summary>
        InvalidFileName = -16,
        /// <summary>ファイルパスがnull</summary>
        FilePathIsNull = -17,

        /// <summary>ファイル読み込みに失敗(BDAJファイル)。ファイルが読み込めなかった</summary>
        ReadFileError = -20,

        /// <summary>便用されているフォルダ、ファイルを削除しようとしている</summary>
        RemoveErrorHaveChildObject = -100,
        /// <summary>使用されているファイルを削除しようとしている</summary>
        RemoveErrorReferencedObject = -101,

        /// <summary>リネーム先の名前が他のオブジェクトの名前と矛盾している。</summary>
        RenameErrorSameNameObject = -200,
        /// <summary>
        /// リネーム先の名前の文字数が長すぎる
        /// （document.maxNameLengthプロパティに設定された最大文字数を超えている場合）
        /// </summary>
        NameErrorTooLong = -201,
        /// <summary>オブジェクトの名前が他のオブジェクトの名前と重複している</summary>
        NameErrorSameName = -210,

        /// <summary>移動・名前変更(上書き)先にファイルが既に存在する。</summary>
        MoveErrorSameNameObject = -300,
        /// <summary>移動先に自フォルダを指定した</summary>
        MoveErrorSelfDirectory = -301,
        /// <summary>移動先に下位フォルダを指定した</summary>
        MoveErrorLowerLayerDirectory = -302,

        /// <summary>DB更新成功</summary>
        DBRollBackSuccess = -400,
        /// <summary>DB更新失敗</summary>
        DBRollBackFailed = -401,
        /// <summary>設定MuxParams.xmlの書き出し中はDB更新不可制約</summary>
        ProhibitUpdateDBDuringMUX = -410,
        /// <summary>DL実行中はDB更新不可制約</summary>
        ProhibitUpdateDBDuringDL = -411,
        /// <summary>ユーザ操作により処理がキャンセルされた</summary>
        Cancel = -1000,

        /// <summary>ESファイルの作成失敗</summary>
        ESFileCreateError = -1001,
        /// <summary>ESファイルの読み込み失敗</summary>
        ESFileReadError = -1002,
        /// <summary>ESファイルの書き込み失敗</summary>
        ESFileWriteError = -1003,
        /// <summary>MUIファイルの作成失敗</summary>
        MUIFileCreateError = -1004,
        /// <summary>MUIファイルの読み込み失敗</summary>
        MUIFileReadError = -1005,
        /// <summary>MUIファイルの書き込み失敗</summary>
        MUIFileWriteError = -1006,
        /// <summary>ESのフォーマットが不正</summary>
        ESFileFormatError = -1007,
        /// <summary>ESの内容が不正</summary>
        ESFileContentsError = -1008,
        /// <summary>MUIのフォーマットが不正</summary>
        MUIFileFormatError = -1009,
        /// <summary>MUIの内容が不正</summary>
        MUIFileContentsError = -1010,
        /// <summary>ランレングスエラー（1ラインが複数行に渡っている）</summary>
        RunLengthError = -1011,
        /// <summary>画像ファイル読み込み失敗</summary>
        ImageFileReadError = -1012,
        /// <summary>パレットセグメントが無い</summary>
        PaletteNotDefined = -1013,
        /// <summary>Palette_definition_segment_flagが1の時、Palette_id_referenceが設定されていない</summary>
        PaletteNotSpecified = -1014,
        /// <summary>Presentation_time_stampの値が連続で=になっている</summary>
        InvalidValue_PTS = -1015,
        /// <summary>AUTHORING_PRESENTATION_INTERVALのエントリ値が不正</summary>
        InvalidValue_APInterval = -1016,
        /// <summary>同一DisplaySet時、後続のODSは同一サイズ/同一解像度でなければならない</summary>
        ImageSizeIsDifferentFromPrevDisplaySet = -1017,
        /// <summary>座席設定無しGPの縦横が０以外である</summary>
        ObjectNotSpecified = -1040,
        /// <summary>Composition_state値</summary>
        InvalidValue_CompositionState = -1041,
        /// <summary>以下以外の値を設定： 0x0020 - 0x1FFF</summary>
        InvalidValue_ButtonID = -1042,
        /// <summary>以下以外の値を設定： 0x0200 - 0xFFFF</summary>
        InvalidValue_PageID = -1043,
        /// <summary>同一GP内で重複しているOBJ_ID_ref</summary>
        InvalidValue_WindowRef = -1044,
        /// <summary>絵柄設定が無いgp の区間が1秒以上</summary>
        InvalidValue_CompositionTimeoutPTS = -1045,
        /// <summary>絵柄設定がある座席設定なしgp はselection_timeout_pts が0 でなければならない</summary>
        InvalidValue_SelectionTimeoutPTS = -1046,
        /// <summary>生成されたObjectのデータ(ODSの総数)が規格を超えている</summary>
        TooManyObjects = -1047,
        /// <summary>存在しない領域が登録されている</summary>
        RegionNotRegisted = -1048,
        /// <summary>領域が無い</summary>
        RegionNotSpecified = -1049,
        /// <summary>Page が未登録</summary>
        PageNotRegisted = -1050,
        /// <summary>DisplaySetが未登録</summary>
        DisplaySetNotRegisted = -1051,
        /// <summary>EPOCH_STAERTが登録されていない</summary>
        EpochNotRegisted = -1052,
        /// <summary>前回PTSが同じになっていないか</summary>
        EndTimeToNextStartTimeIsTooShort = -1053,
        /// <summary>1/10000秒以下の間隔で表示している</summary>
        StartTimeToEndTimeIsTooShort = -1054,
        /// <summary>選択対象になっている領域が存在しないか、座席設定無しでの領域設定</summary>
        WindowNotSpecified = -1055,
        /// <summary>一つのエポック内で部品、頁の定義値が異なる</summary>
        DifferentValueDuringEpoch = -1056,
        /// <summary>パレット更新の不可能な値が更新された</summary>
        ImpossiblePaletteUpdate = -1057,
        /// <summary>オブジェクト更新の不可能な値が更新された</summary>
        ImpossibleObjectUpdate = -1058,
        /// <summary>PDSが登録可能な最大個数を超えた</summary>
        ExceedMaxNumberOfPalette = -1059,
        /// <summary>ODSが登録可能な最大個数を超えた</summary>
        ExceedMaxNumberOfObject = -1060,
        /// <summary>ボタンオブジェクトでImageとColorまたはTextが不正設定</summary>
        InvalidButtonObjectSize = -1061,
        /// <summary>停止画像はvirtual_player_pts情報を有することは出来ない</summary>
        StillImageIsVirtual = -1062,
        /// <summary>コンポジッションオブジェクトの位置が所属するウィンドウの範囲外になっている</summary>
        CompositionObjectPixelsOutOfWindow = -1063,
        /// <summary>コンポジッションオブジェクト及び背景絵柄のピクセルが設定されたビデオの領域内で重なっている</summary>
        CompositionObjectPixelsOverlap = -1064,
        /// <summary>ボタンが重なっている</summary>
        ButtonOverlap = -1065,
        /// <summary>複数ボタン間でNumericSelectValueが重複している</summary>
        ButtonNumericSelectValueDuplicate = -1066,
        /// <summary>ユーザインターフェースモデルフィールドの値が不正</summary>
        InvalidValue_UserInterfaceModel = -1067,
        /// <summary>ICS の数(ページ数)が150 を超えている</summary>
        InvalidNumberOfICSs = -1068,
        /// <summary>総データ量が超えた</summary>
        SizeOverFlow = -1069,
        /// <summary>
        /// Takes -1070, one step after SizeOverFlow (-1069). The next member in this list jumps to
        /// -1080, and no member anywhere in the enum holds -1072 to -1079.
        /// </summary>
        MaxNumberOfValidPCSError = -1070,
        /// <summary>Continuous_Presentation フラグが1以上の値(0以外)が設定されている。</summary>
        InvalidValue_ContinuousPresentFlag = -1080,
        /// <summary>ImageSubTitleが1/2/3以外の値が設定されている</summary>
        InvalidValue_RegionSubTitle = -1081,
        /// <summary>総データサイズが指定の値を超えている。</summary>
        RegionSubTitleSizeOverFlow = -1082,
        /// <summary>Presentation が登録されていない</summary>
        PresentationNotRegisted = -1083,
        /// <summary>
        /// Font codes run by one from -1084 to -1089, wedged between PresentationNotRegisted
        /// (-1083) and RegionOverlapInGP (-1090). A new font code cannot take the next number in
        /// sequence because -1090 is already used, so it needs a free value elsewhere.
        /// </summary>
        FontNotRegisted = -1084,
        FontNotSpecified = -1085,
        TooManyFonts = -1086,
        FontNotFound = -1087,
        NumberOfUserControlStyleError = -1088,
        /// <summary>
        /// Closes the font run at -1089. Moving these lines changes nothing, because each value is
        /// written out. Changing a number changes what any int compared against or cast to this
        /// enum means.
        /// </summary>
        FontSizeError = -1089,
        /// <summary>1つのGraphicRendering内で領域が重複している</summary>
        RegionOverlapInGP = -1090,
        /// <summary>ユーザスタイル設定エレメントの番号、値が不正／指定可能文字コードの値と不一致 他</summary>
        InvalidValue_UserControlStyle = -1091,
        /// <summary>同一レンダリング内でテキストフローが異なっている</summary>
        TextFlowIsNotSameWithinDialogPresentation = -1092,
        /// <summary>継続再生の定義間矛盾</summary>
        InvalidContinuousPresentation = -1093,
        /// <summary>パレット更新の不可能な値が更新された</summary>
        InvalidPaletteUpdate = -1094,
        /// <summary>ダイアログ上の文字が％x ３００万</summary>
        MaxNumberOfCharacterError = -1095,
        /// <summary>SOUND.bdmv以下にSOUND定義が１つも設定されていない</summary>
        NumOfSoundWaveZeroError = -1100,
        /// <summary>SOUND定義が256個を超えている</summary>
        MaxNumOfSoundWaveError = -1101,
        /// <summary>サウンドデータ量が指定の値を超えている。</summary>
        MaxSizeOfSoundBdmvError = -1102,
        /// <summary>サウンドデータのパラメータ値が不正。</summary>
        InvalidParamOfSoundData = -1103,
        /// <summary>同一クリップが重複して使用されている</summary>
        ClipIsShareInMultiAngle = -1110,
        /// <summary>STC_sequence_idに対応するcontiguous_clip_indicatorが存在していない</summary>
        ClipInfoIsNotUse = -1111,
        /// <summary>セルを構成するクリップがクリーンブレークポイントになっていない</summary>
        ClipIsNotCleanBreak = -1112,
        /// <summary>OUTtimeがクリップのEOTと整合しない</summary>
        OUTtimeDoesNotPointClipLastUnit = -1113,
        /// <summary>INtimeがクリップの先頭とが不整合</summary>
        INtimeDoesNotPointClipFirstUnit = -1114,
        /// <summary>
        /// Continues the clip checks by one from INtimeDoesNotPointClipFirstUnit (-1114) up to
        /// -1120. After that the next value is Bdn_ApplicationError at -1200, and no member holds
        /// -1121 to -1199.
        /// </summary>
        TS2VideoDoesNotStartSequenceHeaderAndIPicture = -1115,
        TS2VideoDoesNotStartClosedGOP = -1116,
        TS1VideoDoesNotTerminateSequenceEndCode = -1117,
        SubPlayItemOUTtimeDoesNotPointClipLastUnit = -1118,
        SubPlayItemINtimeDoesNotPointClipFirstUnit = -1119,
        /// <summary>
        /// VideoESNotRegistedWithClip (-1120) is the last member of the -1100 band.
        /// </summary>
        VideoESNotRegistedWithClip = -1120,

        // BDN
        /// <summary>BDN解析で、アプリケーション起動フェーズにエラーが発生した</summary>
        Bdn_ApplicationError = -1200,
        /// <summary>パレットファイルが読めない。</summary>
        Bdn_PaletteReadError = -1201,
        /// <summary>BDN解析で、パース時にエラーが発生した（無効なタグ）</summary>
        Bdn_ParseError = -1202,
        /// <summary>BDN解析で、パース時にエラーが発生した</summary>
        BdnGrammaticalError = -1203,
        /// <summary>Description要素がないか、または空</summary>
        BdnDescriptionRequiredError = -1204,
        /// <summary>Name要素がないか、または空</summary>
        BdnNameRequiredError = -1205,
        /// <summary>Language要素がないか、または空</summary>
        BdnLanguageRequiredError = -1206,
        /// <summary>Format要素がない</summary>
        BdnFormatRequiredError = -1207,
        /// <summary>VideoFormat要素がない</summary>
        BdnVideoFormatRequiredError = -1208,
        /// <summary>VideoFormat要素がexist、PALもしくはexist、ntsc以外</summary>
        BdnVideoFormatInvalid = -1209,
        /// <summary>FrameRate要素がない</summary>
        BdnFramerateRequiredError = -1210,
        /// <summary>FrameRate要素が29.97か25.017以外</summary>
        BdnFramerateInvalid = -1211,
        /// <summary>Events要素がない</summary>
        BdnEventsRequiredError = -1212,
        /// <summary>Type要素がない</summary>
        BdnTypeRequiredError = -1213,
        /// <summary>Eventsリスト要素が0もしくは256以上</summary>
        BdnNumberOfEventsError = -1214,
        /// <summary>Palettes要素がない</summary>
        BdnPalettesRequiredError = -1215,
        /// <summary>Palette要素がない</summary>
        BdnPaletteRequiredError = -1216,
        /// <summary>Palette_IDがない</summary>
        BdnPaletteIDRequiredError = -1217,
        /// <summary>Color_Modeがない</summary>
        BdnColorModeRequiredError = -1218,
        /// <summary>EntryエレメントがPaletteエレメント内にない</summary>
        BdnEntryRequiredError = -1219,
        /// <summary>BDNファイルにFonts要素がない</summary>
        BdnFontsRequiredError = -1220,
        /// <summary>BDNファイルにFont_IDがない</summary>
        BdnFontIDRequiredError = -1221,
        /// <summary>BDNファイルにFont_Fileがない</summary>
        BdnFontFileRequiredError = -1222,
        /// <summary>BDNファイルにサポートされていないEffectがある</summary>
        BdnNotSupportedEffect = -1223,
        /// <summary>Offset_Start_TCのエレメントに不正値</summary>
        BdnOffsetStartTceInvalid = -1224,
        /// <summary>Offset_End_TCのエレメントに不正値</summary>
        BdnOffsetEndTcInvalid = -1225,
        /// <summary>Fade_Typeのエレメントに不正値</summary>
        BdnFadeTypeInvalid = -1226,
        /// <summary>Factorエレメントがない</summary>
        BdnFactorRequiredError = -1227,
        /// <summary>Palette_Entry_IDのエレメントがない</summary>
        BdnPaletteEntryRequiredError = -1228,
        /// <summary>重複しているEffect_IDがある</summary>
        BdnSameEffectIDDefined = -1229,
        /// <summary>Effect_IDエレメントがない</summary>
        BdnEffectIDRequiredError = -1230,
        /// <summary>Luma_Keyingのエレメントに矛盾がある</summary>
        BdnCropSizeError = -1231,
        /// <summary>BDNファイル複数のPalette_IDが同じ定義になっている</summary>
        BdnSomePaletteIDRepeated = -1232,
        /// <summary>BDNファイルにFont_IDが不当に指定されている</summary>
        BdnFontIDInvalid = -1233,
        /// <summary>BDNファイルにFont_IDが把握できない値（デフォルトのFont_ID）が指定されている</summary>
        BdnFontIDOutOfRange = -1234,
        /// <summary>BDNファイルにFont_IDが開始値を規定値内で指定される必要がある</summary>
        BdnFontIDInvalidStartValue = -1235,
        /// <summary>BDNファイルにFont_Idが定義重複している</summary>
        BdnSomeFontIDRepeated = -1236,
        /// <summary>BDNファイルにtrueType（ttf） ／OpenType（otf）以外の拡張子のファイル名（FontFile）がFont_Fileの値にある</summary>
        BdnInvalidFontFileExtension = -1237,
        /// <summary>BDNファイルにfont Idが定義重複している</summary>
        BdnFontFileDuplication = -1238,
        /// <summary>BDNファイルに能力を超えてRegionを記述している（PGかつtext_subtitleの場合）</summary>
        BdnRegionMaxOver = -1240,
        /// <summary>BDNファイルにRegion_Style_IDがRegion要素にない</summary>
        BdnRegionStyleIDRequiredError = -1241,
        /// <summary>BDNファイルにアプリケーション定義フォーマット（独自仕様）におされるRegion_Style_ID か1..255 以外の番号が記述されている</summary>
        BdnRegionStyleIDOutOfRange = -1242,
        /// <summary>BDNファイルにRegion_Style_IDの始まりがアプリケーション定義フォーマット（独自仕様）1に規定されている方式で始まっていない(1スタートでない、飛び番が記述されているなど）</summary>
        BdnRegionStyleIDInvalidStartValue = -1243,
        /// <summary>BDNファイルに記述されているRegion_Style_IDが重複記述されている</summary>
        BdnSomeRegionStyleIDRepeated = -1244,
        /// <summary>BDNファイルのGraphic_presentation_object（PG変換）に記述されたユーザ変更可能なスタイル定義の数が能力限界を超えて記述されている（9を超えている）</summary>
        BdnInvalidUserChangeableStyleNum = -1245,
        /// <summary>
        /// From here down to -1311 the BDN codes carry no summary. They continue the BDN band whose
        /// documented members end at -1245, stepping by one except where a value is skipped.
        /// </summary>
        BdnAttributeRequiredError = -1246,
        BdnInvalidLangCode = -1247,
        BdnInvalidType = -1248,
        /// <summary>
        /// The value jumps from BdnInvalidType (-1248) to -1250, so no member of the enum holds
        /// -1249.
        /// </summary>
        BdnGraphicElementMaxOver = -1250,
        BdnTextElementMaxOver = -1251,
        BdnGraphicTypeUnKnown = -1252,
        BdnInvalidGraphicX = -1253,
        BdnInvalidGraphicY = -1254,
        BdnInvalidTextElementLength = -1255,
        BdnUnSupportedElement = -1256,
        BdnUnKnownFadeType = -1257,
        BdnUnKnownAnchorType = -1258,
        BdnInvalidColorMode = -1259,
        BdnInvalidPaletteNum = -1260,
        BdnInvalidPaletteEntryNum = -1261,
        BdnInvalidStepsNum = -1262,
        BdnInvalidEvnetNum = -1263,
        BdnInvalidInvalidDomRead = -1264,
        /// <summary>
        /// BdnImportComplete (-1265) and BdnImportCanceled (-1266) take consecutive values inside
        /// the BDN band. A range test over that band therefore catches both, along with the BDN
        /// error codes around them.
        /// </summary>
        BdnImportComplete = -1265,
        BdnImportCanceled = -1266,
        BdnEventAdjustFailed = -1267,
        BdnExceptionError = -1268,
        BdnProcessError = -1269,
        BdnGetImageError = -1270,
        BdnReadPaletteError = -1271,
        BdnCompositionRageOutSide = -1272,
        BdnCompositionOverlapped = -1273,
        BdnFontFileNotFound = -1274,
        BdnReadFileFailed = -1275,
        BdnPaletteConvertError = -1276,
        BdnNotFoundRefFont = -1277,
        BdnUnknownDataType = -1278,
        /// <summary>
        /// After BdnUnknownDataType (-1278) the value skips to -1280, so -1279 has no member. From
        /// here the run steps by one, unbroken, to -1311.
        /// </summary>
        BdnFadeOutEffectAdjusted = -1280,
        BdnStartTimeIntervalMinimum = -1281,
        BdnTextSTRegionRequiredError = -1282,
        BdnRegionRequiredError = -1283,
        BdnUnknownElement = -1284,
        BdnInvalidRegionPaletteID = -1285,
        BdnInvalidBackgroundPaletteEntryID = -1286,
        BdnInvalidFontStyle = -1287,
        BdnFontStyleOutOfRange = -1288,
        BdnInvalidFontPaletteEntryID = -1289,
        BdnInvalidValue = -1290,
        BdnInvalidErrorCode = -1291,
        BdnErrMsgOutPutFailed = -1292,
        BdnInvalidFontOutlineThickness = -1293,
        BdnFontOutlineThicknessOutOfRange = -1294,
        BdnUserChangeableStyleMaxOver = -1295,
        BdnInvalidUserStyleIDStartValue = -1296,
        BdnInvalidUserStyleIDRepeated = -1297,
        BdnUserControlStyleOutOfRange = -1298,
        BdnUserMuximumGraphicTextSTOver = -1299,
        BdnDiscrepancyEventType = -1300,
        BdnParameterError = -1301,
        BdnGraphicFileNameRequiredError = -1302,
        BdnImageFileNotFound = -1303,
        BdnChildAttributeRequiredError = -1304,
        BdnFadePaletteEntryOver = -1305,
        BdnValidOutOfRange = -1306,
        BdnElementRequiredError = -1307,
        BdnPaletteEntryNumFew = -1308,
        BdnPaletteEntryTotalOver = -1309,
        BdnPGProcessError = -1310,
        /// <summary>
        /// BdnTextSTProcessError ends this stretch of summary-less BDN codes. The next value in
        /// this list jumps to MUX_Partial_NotUpdate at -1500.
        /// </summary>
        BdnTextSTProcessError = -1311,
        /// <summary>Muxxer の出力設定で"部分更新"を選択している場合、全ファイル更新処理中に部分更新の実施不可。更新処理終了後、再設定してください。</summary>
        MUX_Partial_NotUpdate = -1500,

        // コンテンツベリファイ (AACS 9.1.4対応用エラーコード)
        /// <summary>Title "0 .. 2699" can exist in 1 ｢index.bdmv｣ file.</summary>
        VRFY_TooManyTitles = -2000,
        /// <summary>MovieObject "0 .. 4095" can exist in 1 ｢MovieObject.bdmv｣ file.</summary>
        VRFY_TooManyMovieObjects = -2001,
        /// <summary>Total number of NavigationCommand must be equal or less than 65,535 in all ｢*.mobj｣ files.</summary>
        VRFY_TooManyNaviCommands = -2002,
        /// <summary>PlayList "0 .. 99,999" can exist in a Title.</summary>
        VRFY_TooManyPlayLists = -2003,
        /// <summary>Total number of PlayItem "0 .. 999" can exist in a PlayList.</summary>
        VRFY_TooManyPlayItems = -2004,
        /// <summary>Total number of SubPath "0 .. 255" can exist in a PlayList.</summary>
        VRFY_TooManySubPathes = -2005,
        /// <summary>Total number of angle "1 .. 9" can exist in a PlayItem.</summary>
        VRFY_TooManyAngles = -2006,
        /// <summary>Total number of PlayListMark "0 .. 255" can exist in a PlayList.</summary>
        VRFY_TooManyPLMarks = -2007,
        /// <summary>Only the following Application Types are can refer by PlayItem.Connection_Condition 1 "Main path visual components with Navigation Button" 3 "Flash application with Navigation Button"</summary>
        VRFY_PlayItemClip_InvalidAppType = -2008,
        /// <summary>Only the following Application Types are can refer by SubPlayItem.Connection_Condition 0 "Main path nonseamless visual components" 1 "Main path seamless visual components" 2 "Main path aural components" 3 "Flash application components" 4 "Audio stream mixed secondary video" 5 "Text subtitle mixed secondary video" PrimaryAudioStreamPath refers 255"</summary>
        VRFY_SubPlayItemClip_InvalidAppType = -2009,
        /// <summary>Only the following Application Types are can refer by an angle Angle_0: Multi-angled presentation seamless angle components without Navigation Button Angle_1: Multi-angled presentation nonseamless angle components without Navigation Button Angle_2: Multi-angled presentation seamless angle components with Navigation Button Angle_3: Multi-angled presentation nonseamless angle components with Navigation Button</summary>
        VRFY_AngleClip_InvalidAppType = -2010,
        /// <summary>Playlist_type is not 1 "Main path Playlist" or 2 "Sub path Playlist"</summary>
        VRFY_InvalidPlayList = -2011,
        /// <summary>Playlist_type is 0 "Sub path Playlist" can not registered in a Title.</summary>
        VRFY_InvalidSubPath = -2012,
        /// <summary>Mark_type is not 0 "Padding" or 2 "Specify a skip time of HDMV thumbnails"</summary>
        VRFY_PLMark_InvalidMarkType = -2100,
        /// <summary>Movie object refers the invalid Navigation Command.</summary>
        VRFY_MO_InMovieTitle_InvalidNaviCmd = -2101,
        /// <summary>PlayList.Playback_Type is a value other than 0 “Sequential Playback”.</summary>
        VRFY_PlayList_InvalidPlaybackType = -2102,
        /// <summary>Button Object refers the invalid Navigation Command.</summary>
        VRFY_BO_InvalidNaviCmd = -2103,
        /// <summary>Movie object refers the invalid Navigation Command except Return.</summary>
        VRFY_MO_CalledByCallObject_InvalidNaviCmd = -2104,
        /// <summary>Movie object in Movie Title is not set.</summary>
        VRFY_MovieTitle_UnsetMO = -2105,
        /// <summary>BD-J object in BD-J Title is not set.</summary>
        VRFY_BDJTitle_UnsetBDJO = -2106,
        /// <summary>Next button_id is not 0 and all Button Ojbect cannot be jumped.</summary>
        VRFY_BO_InvalidLinkCmd = -2108,
        /// <summary>Undefined Navigation Command is referred by Movie Object or Button Object.</summary>
        VRFY_InvalidNaviCmd = -2109,
        /// <summary>All of First Playbacks are not found.</summary>
        VRFY_FirstPlayback_NotFound = -2110,
        /// <summary>All of Top Menus are not found.</summary>
        VRFY_TopMenu_NotFound = -2111,
        /// <summary>The Stream File (*.M2TS or *.SSIF) assigned to CPS Unit (CPS_unit_number) is referred by only on one Clip Information File.</summary>
        VRFY_InvalidCPSUnitNo = -2112,
        /// <summary>Virtual package authentication is failed. (Authentication finished within timeout period, but the authentication result is false.)</summary>
        VRFY_Virtual_Jar = -2113,
        /// <summary>JarFile size is limited under 2,048(2MB) in each BD-J Title.</summary>
        VRFY_TooLargeBDJOFileSize = -2114,
        /// <summary>A font file in the font cache is broken.</summary>
        VRFY_Virtual_Font = -2115,
        /// <summary>
        /// The angle stream-number checks are not contiguous. Video, audio and PG take -2200 to
        /// -2202, while IG, secondary audio and secondary video take -2232 to -2234. A test for the
        /// range -2200 to -2202 alone misses half of them.
        /// </summary>
        VRFY_InvalidAngle_VideoStreamNum = -2200,
        VRFY_InvalidAngle_AudioStreamNum = -2201,
        VRFY_InvalidAngle_PGStreamNum = -2202,
        VRFY_InvalidAngle_IGStreamNum = -2232,
        VRFY_InvalidAngle_SecAudioStreamNum = -2233,
        VRFY_InvalidAngle_SecVideoStreamNum = -2234,
        /// <summary>
        /// The run picks up again at -2203 and steps by one to VRFY_LanguageCodeIsNotSet at -2218.
        /// </summary>
        VRFY_PlayItemIsNotFound = -2203,
        VRFY_PlMarkIsNotFound = -2204,
        VRFY_PlMark_InvalidMarkTime = -2205,
        VRFY_PlayItemIsNotFoundInClip = -2206,
        VRFY_SubPlayItemIsNotFoundInClip = -2207,
        VRFY_MainVideoIsNotFound = -2208,
        VRFY_PrimaryAudioIsNotFound = -2209,
        VRFY_IGIsNotFound = -2210,
        VRFY_TextSTIsNotFound = -2211,
        VRFY_FontFileIsNotFound = -2212,
        VRFY_ESIsNotFound = -2213,
        VRFY_InvalidApplicationType = -2214,
        VRFY_InvalidAudioInClip = -2215,
        VRFY_InvalidAudioInSubPath = -2216,
        VRFY_VideoParamIsDifferentInPlayItem = -2217,
        VRFY_LanguageCodeIsNotSet = -2218,

        /// <summary>
        /// The general IN/OUT time code keeps -2219, but its more specific PlayItem variants start
        /// at -2240. That is past the -2220 to -2239 values declared further down, and the variants
        /// run by one to -2251.
        /// </summary>
        VRFY_PlayItem_InvalidINOUTtime = -2219,
        VRFY_PlayItem_InvalidINOUTtime_MoreThanTime = -2240,
        VRFY_PlayItem_InvalidINOUTtime_OutOfRange = -2241,
        VRFY_PlayItem_InvalidINOUTtime_IsNotIpicture = -2242,
        VRFY_PlayItem_InvalidINOUTtime_OutOfRangeAllVideo = -2243,
        VRFY_PlayItem_InvalidINOUTtime_ConnectionPIInTimeIsClipStartTime = -2244,
        VRFY_PlayItem_InvalidINOUTtime_ConnectionPIInTimeIsGop = -2245,
        VRFY_PlayItem_InvalidINOUTtime_ConnectionPIOfMaltiAngleInTimeIsAllVideoStartTime = -2246,
        VRFY_PlayItem_InvalidINOUTtime_PrePIOutTimeIsClipEndTime = -2247,
        VRFY_PlayItem_InvalidINOUTtime_PrePIOutTimeIsGop = -2248,
        VRFY_PlayItem_InvalidINOUTtime_PrePIOfMaltiAngleInTimeIsAllVideoEnfTime = -2249,
        VRFY_PlayItem_InvalidINOUTtime_PrePIOrConnectionPIIsNotMaltiAngle = -2250,
        VRFY_PlayItem_InvalidINOUTtime_OutOfRangeSyncSubPI = -2251,
        /// <summary>
        /// SubPlayItem IN/OUT time variants take -2252 to -2259, between two stretches of PlayItem
        /// variants. The PlayItem run resumes at -2260 and reaches -2262.
        /// </summary>
        VRFY_SubPlayItem_InvalidINOUTtime_MoreThanTime = -2252,
        VRFY_SubPlayItem_InvalidINOUTtime_OutOfRange = -2253,
        VRFY_SubPlayItem_InvalidINOUTtime_OutOfRangeSPIMultiAngle = -2254,
        VRFY_SubPlayItem_InvalidINOUTtime_OverOutTimeSyncSPI = -2255,
        VRFY_SubPlayItem_InvalidINOUTtime_PreSPIOutTimeIsClipEndTime = -2256,
        VRFY_SubPlayItem_InvalidINOUTtime_ConnectionSPIInTimeIsClipStartTime = -2257,
        VRFY_SubPlayItem_InvalidINOUTtime_SPISyncStartPtsOfPlayItemIsPIInTime = -2258,
        VRFY_SubPlayItem_InvalidINOUTtime_SPIByInMuxIsMultiAnglePI = -2259,
        /// <summary>
        /// The PlayItem IN/OUT time variants continue here at -2260 to -2262, after the SubPlayItem
        /// block has used -2252 to -2259.
        /// </summary>
        VRFY_PlayItem_InvalidINOUTtime_OutOfRangeVideoTime = -2260,
        VRFY_PlayItem_InvalidINOUTtime_OverOutTimeSyncSPI = -2261,
        VRFY_PlayItem_InvalidINOUTtime_OutOfRangeVideoTimeForAngle = -2262,
        /// <summary>
        /// Sync start PTS checks on SubPlayItems take -2263 to -2266 by one. The
        /// seamless-concatenated connection check further down takes -2267.
        /// </summary>
        VRFY_SubPlayItem_InvalidSyncStartPTS_SubPlayItemIsNotSynchronized = -2263,
        VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheSyncStartPTSofPlayItemOfNextSubPlayItem = -2264,
        VRFY_SubPlayItem_InvalidSyncStartPTS_OverTheOUT_timeOfPlayItem = -2265,
        VRFY_SubPlayItem_InvalidSyncStartPTS_UnderTheSyncStartPTSofPlayItemOfPrevSubPlayItem = -2266,

        /// <summary>
        /// -2220 and -2221 continue the run after -2219. The two VEFY_ browsable-combination codes
        /// then take -2235 and -2236, and the list returns to -2222 on the member after them.
        /// </summary>
        VRFY_AllPlayItemsHaveNotBrowsable = -2220,
        VRFY_TooHighTSRecordingRate = -2221,
        VEFY_BrowsableComb_MainPath_TooHighTSRecordingRate = -2235,
        VEFY_BrowsableComb_SubPath_TooHighTSRecordingRate = -2236,
        /// <summary>
        /// -2222 to -2225 step by one. VRFY_IGIsMultiplexed then takes -2226, and the
        /// connection-condition codes after it resume at -2227.
        /// </summary>
        VRFY_TooManyESFiles = -2222,
        VRFY_Mismatch_MainPathAppType_SubPathType = -2223,
        VRFY_Mismatch_SpiAppType_SubPathType = -2224,
        VRFY_ClipIsNotReferredToByAnyItem = -2225,
        /// <summary>Multiplexed Interactive Graphics Streams are referred as SubTitle.</summary>
        VRFY_IGIsMultiplexed = -2226,
        /// <summary>
        /// VRFY_IGIsNonMultiplexed and the closed-caption language code use -2800 and -2801, far
        /// from the -22xx values around them. They are the only members between -2752 and -2900.
        /// </summary>
        VRFY_IGIsNonMultiplexed = -2800,
        VRFY_ClosedCaptionLanguageCodeIsInvalid = -2801,
        /// <summary>
        /// -2227 to -2231 continue by one from VRFY_IGIsMultiplexed (-2226). They cover connection
        /// conditions that find no clip, or no video, where one is required.
        /// </summary>
        VRFY_ConectCond_PlayItemHasNotClip = -2227,
        VRFY_ConectCond_ClipHasNotVideo = -2228,
        VRFY_ConectCond_SubPlayItemHasNotClip = -2229,
        VRFY_Cur_or_Pre_HasNot_Video = -2230,
        VRFY_ConectCond_SubPlayHasNotClip = -2231,
        /// <summary>
        /// -2237 to -2239 fill the values left between the VEFY_ codes at -2235 and -2236 and the
        /// IN/OUT variants at -2240. The last code of this group takes -2267, one past the sync
        /// start PTS run that ends at -2266.
        /// </summary>
        VRFY_InvalidConectCond_SubPlayItemSyncSeamlessPlayItemIsNotSeamless = -2237,
        VRFY_InvalidConectCond_SubPlayItemSyncNonSeamlessPlayItemIsSeamless = -2238,
        VRFY_InvalidConectCond_SubPlayItemPlayingIntervalLessThan3Sec = -2239,
        VRFY_InvalidConectCond_SubPlayItemSyncSeamlessConcatenatedPlayItemIsNotSeamlessConcatenated = -2267,

        /// <summary>
        /// Connection-condition checks between a PlayItem and the one before it start at -2300.
        /// They step by one to -2344 with no gap.
        /// </summary>
        VRFY_InvalidConectCond_FirstPlayItem_Is_Seamless = -2300,
        VRFY_InvalidConectCond_PlayItemIsNotFound = -2301,
        VRFY_InvalidConectCond_PrevPlayItem_Is_NotFound = -2302,
        VRFY_InvalidConectCond_Mismatch_PlayItem_and_PrevPlayItem = -2303,
        VRFY_InvalidConectCond_TimeOfBetweenPlayItemIsBelow3second = -2304,
        /// <summary>
        /// From here on, each Cur/Pre field comparison has a twin in the seamless angle change
        /// group and another in the plain Different group. From Cur_Pre_Video_Num through DtsHd
        /// ExtensionAssignment, each twin is 48 lower than the one before it. For example,
        /// Cur_Pre_Video_Num is -2307 here, -2355 for seamless angle change and -2403 in the plain
        /// group.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurVideo_PreVideo_VideoType = -2305,
        VRFY_InvalidConectCond_Different_CurAudio_PreAudio_CodingType = -2306,
        VRFY_InvalidConectCond_Different_Cur_Pre_Video_Num = -2307,
        VRFY_InvalidConectCond_Different_Cur_Pre_Audio_Num = -2308,
        VRFY_InvalidConectCond_Different_Cur_Pre_PG_Num = -2309,
        VRFY_InvalidConectCond_Different_Cur_Pre_IG_Num = -2310,
        /// <summary>
        /// Mpg2 comparisons take -2311 to -2317 in a fixed order: horizontal size, vertical size,
        /// aspect ratio code, frame rate code, progressive sequence, bit rate, VBV buffer size.
        /// Both twin groups keep the same order, so the 48 offset holds field by field.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_HorizontalSize = -2311,
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_VerticalSize = -2312,
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_AspectRatioCode = -2313,
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_FrameRateCode = -2314,
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_ProgressiveSequence = -2315,
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_BitRate = -2316,
        VRFY_InvalidConectCond_Different_CurMpg2_PreMpg2_VBVBufferSize = -2317,
        /// <summary>
        /// Avc comparisons take -2318 to -2325, eight fields in the same order as in the two twin
        /// groups. For example, Entropy_coding_mode_flag is -2325 here, -2373 for seamless angle
        /// change and -2421 in the plain group.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1 = -2318,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1 = -2319,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Aspect_ratio_idc = -2320,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_FrameRateCode = -2321,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_FrameMbsOnlyFlag = -2322,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Bit_rate = -2323,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Cpb_size = -2324,
        VRFY_InvalidConectCond_Different_CurAvc_PreAvc_Entropy_coding_mode_flag = -2325,
        /// <summary>
        /// Lpcm, Ac3 and Ddp comparisons take -2326 to -2333 by one, three, two and three fields in
        /// turn.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_SamplingFrequency = -2326,
        VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_BitsPerSample = -2327,
        VRFY_InvalidConectCond_Different_CurLpcm_PreLpcm_ChannelAssignment = -2328,
        VRFY_InvalidConectCond_Different_CurAc3_PreAc3_FrameSizeCode = -2329,
        VRFY_InvalidConectCond_Different_CurAc3_PreAc3_Acmod = -2330,
        VRFY_InvalidConectCond_Different_CurDdp_PreDdp_FrameSizeCode = -2331,
        VRFY_InvalidConectCond_Different_CurDdp_PreDdp_Acmod = -2332,
        VRFY_InvalidConectCond_Different_CurDdp_PreDdp_chanmap = -2333,
        /// <summary>
        /// Dts comparisons take -2334 to -2339 and DtsHd ones -2340 to -2344. ExtensionAssignment
        /// at -2344 ends the connection-condition run, and its twins end their runs at -2392 and
        /// -2440.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurDts_PreDts_NumberOfPCMSampleBlocks = -2334,
        VRFY_InvalidConectCond_Different_CurDts_PreDts_BitRate = -2335,
        VRFY_InvalidConectCond_Different_CurDts_PreDts_SamplingFrequency = -2336,
        VRFY_InvalidConectCond_Different_CurDts_PreDts_ChannelArrangement = -2337,
        VRFY_InvalidConectCond_Different_CurDts_PreDts_LowFrequencyEffectsFlag = -2338,
        VRFY_InvalidConectCond_Different_CurDts_PreDts_CoreEXTAudioType = -2339,
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks = -2340,
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_SamplingFrequency = -2341,
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_ChannelArrangement = -2342,
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType = -2343,
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_ExtensionAssignment = -2344,

        /// <summary>
        /// Vc1, Ddl and the extra Ddp, DtsHd and DtsHdLbr comparisons start a separate band at
        /// -3000 instead of continuing after -2344. The seamless angle change twins use -3100 and
        /// the plain group uses -3200, so every value here is exactly 100 above its seamless twin.
        /// For example, Vc1 MaxCodedWidth is -3000, -3100 and -3200.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedWidth = -3000,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_MaxCodedHeight = -3001,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_AspectRatio = -3002,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_FrameRateNr = -3003,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_FrameRateDr = -3004,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_Interlace = -3005,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_BitRate = -3006,
        VRFY_InvalidConectCond_Different_CurVc1_PreVc1_BufferSize = -3007,
        /// <summary>
        /// The Ddl fields take -3008 to -3011. Ddp FrameSize at -3012 then sits between them and
        /// the Ddl FrameSizeCode and Acmod codes at -3013 and -3014.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurDdl_PreDdl_SamplingFrequency = -3008,
        VRFY_InvalidConectCond_Different_CurDdl_PreDdl_NumberOfMlpSubstreams = -3009,
        VRFY_InvalidConectCond_Different_CurDdl_PreDdl_NumberOfChannels = -3010,
        VRFY_InvalidConectCond_Different_CurDdl_PreDdl_AudioChannelAssignment = -3011,
        VRFY_InvalidConectCond_Different_CurDdp_PreDdp_FrameSize = -3012,
        VRFY_InvalidConectCond_Different_CurDdl_PreDdl_FrameSizeCode = -3013,
        VRFY_InvalidConectCond_Different_CurDdl_PreDdl_Acmod = -3014,
        /// <summary>
        /// -3015 to -3018 add the DtsHd bit rate, the DtsHd low frequency effects flag and two
        /// DtsHdLbr fields. The -3100 and -3200 twins end at -3118 and -3218 in the same way.
        /// </summary>
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_BitRate = -3015,
        VRFY_InvalidConectCond_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag = -3016,
        VRFY_InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency = -3017,
        VRFY_InvalidConectCond_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement = -3018,

        /// <summary>
        /// The _InSTN comparisons step by one from -3300 to -3317, and LumaKeying_OfPiP follows at
        /// -3318.
        /// </summary>
        VRFY_InvalidConectCond_Different_Cur_Pre_StreamNum_InSTN = -3300,
        VRFY_InvalidConectCond_Different_Cur_Pre_StreamEntryType_InSTN = -3301,
        VRFY_InvalidConectCond_Different_Cur_Pre_RefToStreamPID_InSTN = -3302,
        VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubPathId_InSTN = -3303,
        VRFY_InvalidConectCond_Different_Cur_Pre_RefToSubClipEntryId_InSTN = -3304,
        VRFY_InvalidConectCond_Different_Cur_Pre_StreamCodingType_InSTN = -3305,
        VRFY_InvalidConectCond_Different_Cur_Pre_VideoFormat_InSTN = -3306,
        VRFY_InvalidConectCond_Different_Cur_Pre_VideoFrameRate_InSTN = -3307,
        VRFY_InvalidConectCond_Different_Cur_Pre_AudioPresentationType_InSTN = -3308,
        VRFY_InvalidConectCond_Different_Cur_Pre_AudioSamplingFrequency_InSTN = -3309,
        VRFY_InvalidConectCond_Different_Cur_Pre_StreamLanguageCode_InSTN = -3310,
        VRFY_InvalidConectCond_Different_Cur_Pre_TextSTCharCode_InSTN = -3311,
        VRFY_InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioRefEntryNum_InSTN = -3312,
        VRFY_InvalidConectCond_Different_Cur_Pre_SecAudioToPriAudioIdRef_InSTN = -3313,
        VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioRefEntryNum_InSTN = -3314,
        VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToSecAudioIdRef_InSTN = -3315,
        VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTRefEntryNum_InSTN = -3316,
        VRFY_InvalidConectCond_Different_Cur_Pre_SecVideoToPG_TextSTIdRef_InSTN = -3317,
        VRFY_InvalidConectCond_Different_Cur_Pre_LumaKeying_OfPiP = -3318,

        /// <summary>
        /// -3350 stands alone: no member holds -3319 to -3349. The metadata codes further down
        /// continue from -3351.
        /// </summary>
        VRFY_InvalidConectCond_PrevPlayItem_StillMode_Is_Finit_Or_Infinit_Duration = -3350,

        /// <summary>
        /// The angle checks -2350 to -2354 sit just past the connection-condition run that ends at
        /// -2344. No member holds -2345 to -2349.
        /// </summary>
        VRFY_InvalidMainAngle_ClipsNotFound = -2350,
        VRFY_InvalidAngle_ClipsNotFound = -2351,
        VRFY_InvalidAnegle_InvalidVideoType = -2352,
        /// <summary>
        /// The audio coding type check (-2353) comes before the seamless angle video type check
        /// (-2354). In the other two groups video type comes first, so the 48-step match between
        /// groups begins only at Video_Num.
        /// </summary>
        VRFY_InvalidAngle_Different_CurAudio_PreAudio_CodingType = -2353,
        VRFY_InvalidSeamlessAngleChange_CurVideo_PreVideo_VideoType = -2354,

        /// <summary>
        /// The seamless angle change stream counts -2355 to -2358 line up with -2307 to -2310 less
        /// 48.
        /// </summary>
        VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Video_Num = -2355,
        VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_Audio_Num = -2356,
        VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_PG_Num = -2357,
        VRFY_InvalidSeamlessAngleChange_Different_Cur_Pre_IG_Num = -2358,

        /// <summary>
        /// The seamless angle change Mpg2 fields take -2359 to -2365, each 48 below its
        /// connection-condition twin (-2311 to -2317).
        /// </summary>
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_HorizontalSize = -2359,
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VerticalSize = -2360,
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_AspectRatioCode = -2361,
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_FrameRateCode = -2362,
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_ProgressiveSequence = -2363,
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_BitRate = -2364,
        VRFY_InvalidSeamlessAngleChange_Different_CurMpg2_PreMpg2_VBVBufferSize = -2365,

        /// <summary>
        /// The seamless angle change Avc fields take -2366 to -2373, 48 below -2318 to -2325 and 48
        /// above the plain group's -2414 to -2421.
        /// </summary>
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1 = -2366,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1 = -2367,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Aspect_ratio_idc = -2368,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameRateCode = -2369,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_FrameMbsOnlyFlag = -2370,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Bit_rate = -2371,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Cpb_size = -2372,
        VRFY_InvalidSeamlessAngleChange_Different_CurAvc_PreAvc_Entropy_coding_mode_flag = -2373,

        /// <summary>
        /// The seamless angle change audio fields run by one from -2374 to -2392, in the same Lpcm,
        /// Ac3, Ddp, Dts, DtsHd order as the -2326 to -2344 stretch.
        /// </summary>
        VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_SamplingFrequency = -2374,
        VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_BitsPerSample = -2375,
        VRFY_InvalidSeamlessAngleChange_Different_CurLpcm_PreLpcm_ChannelAssignment = -2376,
        VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_FrameSizeCode = -2377,
        VRFY_InvalidSeamlessAngleChange_Different_CurAc3_PreAc3_Acmod = -2378,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSizeCode = -2379,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_Acmod = -2380,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_chanmap = -2381,
        VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_NumberOfPCMSampleBlocks = -2382,
        VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_BitRate = -2383,
        VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_SamplingFrequency = -2384,
        VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_ChannelArrangement = -2385,
        VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_LowFrequencyEffectsFlag = -2386,
        VRFY_InvalidSeamlessAngleChange_Different_CurDts_PreDts_CoreEXTAudioType = -2387,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks = -2388,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_SamplingFrequency = -2389,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ChannelArrangement = -2390,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType = -2391,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_ExtensionAssignment = -2392,

        /// <summary>
        /// These are the seamless angle change twins of the -3000 band. Each is exactly 100 below
        /// the matching connection-condition value and keeps the same field order.
        /// </summary>
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedWidth = -3100,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_MaxCodedHeight = -3101,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_AspectRatio = -3102,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateNr = -3103,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_FrameRateDr = -3104,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_Interlace = -3105,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BitRate = -3106,
        VRFY_InvalidSeamlessAngleChange_Different_CurVc1_PreVc1_BufferSize = -3107,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_SamplingFrequency = -3108,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfMlpSubstreams = -3109,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_NumberOfChannels = -3110,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_AudioChannelAssignment = -3111,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdp_PreDdp_FrameSize = -3112,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_FrameSizeCode = -3113,
        VRFY_InvalidSeamlessAngleChange_Different_CurDdl_PreDdl_Acmod = -3114,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_BitRate = -3115,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag = -3116,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency = -3117,
        VRFY_InvalidSeamlessAngleChange_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement = -3118,

        /// <summary>
        /// The plain Cur/Pre comparisons start at -2401 and run by one to -2440. From
        /// Cur_Pre_Video_Num (-2403) onward, each value is 48 below its seamless angle change twin.
        /// </summary>
        VRFY_Different_CurVideo_PreVideo_VideoType = -2401,
        VRFY_Different_CurAudio_PreAudio_CodingType = -2402,
        VRFY_Different_Cur_Pre_Video_Num = -2403,
        VRFY_Different_Cur_Pre_Audio_Num = -2404,
        VRFY_Different_Cur_Pre_PG_Num = -2405,
        VRFY_Different_Cur_Pre_IG_Num = -2406,
        VRFY_Different_CurMpg2_PreMpg2_HorizontalSize = -2407,
        VRFY_Different_CurMpg2_PreMpg2_VerticalSize = -2408,
        VRFY_Different_CurMpg2_PreMpg2_AspectRatioCode = -2409,
        VRFY_Different_CurMpg2_PreMpg2_FrameRateCode = -2410,
        VRFY_Different_CurMpg2_PreMpg2_ProgressiveSequence = -2411,
        VRFY_Different_CurMpg2_PreMpg2_BitRate = -2412,
        VRFY_Different_CurMpg2_PreMpg2_VBVBufferSize = -2413,
        VRFY_Different_CurAvc_PreAvc_Pic_width_in_mbs_minus1 = -2414,
        VRFY_Different_CurAvc_PreAvc_Pic_height_in_map_units_minus1 = -2415,
        VRFY_Different_CurAvc_PreAvc_Aspect_ratio_idc = -2416,
        VRFY_Different_CurAvc_PreAvc_FrameRateCode = -2417,
        VRFY_Different_CurAvc_PreAvc_FrameMbsOnlyFlag = -2418,
        VRFY_Different_CurAvc_PreAvc_Bit_rate = -2419,
        VRFY_Different_CurAvc_PreAvc_Cpb_size = -2420,
        VRFY_Different_CurAvc_PreAvc_Entropy_coding_mode_flag = -2421,
        VRFY_Different_CurLpcm_PreLpcm_SamplingFrequency = -2422,
        VRFY_Different_CurLpcm_PreLpcm_BitsPerSample = -2423,
        VRFY_Different_CurLpcm_PreLpcm_ChannelAssignment = -2424,
        VRFY_Different_CurAc3_PreAc3_FrameSizeCode = -2425,
        VRFY_Different_CurAc3_PreAc3_Acmod = -2426,
        VRFY_Different_CurDdp_PreDdp_FrameSizeCode = -2427,
        VRFY_Different_CurDdp_PreDdp_Acmod = -2428,
        VRFY_Different_CurDdp_PreDdp_chanmap = -2429,
        VRFY_Different_CurDts_PreDts_NumberOfPCMSampleBlocks = -2430,
        VRFY_Different_CurDts_PreDts_BitRate = -2431,
        VRFY_Different_CurDts_PreDts_SamplingFrequency = -2432,
        VRFY_Different_CurDts_PreDts_ChannelArrangement = -2433,
        VRFY_Different_CurDts_PreDts_LowFrequencyEffectsFlag = -2434,
        VRFY_Different_CurDts_PreDts_CoreEXTAudioType = -2435,
        VRFY_Different_CurDtsHd_PreDtsHd_NumberOfPCMSampleBlocks = -2436,
        VRFY_Different_CurDtsHd_PreDtsHd_SamplingFrequency = -2437,
        VRFY_Different_CurDtsHd_PreDtsHd_ChannelArrangement = -2438,
        VRFY_Different_CurDtsHd_PreDtsHd_CoreEXTAudioType = -2439,
        VRFY_Different_CurDtsHd_PreDtsHd_ExtensionAssignment = -2440,
        /// <summary>
        /// This is the plain group's -3200 band: each value is 100 below its -3100 seamless twin
        /// and 200 below its -3000 connection-condition twin. For example, Ddl
        /// NumberOfMlpSubstreams is -3009, -3109 and -3209.
        /// </summary>
        VRFY_Different_CurVc1_PreVc1_MaxCodedWidth = -3200,
        VRFY_Different_CurVc1_PreVc1_MaxCodedHeight = -3201,
        VRFY_Different_CurVc1_PreVc1_AspectRatio = -3202,
        VRFY_Different_CurVc1_PreVc1_FrameRateNr = -3203,
        VRFY_Different_CurVc1_PreVc1_FrameRateDr = -3204,
        VRFY_Different_CurVc1_PreVc1_Interlace = -3205,
        VRFY_Different_CurVc1_PreVc1_BitRate = -3206,
        VRFY_Different_CurVc1_PreVc1_BufferSize = -3207,
        VRFY_Different_CurDdl_PreDdl_SamplingFrequency = -3208,
        VRFY_Different_CurDdl_PreDdl_NumberOfMlpSubstreams = -3209,
        VRFY_Different_CurDdl_PreDdl_NumberOfChannels = -3210,
        VRFY_Different_CurDdl_PreDdl_AudioChannelAssignment = -3211,
        VRFY_Different_CurDdp_PreDdp_FrameSize = -3212,
        VRFY_Different_CurDdl_PreDdl_FrameSizeCode = -3213,
        VRFY_Different_CurDdl_PreDdl_Acmod = -3214,
        VRFY_Different_CurDtsHd_PreDtsHd_BitRate = -3215,
        VRFY_Different_CurDtsHd_PreDtsHd_LowFrequencyEffectsFlag = -3216,
        VRFY_Different_CurDtsHdLbr_PreDtsHdLbr_SamplingFrequency = -3217,
        VRFY_Different_CurDtsHdLbr_PreDtsHdLbr_ChannelArrangement = -3218,

        /// <summary>
        /// SubPlayItem timing checks continue the plain group's run by one from -2441 to -2448.
        /// </summary>
        VRFY_SyncPlayItemOfSubPlayItemIsNotFound = -2441,
        VRFY_SubPlayItem_IN_timeIsOverSyncPlayItem_OUT_time = -2442,
        VRFY_SubPlayItem_OUT_timeIsOverSyncPlayItem_OUT_time = -2443,
        VRFY_PrevSubPlayItem_IN_timeIsOverSubPlayItem_IN_time = -2444,
        VRFY_ThereISOverlapBetweenPrevSubPlayItemAndCurentSubPlayItem = -2445,
        VRFY_GapTimeOfPrevAndCurentSubPlayItem_Is_below_3Second = -2446,
        VRFY_SubPlayItemIsNotSPConnectionConditon = -2447,
        VRFY_MultiSubPlayItemNoInterval_Is_SeamlessConcatenated = -2448,

        /// <summary>
        /// VRFY_XXX holds -2400, one above -2401 where the plain Cur/Pre run begins. It is the only
        /// member with that value.
        /// </summary>
        VRFY_XXX = -2400,

        /// <summary>
        /// -2500 to -2502 group the non-seamless angle change checks. The font and TextST size
        /// checks follow at -2510 and -2511.
        /// </summary>
        VRFY_InvalidNonSeamlessAngleChange_PlayListHasSubPathType6 = -2500,
        VRFY_InvalidNonSeamlessAngleChange_PlayItemHasInvalidSubPath = -2501,
        VRFY_InvalidNonSeamlessAngleChange_between_SecVideoStreams = -2502,

        /// <summary>
        /// The -2700 band steps by one from -2700 to -2734. It mixes video format, coding type and
        /// PID comparisons for the plain, connection-condition and seamless angle change cases,
        /// then jumps to -2750.
        /// </summary>
        VRFY_MainVideoIsNotSelected = -2700,
        VRFY_Different_CurVideo_PreVideo_VideoFormat = -2701,
        VRFY_Different_CurVideo_PreVideo_CodingType = -2702,
        /// <summary>
        /// PID checks take -2703 to -2708 in the plain group, -2710 to -2715 in the
        /// connection-condition group and -2719 to -2724 in the seamless angle change group.
        /// Matching PID checks are therefore 7 and then 9 apart, not a fixed step.
        /// </summary>
        VRFY_Different_CurPriVideo_PrePriVideo_PID = -2703,
        VRFY_Different_CurSecVideo_PreSecVideo_PID = -2704,
        VRFY_Different_CurPriAudio_PrePriAudio_PID = -2705,
        VRFY_Different_CurSecAudio_PreSecAudio_PID = -2706,
        VRFY_Different_CurPG_PrePG_PID = -2707,
        VRFY_Different_CurIG_PreIG_PID = -2708,
        VRFY_InvalidConectCond_Different_CurVideo_PreVideo_CodingType = -2709,
        VRFY_InvalidConectCond_Different_CurPriVideo_PrePriVideo_PID = -2710,
        VRFY_InvalidConectCond_Different_CurSecVideo_PreSecVideo_PID = -2711,
        VRFY_InvalidConectCond_Different_CurPriAudio_PrePriAudio_PID = -2712,
        VRFY_InvalidConectCond_Different_CurSecAudio_PreSecAudio_PID = -2713,
        VRFY_InvalidConectCond_Different_CurPG_PrePG_PID = -2714,
        VRFY_InvalidConectCond_Different_CurIG_PreIG_PID = -2715,
        VRFY_InvalidSeamlessAngleChange_PlayItemIsSetDifferentAudios = -2716,
        VRFY_InvalidSeamlessAngleChange_CurAudio_PreAudio_DifferentAudios = -2717,
        VRFY_InvalidSeamlessAngleChange_Different_CurVideo_PreVideo_CodingType = -2718,
        VRFY_InvalidSeamlessAngleChange_Different_CurPriVideo_PrePriVideo_PID = -2719,
        VRFY_InvalidSeamlessAngleChange_Different_CurSecVideo_PreSecVideo_PID = -2720,
        VRFY_InvalidSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_PID = -2721,
        VRFY_InvalidSeamlessAngleChange_Different_CurSecAudio_PreSecAudio_PID = -2722,
        VRFY_InvalidSeamlessAngleChange_Different_CurPG_PrePG_PID = -2723,
        VRFY_InvalidSeamlessAngleChange_Different_CurIG_PreIG_PID = -2724,
        /// <summary>
        /// The non-seamless angle change audio checks take -2725 and -2726, away from the -2500
        /// block that holds the other non-seamless angle change codes.
        /// </summary>
        VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_SamplingFrequency = -2725,
        VRFY_InvalidNonSeamlessAngleChange_Different_CurPriAudio_PrePriAudio_NumberOfChannels = -2726,
        VRFY_InvalidPiPCombinationStream_SecAudioIsNotInSameClip = -2727,
        VRFY_InvalidPlayList_ThereIsSpBssAudioAndPlayItemIG_NotAllowedOtherSp = -2728,
        VRFY_InvalidPlayList_ThereIsSpBssAudio_NotAllowedOtherSpExceptSpIGMenu = -2729,
        VRFY_InvalidPlayList_ThereIsSpIGMenu_NotAllowedOtherSpToHaveIG = -2730,
        VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotSeamless = -2731,
        VRFY_InvalidSecAudioMixing_SecVideoNumIsNotZero_RefPriAudioIsNotZero = -2732,
        VRFY_InvalidPlayItem_ThereIsNoPriAudio_butIsSecAudio = -2733,
        VRFY_InvalidPlayList_ThereIsSpAsyncPiP_PlayItemIsNotNotStill = -2734,
        /// <summary>
        /// The audio mixing flag checks use -2750 and -2751. No member holds -2735 to -2749.
        /// </summary>
        VRFY_InvalidPlayList_AudioMixingFlag_NotAppliedAudioMixing = -2750,
        VRFY_InvalidPlayList_AudioMixingFlag_SetAppliedAudioMixing = -2751,

        /// <summary>
        /// VRFY_Shortage_ISRC takes -2752, next to the audio mixing flag codes rather than in a
        /// band of its own.
        /// </summary>
        VRFY_Shortage_ISRC = -2752,

        VRFY_TooLargeFontFile = -2510,
        VRFY_TooLargeTextSTESFile = -2511,

        /// <summary>
        /// The PiP checks step by one from -2600 to -2623 with no gap.
        /// </summary>
        VRFY_PiP_PlayListIsNotFoundPiPMetadata = -2600,
        VRFY_PiP_PrimaryVideoStreamNotFound = -2601,
        VRFY_PiP_SecondaryVideoStreamNotFound = -2602,
        VRFY_PiP_SecondaryVideoStreamInvalidVideoCoding = -2603,
        VRFY_PiP_SecondaryVideoStream_SDMV_BitRate_Over = -2604,
        VRFY_PiP_SecondaryVideoStream_HDMV_BitRate_Over = -2605,
        VRFY_PiP_SecondaryVideoStream_Mpeg4_InvalidLevel = -2606,
        VRFY_PiP_SecondaryVideoStream_Mpeg4_CpbSize_Over = -2607,
        VRFY_PiP_SecondaryVideoStream_Mpeg4_DPBSize_Over = -2608,
        VRFY_PiP_SecondaryVideoStream_Mpeg4_MvsPer2Mb_Over = -2609,
        VRFY_PiP_SecondaryVideoStreamInvalidVideoFormat = -2610,
        VRFY_PiP_TotalBitRate_Over = -2611,
        VRFY_PiP_InvalidCodingType_Conbination = -2612,
        VRFY_PiP_PrimaryVideoFormat_SDMV_Progressive_Irrelevance = -2613,
        /// <summary>
        /// The primary video format checks take one value per format, from -2614 to -2618, in the
        /// order 1080i, 1080p, 720p, 480i, 576i.
        /// </summary>
        VRFY_PiP_PrimaryVideo_1080i_Pixels_Irrelevance_or_different_ScanType = -2614,
        VRFY_PiP_PrimaryVideo_1080p_Pixels_Irrelevance_or_different_ScanType = -2615,
        VRFY_PiP_PrimaryVideo_720p_Pixels_Irrelevance_or_different_ScanType = -2616,
        VRFY_PiP_PrimaryVideo_480i_Pixels_Irrelevance_or_different_ScanType = -2617,
        VRFY_PiP_PrimaryVideo_576i_Pixels_Irrelevance_or_different_ScanType = -2618,
        VRFY_PiP_InvalidFrameRate_Conbination = -2619,
        VRFY_PiP_PrimaryVideo_InvalidAspectRaito = -2620,
        VRFY_PiP_SDMV_InvalidAspectRaito_Conbination = -2621,
        VRFY_PiP_SecondaryVideo_InvalidPosition = -2622,
        VRFY_PiP_InvalidPiPTimeStampInterval = -2623,

        /// <summary>
        /// -2900 to -2904 cover the ES epoch and first display set checks. -2910 and -2911 follow
        /// after a gap of five values.
        /// </summary>
        VRFY_ES_StartEpochContinue_UsesInTwoOrMorePlaces = -2900,
        VRFY_ES_StartEpochContinue_Use_NotSeamless = -2901,
        VRFY_ES_FirstDisplaySet_NotFound = -2902,
        VRFY_EpochContinuePrevIG_NotFound = -2903,
        VRFY_EpochContinuePrevPG_NotFound = -2904,

        VRFY_BDSystemUseDescriptorIsUsed = -2910,
        VRFY_BDPlusNaviCommandIsUsed = -2911,

        /// <summary>
        /// The metadata codes -3351 to -3356 continue directly from -3350, declared earlier in the
        /// list.
        /// </summary>
        VRFY_Metadata_File_NotFound = -3351,
        VRFY_Metadata_Invalid_Thumbnail_Combination = -3352,
        VRFY_Metadata_SizeOfMetadadtaFile_TooLarge = -3353,
        VRFY_Metadata_Title_TopMenu_FirstPlayBack_NotFound = -3354,
        VRFY_Metadata_ImageFile_NotFound = -3355,
        VRFY_MetadataFile_DoesNotConform = -3356,

        // end - コンテンツベリファイ

        // Data Engine
        DataEngine_GetEsTypeFailedFromVesFile = -5000,
        /// <summary>
        /// -5001 to -5005 follow DataEngine_GetEsTypeFailedFromVesFile (-5000) by one.
        /// </summary>
        DataEngine_NotSuportedExtension = -5001,
        DataEngine_MuiFileNotFound = -5002,
        DataEngine_XuiFileNotFound = -5003,
        DataEngine_ESFileNotFound = -5004,
        DataEngine_DecodeFailed = -5005,
        /// <summary>DIでボタンの非接触領域を設定しようとしたとき、領域の指定が無かった</summary>
        DataEngine_NonButtonCreatePosition = -5006,
        /// <summary>使用されているES画像を削除しようとした</summary>
        DataEngine_ReferencedObjectCanNotDelete = -5007,
        /// <summary>ボタンの差し替え時に符号化方式が異なる差し替えを試みた</summary>
        DataEngine_ReplaceDifferentCodingType = -5008,
        /// <summary>ラベルの差し替え時に値が異なる差し替えを試みた</summary>
        DataEngine_ReplaceDifferentValue = -5009,
        /// <summary>
        /// -5010 follows the replacement codes at -5008 and -5009. DataEngine_BDNImportFailed takes
        /// -5012, after the window code at -5011.
        /// </summary>
        DataEngine_EncodeFailed = -5010,
        /// <summary>GP内にWindowが1つも存在していない</summary>
        DataEngine_NoWindowAddArea = -5011,
        DataEngine_BDNImportFailed = -5012,
        /// <summary>映像には再生絵柄として表示できない絵柄が含まれている</summary>
        DataEngine_ReproductionFailed = -5013,
        /// <summary>オーサリング時に制限される値でmuiファイルを編集している</summary>
        DataEngine_BdSpecMuiContentsError = -5014,
        /// <summary>
        /// -5015 to -5018 continue the DataEngine run. The next member takes -5021, and the two
        /// VRFY_ codes after it fill -5019 and -5020. Every value from -5000 to -5021 therefore has
        /// a member, though not in declaration order.
        /// </summary>
        DataEngine_BdSpecAssetValueError = -5015,
        DataEngine_VideoSizeDifferent = -5016,
        DataEngine_MoveErrorBackColorInfo = -5017,
        DataEngine_OtherExistingFile = -5018,
        DataEngine_AlreadyRegistereGraphicES = -5021,
        /// <summary>
        /// These two VRFY_ codes sit in the DataEngine band, not in the -2000 to -3356 content
        /// check band, so a range test over that band does not reach them.
        /// </summary>
        VRFY_MultiAngleClipsAreNotInSameLayer = -5019,
        VRFY_BrowsableClipsAreNotInSameLayer = -5020,

        // CPSファイル取得時のエラー
        // Aachsクラスのエラー値と対応
        AACS_FileAccessError_ContentCertificate = -6000,
        /// <summary>
        /// The AACS file access codes step by one from -6000 to -6007, one value for each file kind
        /// named.
        /// </summary>
        AACS_FileAccessError_ContentRevocationList = -6001,
        AACS_FileAccessError_ContentHashTable = -6002,
        AACS_FileAccessError_MediaKeyBlock = -6003,
        AACS_FileAccessError_CPSUnitKeyFile = -6004,
        AACS_FileAccessError_CPSUnitUsageFile = -6005,
        AACS_FileAccessError_SequenceKeyBlock = -6006,
        AACS_FileAccessError_ManagedCopyManifestFile = -6007,
        // CPSファイルフォーマットのエラー
        AACS_InvalidContentCertificate = -6101,
        /// <summary>
        /// The AACS format codes start at -6101, so -6100 has no member, and they run by one to
        /// -6114.
        /// </summary>
        AACS_InvalidTotalNumberofLayers = -6102,
        AACS_InvalidLayerNumber = -6103,
        AACS_InvalidContentRevocationListFileSize = -6104,
        AACS_InvalidCPSUnitKeyFile = -6105,
        AACS_InvalidUnitkeyBlockStartAddress = -6106,
        AACS_InvalidCPSUnitnumber = -6107,
        AACS_InvalidTitleInfo = -6108,
        AACS_InvalidNumofCPSUnit = -6109,
        AACS_InvalidCPSUnitInfoAsset = -6110,
        AACS_InvalidCPSUnitUsageFile = -6111,
        AACS_InvalidBasicCCIForAACS = -6112,
        AACS_InvalidSKBNumber = -6113,
        AACS_InvalidCCIAndOtherInfoType = -6114,

        // 7000～は正常な解析エラーを定義(UIに表示しない)
        /// <summary>
        /// 指定されたES内の時刻がmui内の範囲外
        /// </summary>
        MUILib_SpecifiedTimeOutSideRangeOfES = 7000,
        /// <summary>
        /// 7001, like 7000 before it, is positive. A test of value &gt;= 0 or value &lt; 0
        /// therefore groups both MUILib codes with Success.
        /// </summary>
        MUILib_FailedLoadAllMuiInformation = 7001,
        /// <summary>
        /// -7100 and -7200 sit between the MUILib codes and the -10000 band, each alone in its
        /// hundred.
        /// </summary>
        FontNamingTable_MicrosoftPlatformEntryIsNotFound = -7100,
        VRFY_RefContentIsNotContainUsedContent = -7200,

        /// <summary>
        /// The -10000 band steps by one to -10009 and mixes VRFY codes with the font naming table
        /// code. -10006 and -10007 lack WARNING in their names but share the band.
        /// </summary>
        VRFY_WARNING_MOHasMultiplePlayLists = -10000,
        VRFY_WARNING_HDMVTitle_UnsetMO = -10001,
        VRFY_WARNING_SizeOfLayer0IsTooLarge = -10002,
        VRFY_WARNING_SizeOfLayer1IsTooLarge = -10003,
        VRFY_WARNING_SizeOfLayer1IsLargerThanSizeOfLayer0 = -10004,
        VRFY_WARNING_BDJTitle_UnsetBDJO = -10005,
        VRFY_TotalSizeOfJarFilesIsTooLarge = -10006,
        VRFY_JarFileSizeIsTooLarge = -10007,
        VRFY_WARNING_BDJOOrganizationIDMismatch = -10008,
        FontNamingTable_Warning_EnglishEntryIsNotFound = -10009,

        // BDN
        BdnDropFrameReplace = -11000,
        /// <summary>
        /// The BDN codes -11000 to -11005 step by one. They form a second BDN block far from the
        /// -1200 band, so a range test for BDN codes must cover both.
        /// </summary>
        BdnEffectStepsAdjusted = -11001,
        BdnTypeExtensionMissMach = -11002,
        BdnAdjustedSteps = -11003,
        BDNNotSupportedCharacterNameChanged = -11004,
        BDNInvalidTimeChanged = -11005,

        // BD-ROM 2012A
        VRFY_WARNING_PSR96_97_IsAccessed = -11011,
        /// <summary>1.1-Profileみたいだけどは1.0のディスク</summary>
        VRFY_WARNING_PSR20_IsAccessed = -11012,
        /// <summary>
        /// -11013 follows -11011 and -11012. -11020 stands apart, since no member holds -11014 to
        /// -11019.
        /// </summary>
        VRFY_WARNING_BDJApplicationMayAccessPSR20 = -11013,
        VRFY_WARNING_FPBBufferMayBeOverFlow = -11020,
        /// <summary>BDN attribute value is invalid (BdnError message key RequiredAttributeIsMissing); -1312 follows the last BDN error, -1311.</summary>
        BdnAttributeValueInvalid = -1312,
        // Data Engine (035) codes that no member above means; -5022 on follow the DataEngine block.
        /// <summary>パレットの読込・登録に失敗 (DataEditorEngine.WrapErrMsgOutPut, 035)</summary>
        FailedToReadPalette = -5022,
        /// <summary>DataEditorEngine.WrapErrMsgOutPut (035) logs nothing for it</summary>
        MetadataAppIDError = -5023,
        /// <summary>DataEditorEngine.WrapErrMsgOutPut (035) logs nothing for it</summary>
        BdInfoAnalyzerFormatError = -5024,
        /// <summary>the caller gives the whole message (DataEditorEngine.WrapErrMsgOutPut, 035)</summary>
        MppFileCopyFailed = -5025,
        /// <summary>フォルダの移動に失敗 (DataEditorEngine.WrapErrMsgOutPut, 035)</summary>
        MoveFailed = -5026,
        /// <summary>the caller gives the whole message (DataEditorEngine.WrapErrMsgOutPut, 035)</summary>
        MoveSrvExportPath = -5027,
        /// <summary>DataEditorEngine.WrapErrMsgOutPut (035) logs nothing for it</summary>
        IDKeyAPI_LoadIDLibraryBDMV = -5028,
        /// <summary>DataEditorEngine.WrapErrMsgOutPut (035) logs nothing for it</summary>
        IDKeyAPI_SignBDMV = -5029,
        /// <summary>DataEditorEngine.WrapErrMsgOutPut (035) logs nothing for it</summary>
        IDKeyAPI_BDROMVolume = -5030,
        /// <summary>DataEditorEngine.WrapErrMsgOutPut (035) logs nothing for it</summary>
        IDKeyAPI_UnLoadIDLibraryBDMV = -5031,
        /// <summary>an ES or MUI file could not be copied (DataEditorEngine, 035)</summary>
        NotFileCopy = -5032,
        /// <summary>the file given to the Scenarist Designer import is not one (DataEditorEngine, 035)</summary>
        NotValidScenaristDesignerFile = -5033,
        /// <summary>Partial mux: nothing changed (no clip, database or FS update), so no mux XML is written (MuxXMLWriter).</summary>
        NoNeedForPartialMultiplex = -1501,
        /// <summary>Mux XML: the Java launch failed, the mux request is dropped (MuxController).</summary>
        Fail_DI_Parameter = -1502,
        /// <summary>Partial mux: the update data is not found, the pass for that output type is skipped (MuxController).</summary>
        Budata_CreateFile_Not_Found = -1503,
        /// <summary>ES PTS adjustment ended with a warning; the mux checks stop and hand it to the caller (MuxDBLib.VerifyPresentationTime).</summary>
        Warning = -1504,
        /// <summary>Simulator: an AU map file cannot be opened or created (SimulatorDataEngine).</summary>
        FILE_CANNOT_BE_OPEN = -1601,
        /// <summary>Simulator: the stream is not supported; logged as information only (SimulationAsset).</summary>
        Simurator_NotSupportedError = -1602,
        /// <summary>Verify: number-of-cluster error; the simulator does not report a play list error for it alone (SimulationAsset).</summary>
        Verify_ClusterError_NbOfClusterError = -1603,
        /// <summary>An image would place a button outside the video area of its menu (MenuEditorEngine, message key ImageOutsideVideoArea); -1071 follows MaxNumberOfValidPCSError, -1070.</summary>
        ImageSizeOutsideVideoArea = -1071,
        /// <summary>A folder cannot be moved into itself (EventMng.MoveFolder, message key ItCannotMoveToALSelfFolder).</summary>
        E_CYCLicFORLDER = -1701,
        /// <summary>A folder cannot be moved into a folder below it (EventMng.MoveFolder, message key ItCannotMoveToALowerLayerFolder).</summary>
        E_UNDERFOLDER = -1702,
        /// <summary>Adding a video asset: FFMpeg is not installed; the change is not rolled back (EventMng.AddAsset).</summary>
        ErrorFFMpegNotInstalled = -1703,
        /// <summary>Adding a video asset: no thumbnail could be made of a JPEG2000 still; the change is not rolled back (EventMng.AddAsset).</summary>
        ErrorGenerateThumbnailOfJPEG2000Still = -1704,
        /// <summary>Adding a video asset: no thumbnail could be made of MPEG2 video; the change is not rolled back (EventMng.AddAsset).</summary>
        ErrorGenerateThumbnailOfMPEG2Video = -1705,
        /// <summary>Adding a video asset: no video stream handler could be made for MPEG2 video; the change is not rolled back (EventMng.AddAsset).</summary>
        ErrorGenerateVideoStreamHandlerForMPEG2Video = -1706,
        /// <summary>Adding a video asset: an MPEG2 transcoder is needed for graphics; the change is not rolled back (EventMng.AddAsset).</summary>
        WarningNeedMPEG2TranscoderForGraphicality = -1707,
        /// <summary>Importing media: the asset already exists with another data type; the caller gets -2 as the id (ASBD.ASBD_Project_ImportMedia).</summary>
        ErrAssetExistDataTypeNotMatch = -1708,
        /// <summary>Adding video to a clip: the clip info id is not set (ASBD.ASBD_Clip_AddAsset).</summary>
        ErrClipInfoIDNotSet = -1709,
        /// <summary>Encoding IG/PG: the stream type has no encode path (ASBD.ASBD_IGPG_Encode).</summary>
        ErrCodingContentTypeIDNotSetup = -1710
    }
}
