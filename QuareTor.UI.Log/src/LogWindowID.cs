namespace QuareTor.UI.Log
{
	/// <summary>
	/// ログウィンドウの識別キー
	/// </summary>
	public class LogWindowID
	{
		/// <summary>
		/// Pairs a pane name with its index in the pane list, which OutPut and OutPutByKey use to
		/// look the pane up.
		/// </summary>
		private string	m_logName;
		private int 	m_id;


		public	LogWindowID( string name ,int id )
		{
			m_logName = name; 
			m_id	  = id;
		}



		/// <summary>
		/// ログウィンドウの名称を取得する
		/// </summary>
		public string LogWindowName
		{
			get{ return m_logName; }
		}

		/// <summary>
		/// ログウィンドウに割り当てらたIDを取得する
		/// </summary>
		public int ID
		{
			get{ return m_id; }
		}
	}
}
