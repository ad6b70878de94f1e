using System;
using QuareTor.Library;
using QuareTor.Common.Error;

namespace QuareTor.Database {
	/// <summary>
	/// DB Accessクラス(Audio)のdts実装クラス
	/// </summary>
	public class DbAudioDtsHD : DbAudioDts {
		/// <summary>
		/// 拡張サンプリングレート
		/// </summary>
		protected UInt64 m_exSamplingFrequency;
		/// <summary>
		/// 拡張チャンネル数
		/// </summary>
		protected float m_exNumberOfChannels;
		/// <summary>
		/// チャンネル配置
		/// </summary>
		protected UInt16 m_exChannelArrangement;
		/// <summary>
		/// 拡張オーディオ区分
		/// </summary>
		protected Int32 m_extensionAssignment1;
		/// <summary>
		/// 拡張オーディオ区分
		/// </summary>
		protected Int32 m_extensionAssignment2;
		/// <summary>拡張サンプリングレート存在フラグ</summary>
		protected bool m_exSamplingFrequencyFlg;
		/// <summary>拡張チャンネル数存在フラグ</summary>
		protected bool m_exNumberOfChannelsFlg;
		/// <summary>チャンネル配置存在フラグ</summary>
		protected bool m_exChannelArrangementFlg;
		/// <summary>拡張オーディオ区分 1 存在フラグ</summary>
		protected bool m_extensionAssignment1Flg;
		/// <summary>拡張オーディオ区分 2 存在フラグ</summary>
		protected bool m_extensionAssignment2Flg;

		/// <summary>
		/// コンストラクタ(エンコードタイプ)
		/// </summary>
		/// <param name="dbEncodeType">エンコードタイプ</param>
		public DbAudioDtsHD(DbEncodeType dbEncodeType) : base(dbEncodeType) {
			// Every optional value starts unset; callers check the matching Is...Flg method before
			// trusting a getter, because an unset field still returns its type default (zero).
			m_exSamplingFrequencyFlg = false;
			m_exNumberOfChannelsFlg = false;
			m_exChannelArrangementFlg = false;
			m_extensionAssignment1Flg = false;
			m_extensionAssignment2Flg = false;
		}
		/// <summary>
		/// 拡張サンプリングレートを設定する
		/// </summary>
		/// <param name="exSamplingFrequency">拡張サンプリングレート</param>
		public void SetExSamplingFrequency(UInt64 exSamplingFrequency) {
			m_exSamplingFrequency = exSamplingFrequency;
			// Setting the flag marks the value as explicitly given, so a stored zero can be told
			// apart from one never set. No setter here clears a flag again.
			m_exSamplingFrequencyFlg = true;
		}
		/// <summary>
		/// 拡張サンプリングレート取得
		/// </summary>
		/// <returns>拡張サンプリングレート</returns>
		public UInt64 GetExSamplingFrequency() {
			return m_exSamplingFrequency;
		}
		/// <summary>
		/// 拡張サンプリングレートが設定済みか制御する
		/// </summary>
		/// <returns>拡張サンプリングレート存在フラグ</returns>
		public bool IsExSamplingFrequencyFlg() {
			return m_exSamplingFrequencyFlg;
		}
		/// <summary>
		/// 拡張チャンネル数を設定する
		/// </summary>
		/// <param name="exNumberOfChannels">拡張チャンネル数</param>
		public void SetExNumberOfChannels(float exNumberOfChannels) {
			// The channel count is a float, so fractional counts can be stored; comparing it for
			// equality needs care.
			m_exNumberOfChannels = exNumberOfChannels;
			m_exNumberOfChannelsFlg = true;
		}
		/// <summary>
		/// 拡張チャンネル数を取得する
		/// </summary>
		/// <returns>拡張チャンネル数</returns>
		public float GetExNumberOfChannels() {
			return m_exNumberOfChannels;
		}
		/// <summary>
		/// 拡張チャンネル数が設定済みか制御する
		/// </summary>
		/// <returns>拡張チャンネル数存在フラグ</returns>
		public bool IsExNumberOfChannelsFlg() {
			return m_exNumberOfChannelsFlg;
		}
		/// <summary>
		/// チャンネル配置を設定する
		/// </summary>
		/// <param name="exChannelArrangement">チャンネル配置</param>
		public void SetExChannelArrangement(UInt16 exChannelArrangement) {
			m_exChannelArrangement = exChannelArrangement;
			m_exChannelArrangementFlg = true;
		}
		/// <summary>
		/// チャンネル配置を返す
		/// </summary>
		/// <returns>チャンネル配置</returns>
		public UInt16 GetExChannelArrangement() {
			return m_exChannelArrangement;
		}
		/// <summary>
		/// チャンネル配置が設定済みか制御する
		/// </summary>
		/// <returns>チャンネル配置存在フラグ</returns>
		public bool IsExChannelArrangementFlg() {
			return m_exChannelArrangementFlg;
		}
		/// <summary>
		/// 拡張オーディオ区分１を設定する
		/// </summary>
		/// <param name="extensionAssignment1">拡張オーディオ区分１</param>
		public void SetExtensionAssignment1(Int32 extensionAssignment1) {
			m_extensionAssignment1 = extensionAssignment1;
			// The two extension assignments are kept separately, each with its own flag, so one
			// can be set without the other.
			m_extensionAssignment1Flg = true;
		}
		/// <summary>
		/// 拡張オーディオ区分１を返す
		/// </summary>
		/// <returns>拡張オーディオ区分１</returns>
		public Int32 GetExtensionAssignment1() {
			return m_extensionAssignment1;
		}
		/// <summary>
		/// 拡張オーディオ区分１が設定済みか制御する
		/// </summary>
		/// <returns>拡張オーディオ区分１存在フラグ</returns>
		public bool IsExtensionAssignment1Flg() {
			return m_extensionAssignment1Flg;
		}
		/// <summary>
		/// 拡張オーディオ区分２を設定する
		/// </summary>
		/// <param name="extensionAssignment2">拡張オーディオ区分２</param>
		public void SetExtensionAssignment2(Int32 extensionAssignment2) {
			m_extensionAssignment2 = extensionAssignment2;
			m_extensionAssignment2Flg = true;
		}
		/// <summary>
		/// 拡張オーディオ区分２を返す
		/// </summary>
		/// <returns>拡張オーディオ区分２</returns>
		public Int32 GetExtensionAssignment2() {
			return m_extensionAssignment2;
		}
		/// <summary>
		/// 拡張オーディオ区分２が設定済みか制御する
		/// </summary>
		/// <returns>拡張オーディオ区分２存在フラグ</returns>
		public bool IsExtensionAssignment2Flg() {
			return m_extensionAssignment2Flg;
		}
	}
}
