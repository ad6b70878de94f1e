using System.Collections ;
using QuareTor.Common;

namespace QuareTor.Database
{
	/// <summary>
	/// EffectSequenceのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbEffectSequence : DbAssetSubordinate
	{
		//メンバ変数
		protected ArrayList m_windowIdList;		// ウインドウ識別子リスト
		/// <summary>
		/// Both lists start empty, keep order of addition and allow duplicates.
		/// </summary>
		protected ArrayList m_effectIdList;		// 効果識別子リスト

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbEffectSequence() : base(27)
		{
			m_windowIdList = new ArrayList();
			m_effectIdList = new ArrayList();
		}
		#region ウインドウ識別子リスト 設定・取得
		/// <summary>
		/// ウインドウ識別子リスト追加メソッドです。
		/// </summary>
		/// <param name="windowId">ウインドウ識別子</param>
		public void AddWindowIdList(long windowId)
		{
			// Identifiers are stored boxed as long.
			m_windowIdList.Add(windowId);
		}
		/// <summary>
		/// ウインドウ識別子リストGetメソッドです。
		/// </summary>
		/// <returns> ウインドウ識別子リスト</returns>
		public ArrayList GetWindowIdList()
		{
			return m_windowIdList;
		}
		/// <summary>
		/// ウインドウ識別子リストSetメソッドです。
		/// </summary>
		/// <param name="windowIdList">ウインドウ識別子リスト</param>
		public void SetWindowIdList(ArrayList windowIdList)
		{
			// The caller's list replaces the current one by reference; null would break a later
			// add.
			m_windowIdList = windowIdList;
		}
		#endregion
		#region 効果識別子リスト 設定・取得
		/// <summary>
		/// 効果識別子リスト追加メソッドです。
		/// </summary>
		/// <param name="effectId">効果識別子</param>
		public void AddEffectId(long effectId)
		{
			m_effectIdList.Add(effectId);
		}
		/// <summary>
		/// 効果識別子リストGetメソッドです。
		/// </summary>
		/// <returns> 効果識別子リスト</returns>
		public ArrayList GetEffectIdList()
		{
			return m_effectIdList;
		}
		/// <summary>
		/// 効果識別子リストSetメソッドです。
		/// </summary>
		/// <param name="effectIdList">効果識別子リスト</param>
		public void SetEffectIdList(ArrayList effectIdList)
		{
			m_effectIdList = effectIdList;
		}
		#endregion
	}
}
