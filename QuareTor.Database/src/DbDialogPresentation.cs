using System;
using System.Collections;

namespace QuareTor.Database
{
	/// <summary>
	/// データベースオブジェクトクラスです
	/// </summary>
	public class DbDialogPresentation : DbAssetSubordinate
	{
		#region メンバ
		
		/// <summary>
		/// テキスト表示開始時刻
		/// </summary>
		protected UInt64 m_startPts;
		/// <summary>
		/// The flags let a 0 time be stored and still be told apart from a time never set.
		/// </summary>
		protected bool m_startPtsFlg;
		
		/// <summary>
		/// テキスト表示停止時刻
		/// </summary>
		protected UInt64 m_endPts;
		protected bool m_endPtsFlg;
		
		/// <summary>
		/// パレット更新フラグ
		/// </summary>
		protected byte m_paletteUpdateFlag;
		protected bool m_paletteUpdateFlagFlg;
		
		/// <summary>
		/// パレット参照ID
		/// </summary>
		protected Int64 m_paletteIdRef;
		protected bool m_paletteIdRefFlg;
		
		/// <summary>
		/// テキスト表示領域リスト
		/// </summary>
		protected ArrayList m_dialogRegionIdList;

		/// <summary>
		/// 背景色情報
		/// </summary>
		protected DbBackColorInfo m_backColorInfo;

		#endregion

		#region メソッド

		/// <summary>
		/// The region list starts empty, never null; background colour starts null and has no flag.
		/// </summary>
		public DbDialogPresentation() : base((byte)DbDataObjectType.DIALOG_PRESENTATION)
		{
			//メンバの初期化
			m_dialogRegionIdList = new ArrayList();
			m_startPtsFlg = false;
			m_endPtsFlg = false;
			m_paletteUpdateFlagFlg = false;
			m_paletteIdRefFlg = false;
            m_backColorInfo = null;
		}

		/// <summary>
		/// テキスト表示開始時刻を取得します
		/// </summary>
		/// <returns>テキスト表示開始時刻</returns>
		public UInt64 GetStartPts()
		{
			return m_startPts;
		}

		/// <summary>
		/// テキスト表示開始時刻をセットします
		/// </summary>
		/// <param name="startPts">テキスト表示開始時刻</param>
		public void SetStartPts(UInt64 startPts)
		{
			// Stored as given, with no check against the end time.
			m_startPts = startPts;
			m_startPtsFlg = true;
		}

		/// <summary>
		/// テキスト表示停止時刻を取得します
		/// </summary>
		/// <returns>テキスト表示停止時刻</returns>
		public UInt64 GetEndPts()
		{
			return m_endPts;
		}

		/// <summary>
		/// テキスト表示停止時刻をセットします
		/// </summary>
		/// <param name="endPts">テキスト表示停止時刻</param>
		public void SetEndPts(UInt64 endPts)
		{
			// No check that the end time comes after the start time.
			m_endPts = endPts;
			m_endPtsFlg = true;
		}

		/// <summary>
		/// パレット更新フラグを取得します
		/// </summary>
		/// <returns>パレット更新フラグ</returns>
		public byte GetPaletteUpdateFlag()
		{
			return m_paletteUpdateFlag;
		}

		/// <summary>
		/// パレット更新フラグをセットします
		/// </summary>
		/// <param name="paletteUpdateFlag">パレット更新フラグ</param>
		public void SetPaletteUpdateFlag(byte paletteUpdateFlag)
		{
			// Stored as a raw byte; no range check.
			m_paletteUpdateFlag = paletteUpdateFlag;
			m_paletteUpdateFlagFlg = true;
		}

		/// <summary>
		/// パレット参照ID
		/// </summary>
		/// <returns>パレット参照ID</returns>
		public Int64 GetPaletteIdRef()
		{
			return m_paletteIdRef;
		}
		/// <summary>
		/// パレット参照IDをセットします
		/// </summary>
		/// <param name="paletteId">パレット参照ID</param>
		public void SetPaletteIdRef(Int64 paletteId)
		{
			m_paletteIdRef = paletteId;
			m_paletteIdRefFlg = true;
		}
		/// <summary>
		/// パレット参照IDをクリアします (ProjectMngCore.SetTextSTDialogPresentation がパレットなしのときに使う)
		/// </summary>
		public void ResetPaletteIdRef()
		{
			m_paletteIdRef = 0;
			m_paletteIdRefFlg = false;
		}

		/// <summary>
		/// テキスト表示領域リストにテキスト表示Dialog Regionを追加します
		/// </summary>
		/// <param name="dialogRegionId">テキスト表示Dialog Region</param>
		public void AddDialogRegionId(Int64 dialogRegionId)
		{
			// Appends in call order, with no duplicate check.
			m_dialogRegionIdList.Add(dialogRegionId);
		}

		/// <summary>
		/// テキスト表示領域リストを取得します
		/// </summary>
		/// <returns>テキスト表示領域リスト</returns>
		public ArrayList GetDialogRegionIdList()
		{
			// Returns the live list, so callers that change it change this object.
			return m_dialogRegionIdList;
		}

		/// <summary>
		/// テキスト表示領域リストをセットします
		/// </summary>
		/// <param name="dialogRegionIdList">テキスト表示領域リスト</param>
		public void SetDialogRegionIdList(ArrayList dialogRegionIdList)
		{
			// Stores the reference without copying; a null here makes AddDialogRegionId throw.
			m_dialogRegionIdList = dialogRegionIdList;
		}
		/// <summary>
		/// 背景色情報をセットします
		/// </summary>
		/// <param name="backColorInfo">背景色情報</param>
		public void SetBackColorInfo(DbBackColorInfo backColorInfo)
		{
			// Null means no background colour; there is no separate flag.
			this.m_backColorInfo = backColorInfo;
		}

		/// <summary>
		/// 背景色情報を取得します
		/// </summary>
		/// <returns>背景色情報</returns>
		public DbBackColorInfo GetBackColorInfo()
		{
			return this.m_backColorInfo;
		}

		#region プロジェクション用メソッド

		/// <summary>
		/// テキスト表示開始時刻がセットされているかのフラグを取得
		/// </summary>
		/// <returns>テキスト表示開始時刻がセットされているかのフラグ</returns>
		public bool IsStartPtsFlg()
		{
			return m_startPtsFlg;
		}
		
		/// <summary>
		/// テキスト表示停止時刻がセットされているかのフラグを取得
		/// </summary>
		/// <returns>テキスト表示停止時刻がセットされているかのフラグ</returns>
		public bool IsEndPtsFlg()
		{
			return m_endPtsFlg;
		}

		/// <summary>
		/// パレット更新フラグがセットされているかのフラグを取得
		/// </summary>
		/// <returns>パレット更新フラグがセットされているかのフラグ</returns>
		public bool IsPaletteUpdateFlagFlg()
		{
			return m_paletteUpdateFlagFlg;
		}

		/// <summary>
		/// パレット参照IDがセットされているかのフラグを取得
		/// </summary>
		/// <returns>パレット参照IDがセットされているかのフラグ</returns>
		public bool IsPaletteIdRefFlg()
		{
			return m_paletteIdRefFlg;
		}

		#endregion //プロジェクション用メソッド

		#endregion //メソッド
	}
}
