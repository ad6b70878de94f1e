using System;
using System.Windows.Forms;
using QuareTor.Resource;

namespace QuareTor.Engine.Data
{
	/// <summary>
	/// DataEngine クラス
	/// </summary>
	public class DataEngineErrMsg
	{
		/// <summary>
		/// Every message is a static readonly field, so each text is fetched from the resource
		/// accessor once, when the type is first used, and stays fixed for the process lifetime. A
		/// change of UI language after that point does not reach these fields. Instances carry no
		/// state, so this constructor adds nothing over the static fields. Some fields share one
		/// resource key, for example ObjectNameTooLong and NameTooLong. Renaming a key therefore
		/// changes every field that uses it.
		/// </summary>
		public DataEngineErrMsg()
		{
		}

		/// <summary>
		/// 致命的なエラーが発生しました。
		/// </summary>
		public static readonly string ApplicationError = 
			MessageResourceAccessor.GetMessage("ApplicationError");

		/// <summary>
		/// 登録に失敗しました。
		/// </summary>
		public static readonly string RagistrationFailed = 		
			MessageResourceAccessor.GetMessage("RagistrationFailed");

		/// <summary>
		/// VESファイルから ES 種別の取得に失敗しました
		/// </summary>
		public static readonly string GetEsTypeFailedFromVesFile = 
			MessageResourceAccessor.GetMessage("GetEsTypeFailedFromVesFile");

		/// <summary>
		/// 非対応の拡張子です。
		/// </summary>
		public static readonly string NotSupportedExtension =
			MessageResourceAccessor.GetMessage("NotSupportedExtension");
		/// <summary>
		/// 指定された MUI ファイルは見つかりません。
		/// </summary>
		public static readonly string MuiFileNotFound =	
			MessageResourceAccessor.GetMessage("MuiFileNotFound");
		/// <summary>
		/// 指定された XUI ファイルは見つかりません。
		/// </summary>
		public static readonly string XuiFileNotFound =	
			MessageResourceAccessor.GetMessage("XuiFileNotFound");
		/// <summary>
		/// 指定された ES ファイルは見つけられませんでした。
		/// </summary>
		public static readonly string ESFileNotFound =
			MessageResourceAccessor.GetMessage("ESFileNotFound");

		/// <summary>
		/// . デコードに失敗しました。
		/// </summary>
		public static readonly string DecodeFailed =	
			MessageResourceAccessor.GetMessage("DecodeFailed");

		/// <summary>
		/// パレットは最大数です、登録できません。
		/// </summary>
		public static readonly string PaletteMaxNum =
			MessageResourceAccessor.GetMessage("PaletteMaxNum");

		/// <summary>
		/// 指定されたPT入力位置にボタンがありません。
		/// </summary>
		public static readonly string NonButtonCreatePosition =
			MessageResourceAccessor.GetMessage("NonButtonCreatePosition");

		/// <summary>
		/// オブジェクトは削除できません。
		/// </summary>
		public static readonly string CanNotDelete =
			MessageResourceAccessor.GetMessage("CanNotDelete");

		/// <summary>
		/// オブジェクトは参照されています。
		/// </summary>
		public static readonly string ReferredObject =
			MessageResourceAccessor.GetMessage("ReferredObject");

		/// <summary>
		/// 設定できないオブジェクト名です。
		/// </summary>
		public static readonly string ObjectNameTooLong =
			MessageResourceAccessor.GetMessage("TheObjectNameIsTooLong");

		/// <summary>
		/// 移動先に同一オブジェクト名があります
		/// </summary>
		public static readonly string MoveDstSameObjectName =
			MessageResourceAccessor.GetMessage("MoveDstSameObjectName");

		/// <summary>
		/// 置き換えられません。
		/// </summary>
		public static readonly string ReplaceDifferentCofingType =	
			MessageResourceAccessor.GetMessage("ReplaceDifferentCofingType");

		/// <summary>
		/// 置き換えに失敗しました。
		/// </summary>
		public static readonly string ReplaceFailed =	
			MessageResourceAccessor.GetMessage("ReplaceFailed");

		/// <summary>
		/// Start timeが異なります
		/// </summary>
		public static readonly string StartTimeDifferent =
			MessageResourceAccessor.GetMessage("StartTimeDifferent");

		/// <summary>
		/// End timeが異なります
		/// </summary>
		public static readonly string EndTimeDifferent =
			MessageResourceAccessor.GetMessage("EndTimeDifferent");

		/// <summary>
		/// Bit rateが異なります
		/// </summary>
		public static readonly string BitRateDifferent =
			MessageResourceAccessor.GetMessage("BitRateDifferent");

		/// <summary>
		/// Aspect ratioが異なります
		/// </summary>
		public static readonly string AspectRatioDifferent =
			MessageResourceAccessor.GetMessage("AspectRatioDifferent");

		/// <summary>
		/// Frame rate codeが異なります
		/// </summary>
		public static readonly string FrameRateCodeDifferent =
			MessageResourceAccessor.GetMessage("FrameRateCodeDifferent");

		/// <summary>
		/// Horizontal sizeが異なります
		/// </summary>
		public static readonly string HorizontalSizeDifferent =
			MessageResourceAccessor.GetMessage("HorizontalSizeDifferent");

		/// <summary>
		/// Vertical sizeが異なります
		/// </summary>
		public static readonly string VerticalSizeDifferent =
			MessageResourceAccessor.GetMessage("VerticalSizeDifferent");

		/// <summary>
		/// Video typeが異なります
		/// </summary>
		public static readonly string VideoTypeDifferent =
			MessageResourceAccessor.GetMessage("VideoTypeDifferent");

		/// <summary>
		/// Progressive sequenceが異なります
		/// </summary>
		public static readonly string ProgressiveSequenceDifferent =
			MessageResourceAccessor.GetMessage("ProgressiveSequenceDifferent");

		/// <summary>
		/// VBV Buffer sizeが異なります
		/// </summary>
		public static readonly string VBVBufferSizeDifferent =
			MessageResourceAccessor.GetMessage("VBVBufferSizeDifferent");

		/// <summary>
		/// Durationが異なります
		/// </summary>
		public static readonly string DurationDifferent =
			MessageResourceAccessor.GetMessage("DurationDifferent");

		/// <summary>
		/// Sampling frequencyが異なります
		/// </summary>
		public static readonly string SamplingFrequencyDifferent =
			MessageResourceAccessor.GetMessage("SamplingFrequencyDifferent");

		/// <summary>
		/// Acmodが異なります
		/// </summary>
		public static readonly string AcmodDifferent =
			MessageResourceAccessor.GetMessage("AcmodDifferent");

		/// <summary>
		/// Bits per sampleが異なります
		/// </summary>
		public static readonly string BitsPerSampleDifferent =
			MessageResourceAccessor.GetMessage("BitsPerSampleDifferent");

		/// <summary>
		/// Channel assignmentが異なります
		/// </summary>
		public static readonly string ChannelAssignmentDifferent =
			MessageResourceAccessor.GetMessage("ChannelAssignmentDifferent");

		/// <summary>
		/// Number of PCM sample bocksが異なります
		/// </summary>
		public static readonly string NumberOfPCMSampleBlocksDifferent =
			MessageResourceAccessor.GetMessage("NumberOfPCMSampleBlocksDifferent");

		/// <summary>
		/// LFE flagが異なります
		/// </summary>
		public static readonly string LowFrequencyEffectsFlagDifferent =
			MessageResourceAccessor.GetMessage("LowFrequencyEffectsFlagDifferent");

		/// <summary>
		/// Core/EXT Audio Typeが異なります
		/// </summary>
		public static readonly string CoreEXTAudioTypeDifferent =
			MessageResourceAccessor.GetMessage("CoreEXTAudioTypeDifferent");

		/// <summary>
		/// Frame rateが異なります
		/// </summary>
		public static readonly string FrameRateDifferent =
			MessageResourceAccessor.GetMessage("FrameRateDifferent");

		/// <summary>
		/// PTSが異なります
		/// </summary>
		public static readonly string PtsDifferent =
			MessageResourceAccessor.GetMessage("PtsDifferent");

		/// <summary>
		/// Composition timeout PTSが異なります
		/// </summary>
		public static readonly string CompositionTimeoutPtsDifferent =
			MessageResourceAccessor.GetMessage("CompositionTimeoutPtsDifferent");

		/// <summary>
		/// CpbSizeが異なります
		/// </summary>
		public static readonly string CpbSizeDifferent =
			MessageResourceAccessor.GetMessage("CpbSizeDifferent");

		/// <summary>
		/// Pic_width_in_mbs_minus1が異なります
		/// </summary>
		public static readonly string PicWidthInMbsMinus1Different =
			MessageResourceAccessor.GetMessage("PicWidthInMbsMinus1Different");

		/// <summary>
		/// Pic_height_in_map_units_minus1が異なります
		/// </summary>
		public static readonly string PicHeightInMapUnitsMinus1Different =
			MessageResourceAccessor.GetMessage("PicHeightInMapUnitsMinus1Different");

		/// <summary>
		/// Aspect_ratio_idcが異なります
		/// </summary>
		public static readonly string AspectRatioIdcDifferent =
			MessageResourceAccessor.GetMessage("AspectRatioIdcDifferent");

		/// <summary>
		/// Frame_mbs_only_flagが異なります
		/// </summary>
		public static readonly string FrameMbsOnlyFlagDifferent =
			MessageResourceAccessor.GetMessage("FrameMbsOnlyFlagDifferent");

		/// <summary>
		/// Entropy_coding_mode_flagが異なります
		/// </summary>
		public static readonly string EntropyCodingModeFlagDifferent =
			MessageResourceAccessor.GetMessage("EntropyCodingModeFlagDifferent");

		/// <summary>
		/// Channel arrangementが異なります
		/// </summary>
		public static readonly string ChannelArrangementDifferent =
			MessageResourceAccessor.GetMessage("ChannelArrangementDifferent");

		/// <summary>
		/// Extension Assignment
		/// </summary>
		public static readonly string ExtensionAssignmentDifferent =
			MessageResourceAccessor.GetMessage("ExtensionAssignmentDifferent");

		/// <summary>
		/// Audio frame lengthが異なります
		/// </summary>
		public static readonly string AudioFrameLengthDifferent =
			MessageResourceAccessor.GetMessage("AudioFrameLengthDifferent");

		/// <summary>
		/// 作成されているWindow
		/// </summary>
		public static readonly string NoWindowAddArea =
			MessageResourceAccessor.GetMessage("NoWindowAddArea");

		/// <summary>
		///サウンドのBDMV全体で入力できるファイルサイズの最大値は約64Mbyte です。
		/// </summary>
		public static readonly string MaxSizeOfSoundBdmvError =
			MessageResourceAccessor.GetMessage("MaxSizeOfSoundBdmvError");

		/// <summary>
		///サウンドのBDMVに入力できるサウンドファイルの最大本数は256 です。
		/// </summary>
		public static readonly string MaxNumOfSoundWaveError =
			MessageResourceAccessor.GetMessage("MaxNumOfSoundWaveError");

		/// <summary>
		///再生に失敗しました。
		/// </summary>
		public static readonly string FileReproductionFailed =
			MessageResourceAccessor.GetMessage("FileReproductionFailed");

		/// <summary>
		/// 設定できないオブジェクト名です。
		/// </summary>
		public static readonly string NameTooLong =
			MessageResourceAccessor.GetMessage("TheObjectNameIsTooLong");

		/// <summary>
		///BDN取り込みに失敗しました。        
		/// </summary>
		public static readonly string BDNImportFailed =
			MessageResourceAccessor.GetMessage("BDNImportFailed");

		/// <summary>
		///同一のオブジェクト名が存在します。
		/// </summary>
		public static readonly string SameNameObjectExist =
			MessageResourceAccessor.GetMessage("TheObjectOfTheSameNameExists");
		
		/// <summary>
		///ファイル読み込み中にエラーが発生しました。
		/// </summary>
		public static readonly string ReadFileError =
			MessageResourceAccessor.GetMessage("ReadFileError");
		
		/// <summary>
		///ファイルフォーマットが限定しています。
		/// </summary>
		public static readonly string IllegalFormat =
			MessageResourceAccessor.GetMessage("IllegalFormat");
		
		/// <summary>
		///指定されたファイルは見つけられませんでした。
		/// </summary>
		public static readonly string FileNotFound =
			MessageResourceAccessor.GetMessage("FileNotFound_DataEngine");

		/// <summary>
		///MAX_CODED_WIDTHの値が異なります
		/// </summary>
		public static readonly string MAX_CODED_WIDTHIsDifferent = 
			MessageResourceAccessor.GetMessage("MAX_CODED_WIDTHIsDifferent");

		/// <summary>
		///MAX_CODED_HEIGHTの値が異なります
		/// </summary>
		public static readonly string MAX_CODED_HEIGHTIsDifferent = 
			MessageResourceAccessor.GetMessage("MAX_CODED_HEIGHTIsDifferent");

		/// <summary>
		///ASPECT_RATIOの値が異なります
		/// </summary>
		public static readonly string ASPECT_RATIOIsDifferent = 
			MessageResourceAccessor.GetMessage("ASPECT_RATIOIsDifferent");

		/// <summary>
		///FRAMERATENRの値が異なります
		/// </summary>
		public static readonly string FRAMERATENRIsDifferent = 
			MessageResourceAccessor.GetMessage("FRAMERATENRIsDifferent");

		/// <summary>
		///FRAMERATEDRの値が異なります
		/// </summary>
		public static readonly string FRAMERATEDRIsDifferent = 
			MessageResourceAccessor.GetMessage("FRAMERATEDRIsDifferent");

		/// <summary>
		///INTERLACEの値が異なります
		/// </summary>
		public static readonly string INTERLACEIsDifferent = 
			MessageResourceAccessor.GetMessage("INTERLACEIsDifferent");

		/// <summary>
		///[ディペンデント エレメンタリ ストリーム（DD）]のfrmsizcodの値が異なります
		/// </summary>
		public static readonly string FrmsizcodOfDDIsDifferent  = 
			MessageResourceAccessor.GetMessage("FrmsizcodOfDDIsDifferent");

		/// <summary>
		///[ディペンデント エレメンタリ ストリーム（DD）]のacmodの値が異なります
		/// </summary>
		public static readonly string AcmodOfDDIsDifferent =
			MessageResourceAccessor.GetMessage("AcmodOfDDIsDifferent");

		/// <summary>
		///[コンプリメタリ オーディオ ストリーム（DD+）]のfrmsizcodの値が異なります
		/// </summary>
		public static readonly string FrmsizcodOfDDPIsDifferent  = 
			MessageResourceAccessor.GetMessage("FrmsizcodOfDDPIsDifferent");

		/// <summary>
		///[コンプリメタリ オーディオ ストリーム（DD+）]のacmodの値が異なります
		/// </summary>
		public static readonly string AcmodOfDDPIsDifferent =
			MessageResourceAccessor.GetMessage("AcmodOfDDPIsDifferent");

		/// <summary>
		///[コンプリメタリ オーディオ ストリーム（DD+）]のchanmapの値が異なります
		/// </summary>
		public static readonly string ChanmapOfDDPIsDifferent =
			MessageResourceAccessor.GetMessage("ChanmapOfDDPIsDifferent");

		/// <summary>
		///[ディペンデント エレメンタリ ストリーム（MLP）]のサンプリング周波数の値が異なります
		/// </summary>
		public static readonly string SamplingFrequencyOfMLPIsDifferent =
			MessageResourceAccessor.GetMessage("SamplingFrequencyOfMLPIsDifferent");

		/// <summary>
		///[ディペンデント エレメンタリ ストリーム（MLP）]のサブストリーム数の値が異なります
		/// </summary>
		public static readonly string NumberOfMLPSubstreamsIsDifferent =
			MessageResourceAccessor.GetMessage("NumberOfMLPSubstreamsIsDifferent");
		
		/// <summary>
		///[ディペンデント エレメンタリ ストリーム（MLP）]のオーディオ チャンネル数の値が異なります
		/// </summary>
		public static readonly string NumberOfChannelsOfMLPIsDifferent =
			MessageResourceAccessor.GetMessage("NumberOfChannelsOfMLPIsDifferent");
		
		/// <summary>
		///[ディペンデント エレメンタリ ストリーム（MLP）]のオーディオ チャンネル配置の値が異なります
		/// </summary>
		public static readonly string AudioChannelAssignmentOfMLPIsDifferent =
			MessageResourceAccessor.GetMessage("AudioChannelAssignmentOfMLPIsDifferent");

		///<summary>
		///ビデオサイズが異なります
		///</summary>
		public static readonly string VideoSizeDifferent =
			MessageResourceAccessor.GetMessage("VideoSizeDifferent");

		///<summary>
		///フォルダの移動に失敗してしまいました。
		///</summary>
		public static readonly string MoveFailed =
			MessageResourceAccessor.GetMessage("ItFailedInTheMovementOfTheFolder");

		///<summary>
		///既に最大なウィンドウです。
		///</summary>
		public static readonly string WindowMaxOver =
			MessageResourceAccessor.GetMessage("AlreadyMaxWindow");

		///<summary>
		///移動先に自ディレクトリが指定されています。
		///</summary>
		public static readonly string MoveErrorSelfDirectory =
			MessageResourceAccessor.GetMessage("MoveErrorSelfDirectory");

		///<summary>
		///PGウィンドウの背景色情報の警告メッセージ
		///</summary>
		public static readonly string MoveErrorBackColorInfo =
			MessageResourceAccessor.GetMessage("MoveErrorBackColorInfo");

		///<summary>
		///これ以外のファイル
		///</summary>
		public static readonly string OtherExistingFile = 
			MessageResourceAccessor.GetMessage("OtherExistingFile");

		///<summary>
		///ODS参照情報クリア
		///</summary>
		public static readonly string ODSReferenceClear = 
			MessageResourceAccessor.GetMessage("ODSReferenceClear");

		///<summary>
		/// Microsoft Plaform用のname記録項目が見つかりませんでした。
		///</summary>
		public static readonly string FontPlatformEntryNotFound = 
			MessageResourceAccessor.GetMessage("FontPlatformEntryNotFound");

		///<summary>
		///英語のフォント名の name記録項目が見つかりませんでした。
		///</summary>
		public static readonly string FontEnglishEntryNotFound = 
			MessageResourceAccessor.GetMessage("FontEnglishEntryNotFound");

		///<summary>
		///JAR登録数が最大値に達しているため、これ以上登録できません。
		///</summary>
		public static readonly string JarIsMaximumNumber =
			MessageResourceAccessor.GetMessage("TheNumberOfJarsReachedTheMaximum");

		///<summary>
		///Navigation Commandによるページナビの動きに不整合が
		///</summary>
		public static readonly string ChangePateIDInfo =
			MessageResourceAccessor.GetMessage("ChangePateIDInfo");

		///<summary>
		///Navigation Commandによるボタンナビの動きに不整合が
		///</summary>
		public static readonly string ChangeButtonIDInfo =
			MessageResourceAccessor.GetMessage("ChangeButtonIDInfo");

		///<summary>
		///Buttonのナビゲーション方向の不整合を調整しました。
		///</summary>
		public static readonly string NaviCmdIsAdjusted =
			MessageResourceAccessor.GetMessage("NaviCmdIsAdjusted");

		///<summary>
		///スクリプトファイルをインポートすることに失敗しました。
		///</summary>
		public static readonly string NotValidScenaristDesignerFile = 
			MessageResourceAccessor.GetMessage("NotValidScenaristDesignerFile");

		///<summary>
		///Scenarist取り込みに失敗しました。
		///</summary>
		public static readonly string FailedScenaristDesignerImport = 
			MessageResourceAccessor.GetMessage("FailedScenaristDesignerImport");

		///<summary>
		///スクリプトファイルのアップデート中にエラーが発生しました。
		///</summary>
		public static readonly string FailedScenaristDesignerUpdate = 
			MessageResourceAccessor.GetMessage("ScenaristDesignerFileUpdateFailed");

		///<summary>
		///VESファイルから ES 種別の取得に失敗しました
		///</summary>
		public static readonly string EsTypeFailedFromVesFileError =
			MessageResourceAccessor.GetMessage("EsTypeFailedFromVesFileError");

		///<summary>
		///非対応の拡張子です。
		///</summary>
		public static readonly string NotSuportedExtensionError =
			MessageResourceAccessor.GetMessage("NotSuportedExtensionError");

		///<summary>
		///指定された MUI ファイルは見つかりません。
		///</summary>
		public static readonly string MuiFileNotFoundError =
			MessageResourceAccessor.GetMessage("MuiFileNotFoundError");

		///<summary>
		///指定された XUI ファイルは見つかりません。
		///</summary>
		public static readonly string XuiFileNotFoundError =
			MessageResourceAccessor.GetMessage("XuiFileNotFoundError");

		///<summary>
		///デコードに失敗しました
		///</summary>
		public static readonly string DecodeFailedError =
			MessageResourceAccessor.GetMessage("DecodeFailedError");

		///<summary>
		///coding_type が異なるので置き換えできません。
		///</summary>
		public static readonly string ReplaceDifferentCodingTypeError =
			MessageResourceAccessor.GetMessage("ReplaceDifferentCodingTypeError");

		///<summary>
		///置き換え前と置き換え後で %s が異なる。
		///</summary>
		public static readonly string ReplaceDifferentValueError =
			MessageResourceAccessor.GetMessage("ReplaceDifferentValueError");

		///<summary>
		///指定された ES ファイルは見つけられませんでした。
		///</summary>
		public static readonly string ESFileNotFoundError =
			MessageResourceAccessor.GetMessage("ESFileNotFoundError");

		///<summary>
		///オブジェクトは参照されているので、削除できません。
		///</summary>
		public static readonly string ReferencedObjectCanNotDeleteError =
			MessageResourceAccessor.GetMessage("ReferencedObjectCanNotDeleteError");

		///<summary>
		///ファイルの読み込みに失敗しました。
		///</summary>
		public static readonly string FailedFileReadError =
			MessageResourceAccessor.GetMessage("FailedFileReadError");

		///<summary>
		///ESファイルフォーマットが限定しています。
		///</summary>
		public static readonly string ESFileIllegalFormatError =	
			MessageResourceAccessor.GetMessage("ESFileIllegalFormatError");

		///<summary>
		///指定されたファイルは見つけられませんでした。
		///</summary>
		public static readonly string FileNotFoundError =
			MessageResourceAccessor.GetMessage("FileNotFoundError");

		///<summary>
		///再生に失敗しました。
		///</summary>
		public static readonly string ReproductionFailedError = 
			MessageResourceAccessor.GetMessage("ReproductionFailedError");

		///<summary>
		///Microsoft Platform用のname記録項目が見つかりませんでした。
		///</summary>
		public static readonly string MicrosoftPlatformEntryIsNotFoundError =
			MessageResourceAccessor.GetMessage("MicrosoftPlatformEntryIsNotFoundError");

		///<summary>
		///英語のフォント名のname記録項目が見つかりませんでした。
		///</summary>
		public static readonly string EnglishEntryIsNotFoundError =
			MessageResourceAccessor.GetMessage("EnglishEntryIsNotFoundError");

		/// <summary>
		///登録予定グラフィックESと同じグラフィックESが、登録されています。
		/// </summary>
		public static readonly string AlreadyRegisteredGraphicES =
			MessageResourceAccessor.GetMessage("AlreadyRegisteredGraphicES");

		///<summary>
		///パレットの読込・登録に失敗しました。
		///</summary>
		public static readonly string FailedToReadPalette =
			MessageResourceAccessor.GetMessage("FailedToReadPalette");

		///<summary>
		///登録されているフォントファイル数が、最大値に達してしまっています。
		///</summary>
		public static readonly string ActualFontFileMaximumNumber =
			MessageResourceAccessor.GetMessage("TheNumberOfFontFilesExceedsTheMaximun");
	}
}
