using System;

namespace QuareTor.Database
{
	/// <summary>
	/// DbDialogRegionクラス
	/// </summary>
	public class DbDialogRegion : DbAssetSubordinate
	{
		#region メンバ
	
		/// <summary>
		/// 連続表示フラグ
		/// </summary>
		protected bool m_continuousPresentFlag;
		
		/// <summary>
		/// 領域スタイル識別参照子
		/// </summary>
		protected Int64 m_regionStyleIdRef;
		
		/// <summary>
		/// 領域字幕識別参照子
		/// </summary>
		protected Int64 m_regionSubtitleIdRef;

		/// <summary>
		/// フォーム表示フラグ
		/// </summary>
		protected bool m_forcedOnFlag;
		
		/// <summary>
		/// フィールドフラグ
		/// </summary>
		protected bool m_forcedOnFlagFlg;
		protected bool m_continuousPresentFlagFlg;
		protected bool m_regionStyleIdRefFlg;
		protected bool m_regionSubtitleIdRefFlg;

		#endregion

		#region メソッド

		/// <summary>
		/// Both bools start false, so the set-flags are needed to tell an explicit false from
		/// unset.
		/// </summary>
		public DbDialogRegion() : base((byte)DbDataObjectType.DIALOG_REGION)
		{
			//メンバの初期化
			m_continuousPresentFlagFlg = false;
		    m_regionStyleIdRefFlg = false;
		    m_regionSubtitleIdRefFlg = false;
			m_forcedOnFlag = false;
			m_forcedOnFlagFlg = false;
		}

		/// <summary>
		/// 連続表示フラグを取得します
		/// </summary>
		/// <returns>連続表示フラグ</returns>
		public bool GetContinuousPresentFlag()
		{
			return this.m_continuousPresentFlag;
		}

		/// <summary>
		/// 連続表示フラグをセットします
		/// </summary>
		/// <param name="continuousPresentFlag">連続表示フラグ</param>
		public void SetContinuousPresentFlag(bool continuousPresentFlag)
		{
			// Marks the flag set even when the value is false.
			this.m_continuousPresentFlag = continuousPresentFlag;
			this.m_continuousPresentFlagFlg = true;
		}

		/// <summary>
		/// 領域スタイル識別参照子を取得します
		/// </summary>
		/// <returns>領域スタイル識別参照子</returns>
		public Int64 GetRegionStyleIdRef()
		{
			return this.m_regionStyleIdRef;
		}

		/// <summary>
		/// 領域スタイル識別参照子をセットします
		/// </summary>
		/// <param name="regionStyleIdRef">領域スタイル識別参照子</param>
		public void SetRegionStyleIdRef(Int64 regionStyleIdRef)
		{
			// Holds a reference ID as given; nothing here checks it.
			this.m_regionStyleIdRef = regionStyleIdRef;
			this.m_regionStyleIdRefFlg = true;
		}

		/// <summary>
		/// 領域字幕識別参照子を取得します
		/// </summary>
		/// <returns>領域字幕識別参照子</returns>
		public Int64 GetRegionSubtitleIdRef()
		{
			return this.m_regionSubtitleIdRef;
		}

		/// <summary>
		/// 領域字幕識別参照子をセットします
		/// </summary>
		/// <param name="regionSubtitleIdRef">領域字幕識別参照子</param>
		public void SetRegionSubtitleIdRef(Int64 regionSubtitleIdRef)
		{
			// Holds a reference ID as given; nothing here checks it.
			this.m_regionSubtitleIdRef = regionSubtitleIdRef;
			this.m_regionSubtitleIdRefFlg = true;
		}

		/// <summary>
		/// フォーム表示フラグをセットします
		/// </summary>
		/// <param name="forcedOnFlag">フォーム表示フラグ</param>
		public void SetForcedOnFlag(bool forcedOnFlag)
		{
			// Marks the flag set even when the value is false.
			this.m_forcedOnFlag = forcedOnFlag;
			this.m_forcedOnFlagFlg = true;
		}

		/// <summary>
		/// フォーム表示フラグを取得します
		/// </summary>
		/// <returns>フォーム表示フラグ</returns>
		public bool GetForcedOnFlag()
		{
			return this.m_forcedOnFlag;
		}

		#region プロジェクション用メソッド

		/// <summary>
		/// フォーム表示フラグがセットされているかのフラグを取得
		/// </summary>
		/// <returns>フォーム表示フラグがセットされているかのフラグ</returns>
		public bool IsForcedOnFlagFlg()
		{
			return this.m_forcedOnFlagFlg;
		}

		/// <summary>
		/// 連続表示フラグがセットされているかのフラグを取得
		/// </summary>
		/// <returns>連続表示フラグがセットされているかのフラグ</returns>
		public bool IsContinuousPresentFlagFlg()
		{
			return this.m_continuousPresentFlagFlg;
		}

		/// <summary>
		/// 領域スタイル識別参照子がセットされているかのフラグを取得
		/// </summary>
		/// <returns>領域スタイル識別参照子がセットされているかのフラグ</returns>
		public bool IsRegionStyleIdRefFlg()
		{
			return this.m_regionStyleIdRefFlg;
		}

		/// <summary>
		/// 領域字幕識別参照子がセットされているかのフラグを取得
		/// </summary>
		/// <returns>領域字幕識別参照子がセットされているかのフラグ</returns>
		public bool IsRegionSubtitleIdRefFlg()
		{
			return this.m_regionSubtitleIdRefFlg;
		}



		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}
}
