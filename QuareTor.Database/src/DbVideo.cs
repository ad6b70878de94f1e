using System;
using System.Collections;
using QuareTor.Library;
using QuareTor.Common.Error;

namespace QuareTor.Database {
	/// <summary>
	/// DB Accessクラス(Video)の親クラスVideoクラス
	/// </summary>
	public class DbVideo : DbAssetBase {
		/// <summary>
		/// 映像フォーマット
		/// </summary>
		protected byte videoFormat;
		/// <summary>
		/// 水平画素数
		/// </summary>
		protected int horizontalSize;
		/// <summary>
		/// 垂直画素数
		/// </summary>
		protected int verticalSize;
		/// <summary>
		/// データ開始時間
		/// </summary>
		protected Timecode dataStartTime;
		/// <summary>
		/// データ終了時間
		/// </summary>
		protected Timecode dataEndTime;
		/// <summary>
		/// 総フレーム数
		/// </summary>
		protected long numOfFrames;
		/// <summary>
		/// ドロップフレームフラグ
		/// </summary>
		protected bool isDropFrames;
		/// <summary>
		/// アスペクト比
		/// </summary>
		protected byte aspectRatio;
		/// <summary>
		/// ビットレート
		/// </summary>
		protected UInt64 bitRate;
		/// <summary>
		/// フレームレート
		/// </summary>
		protected byte frameRate;
		/// <summary>
		/// MUIファイル
		/// </summary>
		protected string muiFile;
		/// <summary>
		/// ISRC
		/// </summary>
		protected DbIsrc isrc;
		/// <summary>クローズドキャプション挿入可否フラグ(挿入時:true/非挿入時:false)</summary>
		protected bool bClosedCaptionInsertFlg;
		/// <summary>
		/// クローズドキャプションファイルパス
		/// </summary>
		protected String ccDataFilePath;
		/// <summary>
		/// クローズドキャプション情報
		/// </summary>
		protected ClosedCaption closedCaption;
		/// <summary>ビデオタイプ</summary>
		protected Int32 m_videoType;
		/// <summary>マルチＥＳフラグ</summary>
		protected bool m_multiEsFlag;
		/// <summary>ESファイルパスリスト</summary>
		protected ArrayList esFilePathList;
		/// <summary>
		/// Presence flags for the value fields above. The reference fields (times, MUI file, ISRC,
		/// caption data, path list) have no flag; for those, null means not set.
		/// </summary>
		protected bool videoFormatFlg;
		protected bool horizontalSizeFlg;
		protected bool verticalSizeFlg;
		protected bool numOfFramesFlg;
		protected bool isDropFramesFlg;
		protected bool aspectRatioFlg;
		protected bool bitRateFlg;
		protected bool frameRateFlg;
		protected bool bClosedCaptionInsertFlgFlg;
		protected bool m_videoTypeFlg;
		protected bool m_multiEsFlagFlg;

		/// <summary>
		/// コンストラクタ(エンコードタイプ)
		/// </summary>
		/// <param name="dbEncodeType">アセットタイプ</param>
		public DbVideo(DbEncodeType dbEncodeType) : base((byte)DbDataObjectType.VIDEO, dbEncodeType) {
			// The reference fields start as null and mean not set. Getters hand back null until a
			// setter stores a value.
			dataStartTime				= null;
			dataEndTime					= null;
			muiFile						= null;
			isrc						= null;
			ccDataFilePath				= null;
			closedCaption				= null;
			videoFormatFlg				= false;
			horizontalSizeFlg			= false;
			verticalSizeFlg				= false;
			numOfFramesFlg				= false;
			isDropFramesFlg				= false;
			aspectRatioFlg				= false;
			bitRateFlg					= false;
			frameRateFlg				= false;
			bClosedCaptionInsertFlgFlg	= false;
			m_videoTypeFlg				= false;
			m_multiEsFlagFlg			= false;
			// The path list starts empty, not null, so callers can enumerate it without a null
			// check unless a later SetEsFilePathList stores null.
			esFilePathList				= new ArrayList();
		}
		/// <summary>
		/// 映像フォーマットを設定する
		/// </summary>
		/// <param name="videoFormat">映像フォーマット</param>
		public void SetVideoFormat(byte videoFormat) {
			this.videoFormat = videoFormat;
			videoFormatFlg = true;
		}
		/// <summary>
		/// 映像フォーマットを返す
		/// </summary>
		/// <returns>映像フォーマット</returns>
		public byte GetVideoFormat() {
			return videoFormat;
		}
		/// <summary>
		/// 映像フォーマットが設定済みかを返す
		/// </summary>
		/// <returns>映像フォーマットが設定済みならtrue</returns>
		public bool IsVideoFormatFlg() {
			return videoFormatFlg;
		}
		/// <summary>
		/// 水平画素数を設定する
		/// </summary>
		/// <param name="horizontalSize">水平画素数</param>
		public void SetHorizontalSize(int horizontalSize) {
			this.horizontalSize = horizontalSize;
			horizontalSizeFlg = true;
		}
		/// <summary>
		/// 水平画素数を返す
		/// </summary>
		/// <returns>水平画素数</returns>
		public int GetHorizontalSize() {
			return horizontalSize;
		}
		/// <summary>
		/// 水平画素数が設定済みかを返す
		/// </summary>
		/// <returns>水平画素数が設定済みならtrue</returns>
		public bool IsHorizontalSizeFlg() {
			return horizontalSizeFlg;
		}
		/// <summary>
		/// 垂直画素数を設定する
		/// </summary>
		/// <param name="verticalSize">垂直画素数</param>
		public void SetVerticalSize(int verticalSize) {
			this.verticalSize = verticalSize;
			verticalSizeFlg = true;
		}
		/// <summary>
		/// 垂直画素数を返す
		/// </summary>
		/// <returns>垂直画素数</returns>
		public int GetVerticalSize() {
			return verticalSize;
		}
		/// <summary>
		/// 垂直画素数が設定済みかを返す
		/// </summary>
		/// <returns>垂直画素数が設定済みならtrue</returns>
		public bool IsVerticalSizeFlg() {
			return verticalSizeFlg;
		}
		/// <summary>
		/// データ開始時間を設定する
		/// </summary>
		/// <param name="dataStartTime">データ開始時間</param>
		public void SetDataStartTime(Timecode dataStartTime) {
			// There is no flag for the start time; null is the only sign that it was never set,
			// and passing null clears it.
			this.dataStartTime = dataStartTime;
		}
		/// <summary>
		/// データ開始時間を返す
		/// </summary>
		/// <returns>データ開始時間</returns>
		public Timecode GetDataStartTime() {
			return dataStartTime;
		}
		/// <summary>
		/// データ終了時間を設定する
		/// </summary>
		/// <param name="dataEndTime">データ終了時間</param>
		public void SetDataEndTime(Timecode dataEndTime) {
			this.dataEndTime = dataEndTime;
		}
		/// <summary>
		/// データ終了時間を返す
		/// </summary>
		/// <returns>データ終了時間</returns>
		public Timecode GetDataEndTime() {
			return dataEndTime;
		}
		/// <summary>
		/// 総フレーム数を設定する
		/// </summary>
		/// <param name="numOfFrames">総フレーム数</param>
		public void SetNumOfFrames(long numOfFrames) {
			this.numOfFrames = numOfFrames;
			// A frame count of zero still counts as set once this runs; IsNumOfFramesFlg is what
			// tells it apart from the default.
			numOfFramesFlg = true;
		}
		/// <summary>
		/// 総フレーム数を返す
		/// </summary>
		/// <returns>総フレーム数</returns>
		public long GetNumOfFrames() {
			return numOfFrames;
		}
		/// <summary>
		/// 総フレーム数が設定済みかを返す
		/// </summary>
		/// <returns>総フレーム数が設定済みならtrue</returns>
		public bool IsNumOfFramesFlg() {
			return numOfFramesFlg;
		}
		/// <summary>
		/// ドロップフレームフラグを設定する
		/// </summary>
		/// <param name="isDropFrames">ドロップフレームフラグ</param>
		public void SetIsDropFrames(bool isDropFrames) {
			this.isDropFrames = isDropFrames;
			isDropFramesFlg = true;
		}
		/// <summary>
		/// ドロップフレームフラグを返す
		/// </summary>
		/// <returns>ドロップフレームフラグ</returns>
		public bool GetIsDropFrames() {
			return isDropFrames;
		}
		/// <summary>
		/// ドロップフレームフラグが設定済みかを返す
		/// </summary>
		/// <returns>ドロップフレームフラグが設定済みならtrue</returns>
		public bool IsIsDropFramesFlg() {
			return isDropFramesFlg;
		}
		/// <summary>
		/// アスペクト比を設定する
		/// </summary>
		/// <param name="aspectRatio">アスペクト比</param>
		public void SetAspectRatio(byte aspectRatio) {
			this.aspectRatio = aspectRatio;
			aspectRatioFlg = true;
		}
		/// <summary>
		/// アスペクト比を返す
		/// </summary>
		/// <returns>アスペクト比</returns>
		public byte GetAspectRatio() {
			return aspectRatio;
		}
		/// <summary>
		/// アスペクト比が設定済みかを返す
		/// </summary>
		/// <returns>アスペクト比が設定済みならtrue</returns>
		public bool IsAspectRatioFlg() {
			return aspectRatioFlg;
		}
		/// <summary>
		/// ビットレートを設定する
		/// </summary>
		/// <param name="bitRate">ビットレート</param>
		public void SetBitRate(UInt64 bitRate) {
			this.bitRate = bitRate;
			// The bit rate is unsigned 64-bit, so negative input cannot reach it, and large rates
			// fit without overflow.
			bitRateFlg = true;
		}
		/// <summary>
		/// ビットレートを返す
		/// </summary>
		/// <returns>ビットレート</returns>
		public UInt64 GetBitRate() {
			return bitRate;
		}
		/// <summary>
		/// ビットレートが設定済みかを返す
		/// </summary>
		/// <returns>ビットレートが設定済みならtrue</returns>
		public bool IsBitRateFlg() {
			return bitRateFlg;
		}
		/// <summary>
		/// フレームレートを設定する
		/// </summary>
		/// <param name="frameRate">フレームレート</param>
		public void SetFrameRate(byte frameRate) {
			this.frameRate = frameRate;
			frameRateFlg = true;
		}
		/// <summary>
		/// フレームレートを返す
		/// </summary>
		/// <returns>フレームレート</returns>
		public byte GetFrameRate() {
			return frameRate;
		}
		/// <summary>
		/// フレームレートが設定済みかを返す
		/// </summary>
		/// <returns>フレームレートが設定済みならtrue</returns>
		public bool IsFrameRateFlg() {
			return frameRateFlg;
		}
		/// <summary>
		/// MUIファイルを設定する
		/// </summary>
		/// <param name="muiFile">MUIファイル</param>
		public void SetMuiFile(string muiFile) {
			this.muiFile = muiFile;
		}
		/// <summary>
		/// MUIファイルを返す
		/// </summary>
		/// <returns>MUIファイル</returns>
		public string GetMuiFile() {
			return muiFile;
		}
		/// <summary>
		/// ISRCを設定する
		/// </summary>
		/// <param name="isrc">ISRC</param>
		public void SetIsrc(DbIsrc isrc) {
			this.isrc = isrc;
		}
		/// <summary>
		/// ISRCを返す
		/// </summary>
		/// <returns>ISRC</returns>
		public DbIsrc GetIsrc() {
			return isrc;
		}
		/// <summary>
		/// クローズドキャプション挿入可否フラグを設定する
		/// </summary>
		/// <param name="bClosedCaptionInsertFlg">クローズドキャプション挿入可否フラグ</param>
		public void SetBClosedCaptionInsertFlg(bool bClosedCaptionInsertFlg) {
			this.bClosedCaptionInsertFlg = bClosedCaptionInsertFlg;
			// This flag records whether the caption insert choice was given, not whether captions
			// are inserted; read GetBClosedCaptionInsertFlg for the choice itself.
			bClosedCaptionInsertFlgFlg = true;
		}
		/// <summary>
		/// クローズドキャプション挿入可否フラグを返す
		/// </summary>
		/// <returns>クローズドキャプション挿入可否フラグ</returns>
		public bool GetBClosedCaptionInsertFlg() {
			return bClosedCaptionInsertFlg;
		}
		/// <summary>
		/// クローズドキャプション挿入可否フラグが設定済みかを返す
		/// </summary>
		/// <returns>クローズドキャプション挿入可否フラグが設定済みならtrue</returns>
		public bool IsBClosedCaptionInsertFlgFlg() {
			return bClosedCaptionInsertFlgFlg;
		}
		/// <summary>
		/// クローズドキャプションファイルパスを設定する
		/// </summary>
		/// <param name="ccDataFilePath">クローズドキャプションファイルパス</param>
		public bool SetCcDataFilePath(string ccDataFilePath) {
			// Returns false and keeps the old path when the new one is over 512 characters. Null
			// is always accepted and clears the path. Example: a 513-character path is rejected, a
			// 512-character one is stored.
			bool f = false;
			if (ccDataFilePath == null) {
				this.ccDataFilePath = null;
				f = true;
			} else if (ccDataFilePath.Length <= 512) {
				this.ccDataFilePath = ccDataFilePath;
				f = true;
			}
			return f;
		}
		/// <summary>
		/// クローズドキャプションファイルパスを返す
		/// </summary>
		/// <returns>クローズドキャプションファイルパス</returns>
		public string GetCcDataFilePath() {
			return ccDataFilePath;
		}
		/// <summary>
		/// クローズドキャプションを設定する
		/// </summary>
		/// <param name="closedCaption">クローズドキャプション</param>
		public void SetClosedCaption(ClosedCaption closedCaption) {
			this.closedCaption = closedCaption;
		}
		/// <summary>
		/// クローズドキャプションを返す
		/// </summary>
		/// <returns>クローズドキャプション</returns>
		public ClosedCaption GetClosedCaption() {
			return closedCaption;
		}

		/// <summary>
		/// ビデオタイプを設定する
		/// </summary>
		/// <param name="videoType">ビデオタイプ</param>
		public void SetVideoType (Int32 videoType) {
			m_videoType = videoType;
			m_videoTypeFlg = true;
		}

		/// <summary>
		/// ビデオタイプを返す
		/// </summary>
		/// <returns>ビデオタイプ</returns>
		public Int32 GetVideoType() {
			return m_videoType;
		}

		/// <summary>
		/// ビデオタイプが設定済みかを返す
		/// </summary>
		/// <returns>ビデオタイプが設定済みならtrue</returns>
		public bool IsVideoTypeFlg() {
			return m_videoTypeFlg;
		}

		/// <summary>
		/// マルチＥＳフラグを設定する
		/// </summary>
		/// <param name="multiEsFlag">マルチＥＳフラグ</param>
		public void SetMultiEsFlag (bool multiEsFlag) {
			m_multiEsFlag = multiEsFlag;
			m_multiEsFlagFlg = true;
		}

		/// <summary>
		/// マルチＥＳフラグを返す
		/// </summary>
		/// <returns>マルチＥＳフラグ</returns>
		public bool GetMultiEsFlag() {
			return m_multiEsFlag;
		}

		/// <summary>
		/// マルチＥＳフラグが設定済みかを返す
		/// </summary>
		/// <returns>マルチＥＳフラグが設定済みならtrue</returns>
		public bool IsMultiEsFlagFlg() {
			return m_multiEsFlagFlg;
		}

		/// <summary>
		/// ＥＳファイルパスリストを保持する
		/// </summary>
		/// <param name="esFilePathList">ＥＳファイルパスリスト</param>
		public void SetEsFilePathList (ArrayList esFilePathList) {
			// The list is stored by reference, not copied, so later changes the caller makes to it
			// show up here. Null is stored as given, replacing the empty list the constructor
			// made.
			this.esFilePathList = esFilePathList;
		}

		/// <summary>
		/// ＥＳファイルパスリストを取得する
		/// </summary>
		/// <returns>ＥＳファイルパスリスト</returns>
		public ArrayList GetEsFilePathList () {
			return esFilePathList;
		}
	}
}
