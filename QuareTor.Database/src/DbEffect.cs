using System.Data.SqlClient ;
using System.Collections ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// EFFECTのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbEffect : DbAssetSubordinate
	{
		//メンバ変数
		protected uint m_effectDuration;				// 効果継続時間(単位:90kHz)
		/// <summary>
		/// The list starts empty in the constructor and keeps its items in order of addition,
		/// duplicates included.
		/// </summary>
		protected ArrayList m_compositionObjectIdList;	// 合成対象オブジェクト識別子、ｺﾝﾎﾟｼﾞｼｮﾝﾌﾞｳｨﾝﾄﾞｳ識別子、
														// 追加識別子、画像識別子リスト
		protected bool m_effectDurationFlg;				// 効果継続時間フラグ
		/// <summary>
		/// This reference has a flag and a clear method, while the background colour info relies on
		/// null alone.
		/// </summary>
		protected long m_palletIdRef;					// デフォルト_パレットテーブル参照
		protected bool m_palletIdRefFlg;				// デフォルト_パレットテーブル参照フラグ
		protected DbBackColorInfo m_backColorInfo;		// 背景色情報

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbEffect() : base(28)
		{
			// Starting with an empty list lets AddCompositionObjectId be used without a prior set.
			m_compositionObjectIdList = new ArrayList();

			m_effectDurationFlg = false;
			m_palletIdRefFlg = false;

			// Null means no background colour information was given.
			m_backColorInfo = null;
		}
		#region    効果継続時間 設定・取得
		/// <summary>
		/// 効果継続時間Setメソッドです。
		/// </summary>
		/// <param name="effectDuration">効果継続時間</param>
		public void SetEffectDuration(uint effectDuration)
		{
			// The duration is unsigned 32-bit; any value, zero included, marks it as set.
			m_effectDuration = effectDuration;
			m_effectDurationFlg = true;
		}
		/// <summary>
		/// 効果継続時間Getメソッドです。
		/// </summary>
		public uint GetEffectDuration()
		{
			return m_effectDuration;
		}
		/// <summary>
		/// 効果継続時間有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsEffectDurationFlg()
		{
			return m_effectDurationFlg;
		}
		#endregion
		#region 合成対象オブジェクト識別子設定
		/// <summary>
		/// 合成対象オブジェクト識別子Setメソッドです。
		/// </summary>
		/// <param name="compositionObjectId">合成対象オブジェクト識別子値</param>
		public void AddCompositionObjectId(long compositionObjectId)
		{
			// Items are stored boxed as long, so readers must unbox them as long.
			m_compositionObjectIdList.Add(compositionObjectId);
		}
		/// <summary>
		/// 合成対象オブジェクト識別子Getメソッドです。
		/// </summary>
		/// <returns>合成対象オブジェクト識別子</returns>
		public ArrayList GetCompositionObjectIdList()
		{
			return m_compositionObjectIdList;
		}
		#endregion
		#region 合成対象オブジェクト識別子リスト
		/// <summary>
		/// 合成対象オブジェクト識別子リストSetメソッドです。
		/// </summary>
		/// <param name="compositionObjectIdList">合成対象オブジェクト識別子リスト</param>
		public void SetCompositionObjectIdList(ArrayList compositionObjectIdList)
		{
			// The caller's list is kept by reference, and null would break a later
			// AddCompositionObjectId.
			m_compositionObjectIdList = compositionObjectIdList;
		}
		#endregion
		#region デフォルト_パレットテーブル参照 設定・取得
		/// <summary>
		/// デフォルト_パレットテーブル参照Setメソッドです。
		/// </summary>
		/// <param name="palletIdRef">デフォルト_パレットテーブル参照</param>
		public void SetPalletIdRef(long palletIdRef)
		{
			m_palletIdRef = palletIdRef;
			m_palletIdRefFlg = true;
		}
		/// <summary>
		/// デフォルト_パレットテーブル参照Getメソッドです。
		/// </summary>
		public long GetPalletIdRef()
		{
			return m_palletIdRef;
		}
		/// <summary>
		/// デフォルト_パレットテーブル参照有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsPalletIdRefFlg()
		{
			return m_palletIdRefFlg;
		}
		#endregion

		/// <summary>
		/// 背景色情報設定メソッドです。
		/// </summary>
		public void SetBackColorInfo(DbBackColorInfo backColorInfo)
		{
			m_backColorInfo = backColorInfo;
		}

		/// <summary>
		/// 背景色情報取得メソッドです。
		/// </summary>
		/// <returns>背景色情報</returns>
		public DbBackColorInfo GetBackColorInfo()
		{
			return m_backColorInfo;
		}

		#region ClearDateメソッド
		/// <summary>
		/// ClearDateメソッドです。
		/// </summary>
		/// <remarks>
		/// 各クラスのフィールド値をクリアするために使用します。
		/// </remarks>
		public void ClearPalletIdRef()
		{
			// Clearing returns the reference and its flag to the unset state of a new effect.
			m_palletIdRef				= 0;
			m_palletIdRefFlg			= false;
		}
		#endregion
	}
}
