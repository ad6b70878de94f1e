using System.Data.SqlClient ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// Windowのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbWindow : DbAssetSubordinate
	{
		//メンバ変数
		private DbAWindow	m_aWindow; // ウインドウ

		/// <summary>
		/// コンストラクタ
		/// </summary>

		public DbWindow() : base(29)
		{
			// Null means no window has been attached, and callers must check before use.
			m_aWindow = null;
		}
		/// <summary>
		/// WindowのDbAWindowSetメソッドです。
		/// </summary>
		/// <param name="aWindow">DbAWindow</param>
		public void SetAWindow(DbAWindow aWindow)
		{
			// The object is kept by reference, so later changes to it show up here.
			this.m_aWindow = aWindow;
		}
		/// <summary>
		/// WindowのDbAWindowGetメソッドです。
		/// </summary>
		/// <returns>DbAWindow</returns>
		public DbAWindow GetAWindow()
		{
			return this.m_aWindow;
		}
	}
}
