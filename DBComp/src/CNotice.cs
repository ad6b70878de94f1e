using System.Runtime.InteropServices;

namespace DBComp
{
	//----- CNotice
	//=============================================================================
	// CNotice クラスのメンバ関数
	//=============================================================================
	/// <summary>
	/// 処理中断通知クラス
	/// サブスレッド処理へ中断要求を伝える
	/// </summary>
	public class CNotice
	{
		/// <summary>
		/// 中断要求フラグ
		/// </summary>
		private bool m_isAbort;

		//-------------------------------------------------------------------------
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CNotice()
		{
			// メンバ変数の初期化
			m_isAbort = false;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// 中断要求の有無を返却
		/// </summary>
		/// <returns>
		/// true  = 中断要求あり
		/// false = 中断要求なし
		/// </returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool IsAborted()
		{
			// The flag is written by the thread calling Abort and read by the worker thread; it is
			// only ever set, never cleared, so one instance serves a single run.
			bool aborted = m_isAbort;
			return aborted;
		}

		//-------------------------------------------------------------------------
		/// <summary>
		/// 中断要求を設定する
		/// </summary>
		public virtual void Abort()
		{
			// Once set, every later IsAborted call on this instance returns true.
			m_isAbort = true;
		}
	}
}
