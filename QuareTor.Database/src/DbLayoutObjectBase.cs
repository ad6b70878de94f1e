namespace QuareTor.Database
{
    using System.Security.Cryptography;


	/// <summary>
	/// LayoutObject 基底クラス
    /// FastFormat レイアウトに対応するクラスの共通部分を定義する。
    /// </summary>
    public abstract class DbLayoutObjectBase
	{
		protected bool m_isUpdate;                      // 更新/生成フラグ
		protected bool m_isUpdateFlg;                   // 更新/生成フラグ指定有無
		/// <summary>
		///     コンストラクタ
		/// </summary>
		public DbLayoutObjectBase()
		{
			m_isUpdateFlg = false;                           // 更新/生成フラグ指定有無
		}
		/// <summary>
		///     更新/生成フラグ 設定処理
		/// </summary>
		/// <remarks>
		///     更新/生成フラグを設定する
		/// </remarks>
		/// <param name="isUpdate"></param>
		public void SetIsUpdate(bool isUpdate)
		{
			m_isUpdate = isUpdate;
			m_isUpdateFlg = true;
		}
		/// <summary>
		///     更新/生成フラグ 参照処理
		/// </summary>
		/// <remarks>
		///     更新/生成フラグを参照する
		/// </remarks>
		/// <returns></returns>
		public bool GetIsUpdate()
		{
			return m_isUpdate;
		}
		/// <summary>
		///     更新/生成フラグ指定有無 判定処理
		/// </summary>
		/// <remarks>
		///     更新/生成フラグ指定有無を判定する
		/// </remarks>
		/// <returns></returns>
		public bool IsIsUpdateFlg()
		{
			return m_isUpdateFlg;
		}
	}
}
