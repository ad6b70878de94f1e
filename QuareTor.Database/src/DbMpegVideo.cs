using System;
using QuareTor.Library;
using QuareTor.Common.Error;

namespace QuareTor.Database {
	/// <summary>
	/// クローズドキャプションクラス
	/// </summary>
	public class ClosedCaption {
		/// <summary>
		/// 言語
		/// </summary>
		protected string language;
		/// <summary>
		/// CCタイプ
		/// </summary>
		protected bool ccType;
		/// <summary>
		/// line21Field
		/// </summary>
		protected bool line21Field;
		/// <summary>
		/// キャプションサービスナンバー
		/// </summary>
		protected byte captionServiceNumber;
		/// <summary>
		/// イージーリーダ
		/// </summary>
		protected bool easyReader;
		/// <summary>
		/// ワイドアスペクト比
		/// </summary>
		protected bool wideAspectRatio;
		/// <summary>
		/// Presence flags for the value fields. Language has no flag; null or empty means not set.
		/// </summary>
		protected bool ccTypeFlg;
		protected bool line21FieldFlg;
		protected bool captionServiceNumberFlg;
		protected bool easyReaderFlg;
		protected bool wideAspectRatioFlg;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ClosedCaption() {
			language				= null;
			ccTypeFlg				= false;
			line21FieldFlg			= false;
			captionServiceNumberFlg	= false;
			easyReaderFlg			= false;
			wideAspectRatioFlg		= false;
		}
		/// <summary>
		/// 言語を設定する
		/// </summary>
		/// <param name="language">言語</param>
		public bool SetLanguage(string language) {
			bool f = false;
			// Null and the empty string are both accepted and stored as given, which lets a caller
			// clear the language. Any other value must be exactly three characters.
			if (language == null || language.Equals(string.Empty)) {
				this.language = language;
				f = true;
			} else if (language.Length == 3) {
				this.language = language;
				f = true;
			}
			return f;
		}
		/// <summary>
		/// 言語を返す
		/// </summary>
		/// <returns>言語</returns>
		public string GetLanguage() {
			return language;
		}
		/// <summary>
		/// CCタイプを設定する
		/// </summary>
		/// <param name="ccType">CCタイプ</param>
		public void SetCcType(bool ccType) {
			this.ccType = ccType;
			ccTypeFlg = true;
		}
		/// <summary>
		/// CCタイプを返す
		/// </summary>
		/// <returns>CCタイプ</returns>
		public bool GetCcType() {
			return ccType;
		}
		/// <summary>
		/// CCタイプが設定済みかを返す
		/// </summary>
		/// <returns>CCタイプが設定済みならtrue</returns>
		public bool IsCcTypeFlg() {
			return ccTypeFlg;
		}
		/// <summary>
		/// line21Fieldを設定する
		/// </summary>
		/// <param name="line21Field">line21Field</param>
		public void SetLine21Field(bool line21Field) {
			this.line21Field = line21Field;
			line21FieldFlg = true;
		}
		/// <summary>
		/// line21Fieldを返す
		/// </summary>
		/// <returns>line21Field</returns>
		public bool GetLine21Field() {
			return line21Field;
		}
		/// <summary>
		/// line21Fieldが設定済みかを返す
		/// </summary>
		/// <returns>line21Fieldが設定済みならtrue</returns>
		public bool IsLine21FieldFlg() {
			return line21FieldFlg;
		}
		/// <summary>
		/// キャプションサービスナンバーを設定する
		/// </summary>
		/// <param name="captionServiceNumber">キャプションサービスナンバー</param>
		public void SetCaptionServiceNumber(byte captionServiceNumber) {
			// The service number is a byte, so any value from 0 to 255 is accepted as it stands,
			// with no range check.
			this.captionServiceNumber = captionServiceNumber;
			captionServiceNumberFlg = true;
		}
		/// <summary>
		/// キャプションサービスナンバーを返す
		/// </summary>
		/// <returns>キャプションサービスナンバー</returns>
		public byte GetCaptionServiceNumber() {
			return captionServiceNumber;
		}
		/// <summary>
		/// キャプションサービスナンバーが設定済みかを返す
		/// </summary>
		/// <returns>キャプションサービスナンバーが設定済みならtrue</returns>
		public bool IsCaptionServiceNumberFlg() {
			return captionServiceNumberFlg;
		}
		/// <summary>
		/// イージーリーダを設定する
		/// </summary>
		/// <param name="easyReader">イージーリーダ</param>
		public void SetEasyReader(bool easyReader) {
			this.easyReader = easyReader;
			easyReaderFlg = true;
		}
		/// <summary>
		/// イージーリーダを返す
		/// </summary>
		/// <returns>イージーリーダ</returns>
		public bool GetEasyReader() {
			return easyReader;
		}
		/// <summary>
		/// イージーリーダが設定済みかを返す
		/// </summary>
		/// <returns>イージーリーダが設定済みならtrue</returns>
		public bool IsEasyReaderFlg() {
			return easyReaderFlg;
		}
		/// <summary>
		/// ワイドアスペクト比を設定する
		/// </summary>
		/// <param name="wideAspectRatio">ワイドアスペクト比</param>
		public void SetWideAspectRatio(bool wideAspectRatio)
		{
			this.wideAspectRatio = wideAspectRatio;
			wideAspectRatioFlg = true;
		}
		/// <summary>
		/// ワイドアスペクト比を返す
		/// </summary>
		/// <returns>ワイドアスペクト比</returns>
		public bool GetWideAspectRatio()
		{
			return wideAspectRatio;
		}
		/// <summary>
		/// ワイドアスペクト比が設定済みかを返す
		/// </summary>
		/// <returns>ワイドアスペクト比が設定済みならtrue</returns>
		public bool IsWideAspectRatioFlg()
		{
			return wideAspectRatioFlg;
		}
	}

	/// <summary>
	/// DB AccessクラスのMPEG2クラス
	/// </summary>
	public class DbMpeg2 : DbVideo {
		/// <summary>
		/// プロファイル＆レベル
		/// </summary>
		protected byte profileAndLevel;
		/// <summary>
		/// プログレッシブシーケンス
		/// </summary>
		protected bool bProgressiveSequence;
		/// <summary>
		/// VBVバッファサイズ
		/// </summary>
		protected int vbvBufferSize;
		/// <summary>ローカルヘッダフラグ</summary>
		protected bool m_localHeader;
		/// <summary>
		/// Presence flags for the MPEG-2 fields. The base constructor has already cleared the flags
		/// it owns in DbVideo.
		/// </summary>
		protected bool profileAndLevelFlg;
		protected bool bProgressiveSequenceFlg;
		protected bool vbvBufferSizeFlg;
		protected bool m_localHeaderFlg;
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbMpeg2() : base(DbEncodeType.Video_MPEG2) {
			profileAndLevelFlg			= false;
			bProgressiveSequenceFlg		= false;
			vbvBufferSizeFlg			= false;
			m_localHeaderFlg			= false;
		}
		/// <summary>
		/// プロファイル＆レベルを設定する
		/// </summary>
		/// <param name="profileAndLevel">プロファイル＆レベル</param>
		public void SetProfileAndLevel(byte profileAndLevel) {
			this.profileAndLevel = profileAndLevel;
			profileAndLevelFlg = true;
		}
		/// <summary>
		/// プロファイル＆レベルを返す
		/// </summary>
		/// <returns>プロファイル＆レベル</returns>
		public byte GetProfileAndLevel() {
			return profileAndLevel;
		}
		/// <summary>
		/// プロファイル＆レベルが設定済みかを返す
		/// </summary>
		/// <returns>プロファイル＆レベルが設定済みならtrue</returns>
		public bool IsProfileAndLevelFlg() {
			return profileAndLevelFlg;
		}
		/// <summary>
		/// プログレッシブシーケンスを設定する
		/// </summary>
		/// <param name="bProgressiveSequence">プログレッシブシーケンス</param>
		public void SetBProgressiveSequence(bool bProgressiveSequence) {
			this.bProgressiveSequence = bProgressiveSequence;
			bProgressiveSequenceFlg = true;
		}
		/// <summary>
		/// プログレッシブシーケンスを返す
		/// </summary>
		/// <returns>プログレッシブシーケンス</returns>
		public bool GetBProgressiveSequence() {
			return bProgressiveSequence;
		}
		/// <summary>
		/// プログレッシブシーケンスが設定済みかを返す
		/// </summary>
		/// <returns>プログレッシブシーケンスが設定済みならtrue</returns>
		public bool IsBProgressiveSequenceFlg() {
			return bProgressiveSequenceFlg;
		}
		/// <summary>
		/// VBVバッファサイズを設定する
		/// </summary>
		/// <param name="vbvBufferSize">VBVバッファサイズ</param>
		public void SetVbvBufferSize(int vbvBufferSize) {
			// The buffer size is stored as given; zero or a negative value is accepted and marks
			// it as set.
			this.vbvBufferSize = vbvBufferSize;
			vbvBufferSizeFlg = true;
		}
		/// <summary>
		/// VBVバッファサイズを返す
		/// </summary>
		/// <returns>VBVバッファサイズ</returns>
		public int GetVbvBufferSize() {
			return vbvBufferSize;
		}
		/// <summary>
		/// VBVバッファサイズが設定済みかを返す
		/// </summary>
		/// <returns>VBVバッファサイズが設定済みならtrue</returns>
		public bool IsVbvBufferSizeFlg() {
			return vbvBufferSizeFlg;
		}

		/// <summary>
		/// ローカルヘッダフラグを設定する
		/// </summary>
		/// <param name="localHeader">ローカルヘッダフラグ</param>
		public void SetLocalHeader (bool localHeader) {
			m_localHeader = localHeader;
			m_localHeaderFlg = true;
		}

		/// <summary>
		/// ローカルヘッダフラグを返す
		/// </summary>
		/// <returns>ローカルヘッダフラグ</returns>
		public bool GetLocalHeader() {
			return m_localHeader;
		}

		/// <summary>
		/// ローカルヘッダフラグが設定済みかを返す
		/// </summary>
		/// <returns>ローカルヘッダフラグが設定済みならtrue</returns>
		public bool IsLocalHeaderFlg() {
			return m_localHeaderFlg;
		}
	}
}
