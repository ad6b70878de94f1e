using System.Collections ;
using QuareTor.Common;

namespace QuareTor.Database
{
	/// <summary>
	/// BOGのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbBog : DbAssetSubordinate
	{
		//メンバ変数
		protected long m_defaultValidButtonIdRef;		// デフォルト_有効_ボタン参照
		/// <summary>
		/// The list starts empty, keeps insertion order and allows duplicates.
		/// </summary>
		protected ArrayList m_buttonIdList;				// ボタン識別子リスト
		protected bool m_defaultValidButtonIdRefFlg;	// デフォルト_有効_ボタン参照フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbBog() : base(23)
		{
			m_buttonIdList = new ArrayList();
			m_defaultValidButtonIdRefFlg = false;
		}
		#region デフォルト_有効_ボタン参照 設定・取得
		/// <summary>
		/// デフォルト_有効_ボタン参照Setメソッドです。
		/// </summary>
		/// <param name="defaultValidButtonIdRef">デフォルト_有効_ボタン参照</param>
		public void SetDefaultValidButtonIdRef(long defaultValidButtonIdRef)
		{
			// Any value, zero included, marks the default reference as set.
			m_defaultValidButtonIdRef = defaultValidButtonIdRef;
			m_defaultValidButtonIdRefFlg = true;
		}
		/// <summary>
		/// デフォルト_有効_ボタン参照Getメソッドです。
		/// </summary>
		public long GetDefaultValidButtonIdRef()
		{
			return m_defaultValidButtonIdRef;
		}
		/// <summary>
		/// デフォルト_有効_ボタン参照有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsDefaultValidButtonIdRefFlg()
		{
			return m_defaultValidButtonIdRefFlg;
		}
		#endregion
		#region ボタン識別子リスト 設定・取得
		/// <summary>
		/// ボタン識別子リスト追加メソッドです。
		/// </summary>
		/// <param name="buttonId">ボタン識別子</param>
		public void AddButtonIdList(long buttonId)
		{
			m_buttonIdList.Add(buttonId);
		}
		/// <summary>
		/// ボタン識別子リストGetメソッドです。
		/// </summary>
		/// <returns> ボタン識別子リスト</returns>
		public ArrayList GetButtonIdList()
		{
			// The live list is returned, so caller edits change this button group.
			return m_buttonIdList;
		}
		/// <summary>
		/// ボタン識別子リストSetメソッドです。
		/// </summary>
		/// <param name="buttonIdList">ボタン識別子リスト</param>
		public void SetButtonIdList(ArrayList buttonIdList)
		{
			m_buttonIdList = buttonIdList;
		}
		#endregion

		#region ClearDateメソッド
		/// <summary>
		/// デフォルト_有効_ボタン参照をクリアします。
		/// </summary>
		public void ClearDefaultValidButtonIdRef()
		{
			// Clearing returns the reference to the unset state of a new button group.
			m_defaultValidButtonIdRef		= 0;
			m_defaultValidButtonIdRefFlg	= false;
		}
		#endregion
	}
}
