namespace QuareTor.Library.BD
{
	/// <summary>
	/// Base for the checkers; it holds the mode that decides whether unused content is checked.
	/// </summary>
	public abstract class VerifyBase
	{
		/// <summary>
		/// Defaultのコンストラクタ
		/// </summary>
		public VerifyBase()
		{
		    m_vefiryMode = VerifyMode.Normal;
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VerifyBase( VerifyMode vefiryMode )
		{
		    m_vefiryMode = vefiryMode;
		}
		
		/// <summary>
		/// 検証モード
		/// </summary>
		/// <value>検証モード</value>
		private VerifyMode	m_vefiryMode;
		/// <summary>
		/// 検証モード
		/// </summary>
		/// <value>検証モード</value>
		public VerifyMode VefifyMode
		{
			get
			{
				return m_vefiryMode;
			}
			set
			{
				this.m_vefiryMode = value;
			}
		}
		
		/// <summary>
		/// チェックが必要かどうかの判定を行う
		/// </summary>
		/// <param name="isUsedContent">判定のもととなる値</param>
		/// <returns>判定表示処理を行うか</returns>
		public bool IsNeedVerifyCheck( bool isUsedContent )
		{
			//初期化
			bool ret = true;
			
			// Only CheckWithoutUnusedContent skips content; in Normal mode every item is checked
			// whether used or not.
			if( (this.m_vefiryMode == VerifyMode.CheckWithoutUnusedContent)	//チェック対象外コンテンツ出力一覧で出力対象外に指定されている
				&& isUsedContent == false )
			{
				//チェック処理を行わない
				ret = false;
			}
			
			return ret;
		}
	}
}
