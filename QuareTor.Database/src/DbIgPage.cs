using System.Data.SqlClient ;
using System.Collections ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// IG_Pageのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbIgPage : DbAssetSubordinate
	{
		//メンバ変数
		protected byte m_pageId;							// 選択ボタンページ識別子
		protected byte m_pageVersionNumber;					// 選択ボタンページバージョン番号
		protected long m_uoMaskTableId;						// UOマスクテーブル識別子
		protected long m_inEffectIdRef;						// パレット同期IN_効果ページ参照("ID値"&"GET"を持つ)
		protected long m_outEffectIdRef;					// パレット同期OUT_効果ページ参照("ID値"&"GET"を持つ)
		protected byte m_animationFrameRateCode;			// アニメーションフレームレートコード
		protected long m_defaultSelectedButtonIdRef;		// デフォルト_選択_ボタン参照
		protected int m_defaultActivatedButtonState;		// デフォルト_起動対象_ボタン状態
		protected long m_defaultActivatedButtonIdRef;		// デフォルト_起動対象_ボタン参照
		protected long m_palletIdRef;						// デフォルト_パレットテーブル参照
		protected ArrayList m_bogIdList;					// BOG識別子リスト
		protected DbBackColorInfo m_backColorInfo;			// 背景色情報

		/// <summary>
		/// Each flag records whether its value was set, because a reference or identifier left at
		/// its default of zero is indistinguishable from one set to zero.
		/// </summary>
		protected bool m_pageIdFlg;							// 選択ボタンページ識別子フラグ
		protected bool m_pageVersionNumberFlg;				// 選択ボタンページバージョン番号フラグ
		protected bool m_uoMaskTableIdFlg;					// UOマスクテーブル識別子フラグ
		protected bool m_inEffectIdRefFlg;					// パレット同期IN_効果ページ参照("ID値"&"GET"を持つ)フラグ
		protected bool m_outEffectIdRefFlg;					// パレット同期OUT_効果ページ参照("ID値"&"GET"を持つ)フラグ
		protected bool m_animationFrameRateCodeFlg;			// アニメーションフレームレートコードフラグ
		protected bool m_defaultSelectedButtonIdRefFlg;		// デフォルト_選択_ボタン参照フラグ
		protected bool m_defaultActivatedButtonStateFlg;	// デフォルト_起動対象_ボタン状態フラグ
		protected bool m_defaultActivatedButtonIdRefFlg;	// デフォルト_起動対象_ボタン参照フラグ
		protected bool m_palletIdRefFlg;					// デフォルト_パレットテーブル参照フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbIgPage() : base(21)
		{
			// The list starts empty rather than null, so AddBOGId can be called at once.
			m_bogIdList = new ArrayList();		// BOG識別子リスト

			m_pageIdFlg						= false;
			m_pageVersionNumberFlg			= false;
			m_uoMaskTableIdFlg				= false;
			m_inEffectIdRefFlg				= false;
			m_outEffectIdRefFlg				= false;
			m_animationFrameRateCodeFlg		= false;
			m_defaultSelectedButtonIdRefFlg	= false;
			m_defaultActivatedButtonStateFlg= false;
			m_defaultActivatedButtonIdRefFlg= false;
			m_palletIdRefFlg				= false;

			// A null here means no background colour was given, and callers must check for it
			// before use.
			m_backColorInfo = null;
		}

		#region    ページ識別子 設定・取得
		/// <summary>
		/// 選択ボタンページ識別子Getメソッドです。
		/// </summary>
		public byte GetPageId()
		{
			return m_pageId;
		}
		/// <summary>
		/// 選択ボタンページ識別子Setメソッドです。
		/// </summary>
		/// <param name="pageId">選択ボタンページId</param>
		public void SetPageId(byte pageId)
		{
			// Any byte, zero included, counts as set once this runs.
			m_pageId = pageId;
			m_pageIdFlg = true;
		}
		/// <summary>
		/// 選択ボタンページ識別子有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsPageIdFlg()
		{
			return m_pageIdFlg;
		}
		#endregion
		#region バージョン番号 設定・取得
		/// <summary>
		/// 選択ボタンページバージョン番号Setメソッドです。
		/// </summary>
		/// <param name="pageVersionNumber">選択ボタンページバージョン番号</param>
		public void SetPageVersionNumber(byte pageVersionNumber)
		{
			m_pageVersionNumber = pageVersionNumber;
			m_pageVersionNumberFlg = true;
		}
		/// <summary>
		/// 選択ボタンページバージョン番号Getメソッドです。
		/// </summary>
		public byte GetPageVersionNumber()
		{
			return m_pageVersionNumber;
		}
		/// <summary>
		/// 選択ボタンページバージョン番号有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsPageVersionNumberFlg()
		{
			return m_pageVersionNumberFlg;
		}
		#endregion
		#region UOマスクテーブル識別子
		/// <summary>
		/// UOマスクテーブル識別子Getメソッドです。
		/// </summary>
		public long GetUoMaskTableId()
		{
			return m_uoMaskTableId;
		}
		/// <summary>
		/// UOマスクテーブル識別子Setメソッドです。
		/// </summary>
		/// <param name="uoMaskTableId">UOマスクテーブル識別子</param>
		public void SetUoMaskTableId(long uoMaskTableId)
		{
			m_uoMaskTableId = uoMaskTableId;
			m_uoMaskTableIdFlg = true;
		}
		/// <summary>
		/// UOマスクテーブル識別子有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsUoMaskTableIdFlg()
		{
			return m_uoMaskTableIdFlg;
		}
		#endregion
		#region 効果着開始 設定・取得
		/// <summary>
		/// パレット同期IN_効果ページ参照("ID値"&"GET"を持つ)Setメソッドです。
		/// </summary>
		/// <param name="inEffectIdRef">効果着開始</param>
		public void SetInEffectIdRef(long inEffectIdRef)
		{
			// The reference and its flag are always set together, so the flag can be trusted to
			// mean the value came from a caller.
			m_inEffectIdRef = inEffectIdRef;
			m_inEffectIdRefFlg = true;
		}
		/// <summary>
		/// パレット同期IN_効果ページ参照("ID値"&"GET"を持つ)Getメソッドです。
		/// </summary>
		public long GetInEffectIdRef()
		{
			return m_inEffectIdRef;
		}
		/// <summary>
		/// パレット同期IN_効果ページ参照("ID値"&"GET"を持つ)有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsInEffectIdRefFlg()
		{
			return m_inEffectIdRefFlg;
		}
		#endregion
		#region 効果着開始 設定・取得
		/// <summary>
		/// パレット同期OUT_効果ページ参照("ID値"&"GET"を持つ)Setメソッドです。
		/// </summary>
		/// <param name="outEffectIdRef">効果着開始</param>
		public void SetOutEffectIdRef(long outEffectIdRef)
		{
			m_outEffectIdRef = outEffectIdRef;
			m_outEffectIdRefFlg = true;
		}
		/// <summary>
		/// パレット同期OUT_効果ページ参照("ID値"&"GET"を持つ)Getメソッドです。
		/// </summary>
		public long GetOutEffectIdRef()
		{
			return m_outEffectIdRef;
		}
		/// <summary>
		/// パレット同期OUT_効果ページ参照("ID値"&"GET"を持つ)有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsOutEffectIdRefFlg()
		{
			return m_outEffectIdRefFlg;
		}
		#endregion
		#region アニメーションフレームレートコード
		/// <summary>
		/// アニメーションフレームレートコードSetメソッドです。
		/// </summary>
		/// <param name="animationFrameRateCode">アニメーションフレームレートコード</param>
		public void SetAnimationFrameRateCode(byte animationFrameRateCode)
		{
			m_animationFrameRateCode = animationFrameRateCode;
			m_animationFrameRateCodeFlg = true;
		}
		/// <summary>
		/// アニメーションフレームレートコードGetメソッドです。
		/// </summary>
		public byte GetAnimationFrameRateCode()
		{
			return m_animationFrameRateCode;
		}
		/// <summary>
		/// アニメーションフレームレートコード有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsAnimationFrameRateCodeFlg()
		{
			return m_animationFrameRateCodeFlg;
		}
		#endregion
		#region デフォルト_選択_ボタン参照 設定・取得
		/// <summary>
		/// デフォルト_選択_ボタン参照Setメソッドです。
		/// </summary>
		/// <param name="defaultSelectedButtonIdRef">デフォルト_選択_ボタン参照</param>
		public void SetDefaultSelectedButtonIdRef(long defaultSelectedButtonIdRef)
		{
			// The three default references in this class can be cleared again, unlike the page
			// identifier and version number.
			m_defaultSelectedButtonIdRef = defaultSelectedButtonIdRef;
			m_defaultSelectedButtonIdRefFlg = true;
		}
		/// <summary>
		/// デフォルト_選択_ボタン参照Getメソッドです。
		/// </summary>
		public long GetDefaultSelectedButtonIdRef()
		{
			return m_defaultSelectedButtonIdRef;
		}
		/// <summary>
		/// デフォルト_選択_ボタン参照有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsDefaultSelectedButtonIdRefFlg()
		{
			return m_defaultSelectedButtonIdRefFlg;
		}
		#endregion
		#region デフォルト_起動対象ボタン状態
		/// <summary>
		/// デフォルト_起動対象ボタン状態Setメソッドです。
		/// </summary>
		/// <param name="defaultActivatedButtonState">デフォルト_起動対象ボタン状態</param>
		public void SetDefaultActivatedButtonState(int defaultActivatedButtonState)
		{
			m_defaultActivatedButtonState = defaultActivatedButtonState;
			m_defaultActivatedButtonStateFlg = true;
		}
		/// <summary>
		/// デフォルト_起動対象ボタン状態Getメソッドです。
		/// </summary>
		public int GetDefaultActivatedButtonState()
		{
			return m_defaultActivatedButtonState;
		}
		/// <summary>
		/// デフォルト_起動対象ボタン状態有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsDefaultActivatedButtonStateFlg()
		{
			return m_defaultActivatedButtonStateFlg;
		}
		#endregion
		#region デフォルト_起動対象_ボタン参照
		/// <summary>
		/// デフォルト_起動対象_ボタン参照Setメソッドです。
		/// </summary>
		/// <param name="defaultActivatedButtonIdRef">デフォルト_起動対象_ボタン参照</param>
		public void SetDefaultActivatedButtonIdRef(long defaultActivatedButtonIdRef)
		{
			m_defaultActivatedButtonIdRef = defaultActivatedButtonIdRef;
			m_defaultActivatedButtonIdRefFlg = true;
		}
		/// <summary>
		/// デフォルト_起動対象_ボタン参照Getメソッドです。
		/// </summary>
		public long GetDefaultActivatedButtonIdRef()
		{
			return m_defaultActivatedButtonIdRef;
		}
		/// <summary>
		/// デフォルト_起動対象_ボタン参照有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsDefaultActivatedButtonIdRefFlg()
		{
			return m_defaultActivatedButtonIdRefFlg;
		}
		#endregion
		#region デフォルト_パレットテーブル参照

		/// <summary>
		/// デフォルト_パレットテーブル参照Set
		/// </summary>
		public void SetPalletIdRef(long palletIdRef)
		{
			m_palletIdRef = palletIdRef;
			m_palletIdRefFlg = true;
		}

		/// <summary>
		/// デフォルト_パレットテーブル参照Get
		/// </summary>
		public long GetPalletIdRef()
		{
			return m_palletIdRef;
		}

		/// <summary>
		/// デフォルト_パレットテーブル参照有効フラグチェック
		/// </summary>
		public bool IsPalletIdRefFlg()
		{
			return m_palletIdRefFlg;
		}

		#endregion
		#region BOG識別子
		//--------------------------
		// Set/Get
		//--------------------------
		/// <summary>
		/// BOG識別子リスト追加メソッドです。
		/// </summary>
		/// <param name="bogId">BOG識別子</param>
		public void AddBOGId(long bogId)
		{
			// Duplicates are kept and order of addition is preserved, since the list is only
			// appended to.
			m_bogIdList.Add(bogId);
		}
		/// <summary>
		/// BOG識別子リストGetメソッドです。
		/// </summary>
		/// <returns> BOG識別子リスト</returns>
		public ArrayList GetBOGIdList()
		{
			// The live list is returned, not a copy, so changes by the caller show up in this
			// page.
			return m_bogIdList;
		}
		#endregion
		#region BOG識別子リスト
		/// <summary>
		/// BOG識別子リストSetメソッドです。
		/// </summary>
		/// <param name="bogIdList">BOG識別子リスト</param>
		public void SetBogIdList(ArrayList bogIdList)
		{
			// This replaces the list wholesale; passing null leaves a null list that AddBOGId
			// would then fail on.
			m_bogIdList = bogIdList;
		}
		#endregion
		//--------------------------
		// 背景色情報
		//--------------------------
		#region 背景色情報設定
		/// <summary>
		/// 背景色情報Setメソッドです。
		/// </summary>
		/// <param name="backColorInfo">背景色情報</param>
		public void SetBackColorInfo(DbBackColorInfo backColorInfo)
		{
			// There is no flag for this value; null is the only sign that it is absent.
			m_backColorInfo = backColorInfo;
		}
		#endregion
		#region 背景色情報取得
		/// <summary>
		/// 背景色情報Getメソッドです。
		/// </summary>
		/// <returns> 背景色情報</returns>
		public DbBackColorInfo GetBackColorInfo()
		{
			return m_backColorInfo;
		}
		#endregion

		#region ClearDateメソッド
		/// <summary>
		/// ClearDateメソッドです。
		/// </summary>
		/// <remarks>
		/// 各クラスのフィールド値をクリアするために使用します。
		/// </remarks>
		public void ClearDefaultSelectedButtonIdRef()
		{
			// Clearing resets the value to zero and lowers the flag, returning the reference to
			// the same state as a fresh page.
			m_defaultSelectedButtonIdRef	= 0;
			m_defaultSelectedButtonIdRefFlg	= false;
		}
		/// <summary>
		/// Same reset as above, for the default activated button reference.
		/// </summary>
		public void ClearDefaultActivatedButtonIdRef()
		{
			m_defaultActivatedButtonIdRef	= 0;
			m_defaultActivatedButtonIdRefFlg= false;
		}
		/// <summary>
		/// Same reset as above, for the default palette reference.
		/// </summary>
		public void ClearPalletIdRef()
		{
			m_palletIdRef				= 0;
			m_palletIdRefFlg			= false;
		}
		#endregion
	}
}
