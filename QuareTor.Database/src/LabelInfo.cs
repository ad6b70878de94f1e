namespace QuareTor.Database
{
	/// <summary>
	/// Holds a label name and an optional command id; the id has a separate flag because any int,
	/// zero included, is a valid id once set.
	/// </summary>
	public class LabelInfo
	{
		protected string m_name;
		protected int m_commandId;
		protected bool m_commandIdFlg;
		/// <summary>
		/// Default construction leaves the id at zero with its flag false, so callers must check
		/// IsCommandIdFlg before trusting GetCommandId.
		/// </summary>
		public LabelInfo()
		{
			m_name = null;			// Label ローマ字表記
			m_commandIdFlg = false;		// Label ID 指定有無
		}
		/// <summary>
		///     Label ローマ字表記 参照処理
		/// </summary>
		/// <remarks>
		///     ラベル名称 (ローマ字表記) を参照する
		/// </remarks>
		/// <returns></returns>
		public string GetName()
		{
			return m_name;
		}
		/// <summary>
		///     Label ローマ字表記 設定処理
		/// </summary>
		/// <remarks>
		///     ラベル名称 (ローマ字表記) を設定する
		/// </remarks>
		/// <param name="name"></param>
		public void SetName(string name)
		{
			m_name = name;
		}
		/// <summary>
		///     Label Id 参照処理
		/// </summary>
		/// <remarks>
		///     Label Id を参照する
		/// </remarks>
		/// <returns></returns>
		public int GetCommandId()
		{
			return m_commandId;
		}
		/// <summary>
		///     Label Id 設定処理
		/// </summary>
		/// <remarks>
		///     Label Id を設定する
		/// </remarks>
		/// <param name="commandId"></param>
		public void SetCommandId(int commandId)
		{
			m_commandId = commandId;
			m_commandIdFlg = true;
		}
		/// <summary>
		///     Label Id 指定有無判定処理
		/// </summary>
		/// <remarks>
		///     Label Id 指定有無判定を返却する
		/// </remarks>
		/// <returns></returns>
		public bool IsCommandIdFlg()
		{
			return m_commandIdFlg;
		}
	}
	/// <summary>
	/// Holds one operation code string, which must be exactly 24 characters or null.
	/// </summary>
	public class Cmd
	{
		private string m_operationCode;
		/// <summary> 
		///コンストラクタ
		/// </summary>
		public Cmd()
		{
			m_operationCode = null;							// オペレーションコード
		}
		/// <summary>
		///   オペレーションコード 参照処理
		/// </summary>
		/// <remarks>オペレーションコードを参照する</remarks>
		/// <returns></returns>
		public string GetOperationCode()
		{
			return m_operationCode;
		}
		/// <summary>
		///     オペレーションコード 設定処理
		/// </summary>
		/// <remarks>
		///     オペレーションコード (24文字) を設定する
		/// </remarks>
		/// <param name="operationCode"></param>
		/// <returns></returns>
		public bool SetOperationCode(string operationCode)
		{
			// Null is accepted and clears the code; any non-null length other than 24, including
			// an empty string, is refused and leaves the stored value unchanged.
			if (operationCode != null && operationCode.Length != 24)
			{
				return false;
			}
			else
			{
				this.m_operationCode = operationCode;
				return true;
			}
		}
	}
	/// <summary>
	/// Registration record with an id, name and explanation; the id flag tells an unset id apart
	/// from a set id of zero.
	/// </summary>
	public class DbNaviRegister
	{
		private long m_id;						// 登録情報ID
		private string m_name;						// 登録情報名称
		private string m_explanation;					// 登録情報説明
		private bool m_idFlg;						// 登録ID指定有無

		/// <summary>
		///初期化処理
		/// </summary>
		public DbNaviRegister()
		{
			m_idFlg = false;
		}
		/// <summary>
		///     登録情報ID 参照処理
		/// </summary>
		/// <remarks>
		///     登録情報IDを参照する
		/// </remarks>
		/// <returns></returns>
		public long GetId()
		{
			return m_id;
		}
		/// <summary>
		///     登録情報ID 設定処理
		/// </summary>
		/// <remarks>
		///     登録情報IDを設定する
		/// </remarks>
		/// <param name="id"></param>
		public void SetId(long id)
		{
			m_id = id;
			m_idFlg = true;
		}
		/// <summary>
		///     登録情報ID指定有無 判定処理
		/// </summary>
		/// <remarks>
		///     登録情報ID指定有無を判定する
		/// </remarks>
		/// <returns></returns>
		public bool IsIdFlg()
		{
			return m_idFlg;
		}
		/// <summary>
		///     登録情報名称 参照処理
		/// </summary>
		/// <remarks>
		///     登録情報名称を参照する
		/// </remarks>
		/// <returns></returns>
		public string GetName()
		{
			return m_name;
		}
		/// <summary>
		///     登録情報名称 設定処理
		/// </summary>
		/// <remarks>
		///     登録情報名称を設定する
		/// </remarks>
		/// <param name="name"></param>
		public void SetName(string name)
		{
			m_name = name;
		}
		/// <summary>
		///     登録情報説明 参照処理
		/// </summary>
		/// <remarks>
		///     登録情報説明を参照する
		/// </remarks>
		/// <returns></returns>
		public string GetExplanation()
		{
			return m_explanation;
		}
		/// <summary>
		///     登録情報説明 設定処理
		/// </summary>
		/// <remarks>
		///     登録情報説明を設定する
		/// </remarks>
		/// <param name="explanation"></param>
		public void SetExplanation(string explanation)
		{
			m_explanation = explanation;
		}
	} //DbNaviRegister
}
