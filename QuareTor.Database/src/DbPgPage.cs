using System.Data.SqlClient ;
using QuareTor.Common;
using QuareTor.Library;
using QuareTor.Resource;

namespace QuareTor.Database
{
	/// <summary>
	/// PG_Pageのコンテキスト情報部論理表現のクラスです。
	/// </summary>
	public class DbPgPage : DbAssetSubordinate
	{
		//メンバ変数
		protected ulong m_startTime; // グラフィックスコントロール部 開始時刻
		/// <summary>
		/// The flag, not the value, tells whether a time was set, since an unset time reads as zero
		/// just like a real zero time.
		/// </summary>
		protected ulong m_endTime;   // グラフィックスコントロール部 終了時刻
		protected bool m_startTimeFlg;	// グラフィックスコントロール部 開始時刻フラグ
		protected bool m_endTimeFlg;	// グラフィックスコントロール部 終了時刻フラグ

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DbPgPage() : base(22)
		{
			// Both times start as unset; only SetStartTime and SetEndTime raise these flags, and
			// nothing in this class lowers them again.
			m_startTimeFlg = false;
			m_endTimeFlg = false;
		}

		#region Start時間 設定・取得
		/// <summary>
		/// PG_PageのStart時間Getメソッドです。
		/// </summary>
		/// <returns> Start時間</returns>
		public ulong GetStartTime()
		{
			return m_startTime;
		}
		/// <summary>
		/// PG_PageのStart時間Setメソッドです。
		/// </summary>
		/// <param name="startTime">スタート時間</param>
		public void SetStartTime(ulong startTime)
		{
			// Setting any value, zero included, marks the start time as present.
			m_startTime = startTime;
			m_startTimeFlg = true;
		}
		/// <summary>
		/// PG_PageのStart時間有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsStartTimeFlg()
		{
			return m_startTimeFlg;
		}
		#endregion
		#region End時間 設定・取得
		/// <summary>
		/// PG_PageのEnd時間Getメソッドです。
		/// </summary>
		/// <returns> End時間</returns>
		public ulong GetEndTime()
		{
			return m_endTime;
		}
		/// <summary>
		/// PG_PageのEnd時間Setメソッドです。
		/// </summary>
		/// <param name="endTime">End時間</param>
		public void SetEndTime(ulong endTime)
		{
			// Setting any value, zero included, marks the end time as present, with no check
			// against the start time.
			m_endTime = endTime;
			m_endTimeFlg = true;
		}
		/// <summary>
		/// PG_PageのEnd時間有効フラグチェックメソッドです。
		/// </summary>
		/// <returns> true : 有効,false : 無効</returns>
		public bool IsEndTimeFlg()
		{
			return m_endTimeFlg;
		}
		#endregion
	}
}
