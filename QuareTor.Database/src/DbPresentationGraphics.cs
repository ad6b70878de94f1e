using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// データベースオブジェクト
	/// </summary>
	public class DbPresentationGraphics : GraphicsBase
	{
		#region メンバ
		/// <summary>
		/// エポックデータ参照ID
		/// </summary>
		protected ArrayList m_epochIdList;

		/// <summary>
		/// アニメーション切替間隔
		/// </summary>
		protected  UInt64 m_apInterval;
		/// <summary>
		/// The time fields and their flags are separate, so a value of 0 with the flag false means
		/// unset.
		/// </summary>
		protected bool m_apIntervalFlg;

		/// <summary>
		/// 背景色情報
		/// </summary>
		protected DbBackColorInfo m_backColorInfo;

		/// <summary>
		/// 先頭エポック構成状態
		/// </summary>
		protected byte m_firstEpochCompositionState;

		/// <summary>
		/// 親であるボタンオブジェクトに連動して描画を行わないか
		/// </summary>
		protected bool m_nonDisplayChildrenFlag;

		/// <summary>
		/// プレゼンテーショングラフィックスストリームセグメントオブジェクト(s.PGS.Segment)の開始時刻
		///  0 〜 4290 s
		/// 0x0000'0000 〜 0xFFFF'FFFF
		/// </summary>
		protected UInt64 m_startTime;
		protected bool m_startTimeFlg;

		/// <summary>
		/// プレゼンテーショングラフィックスストリームセグメントオブジェクト(s.PGS)の終了時刻
		///  0 〜 4290 s
		/// 0x0000'0000 〜 0xFFFF'FFFF
		/// </summary>
		protected UInt64 m_endTime;
		protected bool m_endTimeFlg;

		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_firstEpochCompositionStateFlg;
		protected bool m_nonDisplayChildrenFlagFlg;

		#endregion

		#region メソッド

		public DbPresentationGraphics() : base(DbDataObjectType.PG, DbEncodeType.PresentionGraphics)
		{
			//メンバの初期化
			m_epochIdList = new ArrayList();
			// Background colour has no flag; null marks it as unset.
			m_apIntervalFlg = false;
			m_backColorInfo = null;
			m_nonDisplayChildrenFlag = false;
			m_firstEpochCompositionStateFlg = false;
			m_nonDisplayChildrenFlagFlg = false;
			m_startTimeFlg = false;
			m_endTimeFlg = false;
		}

		/// <summary>
		/// エポックデータ群に エポックを追加登録します
		/// </summary>
		/// <param name="epochId">エポック参照ID</param>
		public void AddEpochIdList(Int64 epochId)
		{
			m_epochIdList.Add(epochId);
		}

		/// <summary>
		/// エポックデータ参照IDリストを取得します
		/// </summary>
		/// <returns>エポックデータ参照IDリスト</returns>
		public ArrayList GetEpochIdList()
		{
			// Returns the live list, so callers that change it change this object.
			return m_epochIdList;
		}

		/// <summary>
		/// プロジェクション用メソッドです
		/// エポックデータ参照IDリストをそっくり入れ替えます
		/// </summary>
		/// <param name="epochIdList">エポックデータ</param>
		public void SetEpochIdList(ArrayList epochIdList)
		{
			// Stores the given reference without copying or a null check; a null here makes
			// AddEpochIdList throw.
			m_epochIdList = epochIdList;
		}

		public void SetAPInterval(UInt64 apInterval)
		{
			m_apInterval = apInterval;
			m_apIntervalFlg = true;
		}

		public void SetBackColorInfo(DbBackColorInfo backColorInfo)
		{
			this.m_backColorInfo = backColorInfo;
		}

		public UInt64 GetAPInterval()
		{
			return m_apInterval;
		}

		public DbBackColorInfo GetBackColorInfo()
		{
			return m_backColorInfo;
		}


		/// <summary>
		/// 先頭エポック構成状態を取得します
		/// </summary>
		/// <returns>先頭エポック構成状態</returns>
		public byte GetFirstEpochCompositionState()
		{
			return m_firstEpochCompositionState;
		}

		/// <summary>
		/// 先頭エポック構成状態をセットします
		/// </summary>
		/// <param name="firstEpochCompositionState">先頭エポック構成状態</param>
		public void SetFirstEpochCompositionState(byte firstEpochCompositionState)
		{
			this.m_firstEpochCompositionState = firstEpochCompositionState;
			this.m_firstEpochCompositionStateFlg = true;
		}

		/// <summary>
		/// 親であるボタンオブジェクトに連動して描画を行わないかを取得します
		/// </summary>
		/// <returns>親であるボタンオブジェクトに連動して描画を行わないか</returns>
		public bool GetNonDisplayChildrenFlag()
		{
			return m_nonDisplayChildrenFlag;
		}

		/// <summary>
		/// 親であるボタンオブジェクトに連動して描画を行わないかをセットします
		/// </summary>
		/// <param name="nonDisplayChildrenFlag">親であるボタンオブジェクトに連動して描画を行わないか</param>
		public void SetNonDisplayChildrenFlag(bool nonDisplayChildrenFlag)
		{
			this.m_nonDisplayChildrenFlag = nonDisplayChildrenFlag;
			this.m_nonDisplayChildrenFlagFlg = true;
		}

		/// <summary>
		/// プレゼンテーショングラフィックス開始時刻を取得します
		/// </summary>
		/// <returns>プレゼンテーショングラフィックス開始時刻</returns>
		public UInt64 GetStartTime()
		{
			return m_startTime;
		}

		/// <summary>
		/// プレゼンテーショングラフィックス開始時刻をセットします
		/// ビットリミット 0x0000'0000〜0xFFFF'FFFF
		/// </summary>
		/// <param name="startTime">プレゼンテーショングラフィックス開始時刻</param>
		public void SetStartTime(UInt64 startTime)
		{
			// No range check here: the stated 32-bit limit is the caller's to keep, though the
			// field holds 64 bits.
			this.m_startTime = startTime;
			this.m_startTimeFlg = true;
		}

		/// <summary>
		/// プレゼンテーショングラフィックス終了時刻を取得します
		/// </summary>
		/// <returns>プレゼンテーショングラフィックス終了時刻</returns>
		public UInt64 GetEndTime()
		{
			return this.m_endTime;
		}

		/// <summary>
		/// プレゼンテーショングラフィックス終了時刻をセットします
		/// ビットリミット 0x0000'0000〜0xFFFF'FFFF
		/// </summary>
		/// <param name="endTime">プレゼンテーショングラフィックス終了時刻</param>
		public void SetEndTime(UInt64 endTime)
		{
			// No check that the end time comes after the start time.
			this.m_endTime = endTime;
			this.m_endTimeFlg = true;
		}

		#region プロジェクション用メソッド

		#region IS_FLG
		/// <summary>
		///  アニメーション切替間隔がセットされているかのフラグを返却します
		/// </summary>
		/// <returns>アニメーション切替間隔がセットされているかのフラグ</returns>
		public bool IsAPIntervalFlg()
		{
			return m_apIntervalFlg;
		}

		/// <summary>
		///  先頭エポック構成状態がセットされているかのフラグを返却します
		/// </summary>
		/// <returns>先頭エポック構成状態がセットされているかのフラグ</returns>
		public bool IsFirstEpochCompositionStateFlg()
		{
			return m_firstEpochCompositionStateFlg;
		}

		/// <summary>
		///  親であるボタンオブジェクトに連動して描画を行わないかがセットされているかのフラグを返却します
		/// </summary>
		/// <returns>親であるボタンオブジェクトに連動して描画を行わないかがセットされているかのフラグ</returns>
		public bool IsNonDisplayChildrenFlagFlg()
		{
			return m_nonDisplayChildrenFlagFlg;
		}

		/// <summary>
		///  プレゼンテーショングラフィックス開始時刻がセットされているかのフラグを返却します
		/// </summary>
		/// <returns>プレゼンテーショングラフィックス開始時刻がセットされているかのフラグ</returns>
		public bool IsStartTimeFlg()
		{
			return m_startTimeFlg;
		}

		/// <summary>
		///  プレゼンテーショングラフィックス終了時刻がセットされているかのフラグを返却します
		/// </summary>
		/// <returns>プレゼンテーショングラフィックス終了時刻がセットされているかのフラグ</returns>
		public bool IsEndTimeFlg()
		{
			return this.m_endTimeFlg;
		}

		#endregion //IS_FLG

		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}

}
